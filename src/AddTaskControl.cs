/*
 * User control that only lays out four labelled input boxes; it holds no logic of its own.
 */
using System.Windows.Forms;

namespace ValroZo
{
    /// <summary>
    /// 新增签到点视图：活动ID、活动授权码、签到点名称和密码，由 TaskForm 读取。
    /// </summary>
    public partial class AddTaskControl : UserControl
    {
        public AddTaskControl()
        {
            InitializeComponent();
        }
    }
}
