/*
 * Fills the table of materials whose Provider text contains 甲供. Each match becomes a row copying
 * code, name, unit, provider, amount, market price and total, and a 合计: row carries the sum of
 * those totals.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model.ProjectModel;
namespace Model.ProjectReportModel.MainProjectReport
{
    /// <summary>
    /// 甲供物资
    /// </summary>
    class MainSupplyAMaterialReportEntity : MainMaterialGatherEntity
    {
        public override void SetDataTableDataRows(List<LSMEntityLst> lsmEntityList)
        {
            // The running total is reset so that a repeated call does not carry over an earlier
            // sum.
            totalMarketPrice = 0;

            foreach (LSMEntityLst lsmEntity in lsmEntityList)
            {
                if (false == lsmEntity.Provider.Contains("甲供"))
                    continue;

                DataRow row = ReportDataTable.NewRow();
                row["Code"] = lsmEntity.Code;
                row["Name"] = lsmEntity.Name;
                row["Unit"] = lsmEntity.Unit;
                row["Supply"] = lsmEntity.Provider;
                row["Amount"] = lsmEntity.Amount;
                row["MarketPrice"] = lsmEntity.MarketPrice;
                row["Total"] = lsmEntity.TotalMarketPrice;
                totalMarketPrice += lsmEntity.TotalMarketPrice;
                ReportDataTable.Rows.Add(row);
            }

            // The total row is added whenever the input list has entries; if none of them matched
            // the filter, it shows a total of zero.
            if (lsmEntityList.Count > 0)
            {
                DataRow row = ReportDataTable.NewRow();
                row["Name"] = "合计:";
                row["Total"] = totalMarketPrice;

                ReportDataTable.Rows.Add(row);
            }
        }


    }
}
