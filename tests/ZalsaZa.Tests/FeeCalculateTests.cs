/*
 * Builds projects in code, runs the fee calculators on them, and checks the rounded results.
 * NewProject fixes the tax rate, area and digits. BuildFeeTemplate registers a collect fee table
 * under an ID, and Chapter adds a catalog that names that ID, so the chapter is priced by that
 * table. The table's rows also collect the sum over all chapters. Collect fees are calculated
 * first because the other fee and total formulas read 建筑工程费 from them. Further tests cover
 * repeated runs, tender prices of bills, the exceptions for bad formulas, and the distribution-net
 * tables.
 */
using System.Linq;
using Base.BaseData.CymerioException;
using Base.BaseInterface;
using Business.CalculateFeeTable;
using Model.FeeTableModel;
using Model.ProjectModel;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The fee tables of a project, calculated by the calculators the project manager gives an opened project:
    /// collect fee rows from their formulas and rates, the other fee and total tables on top of them, and the
    /// distribution-net tables. The other fee table reads system.ini from the program folder.
    /// </summary>
    [Collection("ProgramFolder")]
    public class FeeCalculateTests
    {
        /// <summary>
        /// Tax rate 9 feeds the 工程税率 rate and the 9% on sporadic items, and 城区 gives the building
        /// 临时设施费 rate of 8.83%. Every digit setting of 2 rounds results to two decimals, which all
        /// the expected numbers assume.
        /// </summary>
        internal static ProjectEntity NewProject()
        {
            ProjectEntity project = new ProjectEntity(null);
            project.BaseInfo.SoftType = SoftType.PROJECT_EDE;
            project.BaseInfo.ProjectMode = ProjectMode.RATION;
            project.BaseInfo.TaxRate = 9;
            // A project read from its file always has the VAT adjustment section.
            project.BaseInfo.VatAjust = new VatAdjustEntity();
            PropertyInfoEntity info = project.BaseInfo.ProjectPropertyInfo;
            info.ProjectCategory = "城区";
            info.UnitDigit = info.TotalPriceDigit = info.CostTableDigit = info.OtherFeeTableDigit = info.TotalBudgetTableDigit = 2;
            return project;
        }

        /// <summary>
        /// Code and Name get the same text, and Formula is the amount expression. CalcAmount, run
        /// after AddChild, sets Amount from it, so a formula of "1" or "2" gives amount 1 or 2
        /// before any fee runs.
        /// </summary>
        private static T Add<T>(QuantityBaseEntity parent, QuantityType type, string name, string formula) where T : QuantityBaseEntity
        {
            T qty = QuantityFactory.GetInstance(type, parent.Project) as T;
            qty.Code = qty.Name = name;
            qty.Formula = formula;
            parent.AddChild(qty);
            qty.CalcAmount();
            return qty;
        }

        /// <summary>A last catalog under the table with one ration of the given labour and a material of amount 2 at the given price.</summary>
        internal static CatalogEntity Chapter(CatalogEntity table, string name, SpecialityType type, string feeTableId, decimal labour, decimal material)
        {
            // The chapter's 定额费 is the ration's labour, since its one labour line has amount 1 at
            // that price and all rates are 1. Its 主材费 is twice the material price.
            CatalogEntity chapter = Add<CatalogEntity>(table, QuantityType.CATALOG, name, "");
            chapter.SpecialityType = type;
            chapter.FeeTableID = feeTableId;
            RationEntity ration = Add<RationEntity>(chapter, QuantityType.RATION, "PX1-1", "1");
            ration.LaborRate = ration.StuffRate = ration.MachineRate = 1;
            ration.LsmList.Add(new LSMEntity { LsmType = LsmType.LABOR, Code = "R", Name = "人工", Unit = "工日", Amount = 1, MarketPrice = labour, IsCalculated = true, RationParent = ration });
            Add<MaterialEntity>(chapter, QuantityType.MATERIAL, "CL001", "2").MatMarketPrice = material;
            return chapter;
        }

        private static CollectFeeEntity Fee(CollectFeeEntity parent, string code, string name, string formula, string rateFormula)
        {
            CollectFeeEntity fee = new CollectFeeEntity { Code = code, Name = name, Formula = formula, RateFormula = rateFormula };
            parent.AddChild(fee);
            return fee;
        }

        private static OtherFeeEntity Other(OtherFeeEntity parent, string code, string name, string formula, decimal rate)
        {
            OtherFeeEntity fee = new OtherFeeEntity { Code = code, Name = name, Formula = formula, Rate = rate };
            parent.AddChild(fee);
            return fee;
        }

        /// <summary>直接费, 临时设施费 at the area's rate, 税金 at the project's tax rate, 合计.</summary>
        internal static CollectFeeEntity BuildFeeTemplate(ProjectEntity project, string id)
        {
            // Rows refer to earlier rows by code: C is A+B and D is A+B+C. A rate of 100 takes the
            // whole formula value, while 临时设施费率 and 工程税率 are named rates resolved by the
            // calculator. The table is stored under the given id as a building table.
            CollectFeeEntity root = new CollectFeeEntity();
            Fee(root, "A", "直接费", "定额费+主材费", "100");
            Fee(root, "B", "临时设施费", "定额人工", "临时设施费率");
            Fee(root, "C", "税金", "A+B", "工程税率");
            Fee(root, "D", "合计", "A+B+C", "100");
            project.CollectFeeTable[id] = new FeeTableTemplate<CollectFeeEntity> { FeeEntity = root, Type = SpecialityType.BUILD };
            return root;
        }

        private static TotalFeeEntity Total(TotalFeeEntity parent, string code, string name)
        {
            TotalFeeEntity row = new TotalFeeEntity { Code = code, Name = name };
            parent.AddChild(row);
            return row;
        }

        [Fact]
        public void ProjectFeeTablesCalculatedFromFormulasAndRates()
        {
            ProjectEntity project = NewProject();
            CollectFeeEntity template = BuildFeeTemplate(project, "JZ");
            CatalogEntity first = Chapter(project.BuildQuantityTable, "一", SpecialityType.BUILD, "JZ", 1000, 500);
            CatalogEntity second = Chapter(project.BuildQuantityTable, "二", SpecialityType.BUILD, "JZ", 500, 0);

            OtherFeeEntity others = new OtherFeeEntity();
            OtherFeeEntity manage = Other(others, "1", "建设管理费", "", 100);
            Other(manage, "1.1", "工程监理费", "建筑工程费", 2);
            Other(manage, "1.2", "招标费", "1.1*3", 100);
            project.OtherFeeTable.FeeEntity = others;

            TotalFeeEntity totals = new TotalFeeEntity();
            TotalFeeEntity build = Total(totals, "1", "建筑工程费");
            build.BuildProjectFeeFormula = "建筑工程费";
            build.TotalPriceFormula = "1.建筑工程费";
            build.StaticPercentFormula = "1.合计/合计.合计*100";
            TotalFeeEntity other = Total(totals, "2", "其他费用");
            other.OtherFeeFormula = "建设管理费[招标费]+建设管理费[工程监理费]";
            other.TotalPriceFormula = "2.其他费用";
            TotalFeeEntity sum = Total(totals, "合计", "合计");
            sum.TotalPriceFormula = "1.合计+2.合计";
            project.TotalFeeTable.FeeEntity = totals;

            // As ProjectEntityManager.DealProject joins a project's fee calculators.
            project.CalcList.AddRange(new ICalculate[] { new CollectFeeCalculate(project), new OtherFeeCalculate(project),
                new TotalFeeCalculate(project), new TenderTotalCalculate(project) });
            project.CalculateProject();

            // First chapter: 直接费 1000+2*500, 临时设施 1000*8.83% (城区, building), 税金 9% of A+B.
            Assert.Equal(new[] { 2276.25m, 593.12m }, new[] { first.TotalPrice, second.TotalPrice });
            // The template holds the sum of every chapter's rows, for the reports.
            Assert.Equal(new[] { 2500m, 132.45m, 236.92m, 2869.37m }, template.Children.Select(r => r.Totalprice));
            Assert.Equal(8.83m, template["B"].Rate);
            Assert.Equal(2869.37m, project.BuildQuantityTable.TotalPrice);

            // Other fees: 2% of the building fee, three times that, the parent the sum of both.
            Assert.Equal(new[] { 229.56m, 57.39m, 172.17m }, others.GetChildrenEnumerator().Select(r => r.Totalprice));
            // 其他费用 adds the two named rows inside 建设管理费 to get 229.56, and 合计 is
            // 2869.37+229.56=3098.93.
            Assert.Equal(new[] { 2869.37m, 229.56m, 3098.93m }, new[] { build.TotalPrice, other.TotalPrice, sum.TotalPrice });
            // 2869.37/3098.93*100 is 92.592…, which rounds to 92.59.
            Assert.Equal(92.59m, build.StaticPercent);
        }

        [Fact]
        public void ASecondRunAddsTheTemplateUpFromZeroAgain()
        {
            ProjectEntity project = NewProject();
            CollectFeeEntity template = BuildFeeTemplate(project, "JZ");
            Chapter(project.BuildQuantityTable, "一", SpecialityType.BUILD, "JZ", 1000, 500);
            // One calculator object is run twice on an unchanged project.
            CollectFeeCalculate collect = new CollectFeeCalculate(project);

            collect.Calculate();
            decimal[] first = template.Children.Select(r => r.Unitprice).ToArray();
            collect.Calculate();

            // 直接费 1000+2*500 each time, not the sum of both runs.
            Assert.Equal(2000m, template["A"].Unitprice);
            Assert.Equal(first, template.Children.Select(r => r.Unitprice));
        }

        [Fact]
        public void BillsArePricedByTheirFeeAndTenderTables()
        {
            ProjectEntity project = NewProject();
            project.BaseInfo.ProjectMode = ProjectMode.BILL;
            BuildFeeTemplate(project, "JZ");
            CollectFeeEntity tender = new CollectFeeEntity();
            Fee(tender, "A", "综合费", "定额费*1.5", "100");
            // The bill names only JZ. ZB is registered as a building table with TENDER_TYPE, and
            // the assertions expect it to supply the bill's comprehensive prices.
            project.CollectFeeTable["ZB"] = new FeeTableTemplate<CollectFeeEntity> { FeeEntity = tender, Type = SpecialityType.BUILD, TenderType = TenderType.TENDER_TYPE };
            CatalogEntity chapter = Add<CatalogEntity>(project.BuildQuantityTable, QuantityType.CATALOG, "一", "");
            chapter.SpecialityType = SpecialityType.BUILD;
            BillEntity bill = Add<BillEntity>(chapter, QuantityType.BILL, "010101", "4");
            bill.FeeTableID = "JZ";
            RationEntity ration = Add<RationEntity>(bill, QuantityType.RATION, "PX1-1", "1");
            ration.LaborRate = 1;
            ration.LsmList.Add(new LSMEntity { LsmType = LsmType.LABOR, Code = "R", Name = "人工", Unit = "工日", Amount = 1, MarketPrice = 1000, IsCalculated = true });

            new CollectFeeCalculate(project).Calculate();

            // 直接费 1000, 临时设施 88.30, 税金 97.95; the tender table prices the same bill at 1.5 times its ration fee.
            Assert.Equal(new[] { 1186.25m, 296.56m }, new[] { bill.TotalPrice, bill.UnitPrice });
            Assert.Equal(new[] { 1500m, 375m }, new[] { bill.ComprehensivePrice, bill.ComprehensiveUnitPrice });
            Assert.Equal(1500m, tender["A"].Totalprice);
        }

        [Fact]
        public void CircularAndInvalidFormulasRaiseTheCodesExceptions()
        {
            ProjectEntity project = NewProject();
            CollectFeeEntity template = BuildFeeTemplate(project, "JZ");
            Chapter(project.BuildQuantityTable, "一", SpecialityType.BUILD, "JZ", 1000, 0);
            // The same calculator object is reused after each throw; only A's formula changes
            // between runs.
            CollectFeeCalculate collect = new CollectFeeCalculate(project);
            // D is A+B+C, so making A depend on D closes a loop.
            template["A"].Formula = "D";
            Assert.Throws<CircularReferenceException>(() => collect.Calculate());
            // A trailing operator is a syntax error.
            template["A"].Formula = "定额费+";
            Assert.Throws<InvalidFormulaException>(() => collect.Calculate());
            // An unknown name, 安装费, raises the parameter error instead of the syntax one.
            template["A"].Formula = "定额费+安装费";
            Assert.Throws<InvalidParameterException>(() => collect.Calculate());

            OtherFeeEntity others = new OtherFeeEntity();
            // Row 甲 has formula 2 and row 乙 has 1+100; each names the other's code, so the two
            // loop.
            Other(others, "1", "甲", "2", 100);
            Other(others, "2", "乙", "1+100", 100);
            project.OtherFeeTable.FeeEntity = others;
            Assert.Throws<CircularReferenceException>(() => new OtherFeeCalculate(project).Calculate());
            // A second run starts every row afresh instead of reusing the rows left half done.
            others.Children[0].Formula = "50";
            new OtherFeeCalculate(project).Calculate();
            // With 甲 at 50, 乙 is 50+100=150.
            Assert.Equal(150m, others.Children[1].Totalprice);

            TotalFeeEntity totals = new TotalFeeEntity();
            // Row 1 refers to 1.合计, its own total, so it loops on itself.
            Total(totals, "1", "合计").TotalPriceFormula = "1.施工费+1.合计";
            project.TotalFeeTable.FeeEntity = totals;
            Assert.Throws<CircularReferenceException>(() => new TotalFeeCalculate(project).Calculate());
            // No row has code 9.
            totals.Children[0].TotalPriceFormula = "9.合计";
            Assert.Throws<InvalidParameterException>(() => new TotalFeeCalculate(project).Calculate());
        }

        [Fact]
        public void DistributionNetTablesAddUpTheirItems()
        {
            ProjectEntity project = NewProject();
            project.BaseInfo.IsCollectFeeContainsDiff = true;
            // The building total is set directly rather than calculated, and it gives the 5000
            // that the basic survey fee is based on.
            project.BuildQuantityTable.TotalPrice = 5000;
            MaterialEntity steel = Add<MaterialEntity>(project.BuildQuantityTable, QuantityType.MATERIAL, "GC01", "2");
            steel.LongDistanceType = "普通型钢及钢板";
            steel.LongDistance = 75;
            steel.Weight = 500;
            MaterialEntity copper = Add<MaterialEntity>(project.BuildQuantityTable, QuantityType.MATERIAL, "TX01", "1");
            copper.LongDistanceType = "有色金属";
            copper.LongDistance = 30;
            copper.Weight = 1000;

            SporadicItemEntity sporadic = new SporadicItemEntity { Amount = 2 };
            // 10.004 at amount 3 yields 32.70, which is 10.00*3*1.09; the unit price is therefore
            // taken to two decimals before multiplying.
            sporadic.AddChild(new SporadicItemEntity { UnitPrice = 10.004m, Amount = 3 });
            sporadic.AddChild(new SporadicItemEntity { UnitPrice = 5, Amount = 1 });
            project.SporadicItemTable = new FeeTableTemplate<SporadicItemEntity> { FeeEntity = new SporadicItemEntity() };
            project.SporadicItemTable.FeeEntity.AddChild(sporadic);

            SpecialFeeEntity special = new SpecialFeeEntity();
            special.AddChild(new SpecialFeeEntity { UnitPrice = 12.5m, Amount = 4 });
            special.AddChild(new SpecialFeeEntity { UnitPrice = 3, Amount = 2 });
            project.SpecialFeeTable = new FeeTableTemplate<SpecialFeeEntity> { FeeEntity = special };

            SurveyFeeEntity survey = new SurveyFeeEntity { Amount = 1 };
            SurveyFeeEntity basic = new SurveyFeeEntity { Name = "工程勘察费（基本）", Amount = 1, Ratio = 0.02m };
            survey.AddChild(basic);
            survey.AddChild(new SurveyFeeEntity { Name = "钻探", UnitPrice = 100, Amount = 2, Depth = 3, Ratio = 1 });
            project.SurveyFeeTable = new FeeTableTemplate<SurveyFeeEntity> { FeeEntity = survey };

            CollectFeeEntity control = new CollectFeeEntity();
            // The control table's 合计 row is given 1000 directly. The table is registered under KZ
            // as an installation tender table, where 安装[合计] in the tender total reads it.
            Fee(control, "Z", "合计", "", "100").Totalprice = 1000;
            project.CollectFeeTable["KZ"] = new FeeTableTemplate<CollectFeeEntity> { FeeEntity = control, Type = SpecialityType.INSTALL, TenderType = TenderType.TENDER_TYPE };
            OtherFeeEntity tender = new OtherFeeEntity();
            Other(tender, "1", "安装控制价", "安装[合计]", 100);
            Other(tender, "2", "合计", "1*1.1", 100);
            project.TotalFeeTrenderTable.FeeEntity = tender;

            foreach (ICalculate calculator in new ICalculate[] { new SporadicItemCalculate(project), new SpecialFeeCalculate(project),
                new SurveyFeeTableCalculate(project), new LongDistanceFeeCalculate(project), new TenderTotalCalculate(project) })
                calculator.Calculate();

            // Leaves carry the project's 9% tax; the group scales its children's totals by its own amount.
            Assert.Equal(new[] { 32.70m, 5.45m }, sporadic.Children.Select(c => c.TotalPrice));
            // For the group, UnitPrice 35 is 30.00+5 before tax, Tax is 35*9%*2=6.30, and the
            // total is 35*2+6.30=76.30.
            Assert.Equal(new[] { 35m, 6.30m, 76.30m }, new[] { sporadic.UnitPrice, sporadic.Tax, sporadic.TotalPrice });
            // 12.5*4+3*2=56. The root's Amount is never set here but reads 1 after the run, so its
            // unit and total prices match.
            Assert.Equal(new[] { 56m, 56m, 1m }, new[] { special.UnitPrice, special.TotalPrice, special.Amount });
            // The basic survey fee is 2% of the building fee; a depth multiplies, no depth counts as one.
            Assert.Equal(new[] { 5000m, 100m, 700m }, new[] { basic.UnitPrice, basic.TotalPrice, survey.TotalPrice });
            // 81 + (75-50)*0.56 a ton over 50 km, a flat 87 within; weight in kg: 95*0.5*2 + 87*1*1.
            Assert.Equal(182m, project.LongDistanceFee);
            // 安装控制价 reads 1000, and 合计 multiplies row 1 by 1.1 to give 1100, which
            // GetProjectTrenderFee returns.
            Assert.Equal(new[] { 1000m, 1100m }, tender.Children.Select(c => c.Totalprice));
            Assert.Equal(1100m, project.GetProjectTrenderFee());
        }
    }
}
