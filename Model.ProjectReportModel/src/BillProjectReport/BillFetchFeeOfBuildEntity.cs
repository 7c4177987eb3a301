/*
 * Builds the detailed summary table of installation fees for the build quantity tree. Each catalog
 * with children gets one row, and in bill mode each bill and each standalone fee directly under a
 * catalog also gets one. BuildReportDataTable stores the project, creates a CollectFeeCalculate
 * bound to it, then adds columns before rows. The columns come from the project's collect-fee
 * template, and the row writers only fill columns that exist. Catalog and bill rows take every
 * computed fee whose code matches a column, while standalone fee rows fill only the column
 * remembered in totalPriceCode. SetReportMode decides, before a build, whether bill and standalone
 * rows appear.
 */
using System;
using System.Data;
using Model.ProjectModel;
using static Base.BaseData.DefineEnum;
using System.Collections.Generic;
using Model.FeeTableModel;
using Business.CalculateFeeTable;
using Data.DataAccess;

namespace Model.ProjectReportModel.BillProjectReport
{
    /// <summary>
    /// 安装工程费汇总表（详细报表）
    /// </summary>
    class BillFetchFeeOfBuildEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// Code of the template column whose name contains 合计, found by SetDataTableColumns; it is
        /// the only fee column a standalone fee row fills.
        /// </summary>
        string totalPriceCode = string.Empty;
        private CollectFeeCalculate m_feeCalculate;
        private ProjectEntity m_project;
        /// <summary>
        /// True by default, so bill and standalone fee rows print unless SetReportMode receives a
        /// mode other than 清单.
        /// </summary>
        private bool m_isPrintBill = true;

        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            this.m_project = projectEntity;
            // Created on each build because it is bound to this project; SetDataTableDataRows uses
            // it to compute the fee breakdown of each catalog or bill.
            m_feeCalculate = new CollectFeeCalculate(m_project);
            ReportDataTable = new DataTable();
            // Columns must exist before rows are added, because AddDataRow checks HasColumn and
            // AddSingleFeeRow relies on totalPriceCode, which is set here.
            SetDataTableColumns();
            SetDataTableDataRows(m_project.BuildQuantityTable);
        }

        public override bool IsEmpty(ProjectEntity projectEntity)
        {
            // Empty means the build quantity table has no child data, whatever the report mode.
            return projectEntity.BuildQuantityTable.HasChildData()==false;
        }

        public override void SetReportMode(string strReportMode)
        {
            if (strReportMode == "清单")
            {
                m_isPrintBill = true;
            }
            else
            {
                m_isPrintBill = false;
            }
        }

        protected void SetDataTableDataRows(CatalogEntity catalogEntity)
        {
            List<QuantityBaseEntity> catalogList = catalogEntity.GetEnumerator();
             
            foreach (QuantityBaseEntity qty in catalogList)
            {
                // A catalog yields a row only when it has children; an empty catalog is neither a
                // bill nor a fee, so it falls through every branch and is skipped.
                if ( qty.TypeID == QuantityType.CATALOG 
                    && qty.HasChildData())
                {
                    CatalogEntity catalog = qty as CatalogEntity;
                    if (catalog != null)
                    {
                        CollectFeeEntity collectFee = m_feeCalculate.CalculateFeeTable(catalog);
                        AddDataRow(catalog.Code, catalog.Name, collectFee);
                     }
                }
                else if ( m_isPrintBill && qty.TypeID == QuantityType.BILL )
                {
                    BillEntity catalog = qty as BillEntity;
                    if (catalog != null)
                    {
                        CollectFeeEntity collectFee = m_feeCalculate.CalculateFeeTable(catalog);
                        AddDataRow(catalog.Code, catalog.Name, collectFee);
                    }
                }
                else if ( m_isPrintBill && qty.TypeID == QuantityType.SINGLEFEE 
                        && qty.Parent != null && qty.Parent.TypeID == QuantityType.CATALOG )
                {
                    // Only standalone fees whose parent is a catalog reach here; fees under any
                    // other parent are skipped.
                    SingleFeeEntity collectFee = qty as SingleFeeEntity;
                    if (collectFee != null)
                    {
                        // The total is recomputed as unit fee times amount, then rounded to the
                        // project's cost-table digits; for example 12.345 × 2 = 24.69, which
                        // becomes 24.7 with one digit.
                        decimal totalPrice = collectFee.SingleFee * collectFee.Amount;
                        AddSingleFeeRow(collectFee.Code, collectFee.Name, Math.Round(totalPrice, ProjectExtend.GetCostTableDigit(m_project))) ;
                    }
                }
            }
        }

        private void AddSingleFeeRow(string code, string name, decimal totalPrice  )
        {
            DataRow newRow = ReportDataTable.NewRow(); 
            newRow["ITEM_CODE"] = code;
            // Appends the 独立费 marker unless the name already contains it, so a name already
            // containing 独立费 is left unchanged.
            if (!name.Contains("独立费"))
            {
                name += "(独立费)";
            }
            newRow["ITEM_NAME"] = name;
            // Without a 合计 column the row carries only the code and the name.
            if (totalPriceCode.Length > 0)
            {
                newRow[totalPriceCode] =totalPrice;
            }
         
            ReportDataTable.Rows.Add(newRow); 
        }

        private void AddDataRow(string code, string name, CollectFeeEntity collectFee  )
        {
            DataRow newRow = ReportDataTable.NewRow(); 
            newRow["ITEM_CODE"] = code;
            newRow["ITEM_NAME"] = name;
            // Each fee in the computed breakdown is matched to a column by its code; fees with no
            // matching column are dropped.
            List<CollectFeeEntity> fees = collectFee.GetEnumerator();
            foreach (CollectFeeEntity entity in fees)
            {
                if (HasColumn(entity.Code))
                {
                    newRow[entity.Code] = entity.Totalprice;
                }
            }
            ReportDataTable.Rows.Add(newRow); 
        }

        private bool HasColumn(string name)
        {
            // Exact, case-sensitive name comparison, scanning every column.
            foreach (DataColumn column in ReportDataTable.Columns)
            {
                if (column.ColumnName == name)
                {
                    return true;
                }
            }
            return false;
        }

        protected void SetDataTableColumns()
        {
            Type stringType = typeof(string);
            Type decimalType = typeof(decimal);
            AddColumn("ITEM_CODE", stringType);
            AddColumn("ITEM_NAME", stringType);
            foreach (KeyValuePair<string, FeeTableTemplate<CollectFeeEntity>> templateEntity in m_project.CollectFeeTable)
            {
                FeeTableTemplate<CollectFeeEntity> templateItem = templateEntity.Value;
                // Only the first template of build type with unknown tender type supplies columns,
                // and the break stops after it. With no such template, the table has just the code
                // and name columns.
                if (templateItem.Type == SpecialityType.BUILD && templateItem.TenderType == TenderType.UNKNOW_TYPE)
                {
                    CollectFeeEntity collectfeeEntity = templateItem.FeeEntity;
                    List<CollectFeeEntity> fees = new List<CollectFeeEntity>();
                    // Gathers the template's fee entities under Children into fees, and each one
                    // becomes a decimal column named by its code.
                    collectfeeEntity.GetEnumerator(ref fees, collectfeeEntity.Children);
                    foreach (CollectFeeEntity entity in fees)
                    {
                        AddColumn(entity.Code, decimalType);
                        // If several names contain 合计, the last one seen wins.
                        if (entity.Name.Contains("合计"))
                        {
                            totalPriceCode = entity.Code;
                        }
                    }
                    break;
                }
            }
        }
    }
}
