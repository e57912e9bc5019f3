namespace ValroZo
{
    partial class AddTaskControl
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Label EventIdlabel;
        public System.Windows.Forms.TextBox EventId;
        public System.Windows.Forms.Label EventPasswordlabel;
        public System.Windows.Forms.TextBox EventPassword;
        private System.Windows.Forms.Label CheckPointTitlelabel;
        public System.Windows.Forms.TextBox CheckPointTitle;
        private System.Windows.Forms.Label CheckPointPasswordlabel;
        public System.Windows.Forms.TextBox CheckPointPassword;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private System.Windows.Forms.Label NewLabel(string name, string text, int y, int tab)
        {
            var label = new System.Windows.Forms.Label();
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(30, y + 4);
            label.Name = name;
            label.TabIndex = tab;
            label.Text = text;
            return label;
        }

        private System.Windows.Forms.TextBox NewTextBox(string name, int y, int tab)
        {
            var box = new System.Windows.Forms.TextBox();
            box.Location = new System.Drawing.Point(130, y);
            box.Name = name;
            box.Size = new System.Drawing.Size(230, 21);
            box.TabIndex = tab;
            return box;
        }

        private void InitializeComponent()
        {
            this.EventIdlabel = NewLabel("EventIdlabel", "活动ID：", 22, 0);
            this.EventId = NewTextBox("EventId", 22, 1);
            this.EventPasswordlabel = NewLabel("EventPasswordlabel", "活动授权码：", 62, 2);
            this.EventPassword = NewTextBox("EventPassword", 62, 3);
            this.CheckPointTitlelabel = NewLabel("CheckPointTitlelabel", "签到点名称：", 102, 4);
            this.CheckPointTitle = NewTextBox("CheckPointTitle", 102, 5);
            this.CheckPointPasswordlabel = NewLabel("CheckPointPasswordlabel", "签到点密码：", 142, 6);
            this.CheckPointPassword = NewTextBox("CheckPointPassword", 142, 7);
            this.CheckPointPassword.PasswordChar = '*';
            this.SuspendLayout();
            // 
            // AddTaskControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.EventIdlabel);
            this.Controls.Add(this.EventId);
            this.Controls.Add(this.EventPasswordlabel);
            this.Controls.Add(this.EventPassword);
            this.Controls.Add(this.CheckPointTitlelabel);
            this.Controls.Add(this.CheckPointTitle);
            this.Controls.Add(this.CheckPointPasswordlabel);
            this.Controls.Add(this.CheckPointPassword);
            this.Name = "AddTaskControl";
            this.Size = new System.Drawing.Size(400, 184);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
