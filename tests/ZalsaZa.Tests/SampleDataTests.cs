/*
 * Runs the shipped sample data through the main window, built by MainWindowTests from the files
 * and folders passed to its constructor. Steps call the windows' private handlers by name, and
 * each modal dialog a step opens is answered by the callback given to UiDriver.AnsweringPosted.
 * Static state these steps touch is reset around each test: the calculation library manager, the
 * features switched on through the feature cache, and the typical-view flag. Most tests end by
 * saving through the main window, opening the file again and checking the edit survived the round
 * trip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using Business.CalculateQuantity;
using C1.Win.C1FlexGrid;
using C1.Win.C1Ribbon;
using Model.ProjectModel;
using Model.ResourceModel;
using Model.ProjectReportModel;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using ProjectReview;
using Tool.EarthSetTool;
using UI.Project.CommonForm;
using UI.Project.ProjectInfo;
using UI.Project.QuantityEdit;
using UI.ProjectManager;
using Xunit;
using static Base.BaseData.DefineEnum;
using static ZalsaZa.Tests.UiDriver;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The sample data shipped in ZalsaZa/app, reached from the main window behind its licence check (its
    /// one-second timer stopped): 基本信息 ▸ 材料库设置 with the bid material library, a bill's 土石方 with the
    /// earthwork rations of Calration.binary, 典造分析 ▸ 自动关联 with the typical-cost library, 资源库's new
    /// combination library from its template, 工程审核's 总算表 summary through its templates, and 设置项目划分 for a
    /// sample combination taken in 组合件取用 and for a bill sheet imported in 标准设计录入. An edit is saved
    /// with the project and read back. Features a screen needs are turned on as a user's system.ini does.
    /// </summary>
    [Collection("ProgramFolder")]
    public class SampleDataTests : MainWindowTests
    {
        /// <summary>
        /// Names of the features this test switched on. Dispose removes exactly these from the
        /// cache, so later tests see the configuration as it was.
        /// </summary>
        private readonly List<string> m_features = new List<string>();
        /// <summary>
        /// Read when the test is built, before the ribbon's typical-view checkbox can change it,
        /// and put back in Dispose.
        /// </summary>
        private readonly bool m_typicalView = SystemPathConfig.IsDisplayTypicalView;

        public SampleDataTests()
            : base(true, "Setting.binary", "system.ini", "Calration.binary", "基本参数.binary", "模板库", "资源库", Path.Combine("Images", "EarthWork"))
        {
            // The static calculation manager is cleared before the test and again in Dispose, so
            // it is never carried from one test into the next.
            QuantityEditCommon.CalRationManager = null;
        }

        public override void Dispose()
        {
            QuantityEditCommon.CalRationManager = null;
            // The cache is changed in place, so only the keys in m_features are taken out and any
            // other entries stay.
            var features = UiDriver.FeatureCache();
            m_features.ForEach(f => features.Remove(f));
            SystemPathConfig.IsDisplayTypicalView = m_typicalView;
            base.Dispose();
        }

        /// <summary>A project made from the shipped template through the wizard's pages and the main window's create path; its window.</summary>
        private FormProjectBudget NewProjectWindow(ProjectMode mode, string name)
        {
            // The window is found by its caption, which equals the new project's file path.
            ProjectEntity project = NewProject(mode, name);
            // Single throws if no window, or more than one, has that caption.
            return (FormProjectBudget)m_main.MdiChildren.Single(f => f.Text == project.BaseInfo.FilePath);
        }

        private static ProjectEntity Project(FormProjectBudget window) => UiDriver.Field<ProjectEntity>(window, "m_projectEntity");

        /// <summary>Saves the project through the main window's 保存 and closes its window; returns its file.</summary>
        private string Saved(FormProjectBudget window)
        {
            // The path is read before the window closes, because the project entity is no longer
            // reachable afterwards.
            string path = Project(window).BaseInfo.FilePath;
            Call(m_main, "ribbonButtonSaveProject_Click", null, EventArgs.Empty);
            // Answering No to the save prompt when closing keeps the file just written by 保存.
            UiDriver.AnsweringPosted(modal => modal.DialogResult = DialogResult.No, window.Close);   // 是否保存工程…？ 否: it is saved
            // A null result shows that closing the window also removed the project from the open
            // projects.
            Assert.Null(ProjectEntityManager.FindProject(path));
            return path;
        }

        /// <summary>Saves the project, then opens the file again.</summary>
        private ProjectEntity SavedAndOpened(FormProjectBudget window) =>
            ProjectEntityManager.OpenProject(Saved(window), new ReportDataManager(), true, false, true);

        /// <summary>A ration project with the ration PX1-2 and one 锥形水泥杆 (1350), handed in by the resource panel.</summary>
        private FormProjectBudget ProjectWithAPole(string name)
        {
            // The project is made in ration mode because the ration and material editor below is
            // the one these tests need.
            FormProjectBudget window = NewProjectWindow(ProjectMode.RATION, name);
            var edit = Tab<UserControlProjectAmountEdit4Ration>(window, "工程量编辑", "m_ucAmountEdit");
            var grid = UiDriver.Field<C1FlexGridExtend<QuantityBaseEntity>>(edit, "m_c1FlexGridQuantity");
            // The first last-level catalog in grid order is the chapter that receives the inserted
            // items.
            CatalogEntity chapter = grid.Rows.Cast<Row>().Select(r => r.UserData).OfType<CatalogEntity>().First(c => c.IsLastCatalog());
            // The chapter row is selected before each call, because the event inserts at the
            // grid's selection.
            grid.Select(UiDriver.RowOf(grid, chapter), grid.Cols.Fixed);
            var res = window.m_ucResource;
            // The panel's event is invoked directly, with amount 1 and replace 0, as a
            // double-click in the panel would send it.
            UiDriver.Field<AddResourceDataHandle>(res, "AddResourceDataEvent")(QuantityType.RATION, res.GetRationEntityByCode("PX1-2"), "", 1, 0);
            grid.Select(UiDriver.RowOf(grid, chapter), grid.Cols.Fixed);
            // GetMaterialEntityByCode returns a list, and its first entry is the pole 500010501
            // priced 1350.
            UiDriver.Field<AddResourceDataHandle>(res, "AddResourceDataEvent")(QuantityType.MATERIAL, res.GetMaterialEntityByCode("500010501")[0], "", 1, 0);
            return window;
        }

        /// <summary>Turns a feature of system.ini's [Features] on for this run, as a user's configuration does; Dispose puts it back.</summary>
        private void Feature(Features feature)
        {
            // FeatureCache is read by feature name, so the enum name is the key; the name is also
            // recorded for Dispose.
            UiDriver.FeatureCache()[feature.ToString()] = true;
            m_features.Add(feature.ToString());
        }

        /// <summary>The one row of the build table's 土石方工程, where the editor puts a bill added first.</summary>
        private static QuantityBaseEntity GetEarthworkCatalogChild(ProjectEntity project) => QuantityEditCommon.GetEarthworkCatalog(project).Children.Single();

        [Fact]
        public void MaterialLibrarySettingSetsTheBidPriceListAndRefreshesTheMaterials()
        {
            // The project is made only after the feature is on, so that its basic-information page
            // includes 材料库设置.
            Feature(Features.MultiMaterialLib);   // 材料库设置 is shown only with it
            FormProjectBudget window = ProjectWithAPole("材料价");
            MaterialEntity pole = Project(window).GetAllQuantity().OfType<MaterialEntity>().Single();
            // Before any price list is chosen, the pole carries the library price 1350.
            Assert.Equal(new object[] { "锥形水泥杆", 1350m }, new object[] { pole.Name, pole.MatMarketPrice });

            UserControlBasicInformation basic = Tab<UserControlBasicInformation>(window, "基本信息", "m_ucBaseInfo");
            List<string> listed = new List<string>();
            // The callback answers each dialog by its type. The price-list dialog picks the second
            // bid, the options dialog turns off the labour-price refresh, and any other dialog is
            // closed.
            UiDriver.AnsweringPosted(modal =>
            {
                if (modal is FormBatchSetPrice)
                {
                    C1FlexGridBase prices = (C1FlexGridBase)modal.Controls.Find("c0FlexGridPrice", true)[0];
                    // Price names are read from every row below the fixed rows, so listed holds
                    // each bid list in grid order.
                    listed.AddRange(Enumerable.Range(prices.Rows.Fixed, prices.Rows.Count - prices.Rows.Fixed).Select(r => prices[r, "PriceName"].ToString()));
                    prices[prices.Rows.Count - 1, "Select"] = true;   // the second bid only
                    UiDriver.Click(modal, "buttonOk");
                }
                else if (modal is FormOption)
                {
                    ((CheckBox)modal.Controls.Find("checkBoxFlushLaborPrice", true)[0]).Checked = false;   // this project has no 零星项目
                    UiDriver.Click(modal, "buttonOk");
                }
                else modal.Close();
            }, () => ((Button)basic.Controls.Find("c1ButtonMaterialLibSet", true)[0]).PerformClick());

            // Only P102, the second bid, is stored in the project's price list.
            Assert.Equal(new[] { "2024年第一批招标价", "2024年第二批招标价" }, listed);
            Assert.Equal(new[] { "P102" }, Project(window).BaseInfo.PriceList);
            // Refreshing the materials gives the pole 1340, and its remark names the chosen list.
            Assert.Equal(new object[] { 1340m, "2024年第二批招标价" }, new object[] { pole.MatMarketPrice, pole.Remark });

            ProjectEntity opened = SavedAndOpened(window);
            Assert.Equal(new[] { "P102" }, opened.BaseInfo.PriceList);
            // The price list and the refreshed price are both read back from the saved file.
            Assert.Equal(1340m, opened.GetAllQuantity().OfType<MaterialEntity>().Single().MatMarketPrice);
        }

        [Fact]
        public void EarthworkOfABillAddsTheEarthworkRationsOfTheCalculationLibrary()
        {
            FormProjectBudget window = NewProjectWindow(ProjectMode.BILL, "土石方");
            var edit = Tab<UserControlProjectAmountEdit>(window, "工程量编辑", "m_ucAmountEdit");
            var grid = UiDriver.Field<C1FlexGridExtend<QuantityBaseEntity>>(edit, "m_c1FlexGridQuantity");
            CatalogEntity chapter = grid.Rows.Cast<Row>().Select(r => r.UserData).OfType<CatalogEntity>().First(c => c.IsLastCatalog());
            // The new bill goes under the selected chapter, so the chapter row is selected before
            // 新增清单.
            grid.Select(UiDriver.RowOf(grid, chapter), grid.Cols.Fixed);
            UiDriver.Call(edit, "MenuItemAddBill_Click", null, EventArgs.Empty);
            BillEntity bill = (BillEntity)chapter.Children.Single();
            // A bill code is typed into the Code cell; the bill is selected again before 土石方 is
            // opened.
            UiDriver.Type(grid, UiDriver.RowOf(grid, bill), grid.Cols["Code"].Index, "030101001");
            grid.Select(UiDriver.RowOf(grid, bill), grid.Cols.Fixed);

            // 土石方: a square pit 1 m wide, 1.5 m deep, 60% 普通土 and 40% 坚土
            UiDriver.AnsweringPosted(modal =>
            {
                if (modal is FormEarthWorkListEdit)
                {
                    ComboBox type = (ComboBox)modal.Controls.Find("comboBoxConfig", true)[0];
                    type.Text = "方形基坑";
                    // Setting the combo's text does not raise SelectionChangeCommitted, so the
                    // handler is called directly to load the pit's variables.
                    UiDriver.Call(modal, "comboBoxConfig_SelectionChangeCommitted", type, EventArgs.Empty);
                    C1FlexGrid variables = (C1FlexGrid)modal.Controls.Find("c1FlexGridEarthworkMount", true)[0];
                    // Cells in column 2 of rows 1 and 2 take the width and the depth. Row 2 of the
                    // rate grid takes 坚土's 40.
                    UiDriver.Type(variables, 1, 2, "1");
                    UiDriver.Type(variables, 2, 2, "1.5");
                    UiDriver.Type((C1FlexGrid)modal.Controls.Find("c1FlexGridRate", true)[0], 2, 2, "40");
                    UiDriver.Click(modal, "c1ButtonCalculate");
                }
                else if (modal is FormEarthWorkBill)
                {
                    UserControlMaterialEarthWorkList list = (UserControlMaterialEarthWorkList)modal.Controls.Find("UserControlMaterialEarthWorkList", true)[0];
                    // 新增 an earthwork, then 确定
                    Click(modal, UiDriver.Field<EarthWorkEntity>(list, "m_vitureRootEarthWork").Children.Any() ? "buttonOk" : "buttonAddSibling");
                }
                else modal.Close();
            }, () => UiDriver.Call(edit, "cbtEarthWork_Click", null, EventArgs.Empty));

            // the pit's volume a soil (see EarthSetToolTests): 普通土 up to 2 m deep PX2-7, 坚土 PX2-10
            Assert.Equal(new[] { "PX2-7 人工挖坑 普通土 坑深2m以内 2.4846", "PX2-10 人工挖坑 坚土 坑深2m以内 1.446" },
                bill.Children.OfType<RationEntity>().Select(r => r.Code + " " + r.Name + " " + r.Amount.ToString("0.####")));
            // Rations added this way are marked as earthwork in their statistics type.
            Assert.All(bill.Children.OfType<RationEntity>(), r => Assert.Equal(StatisticsType.EARTHWORK, r.StatType));

            ProjectEntity opened = SavedAndOpened(window);
            // In the reopened project the bill is found under 土石方工程, the catalog the editor puts a
            // first-added bill in.
            BillEntity read = (BillEntity)GetEarthworkCatalogChild(opened);
            Assert.Equal(new[] { "PX2-7 2.4846", "PX2-10 1.446" }, read.Children.OfType<RationEntity>().Select(r => r.Code + " " + r.Amount.ToString("0.####")));
            // The saved bill keeps its earthwork entry as well as the two rations.
            Assert.Equal("方形基坑", read.EarthWorkList.Single().Name);
        }

        [Fact]
        public void NewCombinationLibraryIsMadeFromTheRationTemplateAndOpens()
        {
            // 资源库 ▸ 组合件库 ▸ 创建资源库 (with no key the 配网 folder is not listed: the library root takes it)
            string path = Path.Combine(SystemPath.CombinationLib, "新组合件库.binary");
            // Paths in m_shipped are restored by the base class after the test, so the new library
            // is listed there.
            m_shipped.Add(new KeyValuePair<string, byte[]>(path, null));   // removed again afterwards
            List<string> listed = new List<string>();
            bool created = false;
            // Each dialog is answered by type. The name prompt gets 新组合件库, the first resource
            // manager creates and opens the library, and other dialogs are closed.
            UiDriver.AnsweringPosted(modal =>
            {
                if (modal is FormInput)
                {
                    modal.Controls.OfType<TextBox>().Single().Text = "新组合件库";
                    UiDriver.Click(modal, "buttonOk");
                }
                else if (modal is FromResourceManager && !created)
                {
                    created = true;
                    // Index 2 of the outlook bar is taken as the 组合件库 page, the one 创建资源库 works on
                    // here.
                    UiDriver.Field<C1.Win.C1Command.C1OutBar>(modal, "c1OutBarResourceLib").SelectedIndex = 2;
                    UiDriver.Field<ToolStripButton>(modal, "toolStripButtonCreate").PerformClick();
                    C1FlexGridBase libs = UiDriver.Field<C0FlexGridExtend>(modal, "c1FlexGridLibList");
                    listed.AddRange(Enumerable.Range(1, libs.Rows.Count - 1).Select(r => libs[r, "FileName"].ToString()));
                    // Names were read from row 1 onward, so the grid row is the name's index plus
                    // one.
                    libs.Select(listed.IndexOf("新组合件库") + 1, 2);
                    UiDriver.Field<ToolStripButton>(modal, "toolStripButtonOpen").PerformClick();   // 打开: the library's editor
                }
                else if (!(modal is FromResourceManager)) modal.Close();
            }, () => Call(m_main, "ribbonButtonResourceLib_Click", null, EventArgs.Empty));

            Assert.Contains("新组合件库", listed);
            // Separators are normalised on both sides, so the caption matches the path whichever
            // slash each uses.
            Assert.Contains(m_main.MdiChildren, f => f.Name == "FormTypicalStandardDesignMain" && f.Text.Replace("\\", "/") == path.Replace("\\", "/"));
            StandardDesignLibManager library = StandardDesignLibManager.Open(path);
            // The library made from the template is both typical and a combination library.
            Assert.True(library.IsTypical && library.IsCombination);
        }

        [Fact]
        public void ReviewSummaryOfTheTotalTablesIsWrittenThroughTheStatisticsTemplate()
        {
            Feature(Features.ProjectReview);   // 工程审核 on the ribbon
            decimal total = 0;
            foreach (string name in new[] { "一号工程", "二号工程" })
            {
                FormProjectBudget window = ProjectWithAPole(name);
                Project(window).CalculateProject();
                // The total is the sum of each project's 合计 fee after calculation. The exported
                // summary must reproduce it.
                total += Project(window).TotalFeeTable.FeeEntity.Children.Single(f => f.Code == "合计").TotalPrice;
                Saved(window);
            }
            Call(m_main, "ribbonButtonReview_Click", null, EventArgs.Empty);
            FormProjectReview review = m_main.MdiChildren.OfType<FormProjectReview>().Single();
            // The review's root path is pointed at the test folder, where the two projects were
            // saved.
            review.PrjReviewRoot.FilePath = m_dir;   // the folder picked in its tree
            string output = Path.Combine(m_dir, "导出");
            Directory.CreateDirectory(output);
            // The output folder is a private field, set by reflection in place of the folder
            // picker.
            typeof(FormProjectReview).GetField("selectDir", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(review, output);

            // 导出审核报表: the template 总算表 checked; its link opens the statistics template; the folder taken
            List<string> templates = new List<string>(), dialogs = new List<string>();
            bool chosen = false;
            UiDriver.AnsweringPosted(modal =>
            {
                dialogs.Add(modal.GetType().Name);
                // Only the first export dialog is answered. chosen keeps the handler from
                // repeating when the dialog's work posts dialogs again.
                if (modal is FormExportExcel && !chosen)
                {
                    chosen = true;
                    C1FlexGridBase list = UiDriver.Field<C0FlexGridExtend>(modal, "c0FlexGridExtendReportList");
                    templates.AddRange(Enumerable.Range(1, list.Rows.Count - 1).Select(r => list[r, "Caption"].ToString()));
                    UiDriver.Call(modal, "btnEdit_Click", null, EventArgs.Empty);
                    // Template captions were read from row 1 onward, so 总算表 is found at its index
                    // plus one.
                    list[1 + templates.IndexOf("总算表"), "IsSelect"] = true;
                    UiDriver.Click(modal, "c1ButtonOK");
                }
                else if (modal is UI.Project.ProjectFee.FormTotalBudgetTable) modal.Close();
                else if (!(modal is FormExportExcel)) modal.DialogResult = modal is FormMessageBox ? DialogResult.No : DialogResult.OK;   // 是否要打开导出的文件？ 否
            }, () => Call(review, "c1ButtonStatisticAnalysis_Click", null, EventArgs.Empty));

            Assert.Equal(new[] { "审核表", "总算表" }, templates.OrderBy(t => t));
            Assert.Contains("FormTotalBudgetTable", dialogs);
            ISheet sheet;
            using (FileStream file = File.OpenRead(Path.Combine(output, "总算表汇总.xls"))) sheet = new HSSFWorkbook(file).GetSheet("总算表(表一)");
            // Data rows are read from row 4 to the last row. The single row whose column 1 reads
            // 合计 holds the total in column 6.
            IRow sum = Enumerable.Range(4, sheet.LastRowNum - 3).Select(sheet.GetRow).Single(r => r.GetCell(1).ToString() == "合计");
            Assert.Equal(total, (decimal)sum.GetCell(6).NumericCellValue);   // the folder's projects together
        }

        [Fact]
        public void AutoLinkJoinsTheProjectsCombinationsToTheTypicalLibrary()
        {
            Feature(Features.WelnoNorworkProtocol);   // the 南网典造 group of the ribbon
            FormProjectBudget window = NewProjectWindow(ProjectMode.RATION, "典造");
            ProjectEntity project = Project(window);
            RibbonCheckBox typicalView = UiDriver.Field<RibbonCheckBox>(m_main, "ribbonCheckBoxTypicalView");
            // RibbonItem.PerformClick is not public, so the checkbox is clicked by reflection.
            // This turns on the view before 典造分析 is opened.
            typeof(RibbonItem).GetMethod("PerformClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(typicalView, null);   // 显示“典造分析”视图

            // 组合件取用: the resource panel's 典型造价 library hands a component in
            var edit = Tab<UserControlProjectCombinationEdit4Ration>(window, "组合件取用", "m_ucCombinationEdit");
            var grid = UiDriver.Field<C1FlexGridExtend<QuantityBaseEntity>>(edit, "m_c1FlexGridCombination");
            QuantityBaseEntity combinations = project.CombinationQuantityTable.Children[0];
            // The first combination table row is selected so the handed-in design goes under it.
            grid.Select(UiDriver.RowOf(grid, combinations), grid.Cols.Fixed);
            string library = Path.Combine(SystemPath.TypicalCostLib4Ration, "配网", "2012年南网典型造价库V1.0(定额版).binary");
            var design = StandardDesignLibManager.Open(library).FindStandardDesignListByCode("DZ-PD-01").Single();
            UiDriver.Field<AddResourceDataHandle>(window.m_ucResource, "AddResourceDataEvent")(QuantityType.COMBINATION, design, "", 1, 0);
            CombinationEntity combination = (CombinationEntity)combinations.Children.Single();
            // A combination just taken in has an empty library link; auto-link fills it.
            Assert.Equal("", combination.LibCombinationID);

            // 典造分析 ▸ 自动关联
            UserControlTypicalAnalyze analyze = Tab<UserControlTypicalAnalyze>(window, "典造分析", "m_ucTypicalAnalyze");
            ((Button)analyze.Controls.Find("gradientButtonAutoJoin", true)[0]).PerformClick();
            C1FlexGridBase list = UiDriver.Field<C1FlexGridBase>(analyze, "c1FlexGridCombinationList");
            // Row 2 of the analysis list shows the matched library entry, and the combination
            // takes its typical total cost.
            Assert.Equal(new object[] { "DZ-PD-01", "10kV柱上变压器台(200kVA)", "配电站（开关站）工程", 68500m },
                new object[] { list[2, "LibCombCode"], list[2, "LibCombName"], list[2, "CombType"], combination.TypicalTotalCost });

            ProjectEntity opened = SavedAndOpened(window);
            CombinationEntity read = (CombinationEntity)opened.CombinationQuantityTable.Children[0].Children.Single();
            // The saved link keeps the library design's GUID, its code and the relation and
            // professional types set by auto-link.
            Assert.Equal(new object[] { design.StorageGuid, "DZ-PD-01", RelationType.MODULE, ModelProfessionalType.SUBSTATION },
                new object[] { read.LibCombinationID, read.LibCombinaCode, read.RelationType, read.ProfessinalType });
            // The reopened project can resolve the linked GUID by itself.
            Assert.Equal("10kV柱上变压器台(200kVA)", opened.GetLibModuleCommonEntity(design.StorageGuid).Name);   // the linked entry is kept in the project
        }

        [Fact]
        public void CombinationsAndImportedBillsWithoutACatalogGoUnderTheCatalogSetForAllOfThem()
        {
            // 组合件取用 (ration project): the sample library's ZH-01, whose rations and materials have no catalog
            FormProjectBudget window = NewProjectWindow(ProjectMode.RATION, "组合件");
            ProjectEntity project = Project(window);
            var edit = Tab<UserControlProjectCombinationEdit4Ration>(window, "组合件取用", "m_ucCombinationEdit");
            var grid = UiDriver.Field<C1FlexGridExtend<QuantityBaseEntity>>(edit, "m_c1FlexGridCombination");
            grid.Select(UiDriver.RowOf(grid, project.CombinationQuantityTable.Children[0]), grid.Cols.Fixed);
            string library = Path.Combine(SystemPath.CombinationLib, "配网", "示例组合件库.binary");
            // The .bk file made when the library is opened is listed so the base class removes it
            // after the test.
            m_shipped.Add(new KeyValuePair<string, byte[]>(library + ".bk", null));   // the plain library opened is kept as .bk beside its zipped form
            var design = StandardDesignLibManager.Open(library).FindStandardDesignByCode("ZH-01");
            // The dialog asking where items without a catalog go is answered by AllUnderEarthwork;
            // anything else is closed.
            UiDriver.AnsweringPosted(modal => { if (!BillProjectTests.AllUnderEarthwork(modal)) modal.Close(); }, () => UiDriver.Field<AddResourceDataHandle>(window.m_ucResource, "AddResourceDataEvent")(QuantityType.COMBINATION, design, "", 1, 0));
            Assert.Single(project.CombinationQuantityTable.Children[0].Children);
            // The design's rations land under the earthwork catalog and not under the combination.
            Assert.Equal(new[] { "PX1-2", "PX1-11" }, project.CatalogNameDic[BillProjectTests.Earthwork].Children.Where(q => q.TypeID == QuantityType.RATION).Select(q => q.Code));

            // 标准设计录入 ▸ 导入清单 (bill project): a sheet of two bills with no fee code
            window = NewProjectWindow(ProjectMode.BILL, "导入清单");
            project = Project(window);
            // The sheet has a header row and two bills with no fee code; the private import
            // handler runs on the 标准设计录入 control.
            BillProjectTests.ImportBills(Tab<Control>(window, "标准设计录入", "m_ucCombinationEdit"), m_dir, "toolStripMenuItemImportBill_Click",
                new[] { "清单编码", "名称及说明", "项目特征", "单位", "工程量" }, new[] { "PA0101", "挖土", "", "m3", "2" }, new[] { "PA0102", "回填", "", "m3", "3" });
            // Both imported bills go under the earthwork catalog, in sheet order.
            Assert.Equal(new[] { "PA0101", "PA0102" }, project.CatalogNameDic[BillProjectTests.Earthwork].Children.Select(q => q.Code));
        }
    }
}
