/*
 * Runs sign-in, event choice, check-in, records, guests, mode switching and sync against the
 * check-in server set up by TestEnv. ServerCount tells how often a request path reached the
 * server. Login fills the login form's private text boxes and clicks; DialogResult OK means
 * accepted and None means refused. SignInScreen builds the desk on event 1001 at a given point
 * without capturing messages. Enter goes back to input state, types text, and checks in under
 * whatever mode radio button the test selected.
 */
using System.Linq;
using System.Windows.Forms;
using ValroZo.JCP;
using ValroZo.Models;
using ValroZo.Models.Topic;
using ValroZo.pmClass;
using Xunit;

namespace ValroZo.Tests
{
    /// <summary>
    /// Sign-in, events, check-in, records, guests, modes and sync against the check-in server stand-in.
    /// </summary>
    public class OnlineJobTests
    {
        private static frmLogin Login(string phone, string pwd)
        {
            var form = new frmLogin();
            TestEnv.Field<TextBox>(form, "txtPhone").Text = phone;
            TestEnv.Field<TextBox>(form, "txtPwd").Text = pwd;
            TestEnv.Call(form, "btnLogin_Click", null, null);
            return form;
        }

        [Fact]
        public void SignIn_OnlineStoresUserThenOfflineUsesIt()
        {
            TestEnv.WatchMessages();
            PmSys.Online = true;
            // An online login stores the user locally with its password, so a later offline login
            // can use it.
            Assert.Equal(DialogResult.OK, Login("13900000000", "654321").DialogResult);
            Assert.Equal(1, PmSys.Role);
            Assert.Equal("cp2", PmSys.Role_Point);
            Assert.Equal("654321", new DataService().QueryUser("13900000000").Pwd);
            // A password with & and + still signs in.
            Assert.Equal(DialogResult.OK, Login("13700000000", "p&ss+1").DialogResult);
            Assert.Equal(DialogResult.None, Login("13900000000", "bad").DialogResult);
            Assert.Equal(DialogResult.None, Login("13900000000", "").DialogResult);
            // A wrong password and an empty password are refused, with their messages in this
            // order.
            Assert.Equal(new[] { "用户名或密码错误", "请输入手机号和密码" }, TestEnv.Messages);

            PmSys.Online = false;
            PmSys.Role = 0;
            // Offline, the stored row restores the role, the event and the point.
            Assert.Equal(DialogResult.OK, Login("13900000000", "654321").DialogResult);
            Assert.Equal(new object[] { 1, 1001, "cp2" }, new object[] { PmSys.Role, PmSys.Role_TaskId, PmSys.Role_Point });
            Assert.Equal(DialogResult.None, Login("13900000000", "bad").DialogResult);
            // Role, phone and password are shared statics and are reset for later tests.
            PmSys.Role = 0;
            PmSys.Phone = "13800000000";
            PmSys.Pwd = "123456";
        }

        [Fact]
        public void ChooseEvent_ListsUsersEventsAndDownloadsTheChosenOne()
        {
            PmSys.Online = true;
            PmSys.Role = 0;
            TestEnv.WatchMessages();
            var main = new MainForm();
            // An unknown event cannot be downloaded, and a message is shown.
            main.ShowSign(9999);
            Assert.Equal("下载数据失败，请检查网络链接！", TestEnv.Messages.Single());
            var list = new TaskList();
            int chosen = 0;
            list.ChooseTaskClick += id => chosen = id;
            list.InitData();
            var grid = TestEnv.Field<DataGridView>(list, "dataGridView1");
            // The user has two events; choosing row 0 raises ChooseTaskClick with 1001.
            Assert.Equal(2, grid.Rows.Count);
            grid.CurrentCell = grid.Rows[0].Cells[1];
            TestEnv.Call(list, "Choose");
            Assert.Equal(1001, chosen);

            // Downloading the chosen event loads four points and at least eight attendees. It also
            // loads scope templates per point: cp1 has none and cp2 has one.
            main.ShowSign(chosen);
            var sign = TestEnv.Field<SignInControl>(main, "_signInControl");
            Assert.Equal(1001, PmSys.CurrentEvent.Id);
            Assert.Equal(4, sign.CheckInPointList.Items.Count);
            Assert.NotNull(PmSys.CurrentCheckPoint);
            Assert.True(new DataService().QueryAllLocalAttendeeObj().Count >= 8);
            Assert.Empty(new SQliteTaskService(1001).QueryLinkCheckPointTmpls("cp1"));
            Assert.Equal("VIP范围", new SQliteTaskService(1001).QueryLinkCheckPointTmpls("cp2").Single().TmplName);
        }

        private static SignInControl SignInScreen(string point)
        {
            TestEnv.UseEvent(1001, point);
            var main = new MainForm();
            main.Show();
            main.ShowSign(1001);
            PmSys.CurrentCheckPoint = PmSys.CurrentEvent.CheckPoints.First(p => p.Id == point);
            return TestEnv.Field<SignInControl>(main, "_signInControl");
        }

