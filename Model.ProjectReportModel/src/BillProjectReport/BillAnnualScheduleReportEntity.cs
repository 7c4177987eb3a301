/*
 * Builds an annual schedule table of adjustment fees from a project's build and install catalogs.
 * BuildReportDataTable defines four columns and writes a heading row. For each specialty it adds a
 * section row, followed by the rows that GetAnnualScheduleInfo appends to the shared
 * ReportDataTable. GetAnnualScheduleInfo returns each section's subtotal, and the two subtotals
 * are added into the closing total row. Rows appear in the order they are added, so each section
 * row has to be added before its detail call.
 */
using System;
using System.Data;
using Base.BaseData;
using Model.ProjectModel;

namespace Model.ProjectReportModel.BillProjectReport
{
    /// <summary>
    /// 直接生成清单计价报表 概算年度投资表
    /// </summary>
    public class BillAnnualScheduleReportEntity : ProjectReportBaseEntity
    {
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            ReportDataTable = new DataTable(Code);
            SetDataTableColumns();

            // Accumulates the subtotal returned for the build section and then the one for the
            // install section.
            System.Decimal totalfee = 0;
            // These three labels are split apart here and matched as exact strings in
            // GetAnnualScheduleInfo, so a label that matches neither of the first two cases falls
            // to the machine-fee default.
            string strColumns = "人工费调整|材料费调整|机械费调整";
            string[] Columns = strColumns.Split('|');
                      
            DataRow row = null;

            // The heading row sets only Name, so Code and TotalFee stay null.
            row = ReportDataTable.NewRow();
            row["Name"] = "整个工程";
            ReportDataTable.Rows.Add(row);

            row = ReportDataTable.NewRow();
            row.SetField<string>("Code", "一");
            row.SetField<string>("Name", "建筑工程");
            ReportDataTable.Rows.Add(row);
            // Called after the section row is added so that its detail rows land beneath it.
            totalfee = GetAnnualScheduleInfo(Columns, projectEntity, DefineEnum.SpecialityType.BUILD);

            row = ReportDataTable.NewRow();
            row.SetField<string>("Code", "二");
            row.SetField<string>("Name", "安装工程");
            ReportDataTable.Rows.Add(row);
            totalfee += GetAnnualScheduleInfo(Columns, projectEntity, DefineEnum.SpecialityType.INSTALL);

            row = ReportDataTable.NewRow();
            row.SetField<string>("Name", "合计");
            // For example, a build subtotal of 330 and an install subtotal of 150 give 480 here.
            row.SetField<decimal>("TotalFee", totalfee);
            ReportDataTable.Rows.Add(row);
        }

        #region 导出概算年度投资表

        /// <summary>
        /// 从以建单位工程（建筑、安装）费用汇总表
        /// 统计数据
        /// </summary>
        /// <param name="CatalogList"></param>
        /// <param name="prj"></param>
        /// <param name="specialtyType"></param>
        protected decimal GetAnnualScheduleInfo(string[] CatalogList, ProjectEntity prj, DefineEnum.SpecialityType specialtyType)
        {
            DataRow row = null;
            // Any specialty other than BUILD reads the install catalog.
            CatalogEntity catalog = specialtyType == DefineEnum.SpecialityType.BUILD ? prj.BuildQuantityTable : prj.InstallQuantityTable;

            decimal totalfee = 0;
            for (int i = 0; i < CatalogList.Length; i++)
            {
                row = ReportDataTable.NewRow();
                // Detail rows are numbered 1, 2, 3 in label order, and the numbering restarts in
                // each section.
                row.SetField<string>("Code", (i + 1).ToString());
                row.SetField<string>("Name", CatalogList[i]);
                switch (CatalogList[i])
                {
                    case "人工费调整":
                        row.SetField<decimal>("TotalFee", catalog.LaborDiffFee);
                        break;
                    case "材料费调整":
                        row.SetField<decimal>("TotalFee", catalog.StuffDiffFee);
                        break;
                    // Any label that is neither of the first two cases takes the machine
                    // adjustment fee.
                    default: //机械费调整
                        row.SetField<decimal>("TotalFee", catalog.MachineDiffFee);
                        break;

                }

                ReportDataTable.Rows.Add(row);
            }

            row = ReportDataTable.NewRow();
            row.SetField<string>("Name", "税金");
            // The sum of the three *DiffTaxFee values becomes both the section subtotal and the
            // method's return value.
            totalfee = catalog.LaborDiffTaxFee + catalog.StuffDiffTaxFee
                + catalog.MachineDiffTaxFee;
            // The tax row holds that sum minus the three adjustment fees, so the three detail rows
            // plus the tax row equal the subtotal. For example, 110+220+0=330 against fees of
            // 100+200+0=300 gives a tax row of 30 and a subtotal of 330.
            row.SetField<decimal>("TotalFee",
                totalfee - (catalog.LaborDiffFee + catalog.StuffDiffFee
                + catalog.MachineDiffFee));
            ReportDataTable.Rows.Add(row);

            row = ReportDataTable.NewRow();
            row.SetField<string>("Name", "小计");
            row.SetField<decimal>("TotalFee", totalfee);
            ReportDataTable.Rows.Add(row);

            // The blank row separates this section from the next section row or from the final
            // total row.
            this.AddBlankRow();
            return totalfee;
        }

        #endregion

        #region AddBlankRow 增加空白行
        private void AddBlankRow()
        {
            // Every column of this row is left null.
            DataRow blankrow = ReportDataTable.NewRow();
            ReportDataTable.Rows.Add(blankrow);
        }
        #endregion

        #region SetDataTableColumns()
        /// <summary>
        /// 添加列
        /// </summary>
        protected void SetDataTableColumns()
        {
            System.Type strClass = string.Empty.GetType();
            System.Type decClass = ((decimal)0).GetType();
            AddColumn("Code", strClass);
            AddColumn("Name", strClass);
            AddColumn("TotalFee", decClass);
            AddColumn("Remark", strClass);

        }
        #endregion
    }
}
