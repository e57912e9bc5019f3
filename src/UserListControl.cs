/*
 * Shows the current event's attendees in a read-only grid, built as a DataTable with a running
 * number and masked phone numbers. Data is reloaded when the control becomes visible while it has
 * a parent, or gets a parent while visible; _loaded blocks a second load until the control is
 * hidden or removed again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ValroZo.Models.CheckInHelperModels;
using ValroZo.pmClass;

namespace ValroZo
{
    /// <summary>
    /// 当前活动的参会人员列表
    /// </summary>
    public partial class UserListControl : UserControl
    {
        /// <summary>
        /// True once InitData has run for the current showing; hiding or removing the control
        /// clears it so the next showing reloads.
        /// </summary>
        private bool _loaded;

        public UserListControl()
        {
            InitializeComponent();
            Dock = DockStyle.Fill;
        }

        public void InitData()
        {
            // Set even when there is no event, so the visibility handlers do not reload an empty
            // grid again.
            _loaded = true;
            if (PmSys.CurrentEvent == null)
            {
                dataGridView1.DataSource = null;
                return;
            }
            var models = new DataService().QueryAllAttendeeObj();
            dataGridView1.DataSource = DataBindingByDataTable(models);
        }

        private DataTable DataBindingByDataTable(List<AttendeeObj> datas)
        {
            var dt = new DataTable();
            dt.Columns.Add("序号");
            dt.Columns.Add("姓名");
            dt.Columns.Add("签到码");
            dt.Columns.Add("手机号");
            dt.Columns.Add("票据");
            for (int i = 0; i < datas.Count; i++)
            {
                var item = datas[i];
                // Null becomes empty, and numbers under 7 characters are shown unmasked because
                // their first 3 and last 4 characters would overlap.
                var tel = item.Tel ?? "";
                // 手机号只显示前3位和后4位：13812345678 显示为 138****5678
                if (tel.Length >= 7)
                    tel = tel.Substring(0, 3) + "****" + tel.Substring(tel.Length - 4);
                dt.Rows.Add(i + 1, item.Name ?? "", item.CheckCode, tel, item.TicketTitle ?? "");
            }
            return dt;
        }

        //每次显示或重新加入面板时刷新
        private void UserListControl_VisibleChanged(object sender, EventArgs e)
        {
            if (!Visible)
                _loaded = false;
            else if (!_loaded && Parent != null)
                InitData();
        }

        private void UserListControl_ParentChanged(object sender, EventArgs e)
        {
            if (Parent == null)
                _loaded = false;
            else if (!_loaded && Visible)
                InitData();
        }
    }
}
