/*
 * Builds the tender offer summary table by copying the per-project cost table and then combining
 * the project parameter, tender fund and other fund tables into it, passing the key string
 * |PROJECT_ID|ID| each time. The CollectBaseData overload also appends a total row. The
 * ProjectEntity overload gathers its own data for that project and adds no total row.
 */
using System.Linq;
using System.Data;
using Business.StatisticProject;
using Model.ProjectModel;
using Base.BaseSetting;

namespace Model.ProjectReportModel.StatisticReport
{
    class TenderOfferSummaryReportEntity : StatisticReportEntity
    {
        public override void BuildReportDataTable( CollectBaseData collectBaseData )
        {
            // Working on a copy keeps the later combining and the added total row off
            // collectBaseData.SumSingleProjectCost itself.
            ReportDataTable = collectBaseData.SumSingleProjectCost.Copy();
            ReportDataTable = CombineDataTable( ReportDataTable, collectBaseData.ProjectParameter, "|PROJECT_ID|ID|" );
            ReportDataTable = CombineDataTable( ReportDataTable, collectBaseData.ProjectTenderFund, "|PROJECT_ID|ID|" );
            ReportDataTable = CombineDataTable( ReportDataTable, collectBaseData.ProjectOtherFund, "|PROJECT_ID|ID|" );
            AddSumRow();
        }

        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            CollectBaseData collectBaseData = new CollectBaseData();
            ReportCommonFunctions.CollectBaseData( collectBaseData, projectEntity );
            ReportDataTable = collectBaseData.SumSingleProjectCost.Copy();
            ReportDataTable = CombineDataTable( ReportDataTable, collectBaseData.ProjectParameter, "|PROJECT_ID|ID|" );
            ReportDataTable = CombineDataTable( ReportDataTable, collectBaseData.ProjectTenderFund, "|PROJECT_ID|ID|" );
            ReportDataTable = CombineDataTable( ReportDataTable, collectBaseData.ProjectOtherFund, "|PROJECT_ID|ID|" );
        }
        protected void SetDataTableColumns()
        { }
        protected void AddSumRow()
        {
            // Each decimal column gets the sum of all data rows, read through
            // ToString().ToDecimal(); for example, 10.5 and 4 give 14.5. PROJECT_NAME gets the
            // total label, other string columns are left blank, and columns of any other type stay
            // unset. The new row is added only after the loop, so it is not counted in its own
            // sums.
            DataRow sumRow = ReportDataTable.NewRow();
            for ( int i = 0; i < ReportDataTable.Columns.Count; i++ )
            {
                if ( ReportDataTable.Columns[i].DataType == typeof( decimal ) )
                {
                    sumRow[i] = ReportDataTable.AsEnumerable().Sum( p => p[i].ToString().ToDecimal() );
                }
                else if ( ReportDataTable.Columns[i].DataType == typeof( string ) )
                {
                    if ( ReportDataTable.Columns[i].ColumnName == "PROJECT_NAME" )
                    {
                        sumRow[i] = "合计";
                    }
                    else
                    {
                        sumRow[i] = "";
                    }
                }
            }
            ReportDataTable.Rows.Add( sumRow );
        }
    }
}
