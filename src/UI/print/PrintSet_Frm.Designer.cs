namespace ValroZo.UI.print
{
    partial class PrintSet_Frm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblPrintType;
        private System.Windows.Forms.ComboBox cmbPrintType;
        private System.Windows.Forms.Label lblLpt;
        private System.Windows.Forms.NumericUpDown numLpt;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.NumericUpDown numPort;
        private System.Windows.Forms.Label lblPrintName;
        private System.Windows.Forms.ComboBox cmbPrintName;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private System.Windows.Forms.Label NewLabel(string name, string text, int y)
        {
            var label = new System.Windows.Forms.Label();
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(30, y + 4);
            label.Name = name;
            label.Text = text;
            return label;
        }

        private void InitializeComponent()
        {
            this.lblPrintType = NewLabel("lblPrintType", "打印方式：", 25);
            this.cmbPrintType = new System.Windows.Forms.ComboBox();
            this.lblLpt = NewLabel("lblLpt", "并口号(LPT)：", 60);
            this.numLpt = new System.Windows.Forms.NumericUpDown();
            this.lblPort = NewLabel("lblPort", "端口号：", 95);
            this.numPort = new System.Windows.Forms.NumericUpDown();
            this.lblPrintName = NewLabel("lblPrintName", "打印机名称：", 130);
            this.cmbPrintName = new System.Windows.Forms.ComboBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numLpt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbPrintType
            // 
            this.cmbPrintType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPrintType.Location = new System.Drawing.Point(130, 25);
            this.cmbPrintType.Name = "cmbPrintType";
            this.cmbPrintType.Size = new System.Drawing.Size(230, 20);
            this.cmbPrintType.TabIndex = 0;
            // 
            // numLpt
            // 
            this.numLpt.Location = new System.Drawing.Point(130, 60);
            this.numLpt.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numLpt.Maximum = new decimal(new int[] { 9, 0, 0, 0 });
            this.numLpt.Name = "numLpt";
            this.numLpt.Size = new System.Drawing.Size(230, 21);
            this.numLpt.TabIndex = 1;
            this.numLpt.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numPort
            // 
            this.numPort.Location = new System.Drawing.Point(130, 95);
            this.numPort.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numPort.Name = "numPort";
            this.numPort.Size = new System.Drawing.Size(230, 21);
            this.numPort.TabIndex = 2;
            this.numPort.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // cmbPrintName
            // 
            this.cmbPrintName.Location = new System.Drawing.Point(130, 130);
            this.cmbPrintName.Name = "cmbPrintName";
            this.cmbPrintName.Size = new System.Drawing.Size(230, 20);
            this.cmbPrintName.TabIndex = 3;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(61, 180);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(126, 33);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(222, 180);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(126, 33);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // PrintSet_Frm
            // 
            this.AcceptButton = this.btnSave;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Azure;
            this.ClientSize = new System.Drawing.Size(403, 235);
            this.Controls.Add(this.lblPrintType);
            this.Controls.Add(this.cmbPrintType);
            this.Controls.Add(this.lblLpt);
            this.Controls.Add(this.numLpt);
            this.Controls.Add(this.lblPort);
            this.Controls.Add(this.numPort);
            this.Controls.Add(this.lblPrintName);
            this.Controls.Add(this.cmbPrintName);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintSet_Frm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "打印设置";
            this.Load += new System.EventHandler(this.PrintSet_Frm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numLpt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
