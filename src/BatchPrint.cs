/*
 * Multi-line input panel whose confirm button forwards its click to ConfirmClick; the subscriber
 * reads the codes from the public text box.
 */
using System;
using System.Windows.Forms;

namespace ValroZo
{
    /// <summary>
    /// 批量打印：输入多个签到码后确定打印
    /// </summary>
    public partial class BatchPrint : UserControl
    {
        /// <summary>
        /// 点击确定打印
        /// </summary>
        public event EventHandler ConfirmClick;

        public BatchPrint()
        {
            InitializeComponent();
        }

        private void confirmbutton_Click(object sender, EventArgs e)
        {
            // When no handler is subscribed, the click is dropped.
            if (ConfirmClick != null)
                ConfirmClick(this, e);
        }
    }
}
