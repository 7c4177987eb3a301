/*
 * Numeric edit box that refuses any text longer than MaxLength. OnTextChanged puts back the last
 * accepted text and raises m_refused. The Value setter reads that flag to restore the old value
 * after a refused assignment.
 */
using System;

namespace Base.CustomControls
{
    /// <summary>
    /// 数值输入框: 超过最大长度的输入(键入、粘贴或赋值)不被接受, 保留原来的值
    /// </summary>
    public class C1NumericEditExtend : C1.Win.C1Input.C1NumericEdit
    {
        private string m_lastText = string.Empty;
        private bool m_refused = false;

        /// <summary>
        /// 设置可输入的最大长度
        /// </summary>
        /// <param name="iMaxLength"></param>
        public void SetMaxLength(int iMaxLength)
        {
            this.MaxLength = iMaxLength;
        }

        /// <summary>
        /// 值; 显示文字超过最大长度的值不被接受
        /// </summary>
        public new object Value
        {
            get { return base.Value; }
            set
            {
                object oldValue = base.Value;
                m_refused = false;
                base.Value = value;
                // m_refused is raised in OnTextChanged when the assignment produced text longer
                // than MaxLength; e.g. with MaxLength 3, assigning 12345 restores the previous
                // value.
                if (m_refused) base.Value = oldValue;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (this.Text.Length > this.MaxLength)
            {
                m_refused = true;
                // 恢复原来的文字, 由此再次进入本方法并保留原来的值
                this.Text = m_lastText;
                // TextChanged is not passed on for the refused text; it is passed on for the
                // restored text on re-entry.
                return;
            }
            // Only accepted text is remembered, so a refusal always falls back to text within the
            // limit.
            m_lastText = this.Text;
            base.OnTextChanged(e);
        }
    }
}
