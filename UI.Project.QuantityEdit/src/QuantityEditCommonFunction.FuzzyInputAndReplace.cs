/*
 * Provides type-ahead lookup while a Code or Name cell of the quantity grid is being edited, and
 * replaces a grid row's item with one built from a resource library record. Key-up in the editor
 * stores the typed text and the parent control and checks that the library for the row's type can
 * be opened. It then starts a background thread that reads the grid through the UI thread and asks
 * the fuzzy-input popup to search. A flag and a mutex keep lookups from running together, and text
 * typed during a lookup is kept as a pending value. Key-down hands Up/Down to the popup's grid,
 * and leaving a cell or changing the grid hides the popup. The replace methods build a new entity,
 * copy the old row's formula and placement onto it, submit the swap to the command manager and
 * then select the new row.
 */
using C1.Win.C1FlexGrid;
using Model.CommonModel;
using Base.BaseData;
using Base.BaseInterface;
using Base.BaseSetting;
using UI.Project.CommonForm;
using Base.CustomControls;
using Business.CalculateFeeTable;
using Business.CalculateQuantity;
using Business.Command;
using Model.FeeTableModel;
using Model.ProjectModel;
using Model.ResourceModel;
using System.Collections.Generic;
using System;
using System.Windows.Forms;
using UI.ResourceManager;

