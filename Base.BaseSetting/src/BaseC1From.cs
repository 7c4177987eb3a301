/*
 * Base form for C1 ribbon windows. The constructor sets the Office2010Silver visual style, and
 * closing the form activates its owner, if one is set. SetDoubleBuffered turns on double buffering
 * for the form and, through reflection, for every control nested inside it at the time of the
 * call. The reflected property is stored in a field that SearchControl reads, so SearchControl
 * works only after SetDoubleBuffered has filled that field.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;

namespace Base.BaseSetting
{
    /// <summary>
    /// 隐藏C1窗口标题按钮使用
    /// </summary>
    public class BaseC1From : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// 缓存的窗体属性
        /// </summary>
        private PropertyInfo _PropertyInfo = null;

        /// <summary>
        /// 初始化窗体设置
        /// </summary>
        public BaseC1From()
        {
            this.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2010Silver;
        }

        /// <summary>
        /// 使用双缓冲
        /// </summary>
        public void SetDoubleBuffered()
        {
            this.DoubleBuffered = true;  //防止闪烁。
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // DoubleBuffered is protected on Control, so it has to be reached by reflection. The
            // property is declared on Control, so this one PropertyInfo can set the flag on child
            // controls of any type.
            _PropertyInfo = this.GetType().GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance);

            foreach (Control Ctrl in this.Controls)
            {
                _PropertyInfo.SetValue(Ctrl, true, null);
                if (Ctrl.HasChildren)
                    SearchControl(Ctrl);
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            if (null != this.Owner)
            {
                this.Owner.Activate();
            }
        }

        #region 私有方法
        /// <summary>
        /// 遍历控件
        /// </summary>
        /// <param name="Ctrl">控件名称</param>
        private void SearchControl(Control Ctrl)
        {
            // Walks the tree depth-first and sets the flag on each child before descending into
            // it.
            foreach (Control SonCtrl in Ctrl.Controls)
            {
                _PropertyInfo.SetValue(SonCtrl, true, null);
                if (SonCtrl.HasChildren)
                    SearchControl(SonCtrl);
            }
        }
        #endregion

    }
}
