/*
 * Turns the material rows of a collected data set into a material statistics table. Material rows
 * with a nonzero amount are grouped on their descriptive fields, and each group becomes one output
 * line. Each line carries the amount and weight with and without loss, the loss fee, the material
 * cost, and the summed transport and custody fees. Running totals are kept during the loop and
 * written to a final total row. SetDataTableColumns must run before any rows are added, and
 * BuildReportDataTable calls it itself when the table or its columns are missing.
 */
using System;
using System.Data;
using System.Linq;

using Business.StatisticProject;

namespace Model.ProjectReportModel.StatisticReport
{
    class MaterialStatisticReportEntity :StatisticReportEntity
    {

        /// <summary>
        /// Columns are created only once; later calls reuse them and clear only the rows.
        /// </summary>
        public override void BuildReportDataTable(CollectBaseData collectBaseData)
        {
            // SetDataTableColumns replaces ReportDataTable with a new instance, so it is called
            // only when there is no table yet or the table has no columns.
            if (ReportDataTable == null || ReportDataTable.Columns.Count <= 0)
            {
                SetDataTableColumns();

            }
            // Clearing the rows lets a rebuild with new data reuse the same table without keeping
            // lines from the previous run.
            ReportDataTable.Rows.Clear();
            
           
            // Every value below is read with non-nullable Field<decimal> or Field<string>, so the
            // source table must have all referenced columns, and the decimal ones must hold no
            // DBNull.
            DataTable dt = collectBaseData.SumMaterial;

            // Rows with zero amount are skipped. Rows that match on all ten key fields, including
            // Tenderlevel, become one output line, so a price or loss-rate difference produces
            // separate lines.
            var mgroup = from mat in dt.AsEnumerable()
                            where mat.Field<decimal>("AMOUNT") != 0
                            orderby mat.Field<string>("PROVIDER"),mat.Field<string>("ITEM_CODE"),
                            mat.Field<string>("ITEM_NAME"),
                            mat.Field<string>("ITEM_SPEC"),
                            mat.Field<string>("UNIT"),mat.Field<decimal>("MATERIAL"),mat.Field<decimal>("WEIGHT"),mat.Field<decimal>("UllageRate"),mat.Field<string>("PICTURE_ID")
                       group mat by new
                       {
                           ProviderE = mat.Field<string>("PROVIDER"),
                           ItemCodeE = mat.Field<string>("ITEM_CODE"),
                           ItemNameE = mat.Field<string>("ITEM_NAME"),
                           ItemSpecE = mat.Field<string>("ITEM_SPEC"),
                           ItemUnitE = mat.Field<string>("UNIT"),
                           ItemPriceE = mat.Field<decimal>("MATERIAL"),
                           ItemWeightE = mat.Field<decimal>("WEIGHT"),
                           ItemUllageRateE = mat.Field<decimal>("UllageRate"),
                           ItemPictureIDE = mat.Field<string>("PICTURE_ID"),
                           ItemTenderLevel = mat.Field<string>("Tenderlevel")
                       }
                       into newMaterialGrp
                       select newMaterialGrp;

            // These totals are local to one build. Amounts and unit prices are not totalled,
            // because lines may have different units.
            decimal NoUllageTotalPriceAll = 0;
            decimal NoUllageWeightAll = 0;
            decimal sum_weightAll = 0;
            decimal UllageFeeAll = 0;
            decimal TranPortFeeAll = 0;
            decimal CalculateCustodyFeeAll = 0;
            decimal SafeKeepingFeeAll = 0;

            DataRow row;
           
            // GroupBy yields groups in the order their keys first appear, so output lines follow
            // the orderby sequence above.
            foreach (var mgrp in mgroup)
            {
                row = ReportDataTable.NewRow();
                row.SetField<string>("provider", mgrp.Key.ProviderE);
                row.SetField<string>("material_code", mgrp.Key.ItemCodeE);
                // Trim throws if the name or spec is null, so both fields must be filled.
                row.SetField<string>("material_name", mgrp.Key.ItemNameE.Trim());
                row.SetField<string>("Specification", mgrp.Key.ItemSpecE.Trim());
                row.SetField<string>("unit", mgrp.Key.ItemUnitE);

                // The no-loss amount is stored in the row at once, because sum_amount is
                // overwritten on the next step. Later formulas read the stored value back from the
                // row.
                decimal sum_amount = mgrp.Sum(p => p.Field<decimal>("AMOUNT"));
                row.SetField<decimal>("NoUllageAmount", sum_amount); //不含损耗数量
                // Loss rate is a percentage: 200 units at rate 2 gives 200 + 200 × 0.02 = 204.
                sum_amount = sum_amount+ sum_amount * (mgrp.Key.ItemUllageRateE / 100); //不含损耗数量+损耗数量

                row.SetField<decimal>("sum_amount", sum_amount);

                // The three handling fees are added up over the group's source rows rather than
                // derived from price or amount.
                var tranPortFee = mgrp.Sum(p => p.Field<decimal>("TranPortFee"));
                row.SetField<decimal>("TranPortFee", tranPortFee);

                var calculateCustodyFee = mgrp.Sum(p => p.Field<decimal>("CalculateCustodyFee"));
                row.SetField<decimal>("CalculateCustodyFee", calculateCustodyFee);

                var safeKeepingFee = mgrp.Sum(p => p.Field<decimal>("SafeKeepingFee"));
                row.SetField<decimal>("SafeKeepingFee", safeKeepingFee);

                // The rate is written as the stored percentage, for example 2, not as the 0.02
                // used in the formulas.
                row.SetField<decimal>("UllageRate", mgrp.Key.ItemUllageRateE);
                // Loss fee = rate/100 × price × amount without loss; price 50, amount 200, rate 2
                // gives 200.
                var ullageFee = mgrp.Key.ItemUllageRateE / 100 * mgrp.Key.ItemPriceE * row.Field<decimal>("NoUllageAmount");
                row.SetField<decimal>("UllageFee", ullageFee);
                UllageFeeAll += ullageFee;


                // Price 50 with a no-loss amount of 200 gives a no-loss total of 10000. Adding the
                // loss fee of 200 gives a sum_material of 10200.
                row.SetField<decimal>("material", mgrp.Key.ItemPriceE);
                row.SetField<decimal>("NoUllageTotalPrice", mgrp.Key.ItemPriceE *row.Field<decimal>("NoUllageAmount"));

                // Total material cost equals the no-loss price total plus the loss fee, which is
                // the same as price × sum_amount.
                row.SetField<decimal>("sum_material", mgrp.Key.ItemPriceE * row.Field<decimal>("NoUllageAmount")
                                                       + ullageFee);


                // Only the no-loss part is accumulated here. The loss part goes into UllageFeeAll,
                // and the two are recombined on the total row.
                NoUllageTotalPriceAll += row.Field<decimal>("NoUllageTotalPrice");

                row.SetField<decimal>("weight", mgrp.Key.ItemWeightE);
                // The no-loss weight is unit weight times amount, so 1.5 × 200 gives 300.
                row.SetField<decimal>("NoUllageWeight", mgrp.Key.ItemWeightE * row.Field<decimal>("NoUllageAmount"));

                // Weight including loss: unit weight 1.5, amount 200, rate 2 gives 306.
                row.SetField<decimal>("sum_weight", mgrp.Key.ItemWeightE * row.Field<decimal>("NoUllageAmount") * (1 + mgrp.Key.ItemUllageRateE / 100));
               
                // The fee totals add the group sums already computed above, so each source row's
                // fee is counted once.
                TranPortFeeAll = TranPortFeeAll + tranPortFee;
                CalculateCustodyFeeAll = CalculateCustodyFeeAll + calculateCustodyFee;
                SafeKeepingFeeAll = SafeKeepingFeeAll + safeKeepingFee;

                row.SetField<string>("PICTURE_ID", mgrp.Key.ItemPictureIDE);
              
                row.SetField<string>("Tenderlevel", mgrp.Key.ItemTenderLevel);

                // Both weight totals read back the row values, so they match exactly what is
                // displayed on each line.
                NoUllageWeightAll += row.Field<decimal>("NoUllageWeight");
                sum_weightAll += row.Field<decimal>("sum_weight");

                ReportDataTable.Rows.Add(row);
            }

            // A total row is added only when at least one material line exists, so empty input
            // yields an empty table.
            if (ReportDataTable != null && ReportDataTable.Rows.Count > 0)
            {
                // The total row fills only the name and the summed fee, price-total and weight
                // columns. Amount, price, unit and rate stay null on it.
                DataRow rowSum = ReportDataTable.NewRow();

                rowSum.SetField<string>("material_name", "合计");
                rowSum.SetField<decimal>("NoUllageTotalPrice", NoUllageTotalPriceAll);

                rowSum.SetField<decimal>("NoUllageWeight", NoUllageWeightAll);
                rowSum.SetField<decimal>("sum_weight", sum_weightAll);
                rowSum.SetField<decimal>("UllageFee", UllageFeeAll);

                rowSum.SetField<decimal>("TranPortFee", TranPortFeeAll);
                rowSum.SetField<decimal>("CalculateCustodyFee", CalculateCustodyFeeAll);
                rowSum.SetField<decimal>("SafeKeepingFee", SafeKeepingFeeAll);

                // The total material cost is rebuilt from the two accumulated parts rather than
                // summed per row; both give the same result.
                rowSum.SetField<decimal>("sum_material", NoUllageTotalPriceAll + UllageFeeAll);

                ReportDataTable.Rows.Add(rowSum);
            }               
           
          

        }

