namespace ValroZo
{
    partial class MainForm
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.toolStripUserButton = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripHomeButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripHomeSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSignInListSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.tsb_btn_printset = new System.Windows.Forms.ToolStripButton();
            this.toolStripSignScreamButton = new System.Windows.Forms.ToolStripButton();
            this.Uploadbutton = new System.Windows.Forms.Button();
            this.cmbOnOffLine = new System.Windows.Forms.ComboBox();
            this.timer_1s = new System.Windows.Forms.Timer(this.components);
            this.timer_5s = new System.Windows.Forms.Timer(this.components);
            this.statusbar = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip1.SuspendLayout();
            this.statusbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripUserButton
            // 
            this.toolStripUserButton.AutoSize = false;
            this.toolStripUserButton.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.toolStripUserButton.Image = global::ValroZo.Properties.Resources.icon_user;
            this.toolStripUserButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripUserButton.Name = "toolStripUserButton";
            this.toolStripUserButton.Size = new System.Drawing.Size(100, 49);
            this.toolStripUserButton.Text = "用户列表";
            this.toolStripUserButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripUserButton.Visible = false;
            this.toolStripUserButton.Click += new System.EventHandler(this.toolStripUserButton_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 49);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(950, 571);
            this.panel1.TabIndex = 1;
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = System.Drawing.Color.LightBlue;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripHomeButton,
            this.toolStripHomeSeparator,
            this.toolStripUserButton,
            this.toolStripSignInListSeparator,
            this.tsb_btn_printset,
            this.toolStripSignScreamButton});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(950, 49);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripHomeButton
            // 
            this.toolStripHomeButton.AutoSize = false;
            this.toolStripHomeButton.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.toolStripHomeButton.Image = global::ValroZo.Properties.Resources.icon_sign;
            this.toolStripHomeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripHomeButton.Name = "toolStripHomeButton";
            this.toolStripHomeButton.Size = new System.Drawing.Size(100, 49);
            this.toolStripHomeButton.Text = "主页";
            this.toolStripHomeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripHomeButton.Click += new System.EventHandler(this.toolStripHomeButton_Click);
            // 
            // toolStripHomeSeparator
            // 
            this.toolStripHomeSeparator.AutoSize = false;
            this.toolStripHomeSeparator.Name = "toolStripHomeSeparator";
            this.toolStripHomeSeparator.Size = new System.Drawing.Size(6, 65);
            // 
            // toolStripSignInListSeparator
            // 
            this.toolStripSignInListSeparator.AutoSize = false;
            this.toolStripSignInListSeparator.Name = "toolStripSignInListSeparator";
            this.toolStripSignInListSeparator.Size = new System.Drawing.Size(6, 65);
            this.toolStripSignInListSeparator.Visible = false;
            // 
            // tsb_btn_printset
            // 
            this.tsb_btn_printset.AutoSize = false;
            this.tsb_btn_printset.BackColor = System.Drawing.Color.LightBlue;
            this.tsb_btn_printset.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.tsb_btn_printset.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.tsb_btn_printset.Image = global::ValroZo.Properties.Resources.icon_print_set;
            this.tsb_btn_printset.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsb_btn_printset.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_btn_printset.Name = "tsb_btn_printset";
            this.tsb_btn_printset.Size = new System.Drawing.Size(100, 49);
            this.tsb_btn_printset.Text = "打印设置";
            this.tsb_btn_printset.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsb_btn_printset.Visible = false;
            this.tsb_btn_printset.Click += new System.EventHandler(this.tsb_btn_printset_Click);
            // 
            // toolStripSignScreamButton
            // 
            this.toolStripSignScreamButton.AutoSize = false;
            this.toolStripSignScreamButton.Image = global::ValroZo.Properties.Resources.shouquan;
            this.toolStripSignScreamButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSignScreamButton.Name = "toolStripSignScreamButton";
            this.toolStripSignScreamButton.Size = new System.Drawing.Size(100, 49);
            this.toolStripSignScreamButton.Text = "签到大屏";
            this.toolStripSignScreamButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripSignScreamButton.Click += new System.EventHandler(this.toolStripSignScreamButton_Click);
            // 
            // Uploadbutton
            // 
            this.Uploadbutton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Uploadbutton.Location = new System.Drawing.Point(765, 20);
            this.Uploadbutton.Name = "Uploadbutton";
            this.Uploadbutton.Size = new System.Drawing.Size(75, 23);
            this.Uploadbutton.TabIndex = 0;
            this.Uploadbutton.TabStop = false;
            this.Uploadbutton.Text = "同步数据";
            this.Uploadbutton.UseVisualStyleBackColor = true;
            this.Uploadbutton.Click += new System.EventHandler(this.Uploadbutton_Click);
            // 
            // cmbOnOffLine
            // 
            this.cmbOnOffLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbOnOffLine.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cmbOnOffLine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOnOffLine.FormattingEnabled = true;
            this.cmbOnOffLine.Location = new System.Drawing.Point(864, 20);
            this.cmbOnOffLine.Name = "cmbOnOffLine";
            this.cmbOnOffLine.Size = new System.Drawing.Size(74, 20);
            this.cmbOnOffLine.TabIndex = 51;
            this.cmbOnOffLine.SelectionChangeCommitted += new System.EventHandler(this.cmbOnOffLine_SelectionChangeCommitted);
            // 
            // timer_1s
            // 
            this.timer_1s.Interval = 300;
            this.timer_1s.Tick += new System.EventHandler(this.timer_1s_Tick);
            // 
            // timer_5s
            // 
            this.timer_5s.Interval = 5000;
            this.timer_5s.Tick += new System.EventHandler(this.timer_5s_Tick);
            // 
            // statusbar
            // 
            this.statusbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusbar.Location = new System.Drawing.Point(0, 623);
            this.statusbar.Name = "statusbar";
            this.statusbar.Size = new System.Drawing.Size(950, 22);
            this.statusbar.TabIndex = 52;
            this.statusbar.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(56, 17);
            this.toolStripStatusLabel1.Text = "提示信息";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(950, 645);
            this.Controls.Add(this.statusbar);
            this.Controls.Add(this.cmbOnOffLine);
            this.Controls.Add(this.Uploadbutton);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.Text = "智签签到助手";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusbar.ResumeLayout(false);
            this.statusbar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripHomeButton;
        private System.Windows.Forms.ToolStripSeparator toolStripHomeSeparator;
        private System.Windows.Forms.ToolStripSeparator toolStripSignInListSeparator;
        private System.Windows.Forms.Button Uploadbutton;
        private System.Windows.Forms.ComboBox cmbOnOffLine;
        private System.Windows.Forms.ToolStripButton tsb_btn_printset;
        private System.Windows.Forms.ToolStripButton toolStripUserButton;
        private System.Windows.Forms.ToolStripButton tsbTaskList;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripSignScreamButton;
        private System.Windows.Forms.Timer timer_1s;
        private System.Windows.Forms.Timer timer_5s;
        private System.Windows.Forms.StatusStrip statusbar;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
    }
}
