/*
 * Drives a new ration project's fee-table controls the way a user would. Each test builds the
 * project, opens 取费汇总 on 建筑取费表 and types 1000 into row A's formula. It then edits codes, formulas
 * or rows through the grids and checks both the entity model and what the grid shows. Grids are
 * reached through each control's m_grid field and rows are found by their Code column, so a lookup
 * always reads the current index after a rename or delete. Messages are read back from the shared
 * PopMessage form, so its text is cleared before a step that must raise none.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Base.BaseSetting;
using C1.Win.C1FlexGrid;
using Model.FeeTableModel;
using Model.ProjectModel;
using UI.Project.ProjectFee;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The fee tables of a new ration project's window (取费汇总, 其他费用, 总算表): a 代号 renamed through the table's
    /// rename command, a formula picked in 编辑计算式 by the formula cell's "..." button, and broken formulas coloured.
    /// </summary>
    [Collection("ProgramFolder")]
    public class FeeTableEditTests : MainWindowTests
    {
        public FeeTableEditTests() : base(true, Templates.Concat(new[] { "Parameter.binary" }).ToArray()) { }

        private static C1FlexGrid Grid(Control control) => UiDriver.Field<C1FlexGrid>(control, "m_grid");

        /// <summary>
        /// First throws when no row carries the code, so after a rename the row must be looked up
        /// by its new code; Convert.ToString turns an empty cell into "", which never matches a
        /// real code.
        /// </summary>
        private static int Row(C1FlexGrid grid, string code) => grid.Rows.Cast<Row>().First(r => Convert.ToString(r["Code"]) == code).Index;

        /// <summary>The project window's 取费汇总 tab on its 建筑取费表, whose 直接费 A is typed as 1000.</summary>
        private UserControlFeeCollectList BuildTable(out ProjectEntity project, out CollectFeeEntity build)
        {
            project = NewProject(ProjectMode.RATION, "取费");
            // Single asserts the new project opened exactly one window; the tab is opened by its
            // caption and its control is taken from the named field.
            UserControlFeeCollectList fees = Tab<UserControlFeeCollectList>(m_main.MdiChildren.Single(), "取费汇总", "m_ucFeeCollect");
            // Selecting the list item switches the grid to that table, so it must come before any
            // Grid(fees) row lookup.
            UiDriver.Field<ListBox>(fees, "m_listTables").SelectedItem = "建筑取费表";
            // The entity comes from the project model, so the assertions see what the grid edits
            // wrote into it.
            build = project.CollectFeeTable.Values.Single(t => t.Name == "建筑取费表").FeeEntity;
            // Typing into the cell, rather than setting the entity, runs the grid's own edit path,
            // so the dependent totals are recomputed.
            UiDriver.Type(Grid(fees), Row(Grid(fees), "A"), Grid(fees).Cols["Formula"].Index, "1000");
            return fees;
        }

        [Fact]
        public void ARenamedCodeCarriesIntoTheFormulasNamingItAndABadOneIsRefused()
        {
            UserControlFeeCollectList fees = BuildTable(out ProjectEntity project, out CollectFeeEntity build);
            C1FlexGrid grid = Grid(fees);
            // Captured before the rename so the later check can show that renaming changes no
            // amount.
            decimal total = build["C"].Totalprice;
            // Cleared so the check after the valid rename proves it raised no message.
            PopMessage.messageForm.ContentBox.Text = "";
            UiDriver.Type(grid, Row(grid, "B"), grid.Cols["Code"].Index, "B1");
            Assert.Equal("A+B1", build["C"].Formula);
            Assert.Equal(total, build["C"].Totalprice);
            Assert.Equal("", PopMessage.messageForm.ContentBox.Text);
            // Each pair is a refused code and the message it must raise: blank, numeric, a
            // duplicate of A, and one containing brackets.
            foreach (string[] bad in new[] { new[] { " ", "代号不允许为空！" }, new[] { "12", "代号不允许为数字！" }, new[] { "A", "代号不允许与现有代号重复！" }, new[] { "B(1)", "代号不允许包含计算符号和括号！" } })
            {
                UiDriver.Type(grid, Row(grid, "B1"), grid.Cols["Code"].Index, bad[0]);
                Assert.Equal(bad[1], PopMessage.messageForm.ContentBox.Text);
                // Children[1] is the second row; after every refused rename it still holds B1.
                Assert.Equal("B1", build.Children[1].Code);
            }
            // A single undo restores B and the formula A+B, so the refused renames added no undo
            // steps.
            grid.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "撤 销").PerformClick();
            Assert.Equal("B", build.Children[1].Code);
            Assert.Equal("A+B", build["C"].Formula);

            // 其他费用: its codes are its 序号 (1, 1.1), which its formulas name; 总算表: formulas name 代号.费用项
            Form window = m_main.MdiChildren.Single();
            C1FlexGrid other = Grid(Tab<UserControlOtherFeeList>(window, "其他费用", "m_ucOtherFee"));
            UiDriver.Type(other, Row(other, "1"), other.Cols["Formula"].Index, "1.1*2");
            // Renaming row 1.1 to 1.2 rewrites row 1's formula from 1.1*2 to 1.2*2.
            UiDriver.Type(other, Row(other, "1.1"), other.Cols["Code"].Index, "1.2");
            Assert.Equal("1.2*2", project.OtherFeeTable.FeeEntity["1"].Formula);
            C1FlexGrid totals = Grid(Tab<UserControlTotalPriceMain>(window, "总算表", "m_ucTotalPrice"));
            decimal sum = project.TotalFeeTable.FeeEntity["合计"].TotalPrice;
            // Renaming 建筑工程费 to 建筑 must rewrite 静态投资's formula and leave 合计 unchanged.
            UiDriver.Type(totals, Row(totals, "建筑工程费"), totals.Cols["Code"].Index, "建筑");
            Assert.Equal("建筑.合计+安装工程费.合计+其他费用.合计", project.TotalFeeTable.FeeEntity["静态投资"].TotalPriceFormula);
            Assert.Equal(sum, project.TotalFeeTable.FeeEntity["合计"].TotalPrice);
            // Keeps the unchanged-total check from passing on a zero sum.
            Assert.True(sum > 1000);
        }

        /// <summary>The user selects the cell and clicks its "..." button; the dialog it opens is worked on and confirmed.</summary>
        private static void EditFormula(C1FlexGrid grid, int row, string column, Action<FormEditFormula> work)
        {
            // Selecting first makes the clicked cell the current one.
            grid.Select(row, grid.Cols[column].Index);
            Rectangle cell = grid.GetCellRect(row, grid.Cols[column].Index, true);
            // The dialog driver is armed before the click, so the modal dialog the mouse-down
            // opens is worked on and confirmed with c1BtnOK; the click lands 8 pixels inside the
            // right edge, halfway down the cell.
            using (UiDriver.DriveDialog<FormEditFormula>("c1BtnOK", work))
                UiDriver.Raise(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, cell.Right - 8, cell.Y + cell.Height / 2, 0));
        }

        /// <summary>The tags (what a pick inserts) of a menu of the dialog, its sub-menus' included.</summary>
        private static List<string> Variables(FormEditFormula dialog, string menu)
        {
            // Declared null first so the lambda's body can call itself for sub-menus.
            Func<ToolStripItemCollection, IEnumerable<string>> tags = null;
            // A menu with a drop-down contributes only its leaves' tags; a leaf with a null Tag
            // gives "".
            tags = items => items.Cast<ToolStripMenuItem>().SelectMany(i => i.HasDropDownItems ? tags(i.DropDownItems) : new[] { Convert.ToString(i.Tag) });
            return tags(UiDriver.Field<ToolStripMenuItem>(dialog, menu).DropDownItems).ToList();
        }

        [Fact]
        public void TheFormulaButtonOpensTheEditorWithTheTablesVariablesAndItsFormulaIsKept()
        {
            UserControlFeeCollectList fees = BuildTable(out ProjectEntity project, out CollectFeeEntity build);
            C1FlexGrid grid = Grid(fees);
            List<string> variables = null;
            EditFormula(grid, Row(grid, "C"), "Formula", dialog =>
            {
                // Read inside the callback, while the dialog is still open.
                variables = Variables(dialog, "toolStripMenuItemTable").Concat(Variables(dialog, "toolStripMenuItemCollectFee")).ToList();
                dialog.txtFormula.Text = "A*2";
            });
            // Both the table's own codes and the collect-fee variables are offered.
            Assert.Subset(new HashSet<string>(variables), new HashSet<string> { "A", "B", "C", "定额费", "主材费" });
            Assert.Equal("A*2", build["C"].Formula);
            // C is A*2 = 1000*2 = 2000, both in the model and in the grid's Totalprice cell.
            Assert.Equal(2000, build["C"].Totalprice);
            Assert.Equal(2000m, Convert.ToDecimal(grid[Row(grid, "C"), "Totalprice"]));
            // A := C would make C = A*2 depend on itself, so it is refused and A keeps 1000.
            EditFormula(grid, Row(grid, "A"), "Formula", dialog => dialog.txtFormula.Text = "C");   // the same checks as a typed formula
            Assert.Equal("公式存在循环引用！", PopMessage.messageForm.ContentBox.Text);
            Assert.Equal("1000", build["A"].Formula);

            Form window = m_main.MdiChildren.Single();
            C1FlexGrid other = Grid(Tab<UserControlOtherFeeList>(window, "其他费用", "m_ucOtherFee"));
            EditFormula(other, Row(other, "1.1"), "Formula", dialog =>
            {
                variables = Variables(dialog, "toolStripMenuItemTable");
                dialog.txtFormula.Text = "建安工程费*2";
            });
            // 其他费用's table menu offers exactly its rows' codes, in row order.
            Assert.Equal(new[] { "1", "1.1" }, variables);
            Assert.Equal("建安工程费*2", project.OtherFeeTable.FeeEntity["1.1"].Formula);
            C1FlexGrid totals = Grid(Tab<UserControlTotalPriceMain>(window, "总算表", "m_ucTotalPrice"));
            // In 总算表 the formula column is TotalPrice.
            EditFormula(totals, Row(totals, "静态投资"), "TotalPrice", dialog =>
            {
                variables = Variables(dialog, "toolStripMenuItemTable");
                dialog.txtFormula.Text = "建筑工程费.合计*2";
            });
            Assert.Contains("其他费用.合计", variables);
            Assert.Equal("建筑工程费.合计*2", project.TotalFeeTable.FeeEntity["静态投资"].TotalPriceFormula);
            Assert.Equal(project.TotalFeeTable.FeeEntity["建筑工程费"].TotalPrice * 2, project.TotalFeeTable.FeeEntity["静态投资"].TotalPrice);
        }

        [Fact]
        public void AFormulaNamingADeletedRowIsColoured()
        {
            UserControlFeeCollectList fees = BuildTable(out ProjectEntity project, out CollectFeeEntity build);
            C1FlexGrid grid = Grid(fees);
            // Null means the cell has no style of its own, that is, no colour.
            Func<C1FlexGrid, int, string, Color?> colour = (g, row, column) => g.GetCellStyle(row, g.Cols[column].Index)?.ForeColor;
            Color unknown = Color.FromArgb(230, 0, 0);   // 未知变量
            Assert.Null(colour(grid, Row(grid, "C"), "Formula"));
            grid.Select(Row(grid, "B"), grid.Cols["Name"].Index);
            // Deleting row B leaves C's formula A+B naming a missing variable, while A's formula
            // 1000 names none.
            grid.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "删 除").PerformClick();
            Assert.Equal(unknown, colour(grid, Row(grid, "C"), "Formula"));
            Assert.Null(colour(grid, Row(grid, "A"), "Formula"));

            C1FlexGrid totals = Grid(Tab<UserControlTotalPriceMain>(m_main.MdiChildren.Single(), "总算表", "m_ucTotalPrice"));
            totals.Select(Row(totals, "其他费用"), totals.Cols["Name"].Index);
            totals.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "删 除").PerformClick();
            // 静态投资's formula names 其他费用.合计, so deleting that row colours its TotalPrice cell, not
            // its BuildProjectFee cell.
            Assert.Equal(unknown, colour(totals, Row(totals, "静态投资"), "TotalPrice"));
            Assert.Null(colour(totals, Row(totals, "静态投资"), "BuildProjectFee"));
        }
    }
}