namespace UI.Project.QuantityEdit
{
    public partial class QuantityEditCommonFunction
    {
        /// <summary>
        /// 编辑在单元格里面输入后松开按键知道匹配结果是否为空
        /// </summary>
        /// <param name="sender">事件触发体</param>
        /// <param name="e">编辑事件</param>
        /// <param name="parentUI">触发匹配结果的窗口（右边表格/左边列表）</param>
        public void C1FlexGrid_KeyUpEdit(object sender, KeyEditEventArgs e, string newValue, System.Windows.Forms.Control parentUI)
        {
            try
            {
                // A null event is the only guard before reading KeyData. The worker thread passes
                // null when it sends a pending value back through this handler, so that call stops
                // here.
                if (e == null)
                {
                    return;
                }

                Keys key = e.KeyData;
                // Navigation and modifier keys leave the text unchanged, so they do not start a
                // lookup.
                switch (key)
                {
                    case Keys.Control:
                    case Keys.Left:
                    case Keys.Right:
                    case Keys.Alt:
                    case Keys.Shift:
                    case Keys.End:
                    case Keys.Home:
                        return;
                }


                // While a lookup is being started, the newest text is only stored. The worker
                // compares it with the text it searched and can send it back through this handler.
                if (m_fuzzyInputLock)//防止在一个显示过程没有结束时候打开另外一个显示而导致异常问题
                {
                    m_fuzzyInputValue = newValue;
                    return;
                }

                m_fuzzyInputLock = true;
                // The worker reads m_tempValue and m_parentUI instead of taking arguments, so both
                // must be set before the thread starts.
                m_tempValue = newValue;
                m_parentUI = parentUI;
                Row row = m_c1FlexGrid.Rows[m_c1FlexGrid.Row];
                QuantityBaseEntity quantity = row.UserData as QuantityBaseEntity;

                bool brtn = true;
                // Each row type needs its own library. If that library cannot be opened, the
                // lookup is dropped and the lock is cleared. Types not listed here keep brtn true.
                switch (quantity.TypeID)
                {
                    case DefineEnum.QuantityType.RATION:
                       brtn = m_ucResourceSelect.CheckAndOpenRationLib();
                        break;
                    case DefineEnum.QuantityType.MATERIAL:
                    case DefineEnum.QuantityType.EQUIPMENT:
                    case DefineEnum.QuantityType.MIXTURERATIO:
                        brtn = m_ucResourceSelect.CheckAndOpenMaterialLib();
                        break;
                    case DefineEnum.QuantityType.SINGLEFEE:
                        brtn = m_ucResourceSelect.CheckAndOpenSingleFeeLib();
                        break;
                    case DefineEnum.QuantityType.COMBINATION:
                        brtn = m_ucResourceSelect.CheckAndOpenCombinaDesignLib();
                        break;
                }
                if (!brtn)
                {
                    m_fuzzyInputLock = false;
                    return;
                }

                // The lookup runs off the UI thread. FuzzyInputOperate marshals its grid reads
                // back through m_parentUI.Invoke.
                System.Threading.Thread thr = new System.Threading.Thread(FuzzyInputOperate);
                thr.Start();
                // The flag is cleared as soon as the thread starts, not when the lookup ends. Any
                // overlap between lookups is left to m_mutex inside the worker.
                m_fuzzyInputLock = false;
            }
            catch (Exception x)
            {
                m_fuzzyInputLock = false;
                PopMessage.WriteLog(x);
            }
        }
        /// <summary>
        /// 编辑在单元格里面输入时按键操作按键事件（用于在单元格里面按上，下按键时传递光标给显示出来的匹配窗口）
        /// </summary>
        /// <param name="sender">事件触发体</param>
        /// <param name="e">编辑事件</param>
        public void C1FlexGrid_KeyDownEdit(object sender, KeyEditEventArgs e)
        {
            try
            {
                // Escape in the Formula editor on a data cell undoes the edit. Both the entity's
                // Formula and the cell text are put back to m_beforeDoubleClickOldValue, and the
                // popup is left alone.
                if (m_c1FlexGrid.Row >= m_c1FlexGrid.Rows.Fixed &&
                    m_c1FlexGrid.Col >= m_c1FlexGrid.Cols.Fixed &&
                    m_c1FlexGrid.Cols[m_c1FlexGrid.Col].Name == "Formula" &&
                    m_c1FlexGrid.Editor.Visible &&
                    e.KeyData == Keys.Escape)
                {//取消工程里面数量编辑操作
                    object userData = m_c1FlexGrid.Rows[m_c1FlexGrid.Row].UserData;
                    QuantityBaseEntity quantity = userData as QuantityBaseEntity;
                    if (quantity != null)
                    {
                        quantity.Formula = m_beforeDoubleClickOldValue.ToString();
                        m_c1FlexGrid.Rows[m_c1FlexGrid.Row][m_c1FlexGrid.Col] = m_beforeDoubleClickOldValue.ToString();
                        return;
                    }
                }
                //增加判断：匹配结果为空
                if ((!m_fuzzyInput.FlexGrid.Visible) || m_fuzzyInput.FlexGrid.Rows.Count == 0)
                {
                    return;
                }

                // Only Up and Down are diverted to the popup. Other keys keep working in the cell
                // editor.
                if (e.KeyData != Keys.Up && e.KeyData != Keys.Down)
                {
                    return;
                }

                m_fuzzyInput.FocusMark = true;
                m_fuzzyInput.FlexGrid.Focus();
                // Handled is set so the grid does not also move its own cursor for this key.
                e.Handled = true;
                // Down enters the popup at its first data row, just below the fixed rows. Up
                // enters it at its last row. For example, with 1 fixed row and 6 rows, Down
                // selects row 1 and Up selects row 5.
                if (e.KeyData == Keys.Down)
                {
                    m_fuzzyInput.FlexGrid.Row = m_fuzzyInput.FlexGrid.Rows.Fixed;
                }
                else if (e.KeyData == Keys.Up)
                {
                    m_fuzzyInput.FlexGrid.Row = m_fuzzyInput.FlexGrid.Rows.Count - 1;
                }
            }
            catch (Exception x)
            {
                PopMessage.WriteLog(x);
            }
        }
        /// <summary>
        /// 左边表格编辑后鼠标离开区域时候
        /// </summary>
        /// <param name="sender">事件触发体</param>
        /// <param name="e">编辑事件</param>
        public void C1FlexGrid_LeaveCell(object sender, EventArgs e)
        {
            // Moving to another cell hides any open popup, so a match list is never shown against
            // the wrong cell.
            if (m_fuzzyInput != null)
            {
                m_fuzzyInput.HideMe();
            }
        }

