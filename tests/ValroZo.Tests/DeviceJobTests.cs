/*
 * Exercises the device-facing paths of the sign-in desk: reading an ID card, printing badges, and
 * writing or reading tags. Each device is reached through what the test sets up: a text file named
 * by VALROZO_IDCARD or VALROZO_UHF_TAGS, and the PDF folder the print queue writes to. Desk, Sign
 * and Result build a shown MainForm on event 1001 at a chosen check point, then use reflection to
 * type a code into the sign-in control. Print checks take a UTC time before acting and poll for a
 * PDF written at or after it. PmSys statics such as RfidConnected, CurrentCheckPoint and
 * AutoWriteRfid are shared state, so each test sets them itself before use.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ValroZo.pmClass;
using Xunit;

namespace ValroZo.Tests
{
    /// <summary>
    /// The ID card reader, badge printer (CUPS-PDF) and UHF reader stand-ins.
    /// </summary>
    public class DeviceJobTests
    {
        /// <summary>
        /// Folder under the user profile that NextPdfPages scans; only files whose write time is at
        /// or after the given moment are counted.
        /// </summary>
        private static readonly string PdfFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");

        /// <summary>
        /// The tag file variable is set before MainForm is built, and passing null clears it so
        /// that no reader is present. RfidConnected is reset so that a connection from an earlier
        /// test does not carry over.
        /// </summary>
        private static MainForm Desk(string point, string tags = null)
        {
            Environment.SetEnvironmentVariable("VALROZO_UHF_TAGS", tags);
            PmSys.RfidConnected = false;
            TestEnv.UseEvent(1001, point);
            var main = new MainForm();
            main.Show();
            main.ShowSign(1001);
            // The check point is chosen after ShowSign, so this point is the one in effect for the
            // rest of the test.
            PmSys.CurrentCheckPoint = PmSys.CurrentEvent.CheckPoints.First(p => p.Id == point);
            // Message capture starts only once setup is done; tests then assert on
            // TestEnv.Messages.
            TestEnv.WatchMessages();
            return main;
        }

        private static SignInControl Sign(MainForm main)
        {
            // Reads the private sign-in control field by reflection.
            return TestEnv.Field<SignInControl>(main, "_signInControl");
        }

        private static SignInResultControl Result(SignInControl sign, string code)
        {
            // Continue returns the screen to input state first. Manual mode is selected before the
            // code is entered; in OnlineJobTests that mode shows a sign-in button and records
            // nothing.
            TestEnv.Call(sign, "signInResultControl_ContinueClick", null, null);
            sign.manualradioButton.Checked = true;
            sign.SignIntextBox.Text = code;
            TestEnv.Call(sign, "CheckInClick");
            return TestEnv.Field<SignInResultControl>(sign, "_signInResultControl");
        }

        private static int CheckIns(string code)
        {
            // Number of local check-in records matching the code, used to compare counts before
            // and after an action.
            return new DataService().QueryAllCheckInRecord(code).Count;
        }

        /// <summary>
        /// Waits for the PDF that the CUPS-PDF queue writes for a job sent after since, and gives
        /// its page count.
        /// </summary>
        private static int NextPdfPages(DateTime since)
        {
            // Polls up to 100 times at 200 ms, about 20 seconds in all, and returns 0 if no new
            // PDF appears.
            for (int i = 0; i < 100; i++)
            {
                Thread.Sleep(200);
                // The folder may not exist before the first job, so a missing folder counts as no
                // file yet. If several new PDFs exist, the first in the listing is taken.
                var pdf = Directory.Exists(PdfFolder) ? new DirectoryInfo(PdfFolder).GetFiles("*.pdf").FirstOrDefault(f => f.LastWriteTimeUtc >= since) : null;
                if (pdf == null) continue;
                // Waits one more second so the writer can finish the file before pdfinfo reads it.
                Thread.Sleep(1000);
                var info = Process.Start(new ProcessStartInfo("pdfinfo", "\"" + pdf.FullName + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
                string text = info.StandardOutput.ReadToEnd();
                // Takes the "Pages:" line, drops its six-character prefix and trims it, so "Pages:
                // 3" gives 3.
                return int.Parse(text.Split('\n').First(l => l.StartsWith("Pages:")).Substring(6).Trim());
            }
            return 0;
        }

        private static DateTime Now()
        {
            // UTC, so it compares directly with LastWriteTimeUtc in NextPdfPages.
            return DateTime.UtcNow;
        }

        [Fact]
        public void ReadIdCard_FillsTheGuestFormAndUploadsThePhoto()
        {
            // With the card variable cleared, loading the form shows the failure label text.
            TestEnv.UseEvent(1001, "cp1");
            Environment.SetEnvironmentVariable("VALROZO_IDCARD", null);
            var form = new AddUserForm();
            TestEnv.Call(form, "AddUserForm_Load", null, null);
            Assert.Equal("连接失败", TestEnv.Field<Label>(form, "Idlabel").Text);

            string card = Path.Combine(TestEnv.Bin, "card.txt");
            // Card file lines in order: name, sex, nation, birth date as yyyymmdd, address, ID
            // number and a photo path.
            File.WriteAllText(card, "张三丰\n男\n汉\n19900307\n北京市东城区1号\n110101199003071111\n" + Path.Combine(TestEnv.Bin, "images", "headImg.png") + "\n");
            Environment.SetEnvironmentVariable("VALROZO_IDCARD", card);
            form = new AddUserForm();
            TestEnv.Call(form, "AddUserForm_Load", null, null);
            Assert.Equal("连接成功", TestEnv.Field<Label>(form, "Idlabel").Text);
            TestEnv.Call(form, "button1_Click", null, null);
            var panel = TestEnv.Field<Panel>(form, "panel1");
            Func<string, string> text = id => ((TextBox)panel.Controls.Find(id, true)[0]).Text;
            // The eight-digit birth date comes back split into year, month and day parts. Fields
            // map as t1 name, t4 sex, t5 nation, t6 birth, t7 address and t3 ID number.
            Assert.Equal(new[] { "张三丰", "男", "汉", "1990年 03月 07日", "北京市东城区1号", "110101199003071111" },
                new[] { text("t1"), text("t4"), text("t5"), text("t6"), text("t7"), text("t3") });
            // The photo is shown from a server URL, and its bytes must equal zp.bmp in the working
            // folder, so the reader's photo file is the one uploaded.
            string photo = ((PictureBox)panel.Controls.Find("t10", true)[0]).ImageLocation;
            Assert.StartsWith(TestEnv.ServerUrl, photo);
            Assert.Equal(File.ReadAllBytes("zp.bmp"), new System.Net.WebClient().DownloadData(photo));
            // Cleared so that later tests start without an ID card reader.
            Environment.SetEnvironmentVariable("VALROZO_IDCARD", null);
        }

        [Fact]
        public void PrintBadge_PrintsTheTemplatePageOrRefusesWithoutTemplate()
        {
            var main = Desk("cp1");
            var result = Result(Sign(main), "10010001");
            var before = Now();
            // Printing with the point's own template must give one page and raise no message.
            TestEnv.Call(result, "Printbutton_Click", null, null);
            Assert.Equal(1, NextPdfPages(before));
            Assert.Empty(TestEnv.Messages);

            string template = PmSys.CurrentCheckPoint.PrintTemplate;
            // Replaces the template with one holding a single image field t10, so the print
            // depends only on how the photo loads.
            PmSys.CurrentCheckPoint.PrintTemplate = "{\"datas\":[{\"left\":5,\"top\":5,\"width\":20,\"height\":20,\"ftype\":2,\"fid\":\"t10\",\"front\":true}],\"PrintWidth\":90,\"PrintHeight\":60,\"PrintSingleModel\":true}";
            var photo = new Models.CheckInHelperModels.AttendeeObj { CheckCode = "1", Datas = new System.Collections.Generic.Dictionary<string, string> { { "t10", "http://127.0.0.1:1/none.png" } } };
            // The first URL cannot be reached and the second is a relative local path; each case
            // must still print one page.
            foreach (string url in new[] { photo.Datas["t10"], "images/headImg.png" })
            {
                photo.Datas["t10"] = url;
                before = Now();
                TestEnv.Call(Sign(main), "Print", photo);
                Assert.Equal(1, NextPdfPages(before));
            }
            // Restores the template, because CurrentCheckPoint is shared with the rest of the
            // test.
            PmSys.CurrentCheckPoint.PrintTemplate = template;
            // A blank 8-by-1 bitmap encodes as FF followed by a newline: its one row of eight
            // pixels fits in a single byte written as two hex digits.
            Assert.Equal("FF" + Environment.NewLine, SignInResultControl.ConvertImageToCode(new System.Drawing.Bitmap(8, 1)));

            // cp3 has no print template, so printing is refused with exactly one message.
            PmSys.CurrentCheckPoint = PmSys.CurrentEvent.CheckPoints.First(p => p.Id == "cp3");
            TestEnv.Call(result, "Printbutton_Click", null, null);
            Assert.Equal("当前签到点无打印模版，无法打印！", TestEnv.Messages.Single());
        }

        [Fact]
        public void BatchPrint_PrintsKnownCodesAsOneJob()
        {
            var sign = Sign(Desk("cp1"));
            TestEnv.Call(sign, "batchPrintbutton_Click", null, null);
            var batch = TestEnv.Field<BatchPrint>(sign, "_batchPrint");
            // Codes are split on semicolons, commas and line breaks, with spaces trimmed. The
            // unknown code is dropped, and the three known codes print as one three-page PDF.
            batch.checkCodeText.Text = "10010001;10010002,\r\n99999999\r\n 10010003";
            var before = Now();
            batch.confirmbutton.PerformClick();
            Assert.Equal(3, NextPdfPages(before));
            // The confirm button must be enabled again after the job.
            Assert.True(batch.confirmbutton.Enabled);

            // When only unknown codes are given, a message is shown and nothing is printed.
            batch.checkCodeText.Text = "99999999";
            batch.confirmbutton.PerformClick();
            Assert.Equal("没有对应的数据，无法打印！", TestEnv.Messages.Single());
            before = Now();
            // Calls Print directly with an attendee from DataService, which gives one page.
            TestEnv.Call(sign, "Print", new DataService().QueryAttendeeObj("10010001").Single());
            Assert.Equal(1, NextPdfPages(before));
        }

        [Fact]
        public void WriteTag_WritesTheCheckCodeOrRefusesWithoutReader()
        {
            var result = Result(Sign(Desk("cp1")), "10010004");
            // No tag file is set, so writing a tag is refused with a message.
            TestEnv.Call(result, "Rfidbtn_Click", null, null);
            Assert.Equal("未能成功连写卡设备", TestEnv.Messages.Single());

            string tags = Path.Combine(TestEnv.Bin, "tags.txt");
            // An empty tag file is enough for the reader to count as connected.
            File.WriteAllText(tags, "");
            result = Result(Sign(Desk("cp1", tags)), "10010004");
            Assert.True(PmSys.RfidConnected);
            TestEnv.Call(result, "Rfidbtn_Click", null, null);
            // The written check code becomes the file's first line.
            Assert.Equal("10010004", File.ReadAllLines(tags)[0]);

            result = Result(Sign(Desk("cp1", tags)), "10010005");
            // AutoWriteRfid is on only around this print; the print also writes the tag and still
            // produces one page. The flag is reset because it is shared.
            PmSys.AutoWriteRfid = true;
            var before = Now();
            TestEnv.Call(result, "Printbutton_Click", null, null);
            PmSys.AutoWriteRfid = false;
            Assert.Equal("10010005", File.ReadAllLines(tags)[0]);
            Assert.Equal(1, NextPdfPages(before));
        }

        [Fact]
        public void RfidCheckIn_ReadsTheTagInTheFieldWhileTheBoxIsEmpty()
        {
            string tags = Path.Combine(TestEnv.Bin, "tags.txt");
            // The tag file holds one code, which stands for the tag in the reader's field.
            File.WriteAllText(tags, "10010007\n");
            var sign = Sign(Desk("cp3", tags));
            sign.SignInradioButton.Checked = true;
            int before = CheckIns("10010007");
            // While the box holds text, the timer tick reads nothing and no check-in is added.
            sign.SignIntextBox.Text = "typed";
            TestEnv.Call(sign, "timerRfid_Tick", null, null);
            Assert.Equal(before, CheckIns("10010007"));
            sign.SignIntextBox.Text = "";
            // With the box empty, the tick checks the tag in once and puts its code in the box.
            TestEnv.Call(sign, "timerRfid_Tick", null, null);
            Assert.Equal(before + 1, CheckIns("10010007"));
            Assert.Equal("10010007", sign.SignIntextBox.Text);

            // With no tag in the field, a typed code matching two attendees leaves the choice list
            // open with two rows after a tick.
            File.WriteAllText(tags, "");
            TestEnv.Call(sign, "signInResultControl_ContinueClick", null, null);
            sign.SignIntextBox.Text = "5678";
            TestEnv.Call(sign, "CheckInClick");
            TestEnv.Call(sign, "timerRfid_Tick", null, null);
            Assert.True(sign.userListpanel.Visible);
            Assert.Equal(2, sign.userListdataGridView.Rows.Count);
        }

        [Fact]
        public void TagMessage_ChecksTheTagInOncePerFiveSeconds()
        {
            var main = Desk("cp3");
            int before = CheckIns("10010008");
            // The same tag message is sent three times, each followed by a one-second tick, yet
            // only one check-in is recorded.
            for (int i = 0; i < 3; i++)
            {
                var message = Message.Create(main.Handle, MainForm.WM_SENDTAG, IntPtr.Zero, Marshal.StringToHGlobalAnsi("TAG1,0410010008,A1"));
                TestEnv.Call(main, "DefWndProc", message);
                TestEnv.Call(main, "timer_1s_Tick", null, null);
            }
            Assert.Equal(before + 1, CheckIns("10010008"));
            // After the five-second tick, the same tag checks in again.
            TestEnv.Call(main, "timer_5s_Tick", null, null);
            TestEnv.Call(main, "DefWndProc", Message.Create(main.Handle, MainForm.WM_SENDTAG, IntPtr.Zero, Marshal.StringToHGlobalAnsi("TAG1,0410010008,A1")));
            TestEnv.Call(main, "timer_1s_Tick", null, null);
            Assert.Equal(before + 2, CheckIns("10010008"));
        }
    }
}
