/*
 * Handles editing in a standard-design library across three linked grids: a catalog tree, a
 * standard-design list of modules, sub-modules and combinations, and a detail grid of quantities.
 * Context-menu and toolbar handlers insert, delete, move, copy and replace items, and successful
 * changes set IsModify. EnableButton stores the last selected object and its quantity type in
 * m_lastSelectObject and m_LastSelectType. The generic toolbar handlers later branch on that type
 * to pick the catalog, list or detail grid, so EnableButton must have run for the current
 * selection before they act. Detail cell edits go from BeforeEdit, which saves the old text, to
 * AfterEdit, which either swaps the quantity for a library entry found by code or writes the value
 * through sm_changeResQuantity, then recalculates typical cost and refreshes both grids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseInterface;
using Base.BaseSetting;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using C1.Win.C1Ribbon;
using Model.ResourceModel;

namespace UI.Resource.TypicalCostLib
{
    // 标准设计库控件
    public partial class UserControlTypicalStandardDesignLib
    {
        #region 其他插入/删除/移动操作

        /// <summary>
        /// Inserts a module-level entity, choosing the target by whether the standard-design grid
        /// has a data row selected. With no row selected, it goes under the catalog node selected
        /// in the catalog grid; otherwise placement depends on the selected row's type. The entity
        /// is first tied to this control's library manager through a cast, so it must be a
        /// ResStandardDesignCatalogEntity. Several successful paths also reset Amount to 1 after
        /// the insert.
        /// </summary>
        private bool InsertStandardDesign(ModuleCommonEntity standardDesign)
        {
            (standardDesign as ResStandardDesignCatalogEntity).LibManager = m_standardDesignLibManager;
            standardDesign.Amount = standardDesign.Amount;
            // A row index below 1 means no data row is selected in the standard-design grid, so
            // the target comes from the catalog grid instead.
            if (m_c1FlexGridExtendStandardDesign.Row < 1)
            {
                // The catalog row must lie strictly inside the data rows; otherwise nothing is
                // inserted.
                if (0 < m_c1FlexGridExtendCatalog.Row && m_c1FlexGridExtendCatalog.Row < m_c1FlexGridExtendCatalog.Rows.Count)
                {
                    ResStandardDesignCatalogEntity selectedItem = m_c1FlexGridExtendCatalog.Rows[m_c1FlexGridExtendCatalog.Row].UserData as ResStandardDesignCatalogEntity;
                    // AddChild decides whether the child is accepted. On success the list grid is
                    // rebuilt, its last row is selected at column 2, and Catalog_Click is invoked
                    // directly with null sender and arguments.
                    if (selectedItem.AddChild(standardDesign))
                    {
                        standardDesign.Amount = 1;
                        m_c1FlexGridExtendStandardDesign.Populate(false, false);
                        m_c1FlexGridExtendStandardDesign.Select(m_c1FlexGridExtendStandardDesign.Rows.Count - 1, 2);
                        Catalog_Click(null, null);
                        IsModify = true;
                        return true;
                    }
                }
            }
            else
            {
                // With a data row selected, the TypeID of the selected entity decides where the
                // new entity may go.
                ResStandardDesignCatalogEntity standardDesignEntity = m_c1FlexGridExtendStandardDesign.GetSelectedItem<ResStandardDesignCatalogEntity>();
                if (standardDesignEntity == null)
                {
                    PopMessage.PopupMessage("请选择模块或组件");
                    return false;
                }
                // A selected MOUDLE accepts any entity through InsertItem. IsModify is set before
                // the insert, so it becomes true even if InsertItem reports false.
                if (standardDesignEntity.TypeID == Base.BaseData.DefineEnum.ResCatalogType.MOUDLE)
                {
                    IsModify = true;
                    bool result = m_c1FlexGridExtendStandardDesign.InsertItem(standardDesign);
                    standardDesign.Amount = 1;
                    return result;
                }
                else if (standardDesignEntity.TypeID == Base.BaseData.DefineEnum.ResCatalogType.COMNATION)
                {
                    // A COMNATION placed directly under a CATALOG accepts any entity. A COMNATION
                    // nested anywhere else accepts only another COMNATION, and other types get a
                    // warning prompt instead.
                    if (standardDesignEntity.Parent.TypeID == Base.BaseData.DefineEnum.ResCatalogType.CATALOG)
                    {
                        IsModify = true;
                        bool result = m_c1FlexGridExtendStandardDesign.InsertItem(standardDesign);
                        standardDesign.Amount = 1;
                        return result;
                    }
                    else if (standardDesign.TypeID == Base.BaseData.DefineEnum.ResCatalogType.COMNATION)
                    {
                        IsModify = true;
                        return m_c1FlexGridExtendStandardDesign.InsertItem(standardDesign);
                    }
                    else
                        PopMessage.PopupMessage("模块不能录入到子模块下");
                }
                else if (standardDesignEntity.TypeID == Base.BaseData.DefineEnum.ResCatalogType.SUBMOUDLE)
                {
                    // Under a SUBMOUDLE only a COMNATION is accepted, and it goes through
                    // InsertChildItem rather than InsertItem.
                    if (standardDesign.TypeID == Base.BaseData.DefineEnum.ResCatalogType.COMNATION)
                    {
                        IsModify = true;
                        return m_c1FlexGridExtendStandardDesign.InsertChildItem(standardDesign);
                    }
                    else
                        PopMessage.PopupMessage("模块不能录入到子模块下");
                }
            }
            return true;
        }
        #endregion
        #region 右键菜单事件

        #region 标准设计右键菜单
        /// <summary>
        /// 右键菜单 - 标准设计 - 删除
        /// </summary>
        private void toolStripMenuItemStandardDesignRemove_Click(object sender, EventArgs e)
        {
            // Requires a data row, meaning an index of at least 1 and below the row count. The
            // confirmation prompt is shown only after this check passes.
            if (m_c1FlexGridExtendStandardDesign.Row < 1 || m_c1FlexGridExtendStandardDesign.Row >= m_c1FlexGridExtendStandardDesign.Rows.Count)
                return;
            if (DialogResult.Yes != MessageBoxExtend.Show("删除操作不可恢复，请确认是否删除。", "确认", true))
                return;
            ResStandardDesignCatalogEntity standardItem = m_c1FlexGridExtendStandardDesign.GetSelectedItem<ResStandardDesignCatalogEntity>();
            // The parent is read before deletion because it still needs its totals recalculated
            // after the selected item is gone.
            ResStandardDesignCatalogEntity parent = standardItem.Parent;
            m_c1FlexGridExtendStandardDesign.DeleteSamLevelItems();
            ResStandardDesignCatalogEntity standardItemEntity = m_c1FlexGridExtendStandardDesign.GetSelectItem();
            // If nothing is selected after the deletion, the toolbar delete button is disabled and
            // ShowStandardDesignDetail is called with null.
            if (standardItemEntity == null)
            {
                buttonDelete.Enabled = false;
                ShowStandardDesignDetail(null);
            }
            // Only MOUDLE and SUBMOUDLE parents are recalculated, each through its own entity
            // class. Other parent types are left unchanged.
            if (parent != null)
            {
                if (parent.TypeID == Base.BaseData.DefineEnum.ResCatalogType.MOUDLE)
                    (parent as ResModuleEntity).Calculate();
                else if (parent.TypeID == Base.BaseData.DefineEnum.ResCatalogType.SUBMOUDLE)
                    (parent as ResSubModuleEntity).Calculate();
            }
            IsModify = true;
            Catalog_Click(null, null);
        }
        #endregion

        #region 工程量编辑

        /// <summary>
        /// Stores the detail grid's row before the cursor moves, so the after-handler can tell a
        /// row change from a column-only move.
        /// </summary>
        private void Quantity_BeforeRowColChange(object sender, EventArgs e)
        {
            LastSelectRow = m_c1FlexGridExtendDetail.Row;
        }
        private void Quantity_AfterRowColChange(object sender, EventArgs e)
        {
            // Column-only moves and a negative row are ignored, so StandardDesignDetail_Click runs
            // only when the row actually changes.
            if (LastSelectRow == m_c1FlexGridExtendDetail.Row || m_c1FlexGridExtendDetail.Row < 0)
                return;
            StandardDesignDetail_Click(sender, e);
        }

        /// <summary>
        /// Captures the displayed text of the cell before editing. AfterEdit compares against it to
        /// skip edits that changed nothing.
        /// </summary>
        private void StandardDesignDetail_BeforeEdit(object sender, RowColEventArgs e)
        {
            m_strOldValue = m_c1FlexGridExtendDetail.GetDataDisplay(e.Row, e.Col);
        }

        private void StandardDesignDetail_AfterEdit(object sender, RowColEventArgs e)
        {
            string newValue = m_c1FlexGridExtendDetail.GetDataDisplay(e.Row, e.Col);
            // The comparison uses display strings, so retyping 12.5 over 12.5 triggers no
            // recalculation and leaves IsModify untouched.
            if (m_strOldValue.Equals(newValue))
                return;
            ResQuantityBaseEntity resquantity = GetSelectDetail();
            if (resquantity == null)
                return;

            // Column 5 is treated as the code column: its new text is used as a lookup code to
            // swap the whole quantity for a library entry of the same kind. Every other column
            // writes the text through sm_changeResQuantity, using the column's Name as the field
            // key.
            if (e.Col == 5)
            {
                if (resquantity.GetQuantityType() == DefineEnum.QuantityType.RATION)
                {
                    // If ReplaceRationByCode fails, the typed text is passed to ChangeValue on the
                    // unchanged quantity and a warning is shown.
                    if (!ReplaceRationByCode(resquantity, newValue))
                    {
                        sm_changeResQuantity.ChangeValue(resquantity, m_c1FlexGridExtendDetail.Cols[e.Col].Name, newValue);
                        PopMessage.PopupMessage("定额在当前定额库中不存在");
                    }
                }
                else if (resquantity.GetQuantityType() == DefineEnum.QuantityType.MATERIAL || resquantity.GetQuantityType() == DefineEnum.QuantityType.EQUIPMENT)
                {
                    // Material and equipment rows share one lookup. When it fails, the text is
                    // stored through ChangeValue without any warning prompt.
                    if (!ReplaceMaterialByCode(resquantity, newValue))
                    {
                        sm_changeResQuantity.ChangeValue(resquantity, m_c1FlexGridExtendDetail.Cols[e.Col].Name, newValue);
                    }
                }
                else if (resquantity.GetQuantityType() == DefineEnum.QuantityType.MIXTURERATIO)
                {
                    if (!ReplaceMixtureByCode(resquantity, newValue))
                    {
                        sm_changeResQuantity.ChangeValue(resquantity, m_c1FlexGridExtendDetail.Cols[e.Col].Name, newValue);
                        PopMessage.PopupMessage("配合比在当前辅材库中不存在");
                    }
                }
                else
                {
                    sm_changeResQuantity.ChangeValue(resquantity, m_c1FlexGridExtendDetail.Cols[e.Col].Name, newValue);
                }
            }
            else
            {
                sm_changeResQuantity.ChangeValue(resquantity, m_c1FlexGridExtendDetail.Cols[e.Col].Name, newValue);
            }

            // Every edit that reaches this point recalculates fees where CalcTypicalCost allows
            // it. It then refreshes both the detail grid and the standard-design grid.
            CalcTypicalCost(resquantity);
            m_c1FlexGridExtendDetail.Update(false);
            m_c1FlexGridExtendStandardDesign.Update(false);
            IsModify = true;
        }
        #endregion

        /// <summary>
        /// 典型工程的费用计算：标准设计手工指定材料和设备的价格作为费用
        /// </summary>
        /// <returns></returns>
        private bool CalcTypicalCost(ResQuantityBaseEntity quantity)
        {
            // Fees are recalculated only for a typical library that is not a combination library.
            // In any other case, or with a null quantity, the method returns false and RefreshTab
            // is not called.
            if (m_standardDesignLibManager.IsCombination)
                return false;
            if (!m_standardDesignLibManager.IsTypical)
                return false;
            if (quantity == null)
                return false;
            // CalcCollectFee does the calculation on the quantity itself. RefreshTab then runs
            // whatever that result is.
            bool result = quantity.CalcCollectFee();
            RefreshTab();
            return result;
        }
        #region 工程量转换

        /// <summary>
        /// 根据定额编号替换工程量
        /// </summary>
        /// <param name="qunatity">旧的资源</param>
        /// <param name="newCode">新资源的编号</param>
        /// <returns>是否替换成功</returns>
        private bool ReplaceRationByCode(ResQuantityBaseEntity qunatity, string newCode)
        {
            // Works only on ration quantities. Any other type returns false, so AfterEdit falls
            // back to storing the raw text.
            ResRationQuantityEntity oldRationQuantity = qunatity as ResRationQuantityEntity;
            if (oldRationQuantity == null)
                return false;
            // The ration is looked up by code in the resource manager and converted to a quantity.
            // bResult starts true, and the converter reports failure by clearing it.
            ResRationEntity newRation = m_resourceManager.GetRationByCode(newCode) as ResRationEntity;
            bool bResult = true;
            ResRationQuantityEntity newQunatity = TypicalTransformQuantity.RationEntityToQuantity(newRation, ref bResult, new RationQuery(m_resourceManager), true);
            // The old FormulaForEdit is carried onto the new quantity, so the replacement keeps
            // the existing quantity expression.
            newQunatity.Formula = oldRationQuantity.FormulaForEdit;
            // Only a successful conversion replaces the old entry in place. After that the detail
            // grid is rebuilt from the data.
            if (bResult == true)
                oldRationQuantity.Replace(newQunatity);
            else
                return false;
            m_c1FlexGridExtendDetail.Populate(false, false);
            IsModify = true;
            return true;
        }

        /// <summary>
        /// 替换工程量
        /// </summary>
        /// <param name="oldQunatity">旧的资源</param>
        /// <param name="newQunatity">新的资源</param>
        /// <returns>是否替换成功</returns>
        private bool ReplaceQuantity(ResQuantityBaseEntity oldQunatity, ResQuantityBaseEntity newQunatity)
        {
            // Copies the old formula onto the new quantity and swaps it in through the detail
            // grid's ReplaceItem instead of the entity's Replace. It returns true in every case.
            newQunatity.Formula = oldQunatity.FormulaForEdit;
            m_c1FlexGridExtendDetail.ReplaceItem(newQunatity);
            return true;
        }

        /// <summary>
        /// 根据编号替换辅材工程量
        /// </summary>
        /// <param name="qunatity">旧的资源</param>
        /// <param name="newCode">新资源的编号</param>
        /// <returns>是否替换成功</returns>
        private bool ReplaceMixtureByCode(ResQuantityBaseEntity qunatity, string newCode)
        {
            // Follows the same pattern as the ration swap, but for mixtures: look up by code,
            // convert, carry over the formula, then replace in place.
            ResLSMEntity newMixture = m_resourceManager.GetMixtureByCode(newCode) as ResLSMEntity;
            bool bResult = true;
            ResMixtureQuantityEntity newQunatity = TypicalTransformQuantity.MixtureEntityToQuantity(newMixture, ref bResult);
            // Success here depends only on the conversion flag. The return value of Replace is not
            // checked, unlike in ReplaceMaterialByCode.
            if (bResult == true)
            {
                newQunatity.Formula = qunatity.FormulaForEdit;
                qunatity.Replace(newQunatity);
                m_c1FlexGridExtendDetail.Populate(false, false);
            }
            else
                return false;
            IsModify = true;
            return true;
        }

        /// <summary>
        /// 根据材料/设备编号替换工程量
        /// </summary>
        /// <param name="qunatity">旧的材料/设备工程量</param>
        /// <param name="newCode">材料/设备编号</param>
        /// <returns>是否替换成功</returns>
        private bool ReplaceMaterialByCode(ResQuantityBaseEntity qunatity, string newCode)
        {
            // The lookup can return several matches, and only the first is used. A null or empty
            // list means failure.
            List<object> newMaterials = m_resourceManager.GetMaterialByCode(newCode);
            if (newMaterials == null || newMaterials.Count == 0)
                return false;
            ResMaterialEntity newMaterial = newMaterials.First() as ResMaterialEntity;
            if (newMaterial == null)
                return false;

            Boolean bResult = true;
            ResQuantityBaseEntity newQunatity = null;
            // The found entity's MaterialType decides between a material and an equipment
            // quantity, not the type of the row being edited. For example, entering an equipment
            // code on a material row produces an equipment quantity.
            if (newMaterial.MaterialType == DefineEnum.QuantityType.MATERIAL)
                newQunatity = TypicalTransformQuantity.MaterialEntityToQuantity(newMaterial, ref bResult);
            else
                newQunatity = TypicalTransformQuantity.EquipmentEntityToQuantity(newMaterial, ref bResult);
            if (bResult == true)
            {
                newQunatity.Formula = qunatity.FormulaForEdit;
                // Both the conversion and Replace must succeed before the grid is rebuilt and
                // IsModify is set. Any other outcome returns false.
                if (qunatity.Replace(newQunatity))
                {
                    m_c1FlexGridExtendDetail.Populate(false, false);
                    IsModify = true;
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region 工程量右键菜单
        /// <summary>
        /// 添加定额
        /// </summary>
        private void menuItemAddRation_Click(object sender, EventArgs e)
        {
            // Creates an empty ration quantity and hands it to AddResource.
            ResRationQuantityEntity ration = new ResRationQuantityEntity();
            AddResource(ration);
        }

        /// <summary>
        /// 子目工日单价使用父范围的工日单价
        /// </summary>
        private void toolStripMenuItemParentAmout_Click(object sender, EventArgs e)
        {
            ResQuantityBaseEntity resQuantityBase = m_c1FlexGridExtendDetail.GetSelectedItem<ResQuantityBaseEntity>();
            if (resQuantityBase == null)
                return;
            // EnableButton sets Checked from the selected quantity's UseParentAmount, so negating
            // Checked flips that flag on the entity.
            resQuantityBase.UseParentAmount = !toolStripMenuItemParentAmout.Checked;
            m_c1FlexGridExtendDetail.Update(false);
            IsModify = true;
        }
        /// <summary>
        /// 添加清单项
        /// </summary>
        private void toolStripMenuItemBill_Click(object sender, EventArgs e)
        {
            ResQuantityBaseEntity res = new ResStandardDesignBillEntity();
            AddResource(res);
        }


        /// <summary>
        /// 添加单项费用
        /// </summary>
        private void ToolStripMenuItemSingleFee_Click(object sender, EventArgs e)
        {
            ResQuantityBaseEntity res = new ResSingleFeeQuantityEntity();
            AddResource(res);
        }

        /// <summary>
        /// 添加材料
        /// </summary>
        private void menuItemAddMaterial_Click(object sender, EventArgs e)
        {
            ResMaterialQuantityEntity material = new ResMaterialQuantityEntity();
            // New material quantities start with a fixed Provider string before being added.
            material.Provider = "乙供";
            AddResource(material);
        }
        /// <summary>
        /// 添加设备
        /// </summary>
        private void menuItemAddEquipment_Click(object sender, EventArgs e)
        {
            ResEquipmentQuantityEntity equipment = new ResEquipmentQuantityEntity();
            // New equipment quantities get the same fixed Provider string as materials.
            equipment.Provider = "乙供";
            AddResource(equipment);
        }


        /// <summary>
        /// 还原原始的定额
        /// </summary>
        private void menuItemRestoreRation_Click(object sender, EventArgs e)
        {
            ResQuantityBaseEntity resquantity = GetSelectDetail();
            // Restoring works only when the selected detail is a ration quantity.
            ResRationQuantityEntity ration = resquantity as ResRationQuantityEntity;
            if (ration == null)
            {
                PopMessage.PopupMessage("请选择一条定额");
                return;
            }
            // The ration is rebuilt from the library using its own RationCode, while
            // ReplaceRationByCode keeps its formula. This fails when the current library lacks
            // that code.
            if (!ReplaceRationByCode(ration, ration.RationCode))
                PopMessage.PopupMessage("还原定额出错，可能是当前库中不包含选中定额");
        }

        /// <summary>
        /// 右键菜单 - 工程量列表 - 删除
        /// </summary>
        private void menuItemDeleteDetail_Click(object sender, EventArgs e)
        {
            ResQuantityBaseEntity resQuantityBase = GetSelectDetail();
            if (resQuantityBase == null)
            {
                PopMessage.PopupMessage("请选择工程量进行删除");
                return;
            }
            // The owning standard design is captured before deletion because it is recalculated
            // afterwards.
            ResStandardDesignEntity standardDesign = resQuantityBase.StandarDesignParent;
            if (DialogResult.Yes != MessageBoxExtend.Show("删除操作不可恢复，请确认是否删除。", "确认", true))
                return;
            // A false result from DeleteSamLevelItems stops the method with a prompt, before any
            // recalculation or IsModify.
            if (!m_c1FlexGridExtendDetail.DeleteSamLevelItems())
            {
                PopMessage.PopupMessage("批量删除必须选择同一等级的工程量");
                return;
            }
            // If no detail remains selected, the delete button is disabled and ShowQuantityDetail
            // is called with null.
            ResQuantityBaseEntity selectedQuantityBase = GetSelectDetail();
            if (selectedQuantityBase == null)
            {
                buttonDelete.Enabled = false;
                ShowQuantityDetail(null);
            }
            // Recalculating the owning standard design comes first, then the tab and the list grid
            // are refreshed.
            if (standardDesign != null)
            {
                standardDesign.Calculate();
                RefreshTab();
                m_c1FlexGridExtendStandardDesign.Update(false);
            }
            IsModify = true;
        }
        #endregion

        #region 选定弹出框
        private void StandardDesignDetail_EnterCell(object sender, EventArgs e)
        {
            int currentCol = m_c1FlexGridExtendDetail.Col;
            // On entering column 10, the cell is filled with FormulaForEdit, so the editor starts
            // from the formula text.
            if (10 == currentCol)
            {
                Row selectionRow = m_c1FlexGridExtendDetail.GetSelectedRow();
                if (selectionRow == null)
                    return;
                ResQuantityBaseEntity resquantity = selectionRow.UserData as ResQuantityBaseEntity;
                if (resquantity == null)
                    return;
                selectionRow[currentCol] = resquantity.FormulaForEdit;
            }
        }

        private void StandardDesignDetail_DoubleClick(object sender, EventArgs e)
        {
            int currentCol = m_c1FlexGridExtendDetail.Col;
            // Double-clicking column 7 on a quantity whose parent is a COMBINATION runs the same
            // handler as the toolbar button, which also writes column 7.
            if (7 == currentCol)
            {
                ResQuantityBaseEntity resquantity = GetSelectDetail();
                if (resquantity == null)
                    return;
                if (resquantity.Parent != null
                     && resquantity.Parent.GetQuantityType() == Base.BaseData.DefineEnum.QuantityType.COMBINATION)
                {
                    buttonSetSubentry_Click(null, null);
                }
            }
        }


        #endregion
        #endregion
        #region 生成样式下拉菜单事件
        /// <summary>
        /// 添加相邻节点
        /// </summary>
        private void buttonAddSibling_Click(object sender, EventArgs e)
        {
            // m_LastSelectType comes from EnableButton. Sibling adds apply only to catalog nodes;
            // other types do nothing.
            if (m_LastSelectType == Base.BaseData.DefineEnum.QuantityType.CATALOG)
                toolStripMenuItemCatalogAdd_Click(null, null);
        }

        /// <summary>
        /// 添加子节点
        /// </summary>
        private void buttonAddChild_Click(object sender, EventArgs e)
        {
            // Child adds likewise apply only to catalog selections.
            if (m_LastSelectType == Base.BaseData.DefineEnum.QuantityType.CATALOG)
                toolStripMenuItemCatalogAddChild_Click(null, null);
        }
        /// <summary>
        /// 上移
        /// </summary>
        private void buttonMoveUp_Click(object sender, EventArgs e)
        {
            bool bResult = false;
            // Moves act on the grid the last selection came from. CATALOG uses the catalog grid;
            // COMBINATION, MODULE and SUBSMODULE use the list grid; every other type uses the
            // detail grid.
            if (m_LastSelectType == Base.BaseData.DefineEnum.QuantityType.CATALOG)
                bResult = m_c1FlexGridExtendCatalog.MoveUp();
            else if (m_LastSelectType == Base.BaseData.DefineEnum.QuantityType.COMBINATION
                || m_LastSelectType == Base.BaseData.DefineEnum.QuantityType.MODULE
                || m_LastSelectType == Base.BaseData.DefineEnum.QuantityType.SUBSMODULE)
            {
                bResult = m_c1FlexGridExtendStandardDesign.MoveUp();
                // After a list move, StandardDesign_Click is invoked directly with null arguments.
                StandardDesign_Click(null, null);
            }
            else
                bResult = m_c1FlexGridExtendDetail.MoveUp();
            // Only a move the grid reports as done marks the library modified.
            if (bResult)
                IsModify = true;
        }
        /// <summary>
        /// 下移
        /// </summary>
        private void buttonMoveDown_Click(object sender, EventArgs e)
        {
            bool bResult = false;
            if (m_LastSelectType == Base.BaseData.DefineEnum.QuantityType.CATALOG)
                bResult = m_c1FlexGridExtendCatalog.MoveDown();
            else if(m_LastSelectType == Base.BaseData.DefineEnum.QuantityType.COMBINATION
                || m_LastSelectType == Base.BaseData.DefineEnum.QuantityType.MODULE
                || m_LastSelectType == Base.BaseData.DefineEnum.QuantityType.SUBSMODULE)
            {
                bResult = m_c1FlexGridExtendStandardDesign.MoveDown();
            }
            else
                bResult = m_c1FlexGridExtendDetail.MoveDown();
            if (bResult)
                IsModify = true;
        }
        /// <summary>
        /// 删除选定的节点/资源
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // Uses the same type dispatch as the move buttons. Each selection is routed to its own
            // grid's delete handler, which handles confirmation.
            if (m_LastSelectType == Base.BaseData.DefineEnum.QuantityType.CATALOG)
                toolStripMenuItemCatalogRemove_Click(null, null);
            else if (m_LastSelectType == Base.BaseData.DefineEnum.QuantityType.COMBINATION
                || m_LastSelectType == Base.BaseData.DefineEnum.QuantityType.MODULE
                || m_LastSelectType == Base.BaseData.DefineEnum.QuantityType.SUBSMODULE)
                toolStripMenuItemStandardDesignRemove_Click(null, null);
            else
                menuItemDeleteDetail_Click(null, null);
        }
        /// <summary>
        /// 所属分部
        /// </summary>
        private void buttonSetSubentry_Click(object sender, EventArgs e)
        {
            // Column 7 holds the owning catalog. Its column Name is the field key used when
            // writing the chosen catalog.
            int index = 7;
            //弹出分部选择窗口
            ResQuantityBaseEntity resOfStandarDesign = GetSelectDetail();
            // The picker opens on the quantity's current BelongCatalog. Only an OK result writes
            // the new name, recalculates and marks the library modified.
            UI.Project.CommonForm.FormCatalogSelect catalogSelect = new UI.Project.CommonForm.FormCatalogSelect(resOfStandarDesign.BelongCatalog);
            catalogSelect.ShowDialog(this);
            if (catalogSelect.DialogResult == DialogResult.OK)
            {
                ResQuantityBaseEntity resQuantity = GetSelectDetail();
                sm_changeResQuantity.ChangeValue(resQuantity, m_c1FlexGridExtendDetail.Cols[index].Name, catalogSelect.CatalogName);
                m_c1FlexGridExtendDetail.Update(false);
                CalcTypicalCost(resQuantity);
                IsModify = true;
            }
        }
        #endregion
        #region 界面管理
        /// <summary>
        /// 设置界面按钮/右键菜单的访问性
        /// </summary>
        /// <param name="quantityType">资源类型</param>
        /// <param name="lastSelect">树书框当前选中的项</param>
        private void EnableButton(Base.BaseData.DefineEnum.QuantityType quantityType, IMoveOperation lastSelect)
        {
            // The selection is stored for the toolbar handlers, which branch on m_LastSelectType
            // without reading the grids again.
            m_lastSelectObject = lastSelect;
            m_LastSelectType = quantityType;

            bool lib = quantityType == Base.BaseData.DefineEnum.QuantityType.CATALOG;
            bool bill = Base.BaseData.DefineEnum.QuantityType.BILL == quantityType;
            bool material = Base.BaseData.DefineEnum.QuantityType.MATERIAL == quantityType;
            bool equipment = Base.BaseData.DefineEnum.QuantityType.EQUIPMENT == quantityType;
            bool ration = Base.BaseData.DefineEnum.QuantityType.RATION == quantityType;
            bool combination = Base.BaseData.DefineEnum.QuantityType.COMBINATION == quantityType;
            bool collection = Base.BaseData.DefineEnum.QuantityType.MODULE == quantityType;
            bool subCollection = Base.BaseData.DefineEnum.QuantityType.SUBSMODULE == quantityType;
            //是否只读
            bool bReadOnly = m_standardDesignLibManager.ReadOnly;
            bool isCombination = m_standardDesignLibManager.IsCombination;

            // 基于选择的树节点更改只读属性
            bool isParent = false;
            ResQuantityBaseEntity resQuantityBase = m_lastSelectObject as ResQuantityBaseEntity;
            // For a COMBINATION the lock is read from the standard design's own parent. For a
            // detail quantity it is read from the parent of its StandarDesignParent. For example,
            // a quantity whose standard design sits under a locked node disables editing even in a
            // writable library.
            if (m_lastSelectObject != null && quantityType == Base.BaseData.DefineEnum.QuantityType.COMBINATION)
            {
                ResStandardDesignCatalogEntity standard = (m_lastSelectObject as ResStandardDesignEntity).Parent;
                if (standard != null && standard.LockStatus)
                {
                    bReadOnly = true;
                }
            }
            else if (resQuantityBase != null)
            {
                ResStandardDesignCatalogEntity standard = resQuantityBase.StandarDesignParent.Parent;
                if (standard.LockStatus)
                {
                    bReadOnly = true;
                }
                // isParent marks a quantity directly under a COMBINATION. Only then is
                // buttonSetSubentry enabled, matching the double-click rule on column 7.
                isParent = resQuantityBase.Parent != null && resQuantityBase.Parent.GetQuantityType() == Base.BaseData.DefineEnum.QuantityType.COMBINATION;
            }

            bool hasChild = false;
            bool isLeaf = false;
            ResStandardDesignCatalogEntity catalog;
            // For catalog selections, hasChild is true only for a node flagged IsLeaf that still
            // has children, and that case disables add-child below.
            if (lib)
            {
                catalog = m_lastSelectObject as ResStandardDesignCatalogEntity;
                if (catalog != null)
                {
                    // 没有子节点允许添加子节点
                    hasChild = catalog.IsLeaf && catalog.Children.Count != 0;
                    // 是叶节点允许添加资源
                    isLeaf = catalog.IsLeaf;
                }                
            }

            bool isCombinationCalog = false;
            ModuleCommonEntity ModuleCommon = m_lastSelectObject as ModuleCommonEntity;
            if (ModuleCommon != null)
            {
                isCombinationCalog = ModuleCommon.Parent != null && ModuleCommon.Parent.TypeID == Base.BaseData.DefineEnum.ResCatalogType.CATALOG;
            }

            #region 设置按钮和Item访问性

            // Each button requires the library not to be read-only. Delete and move are also off
            // for SUBSMODULE or with no selection, and move additionally asks the selected object
            // whether it can move that way.
            gradientButtonCalcAll.Enabled = !bReadOnly && !isCombination;
            buttonModifyModule.Enabled = bReadOnly?false:collection;
            buttonAddChild.Enabled = !bReadOnly && lib != false && !hasChild && lastSelect != null;//允许添加子节点
            buttonAddSibling.Enabled = bReadOnly ? false : lib;//添加相邻节点
            buttonDelete.Enabled = !bReadOnly && !subCollection && lastSelect != null;
            buttonMoveUp.Enabled = !bReadOnly && !subCollection && lastSelect != null && lastSelect.MoveUpEnable();
            buttonMoveDown.Enabled = !bReadOnly && !subCollection && lastSelect != null && lastSelect.MoveDownEnable();
            buttonSetSubentry.Enabled = bReadOnly? false : isParent;//指标属性
            // In read-only mode the fee-parameter button is relabelled as a view-only caption.
            if(bReadOnly)
                c1ButtonParaSetting.Text = "查看取费参数";

            toolStripMenuItemBill.Visible = !isCombination;
            // Adding a detail needs either a selected COMBINATION or a selected quantity. Detail
            // paste checks the same storage key that the detail copy handler fills.
            contextMenuStandardDesignDetail.Items["menuItemAddDetail"].Enabled = !bReadOnly && (combination || resQuantityBase != null);//添加工程量
            contextMenuStandardDesignDetail.Items["menuItemDeleteDetail"].Enabled = buttonDelete.Enabled;//删除工程量
            contextMenuStandardDesignDetail.Items["menuItemRestoreRation"].Enabled = !bReadOnly && ration;
            contextMenuStandardDesignDetail.Items["ToolStripMenuItemCopyDetail"].Enabled = GetCanCopy(m_c1FlexGridExtendDetail.VisableSelected);
            contextMenuStandardDesignDetail.Items["ToolStripMenuItemPasteDetail"].Enabled = !bReadOnly && GetCanPaste(STORE_STANDARD_QUANTITY);
            ToolStripMenuItemDownLevel.Enabled = !bReadOnly && CanMoveInRation(m_lastSelectObject);
            //子目工日单价使用父范围的工日单价
            toolStripMenuItemParentAmout.Enabled = !bReadOnly;


            // The parent-amount check mark mirrors the selected quantity's flag. With no quantity
            // selected, it keeps its previous state.
            if (resQuantityBase != null)
                toolStripMenuItemParentAmout.Checked = resQuantityBase.UseParentAmount;

            contextMenuStandardDesignList.Items["menuItemAddCombination"].Enabled = !bReadOnly;//添加标准设计
            // List-menu delete follows the toolbar delete rule and also requires a COMBINATION or
            // MODULE selection.
            contextMenuStandardDesignList.Items["menuItemDelete"].Enabled = buttonDelete.Enabled && (combination || collection);//删除标准设计
            contextMenuStandardDesignList.Items["ToolStripMenuItemCopy"].Enabled = GetCanCopy(m_c1FlexGridExtendStandardDesign.VisableSelected) && !subCollection;
            contextMenuStandardDesignList.Items["ToolStripMenuItemPaste"].Enabled = !bReadOnly && GetCanPaste(STORE_LIB_COMBINATION);
            // A leaf catalog allows adding and pasting standard designs. If the selected object is
            // not a catalog entity, list-menu paste, delete, add and copy are all disabled.
            if (lib)
            {
                catalog = m_lastSelectObject as ResStandardDesignCatalogEntity;
                if (catalog != null)
                {
                    menuItemAddCombination.Enabled = !bReadOnly && catalog.IsLeaf;
                    contextMenuStandardDesignList.Items["ToolStripMenuItemPaste"].Enabled = !bReadOnly && catalog.IsLeaf && GetCanPaste(STORE_LIB_COMBINATION);
                }
                else
                {
                    var pasteMenu = contextMenuStandardDesignList.Items["ToolStripMenuItemPaste"];
                    var deleteMenu = contextMenuStandardDesignList.Items["menuItemDelete"];
                    var addMenu = contextMenuStandardDesignList.Items["menuItemAddCombination"];
                    var copyMenu = contextMenuStandardDesignList.Items["ToolStripMenuItemCopy"];
                    pasteMenu.Enabled = copyMenu.Enabled = deleteMenu.Enabled = addMenu.Enabled = false;
                }
            }
            // The catalog menu's add-child item follows the toolbar add-child button.
            contextMenuCatalog.Items["toolStripMenuItemAddChild"].Enabled = buttonAddChild.Enabled;
            c1ButtonAnalysis.Enabled = !bReadOnly;
            #endregion


        }

        private void ToolStripMenuItemCopyDetail_Click(object sender, EventArgs e)
        {
            // Copying clears the quantity store first, so only the latest copy is available for
            // paste.
            DataStorageItem item = DataStorageManage.GetDataStorage(STORE_STANDARD_QUANTITY);
            item.Storages.RemoveAll();
            foreach (Row row in m_c1FlexGridExtendDetail.VisableSelected)
            {
                // Each visible selected row's quantity is cloned through Clone and stored with its
                // tree node level, as a string, for its key.
                ResQuantityBaseEntity data = (row.UserData as ResQuantityBaseEntity).Clone() as ResQuantityBaseEntity;
                item.Storages.AddData(row.Node.Level.ToString(), data);
            }
        }
        #endregion
    }
}
