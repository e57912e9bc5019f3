/*
 * Checks a phone number and password against the server through DataService.TryLogin when
 * PmSys.Online is set, or against the locally stored user otherwise, and closes the dialog with
 * DialogResult.OK on success. An online success inserts or updates the local user with the entered
 * password, so a later offline login can match it. An offline success copies the stored user's
 * role, task and point into PmSys. The constructor prefills the phone from PmSys.Phone, and Enter
 * in the password box runs the same handler as the login button.
 */
using System;
using System.Windows.Forms;
using ValroZo.Entity;
using ValroZo.pmClass;
using CommonLogger;

namespace ValroZo
{
    /// <summary>
    /// 登录窗体：在线走服务器验证，离线用本地保存的用户验证
    /// </summary>
    public partial class frmLogin : Form
    {
        public frmLogin()
        {
            InitializeComponent();
            txtPhone.Text = PmSys.Phone ?? "";
            //已有手机号时直接输入密码
            if (txtPhone.Text != "")
                ActiveControl = txtPwd;
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            string phone = txtPhone.Text.Trim();
            string pwd = txtPwd.Text;
            if (phone == "" || pwd == "")
            {
                MessageBox.Show("请输入手机号和密码");
                return;
            }
            DataService ds = new DataService();
            if (PmSys.Online)
            {
                bool ok;
                try
                {
                    ok = ds.TryLogin(phone, pwd);
                }
                catch (Exception ex)
                {
                    // An exception means the server could not be reached, so it is logged and
                    // reported separately from a false result, which means wrong credentials.
                    Logger.INFO("valrozo", "Login".PadRight(40), "服务器连接失败 " + ex.Message);
                    MessageBox.Show("服务器连接失败，请检查网络或服务器地址");
                    return;
                }
                if (!ok)
                {
                    MessageBox.Show("用户名或密码错误");
                    return;
                }
                //保存用户，供离线登录
                if (ds.QueryUser(phone) == null)
                    ds.InsertUser(phone, PmSys.Role, PmSys.Role_TaskId, PmSys.Role_Point, pwd);
                else
                    ds.UpdateUser(phone, pwd);
                Logger.INFO("valrozo", "Login".PadRight(40), "在线登录成功 " + phone);
            }
            else
            {
                LoginModel user = ds.QueryUser(phone);
                if (user == null || user.Pwd != pwd)
                {
                    MessageBox.Show("用户名或密码错误");
                    return;
                }
                PmSys.Phone = phone;
                PmSys.Pwd = pwd;
                PmSys.Role = user.Role;
                PmSys.Role_TaskId = user.TaskId;
                PmSys.Role_Point = user.PointId;
                Logger.INFO("valrozo", "Login".PadRight(40), "离线登录成功 " + phone);
            }
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void txtPwd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Suppressing the key press keeps the Enter from also reaching the text box.
                e.SuppressKeyPress = true;
                btnLogin_Click(sender, e);
            }
        }
    }
}
