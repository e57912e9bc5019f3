/*
 * Event selection panel that turns its three button clicks into public events. Delete and
 * set-password clicks are forwarded only while the drop-down has a selected item; add-point clicks
 * are always forwarded.
 */
using System;
using System.Windows.Forms;

namespace ValroZo
{
    /// <summary>
    /// 选择活动视图：活动下拉列表，以及新增签到点、删除活动、设置授权码三个按钮的事件。
    /// </summary>
    public partial class ChoseTaskControl : UserControl
    {
        /// <summary>
        /// Raised for the add button whatever the drop-down selection is.
        /// </summary>
        public event EventHandler AddPointClick;
        public event EventHandler DeletePointClick;
        public event EventHandler SetPasswordClick;

        public ChoseTaskControl()
        {
            InitializeComponent();
        }

        private void AddPointbutton_Click(object sender, EventArgs e)
        {
            if (AddPointClick != null)
                AddPointClick(this, e);
        }

        private void DeletePointbutton_Click(object sender, EventArgs e)
        {
            // 未选中活动时不触发，TaskForm 的处理程序要拆箱 SelectedItem。
            if (EventList.SelectedItem != null && DeletePointClick != null)
                DeletePointClick(this, e);
        }

        private void SetPasswordbutton_Click(object sender, EventArgs e)
        {
            // Uses the same selection guard as the delete handler.
            if (EventList.SelectedItem != null && SetPasswordClick != null)
                SetPasswordClick(this, e);
        }
    }
}
