/*
 * Builds a flat tender bill table: each combination row is followed by its single-fee rows, and a
 * final sum row closes it. BuildReportDataTable rebuilds the table and its columns and resets
 * TotalPrice. It then walks combinations and their fee children in numeric OrderID order and
 * passes each one to quantityToDataRow. TotalPrice is shared state that only single fees add to,
 * and AddSumRow writes it once at the end. ConvertDataTable fills the same table from a prepared
 * DataTable instead, and it adds onto whatever TotalPrice already holds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Base.BaseData;
using Model.ProjectModel;
using Model.CommonModel;

namespace Model.ProjectReportModel.BillProjectReport
{
    public class TenderBillPartCalcReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// Running total of the single fees written so far, not of the combination rows.
        /// </summary>
        public decimal TotalPrice = 0;

        /// <summary>
        /// Starts from a fresh table named after Code on every call, so a rebuild never keeps
        /// earlier rows.
        /// </summary>
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            ReportDataTable = new DataTable(Code);
            SetDataTableColumns();

            TotalPrice = 0;

            // Leaves out combinations without an order number and those with zero amount, so no
            // row or fee appears for them.
            List<CombinationEntity> combinationList = projectEntity.GetAllCombination().FindAll(p => p.OrderID != "" && p.Amount != 0);

            // OrderID is sorted as a number, so "10" comes after "9". An ID that does not parse
            // counts as 0 and sorts first, and OrderBy is stable, so ties keep their project
            // order.
            var combinationEntities = combinationList.AsEnumerable().OrderBy(combination => StrToDecimal(combination.OrderID));
            foreach (CombinationEntity combination in combinationEntities)
            {
                quantityToDataRow(combination);

                // Only SingleFeeEntity children with an order number and a non-zero total are
                // listed under the combination.
                var singleFees =
                    from p in combination.Children.FindAll(p => p is SingleFeeEntity && p.OrderID != "" && (p as SingleFeeEntity).TotalSingleFee != 0)
                    select p as SingleFeeEntity;
                var singleFeeEntities = singleFees.ToList().AsEnumerable().OrderBy(singleFee => StrToDecimal(singleFee.OrderID));
                foreach (SingleFeeEntity singleFee in singleFeeEntities)
                {
                    quantityToDataRow(singleFee);
                    // Only fees are added here, since the combination's own TotalPrice is shown
                    // but not summed. For example, fees of 100 and 50 give a sum row of 150.
                    TotalPrice += singleFee.TotalSingleFee;
                }
            }

            AddSumRow(TotalPrice);
        }

        /// <summary>
        /// Writes one row from the TypeID branch. Any other quantity type adds no row.
        /// </summary>
        private void quantityToDataRow(QuantityBaseEntity qty)
        {
            if (qty.TypeID == Base.BaseData.DefineEnum.QuantityType.COMBINATION)
            {
                CombinationEntity combination = qty as CombinationEntity;
                DataRow ITEM = ReportDataTable.NewRow();
                ITEM.SetField("Number", combination.OrderID);
                // The Code cell stays empty for a combination whose code equals this literal.
                if (combination.Code != "投标清单部分")
                {
                    ITEM.SetField("Code", combination.Code);
                }
                ITEM.SetField("Name", combination.Name);
                ITEM.SetField("Unit", combination.Unit);
                ITEM.SetField("Amount", combination.Amount);
                ITEM.SetField("TotalPrice", combination.TotalPrice);
                ITEM.SetField("UnitPrice", combination.UnitPrice);
                ITEM.SetField("Remark", combination.Remark);

                ReportDataTable.Rows.Add(ITEM);
            }
            else if (qty.TypeID == Base.BaseData.DefineEnum.QuantityType.SINGLEFEE)
            {
                SingleFeeEntity singleFee = qty as SingleFeeEntity;
                DataRow ITEM = ReportDataTable.NewRow();
                ITEM.SetField("Number", singleFee.OrderID);
                ITEM.SetField("Code", singleFee.Code);
                ITEM.SetField("Name", singleFee.Name);
                ITEM.SetField("Unit", singleFee.Unit);
                ITEM.SetField("Amount", singleFee.Amount);
                // For a fee, the total and unit price come from TotalSingleFee and SingleFee
                // rather than from TotalPrice and UnitPrice.
                ITEM.SetField("TotalPrice", singleFee.TotalSingleFee);
                ITEM.SetField("UnitPrice", singleFee.SingleFee);
                ITEM.SetField("Remark", singleFee.Remark);

                ReportDataTable.Rows.Add(ITEM);
            }
        }

        /// <summary>
        /// Copies rows with the source "Num" column mapped to Number. TotalPrice is not reset here,
        /// so the sum row adds onto any earlier total.
        /// </summary>
        private void ConvertDataTable(DataTable dtTemp)
        {
            for (int i = 0; i < dtTemp.Rows.Count; i++)
            {
                DataRow ITEM = ReportDataTable.NewRow();
                ITEM["Number"] = dtTemp.Rows[i]["Num"];
                ITEM["Code"] = dtTemp.Rows[i]["Code"];
                ITEM["Name"] = dtTemp.Rows[i]["Name"];
                ITEM["Unit"] = dtTemp.Rows[i]["Unit"];
                ITEM["Amount"] = dtTemp.Rows[i]["Amount"];
                ITEM["TotalPrice"] = dtTemp.Rows[i]["TotalPrice"];
                ITEM["UnitPrice"] = dtTemp.Rows[i]["UnitPrice"];
                ITEM["Remark"] = dtTemp.Rows[i]["Remark"];

                // Only rows whose layer value reads "0" are summed, so nested rows appear in the
                // table but do not count twice.
                if ((dtTemp.Rows[i]["layer"] ?? "").ToString() == "0")
                {
                    TotalPrice += dtTemp.Rows[i].Field<decimal>("TotalPrice");
                }
                ReportDataTable.Rows.Add(ITEM);
            }

            AddSumRow(TotalPrice);
        }

        /// <summary>
        /// Only Number, holding a fixed label, and TotalPrice are set, and every other cell of the
        /// sum row stays empty.
        /// </summary>
        private void AddSumRow(decimal dSum)
        {
            DataRow sumRow = ReportDataTable.NewRow();
            sumRow.SetField("Number", "合计");
            sumRow.SetField("TotalPrice", dSum);
            ReportDataTable.Rows.Add(sumRow);
        }

        /// <summary>
        /// Returns 0 when parsing fails for any reason, for example "A1" gives 0 and "12" gives 12.
        /// This keeps sorting from throwing on bad order numbers.
        /// </summary>
        public decimal StrToDecimal(string strNum)
        {
            decimal d = 0;
            try
            {
                d = decimal.Parse(strNum);
            }
            catch
            { }
            return d;
        }

        /// <summary>
        /// Column names here must match the names the row builders pass to SetField.
        /// </summary>
        protected void SetDataTableColumns()
        {
            Type strType = string.Empty.GetType();
            Type decType = (0.0m).GetType();

            AddColumn("Number", strType);
            AddColumn("Code", strType);
            AddColumn("Name", strType);
            AddColumn("Unit", strType);
            AddColumn("Amount", decType);
            AddColumn("UnitPrice", decType);
            AddColumn("TotalPrice", decType);
            AddColumn("Remark", strType);
        }
    }
}
