using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Aspose.Cells;
using Base.BaseSetting;
using Base.CustomControls;
using Model.ProjectModel;
using Model.ProjectReportModel;
using UI.Project.ProjectInfo;
using UI.ProjectManager;
using Xunit;
using static Base.BaseData.DefineEnum;
using static ZalsaZa.Tests.UiDriver;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// Starting and closing the main program: what Program hands its window at start (through SendMessage, which the
    /// user32 stand-in gives to the window's WndProc), 退出软件 in the licence prompt, a shutdown after a cancelled one,
    /// and the recent projects kept after a settings dialog reloaded the settings. The window's one-second timer is
    /// stopped; where a test needs a tick, it runs the tick itself.
    /// </summary>
    [Collection("ProgramFolder")]
    public class StartAndCloseTests : MainWindowTests
    {
        public StartAndCloseTests()
            : base(false, Templates)
        {
        }

        /// <summary>A project made in the main window as 新建工程 makes it, edited and not saved yet.</summary>
        private string OpenNewProject()
        {
            m_main.Show();
            return NewProject(ProjectMode.RATION, "关闭工程").BaseInfo.FilePath;
        }

        [Fact]
        public void WithNoFileAtStartTheWindowOpensTheProjectFileManager()
        {
            m_main.Show();
            Call(typeof(FormMain).Assembly.GetType("ZalsaZa.Program"), "OpenFileByInstance", m_main.Handle);   // the test host's arguments name no file

            List<Form> opened = new List<Form>();
            Answering(modal => { opened.Add(modal); modal.Close(); }, () => Call(m_main, "timerSystem_Tick", null, EventArgs.Empty));

            Assert.IsType<FormProjectFileManager>(opened.Single());
        }

        [Fact]
        public void ASheetGivenAtStartReachesTheWindowWhichMakesItsProjectsBesideIt()
        {
            string sheet = Path.Combine(m_dir, "批量新建.xls");
            Workbook book = new Workbook();
            string[][] rows = { new[] { "序号", "工程名称", "工程编号" }, new[] { "1", "命令行甲", "C01" } };
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < 3; c++) book.Worksheets[0].Cells[r, c].PutValue(rows[r][c]);
            book.Save(sheet);
            m_main.Show();

            // What Program.OpenFileByInstance sends for an .xls named on the command line: a CopyDataStruct of kind 1.
            Type copyDataType = typeof(FormMain).Assembly.GetType("ZalsaZa.CopyDataStruct");
            object copyData = Activator.CreateInstance(copyDataType);
            copyDataType.GetField("dwData").SetValue(copyData, 1u);
            copyDataType.GetField("cbData").SetValue(copyData, (uint)System.Text.Encoding.Default.GetByteCount(sheet));
            copyDataType.GetField("lpData").SetValue(copyData, Marshal.StringToHGlobalAnsi(sheet));
            IntPtr message = Marshal.AllocHGlobal(Marshal.SizeOf(copyDataType));
            Marshal.StructureToPtr(copyData, message, false);
            Call(typeof(FormMain).Assembly.GetType("ZalsaZa.Program"), "SendMessage", m_main.Handle, 0x4Au, -1, message);

            ProjectEntity made = ProjectEntityManager.OpenProject(Path.Combine(m_dir, "命令行甲" + SystemPath.DISTRIBUTION_RATION_FILE_TYPE), new ReportDataManager(), true, false);
            Assert.Equal("C01", made.BaseInfo.ProjectPropertyInfo.ProjectCode);
        }

        [Fact]
        public void QuitInTheLicencePromptClosesTheProgramUnlessAProjectRefusesToClose()
        {
            string path = OpenNewProject();
            Call(typeof(FormMain), "Checking", (object)null);
            Answering(modal =>
            {
                if (modal is MessageBoxLicense) ((Button)UiDriver.Field<Control>(modal, "buttonYes")).PerformClick();   // 退出软件
                else modal.DialogResult = DialogResult.Cancel;   // 是否保存工程…？ 取消
            }, () => Call(m_main, "CheckedSoftValidity"));

            Assert.False(m_main.IsDisposed);
            Assert.False(m_main.Enabled);   // the licence stays in force

            Answering(modal =>
            {
                if (modal is MessageBoxLicense) ((Button)UiDriver.Field<Control>(modal, "buttonYes")).PerformClick();
                else modal.DialogResult = DialogResult.No;
            }, () => Call(m_main, "CheckedSoftValidity"));

            Assert.True(m_main.IsDisposed);
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void AShutdownAfterACancelledOneClosesWhenEveryWindowAgrees()
        {
            string path = OpenNewProject();
            Answering(modal => modal.DialogResult = DialogResult.Cancel, m_main.Close);   // 是否保存工程…？ 取消
            Assert.False(m_main.IsDisposed);
            Assert.Single(m_main.MdiChildren);

            Answering(modal => modal.DialogResult = DialogResult.Yes, m_main.Close);   // 是

            Assert.True(m_main.IsDisposed);
            Assert.True(File.Exists(path));
        }

        [Fact]
        public void AProjectWhoseSaveFailsStaysOpenAfterYesAtTheClosePrompt()
        {
            m_main.Show();
            ProjectEntity project = NewProject(ProjectMode.RATION, "存不下");
            project.BaseInfo.FilePath = Path.Combine(m_dir, new string('深', 200), "存不下" + SystemPath.DISTRIBUTION_RATION_FILE_TYPE);   // past the 200 characters a save takes
            Form window = m_main.MdiChildren.Single();

            Answering(modal => modal.DialogResult = DialogResult.Yes, window.Close);   // 是否保存工程…？ 是

            Assert.False(window.IsDisposed);
            Assert.Contains(project, ProjectEntityManager.ProjectList);
            Assert.True(project.IsEdit);
        }

        [Fact]
        public void RecentProjectsKeepAProjectAddedAfterTheSettingsDialogOpened()
        {
            HistoryProjectManager.HistoryProjectList.Clear();
            HistoryProjectManager.LoadHistoryProject();
            string project = Path.Combine(m_dir, "设置后" + SystemPath.DISTRIBUTION_RATION_FILE_TYPE);
            File.WriteAllText(project, "");
            using (FormCustomConfig settings = new FormCustomConfig())   // 参数设置 reads the settings again
                settings.Show();

            HistoryProjectManager.AddHistoryProject(project);

            HistoryProjectManager.HistoryProjectList.Clear();
            HistoryProjectManager.LoadHistoryProject();
            Assert.Equal(project, HistoryProjectManager.HistoryProjectList.First());
        }
    }
}
