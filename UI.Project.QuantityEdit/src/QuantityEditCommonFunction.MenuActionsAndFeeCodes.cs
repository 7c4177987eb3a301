/*
 * Handles context-menu and in-place editing actions on the quantity tree grid, along with column
 * layout and fee-code helpers. Most edit actions read the focused or visibly selected rows of
 * m_c1FlexGrid. They wrap the change in a command, or in a BatchOperationCommand carrying
 * RefreshData, and hand it to m_commandManager so it can be reversed. Many of them then set
 * m_project.IsEdit. Insert actions copy defaults from the project's property info into the new
 * entity before its command runs. When SystemPathConfig.IsReBuildBillCode is set, they clear
 * IsStandard on the affected bill. Fee-code helpers resolve a specialty for single fees from the
 * caller or from catalog names, and GetLastSingleFeeNum builds the next code from the highest
 * numeric suffix among existing single fees.
 */
using System;
using System.Collections.Generic;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using UI.ResourceManager;
using Model.ProjectModel;
using C1.Win.C1FlexGrid;
using System.Data;
using Model.FeeTableModel;
using Plugin.TypicalCostPlugin;
using Model.CommonModel;
using Base.BaseSetting;
using System.Windows.Forms;
using Business.Command;
using Base.BaseInterface;
using Model.ResourceModel;
using Business.CalculateQuantity;
using Business.CalculateFeeTable;
using System.Linq;

namespace UI.Project.QuantityEdit
{
    public partial class QuantityEditCommonFunction
    {
        //清单结构图平行复制
        public void BillCharacterItemPaste(BillCharacterItemEntity curCharacterItem, List<BillCharacterItemEntity> qtyListOriginal)
        {
            // Pasting targets whichever row is focused in the grid; with no quantity on that row
            // the method returns before any command is built.
            QuantityBaseEntity curQty = m_c1FlexGrid.FocusedNode.UserData as QuantityBaseEntity;
            List<BillCharacterItemEntity> listCharacter = null;
            if (curQty == null)
                return;
            // Anything that is not a bill is cast as a single fee. A focused row of another type
            // pastes nothing.
            if (curQty.TypeID == QuantityType.BILL)
            {
                // For a focused bill, the ADD commands act on the bill's own CharacterItemList.
                listCharacter = (curQty as BillEntity).CharacterItemList;
            }
            else
            {
                SingleFeeEntity singleFee = curQty as SingleFeeEntity;
                if (singleFee == null)
                    return;
                listCharacter = singleFee.CharacterItemList;
            }
            ListOperationCommand<BillCharacterItemEntity> listOpertionCommand = null;
            List<ICommand> listCommand = new List<ICommand>();
            // The source list is walked from its last item back to its first, and every ADD
            // command gets the same curCharacterItem as its anchor and the focused quantity as
            // owner.
            for (int i = qtyListOriginal.Count - 1; i >= 0; i--)
            {
                BillCharacterItemEntity pasteRation = qtyListOriginal[i];
                listOpertionCommand = new ListOperationCommand<BillCharacterItemEntity>(
                    ListOperationCommand<BillCharacterItemEntity>.OprrateType.ADD, listCharacter, curCharacterItem, pasteRation, curQty);
                listCommand.Add(listOpertionCommand);
            }
            // All ADD commands go into one batch, so the whole paste is a single step for the
            // command manager.
            BatchOperationCommand batchCommandAddEquip = new BatchOperationCommand(listCommand, true);
            batchCommandAddEquip.RefreshData = curQty;
            m_commandManager.AddCommand(batchCommandAddEquip);
        }

        //直接编辑
        public void BillInfoValyeChange(string flag, string newValue, string oldValue, object curObj)
        {
            QuantityBaseEntity curQty = m_c1FlexGrid.FocusedNode.UserData as QuantityBaseEntity;
            CommonChangeValueOperation changeValueOpertion = new CommonChangeValueOperation();
            // The change to the field named by flag is wrapped in a ChangeBillValueCommand holding
            // both old and new text, so the command manager can apply it and later reverse it;
            // curObj is the object edited, curQty the focused row.
            ChangeBillValueCommand changeValueCommond = new ChangeBillValueCommand(
                (IChangeValueOperation)changeValueOpertion, curObj, flag, oldValue, newValue, curQty);
            m_commandManager.AddCommand(changeValueCommond);

            // After the command runs, the focused quantity is looked up in the grid again so focus
            // returns to its row.
            m_c1FlexGrid.FindRowByUserData(curQty);

            m_project.IsEdit = true;

        }

