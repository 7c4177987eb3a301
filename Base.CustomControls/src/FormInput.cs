/*
 * Single-line input dialog. With the first constructor, OK can check that the trimmed text is not
 * empty and contains no characters forbidden in file names; on failure it shows a message and
 * stays open. The second constructor masks the text with a password character and never checks.
 * GetText trims the text only when checking is on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseSetting;

namespace Base.CustomControls
{
    /// <summary>
    /// 输入一行文字的对话框; 确定返回OK, 取消或关闭返回Cancel
    /// </summary>
    public class FormInput : BaseC1From
    {
        /// <summary>
        /// 名称中不允许的字符(文件名的限制)
        /// </summary>
        private const string INVALID_NAME_CHARS = "\\/:*?\"<>|";

        private TextBox m_textBox = new TextBox();
        private bool m_checkName = false;

        /// <summary>
        /// 输入名称, 确定时检查名称不为空且可作文件名
        /// </summary>
        /// <param name="caption">标题</param>
        /// <param name="prompt">提示</param>
        /// <param name="text">初始文字</param>
        /// <param name="checkName">是否检查名称</param>
        public FormInput(string caption, string prompt, string text, bool checkName)
        {
            m_checkName = checkName;
            InitializeComponent(caption, prompt, text);
        }

        /// <summary>
        /// 输入密码等隐藏文字
        /// </summary>
        /// <param name="caption">标题</param>
        /// <param name="prompt">提示</param>
        /// <param name="text">初始文字</param>
        /// <param name="passwordChar">显示的替代字符</param>
        public FormInput(string caption, string prompt, string text, char passwordChar)
        {
            InitializeComponent(caption, prompt, text);
            m_textBox.PasswordChar = passwordChar;
        }

        /// <summary>
        /// OK has no DialogResult of its own, so Enter or a click goes through buttonOk_Click and
        /// closes only after the check passes; Cancel closes directly.
        /// </summary>
        private void InitializeComponent(string caption, string prompt, string text)
        {
            this.Text = caption;
            this.Font = new Font("宋体", 9F);
            this.ClientSize = new Size(340, 110);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MaximizeBox = this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            Label label = new Label { Text = prompt, Location = new Point(12, 10), Size = new Size(316, 28) };
            m_textBox.SetBounds(12, 42, 316, 21);
            m_textBox.Text = text;
            C1ButtonExtendOK ok = new C1ButtonExtendOK { Name = "buttonOk", Text = "确定" };
            ok.SetBounds(172, 76, 75, 23);
            ok.Click += new EventHandler(buttonOk_Click);
            C1ButtonExtendCancel cancel = new C1ButtonExtendCancel { Name = "buttonCancel", Text = "取消", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(253, 76, 75, 23);
            this.Controls.AddRange(new Control[] { label, m_textBox, ok, cancel });
            this.AcceptButton = ok;
            this.CancelButton = cancel;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (m_checkName)
            {
                string name = m_textBox.Text.Trim();
                if (name.Length == 0)
                {
                    PopMessage.PopupMessage("名称不能为空！");
                    return;
                }
                // E.g. "a/b" is refused because of the slash.
                if (name.IndexOfAny(INVALID_NAME_CHARS.ToCharArray()) >= 0)
                {
                    PopMessage.PopupMessage("名称不能包含下列字符：" + INVALID_NAME_CHARS);
                    return;
                }
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 输入的文字
        /// </summary>
        /// <returns></returns>
        public string GetText()
        {
            // With checking on, the result matches what was validated, e.g. "  abc " gives "abc";
            // otherwise surrounding spaces are kept.
            return m_checkName ? m_textBox.Text.Trim() : m_textBox.Text;
        }
    }
}