        #region SetDataTableColumns()
        /// <summary>
        /// 添加列
        /// </summary>
        protected void SetDataTableColumns()
        {
            // A fresh, unnamed table is created here, so calling this method on a filled table
            // discards both its columns and its rows.
            ReportDataTable = new DataTable();
            System.Type strClass = string.Empty.GetType();
            System.Type decClass = ((decimal)0).GetType();
            // Column order here is independent of the order in which BuildReportDataTable fills
            // fields, because fields are set by name.
            AddColumn("provider", strClass, "供给方");
            AddColumn("material_code", strClass);
            AddColumn("material_name", strClass);
            AddColumn("unit", strClass);
            AddColumn("sum_amount", decClass);
            AddColumn("material", decClass);
            AddColumn("sum_material", decClass);
            AddColumn("weight", decClass);
            AddColumn("sum_weight", decClass);
            AddColumn("Specification", strClass, "推荐规格型号");
            AddColumn("PICTURE_ID", strClass, "图号");
            AddColumn("UllageRate", decClass, "损耗率");
            AddColumn("UllageFee", decClass, "损耗费");
            AddColumn("NoUllageAmount", decClass, "不含损耗数量");
            AddColumn("TranPortFee", decClass, "配送费");
            AddColumn("CalculateCustodyFee", decClass, "采保费");
            AddColumn("SafeKeepingFee", decClass, "卸车保管费");

            AddColumn("NoUllageTotalPrice", decClass, "不含损耗合计");
            AddColumn("NoUllageWeight", decClass, "不含损耗重量");
            // Tenderlevel is part of the grouping key, so materials that differ only in tender
            // level appear as separate lines.
            AddColumn("Tenderlevel", strClass, "招标级别");
        }
        #endregion
    }
}
