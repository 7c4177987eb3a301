/*
 * Checks the C1FlexGrid rules the screens depend on, using grids built in code and laid out from
 * the one Layout string. NewGrid gives every test the same four columns with one fixed column.
 * TypingGrid routes keys through the grid's protected handlers so that edits start as they would
 * from the keyboard. The tests cover column names and types, fixed rows, sorting and cutting rows,
 * tree nodes, the order of edit and cursor events, and merged cells and styles.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;

namespace ZalsaZa.Tests
{
    /// <summary>The rules of the grid stand-in (stubs/C1/FlexGrid) that the screens rest on.</summary>
    public class C1FlexGridTests
    {
        /// <summary>
        /// Column entries are separated by tabs and set Width, Name, Caption, DataType, Format,
        /// Visible, AllowEditing or Style. Price is decimal with format 0.00, and Memo is hidden,
        /// read-only and right-aligned.
        /// </summary>
        private const string Layout = "4,1,0,0,0,100,Columns:0{Width:28;}\t1{Width:50;Name:\"Code\";Caption:\"编号\";}\t"
            + "2{Name:\"Price\";Caption:\"单价\";DataType:System.Decimal;Format:\"0.00\";}\t3{Name:\"Memo\";Visible:False;AllowEditing:False;Style:\"TextAlign:RightCenter;\";}\t";

        /// <summary>Typing and keys reach the grid as they do from the keyboard.</summary>
        private class TypingGrid : C1FlexGrid
        {
            public void Type(char c) { OnKeyPress(new KeyPressEventArgs(c)); }
            public void Press(Keys k) { OnKeyDown(new KeyEventArgs(k)); }
        }

        /// <summary>
        /// The new() constraint lets any C1FlexGrid subclass, such as TypingGrid, be built at 400
        /// by 300 with the same columns.
        /// </summary>
        private static T NewGrid<T>() where T : C1FlexGrid, new()
        {
            T g = new T { Size = new Size(400, 300) };
            g.ColumnInfo = Layout;
            return g;
        }

        [Fact]
        public void ColumnInfoNamesColumnsAndSetsTheirRules()
        {
            C1FlexGrid g = NewGrid<C1FlexGrid>();
            Assert.Equal(4, g.Cols.Count);
            Assert.Equal(1, g.Cols.Fixed);
            Assert.Equal(1, g.Cols["Code"].Index);
            // Column names are looked up without regard to case.
            Assert.Equal(2, g.Cols.IndexOf("price"));
            Assert.False(g.Cols.Contains("Missing"));
            // Row 0 is the header row and shows each column's caption.
            Assert.Equal("编号", g[0, 1]);
            Assert.Equal("单价", g.Cols["Price"].Caption);
            Assert.Equal(typeof(decimal), g.Cols["Price"].DataType);
            Assert.False(g.Cols["Memo"].Visible);
            Assert.False(g.Cols["Memo"].AllowEditing);
            Assert.Equal(TextAlignEnum.RightCenter, g.Cols["Memo"].TextAlign);

            // a resource that is missing leaves the layout alone
            g.ColumnInfo = null;
            Assert.Equal(4, g.Cols.Count);

            // cutting the columns drops their names: a rebuild starts clean
            g.Cols.Count = 1;
            g.Cols.Count = 4;
            Assert.Equal(-1, g.Cols.IndexOf("Code"));
        }

        [Fact]
        public void FixedRowsStayHeadersWhileRowsAreAddedSortedAndCut()
        {
            C1FlexGrid g = NewGrid<C1FlexGrid>();
            // A new grid holds only its header row, so no data row has the cursor and Row is -1.
            Assert.Equal(1, g.Rows.Count);
            Assert.Equal(-1, g.Row);

            foreach (object price in new object[] { "10", 2.5m, "1" })
            {
                // Inserting at Rows.Count appends a row; the prices mix strings and a decimal.
                Row row = g.Rows.Insert(g.Rows.Count);
                row["Price"] = price;
                row.UserData = price;
            }
            Assert.Equal(1, g.Row); // the first data row takes the cursor
            // A string set in the decimal column is converted, so "10" reads back as 10m.
            Assert.Equal(10m, g.GetData(1, "Price"));
            // GetDataDisplay applies the column's 0.00 format.
            Assert.Equal(2.5m.ToString("0.00"), g.GetDataDisplay(2, 2));
            g[3, "Price"] = "";
            // An empty string in a decimal cell stores null.
            Assert.Null(g[3, 2]);
            g[3, "Price"] = 1m;

            g.Sort(SortFlags.Ascending, 2);
            Assert.Equal("单价", g[0, 2]);
            // Sorting leaves the header row in place and orders by value: 1, 2.5, 10, where a text
            // sort would give 1, 10, 2.5.
            Assert.Equal(new object[] { 1m, 2.5m, 10m }, new[] { g[1, 2], g[2, 2], g[3, 2] });
            Assert.Equal(SortFlags.Ascending, g.SortColumn.Sort);

            g.Rows.Fixed = 2;
            // Raising Fixed to 2 turns the first data row into a header, so the cursor moves to
            // row 2 and one row stays selected.
            Assert.Equal(2, g.Row);
            Assert.Single(g.Rows.Selected);

            g.Rows.Count = 1;
            // Cutting back to the header row removes the cursor, while the captions survive.
            Assert.Equal(-1, g.Row);
            Assert.Equal("编号", g.Cols["Code"].Caption);
        }

        [Fact]
        public void NodesKeepLevelsParentsAndChildrenThroughInsertsMovesAndRemoval()
        {
            C1FlexGrid g = NewGrid<C1FlexGrid>();
            g.Tree.Column = 1;
            var rows = new Dictionary<string, Row>();
            foreach (var item in new[] { ("A", 0), ("A1", 1), ("A2", 1), ("A21", 2), ("B", 0) })
            {
                Row row = g.Rows.Insert(g.Rows.Count);
                row.IsNode = true;
                // Parents follow from the levels in row order: A1 and A2 fall under A, A21 under
                // A2, and B at level 0 starts a new tree.
                row.Node.Level = item.Item2;
                row["Code"] = item.Item1;
                rows[item.Item1] = row;
            }
            Node a = rows["A"].Node, a2 = rows["A2"].Node;
            Assert.Null(a.Parent);
            Assert.Same(a, a2.Parent);
            Assert.Same(a2, rows["A21"].Node.Parent);
            Assert.Equal(new[] { rows["A1"].Node, a2 }, a.Nodes);
            Assert.Equal(2, a.Children);
            // OnNextTree from A skips its descendants and lands on B.
            Assert.Same(rows["B"].Node, a.GetNode(NodeTypeEnum.OnNextTree));
            Assert.Same(a2, rows["A1"].Node.NextNode);
            Assert.Same(rows["A1"].Node, a2.GetNode(NodeTypeEnum.PreviousSibling));
            // A1 has no child because the next row, A2, is at the same level.
            Assert.Null(rows["A1"].Node.FirstChild);

            a.Expanded = false;
            Assert.False(rows["A21"].IsVisible);
            // Collapsing A hides its descendants and closes the gap, so B starts where A ends.
            Assert.Equal(rows["A"].Top + rows["A"].Height, rows["B"].Top);
            a.Expanded = true;

            // Moving A2 up swaps it with its sibling A1 and takes its child A21 along.
            a2.Move(NodeMoveEnum.Up);
            Assert.Equal(new[] { "A", "A2", "A21", "A1", "B" }, Codes(g));
            Assert.Same(a2, rows["A21"].Node.Parent);
            // Moving A down carries its whole subtree past B.
            a.Move(NodeMoveEnum.Down);
            Assert.Equal(new[] { "B", "A", "A2", "A21", "A1" }, Codes(g));

            // A3 goes after A's last descendant, one level deeper than A.
            Node added = a.AddNode(NodeTypeEnum.LastChild, "A3");
            Assert.Equal(1, added.Level);
            Assert.Same(a, added.Parent);
            Assert.Same(added, a.GetNode(NodeTypeEnum.LastChild));

            a2.RemoveNode();
            Assert.Equal(new[] { "B", "A", "A1", "A3" }, Codes(g));
            // Removing a node removes its descendants too, and their rows report Index -1.
            Assert.Equal(-1, rows["A21"].Index);
        }

        /// <summary>
        /// Reads the Code column of the data rows, from Rows.Fixed on, so row order can be
        /// compared.
        /// </summary>
        private static string[] Codes(C1FlexGrid g)
        {
            var codes = new List<string>();
            for (int r = g.Rows.Fixed; r < g.Rows.Count; r++) codes.Add((string)g[r, "Code"]);
            return codes.ToArray();
        }

        [Fact]
        public void EditsRaiseTheirEventsInOrderAndStoreTheConvertedValue()
        {
            TypingGrid g = NewGrid<TypingGrid>();
            g.Rows.Count = 4;
            var log = new List<string>();
            g.BeforeEdit += (s, e) => log.Add("BeforeEdit " + e.Row + "," + e.Col);
            g.StartEdit += (s, e) => log.Add("StartEdit");
            g.SetupEditor += (s, e) => log.Add("SetupEditor " + g.Editor.Text);
            g.AfterEdit += (s, e) => log.Add("AfterEdit " + g[e.Row, e.Col]);
            g.BeforeRowColChange += (s, e) => log.Add("BeforeRowColChange");
            g.LeaveCell += (s, e) => log.Add("LeaveCell");
            g.EnterCell += (s, e) => log.Add("EnterCell");
            g.RowColChange += (s, e) => log.Add("RowColChange");
            g.AfterRowColChange += (s, e) => log.Add("AfterRowColChange " + e.NewRange.r1);
            g.SelChange += (s, e) => log.Add("SelChange");

            // The cursor is placed before the log is cleared, so the events of this selection are
            // not counted.
            g.Select(1, 2);
            log.Clear();
            // The typed key starts the edit, and SetupEditor already sees 7 in the editor.
            g.Type('7');
            g.Editor.Text = 7.5m.ToString();
            g.Row = 2; // leaving the cell ends the edit first
            Assert.Equal(new[] { "BeforeEdit 1,2", "StartEdit", "SetupEditor 7", "AfterEdit " + 7.5m, "BeforeRowColChange",
                "LeaveCell", "EnterCell", "RowColChange", "AfterRowColChange 2", "SelChange" }, log);
            Assert.Equal(7.5m, g[1, 2]);

            // text that is no number leaves a decimal cell as it was, with no AfterEdit
            log.Clear();
            // x is not a number, so leaving the cell with Down keeps row 2 at null and raises no
            // AfterEdit.
            g.Type('x');
            g.Press(Keys.Down);
            Assert.DoesNotContain(log, l => l.StartsWith("AfterEdit"));
            Assert.Null(g[2, 2]);

            // a cancelled BeforeEdit opens no editor; a read-only column never asks
            g.BeforeEdit += (s, e) => e.Cancel = e.Row == 3;
            log.Clear();
            g.Type('1');
            Assert.DoesNotContain("StartEdit", log);
            g.Select(1, 3);
            log.Clear();
            // Memo has AllowEditing false, so typing in it raises no BeforeEdit at all.
            g.Type('1');
            Assert.Empty(log.FindAll(l => l.StartsWith("BeforeEdit")));

            // a bool cell toggles with space, inside BeforeEdit/AfterEdit
            g.Cols["Code"].DataType = typeof(bool);
            g.Select(1, 1);
            log.Clear();
            // Space turns an unchecked bool cell to Checked, and AfterEdit reads the stored value
            // as True.
            g.Press(Keys.Space);
            Assert.Equal(CheckEnum.Checked, g.GetCellCheck(1, 1));
            Assert.Equal(new[] { "BeforeEdit 1,1", "AfterEdit True" }, log);
            // a header cell of that column keeps its caption beside its check
            g.SetCellCheck(0, 1, CheckEnum.Checked);
            Assert.Equal("编号", g[0, 1]);
            Assert.Equal(CheckEnum.Checked, g.GetCellCheck(0, 1));
        }

        [Fact]
        public void MergedRangesJoinCellsOnlyWhereTheModeAllows()
        {
            C1FlexGrid g = NewGrid<C1FlexGrid>();
            g.Rows.Count = 3;
            g.Rows.Fixed = 2;
            g.Cols["Memo"].Visible = true;
            Rectangle one = g.GetCellRect(2, 1), two = g.GetCellRect(2, 2);

            // Merging two cells of row 2 makes either cell report the union of their rectangles.
            g.MergedRanges.Add(g.GetCellRange(2, 1, 2, 2));
            Assert.Equal(Rectangle.Union(one, two), g.GetCellRect(2, 2));
            g.MergedRanges.Clear();
            Assert.Equal(two, g.GetCellRect(2, 2));

            // equal header texts merge under FixedOnly; the same texts in a data row do not
            g.AllowMerging = AllowMergingEnum.FixedOnly;
            foreach (Column c in g.Cols) c.AllowMerging = true;
            for (int r = 0; r < g.Rows.Count; r++) g.Rows[r].AllowMerging = true;
            g.SetData(g.GetCellRange(0, 2, 0, 3), "价格");
            g.SetData(g.GetCellRange(2, 2, 2, 3), "同");
            // Cell (0,3) is as wide as columns 2 and 3 together because both header cells hold 价格;
            // the data cells holding 同 stay apart.
            Assert.Equal(Rectangle.Union(g.GetCellRect(1, 2), g.GetCellRect(1, 3)).Width, g.GetCellRect(0, 3).Width);
            Assert.Equal(two, g.GetCellRect(2, 2));
            g[1, 1] = g[0, 1];
            // Row 1 is also a header row, so the same text in column 1 merges it with the cell
            // above.
            Assert.Equal(g.GetCellRect(0, 1), g.GetCellRect(1, 1)); // a header column merges downwards

            // a range's Style goes to every cell of it
            CellStyle style = g.Styles.Add("grey");
            // Setting Style on a range applies it to each cell, so cell (2,3) returns the same
            // CellStyle object.
            g.GetCellRange(2, 1, 2, 3).Style = style;
            Assert.Same(style, g.GetCellStyle(2, 3));
        }
    }
}
