/*
 * Drives the project's fee screens and the template-library fee editors by typing into their
 * grids, clicking their context menus and posting save events, each control docked on one shared
 * plain form. Every ProjectFeeTests instance makes its own temporary folder and ships the template
 * folders and Setting.binary into the program folder; Dispose takes them away again and clears the
 * static project manager so the next test of the ProgramFolder collection starts empty. Project
 * builds a one-bill project straight through ProjectEntityManager.CreateProject and calculates it,
 * so the fee tables already hold nonzero totals before any screen is shown. SporadicItemTests
 * instead makes its project through MainWindowTests.NewProject and the main window, and drops the
 * SporadicItem entry of the feature cache before and after each test so the shipped system.ini
 * decides whether the 零星项目 tab appears.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Base.BaseSetting;
using Business.Command;
using Business.CalculateQuantity;
using C1.Win.C1FlexGrid;
using Model.FeeTableModel;
using Model.ProjectModel;
using UI.Project.ProjectFee;
using UI.ProjectManager;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The project's fee screens (取费表, 其他费用, 总算表, 招投标总价表) on projects made from the shipped templates,
    /// and the template-library editors of 模板库 ▸ 取费模板/总算表, as FormProjectBudget and FormMain place them.
    /// </summary>
    [Collection("ProgramFolder")]
    public class ProjectFeeTests : IDisposable
    {
        /// <summary>
        /// The GUID in the name gives each test instance a folder of its own; Dispose deletes it
        /// with everything the tests wrote into it.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "ProjectFeeTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Keeps what ShipToProgramFolder returns for each shipped entry; Dispose hands each one to
        /// UiDriver.Remove, and a test that ships one more entry appends it here so it is removed
        /// too.
        /// </summary>
        private readonly List<string> m_shipped = new List<string>();
        /// <summary>
        /// The single host for every control a test shows; its Text is the caption that
        /// TransferEntity.PostSaveEvent is matched against.
        /// </summary>
        private readonly Form m_form = new Form();

        public ProjectFeeTests()
        {
            Directory.CreateDirectory(m_dir);
            // Project templates, reports, collect-fee, total-fee and other-fee templates and the
            // settings, which both Project and the template editors read; 项目划分模板 is shipped only
            // by the one test that needs it.
            foreach (string relative in new[] { Path.Combine("模板库", "工程模板"), Path.Combine("模板库", "报表模板"), Path.Combine("模板库", "取费模板"), Path.Combine("模板库", "总算模板"), Path.Combine("模板库", "其他费模板"), "Setting.binary" })
                m_shipped.Add(UiDriver.ShipToProgramFolder(relative));
        }

        public void Dispose()
        {
            // Disposing the host form first also disposes the controls docked on it.
            m_form.Dispose();
            // Clears the static project manager so a project created here cannot be found by a
            // later test of the collection.
            ProjectEntityManager.Clear();
            ProjectEntityManager.ActiveProject = null;
            m_shipped.ForEach(UiDriver.Remove);
            Directory.Delete(m_dir, true);
        }

        /// <summary>A project from the shipped template with a bill holding a ration and a material of 1000.</summary>
        private ProjectEntity Project(ProjectMode mode)
        {
            // RATION reads the 定额计价 template folder and every other mode, BILL here, reads 清单计价;
            // the template inside carries the folder's name with the .cymerio extension.
            string folder = mode == ProjectMode.RATION ? "定额计价" : "清单计价";
            ProjectEntity project = new ProjectEntity(null);
            project.BaseInfo.SoftType = SoftType.PROJECT_EDE;
            project.BaseInfo.ProjectMode = mode;
            // Both modes get the ration file type; this helper creates the project in memory and
            // never saves it.
            project.BaseInfo.FilePath = Path.Combine(m_dir, "工程" + SystemPath.DISTRIBUTION_RATION_FILE_TYPE);
            project.BaseInfo.ProjectModelPath = Path.Combine(SystemPath.ProjectTemplatePath, "配网", folder, folder + ".cymerio");
            ProjectEntityManager.CreateProject(project);
            // The bill, with formula 4, goes under the first child of the first child of the
            // install quantity table; the ration PX1-2 and the material CL0101, each with formula
            // 1, are its children.
            QuantityBaseEntity bill = Add(project.InstallQuantityTable.Children[0].Children[0], QuantityType.BILL, "030101001", "4");
            Add(bill, QuantityType.RATION, "PX1-2", "1");
            ((MaterialEntity)Add(bill, QuantityType.MATERIAL, "CL0101", "1")).MatMarketPrice = 1000;
            // Calculating before returning gives the fee tables nonzero totals, which
            // FeeTableRateEditReachesTheProjectTablesAndTotals relies on.
            project.CalculateProject();
            // Resetting IsEdit lets tests assert that a refused or cancelled edit leaves the
            // project unedited.
            project.IsEdit = false;
            return project;
        }

        private static QuantityBaseEntity Add(QuantityBaseEntity parent, QuantityType type, string code, string formula)
        {
            // The quantity is inserted with AddChildCommand.Redo, the same command path the
            // editors use, rather than by adding to Children directly; code and name both take the
            // code.
            QuantityBaseEntity qty = QuantityFactory.GetInstance(type, parent.Project);
            qty.Code = qty.Name = code;
            qty.Formula = formula;
            new AddChildCommand<QuantityBaseEntity>(new QuantityTreeOperation<QuantityBaseEntity>(), parent, qty).Redo();
            return qty;
        }

        /// <summary>Puts the control on the shown form as FormProjectBudget/FormMain do.</summary>
        private T Shown<T>(T control, string caption = "工程") where T : Control
        {
            // The template editors get their template folder as caption, and only a PostSaveEvent
            // carrying that same caption makes them save.
            m_form.Text = caption;
            control.Dock = DockStyle.Fill;
            m_form.Controls.Add(control);
            // Called once per Shown; a later call on the already shown form only adds the next
            // control beside the first.
            m_form.Show();
            return control;
        }

        /// <summary>
        /// Every fee control read here keeps its grid in a private field named m_grid.
        /// </summary>
        private static C1FlexGrid Grid(Control control) => UiDriver.Field<C1FlexGrid>(control, "m_grid");

        /// <summary>
        /// Returns the first row whose cell, converted to a string, equals value; First throws when
        /// no row matches, so a missing code fails the test.
        /// </summary>
        private static int RowOf(C1FlexGrid grid, string column, string value) => grid.Rows.Cast<Row>().First(r => Convert.ToString(r[column]) == value).Index;

        /// <summary>
        /// The text of the shared PopMessage form, that is, the last message the program popped.
        /// </summary>
        private static string Message() => PopMessage.messageForm.ContentBox.Text;
        [Fact]
        public void FeeTableRateEditReachesTheProjectTablesAndTotals()
        {
            ProjectEntity project = Project(ProjectMode.RATION);
            UserControlFeeCollectList control = Shown(new UserControlFeeCollectList(project, TenderType.UNKNOW_TYPE));
            ListBox tables = UiDriver.Field<ListBox>(control, "m_listTables");
            // Ordering by a 建筑 prefix puts that table first whatever order the list uses, so only
            // the two names are checked.
            Assert.Equal(new[] { "建筑取费表", "安装取费表" }, tables.Items.Cast<string>().OrderByDescending(s => s.StartsWith("建筑")));
            tables.SelectedItem = "安装取费表";
            CollectFeeEntity install = project.CollectFeeTable.Values.Single(t => t.Name == "安装取费表").FeeEntity;
            // Both totals are captured before the edit so the change can be measured against them.
            decimal direct = install["A"].Totalprice, total = project.TotalFeeTable.FeeEntity["安装工程费"].TotalPrice;
            Assert.True(direct > 0);
            C1FlexGrid grid = Grid(control);
            UiDriver.Type(grid, RowOf(grid, "Code", "B"), grid.Cols["RateFormula"].Index, "10");   // 税金: 工程税率 → 10%
            Assert.Equal(10, install["B"].Rate);
            // C is expected to be A grown by B's rate: with A at 1000, a 10% B gives C 1100,
            // compared to two decimals.
            Assert.Equal(direct * 1.1m, install["C"].Totalprice, 2);
            Assert.True(project.TotalFeeTable.FeeEntity["安装工程费"].TotalPrice > total);
            Assert.True(project.IsEdit);
            Assert.Equal(install["C"].Totalprice, Convert.ToDecimal(grid[RowOf(grid, "Code", "C"), "Totalprice"]));
        }

        [Fact]
        public void FormulasNamingUnknownValuesOrThemselvesAreRefused()
        {
            ProjectEntity project = Project(ProjectMode.RATION);
            UserControlFeeCollectList control = Shown(new UserControlFeeCollectList(project, TenderType.UNKNOW_TYPE));
            UiDriver.Field<ListBox>(control, "m_listTables").SelectedItem = "安装取费表";
            CollectFeeEntity install = project.CollectFeeTable.Values.Single(t => t.Name == "安装取费表").FeeEntity;
            C1FlexGrid grid = Grid(control);
            // Each pair is a formula typed into B and the message expected for it: an unknown
            // name, a formula refused as circular through C, and a syntax error.
            foreach (string[] bad in new[] { new[] { "A+无此费用", "公式中含有未知变量！" }, new[] { "A+C", "公式存在循环引用！" }, new[] { "A+*", "公式格式错误！" } })
            {
                UiDriver.Type(grid, RowOf(grid, "Code", "B"), grid.Cols["Formula"].Index, bad[0]);
                Assert.Equal(bad[1], Message());
                // After every refusal B keeps its template formula A.
                Assert.Equal("A", install["B"].Formula);
            }
            // No refused formula marks the project edited.
            Assert.False(project.IsEdit);
        }

        [Fact]
        public void OtherFeeEditReachesTheTotalBudgetShownBesideIt()
        {
            ProjectEntity project = Project(ProjectMode.RATION);
            UserControlOtherFeeList other = Shown(new UserControlOtherFeeList(project));
            using (UserControlTotalPriceMain total = new UserControlTotalPriceMain(project))
            {
                m_form.Controls.Add(total);
                C1FlexGrid otherGrid = Grid(other), totalGrid = Grid(total);
                UiDriver.Type(otherGrid, RowOf(otherGrid, "Code", "1.1"), otherGrid.Cols["Rate"].Index, "2");   // 项目建设管理费 2% of 建安工程费
                decimal fee = project.OtherFeeTable.FeeEntity["1.1"].Totalprice;
                Assert.True(fee > 0);
                // The fee reaches both the total table's 其他费用 row and the project variable of the
                // same name.
                Assert.Equal(fee, project.TotalFeeTable.FeeEntity["其他费用"].OtherFee);
                Assert.Equal(fee, project.GetVariable("其他费用"));
                total.CurrentUICommand.Execute(UIEventCommand.OnActive);   // the tab is selected again
                // The grid's 静态投资 cell agrees with the entity only after the refresh that
                // reselecting the tab triggers.
                Assert.Equal(project.TotalFeeTable.FeeEntity["静态投资"].TotalPrice, Convert.ToDecimal(totalGrid[RowOf(totalGrid, "Code", "静态投资"), "TotalPrice"]));

                // the formula bar shows the 合计 formula of the 其他费用 row
                totalGrid.Select(RowOf(totalGrid, "Code", "其他费用"), totalGrid.Cols["TotalPrice"].Index);
                Assert.Equal("其他费用.其他费用", UiDriver.Field<TextBox>(total, "m_textFormula").Text);
            }
        }

        [Fact]
        public void BillProjectShowsItsTenderTotal()
        {
            ProjectEntity project = Project(ProjectMode.BILL);
            UserControlProjectFeeList control = Shown(new UserControlProjectFeeList(project));
            C1FlexGrid grid = Grid(control);
            OtherFeeEntity tender = project.TotalFeeTrenderTable.FeeEntity;
            // The tender table holds exactly three top rows, coded 1, 2 and 3.
            Assert.Equal(new[] { "1", "2", "3" }, tender.Children.Select(c => c.Code));
            UiDriver.Type(grid, RowOf(grid, "Code", "2"), grid.Cols["Formula"].Index, "500");   // 其他项目清单合价
            // Row 3 is checked as row 1 plus the 500 typed into row 2: with row 1 at 2000, row 3
            // reads 2500.
            Assert.Equal(tender["1"].Totalprice + 500, tender["3"].Totalprice);
            Assert.Equal(tender["3"].Totalprice, Convert.ToDecimal(grid[RowOf(grid, "Code", "3"), "Totalprice"]));
        }

        /// <summary>Clicks an item of the grid's context menu as the user does after a right click on the current row.</summary>
        private static void Menu(Control control, string item)
        {
            ContextMenuStrip menu = Grid(control).ContextMenuStrip;
            // OnOpening is invoked through reflection to raise the menu's Opening event as a real
            // right click would, so any handler that prepares the items for the current row runs
            // first.
            typeof(ToolStripDropDown).GetMethod("OnOpening", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(menu, new object[] { new System.ComponentModel.CancelEventArgs() });
            // Single requires the item text to appear exactly once in the menu.
            ToolStripItem found = menu.Items.Cast<ToolStripItem>().Single(i => i.Text == item);
            // The item name doubles as the failure message when the item is disabled.
            Assert.True(found.Enabled, item);
            found.PerformClick();
        }

        [Fact]
        public void ProjectFeeRowsAreAddedMovedAndUndoneWithTheTablesRenumberedAndRecalculated()
        {
            ProjectEntity project = Project(ProjectMode.RATION);
            UserControlFeeCollectList control = Shown(new UserControlFeeCollectList(project, TenderType.UNKNOW_TYPE));
            UiDriver.Field<ListBox>(control, "m_listTables").SelectedItem = "安装取费表";
            CollectFeeEntity install = project.CollectFeeTable.Values.Single(t => t.Name == "安装取费表").FeeEntity;
            C1FlexGrid grid = Grid(control);
            // Selecting A makes 新 增 insert the new row right after it.
            grid.Select(RowOf(grid, "Code", "A"), grid.Cols["Name"].Index);
            Menu(control, "新 增");
            CollectFeeEntity added = install.Children[1];
            // The new row takes the code N1 and every OrderID is renumbered from 1 to 4.
            Assert.Equal(new[] { "A", "N1", "B", "C" }, install.Children.Select(c => c.Code));
            Assert.Equal(new[] { "1", "2", "3", "4" }, install.Children.Select(c => c.OrderID));
            // The grid's current row moves to the added entity.
            Assert.Same(added, grid.Rows[grid.Row].UserData);
            UiDriver.Type(grid, grid.Row, grid.Cols["Formula"].Index, "A");
            Assert.Equal(install["A"].Totalprice, added.Totalprice);   // rate 100%
            Menu(control, "新增子级");
            // The child gets the next free code N2 and an OrderID under its parent's 2.
            Assert.Equal("N2", added.Children.Single().Code);
            Assert.Equal("2.1", added.Children.Single().OrderID);
            grid.Select(RowOf(grid, "Code", "N1"), 1);
            // Moving N1 below B renumbers its child from 2.1 to 3.1.
            Menu(control, "下 移");
            Assert.Equal(new[] { "A", "B", "N1", "C" }, install.Children.Select(c => c.Code));
            Assert.Equal("3.1", added.Children.Single().OrderID);
            // N1 is still the current row after the move, so it is the one deleted.
            Menu(control, "删 除");
            Assert.Equal(new[] { "A", "B", "C" }, install.Children.Select(c => c.Code));
            // Undo brings N1 back in its moved position, third.
            Menu(control, "撤 销");
            Assert.Equal(new[] { "A", "B", "N1", "C" }, install.Children.Select(c => c.Code));
            Assert.True(project.IsEdit);
        }

        [Fact]
        public void TotalTemplateGetsANewRowWithARemarkAndLosesAnotherOnSave()
        {
            UserControlTotalPriceMain control = Shown(new UserControlTotalPriceMain(), SystemPath.TotalFeeTableTemplatePath);
            // The test expects the editor to show the first *.tfee.binary under the folder in
            // sorted order, the file it reads back after saving.
            string path = Directory.GetFiles(SystemPath.TotalFeeTableTemplatePath, "*.tfee.binary", SearchOption.AllDirectories).OrderBy(p => p).First();
            C1FlexGrid grid = Grid(control);
            grid.Select(RowOf(grid, "Code", "其他费用"), grid.Cols["Name"].Index);
            Menu(control, "新 增");
            // N1 is inserted after 其他费用, the row selected before 新 增.
            UiDriver.Type(grid, RowOf(grid, "Code", "N1"), grid.Cols["Remark"].Index, "新增的费用");
            grid.Select(RowOf(grid, "Code", "安装工程费"), grid.Cols["Name"].Index);
            Menu(control, "删 除");
            Assert.True(control.IsModified());
            // Posting the save event with the form's caption makes the editor write its template
            // to disk.
            TransferEntity.PostSaveEvent(m_form.Text);
            FeeEntityManager saved = new FeeEntityManager();
            saved.Open(path);
            TotalFeeEntity root = (TotalFeeEntity)saved.FeeEntity;
            // The saved order shows N1 after 其他费用 and 安装工程费 gone.
            Assert.Equal(new[] { "建筑工程费", "其他费用", "N1", "静态投资", "合计" }, root.Children.Select(c => c.Code));
            Assert.Equal("新增的费用", root["N1"].Remark);
        }

        [Fact]
        public void FeeTemplatesAreEditedAndSavedOnTheClosePrompt()
        {
            UserControlFeeCollectList control = Shown(new UserControlFeeCollectList(), SystemPath.CollectFeeTableTemplatePath);
            ListBox tables = UiDriver.Field<ListBox>(control, "m_listTables");
            Assert.Equal(4, tables.Items.Count);
            string path = Directory.GetFiles(SystemPath.CollectFeeTableTemplatePath, "*.install.cfee.binary", SearchOption.AllDirectories).OrderBy(p => p).First();
            // The list item is matched by file name and by path, with slashes normalised on both
            // sides.
            tables.SelectedItem = tables.Items.Cast<string>().First(s => s.EndsWith(Path.GetFileName(path)) && path.Replace('\\', '/').Contains(s.Replace('\\', '/')));
            C1FlexGrid grid = Grid(control);
            Assert.False(control.IsModified());
            UiDriver.Type(grid, RowOf(grid, "Code", "B"), grid.Cols["RateFormula"].Index, "11");
            Assert.True(control.IsModified());

            TransferEntity.PostSaveEvent("另一窗口");   // another window's save leaves this one alone
            Assert.True(control.IsModified());
            // The matching caption saves the template and clears the modified flag.
            TransferEntity.PostSaveEvent(m_form.Text);
            Assert.False(control.IsModified());
            FeeEntityManager saved = new FeeEntityManager();
            saved.Open(path);
            // The rate formula is kept as the typed string, not as a number.
            Assert.Equal("11", ((CollectFeeEntity)saved.FeeEntity)["B"].RateFormula);
            Assert.Equal("安装取费表", saved.FeeTableName);
        }

        [Fact]
        public void SingleTotalTemplateImportsAnotherAndRefusesWhatIsNoTemplate()
        {
            string path = Directory.GetFiles(SystemPath.TotalFeeTableTemplatePath, "*.tfee.binary", SearchOption.AllDirectories).First();
            // The checker loads the template and supplies the root that the editor is built on
            // together with its path.
            TotalFeeFormulaChecker checker = new TotalFeeFormulaChecker();
            checker.Init(path);
            TotalFeeEntity root = checker.GetTotalFeeRoot();
            UserControlTotalPriceMain control = Shown(new UserControlTotalPriceMain(root, path));
            string text = Path.Combine(m_dir, "说明.tfee.binary");
            // A plain text file given the template extension, so only its content can make the
            // import fail.
            File.WriteAllText(text, "不是模板");
            control.ImportTemplateByPath(text);
            Assert.Equal("导入模板失败！", Message());
            // A failed import leaves the editor unedited.
            Assert.False(control.CheckIsEdit());

            string other = Path.Combine(m_dir, "另一.tfee.binary");
            FeeEntityManager manager = new FeeEntityManager();
            manager.Open(path);
            ((TotalFeeEntity)manager.FeeEntity).Children.RemoveAt(0);
            // A second, valid template with its first row removed, so importing it is a real
            // change.
            Assert.True(manager.Save(other));
            control.ImportTemplateByPath(other);
            Assert.True(control.CheckIsEdit());
            // The grid is compared with root's child count, counting one extra row.
            Assert.Equal(root.Children.Count, Grid(control).Rows.Count - 1);
            // Saving to a new path clears the edit flag and writes the file there.
            control.SaveImpl(Path.Combine(m_dir, "保存.tfee.binary"));
            Assert.False(control.CheckIsEdit());
            Assert.True(File.Exists(Path.Combine(m_dir, "保存.tfee.binary")));
        }

        [Fact]
        public void TotalTemplateFormulaEditIsCheckedAndKept()
        {
            // the formula check reads the 配网 project-division catalogue
            m_shipped.Add(UiDriver.ShipToProgramFolder(Path.Combine("模板库", "项目划分模板")));
            UserControlTotalPriceMain control = Shown(new UserControlTotalPriceMain(), SystemPath.TotalFeeTableTemplatePath);
            C1FlexGrid grid = Grid(control);
            TextBox box = UiDriver.Field<TextBox>(control, "m_textFormula");
            // The formula bar edits the cell selected here, the 合计 of 静态投资.
            grid.Select(RowOf(grid, "Code", "静态投资"), grid.Cols["TotalPrice"].Index);
            box.Text = "建筑工程费.合计+安装工程费.合计+其他费用.合计+500";   // the rows' codes as formulas name them
            // Invoking the private KeyDown handler with Enter commits the formula bar as pressing
            // Enter would.
            typeof(UserControlFeeTableBase<TotalFeeEntity>).GetMethod("m_textFormula_KeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(control, new object[] { box, new KeyEventArgs(Keys.Enter) });
            // The selected row keeps the formula text exactly as typed.
            Assert.Equal("建筑工程费.合计+安装工程费.合计+其他费用.合计+500", ((TotalFeeEntity)grid.Rows[grid.Row].UserData).TotalPriceFormula);
            Assert.True(control.CheckIsEdit());
        }

        [Fact]
        public void DesignFeeCancelledKeepsTheProjectsEarlierUnsavedEdits()
        {
            ProjectEntity project = Project(ProjectMode.RATION);
            project.IsEdit = true;   // edited before 设计费 opens, not yet saved
            using (FormDesignFee4ImpMain form = new FormDesignFee4ImpMain(project))
            {
                form.Show();
                CheckBox custom = UiDriver.Field<CheckBox>(form, "checkBoxCustom");
                // Toggling the checkbox makes a change that the cancel has to throw away.
                custom.Checked = !custom.Checked;
                UiDriver.Call(form, "buttonCancel_Click", null, EventArgs.Empty);
            }
            // Cancelling must not reset the flag set before the dialog opened.
            Assert.True(project.IsEdit);
        }

        [Fact]
        public void SafeFeeOkWithNoExpectedFeeLeavesTheCollectFeesAndStaysOpen()
        {
            ProjectEntity project = Project(ProjectMode.BILL);
            // Only tender-type tables get the S row, with formula A, rate formula 2 and rate 2.
            foreach (FeeTableTemplate<CollectFeeEntity> table in project.CollectFeeTable.Values.Where(t => t.TenderType == TenderType.TENDER_TYPE))
                table.FeeEntity.AddChild(new CollectFeeEntity { Code = "S", Name = "安全文明施工费", Formula = "A", RateFormula = "2", Rate = 2 });   // 综合单价表 with a safety-fee row
            // The install safety row is fetched before the dialog so its values can be compared
            // afterwards.
            CollectFeeEntity safe = project.GetSafeCollectFeeEntity(SpecialityType.INSTALL, true);
            using (FormCalcCustomConfig form = new FormCalcCustomConfig(project, "安全文明施工费"))
            {
                form.Show();
                UiDriver.Click(form, "c1ButtonExtendOK");   // both 期望 boxes left empty
                Assert.Equal("请输入期望的安全文明施工费数值！", Message());
                // The refusal keeps the dialog open instead of closing it.
                Assert.True(form.Visible);
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
            }
            // Formula, rate formula and rate are all unchanged.
            Assert.Equal(new object[] { "A", "2", 2m }, new object[] { safe.Formula, safe.RateFormula, safe.Rate });
            Assert.False(project.IsEdit);
        }

        [Fact]
        public void SafeFeeOkOnAProjectWithoutASafetyFeeRowIsApplied()
        {
            ProjectEntity project = Project(ProjectMode.RATION);   // no 综合单价表, so no 安全文明施工费 row
            using (FormCalcCustomConfig form = new FormCalcCustomConfig(project, "安全文明施工费"))
            {
                form.Show();
                // Only the install expected fee is filled, with 100.
                UiDriver.Field<TextBox>(form, "tbExpertInstallSafeFee").Text = "100";
                UiDriver.Click(form, "c1ButtonExtendOK");
                Assert.Equal("安全文明施工费设置完成！", Message());
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.True(project.IsEdit);
        }
    }

    /// <summary>
    /// The 零星项目 tab of a ration project made through the main window behind its licence check (shown as the shipped
    /// system.ini's [Features] SporadicItem=1 says), and the project variable 零星项目费 it gives the 其他费用 formulas.
    /// </summary>
    [Collection("ProgramFolder")]
    public class SporadicItemTests : MainWindowTests
    {
        /// <summary>The features are read once a process: this one is read from the shipped system.ini, and forgotten again after.</summary>
        public SporadicItemTests() : base(true, Templates.Concat(new[] { "Parameter.binary" }).ToArray()) => UiDriver.FeatureCache().Remove("SporadicItem");

        public override void Dispose()
        {
            // Removing the entry before the base Dispose makes the next test read the feature from
            // system.ini again.
            UiDriver.FeatureCache().Remove("SporadicItem");
            base.Dispose();
        }

        [Fact]
        public void SporadicItemsOfANewRationProjectGiveTheVariableAnOtherFeeFormulaNames()
        {
            ProjectEntity project = NewProject(ProjectMode.RATION, "零星");
            // The project window is found by its caption, the project's file path.
            Form window = m_main.MdiChildren.Single(f => f.Text == project.BaseInfo.FilePath);
            UserControlSporadicItem sporadic = Tab<UserControlSporadicItem>(window, "零星项目", "m_ucSporadicItem");
            C1FlexGridBase grid = UiDriver.Field<C1FlexGridBase>(sporadic, "m_c1FlexGridExtendItemList");
            grid.Select(1, grid.Cols["Name"].Index);   // 零星工作项目
            string[] columns = { "Name", "Unit", "Amount", "UnitPrice" };
            // Each entry is the button to press, then name, unit, amount and unit price for the
            // row it adds.
            foreach (string[] item in new[] { new[] { "c1ButtonAddChild", "人工", "工日", "3", "100" }, new[] { "c1ButtonAddSibling", "机械台班", "台班", "2", "250.5" } })
            {
                UiDriver.Field<Button>(sporadic, item[0]).PerformClick();   // 新增子级, then 新增 beside it
                // Typing goes into the current row, the one the button just added; before tax the
                // amounts are 3 × 100 = 300 and 2 × 250.5 = 501.
                for (int i = 0; i < columns.Length; i++) UiDriver.Type(grid, grid.Row, grid.Cols[columns[i]].Index, item[i + 1]);
            }
            Assert.Equal(889.11m, Convert.ToDecimal(grid[1, "TotalPrice"]));   // 333 + 556.11 with the project's 11% tax
            Assert.Equal(889.11m, project.GetProjectPara("零星项目费"));

            C1FlexGrid other = UiDriver.Field<C1FlexGrid>(Tab<UserControlOtherFeeList>(window, "其他费用", "m_ucOtherFee"), "m_grid");
            int row = other.Rows.Cast<Row>().First(r => Convert.ToString(r["Code"]) == "1.1").Index;
            // The 1.1 row's formula names the project variable, and a 100% rate makes its total
            // equal the 889.11 sporadic fee.
            UiDriver.Type(other, row, other.Cols["Formula"].Index, "零星项目费");
            UiDriver.Type(other, row, other.Cols["Rate"].Index, "100");
            Assert.Equal(889.11m, project.OtherFeeTable.FeeEntity["1.1"].Totalprice);
        }
    }
}
