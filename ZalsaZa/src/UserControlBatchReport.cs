/*
 * Builds a read-only fee summary of a batch: each sub-project is recalculated and its values, read
 * by name from its basic-info dictionary, become one row. The summary is built once on
 * construction and again on every button click, each time binding the grid to a fresh table.
 */
using System.Data;
using System.Windows.Forms;
using Model.ProjectModel;

namespace ZalsaZa
{
    /// <summary>
    /// 批次工程文件输出：计算各分项工程并列出其费用汇总
    /// </summary>
    public class UserControlBatchReport : UserControl
    {
        /// <summary>
        /// Each name is both a column header and a dictionary key; a name missing from a project's
        /// dictionary leaves that cell empty.
        /// </summary>
        private static readonly string[] FEE_NAMES = { "工程名称", "工程编号", "建筑工程费", "安装工程费", "设备购置费", "编制年价差", "其他费用", "建贷利息", "静态投资", "动态投资" };
        private BatchProject m_batchProject;
        private DataGridView m_grid;

        public UserControlBatchReport(BatchProject batchProject)
        {
            m_batchProject = batchProject;
            Button buttonCalculate = new Button();
            buttonCalculate.Text = "计算汇总";
            buttonCalculate.Dock = DockStyle.Top;
            buttonCalculate.Click += delegate { Calculate(); };
            m_grid = new DataGridView();
            m_grid.Dock = DockStyle.Fill;
            m_grid.ReadOnly = true;
            m_grid.AllowUserToAddRows = false;
            Controls.Add(m_grid);
            // The button is added last so it is docked first at the top, and the grid fills the
            // space that remains.
            Controls.Add(buttonCalculate);
            Calculate();
        }

        private void Calculate()
        {
            DataTable table = new DataTable();
            foreach (string name in FEE_NAMES) table.Columns.Add(name, typeof(string));
            foreach (BatchProjectBaseInfo info in m_batchProject.ProjectList)
            {
                // Recalculating before the values are read makes each row show freshly computed
                // fees.
                info.CalculateProject();
                DataRow row = table.NewRow();
                foreach (string name in FEE_NAMES)
                {
                    string value;
                    if (info.WeaveBaseInfo.WeaveBasicInfoDict.TryGetValue(name, out value)) row[name] = value;
                }
                table.Rows.Add(row);
            }
            m_grid.DataSource = table;
        }
    }
}
