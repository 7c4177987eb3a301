/*
 * Lists ration items with their quantity formulas for the building, installation and demolition
 * tables. A top-level catalog that holds ration quantities gets a header row with its name. Each
 * direct child catalog that holds rations then gets a code-plus-name header, followed by one row
 * per ration found through that child's enumerator. CheckCatalogHasQuantity gates both levels. The
 * combination column is taken from the ration's bill parent when it has one, otherwise from the
 * ration itself.
 */
using Base.BaseData;
using Base.BaseSetting;
using Model.ProjectModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Model.ProjectReportModel.RationProjectReport
{
    public class QuantityFormulaReportEntity : ProjectReportBaseEntity
    {
        #region 重写基类方法

        override public void BuildReportDataTable(ProjectEntity projectEntity)
        {
            // The table is named after the report's Code.
            ReportDataTable = new DataTable(Code);
            SetDataTableColumns();

            // The three tables are processed in this order, so their blocks appear in the report
            // in the same order.
            LoadCatalogDataRows(projectEntity.BuildQuantityTable);
            LoadCatalogDataRows(projectEntity.InstallQuantityTable);
            LoadCatalogDataRows(projectEntity.BackoutQuantityTable);
        }

        private void LoadCatalogDataRows(CatalogEntity catalog)
        {
            if (CheckCatalogHasQuantity(catalog, DefineEnum.QuantityType.RATION))
            {
                DataRow dataRow = ReportDataTable.NewRow();
                dataRow["CatalogName"] = catalog.Name;
                ReportDataTable.Rows.Add(dataRow);
                // Only the direct children are walked here. Rations deeper down come in through
                // each child's enumerator.
                LoadCatalogDataRows(catalog.Children);
            }
        }

        private void LoadCatalogDataRows(List<QuantityBaseEntity> catalogChildList)
        {
            // The foreach casts each child to CatalogEntity, so the children list must hold
            // catalogs only; any other entry throws InvalidCastException.
            foreach (CatalogEntity catalog in catalogChildList)
            {
                if (CheckCatalogHasQuantity(catalog, DefineEnum.QuantityType.RATION))
                {
                    DataRow dataRow = ReportDataTable.NewRow();
                    dataRow["CatalogName"] = catalog.Code + " " + catalog.Name;
                    ReportDataTable.Rows.Add(dataRow);
                    // Keeps only the ration items returned by the child catalog's enumerator.
                    List<QuantityBaseEntity> rationList = catalog.GetEnumerator().FindAll(p => p is RationEntity).Select(p => p).ToList();
                    LoadDataTableDataRows(rationList);
                }
            }
        }

        private void LoadDataTableDataRows(List<QuantityBaseEntity> rationList)
        {
            // Numbering restarts at 1 for each child catalog. The Code column is string-typed, so
            // it stores "1", "2" and so on.
            int i = 1;
            foreach (RationEntity ration in rationList)
            {
                DataRow dataRow = ReportDataTable.NewRow();
                dataRow["Code"] = i;
                dataRow["CatalogName"] = ration.Parent.Code + " " + ration.Parent.Name;

                #region 组合列取值

                // When the parent is a bill, the combination comes from the bill's
                // CombinationParent, and the cell stays empty (DBNull) if there is none. Otherwise
                // it comes from the ration's own CombinationParent, with "" when there is none.
                if (ration.Parent != null && ration.Parent.TypeID == DefineEnum.QuantityType.BILL)
                {
                    QuantityBaseEntity parent = ration.Parent.CombinationParent;
                    if (parent != null)
                    {
                        dataRow["Combina"] = parent.Code + " " + parent.Name;
                    }
                }
                else
                {
                    dataRow["Combina"] = ration.CombinationParent == null ? "" : ration.CombinationParent.Code + " " + ration.CombinationParent.Name;
                }

                #endregion

                dataRow["RationName"] = ration.Code + " " + ration.Name;
                dataRow["Formula"] = ration.Formula;
                dataRow["Amount"] = ration.Amount;
                dataRow["Unit"] = ration.Unit;
                dataRow["UnitPrice"] = ration.RationFee;
                dataRow["TotalPrice"] = ration.TotalRationFee;
                ReportDataTable.Rows.Add(dataRow);
                i++;
            }

        }

        #endregion

        /// <summary>
        /// 是否包含指定类型工程量
        /// </summary>
        private bool CheckCatalogHasQuantity(CatalogEntity catalog, DefineEnum.QuantityType curQtyType = DefineEnum.QuantityType.UNKNOW_TYPE)
        {
            // Returns true only if the catalog has child data and, unless the type is UNKNOW_TYPE,
            // at least one enumerated item has that TypeID. Both callers pass RATION.
            if (catalog.HasChildData())
            {
                if (curQtyType == DefineEnum.QuantityType.UNKNOW_TYPE) return true;
                List<QuantityBaseEntity> dtlstTemp = new List<QuantityBaseEntity>();
                dtlstTemp.AddRange(catalog.GetEnumerator().FindAll(p => p.TypeID == curQtyType));
                if (dtlstTemp.Count > 0) return true;
            }
            return false;
        }

        #region 构建报表数据集列

        protected void SetDataTableColumns()
        {
            Type stringType = string.Empty.GetType();
            Type decimalType = 0.00M.GetType();
            AddColumn("Code", stringType);
            AddColumn("CatalogName", stringType);
            AddColumn("Combina", stringType);
            AddColumn("RationName", stringType);
            AddColumn("Formula", stringType);
            AddColumn("Amount", decimalType);
            AddColumn("Unit", stringType);
            AddColumn("UnitPrice", decimalType);
            AddColumn("TotalPrice", decimalType);
        }

        #endregion
    }
}
