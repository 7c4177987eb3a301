/*
 * Builds small projects in memory and checks the quantity calculators against hand-traced numbers:
 * transport and terrain lines, terrain surcharges by catalog kind and pricing mode, batch
 * earthwork in bill mode, line crossing codes, and the design fee. NewProject, Add and AddRation
 * build the entity tree, with every child attached to its parent before its amount is calculated.
 * Tests that need a rate library write it as a temporary zipped XML file and set it on
 * QuantityEditCommon's static manager. They clear that static and delete the file in a finally
 * block, because the static outlives the test and the collection shares it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Base.BaseSetting;
using Data.DataAccess;
using Business.CalculateQuantity;
using Model.FeeTableModel;
using Model.ProjectModel;
using Model.ResourceModel;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The quantity calculations on a small distribution project built in code: the transport and terrain lines the
    /// quantity editor adds to an overhead-line catalog, the terrain rules per pricing mode, line crossings, and the
    /// design fee run as one of the project's calculators. QuantityEditCommon keeps its rate library in a static.
    /// </summary>
    [Collection("ProgramFolder")]
    public class QuantityCalculateTests
    {
        /// <summary>
        /// The project has no owner, and the soft type and pricing mode come from the caller.
        /// Amounts are kept to 4 digits and totals to 2, and every expected value below is written
        /// within those precisions.
        /// </summary>
        private static ProjectEntity NewProject(ProjectMode mode = ProjectMode.RATION)
        {
            // Null is passed to the constructor, so the project is built entirely in memory.
            ProjectEntity project = new ProjectEntity(null);
            project.BaseInfo.SoftType = SoftType.PROJECT_EDE;
            project.BaseInfo.ProjectMode = mode;
            project.BaseInfo.ProjectPropertyInfo.UnitDigit = 4;
            project.BaseInfo.ProjectPropertyInfo.TotalPriceDigit = 2;
            return project;
        }

        /// <summary>
        /// The factory picks the entity class from the quantity type. If the result is not a T, the
        /// cast yields null and the next line throws. Code and Name both get the code, and the
        /// amount is calculated only after the child is attached to its parent.
        /// </summary>
        private static T Add<T>(QuantityBaseEntity parent, QuantityType type, string code, string formula) where T : QuantityBaseEntity
        {
            T qty = QuantityFactory.GetInstance(type, parent.Project) as T;
            qty.Code = qty.Name = code;
            qty.Formula = formula;
            parent.AddChild(qty);
            qty.CalcAmount();
            return qty;
        }

        /// <summary>A ration that may carry a terrain surcharge: labour 10 at 50 and machine 1 at 100 per unit.</summary>
        private static RationEntity AddRation(QuantityBaseEntity parent, string code, string formula)
        {
            // With formula "2", this ration's labour comes to 2 x 10 x 50 = 1000 and its machine
            // cost to 2 x 1 x 100 = 200. The first test traces its surcharge from those figures.
            RationEntity ration = Add<RationEntity>(parent, QuantityType.RATION, code, formula);
            // IsAdd marks the ration as one the terrain surcharge may apply to.
            ration.IsAdd = true;
            // Rates of 1 leave the labour, material and machine costs unscaled, so the fees are
            // plain amount x consumption x price.
            ration.LaborRate = ration.StuffRate = ration.MachineRate = 1;
            ration.LsmList.Add(new LSMEntity { LsmType = LsmType.LABOR, Code = "R1", Amount = 10, MarketPrice = 50, IsCalculated = true, RationParent = ration });
            ration.LsmList.Add(new LSMEntity { LsmType = LsmType.MACHINE, Code = "J1", Amount = 1, MarketPrice = 100, IsCalculated = true, RationParent = ration });
            // Calculate runs after both resource lines are in the list, so the ration's fees
            // include them.
            ration.Calculate(ration.Project);
            return ration;
        }

        /// <summary>The last catalog 杆塔工程 under 架空线路工程 of the install table.</summary>
        private static CatalogEntity OverheadCatalog(ProjectEntity project)
        {
            // The second catalog is nested under the first and has no children of its own, so it
            // is the last catalog the terrain and transport rules look for.
            CatalogEntity line = Add<CatalogEntity>(project.InstallQuantityTable, QuantityType.CATALOG, "架空线路工程", "");
            return Add<CatalogEntity>(line, QuantityType.CATALOG, "杆塔工程", "");
        }

        [Fact]
        public void CalculatingAMaterialAddsTransportAndTerrainLinesToItsOverheadCatalogOnce()
        {
            ProjectEntity project = NewProject();
            project.BaseInfo.TerrainFactor.MountainRate = 50;   // 50 % mountain at 1.2: surcharge rate 0.6
            TransportTypeEntity overhead = new TransportTypeEntity { Name = "架空" };
            TransportItemExtendEntity items = new TransportItemExtendEntity();
            // The item's name matches the TransportType given to the material below. Its distances
            // are 0.4 for hand carrying and 20 for car transport, and the asserted amounts scale
            // with them.
            items.TransportItemList.Add(new TransportItemEntity { Name = "塔材", ParentName = "塔材", LaborRate = 100, LaborDistance = 0.4m, CarRate = 100, CarDistance = 20 });
            overhead.TransportItemExtendList.Add(items);
            project.TransportTypeList.Add(overhead);

            // The rate library the quantity editor takes transport rations from: labour 1 at 100 each.
            string rations = string.Concat(new[] { "PX1-4", "PX1-30", "PX1-31" }.Select(code => "<RATION_ITEM 定额编号=\"" + code + "\" 定额名称=\"运输\" 单位=\"t\">"
                + "<LABOUR_STUFF_MACHINE 注释=\"\"><ITEM 编号=\"RG001\" 消耗量=\"1\" 是否计价=\"True\"/></LABOUR_STUFF_MACHINE></RATION_ITEM>"));
            // The library has one labour resource, priced 100, and each transport ration consumes
            // 1 of it. Every transport line therefore costs 100 per unit of amount.
            string xml = "<RATION_LIB 名称=\"算量定额\"><LABOUR_STUFF_MACHINE_LIB 名称=\"人材机\"><LABOUR_STUFF_MACHINE_CHAPTER 名称=\"人工\">"
                + "<ITEM 编号=\"RG001\" 名称=\"普通工\" 规格=\"\" 单位=\"工日\" 价格=\"100\" 类别=\"人工\"/></LABOUR_STUFF_MACHINE_CHAPTER></LABOUR_STUFF_MACHINE_LIB>"
                + "<RATION_CATALOG><RATION_CHAPTER 名称=\"运输\">" + rations + "</RATION_CHAPTER></RATION_CATALOG></RATION_LIB>";
            // A new GUID in the file name keeps parallel or repeated runs from sharing a file.
            string path = Path.Combine(Path.GetTempPath(), "Calration_" + Guid.NewGuid().ToString("N") + ".binary");
            // The XML is written as a zipped stream, which is the form RationLibManager.Open reads
            // below.
            ZipUtil.WriteMemoryStream(path, "<ration-lib-file-key>", new MemoryStream(Encoding.UTF8.GetBytes(xml)));

            CatalogEntity catalog = OverheadCatalog(project);
            AddRation(catalog, "PX2-1", "2");
            // The material's formula "10" gives an amount of 10. Weight 50 and a 2 % loss rate
            // make 50 x 10 x 1.02 = 510 kg to carry.
            MaterialEntity steel = Add<MaterialEntity>(catalog, QuantityType.MATERIAL, "CL1", "10");
            steel.Weight = 50;
            steel.UllageRate = 2;
            steel.TransportType = "塔材";

            // The library is set only around the calculation. The finally block restores null even
            // if a calculation throws.
            QuantityEditCommon.CalRationManager = RationLibManager.Open(path);
            try
            {
                QuantityEditCommon.CalculateQuantity(steel);
                QuantityEditCommon.CalculateQuantity(steel);    // a second run replaces the lines
            }
            finally
            {
                QuantityEditCommon.CalRationManager = null;
                File.Delete(path);
            }

            // 50 kg x 10 x 1.02 = 510: carried 0.4 km by hand (PX1-4), by car counted (PX1-30) and over 20 km (PX1-31).
            Assert.Equal(new[] { "PX2-1", "CL1", "PX1-4", "PX1-30", "PX1-31", "" }, catalog.Children.Select(c => c.Code));
            // 510 kg is 0.51 t, so hand carrying is 0.51 x 0.4 = 0.204, car counting is 0.51, and
            // car distance is 0.51 x 20 = 10.2.
            Assert.Equal(new[] { 0.204m, 0.51m, 10.2m }, catalog.Children.Skip(2).Take(3).Select(c => c.Amount));
            // 10.2 t at one labour unit priced 100 gives 1020.
            Assert.Equal(1020m, (catalog.Children[4] as RationEntity).TotalRationFee);
            // The terrain line is appended last and carries the empty code listed in the code
            // assertion above.
            RationEntity terrain = catalog.Children.Last() as RationEntity;
            // Labour 1000 and machine 200 of the surchargeable ration, each at 0.6.
            Assert.Equal(new object[] { "地形增加费", 0.6m, 600m, 120m, 720m, StatisticsType.AREASET },
                new object[] { terrain.Name, terrain.Amount, terrain.TotalLaborFee, terrain.TotalMachineFee, terrain.TotalRationFee, terrain.StatType });
        }

        [Fact]
        public void TransportOfTheMainMaterialTableIsWeightTimesShareTimesDistance()
        {
            ProjectEntity project = NewProject();
            // The overhead-lines sub-project type is set here, and the ration codes checked below
            // are the JX series rather than the PX series of the first test.
            project.BaseInfo.ProjectPropertyInfo.SubProjectType = SubProjectType.OVERHEADLINES;
            TransportTypeEntity overhead = new TransportTypeEntity { Name = "架空" };
            TransportItemExtendEntity items = new TransportItemExtendEntity();
            items.TransportItemList.Add(new TransportItemEntity { Name = "塔材", ParentName = "塔材", LaborRate = 100, LaborDistance = 0.4m, CarRate = 100, CarDistance = 20 });
            overhead.TransportItemExtendList.Add(items);
            project.TransportTypeList.Add(overhead);
            CatalogEntity catalog = OverheadCatalog(project);
            MaterialEntity steel = Add<MaterialEntity>(catalog, QuantityType.MATERIAL, "CL1", "10");
            steel.Weight = 50;
            steel.UllageRate = 2;
            steel.TransportType = "塔材";
            // The material is calculated first so that its amount of 10 is in place when transport
            // is worked out from the catalog.
            steel.Calculate(project);

            // The result maps each transport ration code to its amount, and nothing is added to
            // the catalog.
            IDictionary<string, decimal> result = new ImpTransportCalculate(project).CalculateTransport(catalog);

            // 510 kg: 0.4 km by hand (JX1-18), by truck counted (JX1-189) and over 20 km (JX1-190).
            Assert.Equal(new[] { 0.204m, 0.51m, 10.2m }, new[] { result["JX1-18"], result["JX1-189"], result["JX1-190"] });
        }

        [Fact]
        public void TerrainSurchargeFollowsTheCatalogKindThePricingModeAndTheRate()
        {
            // Ration pricing: a last overhead catalog gets the surcharge, a catalog of another kind none.
            ProjectEntity project = NewProject();
            project.BaseInfo.TerrainFactor.HillRate = 100;      // rate 0.15
            CatalogEntity catalog = OverheadCatalog(project);
            AddRation(catalog, "PX2-1", "1");
            CatalogEntity other = Add<CatalogEntity>(project.InstallQuantityTable, QuantityType.CATALOG, "其他", "");
            AddRation(other, "PX2-2", "1");
            // One calculator serves the whole test, and it reads the project's current terrain
            // factors on each call.
            TerrainRateCalculate calculate = new TerrainRateCalculate(project);
            // Calculate fills TerrainRateRation with one surcharge ration per catalog that
            // qualifies, keyed by that catalog.
            calculate.Calculate();
            // Only the overhead last catalog qualifies; the catalog named 其他 gets no entry.
            Assert.Equal(new[] { catalog }, calculate.TerrainRateRation.Keys);
            Assert.Equal(90m, calculate.TerrainRateRation[catalog].TotalRationFee);   // (500 + 100) x 0.15

            // Below 0.01 there is no surcharge at all; cable catalogs take the cable factor.
            project.BaseInfo.TerrainFactor.HillRate = 3;        // 0.0045
            // A hill share of 3 gives a rate of 0.0045, which is below 0.01, so no surcharge
            // ration is produced and null comes back.
            Assert.Null(calculate.CalculateCatalog(catalog));
            project.BaseInfo.CableTerrainFactor.DesertRate = 10; // 0.06
            // The cable catalog sits in the build table, nested like the overhead one.
            CatalogEntity cable = Add<CatalogEntity>(Add<CatalogEntity>(project.BuildQuantityTable, QuantityType.CATALOG, "电缆线路工程", ""), QuantityType.CATALOG, "电缆敷设", "");
            AddRation(cable, "PX3-1", "1");
            // Labour 500 plus machine 100 at the cable rate of 0.06 gives 36.
            Assert.Equal(36m, calculate.CalculateCatalog(cable).TotalRationFee);

            // Bill pricing: the surcharge is worked out per bill of the last catalog, never for the catalog itself.
            ProjectEntity billProject = NewProject(ProjectMode.BILL);
            billProject.BaseInfo.TerrainFactor.HillRate = 100;
            CatalogEntity billCatalog = OverheadCatalog(billProject);
            // A bill is itself a CatalogEntity, which is why it can hold rations and later serves
            // as a surcharge key.
            BillEntity bill = Add<BillEntity>(billCatalog, QuantityType.BILL, "010101", "1");
            AddRation(bill, "PX2-1", "3");
            TerrainRateCalculate billCalculate = new TerrainRateCalculate(billProject);
            // In bill mode, asking for the last catalog directly yields null.
            Assert.Null(billCalculate.CalculateCatalog(billCatalog));
            billCalculate.Calculate();
            Assert.Equal(new CatalogEntity[] { bill }, billCalculate.TerrainRateRation.Keys);
            // Formula "3" makes labour 1500 and machine 300, and (1500 + 300) x 0.15 = 270.
            Assert.Equal(270m, billCalculate.TerrainRateRation[bill].TotalRationFee);
        }

        [Fact]
        public void BatchEarthworkInBillModeAddsTheBillOfAnEarthworkWithoutABillCode()
        {
            ProjectEntity project = NewProject(ProjectMode.BILL);
            CatalogEntity earth = Add<CatalogEntity>(project.BuildQuantityTable, QuantityType.CATALOG, "土石方工程", "");
            // A grounding trench in ordinary soil, 3 m³ each, twice: 6 m³ under PX2-34; no bill code goes with it.
            EarthWorkEntity trench = new EarthWorkEntity { Name = "接地槽一", Holetype = "接地槽", Formula = "3", Amount = 2 };
            trench.SoilPercentList.Add(new Model.ProjectModel.SoilPercent { Name = "普通土", Percent = 100 });
            // The library holds only PX2-34 and no resources, so the test checks placement and
            // amounts, not prices.
            string xml = "<RATION_LIB 名称=\"算量定额\"><LABOUR_STUFF_MACHINE_LIB 名称=\"人材机\"/><RATION_CATALOG><RATION_CHAPTER 名称=\"土石方\">"
                + "<RATION_ITEM 定额编号=\"PX2-34\" 定额名称=\"接地槽开挖\" 单位=\"m³\"/></RATION_CHAPTER></RATION_CATALOG></RATION_LIB>";
            string path = Path.Combine(Path.GetTempPath(), "Calration_" + Guid.NewGuid().ToString("N") + ".binary");
            ZipUtil.WriteMemoryStream(path, "<ration-lib-file-key>", new MemoryStream(Encoding.UTF8.GetBytes(xml)));

            QuantityEditCommon.CalRationManager = RationLibManager.Open(path);
            // Batch earthwork also needs a resource manager; it is created in bill mode to match
            // the project.
            QuantityEditCommon.ResourceManage = new UI.ResourceManager.UserControlResourceManager(SoftType.PROJECT_EDE, ProjectMode.BILL);
            try
            {
                // The bill list is empty, so the bill checked below is one the call creates
                // itself.
                QuantityEditCommon.BatchStatEarthWork(new List<BillEntity>(), new List<EarthWorkEntity> { trench }, project);
            }
            finally
            {
                QuantityEditCommon.CalRationManager = null;
                QuantityEditCommon.ResourceManage = null;
                File.Delete(path);
            }

            // The new bill lands under the earthwork catalog as its only child.
            BillEntity bill = Assert.IsType<BillEntity>(Assert.Single(earth.Children));
            // The bill's name joins the hole type and the trench name with a space. It takes the
            // trench count of 2 and is flagged as automatic.
            Assert.Equal(new object[] { "接地槽 接地槽一", 2m, true }, new object[] { bill.Name, bill.Amount, bill.IsAuto });
            RationEntity ration = Assert.IsType<RationEntity>(Assert.Single(bill.Children));
            // The ration amount is 3 m³ x 2 trenches = 6.
            Assert.Equal(new object[] { "PX2-34", 6m, StatisticsType.EARTHWORK }, new object[] { ration.Code, ration.Amount, ration.StatType });
        }

        [Fact]
        public void LineCrossingsAddUpUnderTheirSupplementaryCodes()
        {
            // Each crossing kind and its count goes in as a child of one unnamed root.
            AccrossTypeEntity root = new AccrossTypeEntity();
            foreach (var crossing in new[] { ("房屋", 2m), ("经济作物", 1m), ("公路", 3m), ("铁路", 0m), ("河流(导线截面积300mm2以内、河宽150m以上)", 1m), ("其他", 5m) })
            {
                root.Children.Add(new AccrossTypeEntity { AccrossTypeName = crossing.Item1, AccrossNumber = crossing.Item2 });
            }
            IDictionary<string, decimal> codes = LineAccrossCalculate.CalculateAccross(root);
            // The keys are sorted because the dictionary's own order is not relied on. Kinds that
            // add to no code, and counts of 0, leave no key.
            Assert.Equal(new[] { "PX5-39:3", "PX5-40:3", "PX5-47:1" }, codes.OrderBy(p => p.Key).Select(p => p.Key + ":" + p.Value));
            // A null root gives an empty result rather than an exception.
            Assert.Empty(LineAccrossCalculate.CalculateAccross(null));
        }

        [Fact]
        public void DesignFeeRunsAsAProjectCalculatorOnTheFlaggedLeafCatalogs()
        {
            ProjectEntity project = NewProject();
            // Registering the calculator in CalcList is what lets CalculateProject run it with the
            // other project calculators.
            project.CalcList.Add(new DesignFeeCalculate(project));
            // Leaf totals as the fee tables leave them: only the flagged leaf counts, the chapter above it is walked through.
            CatalogEntity catalog = OverheadCatalog(project);
            // Only this catalog is flagged, for both the fee and the ratio.
            catalog.IsInstallCalculateFee = catalog.IsInstallCalculateRatio = true;
            catalog.TotalPrice = 300000;
            // The sibling of 100000 sits under the same chapter but carries no flags, so none of
            // its total appears in the fee figures.
            CatalogEntity unflagged = Add<CatalogEntity>(catalog.Parent, QuantityType.CATALOG, "接地工程", "");
            unflagged.TotalPrice = 100000;
            // The user-defined fee is added to the base fee to give the total the ratio is applied
            // to.
            project.DesignFee.UserDefinedDesignFee = 50000;

            project.CalculateProject();

            DesignFeeEntity fee = project.DesignFee;
            // The base fee is the flagged 300000, and the total is 300000 + 50000 = 350000. The
            // ratio base stays at the flagged 300000.
            Assert.Equal(new[] { 300000m, 350000m, 300000m }, new[] { fee.NoumenoDesignFee, fee.TotalDesignFee, fee.TotalRatioFee });
            // 300000 lies a third of the way from 200000 (8 %) to 500000 (6.5 %): 7.5 % of 350000.
            Assert.Equal(new[] { 7.5m, 26250m }, new[] { fee.DesignRatio, fee.DesignFee });
        }
    }
}
