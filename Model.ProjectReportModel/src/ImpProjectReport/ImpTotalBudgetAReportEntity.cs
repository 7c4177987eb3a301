/*
 * Builds the total budget table of a renovation project. The total fee tree is flattened into a
 * list, and each fee becomes one row with its build, install, removal, equipment purchase, other
 * and total amounts. Column names are declared once in SetDataTableColumns, and the row-filling
 * loop must use exactly the same keys.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model.FeeTableModel;
using Model.ProjectModel;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// 技改工程总预算表：总费用表每项一行，分建筑、安装、拆除、设备购置、其他费用
    /// </summary>
    class ImpTotalBudgetAReportEntity : ProjectReportBaseEntity
    {
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            ReportDataTable = new DataTable(this.Code);
            SetDataTableColumns();

            List<TotalFeeEntity> feeList = new List<TotalFeeEntity>();
            // A missing project, total fee table or root fee leaves feeList empty, giving a table
            // with columns and no rows.
            if (projectEntity != null && projectEntity.TotalFeeTable != null && projectEntity.TotalFeeTable.FeeEntity != null)
            {
                // GetEnumerator fills feeList through ref, starting from the root fee's Children
                // collection.
                projectEntity.TotalFeeTable.FeeEntity.GetEnumerator(ref feeList, projectEntity.TotalFeeTable.FeeEntity.Children);
            }
            foreach (TotalFeeEntity fee in feeList)
            {
                DataRow row = ReportDataTable.NewRow();
                row["CODE"] = fee.OrderId;
                row["FUND_NAME"] = fee.Name;
                row["BUILD_FUND"] = fee.BuildProjectFee;
                row["INSTALL_FUND"] = fee.InstallProjectFee;
                row["BACKOUT_FUND"] = fee.BackOutFee;
                row["EQUIPMENT_FUND"] = fee.EquipmentBuyFee;
                row["OTHER_FUND"] = fee.OtherFee;
                row["TOTAL_FUND"] = fee.TotalPrice;
                // UNITS_INVEST holds the fee's StaticPercent value.
                row["UNITS_INVEST"] = fee.StaticPercent;
                ReportDataTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Protected so subclasses can reuse the same column layout; any new column added here also
        /// needs a matching assignment in the row loop.
        /// </summary>
        protected void SetDataTableColumns()
        {
            Type stringType = typeof(string);
            Type decimalType = typeof(decimal);
            AddColumn("CODE", stringType);
            AddColumn("FUND_NAME", stringType);
            AddColumn("BUILD_FUND", decimalType);
            AddColumn("INSTALL_FUND", decimalType);
            AddColumn("BACKOUT_FUND", decimalType);
            AddColumn("EQUIPMENT_FUND", decimalType);
            AddColumn("OTHER_FUND", decimalType);
            AddColumn("TOTAL_FUND", decimalType);
            AddColumn("UNITS_INVEST", decimalType);
        }
    }
}
