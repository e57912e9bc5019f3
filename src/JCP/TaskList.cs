/*
 * Grid of events that loads itself whenever it becomes both visible and parented. It raises
 * ChooseTaskClick with the id from the hidden first column when a row is double-clicked or the
 * enter button is pressed. The _loaded flag prevents reloading until the control is hidden or
 * removed again. When online, it lists events from the server and falls back to locally stored
 * tasks if that call throws.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValroZo.Models.CheckInHelperModels;
using ValroZo.pmClass;
using CommonLogger;

namespace ValroZo.JCP
{
    /// <summary>
    /// 活动列表：在线取服务器活动，离线取本地保存的活动
    /// </summary>
    public partial class TaskList : UserControl
    {
        public delegate void ChooseTaskEvent(int taskId);
        /// <summary>
        /// 选中活动
        /// </summary>
        public event ChooseTaskEvent ChooseTaskClick;

        private bool _loaded;

        public TaskList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 加载活动列表
        /// </summary>
        public void InitData()
        {
            // Set before loading so that later visibility or parent events skip reloading until
            // the flag is reset.
            _loaded = true;
            dataGridView1.Rows.Clear();
            var service = new DataService();
            if (PmSys.Online)
            {
                try
                {
                    List<Event> events = service.QueryEvents(PmSys.Phone, PmSys.Pwd);
                    foreach (var ev in events)
                        dataGridView1.Rows.Add(ev.Id, ev.Title, ev.BeginTime);
                    // A successful online load returns here and skips the local list.
                    return;
                }
                catch (Exception ex)
                {
                    Logger.INFO("valrozo", "TaskList".PadRight(40), "获取活动列表失败 " + ex.Message);
                    // Any rows added before the failure are cleared before the local tasks are
                    // shown.
                    dataGridView1.Rows.Clear();
                    MessageBox.Show("获取活动列表失败，显示本地保存的活动");
                }
            }
            //离线：本地保存的活动
            foreach (var item in service.QueryGlobalTasks())
                dataGridView1.Rows.Add(item.Key, item.Value, "");
        }

        private void Choose()
        {
            if (dataGridView1.CurrentRow == null)
            {
                MessageBox.Show("请选择一个活动");
                return;
            }
            // Column 0 is the hidden id column, and its value is converted to int.
            int taskId = Convert.ToInt32(dataGridView1.CurrentRow.Cells[0].Value);
            if (ChooseTaskClick != null)
                ChooseTaskClick(taskId);
        }

        private void Enterbutton_Click(object sender, EventArgs e)
        {
            Choose();
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click on the header gives RowIndex -1 and is ignored.
            if (e.RowIndex >= 0)
                Choose();
        }

        //每次显示或重新加入面板时刷新
        private void TaskList_VisibleChanged(object sender, EventArgs e)
        {
            if (!Visible)
                _loaded = false;
            else if (!_loaded && Parent != null)
                InitData();
        }

        private void TaskList_ParentChanged(object sender, EventArgs e)
        {
            if (Parent == null)
                _loaded = false;
            else if (!_loaded && Visible)
                InitData();
        }
    }
}
