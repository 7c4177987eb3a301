using System.Windows.Forms;
using System.Drawing.Imaging;

namespace Base.CustomControls
{
    /// <summary>
    /// The values are explicit, so any stored or compared integer keeps its meaning only while 0 to
    /// 3 are not renumbered.
    /// </summary>
    public enum GlassButtonState
    {
        /// <summary>
        /// 正常状态#1    可以Focus  可以TabStop  光标可以移入且可以点击
        /// </summary>
        Normal = 0,
        /// <summary>
        /// 获得焦点的状态      (有Focus  有TabStop 鼠标移入效果)
        /// </summary>
        Focused = 1,
        /// <summary>
        /// 丢失焦点的状态
        /// </summary>
        LostFocused = 2,
        /// <summary>
        /// 鼠标停留  弹起状态   可以有Focus  可以TabStop   光标可以移入且可以点击
        /// </summary>
        MouseEnter = 3,
    }
}