        private static void Enter(SignInControl sign, string text)
        {
            TestEnv.Call(sign, "signInResultControl_ContinueClick", null, null);
            sign.SignIntextBox.Text = text;
            TestEnv.Call(sign, "CheckInClick");
        }

        [Fact]
        public void CheckInAndOut_RecordsOnServerAndShowsResult()
        {
            var sign = SignInScreen("cp1");
            // Request path used to count check-ins at the server for this code and point.
            string count = "TryCheckSignIn?taskId=1001&_taskId_=1001&checkCode=10010001&checkPointId=cp1";
            int before = TestEnv.ServerCount(count);
            sign.SignInradioButton.Checked = true;
            Enter(sign, "10010001");
            var result = TestEnv.Field<SignInResultControl>(sign, "_signInResultControl");
            Assert.True(result.Visible);
            // The result reports the repeat count as the server count plus one.
            Assert.Contains("重复签到(" + (before + 1) + ")", TestEnv.Field<Label>(result, "SignInMessage").Text);
            var rows = TestEnv.Field<Panel>(result, "panel1").Controls.OfType<Label>().Select(l => l.Text).ToList();
            // Phone and ID numbers are shown masked.
            Assert.Contains("手机：138****5678", rows);
            Assert.Contains("身份证号：110*****1234", rows);
            // Controls are kept so the next entry can be seen to dispose them when the result
            // panel is rebuilt.
            var shown = TestEnv.Field<Panel>(result, "panel1").Controls.Cast<Control>().ToList();
            sign.SignOutradioButton.Checked = true;
            Enter(sign, "10010001");
            Assert.All(shown, c => Assert.True(c.IsDisposed));
            Assert.Equal(before + 2, TestEnv.ServerCount(count));
            Assert.Contains(new DataService().QueryAllCheckInRecord("10010001"), r => r.Direction == CheckinDirection.Out);
        }

        [Fact]
        public void CheckIn_ManualSeveralNoneAndScope()
        {
            var sign = SignInScreen("cp1");
            TestEnv.WatchMessages();
            int records = new DataService().QueryAllCheckInRecord().Count;
            sign.manualradioButton.Checked = true;
            // Manual mode shows a sign-in button and adds no record.
            Enter(sign, "10010004");
            var result = TestEnv.Field<SignInResultControl>(sign, "_signInResultControl");
            Assert.True(TestEnv.Field<Button>(result, "SignInbutton").Visible);
            Assert.Equal(records, new DataService().QueryAllCheckInRecord().Count);

            // This code matches two attendees, so a list opens. Sorting codes descending puts
            // 10010002 first, and choosing that row loads it into the result.
            Enter(sign, "5678");
            Assert.True(sign.userListpanel.Visible);
            Assert.Equal(2, sign.userListdataGridView.Rows.Count);
            sign.userListdataGridView.Sort(sign.userListdataGridView.Columns["签到码"], System.ComponentModel.ListSortDirection.Descending);
            sign.userListdataGridView.CurrentCell = sign.userListdataGridView.Rows[0].Cells[1];
            TestEnv.Call(sign, "ChooseUserClick", null, null);
            Assert.Equal("10010002", TestEnv.Field<Models.CheckInHelperModels.AttendeeObj>(result, "_attendeeObj").CheckCode);
            Enter(sign, "99999999");
            Assert.Equal("找不到参与者，请重新输入！", TestEnv.Messages.Last());

            // At cp2 only attendees in scope may check in: 10010001 is refused with a message and
            // 10010002 adds one record.
            sign = SignInScreen("cp2");
            sign.SignInradioButton.Checked = true;
            Enter(sign, "10010001");
            Assert.Equal("该签到范围不存在该名参会人", TestEnv.Messages.Last());
            Enter(sign, "10010002");
            Assert.Equal(records + 1, new DataService().QueryAllCheckInRecord().Count);
            // Offline, the same out-of-scope code raises one more message, the third in all.
            PmSys.Online = false;
            Enter(sign, "10010001");
            Assert.Equal(3, TestEnv.Messages.Count);
        }

        [Fact]
        public void Records_ListAndSearch()
        {
            var sign = SignInScreen("cp3");
            sign.SignInradioButton.Checked = true;
            // The sleep makes this the newest record, so it appears in the first row.
            System.Threading.Thread.Sleep(1100);
            Enter(sign, "10010005");
            var list = new SignInListControl();
            list.InitData();
            var grid = TestEnv.Field<DataGridView>(list, "dataGridView1");
            Assert.Equal(new DataService().QueryAllCheckInRecord().Count, grid.Rows.Count);
            Assert.Equal("刘洋", grid.Rows[0].Cells[1].Value);
            TestEnv.Field<TextBox>(list, "SearchtextBox").Text = "刘洋";
            // Searching by name leaves only rows with that attendee's code.
            TestEnv.Call(list, "Searchbutton_Click", null, null);
            Assert.All(grid.Rows.Cast<DataGridViewRow>(), r => Assert.Equal("10010005", r.Cells[2].Value));
        }

