/*
 * Handlers for the combination tree grid's context menu. Most handlers start from the entity in
 * the grid's focused node and build a new entity or clone pasted ones. They link each into its
 * combination and catalog parent lists and register the insertion with m_commandManager as a
 * command. Placement in the data tree is a separate step that usually targets a catalog from
 * m_project.CatalogNameDic. After the command, the handlers set catalog names, move the grid to
 * the new row and mark the project as edited. Simpler menu items delegate to m_commonEdit or to
 * the toolbar button handlers, and column settings are stored on m_project.
 */
namespace UI.Project.QuantityEdit
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Base.BaseData;
    using Base.BaseInterface;
    using Base.BaseSetting;
    using Business.CalculateQuantity;
    using Business.Command;
    using C1.Win.C1FlexGrid;
    using UI.Project.CommonForm;
    using Model.ProjectModel;
    using QuantityType = Base.BaseData.DefineEnum.QuantityType;

    /// <summary>
    /// 工程量清单组价编辑（组价树）
    /// </summary>
    public partial class UserControlProjectCombinationEdit : BaseUserControl, IKeyDownResourcePanel
    {
        #region 组价树右键菜单的响应函数
        /// <summary>
        /// 添加清单
        /// </summary>
        /// <param name="sender">事件发起对象</param>
        /// <param name="e">事件对象</param>
        private void MenuItemBill_Click(object sender, EventArgs e)
        {
            // The focused node's UserData is the entity for that row; any node whose data is not a
            // QuantityBaseEntity gives null and the handler does nothing.
            QuantityBaseEntity quantity = this.m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (quantity == null)
            {
                return;
            }
            QuantityBaseEntity catalog = null;//选项的清单项目
            // The catalog picker runs before any entity is created, so cancelling leaves the
            // project untouched; on OK the chosen name is looked up in CatalogNameDic to get the
            // catalog entity.
            FormCatalogSelect formCatalog = new FormCatalogSelect("", m_project);
            if (formCatalog.ShowDialog() == DialogResult.OK)
            {
                catalog = m_project.CatalogNameDic[formCatalog.CatalogName];
            }
            else
            {
                return;
            }
            // The new bill takes the project-level defaults for adding the parent amount and
            // dividing by unit.
            QuantityBaseEntity newQuantity = QuantityFactory.GetInstance(QuantityType.BILL, m_project);

            newQuantity.HasParentAmount = m_project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
            newQuantity.IsDivideUnit = m_project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;

            int iIndex = 0;
            // When a bill or single fee is focused, the new bill becomes its sibling: it copies
            // both parent links and is inserted just after the focused entry in each parent's
            // list, e.g. focused at index 2 puts the new bill at index 3.
            if (quantity.TypeID == QuantityType.BILL
                 || quantity.TypeID == QuantityType.SINGLEFEE)
            {
                newQuantity.CombinationParent = quantity.CombinationParent;
                newQuantity.CombinationCatalogParent = quantity.CombinationCatalogParent;
                if (newQuantity.CombinationParent != null)
                {
                    // The index is read from the focused entry's parent list, which is the same
                    // list the new bill was just linked to, so the position lines up.
                    iIndex = quantity.CombinationParent.Children.IndexOf(quantity);
                    newQuantity.CombinationParent.Children.InsertAt(iIndex + 1, newQuantity);
                }
                if (newQuantity.CombinationCatalogParent != null)
                {
                    iIndex = quantity.CombinationCatalogParent.Children.IndexOf(quantity);
                    newQuantity.CombinationCatalogParent.Children.InsertAt(iIndex + 1, newQuantity);
                }
            }
            else
            {
                // The project node is not recorded as combination parent, so bills added directly
                // under it have a null CombinationParent and are listed only under their catalog.
                newQuantity.CombinationParent = quantity.TypeID == QuantityType.CATALOG ? null : quantity;
                // For any other non-catalog node the focused entry itself is the combination
                // parent and the new bill is appended at the end of its children;
                // CombinationCatalogParent is not set on this path.
                if (newQuantity.CombinationParent != null)
                {
                    newQuantity.CombinationParent.Children.Add(newQuantity);
                }
            }
            (newQuantity as CatalogEntity).FeeTableID = (catalog as CatalogEntity).FeeTableID;
            QuantityTreeOperation<QuantityBaseEntity> itree = new QuantityTreeOperation<QuantityBaseEntity>();
            // The combination links above only order the entry in the combination lists; in the
            // data tree the command adds the bill as a child of the chosen catalog, and
            // RefreshData names the entity for the refresh.
            AddChildCommand<QuantityBaseEntity> command = new AddChildCommand<QuantityBaseEntity>(itree, catalog, newQuantity) { RefreshData = newQuantity };
            m_commandManager.AddCommand(command);
            // Catalog name and grid focus are set after the command is added, so the new entity is
            // already in the tree when the row is searched.
            QuantityEditCommon.SetQuantityCatalogName(newQuantity);
            m_c1FlexGridCombination.FindRowByUserData(newQuantity);
            m_project.IsEdit = true;
        }

        /// <summary>
        /// 添加定额
        /// </summary>
        /// <param name="sender">事件发起对象</param>
        /// <param name="e">事件对象</param>
        private void MenuItemAddRation_Click(object sender, EventArgs e)
        {
            // Only the ration entity is built here; where it goes and how it is registered is left
            // to m_commonEdit.
            QuantityBaseEntity quota = QuantityFactory.GetInstance(QuantityType.RATION, m_project);
            m_commonEdit.MenuItemAddRation(quota);
        }

        /// <summary>
        /// 添加材料
        /// </summary>
        /// <param name="sender">事件发起对象</param>
        /// <param name="e">事件对象</param>
        private void MenuItemAddMaterial_Click(object sender, EventArgs e)
        {
            // Same pattern as rations: the factory builds the entity and m_commonEdit places it.
            QuantityBaseEntity material = QuantityFactory.GetInstance(QuantityType.MATERIAL, m_project);
            m_commonEdit.MenuItemAddMaterial(material);
        }

        /// <summary>
        /// 添加机械
        /// </summary>
        /// <param name="sender">事件发起对象</param>
        /// <param name="e">事件对象</param>
        private void MenuItemAddEquipment_Click(object sender, EventArgs e)
        {
            // The local is named material but holds an EQUIPMENT entity, which is passed to the
            // equipment add routine.
            QuantityBaseEntity material = QuantityFactory.GetInstance(QuantityType.EQUIPMENT, m_project);
            m_commonEdit.MenuItemAddEquipment(material);
        }

        /// <summary>
        /// 添加独立费子目
        /// </summary>
        /// <param name="sender">事件发起对象</param>
        /// <param name="e">事件对象</param>
        private void MenuItemAddIndependent_Click(object sender, EventArgs e)
        {
            QuantityBaseEntity quantity = this.m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (quantity == null)
            {
                return;
            }
            // A single fee entry is created with the same project defaults that new bills get.
            QuantityBaseEntity newQuantity = QuantityFactory.GetInstance(QuantityType.SINGLEFEE, m_project);

            newQuantity.HasParentAmount = m_project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
            newQuantity.IsDivideUnit = m_project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;


            QuantityTreeOperation<QuantityBaseEntity> itree = new QuantityTreeOperation<QuantityBaseEntity>();
            QuantityBaseEntity catalog = null;//选项的清单项目
            FormCatalogSelect formCatalog = new FormCatalogSelect("", m_project);
            if (formCatalog.ShowDialog() == DialogResult.OK)
            {
                // As with bills, cancelling the catalog picker ends the handler before the entry
                // is linked anywhere.
                catalog = m_project.CatalogNameDic[formCatalog.CatalogName];
            }
            else
            {
                return;
            }
            // The entry takes the chosen catalog's name, and its code is generated from that
            // catalog's speciality type before any linking.
            newQuantity.CatalogName = catalog.CatalogName;
            m_commonEdit.SetSingleFeeCode(newQuantity as SingleFeeEntity, catalog.SpecialityType);
            int iIndex = 0;
            // Sibling placement works as for new bills: both parents are copied from the focused
            // bill or single fee and the entry goes right after it in each list.
            if (quantity.TypeID == QuantityType.BILL
                || quantity.TypeID == QuantityType.SINGLEFEE)
            {
                newQuantity.CombinationParent = quantity.CombinationParent;
                newQuantity.CombinationCatalogParent = quantity.CombinationCatalogParent;
                if (newQuantity.CombinationParent != null)
                {
                    iIndex = quantity.CombinationParent.Children.IndexOf(quantity);
                    newQuantity.CombinationParent.Children.InsertAt(iIndex + 1, newQuantity);
                }
                if (newQuantity.CombinationCatalogParent != null)
                {
                    iIndex = quantity.CombinationCatalogParent.Children.IndexOf(quantity);
                    newQuantity.CombinationCatalogParent.Children.InsertAt(iIndex + 1, newQuantity);
                }
            }
            else
            {
                // Only an item node becomes the combination parent and receives the new entry as a
                // child. Other non-bill nodes leave it null, and the entry is listed only under its
                // catalog.
                newQuantity.CombinationParent = quantity.TypeID == QuantityType.COMBINATION ? quantity : null;
                // On this path the catalog parent is copied from the focused node, but the entry
                // is only added to the combination parent's list, and only when that parent was
                // set.
                newQuantity.CombinationCatalogParent = quantity.CombinationCatalogParent;
                if (newQuantity.CombinationParent != null)
                {
                    newQuantity.CombinationParent.Children.Add(newQuantity);
                }
            }
            // The tree parent is the chosen catalog, the same as when adding a bill.
            AddChildCommand<QuantityBaseEntity> command = new AddChildCommand<QuantityBaseEntity>(itree, catalog, newQuantity) { RefreshData = newQuantity };
            m_commandManager.AddCommand(command);
            QuantityEditCommon.SetQuantityCatalogName(newQuantity);

            this.m_c1FlexGridCombination.FindRowByUserData(newQuantity);
            m_project.IsEdit = true;
        }

        /// <summary>
        /// 添加清单子项
        /// </summary>
        /// <param name="sender">事件发起对象</param>
        /// <param name="e">事件对象</param>
        private void MenuItemAddIndependentBill_Click(object sender, EventArgs e)
        {
            QuantityBaseEntity quantity = this.m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (quantity == null)
            {
                return;
            }

            // A bill sub-item is a SINGLEFEE entity; what differs from
            // MenuItemAddIndependent_Click is where it is attached.
            QuantityBaseEntity newQuantity = QuantityFactory.GetInstance(QuantityType.SINGLEFEE, m_project);

            newQuantity.HasParentAmount = m_project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
            newQuantity.IsDivideUnit = m_project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;

            QuantityTreeOperation<QuantityBaseEntity> itree = new QuantityTreeOperation<QuantityBaseEntity>();
            //当当前节点为清单
            if (quantity.TypeID == QuantityType.BILL)
            {
                // When a bill is focused and IsReBuildBillCode is on, the bill is marked
                // non-standard before the sub-item is added to it.
                if (SystemPathConfig.IsReBuildBillCode)
                {
                    (quantity as BillEntity).IsStandard = false;
                }
                // The sub-item's code comes from the focused bill's speciality type, and the
                // command adds it as a child of that bill.
                m_commonEdit.SetSingleFeeCode(newQuantity as SingleFeeEntity, quantity.SpecialityType);
                AddChildCommand<QuantityBaseEntity> command = new AddChildCommand<QuantityBaseEntity>(itree, quantity, newQuantity) { RefreshData = newQuantity };
                m_commandManager.AddCommand(command);
            }
            else
            {
                // For a non-bill node the owning bill is found by GetBelongBillQuantity; if there
                // is none, the standard flag and the code are both left alone.
                BillEntity bill = quantity.GetBelongBillQuantity();
                if (bill != null && SystemPathConfig.IsReBuildBillCode)
                {
                    bill.IsStandard = false;
                }
                if (bill != null)
                {
                    m_commonEdit.SetSingleFeeCode(newQuantity as SingleFeeEntity, bill.SpecialityType);
                }
                // This branch uses AddCommand with the focused entity instead of AddChildCommand
                // with a bill.
                AddCommand<QuantityBaseEntity> command = new AddCommand<QuantityBaseEntity>(itree, quantity, newQuantity) { RefreshData = newQuantity };
                m_commandManager.AddCommand(command);
            }
            QuantityEditCommon.SetQuantityCatalogName(newQuantity);
            this.m_c1FlexGridCombination.FindRowByUserData(newQuantity);
            m_project.IsEdit = true;
        }

        /// <summary>
        /// 剪切
        /// </summary>
        /// <param name="sender">事件发起对象</param>
        /// <param name="e">事件对象</param>
        private void CMenuItemCut_Click(object sender, EventArgs e)
        {
            // Cut and copy store entities under STORE_BILL_QUANTITY, the same key the paste
            // handler reads.
            m_commonEdit.CutQuantity(DataStorageManage.STORE_BILL_QUANTITY);
        }

        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="sender">事件发起对象</param>
        /// <param name="e">事件对象</param>
        private void CMenuItemCopy_Click(object sender, EventArgs e)
        {
            m_commonEdit.CopyQuantity(DataStorageManage.STORE_BILL_QUANTITY);
            // After copying, the toolbar button states are recomputed to match the new storage
            // contents.
            this.SetToolButtonEnable();
        }

        /// <summary>
        /// 粘贴
        /// </summary>
        /// <param name="sender">事件发起对象</param>
        /// <param name="e">事件对象</param>
        private void CMenuItemPaste_Click(object sender, EventArgs e)
        {
            //允许 项目->项目 子节点->向下 子节点->向上
            DataStorageItem dataStorage = DataStorageManage.GetDataStorage(DataStorageManage.STORE_BILL_QUANTITY);
            // The focused entity is the paste target; every branch below is chosen from its TypeID
            // and the types of the pasted entities.
            QuantityBaseEntity curQuantity = this.m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;


            // The stored entities are not inserted themselves: each one is cloned, and the clone
            // has its marks cleared and its settlement lock removed. The clone is also bound to
            // this project through SetChildrenProject.
            List<QuantityBaseEntity> pasteQuantity = QuantityEditCommon.GetQuantityFromStorage(dataStorage);
            List<QuantityBaseEntity> q = new List<QuantityBaseEntity>();

            foreach (QuantityBaseEntity item in pasteQuantity)
            {
                QuantityBaseEntity p = item;
                QuantityBaseEntity temp = p.Clone() as QuantityBaseEntity;

                m_commonEdit.ClearMark(temp);

                if (temp.IsSettlementLock)//　复制与栓月刷定相关
                {
                    QuantityEditCommon.SetQuantitySettlementLock(temp, false);
                }

                m_commonEdit.SetChildrenProject(temp, m_project);
 
                q.Add(temp);
            }

            // Codes for single fee entries and equipment mix rates are recomputed over the whole
            // cloned list before any command is built.
            m_commonEdit.SetSingleFeeCodeInList(q);//专设置造价指标大类的的编码

            // The first clone stands for the whole list in most type checks below; only the
            // bill-target branches scan every item with Find.
            QuantityBaseEntity pasteQ = q[0];//用于做判断
            //刷新机械混合系数
            m_commonEdit.RefreshEquipmentMixRate(q);

            // Branches that build per-item commands collect them here and wrap them in one
            // BatchOperationCommand, so a paste is registered as a single command.
            List<ICommand> paste = new List<ICommand>();//将数据批量插入

            BatchOperationCommand command = null;
            QuantityTreeOperation<QuantityBaseEntity> itree = new QuantityTreeOperation<QuantityBaseEntity>();
            //粘贴到标准分部下
            if (curQuantity.TypeID == QuantityType.CATALOG)
            {
                // Under a catalog only two cases are accepted: combination items into the catalog
                // named "标准设计", and bills or single fees into the one named "其他". Anything else
                // shows a message and returns.
                if (pasteQ.TypeID == QuantityType.COMBINATION && curQuantity.Name == "标准设计")
                {
                    AddChildCommand<QuantityBaseEntity> iCommand = null;
                    foreach (QuantityBaseEntity item in q)
                    {
                        QuantityBaseEntity p = item;

                        // Each combination item is added under the target catalog, then each of
                        // its children is added under its own catalog, resolved by GetCatalogName,
                        // with the fee table set first. The list therefore holds each item
                        // followed by its children.
                        iCommand = new AddChildCommand<QuantityBaseEntity>(itree, curQuantity, p);
                        paste.Add(iCommand);

                        foreach (QuantityBaseEntity child in p.Children)
                        {
                            QuantityEditCommon.SetBillFeeTableID(child, m_project.CatalogNameDic[child.GetCatalogName()] as CatalogEntity);
                            iCommand = new AddChildCommand<QuantityBaseEntity>(itree, m_project.CatalogNameDic[child.GetCatalogName()], child);

                            paste.Add(iCommand);
                        }
                    }

                    command = new BatchOperationCommand(paste, true);
                    command.RefreshData = q;
                    m_commandManager.AddCommand(command);

                }
                else if ((pasteQ.TypeID == QuantityType.BILL || pasteQ.TypeID == QuantityType.SINGLEFEE) && curQuantity.Name == "其他")
                {
                    foreach (QuantityBaseEntity item in q)
                    {
                        QuantityBaseEntity p = item;

                        // Each pasted bill's tree parent is resolved from its own CatalogName. Its
                        // combination catalog parent is the second child of the project's
                        // CombinationQuantityTable, and the bill is appended to that list.
                        p.Parent = m_project.CatalogNameDic[p.CatalogName];
                        p.CombinationCatalogParent = m_project.CombinationQuantityTable.Children[1];
                        p.CombinationCatalogParent.Children.Add(p);
                        QuantityEditCommon.SetBillFeeTableID(p, p.Parent as CatalogEntity);
                        AddChildCommand<QuantityBaseEntity> iCommand = null;
                        iCommand = new AddChildCommand<QuantityBaseEntity>(itree, p.Parent, p);

                        paste.Add(iCommand);
                    }

                    command = new BatchOperationCommand(paste, true);
                    command.RefreshData = q;
                    m_commandManager.AddCommand(command);
                }
                else
                {
                    PopMessage.PopupMessage("不能粘贴在此处！");
                    return;
                }
            }
            else if (curQuantity.TypeID == QuantityType.COMBINATION)
            {
                // On a combination item, pasted bills and single fees are appended to its
                // children; in the data tree each is still added under its own catalog.
                if (pasteQ.TypeID == QuantityType.BILL || pasteQ.TypeID == QuantityType.SINGLEFEE)
                {
                    foreach (QuantityBaseEntity item in q)
                    {
                        QuantityBaseEntity p = item;

                        p.Parent = m_project.CatalogNameDic[p.CatalogName];
                        p.CombinationParent = curQuantity;
                        p.CombinationParent.Children.Add(p);
                        QuantityEditCommon.SetBillFeeTableID(p, p.Parent as CatalogEntity);
                        AddChildCommand<QuantityBaseEntity> iCommand = null;
                        iCommand = new AddChildCommand<QuantityBaseEntity>(itree, p.Parent, p);

                        paste.Add(iCommand);
                    }

                    command = new BatchOperationCommand(paste, true);
                    command.RefreshData = q;
                    m_commandManager.AddCommand(command);
                }
                else if (pasteQ.TypeID == QuantityType.COMBINATION)
                {
                    AddChildCommand<QuantityBaseEntity> iCommand = null;
                    // Combination items are walked from last to first, and each one's children
                    // follow it in the command list, e.g. q = [A, B] gives B, B's children, A, A's
                    // children.
                    for (int i = q.Count - 1; i >= 0; i--)
                    {
                        QuantityBaseEntity p = q[i];

                        AddCommand<QuantityBaseEntity> iCommand1 = new AddCommand<QuantityBaseEntity>(itree, curQuantity, p);

                        paste.Add(iCommand1);//第一个定额在前面

                        foreach (QuantityBaseEntity items in p.Children)
                        {
                            QuantityBaseEntity item = items;

                            // Here the child's catalog is resolved through CatalogName, whereas
                            // the "标准设计" branch uses GetCatalogName().
                            QuantityEditCommon.SetBillFeeTableID(item, m_project.CatalogNameDic[item.CatalogName] as CatalogEntity);
                            iCommand = new AddChildCommand<QuantityBaseEntity>(itree, m_project.CatalogNameDic[item.CatalogName], item);
                            paste.Add(iCommand);//定额的子集插在所有定额之后
                        }


                    }


                    command = new BatchOperationCommand(paste, true);
                    command.RefreshData = q;
                    m_commandManager.AddCommand(command);
                }
                else
                {
                    PopMessage.PopupMessage("不能粘贴在此处！");
                    return;
                }
            }
            else if (curQuantity.TypeID == QuantityType.SINGLEFEE && curQuantity.Parent.TypeID != QuantityType.BILL
                || curQuantity.TypeID == QuantityType.BILL)
            {
                //独立费-清单(含子清单)
                if (q.Find(p => p.TypeID != QuantityType.BILL && p.TypeID != QuantityType.SINGLEFEE) == null)
                {
                    // If every pasted entity is a bill or single fee, each becomes a sibling of
                    // the target and inherits its combination and catalog parents.
                    for (int i = 0; i < q.Count; i++)
                    {
                        QuantityBaseEntity p = q[i];
                        p.CombinationParent = curQuantity.CombinationParent;
                        p.CombinationCatalogParent = curQuantity.CombinationCatalogParent;
                        //要考虑锁定：插在锁定之下，并不是完全插在子目项之下
                        if (p.CombinationCatalogParent != null
                            && curQuantity.CombinationCatalogParent.Children.Contains(curQuantity))
                        {
                            //　插在选中的项之下
                            int index = curQuantity.CombinationCatalogParent.Children.IndexOf(curQuantity);
                            //　如果项之下有锁定，找到锁定的位置
                            int lockindex = index + 1;
                            // Settlement-locked entries directly after the target are skipped.
                            // E.g. target at 3 with locked entries at 4 and 5 and an unlocked one
                            // at 6 gives lockindex 6, and the i-th pasted entity goes to 6 + i,
                            // which keeps the pasted order.
                            while (curQuantity.CombinationCatalogParent.Children.Count > lockindex &&
                                curQuantity.CombinationCatalogParent.Children[lockindex].IsSettlementLock)
                            {
                                lockindex++;
                            }

                            // lockindex is recomputed for each item, but the + i offset keeps
                            // later items after earlier ones.
                            p.CombinationCatalogParent.Children.InsertAt(lockindex + i, p);
                        }
                        if (p.CombinationParent != null
                            && curQuantity.CombinationParent.Children.Contains(curQuantity))
                        {
                            int index = curQuantity.CombinationParent.Children.IndexOf(curQuantity);
                            // The combination list has no lock skipping: with the target at 3, the
                            // pasted entities go to 4, 5 and so on.
                            p.CombinationParent.Children.InsertAt(index + i + 1, p);
                        }

                        // Each entity is then attached in the data tree under the catalog named by
                        // its CatalogName, after its fee table is set from that catalog.
                        p.Parent = m_project.CatalogNameDic[p.CatalogName];
                        QuantityEditCommon.SetBillFeeTableID(p, p.Parent as CatalogEntity);
                        AddChildCommand<QuantityBaseEntity> iCommand = null;
                        iCommand = new AddChildCommand<QuantityBaseEntity>(itree, p.Parent, p);

                        paste.Add(iCommand);


                    }

                    command = new BatchOperationCommand(paste, true);
                    command.RefreshData = q;
                    m_commandManager.AddCommand(command);
                }
                else
                {
                    //是项目就不能粘贴
                    if (pasteQ.TypeID == QuantityType.COMBINATION)
                    {
                        // A mixed list whose first entity is a combination item is rejected.
                        PopMessage.PopupMessage("不能粘贴在此处！");
                        return;
                    }
                    // Otherwise the mixed list goes to one BatchAddCommand with the flag true; the
                    // single fee and resource targets below pass false.
                    BatchAddCommand<QuantityBaseEntity> command1 = new BatchAddCommand<QuantityBaseEntity>(q, curQuantity, true);
                    command1.RefreshData = q;
                    m_commandManager.AddCommand(command1);
                }

            }
            else if (curQuantity.TypeID == QuantityType.SINGLEFEE && curQuantity.Parent.TypeID == QuantityType.BILL)
            {
                //独立费的上级是清单
                if (q.Find(p => p.TypeID == QuantityType.BILL) == null)
                {
                    // A single fee whose parent is a bill accepts any pasted list that contains no
                    // bill.
                    BatchAddCommand<QuantityBaseEntity> command1 = new BatchAddCommand<QuantityBaseEntity>(q, curQuantity, false);
                    command1.RefreshData = q;
                    m_commandManager.AddCommand(command1);
                }
                else
                {
                    // Rejecting the paste here adds no command.
                    PopMessage.PopupMessage("复制的数据中包含清单，清单不能粘贴到清单子级中！");
                    return;
                }
            }
            else
            {
                //目的地是工料机类型
                //1：是项目不可以粘贴
                //2：是清单不可以粘贴
                if (pasteQ.TypeID == QuantityType.BILL || pasteQ.TypeID == QuantityType.COMBINATION)
                {
                    // Any other target, such as a ration or resource row, rejects the paste when
                    // the first pasted entity is a bill or a combination item.
                    PopMessage.PopupMessage("不能粘贴在此处！");
                    return;
                }
                BatchAddCommand<QuantityBaseEntity> command1 = new BatchAddCommand<QuantityBaseEntity>(q, curQuantity, false);
                command1.RefreshData = q;
                m_commandManager.AddCommand(command1);
            }

            // Catalog names are set on all clones only after the command is registered; then the
            // grid moves to the first pasted entity.
            QuantityEditCommon.SetQuantityCatalogName(q);//同时设置树上类取材料机械材料指标时的工程类

            m_c1FlexGridCombination.FindRowByUserData(pasteQ);
        }

        /// <summary>
        /// 还原
        /// </summary>
        /// <param name="sender">事件发起对象</param>
        /// <param name="e">事件对象</param>
        private void CMenuItemRestore_Click(object sender, EventArgs e)
        {
            QuantityBaseEntity curQuantity = this.m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;

            // The focused entity is treated as a ration, and its RationCode is passed so
            // m_commonEdit can replace it by that code.
            m_commonEdit.ReplaceQuantityByCode(curQuantity, (curQuantity as RationEntity).RationCode);
        }

        /// <summary>
        /// 上移
        /// </summary>
        /// <param name="sender">事件发起对象</param>
        /// <param name="e">事件对象</param>
        private void CMenuItemMoveUp_Click(object sender, EventArgs e)
        {
            // Move up, move down and delete reuse the toolbar button handlers, so the menu and the
            // buttons share one code path.
            this.cbtMoveUp_Click(sender, e);
        }

        /// <summary>
        /// 下移
        /// </summary>
        /// <param name="sender">事件发起对象</param>
        /// <param name="e">事件对象</param>
        private void CMenuItemMoveDown_Click(object sender, EventArgs e)
        {
            this.cbtMoveDown_Click(sender, e);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender">事件发起对象</param>
        /// <param name="e">事件对象</param>
        private void CMenuItemDel_Click(object sender, EventArgs e)
        {
            this.cbtDelete_Click(sender, e);
        }

        /// <summary>
        /// 添加父节点价格
        /// </summary>
        /// <param name="sender">事件发起对象</param>
        /// <param name="e">事件对象</param>
        private void CMenuItemAddParentAmount_Click(object sender, EventArgs e)
        {
            // Like the other handlers, a focused row without an entity does nothing.
            QuantityBaseEntity curQuantity = this.m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (curQuantity == null)
            {
                return;
            }

            m_commonEdit.AddParentAmount(curQuantity);
        }

        /// <summary>
        /// 设置列属性菜单相应处理
        /// </summary>
        /// <param name="sender">事件发起对象</param>
        /// <param name="e">事件对象</param>
        private void CMenuItemSetColumn_Click(object sender, EventArgs e)
        {
            //初始化列属性的排列
            if (m_project.CombinationColumnFoumatList.Count == 0) //初始化的列表数据
            {
                // On first use the project's column format list is empty, so it is seeded from the
                // grid's current columns before the dialog opens.
                foreach (DefineColumn item in m_c1FlexGridCombination.ColumnList)
                {
                    m_project.CombinationColumnFoumatList.Add(item);
                }
            }
            // The dialog edits a Clone() of the list and also gets the current frozen count; the
            // project's list is replaced only on OK, followed by a grid rebuild.
            UI.Project.CommonForm.FormSetColumn frmSetColumn = new UI.Project.CommonForm.FormSetColumn(m_project.CombinationColumnFoumatList.Clone(), this.m_c1FlexGridCombination.Cols.Frozen, this.InitialRightColumn());

            if (frmSetColumn.ShowDialog() == DialogResult.OK)
            {
                m_project.CombinationColumnFoumatList = frmSetColumn.ColumnList;
                //刷新列列表
                this.RefreshColumnList(frmSetColumn.FrozenIndex);
            }

        }

        private void CMenuItemSetQuantityPrecision_Click(object sender, EventArgs e)
        {
            FormQuantityPrecisionSet frmSetPrecision = new FormQuantityPrecisionSet(m_project);
            // The precision dialog reports success with DialogResult.Yes rather than OK, and only
            // then is the grid repopulated.
            if (frmSetPrecision.ShowDialog() == DialogResult.Yes)
            {
                m_c1FlexGridCombination.Populate(false, false);
            }
        }

        private void CMenuItemMoveInRation_Click(object sender, EventArgs e)
        {
            // Moving materials into a ration is handled entirely by m_commonEdit.
            m_commonEdit.MoveMaterialToRation();
        }

        /// <param name="iFrozenIndex">冻结排列</param>
        private void RefreshColumnList(int iFrozenIndex)
        {
            // The saved column formats are applied to the grid's columns first. The frozen index
            // is then stored on the project and copied to the grid, so both hold the same value.
            this.m_commonEdit.SetColumnInfo(this.m_c1FlexGridCombination.ColumnList, m_project.CombinationColumnFoumatList);

            this.m_project.CombinationColumnFrozenIndex = iFrozenIndex;
            this.m_c1FlexGridCombination.Cols.Frozen = this.m_project.CombinationColumnFrozenIndex;

            // The tree column is the one bound to "Name"; a negative result means no such column.
            this.m_c1FlexGridCombination.ShowTreeColIndex = m_commonEdit.GetNameColumnIndex(this.m_c1FlexGridCombination.ColumnList, "Name");
            if (this.m_c1FlexGridCombination.ShowTreeColIndex < 0)
            {
                // When there is no Name column, the fallback evaluates to 4.
                this.m_c1FlexGridCombination.ShowTreeColIndex = 2 + 0 + 2;//默认是在固定列以下的2列的名称
            }

            // Because InitialControl runs after the column list, frozen count and tree column are
            // set, it uses the new settings.
            this.m_c1FlexGridCombination.InitialControl(false);

            // After the rebuild, the cell at row 2, column 5 is selected and the toolbar buttons
            // are updated for it.
            this.m_c1FlexGridCombination.Select(2, 5);
            
            this.SetToolButtonEnable();
        }

        /// <summary>
        /// 用右键菜单关闭材料机械
        /// </summary>
        /// <param name="sender">事件发起对象</param>
        /// <param name="e">事件对象</param>
        private void CMenuItemDisplayResPanel_Click(object sender, EventArgs e)
        {
            // The menu item and the key handler share OnKeyDown, so both close the resource panel
            // the same way.
            OnKeyDown();
        }
        /// <summary>
        /// 关闭材料机械
        /// </summary>
        public void OnKeyDown()
        {
            // Closing is done by running the hide picture box's click handler with null event
            // args, and only if that picture box exists.
            if (m_pictureBoxHide != null)
            {
                PictureBoxHide_Click(m_pictureBoxHide, null);
            }
        }

        private void CMenuItemDivideUnit_Click(object sender, EventArgs e)
        {
            QuantityBaseEntity curQuantity = this.m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (curQuantity == null)
            {
                return;
            }

            // Dividing by unit is delegated to m_commonEdit for the focused entity, and nothing
            // happens when there is none.
            m_commonEdit.DivideUnit(curQuantity);
        }
        #endregion 组价树右键菜单的响应函数
    }
}
