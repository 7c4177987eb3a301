/*
 * Aggregates labor, material and machine rows from ProjectLSM by code, name, unit and price. Each
 * distinct combination becomes one row with its summed amount and amount × price, and a final "合计"
 * row holds the sum of those totals. The totalPriceAll field is reset and accumulated by
 * SetDataTableLsmDataRows and then read by BuildReportDataTable, so the data rows must be loaded
 * before the total row is added.
 */
using Base.BaseSetting;
using Business.StatisticProject;
using System;
using System.Data;
using System.Linq;

namespace Model.ProjectReportModel.StatisticReport
{
    /// <summary>
    /// 人材机汇总报表
    /// </summary>
    public class SumLSMGatherReportEntity : StatisticReportEntity
    {
        /// <summary>
        /// Running sum of the TotalPrice cells; it is valid only after SetDataTableLsmDataRows has
        /// run.
        /// </summary>
        private decimal totalPriceAll = 0;

        #region 重写基类方法

        public override void BuildReportDataTable(CollectBaseData collectBaseData)
        {
            ReportDataTable = new DataTable(Code);
            SetDataTableColumns();
            DataTable dtLSM = collectBaseData.ProjectLSM;
            SetDataTableLsmDataRows(dtLSM);

            DataRow dataRow = ReportDataTable.NewRow();
            dataRow["Name"] = "合计";
            dataRow["TotalPrice"] = totalPriceAll;
            ReportDataTable.Rows.Add(dataRow);
        }

        #endregion

        #region 构建报表数据集列

        protected void SetDataTableColumns()
        {
            Type stringType = string.Empty.GetType();
            Type decimalType = 0.00M.GetType();
            AddColumn("Code", stringType);
            AddColumn("Name", stringType);
            AddColumn("Unit", stringType);
            AddColumn("Amount", decimalType);
            AddColumn("MarketPrice", decimalType);
            AddColumn("TotalPrice", decimalType);
        }

        protected void SetDataTableLsmDataRows(DataTable dtLSM)
        {
            // The reset keeps a second build from adding to the previous total.
            totalPriceAll = 0;
            // Price is part of the group key, so the same item at two prices gives two rows.
            // Field<decimal> requires PRICE to be a non-null decimal, otherwise it throws
            // InvalidCastException.
            var listGather = from lsm in dtLSM.AsEnumerable()
                             where lsm["AMOUNT"].ToString().ToDecimal() != 0//工料机汇总表中系数为0的记录不显示
                             orderby lsm.Field<string>("ITEM_CODE"), lsm.Field<string>("ITEM_NAME"), lsm.Field<string>("UNIT"), lsm.Field<decimal>("PRICE")
                             group lsm by new
                             {
                                 ItemCode = lsm.Field<string>("ITEM_CODE"),
                                 ItemName = lsm.Field<string>("ITEM_NAME"),
                                 ItemUnit = lsm.Field<string>("UNIT"),
                                 ItemPrice = lsm.Field<decimal>("PRICE")
                             };
            DataRow dataRow;
            foreach (var gather in listGather)
            {
                dataRow = ReportDataTable.NewRow();
                dataRow["Code"] = gather.Key.ItemCode;
                dataRow["Name"] = gather.Key.ItemName;
                dataRow["Unit"] = gather.Key.ItemUnit;
                // For example, two rows of one item at price 5 with amounts 2 and 3 give amount 5,
                // and the next step gives total 25.
                dataRow["Amount"] = gather.Sum(p => p["AMOUNT"].ToString().ToDecimal());
                dataRow["MarketPrice"] = gather.Key.ItemPrice;
                // "AMOUNT" resolves to the "Amount" column because DataTable matches column names
                // case-insensitively when the name is unambiguous.
                dataRow["TotalPrice"] = dataRow["MarketPrice"].ToString().ToDecimal() * dataRow["AMOUNT"].ToString().ToDecimal();
                // The stored cell is read back through its string form and added to the running
                // total.
                totalPriceAll += dataRow["TotalPrice"].ToString().ToDecimal();
                ReportDataTable.Rows.Add(dataRow);
            }
        }

        #endregion
    }
}
