/*
 * Builds the special-fee report as a DataTable. BuildReportDataTable creates a fresh table and
 * declares seven columns. If the project has a special fee table, LoadData then writes one row per
 * child of its fee entity, followed by a total row. The columns must exist before LoadData runs,
 * because every cell is set by column name.
 */
using System;
using System.Data;

using Base.BaseData;

using Model.FeeTableModel;
using Model.ProjectModel;

namespace Model.ProjectReportModel.RationProjectReport
{
    /// <summary>
    /// 特殊费用
    /// </summary>
    internal class SpecialProjectReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// 构建报表DataTable
        /// </summary>
        /// <param name="projectEntity"></param>
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            // A new table on each call means rows from an earlier build never carry over.
            ReportDataTable = new DataTable();
            SetDataTableColumns();
            // Without a special fee table, the report keeps its columns but has no rows.
            if (projectEntity.SpecialFeeTable == null)
                return;
            LoadData(projectEntity.SpecialFeeTable.FeeEntity);
        }
        /// <summary>
        /// 重置datatable的列类型
        /// </summary>
        protected void SetDataTableColumns()
        {
            Type stringType = string.Empty.GetType();
            Type decimalType = ((decimal)0).GetType();
            AddColumn("Number", stringType);
            AddColumn("Name", stringType);
            AddColumn("Unit", stringType);
            AddColumn("Amount", decimalType);
            AddColumn("UnitPrice", decimalType);
            AddColumn("TotalPrice", decimalType);
            AddColumn("Comment", stringType);
        }
        /// <summary>
        /// 填充数据
        /// </summary>
        /// <param name="entity"></param>
        private void LoadData(SpecialFeeEntity entity)
        {
            // With no children even the total row is skipped, so an empty fee entity gives a table
            // with columns and zero rows.
            if (entity.Children.Count == 0)
                return;
            foreach (var current in entity.Children)
            {
                // Child order is kept: each child becomes one row in the order the Children
                // collection yields them.
                DataRow row = ReportDataTable.NewRow();
                row["Number"] = current.OrderID;
                row["Name"] = current.Name;
                row["Unit"] = current.Unit;
                row["Amount"] = current.Amount;
                row["UnitPrice"] = current.UnitPrice;
                row["TotalPrice"] = current.TotalPrice;
                row["Comment"] = current.Remark;
                ReportDataTable.Rows.Add(row);
            }
            {
                // The total row fills only Name and TotalPrice, and its other cells stay DBNull.
                // Its TotalPrice is taken from the entity itself and is not summed from the child
                // rows above. If the children show 100 and 50, the row shows whatever
                // entity.TotalPrice holds.
                DataRow totalRow = ReportDataTable.NewRow();
                totalRow["Name"] = "合计";
                totalRow["TotalPrice"] = entity.TotalPrice;
                ReportDataTable.Rows.Add(totalRow);
            }
        }
    }
}
