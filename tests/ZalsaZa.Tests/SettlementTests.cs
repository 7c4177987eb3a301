using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using Model.ProjectModel;
using Model.ProjectReportModel;
using UI.ProjectManager;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>A bill project turned into a settlement by 转为结算工程, behind the main window's licence check.</summary>
    [Collection("ProgramFolder")]
    public class SettlementTests : BillProjectTests
    {
        [Fact]
        public void 转为结算工程LocksEveryBillAtItsTenderedPrice()
        {
            Control editor = BillEditor("清单工程A", out FormProjectBudget window, out ProjectEntity project);
            ImportBills(editor, m_dir);
            EnterDesign(window, editor, project, SystemPathConfig.GetDefaultFilePath(DefaultFilePathEnum.RESOURCE_DISTRIBUTE_STANDDESIGN), "PW-10-N12", 2);
            BillEntity[] bills = project.GetAllBill().ToArray();
            foreach (BillEntity bill in bills) bill.BillFloatRate = 1.1m;   // a rate the budget's editors show read-only
            string[] tendered = bills.Select(b => b.Code + " " + b.ComprehensiveUnitPrice).ToArray();

            // 工具 ▸ 工程转换 ▸ 转为结算工程: 是 (save the changed project first), then 保存 as [结算工程]清单工程A
            UiDriver.AnsweringPosted(modal =>
            {
                if (modal is FormMessageBox) modal.DialogResult = DialogResult.Yes;
                else modal.AcceptButton.PerformClick();   // the save dialog's 保存, with the name and folder it offers
            }, () => UiDriver.Call(m_main, "ribbonButtonBalance_Click", null, EventArgs.Empty));

            ProjectEntity saved = ProjectEntityManager.OpenProject(Path.Combine(m_dir, "[结算工程]清单工程A" + SystemPath.DISTRIBUTION_BILL_FILE_TYPE), new ReportDataManager(), true, false);
            Assert.True(saved.BaseInfo.IsSettlement);
            Assert.Equal(tendered, saved.GetAllBill().Select(b => b.Code + " " + b.ComprehensiveUnitPriceOrg));
            Assert.All(saved.GetAllBill(), b => Assert.Equal(new object[] { true, b.Amount, 1m }, new object[] { b.IsSettlementLock, b.ListedAmount, b.BillFloatRate }));
        }
    }
}
