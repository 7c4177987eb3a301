/*
 * Owner-drawn control with an icon centred above its text. A pale gradient with a border is drawn
 * when the button is marked Focused, which is its own flag and not keyboard focus. The same
 * background appears when State is Focused or MouseEnter, and it is stronger when focused. Mouse
 * enter and leave change State only while the button is unmarked, so hovering never overrides a
 * selected button.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Base.CustomControls
{
    /// <summary>
    /// 玻璃效果的图标按钮: 图标在上, 文字在下; 选中(Focused)或鼠标移入时画出玻璃状背景
    /// </summary>
    public class GlassButton : Control
    {
        private Bitmap m_icon;
        private GlassButtonState m_state = GlassButtonState.Normal;
        private bool m_focused = false;

        public GlassButton()
        {
            // UserPaint with double buffering does all drawing in OnPaint without flicker,
            // ResizeRedraw repaints on every size change, and SupportsTransparentBackColor allows
            // a transparent background.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            this.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// 图标
        /// </summary>
        public Bitmap Icon
        {
            get { return m_icon; }
            set { m_icon = value; Invalidate(); }
        }

        /// <summary>
        /// 按钮状态
        /// </summary>
        public GlassButtonState State
        {
            get { return m_state; }
            set { m_state = value; Invalidate(); }
        }

        /// <summary>
        /// 是否为选中的按钮(与键盘焦点无关)
        /// </summary>
        public new bool Focused
        {
            get { return m_focused; }
            set
            {
                m_focused = value;
                // Clearing the flag sets LostFocused rather than Normal, which draws no background
                // until the mouse enters again.
                m_state = value ? GlassButtonState.Focused : GlassButtonState.LostFocused;
                Invalidate();
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            if (!m_focused) State = GlassButtonState.MouseEnter;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (!m_focused) State = GlassButtonState.Normal;
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // One pixel smaller than the control so the right and bottom border lines fall inside
            // it; a control 1 pixel wide gives width 0 and gets no background.
            Rectangle rect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            if (rect.Width > 0 && rect.Height > 0 && (m_focused || m_state == GlassButtonState.Focused || m_state == GlassButtonState.MouseEnter))
            {
                // Alpha 200 for a selected button, 110 for hover.
                int alpha = m_focused || m_state == GlassButtonState.Focused ? 200 : 110;
                using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.FromArgb(alpha, Color.White), Color.FromArgb(alpha, 160, 196, 236), LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(brush, rect);
                }
                using (Pen pen = new Pen(Color.FromArgb(alpha, 101, 147, 207)))
                {
                    e.Graphics.DrawRectangle(pen, rect);
                }
            }
            // The text band is the font height plus 4 pixels, at the bottom of the control.
            int textHeight = this.Font.Height + 4;
            if (m_icon != null)
            {
                int x = (this.Width - m_icon.Width) / 2;
                // The icon is centred in the area above the text band but kept at least 2 pixels
                // from the top; e.g. height 80, band 16 and icon 48 give y = 8.
                int y = Math.Max(2, (this.Height - textHeight - m_icon.Height) / 2);
                e.Graphics.DrawImage(m_icon, x, y, m_icon.Width, m_icon.Height);
            }
            Rectangle textRect = new Rectangle(0, this.Height - textHeight, this.Width, textHeight);
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, textRect, this.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            base.OnPaint(e);
        }
    }
}
