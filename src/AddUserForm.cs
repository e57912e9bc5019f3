/*
 * Builds a dialog for adding a guest whose input fields come from the current event's topics. It
 * can fill those fields from an ID card reader and saves the result as a new attendee. On load it
 * opens the reader through termb.dll, then lays out a ticket drop-down and one control per visible
 * topic inside panel1, naming each input after its topic Id. The card-read button and the confirm
 * button walk PmSys.CurrentEvent.Topics again, find controls by that Id, and skip topics that have
 * none. Confirm builds an Attendee, inserts it through DataService, closes the form and hands the
 * result to OkClick. The reader flags and Port are static, so every instance of the form shares
 * them.
 */
using ValroZo.Models;
using ValroZo.pmClass;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ValroZo.Models.Topic;
using ThoughtWorks.QRCode.Codec;

namespace ValroZo
{
    public partial class AddUserForm : Form
    {
        #region 初始化操作

        /// <summary>
        /// Name given to the ticket combo built in load; confirm finds the combo by this name, so
        /// both places must use the same constant.
        /// </summary>
        private const string TicketName = "Ticket";

        private const string CheckCodeName = "CheckCode";

        /// <summary>
        /// This is the shape saved for choice answers: key is the option key and value its title,
        /// serialized as a JSON list.
        /// </summary>
        public class ChoiceModel
        {
            /// <summary>
            /// Fixes the JSON member names to lowercase "key" and "value", whatever the C# property
            /// names are.
            /// </summary>
            [JsonProperty("key")]
            public string Key { get; set; }

            [JsonProperty("value")]
            public string Value { get; set; }

        }

        /// <summary>
        /// Signature of the callback run after a confirm; it receives the saved attendee wrapped in
        /// AttendeeObj.
        /// </summary>
        public delegate void AddCompletedClickEvent(Models.CheckInHelperModels.AttendeeObj attendee);
        /// <summary>
        /// A plain delegate field rather than an event, so callers assign it directly; confirm
        /// invokes it only when it is non-null, and only after the form has been closed.
        /// </summary>
        public AddCompletedClickEvent OkClick;
        /// <summary>
        /// Reset at the start of load and set there when any visible topic is a photo; being
        /// static, it reflects the form loaded most recently. The card-read button uses it to
        /// choose between uploading the card photo and using DefaultImg.
        /// </summary>
        public static bool IsHasPic = false;

        #endregion

        #region 身份证

        /// <summary>
        /// Relative path, so PictureBox.Load resolves it against the current directory; it is the
        /// placeholder for photo topics and the image path used when no photo topic exists.
        /// </summary>
        public const string DefaultImg = "images/headImg.png";
        /// <summary>
        /// Capacity of each StringBuilder handed to the getX text functions; the same number is
        /// passed as the buffer size argument, so the library knows how much it may write.
        /// </summary>
        public const int cbDataSize = 128;
        public const int GphotoSize = 256 * 1024;
        public static bool IsConnected = false;
        public static bool IsAuthenticate = false;
        public static bool IsRead_Content = false;
        /// <summary>
        /// Holds the value InitCommExt returned when that value was positive; load resets it to -1
        /// first, so -1 means no reader was connected.
        /// </summary>
        public static int Port = 0;
        public static int ComPort = 0;
        /// <summary>
        /// These declarations bind entry points of termb.dll. StringBuilder parameters are output
        /// buffers the native side writes into, and their capacity has to cover the data written.
        /// </summary>
        [DllImport("termb.dll", EntryPoint = "InitCommExt")]
        static extern int InitCommExt();
        [DllImport("termb.dll", EntryPoint = "CloseComm")]
        static extern int CloseComm();

        [DllImport("termb.dll", EntryPoint = "Authenticate")]
        static extern int Authenticate();

        [DllImport("termb.dll", EntryPoint = "Read_Content")]
        public static extern int Read_Content(int index);

        [DllImport("termb.dll", EntryPoint = "GetSAMID")]
        static extern int GetSAMID(StringBuilder SAMID);

        [DllImport("termb.dll", EntryPoint = "GetSAMIDEx")]
        static extern int GetSAMIDEx(StringBuilder SAMID);

