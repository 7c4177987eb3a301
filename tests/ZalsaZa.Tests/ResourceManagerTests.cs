/*
 * Drives the resource panel the way the quantity editor hosts it. Panel ships the library folder
 * and Setting.binary into the program folder, reloads the path configuration, builds the panel in
 * a shown form and applies a page mask. Every AddResourceDataEvent call is recorded in two
 * parallel lists: a "type amount replace" string and the handed-in object. Private controls are
 * reached by name through UiDriver, and their protected On* methods are raised, so a press or a
 * grid click runs the panel's own handlers. Dispose disposes the form and passes each shipped path
 * to Remove.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using Model.ResourceModel;
using UI.ResourceManager;
using Xunit;
using static ZalsaZa.Tests.UiDriver;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The resource panel beside the quantity editor (UI.ResourceManager): the shipped libraries of ZalsaZa/app/资源库, named in the
    /// shipped Setting.binary, opened by its library buttons; the picked items handed to its subscriber (the quantity
    /// editor's AddResourceData); the editor's code/name look-up (ResourceQuery).
    /// </summary>
    [Collection("ProgramFolder")]
    public class ResourceManagerTests : IDisposable
    {
        /// <summary>
        /// Every path in this list is passed to Remove in Dispose, so a test that copies an extra
        /// file into a shipped folder adds that file here too.
        /// </summary>
        private readonly List<string> m_shipped = new List<string>();
        /// <summary>
        /// One entry per event call, joined with spaces as type, amount and replace flag. For
        /// example, a ration double-clicked with amount 1 and no replace reads "RATION 1 0".
        /// </summary>
        private readonly List<string> m_got = new List<string>();
        /// <summary>
        /// Holds the object handed in by each event call, at the same index as its entry in m_got,
        /// so m_data[3] belongs to m_got[3].
        /// </summary>
        private readonly List<object> m_data = new List<object>();
        /// <summary>
        /// Assigned by Panel. It is still null if a test fails before the form is built, which is
        /// why Dispose checks it.
        /// </summary>
        private Form m_form;

        public void Dispose()
        {
            if (m_form != null) m_form.Dispose();
            m_shipped.ForEach(Remove);
        }

        /// <summary>The panel of a bill-mode distribution project, shown, with the shipped libraries in place.</summary>
        private UserControlResourceManager Panel(int show)
        {
            // Both files must be in place before LoadXml, so that the library names read from the
            // settings resolve to the shipped files.
            m_shipped.Add(ShipToProgramFolder("资源库"));
            m_shipped.Add(ShipToProgramFolder("Setting.binary"));
            // SystemPathConfig is used statically, so it is reloaded here from the Setting.binary
            // just shipped rather than from whatever an earlier test loaded.
            SystemPathConfig.LoadXml();
            UserControlResourceManager panel = new UserControlResourceManager(DefineEnum.SoftType.PROJECT_EDE, DefineEnum.ProjectMode.BILL) { Dock = DockStyle.Fill };
            // The lambda's parameters follow the handler's order. The path argument is ignored,
            // and the data object is kept whole so tests can cast it to its entity type.
            panel.AddResourceDataEvent += (type, data, path, amount, replace) => { m_got.Add(type + " " + amount + " " + replace); m_data.Add(data); };
            m_form = new BaseC1From { Size = new System.Drawing.Size(1500, 500) };
            m_form.Controls.Add(panel);
            m_form.Show();
            // show is the mask of library pages. 1023 sets all ten low bits (binary 1111111111)
            // and is the mask under which every library button is pressed.
            panel.Init(show);
            return panel;
        }

        private static Control Shown(UserControlResourceManager panel)
        {
            // The selection panel holds one library control at a time. Single throws if a switch
            // leaves none or two, so each call also checks that rule.
            return Field<Panel>(panel, "panelSelectResource").Controls.Cast<Control>().Single();
        }

        private static void Press(UserControlResourceManager panel, string button)
        {
            // Raising OnClick runs the button's or checkbox's Click handlers the way a mouse click
            // would.
            Raise(Field<Control>(panel, button), "OnClick", EventArgs.Empty);
        }

        /// <summary>The user clicks the grid's row (twice: double-clicks it).</summary>
        private static void Click(C1FlexGrid grid, int row, bool twice = false)
        {
            // The point is centred horizontally in the row's column-1 cell and three pixels below
            // its top. That lets the grid's mouse-down hit test land on the wanted row before
            // OnClick reads it.
            System.Drawing.Rectangle rc = grid.GetCellRect(row, 1);
            Raise(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, rc.X + rc.Width / 2, rc.Y + 3, 0));
            Raise(grid, "OnClick", EventArgs.Empty);
            // The double-click comes after MouseDown and Click, the same order Windows Forms
            // raises for a real double-click.
            if (twice) Raise(grid, "OnDoubleClick", EventArgs.Empty);
        }

        [Fact]
        public void LibraryButtonsOpenTheLibrariesNamedInTheSettings()
        {
            // Before any library button is pressed, mask 1023 shows the bill library.
            UserControlResourceManager panel = Panel(1023);
            Assert.Equal("UserControlBillLib", Shown(panel).GetType().Name);
            ComboBox libs = Field<ComboBox>(panel, "comboBoxDocument");
            // Each triple holds the button, the control type it must show and the library name it
            // must put in comboBoxDocument. The standard-design and combination buttons share one
            // control type, so only the combo text tells them apart.
            foreach (string[] button in new[] {
                new[] { "checkBoxSelectRation", "UserControlRationLibExtend", "示例定额库" },
                new[] { "checkBoxSelectMaterial", "UserControlMaterialLibExtend", "示例材料库" },
                new[] { "checkBoxSelectOnlyFee", "UserControlSingleFeeLib", "示例独立费库" },
                new[] { "checkBoxStandardDesign", "UserControlStandardDesignSelectList", "示例标准设计库" },
                new[] { "checkBoxSelectCombination", "UserControlStandardDesignSelectList", "示例组合件库" } })
            {
                Press(panel, button[0]);
                Assert.Equal(button[1], Shown(panel).GetType().Name);
                Assert.Equal(button[2], libs.Text);
            }
            // The assist-material button is checked by its control type only, not by
            // comboBoxDocument.
            Press(panel, "checkBoxSelectAssistMaterial");
            Assert.Equal("UserControlLabourStuffMachineLib", Shown(panel).GetType().Name);
        }

        [Fact]
        public void PickedRationsAndMaterialsReachTheQuantityEditor()
        {
            UserControlResourceManager panel = Panel(243);
            // SelectRation leaves PX1-2 as the ration grid's current row, which the clicks below
            // take through rations.Row.
            panel.SelectRation("PX1-2");
            C1FlexGrid rations = Field<C1FlexGrid>(Shown(panel), "m_c1FlexRationList");
            Click(rations, rations.Row);
            // The insert, reset and double-click here produce the first three entries of m_got.
            // Reset is the only one that sends replace 1, giving "RATION 1 1" between two "RATION
            // 1 0".
            Press(panel, "c1ButtonInsert");
            Press(panel, "c1ButtonReset");
            Click(rations, rations.Row, true);
            Press(panel, "checkBoxSelectMaterial");
            Field<TextBox>(panel, "textBoxFilter").Text = "50001030";
            // Searching for 50001030 fills the material grid with the matching codes; row 2 is
            // 500010302.
            Press(panel, "c1ButtonFind");
            C1FlexGrid materials = Field<C1FlexGrid>(Shown(panel), "m_materialList");
            Click(materials, 2);
            Press(panel, "c1ButtonInsert");
            // Rows 1 and 3 are added to the row already picked by the click on row 2, so this
            // insert sends one MATERIALLIST of three, 500010301 to 500010303.
            materials.Rows[1].Selected = materials.Rows[3].Selected = true;
            Press(panel, "c1ButtonInsert");
            Press(panel, "checkBoxSelectCombination");
            // The quantity set here is sent as the amount, which is why the combination's entry
            // reads "COMBINATION 3 0".
            Field<NumericUpDown>(panel, "numericUpDownQuantity").Text = "3";
            C1FlexGrid designs = Field<C1FlexGrid>(Shown(panel), "m_c1FlexGridExtendCatalog");
            // Row 2 of the catalog is the design ZH-01; the double-click inserts it directly.
            designs.Row = 2;
            Raise(designs, "OnDoubleClick", EventArgs.Empty);
            Assert.Equal(new[] { "RATION 1 0", "RATION 1 1", "RATION 1 0", "MATERIAL 1 0", "MATERIALLIST 1 0", "COMBINATION 3 0" }, m_got);
            Assert.All(m_data.Take(3), r => Assert.Equal("PX1-2", ((ResRationEntity)r).Code));
            Assert.Equal("500010302", ((ResMaterialEntity)m_data[3]).MaterialCode);
            Assert.Equal(new[] { "500010301", "500010302", "500010303" }, ((List<ResMaterialEntity>)m_data[4]).Select(m => m.MaterialCode));
            Assert.Equal("ZH-01", ((ResStandardDesignEntity)m_data[5]).Code);
        }

        [Fact]
        public void NewMaskFallsBackToTheBillElseTheRationLibrary()
        {
            UserControlResourceManager panel = Panel(1023);
            // A second Init on the same panel replaces the mask. With 19 the bill button is hidden
            // and the ration library is shown instead.
            panel.Init(19);
            Assert.False(Field<CheckBox>(panel, "checkBoxBill").Visible);
            Assert.Equal("UserControlRationLibExtend", Shown(panel).GetType().Name);
            // With 5 the bill library comes back, and the docking tab has two pages.
            panel.Init(5);
            Assert.Equal("UserControlBillLib", Shown(panel).GetType().Name);
            Assert.Equal(2, Field<C1.Win.C1Command.C1DockingTab>(panel, "c1DockingTab1").TabPages.Count);
            // With 0 only one docking page is left.
            panel.Init(0);
            Assert.Equal(1, Field<C1.Win.C1Command.C1DockingTab>(panel, "c1DockingTab1").TabPages.Count);
        }

        [Fact]
        public void AssistItemsComeAsMaterialsButMixRatiosAsThemselves()
        {
            UserControlResourceManager panel = Panel(243);
            Press(panel, "checkBoxSelectAssistMaterial");
            C1FlexGrid tree = Field<C1FlexGrid>(Shown(panel), "m_c1rationLsmCatalogTree"), items = Field<C1FlexGrid>(Shown(panel), "m_c1LsmListCtrl");
            // Tree rows 1 and 2 are two catalogs of the assist library. Each is clicked, and then
            // the first item of its list is double-clicked.
            foreach (int kind in new[] { 1, 2 })
            {
                tree.Row = kind;
                Raise(tree, "OnClick", EventArgs.Empty);
                Click(items, 1, true);
            }
            // The first catalog's item is sent as a plain material, while the second's is sent as
            // a mix ratio.
            Assert.Equal(new[] { "MATERIAL 1 0", "MIXTURERATIO 1 0" }, m_got);
            ResMaterialEntity material = (ResMaterialEntity)m_data[0];
            // The cost type of the material built from the assist item reads 乙供材料.
            Assert.Equal(new[] { "CL0001", "镀锌铁丝", "乙供材料" }, new[] { material.MaterialCode, material.MaterialName, material.CostType });
            Assert.Equal("PB0001", ((ResLSMEntity)m_data[1]).Code);
        }

        [Fact]
        public void TypedCodesAndInitialsFindAtMostTenItemsForTheEditor()
        {
            UserControlResourceManager panel = Panel(243);
            ResourceQuery query = new ResourceQuery();
            object found = null;
            // The lowercase key still matches and works as a code prefix: three codes start with
            // PX1-1. found receives the entity collection behind the rows.
            System.Data.DataTable rows = query.GetResourceDataByKeyWord("px1-1", DefineEnum.QuantityType.RATION, panel, InputType.CODE, ref found);
            Assert.Equal(new[] { "PX1-1", "PX1-11", "PX1-12" }, rows.Rows.Cast<System.Data.DataRow>().Select(r => (string)r["Code"]));
            // searchEntity looks the GUID of row 1 up in found, the collection the search just
            // returned.
            ResRationEntity ration = (ResRationEntity)ResourceQuery.searchEntity((string)rows.Rows[1]["GUID"], found, DefineEnum.QuantityType.RATION);
            Assert.Equal("PX1-11", ration.Code);
            // Asking for the same entity under the material type gives null.
            Assert.Null(ResourceQuery.searchEntity(ration.StorageGuid, found, DefineEnum.QuantityType.MATERIAL));
            // initials (ZXSNG) of 锥形水泥杆
            rows = query.GetResourceDataByKeyWord("xsn", DefineEnum.QuantityType.MATERIAL, panel, InputType.NAME, ref found);
            // The name search matches initials, so "xsn" finds the two specifications of 锥形水泥杆.
            Assert.Equal(2, rows.Rows.Count);
            Assert.All(rows.Rows.Cast<System.Data.DataRow>(), r => Assert.StartsWith("锥形水泥杆 ", (string)r["Name"]));
            // The prefix 5000 matches more codes than are returned: both the rows and found stop
            // at ten.
            Assert.Equal(10, query.GetResourceDataByKeyWord("5000", DefineEnum.QuantityType.EQUIPMENT, panel, InputType.CODE, ref found).Rows.Count);
            Assert.Equal(10, ((List<ResMaterialEntity>)found).Count);
            // A bill search by code returns no rows, and found is still a material list
            // afterwards.
            Assert.Empty(query.GetResourceDataByKeyWord("px", DefineEnum.QuantityType.BILL, panel, InputType.CODE, ref found).Rows);
            Assert.IsType<List<ResMaterialEntity>>(found);
        }

        [Fact]
        public void SingleFeeLookupOpensTheSavedLibraryAndKeepsIt()
        {
            UserControlResourceManager panel = Panel(243);
            string folder = SystemPath.SingleFeeLib, other = folder + "另一独立费库.binary";
            System.IO.File.Copy(folder + "示例独立费库.binary", other);
            // Added so Dispose removes the copy as well.
            m_shipped.Add(other);
            // the user's library is the one the folder lists last
            string chosen = new System.IO.DirectoryInfo(folder).GetFiles("*.binary").Last().FullName;
            // The chosen library is saved as the default single-fee path before the panel opens
            // any single-fee library.
            Assert.True(SystemPathConfig.SetDefaultFilePath(DefineEnum.DefaultFilePathEnum.RESOURCE_DISTRIBUTE_SIGLEFEE, chosen));
            // GetAllSingleFee opens the library from the saved default. Its manager then holds
            // that path, and the setting keeps it unchanged.
            Assert.NotEmpty(panel.GetAllSingleFee());
            Assert.Equal(chosen, Field<SingleFeeManager>(panel, "m_singleFeeManager").SingleLibPath);
            Assert.Equal(chosen, SystemPathConfig.GetDefaultFilePath(DefineEnum.DefaultFilePathEnum.RESOURCE_DISTRIBUTE_SIGLEFEE));
        }

        [Fact]
        public void BillLookupBeforeTheStandardDesignsAreOpenedFindsNothing()
        {
            // Before any standard-design library has been opened, the bill look-up in a
            // combination returns null.
            Assert.Null(Panel(243).FindBillFromCombination("PW-10-N12", "1"));
        }
    }
}
