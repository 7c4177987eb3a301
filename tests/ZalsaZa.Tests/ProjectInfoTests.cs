/*
 * Tests of the project-information pages and editors: each test hosts a control in a fresh form,
 * drives its inputs by control name, and checks what reaches a ProjectEntity, the files in a temp
 * folder, or the last PopMessage text. The constructor makes a unique temp folder and, when the
 * bill template file is absent, writes an empty one at its path; Dispose removes the folder and
 * deletes the template only if this instance created it. Shown disposes the previous host form
 * before showing the next control, so one test can step through several pages in turn. The
 * "ProgramFolder" collection keeps these tests from running in parallel with the other tests in
 * that collection, which share the program folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;
using Model.ProjectModel;
using UI.Project.ProjectInfo;
using Xunit;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The new-project wizard (its type page stays shut without a key; the information and file pages fill in what
    /// ProjectEntityManager.CreateProject reads) and the basic-information tabs editing a project's BaseInfo.
    /// </summary>
    [Collection("ProgramFolder")]
    public class ProjectInfoTests : IDisposable
    {
        /// <summary>
        /// One folder per test instance, so tests never see each other's files; the "N" format
        /// gives a Guid of 32 hex digits with no hyphens.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "ProjectInfoTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The distribution bill-pricing template path; the file-page test expects ProjectModelPath
        /// to equal exactly this path.
        /// </summary>
        private readonly string m_template = SystemPath.ProjectTemplatePath + @"\配网\清单计价\清单计价" + SystemPath.PROJECT_INNER_FILE_TYPE;
        /// <summary>
        /// True only when the constructor wrote the template, so Dispose never deletes a template
        /// that was already installed.
        /// </summary>
        private readonly bool m_madeTemplate;
        /// <summary>
        /// Current host form, replaced by Shown or set directly for the wizard, and disposed in
        /// Dispose.
        /// </summary>
        private Form m_form;

        public ProjectInfoTests()
        {
            Directory.CreateDirectory(m_dir);
            // An existing template is left untouched and m_madeTemplate stays false.
            if (File.Exists(m_template)) return;
            Directory.CreateDirectory(Path.GetDirectoryName(m_template));
            // Writes an empty file at the template path, creating its folder first.
            File.WriteAllText(m_template, "");
            m_madeTemplate = true;
        }

        public void Dispose()
        {
            // Null when a test never showed a form.
            if (m_form != null) m_form.Dispose();
            // The recursive delete also removes every file a test wrote here, such as the clashing
            // project file and the copied rate templates.
            Directory.Delete(m_dir, true);
            if (m_madeTemplate) File.Delete(m_template);
        }

        /// <summary>
        /// Disposes any earlier host, then shows the control docked in a 1000×700 BaseC1From, so
        /// the control has a live form before the test reads or sets values. Returns the same
        /// control, for use inline.
        /// </summary>
        private T Shown<T>(T control) where T : Control
        {
            if (m_form != null) m_form.Dispose();
            m_form = new BaseC1From { Size = new System.Drawing.Size(1000, 700) };
            control.Dock = DockStyle.Fill;
            m_form.Controls.Add(control);
            m_form.Show();
            return control;
        }

        private static T Find<T>(Control owner, string name) where T : Control
        {
            // Searches every descendant and takes the first control with the name; if none
            // matches, indexing the empty array throws.
            return (T)owner.Controls.Find(name, true)[0];
        }

        /// <summary>A distribution bill project, as the type page sets it when the key holds that edition.</summary>
        private static ProjectEntity BillProject()
        {
            // Read-write authority is the full-rights case; the introduce test sets READ to show
            // what it shuts.
            ProjectEntity project = new ProjectEntity(null);
            project.BaseInfo.SoftType = DefineEnum.SoftType.PROJECT_EDE;
            project.BaseInfo.ProjectMode = DefineEnum.ProjectMode.BILL;
            project.Password.Authority = PasswordEntity.PassWordAuthorityType.READ_WRITE;
            return project;
        }

        /// <summary>
        /// A bare project with no soft type, as the wizard receives it when no key offers an
        /// edition.
        /// </summary>
        [Fact]
        public void WizardWithoutAKeyOffersNoProjectTypeAndCannotGoOn()
        {
            ProjectEntity project = new ProjectEntity(null);
            FormNewProjectWizard wizard = new FormNewProjectWizard("新建工程", project, "");
            // The wizard is itself a form, so it goes straight into m_form for disposal instead of
            // through Shown.
            m_form = wizard;
            wizard.Show();
            // The first page must be ProjectType; IsType also returns it typed for the checks
            // below.
            ProjectType page = Assert.IsType<ProjectType>(wizard.Pages[0]);
            Assert.False(page.Enabled);
            Assert.False(Find<Button>(wizard, "buttonNext").Enabled);
            Assert.Equal("没有可以新建的工程类型，请插入相应工程类型的软件锁！", page.CheckInputError());
            // With the page shut, nothing sets a soft type, so it keeps UNKNOW_TYPE.
            Assert.Equal(DefineEnum.SoftType.UNKNOW_TYPE, project.BaseInfo.SoftType);
        }

        [Fact]
        public void WizardPagesFillInWhatCreatingTheProjectReads()
        {
            ProjectEntity project = BillProject();
            ProjectInfo info = Shown(new ProjectInfo(project));
            // Reset runs before any choice is made, as each page is reset here before it is
            // filled.
            info.Reset();
            Find<ComboBox>(info, "comboBoxProjectProperty").SelectedItem = "抢修工程";
            Find<ComboBox>(info, "comboBoxTaxRate").SelectedItem = "3.41(城镇)";
            Find<ComboBox>(info, "comboBoxVoltageLevel").SelectedItem = "10kV";
            Find<ComboBox>(info, "comboBoxBudgetType").SelectedItem = "结算";
            // An empty string means the page is valid, and the asserts below show that it has
            // copied its choices into the project by then.
            Assert.Equal(string.Empty, info.CheckInputError());
            PropertyInfoEntity property = project.BaseInfo.ProjectPropertyInfo;
            // The tax rate arrives as 3.41m, the number before the bracket of "3.41(城镇)". 城区 is
            // not chosen by the test, and choosing 抢修工程 on this bill project makes
            // IsBillRushRepair true.
            Assert.Equal(new object[] { "抢修工程", "10kV", "城区", 3.41m, "结算", true },
                new object[] { property.ProjectAttribute, property.VoltageLevel, property.ProjectCategory, project.BaseInfo.TaxRate, project.BaseInfo.BudgetType, project.IsBillRushRepair() });
            // 120 lies outside the 0–100 range, so the check returns the range message.
            Find<ComboBox>(info, "comboBoxTaxRate").Text = "120";
            Assert.Equal("请输入数字范围为：0-100，且大于0的工程税率！", info.CheckInputError());

            // The file page gets m_dir as its folder, which Reset puts into textBoxFolder.
            BaseInfo file = Shown(new BaseInfo(project, m_dir));
            file.Reset();
            Assert.Equal(m_dir, Find<TextBox>(file, "textBoxFolder").Text);
            // '|' is one of the characters the error message lists as not allowed in a project
            // name.
            Find<TextBox>(file, "textBoxProjectName").Text = "10kV|线路";
            Assert.Equal("工程名称不能包含下列任何字符之一：\\ / : * ? \" < > |", file.CheckInputError());
            Find<TextBox>(file, "textBoxProjectName").Text = "10kV线路抢修";
            Find<TextBox>(file, "textBoxProjectCode").Text = "QX-01";
            Assert.Equal(string.Empty, file.CheckInputError());
            // A valid check writes the name and code into ProjectPropertyInfo and points
            // ProjectModelPath at the template this class made sure exists.
            Assert.Equal(new[] { "10kV线路抢修", "QX-01", m_template }, new[] { property.ProjectName, property.ProjectCode, project.BaseInfo.ProjectModelPath });

            // the file the project will be written to is the named file in the chosen folder
            File.WriteAllText(Path.Combine(m_dir, "10kV线路抢修" + SystemPath.DISTRIBUTION_BILL_FILE_TYPE), "");
            // Only the end of the message is asserted, so its leading text is free; the check must
            // look for the name plus the bill file type in the chosen folder.
            Assert.EndsWith("10kV线路抢修" + SystemPath.DISTRIBUTION_BILL_FILE_TYPE + "工程文件已经存在，请重新输入！", file.CheckInputError());
        }

        [Fact]
        public void BasicInformationEditsReachTheProjectBaseInfo()
        {
            ProjectEntity project = BillProject();
            project.BaseInfo.ProjectPropertyInfo.ProjectName = "旧名称";
            // The cover holds its own copy of the name, in Rate, so the rename can be seen
            // reaching it.
            project.CoverList.Add(new CoverEntity("工程名称", "旧名称"));
            foreach (string tab in new[] { "配电站（开关站）", "成套式变电站", "架空线路工程", "电缆线路工程", "通信及调度自动化" })
            {
                // The five indicator tabs are filled in first, keyed by tab name, for the page's
                // tab lookups.
                project.TechEcnomicIndexs.Add(tab, new TechEcnomicIndexEntity { TechEcnomicIndexName = tab });
            }
            UserControlBasicInformation basic = Shown(new UserControlBasicInformation(project));

            // 基本参数: the name (and the cover's copy of it) and the overhead terrain split
            Control name = Find<Control>(basic, "textBoxProjectName");
            name.Text = "新名称";
            // The name is taken on leave, so OnLeave is raised after the text is set; both the
            // base info and the cover entry must change.
            UiDriver.Raise(name, "OnLeave", EventArgs.Empty);
            Assert.Equal(new[] { "新名称", "新名称" }, new[] { project.BaseInfo.ProjectPropertyInfo.ProjectName, project.CoverList[0].Rate });
            Find<Control>(basic, "numericEditHillRate").Text = "40";
            TerrainFactorEntity terrain = project.BaseInfo.TerrainFactor;
            // 40 hill leaves 60 plain, the remainder of 100 with no mountain share.
            Assert.Equal(new[] { 40m, 60m }, new[] { terrain.HillRate, terrain.PlainRate });
            // The result label shows TerrainRate + 1 as text.
            Assert.Equal((terrain.TerrainRate + 1).ToString(), Find<Label>(basic, "terrainResult").Text);
            Find<Control>(basic, "numericEditMountainRate").Text = "70";   // 40 + 70 > 100: refused
            Assert.Equal("地形比例之和不能超过100", PopMessage.messageForm.ContentBox.Text);
            // The refused 70 never reaches the project, so MountainRate stays 0.
            Assert.Equal(0m, terrain.MountainRate);

            // 技术经济指标: a typed indicator is kept under its tab in the project
            ((Button)Find<Control>(basic, "c1ButtonTechEcnomicIndex")).PerformClick();
            Find<TextBox>(basic, "textStationArea").Text = "800";
            // Indicators are stored per tab in TechDictionary, keyed by the text box's control
            // name.
            Assert.Equal("800", project.TechEcnomicIndexs["配电站（开关站）"].TechDictionary["textStationArea"]);
        }

        [Fact]
        public void RationProjectBasicInformationButtonsEachHaveTheirOwnSlot()
        {
            ProjectEntity project = BillProject();
            project.BaseInfo.ProjectMode = DefineEnum.ProjectMode.RATION;   // no 建设规模; 项目选项 moves into its slot
            UserControlBasicInformation basic = Shown(new UserControlBasicInformation(project));
            // Only visible c1Button controls placed directly in panelLeft are counted.
            var shown = Find<Control>(basic, "panelLeft").Controls.Cast<Control>().Where(c => c.Name.StartsWith("c1Button") && c.Visible).ToList();
            // Equal counts mean no two visible buttons share a location.
            Assert.Equal(shown.Count, shown.Select(c => c.Location).Distinct().Count());
        }

        [Fact]
        public void TechEcnomicIndexOpenedAgainShowsTheProjectsIndicators()
        {
            ProjectEntity project = BillProject();
            foreach (string tab in new[] { "配电站（开关站）", "成套式变电站", "架空线路工程", "电缆线路工程", "通信及调度自动化" })
            {
                project.TechEcnomicIndexs.Add(tab, new TechEcnomicIndexEntity { TechEcnomicIndexName = tab });
            }
            UserControlBasicInformation basic = Shown(new UserControlBasicInformation(project));
            Button button = (Button)Find<Control>(basic, "c1ButtonTechEcnomicIndex");
            button.PerformClick();
            Find<TextBox>(basic, "textStationArea").Text = "800";
            project.TechEcnomicIndexs["配电站（开关站）"].TechDictionary["textStationArea"] = "900";   // changed in the project meanwhile
            button.PerformClick();   // 技术经济指标 again reloads the tabs from the project
            // The reload replaces the 800 typed earlier with the 900 now in the project.
            Assert.Equal("900", Find<TextBox>(basic, "textStationArea").Text);
        }

        [Fact]
        public void AdjustRateTemplateThatFailsToOpenLeavesTheShownTemplateToBeSaved()
        {
            // A copy of the shipped sample, so saving it changes only the temp folder.
            string shown = Path.Combine(m_dir, "示例" + SystemPath.RESOURCE_FILE_TYPE);
            // No file is ever written at this path, so opening it fails.
            string gone = Path.Combine(m_dir, "已删除" + SystemPath.RESOURCE_FILE_TYPE);   // listed, then deleted elsewhere
            File.Copy(UiDriver.Shipped("模板库", "调整系数模板", "配网", "示例", "示例调整系数" + SystemPath.RESOURCE_FILE_TYPE), shown);
            UserControlAdjustRateTemplate editor = Shown(new UserControlAdjustRateTemplate());
            // The form title is the same text later passed to PostSaveEvent.
            m_form.Text = "调整系数模板";
            // The folder tree is a private field, read by reflection.
            C1.Win.C1FlexGrid.C1FlexGrid tree = UiDriver.Field<C1.Win.C1FlexGrid.C1FlexGrid>(editor, "c1FlexGridExtendType");
            foreach (string file in new[] { shown, gone })
            {
                tree.AddItem(Path.GetFileNameWithoutExtension(file));
                // Column 1 of each added row holds the full file path the click opens.
                tree[tree.Rows.Count - 1, 1] = file;
            }

            // With two rows added, Count - 2 is the sample and Count - 1 the missing file.
            tree.Row = tree.Rows.Count - 2;   // the sample is opened
            UiDriver.Call(editor, "c1FlexGridExtendType_Click", tree, EventArgs.Empty);
            tree.Row = tree.Rows.Count - 1;   // the deleted one cannot be
            UiDriver.Call(editor, "c1FlexGridExtendType_Click", tree, EventArgs.Empty);
            Assert.Equal("打开文件：" + gone + "失败", PopMessage.messageForm.ContentBox.Text);

            // the sample still shown is edited and saved: it keeps its rows and gains the edit
            UiDriver.Type(Find<C1.Win.C1FlexGrid.C1FlexGridBase>(editor, "c1FlexGridCofficentAdjust"), 6, 5, "3");
            TransferEntity.PostSaveEvent("调整系数模板");
            Assert.Equal("保存调整系数模板成功！", PopMessage.messageForm.ContentBox.Text);
            AdjustRateTemplateManager saved = new AdjustRateTemplateManager();
            Assert.True(saved.Open(shown));
            // The sample keeps all 8 items after the failed open, so the failure did not clear
            // what was shown.
            Assert.Equal(8, saved.RateAdjustType.RateAdjustItemList.Count);
            Assert.Equal(3m, saved.RateAdjustType.RateAdjustItemList[5].MachineRate);
        }

        [Fact]
        public void IntroduceKeepsImportAndExportShutForAReadOnlyUserOrAnOldSettlement()
        {
            ProjectEntity project = BillProject();
            project.Password.Authority = PasswordEntity.PassWordAuthorityType.READ;
            project.CustomMakeDescription = true;   // 自定义编制说明
            UserControlWeaveIntroduceList introduce = Shown(new UserControlWeaveIntroduceList(project));
            Func<bool[]> enabled = () => new[] { "buttonImport", "buttonExport", "menuStripTool" }.Select(n => UiDriver.Field<Control>(introduce, n).Enabled).ToArray();
            Assert.Equal(new[] { false, false, false }, enabled());
            introduce.RefreshUI();   // 编制说明 clicked again
            Assert.Equal(new[] { false, false, false }, enabled());

            // an old settlement project, opened with full rights, in either mode
            project.Password.Authority = PasswordEntity.PassWordAuthorityType.READ_WRITE;
            project.BaseInfo.IsSettlement = true;
            introduce.RefreshUI();
            Assert.Equal(new[] { false, false, false }, enabled());
            project.CustomMakeDescription = false;
            introduce.RefreshUI();
            Assert.Equal(new[] { false, false, false }, enabled());

            project.BaseInfo.IsNewSettlementProject = true;   // a new settlement project stays open to edit
            introduce.RefreshUI();
            Assert.Equal(new[] { true, true, false }, enabled());
        }

        [Fact]
        public void AdjustRateTemplateStillShownAfterASaveKeepsSavingItsEdits()
        {
            string shown = Path.Combine(m_dir, "示例" + SystemPath.RESOURCE_FILE_TYPE);
            string gone = Path.Combine(m_dir, "已删除" + SystemPath.RESOURCE_FILE_TYPE);
            File.Copy(UiDriver.Shipped("模板库", "调整系数模板", "配网", "示例", "示例调整系数" + SystemPath.RESOURCE_FILE_TYPE), shown);
            UserControlAdjustRateTemplate editor = Shown(new UserControlAdjustRateTemplate());
            m_form.Text = "调整系数模板";
            C1.Win.C1FlexGrid.C1FlexGrid tree = UiDriver.Field<C1.Win.C1FlexGrid.C1FlexGrid>(editor, "c1FlexGridExtendType");
            C1.Win.C1FlexGrid.C1FlexGridBase rates = Find<C1.Win.C1FlexGrid.C1FlexGridBase>(editor, "c1FlexGridCofficentAdjust");
            foreach (string file in new[] { shown, gone })
            {
                tree.AddItem(Path.GetFileNameWithoutExtension(file));
                tree[tree.Rows.Count - 1, 1] = file;
            }
            tree.Row = tree.Rows.Count - 2;
            UiDriver.Call(editor, "c1FlexGridExtendType_Click", tree, EventArgs.Empty);
            UiDriver.Type(rates, 6, 5, "3");
            // First save of the edit in row 6 column 5.
            TransferEntity.PostSaveEvent("调整系数模板");

            // the sample still shown is edited again, the deleted row is clicked, and it is edited and saved once more
            UiDriver.Type(rates, 6, 4, "4");
            // The failing click falls between edits; the edits after it must still go to the
            // sample.
            tree.Row = tree.Rows.Count - 1;
            UiDriver.Call(editor, "c1FlexGridExtendType_Click", tree, EventArgs.Empty);
            // Row 7 maps to item 6.
            UiDriver.Type(rates, 7, 5, "5");
            TransferEntity.PostSaveEvent("调整系数模板");
            // After the second save nothing is left unsaved.
            Assert.False(editor.IsModified());
            AdjustRateTemplateManager saved = new AdjustRateTemplateManager();
            Assert.True(saved.Open(shown));
            var items = saved.RateAdjustType.RateAdjustItemList;
            // All three edits from both rounds reach the file: 4 and 3 on item 5, 5 on item 6.
            Assert.Equal(new[] { 4m, 3m, 5m }, new[] { items[5].StuffRate, items[5].MachineRate, items[6].MachineRate });
        }

        [Fact]
        public void AdjustRateNewFolderThatCannotBeMadeIsReported()
        {
            // A plain file named 备份 takes the name, so a folder of that name cannot be made there.
            File.WriteAllText(Path.Combine(m_dir, "备份"), "");   // a file the tree does not list
            UserControlAdjustRateTemplate editor = Shown(new UserControlAdjustRateTemplate());
            C1.Win.C1FlexGrid.C1FlexGrid tree = UiDriver.Field<C1.Win.C1FlexGrid.C1FlexGrid>(editor, "c1FlexGridExtendType");
            tree.AddItem("配网");   // a level-1 folder, as the tree lists it behind the key
            tree.Rows[tree.Rows.Count - 1].IsNode = true;
            tree.Rows[tree.Rows.Count - 1].Node.Level = 1;
            // The folder row's column 1 points at m_dir, where the new folder would go.
            tree[tree.Rows.Count - 1, 1] = m_dir;
            tree.Row = tree.Rows.Count - 1;
            int rows = tree.Rows.Count;
            // The input dialog is answered with 备份 and confirmed with buttonOk.
            using (UiDriver.DriveDialog<Base.CustomControls.FormInput>("buttonOk", f => f.Controls.OfType<TextBox>().First().Text = "备份"))
            {
                UiDriver.Call(editor, "buttonNewFolder_Click", null, EventArgs.Empty);
            }
            // The failure message names the folder.
            Assert.Contains("备份", PopMessage.messageForm.ContentBox.Text);
            // No row is added to the tree when the folder is not made.
            Assert.Equal(rows, tree.Rows.Count);
        }
    }
}
