namespace ValroZo
{
    partial class SignInControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.CheckInPointList = new System.Windows.Forms.ComboBox();
            this.SigngroupBox = new System.Windows.Forms.GroupBox();
            this.manualradioButton = new System.Windows.Forms.RadioButton();
            this.SignInradioButton = new System.Windows.Forms.RadioButton();
            this.SignOutradioButton = new System.Windows.Forms.RadioButton();
            this.SignIntextBox = new System.Windows.Forms.TextBox();
            this.userListpanel = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.userListdataGridView = new System.Windows.Forms.DataGridView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.SignInpictureBox = new System.Windows.Forms.PictureBox();
            this.EventTitle = new System.Windows.Forms.Label();
            this.CheckSignInDataButton = new System.Windows.Forms.Button();
            this.PrintcheckBox = new System.Windows.Forms.CheckBox();
            this.PrintgroupBox = new System.Windows.Forms.GroupBox();
            this.chbautowriterfid = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.LocalAddUserButton = new System.Windows.Forms.Button();
            this.AddUserbutton = new System.Windows.Forms.Button();
            this.batchPrintbutton = new System.Windows.Forms.Button();
            this.timerRfid = new System.Windows.Forms.Timer(this.components);
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btnChangeEvent = new System.Windows.Forms.Button();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.SigngroupBox.SuspendLayout();
            this.userListpanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.userListdataGridView)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SignInpictureBox)).BeginInit();
            this.PrintgroupBox.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // CheckInPointList
            // 
            this.CheckInPointList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckInPointList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CheckInPointList.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CheckInPointList.FormattingEnabled = true;
            this.CheckInPointList.Location = new System.Drawing.Point(331, 110);
            this.CheckInPointList.MaximumSize = new System.Drawing.Size(252, 0);
            this.CheckInPointList.Name = "CheckInPointList";
            this.CheckInPointList.Size = new System.Drawing.Size(252, 36);
            this.CheckInPointList.TabIndex = 24;
            this.CheckInPointList.SelectedIndexChanged += new System.EventHandler(this.CheckInPointList_SelectedIndexChanged);
            this.CheckInPointList.SelectionChangeCommitted += new System.EventHandler(this.CheckInPointList_SelectionChangeCommitted);
            this.CheckInPointList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.CheckInPointList_MouseClick);
            // 
            // SigngroupBox
            // 
            this.SigngroupBox.Controls.Add(this.manualradioButton);
            this.SigngroupBox.Controls.Add(this.SignInradioButton);
            this.SigngroupBox.Controls.Add(this.SignOutradioButton);
            this.SigngroupBox.Location = new System.Drawing.Point(28, 36);
            this.SigngroupBox.Name = "SigngroupBox";
            this.SigngroupBox.Size = new System.Drawing.Size(407, 64);
            this.SigngroupBox.TabIndex = 23;
            this.SigngroupBox.TabStop = false;
            // 
            // manualradioButton
            // 
            this.manualradioButton.AutoSize = true;
            this.manualradioButton.Location = new System.Drawing.Point(304, 30);
            this.manualradioButton.Name = "manualradioButton";
            this.manualradioButton.Size = new System.Drawing.Size(71, 16);
            this.manualradioButton.TabIndex = 11;
            this.manualradioButton.TabStop = true;
            this.manualradioButton.Text = "手动模式";
            this.manualradioButton.UseVisualStyleBackColor = true;
            // 
            // SignInradioButton
            // 
            this.SignInradioButton.AutoSize = true;
            this.SignInradioButton.Location = new System.Drawing.Point(40, 30);
            this.SignInradioButton.Name = "SignInradioButton";
            this.SignInradioButton.Size = new System.Drawing.Size(71, 16);
            this.SignInradioButton.TabIndex = 9;
            this.SignInradioButton.TabStop = true;
            this.SignInradioButton.Text = "自动签入";
            this.SignInradioButton.UseVisualStyleBackColor = true;
            // 
            // SignOutradioButton
            // 
            this.SignOutradioButton.AutoSize = true;
            this.SignOutradioButton.Location = new System.Drawing.Point(172, 29);
            this.SignOutradioButton.Name = "SignOutradioButton";
            this.SignOutradioButton.Size = new System.Drawing.Size(71, 16);
            this.SignOutradioButton.TabIndex = 10;
            this.SignOutradioButton.TabStop = true;
            this.SignOutradioButton.Text = "自动签出";
            this.SignOutradioButton.UseVisualStyleBackColor = true;
            // 
            // SignIntextBox
            // 
            this.SignIntextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SignIntextBox.Font = new System.Drawing.Font("微软雅黑", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SignIntextBox.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SignIntextBox.Location = new System.Drawing.Point(32, 33);
            this.SignIntextBox.Name = "SignIntextBox";
            this.SignIntextBox.Size = new System.Drawing.Size(394, 39);
            this.SignIntextBox.TabIndex = 21;
            this.SignIntextBox.Enter += new System.EventHandler(this.SignIntextBox_Enter);
            this.SignIntextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SignIntextBox_KeyDown);
            this.SignIntextBox.Leave += new System.EventHandler(this.SignIntextBox_Leave);
            // 
            // userListpanel
            // 
            this.userListpanel.Controls.Add(this.label9);
            this.userListpanel.Controls.Add(this.userListdataGridView);
            this.userListpanel.Location = new System.Drawing.Point(198, 283);
            this.userListpanel.Name = "userListpanel";
            this.userListpanel.Size = new System.Drawing.Size(543, 141);
            this.userListpanel.TabIndex = 42;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(4, 4);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(125, 12);
            this.label9.TabIndex = 1;
            this.label9.Text = "请选择要签到的人员：";
            // 
            // userListdataGridView
            // 
            this.userListdataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.userListdataGridView.BackgroundColor = System.Drawing.Color.Azure;
            this.userListdataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.ScrollBar;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.userListdataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.userListdataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.userListdataGridView.GridColor = System.Drawing.SystemColors.Control;
            this.userListdataGridView.Location = new System.Drawing.Point(0, 23);
            this.userListdataGridView.Name = "userListdataGridView";
            this.userListdataGridView.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.userListdataGridView.RowTemplate.Height = 23;
            this.userListdataGridView.Size = new System.Drawing.Size(543, 114);
            this.userListdataGridView.TabIndex = 0;
            this.userListdataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.userListdataGridView_CellClick);
            this.userListdataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.userListdataGridView_CellDoubleClick);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Window;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.SignInpictureBox);
            this.panel2.Controls.Add(this.SignIntextBox);
            this.panel2.Location = new System.Drawing.Point(198, 162);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(543, 102);
            this.panel2.TabIndex = 45;
            // 
            // SignInpictureBox
            // 
            this.SignInpictureBox.BackgroundImage = global::ValroZo.Properties.Resources.enterArrow;
            this.SignInpictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.SignInpictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SignInpictureBox.Location = new System.Drawing.Point(444, 13);
            this.SignInpictureBox.Name = "SignInpictureBox";
            this.SignInpictureBox.Size = new System.Drawing.Size(81, 76);
            this.SignInpictureBox.TabIndex = 49;
            this.SignInpictureBox.TabStop = false;
            this.SignInpictureBox.Click += new System.EventHandler(this.SignInpictureBox_Click);
            // 
            // EventTitle
            // 
            this.EventTitle.AutoEllipsis = true;
            this.EventTitle.Font = new System.Drawing.Font("微软雅黑", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.EventTitle.Location = new System.Drawing.Point(100, 56);
            this.EventTitle.Name = "EventTitle";
            this.EventTitle.Size = new System.Drawing.Size(745, 41);
            this.EventTitle.TabIndex = 49;
            this.EventTitle.Text = "互联网大会";
            this.EventTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CheckSignInDataButton
            // 
            this.CheckSignInDataButton.Location = new System.Drawing.Point(707, 55);
            this.CheckSignInDataButton.Name = "CheckSignInDataButton";
            this.CheckSignInDataButton.Size = new System.Drawing.Size(105, 36);
            this.CheckSignInDataButton.TabIndex = 50;
            this.CheckSignInDataButton.Text = "签到记录";
            this.CheckSignInDataButton.UseVisualStyleBackColor = true;
            this.CheckSignInDataButton.Click += new System.EventHandler(this.CheckSignInDataButton_Click);
            // 
            // PrintcheckBox
            // 
            this.PrintcheckBox.AutoSize = true;
            this.PrintcheckBox.Location = new System.Drawing.Point(32, 30);
            this.PrintcheckBox.Name = "PrintcheckBox";
            this.PrintcheckBox.Size = new System.Drawing.Size(72, 16);
            this.PrintcheckBox.TabIndex = 51;
            this.PrintcheckBox.Text = "自动打印";
            this.PrintcheckBox.UseVisualStyleBackColor = true;
            // 
            // PrintgroupBox
            // 
            this.PrintgroupBox.Controls.Add(this.chbautowriterfid);
            this.PrintgroupBox.Controls.Add(this.PrintcheckBox);
            this.PrintgroupBox.Location = new System.Drawing.Point(441, 36);
            this.PrintgroupBox.Name = "PrintgroupBox";
            this.PrintgroupBox.Size = new System.Drawing.Size(213, 64);
            this.PrintgroupBox.TabIndex = 24;
            this.PrintgroupBox.TabStop = false;
            // 
            // chbautowriterfid
            // 
            this.chbautowriterfid.AutoSize = true;
            this.chbautowriterfid.Location = new System.Drawing.Point(118, 29);
            this.chbautowriterfid.Name = "chbautowriterfid";
            this.chbautowriterfid.Size = new System.Drawing.Size(72, 16);
            this.chbautowriterfid.TabIndex = 52;
            this.chbautowriterfid.Text = "自动写卡";
            this.chbautowriterfid.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightBlue;
            this.panel1.Controls.Add(this.LocalAddUserButton);
            this.panel1.Controls.Add(this.AddUserbutton);
            this.panel1.Controls.Add(this.batchPrintbutton);
            this.panel1.Controls.Add(this.PrintgroupBox);
            this.panel1.Controls.Add(this.SigngroupBox);
            this.panel1.Controls.Add(this.CheckSignInDataButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 441);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(950, 139);
            this.panel1.TabIndex = 51;
            // 
            // LocalAddUserButton
            // 
            this.LocalAddUserButton.Location = new System.Drawing.Point(824, 96);
            this.LocalAddUserButton.Name = "LocalAddUserButton";
            this.LocalAddUserButton.Size = new System.Drawing.Size(105, 36);
            this.LocalAddUserButton.TabIndex = 53;
            this.LocalAddUserButton.Text = "添加离线来宾";
            this.LocalAddUserButton.UseVisualStyleBackColor = true;
            this.LocalAddUserButton.Visible = false;
            this.LocalAddUserButton.Click += new System.EventHandler(this.LocalAddUserButton_Click);
            // 
            // AddUserbutton
            // 
            this.AddUserbutton.Location = new System.Drawing.Point(824, 55);
            this.AddUserbutton.Name = "AddUserbutton";
            this.AddUserbutton.Size = new System.Drawing.Size(105, 36);
            this.AddUserbutton.TabIndex = 52;
            this.AddUserbutton.Text = "添加来宾";
            this.AddUserbutton.UseVisualStyleBackColor = true;
            this.AddUserbutton.Click += new System.EventHandler(this.AddUserbutton_Click);
            // 
            // batchPrintbutton
            // 
            this.batchPrintbutton.Location = new System.Drawing.Point(707, 96);
            this.batchPrintbutton.Name = "batchPrintbutton";
            this.batchPrintbutton.Size = new System.Drawing.Size(105, 36);
            this.batchPrintbutton.TabIndex = 51;
            this.batchPrintbutton.Text = "批量打印";
            this.batchPrintbutton.UseVisualStyleBackColor = true;
            this.batchPrintbutton.Click += new System.EventHandler(this.batchPrintbutton_Click);
            // 
            // timerRfid
            // 
            this.timerRfid.Enabled = true;
            this.timerRfid.Interval = 500;
            this.timerRfid.Tick += new System.EventHandler(this.timerRfid_Tick);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Controls.Add(this.CheckInPointList);
            this.panel3.Controls.Add(this.EventTitle);
            this.panel3.Controls.Add(this.panel1);
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Controls.Add(this.userListpanel);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(950, 580);
            this.panel3.TabIndex = 52;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.btnChangeEvent);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(950, 33);
            this.panel4.TabIndex = 52;
            // 
            // btnChangeEvent
            // 
            this.btnChangeEvent.AutoEllipsis = true;
            this.btnChangeEvent.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChangeEvent.Location = new System.Drawing.Point(11, 6);
            this.btnChangeEvent.Name = "btnChangeEvent";
            this.btnChangeEvent.Size = new System.Drawing.Size(75, 23);
            this.btnChangeEvent.TabIndex = 0;
            this.btnChangeEvent.Text = "切换会议";
            this.btnChangeEvent.UseVisualStyleBackColor = true;
            this.btnChangeEvent.Click += new System.EventHandler(this.btnChangeEvent_Click);
            // 
            // printDocument1
            // 
            this.printDocument1.EndPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument1_EndPrint);
            // 
            // SignInControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.panel3);
            this.Name = "SignInControl";
            this.Size = new System.Drawing.Size(950, 580);
            this.Load += new System.EventHandler(this.SignIn_Load);
            this.VisibleChanged += new System.EventHandler(this.SignInControl_VisibleChanged);
            this.SigngroupBox.ResumeLayout(false);
            this.SigngroupBox.PerformLayout();
            this.userListpanel.ResumeLayout(false);
            this.userListpanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.userListdataGridView)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SignInpictureBox)).EndInit();
            this.PrintgroupBox.ResumeLayout(false);
            this.PrintgroupBox.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
