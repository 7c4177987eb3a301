using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Aspose.Cells;
using Base.BaseSetting;
using C1.Win.C1Ribbon;
using Data.DataAccess;
using IniClass;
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
    /// The main program behind its licence check: the main window and its ribbon, a project made from the shipped
    /// template through the window's own create path, saved and opened again, a batch of projects made from a sheet
    /// through the batch wizard, and the licence prompt with no key.
    /// The data shipped in ZalsaZa/app is put into the program folder; the window's one-second timer (the
    /// licence check among its jobs) is stopped except where the check itself is tested. With no key the window's
    /// open path refuses the saved project, so it is shown again behind that check (what the path does after it).
    /// </summary>
    [Collection("ProgramFolder")]
    public class MainProgramTests : MainWindowTests
    {
        public MainProgramTests()
            : base(false, Templates)
        {
        }

        /// <summary>Runs the main window's licence check with the dongle state read now.</summary>
        private void CheckLicence(Action<Form> answer)
        {
            m_main.Show();
            Call(typeof(FormMain), "Checking", (object)null);
            Answering(answer, () => Call(m_main, "CheckedSoftValidity"));
        }

        [Fact]
        public void RibbonCheckBoxClickReachesTheMainWindowsHandler()
        {
            RibbonCheckBox trender = Field<RibbonCheckBox>(m_main, "ribbonCheckBoxDistBillTrender");
            typeof(RibbonItem).GetMethod("PerformClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(trender, null);

            Assert.True(trender.Checked);
            Assert.False(Field<RibbonCheckBox>(m_main, "ribbonCheckBoxDistBill").Checked);
            Assert.Equal(DisplayViewType.DIST_BILL_TRENDER_VIEW, SystemPathConfig.DisplayViewType);
            Assert.Equal("2", new INIClass(SystemPath.ApplicationPath + "\\system.ini").IniReadValue("ProjectParameter", "DisplayViewType"));
        }

        [Fact]
        public void AsShippedTheMainWindowOffersBatchCreateReviewAndTheViewTab()
        {
            // The features are read once a process: read the shipped system.ini now, and forget it again after.
            IDictionary<string, bool> features = UiDriver.FeatureCache();
            features.Clear();
            try
            {
                using (FormMain main = new FormMain())
                {
                    Field<Timer>(main, "timerSystem").Enabled = false;
                    main.Show();
                    Assert.True(Field<RibbonButton>(main, "ribbonButtonBatchNewProject").Visible);
                    Assert.True(Field<RibbonButton>(main, "ribbonButtonReview").Visible);
                    Assert.True(Field<RibbonTab>(main, "ribbonTabView").Visible);
                }
            }
            finally { features.Clear(); }
        }

        [Fact]
        public void NewProjectFromTheShippedTemplateIsSavedAndOpensAgain()
        {
            m_main.Show();
            ProjectEntity project = NewProject(ProjectMode.RATION, "主程序工程");
            string path = project.BaseInfo.FilePath;
            Form window = m_main.MdiChildren.Single();
            Assert.IsType<FormProjectBudget>(window);
            Assert.Equal(path, window.Text);
            MdiClient mdi = m_main.Controls.OfType<MdiClient>().Single();   // the MDI area fills the window between ribbon and status bar
            Assert.Equal(new System.Drawing.Size(m_main.ClientSize.Width, m_main.ClientSize.Height - Field<C1Ribbon>(m_main, "c1RibbonTool").Height - Field<C1StatusBar>(m_main, "c1StatusBar").Height), mdi.Size);
            Call(m_main, "ribbonButtonSaveProject_Click", null, EventArgs.Empty);
            Assert.True(File.Exists(path));

            Answering(modal => modal.DialogResult = DialogResult.No, window.Close);   // 是否保存工程…？ 否
            Assert.Empty(m_main.MdiChildren);
            Assert.Null(ProjectEntityManager.FindProject(path));
            Call(m_main, "OpenProjectFile", path);
            Assert.Empty(m_main.MdiChildren);   // 请插入相应工程类型的软件锁！: no key opens no distribution project
            ProjectEntity opened = ProjectEntityManager.OpenProject(path, new ReportDataManager(), true, true, true);
            Call(m_main, "AddChildForm", new FormProjectBudget(opened));

            Assert.Equal(path, m_main.MdiChildren.Single().Text);
            Assert.NotSame(project, opened);
            Assert.Equal("主程序工程", opened.BaseInfo.ProjectPropertyInfo.ProjectName);
            Assert.Equal(SystemPathConfig.SoftVersion, opened.BaseInfo.SoftVersion);
        }

        [Fact]
        public void BatchNewProjectMakesAProjectFromTheShippedTemplateForEachRowOfTheSheets()
        {
            m_main.Show();
            string excelDir = Path.Combine(m_dir, "Excel");
            Directory.CreateDirectory(excelDir);
            Workbook book = new Workbook();
            Cells cells = book.Worksheets[0].Cells;
            string[][] rows = { new[] { "序号", "工程名称", "工程编号" }, new[] { "1", "批量甲", "P01" }, new[] { "2", "批量乙", "P02" } };
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < 3; c++) cells[r, c].PutValue(rows[r][c]);
            book.Save(Path.Combine(excelDir, "批量新建.xls"));

            Answering(modal =>
            {
                if (!(modal is FormBatchNewProjectWizard)) return;
                Field<TextBox>(modal, "textBoxExcelDir").Text = excelDir;
                Field<TextBox>(modal, "textBoxName").Text = "批次";
                Field<TextBox>(modal, "textBoxFolder").Text = m_dir;
                Call(modal, "buttonOK_Click", null, EventArgs.Empty);
            }, () => Call(m_main, "ribbonButtonBatchNewProject_Click", null, EventArgs.Empty));

            BatchProject batch = BatchProjectManager.ActiveBatchProject;
            Assert.Equal(Path.Combine(m_dir, "批次" + SystemPath.BATCH_PROJECT_FILE_TYPE), batch.CreateInfo.FilePath);
            Assert.Equal(new[] { "批量甲", "批量乙" }, batch.ProjectList.Select(p => p.WeaveBaseInfo.ProjectName));
            Assert.Equal(new[] { "安装取费表", "建筑取费表", "其他费用表", "总算表" }, batch.CollectFeeTable.Values.Select(t => t.Name).OrderBy(n => n).Concat(new[] { batch.OtherFeeTable.Name, batch.TotalFeeTable.Name }));   // the batch template's fee tables
            ProjectEntity made = ProjectEntityManager.OpenProject(Path.Combine(excelDir, "批量乙.ctpdrcprj"), new ReportDataManager(), true, false);
            Assert.Equal("P02", made.BaseInfo.ProjectPropertyInfo.ProjectCode);
            Assert.Equal(ProjectMode.RATION, made.BaseInfo.ProjectMode);
            Assert.IsType<FormProjectBatchView>(m_main.MdiChildren.Single());
        }

        [Fact]
        public void WithNoKeyTheWindowDisablesItselfBehindTheLicencePrompt()
        {
            string prompt = null;
            CheckLicence(modal =>
            {
                prompt = Field<Label>(modal, "labelMessage").Text;
                modal.DialogResult = DialogResult.Cancel;
            });

            Assert.Equal("软件锁无效，请更换正式版本软件锁！是否退出软件？", prompt);
            Assert.False(m_main.Enabled);
        }

        [Fact]
        public void TheTrialRequestGrantsNothing()
        {
            List<string> opened = new List<string>();
            CheckLicence(modal =>
            {
                opened.Add(modal.GetType().Name);
                if (modal is MessageBoxLicense) ((Button)Field<Control>(modal, "buttonNo")).PerformClick();
                else modal.Close();
            });

            Assert.Equal(new[] { "MessageBoxLicense", "FormLicense" }, opened);
            Assert.False(Verify.IsTryVersion);
            Assert.False(m_main.Enabled);
        }

        [Fact]
        public void ALicenceFileGrantsNothingAsTheLicenceServiceRefuses()
        {
            string license = Path.Combine(m_dir, "license.dat");
            XmlNodeExtend root = new XmlNodeExtend();
            root.Name = "License";
            root.SetAttribute("MacAddress", CommonFunctions.GetMacAddress());
            root.SetAttribute("Minutes", "43200");
            XmlDocumentExtend document = new XmlDocumentExtend();
            document.SetRootNode(root);
            document.Save(license, true);

            FormMain.CheckLicenseFile(license);

            Assert.False(Verify.IsTryVersion);
            Assert.False(Verify.CheckWebVerify("zaojia", "00-11-22-33-44-55", 43200, false));
        }

        [Fact]
        public void OldProjectOpenedAgainBesideTheBackupOfItsEarlierUpgradeGoesOnToTheUpgradedProject()
        {
            m_main.Show();
            ShipFiles(Path.Combine("模板库", "总算模板", "配网", "清单计价"), m_shipped);
            // the old project is made by FileConverterTests' maker
            object maker = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(FileConverterTests));
            typeof(FileConverterTests).GetField("m_dir", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(maker, m_dir);
            // the old file is opened, then copied into its folder again and opened again
            for (int i = 0; i < 2; i++)
            {
                string old = (string)Call(maker, "OldProject", "工程.ctpprj");
                Answering(modal =>
                {
                    // the upgrade window closes by itself; the open-file dialog gets the old file typed in
                    if (modal is FileConverter.FileAutoConvertForm) return;
                    modal.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = old;
                    modal.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
                }, () => Call(m_main, "ribbonButtonOpenProject_Click", null, EventArgs.Empty));
                // the upgraded project (version 1.0.0.0) reaches the open path, which sends it on to the batch upgrade
                Assert.True(File.Exists(Path.Combine(m_dir, "工程" + SystemPath.DISTRIBUTION_BILL_FILE_TYPE)));
                Assert.Equal("旧版本工程需要升级后才能打开。请到“批量编制-》基本信息-》批量升级工程”功能中升级。", PopMessage.messageForm.ContentBox.Text);
            }
            Assert.True(File.Exists(Path.Combine(m_dir, "旧版本工程-工程.ctpprj")));
        }
    }
}
