/*
 * Builds a report table with one row per catalog that has children and, when bill output is on,
 * one row per bill and per catalog-level single fee. It adds a decimal column for each fee code of
 * the project's install fee tables. SetReportMode decides whether bill and single-fee rows appear,
 * so it only takes effect when called before BuildReportDataTable. Column setup runs first and
 * records the total column. AddDataRow and AddSingleFeeRow rely on that column, and fee values
 * come from a CollectFeeCalculate made for the same project.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Business.CalculateFeeTable;
using Model.FeeTableModel;
using Model.ProjectModel;
using Model.ProjectReportModel.MainProjectReport;

namespace Model.ProjectReportModel.BillProjectReport
{
    /// <summary>
    /// 比选报价文示范报价表七（服务项目一(固定独立费费率)）的报表内部处理类
    /// </summary>
    internal class BillFetchFeeOfFixEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// Code of the fee column whose name contains 合计. It stays empty when no such column is
        /// found, and then single-fee rows carry no amount.
        /// </summary>
        private string totalPriceCode = string.Empty;  //比选报价表费用合计列名称
        /// <summary>
        /// True by default, so bill and single-fee rows are output unless SetReportMode is given
        /// another mode.
        /// </summary>
        private bool m_isPrintBill = true;  //是否输出清单条目
        private CollectFeeCalculate m_feeCalculate;  //费用计算引擎
        private ProjectEntity m_project;  //项目实体类

        /// <summary>
        /// 建立报表的数据集
        /// </summary>
        /// <param name="projectEntity">报表使用的工程项目数据结构实体类</param>
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            m_project = projectEntity;
            m_feeCalculate = new CollectFeeCalculate(m_project);

            ReportDataTable = new DataTable();
            //设置输出报表的列
            SetDataTableColumns();
            // Rows must come after SetDataTableColumns, because AddDataRow writes only fee codes
            // that already exist as columns and AddSingleFeeRow needs totalPriceCode.
            SetDataTableDataRows(m_project.InstallQuantityTable);
        }

        /// <summary>
        /// 判断输出是否数据集是否为空
        /// </summary>
        /// <returns></returns>
        public override bool IsEmpty(ProjectEntity projectEntity)
        {
            // The report counts as empty when the install quantity table has no child data,
            // whatever the report mode.
            return !projectEntity.InstallQuantityTable.HasChildData();
        }

        /// <summary>
        /// 设置报表输出的方式
        /// </summary>
        /// <param name="strReportMode">报表输出方式名称</param>
        public override void SetReportMode(string strReportMode)
        {
            // Only the exact mode name 清单 turns bill output on; any other string, null included,
            // turns it off.
            if (strReportMode == "清单")
            {
                m_isPrintBill = true;
            }
            else
            {
                m_isPrintBill = false;
            }
        }

        /// <summary>
        /// 设置输出报表的数据行
        /// </summary>
        protected void SetDataTableDataRows(CatalogEntity catalogEntity)
        {
            // Each listed entry is tested against three cases, and entries matching none, such as
            // catalogs without children, add no row.
            List<QuantityBaseEntity> list = catalogEntity.GetEnumerator();
            foreach (QuantityBaseEntity quan in list)
            {
                if (quan.TypeID == QuantityType.CATALOG && quan.HasChildData())
                {
                    if (quan is CatalogEntity catalog)
                    {
                        CollectFeeEntity collectFee = m_feeCalculate.CalculateFeeTable(catalog);
                        //增加报表的数据行
                        this.AddDataRow(catalog.Code, catalog.Name, collectFee);
                    }
                }
                else if (m_isPrintBill && quan.TypeID == QuantityType.BILL)
                {
                    // A bill entry that is not a BillEntity gives null here and is skipped.
                    CatalogEntity bill = quan as BillEntity;
                    if (bill != null)
                    {
                        CollectFeeEntity collectFee = m_feeCalculate.CalculateFeeTable(bill);
                        //增加报表的数据行
                        this.AddDataRow(bill.Code, bill.Name, collectFee);
                    }
                }
                else if (m_isPrintBill && quan.TypeID == QuantityType.SINGLEFEE && quan.Parent != null && quan.Parent.TypeID == QuantityType.CATALOG)
                {
                    if (quan is SingleFeeEntity singleFee)
                    {
                        // The total is unit fee times amount, rounded to the project's cost table
                        // digits. With two digits, 1.005 × 3 = 3.015 becomes 3.02, since
                        // Math.Round on decimals rounds half to even.
                        decimal totalPrice = singleFee.SingleFee * singleFee.Amount;
                        AddSingleFeeRow(singleFee.Code, singleFee.Name, Math.Round(totalPrice, ProjectExtend.GetCostTableDigit(m_project)));
                    }
                }
            }
        }

        /// <summary>
        /// 给输出报表增加需要输出的数据行
        /// </summary>
        /// <param name="code">清单编码</param>
        /// <param name="name">清单名称</param>
        /// <param name="collectFee">清单价格信息</param>
        private void AddDataRow(string code, string name, CollectFeeEntity collectFee)
        {
            DataRow row = ReportDataTable.NewRow();
            row["ITEM_CODE"] = code;
            row["ITEM_NAME"] = name;
            // Fee entries whose code has no column are dropped, and columns with no matching entry
            // stay DBNull.
            List<CollectFeeEntity> list = collectFee.GetEnumerator();
            foreach (CollectFeeEntity entity in list)
            {
                if (HasColumn(entity.Code))
                {
                    row[entity.Code] = entity.Totalprice;
                }
            }
            ReportDataTable.Rows.Add(row);
        }

        /// <summary>
        /// 给输出报表增加需要输出的数据行（用于独立费部分在报价清单内）
        /// </summary>
        /// <param name="code">独立费编码</param>
        /// <param name="name">独立费名称</param>
        /// <param name="totalPrice">独立费合价</param>
        private void AddSingleFeeRow(string code, string name, decimal totalPrice)
        {
            DataRow row = ReportDataTable.NewRow();
            row["ITEM_CODE"] = code;
            // The 独立费 marker is appended only when the name lacks it, so a name is never tagged
            // twice.
            if (!name.Contains("独立费"))
            {
                name += "(独立费)";
            }
            row["ITEM_NAME"] = name;
            // When no total column was recorded, the row holds only code and name.
            if (this.totalPriceCode.Length > 0)
            {
                row[this.totalPriceCode] = totalPrice;
            }
            ReportDataTable.Rows.Add(row);
        }

        private bool HasColumn(string name)
        {
            // Exact, case-sensitive linear match, repeated for every fee entry of every row.
            foreach (DataColumn column in ReportDataTable.Columns)
            {
                if (column.ColumnName == name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 设置输出报表的列
        /// </summary>
        protected void SetDataTableColumns()
        {
            Type typeString = string.Empty.GetType();
            Type typeDecimal = 0.0m.GetType();
            AddColumn("ITEM_CODE", typeString);
            AddColumn("ITEM_NAME", typeString);

            // Only fee tables of the install speciality with unknown tender type give columns.
            // Each fee flattened from the root's children becomes one decimal column named by its
            // code.
            foreach (KeyValuePair<string, FeeTableTemplate<CollectFeeEntity>> pair in m_project.CollectFeeTable)
            {
                FeeTableTemplate<CollectFeeEntity> feeTable = pair.Value;
                if (feeTable.Type == SpecialityType.INSTALL 
                    && feeTable.TenderType == TenderType.UNKNOW_TYPE)
                {
                    CollectFeeEntity root = feeTable.FeeEntity;
                    var items = new List<CollectFeeEntity>();
                    root.GetEnumerator(ref items, root.Children);
                    foreach (CollectFeeEntity fee in items)
                    {
                        this.AddColumn(fee.Code, typeof(decimal));
                        // If several fee names contain 合计, the last one met becomes the total
                        // column.
                        if (fee.Name.Contains("合计"))
                        {
                            this.totalPriceCode = fee.Code;
                        }
                    }
                }
            }
        }
    }
}
