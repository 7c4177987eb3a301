/*
 * Handles the events of a quantity-editing view that pairs a left catalog grid with a right
 * quantity grid, plus a resource picker panel that feeds new entries into the quantity tree.
 * Activation docks and sets up the picker, repopulates both grids and merges the quantity grid's
 * columns into the project's saved column-format list. Tab changes rebind both grids to the build,
 * install or backout table, and a catalog click rebinds the quantity grid to the clicked entity.
 * Catalog edits and picker insertions are recorded as undoable commands on m_commandManager, while
 * quantity-grid editing and key handling are passed to m_commonEdit. The m_isSelect flag is set on
 * activation and cleared on leave, and resource adds are ignored while it is false.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Business.Command;
using Base.CustomControls;
using Model.ProjectModel;
using UI.ResourceManager;
using Base.BaseInterface;
using Base.BaseSetting;
using UI.Project.CommonForm;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Model.ResourceModel;
using Business.CalculateQuantity;
using Model.FeeTableModel;
using Plugin.TypicalCostPlugin;
using Business.CalculateFeeTable;
using C1.Win.C1FlexGrid;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 工程概算视图控件
    /// </summary>
    public partial class UserControlProjectAmountEdit : BaseUserControl, IKeyDownResourcePanel
    {
        #region 事件
        #region 工程量标签控件事件
        /// <summary>
        /// Runs when the view becomes active. The picker is placed in panelBottom and given
        /// m_commonEdit's parameters before Init is called. m_isSelect is set last, so picker
        /// additions are only accepted once the grids and columns are ready.
        /// </summary>
        private void m_UICommand_OnActiveEvent()
        {
            SetFormLock(this.m_project);

            m_ucResourceSelect.Dock = DockStyle.Fill;
            m_ucResourceSelect.Parent = panelBottom;
            panelBottom.Controls.Add(m_ucResourceSelect);
            m_ucResourceSelect.InitParam(m_commonEdit.GetParams());
            m_ucResourceSelect.Init(231);
            
            m_c1FlexGridCatalog.Populate(false, true);
            m_c1FlexGridQuantity.Populate(false, true);

            // On first activation the saved list is empty, so every grid column is copied in. On
            // later activations only columns whose Name is not already in the list are appended,
            // so existing saved entries are kept and no name appears twice. For example, if the
            // saved list holds Code and Name and the grid has Code, Name and Unit, only Unit is
            // added.
            if (m_project.QuantityEditColumnFoumatList.Count == 0)
            {
                foreach (DefineColumn column2 in this.m_c1FlexGridQuantity.ColumnList)
                {
                    m_project.QuantityEditColumnFoumatList.Add(column2);
                }
            }
            else
            {
                foreach (DefineColumn column3 in this.m_c1FlexGridQuantity.ColumnList)
                {
                    DefineColumn amountColumn2 = column3;
                    if (null == m_project.QuantityEditColumnFoumatList.Find(c => c.Name == amountColumn2.Name))
                    {
                        m_project.QuantityEditColumnFoumatList.Add(amountColumn2);
                    }
                }
            }

            bool bShow;
            // The merged list and the configured display view type go to m_commonEdit. The columns
            // are rebuilt, keeping the grid's current frozen-column count, only when that call
            // returns true.
            bShow = m_commonEdit.showColomn4ViewMode(this.m_project.QuantityEditColumnFoumatList, SystemPathConfig.DisplayViewType);
            if (bShow)
            {
                RefreshColumnList(m_c1FlexGridQuantity.Cols.Frozen);
            }

            SetToolButtonEnable();
            m_isSelect = true;
        }

        /// <summary>
        /// 失去焦点
        /// </summary>
        private void m_currentUICommand_OnLeaveControlEvent()
        {         
            m_isSelect = false;
        }

        /// <summary>
        /// Rebuilds the column definitions of both grids. The catalog grid gets the columns for the
        /// speciality that matches the selected tab caption. If no caption matches, it keeps its
        /// previous ColumnList but is still reinitialised. Unlike activation, which merges, the
        /// saved column-format list is cleared and refilled entirely from the fresh quantity
        /// columns.
        /// </summary>
        private void m_currentUICommand_OnRefreshSettlementEvent()
        {
            m_c1FlexGridQuantity.ColumnList = m_commonEdit.InitialRightColumn();
            m_c1FlexGridQuantity.InitialControl(true);
            if (C1TabControl.SelectedTab.Text == "建筑")
            {
                m_c1FlexGridCatalog.ColumnList = this.InitialLeftColumn(SpecialityType.BUILD);
            }
            else if (C1TabControl.SelectedTab.Text == "安装")
            {
                m_c1FlexGridCatalog.ColumnList = this.InitialLeftColumn(SpecialityType.INSTALL);
            }
            else if (C1TabControl.SelectedTab.Text == "拆除")
            {
                m_c1FlexGridCatalog.ColumnList = this.InitialLeftColumn(SpecialityType.BACKOUT);
            }
            m_c1FlexGridCatalog.InitialControl(true);
            m_project.QuantityEditColumnFoumatList.Clear();
            foreach (DefineColumn column2 in this.m_c1FlexGridQuantity.ColumnList)
            {
                m_project.QuantityEditColumnFoumatList.Add(column2);
            }
            SetToolButtonEnable();
        }

        #endregion

        #region 工程量列表事件

        /// <summary>
        /// 编辑前
        /// </summary>
        private void m_c1FlexGridQuantity_BeforeEdit(object sender, RowColEventArgs e)
        {
            // The old value is captured before the editability check. m_oldValue is therefore
            // updated even when no node is focused or the edit is cancelled, and AfterEdit hands
            // it to m_commonEdit as the previous value.
            m_oldValue = m_c1FlexGridQuantity.GetData(e.Row, e.Col);
            if (m_c1FlexGridQuantity.FocusedNode == null) return;

            QuantityBaseEntity quantity = (QuantityBaseEntity)(m_c1FlexGridQuantity.FocusedNode.UserData);
            // A row whose entity reports Editable false cannot enter edit mode at all.
            if (!quantity.Editable)
            {
                e.Cancel = true;
                return;
            }
        }

        private void m_c1FlexGridCatalog_BeforeEdit(object sender, RowColEventArgs e)
        {
            // AfterEdit uses this value to skip edits that change nothing and as the undo value of
            // the change command.
            m_catalogOldValue = m_c1FlexGridCatalog.GetData(e.Row, e.Col);
        }

        /// <summary>
        /// 编辑后
        /// </summary>
        private void m_c1FlexGridQuantity_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                // Exceptions from the shared handler are only written to the log, so a failed edit
                // shows the user no message.
                m_commonEdit.C1FlexGrid_AfterEdit(e, m_oldValue, true); 
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }
        }

        private void m_c1FlexGridCatalog_AfterEdit(object sender, RowColEventArgs e)
        {
            string colName = m_c1FlexGridCatalog.Cols[e.Col].Name;
            QuantityBaseEntity focusedCatalog = (QuantityBaseEntity)m_c1FlexGridCatalog.FocusedNode.UserData;
            object newValue = m_c1FlexGridCatalog.GetData(e.Row, e.Col);
            // object.Equals compares the boxed values, so an edit that leaves the cell unchanged
            // records no command.
            if (object.Equals(m_catalogOldValue, newValue))
            {return;}
            //费率不能超过100
            if (colName == "BackoutRate")
            {
                if (CommonFunctions.ToDecimal(newValue) > 100)
                {
                    PopMessage.PopupMessage("费率不能超过100！");
                    ((CatalogEntity)focusedCatalog).BackoutRate = CommonFunctions.ToDecimal(m_catalogOldValue);
                    m_c1FlexGridCatalog.Populate(false, true);                
                    return;
                }
            }

            // The change is recorded as a command holding the column name together with the old
            // and new values, so it can be undone through m_commandManager. The grid's current row
            // is then set back to the edited row.
            CommonChangeValueOperation oper = new CommonChangeValueOperation();
            ChangeValueCommand command = new ChangeValueCommand(oper, focusedCatalog, colName, m_catalogOldValue, newValue);
            m_commandManager.AddCommand(command);
            m_c1FlexGridCatalog.Row= e.Row;
        }

        /// <summary>
        /// 编辑状态时响应按键一次
        /// </summary>
        private void m_c1FlexGridQuantity_KeyUpEdit(object sender, KeyEditEventArgs e)
        {
            try
            {
                // The shared handler receives the editor's current text and the grid's parent
                // container along with the key event.
                m_commonEdit.C1FlexGrid_KeyUpEdit(sender, e, m_c1FlexGridQuantity.Editor.Text, m_c1FlexGridQuantity.Parent);
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// 录入时响应按键
        /// </summary>
        private void m_c1FlexGridQuantity_KeyDownEdit(object sender, KeyEditEventArgs e)
        {
            try
            {
                m_commonEdit.C1FlexGrid_KeyDownEdit(sender, e);
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }            
        }

        /// <summary>
        /// 离开
        /// </summary>
        private void m_c1FlexGridQuantity_LeaveCell(object sender, EventArgs e)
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

        /// <summary>
        /// 当编辑控制结束后触发
        /// </summary>
        private void m_c1FlexGridQuantity_GridChanged(object sender, GridChangedEventArgs e)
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
        /// 每行更新值时调用此函数
        /// </summary>
        private bool m_c1FlexGridQuantity_UpdateDataEvent(QuantityBaseEntity curQty, Row newRow)
        {
            // Filling each quantity row is left entirely to m_commonEdit, and its result is
            // returned unchanged.
            return m_commonEdit.C1FlexGrid_UpdateValue(curQty, newRow, true, false);
        }

        /// <summary>
        /// Fills one catalog-grid row from an entity. It returns false, and leaves the row
        /// unfilled, for null input or any entity that is not a catalog, so only catalog nodes are
        /// written here.
        /// </summary>
        private bool m_c1FlexGridCatalog_UpdateDataEvent(QuantityBaseEntity curQty, Row newRow)
        {
            if (curQty == null || newRow == null) { return false; }
            if (curQty.TypeID != QuantityType.CATALOG) { return false; }
            
            // The first cell gets the grid's row count minus one at the moment the row is filled.
            // For example, 4 rows give 3. The inline note ties the minus one to an extra summary
            // row.
            newRow[0] = m_c1FlexGridCatalog.Rows.Count - 1;//增加了一个人材机汇总行，(即虚拟行)
            newRow["Code"] = curQty.Code;
            newRow["Name"] = curQty.Name;
            // Backout catalogs show the fee base and rate, while other specialities show the unit
            // and amount. A zero rate or amount is written as an empty string, so the cell appears
            // blank rather than showing 0.
            if (curQty.SpecialityType == SpecialityType.BACKOUT)
            {
                newRow["BackoutBaseFee"] = ((CatalogEntity)curQty).BackoutBaseFee;
                newRow["BackoutRate"] = ((CatalogEntity)curQty).BackoutRate==0?"":((CatalogEntity)curQty).BackoutRate.ToString();
            }
            else
            {
                newRow["Unit"] = curQty.Unit;
                newRow["Amount"] = curQty.Amount==0?"":curQty.Amount.ToString();
            }
            //定额标识 设置
            m_commonEdit.SetQuantityEditImage(m_c1FlexGridCatalog, newRow, curQty);     //此处是右侧表在设置左侧表图片
            return true;
        }

        /// <summary>
        /// 左侧列表点击
        /// </summary>
        private void m_c1FlexGridCatalog_MouseClick(object sender, MouseEventArgs e)
        {
            // The clicked catalog entity becomes the quantity grid's data source, and that grid is
            // repopulated from it. A click that lands on no focused node, or on a node without a
            // quantity entity, changes nothing.
            if (m_c1FlexGridCatalog.FocusedNode == null) return;
            Model.ProjectModel.QuantityBaseEntity focusQty;
            focusQty = m_c1FlexGridCatalog.FocusedNode.UserData as Model.ProjectModel.QuantityBaseEntity;
            if (focusQty == null)
            {
                return;
            }
            m_c1FlexGridQuantity.CustomSource = focusQty;
            m_c1FlexGridQuantity.Populate(false, true);
            SetToolButtonEnable();
        }

        //给表格赋值
        private void C1TabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The AfterCollapse handler is detached while both grids are rebound and reattached
            // afterwards. Any collapse events raised by repopulating therefore cannot trigger
            // m_c1FlexGridQuantity_AfterCollapse, which may repopulate the catalog grid itself.
            this.m_c1FlexGridQuantity.AfterCollapse -= new RowColEventHandler(this.m_c1FlexGridQuantity_AfterCollapse);
            // Each tab binds both grids to the same speciality table. The catalog grid's columns
            // are set before its source, and it is populated with the first flag true. That single
            // grid instance is then reparented into the selected tab's page. An unknown caption
            // rebinds nothing, but the buttons are still refreshed.
            switch (C1TabControl.SelectedTab.Text)
            {
                case "建筑":
                    m_c1FlexGridQuantity.CustomSource = this.m_project.BuildQuantityTable;
                    m_c1FlexGridQuantity.Populate(false, true);

                    m_c1FlexGridCatalog.ColumnList = InitialLeftColumn(SpecialityType.BUILD);
                    
                    m_c1FlexGridCatalog.CustomSource = this.m_project.BuildQuantityTable;
                    m_c1FlexGridCatalog.Populate(true, true);

                    m_c1FlexGridCatalog.Parent = C1TabControlBuild;
                    break;
                case "安装":
                    m_c1FlexGridQuantity.CustomSource = this.m_project.InstallQuantityTable;
                    m_c1FlexGridQuantity.Populate(false, true);

                    m_c1FlexGridCatalog.ColumnList = InitialLeftColumn(SpecialityType.INSTALL);
                    
                    m_c1FlexGridCatalog.CustomSource = this.m_project.InstallQuantityTable;
                    m_c1FlexGridCatalog.Populate(true, true);

                    m_c1FlexGridCatalog.Parent = C1TabControlInstall;
                    break;
                case "拆除":
                    m_c1FlexGridQuantity.CustomSource = this.m_project.BackoutQuantityTable;
                    m_c1FlexGridQuantity.Populate(false, true);

                    m_c1FlexGridCatalog.ColumnList = this.InitialLeftColumn(SpecialityType.BACKOUT);

                    m_c1FlexGridCatalog.CustomSource = this.m_project.BackoutQuantityTable;
                    m_c1FlexGridCatalog.Populate(true, true);

                    m_c1FlexGridCatalog.Parent = C1TabControlBackout;
                    break;
            }

            this.m_c1FlexGridQuantity.AfterCollapse += new RowColEventHandler(this.m_c1FlexGridQuantity_AfterCollapse);
            SetToolButtonEnable();
        }

        /// <summary>
        /// 更改颜色
        /// </summary>
        private void m_c1FlexGridQuantity_EnterCell(object sender, EventArgs e)
        {
            // The colour change on entering a cell is handled entirely by m_commonEdit.
            m_commonEdit.C1FlexGrid_EnterCell();          
        }
        
        private void m_c1FlexGridCatalog_EnterCell(object sender, EventArgs e)
        {
            if (m_c1FlexGridCatalog.FocusedNode == null) return;
            if (m_c1FlexGridCatalog.Col < 0) return;
            Model.ProjectModel.QuantityBaseEntity quantity;
            quantity = m_c1FlexGridCatalog.FocusedNode.UserData as Model.ProjectModel.QuantityBaseEntity;
            if (quantity == null) return;
            // AllowEditing applies to a whole column, so it is rewritten on every cell entry to
            // suit the focused row. Fee base and fee rate become editable only on a last-level
            // catalog outside settlement. Name and number depend on the catalog's AllowEdit flag,
            // also outside settlement. Any other column keeps its current setting.
            bool IsCellEditable = m_c1FlexGridCatalog.Cols[m_c1FlexGridCatalog.Col].AllowEditing;
            switch (m_c1FlexGridCatalog.Cols[m_c1FlexGridCatalog.Col].Caption)
            {
                case "取费基数": 
                case "取费费率": 
                    IsCellEditable = quantity.IsLastCatalog() && (!m_project.BaseInfo.IsSettlement); 
                    break;
                case "项目名称":
                case "序号":
                    IsCellEditable = ((CatalogEntity)quantity).AllowEdit && (!m_project.BaseInfo.IsSettlement);
                    break;
                default:
                    break;
            }
            m_c1FlexGridCatalog.Cols[m_c1FlexGridCatalog.Col].AllowEditing = IsCellEditable;

        }

        private void m_c1FlexGridQuantity_BeforeDoubleClick(object sender, EventArgs e)
        {
            m_commonEdit.C1FlexGridQuantity_BeforeDoubleClick();
        }


        private void m_c1FlexGridQuantity_BeforeRowColChange(object sender, EventArgs e)
        {
            // Remembers the row before the focus moves, so that RowColChange can tell a row change
            // from a column-only move.
            m_rowIndex = m_c1FlexGridQuantity.Row;
        }

        private void m_c1FlexGridQuantity_RowColChange(object sender, EventArgs e)
        {
            // Moving from row 5, column 2 to row 5, column 3 leaves the row unchanged and returns
            // early. Moving to row 6 shows the information for row 6's entity. A negative row,
            // meaning no selection, is ignored.
            if (m_rowIndex == m_c1FlexGridQuantity.Row || (m_c1FlexGridQuantity.Row < 0))
            {
                return;
            }
            QuantityBaseEntity quantity;
            quantity = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (quantity == null)
                return;
            ShowQuantityInfo(quantity, null, true);
        }

        private void m_c1FlexGridQuantity_SelChange(object sender, EventArgs e)
        {
            // Tool buttons are refreshed only when focus rests on a row that carries a quantity
            // entity.
            if (m_c1FlexGridQuantity.Row < 0) { return; }
            QuantityBaseEntity quantity;
            quantity = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (quantity == null) return;
            SetToolButtonEnable();
        }

        private void m_c1FlexGridCatalog_AfterCollapse(object sender, RowColEventArgs e)
        {
            m_commonEdit.C1FlexGrid_AfterCollapse(m_c1FlexGridCatalog, e, true);
        }

        private void m_c1FlexGridQuantity_AfterCollapse(object sender, RowColEventArgs e)
        {
            m_commonEdit.C1FlexGrid_AfterCollapse(m_c1FlexGridQuantity, e, true);
            // When m_bSelectedDisplayLevel is set, collapsing in the quantity grid also
            // repopulates the catalog grid.
            if (this.m_bSelectedDisplayLevel)
            {
                this.m_c1FlexGridCatalog.Populate(false, true);
            }
        }

        #endregion

        #region 资源引用事件
        /// <summary>
        /// 增加不同的资源
        /// 暂时不做串量添加
        /// </summary>
        private void ucResourceSelect_AddResourceDataEvent(QuantityType resourceType, object resourceData, string msg = "", decimal resAmount = 1M, int optType = 0)
        {
            if (m_UIEnable == false) return;
            if (!m_isSelect) return;
            try
            {
                if (CheckInputResourceEnable(resourceType) == false) return;
                QuantityBaseEntity selectQuantity = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
                // Under a settlement-locked entity, or one with a non-blank OrderID, only
                // single-fee and bill resources may be added, and any other type is refused with a
                // message.
                if ((selectQuantity.IsSettlementLock || selectQuantity.OrderID.IsNotBlank())
                    && (resourceType != QuantityType.SINGLEFEE && resourceType != QuantityType.BILL))
                {
                    PopMessage.PopupMessage("此处不能添加工程量！");
                    return;
                }

                switch (resourceType)
                {
                    //定额
                    case QuantityType.RATION:
                        if (optType == 1)
                        {
                            if (resourceType == selectQuantity.TypeID)//类型一致
                            {
                                m_commonEdit.ReplaceQuantityByCode(selectQuantity, ((ResRationEntity)resourceData).Code);
                            }
                            else
                            {
                                PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                            }
                        }
                        else
                        {
                            // A converted ration with append rates opens the append-rate dialog
                            // first. A ration with a step entity then opens the step dialog, and
                            // the chosen step is applied only when that dialog returns OK. The
                            // ration is inserted either way.
                            RationEntity newRation = DataConvert.ChangeRation((ResRationEntity)resourceData, this.m_project, m_ucResourceSelect);
                            if (newRation.AppendRate.Count > 0)
                            {
                                FormRationAppendRateSet formRationAppendRate = new FormRationAppendRateSet(newRation);
                                formRationAppendRate.ShowDialog();
                            }
                            if (newRation.StepEntity != null)
                            {
                                FormRationStepSet formRationStep = new FormRationStepSet(newRation.StepEntity.Radix, newRation.Name);
                                if (formRationStep.ShowDialog() == DialogResult.OK)
                                {
                                    m_commonEdit.DealRationStep(newRation, formRationStep.Step);
                                }

                            }
                            this.InsertQuantity(newRation);
                        }
                        break;
                    //材料
                    case QuantityType.MATERIAL:
                        if (optType == 1)
                        {
                            if (resourceType == selectQuantity.TypeID)//类型一致
                            {
                                m_commonEdit.ReplaceQuantityByResQuantity(selectQuantity, resourceData);
                            }
                            else
                            {
                                PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                            }
                        }
                        else
                        {
                            // The material conversion is passed the catalog type name of the
                            // focused entity.
                            MaterialEntity mat = DataConvert.ChangeMaterial((ResMaterialEntity)resourceData, this.m_project, selectQuantity.GetCatalogTypeName());
                            this.InsertQuantity(mat);
                        }
                        break;
                    //机械
                    case QuantityType.EQUIPMENT:
                        if (optType == 1)
                        {
                            if (resourceType == selectQuantity.TypeID)//类型一致
                            {
                                m_commonEdit.ReplaceQuantityByResQuantity(selectQuantity, resourceData);
                            }
                            else
                            {
                                PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                            }
                        }
                        else
                        {
                            EquipmentEntity eq = DataConvert.ChangeEquipment((ResMaterialEntity)resourceData, m_project);
                            this.InsertQuantity(eq);
                        }
                        break;
                    //配比
                    case QuantityType.MIXTURERATIO:
                        if (optType == 1)
                        {
                            if (resourceType == selectQuantity.TypeID)//类型一致
                            {
                                m_commonEdit.ReplaceQuantityByResQuantity(selectQuantity, resourceData);
                            }
                            else
                            {
                                PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                            }
                        }
                        else
                        {
                            MixtureRatioEntity lsm = DataConvert.ChangeMixtureRatio((ResLSMEntity)resourceData, this.m_project);
                            this.InsertQuantity(lsm);
                        }
                        break;

                    //序列
                    case QuantityType.CATALOG:
                        // Catalog resources are accepted here but change nothing.
                        break;

                    //单位工程
                    case QuantityType.SINGLEFEE:
                        if (optType == 1)
                        {
                            if (resourceType == selectQuantity.TypeID)//类型一致
                            {
                                m_commonEdit.ReplaceQuantityByResQuantity((SingleFeeEntity)selectQuantity, (ResSingleFeeEntity)resourceData);
                            }
                            else
                            {
                                PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                            }
                        }
                        else
                        {
                            SingleFeeEntity sing = DataConvert.ChangeSingle((ResSingleFeeEntity)resourceData, m_project);
                            // The new single fee's code is set from the speciality of the focused
                            // entity's parent, and only when that parent exists.
                            if (selectQuantity != null && selectQuantity.Parent != null)
                            {
                                m_commonEdit.SetSingleFeeCode(sing, selectQuantity.Parent.SpecialityType);
                            }
                            this.InsertQuantity(sing);
                        }
                        break;
                    //定额库 子目      
                    case QuantityType.BILL:
                        // For bills, msg carries the ration library path. The open library manager
                        // is reused while its path matches, and a new one is opened only when
                        // there is none or the path differs. If conversion returns null, nothing
                        // is inserted.
                        if (this.m_rationLibManager == null || !CommonFunctions.FilePathEquals(this.m_rationLibManager.RationLibPath, msg))
                        {
                            this.m_rationLibManager = RationLibManager.Open(msg);
                        }
                        if (this.m_rationLibManager != null)
                        {
                            BillEntity newBill = DataConvert.ChangeBill(this.m_rationLibManager, (ResBillEntity)resourceData, this.m_project, msg, m_ucResourceSelect);
                            if (null == newBill) { return; }
                            newBill.IsStandard = false;
                            this.InsertQuantity(newBill);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                PopMessage.PopupMessage("录入资源失败！");
                PopMessage.WriteLog(e);
            }
        }

        /// <summary>
        /// Decides where a new entity goes in the tree and records the insertion as an undoable
        /// command. Single-fee and bill entities become children of a focused catalog, and other
        /// types become children of a focused bill. In every other case the entity is added through
        /// AddCommand next to the focused entity, which needs a parent, so a root focus is refused
        /// with a message. For example, a material added while a ration is focused goes in beside
        /// the ration, while a ration added while a bill is focused goes under the bill.
        /// </summary>
        private void InsertQuantity(QuantityBaseEntity newQty)
        {
            QuantityBaseEntity focusQty;
            focusQty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (newQty.TypeID == QuantityType.SINGLEFEE || newQty.TypeID == QuantityType.BILL)
            {
                // A new catalog entity takes its fee table ID from the focused entity's nearest
                // last-level catalog ancestor.
                QuantityBaseEntity catalog = focusQty.GetLastCatalogParent();
                if (newQty is CatalogEntity)
                {
                    ((CatalogEntity)newQty).FeeTableID = ((CatalogEntity)catalog).FeeTableID;
                }
               
                if (focusQty.TypeID == QuantityType.CATALOG)
                {
                    QuantityTreeOperation<QuantityBaseEntity> oper = new QuantityTreeOperation<QuantityBaseEntity>();
                    AddChildCommand<QuantityBaseEntity> command = new AddChildCommand<QuantityBaseEntity>(oper, focusQty, newQty);
                    m_commandManager.AddCommand(command);
                }
                else
                {
                    if (focusQty.Parent == null)
                    {
                        PopMessage.PopupMessage("此处不能添加工程量！");
                        return;
                    }
                    QuantityTreeOperation<QuantityBaseEntity> oper = new QuantityTreeOperation<QuantityBaseEntity>();
                    AddCommand<QuantityBaseEntity> command = new AddCommand<QuantityBaseEntity>(oper, focusQty, newQty);
                    m_commandManager.AddCommand(command);
                }
            }
            else
            {
                if (focusQty.TypeID == QuantityType.BILL)//工程量是子目时
                {
                    QuantityTreeOperation<QuantityBaseEntity> oper = new QuantityTreeOperation<QuantityBaseEntity>();
                    AddChildCommand<QuantityBaseEntity> command = new AddChildCommand<QuantityBaseEntity>(oper, focusQty, newQty);
                    m_commandManager.AddCommand(command);
                }
                else
                {
                    if (focusQty.Parent == null)
                    {
                        PopMessage.PopupMessage("此处不能添加工程量！");
                        return;
                    }
                    QuantityTreeOperation<QuantityBaseEntity> oper = new QuantityTreeOperation<QuantityBaseEntity>();
                    AddCommand<QuantityBaseEntity> command = new AddCommand<QuantityBaseEntity>(oper, focusQty, newQty);
                    m_commandManager.AddCommand(command);
                }
            }
           //刷新定额编号及三级编号
            QuantityEditCommon.SetQuantityCatalogName(newQty);

            // Moves the grid's focus to the row that shows the newly inserted entity.
            m_c1FlexGridQuantity.FindRowByUserData(newQty);
        }
        #endregion
        #endregion
    }
}
