/*
 * Each test builds a fresh project with two-digit unit and total prices and hangs catalogs, bills,
 * rations, materials and equipment on its tables through the factory. It then checks the sums and
 * prices that CommonEditFunction and RefreshMaterialLibPrice return. The two dialog tests open
 * FormBatchSetPrice and FormCatalogSelect modelessly, find their controls by name, press their
 * buttons and read the result the dialog leaves behind. A temp folder for each instance holds the
 * material library file; Dispose disposes any form that was shown and deletes the folder, so no
 * files or windows are left behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Base.BaseSetting;
using C1.Win.C1FlexGrid;
using Model.ProjectModel;
using Model.ResourceModel;
using UI.Project.CommonForm;
using Xunit;
using static Base.BaseData.DefineEnum;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The shared project forms and edit helpers (UI.Project.CommonForm): a project's materials, equipment and resources summed per
    /// item as the material analysis and the reports list them, the rate-adjust lookup, the price refresh from a
    /// material library through the price dialog, and the catalog dialog. PopMessage is shared, so these run with the
    /// other tests of the program folder.
    /// </summary>
    [Collection("ProgramFolder")]
    public class CommonFormTests : IDisposable
    {
        /// <summary>
        /// The folder name carries a new Guid, so separate instances and runs do not share a
        /// library file.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "CommonFormTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The one form a test has shown, if any, which Dispose disposes.
        /// </summary>
        private Form m_form;

        public CommonFormTests() { Directory.CreateDirectory(m_dir); }

        public void Dispose()
        {
            if (m_form != null) m_form.Dispose();
            // Deletes the folder recursively, taking the library file with it.
            Directory.Delete(m_dir, true);
        }

        private static ProjectEntity NewProject()
        {
            ProjectEntity project = new ProjectEntity(null);
            project.BaseInfo.SoftType = SoftType.PROJECT_EDE;
            project.BaseInfo.ProjectMode = ProjectMode.RATION;
            project.BaseInfo.ProjectPropertyInfo.UnitDigit = 2;
            project.BaseInfo.ProjectPropertyInfo.TotalPriceDigit = 2;
            return project;
        }

        private static T Add<T>(QuantityBaseEntity parent, QuantityType type, string code, decimal amount) where T : QuantityBaseEntity
        {
            // The factory picks the entity class from the type; the cast gives null if T does not
            // match it.
            T qty = QuantityFactory.GetInstance(type, parent.Project) as T;
            // The code doubles as the name, so one argument sets both, which is where the catalog
            // dialog's node names come from.
            qty.Code = qty.Name = code;
            qty.Amount = amount;
            parent.AddChild(qty);
            return qty;
        }

        private static MaterialEntity Material(QuantityBaseEntity parent, string code, decimal amount, decimal price, string spec = "", string remark = "")
        {
            MaterialEntity material = Add<MaterialEntity>(parent, QuantityType.MATERIAL, code, amount);
            material.MatMarketPrice = price;
            material.Specification = spec;
            material.Remark = remark;
            return material;
        }

        private static RationEntity Ration(QuantityBaseEntity parent, decimal amount, params LSMEntity[] lsms)
        {
            // Every ration made here gets the code PX1-1.
            RationEntity ration = Add<RationEntity>(parent, QuantityType.RATION, "PX1-1", amount);
            ration.LaborRate = ration.StuffRate = ration.MachineRate = 1;
            foreach (LSMEntity lsm in lsms)
            {
                // Each resource is linked back to its ration before it joins the ration's list.
                lsm.RationParent = ration;
                ration.LsmList.Add(lsm);
            }
            return ration;
        }

        private static LSMEntity Lsm(LsmType type, string code, decimal amount)
        {
            // The name repeats the code, and every resource costs 10.
            return new LSMEntity { LsmType = type, Code = code, Name = code, Amount = amount, MarketPrice = 10 };
        }

        [Fact]
        public void MaterialsAndEquipmentAreSummedPerItemAndSettlementLockedOnesLeftOutOnRequest()
        {
            ProjectEntity project = NewProject();
            CatalogEntity catalog = Add<CatalogEntity>(project.BuildQuantityTable, QuantityType.CATALOG, "1", 0);
            BillEntity bill = Add<BillEntity>(catalog, QuantityType.BILL, "010101", 1);
            // 15 of CL001 at 100, directly under the bill, with a remark.
            Material(bill, "CL001", 15, 100, remark: "杆塔");
            // Another 5 at 100, inside a ration of amount 1.
            Material(Add<RationEntity>(bill, QuantityType.RATION, "PX1-1", 1), "CL001", 5, 100);
            // 2 at a second price, 120, which puts them in a row of their own.
            Material(bill, "CL001", 2, 120);
            RationEntity locked = Add<RationEntity>(bill, QuantityType.RATION, "PX1-2", 1);
            locked.IsSettlementLock = true;
            // The locked ration's 7 at 100 counts only in the lists that do not exclude locked
            // items.
            Material(locked, "CL001", 7, 100);
            // A mixture ratio is neither material nor equipment, so none of the lists below show
            // it.
            Add<MixtureRatioEntity>(bill, QuantityType.MIXTURERATIO, "PB001", 3);
            // 2 of SB001 in the bill, plus 1 in the locked ration on the next line, both at 300.
            Add<EquipmentEntity>(bill, QuantityType.EQUIPMENT, "SB001", 2).EquMarketPrice = 300;
            Add<EquipmentEntity>(locked, QuantityType.EQUIPMENT, "SB001", 1).EquMarketPrice = 300;

            // Same item and price in one row, the other price apart, the locked ration's material counted too.
            Assert.Equal(new[] { "CL001|100|27|杆塔", "CL001|120|2|" }, CommonEditFunction.GetMaterial(catalog, false).Select(l => l.Code + "|" + l.MatMarketPrice + "|" + l.Amount + "|" + l.Remark));
            // Without the locked 7, the row at 100 is 15 + 5 = 20.
            Assert.Equal(new[] { 20m, 2m }, CommonEditFunction.GetUnlockedMaterial(catalog).Select(l => l.Amount));
            // With true, the 27 at 100 comes as two rows, 15 and 12, ahead of the 2 at 120.
            Assert.Equal(new[] { 15m, 12m, 2m }, CommonEditFunction.GetMaterial(catalog, true).Select(l => l.Amount));
            // Over the whole build table both SB001 entries count: 2 + 1 = 3.
            Assert.Equal(3m, CommonEditFunction.GetEquipment(project.BuildQuantityTable).Single().Amount);
            // The locked ration's 1 is left out, which leaves 2.
            Assert.Equal(2m, CommonEditFunction.GetUnlockedEquipment(catalog, false).Single().Amount);
            // A null parent gives an empty list rather than failing.
            Assert.Empty(CommonEditFunction.GetMaterial(null, false));
        }

        [Fact]
        public void ResourcesOfRationsAreSummedPerCodeAndTheRateAdjustIsTheRowOfTheCatalogsSpecialityAndType()
        {
            ProjectEntity project = NewProject();
            project.BaseInfo.LaborRateModify = project.BaseInfo.StuffRateModify = project.BaseInfo.MachineRateModify = 1;
            project.BaseInfo.VatAjust = new VatAdjustEntity();
            CatalogEntity catalog = Add<CatalogEntity>(project.InstallQuantityTable, QuantityType.CATALOG, "1", 0);
            // A ration of amount 2 with 1 RG001, 3 CL001 and 1 JX001 per unit, so 2, 6 and 2 in
            // all.
            Ration(catalog, 2, Lsm(LsmType.LABOR, "RG001", 1), Lsm(LsmType.STURFF, "CL001", 3), Lsm(LsmType.MACHINE, "JX001", 1));
            // A ration of amount 4 with 0.5 CL001 and 1 CL002 per unit, so 2 and 4 in all.
            Ration(catalog, 4, Lsm(LsmType.STURFF, "CL001", 0.5m), Lsm(LsmType.STURFF, "CL002", 1));
            // A locked ration of amount 1 with 5 of RG001, in the other table.
            Ration(project.BuildQuantityTable, 1, Lsm(LsmType.LABOR, "RG001", 5)).IsSettlementLock = true;

            // 3×2 + 0.5×4 of CL001 in one row.
            Assert.Equal(new[] { "CL001|8", "CL002|4" }, CommonEditFunction.GetStuffMachine(catalog, LsmType.STURFF).Select(l => l.Code + "|" + l.Amount.ToString("0.##")));
            // A locked ration's resources stay in a row of their own.
            Assert.Equal(new[] { "RG001|5", "RG001|2", "CL001|8", "CL002|4", "JX001|2" }, CommonEditFunction.GetAllLsmData(project).Select(l => l.Code + "|" + l.Amount.ToString("0.##")));
            // The same list with the locked row dropped.
            Assert.Equal(new[] { "RG001|2", "CL001|8", "CL002|4", "JX001|2" }, CommonEditFunction.GetUnLockedAllLsmData(project).Select(l => l.Code + "|" + l.Amount.ToString("0.##")));
            // The build table's only ration is locked, so no labour is left.
            Assert.Empty(CommonEditFunction.GetUnlockedStuffMachine(project.BuildQuantityTable, LsmType.LABOR));

            // Two rows for the same speciality, told apart by project type.
            project.RateAdjustType.RateAdjustItemList.Add(new RateAdjustEntity { Speciality = "安装", ProjectType = "架空", StuffRate = 3, MachineRate = 5 });
            project.RateAdjustType.RateAdjustItemList.Add(new RateAdjustEntity { Speciality = "安装", ProjectType = "电缆", StuffRate = 7, MachineRate = 9 });
            // The lookup matches speciality and project type together and returns that row's stuff
            // and machine rates: 7 and 9 for 电缆.
            Assert.Equal(new[] { 7m, 9m }, new[] { CommonEditFunction.GetStuffAjust(project.RateAdjustType, "安装", "电缆"), CommonEditFunction.GetMachineAjust(project.RateAdjustType, "安装", "电缆") });
            // No row for that speciality and type gives 0 rather than an error.
            Assert.Equal(0m, CommonEditFunction.GetStuffAjust(project.RateAdjustType, "建筑", "架空"));
        }

        /// <summary>A material library with a 2023 and a 2024 price: the wire priced in 2023 only, the transformer in both.</summary>
        private string MaterialLib()
        {
            // The library is written as plain XML text under a .binary name, and the dialog loads
            // it as it stands.
            string xml = "<MATERIAL_LIB 名称=\"示例材料库\" 是否自定义=\"False\" 关联库=\"\">"
                + "<MATERIAL_PRICE_TYPE 注释=\"\"><ITEM ID=\"P001\" 名称=\"2023信息价\" 是否启用=\"TRUE\" 备注=\"\" 创建时间=\"\"/>"
                + "<ITEM ID=\"P002\" 名称=\"2024信息价\" 是否启用=\"TRUE\" 备注=\"\" 创建时间=\"\"/></MATERIAL_PRICE_TYPE>"
                + "<MATERIAL_CHAPTER 类别=\"乙供\" 编号=\"01\" 名称=\"导线\" 单位=\"\" 备注=\"\" 信息价目录=\"False\">"
                + "<MATERIAL_ITEM ID=\"M001\" 编号=\"500001\" 名称=\"500001\" 规格=\"JL/G1A-70/10\" 单位=\"\" 是否启用=\"TRUE\">"
                + "<MATERIAL_PRICE_TYPE 注释=\"\"><ITEM ID=\"P002\" 价钱=\"0\" 备注=\"\"/><ITEM ID=\"P001\" 价钱=\"15000\" 备注=\"\"/></MATERIAL_PRICE_TYPE></MATERIAL_ITEM>"
                + "</MATERIAL_CHAPTER>"
                + "<MATERIAL_CHAPTER 类别=\"甲供\" 编号=\"02\" 名称=\"变压器\" 单位=\"\" 备注=\"\" 信息价目录=\"False\">"
                + "<MATERIAL_ITEM ID=\"E001\" 编号=\"AB0001\" 名称=\"AB0001\" 规格=\"\" 单位=\"\" 供应类型=\"甲供设备\" 是否启用=\"TRUE\">"
                + "<MATERIAL_PRICE_TYPE 注释=\"\"><ITEM ID=\"P001\" 价钱=\"80000\" 备注=\"\"/><ITEM ID=\"P002\" 价钱=\"82000\" 备注=\"\"/></MATERIAL_PRICE_TYPE></MATERIAL_ITEM>"
                + "</MATERIAL_CHAPTER></MATERIAL_LIB>";
            // The file sits inside the test's temp folder, so Dispose removes it.
            string path = Path.Combine(m_dir, "材料库.binary");
            File.WriteAllText(path, xml);
            return path;
        }

        /// <summary>
        /// Remembers the form for Dispose and shows it modelessly, so the call returns and the test
        /// can drive the form.
        /// </summary>
        private T Shown<T>(T form) where T : Form
        {
            m_form = form;
            form.Show();
            return form;
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches the whole control tree; Single fails the test unless exactly one control
            // has the name.
            return (T)parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void PricesChosenInThePriceDialogRefreshTheProjectsMaterialsFromTheLibrary()
        {
            ProjectEntity project = NewProject();
            CatalogEntity catalog = Add<CatalogEntity>(project.InstallQuantityTable, QuantityType.CATALOG, "1", 0);
            // Code and spec match the library's wire, so this material takes the library price.
            MaterialEntity wire = Material(catalog, "500001", 2, 1, "JL/G1A-70/10");
            // Same code but a different spec, so it keeps its price of 1.
            MaterialEntity otherSpec = Material(catalog, "500001", 2, 1, "JL/G1A-95/15");
            // Matches the wire but is locked, so it keeps its price of 1.
            MaterialEntity locked = Material(catalog, "500001", 2, 1, "JL/G1A-70/10");
            locked.IsSettlementLock = true;
            // Equipment in the other table, which the refresh still reaches.
            EquipmentEntity transformer = Add<EquipmentEntity>(project.BuildQuantityTable, QuantityType.EQUIPMENT, "AB0001", 1);

            // The project used 2024; the user also ticks 2023, which stays behind it.
            FormBatchSetPrice dialog = Shown(new FormBatchSetPrice("配网定额", MaterialLib(), false));
            // Passes the project's current price, P002; the grid then shows it ticked in row 1,
            // ahead of P001, which comes first in the file.
            dialog.InitPrice(new List<string> { "P002" });
            C1FlexGrid grid = Find<C1FlexGrid>(dialog, "c0FlexGridPrice");
            Assert.Equal(new object[] { "2024信息价", true, "2023信息价", false }, new[] { grid[1, "PriceName"], grid[1, "Select"], grid[2, "PriceName"], grid[2, "Select"] });
            // Ticking row 2 adds P001 after P002, and that order decides which price is tried
            // first.
            grid[2, "Select"] = true;
            Find<Button>(dialog, "buttonOk").PerformClick();
            // The OK button leaves DialogResult.Yes.
            Assert.Equal(DialogResult.Yes, dialog.DialogResult);
            Assert.Equal(new[] { "P002", "P001" }, dialog.PriceIDList);

            // Takes the library the dialog loaded and the ordered price IDs; each material is
            // priced from the first listed price that is non-zero for its code and spec.
            RefreshMaterialLibPrice.RefreshMaterialEquipmentPrice(dialog.MaterialManager, project, dialog.PriceIDList);
            // No 2024 price for the wire: the 2023 one, named in the remark; the transformer takes 2024.
            Assert.Equal(new object[] { 15000m, "2023信息价", 30000m }, new object[] { wire.MatMarketPrice, wire.Remark, wire.TotalMarketPrice });
            Assert.Equal(new[] { 1m, 1m, 82000m }, new[] { otherSpec.MatMarketPrice, locked.MatMarketPrice, transformer.EquMarketPrice });
            // The refresh marks the project as changed.
            Assert.True(project.IsEdit);
            // With P002 alone the wire's price is the stored 0; with P002 and then P001 it falls
            // through to 15000.
            Assert.Equal(new[] { 0m, 15000m }, new[] { RefreshMaterialLibPrice.GetMaterialPrice(dialog.MaterialManager, "500001", new List<string> { "P002" }),
                RefreshMaterialLibPrice.GetMaterialPrice(dialog.MaterialManager, "500001", dialog.PriceIDList) });
        }

        [Fact]
        public void CatalogDialogReturnsTheFullNameOfALastCatalogAndRefusesAParent()
        {
            ProjectEntity project = NewProject();
            // The names form the dotted path that the dialog takes in and returns, starting from
            // the table's name.
            project.InstallQuantityTable.Name = "安装工程";
            CatalogEntity chapter = Add<CatalogEntity>(project.InstallQuantityTable, QuantityType.CATALOG, "架空线路工程", 0);
            Add<CatalogEntity>(chapter, QuantityType.CATALOG, "杆塔工程", 0);
            CatalogEntity wiring = Add<CatalogEntity>(chapter, QuantityType.CATALOG, "架线工程", 0);
            Add<BillEntity>(wiring, QuantityType.BILL, "010101", 1);

            // The dotted path selects the matching node when the dialog opens.
            FormCatalogSelect dialog = Shown(new FormCatalogSelect("安装工程.架空线路工程.杆塔工程", project));
            TreeView tree = Find<TreeView>(dialog, "treeViewCatalog");
            Assert.Equal("杆塔工程", tree.SelectedNode.Text);
            // The chapter has child catalogs, so it is not a last catalog.
            tree.SelectedNode = tree.SelectedNode.Parent;
            Find<Button>(dialog, "buttonOk").PerformClick();
            // A refused choice leaves DialogResult at None, so the dialog stays open.
            Assert.Equal(DialogResult.None, dialog.DialogResult);
            // The warning text appears in PopMessage's shared window.
            Assert.Equal("请选择末级项目划分！", PopMessage.messageForm.ContentBox.Text);

            // Nodes[1] is 架线工程; its only child is a bill, not a catalog, so it counts as a last
            // catalog.
            tree.SelectedNode = tree.SelectedNode.Nodes[1];
            Find<Button>(dialog, "buttonOk").PerformClick();
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            // The result is the full dotted path from the table down.
            Assert.Equal("安装工程.架空线路工程.架线工程", dialog.CatalogName);
        }
    }
}
