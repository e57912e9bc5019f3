namespace ValroZo
{
    partial class ChoseTaskControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label EventListlabel;
        public System.Windows.Forms.ComboBox EventList;
        private System.Windows.Forms.Button AddPointbutton;
        private System.Windows.Forms.Button DeletePointbutton;
        private System.Windows.Forms.Button SetPasswordbutton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.EventListlabel = new System.Windows.Forms.Label();
            this.EventList = new System.Windows.Forms.ComboBox();
            this.AddPointbutton = new System.Windows.Forms.Button();
            this.DeletePointbutton = new System.Windows.Forms.Button();
            this.SetPasswordbutton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // EventListlabel
            // 
            this.EventListlabel.AutoSize = true;
            this.EventListlabel.Location = new System.Drawing.Point(30, 54);
            this.EventListlabel.Name = "EventListlabel";
            this.EventListlabel.TabIndex = 0;
            this.EventListlabel.Text = "选择活动：";
            // 
            // EventList
            // 
            this.EventList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EventList.FormattingEnabled = true;
            this.EventList.Location = new System.Drawing.Point(110, 50);
            this.EventList.Name = "EventList";
            this.EventList.Size = new System.Drawing.Size(250, 20);
            this.EventList.TabIndex = 1;
            // 
            // AddPointbutton
            // 
            this.AddPointbutton.Location = new System.Drawing.Point(30, 110);
            this.AddPointbutton.Name = "AddPointbutton";
            this.AddPointbutton.Size = new System.Drawing.Size(100, 30);
            this.AddPointbutton.TabIndex = 2;
            this.AddPointbutton.Text = "新增签到点";
            this.AddPointbutton.UseVisualStyleBackColor = true;
            this.AddPointbutton.Click += new System.EventHandler(this.AddPointbutton_Click);
            // 
            // DeletePointbutton
            // 
            this.DeletePointbutton.Location = new System.Drawing.Point(145, 110);
            this.DeletePointbutton.Name = "DeletePointbutton";
            this.DeletePointbutton.Size = new System.Drawing.Size(100, 30);
            this.DeletePointbutton.TabIndex = 3;
            this.DeletePointbutton.Text = "删除活动";
            this.DeletePointbutton.UseVisualStyleBackColor = true;
            this.DeletePointbutton.Click += new System.EventHandler(this.DeletePointbutton_Click);
            // 
            // SetPasswordbutton
            // 
            this.SetPasswordbutton.Location = new System.Drawing.Point(260, 110);
            this.SetPasswordbutton.Name = "SetPasswordbutton";
            this.SetPasswordbutton.Size = new System.Drawing.Size(100, 30);
            this.SetPasswordbutton.TabIndex = 4;
            this.SetPasswordbutton.Text = "设置授权码";
            this.SetPasswordbutton.UseVisualStyleBackColor = true;
            this.SetPasswordbutton.Click += new System.EventHandler(this.SetPasswordbutton_Click);
            // 
            // ChoseTaskControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.EventListlabel);
            this.Controls.Add(this.EventList);
            this.Controls.Add(this.AddPointbutton);
            this.Controls.Add(this.DeletePointbutton);
            this.Controls.Add(this.SetPasswordbutton);
            this.Name = "ChoseTaskControl";
            this.Size = new System.Drawing.Size(400, 184);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
