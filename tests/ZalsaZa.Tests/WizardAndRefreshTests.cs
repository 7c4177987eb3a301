/*
 * Runs two main-window flows and answers their modal dialogs with UiDriver.AnsweringPosted: a
 * ration project is created through the file manager and the new-project wizard, and material
 * prices are refreshed from an Excel sheet. The constructor trims TransferEntity's static post
 * event down to the handlers of this test's main window, so a project that is handed on reaches
 * only that window. Each answer callback picks its action by dialog type, fills or clicks the
 * dialog's controls, and closes any other dialog. The asserts then read the created project and
 * the updated material.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Aspose.Cells;
using Base.BaseSetting;
using Base.CustomControls;
using IniClass;
using Model.ProjectModel;
using UI.Project.CommonForm;
using UI.Project.ProjectFee;
using UI.Project.ProjectInfo;
using UI.ProjectManager;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// Behind the main window's licence check: 文件 ▸ 文件管理 ▸ 新建工程 of the picked 工程类型 through the wizard (the
    /// trial flag standing for a key, as the type page lists what the key allows), and 主辅分析 ▸ 刷新价格 ▸
    /// 导入Excel材料价格… with only some columns ticked.
    /// </summary>
    [Collection("ProgramFolder")]
    public class WizardAndRefreshTests : MainWindowTests
    {
        /// <summary>Only this window hears the projects the file manager hands on (earlier tests' windows are let go).</summary>
        public WizardAndRefreshTests() : base(true, Templates)
        {
            // postEntityEvent is a private static field, so it is read and reset by reflection.
            FieldInfo posted = typeof(TransferEntity).GetField("postEntityEvent", BindingFlags.Static | BindingFlags.NonPublic);
            // Keeps only the delegates whose Target is m_main and rebuilds the event from them
            // with Delegate.Combine. If none match, Combine returns null and the event is cleared.
            posted.SetValue(null, Delegate.Combine(((Delegate)posted.GetValue(null)).GetInvocationList().Where(d => d.Target == m_main).ToArray()));
        }

        [Fact]
        public void FileManagersNewRationProjectOpensTheWizardOnRationAndMakesOne()
        {
            // Points system.ini's UserProject FilePath at the temp folder, so the new project file
            // is written there.
            new INIClass(SystemPath.ApplicationPath + "\\system.ini").IniWriteValue("UserProject", "FilePath", m_dir);   // the file manager's 用户工程
            string picked = null;
            // The finally block resets the flag, so a failing run cannot leave trial mode on for
            // later tests.
            Verify.IsTryVersion = true;   // for this run: the type lists show what the key allows
            try
            {
                UiDriver.AnsweringPosted(modal =>
                {
                    if (modal is FormProjectFileManager)
                    {
                        Control manager = modal.Controls.Find("UserControlProjectFileManager", true)[0];
                        // The type is set before the create click, so the wizard opens with it
                        // selected.
                        UiDriver.Field<ComboBox>(manager, "comboBoxProjectType").SelectedItem = "配网定额计价";
                        TreeView tree = UiDriver.Field<Control>(manager, "m_folderBrowser").Controls.OfType<TreeView>().Single();
                        tree.SelectedNode = tree.Nodes[0];   // 用户工程
                        UiDriver.Field<ToolStripButton>(manager, "buttonCreate").PerformClick();
                    }
                    else if (modal is FormNewProjectWizard wizard)
                    {
                        // Reads which radio button the first page opened with; the assert below
                        // expects it to be the type picked in the file manager.
                        picked = wizard.Pages[0].Controls.OfType<GroupBox>().Single().Controls.OfType<RadioButton>().Single(r => r.Checked).Text;
                        // Two Next clicks reach the name page, and the third click finishes the
                        // wizard.
                        UiDriver.Click(wizard, "buttonNext");   // 下一步
                        UiDriver.Click(wizard, "buttonNext");
                        wizard.Controls.Find("textBoxProjectName", true)[0].Text = "文件管理定额";
                        UiDriver.Click(wizard, "buttonNext");   // 完成
                    }
                    else modal.Close();
                }, () => UiDriver.Call(m_main, "ribbonButtonFileManage_Click", null, EventArgs.Empty));
            }
            finally { Verify.IsTryVersion = false; }

            Assert.Equal("配网定额计价", picked);
            // The project is found by its path: m_dir plus the name typed in the wizard plus the
            // ration file extension.
            ProjectEntity project = ProjectEntityManager.FindProject(Path.Combine(m_dir, "文件管理定额" + SystemPath.DISTRIBUTION_RATION_FILE_TYPE));
            Assert.Equal(new object[] { SoftType.PROJECT_EDE, ProjectMode.RATION }, new object[] { project.BaseInfo.SoftType, project.BaseInfo.ProjectMode });
            // The only MDI child is the new project's window, and its title is the project's path.
            Assert.Equal(project.BaseInfo.FilePath, m_main.MdiChildren.Single().Text);
        }

        [Fact]
        public void ExcelPriceRefreshWithOnlyUnitPriceTickedRefreshesThePrices()
        {
            ProjectEntity project = NewProject(ProjectMode.RATION, "刷新价格");
            MaterialEntity wire = (MaterialEntity)QuantityFactory.GetInstance(QuantityType.MATERIAL, project);
            wire.Code = "500001";
            wire.Name = "钢芯铝绞线";
            wire.Specification = "JL/G1A-70/10";
            wire.Unit = "t";
            wire.Provider = "乙供";
            // The market price starts at 1, so a refresh to 15000 is plain to see.
            wire.MatMarketPrice = 1;
            project.InstallQuantityTable.AddChild(wire);
            string sheet = Path.Combine(m_dir, "材料价格.xls");
            Workbook book = new Workbook();
            // The first row is the header and the second describes the same material as wire, with
            // unit price 15000.
            string[][] rows = { new[] { "编码", "名称", "补充规格", "单位", "单价", "供应类型", "备注" }, new[] { "500001", "钢芯铝绞线", "JL/G1A-70/10", "t", "15000", "乙供材料", "" } };
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++) book.Worksheets[0].Cells[r, c].PutValue(rows[r][c]);
            book.Save(sheet);

            Form window = m_main.MdiChildren.Single();
            UserControlMaterialAnalysis analysis = Tab<UserControlMaterialAnalysis>(window, "主辅分析", "m_ucMaterialAnalyze");
            UiDriver.AnsweringPosted(modal =>
            {
                if (modal is FormFileOpen)
                {
                    UiDriver.Field<TextBox>(modal, "m_textBoxFile").Text = sheet;
                    // Setting DialogResult on the modal form closes it with OK, and the typed path
                    // goes to the import.
                    modal.DialogResult = DialogResult.OK;
                }
                else if (modal is FormSelectColumn)   // 请选择需要刷新的内容: 全选 off, 单价 on
                {
                    ((CheckBox)modal.Controls.Find("checkBoxAll", true)[0]).Checked = false;
                    CheckedListBox columns = (CheckedListBox)modal.Controls.Find("checkedListBoxColumn", true)[0];
                    // Only 单价 stays ticked after 全选 was turned off.
                    columns.SetItemChecked(columns.Items.IndexOf("单价"), true);
                    UiDriver.Click(modal, "buttonOk");
                }
                else modal.Close();
            }, () => UiDriver.Call(analysis, "menuItemExcelRefreshPrice_Click", null, EventArgs.Empty));

            // The sheet's unit price ends up as the material's market price.
            Assert.Equal(15000m, wire.MatMarketPrice);
        }
    }
}
