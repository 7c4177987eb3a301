/*
 * Turns a material summary table into a report table of per-item rows with ullage-adjusted
 * quantities, costs and weights, with a subtotal row after each project and one grand-total row at
 * the end. BuildReportDataTable filters and sorts the source rows and walks them in project order,
 * accumulating local per-project sums. It hands those sums to AddSubTotal at each project change
 * and once more after the loop. AddSubTotal also adds them into the m_sum fields, which feed the
 * final grand-total row, so those fields must be reset at the start of each build.
 */
using System;
using System.Linq;
using System.Data;
using Business.StatisticProject;
using grproLib;

namespace Model.ProjectReportModel.StatisticReport
{
    class SubMaterialStatisticReportEntity : StatisticReportEntity
    {
        public override void BuildReportDataTable(CollectBaseData collectBaseData)
        {
            // Columns are created only on first use or when the table has none; later builds reuse
            // the same schema and only clear the rows.
            if (ReportDataTable == null || ReportDataTable.Columns.Count <= 0)
            {
                SetDataTableColumns();
            }

            ReportDataTable.Rows.Clear();
            // The grand totals are instance state that AddSubTotal keeps adding to, so without
            // this reset a second build would carry over the previous totals.
            m_sumMaterial = 0;
            m_sumNoUllageWeight = 0;
            m_sumWeight = 0;
            m_sumTranPortFee = 0;
            m_sumCalculateCustodyFee = 0;
            m_sumSafeKeepingFee = 0;
            m_sumUllageFee = 0;

            DataTable dataSource = collectBaseData.SumMaterial;
            int projectID = 0;
            bool first = false;
            
            decimal sumMaterial = 0;
            decimal sumNoUllageWeight = 0;
            decimal sumWeight = 0;
            decimal sumTranPortFee = 0;
            decimal sumCalculateCustodyFee = 0;
            decimal sumSafeKeepingFee = 0;
            decimal sumUllageFee = 0;
            string sCondition = "";
            // The report code's prefix picks an optional PROVIDER filter that is appended to the
            // Select expression; any other code leaves the condition empty and keeps every
            // provider.
            if (Code.StartsWith("SubMaterialStatisticReportA"))
            {
                sCondition = "and PROVIDER='甲供'";
            }
            else if (Code.StartsWith("SubMaterialStatisticReportB"))
            {
                sCondition = "and PROVIDER='乙供'";

            }
            // Rows with a zero or null AMOUNT are dropped, and sorting by PROJECT_ID then ID keeps
            // each project's rows together, which the change detection below relies on to give one
            // subtotal per project.
            DataRow[] drsSource = dataSource.Select("AMOUNT<>0 and AMOUNT is not null " + sCondition, "PROJECT_ID,ID");
            foreach (DataRow drSource in drsSource)
            {
                DataRow drTarget = ReportDataTable.NewRow();

                if (projectID != drSource.Field<int>("PROJECT_ID"))
                {
                    // projectID starts at 0 and means no group has begun yet, so no subtotal is
                    // written before the first project.
                    if (projectID != 0)
                    {
                        AddSubTotal(sumMaterial, sumNoUllageWeight, sumWeight, sumTranPortFee, sumCalculateCustodyFee, sumSafeKeepingFee,sumUllageFee,projectID);

                        sumMaterial = 0;
                        sumNoUllageWeight = 0;
                        sumWeight = 0;
                        sumTranPortFee = 0;
                        sumCalculateCustodyFee = 0;
                        sumSafeKeepingFee = 0;
                        sumUllageFee = 0;
                    }

                    // The first row of each new project is only detected here; the local sums were
                    // already reset above, so this row starts that project's totals.
                    projectID = drSource.Field<int>("PROJECT_ID");
                    first = true;
                }

                if (first == true)
                {
                    first = false;
                }

                drTarget.SetField<int>("projectID", projectID);
                drTarget.SetField<string>("project_code", drSource.Field<string>("PROJECT_CODE"));
                drTarget.SetField<string>("project_name", drSource.Field<string>("PROJECT_NAME"));
                drTarget.SetField<string>("provider", drSource.Field<string>("PROVIDER"));
                drTarget.SetField<string>("material_code", drSource.Field<string>("ITEM_CODE"));
                drTarget.SetField<string>("material_name", drSource.Field<string>("ITEM_NAME").Trim());
                drTarget.SetField<string>("Specification", drSource.Field<string>("ITEM_SPEC").Trim());
                drTarget.SetField<string>("unit", drSource.Field<string>("UNIT"));
                drTarget.SetField<decimal>("NoUllageAmount", drSource.Field<decimal>("AMOUNT"));
                decimal UllageRate = drSource.Field<decimal>("UllageRate");
                drTarget.SetField<decimal>("UllageRate", UllageRate);
                // Quantity including ullage scales AMOUNT by the percentage rate, e.g. AMOUNT 10
                // with UllageRate 5 gives 10 × 1.05 = 10.5.
                drTarget.SetField<decimal>("sum_amount", drSource.Field<decimal>("AMOUNT") * (1 + UllageRate / 100));
                drTarget.SetField<decimal>("TranPortFee", drSource.Field<decimal>("TranPortFee"));
                drTarget.SetField<decimal>("CalculateCustodyFee", drSource.Field<decimal>("CalculateCustodyFee"));
                drTarget.SetField<decimal>("SafeKeepingFee", drSource.Field<decimal>("SafeKeepingFee"));
                drTarget.SetField<decimal>("material", drSource.Field<decimal>("MATERIAL"));
                // Price without ullage is unit price times amount, e.g. MATERIAL 20 × AMOUNT 10 =
                // 200; the next line takes 5% of that as UllageFee (10), and sum_material adds
                // them to 210.
                drTarget.SetField<decimal>("NoUllageTotalPrice", drSource.Field<decimal>("MATERIAL") * drSource.Field<decimal>("AMOUNT"));
                drTarget.SetField<decimal>("UllageFee", drTarget.Field<decimal>("NoUllageTotalPrice") * UllageRate / 100);
                drTarget.SetField<decimal>("sum_material", drTarget.Field<decimal>("NoUllageTotalPrice") + drTarget.Field<decimal>("UllageFee"));
                drTarget.SetField<decimal>("weight", drSource.Field<decimal>("WEIGHT"));
                // Weight follows the same pattern: WEIGHT 2 × AMOUNT 10 gives 20 without ullage
                // and 21 with a 5% rate.
                drTarget.SetField<decimal>("NoUllageWeight", drSource.Field<decimal>("AMOUNT") * drSource.Field<decimal>("WEIGHT"));
                drTarget.SetField<decimal>("sum_weight", drSource.Field<decimal>("AMOUNT") * drSource.Field<decimal>("WEIGHT") * (1 + UllageRate / 100));
                drTarget.SetField<string>("PICTURE_ID", drSource.Field<string>("PICTURE_ID"));
                drTarget.SetField<string>("Tenderlevel", drSource.Field<string>("Tenderlevel"));
                
                // These sums read back the values just written to the target row, so they match
                // the derived columns exactly; sumMaterial collects the price without ullage, and
                // the ullage fee is kept separately.
                sumTranPortFee += drTarget.Field<decimal>("TranPortFee");
                sumCalculateCustodyFee += drTarget.Field<decimal>("CalculateCustodyFee");
                sumSafeKeepingFee += drTarget.Field<decimal>("SafeKeepingFee");
                sumUllageFee += drTarget.Field<decimal>("UllageFee");
                sumMaterial += drTarget.Field<decimal>("NoUllageTotalPrice");
                sumNoUllageWeight += drTarget.Field<decimal>("NoUllageWeight");
                sumWeight += drTarget.Field<decimal>("sum_weight");

                ReportDataTable.Rows.Add(drTarget);
            }

            // After the loop the last project still needs its subtotal; when no source row passed
            // the filter, the table stays empty and neither a subtotal nor a grand total is added.
            if (ReportDataTable != null && ReportDataTable.Rows.Count > 0)
            { 
                // This call must come before the grand-total row is built, because it adds the
                // last project's sums into the m_sum fields that the next lines read.
                AddSubTotal(sumMaterial, sumNoUllageWeight, sumWeight, sumTranPortFee, sumCalculateCustodyFee, sumSafeKeepingFee,sumUllageFee,projectID);

                // The grand-total row uses the label text instead of a material name and the last
                // project's ID, and like the subtotals it builds sum_material as material plus
                // ullage fee.
                DataRow drSum = ReportDataTable.NewRow();
                
                drSum.SetField<int>("projectID", projectID);
                drSum.SetField<string>("material_name", "合计");
                drSum.SetField<decimal>("NoUllageTotalPrice", m_sumMaterial);
                drSum.SetField<decimal>("NoUllageWeight", m_sumNoUllageWeight);
                drSum.SetField<decimal>("sum_weight", m_sumWeight);
                drSum.SetField<decimal>("TranPortFee", m_sumTranPortFee);
                drSum.SetField<decimal>("CalculateCustodyFee", m_sumCalculateCustodyFee);
                drSum.SetField<decimal>("SafeKeepingFee", m_sumSafeKeepingFee);
                drSum.SetField<decimal>("UllageFee", m_sumUllageFee);
                drSum.SetField<decimal>("sum_material", m_sumMaterial + m_sumUllageFee);

                ReportDataTable.Rows.Add(drSum);
            }
        }

