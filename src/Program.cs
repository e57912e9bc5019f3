/*
 * Starts the desktop application by setting up logging and Windows Forms rendering, then trying to
 * give the Users group full control over the startup folder before loading the ini configuration.
 * A negative configuration result shows an error. Otherwise a modal login dialog runs, and only an
 * OK result starts the main window's message loop. SetAccess edits the folder's access rules in
 * memory and writes them back only after both rule changes succeed.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;//用于修改权限
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using ValroZo.pmClass;

namespace ValroZo
{
    class Program
    {
        [STAThread]
        static void Main()
        {
            // The logger is set up first so the startup entry below has a configured logger.
            CommonLogger.Logger.Instance.IniLogger(CommonLogger.Level.DEBUG, "LOG", "ValroZo");

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            string strCurrentProcess = Process.GetCurrentProcess().ProcessName;

            CommonLogger.Logger.INFO("valrozo", "InitRfid".PadRight(40), "-------------------------------------启动应用程序------------------------------------------", string.Empty);
            // Only these two exception types are caught, so any other failure from SetAccess ends
            // Main. Its boolean result is ignored.
            try { SetAccess("Users", Application.StartupPath); } catch (PlatformNotSupportedException) { } catch (UnauthorizedAccessException) { }//修改 commo 目录权限；请求失败一切照常
            //读取本地配置文件
            if (pmClass.FunMain.GetParaIni() < 0)
            {
                MessageBox.Show("配置文件ValroZo.ini不正确");
                Application.Exit();
            }
            else
            {
                frmLogin fLogin = new frmLogin();
                fLogin.ShowDialog();

                // Any result other than OK or Cancel skips both branches, so Main returns without
                // opening the main window.
                if (fLogin.DialogResult == DialogResult.OK)
                {
                    fLogin.Dispose();
                    //开启主窗体
                    MainForm mainForm = new MainForm();
                    Application.Run(mainForm);
                }
                else if (fLogin.DialogResult == DialogResult.Cancel)
                {
                    fLogin.Dispose();
                }

            }
        }
        private static bool SetAccess(string user, string folder)
        {
            FileSystemAccessRule RuleAC;
            // Set replaces the user's existing allow rules with this one, which covers only the
            // folder itself.
            RuleAC = new FileSystemAccessRule(user, FileSystemRights.FullControl,
                                                InheritanceFlags.None, PropagationFlags.NoPropagateInherit, AccessControlType.Allow);
            DirectoryInfo dirInfoAC = new DirectoryInfo(folder);
            DirectorySecurity dirSecurityAC = dirInfoAC.GetAccessControl(AccessControlSections.Access);
            bool hasChange;
            dirSecurityAC.ModifyAccessRule(AccessControlModification.Set, RuleAC, out hasChange);
            if (!hasChange)
                return false;
            // This rule is added rather than set, and it is inherit-only, so it reaches subfolders
            // and files without changing the folder's own entry.
            RuleAC = new FileSystemAccessRule(user, FileSystemRights.FullControl,
                                              InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                              PropagationFlags.InheritOnly, AccessControlType.Allow);
            dirSecurityAC.ModifyAccessRule(AccessControlModification.Add, RuleAC, out hasChange);
            if (hasChange)
            {
                // The changes are written to disk only here, so either earlier false return leaves
                // the folder's permissions as they were.
                dirInfoAC.SetAccessControl(dirSecurityAC);
                return true;
            }

            //实际上就算请求权限失败，一切照常。


            return false;
        }
    }
}
