/*
 * Produces the building-and-installation cost summary from the project's build quantity tree.
 * BuildReportDataTable records whether the project is a bill rush repair, defines the columns and
 * walks the tree depth-first to collect catalog nodes. It then puts the tree root in front of them
 * and writes one row per collected catalog, followed by a blank row and a total row taken from the
 * root. The bill-rush flag and ShowAllCatalog are instance state read during the walk, so the flag
 * must be set before the walk starts.
 */
using System;
using System.Collections.Generic;
using Model.ProjectModel;
using System.Data;
using static Base.BaseData.DefineEnum;
using Base.BaseData;

namespace Model.ProjectReportModel.RationProjectReport
{
    /// <summary>
    /// 建筑安装工程费见 
    /// 用于建筑安装工程费用
    /// </summary>
    public class BuildSubseGatherReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// 构建报表数据表
        /// </summary>
        /// <param name="projectEntity"></param>
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            ReportDataTable = new DataTable(this.Code);
            // Must run before GetHasChildDataCatalogList, which reads this flag to skip zero-total
            // catalogs.
            m_isBillRushRapair = projectEntity.IsBillRushRepair();

            SetDataTableColumns();
            List<CatalogEntity> list = new List<CatalogEntity>();
            GetHasChildDataCatalogList(ref list, projectEntity.BuildQuantityTable);
            // The root is inserted only when at least one child catalog was collected, so list[0]
            // is the root whenever the list is non-empty; the total row below relies on that.
            if (list.Count > 0)
            {
                list.Insert(0, projectEntity.BuildQuantityTable);
            }

