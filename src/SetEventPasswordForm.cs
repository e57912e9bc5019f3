/*
 * A dialog that stores a new authorization code for the current event through DataService and
 * reports success or failure in a message box.
 */
using System;
using System.Windows.Forms;
using ValroZo.pmClass;

namespace ValroZo
{
    /// <summary>
    /// 为 PmSys.CurrentEvent 重新设置活动授权码；授权码是否合法由打开活动时的检查负责。
    /// </summary>
    public partial class SetEventPasswordForm : Form
    {
        public SetEventPasswordForm()
        {
            InitializeComponent();
        }

        private void Confirm_Click(object sender, EventArgs e)
        {
            // The input is trimmed first, so a code of only spaces counts as empty and is rejected
            // while the dialog stays open.
            var code = EventPassword.Text.Trim();
            if (string.IsNullOrEmpty(code))
            {
                MessageBox.Show("活动授权码不能为空！");
                return;
            }
            var flag = new DataService().UpdateEventPassword(PmSys.CurrentEvent.Id, code);
            MessageBox.Show(flag ? "设置成功" : "设置失败");
            DialogResult = DialogResult.OK;
            Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
