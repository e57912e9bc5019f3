namespace ValroZo
{
    partial class SetEventPasswordForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label EventPasswordlabel;
        private System.Windows.Forms.TextBox EventPassword;
        private System.Windows.Forms.Button Confirm;
        private System.Windows.Forms.Button Cancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.EventPasswordlabel = new System.Windows.Forms.Label();
            this.EventPassword = new System.Windows.Forms.TextBox();
            this.Confirm = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // EventPasswordlabel
            // 
            this.EventPasswordlabel.AutoSize = true;
            this.EventPasswordlabel.Location = new System.Drawing.Point(20, 34);
            this.EventPasswordlabel.Name = "EventPasswordlabel";
            this.EventPasswordlabel.TabIndex = 0;
            this.EventPasswordlabel.Text = "活动授权码：";
            // 
            // EventPassword
            // 
            this.EventPassword.Location = new System.Drawing.Point(110, 30);
            this.EventPassword.Name = "EventPassword";
            this.EventPassword.Size = new System.Drawing.Size(260, 21);
            this.EventPassword.TabIndex = 1;
            // 
            // Confirm
            // 
            this.Confirm.Location = new System.Drawing.Point(61, 80);
            this.Confirm.Name = "Confirm";
            this.Confirm.Size = new System.Drawing.Size(126, 33);
            this.Confirm.TabIndex = 2;
            this.Confirm.Text = "确定";
            this.Confirm.UseVisualStyleBackColor = true;
            this.Confirm.Click += new System.EventHandler(this.Confirm_Click);
            // 
            // Cancel
            // 
            this.Cancel.Location = new System.Drawing.Point(222, 80);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(126, 33);
            this.Cancel.TabIndex = 3;
            this.Cancel.Text = "取消";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // SetEventPasswordForm
            // 
            this.AcceptButton = this.Confirm;
            this.CancelButton = this.Cancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Azure;
            this.ClientSize = new System.Drawing.Size(403, 135);
            this.Controls.Add(this.EventPasswordlabel);
            this.Controls.Add(this.EventPassword);
            this.Controls.Add(this.Confirm);
            this.Controls.Add(this.Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetEventPasswordForm";
            this.Text = "设置授权码";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
