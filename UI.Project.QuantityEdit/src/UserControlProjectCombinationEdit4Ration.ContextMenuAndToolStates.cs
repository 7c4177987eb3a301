/*
 * Context-menu and toolbar handlers for the combination grid of quantity entities. The add
 * handlers (material, equipment, single fee) read the focused row and build a new entity from the
 * project's settings. They set its combination link and pass an add command to m_commandManager.
 * Paste does the same with clones of the entities stored under STORE_RATION_QUANTITY, bundling
 * their adds into one batch command. SetToolButtonEnable recomputes every toolbar button and menu
 * item from the focused row, the selection, the command history and m_UIEnable, using the
 * Get*Enable predicates. The column and precision dialogs write into the project and then refresh
 * the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Base.BaseData;
using Model.ProjectModel;
using Base.BaseSetting;
using Model.FeeTableModel;
using Business.CalculateFeeTable;
using UI.Project.CommonForm;
using Model.CommonModel;
using Business.Command;
using Model.ResourceModel;
using Base.BaseInterface;
using Business.CalculateQuantity;
using UI.ResourceManager;
using Model;
using QuantityType = Base.BaseData.DefineEnum.QuantityType;

namespace UI.Project.QuantityEdit
{
    public partial class UserControlProjectCombinationEdit4Ration : BaseUserControl, IKeyDownResourcePanel
    {
        /// <summary>
        /// Adds a material relative to the focused row. Under a material or mixture-ratio row whose
        /// parent is not a catalog, it is placed with AddCommand and no catalog is asked for. In
        /// every other case the user picks a catalog, and the material is added as that catalog's
        /// child.
        /// </summary>
        private void MenuItemAddMaterial_Click(object sender, EventArgs e)
        {
            // A focused row whose UserData is null or not a quantity entity ends the handler at
            // once, before anything is created.
            QuantityBaseEntity quantity = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (quantity == null) return;
            QuantityBaseEntity quantityChild = QuantityFactory.GetInstance(QuantityType.MATERIAL, m_project);
            // Both flags are copied from the project properties before the command runs, so the
            // new row enters the tree already carrying them.
            quantityChild.HasParentAmount = m_project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
            quantityChild.IsDivideUnit = m_project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;
            if ((quantity.TypeID == QuantityType.MATERIAL || quantity.TypeID == QuantityType.MIXTURERATIO) &&
                quantity.Parent.TypeID != QuantityType.CATALOG)
            {
                QuantityTreeOperation<QuantityBaseEntity> treeOperation = new QuantityTreeOperation<QuantityBaseEntity>();
                AddCommand<QuantityBaseEntity> command = new AddCommand<QuantityBaseEntity>(treeOperation, quantity, quantityChild);
                // RefreshData is set only in this branch; the catalog branch below leaves it
                // unset.
                command.RefreshData = quantityChild;
                m_commandManager.AddCommand(command);
            }
            else
            {
                QuantityBaseEntity custom = null;
                //如果父节点为复合单价,则会自动在指定目录下创建一个
                FormCatalogSelect frm = new FormCatalogSelect("", m_project);
                // Cancelling the catalog dialog returns, so nothing reaches the tree or the
                // command manager.
                if (frm.ShowDialog() == DialogResult.OK)
                {

                    // The chosen catalog name is mapped to its catalog entity, which becomes the
                    // tree parent of the new row through AddChildCommand.
                    custom = m_catalogNameDic[frm.CatalogName];
                }
                else
                {
                    return;
                }
                // A combination row becomes the parent. Any other row but a catalog passes on its
                // own combination. On a catalog row, or when that combination is null, the item is
                // linked only to the catalog.
                if (quantity.TypeID == QuantityType.COMBINATION)
                {
                    quantityChild.CombinationParent = quantity;
                    // The combination's Children list gets the new row directly, outside the
                    // command, while its tree parent is the catalog. The combination link and the
                    // tree position are kept separately.
                    quantity.Children.Add(quantityChild);
                }
                else if (quantity.TypeID != QuantityType.CATALOG)
                {
                    quantityChild.CombinationParent = quantity.CombinationParent;
                    if (quantity.CombinationParent != null)
                    {
                        quantity.CombinationParent.Children.Add(quantityChild);
                    }
                }
                QuantityTreeOperation<QuantityBaseEntity> treeOperation = new QuantityTreeOperation<QuantityBaseEntity>();
                // AddChildCommand hangs the row under the chosen catalog, so its tree parent is
                // the catalog even when CombinationParent points at a combination.
                AddChildCommand<QuantityBaseEntity> command = new AddChildCommand<QuantityBaseEntity>(treeOperation, custom, quantityChild);
                m_commandManager.AddCommand(command);
            }
            // Steps after the command: set the catalog name on the new entity, move the grid focus
            // to its row, then mark the project as edited.
            QuantityEditCommon.SetQuantityCatalogName(quantityChild);
            //找到指定行
            m_c1FlexGridCombination.FindRowByUserData(quantityChild);
            m_project.IsEdit = true;
        }
        /// <summary>
        /// 添加设备
        /// </summary>
        private void MenuItemAddEquipment_Click(object sender, EventArgs e)
        {
            // Unlike the material handler, this one shows the catalog dialog for every row type
            // and creates the entity only after OK.
            QuantityBaseEntity quantity = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (quantity == null) return;
            QuantityBaseEntity custom = null;
            //如果父节点为复合单价,则会自动在指定目录下创建一个
            FormCatalogSelect frm = new FormCatalogSelect("", m_project);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                custom = m_catalogNameDic[frm.CatalogName];
            }
            else
            {
                return;
            }
            // The equipment entity takes the project's add-parent-amount and divide-unit flags,
            // and also the project's equipment transport mix rate.
            QuantityBaseEntity quantityChild = QuantityFactory.GetInstance(QuantityType.EQUIPMENT, m_project);
            quantityChild.HasParentAmount = m_project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
            quantityChild.IsDivideUnit = m_project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;
            (quantityChild as EquipmentEntity).EquipmentTransportMixRate = m_project.BaseInfo.EquipmentTransportMixRate;
            // The combination link follows the same rule as for materials. A combination row
            // becomes the parent, another non-catalog row passes on its own combination, and a
            // catalog row leaves the link unset.
            if (quantity.TypeID == QuantityType.COMBINATION)
            {
                quantityChild.CombinationParent = quantity;
                quantity.Children.Add(quantityChild);
            }
            else if (quantity.TypeID != QuantityType.CATALOG)
            {
                quantityChild.CombinationParent = quantity.CombinationParent;
                if (quantity.CombinationParent != null)
                {
                    quantity.CombinationParent.Children.Add(quantityChild);
                }
            }
            QuantityTreeOperation<QuantityBaseEntity> treeOperation = new QuantityTreeOperation<QuantityBaseEntity>();
            // Tree placement is always under the chosen catalog, whatever the focused row was.
            AddChildCommand<QuantityBaseEntity> command = new AddChildCommand<QuantityBaseEntity>(treeOperation, custom, quantityChild);
            m_commandManager.AddCommand(command);
            QuantityEditCommon.SetQuantityCatalogName(quantityChild);
            //找到指定行
            m_c1FlexGridCombination.FindRowByUserData(quantityChild);
            m_project.IsEdit = true;
        }
        /// <summary>
        /// 添加单项费用
        /// </summary>
        private void MenuItemAddIndependent_Click(object sender, EventArgs e)
        {
            // Adds a single-fee item; the catalog dialog comes first because the fee code depends
            // on the chosen catalog.
            QuantityBaseEntity quantity = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (quantity == null) return;
            QuantityBaseEntity custom = null;
            //如果父节点为复合单价,则会自动在指定目录下创建一个
            FormCatalogSelect frm = new FormCatalogSelect("", m_project);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                custom = m_catalogNameDic[frm.CatalogName];
            }
            else
            {
                return;
            }
            QuantityBaseEntity quantityChild = QuantityFactory.GetInstance(QuantityType.SINGLEFEE, m_project);
            quantityChild.HasParentAmount = m_project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
            quantityChild.IsDivideUnit = m_project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;
            // The fee code is derived from the chosen catalog's SpecialityType. That is why this
            // step has to follow the dialog, where custom is set.
            m_commonEdit.SetSingleFeeCode(quantityChild as SingleFeeEntity, custom.SpecialityType);
            // As for materials and equipment, a single fee added on a catalog row belongs to no
            // combination and is linked only to the chosen catalog.
            if (quantity.TypeID == QuantityType.COMBINATION)
            {
                quantityChild.CombinationParent = quantity;
                quantity.Children.Add(quantityChild);
            }
            else if (quantity.TypeID != QuantityType.CATALOG)
            {
                quantityChild.CombinationParent = quantity.CombinationParent;
                if (quantity.CombinationParent != null)
                {
                    quantity.CombinationParent.Children.Add(quantityChild);
                }
            }
            QuantityTreeOperation<QuantityBaseEntity> treeOperation = new QuantityTreeOperation<QuantityBaseEntity>();
            AddChildCommand<QuantityBaseEntity> command = new AddChildCommand<QuantityBaseEntity>(treeOperation, custom, quantityChild);
            m_commandManager.AddCommand(command);
            QuantityEditCommon.SetQuantityCatalogName(quantityChild);
            //找到指定行
            m_c1FlexGridCombination.FindRowByUserData(quantityChild);
            m_project.IsEdit = true;
        }

        /// <summary>
        /// Stores the selection under the same STORE_RATION_QUANTITY key that paste reads from.
        /// </summary>
        private void CMenuItemCut_Click(object sender, EventArgs e)
        {
            m_commonEdit.CutQuantity(DataStorageManage.STORE_RATION_QUANTITY);
        }

        private void CMenuItemCopy_Click(object sender, EventArgs e)
        {
            m_commonEdit.CopyQuantity(DataStorageManage.STORE_RATION_QUANTITY);
            // After a copy the tool and menu states are recomputed, so the enabled items reflect
            // the new stored content.
            SetToolButtonEnable();
        }

        /// <summary>
        /// Pastes stored entities. Each is cloned and prepared, then placed according to the type
        /// of the first clone and the type of the focused row. All adds go into one
        /// BatchOperationCommand.
        /// </summary>
        private void CMenuItemPaste_Click(object sender, EventArgs e)
        {
            //把暂存区的数据压入工程量树
            DataStorageItem item = DataStorageManage.GetDataStorage(DataStorageManage.STORE_RATION_QUANTITY);
            QuantityBaseEntity quantity = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            //判断类型
            bool isColumns = false;
            // The stored entities are read back as a list; only the clones built from them are
            // placed in the tree.
            List<QuantityBaseEntity> dataList = QuantityEditCommon.GetQuantityFromStorage(item);//List<QuantityBaseEntity>
            List<QuantityBaseEntity> tempDataList = new List<QuantityBaseEntity>();//用于拷贝工程量对象
            //克隆项目数据用于添加进工程量树
            foreach (QuantityBaseEntity cloneData in dataList)
            {
                QuantityBaseEntity data = cloneData;
                // Each clone gets ClearMark and SetChildrenProject with this project before it is
                // added to tempDataList.
                QuantityBaseEntity newData = data.Clone() as QuantityBaseEntity;
                m_commonEdit.ClearMark(newData);
                m_commonEdit.SetChildrenProject(newData, m_project);
                tempDataList.Add(newData);
            }
            //设置费用码
            m_commonEdit.SetSingleFeeCodeInList(tempDataList);
            //设备费用组成变更
            m_commonEdit.RefreshEquipmentMixRate(tempDataList);

            // Only the type of the first clone selects the branch; the rest of the list follows
            // that branch whatever their own types.
            QuantityBaseEntity item0Data = tempDataList[0];
            List<ICommand> command = new List<ICommand>();
            BatchOperationCommand batchCommand = null;
            QuantityTreeOperation<QuantityBaseEntity> treeOperation = new QuantityTreeOperation<QuantityBaseEntity>();//树操作
            if (item0Data.TypeID == QuantityType.COMBINATION)
            {
                // A combination pasted onto the catalog with this exact Name becomes a child of
                // that catalog. Each of its children is then added separately, under the catalog
                // that GetCatalogName names for it.
                if (quantity.TypeID == QuantityType.CATALOG && quantity.Name == "标准设计")//广州定额专用)
                {
                    AddChildCommand<QuantityBaseEntity> addChildCommand = null;
                    foreach (QuantityBaseEntity itemData in tempDataList)
                    {
                        QuantityBaseEntity data = itemData;
                        addChildCommand = new AddChildCommand<QuantityBaseEntity>(treeOperation, quantity, data);
                        command.Add(addChildCommand);
                        foreach (QuantityBaseEntity subitemData in data.Children)
                        {
                            QuantityBaseEntity subdata = subitemData;
                            addChildCommand = new AddChildCommand<QuantityBaseEntity>(treeOperation, m_catalogNameDic[subdata.GetCatalogName()], subdata);
                            command.Add(addChildCommand);
                        }
                    }
                    // All adds of this paste are wrapped in one BatchOperationCommand and handed
                    // to the manager as a single command.
                    batchCommand = new BatchOperationCommand(command, true);
                    m_commandManager.AddCommand(batchCommand);
                }
                else if (quantity.TypeID == QuantityType.COMBINATION)
                {
                    AddChildCommand<QuantityBaseEntity> addChildCommand = null;
                    foreach (QuantityBaseEntity itemData in tempDataList)
                    {
                        QuantityBaseEntity data = itemData;
                        AddCommand<QuantityBaseEntity> addCommand = new AddCommand<QuantityBaseEntity>(treeOperation, quantity, data);
                        command.Add(addCommand);
                        foreach (QuantityBaseEntity subitemData in data.Children)
                        {
                            QuantityBaseEntity subdata = subitemData;
                            addChildCommand = new AddChildCommand<QuantityBaseEntity>(treeOperation, m_catalogNameDic[subdata.GetCatalogName()], subdata);
                            command.Add(addChildCommand);
                        }
                    }
                    batchCommand = new BatchOperationCommand(command, true);
                    m_commandManager.AddCommand(batchCommand);
                }
                else
                {//广州定额专用
                    // Any other target for combinations shows a message and returns; the clones
                    // are dropped and no command is issued.
                    PopMessage.PopupMessage("不能粘贴在此处！");
                    return;//"只能粘贴在定额节点下"
                }
            }
            else
            {
                // Non-combination clones pasted onto a combination row need a catalog each.
                if (quantity.TypeID == QuantityType.COMBINATION)
                {
                    foreach (QuantityBaseEntity itemData in tempDataList)
                    {
                        QuantityBaseEntity data = itemData;
                        // The check runs per clone; each dialog gets every clone whose CatalogName
                        // is blank at that moment. Cancelling aborts the whole paste before any
                        // command is built.
                        if (data.CatalogName.IsBlank())
                        {
                            FormCombinationSelectCatalog frm = new FormCombinationSelectCatalog(m_project, null, tempDataList.FindAll(p => p.CatalogName.IsBlank()), 1, false);
                            if (frm.ShowDialog() != DialogResult.OK) return;
                        }
                    }
                    foreach (QuantityBaseEntity itemData in tempDataList)
                    {
                        QuantityBaseEntity data = itemData;
                        // The tree parent is the catalog looked up by the clone's CatalogName, and
                        // CombinationParent is the focused combination. Unlike the add handlers,
                        // this branch does not add the clone to the combination's Children list.
                        data.Parent = m_catalogNameDic[data.CatalogName];
                        data.CombinationParent = quantity;

                        AddChildCommand<QuantityBaseEntity> addChildCommand = new AddChildCommand<QuantityBaseEntity>(treeOperation, data.Parent, data);
                        command.Add(addChildCommand);
                    }

                    batchCommand = new BatchOperationCommand(command, true);
                    m_commandManager.AddCommand(batchCommand);
                }
                else if (quantity.TypeID == QuantityType.CATALOG && quantity.Name == "其他")//广州定额专用
                {
                    foreach (QuantityBaseEntity itemData in tempDataList)
                    {
                        QuantityBaseEntity data = itemData;
                        if (data.CatalogName.IsBlank())
                        {
                            FormCombinationSelectCatalog frm = new FormCombinationSelectCatalog(m_project, null, tempDataList.FindAll(p => p.CatalogName.IsBlank()), 1, false);
                            if (frm.ShowDialog() != DialogResult.OK) return;
                        }
                    }
                    foreach (QuantityBaseEntity itemData in tempDataList)
                    {
                        QuantityBaseEntity data = itemData;
                        data.Parent = m_catalogNameDic[data.CatalogName];
                        AddChildCommand<QuantityBaseEntity> addChildCommand = new AddChildCommand<QuantityBaseEntity>(treeOperation, data.Parent, data);
                        command.Add(addChildCommand);
                    }

                    batchCommand = new BatchOperationCommand(command, true);
                    m_commandManager.AddCommand(batchCommand);
                }
                else if (quantity.TypeID != QuantityType.CATALOG)
                {
                    // isColumns is true when the focused row sits under a ration or mixture ratio.
                    // Example: focused material under a ration gives true, so the clones keep
                    // their CombinationParent and no catalog name is set. Focused material under a
                    // combination gives false, so the clones take the focused row's
                    // CombinationParent.
                    isColumns = quantity.Parent.TypeID == QuantityType.RATION || quantity.Parent.TypeID == QuantityType.MIXTURERATIO;

                    foreach (QuantityBaseEntity itemData in tempDataList)
                    {
                        QuantityBaseEntity data = itemData;
                        if (!isColumns)
                            data.CombinationParent = quantity.CombinationParent;

                        // Clones are placed with AddCommand relative to the focused row, not under
                        // a catalog.
                        AddCommand<QuantityBaseEntity> addCommand = new AddCommand<QuantityBaseEntity>(treeOperation, quantity, data);
                        command.Add(addCommand);
                    }
                    batchCommand = new BatchOperationCommand(command, true);
                    m_commandManager.AddCommand(batchCommand);
                }
                else
                {
                    // The remaining case, any other catalog row, shows a message and returns
                    // without adding anything.
                    PopMessage.PopupMessage("不能粘贴在此处！");
                    return;//"只能粘贴在定额节点下"
                }
            }
            // isColumns stays false in every branch except the one above, so the catalog name is
            // set in all other successful pastes.
            if (!isColumns) //独立费用不能设置目录
                QuantityEditCommon.SetQuantityCatalogName(tempDataList);
            //找到指定行
            m_c1FlexGridCombination.FindRowByUserData(item0Data);
        }


        private void CMenuItemRestore_Click(object sender, EventArgs e)
        {
            // The focused row is read as a RationEntity and replaced by the entry looked up under
            // its own ration code.
            QuantityBaseEntity rd = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            m_commonEdit.ReplaceQuantityByCode(rd, (rd as RationEntity).RationCode);
        }

        private void CMenuItemMoveUp_Click(object sender, EventArgs e)
        {
            // The move and delete menu items reuse the toolbar handlers, so both paths behave
            // alike. SetToolButtonEnable copies the toolbar buttons' enabled state onto these
            // items.
            cbtMoveUp_Click(sender, e);
        }
        private void CMenuItemMoveDown_Click(object sender, EventArgs e)
        {
            cbtMoveDown_Click(sender, e);
        }
        private void CMenuItemDel_Click(object sender, EventArgs e)
        {
            cbtDelete_Click(sender, e);
        }

        private void CMenuItemAddParentAmount_Click(object sender, EventArgs e)
        {
            QuantityBaseEntity quantity = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (quantity == null) return;
            // After the parent amount is applied, the grid is repopulated and the same entity's
            // row is found again, so focus stays on it.
            m_commonEdit.AddParentAmount(quantity);
            m_c1FlexGridCombination.Populate(false, false);
            //找到指定行
            m_c1FlexGridCombination.FindRowByUserData(quantity);
        }

        private void CMenuItemDivideUnit_Click(object sender, EventArgs e)
        {
            QuantityBaseEntity quantity = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (quantity == null) return;
            // Unlike the parent-amount handler, this one does not repopulate the grid afterwards.
            m_commonEdit.DivideUnit(quantity);
        }

        private void CMenuItemDisplayResPanel_Click(object sender, EventArgs e)
        {
            // The menu item takes the same path as the IKeyDownResourcePanel key handler.
            OnKeyDown();
        }

        private void CMenuItemSetColumn_Click(object sender, EventArgs e)
        {

            // On first use the project's column format list is empty, so it is seeded from the
            // grid's current columns before the dialog opens.
            if (m_project.CombinationColumnFoumatList.Count == 0)
            {//没打开过直接打开列设置
                foreach (DefineColumn column in m_c1FlexGridCombination.ColumnList)
                {
                    m_project.CombinationColumnFoumatList.Add(column);
                }
            }
            // The dialog works on Clone() of the list, and the project list is replaced only on
            // OK. A cancelled dialog leaves the stored format as it was.
            FormSetColumn frmSetColumn = new FormSetColumn(m_project.CombinationColumnFoumatList.Clone(), m_c1FlexGridCombination.Cols.Frozen, InitialRightColumn());
            if (frmSetColumn.ShowDialog() == DialogResult.OK)
            {
                m_project.CombinationColumnFoumatList = frmSetColumn.ColumnList;
                //刷新表头
                RefreshColumnList(frmSetColumn.FrozenIndex);
            }
        }


        private void CMenuItemSetQuantityPrecision_Click(object sender, EventArgs e)
        {
            FormQuantityPrecisionSet frmSetPrecision = new FormQuantityPrecisionSet(m_project);
            // The grid is repopulated only when the precision dialog returns Yes; any other result
            // leaves the grid unchanged.
            if (frmSetPrecision.ShowDialog() == DialogResult.Yes)
            {
                m_c1FlexGridCombination.Populate(false, false);
            }
        }

        /// <summary>
        /// Applies the project's column formats and frozen index to the grid, then rebuilds the
        /// grid and refreshes the button states.
        /// </summary>
        private void RefreshColumnList(int iFrozenIndex)
        {
            m_commonEdit.SetColumnInfo(m_c1FlexGridCombination.ColumnList, m_project.CombinationColumnFoumatList);
            m_project.CombinationColumnFrozenIndex = iFrozenIndex;
            // The frozen index is stored in the project first, and the grid then reads it back
            // from there.
            m_c1FlexGridCombination.Cols.Frozen = m_project.CombinationColumnFrozenIndex;
            // The tree is drawn in the column found under the name "Name". If that column is
            // absent, the negative result is replaced with column index 4.
            m_c1FlexGridCombination.ShowTreeColIndex = m_commonEdit.GetNameColumnIndex(m_c1FlexGridCombination.ColumnList, "Name");//找到树所在列
            if (m_c1FlexGridCombination.ShowTreeColIndex < 0)
            {
                m_c1FlexGridCombination.ShowTreeColIndex = 4;
            }
            // After InitialControl rebuilds the grid, the selection is set to cell (2, 5) and the
            // tool states are recomputed.
            m_c1FlexGridCombination.InitialControl(false);
            //判断焦点调整到哪
            m_c1FlexGridCombination.Select(2, 5);
            SetToolButtonEnable();
        }

        public void OnKeyDown()
        {
            // Runs only if the hide picture box exists, by calling its click handler directly.
            if (m_pictureBoxHide != null)
            {
                PictureBoxHide_Click(m_pictureBoxHide, null);
            }
        }

        /// <summary>
        /// Almost every control is enabled only when its predicate holds and m_UIEnable is true.
        /// The copy item and the flag buttons ignore m_UIEnable.
        /// </summary>
        private void SetToolButtonEnable()
        {
            //C栏工具条
            c1ButtonUndo.Enabled = m_commandManager.UndoCount > 0 && m_UIEnable;
            c1ButtonRedo.Enabled = m_commandManager.RedoCount > 0 && m_UIEnable;
            cbtMoveUp.Enabled = GetMoveUpEnable() && m_UIEnable;
            cbtMoveDown.Enabled = GetMoveDownEnable() && m_UIEnable;
            cbtDelete.Enabled = GetDeleteEnable() && m_UIEnable;
            cbtCombinationSaveAs.Enabled = GetCombinationSaveAsEnable() && m_UIEnable;
            cbtLocation.Enabled = GetLocationEnable() && m_UIEnable;
            cbtEarthWork.Enabled = GetEarthWorkEnable() && m_UIEnable;
            //右键菜单
            CMenuItemDel.Enabled = cbtDelete.Enabled;
            CMenuItemMoveDown.Enabled = cbtMoveDown.Enabled;
            CMenuItemMoveUp.Enabled = cbtMoveUp.Enabled;
            MenuItemAddCombKey.Enabled = GetAddCombinationEnable() && m_UIEnable;
            MenuItemAddRation.Enabled = GetAddRationEnable() && m_UIEnable;
            MenuItemAddMaterial.Enabled = GetAddMaterialEnable() && m_UIEnable;
            MenuItemAddEquipment.Enabled = GetAddEquipmentEnable() && m_UIEnable;
            // Adding a single fee shares the add-ration item's state; likewise the metal item
            // below copies the graphics item.
            MenuItemAddIndependent.Enabled = MenuItemAddRation.Enabled;
            CMenuItemCut.Enabled = GetCutEnable() && m_UIEnable;
            CMenuItemCopy.Enabled = GetCopyEnable();
            CMenuItemPaste.Enabled = GetPasteEnable() && m_UIEnable;
            CMenuItemRestore.Enabled = GetRationRestoreEnable() && m_UIEnable;
            CMenuItemAddParentAmount.Enabled = GetIsAddParentAmountEnable() && m_UIEnable;
            CMenuItemDivideUnit.Enabled = GetDivideUnitEnable() && m_UIEnable;
            ToolStripMenuItemSetQuantityPrecision.Enabled = m_UIEnable;
            toolStripMenuItem_graphics.Enabled = GetGraphicsEnable() && m_UIEnable;
            toolStripMenuItem_formula.Enabled = GetFormulaEnable() && m_UIEnable;
            toolStripMenuItem_metal.Enabled = toolStripMenuItem_graphics.Enabled;
            //输入助手
            c1ButtonPrevFlag.Enabled = m_commonEdit.FindPrevFlag(m_c1FlexGridCombination) != null;
            c1ButtonNextFlag.Enabled = m_commonEdit.FindNextFlag(m_c1FlexGridCombination) != null;
            // Flagging needs a focused quantity entity that is not IsAuto.
            c1ButtonFlag.Enabled = m_c1FlexGridCombination.FocusedNode != null
                && (m_c1FlexGridCombination.FocusedNode.UserData is QuantityBaseEntity)
                && (!(m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity).IsAuto);
            c1ButtonDeleteFlag.Enabled = m_commonEdit.GetFlagQuantity(m_c1FlexGridCombination).Count > 0;
        }
        /// <summary>
        /// Graphics editing is refused with no focus, and for settlement-locked, catalog, auto or
        /// non-free-formula rows. It differs from GetFormulaEnable only in the FreeEditFormula
        /// check.
        /// </summary>
        private bool GetGraphicsEnable()
        {
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity quantity = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (quantity.IsSettlementLock) return false;
            if (quantity.TypeID == QuantityType.CATALOG)
            {
                return false;
            }
            if (!quantity.FreeEditFormula)
            {
                return false;
            }
            if (quantity.IsAuto)
            {
                return false;
            }
            return true;
        }
        private bool GetFormulaEnable()
        {
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity quantity = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (quantity.IsSettlementLock) return false;
            if (quantity.TypeID == QuantityType.CATALOG)
            {
                return false;
            }
            if (quantity.IsAuto)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 判断组合节点上移按钮是否可用
        /// </summary>
        /// <returns></returns>
        private bool GetMoveUpEnable()
        {
            // Only combination rows can move. A non-catalog row that is not Editable is refused
            // first; an editable combination defers to its own MoveUpEnable. Example: an editable
            // material returns false.
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity quantity = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (quantity != null && quantity.TypeID != QuantityType.CATALOG && !quantity.Editable)
            {
                return false;
            }
            if (quantity.TypeID == QuantityType.COMBINATION)//广州定额专用)
            {
                return quantity.MoveUpEnable();
            }
            return false;
        }

        /// <summary>
        /// 组合节点下移
        /// </summary>
        private bool GetMoveDownEnable()
        {
            // Same rule as GetMoveUpEnable, with the result taken from the entity's
            // MoveDownEnable.
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity quantity = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (quantity.TypeID != QuantityType.CATALOG && !quantity.Editable)
            {
                return false;
            }
            if (quantity.TypeID == QuantityType.COMBINATION)//广州定额专用)
            {
                return quantity.MoveDownEnable();
            }
            return false;
        }

        private bool GetDeleteEnable()
        {
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity quantity = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            // Catalog rows can never be deleted.
            if (quantity.TypeID == QuantityType.CATALOG)//广州定额专用)
            {
                return false;
            }
            // Every visible selected row must be on the same tree level as the focused row. Each
            // one that has UserData must be Editable. Example: focus on level 2 with a level-1 row
            // also selected gives false.
            int iLevel = m_c1FlexGridCombination.FocusedNode.Node.Level;
            //选中多行时同层级才能创建
            foreach (Row row in m_c1FlexGridCombination.VisableSelected)
            {
                if (iLevel != row.Node.Level)
                {
                    return false;
                }
                if (row.UserData != null && !(row.UserData as QuantityBaseEntity).Editable)
                {
                    return false;
                }
            }
            return true;
        }

        private bool GetCombinationSaveAsEnable()
        {
            if (m_c1FlexGridCombination.FocusedNode == null) return false;
            QuantityBaseEntity quantity = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;

            // The net effect is true only for a combination row that is Editable. A catalog passes
            // the first check but fails the second.
            if (quantity.TypeID != QuantityType.CATALOG && !quantity.Editable)
            {
                return false;
            }
            if (quantity.TypeID != QuantityType.COMBINATION)//广州定额专用)
            {
                return false;
            }
            return true;
        }

    }
}
