using System.Collections.Generic;
using Base.BaseData.CymerioException;
using Model.CommonModel;
using Model.FeeTableModel;
using Model.ProjectModel;
using Model.ResourceModel;
using Plugin.TypicalCostPlugin;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The typical-cost calculator every opened project gets (Plugin.TypicalCostPlugin): the typical cost of the combinations tied to a
    /// library module, its split over the fee items, and the fee table of a correction trial. CalculateProject reports
    /// through PopMessage, so these run with the other tests of the program folder.
    /// </summary>
    [Collection("ProgramFolder")]
    public class TypicalCostPluginTests
    {
        private static ProjectEntity NewProject()
        {
            ProjectEntity project = new ProjectEntity(null);
            project.BaseInfo.ProjectMode = ProjectMode.BILL;
            project.BaseInfo.ProjectPropertyInfo.TotalPriceDigit = 2;
            project.BaseInfo.ProjectPropertyInfo.CostTableDigit = 2;
            return project;
        }

        private static CombinationEntity Combination(ProjectEntity project, RelationType relation, string libId, decimal libAmount)
        {
            CombinationEntity combination = QuantityFactory.GetInstance(QuantityType.COMBINATION, project) as CombinationEntity;
            combination.RelationType = relation;
            combination.LibCombinationID = libId;
            combination.LibAmount = libAmount;
            project.CombinationQuantityTable.Children[0].Children.Add(combination);
            return combination;
        }

        private static TypicalTotalFeeEntity Fee(string code, string key, decimal total)
        {
            return new TypicalTotalFeeEntity { Code = code, Key = key, TotalFee = total };
        }

        [Fact]
        public void OpenedProjectPricesItsCombinationsFromTheirLibraryModules()
        {
            ProjectEntity project = NewProject();
            // A standard design of 1000 a set, taken twice.
            ResStandardDesignEntity design = new ResStandardDesignEntity();
            design.TotalFeeEntityList.Add(Fee("", "合计", 1000));
            project.ModuleCommonEntityDictionary["G1"] = design;
            // A 2 km line module built of a plain and a mountain part; the project runs 40% through mountains and
            // its index line is 3 km long: (1000*60% + 1500*40%) / 2 * 3.
            ResModuleEntity line = new ResModuleEntity();
            line.ModuleParameter.LineLength = 2;
            line.Children.Add(new ResSubModuleEntity { ModuleCost = 1000, SubModuleType = TerrainType.PLAIN });
            line.Children.Add(new ResSubModuleEntity { ModuleCost = 1500, SubModuleType = TerrainType.MOUNTAIN });
            project.ModuleCommonEntityDictionary["M1"] = line;
            project.BaseInfo.TerrainFactor.MountainRate = 40;
            project.MaterialIndexType.AddChild(new MaterialIndexTypeEntity { ModuleId = "M1", ConcretePoleLength = 3 });
            CombinationEntity module = Combination(project, RelationType.MODULE, "G1", 2);
            CombinationEntity lineModule = Combination(project, RelationType.COMBINATION, "M1", 1);
            CombinationEntity unrelated = Combination(project, RelationType.NULL, "G1", 1);

            // As ProjectEntityManager.DealProject gives an opened project its calculators.
            project.CalcList.Add(new TypicalCostCalculate(project));
            project.CalculateProject();

            Assert.Equal(new[] { 2000m, 1800m, 0m }, new[] { module.TypicalTotalCost, lineModule.TypicalTotalCost, unrelated.TypicalTotalCost });
        }

        [Fact]
        public void TypicalCostDetailSpreadsTheTotalOverTheItemisedFees()
        {
            ProjectEntity project = NewProject();
            ResStandardDesignEntity design = new ResStandardDesignEntity();
            design.TotalFeeEntityList.Add(Fee("一", "配电站工程", 60));
            design.TotalFeeEntityList.Add(Fee("二", "架空线路工程", 40));
            design.TotalFeeEntityList.Add(Fee("", "合计", 110));
            project.ModuleCommonEntityDictionary["G1"] = design;

            // 60 and 40 grow to 66 and 44 to meet the total of 110, then count twice, as does 合计.
            IDictionary<string, decimal> detail = new TypicalCostCalculate(project).CalculateTypicalCostDetailByLibId("G1", 2);
            Assert.Equal(new[] { 132m, 88m, 0m, 0m, 0m, 220m }, new[] { detail["配电"], detail["架空"], detail["电缆"], detail["通信"], detail["工程单项"], detail["合计"] });

            // Itemised fees out of their places are not taken: nothing matches and no 合计 is written.
            design.TotalFeeEntityList[0].Code = "二";
            design.TotalFeeEntityList[1].Code = "一";
            Assert.False(new TypicalCostCalculate(project).CalculateTypicalCostDetailByLibId("G1", 2).ContainsKey("合计"));
        }

        [Fact]
        public void CorrectionFeeTableEvaluatesItsFormulasAndRejectsACircularOne()
        {
            ProjectEntity project = NewProject();
            CollectFeeEntity table = new CollectFeeEntity();
            CollectFeeEntity a = new CollectFeeEntity { Code = "A", Name = "直接费", Formula = "100+20", Rate = 50 };
            CollectFeeEntity total = new CollectFeeEntity { Code = "B", Name = "合计", Formula = "A*3", Rate = 100 };
            table.AddChild(a);
            table.AddChild(total);
            project.CollectFeeTable["安装"] = new FeeTableTemplate<CollectFeeEntity> { Type = SpecialityType.INSTALL, FeeEntity = table };
            ResStandardDesignBillEntity bill = new ResStandardDesignBillEntity { BelongCatalog = "安装工程项目架空线路工程" };

            // A: 120 at 50% = 60; 合计: 60*3 = 180, the table's total. The project's own table is left untouched.
            Assert.Equal(180m, new TypicalCostCalculate(project).CalculateCorrectionCollectFee(bill).Totalprice);
            Assert.Equal((0m, CalculationStatusEnum.UNSETTLED), (total.Totalprice, total.Status));

            a.Formula = "B";
            Assert.Throws<CircularReferenceException>(() => new TypicalCostCalculate(project).CalculateCorrectionCollectFee(bill));
        }

        [Fact]
        public void CorrectionFeeTableCountsTheMachineCostInTheRationFee()
        {
            ProjectEntity project = NewProject();
            CollectFeeEntity table = new CollectFeeEntity();
            table.AddChild(new CollectFeeEntity { Code = "A", Name = "合计", Formula = "定额费", Rate = 100 });
            project.CollectFeeTable["安装"] = new FeeTableTemplate<CollectFeeEntity> { Type = SpecialityType.INSTALL, FeeEntity = table };
            ResStandardDesignBillEntity bill = new ResStandardDesignBillEntity { BelongCatalog = "安装工程项目架空线路工程" };
            bill.Children.Add(new ResRationQuantityEntity { TotalLaborFee = 100, TotalStuffFee = 20, TotalMachineFee = 30 });

            // 定额费 is labour, material and machine: 100 + 20 + 30.
            Assert.Equal(150m, new TypicalCostCalculate(project).CalculateCorrectionCollectFee(bill).Totalprice);
        }

        [Fact]
        public void ActualCostTakesUntaxedOwnerMaterialAtThePlainPriceAsTheProjectDoes()
        {
            ProjectEntity project = NewProject();
            project.BaseInfo.ProjectMode = ProjectMode.RATION;
            BillEntity bill = QuantityFactory.GetInstance(QuantityType.BILL, project) as BillEntity;
            MaterialEntity material = QuantityFactory.GetInstance(QuantityType.MATERIAL, project) as MaterialEntity;
            material.IsTax = "不计税";
            material.Provider = "甲供";
            material.NoTaxRate = 13;
            material.MatMarketPrice = 113;
            material.UllageRate = 10;
            material.Amount = 1;
            bill.Children.Add(material);
            material.Calculate(project);

            // The plain price 100 and its 10% loss, as CatalogEntity.NoTaxMaterialFee counts them.
            Assert.Equal(110m, new RationModeActualCostCalculate(project).GetPara("不计税主材", bill));
        }
    }
}
