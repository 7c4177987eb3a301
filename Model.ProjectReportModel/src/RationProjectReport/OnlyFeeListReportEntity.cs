/*
 * Lists each standalone fee of the project that has a nonzero amount, one row per fee, followed by
 * a 小计 row summing their total fees. For a rush-repair project, only fees with an empty OrderID
 * are listed.
 */
using System;
using System.Data;
using Model.ProjectModel;
using System.Collections.Generic;
using Model.FeeTableModel;
using Model.CommonModel;

namespace Model.ProjectReportModel.RationProjectReport
{
    /// <summary>
    /// 仅费用清单
    /// </summary>
    public class OnlyFeeListReportEntity : ProjectReportBaseEntity
    {
        private decimal m_totalPrice = 0;

        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            // Reset because the field outlives a single build; without this reset, a second build
            // would start from the previous sum.
            m_totalPrice = 0;
            ReportDataTable = new DataTable(Code);
            SetDataTableColumns();
            List<SingleFeeEntity> singleFeeList = projectEntity.GetAllSingleFee().FindAll(p => p.Amount != 0);
            if (projectEntity.IsRushRepair())
            {
                singleFeeList = singleFeeList.FindAll(p => p.OrderID == "");
            }
            LoadDataTableDataRows(singleFeeList);
        }

        private void LoadDataTableDataRows(List<SingleFeeEntity> singleFeeList)
        {
            DataRow newRow;
            foreach (SingleFeeEntity entity in singleFeeList)
            {
                newRow = ReportDataTable.NewRow();
                newRow["Code"] = entity.Code;
                newRow["Name"] = entity.Name;
                newRow["Unit"] = entity.Unit;
                newRow["Amount"] = entity.Amount;
                newRow["UnitPrice"] = entity.SingleFee;
                // TotalPrice takes TotalSingleFee as stored on the entity, rather than recomputing
                // unit price × amount.
                newRow["TotalPrice"] = entity.TotalSingleFee;
                m_totalPrice += entity.TotalSingleFee;
                ReportDataTable.Rows.Add(newRow);
            }
            // The 小计 row is written even when the list is empty, and then shows 0.
            DataRow subTotalRow = ReportDataTable.NewRow();
            subTotalRow["Name"] = "小计";
            subTotalRow["TotalPrice"] = m_totalPrice;
            ReportDataTable.Rows.Add(subTotalRow);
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