        /// <summary>
        /// Registers the three project columns with the report through AddReportField, then calls
        /// AddGroupTitle with a template made from project name and code, keyed on projectID.
        /// </summary>
        public override void AdjustReport(GridppReport report)
        {
            AddReportField(report, "projectID", GRFieldType.grftInteger);
            AddReportField(report, "project_name", GRFieldType.grftString);
            AddReportField(report, "project_code", GRFieldType.grftString);

            AddGroupTitle(report, "[#project_name#][[#project_code#]]", "projectID");
        }

        protected void SetDataTableColumns()
        {
            // Replaces any existing table, so this must run before rows are added;
            // BuildReportDataTable calls it only when no columns exist.
            ReportDataTable = new DataTable();

            // These Type values are the same as typeof(string) and typeof(decimal), taken from a
            // sample instance.
            Type csType = string.Empty.GetType();
            Type cdType = ((decimal)0).GetType();

            AddColumn("projectID", typeof(int));
            AddColumn("project_code", csType);
            AddColumn("project_name", csType);
            AddColumn("provider", csType);
            AddColumn("material_code", csType);
            AddColumn("material_name", csType);
            AddColumn("unit", csType);
            AddColumn("sum_amount", cdType);
            AddColumn("material", cdType);
            AddColumn("sum_material", cdType);
            AddColumn("weight", cdType);
            AddColumn("sum_weight", cdType);
            AddColumn("Specification", csType, "推荐规格型号");
            AddColumn("PICTURE_ID", csType, "图号");
            AddColumn("UllageRate", csType, "损耗率");
            AddColumn("UllageFee", cdType, "损耗费");
            AddColumn("NoUllageAmount", cdType, "不含损耗数量");
            AddColumn("TranPortFee", cdType, "配送费");
            AddColumn("CalculateCustodyFee", cdType, "采保费");
            AddColumn("SafeKeepingFee", cdType, "卸车保管费");
            AddColumn("NoUllageTotalPrice", cdType, "不含损耗合计");
            AddColumn("NoUllageWeight", cdType, "不含损耗重量");
            AddColumn("Tenderlevel", csType, "招标级别");
        }
        /// <summary>
        /// Writes one subtotal row for a project and adds each passed sum into the matching
        /// grand-total field, so the grand total equals the sum of all subtotals written since the
        /// last reset.
        /// </summary>
        protected void AddSubTotal(decimal dSumMaterial, decimal dSumNoUllageWeight, decimal dSumWeight, decimal dSumTranPortFee, decimal dSumCalculateCustodyFee, decimal dSumSafeKeepingFee,decimal dSumUllageFee, int iProjectID)
        {
            DataRow drSubTotal = ReportDataTable.NewRow();

            drSubTotal.SetField<int>("projectID", iProjectID);
            drSubTotal.SetField<string>("material_name", "小计");
            drSubTotal.SetField<decimal>("NoUllageTotalPrice", dSumMaterial);
            drSubTotal.SetField<decimal>("NoUllageWeight", dSumNoUllageWeight);
            drSubTotal.SetField<decimal>("sum_weight", dSumWeight);
            drSubTotal.SetField<decimal>("TranPortFee", dSumTranPortFee);
            drSubTotal.SetField<decimal>("CalculateCustodyFee", dSumCalculateCustodyFee);
            drSubTotal.SetField<decimal>("SafeKeepingFee", dSumSafeKeepingFee);
            drSubTotal.SetField<decimal>("UllageFee", dSumUllageFee);
            // The combined total is the price without ullage plus the ullage fee, the same formula
            // as the item rows and the grand total.
            drSubTotal.SetField<decimal>("sum_material", dSumMaterial + dSumUllageFee);

            m_sumMaterial += dSumMaterial;
            m_sumNoUllageWeight += dSumNoUllageWeight;
            m_sumWeight += dSumWeight;
            m_sumTranPortFee += dSumTranPortFee;
            m_sumCalculateCustodyFee += dSumCalculateCustodyFee;
            m_sumSafeKeepingFee += dSumSafeKeepingFee;
            m_sumUllageFee += dSumUllageFee;
            ReportDataTable.Rows.Add(drSubTotal);
        }

        /// <summary>
        /// Running grand totals across all subtotals of one build; AddSubTotal only adds to them,
        /// and BuildReportDataTable clears them at its start.
        /// </summary>
        private decimal m_sumMaterial = 0;
        private decimal m_sumNoUllageWeight = 0;
        private decimal m_sumWeight = 0;
        private decimal m_sumTranPortFee = 0;
        private decimal m_sumCalculateCustodyFee = 0;
        private decimal m_sumSafeKeepingFee = 0;
        private decimal m_sumUllageFee = 0;
    }
}
