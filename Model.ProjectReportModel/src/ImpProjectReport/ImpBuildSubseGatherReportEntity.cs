/*
 * Builds a flat summary table from the project's build quantity tree. BuildReportDataTable makes a
 * fresh table named by Code and adds six columns. It then walks the tree to collect the catalogs
 * that have child data and writes one row per collected catalog. Columns must be added before
 * rows, because each row's cells are written by column name.
 */
using Base.BaseData;
using Model.ProjectModel;
using System;
using System.Collections.Generic;
using System.Data;

namespace Model.ProjectReportModel.ImpProjectReport
{
    class ImpBuildSubseGatherReportEntity:ProjectReportBaseEntity
    {
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            ReportDataTable = new DataTable(Code);
            SetDataTableColumns();
            
            List<CatalogEntity> catalogEntityList = new List<CatalogEntity>();
            GetHasChildDataCatalogList(ref catalogEntityList, projectEntity.BuildQuantityTable);
            // The root is added only when some sub-catalog has data, and it goes first, so a tree
            // with no data gives a table with no rows.
            if (catalogEntityList.Count > 0)
            {
                catalogEntityList.Insert(0, projectEntity.BuildQuantityTable);
            }
            SetDataTableDataRows(catalogEntityList);
        }
        /// <summary>
        /// Walks the tree depth-first, listing each qualifying catalog before its descendants. A
        /// catalog without child data is skipped together with its whole subtree, e.g.
        /// root→A(data)→A1(data) and root→B(no data) gives [A, A1].
        /// </summary>
        private void GetHasChildDataCatalogList(ref List<CatalogEntity> list, CatalogEntity entity)
        {
            foreach (QuantityBaseEntity item in entity.Children)
            {
                if (item.TypeID == Base.BaseData.DefineEnum.QuantityType.CATALOG && item.HasChildData())
                {
                    CatalogEntity catlogEntity = item as CatalogEntity;
                    if (catlogEntity != null)
                    {
                        list.Add(catlogEntity);

                        GetHasChildDataCatalogList(ref list, catlogEntity);
                    }
                }

            }
        }
        protected void SetDataTableDataRows(List<CatalogEntity> list)
        {
            foreach (CatalogEntity catalog in list)
            {
                DataRow row = ReportDataTable.NewRow();
                row["ITEM_CODE"] = catalog.Code;
                row["ITEM_NAME"] = catalog.Name;
                row["TOTAL_FUND"] = catalog.TotalPrice;
                row["TOTAL_MATERIAL"] = catalog.MaterialFee;
                row["TOTAL_EQUIPMENT"] = catalog.EquipmentFee;
                // TOTAL gets the same TotalPrice value as TOTAL_FUND.
                row["TOTAL"] = catalog.TotalPrice;

                ReportDataTable.Rows.Add(row);
            }
        }
        protected void SetDataTableColumns()
        {
            Type stringType = string.Empty.GetType();
            Type decimalType = ((decimal)0).GetType();
            AddColumn("ITEM_CODE", stringType);
            AddColumn("ITEM_NAME", stringType);
            AddColumn("TOTAL_FUND", decimalType);
            AddColumn("TOTAL_MATERIAL", decimalType);
            AddColumn("TOTAL_EQUIPMENT", decimalType);
            AddColumn("TOTAL", decimalType);
            
        }
    }
}
