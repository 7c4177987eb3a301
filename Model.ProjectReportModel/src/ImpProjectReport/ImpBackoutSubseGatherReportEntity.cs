/*
 * Lists the catalog nodes of the project's backout quantity table as a three-column table of code,
 * name and total price. The build first creates the columns, then walks the tree depth-first. It
 * collects every catalog node that reports child data and descends into each one it keeps. If
 * anything was found, the root table itself becomes the first row. Rows are written in the order
 * collected, so parents come before their children.
 */
using System.Collections.Generic;
using System.Data;
using Base.BaseData;
using Model.ProjectModel;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// 拆除工程分部工程汇总表
    /// </summary>
    class ImpBackoutSubseGatherReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// 创建报表数据
        /// </summary>
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            this.ReportDataTable = new DataTable(Code);
            // Columns must exist before rows are filled, because SetDataTableDataRows writes cells
            // by column name.
            SetDataTableColumns();
            var list = new List<CatalogEntity >();
            // The collection is pre-order: for a tree A(A.1, A.2), B the list becomes A, A.1, A.2,
            // B.
            GetHasChildDataCatalogList(ref list,projectEntity.BackoutQuantityTable);
            // The root row is added only when at least one descendant qualifies; otherwise the
            // table keeps its columns but has no rows at all.
            if (list.Count > 0)
            {
                list.Insert(0, projectEntity.BackoutQuantityTable);
            }
            SetDataTableDataRows(list);
        }

        /// <summary>
        /// 获到有子节点的目录项列表
        /// </summary>
        /// <param name="list"></param>
        /// <param name="entity"></param>
        private void GetHasChildDataCatalogList(ref List<CatalogEntity> list,CatalogEntity entity)
        {
           
            foreach (QuantityBaseEntity item in entity.Children)
            {
                // A child that fails this test is skipped together with its whole subtree, since
                // recursion only happens inside this branch.
                if(item.TypeID == Base.BaseData.DefineEnum.QuantityType .CATALOG  && item.HasChildData())
                {
                    var tag = item as CatalogEntity ;
                    // An item typed as CATALOG that is not a CatalogEntity is dropped together
                    // with its descendants.
                    if (tag != null)
                    {
                        list.Add(tag);
                        // The node is added before recursing, which keeps each parent ahead of its
                        // children in the report.
                        GetHasChildDataCatalogList(ref list, tag);
                    }

                }
            }
        }

        /// <summary>
        /// 设置数据行的数据
        /// </summary>
        /// <param name="list"></param>
        protected void SetDataTableDataRows(List<CatalogEntity> list)
        {
            foreach (var item in list)
            {
                var dataRow = this.ReportDataTable.NewRow();
                dataRow["ITEM_CODE"] = item.Code;
                dataRow["ITEM_NAME"] = item.Name;
                dataRow["TOTAL_FUND"] = item.TotalPrice;
                this.ReportDataTable.Rows.Add(dataRow);
            }
        }

        /// <summary>
        /// 设置DataTable的Column
        /// </summary>
        protected void SetDataTableColumns()
        {
            var stringType = string.Empty.GetType();
            var decimalType = 0m.GetType();
            AddColumn("ITEM_CODE", stringType);
            AddColumn("ITEM_NAME", stringType);
            AddColumn("TOTAL_FUND", decimalType);
        }
    }
}