        //增加上级金额
        /// <summary>
        /// 增加上级金额
        /// </summary>
        /// <param name="curQty"></param>
        public void AddParentAmount(QuantityBaseEntity curQty)
        {
            ChangeFormulaOperation changeFormulaOpertion = new ChangeFormulaOperation();
            List<ICommand> commandList = new List<ICommand>();

            // The new value is curQty's current flag and the old value its negation, so curQty
            // must already hold the toggled state when this is called; HasParentAmount true gives
            // new "True" and old "False".
            string lastHasParentAmount = (!curQty.HasParentAmount).ToString();
            string hasParentAmount = curQty.HasParentAmount.ToString();
            List<QuantityBaseEntity> refreshQtyList = new List<QuantityBaseEntity>();
            // Every visibly selected row receives the same new value taken from curQty, not its
            // own flag flipped.
            foreach (C1.Win.C1FlexGrid.Row selectRow in m_c1FlexGrid.VisableSelected)
            {
                QuantityBaseEntity selectedQty = selectRow.UserData as QuantityBaseEntity;
                refreshQtyList.Add(selectedQty);
                BillEntity bill = selectedQty.GetBelongBillQuantity();
                // With bill codes being rebuilt, changing any row under a bill marks that bill
                // non-standard; this is assigned directly, outside the command.
                if (bill != null && SystemPathConfig.IsReBuildBillCode)
                {
                    bill.IsStandard = false;
                }
                ChangeValueCommand hasParentAmountCommand =
                    new ChangeValueCommand(changeFormulaOpertion, selectedQty, "HasParentAmount", hasParentAmount, lastHasParentAmount);
                commandList.Add(hasParentAmountCommand);

            }
            //批量操作对象
            BatchOperationCommand batchCommand = new BatchOperationCommand(commandList, true);
            // One batch turns the multi-row change into a single command, with every changed row
            // listed for refresh.
            batchCommand.RefreshData = refreshQtyList;
            m_commandManager.AddCommand(batchCommand);
            m_project.IsEdit = true;
        }

        /// <summary>
        /// 是否分摊减项
        /// </summary>
        /// <param name="curQty"></param>
        public void DivideUnit(QuantityBaseEntity curQty)
        {
            ChangeFormulaOperation changeFormulaOpertion = new ChangeFormulaOperation();
            List<ICommand> commandList = new List<ICommand>();

            // Same scheme as AddParentAmount for IsDivideUnit: new value from curQty.IsDivideUnit,
            // old value its negation, so the flag must already be toggled.
            string lastIsDivideUnit = (!curQty.IsDivideUnit).ToString();
            string hasDivideUnit = curQty.IsDivideUnit.ToString();
            List<QuantityBaseEntity> refreshQtyList = new List<QuantityBaseEntity>();
            // Each visibly selected row gets curQty's value, and its owning bill is marked
            // non-standard when codes are rebuilt.
            foreach (C1.Win.C1FlexGrid.Row selectRow in m_c1FlexGrid.VisableSelected)
            {
                QuantityBaseEntity selectedQty = selectRow.UserData as QuantityBaseEntity;
                refreshQtyList.Add(selectedQty);
                BillEntity bill = selectedQty.GetBelongBillQuantity();
                if (bill != null && SystemPathConfig.IsReBuildBillCode)
                {
                    bill.IsStandard = false;
                }
                ChangeValueCommand hasParentAmountCommand =
                    new ChangeValueCommand(changeFormulaOpertion, selectedQty, "IsDivideUnit", hasDivideUnit, lastIsDivideUnit);
                commandList.Add(hasParentAmountCommand);

            }
            //批量操作对象
            BatchOperationCommand batchCommand = new BatchOperationCommand(commandList, true);
            // The batch makes the change to all selected rows one command.
            batchCommand.RefreshData = refreshQtyList;
            m_commandManager.AddCommand(batchCommand);
            m_project.IsEdit = true;
        }

