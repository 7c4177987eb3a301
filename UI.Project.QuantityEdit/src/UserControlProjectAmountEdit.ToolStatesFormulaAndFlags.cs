/*
 * Decides which context-menu and toolbar actions apply to the focused row of the quantity grid or
 * the catalog grid, and handles the formula menu item and the flag buttons. Each quantity
 * predicate reads the focused node's UserData as a QuantityBaseEntity and tests, in turn, the
 * settlement lock, OrderID, Editable, the row's own type and its parent's type. The catalog
 * predicates do the same with CatalogEntity flags. The click handlers pass the work to
 * m_commonEdit. After a formula edit, SetFormulaEditEnable recomputes the graphics and metal
 * items, gated by m_UIEnable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Model.ProjectModel;
using Base.BaseSetting;
using C1.Win.C1FlexGrid.Util;
using C1.Win.C1FlexGrid;
using Business.CalculateQuantity;
using Base.CustomControls;
using Base.BaseInterface;
using Base.BaseData;
using UI.Project.CommonForm;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 工料机表/定额
    /// </summary>
    public partial class UserControlProjectAmountEdit : BaseUserControl, IKeyDownResourcePanel
    {
        #region 事件声明

        /// <summary>
        /// Callers may leave out lsm, because it defaults to null.
        /// </summary>
        public delegate void FindQuantityRecordEventHandler(QuantityBaseEntity qty, string formCaption, LSMEntity lsm = null);

        #endregion

        #region 右键上下文菜单

        /// <summary>
        /// 是否可以增加子定额
        /// </summary>
        /// <returns></returns>
        private bool GetAddRationEnable()
        {
            // With no focused row, the action is disabled.
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity qty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            // Catalog rows pass this test even when they are not Editable, but the later type
            // check rejects them. Every other type must be Editable.
            if (qty.TypeID != DefineEnum.QuantityType.CATALOG && !qty.Editable)
            {
                return false;
            }              
            // A settlement-locked row is blocked, and so is any row with a non-blank OrderID.
            if (qty.IsSettlementLock || qty.OrderID.IsNotBlank())
                return false;

            // Catalog rows are refused here. A single-fee row is refused unless it sits directly
            // under a bill, so a single fee under a catalog gives false.
            if (qty.TypeID == DefineEnum.QuantityType.CATALOG
                || ((qty.TypeID == DefineEnum.QuantityType.SINGLEFEE && qty.Parent.TypeID != DefineEnum.QuantityType.BILL)))
            {
                return false;
            }

            // Rows whose parent is a mixture-ratio or ration row are refused, which keeps ration
            // rows from nesting inside them.
            if (qty.Parent.TypeID == DefineEnum.QuantityType.MIXTURERATIO || qty.Parent.TypeID == DefineEnum.QuantityType.RATION)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Uses the same checks as GetAddRationEnable but leaves out the parent-type test. A row
        /// under a ration or mixture ratio can therefore still enable this item.
        /// </summary>
        private bool GetAddMaterialEnable()
        {
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity qty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (qty.TypeID != DefineEnum.QuantityType.CATALOG && !qty.Editable)
            {
                return false;
            }                
            if (qty.IsSettlementLock || qty.OrderID.IsNotBlank())
                return false;

            if (qty.TypeID == DefineEnum.QuantityType.CATALOG
                || ((qty.TypeID == DefineEnum.QuantityType.SINGLEFEE && qty.Parent.TypeID != DefineEnum.QuantityType.BILL)))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Its conditions match GetAddRationEnable one for one, including the rule that the parent
        /// must not be a mixture ratio or ration.
        /// </summary>
        private bool GetAddEquipmentEnable()
        {
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity qty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (qty.TypeID != DefineEnum.QuantityType.CATALOG && !qty.Editable)
            {
                return false;
            }               
            if (qty.IsSettlementLock || qty.OrderID.IsNotBlank())
                return false;

            if (qty.TypeID == DefineEnum.QuantityType.CATALOG
                || (qty.TypeID == DefineEnum.QuantityType.SINGLEFEE && qty.Parent.TypeID != DefineEnum.QuantityType.BILL)
                )
            {
                return false;
            }

            if (qty.Parent.TypeID == DefineEnum.QuantityType.MIXTURERATIO || qty.Parent.TypeID == DefineEnum.QuantityType.RATION)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike the other add checks, this one ignores OrderID. It enables the item for a bill, a
        /// last-level catalog, or a single fee whose parent is present and is not a bill.
        /// </summary>
        private bool GetAddSingleFeeEnable()
        {
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity qty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            // A catalog row skips the Editable requirement, so an uneditable last-level catalog
            // can still return true below.
            if (qty.TypeID != DefineEnum.QuantityType.CATALOG && !qty.Editable)
            {
                return false;
            }               
            if (qty.IsSettlementLock)
                return false;

            // Example: a bill row that is editable and not locked returns true. A ration row
            // matches no branch and returns false.
            if (qty.TypeID == DefineEnum.QuantityType.BILL || qty.IsLastCatalog() ||
                (qty.TypeID == DefineEnum.QuantityType.SINGLEFEE && qty.Parent != null && qty.Parent.TypeID != DefineEnum.QuantityType.BILL)
                )
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Applies the same rules as adding a ration. Only the single-fee clause null-checks Parent
        /// before reading its type.
        /// </summary>
        private bool GetAddSingleFeeBillEnable()
        {
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity qty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (qty.TypeID != DefineEnum.QuantityType.CATALOG && !qty.Editable)
            {
                return false;
            }                
            if (qty.IsSettlementLock || qty.OrderID.IsNotBlank())
                return false;

            if (qty.TypeID == DefineEnum.QuantityType.CATALOG
                || ((qty.TypeID == DefineEnum.QuantityType.SINGLEFEE && qty.Parent != null && qty.Parent.TypeID != DefineEnum.QuantityType.BILL))
                )
            {
                return false;
            }

            if (qty.Parent.TypeID == DefineEnum.QuantityType.MIXTURERATIO || qty.Parent.TypeID == DefineEnum.QuantityType.RATION)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true only for an editable, unlocked ration row.
        /// </summary>
        private bool GetRationRestoreEnable()
        {
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity qty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (qty.TypeID != DefineEnum.QuantityType.CATALOG && !qty.Editable)
            {
                return false;
            }               
            if (qty.IsSettlementLock)
                return false;

            if (qty.TypeID == DefineEnum.QuantityType.RATION)
            {
                return true;
            }

            return false;
        }

        #region 基础操作

        /// <summary>
        /// 是否可以复制
        /// </summary>
        /// <returns></returns>
        private bool GetCopyEnable()
        {
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity qty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            // The first gate reads only the focused row. A catalog row disables copying outright.
            if (qty.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                return false;
            }

            #region 是否选中的行的级别都相同

            // Every visible selected row must sit at the focused node's tree level and be
            // Editable. For example, a ration and its child material are at different levels, so
            // selecting both disables copy. Rows without UserData skip the Editable test.
            int level = m_c1FlexGridQuantity.FocusedNode.Node.Level;
            foreach (Row r in m_c1FlexGridQuantity.VisableSelected)
            {
                if (level != r.Node.Level)
                {
                    return false;
                }

                if (r.UserData != null && !(r.UserData as QuantityBaseEntity).Editable)
                {
                    return false;
                }
            }

            #endregion

            // In a bill rush-repair project, a row carrying an OrderID cannot be copied.
            if (m_project.IsBillRushRepair())
            {
                if (qty.OrderID.IsNotBlank())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 是否可粘贴
        /// </summary>
        /// <returns></returns>
        private bool GetPasteEnable()
        {
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity qty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (qty.TypeID != DefineEnum.QuantityType.CATALOG && !qty.Editable)
            {
                return false;
            }

            // Only the lowest-level catalog accepts a paste. Higher catalogs return false.
            if (qty.TypeID == DefineEnum.QuantityType.CATALOG && !qty.IsLastCatalog())
            {
                return false;
            }
            // Reads the rows copied earlier from the TreeGridCopy storage area. An empty list
            // means there is nothing to paste.
            DataStorageItem item = DataStorageManage.GetDataStorage(StorageArea.TreeGridCopy);
            List<QuantityBaseEntity> pasteList = QuantityEditCommon.GetQuantityFromStorage(item);
            if (pasteList.Count == 0)
            {
                return false;
            }

            // On a locked or ordered target, the only allowed case is a bill or single-fee row
            // under a catalog, with at least one bill or single fee in the pasted rows. Every
            // other locked case returns false.
            if (qty.IsSettlementLock || qty.OrderID.IsNotBlank())
            {
                if (qty.TypeID == DefineEnum.QuantityType.BILL || qty.TypeID == DefineEnum.QuantityType.SINGLEFEE)
                {
                    if (qty.Parent != null && qty.Parent.TypeID == DefineEnum.QuantityType.BILL)
                    {
                        return false;
                    }
                    else if (qty.Parent.TypeID == DefineEnum.QuantityType.CATALOG && pasteList.Where(p => p.TypeID == DefineEnum.QuantityType.BILL || p.TypeID == DefineEnum.QuantityType.SINGLEFEE).Count() > 0)
                    {
                        return true;
                    }
                }
                return false;
            }

            // Under a mixture ratio, the paste must hold materials only. One non-material row
            // disables it.
            if (qty.Parent.TypeID == DefineEnum.QuantityType.MIXTURERATIO && pasteList.Where(p => p.TypeID != DefineEnum.QuantityType.MATERIAL).Count() > 0)
            {
                return false;
            }
            else if (qty.Parent.TypeID == DefineEnum.QuantityType.RATION && pasteList.Where(p => p.TypeID == DefineEnum.QuantityType.MIXTURERATIO || p.TypeID == DefineEnum.QuantityType.MATERIAL).Count() != pasteList.Count)
            {
                return false;
            }
            else if (qty.TypeID == DefineEnum.QuantityType.SINGLEFEE && (pasteList[0].TypeID != DefineEnum.QuantityType.BILL && pasteList[0].TypeID != DefineEnum.QuantityType.SINGLEFEE))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 是否可剪切
        /// </summary>
        /// <returns></returns>
        private bool GetCutEnable()
        {
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity qty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            // Adds the rush-repair OrderID rule. Everything else is decided by GetDeleteEnable.
            if (m_project.IsBillRushRepair())
            {
                if (qty.OrderID.IsNotBlank())
                {
                    return false;
                }
            }

            return GetDeleteEnable();
        }

        /// <summary>
        /// 是否可使用空父节点
        /// </summary>
        /// <returns></returns>
        private bool GetIsAddParentEnable()
        {
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity qty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            if (qty.IsSettlementLock)
                return false;

            if (qty.TypeID != DefineEnum.QuantityType.CATALOG && qty.Editable)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 是否可使用分解单价
        /// </summary>
        /// <returns></returns>
        private bool GetDivideUnitEnable()
        {
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity qty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            if (qty.IsSettlementLock)
                return false;

            if (qty.TypeID != DefineEnum.QuantityType.CATALOG && qty.Editable)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 土石方比例设置
        /// </summary>
        /// <returns></returns>
        private bool GetEarthWorkEnable()
        {
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity qty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (qty.IsSettlementLock || qty.OrderID.IsNotBlank())
                return false;

            if (!qty.Editable)
            {
                return false;
            }

            if (qty.TypeID == DefineEnum.QuantityType.BILL)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 是否可移入定额
        /// </summary>
        /// <returns></returns>
        private bool GetMoveInRationEnable()
        {
            try
            {
                // IsNode excludes grid rows that are not tree nodes, because the sibling lookup
                // below needs a Node.
                if (m_c1FlexGridQuantity.FocusedNode == null || !m_c1FlexGridQuantity.FocusedNode.IsNode)
                    return false;

                Node selfNode = m_c1FlexGridQuantity.FocusedNode.Node;

                QuantityBaseEntity qty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

                if (qty.IsSettlementLock)
                    return false;

                if (!qty.Editable)
                {
                    return false;
                }

                if (qty == null || qty.TypeID != DefineEnum.QuantityType.MATERIAL)
                    return false;

                // Looks only at the row immediately before this one at the same level, not further
                // back.
                Node siblingNode = selfNode.GetNode(NodeTypeEnum.PreviousSibling);
                if (siblingNode == null)
                {
                    return false;
                }

                QuantityBaseEntity siblingQty = siblingNode.Row.UserData as QuantityBaseEntity;
                if (siblingQty == null || siblingQty.TypeID != DefineEnum.QuantityType.RATION)
                    return false;

                return true;
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
                return false;
            }
        }

        #endregion

        #region 公式编辑

        /// <summary>
        /// 是否可图形计算式
        /// </summary>
        /// <returns></returns>
        private bool GetGraphicsEnable()
        {
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity qty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            if (qty.IsSettlementLock)
                return false;

            if (qty.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                return false;
            }

            if (!qty.FreeEditFormula)
            {
                return false;
            }

            if (qty.IsAuto)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 工程量表达式编辑
        /// </summary>
        /// <returns></returns>
        private bool GetFormulaEnable()
        {
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;

            QuantityBaseEntity qty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            if (qty.IsSettlementLock)
                return false;

            if (qty.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                return false;
            }

            if (qty.IsAuto)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region 清单操作

        /// <summary>
        /// 是否可删除清单
        /// </summary>
        /// <returns></returns>
        private bool GetCatalogDeleteEnable()
        {
            // These three checks read the catalog grid's focused node, not the quantity grid.
            if (m_c1FlexGridCatalog.FocusedNode == null)
                return false;

            CatalogEntity catalog = m_c1FlexGridCatalog.FocusedNode.UserData as CatalogEntity;
            if (catalog == null)
                return false;

            if (catalog.IsSettlementLock)
                return false;

            // The catalog's own AllowEdit flag decides deletion once the lock check passes.
            return catalog.AllowEdit;
        }

        /// <summary>
        /// 是否可插入子清单
        /// </summary>
        /// <returns></returns>
        private bool GetCatalogInsertChildEnable()
        {
            if (m_c1FlexGridCatalog.FocusedNode == null)
                return false;

            CatalogEntity catalog = m_c1FlexGridCatalog.FocusedNode.UserData as CatalogEntity;
            if (catalog == null)
                return false;

            if (catalog.IsSettlementLock)
                return false;

            // Inserting a child depends on the focused catalog's own AllowAddChild flag.
            return catalog.AllowAddChild;
        }

        /// <summary>
        /// 是否可插入清单
        /// </summary>
        /// <returns></returns>
        private bool GetCatalogInsertEnable()
        {
            if (m_c1FlexGridCatalog.FocusedNode == null)
                return false;

            CatalogEntity catalog = m_c1FlexGridCatalog.FocusedNode.UserData as CatalogEntity;
            if (catalog == null)
                return false;

            // A root catalog has no parent to insert a sibling under, so insertion is refused.
            if (catalog.Parent == null)
                return false;

            if (catalog.IsSettlementLock)
                return false;


            // Inserting a sibling depends on whether the parent catalog accepts children.
            return (catalog.Parent as CatalogEntity).AllowAddChild;
        }

        #endregion

        #endregion

        #region 标签

        private void toolStripMenuItem_formula_Click(object sender, EventArgs e)
        {
            // Runs the shared formula edit, then recomputes the graphics and metal items so they
            // match the row's state after the edit.
            m_commonEdit.Formula_Click(sender, e);
            SetFormulaEditEnable();
        }

        private void SetFormulaEditEnable()
        {
            // Both conditions must hold: the row must allow graphics, and the control's UI must be
            // enabled.
            toolStripMenuItem_graphics.Enabled = GetGraphicsEnable() && m_UIEnable;
            // The metal item always takes the graphics item's state and has no test of its own.
            toolStripMenuItem_metal.Enabled = toolStripMenuItem_graphics.Enabled;
        }

        private void c1ButtonFlag_Click(object sender, EventArgs e)
        {
            // Adds or removes a flag, working on the quantity grid.
            m_commonEdit.AddOrDeleteFlag(m_c1FlexGridQuantity);
        }

        private void c1ButtonPrevFlag_Click(object sender, EventArgs e)
        {
            // The search for the previous flag starts from the selected item.
            QuantityBaseEntity qty = m_c1FlexGridQuantity.GetSelectItem();

            QuantityBaseEntity q = m_commonEdit.FindPrevFlag(qty);
            // A null result means no flag was found, and the selection stays where it is.
            if (q != null)
            {
                // Moves the grid to the flagged record. No form caption is passed.
                FindQuantity(q, null);
            }
        }

        private void c1ButtonNextFlag_Click(object sender, EventArgs e)
        {
            QuantityBaseEntity qty = m_c1FlexGridQuantity.GetSelectItem();

            // Works the same as the previous-flag search, but forward. A null result leaves the
            // selection unchanged.
            QuantityBaseEntity q = m_commonEdit.FindNextFlag(qty);
            if (q != null)
            {
                FindQuantity(q, null);
            }
        }

        private void c1ButtonDeleteFlag_Click(object sender, EventArgs e)
        {
            // Any answer other than Yes cancels, so all flags are cleared only after explicit
            // confirmation.
            if (MessageBoxExtend.Show("是否需要删除所有标签？", "删除标签", false) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            m_commonEdit.DeleteAllFlag();
        }

        #endregion
    }
}
