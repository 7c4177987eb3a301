using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Base.BaseSetting;
using Business.CalculateQuantity;
using Business.Command;
using Model.FeeTableModel;
using Model.ProjectModel;
using UI.ProjectManager;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// A bill project (配网清单计价) made from the shipped template and priced by the calculators the project manager
    /// joins: each bill is priced by its fee table and its tender (综合单价) table, its catalog rolls the bills up, and the
    /// total budget, the other fees and the tender total follow.
    /// </summary>
    [Collection("ProgramFolder")]
    public class BillPricingTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "BillPricingTests_" + Guid.NewGuid().ToString("N"));
        private readonly List<KeyValuePair<string, byte[]>> m_shipped = new List<KeyValuePair<string, byte[]>>();

        public BillPricingTests()
        {
            Directory.CreateDirectory(m_dir);
            UiDriver.ShipFiles(Path.Combine("模板库", "工程模板"), m_shipped);
            UiDriver.ShipFiles("Setting.binary", m_shipped);
        }

        public void Dispose()
        {
            ProjectEntityManager.Clear();
            ProjectEntityManager.ActiveProject = null;
            UiDriver.Restore(m_shipped);
            Directory.Delete(m_dir, true);
        }

        /// <summary>A quantity added as the quantity editor adds it; a bill takes its catalog's fee table.</summary>
        private static T Add<T>(QuantityBaseEntity parent, QuantityType type, string code, string formula) where T : QuantityBaseEntity
        {
            T qty = QuantityFactory.GetInstance(type, parent.Project) as T;
            qty.Code = qty.Name = code;
            qty.Formula = formula;
            new AddChildCommand<QuantityBaseEntity>(new QuantityTreeOperation<QuantityBaseEntity>(), parent, qty).Redo();
            QuantityEditCommon.SetBillFeeTableID(qty, parent as CatalogEntity);
            return qty;
        }

        private static void Ration(BillEntity bill, string code, string formula, decimal labour)
        {
            RationEntity ration = Add<RationEntity>(bill, QuantityType.RATION, code, formula);
            ration.LaborRate = ration.StuffRate = ration.MachineRate = 1;
            ration.LsmList.Add(new LSMEntity { LsmType = LsmType.LABOR, Code = "R", Name = "人工", Unit = "工日", Amount = 1, MarketPrice = labour, IsCalculated = true, RationParent = ration });
        }

        [Fact]
        public void BillsReachTheTotalBudgetOtherFeesAndTenderTotal()
        {
            // as the new-project wizard sets a bill project
            ProjectEntity project = new ProjectEntity(null);
            project.BaseInfo.SoftType = SoftType.PROJECT_EDE;
            project.BaseInfo.ProjectMode = ProjectMode.BILL;
            project.BaseInfo.TenderType = TenderType.TENDER_TYPE;
            project.BaseInfo.FilePath = Path.Combine(m_dir, "工程" + SystemPath.DISTRIBUTION_BILL_FILE_TYPE);
            project.BaseInfo.ProjectModelPath = Path.Combine(SystemPath.ProjectTemplatePath, "配网", "清单计价", "清单计价.cymerio");
            ProjectEntityManager.CreateProject(project);
            project.BaseInfo.TaxRate = 9;

            // 建筑 ▸ 架空线路工程 ▸ 土石方工程: ×2 (labour 500, material 100 a unit), ×3 (two units of labour 150)
            CatalogEntity earthwork = (CatalogEntity)project.BuildQuantityTable.Children[0].Children[0];
            BillEntity first = Add<BillEntity>(earthwork, QuantityType.BILL, "030101001", "2");
            Ration(first, "PX1-1", "1", 500);
            Add<MaterialEntity>(first, QuantityType.MATERIAL, "500010501", "1").MatMarketPrice = 100;
            BillEntity second = Add<BillEntity>(earthwork, QuantityType.BILL, "030101002", "3");
            Ration(second, "PX1-12", "2", 150);
            project.OtherFeeTable.FeeEntity["1.1"].Rate = 2;   // 项目建设管理费: 2% of 建安工程费
            project.CalculateProject();

            // 直接费 1200 and 900, 税金 9%: the catalog and 总算表 carry the 建筑取费表's 合计
            CollectFeeEntity buildFee = project.CollectFeeTable.Values.Single(t => t.Type == SpecialityType.BUILD && t.TenderType != TenderType.TENDER_TYPE).FeeEntity;
            Assert.Equal(new[] { 1308m, 981m, 2289m, 2289m }, new[] { first.TotalPrice, second.TotalPrice, earthwork.TotalPrice, buildFee["C"].Totalprice });
            Assert.Equal(2289m, project.TotalFeeTable.FeeEntity["建筑工程费"].TotalPrice);
            Assert.Equal(45.78m, project.OtherFeeTable.FeeEntity["1.1"].Totalprice);
            // the tender table prices each bill (综合单价), and 招投标总价表 adds them up
            Assert.Equal(new[] { 1308m, 654m, 981m, 327m }, new[] { first.ComprehensivePrice, first.ComprehensiveUnitPrice, second.ComprehensivePrice, second.ComprehensiveUnitPrice });
            OtherFeeEntity tender = project.TotalFeeTrenderTable.FeeEntity;
            Assert.Equal(new[] { 2289m, 2289m }, new[] { tender["1"].Totalprice, tender["3"].Totalprice });

            second.Formula = "6";
            second.CalcAmount();
            project.CalculateProject();
            Assert.Equal(new[] { 1962m, 3270m, 3270m }, new[] { second.ComprehensivePrice, tender["3"].Totalprice, project.TotalFeeTable.FeeEntity["建筑工程费"].TotalPrice });
        }
    }
}
