/*
 * Builds the labor adjustment summary as a five-column table: a whole-project row, then a build
 * section and an install section whose rows come from GetCatalogLaborAdjustInfo, then a tax row
 * and a grand total row. GetCatalogLaborAdjustInfo appends its rows straight into ReportDataTable
 * and returns that section's subtotal, so the table and its columns must exist before it runs, and
 * sections appear in call order. The running total adds both subtotals and the tax.
 */
using Base.BaseData;
using Model.ProjectModel;
using System;
using System.Data;
using System.Linq;

namespace Model.ProjectReportModel.BillProjectReport
{
    /// <summary>
    /// ￥表-8 人工费调整汇总表
    /// </summary>
    public class BillLaborAdjustSchedulesReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// 构建表格
        /// </summary>
        /// <param name="projectEntity"></param>
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            // A new table named after the report Code replaces any earlier one, so each build
            // starts from an empty table.
            ReportDataTable = new DataTable(this.Code);
            SetDataTableColumns();
            DataRow row = null;

            row = ReportDataTable.NewRow();
            row["Name"] = "整个工程";
            ReportDataTable.Rows.Add(row);
            decimal totalValue = 0;

            #region 建筑工程

            // Each name is matched exactly against catalog names in the build quantity table; a
            // name with no match still gets a row, but with no fees.
            string[] buildCatalogList = "配电站（开关站）工程|架空线路工程|电缆线路工程|通信及调度自动化|工程相关单项工程".Split('|');
            DataRow headRow = ReportDataTable.NewRow();
            headRow.SetField<string>("Code", "一");
            headRow.SetField<string>("Name", "建筑工程");
            ReportDataTable.Rows.Add(headRow);
            // Plain assignment starts the running total with the build subtotal, replacing the
            // zero set above.
            totalValue = this.GetCatalogLaborAdjustInfo(buildCatalogList, projectEntity, DefineEnum.SpecialityType.BUILD);//建筑工程总计
            #endregion 建筑工程
            #region 安装工程

            string[] installCatalogList = "配电站（开关站）工程|架空线路工程|电缆线路工程|通信及调度自动化".Split('|');
            headRow = ReportDataTable.NewRow();
            headRow.SetField<string>("Code", "二");
            headRow.SetField<string>("Name", "安装工程");
            ReportDataTable.Rows.Add(headRow);
            totalValue += this.GetCatalogLaborAdjustInfo(installCatalogList, projectEntity, DefineEnum.SpecialityType.INSTALL);//安装工程总计

            #endregion 安装工程
            #region 关联增加的税金

            headRow = ReportDataTable.NewRow();
            headRow.SetField<string>("Name", "税金");
            headRow.SetField<decimal>("AdjustModulus", projectEntity.BaseInfo.TaxRate);//税率
            // The tax is the tax-inclusive labor difference minus the plain labor difference over
            // both tables; for example, build 1100 and install 550 inclusive against 1000 and 500
            // plain gives 150.
            decimal taxTotalValue = projectEntity.BuildQuantityTable.LaborDiffTaxFee +
                projectEntity.InstallQuantityTable.LaborDiffTaxFee - (projectEntity.BuildQuantityTable.LaborDiffFee +
                    projectEntity.InstallQuantityTable.LaborDiffFee);
            headRow.SetField<decimal>("TotalFee", taxTotalValue);//（建安工程人工费调差税金）
            totalValue += taxTotalValue;

            ReportDataTable.Rows.Add(headRow);
            headRow = ReportDataTable.NewRow();
            headRow.SetField<string>("Name", "合计");
            headRow.SetField<decimal>("TotalFee", totalValue);
            ReportDataTable.Rows.Add(headRow);

            #endregion 关联增加的税金
        }

        /// <summary>
        /// 总计
        /// </summary>
        /// <param name="CatalogList"></param>
        /// <param name="prj"></param>
        /// <param name="specialtyType"></param>
        protected decimal GetCatalogLaborAdjustInfo(string[] CatalogList, ProjectEntity prj, DefineEnum.SpecialityType specialtyType)
        {
            DataRow row = null;
            // BUILD selects the build table and its labor ratio; every other specialty value
            // selects the install pair.
            CatalogEntity catalog = specialtyType == DefineEnum.SpecialityType.BUILD ? prj.BuildQuantityTable : prj.InstallQuantityTable;
            decimal ratio = specialtyType == DefineEnum.SpecialityType.BUILD ? prj.RateAdjustType.BuildLabor : prj.RateAdjustType.InstallLabor;//人工调整系数
            // The row count taken before the loop lets the subtotal be added only if this call
            // appended rows, which happens exactly when CatalogList is not empty.
            int rowCount = ReportDataTable.Rows.Count;
            decimal subTotalValue = 0;
            for (int i = 0; i < CatalogList.Length; i++)
            {
                row = ReportDataTable.NewRow();
                row.SetField<string>("Code", (i + 1).ToString());
                row.SetField<string>("Name", CatalogList[i]);
                row.SetField<decimal>("AdjustModulus", ratio);
                // Find returns the first CATALOG entry with this name; a match that is not a
                // CatalogEntity becomes null through the as cast.
                QuantityBaseEntity found = catalog.GetEnumerator().Find(p => p.TypeID == DefineEnum.QuantityType.CATALOG &&
                p.Name == CatalogList[i]);
                CatalogEntity foundCatalog = found as CatalogEntity;
                // Without a catalog, the LaborFee and TotalFee cells stay DBNull and the subtotal
                // is unchanged.
                if (foundCatalog != null)
                {
                    row.SetField<decimal>("LaborFee", foundCatalog.LaborFee);
                    decimal tempResult = foundCatalog.LaborDiffFee;
                    row.SetField<decimal>("TotalFee", tempResult);
                    subTotalValue += tempResult;
                }
                ReportDataTable.Rows.Add(row);
            }
            if (rowCount < ReportDataTable.Rows.Count)
            {
                row = ReportDataTable.NewRow();
                row.SetField<string>("Name", "小计");
                row.SetField<decimal>("TotalFee", subTotalValue);
                ReportDataTable.Rows.Add(row);
                AddBlankRow();//插入空行
            }
            return subTotalValue;
        }

        private void AddBlankRow()
        {
            DataRow blankRow = ReportDataTable.NewRow();
            ReportDataTable.Rows.Add(blankRow);
        }

        protected void SetDataTableColumns()
        {
            Type stringType = string.Empty.GetType();
            decimal value = 0;
            Type decimalType = value.GetType();
            AddColumn("Code", stringType);
            AddColumn("Name", stringType);
            AddColumn("LaborFee", decimalType);
            AddColumn("AdjustModulus", decimalType);
            AddColumn("TotalFee", decimalType);
        }
    }
}
