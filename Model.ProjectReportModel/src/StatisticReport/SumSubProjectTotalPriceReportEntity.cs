/*
 * Builds the per-project total price table. Source rows are copied in order, a 小计 row is appended
 * after each run of rows sharing a PROJECT_ID, and one 合计 row closes the table. AdjustReport then
 * groups the Grid++ detail grid by PROJECT_ID under a name-and-code header. The subtotal and total
 * helpers read from and append to ReportDataTable, so they must run after the rows they sum have
 * been imported.
 */
using System.Data;
using grproLib;
using Model.ProjectModel;
using Base.BaseData;
using System.Linq;

namespace Model.ProjectReportModel.StatisticReport
{
    /// <summary>
    /// 各专业总价报表实体类
    /// 工程规模表
    /// </summary>
    class SumSubProjectTotalPriceReportEntity : StatisticReportEntity
    {
        public override void BuildReportDataTable(Business.StatisticProject.CollectBaseData collectBaseData)
        {
            // Clone copies the schema only; rows are imported one by one so that subtotals can be
            // interleaved between projects.
            ReportDataTable = collectBaseData.SumSubProjectTotalPrice.Clone();
            // 0 stands for no project yet, so the first row starts a run without emitting a
            // subtotal. For PROJECT_IDs 5,5,7 the table becomes 5,5,小计(5),7,小计(7),合计.
            int iProjectID = 0;
            foreach (DataRow row in collectBaseData.SumSubProjectTotalPrice.Rows)
            {
                int iCurrProjectID = row.Field<int>("PROJECT_ID");
                if (iProjectID != iCurrProjectID)
                {
                    if (iProjectID != 0)
                    {
                        AddSubTotal(iProjectID);
                    }
                    iProjectID = row.Field<int>("PROJECT_ID");                    
                }
                ReportDataTable.ImportRow(row);
            }
            // Skipped when the source has no rows, so no lone subtotal or total row is added.
            if (ReportDataTable.Rows.Count > 0)
            {
                AddSubTotal(iProjectID);
                AddTotal(iProjectID);
            }
        }

        public override void AdjustReport(GridppReport report)
        {
            AddReportField(report, "PROJECT_ID", GRFieldType.grftInteger);
            AddReportField(report, "PROJECT_NAME", GRFieldType.grftString);
            AddReportField(report, "PROJECT_CODE", GRFieldType.grftString);
            // The header shows the project name followed by its code in brackets, with one group
            // per PROJECT_ID.
            AddGroupTitle(report, "[#PROJECT_NAME#][[#PROJECT_CODE#]]", "PROJECT_ID");
        }

        protected void SetDataTableColumns()
        {
        }

        protected void AddSubTotal(int iProjectID)
        {
            // ID, PROJECT_CODE and PROJECT_NAME stay null. Every other column is the sum over all
            // rows with this PROJECT_ID already in the table, with null counted as 0.
            DataRow row = ReportDataTable.NewRow();
            foreach (DataColumn column in ReportDataTable.Columns)
            {
                switch (column.ColumnName)
                {
                    case "ID":
                    case "PROJECT_CODE":
                    case "PROJECT_NAME":
                        break;
                    case "PROJECT_ID":
                        row.SetField(column, iProjectID);
                        break;
                    case "SPECIALITY_TYPE":
                        row.SetField(column, "小计");
                        break;
                    default:
                        {
                            decimal dec = 0;
                            dec = ReportDataTable.AsEnumerable().ToList().FindAll(p => p.Field<int>("PROJECT_ID") == iProjectID).Sum(p => p.Field<decimal?>(column) ?? 0);
                            row.SetField(column, dec);
                        }
                        break;
                }
            }
            ReportDataTable.Rows.Add(row);
        }

        protected void AddTotal(int ilastProjectID)
        {
            // The total carries the last project's ID, so it appears under that group. Numeric
            // columns sum every row not labelled 小计, which counts each detail row once and skips
            // the subtotals.
            DataRow row = ReportDataTable.NewRow();
            foreach (DataColumn column in ReportDataTable.Columns)
            {
                switch (column.ColumnName)
                {
                    case "ID":
                    case "PROJECT_CODE":
                    case "PROJECT_NAME":
                        break;
                    case "PROJECT_ID":
                        row.SetField(column, ilastProjectID);
                        break;
                    case "SPECIALITY_TYPE":
                        row.SetField(column, "合计");
                        break;
                    default:
                        {
                            decimal dec = 0;
                            dec = ReportDataTable.AsEnumerable().ToList().FindAll(p => p.Field<string>("SPECIALITY_TYPE") != "小计").Sum(p => p.Field<decimal?>(column) ?? 0);
                            row.SetField(column, dec);
                        }
                        break;
                }
            }
            ReportDataTable.Rows.Add(row);
        }
    }
}
