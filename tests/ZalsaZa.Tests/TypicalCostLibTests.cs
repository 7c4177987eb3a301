/*
 * Drives the typical-cost library screens the way a user would and checks the results after saving
 * and reloading. Tests that use the library screen copy the shipped sample standard-design library
 * under a fresh name and open it in a screen hosted on a shown form. They then reach its private
 * grids and handlers through the UiDriver helpers Field and Call, save with
 * TransferEntity.PostSaveEvent, and load the file into a new StandardDesignLibManager to see what
 * was written. The constructor ships the 典造库 template and Parameter.binary before each test, and
 * Dispose removes every recorded file and disposes every shown form. The formula checker, terrain
 * form, select list and ration conversion are also driven directly, without the library screen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using Model.ResourceModel;
using UI.Resource.TypicalCostLib;
using UI.Resource.TypicalCostLib.FormulaCheck;
using static Base.BaseData.DefineEnum;
using Xunit;
using static ZalsaZa.Tests.UiDriver;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// UI.Resource.TypicalCostLib's typical-cost library screens: the library screen of ZalsaZa's resource-library window (with the shipped
    /// 典造库 template a plain library is turned typical when opened), its parameter and terrain forms, the fee
    /// formula checker, the select list of UI.ResourceManager's resource manager and the ration conversion UI.Project.QuantityEdit uses.
    /// </summary>
    [Collection("ProgramFolder")]
    public class TypicalCostLibTests : IDisposable
    {
        /// <summary>What the typical screen asks of UI.ResourceManager's resource manager: a control it docks in its bottom panel.</summary>
        private class ResourceManager : UserControl, IResourceManager
        {
            public event AddResourceDataHandle AddResourceDataEvent;
            public event AddLSMHandle AddLSMEvent;
            public event RemoveLSMHandle RemoveLSMEvent;
            public event ReplaceLSMHandle ReplaceLSMEvent;
            /// <summary>
            /// Init always succeeds, and every lookup finds nothing (null or an empty list), so the
            /// screen gets no data through this manager.
            /// </summary>
            public bool Init(int showResourceType) { return true; }
            public void SetInfomationUserControl(UserControl infoUserControl, UserControl workContentUserControl = null, UserControl characterItemUserControl = null, UserControl calcRuleUserControl = null, bool rationLSMEditable = false, UserControl billCollect = null, UserControl trenderFee = null, UserControl typicalCollect = null) { }
            public object GetRationByCode(string code) { return null; }
            public List<object> GetMaterialByCode(string code) { return new List<object>(); }
            public object GetMixtureByCode(string code) { return null; }
            public object GetBillFromBillLib(string code) { return null; }
            public void CloseResourse() { }
        }

        /// <summary>
        /// Every file shipped or copied during the test, including each library's .bk backup, so
        /// Dispose can remove them all.
        /// </summary>
        private readonly List<string> m_files = new List<string>();
        /// <summary>
        /// Every form Shown created or was given; disposing a form also disposes the controls
        /// docked in it.
        /// </summary>
        private readonly List<Control> m_shown = new List<Control>();

        /// <summary>
        /// xUnit builds a new instance for each test, so both files are shipped again every time;
        /// the fee-formula test relies on the fee variables Parameter.binary supplies.
        /// </summary>
        public TypicalCostLibTests()
        {
            m_files.Add(UiDriver.ShipToProgramFolder(Path.Combine("模板库", "典造库模板")));
            m_files.Add(UiDriver.ShipToProgramFolder("Parameter.binary"));
        }

        /// <summary>
        /// Forms are disposed before the files are removed.
        /// </summary>
        public void Dispose()
        {
            foreach (Control control in m_shown) control.Dispose();
            foreach (string file in m_files) UiDriver.Remove(file);
        }

        private static string[] Column(C1FlexGrid grid, string col)
        {
            // Reads one column of every non-fixed row as text, so header rows are skipped. With
            // one fixed row and three rows, it returns rows 1 and 2. Empty cells come back as ""
            // because Convert.ToString gives String.Empty for null.
            return Enumerable.Range(grid.Rows.Fixed, grid.Rows.Count - grid.Rows.Fixed).Select(i => Convert.ToString(grid[i, col])).ToArray();
        }

        /// <summary>Types into a cell the way the grid's editor does: BeforeEdit, the text, AfterEdit.</summary>
        private static void Type(object owner, string prefix, C1FlexGrid grid, string col, string text)
        {
            // Uses the grid's current row, so callers must set grid.Row first. With prefix
            // "StandardDesign", the handlers called are StandardDesign_BeforeEdit and
            // StandardDesign_AfterEdit on the owner.
            RowColEventArgs e = new RowColEventArgs(grid.Row, grid.Cols[col].Index);
            Call(owner, prefix + "_BeforeEdit", grid, e);
            // The text is written into the cell between the two handlers, so AfterEdit sees the
            // new value as an editor commit would.
            grid[grid.Row, e.Col] = text;
            Call(owner, prefix + "_AfterEdit", grid, e);
        }

        private T Shown<T>(T control) where T : Control
        {
            // A Form is shown as it is; any other control is docked to fill a new form.
            Form form = control as Form ?? new Form();
            if (form != (Control)control) { control.Dock = DockStyle.Fill; form.Controls.Add(control); }
            // Only the form is recorded, since disposing it disposes the hosted control too.
            m_shown.Add(form);
            form.Show();
            return control;
        }

        /// <summary>A sample library shipped in ZalsaZa/app/资源库.</summary>
        private static string Shipped(string kind, string name)
        {
            // The library is found under 资源库, then the kind folder, then 配网.
            return UiDriver.Shipped("资源库", kind, "配网", name);
        }

        /// <summary>A copy of the shipped sample standard-design library in the program's library folder.</summary>
        private string Library()
        {
            // The "N" Guid format gives 32 hex digits without hyphens, so each test gets its own
            // library file.
            string path = SystemPath.StandardDesignLib + "测试_" + Guid.NewGuid().ToString("N") + ".binary";
            // Backslashes become '/' before the directory is taken, and the directory is created
            // in case the library folder is not there yet.
            Directory.CreateDirectory(Path.GetDirectoryName(path.Replace('\\', '/')));
            File.Copy(Shipped("标准设计库", "示例标准设计库.binary"), path);
            // The .bk path is recorded too, because opening a plain library writes that backup.
            m_files.AddRange(new[] { path, path + ".bk" });
            return path;
        }

        private UserControlTypicalStandardDesignLib Open(string path)
        {
            UserControlTypicalStandardDesignLib lib = new UserControlTypicalStandardDesignLib(new ResourceManager());
            // The library is loaded before the screen is placed on a form.
            lib.Show(path);
            return Shown(lib);
        }

        [Fact]
        public void PlainLibraryOpensTypicalAndADesignAddedInTheScreenIsSaved()
        {
            string path = Library();
            UserControlTypicalStandardDesignLib lib = Open(path);
            // Opening turned the plain sample library typical; the .bk check below shows that the
            // backup was written.
            Assert.True(Field<StandardDesignLibManager>(lib, "m_standardDesignLibManager").IsTypical);
            Assert.True(File.Exists(path + ".bk"));
            var tree = Field<C1FlexGridExtend<ResStandardDesignCatalogEntity>>(lib, "m_c1FlexGridExtendCatalog");
            var designs = Field<C1FlexGridExtend<ResStandardDesignCatalogEntity>>(lib, "m_c1FlexGridExtendStandardDesign");
            // Row 0 is the header; column 1 holds each catalog's name, in tree order.
            Assert.Equal(new[] { "10kV架空线路", "混凝土杆", "导线架设", "0.4kV低压线路" }, Enumerable.Range(1, tree.Rows.Count - 1).Select(i => Convert.ToString(tree[i, 1])).ToArray());
            // The first leaf catalog, 混凝土杆, clicked.
            tree.Row = 2;
            // Catalog_Click ignores its null arguments and reads tree.Row. It lists the catalog's
            // designs and fills the detail grid, which then holds the ration PX1-2.
            lib.Catalog_Click(null, null);
            Assert.Equal(new[] { "PW-10-Z12", "PW-10-N12" }, Column(designs, "Code"));
            Assert.Contains("PX1-2", Column(Field<C1FlexGridExtend<ResQuantityBaseEntity>>(lib, "m_c1FlexGridExtendDetail"), "Code"));

            // Row 1 (PW-10-Z12) is still selected. The reloaded order Z12, Z15, N12 shows the new
            // design is inserted just after it, so the typing below goes into that new row.
            Call(lib, "menuItemAddCombination_Click", null, EventArgs.Empty);
            Type(lib, "StandardDesign", designs, "Code", "PW-10-Z15");
            Type(lib, "StandardDesign", designs, "Name", "10kV直线杆 15m单回路");
            // Saving goes through the same event the program posts, so the reload below sees only
            // what the screen wrote to disk.
            TransferEntity.PostSaveEvent(path);

            StandardDesignLibManager saved = new StandardDesignLibManager();
            Assert.True(saved.Load(path));
            Assert.True(saved.IsTypical);
            // First catalog, then its first sub-catalog: 10kV架空线路 → 混凝土杆.
            ResStandardDesignCatalogEntity poles = saved.CatalogRoot.Children[0].Children[0];
            Assert.Equal(new[] { "PW-10-Z12", "PW-10-Z15", "PW-10-N12" }, poles.Children.Select(d => ((ResStandardDesignEntity)d).Code).ToArray());
            Assert.Equal("10kV直线杆 15m单回路", ((ResStandardDesignEntity)poles.Children[1]).Name);
        }

        [Fact]
        public void ADesignWithoutAParentIsSelectedAsOneNotUnderACatalog()
        {
            UserControlTypicalStandardDesignLib lib = Open(Library());
            var tree = Field<C1FlexGridExtend<ResStandardDesignCatalogEntity>>(lib, "m_c1FlexGridExtendCatalog");
            var designs = Field<C1FlexGridExtend<ResStandardDesignCatalogEntity>>(lib, "m_c1FlexGridExtendStandardDesign");
            tree.Row = 2;
            lib.Catalog_Click(null, null);
            designs.Row = 1;
            // a design that keeps its library as a copied one does, with no parent
            ResStandardDesignEntity design = (ResStandardDesignEntity)designs.Rows[1].UserData;
            // The self-assignment runs the LibManager setter without changing the library.
            design.LibManager = design.LibManager;
            design.Parent = null;
            lib.StandardDesign_Click(null, null);
            // editable as a design placed under another design: its amount, not its types
            Assert.True(designs.Cols["Amount"].AllowEditing);
            Assert.False(designs.Cols["ProfessinalType"].AllowEditing);
        }

        [Fact]
        public void FeesTypedIntoTheBlankRowOfADesignWithoutFeesAreSaved()
        {
            string path = Library();
            UserControlTypicalStandardDesignLib lib = Open(path);
            var tree = Field<C1FlexGridExtend<ResStandardDesignCatalogEntity>>(lib, "m_c1FlexGridExtendCatalog");
            tree.Row = 2;
            lib.Catalog_Click(null, null);
            // PW-10-Z12 has no fee rows: each fee tab offers one blank row below its three header rows.
            UserControlTypicalBuildFee build = Field<UserControlTypicalBuildFee>(lib, "m_userControlTypicalBuildModuleFee");
            UserControlTypicalInstallFee install = Field<UserControlTypicalInstallFee>(lib, "m_userControlTypicalInstallModuleFee");
            C1FlexGrid buildGrid = Field<C1FlexGrid>(build, "c0FlexGridExtendBuildFee");
            C1FlexGrid installGrid = Field<C1FlexGrid>(install, "c0FlexGridExtendInstallFee");
            // Three header rows plus the single blank row, so row 3 is the blank row in both
            // grids.
            Assert.Equal(4, buildGrid.Rows.Count);
            buildGrid.Row = installGrid.Row = 3;
            // Only the building row gets a Key. The reload finds it by that key, while the install
            // fee is found as the list's only entry.
            Type(build, "c0FlexGridExtendBuildFee", buildGrid, "Key", "合计");
            Type(build, "c0FlexGridExtendBuildFee", buildGrid, "TotalFee", "1200");
            Type(install, "c0FlexGridExtendInstallFee", installGrid, "TotalFee", "300");
            TransferEntity.PostSaveEvent(path);

            StandardDesignLibManager saved = new StandardDesignLibManager();
            Assert.True(saved.Load(path));
            // Catalog, sub-catalog, then the first design of 混凝土杆.
            ResStandardDesignEntity design = (ResStandardDesignEntity)saved.CatalogRoot.Children[0].Children[0].Children[0];
            Assert.Equal("PW-10-Z12", design.Code);
            Assert.Equal(1200m, design.BuildTypicalFee["合计"].TotalFee);
            Assert.Equal(300m, Assert.Single(design.InstallTypicalFee).TotalFee);
        }

        [Fact]
        public void FeeFormulaEditedInTheParameterFormIsCheckedAndSaved()
        {
            string path = Library();
            UserControlTypicalStandardDesignLib lib = Open(path);
            // The form is given the screen's own manager, so formula edits reach the library that
            // PostSaveEvent saves.
            FormParameterSetting setting = Shown(new FormParameterSetting(Field<StandardDesignLibManager>(lib, "m_standardDesignLibManager")));
            Control button = Field<Control>(setting, "glassButtonCollectFee");
            // The click handler leaves the screen it opened in the button's Tag, which is read
            // next.
            Call(setting, "glassButtonCollectFee_Click", button, EventArgs.Empty);
            UserControlFeeCollectList screen = (UserControlFeeCollectList)button.Tag;
            var fees = Field<C1FlexGridExtend<LibCollectFeeEntity>>(screen, "m_c1FlexGridExtendFeeList");
            Func<string, string, string> edit = (code, text) =>
            {
                // The row is the code's index plus the fixed rows. A missing code gives -1, which
                // would land on the last header row.
                fees.Row = Array.IndexOf(Column(fees, "Code"), code) + fees.Rows.Fixed;
                Type(screen, "c1FlexGridExtendFeeList", fees, "Formula", text);
                // Returns the formula after AfterEdit, so a refused edit returns the previous
                // formula. For example, B stays 定额人工 when 定额人工+X is typed.
                return ((LibCollectFeeEntity)fees.Rows[fees.Row].UserData).Formula;
            };
            // The installation table: an unknown variable and a loop through the total are refused; the fee
            // variables of Parameter.binary are known.
            Assert.Equal("定额人工", edit("B", "定额人工+X"));
            Assert.Equal("A+B+C+D+E+G", edit("H", "A+B+C+D+E+G+I"));
            Assert.Equal("定额人工+定额机械", edit("B", "定额人工+定额机械"));
            TransferEntity.PostSaveEvent(path);

            StandardDesignLibManager saved = new StandardDesignLibManager();
            Assert.True(saved.Load(path));
            // The edit is saved under the INSTALL table, row code B.
            Assert.Equal("定额人工+定额机械", saved.CollectFeeEntityDic[SpecialityType.INSTALL]["B"].Formula);
        }

        /// <summary>A fee table of a typical library: rows of code, name and formula.</summary>
        private static LibCollectFeeEntity Table(string name, params string[] rows)
        {
            LibCollectFeeEntity table = new LibCollectFeeEntity { Name = name };
            foreach (string row in rows)
            {
                // Each row is "code|name|formula". A row with fewer than three parts throws
                // IndexOutOfRangeException.
                string[] part = row.Split('|');
                // Every row's rate is 100.
                table.AddChild(new LibCollectFeeEntity { Code = part[0], Name = part[1], Formula = part[2], Rate = 100 });
            }
            return table;
        }

        [Fact]
        public void TableCheckListsEveryFormulaOfALoopWithItsPartnersAndInvalidFormulas()
        {
            StandardDesignLibManager lib = new StandardDesignLibManager();
            // Trace: B uses D and D uses A+B, so B and D loop. E uses itself. C's "(A+" cannot be
            // parsed. A is plain. No variable is unknown.
            lib.CollectFeeEntityDic[SpecialityType.INSTALL] = Table("安装取费表", "A|直接费|1000", "B|措施费|D*0.05", "C|间接费|(A+", "D|合计|A+B", "E|税金|E*0.03");
            CollectFeeFormulaChecker checker = new CollectFeeFormulaChecker();
            checker.Init(lib);
            // The table is chosen by the speciality's enum name as a string.
            checker.ChangeTable("INSTALL");
            Assert.False(checker.Check());
            Assert.Equal(new[] { "C" }, checker.InvalidFormulaList);
            Assert.Empty(checker.UnknowVariableList);
            Assert.Equal(new[] { "B", "D", "E" }, checker.LoopDictionary.Keys.OrderBy(k => k));
            Assert.Equal(new[] { "B", "D" }, checker.LoopDictionary["D"].OrderBy(k => k));
            Assert.Equal(new[] { "E" }, checker.LoopDictionary["E"]);

            // All three faults are removed: C is now valid, and B and E no longer reach
            // themselves.
            lib.CollectFeeEntityDic[SpecialityType.INSTALL]["C"].Formula = "A*0.1";
            lib.CollectFeeEntityDic[SpecialityType.INSTALL]["B"].Formula = "A*0.05";
            lib.CollectFeeEntityDic[SpecialityType.INSTALL]["E"].Formula = "D*0.03";
            Assert.True(checker.Check());
        }

        [Fact]
        public void TerrainFormSplitsANewModuleIntoTheCheckedTerrains()
        {
            ResModuleEntity module = new ResModuleEntity();
            FormTerrain form = Shown(new FormTerrain(module));
            C1FlexGrid grid = Field<C1FlexGrid>(form, "c0FlexGridExtendTerainFactor");
            Action<int, int, object> edit = (row, col, value) =>
            {
                // Column 0 is a check box and is set through SetCellCheck; other columns take the
                // value. Either way the form's AfterEdit handler is then called.
                if (col == 0) grid.SetCellCheck(row, 0, (bool)value ? CheckEnum.Checked : CheckEnum.Unchecked);
                else grid[row, col] = value;
                Call(form, "c0FlexGridExtendTerainFactor_AfterEdit", grid, new RowColEventArgs(row, col));
            };
            edit(1, 0, true);
            edit(1, 2, 60m);
            edit(2, 0, true);
            edit(2, 2, 140m);
            // 140 is outside [0,100], so a message is shown and the cell is clamped to 100.
            Assert.Equal("录入值必须在区间[0,100]内。", PopMessage.messageForm.ContentBox.Text);
            Assert.Equal(100m, Convert.ToDecimal(grid[2, 2]));
            // With 60 and 100 the factors fail CheckedData; with 60 and 40 they pass.
            Assert.False(form.TerrainFactor.CheckedData());
            edit(2, 2, 40m);
            Assert.True(form.TerrainFactor.CheckedData());
            Call(form, "buttonOK_Click", null, EventArgs.Empty);
            // OK closes the form with DialogResult.Yes, not OK.
            Assert.Equal(DialogResult.Yes, form.DialogResult);

            // 新增模块 makes one sub-module per checked terrain, its share of the module as amount.
            using (UserControlTypicalStandardDesignLib lib = new UserControlTypicalStandardDesignLib(new ResourceManager()))
                Call(lib, "InitModuleEntity", form.TerrainFactor, module);
            // Row 1 is PLAIN and row 2 is HILL; their 60 and 40 become the amounts 0.6 and 0.4.
            Assert.Equal(new[] { "PLAIN 0.6", "HILL 0.4" }, module.Children.Cast<ResSubModuleEntity>().Select(s => s.SubModuleType + " " + s.Amount));
        }

        [Fact]
        public void SelectListOfTheResourceManagerFindsADesignAndRationsConvertToQuantities()
        {
            UserControlTypicalStandardDesignSelectList list = Shown(new UserControlTypicalStandardDesignSelectList());
            list.Show(Library());
            // Lookup by code ignores case here: "pw-10-z12" finds PW-10-Z12, while a blank code
            // finds nothing.
            Assert.Equal("PW-10-Z12", Assert.Single(list.FindStandardDesignListByCode("pw-10-z12")).Code);
            Assert.Empty(list.FindStandardDesignListByCode(" "));

            // UI.Project.QuantityEdit turns a ration picked by code into a quantity row, its priced items as the row's LSM.
            RationQuery query = new RationQuery(Shipped("定额库", "示例定额库.binary"));
            bool ok = false;
            // ok is passed by ref and set on success; the conversion reads the priced items
            // through the same query.
            ResRationQuantityEntity quantity = TypicalTransformQuantity.RationEntityToQuantity(query.GetRationEntity("PX1-2"), ref ok, query, false);
            Assert.True(ok);
            Assert.Equal("PX1-2|270.72|189.0", quantity.Code + "|" + quantity.RationFee + "|" + quantity.LaborFee);
            // Each LSM entry's code with its WasteCount.
            Assert.Equal(new[] { "RG0001 1.5", "RG0002 0.8", "CL0001 0.6", "JX0001 0.1" }, quantity.LsmList.Select(l => l.Code + " " + l.WasteCount));
            TypicalTransformQuantity.RationEntityToQuantity(query.GetRationEntity("PX9-9"), ref ok, query, false);
            // ok was true from the previous call, so the unknown code PX9-9 set it back to false.
            Assert.False(ok);
        }

        [Fact]
        public void LibraryWhoseSaveFailsStillReportsItsChanges()
        {
            string path = Library();
            UserControlTypicalStandardDesignLib lib = Open(path);
            var tree = Field<C1FlexGridExtend<ResStandardDesignCatalogEntity>>(lib, "m_c1FlexGridExtendCatalog");
            tree.Row = 2;
            lib.Catalog_Click(null, null);
            Call(lib, "menuItemAddCombination_Click", null, EventArgs.Empty);
            // Adding a combination marks the screen modified.
            Assert.True(lib.IsModified());
            // the file is held open by another program while it is saved
            using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                Assert.ThrowsAny<IOException>(() => TransferEntity.PostSaveEvent(path));
            // The progress bar is hidden after the failed save, before the check and the next
            // save.
            ProgressBarExtend.Hide();
            Assert.True(lib.IsModified());
            TransferEntity.PostSaveEvent(path);
            // Only a save that succeeds clears the modified state.
            Assert.False(lib.IsModified());
        }
    }
}