        //清单插入定额
        public void MenuItemAddRation(QuantityBaseEntity ration)
        {
            QuantityBaseEntity curQty = m_c1FlexGrid.FocusedNode.UserData as QuantityBaseEntity;
            if (curQty == null)
                return;
            // The new ration takes its HasParentAmount and IsDivideUnit defaults from the project
            // properties before the insert command is built.
            ration.HasParentAmount = m_project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
            //增加分摊项目
            ration.IsDivideUnit = m_project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;//s空 0 false 非空 1 true
            // Under a bill or catalog the ration becomes a child of the focused row; under any
            // other row type it goes through AddCommand with the focused row as reference, and the
            // bill that owns that row is the one marked non-standard.
            if (curQty.TypeID == QuantityType.BILL || curQty.TypeID == QuantityType.CATALOG)
            {
                if (curQty.TypeID == QuantityType.BILL && SystemPathConfig.IsReBuildBillCode)
                {
                    (curQty as BillEntity).IsStandard = false;
                }
                //清单直接插入定额
                QuantityTreeOperation<QuantityBaseEntity> operation = new QuantityTreeOperation<QuantityBaseEntity>();
                AddChildCommand<QuantityBaseEntity> addCommand = new AddChildCommand<QuantityBaseEntity>(
                    operation, curQty, ration);
                addCommand.RefreshData = ration;
                m_commandManager.AddCommand(addCommand);

            }
            else
            {
                //定额直接插入定额
                BillEntity bill = curQty.GetBelongBillQuantity();
                if (bill != null && SystemPathConfig.IsReBuildBillCode)
                {
                    bill.IsStandard = false;
                }
                QuantityTreeOperation<QuantityBaseEntity> operation = new QuantityTreeOperation<QuantityBaseEntity>();
                AddCommand<QuantityBaseEntity> addCommand = new AddCommand<QuantityBaseEntity>(operation, curQty, ration);
                addCommand.RefreshData = ration;
                m_commandManager.AddCommand(addCommand);

            }
            // Focus moves to the inserted ration's row once the command has run.
            m_c1FlexGrid.FindRowByUserData(ration);
            m_project.IsEdit = true;
        }

