/*
 * Shows the standard-design selection list in a form on a copy of a shipped library. The tests
 * browse its catalog tree, read the detail grid, tick and untick lines, search, and check the
 * design that the list hands back. Each test copies the library into the program's own library
 * folder under a unique name and keeps that path and the form in fields, which Dispose closes and
 * deletes. Grid rows are found by their text through Column and selected by setting Row and
 * raising the protected OnClick.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using Model.ResourceModel;
using UI.Resource.StandardDesignLib;
using Xunit;
using static ZalsaZa.Tests.UiDriver;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// UI.Resource.StandardDesignLib's standard-design / combination library browser as the resource manager (UI.ResourceManager) uses it: the library shipped in
    /// ZalsaZa/app/资源库 opened from the program's library folder, browsed, searched and a design handed back.
    /// </summary>
    [Collection("ProgramFolder")]
    public class StandardDesignLibTests : IDisposable
    {
        /// <summary>
        /// A new GUID per fixture keeps the copy from overwriting a library already in the folder
        /// or another test's copy.
        /// </summary>
        private readonly string m_name = "测试_" + Guid.NewGuid().ToString("N") + ".binary";
        private string m_path;
        private Form m_form;

        public void Dispose()
        {
            if (m_form != null) m_form.Dispose();
            if (m_path != null) File.Delete(m_path);
        }

        /// <summary>A copy of a shipped library in the program's own library folder (the manager opens no other).</summary>
        private string Shipped(string kind, string name, string libFolder)
        {
            // The name is joined to the folder by concatenation, so libFolder must already end
            // with a separator. File.Copy overwrites any earlier copy.
            m_path = libFolder + m_name;
            File.Copy(UiDriver.Shipped("资源库", kind, "配网", name), m_path, true);
            return m_path;
        }

        /// <summary>The control as UI.ResourceManager makes it, in a window.</summary>
        private UserControlStandardDesignSelectList Shown(string path)
        {
            UserControlStandardDesignSelectList list = new UserControlStandardDesignSelectList { Dock = DockStyle.Fill };
            m_form = new BaseC1From();
            m_form.Controls.Add(list);
            m_form.Show();
            // The form is shown before the library is loaded into the list.
            list.Show(path);
            return list;
        }

        private static string[] Column(C1FlexGrid grid, int col)
        {
            // Returns the data rows only, from the first row under the fixed rows to the last.
            // Each cell is converted to a string, and an empty cell becomes "".
            return Enumerable.Range(grid.Rows.Fixed, grid.Rows.Count - grid.Rows.Fixed).Select(i => Convert.ToString(grid[i, col])).ToArray();
        }

        private static void Select(C1FlexGrid grid, string text, int col = 1)
        {
            // The row is the text's position among the data rows plus the fixed rows. A text that
            // is not found gives -1 and so selects the last fixed row.
            grid.Row = Array.IndexOf(Column(grid, col), text) + grid.Rows.Fixed;
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { EventArgs.Empty });
        }

        private static string Amounts(ResQuantityBaseEntity parent)
        {
            // Builds the string recursively: each child is written as code=amount with at most
            // four decimals, followed by its own children in brackets. For example,
            // 030101001=1(PX1-2=1 500011432=1).
            return string.Join(" ", parent.Children.Select(q => q.Code + "=" + q.Amount.ToString("0.####") + (q.Children.Count > 0 ? "(" + Amounts(q) + ")" : "")));
        }

        [Fact]
        public void StandardDesignChosenInTheResourceManagerListIsHandedBackWithItsQuantities()
        {
            UserControlStandardDesignSelectList list = Shown(Shipped("标准设计库", "示例标准设计库.binary", SystemPath.StandardDesignLib));
            int doubleClicks = 0;
            list.DoubleClickAddResourceDataEvent += () => doubleClicks++;
            var tree = Field<C1FlexGridExtend<ResStandardDesignCatalogEntity>>(list, "m_c1FlexGridExtendCatalog");
            var detail = Field<C1FlexGridExtend<ResQuantityBaseEntity>>(list, "m_c1FlexGridExtendDetail");
            // The catalog column lists catalogs and designs together, in tree order.
            Assert.Equal(new[] { "10kV架空线路", "混凝土杆", "PW-10-Z12 10kV直线杆 12m单回路", "PW-10-N12 10kV耐张杆 12m单回路", "导线架设", "PW-10-DX70 10kV架空导线 JL/G1A-70", "0.4kV低压线路", "PW-04-Z10 0.4kV直线杆 10m" }, Column(tree, 1));

            // A catalog is no design; a design shows its bills, rations and materials.
            Select(tree, "混凝土杆");
            Assert.Null(list.GetSelectStandardDesign());
            Select(tree, "PW-10-N12 10kV耐张杆 12m单回路");
            // Column 6 holds the codes, each bill followed by its rations and materials.
            Assert.Equal(new[] { "030101001", "PX1-2", "500011432", "030101002", "PX1-12", "500021517", "500027411", "500025908" }, Column(detail, 6));
            ResStandardDesignEntity design = (ResStandardDesignEntity)list.GetSelectStandardDesign();
            Assert.Equal("030101001=1(PX1-2=1 500011432=1) 030101002=1(PX1-12=1 500021517=2 500027411=6 500025908=3)", Amounts(design.QuantityRoot));

            // UI.ResourceManager inserts on a double-click; the quantity typed there scales the whole design.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { EventArgs.Empty });
            // The double-click raises the list's event exactly once.
            Assert.Equal(1, doubleClicks);
            ResStandardDesignEntity taken = (ResStandardDesignEntity)design.Clone();
            taken.Amount = 2;
            // At an amount of 2, every amount down the clone's tree doubles. For example,
            // 500027411 goes from 6 to 12 and 500021517 from 2 to 4.
            Assert.Equal("030101001=2(PX1-2=2 500011432=2) 030101002=2(PX1-12=2 500021517=4 500027411=12 500025908=6)", Amounts(taken.QuantityRoot));
            // The original design keeps 1, so the scaling acts on the copy only.
            Assert.Equal("030101001=1", design.QuantityRoot.Children[0].Code + "=" + design.QuantityRoot.Children[0].Amount.ToString("0.####"));
        }

        [Fact]
        public void ApplyColumnFollowsItsLinesAndTheHeaderTicksTheWholeDesign()
        {
            UserControlStandardDesignSelectList list = Shown(Shipped("标准设计库", "示例标准设计库.binary", SystemPath.StandardDesignLib));
            var tree = Field<C1FlexGridExtend<ResStandardDesignCatalogEntity>>(list, "m_c1FlexGridExtendCatalog");
            var detail = Field<C1FlexGridExtend<ResQuantityBaseEntity>>(list, "m_c1FlexGridExtendDetail");
            Select(tree, "PW-10-Z12 10kV直线杆 12m单回路");
            ResStandardDesignEntity design = (ResStandardDesignEntity)list.GetSelectStandardDesign();
            // The root is skipped, and one digit is written per line in enumeration order: 1 for a
            // chosen line, 0 for one that is not. This design has seven lines.
            Func<string> choices = () => string.Join("", design.QuantityRoot.GetEnumerator().Skip(1).Select(q => q.IsChoice ? "1" : "0"));
            Assert.Equal("1111111", choices());
            Assert.Equal(CheckEnum.Checked, detail.GetCellCheck(0, 2));

            // Unticking one bill clears its lines and the header; the header ticks the whole design again.
            int bill = Array.IndexOf(Column(detail, 6), "030101002") + detail.Rows.Fixed;
            detail.SetCellCheck(bill, 2, CheckEnum.Unchecked);
            // The edit handler is called directly with the edited cell.
            Call(list, "c1FlexGridExtendDetail_AfterEdit", detail, new RowColEventArgs(bill, 2));
            // Unticking the second bill also unticks its lines, so the last four of the seven
            // become 0. The header cell at row 0, column 2 is unticked because not every line is
            // ticked.
            Assert.Equal("1110000", choices());
            Assert.Equal(CheckEnum.Unchecked, detail.GetCellCheck(0, 2));

            detail.SetCellCheck(0, 2, CheckEnum.Checked);
            // Ticking the header runs the same handler and ticks every line again.
            Call(list, "c1FlexGridExtendDetail_AfterEdit", detail, new RowColEventArgs(0, 2));
            Assert.Equal("1111111", choices());
            Assert.Equal(CheckEnum.Checked, detail.GetCellCheck(0, 2));
        }

        [Fact]
        public void SearchFindsDesignsByNameOrBillCodeButACombinationLibraryHasNoBillSearch()
        {
            UserControlStandardDesignSelectList list = Shown(Shipped("标准设计库", "示例标准设计库.binary", SystemPath.StandardDesignLib));
            var search = Field<C1FlexGridExtend<ResSearchValue>>(list, "m_c1FlexGridExtendSearch");
            Field<C1.Win.C1Command.C1DockingTab>(list, "c1DockingTabExtendCatalog").SelectedIndex = 1;
            Field<TextBox>(list, "textBoxCondition").Text = "030101002";
            Field<GradientButton>(list, "c1ButtonExtendSearch").PerformClick();
            // Tab 1 is the search tab. The bill code 030101002 is found in both 10kV designs.
            Assert.Equal(new[] { "PW-10-Z12 10kV直线杆 12m单回路", "PW-10-N12 10kV耐张杆 12m单回路" }, Column(search, 3));
            // With one fixed row, Row 2 is the second result. Setting Row alone changes the design
            // the list returns.
            search.Row = 2;
            Assert.Equal("PW-10-N12", ((ResStandardDesignEntity)list.GetSelectStandardDesign()).Code);
            Field<TextBox>(list, "textBoxCondition").Text = "直线杆";
            Field<GradientButton>(list, "c1ButtonExtendFind").PerformClick();
            // The find button matches on name and finds both straight-line poles, 10kV and 0.4kV.
            Assert.Equal(new[] { "PW-10-Z12 10kV直线杆 12m单回路", "PW-04-Z10 0.4kV直线杆 10m" }, Column(search, 3));
            File.Delete(m_path);
            // The first copy and form are removed here because Shown and Shipped are about to
            // replace m_form and m_path, and Dispose only cleans up the last ones.
            m_form.Dispose();

            // The combination library: rations and materials straight under the design, searched by name only.
            list = Shown(Shipped("组合件库", "示例组合件库.binary", SystemPath.CombinationLib));
            // For a combination library the bill-code search button is disabled.
            Assert.False(Field<GradientButton>(list, "c1ButtonExtendSearch").Enabled);
            Select(Field<C1FlexGridExtend<ResStandardDesignCatalogEntity>>(list, "m_c1FlexGridExtendCatalog"), "ZH-11 架设JL/G1A-120导线(三相)");
            // Rations and materials sit directly under the design, so the amounts have no
            // brackets.
            Assert.Equal("PX2-2=3 500014583=1.4", Amounts(((ResStandardDesignEntity)list.GetSelectStandardDesign()).QuantityRoot));
        }
    }
}
