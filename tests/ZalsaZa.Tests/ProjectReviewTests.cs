/*
 * Tests of the project review, each on real project files copied from the shipped templates. Saved
 * builds a ration project from the template in a 审核 subfolder, saves it and returns its 动态投资. The
 * export tests build the CatalogReview tree by hand, number it with InitCode, calculate it against
 * the template's sheet and write the .xls, which NPOI reads back. Other tests drive
 * FormProjectReview and FormExportExcel through UiDriver's access to private members, and check
 * InitCode's numbering rules directly. The constructor copies the template folders and
 * Setting.binary into the program folder; Dispose clears the project manager's static state and
 * removes those copies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using Business.CalculateQuantity;
using Business.Command;
using C1.Win.C1FlexGrid;
using Model.ProjectModel;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using ProjectReview;
using UI.ProjectManager;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// 工程审核 (FormProjectReview): a folder of two projects made from the shipped ration template is listed, then
    /// exported through the shipped Excel review template (模板库\Excel审核表模板) into an Excel file; the numbering
    /// rules of the review tree and the refusals of the listing and of the template choice. The listing adds
    /// projects only for a key that opens distribution projects, none here: the export starts behind it, from
    /// the tree the listing makes.
    /// </summary>
    [Collection("ProgramFolder")]
    public class ProjectReviewTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "ProjectReviewTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The folder of Excel review templates under the application path, present because the
        /// constructor copies it there.
        /// </summary>
        private readonly string m_templates = Path.Combine(SystemPath.ApplicationPath, "模板库", "Excel审核表模板");
        /// <summary>
        /// Each path ShipToProgramFolder returns is passed to UiDriver.Remove in Dispose.
        /// </summary>
        private readonly List<string> m_shipped = new List<string>();

        public ProjectReviewTests()
        {
            Directory.CreateDirectory(Path.Combine(m_dir, "审核"));
            foreach (string relative in new[] { Path.Combine("模板库", "工程模板"), Path.Combine("模板库", "报表模板"), Path.Combine("模板库", "Excel审核表模板"), "Setting.binary" })
                m_shipped.Add(UiDriver.ShipToProgramFolder(relative));
        }

        public void Dispose()
        {
            // The project list and the active project are static, so a test's projects would
            // otherwise reach the next test.
            ProjectEntityManager.Clear();
            ProjectEntityManager.ActiveProject = null;
            m_shipped.ForEach(UiDriver.Remove);
            Directory.Delete(m_dir, true);
        }

        /// <summary>A saved ration project from the shipped template with a bill, ration and material of the price; returns its 动态投资.</summary>
        private decimal Saved(string name, decimal materialPrice)
        {
            ProjectEntity project = new ProjectEntity(null);
            project.BaseInfo.SoftType = SoftType.PROJECT_EDE;
            project.BaseInfo.ProjectMode = ProjectMode.RATION;
            project.BaseInfo.FilePath = Path.Combine(m_dir, "审核", name + SystemPath.DISTRIBUTION_RATION_FILE_TYPE);
            // The project is built from the shipped ration template under the program folder,
            // copied there by the constructor.
            project.BaseInfo.ProjectModelPath = Path.Combine(SystemPath.ProjectTemplatePath, "配网", "定额计价", "定额计价.cymerio");
            ProjectEntityManager.CreateProject(project);
            // The bill goes into the first catalog under the template's first install catalog, so
            // the template must provide both levels.
            QuantityBaseEntity bill = Add(project.InstallQuantityTable.Children[0].Children[0], QuantityType.BILL, "030101001", "4");
            Add(bill, QuantityType.RATION, "PX1-2", "1");
            ((MaterialEntity)Add(bill, QuantityType.MATERIAL, "CL0101", "1")).MatMarketPrice = materialPrice;
            // The project is calculated before saving, so the saved file carries totals the export
            // can read. The same in-memory total is returned after Clear.
            project.CalculateProject();
            Assert.True(ProjectEntityManager.SaveProject(project, project.BaseInfo.FilePath, false));
            // Clearing the list keeps saved projects out of ProjectList, which the export test
            // expects to be empty.
            ProjectEntityManager.Clear();
            return project.GetVariable("动态投资");
        }

        /// <summary>
        /// The child is added through AddChildCommand.Redo and then given its catalog name, the
        /// same steps an edit in the program takes.
        /// </summary>
        private static QuantityBaseEntity Add(QuantityBaseEntity parent, QuantityType type, string code, string formula)
        {
            QuantityBaseEntity qty = QuantityFactory.GetInstance(type, parent.Project);
            qty.Code = qty.Name = code; qty.Formula = formula;
            new AddChildCommand<QuantityBaseEntity>(new QuantityTreeOperation<QuantityBaseEntity>(), parent, qty).Redo();
            QuantityEditCommon.SetQuantityCatalogName(qty);
            return qty;
        }

        /// <summary>Picks the folder in the review's folder tree, as a click on it does; pumps messages for the search.</summary>
        private static C0FlexGridExtend Pick(FormProjectReview form, string path, int seconds)
        {
            // Reaches the private folder browser by name and takes its single TreeView.
            TreeView tree = UiDriver.Field<UserControlFolderBrowser>(form, "m_folderBrowser").Controls.OfType<TreeView>().Single();
            TreeNode node = tree.Nodes.Add(Path.GetFileName(path));
            // The node's tag carries the folder path for the selection handler.
            node.Tag = new UserControlFolderBrowser.TreeNodeTag { FolderPath = path };
            tree.SelectedNode = node;
            // Pumps the message queue every 20 ms until the given seconds run out, so the search
            // started by the selection can run and fill the grid.
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; System.Threading.Thread.Sleep(20)) Application.DoEvents();
            return UiDriver.Field<C0FlexGridExtend>(form, "c0FlexGridProjectList");
        }

        [Fact]
        public void ReviewedProjectsAreExportedWithTheirFolderTotalThroughTheReviewTemplate()
        {
            // Different material prices give the two projects different totals, so each row's
            // value can be told apart.
            decimal first = Saved("一号工程", 800), second = Saved("二号工程", 900);
            // A fresh active project; the export must leave this same instance in place.
            ProjectEntity active = ProjectEntityManager.ActiveProject = new ProjectEntity(null);
            // the tree the listing makes of the folder, then 导出审核报表's steps for the template
            CatalogReview root = new CatalogReview { FilePath = Path.Combine(m_dir, "审核"), CatalogName = "审核", ExcelCatalogName = "审核" };
            foreach (string name in new[] { "一号工程", "二号工程" })
                root.AddChild(new ProjectRowData { FilePath = Path.Combine(m_dir, "审核", name + SystemPath.DISTRIBUTION_RATION_FILE_TYPE), CatalogName = name, ExcelCatalogName = name });
            string template = Path.Combine(m_templates, "审核表.xls");
            ExcelFileInfo ef = ExportDataToExcel.InitHeadTable(template, root);
            // The root's code must be set before InitCode, which numbers the children from it; the
            // two projects become (1) and (2).
            root.Code = "1";
            root.InitCode();
            // The source table of the template's first sheet is calculated and filled before
            // SaveAsExcel writes it into a copy of the template.
            root.CalculateProject(ef.SheetInfoList[0].source);
            ExportDataToExcel.FillDataTable(ef.SheetInfoList[0].source, root);
            ef.filePath = Path.Combine(m_dir, "审核表.xls");
            Assert.True(ExportDataToExcel.SaveAsExcel(ef, template));
            Assert.Same(active, ProjectEntityManager.ActiveProject);   // the reviewed projects stay off the user's list
            Assert.Empty(ProjectEntityManager.ProjectList);

            ISheet sheet;
            using (FileStream file = File.OpenRead(ef.filePath)) sheet = new HSSFWorkbook(file).GetSheet("审核表");
            // Reads rows 2 through LastRowNum, LastRowNum-1 rows in all, taking code, name and
            // value from the first three cells of each.
            List<string[]> rows = Enumerable.Range(2, sheet.LastRowNum - 1).Select(r => Enumerable.Range(0, 3).Select(c => sheet.GetRow(r).GetCell(c).ToString()).ToArray()).ToList();
            // Ordinal sorting makes row order irrelevant; '(' sorts before '1', so "(1)", "(2)",
            // "1".
            Assert.Equal(new[] { "(1)", "(2)", "1" }, rows.Select(r => r[0]).OrderBy(c => c, StringComparer.Ordinal));
            // The folder row carries the sum of both projects' 动态投资, and each value is reformatted
            // to two decimals before comparing.
            Assert.Equal(new[] { "一号工程 " + first.ToString("0.00"), "审核 " + (first + second).ToString("0.00"), "二号工程 " + second.ToString("0.00") }.OrderBy(c => c, StringComparer.Ordinal),
                rows.Select(r => r[1] + " " + decimal.Parse(r[2]).ToString("0.00")).OrderBy(c => c, StringComparer.Ordinal));
        }

        [Fact]
        public void StatisticRowTotalsItsFolderInTheTreeExported()
        {
            decimal first = Saved("一号工程", 800);
            ProjectEntityManager.ActiveProject = new ProjectEntity(null);
            CatalogReview root = new CatalogReview { FilePath = m_dir, CatalogName = "根", ExcelCatalogName = "根" };
            CatalogReview folder = new CatalogReview { FilePath = Path.Combine(m_dir, "审核"), CatalogName = "审核", ExcelCatalogName = "审核" };
            root.AddChild(folder);
            folder.AddChild(new ProjectRowData { FilePath = Path.Combine(m_dir, "审核", "一号工程" + SystemPath.DISTRIBUTION_RATION_FILE_TYPE), CatalogName = "一号工程", ExcelCatalogName = "一号工程" });
            // a statistic row as read back from preview.binary: no catalogs of its own until the export
            ExportDataToExcel.columnDataRoot.AddChild(new ColumnInfo { Code = "一", CatalogName = "审核" });
            try
            {
                ExcelFileInfo ef = ExportDataToExcel.InitHeadTable(Path.Combine(m_templates, "审核表.xls"), root);
                root.Code = "1";
                root.InitCode();
                root.CalculateProject(ef.SheetInfoList[0].source);
                ExportDataToExcel.FillDataTable(ef.SheetInfoList[0].source, root);
                // The statistic row comes first in the sheet's source, with its code, folder name
                // and the folder's total of its single project.
                object[] summary = ef.SheetInfoList[0].source.Rows[0].ItemArray;
                Assert.Equal("一|审核|" + first.ToString("0.00"), string.Format("{0}|{1}|{2:0.00}", summary));
            }
            finally
            {
                ExportDataToExcel.columnDataRoot.Children.Clear();
            }
        }

        [Fact]
        public void WithNoKeyOrNoFolderNothingIsListed()
        {
            // A saved project exists in the folder, yet nothing is listed for it.
            Saved("一号工程", 800);
            using (FormProjectReview form = new FormProjectReview())
            {
                form.Show();
                // A path that does not exist leaves the review root's FilePath empty.
                Pick(form, Path.Combine(m_dir, "无此目录"), 1);
                Assert.Equal("", form.PrjReviewRoot.FilePath);   // a path that is no folder starts no search
                C0FlexGridExtend grid = Pick(form, Path.Combine(m_dir, "审核"), 2);
                Assert.EndsWith("审核", form.PrjReviewRoot.FilePath);
                // The grid keeps a single row, so no project rows were added.
                Assert.Equal(1, grid.Rows.Count);
            }
            CatalogReview catalog = new CatalogReview();   // nor does the export's tree
            // The export's own folder scan adds no project children either.
            catalog.InitChildCatalog(m_dir);
            Assert.DoesNotContain(catalog.GetChildrenEnumerator(), c => c.TypeId == RowDataType.PROJECT);
        }

        [Fact]
        public void CheckedProjectsAreNumberedInTheirFolderAndNamedInItsRow()
        {
            CatalogReview root = new CatalogReview { Code = "1", CatalogName = "根" };
            CatalogReview a = new CatalogReview { CatalogName = "甲", IsReplace = true }, b = new CatalogReview { CatalogName = "乙", IsReplace = true };
            root.AddChild(a); root.AddChild(b);
            // p2 is unchecked; the other two are checked by default, since only checked projects
            // get numbers.
            ProjectRowData[] projects = { new ProjectRowData { CatalogName = "p1" }, new ProjectRowData { CatalogName = "p2", IsCheck = false }, new ProjectRowData { CatalogName = "p3" } };
            foreach (ProjectRowData p in projects) a.AddChild(p);
            root.InitCode();
            // Child folders get "1.1" and "1.2", and the checked projects are numbered (1), (2)
            // within their folder, skipping p2, which gets "".
            Assert.Equal(new[] { "1.1", "1.2", "(1)", "", "(2)" }, new[] { a.Code, b.Code }.Concat(projects.Select(p => p.Code)));
            // With IsReplace, a folder's Excel name becomes its checked projects' names joined by
            // 、; b has no projects and keeps its own name.
            Assert.Equal("p1、p3", a.ExcelCatalogName);
            Assert.Equal("乙", b.ExcelCatalogName);
            // A merged project takes its folder's code in place of its own number.
            projects[0].Merge = true;
            Assert.Equal("1.1", projects[0].Code);
        }

        [Fact]
        public void SubfolderBesideProjectsIsNumberedWithItsProjects()
        {
            CatalogReview root = new CatalogReview { Code = "1", CatalogName = "根" };
            CatalogReview sub = new CatalogReview { CatalogName = "子" };
            ProjectRowData inRoot = new ProjectRowData { CatalogName = "p1" }, inSub = new ProjectRowData { CatalogName = "p2" };
            root.AddChild(sub); root.AddChild(inRoot);
            sub.AddChild(inSub);
            root.InitCode();
            // Numbering restarts in each folder: the project in the root and the one in the
            // subfolder both become (1).
            Assert.Equal(new[] { "1.1", "(1)", "(1)" }, new[] { sub.Code, inRoot.Code, inSub.Code });
        }

        [Fact]
        public void TheExportNeedsATemplateChecked()
        {
            using (FormExportExcel form = new FormExportExcel())
            {
                form.Show();
                // OK with no template checked shows the message and leaves FilePathList empty.
                UiDriver.Call(form, "c1ButtonOK_Click", null, EventArgs.Empty);
                Assert.Equal("请选择你需要导出的工程审核报表", PopMessage.messageForm.ContentBox.Text);
                Assert.Empty(form.FilePathList);
                // This handler inverts the checks, so from none checked both templates become
                // checked.
                UiDriver.Call(form, "cbtUnSelectAll_Click", null, EventArgs.Empty);   // 反选: both templates checked
                UiDriver.Call(form, "c1ButtonOK_Click", null, EventArgs.Empty);
                // GetFullPath normalises the returned paths, and sorting removes any dependence on
                // the list's order.
                Assert.Equal(new[] { "审核表.xls", "总算表.xls" }.Select(t => Path.Combine(m_templates, t)), form.FilePathList.Select(Path.GetFullPath).OrderBy(t => t));
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
        }
    }
}
