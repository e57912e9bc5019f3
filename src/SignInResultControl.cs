/*
 * A WinForms control that shows one attendee's record after a check-in lookup and offers sign in,
 * sign out, badge printing, RFID writing and a continue action. InitData must run first: it stores
 * the attendee and direction, rebuilds the answer rows in panel1 and sets the status text, and
 * every button handler and the SizeChanged rebuild depend on that stored state. Sign in and sign
 * out go through DataService and then refresh the message through TryDealSignNotice. Printing
 * raises PrintClick for the host, while PrintConfig turns print fields into a ZPL command and
 * sends it through the static ZebraPrintHelper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ValroZo.Models.Topic;
using System.Drawing;
using System.Text;
using ValroZo.Models;
using Newtonsoft.Json;
using ValroZo.Models.CheckInHelperModels;
using ValroZo.PrintEnum;
using ValroZo.Helper;
using ValroZo.pmClass;

namespace ValroZo
{
    /// <summary>
    /// Hosts four docked panels: a count bar, the action bar, the scrolling answer area panel1, and
    /// the bottom bar with the continue button.
    /// </summary>
    public class SignInResultControl : UserControl
    {
        private const string SignInCountMessage = "已签到人数：";
        private const string FindSuccess = "查找成功";
        private const string SignInSuccess = "签入成功";
        private const string SignOutSuccess = "签出成功";
        /// <summary>
        /// Prefix for the names of generated rows, so rows are named Label1, Label2 and so on; the
        /// closing spacer label gets the bare prefix.
        /// </summary>
        private const string UserLabel = "Label";
        /// <summary>
        /// Null until InitData runs; the sign-in, sign-out and resize handlers check it before
        /// using it.
        /// </summary>
        private AttendeeObj _attendeeObj;
        private CheckinDirection _direction;
        /// <summary>
        /// Raised by the print button with the current attendee; the host does the printing.
        /// </summary>
        public PrintClickEvent PrintClick;
        private Label SignInMessage;
        private Button SignInbutton;
        public Button Continuebutton;
        private Button Printbutton;
        private Button SignOutbutton;
        private PictureBox pictureBox1;
        private Label SignInCount;
        private Panel panel2;
        private Panel panel3;
        private Button Rfidbtn;
        private Panel panel4;
        private Panel panel1;
        private PictureBox pictureBox2;
        private Label label1;
        public event EventHandler ContinueClick;
        private int printPageCount = 0;
        /// <summary>
        /// Holds panel1's height as read by the last InitData call.
        /// </summary>
        private int _height = 0;
        private IContainer components = null;

        public delegate void PrintClickEvent(AttendeeObj attendee);

        public SignInResultControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Return raises ContinueClick. The method returns true for every key without calling the
        /// base, so no dialog key reaches the default handling.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Return)
            {
                ContinueClick(this, null);
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the whole view from the attendee. The direction switch sets a first message,
        /// but TryDealSignNotice runs last and replaces SignInMessage.Text with its own count
        /// message.
        /// </summary>
        public void InitData(AttendeeObj attendeeObj, CheckinDirection direction)
        {
            _attendeeObj = attendeeObj;
            _direction = direction;
            // Read before the rows are rebuilt, because photos taller than this are scaled down to
            // fit it.
            int height = panel1.Height ;
            _height = height;
            var dataService = new DataService();
            int count = dataService.GetCount();
            SignInCount.Text = SignInCountMessage + count;

            switch (direction)
            {
                case CheckinDirection.None:
                    SignInMessage.Text = FindSuccess;
                    SignInbutton.Visible = true;
                    SignOutbutton.Visible = true;
                    break;
                case CheckinDirection.In:
                    SignInMessage.Text = SignInSuccess;
                    SignInbutton.Visible = false;
                    SignOutbutton.Visible = false;
                    break;
                case CheckinDirection.Out:
                    SignInMessage.Text = SignOutSuccess;
                    SignInbutton.Visible = false;
                    SignOutbutton.Visible = false;
                    break;
            }

            List<NewTopic> topics = PmSys.CurrentEvent.Topics;

            // ToDictionary throws ArgumentException if two topics share an Id.
            var dataTopic = topics.ToDictionary(newTopic => newTopic.Id);
            int n = 0;
            // Clearing also removes the designer's label1 and pictureBox2. Rows are rebuilt from
            // scratch because SizeChanged calls this method again, so the old rows and their
            // photos are disposed.
            foreach (Control control in panel1.Controls.Cast<Control>().ToList())
            {
                (control as PictureBox)?.Image?.Dispose();
                control.Dispose();
            }
            panel1.Controls.Clear();
            // Vertical position of the next row, starting at 25 pixels. Each text row moves it
            // down by 25, and a photo adds its own height plus 10.
            int step = 25;
            foreach (var kv in attendeeObj.Datas)
            {
                if (dataTopic.ContainsKey(kv.Key))
                {
                    string value = "";
                    int step1 = 25;
                    NewTopic newTopic = dataTopic[kv.Key];
                    switch (newTopic.Type)
                    {
                        case NewTopicType.SingleBlankFilling:
                        case NewTopicType.MultiBlankFilling:
                            value = kv.Value;

                            // Needs at least 7 characters because the first 3 and last 4 are kept.
                            // The mask is inserted, not overlaid, so "1234567" becomes
                            // "123****4567", and "12345678901" becomes "123****8901".
                            if (!string.IsNullOrEmpty(value) && value.Length >= 7)
                            {
                                string mask = "";
                                switch (newTopic.TopicBody.BlankFillingType)
                                {
                                    case BlankFillingType.Telephone:
                                    case BlankFillingType.HomeTel:
                                    case BlankFillingType.Tel:
                                        mask = "****";
                                        value = value.Substring(0, 3) + mask + value.Substring(value.Length - 4);
                                        break;
                                    case BlankFillingType.IdCard:
                                    case BlankFillingType.Passport:
                                        mask = "*****";
                                        value = value.Substring(0, 3) + mask + value.Substring(value.Length - 4);
                                        break;
                                    case BlankFillingType.Default:
                                        // Default-typed blanks are masked only when the title
                                        // contains the ID-card word.
                                        if (newTopic.Title.Contains("身份证"))
                                        {
                                            mask = "*****";
                                            value = value.Substring(0, 3) + mask + value.Substring(value.Length - 4);
                                        }
                                        break;
                                }
                            }
                            break;
                        case NewTopicType.SingleChoice:
                        case NewTopicType.MultiChoice:
                            if (!string.IsNullOrEmpty(kv.Value))
                            {
                                // The answer is a JSON array of objects with a value property, and
                                // those values are joined with a trailing space, so
                                // [{"value":"A"},{"value":"B"}] shows "A B ".
                                dynamic choices = JsonConvert.DeserializeObject(kv.Value);
                                foreach (dynamic choice in choices)
                                {
                                    value += choice.value + " ";
                                }
                            }
                            break;
                        case NewTopicType.DateTime:
                            value = kv.Value;
                            break;
                        case NewTopicType.Region:
                            value = kv.Value;
                            break;
                        case NewTopicType.Photographs:
                            // A photo row shows only its title; the image is added below the
                            // label.
                            value = "";
                            break;
                        default:
                            value = kv.Value;
                            break;
                    }
                    n++;
                    var l = new Label();
                    panel1.Controls.Add(l);
                    l.Name = UserLabel + n;
                    l.AutoSize = true;
                    l.AutoEllipsis = true;
                    l.Size = new Size(793, 17);
                    l.Location = new System.Drawing.Point(60, step);
                    step += step1;
                    l.Text = newTopic.Title + "：" + value;
                    // The picture box gets the same name as its label. Load reads the image from
                    // the answer string synchronously.
                    if (newTopic.Type == NewTopicType.Photographs && !string.IsNullOrEmpty(kv.Value))
                    {
                        var pb = new PictureBox();
                        panel1.Controls.Add(pb);
                        pb.Name = UserLabel + n;
                        pb.Load(kv.Value);
                        pb.BackgroundImageLayout = ImageLayout.Stretch;
                        Image img = pb.Image;
                        // A tall photo keeps its aspect ratio at panel height: with height 403 and
                        // an 800x1200 image, the width is 403*800/1200 = 268 after integer
                        // division.
                        if (img.Height > height)
                        {
                            pb.Size = new Size(height * img.Width / img.Height, height);
                            pb.SizeMode = PictureBoxSizeMode.StretchImage;
                        }
                        else 
                        {
                            pb.SizeMode = PictureBoxSizeMode.AutoSize;
                        }
                        pb.Location = new System.Drawing.Point(60, step);
                        // The row step becomes the photo height plus 10, so after the label's 25
                        // the next row starts below the photo.
                        step1 = pb.Height + 10;
                        step += step1;
                    }
                }
            }

            if (!string.IsNullOrEmpty(attendeeObj.TicketTitle))
            {
                var l = new Label();
                panel1.Controls.Add(l);
                // Reuses the last row number n, so this label's name can match the name of the
                // final answer row.
                l.Name = UserLabel + n;
                l.AutoSize = true;
                l.AutoEllipsis = true;
                l.Size = new Size(793, 17);
                l.Location = new Point(60, step);
                step += 25;
                l.Text = "票据名称：" + attendeeObj.TicketTitle;
            }

            // Placed at the final step position, below every other row.
            var l1 = new Label();
            panel1.Controls.Add(l1);
            l1.Name = UserLabel;
            l1.Location = new Point(60, step);

            // Overwrites the message chosen by the direction switch above.
            TryDealSignNotice(attendeeObj.CheckCode);
        }

        private void Continuebutton_Click(object sender, EventArgs e)
        {
            if (ContinueClick != null)
                ContinueClick(this, e);
        }

        /// <summary>
        /// Records a check-in and refreshes the message. The cast requires the control to sit on a
        /// MainForm.
        /// </summary>
        private void SignInbutton_Click(object sender, EventArgs e)
        {
            if (_attendeeObj != null)
            {
                var dataService = new DataService();
                dataService.CheckIn(CheckinDirection.In, _attendeeObj);
                ((MainForm)ParentForm).SetStatusBarMessage(SignInSuccess);
                TryDealSignNotice(_attendeeObj.CheckCode);
            }
        }

        private void SignOutbutton_Click(object sender, EventArgs e)
        {
            if (_attendeeObj != null)
            {
                var dataService = new DataService();
                dataService.CheckIn(CheckinDirection.Out, _attendeeObj);
                ((MainForm)ParentForm).SetStatusBarMessage(SignOutSuccess);
                TryDealSignNotice(_attendeeObj.CheckCode);
            }
        }

        /// <summary>
        /// Packs the bitmap to one bit per pixel, row by row with the most significant bit first,
        /// and writes each byte as two hex digits with a newline after every row.
        /// </summary>
        public static string ConvertImageToCode(Bitmap img)
        {
            var code = new StringBuilder();
            long color = 0, codelen = 0;
            int n = 0;

            for (var j = 0; j < img.Size.Height; j++)
            {
                for (var i = 0; i < img.Size.Width; i++)
                {

                    n *= 2;
                    color = img.GetPixel(i, j).ToArgb();
                    // ToArgb is negative for opaque colours and the long keeps the sign, so this
                    // string can be 16 digits long; it is at least six, padded with zeros for a
                    // transparent pixel, and only its last six, the RGB part, are compared.
                    var col = color.ToString("X6");
                    // An ordinal string comparison of the RGB hex, so the red digits decide first:
                    // "000000" counts as dark, while pure red "FF0000" counts as light.
                    if (col.Substring(col.Length - 6, 6).CompareTo("BBBBBB") < 0)
                    {
                        //这里是<0的话表示有颜色0，0为黑色
                        n += 1;
                    }
                    codelen++;
                    // At the end of a row, a partial byte is shifted left to fill it. With width
                    // 10 and only the first and last pixels dark, the row gives "80" and then "01"
                    // shifted by 6, which is "40", so the row is "8040".
                    if (i == (img.Size.Width - 1))
                    {
                        if (codelen < 8)
                        {
                            n <<= (8 - (int)codelen);
                            code.Append(n.ToString("X").PadLeft(2, '0'));
                            n = 0;
                            codelen = 0;
                        }
                    }
                    // Also flushes a full byte at the row end when the width is a multiple of 8,
                    // because the partial-byte branch above skips codelen 8.
                    if (codelen >= 8)
                    {
                        code.Append(n.ToString("X").PadLeft(2, '0'));
                        n = 0;
                        codelen = 0;
                    }
                }

                code.Append(Environment.NewLine);
            }

            return code.ToString();
        }

        /// <summary>
        /// When auto-write is on, the RFID tag is written before PrintClick is raised.
        /// </summary>
        private void Printbutton_Click(object sender, EventArgs e)
        {
            if(PmSys.AutoWriteRfid)
            WriteRfid();
            if (PrintClick != null)
                PrintClick(_attendeeObj);
        }

        /// <summary>
        /// Space or Return on the focused continue button both raise ContinueClick.
        /// </summary>
        private void Continuebutton_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Return)
            {
                if (ContinueClick != null)
                    ContinueClick(this, e);
            }                    
        }

        /// <summary>
        /// Each resize repeats all of InitData, including the count and recheck queries, once an
        /// attendee is loaded.
        /// </summary>
        private void SignInResultControl_SizeChanged(object sender, EventArgs e)
        {
            if (_attendeeObj != null)
            {
                InitData(_attendeeObj, _direction);
            }
        }

        /// <summary>
        /// Builds one ZPL job: start, label size scaled by rate, one fragment per print field, end.
        /// Then it sets the static printer type and name before sending, so those settings stay for
        /// later users of ZebraPrintHelper.
        /// </summary>
        private void PrintConfig(int rate, List<OnePrintField> dataTopic, int width, int height, List<NewTopic> topics, DeviceType type, string printName,string printDirection)
        {
            var dataTopicDic = topics.ToDictionary(newTopic => newTopic.Id);
            var zpl = new ZplPrintControl();
            var zplString = new StringBuilder();

            zplString.Append(zpl.ZPL_Start(printDirection));
            zplString.Append(zpl.ZPL_SetLabel(width * rate, height * rate));
            foreach (var onePrintField in dataTopic)
            {
                int topicType = Convert.ToInt32(onePrintField.ftype);
                string topicId = onePrintField.fid;
                string printText = "";

                // A field whose fid matches a topic Id prints that topic's answer; any other field
                // is handled as custom content by its ftype.
                if (dataTopicDic.ContainsKey(topicId))
                {
                    //签到问题的打印
                    printText = GetAnswerOfSignTopic(dataTopicDic[topicId], onePrintField, _attendeeObj.Datas[topicId],rate,zpl);

                }
                else
                {
                    //自定义数据打印
                    printText = GetAnswerOfCustom(onePrintField, topicType, _attendeeObj.CheckCode,rate,zpl);
                }

                zplString.Append(printText);
            }
            zplString.Append(zpl.ZPL_End());

            ZebraPrintHelper.PrinterType = type;
            ZebraPrintHelper.PrinterName = printName;

            ZebraPrintHelper.PrintCommand(zplString.ToString());
        }
        /// <summary>
        /// Text types print the field's fname at left and top times rate, so left 10 at rate 8
        /// gives x 80. The QR code encodes the check code at the origin, with width times rate as
        /// its size. Image types print nothing.
        /// </summary>
        private string GetAnswerOfCustom(OnePrintField onePrintField, int topicType, string checkCode, int rate,ZplPrintControl zpl)
        {
            switch (topicType)
            {
                case (int)CustomTopicType.TXT: //姓名
                case 3://职位
                case (int)CustomTopicType.CUSTOMTAG://所在地
                    return zpl.ZPL_DrawCHText(onePrintField.fname, "Simhei", System.Convert.ToInt32(onePrintField.left * rate), System.Convert.ToInt32(onePrintField.top * rate), 0, 36, 0, 0, 0);
                case (int)CustomTopicType.IMG://图片
                    return "";
                case (int)CustomTopicType.QRCODE://签到码
                    return zpl.ZPL_DrawQRCode(0, 0, System.Convert.ToInt32(onePrintField.width * rate), 3, checkCode);
                case (int)CustomTopicType.CUSTOMIMG:
                    return "";
                default:
                    return "";
            }
        }

        private string GetAnswerOfSignTopic(NewTopic newTopic, OnePrintField onePrintField, string attendTopicAnswer,int rate,ZplPrintControl zpl)
        {
            switch (newTopic.Type)
            {
                case NewTopicType.SingleBlankFilling:
                case NewTopicType.MultiBlankFilling:
                    return zpl.ZPL_DrawCHText(onePrintField.fname + ":" + attendTopicAnswer, "Simhei", System.Convert.ToInt32(onePrintField.left * rate), System.Convert.ToInt32(onePrintField.top * rate), 0, 36, 0, 0, 0);
                case NewTopicType.SingleChoice:
                case NewTopicType.MultiChoice:
                    // Choice answers here are semicolon-separated option keys, mapped to titles in
                    // the topic's option order: with "A;C" and options A Red, B Blue, C Green, the
                    // output is "Red ;Green".
                    var values = attendTopicAnswer.Split(';').ToList();//['A','B','C']
                    var options = new List<string>();
                    foreach (var choiceOption in newTopic.TopicBody.Options)
                    {
                        if (values.Contains(choiceOption.Key))
                        {
                            options.Add(choiceOption.Title);
                        }
                    }
                    string option = string.Join(" ;", options);
                    return zpl.ZPL_DrawCHText(onePrintField.fname + ":" + option, "Simhei", System.Convert.ToInt32(onePrintField.left * rate), System.Convert.ToInt32(onePrintField.top * rate), 0, 36, 0, 0, 0);
                case NewTopicType.DateTime:
                    return zpl.ZPL_DrawCHText(onePrintField.fname + ":" + attendTopicAnswer, "Simhei", System.Convert.ToInt32(onePrintField.left * rate), System.Convert.ToInt32(onePrintField.top * rate), 0, 36, 0, 0, 0);
                case NewTopicType.Region:
                    return zpl.ZPL_DrawCHText(onePrintField.fname + ":" + attendTopicAnswer, "Simhei", System.Convert.ToInt32(onePrintField.left * rate), System.Convert.ToInt32(onePrintField.top * rate), 0, 36, 0, 0, 0);
                case NewTopicType.Photographs:
                    return "";
                default:
                    return "";
            }
        }

        private void Rfidbtn_Click(object sender, EventArgs e)
        {
            WriteRfid();
        }

        /// <summary>
        /// Writes the check code as the tag's EPC through the reader at the configured address and
        /// port. A non-zero return code produces no message.
        /// </summary>
        private void WriteRfid()
        {
            if (!PmSys.RfidConnected)
            {
                MessageBox.Show("未能成功连写卡设备");
                return;
            }

            int a = -1;
            string checkcode = _attendeeObj.CheckCode;
            // A 24-character hex check code gives WordPtr 12. Convert.ToByte throws
            // OverflowException once a code is longer than 511 characters.
            byte WordPtr= Convert.ToByte(checkcode.Length / 2);
            byte[] EPC1 = HyxHelper.HexStringToByteArray(checkcode);
            byte[] Password = HyxHelper.HexStringToByteArray("00000000");
            // RfidAddr is parsed as hexadecimal, so "FF" gives 255; a value above FF throws
            // OverflowException.
            byte Adr = Convert.ToByte(PmSys.RfidAddr, 16);
            int fCmdRet = ReaderB.StaticClassReaderB.WriteEPC_G2(ref Adr, Password, EPC1, WordPtr, ref a, PmSys.Comportindex);
            if (fCmdRet == 0x00)
            {
                CommonLogger.Logger.INFO("valrozo", "InitRfid".PadRight(40), string.Format("用户执行{0}写卡操作 签到码{1}", _attendeeObj.Name, checkcode), string.Empty);
                ((MainForm)ParentForm).SetStatusBarMessage(string.Format("用户{0}写卡成功 签到码{1}", _attendeeObj.Name, checkcode));
            }
        }

        private string ReadRfid()
        {
            return "";
        }

        private void readRfidBtn_Click(object sender, EventArgs e)
        {
            string rfid = ReadRfid();
            if (string.IsNullOrEmpty(rfid))
            {
                MessageBox.Show(rfid);
            }
        }

        /// <summary>
        /// Sets the message to a count from IsReCheck for the check code. CheckMode 0 picks the
        /// query-success text, and any other mode picks the repeat-check-in text.
        /// </summary>
        private void TryDealSignNotice(string checkCode)
        {
            var d = new DataService();
            int signCount = d.IsReCheck(checkCode);
            string message = "";
            if (PmSys.CheckMode == 0)
            {
                message = "查询成功(" + signCount + ")";
            }
            else
            {
                message = "重复签到(" + signCount + ")";
            }

            SignInMessage.Text = message;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docked controls are laid out in reverse of the order they were added, so panel2 takes
        /// the top, panel3 the bottom, panel4 sits under panel2, and panel1 fills what is left.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(SignInResultControl));
            this.SignInbutton = new Button();
            this.Continuebutton = new Button();
            this.Printbutton = new Button();
            this.SignOutbutton = new Button();
            this.SignInMessage = new Label();
            this.pictureBox1 = new PictureBox();
            this.SignInCount = new Label();
            this.panel2 = new Panel();
            this.panel3 = new Panel();
            this.Rfidbtn = new Button();
            this.panel4 = new Panel();
            this.panel1 = new Panel();
            this.pictureBox2 = new PictureBox();
            this.label1 = new Label();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // SignInbutton
            // 
            this.SignInbutton.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.SignInbutton.Location = new Point(218, 24);
            this.SignInbutton.Name = "SignInbutton";
            this.SignInbutton.Size = new Size(98, 26);
            this.SignInbutton.TabIndex = 2;
            this.SignInbutton.Text = "签入";
            this.SignInbutton.UseVisualStyleBackColor = true;
            this.SignInbutton.Click += new EventHandler(this.SignInbutton_Click);
            // 
            // Continuebutton
            // 
            this.Continuebutton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.Continuebutton.Font = new Font("宋体", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Continuebutton.Location = new Point(50, 11);
            this.Continuebutton.Name = "Continuebutton";
            this.Continuebutton.Size = new Size(137, 39);
            this.Continuebutton.TabIndex = 5;
            this.Continuebutton.Text = "继续签到";
            this.Continuebutton.UseVisualStyleBackColor = true;
            this.Continuebutton.Click += new EventHandler(this.Continuebutton_Click);
            this.Continuebutton.KeyDown += new KeyEventHandler(this.Continuebutton_KeyDown);
            // 
            // Printbutton
            // 
            this.Printbutton.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Printbutton.Location = new Point(445, 24);
            this.Printbutton.Name = "Printbutton";
            this.Printbutton.Size = new Size(98, 26);
            this.Printbutton.TabIndex = 7;
            this.Printbutton.Text = "打印胸卡";
            this.Printbutton.UseVisualStyleBackColor = true;
            this.Printbutton.Click += new EventHandler(this.Printbutton_Click);
            // 
            // SignOutbutton
            // 
            this.SignOutbutton.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.SignOutbutton.Location = new Point(331, 24);
            this.SignOutbutton.Name = "SignOutbutton";
            this.SignOutbutton.Size = new Size(98, 26);
            this.SignOutbutton.TabIndex = 9;
            this.SignOutbutton.Text = "签出";
            this.SignOutbutton.UseVisualStyleBackColor = true;
            this.SignOutbutton.Click += new EventHandler(this.SignOutbutton_Click);
            // 
            // SignInMessage
            // 
            this.SignInMessage.AutoSize = true;
            this.SignInMessage.Font = new Font("微软雅黑", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.SignInMessage.Location = new Point(100, 24);
            this.SignInMessage.Name = "SignInMessage";
            this.SignInMessage.Size = new Size(65, 20);
            this.SignInMessage.TabIndex = 1;
            this.SignInMessage.Text = "签到成功";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = ((Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this.pictureBox1.BackgroundImageLayout = ImageLayout.Zoom;
            this.pictureBox1.Location = new Point(39, 19);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(52, 35);
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            // 
            // SignInCount
            // 
            this.SignInCount.AutoSize = true;
            this.SignInCount.Location = new Point(22, 17);
            this.SignInCount.Name = "SignInCount";
            this.SignInCount.Size = new Size(65, 12);
            this.SignInCount.TabIndex = 11;
            this.SignInCount.Text = "已签到人数";
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.Bisque;
            this.panel2.Controls.Add(this.SignInCount);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(1182, 45);
            this.panel2.TabIndex = 12;
            // 
            // panel3
            // 
            this.panel3.BackColor = Color.Bisque;
            this.panel3.Controls.Add(this.Continuebutton);
            this.panel3.Dock = DockStyle.Bottom;
            this.panel3.Location = new Point(0, 525);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(1182, 62);
            this.panel3.TabIndex = 13;
            // 
            // Rfidbtn
            // 
            this.Rfidbtn.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Rfidbtn.Location = new Point(561, 24);
            this.Rfidbtn.Name = "Rfidbtn";
            this.Rfidbtn.Size = new Size(98, 26);
            this.Rfidbtn.TabIndex = 14;
            this.Rfidbtn.Text = "RFID写入";
            this.Rfidbtn.UseVisualStyleBackColor = true;
            this.Rfidbtn.Click += new EventHandler(this.Rfidbtn_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.pictureBox1);
            this.panel4.Controls.Add(this.Rfidbtn);
            this.panel4.Controls.Add(this.SignInMessage);
            this.panel4.Controls.Add(this.SignOutbutton);
            this.panel4.Controls.Add(this.SignInbutton);
            this.panel4.Controls.Add(this.Printbutton);
            this.panel4.Dock = DockStyle.Top;
            this.panel4.Location = new Point(0, 45);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(1182, 77);
            this.panel4.TabIndex = 15;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.pictureBox2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 122);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1182, 403);
            this.panel1.TabIndex = 16;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureBox2.Location = new Point(62, 58);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(136, 121);
            this.pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new Point(60, 25);
            this.label1.Name = "label1";
            this.label1.Size = new Size(793, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "用于确定位置";
            // 
            // SignInResultControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = SystemColors.ControlLightLight;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Name = "SignInResultControl";
            this.Size = new Size(1182, 587);
            this.SizeChanged += new EventHandler(this.SignInResultControl_SizeChanged);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
