/*
 * Produces a flat annual price-difference detail table for one speciality. It picks the build or
 * install quantity tree according to the type given to the constructor. It then collects the
 * catalog nodes whose ration difference fee is nonzero and writes one row per node with its code,
 * name, untaxed and taxed difference, and item status code. The columns are defined before any
 * rows are added, so a missing tree leaves a table with columns but no rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Model.ProjectModel;
using static Base.BaseData.DefineEnum;
using Base.BaseData;

namespace Model.ProjectReportModel
{
    /// <summary>
    /// 年价差明细表报表类
    /// </summary>
    public class AnnualDifferenceDetailReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// Selects which quantity tree is read; any value other than INSTALL reads the build tree.
        /// </summary>
        private SpecialityType m_specialType = SpecialityType.BUILD;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="type"></param>
        public AnnualDifferenceDetailReportEntity(SpecialityType type) 
        {
            this.m_specialType = type;
        }

        /// <summary>
        /// 构建报表数据表
        /// </summary>
        /// <param name="projectEntity"></param>
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            #region 初始化表结构
            ReportDataTable = new DataTable(this.Code);
            this.SetDataTableColumns();
            #endregion

            #region 取得年价差调整明细
            CatalogEntity ce = projectEntity.BuildQuantityTable;
            if (this.m_specialType == SpecialityType.INSTALL)
            {
                ce = projectEntity.InstallQuantityTable;
            }
            if (ce == null)
            {
                return;
            }

            // Keeps only catalog-type nodes from the enumeration, then drops those with a zero
            // ration difference fee, so a tree whose catalogs all have zero difference yields an
            // empty table.
            List<CatalogEntity> listCatalog = ce.GetEnumerator().FindAll(
                p => p.TypeID == QuantityType.CATALOG).Select(p => p as CatalogEntity).ToList();
            listCatalog = listCatalog.FindAll(p => p.RationDiffFee != 0);
            for (int i = 0; i < listCatalog.Count; i++)
            {
                DataRow row = this.AddRow(listCatalog[i]);
                // The first surviving catalog keeps its amounts, but its name is replaced by a
                // fixed label; if the first catalog was filtered out, the label lands on whichever
                // catalog comes first after filtering.
                if (i == 0)
                {
                    row["Name"] = "整个工程";
                }
            }
            #endregion
        }

        /// <summary>
        /// 加行
        /// </summary>
        /// <param name="catalog">目录项</param>
        private DataRow AddRow(CatalogEntity catalog)
        {
            DataRow row = ReportDataTable.NewRow();
            row["Num"] = catalog.Code;
            row["Name"] = catalog.Name;
            row["Total"] = catalog.RationDiffFee;
            row["TotalWithTax"] = catalog.RationDiffTaxFee;
            row[ReportEntity.ITEM_STATUS_CODE] = catalog.ItemStatusCode;
            ReportDataTable.Rows.Add(row);
            return row;
        }

        /// <summary>
        /// 是否为空表
        /// </summary>
        /// <param name="projectEntity">工程实例</param>
        /// <returns>是/否</returns>
        public override bool IsEmpty(ProjectEntity projectEntity)
        {
            return false;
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

            this.AddColumn("Num", stringType, "序号");
            this.AddColumn("Name", stringType, "费用名称");
            this.AddColumn("Total", decType, "合价");
            this.AddColumn("TotalWithTax", decType, "含税合价");
            this.AddColumn(ReportEntity.ITEM_STATUS_CODE, stringType, "费用编码");
        }
    }
}
