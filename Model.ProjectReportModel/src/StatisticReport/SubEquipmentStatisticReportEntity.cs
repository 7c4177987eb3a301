/*
 * Builds the row table for an equipment statistics report grouped by project. The table holds one
 * detail row per equipment line with non-zero AMOUNT, a subtotal row after each project and one
 * grand total row at the end. BuildReportDataTable walks collectBaseData.SumEquipment sorted by
 * project and emits a subtotal through AddSubTotal whenever the project changes. AddSubTotal also
 * feeds the three grand-total fields. SetDataTableColumns defines the columns the rows are written
 * into, and AdjustReport registers the project fields on the Grid++ report and groups it by
 * projectID.
 */
using System;
using System.Linq;
using System.Data;
using Business.StatisticProject;
using grproLib;
using UI.Project.CommonForm;

namespace Model.ProjectReportModel.StatisticReport
{
    class SubEquipmentStatisticReportEntity : StatisticReportEntity
    {
        /// <summary>
        /// Grand totals across projects, reset at the start of each build. AddSubTotal is the only
        /// place they grow, so each equals the sum of the subtotal rows.
        /// </summary>
        private decimal m_sumEquipment = 0;
        private decimal m_sumTransit = 0;
        private decimal m_sumSafeKeepingFee = 0;       //合计-卸车保管费
        public override void BuildReportDataTable( CollectBaseData collectBaseData )
        {
            // Columns are created only on first use or when the table has none; later builds reuse
            // them and just clear the rows.
            if ( ReportDataTable == null || ReportDataTable.Columns.Count <= 0 )
            {
                SetDataTableColumns();
            }
            ReportDataTable.Rows.Clear();
            m_sumEquipment = 0;
            m_sumTransit = 0;
            m_sumSafeKeepingFee = 0;

            DataTable BaseData = collectBaseData.SumEquipment;

            int Flag = 0;
            bool FirstTime = false;
            decimal subSumEquipment = 0;
            decimal subSumTransit = 0;
            decimal subSumSafeKeepingFee = 0;          //分部分项小计-卸车保管费
            string provider = "";
            // The report Code picks a provider filter: a Code starting with
            // SubEquipmentStatisticReportA keeps PROVIDER '甲供', one starting with
            // SubEquipmentStatisticReportB keeps '乙供', and any other Code keeps every provider.
            if ( Code.StartsWith( "SubEquipmentStatisticReportA" ) )
            {
                provider = "and PROVIDER='甲供'";
            }
            else if ( Code.StartsWith( "SubEquipmentStatisticReportB" ) )
            {
                provider = "and PROVIDER='乙供'";
            }
            // Sorting by PROJECT_ID then ID keeps each project's rows together, which the change
            // detection below relies on to emit one subtotal per project.
            foreach ( DataRow bySaveRow in BaseData.Select( "AMOUNT<>0 and AMOUNT is not null " + provider, "PROJECT_ID,ID" ) )
            {
                DataRow newRow = ReportDataTable.NewRow();
                // Flag holds the current project ID, with 0 meaning none seen yet. On a change,
                // the previous project's subtotal is written and the running subtotals restart
                // before the new ID is taken.
                if ( Flag != bySaveRow.Field<int>( "PROJECT_ID" ) )
                {
                    if ( Flag != 0 )
                    {
                        AddSubTotal( subSumEquipment, subSumTransit, subSumSafeKeepingFee, Flag );
                        subSumEquipment = 0;
                        subSumTransit = 0;
                        subSumSafeKeepingFee = 0;
                    }
                    Flag = bySaveRow.Field<int>( "PROJECT_ID" );
                    FirstTime = true;
                }

                if ( FirstTime )
                {
                    FirstTime = false;
                }
                newRow.SetField<int>( "projectID", Flag );
                newRow.SetField<string>( "project_code", bySaveRow.Field<string>( "PROJECT_CODE" ) );
                newRow.SetField<string>( "project_name", bySaveRow.Field<string>( "PROJECT_NAME" ) );

                newRow.SetField<string>( "provider", bySaveRow.Field<string>( "PROVIDER" ) );
                newRow.SetField<string>( "equipment_code", bySaveRow.Field<string>( "ITEM_CODE" ) );
                // ITEM_NAME and ITEM_SPEC are trimmed, so they must be non-null in the source
                // rows.
                newRow.SetField<string>( "equipment_name", bySaveRow.Field<string>( "ITEM_NAME" ).Trim() );
                newRow.SetField<string>( "Specification", bySaveRow.Field<string>( "ITEM_SPEC" ).Trim() );
                newRow.SetField<string>( "unit", bySaveRow.Field<string>( "UNIT" ) );
                newRow.SetField<decimal>( "sum_amount", bySaveRow.Field<decimal>( "AMOUNT" ) );

                newRow.SetField<decimal>( "equipment", bySaveRow.Field<decimal>( "EQUIPMENT" ) );
                // The line value is unit price times quantity; for example, EQUIPMENT 1200 and
                // AMOUNT 3 give 3600.
                newRow.SetField<decimal>( "sum_equipment", bySaveRow.Field<decimal>( "EQUIPMENT" ) * bySaveRow.Field<decimal>( "AMOUNT" ) );
                subSumEquipment += newRow.Field<decimal>( "sum_equipment" );
                newRow.SetField<decimal>( "equipment_transit_rate", bySaveRow.Field<decimal>( "EQUIPMENT_TRANSIT_RATE" ) );
                // Transit is copied from the source EQUIPMENT_TRANSIT total and is not multiplied
                // by AMOUNT.
                newRow.SetField<decimal>( "sum_equipment_transit", bySaveRow.Field<decimal>( "EQUIPMENT_TRANSIT" ) );

                subSumTransit += newRow.Field<decimal>( "sum_equipment_transit" );
                // sum_price adds equipment and transit only, for example 3600 + 90 = 3690.
                // SafeKeepingFee is carried and subtotalled on its own and never enters sum_price.
                newRow.SetField<decimal>( "sum_price", newRow.Field<decimal>( "sum_equipment" ) + newRow.Field<decimal>( "sum_equipment_transit" ) );
                newRow.SetField<decimal>( "SafeKeepingFee", bySaveRow.Field<decimal>( "SafeKeepingFee" ) );
                subSumSafeKeepingFee += newRow.Field<decimal>( "SafeKeepingFee" );        //卸车保管费处理

                newRow.SetField<string>( "Tenderlevel", bySaveRow.Field<string>( "Tenderlevel" ) );
                ReportDataTable.Rows.Add( newRow );
            }
            // With no detail rows, neither a subtotal nor a total row is added. The last project's
            // subtotal must be added before the total row, because AddSubTotal is what folds that
            // subtotal into the grand totals the total row uses.
            if ( ReportDataTable != null && ReportDataTable.Rows.Count > 0 )
            {
                AddSubTotal( subSumEquipment, subSumTransit, subSumSafeKeepingFee, Flag );

                DataRow sumRow = ReportDataTable.NewRow();
                // The total row takes the last project's ID.
                sumRow.SetField<int>( "projectID", Flag );
                sumRow.SetField<string>( "equipment_name", "合计" );
                sumRow.SetField<decimal>( "sum_equipment", m_sumEquipment );
                sumRow.SetField<decimal>( "sum_equipment_transit", m_sumTransit );
                sumRow.SetField<decimal>( "sum_price", m_sumEquipment + m_sumTransit );
                sumRow.SetField<decimal>( "SafeKeepingFee", m_sumSafeKeepingFee );      //卸车保管费处理
                ReportDataTable.Rows.Add( sumRow );
            }
        }
        public override void AdjustReport(GridppReport report)
        {
            AddReportField( report, "projectID", GRFieldType.grftInteger );
            AddReportField( report, "project_name", GRFieldType.grftString );
            AddReportField( report, "project_code", GRFieldType.grftString );

            // Rows are grouped by projectID, with a group title built from the project name and
            // code.
            AddGroupTitle( report, "[#project_name#][[#project_code#]]", "projectID" );
        }

