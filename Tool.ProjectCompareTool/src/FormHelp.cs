/*
 * Shows a fixed, read-only help text explaining how to choose the two projects or folders, what
 * each comparison tab lists and what the red and green highlights mean.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Tool.ProjectCompareTool
{
    /// <summary>
    /// 工程比较帮助
    /// </summary>
    public class FormHelp : Base.BaseSetting.BaseC1From
    {
        public FormHelp()
        {
            this.Text = "帮助";
            this.ClientSize = new Size(420, 200);
            this.MaximizeBox = this.MinimizeBox = false;
            TextBox textBoxHelp = new TextBox();
            textBoxHelp.Multiline = true;
            textBoxHelp.ReadOnly = true;
            textBoxHelp.Dock = DockStyle.Fill;
            // Lines are joined with \r\n because a multiline TextBox needs that pair to break
            // lines.
            textBoxHelp.Text = "1、选择左右两个工程文件（或两个文件夹），也可以把文件拖到路径框中；\r\n" +
                "2、工程比较按页签（基本信息、标准设计、取费汇总、其他费用、总算表）列出左右两边的差异；\r\n" +
                "3、差异单元格标红色，只在一边存在的行标绿色，行无修改则不标颜色；\r\n" +
                "4、文件夹比较列出两边的工程文件，双击两边都有的工程打开工程比较。";
            this.Controls.Add(textBoxHelp);
        }
    }
}
