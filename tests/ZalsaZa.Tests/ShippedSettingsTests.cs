/*
 * Opens the settings dialogs and a new bill project's basic-information pages from the main
 * window, edits one value in each, and reads it back from Setting.binary, a template file or the
 * saved project file. Each modal dialog is handled by UiDriver.DriveDialog, which wraps the
 * command that opens it, fills it through a callback and is given the name of the button to finish
 * with. Controls are looked up by name with Find and clicked through Click. The fixture ships the
 * coefficient templates on top of the usual ones, and in Dispose it restores the auto-save flag
 * that a test changes through the settings dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Base.BaseSetting;
using C1.Win.C1FlexGrid;
using C1.Win.C1InputPanel;
using Data.DataAccess;
using Model.ProjectModel;
using Model.ProjectReportModel;
using UI.Project.ProjectInfo;
using UI.ProjectManager;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The settings and basic-information screens, opened from the main window behind its licence check, on the
    /// data shipped in ZalsaZa/app: 参数设置 (the colours and the automatic backup of Setting.binary), 配网设置 (the
    /// 招投标总算表 template picked), 编制年价差 (the coefficient templates), and a project made from a shipped template
    /// with its 价差调整, 运输参数, 编制说明 and 封面 (the entries of the template's 工程基本信息, the default view of
    /// system.ini). Each edit is saved and read back.
    /// </summary>
    [Collection("ProgramFolder")]
    public class ShippedSettingsTests : MainWindowTests
    {
        /// <summary>
        /// The flag is read when the fixture is built, before any test edits it, so that Dispose
        /// can put back the process-wide value.
        /// </summary>
        private readonly bool m_autoSave = SystemPathConfig.IsAutoSave;

        public ShippedSettingsTests()
            : base(true, Templates.Concat(new[] { Path.Combine("模板库", "调整系数模板") }).ToArray())
        {
        }

        /// <summary>
        /// The flag is restored before the base fixture is torn down.
        /// </summary>
        public override void Dispose()
        {
            SystemPathConfig.IsAutoSave = m_autoSave;
            base.Dispose();
        }

        private static T Find<T>(Control owner, string name) where T : Control
        {
            // The search covers every descendant and takes the first match. A name that matches
            // nothing throws IndexOutOfRangeException, so a renamed control fails the test at
            // once.
            return (T)owner.Controls.Find(name, true)[0];
        }

        private static void Click(Control button)
        {
            // OnClick is raised through UiDriver.Raise because plain Control has no PerformClick,
            // and the callers pass labels and buttons typed as Control.
            UiDriver.Raise(button, "OnClick", EventArgs.Empty);
        }

        /// <summary>A distribution bill project made from the shipped template through the main window, as the wizard leaves it.</summary>
        private ProjectEntity NewBillProject(out UserControlBasicInformation basic)
        {
            ProjectEntity project = NewProject(ProjectMode.BILL, "基本信息工程");
            // NewProject leaves exactly one project window, and its basic-information control is
            // taken from the private field m_ucBaseInfo.
            basic = UiDriver.Field<UserControlBasicInformation>(m_main.MdiChildren.Single(), "m_ucBaseInfo");
            return project;
        }

        /// <summary>The main window's 保存 on the project window; the saved basic information read back.</summary>
        private ProjectEntity SavedAndReadBack(ProjectEntity project)
        {
            UiDriver.Call(m_main, "ribbonButtonSaveProject_Click", null, EventArgs.Empty);
            // A new entity is opened from the saved file through BaseInfoEntityManager, so only
            // what reached the file is compared.
            ProjectEntity read = new ProjectEntity(null);
            read.BaseInfo.SoftType = SoftType.PROJECT_EDE;
            Assert.True(new BaseInfoEntityManager(read).Open(project.BaseInfo.FilePath, true));
            return read;
        }

        [Fact]
        public void CustomConfigLoadsTheColoursAndSavesTheAutomaticBackup()
        {
            using (UiDriver.DriveDialog<FormCustomConfig>("c1ButtonExtendOK", form =>
            {
                Assert.Equal(System.Drawing.Color.Wheat.ToArgb(), Find<TextBox>(form, "textBoxBill").BackColor.ToArgb());
                Find<CheckBox>(form, "checkBoxAutoSave").Checked = true;
                // The shipped colours are checked first. Auto-save is then turned on every 20 and
                // the dialog is confirmed, which writes the settings file.
                Find<NumericUpDown>(form, "numericUpDownInterval").Value = 20;
            }))
            {
                UiDriver.Call(m_main, "ribbonButtonCustom_Click", null, EventArgs.Empty);
            }

            XmlDocumentExtend saved = new XmlDocumentExtend();
            Assert.True(saved.Load(SystemPath.SettingFilePath, false));
            XmlNodeExtend config = saved.GetRootNode().GetFirstChildByName("CustomConfig");
            // Both values are read straight from the Default attribute in Setting.binary, not
            // through the program, so they must be on disk as "true" and "20".
            Assert.Equal(new[] { "true", "20" }, new[] { "AutoSaveProject", "AutoSaveInterval" }.Select(n => config.GetFirstChildByName(n).GetAttribute("Default")));
            bool shown = false;
            // The dialog is opened again and closed with cancel. The tick must come back from the
            // saved settings.
            using (UiDriver.DriveDialog<FormCustomConfig>("c1ButtonExtendCancel", form => shown = Find<CheckBox>(form, "checkBoxAutoSave").Checked))
            {
                UiDriver.Call(m_main, "ribbonButtonCustom_Click", null, EventArgs.Empty);
            }
            Assert.True(shown);
        }

        [Fact]
        public void DistributionSettingsKeepThePickedTenderTotalTemplate()
        {
            // a second 招投标总算表 template beside the shipped one
            UiDriver.ShipFiles(Path.Combine("模板库", "招投标总算模板"), m_shipped);
            string folder = Path.Combine(SystemPath.ApplicationPath, "模板库", "招投标总算模板", "配网", "清单计价");
            string second = Path.Combine(folder, "招投标总算表(试).ttfee.binary");
            // The copy is listed in m_shipped next to the files ShipFiles placed, and it is listed
            // before the file is written.
            m_shipped.Add(new KeyValuePair<string, byte[]>(second, null));
            File.Copy(Path.Combine(folder, "招投标总算表模板.ttfee.binary"), second);

            // 文件 ▸ 默认设置 ▸ 配网设置: 招投标总算表模板 picked, 确定; opened again
            using (UiDriver.DriveDialog<FormSystemConfig>("buttonOk", form => UiDriver.Field<InputComboBox>(form, "comboBoxBillTenderTotalFee").Text = "招投标总算表(试)"))
            {
                UiDriver.Call(m_main, "ribbonButtonDistribute_Click", null, EventArgs.Empty);
            }
            string shown = null;
            using (UiDriver.DriveDialog<FormSystemConfig>("buttonCancel", form => shown = UiDriver.Field<InputComboBox>(form, "comboBoxBillTenderTotalFee").Text))
            {
                UiDriver.Call(m_main, "ribbonButtonDistribute_Click", null, EventArgs.Empty);
            }

            XmlDocumentExtend saved = new XmlDocumentExtend();
            Assert.True(saved.Load(SystemPath.SettingFilePath, false));
            XmlNodeExtend bill = saved.GetRootNode().GetFirstChildByName("TemplateLibFolder").GetFirstChildByName("Distribute").GetFirstChildByName("Bill");
            // The pick is stored under the item 招投标总算表模板 without the .binary ending, while the
            // dialog shows it without .ttfee as well. For example, 招投标总算表(试).ttfee.binary is
            // stored as 招投标总算表(试).ttfee and shown as 招投标总算表(试).
            Assert.Equal("招投标总算表(试).ttfee", bill.GetChildrenByName("Item").Single(i => i.GetAttribute("Name") == "招投标总算表模板").GetAttribute("Default"));
            Assert.Equal("招投标总算表(试)", shown);
        }

        [Fact]
        public void StuffRateTemplateIsKeptFromAUserWithNoKeyAndSavesAnEditedCoefficient()
        {
            UiDriver.Call(m_main, "ribbonButtonStuffRate_Click", null, EventArgs.Empty);
            // The command opens one window holding the editor. Its type tree is read below from
            // column 0 of every row, fixed rows included.
            UserControlAdjustRateTemplate editor = m_main.MdiChildren.Single().Controls.OfType<UserControlAdjustRateTemplate>().Single();
            C1FlexGrid tree = UiDriver.Field<C1FlexGrid>(editor, "c1FlexGridExtendType");
            // with no key the tree keeps the 配网 folder to itself, as the licence says
            Assert.DoesNotContain("配网", Enumerable.Range(0, tree.Rows.Count).Select(r => tree[r, 0]));

            // behind the key: the shipped sample template, through the manager the editor opens it with
            string file = Path.Combine(SystemPath.AdjustRateTemplatePath, "配网", "示例", "示例调整系数" + SystemPath.RESOURCE_FILE_TYPE);
            // The sample is opened through the manager directly, because the editor's tree does
            // not list 配网 without a key.
            AdjustRateTemplateManager template = new AdjustRateTemplateManager();
            Assert.True(template.Open(file));
            Assert.Equal(8, template.RateAdjustType.RateAdjustItemList.Count);
            template.RateAdjustType.RateAdjustItemList[0].StuffRate = 2.5m;
            // The first row's material rate is set to 2.5 and saved. A second manager must then
            // read the same value back from the file.
            Assert.True(template.Save(file));
            AdjustRateTemplateManager saved = new AdjustRateTemplateManager();
            Assert.True(saved.Open(file));
            Assert.Equal(2.5m, saved.RateAdjustType.RateAdjustItemList[0].StuffRate);
        }

        [Fact]
        public void PriceDifferenceListsTheTemplateRowsAndExportsTheEditedCoefficients()
        {
            UserControlBasicInformation basic;
            NewBillProject(out basic);
            Click(Find<Control>(basic, "c1ButtonFeeRate"));
            C1FlexGrid grid = Find<C1FlexGrid>(basic, "c1FlexGridCofficentAdjust");
            // The 9 rows are one header row plus the 8 rows of the sample template. Grid row 6 is
            // therefore item 5 of the list that is exported below.
            Assert.Equal(9, grid.Rows.Count);
            UiDriver.Type(grid, 6, 5, "3");   // 安装 架空: 机械系数

            string exported = Path.Combine(SystemPath.AdjustRateTemplatePath, "配网", "示例", "工程导出" + SystemPath.RESOURCE_FILE_TYPE);
            try
            {
                // The export dialog takes only a name. The file is written to the sample folder
                // with the resource file type, and the finally block deletes it so the shipped
                // folder is left as it was.
                using (UiDriver.DriveDialog<FormExportFile>("buttonOK", form => Find<TextBox>(form, "textBoxName").Text = "工程导出"))
                {
                    Click(Find<Control>(basic, "c1ButtonExport"));
                }
                // The export reports its result in the shared pop-up message, whose text is read
                // here.
                Assert.Equal("导出调整系数模板成功！", PopMessage.messageForm.ContentBox.Text);
                AdjustRateTemplateManager saved = new AdjustRateTemplateManager();
                Assert.True(saved.Open(exported));
                RateAdjustEntity row = saved.RateAdjustType.RateAdjustItemList[5];
                Assert.Equal(new object[] { "安装", "架空", 3m }, new object[] { row.Speciality, row.ProjectType, row.MachineRate });
            }
            finally { File.Delete(exported); }
        }

        [Fact]
        public void TransportParametersListTheTemplateItemsAndBatchSettingChangesThem()
        {
            UserControlBasicInformation basic;
            ProjectEntity project = NewBillProject(out basic);
            Click(Find<Control>(basic, "c1ButtonTransportRate"));
            C1FlexGrid sky = Find<C1FlexGrid>(basic, "c1FlexGridSkyTransport");
            Assert.Equal(11, sky.Rows.Count);   // 4 kinds of material, 6 materials
            // The 11 rows are a header plus the 4 kinds and 6 materials shown together, and row 4
            // is 裸软导线.
            Assert.Equal("裸软导线", sky[4, 1]);

            using (UiDriver.DriveDialog<FormBatchSetTransportParameter>("buttonOk", form =>
            {
                // The batch setting applies to every transport type and the material class 线材,
                // with a car distance of 12.
                Find<ComboBox>(form, "comboBoxTansportType").SelectedItem = "全部";
                Find<ComboBox>(form, "comboBoxTransportMaterial").SelectedItem = "线材";
                Find<Control>(form, "textBoxCarDistance").Text = "12";
            }))
            {
                Click(Find<Control>(basic, "buttonSetting"));
            }
            Assert.Equal(12m, sky[4, 5]);
            // Row 4, a wire, takes 12 in column 5. Row 2 stays 0.
            Assert.Equal(0m, sky[2, 5]);

            TransportTypeEntity cable = SavedAndReadBack(project).TransportTypeList["电缆"];
            // After saving and reading back, the 电缆 type has 12 on both conductors and 0 on the
            // pole and insulator. This shows the batch change reached a type other than the one on
            // screen, and only its 线材 rows.
            Assert.Equal(new[] { 0m, 12m, 12m, 0m }, new[] { "混凝土杆", "裸软导线", "绝缘导线", "绝缘子" }.Select(n => cable[n].CarDistance));
        }

        [Fact]
        public void WeaveIntroductionTakesTheDesignBasisAndCoverListsItsFields()
        {
            UserControlBasicInformation basic;
            ProjectEntity project = NewBillProject(out basic);
            Click(Find<Control>(basic, "c1ButtonIntroduce"));
            // The design basis is typed into the introduction page, which the cover page and the
            // save must keep.
            Find<TextBox>(basic, "textBoxDesignFoundation").Text = "依据施工图设计";

            Click(Find<Control>(basic, "c1ButtonCover"));
            C1FlexGrid cover = Find<C1FlexGrid>(basic, "c1FlexGridProjectCover");
            // Column 1 of each row below the header holds a field name. The row to type into is
            // that name's index plus one.
            List<object> names = Enumerable.Range(1, cover.Rows.Count - 1).Select(r => cover[r, 1]).ToList();
            Assert.Contains("工程名称", names);
            Assert.Contains("建设单位", names);
            UiDriver.Type(cover, names.IndexOf("建设单位") + 1, 2, "供电局");

            ProjectEntity read = SavedAndReadBack(project);
            // Both edits are checked in the saved file. The design basis is the Rate of 设计依据 in
            // the description list, and the cover value is the Rate of 建设单位.
            Assert.Equal("依据施工图设计", read.MakeDescriptionList.Single(m => m.Name == "设计依据").Rate);
            Assert.Equal("供电局", read.CoverList.Single(c => c.Name == "建设单位").Rate);
        }

        [Fact]
        public void RationTemplateBasicInformationLoadsWithLineCrossingsOn()
        {
            // The process-wide feature cache is changed in place. The finally block restores it,
            // putting back the old value if the key existed and removing the key if not, so later
            // tests see the flags as before.
            IDictionary<string, bool> features = UiDriver.FeatureCache();
            bool had = features.ContainsKey("LineAccross");
            bool was = had && features["LineAccross"];
            features["LineAccross"] = true;   // [Features] LineAccross=1: ration projects keep their line crossings
            try
            {
                ProjectEntity project = new ProjectEntity(null);
                project.BaseInfo.SoftType = SoftType.PROJECT_EDE;
                project.BaseInfo.ProjectMode = ProjectMode.RATION;
                string template = Path.Combine(SystemPath.ProjectTemplatePath, "配网", "定额计价", "定额计价" + SystemPath.PROJECT_INNER_FILE_TYPE);
                // Loading the shipped ration template's basic information with line crossings on
                // must return an empty string.
                Assert.Equal(string.Empty, ProjectEntityManager.LoadBaseInfo(project, template, true));
            }
            finally
            {
                if (had) features["LineAccross"] = was;
                else features.Remove("LineAccross");
            }
        }
    }
}
