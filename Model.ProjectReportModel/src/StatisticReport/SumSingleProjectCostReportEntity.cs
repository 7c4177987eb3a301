/*
 * Builds a per-project cost table with a closing total row from collected statistics. It copies
 * SumSingleProjectCost and merges in the parameter, fund and other-fund tables through
 * CombineDataTable, passing the same key string each time. It then drops PROJECT_ID and sums every
 * decimal column into one extra row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Business.StatisticProject;

namespace Model.ProjectReportModel.StatisticReport
{
    class SumSingleProjectCostReportEntity :StatisticReportEntity
    {
        public override void BuildReportDataTable(CollectBaseData collectBaseData)
        {           
            // Copy duplicates structure and data, so later changes do not touch collectBaseData's
            // table.
            ReportDataTable = collectBaseData.SumSingleProjectCost.Copy();          
            ReportDataTable = CombineDataTable(ReportDataTable, collectBaseData.ProjectParameter, "|PROJECT_ID|ID|");
            ReportDataTable = CombineDataTable(ReportDataTable, collectBaseData.ProjectFund, "|PROJECT_ID|ID|");
            ReportDataTable = CombineDataTable(ReportDataTable, collectBaseData.ProjectOtherFund, "|PROJECT_ID|ID|");            

            // Removed only after all three merges, whose key string names PROJECT_ID.
            ReportDataTable.Columns.Remove("PROJECT_ID");        

            DataRow rowtotal = ReportDataTable.NewRow();
            // In the total row, ID and PROJECT_CODE stay empty, PROJECT_NAME gets the total label,
            // and non-decimal columns are skipped.
            foreach (DataColumn column in ReportDataTable.Columns)
            {
                switch (column.ColumnName)
                {
                    case "ID":
                    case "PROJECT_CODE":
                        continue;
                    case "PROJECT_NAME":
                        rowtotal.SetField<string>(column, "合计");
                        continue;
                    default:
                        break;                      

                }

                if (column.DataType != typeof(System.Decimal))
                {
                    continue;
                }

                decimal value = 0;
                // Null cells count as 0. Because rowtotal is not yet in the table, it is not
                // counted in its own sums.
                value = ReportDataTable.AsEnumerable().ToList().Sum(p => p.Field<decimal?>(column) ?? 0);
                rowtotal.SetField<decimal>(column, value);
            }

            ReportDataTable.Rows.Add(rowtotal);           

        }

        #region SetDataTableColumns()
        /// <summary>
        /// 添加列
        /// </summary>
        protected void SetDataTableColumns()
        {

        }
        #endregion
    }
}
