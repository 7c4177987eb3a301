/*
 * Builds the single-fee quotation table. It collects SINGLEFEE entries sitting directly under a
 * CATALOG in every last-level catalog of the project. Entries sharing code, name, unit and unit
 * price are merged into one numbered row, and a 合计 row with the summed totals is appended. IsEmpty
 * searches for the same conditions (nonzero amount, catalog parent) through a recursive walk of
 * each last-level catalog. SetDataTableColumns has to run before any row is created, because rows
 * take their schema from the table.
 */
using System;
using System.Data;
using System.Linq;
using Base.BaseData;
using Model.ProjectModel;

namespace Model.ProjectReportModel.BillProjectReport
{
    /// <summary>
    /// 其他工程工单报价表
    /// </summary>
    public class OtherProjectBillQuotationsReportEntity : ProjectReportBaseEntity
    {
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            // The table is recreated on each call, so a rebuild never appends to rows from an
            // earlier build. SetDataTableColumns must follow before NewRow, since SetField on a
            // column the table lacks throws.
            ReportDataTable = new DataTable(Code);
            this.SetDataTableColumns();

            var lastDirectories = projectEntity.GetAllLastCatalog();
            // Only entries whose direct parent is a CATALOG are taken, so single fees nested under
            // other item types are left out.
            var singleFeeList = lastDirectories
                .SelectMany(p => p.GetEnumerator().FindAll(a => a.TypeID == DefineEnum.QuantityType.SINGLEFEE && a.Parent != null && a.Parent.TypeID == DefineEnum.QuantityType.CATALOG))
                .Select(p => p as SingleFeeEntity)
                .ToList();

            // Group SingleFee
            var singleFeeQuantity = from singleFee in singleFeeList
                                    where singleFee.Amount != 0
                                    orderby singleFee.Code, singleFee.Name, singleFee.Unit, singleFee.SingleFee // ensure order correct between match
                                    group singleFee by new
                                    {
                                        ItemCode = singleFee.Code,
                                        ItemName = singleFee.Name,
                                        ItemUnit = singleFee.Unit,
                                        ItemPrice = singleFee.SingleFee
                                    };

            decimal totalFee = 0.0M;
            int number = 0;
            // GroupBy keeps the order in which keys first appear, so the orderby above makes rows
            // come out sorted by code, name, unit and price. Zero-amount entries are dropped
            // before grouping, so a key whose entries are all zero gets no row.
            foreach (var groupedSingleFee in singleFeeQuantity)
            {
                number++;
                DataRow tempRow = ReportDataTable.NewRow();
                tempRow.SetField("Number", number.ToString());
                tempRow.SetField("Code", groupedSingleFee.Key.ItemCode);
                tempRow.SetField("Name", groupedSingleFee.Key.ItemName);
                tempRow.SetField("Unit", groupedSingleFee.Key.ItemUnit);
                // Example: two entries with the same key, amounts 2 and 3 at unit price 10, give
                // one row with Amount 5 and TotalFee 50.
                var amount = groupedSingleFee.Sum(p => p.Amount);
                tempRow.SetField("Amount", amount);
                tempRow.SetField("SingleFee", groupedSingleFee.Key.ItemPrice);
                tempRow.SetField("TotalFee", groupedSingleFee.Key.ItemPrice * amount);
                totalFee += tempRow.Field<decimal>("TotalFee");
                // Characteristics come from the group's first entry only. Each is written as
                // name:value, and entries after the first are separated by Environment.NewLine, so
                // two items give two lines.
                var characterItemList = groupedSingleFee.First().CharacterItemList;
                string characterString = "";
                foreach (var characterItem in characterItemList)
                {
                    if (characterString == "")
                    {
                        characterString += characterItem.CharacterName + ":" + characterItem.CharacterValue;
                    }
                    else
                    {
                        characterString += Environment.NewLine + characterItem.CharacterName + ":" + characterItem.CharacterValue;
                    }
                }
                tempRow.SetField("Character", characterString);
                ReportDataTable.Rows.Add(tempRow);
            }

            // The total row is added only when at least one group produced a row, so an empty
            // report gets no 合计 line.
            if (ReportDataTable != null && ReportDataTable.Rows.Count > 0)
            {
                var endRow = ReportDataTable.NewRow();
                endRow.SetField("Name", "合计");
                endRow.SetField("TotalFee", totalFee);
                ReportDataTable.Rows.Add(endRow);
            }
        }

        /// <summary>
        /// Returns false at the first last-level catalog that holds, at any depth, a single fee
        /// with nonzero amount under a catalog. It returns true otherwise, including when the
        /// project has no last-level catalogs.
        /// </summary>
        public override bool IsEmpty(ProjectEntity projectEntity)
        {
            var lastDirectories = projectEntity.GetAllLastCatalog();
            foreach (var lastDirectory in lastDirectories)
            {
                if (HasSingleFee(lastDirectory))
                {
                    return false;
                }
            }
            return true;
        }

        private void AddBlankRow()
        {
            DataRow tempRow = ReportDataTable.NewRow();
            ReportDataTable.Rows.Add(tempRow);
        }

        protected void SetDataTableColumns()
        {
            Type strType = string.Empty.GetType();
            decimal tempDecimal = 0.0M;
            Type decimalType = tempDecimal.GetType();

            AddColumn("Number", strType);
            AddColumn("Code", strType);
            AddColumn("Name", strType);
            AddColumn("Unit", strType);
            AddColumn("Amount", decimalType);
            AddColumn("SingleFee", decimalType);
            AddColumn("TotalFee", decimalType);
            // Remark is part of the schema, but BuildReportDataTable never fills it.
            AddColumn("Remark", strType);
            AddColumn("Character", strType);
        }

        /// <summary>
        /// Tests the node itself first, then recurses depth-first into Children, stopping at the
        /// first match.
        /// </summary>
        private bool HasSingleFee(QuantityBaseEntity quantity)
        {
            if (quantity.TypeID == DefineEnum.QuantityType.SINGLEFEE && quantity.Amount != 0 && quantity.Parent != null && quantity.Parent.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                return true;
            }
            else
            {
                foreach (var child in quantity.Children)
                {
                    if(HasSingleFee(child))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
