/*
 * Runs the clipboard, context-menu, export and layout handlers of the standard-design library
 * control. Copy clones the selected standard-design rows into a shared storage slot, and paste
 * clones them again into the current position. The detail paste does the same from a separate
 * quantity slot. Menu-opening handlers enable or disable items from the current grid selection,
 * deferring to EnableButton for typed entities. Export, parameter setting and module creation all
 * work on m_standardDesignLibManager and set IsModify after a change. The hide label's ToolTip Tag
 * holds a "hide"/"display" state that the click and resize handlers share with m_hideHeight.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Base.CustomControls;
using Model.ResourceModel;
using System.Collections.Generic;
using Base.BaseSetting;
using Base.BaseInterface;
using Base.BaseData;
using System.Resources;
using Model.ProjectModel;
using System.IO;
namespace UI.Resource.TypicalCostLib
{
    /// <summary>
    /// 标准设计资源库
    /// </summary>
    public partial class UserControlTypicalStandardDesignLib : BaseUserControl, INotify, IResourceOwner
    {
        /// <summary>
        /// Pastes quantity detail items from the STORE_STANDARD_QUANTITY slot into the current
        /// standard design, cloning each so the stored items remain available for later pastes.
        /// </summary>
        private void ToolStripMenuItemPasteDetail_Click(object sender, EventArgs e)
        {
            // Holds the parent of the last pasted item; only that parent is recalculated after the
            // loop, and it stays null when the slot is empty.
            ResStandardDesignEntity standardDesignEntity = null;
            DataStorageItem dataStorageItem = DataStorageManage.GetDataStorage(STORE_STANDARD_QUANTITY);
            for (int i = 0; i < dataStorageItem.Storages.GetCount(); i++)
            {
                ShareObjectItem textureItem = dataStorageItem.Storages.GetDataAt(i);

                ResQuantityBaseEntity oldItem = textureItem.ItemData as ResQuantityBaseEntity;
                ResQuantityBaseEntity newItem = oldItem.Clone() as ResQuantityBaseEntity;

                // A failed insert stops the loop at once: items already added stay in place, and
                // the recalculation, refresh and IsModify below are skipped.
                if (!AddResource(newItem))
                {
                    PopMessage.PopupMessage("此处不能粘贴");
                    return;
                }
                standardDesignEntity = newItem.StandarDesignParent;
            }
            // Recalculation and the refresh of the tab and grid only happen when at least one item
            // was pasted.
            if (standardDesignEntity != null)
            {
                standardDesignEntity.Calculate();
                RefreshTab();
                m_c1FlexGridExtendStandardDesign.Update(false);
            }
            IsModify = true;
        }
        /// <summary>
        /// Fills the STORE_LIB_COMBINATION slot with clones of the visible selected rows, replacing
        /// whatever a previous copy left there.
        /// </summary>
        private void ToolStripMenuItemCopy_Click(object sender, EventArgs e)
        {
            DataStorageItem dataStorageItem = DataStorageManage.GetDataStorage(STORE_LIB_COMBINATION);
            // Clearing first means a copy never mixes with rows copied earlier.
            dataStorageItem.Storages.RemoveAll();

            foreach (Row p in m_c1FlexGridExtendStandardDesign.VisableSelected)
            {
                // Cloning at copy time means later edits to the grid rows do not change what is
                // pasted; each entry is keyed by its StorageGuid.
                ModuleCommonEntity item = (p.UserData as ModuleCommonEntity).Clone() as ModuleCommonEntity;
                dataStorageItem.Storages.AddData(item.StorageGuid, item);
            }
        }
        /// <summary>
        /// 粘贴标准设计组成
        /// </summary>
        private void ToolStripMenuItemPaste_Click(object sender, EventArgs e)
        {
            // Reads the slot that ToolStripMenuItemCopy_Click fills; an empty slot pastes nothing
            // but still repopulates the grid and sets IsModify.
            DataStorageItem dataStorageItem = DataStorageManage.GetDataStorage(STORE_LIB_COMBINATION);
            for (int i = 0; i < dataStorageItem.Storages.GetCount(); i++)
            {
                ShareObjectItem textureItem = dataStorageItem.Storages.GetDataAt(i);

                ModuleCommonEntity oldItem = textureItem.ItemData as ModuleCommonEntity;
                // Cloning again at paste time gives every paste its own independent entities, so
                // the same copy can be pasted several times.
                ModuleCommonEntity newItem = oldItem.Clone() as ModuleCommonEntity;

                // On a refused insert the method returns before the grid is repopulated, so items
                // inserted earlier in the loop are not shown until the next populate.
                if (!InsertStandardDesign(newItem))
                {
                    PopMessage.PopupMessage("此处不能粘贴");
                    return;
                }
                newItem.Calculate();
            }
            // The grid is repopulated once, after all items are inserted and calculated, rather
            // than once per item.
            m_c1FlexGridExtendStandardDesign.Populate(true, false);
            IsModify = true;
        }


        /// <summary>
        /// 拷贝的时候有要求，需要选择的多行都在一个目录下才能复制
        /// </summary>
        /// <param name="VisableSelected">选中的节点</param>
        /// <returns></returns>
        private bool GetCanCopy(List<Row> VisableSelected)
        {
            // Null or empty selections cannot be copied.
            if (VisableSelected == null || VisableSelected.Count == 0)
            {
                return false;
            }
            else
            {
                // The value -1 marks "no level seen yet". The first node sets the level, and every
                // later node must match it. For example, node levels 1, 1, 2 return false at the
                // third row, and any selected row that is not a tree node also returns false.
                int level = -1;
                foreach (Row row in VisableSelected)
                {
                    if (!row.IsNode)
                    {
                        return false;
                    }
                    if (level == -1)
                    {
                        level = row.Node.Level;
                    }
                    else
                    {
                        if (level != row.Node.Level)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// Reports whether the storage slot for the given key holds at least one item.
        /// </summary>
        private bool GetCanPaste(int type)
        {
            DataStorageItem dataStorageItem = DataStorageManage.GetDataStorage(type);
            return dataStorageItem.Storages.GetCount() != 0;
        }

        /// <summary>
        /// Add-child and remove, in the menu and as buttons, are enabled only while a catalog row
        /// is selected.
        /// </summary>
        private void contextMenuCatalog_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Row catalogSelectedRow = C1FlexGridHelper.GetSelectedRow(m_c1FlexGridExtendCatalog);
            if (catalogSelectedRow == null)
            {
                contextMenuCatalog.Items["toolStripMenuItemAddChild"].Enabled = false;
                contextMenuCatalog.Items["toolStripMenuItemRemove"].Enabled = false;

                buttonAddChild.Enabled = false;
                buttonDelete.Enabled = false;
            }
            else
            {
                contextMenuCatalog.Items["toolStripMenuItemAddChild"].Enabled = true;
                contextMenuCatalog.Items["toolStripMenuItemRemove"].Enabled = true;

                buttonAddChild.Enabled = true;
                buttonDelete.Enabled = true;

            }

            // EnableButton runs only for a selected row and receives whatever UserData casts to,
            // which may be null if the row holds another type.
            ResStandardDesignCatalogEntity resStandardDesignCatalogEntity = null;
            if (catalogSelectedRow != null)
            {
                resStandardDesignCatalogEntity = catalogSelectedRow.UserData as ResStandardDesignCatalogEntity;
                EnableButton(DefineEnum.QuantityType.CATALOG, resStandardDesignCatalogEntity);
            }
        }


        /// <summary>
        /// 右侧的标准设计组成的菜单
        /// </summary>
        private void contextMenuStandardDesignList_Opening(object sender, CancelEventArgs e)
        {
            // The whole menu is disabled until a catalog row is selected, because its items work
            // inside the selected catalog.
            Row catalogSelectedRow = C1FlexGridHelper.GetSelectedRow(m_c1FlexGridExtendCatalog);
            if (catalogSelectedRow == null)
            {
                contextMenuStandardDesignList.Enabled = false;
            }
            else
            {
                contextMenuStandardDesignList.Enabled = true;

                // A current row of 0 or below, or past the last row, means no single valid row, so
                // Copy, Delete and the delete button follow GetCanCopy on the multi-selection.
                if (m_c1FlexGridExtendStandardDesign == null || 0 >= m_c1FlexGridExtendStandardDesign.Row || m_c1FlexGridExtendStandardDesign.Row >= m_c1FlexGridExtendStandardDesign.Rows.Count)
                {
                    buttonDelete.Enabled = contextMenuStandardDesignList.Items["ToolStripMenuItemCopy"].Enabled = contextMenuStandardDesignList.Items["menuItemDelete"].Enabled = GetCanCopy(m_c1FlexGridExtendStandardDesign.VisableSelected);
                }
                else
                {
                    // A selected row with a known type is handed to EnableButton with the matching
                    // quantity type: COMNATION maps to COMBINATION, MOUDLE to MODULE and SUBMOUDLE
                    // to SUBSMODULE. Other type IDs change nothing here.
                    ModuleCommonEntity resStandardDesignCatalogEntity = C1FlexGridHelper.GetSelectedItem<ModuleCommonEntity>(m_c1FlexGridExtendStandardDesign);
                    if (resStandardDesignCatalogEntity == null)
                    {
                        buttonDelete.Enabled = contextMenuStandardDesignList.Items["ToolStripMenuItemCopy"].Enabled = contextMenuStandardDesignList.Items["menuItemDelete"].Enabled = GetCanCopy(m_c1FlexGridExtendStandardDesign.VisableSelected);
                    }
                    else if (resStandardDesignCatalogEntity.TypeID == DefineEnum.ResCatalogType.COMNATION)//模块
                    {
                        EnableButton(DefineEnum.QuantityType.COMBINATION, resStandardDesignCatalogEntity);
                    }
                    else if (resStandardDesignCatalogEntity.TypeID == DefineEnum.ResCatalogType.MOUDLE)
                    {
                        EnableButton(DefineEnum.QuantityType.MODULE, resStandardDesignCatalogEntity);
                    }
                    else if (resStandardDesignCatalogEntity.TypeID == DefineEnum.ResCatalogType.SUBMOUDLE)
                    {
                        EnableButton(DefineEnum.QuantityType.SUBSMODULE, resStandardDesignCatalogEntity);
                    }
                }
            }
        }
        /// <summary>
        /// 右侧的标准设计详细内容的菜单
        /// </summary>
        private void contextMenuStandardDesignDetail_Opening(object sender, CancelEventArgs e)
        {
            // The detail menu is enabled only when the standard-design grid has a valid current
            // row.
            if (m_c1FlexGridExtendStandardDesign == null || 0 >= m_c1FlexGridExtendStandardDesign.Row || m_c1FlexGridExtendStandardDesign.Row >= m_c1FlexGridExtendStandardDesign.Rows.Count)
            {
                contextMenuStandardDesignDetail.Enabled = false;
            }
            else
            {
                contextMenuStandardDesignDetail.Enabled = true;
                // With no detail entity selected, the copy and delete items follow GetCanCopy on
                // the detail grid's selection. Otherwise EnableButton gets the entity's own
                // quantity type.
                ResQuantityBaseEntity resQuantityBaseEntity = GetSelectDetail();
                if (resQuantityBaseEntity == null)
                {
                    buttonDelete.Enabled = ToolStripMenuItemCopyDetail.Enabled = menuItemDeleteDetail.Enabled = GetCanCopy(m_c1FlexGridExtendDetail.VisableSelected);
                }
                else
                {
                    EnableButton(resQuantityBaseEntity.GetQuantityType(), resQuantityBaseEntity);
                }
            }
        }



        #region 菜单事件
        /// <summary>
        /// 导出压缩后资源库文件
        /// </summary>
        private void c1ButtonExport_Click(object sender, EventArgs e)
        {
            string newFileName = "";
            string newFullName = "";
            // Cancelling the name dialog or declining to replace an existing file ends the export
            // here.
            if (!GetExportName(ref newFileName, ref newFullName)) return;

            // Several fixed library names are treated as commands instead of export targets. They
            // set the library read-only (and save it), set it read-write, update belonging
            // catalogs, or import material data. Because GetExportName adds the prefix, they match
            // after prefixing.
            if (newFileName.Equals("自定义-请contoso的程序员大神把资源库保存成只读吧，啊门"))
            {
                // The read-only flag is saved to the library's current file, while the read-write
                // branch below changes the flag without saving.
                m_standardDesignLibManager.ReadOnly = true;
                SaveLibManager(m_standardDesignLibManager.FilePath);
            }
            else if (newFileName.Equals("自定义-请contoso的程序员大神把资源库变成可读写吧，啊门"))
            {
                m_standardDesignLibManager.ReadOnly = false;
            }
            else if (newFileName.Equals("自定义-请contoso的程序员大神把资源库的目录更新一下吧，啊门"))
            {
                UpdateBelongCatalog();
            }
            else if (newFileName.Equals("自定义-请contoso的程序员大神允许我导入物质库材料编码等信息吧，啊门"))
            {
                DataTransferTool.ImportAllMaterial(m_standardDesignLibManager);
            }
            else
            {

                // The progress bar is hidden on both outcomes before the message is shown. Unload
                // runs after the export whether it succeeded or not.
                ProgressBarExtend.Show(true);
                if (m_standardDesignLibManager.Export(newFullName, newFileName))
                {
                    PopMessage.PopupMessage("导出成功。路径：" + newFullName);
                    ProgressBarExtend.Hide();
                }
                else
                {
                    ProgressBarExtend.Hide();
                    PopMessage.PopupMessage("导出失败。");
                }
                m_standardDesignLibManager.Unload();
            }
        }

        private void UpdateBelongCatalog()
        {
            UpdateTool tool = new UpdateTool();
            // Answering Yes passes true, which limits the update to the belonging modules; any
            // other answer passes false.
            if (DialogResult.Yes == MessageBoxExtend.Show("是否只更新所属模块？", "更新提示", false))
            {
                tool.UpdateBelongCatalog(this.m_standardDesignLibManager, true);
            }
            else
            {
                tool.UpdateBelongCatalog(this.m_standardDesignLibManager, false);
            }
        }
        /// <summary>
        /// 资源库自动隐藏的方法
        /// </summary>
        private void SetResourceLibAutoHide()
        {
            // Builds the clickable hide/show label and docks it at the right of splitterDown.
            m_pictureBoxHide = new Label();
            m_pictureBoxHide.Size = new Size(85, 30);
            // Images 2 and 3 of imageListHide are the hide and show images that
            // PictureBoxHide_Click switches between.
            m_pictureBoxHide.Image = imageListHide.Images[2];
            m_pictureBoxHide.ImageAlign = ContentAlignment.MiddleLeft;
            m_pictureBoxHide.Cursor = Cursors.Hand;
            m_pictureBoxHide.Dock = DockStyle.Right;
            m_pictureBoxHide.Text = "  隐藏资源库";
            m_pictureBoxHide.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            m_pictureBoxHide.ForeColor = Color.Black;
            m_pictureBoxHide.TextAlign = ContentAlignment.MiddleRight;
            splitterDown.Controls.Add(m_pictureBoxHide);

            m_pictureBoxHide.Click += new EventHandler(PictureBoxHide_Click);
            ToolTip toolTipHide = new ToolTip();
            toolTipHide.SetToolTip(m_pictureBoxHide, "隐藏资源库");
            // The ToolTip's Tag is the state flag: "hide" means the panel is showing and a click
            // hides it.
            toolTipHide.Tag = "hide";

            // Storing the ToolTip in the label's Tag lets the click and resize handlers reach both
            // the tooltip and the state flag.
            m_pictureBoxHide.Tag = toolTipHide;
        }
        // 点击后资源库将隐藏
        // 再点击一次，资源库将出现
        private void PictureBoxHide_Click(object sender, EventArgs e)
        {
            // Toggles the bottom panel. The sibling panels are found by name in the splitter's
            // parent, so nothing happens if no control named panelBottom exists there.
            Label pictureBox = sender as Label;
            Control panelTop = null;
            Control panelMiddle = null;
            Control panelBottom = null;
            Splitter splitter = pictureBox.Parent as Splitter;
            Control container = splitter.Parent;
            // The splitter itself is skipped so a splitter with one of these names is never taken
            // for a panel.
            foreach (Control c in container.Controls)
            {
                if (!c.Equals(splitter) && c.Name.Equals("panelBottom")) panelBottom = c;
                if (!c.Equals(splitter) && c.Name.Equals("panelMiddle")) panelMiddle = c;
                if (!c.Equals(splitter) && c.Name.Equals("panelTop")) panelTop = c;
            }
            if (panelBottom != null)
            {
                ToolTip toolTip = pictureBox.Tag as ToolTip;
                if (toolTip.Tag.ToString().Equals("hide"))
                {
                    toolTip.Tag = "display";
                    pictureBox.Image = imageListHide.Images[3];
                    toolTip.SetToolTip(pictureBox, "显示资源库");
                    pictureBox.Text = "  显示资源库";
                    // The bottom height is saved before hiding so showing it again can give that
                    // space back.
                    m_hideHeight = panelBottom.Height;
                    panelBottom.Visible = false;
                    splitterDown.Dock = DockStyle.Bottom;
                    // The middle panel takes all height except the splitter and top panel. For
                    // example, a parent of 600, splitter 30 and top 100 give 470.
                    panelMiddle.Height = panelMiddle.Parent.Height - splitterDown.Height - panelTop.Height;
                }
                else
                {
                    toolTip.Tag = "hide";
                    pictureBox.Image = imageListHide.Images[2];
                    toolTip.SetToolTip(pictureBox, "隐藏资源库");
                    pictureBox.Text = "  隐藏资源库";
                    splitterDown.Dock = DockStyle.Top;
                    panelBottom.Visible = true;
                    // The saved bottom height is subtracted again. For example, 600 - 30 - 100 -
                    // 200 gives 270 when the bottom panel was 200 high.
                    panelMiddle.Height = panelMiddle.Parent.Height - splitterDown.Height - panelTop.Height - m_hideHeight;
                }
            }
        }
        /// <summary>
        /// 需要重新计算panelMiddle的高度
        /// </summary>
        private void UserControl_ClientSizeChanged(object sender, EventArgs e)
        {
            // m_hideHeight stays 0 until the panel has been hidden once, so resizes before that
            // leave panelMiddle alone.
            if (m_hideHeight > 0)
            {
                ToolTip toolTip = m_pictureBoxHide.Tag as ToolTip;
                if (toolTip.Tag.ToString().Equals("display"))
                {
                    // The same formulas as PictureBoxHide_Click keep panelMiddle sized for the
                    // current state after the control is resized.
                    panelMiddle.Height = panelMiddle.Parent.Height - splitterDown.Height - panelTop.Height;
                }
                else
                {
                    panelMiddle.Height = panelMiddle.Parent.Height - splitterDown.Height - panelTop.Height - m_hideHeight;
                }
            }
        }


        /// <summary>
        /// Asks for an export name until it gets one that is usable, and returns true only with
        /// both ref values set.
        /// </summary>
        private bool GetExportName(ref string newFileName, ref string newFullName)
        {
            FormInput fromInput = new FormInput("请输入库名称", "导出的自定义库将存放在当前库目录下。", m_standardDesignLibManager.LibName, true);
            while (true)
            {
                fromInput.ShowDialog(this);
                if (fromInput.DialogResult != DialogResult.OK) return false;

                newFileName = fromInput.GetText();
                // The fixed prefix is added when missing, so every exported library name starts
                // with it.
                if (!newFileName.StartsWith("自定义-"))
                    newFileName = "自定义-" + newFileName;

                string currentLib = m_standardDesignLibManager.FilePath;
                string currentDirectory = Path.GetDirectoryName(currentLib);
                // The exported file goes in the current library's directory, named as the prefixed
                // name plus SystemPath.RESOURCE_FILE_TYPE.
                newFullName = currentDirectory + "\\" + newFileName + SystemPath.RESOURCE_FILE_TYPE;

                if (File.Exists(newFullName))
                {
                    // A file that is already loaded cannot be replaced, so the dialog is shown
                    // again for another name; the path is upper-cased for this lookup.
                    if (Base.BaseInterface.ResourceContainerSingleton.getInstance().IsUsingResourceLib(newFullName.ToUpper()))
                    {
                        PopMessage.PopupMessage(newFullName + "已经加载到软件中，不允许替换。请重新命名导出文件。");
                        continue;
                    }

                    // Answering No ends the export; any other answer lets it overwrite the
                    // existing file.
                    if (DialogResult.No == MessageBoxExtend.Show("相同的文件名已存在,是否替换？", "替换提示", false))
                    {
                        return false;
                    }
                }
                break;
            }
            return true;
        }

        /// <summary>
        /// 设置费用参数
        /// </summary>
        private void c1ButtonParaSetting_Click(object sender, EventArgs e)
        {
            // Without a loaded library there are no parameters to edit, so the user is told and
            // nothing opens.
            if (this.m_standardDesignLibManager == null)
            {
                PopMessage.PopupMessage("标准设计组件库未加载成功，无法设置取费参数");
                return;
            }
            FormParameterSetting fromParamterSetting = new FormParameterSetting(m_standardDesignLibManager);
            fromParamterSetting.ShowDialog();
            // The dialog marks the library through IsEdit; only then is the control flagged as
            // modified.
            if (m_standardDesignLibManager.IsEdit)
            {
                IsModify = true;
            }
        }

        private void ToolStripMenuItemModule_Click(object sender, EventArgs e)
        {
            // Creates a module with empty code, name and unit, an amount of 1 and expanded, before
            // the terrain dialog fills it in.
            ResModuleEntity resModule = new ResModuleEntity();
            resModule.Code = "";
            resModule.Name = "";
            resModule.Unit = "";
            resModule.Amount = 1;
            resModule.Expanded = true;
            FormTerrain fromTerrain = new FormTerrain(resModule);
            // FormTerrain confirms with DialogResult.Yes; any other result discards the new
            // module.
            if (fromTerrain.ShowDialog() != DialogResult.Yes) return;
            InitModuleEntity(fromTerrain.TerrainFactor, resModule);
            if (!InsertStandardDesign(resModule))
            {
                PopMessage.PopupMessage("此处不能新增");
                return;
            }
            // Terrain soil is calculated only after the module was accepted into the tree.
            resModule.CalculateTerrainSoil();
            IsModify = true;
        }

        /// <summary>
        /// Copies the six terrain rates from the dialog result into the module's parameters, then
        /// adds one terrain sub-module per checked terrain.
        /// </summary>
        private void InitModuleEntity(TerrainFactorCheckEntity moduleEntity, ResModuleEntity resModule)
        {
            resModule.LibManager = m_standardDesignLibManager;
            resModule.ModuleParameter.TerrainFactor.PlainRate = moduleEntity.PlainRate;
            resModule.ModuleParameter.TerrainFactor.HillRate = moduleEntity.HillRate;
            resModule.ModuleParameter.TerrainFactor.MarshRate = moduleEntity.MarshRate;
            resModule.ModuleParameter.TerrainFactor.MountainRate = moduleEntity.MountainRate;
            resModule.ModuleParameter.TerrainFactor.CountryRate = moduleEntity.CountryRate;
            resModule.ModuleParameter.TerrainFactor.DesertRate = moduleEntity.DesertRate;

            //建立环境子模块条件规则
            if (moduleEntity.IsCheckedPlainRate)
            {
                ResSubModuleEntity resSubModule = new ResSubModuleEntity();
                resSubModule.Expanded = true;
                resSubModule.LibManager = m_standardDesignLibManager;
                resSubModule.SubModuleType = DefineEnum.TerrainType.PLAIN;
                // Each sub-module's amount is its terrain rate divided by 100. Sub-modules are
                // added in the order plain, hill, hilly area, marsh, mountain, desert, and
                // unchecked terrains get none.
                resSubModule.Amount = moduleEntity.PlainRate / 100;
                resModule.AddChild(resSubModule, -1);
            }
            if (moduleEntity.IsCheckedHillRate)
            {
                ResSubModuleEntity resSubModule = new ResSubModuleEntity();
                resSubModule.Expanded = true;
                resSubModule.LibManager = m_standardDesignLibManager;
                resSubModule.SubModuleType = DefineEnum.TerrainType.HILL;
                resSubModule.Amount = moduleEntity.HillRate / 100;
                resModule.AddChild(resSubModule, -1);
            }
            if (moduleEntity.IsCheckedCountryRate)
            {
                ResSubModuleEntity resSubModule = new ResSubModuleEntity();
                resSubModule.Expanded = true;
                resSubModule.LibManager = m_standardDesignLibManager;
                resSubModule.SubModuleType = DefineEnum.TerrainType.HILLYAREA;
                resSubModule.Amount = moduleEntity.CountryRate / 100;
                resModule.AddChild(resSubModule, -1);
            }
            if (moduleEntity.IsCheckedMarshRate)
            {
                ResSubModuleEntity resSubModule = new ResSubModuleEntity();
                resSubModule.Expanded = true;
                resSubModule.LibManager = m_standardDesignLibManager;
                resSubModule.SubModuleType = DefineEnum.TerrainType.MARSH;
                resSubModule.Amount = moduleEntity.MarshRate / 100;
                resModule.AddChild(resSubModule, -1);
            }
            if (moduleEntity.IsCheckedMountainRate)
            {
                ResSubModuleEntity resSubModule = new ResSubModuleEntity();
                resSubModule.Expanded = true;
                resSubModule.LibManager = m_standardDesignLibManager;
                resSubModule.SubModuleType = DefineEnum.TerrainType.MOUNTAIN;
                resSubModule.Amount = moduleEntity.MountainRate / 100;
                resModule.AddChild(resSubModule, -1);
            }
            if (moduleEntity.IsCheckedDesertRate)
            {
                ResSubModuleEntity resSubModule = new ResSubModuleEntity();
                resSubModule.Expanded = true;
                resSubModule.LibManager = m_standardDesignLibManager;
                resSubModule.SubModuleType = DefineEnum.TerrainType.DESERT;
                resSubModule.Amount = moduleEntity.DesertRate / 100;
                resModule.AddChild(resSubModule, -1);
            }
        }
        /// <summary>
        /// 添加标准设计
        /// </summary>
        private void menuItemAddCombination_Click(object sender, EventArgs e)
        {
            // Creates an empty standard design (blank code, name and unit) and inserts it at the
            // current position.
            ResStandardDesignEntity entity = new ResStandardDesignEntity();
            entity.Code = "";
            entity.Name = "";
            entity.Unit = "";

            if (!InsertStandardDesign(entity))
            {
                PopMessage.PopupMessage("此处不能新增");
                return;
            }
            IsModify = true;
        }
        /// <summary>
        /// 修改模块的地形
        /// </summary>
        private void buttonModifyModule_Click(object sender, EventArgs e)
        {
            // Acts on the last selected object and does nothing unless that object is a module.
            ResModuleEntity resModuleEntity = m_lastSelectObject as ResModuleEntity;
            if (resModuleEntity == null) return;
            FormTerrain fromTerrain = new FormTerrain(resModuleEntity);
            // Only a Yes result from the terrain dialog applies the changes.
            if (fromTerrain.ShowDialog() != DialogResult.Yes) return;
            ModifyModuleEntity(fromTerrain.TerrainFactor, resModuleEntity);
            // The module is recalculated after its terrain is changed, and the grid is repopulated
            // so the new values show.
            resModuleEntity.Calculate();
            IsModify = true;
            m_c1FlexGridExtendStandardDesign.Populate(true, false);
        }
        #endregion
    }
}
