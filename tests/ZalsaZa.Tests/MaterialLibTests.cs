/*
 * Exercises the equipment/material library screens on a fresh copy of the shipped sample library
 * in a per-test temporary folder. Each screen is docked into a shown form kept in m_form, which
 * Dispose closes before the folder is deleted. Grid edits go through Type, and the message shown
 * after each action is read through Popped. Three screens are covered: editing and saving in the
 * library window, picking with price-list switching in the resource panel, and the input checks of
 * the 增加费 dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using Model.ResourceModel;
using UI.Resource.MaterialLib;
using Xunit;
using static ZalsaZa.Tests.UiDriver;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The equipment/material library screen (UI.Resource.MaterialLib) on the library shipped in ZalsaZa/app/资源库/设备材料库: edited
    /// as the resource-library window opens it, picked from as the resource panel opens it, and the 增加费 dialog.
    /// </summary>
    [Collection("ProgramFolder")]
    public class MaterialLibTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "MaterialLibTests_" + Guid.NewGuid().ToString("N"));
        private Form m_form;

        public MaterialLibTests() { Directory.CreateDirectory(m_dir); }

        public void Dispose()
        {
            // m_form stays null when a test showed nothing; it is disposed before its folder is
            // removed.
            if (m_form != null) m_form.Dispose();
            Directory.Delete(m_dir, true);
        }

        private string Shipped()
        {
            string target = Path.Combine(m_dir, "示例材料库.binary");
            // Each call copies the shipped library again, so edits made by a test never reach the
            // shipped file.
            File.Copy(UiDriver.Shipped("资源库", "设备材料库", "示例材料库.binary"), target, true);
            return target;
        }

        private T Shown<T>(T control) where T : Control
        {
            m_form = new BaseC1From { Size = new System.Drawing.Size(1100, 700) };
            control.Dock = DockStyle.Fill;
            m_form.Controls.Add(control);
            m_form.Show();
            return control;
        }

        private static void Type(C1FlexGrid grid, int row, int col, string text)
        {
            // Selects the cell and raises a key press with the first character so the grid opens
            // its editor. It then sets the full text and moves the selection one column left to
            // commit the edit. text must not be empty, and col - 1 must be a real column.
            grid.Select(row, col);
            Raise(grid, "OnKeyPress", new KeyPressEventArgs(text[0]));
            grid.Editor.Text = text;
            grid.Select(row, col - 1);
        }

        private static int RowOf(C1FlexGrid grid, string text, int col = 1)
        {
            // Starts after the fixed header rows and returns the first match. It throws when
            // nothing matches, so a missing item fails the test at the lookup.
            for (int i = grid.Rows.Fixed; i < grid.Rows.Count; i++)
                if (Convert.ToString(grid[i, col]) == text) return i;
            throw new InvalidOperationException(text + " not in the grid");
        }

        private static string[] Column(C1FlexGrid grid, int col)
        {
            return Enumerable.Range(grid.Rows.Fixed, grid.Rows.Count - grid.Rows.Fixed).Select(i => Convert.ToString(grid[i, col])).ToArray();
        }

        /// <summary>
        /// Reads PopMessage's shared message form, so it gives the last message shown by any
        /// screen.
        /// </summary>
        private static string Popped { get { return PopMessage.messageForm.ContentBox.Text; } }

        [Fact]
        public void MaterialAddedAndDeletedInTheLibraryWindowIsSavedAndReadBackWithBothPrices()
        {
            string path = Shipped();
            UserControlMaterialLib screen = new UserControlMaterialLib(path, true);
            screen.ShowMaterialList(false);
            Shown(screen);
            var tree = Field<C1FlexGridExtend<ResMaterialCatalogEntity>>(screen, "m_materialCatalogTree");
            var list = Field<C1FlexGridExtend<ResMaterialEntity>>(screen, "m_materialList");
            // Column 1 of the catalog tree lists chapters in tree order, each group followed by
            // its sub-chapters.
            Assert.Equal(new[] { "甲供", "变压器", "开关设备", "乙供", "导线", "电力电缆", "杆塔及附件", "水泥杆", "铁附件", "自定义" }, Column(tree, 1));

            // 乙供 itself lists every material of its chapters and takes no new item.
            tree.Row = RowOf(tree, "乙供");
            Assert.Equal(9, list.Rows.Count - 1);
            Assert.False(Field<ToolStripMenuItem>(screen, "menuItemAddMaterial").Enabled);
            Assert.False(Field<ToolStripMenuItem>(screen, "menuItemDeleteCatalog").Enabled);

            tree.Row = RowOf(tree, "导线");
            Assert.Equal(new[] { "500010301", "500010302", "500010303" }, Column(list, 1));
            Assert.Equal("2024年第二季度信息价", list.Cols["Price_P002"].Caption);
            // A chapter holding materials gets no sub-chapter.
            Assert.False(Field<ToolStripMenuItem>(screen, "menuItemAddNextLevel").Enabled);
            ToolStripMenuItem add = Field<ToolStripMenuItem>(screen, "menuItemAddMaterial");
            add.PerformClick();
            // The first click adds one row with an empty code, which RowOf finds. The second click
            // is refused while that blank code remains.
            int row = RowOf(list, "");
            add.PerformClick();
            Assert.StartsWith("当前列表存在编码为空的设备材料", Popped);
            // A code of a single space counts as empty.
            Type(list, row, 1, " ");
            Assert.Equal("设备材料的编码不能为空", Popped);
            Type(list, row, 1, "500010304");
            Type(list, row, 2, "钢芯铝绞线");
            Type(list, row, 3, "JL/G1A-150/25");
            Type(list, row, 4, "t");
            // Prices are entered by column name, one for each of the library's two price lists,
            // P001 and P002.
            Type(list, row, list.Cols["Price_P001"].Index, "16900");
            Type(list, row, list.Cols["Price_P002"].Index, "17300");
            list.Row = RowOf(list, "500010302");
            Field<ToolStripMenuItem>(screen, "menuItemDeleteMaterial").PerformClick();
            // The in-memory library already reflects the edits before any save: the deleted code
            // is gone and the new one is found.
            MaterialLibManager lib = (MaterialLibManager)screen.GetResourceByPath(path);
            Assert.Empty(lib.FindMaterialList("500010302"));
            Assert.Equal("JL/G1A-150/25", lib.FindMaterialList("500010304").Single().ItemSpec);
            Assert.True(screen.IsModified());

            // Posting the save event for this path writes the file, shows 保存成功 and clears the
            // modified flag.
            TransferEntity.PostSaveEvent(path);
            Assert.Equal("保存成功", Popped);
            Assert.False(screen.IsModified());
            MaterialLibManager reopened = MaterialLibManager.Open(path);
            ResMaterialEntity saved = reopened.FindMaterialList("500010304").Single();
            Assert.Equal("钢芯铝绞线|t|乙供材料|16900|17300", saved.MaterialName + "|" + saved.Unit + "|" + saved.CostType + "|"
                + saved.GetMaterialPricebyID("P001") + "|" + saved.GetMaterialPricebyID("P002"));
            Assert.Empty(reopened.FindMaterialList("500010302"));
            // The saved order is not by code: 500010304 stays between 500010301 and 500010303,
            // where it sat in the list.
            Assert.Equal(new[] { "500010301", "500010304", "500010303" }, reopened.GetCataLogType("乙供").Children[0].MaterialEntityParent.Children.Select(m => m.MaterialCode));
        }

        [Fact]
        public void ResourcePanelPicksMaterialsPricedFromTheChosenPriceList()
        {
            string path = Shipped();
            var screen = new UserControlMaterialLibExtend(path);
            var picked = new List<string>();
            var priceChanges = new List<string>();
            screen.SelectMaterialItemEvent += (type, data, twice) => picked.Add(type + "|" + ((ResMaterialEntity)data).MaterialCode + "|" + twice);
            screen.ChangePriceEvent += id => priceChanges.Add(id);
            screen.LoadMaterialManager(MaterialLibManager.Open(path, false));
            Shown(screen);
            var list = Field<C1FlexGridExtend<ResMaterialEntity>>(screen, "m_materialList");

            // Searching for 电缆 with price list P002 shows 635 and 392 for the two matches.
            screen.FindMaterial("P002", "电缆");
            Assert.Equal(new[] { "500010401|635", "500010402|392" }, Enumerable.Range(1, list.Rows.Count - 1).Select(i => list[i, 1] + "|" + list[i, "SinglePrice"]));
            // Switching to P001 reprices the first row to 620 without raising ChangePriceEvent.
            screen.UpdateMaterialPrice("P001", false);
            Assert.Equal("620", Convert.ToString(list[1, "SinglePrice"]));
            Assert.Empty(priceChanges);

            // The project's price lists choose the library's price, and the panel's price combo is told.
            screen.SetParameter(new List<string> { "P002" });
            // SetParameter is the call that raises ChangePriceEvent, once, with the chosen list.
            Assert.Equal(new[] { "P002" }, priceChanges);
            screen.FindMaterial("P002", "箱式");
            list.Row = 1;
            // The click on row 1 raises SelectMaterialItemEvent. The 箱式 match is reported as
            // equipment with third argument False, priced from P002 at 226000.
            Raise(list, "OnClick", EventArgs.Empty);
            Assert.Equal(new[] { DefineEnum.QuantityType.EQUIPMENT + "|500000203|False" }, picked);
            Assert.Equal(226000m, screen.GetSelectMaterial().SinglePrice);
            Assert.Equal("500000203", screen.GetSelectMaterialList().Single().MaterialCode);
        }

        [Fact]
        public void AddFeeDialogHandsBackCodesWithNumericDistinctCounts()
        {
            FormAddFee form = new FormAddFee();
            m_form = form;
            form.Show();
            C1FlexGrid grid = Field<C1FlexGrid>(form, "c1FlexGridFee");
            Button ok = Field<Button>(form, "c1btnOK");
            // The checks run in order: at least one code, then a count for every coded row, then
            // no code entered twice.
            ok.PerformClick();
            Assert.Equal("请输入增加费的人材机编码！", Popped);
            grid[1, "Code"] = "RG0001";
            grid[3, "Code"] = "JX0003";
            ok.PerformClick();
            Assert.Equal("请输入人材机RG0001的数量！", Popped);
            grid[1, "Count"] = 1.5m;
            grid[3, "Count"] = 2m;
            grid[4, "Code"] = "RG0001";
            grid[4, "Count"] = 1m;
            ok.PerformClick();
            Assert.Equal("存在相同的人材机编码：RG0001", Popped);
            grid[4, "Code"] = "";
            ok.PerformClick();
            Assert.Equal(DialogResult.OK, form.DialogResult);
            // Rows with an empty code are skipped, and the codes come back in grid order with
            // their decimal counts.
            Assert.Equal(new[] { "RG0001|1.5", "JX0003|2" }, form.AddLSMCodeDic.Select(p => p.Key + "|" + p.Value));
        }
    }
}
