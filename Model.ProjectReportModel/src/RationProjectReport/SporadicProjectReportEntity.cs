/*
 * Flattens the project's sporadic fee items into a report table. BuildReportDataTable defines nine
 * columns, then LoadData writes each top-level item and, recursively, its children. Rows therefore
 * appear in pre-order, with every item directly above its descendants. When the project has no
 * sporadic item table, the table keeps its columns and has no rows.
 */
using System;
using System.Collections.Generic;
using Model.ProjectModel;
using System.Data;
using Model.FeeTableModel;
using Base.BaseData;

namespace Model.ProjectReportModel.RationProjectReport
{
    /// <summary>
    /// 其他费用汇总表
    /// </summary>
    class SporadicProjectReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// 构建报表数据表
        /// </summary>
        /// <param name="projectEntity"></param>
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            // This table is created without a name, unlike the tables built from Code.
            ReportDataTable = new DataTable();
            SetDataTableColumns();

            if (null == projectEntity.SporadicItemTable)
            {
                return;
            }

            List<SporadicItemEntity> list = (List<SporadicItemEntity>)projectEntity.SporadicItemTable.FeeEntity.Children;
            foreach (SporadicItemEntity entity in list)
            {
                LoadData(entity);
            }
        }

        /// <summary>
        /// 设置数据表的列名称
        /// </summary>
        protected void SetDataTableColumns()
        {
            string strValue = string.Empty;
            Type stringType = strValue.GetType();

            decimal decValue = 0;
            Type decType = decValue.GetType();

            this.AddColumn("Number", stringType);
            this.AddColumn("Code", stringType);
            this.AddColumn("Name", stringType);
            this.AddColumn("Unit", stringType);
            this.AddColumn("Amount", decType);
            this.AddColumn("UnitPrice", decType);
            this.AddColumn("Tax", decType);
            this.AddColumn("TotalPrice", decType);
            this.AddColumn("Comment", stringType);
        }

        /// <summary>
        /// Writes the given item's row first, so a parent always precedes its children in the
        /// table.
        /// </summary>
        private void LoadData(SporadicItemEntity entity)
        {
            DataRow row = ReportDataTable.NewRow();
            row["Number"] = entity.OrderID;
            row["Code"] = entity.Code;
            row["Name"] = entity.Name;
            row["Unit"] = entity.Unit;
            row["Amount"] = entity.Amount;
            row["UnitPrice"] = entity.UnitPrice;
            row["Tax"] = entity.Tax;
            row["TotalPrice"] = entity.TotalPrice;
            row["Comment"] = entity.Remark;

            ReportDataTable.Rows.Add(row);

            // Recurses into each child after the parent row is added; an item whose Children list
            // is empty ends that branch.
            foreach (SporadicItemEntity it in (List<SporadicItemEntity>)entity.Children)
            {
                LoadData(it);
            }
        }
    }
}