        //得到照片保存路径
        [DllImport("termb.dll", EntryPoint = "GetBmpPhoto")]
        static extern int GetBmpPhoto(string PhotoPath);

        //得到照片保存路径
        [DllImport("termb.dll", EntryPoint = "GetBmpPhotoExt")]
        static extern int GetBmpPhotoExt();

        [DllImport("termb.dll", EntryPoint = "Reset_SAM")]
        static extern int Reset_SAM();

        [DllImport("termb.dll", EntryPoint = "GetSAMStatus")]
        static extern int GetSAMStatus();

        [DllImport("termb.dll", EntryPoint = "GetCardInfo")]
        static extern int GetCardInfo(int index, StringBuilder value);

        [DllImport("termb.dll", EntryPoint = "ExportCardImageV")]
        static extern int ExportCardImageV();

        [DllImport("termb.dll", EntryPoint = "ExportCardImageH")]
        static extern int ExportCardImageH();

        [DllImport("termb.dll", EntryPoint = "SetTempDir")]
        static extern int SetTempDir(string DirPath);

        [DllImport("termb.dll", EntryPoint = "GetTempDir")]
        static extern int GetTempDir(StringBuilder path, int cbPath);

        [DllImport("termb.dll", EntryPoint = "GetPhotoJPGPathName")]
        static extern void GetPhotoJPGPathName(StringBuilder path, int cbPath);

        [DllImport("termb.dll", EntryPoint = "SetPhotoJPGPathName")]
        static extern int SetPhotoJPGPathName(string path);

        [DllImport("termb.dll", EntryPoint = "SetCardJPGPathNameV")]
        static extern int SetCardJPGPathNameV(string path);
        [DllImport("termb.dll", EntryPoint = "GetCardJPGPathNameV")]
        static extern int GetCardJPGPathNameV(StringBuilder path, int cbPath);
        [DllImport("termb.dll", EntryPoint = "SetCardJPGPathNameH")]
        static extern int SetCardJPGPathNameH(string path);

        [DllImport("termb.dll", EntryPoint = "GetCardJPGPathNameH")]
        static extern int GetCardJPGPathNameH(StringBuilder path, int cbPath);

        /// <summary>
        /// Each getX function fills the caller's buffer with one field of the card read last; the
        /// int argument gives the buffer size.
        /// </summary>
        [DllImport("termb.dll", EntryPoint = "getName")]
        static extern int getName(StringBuilder data, int cbData);

        [DllImport("termb.dll", EntryPoint = "getSex")]
        static extern int getSex(StringBuilder data, int cbData);

        [DllImport("termb.dll", EntryPoint = "getNation")]
        static extern int getNation(StringBuilder data, int cbData);

        [DllImport("termb.dll", EntryPoint = "getBirthdate")]
        static extern int getBirthdate(StringBuilder data, int cbData);

        [DllImport("termb.dll", EntryPoint = "getAddress")]
        static extern int getAddress(StringBuilder data, int cbData);

        [DllImport("termb.dll", EntryPoint = "getIDNum")]
        static extern int getIDNum(StringBuilder data, int cbData);

        [DllImport("termb.dll", EntryPoint = "getIssue")]
        static extern int getIssue(StringBuilder data, int cbData);

        [DllImport("termb.dll", EntryPoint = "getEffectedDate")]
        static extern int getEffectedDate(StringBuilder data, int cbData);

        [DllImport("termb.dll", EntryPoint = "getExpiredDate")]
        static extern int getExpiredDate(StringBuilder data, int cbData);

        [DllImport("termb.dll", EntryPoint = "getBMPPhotoBase64")]
        static extern int getBMPPhotoBase64(StringBuilder data, int cbData);

        [DllImport("termb.dll", EntryPoint = "getJPGPhotoBase64")]
        static extern int getJPGPhotoBase64(StringBuilder data, int cbData);

        [DllImport("termb.dll", EntryPoint = "getJPGCardBase64V")]
        static extern int getJPGCardBase64V(StringBuilder data, int cbData);

        [DllImport("termb.dll", EntryPoint = "getJPGCardBase64H")]
        static extern int getJPGCardBase64H(StringBuilder data, int cbData);

        [DllImport("termb.dll", EntryPoint = "HIDVoice")]
        static extern int HIDVoice(int nVoice);

