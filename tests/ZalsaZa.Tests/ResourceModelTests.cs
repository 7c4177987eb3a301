/*
 * Builds small libraries in a fresh temporary folder: a ration library as XML zipped into one
 * entry, and material and bill-guide libraries as plain XML files. Each is opened through its
 * manager, searched by code, checked for the fields derived while loading, edited, saved to a new
 * file and reopened to prove the round trip. Other tests save single entities into XmlNodeExtend
 * nodes and load them back. The error cases read the message shown through PopMessage's shared
 * form.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Base.BaseSetting;
using Data.DataAccess;
using Model.ResourceModel;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The resource libraries: a ration library (one zip entry) and a material library (plain XML), loaded as the
    /// resource panel opens them, searched by code, edited and saved back. PopMessage is shared, so these run with
    /// the other tests of the program folder.
    /// </summary>
    [Collection("ProgramFolder")]
    public class ResourceModelTests : IDisposable
    {
        /// <summary>
        /// The entry the ration library's XML is zipped under. A zip with only another entry opens
        /// with no rations, as LibraryRulesAndErrorPaths shows.
        /// </summary>
        private const string RATION_ENTRY = "<ration-lib-file-key>";
        /// <summary>
        /// xUnit builds a new instance for every test, so each test has its own folder; Dispose
        /// deletes it with its contents.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "ResourceModelTests_" + Guid.NewGuid().ToString("N"));

        public ResourceModelTests() { Directory.CreateDirectory(m_dir); }

        public void Dispose() { Directory.Delete(m_dir, true); }

        /// <summary>
        /// Each optional parameter changes one thing for a case below: the base price, the zip
        /// entry name, or the 是否只读 attribute, written from bool.ToString as "True" or "False".
        /// </summary>
        private string RationLib(string name, string basePrice = "106", string entry = RATION_ENTRY, bool readOnly = false)
        {
            // The second ITEM in the ration's consumption list carries its code with a trailing
            // space ("CL001 "). The asserts below still resolve it to 镀锌铁丝 both after loading and
            // after saving.
            string xml = "<RATION_LIB 名称=\"示例定额库\" 是否只读=\"" + readOnly + "\">"
                + "<LABOUR_STUFF_MACHINE_LIB 名称=\"人材机\">"
                + "<LABOUR_STUFF_MACHINE_CHAPTER 名称=\"人工\"><ITEM 编号=\"RG001\" 名称=\"普通工\" 规格=\"\" 单位=\"工日\" 价格=\"100\" 类别=\"人工\"/></LABOUR_STUFF_MACHINE_CHAPTER>"
                + "<LABOUR_STUFF_MACHINE_CHAPTER 名称=\"材料\"><ITEM 编号=\"CL001\" 名称=\"镀锌铁丝\" 规格=\"\" 单位=\"kg\" 价格=\"6\" 类别=\"材料\"/>"
                + "<ITEM 编号=\"PB001\" 名称=\"砂浆\" 规格=\"M5\" 单位=\"m3\" 价格=\"200\" 类别=\"配合比\"/></LABOUR_STUFF_MACHINE_CHAPTER>"
                + "</LABOUR_STUFF_MACHINE_LIB>"
                + "<RATION_CATALOG><RATION_CHAPTER 名称=\"第一章 杆塔工程\" 章节说明=\"\">"
                + "<RATION_ITEM 定额编号=\"PX1-1\" 定额名称=\"立混凝土杆 杆长10m以内\" 单位=\"根\" 基价=\"" + basePrice + "\" 人工费=\"100\" 材料费=\"6\" 机械费=\"0\" 是否自定义=\"\" 是否地形调增=\"True\">"
                + "<STEP 注释=\"\" 基数=\"10\" 关联定额=\"PX1-2\" 定额倍率=\"1\" 是否可减=\"true\"/>"
                + "<LABOUR_STUFF_MACHINE 注释=\"\"><ITEM 编号=\"RG001\" 消耗量=\"1\" 是否计价=\"True\"/><ITEM 编号=\"CL001 \" 消耗量=\"1\" 是否计价=\"True\"/></LABOUR_STUFF_MACHINE>"
                + "</RATION_ITEM></RATION_CHAPTER></RATION_CATALOG>"
                + "<LABOUR_STUFF_MACHINE_MIX_RATIO 名称=\"配合比\"><LABOUR_STUFF_MACHINE 编号=\"PB001\"><ITEM 编号=\"CL001\" 数量=\"0.5\"/></LABOUR_STUFF_MACHINE></LABOUR_STUFF_MACHINE_MIX_RATIO>"
                + "</RATION_LIB>";
            string path = Path.Combine(m_dir, name);
            // The file has one zip entry with this name, holding the UTF-8 XML.
            ZipUtil.WriteMemoryStream(path, entry, new MemoryStream(Encoding.UTF8.GetBytes(xml)));
            return path;
        }

        [Fact]
        public void RationLibraryLoadedFromItsZipIsSearchedByCodeAndSavedBack()
        {
            RationLibManager lib = RationLibManager.Open(RationLib("定额库.binary"));

            // The lowercase code finds PX1-1, so the code look-up ignores case.
            ResRationEntity ration = lib.GetRationEntity("px1-1");
            Assert.Equal("立混凝土杆 杆长10m以内", ration.Name);
            Assert.Equal(106m, ration.Baseprice);
            // IsAdd comes from 是否地形调增="True", and RalatRation on the next line comes from the
            // STEP's 关联定额.
            Assert.True(ration.IsAdd);
            Assert.Equal("PX1-2", ration.RationStep.RalatRation);
            // RcjList holds each consumed item's name from the library's ITEM list and its 类别 as
            // LabourStuffType, in the order the ration lists them.
            Assert.Equal(new[] { "普通工|人工", "镀锌铁丝|材料" }, ration.RcjList.Select(r => r.Name + "|" + r.LabourStuffType));
            Assert.Equal(LsmType.LABOR, lib.GetLsmEntity("rg001").LsmType);
            Assert.Equal(LsmType.STURFF, lib.GetLsmEntity("CL001").LsmType);
            // The assist materials of PB001 come from the mix-ratio section, with 数量 0.5 as
            // LsmMachineCount.
            Assert.Equal(new[] { "镀锌铁丝|0.5" }, lib.GetLsmAssistMaterialList("PB001").Select(l => l.Name + "|" + l.LsmMachineCount));
            // GetRationList matches on part of the name: 混凝土 finds the single ration.
            Assert.Single(lib.GetRationList("混凝土"));

            ResRationCatalogEntity chapter = lib.RootCatalogEntity.Children[0];
            ResRationEntity added = new ResRationEntity { Code = "PX1-2", Name = "立混凝土杆 杆长12m以内", Unit = "根", Baseprice = 130 };
            // The new ration is added under the first chapter's ration root. It only exists in
            // memory until Save writes it into the new file.
            chapter.RationRoot.AddChild(added);
            string saved = Path.Combine(m_dir, "另存.binary");
            Assert.True(lib.Save(saved));

            RationLibManager reopened = RationLibManager.Open(saved);
            // The reopened copy finds the added ration and its price, and keeps the consumption
            // list and the mix ratio checked before the save.
            Assert.Equal(130m, reopened.GetRationEntity("PX1-2").Baseprice);
            Assert.Equal(new[] { "普通工|人工", "镀锌铁丝|材料" }, reopened.GetRationEntity("PX1-1").RcjList.Select(r => r.Name + "|" + r.LabourStuffType));
            Assert.Equal(new[] { "镀锌铁丝|0.5" }, reopened.GetLsmAssistMaterialList("PB001").Select(l => l.Name + "|" + l.LsmMachineCount));
        }

        private string MaterialLib(string name)
        {
            string xml = "<MATERIAL_LIB 名称=\"示例材料库\" 是否自定义=\"False\" 关联库=\"\">"
                + "<MATERIAL_PRICE_TYPE 注释=\"\"><ITEM ID=\"P001\" 名称=\"2023信息价\" 是否启用=\"TRUE\" 备注=\"\" 创建时间=\"\"/>"
                + "<ITEM ID=\"P002\" 名称=\"2024信息价\" 是否启用=\"TRUE\" 备注=\"\" 创建时间=\"\"/></MATERIAL_PRICE_TYPE>"
                + "<MATERIAL_CHAPTER 类别=\"乙供\" 编号=\"01\" 名称=\"导线\" 单位=\"\" 备注=\"\" 信息价目录=\"False\">"
                + "<MATERIAL_ITEM ID=\"M001\" 编号=\"500001\" 名称=\"钢芯铝绞线\" 规格=\"JL/G1A-70/10\" 单位=\"t\" 单重=\"1000\" 损耗率=\"0\" 供应类型=\"\" 是否启用=\"TRUE\" 是否计税=\"TRUE\" 材料包装系数=\"1\">"
                + "<MATERIAL_PRICE_TYPE 注释=\"\"><ITEM ID=\"P002\" 价钱=\"0\" 备注=\"\"/><ITEM ID=\"P001\" 价钱=\"15000\" 备注=\"\"/></MATERIAL_PRICE_TYPE></MATERIAL_ITEM>"
                + "</MATERIAL_CHAPTER>"
                + "<MATERIAL_CHAPTER 类别=\"甲供\" 编号=\"02\" 名称=\"变压器\" 单位=\"\" 备注=\"\" 信息价目录=\"False\">"
                + "<MATERIAL_ITEM ID=\"E001\" 编号=\"ab0001\" 名称=\"配电变压器\" 规格=\"400kVA\" 单位=\"台\" 供应类型=\"甲供设备\" 是否启用=\"TRUE\" 是否计税=\"true\">"
                + "<MATERIAL_PRICE_TYPE 注释=\"\"><ITEM ID=\"P001\" 价钱=\"80000\" 备注=\"\"/><ITEM ID=\"P9\" 价钱=\"1\" 备注=\"\"/></MATERIAL_PRICE_TYPE></MATERIAL_ITEM>"
                + "</MATERIAL_CHAPTER></MATERIAL_LIB>";
            string path = Path.Combine(m_dir, name);
            // Written as plain text with no zip; MaterialLibManager.Open reads it that way.
            File.WriteAllText(path, xml);
            return path;
        }

        [Fact]
        public void MaterialLibraryLoadedFromItsFileIsSearchedByCodeAndSavedBack()
        {
            MaterialLibManager lib = MaterialLibManager.Open(MaterialLib("材料库.binary"));

            ResMaterialEntity wire = lib.GetMaterialListByCode("500001").Single();
            // The cost type is the chapter's 类别 followed by 材料 (乙供 becomes 乙供材料), and the item's
            // type is MATERIAL.
            Assert.Equal("钢芯铝绞线|JL/G1A-70/10|乙供材料|" + QuantityType.MATERIAL, wire.MaterialName + "|" + wire.ItemSpec + "|" + wire.CostType + "|" + wire.MaterialType);
            Assert.True(wire.IsCaculateTax);
            // The code ab0001 is found as AB0001, so this look-up also ignores case.
            ResMaterialEntity transformer = lib.GetMaterialListByCode("AB0001").Single();
            // This item, with supply type 甲供设备, is loaded as EQUIPMENT and reads IsCaculateTax
            // false.
            Assert.Equal(QuantityType.EQUIPMENT, transformer.MaterialType);
            Assert.False(transformer.IsCaculateTax);
            // The item lists P001 and P9, but only P001 is one of the library's price types, and
            // only P001 is kept.
            Assert.Equal(new[] { "P001" }, transformer.MaterialPriceList.Select(p => p.PriceID));

            // GetCataLogType("乙供") gives the catalog of the 乙供 chapters, and Children[0] is its
            // first chapter, 导线.
            ResMaterialCatalogEntity chapter = lib.GetCataLogType("乙供").Children[0];
            ResMaterialEntity added = new ResMaterialEntity { MaterialCode = "500002", MaterialName = "钢绞线", Unit = "t", SinglePrice = 9000 };
            chapter.MaterialEntityParent.AddChild(added);
            // Besides adding it to the chapter's tree, the new material is registered with the
            // manager through AddDictionaryMaterial.
            lib.AddDictionaryMaterial(added);
            string saved = Path.Combine(m_dir, "另存.binary");
            Assert.True(lib.Save(saved));

            MaterialLibManager reopened = MaterialLibManager.Open(saved);
            // After reopening, the added material has taken its cost type from the chapter it was
            // added to.
            Assert.Equal("钢绞线|乙供材料", reopened.FindMaterialList("500002").Select(m => m.MaterialName + "|" + m.CostType).Single());
            // The P001 price of 500001 is 15000 and survives the save; the P002 entry of 0 is not
            // asked for here.
            Assert.Equal(15000m, reopened.FindMaterialList("500001").Single().GetMaterialPricebyID("P001"));
            // Both price types of the library are read back by name, in file order.
            Assert.Equal(new[] { "2023信息价", "2024信息价" }, reopened.MaterialPriceDictionary.Values);
        }

        [Fact]
        public void BillGuideLibrarySavedBackKeepsItsBillsAsItems()
        {
            string path = Path.Combine(m_dir, "清单指引库.binary");
            File.WriteAllText(path, "<BILL_GUIDE_LIB 名称=\"示例清单指引库\" 关联定额路径=\"配网\\示例定额库\"><BILL_GUIDE_CHAPTER 名称=\"架空线路工程\" 编号=\"01\" 章节说明=\"\">"
                + "<BILL_GUIDE_ITEM 名称=\"杆塔组立\" 编号=\"030101001\" 单位=\"基\"><BILL_WORK_CONTENT><WORK_CONTENT 名称=\"立杆\"><RATION_ITEM 编号=\"PX1-1\" 名称=\"立混凝土杆\"/></WORK_CONTENT></BILL_WORK_CONTENT>"
                + "<BILL_GUIDE_CHARACTER><CHARACTER_ITEM 特征项=\"杆长\" 特征值=\"10m\"/></BILL_GUIDE_CHARACTER><BILL_GUIDE_RULE>按设计图示数量计算</BILL_GUIDE_RULE></BILL_GUIDE_ITEM>"
                + "</BILL_GUIDE_CHAPTER></BILL_GUIDE_LIB>");
            // The bill-guide library is opened from plain XML and saved to a second file at once,
            // with no edits.
            BillLibManager lib = BillLibManager.Open(path);
            Assert.True(lib.Save(Path.Combine(m_dir, "另存.binary")));

            BillLibManager reopened = BillLibManager.Open(Path.Combine(m_dir, "另存.binary"));
            ResBillEntity bill = reopened.FindBillByCode("030101001");
            // One string joins the name, unit, rule, first work content with its first ration
            // code, and first characteristic as name=value. A single Equal then checks every field
            // kept by the save.
            Assert.Equal("杆塔组立|基|按设计图示数量计算|立杆:PX1-1|杆长=10m", bill.Name + "|" + bill.Unit + "|" + bill.BillGuideRule + "|" + bill.BillWorkContentList[0].Name + ":"
                + bill.BillWorkContentList[0].BillRationList[0].Code + "|" + bill.BillCharacterItemList[0].CharacterName + "=" + bill.BillCharacterItemList[0].CharacterValue);
            // A name search returns a catalog tree; 杆塔 gives a single match.
            Assert.Single(reopened.SearchBillByName("杆塔").Children);
        }

        [Fact]
        public void LeafChapterSavedBeforeItsItemsAreReadKeepsThem()
        {
            string path = Path.Combine(m_dir, "章节.xml");
            File.WriteAllText(path, "<RATION_CATALOG><RATION_CHAPTER 名称=\"第一章 杆塔工程\" 章节说明=\"\">"
                + "<RATION_ITEM 定额编号=\"PX1-1\" 定额名称=\"立混凝土杆 杆长10m以内\" 单位=\"根\" 基价=\"106\"/></RATION_CHAPTER></RATION_CATALOG>");
            XmlDocumentExtend doc = new XmlDocumentExtend();
            Assert.True(doc.Load(path, false));
            ResRationCatalogEntity chapter = new ResRationCatalogEntity();
            // The chapter is loaded from the root's first child, the RATION_CHAPTER with one
            // RATION_ITEM.
            Assert.True(chapter.LoadXmlStorage(doc.GetRootNode().GetChildren()[0]));

            // Saved before anything read its items: they are written, and the chapter still holds them.
            XmlNodeExtend saved = new XmlNodeExtend { Name = "RATION_CHAPTER" };
            // The chapter is saved right after loading, before anything has asked it for its
            // rations.
            Assert.True(chapter.SaveXmlStorage(saved));
            // The saved node still gets the RATION_ITEM, and on the next line the chapter itself
            // still holds PX1-1.
            Assert.Equal(new[] { "PX1-1" }, saved.GetChildrenByName("RATION_ITEM").Select(n => n.GetAttribute("定额编号")));
            Assert.Equal(new[] { "PX1-1" }, chapter.RationRoot.Children.Select(r => r.Code));
        }

        [Fact]
        public void ItemsSavedAndMergedKeepTheirData()
        {
            // A mixture item divided by its unit keeps the flag through a save and a load.
            XmlNodeExtend mixNode = new XmlNodeExtend();
            // DevUnit is saved as set on the new entity and read back by a second entity from the
            // same node.
            Assert.True(new ResMixtureQuantityEntity { Code = "PB001", Unit = "m3", DevUnit = true }.SaveXmlStorage(mixNode));
            ResMixtureQuantityEntity mixture = new ResMixtureQuantityEntity();
            Assert.True(mixture.LoadXmlStorage(mixNode));
            Assert.True(mixture.DevUnit);

            // A matched material with no price list takes the incoming price.
            MaterialLibManager lib = MaterialLibManager.Open(MaterialLib("合并.binary"));
            ResMaterialEntity wire = lib.GetMaterialListByCode("500001").Single();
            // The loaded material's price list is cleared, which puts it in the no-price-list case
            // that the merge below handles.
            wire.MaterialPriceList = null;
            // The merge matches the incoming material to 500001 in the first 乙供 chapter and writes
            // its 16000 under price type P002.
            lib.GetCataLogType("乙供").Children[0].UpdateMaterialInfo(new System.Collections.Generic.List<ResMaterialEntity> {
                new ResMaterialEntity { MaterialCode = "500001", MaterialName = "钢芯铝绞线", ItemSpec = "JL/G1A-70/10", Unit = "t", SinglePrice = 16000 } }, "P002");
            // The matched material now reports 16000 for P002.
            Assert.Equal(16000m, wire.GetMaterialPricebyID("P002"));
        }

        [Fact]
        public void LibraryRulesAndErrorPaths()
        {
            // A ration library whose zip lacks the library entry opens empty.
            Assert.Null(RationLibManager.Open(RationLib("缺条目.binary", entry: "其他.binary")).GetRationEntity("PX1-1"));

            // A bad number in the library is reported and read as 0.
            string bad = Path.Combine(m_dir, "坏数字.binary");
            // 价格 is written as "1OO", with the letter O, so the number cannot be read.
            ZipUtil.WriteMemoryStream(bad, RATION_ENTRY, new MemoryStream(Encoding.UTF8.GetBytes(
                "<RATION_LIB><LABOUR_STUFF_MACHINE_LIB><LABOUR_STUFF_MACHINE_CHAPTER 名称=\"人工\"><ITEM 编号=\"RG001\" 价格=\"1OO\" 类别=\"人工\"/></LABOUR_STUFF_MACHINE_CHAPTER></LABOUR_STUFF_MACHINE_LIB><RATION_CATALOG/></RATION_LIB>")));
            // The unreadable price loads as 0.
            Assert.Equal(0m, RationLibManager.Open(bad).GetLsmEntity("RG001").Singleprice);
            // The text shown in PopMessage's shared form names the bad value. This is why the
            // class runs in the ProgramFolder collection.
            Assert.Equal("数字'1OO'不合法！", PopMessage.messageForm.ContentBox.Text);

            // A material priced 0 under the selected price list falls back to the earlier enabled list.
            ResMaterialEntity wire = MaterialLibManager.Open(MaterialLib("价格.binary")).FindMaterialList("500001").Single();
            bool passed = false;
            // SinglePrice reads 0 here, but GetSinglePrice gives 15000 from the enabled list P001
            // and sets passed.
            Assert.Equal(0m, wire.SinglePrice);
            Assert.Equal(15000m, wire.GetSinglePrice(ref passed));
            Assert.True(passed);
        }

        [Fact]
        public void SavedLibrariesAndBillsKeepWhatWasSet()
        {
            // A read-only ration library is still read-only once saved and reopened.
            string saved = Path.Combine(m_dir, "只读另存.binary");
            // The read-only flag is written into the library XML before zipping, and must still be
            // there after Save.
            Assert.True(RationLibManager.Open(RationLib("只读.binary", readOnly: true)).Save(saved));
            Assert.True(RationLibManager.Open(saved).IsFileReadOnly());

            // A new bill with an unticked item counts as modified, and keeps the item through two saves.
            ResStandardDesignBillEntity bill = new ResStandardDesignBillEntity { Code = "030101001" };
            // The item is added at index -1, and then unticked.
            bill.AddChild(new ResMaterialQuantityEntity { Code = "500001" }, -1);
            bill.Children[0].IsChoice = false;
            // A newly built bill with an unticked item already reports IsModify.
            Assert.True(bill.IsModify);
            XmlNodeExtend first = new XmlNodeExtend(), second = new XmlNodeExtend();
            // The bill is saved twice in a row to two nodes, and the second save must still write
            // the unticked item.
            Assert.True(bill.SaveXmlStorage(first) && bill.SaveXmlStorage(second));
            Assert.Equal(new[] { "500001" }, second.GetChildrenByName("METERIAL_ITEM").Select(n => n.GetAttribute("编号")));

            // A loaded bill whose item is edited keeps the edit through two saves.
            ResStandardDesignBillEntity loaded = new ResStandardDesignBillEntity();
            // The bill is loaded from the first saved node, which holds item 500001.
            Assert.True(loaded.LoadXmlStorage(first));
            loaded.Children[0].Code = "500002";
            first = new XmlNodeExtend();
            second = new XmlNodeExtend();
            // After the item's code is edited, both saves write the new code 500002, and the
            // second save checks the item was kept.
            Assert.True(loaded.SaveXmlStorage(first) && loaded.SaveXmlStorage(second));
            Assert.Equal(new[] { "500002" }, second.GetChildrenByName("METERIAL_ITEM").Select(n => n.GetAttribute("编号")));
        }
    }
}
