/*
 * Builds the coefficient adjustment report: a whole-project label row, a 建筑工程 section over five
 * fixed catalog names from the build table, and a 安装工程 section over four names from the install
 * table. These are followed by a tax row and a grand total. LoadCataLog writes one row per name,
 * then a subtotal and a blank row, and adds each subtotal into m_totalSmallPrice, which
 * CaculateTaxAndTotalFee reads. The LSM type decides whether rows show material or machine
 * figures, and subclasses choose it by overriding LoadDataTableDataRows and
 * GetTaxFee(ProjectEntity). BuildReportDataTable must run first, since it sets the project, tax
 * rate and digit count that later steps read.
 */
using System;
using System.Data;
using Model.ProjectModel;
using Base.BaseData;
using Base.BaseSetting;
using UI.Project.CommonForm;

namespace Model.ProjectReportModel.RationProjectReport
{
    /// <summary>
    /// 材料费系数调增数据
    /// </summary>
    public class MaterialCoefficientRevisionEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// Holds the section subtotals plus the tax fee; it is set by CaculateTaxAndTotalFee.
        /// </summary>
        private decimal m_totalPriceAll = 0;
        private decimal m_totalSmallPrice = 0; //总计
        private decimal m_smallPrice = 0; //小计
        private decimal m_taxPrice = 0;//税金
        private int m_totaldigitBits = 0;//保留小数位数

        private ProjectEntity m_projectEntity = null;

        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            m_projectEntity = projectEntity;
            ReportDataTable = new DataTable(Code);
            m_taxPrice = projectEntity.BaseInfo.TaxRate;
            // Reset so that a rebuild starts its sum of section subtotals from zero.
            m_totalSmallPrice = 0;
            this.SetDataTableColumns();
            DataRow fieldRow = null;

            {
                fieldRow = ReportDataTable.NewRow();
                fieldRow["ITEM_NAME"] = "整个工程";
                ReportDataTable.Rows.Add(fieldRow);
            }

            //建筑工程分部
            string[] buildCatalogNames = "配电站（开关站）工程|架空线路工程|电缆线路工程|通信及调度自动化|工程相关单项工程".Split('|');
            DataRow row = ReportDataTable.NewRow();
            row.SetField("CODE", "一");
            row.SetField("ITEM_NAME", "建筑工程");
            ReportDataTable.Rows.Add(row);//加入一行先

            // m_totaldigitBits is read from the header before the sections are loaded, so the
            // rows are rounded with the current digit count.
            m_totaldigitBits = this.ReportRootHeaderData.GetDigitColumnBits("TOTAL");
            LoadDataTableDataRows(buildCatalogNames, m_projectEntity.BuildQuantityTable);

            //安装工程分部
            buildCatalogNames = null;
            string[] installCatalogNames = "配电站（开关站）工程|架空线路工程|电缆线路工程|通信及调度自动化".Split('|');
            row = ReportDataTable.NewRow();
            row.SetField("CODE", "二");
            row.SetField("ITEM_NAME", "安装工程");
            ReportDataTable.Rows.Add(row);//加入一行先

            LoadDataTableDataRows(installCatalogNames, m_projectEntity.InstallQuantityTable);

