/*
 * Builds the construction budget summary. It copies the single-project cost table and appends
 * columns taken from the other-price table, skipping the four id and name columns and any column
 * already present. It fills those new columns row by row, matching rows by index. It then merges
 * four more project tables in through CombineDataTable.
 */
using Business.StatisticProject;
using System.Data;

namespace Model.ProjectReportModel.StatisticReport
{
    class SumConstructionBudgetReportEntity : StatisticReportEntity
    {
        /// <summary>
        /// 合并统计数据表
        /// </summary>
        public override void BuildReportDataTable(CollectBaseData collectBaseData)
        {
            // Copy brings both the structure and the rows, so later column additions do not change
            // the source table.
            ReportDataTable = collectBaseData.SumSingleProjectCost.Copy();
            foreach (DataColumn dc in collectBaseData.SumOtherPrice.Columns)
            {
                switch (dc.ColumnName)
                {
                    case "PROJECT_ID":
                    case "ID":
                    case "PROJECT_CODE":
                    case "PROJECT_NAME":
                        // Here continue skips to the next column, leaving the identity and name
                        // columns out of the report.
                        continue;
                }
                if (!(ReportDataTable.Columns.Contains(dc.ColumnName)))
                {
                    // These two columns get a readable caption; the others are added with only
                    // their name and type.
                    if (dc.ColumnName == "LAND_ATONE")
                    {
                        AddColumn(dc.ColumnName, dc.DataType, "土地征用补偿费");
                    }
                    else if (dc.ColumnName == "SILT_CLEAN")
                    {
                        AddColumn(dc.ColumnName, dc.DataType, "余物清理费");
                    }
                    else
                    {
                        ReportDataTable.Columns.Add(dc.ColumnName, dc.DataType);
                    }
                }
            }

            // Row i of the other-price table is written into row i of the report. Both tables must
            // therefore list projects in the same order, and the report must have at least as many
            // rows, or the index throws.
            for (int i = 0; i < collectBaseData.SumOtherPrice.Rows.Count; i++)
            {
                // Starting at the source's column count means only the newly appended columns are
                // filled.
                for (int j = collectBaseData.SumSingleProjectCost.Columns.Count; j < ReportDataTable.Columns.Count; j++)
                {
                    if (collectBaseData.SumOtherPrice.Columns.Contains(ReportDataTable.Columns[j].ColumnName))
                    {
                        ReportDataTable.Rows[i][j] = collectBaseData.SumOtherPrice.Rows[i][ReportDataTable.Columns[j].ColumnName];
                    }
                }
            }
            // Each call replaces the report with its combined result, and every call is passed the
            // same key string.
            ReportDataTable = CombineDataTable(ReportDataTable, collectBaseData.ProjectParameter, "|PROJECT_ID|ID|");
            ReportDataTable = CombineDataTable(ReportDataTable, collectBaseData.ProjectOtherFund, "|PROJECT_ID|ID|");
            ReportDataTable = CombineDataTable(ReportDataTable, collectBaseData.ProjectFund, "|PROJECT_ID|ID|");
            ReportDataTable = CombineDataTable(ReportDataTable, collectBaseData.CatalogParameter, "|PROJECT_ID|ID|");
        }

        protected void SetDataTableColumns()
        {

        }
    }
}
