/*
 * Drives a quantity-editing control that has a catalog tree grid and a quantity grid. It deletes
 * catalog rows through the command manager, rebuilds grid columns, and decides which toolbar,
 * context-menu and catalog-menu items are enabled. It also opens formula-entry dialogs and moves
 * between flagged rows. SetToolButtonEnable is the central refresh: it reads the focused node of
 * each grid, the command manager's undo and redo counts, and m_UIEnable, then combines each
 * Get...Enable predicate with that switch. Most predicates return false when no node is focused,
 * then test the focused entity's TypeID, Editable, IsSettlementLock and related flags. Dialog
 * results and flag actions are passed to m_commonEdit, and flag navigation moves focus through
 * FindQuantity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.BaseData;
using Base.BaseInterface;
using Base.CustomControls;
using Model.ProjectModel;
using Model.ResourceModel;
using UI.ResourceManager;
using Business.CalculateQuantity;
using Business.CalculateFeeTable;
using C1.Win.C1FlexGrid;
using Tool.MetalConvertTool;
using Tool.GraphicsCalculateTool;
using Tool.FormulaCalculator;
using Business.Command;

namespace UI.Project.QuantityEdit
{
    public partial class UserControlProjectAmountEdit4Ration : BaseUserControl, IKeyDownResourcePanel
    {
        /// <summary>
        /// Deletes the focused catalog only when none of the children returned by
        /// GetChildrenEnumerator is a non-catalog entry. A catalog that holds only sub-catalogs can
        /// be removed, but one holding any quantity row is refused with a message.
        /// </summary>
        private void menuItemDelete_Click(object sender, EventArgs e)
        {
            if (m_c1FlexGridCatalog.FocusedNode == null)
                return;

            var catalogEntity = m_c1FlexGridCatalog.FocusedNode.UserData as CatalogEntity;

            if (catalogEntity.GetChildrenEnumerator().Find(p => p.TypeID != DefineEnum.QuantityType.CATALOG) != null)
            {
                PopMessage.PopupMessage("该项目划分下存在工程量,不允许删除！", "提示");
                return;
            }

            // Stores the row index before removal so that the same row position is reselected
            // after the tree is rebuilt. That position then holds whichever node now sits there.
            var focusRow = m_c1FlexGridCatalog.Row;

            QuantityTreeOperation<QuantityBaseEntity> quantityTreeOperation = new QuantityTreeOperation<QuantityBaseEntity>();
            // The removal goes through m_commandManager instead of editing the tree directly. It
            // passes the parent, the entity and the entity's current index among the parent's
            // children. The command manager's undo and redo counts feed the undo and redo buttons
            // in SetToolButtonEnable.
            m_commandManager.AddCommand(new RemoveCommand<QuantityBaseEntity>(quantityTreeOperation, catalogEntity.Parent, catalogEntity,
                catalogEntity.Parent.Children.ToList().IndexOf(catalogEntity)));

            // Rebuilds the project's catalog name dictionary from the project after the removal,
            // so it matches the changed tree.
            m_project.CatalogNameDic = QuantityEditCommon.GetProjectCatalogDic(m_project);

            // Repopulates the catalog grid from the modified tree before the saved row index is
            // applied again.
            m_c1FlexGridCatalog.Populate(false, true);

            m_c1FlexGridCatalog.Row = focusRow;

            // Calls the catalog grid's click handler with null arguments, so the steps it runs for
            // a user click also run for the newly focused row. That handler must therefore accept
            // a null sender and null event args.
            m_c1FlexGridCatalog_MouseClick(null, null);
        }

        /// <summary>
        /// 根据新的列设置信息刷新列
        /// </summary>
        /// <param name="iFrozenIndex">冻结列下标</param>
        private void RefreshColumnList(int iFrozenIndex)
        {

            // 列设置
            m_commonEdit.SetColumnInfo(m_c1FlexGridQuantity.ColumnList, m_project.QuantityEditColumnFoumatList);
            // 冻结下标
            m_project.QuantityEditColumnFrozenIndex = iFrozenIndex;
            // Reads the frozen count back from the project after storing it, so the project
            // setting and the grid's frozen columns agree.
            m_c1FlexGridQuantity.Cols.Frozen = m_project.QuantityEditColumnFrozenIndex;
            // 设置树结构为名称列
            m_c1FlexGridQuantity.ShowTreeColIndex = m_commonEdit.GetNameColumnIndex(m_c1FlexGridQuantity.ColumnList, "Name");

            // 重新设置控件
            m_c1FlexGridQuantity.InitialControl(true);

            //对刷新后的界面进行处理，定位到行号2，列号5
            m_c1FlexGridQuantity.Select(2, 5);
            // 刷新后设置按钮状态
            SetToolButtonEnable();
        }

        /// <summary>
        /// Its only effect is to hide the floating right-hand panel, by calling that panel's click
        /// handler, when the hide picture box exists.
        /// </summary>
        public void OnKeyDown()
        {
            if (m_pictureBoxHide != null)
            {
                //隐藏右浮窗口
                PictureBoxHide_Click(m_pictureBoxHide, null);
            }
        }

        private void cbtEarthWork_Click(object sender, EventArgs e)
        {
            // Only delegates to m_commonEdit. Whether the action applies is decided beforehand by
            // GetEarthWorkEnable, which enables the button.
            m_commonEdit.EarthWorkQuantity();
        }

        #region/工具栏相关响应事件

        /// <summary>
        /// Recomputes every enable state from the current focus. Each editing control is combined
        /// with m_UIEnable, so setting that switch to false turns them all off. Context-menu items
        /// copy their toolbar counterparts so the two stay in step. The four flag buttons at the
        /// end are not combined with m_UIEnable; they follow only the flag state.
        /// </summary>
        private void SetToolButtonEnable()
        {
            // Undo and redo depend only on whether the command manager holds commands in each
            // direction, for example an UndoCount of 1 after a single catalog deletion.
            c1ButtonUndo.Enabled = m_commandManager.UndoCount > 0 && m_UIEnable;
            c1ButtonRedo.Enabled = m_commandManager.RedoCount > 0 && m_UIEnable;
            cbtMoveUp.Enabled = GetMoveUpEnable() && m_UIEnable;
            cbtMoveDown.Enabled = GetMoveDownEnable() && m_UIEnable;
            cbtDelete.Enabled = GetDeleteEnable() && m_UIEnable;
            cbtCut.Enabled = GetCutEnable() && m_UIEnable;
            cbtCopy.Enabled = GetCopyEnable() && m_UIEnable;
            cbtPaste.Enabled = GetPasteEnable() && m_UIEnable;
            cbtRecover.Enabled = GetRationRestoreEnable() && m_UIEnable;
            cbtLocation.Enabled = GetLocationEnable() && m_UIEnable;
            cbtEarthWork.Enabled = GetEarthWorkEnable() && m_UIEnable;

            CMenuItemDel.Enabled = cbtDelete.Enabled;
            CMenuItemMoveDown.Enabled = cbtMoveDown.Enabled;
            CMenuItemMoveUp.Enabled = cbtMoveUp.Enabled;
            // The equipment and independent add items below reuse the ration rule instead of
            // having predicates of their own.
            MenuItemAddRation.Enabled = GetAddRationEnable() && m_UIEnable;
            MenuItemAddMaterial.Enabled = GetAddMaterialEnable() && m_UIEnable;
            MenuItemAddEquipment.Enabled = MenuItemAddRation.Enabled;
            MenuItemAddIndependent.Enabled = MenuItemAddRation.Enabled;
            CMenuItemCut.Enabled = cbtCut.Enabled;
            CMenuItemCopy.Enabled = cbtCopy.Enabled;
            CMenuItemPaste.Enabled = cbtPaste.Enabled;
            CMenuItemRestore.Enabled = cbtRecover.Enabled;
            CMenuItemAddParentAmount.Enabled = GetIsAddParentEnable() && m_UIEnable;
            CMenuItemDivideUnit.Enabled = GetDivideUnitEnable() && m_UIEnable;

            ToolStripMenuItemSetQuantityPrecision.Enabled = m_UIEnable;

            menuItemInsert.Enabled = GetCatalogInsertEnable() && m_UIEnable;
            menuItemInsertChild.Enabled = GetCatalogInsertChildEnable() && m_UIEnable;
            menuItemDelete.Enabled = GetCatalogDeleteEnable() && m_UIEnable;

            toolStripMenuItem_graphics.Enabled = GetGraphicsEnable() && m_UIEnable;
            toolStripMenuItem_formula.Enabled = GetFormulaEnable() && m_UIEnable;

            toolStripMenuItem_metal.Enabled = toolStripMenuItem_graphics.Enabled;
            // The batch adjust entries act on a focused catalog row; an empty section shows no row.
            CMenuItemAdjust.Enabled = CMenuItemAdjustLsmRate.Enabled = m_c1FlexGridQuantity.FocusedNode != null && (m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity).TypeID == DefineEnum.QuantityType.CATALOG && m_UIEnable;

            // The previous and next flag buttons are enabled only when m_commonEdit finds a
            // flagged entity before or after the selected item. This matches the click handlers,
            // which do nothing when the lookup returns null.
            c1ButtonPrevFlag.Enabled = m_commonEdit.FindPrevFlag(m_c1FlexGridQuantity.GetSelectItem()) != null ? true : false;
            c1ButtonNextFlag.Enabled = m_commonEdit.FindNextFlag(m_c1FlexGridQuantity.GetSelectItem()) != null ? true : false;
            // Flag toggling needs a focused quantity entity that is not IsAuto, so automatically
            // generated rows cannot be flagged.
            c1ButtonFlag.Enabled = m_c1FlexGridQuantity.FocusedNode != null && m_c1FlexGridQuantity.FocusedNode.UserData is QuantityBaseEntity && !(m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity).IsAuto ? true : false;
            // Delete-all-flags is enabled when GetFlagQuantity(null, false) returns at least one
            // entity.
            c1ButtonDeleteFlag.Enabled = m_commonEdit.GetFlagQuantity(null, false).Count > 0 ? true : false;
        }
        /// <summary>
        /// 定额上移
        /// </summary>
        /// <returns></returns>
        private bool GetMoveUpEnable()
        {
            // Together, the two checks below let only editable non-catalog rows reach the entity's
            // own MoveUpEnable. A catalog row passes the first check but is rejected by the
            // second.
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity temp = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if ((temp.TypeID != DefineEnum.QuantityType.CATALOG) && !temp.Editable)
            {
                return false;
            }
            if (temp.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                return false;
            }

            // Leaves the position test, such as whether a previous sibling exists, to the entity
            // itself.
            return temp.MoveUpEnable();
        }
        /// <summary>
        /// 定额下移
        /// </summary>
        /// <returns></returns>
        private bool GetMoveDownEnable()
        {
            // Same gate as move-up: only editable non-catalog rows get as far as the entity's
            // MoveDownEnable.
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity temp = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if ((temp.TypeID != DefineEnum.QuantityType.CATALOG) && !temp.Editable)
            {
                return false;
            }
            if (temp.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                return false;
            }

            return temp.MoveDownEnable();
        }

        /// <summary>
        /// 删除定额
        /// </summary>
        /// <returns></returns>
        private bool GetDeleteEnable()
        {
            // Also drives cut and copy. The focused row must not be a catalog, and every visible
            // selected row must be at the same tree level and editable.
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity temp = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            if (temp.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                return false;
            }

            

            // Mixing tree levels blocks the action. For example, if the focused node is at level 2
            // and the selection also includes a level-1 parent row, the loop returns false.
            int level = m_c1FlexGridQuantity.FocusedNode.Node.Level;
            foreach (Row row in m_c1FlexGridQuantity.VisableSelected)
            {
                if (level != row.Node.Level)
                {
                    return false;
                }

                // Rows whose UserData is null are skipped by the editable test; only their level
                // is compared.
                if (row.UserData != null && !(row.UserData as QuantityBaseEntity).Editable)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 定位定额
        /// </summary>
        /// <returns></returns>
        private bool GetLocationEnable()
        {
            // Location is available for any non-catalog row, whether or not it is editable.
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity temp = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (temp.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 添加定额
        /// </summary>
        /// <returns></returns>
        private bool GetAddRationEnable()
        {
            // A catalog row qualifies only if IsLastCatalog is true, and a non-catalog row only if
            // it is editable. In either case the parent must not be a ration or mixture ratio, so
            // a ration cannot be added among the components of another ration.
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity temp = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if ((temp.TypeID != DefineEnum.QuantityType.CATALOG) && !temp.Editable)
            {
                return false;
            }
            if (temp.TypeID == DefineEnum.QuantityType.CATALOG && !temp.IsLastCatalog())
            {
                return false;
            }

            // Dereferences temp.Parent, so every entity that reaches this line is expected to have
            // a parent.
            if (temp.Parent.TypeID == DefineEnum.QuantityType.MIXTURERATIO ||
                temp.Parent.TypeID == DefineEnum.QuantityType.RATION
                )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 添加人材机
        /// </summary>
        /// <returns></returns>
        private bool GetAddMaterialEnable()
        {
            // Uses the same editable and last-catalog gate as adding a ration, but has no parent
            // restriction. Materials can therefore be added inside rations and mixture ratios.
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity temp = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if ((temp.TypeID != DefineEnum.QuantityType.CATALOG) && !temp.Editable)
            {
                return false;
            }
            if (temp.TypeID == DefineEnum.QuantityType.CATALOG && !temp.IsLastCatalog())
            {
                return false;
            }


            return true;
        }

        /// <summary>
        /// 恢复定额
        /// </summary>
        /// <returns></returns>
        private bool GetRationRestoreEnable()
        {
            // Only editable rations can be restored. A catalog passes the first test but still
            // returns false at the type check.
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity temp = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if ((temp.TypeID != DefineEnum.QuantityType.CATALOG) && !temp.Editable)
            {
                return false;
            }
            if (temp.TypeID == DefineEnum.QuantityType.RATION)
            {
                return true;
            }
            return false;
        }

        private bool GetCopyEnable()
        {
            return GetDeleteEnable();
        }

        /// <summary>
        /// Reads the stored ration-quantity clipboard through DataStorageManage every time the
        /// toolbar is refreshed. The clipboard contents must suit the focused row's parent.
        /// </summary>
        private bool GetPasteEnable()
        {
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity temp = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if ((temp.TypeID != DefineEnum.QuantityType.CATALOG) && !temp.Editable)
            {
                return false;
            }
            if (temp.TypeID == DefineEnum.QuantityType.CATALOG && !temp.IsLastCatalog())
            {
                return false;
            }
            DataStorageItem dataItem = DataStorageManage.GetDataStorage(DataStorageManage.STORE_RATION_QUANTITY);
            // An empty list from storage disables paste before any type rules are checked.
            List<QuantityBaseEntity> quantityTempList = QuantityEditCommon.GetQuantityFromStorage(dataItem);

            //剪贴板中没有工程量,不能粘贴
            if (quantityTempList.Count == 0)
            {
                return false;
            }

            //父级是计价材料，只能粘贴材料组成
            if (temp.Parent.TypeID == DefineEnum.QuantityType.MIXTURERATIO)
            {
                // Under a mixture-ratio parent, a single non-material item in the clipboard blocks
                // paste.
                if (quantityTempList.Where(p => p.TypeID != DefineEnum.QuantityType.MATERIAL).Count() > 0)
                {
                    return false;
                }
            }

            if (temp.Parent.TypeID == DefineEnum.QuantityType.RATION)
            {
                // Under a ration parent, every clipboard item must be a mixture ratio or a
                // material. For example, with [MATERIAL, RATION] two items are stored but one
                // matches, and 1 != 2 returns false.
                if (quantityTempList.Where(p => p.TypeID == DefineEnum.QuantityType.MIXTURERATIO ||
                        p.TypeID == DefineEnum.QuantityType.MATERIAL).Count() != quantityTempList.Count)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 剪切定额
        /// </summary>
        /// <returns></returns>
        private bool GetCutEnable()
        {
            // Cut follows exactly the same rules as delete and copy.
            return GetDeleteEnable();
        }

        /// <summary>
        /// A settlement lock blocks the action first. After that, only editable non-catalog rows
        /// qualify.
        /// </summary>
        private bool GetIsAddParentEnable()
        {
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity temp = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            if (temp.IsSettlementLock)
                return false;

            if ((temp.TypeID != DefineEnum.QuantityType.CATALOG) && temp.Editable)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the same rule as GetIsAddParentEnable: not settlement-locked, not a catalog, and
        /// editable.
        /// </summary>
        private bool GetDivideUnitEnable()
        {
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity temp = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            if (temp.IsSettlementLock)
                return false;

            if ((temp.TypeID != DefineEnum.QuantityType.CATALOG) && temp.Editable)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Enabled for editable equipment, and for editable materials that sit directly under a
        /// catalog rather than inside a ration. Catalog rows pass the first check but match neither
        /// type, so they return false.
        /// </summary>
        private bool GetEarthWorkEnable()
        {
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity temp = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if ((temp.TypeID != DefineEnum.QuantityType.CATALOG) && !temp.Editable)
            {
                return false;
            }


            if (temp.TypeID == DefineEnum.QuantityType.MATERIAL &&
                temp.Parent != null && temp.Parent.TypeID == DefineEnum.QuantityType.CATALOG)
                return true;
            if (temp.TypeID == DefineEnum.QuantityType.EQUIPMENT)
                return true;
            return false;
        }

        /// <summary>
        /// 删除分部
        /// </summary>
        /// <returns></returns>
        private bool GetCatalogDeleteEnable()
        {
            // Reads the catalog grid, not the quantity grid. A focused node whose UserData is not
            // a CatalogEntity yields null and disables the item.
            if (m_c1FlexGridCatalog.FocusedNode == null)
                return false;

            CatalogEntity catalog = m_c1FlexGridCatalog.FocusedNode.UserData as CatalogEntity;
            if (catalog == null)
                return false;

            if (catalog.IsSettlementLock)
            {
                return false;
            }
            // Apart from the settlement lock, the result is decided by the catalog's own AllowEdit
            // flag.
            return catalog.AllowEdit;
        }

        /// <summary>
        /// 添加子节点
        /// </summary>
        /// <returns></returns>
        private bool GetCatalogInsertChildEnable()
        {
            // Adding a child depends on the focused catalog's own AllowAddChild.
            if (m_c1FlexGridCatalog.FocusedNode == null)
                return false;

            CatalogEntity catalog = m_c1FlexGridCatalog.FocusedNode.UserData as CatalogEntity;
            if (catalog == null)
                return false;

            if (catalog.IsSettlementLock)
            {
                return false;
            }
            return catalog.AllowAddChild;
        }

        /// <summary>
        /// 添加分部
        /// </summary>
        /// <returns></returns>
        private bool GetCatalogInsertEnable()
        {
            // Inserting a sibling places the new catalog under the focused catalog's parent, so
            // the parent's AllowAddChild decides. A catalog without a parent gets no siblings. The
            // settlement lock is still tested on the focused catalog itself.
            if (m_c1FlexGridCatalog.FocusedNode == null)
                return false;

            CatalogEntity catalog = m_c1FlexGridCatalog.FocusedNode.UserData as CatalogEntity;
            if (catalog == null)
                return false;
            if (catalog.Parent == null)
                return false;

            if (catalog.IsSettlementLock)
            {
                return false;
            }
            return (catalog.Parent as CatalogEntity).AllowAddChild;
        }

        /// <summary>
        /// 图形算量
        /// </summary>
        /// <returns></returns>
        private bool GetGraphicsEnable()
        {
            // Graphics calculation needs a non-locked, non-catalog row whose FreeEditFormula is
            // true. The metal item copies this result.
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity temp = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            if (temp.IsSettlementLock)
                return false;
            if ((temp.TypeID == DefineEnum.QuantityType.CATALOG))
            {
                return false;
            }

            if (!temp.FreeEditFormula)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// 公式编辑
        /// </summary>
        /// <returns></returns>
        private bool GetFormulaEnable()
        {
            // Formula editing allows any non-locked, non-catalog row that is not IsAuto. It
            // ignores FreeEditFormula, unlike the graphics rule.
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity temp = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            if (temp.IsSettlementLock)
                return false;

            if ((temp.TypeID == DefineEnum.QuantityType.CATALOG))
            {
                return false;
            }
            if (temp.IsAuto)
            {
                return false;
            }


            return true;
        }

        #endregion

        #region ///公式编辑///
        /// <summary>
        /// 公式编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem_metal_Click(object sender, EventArgs e)
        {
            // Each calculator dialog is modal. Its formula is applied only when the user confirms
            // with OK and the result is not blank, so cancelling or returning an empty formula
            // leaves the current formula unchanged.
            FormMetalConvert convert = new FormMetalConvert();
            convert.ShowInTaskbar = false;
            if (convert.ShowDialog() == DialogResult.OK)
            {
                if (!convert.GetFormula().IsBlank())
                {
                    m_commonEdit.SetFormula(convert.GetFormula());
                }
            }
        }

        private void toolStripMenuItem_graphics_Click(object sender, EventArgs e)
        {
            // Same flow as the metal dialog: only a confirmed, non-blank formula reaches
            // m_commonEdit.SetFormula.
            FormGraphicsCalculator graphics = new FormGraphicsCalculator();            
            graphics.ShowInTaskbar = false;
            if (graphics.ShowDialog() == DialogResult.OK)
            {
                if (!graphics.GetFormula().IsBlank())
                {
                    m_commonEdit.SetFormula(graphics.GetFormula());
                }
            }
        }

        private void toolStripMenuItem_calculator_Click(object sender, EventArgs e)
        {
            // Same confirm-and-non-blank rule as the other two formula dialogs.
            FormFormulaCalculator calculator = new FormFormulaCalculator();
            calculator.ShowInTaskbar = false;
            if (calculator.ShowDialog() == DialogResult.OK)
            {
                if (!calculator.GetFormula().IsBlank())
                {
                    m_commonEdit.SetFormula(calculator.GetFormula());
                }
            }
        }

        private void toolStripMenuItem_formula_Click(object sender, EventArgs e)
        {
            m_commonEdit.Formula_Click(sender, e);
            // Re-evaluates only the graphics and metal items, whose rule reads FreeEditFormula and
            // the settlement lock, instead of refreshing the whole toolbar.
            SetFormulaEditEnable();
        }

        private void SetFormulaEditEnable()
        {
            toolStripMenuItem_graphics.Enabled = GetGraphicsEnable() && m_UIEnable;
            toolStripMenuItem_metal.Enabled = toolStripMenuItem_graphics.Enabled;
        }

        #endregion
        #region///标签///
        private void c1ButtonFlag_Click(object sender, EventArgs e)
        {
            // Adds a flag to the selected quantity row or removes it. m_commonEdit receives the
            // grid itself so it can work on the current selection.
            m_commonEdit.AddOrDeleteFlag(m_c1FlexGridQuantity);
        }

        private void c1ButtonPrevFlag_Click(object sender, EventArgs e)
        {
            // The search starts from the currently selected item. FindQuantity is called only when
            // a flagged entity is found, so at the first flag the click does nothing.
            QuantityBaseEntity item = m_c1FlexGridQuantity.GetSelectItem();
            QuantityBaseEntity entity = m_commonEdit.FindPrevFlag(item);
            if (entity != null)
            {
                FindQuantity(entity, null);
            }
        }

        private void c1ButtonNextFlag_Click(object sender, EventArgs e)
        {
            // Mirrors the previous-flag handler, searching forward from the selected item.
            QuantityBaseEntity item = m_c1FlexGridQuantity.GetSelectItem();
            QuantityBaseEntity entity = m_commonEdit.FindNextFlag(item);
            if (entity != null)
            {
                FindQuantity(entity, null);
            }
        }
        private void c1ButtonDeleteFlag_Click(object sender, EventArgs e)
        {
            // Any answer other than Yes cancels the action, so flags are removed only after
            // explicit confirmation.
            if (MessageBoxExtend.Show("是否需要删除所有标签？", "删除标签", false)
                    != System.Windows.Forms.DialogResult.Yes)
                return;
            m_commonEdit.DeleteAllFlag();
        }
        #endregion
        #region ///释放资源///
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only when disposing is true, while base.Dispose
            // runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