        //插入材料
        public void MenuItemAddMaterial(QuantityBaseEntity material)
        {
            QuantityBaseEntity curQty = m_c1FlexGrid.FocusedNode.UserData as QuantityBaseEntity;
            if (curQty == null)
                return;
            // Same flow as MenuItemAddRation: project defaults first, then a child insert under a
            // bill or catalog, or AddCommand next to any other row type.
            material.HasParentAmount = m_project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
            //增加分摊项目
            material.IsDivideUnit = m_project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;
            //添加时不会改变数据,故不会脏
            if (curQty.TypeID == QuantityType.BILL || curQty.TypeID == QuantityType.CATALOG)
            {
                if (curQty.TypeID == QuantityType.BILL && SystemPathConfig.IsReBuildBillCode)
                {
                    (curQty as BillEntity).IsStandard = false;
                }
                //清单直接插入资源
                QuantityTreeOperation<QuantityBaseEntity> operation = new QuantityTreeOperation<QuantityBaseEntity>();
                AddChildCommand<QuantityBaseEntity> addCommand = new AddChildCommand<QuantityBaseEntity>(
                    operation, curQty, material);
                addCommand.RefreshData = material;
                m_commandManager.AddCommand(addCommand);
            }
            else
            {
                BillEntity bill = curQty.GetBelongBillQuantity();
                if (bill != null && SystemPathConfig.IsReBuildBillCode)
                {
                    bill.IsStandard = false;
                }
                //定额直接插入资源
                QuantityTreeOperation<QuantityBaseEntity> operation = new QuantityTreeOperation<QuantityBaseEntity>();
                AddCommand<QuantityBaseEntity> addCommand = new AddCommand<QuantityBaseEntity>(
                    operation, curQty, material);
                addCommand.RefreshData = material;
                m_commandManager.AddCommand(addCommand);

            }
            // Focus moves to the inserted material's row.
            m_c1FlexGrid.FindRowByUserData(material);
            m_project.IsEdit = true;
        }
        //插入设备
        public void MenuItemAddEquipment(QuantityBaseEntity equipment)
        {
            QuantityBaseEntity curQty = m_c1FlexGrid.FocusedNode.UserData as QuantityBaseEntity;
            if (curQty == null)
                return;
            // The caller must pass an EquipmentEntity: the cast below yields null for any other
            // type, and the rate assignment then throws a NullReferenceException.
            equipment.HasParentAmount = m_project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
            //增加分摊项目
            equipment.IsDivideUnit = m_project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;
            //设备安运费率
            (equipment as EquipmentEntity).EquipmentTransportMixRate = m_project.BaseInfo.EquipmentTransportMixRate;
            // Equipment gets the project's transport mix rate at insert time, then follows the
            // same child-or-reference insert as materials.
            if (curQty.TypeID == QuantityType.BILL || curQty.TypeID == QuantityType.CATALOG)
            {
                if (curQty.TypeID == QuantityType.BILL && SystemPathConfig.IsReBuildBillCode)
                {
                    (curQty as BillEntity).IsStandard = false;
                }
                //清单直接插入资源
                QuantityTreeOperation<QuantityBaseEntity> operation = new QuantityTreeOperation<QuantityBaseEntity>();
                AddChildCommand<QuantityBaseEntity> addCommand = new AddChildCommand<QuantityBaseEntity>(
                    operation, curQty, equipment);
                addCommand.RefreshData = equipment;
                m_commandManager.AddCommand(addCommand);

            }
            else
            {
                BillEntity bill = curQty.GetBelongBillQuantity();
                if (bill != null && SystemPathConfig.IsReBuildBillCode)
                {
                    bill.IsStandard = false;
                }
                //定额直接插入资源
                QuantityTreeOperation<QuantityBaseEntity> operation = new QuantityTreeOperation<QuantityBaseEntity>();
                AddCommand<QuantityBaseEntity> addCommand = new AddCommand<QuantityBaseEntity>(
                    operation, curQty, equipment);
                addCommand.RefreshData = equipment;
                m_commandManager.AddCommand(addCommand);

            }
            m_c1FlexGrid.FindRowByUserData(equipment);
            m_project.IsEdit = true;
        }

        //设置显示层级
        public void ShowLevelDropDownClick(object sender, ToolStripItemClickedEventArgs e)
        {
            // The drop-down acts like a radio group: every item is unchecked, then the clicked one
            // is checked, so every entry must be a ToolStripMenuItem or the cast yields null and
            // throws.
            ToolStripMenuItem clickedItem = e.ClickedItem as ToolStripMenuItem;
            foreach (object subItem in (sender as ToolStripDropDownItem).DropDownItems)
            {
                ((subItem) as ToolStripMenuItem).Checked = false;
            }
            clickedItem.Checked = true;
            // The item text picks the depth passed to ExpandQuantity; "全部" passes 10000, which
            // opens every node below level 9999. Text matching no case moves the check mark but
            // leaves the tree as it was.
            switch (clickedItem.Text)
            {
                case "全部":
                    ExpandQuantity(10000);
                    break;
                case "第1层":
                    ExpandQuantity(1);
                    break;
                case "第2层":
                    ExpandQuantity(2);
                    break;
                case "第3层":
                    ExpandQuantity(3);
                    break;
                case "第4层":
                    ExpandQuantity(4);
                    break;
                case "第5层":
                    ExpandQuantity(5);
                    break;
                case "第6层":
                    ExpandQuantity(6);
                    break;
            }
        }


        //计算式点击
        public void Formula_Click(object sender, EventArgs e)
        {
            // A Row below zero means the grid has no current row.
            if (m_c1FlexGrid.Row < 0) return;
            QuantityBaseEntity curQty = m_c1FlexGrid.FocusedNode.UserData as QuantityBaseEntity;
            if (curQty == null) return;
            bool precisionEnable = m_project.ProjectPrecision.IsQuantityPrecisionEnable;
            FormFormulaEdit formFormulaEdit = new FormFormulaEdit(curQty, precisionEnable);
            // The dialog gets the focused quantity and the project's quantity-precision flag; only
            // OK with a non-blank formula changes anything.
            if (formFormulaEdit.ShowDialog() == DialogResult.OK)
            {
                if (!formFormulaEdit.SumFormula.Trim().IsBlank())
                {
                    //若按公式计算界面的计算结果赋值,会导致计算底稿保存的值与计算过程页的值不统一
                    SetFormula(formFormulaEdit.SumFormula.Trim());

                    //计算过程页
                    C1FlexGrid_EnterCell();
                }
            }
        }

