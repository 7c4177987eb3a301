/*
 * Builds a report table that sums up the installation work of a project by category.
 * BuildReportDataTable first defines the columns. It then walks the project's install quantity
 * tree depth-first to collect category nodes, and puts the root node at the front of that list.
 * SetDataTableDataRows writes one row per collected category, then a blank row, then a total row
 * taken from the root. The walk reads m_isBillRushRapair, so it must run after the flag is set
 * from the project. ShowAllCatalog must be set before building, because it changes which
 * categories the walk keeps.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model.ProjectModel;
using Base.BaseData;
using static Base.BaseData.DefineEnum;

namespace Model.ProjectReportModel.RationProjectReport
{
    /// <summary>
    /// 设备安装工程专业汇总表
    /// </summary>
    public class InstallSubseGatherReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// Set from the project on each build. When true and ShowAllCatalog is false, categories
        /// whose TotalPrice is zero are left out.
        /// </summary>
        private bool m_isBillRushRapair = false;
        /// <summary>
        /// 是否将所有专业都显示，包括专业合计为0的专业类别
        /// </summary>
        public bool ShowAllCatalog = false;

        public InstallSubseGatherReportEntity()
        {
            
        }

        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            // The table is recreated on every call, so earlier results are discarded. The columns
            // are added before the null check, so a null project still yields an empty table with
            // its full schema.
            ReportDataTable = new DataTable(Code);
            SetDataTableColumns();

            if (projectEntity == null)
                return;

            m_isBillRushRapair = projectEntity.IsBillRushRepair();
            List<CatalogEntity> catalogList = new List<CatalogEntity>();
            // Pre-order walk: each category is listed before its own descendants.
            GetHasChildDataCatalogList(ref catalogList, projectEntity.InstallQuantityTable);

            if (catalogList.Count > 0)
            {
                // The root is inserted only when at least one category qualified. With none, the
                // list stays empty, and SetDataTableDataRows writes only the blank row and no
                // total row.
                catalogList.Insert(0, projectEntity.InstallQuantityTable);
            }

            SetDataTableDataRows(catalogList);
        }

        public override bool IsEmpty(ProjectEntity projectEntity)
        {
            // Emptiness depends only on whether the install table has child data; ShowAllCatalog
            // plays no part here.
            return !projectEntity.InstallQuantityTable.HasChildData();
        }
        /// <summary>
        /// 遍历设备安装工程节点，获得第一层有子节点数据的专业类别
        /// </summary>
        private void GetHasChildDataCatalogList(ref List<CatalogEntity> list, CatalogEntity entity)
        {
            // Children that are not categories are ignored. Recursion only goes into categories
            // that pass the filter, so a qualifying category under a rejected one is never
            // reached.
            foreach (QuantityBaseEntity currEntity in entity.Children)
            {
                if (currEntity.TypeID == QuantityType.CATALOG)
                {
                    if (ShowAllCatalog || currEntity.HasChildData())
                    {
                        // A node marked CATALOG that is not a CatalogEntity fails this cast, so it
                        // is skipped along with its subtree.
                        CatalogEntity catalogEntity = currEntity as CatalogEntity;

                        if (catalogEntity != null)
                        {
                            // When ShowAllCatalog is off and the flag is on, a category whose
                            // TotalPrice is 0 is skipped, together with its whole subtree.
                            if (!ShowAllCatalog && (m_isBillRushRapair && catalogEntity.TotalPrice == 0))
                                continue;

                            list.Add(catalogEntity);
                            GetHasChildDataCatalogList(ref list, catalogEntity);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 设置设备安装专业工程汇总表的列信息
        /// </summary>
        protected void SetDataTableColumns()
        {
            #region 添加数据类型列

            // Column types are taken from sample values: string for text columns and decimal for
            // money and quantity columns.
            Type stringDataType = String.Empty.GetType();
            decimal num = 0;
            Type decimalDataType = num.GetType();

            AddColumn("OrderId", stringDataType);
            AddColumn("Name", stringDataType);
            AddColumn("EquipmentFee", decimalDataType);
            AddColumn("TotalPrice", decimalDataType);
            AddColumn("MaterialFee", decimalDataType);
            AddColumn("LaborFee", decimalDataType);
            AddColumn("TotalFund", decimalDataType);
            AddColumn("Unit", stringDataType);
            AddColumn("Amount", decimalDataType);
            AddColumn("Norm", decimalDataType);
            AddColumn("SpecialityType", stringDataType);
            AddColumn("Code", stringDataType);
            AddColumn("DiffTotalFee", decimalDataType,"价差合计");
            AddColumn("DiffNorm", decimalDataType,"价差指标");
            AddColumn("SubeID", stringDataType);
            AddColumn(ITEM_STATUS_CODE, stringDataType, "费用编码");

            AddColumn("EquipmentFeeA", decimalDataType, "甲供设备购置费");
            AddColumn("EquipmentTransitFeeA", decimalDataType, "甲供设备运杂费");

            AddColumn("EquipmentFeeB", decimalDataType, "乙供设备购置费");
            AddColumn("EquipmentTransitFeeB", decimalDataType, "乙供设备运杂费");

            #endregion
        }


        protected void SetDataTableDataRows(List<CatalogEntity> list)
        {
            foreach (var pEntity in list)
            {
                DataRow row = ReportDataTable.NewRow();

                row[ITEM_STATUS_CODE] = pEntity.ItemStatusCode;
                // OrderId and Code both receive the entity's Code.
                row["OrderId"] = pEntity.Code;
                row["Name"] = pEntity.Name;
                row["EquipmentFee"] = pEntity.EquipmentFee;

                row["EquipmentFeeA"] = pEntity.EquipmentFeeA;
                row["EquipmentTransitFeeA"] = pEntity.EquipmentTransportMixFeeA;

                row["EquipmentFeeB"] = pEntity.EquipmentFeeB;
                row["EquipmentTransitFeeB"] = pEntity.EquipmentTransportMixFeeB;

                row["TotalPrice"] = pEntity.TotalPrice;
                row["MaterialFee"] = pEntity.MaterialFee;
                row["LaborFee"] = pEntity.LaborFee;
                // TotalFund adds the equipment fee to the total price; for example, 1000 + 250 =
                // 1250.
                row["TotalFund"] = pEntity.TotalPrice + pEntity.EquipmentFee;
                row["Unit"] = pEntity.Unit;
                row["Amount"] = pEntity.Amount;
                // Norm is the price per unit of Amount; for example, 1000 / 4 = 250. When Amount
                // is 0, the column gets 0 instead of the DivideByZeroException that decimal
                // division would throw.
                row["Norm"] = pEntity.Amount != 0 ? pEntity.TotalPrice / pEntity.Amount : 0;
                row["SpecialityType"] = GetSpecialityType(pEntity.SpecialityType);
                row["Code"] = pEntity.Code;
                row["DiffTotalFee"] = pEntity.RationDiffTaxFee;
                row["DiffNorm"] = pEntity.Amount != 0 ? pEntity.RationDiffTaxFee / pEntity.Amount : 0;
                // SubeID stores the StorageGuid of whatever GetLastCatalogParent returns for this
                // category.
                row["SubeID"] = pEntity.GetLastCatalogParent().StorageGuid;
                ReportDataTable.Rows.Add(row);
            }

            DataRow blankRow = null;

            //添加空行
            blankRow = ReportDataTable.NewRow();
            // A blank separator row is always added, even when the list is empty.
            ReportDataTable.Rows.Add(blankRow);

            if (list.Count > 0)
            {
                // list[0] is the root inserted by BuildReportDataTable. The total row repeats the
                // root's own amounts rather than adding up the rows above, since those rows hold
                // both parents and their children.
                var catalogEntity = list[0];

                if (null == catalogEntity)
                    return;

                //添加合计行
                blankRow = ReportDataTable.NewRow();
                blankRow["Name"] = "合计";
                blankRow["EquipmentFee"] = catalogEntity.EquipmentFee;

                blankRow["EquipmentFeeA"] = catalogEntity.EquipmentFeeA;
                blankRow["EquipmentTransitFeeA"] = catalogEntity.EquipmentTransportMixFeeA;

                blankRow["EquipmentFeeB"] = catalogEntity.EquipmentFeeB;
                blankRow["EquipmentTransitFeeB"] = catalogEntity.EquipmentTransportMixFeeB;

                blankRow["TotalPrice"] = catalogEntity.TotalPrice;
                blankRow["MaterialFee"] = catalogEntity.MaterialFee;
                blankRow["LaborFee"] = catalogEntity.LaborFee;
                blankRow["TotalFund"] = catalogEntity.TotalPrice + catalogEntity.EquipmentFee;
                blankRow["DiffTotalFee"] = catalogEntity.RationDiffTaxFee;
                // The total row leaves OrderId, Unit, Amount and Norm empty, but DiffNorm still
                // divides by the root's Amount.
                blankRow["DiffNorm"] = catalogEntity.Amount != 0 ? catalogEntity.RationDiffTaxFee / catalogEntity.Amount : 0;
                ReportDataTable.Rows.Add(blankRow);

            }
        }

        /// <summary>
        /// Maps the speciality to a one-character code: BUILD gives "1", INSTALL gives "2", BACKOUT
        /// gives "3". Any other value gives an empty string.
        /// </summary>
        private string GetSpecialityType(SpecialityType type)
        {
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
