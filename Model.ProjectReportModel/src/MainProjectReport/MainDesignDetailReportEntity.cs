/*
 * Lays out the design-fee detail table for the main electric-power and telecom item from the
 * project's DesignFee4ImpMain data. Rows follow a fixed order: each fee amount, a 小计 of the
 * billing amount, the base design fee with its formula, each coefficient with its rate, a 系数小计
 * holding the overall rate, and a final 设计费合计 row that repeats the rate and base price beside the
 * total.
 */
using System;
using System.Data;
using Model.ProjectModel;
using Model.FeeTableModel;
using static Base.BaseData.DefineEnum;
namespace Model.ProjectReportModel.MainProjectReport
{
    /// <summary>
    /// 电力电信主项设计单位取费表--详细报表
    /// </summary>
    class MainDesignDetailReportEntity : ProjectReportBaseEntity
    {
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            ReportDataTable = new DataTable();
            SetDataTableColumns();
            // Columns are added before rows, because every row writer assigns values by column
            // name.
            SetDataTableDataRows(projectEntity.DesignFee4ImpMain);
        }

        protected void SetDataTableColumns()
        {
            Type stringType = typeof(string);
            Type decimalType = typeof(decimal);
            AddColumn("CODE", stringType);
            AddColumn("NAME", stringType);
            AddColumn("ADJUST", stringType);
            // ADJUST and BASE_PRICE are string columns, so they hold formulas, rates and the base
            // price as text rather than as numbers.
            AddColumn("BASE_PRICE", stringType);
            AddColumn("TOTAL_PRICE", decimalType);
            AddColumn("COMMENTS", stringType);
        }

        protected void SetDataTableDataRows(DesignFeeEntity4ImpMain designFee)
        {
            DataRow newRow;
            foreach (FeeAmountEntity amount in designFee.FeeAmountEntityList)
            {
                newRow = ReportDataTable.NewRow();
                newRow["CODE"] = amount.Code;
                newRow["NAME"] = amount.Name;
                // For fee amounts, ADJUST shows the base-price formula rather than a number.
                newRow["ADJUST"] = amount.BasePriceFormula;
                newRow["TOTAL_PRICE"] = amount.TotalPrice;
                newRow["COMMENTS"] = amount.Description;
                ReportDataTable.Rows.Add(newRow);
            }

            newRow = ReportDataTable.NewRow();
            newRow["NAME"] = "小计";
            newRow["TOTAL_PRICE"] = designFee.BillingAmount;
            ReportDataTable.Rows.Add(newRow);

            newRow = ReportDataTable.NewRow();
            newRow["NAME"] = "设计费基价";
            newRow["TOTAL_PRICE"] = designFee.BasePrice;
            newRow["COMMENTS"] = designFee.Fomula;
            ReportDataTable.Rows.Add(newRow);

            foreach (CoefficientEntity entity in designFee.CoefficientEntityList)
            {
                newRow = ReportDataTable.NewRow();
                newRow["CODE"] = entity.Code;
                newRow["NAME"] = entity.Name;
                // Coefficient rows carry no TOTAL_PRICE; the rate goes in ADJUST and the
                // coefficient type goes in COMMENTS.
                newRow["ADJUST"] = entity.Rate;
                newRow["COMMENTS"] = entity.ModulusType;
                ReportDataTable.Rows.Add(newRow);
            }

            newRow = ReportDataTable.NewRow();
            newRow["NAME"] = "系数小计";
            newRow["TOTAL_PRICE"] = designFee.Rate;
            ReportDataTable.Rows.Add(newRow);

            newRow = ReportDataTable.NewRow();
            newRow["NAME"] = "设计费合计";
            newRow["ADJUST"] = designFee.Rate;
            newRow["BASE_PRICE"] = designFee.BasePrice;
            newRow["TOTAL_PRICE"] = designFee.TotalPrice;
            ReportDataTable.Rows.Add(newRow);
        }
    }
}
