/*
 * Drives the resource-library screens the way a user would, then checks what the libraries hold on
 * disk. Each test copies a shipped library into a temporary folder of its own through Shipped,
 * then either hosts the screen in a form through Shown or opens the window that owns it. The
 * screen's grids, menu items and boxes are reached through their member names. Type, Click, RowOf
 * and Column act on C1FlexGrid cells. Popped reads the PopMessage box that all screens share, so
 * each assertion on it checks the message of the step just before. Saves are posted through
 * TransferEntity.PostSaveEvent, and the file is reopened through its manager to check the result.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using Model.ResourceModel;
using UI.Resource.BillLib;
using UI.Resource.LabourStuffMachineLib;
using UI.Resource.RationLib;
using UI.Resource.SingleFeeLib;
using Xunit;
using static ZalsaZa.Tests.UiDriver;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The resource-library screens (UI.Resource.BillLib: bill guide, UI.Resource.LabourStuffMachineLib: labour/material/machine, UI.Resource.RationLib: ration, UI.Resource.SingleFeeLib: single fee), each
    /// opened on the library shipped in ZalsaZa/app/资源库 the way the resource manager opens it, an item added
    /// and saved through the screen's own handlers, and read back. They share PopMessage and the program folder.
    /// </summary>
    [Collection("ProgramFolder")]
    public class ResourceLibScreensTests : IDisposable
    {
        /// <summary>
        /// A new folder per test instance, named with a GUID without hyphens, so repeated runs
        /// never share copies; Dispose deletes it with everything in it.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "ResourceLibScreensTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Holds the last window opened by Shown or by a test itself, so Dispose can close it.
        /// </summary>
        private Form m_form;

        public ResourceLibScreensTests() { Directory.CreateDirectory(m_dir); }

        public void Dispose()
        {
            // Still null when a test failed before showing anything.
            if (m_form != null) m_form.Dispose();
            Directory.Delete(m_dir, true);
        }

        /// <summary>A copy of a shipped library (path under app/资源库), so saving leaves the shipped file alone.</summary>
        private string Shipped(string folder, string name)
        {
            // The copy goes into this instance's folder and overwrites a file of the same name, so
            // a test may copy the same library more than once.
            string target = Path.Combine(m_dir, name);
            File.Copy(UiDriver.Shipped("资源库", folder, name), target, true);
            return target;
        }

        /// <summary>Shows the control in a window, as the program does, so its handle and save subscription exist.</summary>
        private T Shown<T>(T control) where T : Control
        {
            // Hosts the control in the program's own form type and shows it, so the handle exists
            // before the screen is used.
            m_form = new BaseC1From { Size = new System.Drawing.Size(1100, 800) };
            control.Dock = DockStyle.Fill;
            m_form.Controls.Add(control);
            m_form.Show();
            return control;
        }

        /// <summary>The user types text into the cell, then leaves it for the cell on its left.</summary>
        private static void Type(C1FlexGrid grid, int row, int col, string text)
        {
            // Selecting the cell first makes the key press open the editor on that cell; only the
            // first character is pressed, then the editor's text is replaced with the whole
            // string.
            grid.Select(row, col);
            Raise(grid, "OnKeyPress", new KeyPressEventArgs(text[0]));
            grid.Editor.Text = text;
            // Moving one column left ends the edit, which is when the screen takes and checks the
            // value; col must therefore be at least 1.
            grid.Select(row, col - 1);
        }

        /// <summary>The user clicks the cell (double: and clicks again).</summary>
        private static void Click(C1FlexGrid grid, int row, int col, bool twice = false)
        {
            // The mouse-down lands in the middle of the cell's width and 3 pixels below its top,
            // so hit testing falls inside the cell even for short rows.
            System.Drawing.Rectangle rc = grid.GetCellRect(row, col);
            Raise(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, rc.X + rc.Width / 2, rc.Y + 3, 0));
            Raise(grid, "OnClick", EventArgs.Empty);
            if (twice) Raise(grid, "OnDoubleClick", EventArgs.Empty);
        }

        /// <summary>
        /// Returns the first row below the fixed rows whose cell reads text, comparing through
        /// Convert.ToString so an empty cell reads as an empty string; it throws rather than
        /// returning -1, so a missing row fails the test at that point.
        /// </summary>
        private static int RowOf(C1FlexGrid grid, string text, int col = 1)
        {
            for (int i = grid.Rows.Fixed; i < grid.Rows.Count; i++)
                if (Convert.ToString(grid[i, col]) == text) return i;
            throw new InvalidOperationException(text + " not in the grid");
        }

        private static string[] Column(C1FlexGrid grid, int col)
        {
            // Reads every row below the fixed ones; for example, with 1 fixed row and 6 rows in
            // all, Range(1, 5) yields rows 1 to 5.
            return Enumerable.Range(grid.Rows.Fixed, grid.Rows.Count - grid.Rows.Fixed).Select(i => Convert.ToString(grid[i, col])).ToArray();
        }

        /// <summary>
        /// The message box is shared, so this is only the latest message shown, whichever screen
        /// showed it.
        /// </summary>
        private static string Popped { get { return PopMessage.messageForm.ContentBox.Text; } }

        [Fact]
        public void SingleFeeLibraryItemAddedInItsScreenIsSavedAndReadBack()
        {
            string path = Shipped("独立费库", "示例独立费库.binary");
            UserControlSingleFeeLib screen = Shown(new UserControlSingleFeeLib(path, true));
            var tree = Field<C1FlexGridExtend<ResSingleFeeCatalogEntity>>(screen, "m_c1FlexGridSinglefeeTree");
            var list = Field<C1FlexGridExtend<ResSingleFeeEntity>>(screen, "m_c1FlexSinglefeeDetail");
            Assert.Equal(new[] { "建设场地征用及清理费", "项目建设技术服务费", "勘察设计费", "工程监理费", "生产准备费" }, Column(tree, 1));

            // Sets the current row, then raises the click the tree handles, after which the list
            // shows that chapter's items.
            tree.Row = RowOf(tree, "建设场地征用及清理费");
            Raise(tree, "OnClick", EventArgs.Empty);
            Assert.Equal(new[] { "DL0101", "DL0102", "DL0103", "DL0104" }, Column(list, 1));
            // A chapter holding items gets no sub-chapter.
            Assert.False(Field<ToolStripMenuItem>(screen, "menuItemAddNextLevel").Enabled);
            ToolStripMenuItem add = Field<ToolStripMenuItem>(screen, "menuItemAddSingleFee");
            add.PerformClick();
            int row = RowOf(list, "请输入编码");
            // One unfinished item at a time; a code used anywhere in the library is refused.
            add.PerformClick();
            // A second add while the placeholder row is still unfilled is refused with a message,
            // and no row is added.
            Assert.StartsWith("当前列表存在编码为空", Popped);
            // DL0201 belongs to another chapter, so the duplicate check spans the whole library,
            // and the cell goes back to the placeholder.
            Type(list, row, 1, "DL0201");
            Assert.Equal("存在相同的编码，请重新设置", Popped);
            Assert.Equal("请输入编码", list[row, 1]);
            Type(list, row, 1, "DL0105");
            Type(list, row, 2, "施工临时占地费");
            // Column 4 holds the price, read back below as Singleprice.
            Type(list, row, 4, "2500");

            // Posts the save for this library's path, as the program does, to the screen shown for
            // it; afterwards the screen no longer reports changes.
            TransferEntity.PostSaveEvent(path);
            Assert.Equal("保存成功", Popped);
            Assert.False(screen.IsModified());
            // Reopening the file from disk shows that the item was written, not only held in
            // memory.
            ResSingleFeeEntity saved = SingleFeeManager.Open(path).GetAllSingleFeeList.Single(f => f.Code == "DL0105");
            Assert.Equal("施工临时占地费|2500", saved.Name + "|" + saved.Singleprice);
        }

        [Fact]
        public void RationAddedInTheRationLibraryWindowIsPricedFromItsLsmSavedAndReadBack()
        {
            string path = Shipped(Path.Combine("定额库", "配网"), "示例定额库.binary");
            // The window's Text is the path because the save is later posted with window.Text.
            FormRationMain window = new FormRationMain(path) { Text = path };
            m_form = window;
            window.Show();
            UserControlRationLib screen = Field<UserControlRationLib>(window, "m_ucRationLib");
            RationLibManager lib = screen.GetRationLibManager();
            var tree = Field<C1FlexGridExtend<ResRationCatalogEntity>>(screen, "m_rationCatalogTree");
            var rations = Field<C1FlexGridExtend<ResRationEntity>>(screen, "m_c1FlexRationList");
            var lsms = Field<C1FlexGridExtend<ResRationLsm>>(screen, "m_c1RationlsmList");

            tree.Row = RowOf(tree, "第三章 基础工程");
            Raise(tree, "OnClick", EventArgs.Empty);
            Assert.Equal(new[] { "PX3-1", "PX3-2" }, Column(rations, 1));
            ToolStripMenuItem add = Field<ToolStripMenuItem>(screen, "menuItemAddRation");
            add.PerformClick();
            // Unlike the single-fee screen, a second add is allowed; the second placeholder gets a
            // -1 suffix, and both rows are inserted after the selected ration PX3-1.
            add.PerformClick();
            // A new ration's placeholder code is made unique in the library.
            Assert.Equal(new[] { "PX3-1", "请输入定额编码", "请输入定额编码-1", "PX3-2" }, Column(rations, 1));
            rations.Row = RowOf(rations, "请输入定额编码-1");
            Field<ToolStripMenuItem>(screen, "menuItemDeleteRation").PerformClick();
            // Deleting the second placeholder leaves one new row to fill in.
            int row = RowOf(rations, "请输入定额编码");
            Type(rations, row, 1, "PX3-1");
            Assert.Equal("存在相同的定额编码！", Popped);
            Type(rations, row, 1, "PX3-3");
            Type(rations, row, 2, "现浇混凝土基础 单体5m³以内");

            // Items picked in the 材机库 dialog come in through SelectLsmItemEventImpl; the mix ratio counts as material.
            screen.SelectLsmItemEventImpl(lib.GetLsmEntity("RG0001"));
            // Each item is added to the current ration's list of labour, material and machine
            // items.
            screen.SelectLsmItemEventImpl(lib.GetLsmEntity("PB0001"));
            screen.SelectLsmItemEventImpl(lib.GetLsmEntity("JX0003"));
            // Adding RG0001 again is refused, so the saved list below still holds three items.
            screen.SelectLsmItemEventImpl(lib.GetLsmEntity("RG0001"));
            Assert.Equal("存在相同的材机编码,不能新增！", Popped);
            // Column 5 holds the quantity, so RG0001 is set to 2; the other items keep 1.
            Type(lsms, RowOf(lsms, "RG0001"), 5, "2");
            ResRationEntity added = rations.GetSelectItem();
            // Baseprice is the sum of the three fees: 140 + 262.66 + 150 = 552.66; the mix ratio
            // PB0001 is part of StuffFee.
            Assert.Equal("140|262.66|150|552.66", added.LaborFee + "|" + added.StuffFee + "|" + added.MachineFee + "|" + added.Baseprice);
            Assert.True(screen.IsModified());

            // The close prompt's "是" posts the save of the window's file.
            TransferEntity.PostSaveEvent(window.Text);
            // The ration window puts the file path before 保存成功, unlike the single-fee screen's
            // message.
            Assert.Equal(path + "保存成功", Popped);
            ResRationEntity saved = RationLibManager.Open(path).GetRationEntity("PX3-3");
            Assert.Equal("现浇混凝土基础 单体5m³以内|552.66", saved.Name + "|" + saved.Baseprice);
            // WasteCount carries the quantity from column 5, in the order the items were added.
            Assert.Equal(new[] { "RG0001|2", "PB0001|1", "JX0003|1" }, saved.RcjList.Select(l => l.Code + "|" + l.WasteCount));

            // The 材机库 tab browses the same library's labour, material and machine items.
            UserControlLabourStuffMachineLib lsmLib = (UserControlLabourStuffMachineLib)Field<Control>(window, "tabPageMaterial").Controls[0];
            // The labour/material/machine screen is the first control on the tabPageMaterial page,
            // and it shows the same library's catalog.
            Assert.Equal(new[] { "示例定额库人材机", "人工", "材料", "机械", "配合比" }, Column(Field<C1FlexGridExtend<ResLSMCatalogEntity>>(lsmLib, "m_c1rationLsmCatalogTree"), 1));
        }

        [Fact]
        public void BillGuideLibraryInTheResourcePanelIsBrowsedSearchedAndItsRationsChosen()
        {
            // The bill screen finds its library through the program folder and the settings file,
            // so the test writes both and removes them in finally; the Collection attribute keeps
            // other tests that use the program folder from running at the same time.
            string folder = SystemPath.ApplicationPath + "\\资源库\\清单指引库";
            Directory.CreateDirectory(folder);
            File.Copy(Shipped("清单指引库", "示例清单指引库.binary"), folder + "\\示例清单指引库.binary", true);
            // A minimal settings file that names 示例清单指引库 as the default bill guide library under
            // \资源库\清单指引库.
            File.WriteAllText(SystemPath.SettingFilePath, "<SystemConfig><ResourceLibFolder><Distribute>"
                + "<Item Name=\"清单指引库\" Path=\"\\资源库\\清单指引库\" Default=\"示例清单指引库\"/></Distribute></ResourceLibFolder></SystemConfig>");
            try
            {
                // Rereads the settings, so the screen built next sees the file just written.
                SystemPathConfig.LoadXml();
                UserControlBillLib screen = new UserControlBillLib();
                // Show loads the default library and must report success before the screen is
                // hosted.
                Assert.True(screen.Show());
                Shown(screen);
                var tree = Field<C1FlexGridExtend<ResBillCatalogEntity>>(screen, "m_c1FlexGridBillCatalogTree");
                C1FlexGrid rations = Field<C1FlexGrid>(screen, "c1fgBillList");
                // Chapters are listed with their code in brackets, and bills with their code
                // before the name.
                Assert.Equal(new[] { "架空线路工程 [01]", "杆塔工程 [0101]", "030101001 混凝土杆组立", "030101002 基础浇制", "导线架设 [0102]", "030102001 导线架设" }, Column(tree, 1));

                screen.SelectBillCode("030101001");
                Assert.Equal(new[] { "PX1-1", "PX1-2", "PX1-11" }, Column(rations, (int)BillRationTitleEnum.Code));
                // Row 0 is the header; its check cell is ticked while every ration of the bill is
                // in use.
                Assert.Equal(CheckEnum.Checked, rations.GetCellCheck(0, (int)BillRationTitleEnum.Check));
                // Unticking one ration marks it unused and clears the header tick.
                Click(rations, RowOf(rations, "PX1-2", (int)BillRationTitleEnum.Code), (int)BillRationTitleEnum.Check);
                // The click changed IsUse on the bill entity itself, not only in the grid.
                ResBillEntity bill = (ResBillEntity)screen.GetSelectBill();
                Assert.Equal(new[] { true, false, true }, bill.BillWorkContentList.SelectMany(w => w.BillRationList).Select(r => r.IsUse));
                Assert.Equal(CheckEnum.Unchecked, rations.GetCellCheck(0, (int)BillRationTitleEnum.Check));
                // Its rations come from the shipped ration library.
                Assert.Equal(SystemPath.RationLib + "配网\\示例定额库.binary", screen.GetBillRationPath());

                // 搜索 finds bills by name; 定位 shows the found bill in the tree.
                Raise(Field<Control>(screen, "c1ButtonExtendGoTo"), "OnClick", EventArgs.Empty);
                // Go-to with nothing found yet is refused with 请选择清单.
                Assert.Equal("请选择清单", Popped);
                Field<TextBox>(screen, "textBoxCondition").Text = "导线";
                // Find with 导线 matches the bill 导线架设.
                Raise(Field<Control>(screen, "c1ButtonExtendFind"), "OnClick", EventArgs.Empty);
                // Go-to then selects the found bill in the tree and loads its rations.
                Raise(Field<Control>(screen, "c1ButtonExtendGoTo"), "OnClick", EventArgs.Empty);
                Assert.Equal("030102001 导线架设", ((ResBillEntity)screen.GetSelectBill()).CatalogName);
                Assert.Equal(new[] { "PX2-1", "PX2-2" }, Column(rations, (int)BillRationTitleEnum.Code));
                // FindBillByCode searches the whole library, whatever bill is selected.
                Assert.Equal("基础浇制", screen.FindBillByCode("030101002").Name);
            }
            finally
            {
                // Removes the settings file and the library folder even when an assertion above
                // failed.
                File.Delete(SystemPath.SettingFilePath);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ResourcePanelPickersHandOnTheDoubleClickedItem()
        {
            // Receives whatever the current picker hands on; each picker overwrites it.
            object picked = null;
            RationLibManager lib = RationLibManager.Open(Shipped(Path.Combine("定额库", "配网"), "示例定额库.binary"));
            // 辅材库: the library's material and mix-ratio chapters, searched over the whole library.
            UserControlLabourStuffMachineLib lsm = new UserControlLabourStuffMachineLib(lib);
            // The picker is built on the ration library's own labour, material and machine items
            // but given only the assistant catalog, so its tree shows two chapters.
            lsm.ShowlsmList(false);
            // Subscribed before loading and showing, so no pick can be missed.
            lsm.SelectLsmItemEvent += item => picked = item;
            lsm.LoadLSMCatalogRoot(lib.GetAssistantCatalog(), false);
            Shown(lsm);
            var lsmTree = Field<C1FlexGridExtend<ResLSMCatalogEntity>>(lsm, "m_c1rationLsmCatalogTree");
            var lsmList = Field<C1FlexGridExtend<ResLSMEntity>>(lsm, "m_c1LsmListCtrl");
            Assert.Equal(new[] { "材料", "配合比" }, Column(lsmTree, 1));
            Click(lsmTree, RowOf(lsmTree, "配合比"), 1);
            Assert.Equal(new[] { "PB0001" }, Column(lsmList, 1));
            // Typing in the name box filters at once over the whole library: 工 matches the labour
            // items RG0001 and RG0002, although the tree shows only 材料 and 配合比.
            Field<TextBox>(lsm, "textName").Text = "工";
            Assert.Equal(new[] { "RG0001", "RG0002" }, Column(lsmList, 1));
            // A double click on the name column hands the item on through SelectLsmItemEvent.
            Click(lsmList, RowOf(lsmList, "RG0002"), 2, true);
            Assert.Equal("技术工", ((ResLSMEntity)picked).Name);

            // 人材机[自定义]: a typed item is handed on as a library item; code and name are required.
            using (FormLabourStuffMachineAddByUser form = new FormLabourStuffMachineAddByUser())
            {
                form.SelectUserDefineLsmItemEvent += item => picked = item;
                // The OK button is looked up by name among the form's top-level controls.
                Control ok = form.Controls["buttonOk"];
                Raise(ok, "OnClick", EventArgs.Empty);
                Assert.Equal("编码和名称不能为空！", Popped);
                // Index 2 of the type box makes the item a machine, as the last assertion shows.
                Field<ComboBox>(form, "m_comboType").SelectedIndex = 2;
                Field<TextBox>(form, "m_textCode").Text = "ZDY001";
                Field<TextBox>(form, "m_textName").Text = "机动绞磨";
                Field<TextBox>(form, "m_textUnit").Text = "台班";
                Field<TextBox>(form, "m_textPrice").Text = "85.5";
                Raise(ok, "OnClick", EventArgs.Empty);
                ResLSMEntity typed = (ResLSMEntity)picked;
                // All typed fields come back on the handed-on item, with the price read as a
                // number.
                Assert.Equal("ZDY001|机动绞磨|台班|85.5|" + Base.BaseData.DefineEnum.LsmType.MACHINE, typed.Code + "|" + typed.Name + "|" + typed.Unit + "|" + typed.Singleprice + "|" + typed.LsmType);
            }

            // 定额: a chapter lists every ration below it; a double-click hands the ration on.
            UserControlRationLibExtend rationPicker = new UserControlRationLibExtend(lib.RationLibPath);
            // This picker reports single and double clicks alike; only a double click is kept, and
            // a single click resets picked to null.
            rationPicker.SelectRationItemEvent += (item, twice) => picked = twice ? item : null;
            // The ration picker replaces the 辅材库 picker in the same window.
            m_form.Controls.Clear();
            m_form.Controls.Add(rationPicker);
            var chapters = Field<C1FlexGridExtend<ResRationCatalogEntity>>(rationPicker, "m_rationCatalogTree");
            var rationList = Field<C1FlexGridExtend<ResRationEntity>>(rationPicker, "m_c1FlexRationList");
            Click(chapters, RowOf(chapters, "第一章 杆塔工程"), 1);
            Assert.Equal(new[] { "PX1-1", "PX1-2", "PX1-3", "PX1-11", "PX1-12" }, Column(rationList, 1));
            // SelectRation jumps to a ration in another chapter and makes it the current row,
            // which the double click then uses.
            rationPicker.SelectRation("PX2-2");
            Click(rationList, rationList.Row, 2, true);
            Assert.Equal("架设钢芯铝绞线 截面120mm²以内", ((ResRationEntity)picked).Name);

            // 独立费: the picker shows the library without its editing menus.
            UserControlSingleFeeLib fees = new UserControlSingleFeeLib(Shipped("独立费库", "示例独立费库.binary"), false);
            // With false the screen opens for picking only, so its tree has no context menu.
            fees.SelectOnlyFeeItemEvent += item => picked = item;
            m_form.Controls.Add(fees);
            // Brought to the front because the ration picker is still in the form.
            fees.BringToFront();
            var feeTree = Field<C1FlexGridExtend<ResSingleFeeCatalogEntity>>(fees, "m_c1FlexGridSinglefeeTree");
            var feeList = Field<C1FlexGridExtend<ResSingleFeeEntity>>(fees, "m_c1FlexSinglefeeDetail");
            Click(feeTree, RowOf(feeTree, "工程监理费"), 1);
            // No context menu means the editing menus are absent.
            Assert.Null(feeTree.ContextMenuStrip);
            Click(feeList, RowOf(feeList, "DL0211"), 2, true);
            Assert.Equal("工程监理费|6000", ((ResSingleFeeEntity)picked).Name + "|" + ((ResSingleFeeEntity)picked).Singleprice);
        }
    }
}
