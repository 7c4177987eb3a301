/*
 * Dialog that shows an import help page as plain text above a file path box, with Browse, OK and
 * Cancel buttons. C1HelperButton.ReadHelpText supplies the help text, so a missing page leaves
 * that area empty. Browse opens an OpenFileDialog using the filter and start folder passed to the
 * constructor, and it writes the chosen path into the box. After ShowDialog returns OK, the caller
 * reads the path with GetFileName.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Base.CustomControls
{
    /// <summary>
    /// 带说明的打开文件对话框: 上方显示导入说明(帮助页面), 下方选择文件
    /// </summary>
    public class FormFileOpen : Form
    {
        private TextBox m_textBoxFile = new TextBox();
        private string m_filter;
        private string m_initialDirectory;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="helpPath">说明页面的路径</param>
        /// <param name="filter">文件过滤条件</param>
        /// <param name="initialDirectory">初始目录</param>
        public FormFileOpen(string helpPath, string filter, string initialDirectory)
        {
            m_filter = filter;
            m_initialDirectory = initialDirectory;
            this.Text = "打开文件";
            this.ClientSize = new Size(560, 400);
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.Font = new Font("宋体", 9F);

            // Added before the bottom panel, so the panel sits lower in the z-order and docks
            // first, and the help fills only the space above it.
            RichTextBox help = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true, BackColor = Color.White, Text = C1HelperButton.ReadHelpText(helpPath) };
            Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = 64 };
            Label label = new Label { Text = "文件:", Location = new Point(8, 12), AutoSize = true };
            m_textBoxFile.SetBounds(48, 8, 420, 21);
            // Anchored left and right, the box widens with the form while Browse stays at the
            // right edge.
            m_textBoxFile.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            Button browse = new Button { Text = "浏览...", Anchor = AnchorStyles.Right | AnchorStyles.Top };
            browse.SetBounds(476, 7, 75, 23);
            browse.Click += new EventHandler(buttonBrowse_Click);
            // Clicking closes the modal dialog with OK; the path is taken as typed, and an empty
            // box yields an empty name.
            C1ButtonExtendOK ok = new C1ButtonExtendOK { Text = "确定", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            ok.SetBounds(396, 36, 75, 23);
            C1ButtonExtendCancel cancel = new C1ButtonExtendCancel { Text = "取消", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            cancel.SetBounds(476, 36, 75, 23);
            bottom.Controls.AddRange(new Control[] { label, m_textBoxFile, browse, ok, cancel });
            this.Controls.Add(help);
            this.Controls.Add(bottom);
            // Enter and Esc act as OK and Cancel.
            this.AcceptButton = ok;
            this.CancelButton = cancel;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = m_filter;
                dialog.InitialDirectory = m_initialDirectory;
                // Passing this as owner keeps the file dialog modal to this form; cancelling it
                // leaves the box unchanged.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    m_textBoxFile.Text = dialog.FileName;
                }
            }
        }

        /// <summary>
        /// 选择的文件; 未选择时为空串
        /// </summary>
        /// <returns></returns>
        public string GetFileName()
        {
            // Trimmed, so a path of only spaces gives an empty string.
            return m_textBoxFile.Text.Trim();
        }
    }
}
