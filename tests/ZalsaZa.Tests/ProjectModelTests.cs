/*
 * Tests of the project model that run in memory, apart from two that save a project to a zip and
 * reload it. NewProject makes a project, Add<T> hangs a quantity under a parent, Lsm builds a
 * labour, stuff or machine line, and BuildBill puts these together into the one bill most tests
 * use. One test writes base info and the three quantity tables into a single zip through two
 * managers and reads them back into an empty ProjectEntity. The others compute amounts and fees
 * and check the results: the figures, the zero-combination rule, catalog roll-ups, catalog names,
 * group settings, error reporting and the audit sheets. Each test instance gets its own temp
 * folder, which the constructor creates and Dispose deletes.
 */
using System;
using System.IO;
using System.Linq;
using Base.BaseSetting;
using Model.ProjectModel;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The project model: base info and the quantity tree written into a project zip and read back through the
    /// managers the project manager drives, and the rules a bill's and a catalog's figures rest on. PopMessage and
    /// GlobalVariables are shared, so these run with the other tests of the program folder.
    /// </summary>
    [Collection("ProgramFolder")]
    public class ProjectModelTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID in the name keeps repeated or parallel runs apart, and xUnit builds a new
        /// instance for each test, so every test writes into its own empty folder.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "ProjectModelTests_" + Guid.NewGuid().ToString("N"));

        public ProjectModelTests() { Directory.CreateDirectory(m_dir); }

        /// <summary>
        /// The recursive delete also removes the zips the tests wrote into the folder.
        /// </summary>
        public void Dispose() { Directory.Delete(m_dir, true); }

        /// <summary>
        /// Sets the soft type, mode and digit settings that the round-trip test reads back from the
        /// zip.
        /// </summary>
        private static ProjectEntity NewProject()
        {
            ProjectEntity project = new ProjectEntity(null);
            project.BaseInfo.SoftType = SoftType.PROJECT_EDE;
            project.BaseInfo.ProjectMode = ProjectMode.RATION;
            project.BaseInfo.ProjectPropertyInfo.UnitDigit = 2;
            project.BaseInfo.ProjectPropertyInfo.TotalPriceDigit = 2;
            return project;
        }

        /// <summary>
        /// The factory builds the quantity for the parent's project, and the code also serves as
        /// its name, which GetCatalogName and the read-back assertions rely on. If the factory's
        /// type does not match T, the `as` cast yields null and the next assignment throws.
        /// </summary>
        private static T Add<T>(QuantityBaseEntity parent, QuantityType type, string code, string formula) where T : QuantityBaseEntity
        {
            T qty = QuantityFactory.GetInstance(type, parent.Project) as T;
            qty.Code = code;
            qty.Name = code;
            qty.Formula = formula;
            parent.AddChild(qty);
            return qty;
        }

        private static LSMEntity Lsm(LsmType type, decimal amount, decimal price)
        {
            // Code and Name take the enum's name, and the round-trip test rebuilds "LABOR|2|50"
            // from LsmType, Amount and MarketPrice.
            return new LSMEntity { LsmType = type, Code = type.ToString(), Name = type.ToString(), Unit = "工日", Amount = amount, MarketPrice = price, IsCalculated = true };
        }

        /// <summary>A last catalog holding a bill of 10 with a ration (清单数量*2), a material (清单数量*1.5 at 100) and equipment (2 at 300).</summary>
        private static BillEntity BuildBill(CatalogEntity catalog)
        {
            // The bill's formula is the constant 10, and the children's formulas refer to 清单数量. So
            // after CalcAmount the ration is 10*2=20, the material 10*1.5=15 and the equipment
            // stays at 2.
            BillEntity bill = Add<BillEntity>(catalog, QuantityType.BILL, "010101", "10");
            RationEntity ration = Add<RationEntity>(bill, QuantityType.RATION, "PX1-1", "清单数量*2");
            // With all three rates at 1, each per-unit fee is amount times market price: labour
            // 2*50=100, stuff 3*10=30 before the project's adjustment, machine 1*20=20.
            ration.LaborRate = ration.StuffRate = ration.MachineRate = 1;
            ration.LsmList.Add(Lsm(LsmType.LABOR, 2, 50));
            ration.LsmList.Add(Lsm(LsmType.STURFF, 3, 10));
            ration.LsmList.Add(Lsm(LsmType.MACHINE, 1, 20));
            MaterialEntity material = Add<MaterialEntity>(bill, QuantityType.MATERIAL, "CL001", "清单数量*1.5");
            material.MatMarketPrice = 100;
            // With this provider the material's fee also counts in MaterialFeeA: both are 1500 in
            // the fee test.
            material.Provider = "甲供";
            EquipmentEntity equipment = Add<EquipmentEntity>(bill, QuantityType.EQUIPMENT, "SB001", "2");
            equipment.EquMarketPrice = 300;
            return bill;
        }

        [Fact]
        public void BaseInfoAndQuantityTreeWrittenIntoTheProjectZipReadBackEqual()
        {
            ProjectEntity project = NewProject();
            PropertyInfoEntity info = project.BaseInfo.ProjectPropertyInfo;
            info.ProjectName = "10kV线路改造";
            info.ProjectCode = "GC-001";
            info.AreaType = AreaType.THREE;
            info.IsIgnoreWhenParentZero = true;
            project.BaseInfo.TaxRate = 9;
            project.BaseInfo.StuffRateModify = 1.1m;
            project.BaseInfo.TerrainFactor.MountainRate = 20;
            project.TransportTypeList.Add(new TransportTypeEntity { Name = "架空" });
            TechEcnomicIndexEntity index = new TechEcnomicIndexEntity { TechEcnomicIndexName = "配电站" };
            index.TechDictionary["容量"] = "630";
            project.TechEcnomicIndexs.Add(index.TechEcnomicIndexName, index);
            project.BuildQuantityTable.Name = "建筑工程";
            CatalogEntity chapter = Add<CatalogEntity>(project.BuildQuantityTable, QuantityType.CATALOG, "1", "");
            BillEntity bill = BuildBill(chapter);
            // Amounts are calculated before saving, so the zip stores 10, 20 and 15, and the
            // reloaded bill, ration and material must show them.
            bill.CalcAmount();
            bill.Custom = true;   // a custom bill the user added, not one the earthwork statistics made
            // The fee is added after CalcAmount; only its SingleFee of 88 is checked after
            // reloading.
            SingleFeeEntity fee = Add<SingleFeeEntity>(bill, QuantityType.SINGLEFEE, "FY01", "1");
            fee.SingleFee = 88;

            // As ProjectEntityManager saves a distribution project: base info, then the three quantity tables.
            string zip = Path.Combine(m_dir, "工程.ctpdbprj");
            // Base info goes into the zip first, and the quantity manager then writes its entry
            // into the same file. A zip without the base info entry does not open for
            // BaseInfoEntityManager, as the last-but-one test shows.
            Assert.True(new BaseInfoEntityManager(project).Save(zip, true));
            // The saver's root catalog gets the three tables in this order. After reloading, the
            // root has three children and the first is named 建筑工程, so order and count survive even
            // for the empty install and backout tables.
            QuantityEntityManager saver = new QuantityEntityManager(project);
            saver.RootCatalogEntity.AddChild(project.BuildQuantityTable, -1);
            saver.RootCatalogEntity.AddChild(project.InstallQuantityTable, -1);
            saver.RootCatalogEntity.AddChild(project.BackoutQuantityTable, -1);
            Assert.True(saver.Save(zip, true));

            // A project with nothing set, so every value asserted below must come from the zip.
            ProjectEntity loaded = new ProjectEntity(null);
            Assert.True(new BaseInfoEntityManager(loaded).Open(zip, true));
            QuantityEntityManager reader = new QuantityEntityManager(loaded);
            Assert.True(reader.Open(zip, true));

            BaseInfoEntity baseInfo = loaded.BaseInfo;
            Assert.Equal(SoftType.PROJECT_EDE, baseInfo.SoftType);
            Assert.Equal(ProjectMode.RATION, baseInfo.ProjectMode);
            // Object arrays compare element by element with Equals, so the boxed ints 2 must come
            // back as ints, not as decimals.
            Assert.Equal(new object[] { "10kV线路改造", "GC-001", AreaType.THREE, true, 2, 2 },
                new object[] { baseInfo.ProjectPropertyInfo.ProjectName, baseInfo.ProjectPropertyInfo.ProjectCode, baseInfo.ProjectPropertyInfo.AreaType,
                    baseInfo.ProjectPropertyInfo.IsIgnoreWhenParentZero, baseInfo.ProjectPropertyInfo.UnitDigit, baseInfo.ProjectPropertyInfo.TotalPriceDigit });
            Assert.Equal(new[] { 9m, 1.1m, 20m }, new[] { baseInfo.TaxRate, baseInfo.StuffRateModify, baseInfo.TerrainFactor.MountainRate });
            Assert.Equal("架空", loaded.TransportTypeList.Single().Name);
            Assert.Equal("630", loaded.TechEcnomicIndexs["配电站"].TechDictionary["容量"]);

            Assert.Equal(3, reader.RootCatalogEntity.Children.Count);
            CatalogEntity build = reader.RootCatalogEntity.Children[0] as CatalogEntity;
            Assert.Equal("建筑工程", build.Name);
            // Single throws unless the chapter reads back with exactly one child and that child
            // has exactly one child.
            BillEntity readBill = build.Children.Single().Children.Single() as BillEntity;
            Assert.Equal(new object[] { "010101", "10", 10m }, new object[] { readBill.Code, readBill.Formula, readBill.Amount });
            Assert.Equal(new[] { true, false }, new[] { readBill.Custom, readBill.IsAuto });
            // TypeID names joined in child order: the four children come back in the order they
            // were added.
            Assert.Equal("RATION MATERIAL EQUIPMENT SINGLEFEE", string.Join(" ", readBill.Children.Select(c => c.TypeID)));
            RationEntity ration = readBill.Children[0] as RationEntity;
            Assert.Equal(20m, ration.Amount);
            Assert.Equal(new[] { "LABOR|2|50", "STURFF|3|10", "MACHINE|1|20" }, ration.LsmList.Select(l => l.LsmType + "|" + l.Amount + "|" + l.MarketPrice));
            MaterialEntity material = readBill.Children[1] as MaterialEntity;
            Assert.Equal(new object[] { 15m, 100m, "甲供" }, new object[] { material.Amount, material.MatMarketPrice, material.Provider });
            Assert.Equal(300m, (readBill.Children[2] as EquipmentEntity).EquMarketPrice);
            Assert.Equal(88m, (readBill.Children[3] as SingleFeeEntity).SingleFee);
        }

        [Fact]
        public void BillAmountsAndFeesComeFromItsRationsAndMaterials()
        {
            ProjectEntity project = NewProject();
            // This adjustment multiplies only the stuff fee: 3*10*1.1=33, while labour and machine
            // stay at 100 and 20.
            project.BaseInfo.StuffRateModify = 1.1m;
            CatalogEntity catalog = Add<CatalogEntity>(project.BuildQuantityTable, QuantityType.CATALOG, "1", "");
            catalog.SpecialityType = SpecialityType.BUILD;
            BillEntity bill = BuildBill(catalog);

            // CalcAmount returns true when every formula evaluates. The bill gives 10, and the
            // children give 20, 15 and 2.
            Assert.True(bill.CalcAmount());
            Assert.Equal(new[] { 10m, 20m, 15m, 2m }, new[] { bill.Amount }.Concat(bill.Children.Select(c => c.Amount)));

            bill.Calculate(project);
            RationEntity ration = bill.Children[0] as RationEntity;
            // Labour 2*50, stuff 3*10 raised by the project's material adjustment 1.1, machine 1*20.
            Assert.Equal(new[] { 100m, 33m, 20m }, new[] { ration.LaborFee, ration.StuffFee, ration.MachineFee });
            // Bill fees are ration fees times the ration amount of 20: 100*20=2000, 33*20=660,
            // 20*20=400. RationBaseFee is their sum, 3060.
            Assert.Equal(new[] { 2000m, 660m, 400m, 3060m }, new[] { bill.LaborFee, bill.StuffFee, bill.MachineFee, bill.RationBaseFee });
            // Material 15*100=1500, all of it 甲供 and so also in MaterialFeeA. Equipment 2*300=600.
            Assert.Equal(new[] { 1500m, 1500m, 600m }, new[] { bill.MaterialFee, bill.MaterialFeeA, bill.EquipmentFee });
            // Total 5160: ration base fee plus material plus equipment.
            Assert.Equal(3060m + 1500m + 600m, bill.TotalMarketPrice);

            // A combination at zero zeroes the bill and everything under it when the project says so.
            project.BaseInfo.ProjectPropertyInfo.IsIgnoreWhenParentZero = true;
            // A combination straight from the factory, with no amount ever set. With the flag on,
            // the next CalcAmount gives 0 to the bill and its three children instead of 10, 20, 15
            // and 2.
            bill.CombinationParent = QuantityFactory.GetInstance(QuantityType.COMBINATION, project);
            bill.CalcAmount();
            Assert.Equal(new[] { 0m, 0m, 0m, 0m }, new[] { bill.Amount }.Concat(bill.Children.Select(c => c.Amount)));
        }

        [Fact]
        public void AGroupOfMaterialAndEquipmentTakesEachSettingOnTheItemsItFits()
        {
            ProjectEntity project = NewProject();
            // The bill goes under the install table here; the group only takes the bill's second
            // and third children.
            BillEntity bill = BuildBill(Add<CatalogEntity>(project.InstallQuantityTable, QuantityType.CATALOG, "1", ""));
            QuantityLst group = new QuantityLst();
            group.AddRange(bill.Children.Skip(1));   // the material and the equipment, picked together

            // One setting on the group reaches each member that has the matching property. The tax
            // type lands as IsTax on the material, and the transport mix rate lands on the
            // equipment.
            group.TaxType = "不计税";
            group.EquipmentTransportMixRate = 1.5m;

            Assert.Equal("不计税", (bill.Children[1] as MaterialEntity).IsTax);
            Assert.Equal(1.5m, (bill.Children[2] as EquipmentEntity).EquipmentTransportMixRate);

            // A material with a market price and no library price (0) is not out of range; one off its library price is.
            MaterialEntityLst materials = new MaterialEntityLst { bill.Children[1] as MaterialEntity };
            Assert.False(materials.IsOutOfRange);
            // The list's library price becomes 90 against a market price of 100, and IsOutOfRange
            // turns true.
            materials.MarketPriceInLib = 90;
            Assert.True(materials.IsOutOfRange);
        }

        [Fact]
        public void AProjectTypeNodeNamesNoCatalogAndAnItemTakesItsCatalogsName()
        {
            ProjectEntity project = NewProject();
            // A TOP node from the factory serves as the root, so the names of the node and its
            // catalog are the only ones on the path.
            QuantityBaseEntity top = QuantityFactory.GetInstance(QuantityType.TOP, project);
            top.Name = "工程";
            CatalogEntity catalog = Add<CatalogEntity>(top, QuantityType.CATALOG, "1", "");
            catalog.Name = "架空线路工程";
            BillEntity bill = Add<BillEntity>(catalog, QuantityType.BILL, "010101", "1");

            // The top node names no catalog, so it returns an empty string.
            Assert.Equal("", top.GetCatalogName());
            // The bill gets the names of its ancestors from the top down, joined by '.', without
            // its own name.
            Assert.Equal("工程.架空线路工程", bill.GetCatalogName());
        }

        [Fact]
        public void AFeeUnderABillWhoseCombinationIsZeroTotalsZero()
        {
            ProjectEntity project = NewProject();
            BillEntity bill = BuildBill(Add<CatalogEntity>(project.BuildQuantityTable, QuantityType.CATALOG, "1", ""));
            SingleFeeEntity fee = Add<SingleFeeEntity>(bill, QuantityType.SINGLEFEE, "FY01", "1");
            fee.SingleFee = 88;
            // The fee's formula "1" gives amount 1, so its total is 1*88=88.
            bill.CalcAmount();
            Assert.Equal(88m, fee.TotalSingleFee);

            project.BaseInfo.ProjectPropertyInfo.IsIgnoreWhenParentZero = true;
            // The same empty combination and flag as in the fee test; the fee's amount and total
            // both drop to 0.
            bill.CombinationParent = QuantityFactory.GetInstance(QuantityType.COMBINATION, project);
            bill.CalcAmount();

            Assert.Equal(new[] { 0m, 0m }, new[] { fee.Amount, fee.TotalSingleFee });
        }

        [Fact]
        public void CatalogTotalsRollUpFromItsChildCatalogs()
        {
            ProjectEntity project = NewProject();
            // Root holds two child catalogs: the first gets a full bill, the second a loose
            // material and fee directly under it.
            CatalogEntity root = Add<CatalogEntity>(project.InstallQuantityTable, QuantityType.CATALOG, "1", "");
            CatalogEntity first = Add<CatalogEntity>(root, QuantityType.CATALOG, "1.1", "");
            CatalogEntity second = Add<CatalogEntity>(root, QuantityType.CATALOG, "1.2", "");
            // Each item's amount is calculated before Calculate, since the roll-up below only uses
            // stored amounts.
            BuildBill(first).CalcAmount();
            MaterialEntity material = Add<MaterialEntity>(second, QuantityType.MATERIAL, "CL002", "4");
            material.MatMarketPrice = 25;
            // Material 4*25=100.
            material.CalcAmount();
            SingleFeeEntity fee = Add<SingleFeeEntity>(second, QuantityType.SINGLEFEE, "FY01", "2");
            fee.SingleFee = 50;
            // Fee 2*50=100.
            fee.CalcAmount();

            // One call on the root fills both child catalogs and the root, as the assertions on
            // all three show.
            root.Calculate(project, true);

            // A catalog whose children are catalogs is not a last catalog.
            Assert.False(root.IsLastCatalog());
            Assert.Equal(100m, second.MaterialFee);
            Assert.Equal(100m, second.TotalSingleFee);
            Assert.Equal(first.LaborFee + second.LaborFee, root.LaborFee);
            Assert.Equal(first.MaterialFee + second.MaterialFee, root.MaterialFee);
            Assert.Equal(first.TotalMarketPrice + second.TotalMarketPrice, root.TotalMarketPrice);
            // The root's fee total is 100: it comes only from the second catalog, since the first
            // holds no fee.
            Assert.Equal(100m, root.TotalSingleFee);
        }

        [Fact]
        public void MissingEntriesAndBadNumbersAreReported()
        {
            // A project zip without the base info or quantity entry does not open.
            string zip = Path.Combine(m_dir, "空.ctpdbprj");
            ProjectEntity project = NewProject();
            // With IsItemBill true, the manager saves a quantity-only zip that has no base info
            // entry.
            Assert.True(new QuantityEntityManager(project) { IsItemBill = true }.Save(zip, true));
            Assert.False(new BaseInfoEntityManager(NewProject()).Open(zip, true));
            // Without IsItemBill, the quantity manager does not find its entry in this zip; with
            // the flag, the same zip opens.
            Assert.False(new QuantityEntityManager(NewProject()).Open(zip, true));
            Assert.True(new QuantityEntityManager(NewProject()) { IsItemBill = true }.Open(zip, true));

            // A formula that needs its combination parent fails and keeps the amount; a bad stored number reads as 0.
            BillEntity bill = Add<BillEntity>(project.BuildQuantityTable, QuantityType.BILL, "010101", "组件量*2");
            // A known amount set before the failing CalcAmount shows that failure leaves the old
            // value in place.
            bill.Amount = 7;
            Assert.False(bill.CalcAmount());
            Assert.Equal(7m, bill.Amount);

            Data.DataAccess.XmlNodeExtend node = new Data.DataAccess.XmlNodeExtend { Name = "QUANTITY_ITEM" };
            // The stored quantity is text that does not parse as a number.
            node.SetAttribute("数量", "1O");
            RationEntity ration = QuantityFactory.GetInstance(QuantityType.RATION, project) as RationEntity;
            // Loading still succeeds: the amount becomes 0 and the shared message box shows the
            // text it rejected, which is why these tests share the program-folder collection.
            Assert.True(ration.LoadXmlStorage(node));
            Assert.Equal(0m, ration.Amount);
            Assert.Equal("数字'1O'不合法！", PopMessage.messageForm.ContentBox.Text);
        }

        [Fact]
        public void AuditAndSettlementSheetsOfARationProjectSurviveSaveAndReopen()
        {
            // A ration project that is not rush repair loads these sheets, so its save must write them.
            ProjectEntity project = NewProject();
            project.TransportTypeList.Add(new TransportTypeEntity { Name = "架空" });   // a file opens with a transport type and an index sheet
            project.TechEcnomicIndexs.Add("配电站", new TechEcnomicIndexEntity { TechEcnomicIndexName = "配电站" });
            // SetValue returns true for a known text-box key, and the reloaded PlanCode shows the
            // value was stored.
            Assert.True(project.ProjectCostAuditInfo.SetValue("textBoxPlanCode", "JH-01"));
            project.MainProjectAmountAuditInfo.MainProjectContentItemList.Add(new MainProjectContentEntity(1, "户内冷缩头", "套"));
            project.ProjectCompletionSettlementEntityInfo.DirectorPerson = "张工";
            string zip = Path.Combine(m_dir, "审核.ctpdbprj");
            Assert.True(new BaseInfoEntityManager(project).Save(zip, true));

            ProjectEntity loaded = new ProjectEntity(null);
            Assert.True(new BaseInfoEntityManager(loaded).Open(zip, true));
            // The reloaded project is not rush repair, so its load path reads the audit and
            // settlement sheets checked below.
            Assert.False(loaded.IsRushRepair());
            Assert.Equal(new[] { "JH-01", "户内冷缩头", "张工" }, new[] { loaded.ProjectCostAuditInfo.PlanCode,
                string.Join(",", loaded.MainProjectAmountAuditInfo.MainProjectContentItemList.Select(c => c.ProjectContent)), loaded.ProjectCompletionSettlementEntityInfo.DirectorPerson });
        }
    }
}
