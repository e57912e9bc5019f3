namespace ValroZo
{
    partial class ScreenToolControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label Titlelabel;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Label Countlabel;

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
            this.Titlelabel = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.Countlabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Titlelabel
            // 
            this.Titlelabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.Titlelabel.Font = new System.Drawing.Font("宋体", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Titlelabel.ForeColor = System.Drawing.Color.Gold;
            this.Titlelabel.Name = "Titlelabel";
            this.Titlelabel.Size = new System.Drawing.Size(950, 100);
            this.Titlelabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // listBox1
            // 
            this.listBox1.BackColor = System.Drawing.Color.DarkRed;
            this.listBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox1.Font = new System.Drawing.Font("宋体", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.listBox1.ForeColor = System.Drawing.Color.White;
            this.listBox1.IntegralHeight = false;
            this.listBox1.Name = "listBox1";
            this.listBox1.TabIndex = 0;
            // 
            // Countlabel
            // 
            this.Countlabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Countlabel.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Countlabel.ForeColor = System.Drawing.Color.White;
            this.Countlabel.Name = "Countlabel";
            this.Countlabel.Size = new System.Drawing.Size(950, 50);
            this.Countlabel.Text = "已签到人数：";
            this.Countlabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ScreenToolControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkRed;
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.Countlabel);
            this.Controls.Add(this.Titlelabel);
            this.Name = "ScreenToolControl";
            this.Size = new System.Drawing.Size(950, 571);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
