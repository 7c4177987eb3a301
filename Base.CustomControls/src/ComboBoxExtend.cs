using System.Windows.Forms;

namespace Base.CustomControls
{
    /// <summary>
    /// 下拉框
    /// </summary>
    public class ComboBoxExtend : ComboBox
    {
        /// <summary>
        /// 设置可输入的最大长度
        /// </summary>
        /// <param name="iMaxLength"></param>
        public void SetMaxLength(int iMaxLength)
        {
            this.MaxLength = iMaxLength;
        }
    }
}