            CaculateTaxAndTotalFee(projectEntity);
        }

        /// <summary>
        /// Virtual hook: this class loads material rows, and the machine subclass overrides it to
        /// load machine rows.
        /// </summary>
        public virtual void LoadDataTableDataRows(string[] CatalogList, CatalogEntity cataLogRoot)
        {
            this.LoadCataLog(CatalogList, cataLogRoot, DefineEnum.LsmType.STURFF);
        }

        public  virtual decimal GetTaxFee(ProjectEntity project)
        {
            return GetTaxFee(project, DefineEnum.LsmType.STURFF);
        }

        /// <summary>
        /// Gives the tax part of the difference: the tax-included difference fee minus the
        /// difference fee, summed over the build and install tables. Example: tax-included
        /// differences 80 and 33 against differences 70 and 30 give 113 − 100 = 13. Types other
        /// than material and machine give 0.
        /// </summary>
        public  decimal GetTaxFee(ProjectEntity project, DefineEnum.LsmType lsmType)
        {
            if (lsmType == DefineEnum.LsmType.STURFF)
                return project.BuildQuantityTable.StuffDiffTaxFee + project.InstallQuantityTable.StuffDiffTaxFee -
                       (project.BuildQuantityTable.StuffDiffFee + project.InstallQuantityTable.StuffDiffFee);
            else if (lsmType == DefineEnum.LsmType.MACHINE)
                return project.BuildQuantityTable.MachineDiffTaxFee + project.InstallQuantityTable.MachineDiffTaxFee -
                       (project.BuildQuantityTable.MachineDiffFee + project.InstallQuantityTable.MachineDiffFee);
            else return 0;
        }

        private void CaculateTaxAndTotalFee(ProjectEntity project)
        {
            //税金
            DataRow row = null;
            {
                row = ReportDataTable.NewRow();
                row["ITEM_NAME"] = "税金";
                row["UNIT"] = "%";
                row["AMOUNT"] = m_taxPrice;
                row["PRICE"] = m_totalSmallPrice;

                int digit = this.ReportRootHeaderData.DigitBits;
                decimal tempValue = GetTaxFee(project);

                // TOTAL is taken from GetTaxFee; it is not computed from the rate in AMOUNT and
                // the subtotal sum in PRICE.
                row["TOTAL"] = tempValue;

                ReportDataTable.Rows.Add(row);
            }


            //合计
            {
                // The grand total is the sum of both section subtotals plus the same tax fee shown
                // in the row above.
                m_totalPriceAll = m_totalSmallPrice + GetTaxFee( project );
                row = ReportDataTable.NewRow();
                row["ITEM_NAME"] = "合计";
                row["TOTAL"] = m_totalPriceAll;
                ReportDataTable.Rows.Add(row);
            }
        }

        protected void SetDataTableColumns()
        {
            this.AddColumn("CODE", typeof(string));
            this.AddColumn("ITEM_NAME", typeof(string));
            this.AddColumn("UNIT", typeof(string));
            this.AddColumn("AMOUNT", typeof(decimal));
            this.AddColumn("PRICE", typeof(decimal));
            this.AddColumn("TOTAL", typeof(decimal));
          }

        public void LoadCataLog(string[] CatalogList, CatalogEntity cataLogRoot, DefineEnum.LsmType lsmType)
        {
            DataRow row;
            // Reset per call so that each section's subtotal covers only its own catalogs, while
            // m_totalSmallPrice keeps the running sum across sections.
            m_smallPrice = 0;
            for (int i = 0; i < CatalogList.Length; i++)
            {
                row = ReportDataTable.NewRow();
                row.SetField("CODE", (i + 1).ToString());
                row.SetField("ITEM_NAME", CatalogList[i]);
                row["UNIT"] = "%";

                // Takes the first CATALOG in the section's tree whose Name equals the listed name.
                // When none is found, the row keeps only its code, name and % unit and adds
                // nothing to the subtotal.
                CatalogEntity tempCatalog = (cataLogRoot.GetEnumerator().Find(p => p.TypeID == DefineEnum.QuantityType.CATALOG && p.Name == CatalogList[i])) as CatalogEntity;

                if (tempCatalog != null)
                {
                    decimal diff = 0; ;

                    if (lsmType == DefineEnum.LsmType.STURFF)
                    {
                        // The adjustment coefficient depends on the project's RateAdjustType and
                        // on the catalog's type names, so m_projectEntity must be set before this
                        // runs.
                        decimal stuffAjust = CommonEditFunction.GetStuffAjust(m_projectEntity.RateAdjustType, tempCatalog.TypeName, tempCatalog.GetCatalogTypeName());
                        row["AMOUNT"] = stuffAjust;
                        row["PRICE"] = tempCatalog.StuffFee;
                        diff = tempCatalog.StuffDiffFee;
                    }
                    else if (lsmType == DefineEnum.LsmType.MACHINE)
                    {
                        decimal machineAjust = CommonEditFunction.GetMachineAjust(m_projectEntity.RateAdjustType, tempCatalog.TypeName, tempCatalog.GetCatalogTypeName());
                        row["AMOUNT"] = machineAjust;
                        row["PRICE"] = tempCatalog.MachineFee;
                        diff = tempCatalog.MachineDiffFee;
                    }

                    // Each row is rounded before it is summed, and the subtotal is rounded again.
                    // With 2 digits, differences 1.234 and 2.341 show as 1.23 and 2.34, with a
                    // subtotal of 3.57.
                    diff = diff.RoundAs(m_totaldigitBits);

                    row["TOTAL"] = diff;
                    m_smallPrice += diff;
                }

                ReportDataTable.Rows.Add(row);
            }

            DataRow row1;
            row1 = ReportDataTable.NewRow();
            row1.SetField("ITEM_NAME", "小计");
            m_smallPrice = m_smallPrice.RoundAs(m_totaldigitBits);
            row1.SetField("TOTAL", m_smallPrice);
            m_totalSmallPrice += m_smallPrice;
            ReportDataTable.Rows.Add(row1);

            // A blank row separates this section from the rows that follow.
            DataRow row2;
            row2 = ReportDataTable.NewRow();
            ReportDataTable.Rows.Add(row2);
        }

        public MaterialCoefficientRevisionEntity() { }
    }
}
