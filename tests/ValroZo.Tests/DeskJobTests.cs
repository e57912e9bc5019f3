/*
 * Drives the desk screens end to end through PmSys, DataService and the per-event
 * SQliteTaskService stores. Handlers are invoked by name through TestEnv.Call and controls are
 * read by field name through TestEnv.Field, while the user-facing texts in TestEnv.Messages are
 * compared after TestEnv.WatchMessages. The SignIn helper selects event 1001 at cp1, shows
 * MainForm on event 1001 and returns its sign-in control, so every test that uses it starts from
 * that state. Tests share the global PmSys state, so some put back what they change, such as Role
 * returning to 0 or event 1002 being selected again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValroZo.Models.Topic;
using ValroZo.PrintEnum;
using ValroZo.UI.print;
using ValroZo.pmClass;
using Xunit;

namespace ValroZo.Tests
{
    /// <summary>
    /// Check points, event desk setup, the big screen and the hidden screens.
    /// </summary>
    public class DeskJobTests
    {
        private static SignInControl SignIn()
        {
            TestEnv.UseEvent(1001, "cp1");
            var main = new MainForm();
            main.Show();
            main.ShowSign(1001);
            TestEnv.WatchMessages();
            return TestEnv.Field<SignInControl>(main, "_signInControl");
        }

        [Fact]
        public void SwitchCheckPoint_IsStoredAndCurrentOnNextStart()
        {
            // Committing index 2 must make cp3 current and store it as the logged-in user's
            // PointId; a fresh SignIn then reopens at index 2, which shows the choice survives a
            // restart.
            var sign = SignIn();
            sign.CheckInPointList.SelectedIndex = 2;
            TestEnv.Call(sign, "CheckInPointList_SelectionChangeCommitted", null, null);
            Assert.Equal("cp3", PmSys.CurrentCheckPoint.Id);
            Assert.Equal("cp3", new DataService().QueryUser(PmSys.Phone).PointId);
            sign = SignIn();
            Assert.Equal(2, sign.CheckInPointList.SelectedIndex);
            Assert.Equal("cp3", PmSys.CurrentCheckPoint.Id);

            // Committing index 3 does not switch the point: a visible TaskForm is expected
            // instead, and the list falls back to index 2 with cp3 still current.
            sign.CheckInPointList.SelectedIndex = 3;
            TestEnv.Call(sign, "CheckInPointList_SelectionChangeCommitted", null, null);
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is TaskForm && f.Visible);
            Assert.Equal("cp3", PmSys.CurrentCheckPoint.Id);
            Assert.Equal(2, sign.CheckInPointList.SelectedIndex);
            TestEnv.Call(sign.FindForm(), "Upload");
            // The TaskForm count is taken after Upload, so choosing index 3 again must open
            // exactly one more form rather than reuse an open one.
            int taskForms = Application.OpenForms.OfType<TaskForm>().Count();
            sign.CheckInPointList.SelectedIndex = 3;
            TestEnv.Call(sign, "CheckInPointList_SelectionChangeCommitted", null, null);
            Assert.Equal(taskForms + 1, Application.OpenForms.OfType<TaskForm>().Count());
            Assert.Equal("cp3", PmSys.CurrentCheckPoint.Id);
            Assert.Equal(2, sign.CheckInPointList.SelectedIndex);

            // With Role 1 and Role_Point cpX, switching point, switching event and InitData must
            // each be refused with its own text. The expected list opens with 同步成功, which the
            // earlier Upload call produced. Role goes back to 0 before the assertion, so a failed
            // check does not leave Role 1 for later tests.
            PmSys.Role = 1;
            PmSys.Role_Point = "cpX";
            TestEnv.Call(sign, "CheckInPointList_MouseClick", null, null);
            TestEnv.Call(sign, "btnChangeEvent_Click", null, null);
            sign.InitData(1001);
            PmSys.Role = 0;
            Assert.Equal(new[] { "同步成功", "当前账号不允许切换签到点", "当前登录用户不允许切换会议", "当前账号没有可用的签到点" }, TestEnv.Messages);
        }

        [Fact]
        public void TaskForm_AddIsBehindTheAuthorizationCode()
        {
            SignIn();
            var form = new TaskForm(true);
            form.Show();
            var add = TestEnv.Field<AddTaskControl>(form, "addPointControl");
            Assert.Equal("1001", add.EventId.Text);
            add.CheckPointTitle.Text = "东门";
            add.EventPassword.Text = "";
            // An empty code and the code 123456 must each be rejected with its own message, and
            // CheckEventPassword must also refuse 1001 as the code for event 1001.
            TestEnv.Call(form, "Confirm_Click", null, null);
            add.EventPassword.Text = "123456";
            TestEnv.Call(form, "Confirm_Click", null, null);
            Assert.Equal(new[] { "活动授权码不能为空！", "活动授权码不合法！" }, TestEnv.Messages);
            Assert.False(DataService.CheckEventPassword(1001, "1001"));

            // The new point must come first in the returned model. The stored task must keep cp21
            // alongside the new point and take the fourth argument, not the third, as its
            // Password. Event 1002's local store must then hold 3 attendees.
            var model = new DataService().TryAddCheckPoint(1002, "东门", "pw", "code");
            Assert.Equal("东门", model.Event.CheckPoints[0].Title);
            var stored = new DataService().QueryGlobalTaskByTaskId(1002);
            Assert.Equal("code", stored.Password);
            Assert.Contains(stored.CheckPoints, p => p.Title == "东门");
            Assert.Contains(stored.CheckPoints, p => p.Id == "cp21");
            Assert.Equal(3, new SQliteTaskService(1002).QueryAllAttendeeObj().Count);
        }

        [Fact]
        public void TaskForm_StoredEventsExpiredCodeDeleteAndSetCode()
        {
            TestEnv.UseEvent(1002, "cp21");
            var ds = new DataService();
            // The row is inserted only when absent, so repeated runs do not add a second
            // personalized row for 1002.
            if (ds.QueryUserPersonalizedByTaskId(1002) == null)
                ds.InsertUserPersonalized(1002, "cp21");
            TestEnv.WatchMessages();
            var form = new TaskForm();
            form.Show();
            var chose = TestEnv.Field<ChoseTaskControl>(form, "chosePointControl");
            var tasks = ((IEnumerable<KeyValuePair<int, string>>)TestEnv.Field<Dictionary<int, string>>(form, "_taskDictionary")).ToList();
            Assert.Contains(tasks, t => t.Key == 1002);
            // Event 1002 is picked by its position in the form's task dictionary, so the index
            // stays right whatever other tasks are stored.
            chose.EventList.SelectedIndex = tasks.FindIndex(t => t.Key == 1002);
            TestEnv.Call(form, "Confirm_Click", null, null);
            Assert.Equal("授权码已过期！", TestEnv.Messages.Single());

            // Event 1002's stored task is made current before the form is created, and the new
            // code must then be saved on that stored row.
            PmSys.CurrentEvent = ds.QueryGlobalTaskByTaskId(1002);
            var setCode = new SetEventPasswordForm();
            TestEnv.Field<TextBox>(setCode, "EventPassword").Text = "NEWCODE";
            TestEnv.Call(setCode, "Confirm_Click", null, null);
            Assert.Equal("NEWCODE", ds.QueryGlobalTaskByTaskId(1002).Password);

            var service = TestEnv.Field<DataService>(form, "service");
            // With 1001 current, both events are downloaded. Deleting through the form must then
            // empty only 1002's attendees and remove its task and its dictionary entry, while
            // 1001's store keeps at least 8 attendees.
            PmSys.CurrentTaskId = 1001;
            service.DownloadEventData(1002);
            service.DownloadEventData(1001);
            Assert.Equal(3, new SQliteTaskService(1002).QueryAllAttendeeObj().Count);
            TestEnv.Call(form, "DeletePointControl", null, null);
            Assert.Empty(new SQliteTaskService(1002).QueryAllAttendeeObj());
            Assert.True(new SQliteTaskService(1001).QueryAllAttendeeObj().Count >= 8);
            Assert.Null(ds.QueryGlobalTaskByTaskId(1002));
            Assert.DoesNotContain(TestEnv.Field<Dictionary<int, string>>(form, "_taskDictionary").Keys, k => k == 1002);
            // UseEvent is called again after the deletion, leaving event 1002 selected for the
            // tests that follow.
            TestEnv.UseEvent(1002, "cp21");
        }

        [Fact]
        public void BigScreen_ListsEachCheckInNewestFirstWithCount()
        {
            var main = new MainForm();
            // With no current event, the big-screen button must produce only the one 必须选择一个活动
            // message.
            PmSys.CurrentEvent = null;
            TestEnv.WatchMessages();
            TestEnv.Call(main, "toolStripSignScreamButton_Click", null, null);
            Assert.Equal("必须选择一个活动", TestEnv.Messages.Single());

            TestEnv.UseEvent(1001, "cp3");
            var ds = new DataService();
            // Code 10010003 is checked in before 10010002, so the later check-in is expected at
            // the top of the list and the count label must match DataService.GetCount.
            ds.CheckIn(CheckinDirection.In, ds.QueryAttendeeObj("10010003").Single());
            ds.CheckIn(CheckinDirection.In, ds.QueryAttendeeObj("10010002").Single());
            TestEnv.Call(main, "toolStripSignScreamButton_Click", null, null);
            var screen = ScreenToolControl.CreateInstance();
            var list = TestEnv.Field<ListBox>(screen, "listBox1");
            Assert.Equal("欢迎光临 李娜", list.Items[0]);
            Assert.Equal("欢迎光临 Alice Wang", list.Items[1]);
            Assert.Equal("已签到人数：" + ds.GetCount(), TestEnv.Field<Label>(screen, "Countlabel").Text);
            Assert.Equal("签到大屏", TestEnv.Field<Label>(screen, "Titlelabel").Text);
        }

        [Fact]
        public void PrintSettingsAndUserList()
        {
            var form = new PrintSet_Frm();
            form.Show();
            // Saving must copy the chosen DeviceType and printer name into PmSys.
            TestEnv.Field<ComboBox>(form, "cmbPrintType").SelectedItem = DeviceType.TCP;
            TestEnv.Field<ComboBox>(form, "cmbPrintName").Text = "PDF";
            TestEnv.Call(form, "btnSave_Click", null, null);
            Assert.Equal(DeviceType.TCP, PmSys.PrintType);
            Assert.Equal("PDF", PmSys.PrintName);

            TestEnv.UseEvent(1002, "cp21");
            // For event 1002 the user list grid must show 3 rows.
            var users = new UserListControl();
            users.InitData();
            Assert.Equal(3, TestEnv.Field<DataGridView>(users, "dataGridView1").Rows.Count);
        }
    }
}
