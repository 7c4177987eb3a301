/*
 * Shows the main materials and equipment returned by GetMaterialEquipmentInfo for a batch in a
 * read-only grid that fills the control.
 */
using System.Windows.Forms;
using Model.ProjectModel;

namespace ZalsaZa
{
    /// <summary>
    /// 批次工程物资汇总：各分项工程的主材、设备
    /// </summary>
    public class UserControlBatchMaterial : UserControl
    {
        private DataGridView m_grid;

        public UserControlBatchMaterial(BatchProject batchProject)
        {
            m_grid = new DataGridView();
            m_grid.Dock = DockStyle.Fill;
            m_grid.ReadOnly = true;
            m_grid.AllowUserToAddRows = false;
            m_grid.DataSource = batchProject.GetMaterialEquipmentInfo();
            Controls.Add(m_grid);
        }

        /// <summary>
        /// 保存批次前结束表格中的编辑
        /// </summary>
        public void Save()
        {
            // Commits any cell still in edit mode to the bound data source before the batch is
            // saved.
            m_grid.EndEdit();
        }
    }
}