        [DllImport("termb.dll", EntryPoint = "IC_SetDevNum")]
        static extern int IC_SetDevNum(int iPort, StringBuilder data, int cbdata);

        [DllImport("termb.dll", EntryPoint = "IC_GetDevNum")]
        static extern int IC_GetDevNum(int iPort, StringBuilder data, int cbdata);

        [DllImport("termb.dll", EntryPoint = "IC_GetDevVersion")]
        static extern int IC_GetDevVersion(int iPort, StringBuilder data, int cbdata);
        //写数据
        [DllImport("termb.dll", EntryPoint = "IC_WriteData")]
        static extern int IC_WriteData(int iPort, int keyMode, int sector, int idx, StringBuilder key, StringBuilder data, int cbdata, ref int snr);

        //读数据
        [DllImport("termb.dll", EntryPoint = "IC_ReadData")]
        static extern int IC_ReadData(int iPort, int keyMode, int sector, int idx, StringBuilder key, StringBuilder data, int cbdata, ref int snr);

        //读卡号
        [DllImport("termb.dll", EntryPoint = "IC_GetICSnr")]
        static extern int IC_GetICSnr(int iPort, ref int snr);

        [DllImport("termb.dll", EntryPoint = "IC_GetIDSnr")]
        static extern int IC_GetIDSnr(int iPort, StringBuilder data, int cbdata);

        #endregion

        /// <summary>
        /// Builds only the designer controls; the topic-driven controls are created later, in the
        /// Load handler.
        /// </summary>
        public AddUserForm()
        {
            InitializeComponent();
        }