        protected void SetDataTableColumns()
        {
            ReportDataTable = new DataTable();
            decimal dmlValue = 0;
            // type_int holds the string type and type_deimal the decimal type. Column names here
            // must match those written by BuildReportDataTable and AddSubTotal.
            Type type_int = string.Empty.GetType();
            Type type_deimal = dmlValue.GetType();
            AddColumn( "projectID", typeof( int ) );
            AddColumn( "project_code" , type_int);
            AddColumn( "project_name", type_int );
            AddColumn( "provider", type_int );
            AddColumn( "equipment_code", type_int );
            AddColumn( "equipment_name", type_int );
            AddColumn( "unit", type_int );
            AddColumn( "sum_amount", type_deimal );
            AddColumn( "equipment", type_deimal );
            AddColumn( "sum_equipment", type_deimal );
            AddColumn( "equipment_transit_rate", type_deimal );
            AddColumn( "sum_equipment_transit", type_deimal );
            AddColumn( "sum_price", type_deimal );
            AddColumn( "SafeKeepingFee", type_deimal, "卸车保管费" );
            AddColumn( "Specification", type_int, "推荐规格型号" );
            AddColumn( "Tenderlevel", type_int, "招标级别" );
        }

        /// <summary>
        /// Appends a subtotal row for one project and adds its amounts to the grand-total fields;
        /// like the detail rows, its sum_price leaves out SafeKeepingFee.
        /// </summary>
        protected void AddSubTotal( decimal dSumEquipment, decimal dSumTransit, decimal dSumSafeKeepingFee, int iProjectID )
        {
            DataRow subSumRow = ReportDataTable.NewRow();
            subSumRow.SetField<int>( "projectID", iProjectID );
            subSumRow.SetField<string>( "equipment_name", "小计" );
            subSumRow.SetField<decimal>( "sum_equipment", dSumEquipment );
            subSumRow.SetField<decimal>( "sum_equipment_transit", dSumTransit );
            subSumRow.SetField<decimal>( "SafeKeepingFee", dSumSafeKeepingFee );
            subSumRow.SetField<decimal>( "sum_price", dSumEquipment + dSumTransit );
            m_sumEquipment += dSumEquipment;
            m_sumTransit += dSumTransit;
            m_sumSafeKeepingFee += dSumSafeKeepingFee;
            ReportDataTable.Rows.Add( subSumRow );
        }
    }
}
