/*
 * Plain WinForms base form. SetDoubleBuffered enables double buffering and the custom-paint styles
 * on the form itself. It then walks the control tree depth-first and switches on each descendant's
 * protected DoubleBuffered property through a reflected PropertyInfo kept in a field. Controls
 * added after the call are left unchanged.
 */
using System.Windows.Forms;
using System.Reflection;

namespace Base.BaseSetting
{
    /// <summary>
    /// 包含基本设置的页面
    /// </summary>
    /// <remarks></remarks>
    public class BaseFrom : Form
    {
        /// <summary>
        /// 缓存的窗体属性
        /// </summary>
        private PropertyInfo _PropertyInfo = null;

        /// <summary>
        /// 设置双缓冲事件
        /// </summary>
        public void SetDoubleBuffered()
        {
            this.DoubleBuffered = true;  //防止闪烁。
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            _PropertyInfo = this.GetType().GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance);

            foreach (Control Ctrl in this.Controls)
            {
                _PropertyInfo.SetValue(Ctrl, true, null);
                if (Ctrl.HasChildren)
                    SearchControl(Ctrl);
            }
        }

        #region 私有方法
        /// <summary>
        /// 遍历控件
        /// </summary>
        /// <param name="Ctrl">控件名称</param>
        private void SearchControl(Control Ctrl)
        {
            // Recursive step of the walk; it depends on _PropertyInfo having been set by
            // SetDoubleBuffered first.
            foreach (Control SonCtrl in Ctrl.Controls)
            {
                _PropertyInfo.SetValue(SonCtrl, true, null);
                if (SonCtrl.HasChildren)
                    SearchControl(SonCtrl);
                else continue;
            }
        }
        #endregion

    }

}