        private static AddUserForm GuestForm(string name, string phone, AddUserForm form = null)
        {
            form = form ?? new AddUserForm();
            TestEnv.Call(form, "AddUserForm_Load", null, null);
            var panel = TestEnv.Field<Panel>(form, "panel1");
            ((TextBox)panel.Controls.Find("t1", true)[0]).Text = name;
            ((TextBox)panel.Controls.Find("t2", true)[0]).Text = phone;
            return form;
        }

        [Fact]
        public void AddGuest_OnlineInsertsOnServerOfflineIsRefused()
        {
            var sign = SignInScreen("cp3");
            TestEnv.WatchMessages();
            // Uses the desk's own guest form, so the result panel shows the added guest.
            var form = GuestForm("Guest One", "15000001234", TestEnv.Field<AddUserForm>(sign, "addForm"));
            var panel = TestEnv.Field<Panel>(form, "panel1");
            ((ComboBox)panel.Controls.Find("t8", true)[0]).SelectedIndex = 1;
            var hobbies = (CheckedListBox)panel.Controls.Find("t9", true)[0];
            hobbies.SetItemChecked(0, true);
            hobbies.SetItemChecked(2, true);
            Models.CheckInHelperModels.AttendeeObj added = null;
            form.OkClick += a => added = a;
            TestEnv.Call(form, "confirmbutton_Click", null, null);
            Assert.Equal("Guest One", added.Name);
            Assert.Empty(TestEnv.Messages);
            var rows = TestEnv.Field<Panel>(TestEnv.Field<SignInResultControl>(sign, "_signInResultControl"), "panel1").Controls.OfType<Label>().Select(l => l.Text).ToList();
            Assert.Contains("喜欢的颜色：绿 ", rows);
            Assert.Contains("兴趣：读书 音乐 ", rows);
            // The check point is set again before looking up the new guest by phone.
            PmSys.CurrentCheckPoint = PmSys.CurrentEvent.CheckPoints.First(p => p.Id == "cp3");
            Assert.Equal(added.CheckCode, new DataService().QueryAttendeeObj("15000001234").Single().CheckCode);

            // After UseEvent with false, the online add fails with a message, yet OkClick still
            // passes back the guest.
            TestEnv.UseEvent(1001, "cp3", false);
            form = GuestForm("Guest Two", "15000005678");
            form.OkClick += a => added = a;
            TestEnv.Call(form, "confirmbutton_Click", null, null);
            Assert.Equal("在线添加失败！", TestEnv.Messages.Single());
            Assert.Equal("Guest Two", added.Name);
        }

        [Fact]
        public void OnlineOfflineSwitch_AndSyncUploadsOfflineRecords()
        {
            var sign = SignInScreen("cp3");
            var main = (MainForm)sign.Parent.Parent;
            var mode = TestEnv.Field<ComboBox>(main, "cmbOnOffLine");
            var upload = TestEnv.Field<Button>(main, "Uploadbutton");
            // Index 1 switches to offline, which disables upload and adding guests.
            mode.SelectedIndex = 1;
            TestEnv.Call(main, "cmbOnOffLine_SelectionChangeCommitted", null, null);
            Assert.False(PmSys.Online);
            Assert.False(upload.Enabled);
            Assert.False(sign.AddUserbutton.Enabled);

            string count = "TryCheckSignIn?taskId=1001&_taskId_=1001&checkCode=10010006&checkPointId=cp3";
            int before = TestEnv.ServerCount(count);
            sign.SignInradioButton.Checked = true;
            Enter(sign, "10010006");
            // An offline check-in does not reach the server.
            Assert.Equal(before, TestEnv.ServerCount(count));

            mode.SelectedIndex = 0;
            TestEnv.Call(main, "cmbOnOffLine_SelectionChangeCommitted", null, null);
            Assert.True(PmSys.Online);
            Assert.True(upload.Enabled);
            Assert.True(sign.AddUserbutton.Enabled);
            TestEnv.WatchMessages();
            // Upload sends the pending record, so the server count rises by one and nothing stays
            // pending. The current check point is unchanged.
            TestEnv.Call(main, "Upload");
            Assert.Equal("同步成功", TestEnv.Messages.Single());
            Assert.Equal(before + 1, TestEnv.ServerCount(count));
            Assert.Empty(new SQliteTaskService(1001).QueryAllNeedUploadCheckInRecord());
            Assert.Equal("cp3", PmSys.CurrentCheckPoint.Id);
            // Upload also succeeds with no current check point.
            PmSys.CurrentCheckPoint = null;
            TestEnv.Call(main, "Upload");
            Assert.Equal(new[] { "同步成功", "同步成功" }, TestEnv.Messages);

            var store = new SQliteTaskService(1001);
            store.CheckIn("10010007", "", "cp3", CheckinDirection.In);
            // Pending rows are taken after the In only. Updating with them marks just that row, so
            // the later Out stays pending.
            var pending = store.QueryAllNeedUploadCheckInRecord();
            store.CheckIn("10010007", "", "cp3", CheckinDirection.Out);
            store.UpdateCheckInRecord(pending);
            Assert.Equal(CheckinDirection.Out, store.QueryAllNeedUploadCheckInRecord().Single().Direction);
        }
    }
}
