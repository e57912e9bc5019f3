namespace ValroZo
{
    partial class BatchPrint
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox checkCodeText;
        public System.Windows.Forms.Button confirmbutton;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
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
            this.label1 = new System.Windows.Forms.Label();
            this.checkCodeText = new System.Windows.Forms.TextBox();
            this.confirmbutton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(27, 30);
            this.label1.Name = "label1";
            this.label1.Text = "请输入签到码，用分号、逗号或换行分隔";
            // 
            // checkCodeText
            // 
            this.checkCodeText.AcceptsReturn = true;
            this.checkCodeText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkCodeText.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkCodeText.Location = new System.Drawing.Point(27, 60);
            this.checkCodeText.Multiline = true;
            this.checkCodeText.Name = "checkCodeText";
            this.checkCodeText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.checkCodeText.Size = new System.Drawing.Size(896, 430);
            this.checkCodeText.TabIndex = 0;
            // 
            // confirmbutton
            // 
            this.confirmbutton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.confirmbutton.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.confirmbutton.Location = new System.Drawing.Point(815, 505);
            this.confirmbutton.Name = "confirmbutton";
            this.confirmbutton.Size = new System.Drawing.Size(108, 30);
            this.confirmbutton.TabIndex = 1;
            this.confirmbutton.Text = "确定打印";
            this.confirmbutton.UseVisualStyleBackColor = true;
            this.confirmbutton.Click += new System.EventHandler(this.confirmbutton_Click);
            // 
            // BatchPrint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Bisque;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkCodeText);
            this.Controls.Add(this.confirmbutton);
            this.Name = "BatchPrint";
            this.Size = new System.Drawing.Size(950, 571);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
