/*
 * Decides which editing commands apply to the focused row of the combination grid, and handles the
 * formula, flag, calculation and dispose events. Each Get…Enable method reads the focused node's
 * UserData as a QuantityBaseEntity and returns false when no node is focused. The rules combine
 * the row's type, Editable, settlement lock, order ID and parent type, plus the copied items in
 * shared storage for paste. SetFormulaEditEnable joins GetGraphicsEnable with m_UIEnable, and the
 * formula click handler calls it after the edit. Flag and calculation handlers pass work to
 * m_commonEdit or the project's combination table, then refresh the grid.
 */
using Base.BaseData;
using Base.BaseSetting;
using Base.CustomControls;
using Business.CalculateQuantity;
using C1.Win.C1FlexGrid;
using Model.FeeTableModel;
using Model.ProjectModel;
using System;
using System.Collections.Generic;
using System.Linq;
using UI.ResourceManager;

namespace UI.Project.QuantityEdit
{
    public partial class UserControlProjectCombinationEdit : BaseUserControl, Base.BaseInterface.IKeyDownResourcePanel
    {
        /// <summary>
        /// 是否可粘贴
        /// </summary>
        private bool GetPasteEnable()
        {
            // Every rule below reads the focused row's UserData, so with nothing focused there is
            // no paste target.
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            //选中的工程量
            QuantityBaseEntity selectedItem = ((C1.Win.C1FlexGrid.RowCol)m_c1FlexGridCombination.FocusedNode).UserData as QuantityBaseEntity;
            // Catalog rows skip this Editable test and are judged by the next one instead, which
            // admits only a last-level catalog.
            if(selectedItem.TypeID != DefineEnum.QuantityType.CATALOG && selectedItem.Editable == false)
            {
                return false;
            }
            if (selectedItem.TypeID == DefineEnum.QuantityType.CATALOG && !selectedItem.IsLastCatalog())
            {
                return false;
            }
            //复制的工程量
            DataStorageItem copiedQuantityStorage = DataStorageManage.GetDataStorage(DataStorageManage.STORE_BILL_QUANTITY);
            // The copied items come from the shared STORE_BILL_QUANTITY storage; an empty list
            // means nothing has been copied.
            List<QuantityBaseEntity> copyBackupItems = QuantityEditCommon.GetQuantityFromStorage(copiedQuantityStorage);
            if (copyBackupItems.Count == 0)
            {
                return false;
            }
            //选中的节点结算送审锁定或有订单编号时，复制有订单编号的节点才能粘贴
            if (selectedItem.IsSettlementLock || selectedItem.OrderID.IsNotBlank())
            {
                // Locked or ordered rows follow this branch, and every path in it returns.
                // Example: a settlement-locked BILL with no order ID, a CATALOG parent and no
                // CombinationParent, with copied items [RATION, BILL], counts one BILL and returns
                // true.
                if (selectedItem.TypeID == DefineEnum.QuantityType.COMBINATION)
                {
                    // A combination target accepts the paste if at least one copied item is a
                    // combination, whatever else was copied.
                    return copyBackupItems.Count(p => p.TypeID == DefineEnum.QuantityType.COMBINATION) > 0;
                }
                else if (selectedItem.OrderID.IsNotBlank())
                {
                    // Any other row with an order ID refuses the paste.
                    return false;
                }
                else if(selectedItem.TypeID == DefineEnum.QuantityType.BILL || selectedItem.TypeID == DefineEnum.QuantityType.SINGLEFEE)
                {
                    //当选中条目为增减项时，则选中条目的父条目不能为增减项
                    if (selectedItem.Parent != null && selectedItem.Parent.TypeID == DefineEnum.QuantityType.BILL) return false;

                    // A bill or single-fee row that belongs to a combination refuses the paste
                    // even though it passed the parent check.
                    if (selectedItem.CombinationParent != null) return false;
                    return copyBackupItems.Count(p => p.TypeID == DefineEnum.QuantityType.BILL || p.TypeID == DefineEnum.QuantityType.SINGLEFEE) > 0;
                }
                else
                {
                    return false;
                }
            }
            // From here on, the parent's type limits what may be pasted: under a mixture-ratio
            // parent, every copied item must be a material.
            if(selectedItem.Parent.TypeID == DefineEnum.QuantityType.MIXTURERATIO && copyBackupItems.Count(p => p.TypeID != DefineEnum.QuantityType.MATERIAL) > 0)
            {
                return false;
            }
            // Under a ration parent, every copied item must be a mixture ratio or a material.
            // Example: copied items [MATERIAL, BILL] count 1, which differs from 2, so the paste
            // is refused.
            if (selectedItem.Parent.TypeID == DefineEnum.QuantityType.RATION && copyBackupItems.Count(p => p.TypeID == DefineEnum.QuantityType.MIXTURERATIO || p.TypeID == DefineEnum.QuantityType.MATERIAL) != copyBackupItems.Count) 
            {
                return false;
            }
            //选中条目为减项时，复制的首个条目必须为增项或减项
            if (selectedItem.TypeID == DefineEnum.QuantityType.SINGLEFEE && (copyBackupItems[0].TypeID != DefineEnum.QuantityType.BILL && copyBackupItems[0].TypeID != DefineEnum.QuantityType.SINGLEFEE))
            {
                // Only the first copied item is tested, so copied items [BILL, RATION] still pass
                // onto a single-fee row.
                return false;
            }
            if (m_project.IsBillRushRepair())
            {
                if (selectedItem.OrderID.IsNotBlank() && 
                    (selectedItem.TypeID != DefineEnum.QuantityType.COMBINATION || copyBackupItems[0].TypeID != DefineEnum.QuantityType.COMBINATION))
                {
                    return false;
                }
            }

            // Reached only when no rule above refused the paste.
            return true;
        }

