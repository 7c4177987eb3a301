/*
 * Shows the project's basic information as a two-column grid of label and value, reading each
 * value by reflection from the PropertyInfoEntity property named in m_items. SaveToProject writes
 * the edited values back by row index. GetSheetInfo copies the same rows into a sheet table with a
 * header row. Row i of m_table must therefore always stay paired with entry i of m_items.
 */
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Base.BaseSetting;
using Model.ProjectModel;

namespace UI.Project.ExportExcelForGZ
{
    /// <summary>
    /// 工程量立项明细表：列出工程的基本信息供填写，保存回工程并导出为Excel页
    /// </summary>
    public class UserControlBaseInfoList : UserControl
    {
        public static string ITEM_NAME_COLUMN = "项目";
        public static string ITEM_VALUE_COLUMN = "内容";

        /// <summary>
        /// 列出的基本信息：名称与工程属性（PropertyInfoEntity）字段
        /// </summary>
        private static readonly string[,] m_items =
        {
            { "工程名称", "ProjectName" }, { "工程编码", "ProjectCode" }, { "工程类别", "ProjectCategory" },
            { "工程属性", "ProjectAttribute" }, { "电压等级", "VoltageLevel" }, { "工程规模", "ProjectScale" },
            { "建设单位", "ProjectBuildCompany" }, { "设计单位", "ProjectDesignCompany" }, { "施工单位", "ProjectConstuctCompany" },
            { "勘察单位", "ProjectStakeoutCompany" }, { "编制人", "ProjectEditPeople" }, { "编制时间", "ProjectEditTime" },
            { "审核人", "ProjectCheckPeople" }, { "审核时间", "ProjectCheckTime" }
        };

        private ProjectEntity m_project;
        private DataTable m_table = new DataTable();
        private DataGridView m_grid = new DataGridView();

        /// <summary>
        /// 构造函数
        /// </summary>
        public UserControlBaseInfoList(ProjectEntity project)
        {
            m_project = project;
            m_table.Columns.Add(ITEM_NAME_COLUMN, typeof(string)).ReadOnly = true;
            m_table.Columns.Add(ITEM_VALUE_COLUMN, typeof(string));
            PropertyInfoEntity info = project.BaseInfo.ProjectPropertyInfo;
            for (int i = 0; i < m_items.GetLength(0); i++)
            {
                // The second column of m_items must name an existing property exactly as spelled;
                // otherwise GetProperty returns null and this call throws.
                m_table.Rows.Add(m_items[i, 0], GetProperty(m_items[i, 1]).GetValue(info, null));
            }
            m_grid.Dock = DockStyle.Fill;
            // Adding and deleting rows are turned off so the row count stays equal to m_items and
            // the index-based save stays aligned.
            m_grid.AllowUserToAddRows = false;
            m_grid.AllowUserToDeleteRows = false;
            m_grid.RowHeadersVisible = false;
            m_grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            m_grid.DataSource = m_table;
            this.Controls.Add(m_grid);
        }

        private static PropertyInfo GetProperty(string name)
        {
            return typeof(PropertyInfoEntity).GetProperty(name);
        }

        /// <summary>
        /// 将填写的内容保存到工程
        /// </summary>
        public void SaveToProject()
        {
            // Commits a cell that is still in edit mode to m_table; without this, the last value
            // typed would be missed.
            m_grid.EndEdit();
            PropertyInfoEntity info = m_project.BaseInfo.ProjectPropertyInfo;
            for (int i = 0; i < m_items.GetLength(0); i++)
            {
                // SetValue is given a string, so each listed property must accept one or this
                // throws; an empty cell, held as DBNull, is saved as an empty string.
                GetProperty(m_items[i, 1]).SetValue(info, m_table.Rows[i][ITEM_VALUE_COLUMN].ToString(), null);
            }
        }

        /// <summary>
        /// 工程量立项明细表页：首行为列名，其后每项一行
        /// </summary>
        public SheetInfo GetSheetInfo()
        {
            // Clone copies the columns, including their ReadOnly flag, but no rows; the flag is
            // cleared on the copy only, so the grid's table keeps its lock.
            DataTable table = m_table.Clone();
            table.Columns[ITEM_NAME_COLUMN].ReadOnly = false;
            // The column names go in as an ordinary first data row, so 14 items give a sheet table
            // of 15 rows.
            table.Rows.Add(ITEM_NAME_COLUMN, ITEM_VALUE_COLUMN);
            foreach (DataRow row in m_table.Rows)
            {
                table.ImportRow(row);
            }
            return new SheetInfo { sheelName = "工程量立项明细表", source = table };
        }
    }
}
