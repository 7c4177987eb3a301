using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Data.DataAccess;
using Aspose.Cells;
using Base.BaseSetting;
using Model.ProjectModel;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// A bill project made in the new-project wizard with 预算类型 结算, behind the main window's licence check: it is a
    /// new settlement project, its window shows a settlement's tabs and its saved 工程基本信息 says so; so is a 结算 row of 批量新建's sheet.
    /// </summary>
    [Collection("ProgramFolder")]
    public class NewSettlementProjectTests : MainWindowTests
    {
        public NewSettlementProjectTests() : base(true, Templates) { }

        /// <summary>A bill project whose 工程属性 (the page offers the one last picked; a 抢修工程 is made no settlement) and 预算类型 the user picks.</summary>
        private ProjectEntity NewBillProject(string name, string budgetType) => NewProject(ProjectMode.BILL, name, page: info =>
        {
            ((ComboBox)info.Controls.Find("comboBoxProjectProperty", true)[0]).SelectedItem = "电网工程";
            ((ComboBox)info.Controls.Find("comboBoxBudgetType", true)[0]).SelectedItem = budgetType;
        });

        [Fact]
        public void ABillProjectMadeWithTheSettlementBudgetTypeIsANewSettlementProject()
        {
            ProjectEntity settlement = NewBillProject("结算工程C", "结算");
            Assert.Equal(new[] { true, true }, new[] { settlement.BaseInfo.IsSettlement, settlement.BaseInfo.IsNewSettlementProject });
            string[] tabs = UiDriver.Field<C1.Win.C1Command.C1DockingTab>(m_main.MdiChildren.Single(), "c1DockingTabBudget").TabPages
                .Cast<C1.Win.C1Command.C1DockingTabPage>().Select(p => p.Text).ToArray();
            Assert.Empty(tabs.Intersect(new[] { "取费汇总", "其他费用", "总算表" }));
            UiDriver.Call(m_main, "ribbonButtonSaveProject_Click", null, EventArgs.Empty);
            string saved = Encoding.UTF8.GetString(ZipUtil.ReadMemoryStream(settlement.BaseInfo.FilePath, "工程基本信息.binary", "").ToArray());
            Assert.Contains("预算类型=\"True\" 是否新建结算工程=\"True\"", saved);

            ProjectEntity budget = NewBillProject("预算工程", "预算");
            Assert.Equal(new[] { false, false }, new[] { budget.BaseInfo.IsSettlement, budget.BaseInfo.IsNewSettlementProject });
        }

        /// <summary>文件 ▸ 批量新建 from a sheet with a 预算类型 column makes the 结算 row a new settlement project and the 预算 row a budget project, as the new-project wizard does.</summary>
        [Fact]
        public void ABatchSheetsSettlementRowIsSavedAsANewSettlementProject()
        {
            string excelDir = Path.Combine(m_dir, "Excel");
            Directory.CreateDirectory(excelDir);
            Workbook book = new Workbook();
            string[][] rows = { new[] { "工程名称", "预算类型" }, new[] { "批量戊", "结算" }, new[] { "批量己", "预算" } };
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < 2; c++) book.Worksheets[0].Cells[r, c].PutValue(rows[r][c]);
            book.Save(Path.Combine(excelDir, "批量新建.xls"));
            UiDriver.Answering(modal =>
            {
                if (!(modal is FormBatchNewProjectWizard)) return;
                UiDriver.Field<TextBox>(modal, "textBoxExcelDir").Text = excelDir;
                UiDriver.Field<TextBox>(modal, "textBoxName").Text = "批次";
                UiDriver.Field<TextBox>(modal, "textBoxFolder").Text = m_dir;
                UiDriver.Call(modal, "buttonOK_Click", null, EventArgs.Empty);
            }, () => UiDriver.Call(m_main, "ribbonButtonBatchNewProject_Click", null, EventArgs.Empty));

            string Saved(string name) => Encoding.UTF8.GetString(ZipUtil.ReadMemoryStream(Path.Combine(excelDir, name + SystemPath.DISTRIBUTION_RATION_FILE_TYPE), "工程基本信息.binary", "").ToArray());
            Assert.Contains("预算类型=\"True\" 是否新建结算工程=\"True\"", Saved("批量戊"));
            Assert.Contains("预算类型=\"False\" 是否新建结算工程=\"False\"", Saved("批量己"));
        }
    }
}
