/*
 * Handles in-place edits and batch changes to the material and equipment lists of the material
 * analysis control. Each change goes through m_commandManager as a ChangeValueCommand,
 * ReplaceCommand or BatchOperationCommand, so the undo and redo buttons can step through it. The
 * right grid shows one row per MaterialEntityLst or EquipmentEntityLst, and its checked "Select"
 * column decides which rows the batch menu items act on; the lower grid edits single
 * QuantityBaseEntity rows. Before-edit handlers store the cell value in the shared m_oldValue
 * field, which the after-edit handlers use both to skip unchanged edits and as the command's old
 * value. After a change the handlers set m_project.IsEdit, rebuild the grid through ShowRightData,
 * ShowMaterialData or ShowEquipmentData, refresh buttons with SetControlEnable, and call
 * QuantityEditCommon.StatProjectQuantity when the changed field is one that feeds the project
 * quantity statistics.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Base.BaseInterface;
using Base.BaseSetting;
using Base.CustomControls;
using Business;
using Business.Command;
using Business.CalculateQuantity;
using Business.CalculateFeeTable;
using Model.FeeTableModel;
using Model.ResourceModel;
using Model.ProjectModel;
using UI.Project.QuantityEdit;
using UI.Project.CommonForm;
using Base.BaseData;
using UI.ResourceManager;
using System.Linq;
using Model;
using C1.Win.C1FlexGrid;
namespace UI.Project.ProjectFee
{
    public partial class UserControlMaterialAnalysis : Base.BaseSetting.BaseUserControl, IResourceOwner
    {
        #region  ***右键***
        /// <summary>
        /// 右边服务器事件，双击结束后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c0FlexGridExtendRight_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                // Edits of the "Select" check column only change selection state: they set
                // Selected on the list entities and on the cell, create no command, leave IsEdit
                // alone and return early.
                if (c0FlexGridExtendRight.Cols[e.Col].Name == "Select")
                {
                    // The check state is read after the edit, so it is the value copied to every
                    // affected row.
                    bool value = (c0FlexGridExtendRight.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked);
                    RowCollection rows = null;
                    // Row 0 acts as the header: checking it applies to every row of the grid,
                    // while checking a data row applies to all currently selected rows, so a
                    // multi-row selection toggles together.
                    if (e.Row == 0)
                    {
                        rows = c0FlexGridExtendRight.Rows;
                    }
                    else
                    {
                        rows = c0FlexGridExtendRight.Rows.Selected;
                    }
                    foreach (Row row in rows)
                    {
                        // The full row collection includes row 0, which carries no list entity, so
                        // it is skipped.
                        if (row.Index == 0)
                        {
                            continue;
                        }
                        object data = row.UserData;
                        // A row's UserData is treated as a material list, or otherwise as an
                        // equipment list; both expose Selected, which the selection helpers used
                        // by the batch setters can read back.
                        if (data is MaterialEntityLst)
                        {
                            MaterialEntityLst materialEntityLst = data as MaterialEntityLst;
                            materialEntityLst.Selected = value;
                        }
                        else
                        {
                            EquipmentEntityLst equipmentEntityLst = data as EquipmentEntityLst;
                            equipmentEntityLst.Selected = value;
                        }
                        // Writing the cell keeps the check boxes of the other affected rows in
                        // line with their entity flags, not just the row that was clicked.
                        row["Select"] = value;
                    }
                    return;
                }
                object newValue = c0FlexGridExtendRight.GetData(e.Row, e.Col);//新的值
                // No command is created when the value did not change, so undo does not collect
                // empty steps. m_oldValue is captured by the before-edit handler. A cleared cell
                // gives null, which is compared like any other value.
                if (object.Equals(newValue, m_oldValue))//前后系数未改变，不生成命令//无需改变
                    return;
                //验证输入数字大小
                if (c0FlexGridExtendRight.Cols[e.Col].DataType == typeof(decimal))
                {
                    // Decimal columns are capped at 10^15: 1000000000000000 is accepted,
                    // 1000000000000001 is refused and the cell is set back to the captured old
                    // value without any command being recorded.
                    if (Base.BaseSetting.CommonFunctions.ToDecimal(newValue) > 1000000000000000)
                    {
                        PopMessage.PopupMessage("输入数字过大！");
                        c0FlexGridExtendRight.Rows[e.Row][e.Col] = m_oldValue;
                        return;
                    }
                }
                // The command holds the row's UserData entity, the column name as the property to
                // change, and both values; it is added before the refresh and statistics steps
                // below.
                m_commandManager.AddCommand(new ChangeValueCommand(m_changeValueOperation, c0FlexGridExtendRight.Rows[e.Row].UserData, c0FlexGridExtendRight.Cols[e.Col].Name, m_oldValue, newValue));
                // Button state is refreshed straight after the command is added so the undo button
                // reflects this edit.
                SetControlEnable();
                // Price and weight edits always rebuild the list, while the provider, wastage,
                // transport, picture, mix-rate and tax columns do so only on the material and
                // equipment list tabs; after the rebuild the previous current row is restored.
                if (c0FlexGridExtendRight.Cols[e.Col].Name == "MatMarketPrice" ||
                    c0FlexGridExtendRight.Cols[e.Col].Name == "Weight" ||
                    c0FlexGridExtendRight.Cols[e.Col].Name == "EquMarketPrice" ||
                    ((c1DockingTabRight.SelectedTab.Text == "主材列表" ||
                    c1DockingTabRight.SelectedTab.Text == "设备列表") &&
                    (c0FlexGridExtendRight.Cols[e.Col].Name == "Provider" ||
                    c0FlexGridExtendRight.Cols[e.Col].Name == "UllageRate" ||
                    c0FlexGridExtendRight.Cols[e.Col].Name == "TransportType" ||
                    c0FlexGridExtendRight.Cols[e.Col].Name == "IsTranPort" ||
                    c0FlexGridExtendRight.Cols[e.Col].Name == "IsCalculateCustodyFee" ||
                    c0FlexGridExtendRight.Cols[e.Col].Name == "PictureID" ||
                    c0FlexGridExtendRight.Cols[e.Col].Name == "EquipmentTransportMixRate" ||
                    c0FlexGridExtendRight.Cols[e.Col].Name == "IsNeedTransportMix"||
                    c0FlexGridExtendRight.Cols[e.Col].Name == "NoTaxRate")))
                {
                    // ShowRightData(true) rebuilds the rows, so the current row index is saved
                    // first; if the list shrank, for example from 12 rows to 10 while row 11 was
                    // current, the cursor is clamped to row 9, the last one.
                    int row = c0FlexGridExtendRight.Row;
                    ShowRightData(true);
                    if (c0FlexGridExtendRight.Rows.Count <= row)
                    {
                        row = c0FlexGridExtendRight.Rows.Count - 1;
                    }
                    c0FlexGridExtendRight.Row = row;
                }

                // Only weight, transport type and wastage rate changes recompute the project
                // quantity statistics in this handler.
                if (c0FlexGridExtendRight.Cols[e.Col].Name == "Weight" ||
                     c0FlexGridExtendRight.Cols[e.Col].Name == "TransportType" ||
                     c0FlexGridExtendRight.Cols[e.Col].Name == "UllageRate")
                {
                    QuantityEditCommon.StatProjectQuantity(m_project);
                }
                // The project is marked edited only when the edit got this far; the early returns
                // for unchanged values, oversized numbers and selection checks leave IsEdit as it
                // was.
                m_project.IsEdit = true;
            }
            catch (Exception ex)
            {
                // Any exception from the command, refresh or statistics steps is shown as one
                // failure message and logged; a command added before the failure stays in the
                // manager.
                PopMessage.PopupMessage("修改失败！");
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// 左边服务器事件，双击开始前
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c0FlexGridExtendBelow_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Coordinates outside the current row or column range are ignored before GetData is
            // called.
            if ((e.Row > c0FlexGridExtendBelow.Rows.Count - 1) || (e.Col > c0FlexGridExtendBelow.Cols.Count - 1)) return;
            // This value is the baseline that the after-edit handler compares with and records as
            // the command's old value.
            m_oldValue = c0FlexGridExtendBelow.GetData(e.Row, e.Col);
        }

        /// <summary>
        /// 左边服务器事件，双击结束后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c0FlexGridExtendBelow_AfterEdit(object sender, RowColEventArgs e)
        {
            // The entity is taken before ShowRightData rebuilds the grids, so the same object can
            // be passed to LocationQuantity after the refresh.
            QuantityBaseEntity quantity = c0FlexGridExtendBelow.Rows[e.Row].UserData as QuantityBaseEntity;
            object newValue = c0FlexGridExtendBelow.GetData(e.Row, e.Col);//新的值
            if (object.Equals(newValue, m_oldValue))//前后系数未改变，不生成命令//无需改变
                return;
            //验证输入数字大小
            if (c0FlexGridExtendBelow.Cols[e.Col].DataType == typeof(decimal))
            {
                if (Base.BaseSetting.CommonFunctions.ToDecimal(newValue) > 1000000000000000)
                {
                    PopMessage.PopupMessage("输入数字过大！");
                    c0FlexGridExtendBelow.Rows[e.Row][e.Col] = m_oldValue;
                    return;
                }
            }
            // The lower grid has a single "Price" column for both kinds of entity; it is mapped to
            // MatMarketPrice on the material list tab and to EquMarketPrice on any other tab
            // before the command is built.
            string colName = c0FlexGridExtendBelow.Cols[e.Col].Name;
            if (colName.Equals("Price"))
            {
                if (c1DockingTabRight.SelectedTab.Text == "主材列表")
                {
                    colName = "MatMarketPrice";
                }
                else
                {
                    colName = "EquMarketPrice";
                }
            }
            m_commandManager.AddCommand(new ChangeValueCommand(m_changeValueOperation, c0FlexGridExtendBelow.Rows[e.Row].UserData, colName, m_oldValue, newValue));//向命令管理器添加命令
            // Only market price changes recompute the project quantity statistics here, and they
            // do so before the grids are rebuilt below.
            if (colName == "MatMarketPrice" || colName == "EquMarketPrice")
            {
                QuantityEditCommon.StatProjectQuantity(m_project);
            }
            m_project.IsEdit = true;
            // The order matters: the right grid is rebuilt first, then the quantity is located,
            // then the right grid's click handler is run with null arguments against the rebuilt
            // rows.
            ShowRightData(true);//重新显示右边工料
            LocationQuantity(quantity);
            c0FlexGridExtendRight_Click(null, null);
        }
        #endregion

        #region  ***提量编辑工具条事件***

        /// <summary>
        /// 撤销
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1ButtonUndo_Click(object sender, EventArgs e)
        {
            // Steps back one command, which for a batch operation is the whole
            // BatchOperationCommand, then redraws the lists and the button state.
            m_commandManager.Undo(1);
            ShowRightData(true);
            SetControlEnable();
        }

        /// <summary>
        /// 重复
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1ButtonRedo_Click(object sender, EventArgs e)
        {
            // Replays one command, the counterpart of the undo button, followed by the same
            // redraw.
            m_commandManager.Redo(1);
            ShowRightData(true);
            SetControlEnable();
        }

        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1ButtonExportList_Click(object sender, EventArgs e)
        {
            bool bx = false;
            // Municipal road and municipal quality form projects always use the Excel export;
            // other project types use it only when the MaterialListFormat feature is on, and
            // otherwise go to exportMaterialInventory.
            switch (m_project.BaseInfo.ProjectPropertyInfo.ProjectType)
            {
                case DefineEnum.ProjectType.MUNICIPAL_ROAD:
                case DefineEnum.ProjectType.MUNICIPAL_QUALITY_FORM:
                    bx = true;
                    break;
            }
            if (GlobalVariables.GetFeatures(DefineEnum.Features.MaterialListFormat) || bx)
            {
                exportExcel();
            }
            else
            {
                exportMaterialInventory();
            }
        }
        #endregion

        #region  ***查看结算量***
        /// <summary>
        /// 显示已列量工料机
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1ButtonShowSettlement_Click(object sender, EventArgs e)
        {
            // The button caption doubles as the toggle state: the two captions swap,
            // m_ShowSettlementData follows them, and the list is rebuilt so the new setting is
            // shown.
            if (c1ButtonShowSettlement.Text == "显示已列量")
            {
                c1ButtonShowSettlement.Text = "隐藏已列量";
                m_ShowSettlementData = true;
            }
            else
            {
                c1ButtonShowSettlement.Text = "显示已列量";
                m_ShowSettlementData = false;
            }
            ShowRightData(true);
        }

        #endregion

        #region  ***批量替换工料机***
        private void ToolStripMenuItemReplaceMaterial_Click(object sender, EventArgs e)
        {
            // The flag keeps at most one batch replace window open; further clicks do nothing
            // until LibFormClose resets it.
            if (m_formBatchReplaceMaterialSign == false)
            {
                ///新建批量设置窗体
                m_formBachReplaceMaterial = new FormBachReplaceMaterial(DefineEnum.SoftType.UNKNOW_TYPE);
                // The form reports each chosen resource through AddResourceDataEvent, which runs
                // ReplaceMaterial against the rows checked at that moment.
                m_formBachReplaceMaterial.AddResourceDataEvent += ReplaceMaterial; //添加工料机
                m_formBachReplaceMaterial.FormCloseEvent += LibFormClose;           //窗体关闭
                // The form is shown modeless with this control as owner, so the grid selection can
                // still change between replacements.
                m_formBachReplaceMaterial.Show(this);
                m_formBatchReplaceMaterialSign = true;
            }
        }

        /// <summary>
        /// 关联窗体关闭
        /// </summary>
        /// <param name="obj"></param>
        private void LibFormClose(object obj)
        {
            // Only a FormBachReplaceMaterial sender is handled; for it both handlers are detached
            // and the flag and field cleared, so the next menu click creates and subscribes a new
            // form.
            FormBachReplaceMaterial frmBachReplaceMaterial = obj as FormBachReplaceMaterial;
            if (frmBachReplaceMaterial != null)
            {
                frmBachReplaceMaterial.AddResourceDataEvent -= ReplaceMaterial;
                frmBachReplaceMaterial.FormCloseEvent -= LibFormClose;
                m_formBatchReplaceMaterialSign = false;
                m_formBachReplaceMaterial = null;
            }
        }


        /// <summary>
        /// Replaces every entity inside each checked list row with a copy of the chosen library
        /// resource, gathering one ReplaceCommand per entity into a single batch command.
        /// </summary>
        private void ReplaceMaterial(Base.BaseData.DefineEnum.QuantityType resourceType, object resourceData, bool bDoubleClick)
        {
            try
            {
                // Commands are collected first and added once at the end, so an empty selection
                // adds nothing to the undo history.
                List<ICommand> commands = new List<ICommand>();//命令列表
                ResMaterialEntity materialInfo = resourceData as ResMaterialEntity;
                QuantityBaseEntity newMaterial = null;
                // The resource is converted once into a project entity of the requested kind; each
                // replacement below starts from newMaterial.Clone() rather than from newMaterial
                // itself.
                if (resourceType == DefineEnum.QuantityType.EQUIPMENT)
                {
                    newMaterial = DataConvert.ChangeEquipment(materialInfo, m_project);//设备
                }
                else
                {
                    newMaterial = DataConvert.ChangeMaterial(materialInfo, m_project, "");//转换类型，并且保存价格组成
                }
                // The active tab decides whether material or equipment list rows are read; on any
                // other tab no command is built, but the lists are still redrawn.
                switch (c1DockingTabRight.SelectedTab.Text)
                {
                    case "主材列表":
                        List<MaterialEntityLst> materialEntityLsts = Base.BaseSetting.C1FlexGridHelper.GetSelectItemList<MaterialEntityLst>(c0FlexGridExtendRight);
                        foreach (MaterialEntityLst materialEntityLst in materialEntityLsts)
                        {
                            foreach (MaterialEntity oldMaterial in materialEntityLst)
                            {
                                QuantityBaseEntity tempQuantity = newMaterial.Clone() as QuantityBaseEntity;
                                // Equipment is not put in place of a material whose parent is a
                                // ration or mixture ratio; those entities are skipped, so with
                                // mixed parents only the others are replaced.
                                if ((oldMaterial.Parent.TypeID == DefineEnum.QuantityType.RATION || oldMaterial.Parent.TypeID == DefineEnum.QuantityType.MIXTURERATIO)
                                     && tempQuantity.TypeID == DefineEnum.QuantityType.EQUIPMENT)
                                {
                                    continue;
                                }
                                // The copy takes over the old entity's combination parent,
                                // formula, divide-unit flag and parent-amount flag, while
                                // everything else comes from the converted resource.
                                tempQuantity.CombinationParent = oldMaterial.CombinationParent;
                                tempQuantity.Formula = oldMaterial.Formula;
                                tempQuantity.IsDivideUnit = oldMaterial.IsDivideUnit;
                                tempQuantity.HasParentAmount = oldMaterial.HasParentAmount;
                                commands.Add(new ReplaceCommand<QuantityBaseEntity>(oldMaterial, tempQuantity));
                            }
                        }
                        break;
                    case "设备列表":
                        List<EquipmentEntityLst> equipmentEntityLsts = Base.BaseSetting.C1FlexGridHelper.GetSelectItemList<EquipmentEntityLst>(c0FlexGridExtendRight);
                        foreach (EquipmentEntityLst equipmentEntityLst in equipmentEntityLsts)
                        {
                            foreach (EquipmentEntity oldEqu in equipmentEntityLst)
                            {
                                QuantityBaseEntity tempQuantity = newMaterial.Clone() as QuantityBaseEntity;
                                tempQuantity.CombinationParent = oldEqu.CombinationParent;
                                tempQuantity.Formula = oldEqu.Formula;
                                tempQuantity.IsDivideUnit = oldEqu.IsDivideUnit;
                                tempQuantity.HasParentAmount = oldEqu.HasParentAmount;
                                commands.Add(new ReplaceCommand<QuantityBaseEntity>(oldEqu, tempQuantity));
                            }
                        }
                        break;
                }
                // Wrapping the list in one BatchOperationCommand makes the whole replacement a
                // single step for undo and redo; IsEdit is set only when something was replaced.
                if (commands.Count > 0)//有属性改变
                {
                    m_commandManager.AddCommand(new BatchOperationCommand(commands, true));//向命令管理器添加命令
                    m_project.IsEdit = true;
                }
                ShowRightData(true);//重新显示右边工料
                SetControlEnable();                
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("替换材料设备出错");
                PopMessage.WriteLog(ex);
            }
        }
        #endregion

        #region  *** 批量设置损耗率 ***
        private void menuItemBatchSetWastage_Click(object sender, EventArgs e)
        {
            try
            {
                // value and transportType hold the dialog's choices; they are applied only when
                // the dialog returns Yes.
                string value = "0";
                string transportType = string.Empty;
                FormWastageChoose frmChoose = new FormWastageChoose("损耗率");
                // The dialog is seeded with GetDefaultWasteRate before it is shown.
                frmChoose.DefaultWasteRate = GetDefaultWasteRate();
                DialogResult result = frmChoose.ShowDialog(this);
                if (result == DialogResult.Yes)
                {
                    value = frmChoose.Value;
                    transportType = frmChoose.TransportType;
                    List<ICommand> commands = new List<ICommand>();//命令列表
                    foreach (Row row in c0FlexGridExtendRight.Rows)
                    {
                        // Only checked data rows take part; row 0 and rows whose "Select" cell is
                        // false are passed over.
                        if (row.Index == 0 || !System.Convert.ToBoolean(row["Select"]))
                        {
                            continue;
                        }
                        MaterialEntityLst mlst = row.UserData as MaterialEntityLst;
                        if (mlst == null)
                        {
                            continue;//选择的剩余量晴空没有mlst方便后期扩展
                        }
                        // Rows with IsSettlementLock set are left unchanged by this and every
                        // other batch setter below.
                        if (mlst.IsSettlementLock)
                        {
                            continue;//已列量
                        }
                        // The dialog text is converted with StringExtend.ToDecimal and compared
                        // with the row's rate; an equal rate produces no commands for that row.
                        if (mlst.UllageRate == StringExtend.ToDecimal(value))
                        {
                            continue;//前后系数未改变，不生成命令
                        }
                        // The "全部" transport choice matches every row; any other choice matches
                        // only rows with the same TransportType.
                        if (transportType == "全部" || mlst.TransportType == transportType)
                        {
                            foreach (MaterialEntity material in mlst)
                            {
                                // One command is made for each MaterialEntity in the list, each
                                // recording the list row's UllageRate as its old value, so a row
                                // holding three entities adds three commands to the batch.
                                commands.Add(new ChangeValueCommand(m_changeValueOperation, material, "UllageRate", mlst.UllageRate, StringExtend.ToDecimal(value)));//向命令管理器添加命令
                            }
                        }
                    }
                    if (commands.Count > 0)//有属性改变
                    {
                        m_commandManager.AddCommand(new BatchOperationCommand(commands, true));//向命令管理器添加命令
                        m_project.IsEdit = true;
                        // Project statistics are recomputed after wastage changes, but only when
                        // at least one command was added.
                        QuantityEditCommon.StatProjectQuantity(m_project);
                    }
                    // The material list kept in the grid's Tag is redrawn directly, even when
                    // nothing changed.
                    ShowMaterialData(c0FlexGridExtendRight.Tag as List<MaterialEntityLst>);
                    SetControlEnable();
                }
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("批量设置材料损耗率出错");
                PopMessage.WriteLog(ex);
            }
        }
        #endregion

        #region 批量设置包装系数
        /// <summary>
        /// Same flow as the wastage setter, applied to PackRate; this dialog gets no default value.
        /// </summary>
        private void menuItemBatchSetPackRate_Click(object sender, EventArgs e)
        {
            try
            {
                string value = "0";
                string transportType = string.Empty;
                FormWastageChoose frmChoose = new FormWastageChoose("包装系数");
                DialogResult result = frmChoose.ShowDialog(this);
                if (result == DialogResult.Yes)
                {
                    value = frmChoose.Value;
                    transportType = frmChoose.TransportType;
                    List<ICommand> commands = new List<ICommand>();//命令列表
                    foreach (Row row in c0FlexGridExtendRight.Rows)
                    {
                        if (row.Index == 0 || !System.Convert.ToBoolean(row["Select"]))
                        {
                            continue;
                        }
                        MaterialEntityLst mlst = row.UserData as MaterialEntityLst;
                        if (mlst == null)
                        {
                            continue;//选择的剩余量晴空没有mlst方便后期扩展
                        }
                        if (mlst.IsSettlementLock)
                        {
                            continue;//已列量
                        }
                        // A row already at the chosen pack rate is skipped.
                        if (mlst.PackRate == StringExtend.ToDecimal(value))
                        {
                            continue;//前后系数未改变，不生成命令
                        }
                        if (transportType == "全部" || mlst.TransportType == transportType)
                        {
                            foreach (MaterialEntity material in mlst)
                            {
                                // As with wastage, one command per material, each with the list
                                // row's PackRate as old value; project statistics are recomputed
                                // after the batch.
                                commands.Add(new ChangeValueCommand(m_changeValueOperation, material, "PackRate", mlst.PackRate, StringExtend.ToDecimal(value)));//向命令管理器添加命令
                            }
                        }
                    }
                    if (commands.Count > 0)//有属性改变
                    {
                        m_commandManager.AddCommand(new BatchOperationCommand(commands, true));//向命令管理器添加命令
                        m_project.IsEdit = true;
                        QuantityEditCommon.StatProjectQuantity(m_project);
                    }
                    ShowMaterialData(c0FlexGridExtendRight.Tag as List<MaterialEntityLst>);
                    SetControlEnable();
                }
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("批量设置包装系数出错");
                PopMessage.WriteLog(ex);
            }
        }
        #endregion

        #region 批量设置均价浮动系数
        /// <summary>
        /// Scales the market price of each checked list row by a percentage, raising or lowering it
        /// with the same formula.
        /// </summary>
        private void menuItemBatchSetModulas_Click(object sender, EventArgs e)
        {
            try
            {
                decimal dModulus = 0;
                string floatType = "0";
                FormPriceFloat frmModulas = new FormPriceFloat();
                DialogResult result = frmModulas.ShowDialog(this);
                if (result == DialogResult.Yes)
                {
                    List<ICommand> commands = new List<ICommand>();//命令列表
                    floatType = frmModulas.FloatType;
                    // The dialog's modulus is read as a double and converted to decimal before
                    // use.
                    dModulus = (decimal)frmModulas.Modulus.ToDouble();
                    // A zero modulus leaves the method before any command, redraw or button
                    // refresh.
                    if (dModulus == 0)
                        return;
                    // The "下调系数" choice negates the modulus so the formula below lowers the price
                    // instead of raising it.
                    if (floatType == "下调系数")
                    {
                        dModulus = -dModulus;
                    }
                    foreach (Row row in c0FlexGridExtendRight.Rows)
                    {
                        if (row.Index == 0 || !System.Convert.ToBoolean(row["Select"]))
                        {
                            continue;
                        }
                        decimal newValue = 0;
                        // A continue inside this switch moves on to the next grid row, so null or
                        // locked rows add nothing; on any other tab no command is added either.
                        switch (c1DockingTabRight.SelectedTab.Text)
                        {
                            case "主材列表":
                                MaterialEntityLst mlst = row.UserData as MaterialEntityLst;
                                if (mlst == null)
                                {
                                    continue;//选择的剩余量晴空没有mlst方便后期扩展
                                }
                                if (mlst.IsSettlementLock)
                                {
                                    continue;//已列量
                                }
                                // The modulus is a percentage: price 200 with modulus 5 gives 200
                                // × 1.05 = 210, and with the downward choice 200 × 0.95 = 190. The
                                // command targets the list row itself, not each entity inside it.
                                newValue = mlst.MatMarketPrice * (1 + dModulus / 100);
                                commands.Add(new ChangeValueCommand(m_changeValueOperation, mlst, "MatMarketPrice", mlst.MatMarketPrice, newValue));//向命令管理器添加命令
                                break;
                            case "设备列表":
                                EquipmentEntityLst elst = row.UserData as EquipmentEntityLst;
                                if (elst == null)
                                {
                                    continue;//选择的剩余量晴空没有mlst方便后期扩展
                                }
                                if (elst.IsSettlementLock)
                                {
                                    continue;//已列量
                                }
                                newValue = elst.EquMarketPrice * (1 + dModulus / 100);
                                commands.Add(new ChangeValueCommand(m_changeValueOperation, elst, "EquMarketPrice", elst.EquMarketPrice, newValue));
                                break;
                        }

                    }
                    if (commands.Count > 0)//有属性改变
                    {
                        m_commandManager.AddCommand(new BatchOperationCommand(commands, true));//向命令管理器添加命令
                        m_project.IsEdit = true;
                    }
                    // The redraw uses the list kept in the grid Tag and matches the tab that was
                    // edited; no project statistics are recomputed for these price changes.
                    switch (c1DockingTabRight.SelectedTab.Text)
                    {
                        case "主材列表":
                            ShowMaterialData(c0FlexGridExtendRight.Tag as List<MaterialEntityLst>);
                            break;
                        case "设备列表":
                            ShowEquipmentData(c0FlexGridExtendRight.Tag as List<EquipmentEntityLst>);
                            break;
                    }

                    SetControlEnable();
                }
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("批量设置浮动系数出错");
                PopMessage.WriteLog(ex);
            }
        }
        #endregion

        #region 批量设置供给方
        /// <summary>
        /// UpdateBatchShowForm returns "cancel" when the user backs out, and otherwise the chosen
        /// provider text.
        /// </summary>
        private void menuItemBatchSetProvider_Click(object sender, EventArgs e)
        {
            try
            {
                string value = UpdateBatchShowForm(this.menuItemBatchSetProvider.Text);
                if (value == "cancel")
                    return;//取消设置供给方
                List<ICommand> commands = new List<ICommand>();//命令列表
                foreach (Row row in c0FlexGridExtendRight.Rows)
                {
                    if (row.Index == 0 || !System.Convert.ToBoolean(row["Select"]))
                    {
                        continue;
                    }
                    // For each checked row the current Provider is compared first; an equal value
                    // is skipped before the settlement lock is checked, and a row whose UserData
                    // is not the list type for the tab moves on to the next row.
                    bool isEqual = false;
                    switch (c1DockingTabRight.SelectedTab.Text)
                    {
                        case "主材列表":
                            MaterialEntityLst mlst = row.UserData as MaterialEntityLst;
                            if (mlst != null)
                            {
                                isEqual = mlst.Provider == value;
                            }
                            else
                            {
                                continue;
                            }
                            if (!isEqual)
                            {
                                if (mlst.IsSettlementLock)
                                {
                                    continue;//已列量
                                }
                                commands.Add(new ChangeValueCommand(m_changeValueOperation, mlst, "Provider", mlst.Provider, value));//向命令管理器添加命令
                            }
                            break;
                        case "设备列表":
                            EquipmentEntityLst elst = row.UserData as EquipmentEntityLst;
                            if (elst != null)
                            {
                                isEqual = elst.Provider == value;
                            }
                            else
                            {
                                continue;
                            }
                            if (!isEqual)
                            {
                                if (elst.IsSettlementLock)
                                {
                                    continue;//已列量
                                }
                                commands.Add(new ChangeValueCommand(
                                    m_changeValueOperation, elst,
                                    "Provider", elst.Provider, value));
                                //向命令管理器添加命令
                            }
                            break;
                    }
                }
                // Provider changes form one batch command on the list rows, followed by a full
                // rebuild of the right grid.
                if (commands.Count > 0)//有属性改变
                {
                    m_commandManager.AddCommand(new BatchOperationCommand(commands, true));//向命令管理器添加命令
                    m_project.IsEdit = true;
                }
                ShowRightData(true);//重新显示右边工料
                SetControlEnable();
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("批量设置供给方出错");
                PopMessage.WriteLog(ex);
            }
        }

        #endregion
        #region 批量设置计税类型
        /// <summary>
        /// Sets TaxType on checked material list rows only; rows that fail the MaterialEntityLst
        /// cast are passed over whatever tab is shown.
        /// </summary>
        private void menuItemBatchSetTaxType_Click(object sender, EventArgs e)
        {
            try
            {
                string value = UpdateBatchShowForm(this.menuItemBatchSetTaxType.Text);
                if (value == "cancel") return;//取消设置计税类型
                List<ICommand> commands = new List<ICommand>();//命令列表
                foreach (Row row in c0FlexGridExtendRight.Rows)
                {
                    if (row.Index == 0 || !System.Convert.ToBoolean(row["Select"]))
                    {
                        continue;
                    }
                    MaterialEntityLst mlst = row.UserData as MaterialEntityLst;
                    if (mlst == null)
                    {
                        continue;//选择的剩余量晴空没有mlst方便后期扩展
                    }
                    if (mlst.IsSettlementLock)
                    {
                        continue;//已列量
                    }
                    // A row already carrying the chosen tax type adds no command.
                    if (mlst.TaxType == value)
                    {
                        continue;//前后系数未改变，不生成命令
                    }
                    commands.Add(new ChangeValueCommand(m_changeValueOperation, mlst, "TaxType", mlst.TaxType, value));//向命令管理器添加命令
                }
                if (commands.Count > 0)//有属性改变
                {
                    m_commandManager.AddCommand(new BatchOperationCommand(commands, true));//向命令管理器添加命令
                    m_project.IsEdit = true;
                }
                // This setter redraws through ShowRightData(false), while the replace and provider
                // setters use ShowRightData(true).
                ShowRightData(false);//重新显示右边工料
                SetControlEnable();
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("批量设置计税类型出错");
                PopMessage.WriteLog(ex);
            }
        }
        #endregion
    }
}