        #region 模糊输入判断
        /// <summary>
        /// 当在编辑器里面输入时候的模糊查询操作
        /// </summary>
        private void FuzzyInputOperate()
        {
            // The mutex makes concurrent lookup threads run one after another. The released flag
            // records whether it has already been let go, so the catch block never releases it
            // twice.
            m_mutex.WaitOne();
            bool released = false;
            try
            {
                //获取模糊查询数据值
                QuantityBaseEntity quantity = null;
                int iRow = 0;
                int iCol = 0;
                string sOldValue = null;
                string oldValue = null;
                FuzzyInput.Coordinates rect = null;
                // The grid belongs to the UI thread, which may change it while this lookup runs,
                // so its focused row, cell text and cell position are read there.
                m_parentUI.Invoke((MethodInvoker)delegate
                {
                    quantity = m_c1FlexGrid.FocusedNode.UserData as QuantityBaseEntity;
                    iRow = m_c1FlexGrid.Row;
                    iCol = m_c1FlexGrid.Col;
                    sOldValue = m_c1FlexGrid.Cols[iCol].Name;
                    oldValue = m_c1FlexGrid.GetDataDisplay(iRow, iCol);
                    rect = m_fuzzyInput.GetCoordinatesFromFlexGrid(m_c1FlexGrid, iRow, iCol);
                });
                // This is the text captured when this thread was started. Text typed later is in
                // m_fuzzyInputValue.
                string newValue = m_tempValue;
                // A search runs only for library-backed row types, and only in the Code or Name
                // column. The column name decides whether the popup matches by code or by name.
                if ((quantity.TypeID == DefineEnum.QuantityType.RATION ||
                    quantity.TypeID == DefineEnum.QuantityType.MATERIAL ||
                    quantity.TypeID == DefineEnum.QuantityType.EQUIPMENT ||
                    quantity.TypeID == DefineEnum.QuantityType.MIXTURERATIO||
                    quantity.TypeID == DefineEnum.QuantityType.SINGLEFEE ||
                   quantity.TypeID == DefineEnum.QuantityType.COMBINATION) &&
                    (sOldValue == "Code" || sOldValue == "Name"))
                {
                    InputType inputType = (sOldValue == "Code") ? InputType.CODE : InputType.NAME;
                    m_fuzzyInput.FuzzyInputOperate(oldValue, newValue, inputType, m_parentUI, rect, quantity.TypeID, m_ucResourceSelect);
                }

                m_fuzzyInputLock = false;
                // After the search, a pending value that is neither the reset marker nor the text
                // just searched is taken and the marker is restored. For example, if "AB" was
                // searched and "ABC" was typed meanwhile, "ABC" is sent back through
                // C1FlexGrid_KeyUpEdit on the UI thread.
                if (m_fuzzyInputValue != "" + ((char)1) + "" && m_fuzzyInputValue != newValue)
                {
                    string tempValue = m_fuzzyInputValue;
                    m_fuzzyInputValue = "" + ((char)1) + "";
                    KeyUpEdit keyEdit = C1FlexGrid_KeyUpEdit;
                    released = true;
                    // The mutex is released before the blocking Invoke, so this thread does not
                    // hold it while it waits on the UI thread.
                    m_mutex.ReleaseMutex();
                    m_parentUI.Invoke(keyEdit, (object)null, (KeyEditEventArgs)null, (object)tempValue, (object)m_parentUI);
                }
                else
                {
                    released = true;
                    m_mutex.ReleaseMutex();
                }
            }
            catch (Exception)
            {
                // Any failure clears the lock and releases the mutex if it is still held. Without
                // this, every later lookup thread would block in WaitOne.
                m_fuzzyInputLock = false;
                if (!released)
                {
                    m_mutex.ReleaseMutex();
                }
                //可能是调用了数据库被关闭异常
            }
        }
        /// <summary>
        /// 表格改变事件（比如修改一个内容后重算所有或者修改主材时操作是和列表有关系的）
        /// </summary>
        /// <param name="sender">事件触发体</param>
        /// <param name="e">编辑事件</param>
        public void C1FlexGrid_GridChanged(object sender, GridChangedEventArgs e)
        {
            // Any grid change, such as a full recalculation, hides the popup because its position
            // and matches may no longer fit the grid.
            if (m_fuzzyInput != null)
            {
                m_fuzzyInput.HideMe();
            }
        }
        #endregion
        #region 修改工料机（材料、人工、设备、定额）
        /// <summary>
        /// 修改工料机（材料、人工、设备、定额）
        /// </summary>
        /// <param name="curQty">当前行所在工料机</param>
        /// <param name="code">库中工料机编码</param>
        /// <returns></returns>
        public bool ReplaceQuantityByCode(QuantityBaseEntity curQty, string code)
        {
            QuantityBaseEntity newQty = null;
            // Each row type is looked up by code in its own library. A missing record shows a
            // message and returns false before anything in the project changes.
            if (curQty.TypeID == DefineEnum.QuantityType.RATION)
            {
                ResRationEntity resRation = m_ucResourceSelect.GetRationByCode(code) as ResRationEntity;
                if (resRation == null)
                {
                    PopMessage.PopupMessage("未能找到编号为：" + code + " 的定额！");
                    return false;
                }
                newQty = DataConvert.ChangeRation(resRation, m_project, m_ucResourceSelect);

                // A ration with append rates opens its settings dialog, and the dialog's result is
                // not checked. A ration with a step entity asks for the actual step, and only OK
                // applies it through DealRationStep.
                if ((newQty as RationEntity).AppendRate.Count > 0)
                {
                    FormRationAppendRateSet formRationAppendRateSet = new FormRationAppendRateSet(newQty as RationEntity);
                    formRationAppendRateSet.ShowDialog();
                }

                if ((newQty as RationEntity).StepEntity != null)
                {
                    FormRationStepSet formRationStepSet = new FormRationStepSet((newQty as RationEntity).StepEntity.Radix, newQty.Name);
                    if (formRationStepSet.ShowDialog() == DialogResult.OK)
                        DealRationStep(newQty as RationEntity, formRationStepSet.Step);
                }

            }
            else if (curQty.TypeID == DefineEnum.QuantityType.MATERIAL || curQty.TypeID == DefineEnum.QuantityType.EQUIPMENT)
            {
                // Only the first match for the code is used when several materials share it.
                List<object> list = m_ucResourceSelect.GetMaterialByCode(code);
                if (null == list || list.Count == 0)
                {
                    // When no material is found, the current row's Provider is still set to "乙供"
                    // before returning false.
                    if (curQty.TypeID == DefineEnum.QuantityType.MATERIAL)
                    {
                        (curQty as MaterialEntity).Provider = "乙供";
                    }
                    if (curQty.TypeID == DefineEnum.QuantityType.EQUIPMENT)
                    {
                        (curQty as EquipmentEntity).Provider = "乙供";
                    }
                    PopMessage.PopupMessage("未能找到编号为：" + code + " 的主材！");
                    return false;
                }
                ResMaterialEntity resMaterial = list[0] as ResMaterialEntity;
                //判读是否要选择关联定额
                if (m_ucResourceSelect.GetIsLoadRation()
                    && m_project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE
                    && m_project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION
                    && resMaterial.RelationRation.Children.Count > 0
                    && (curQty.TypeID == DefineEnum.QuantityType.CATALOG || curQty.Parent.TypeID == DefineEnum.QuantityType.CATALOG))
                {
                    // The dialog receives a clone, so changes made in it do not touch the library
                    // record that is later passed to ReplaceMaterialByResMaterial.
                    FormRelationRation form = new FormRelationRation(resMaterial.Clone() as ResMaterialEntity, m_ucResourceSelect);
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        decimal materialAmount = form.MaterialAmount;//获取当前材料消耗值

                        ReplaceMaterialByResMaterial(resMaterial, materialAmount, form.rationList);//更换材料

                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }


                // An equipment record cannot replace an item whose parent is a ration or a mixture
                // ratio.
                if (resMaterial.MaterialType == DefineEnum.QuantityType.EQUIPMENT && (curQty.Parent.TypeID == DefineEnum.QuantityType.RATION || curQty.Parent.TypeID == DefineEnum.QuantityType.MIXTURERATIO))
                {
                    PopMessage.PopupMessage("配合比下不能添加设备！");
                    return false;
                }

                // The kind of entity is decided by the library record's MaterialType, not by the
                // current row's type. So a material row can become equipment, and equipment can
                // become material.
                if (resMaterial.MaterialType == DefineEnum.QuantityType.EQUIPMENT)
                {
                    newQty = DataConvert.ChangeEquipment(resMaterial, m_project);
         
                }
                else
                {
                    newQty = DataConvert.ChangeMaterial(resMaterial, m_project , curQty.GetCatalogTypeName());
                }

            }
            else if (curQty.TypeID == DefineEnum.QuantityType.MIXTURERATIO)
            {
                ResLSMEntity resLSM = m_ucResourceSelect.GetLsmEntityByCode(code);
                if (resLSM == null)
                {
                    PopMessage.PopupMessage("未能找到编号为：" + code + " 的配合比！");
                    return false;
                }
                newQty = DataConvert.ChangeMixtureRatio(resLSM, m_project);
            }
            else if (curQty.TypeID == DefineEnum.QuantityType.COMBINATION)
            {
                //修改为从组合设计库里面取当前组合设计的组成部分替换当前部分
                ResStandardDesignEntity resComBina = m_ucResourceSelect.GetCombinaByCode(code)as ResStandardDesignEntity;
                // A combination code that is not found returns false without any message.
                if (null == resComBina) return false;
                 newQty= DataConvert.ChangeCombination(resComBina, m_project, m_project.CatalogNameDic,m_ucResourceSelect);
            }

            // In RATION mode the new item takes the old one's parent, combination links and
            // catalog name, so it sits in the same tree position.
            if (m_project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION)
            {
                newQty.Parent = curQty.Parent;
                newQty.CombinationID = curQty.CombinationID;
                newQty.CombinationParent = curQty.CombinationParent;
                newQty.CatalogName = curQty.CatalogName;
            }
            BillEntity bill = curQty.GetBelongBillQuantity();
            // Replacing any item under a bill marks that bill as non-standard, but only when the
            // configuration flag is set.
            if (bill != null && SystemPathConfig.IsReBuildBillCode)
            {
                bill.IsStandard = false;
            }
            // Formula and the two amount flags carry over, so the replaced row keeps the quantity
            // the user entered.
            newQty.Formula = curQty.Formula;
            newQty.HasParentAmount = curQty.HasParentAmount;
            newQty.IsDivideUnit = curQty.IsDivideUnit;
            
            // Combinations need their children re-parented by catalog, so they take a separate
            // path. All other types are submitted as a single ReplaceCommand.
            if (curQty.TypeID == DefineEnum.QuantityType.COMBINATION)
            {
                ReplaceCombinaByCode(curQty, newQty);
            }
            else
            {
                ReplaceCommand<QuantityBaseEntity> command = new ReplaceCommand<QuantityBaseEntity>(curQty, newQty);
                command.RefreshData = newQty;
                m_commandManager.AddCommand(command);
            }
            
            // After the command is added, the grid moves to the row now holding newQty.
            m_c1FlexGrid.FindRowByUserData(newQty);
            m_project.IsEdit = true;

            return true;
        }
        #region   设置组合设计替换时，组合设计下的定额，材料，独立费的选项
        private void ReplaceCombinaByCode(QuantityBaseEntity curQty, QuantityBaseEntity newQty)
        {
            // The command is built first but only added at the end. Cancelling the catalog dialog,
            // or a failed catalog lookup, returns without submitting it.
            CombinationReplaceCommand<QuantityBaseEntity> command = new CombinationReplaceCommand<QuantityBaseEntity>(curQty, newQty);
            if (!CheckCatalogName(newQty))
            {
                // When the new combination's catalog names do not fit the project, the user must
                // choose catalogs first.
                FormCombinationSelectCatalog formCombinationSelectCatalog = new FormCombinationSelectCatalog(m_project, newQty, null, 1, false);
                if (formCombinationSelectCatalog.ShowDialog() != DialogResult.OK)
                    return;
            }
            foreach (QuantityBaseEntity item in newQty.Children)
            {
                // Each child is moved under the project item registered under its catalog name.
                // Catalog children also take that item's FeeTableID, and ullage is set against the
                // target.
                QuantityBaseEntity getItem = m_project.CatalogNameDic[item.CatalogName];
                if (getItem == null)
                {
                    PopMessage.PopupMessage("替换资源失败！");
                    return ;
                }
                item.Parent = getItem;
                if (item.TypeID == DefineEnum.QuantityType.CATALOG)
                {
                    (item as CatalogEntity).FeeTableID = (getItem as CatalogEntity).FeeTableID;
                }
                //处理耗损
                SetMaterialUllage(newQty, getItem);
            }
            // RefreshDataBak and RefreshData hold the old and new combination for the command's
            // refresh.
            command.RefreshDataBak = curQty;
            command.RefreshData = newQty;
            m_commandManager.AddCommand(command);
            // Catalog names are set after the command is submitted.
            QuantityEditCommon.SetQuantityCatalogName(newQty);
        }
        #endregion
        #endregion
        /// <summary>
        /// 用库中材料替换当前工料机，并添加其关联定额
        /// </summary>
        /// <param name="resMaterial">库中材料</param>
        /// <param name="materialAmount">材料消耗值</param>
        /// <param name="list">关联定额</param>
        public void ReplaceMaterialByResMaterial(ResMaterialEntity resMaterial, decimal materialAmount, List<RelationRationEntity> list)
        {
            // The item to replace is always taken from the grid's focused row, not from a
            // parameter, so the focus must not move between the dialog and this call.
            QuantityBaseEntity curQty = m_c1FlexGrid.FocusedNode.UserData as QuantityBaseEntity;
            List<QuantityBaseEntity> quList = new List<QuantityBaseEntity>();
            List<ICommand> cmdList = new List<ICommand>();
            QuantityBaseEntity newQty;
            if (resMaterial.MaterialType == DefineEnum.QuantityType.MATERIAL){
                newQty = DataConvert.ChangeMaterial(resMaterial, m_project, curQty.GetCatalogTypeName());
            }
            else{
                newQty = DataConvert.ChangeEquipment(resMaterial, m_project);
            }
            
            //先设置工程量和消耗值，避免右边的马上计算数量造成误差
            newQty.Formula = materialAmount.ToString();

            //避免组合设计下的定额替换后父项自动改变
            
            newQty.HasParentAmount = curQty.HasParentAmount;
            newQty.IsDivideUnit = curQty.IsDivideUnit;
            newQty.CombinationID = curQty.CombinationID;
            newQty.CombinationParent = curQty.CombinationParent;
           
            newQty.CatalogName = curQty.CatalogName;
            QuantityTreeOperation<QuantityBaseEntity> optTree = new QuantityTreeOperation<QuantityBaseEntity>();
            // Each related ration's quantity is its library amount times the material amount. For
            // example, 0.5 × 4 gives the formula "2". Each ration also inherits the new material's
            // flags, combination links and catalog name.
            foreach (RelationRationEntity item in list)
            {
                ResRationEntity rationEntityres = m_ucResourceSelect.GetRationEntityByCode(item.Code);
                RationEntity rationEntity = DataConvert.ChangeRation(rationEntityres,m_project, m_ucResourceSelect);
                rationEntity.Formula = (item.Amount * materialAmount).ToString();
                rationEntity.HasParentAmount = newQty.HasParentAmount;
                rationEntity.IsDivideUnit = newQty.IsDivideUnit;
                rationEntity.CombinationID = newQty.CombinationID;
                rationEntity.CombinationParent = newQty.CombinationParent;
                rationEntity.CatalogName = newQty.CatalogName;
                // The ration add commands are listed before the replace command, and all of them
                // go into one BatchOperationCommand submitted as a single entry.
                cmdList.Add(new AddCommand<QuantityBaseEntity>(optTree, curQty, rationEntity));
                quList.Add(rationEntity);
            }
            ReplaceCommand<QuantityBaseEntity> command = new ReplaceCommand<QuantityBaseEntity>(curQty, newQty);
            command.RefreshData = newQty;
            cmdList.Add(command);
            quList.Add(newQty);
            if (cmdList.Count > 0)
            {
                m_commandManager.AddCommand(new BatchOperationCommand(cmdList, true));
                foreach (var item in quList)
                {
                    QuantityEditCommon.SetQuantityCatalogName(item);
                }
                // quList ends with newQty, so the grid selects the new material row.
                m_c1FlexGrid.FindRowByUserData(quList[quList.Count - 1]);
                m_project.IsEdit = true;
            }
        }
        /// <summary>
        /// Does the same work as ReplaceQuantityByCode but takes a record already picked from the
        /// library. It adds a single-fee branch and has no related-ration dialog or combination
        /// branch.
        /// </summary>
        public bool ReplaceQuantityByResQuantity(QuantityBaseEntity curQty, object resourceData)
        {
            QuantityBaseEntity newQty = null;
            if (curQty.TypeID == DefineEnum.QuantityType.RATION)
            {
                ResRationEntity resRation = resourceData as ResRationEntity;
                if (resRation == null)
                {
                    PopMessage.PopupMessage("选择的定额有误！");
                    return false;
                }
                newQty = DataConvert.ChangeRation(resRation, m_project, m_ucResourceSelect);

                if ((newQty as RationEntity).AppendRate.Count > 0)
                {
                    FormRationAppendRateSet formRationAppendRateSet = new FormRationAppendRateSet(newQty as RationEntity);
                    formRationAppendRateSet.ShowDialog();
                }

                if ((newQty as RationEntity).StepEntity != null)
                {
                    FormRationStepSet formRationStepSet = new FormRationStepSet((newQty as RationEntity).StepEntity.Radix, newQty.Name);
                    if (formRationStepSet.ShowDialog() == DialogResult.OK)
                        DealRationStep(newQty as RationEntity, formRationStepSet.Step);
                }

            }
            else if (curQty.TypeID == DefineEnum.QuantityType.MATERIAL || curQty.TypeID == DefineEnum.QuantityType.EQUIPMENT)
            {
                // The chosen record is wrapped in a list so the shared material path below can
                // read it as list[0].
                List<object> list = new List<object>();
                list.Add(resourceData);
                if (null == list || list.Count == 0)
                {
                    if (curQty.TypeID == DefineEnum.QuantityType.MATERIAL)
                    {
                        (curQty as MaterialEntity).Provider = "乙供";
                    }
                    if (curQty.TypeID == DefineEnum.QuantityType.EQUIPMENT)
                    {
                        (curQty as EquipmentEntity).Provider = "乙供";
                    }
                    PopMessage.PopupMessage("选择的主材有误！");
                    return false;
                }
                ResMaterialEntity resMaterial = list[0] as ResMaterialEntity;
                // Equipment cannot go under a ration or a mixture ratio, the same rule as the
                // by-code path.
                if (resMaterial.MaterialType == DefineEnum.QuantityType.EQUIPMENT && (curQty.Parent.TypeID == DefineEnum.QuantityType.RATION || curQty.Parent.TypeID == DefineEnum.QuantityType.MIXTURERATIO))
                {
                    PopMessage.PopupMessage("配合比下不能添加设备！");
                    return false;
                }

                if (resMaterial.MaterialType == DefineEnum.QuantityType.EQUIPMENT)
                {
                    newQty = DataConvert.ChangeEquipment(resMaterial, m_project);
                }
                else
                {
                    newQty = DataConvert.ChangeMaterial(resMaterial, m_project, curQty.GetCatalogTypeName());
                }

            }
            else if (curQty.TypeID == DefineEnum.QuantityType.MIXTURERATIO)
            {
                ResLSMEntity resLSM = resourceData as ResLSMEntity;
                if (resLSM == null)
                {
                    PopMessage.PopupMessage("选择的配合比有误！");
                    return false;
                }
                newQty = DataConvert.ChangeMixtureRatio(resLSM, m_project);
            }
            else if (curQty.TypeID == DefineEnum.QuantityType.SINGLEFEE)
            {
                // A single fee is placed at the old item's position whatever the project mode, and
                // its catalog name is set here, before the command is submitted.
                ResSingleFeeEntity resSigle = resourceData as ResSingleFeeEntity;
                if (null == resSigle)
                {
                    PopMessage.PopupMessage("未能从库中找到所选择的独立费！");
                    return false;
                }
                newQty = DataConvert.ChangeSingle(resSigle, m_project);
                newQty.Parent = curQty.Parent;
                newQty.CombinationID = curQty.CombinationID;
                newQty.CombinationParent = curQty.CombinationParent;
                newQty.CatalogName = curQty.CatalogName;
                QuantityEditCommon.SetQuantityCatalogName(newQty);
            }

            // For types other than single fee, RATION mode copies the old tree position and the
            // bill may be marked non-standard, as in ReplaceQuantityByCode.
            if (curQty.TypeID != DefineEnum.QuantityType.SINGLEFEE)
            {
                if (m_project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION)
                {
                    newQty.Parent = curQty.Parent;
                    newQty.CombinationID = curQty.CombinationID;
                    newQty.CombinationParent = curQty.CombinationParent;
                    newQty.CatalogName = curQty.CatalogName;
                }
                BillEntity bill = curQty.GetBelongBillQuantity();
                if (bill != null && SystemPathConfig.IsReBuildBillCode)
                {
                    bill.IsStandard = false;
                }
            }
            // Every path here ends in a plain ReplaceCommand that keeps the old formula and flags.
            newQty.Formula = curQty.Formula;
            newQty.HasParentAmount = curQty.HasParentAmount;
            newQty.IsDivideUnit = curQty.IsDivideUnit;
            ReplaceCommand<QuantityBaseEntity> command = new ReplaceCommand<QuantityBaseEntity>(curQty, newQty);
            command.RefreshData = newQty;
            m_commandManager.AddCommand(command);
          
            m_c1FlexGrid.FindRowByUserData(newQty);

            m_project.IsEdit = true;

            return true;
        }

