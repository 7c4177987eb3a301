/*
 * Builds a labor, material or machine listing table for a project, with one section for the build
 * catalog and one for the install catalog, filtered by the public LsmType field. For each section
 * that has items, BuildReportDataTable adds a heading row, then one row per item from
 * CommonEditFunction.GetStuffMachine, then the total rows from AddTotal. SetDataTableLsmDataRows
 * and AddTotal share the totalPriceAll field, so a section's item rows must be written before its
 * totals. IsEmpty walks both catalog trees separately with HasLSM to tell whether any ration
 * carries an item of the chosen type.
 */
using System.Collections.Generic;
using System.Data;

using UI.Project.CommonForm;
using Base.BaseData;
using Model.ProjectModel;

using Base.BaseSetting;

namespace Model.ProjectReportModel.RationProjectReport
{
    /// <summary>
    /// 人机材分析表
    /// </summary>
    public class LabourMaterialMachineReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// Must be set before building. Left at UNKNOW_TYPE, HasLSM finds nothing, the type name is
        /// empty and AddTotal's total stays 0.
        /// </summary>
        public DefineEnum.LsmType LsmType = DefineEnum.LsmType.UNKNOW_TYPE;
        /// <summary>
        /// Sum of TotalMarketPrice over the current section's listed items. SetDataTableLsmDataRows
        /// writes it and AddTotal reads it.
        /// </summary>
        private decimal totalPriceAll = 0;

        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            ReportDataTable = new DataTable(this.Code);
            SetDataTableColumns();
            List<LSMEntityLst> list = new List<LSMEntityLst>();
            list = CommonEditFunction.GetStuffMachine(projectEntity.BuildQuantityTable, LsmType);
            // A catalog with no items adds no heading, rows or totals.
            if (list.Count > 0)
            {
                this.InsertTypeContent("建筑" + GetLsmTypeName() + ":");
                this.SetDataTableLsmDataRows(list);
                this.AddTotal(projectEntity.BuildQuantityTable);              

            }
            //添加空白行
            if (ReportDataTable.Rows.Count > 0)
            {
                // The separator is added only when the build section wrote something, so an empty
                // build section leaves no leading blank row.
                AddBlankRow();
            }
            list = CommonEditFunction.GetStuffMachine(projectEntity.InstallQuantityTable, LsmType);
            if (list.Count > 0)
            {
                this.InsertTypeContent("安装" + GetLsmTypeName() + ":");
                this.SetDataTableLsmDataRows(list);
                this.AddTotal(projectEntity.InstallQuantityTable);
            }
        }

        public override bool IsEmpty(ProjectEntity projectEntity)
        {
            // True only when neither catalog tree holds a matching item.
            if (!HasLSM(projectEntity.InstallQuantityTable) && !HasLSM(projectEntity.BuildQuantityTable))
            {
                return true;
            }
            return false;
        }

        private bool HasLSM(QuantityBaseEntity qtyBase)
        {
            // Only ration nodes are checked for items, but every node's children are still
            // searched.
            if (qtyBase.TypeID == DefineEnum.QuantityType.RATION)
            {
                RationEntity ration = qtyBase as RationEntity;

                // Under UNKNOW_TYPE no filter is applied and the node counts as having nothing.
                List<LSMEntity> ltEntity = LsmType != DefineEnum.LsmType.UNKNOW_TYPE ? ration.LsmList.FindAll(p => p.LsmType == LsmType) : null;
                if (ltEntity != null && ltEntity.Count > 0)
                {
                    return true;
                }
            }

            // Depth-first search that stops at the first matching descendant.
            foreach (QuantityBaseEntity child in qtyBase.Children)
            {
                if (HasLSM(child))
                {
                    return true;
                }
            }
            return false;
        }

        private string GetLsmTypeName()
        {
            switch (LsmType)
            {
                case DefineEnum.LsmType.LABOR:
                    return "人工";

                case DefineEnum.LsmType.STURFF:
                    return "材料";

                case DefineEnum.LsmType.MACHINE:
                    return "机械";

                default:
                    // UNKNOW_TYPE and any other value give an empty name, so a heading reads as
                    // just the specialty and the colon.
                    return "";
            }
        }

        #region SetDataTableColumns()
        /// <summary>
        /// 添加列
        /// </summary>
        protected void SetDataTableColumns()
        {
            System.Type strClass = string.Empty.GetType();
            System.Type decClass = ((decimal)0).GetType();
            AddColumn("Code", strClass);
            AddColumn("Name", strClass);
            AddColumn("Unit", strClass);
            AddColumn("Amount", decClass);
            AddColumn("MarketPrice", decClass);
            AddColumn("TotalPrice", decClass);
                       
        }
        #endregion

        #region 人机材分析表

        /// <summary>
        /// 设置人机材分析表数据
        /// </summary>
        /// <param name="list"></param>
        protected void SetDataTableLsmDataRows(List<LSMEntityLst> list)
        {
            // Reset here so that the install section's sum does not include the build section's
            // items.
            totalPriceAll = 0;
            DataRow row;
            foreach (LSMEntityLst lsm in list)
            {
                row = ReportDataTable.NewRow();
                row["Code"] = lsm.Code;
                row["Name"] = lsm.Name;
                row["Unit"] = lsm.Unit;
                row["Amount"] = lsm.Amount;
                row["MarketPrice"] = lsm.MarketPrice;
                row["TotalPrice"] = lsm.TotalMarketPrice;

                // Running sum that AddTotal uses as the listed-items subtotal.
                totalPriceAll += lsm.TotalMarketPrice;

                this.ReportDataTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// 插入一个类型(人、材、机) 声明
        /// </summary>
        /// <param name="strType"></param>
        protected void InsertTypeContent(string strType)
        {
            DataRow row = ReportDataTable.NewRow();
            // Only Name is set, so the numeric columns stay null.
            row["Name"] = strType;
            this.ReportDataTable.Rows.Add(row);
        }

        /// <summary>
        /// 添加小计、合计
        /// </summary>
        /// <param name="catalog"></param>
        protected void AddTotal(CatalogEntity catalog)
        {
            // Catalog-level fee for the chosen type. It stays 0 for UNKNOW_TYPE.
            decimal total = 0;
            switch (LsmType)
            {
                case DefineEnum.LsmType.LABOR:
                    total = catalog.LaborFee;
                    break;
                case DefineEnum.LsmType.MACHINE:
                    total = catalog.MachineFee;
                    break;
                case DefineEnum.LsmType.STURFF:
                    total = catalog.StuffFee;
                    break;
            }

            // The part of the catalog fee not covered by the listed items, passed through RoundAs
            // with 4 before the zero test.
            decimal measurefee = NumberExtend.RoundAs( total - totalPriceAll, 4);
            // The blank row separates the item rows from the total rows.
            if (ReportDataTable.Rows.Count > 0)
            {
                AddBlankRow();
            }
            DataRow row = ReportDataTable.NewRow();

            // When the listed items account for the whole fee, a single total row is written.
            if (measurefee == 0)
            {
                row["Name"] = "合计";
                row["TotalPrice"] = totalPriceAll;
                this.ReportDataTable.Rows.Add(row);
            }
            else
            {
                // Otherwise three rows are written. For example, a catalog LaborFee of 1000
                // against listed items summing 987.5 gives a subtotal of 987.5, an other-fee row
                // of 12.5 and a total of 1000.
                row["Name"] = "小计";
                row["TotalPrice"] = totalPriceAll;
                this.ReportDataTable.Rows.Add(row);

                row = ReportDataTable.NewRow();
                row["Name"] = "其他" + GetLsmTypeName() + "费";
                row["TotalPrice"] = measurefee;
                this.ReportDataTable.Rows.Add(row);

                row = ReportDataTable.NewRow();
                row["Name"] = "合计";
                row["TotalPrice"] = total;
                this.ReportDataTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// 添加空白数据行
        /// </summary>
        protected void AddBlankRow()
        {
            DataRow row = ReportDataTable.NewRow();
            // Name gets a single space, unlike a row left fully null.
            row["Name"] = " ";
            this.ReportDataTable.Rows.Add(row);
        }
        #endregion
    }
}