        /// <summary>
        /// 计算工具（编辑公式、五金工具、图形算量、计算器）得出的计算式：同在当前行的计算式单元格中录入，
        /// 经 C1FlexGrid_AfterEdit 检查并以命令（可撤销）修改，计算工程量、重算工程
        /// </summary>
        public void SetFormula(string formula)
        {
            // Without a focused node there is no row to write the formula into.
            if (m_c1FlexGrid.FocusedNode == null) return;
            int col = m_c1FlexGrid.Cols["Formula"].Index;
            // The old cell content is read before it is overwritten and handed to AfterEdit as the
            // previous value; swapping these two lines would pass the new formula as both old and
            // new.
            object oldValue = m_c1FlexGrid[m_c1FlexGrid.Row, col];
            m_c1FlexGrid[m_c1FlexGrid.Row, col] = formula;
            C1FlexGrid_AfterEdit(new RowColEventArgs(m_c1FlexGrid.Row, col), oldValue, true);
        }

        //显示层级展开
        public void ExpandQuantity(int level)
        {
            // Rows without a tree Node are skipped.
            foreach (Row row in m_c1FlexGrid.Rows)
            {
                if (row.Node == null)
                    continue;
                // A node at level L is expanded only when L < level - 1. Level 1 collapses every
                // node so only roots show; level 3 opens levels 0 and 1, showing rows down to
                // level 2.
                if (row.Node.Level < level - 1)
                {
                    row.Node.Expanded = true;
                }
                else
                {
                    row.Node.Expanded = false;
                }
            }
        }
        /// <summary>
        /// 取得<code>name</code>的DefineColumn在colList中的ColIndex
        /// </summary>
        /// <param name="colList"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public int GetNameColumnIndex(List<DefineColumn> colList, string name)
        {
            // Linear search returning the position of the first column whose Name matches; no
            // match, or an empty list, returns -1.
            foreach (DefineColumn df in colList)
            {
                if (df.Name == name)
                {
                    return colList.IndexOf(df);
                }
            }
            return -1;
        }
        public void SetColumnInfo(List<DefineColumn> colList, DataList<DefineColumn> newList)
        {
            // Applies a saved layout. For each newList entry, the same-named column in colList
            // takes its Visable, Width and TextAlign and moves to index i. Example: colList
            // [A,B,C] and newList [C,A]; i=0 moves C from 2 to 0, giving [C,A,B]; i=1 finds A
            // already at 1. Columns absent from newList end up after the listed ones, and names
            // absent from colList are ignored.
            for (int i = 0; i < newList.Count; i++)
            {
                for (int j = 0; j < colList.Count; j++)
                {

                    if (newList[i].Name == colList[j].Name)
                    {
                        colList[j].Visable = newList[i].Visable;
                        colList[j].Width = newList[i].Width;
                        colList[j].TextAlign = newList[i].TextAlign;
                        DefineColumn column = colList[j];
                        colList.RemoveAt(j);
                        colList.Insert(i, column);
                    }
                }
            }

        }

