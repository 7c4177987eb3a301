/*
 * Part of the quantity editing control for combination pricing: helpers used when bills are
 * imported, handlers for the combination grid, and the path that turns a picked resource into a
 * new row. Most handlers pass work on to m_commonEdit, the shared editing helper, and many do
 * nothing unless m_isSelect is set. Grid edits depend on state kept between events: BeforeEdit
 * stores m_oldValue for AfterEdit, and BeforeRowColChange stores m_rowIndex for RowColChange.
 * Moving a row to another section and inserting a combination both build a BatchOperationCommand
 * and pass it to m_commandManager, so one undo reverses the whole change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;

using Base.BaseData;
using Base.BaseSetting;
using UI.Project.CommonForm;
using Base.BaseInterface;
using Base.CustomControls;
using Model.ProjectModel;
using Model.ResourceModel;
using System.Diagnostics;
using Business.CalculateQuantity;
using QuantityType = Base.BaseData.DefineEnum.QuantityType;

namespace UI.Project.QuantityEdit
{
    public partial class UserControlProjectCombinationEdit : BaseUserControl, IKeyDownResourcePanel
    {
        /// <summary>获取定额库计算式</summary>
        private string GenBillFormula(string billDecimalFormula, string combinDecimalFormula)
        {
            // Both strings go through ToDecimal. The result is the bill formula divided by the
            // combination formula, given as a single number when that is exact and as a fraction
            // otherwise.
            decimal dBill = billDecimalFormula.ToDecimal(); //清单计算式
            decimal dCombine = combinDecimalFormula.ToDecimal(); //组价计算式
            // A divisor of 0 cannot be divided by, and a divisor of 1 leaves the bill value as it
            // is, so in both cases the bill formula comes back unchanged.
            if (dCombine == 0 || dCombine == 1)
            {
                return billDecimalFormula;
            }
            else if ((dBill / dCombine).RoundAs(4) * dCombine == dBill)
            {
                // The quotient is used only if RoundAs(4) keeps it exact. For bill "10" and
                // combination "4", 10/4 = 2.5 survives the rounding and 2.5 × 4 = 10, so "2.5" is
                // returned; when the check fails, the text "bill/combination" is returned instead.
                return (dBill / dCombine).RoundAs(4).ToString();
            }
            else
                return billDecimalFormula + "/" + combinDecimalFormula;
        }

        /// <summary>打开清单导入功能模板</summary>
        private static void OpenModelExcelFile()
        {
            // The template opens only if the user answers Yes; any other answer leaves without
            // doing anything.
            if (MessageBoxExtend.Show("是否打开Excel模版？", "提示", false) == DialogResult.Yes)
            {
                string templatePath = SystemPath.EDEExcelExportTemplatePath + "\\清单导入功能模板.xls";
                if (File.Exists(templatePath))
                {
                    // Process.Start with a file path opens the .xls in the program Windows has
                    // associated with that file type.
                    Process.Start(templatePath);
                }
                else
                {
                    // A missing template is only reported to the user; no exception is thrown.
                    PopMessage.PopupMessage("<清单导入功能模板.xls>文件不存在！");
                }
            }
        }

        /// <summary>将文本转换为项目特征列表</summary>
        private DataList<BillCharacterItemEntity> ChangeCharacter(string character)
        {
            // The list is created before the try block, so the caller always gets a list: empty
            // for blank input, and holding the items parsed so far if an exception stops the
            // parsing.
            DataList<BillCharacterItemEntity> characterList = new DataList<BillCharacterItemEntity>();
            try
            {
                if (character.IsBlank()) return characterList;
                // Windows line breaks are first reduced to "\n" so that one split on '\n' handles
                // both styles and no stray '\r' is left on the values.
                character = character.Replace("\r\n", "\n");
                string[] lines = character.Split(new char[] { '\n' });
                foreach (string line in lines)
                {
                    if (line.IsBlank()) continue;
                    // The line is split at the first ASCII colon only, so a value may contain more
                    // colons. For example, "1.材质:钢:Q235" gives the name "材质" and the value
                    // "钢:Q235".
                    string[] parts = line.Split(new char[] { ':' }, 2);
                    BillCharacterItemEntity item = new BillCharacterItemEntity();
                    item.CharacterName = GetCharacterWithoutNum(parts[0]);
                    // A line with no colon becomes a characteristic whose name is the whole line
                    // and whose value is empty.
                    item.CharacterValue = parts.Length > 1 ? parts[1] : "";
                    characterList.Add(item);
                }
            }
            catch (Exception ex)
            {
                // On failure the user sees a message and the full exception is written to the log;
                // nothing is thrown back to the caller.
                PopMessage.PopupMessage("导入清单项目特征失败！");
                PopMessage.WriteLog(ex.ToString());
            }
            return characterList;
        }

        /// <summary>去掉项目特征名称前的序号</summary>
        private string GetCharacterWithoutNum(string oldValue)
        {
            // Blank input is returned as it is, so a null name stays null.
            if (oldValue.IsBlank())
            {
                return oldValue;
            }
            // The separator is whichever comes first in the text: an ASCII '.' or the Chinese
            // enumeration comma '、'.
            int index = oldValue.IndexOf('.');
            int indexComma = oldValue.IndexOf('、');
            // '、' wins when it is present and either there is no '.' or the '.' comes after it.
            if (indexComma >= 0 && (index < 0 || index > indexComma))
            {
                index = indexComma;
            }
            if (index < 0)
            {
                return oldValue;
            }
            // Only the text before the separator is tested. "2、规格" has the prefix "2" and gives
            // "规格", while "规格.说明" has a non-numeric prefix and is left unchanged.
            string prefix = oldValue.Substring(0, index);
            if (!CommonFunctions.IsNumeric(prefix))
            {
                return oldValue;
            }
            // A numeric prefix with nothing after the separator, such as "3.", gives an empty
            // name.
            if (index + 1 < oldValue.Length)
            {
                return oldValue.Substring(index + 1);
            }
            return "";
        }

        /// <summary>工料机值变化</summary>
        private void ucQuantityInfo_LSMValueChangeEvent(string flag, object value, object appendRate = null, object rationLSM = null)
        {
            // All handlers guarded this way do nothing while m_isSelect is false, so events raised
            // when this control is not the selected editor never reach m_commonEdit.
            if (!m_isSelect) return;
            m_commonEdit.LSMValueChange(flag, value, appendRate, rationLSM);
        }

        /// <summary>为当前工程量添加生材费</summary>
        private void ucResourceSelect_AddLSMEvent(object lsmData)
        {
            if (!m_isSelect) return;
            m_commonEdit.ucResourceSelect_AddLSMEvent(lsmData);
        }

        /// <summary>替换生材量</summary>
        private void ucResourceSelect_ReplaceLSMEvent(object lsmData)
        {
            if (!m_isSelect) return;
            m_commonEdit.ucResourceSelect_ReplaceLSMEvent(lsmData);
        }

        /// <summary>移除生材量</summary>
        private void ucResourceSelect_RemoveLSMEvent()
        {
            if (!m_isSelect) return;
            m_commonEdit.ucResourceSelect_RemoveLSMEvent();
        }

        /// <summary>工作内容操作：添加、修改</summary>
        private void m_ucBillWorkContent_BillWorkContentEvent(
            UserControlBillWorkContent.BillOperation operation, BillWorkContentEntity curWorkContent,
            BillWorkContentEntity newWorkContent)
        {
            if (!m_isSelect) return;
            m_commonEdit.BillWorkContentOperation(operation, curWorkContent, newWorkContent);
        }

        /// <summary>工作内容操作：批量删除</summary>
        private void m_ucBillWorkContent_BillWorkContentBatchEvent(
            UserControlBillWorkContent.BillOperation operation, List<BillWorkContentEntity> curWorkContents)
        {
            if (!m_isSelect) return;
            m_commonEdit.BillWorkContentBatchDelte(operation, curWorkContents);
        }

        /// <summary>项目特征操作</summary>
        private void m_ucBillCharacterItem_BillCharacterItemEvent(
            UserControlBillWorkContent.BillOperation operation, BillCharacterItemEntity curCharacterItem,
            BillCharacterItemEntity newCharacterItem)
        {
            if (!m_isSelect) return;
            m_commonEdit.BillCharacterItemOperation(operation, curCharacterItem, newCharacterItem);
        }

        /// <summary>
        /// Value edits from the characteristic panel go to the same
        /// m_commonEdit.BillInfoValyeChange call as work-content and calculation-rule edits; only
        /// the entity passed differs.
        /// </summary>
        void m_ucBillCharacterItem_BillCharacterValueChangeEvent(string flag, string newValue, string oldValue, BillCharacterItemEntity curCharacterItem)
        {
            if (!m_isSelect) return;
            m_commonEdit.BillInfoValyeChange(flag, newValue, oldValue, curCharacterItem);
        }
        /// <summary>
        /// A paste passes both the item the paste targets and the original list to
        /// m_commonEdit.BillCharacterItemPaste.
        /// </summary>
        private void m_ucBillCharacterItem_BillCharacterPasteEvent(BillCharacterItemEntity curCharacterItem, List<BillCharacterItemEntity> qtyListOriginal)
        {
            if (!m_isSelect) return;
            m_commonEdit.BillCharacterItemPaste(curCharacterItem, qtyListOriginal);
        }

        /// <summary>工作内容值改变事件</summary>
        private void m_ucBillWorkContent_BillWorkContentValueChangeEvent(string flag, string newValue, string oldValue, BillWorkContentEntity curWorkContent)
        {
            if (!m_isSelect) return;
            m_commonEdit.BillInfoValyeChange(flag, newValue, oldValue, curWorkContent);
        }

        /// <summary>计算规则值变化</summary>
        private void m_ucBillCalcRule_BillCalcRuleChangeEvent(string flag, string newValue, string oldValue, BillEntity bill)
        {
            if (!m_isSelect) return;
            m_commonEdit.BillInfoValyeChange(flag, newValue, oldValue, bill);
        }

        /// <summary>
        /// Returns what m_commonEdit.C1FlexGrid_UpdateValue reports for the row, so the grid can
        /// tell whether the update was accepted.
        /// </summary>
        private bool m_c1FlexGridCombination_UpdateDataEvent(QuantityBaseEntity curQty, C1.Win.C1FlexGrid.Row newRow)
        {
            return m_commonEdit.C1FlexGrid_UpdateValue(curQty, newRow, false);
        }

        /// <summary>
        /// m_oldValue was captured in BeforeEdit. m_commonEdit compares it with the new cell
        /// content, so BeforeEdit must run for this cell before this handler.
        /// </summary>
        private void m_c1FlexGridCombination_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                m_commonEdit.C1FlexGrid_AfterEdit(e, m_oldValue);
            }
            catch (Exception ex)
            {
                // Exceptions from the shared edit logic are only logged, so a failed edit does not
                // reach the user as an unhandled grid error.
                Base.BaseSetting.PopMessage.WriteLog(ex);
            }
        }

        private void m_c1FlexGridCombination_KeyUpEdit(object sender, C1.Win.C1FlexGrid.KeyEditEventArgs e)
        {
            try
            {
                // The editor's current text and the grid's parent are read at the moment the key
                // is released and handed over, so m_commonEdit sees the text as it is being typed.
                m_commonEdit.C1FlexGrid_KeyUpEdit(sender, e, m_c1FlexGridCombination.Editor.Text, m_c1FlexGridCombination.Parent);
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }
        }


        private void m_c1FlexGridCombination_KeyDownEdit(object sender, C1.Win.C1FlexGrid.KeyEditEventArgs e)
        {
            try
            {
                // This handler, LeaveCell and GridChanged follow the same pattern: delegate to
                // m_commonEdit and log any exception.
                m_commonEdit.C1FlexGrid_KeyDownEdit(sender, e);
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }
        }

        private void m_c1FlexGridCombination_LeaveCell(object sender, EventArgs e)
        {
            try
            {
                m_commonEdit.C1FlexGrid_LeaveCell(sender, e);
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }
        }


        private void m_c1FlexGridCombination_GridChanged(object sender, C1.Win.C1FlexGrid.GridChangedEventArgs e)
        {
            try
            {
                m_commonEdit.C1FlexGrid_GridChanged(sender, e);
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }
        }
        /// <summary>
        /// This handler, EnterCell and AfterCollapse call m_commonEdit with no try/catch, so their
        /// exceptions are not logged here.
        /// </summary>
        private void m_c1FlexGridCombination_BeforeDoubleClick(object sender, EventArgs e)
        {
            m_commonEdit.C1FlexGridQuantity_BeforeDoubleClick();
        }

        private void m_c1FlexGridCombination_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // The cell button acts only on bill and single-fee rows, and only in the column
            // captioned "项目划分"; every other button click returns at once.
            QuantityBaseEntity qty = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (qty.TypeID != QuantityType.BILL && qty.TypeID != QuantityType.SINGLEFEE) return;
            if (m_c1FlexGridCombination.Cols[m_c1FlexGridCombination.Col].Caption == "项目划分")
            {
                // The dialog opens on the row's current section; choosing a section and pressing
                // OK moves the row to it.
                UI.Project.CommonForm.FormCatalogSelect form = new UI.Project.CommonForm.FormCatalogSelect(qty.CatalogName, m_project);
                if (form.ShowDialog() == DialogResult.OK)
                {

                    // The chosen name is looked up in the project's catalog dictionary to get the
                    // section entity that will become the row's new parent.
                    QuantityBaseEntity newCatalog = m_project.CatalogNameDic[form.CatalogName];
                    qty.CatalogName = newCatalog.CatalogName;
                    // The fee table follows the new section, so this is set before the move is
                    // queued. A bill's old fee table is kept, so that undoing the move restores it.
                    CatalogEntity bill = qty as CatalogEntity;
                    // Non-bill rows (single fees) are not CatalogEntity, so they have no fee table
                    // to record and the fee-table step below is skipped.
                    string oldFeeTableID = bill == null ? null : bill.FeeTableID;
                    QuantityEditCommon.SetBillFeeTableID(qty, newCatalog as CatalogEntity);
                    List<ICommand> list = new List<ICommand>();

                    Business.Command.QuantityTreeOperation<Model.ProjectModel.QuantityBaseEntity> QTOperation = new Business.Command.QuantityTreeOperation<QuantityBaseEntity>();
                    // The row's current index under its parent is captured now, while the row is
                    // still in place, and given to the remove command.
                    Business.Command.RemoveChildCommand<Model.ProjectModel.QuantityBaseEntity> RemoveCommand = new Business.Command.RemoveChildCommand<Model.ProjectModel.QuantityBaseEntity>(QTOperation, qty.Parent, qty, qty.Parent.Children.IndexOf(qty));
                    Business.Command.AddChildCommand<Model.ProjectModel.QuantityBaseEntity> AddCommand = new Business.Command.AddChildCommand<Model.ProjectModel.QuantityBaseEntity>(QTOperation, newCatalog, qty);
                    list.Add(RemoveCommand);
                    if (bill != null)
                    {
                        // Between the two steps, so each recalculates under the fee table of the
                        // section the bill then sits in.
                        list.Add(new Business.Command.ChangeBillValueCommand(new Business.Command.CommonChangeValueOperation(), bill, "FeeTableID", oldFeeTableID, bill.FeeTableID, qty));
                    }
                    list.Add(AddCommand);
                    // Remove, fee table and add are grouped into one batch, so a single undo
                    // reverses the whole move.
                    Business.Command.BatchOperationCommand command = new Business.Command.BatchOperationCommand(list);
                    // RefreshData is set to the moved row, for the command manager to use when it
                    // refreshes after the batch.
                    command.RefreshData = qty;
                    m_commandManager.AddCommand(command);
                }
            }
        }

        /// <summary>
        /// The old value is stored before any other check. Even a cell whose edit is then cancelled
        /// updates m_oldValue.
        /// </summary>
        private void m_c1FlexGridCombination_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            m_oldValue = m_c1FlexGridCombination.GetData(e.Row, e.Col);
            if (m_c1FlexGridCombination.FocusedNode == null)
            {
                return;
            }
            QuantityBaseEntity qty = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            // Rows whose Editable flag is false cannot be edited: the edit is cancelled before the
            // editor opens.
            if (!qty.Editable)
            {
                e.Cancel = true;
            }
        }


        private void m_c1FlexGridCombination_EnterCell(object sender, EventArgs e)
        {
            m_commonEdit.C1FlexGrid_EnterCell();
        }

        private void m_c1FlexGridCombination_RowColChange(object sender, EventArgs e)
        {
            // BeforeRowColChange recorded the previous row. A change that only moves between
            // columns of the same row, or that leaves no row selected, does not reload the detail
            // panels.
            if (m_rowIndex == m_c1FlexGridCombination.Row || m_c1FlexGridCombination.Row < 0)
            {
                return;
            }
            // Rows whose UserData is not a QuantityBaseEntity are ignored; otherwise the detail
            // panels are filled from the newly focused quantity.
            QuantityBaseEntity qty = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (qty == null) return;
            ShowQuantityInfo(qty);
        }

        private void m_c1FlexGridCombination_BeforeRowColChange(object sender, EventArgs e)
        {
            m_rowIndex = m_c1FlexGridCombination.Row;
        }

        private void m_c1FlexGridCombination_SelChange(object sender, EventArgs e)
        {
            // A negative Row means no row is selected, so the toolbar is left as it is.
            if (m_c1FlexGridCombination.Row < 0) return;

            QuantityBaseEntity qty = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (qty == null) return;
            //以费用行作为判断绑定操作菜单的依据
            SetToolButtonEnable();
        }

        private void m_c1FlexGridCombination_AfterCollapse(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            m_commonEdit.C1FlexGrid_AfterCollapse(m_c1FlexGridCombination, e);
        }

        #region 窗体资源添加工作
        /// <summary>
        /// Gate order: UI enabled, control selected, then CheckInputResourceEnable for this
        /// resource type; any failure drops the request silently.
        /// </summary>
        private void ucResourceSelect_AddResourceDataEvent(DefineEnum.QuantityType resourceType,
            object resourceData, string msg = "", decimal resAmount = 1, int optType = 0)
        {
            if (!m_UIEnable) return;
            if (!m_isSelect) return;
            if (!CheckInputResourceEnable(resourceType)) return;
            QuantityBaseEntity curQty = m_c1FlexGridCombination.FocusedNode.UserData
                as QuantityBaseEntity;
            // Rows that are settlement-locked or carry an OrderID block most inserts. The message
            // is shown for every type except a combination, and for a bill or single fee only when
            // the focused row is itself a combination or sits inside one.
            if (curQty.IsSettlementLock || curQty.OrderID.IsNotBlank())
            {
                bool isLegal = resourceType != QuantityType.COMBINATION
                    && ((resourceType != QuantityType.SINGLEFEE && resourceType != QuantityType.BILL)
                        || curQty.CombinationParent != null || curQty.TypeID == QuantityType.COMBINATION);
                if (isLegal)
                {
                    PopMessage.PopupMessage("此处不能添加工程量！");
                    return;
                }
            }
            switch (resourceType)
            {
                case QuantityType.RATION:  //添加定额
                    if (optType == 1) //替换
                    {
                        // Replacement only applies when the picked resource has the same type as
                        // the focused row; rations and combinations are replaced by code, and
                        // other types by the resource entity.
                        if (resourceType == curQty.TypeID)
                        {
                            m_commonEdit.ReplaceQuantityByCode(curQty, (resourceData as ResRationEntity).Code);
                        }
                        else
                        {
                            PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                        }
                        break;
                    }
                    // The library ration is turned into a project ration. Any append rates are
                    // shown for setting first, and a step definition can adjust the ration before
                    // it is inserted.
                    RationEntity ration = DataConvert.ChangeRation(
                        resourceData as ResRationEntity, m_project, m_ucResourceSelect);
                    if (ration.AppendRate.Count > 0)
                    {
                        FormRationAppendRateSet form = new FormRationAppendRateSet(ration);
                        form.ShowDialog();
                    }
                    if (ration.StepEntity != null)
                    {
                        FormRationStepSet form1 = new FormRationStepSet(
                            ration.StepEntity.Radix, ration.Name);
                        // Cancelling the step dialog skips DealRationStep, but the ration is still
                        // inserted with its unadjusted values.
                        if (form1.ShowDialog() == DialogResult.OK)
                            m_commonEdit.DealRationStep(ration, form1.Step);
                    }
                    InsertQuantity(ration);
                    break;
                case QuantityType.MATERIAL:  //材料
                    if (optType == 1) //替换
                    {
                        if (resourceType == curQty.TypeID)
                        {
                            m_commonEdit.ReplaceQuantityByResQuantity(curQty, resourceData);
                        }
                        else
                        {
                            PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                        }
                        break;
                    }
                    // Unlike equipment and mixture ratios, a material is converted with the
                    // catalog type name of the focused row.
                    MaterialEntity materail = DataConvert.ChangeMaterial(
                        resourceData as ResMaterialEntity, m_project, curQty.GetCatalogTypeName());
                    InsertQuantity(materail);
                    break;
                case QuantityType.EQUIPMENT:  //机械费
                    if (optType == 1) //替换
                    {
                        if (resourceType == curQty.TypeID)
                        {
                            m_commonEdit.ReplaceQuantityByResQuantity(curQty, resourceData);
                        }
                        else
                        {
                            PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                        }
                        break;
                    }
                    EquipmentEntity equipment = DataConvert.ChangeEquipment(
                        resourceData as ResMaterialEntity, m_project);
                    InsertQuantity(equipment);
                    break;
                case QuantityType.MIXTURERATIO:  //配合比
                    if (optType == 1) //替换
                    {
                        if (resourceType == curQty.TypeID)
                        {
                            m_commonEdit.ReplaceQuantityByResQuantity(curQty, resourceData);
                        }
                        else
                        {
                            PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                        }
                        break;
                    }
                    MixtureRatioEntity lsm = DataConvert.ChangeMixtureRatio(
                        resourceData as ResLSMEntity, m_project);
                    InsertQuantity(lsm);
                    break;
                // User-defined resources are accepted by the switch but add nothing.
                case QuantityType.DEFINE:  //设计工料机   
                    break;
                case QuantityType.SINGLEFEE:  //单价措施费
                    if (optType == 1) //替换
                    {
                        if (resourceType == curQty.TypeID)
                        {
                            m_commonEdit.ReplaceQuantityByResQuantity(
                                curQty as SingleFeeEntity, resourceData as ResSingleFeeEntity);
                        }
                        else
                        {
                            PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                        }
                        break;
                    }
                    SingleFeeEntity single = DataConvert.ChangeSingle(
                        resourceData as ResSingleFeeEntity, m_project);
                    InsertQuantity(single);
                    break;
                case QuantityType.BILL:  //清单模块
                    //先打开定额库
                    if (m_rationLibManager == null || !CommonFunctions.FilePathEquals(m_rationLibManager.RationLibPath, msg))
                    {
                        m_rationLibManager = RationLibManager.Open(msg);
                    }
                    // If the library cannot be opened, no bill is inserted and the user gets no
                    // message here. Bills have no replace branch, so optType is ignored for them.
                    if (m_rationLibManager != null)
                    {
                        //组价不需要把清单转成计量规则
                        BillEntity bill = DataConvert.ChangeBill(
                            m_rationLibManager, resourceData as ResBillEntity,
                            m_project, msg, m_ucResourceSelect);
                        bill.IsStandard = false;
                        InsertQuantity(bill);
                    }
                    break;
                case QuantityType.COMBINATION:  //标准设计
                    if (optType == 1) //替换
                    {
                        if (resourceType == curQty.TypeID)
                        {
                            m_commonEdit.ReplaceQuantityByCode(
                                curQty, (resourceData as ResStandardDesignEntity).Code);
                        }
                        else
                        {
                            PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                        }
                        break;
                    }
                    CombinationEntity comb = DataConvert.ChangeCombination(resourceData as
                        ResStandardDesignEntity, m_project, m_project.CatalogNameDic, m_ucResourceSelect);
                    // The amount chosen in the picker, 1 by default, becomes both the
                    // combination's amount and its formula text. For example, 2.5 is stored as
                    // Amount 2.5 and Formula "2.5".
                    comb.Amount = resAmount;
                    comb.Formula = resAmount.ToString();
                    // Combinations go through InsertComnation rather than InsertQuantity, because
                    // their child items must be placed under the matching project sections.
                    InsertComnation(comb);
                    break;
            }
        }

        /// <summary>
        /// Adds a combination at the focused row and places each of its children under the project
        /// section that has the child's catalog name. All of this is queued as one undoable batch.
        /// </summary>
        private void InsertComnation(QuantityBaseEntity newQty)
        {
            if (m_c1FlexGridCombination.FocusedNode == null || null == m_c1FlexGridCombination.FocusedNode.UserData)
            {
                PopMessage.PopupMessage("录入资源失败：焦点行不存在");
                return;
            }
            int num = 0, index = 0;
            // Both counters start at zero; m_commonEdit assigns the codes of the single fees
            // inside the combination before the catalog names are checked.
            m_commonEdit.SetSingleFeeCodeInCombination(newQty, ref num, ref index, DefineEnum.SpecialityType.UNKNOW_TYPE);
            QuantityBaseEntity parent = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            // If a child's section cannot be matched, the user must pick sections in the dialog;
            // cancelling it abandons the insert before any command is built.
            if (!m_commonEdit.CheckCatalogName(newQty))
            {
                FormCombinationSelectCatalog form = new FormCombinationSelectCatalog(m_project, newQty, null);
                if (form.ShowDialog() != DialogResult.OK) return;
            }
            List<ICommand> list = new List<ICommand>();
            Business.Command.QuantityTreeOperation<QuantityBaseEntity> QTOperation = new Business.Command.QuantityTreeOperation<QuantityBaseEntity>();
            // Under a catalog row the new item becomes a child; otherwise it is added next to
            // the focused row.
            if (parent.TypeID == QuantityType.CATALOG)
            {
                // Under a catalog row the combination becomes a child of that row; otherwise
                // AddCommand is given the focused row and the new item.
                Business.Command.AddChildCommand<QuantityBaseEntity> AddCommand = new Business.Command.AddChildCommand<QuantityBaseEntity>(QTOperation, parent, newQty);
                list.Add(AddCommand);
            }
            else
            {
                Business.Command.AddCommand<QuantityBaseEntity> AddCommand = new Business.Command.AddCommand<QuantityBaseEntity>(QTOperation, parent, newQty);
                list.Add(AddCommand);
            }
            foreach (QuantityBaseEntity catalog in newQty.Children)
            {
                // Each child is moved by catalog name. A name that gives a null section stops the
                // whole insert with a message, and the commands built so far are never queued.
                QuantityBaseEntity newCatalog = m_project.CatalogNameDic[catalog.CatalogName];
                if (newCatalog == null)
                {
                    PopMessage.PopupMessage("录入资源失败！");
                    return;
                }
                if (catalog.TypeID == QuantityType.BILL)
                {
                    (catalog as CatalogEntity).FeeTableID = (newCatalog as CatalogEntity).FeeTableID; //将工程量父项的费用表名称赋给清单
                }
                // m_commonEdit.SetMaterialUllage is called with the combination and each child's
                // target section before that child's add command is built.
                m_commonEdit.SetMaterialUllage(newQty, newCatalog);
                Business.Command.AddChildCommand<QuantityBaseEntity> AddCommand
                    = new Business.Command.AddChildCommand<QuantityBaseEntity>(QTOperation, newCatalog, catalog);
                list.Add(AddCommand);
            }
            Business.Command.BatchOperationCommand command = new Business.Command.BatchOperationCommand(list);
            command.RefreshData = newQty;
            // m_missRedirect is set only while the batch runs and the new row is found in the
            // grid, and it is cleared afterwards.
            m_missRedirect = true;
            m_commandManager.AddCommand(command);
            // Catalog names are set on the new quantity only after the command has added it to the
            // tree.
            QuantityEditCommon.SetQuantityCatalogName(newQty);
            // Moves the grid to the row bound to the new combination once the batch has been
            // applied.
            m_c1FlexGridCombination.FindRowByUserData(newQty);
            m_missRedirect = false;
            // The project is marked as edited only when the insert reaches the end; every early
            // return leaves IsEdit unchanged.
            m_project.IsEdit = true;
        }
        #endregion
    }
}
