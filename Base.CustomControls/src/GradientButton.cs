/*
 * Button that paints itself with a vertical gradient from near white at the top to GradientColor
 * at the bottom. The gradient is reversed while pressed, and hovering brightens the top and
 * highlights the border. The mouse handlers only set the hover and pressed flags and invalidate,
 * and OnPaint reads those flags. Image and text are placed by AlignIn inside a slightly shrunken
 * client area. A disabled button uses the control colour, a greyed image and grey text.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Base.CustomControls
{
    /// <summary>
    /// 渐变背景按钮: 背景由上方的白色渐变到GradientColor, 鼠标移入时变亮, 按下时反向
    /// </summary>
    public class GradientButton : Button
    {
        private Color m_gradientColor = Color.FromArgb(192, 211, 235);
        private bool m_mouseOver = false;
        private bool m_mouseDown = false;

        /// <summary>
        /// 渐变色
        /// </summary>
        public Color GradientColor
        {
            get { return m_gradientColor; }
            set { m_gradientColor = value; Invalidate(); }
        }

        protected override void OnMouseEnter(System.EventArgs e) { m_mouseOver = true; Invalidate(); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(System.EventArgs e) { m_mouseOver = false; Invalidate(); base.OnMouseLeave(e); }
        protected override void OnMouseDown(MouseEventArgs e) { m_mouseDown = true; Invalidate(); base.OnMouseDown(e); }
        protected override void OnMouseUp(MouseEventArgs e) { m_mouseDown = false; Invalidate(); base.OnMouseUp(e); }

        /// <summary>
        /// 按对齐方式求内容的位置
        /// </summary>
        private static Point AlignIn(Rectangle r, Size s, ContentAlignment a)
        {
            // ContentAlignment values are single bits, so each mask gathers the three alignments
            // of one column or row.
            const ContentAlignment left = ContentAlignment.TopLeft | ContentAlignment.MiddleLeft | ContentAlignment.BottomLeft;
            const ContentAlignment right = ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight;
            const ContentAlignment top = ContentAlignment.TopLeft | ContentAlignment.TopCenter | ContentAlignment.TopRight;
            const ContentAlignment bottom = ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight;
            // Left and right alignments hug the edges, anything else is centred; e.g. in an area
            // at x 3 with width 69, content 40 wide centred gives x = 3 + 14 = 17.
            int x = (a & left) != 0 ? r.Left : (a & right) != 0 ? r.Right - s.Width : r.Left + (r.Width - s.Width) / 2;
            int y = (a & top) != 0 ? r.Top : (a & bottom) != 0 ? r.Bottom - s.Height : r.Top + (r.Height - s.Height) / 2;
            return new Point(x, y);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rect = this.ClientRectangle;
            // Skipped when empty, since LinearGradientBrush needs a non-empty rectangle.
            if (rect.Width <= 0 || rect.Height <= 0) return;
            Color light = m_mouseOver ? Color.White : Color.FromArgb(245, 248, 252);
            Color dark = this.Enabled ? m_gradientColor : SystemColors.Control;
            // Pressing swaps the two ends, so the dark colour moves to the top.
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, m_mouseDown ? dark : light, m_mouseDown ? light : dark, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, rect);
            }
            ControlPaint.DrawBorder(e.Graphics, rect, m_mouseOver ? SystemColors.Highlight : Color.FromArgb(141, 178, 227), ButtonBorderStyle.Solid);
            // Shrinks by 3 pixels on the left and right and 2 on the top and bottom; e.g. a 75x23
            // button gives a 69x19 area at (3,2).
            Rectangle inner = Rectangle.Inflate(rect, -3, -2);
            if (this.Image != null)
            {
                Point p = AlignIn(inner, this.Image.Size, this.ImageAlign);
                if (this.Enabled) e.Graphics.DrawImage(this.Image, p.X, p.Y, this.Image.Width, this.Image.Height);
                else ControlPaint.DrawImageDisabled(e.Graphics, this.Image, p.X, p.Y, Color.Transparent);
            }
            // Measured with the same renderer that draws the text, so the aligned position matches
            // the drawn size.
            Size textSize = TextRenderer.MeasureText(e.Graphics, this.Text, this.Font);
            Point t = AlignIn(inner, textSize, this.TextAlign);
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, t, this.Enabled ? this.ForeColor : SystemColors.GrayText);
        }
    }
}
