/*
 * Lists every equipment and material item with a nonzero amount found under a project's build and
 * install quantity tables. Equipment comes first, then materials; each group has a head row, its
 * item rows and a 小计 row, and a 合计 row closes the table. GetContainer wraps both tables in one
 * fresh catalog so a single CommonEditFunction query covers them. IsEmpty repeats the same two
 * filtered queries, so it agrees with BuildReportDataTable on whether any rows will exist.
 */
using System.Collections.Generic;
using System.Data;
using Model.ProjectModel;
using UI.Project.CommonForm;
using static Base.BaseData.DefineEnum;

namespace Model.ProjectReportModel.BillProjectReport
{
    /// <summary>
    /// 清单计价材料设备表：建筑、安装工程中数量不为0的全部设备与材料（不分供给方），
    /// 设备类、材料类各列小计，末行为合计
    /// </summary>
    class IpdProjectBillMaterialEquipment : ProjectReportBaseEntity
    {
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            ReportDataTable = new DataTable(Code);
            AddColumn("ITEM_CODE", typeof(string));
            AddColumn("ITEM_NAME", typeof(string));
            AddColumn("SPECIFICATION", typeof(string), "规格型号");
            AddColumn("UNIT", typeof(string));
            AddColumn("SUM_AMOUNT", typeof(decimal));
            AddColumn("PRICE", typeof(decimal));
            AddColumn("SUM_PRICE", typeof(decimal));
            AddColumn("PROVIDER", typeof(string), "供给方");

            QuantityBaseEntity container = GetContainer(projectEntity);
            // Zero-amount items are dropped here and again in IsEmpty; the two filters must stay
            // identical or IsEmpty and the built table could disagree.
            List<EquipmentEntityLst> equipmentList = CommonEditFunction.GetEquipment(container, false).FindAll(p => p.Amount != 0);
            List<MaterialEntityLst> materialList = CommonEditFunction.GetMaterial(container, false).FindAll(p => p.Amount != 0);

            // totalPrice only gathers the values returned by AddSumRow, so the grand total always
            // equals the sum of the printed 小计 rows.
            decimal totalPrice = 0;
            if (equipmentList.Count > 0)
            {
                AddHeadRow("一", "设备类");
                decimal subTotal = 0;
                foreach (EquipmentEntityLst p in equipmentList)
                {
                    AddDataRow(p.Code, p.Name, p.Specification, p.Unit, p.Amount, p.EquMarketPrice, p.TotalMarketPrice, p.Provider);
                    subTotal += p.TotalMarketPrice;
                }
                totalPrice += AddSumRow("小计", subTotal);
            }
            if (materialList.Count > 0)
            {
                // Group numbering follows what is shown: with no equipment, the materials group is
                // numbered 一 instead of 二.
                AddHeadRow(equipmentList.Count > 0 ? "二" : "一", "材料类");
                decimal subTotal = 0;
                foreach (MaterialEntityLst p in materialList)
                {
                    AddDataRow(p.Code, p.Name, p.Specification, p.Unit, p.Amount, p.MatMarketPrice, p.TotalMarketPrice, p.Provider);
                    subTotal += p.TotalMarketPrice;
                }
                totalPrice += AddSumRow("小计", subTotal);
            }
            // Rows.Count is zero only when both groups were skipped, so an empty report gets no 合计
            // row; with subtotals of 100 for equipment and 50 for materials, 合计 is 150.
            if (ReportDataTable.Rows.Count > 0)
            {
                AddSumRow("合计", totalPrice);
            }
        }

        public override bool IsEmpty(ProjectEntity projectEntity)
        {
            QuantityBaseEntity container = GetContainer(projectEntity);
            return CommonEditFunction.GetEquipment(container, false).FindAll(p => p.Amount != 0).Count == 0
                && CommonEditFunction.GetMaterial(container, false).FindAll(p => p.Amount != 0).Count == 0;
        }

        /// <summary>
        /// 建筑、安装工程表放在同一目录下，两表的设备材料合并统计
        /// </summary>
        private QuantityBaseEntity GetContainer(ProjectEntity projectEntity)
        {
            // A new catalog is built on every call, so BuildReportDataTable and IsEmpty each work
            // on their own container holding the build table and then the install table as
            // children.
            QuantityBaseEntity container = QuantityFactory.GetInstance(QuantityType.CATALOG, projectEntity);
            container.Children.Add(projectEntity.BuildQuantityTable);
            container.Children.Add(projectEntity.InstallQuantityTable);
            return container;
        }

        /// <summary>
        /// Head rows fill only the group number and group name.
        /// </summary>
        private void AddHeadRow(string code, string name)
        {
            DataRow row = ReportDataTable.NewRow();
            row["ITEM_CODE"] = code;
            row["ITEM_NAME"] = name;
            ReportDataTable.Rows.Add(row);
        }

        private void AddDataRow(string code, string name, string specification, string unit, decimal amount, decimal price, decimal sumPrice, string provider)
        {
            DataRow row = ReportDataTable.NewRow();
            row["ITEM_CODE"] = code;
            row["ITEM_NAME"] = name;
            row["SPECIFICATION"] = specification;
            row["UNIT"] = unit;
            row["SUM_AMOUNT"] = amount;
            row["PRICE"] = price;
            row["SUM_PRICE"] = sumPrice;
            row["PROVIDER"] = provider;
            ReportDataTable.Rows.Add(row);
        }

        /// <summary>
        /// Returns the amount it writes, so a caller can add the row's value to a running total in
        /// the same expression.
        /// </summary>
        private decimal AddSumRow(string name, decimal sumPrice)
        {
            DataRow row = ReportDataTable.NewRow();
            row["ITEM_NAME"] = name;
            row["SUM_PRICE"] = sumPrice;
            ReportDataTable.Rows.Add(row);
            return sumPrice;
        }
    }
}
