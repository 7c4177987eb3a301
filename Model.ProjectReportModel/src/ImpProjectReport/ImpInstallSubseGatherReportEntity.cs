/*
 * Builds a unit-project cost summary with one row per catalog that holds data, headed by the root
 * quantity table of the sub-project. The root table is chosen by SubProjectType. The catalog tree
 * is then walked depth-first to collect catalogs with child data, and each collected catalog
 * becomes one row of material, equipment and price totals.
 */
using System;
using System.Collections.Generic;
using Model.ProjectModel;
using System.Data;
using Base.BaseData;
using static Base.BaseData.DefineEnum;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// 技经汇总表中的 安装-单位工程、建筑-单位工程、环保-单位工程汇总表
    /// </summary>
    class ImpInstallSubseGatherReportEntity : ProjectReportBaseEntity
    {
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {

            
            //ReportDataTable
            this.ReportDataTable = new DataTable(this.Code);

            this.SetDataTableColumns();
            CatalogEntity tempEntity = null;
            // Substation, communication and any other type all fall back to the installation
            // table; only cable and overhead-line projects use their own tables.
            switch (projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType)
            {
                case SubProjectType.CABLES:
                    tempEntity = projectEntity.CablesQuantityTable;
                    break;
                case SubProjectType.OVERHEADLINES:
                    tempEntity = projectEntity.OverheadLinesQuantityTable;
                    break;
                case SubProjectType.SUBSTATION:
                    tempEntity = projectEntity.InstallQuantityTable;
                    break;
                case SubProjectType.COMMUNICATION:
                    tempEntity = projectEntity.InstallQuantityTable;
                    break;
                default:
                    tempEntity = projectEntity.InstallQuantityTable;
                    break;
            }

            List<CatalogEntity> catalogList = new List<CatalogEntity>();
            GetHasChildDataCatalogList(ref catalogList, tempEntity);
            // The root is prepended only when at least one nested catalog qualified, so it becomes
            // the first row; if none did, the table has columns but no rows.
            if (catalogList.Count > 0)
                catalogList.Insert(0, tempEntity);
            SetDataTableDataRows(catalogList);
        }

        /// <summary>
        /// 获取包含子目的目录
        /// </summary>
        /// <param name="list"></param>
        /// <param name="entity"></param>
        private void GetHasChildDataCatalogList(ref List<CatalogEntity> list, CatalogEntity entity)
        {
            //循环判断下层目录是否有子目录
            foreach (QuantityBaseEntity t in entity.Children)
            {
                // Only catalogs with child data are listed and descended into; a catalog without
                // child data is skipped along with all of its subcatalogs. The order is
                // depth-first with each parent before its children, e.g. A, A1, A2, B.
                if (t.TypeID == QuantityType.CATALOG && t.HasChildData())
                {
                    CatalogEntity catalogEntity = t as CatalogEntity;
                    if (catalogEntity != null)
                    {
                        list.Add(catalogEntity);
                        this.GetHasChildDataCatalogList(ref list, catalogEntity);
                    }
                }
            }
        }

        /// <summary>
        /// 设置表格行数据
        /// </summary>
        /// <param name="list"></param>
        protected void SetDataTableDataRows(List<CatalogEntity> list)
        {
            foreach (CatalogEntity catalog in list)
            {
                DataRow row = this.ReportDataTable.NewRow();
                row["ITEM_CODE"] = catalog.Code;
                row["ITEM_NAME"] = catalog.Name;    //费用项名称
                row["TOTAL_MATERIAL"] = catalog.MaterialFee;  //材料费小计
                // SumMount is the total price without materials, and TOTAL adds equipment on top:
                // TotalPrice 500, MaterialFee 200 and EquipmentFee 300 give SumMount 300,
                // TOTAL_MANPOWER_FUND 300 and TOTAL 800.
                row["SumMount"] = catalog.TotalPrice - catalog.MaterialFee;
                row["TOTAL_FUND"] = catalog.TotalPrice; //小计
                row["TOTAL_MANPOWER_FUND"] = catalog.EquipmentFee;
                row["RationDiffFee"] = catalog.RationDiffFee;  //定额价差
                row["TOTAL"] = catalog.TotalPrice + catalog.EquipmentFee;
                this.ReportDataTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// 设置表格列
        /// </summary>
        protected void SetDataTableColumns()
        {
            // Codes and names are string columns; every amount column is decimal, matching the
            // decimal values written by SetDataTableDataRows.
            Type CharType = "".GetType();
            Type decType = (0.0M).GetType();
            this.AddColumn("ITEM_CODE", CharType);//费用性质编号
            this.AddColumn("ITEM_NAME", CharType);//费用性质名称
            this.AddColumn("TOTAL_MATERIAL", decType);
            this.AddColumn("SumMount", decType);
            this.AddColumn("TOTAL_FUND", decType);
            this.AddColumn("TOTAL_MANPOWER_FUND", decType);
            this.AddColumn("RationDiffFee", decType, "编制年价差");//编制年价差
            this.AddColumn("TOTAL", decType);
        }
    }
}
