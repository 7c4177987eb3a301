/*
 * Builds the other-fee statistics table from collected data. It copies the summed other-fee table
 * and merges it with the per-project other-fund table through CombineDataTable, using the key
 * string given. It then drops PROJECT_ID and appends a total row computed over every row already
 * in the table.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Business.StatisticProject;


namespace Model.ProjectReportModel.StatisticReport
{
    /// <summary>
    /// 其它费统计表
    /// </summary>
    internal class OtherPriceStatisticReportEntity : StatisticReportEntity
    {
        /// <summary>
        /// 构建报表DataTable
        /// </summary>
        /// <param name="collectBaseData"></param>
        public override void BuildReportDataTable(CollectBaseData collectBaseData)
        {
            ReportDataTable = collectBaseData.SumOtherPrice.Copy();

            // The key string names PROJECT_ID and ID, so PROJECT_ID has to stay in the table until
            // after this merge.
            ReportDataTable = CombineDataTable(ReportDataTable, collectBaseData.ProjectOtherFund, "|PROJECT_ID|ID|");
            ReportDataTable.Columns.Remove("PROJECT_ID");
            DataRow totalRow = ReportDataTable.NewRow();
            foreach (DataColumn column in ReportDataTable.Columns)
            {
                // ID and PROJECT_CODE stay empty in the total row, PROJECT_NAME carries the label,
                // and every other column is summed.
                switch (column.ColumnName)
                {
                    case "ID":
                    case "PROJECT_CODE":
                        break;
                    case "PROJECT_NAME":
                        totalRow.SetField(column, "合计");
                        break;
                    default:
                        decimal d = 0;
                        // Each summed column is read as decimal? over all data rows, with DBNull
                        // counted as 0. Values 10, DBNull and 5 give 15. Field<decimal?> throws
                        // InvalidCastException if a column holds another type, such as int or
                        // string.
                        System.Collections.Generic.List<System.Data.DataRow> list = ReportDataTable.AsEnumerable().ToList();
                        d = list.Sum(p => p.Field<decimal?>(column) ?? 0);
                        totalRow.SetField(column, d);
                        break;
                }

            }
            // The total row is added only after every column has been summed, so it is never
            // counted in its own totals.
            ReportDataTable.Rows.Add(totalRow);
        }
        /// <summary>
        /// 重置datatable的列类型
        /// </summary>
        protected void SetDataTableColumns()
        {
        }
    }
}