        /// <summary>
        /// 材料移入定额
        /// </summary>
        public void MoveMaterialToRation()
        {
            try
            {
                // Only a focused material can be moved; any other row type returns without change.
                QuantityBaseEntity curQty = m_c1FlexGrid.FocusedNode.UserData as QuantityBaseEntity;

                if (curQty == null || curQty.TypeID != QuantityType.MATERIAL)
                    return;
                // The target is the row that is the focused node's parent in the grid's tree, read
                // from the grid rather than from curQty.Parent.
                QuantityBaseEntity newParent = (m_c1FlexGrid.FocusedNode.Node.GetNode(NodeTypeEnum.Parent).Row.UserData as QuantityBaseEntity);
                //父级不是定额时不应允许移动 不然会在底层插入一个多余的定额 同时和父级定额的另外一个子节点混淆
                if (newParent == null || newParent.TypeID != QuantityType.RATION)
                    return;

                //批量操作
                List<ICommand> commandRationMaterial = new List<ICommand>();
                BatchOperationCommand batchMoveMaterialRation = new BatchOperationCommand(commandRationMaterial, true);
                QuantityTreeOperation<QuantityBaseEntity> operationMaterial = new QuantityTreeOperation<QuantityBaseEntity>();
                //插入定额节点
                AddChildCommand<QuantityBaseEntity> addCommand = new AddChildCommand<QuantityBaseEntity>(
                    operationMaterial, newParent, curQty);
                //移除材料的节点
                RemoveCommand<QuantityBaseEntity> removeCommand = new RemoveCommand<QuantityBaseEntity>(
                    operationMaterial, curQty.Parent, curQty, curQty.Parent.Children.IndexOf(curQty));
                //将插入的定额节点会到原位
                commandRationMaterial.Add(removeCommand);
                // The remove is queued before the add, so the material leaves its current parent
                // first; the recorded index lets the removal be undone at the same position.
                commandRationMaterial.Add(addCommand);
                //结果刷新数据
                batchMoveMaterialRation.RefreshData = curQty;
                // The remove and add run as one batch, so the move is a single command.
                m_commandManager.AddCommand(batchMoveMaterialRation);
            }
            catch (Exception ex)
            {
                // Any exception during the lookup or the commands shows a message and is logged;
                // nothing is rethrown.
                PopMessage.PopupMessage("材料移入定额失败！");
                PopMessage.WriteLog(ex);
                return;
            }
        }

        public void SetSingleFeeCode(SingleFeeEntity singleFee, DefineEnum.SpecialityType specialityType)
        {
        }

        //刷新设备安装增量文字
        public void RefreshEquipmentMixRate(List<QuantityBaseEntity> qtyList)
        {
            // Runs only when the project's refresh-equipment-rate property is set; otherwise the
            // quantities are left unchanged.
            if (this.m_project.BaseInfo.ProjectPropertyInfo.IsRefreshEquipmentRate)
            {
                List<QuantityBaseEntity> equipmentList = new List<QuantityBaseEntity>();
                QuantityBaseEntity qty;
                foreach (QuantityBaseEntity qtyItem in qtyList)
                {
                    qty = qtyItem;
                    // An entry that is itself equipment is taken alone; any other entry
                    // contributes every equipment among the nodes its GetEnumerator yields.
                    if (qty.TypeID == QuantityType.EQUIPMENT)
                    {
                        equipmentList.Add(qty);
                    }
                    else
                    {
                        equipmentList.AddRange(qty.GetEnumerator().FindAll(p => p.TypeID == QuantityType.EQUIPMENT));
                    }
                }
                // The project rate is written straight onto each collected equipment, bypassing
                // the command manager.
                foreach (QuantityBaseEntity equipment in equipmentList)
                {
                    qty = equipment;
                    (qty as EquipmentEntity).EquipmentTransportMixRate = this.m_project.BaseInfo.EquipmentTransportMixRate;
                }
            }
        }


        /// <summary>
        /// 获取最后一条费用代号，自动增加
        /// </summary>
        /// <returns></returns>
        public string GetLastSingleFeeNum(DefineEnum.SpecialityType specialityType)
        {
            // Only BUILD sets bSpecialityType to true; every other specialty sets it to false.
            bool bSpecialityType = true;
            switch (specialityType)
            {
                case DefineEnum.SpecialityType.BUILD:
                    bSpecialityType = true;
                    break;
                default:
                    bSpecialityType = false;
                    break;
            }
            List<SingleFeeEntity> singleFeeList = m_project.GetAllSingleFee();
            // A fee is kept when the project is a settlement and its code does not start with
            // "FY". It is also kept when starting with "FY" matches bSpecialityType and its
            // specialty fits the request. For BUILD outside settlement, only FY-prefixed BUILD or
            // UNKNOW_TYPE fees count; for INSTALL, only non-FY INSTALL fees count.
            singleFeeList = singleFeeList.FindAll(fz => 
                (m_project.BaseInfo.IsSettlement&&fz.Code.StartsWith("FY")==false) ||
                ((fz.Code.StartsWith("FY") == bSpecialityType) &&
                ((int)fz.SpecialityType == (int)specialityType || (fz.SpecialityType == DefineEnum.SpecialityType.UNKNOW_TYPE && specialityType == DefineEnum.SpecialityType.BUILD))) //各类项目合并后，专业为其他，但也未备注说明，统一为建筑
            );

            //找一个最大值
            int maxCode = 0;
            // The numeric part is read from characters 7 to 9 of each kept code, so every kept
            // code must be at least ten characters long.
            for (int i = 0; i < singleFeeList.Count; i++)
            {
                int tempCode = singleFeeList[i].Code.Substring(7, 3).ToInt();
                if (tempCode > maxCode)
                    maxCode = tempCode;
            }
            // Example: highest suffix 12 for BUILD gives "PT00000" + "013", that is "PT00000013";
            // with no kept fees the result ends in "001". Past 999 the suffix grows to four
            // digits.
            string finString = (specialityType == DefineEnum.SpecialityType.BUILD ? "PT" : "PA") + "00000";
            return finString + (maxCode + 1).ToString().PadLeft(3, '0');
        }


