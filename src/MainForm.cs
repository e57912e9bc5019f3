/*
 * Hosts the main window: toolbar buttons swap user controls into panel1, a combo box switches
 * between online and offline mode, and a background thread uploads check-in data and then reloads
 * the current event. An RFID reader is opened over a serial port during construction. Tag reads
 * arrive as custom window messages, and DefWndProc queues their EPC values. A 300 ms timer takes
 * one EPC per tick, looks up matching attendees and checks the first one in. A 5 s timer clears
 * the list of recently handled EPCs so that the same tag can check in again later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValroZo.Entity;
using ValroZo.Helper;
using ValroZo.JCP;
using ValroZo.Models.CheckInHelperModels;
using ValroZo.pmClass;
using CommonLogger;
using System.Threading;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace ValroZo
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Created on first use by ShowEventList and reused afterwards, so its ChooseTaskClick
        /// handler is attached only once.
        /// </summary>
        private TaskList _taskList;
        /// <summary>
        /// Created once in the constructor and re-added to panel1 on every ShowSign call, so its
        /// state survives switching views.
        /// </summary>
        private readonly SignInControl _signInControl;
        private readonly UserListControl _userList;
        /// <summary>
        /// Replaced with a new ScreenToolControl.CreateInstance result each time the big-screen
        /// view is shown; it is null when no activity is chosen.
        /// </summary>
        private ScreenToolControl _screenToolControl;

        public delegate void PublishTask();

        public PublishTask TaskCallBack;

        /// <summary>
        /// 0x0400 is the Win32 WM_USER base, and the message ids below are offsets from it;
        /// DefWndProc handles only WM_SENDTAG.
        /// </summary>
        public const int USER = 0x0400;
        public const int WM_SENDTAG = USER + 101;
        public const int WM_SENDTAGSTAT = USER + 102;
        public const int WM_SENDSTATU = USER + 103;
        public const int WM_SENDBUFF = USER + 104;
        public const int WM_MIXTAG = USER + 105;
        public const int WM_SHOWNUM = USER + 106;

        /// <summary>
        /// Holds EPC strings waiting for check-in. DefWndProc fills it, and timer_1s_Tick drains it
        /// one per tick; an EPC that is already queued is not enqueued again.
        /// </summary>
        Queue _epcQueue = new Queue();
        /// <summary>
        /// EPCs handled since the last timer_5s tick; a repeated read within that window is
        /// dequeued but not checked in again.
        /// </summary>
        List<string> _passedLst = new List<string>();

        UHF.RFIDCallBack rfidCallBack;

        [DllImport("User32.dll")]
        static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, string lParam);

        [DllImport("User32.dll")]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        private volatile bool fIsInventoryScan = false;
        private volatile bool toStopThread = false;

        private int AA_times = 0;
        private byte Qvalue = 0;
        private byte Session = 0;
        private byte TIDFlag = 0;
        private byte Target = 0;
        private int targettimes = 0;
        byte[] antlist = new byte[4];
        private int frmcomportindex;
        private byte Scantime = 0;
        private int CardNum = 0;
        private byte InAnt = 0;
        private byte fComAdr = 0xff;
        private int fCmdRet = 30;
        private byte fBaud;
        private byte FastFlag = 0;

        /// <summary>
        /// Used by the tag timer for attendee lookup and check-in; Upload and MainForm_Load create
        /// their own DataService instances.
        /// </summary>
        private DataService _ds = new DataService();

        /// <summary>
        /// The reader is opened before the timers start, and the designer leaves both timers
        /// disabled, so no tag processing happens until construction finishes. The sign-in control
        /// is created here so that its ShowEventList event can be wired to the role check.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            MaximizeBox = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            _signInControl = new SignInControl();
            _signInControl.Dock = DockStyle.Fill;
            _signInControl.ShowEventList += _signInControl_ShowEventList;
            _userList = new UserListControl();

            StartPosition = FormStartPosition.CenterScreen;
            InitRfid();
            timer_1s.Start();
            timer_5s.Start();
        }

        public void SetStatusBarMessage(string message)
        {
            // Writes into the first status strip item, which is the only label the designer adds;
            // timer_5s_Tick blanks it every five seconds.
            statusbar.Items[0].Text = string.Format("最新消息：{0}", message);
        }

        private void _signInControl_ShowEventList(object sender, EventArgs e)
        {
            // Role 1 users are tied to one task (see MainForm_Load), so they are refused the task
            // list.
            if (PmSys.Role == 1)
            {
                MessageBox.Show("当前登录用户不允许切换会议");
            }
            else
                ShowEventList();
        }

        private void ShowEventList()
        {
            if (_taskList == null)
            {
                _taskList = new TaskList();
                _taskList.ChooseTaskClick += ChooseTask;
                _taskList.Dock = DockStyle.Fill;
            }
            // Clearing first keeps exactly one view in panel1; every view switch in this form
            // follows the same pattern.
            panel1.Controls.Clear();
            panel1.Controls.Add(_taskList);
            _taskList.Focus();
            _taskList.Show();
        }

        private void ShowScreenTool()
        {
            _screenToolControl = ScreenToolControl.CreateInstance();
            // CreateInstance returns null when no activity is selected, and the current panel
            // content is then left as it is.
            if (_screenToolControl == null)
            {
                MessageBox.Show("必须选择一个活动");
                return;
            }
            _screenToolControl.Dock = DockStyle.Fill;
            panel1.Controls.Clear();
            panel1.Controls.Add(_screenToolControl);
            _screenToolControl.Focus();
            _screenToolControl.Show();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Sets CurrentTaskId before ShowMainPage runs, because ShowMainPage shows the task
            // list when the id is 0. Role 1 uses its fixed task; other users take the task stored
            // for their phone number, and the existing value is kept when that task is 0.
            if (PmSys.Role == 1)
                PmSys.CurrentTaskId = PmSys.Role_TaskId;
            else
            {
                DataService ds = new DataService();
                LoginModel user = ds.QueryUser(PmSys.Phone);
                if (user.TaskId != 0)
                    PmSys.CurrentTaskId = user.TaskId;
            }
            InitOnLineModels();
            ShowMainPage();
            Uploadbutton.Enabled = PmSys.Online;


        }



        /// <summary>
        /// Tries baud codes 6, 5, 4, 2, 1, 0 in that order, skipping 3, and stops at the first code
        /// for which OpenComPort returns 0 or 53. A return of 0 sets RfidConnected and stores the
        /// port index. A return of 53 is logged as the port already being open, and RfidConnected
        /// is left unchanged. Any other return moves on to the next code; if every code fails, the
        /// method returns without logging. fBaud keeps the last code tried.
        /// </summary>
        private void InitRfid()
        {
            int ret;
            int Index = 0;
            // RfidAddr is parsed as hexadecimal, so "FF" gives 255; OpenComPort receives the value
            // by reference.
            byte cbaud = Convert.ToByte(PmSys.RfidAddr, 16);
            for (int i = 6; i >= 0; i--)
            {
                fBaud = Convert.ToByte(i);
                if (fBaud == 3)
                {
                    continue;
                }
                ret = global::ReaderB.StaticClassReaderB.OpenComPort(PmSys.RfidPort, ref cbaud, fBaud, ref Index);
                if (ret == 53)
                {
                    Logger.INFO("valrozo", "InitRfid".PadRight(40), string.Format("连接串口 串口{0}已打开 BAUD:{1} ", PmSys.RfidPort, fBaud));
                    return;
                }
                else if (ret == 0)
                {
                    PmSys.RfidConnected = true;
                    PmSys.Comportindex = Index;
                    Logger.INFO("valrozo", "InitRfid".PadRight(40), string.Format("连接串口成功 串口{0} BAUD:{1}", PmSys.RfidPort, fBaud));
                    if (fCmdRet == 0x35 || fCmdRet == 0x30) //48
                    {
                        PmSys.RfidConnected = false;
                        Logger.INFO("valrozo", "InitRfid".PadRight(40), string.Format("串口{0}通讯错误 BAUD:{1} ", PmSys.RfidPort, fBaud));
                        global::ReaderB.StaticClassReaderB.CloseSpecComPort(Index);
                    }
                    return;
                }
            }
        }

        private void InitOnLineModels()
        {
            // Index 0 must stay online with value "0" and index 1 offline.
            // cmbOnOffLine_SelectionChangeCommitted and MainForm_Load depend on that order.
            ComboBoxItem onLine = new ComboBoxItem();
            onLine.Text = "在线模式";
            onLine.Value = "0";

            cmbOnOffLine.Items.Add(onLine);

            ComboBoxItem offLine = new ComboBoxItem();
            offLine.Text = "离线模式";
            offLine.Value = "1";

            cmbOnOffLine.Items.Add(offLine);

            // Follows the current PmSys.Online flag. Setting SelectedIndex in code does not raise
            // SelectionChangeCommitted, so no connectivity check runs here.
            cmbOnOffLine.SelectedIndex = PmSys.Online ? 0 : 1;
        }

        private void ChooseTask(int taskId)
        {
            ShowSign(taskId);
        }

        /// <summary>
        /// Public so that other code can jump straight to a task's sign-in view; InitData runs
        /// after the control has been placed in panel1.
        /// </summary>
        public void ShowSign(int taskId)
        {
            panel1.Controls.Clear();
            panel1.Controls.Add(_signInControl);
            _signInControl.InitData(taskId);
        }

        private void toolStripUserButton_Click(object sender, EventArgs e)
        {
            panel1.Controls.Clear();
            panel1.Controls.Add(_userList);
        }

        private void toolStripHomeButton_Click(object sender, EventArgs e)
        {
            ShowMainPage();
        }

        private void ShowMainPage()
        {
            // A CurrentTaskId of 0 means no task has been chosen yet, so the task list is shown
            // instead of the sign-in view.
            if (PmSys.CurrentTaskId == 0)
            {
                ShowEventList();
                return;
            }
            else
                ShowSign(PmSys.CurrentTaskId);

        }

        private void Uploadbutton_Click(object sender, EventArgs e)
        {
            // Validates on the UI thread, covers the form with the opaque layer, and runs Upload
            // on a background thread. UploadFinish removes the layer, or the catch block below
            // removes it if starting the thread throws.
            try
            {
                if (PmSys.CurrentTaskId == 0)
                {
                    MessageBox.Show("请选择一个任务后同步");
                    return;
                }

                if (_signInControl != null && _signInControl.SignIntextBox != null)
                {
                    _signInControl.SignIntextBox.Focus();
                }

                cmd.ShowOpaqueLayer(this, 150, true);

                var thr = new Thread(Upload);
                // A background thread does not keep the process alive if the form closes during an
                // upload.
                thr.IsBackground = true;
                thr.Start();
            }
            catch (Exception ex)
            {

                cmd.HideOpaqueLayer();
                MessageBox.Show("1." + ex.ToString());
            }

        }

        private void Upload()
        {
            // Runs off the UI thread. The download and refresh happen only after a successful
            // upload; the event is then reloaded by Id and replaces PmSys.CurrentEvent. Every path
            // ends in UploadFinish, which removes the opaque layer. If an exception occurs before
            // msg is set, msg stays empty and UploadFinish shows no message.
            string msg = "";
            try
            {
                DataService ds = new DataService();
                bool upload = ds.UploadCheckInData();

                if (upload)
                {
                    DownloadDatasModel model = ds.DownloadEventData(PmSys.CurrentEvent.Id);
                    if (model == null)
                    {
                        msg = "下载数据失败，请检查网络链接！";
                    }
                    else
                    {
                        var @event = ds.QueryGlobalTaskByTaskId(PmSys.CurrentEvent.Id);
                        PmSys.CurrentEvent = @event;
                        // The checkpoint is looked up again by Id in the refreshed event. It
                        // becomes null if that Id is no longer present, and stays null if it was.
                        PmSys.CurrentCheckPoint =
                            PmSys.CurrentEvent.CheckPoints.FirstOrDefault(point => point.Id == PmSys.CurrentCheckPoint?.Id);
                        msg = "同步成功";
                    }
                }
                else
                {
                    msg = "同步失败，请检查网络链接！";
                }

                UploadFinish(msg);
            }
            catch (Exception ex)
            {
                UploadFinish(msg);
                MessageBox.Show("2." + ex.ToString());
            }
        }

        private void UploadFinish(string msg)
        {
            // When called from the upload thread, Invoke runs the steps on the UI thread that owns
            // the layer and the form; otherwise the same steps run directly. An empty message
            // skips the message box but still hides the layer.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() =>
                {
                    if (!string.IsNullOrEmpty(msg))
                    {
                        MessageBox.Show(msg);
                    }
                    cmd.HideOpaqueLayer();
                }));
            }
            else
            {
                if (!string.IsNullOrEmpty(msg))
                {
                    MessageBox.Show(msg);
                }
                cmd.HideOpaqueLayer();
            }
        }

        private OpaqueCommand cmd = new OpaqueCommand();

        private void tsb_btn_printset_Click(object sender, EventArgs e)
        {
            var pset = new UI.print.PrintSet_Frm();
            pset.ShowDialog();
        }



        private void cmbOnOffLine_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Only a user pick raises this event. Choosing online (index 0) needs
            // HyxHelper.InternetGetConnectedState to report a connection; otherwise the combo
            // reverts to offline and PmSys.Online keeps its previous value. Each accepted choice
            // enables or disables the upload and add-user buttons to match PmSys.Online and
            // returns focus to the sign-in control.
            bool localNetConnect = HyxHelper.InternetGetConnectedState();//外网网络状态
            if (cmbOnOffLine.SelectedIndex == 0)
            {

                if (localNetConnect)
                {
                    ComboBoxItem item = (ComboBoxItem)cmbOnOffLine.Items[cmbOnOffLine.SelectedIndex];
                    // Item 0 carries the value "0", so this evaluates to true.
                    PmSys.Online = item.Value.Equals("0");
                    Uploadbutton.Enabled = PmSys.Online;
                    _signInControl.AddUserbutton.Enabled = PmSys.Online;
                    Uploadbutton.Enabled = PmSys.Online;
                    _signInControl.SetFocus();
                }
                else
                {
                    cmbOnOffLine.SelectedIndex = 1;
                    MessageBox.Show("当前网络连接异常,请检查网络");
                }
            }
            else
            {
                PmSys.Online = false;
                Uploadbutton.Enabled = PmSys.Online;
                _signInControl.AddUserbutton.Enabled = PmSys.Online;
                _signInControl.SetFocus();
            }




        }

        /// <summary>
        /// 显示大屏签到
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripSignScreamButton_Click(object sender, EventArgs e)
        {
            ShowScreenTool();
        }

        /// <summary>
        /// 监听系统消息
        /// </summary>
        /// <param name="m"></param>
        protected override void DefWndProc(ref Message m)
        {
            // lParam points to an ANSI string made of four header characters and a separator, then
            // a field up to the first comma. The field's first two characters are a hexadecimal
            // length and the rest is the EPC. For example, "ABCD,0CE2001234,x" gives head "ABCD",
            // length 0x0C = 12 and EPC "E2001234". A string without a comma makes Substring throw.
            // All other messages go to the base handler.
            if (m.Msg == WM_SENDTAG)
            {
                string s;


                string st = Marshal.PtrToStringAnsi(m.LParam);
                string head = st.Substring(0, 4);
                st = st.Substring(5);
                int commaPos = st.IndexOf(',');
                s = st.Substring(0, commaPos);//EPC
                string tagLength = s.Substring(0, 2);
                byte tagEpcLen = Convert.ToByte(tagLength, 16);
                s = s.Substring(2);


                if (!_epcQueue.Contains(s))
                    _epcQueue.Enqueue(s);
            }
            else
            {
                base.DefWndProc(ref m);
            }
        }


        //2.根据接口 获取参会者信息
        private void timer_1s_Tick(object sender, EventArgs e)
        {
            // Handles at most one EPC per 300 ms tick, the designer interval, so a burst of reads
            // is spread over several ticks. Only the first matching attendee is checked in, with
            // direction In. An EPC with no match is still added to _passedLst, so it is not
            // queried again until timer_5s clears the list.
            if (_epcQueue.Count == 0)
                return;
            var epc = _epcQueue.Dequeue().ToString();
            if (!_passedLst.Contains(epc))
            {
                List<AttendeeObj> lst = _ds.QueryAttendeeObj(epc);
                if (lst.Count > 0)
                {
                    //执行签到
                    _ds.CheckIn(Models.Topic.CheckinDirection.In, lst[0]);
                }
            }
            _passedLst.Add(epc);
        }

        private void timer_5s_Tick(object sender, EventArgs e)
        {
            // Every five seconds the dedupe window resets, so an EPC read after this point is
            // checked in again; the status bar text is also blanked.
            _passedLst.Clear();
            statusbar.Items[0].Text = "";
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only OK proceeds: settings are saved through FunMain.SaveParaIni and the process is
            // killed at once, so no further closing events or disposal run. Cancel keeps the form
            // open.
            DialogResult result = MessageBox.Show("你确定要关闭吗！", "提示信息", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
            if (result == DialogResult.OK)
            {
                Logger.INFO("valrozo", "InitRfid".PadRight(40), "执行退出逻辑");
                e.Cancel = false;
                FunMain.SaveParaIni();
                Process.GetCurrentProcess().Kill();
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void timer_3s_Tick(object sender, EventArgs e)
        {
            SetStatusBarMessage("");
        }
    }
}
