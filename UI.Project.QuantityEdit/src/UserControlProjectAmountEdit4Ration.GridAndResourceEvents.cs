/*
 * Handles the events of the ration-mode quantity editor: the left catalog tree grid, the right
 * quantity grid, the tab control that switches between the build, install and backout tables, and
 * resources inserted from the resource selector. Edits and insertions are wrapped in commands and
 * handed to m_commandManager rather than applied directly. The focused row of the quantity grid is
 * the anchor for every insertion: a catalog row receives the new entities as children, and any
 * other row gets them added relative to itself. Two pairs of handlers share state:
 * m_catalogOldValue with the catalog AfterEdit, and m_rowIndex between BeforeRowColChange and
 * RowColChange.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using C1.Win.C1Ribbon;
using UI.Project.CommonForm;

using Base.BaseInterface;
using Base.BaseSetting;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.CustomControls;

using Business.Command;
using Business.CalculateQuantity;

using Model.ProjectModel;
using Model.ResourceModel;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 费用与工程量编辑界面（定额模式专用）
    /// </summary>
    public partial class UserControlProjectAmountEdit4Ration : BaseUserControl, IKeyDownResourcePanel
    {
        #region Grid事件

        #region m_c1FlexGridCatalog
        /// <summary>
        /// 费用界面 ,应该提出和外面一样的方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_c1FlexGridCatalog_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // The column Name, not its caption, is used: it is compared with "BackoutRate" and
            // passed to the command as the field being changed.
            string editColName = m_c1FlexGridCatalog.Cols[e.Col].Name;
            QuantityBaseEntity editQty =
                 m_c1FlexGridCatalog.FocusedNode.UserData as QuantityBaseEntity;

            // The value now in the cell is compared with m_catalogOldValue, which this handler
            // treats as the value from before the edit: it restores the rate from it and passes it
            // to the command as the old value.
            object newValue = m_c1FlexGridCatalog.GetData(e.Row, e.Col);

            // object.Equals copes with nulls on either side. An unchanged cell therefore adds no
            // command, and the undo history is not filled with no-op edits.
            if (object.Equals(m_catalogOldValue, newValue))
            {
                return;
            }

            if (editColName == "BackoutRate")
            {
                // A rate above 100 is refused, while exactly 100 is accepted. For example, typing
                // 120 shows the message, writes the old value back to the entity and adds no
                // command.
                if (CommonFunctions.ToDecimal(newValue) > 100)
                {
                    PopMessage.PopupMessage("费率不能超过100！");
                    (editQty as CatalogEntity).BackoutRate = CommonFunctions.ToDecimal(m_catalogOldValue);
                    // Repopulating redraws the cells from the entities, so the grid shows the
                    // restored rate instead of the rejected 120.
                    m_c1FlexGridCatalog.Populate();
                    return;
                }
            }
            // The change goes through a ChangeValueCommand on m_commandManager, so it can be
            // undone like the other edits in this editor.
            CommonChangeValueOperation operation = new CommonChangeValueOperation();
            ChangeValueCommand changeValueCommand =
                 new ChangeValueCommand(operation, editQty, editColName, m_catalogOldValue, newValue);

            m_commandManager.AddCommand(changeValueCommand);
            // After the command has been added, the current row is set back to the row that was
            // edited.
            m_c1FlexGridCatalog.Row = e.Row;
        }

        /// <summary>
        /// 修改表格数据委托函数
        /// </summary>
        /// <param name="curQty"></param>
        /// <param name="newRow"></param>
        /// <returns></returns>
        private bool m_c1FlexGridQuantity_UpdateDataEvent(
            QuantityBaseEntity curQty,
            Row newRow)
        {
            // Fills a quantity grid row by handing all the work to the shared editor; the two
            // flags are passed through unchanged.
            return m_commonEdit.C1FlexGrid_UpdateValue(curQty, newRow, true, false);
        }

        /// <summary>
        /// 更新费用数据
        /// </summary>
        /// <param name="curQty"></param>
        /// <param name="newRow"></param>
        /// <returns></returns>
        private bool m_c1FlexGridCatalog_UpdateDataEvent(
             QuantityBaseEntity curQty,
             Row newRow)
        {
            // The catalog grid fills rows only for catalog entities. A null argument or any other
            // quantity type returns false and leaves the row untouched.
            if (curQty == null || newRow == null)
            {
                return false;
            }

            if (curQty.TypeID != QuantityType.CATALOG)
            {
                return false;
            }

            // Column 0 gets the grid's row count minus one. If the row has already been appended
            // below a single fixed row, this is its 1-based position; for example, a count of 4
            // gives 3.
            newRow[0] = m_c1FlexGridCatalog.Rows.Count - 1;//序号
            newRow["Code"] = curQty.Code;
            newRow["Name"] = curQty.Name;

            // Backout catalogs show their fee base and rate. Catalogs of every other speciality
            // show their unit and amount instead.
            if (curQty.SpecialityType == SpecialityType.BACKOUT)
            {
                newRow["BackoutBaseFee"] = (curQty as CatalogEntity).BackoutBaseFee;
                // A zero rate is written as an empty string, so the cell stays blank rather than
                // showing 0.
                newRow["BackoutRate"] = (curQty as CatalogEntity).BackoutRate == 0 ? "" : (curQty as CatalogEntity).BackoutRate.ToString();
            }
            else
            {
                newRow["Unit"] = curQty.Unit;
                // A zero amount is shown blank in the same way as a zero rate.
                newRow["Amount"] = curQty.Amount == 0 ? "" : curQty.Amount.ToString();
            }

            m_commonEdit.SetQuantityEditImage(m_c1FlexGridCatalog, newRow, curQty);
            return true;
        }

        /// <summary>
        /// 左侧树形Grid单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_c1FlexGridCatalog_MouseClick(object sender, MouseEventArgs e)
        {
            // A click with no focused node, or on a node whose UserData is not a quantity entity,
            // changes nothing.
            if (m_c1FlexGridCatalog.FocusedNode == null)
            {
                return;
            }

            QuantityBaseEntity curQty =
                m_c1FlexGridCatalog.FocusedNode.UserData as QuantityBaseEntity;

            if (curQty == null)
            {
                return;
            }

            // The clicked catalog entity becomes the source of the right-hand quantity grid, which
            // is then rebuilt from it before the tool buttons are refreshed.
            m_c1FlexGridQuantity.CustomSource = curQty;
            m_c1FlexGridQuantity.Populate();

            SetToolButtonEnable();
        }
        #endregion

        #region C1TabControl

        private void C1TabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The collapse handler is detached while both grids are rebuilt, so collapses raised
            // during the rebuild do not reach m_c1FlexGridQuantity_AfterCollapse. Because the
            // handler is removed and then added again, it stays attached once across repeated tab
            // switches.
            m_c1FlexGridQuantity.AfterCollapse -= new C1.Win.C1FlexGrid.RowColEventHandler(this.m_c1FlexGridQuantity_AfterCollapse);

            // The table is chosen by the selected tab's caption text. A caption that matches no
            // case leaves both grids as they were, but the handler is still reattached and the
            // buttons refreshed.
            string text = this.C1TabControl.SelectedTab.Text;
            switch (text)
            {
                case "建筑":
                    // Each case runs the same steps on its own speciality table. The quantity grid
                    // is given the whole table. The catalog grid gets that speciality's columns
                    // before its source and Populate(true), so the columns match when it fills.
                    // Finally the one catalog grid instance is moved into that tab's container.
                    this.m_c1FlexGridQuantity.CustomSource = (QuantityBaseEntity)this.m_project.BuildQuantityTable;
                    this.m_c1FlexGridQuantity.Populate();
                    this.m_c1FlexGridCatalog.ColumnList = this.InitialLeftColumn(SpecialityType.BUILD);
                    this.m_c1FlexGridCatalog.CustomSource = (QuantityBaseEntity)this.m_project.BuildQuantityTable;
                    this.m_c1FlexGridCatalog.Populate(true);
                    this.m_c1FlexGridCatalog.Parent = (Control)this.C1TabControlBuild;
                    break;
                case "安装":
                    this.m_c1FlexGridQuantity.CustomSource = (QuantityBaseEntity)this.m_project.InstallQuantityTable;
                    this.m_c1FlexGridQuantity.Populate();
                    this.m_c1FlexGridCatalog.ColumnList = this.InitialLeftColumn(SpecialityType.INSTALL);
                    this.m_c1FlexGridCatalog.CustomSource = (QuantityBaseEntity)this.m_project.InstallQuantityTable;
                    this.m_c1FlexGridCatalog.Populate(true);
                    this.m_c1FlexGridCatalog.Parent = (Control)this.C1TabControlInstall;
                    break;
                case "拆除":
                    this.m_c1FlexGridQuantity.CustomSource = (QuantityBaseEntity)this.m_project.BackoutQuantityTable;
                    this.m_c1FlexGridQuantity.Populate();
                    this.m_c1FlexGridCatalog.ColumnList = this.InitialLeftColumn(SpecialityType.BACKOUT);
                    this.m_c1FlexGridCatalog.CustomSource = (QuantityBaseEntity)this.m_project.BackoutQuantityTable;
                    this.m_c1FlexGridCatalog.Populate(true);
                    this.m_c1FlexGridCatalog.Parent = (Control)this.C1TabControlBackout;
                    break;
                default:
                    break;
            }
            this.m_c1FlexGridQuantity.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(this.m_c1FlexGridQuantity_AfterCollapse);

            SetToolButtonEnable();
        }
        #endregion

        #region m_c1FlexGridQuantity
        /// <summary>
        /// 进入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_c1FlexGridQuantity_EnterCell(object sender, System.EventArgs e)
        {
            // Cell entry on the quantity grid is handled entirely by the shared editor.
            m_commonEdit.C1FlexGrid_EnterCell();
        }

        /// <summary>
        /// 大类进入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_c1FlexGridCatalog_EnterCell(object sender, System.EventArgs e)
        {
            // Without a focused node or a current column (Col below 0), the column's editability
            // is left as it is.
            if (m_c1FlexGridCatalog.FocusedNode == null) return;
            if (m_c1FlexGridCatalog.Col < 0) return;

            QuantityBaseEntity substance = m_c1FlexGridCatalog.FocusedNode.UserData as QuantityBaseEntity;
            if (substance == null) return;

            // Editability is decided for each cell as it is entered and written to the whole
            // column's AllowEditing, so the flag always reflects the last cell entered. Captions
            // not listed in the switch keep the column's current setting.
            bool isEdit = m_c1FlexGridCatalog.Cols[m_c1FlexGridCatalog.Col].AllowEditing;
            string name = m_c1FlexGridCatalog.Cols[m_c1FlexGridCatalog.Col].Caption;
            switch (name)
            {
                //1、取费基数
                //2、取费费率
                case "取费基数":
                case "取费费率":
                    // The fee base and rate can be edited only on a catalog for which
                    // IsLastCatalog returns true.
                    isEdit = substance.IsLastCatalog();
                    break;
                //1、项目名称
                //2、序号
                case "项目名称":
                case "序号":
                    // The name and number columns can be edited only when the catalog allows
                    // editing and the project is not a settlement.
                    isEdit = (substance as CatalogEntity).AllowEdit && !m_project.BaseInfo.IsSettlement;
                    break;
                //都默认大类不允许修改
            }
            m_c1FlexGridCatalog.Cols[m_c1FlexGridCatalog.Col].AllowEditing = isEdit;

        }

        /// <summary>
        /// 费用表双击资源引入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_c1FlexGridQuantity_BeforeDoubleClick(object sender, System.EventArgs e)
        {
            // Double-click handling on the quantity grid is handed entirely to the shared editor.
            m_commonEdit.C1FlexGridQuantity_BeforeDoubleClick();
        }

        /// <summary>
        /// 费用界面 ,应该提出和外面一样的方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_c1FlexGridQuantity_BeforeRowColChange(object sender, System.EventArgs e)
        {
            // Records the row before the move, so RowColChange can tell a real change of row from
            // a move between columns.
            m_rowIndex = m_c1FlexGridQuantity.Row;
        }

        /// <summary>
        /// 费用界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_c1FlexGridQuantity_RowColChange(object sender, System.EventArgs e)
        {
            // Moving from row 5, column 2 to row 5, column 3 leaves m_rowIndex equal to Row and
            // returns here. A Row below 0 means there is no current row.
            if ((m_rowIndex == m_c1FlexGridQuantity.Row) || (m_c1FlexGridQuantity.Row < 0))
            {
                return;
            }

            QuantityBaseEntity curQty =
                m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            if (curQty == null) return;

            // Only a change of row refreshes the entity's information; the tool buttons are then
            // updated for the new row.
            this.ShowQuantityInfo(curQty, null, true);
            SetToolButtonEnable();
        }

        private void m_c1FlexGridQuantity_SelChange(object sender, System.EventArgs e)
        {
            // Unlike RowColChange, this runs on any selection change, including within the same
            // row. It refreshes only the tool buttons, not the information panel.
            if (m_c1FlexGridQuantity.Row < 0) return;

            QuantityBaseEntity curQty =
                m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            if (curQty == null) return;

            SetToolButtonEnable();
        }

        private void m_c1FlexGridCatalog_AfterCollapse(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // A collapse in the catalog grid is handled by the shared editor with the same flag as
            // the quantity grid.
            m_commonEdit.C1FlexGrid_AfterCollapse(m_c1FlexGridCatalog, e, true);
        }

        /// <summary>
        /// 更改C1FlexGrid.AfterCollapse事件的响应函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_c1FlexGridQuantity_AfterCollapse(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            this.m_commonEdit.C1FlexGrid_AfterCollapse(m_c1FlexGridQuantity, e, true);
            // When m_bSelectedDisplayLevel is set, a collapse in the quantity grid also
            // repopulates the catalog grid from its source.
            if (m_bSelectedDisplayLevel)
            {
                this.m_c1FlexGridCatalog.Populate();
            }
        }

        #endregion

        #endregion

        #region  "资源编辑编辑"

        /// <summary>
        /// 引入数据录入到工程量费用表
        /// </summary>
        /// <param name="resourceType"></param>
        /// <param name="resourceData"></param>
        /// <param name="msg"></param>
        /// <param name="resAmount">资源引入时的数量（比如定额下的换算乘大含量系数）-这个参数暂时不被接收</param>
        private void ucResourceSelect_AddResourceDataEvent(
            QuantityType resourceType,
            object resourceData,
            string msg = "",
            decimal resAmount = 1,
            int optType = 0)
        {
            // Resources are ignored while the control is disabled, or while m_isSelect is false.
            // CheckInputResourceEnable can then refuse the specific resource.
            if (!m_UIEnable) return;
            if (!m_isSelect) return;

            try
            {
                if (!CheckInputResourceEnable(resourceType, resourceData))
                    return;

                // Every branch reads the focused quantity row. It is the row that a replace
                // targets and the anchor for an insert.
                QuantityBaseEntity curQty =
                     m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

                RationEntity ration;
                // An optType of 1 replaces the current row, and only if resourceType equals the
                // row's TypeID; otherwise a message is shown. Any other optType inserts a new
                // entity.
                switch (resourceType)
                {
                    case QuantityType.RATION:   // 定额
                        if (optType == 1)
                        {
                            if (resourceType == curQty.TypeID)
                            {
                                // A ration is replaced by looking up the resource's code, not by
                                // converting the resource object.
                                m_commonEdit.ReplaceQuantityByCode(curQty, (resourceData as ResRationEntity).Code);
                            }
                            else
                            {
                                PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                            }
                        }
                        else
                        {
                            // The ration is inserted whatever the outcome of the dialogs. The
                            // append-rate dialog's result is not checked, and the step dialog's
                            // step is applied only when it closes with OK.
                            ration = DataConvert.ChangeRation(resourceData as ResRationEntity, this.m_project, this.m_ucResourceSelect);
                            if (ration.AppendRate.Count > 0)
                            {
                                FormRationAppendRateSet fromRationAppendRateSet = new FormRationAppendRateSet(ration);
                                fromRationAppendRateSet.ShowDialog();
                            }

                            if (ration.StepEntity != null)
                            {
                                FormRationStepSet formStepSet = new FormRationStepSet(ration.StepEntity.Radix, ration.Name);
                                if (formStepSet.ShowDialog() == DialogResult.OK)
                                {
                                    m_commonEdit.DealRationStep(ration, formStepSet.Step);
                                }
                            }
                            InsertQuantity(ration);
                        }
                        break;

                    case QuantityType.MATERIAL: // 材料
                        // The relation-ration dialog is shown only when all of these hold: the
                        // selector has loaded rations, the soft type is PROJECT_EDE, the project
                        // is in ration mode, the material has relation rations, and the current
                        // row is a catalog or sits directly under one.
                        ResMaterialEntity resMaterial = resourceData as ResMaterialEntity;
                        // 判断对象是不是一级钢筋材料，如果是，进一步判断是否判断修改材料对应的DE混凝土工料机用量。
                        // 注意，一级钢筋材料的材料类型总是Material，而不是MaterialSteel
                        if (m_ucResourceSelect.GetIsLoadRation() &&
                            m_project.BaseInfo.SoftType == SoftType.PROJECT_EDE &&
                            m_project.BaseInfo.ProjectMode == ProjectMode.RATION &&
                            resMaterial.RelationRation.Children.Count > 0 &&
                            (curQty.TypeID == QuantityType.CATALOG || curQty.Parent.TypeID == QuantityType.CATALOG))
                        {
                            // The dialog is given resMaterial.Clone(), while the replace or insert
                            // below uses resMaterial itself together with the dialog's
                            // MaterialAmount and rationList. Cancelling the dialog inserts
                            // nothing.
                            FormRelationRation form = new FormRelationRation(resMaterial.Clone() as ResMaterialEntity, m_ucResourceSelect);
                            if (form.ShowDialog() == DialogResult.OK)
                            {
                                decimal amount = form.MaterialAmount;
                                if (optType == 1)
                                {
                                    if (resourceType == curQty.TypeID)
                                    {
                                        m_commonEdit.ReplaceMaterialByResMaterial(resMaterial, amount, form.rationList);
                                    }
                                    else
                                    {
                                        PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                                    }
                                }
                                else
                                {
                                    InsertMaterialAndRelationRations(resMaterial, amount, form.rationList);
                                }
                            }
                        }
                        else
                        {   // 且一级钢筋材料对应的DE
                            if (optType == 1)
                            {
                                if (resourceType == curQty.TypeID)
                                {
                                    m_commonEdit.ReplaceQuantityByResQuantity(curQty, resourceData);
                                }
                                else
                                {
                                    PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                                }
                            }
                            else
                            {
                                // A plain material insert passes the current row's catalog type
                                // name to the conversion.
                                MaterialEntity material = DataConvert.ChangeMaterial(resourceData as ResMaterialEntity, this.m_project, curQty.GetCatalogTypeName());
                                InsertQuantity(material);
                            }
                        }
                        break;

                    case QuantityType.EQUIPMENT:    // 设备
                        ResMaterialEntity resMaterial1 = resourceData as ResMaterialEntity;
                        // Equipment follows the same rules as material, including the same five
                        // conditions for the relation-ration dialog.
                        if (m_ucResourceSelect.GetIsLoadRation() &&
                            m_project.BaseInfo.SoftType == SoftType.PROJECT_EDE &&
                            m_project.BaseInfo.ProjectMode == ProjectMode.RATION &&
                            resMaterial1.RelationRation.Children.Count > 0 &&
                            (curQty.TypeID == QuantityType.CATALOG || curQty.Parent.TypeID == QuantityType.CATALOG))
                        {
                            FormRelationRation form = new FormRelationRation(resMaterial1.Clone() as ResMaterialEntity, m_ucResourceSelect);
                            if (form.ShowDialog() == DialogResult.OK)
                            {
                                decimal amount = form.MaterialAmount;
                                if (optType == 1)
                                {
                                    if (resourceType == curQty.TypeID)
                                    {
                                        m_commonEdit.ReplaceMaterialByResMaterial(resMaterial1, amount, form.rationList);
                                    }
                                    else
                                    {
                                        PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");

                                    }
                                }
                                else
                                {
                                    InsertMaterialAndRelationRations(resMaterial1, amount, form.rationList);
                                }
                            }
                        }
                        else
                        {
                            if (optType == 1)
                            {
                                if (resourceType == curQty.TypeID)
                                {
                                    m_commonEdit.ReplaceQuantityByResQuantity(curQty, resourceData);
                                }
                                else
                                {
                                    PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                                }
                            }
                            else
                            {
                                // The equipment conversion takes no catalog type name, unlike the
                                // material one.
                                EquipmentEntity equipment = DataConvert.ChangeEquipment(resourceData as ResMaterialEntity, this.m_project);
                                InsertQuantity(equipment);
                            }
                        }
                        break;

                    case QuantityType.MIXTURERATIO: // 配合比
                        // A mixture ratio has no dialog: it is either replaced from the resource
                        // or converted and inserted.
                        if (optType == 1)
                        {
                            if (resourceType == curQty.TypeID)
                            {
                                m_commonEdit.ReplaceQuantityByResQuantity(curQty, resourceData);
                            }
                            else
                            {
                                PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                            }
                        }
                        else
                        {
                            MixtureRatioEntity mixture = DataConvert.ChangeMixtureRatio(resourceData as ResLSMEntity, this.m_project);
                            InsertQuantity(mixture);
                        }
                        break;

                    // Bill, unknown, combination and any unlisted type are accepted without doing
                    // anything.
                    case QuantityType.BILL:  // 费率
                        break;

                    case QuantityType.SINGLEFEE:   // 大类
                        if (optType == 1)
                        {
                            if (resourceType == curQty.TypeID)
                            {
                                m_commonEdit.ReplaceQuantityByResQuantity(curQty as SingleFeeEntity, resourceData as ResSingleFeeEntity);
                            }
                            else
                            {
                                PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                            }
                        }
                        else
                        {
                            // The single-fee code is adjusted only when the current row has a
                            // parent, and then using the parent's speciality.
                            SingleFeeEntity single = DataConvert.ChangeSingle(resourceData as ResSingleFeeEntity, this.m_project);
                            if (curQty != null && curQty.Parent != null)
                            {
                                //拆除页下插入兼容的子目编号。
                                m_commonEdit.SetSingleFeeCode(single, curQty.Parent.SpecialityType);
                            }
                            InsertQuantity(single);
                        }
                        break;
                    case QuantityType.QUANTITYLIST:  // 工料机混合
                        // This branch expects a List<QuantityBaseEntity>. A null or empty list
                        // ends the handler, and each item is bound to the current project before
                        // insertion.
                        List<QuantityBaseEntity> qtyList = resourceData as List<QuantityBaseEntity>;
                        if (qtyList == null || qtyList.Count == 0)
                        {
                            return;
                        }
                        foreach (QuantityBaseEntity substanceQty in qtyList)
                        {
                            substanceQty.Project = this.m_project;
                        }
                        InsertQtyList(qtyList);
                        break;
                    case QuantityType.MATERIALLIST://材料机械建立混合体
                        // The list is converted from List<ResMaterialEntity> using the current
                        // row's catalog type name. A null or empty result inserts nothing.
                        List<QuantityBaseEntity> qtyMatFeeList = DataConvert.ChangeMaterialList(resourceData as List<ResMaterialEntity>, m_project, curQty.GetCatalogTypeName());
                        if (qtyMatFeeList == null || qtyMatFeeList.Count == 0)
                        {
                            return;
                        }
                        InsertQtyList(qtyMatFeeList);
                        break;
                    case QuantityType.UNKNOW_TYPE:    // 空的
                        break;

                    case QuantityType.COMBINATION:
                        break;

                    default:

                        break;
                }

            }
            catch (Exception ex)
            {
                // Any exception during conversion or insertion is shown as one general message and
                // logged, and it is not passed on to the caller.
                PopMessage.PopupMessage("录入资源失败！");
                PopMessage.WriteLog(ex);
                return;
            }
        }

        /// <summary>
        /// Inserts a material or equipment together with its relation rations as one batch command,
        /// so they are added and undone together. The material's formula is the dialog amount. Each
        /// ration's formula is its own Amount times that amount; for example, 2.5 × 4 gives "10.0".
        /// </summary>
        private void InsertMaterialAndRelationRations(ResMaterialEntity resMaterial, decimal materialAmount, List<RelationRationEntity> list)
        {
            QuantityBaseEntity curQty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            List<QuantityBaseEntity> resList = new List<QuantityBaseEntity>();
            List<ICommand> commandList = new List<ICommand>();

            // Under a catalog row the new entities are added as its children; for any other row
            // they are added through AddCommand relative to that row.
            if (curQty.TypeID == QuantityType.CATALOG)
            {
                QuantityTreeOperation<QuantityBaseEntity> quantityTreeOper = new QuantityTreeOperation<QuantityBaseEntity>();

                QuantityBaseEntity newQty;
                // The MaterialType of resMaterial, not the resource type passed to the event,
                // decides between material and equipment.
                if (resMaterial.MaterialType == QuantityType.MATERIAL)
                {
                    newQty = DataConvert.ChangeMaterial(resMaterial, this.m_project, curQty.GetCatalogTypeName());
                }
                else
                {
                    newQty = DataConvert.ChangeEquipment(resMaterial, this.m_project);
                }
                newQty.Formula = materialAmount.ToString();
                // The material is queued first, then the rations in list order, so resList[0] is
                // always the material.
                commandList.Add(new AddChildCommand<QuantityBaseEntity>(quantityTreeOper, curQty, newQty));
                resList.Add(newQty);

                foreach (RelationRationEntity relationRation in list)
                {
                    RelationRationEntity resRelationRation = relationRation;
                    RationEntity rationQty = DataConvert.ChangeRelationRation(resRelationRation, this.m_project, this.m_ucResourceSelect); ;
                    rationQty.Formula = (resRelationRation.Amount * materialAmount).ToString();
                    commandList.Add(new AddChildCommand<QuantityBaseEntity>(quantityTreeOper, curQty, rationQty));
                    resList.Add(rationQty);
                }
            }
            else
            {
                QuantityTreeOperation<QuantityBaseEntity> quantityTreeOper = new QuantityTreeOperation<QuantityBaseEntity>();

                QuantityBaseEntity newQty;
                if (resMaterial.MaterialType == QuantityType.MATERIAL)
                {
                    newQty = DataConvert.ChangeMaterial(resMaterial, this.m_project, curQty.GetCatalogTypeName());
                }
                else
                {
                    newQty = DataConvert.ChangeEquipment(resMaterial, this.m_project);
                }
                newQty.Formula = materialAmount.ToString();
                // This branch builds the same entities and formulas as the catalog branch, but
                // queues AddCommand with the current row as anchor.
                commandList.Add(new AddCommand<QuantityBaseEntity>(quantityTreeOper, curQty, newQty));
                resList.Add(newQty);

                foreach (RelationRationEntity relationRation in list)
                {
                    RelationRationEntity resRelationRation = relationRation;
                    RationEntity rationQty = DataConvert.ChangeRelationRation(resRelationRation, this.m_project, this.m_ucResourceSelect);
                    rationQty.Formula = (resRelationRation.Amount * materialAmount).ToString();
                    commandList.Add(new AddCommand<QuantityBaseEntity>(quantityTreeOper, curQty, rationQty));
                    resList.Add(rationQty);
                }
            }
            // The material is always queued, so this check always passes here.
            if (commandList.Count > 0)
            {
                m_commandManager.AddCommand(new BatchOperationCommand(commandList, true));

                foreach (QuantityBaseEntity newQty in resList)
                {
                    // Catalog names are set only after the batch command has been added.
                    QuantityEditCommon.SetQuantityCatalogName(newQty);
                }

                // The grid then moves to the inserted material, and the project is marked as
                // edited.
                m_c1FlexGridQuantity.FindRowByUserData(resList[0]);
                this.m_project.IsEdit = true;
            }
        }

        /// <summary>
        /// Inserts a single entity with one undoable command: as a child when the focused row is a
        /// catalog, otherwise through AddCommand relative to that row. The grid then moves to the
        /// new entity.
        /// </summary>
        private void InsertQuantity(QuantityBaseEntity newQty)
        {
            QuantityBaseEntity curQty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (curQty.TypeID == QuantityType.CATALOG)
            {
                QuantityTreeOperation<QuantityBaseEntity> quantityTreeOper = new QuantityTreeOperation<QuantityBaseEntity>();
                AddChildCommand<QuantityBaseEntity> addCommand = new AddChildCommand<QuantityBaseEntity>(quantityTreeOper, curQty, newQty);
                m_commandManager.AddCommand(addCommand);
            }
            else
            {
                QuantityTreeOperation<QuantityBaseEntity> quantityTreeOper = new QuantityTreeOperation<QuantityBaseEntity>();
                AddCommand<QuantityBaseEntity> addCommand = new AddCommand<QuantityBaseEntity>(quantityTreeOper, curQty, newQty);
                m_commandManager.AddCommand(addCommand);
            }

            QuantityEditCommon.SetQuantityCatalogName(newQty);
            m_c1FlexGridQuantity.FindRowByUserData(newQty);
        }

        private void InsertQtyList(List<QuantityBaseEntity> qtyList)
        {
            // No focused node, or no quantity entity behind it, means nothing is inserted.
            if (m_c1FlexGridQuantity.FocusedNode == null
                || m_c1FlexGridQuantity.FocusedNode.UserData == null)
                return;

            QuantityBaseEntity curQty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (curQty == null) return;
            // Each item's Parent is set before its command is built. Under a catalog, Parent is
            // the catalog and the item is added as a child; otherwise Parent is the current row's
            // parent and AddCommand uses the current row as anchor.
            if (curQty.TypeID == QuantityType.CATALOG)
            {
                List<ICommand> commandList = new List<ICommand>();
                foreach (QuantityBaseEntity qty in qtyList)
                {
                    QuantityBaseEntity rationQty = qty;
                    QuantityTreeOperation<QuantityBaseEntity> quantityTreeOper = new QuantityTreeOperation<QuantityBaseEntity>();

                    rationQty.Parent = curQty;
                    AddChildCommand<QuantityBaseEntity> addCommand = new AddChildCommand<QuantityBaseEntity>(quantityTreeOper, rationQty.Parent, rationQty);
                    commandList.Add(addCommand);
                }
                // All items go into one batch command, so the whole list is inserted and undone as
                // a unit.
                BatchOperationCommand batchAddCommand = new BatchOperationCommand(commandList, true);
                m_commandManager.AddCommand(batchAddCommand);
            }
            else
            {
                List<ICommand> commandList = new List<ICommand>();
                foreach (QuantityBaseEntity qty in qtyList)
                {
                    QuantityBaseEntity rationQty = qty;
                    QuantityTreeOperation<QuantityBaseEntity> quantityTreeOper = new QuantityTreeOperation<QuantityBaseEntity>();

                    rationQty.Parent = curQty.Parent;
                    AddCommand<QuantityBaseEntity> addCommand = new AddCommand<QuantityBaseEntity>(quantityTreeOper, curQty, rationQty);
                    commandList.Add(addCommand);
                }
                // The non-catalog items are batched in the same way. Unlike the single and
                // material inserts, this method does not move the grid to the new rows afterwards.
                BatchOperationCommand batchAddCommand = new BatchOperationCommand(commandList, true);
                m_commandManager.AddCommand(batchAddCommand);
            }
        }

        #endregion
    }
}
