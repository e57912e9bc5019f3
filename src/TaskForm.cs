/*
 * Dialog for picking the current task, or adding a check point to one, and storing the result in
 * PmSys.CurrentEvent and PmSys.CurrentCheckPoint. panel1 hosts either ChoseTaskControl, bound to
 * the id-to-name dictionary from DataService.QueryGlobalTasks, or AddTaskControl. _isAddControl
 * marks that there were no tasks, so the add view is the only view, and _isOpenAddControl marks
 * that the add view was opened from the chooser. Confirm_Click branches on these flags: the
 * chooser path checks the stored authorization code and closes. The add path validates input,
 * covers the form with an opaque layer and calls the service on a worker thread, which reports
 * back through TaskCallBack or TaskCallBackclose.
 */
using ValroZo.Models.CheckInHelperModels;
using ValroZo.pmClass;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValroZo.Models;
using System.Threading;

namespace ValroZo
{
    public partial class TaskForm : Form
    {
        public delegate void PublishTask();
        /// <summary>
        /// Invoked after a task is chosen; on the add path AddFinish is appended, so any handler
        /// set by the form's owner runs with it.
        /// </summary>
        public PublishTask TaskCallBack;          //用于完成任务的回调  
        /// <summary>
        /// Invoked from the worker thread when adding fails; AddClose is attached to it before the
        /// thread starts.
        /// </summary>
        public PublishTask TaskCallBackclose;          //用于异常的回调  
        OpaqueCommand cmd = new OpaqueCommand();
        AddTaskControl addPointControl;
        ChoseTaskControl chosePointControl;
        DataService service;
        Dictionary<int, string> _taskDictionary;
        /// <summary>
        /// True while AddTaskControl was opened from the chooser, so Cancel returns to the chooser
        /// instead of closing.
        /// </summary>
        bool _isOpenAddControl = false;
        /// <summary>
        /// Set by InitData when there are no tasks; nothing in this form clears it.
        /// </summary>
        bool _isAddControl = false;
        const string CheckPointIsNull = "签到点名称不能为空！";
        const string EventPassword = "活动授权码不能为空！";
        const string EventPasswordIsError = "活动授权码不合法！";
        const string GetDataFail = "添加失败，输入的数据不正确或网络链接已断开！";
        const string TaskIdError = "请输入正确格式的任务ID！";
        const string EventPasswordIsTimeOut = "授权码已过期！";
        /// <summary>
        /// With isAdd true the task list is not queried, so InitData shows the add view. The event
        /// id and authorization code are prefilled from PmSys.CurrentEvent and hidden, leaving only
        /// the check point fields.
        /// </summary>
        public TaskForm(bool isAdd = false)
        {
            InitializeComponent();
            service = new DataService();
            StartPosition = FormStartPosition.CenterScreen;
            addPointControl = new AddTaskControl();
            chosePointControl = new ChoseTaskControl();
            _taskDictionary = isAdd ? new Dictionary<int, string>() : service.QueryGlobalTasks();
            if (isAdd)
            {

                addPointControl.EventId.Text = PmSys.CurrentEvent.Id.ToString();
                addPointControl.EventId.Visible = false;
                addPointControl.EventIdlabel.Visible = false;
                addPointControl.EventPassword.Text = PmSys.CurrentEvent.Password;
                addPointControl.EventPassword.Visible = false;
                addPointControl.EventPasswordlabel.Visible = false;
            }
        }

        private void TaskForm_Load(object sender, EventArgs e)
        {
            InitData();
        }

