/*
 * Runs the big sign-in screen as one shared control tied to the current event. CreateInstance
 * builds the control or resets it when the event changes, and CheckIn puts each checked-in
 * attendee at the top of the list. Both refresh the title from the event's SignConfig and the
 * count from DataService. Reset and CheckIn marshal themselves onto the UI thread.
 */
using System;
using System.Windows.Forms;
using ValroZo.Models.CheckInHelperModels;
using ValroZo.pmClass;

namespace ValroZo
{
    /// <summary>
    /// 大屏签到：显示欢迎语和最新签到人员，全程序共用一个实例
    /// </summary>
    public partial class ScreenToolControl : UserControl
    {
        /// <summary>
        /// Shared by all callers; it is rebuilt whenever it is null or disposed.
        /// </summary>
        private static ScreenToolControl _instance;
        /// <summary>
        /// Id of the event the list was built for; CreateInstance compares it to detect an event
        /// switch.
        /// </summary>
        private int _eventId;

        public ScreenToolControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 没有当前活动时返回 null；活动变了则清空列表重新开始
        /// </summary>
        public static ScreenToolControl CreateInstance()
        {
            var ev = PmSys.CurrentEvent;
            if (ev == null)
                return null;
            if (_instance == null || _instance.IsDisposed)
            {
                _instance = new ScreenToolControl();
                _instance.Reset(ev);
            }
            else if (_instance._eventId != ev.Id)
                _instance.Reset(ev);
            return _instance;
        }

        private void Reset(Event ev)
        {
            if (InvokeRequired)
            {
                // Invoke blocks until the UI thread has run the call, so the caller returns only
                // after the list is reset.
                Invoke(new Action(() => Reset(ev)));
                return;
            }
            _eventId = ev.Id;
            Titlelabel.Text = ev.SignConfig ?? "";
            listBox1.Items.Clear();
            ShowCount();
        }

        /// <summary>
        /// 签到后在大屏显示该参会人，可在非界面线程调用
        /// </summary>
        public void CheckIn(AttendeeObj attendee)
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() => CheckIn(attendee)));
                return;
            }
            var ev = PmSys.CurrentEvent;
            if (ev == null || attendee == null)
                return;
            Titlelabel.Text = ev.SignConfig ?? "";
            //最新的签到人显示在最上面
            listBox1.Items.Insert(0, (ev.WelcomConfig ?? "") + " " + attendee.Name);
            ShowCount();
        }

        private void ShowCount()
        {
            // The count comes from a fresh DataService query on every refresh, not from the number
            // of list items.
            Countlabel.Text = "已签到人数：" + new DataService().GetCount();
        }
    }
}
