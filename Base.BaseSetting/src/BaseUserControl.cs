/*
 * Gives user controls the same reflection-based double buffering as the form bases, applied
 * through SetDoubleBuffered. NoteBaseUserControl adds an OnValueChanged event that carries a
 * string key. Derived controls raise it by calling ValueChangeNote. Its RefreshData has an empty
 * body, so only overrides in derived classes do any work.
 */
using System.Windows.Forms;
using System.Reflection;
namespace Base.BaseSetting
{
    /// <summary>
    /// 包含基本设置的用户控件
    /// </summary>
    /// <remarks></remarks>
    public class BaseUserControl : UserControl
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
            // Reflection is needed because DoubleBuffered is protected on Control. The cached
            // PropertyInfo is what SearchControl reads, so the recursion cannot run before this
            // line.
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

    /// <summary>
    /// 带数据值更改通知的用户控件
    /// </summary>
    public class NoteBaseUserControl : BaseUserControl
    {
        public event OnValueChangedNote OnValueChanged;

        public void ValueChangeNote(string key = "")
        {
            // With no subscribers the event field is null, and this check skips the call. The key
            // is an empty string when the caller passes none.
            if (OnValueChanged != null)
            {
                OnValueChanged(key);
            }
        }

        /// <summary>
        /// 更新表格中数据使用
        /// </summary>
        public virtual void RefreshData()
        {
            
        }
    }
}
