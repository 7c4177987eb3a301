using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Base.BaseData;
using Base.BaseSetting;
using Business.CalculateQuantity;
using Business.UpdateProject;
using Data.DataAccess;
using Model.FeeTableModel;
using Model.ProjectModel;
using Model.ProjectReportModel;
using Model.ResourceModel;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The upgrade every opened project runs through (ProjectEntityManager.DealProject → UpdateProject.Execute): a bill
    /// project zip of an older version, read as the project manager reads it, brought step by step to 3.5.0.0. The upgrade
    /// files the steps read from the program folder are written by the tests and removed after. PopMessage and the program
    /// folder are shared, so these run with the other tests of the program folder.
    /// </summary>
    [Collection("ProgramFolder")]
    public class UpdateProjectTests : IDisposable
    {
        private const string OldPageNumber = "[#BeginPage+PageID-StartPageNum+BeginPageNo-1#]";
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "UpdateProjectTests_" + Guid.NewGuid().ToString("N"));
        private readonly List<KeyValuePair<string, byte[]>> m_files = new List<KeyValuePair<string, byte[]>>();   // file, former content
        private readonly List<string> m_folders = new List<string>();

        public UpdateProjectTests() { Directory.CreateDirectory(m_dir); }

        public void Dispose()
        {
            QuantityEditCommon.CalRationManager = null;
            for (int i = m_files.Count - 1; i >= 0; i--)
            {
                if (m_files[i].Value != null) File.WriteAllBytes(m_files[i].Key, m_files[i].Value);
                else if (File.Exists(m_files[i].Key)) File.Delete(m_files[i].Key);
            }
            foreach (string folder in m_folders.Where(Directory.Exists)) Directory.Delete(folder, true);
            Directory.Delete(m_dir, true);
        }

        /// <summary>Writes a file under the program folder; Dispose puts back what was there before.</summary>
        private void Put(string relative, byte[] bytes)
        {
            string path = Path.Combine(SystemPath.ApplicationPath, Path.Combine(relative.Split('\\')));
            string top = null;
            for (string dir = Path.GetDirectoryName(path); !Directory.Exists(dir); dir = Path.GetDirectoryName(dir)) top = dir;
            if (top != null) m_folders.Add(top);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            m_files.Add(new KeyValuePair<string, byte[]>(path, File.Exists(path) ? File.ReadAllBytes(path) : null));
            File.WriteAllBytes(path, bytes);
        }

        private static byte[] Text(string xml) { return Encoding.UTF8.GetBytes(xml); }

        private static byte[] Zip(params string[] entryAndXml)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".zip");
            for (int i = 0; i < entryAndXml.Length; i += 2)
                ZipUtil.WriteMemoryStream(path, entryAndXml[i], new MemoryStream(Text(entryAndXml[i + 1])));
            byte[] bytes = File.ReadAllBytes(path);
            File.Delete(path);
            return bytes;
        }

        /// <summary>A report list entry with every attribute ReportData reads.</summary>
        private static string Report(string code, string title, string middleFooter, string children = "")
        {
            string empty = string.Concat(new[] { "左页眉", "中页眉", "右页眉", "左副标题", "中副标题", "右副标题", "左页脚", "右页脚", "页眉字体格式", "标题字体格式", "副标题字体格式", "页脚字体格式" }
                .Select(a => " " + a + "=\"\""));
            return "<ITEM 标题=\"" + title + "\" 编码=\"" + code + "\" 是否使用动态报表头=\"False\" 是否打印页码=\"True\" 中页脚=\"" + middleFooter + "\"" + empty + ">" + children + "</ITEM>";
        }

        private static string ReportList(string reports) { return "<REPORT_ROOT>" + Report("", "报表", "", reports) + "</REPORT_ROOT>"; }

        /// <summary>The report templates, report packages, VAT coefficients and template project the steps read.</summary>
        private void PutUpgradeFiles(string vatCoefficients)
        {
            Put(@"模板库\报表模板\清单报表\清单预算\默认报表表头.binary", Text("<REPORT_HEAD/>"));
            Put(@"模板库\报表模板\清单报表\清单预算\报表列表.binary", Text(ReportList(Report("BillAnnualScheduleReport", "年度计划表", ""))));
            byte[] package = Zip("默认报表表头.binary", "<REPORT_HEAD/>", "报表列表.binary", ReportList(""));
            Put(@"模板库\工程升级\V3_1_0_0\招投标报表.rff", package);
            Put(@"模板库\工程升级\V3_1_0_1\配网清单典设报表.rff", package);
            Put(@"模板库\工程升级\V3_4_7_0\配网营改增系数.binary", Text(vatCoefficients));
            Put(@"模板库\工程模板\配网\清单计价\清单计价.cymerio", Zip("工程基本信息.binary", "<PROJECT_BASE_INFO><TRANSPORT_CONFIG><TRANSPORT_TYPE 名称=\"架空运输设置\">"
                + "<ITEM 名称=\"塔材\"><ITEM_EXTEND 名称=\"塔材\"><ITEM 名称=\"塔材\" 汽车比例=\"0\" 包装系数=\"5\"/></ITEM_EXTEND></ITEM></TRANSPORT_TYPE></TRANSPORT_CONFIG></PROJECT_BASE_INFO>"));
        }

        /// <summary>
        /// A distribution bill project of the given version, saved as the project manager saves one: base info (mountain
        /// terrain 20 %, overhead transport of 塔材 by car), a building chapter with the old misspelt name, an installation
        /// bill locked in settlement with a ration of labour RG001 at 50, and a report list with one printed report.
        /// </summary>
        private string WriteProject(string version, VatAdjustEntity vat = null)
        {
            ProjectEntity project = new ProjectEntity(null);
            project.BaseInfo.SoftType = SoftType.PROJECT_EDE;
            project.BaseInfo.ProjectMode = ProjectMode.BILL;
            project.BaseInfo.SoftVersion = version;
            project.BaseInfo.VatAjust = vat;
            project.BaseInfo.TerrainFactor.MountainRate = 20;
            TransportTypeEntity overhead = new TransportTypeEntity { Name = "架空" };
            overhead.TransportItemList.Add(new TransportItemEntity { Name = "塔材", CarRate = 100, CarDistance = 20, PackRate = 3 });
            project.TransportTypeList.Add(overhead);
            QuantityBaseEntity chapter = QuantityFactory.GetInstance(QuantityType.CATALOG, project);
            chapter.Name = "站内道路与地坪";
            project.BuildQuantityTable.AddChild(chapter);
            BillEntity bill = QuantityFactory.GetInstance(QuantityType.BILL, project) as BillEntity;
            bill.Code = "010101";
            bill.IsSettlementLock = true;
            bill.ComprehensiveUnitPrice = 120;
            bill.BillFloatRate = 0.9m;
            project.InstallQuantityTable.AddChild(bill);
            RationEntity ration = QuantityFactory.GetInstance(QuantityType.RATION, project) as RationEntity;
            ration.Code = ration.RationCode = "PX1-1";
            ration.Formula = "1";
            ration.LsmList.Add(new LSMEntity { LsmType = LsmType.LABOR, Code = "RG001", Name = "普通工", Unit = "工日", Amount = 2, MarketPrice = 50, IsCalculated = true });
            bill.AddChild(ration);

            string zip = Path.Combine(m_dir, "工程" + version + ".ctpdbprj");
            Assert.True(new BaseInfoEntityManager(project).Save(zip, true));
            QuantityEntityManager saver = new QuantityEntityManager(project);
            saver.RootCatalogEntity.AddChild(project.BuildQuantityTable, -1);
            saver.RootCatalogEntity.AddChild(project.InstallQuantityTable, -1);
            saver.RootCatalogEntity.AddChild(project.BackoutQuantityTable, -1);
            Assert.True(saver.Save(zip, true));
            ZipUtil.WriteMemoryStream(zip, "默认报表表头.binary", new MemoryStream(Text("<REPORT_HEAD/>")));
            ZipUtil.WriteMemoryStream(zip, "报表列表.binary", new MemoryStream(Text(ReportList(Report("CoverReport", "封面", "第" + OldPageNumber + "页")))));
            return zip;
        }

        /// <summary>
        /// Reads the project as ProjectEntityManager.LoadProject does (base info, quantity tables, report list, catalog
        /// names); the column layout and the building fee table, which it reads from the project's configuration and fee
        /// entries, are set as those entries give them.
        /// </summary>
        private static ProjectEntity Open(string zip)
        {
            ReportDataManager reports = new ReportDataManager();
            ProjectEntity project = new ProjectEntity(reports);
            project.BaseInfo.FilePath = zip;
            new BaseInfoEntityManager(project).Open(zip, true);    // false without the sections an old project lacks; what it read stays
            QuantityEntityManager quantities = new QuantityEntityManager(project);
            Assert.True(quantities.Open(zip, true));
            project.BuildQuantityTable = quantities.RootCatalogEntity.Children[0] as CatalogEntity;
            project.InstallQuantityTable = quantities.RootCatalogEntity.Children[1] as CatalogEntity;
            project.BackoutQuantityTable = quantities.RootCatalogEntity.Children[2] as CatalogEntity;
            reports.Project = project;
            Assert.True(project.ReportRoot.Open(zip, false));
            project.CatalogNameDic = QuantityEditCommon.GetProjectCatalogDic(project);

            foreach (string[] column in new[] { new[] { "", "编号" }, new[] { "", "数量" }, new[] { "", "项目划分" }, new[] { "", "规格及型号" },
                new[] { "主要材料", "材料名称" }, new[] { "设备", "设备名称" }, new[] { "设备", "运杂费(%)" } })
                project.CombinationColumnFoumatList.Add(new DefineColumn { ParentName = column[0], Caption = column[1], Name = column[1] });
            CollectFeeEntity fees = new CollectFeeEntity();
            fees.AddChild(new CollectFeeEntity { Name = "甲供材料", Formula = "不计税主材+不计税主材损耗", FormulaExplain = "不计税主材:不计税主材损耗:" });
            project.CollectFeeTable["建筑取费表"] = new FeeTableTemplate<CollectFeeEntity> { FeeEntity = fees, Type = SpecialityType.BUILD, IsContainsDiff = true };
            return project;
        }

        private static string Vat(string code)
        {
            return "<VAT_LIB 名称=\"配网营改增系数\" 是否计算=\"True\"><VAT_CHAPTER 章节号=\"1\" 名称=\"通信及自动化工程\" 代码=\"" + code + "\"/></VAT_LIB>";
        }

        [Fact]
        public void ProjectOfAnOlderVersionIsUpgradedStepByStepToTheCurrentOne()
        {
            PutUpgradeFiles(Vat("PZ"));
            string zip = WriteProject("1.0.0.0");   // the version FileConverter writes
            ProjectEntity project = Open(zip);
            QuantityEditCommon.CalRationManager = RationLib();

            Assert.True(new UpdateProject().Execute(project));

            Assert.Equal("3.5.0.0", project.BaseInfo.SoftVersion);
            List<ReportData> reports = (project.ReportRoot as ReportDataManager).rootReport.GetEnumerator();
            // 2.0.2.4: the annual schedule report is added from the bill templates.
            Assert.Contains(reports, r => r.Code == "BillAnnualScheduleReport");
            // 3.0.0.3: the empty other-item bill gets its building and installation chapters.
            Assert.Equal(new[] { "建筑工程|BUILD", "安装工程|INSTALL" }, project.ItemBillTable.Children.Select(c => c.Name + "|" + c.SpecialityType));
            // 3.1.0.1: the diff flag comes from the building fee table.
            Assert.True(project.BaseInfo.IsCollectFeeContainsDiff);
            // 3.1.1.0 drawing number, 3.2.0.0 column moves, remark and unloading columns, 3.4.0.0 transport-mix flag.
            Assert.Equal(new[] { "编号", "数量", "项目划分", "材料名称", "图号", "卸车保管费", "规格及型号", "设备名称", "运杂费(%)", "计算运杂费", "备注" },
                project.CombinationColumnFoumatList.Select(c => c.Caption));
            // 3.2.0.0: footers and fonts of printed reports; the template's transport extension takes the project's rates.
            ReportData cover = reports.Single(r => r.Code == "CoverReport");
            Assert.Equal(new[] { "&[工程名称]", "第&[页码]页 共&[总页数]页", "宋体, 15.75pt, style=Bold" }, new[] { cover.LeftPageFooter, cover.RightPageFooter, cover.TitleFont });
            TransportItemEntity carried = project.TransportTypeList["架空"].TransportItemExtendList.Single().TransportItemList.Single();
            Assert.Equal(new[] { 100m, 20m, 0m }, new[] { carried.CarRate, carried.CarDistance, carried.PackRate });
            // 3.2.0.1: the cable terrain starts as a copy of the general terrain.
            Assert.Equal(20m, project.BaseInfo.CableTerrainFactor.MountainRate);
            Assert.NotSame(project.BaseInfo.TerrainFactor, project.BaseInfo.CableTerrainFactor);
            // 3.3.0.2: the old page number expression and the misspelt chapter name.
            Assert.Equal("第&[页码]页", cover.MiddlePageFooter);
            Assert.Equal("站区道路及地坪", project.BuildQuantityTable.Children[0].Name);
            // 3.4.1.1: untaxed main material becomes owner-supplied untaxed main material.
            CollectFeeEntity fee = project.CollectFeeTable["建筑取费表"].FeeEntity.Children[0];
            Assert.Equal(new[] { "不计税甲供主材+不计税甲供主材损耗", "不计税甲供主材:不计税甲供主材损耗:" }, new[] { fee.Formula, fee.FormulaExplain });
            // 3.4.7.0/3.4.7.4: the coefficients are loaded, calculation with them stays off; unloading fee includes loss.
            Assert.Equal(new object[] { "配网营改增系数", false, "PZ" }, new object[] { project.BaseInfo.VatAjust.VatLibName, project.BaseInfo.VatAjust.CalcEnable,
                project.BaseInfo.VatAjust.VatCatalogRoot.Children.Single().Code });
            Assert.True(project.BaseInfo.SafekeepingFeeIncludeUllage);
            // 3.4.7.5: a settlement-locked bill floats at 1 and keeps its unit price as the original.
            BillEntity bill = project.InstallQuantityTable.Children[0] as BillEntity;
            Assert.Equal(new[] { 1m, 120m }, new[] { bill.BillFloatRate, bill.ComprehensiveUnitPriceOrg });
            // 3.5.0.0: resource prices come from the calculation library.
            LSMEntity labour = (bill.Children[0] as RationEntity).LsmList.Single();
            Assert.Equal(new[] { 80m, 80m, 80m }, new[] { labour.MarketPrice, labour.BudgetPrice, labour.OriginalPrice });
        }

        /// <summary>The calculation library: labour RG001 at 80.</summary>
        private RationLibManager RationLib()
        {
            string xml = "<RATION_LIB 名称=\"算量定额\"><LABOUR_STUFF_MACHINE_LIB 名称=\"人材机\"><LABOUR_STUFF_MACHINE_CHAPTER 名称=\"人工\">"
                + "<ITEM 编号=\"RG001\" 名称=\"普通工\" 规格=\"\" 单位=\"工日\" 价格=\"80\" 类别=\"人工\"/></LABOUR_STUFF_MACHINE_CHAPTER></LABOUR_STUFF_MACHINE_LIB>"
                + "<RATION_CATALOG/></RATION_LIB>";
            string path = Path.Combine(m_dir, "Calration.binary");
            ZipUtil.WriteMemoryStream(path, "<ration-lib-file-key>", new MemoryStream(Text(xml)));
            return RationLibManager.Open(path);
        }

        [Fact]
        public void ProjectAlreadyAtTheCurrentVersionIsLeftAsItIs()
        {
            PutUpgradeFiles(Vat("PZ"));
            ProjectEntity project = Open(WriteProject("3.5.0.0"));
            string columns = string.Join(",", project.CombinationColumnFoumatList.Select(c => c.Caption));

            Assert.True(new UpdateProject().Execute(project));

            Assert.Equal("3.5.0.0", project.BaseInfo.SoftVersion);
            Assert.Equal(columns, string.Join(",", project.CombinationColumnFoumatList.Select(c => c.Caption)));
            Assert.Equal("站内道路与地坪", project.BuildQuantityTable.Children[0].Name);
            Assert.Empty(project.ItemBillTable.Children);
            Assert.Equal("", project.BaseInfo.VatAjust.VatLibName);
            Assert.False(project.BaseInfo.IsCollectFeeContainsDiff);
            Assert.Equal(0.9m, (project.InstallQuantityTable.Children[0] as BillEntity).BillFloatRate);
        }

        [Fact]
        public void UnreadableCoefficientsFailTheirStepAndTheLaterStepsStillRun()
        {
            PutUpgradeFiles("<VAT_LIB");
            VatAdjustEntity vat = new VatAdjustEntity { VatLibName = "旧系数", CalcEnable = true, VatCatalogRoot = new VatCatalogEntity() };
            vat.VatCatalogRoot.AddChild(new VatCatalogEntity { ChapterName = "通信及自动化工程", Code = "PL" });
            ProjectEntity project = Open(WriteProject("3.4.7.3", vat));
            QuantityEditCommon.CalRationManager = RationLib();

            Assert.True(new UpdateProject().Execute(project));

            Assert.Equal("工程升级错误！", PopMessage.messageForm.ContentBox.Text);
            // 3.4.7.4 stopped before its own changes; 3.4.7.5 and 3.5.0.0 ran and the version is current.
            Assert.Equal(new object[] { "旧系数", "PL", false }, new object[] { project.BaseInfo.VatAjust.VatLibName,
                project.BaseInfo.VatAjust.VatCatalogRoot.Children.Single().Code, project.BaseInfo.SafekeepingFeeIncludeUllage });
            Assert.False(project.BaseInfo.VatAjust.CalcEnable);
            Assert.Equal(1m, (project.InstallQuantityTable.Children[0] as BillEntity).BillFloatRate);
            Assert.Equal("3.5.0.0", project.BaseInfo.SoftVersion);
        }
    }
}
