/*
 * Handles the context-menu commands of a project quantity editor, which works on two grids: the
 * quantity tree in m_c1FlexGridQuantity and the catalog tree in m_c1FlexGridCatalog. It also works
 * out which toolbar buttons and menu items are enabled. Edits to the tree are wrapped as commands
 * (add, add-child, remove, change-value, batch) and passed to m_commandManager. Many menu handlers
 * only forward to the matching toolbar handler or to m_commonEdit. SetToolButtonEnable combines
 * the Get*Enable checks, which all read the focused quantity row, with the m_UIEnable flag. The
 * context-menu items then copy the toolbar's enabled state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Base;
using Model.ProjectModel;
using Business.Command;
using Base.BaseData;
using Base.BaseSetting;
using Business.CalculateQuantity;
using Model.ResourceModel;
using UI.ResourceManager;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using Base.BaseInterface;
using Tool;
using Tool.MetalConvertTool;
using Model.FeeTableModel;
using UI.Project.CommonForm;

namespace UI.Project.QuantityEdit
{
    public partial class UserControlProjectAmountEdit : BaseUserControl, IKeyDownResourcePanel
    {
        /// <summary>
        /// 往工程量表添加独立费用工程量
        /// </summary>
        private void MenuItemAddIndependentBill_Click(object sender, EventArgs e)
        {
            // The handler acts on the UserData of the focused quantity row and does nothing unless
            // that object is a QuantityBaseEntity.
            QuantityBaseEntity quantity = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            if (quantity == null)
            {
                return;
            }
            // The new single-fee entity is created through the project's factory before its
            // position is chosen, so both branches below insert the same object.
            QuantityBaseEntity newQuantity = QuantityFactory.GetInstance(DefineEnum.QuantityType.SINGLEFEE, m_project);
            QuantityTreeOperation<QuantityBaseEntity> ko =

 new QuantityTreeOperation<QuantityBaseEntity>();
            // On a bill row, the new single fee becomes a child of that bill through
            // AddChildCommand. On any other row, AddCommand is used with the focused quantity as
            // its reference.
            if (quantity.TypeID == DefineEnum.QuantityType.BILL)
            {
                // When the IsReBuildBillCode setting is on, the bill that receives the single fee
                // is marked as non-standard before the child is added.
                if (SystemPathConfig.IsReBuildBillCode)
                {
                    (quantity as BillEntity).IsStandard = false;
                }
                // The single fee's code is set from the speciality type of the bill it goes under.
                m_commonEdit.SetSingleFeeCode(newQuantity as SingleFeeEntity, quantity.SpecialityType);
                AddChildCommand<QuantityBaseEntity> cmd = new AddChildCommand<QuantityBaseEntity>(ko,
 quantity, newQuantity);
                m_commandManager.AddCommand(cmd);
            }
            else
            {
                // For a non-bill row, the bill that owns it is looked up. If there is none, no
                // bill is flagged and the single fee keeps the code the factory gave it.
                BillEntity belongBill = quantity.GetBelongBillQuantity();
                if (belongBill != null && SystemPathConfig.IsReBuildBillCode)
                {
                    belongBill.IsStandard = false;
                }
                if (belongBill != null)
                {
                    m_commonEdit.SetSingleFeeCode(newQuantity as SingleFeeEntity, belongBill.SpecialityType);
                }
                AddCommand<QuantityBaseEntity> cmd = new AddCommand<QuantityBaseEntity>(ko, quantity,
 newQuantity);
                m_commandManager.AddCommand(cmd);
            }
            // These steps run after the command has been queued: the catalog name is set on the
            // new entity, the grid moves to its row, and the project is marked as edited.
            QuantityEditCommon.SetQuantityCatalogName(newQuantity);
            m_c1FlexGridQuantity.FindRowByUserData(newQuantity);
            m_project.IsEdit = true;
        }

        /// <summary>
        /// 工程量编辑界面,右键菜单切工程量
        /// </summary>
        private void CMenuItemCut_Click(object sender, EventArgs e)
        {
            // The context-menu items reuse the toolbar handlers, so both paths behave the same.
            // SetToolButtonEnable also copies the toolbar's enabled state onto these items.
            cbtCut_Click(sender, e);
        }

        /// <summary>
        /// 工程量编辑界面,右键菜单复制工程量
        /// </summary>
        private void CMenuItemCopy_Click(object sender, EventArgs e)
        {
            cbtCopy_Click(sender, e);
        }

        /// <summary>
        /// 工程量编辑界面,右键菜单粘贴工程量
        /// </summary>
        private void CMenuItemPaste_Click(object sender, EventArgs e)
        {
            cbtPaste_Click(sender, e);
        }

        /// <summary>
        /// 工程量编辑界面,右键菜单还原标记
        /// </summary>
        private void CMenuItemRestore_Click(object sender, EventArgs e)
        {
            cbtRecover_Click(sender, e);
        }

        /// <summary>
        /// 工程量编辑界面,右键菜单上移
        /// </summary>
        private void CMenuItemMoveUp_Click(object sender, EventArgs e)
        {
            cbtMoveUp_Click(sender, e);
        }

        /// <summary>
        /// 工程量编辑界面,右键菜单下移
        /// </summary>
        private void CMenuItemMoveDown_Click(object sender, EventArgs e)
        {
            cbtMoveDown_Click(sender, e);
        }

        /// <summary>
        /// 工程量编辑界面,右键菜单删除
        /// </summary>
        private void CMenuItemDel_Click(object sender, EventArgs e)
        {
            cbtDelete_Click(sender, e);
        }

        /// <summary>
        /// 工程量编辑界面,右键菜单增加上级工程量
        /// </summary>
        private void CMenuItemAddParentAmount_Click(object sender, EventArgs e)
        {
            // Same guard as for adding a single fee: a focused row whose UserData is not a
            // quantity is ignored.
            QuantityBaseEntity quantity = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as

 QuantityBaseEntity;
            if (quantity == null)
            {
                return;
            }
            m_commonEdit.AddParentAmount(quantity);
        }

        /// <summary>
        /// 工程量编辑界面,右键菜单设置列
        /// </summary>
        private void CMenuItemSetColumn_Click(object sender, EventArgs e)
        {
            // On first use, the project's column format list is filled from the grid's current
            // columns, so the dialog always has columns to edit.
            if (m_project.QuantityEditColumnFoumatList.Count == 0)
            {
                foreach (DefineColumn col in m_c1FlexGridQuantity.ColumnList)
                {
                    m_project.QuantityEditColumnFoumatList.Add(col);
                }
            }
            // The dialog gets a clone of the format list, the current frozen column count and the
            // right-hand column setting from m_commonEdit.
            FormSetColumn frm = new FormSetColumn(m_project.QuantityEditColumnFoumatList.Clone(),
 m_c1FlexGridQuantity.Cols.Frozen,m_commonEdit.InitialRightColumn());
            // The project list is replaced only when the dialog returns OK. RefreshColumnList then
            // applies that list together with the frozen index chosen in the dialog.
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                m_project.QuantityEditColumnFoumatList = frm.ColumnList;
                RefreshColumnList(frm.FrozenIndex);
            }
        }

        /// <summary>
        /// 工程量编辑界面,右键菜单数量取位
        /// </summary>
        private void CMenuItemSetQuantityPrecision_Click(object sender, EventArgs e)
        {
            FormQuantityPrecisionSet frm = new FormQuantityPrecisionSet(m_project);
            // This dialog reports acceptance with DialogResult.Yes, not OK. Only then is the grid
            // repopulated so that values show the new precision.
            if (frm.ShowDialog() == DialogResult.Yes)
            {
                m_c1FlexGridQuantity.Populate(false, true);
            }
        }

        /// <summary>
        /// 工程量编辑界面,右键菜单金属换算(m_cellText)
        /// </summary>
        private void toolStripMenuItem_metal_Click(object sender, EventArgs e)
        {
            // The metal conversion, graphics and formula calculator handlers follow the same
            // pattern. The tool's formula is written through m_commonEdit.SetFormula only on OK
            // and only when it is not blank. Otherwise the current formula stays as it was.
            FormMetalConvert frm = new FormMetalConvert();
            frm.ShowInTaskbar = false;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (!frm.GetFormula().IsBlank())
                {
                    m_commonEdit.SetFormula(frm.GetFormula());
                }
            }
        }

        /// <summary>
        /// 工程量编辑界面,右键菜单图形计算器(m_cellText)
        /// </summary>
        private void toolStripMenuItem_graphics_Click(object sender, EventArgs e)
        {
            Tool.GraphicsCalculateTool.FormGraphicsCalculator frm = new Tool.GraphicsCalculateTool.FormGraphicsCalculator();
            frm.ShowInTaskbar = false;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (!frm.GetFormula().IsBlank())
                {
                    m_commonEdit.SetFormula(frm.GetFormula());
                }
            }
        }

        /// <summary>
        /// 工程量编辑界面,右键菜单计算器(m_cellText)
        /// </summary>
        private void toolStripMenuItem_calculator_Click(object sender, EventArgs e)
        {
            Tool.FormulaCalculator.FormFormulaCalculator frm = new Tool.FormulaCalculator.FormFormulaCalculator();
            frm.ShowInTaskbar = false;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (!frm.GetFormula().IsBlank())
                {
                    m_commonEdit.SetFormula(frm.GetFormula());
                }
            }
        }

        /// <summary>
        /// 工程量编辑界面,右键菜单转入定额子目
        /// </summary>
        private void CMenuItemMoveInRation_Click(object sender, EventArgs e)
        {
            // The whole operation is done by m_commonEdit.MoveMaterialToRation. This handler adds
            // no checks of its own and relies on SetToolButtonEnable to disable the item.
            m_commonEdit.MoveMaterialToRation();
        }
        /// <summary>
        /// 刷新列显示方式
        /// </summary>
        /// <param name="iFrozenIndex"></param>
        private void RefreshColumnList(int iFrozenIndex)
        {
            // Order matters here. The format list is applied to the grid's columns first, then the
            // frozen index is stored on the project and on the grid. The tree column is then
            // looked up by "Name" in the updated list, and only after that is the control rebuilt.
            m_commonEdit.SetColumnInfo(m_c1FlexGridQuantity.ColumnList, m_project.QuantityEditColumnFoumatList);
            m_project.QuantityEditColumnFrozenIndex = iFrozenIndex;
            m_c1FlexGridQuantity.Cols.Frozen = m_project.QuantityEditColumnFrozenIndex;
            m_c1FlexGridQuantity.ShowTreeColIndex = m_commonEdit.GetNameColumnIndex(m_c1FlexGridQuantity.ColumnList, "Name");
            m_c1FlexGridQuantity.InitialControl(true);
            // After the rebuild, the cell at row 2, column 5 is selected. The enabled states are
            // then recomputed, because they all depend on the focused row.
            m_c1FlexGridQuantity.Select(2, 5);
            SetToolButtonEnable();
        }

        /// <summary>
        /// 调整管理费、利润右键菜单
        /// </summary>
        private void CMenuItemAdjust_Click(object sender, EventArgs e)
        {
            // The batch-adjust handlers below act only when the focused row is a catalog.
            // SetToolButtonEnable also enables their menu items only for rows with the CATALOG
            // type.
            CatalogEntity curCatalog = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as CatalogEntity;
            if (curCatalog == null)
            {
                return;
            }
            // The dialog gets the focused catalog and the command manager. Its result is not
            // checked here.
            FormBatchSetRationIsAdd frmBatchSetRationIsAdd = new FormBatchSetRationIsAdd(curCatalog, m_commandManager);
            frmBatchSetRationIsAdd.ShowDialog();
        }
        private void CMenuItemAdjustLsmRate_Click(object sender, EventArgs e)
        {
            // Same catalog-only guard as the management fee and profit adjustment above, this time
            // for the batch rate dialog.
            CatalogEntity curCatalog = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as CatalogEntity;
            if (curCatalog == null)
            {
                return;
            }
            FormBatchSetRationRate frmBatchSetRationRate = new FormBatchSetRationRate(curCatalog, m_commandManager);
            frmBatchSetRationRate.ShowDialog();
        }
        private void CMenuItemRestoreCharacterItem_Click(object sender, EventArgs e)
        {
            // Resets the feature items of the bills chosen in the dialog to the feature items
            // stored for the same bill in the bill library.
            CatalogEntity curCatalog = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as CatalogEntity;//分部/分项
            if (curCatalog == null)
            {
                return;
            }
            FormBatchRestoreBillCharacter frm = new FormBatchRestoreBillCharacter(curCatalog);
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                CommonChangeValueOperation ko = new CommonChangeValueOperation();
                List<ICommand> lstCommand = new List<ICommand>();
                List<BillEntity> lstBill = frm.BillList;//被修改的清单列表
                string sBillCode;
                ResBillEntity resBill;
                DataList<BillCharacterItemEntity> lstBillCharacterItem;
                BillCharacterItemEntity billCharacterItem;
                // Each bill produces at most one change command, and all of them are submitted
                // together in a single BatchOperationCommand.
                foreach (BillEntity bill in lstBill)//获取当前修改清单在数据库中对应的清单
                {
                    // The library lookup uses only the first 7 characters of the bill code. A
                    // 12-character code is cut to 7 characters, and a 5-character code is used
                    // unchanged.
                    sBillCode = bill.Code.Length > 7 ? bill.Code.Remove(7) : bill.Code;
                    resBill = m_ucResourceSelect.GetBillFromBillLib(sBillCode) as ResBillEntity;
                    // A bill with no library match is skipped without a message, and its feature
                    // items are left as they are.
                    if (resBill != null)
                    {
                        // A fresh list of new BillCharacterItemEntity objects is built for each
                        // bill, copying only the name and value of each library item. No bill ends
                        // up holding the library's own item objects.
                        lstBillCharacterItem = new DataList<BillCharacterItemEntity>();
                        foreach (ResBillCharacterItemEntity item in resBill.BillCharacterItemList)
                        {
                            billCharacterItem = new BillCharacterItemEntity();
                            billCharacterItem.CharacterName = item.CharacterName;
                            billCharacterItem.CharacterValue = item.CharacterValue;
                            lstBillCharacterItem.Add(billCharacterItem);
                        }
                        // The change is recorded as a ChangeValueCommand on the
                        // "CharacterItemList" property. It carries both the old list and the new
                        // one.
                        lstCommand.Add(new ChangeValueCommand(ko, bill, "CharacterItemList", bill.CharacterItemList,
                            lstBillCharacterItem));
                    }
                }
                // The success message is shown even when no bill matched and the batch is empty.
                m_commandManager.AddCommand(new BatchOperationCommand(lstCommand, true));
                PopMessage.PopupMessage("批量还原清单项目特征成功！");
            }
        }
        
        /// <summary>
        /// 工程量编辑界面,右键菜单拆分定额项
        /// </summary>
        private void CMenuItemDivideUnit_Click(object sender, EventArgs e)
        {
            // Splitting is done by m_commonEdit.DivideUnit on the focused quantity. Non-quantity
            // rows are ignored.
            QuantityBaseEntity quantity = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            if (quantity == null)
            {
                return;
            }
            m_commonEdit.DivideUnit(quantity);
        }

        /// <summary>
        /// 工程量编辑界面,右键菜单显示/隐藏资源树
        /// </summary>
        private void CMenuItemDisplayResPanel_Click(object sender, EventArgs e)
        {
            // Showing or hiding the resource panel goes through OnKeyDown, so the menu item and
            // the interface's key handler share one path.
            OnKeyDown();
        }

        private void menuItemInsert_Click(object sender, EventArgs e)
        {
            // This works on the catalog grid, not the quantity grid. The new catalog is added as a
            // child of the focused catalog's parent, so a root catalog, which has no parent, gets
            // no sibling.
            if (m_c1FlexGridCatalog.FocusedNode == null) return;
            CatalogEntity catalog = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as CatalogEntity;
            if (catalog.Parent == null) return;
            CatalogEntity newCatalog = QuantityFactory.GetInstance(DefineEnum.QuantityType.CATALOG, m_project) as CatalogEntity;
            // The new catalog starts with an empty name and can be edited and given children. Its
            // fee table, type, speciality and calculation flags are copied from the focused
            // catalog.
            newCatalog.Name = "";
            newCatalog.AllowAddChild = true;
            newCatalog.AllowEdit = true;
            newCatalog.FeeTableID = catalog.FeeTableID;
            newCatalog.TypeName = catalog.TypeName;
            newCatalog.IsInstallCalculateFee = catalog.IsInstallCalculateFee;
            newCatalog.IsDifferenceCalculateFee = catalog.IsDifferenceCalculateFee;
            newCatalog.IsInstallCalculateRatio = catalog.IsInstallCalculateRatio;
            newCatalog.IsEquipmentCalculateRatio = catalog.IsEquipmentCalculateRatio;
            newCatalog.IsDifferenceCalculateRatio = catalog.IsDifferenceCalculateRatio;
            newCatalog.IsEquipmentCalculateFee = catalog.IsEquipmentCalculateFee;
            newCatalog.TypeID = catalog.TypeID;
            newCatalog.SpecialityType = catalog.SpecialityType;
            QuantityTreeOperation<QuantityBaseEntity> ko = new QuantityTreeOperation<QuantityBaseEntity>();
            m_commandManager.AddCommand(new AddChildCommand<QuantityBaseEntity>(ko,
                 catalog.Parent, newCatalog));
            // Once the tree has changed, the project's catalog name dictionary is rebuilt and both
            // grids are repopulated so they show the new node.
            m_project.CatalogNameDic = QuantityEditCommon.GetProjectCatalogDic(m_project);
            m_c1FlexGridCatalog.Populate(false, true);
            m_c1FlexGridQuantity.Populate(false, true);
        }

        private void menuItemInsertChild_Click(object sender, EventArgs e)
        {
            if (m_c1FlexGridCatalog.FocusedNode == null) return;
            CatalogEntity catalog = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as CatalogEntity;
            // A child catalog is refused when the focused catalog already has any child that is
            // not a catalog. Through this menu, a catalog that holds quantities never gets
            // sub-catalogs.
            if (catalog.GetChildrenEnumerator().Find(p => p.TypeID != DefineEnum.QuantityType.CATALOG) != null)
            {
                PopMessage.PopupMessage("该项目划分下存在工程量,不允许新增子级项目划分！", "提示");
                return;
            }
            CatalogEntity newCatalog = QuantityFactory.GetInstance(DefineEnum.QuantityType.CATALOG, m_project) as CatalogEntity;
            // The new catalog copies the same fields as in menuItemInsert, but it becomes a child
            // of the focused catalog itself.
            newCatalog.Name = "";
            newCatalog.AllowAddChild = true;
            newCatalog.AllowEdit = true;
            newCatalog.FeeTableID = catalog.FeeTableID;
            newCatalog.TypeName = catalog.TypeName;
            newCatalog.IsInstallCalculateFee = catalog.IsInstallCalculateFee;
            newCatalog.IsDifferenceCalculateFee = catalog.IsDifferenceCalculateFee;
            newCatalog.IsInstallCalculateRatio = catalog.IsInstallCalculateRatio;
            newCatalog.IsEquipmentCalculateRatio = catalog.IsEquipmentCalculateRatio;
            newCatalog.IsDifferenceCalculateRatio = catalog.IsDifferenceCalculateRatio;
            newCatalog.IsEquipmentCalculateFee = catalog.IsEquipmentCalculateFee;
            newCatalog.TypeID = catalog.TypeID;
            newCatalog.SpecialityType = catalog.SpecialityType;
            QuantityTreeOperation<QuantityBaseEntity> ko = new QuantityTreeOperation<QuantityBaseEntity>();
            m_commandManager.AddCommand(new AddChildCommand<QuantityBaseEntity>(ko, catalog, newCatalog));
            m_project.CatalogNameDic = QuantityEditCommon.GetProjectCatalogDic(m_project);
            m_c1FlexGridCatalog.Populate(false, true);
            m_c1FlexGridQuantity.Populate(false, true);
        }

        private void menuItemDelete_Click(object sender, EventArgs e)
        {
            if (m_c1FlexGridCatalog.FocusedNode == null) return;
            CatalogEntity catalog = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as CatalogEntity;
            // Only catalogs with no quantity children can be deleted. Sub-catalogs do not block
            // the delete and are removed along with their parent.
            if (catalog.GetChildrenEnumerator().Find(p => p.TypeID != DefineEnum.QuantityType.CATALOG) != null)
            {
                PopMessage.PopupMessage("该项目划分下存在工程量,不允许删除！", "提示");
                return;
            }
            // The grid row is saved before the removal and restored after the repopulate.
            // m_c1FlexGridCatalog_MouseClick is then called with null arguments to redo what a
            // click on that row does.
            int iRowIndex = m_c1FlexGridCatalog.Row;
            QuantityTreeOperation<QuantityBaseEntity> ko = new QuantityTreeOperation<QuantityBaseEntity>();
            // RemoveCommand is given the catalog's current index among its parent's children,
            // taken before the removal.
            m_commandManager.AddCommand(new RemoveCommand<QuantityBaseEntity>(ko,
                catalog.Parent, catalog, catalog.Parent.Children.IndexOf(catalog)));
            m_project.CatalogNameDic = QuantityEditCommon.GetProjectCatalogDic(m_project);
            m_c1FlexGridCatalog.Populate(false, true);
            m_c1FlexGridCatalog.Row = iRowIndex;
            m_c1FlexGridCatalog_MouseClick(null, null);
        }

        /// <summary>
        /// Implements the resource-panel toggle by simulating a click on the hide picture box. It
        /// does nothing when m_pictureBoxHide is null.
        /// </summary>
        public void OnKeyDown()
        {
            if (m_pictureBoxHide != null)
            {
                PictureBoxHide_Click(m_pictureBoxHide, null);
            }
        }
        /// <summary>
        /// 设置工具栏按钮的可用性
        /// </summary>
        private void SetToolButtonEnable()
        {
            // Most states need both their own check and m_UIEnable. Undo and redo depend only on
            // the command manager's undo and redo counts.
            c1ButtonUndo.Enabled = m_commandManager.UndoCount > 0 && m_UIEnable;
            c1ButtonRedo.Enabled = m_commandManager.RedoCount > 0 && m_UIEnable;
            cbtMoveUp.Enabled = GetMoveUpEnable() && m_UIEnable;
            cbtMoveDown.Enabled = GetMoveDownEnable() && m_UIEnable;
            cbtDelete.Enabled = GetDeleteEnable() && m_UIEnable;
            cbtCut.Enabled = GetCutEnable() && m_UIEnable;
            cbtCopy.Enabled = GetCopyEnable(); //复制相当于只读模式
            cbtPaste.Enabled = GetPasteEnable() && m_UIEnable;
            cbtRecover.Enabled = GetRationRestoreEnable() && m_UIEnable;
            cbtLocation.Enabled = GetLocationEnable();//定位相当于只读模式
            cbtEarthWork.Enabled = GetEarthWorkEnable() && m_UIEnable;
            // The context-menu items copy the toolbar buttons, so these lines must stay after the
            // toolbar buttons are set.
            CMenuItemDel.Enabled = cbtDelete.Enabled;
            CMenuItemMoveDown.Enabled = cbtMoveDown.Enabled;
            CMenuItemMoveUp.Enabled = cbtMoveUp.Enabled;
            MenuItemAddBill.Enabled = GetAddBillEnable() && m_UIEnable;
            MenuItemAddRation.Enabled = GetAddRationEnable() && m_UIEnable;
            MenuItemAddMaterial.Enabled = GetAddMaterialEnable() && m_UIEnable;
            MenuItemAddEquipment.Enabled = GetAddEquipmentEnable() && m_UIEnable;
            MenuItemAddIndependent.Enabled = GetAddSingleFeeEnable() && m_UIEnable;
            MenuItemAddIndependentBill.Enabled = GetAddSingleFeeBillEnable() && m_UIEnable;
            CMenuItemCut.Enabled = cbtCut.Enabled;
            CMenuItemCopy.Enabled = cbtCopy.Enabled;
            CMenuItemPaste.Enabled = cbtPaste.Enabled;
            CMenuItemRestore.Enabled = cbtRecover.Enabled;
            CMenuItemAddParentAmount.Enabled = GetIsAddParentEnable() && m_UIEnable;
            CMenuItemDivideUnit.Enabled = GetDivideUnitEnable() && m_UIEnable;
            CMenuItemMoveInRation.Enabled = GetMoveInRationEnable() && m_UIEnable;
            ToolStripMenuItemSetQuantityPrecision.Enabled = m_UIEnable;
            menuItemInsert.Enabled = GetCatalogInsertEnable() && m_UIEnable;
            menuItemInsertChild.Enabled = GetCatalogInsertChildEnable() && m_UIEnable;
            menuItemDelete.Enabled = GetCatalogDeleteEnable() && m_UIEnable;

            toolStripMenuItem_graphics.Enabled = GetGraphicsEnable() && m_UIEnable;
            toolStripMenuItem_formula.Enabled = GetFormulaEnable() && m_UIEnable;
            // The metal conversion item has no check of its own and always follows the graphics
            // calculator item.
            toolStripMenuItem_metal.Enabled = toolStripMenuItem_graphics.Enabled;
            // The earthwork button is hidden only in the STANDARD area version when IsHideEarth is
            // set. In every other case it is visible.
            cbtEarthWork.Visible = GlobalVariables.SoftWareAreaType != DefineEnum.SoftAreaVersion.STANDARD

 || !SystemPathConfig.IsHideEarth;

            // The three batch catalog items share a single state: they are enabled only when the
            // focused quantity row is a catalog and m_UIEnable is set.
            CMenuItemAdjustLsmRate.Enabled = CMenuItemAdjust.Enabled = CMenuItemRestoreCharacterItem.Enabled = (((m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity).TypeID == DefineEnum.QuantityType.CATALOG) && m_UIEnable;
            // The previous and next flag buttons are enabled when m_commonEdit finds a flagged
            // item before or after the current selection. m_UIEnable is not checked for them.
            c1ButtonPrevFlag.Enabled = m_commonEdit.FindPrevFlag(m_c1FlexGridQuantity.GetSelectItem()) != null;
            c1ButtonNextFlag.Enabled = m_commonEdit.FindNextFlag(m_c1FlexGridQuantity.GetSelectItem()) != null;
            // Flagging needs a focused row holding a quantity that is not IsAuto.
            c1ButtonFlag.Enabled = m_c1FlexGridQuantity.FocusedNode != null && (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData is QuantityBaseEntity && !((m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity).IsAuto;
            // Removing flags is enabled when m_commonEdit.GetFlagQuantity(null, false) returns a
            // non-empty list.
            c1ButtonDeleteFlag.Enabled = m_commonEdit.GetFlagQuantity(null, false).Count > 0;
        }
        /// <summary>
        /// 获取向上移动菜单的可用性
        /// </summary>
        /// <returns></returns>
        private bool GetMoveUpEnable()
        {
            // The checks run in order, and the first one that fails decides the result. A catalog
            // always ends as false, so the earlier checks matter only for other types.
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;
            QuantityBaseEntity quantity = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            if (quantity.TypeID != DefineEnum.QuantityType.CATALOG && !quantity.Editable)
            {
                return false;
            }
            if (quantity.TypeID != DefineEnum.QuantityType.CATALOG && (quantity.IsSettlementLock))
            {
                return false;
            }
            // The index is -1 for a row with no parent, so the sibling check is skipped. For a
            // third child the index is 2, and the sibling at index 1 is checked for its lock.
            int index = quantity.Parent == null ? -1 : quantity.Parent.Children.IndexOf(quantity);
            // Any row after the first is blocked when the row directly above it is settlement-locked.
            if (index > 0)
            {
                if (quantity.Parent.Children[index - 1].IsSettlementLock)
                {
                    return false;
                }
            }
            if (quantity.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                return false;
            }
            // An editable, unlocked non-catalog row whose upper neighbour is unlocked gets its
            // result from the entity's own MoveUpEnable.
            return quantity.MoveUpEnable();
        }

        /// <summary>
        /// 获取向下移动菜单的可用性
        /// </summary>
        /// <returns></returns>
        private bool GetMoveDownEnable()
        {
            // Unlike GetMoveUpEnable, no neighbouring sibling's lock is checked. For an editable,
            // unlocked non-catalog row, the entity's MoveDownEnable decides.
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;
            QuantityBaseEntity quantity = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            if (quantity.TypeID != DefineEnum.QuantityType.CATALOG && !quantity.Editable)
            {
                return false;
            }
            if (quantity.TypeID != DefineEnum.QuantityType.CATALOG && (quantity.IsSettlementLock))
            {
                return false;
            }
            if (quantity.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                return false;
            }
            return quantity.MoveDownEnable();
        }

        /// <summary>
        /// 获取删除菜单的可用性
        /// </summary>
        /// <returns></returns>
        private bool GetDeleteEnable()
        {
            // Deleting is refused for a locked row or a catalog row. The whole visible selection
            // is then checked, not just the focused row.
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;
            QuantityBaseEntity quantity = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            if (quantity.IsSettlementLock)
                return false;
            if (quantity.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                return false;
            }
            // Every selected row must be on the same tree level as the focused row. For example,
            // with the focused row at level 2, selecting a row at level 1 as well disables Delete.
            int i = m_c1FlexGridQuantity.FocusedNode.Node.Level;
            foreach (Row row in m_c1FlexGridQuantity.VisableSelected)
            {
                if (i != row.Node.Level)
                {
                    return false;
                }

                // Selected rows with no UserData are skipped in the editable check. Any selected
                // quantity that is not Editable disables Delete.
                if (row.UserData != null && !(row.UserData as QuantityBaseEntity).Editable)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 获取定位按钮的可用性
        /// </summary>
        /// <returns></returns>
        private bool GetLocationEnable()
        {
            // Location is enabled for any focused non-catalog row, whether or not it is editable
            // or locked.
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;
            QuantityBaseEntity quantity = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            if (quantity.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 获取添加分部分项菜单的可用性
        /// </summary>
        /// <returns></returns>
        private bool GetAddBillEnable()
        {
            // Adding a bill needs the focused row to be editable (catalogs are exempt from this)
            // and not settlement-locked.
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return false;
            QuantityBaseEntity quantity = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            if (quantity.TypeID != DefineEnum.QuantityType.CATALOG && !quantity.Editable)
            {
                return false;
            }
            if (quantity.IsSettlementLock)
                return false;
            // The && binds tighter than ||, so the third case reads as: a single fee whose parent
            // is not a bill. The menu is enabled on a bill, on a last-level catalog, or on such a
            // single fee. A single fee under a bill gives false.
            if (quantity.TypeID == DefineEnum.QuantityType.BILL ||
                    quantity.IsLastCatalog() ||
                    quantity.TypeID == DefineEnum.QuantityType.SINGLEFEE && quantity.Parent.TypeID != DefineEnum.QuantityType.BILL)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
