/*
 * Part of the material-analysis user control that rewrites material and equipment prices and
 * remarks, either from the resource library panel or from an imported Excel workbook, and also
 * handles row location, permission locking and teardown. Price changes are never written to
 * entities directly: each change becomes a ChangeValueCommand through m_changeValueOperation, and
 * the commands are grouped into one BatchOperationCommand on m_commandManager, so a whole refresh
 * is undone or redone as one step. The Refresh helpers only append to a list the caller passes in,
 * so the caller must wrap and submit that list. m_ucResource supplies library entries by code, and
 * the right-hand grid and tab text decide which list a menu action works on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseInterface;
using Base.BaseSetting;
using Base.CustomControls;
using Business.Command;
using Business.CalculateFeeTable;
using C1.Win.C1FlexGrid;
using UI.ResourceManager;
using Model.FeeTableModel;
using Model.ProjectModel;
using Model.ResourceModel;
using Business.CalculateQuantity;
using UI.Project.QuantityEdit;
using ExportTool;
using Data.DataAccess;
using UI.Project.CommonForm;

namespace UI.Project.ProjectFee
{
    /// <summary>
    /// 项目费用用户控件
    /// </summary>
    public partial class UserControlMaterialAnalysis : BaseUserControl, IResourceOwner
    {
        #region 超范围材料刷新价格
        //刷新超范围材料价格
        private void CorrectMaterialPrice(List<MaterialEntityLst> materialEntityLstList)
        {
            // A null list means nothing is selected, so nothing changes.
            if (materialEntityLstList == null)
            {
                return;
            }
            List<Base.BaseInterface.ICommand> commandList = new List<Base.BaseInterface.ICommand>();
            // Only groups flagged out of range that have a nonzero library price are corrected.
            // With two such groups of three entries each, six remark commands and six price
            // commands are queued.
            foreach (MaterialEntityLst materialEntityLst in materialEntityLstList)
            {
                if (materialEntityLst.IsOutOfRange && materialEntityLst.MarketPriceInLib != 0)
                {
                    // A group holds every material with the same code, so all of them get the same
                    // price and the same remark.
                    foreach (MaterialEntity material in materialEntityLst)//遍历编码相同的材料
                    {
                        commandList.Add(new ChangeValueCommand(m_changeValueOperation, material, "Remark", material.Remark, materialEntityLst.PriceName));       //备注
                        commandList.Add(new ChangeValueCommand(m_changeValueOperation, material, "MatMarketPrice", material.MatMarketPrice, materialEntityLst.MarketPriceInLib));//价格
                    }
                }
            }
            // An empty selection, or one with no qualifying group, queues nothing. That case adds
            // no empty batch to the undo history and skips the redraw.
            if (commandList.Count > 0)
            {
                // Submitting all changes as one batch makes a single undo restore every remark and
                // price together. The redraw that follows shows the new values in the right grid.
                m_commandManager.AddCommand(new BatchOperationCommand(commandList, true));
                ShowRightData(true);
            }
        }
        //刷新超范围设备材料价格

        private void CorrectEquipmentPrice(List<EquipmentEntityLst> equipmentEntityLstList)
        {
            // As in the material path, a null list means nothing is selected and nothing changes.
            if (equipmentEntityLstList == null)
            {
                return;
            }
            List<Base.BaseInterface.ICommand> commandList = new List<Base.BaseInterface.ICommand>();
            foreach (EquipmentEntityLst equipmentEntityLst in equipmentEntityLstList)
            {
                // Equipment uses the same rule as materials: out-of-range groups with a nonzero
                // library price. The price goes into EquMarketPrice instead of MatMarketPrice.
                if (equipmentEntityLst.IsOutOfRange && equipmentEntityLst.MarketPriceInLib != 0)
                {
                    foreach (EquipmentEntity equipment in equipmentEntityLst)//遍历编码相同的材料
                    {
                        commandList.Add(new ChangeValueCommand(m_changeValueOperation, equipment, "Remark", equipment.Remark, equipmentEntityLst.PriceName));//备注
                        commandList.Add(new ChangeValueCommand(m_changeValueOperation, equipment, "EquMarketPrice", equipment.EquMarketPrice, equipmentEntityLst.MarketPriceInLib));//价格
                    }
                }
            }
            // As with materials, a redraw and an undo entry happen only when at least one command
            // was queued.
            if (commandList.Count > 0)
            {
                m_commandManager.AddCommand(new BatchOperationCommand(commandList, true));
                ShowRightData(true);
            }
        }
        #endregion

        #region 刷新材料价格
        /// <summary>
        /// Appends to the two caller-owned lists in table order: build, install, backout, cables,
        /// overhead lines, then main. Entries already in the lists are kept, so callers normally
        /// pass empty lists.
        /// </summary>
        private void GetAllMaterialEquipment(List<MaterialEntity> materialList, List<EquipmentEntity> equipmentList)
        {
            GetMaterialEquipmentByCatalog(m_project.BuildQuantityTable, materialList, equipmentList);
            GetMaterialEquipmentByCatalog(m_project.InstallQuantityTable, materialList, equipmentList);
            GetMaterialEquipmentByCatalog(m_project.BackoutQuantityTable, materialList, equipmentList);
            GetMaterialEquipmentByCatalog(m_project.CablesQuantityTable, materialList, equipmentList);
            GetMaterialEquipmentByCatalog(m_project.OverheadLinesQuantityTable, materialList, equipmentList);

            GetMaterialEquipmentByCatalog(m_project.MainQuantityTable, materialList, equipmentList);
        }
        /// <summary>
        /// Recursively sorts a quantity tree into materials and equipment and leaves out anything
        /// under settlement lock.
        /// </summary>
        private void GetMaterialEquipmentByCatalog(QuantityBaseEntity quantity, List<MaterialEntity> materialList, List<EquipmentEntity> equipmentList)
        {
            switch (quantity.TypeID)
            {
                case Base.BaseData.DefineEnum.QuantityType.MATERIAL:
                    // A locked leaf is left out, so its price is never refreshed.
                    if (quantity.IsSettlementLock)
                    {
                        return;
                    }
                    materialList.Add(quantity as MaterialEntity);
                    break;
                case Base.BaseData.DefineEnum.QuantityType.EQUIPMENT:
                    if (quantity.IsSettlementLock)
                    {
                        return;
                    }
                    equipmentList.Add(quantity as EquipmentEntity);
                    break;
                // Any node that is neither material nor equipment is treated as a folder. A locked
                // child is skipped before the recursion, so its whole subtree is pruned. The lock
                // of the node passed in at the top is not checked here.
                default:
                    foreach (QuantityBaseEntity childQuantity in quantity.Children)
                    {
                        if (childQuantity.IsSettlementLock)
                        {
                            continue;
                        }
                        GetMaterialEquipmentByCatalog(childQuantity, materialList, equipmentList);
                    }
                    break;
            }
        }
        /// <summary>
        /// Queues remark and price commands for each material whose code has library entries, but
        /// does not run them. The caller submits the list.
        /// </summary>
        private void RefreshMaterialPrice(List<MaterialEntity> materialList, List<string> priceID, List<Base.BaseInterface.ICommand> commandList)
        {
            // Without the resource panel, the user gets a message and no commands are added.
            if (null == m_ucResource)
            {
                PopMessage.PopupMessage("资源面板对象为空");
                return;
            }
            List<ResMaterialEntity> resMaterialEntityList;
            decimal price;
            foreach (MaterialEntity material in materialList)
            {
                resMaterialEntityList = m_ucResource.GetMaterialEntityByCode(material.Code);
                if (resMaterialEntityList == null || resMaterialEntityList.Count == 0)
                {
                    continue;
                }
                // Takes the first library entry that has a nonzero price for the given price IDs
                // and matches name, code, specification and unit. The break stops later entries
                // from overriding it. A material with no such entry keeps its current price.
                foreach (ResMaterialEntity resMaterialEntity in resMaterialEntityList)
                {
                    price = resMaterialEntity.GetMaterialPricebyID(priceID);
                    if (price != 0 && Check(material, resMaterialEntity))
                    {
                        string strChangePrice = resMaterialEntity.GetPriceNameByID(priceID);
                        commandList.Add(new ChangeValueCommand(m_changeValueOperation, material, "Remark", material.Remark, strChangePrice));
                        commandList.Add(new ChangeValueCommand(m_changeValueOperation, material, "MatMarketPrice", material.MatMarketPrice, price));
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Queues one command per entity that sets the property named by strKey from strOldValue to
        /// strValue. Every entity gets the same old value, and each item must be a MaterialEntity,
        /// because the foreach cast throws InvalidCastException for any other type.
        /// </summary>
        private void RefreshMaterialInfo(List<QuantityBaseEntity> quantityBaseList, string strOldValue, string strValue, string strKey, List<Base.BaseInterface.ICommand> commandList)
        {
            if (null == m_ucResource)
            {
                PopMessage.PopupMessage("资源面板对象为空");
                return;
            }
            foreach (MaterialEntity material in quantityBaseList)
            {
                commandList.Add(new ChangeValueCommand(m_changeValueOperation, material, strKey, strOldValue, strValue));
            }
        }

        /// <summary>
        /// Returns true on the first library entry matching all four fields and fills both ref
        /// values from it. Unlike RefreshMaterialPrice, a zero price still counts as found. A null
        /// or empty lookup, or no match, returns false and leaves price and priceName unchanged.
        /// </summary>
        private bool GetPriceInLib(MaterialEntity material, List<string> priceIdList, ref decimal price, ref string priceName)
        {
            List<ResMaterialEntity> resMaterialEntityList = m_ucResource.GetMaterialEntityByCode(material.Code);
            if (resMaterialEntityList == null)
            {
                return false;
            }
            foreach (ResMaterialEntity resMaterialEntity in resMaterialEntityList)
            {
                if (Check(material, resMaterialEntity))
                {
                    price = resMaterialEntity.GetMaterialPricebyID(priceIdList);
                    priceName = resMaterialEntity.GetPriceNameByID(priceIdList);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Equipment is looked up with the same material lookup by code and matched with the same
        /// four-field rule.
        /// </summary>
        private bool GetPriceInLib(EquipmentEntity equipment, List<string> priceIdList, ref decimal price, ref string priceName)
        {
            List<ResMaterialEntity> resMaterialEntityList = m_ucResource.GetMaterialEntityByCode(equipment.Code);
            if (resMaterialEntityList == null)
            {
                return false;
            }
            foreach (ResMaterialEntity resMaterialEntity in resMaterialEntityList)
            {
                if (Check(equipment, resMaterialEntity))
                {
                    price = resMaterialEntity.GetMaterialPricebyID(priceIdList);
                    priceName = resMaterialEntity.GetPriceNameByID(priceIdList);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Differs from the material refresh in one way: only EquMarketPrice is queued, and the
        /// remark is left alone.
        /// </summary>
        private void RefreshEquipmentPrice(List<EquipmentEntity> equipmentList, List<string> priceID, List<Base.BaseInterface.ICommand> commandList)
        {
            if (null == m_ucResource)
            {
                PopMessage.PopupMessage("资源面板对象为空");
                return;
            }
            List<ResMaterialEntity> resMaterialEntityList;
            decimal price;
            foreach (EquipmentEntity equipment in equipmentList)
            {
                resMaterialEntityList = m_ucResource.GetMaterialEntityByCode(equipment.Code);
                if (resMaterialEntityList == null || resMaterialEntityList.Count == 0)
                {
                    continue;
                }
                foreach (ResMaterialEntity resMaterialEntity in resMaterialEntityList)
                {
                    price = resMaterialEntity.GetMaterialPricebyID(priceID);
                    // The first entry with a nonzero price that matches all four fields wins, and
                    // the break ends the search for this item.
                    if (price != 0 && Check(equipment, resMaterialEntity))
                    {
                        commandList.Add(new ChangeValueCommand(m_changeValueOperation, equipment, "EquMarketPrice", equipment.EquMarketPrice, price));
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// All four fields must be equal by ==. An entry with the same code but a different
        /// specification or unit is rejected, which lets one code carry several library entries.
        /// </summary>
        private bool Check(MaterialEntity material, ResMaterialEntity resMaterial)
        {
            return material.Name == resMaterial.MaterialName && material.Code == resMaterial.MaterialCode
            && material.Specification == resMaterial.ItemSpec && material.Unit == resMaterial.Unit;
        }
        private bool Check(EquipmentEntity equipment, ResMaterialEntity resEquipment)
        {
            return equipment.Name == resEquipment.MaterialName && equipment.Code == resEquipment.MaterialCode
            && equipment.Specification == resEquipment.ItemSpec && equipment.Unit == resEquipment.Unit;
        }
        #endregion
        #region 定位查询
        private void LocationQuantity(QuantityBaseEntity curQty)
        {
            int index;
            // The active tab's text decides which list is searched. Any other tab leaves the
            // selection unchanged.
            switch (c1DockingTabRight.SelectedTab.Text)
            {
                case "主材列表":
                    index = 1;//从0开始，第一行是用途和排序
                    {
                        // The scan stops at the first row whose group contains the entity. If no
                        // row contains it, the current row stays selected.
                        for (; index < c0FlexGridExtendRight.Rows.Count; index++)
                        {
                            MaterialEntityLst materialLst = c0FlexGridExtendRight.Rows[index].UserData as MaterialEntityLst;
                            if (materialLst.Contains(curQty))//材料重复，设备编码不可能重复，所以不用检查是否为同一个对象
                            {
                                c0FlexGridExtendRight.Row = index;
                                return;
                            }
                        }
                    }
                    break;
                case "设备列表":
                    index = 1;
                    {
                        for (; index < c0FlexGridExtendRight.Rows.Count; index++)
                        {
                            EquipmentEntityLst equipmentLst = c0FlexGridExtendRight.Rows[index].UserData as EquipmentEntityLst;
                            if (equipmentLst.Contains(curQty))//材料重复，设备编码不可能重复，所以不用检查是否为同一个对象
                            {
                                c0FlexGridExtendRight.Row = index;
                                return;
                            }
                        }
                    }
                    break;
            }
        }
        #endregion
        #region 列表导出
        private string GetTemplateFilePath()
        {
            // IMP and MAIN projects share the main/imp template folder, and every other type uses
            // the EDE folder. The file name is the same in both.
            switch (m_project.BaseInfo.ProjectPropertyInfo.ProjectType)
            {
                case Base.BaseData.DefineEnum.ProjectType.IMP:
                case Base.BaseData.DefineEnum.ProjectType.MAIN:
                    return SystemPath.MainImpExcelExportTemplatePath + "\\材料清册导出模板.xls";
                default:
                    return SystemPath.EDEExcelExportTemplatePath + "\\材料清册导出模板.xls";
            }


        }
        #endregion
        #region 清除命令
        /// <summary>
        /// Clears the undo and redo history. With no command manager, the call does nothing.
        /// </summary>
        public void ClearCommandManager()
        {
            if (null != m_commandManager)
            {
                m_commandManager.ClearCommand();
            }
        }
        #endregion

        #region 右侧表格选择材料
        private void ToolStripMenuItemUsedPriceInLib_Click(object sender, EventArgs e)
        {
            // Each tab reads the selection as its own group type, so the material and equipment
            // corrections never see each other's rows.
            switch (c1DockingTabRight.SelectedTab.Text)
            {
                case "主材列表":
                    {
                        List<MaterialEntityLst> materialLst = c0FlexGridExtendRight.GetSelectItemList<MaterialEntityLst>();

                        CorrectMaterialPrice(materialLst);
                    }
                    break;
                case "设备列表":
                    {
                        List<EquipmentEntityLst> equipmentLst = c0FlexGridExtendRight.GetSelectItemList<EquipmentEntityLst>();

                        CorrectEquipmentPrice(equipmentLst);
                    }
                    break;
            }
        }
        #endregion
        #region 窗体锁定
        private void SetFormLock(ProjectEntity project)
        {
            if (project == null)
            {
                return;
            }
            // Editing is enabled only with read-write authority.
            m_UIEnable = (project.Password.Authority == PasswordEntity.PassWordAuthorityType.READ_WRITE);
            // The loop casts every drop-down entry to ToolStripMenuItem, so the batch-set menu
            // must hold only menu items.
            foreach (ToolStripMenuItem menuItem in dropDownButtonBatchSet.DropDownItems)
            {
                menuItem.Enabled = m_UIEnable;
            }
            // Combined with the old state by AND, this line can only disable the refresh button. A
            // button disabled elsewhere stays disabled even with read-write authority.
            toolStripRefresh.Enabled = toolStripRefresh.Enabled && m_UIEnable;
            // Runs after m_UIEnable is set, so the other controls use the new permission.
            SetControlEnable();
        }
        #endregion

        #region 窗体关闭
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The base handler runs first. Any exception from unsubscribing is then swallowed so
            // the references below are still released.
            base.OnHandleDestroyed(e);
            try
            {
                RemoveAllEvent();//移除事件           
            }
            catch (Exception)
            {

            }
            // Dropping the panel reference means the price helpers report the panel as missing
            // from now on.
            m_ucResource = null;
            if (null != m_buttonToTip)
            {
                m_buttonToTip.Dispose();
                m_buttonToTip = null;
            }
        }
        /// <summary>
        /// Each removal builds a new delegate instance. Delegates compare equal when they have the
        /// same target and method, so the matching subscription is still removed.
        /// </summary>
        private void RemoveAllEvent()
        {
            ///快速定位快捷菜单
            m_c1FlexGridExtendCatalog.UpdateDataEvent -= new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridExtendCatalog_UpdateDataEvent);
            m_c1FlexGridExtendCatalog.Click -= new EventHandler(c1FlexGridExtendCatalog_Click);

            m_c1FlexGridExtendCatalog.AfterCollapse -= new RowColEventHandler(m_c1FlexGridExtendCatalog_AfterCollapse);
            m_currentUICommand.OnActiveEvent -= new UIEventCommand.OnActivateEventHandler(m_uCommand_OnActiveEvent);
            m_currentUICommand.OnLeaveControlEvent -= new UIEventCommand.OnLeaveEventHandle(m_currentUICommand_OnLeaveControlEvent);
            m_currentUICommand.OnRefreshSettlementEvent -= new UIEventCommand.OnRefreshSettlementHandle(m_currentUICommand_OnRefreshSettlementEvent);
            toolStripRefresh.MouseEnter -= new EventHandler(c1ButtonRefresh_MouseEnter);
            toolStripRefresh.MouseLeave -= new EventHandler(c1ButtonRefresh_MouseLeave);

            c1DockingTabRight.SelectedIndexChanged -= new EventHandler(c1DockingTabRight_SelectedIndexChanged);
            // The stuff, machine, material and equipment grids share the same three edit and click
            // handlers, so each grid is unsubscribed from all three.
            c0FlexGridExtendStuff.BeforeEdit -= new RowColEventHandler(c0FlexGridExtendRight_BeforeEdit);
            c0FlexGridExtendStuff.AfterEdit -= new RowColEventHandler(c0FlexGridExtendRight_AfterEdit);
            c0FlexGridExtendStuff.Click -= new EventHandler(c0FlexGridExtendRight_Click);
            c0FlexGridExtendMachine.BeforeEdit -= new RowColEventHandler(c0FlexGridExtendRight_BeforeEdit);
            c0FlexGridExtendMachine.AfterEdit -= new RowColEventHandler(c0FlexGridExtendRight_AfterEdit);
            c0FlexGridExtendMachine.Click -= new EventHandler(c0FlexGridExtendRight_Click);
            c0FlexGridExtendMaterial.BeforeEdit -= new RowColEventHandler(c0FlexGridExtendRight_BeforeEdit);
            c0FlexGridExtendMaterial.AfterEdit -= new RowColEventHandler(c0FlexGridExtendRight_AfterEdit);
            c0FlexGridExtendMaterial.Click -= new EventHandler(c0FlexGridExtendRight_Click);
            ToolStripMenuItemUsedPriceInLib.Click -= new EventHandler(ToolStripMenuItemUsedPriceInLib_Click);
            ToolStripMenuItemReplaceMaterial.Click -= new EventHandler(ToolStripMenuItemReplaceMaterial_Click);

            c0FlexGridExtendEquipment.BeforeEdit -= new RowColEventHandler(c0FlexGridExtendRight_BeforeEdit);
            c0FlexGridExtendEquipment.AfterEdit -= new RowColEventHandler(c0FlexGridExtendRight_AfterEdit);
            c0FlexGridExtendEquipment.Click -= new EventHandler(c0FlexGridExtendRight_Click);

            c1ButtonUndo.Click -= new EventHandler(c1ButtonUndo_Click);
            c1ButtonRedo.Click -= new EventHandler(c1ButtonRedo_Click);
            comboBoxColumnFilter.SelectedIndexChanged -= new EventHandler(comboBoxColumnFilter_SelectedIndexChanged);

            //批量设置
            menuItemBatchSetProvider.Click -= new EventHandler(menuItemBatchSetProvider_Click);
            menuItemBatchSetTaxType.Click -= new EventHandler(menuItemBatchSetTaxType_Click);
            menuItemBatchSetWeight.Click -= new EventHandler(menuItemBatchSetWeight_Click);
            menuItemBatchSetTransportType.Click -= new EventHandler(menuItemBatchSetTransportType_Click);
            menuItemBatchSetTransportRate.Click -= new EventHandler(menuItemBatchSetTransportRate_Click);
            menuItemBatchSetModulas.Click -= new EventHandler(menuItemBatchSetModulas_Click);
            menuItemBatchSetWastage.Click -= new EventHandler(menuItemBatchSetWastage_Click);
            menuItemBatchSetTranPortFee.Click -= new EventHandler(menuItemBatchSetTranPortFee_Click);
            menuItemBatchSetCustodyFee.Click -= new EventHandler(menuItemBatchSetCustodyFee_Click);
            //导出
            toolStripExport.Click -= new EventHandler(c1ButtonExportList_Click);
            toolStripRefresh.Click -= new EventHandler(c1ButtonRefresh_Click);
            c1ButtonShowSettlement.Click -= new EventHandler(c1ButtonShowSettlement_Click);
            c1ButtonLocation.Click -= new EventHandler(c1ButtonLocation_Click);
            c1ButtonLocationStandardDesign.Click -= new EventHandler(c1ButtonLocationStandardDesign_Click);
            c1DockingTabLeft.SelectedIndexChanged -= new EventHandler(c1DockingTabLeft_SelectedIndexChanged);
            // The Load handler is removed as well, so a later recreated handle does not load again
            // through it.
            Load -= new EventHandler(UserConrolMaterialAnalysis_Load);
            c0FlexGridExtendBelow.BeforeEdit -= new RowColEventHandler(c0FlexGridExtendBelow_BeforeEdit);
            c0FlexGridExtendBelow.AfterEdit -= new RowColEventHandler(c0FlexGridExtendBelow_AfterEdit);
        }
        #endregion

        #region 实现资源窗体拥有者的接口IResourceOwner
        /// <summary>
        /// Implements IResourceOwner: returns the panel's material library manager only when the
        /// requested path is the same file as its library path, compared with FilePathEquals.
        /// Otherwise it returns null.
        /// </summary>
        public object GetResourceByPath(string path)
        {
            if (m_ucResource.GetMaterialLibManager() != null && Base.BaseSetting.CommonFunctions.FilePathEquals(path, m_ucResource.GetMaterialLibManager().MaterialLibPath))
            {
                return m_ucResource.GetMaterialLibManager();
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region 刷新价格、导出、导入
        /// <summary>
        /// Exports data so that prices can be edited outside the program and imported again through
        /// the Excel refresh.
        /// </summary>
        private void menuItemExportLib_Click(object sender, EventArgs e)
        {
            Export4refreshPrice();
        }

        private void menuItemExcelRefreshPrice_Click(object sender, EventArgs e)
        {
            // The dialog is given a help page, the Excel filter and the application folder as its
            // start location.
            FormFileOpen dlgExcelOpen = new FormFileOpen(
                            Base.BaseSetting.SystemPath.ApplicationPath + @"\Help\主辅分析-导入Excel材料.htm",
                            SystemPath.EXCEL_FILE_FILTER,
                            SystemPath.ApplicationPath);
            if (dlgExcelOpen.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string filename = dlgExcelOpen.GetFileName();
                if (filename == string.Empty)
                {
                    return;
                }

                // Reads every worksheet, only up to column 14.
                ExcelFileInfo outputData = ExcelUtil.GetDataFromWorkSheet(new ExcelFileImportInfo() 
                { filePath = filename, endCol = 14 });
                // A null result means the file could not be read, for example because it is open
                // elsewhere. A result with no sheets means nothing useful was found. Both cases
                // stop after a message.
                if (outputData == null || outputData.SheetInfoList.Count == 0)
                {
                    if (null == outputData)
                    {
                        PopMessage.PopupMessage("读取EXCEL文件失败，如果该文件被打开编辑，请关闭后重试！");
                    }
                    else { PopMessage.PopupMessage("选择的EXCEL文件，没有读取到有用数据！"); }
                    return;
                }

                try
                {
                    var firstSheetInfo = outputData.SheetInfoList[0];
                    DataTable dtTemp = firstSheetInfo.source;

                    // The first sheet is checked before the column dialog because its columns fill
                    // that dialog. A bad first sheet cancels the whole import.
                    if (!checkImportExcelIsCorrect(dtTemp))
                    {
                        PopMessage.PopupMessage("EXCEL格式不正确，导入不成功！");
                        return;
                    }

                    FormSelectColumn formSC = new FormSelectColumn(dtTemp, "请选择需要刷新的内容", true);

                    DialogResult dlgResult = formSC.ShowDialog(this);
                    if (dlgResult != DialogResult.OK)
                    {
                        return;
                    }
                    // The chosen column settings apply to every sheet. Columns marked not visible
                    // are stripped from each sheet before its data is used.
                    DataList<Base.BaseData.DefineColumn> refreshInfos = formSC.ColumnList;
                    Base.CustomControls.ProgressBarExtend.Show(true);

                    DataTable sheetData;
                    // Each sheet is checked again on its own. A bad sheet is reported and skipped
                    // while the others are still imported.
                    foreach (SheetInfo sheetInfo in outputData.SheetInfoList)
                    {
                        sheetData = sheetInfo.source;
                        if (!checkImportExcelIsCorrect(sheetData))
                        {
                            PopMessage.PopupMessage(string.Format("工作表【{0}】，格式不正确！", sheetInfo.sheelName));
                            continue;
                        }
                        Base.CustomControls.ProgressBarExtend.UpdateStatus(100, 70, "正在刷新设备材料信息", true);
                        // Removes the unchecked columns from the sheet's own DataTable, so only
                        // the chosen fields reach the refresh.
                        deleteNotRefreshInfo(ref sheetData, refreshInfos);
                        RefreshMaterialEquipmentPrice(sheetData);//材料刷新
                        Base.CustomControls.ProgressBarExtend.UpdateStatus(100, 100, "完成刷新设备材料信息", true);

                        // After each sheet, the project is marked edited, the grid is redrawn,
                        // control states are reset and the project quantities are recomputed, so
                        // later sheets work on updated totals.
                        m_project.IsEdit = true;
                        ShowRightData(true);
                        SetControlEnable();
                        QuantityEditCommon.StatProjectQuantity(m_project);
                    }
                    Base.CustomControls.ProgressBarExtend.Hide();
                    PopMessage.PopupMessage("刷新设备材料信息完成！");
                }
                catch (Exception ex)
                {
                    Base.CustomControls.ProgressBarExtend.Hide();
                    PopMessage.WriteLog(ex);
                }
            }
        }

        /// <summary>
        /// Removes every column the user left unchecked, ignoring names the table does not have. A
        /// null selection keeps all columns. The table is changed in place.
        /// </summary>
        private void deleteNotRefreshInfo(ref System.Data.DataTable dtTemp, DataList<DefineColumn> refreshInfos)
        {
            if (refreshInfos == null)
                return;
            foreach (var column in refreshInfos)
            {
                if (!column.Visable && dtTemp.Columns.Contains(column.Name))
                {
                    dtTemp.Columns.Remove(column.Name);
                }
            }

        }

        /// <summary>
        /// Valid only when the table exists and has all seven required headers: code, name,
        /// supplementary specification, unit, unit price, supply type and remark. Extra columns are
        /// allowed.
        /// </summary>
        private bool checkImportExcelIsCorrect(DataTable dtTemp)
        {
            bool blCheck = !(dtTemp == null || !dtTemp.Columns.Contains("编码") ||
                !dtTemp.Columns.Contains("名称") || !dtTemp.Columns.Contains("补充规格")
                || !dtTemp.Columns.Contains("单位") || !dtTemp.Columns.Contains("单价")
                || !dtTemp.Columns.Contains("供应类型") || !dtTemp.Columns.Contains("备注"));
            return blCheck;
        }
        #endregion

    }
}
