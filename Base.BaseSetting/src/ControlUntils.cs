/*
 * Static KeyPress handlers that filter typing in numeric text boxes and combo boxes. Setting
 * e.Handled to true rejects a character, and setting it to false lets the control take it. One
 * handler also accepts a leading minus sign and the clipboard shortcuts, and checks pasted text
 * before allowing it. RegisterGridppReport separately creates the Grid++Report COM object and
 * registers it, showing a warning when that fails.
 */
using System.Windows.Forms;
using System;

namespace Base.BaseSetting
{
    /// <summary>
    /// 操作控制静态类
    /// </summary>
    /// <remarks>控制静态类</remarks>
    public static class ControlUntils
    {
        /// <summary>
        /// 输入为只有数字
        /// </summary>
        /// <param name="sender">事件对象</param>
        /// <param name="e">参数</param>
        /// <remarks></remarks>
        public static void InputOnlyNumber(object sender, KeyPressEventArgs e)
        {
            // tb is null when the sender is not a TextBoxBase. The later casts to TextBox are null
            // for any other control type. The branches that read them then throw
            // NullReferenceException.
            TextBoxBase tb = sender as TextBoxBase;

            //允许Ctrl+x[24] Ctrl+c[3] Ctrl+v[22] Ctrl+z[26] Ctrl+a[1]
            //备注：x = cut, c = copy, v = paste, z = undo, a = select all
            if (e.KeyChar == 24 || e.KeyChar == 3 || e.KeyChar == 26 || e.KeyChar == 1)
            {
                e.Handled = false;
            }
            else if (e.KeyChar == 22)
            {
                // Builds the text as it would read after the paste: the part before the selection,
                // then the clipboard text, then the part after the selection. The paste is allowed
                // only if that whole string passes IsNumeric. Example: text "12", caret after "1",
                // clipboard "5" gives "152".
                if ((tb.Text.Substring(0, tb.SelectionStart) + System.Windows.Forms.Clipboard.GetText()
                    + tb.Text.Substring(tb.SelectionStart + tb.SelectionLength, tb.Text.Length - (tb.SelectionStart + tb.SelectionLength)))
                    .IsNumeric())
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
            else
            {
                // Digits, '.' and backspace (8) pass here; a second '.' is refused just below.
                if (char.IsDigit(e.KeyChar) || e.KeyChar.ToString() == "." || e.KeyChar == 8)
                {
                    //小数点的处理。
                    if (e.KeyChar.ToString() == "." && (sender as TextBox).Text.IndexOf(".") >= 0)             //防止"."在文本框中出现多次。
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        e.Handled = false;
                    }
                }
                else if (e.KeyChar.ToString() == "-")  //正负号的处理。
                {
                    (sender as TextBox).Select(0, 0);       //只允许负号在文本框的最前面输入
                    // The caret has already been moved to the start, so an accepted '-' lands at
                    // the front. It is refused only when the text already begins with '-'; an
                    // empty box accepts it.
                    if (tb.Text.Length > 0)
                    {
                        if (tb.Text.Substring(0, 1) == "-")
                        {
                            e.Handled = true;
                        }
                        else
                        {
                            e.Handled = false;
                        }
                    }
                    else
                    {
                        e.Handled = false;
                    }
                }
                else
                {
                    // Every other character is discarded, including Enter and any control
                    // character not listed above.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// 输入为只有数字
        /// </summary>
        /// <param name="sender">事件对象</param>
        /// <param name="e">参数</param>
        /// <remarks></remarks>
        public static void InputOnlyNumberNoMinus(object sender, KeyPressEventArgs e)
        {
            // Same digit and single '.' rule, without the minus branch. Every other character is
            // discarded, including the clipboard shortcut characters.
            if (!char.IsDigit(e.KeyChar) && e.KeyChar.ToString() != "." && e.KeyChar != 8)
            {
                e.Handled = true;
            }
            else
            {
                //小数点的处理。
                if (e.KeyChar.ToString() == "." && (sender as TextBox).Text.IndexOf(".") >= 0)             //防止"."在文本框中出现多次。
                {
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }
            }
        }

        /// <summary>
        /// 输入为只有数字
        /// </summary>
        /// <param name="sender">事件对象</param>
        /// <param name="e">参数</param>
        /// <remarks></remarks>
        public static void ComboBoxInputOnlyNumberNoMinus(object sender, KeyPressEventArgs e)
        {
            // Same rule as InputOnlyNumberNoMinus, but it reads ComboBox.Text to find an existing
            // '.'.
            if (!char.IsDigit(e.KeyChar) && e.KeyChar.ToString() != "." && e.KeyChar != 8)
            {
                e.Handled = true;
            }
            else
            {
                //小数点的处理。
                if (e.KeyChar.ToString() == "." && (sender as ComboBox).Text.IndexOf(".") >= 0)             //防止"."在文本框中出现多次。
                {
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }
            }
        }
        /// <summary>
        /// 注册Grid++Report报表组件
        /// </summary>
        public static void RegisterGridppReport()
        {
            // Creates the COM object from its class id by late binding and casts it to the interop
            // type.
            grproLib.GridppReport _GridppReport =
                        (grproLib.GridppReport)Activator.CreateInstance(
                        Type.GetTypeFromCLSID(new Guid("13C28AD0-F195-4319-B7D7-A1BDAA329FB8"))
                        );

            bool succ = _GridppReport.Register("YOUR_GRIDPP_REGISTER_KEY");

            // A failed registration does not stop the program. The user only gets a warning that,
            // as the message says, the component will run in trial mode.
            if (!succ)
                MessageBox.Show(
                    "Register Grid++Report Failed, Grid++Report will run in trial mode.",
                    "Register",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning
                    );
        }
    }
}
