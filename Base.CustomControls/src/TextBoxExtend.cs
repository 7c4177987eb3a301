/*
 * Limits a text box to a byte count in which each char above 0xFF counts as two and every other
 * char as one. After each change it trims the text back under the limit.
 */
using System;
using System.Windows.Forms;

namespace Base.CustomControls
{
    /// <summary>
    /// 按字节限制长度的文本框(汉字等非ASCII字符按两个字节计)
    /// </summary>
    public class TextBoxExtend : TextBox
    {
        /// <summary>
        /// 最大字节数, 0为不限制
        /// </summary>
        public int MaxByteLength { get; set; }

        private static int ByteLength(string text)
        {
            int count = 0;
            foreach (char c in text) count += c > 0xFF ? 2 : 1;
            return count;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (MaxByteLength > 0 && ByteLength(this.Text) > MaxByteLength)
            {
                // 截去超出的部分, 光标保持在原处
                int start = Math.Min(this.SelectionStart, this.Text.Length);
                string text = this.Text;
                while (ByteLength(text) > MaxByteLength)
                {
                    // Chars are removed just before the caret, which moves left; when the caret is
                    // at 0 they are removed from the end. Example: limit 4, text "ab中c" (5 bytes),
                    // caret 3: 中 goes, giving "abc" with the caret at 2.
                    int cut = start > 0 ? start - 1 : text.Length - 1;
                    text = text.Remove(cut, 1);
                    if (start > 0) start--;
                }
                // Setting Text raises OnTextChanged again; that call is within the limit and
                // reaches base, so the return below keeps the over-limit text from ever being
                // reported.
                this.Text = text;
                this.SelectionStart = start;
                return;
            }
            base.OnTextChanged(e);
        }
    }
}
