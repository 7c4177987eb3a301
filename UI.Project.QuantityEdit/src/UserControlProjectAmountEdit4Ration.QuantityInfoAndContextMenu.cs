/*
 * Checks whether a resource may be entered at the focused row of the quantity tree grid, moves the
 * grid to a given quantity, and picks the information panel shown beside the resource selector. It
 * also sets read-only or editable mode for the whole control and handles the context-menu
 * commands. Most edits are handed to m_commonEdit or pushed through m_commandManager as
 * Add/AddChild commands built on QuantityTreeOperation. Resource-selector events and LSM value
 * changes are acted on only while m_isSelect is true. SetFormLock derives m_UIEnable from the
 * project's password authority, and ShowQuantityInfo reads that flag later. Catalog inserts
 * rebuild the project's catalog name dictionary before both grids are repopulated.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;

using Base.BaseData;
using Base.BaseSetting;
using Base.BaseInterface;
using Base.CustomControls;

using Business.Command;
using Business.CalculateQuantity;

using Model.ProjectModel;
using Model.ResourceModel;

using Model.FeeTableModel;

using UI.ResourceManager;

using Plugin.TypicalCostPlugin;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 工程量编辑，定额版
    /// </summary>
    public partial class UserControlProjectAmountEdit4Ration : BaseUserControl, IKeyDownResourcePanel
    {
        /// <summary>
        /// 检测当前界面能否录入工程量
        /// </summary>
        /// <param name="resourceType">当前要录入的资源类型</param>
        /// <returns></returns>
        private bool CheckInputResourceEnable(DefineEnum.QuantityType resourceType, object resourceData = null)
        {
            //公式、金属
            if (m_c1FlexGridQuantity.FocusedNode == null || null == m_c1FlexGridQuantity.FocusedNode.UserData)
            {
                // This gate runs before any type-specific rule; with no focused row, or a row with
                // no user data, nothing else is checked.
                PopMessage.PopupMessage("请选择录入工程量的位置");
                return false;
            }
            // UserData can hold an object that is not a quantity entity; the `as` cast then gives
            // null, and that case is treated the same as having no selection.
            QuantityBaseEntity quantity = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (quantity == null)
            {
                PopMessage.PopupMessage("请选择录入工程量的位置");
                return false;
            }
            // Catalog rows skip the Editable test; every other row type must be editable to accept
            // a new entry.
            if (quantity.TypeID != DefineEnum.QuantityType.CATALOG && !quantity.Editable)
            {
                PopMessage.PopupMessage("此处不能添加工程量！");
                return false;
            }
            // A catalog accepts entries only if IsLastCatalog says it is the lowest level, so
            // entries are never added beside child catalogs.
            if (quantity.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                if (!quantity.IsLastCatalog())
                {
                    PopMessage.PopupMessage("只能在最小级项目划分下录入工程量！");
                    return false;
                }
            }
            // From here the result depends on the resource being added and on the focused row's
            // parent type. The QUANTITYLIST and MATERIALLIST branches return false without a
            // popup, and any type not listed falls to default and is rejected.
            switch (resourceType)
            {
                case DefineEnum.QuantityType.RATION:
                    // Rations, equipment and single fees are refused when the focused row's parent
                    // is a mixture ratio or a ration. Example: focusing a material that sits under
                    // a ration gives Parent.TypeID RATION, so the entry is rejected.
                    if (quantity.Parent.TypeID != DefineEnum.QuantityType.MIXTURERATIO && quantity.Parent.TypeID != DefineEnum.QuantityType.RATION)
                        return true;
                    else
                    {
                        PopMessage.PopupMessage("此处不能录入定额！");
                        return false;
                    }
                // Materials pass whenever the focus checks above passed, whatever the parent is.
                case DefineEnum.QuantityType.MATERIAL:
                    return true;
                case DefineEnum.QuantityType.EQUIPMENT:
                    if (quantity.Parent.TypeID != DefineEnum.QuantityType.MIXTURERATIO && quantity.Parent.TypeID != DefineEnum.QuantityType.RATION)
                        return true;
                    else
                    {
                        PopMessage.PopupMessage("此处不能录入设备！");
                        return false;
                    }
                case DefineEnum.QuantityType.MIXTURERATIO:
                    // Only a mixture ratio inside another mixture ratio is blocked; a mixture
                    // ratio under a ration parent is accepted.
                    if (quantity.Parent.TypeID == DefineEnum.QuantityType.MIXTURERATIO)
                    {
                        PopMessage.PopupMessage("不能在配合比中录入配合比！");
                        return false;
                    }
                    return true;
                case DefineEnum.QuantityType.DEFINE:
                    // Annotations are accepted on entry rows but not directly on a catalog row.
                    if (quantity.TypeID != DefineEnum.QuantityType.CATALOG)
                        return true;
                    else
                    {
                        PopMessage.PopupMessage("此处不能添加注解！");
                        return false;
                    }
                case DefineEnum.QuantityType.SINGLEFEE:
                    if (quantity.Parent.TypeID != DefineEnum.QuantityType.MIXTURERATIO && quantity.Parent.TypeID != DefineEnum.QuantityType.RATION)
                        return true;
                    else
                    {
                        PopMessage.PopupMessage("此处不能录入独立费！");
                        return false;
                    }
                case DefineEnum.QuantityType.QUANTITYLIST:
                    // resourceData is read as a List<QuantityBaseEntity>. Under a mixture-ratio
                    // parent, every item must be a material. Under a ration parent, every item
                    // must be a mixture ratio or a material. Example: three items, namely two
                    // materials and one ration, under a ration parent give 2 matches against a
                    // count of 3, so the result is false.
                    List<QuantityBaseEntity> addLsmList = resourceData as List<QuantityBaseEntity>;
                    if ((quantity.Parent.TypeID == DefineEnum.QuantityType.MIXTURERATIO && addLsmList.Where(p => p.TypeID != DefineEnum.QuantityType.MATERIAL).Count() > 0))
                    {
                        return false;
                    }
                    if ((quantity.Parent.TypeID == DefineEnum.QuantityType.RATION && addLsmList.Where(p => p.TypeID == DefineEnum.QuantityType.MIXTURERATIO || p.TypeID == DefineEnum.QuantityType.MATERIAL).Count() != addLsmList.Count))
                    {
                        return false;
                    }
                    return true;
                case DefineEnum.QuantityType.MATERIALLIST:
                    // Library materials are judged by MaterialType. Under a mixture-ratio parent,
                    // any non-material item rejects the batch. Under a ration parent, the number
                    // of MATERIAL items must equal the list count. Under any other parent the list
                    // is accepted.
                    List<ResMaterialEntity> lsmList = resourceData as List<ResMaterialEntity>;
                    if ((quantity.Parent.TypeID == DefineEnum.QuantityType.MIXTURERATIO && lsmList.Where(p => p.MaterialType != DefineEnum.QuantityType.MATERIAL).Count() > 0))
                    {
                        return false;
                    }
                    if ((quantity.Parent.TypeID == DefineEnum.QuantityType.RATION && lsmList.Where(p => p.MaterialType == DefineEnum.QuantityType.MATERIAL).Count() != lsmList.Count))
                    {
                        return false;
                    }
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 定位工程量
        /// </summary>
        /// <param name="curQty"></param>
        /// <param name="lsm"></param>
        /// <returns></returns>
        public bool FindQuantity(QuantityBaseEntity curQty, LSMEntity lsm = null)
        {
            // Any exception raised while switching tabs, repopulating or scanning is logged and
            // reported as a failed location; it is not passed on to the caller.
            try
            {
                // The speciality of the nearest lowest-level catalog ancestor decides the table
                // and tab. BUILD selects tab 0 and the build table, INSTALL selects tab 1 and the
                // install table, and any other value selects tab 2 and the backout table.
                QuantityBaseEntity parentProjectFeature = curQty.GetLastCatalogParent();
                if (parentProjectFeature.SpecialityType == DefineEnum.SpecialityType.BUILD)
                {
                    C1TabControl.SelectedIndex = 0;
                    m_c1FlexGridQuantity.CustomSource = m_project.BuildQuantityTable;
                    // The grid is rebound and repopulated before the row scan, so the search
                    // covers only rows of the table just chosen.
                    m_c1FlexGridQuantity.Populate(false, true);
                }
                else if (parentProjectFeature.SpecialityType == DefineEnum.SpecialityType.INSTALL)
                {
                    C1TabControl.SelectedIndex = 1;
                    m_c1FlexGridQuantity.CustomSource = m_project.InstallQuantityTable;
                    m_c1FlexGridQuantity.Populate(false, true);
                }
                else
                {
                    C1TabControl.SelectedIndex = 2;
                    m_c1FlexGridQuantity.CustomSource = m_project.BackoutQuantityTable;
                    m_c1FlexGridQuantity.Populate(false, true);
                }

                // The grid is scanned linearly, and the first row whose user data equals curQty
                // wins; rows with no quantity entity are skipped.
                foreach (Row row in this.m_c1FlexGridQuantity.Rows)
                {
                    QuantityBaseEntity userData = row.UserData as QuantityBaseEntity;
                    if (userData == null)
                        continue;
                    if (userData.Equals(curQty))
                    {
                        m_c1FlexGridQuantity.FocusedNode = row;
                        // Scrolls so the found row sits about ten rows below the top. Row index 25
                        // gives TopRow 15, while index 7 gives -3, which is clamped to 0.
                        int topIndex = row.Index - 10;
                        if (topIndex > 0)
                        {
                            m_c1FlexGridQuantity.TopRow = topIndex;
                        }
                        else
                        {
                            m_c1FlexGridQuantity.TopRow = 0;
                        }
                        // The information panel is refreshed only when the caller passes an lsm.
                        if (lsm != null)
                        {
                            ShowQuantityInfo(curQty, lsm);
                        }
                        // Every ancestor node is expanded so the focused row is visible even if
                        // its branch was collapsed.
                        for (Node node = row.Node.Parent; node != null; node = node.Parent)
                        {
                            node.Expanded = true;
                        }
                        return true;
                    }

                }
                // Reached when no row in the selected table holds curQty.
                PopMessage.PopupMessage("未能定位工程量！");
                return false;
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("未能定位工程量！");
                PopMessage.WriteLog(ex);
                return false;
            }
        }

        /// <summary>
        /// 刷新该页面所需要显示的数据UserContrl
        /// </summary>
        /// <param name="curQty"></param>
        /// <param name="lsm"></param>
        /// <param name="isRedirect"></param>
        private void ShowQuantityInfo(QuantityBaseEntity curQty, LSMEntity lsm = null, bool isRedirect = false)
        {
            // Rations use m_ucQuantityInfo. Catalogs, materials, equipment, mixture ratios and
            // single fees share m_ucQuantityDetail. DEFINE, TOP, COMBINATION, SCHEME and any other
            // type leave the current panel unchanged.
            switch (curQty.TypeID)
            {
                case DefineEnum.QuantityType.CATALOG:
                    m_ucQuantityDetail.InitControl(curQty);
                    this.m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail);
                    break;
                case DefineEnum.QuantityType.RATION:
                    m_ucQuantityInfo.InitControl(curQty as RationEntity, null);
                    // The ration's LSM rows are editable only when the ration is editable and
                    // m_UIEnable is true, so the panel reflects the lock state SetFormLock last
                    // applied.
                    this.m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityInfo, rationLSMEditable: curQty.Editable && m_UIEnable);
                    if (isRedirect)
                    {
                        // With isRedirect, the resource selector also moves to this ration's code.
                        // The cast relies on TypeID being RATION in this branch.
                        this.m_ucResourceSelect.SelectRation(((RationEntity)curQty).RationCode);
                    }
                    break;
                case DefineEnum.QuantityType.MATERIAL:
                    this.m_ucQuantityDetail.InitControl(curQty);
                    this.m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail);
                    break;
                case DefineEnum.QuantityType.EQUIPMENT:
                    this.m_ucQuantityDetail.InitControl(curQty);
                    this.m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail);
                    break;
                case DefineEnum.QuantityType.MIXTURERATIO:
                    this.m_ucQuantityDetail.InitControl(curQty);
                    this.m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail);
                    break;
                case DefineEnum.QuantityType.DEFINE:
                    break;
                case DefineEnum.QuantityType.SINGLEFEE:
                    this.m_ucQuantityDetail.InitControl(curQty);
                    this.m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail);
                    break;
                case DefineEnum.QuantityType.TOP:
                    break;
                case DefineEnum.QuantityType.COMBINATION:
                    break;
                case DefineEnum.QuantityType.SCHEME:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Switches the control between editable and read-only from the project's password
        /// authority; only READ_WRITE unlocks it. A null project returns early and leaves
        /// m_UIEnable and every control as they were.
        /// </summary>
        private void SetFormLock(ProjectEntity project)
        {
            if (project == null)
            {
                return;
            }
            if (project.Password.Authority == PasswordEntity.PassWordAuthorityType.READ_WRITE)
            {
                m_UIEnable = true;
            }
            else
            {
                m_UIEnable = false;
            }
            // The toolbar buttons, context-menu items, both grids and the three child panels all
            // take the same flag. SetToolButtonEnable runs last, after the flag has been applied
            // to all of them.
            cbtMoveUp.Enabled = m_UIEnable;
            cbtMoveDown.Enabled = m_UIEnable;
            cbtDelete.Enabled = m_UIEnable;
            cbtCut.Enabled = m_UIEnable;
            cbtPaste.Enabled = m_UIEnable;
            this.cbtRecover.Enabled = m_UIEnable;
            this.MenuItemAddRation.Enabled = m_UIEnable;
            this.MenuItemAddMaterial.Enabled = m_UIEnable;
            this.MenuItemAddEquipment.Enabled = m_UIEnable;
            this.MenuItemAddIndependent.Enabled = m_UIEnable;
            this.CMenuItemAddParentAmount.Enabled = m_UIEnable;
            this.toolStripMenuItem_formula.Enabled = m_UIEnable;
            this.toolStripMenuItem_metal.Enabled = m_UIEnable;
            this.toolStripMenuItem_graphics.Enabled = m_UIEnable;
            this.CMenuItemCut.Enabled = m_UIEnable;
            this.CMenuItemPaste.Enabled = m_UIEnable;
            this.CMenuItemDel.Enabled = m_UIEnable;
            this.CMenuItemRestore.Enabled = m_UIEnable;
            this.CMenuItemMoveUp.Enabled = m_UIEnable;
            this.CMenuItemMoveDown.Enabled = m_UIEnable;
            m_c1FlexGridQuantity.AllowEditing = m_UIEnable;
            m_c1FlexGridCatalog.AllowEditing = m_UIEnable;
            m_ucQuantityDetail.UIEnable = m_UIEnable;
            m_ucQuantityInfo.UIEnable = m_UIEnable;
            m_ucResourceSelect.UIEnable = m_UIEnable;
            this.SetToolButtonEnable();
        }

        #region 事件处理

        /// <summary>
        /// 定额及所属材料、设备、配合比改变
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="value"></param>
        /// <param name="appendRate"></param>
        /// <param name="rationLSM"></param>
        private void ucQuantityInfo_LSMValueChangeEvent(string flag, object value, object appendRate = null, object rationLSM = null)
        {
            // While m_isSelect is false the change is dropped, so values raised while this control
            // is not the selected one never reach m_commonEdit.
            if (m_isSelect == false)
            {
                return;
            }
            // flag, value, appendRate and rationLSM are passed on unchanged; m_commonEdit
            // interprets them.
            m_commonEdit.LSMValueChange(flag, value, appendRate, rationLSM);
        }

        #region 定额树相关操作方法

        /// <summary>
        /// 资源管理器新增定额或相关资源事件
        /// </summary>
        /// <param name="lsmData">新增的资源数据</param>
        private void ucResourceSelect_AddLSMEvent(object lsmData)
        {
            // This uses the same m_isSelect guard. The added resource arrives untyped, and
            // m_commonEdit decides how to insert it.
            if (m_isSelect == false)
            {
                return;
            }
            this.m_commonEdit.ucResourceSelect_AddLSMEvent(lsmData);
        }

        /// <summary>
        /// 资源管理器替换定额或相关资源事件
        /// </summary>
        /// <param name="lsmData">替换的资源数据</param>
        private void ucResourceSelect_ReplaceLSMEvent(object lsmData)
        {
            if (m_isSelect == false)
            {
                return;
            }
            // Replacement also goes through m_commonEdit, and only while m_isSelect is true.
            this.m_commonEdit.ucResourceSelect_ReplaceLSMEvent(lsmData);
        }

        /// <summary>
        /// 资源管理器删除定额或相关资源事件
        /// </summary>
        private void ucResourceSelect_RemoveLSMEvent()
        {
            if (m_isSelect == false)
            {
                return;
            }
            // Removal takes no argument; m_commonEdit acts on its own idea of the current item.
            this.m_commonEdit.ucResourceSelect_RemoveLSMEvent();
        }

        #endregion

        #endregion

        #region 右键菜单事件

        //添加定额子目
        private void MenuItemAddRation_Click(object sender, EventArgs e)
        {
            //树表录入
            QuantityBaseEntity quantityBase = QuantityFactory.GetInstance(DefineEnum.QuantityType.RATION, this.m_project);
            // The factory builds a ration bound to this project, and m_commonEdit places it. The
            // catalog name is filled in only after placement.
            this.m_commonEdit.MenuItemAddRation(quantityBase);
            QuantityEditCommon.SetQuantityCatalogName(quantityBase);
        }

        //添加材料
        private void MenuItemAddMaterial_Click(object sender, EventArgs e)
        {
            QuantityBaseEntity quantityBase = QuantityFactory.GetInstance(DefineEnum.QuantityType.MATERIAL, this.m_project);
            // Uses the same create, place, then name sequence as adding a ration, with a material
            // instance.
            this.m_commonEdit.MenuItemAddMaterial(quantityBase);
            QuantityEditCommon.SetQuantityCatalogName(quantityBase);
        }

        //添加设备
        private void MenuItemAddEquipment_Click(object sender, EventArgs e)
        {
            QuantityBaseEntity quantityBase = QuantityFactory.GetInstance(DefineEnum.QuantityType.EQUIPMENT, this.m_project);
            // Uses the same create, place, then name sequence, with an equipment instance.
            this.m_commonEdit.MenuItemAddEquipment(quantityBase);
            QuantityEditCommon.SetQuantityCatalogName(quantityBase);
        }

        /// <summary>
        /// 添加独立项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemAddIndependent_Click(object sender, EventArgs e)
        {
            // Nothing is added when no row is focused or the focused row has no parent.
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return;
            // If the focused user data is not a quantity entity, or it has no Parent, the handler
            // ends silently.
            QuantityBaseEntity node = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (node == null || node.Parent == null)
                return;

            QuantityBaseEntity child = QuantityFactory.GetInstance(DefineEnum.QuantityType.SINGLEFEE, m_project);
            // The single-fee code is derived from the parent's speciality type, not from the
            // focused row's own.
            this.m_commonEdit.SetSingleFeeCode(child as SingleFeeEntity, node.Parent.SpecialityType);

            // On a catalog row the single fee goes in through AddChildCommand with the catalog as
            // parent. Any other row uses AddCommand with that row as the reference.
            if (node.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                QuantityTreeOperation<QuantityBaseEntity> operation = new QuantityTreeOperation<QuantityBaseEntity>();
                AddChildCommand<QuantityBaseEntity> command = new AddChildCommand<QuantityBaseEntity>(operation, node, child);
                // The entity is inserted only by executing the command through m_commandManager,
                // never by direct tree edits here.
                m_commandManager.AddCommand(command);
            }
            else
            {
                QuantityTreeOperation<QuantityBaseEntity> operation = new QuantityTreeOperation<QuantityBaseEntity>();
                AddCommand<QuantityBaseEntity> command = new AddCommand<QuantityBaseEntity>(operation, node, child);
                m_commandManager.AddCommand(command);
            }
            QuantityEditCommon.SetQuantityCatalogName(child);
            // After insertion the grid row holding the new entity is looked up, and the project is
            // then flagged as edited.
            this.m_c1FlexGridQuantity.FindRowByUserData(child);
            m_project.IsEdit = true;
        }

        //剪切
        private void CMenuItemCut_Click(object sender, EventArgs e)
        {
            // Each context-menu item reuses the matching toolbar handler, so both paths run the
            // same code with the same sender and arguments.
            this.cbtCut_Click(sender, e);
        }

        //复制
        private void CMenuItemCopy_Click(object sender, EventArgs e)
        {
            this.cbtCopy_Click(sender, e);
        }

        //粘贴
        private void CMenuItemPaste_Click(object sender, EventArgs e)
        {
            this.cbtPaste_Click(sender, e);
        }

        ///恢复
        private void CMenuItemRestore_Click(object sender, EventArgs e)
        {
            this.cbtRecover_Click(sender, e);
        }

        //上移
        private void CMenuItemMoveUp_Click(object sender, EventArgs e)
        {
            this.cbtMoveUp_Click(sender, e);
        }

        //下移
        private void CMenuItemMoveDown_Click(object sender, EventArgs e)
        {
            this.cbtMoveDown_Click(sender, e);
        }

        //删除
        private void CMenuItemDel_Click(object sender, EventArgs e)
        {
            this.cbtDelete_Click(sender, e);
        }

        /// <summary>
        /// 添加分部分项工程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CMenuItemAddParentAmount_Click(object sender, EventArgs e)
        {
            // The focused entity is handed to m_commonEdit; user data that is not a quantity
            // entity ends the handler silently.
            QuantityBaseEntity curQty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (curQty == null)
                return;
            m_commonEdit.AddParentAmount(curQty);
        }

        /// <summary>
        /// 拆分单位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CMenuItemDivideUnit_Click(object sender, EventArgs e)
        {
            QuantityBaseEntity curQty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (curQty == null)
                return;
            // Unit splitting follows the same pattern, with the work done by
            // m_commonEdit.DivideUnit.
            m_commonEdit.DivideUnit(curQty);
        }

        /// <summary>
        /// 批量设置是否计算人材机
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CMenuItemAdjust_Click(object sender, EventArgs e)
        {
            // Batch settings start only from a catalog row; other row types cast to null and
            // return. The dialog receives m_commandManager so its changes go through the same
            // command manager.
            CatalogEntity cataLog = m_c1FlexGridQuantity.FocusedNode.UserData as CatalogEntity;
            if (cataLog == null)
            {
                return;
            }
            FormBatchSetRationIsAdd formAdj = new FormBatchSetRationIsAdd(cataLog, this.m_commandManager);
            formAdj.ShowDialog();
        }

        /// <summary>
        /// 批量设置取费工日调整和分摊系数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CMenuItemAdjustLsmRate_Click(object sender, EventArgs e)
        {
            CatalogEntity cataLog = m_c1FlexGridQuantity.FocusedNode.UserData as CatalogEntity;
            if (cataLog == null)
            {
                return;
            }
            // The rate batch dialog has the same catalog-only guard and receives the shared
            // command manager.
            FormBatchSetRationRate formAdj = new FormBatchSetRationRate(cataLog, this.m_commandManager);
            formAdj.ShowDialog();
        }

        private void CMenuItemDisplayResPanel_Click(object sender, EventArgs e)
        {
            // Opening the resource panel is delegated to OnKeyDown.
            OnKeyDown();
        }

        private void CMenuItemSetColumn_Click(object sender, EventArgs e)
        {
            // If the project has no saved column format yet, it is seeded from the grid's current
            // column list before the dialog opens.
            if (m_project.QuantityEditColumnFoumatList.Count == 0)
            {
                foreach (DefineColumn item in m_c1FlexGridQuantity.ColumnList)
                {
                    m_project.QuantityEditColumnFoumatList.Add(item);
                }
            }
            // The dialog receives the list's Clone(), the grid's current frozen column count and
            // m_commonEdit's initial right column. Only on OK is the project's list replaced by
            // form.ColumnList and the columns rebuilt with the returned frozen index.
            UI.Project.CommonForm.FormSetColumn form = new UI.Project.CommonForm.FormSetColumn(m_project.QuantityEditColumnFoumatList.Clone(), this.m_c1FlexGridQuantity.Cols.Frozen, m_commonEdit.InitialRightColumn());
            if (form.ShowDialog() == DialogResult.OK)
            {
                m_project.QuantityEditColumnFoumatList = form.ColumnList;
                this.RefreshColumnList(form.FrozenIndex);
            }
        }

        /// <summary>
        /// 设置工程量保留位数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CMenuItemSetQuantityPrecision_Click(object sender, EventArgs e)
        {
            FormQuantityPrecisionSet form = new FormQuantityPrecisionSet(m_project);
            // This dialog signals acceptance with DialogResult.Yes rather than OK. Only then is
            // the quantity grid repopulated to show values at the new precision.
            if (form.ShowDialog() == DialogResult.Yes)
            {
                m_c1FlexGridQuantity.Populate(false, true);
            }
        }


        /// <summary>
        /// 插入常规项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemInsert_Click(object sender, EventArgs e)
        {
            if (m_c1FlexGridCatalog.FocusedNode == null)
                return;
            // The new catalog becomes a sibling under the focused catalog's parent, so a catalog
            // with no parent returns without inserting.
            CatalogEntity node = m_c1FlexGridCatalog.FocusedNode.UserData as CatalogEntity;
            if (node.Parent == null)
                return;
            // The new catalog starts with an empty name and takes the fee table, type name, all
            // six install, difference and equipment fee and ratio flags, TypeID and speciality
            // from the focused catalog.
            CatalogEntity child = QuantityFactory.GetInstance(DefineEnum.QuantityType.CATALOG, m_project) as CatalogEntity;
            child.Name = "";
            child.AllowAddChild = true;
            child.AllowEdit = true;
            child.FeeTableID = node.FeeTableID;
            child.TypeName = node.TypeName;
            child.IsInstallCalculateFee = node.IsInstallCalculateFee;
            child.IsDifferenceCalculateFee = node.IsDifferenceCalculateFee;
            child.IsInstallCalculateRatio = node.IsInstallCalculateRatio;
            child.IsEquipmentCalculateRatio = node.IsEquipmentCalculateRatio;
            child.IsDifferenceCalculateRatio = node.IsDifferenceCalculateRatio;
            child.IsEquipmentCalculateFee = node.IsEquipmentCalculateFee;
            child.TypeID = node.TypeID;
            child.SpecialityType = node.SpecialityType;
            QuantityTreeOperation<QuantityBaseEntity> operation = new QuantityTreeOperation<QuantityBaseEntity>();
            this.m_commandManager.AddCommand(new AddChildCommand<QuantityBaseEntity>(operation, node.Parent, child));
            // The catalog name dictionary is rebuilt after the add so it includes the new node;
            // both grids are then repopulated.
            this.m_project.CatalogNameDic = QuantityEditCommon.GetProjectCatalogDic(m_project);
            this.m_c1FlexGridCatalog.Populate(false, true);
            this.m_c1FlexGridQuantity.Populate(false, true);
        }

        /// <summary>
        /// 插入常规项目子项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemInsertChild_Click(object sender, EventArgs e)
        {
            if (m_c1FlexGridCatalog.FocusedNode == null)
                return;
            CatalogEntity curCatalog = m_c1FlexGridCatalog.FocusedNode.UserData as CatalogEntity;
            // A catalog that already holds any non-catalog child refuses a child catalog. This
            // keeps entries only under lowest-level catalogs, matching the IsLastCatalog check in
            // CheckInputResourceEnable.
            if (curCatalog.GetChildrenEnumerator().Find(p => p.TypeID != DefineEnum.QuantityType.CATALOG) != null)
            {
                PopMessage.PopupMessage("该项目划分下存在工程量,不允许新增子级项目划分！", "提示");
                return;
            }
            // Fields are copied the same way as for a sibling insert, but the focused catalog
            // itself becomes the parent.
            CatalogEntity child = QuantityFactory.GetInstance(DefineEnum.QuantityType.CATALOG, m_project) as CatalogEntity;
            child.Name = "";
            child.AllowAddChild = true;
            child.AllowEdit = true;
            child.FeeTableID = curCatalog.FeeTableID;
            child.TypeName = curCatalog.TypeName;
            child.IsInstallCalculateFee = curCatalog.IsInstallCalculateFee;
            child.IsDifferenceCalculateFee = curCatalog.IsDifferenceCalculateFee;
            child.IsInstallCalculateRatio = curCatalog.IsInstallCalculateRatio;
            child.IsEquipmentCalculateRatio = curCatalog.IsEquipmentCalculateRatio;
            child.IsDifferenceCalculateRatio = curCatalog.IsDifferenceCalculateRatio;
            child.IsEquipmentCalculateFee = curCatalog.IsEquipmentCalculateFee;
            child.TypeID = curCatalog.TypeID;
            child.SpecialityType = curCatalog.SpecialityType;
            QuantityTreeOperation<QuantityBaseEntity> operation = new QuantityTreeOperation<QuantityBaseEntity>();
            this.m_commandManager.AddCommand(new AddChildCommand<QuantityBaseEntity>(operation, curCatalog, child));
            this.m_project.CatalogNameDic = QuantityEditCommon.GetProjectCatalogDic(m_project);
            this.m_c1FlexGridCatalog.Populate(false, true);
            this.m_c1FlexGridQuantity.Populate(false, true);
        }

        #endregion
    }
}
