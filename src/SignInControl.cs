/*
 * Runs the sign-in screen. A check code or phone suffix, typed into the text box or filled in by
 * the RFID poll timer, is looked up through DataService. One match is recorded as a check-in or
 * check-out according to the mode buttons, optionally printed as a badge, and then shown in
 * SignInResultControl in place of panel3. Several matches open a picker grid instead. InitData
 * must run first because it sets PmSys.CurrentCheckPoint, which Print reads. Printing goes Print,
 * then one printDocument1_PrintPage call per page, then printDocument1_EndPrint, sharing
 * _printSetting, the page counters, IsBatchPrint and the static _printAttendObjList.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using System.Drawing.Printing;
using ValroZo.Entity;
using ValroZo.Helper;
using ValroZo.Models;
using Newtonsoft.Json;
using ValroZo.Models.CheckInHelperModels;
using System.Net;
using ValroZo.Models.Topic;
using ValroZo.pmClass;
using ValroZo.PrintEnum;
using ThoughtWorks.QRCode.Codec;
using ThoughtWorks.QRCode.Codec.Util;
using System.Drawing.Imaging;
using System.IO;

namespace ValroZo
{
    public partial class SignInControl : UserControl
    {

        /// <summary>
        /// Placeholder shown in SignIntextBox while it is empty. The Enter and Leave handlers swap
        /// it in and out, and CheckInClick refuses to search for it.
        /// </summary>
        public const string Message = "请输入签到码/手机号后四位";
        private readonly SignInResultControl _signInResultControl;
        private readonly BatchPrint _batchPrint;
        private readonly SignInListControl _signInList;
        /// <summary>
        /// Matches from the last CheckInClick search. ChooseUserClick indexes into it using the
        /// grid's 1-based 序号 column, so it must not change while the picker is shown.
        /// </summary>
        private List<AttendeeObj> _attendObjList ;
        /// <summary>
        /// Attendees for the current print job. It is static, so every SignInControl instance
        /// shares it. BatchPrintConfirm appends to it, Print replaces it for a single badge, and
        /// EndPrint or an early return in Print resets it to an empty list.
        /// </summary>
        public  static  List<AttendeeObj> _printAttendObjList = new List<AttendeeObj>();
        private const string NoPrinttemplate = "当前签到点无打印模版，无法打印！";
        private const string NoPrintdata = "没有对应的数据，无法打印！";
        /// <summary>
        /// Parsed from the current checkpoint's JSON template on each Print call. PrintPage reads
        /// page size, single-sided mode and field layout from it.
        /// </summary>
        private PrintSetting _printSetting;
        /// <summary>
        /// printPageCount counts pages drawn so far in the current job and is reset to 0 by Print.
        /// printTotalPageCount is the number of pages Print planned, and PrintPage stops the job
        /// when the two are equal.
        /// </summary>
        private int printPageCount = 0;
        private int printTotalPageCount = 0;
        private bool IsBatchPrint = false;
        public ComboBox CheckInPointList;
        private GroupBox SigngroupBox;
        public RadioButton SignInradioButton;
        public RadioButton SignOutradioButton;
        public TextBox SignIntextBox;
        public Panel userListpanel;
        private Label label9;
        public DataGridView userListdataGridView;
        private Panel panel2;
        public PictureBox SignInpictureBox;
        public Label EventTitle;
        public RadioButton manualradioButton;
        public Button CheckSignInDataButton;
        public CheckBox PrintcheckBox;
        private GroupBox PrintgroupBox;
        private Panel panel1;
        public Button batchPrintbutton;
        public Button AddUserbutton;
        public Button LocalAddUserButton;
        public CheckBox chbautowriterfid;
        private Timer timerRfid;
        private Panel panel3;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private AddUserForm addForm;
        private Panel panel4;
        private Button btnChangeEvent;

        public SignInControl()
        {
            InitializeComponent();

            // The PrintPage handler is attached here rather than in InitializeComponent. Without
            // this line the job would produce blank pages, because nothing would draw them.
            printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);

            _signInResultControl = new SignInResultControl();
            // The result control is parented here, but InitSignInResult also adds it to Controls
            // and docks it before each use.
            _signInResultControl.Parent = this;

            _signInResultControl.ContinueClick += new EventHandler(signInResultControl_ContinueClick);
            _signInResultControl.PrintClick += new SignInResultControl.PrintClickEvent(Print);

            addForm = new AddUserForm();
            addForm.OkClick += new AddUserForm.AddCompletedClickEvent(AddAttendeeEvent);

            _batchPrint = new BatchPrint();
            _batchPrint.ConfirmClick += new EventHandler(BatchPrintConfirm);

            _signInList = new SignInListControl();

           

            // Restores the mode and checkbox states from PmSys. The Click handlers below are not
            // raised by setting Checked in code, so restoring the states does not write them back
            // to PmSys.
            InitParam();
            this.PrintcheckBox.Click += new System.EventHandler(this.chbAutoPrint_Click);
            this.chbautowriterfid.Click += new System.EventHandler(this.chbAutoWrite_Click);
            this.SignInradioButton.Click += new System.EventHandler(this.GroupBox_Click);
            this.SignOutradioButton.Click += new System.EventHandler(this.GroupBox_Click);
            this.manualradioButton.Click += new System.EventHandler(this.GroupBox_Click);
        }

        public void SetFocus()
        {
            SignIntextBox.Focus();
        }

        /// <summary>
        /// Loads the task, fetching it from the server only when it is not stored locally and a
        /// connection is available. It then fills the checkpoint list and makes the user's saved
        /// checkpoint current, falling back to the first one. A task that cannot be loaded, or one
        /// with no checkpoint for this user, gives a message and stops there.
        /// </summary>
        public void InitData(int taskId)
        {
            // Connectivity is checked once at the start. It only decides whether a missing task
            // may be downloaded.
            bool connected = HyxHelper.InternetGetConnectedState();
            _batchPrint.Visible = false;
            _signInList.Visible = false;
            this.panel3.Visible = true;

            DataService serverService = new DataService();
            var taskModel = serverService.QueryGlobalTaskByTaskId(taskId);
            // The task id is stored even when loading later fails and the method returns early.
            PmSys.CurrentTaskId = taskId;
            // The server is tried only when the task is not stored locally and a connection
            // exists. Offline, a missing task goes straight to the failure message.
            if (taskModel == null &connected)
            {
                CommonLogger.Logger.INFO("valrozo", "InitRfid".PadRight(40), string.Format("开始获取任务数据 taskid：{0} ", taskId), string.Empty);
                serverService.DownloadEventData(taskId);
                taskModel = serverService.QueryGlobalTaskByTaskId(taskId);
            }
            if (taskModel == null)
            {
                MessageBox.Show("下载数据失败，请检查网络链接！");
                return;
            }

            PmSys.CurrentEvent = taskModel;
            //初始化签到点列表
            var user = serverService.QueryUser(PmSys.Phone);
            var checkPoints = new List<CheckPoint>();

            // A role of 1 limits the list to the single checkpoint in PmSys.Role_Point. Other
            // roles see every checkpoint of the task.
            if (PmSys.Role == 1)
            {//签到员
                checkPoints = taskModel.CheckPoints.Where(t => t.Id == PmSys.Role_Point).ToList();
            }
            else
                checkPoints = taskModel.CheckPoints;

            EventTitle.Text = taskModel.Title;
            int index = 0;
            CheckPoint currentCheckPoint=null;
            this.CheckInPointList.Items.Clear();

            for (int i = 0; i < checkPoints.Count; i++)
            {
                var point = checkPoints[i];
                var item = new ComboBoxItem();
                item.Text = point.Title;
                item.Value = point;
                CheckInPointList.Items.Add(item);

                // Matching is on the checkpoint Id saved for the user. If several match, the last
                // one wins. If none match, index stays 0 and the fallback below picks the first
                // checkpoint, which is also combo item 0.
                if (user.PointId != "" && user.PointId == point.Id)
                {
                    index = i;
                    currentCheckPoint = point;
                }
            }

            if (currentCheckPoint == null)
                currentCheckPoint = checkPoints.FirstOrDefault();
            if (currentCheckPoint == null)
            {
                MessageBox.Show("当前账号没有可用的签到点");
                return;
            }
            // Setting SelectedIndex in code raises SelectedIndexChanged, which does nothing. It
            // does not raise SelectionChangeCommitted, so PmSys and the saved user record are
            // updated explicitly on the next lines.
            CheckInPointList.SelectedIndex = index;
            // Saves the chosen task and checkpoint for this user. On the next InitData, the
            // matching loop above makes the same checkpoint current again.
            serverService.UpdateUserTaskIdAndPointId(PmSys.Phone, currentCheckPoint.Id, taskId);
            
            PmSys.CurrentCheckPoint = currentCheckPoint;
            
            // Persists the PmSys settings changed above.
            FunMain.SaveParaIni();
        }

        private void AddAttendeeEvent(AttendeeObj attendee)
        {
            InitSignInResult(attendee);
        }

        #region 批量打印

        private void BatchPrintConfirm(object sender, EventArgs e)
        {
            // Codes may be separated by semicolons, commas or line breaks. A CR LF pair yields an
            // empty piece between CR and LF, and the IsNullOrEmpty test below drops it.
            char[] c = new char[] { ';', ',','\r', '\n' };
            string codetext = _batchPrint.checkCodeText.Text;
            // Full-width and ASCII spaces are removed before splitting. Example: "A01, A02\r\nA03"
            // becomes the codes A01, A02 and A03.
            codetext = codetext.Replace("　", "").Replace(" ", "");

            if (string.IsNullOrEmpty(codetext))
            {
                return;
            }

            var dataService = new DataService();
            var strCheckCodesAry = codetext.Split(c);
            var allLocalAttendeeList = dataService.QueryAllLocalAttendeeObj();
            // The dictionary is keyed by check code. ToDictionary throws if two local attendees
            // share a code.
            var allLocalAttendeeDic = allLocalAttendeeList.ToDictionary(a => a.CheckCode, a => a);

            foreach (var strCheckCode in strCheckCodesAry)
            {
                // Codes with no local attendee are skipped without a message. A code entered twice
                // is added twice, so it prints twice.
                if (!string.IsNullOrEmpty(strCheckCode) && allLocalAttendeeDic.ContainsKey(strCheckCode))
                {
                    _printAttendObjList.Add(allLocalAttendeeDic[strCheckCode]);
                }
            }

            // The flag and the disabled button stay set until EndPrint or an early return in Print
            // clears them. Print(null) then prints the whole shared list.
            IsBatchPrint = true;
            _batchPrint.confirmbutton.Enabled = false;
            Print(null);
        }

        #endregion

        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // All field positions, sizes and font sizes from the template are therefore taken in
            // millimetres.
            e.Graphics.PageUnit = GraphicsUnit.Millimeter;
            printPageCount++;
            // In two-sided mode each attendee takes two pages: odd pages are fronts and even pages
            // are backs. Single-sided mode never prints a back.
            bool isBackCard = (!_printSetting.PrintSingleModel && printPageCount % 2 == 0);
            if (isBackCard)
            {
                // Translating to the card's far corner and then rotating 180 degrees maps a point
                // (x, y) to (W−x, H−y). Example: on a 90 × 54 mm card, a field at (10, 5) is drawn
                // upside down near (80, 49).
                var offsetX = _printSetting.PrintWidth;
                var offsetY = _printSetting.PrintHeight;
                e.Graphics.TranslateTransform(offsetX, offsetY);//坐标原点x-y  
                e.Graphics.RotateTransform(180);    //旋转180度
            }
            
            // Set before any drawing. Page 6 of a 6-page job ends the job even if drawing below
            // throws.
            e.HasMorePages = (printPageCount != this.printTotalPageCount);

            // Maps the page to its attendee. Example: three attendees, two-sided, gives 6 pages.
            // Page 5 uses index (5−1)/2 = 2, and being odd it is a front.
            var attendee = _printSetting.PrintSingleModel ?  _printAttendObjList[printPageCount - 1] : _printAttendObjList[(printPageCount - 1) / 2];
            foreach (var field in _printSetting.datas)
            {
                var layout = new RectangleF(field.left, field.top, field.width, field.height);
                var style = new StringFormat();
                var brush = Brushes.Black;

                // Each field belongs to one side of the card. A page draws only the fields whose
                // front flag matches it.
                if (isBackCard)
                {
                    if (field.front)
                        continue;
                }
                else
                {
                    if (!field.front)
                        continue;
                }

                // The template stores the field type as a value that Convert.ToInt32 turns into a
                // number, and it is compared with the CustomTopicType values. Type 3 is drawn the
                // same way as TXT.
                switch (Convert.ToInt32(field.ftype))
                {
                    case (int)CustomTopicType.TXT:
                    case 3:
                        var font = new Font("Simhei", field.fontsize, System.Drawing.GraphicsUnit.Millimeter);
                        var allTopicList = PmSys.CurrentEvent.Topics;
                        // The topic lookup is rebuilt for every text field on every page. A field
                        // whose fid matches no topic of the current event draws nothing.
                        var allTopicDic = allTopicList.ToDictionary(newTopic => newTopic.Id, newTopic => newTopic);
                        if (allTopicDic.ContainsKey(field.fid))
                        {
                            string value = "";
                            var topic = allTopicDic[field.fid];
                            switch (topic.Type)
                            {
                                case NewTopicType.SingleBlankFilling:
                                case NewTopicType.MultiBlankFilling:
                                    value = attendee.Datas[field.fid];
                                    break;
                                case NewTopicType.SingleChoice:
                                case NewTopicType.MultiChoice:
                                    // Choice answers are stored as a JSON list of key/value items
                                    // and printed as option titles, in the option order rather
                                    // than the stored order. Example: the keys c and a with
                                    // options a=Red, b=Green, c=Blue print as "Red ;Blue".
                                    var myValueList = (JsonConvert.DeserializeObject<List<AddUserForm.ChoiceModel>>(attendee.Datas[field.fid]) ?? new List<AddUserForm.ChoiceModel>()).Select(choice => choice.Key).ToList();
                                    var newValueList = new List<string>();

                                    foreach (var option in topic.TopicBody.Options)
                                    {
                                        if (myValueList.Contains(option.Key))
                                        {
                                            newValueList.Add(option.Title);
                                        }
                                    }

                                    value = string.Join(" ;",newValueList);
                                    break;
                                case NewTopicType.DateTime:
                                    value = attendee.Datas[field.fid];
                                    break;
                                case NewTopicType.Region:
                                    value = attendee.Datas[field.fid];
                                    break;
                                // Photo answers print as an empty string in a text field.
                                case NewTopicType.Photographs:
                                    value = "";
                                    break;
                                default:
                                    value = attendee.Datas[field.fid];
                                    break;
                            }
                            // An alignment other than left, center or right keeps the StringFormat
                            // default, which is near alignment.
                            switch (field.textAlign)
                            {
                                case "left":
                                    style.Alignment = StringAlignment.Near;
                                    break;

                                case "center":
                                    style.Alignment = StringAlignment.Center;
                                    break;

                                case "right":
                                    style.Alignment = StringAlignment.Far;
                                    break;
                            }
                            e.Graphics.DrawString(value, font, brush, layout, style);
                        }
                        break;

                    case (int)CustomTopicType.IMG:
                        // The stored answer is used as the image address. An empty value draws
                        // nothing.
                        var url = attendee.Datas[field.fid];
                        if (!string.IsNullOrEmpty(url))
                        {
                            // A relative value is a locally cached image under the program folder.
                            System.Uri Url = new System.Uri(new System.Uri(AppDomain.CurrentDomain.BaseDirectory), url);
                            // If the stored value is already an absolute address, the Uri
                            // constructor keeps it as given instead of joining it to the program
                            // folder.
                            WebRequest WReq = WebRequest.Create(Url);
                            // This request runs synchronously inside the page handler for every
                            // page that carries this field, so each image can hold up printing for
                            // as long as this 1000 ms timeout. An image that cannot be fetched is
                            // left off the card.
                            WReq.Timeout = 1000;
                            WReq.Method = "GET";
                            try
                            {
                                using (WebResponse WResp = WReq.GetResponse())
                                using (Bitmap bmp = new Bitmap(WResp.GetResponseStream()))
                                    e.Graphics.DrawImage(bmp, layout);
                            }
                            catch (WebException) { }
                        }

                        break;

                    case (int)CustomTopicType.QRCODE:
                        // A new QR bitmap is encoded for every page that carries this field. It is
                        // then scaled to the field rectangle, so QRCodeScale only changes the
                        // source resolution.
                        QRCodeEncoder qrCodeEncoder = new QRCodeEncoder();
                        qrCodeEncoder.QRCodeScale = 7;//二维码的大小
                        qrCodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
                        qrCodeEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;//设置二维码的容错率
                        qrCodeEncoder.QRCodeVersion = 0;  
                        // The QR code holds the attendee's check code, which CheckInClick can
                        // search for when it is read back.
                        string strEncoderContent = attendee.CheckCode;//二维码内容是签到码
                        Bitmap img = qrCodeEncoder.Encode(strEncoderContent, System.Text.Encoding.UTF8);
                        e.Graphics.DrawImage(img, layout);
                        break;

                    case (int)CustomTopicType.CUSTOMTAG:
                        var customFont = new Font("Simhei", field.fontsize, System.Drawing.GraphicsUnit.Millimeter);

                        switch (field.textAlign)
                        {
                            case "left":
                                style.Alignment = StringAlignment.Near;
                                break;

                            case "center":
                                style.Alignment = StringAlignment.Center;
                                break;

                            case "right":
                                style.Alignment = StringAlignment.Far;
                                break;
                        }
                        e.Graphics.DrawString(field.fname, customFont, brush, layout, style);
                        break;

                    case (int)CustomTopicType.CUSTOMIMG:
                        if (!string.IsNullOrEmpty(field.fname))
                        {
                            // For this field type, fname holds the image address itself rather
                            // than an attendee answer. It is fetched with the same 1000 ms limit,
                            // and a WebException leaves it off the card.
                            System.Uri Url = new System.Uri(field.fname);
                            HttpWebRequest WReq = (HttpWebRequest)WebRequest.Create(Url);
                            WReq.Timeout = 1000;
                            WReq.Method = "GET";
                            try
                            {
                                using (HttpWebResponse WResp = (HttpWebResponse)WReq.GetResponse())
                                using (Bitmap bmp = new Bitmap(WResp.GetResponseStream()))
                                    e.Graphics.DrawImage(bmp, layout);
                            }
                            catch (WebException) { }
                        }
                        break;
                }
            }
        }

   

        private void signInResultControl_ContinueClick(object sender, EventArgs e)
        {
            // Returns from the result view to the input view. The text is selected rather than
            // cleared, so the next scan or keystroke replaces it.
            _signInResultControl.Visible = false;
            this.panel3.Visible = true;
            SignIntextBox.Focus();
            SignIntextBox.SelectAll();
        }

        /// <summary>
        /// 初始化设置参数
        /// </summary>
        private void InitParam()
        {
            // CheckMode 0 is manual, 1 is automatic sign-in and 2 is automatic sign-out, the same
            // mapping GroupBox_Click writes. Any other value leaves every radio button unchecked.
            if (PmSys.CheckMode == 0) this.manualradioButton.Checked = true;
            else if (PmSys.CheckMode == 1) this.SignInradioButton.Checked = true;
            else if (PmSys.CheckMode == 2) this.SignOutradioButton.Checked = true;

            this.PrintcheckBox.Checked = PmSys.AutoPrint;
            this.chbautowriterfid.Checked = PmSys.AutoWriteRfid;
        }

        

        private void SignIn_Load(object sender, EventArgs e)
        {
            SignIntextBox.ScrollToCaret();
            SignIntextBox.Select();
          
            // The picker grid stays hidden until CheckInClick finds more than one match.
            userListpanel.Visible = false;
        }

        private void SignIntextBox_Enter(object sender, EventArgs e)
        {
            // Clears the placeholder on focus so that typing does not append to it.
            if (SignIntextBox.Text == Message)
                SignIntextBox.Text = "";
        }

        public void InitSignInResult(AttendeeObj attendee)
        {
             CheckinDirection checkInDir;
            // Only the automatic modes record a check-in or check-out through DataService. Manual
            // mode records nothing and passes None to the result view.
            if (!manualradioButton.Checked)
            {
                var ds = new DataService();
                checkInDir = SignInradioButton.Checked ? CheckinDirection.In : CheckinDirection.Out;
                ds.CheckIn(checkInDir, attendee);
            }else
            {
                checkInDir = CheckinDirection.None;
            }

           
            // Printing runs before the result view is shown, so its messages appear over the input
            // view.
            if (PrintcheckBox.Checked)
            {
                this.Print(attendee);
            }

          

            // Hiding panel3 and docking the result control with Fill makes it take over the whole
            // control until Continue is clicked.
            panel3.Visible = false;
           
            Controls.Add(_signInResultControl);
            _signInResultControl.Dock = DockStyle.Fill;
            _signInResultControl.Show();
            _signInResultControl.Continuebutton.Focus();
            _signInResultControl.InitData(attendee, checkInDir);

            userListpanel.Visible = false;
        }

        /// <summary>
        /// Looks up the entered code or phone suffix. No match shows an error. One match goes
        /// straight to the result. Several matches open a picker whose rows are numbered in the
        /// order of _attendObjList, and ChooseUserClick relies on that number.
        /// </summary>
        private void CheckInClick()
        {
            string errorMsg = "找不到参与者，请重新输入！";

          

            //隐藏通讯录弹出框
            userListpanel.Visible = false;

            string inputvalue = SignIntextBox.Text;
            // Stops on an empty box or on the placeholder, so a click on the arrow with nothing
            // typed does nothing.
            if (inputvalue == null || string.IsNullOrEmpty(inputvalue) || inputvalue.Equals(Message))
                return;

            var dataService = new DataService();
            // Stores the matches for ChooseUserClick, which indexes into this list after the user
            // picks a row.
            _attendObjList = dataService.QueryAttendeeObj(inputvalue);

            if (_attendObjList.Count == 0)
            {
                MessageBox.Show(errorMsg);
                SignIntextBox.SelectAll();
            }
            else if (_attendObjList.Count == 1)
            {
                // A single match must also pass TryCheckExitsAttendee. On failure its error text
                // replaces the default message.
                if (dataService.TryCheckExitsAttendee(_attendObjList[0], out errorMsg))
                {
                    InitSignInResult(_attendObjList[0]);
                }
                else
                {
                    MessageBox.Show(errorMsg);
                }
            }
            else
            {
                // The input is cleared while the picker is open, so the RFID timer can read tags
                // again.
                userListpanel.Visible = true;
                SignIntextBox.Text = "";

                // The grid is rebuilt on every search: a check box column first, then the columns
                // generated from the DataTable. CellClick treats column 0 as the pick column.
                DataGridViewCheckBoxColumn cbCol = new DataGridViewCheckBoxColumn();
                cbCol.HeaderText = "";
                cbCol.Name = "cb_check";
                cbCol.TrueValue = true;
                cbCol.FalseValue = false;
                cbCol.Width = 80;
                cbCol.DataPropertyName = "IsChecked";
                userListdataGridView.Columns.Clear();
                userListdataGridView.Columns.Add(cbCol);
                userListdataGridView.AllowUserToAddRows = false;
                userListdataGridView.RowHeadersVisible = false;
                // This call happens only when there are two or more matches, so
                // DataBindingByDataTable returns a filled table here and not null.
                userListdataGridView.DataSource = DataBindingByDataTable(_attendObjList);
                userListdataGridView.ClearSelection();
            }
        }

        /// <summary>
        /// 添加与会者数据
        /// </summary>
        /// <param name="datas"></param>
        private DataTable DataBindingByDataTable(List<AttendeeObj> datas)
        {
            DataTable dt = new DataTable();
            //添加序列， 姓名，签到码  ，电话号码这4列
            DataColumn dc1 = new DataColumn("序号");
            DataColumn dc2 = new DataColumn("姓名");
            DataColumn dc3 = new DataColumn("签到码");
            DataColumn dc4 = new DataColumn("手机号");
            dt.Columns.Add(dc1);
            dt.Columns.Add(dc2);
            dt.Columns.Add(dc3);
            dt.Columns.Add(dc4);

            // An empty list returns null rather than the empty table with headers.
            if (datas.Count == 0)
            {
                return null;
            }
            else
            {
                // 序号 starts at 1 and follows the list order, which is what ChooseUserClick
                // subtracts 1 from.
                for (int i = 1; i <= datas.Count; i++)
                {
                    DataRow drlist = dt.NewRow();
                    var attendee = datas[i-1];
                    drlist[0] = i;
                    drlist[1] = attendee.Name??"";
                    drlist[2] = attendee.CheckCode;
                    var tel = attendee.Tel??"";
                    // Phone numbers of seven or more characters keep the first three and the last
                    // four digits. Example: 13812345678 becomes 138****5678. Shorter numbers are
                    // shown unchanged.
                    if (!string.IsNullOrEmpty(tel) &&  tel.Length >= 7)
                    {
                        tel = tel.Substring(0, 3) + "****" + tel.Substring(tel.Length - 4);
                    }
                    drlist[3] = tel;
                    dt.Rows.Add(drlist);
                }
                return dt;
            }
        }

        private void SignIntextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter with an empty box is ignored. Enter on the placeholder text reaches
            // CheckInClick, which rejects it.
            if (e.KeyCode == Keys.Enter && !string.IsNullOrEmpty(SignIntextBox.Text))
            {
                CheckInClick();
            }
        }

        private void SignIntextBox_Leave(object sender, EventArgs e)
        {
            // Shows the placeholder again when focus leaves an empty box.
            if (string.IsNullOrEmpty(SignIntextBox.Text))
                SignIntextBox.Text = Message;
        }

        private void SignInpictureBox_Click(object sender, EventArgs e)
        {
            CheckInClick();
        }
        
        private void CheckInPointList_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Each item is a ComboBoxItem holding its CheckPoint in Value, as filled by InitData.
            ComboBoxItem selected = (ComboBoxItem)CheckInPointList.Items[CheckInPointList.SelectedIndex];
            var selectedCheckPoint = (CheckPoint) selected.Value;
            var dataService = new DataService();
            // An entry whose Id is "0" never becomes the current checkpoint. It opens TaskForm and
            // puts the selection back on PmSys.CurrentCheckPoint.
            if (selectedCheckPoint.Id.Equals("0"))
            {
                var taskForm = new TaskForm(true);
                taskForm.Show();
                // If no item matches the current checkpoint, FirstOrDefault gives null and the
                // selection is cleared.
                CheckInPointList.SelectedItem = CheckInPointList.Items.Cast<ComboBoxItem>().FirstOrDefault(item => ((CheckPoint)item.Value).Id == PmSys.CurrentCheckPoint?.Id);
            }
            else
            {
                // Also saved for the user, so InitData selects this checkpoint next time.
                PmSys.CurrentCheckPoint = selectedCheckPoint;
                dataService.UpdateUserTaskIdAndPointId(PmSys.Phone, selectedCheckPoint.Id, PmSys.CurrentTaskId);
            }          
        }

        /// <summary>
        /// The current row's 序号 (1-based) gives the index into _attendObjList, so a sorted grid
        /// still picks the row's attendee.
        /// </summary>
        private void ChooseUserClick(object sender, EventArgs e)
        {
            var ds = new DataService();
            // Uses CurrentRow rather than the clicked row index, so the row must already be
            // current when this runs.
            int chkindex = Convert.ToInt32(userListdataGridView.CurrentRow.Cells["序号"].Value) - 1;
            string errorMsg="";
            if (ds.TryCheckExitsAttendee(_attendObjList[chkindex],out errorMsg))
            {
                InitSignInResult(_attendObjList[chkindex]);
            }
            else
            {
                MessageBox.Show(errorMsg);
                return;
            }
            // Reached only after a successful pick. On failure the picker stays open and the user
            // can choose again.
            userListpanel.Visible = false;
        }

        private void userListdataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A single click picks only in the check box column. A double click picks from any
            // cell.
            if (userListdataGridView.CurrentCell.ColumnIndex == 0)
            {
                ChooseUserClick(this, e);
            }
        }

        private void userListdataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            ChooseUserClick(this, e);
        }

        //添加用户
        private void AddUser(object sender, EventArgs e)
        {
            addForm.StartPosition = FormStartPosition.CenterParent;
            addForm.ShowDialog();
        }

        private void AddUserbutton_Click(object sender, EventArgs e)
        {
            AddUser(this, e);
        }

        private void LocalAddUserButton_Click(object sender, EventArgs e)
        {
            AddUser(this, e);
            
        }
        /// <summary>
        /// 自动写卡
        /// </summary>
        private void chbAutoWrite_Click(object sender, EventArgs e)
        {
            PmSys.AutoWriteRfid=this.chbautowriterfid.Checked;
            SignIntextBox.Focus();
        }
        /// <summary>
        /// 自动打印
        /// </summary>
        private void chbAutoPrint_Click(object sender, EventArgs e)
        {
            PmSys.AutoPrint = this.PrintcheckBox.Checked;
            SignIntextBox.Focus();
        }

        /// <summary>
        /// 自动签入/签出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GroupBox_Click(object sender, EventArgs e)
        {
            // The mode is chosen by the button's display text, so changing the designer Text
            // values of these radio buttons breaks the mapping.
            RadioButton gb = ((RadioButton)sender);
            if (gb.Text == "自动签入")
            {
                PmSys.CheckMode = 1;//自动签入
            }
            else if (gb.Text == "自动签出")
            {
                PmSys.CheckMode = 2;//自动签出
            }
            else if (gb.Text == "手动模式")
            {
                PmSys.CheckMode = 0;//手动模式                
            }
            
            SignIntextBox.Focus();
        }


        /// <summary>
        /// 定时读取标签数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerRfid_Tick(object sender, EventArgs e)
        {
            var checkText = SignIntextBox.Text;
            // The reader is polled every 500 ms only while it is connected and the box is empty.
            // Any text in the box skips the tick, including a typed code, a previous result and
            // the placeholder set on Leave.
            if (!PmSys.RfidConnected || !string.IsNullOrEmpty(checkText))
            {
                return;
            }
               

            int TagCount = 0;
            int Option = 0;
            
            int Totallen = 0;
            int EPClen = 0;
            string temps;
            string temps2;

                    #region 实时
                    byte AdrTID = 0;
                    byte LenTID = 0;
                    byte TIDFlag = 0;

                    // The reader address is parsed as hexadecimal, for example "FF" gives 255.
                    byte m_btReadId = Convert.ToByte(PmSys.RfidAddr, 16);   // 读写器地址

                    byte[] ListBuffer = new byte[5000];
                    
                    // Fills ListBuffer with the tags found. Totallen receives the number of bytes
                    // used and TagCount the number of tags.
                    int fCmdRet = ReaderB.StaticClassReaderB.Inventory_G2(ref m_btReadId, AdrTID,
                                    LenTID, TIDFlag, ListBuffer, ref Totallen, ref TagCount,
                                    PmSys.Comportindex);

                    // These return codes count as a result only when at least one tag was
                    // reported.
                    if (((fCmdRet == 1) | (fCmdRet == 2) | (fCmdRet == 3) | (fCmdRet == 4) | (fCmdRet == 0xFB)) && TagCount > 0)
                    {
                        byte[] tagBytes = new byte[Totallen];
                        Array.Copy(ListBuffer, tagBytes, Totallen);
                        temps = HyxHelper.ByteArrayToHexString(tagBytes);
                        Option = 0;
                        // The buffer holds one entry per tag: a length byte followed by that many
                        // EPC bytes. Option is the byte offset of the current entry.
                        for (int i = 0; i < TagCount; i++)
                        {
                            EPClen = tagBytes[Option];
                            // The offsets assume two hex characters per byte. Example: bytes 04 AA
                            // BB CC DD 02 EE FF give AABBCCDD from position 2 and then EEFF from
                            // position 12.
                            temps2 = temps.Substring((Option * 2 + 2), (EPClen * 2));
                            Option = Option + EPClen + 1;

                            // Each tag overwrites the box, so after the loop only the last tag's
                            // EPC is searched.
                            SignIntextBox.Text = temps2;
                        }

                        SignIntextBox.SelectionStart = SignIntextBox.Text.Length;

                        // Searches the EPC as if it had been typed. One match leaves it in the
                        // box, which pauses polling until the box is cleared.
                        this.CheckInClick();
                    }

                #endregion

            }

        /// <summary>
        /// Prints either one attendee or, when IsBatchPrint is set, the whole shared list. The
        /// current checkpoint must carry a JSON print template. Both early returns end the batch
        /// as EndPrint does, because BatchPrintConfirm disables the confirm button and fills the
        /// shared list before calling here.
        /// </summary>
        private void Print(AttendeeObj attendee)
        {
            if (string.IsNullOrEmpty(PmSys.CurrentCheckPoint.PrintTemplate))
            {
                MessageBox.Show(NoPrinttemplate);
                IsBatchPrint = false;
                _printAttendObjList = new List<AttendeeObj>();
                _batchPrint.confirmbutton.Enabled = true;
                return;
            }
            if (attendee != null)
                CommonLogger.Logger.INFO("valrozo", "InitRfid".PadRight(40), string.Format("用户执行{0}打印胸卡操作 签到码{1}", attendee.Name, attendee.CheckCode), string.Empty);
            // The template is parsed again on every print, so changes to the checkpoint's template
            // apply to the next job.
            _printSetting = JsonConvert.DeserializeObject<PrintSetting>(PmSys.CurrentCheckPoint.PrintTemplate);
            printPageCount = 0;
            // Single-sided mode prints one page per attendee. Otherwise each attendee gets a front
            // page and a back page.
            int pagecount = _printSetting.PrintSingleModel ? 1 : 2;
            // Example: a batch of 3 attendees printed two-sided gives 6 pages, while a single
            // attendee gives 1 or 2.
            printTotalPageCount = IsBatchPrint ? _printAttendObjList.Count * pagecount : pagecount;

            List<AttendeeObj> attendeeObjslist;
            if (!IsBatchPrint)
            {
                attendeeObjslist = new List<AttendeeObj>();
                attendeeObjslist.Add(attendee);
            }
            else
                attendeeObjslist = _printAttendObjList;

            // For a single badge this replaces the shared list, so it must not run while a batch
            // is still printing.
            _printAttendObjList = attendeeObjslist;
            if (_printAttendObjList.Count == 0)
            {
                MessageBox.Show(NoPrintdata);
                IsBatchPrint = false;
                _batchPrint.confirmbutton.Enabled = true;
                return;
            }
            // The template size is in millimetres. It is converted to tenths of a millimetre and
            // then to display units (hundredths of an inch). Example: 90 mm becomes 900 tenths,
            // about 354 units.
            int width = PrinterUnitConvert.Convert(_printSetting.PrintWidth * 10,
                          PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display);
            int height = PrinterUnitConvert.Convert(_printSetting.PrintHeight * 10,
                        PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display);
            PaperSize pagesize = new PaperSize("Custom", width, height);
            printDocument1.DefaultPageSettings.PaperSize = pagesize;
            // Drawing starts at the paper's corner, not at the printer margins, so template
            // positions are measured from the card edge.
            printDocument1.OriginAtMargins = false;
            printDocument1.Print();
        }

        private void printDocument1_EndPrint(object sender, PrintEventArgs e)
        {
            // Runs after each job, single or batch, and clears the shared list so the next batch
            // starts empty.
            IsBatchPrint = false;
            _batchPrint.confirmbutton.Enabled = true;
            _printAttendObjList = new List<AttendeeObj>();
        }

        private void batchPrintbutton_Click(object sender, EventArgs e)
        {
            // BatchPrint replaces the input view. InitData hides it again when a task is loaded.
            panel3.Visible = false;
            _signInResultControl.Hide();
            
            // The same BatchPrint instance is reused, so text entered earlier stays in
            // checkCodeText.
            Controls.Add(_batchPrint);
            _batchPrint.Dock = DockStyle.Fill;
            _batchPrint.Show();
            _batchPrint.checkCodeText.Focus();
        }

        private void CheckSignInDataButton_Click(object sender, EventArgs e)
        {
            panel3.Visible = false;
            _signInResultControl.Hide();
            Controls.Add(_signInList);
            _signInList.Dock = DockStyle.Fill;
            _signInList.Show();
        }

        private void SignInControl_VisibleChanged(object sender, EventArgs e)
        {
            // Adding guests needs the online mode and is re-checked each time the control is
            // shown. LocalAddUserButton is hidden in the designer.
            AddUserbutton.Enabled = PmSys.Online;
            SignIntextBox.Focus();
        }

        public event EventHandler ShowEventList;
        private void btnChangeEvent_Click(object sender, EventArgs e)
        {
            if (!PmSys.Online)
            {
                MessageBox.Show("离线模式不能切换任务");
                return;
            }
            // Raises ShowEventList only when a handler is attached, leaving the task switch to the
            // subscriber.
            if (this.ShowEventList != null && PmSys.Online)
                ShowEventList(sender, e);
        }

        private void CheckInPointList_MouseClick(object sender, MouseEventArgs e)
        {
            // For role 1, InitData has already limited the list to one checkpoint. This click only
            // adds a message and does not stop the drop-down.
            if (PmSys.Role == 1)//签到员
            {
                MessageBox.Show("当前账号不允许切换签到点");
            }
        }

        private void CheckInPointList_SelectedIndexChanged(object sender, EventArgs e)
        {
           
        }
    }
}
