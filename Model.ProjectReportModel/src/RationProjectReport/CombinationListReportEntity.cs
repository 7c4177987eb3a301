/*
 * Lists the project's combinations with a nonzero amount, one row each, followed by a 合计 row.
 * GetCombinationList is the single source for both BuildReportDataTable and IsEmpty, so the report
 * counts as empty exactly when no combination has a nonzero amount.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model.ProjectModel;

namespace Model.ProjectReportModel.RationProjectReport
{
    /// <summary>
    /// 组合件清单：工程中数量不为0的组合件每个一行，末行为合计
    /// </summary>
    public class CombinationListReportEntity : ProjectReportBaseEntity
    {
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            ReportDataTable = new DataTable(Code);
            SetDataTableColumns();
            decimal totalPrice = 0;
            foreach (CombinationEntity entity in GetCombinationList(projectEntity))
            {
                DataRow row = ReportDataTable.NewRow();
                row["Code"] = entity.Code;
                row["Name"] = entity.Name;
                row["Unit"] = entity.Unit;
                row["Amount"] = entity.Amount;
                row["UnitPrice"] = entity.UnitPrice;
                row["TotalPrice"] = entity.TotalPrice;
                // The running sum uses the same TotalPrice written to each row, so rows priced 20
                // and 30 give a 合计 of 50.
                totalPrice += entity.TotalPrice;
                ReportDataTable.Rows.Add(row);
            }
            // The total row is always added, so an empty list still yields a single 合计 row with a
            // total of 0.
            DataRow totalRow = ReportDataTable.NewRow();
            totalRow["Name"] = "合计";
            totalRow["TotalPrice"] = totalPrice;
            ReportDataTable.Rows.Add(totalRow);
        }

        public override bool IsEmpty(ProjectEntity projectEntity)
        {
            return GetCombinationList(projectEntity).Count == 0;
        }

        private List<CombinationEntity> GetCombinationList(ProjectEntity projectEntity)
        {
            // Zero-amount combinations are dropped; the others keep the order in which
            // GetAllCombination returns them.
            return projectEntity.GetAllCombination().FindAll(p => p.Amount != 0);
        }

        protected void SetDataTableColumns()
        {
            Type stringType = typeof(string);
            Type decimalType = typeof(decimal);
            AddColumn("Code", stringType);
            AddColumn("Name", stringType);
            AddColumn("Unit", stringType);
            AddColumn("Amount", decimalType);
            AddColumn("UnitPrice", decimalType);
            AddColumn("TotalPrice", decimalType);
        }
    }
}
