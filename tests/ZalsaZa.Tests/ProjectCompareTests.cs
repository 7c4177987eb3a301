/*
 * Builds two ration projects from the shipped template and saves them, then checks what the
 * comparison tool reports for them, both in its compare manager and as cell colours on screen. It
 * also checks how the file-selection dialog refuses bad path pairs and how a folder comparison
 * pairs project files. The constructor copies the template folders and Setting.binary into the
 * program folder, and Dispose clears the static project manager and deletes those copies and the
 * temporary folder. Saved closes each project after writing it, so the comparison has to open both
 * files itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Base.BaseSetting;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using Business.CalculateQuantity;
using Business.Command;
using Model.FeeTableModel;
using Model.ProjectModel;
using Plugin.TypicalCostPlugin;
using Tool.ProjectCompareTool;
using UI.ProjectManager;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// Two projects made from the shipped ration template, one changed, both saved, then compared through
    /// Tool.ProjectCompareTool as 工具 ▸ 工程比较 does; and the path checks of its file selection.
    /// </summary>
    [Collection("ProgramFolder")]
    public class ProjectCompareTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder named with a fresh GUID, so saved projects and
        /// test files from separate runs never collide.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "ProjectCompareTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Paths returned by UiDriver.ShipToProgramFolder. A null entry is skipped in Dispose, so
        /// only what was actually placed is removed.
        /// </summary>
        private readonly List<string> m_shipped = new List<string>();

        public ProjectCompareTests()
        {
            Directory.CreateDirectory(m_dir);
            // The shipped project template, the report templates and Setting.binary are needed
            // before ProjectEntityManager.CreateProject can build a project from the template path
            // used in Saved.
            foreach (string relative in new[] { Path.Combine("模板库", "工程模板"), Path.Combine("模板库", "报表模板"), "Setting.binary" })
                m_shipped.Add(UiDriver.ShipToProgramFolder(relative));
        }

        public void Dispose()
        {
            // ProjectEntityManager is static, so leftover projects and the active project would
            // carry into the next test of the collection if they were not reset here.
            ProjectEntityManager.Clear();
            ProjectEntityManager.ActiveProject = null;
            foreach (string shipped in m_shipped.Where(s => s != null))
            {
                // An entry is either a file (Setting.binary) or a template folder, and a folder is
                // deleted recursively.
                if (File.Exists(shipped)) File.Delete(shipped);
                else Directory.Delete(shipped, true);
            }
            Directory.Delete(m_dir, true);
        }

        /// <summary>A ration project from the shipped template: a bill with a ration and a material of the price, an other-fee rate; saved.</summary>
        private string Saved(string name, decimal materialPrice, decimal otherFeeRate, bool extraMaterial = false)
        {
            ProjectEntity project = new ProjectEntity(null);
            project.BaseInfo.SoftType = SoftType.PROJECT_EDE;
            project.BaseInfo.ProjectMode = ProjectMode.RATION;
            project.BaseInfo.ProjectPropertyInfo.ProjectName = name;
            // The file name is the project name plus the ration file extension, so the two
            // projects of a test never share a path.
            project.BaseInfo.FilePath = Path.Combine(m_dir, name + SystemPath.DISTRIBUTION_RATION_FILE_TYPE);
            project.BaseInfo.ProjectModelPath = Path.Combine(SystemPath.ProjectTemplatePath, "配网", "定额计价", "定额计价.cymerio");
            ProjectEntityManager.CreateProject(project);
            // The bill goes under the first child of the first node of the install quantity table,
            // with formula 4. The ration and the material are added beneath it.
            BillEntity bill = Add<BillEntity>(project.InstallQuantityTable.Children[0].Children[0], QuantityType.BILL, "030101001", "4");
            Add<RationEntity>(bill, QuantityType.RATION, "PX1-2", "1");
            // The market price is set only after Add has put the material into the tree, and
            // CalculateProject below then includes it.
            Add<MaterialEntity>(bill, QuantityType.MATERIAL, "CL0101", "1").MatMarketPrice = materialPrice;
            // The extra material CL0909 exists only on the side that asks for it, which the
            // comparison must report as an addition.
            if (extraMaterial) Add<MaterialEntity>(bill, QuantityType.MATERIAL, "CL0909", "2");
            // The first other-fee row gets the given rate, so two projects built with different
            // rates differ in that row's Rate.
            project.OtherFeeTable.FeeEntity.Children[0].Rate = otherFeeRate;
            project.CalculateProject();
            project.LoadCombinationQuantity(true);
            Assert.True(ProjectEntityManager.SaveProject(project, project.BaseInfo.FilePath, false));
            // Clearing after the save leaves no project open, which is why the comparison test can
            // assert an empty ProjectList after Init.
            ProjectEntityManager.Clear();
            return project.BaseInfo.FilePath;
        }

        private static T Add<T>(QuantityBaseEntity parent, QuantityType type, string code, string formula) where T : QuantityBaseEntity
        {
            // If the factory returns an instance that is not a T, the as-cast yields null and the
            // next line throws a NullReferenceException.
            T qty = QuantityFactory.GetInstance(type, parent.Project) as T;
            qty.Code = qty.Name = code;
            qty.Formula = formula;
            // The child is added by running an AddChildCommand's Redo, so it passes through the
            // same tree operation that an edit in the program uses.
            new AddChildCommand<QuantityBaseEntity>(new QuantityTreeOperation<QuantityBaseEntity>(), parent, qty).Redo();
            QuantityEditCommon.SetQuantityCatalogName(qty);
            return qty;
        }

        /// <summary>The text colour of each cell of the grid's row whose column holds the value, by column name.</summary>
        private static Dictionary<string, string> Colours(Control side, string column, string value)
        {
            // Only visible grids are searched, so the grid of an unselected tab is skipped. Single
            // throws if no visible grid, or more than one, has the column.
            C1FlexGrid grid = Flat(side).OfType<C1FlexGrid>().Single(g => g.Visible && g.Cols.Contains(column));
            // Cells are compared as strings through Convert.ToString, so a numeric cell such as
            // the other-fee Code 1 matches the text "1".
            Row row = grid.Rows.Cast<Row>().Single(r => Convert.ToString(r[column]) == value);
            // Column 0 is skipped. A cell with no style maps to null rather than to a colour name.
            return grid.Cols.Cast<Column>().Where(c => c.Index > 0).ToDictionary(c => c.Name, c => grid.GetCellStyle(row.Index, c.Index)?.ForeColor.Name);
        }

        /// <summary>
        /// Yields the control itself and then every descendant, depth first.
        /// </summary>
        private static IEnumerable<Control> Flat(Control control) => new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(Flat));

        [Fact]
        public void TwoProjectsComparedListTheirDifferencesSideBySide()
        {
            // The right project differs in three ways: its material price is 900 instead of 800,
            // its other-fee rate is 2 instead of 1, and it has the extra material CL0909.
            string left = Saved("左工程", 800, 1), right = Saved("右工程", 900, 2, true);
            using (FormCompare form = new FormCompare())
            {
                Assert.True(form.Init(left, right));
                // Comparing reads both files without leaving either project registered in
                // ProjectEntityManager.
                Assert.Empty(ProjectEntityManager.ProjectList);
                ProjectCompareManager manager = UiDriver.Field<ProjectCompareDetail>(form, "m_compareDetail").Manager;
                List<QuantityPackEntity> packs = manager.QuantityPackRoot.GetEnumerator();
                // Catalog and unknown-type packs are filtered out. The bill and the ration match
                // on both sides and report UNKNOW_TYPE with no differing columns. CL0101 differs
                // only in MatMarketPrice, and CL0909 is added.
                Assert.Equal(new[] { "030101001 UNKNOW_TYPE ", "PX1-2 UNKNOW_TYPE ", "CL0101 UPDATE_TYPE MatMarketPrice", "CL0909 ADD_TYPE " },
                    packs.Where(p => p.TypeID != QuantityType.CATALOG && p.TypeID != QuantityType.UNKNOW_TYPE)
                        .Select(p => p.CurQty.Code + " " + p.resultParameter.TypeID + " " + string.Join(",", p.resultParameter.DiffColumnNameList)));
                FeePackEntity otherFee = manager.OtherFeePackRoot.Children[0];
                // The first other-fee pack is matched through its right-hand fee, whose code is 1.
                // Its only differing column is Rate.
                Assert.Equal(new object[] { "1", ActionType.UPDATE_TYPE, "Rate" },
                    new object[] { ((OtherFeeEntity)otherFee.RightFee).Code, otherFee.resultParameter.TypeID, string.Join(",", otherFee.resultParameter.DiffColumnNameList) });

                // on screen: the differing cells red on both sides, the row only on the right green
                form.Show();
                C1DockingTab tabs = UiDriver.Field<C1DockingTab>(form, "c1CompareDetail");
                Control compare = UiDriver.Field<UserControlProjectCompare>(form, "m_ucProjectCompare");
                // A side's grid lives in the first child control of the named panel, which is
                // found anywhere inside the compare control.
                Control Side(string panel) => compare.Controls.Find(panel, true)[0].Controls[0];
                // Tab 1 is checked by its caption, so a reordering of the tabs fails here rather
                // than in the colour checks.
                tabs.SelectedIndex = 1;
                Assert.Equal("标准设计", tabs.SelectedTab.Text);
                foreach (string panel in new[] { "panelLeftDetail", "panelRightDetail" })
                {
                    Assert.Equal(new[] { "MatMarketPrice" }, Colours(Side(panel), "Code", "CL0101").Where(c => c.Value == "Red").Select(c => c.Key));
                    // The unchanged ration row has no red cell on either side.
                    Assert.DoesNotContain("Red", Colours(Side(panel), "Code", "PX1-2").Values);
                }
                // A row that exists only on the right is green in every column.
                Assert.All(Colours(Side("panelRightDetail"), "Code", "CL0909").Values, colour => Assert.Equal("Green", colour));
                tabs.SelectedIndex = 3;
                Assert.Equal("其他费用", tabs.SelectedTab.Text);
                // Tab 3 holds the other fees. Only the Rate cell of row 1 is red on the right.
                Assert.Equal(new[] { "Rate" }, Colours(Side("panelRightDetail"), "Code", "1").Where(c => c.Value == "Red").Select(c => c.Key));
            }
        }

        [Fact]
        public void PathsThatCannotBeComparedAreRefused()
        {
            // A file with the project extension but plain text content gets past the path checks
            // and can only fail when it is opened as a project.
            string project = Saved("工程", 800, 1), text = Path.Combine(m_dir, "说明" + SystemPath.DISTRIBUTION_RATION_FILE_TYPE);
            File.WriteAllText(text, "不是工程");
            using (ProjectFileSelect form = new ProjectFileSelect())
            {
                form.Show();
                // Each case gives the left path, the right path and the message expected. They
                // cover an empty path, the same path twice, a file against a folder, a missing
                // path and a file that is no project.
                foreach (string[] paths in new[] {
                    new[] { project, "", "请选择完整路径！" },
                    new[] { project, project, "两边路径是相同的，请重新选择不同的路径进行比较！" },
                    new[] { project, m_dir, "文件不能与文件夹进行比较，请重新选择其中一个路径！" },
                    new[] { m_dir, Path.Combine(m_dir, "无"), "请检查录入的文件路径是否存在！" },
                    new[] { project, text, "打开工程失败！" } })
                {
                    form.Controls.Find("c1TextBoxleftPath", true)[0].Text = paths[0];
                    form.Controls.Find("c1TextBoxRightPath", true)[0].Text = paths[1];
                    UiDriver.Call(form, "c1ButtonExtendOk_Click", null, EventArgs.Empty);
                    Assert.Equal(paths[2], PopMessage.messageForm.ContentBox.Text);
                    // After every refusal the dialog stays open, so the next case reuses the same
                    // form.
                    Assert.True(form.Visible);
                }
            }
        }

        [Fact]
        public void FoldersComparedPairTheirProjectFilesByName()
        {
            string leftDir = Path.Combine(m_dir, "左"), rightDir = Path.Combine(m_dir, "右");
            // The matching 子 subfolders check that files are found below the top folder as well.
            foreach (string dir in new[] { leftDir, rightDir, Path.Combine(leftDir, "子"), Path.Combine(rightDir, "子") }) Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(leftDir, "子", "甲.ctpdrcprj"), "1");
            File.WriteAllText(Path.Combine(rightDir, "子", "甲.ctpdrcprj"), "1");
            File.WriteAllText(Path.Combine(leftDir, "乙.ctpdbprj"), "1");
            // 乙 has the same name on both sides but different content, so it is listed as
            // different. 甲 in 子 has equal content and is listed as the same.
            File.WriteAllText(Path.Combine(rightDir, "乙.ctpdbprj"), "2");
            File.WriteAllText(Path.Combine(leftDir, "丙.ctpdrcprj"), "1");
            File.WriteAllText(Path.Combine(rightDir, "丁.ctpdrcprj"), "1");
            // 说明.txt does not have a project extension and does not appear in the list, which
            // holds only the four project names.
            File.WriteAllText(Path.Combine(rightDir, "说明.txt"), "1");
            using (FormCompareFolder form = new FormCompareFolder())
            {
                form.Init(leftDir, rightDir);
                ListView list = (ListView)form.Controls.Find("listViewFile", true)[0];
                // Items are sorted ordinally, so the check does not depend on the list's own
                // order. Sub-item 3 holds each pair's status.
                Assert.Equal(new[] { "丁 仅在右边存在", "丙 仅在左边存在", "乙 不同", "甲 相同" },
                    list.Items.Cast<ListViewItem>().Select(i => Path.GetFileNameWithoutExtension(i.Text) + " " + i.SubItems[3].Text).OrderBy(t => t, StringComparer.Ordinal));
            }
        }
    }
}