        private void AddUserForm_Load(object sender, EventArgs e)
        {
            // Removes any controls already in panel1, so the dynamic layout starts from an empty
            // panel each time Load runs.
            panel1.Controls.Clear();
            // Static, so it is reset here before the topic loop decides whether this form has a
            // photo topic.
            IsHasPic = false;            

            Port = -1;

            // A positive return is kept as the port and shows a green status; zero or a negative
            // value shows red text and leaves Port at -1. Loading goes on in both cases, so fields
            // can still be typed by hand.
            int icdev = InitCommExt();
            if (icdev > 0)
            {
                Port = icdev;
                Idlabel.Text = "连接成功";
                Idlabel.ForeColor = Color.Green;
            }
            else
            {
                Idlabel.Text = "连接失败";
                Idlabel.ForeColor = Color.Red;
            }

            List<ValroZo.Models.NewTopic> newTopics = PmSys.CurrentEvent.Topics;
            var index = 0;
            // y is the running top edge of the next control. A label advances it by itemStep (15),
            // a text box or combo by step (30), a checked list by 95, and a photo by its height
            // plus 10. For example, the ticket label sits at 25, its combo at 40, the first topic
            // label at 70, a text box at 85, and the next label at 115.
            var y = 25;
            var step = 30;
            var itemStep = 15;
            Label lab = new Label();
            panel1.Controls.Add(lab);
            // The index only keeps label names distinct; input controls are named by topic Id
            // instead, which is how later handlers find them.
            lab.Name = "CustomLabel" + (index++);
            lab.AutoSize = true;
            lab.AutoEllipsis = true;
            // With AutoSize true the label sizes itself to its text, so this Size has no lasting
            // effect.
            lab.Size = new Size(793, 17);
            lab.Location = new Point(38, y);
            y += itemStep;
            lab.Text = "票据选择";

            ComboBox combo = new ComboBox();
            panel1.Controls.Add(combo);
            combo.Name = TicketName;
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.AutoSize = true;
            combo.Size = new Size(466, 21);
            combo.Location = new Point(38, y);
            // The defines are bound with Id as the value and Title as the text; confirm reads
            // SelectedItem back as a TicketDefine. Selecting index 0 needs at least one define in
            // the list.
            List<TicketDefine> defines = PmSys.CurrentEvent.TicketDefines;
            combo.DataSource = defines;
            combo.ValueMember = "Id";
            combo.DisplayMember = "Title";
            combo.SelectedIndex = 0;
            y += step;

            foreach (var item in newTopics)
            {
                // Manager-only topics are skipped here, in confirm and in the card read, so they
                // never get a control or a saved value.
                if (item.OnlyManagerCanSee)
                {
                    continue;
                }
                lab = new Label();
                panel1.Controls.Add(lab);
                lab.Name = "CustomLabel" + (index++);
                lab.AutoSize = true;
                lab.AutoEllipsis = true;
                lab.Size = new Size(793, 17);
                lab.Location = new Point(38, y);
                y += itemStep;
                // Required topics are marked by an asterisk in the label text only.
                lab.Text = item.Title + (item.IsFillNeccssery ? "*" : "");
                switch (item.Type)
                {
                    case NewTopicType.SingleBlankFilling:
                    case NewTopicType.MultiBlankFilling:
                        {
                            // Both fill-in kinds get the same single-line text box; the card read
                            // and confirm treat them alike.
                            TextBox textBox = new TextBox();
                            panel1.Controls.Add(textBox);
                            textBox.Name = item.Id;
                            textBox.AutoSize = false;
                            textBox.Size = new Size(466, 21);
                            textBox.Location = new Point(38, y);
                            y += step;
                            break;
                        }
                    case NewTopicType.SingleChoice:
                        {
                            combo = new ComboBox();
                            panel1.Controls.Add(combo);
                            combo.Name = item.Id;
                            combo.DropDownStyle = ComboBoxStyle.DropDownList;
                            combo.AutoSize = false;
                            combo.Size = new Size(466, 21);
                            combo.Location = new Point(38, y);
                            List<ChoiceOption> options = item.TopicBody.Options;
                            // Hidden options are dropped before binding, so they can neither be
                            // chosen nor saved; SelectedIndex 0 preselects the first visible
                            // option, which needs at least one.
                            options = options.Where(option => !option.Hiden).ToList();
                            combo.DataSource = options;
                            combo.ValueMember = "Key";
                            combo.DisplayMember = "Title";
                            combo.SelectedIndex = 0;
                            y += step;
                            break;
                        }
                    case NewTopicType.MultiChoice:
                        {
                            CheckedListBox listbox = new CheckedListBox();
                            panel1.Controls.Add(listbox);
                            listbox.Name = item.Id;
                            listbox.AutoSize = false;
                            // CheckOnClick lets one click toggle a check. Setting SelectedIndex to
                            // -1 removes the highlight, and since nothing starts checked, confirm
                            // saves an empty list "[]" when the user ticks nothing.
                            listbox.CheckOnClick = true;
                            listbox.Size = new Size(466, 84);
                            listbox.Location = new Point(38, y);
                            List<ChoiceOption> opts = item.TopicBody.Options;
                            opts = opts.Where(option => !option.Hiden).ToList();
                            listbox.DataSource = opts;
                            listbox.ValueMember = "Key";
                            listbox.DisplayMember = "Title";
                            listbox.SelectedIndex = -1;
                            y += 95;
                            break;
                        }
                    // DateTime and Region topics get only their label and no input, so Find later
                    // returns nothing for their Id and both confirm and the card read skip them.
                    case NewTopicType.DateTime:
                        {

                            break;
                        }
                    case NewTopicType.Region:
                        {

                            break;
                        }
                    case NewTopicType.Photographs:
                        {
                            IsHasPic = true;
                            PictureBox box = new PictureBox();
                            panel1.Controls.Add(box);
                            box.Name = item.Id;
                            // Loads the placeholder at once, which also records DefaultImg as the
                            // box's ImageLocation.
                            box.Load(DefaultImg);
                            box.Size = new Size(102, 126);
                            box.BackgroundImageLayout = ImageLayout.Stretch;
                            // AutoSize mode resizes the box to the loaded image and overrides the
                            // Size set above; the next line therefore moves y by the image's real
                            // height.
                            box.SizeMode = PictureBoxSizeMode.AutoSize;
                            box.Location = new Point(38, y);
                            y += box.Height + 10;
                            break;
                        }
                }
            }

            // panel1 scrolls to take in all of its child controls, so this empty label placed at
            // the final y keeps the gap below the last input reachable.
            Label labTemp = new Label();
            panel1.Controls.Add(labTemp);
            labTemp.Name = "tempLabel";
            labTemp.Location = new Point(38, y);
        }
        #region 处理控件事件
        /// <summary>
        /// Builds the attendee from the dynamic controls, saves it, closes the form and reports the
        /// result. It needs the Load handler to have run, since it finds every control by name.
        /// </summary>
        private void confirmbutton_Click(object sender, EventArgs e)
        {
            // Empty order fields together with AddBySponsor and TradeFinished record a guest
            // entered by the organiser rather than one who bought through an order.
            Attendee attendee = new Attendee();
            attendee.OrderId = string.Empty;
            attendee.OrderItemId = string.Empty;
            attendee.BuySource = BuySource.AddBySponsor;
            attendee.Status = OrderStatus.TradeFinished;
            List<ValroZo.Models.NewTopic> newTopics = PmSys.CurrentEvent.Topics;
            // Find with searchAllChildren true returns an array; the first match is the ticket
            // combo created in load.
            TicketDefine ticketDefine = (TicketDefine)((ComboBox)panel1.Controls.Find(TicketName, true)[0]).SelectedItem;
            attendee.TicketId = ticketDefine.Id;
            attendee.TicketTitle = ticketDefine.Title;
            attendee.Price = ticketDefine.Price;
            // "yyMMddHHmmss" is the date and the 24-hour time, so 14:05:09 on 3 May 2026 gives
            // "260503140509": twelve digits, a whole number of words when written to a tag.
            attendee.CheckInCode = DateTime.Now.ToString("yyMMddHHmmss");
            // Keyed by topic Id, and Dictionary.Add throws on a repeated key, so every topic Id
            // must be distinct.
            attendee.RegistrationInfo = new Dictionary<string, string>();
            //处理来宾新增控件的值
            foreach (var item in newTopics)
            {
                if (item.OnlyManagerCanSee)
                {
                    continue;
                }
                // Topics that got no control at load, such as DateTime and Region ones, add no
                // entry to RegistrationInfo.
                if (panel1.Controls.Find(item.Id, true).Length == 0)
                {
                    continue;
                }
                switch (item.Type)
                {
                    case NewTopicType.Photographs:
                        {
                            // PictureBox.Load sets ImageLocation, so the stored value is
                            // DefaultImg unless a card read has loaded the path returned by the
                            // upload.
                            var filePath = ((PictureBox)panel1.Controls.Find(item.Id, true)[0]).ImageLocation;
                            attendee.RegistrationInfo.Add(item.Id, filePath);
                            break;
                        }
                    case NewTopicType.SingleBlankFilling:
                    case NewTopicType.MultiBlankFilling:
                        {
                            var textBox = ((TextBox)panel1.Controls.Find(item.Id, true)[0]);
                            var text = textBox.Text;
                            // Name and Telephone are also copied onto the attendee's own
                            // properties. Every fill-in text, whatever its type, is stored in
                            // RegistrationInfo as well, so Email and IdCard values are kept only
                            // there.
                            switch (item.TopicBody.BlankFillingType)
                            {
                                case BlankFillingType.Name:
                                    {
                                        attendee.Name = text;
                                        break;
                                    }
                                case BlankFillingType.Telephone:
                                    {
                                        attendee.Telephone = text;
                                        break;
                                    }
                                case BlankFillingType.Email:
                                    {
                                        break;
                                    }
                                case BlankFillingType.IdCard:
                                    {
                                        break;
                                    }
                            }
                            attendee.RegistrationInfo.Add(item.Id, text);
                            break;
                        }
                    case NewTopicType.SingleChoice:
                        {
                            ComboBox comboBox = ((ComboBox)panel1.Controls.Find(item.Id, true)[0]);
                            ChoiceOption option = (ChoiceOption)comboBox.SelectedItem;
                            List<ChoiceModel> list = new List<ChoiceModel>();
                            ChoiceModel model = new ChoiceModel();
                            model.Key = option.Key;
                            model.Value = option.Title;
                            list.Add(model);
                            // A single choice is still saved as a one-element list, e.g.
                            // [{"key":"a","value":"Red"}], the same shape as multi-choice.
                            var text = JsonConvert.SerializeObject(list);
                            attendee.RegistrationInfo.Add(item.Id, text);
                            break;
                        }
                    case NewTopicType.MultiChoice:
                        {
                            var listBox = (CheckedListBox)panel1.Controls.Find(item.Id, true)[0];
                            string key = string.Empty;
                            List<ChoiceModel> choices = new List<ChoiceModel>();
                            // Walks the items in list order and keeps the checked ones. With
                            // options b "Blue", c "Green" and d "Grey", and b and d checked, the
                            // stored text is
                            // [{"key":"b","value":"Blue"},{"key":"d","value":"Grey"}].
                            for (var i = 0; i < listBox.Items.Count; i++)
                            {
                                if (listBox.GetItemChecked(i))
                                {
                                    key = ((ChoiceOption)listBox.Items[i]).Key;
                                    ChoiceModel model = new ChoiceModel();
                                    model.Key = key;
                                    model.Value = ((ChoiceOption)listBox.Items[i]).Title;
                                    choices.Add(model);
                                }
                            }
                            var text = JsonConvert.SerializeObject(choices);
                            attendee.RegistrationInfo.Add(item.Id, text);
                            break;
                        }
                    case NewTopicType.DateTime:
                        {
                            break;
                        }
                    case NewTopicType.Region:
                        {
                            break;
                        }
                }
            }
            //正常流程，先新增订单
            DataService dataService = new DataService();
            // "N" formats the GUID as 32 hex digits with no hyphens; TaskId ties the attendee to
            // the current event.
            attendee.Id = Guid.NewGuid().ToString("N");
            attendee.TaskId = PmSys.CurrentEvent.Id;
            attendee.Source = 1;
            // A null result counts as a failed insert. The local attendee is then used, so after
            // the message the callback still gets the entered data.
            Attendee dbAttendee = dataService.InsertAttendee(attendee);
            if (dbAttendee == null)
            {
                dbAttendee = attendee;
                MessageBox.Show("在线添加失败！");
            }
            // The form is closed before OkClick runs, so the handler sees a closed form.
            this.Close();
            if (OkClick != null)
                OkClick(new Models.CheckInHelperModels.AttendeeObj(dbAttendee));
        }
        /// <summary>
        /// Closes without calling OkClick, so nothing is saved or reported.
        /// </summary>
        private void cancelbutton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region 关键步骤函数

