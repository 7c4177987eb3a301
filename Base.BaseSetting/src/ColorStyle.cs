/*
 * Static drawing helpers. SetBackground fills a rectangle on a Paint event's Graphics with a
 * two-colour linear gradient, and MenuColor returns a fixed RGB colour.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

/**************************************************
 * 类名：ColorStyle
 * 功能：颜色风格类   
 * 
 * ======================
 * 被调用形式：
 * 
 * ColorStyle.SetBackground();......   设置渐变背景..
 * 
 * ***************************************************/
namespace Base.BaseSetting
{
    /// <summary>
    /// 颜色风格类
    /// </summary>
    public class ColorStyle
    {
        //设置渐变背景
        public static void SetBackground(System.Drawing.Rectangle rect, LinearGradientMode linearGradientMode, PaintEventArgs e)
        {
            // A LinearGradientBrush cannot be built from a rectangle with zero width or height;
            // its constructor throws ArgumentException. Such areas are therefore skipped.
            if (rect.Height == 0 || 0 == rect.Width)
            {
                return;
            }
            System.Drawing.Graphics graphics = e.Graphics;
            // The gradient runs from white to a fixed RGB colour in the direction set by
            // linearGradientMode.
            System.Drawing.Drawing2D.LinearGradientBrush brush =
               new System.Drawing.Drawing2D.LinearGradientBrush(rect, Color.White, Color.FromArgb(185, 211, 238), linearGradientMode);
            graphics.FillRectangle(brush, rect);
        }

        public static Color MenuColor
        {
            get
            {
                return Color.FromArgb(217, 233, 254);
            }
        }
    }
}
