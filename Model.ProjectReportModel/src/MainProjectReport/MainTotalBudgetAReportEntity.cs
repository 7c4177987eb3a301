/*
 * Builds a seven-column budget table from the project's total fee tree. The tree is first
 * flattened into a list, then SetDataTableDataRows writes one row per fee in list order. A missing
 * project, fee table or root fee leaves a table with columns but no rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Base.BaseData;
using Model.FeeTableModel;
using Model.ProjectModel;

namespace Model.ProjectReportModel.MainProjectReport
{
    /// <summary>
    /// 主变扩建工程预算费用（甲供材料）
    /// </summary>
    class MainTotalBudgetAReportEntity : ProjectReportBaseEntity
    {
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            ReportDataTable = new DataTable(this.Code);
            SetDataTableColumns();

            List<TotalFeeEntity> feeList = new List<TotalFeeEntity>();
            if (projectEntity != null && projectEntity.TotalFeeTable != null && projectEntity.TotalFeeTable.FeeEntity != null)
            {
                // GetEnumerator fills feeList through ref and is handed the root's Children, so
                // the row order is whatever order it appends in.
                projectEntity.TotalFeeTable.FeeEntity.GetEnumerator(ref feeList, projectEntity.TotalFeeTable.FeeEntity.Children);
            }
            SetDataTableDataRows(feeList);
        }

        protected void SetDataTableDataRows(List<TotalFeeEntity> list)
        {
            foreach (TotalFeeEntity fee in list)
            {
                DataRow row = base.ReportDataTable.NewRow();
                row["CODE"] = fee.OrderId;
                row["FUND_NAME"] = fee.Name;
                row["MAIN_FUND"] = fee.MainProjectFee;
                row["EQUIPMENT_FUND"] = fee.EquipmentBuyFee;
                row["OTHER_FUND"] = fee.OtherFee;
                row["TOTAL_FUND"] = fee.TotalPrice;
                // StaticPercent is written to the UNITS_INVEST column. Each column name used here
                // must match one added in SetDataTableColumns, or the DataRow indexer throws.
                row["UNITS_INVEST"] = fee.StaticPercent;
                base.ReportDataTable.Rows.Add(row);
            }
        }

        protected void SetDataTableColumns()
        {
            Type stringType = string.Empty.GetType();
            decimal value = 0;
            Type decimalType = value.GetType();
            base.AddColumn("CODE", stringType);
            base.AddColumn("FUND_NAME", stringType);
            base.AddColumn("MAIN_FUND", decimalType);
            base.AddColumn("EQUIPMENT_FUND", decimalType);
            base.AddColumn("OTHER_FUND", decimalType);
            base.AddColumn("TOTAL_FUND", decimalType);
            base.AddColumn("UNITS_INVEST", decimalType);
        }
    }
}