        private void InitData()
        {

            panel1.Controls.Clear();
            if (_taskDictionary.Count == 0)
            {
                panel1.Controls.Add(addPointControl);
                _isAddControl = true;
            }
            else
            {
                panel1.Controls.Add(chosePointControl);

                BindingSource bsource = new BindingSource();
                bsource.DataSource = _taskDictionary;
                // The list items are the dictionary's KeyValuePair<int, string> entries, which is
                // why the handlers cast SelectedItem to that type.
                chosePointControl.EventList.DataSource = bsource;
                chosePointControl.EventList.ValueMember = "Key";
                chosePointControl.EventList.DisplayMember = "Value";
                UserPersonalized userPersonalized = service.QueryUserPersonalizedByTime();
                foreach (var item in _taskDictionary)
                {
                    // Preselects the task whose id matches the record from
                    // QueryUserPersonalizedByTime. If none matches, the list keeps its default
                    // selection.
                    if (item.Key == userPersonalized.TaskId)
                    {
                        chosePointControl.EventList.SelectedItem = item;
                        break;
                    }
                }
                // InitData runs again after each delete, so handlers are removed before being
                // attached to keep one subscription each; removing a handler that is not attached
                // does nothing.
                chosePointControl.AddPointClick -= OpenAddPointControl;
                chosePointControl.DeletePointClick -= DeletePointControl;
                chosePointControl.SetPasswordClick -= SetEventPassword;
                chosePointControl.AddPointClick += OpenAddPointControl;
                chosePointControl.DeletePointClick += DeletePointControl;
                chosePointControl.SetPasswordClick += SetEventPassword;
            }
        }

        private void OpenAddPointControl(object sender, EventArgs e)
        {
            panel1.Controls.Clear();
            panel1.Controls.Add(addPointControl);
            _isOpenAddControl = true;
        }

        private void DeletePointControl(object sender, EventArgs e)
        {
            // On a successful delete the list is reloaded and rebuilt; if the last task is gone,
            // InitData switches to the add view and sets _isAddControl.
            var item = (KeyValuePair<int, string>)chosePointControl.EventList.SelectedItem;
            var id = item.Key;
            var flag = service.DeleteGlobalTaskByTaskId(id);
            if (flag)
            {
                _taskDictionary = service.QueryGlobalTasks();
                InitData();
            }

        }

        private void SetEventPassword(object sender, EventArgs e)
        {
            var item = (KeyValuePair<int, string>)chosePointControl.EventList.SelectedItem;
            var id = item.Key;
            // The selected task becomes PmSys.CurrentEvent before the modal dialog opens and stays
            // current after it closes.
            var eventInfo = service.QueryGlobalTaskByTaskId(id);
            PmSys.CurrentEvent = eventInfo;
            var setting = new SetEventPasswordForm();
            setting.StartPosition = FormStartPosition.CenterParent;
            setting.ShowDialog();
        }

