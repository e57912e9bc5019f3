/*
 * Covers a parent control with a child control painted in translucent gray, optionally with a wait
 * message, and later removes it. Only one layer is held at a time: ShowOpaqueLayer hides any
 * existing layer first. HideOpaqueLayer switches to the layer's UI thread when called from another
 * thread, then removes and disposes the layer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValroZo
{
    /// <summary>
    /// 半透明遮罩层：处理耗时操作时盖住窗体，阻止操作下面的控件
    /// </summary>
    public class OpaqueCommand
    {
        private OpaqueLayer _layer;

        /// <summary>
        /// 显示遮罩层
        /// </summary>
        /// <param name="parent">被遮住的控件</param>
        /// <param name="alpha">透明度 0-255</param>
        /// <param name="showLoadingImage">是否显示提示文字</param>
        public void ShowOpaqueLayer(Control parent, int alpha, bool showLoadingImage)
        {
            HideOpaqueLayer();
            // Alpha is clamped to 0..255, e.g. 300 becomes 255 and -5 becomes 0, because
            // Color.FromArgb throws outside that range.
            _layer = new OpaqueLayer(Math.Max(0, Math.Min(255, alpha)), showLoadingImage);
            //不用 Dock，避免被其它停靠控件挤占，盖住整个客户区
            _layer.Bounds = parent.ClientRectangle;
            _layer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            parent.Controls.Add(_layer);
            // Brought to the front so it sits above sibling controls and receives mouse input.
            _layer.BringToFront();
            // Focus moves to the layer, which together with IsInputKey keeps keystrokes away from
            // the controls underneath.
            _layer.Focus();
            _layer.Refresh();
        }

        /// <summary>
        /// 隐藏遮罩层，没有显示时调用也安全
        /// </summary>
        public void HideOpaqueLayer()
        {
            var layer = _layer;
            // A layer that is already disposed, for example because its parent was disposed, is
            // simply forgotten.
            if (layer == null || layer.IsDisposed)
            {
                _layer = null;
                return;
            }
            if (layer.InvokeRequired)
            {
                // Invoke blocks until the UI thread has run the removal.
                layer.Invoke(new Action(HideOpaqueLayer));
                return;
            }
            // Cleared before removal so that a repeated call returns early.
            _layer = null;
            if (layer.Parent != null)
                layer.Parent.Controls.Remove(layer);
            layer.Dispose();
        }

        private class OpaqueLayer : Control
        {
            private readonly int _alpha;
            private readonly bool _showText;

            public OpaqueLayer(int alpha, bool showText)
            {
                _alpha = alpha;
                _showText = showText;
                // Selectable lets the layer take focus, and double buffering avoids flicker when
                // the translucent fill is repainted.
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.Selectable, true);
                Cursor = Cursors.WaitCursor;
            }

            //Mono 下不支持真透明：先画父控件背景色，再叠一层半透明灰色
            protected override void OnPaint(PaintEventArgs e)
            {
                using (var brush = new SolidBrush(Color.FromArgb(_alpha, Color.DimGray)))
                    e.Graphics.FillRectangle(brush, ClientRectangle);
                if (_showText)
                {
                    var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                    using (var font = new Font("宋体", 16F, FontStyle.Bold))
                        e.Graphics.DrawString("正在处理，请稍候...", font, Brushes.White, ClientRectangle, sf);
                }
            }

            //吞掉键盘输入，防止操作下面的控件
            protected override bool IsInputKey(Keys keyData)
            {
                // Every key, including Tab and the arrow keys, is treated as input, so keyboard
                // navigation cannot move focus off the layer.
                return true;
            }
        }
    }
}
