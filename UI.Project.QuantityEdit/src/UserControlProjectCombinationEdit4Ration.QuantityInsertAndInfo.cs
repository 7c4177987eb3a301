/*
 * Inserts materials, equipment, rates and combination items into the combination grid's quantity
 * tree. It also locates and displays quantities, and locks the interface according to project
 * authority. Each insert reads the quantity on the focused grid row and picks a parent catalog:
 * from the material's catalog info, the item's CatalogName, the focused row's catalog, or a
 * catalog-selection dialog resolved through m_catalogNameDic. It then sets CombinationParent from
 * the focused row and hands the tree change to m_commandManager as a command, batching several
 * adds into one BatchOperationCommand. FindQuantity focuses and scrolls to a matching row and can
 * call ShowQuantityInfo, which routes the quantity to the panel for its type; SetFormLock derives
 * m_UIEnable from the password authority.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using Base.BaseSetting;
using Base.BaseData;

using Base.CustomControls;
using Base.BaseInterface;

using Model.ProjectModel;
using Business.Command;
using Model.FeeTableModel;
using Model.ResourceModel;
using Business.CalculateQuantity;
using Business.CalculateFeeTable;
using UI.Project.CommonForm;
using Model.CommonModel;
using UI.ResourceManager;
using C1.Win.C1FlexGrid;
using QuantityType = Base.BaseData.DefineEnum.QuantityType;


namespace UI.Project.QuantityEdit
{
    public partial class UserControlProjectCombinationEdit4Ration : BaseUserControl, IKeyDownResourcePanel
    {
        #region 资源操作

        /// <summary>
        /// 插入资料和相关定额
        /// </summary>
        private void InsertMaterialAndRelationRations(ResMaterialEntity resMaterial, decimal materialAmount, List<RelationRationEntity> list)
        {
            // Without a focused row that carries user data there is no reference point for
            // placement, so nothing is inserted.
            if (m_c1FlexGridCombination.FocusedNode == null || null == m_c1FlexGridCombination.FocusedNode.UserData)
                return;


            // The focused row's data may be of another type; the as cast then yields null and the
            // method returns.
            QuantityBaseEntity curQty = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;

            if (null == curQty)
                return;
            #region 新插入
            QuantityBaseEntity newQty = null;
            // When the focused item's parent is not a rate, mixture ratio or material (for example
            // a catalog or combination), the new item needs its own catalog parent; otherwise it
            // is converted using the focused item's catalog type.
            if (curQty.Parent.TypeID != QuantityType.RATION
                && curQty.Parent.TypeID != QuantityType.MIXTURERATIO
                && curQty.Parent.TypeID != QuantityType.MATERIAL)
            {
                QuantityBaseEntity newCatalog = null;
                // A material with blank catalog info makes the user pick a catalog; cancelling
                // abandons the whole insert, so no related rates are added either.
                if (StringExtend.IsBlank(resMaterial.CatalogInfo))
                {
                    FormCatalogSelect formCatalogSelect = new FormCatalogSelect("", m_project);
                    if (formCatalogSelect.ShowDialog() == DialogResult.OK)
                    {
                        newCatalog = m_catalogNameDic[formCatalogSelect.CatalogName];
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    // TryGetValue leaves newCatalog null when the catalog info is not a known
                    // catalog name, which leads to the same dialog as the blank case.
                    m_catalogNameDic.TryGetValue(resMaterial.CatalogInfo, out newCatalog);
                    if (newCatalog == null)
                    {
                        FormCatalogSelect formCatalogSelect = new FormCatalogSelect("", m_project);
                        if (formCatalogSelect.ShowDialog() == DialogResult.OK)
                        {
                            newCatalog = m_catalogNameDic[formCatalogSelect.CatalogName];
                        }
                        else
                        {
                            return;
                        }
                    }
                }

                if (null == newCatalog)
                {
                    PopMessage.PopupMessage("选择的项目划分不存在！");
                    return ;
                }


                // Only the MATERIAL type goes through the material conversion with the catalog's
                // type name; every other type goes through the equipment conversion.
                if (resMaterial.MaterialType == QuantityType.MATERIAL)
                {
                    newQty = DataConvert.ChangeMaterial(resMaterial, m_project, newCatalog.GetCatalogTypeName());
                }
                else
                {
                    newQty = DataConvert.ChangeEquipment(resMaterial, m_project);
                }
                // The add command below inserts under newQty.Parent, so this assignment decides
                // where the material and its related rates land.
                newQty.Parent = newCatalog;
            }
            else
            {
                // newQty.Parent is not assigned on this path, so the add commands below use
                // whatever Parent the conversion returned.
                if (resMaterial.MaterialType == QuantityType.MATERIAL)
                {
                    newQty = DataConvert.ChangeMaterial(resMaterial, m_project, curQty.GetCatalogTypeName());
                }
                else
                {
                    newQty = DataConvert.ChangeEquipment(resMaterial, m_project);
                }
            }

            // The entered amount is stored as the formula text, e.g. 4 becomes "4".
            newQty.Formula = materialAmount.ToString();

            #region 如果是组合单价分析规则
            // A focused combination becomes the combination parent; a focused non-catalog row
            // passes on its own combination parent; a focused catalog leaves CombinationParent as
            // the conversion set it.
            if (curQty.TypeID == QuantityType.COMBINATION)
            {
                newQty.CombinationParent = curQty;
            }
            else if (curQty.TypeID != QuantityType.CATALOG)
            {
                newQty.CombinationParent = curQty.CombinationParent;
            }
            #endregion


            // listQty keeps the new items in insertion order, material first, while commandList
            // collects the matching add commands.
            List<QuantityBaseEntity> listQty = new List<QuantityBaseEntity>();
            List<ICommand> commandList = new List<ICommand>();
            // One tree operation instance is shared by every add command in this batch.
            QuantityTreeOperation<QuantityBaseEntity> treeOperation = new QuantityTreeOperation<QuantityBaseEntity>();
            AddChildCommand<QuantityBaseEntity> command = new AddChildCommand<QuantityBaseEntity>(treeOperation, newQty.Parent, newQty);
            commandList.Add(command);
            listQty.Add(newQty);
            #endregion

            #region 定额

            foreach (RelationRationEntity item in list)
            {
                // Each related rate is converted and placed under the same parent as the material.
                RationEntity relationRation = DataConvert.ChangeRelationRation(item, m_project, m_ucResourceSelect);

                // The rate's formula is its per-unit amount times the material amount, e.g. Amount
                // 0.5 with materialAmount 4 gives "2.0".
                relationRation.Formula = (item.Amount * materialAmount).ToString();
                // Related rates share the material's combination parent, keeping them in the same
                // combination group.
                relationRation.CombinationParent = newQty.CombinationParent;

                commandList.Add(new AddChildCommand<QuantityBaseEntity>(treeOperation, newQty.Parent, relationRation));
                listQty.Add(relationRation);

            }
            #endregion

            if (commandList.Count > 0)
            {
                // Wrapping all adds in one batch command hands the material and its related rates
                // to the command manager as a single operation.
                m_commandManager.AddCommand(new BatchOperationCommand(commandList, true));

                foreach (QuantityBaseEntity item in listQty)
                {
                    // Catalog names are set only after the batch has been handed to the command
                    // manager.
                    QuantityEditCommon.SetQuantityCatalogName(item);
                }

                // listQty[0] is always the material, so the grid moves to it rather than to one of
                // the related rates.
                m_c1FlexGridCombination.FindRowByUserData(listQty[0]);

                m_project.IsEdit = true;

            }
        }

        #endregion

        /// <summary>
        /// 插入新的定额，主材设备等资料
        /// </summary>
        private void InsertQuantity(QuantityBaseEntity newQty)
        {

            // Same guard as the material insert: a focused row with quantity data is required.
            if (m_c1FlexGridCombination.FocusedNode == null || null == m_c1FlexGridCombination.FocusedNode.UserData)
                return;
            QuantityBaseEntity curQty = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;

            if (null == curQty)
                return;

            // Under a rate or mixture ratio parent, the new item is added through an AddCommand
            // built from the focused item, with RefreshData pointing at newQty. Otherwise
            // AddChildQuantity resolves a catalog parent and combination parent.
            if (curQty.Parent.TypeID == QuantityType.RATION || curQty.Parent.TypeID == QuantityType.MIXTURERATIO)
            {
                QuantityTreeOperation<QuantityBaseEntity> treeOperation = new QuantityTreeOperation<QuantityBaseEntity>();
                AddCommand<QuantityBaseEntity> command = new AddCommand<QuantityBaseEntity>(treeOperation, curQty, newQty);

                command.RefreshData = newQty;
                m_commandManager.AddCommand(command);

            }
            else
            {
                AddChildQuantity(newQty, curQty);



            }
            // Catalog name and edited flag are set after either branch.
            QuantityEditCommon.SetQuantityCatalogName(newQty);
            m_project.IsEdit = true;

        }

        /// <summary>
        /// Inserts several quantities at once relative to the focused row; the parent type of the
        /// focused row decides between catalog-based batch insertion and adding each item next to
        /// the focused item.
        /// </summary>
        private void InsertQtyList(List<QuantityBaseEntity> qtyList)
        {
            if (m_c1FlexGridCombination.FocusedNode == null || null == m_c1FlexGridCombination.FocusedNode.UserData)
                return;
            QuantityBaseEntity curQty = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;

            if (null == curQty)
                return;
            if (curQty.Parent.TypeID == QuantityType.COMBINATION
                || curQty.Parent.TypeID == QuantityType.CATALOG)
            {//工程项目划分下
                // True means at least one item has a blank or unknown CatalogName; after the
                // dialog closes with OK, BatchInsertQuantity looks every item's CatalogName up in
                // m_catalogNameDic.
                if (ShowCatalogForm(qtyList))
                {
                    FormCombinationSelectCatalog formCombinationSelectCatalog = new FormCombinationSelectCatalog(m_project, null, qtyList, 1, false);
                    if (formCombinationSelectCatalog.ShowDialog() == DialogResult.OK)
                    {
                        BatchInsertQuantity(curQty, qtyList);

                    }
                    else
                    {
                        // Cancelling the catalog dialog inserts nothing.
                        return;
                    }
                }
                else
                {
                    BatchInsertQuantity(curQty, qtyList);

                }
            }
            else
            {
                // Each item is re-parented to the focused item's parent and added through an
                // AddCommand built from the focused item, all in one batch.
                List<ICommand> commandList = new List<ICommand>();
                foreach (QuantityBaseEntity item in qtyList)
                {
                    QuantityTreeOperation<QuantityBaseEntity> treeOperation = new QuantityTreeOperation<QuantityBaseEntity>();
                    item.Parent = curQty.Parent;
                    AddCommand<QuantityBaseEntity> command = new AddCommand<QuantityBaseEntity>(treeOperation, curQty, item);
                    commandList.Add(command);
                }

                BatchOperationCommand batchOperationCommand = new BatchOperationCommand(commandList, true);
                m_commandManager.AddCommand(batchOperationCommand);

            }


        }




        /// <summary>
        /// Adds each item under the catalog named by its CatalogName, with its combination parent
        /// derived from the focused item, as one batch command.
        /// </summary>
        private void BatchInsertQuantity(QuantityBaseEntity curQty, List<QuantityBaseEntity> qtyList)
        {
            List<ICommand> commandList = new List<ICommand>();
            foreach (QuantityBaseEntity item in qtyList)
            {
                QuantityTreeOperation<QuantityBaseEntity> treeOperation = new QuantityTreeOperation<QuantityBaseEntity>();
                // The dictionary indexer throws KeyNotFoundException for a name that is not a key,
                // so every CatalogName must resolve here.
                item.Parent = m_catalogNameDic[item.CatalogName];


                // Same combination rule as the other inserts, except that a focused catalog
                // explicitly clears CombinationParent to null.
                if (curQty.TypeID == QuantityType.COMBINATION)
                {
                    item.CombinationParent = curQty;
                }
                else if (curQty.TypeID == QuantityType.CATALOG)
                {
                    item.CombinationParent = null;
                }
                else
                {
                    item.CombinationParent = curQty.CombinationParent;
                }
                AddChildCommand<QuantityBaseEntity> command = new AddChildCommand<QuantityBaseEntity>(treeOperation, item.Parent, item);
                commandList.Add(command);
            }

            BatchOperationCommand batchOperationCommand = new BatchOperationCommand(commandList, true);
            m_commandManager.AddCommand(batchOperationCommand);
        }



        public bool ShowCatalogForm(List<QuantityBaseEntity> qtyList)
        {
            // True when any item has a blank CatalogName or one not in m_catalogNameDic; an empty
            // list gives false. Example: names "A" (known) and "" give true.
            if (null != qtyList.Find(p => (p.CatalogName.IsBlank() || !m_catalogNameDic.ContainsKey(p.CatalogName))))
                return true;
            return false;
        }


        #region 增加子级工程量


        /// <summary>
        /// 添加子级工程量到场景
        /// </summary>
        /// <param name="newQty">添加的工程量</param>
        /// <param name="curQty">选中的工程量</param>
        private void AddChildQuantity(QuantityBaseEntity newQty, QuantityBaseEntity curQty)
        {

            // Starts from the parent the new item already carries; the branches below may replace
            // it.
            QuantityBaseEntity newParentQty = newQty.Parent;

            #region 选择工程项目划分
            // If the focused item is not a combination and sits directly under its last catalog
            // ancestor, and the new item is not a combination, that catalog is used without a
            // dialog. Otherwise only a new item with no Parent prompts the user; one with a Parent
            // keeps it.
            if (curQty.TypeID != QuantityType.COMBINATION
                && curQty.GetLastCatalogParent() != null
                && curQty.Parent == curQty.GetLastCatalogParent()
                && newQty.TypeID != QuantityType.COMBINATION)
            {
                newParentQty = curQty.GetLastCatalogParent();
            }
            else if (newQty.Parent == null)
            {
                FormCatalogSelect formCatalogSelect = new FormCatalogSelect("", m_project);
                if (formCatalogSelect.ShowDialog() == DialogResult.OK)
                {
                    newParentQty = m_catalogNameDic[formCatalogSelect.CatalogName];
                }
                else
                {
                    // Cancelling returns before any command is created.
                    return;
                }
            }

            // Stops with a message when no parent was resolved.
            if (null == newParentQty)
            {
                PopMessage.PopupMessage("选择的项目划分不存在！");
                return ;
            }
            #endregion



            #region 如果是组合单价分析规则
            // A focused combination becomes the combination parent; another non-catalog row passes
            // on its own; a catalog leaves CombinationParent unchanged.
            if (curQty.TypeID == QuantityType.COMBINATION)
            {
                newQty.CombinationParent = curQty;
            }
            else if (curQty.TypeID != QuantityType.CATALOG)
            {
                newQty.CombinationParent = curQty.CombinationParent;
            }
            #endregion

            QuantityTreeOperation<QuantityBaseEntity> treeOperation = new QuantityTreeOperation<QuantityBaseEntity>();
            newQty.Parent = newParentQty;
            // The catalog name is set after Parent is assigned, because it is derived from the new
            // placement, and before the command is queued.
            QuantityEditCommon.SetQuantityCatalogName(newQty);
            AddChildCommand<QuantityBaseEntity> command = new AddChildCommand<QuantityBaseEntity>(treeOperation, newParentQty, newQty);
            m_commandManager.AddCommand(command);

            m_c1FlexGridCombination.FindRowByUserData(newQty);

        }

        #endregion

        #region 刷新数据
        /// <summary>
        /// Rebuilds the grid rows from its data.
        /// </summary>
        public void FlushCombinQuantity()
        {
            m_c1FlexGridCombination.Populate();
        }

        /// <summary>
        /// 定位工程量
        /// </summary>
        public bool FindQuantity(Model.ProjectModel.QuantityBaseEntity qty, Model.ProjectModel.LSMEntity lsm = null)
        {
            try
            {
                // Rows are compared with Equals against qty; the first match wins and rows without
                // quantity data are skipped.
                foreach (C1.Win.C1FlexGrid.Row row in this.m_c1FlexGridCombination.Rows)
                {
                    Model.ProjectModel.QuantityBaseEntity temp = row.UserData as Model.ProjectModel.QuantityBaseEntity;
                    if (null == temp)
                    {
                        continue;
                    }
                    if (temp.Equals(qty))
                    {
                        this.m_c1FlexGridCombination.FocusedNode = row;
                        // Scrolls so the match sits about ten rows below the top: row 25 gives
                        // TopRow 15, row 7 gives -3 and so TopRow 0.
                        int index = row.Index - 10;
                        if (index > 0)
                            this.m_c1FlexGridCombination.TopRow = index;
                        else
                            this.m_c1FlexGridCombination.TopRow = 0;

                        // The detail panels are refreshed only when an lsm is passed.
                        if (lsm != null)
                        {
                            ShowQuantityInfo(qty, lsm);
                        }

                        // Every ancestor node is expanded so the focused row is visible even
                        // inside collapsed branches.
                        var node = row.Node.Parent;
                        while (null != node)
                        {
                            node.Expanded = true;
                            node = node.Parent;
                        }
                        return true;
                    }
                }

                // No matching row: the user is told and false is returned.
                PopMessage.PopupMessage("未能定位工程量！");

                return false;

            }
            catch (Exception ex)
            {
                // Any exception during the search is shown and logged, and false is returned
                // instead of propagating.
                PopMessage.PopupMessage("未能定位工程量！");
                PopMessage.WriteLog(ex);
                return false;
            }
        }
        #endregion




        #region 刷新清单、工料机列表
        /// <summary>
        /// Picks the detail panel matching the quantity type and hands it to m_ucResourceSelect.
        /// TOP, DEFINE and unlisted types change nothing.
        /// </summary>
        private void ShowQuantityInfo(Model.ProjectModel.QuantityBaseEntity curQty, Model.ProjectModel.LSMEntity lsm = null, bool isRedirect = false)
        {
            switch (curQty.TypeID)
            {
                case Base.BaseData.DefineEnum.QuantityType.TOP:
                    break;
                case Base.BaseData.DefineEnum.QuantityType.CATALOG:
                    m_ucQuantityDetail.InitControl(curQty);
                    m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail, null, null, null, false, null, null, null);
                    break;
                case Base.BaseData.DefineEnum.QuantityType.RATION:
                    // Rates use the quantity info panel, which is editable only when the rate is
                    // Editable and the interface is unlocked; every other type passes false.
                    m_ucQuantityInfo.InitControl(curQty as RationEntity, lsm);

                    m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityInfo, null, null, null, curQty.Editable && m_UIEnable, null, null, null);

                    // With isRedirect, the resource selector also jumps to the rate's code;
                    // combinations do the same with their code.
                    if (isRedirect)
                    {
                        m_ucResourceSelect.SelectRation((curQty as RationEntity).RationCode);
                    }
                    break;
                case Base.BaseData.DefineEnum.QuantityType.MATERIAL:
                    m_ucQuantityDetail.InitControl(curQty);
                    m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail, null, null, null, false, null, null, null);
                    break;
                case Base.BaseData.DefineEnum.QuantityType.EQUIPMENT:
                    m_ucQuantityDetail.InitControl(curQty);
                    m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail, null, null, null, false, null, null, null);
                    break;
                case Base.BaseData.DefineEnum.QuantityType.SINGLEFEE:
                    m_ucQuantityDetail.InitControl(curQty);
                    m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail, null, null, null, false, null, null, null);
                    break;
                case Base.BaseData.DefineEnum.QuantityType.BILL:
                    m_ucBillCalcRule.InitControl(curQty as BillEntity);
                    //特征及内容
                    m_ucBillCharacterItem.InitControl((curQty as BillEntity));
                    //工作内容
                    m_ucBillWorkContent.InitControl((curQty as BillEntity));

                    m_ucQuantityDetail.InitControl(curQty);

                    // For bills, a collect-fee table is calculated from the bill cast to
                    // CatalogEntity and shown with the work content, characteristic and
                    // calculation rule panels.
                    CollectFeeCalculate collectFeeCalculate = new CollectFeeCalculate(m_project);
                    CollectFeeEntity entity = collectFeeCalculate.CalculateFeeTable(curQty as CatalogEntity);
                    m_ucBillCollectFee.Init(entity);
                    m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail, m_ucBillWorkContent, m_ucBillCharacterItem, m_ucBillCalcRule, false, m_ucBillCollectFee, null, null);
                    break;
                case Base.BaseData.DefineEnum.QuantityType.COMBINATION:
                    m_ucQuantityDetail.InitControl(curQty);
                    m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail, null, null, null, false, null, null, null);
                    if (isRedirect)
                    {
                        m_ucResourceSelect.SelectCombinationCode(curQty.Code);
                    }
                    break;
                case QuantityType.DEFINE:
                    break;
            }
        }


        #endregion



        /// <summary>
        /// 控制工程切换锁定时工程文件中界面的锁定；
        /// </summary>
        /// <param name="project"></param>
        private void SetFormLock(ProjectEntity project)
        {
            // A null project leaves the current lock state untouched.
            if (project == null) return;

            // Only READ_WRITE authority unlocks the interface; any other authority sets m_UIEnable
            // to false, which also makes rates read-only in ShowQuantityInfo.
            m_UIEnable = project.Password.Authority == Model.ProjectModel.PasswordEntity.PassWordAuthorityType.READ_WRITE;

            #region 菜单项

            cbtMoveUp.Enabled = m_UIEnable;
            cbtMoveDown.Enabled = m_UIEnable;
            cbtDelete.Enabled = m_UIEnable;

            cbtEarthWork.Enabled = m_UIEnable;
            cbtCombinationSaveAs.Enabled = m_UIEnable;

            //锁定清单
            #region 右键菜单项
            MenuItemAddCombKey.Enabled = m_UIEnable;
            MenuItemAddRation.Enabled = m_UIEnable;
            MenuItemAddMaterial.Enabled = m_UIEnable;
            MenuItemAddEquipment.Enabled = m_UIEnable;
            MenuItemAddIndependent.Enabled = m_UIEnable;

            CMenuItemAddParentAmount.Enabled = m_UIEnable;

            CMenuItemDivideUnit.Enabled = m_UIEnable;

            toolStripMenuItem_formula.Enabled = m_UIEnable;
            toolStripMenuItem_metal.Enabled = m_UIEnable;
            toolStripMenuItem_graphics.Enabled = m_UIEnable;


            CMenuItemCut.Enabled = m_UIEnable;
            CMenuItemPaste.Enabled = m_UIEnable;
            CMenuItemDel.Enabled = m_UIEnable;
            CMenuItemRestore.Enabled = m_UIEnable;
            CMenuItemMoveUp.Enabled = m_UIEnable;
            CMenuItemMoveDown.Enabled = m_UIEnable;

            #endregion
            #endregion


            // Locking the grid itself blocks in-cell edits as well as the menu commands above.
            m_c1FlexGridCombination.AllowEditing = m_UIEnable;

            // The detail and info panels are updated without null checks, while the bill panels
            // and resource selector are checked for null first.
            m_ucQuantityDetail.UIEnable = m_UIEnable;
            m_ucQuantityInfo.UIEnable = m_UIEnable;
            //工作内容、特征、计算规则
            if (m_ucBillCalcRule != null)
            {
                m_ucBillCalcRule.UIEnable = m_UIEnable;
            }

            if (m_ucBillCharacterItem != null)
            {
                m_ucBillCharacterItem.UIEnable = m_UIEnable;
            }

            if (m_ucBillWorkContent != null)
            {
                m_ucBillWorkContent.UIEnable = m_UIEnable;
            }

            if (m_ucResourceSelect != null)
            {
                m_ucResourceSelect.UIEnable = m_UIEnable;
            }

            // Tool buttons are refreshed after m_UIEnable has its new value.
            SetToolButtonEnable();
        }



        #region toolstripMenu菜单项事件

        /// <summary>
        /// 添加组合单价分析单时选择子目录
        /// </summary>
        private void MenuItemAddCombKey_Click(object sender, EventArgs e)
        {
            // Creates a combination with the project's parent-amount and unit-division defaults.
            // On a catalog it is added as a child of it; on any other row the AddCommand is built
            // from the focused item.
            QuantityBaseEntity curQty = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;

            if (null == curQty)
                return;

            QuantityBaseEntity combinationQuantity = QuantityFactory.GetInstance(QuantityType.COMBINATION, m_project);
            combinationQuantity.HasParentAmount = m_project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
            combinationQuantity.IsDivideUnit = m_project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;

            if (curQty.TypeID == QuantityType.CATALOG)
            {
                QuantityTreeOperation<QuantityBaseEntity> treeOperation = new QuantityTreeOperation<QuantityBaseEntity>();
                AddChildCommand<QuantityBaseEntity> command = new AddChildCommand<QuantityBaseEntity>(treeOperation, curQty, combinationQuantity);
                m_commandManager.AddCommand(command);
            }
            else
            {
                QuantityTreeOperation<QuantityBaseEntity> treeOperation = new QuantityTreeOperation<QuantityBaseEntity>();
                AddCommand<QuantityBaseEntity> command = new AddCommand<QuantityBaseEntity>(treeOperation, curQty, combinationQuantity);
                m_commandManager.AddCommand(command);
            }
            // The grid moves to the new combination after the command is queued.
            m_c1FlexGridCombination.FindRowByUserData(combinationQuantity);
            m_project.IsEdit = true;
        }

        /// <summary>
        /// 添加定额
        /// </summary>
        private void MenuItemAddRation_Click(object sender, EventArgs e)
        {
            // A rate always asks for a catalog first; cancelling returns before the rate is
            // created.
            QuantityBaseEntity curQty = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;

            if (null == curQty)
                return;

            #region 新增加错误项
            QuantityBaseEntity parent = null;

            FormCatalogSelect formCatalogSelect = new FormCatalogSelect("", m_project);
            if (formCatalogSelect.ShowDialog() == DialogResult.OK)
            {
                parent = m_catalogNameDic[formCatalogSelect.CatalogName];
            }
            else
            {
                return;
            }
            #endregion

            // The new rate takes the project's parent-amount and unit-division defaults, like a
            // new combination.
            Model.ProjectModel.QuantityBaseEntity ration = Model.ProjectModel.QuantityFactory.GetInstance(QuantityType.RATION, m_project);
            ration.HasParentAmount = m_project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
            ration.IsDivideUnit = m_project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;

            // The new rate is also added to the Children of its combination parent, besides being
            // placed under the chosen catalog through the command. On a catalog row, or a row with
            // no combination parent, the rate belongs to no combination.
            if (curQty.TypeID == QuantityType.COMBINATION)
            {
                ration.CombinationParent = curQty;
                curQty.Children.Add(ration);
            }
            else if (curQty.TypeID != QuantityType.CATALOG)
            {
                ration.CombinationParent = curQty.CombinationParent;
                if (curQty.CombinationParent != null)
                {
                    curQty.CombinationParent.Children.Add(ration);
                }
            }

            QuantityTreeOperation<QuantityBaseEntity> treeOperation = new QuantityTreeOperation<QuantityBaseEntity>();
            AddChildCommand<QuantityBaseEntity> command = new AddChildCommand<QuantityBaseEntity>(treeOperation, parent, ration);
            m_commandManager.AddCommand(command);
            // The catalog name is set after the command is queued, once the rate's parent is the
            // chosen catalog.
            QuantityEditCommon.SetQuantityCatalogName(ration);

            // Focuses the new rate in the grid and marks the project as edited.
            m_c1FlexGridCombination.FindRowByUserData(ration);
            m_project.IsEdit = true;

        }
        #endregion
    }
}