        private void Confirm_Click(object sender, EventArgs e)
        {

            if (_isOpenAddControl || _isAddControl)
            {
                try
                {
                    // Checks run in order: numeric event id, non-empty check point name, non-empty
                    // authorization code, then DataService.CheckEventPassword. The first failure
                    // shows its message and nothing is sent.
                    var idstr = addPointControl.EventId.Text;
                    int id;
                    if (int.TryParse(idstr, out id))
                    {
                        var checkPointTitle = addPointControl.CheckPointTitle.Text;
                        if (string.IsNullOrEmpty(checkPointTitle))
                        {
                            MessageBox.Show(CheckPointIsNull);
                            return;
                        }
                        var checkPointPassword = addPointControl.CheckPointPassword.Text;
                        var eventPassword = addPointControl.EventPassword.Text;
                        if (string.IsNullOrEmpty(eventPassword))
                        {
                            MessageBox.Show(EventPassword);
                            return;
                        }
                        if (!DataService.CheckEventPassword(id, eventPassword))
                        {
                            MessageBox.Show(EventPasswordIsError);
                            return;
                        }
                        // The layer stays over the form until AddFinish or AddClose hides it.
                        cmd.ShowOpaqueLayer(this, 150, true);
                        // Removing before adding keeps a single AddFinish and AddClose on the
                        // delegates when Confirm is clicked more than once.
                        if (TaskCallBack != null) TaskCallBack -= AddFinish;
                        TaskCallBack += AddFinish;
                        if (TaskCallBackclose != null) TaskCallBackclose -= AddClose;
                        TaskCallBackclose += AddClose;
                        // The service call runs off the UI thread, and its message boxes are shown
                        // from this thread. Each path through the try ends by calling one of the
                        // two callbacks, so the layer is removed.
                        Thread thr = new Thread(delegate ()
                        {
                            try
                            {
                                var datasModel = service.TryAddCheckPoint(id, checkPointTitle, checkPointPassword, eventPassword);
                                if (datasModel == null)
                                {
                                    MessageBox.Show(GetDataFail);
                                    TaskCallBackclose();
                                    return;
                                }
                                // The stored choice for this event is pointed at the first
                                // returned check point, updating an existing record or inserting a
                                // new one.
                                var userPersonalized = service.QueryUserPersonalizedByTaskId(id);
                                if (userPersonalized != null)
                                {
                                    service.UpdateUserPersonalized(id, datasModel.Event.CheckPoints[0].Id);
                                }
                                else
                                {
                                    service.InsertUserPersonalized(id, datasModel.Event.CheckPoints[0].Id);
                                }
                                PmSys.CurrentEvent = datasModel.Event;
                                PmSys.CurrentCheckPoint = datasModel.Event.CheckPoints[0];
                                TaskCallBack();
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("2," + ex);
                                TaskCallBackclose();
                            }
                        });

                        // As a background thread it does not keep the process alive once the
                        // application exits.
                        thr.IsBackground = true;
                        thr.Start();

                    }
                    else
                    {
                        MessageBox.Show(TaskIdError);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("1," + ex);
                }
            }
            else
            {
                // Chooser path: the stored authorization code is checked again, and if it no
                // longer passes, the expired message is shown and the form stays open.
                var item = (KeyValuePair<int, string>)chosePointControl.EventList.SelectedItem;
                var id = (int)item.Key;
                var eventInfo = service.QueryGlobalTaskByTaskId(id);
                if (!DataService.CheckEventPassword(id, eventInfo.Password))
                {
                    MessageBox.Show(EventPasswordIsTimeOut);
                    return;
                }
                else
                {
                    // The stored choice for this task supplies the check point id; FirstOrDefault
                    // leaves PmSys.CurrentCheckPoint null if the event has no check point with
                    // that id.
                    service.UpdateUserPersonalizedTime(id);
                    var user = service.QueryUserPersonalizedByTaskId(id);
                    var point = eventInfo.CheckPoints.FirstOrDefault(point1 => point1.Id.Equals(user.CheckPointId));
                    PmSys.CurrentCheckPoint = point;
                    PmSys.CurrentEvent = eventInfo;
                    TaskCallBack?.Invoke();
                    Close();
                }
            }

        }

        /// <summary>
        /// Called from the worker thread on failure, so it marshals to the UI thread with Invoke
        /// before hiding the layer.
        /// </summary>
        private void AddClose()
        {
            if (InvokeRequired)
            {
                this.Invoke(new Action(() =>
                {
                    cmd.HideOpaqueLayer();
                }));
            }
            else
            {
                cmd.HideOpaqueLayer();
            }
        }
        /// <summary>
        /// Uses the same marshalling as AddClose; on success this handler only hides the layer.
        /// </summary>
        private void AddFinish()
        {
            if (InvokeRequired)
            {
                this.Invoke(new Action(() =>
                {
                    cmd.HideOpaqueLayer();
                }));
            }
            else
            {
                cmd.HideOpaqueLayer();
            }

        }

        /// <summary>
        /// In the add view opened from the chooser, Cancel swaps back to the chooser; in the
        /// chooser or the add-only view, it closes the form.
        /// </summary>
        private void Cancel_Click(object sender, EventArgs e)
        {
            if (_isOpenAddControl)
            {
                panel1.Controls.Clear();
                panel1.Controls.Add(chosePointControl);
                _isOpenAddControl = false;
            }
            else
            {
                Close();
            }
        }
    }
}
