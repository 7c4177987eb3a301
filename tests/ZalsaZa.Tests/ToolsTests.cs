/*
 * Drives the graphics and metal quantity helpers, the CAD import start and the Excel library
 * control through their real forms, reaching private grids and text boxes by reflection through
 * UiDriver's Field and Raise. The constructor makes a temp folder for each test. When the program
 * folder has no 工具图元, it also copies the shipped one in and records that it did so. Dispose
 * deletes the temp folder, but deletes 工具图元 only if this test copied it, so a folder that already
 * existed is left alone. Each form test selects a catalog row, types parameters the way a user
 * would, and checks the formula and result the form reports.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Aspose.Cells;
using Base.BaseSetting;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using Tool.CADAnalysisTool;
using Tool.GraphicsCalculateTool;
using Tool.MetalConvertTool;
using UI.Resource.ExcelLib;
using Xunit;
using static ZalsaZa.Tests.UiDriver;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The quantity helpers (graphics, metal) as the quantity editor opens them, the CAD import's start
    /// without a CAD system, and the Excel library. The helpers read 工具图元 from the program folder:
    /// the shipped copy (ZalsaZa/app) is put there for the test.
    /// </summary>
    [Collection("ProgramFolder")]
    public class ToolsTests : IDisposable
    {
        private readonly string m_tools = Path.Combine(SystemPath.ApplicationPath, "工具图元");
        /// <summary>
        /// True only when the constructor copied 工具图元 itself; Dispose reads it so that a folder
        /// that was already there is never deleted.
        /// </summary>
        private readonly bool m_copied;
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "ToolsTests_" + Guid.NewGuid().ToString("N"));

        public ToolsTests()
        {
            Directory.CreateDirectory(m_dir);
            // An existing folder is used as it is, and m_copied stays false.
            if (Directory.Exists(m_tools)) return;
            string source = UiDriver.Shipped("工具图元");
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // Keeps each file's path relative to the shipped folder, separator included, so
                // subfolders are rebuilt under the program folder: source\x\y becomes m_tools\x\y.
                string target = m_tools + file.Substring(source.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            m_copied = true;
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
            if (m_copied) Directory.Delete(m_tools, true);
        }

        /// <summary>The user types text into the cell, then leaves it for the cell on its left.</summary>
        private static void Type(C1FlexGrid grid, int row, int col, string text)
        {
            grid.Select(row, col);
            // A key press with the first character opens the cell editor, which the next line
            // writes into. Moving the selection one cell left then ends the edit and commits the
            // text.
            Raise(grid, "OnKeyPress", new KeyPressEventArgs(text[0]));
            grid.Editor.Text = text;
            grid.Select(row, col - 1);
        }

        private static int RowOf(C1FlexGrid grid, string text)
        {
            // Looks at column 1 below the fixed rows and throws instead of returning an index, so
            // a missing entry fails the test at once.
            for (int i = grid.Rows.Fixed; i < grid.Rows.Count; i++)
                if (Convert.ToString(grid[i, 1]) == text) return i;
            throw new InvalidOperationException(text + " not in the grid");
        }

        [Fact]
        public void GraphicsCalculatorComputesTheShapeAndHandsBackItsFormula()
        {
            using (FormGraphicsCalculator frm = new FormGraphicsCalculator())
            {
                frm.Show();
                var tree = Field<C1FlexGridExtend<GraphicsCatalogEntity>>(frm, "m_grahpicsCatalogTree");
                var parameters = Field<C1FlexGridExtend<GraphicsParameterDiscriptionEntity>>(frm, "m_parameterDiscription");
                tree.Row = RowOf(tree, "圆环");
                // Before any parameter is entered, the formula is empty.
                Assert.Equal("", frm.GetFormula());

                // R1 is put in before R, so "R1" is not read as "R" followed by 1
                Type(parameters, RowOf(parameters, "R1"), 2, "2");
                Type(parameters, RowOf(parameters, "R"), 2, "1");
                Field<TextBox>(frm, "txtPictureCount").Text = "2";

                // With R1 = 2, R = 1 and 2 pieces: 3.1416*(4-1) = 9.4248, and times 2 this gives
                // 18.8496, which the form shows to three decimals as 18.850.
                Assert.Equal("((3.1416*(2*2-1*1))*2)", frm.GetFormula());
                Assert.Equal("18.850", Field<TextBox>(frm, "txtResult").Text);
            }
        }

        [Fact]
        public void MetalToolWeighsFromParametersOrTakesTheWeightOfAPickedSize()
        {
            using (FormMetalConvert frm = new FormMetalConvert())
            {
                frm.Show();
                var tree = Field<C1FlexGridExtend<MetalCatalogEntity>>(frm, "m_metalCatalogTree");
                var parameters = Field<C1FlexGridExtend<MetalParameterDiscriptionEntity>>(frm, "m_parameterDiscriptions");
                var sizes = Field<C1FlexGridExtend<MetalParameterEntity>>(frm, "m_parameter");

                tree.Row = RowOf(tree, "钢管");
                foreach (var value in new[] { new[] { "外径", "89" }, new[] { "壁厚", "4" }, new[] { "长", "6" } })
                {
                    parameters.Row = RowOf(parameters, value[0]);
                    Raise(parameters, "OnClick", EventArgs.Empty); // the value cell opens for editable parameters only
                    Type(parameters, parameters.Row, 2, value[1]);
                }
                // 0.02466*4 = 0.09864, times (89-4) = 85 gives 8.3844, and times 6 gives 50.3064,
                // shown as 50.306.
                Assert.Equal("50.306", parameters.GetDataDisplay(RowOf(parameters, "重量"), 2));
                Assert.Equal("(0.02466*4*(89-4)*6)", frm.GetFormula());

                // a size table: the weight column sits after a grouped column (尺寸: b, d)
                tree.Row = RowOf(tree, "等边角钢");
                // Picks the third row below the fixed rows; for a size table the formula is just
                // that row's weight.
                sizes.Row = sizes.Rows.Fixed + 2;
                Assert.Equal("5.721", frm.GetFormula());
            }
        }

        [Fact]
        public void CadImportStartReportsFailureWithoutACadSystem()
        {
            // Without a CAD system, Init returns false and IsInit stays false. A chart number
            // asked for afterwards comes back null instead of throwing, and the .dwg file need not
            // exist.
            Assert.False(CADAnalysiser.Init());
            Assert.False(CADAnalysiser.IsInit);
            Assert.Null(CADAnalysiser.GetChartNumber(Path.Combine(m_dir, "a.dwg")));
        }

        /// <summary>
        /// Builds a workbook with title text in the first cell, the column names in the second row
        /// and the data from the third row on, all as strings. It saves the workbook in the temp
        /// folder and returns the path.
        /// </summary>
        private string Sheet(string name, IList<string> columns, params string[][] rows)
        {
            Workbook book = new Workbook();
            Cells cells = book.Worksheets[0].Cells;
            cells[0, 0].PutValue("Excel资源库");
            for (int c = 0; c < columns.Count; c++) cells[1, c].PutValue(columns[c]);
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++) cells[2 + r, c].PutValue(rows[r][c]);
            string path = Path.Combine(m_dir, name);
            book.Save(path);
            return path;
        }

        [Fact]
        public void ExcelLibShowsASheetWithEveryLibraryColumnAndPicksRows()
        {
            // ColumnsName is a '|'-separated list of the library's columns, and the first sheet
            // uses all of them as its header.
            List<string> columns = UserControlExcelLib.ColumnsName.Split('|').ToList();
            string good = Sheet("材料.xls", columns,
                new[] { "材料", "乙供", "C001", "钢芯铝绞线", "JL/G1A-240/30", "t", "1", "18500" },
                new[] { "材料", "甲供", "C002", "水泥", "P.O 42.5", "t", "1", "460" });
            // The second sheet drops 运输类型, so both the check and Init must reject it.
            columns.Remove("运输类型");
            string lacking = Sheet("缺列.xls", columns, new[] { "材料", "乙供", "C003", "砂", "中砂", "m3", "1", "120" });

            using (UserControlExcelLib lib = new UserControlExcelLib())
            {
                Assert.True(lib.Init(good));
                var grid = Field<C0FlexGridExtend>(lib, "c0FlexGridExtendExcelData");
                // Fixed + 1 is the second data row, the 水泥 material.
                grid.Select(grid.Rows.Fixed + 1, 2);
                Assert.Equal("水泥", lib.GetSelectRows().Single()["名称"]);

                Assert.False(lib.CheckExcelLib(lacking));
                // A failed Init leaves no selected rows, while the grid keeps the columns of the
                // good sheet loaded before, 运输类型 among them.
                Assert.False(lib.Init(lacking));
                Assert.Empty(lib.GetSelectRows());
                Assert.True(grid.Cols.Contains("运输类型"));
            }
        }
    }
}
