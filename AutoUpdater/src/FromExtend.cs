/*
 * Wraps the user32 AnimateWindow call so a form can slide, blend or grow into view or out of view
 * over 200 ms. StyleFlags is indexed by the integer value of AnimateWindowStyle, so the enum and
 * the array must list their entries in the same order. Each entry combines a motion type (slide,
 * blend or center), a direction for slides, and either show or hide.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AutoUpdater
{
    /// <summary>
    /// 窗体动画效果
    /// </summary>
    public static class FromExtend
    {
        [DllImport("user32")]
        private static extern bool AnimateWindow(IntPtr hwnd, int dwTime, int dwFlags);

        private const int AW_HOR_POSITIVE = 0x1, AW_HOR_NEGATIVE = 0x2, AW_VER_POSITIVE = 0x4, AW_VER_NEGATIVE = 0x8;
        private const int AW_CENTER = 0x10, AW_HIDE = 0x10000, AW_ACTIVATE = 0x20000, AW_SLIDE = 0x40000, AW_BLEND = 0x80000;

        /// <summary>
        /// AnimateWindow的标志，按AnimateWindowStyle的顺序
        /// </summary>
        private static readonly int[] StyleFlags =
        {
            0,
            AW_SLIDE | AW_VER_POSITIVE | AW_ACTIVATE, AW_SLIDE | AW_VER_NEGATIVE | AW_ACTIVATE,
            AW_SLIDE | AW_HOR_POSITIVE | AW_ACTIVATE, AW_SLIDE | AW_HOR_NEGATIVE | AW_ACTIVATE,
            AW_SLIDE | AW_VER_POSITIVE | AW_HIDE, AW_SLIDE | AW_VER_NEGATIVE | AW_HIDE,
            AW_SLIDE | AW_HOR_POSITIVE | AW_HIDE, AW_SLIDE | AW_HOR_NEGATIVE | AW_HIDE,
            AW_BLEND | AW_ACTIVATE, AW_BLEND | AW_HIDE,
            AW_CENTER | AW_ACTIVATE, AW_CENTER | AW_HIDE
        };

        /// <summary>
        /// 以指定效果显示或隐藏窗体
        /// </summary>
        public static void ShowInEffects(Form form, AnimateWindowStyle style)
        {
            // None is filtered out before indexing, so entry 0 is never passed to the API. An enum
            // value past the last entry would throw IndexOutOfRangeException. Reading form.Handle
            // creates the window handle if it does not exist yet.
            if (style != AnimateWindowStyle.None)
            {
                AnimateWindow(form.Handle, 200, StyleFlags[(int)style]);
            }
        }
    }
}
