/*
 * Shows a batch's sub-projects in an editable grid, one row per project and one string column per
 * configured name, and writes each cell edit back into that project's basic-info dictionary. Rows
 * follow ProjectList order, so a row's position identifies its project.
 */
using System.Data;
using System.Windows.Forms;
using Base.BaseSetting;
using Model.ProjectModel;

namespace ZalsaZa
{
    /// <summary>
    /// 批次工程基本信息：每个分项工程一行，列为批量新建的基本信息列，编辑后写回批次
    /// </summary>
    public class UserControlBatchBaseInfo : UserControl
    {
        private BatchProject m_batchProject;
        private DataTable m_table = new DataTable();

        public UserControlBatchBaseInfo(BatchProject batchProject)
        {
            m_batchProject = batchProject;
            foreach (string name in GlobalVariables.BatchProjectColumnNameList)
            {
                m_table.Columns.Add(name, typeof(string));
            }
            foreach (BatchProjectBaseInfo info in batchProject.ProjectList)
            {
                DataRow row = m_table.NewRow();
                foreach (DataColumn column in m_table.Columns)
                {
                    string value;
                    // A key missing from the project's dictionary leaves that cell null.
                    if (info.WeaveBaseInfo.WeaveBasicInfoDict.TryGetValue(column.ColumnName, out value)) row[column] = value;
                }
                m_table.Rows.Add(row);
            }
            m_table.AcceptChanges();
            // Attached only after the rows are filled, so loading neither writes values back nor
            // sets IsEdit.
            m_table.ColumnChanged += new DataColumnChangeEventHandler(m_table_ColumnChanged);
            DataGridView grid = new DataGridView();
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = grid.AllowUserToDeleteRows = false;
            grid.DataSource = m_table;
            Controls.Add(grid);
        }

        private void m_table_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // Rows cannot be added or deleted, so the row index stays equal to the project's index
            // in ProjectList; a row outside the table gives -1 and is ignored.
            int index = m_table.Rows.IndexOf(e.Row);
            if (index < 0) return;
            // A cleared cell arrives as DBNull rather than a string and is stored as an empty
            // string.
            m_batchProject.ProjectList[index].WeaveBaseInfo.WeaveBasicInfoDict[e.Column.ColumnName] = e.ProposedValue as string ?? string.Empty;
            m_batchProject.IsEdit = true;
        }
    }
}
