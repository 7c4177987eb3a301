/*
 * Saves a project through the main window's 保存 command twice and checks that the file on disk
 * holds the second edit. A second test builds a batch from a spreadsheet through the batch wizard,
 * saves the batch from its window and opens it again from disk. Both tests invoke the window's
 * private click handlers by name through UiDriver.Call, on the m_main and m_dir that the
 * MainWindowTests base sets up. The wizard is filled in from a timer tick because the batch
 * command's handler does not return while the wizard is open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Cells;
using Base.BaseSetting;
using Model.ProjectModel;
using Model.ProjectReportModel;
using UI.Project.ProjectInfo;
using UI.ProjectManager;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// Saving again behind the licence check: a project saved, changed and saved again through the main window's
    /// 保存, and a batch made from a sheet, saved from its window and opened again.
    /// </summary>
    [Collection("ProgramFolder")]
    public class SaveAgainTests : MainWindowTests
    {
        public SaveAgainTests()
            : base(true, Templates)
        {
        }

        [Fact]
        public void AProjectSavedChangedAndSavedAgainHoldsTheChange()
        {
            ProjectEntity project = NewProject(ProjectMode.RATION, "再存工程", "GC-01");
            // The first save writes the file, so the second 保存 below overwrites an existing
            // project file.
            UiDriver.Call(m_main, "ribbonButtonSaveProject_Click", null, EventArgs.Empty);

            project.BaseInfo.ProjectPropertyInfo.ProjectCode = "GC-02";
            // The project is marked as edited so that the second save has a change to write.
            project.IsEdit = true;
            UiDriver.Call(m_main, "ribbonButtonSaveProject_Click", null, EventArgs.Empty);

            // The cleared flag shows that the second save ran through to the end.
            Assert.False(project.IsEdit);
            // The project is opened from the file into a new entity, so the code is checked on
            // disk rather than in memory.
            ProjectEntity opened = ProjectEntityManager.OpenProject(project.BaseInfo.FilePath, new ReportDataManager(), true, false);
            Assert.Equal("GC-02", opened.BaseInfo.ProjectPropertyInfo.ProjectCode);
            // The archive must still list its report entry after being saved a second time.
            Assert.Contains("报表列表.binary", Data.DataAccess.ZipUtil.ReadFileList(project.BaseInfo.FilePath));
        }

        [Fact]
        public void ABatchMadeFromASheetIsSavedAndOpensWithItsProjects()
        {
            string excelDir = Path.Combine(m_dir, "Excel");
            // The wizard reads its sheet from this folder, and the projects it makes are written
            // here too, as the last assertion shows.
            Directory.CreateDirectory(excelDir);
            Workbook book = new Workbook();
            Cells cells = book.Worksheets[0].Cells;
            // The first row is the header. 批量乙 leaves the rate empty, so only 批量甲's 4.9 is
            // checked.
            string[][] rows = { new[] { "工程名称", "工程编号", "电压等级", "年利率(%)" }, new[] { "批量甲", "P01", "10kV", "4.9" }, new[] { "批量乙", "P02", "0.4kV", "" } };
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++) cells[r, c].PutValue(rows[r][c]);
            book.Save(Path.Combine(excelDir, "批量新建.xls"));
            Timer wizard = new Timer { Interval = 50 };
            wizard.Tick += delegate
            {
                Form form = Application.OpenForms.OfType<FormBatchNewProjectWizard>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                // The timer is stopped before the form is filled, so a later tick cannot fill it
                // or press OK a second time.
                wizard.Stop();
                UiDriver.Field<TextBox>(form, "textBoxExcelDir").Text = excelDir;
                UiDriver.Field<TextBox>(form, "textBoxName").Text = "批次";
                UiDriver.Field<TextBox>(form, "textBoxFolder").Text = m_dir;
                UiDriver.Call(form, "buttonOK_Click", null, EventArgs.Empty);
            };
            wizard.Start();
            // This call blocks until the tick's OK closes the wizard.
            UiDriver.Call(m_main, "ribbonButtonBatchNewProject_Click", null, EventArgs.Empty);
            wizard.Dispose();
            // The path is taken now, because the manager is cleared before the batch is opened
            // again.
            string path = BatchProjectManager.ActiveBatchProject.CreateInfo.FilePath;

            // Single() requires the batch to have opened exactly one window, and that window must
            // be the active one for 保存 to act on it.
            Form view = m_main.MdiChildren.Single();
            Assert.Same(view, m_main.ActiveMdiChild);
            UiDriver.Call(m_main, "ribbonButtonSaveProject_Click", null, EventArgs.Empty);
            view.Dispose();
            // With the view gone and the manager cleared, the batch below can only come from its
            // file.
            BatchProjectManager.Clear();

            BatchProject opened = BatchProjectManager.OpenBatchProject(path);
            Assert.Equal(new[] { "批量甲", "批量乙" }, opened.ProjectList.Select(p => p.WeaveBaseInfo.ProjectName));
            Assert.Equal("4.9", opened.ProjectList[0].WeaveBaseInfo.WeaveBasicInfoDict["年利率(%)"]);
            ProjectEntity made = ProjectEntityManager.OpenProject(Path.Combine(excelDir, "批量乙.ctpdrcprj"), new ReportDataManager(), true, false);
            Assert.Equal("0.4kV", made.BaseInfo.ProjectPropertyInfo.VoltageLevel);
        }
    }
}