            SetDataTableDataRows(list);
        }

        /// <summary>
        /// 是否为空
        /// </summary>
        /// <param name="projectEntity"></param>
        /// <returns></returns>
        public override bool IsEmpty(ProjectEntity projectEntity)
        {
            // True when the build tree has no child data; a false result does not guarantee detail
            // rows, since the bill-rush skip can still drop every catalog.
            return projectEntity.BuildQuantityTable.HasChildData() == false;
        }

        private bool m_isBillRushRapair = false;

        /// <summary>
        /// 是否显示全部目录
        /// </summary>
        public bool ShowAllCatalog = false;

        /// <summary>
        /// 获取包含明细的目录列表
        /// </summary>
        /// <param name="list"></param>
        /// <param name="entity"></param>
        private void GetHasChildDataCatalogList(ref List<CatalogEntity> list, CatalogEntity entity)
        {
            // Pre-order depth-first walk: each catalog is added before its descendants, so rows
            // appear in tree order with parents above children.
            foreach (QuantityBaseEntity child in entity.Children)
            {
                if (child.TypeID == QuantityType.CATALOG && (ShowAllCatalog || child.HasChildData()))
                {
                    CatalogEntity catalog = child as CatalogEntity;

                    if (catalog != null)
                    {
                        // 账单抢修实际金额为0不参与计算
                        if (ShowAllCatalog == false && m_isBillRushRapair && catalog.TotalPrice == 0)
                        {
                            continue;
                        }

                        list.Add(catalog);
                        GetHasChildDataCatalogList(ref list, catalog);
                    }
                }
            }
        }

        /// <summary>
        /// 设置数据表的列名称
        /// </summary>
        protected void SetDataTableColumns()
        {
            string strValue = string.Empty;
            Type stringType = strValue.GetType();

            decimal decValue = 0;
            Type decType = decValue.GetType();

            this.AddColumn("OrderId", stringType);
            this.AddColumn("Name", stringType);
            this.AddColumn("TotalPrice", decType);
            this.AddColumn("EquipmentFee", decType);
            this.AddColumn("MaterialFee", decType);
            this.AddColumn("LaborFee", decType);
            this.AddColumn("TotalFund", decType);
            this.AddColumn("Unit", stringType);
            this.AddColumn("Amount", decType);
            this.AddColumn("Norm", decType);
            this.AddColumn("SpecialityType", stringType);
            this.AddColumn("Code", stringType);
            this.AddColumn("DiffTotalFee", decType, "价差合计");
            this.AddColumn("DiffNorm", decType, "价差指标");
            this.AddColumn("SubeID", stringType);
            this.AddColumn(ReportEntity.ITEM_STATUS_CODE, stringType, "费用编码");
            this.AddColumn("EquipmentFeeA", decType, "甲供设备购置费");
            this.AddColumn("EquipmentTransitFeeA", decType, "甲供设备运杂费");
            this.AddColumn("EquipmentFeeB", decType, "乙供设备购置费");
            this.AddColumn("EquipmentTransitFeeB", decType, "乙供设备运杂费");
        }

        /// <summary>
        /// 设置数据表的行记录信息
        /// </summary>
        protected void SetDataTableDataRows(List<CatalogEntity> list)
        {
            foreach (CatalogEntity entity in list)
            {
                DataRow row = ReportDataTable.NewRow();
                row[ReportEntity.ITEM_STATUS_CODE] = entity.ItemStatusCode;
                row["OrderId"] = entity.Code;
                row["Name"] = entity.Name;
                // TotalPrice and TotalFund both hold TotalPrice plus EquipmentFee; e.g. 1000 and
                // 200 give 1200 in each.
                row["TotalPrice"] = entity.TotalPrice + entity.EquipmentFee;
                row["EquipmentFee"] = entity.EquipmentFee;
                row["EquipmentFeeA"] = entity.EquipmentFeeA;
                row["EquipmentTransitFeeA"] = entity.EquipmentTransportMixFeeA;
                row["EquipmentFeeB"] = entity.EquipmentFeeB;
                row["EquipmentTransitFeeB"] = entity.EquipmentTransportMixFeeB;
                row["MaterialFee"] = entity.MaterialFee;
                row["LaborFee"] = entity.LaborFee;
                row["TotalFund"] = entity.EquipmentFee + entity.TotalPrice;
                row["Unit"] = entity.Unit;
                row["Amount"] = entity.Amount;
                // Per-unit figure: (EquipmentFee + TotalPrice) / Amount, e.g. (200 + 1000) / 4 =
                // 300; a zero Amount writes 0 instead of dividing.
                row["Norm"] = entity.Amount != 0 ? (entity.EquipmentFee + entity.TotalPrice) / entity.Amount : 0;
                row["SpecialityType"] = this.GetSpecialityType(entity.SpecialityType);
                row["Code"] = entity.Code;
                row["DiffTotalFee"] = entity.RationDiffTaxFee;
                // Taxed ration difference per unit, with the same zero-Amount guard.
                row["DiffNorm"] = entity.Amount != 0 ? entity.RationDiffTaxFee / entity.Amount : 0;
                // Links each row to the StorageGuid of the entity returned by the catalog's
                // GetLastCatalogParent.
                row["SubeID"] = entity.GetLastCatalogParent().StorageGuid;
                ReportDataTable.Rows.Add(row);
            }

            #region 空行及合计行
            // An empty row is always added after the detail rows, even when no catalogs were
            // collected.
            DataRow totalRow = ReportDataTable.NewRow();
            ReportDataTable.Rows.Add(totalRow);

            if (list.Count > 0)
            {
                CatalogEntity ce = list[0];
                if (null == ce)
                {
                    return;
                }

                // The total row copies the root entity's own values rather than summing the detail
                // rows above it.
                totalRow = ReportDataTable.NewRow();
                totalRow["Name"] = "合计";
                totalRow["TotalPrice"] = ce.TotalPrice + ce.EquipmentFee;
                totalRow["EquipmentFee"] = ce.EquipmentFee;
                totalRow["EquipmentFeeA"] = ce.EquipmentFeeA;
                totalRow["EquipmentTransitFeeA"] = ce.EquipmentTransportMixFeeA;
                totalRow["EquipmentFeeB"] = ce.EquipmentFeeB;
                totalRow["EquipmentTransitFeeB"] = ce.EquipmentTransportMixFeeB;
                totalRow["MaterialFee"] = ce.MaterialFee;
                totalRow["LaborFee"] = ce.LaborFee;
                totalRow["TotalFund"] = ce.EquipmentFee + ce.TotalPrice;
                totalRow["DiffTotalFee"] = ce.RationDiffTaxFee;
                totalRow["DiffNorm"] = ce.RationDiffTaxFee;
                ReportDataTable.Rows.Add(totalRow);
            }
            #endregion
        }

        /// <summary>
        /// 获取专业类型简码号
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private string GetSpecialityType(SpecialityType type)
        {
            // Maps the speciality to the short code written into the SpecialityType column; any
            // other value gives an empty string.
            switch (type)
            {
                case SpecialityType.BUILD:
                    return "1";

                case SpecialityType.INSTALL:
                    return "2";

                case SpecialityType.BACKOUT:
                    return "3";

                default:
                    return "";
            }
        }
    }
}