        /// <summary>
        /// 是否可剪切
        /// </summary>
        private bool GetCutEnable()
        {
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity item = ((C1.Win.C1FlexGrid.RowCol)m_c1FlexGridCombination.FocusedNode).UserData as QuantityBaseEntity;

            // Cut has the same rules as delete, plus one more: in projects where IsBillRushRepair
            // holds, rows with an order ID cannot be cut.
            if (m_project.IsBillRushRepair())
            {
                if (item.OrderID.IsNotBlank())
                {
                    return false;
                }
            }

            // The enabled state of delete decides cut for all other rows.
            return GetDeleteEnable();
        }

        /// <summary>
        /// 增加平行条目
        /// </summary>
        private bool GetIsAddParentAmountEnable()
        {
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity item = ((C1.Win.C1FlexGrid.RowCol)m_c1FlexGridCombination.FocusedNode).UserData as QuantityBaseEntity;
            // A settlement lock blocks this command whatever the row's type.
            if (item.IsSettlementLock) return false;
            // Catalogs never get a parallel item; any other row qualifies only while it is
            // editable.
            if (item.TypeID != DefineEnum.QuantityType.CATALOG && item.Editable)
            {//不是目录且可编辑，则可以增加平行条目
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 平行条目=实际工程量/父节点系数
        /// </summary>
        private bool GetDivideUnitEnable()
        {
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity item = ((C1.Win.C1FlexGrid.RowCol)m_c1FlexGridCombination.FocusedNode).UserData as QuantityBaseEntity;
            // The code is the same as GetIsAddParentAmountEnable, so the two commands are always
            // enabled together.
            if (item.IsSettlementLock) return false;
            if (item.TypeID != DefineEnum.QuantityType.CATALOG && item.Editable)
            {//不是目录且可编辑，则可以平行条目
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 土方计算
        /// </summary>
        private bool GetEarthWorkEnable()
        {
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity item = ((C1.Win.C1FlexGrid.RowCol)m_c1FlexGridCombination.FocusedNode).UserData as QuantityBaseEntity;
            // Catalogs pass this first test, but they still fail at the end because only an
            // unlocked, unordered BILL row returns true.
            if (item.TypeID != DefineEnum.QuantityType.CATALOG && item.Editable == false)
            {
                return false;
            }
            if (item.IsSettlementLock || item.OrderID.IsNotBlank()) return false;
            if (item.TypeID == DefineEnum.QuantityType.BILL)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 计算量纲
        /// </summary>
        private bool GetMoveInRationEnable()
        {
            try
            {
                if (m_c1FlexGridCombination.FocusedNode == null) return false;
                // The tree node is kept so the parent row can be reached below.
                Node node = m_c1FlexGridCombination.FocusedNode.Node;
                QuantityBaseEntity item = ((C1.Win.C1FlexGrid.RowCol)m_c1FlexGridCombination.FocusedNode).UserData as QuantityBaseEntity;

                if (!item.Editable)
                {
                    return false;
                }
                if (item.IsSettlementLock) return false;
                // Only material rows qualify, and only when their direct parent row is a ration.
                if (item == null || item.TypeID != DefineEnum.QuantityType.MATERIAL) return false;
                // GetNode returns null for a top-level row, which disables the command.
                Node quantityNode = node.GetNode(NodeTypeEnum.Parent);
                if (quantityNode == null)
                {
                    return false;
                }
                QuantityBaseEntity catalogStructItem = ((RowCol)quantityNode.Row).UserData as QuantityBaseEntity;
                if (catalogStructItem == null || catalogStructItem.TypeID != DefineEnum.QuantityType.RATION) return false;
                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged and the command is shown disabled, so the menu state
                // update does not throw.
                PopMessage.WriteLog(ex);
                return false;
            }
        }

        /// <summary>
        /// 画法操作功能可用性
        /// </summary>
        private bool GetGraphicsEnable()
        {
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity item = ((C1.Win.C1FlexGrid.RowCol)m_c1FlexGridCombination.FocusedNode).UserData as QuantityBaseEntity;
            if (item.IsSettlementLock) return false;
            // Graphics needs an unlocked, non-catalog row that allows free formula editing and is
            // not automatic.
            if (item.TypeID == DefineEnum.QuantityType.CATALOG)
            {//目录不可编辑
                return false;
            }
            // FreeEditFormula is the only test GetFormulaEnable lacks, so wherever graphics is
            // enabled, formula is enabled too.
            if (!item.FreeEditFormula)
            {
                return false;
            }
            if (item.IsAuto)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 估算式操作功能可用性
        /// </summary>
        private bool GetFormulaEnable()
        {
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity item = ((C1.Win.C1FlexGrid.RowCol)m_c1FlexGridCombination.FocusedNode).UserData as QuantityBaseEntity;
            if (item.IsSettlementLock) return false;
            if (item.TypeID == DefineEnum.QuantityType.CATALOG)
            {//目录不可编辑
                return false;
            }
            // Automatic rows have their formula managed elsewhere, so manual formula editing is
            // off for them.
            if (item.IsAuto)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 公式编辑
        /// </summary>
        private void toolStripMenuItem_formula_Click(object sender, EventArgs e)
        {
            // The edit is delegated to m_commonEdit; afterwards the graphics and metal items are
            // recomputed so they match the row after the edit.
            m_commonEdit.Formula_Click(sender, e);
            SetFormulaEditEnable();
        }

        /// <summary>
        /// 草图计算 图形计算 子目公式可用性设置
        /// </summary>
        private void SetFormulaEditEnable()
        {
            // m_UIEnable overrides the row rules, so with the UI disabled both items stay off.
            toolStripMenuItem_graphics.Enabled = GetGraphicsEnable() && m_UIEnable;
            // The metal item has no rule of its own and copies the graphics state.
            toolStripMenuItem_metal.Enabled = toolStripMenuItem_graphics.Enabled;
        }

        /// <summary>
        /// 标识添加或删除
        /// </summary>
        private void c1ButtonFlag_Click(object sender, EventArgs e)
        {
            // Toggles the flag on the focused grid row through m_commonEdit.
            m_commonEdit.AddOrDeleteFlag(m_c1FlexGridCombination);
        }

        /// <summary>
        /// 标识定位
        /// </summary>
        private void c1ButtonPrevFlag_Click(object sender, EventArgs e)
        {
            // The search runs from the current position; a null result leaves focus where it is.
            QuantityBaseEntity item = m_commonEdit.FindPrevFlag(m_c1FlexGridCombination);
            if (item != null)
            {
                FindQuantity(item, null);
            }
        }

        /// <summary>
        /// 标识定位
        /// </summary>
        private void c1ButtonNextFlag_Click(object sender, EventArgs e)
        {
            // Same as the previous-flag search, but moving forward through the grid.
            QuantityBaseEntity item = m_commonEdit.FindNextFlag(m_c1FlexGridCombination);
            if (item != null)
            {
                FindQuantity(item, null);
            }
        }

        /// <summary>
        /// 删除所有标识
        /// </summary>
        private void c1ButtonDeleteFlag_Click(object sender, EventArgs e)
        {
            // Any answer other than Yes leaves all flags unchanged.
            if (MessageBoxExtend.Show("是否需要删除所有标签？", "删除标签", false) != System.Windows.Forms.DialogResult.Yes) return;
            m_commonEdit.DeleteAllFlag(m_c1FlexGridCombination);
        }

        /// <summary>
        /// 多方案计算
        /// </summary>
        private void c1ButtonCalc_Click(object sender, EventArgs e)
        {
            // The table is recalculated before the grid is repopulated, so the grid shows the new
            // values.
            m_project.CombinationQuantityTable.Calculate(m_project);
            // Both arguments are passed as false to Populate.
            m_c1FlexGridCombination.Populate(false, false);
        }

        /// <summary>
        /// The components container is disposed only on an explicit Dispose call, not during
        /// finalization; base disposal always runs last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
