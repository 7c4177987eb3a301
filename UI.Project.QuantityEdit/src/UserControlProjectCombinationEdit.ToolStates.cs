/*
 * Decides which toolbar buttons and context-menu items of the combination grid are enabled or
 * visible. SetToolButtonEnable calls one predicate per command and writes each result to its
 * control, and most results are also ANDed with m_UIEnable. Each predicate reads the focused grid
 * row's UserData as a QuantityBaseEntity. It then checks the row's TypeID, Editable,
 * IsSettlementLock, OrderID, its parent's type and its position among its siblings. The results
 * are a snapshot of the grid, m_project and m_commandManager at the time of the call, so a
 * control's state only changes when SetToolButtonEnable runs again.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Base.BaseData;
using Model;
using Model.ProjectModel;
using Model.FeeTableModel;
using UI.Project.QuantityEdit;
using Business.Command;
using UI.Project.CommonForm;
using Base.BaseSetting;
using UI.ResourceManager;
using C1.Win.C1FlexGrid;
using Base.BaseInterface;
using Plugin.TypicalCostPlugin;
using Tool.MetalConvertTool;
using Tool.GraphicsCalculateTool;
using Base.CustomControls;
using Tool.EarthSetTool;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 项目组合编辑界面用户控件,是工程属性面板上对组合的显示界面
    /// </summary>
    public partial class UserControlProjectCombinationEdit : Base.BaseSetting.BaseUserControl, IKeyDownResourcePanel
    {
        #region 控制UI状态
        /// <summary>
        /// Applies every enable rule in one pass. When m_UIEnable is false, every gated command is
        /// turned off whatever its predicate returns. The copy and flag commands are not gated by
        /// m_UIEnable.
        /// </summary>
        private void SetToolButtonEnable()
        {
            // Undo and Redo need at least one recorded command in m_commandManager in that
            // direction.
            this.c1ButtonUndo.Enabled = (m_commandManager.UndoCount > 0 && m_UIEnable);
            this.c1ButtonRedo.Enabled = (m_commandManager.RedoCount > 0 && m_UIEnable);
            this.cbtMoveUp.Enabled = (GetMoveUpEnable() && m_UIEnable);
            this.cbtMoveDown.Enabled = (GetMoveDownEnable() && m_UIEnable);
            this.cbtDelete.Enabled = (GetDeleteEnable() && m_UIEnable);
            this.cbtCombinationSaveAs.Enabled = (GetCombinationSaveAsEnable() && m_UIEnable);
            this.cbtLocation.Enabled = (GetLocationEnable() && m_UIEnable);
            this.cbtEarthWork.Enabled = (GetEarthWorkEnable() && m_UIEnable);

            // The context-menu delete and move items copy the toolbar buttons' state instead of
            // calling the predicates again. They must therefore stay after the toolbar assignments
            // above.
            this.CMenuItemDel.Enabled = this.cbtDelete.Enabled;
            this.CMenuItemMoveDown.Enabled = this.cbtMoveDown.Enabled;
            this.CMenuItemMoveUp.Enabled = this.cbtMoveUp.Enabled;
            this.MenuItemAddCombKey.Enabled = (GetAddCombinationEnable() && m_UIEnable);
            this.MenuItemBill.Enabled = (GetAddBillEnable() && m_UIEnable);
            this.MenuItemAddRation.Enabled = (GetAddRationEnable() && m_UIEnable);
            this.MenuItemAddMaterial.Enabled = (GetAddMaterialEnable() && m_UIEnable);
            this.MenuItemAddEquipment.Enabled = (GetAddEquipmentEnable() && m_UIEnable);
            this.MenuItemAddIndependent.Enabled = (GetAddSingleFeeEnable() && m_UIEnable);
            this.MenuItemAddIndependentBill.Enabled = (GetAddBillSingleFeeEnable() && m_UIEnable);
            CMenuItemCut.Enabled = (GetCutEnable() && m_UIEnable);
            // Copy is not ANDed with m_UIEnable, so it can stay enabled while the other commands
            // are locked.
            CMenuItemCopy.Enabled = GetCopyEnable();
            CMenuItemPaste.Enabled = (GetPasteEnable() && m_UIEnable);
            CMenuItemRestore.Enabled = (GetRationRestoreEnable() && m_UIEnable);
            CMenuItemAddParentAmount.Enabled = (GetIsAddParentAmountEnable() && m_UIEnable);
            CMenuItemMoveInRation.Enabled = (GetMoveInRationEnable() && m_UIEnable);
            CMenuItemDivideUnit.Enabled = (GetDivideUnitEnable() && m_UIEnable);
            // Setting quantity precision depends only on m_UIEnable, not on the focused row.
            this.ToolStripMenuItemSetQuantityPrecision.Enabled = m_UIEnable;
            this.toolStripMenuItem_formula.Enabled = GetFormulaEnable() && m_UIEnable;
            this.toolStripMenuItem_graphics.Enabled = GetGraphicsEnable() && m_UIEnable;
            // The metal item takes the graphics item's final state, so it must stay after the
            // graphics assignment.
            this.toolStripMenuItem_metal.Enabled = this.toolStripMenuItem_graphics.Enabled;
            // The previous and next flag buttons depend only on whether m_commonEdit finds a
            // flagged row in that direction.
            this.c1ButtonPrevFlag.Enabled = m_commonEdit.FindPrevFlag(m_c1FlexGridCombination) != null;
            this.c1ButtonNextFlag.Enabled = m_commonEdit.FindNextFlag(m_c1FlexGridCombination) != null;
            // Flagging needs a focused row that holds a QuantityBaseEntity whose IsAuto is false.
            this.c1ButtonFlag.Enabled = (!(m_c1FlexGridCombination.FocusedNode == null)) && (m_c1FlexGridCombination.FocusedNode.UserData is QuantityBaseEntity)
                && !(m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity).IsAuto;
            // Delete-flag is enabled when m_commonEdit reports at least one flagged quantity.
            this.c1ButtonDeleteFlag.Enabled = m_commonEdit.GetFlagQuantity(m_c1FlexGridCombination).Count > 0;
            // The earthwork button is hidden only when the software is the STANDARD area version
            // and SystemPathConfig.IsHideEarth is set. In every other case it is shown.
            this.cbtEarthWork.Visible = GlobalVariables.SoftWareAreaType != DefineEnum.SoftAreaVersion.STANDARD || !SystemPathConfig.IsHideEarth;
        }

        /// <summary>
        /// 是否可以向上移动
        /// </summary>
        /// <returns></returns>
        private bool GetMoveUpEnable()
        {
            // This and the other predicates expect the focused row to carry a QuantityBaseEntity.
            // The null check covers only the case where no row has focus.
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity item = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            // Catalog rows pass these first two checks and are rejected later. Every other row
            // must be editable and not settlement-locked.
            if (item.TypeID != DefineEnum.QuantityType.CATALOG && !item.Editable)//不是汇总项或不可编辑的组合项不允许移动
            {
                return false;
            }
            if (item.TypeID != DefineEnum.QuantityType.CATALOG && item.IsSettlementLock)//不是汇总项，结算项不允许移动
            {
                return false;
            }
            // Finds the list the item sits in: its CombinationParent, or else the project's second
            // top-level group, Children[1].
            QuantityBaseEntity oldParent = null;
            if (item.CombinationParent != null)
            {
                oldParent = item.CombinationParent;
            }
            else if (item.Project.CombinationQuantityTable.Children[1].Children.Contains(item))
            {
                oldParent = item.Project.CombinationQuantityTable.Children[1];
            }
            // Moving up swaps with the row above, so a settlement-locked row directly above blocks
            // the move.
            if (oldParent != null && oldParent.Children.Contains(item))
            {
                int index = oldParent.Children.IndexOf(item);
                // Any item after the first is blocked when the row directly above it is
                // settlement-locked.
                if (index > 0)
                {
                    if (oldParent.Children[index - 1].IsSettlementLock)//目标前面是结算项，则不可以移动
                    {
                        return false;
                    }
                }
            }
            //组合子项第一项存在综合单价和费用项
            if (item.TypeID == DefineEnum.QuantityType.SINGLEFEE && item.Parent.TypeID == DefineEnum.QuantityType.BILL)
            {
                // A single-fee row under a bill moves within that bill's Children. Only the first
                // such child is blocked. If the item is not found in that list, the checks below
                // decide.
                if (item.Parent.Children.Contains(item))
                {
                    return item.Parent.Children.IndexOf(item) != 0;
                }
            }
            // Summary catalog rows are never moved.
            if (item.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                return false;
            }
            else if (item.TypeID == DefineEnum.QuantityType.BILL || item.TypeID == DefineEnum.QuantityType.SINGLEFEE)
            {
                // Bills and single fees move within their combination, or within the top-level
                // group when they have no combination parent. Index 0 cannot move up; for example,
                // index 2 gives true. An item found in neither list gives false.
                if (item.CombinationParent != null)
                {
                    if (item.CombinationParent.Children.Contains(item))
                    {
                        return item.CombinationParent.Children.IndexOf(item) != 0;
                    }
                    else return false;
                }
                else
                {
                    // Here the group is read from m_project rather than item.Project.
                    if (m_project.CombinationQuantityTable.Children[1].Children.Contains(item))
                    {
                        return m_project.CombinationQuantityTable.Children[1].Children.IndexOf(item) != 0;
                    }
                    else return false;
                }
            }
            else
            {
                // Any other type leaves the decision to the entity's own MoveUpEnable.
                return item.MoveUpEnable();
            }
        }

        /// <summary>
        /// 是否可以向下移动
        /// </summary>
        /// <returns></returns>
        private bool GetMoveDownEnable()
        {
            // Same preconditions as GetMoveUpEnable. Only the item's own lock is checked here, not
            // its neighbour's.
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity item = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (item.TypeID != DefineEnum.QuantityType.CATALOG && !item.Editable)//不是汇总项或不可编辑的组合项不允许移动
            {
                return false;
            }
            if (item.TypeID != DefineEnum.QuantityType.CATALOG && item.IsSettlementLock)//不是汇总项，结算项不允许移动
            {
                return false;
            }
            if (item.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                return false;
            }
            //组合子项第一项存在综合单价和费用项
            else if (item.TypeID == DefineEnum.QuantityType.SINGLEFEE && item.Parent.TypeID == DefineEnum.QuantityType.BILL)
            {
                if (item.Parent.Children.Contains(item))
                {
                    // The last child cannot move down. For example, with 3 children the item at
                    // index 2 gives 2 + 1 == 3, so the result is false.
                    return item.Parent.Children.IndexOf(item) + 1 != item.Parent.Children.Count;
                }
            }
            if (item.TypeID == DefineEnum.QuantityType.BILL || item.TypeID == DefineEnum.QuantityType.SINGLEFEE)
            {
                if (item.CombinationParent != null)
                {
                    if (item.CombinationParent.Children.Contains(item))
                    {
                        // The same last-position test is applied inside the combination parent.
                        return item.CombinationParent.Children.IndexOf(item) + 1 != item.CombinationParent.Children.Count;
                    }
                    else return false;
                }
                else
                {
                    // Without a combination parent, the position is measured in the project's
                    // top-level group Children[1].
                    if (m_project.CombinationQuantityTable.Children[1].Children.Contains(item))
                    {
                        return m_project.CombinationQuantityTable.Children[1].Children.IndexOf(item) + 1
                            != m_project.CombinationQuantityTable.Children[1].Children.Count;
                    }
                    else return false;
                }
            }
            else
            {
                // Types other than bill and single fee defer to the entity's MoveDownEnable.
                return item.MoveDownEnable();
            }
        }
        /// <summary>
        /// 是否可以删除
        /// </summary>
        /// <returns></returns>
        private bool GetDeleteEnable()
        {
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity item = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            // The settlement lock is tested before the type, so it blocks every row type.
            if (item.IsSettlementLock) return false;
            //子项目不允许被删除
            if (item.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                return false;
            }
            else
            {
                // Deleting several rows at once requires every visibly selected row to sit on the
                // focused node's tree level.
                int Visable = m_c1FlexGridCombination.FocusedNode.Node.Level;

                // Rows with no UserData are skipped. An empty selection passes the loop and allows
                // deletion.
                foreach (Row row in m_c1FlexGridCombination.VisableSelected)
                {
                    if (Visable != row.Node.Level)
                    {
                        return false;
                    }
                    if (row.UserData != null)
                    {
                        if (!(row.UserData as QuantityBaseEntity).Editable)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }

        }

        /// <summary>
        /// 是否可以保存组合
        /// </summary>
        private bool GetCombinationSaveAsEnable()
        {
            // Only an editable COMBINATION row can be saved as a reusable combination.
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity item = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (item.TypeID != DefineEnum.QuantityType.CATALOG && !item.Editable)
            {
                return false;
            }
            if (item.TypeID != DefineEnum.QuantityType.COMBINATION)
            {
                return false;
            }
            var selectedItems = m_c1FlexGridCombination.GetSelectItemList();
            // In projects that support bill supplementary entry, the save is refused when any
            // selected item has a non-blank OrderID.
            if (m_project.IsBillRushRepair() && selectedItems != null && selectedItems.Count(p => p.OrderID.IsNotBlank()) > 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 是否可以定位当前组合项
        /// </summary>
        private bool GetLocationEnable()
        {
            // Locating works for any focused type except combination and catalog rows.
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity item = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (item.TypeID == DefineEnum.QuantityType.COMBINATION || item.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 是否可以增加组合
        /// </summary>
        private bool GetAddCombinationEnable()
        {
            // Combinations can be added under an editable combination, or under a catalog.
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity item = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (item.TypeID != DefineEnum.QuantityType.CATALOG && !item.Editable)
            {
                return false;
            }
            else if (item.TypeID == DefineEnum.QuantityType.COMBINATION)
            {
                return true;
            }
            else if (item.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                // The catalog named "其他" is excluded here. It is the only catalog that accepts
                // bills and single fees instead.
                if (item.Name == "其他")
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否可以增加清单
        /// </summary>
        private bool GetAddBillEnable()
        {
            // A bill can be added under a combination, a bill, or a single fee whose parent is not
            // a bill. The && binds tighter than the ||, so the parent test applies only to single
            // fees.
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity item = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (item.TypeID != DefineEnum.QuantityType.CATALOG && !item.Editable)
            {
                return false;
            }
            // Settlement-locked rows and rows with a non-blank OrderID reject new bills, whatever
            // their type.
            if (item.IsSettlementLock || item.OrderID.IsNotBlank()) return false;
            //可以在汇总项下、组合下、清单下增加清单
            if (item.TypeID == DefineEnum.QuantityType.COMBINATION
                || item.TypeID == DefineEnum.QuantityType.BILL
                || item.TypeID == DefineEnum.QuantityType.SINGLEFEE && item.Parent.TypeID != DefineEnum.QuantityType.BILL)
            {
                // This applies to projects that support bill supplementary entry.
                if (m_project.IsBillRushRepair())//支持清单补录的工程中录入有顺序号的清单下层不支持再增加子清单
                {
                    if (item.OrderID.IsNotBlank())
                    {
                        return false;
                    }
                }
                return true;
            }
            else if (item.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                // Among catalogs, only the one named "其他" accepts bills directly.
                if (item.Name == "其他")
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// 是否可以增加定额
        /// </summary>
        private bool GetAddRationEnable()
        {
            // Rations cannot be added under combinations, catalogs, or single fees outside a bill.
            // Each remaining row must have a non-null Parent, because Parent.TypeID is read
            // without a check.
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity item = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (item.TypeID != DefineEnum.QuantityType.CATALOG && !item.Editable)
            {
                return false;
            }
            // This is the same lock and OrderID gate used by every add command.
            if (item.IsSettlementLock || item.OrderID.IsNotBlank()) return false;
            //可以在定额、人工、机械、材料下增加定额
            if (item.TypeID == DefineEnum.QuantityType.COMBINATION
                || item.TypeID == DefineEnum.QuantityType.CATALOG
                || item.TypeID == DefineEnum.QuantityType.SINGLEFEE && item.Parent.TypeID != DefineEnum.QuantityType.BILL)
            {
                // These are the types that may not receive a ration.
                return false;
            }
            else if (item.Parent.TypeID == DefineEnum.QuantityType.MATERIAL
                || item.Parent.TypeID == DefineEnum.QuantityType.RATION)
            {
                // A row whose parent is a material or a ration is itself a sub-item, so nothing
                // can be added at its level. For example, a bill whose parent is a combination
                // gives true.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 是否可以增加材料
        /// </summary>
        private bool GetAddMaterialEnable()
        {
            // Materials follow the ration rules but skip the parent-type test, so a child row of a
            // ration or material still allows adding a material.
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity item = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (item.TypeID != DefineEnum.QuantityType.CATALOG && !item.Editable)
            {
                return false;
            }
            if (item.IsSettlementLock || item.OrderID.IsNotBlank()) return false;
            //可以在定额、人工、机械、材料下增加定额
            if (item.TypeID == DefineEnum.QuantityType.COMBINATION
                || item.TypeID == DefineEnum.QuantityType.CATALOG
                || item.TypeID == DefineEnum.QuantityType.SINGLEFEE && item.Parent.TypeID != DefineEnum.QuantityType.BILL)
            {
                // Combinations, catalogs and single fees outside a bill reject materials.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 是否可以增加比重项
        /// </summary>
        private bool GetAddEquipmentEnable()
        {
            // Equipment uses exactly the same rules as GetAddRationEnable.
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity item = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (item.TypeID != DefineEnum.QuantityType.CATALOG && !item.Editable)
            {
                return false;
            }
            if (item.IsSettlementLock || item.OrderID.IsNotBlank()) return false;
            //可以在定额、人工、机械下增加设备
            if (item.TypeID == DefineEnum.QuantityType.COMBINATION
                || item.TypeID == DefineEnum.QuantityType.CATALOG
                || item.TypeID == DefineEnum.QuantityType.SINGLEFEE && item.Parent.TypeID != DefineEnum.QuantityType.BILL)
            {
                return false;
            }
            else if (item.Parent.TypeID == DefineEnum.QuantityType.MATERIAL
                || item.Parent.TypeID == DefineEnum.QuantityType.RATION)
            {
                // Rows nested under a material or ration reject equipment.
                return false;
            }
            return true;
        }
        /// <summary>
        /// 是否可以增加费用项
        /// </summary>
        private bool GetAddSingleFeeEnable()
        {
            // Single fees follow GetAddBillEnable's target types. The difference is that Parent is
            // checked for null before its type is read.
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity item = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (item.TypeID != DefineEnum.QuantityType.CATALOG && !item.Editable)
            {
                return false;
            }
            if (item.IsSettlementLock || item.OrderID.IsNotBlank()) return false;
            //可以在汇总项下、组合下、清单下增加费用项
            if (item.TypeID == DefineEnum.QuantityType.COMBINATION
                || item.TypeID == DefineEnum.QuantityType.BILL
                || item.TypeID == DefineEnum.QuantityType.SINGLEFEE && item.Parent != null && item.Parent.TypeID != DefineEnum.QuantityType.BILL)
            {
                // This applies to projects that support bill supplementary entry.
                if (m_project.IsBillRushRepair())//支持清单补录的工程中录入有顺序号的清单下层不支持再增加独立费用项
                {
                    if (item.OrderID.IsNotBlank())
                    {
                        return false;
                    }
                }
                return true;
            }
            else if (item.TypeID == DefineEnum.QuantityType.CATALOG && item.Name == "其他")
            {
                // Besides the types above, only the catalog named "其他" accepts a single fee.
                return true;
            }
            return false;
        }
        /// <summary>
        /// 是否可以增加清单费用项
        /// </summary>
        private bool GetAddBillSingleFeeEnable()
        {
            // Bill single fees follow the same type and parent-type rules as rations and
            // equipment.
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity item = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (item.TypeID != DefineEnum.QuantityType.CATALOG && !item.Editable)
            {
                return false;
            }
            if (item.IsSettlementLock || item.OrderID.IsNotBlank()) return false;
            //可以在定额、人工、机械、材料下增加清单
            if (item.TypeID == DefineEnum.QuantityType.COMBINATION
                || item.TypeID == DefineEnum.QuantityType.CATALOG
                || (item.TypeID == DefineEnum.QuantityType.SINGLEFEE && item.Parent.TypeID != DefineEnum.QuantityType.BILL))
            {
                // Combinations, catalogs and single fees outside a bill reject bill single fees.
                return false;
            }
            else if (item.Parent.TypeID == DefineEnum.QuantityType.MATERIAL
                || item.Parent.TypeID == DefineEnum.QuantityType.RATION)
            {
                // Rows under a material or ration reject bill single fees.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 是否可以恢复消耗量
        /// </summary>
        private bool GetRationRestoreEnable()
        {
            // Restoring consumption applies only to an editable, unlocked RATION row.
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity item = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (item.TypeID != DefineEnum.QuantityType.CATALOG && !item.Editable)
            {
                return false;
            }
            if (item.IsSettlementLock) return false;
            //可以在人工、机械、材料下恢复
            if (item.TypeID == DefineEnum.QuantityType.RATION)
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Copying uses the same same-level and editable selection rules as deleting.
        /// Settlement-locked rows can still be copied.
        /// </summary>
        private bool GetCopyEnable()
        {
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity item = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            //子项目不允许被复制
            if (item.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                return false;
            }
            else
            {
                // Every visibly selected row must share the focused node's tree level.
                int Visable = m_c1FlexGridCombination.FocusedNode.Node.Level;

                foreach (Row row in m_c1FlexGridCombination.VisableSelected)
                {
                    if (Visable != row.Node.Level)
                    {
                        return false;
                    }
                    // Rows without UserData are skipped. Any non-editable selected row blocks
                    // copying.
                    if (row.UserData != null)
                    {
                        if (!(row.UserData as QuantityBaseEntity).Editable)
                        {
                            return false;
                        }
                    }
                }
                // In projects that support bill supplementary entry, a focused row with a
                // non-blank OrderID cannot be copied.
                if (m_project.IsBillRushRepair())//支持清单补录的工程中录入有顺序号的清单下层行汇总不支持复制
                {
                    if (item.OrderID.IsNotBlank())
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        #endregion
    }
}