        /// <summary>
        /// 递归填充费用名称
        /// </summary>
        /// <returns></returns>
        public void SetSingleFeeCodeInCombination(QuantityBaseEntity curQty, ref int iPTCount, ref int iPACount,DefineEnum.SpecialityType parentSpecialityType= DefineEnum.SpecialityType.UNKNOW_TYPE)
        {
            // Collects the single-fee entries among the nodes that curQty's GetEnumerator yields,
            // in that order.
            List<SingleFeeEntity> singleFeeOfThis = curQty.GetEnumerator().FindAll(p => p.TypeID == QuantityType.SINGLEFEE).Select(p => p as SingleFeeEntity).ToList();

            for (int i = 0; i < singleFeeOfThis.Count; i++)
            {
                SingleFeeEntity singleFee = singleFeeOfThis[i];
                if (singleFee == null)
                {
                    continue;
                }

                //设置
                DefineEnum.SpecialityType specialityType = DefineEnum.SpecialityType.UNKNOW_TYPE;
                // A specialty passed by the caller applies to every fee; only without one is it
                // derived from CatalogName.
                if (parentSpecialityType != DefineEnum.SpecialityType.UNKNOW_TYPE)
                    specialityType = parentSpecialityType;
                else
                {
                    string strCatalogName = singleFee.CatalogName;
                    // The tests run in order, so a catalog name containing "拆除" yields BACKOUT
                    // even if it also contains a building or installation phrase.
                    if (strCatalogName.IndexOf("拆除") >= 0)
                    {
                        specialityType = DefineEnum.SpecialityType.BACKOUT;
                    }
                    else if (strCatalogName.IndexOf("建筑工程项目") >= 0)
                    {
                        specialityType = DefineEnum.SpecialityType.BUILD;
                    }
                    else if (strCatalogName.IndexOf("安装工程项目") >= 0)
                    {
                        specialityType = DefineEnum.SpecialityType.INSTALL;
                    }
                    if (specialityType == DefineEnum.SpecialityType.UNKNOW_TYPE) //如果说明未找到专业，应该终止，，，各专业直接添加【业主其他费用】时没有填写名称
                    {
                        continue;
                    }
                }
                // Only fees whose specialty was resolved reach SetSingleFeeCode.
                SetSingleFeeCode(singleFee, specialityType);
            }

            return;
        }


        /// <summary>
        /// 刷新费用代号
        /// </summary>
        /// <returns></returns>
        public void SetSingleFeeCodeInList(List<QuantityBaseEntity> qtyList)
        {
            if (qtyList == null)
                return;

            // Both counters start at zero on each call and are passed by reference to every
            // SetSingleFeeCodeInCombination call for this list.
            int iPTCount = 0;
            int iPACount = 0;
            for (int i = 0; i < qtyList.Count; i++)
            {
                // Only top-level SINGLEFEE and COMBINATION entries are processed; entries of other
                // types are skipped along with their subtrees.
                switch (qtyList[i].TypeID)
                {
                    case QuantityType.SINGLEFEE:
                    case QuantityType.COMBINATION:
                        //设置该组合费用节点以及下属所有费用的费用代号
                        SetSingleFeeCodeInCombination(qtyList[i], ref iPTCount, ref iPACount);

                        break;

                }

            }
        }