        public void DealRationStep(RationEntity newQty, decimal tempStep)
        {
            RationStepEntity stepEntity = newQty.StepEntity;
            // The number of steps is the distance from the base value divided by the step size.
            // For example, with an actual step of 30, a Radix of 20 and a RationMultiplicat of 5,
            // stepCount is 2.
            decimal stepCount = (tempStep - stepEntity.Radix) / stepEntity.RationMultiplicat;

            // A negative count is ignored unless the step allows reductions. A count of zero also
            // leaves the ration unchanged.
            if (!stepEntity.IsReduce && stepCount < 0)
                return;
            else
            {
                if (stepCount != 0)
                {
                    // The code becomes "<code>+<related code>*<count>", and the name records the
                    // actual step entered.
                    newQty.Code = newQty.Code + "+" + stepEntity.RalatRation + "*" + stepCount;
                    newQty.Name = String.Format("{0} (实际:{1})", newQty.Name, tempStep);

                    
                    ResRationEntity resRation = m_ucResourceSelect.GetRationByCode(stepEntity.RalatRation) as ResRationEntity;
                    RationEntity relationRation = DataConvert.ChangeRation(resRation, m_project, m_ucResourceSelect);
                    // Resources of the related ration are merged by Code. A matching entry gains
                    // Amount × stepCount. An entry that does not exist is scaled by stepCount and
                    // added. For example, an entry of 3 with a related amount of 0.5 at count 2
                    // becomes 4.
                    foreach (LSMEntity item in relationRation.LsmList)
                    {
                        LSMEntity tempLsm = newQty.LsmList.Find(delegate(LSMEntity _item) { return item.Code == _item.Code; });

                        if (tempLsm != null)
                        {
                            tempLsm.Amount = tempLsm.Amount + item.Amount * stepCount;
                        }
                        else
                        {
                            item.Amount = item.Amount * stepCount;
                            newQty.LsmList.Add(item);
                        }
                    }
                }
            }

        }



    }
}
