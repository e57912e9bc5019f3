/*
 * Offline checks on event 1002 at point cp21. They cover loading and saving the ini through
 * FunMain and attendee lookup rules in DataService. They also cover repeat counts per code and
 * point, record order and search, and the user and personalized tables. Where order rests on time
 * stamps, tests sleep over a second so the next row falls in a later second.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ValroZo.Models.Topic;
using ValroZo.pmClass;
using Xunit;

namespace ValroZo.Tests
{
    /// <summary>
    /// The start and the local rules that check-in rests on, offline, as DataService uses them.
    /// </summary>
    public class LocalRulesTests
    {
        [Fact]
        public void Start_LoadsIniIntoPmSysAndSaveWritesItBack()
        {
            TestEnv.UseEvent(1002, "cp21", false);
            string ini = Path.Combine(Application.StartupPath, "data", "ValroZo.ini");
            string saved = File.ReadAllText(ini);
            try
            {
                File.Delete(ini);
                // A missing ini file gives -1.
                Assert.Equal(-1, FunMain.GetParaIni());
                // RFID address is not in this file, so PmSys keeps FF for it.
                File.WriteAllText(ini, "[GLOBAL]\nCHECKMODE=2\nUSERNAME=13900000000\nONLINE=false\n[PRINT]\nPRINTNAME=PDF\n[OTHER]\nKEEP=1\n");
                Assert.Equal(1, FunMain.GetParaIni());
                Assert.Equal(2, PmSys.CheckMode);
                Assert.Equal("13900000000", PmSys.Phone);
                Assert.False(PmSys.Online);
                Assert.Equal("PDF", PmSys.PrintName);
                Assert.Equal("FF", PmSys.RfidAddr);
                PmSys.CheckMode = 1;
                PmSys.Online = true;
                // Saving writes CHECKMODE as 1 and ONLINE in upper case, and keeps the unrelated
                // KEEP key.
                FunMain.SaveParaIni();
                string text = File.ReadAllText(ini);
                Assert.Contains("CHECKMODE=1", text);
                Assert.Contains("ONLINE=TRUE", text);
                Assert.Contains("KEEP=1", text);
                Assert.Equal(1, FunMain.GetParaIni());
                Assert.Equal(1, PmSys.CheckMode);
            }
            finally
            {
                // Restores the original ini and reloads it; Phone is reset because loading the
                // test file changed it.
                File.WriteAllText(ini, saved);
                FunMain.GetParaIni();
                PmSys.Phone = "13800000000";
            }
        }

        [Fact]
        public void Lookup_ByCodePhoneEndingNameIgnoringCaseAndIdCard()
        {
            TestEnv.UseEvent(1002, "cp21", false);
            var ds = new DataService();
            // A match needs a full code, the last four phone digits, or a full phone number. A
            // shortened phone or inner digits match nothing.
            Assert.Equal("孙悦", ds.QueryAttendeeObj("10020001").Single().Name);
            Assert.Equal("周杰", ds.QueryAttendeeObj("0002").Single().Name);
            Assert.Equal("周杰", ds.QueryAttendeeObj("13812340002").Single().Name);
            Assert.Empty(ds.QueryAttendeeObj("1381234000"));
            Assert.Empty(ds.QueryAttendeeObj("2340"));
            // Names match regardless of case, but only in full.
            Assert.Equal("Carol Zhou", ds.QueryAttendeeObj("carol zhou").Single().Name);
            Assert.Empty(ds.QueryAttendeeObj("carol"));
            // ID numbers match only in full; one digit short finds nothing.
            Assert.Equal("Carol Zhou", ds.QueryAttendeeObj("420106199707073333").Single().Name);
            Assert.Empty(ds.QueryAttendeeObj("42010619970707333"));
            // An attendee with an empty phone and only a name field can still be found by code.
            ds.InsertLocalAttendee(new Models.Attendee { Id = "1002x9", CheckInCode = "10029999", Name = "无照片", Telephone = "", RegistrationInfo = new System.Collections.Generic.Dictionary<string, string> { { "t1", "无照片" } } });
            Assert.Equal("无照片", ds.QueryAttendeeObj("10029999").Single().Name);
        }

        [Fact]
        public void RepeatCount_IsPerCheckCodeAndCheckPoint()
        {
            TestEnv.UseEvent(1002, "cp21", false);
            var ds = new DataService();
            var carol = ds.QueryAttendeeObj("10020003").Single();
            // IsReCheck counts earlier check-ins for the code at the current point. An In and an
            // Out each add one, so the count rises by 2, while the same code at another point is
            // unaffected.
            int before = ds.IsReCheck("10020003");
            var other = new SQliteTaskService(1002);
            int otherBefore = other.IsReCheck("10020003", "elsewhere");
            ds.CheckIn(CheckinDirection.In, carol);
            ds.CheckIn(CheckinDirection.Out, carol);
            Assert.Equal(before + 2, ds.IsReCheck("10020003"));
            Assert.Equal(otherBefore, other.IsReCheck("10020003", "elsewhere"));
        }

        [Fact]
        public void Records_NewestFirstAndSearchByNamePhoneOrCode()
        {
            TestEnv.UseEvent(1002, "cp21", false);
            var ds = new DataService();
            // The sleep puts the second record in a later second, so it sorts first.
            ds.CheckIn(CheckinDirection.In, ds.QueryAttendeeObj("10020001").Single());
            Thread.Sleep(1100);
            ds.CheckIn(CheckinDirection.Out, ds.QueryAttendeeObj("10020002").Single());
            var all = ds.QueryAllCheckInRecord();
            Assert.Equal("10020002", all[0].CheckCode);
            Assert.Equal("周杰", all[0].Name);
            Assert.Equal(CheckinDirection.Out, all[0].Direction);
            // CreateTime is compared as a string, newest first.
            Assert.True(string.CompareOrdinal(all[0].CreateTime, all.Last().CreateTime) >= 0);
            // Search matches part of a name, part of a phone or part of a code; an unknown term
            // gives nothing.
            Assert.All(ds.QueryAllCheckInRecord("孙"), r => Assert.Equal("10020001", r.CheckCode));
            Assert.All(ds.QueryAllCheckInRecord("40002"), r => Assert.Equal("10020002", r.CheckCode));
            Assert.NotEmpty(ds.QueryAllCheckInRecord("0020001"));
            Assert.Empty(ds.QueryAllCheckInRecord("nobody"));
        }

        [Fact]
        public void UsersAndPersonalizedRows()
        {
            var ds = new DataService();
            // An unknown user gives null, and updating an unknown user gives false.
            Assert.Null(ds.QueryUser("10000000001"));
            Assert.True(ds.InsertUser("10000000001", 1, 1002, "cp21", "pw"));
            Assert.True(ds.UpdateUser("10000000001", "pw2"));
            Assert.True(ds.UpdateUserTaskIdAndPointId("10000000001", "cpX", 1001));
            var user = ds.QueryUser("10000000001");
            Assert.Equal(new object[] { "pw2", 1, 1001, "cpX" }, new object[] { user.Pwd, user.Role, user.TaskId, user.PointId });
            Assert.False(ds.UpdateUser("unknown", "x"));

            // Updating before any insert gives false.
            Assert.False(ds.UpdateUserPersonalized(7001, "a"));
            Assert.True(ds.InsertUserPersonalized(7001, "a"));
            Thread.Sleep(1100);
            Assert.True(ds.InsertUserPersonalized(7002, "b"));
            // QueryUserPersonalizedByTime gives the most recently touched row;
            // UpdateUserPersonalizedTime moves 7001 back in front.
            Assert.Equal(7002, ds.QueryUserPersonalizedByTime().TaskId);
            Thread.Sleep(1100);
            Assert.True(ds.UpdateUserPersonalizedTime(7001));
            Assert.Equal("a", ds.QueryUserPersonalizedByTime().CheckPointId);
            Assert.True(ds.UpdateUserPersonalized(7001, "c"));
            Assert.Equal("c", ds.QueryUserPersonalizedByTaskId(7001).CheckPointId);
        }
    }
}
