/*
 * Displays and edits a standard design library in three linked grids: a catalog, a module list and
 * a detail list of quantities. Show opens the library file, or reuses the one already loaded,
 * through StandardDesignLibManager, then rebuilds the grid headers and binds the catalog. Save
 * requests arrive with a file path and are handled by SaveImpl, which saves and then reloads. LSM
 * add, remove and replace events from the resource manager change the LsmList of the ration
 * selected in the detail grid, at the LSM selected in the ration detail control. The manager's
 * ReadOnly flag gates every edit, edits set IsModify, and RemoveAllEvent detaches the handlers
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Base.BaseSetting;
using Model.ResourceModel;
using UI.Project.CommonForm;
using UI.Project.ProjectInfo;
using System.IO;
using Base.CustomControls;

namespace UI.Resource.TypicalCostLib
{
    #region 初始化
    public partial class UserControlTypicalStandardDesignLib
    {
        #region  事件的增减
        /// <summary>
        /// 节点更新方法
        /// </summary>
        private void RemoveAllEvent()
        {
            // Detaches the handlers on the grids, child controls, buttons, menus, the resource
            // manager and the save event. Removing with a freshly created delegate works because
            // delegate equality compares target and method, and removing a handler that was never
            // added does nothing.
            m_c1FlexGridExtendCatalog.UpdateDataEvent -= new C1FlexGridExtend<ResStandardDesignCatalogEntity>.UpdateDataHandle(UpdateCatalogNode);

            this.m_c1FlexGridExtendCatalog.Click -= new EventHandler(Catalog_Click);
            this.m_c1FlexGridExtendCatalog.BeforeRowColChange -= new RangeEventHandler(Catalog_BeforeRowColChange);
            this.m_c1FlexGridExtendCatalog.AfterRowColChange -= new RangeEventHandler(Catalog_AfterRowColChange);
            this.m_c1FlexGridExtendCatalog.BeforeEdit -= new RowColEventHandler(Catalog_BeforeEdit);
            this.m_c1FlexGridExtendCatalog.AfterEdit -= new RowColEventHandler(Catalog_AfterEdit);
            this.m_c1FlexGridExtendCatalog.AfterCollapse -= new RowColEventHandler(Catalog_AfterCollapse);

            m_c1FlexGridExtendDetail.UpdateDataEvent -= new C1FlexGridExtend<ResQuantityBaseEntity>.UpdateDataHandle(UpdateStandardDesignDetail);

            this.m_c1FlexGridExtendDetail.Click -= new EventHandler(StandardDesignDetail_Click);
            this.m_c1FlexGridExtendDetail.BeforeRowColChange -= new RangeEventHandler(Quantity_BeforeRowColChange);
            this.m_c1FlexGridExtendDetail.AfterRowColChange -= new RangeEventHandler(Quantity_AfterRowColChange);
            this.m_c1FlexGridExtendDetail.BeforeEdit -= new RowColEventHandler(StandardDesignDetail_BeforeEdit);
            this.m_c1FlexGridExtendDetail.AfterEdit -= new RowColEventHandler(StandardDesignDetail_AfterEdit);
            this.m_c1FlexGridExtendDetail.StartEdit -= new RowColEventHandler(StandardDesignDetail_EnterCell);

            this.richTextBoxModuleDesc.TextChanged -= new EventHandler(richTextBoxModuleDesc_TextChanged); 

            m_c1FlexGridExtendStandardDesign.UpdateDataEvent -= new C1FlexGridExtend<ResStandardDesignCatalogEntity>.UpdateDataHandle(UpdateStandardDesign);

            this.m_c1FlexGridExtendStandardDesign.Click -= new EventHandler(StandardDesign_Click);
            this.m_c1FlexGridExtendStandardDesign.BeforeRowColChange -= new RangeEventHandler(StandardDesign_BeforeRowColChange);
            this.m_c1FlexGridExtendStandardDesign.AfterRowColChange -= new RangeEventHandler(StandardDesign_AfterRowColChange);
            this.m_c1FlexGridExtendStandardDesign.BeforeEdit -= new RowColEventHandler(StandardDesign_BeforeEdit);
            this.m_c1FlexGridExtendStandardDesign.AfterEdit -= new RowColEventHandler(StandardDesign_AfterEdit);

            m_userControlRationQuantityDetial.LsmValueChange -= new LsmValueChangeHnadle(LsmValueChange);

            TransferEntity.postSaveEvent -= new PostSaveDelegate(SaveImpl);
            m_resourceManager.AddResourceDataEvent -= new AddResourceDataHandle(AddResourceDataImpl);

            m_resourceManager.AddLSMEvent -= new AddLSMHandle(AddLSMImpl);
            m_resourceManager.RemoveLSMEvent -= new RemoveLSMHandle(RemoveLSMImpl);
            m_resourceManager.ReplaceLSMEvent -= new ReplaceLSMHandle(ReplaceLSMImpl);
            // InitHeader adds this double-click handler only for editable libraries; if it was
            // never added, removing it here does nothing.
            m_c1FlexGridExtendDetail.DoubleClick -= new EventHandler(StandardDesignDetail_DoubleClick);

            // These cost sub-control references can be null at this point, and using -= through a
            // null reference would throw NullReferenceException, so each one is checked first.
            if (m_userControlStandardCost != null)
            {
                m_userControlStandardCost.OnValueChanged -= new OnValueChangedNote(CostValueChanged);
            }
            if (m_userControlModuleCost != null)
            {
                m_userControlModuleCost.OnValueChanged -= new OnValueChangedNote(CostValueChanged);
            }
            if (m_userControlTypicalGeneralConditions != null)
            {
                m_userControlTypicalGeneralConditions.OnValueChanged -= new OnValueChangedNote(CostValueChanged);
            }
            if (m_userControlTypicalInstallModuleFee != null)
            {
                m_userControlTypicalInstallModuleFee.OnValueChanged -= new OnValueChangedNote(CostValueChanged);
            }
            if (m_userControlTypicalBuildModuleFee != null)
            {
                m_userControlTypicalBuildModuleFee.OnValueChanged -= new OnValueChangedNote(CostValueChanged);
            }
            if (m_userControlTypicalLengthIndicator != null)
            {
                m_userControlTypicalLengthIndicator.OnValueChanged -= new OnValueChangedNote(CostValueChanged);
            }


            buttonAddSibling.Click -= new EventHandler(buttonAddSibling_Click);
            buttonAddChild.Click -= new EventHandler(buttonAddChild_Click);
            buttonMoveUp.Click -= new EventHandler(buttonMoveUp_Click);
            buttonMoveDown.Click -= new EventHandler(buttonMoveDown_Click);
            buttonDelete.Click -= new EventHandler(buttonDelete_Click);
            buttonSetSubentry.Click -= new EventHandler(buttonSetSubentry_Click);
            buttonModifyModule.Click -= new EventHandler(buttonModifyModule_Click);
            c1ButtonParaSetting.Click -= new EventHandler(c1ButtonParaSetting_Click);
            c1ButtonExport.Click -= new EventHandler(c1ButtonExport_Click);
            c1DockingTabDetail.SelectedIndexChanged -= new EventHandler(c1DockingTabDetail_SelectedIndexChanged);


            contextMenuStandardDesignList.Opening -= new System.ComponentModel.CancelEventHandler(contextMenuStandardDesignList_Opening);
            menuItemDelete.Click -= new EventHandler(toolStripMenuItemStandardDesignRemove_Click);
            ToolStripMenuItemCopy.Click -= new EventHandler(ToolStripMenuItemCopy_Click);
            ToolStripMenuItemPaste.Click -= new EventHandler(ToolStripMenuItemPaste_Click);
            menuItemImportCombo.Click -= new EventHandler(menuItemImportCombo_Click);
            menuItemImportModule.Click -= new EventHandler(menuItemImportModule_Click);
            menuItemRefreshCatalog.Click -= new EventHandler(menuItemRefreshCatalog_Click);
            menuItemRefreshName.Click -= new EventHandler(menuItemRefreshName_Click);
            menuItemRefreshTypeAndDesc.Click -= new EventHandler(menuItemRefreshTypeAndDesc_Click);
            menuItemRefreshTable1And2.Click -= new EventHandler(menuItemRefreshTable1And2_Click);
            menuItemRefreshTable3.Click -= new EventHandler(menuItemRefreshTable3_Click);
            menuItemRefreshCurrTable1And2.Click -= new EventHandler(menuItemRefreshCurrTable1And2_Click);
            menuItemRefreshCurrTable3.Click -= new EventHandler(menuItemRefreshCurrTable3_Click);
            menuItemRefreshExcel.Click -= new EventHandler(menuItemRefreshExcel_Click);
            menuItemRefresh100.Click -= new EventHandler(menuItemRefresh100_Click);
            menuItemAddCombination.Click -= new EventHandler(menuItemAddCombination_Click);
            contextMenuStandardDesignDetail.Opening -= new System.ComponentModel.CancelEventHandler(contextMenuStandardDesignDetail_Opening);
            toolStripMenuItemBill.Click -= new EventHandler(toolStripMenuItemBill_Click);
            menuItemAddRation.Click -= new EventHandler(menuItemAddRation_Click);
            menuItemAddMaterial.Click -= new EventHandler(menuItemAddMaterial_Click);
            menuItemAddEquipment.Click -= new EventHandler(menuItemAddEquipment_Click);
            ToolStripMenuItemSingleFee.Click -= new EventHandler(ToolStripMenuItemSingleFee_Click);
            menuItemDeleteDetail.Click -= new EventHandler(menuItemDeleteDetail_Click);
            toolStripMenuItemParentAmout.Click -= new EventHandler(toolStripMenuItemParentAmout_Click);
            ToolStripMenuItemDownLevel.Click -= new EventHandler(ToolStripMenuItemDownLevel_Click);
            menuItemRestoreRation.Click -= new EventHandler(menuItemRestoreRation_Click);
            ToolStripMenuItemCopyDetail.Click -= new EventHandler(ToolStripMenuItemCopyDetail_Click);
            ToolStripMenuItemPasteDetail.Click -= new EventHandler(ToolStripMenuItemPasteDetail_Click);
            contextMenuCatalog.Opening -= new System.ComponentModel.CancelEventHandler(contextMenuCatalog_Opening);
            toolStripMenuItemAdd.Click -= new EventHandler(toolStripMenuItemCatalogAdd_Click);
            toolStripMenuItemAddChild.Click -= new EventHandler(toolStripMenuItemCatalogAddChild_Click);
            toolStripMenuItemRemove.Click -= new EventHandler(toolStripMenuItemCatalogRemove_Click);
            gradientButtonCalcAll.Click -= new EventHandler(gradientButtonCalcAll_Click);
            this.Load -= new EventHandler(UserControlStandardDesignLib_Load);
        }
        #endregion

        #region 组件库相关
        /// <summary>
        /// Lib保存动作的实现
        /// </summary>
        /// <param name="filePath"></param>
        private void SaveImpl(string filePath)
        {
            // The save event carries a path, and only the instance whose loaded library has
            // exactly that path reacts. This is plain string inequality, unlike Show, which
            // compares paths with CommonFunctions.FilePathEquals.
            if (m_standardDesignLibManager.FilePath != filePath)
                return;
            // A read-only library shows a message and is never written.
            if (m_standardDesignLibManager.ReadOnly)
            {
                PopMessage.PopupMessage("此资源库为只读");
                return;
            }
            // SaveLibManager clears the modified flag only once the save succeeds, so a failed save
            // still leaves the library reported as modified.
            SaveLibManager(filePath);
            // After saving, a file larger than 2,000,000 bytes triggers a full page reset through
            // TransferForm.PostResetEvent. A smaller file is reloaded into the same manager
            // instead.
            if(CheckFileBig(filePath))
            {
                MessageBoxExtend.Show("检测到标准设计库内容较多，需要重新加载页面，请耐心等待。", "温馨提示", 5);
                TransferForm.PostResetEvent("标准设计库", filePath);
            }
            else
            {
                // Reloading replaces the in-memory library with what was just written. The
                // collect, wait for finalizers, collect sequence also reclaims objects that become
                // unreachable only after their finalizers have run.
                m_standardDesignLibManager.Load(filePath);
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
        }

        /// <summary>
        /// Returns true only when the file on disk is strictly larger than 2,000,000 bytes, so a
        /// file of exactly 2,000,000 bytes returns false. FileInfo.Length throws
        /// FileNotFoundException for a missing file, so this is called only after a save has
        /// written the file.
        /// </summary>
        private bool CheckFileBig(string fileName)
        {
            FileInfo fi = new FileInfo(fileName);
            if (fi != null && fi.Length > 2000000L)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 库文档保存并提示
        /// </summary>
        /// <param name="filePath"></param>
        private void SaveLibManager(string filePath)
        {
            // The progress bar stays up for the duration of Save and is hidden on both the success
            // and the failure branch. The outcome is reported with the saved path or a failure
            // message.
            ProgressBarExtend.Show(true);
            if (m_standardDesignLibManager.Save(filePath))
            {
                IsModify = false;
                PopMessage.PopupMessage("保存组件库成功。路径：" + filePath);
                ProgressBarExtend.Hide();
            }
            else
            {
                PopMessage.PopupMessage("保存组件库失败");
                ProgressBarExtend.Hide();
            }
        }

        /// <summary>
        /// 换算变化事件
        /// </summary>
        private void LsmValueChange()
        {     
            // Raised by the ration detail control when a conversion value changes. It repaints the
            // detail grid so the grid shows the changed values, and flags the library as unsaved.
            m_c1FlexGridExtendDetail.Update(false);
            IsModify = true;
        }
        #endregion

        #region 换算
        /// <summary>
        /// 换算增加方法
        /// </summary>
        /// <param name="LSMObject"></param>
        private void AddLSMImpl(object LSMObject)
        {
            // Accepts either one ResLSMEntity or a List<ResLSMEntity>. Any other object leaves the
            // pending list empty, so the method returns without any change.
            if(m_standardDesignLibManager.ReadOnly)
            {
                PopMessage.PopupMessage("此资源库为只读");
                return;
            }

            //是通过换算增加构件还是换算
            bool tag = true;
      
            List<ResRationLsmQuantityEntity> addRationLsm = new List<ResRationLsmQuantityEntity>();
            if (LSMObject is ResLSMEntity)
            {
                // LsmToQuantity reports through tag whether its result should be added; a result
                // is kept only when tag comes back true.
                ResRationLsmQuantityEntity resRationLsm = TypicalTransformQuantity.LsmToQuantity(LSMObject as ResLSMEntity, ref tag);
                if (tag)
                {
                    addRationLsm.Add(resRationLsm);
                }
            }
            else if (LSMObject is List<ResLSMEntity>)
            {
                List<ResLSMEntity> resLsmList = LSMObject as List<ResLSMEntity>;

                foreach (ResLSMEntity resLsm in resLsmList)
                {
                    ResRationLsmQuantityEntity resRationLsm = TypicalTransformQuantity.LsmToQuantity (resLsm, ref tag);
                    if (tag)
                    {
                        addRationLsm.Add(resRationLsm);
                    }
                }
            }

            if(addRationLsm.Count == 0)
            {
                return;
            }

            // LSMs attach only to a ration row. When no detail row is selected, or the selected
            // row is some other quantity type, nothing is added.
            ResQuantityBaseEntity selectQuantity = GetSelectDetail();
            ResRationQuantityEntity selectRation = selectQuantity as ResRationQuantityEntity;

            if (selectRation ==  null)
            {
                return;
            }

            // The insertion position is the index of the LSM selected in the detail control, or 0
            // (the front of the list) when none is selected. IndexOf returns -1 when the selected
            // LSM is not in this ration's list, and the method then aborts.
            int index = 0;
            ResRationLsmQuantityEntity selectRationLSM = m_userControlRationQuantityDetial.GetSelectLSM() ;
            if (selectRationLSM != null)
            {
                index = selectRation.LsmList.IndexOf(selectRationLSM);
            }

            if (index == -1)
            {
                return;
            }

            // Each item is inserted at the same index, so a batch lands before the selected LSM in
            // reverse order. For example, with [x, s] and s selected (index 1), adding [a, b]
            // gives [x, a, s] and then [x, b, a, s].
            foreach (ResRationLsmQuantityEntity resRationLsm in addRationLsm)
            {
                selectRation.LsmList.Insert(index,resRationLsm);
            }
            // The detail control is refreshed first so it shows the new LsmList. The ration is
            // then marked "换", and the grid update displays that mark.
            m_userControlRationQuantityDetial.RefreshRationQuantity();

            selectRation.RationTag = "换";
            m_c1FlexGridExtendDetail.Update(false);

            IsModify = true;
        }  
        
        /// <summary>
        /// Lsm移除动作的实现
        /// </summary>
        private void RemoveLSMImpl()
        {
            // Removes the LSM selected in the detail control from the selected ration. Unlike
            // adding, this needs a selection: with no selected LSM, or one that is not in this
            // ration's list, nothing changes.
            if (m_standardDesignLibManager.ReadOnly)
            {
                PopMessage.PopupMessage("此资源库为只读");
                return;
            }

            ResQuantityBaseEntity selectQuantity = GetSelectDetail();
            ResRationQuantityEntity selectRation = selectQuantity as ResRationQuantityEntity;

            if (selectRation == null)
            {
                return;
            }
            ResRationLsmQuantityEntity selectLSM = m_userControlRationQuantityDetial.GetSelectLSM();
            if (selectLSM == null)
            {
                return;
            }

            int index = selectRation.LsmList.IndexOf(selectLSM);
            if (index == -1)
            {
                return;
            }

            selectRation.LsmList.RemoveAt(index);
            m_userControlRationQuantityDetial.RefreshRationQuantity();
            // The mark is set even when the last LSM is removed, so the ration stays marked "换"
            // after any conversion edit.
            selectRation.RationTag = "换";
            m_c1FlexGridExtendDetail.Update(false);
            IsModify = true;
        }

        /// <summary>
        /// Lsm替换动作的实现
        /// </summary>
        /// <param name="LSMObject"></param>
        private void ReplaceLSMImpl(object LSMObject)
        {
            // Replaces the selected LSM in place with one converted from a single ResLSMEntity.
            // The conversion runs before any selection is checked, so a result with tag false
            // returns before the ration is touched.
            if (m_standardDesignLibManager.ReadOnly)
            {
                PopMessage.PopupMessage("此资源库为只读");
                return;
            }
            //是通过换算增加构件还是换算
            bool tag = true;
            ResRationLsmQuantityEntity addRationLsm = TypicalTransformQuantity.LsmToQuantity(LSMObject as ResLSMEntity, ref tag);
            if (!tag)
            {
                return;
            }

            ResQuantityBaseEntity selectQuantity = GetSelectDetail();
            ResRationQuantityEntity selectRation = selectQuantity as ResRationQuantityEntity;
            if (selectRation == null)
            {
                return;
            }

            ResRationLsmQuantityEntity selectLSM = m_userControlRationQuantityDetial.GetSelectLSM();
            if (selectLSM == null)
            {
                return;
            }

            int index = selectRation.LsmList.IndexOf(selectLSM);
            if (index == -1)
            {
                return;
            }

            // RemoveAt followed by Insert at the same index keeps the replacement in the original
            // position: [a, s, c] with s selected becomes [a, n, c].
            selectRation.LsmList.RemoveAt(index);
            selectRation.LsmList.Insert(index,addRationLsm);

            m_userControlRationQuantityDetial.RefreshRationQuantity();
            selectRation.RationTag = "换";
            m_c1FlexGridExtendDetail.Update(false);
            IsModify = true;
        }
        #endregion

        #region 编辑状态初始化
        /// <summary>
        /// 初始化模块列表的编辑状态
        /// </summary>
        private void InitModuleEditable(ModuleCommonEntity selectModule)
        {
            // The module list becomes read-only when the library is read-only or the module's
            // parent is locked. A module without a parent follows the library flag alone.
            bool tag = false;
            if(selectModule.Parent != null)
            {
                tag = selectModule.Parent.LockStatus;
            }

            bool rdOnly = m_standardDesignLibManager.ReadOnly ? true : tag;
            bool typicalWork = selectModule.TypeID == Base.BaseData.DefineEnum.ResCatalogType.MOUDLE;
            bool installModule = selectModule.TypeID == Base.BaseData.DefineEnum.ResCatalogType.SUBMOUDLE;
            bool buildModule = selectModule.TypeID == Base.BaseData.DefineEnum.ResCatalogType.COMNATION;
            // A module without a parent is not under a standard design catalog.
            bool isStandardItem = selectModule.Parent != null && selectModule.Parent.TypeID == Base.BaseData.DefineEnum.ResCatalogType.CATALOG;


            // Code and Name depend only on the read-only state. For example, an editable COMNATION
            // row under a CATALOG parent can edit ProfessinalType, ModuleType and ProjectType but
            // not Amount. The same row under a non-catalog parent, or with no parent, can edit
            // Amount but not those three.
            this.m_c1FlexGridExtendStandardDesign.Cols["Code"].AllowEditing = !rdOnly;
            this.m_c1FlexGridExtendStandardDesign.Cols["Name"].AllowEditing = !rdOnly;
            // SUBMOUDLE rows never allow the unit to be edited.
            this.m_c1FlexGridExtendStandardDesign.Cols["Unit"].AllowEditing = !rdOnly && !installModule;
            this.m_c1FlexGridExtendStandardDesign.Cols["ProfessinalType"].AllowEditing = !rdOnly && buildModule && isStandardItem;
            // ModuleType and ProjectType copy the flag just assigned to ProfessinalType. Moving
            // these two lines above that assignment would copy the setting left from the
            // previously selected row.
            this.m_c1FlexGridExtendStandardDesign.Cols["ModuleType"].AllowEditing = this.m_c1FlexGridExtendStandardDesign.Cols["ProfessinalType"].AllowEditing;
            this.m_c1FlexGridExtendStandardDesign.Cols["ProjectType"].AllowEditing = this.m_c1FlexGridExtendStandardDesign.Cols["ProfessinalType"].AllowEditing;
            this.m_c1FlexGridExtendStandardDesign.Cols["Amount"].AllowEditing = !rdOnly && buildModule && !isStandardItem;
            // ModuleCost is never editable in the grid, whatever the module type or lock state.
            this.m_c1FlexGridExtendStandardDesign.Cols["ModuleCost"].AllowEditing = false;

        }

        /// <summary>
        /// 初始化定额列表的编辑状态
        /// </summary>
        private void InitQuantityEditable(ResQuantityBaseEntity quantity)
        {
            // The lock is read two levels up: the Parent of the detail's StandarDesignParent is
            // the module whose LockStatus applies. If either link is null, only the library flag
            // counts.
            bool rdOnly = m_standardDesignLibManager.ReadOnly;
            if (quantity != null && quantity.StandarDesignParent != null && quantity.StandarDesignParent.Parent != null)
            {
                ResStandardDesignCatalogEntity module = quantity.StandarDesignParent.Parent;
                if (module.LockStatus)
                {
                    rdOnly = true;
                }
            }
            // Each flag compares the same GetQuantityType() value with a different enum member, so
            // at most one of them is true for a row.
            bool standarQuantity = Base.BaseData.DefineEnum.QuantityType.BILL == quantity.GetQuantityType();
            //是否是标准定额
            bool standarRation = Base.BaseData.DefineEnum.QuantityType.MATERIAL == quantity.GetQuantityType();
            bool auxMatRation = Base.BaseData.DefineEnum.QuantityType.EQUIPMENT == quantity.GetQuantityType();
            //是否是标准子目
            bool standarCombination = Base.BaseData.DefineEnum.QuantityType.RATION == quantity.GetQuantityType();
            bool userDefineQuantity = Base.BaseData.DefineEnum.QuantityType.MIXTURERATIO == quantity.GetQuantityType();
            bool userDefineEquipment = Base.BaseData.DefineEnum.QuantityType.SINGLEFEE == quantity.GetQuantityType();
            // Columns are addressed by index and must match the order from
            // StandardDesignLibCommon.InitStandardDesignDetailColumnList. Columns 5, 6, 9 and 10
            // follow only the read-only state, and 7, 11 and 22 to 25 are never editable. The
            // remaining columns also depend on the row's type.
            this.m_c1FlexGridExtendDetail.Cols[7].AllowEditing = false;
            this.m_c1FlexGridExtendDetail.Cols[6].AllowEditing = !rdOnly;//定额编号
            this.m_c1FlexGridExtendDetail.Cols[5].AllowEditing = !rdOnly;//定额名称
            this.m_c1FlexGridExtendDetail.Cols[10].AllowEditing = !rdOnly;//定额
            this.m_c1FlexGridExtendDetail.Cols[11].AllowEditing = false;//定额系数
            this.m_c1FlexGridExtendDetail.Cols[9].AllowEditing = !rdOnly;//工程量
            this.m_c1FlexGridExtendDetail.Cols[12].AllowEditing = (auxMatRation) && !rdOnly;//自定义机械名称
            // On an editable EQUIPMENT row, columns 1, 8, 12 and 13 open. A MATERIAL row opens 1,
            // 8, 14 and 15 through 21, a SINGLEFEE row opens 14 and a RATION row opens 3. A BILL
            // or MIXTURERATIO row gets only the type-independent columns.
            this.m_c1FlexGridExtendDetail.Cols[1].AllowEditing = (auxMatRation || standarRation) && !rdOnly;//类别
            this.m_c1FlexGridExtendDetail.Cols[13].AllowEditing = (auxMatRation) && !rdOnly;//单位
            this.m_c1FlexGridExtendDetail.Cols[8].AllowEditing = (auxMatRation || standarRation) && !rdOnly;//每台班基价
            this.m_c1FlexGridExtendDetail.Cols[14].AllowEditing = (standarRation || userDefineEquipment) && !rdOnly;//编码
            this.m_c1FlexGridExtendDetail.Cols[15].AllowEditing = standarRation && !rdOnly;//名称
            this.m_c1FlexGridExtendDetail.Cols[16].AllowEditing = standarRation && !rdOnly;//规格
            this.m_c1FlexGridExtendDetail.Cols[18].AllowEditing = standarRation && !rdOnly;//子目单位
            this.m_c1FlexGridExtendDetail.Cols[17].AllowEditing = standarRation && !rdOnly;//损耗
            this.m_c1FlexGridExtendDetail.Cols[19].AllowEditing = standarRation && !rdOnly;//不含税基价
            this.m_c1FlexGridExtendDetail.Cols[20].AllowEditing = standarRation && !rdOnly;//含税基价
            this.m_c1FlexGridExtendDetail.Cols[21].AllowEditing = standarRation && !rdOnly;//基价合计
            this.m_c1FlexGridExtendDetail.Cols[3].AllowEditing = standarCombination && !rdOnly;//是否计算人材机
            this.m_c1FlexGridExtendDetail.Cols[23].AllowEditing = false;//人工单价
            this.m_c1FlexGridExtendDetail.Cols[25].AllowEditing = false;//人工单价合计
            this.m_c1FlexGridExtendDetail.Cols[24].AllowEditing = false;//人工消耗量
            this.m_c1FlexGridExtendDetail.Cols[22].AllowEditing = false;//人工合计
        }
        #endregion

        /// <summary>
        /// 获取当前被选定的项目
        /// </summary>
        /// <returns>被选中的行项目</returns>
        private ResStandardDesignEntity GetSelectStandardDesign()
        {
            // Reads the focused row of the module grid. It returns null when no row is focused or
            // when the row's UserData is not a ResStandardDesignEntity.
            Row selectRow = m_c1FlexGridExtendStandardDesign.FocusedNode;
            if (selectRow == null)
            {
                return null;
            }

            return selectRow.UserData as ResStandardDesignEntity;
        }

        private ResQuantityBaseEntity GetSelectDetail()
        {
            // Row 0 is excluded as the grid's fixed top row, and the upper bound rejects a Row
            // value past the last row. The method returns null when there is no valid selection or
            // the row carries another kind of UserData.
            if (m_c1FlexGridExtendDetail.Row > 0 && m_c1FlexGridExtendDetail.Row < m_c1FlexGridExtendDetail.Rows.Count)
            {
                ResQuantityBaseEntity selectDetail = m_c1FlexGridExtendDetail.Rows[m_c1FlexGridExtendDetail.Row].UserData as ResQuantityBaseEntity;

                return selectDetail;
            }
            return null;
        }

        /// <summary>
        /// 初始化标题栏
        /// </summary>
        /// <param name="ReadOnly"></param>
        private void InitHeader(bool ReadOnly = true)
        {
            // Rebuilds the column definitions of all three grids for the given read-only state,
            // and defaults to read-only when called without an argument. For each grid, ColumnList
            // is set before InitialControl is called.
            this.m_c1FlexGridExtendCatalog.ColumnList = StandardDesignLibCommon.InitCatalogColumnList(ReadOnly);
            m_c1FlexGridExtendCatalog.InitialControl(false);

            //继续把一些信息初始化一下
            this.m_c1FlexGridExtendCatalog.Cols[0].Visible = false;
            // A read-only library gets no catalog context menu, so the add and remove catalog
            // commands cannot be reached.
            this.m_c1FlexGridExtendCatalog.ContextMenuStrip = ReadOnly ? null : contextMenuCatalog;


            this.m_c1FlexGridExtendStandardDesign.ColumnList = StandardDesignLibCommon.InitStandardDesignColumnList(ReadOnly);
            m_c1FlexGridExtendStandardDesign.InitialControl(false);
            //继续把一些信息初始化一下
            this.m_c1FlexGridExtendStandardDesign.Cols[0].Visible = false;


            List<Base.BaseData.DefineColumn> defineColumnList = StandardDesignLibCommon.InitStandardDesignDetailColumnList(ReadOnly);
            // Column 1 is hidden in the definition list before the list is applied, so the detail
            // grid is initialised with that column invisible.
            defineColumnList[1].Visable = false;
      
            m_c1FlexGridExtendDetail.ColumnList = defineColumnList;
            m_c1FlexGridExtendDetail.InitialControl(false);    
       
            // The double-click handler is attached only for editable libraries, and RemoveAllEvent
            // detaches it.
            if (!ReadOnly)
            {
                m_c1FlexGridExtendDetail.DoubleClick += new EventHandler(StandardDesignDetail_DoubleClick);
            }
            // Column 9 gets a drop-down list of unit types and column 1 a DataMap from the global
            // settings. Both indexes rely on the column order from
            // InitStandardDesignDetailColumnList.
            m_c1FlexGridExtendDetail.Cols[9].ComboList = Base.BaseSetting.GlobalVariables.Instance().GetUnitType();
            m_c1FlexGridExtendDetail.Cols[1].DataMap = Base.BaseSetting.GlobalVariables.Instance().GetSupperType();
        }

        public void Show(string path)
        {
            // Keeps the loaded library when its path matches according to
            // CommonFunctions.FilePathEquals, and opens a new manager otherwise. If opening yields
            // null, the method returns and the grids keep their previous content.
            if (m_standardDesignLibManager == null || CommonFunctions.FilePathEquals(m_standardDesignLibManager.FilePath, path) == false)
            {
                m_standardDesignLibManager = StandardDesignLibManager.Open(path);
            }
            if (m_standardDesignLibManager == null)
                return;

            // The resource manager is initialised with one of two fixed values, chosen by
            // IsCombination.
            if (m_standardDesignLibManager.IsCombination)
            {
                m_resourceManager.Init(227);
            }
            else
            {
                m_resourceManager.Init(231);
            }

            // Headers are rebuilt for the library's read-only state before the catalog root is
            // bound. InitialControl is then called again on the catalog grid after CustomSource is
            // set, and ShowFristStandardDesign runs last, once the catalog is bound.
            InitHeader(m_standardDesignLibManager.ReadOnly);
            m_c1FlexGridExtendCatalog.CustomSource = m_standardDesignLibManager.CatalogRoot;
            m_c1FlexGridExtendCatalog.InitialControl(false);
            ShowFristStandardDesign();
        }
    }
    #endregion
}
