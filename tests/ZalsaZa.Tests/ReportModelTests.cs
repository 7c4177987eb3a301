/*
 * These tests check project reports end to end. Each test prices a project with the
 * FeeCalculateTests helpers, writes a zip project file that holds only a one-byte quantities
 * entry, and opens it through ReportDataManager. Opening merges the shipped report templates into
 * that file. Each report entity's DataTable is then built and checked against the fee
 * calculation's own figures. The constructor copies any missing templates into
 * SystemPath.ReportTemplatePath, and Dispose deletes only those copies and the temporary folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Base.BaseSetting;
using Business.CalculateFeeTable;
using Data.DataAccess;
using Model.FeeTableModel;
using Model.ProjectModel;
using Model.ProjectReportModel;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The reports of a project: its report list opened the way the project manager opens it (the shipped
    /// templates of ZalsaZa/app/模板库/报表模板 merged into the project file), each report's table built
    /// from the project, and the error paths of missing report data. The templates are read from the program
    /// folder and PopMessage is shared, so these run with the other tests of the program folder.
    /// </summary>
    [Collection("ProgramFolder")]
    public class ReportModelTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID per instance gives each test its own folder, since xUnit builds a new
        /// instance for every test, so project files never collide between tests or runs.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "ReportModelTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Only files this class copied are recorded, so Dispose never deletes a template that was
        /// already in the program folder.
        /// </summary>
        private readonly List<string> m_copied = new List<string>();

        /// <summary>The shipped report templates put into the program folder where missing (removed again after).</summary>
        public ReportModelTests()
        {
            Directory.CreateDirectory(m_dir);
            string source = UiDriver.Shipped("模板库", "报表模板");
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // The target path is the part of the path below the shipped folder, appended to
                // the program's template path with backslashes turned into forward slashes.
                string target = SystemPath.ReportTemplatePath.Replace('\\', '/') + file.Substring(source.Length);
                // Templates already present are left as they are and not recorded, so their
                // contents are neither overwritten nor removed.
                if (File.Exists(target)) continue;
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
                m_copied.Add(target);
            }
        }

        public void Dispose()
        {
            // The delete is recursive, so every project file written under the folder goes with
            // it.
            Directory.Delete(m_dir, true);
            m_copied.ForEach(File.Delete);
        }

        /// <summary>A project file holding only its quantities, as a new project's file before its reports are added.</summary>
        private string ProjectFile(string name)
        {
            string path = Path.Combine(m_dir, name);
            // The project file is a zip holding one entry with a single byte; Open later writes
            // the report entries into this same file, which the first theory checks with
            // ReadFileList.
            ZipUtil.WriteMemoryStream(path, "工程量编辑.binary", new MemoryStream(new byte[] { 1 }));
            return path;
        }

        private static ReportDataManager Open(ProjectEntity project, string path)
        {
            // The manager and the project are linked both ways before Open, and the assertion
            // makes a failed open stop the test here rather than at a later null.
            ReportDataManager reports = new ReportDataManager { Project = project };
            project.ReportRoot = reports;
            Assert.True(reports.Open(path, false));
            return reports;
        }

        /// <summary>Ration project: a building chapter (ration of labour 1000, material CL001 2 at 500) priced by its fee table.</summary>
        private static ProjectEntity RationProject()
        {
            ProjectEntity project = FeeCalculateTests.NewProject();
            // The JZ fee table built here is the one the chapter below refers to by id.
            FeeCalculateTests.BuildFeeTemplate(project, "JZ");
            FeeCalculateTests.Chapter(project.BuildQuantityTable, "一", SpecialityType.BUILD, "JZ", 1000, 500);
            // Other-fee and total-fee entities are set before CollectFeeCalculate runs over the
            // whole project.
            project.OtherFeeTable.FeeEntity = new OtherFeeEntity();
            project.TotalFeeTable.FeeEntity = new TotalFeeEntity();
            new CollectFeeCalculate(project).Calculate();
            return project;
        }

        /// <summary>
        /// The theory runs once per mode; the expected codes are pipe-separated in the exact order
        /// the list must have, since the sequence comparison is ordered.
        /// </summary>
        [Theory]
        [InlineData(ProjectMode.RATION, "TotalBudgetReport|InstallAmountGatherReport|BuildAmountGatherReport|MainMaterialReport|DeviceLibReport|OtherFundReport")]
        [InlineData(ProjectMode.BILL, "BillTotalBudgetReport|IpdProjectBillTotalReport|BillMainMaterialReport|BillDeviceLibReport|BillOtherFundReport")]
        public void NewProjectGetsTheShippedReportListAndEveryReportBuildsItsTable(ProjectMode mode, string codes)
        {
            ProjectEntity project = RationProject();
            // The project is priced in ration mode first, and only then switched; the mode decides
            // which templates are merged into the file.
            project.BaseInfo.ProjectMode = mode;
            string path = ProjectFile("工程.ctpprj");
            ReportDataManager reports = Open(project, path);

            // The templates of the project's mode went into the project file, under 报表.
            Assert.Contains("报表列表.binary", ZipUtil.ReadFileList(path));
            List<ReportData> list = reports.rootReport.Children.ToList();
            Assert.Equal(codes.Split('|'), list.Select(r => r.Code));
            Assert.Equal("总预算表", list[0].Name);
            foreach (ReportData report in list)
            {
                // Each listed code has its entity and a header whose printed columns the entity fills.
                Assert.True(report.IsAutoReport && report.ReportDataSource != null, report.Code);
                report.ReportDataSource.BuildReportDataTable(project);
                // Header cells with an empty field code print no data column, so they are dropped
                // before each remaining field is checked as a column of the built table.
                List<string> fields = report.ReportManager.DefaultReportManager.GetVirtualHeaderData(report.Code).GetEnumerator()
                    .Select(h => h.FieldCode).Where(c => c != "").ToList();
                Assert.NotEmpty(fields);
                Assert.All(fields, f => Assert.True(report.ReportDataSource.ReportDataTable.Columns.Contains(f), report.Code + "." + f));
            }

            // Saved and opened again, the list stays as it was.
            Assert.True(reports.Save(path, path, false));
            // A newly priced project reopens the saved file, and its list must match the first one
            // code for code and in the same order.
            ProjectEntity again = RationProject();
            again.BaseInfo.ProjectMode = mode;
            Assert.Equal(list.Select(r => r.Code), Open(again, path).rootReport.Children.Select(r => r.Code));
        }

        [Fact]
        public void BillReportAndMaterialSummaryShowTheProjectsFigures()
        {
            ProjectEntity project = RationProject();
            CatalogEntity chapter = project.BuildQuantityTable.Children[0] as CatalogEntity;
            MaterialEntity material = chapter.Children.OfType<MaterialEntity>().Single();
            // The second material gives 3 × 40 = 120 beside CL001's 2 × 500 = 1000, so the summary
            // total must be 1120.
            MaterialEntity second = QuantityFactory.GetInstance(QuantityType.MATERIAL, project) as MaterialEntity;
            second.Code = second.Name = "CL002";
            second.Formula = "3";
            second.MatMarketPrice = 40;
            chapter.AddChild(second);
            second.CalcAmount();
            // The calculation runs again so the added material's totals are in the collected
            // figures before the report reads them.
            new CollectFeeCalculate(project).Calculate();

            ProjectReportBaseEntity summary = ProjectReportEntityFactory.GetReportInstance("MainMaterialReport");
            summary.BuildReportDataTable(project);
            // The filter is sorted by Code, so the rows come back as CL001 then CL002, matching
            // the expected arrays.
            DataRow[] rows = summary.ReportDataTable.Select("Code IN ('CL001', 'CL002')", "Code");
            Assert.Equal(new[] { 2m, 3m }, rows.Select(r => (decimal)r["Amount"]));
            Assert.Equal(new[] { 500m, 40m }, rows.Select(r => (decimal)r["MarketPrice"]));
            Assert.Equal(new[] { material.TotalMarketPrice, second.TotalMarketPrice }, rows.Select(r => (decimal)r["TotalMarketPrice"]));
            // The last row of the summary is its total row, named 合计.
            DataRow total = summary.ReportDataTable.Rows.Cast<DataRow>().Last();
            Assert.Equal(new object[] { "合计", 1120m }, new[] { total["Name"], total["TotalMarketPrice"] });

            // Bill mode: a bill of 4 under the chapter; the report prices it by the building tender table.
            project.BaseInfo.ProjectMode = ProjectMode.BILL;
            CollectFeeEntity tender = new CollectFeeEntity();
            // A is 1.5 times the ration fee at a rate of 100, and B carries A. With 1000 of
            // labour, A is 1500.
            tender.AddChild(new CollectFeeEntity { Code = "A", Name = "综合费", Formula = "定额费*1.5", RateFormula = "100" });
            tender.AddChild(new CollectFeeEntity { Code = "B", Name = "合计", Formula = "A", RateFormula = "100" });
            // The table is registered as the building tender table, and it, rather than the bill's
            // JZ id, gives the bill report's prices.
            project.CollectFeeTable["ZB"] = new FeeTableTemplate<CollectFeeEntity> { FeeEntity = tender, Type = SpecialityType.BUILD, TenderType = TenderType.TENDER_TYPE };
            BillEntity bill = QuantityFactory.GetInstance(QuantityType.BILL, project) as BillEntity;
            bill.Code = "010101";
            bill.Name = "土方";
            bill.Formula = "4";
            bill.FeeTableID = "JZ";
            chapter.AddChild(bill);
            bill.CalcAmount();
            RationEntity ration = QuantityFactory.GetInstance(QuantityType.RATION, project) as RationEntity;
            ration.Code = ration.Name = "PX1-2";
            ration.Formula = "1";
            ration.LaborRate = 1;
            // One work-day of labour at 1000 makes the ration's fee 1000; the entry points back to
            // its ration through RationParent.
            ration.LsmList.Add(new LSMEntity { LsmType = LsmType.LABOR, Code = "R", Name = "人工", Unit = "工日", Amount = 1, MarketPrice = 1000, IsCalculated = true, RationParent = ration });
            bill.AddChild(ration);
            ration.CalcAmount();
            new CollectFeeCalculate(project).Calculate();

            ProjectReportBaseEntity bills = ProjectReportEntityFactory.GetReportInstance("IpdProjectBillTotalReportCatalog");
            bills.BuildReportDataTable(project);
            // Single also proves the bill appears exactly once among the report's rows.
            DataRow row = bills.ReportDataTable.Select("ITEM_CODE = '010101'").Single();
            Assert.Equal(new object[] { "1", "建筑", "土方", 4m }, new[] { row["CODE"], row["SPEC_TYPE"], row["ITEM_NAME"], row["AMOUNT"] });
            // The total is 1000 × 1.5 = 1500, and the unit price is 1500 divided by the bill
            // amount of 4, giving 375.
            Assert.Equal(new[] { 1500m, 375m }, new[] { (decimal)row["TOTAL_PRICE"], (decimal)row["INTEGRATED_UNIT_PRICE"] });
            // The same columns must equal the bill's own computed prices, tying the report to the
            // calculation instead of to fixed numbers alone.
            Assert.Equal(new[] { bill.ComprehensivePrice, bill.ComprehensiveUnitPrice }, new[] { (decimal)row["TOTAL_PRICE"], (decimal)row["INTEGRATED_UNIT_PRICE"] });
            DataRow sum = bills.ReportDataTable.Rows.Cast<DataRow>().Last();
            Assert.Equal(new object[] { "合计", 1500m }, new[] { sum["ITEM_NAME"], sum["TOTAL_PRICE"] });
        }

        [Fact]
        public void PriceAnalysisUnitPriceLeavesOutOwnerMaterialAndTransportWeightOfOtherTypesIsEmpty()
        {
            // The chapter's material (2 at 500) is owner-supplied: the unit price sums the other columns alone.
            ProjectEntity project = RationProject();
            (project.BuildQuantityTable.Children[0] as CatalogEntity).Children.OfType<MaterialEntity>().Single().Provider = "甲供";
            // The quantity table's fee table id is set before recalculating, so the analysis
            // prices the chapter by JZ.
            project.BuildQuantityTable.FeeTableID = "JZ";
            new CollectFeeCalculate(project).Calculate();
            Model.ProjectReportModel.BillProjectReport.BillPriceAnalysisSzReportEntity analysis = new Model.ProjectReportModel.BillProjectReport.BillPriceAnalysisSzReportEntity();
            analysis.BuildReportDataTable(project);
            DataRow row = analysis.ReportDataTable.Rows[0];
            // The report stores its figures as strings, so each is parsed; the owner-supplied
            // column holds 2 × 500 = 1000.
            Assert.Equal(1000m, decimal.Parse((string)row["主要材料(甲供材料)"]));
            // The sum starts at the 乙供 material column and includes it, then stops before the
            // unit-price column. The owner-supplied column comes before this range and is left
            // out.
            decimal others = analysis.ReportDataTable.Columns.Cast<DataColumn>().SkipWhile(c => c.ColumnName != "主要材料(乙供材料)").TakeWhile(c => c.ColumnName != "综合单价(不含甲供材料)")
                .Sum(c => decimal.Parse((string)row[c]));
            Assert.Equal(others, decimal.Parse((string)row["综合单价(不含甲供材料)"]));

            // A transport-weight report of a type with no line catalog has nothing to show.
            Assert.True(new WorkSiteTransportWeightCalcReportEntity { SubProjectType = SubProjectType.SUBSTATION }.IsEmpty(project));
        }

        [Fact]
        public void MissingReportDataTakesTheErrorPaths()
        {
            ProjectEntity project = RationProject();
            // A project type with no report folder: nothing is merged and the headers are missing.
            project.BaseInfo.SoftType = SoftType.UNKNOW_TYPE;
            // With an unknown soft type, Open returns false, and the text shown on the shared
            // PopMessage form names the missing header file.
            ReportDataManager reports = new ReportDataManager { Project = project };
            Assert.False(reports.Open(ProjectFile("无报表.ctpprj"), false));
            Assert.Equal("找不到文件: 默认报表表头.binary", PopMessage.messageForm.ContentBox.Text);

            // A list naming a dynamic report no entity builds, and a template report whose .grf is missing.
            string path = ProjectFile("缺模板.ctpprj");
            // An empty REPORT_HEADER root is enough for the header file to be found this time; it
            // is stored inside the zip under the 报表 folder.
            XmlDocumentExtend header = new XmlDocumentExtend();
            header.SetRootNode(new XmlNodeExtend { Name = "REPORT_HEADER" });
            Assert.True(header.Save(path, "报表\\默认报表表头.binary"));
            XmlDocumentExtend list = new XmlDocumentExtend();
            XmlNodeExtend root = new XmlNodeExtend { Name = "REPORT_ROOT" };
            XmlNodeExtend top = new XmlNodeExtend { Name = "ITEM" };
            top.SetAttribute("标题", "报表");
            // The first item asks for a dynamic header under a code no entity has, and the second
            // is a template report without a dynamic header.
            foreach (string[] item in new[] { new[] { "NoSuchReport", "True" }, new[] { "CoverReport", "False" } })
            {
                XmlNodeExtend node = new XmlNodeExtend { Name = "ITEM" };
                node.SetAttribute("编码", item[0]);
                node.SetAttribute("是否使用动态报表头", item[1]);
                top.AddChild(node);
            }
            root.AddChild(top);
            list.SetRootNode(root);
            Assert.True(list.Save(path, "报表\\报表列表.binary"));

            // Open still succeeds; the message checked next is the last one the form showed.
            reports = Open(project, path);
            Assert.Equal("无法获取动态报表NoSuchReport的实体对象,检查是否已经创建此NoSuchReportEntity 对象", PopMessage.messageForm.ContentBox.Text);
            // The unknown dynamic report is kept in the list, but without a data source.
            Assert.Null(reports.rootReport.Children[0].ReportDataSource);
            // The template report is kept in the list and flagged as missing its module.
            Assert.True(reports.rootReport.Children[1].IsMissModule);
            // A lookup by the unknown code finds no dynamic report instance and returns null.
            Assert.Null(reports.GetDynamicReportInstanceByCode("NoSuchReport"));
        }
    }
}