        /// <summary>
        /// Reads the card on the reader and copies its fields into matching text boxes and photo
        /// boxes. Read_Content runs whatever DoAuthenticate reported, and only its return value
        /// picks the branch below.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            DoAuthenticate();

            int cardtype;
            cardtype = Read_Content(1);

            // Only a return of 1 counts as a successful read; any other value shows red failure
            // text and leaves the fields as they were.
            if (cardtype == 1)
            {
                IsRead_Content = true;
                Idlabel.Text = "读取成功";
                Idlabel.ForeColor = Color.Green;

                // Each card field is fetched once, before the loop, and then reused for every
                // topic of the matching kind.
                string name = GetName();
                string nation = GetNation();
                string sex = GetSex();
                string idNum = GetIdNum();
                string birthday = GetBirthday();
                string address = GetAddress();
                // The card photo is uploaded only when the form has a photo topic, so forms
                // without one cause no upload.
                string imgPath = IsHasPic? GetImage() : DefaultImg;

                List<NewTopic> newTopics = PmSys.CurrentEvent.Topics;

                foreach (var item in newTopics)
                {
                    if (item.OnlyManagerCanSee)
                        continue;
                    if (panel1.Controls.Find(item.Id, true).Length == 0)
                    {
                        continue;
                    }
                    // Fill-in topics are set by their BlankFillingType. Kinds not listed here,
                    // such as Telephone and Email, keep whatever was typed, and choice topics are
                    // not touched.
                    switch (item.Type)
                    {
                        case NewTopicType.SingleBlankFilling:
                        case NewTopicType.MultiBlankFilling:
                            {

                                TextBox textBox = ((TextBox)panel1.Controls.Find(item.Id, true)[0]);

                                switch (item.TopicBody.BlankFillingType)
                                {
                                    case BlankFillingType.Name:
                                        {
                                            textBox.Text = name;
                                            break;
                                        }
                                    case BlankFillingType.Nationality:
                                        {
                                            textBox.Text = nation;
                                            break;
                                        }
                                    case BlankFillingType.BirthDate:
                                        {
                                            textBox.Text = birthday;
                                            break;
                                        }
                                    case BlankFillingType.HomeAddress:
                                        {
                                            textBox.Text = address;
                                            break;
                                        }
                                    case BlankFillingType.Sex:
                                        {
                                            textBox.Text = sex;
                                            break;
                                        }
                                    case BlankFillingType.IdCard:
                                        {
                                            textBox.Text = idNum;
                                            break;
                                        }
                                }
                                break;
                            }
                        case NewTopicType.Photographs:
                            {
                                PictureBox box = ((PictureBox)panel1.Controls.Find(item.Id, true)[0]);
                                // Loading the path returned by the upload also sets ImageLocation,
                                // which is the value confirm later saves for this topic.
                                box.Load(imgPath);
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
            }
            else
            {
                IsRead_Content = false;
                Idlabel.Text = "读取失败";
                Idlabel.ForeColor = Color.Red;
            }
        }

        #endregion

        #region helper methed
        /// <summary>
        /// Each wrapper makes a fresh buffer of cbDataSize, lets the library fill it and returns
        /// the text it holds; the library's return code is not checked.
        /// </summary>
        private string GetName()
        {
            StringBuilder value = new StringBuilder(cbDataSize);
            getName(value, cbDataSize);
            return value.ToString();
        }
        private string GetSex()
        {
            StringBuilder value = new StringBuilder(cbDataSize);
            getSex(value, cbDataSize);
            return value.ToString();
        }
        private string GetNation()
        {
            StringBuilder value = new StringBuilder(cbDataSize);
            getNation(value, cbDataSize);
            return value.ToString();
        }
        private string GetIdNum()
        {
            StringBuilder value = new StringBuilder(cbDataSize);
            getIDNum(value, cbDataSize);
            return value.ToString();
        }
        /// <summary>
        /// Reads the first eight characters as four for the year, two for the month and two for the
        /// day. For example, "19900715" becomes "1990年 07月 15日". A shorter value makes Substring
        /// throw.
        /// </summary>
        private string GetBirthday()
        {
            StringBuilder value = new StringBuilder(cbDataSize);
            getBirthdate(value, cbDataSize);
            var year = value.ToString().Substring(0, 4);
            var month = value.ToString().Substring(4, 2);
            var day = value.ToString().Substring(6, 2);
            return $"{year}年 {month}月 {day}日";
        }
        private string GetAddress()
        {
            StringBuilder value = new StringBuilder(cbDataSize);
            getAddress(value, cbDataSize);
            return value.ToString();
        }
        /// <summary>
        /// Asks the library for the photo, then looks in the current directory for zp.jpg and,
        /// failing that, zp.bmp. If neither exists the path stays empty. The upload name defaults
        /// to a 32-hex GUID plus ".jpg", even when the bmp is sent. The upload's return value goes
        /// back to button1_Click.
        /// </summary>
        private string GetImage(string name = "")
        {
            GetBmpPhotoExt();
            string path = "";
            if (File.Exists("zp.jpg"))
            {
                path = "zp.jpg";
            }
            else if (File.Exists("zp.bmp"))
            {
                path = "zp.bmp";
            }
            name = string.IsNullOrEmpty(name) ? Guid.NewGuid().ToString("N") : name;
            name += ".jpg";
            DataService dataService = new DataService();
            string imgPath = dataService.UploadFile(path, name, new ProgressBar());
            return imgPath;
        }

        /// <summary>
        /// Maps the Authenticate result to the status text and IsAuthenticate. Returns of 1 and 0
        /// count as success, while -1 and -2 count as failure with different texts. Any other value
        /// leaves both unchanged.
        /// </summary>
        private void DoAuthenticate()
        {
            int cardstatus;
            cardstatus = Authenticate();

            if (cardstatus == 1)
            {
                Idlabel.Text = "寻卡成功 ";
                IsAuthenticate = true;
            }
            if (cardstatus == -1)
            {
                Idlabel.Text = "寻卡失败 ";
                IsAuthenticate = false;
            }
            if (cardstatus == -2)
            {
                Idlabel.Text = "选卡失败 ";
                IsAuthenticate = false;
            }

            if (cardstatus == 0)
            {
                Idlabel.Text = "寻卡成功 ";
                IsAuthenticate = true;
            }
        }
        #endregion
    }
}
