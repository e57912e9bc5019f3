/*
 * Shows check-in records in a read-only grid, loaded through DataService.QueryAllCheckInRecord. An
 * empty key is used when the control becomes visible or InitData runs, and the text box contents
 * when the search button is clicked. Each path passes the returned list to DataBindingByDataTable,
 * which builds the display table and binds it as the grid's DataSource.
 */
using ValroZo.Models.CheckInHelperModels;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace ValroZo
{
    public partial class SignInListControl : UserControl
    {
        public SignInListControl()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Also hides the blank new-row line and the row header column before loading the
        /// unfiltered list.
        /// </summary>
        public void InitData()
        {
            dataGridView1.Controls.Clear();
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.RowHeadersVisible = false;
            var service = new DataService();
            var models = service.QueryAllCheckInRecord("");
            dataGridView1.DataSource = DataBindingByDataTable(models);
        }

        private DataTable DataBindingByDataTable(List<CheckinRecordLocalObj> datas)
        {
            var dt = new DataTable();

            DataColumn dc = new DataColumn("序号");
            DataColumn data1 = new DataColumn("姓名");
            DataColumn data2 = new DataColumn("签到码");
            DataColumn data3 = new DataColumn("手机号");
            DataColumn data4 = new DataColumn("签到方向");
            DataColumn data5 = new DataColumn("签到时间");
            dt.Columns.Add(dc);
            dt.Columns.Add(data1);
            dt.Columns.Add(data2);
            dt.Columns.Add(data3);
            dt.Columns.Add(data4);
            dt.Columns.Add(data5);
            // The columns are added first, but an empty list returns null instead of the table, so
            // the grid is bound to null and shows nothing.
            if (datas.Count == 0)
            {
                return null;
            }
            // i starts at 1 so it doubles as the displayed row number; the record is read at i -
            // 1.
            for (int i = 1; i <= datas.Count; i++)
            {
                DataRow dr = dt.NewRow();//数据行   
                var item = datas[i - 1];
                dr[0] = i;
                dr[1] = item.Name ?? "";
                dr[2] = item.CheckCode;
                var tel = item.Tel ?? "";
                // Numbers of 7 or more characters keep the first 3 and last 4, so 1234567 becomes
                // 123****4567; shorter ones are shown unmasked.
                if (!string.IsNullOrEmpty(tel) && tel.Length >= 7)
                {
                    tel = tel.Substring(0, 3) + "****" + tel.Substring(tel.Length - 4);
                }
                dr[3] = tel;
                // Any direction whose text is not "in", ignoring case, is shown as 签出.
                dr[4] = item.Direction.ToString().ToLower().Equals("in") ? "签入" : "签出";
                dr[5] = item.CreateTime;
                dt.Rows.Add(dr);   //添加到行集合   
            }
            return dt;

        }

        private void Searchbutton_Click(object sender, EventArgs e)
        {
            var searchKey = SearchtextBox.Text;
            dataGridView1.Controls.Clear();
            var service = new DataService();
            var models = service.QueryAllCheckInRecord(searchKey);
            dataGridView1.DataSource = DataBindingByDataTable(models);
        }

        private void SignInListControl_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                var service = new DataService();
                var models = service.QueryAllCheckInRecord("");
                dataGridView1.DataSource = DataBindingByDataTable(models);
            }
        }
    }
}