        public void SetSingleFeeCodeInList4ImpMain(List<QuantityBaseEntity> qtyList, DefineEnum.SpecialityType specialityType)
        {
            if (qtyList == null)
                return;

            // Same as SetSingleFeeCodeInList, but the given specialty is forced on every fee;
            // passing UNKNOW_TYPE falls back to catalog-name detection.
            int iPTCount = 0;
            int iPACount = 0;
            for (int i = 0; i < qtyList.Count; i++)
            {
                switch (qtyList[i].TypeID)
                {
                    case QuantityType.SINGLEFEE:
                    case QuantityType.COMBINATION:
                        //设置该组合费用节点以及下属所有费用的费用代号
                        SetSingleFeeCodeInCombination(qtyList[i], ref iPTCount, ref iPACount ,specialityType);

                        break;
                }
            }
        }

        /// <summary>
        /// 根据不同的显示模式，显示列
        /// </summary>
        /// <param name="columnList"></param>
        /// <param name="displayView"></param>
        public bool showColomn4ViewMode(List<DefineColumn> columnList, DefineEnum.DisplayViewType displayView)
        {
            // A null or empty list has nothing to change, so it returns false.
            if (columnList == null || columnList.Count == 0)
            {
                return false;
            }

            Dictionary<string, bool> switchdic = new Dictionary<string, bool>();
            //控制列
            //当前设置Columns的显示对应关系
            switch (displayView)
            {
                // Desired visibility per column group comes from the view mode: the tender view
                // shows only "招投标", the bill view only "概预算", and the all view or any other value
                // shows both.
                case DefineEnum.DisplayViewType.DIST_BILL_TRENDER_VIEW:
                    switchdic["概预算"] = false;
                    switchdic["招投标"] = true;
                    break;
                case DefineEnum.DisplayViewType.DIST_BILL_VIEW:
                    switchdic["概预算"] = true;
                    switchdic["招投标"] = false;
                    break;
                case DefineEnum.DisplayViewType.DIST_BILL_ALL_VIEW:
                default:
                    switchdic["概预算"] = true;
                    switchdic["招投标"] = true;
                    break;
            }
            // For settlement projects "概预算" is hidden and "招投标" shown, whatever the view mode.
            if (this.m_project.BaseInfo.IsSettlement || this.m_project.BaseInfo.IsNewSettlementProject) //结算项目屏蔽工料机合价 20190523
            {
                switchdic["概预算"] = false;
                switchdic["招投标"] = true;
            }
            bool bSet = false;

            bool bHaveViewColumn = false;//是否有概预算/招投标组名
            // bHaveViewColumn becomes true when any column under either group is currently
            // visible; the break leaves only the inner key loop.
            for (int i = 0; i < columnList.Count; i++)
            {
                foreach (string key in switchdic.Keys)
                {
                    string str = key;
                    if (columnList[i].ParentName != null)
                    {
                        if (columnList[i].ParentName.Equals(str))
                        {
                            if (columnList[i].Visable == true)
                            {
                                bHaveViewColumn = true;
                                break;
                            }
                        }
                    }
                }
            }
            // When neither group has a visible column, both groups are forced hidden, so switching
            // views never reveals groups that are entirely hidden.
            switchdic["概预算"] = switchdic["概预算"] && bHaveViewColumn;
            switchdic["招投标"] = switchdic["招投标"] && bHaveViewColumn;

            // Each column under a group takes that group's value and bSet records whether anything
            // changed. Example: DIST_BILL_VIEW with visible columns in both groups hides the "招投标"
            // columns and returns true; repeating the call returns false.
            for (int i = 0; i < columnList.Count; i++)
            {
                foreach (string key in switchdic.Keys)
                {
                    string str = key;
                    if (columnList[i].ParentName != null)
                    {
                        if (columnList[i].ParentName.Equals(str))
                        {
                            if (columnList[i].Visable != switchdic[str])
                            {
                                columnList[i].Visable = switchdic[str];
                                bSet = true;
                            }
                            break;
                        }
                    }
                }
            }
            return bSet;
        }
    }
}
