/*
 * Drives the real quantity editor controls of projects created from the shipped templates. Each
 * test creates a project through ProjectEntityManager, hosts an editor in a shown form, and
 * presses menu items and buttons by calling their private handlers through UiDriver. It then
 * checks the entity tree, the prices and undo. The constructor copies shipped folders into the
 * program folder and starts a timer that records and cancels any modal dialog. Tests that expect a
 * dialog stop that timer, answer the dialog with UiDriver.DriveDialog, and start the timer again.
 * Dispose undoes the statics, the project manager and the shipped files. RationPricingTests
 * repeats the flow through the main window of MainWindowTests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using Business.CalculateQuantity;
using C1.Win.C1FlexGrid;
using Model.ProjectModel;
using UI.Project.QuantityEdit;
using UI.ProjectManager;
using UI.ResourceManager;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The quantity editors of a project made from the shipped template, shown as the project window shows them
    /// (工程量编辑, 标准设计录入/组合件取用): rows added through their commands and the resource panel, totals, undo, and
    /// 典造分析 of the designs entered.
    /// </summary>
    [Collection("ProgramFolder")]
    public class QuantityEditTests : IDisposable
    {
        /// <summary>
        /// Each instance gets its own folder for project files, and Dispose deletes it recursively.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "QuantityEditTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// These are the paths ShipToProgramFolder returns, kept so that Dispose can remove exactly
        /// what was copied.
        /// </summary>
        private readonly List<string> m_shipped = new List<string>();
        /// <summary>
        /// Each dialog the timer cancels is recorded as "TypeName:Title". Tests assert on this list
        /// to show that no dialog appeared, or that exactly one expected dialog did.
        /// </summary>
        private readonly List<string> m_dialogs = new List<string>();
        /// <summary>
        /// This is the Windows Forms timer, so it ticks on the UI thread whenever messages are
        /// pumped, including inside a modal dialog's loop.
        /// </summary>
        private readonly Timer m_guard = new Timer { Interval = 100 };
        /// <summary>
        /// The hosting form is replaced by each call to Shown and disposed in Dispose or before the
        /// next project is made.
        /// </summary>
        private Form m_form;

        public QuantityEditTests()
        {
            Directory.CreateDirectory(m_dir);
            // The project templates, report templates, resource library and two settings files are
            // what Created and the editors load from the program folder.
            foreach (string relative in new[] { Path.Combine("模板库", "工程模板"), Path.Combine("模板库", "报表模板"), "资源库", "Setting.binary", "system.ini" })
                m_shipped.Add(UiDriver.ShipToProgramFolder(relative));
            // a dialog the editor opens is noted and cancelled
            m_guard.Tick += (s, e) =>
            {
                // The list is copied with ToList first, because closing a dialog changes
                // Application.OpenForms while it is being enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    m_dialogs.Add(f.GetType().Name + ":" + f.Text);
                    // Setting DialogResult on a modal form closes it, and ShowDialog returns
                    // Cancel to the editor.
                    f.DialogResult = DialogResult.Cancel;
                }
            };
            m_guard.Start();
        }

        /// <summary>While the action runs, 选择项目划分 is answered with the catalog.</summary>
        private static Timer Picking(CatalogEntity catalog) => UiDriver.DriveDialog<UI.Project.CommonForm.FormCatalogSelect>("buttonOk", f =>
        {
            TreeView tree = (TreeView)f.Controls.Find("treeViewCatalog", true)[0];
            // Nodes are matched by their Tag against the catalog's name.
            tree.SelectedNode = FindNode(tree.Nodes, catalog.GetCatalogName());
        });

        /// <summary>
        /// This is a depth-first search that checks each node and then its subtree before moving to
        /// the next sibling, and returns null when nothing matches. The call is tag.Equals(n.Tag),
        /// so a node with a null Tag simply fails to match.
        /// </summary>
        private static TreeNode FindNode(TreeNodeCollection nodes, string tag) =>
            nodes.Cast<TreeNode>().Select(n => tag.Equals(n.Tag) ? n : FindNode(n.Nodes, tag)).FirstOrDefault(n => n != null);

        [Fact]
        public void RowsAddedOnTheCombinationsCatalogRowOfARationProjectAreListedOnceAndUndone()
        {
            // This test uses a ration project.
            ProjectEntity project = Created(ProjectMode.RATION);
            var edit = Shown((p, r) => new UserControlProjectCombinationEdit4Ration(p, r), project, out UserControlResourceManager res);
            var grid = UiDriver.Field<C1FlexGridExtend<QuantityBaseEntity>>(edit, "m_c1FlexGridCombination");
            // The last catalog is the first chapter of the install table that has no sub-catalogs.
            // Every added row is expected to end up there.
            CatalogEntity chapter = project.InstallQuantityTable.GetEnumerator().OfType<CatalogEntity>().First(c => c.IsLastCatalog());
            // The guard is stopped so that the catalog dialog is answered by Picking instead of
            // being cancelled.
            m_guard.Stop();
            foreach (string item in new[] { "MenuItemAddRation", "MenuItemAddMaterial", "MenuItemAddEquipment", "MenuItemAddIndependent" })
            {
                // 组合件 is a catalog, not a combination
                Focus(grid, project.CombinationQuantityTable.Children[0]);
                using (Picking(chapter))
                    Click(edit, item);
            }
            m_guard.Start();
            QuantityBaseEntity[] added = chapter.Children.ToArray();
            // The rows are placed in the chapter and not under any combination.
            Assert.All(added, q => Assert.Null(q.CombinationParent));
            // Each added row appears exactly once when the combination table is enumerated.
            Assert.Equal(new[] { 1, 1, 1, 1 }, added.Select(q => project.CombinationQuantityTable.GetEnumerator().Count(p => p == q)));
            // One undo is pressed for each added row.
            for (int i = 0; i < added.Length; i++)
                Click(edit, "c1ButtonUndo");
            Assert.DoesNotContain(project.CombinationQuantityTable.GetEnumerator(), p => added.Any(q => q == p));
        }

        [Fact]
        public void ABillAddedOn标准设计IsListedOnceAndItsMoveToAnotherSectionIsUndoneWithItsFeeTable()
        {
            ProjectEntity project = Created(ProjectMode.BILL);
            var edit = Shown((p, r) => new UserControlProjectCombinationEdit(p, r), project, out UserControlResourceManager res);
            var grid = UiDriver.Field<CombinationFlexGrid<QuantityBaseEntity>>(edit, "m_c1FlexGridCombination");
            // chapters[0] is the first last catalog of the build table and chapters[1] the first
            // of the install table.
            CatalogEntity[] chapters = new[] { project.BuildQuantityTable, project.InstallQuantityTable }.Select(t => t.GetEnumerator().OfType<CatalogEntity>().First(c => c.IsLastCatalog())).ToArray();
            m_guard.Stop();
            foreach (string item in new[] { "MenuItemBill", "MenuItemAddIndependent" })
            {
                Focus(grid, project.CombinationQuantityTable.Children[0]);
                using (Picking(chapters[0]))
                    Click(edit, item);
            }
            // The bill and the independent fee are each listed exactly once in the combination
            // table.
            Assert.Equal(new[] { 1, 1 }, chapters[0].Children.Select(q => project.CombinationQuantityTable.GetEnumerator().Count(p => p == q)));

            // 项目划分 of the bill changed to an install chapter, then undone
            BillEntity bill = chapters[0].Children.OfType<BillEntity>().Single();
            // Selecting the CatalogName cell sets the row and column that the cell button handler
            // reads.
            grid.Select(UiDriver.RowOf(grid, bill), grid.Cols["CatalogName"].Index);
            using (Picking(chapters[1]))
                UiDriver.Call(edit, "m_c1FlexGridCombination_CellButtonClick", grid, null);
            m_guard.Start();
            // After the move, both the bill's parent and its fee table follow the install chapter.
            Assert.Equal(new[] { chapters[1].GetCatalogName(), chapters[1].FeeTableID }, new[] { bill.Parent.GetCatalogName(), bill.FeeTableID });
            // A single undo restores both the parent and the fee table.
            Click(edit, "c1ButtonUndo");
            Assert.Equal(new[] { chapters[0].GetCatalogName(), chapters[0].FeeTableID }, new[] { bill.Parent.GetCatalogName(), bill.FeeTableID });
        }

        /// <summary>
        /// The timer is disposed first so that no tick fires during teardown. After that the form,
        /// the static managers and the open projects are cleared, and the shipped copies and the
        /// temporary folder are removed.
        /// </summary>
        public void Dispose()
        {
            m_guard.Dispose();
            m_form?.Dispose();
            QuantityEditCommon.ResourceManage = null;
            QuantityEditCommon.CalRationManager = null;
            ProjectEntityManager.Clear();
            ProjectEntityManager.ActiveProject = null;
            m_shipped.ForEach(UiDriver.Remove);
            Directory.Delete(m_dir, true);
        }

        private ProjectEntity Created(ProjectMode mode)
        {
            // The mode selects both the template folder name and the file extension of the new
            // project.
            string name = mode == ProjectMode.BILL ? "清单计价" : "定额计价";
            ProjectEntity project = new ProjectEntity(null);
            project.BaseInfo.SoftType = SoftType.PROJECT_EDE;
            project.BaseInfo.ProjectMode = mode;
            project.BaseInfo.ProjectPropertyInfo.ProjectName = "工程";
            project.BaseInfo.FilePath = Path.Combine(m_dir, "工程" + (mode == ProjectMode.BILL ? SystemPath.DISTRIBUTION_BILL_FILE_TYPE : SystemPath.DISTRIBUTION_RATION_FILE_TYPE));
            // The template file is looked up under the program's project template path, in a
            // folder named after the pricing mode.
            project.BaseInfo.ProjectModelPath = Path.Combine(SystemPath.ProjectTemplatePath, "配网", name, name + ".cymerio");
            // The project is registered with ProjectEntityManager, which Dispose clears.
            ProjectEntityManager.CreateProject(project);
            return project;
        }

        /// <summary>The editor in a shown window with the resource panel the project window gives it, made active as its tab is.</summary>
        private T Shown<T>(Func<ProjectEntity, UserControlResourceManager, T> make, ProjectEntity project, out UserControlResourceManager res) where T : Control
        {
            // The same resource panel is set on QuantityEditCommon and passed to the editor, as
            // the project window does.
            res = new UserControlResourceManager(project.BaseInfo.SoftType, project.BaseInfo.ProjectMode);
            QuantityEditCommon.ResourceManage = res;
            T control = make(project, res);
            control.Dock = DockStyle.Fill;
            // The window is made large so the grids have room to lay out their rows.
            m_form = new BaseC1From { Size = new System.Drawing.Size(1600, 1200) };
            m_form.Controls.Add(control);
            // Show is not modal, so the test keeps running while the form stays open.
            m_form.Show();
            ((UIEventCommand)control.GetType().GetProperty("CurrentUICommand").GetValue(control)).Execute(UIEventCommand.OnActive);
            return control;
        }

        /// <summary>
        /// Handlers are found by the name of the item plus "_Click" and are called with a null
        /// sender.
        /// </summary>
        private static void Click(object owner, string item) => UiDriver.Call(owner, item + "_Click", null, EventArgs.Empty);

        /// <summary>The user types text into the row's cell and the edit is committed.</summary>
        internal static void Type(C1FlexGrid grid, QuantityBaseEntity row, string col, string text) =>
            UiDriver.Type(grid, UiDriver.RowOf(grid, row), grid.Cols[col].Index, text);


        /// <summary>
        /// Cols.Fixed is the number of fixed columns, which is also the index of the first editable
        /// one, so the row is selected without entering a header cell.
        /// </summary>
        internal static void Focus(C1FlexGrid grid, object row) => grid.Select(UiDriver.RowOf(grid, row), grid.Cols.Fixed);

        /// <summary>The resource panel hands an item in as its insert button does.</summary>
        internal static void Insert(UserControlResourceManager res, QuantityType type, object item, decimal amount = 1, int optType = 0) =>
            UiDriver.Field<AddResourceDataHandle>(res, "AddResourceDataEvent")(type, item, "", amount, optType);

        /// <summary>
        /// The first row whose entity is a last catalog is returned. First throws if the grid shows
        /// none.
        /// </summary>
        internal static CatalogEntity FirstLastCatalog(C1FlexGrid grid) =>
            grid.Rows.Cast<Row>().Select(r => r.UserData).OfType<CatalogEntity>().First(c => c.IsLastCatalog());

        [Fact]
        public void BillsRationsAndMaterialsEnteredInTheQuantityEditorArePricedAndUndone()
        {
            ProjectEntity project = Created(ProjectMode.BILL);
            UserControlProjectAmountEdit edit = Shown((p, r) => new UserControlProjectAmountEdit(p, r), project, out UserControlResourceManager res);
            var grid = UiDriver.Field<C1FlexGridExtend<QuantityBaseEntity>>(edit, "m_c1FlexGridQuantity");
            CatalogEntity chapter = FirstLastCatalog(grid);

            Focus(grid, chapter);
            // The new bill is added under the focused chapter with no code yet.
            Click(edit, "MenuItemAddBill");
            BillEntity bill = (BillEntity)chapter.Children.Single();
            // The code is typed as 030101001 and asserted below as 0301010001, the form the bill
            // keeps.
            Type(grid, bill, "Code", "030101001");
            Type(grid, bill, "Formula", "2");
            // The ration is inserted under the bill, which typing left as the current row.
            Insert(res, QuantityType.RATION, res.GetRationEntityByCode("PX1-1"));
            RationEntity ration = (RationEntity)bill.Children.Single();
            // The material is added after the ration, so it becomes the bill's last child.
            Click(edit, "MenuItemAddMaterial");
            Type(grid, bill.Children.Last(), "Code", "500010501");
            MaterialEntity material = (MaterialEntity)bill.Children.Last();
            Type(grid, material, "Formula", "1");
            // the ration and material priced from the shipped libraries; the bill's unit prices are per bill unit
            Assert.Equal(new object[] { "0301010001", 2m, "立混凝土杆 杆长10m以内", 212.5m, "锥形水泥杆", 1350m, 106.25m, 1562.5m },
                new object[] { bill.Code, bill.Amount, ration.Name, ration.RationFee, material.Name, material.MatMarketPrice, bill.RationUnitPrice, bill.TotalPrice });
            // No dialog was cancelled by the guard during entry.
            Assert.Empty(m_dialogs);

            Focus(grid, material);
            // The focused material moves up to the first position.
            Click(edit, "cbtMoveUp");
            Assert.Same(material, bill.Children[0]);
            Click(edit, "cbtDelete");
            Assert.Equal(new[] { ration }, bill.Children.ToArray());
            // The first undo restores the deleted material, and the second reverses the move. The
            // original order is back.
            Click(edit, "c1ButtonUndo");
            Click(edit, "c1ButtonUndo");
            Assert.Equal(new QuantityBaseEntity[] { ration, material }, bill.Children.ToArray());
        }

        [Fact]
        public void ResourcesHandedInWhereTheBillModeCannotTakeThemAreRefused()
        {
            ProjectEntity project = Created(ProjectMode.BILL);
            UserControlProjectAmountEdit edit = Shown((p, r) => new UserControlProjectAmountEdit(p, r), project, out UserControlResourceManager res);
            var grid = UiDriver.Field<C1FlexGridExtend<QuantityBaseEntity>>(edit, "m_c1FlexGridQuantity");
            CatalogEntity chapter = FirstLastCatalog(grid);
            Focus(grid, chapter);
            // In bill mode a ration handed straight to a chapter is refused, with the message
            // shown and the chapter left empty.
            Insert(res, QuantityType.RATION, res.GetRationEntityByCode("PX1-1"));
            // PopMessage.messageForm holds the last message the editor showed.
            Assert.Equal("定额只能录在清单下！", PopMessage.messageForm.ContentBox.Text);
            Assert.Empty(chapter.Children);

            Click(edit, "MenuItemAddBill");
            // The material goes under the new bill, which is the focused row after the add.
            Click(edit, "MenuItemAddMaterial");
            QuantityBaseEntity material = chapter.Children[0].Children.Single();
            Focus(grid, material);
            // replacing (optType 1) needs the focused row of the same kind
            Insert(res, QuantityType.RATION, res.GetRationEntityByCode("PX1-1"), 1, 1);
            Assert.Equal("替换的工程量类型不一致，不能替换！", PopMessage.messageForm.ContentBox.Text);
            // After the refused replacement, the material remains the bill's only child.
            Assert.Equal(new[] { material }, chapter.Children[0].Children.ToArray());
        }

        /// <summary>A ration project's quantity editor with PX1-1 put into the first chapter; the ration.</summary>
        private RationEntity RationInFirstChapter(out ProjectEntity project, out UserControlProjectAmountEdit4Ration edit, out C1FlexGridExtend<QuantityBaseEntity> grid, out CatalogEntity chapter)
        {
            project = Created(ProjectMode.RATION);
            edit = Shown((p, r) => new UserControlProjectAmountEdit4Ration(p, r), project, out UserControlResourceManager res);
            grid = UiDriver.Field<C1FlexGridExtend<QuantityBaseEntity>>(edit, "m_c1FlexGridQuantity");
            chapter = FirstLastCatalog(grid);
            Focus(grid, chapter);
            // The ration's default amount is 1, and the undo tests below return to that value.
            Insert(res, QuantityType.RATION, res.GetRationEntityByCode("PX1-1"));
            return (RationEntity)chapter.Children.Single();
        }

        [Fact]
        public void RationModeTotalsFollowTheAmountTypedAndUndo()
        {
            RationEntity ration = RationInFirstChapter(out ProjectEntity project, out UserControlProjectAmountEdit4Ration edit, out var grid, out CatalogEntity chapter);
            Type(grid, ration, "Formula", "3");
            // 3 x 212.5 = 637.5. The ration is the only row in play, so the chapter total and the
            // build table total are the same.
            Assert.Equal(new object[] { 3m, 637.5m, 637.5m, 637.5m }, new object[] { ration.Amount, ration.TotalRationFee, chapter.TotalPrice, project.BuildQuantityTable.TotalPrice });
            // The first undo restores the amount 1, and the second removes the inserted ration.
            Click(edit, "c1ButtonUndo");
            Assert.Equal(1m, ration.Amount);
            Click(edit, "c1ButtonUndo");
            Assert.Empty(chapter.Children);
        }

        [Fact]
        public void AFormulaFromTheFormulaEditorIsPricedAsATypedOneIs()
        {
            RationEntity ration = RationInFirstChapter(out ProjectEntity project, out UserControlProjectAmountEdit4Ration edit, out var grid, out CatalogEntity chapter);
            Focus(grid, ration);
            m_guard.Stop();
            // The two lines of the editor become one formula with each line in brackets, joined by
            // a plus sign.
            using (UiDriver.DriveDialog<FormFormulaEdit>("buttonOk", f => f.Controls.Find("textBoxFormula", true)[0].Text = "2*3\r\n4"))
                Click(edit, "toolStripMenuItem_formula");
            m_guard.Start();
            // (2*3)+(4) = 10, and 10 x 212.5 = 2125.
            Assert.Equal(new object[] { "(2*3)+(4)", 10m, 2125m, 2125m, 2125m },
                new object[] { ration.Formula, ration.Amount, ration.TotalRationFee, chapter.TotalPrice, project.BuildQuantityTable.TotalPrice });
            Assert.Equal(2125m, Convert.ToDecimal(grid[UiDriver.RowOf(grid, ration), "TotalMarketPrice"]));
            Click(edit, "c1ButtonUndo");
            // The undo returns the amount to 1, so the chapter is back to 212.5.
            Assert.Equal(212.5m, chapter.TotalPrice);
        }

        [Fact]
        public void AFormulaTypedAgainUnchangedAddsNoUndoStep()
        {
            RationEntity ration = RationInFirstChapter(out ProjectEntity project, out UserControlProjectAmountEdit4Ration edit, out var grid, out CatalogEntity chapter);
            Type(grid, ration, "Formula", "3");
            Type(grid, ration, "Formula", "3");
            // A single undo already restores 1, which shows that retyping the unchanged value
            // recorded no step.
            Click(edit, "c1ButtonUndo");
            Assert.Equal(1m, ration.Amount);
        }

        [Fact]
        public void AppendRatesTheLibraryMarksAsOnAreAddedWhenKeptAndDroppedWhenUnchecked()
        {
            ProjectEntity project = Created(ProjectMode.RATION);
            var edit = Shown((p, r) => new UserControlProjectAmountEdit4Ration(p, r), project, out UserControlResourceManager res);
            var grid = UiDriver.Field<C1FlexGridExtend<QuantityBaseEntity>>(edit, "m_c1FlexGridQuantity");
            CatalogEntity chapter = FirstLastCatalog(grid);
            // This is the panel's own library entity, so the rates added to it are visible to
            // later lookups.
            var library = res.GetRationEntityByCode("PX1-1");
            var rates = new[] { new Model.ResourceModel.ResRationAppendRate { Name = "山区", LabourModulus = 0.2m, IsSelect = true },
                new Model.ResourceModel.ResRationAppendRate { Name = "夜间", LabourModulus = 0.5m, IsSelect = true } };
            // The finally block below removes these rates, so later users of the same library
            // object never see them.
            library.RationAppendRate.AddRange(rates);
            try
            {
                Focus(grid, chapter);
                m_guard.Stop();
                // the dialog opens with both rows checked; the user unchecks the second and presses OK
                using (UiDriver.DriveDialog<FormRationAppendRateSet>("buttonOk", f => UiDriver.Field<C0FlexGridExtend>(f, "C0FlexGridRationAppendRate")[2, 1] = false))
                    Insert(res, QuantityType.RATION, library);
                m_guard.Start();
            }
            finally
            {
                library.RationAppendRate.RemoveAll(r => rates.Contains(r));
            }
            RationEntity ration = (RationEntity)chapter.Children.Single();
            // The labour rate is 1.2, which is 1 plus the kept 山区 modulus of 0.2. 夜间 stays on the
            // ration but unselected.
            Assert.Equal(new object[] { 1.2m, true, false }, new object[] { ration.LaborRate, ration.AppendRate[0].IsSelect, ration.AppendRate[1].IsSelect });
        }

        [Fact]
        public void ItemBillsEnteredIn其他项目清单SumIntoTheTableAndItsVariable()
        {
            ProjectEntity project = Created(ProjectMode.BILL);
            // The item bill list takes only the project, so the resource panel Shown creates goes
            // unused.
            var edit = Shown((p, r) => new UserControlItemBillList(p), project, out UserControlResourceManager res);
            var grid = UiDriver.Field<C1FlexGridExtend<QuantityBaseEntity>>(edit, "m_c1FlexGridQuantity");
            // Both item bills are added under the 建筑工程 node.
            QuantityBaseEntity build = project.ItemBillTable.GetEnumerator().Single(q => q.Name == "建筑工程");
            foreach (string[] item in new[] { new[] { "暂列金额", "2", "1000" }, new[] { "计日工", "3", "50" } })
            {
                Focus(grid, build);
                UiDriver.Call(edit, "m_c1FlexGridQuantity_BeforeMouseDown", grid, null);   // the right-hand list has the focus
                Click(edit, "CMenuItemAdd");
                QuantityBaseEntity bill = build.Children.Last();
                Type(grid, bill, "Name", item[0]);
                Type(grid, bill, "Formula", item[1]);
                Type(grid, bill, "Price", item[2]);
            }
            // 2 x 1000 = 2000 and 3 x 50 = 150. Their sum of 2150 reaches both the table and its
            // project variable.
            Assert.Equal(new object[] { 2000m, 150m, 2150m, 2150m }, new object[] { ((CatalogEntity)build.Children[0]).ComprehensivePrice,
                ((CatalogEntity)build.Children[1]).ComprehensivePrice, project.ItemBillTable.ComprehensivePrice, project.GetVariable("其他项目清单合价") });
            Assert.Equal(2150m, Convert.ToDecimal(grid[UiDriver.RowOf(grid, project.ItemBillTable), "ComprehensivePrice"]));
        }

        [Fact]
        public void StandardDesignFromTheShippedLibraryIsEnteredAsACombinationWithItsBillsUnderTheirCatalogs()
        {
            ProjectEntity project = Created(ProjectMode.BILL);
            var edit = Shown((p, r) => new UserControlProjectCombinationEdit(p, r), project, out UserControlResourceManager res);
            var grid = UiDriver.Field<CombinationFlexGrid<QuantityBaseEntity>>(edit, "m_c1FlexGridCombination");
            // the rate library the program keeps in Calration.binary: here the shipped ration library
            QuantityEditCommon.CalRationManager = Model.ResourceModel.RationLibManager.Open(SystemPathConfig.GetDefaultFilePath(DefaultFilePathEnum.RESOURCE_DISTRIBUTE_RATION));
            // Exactly one design in the shipped library is expected to carry this code.
            var design = Model.ResourceModel.StandardDesignLibManager.Open(SystemPathConfig.GetDefaultFilePath(DefaultFilePathEnum.RESOURCE_DISTRIBUTE_STANDDESIGN)).FindStandardDesignListByCode("PW-10-N12").Single();
            QuantityBaseEntity designs = project.CombinationQuantityTable.Children[0];
            Focus(grid, designs);
            // The design is inserted with an amount of 2.
            Insert(res, QuantityType.COMBINATION, design, 2);

            // entered under the focused 标准设计 row with its own code; its bills moved under the project's catalogs of their names
            CombinationEntity combination = (CombinationEntity)designs.Children.Single();
            Assert.Equal(new object[] { "PW-10-N12", "10kV耐张杆 12m单回路", 2m, "0301010001,0301010002" },
                new object[] { combination.Code, combination.Name, combination.Amount, string.Join(",", combination.Children.Select(c => c.Code)) });
            // The tower catalog is reached by name through 架空线路工程, which is where the design's
            // bills are placed.
            CatalogEntity towers = (CatalogEntity)project.InstallQuantityTable.Children.Single(c => c.Name == "架空线路工程").Children.Single(c => c.Name == "杆塔工程");
            Assert.Equal(new[] { "0301010001 2.0000: PX1-2,500011432", "0301010002 2.0000: PX1-12,500021517,500027411,500025908" },
                towers.Children.Select(b => b.Code + " " + b.Amount + ": " + string.Join(",", b.Children.Select(c => c.Code))));
            // The bills sit under the catalog but still point back to their combination.
            Assert.All(towers.Children, b => Assert.Same(combination, b.CombinationParent));
            Assert.Empty(m_dialogs);
        }

        [Fact]
        public void TypicalAnalysisOfABillProjectLinksTheDesignsEnteredUnder标准设计()
        {
            ProjectEntity project = Created(ProjectMode.BILL);
            var edit = Shown((p, r) => new UserControlProjectCombinationEdit(p, r), project, out UserControlResourceManager res);
            var grid = UiDriver.Field<CombinationFlexGrid<QuantityBaseEntity>>(edit, "m_c1FlexGridCombination");
            QuantityEditCommon.CalRationManager = Model.ResourceModel.RationLibManager.Open(SystemPathConfig.GetDefaultFilePath(DefaultFilePathEnum.RESOURCE_DISTRIBUTE_RATION));
            // The typical cost library is opened from the program's typical cost folder.
            var library = Model.ResourceModel.StandardDesignLibManager.Open(Path.Combine(SystemPath.TypicalCostLib, "配网", "2012年南网典型造价库V1.0(清单版).binary"));
            QuantityBaseEntity designs = project.CombinationQuantityTable.Children[0];
            Focus(grid, designs);
            Insert(res, QuantityType.COMBINATION, library.FindStandardDesignListByCode("DZ-PD-01").Single());
            Focus(grid, designs);
            // The second design is inserted with an amount of 2.
            Insert(res, QuantityType.COMBINATION, library.FindStandardDesignListByCode("DZ-PD-02").Single(), 2);

            // 典造分析 ▸ 自动关联, then 组件对比 on the linked rows
            var analyze = new UserControlTypicalAnalyze(project) { Dock = DockStyle.Fill };
            m_form.Controls.Add(analyze);
            analyze.BringToFront();
            ((Button)analyze.Controls.Find("gradientButtonAutoJoin", true)[0]).PerformClick();
            var list = UiDriver.Field<C0FlexGridExtend>(analyze, "c1FlexGridCombinationList");
            // 典型 from the library, 实际 the design's bills and their equipment
            Assert.Equal(new[] { "DZ-PD-01 DZ-PD-01 68500.00 66012.44", "DZ-PD-02 DZ-PD-02 203600.00 198024.88" },
                designs.Children.Cast<CombinationEntity>().Select(c => c.Code + " " + list[UiDriver.RowOf(list, c), "LibCombCode"] + " " + c.TypicalTotalCost + " " + list[UiDriver.RowOf(list, c), "RealTotalPrice"]));
            // Each design's real total is the sum of its bills' total price plus equipment fee,
            // compared to 2 decimals.
            Assert.All(designs.Children.Cast<CombinationEntity>(), c => Assert.Equal(c.Children.Cast<BillEntity>().Sum(b => b.TotalPrice + b.EquipmentFee), Convert.ToDecimal(list[UiDriver.RowOf(list, c), "RealTotalPrice"]), 2));
            ((Button)analyze.Controls.Find("gradientButtonCompare", true)[0]).PerformClick();
            // The list must hold exactly this dialog and nothing else.
            Assert.Equal(new[] { "FormSchemeCompare:所有组件比较" }, m_dialogs);
        }

        [Fact]
        public void CharacteristicsCopiedToABillReplaceItsOwn()
        {
            // The bill starts with 杆高 set to 10m.
            BillEntity bill = new BillEntity { Code = "030101001", Name = "立杆" };
            bill.CharacterItemList.Add(new BillCharacterItemEntity { CharacterName = "杆高", CharacterValue = "10m" });
            var copied = new List<BillCharacterItemEntity> { new BillCharacterItemEntity { CharacterName = "杆高", CharacterValue = "12m" } };
            // The guard is stopped so the confirmation box can be answered with buttonCoverAll
            // instead of being cancelled.
            m_guard.Stop();
            using (var form = new FormBatchSetBillCharacter(new List<QuantityBaseEntity> { bill }, true, copied))
            {
                form.Show();
                // 是 to 是否把当前项目特征复制替换到选中的清单？
                using (UiDriver.DriveDialog<FormMessageBox>("buttonCoverAll"))
                    UiDriver.Click(form, "buttonOk");
            }
            // The copied 12m value replaces the existing characteristic rather than being added
            // alongside it.
            Assert.Equal(new[] { "杆高 12m" }, bill.CharacterItemList.Select(c => c.CharacterName + " " + c.CharacterValue));
        }

        [Fact]
        public void ADrawingRowUntickedIsLeftOutOfTheImport()
        {
            var cad = new UI.Project.QuantityEdit.ImportCAD.UserControlCADInfo(null, null) { Dock = DockStyle.Fill };
            m_form = new Form();
            m_form.Controls.Add(cad);
            m_form.Show();
            var drawing = new UI.Project.QuantityEdit.ImportCAD.DwgShowInfo { Name = "a.dwg", Check = true };
            cad.DwgShowInfoList.Add(drawing);
            // The non-public Show overload that takes the list and a bool is called by reflection
            // to fill the grid.
            cad.GetType().GetMethod("Show", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new[] { cad.DwgShowInfoList.GetType(), typeof(bool) }, null)
                .Invoke(cad, new object[] { cad.DwgShowInfoList, false });
            var grid = UiDriver.Field<C1FlexGrid>(cad, "c0FlexGridExtendCADInfo");
            grid.Select(1, 1);
            System.Drawing.Rectangle cell = grid.GetCellRect(1, 1);
            // A left mouse-down at the centre of the selected check cell is raised, as a real
            // click would do.
            UiDriver.Raise(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0));
            Assert.Equal(CheckEnum.Unchecked, grid.GetCellCheck(1, 1));
            // Both the grid's check and the drawing's own Check flag are now off.
            Assert.False(drawing.Check);
        }

        [Fact]
        public void TheBatchAdjustEntriesNeedAWritableProjectAndAnEmptyChapterPickedShowsNoRows()
        {
            foreach (ProjectMode mode in new[] { ProjectMode.RATION, ProjectMode.BILL })
            {
                // The previous iteration's form is disposed before the next project is shown.
                m_form?.Dispose();
                ProjectEntity project = Created(mode);
                project.Password.Authority = PasswordEntity.PassWordAuthorityType.READ;   // opened with the open password only
                Control edit = Shown<Control>((p, r) => mode == ProjectMode.BILL ? new UserControlProjectAmountEdit(p, r) : (Control)new UserControlProjectAmountEdit4Ration(p, r), project, out _);
                var grid = UiDriver.Field<C1FlexGridExtend<QuantityBaseEntity>>(edit, "m_c1FlexGridQuantity");
                Focus(grid, FirstLastCatalog(grid));
                // The batch adjust entry stays disabled for a read-only project.
                Assert.False(UiDriver.Field<ToolStripMenuItem>(edit, "CMenuItemAdjust").Enabled);
                if (mode == ProjectMode.RATION)
                {
                    // the ration editor lists the picked chapter's rows alone: none for a new chapter
                    var catalogs = UiDriver.Field<C1FlexGridExtend<QuantityBaseEntity>>(edit, "m_c1FlexGridCatalog");
                    Focus(catalogs, FirstLastCatalog(catalogs));
                    // The catalog click handler is called with null arguments after the catalog
                    // grid's chapter is focused.
                    UiDriver.Call(edit, "m_c1FlexGridCatalog_MouseClick", null, null);
                    // A new chapter has no rows, so the quantity grid has no focused node.
                    Assert.Null(grid.FocusedNode);
                }
            }
        }
    }

    /// <summary>
    /// 工程量编辑 ▸ 安装 of a ration project made through the main window behind its licence check: rations of the shipped
    /// 示例定额库 handed in by the resource panel, priced, and carried into 取费汇总 and 总算表.
    /// </summary>
    [Collection("ProgramFolder")]
    public class RationPricingTests : MainWindowTests
    {
        /// <summary>
        /// The base class receives the project templates plus the resource library to ship.
        /// </summary>
        public RationPricingTests() : base(true, Templates.Concat(new[] { "资源库" }).ToArray()) { }

        [Fact]
        public void APricedMixtureRatioOfALibraryRationCountsInItsMaterialFeeAndTheInstallTables()
        {
            ProjectEntity project = NewProject(ProjectMode.RATION, "配合比");
            // The project window is found among the main window's MDI children by the title it
            // carries, which is the project's file path.
            var window = (FormProjectBudget)m_main.MdiChildren.Single(f => f.Text == project.BaseInfo.FilePath);
            var edit = Tab<UserControlProjectAmountEdit4Ration>(window, "工程量编辑", "m_ucAmountEdit");
            // The install tab is selected, so the quantity grid shows the install table.
            UiDriver.Field<C1.Win.C1Command.C1DockingTab>(edit, "C1TabControl").SelectedTab = UiDriver.Field<C1.Win.C1Command.C1DockingTabPage>(edit, "C1TabControlInstall");
            var grid = UiDriver.Field<C1FlexGridExtend<QuantityBaseEntity>>(edit, "m_c1FlexGridQuantity");
            CatalogEntity chapter = QuantityEditTests.FirstLastCatalog(grid);
            // Each ration is inserted under the chapter and given formula "2".
            foreach (string code in new[] { "PX1-1", "PX3-1" })
            {
                QuantityEditTests.Focus(grid, chapter);
                QuantityEditTests.Insert(window.m_ucResource, QuantityType.RATION, window.m_ucResource.GetRationEntityByCode(code));
                QuantityEditTests.Type(grid, chapter.Children.Last(), "Formula", "2");
            }
            // PX3-1's 现浇混凝土 配合比 is priced (计价): 1.015 * 262.66 counts in its 材料费 as the library's 266.6
            Assert.Equal(new[] { "PX1-1 3.10 212.50 425.00", "PX3-1 266.60 502.10 1004.20" },
                chapter.Children.Select(r => string.Join(" ", new[] { "Code", "StuffFee", "RationFee", "TotalMarketPrice" }.Select(c => grid[UiDriver.RowOf(grid, r), c]))));

            var fees = Tab<UI.Project.ProjectFee.UserControlFeeCollectList>(window, "取费汇总", "m_ucFeeCollect");
            UiDriver.Field<ListBox>(fees, "m_listTables").SelectedItem = "安装取费表";
            var feeGrid = UiDriver.Field<C1FlexGrid>(fees, "m_grid");
            // The direct fee row A of the install fee table is 425 + 1004.2 = 1429.2.
            Assert.Equal(1429.2m, Convert.ToDecimal(feeGrid[UiDriver.RowOf(feeGrid, project.CollectFeeTable.Values.Single(t => t.Name == "安装取费表").FeeEntity["A"]), "Totalprice"]));   // 直接费
            var total = UiDriver.Field<C1FlexGrid>(Tab<UI.Project.ProjectFee.UserControlTotalPriceMain>(window, "总算表", "m_ucTotalPrice"), "m_grid");
            Assert.Equal(1586.41m, Convert.ToDecimal(total[UiDriver.RowOf(total, project.TotalFeeTable.FeeEntity["安装工程费"]), "TotalPrice"]));   // 1429.2 with the project's 11% tax
        }
    }
}
