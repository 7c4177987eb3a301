/*
 * Sets the icon and back colour of a quantity grid row from the entity's type, and turns user
 * edits into commands queued on m_commandManager. The edits cover ration coefficients, a ration's
 * LSM entries, and the work contents and character items of bills or single fees. Each edit method
 * reads its target from m_c1FlexGrid.FocusedNode.UserData, so the grid focus must be on the right
 * row before the call. Field changes use ChangeValueCommand with the old and new value, list
 * changes use ListOperationCommand, and multi-step edits are wrapped in one BatchOperationCommand.
 * Each public method that does not return early ends by setting m_project.IsEdit to true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using Base.BaseInterface;
using Base.BaseData;

using C1.Win.C1FlexGrid;
using Business.Command;
using Model.ProjectModel;
using Model.ResourceModel;


namespace UI.Project.QuantityEdit
{
    public partial class QuantityEditCommonFunction
    {
        #region 界面显示数据设置
        /// <summary>
        /// 设置图片和背景色
        /// </summary>
        /// <param name="c1Control"></param>
        /// <param name="newRow"></param>
        /// <param name="newQuantity"></param>
        private void SetImage(C1FlexGridExtend<QuantityBaseEntity> c1Control, Row newRow, QuantityBaseEntity newQuantity)
        {
            ImageList imagelist17 = SystemPath.ImageList1717;
            ImageList imagelist16 = SystemPath.ImageList1514;
            // Each named style is fetched, or created on first use, in the grid's own style
            // collection. Its BackColor is then reset from SystemPathConfig.DefineBackColor on
            // every call, so a changed configured colour takes effect the next time any row is
            // styled.
            CellStyle csRation = GetStyle(c1Control.Styles, "Ration"); //定额的背景色的单元格行
            csRation.BackColor = SystemPathConfig.DefineBackColor.RATION;
            CellStyle csMaterial = GetStyle(c1Control.Styles, "Material"); //材料的背景色的单元格行
            csMaterial.BackColor = SystemPathConfig.DefineBackColor.MATERIAL;
            CellStyle csMix = GetStyle(c1Control.Styles, "Mix"); //混合比的背景色的单元格行
            csMix.BackColor = SystemPathConfig.DefineBackColor.MIXTURE_RATIO;
            CellStyle csEquipment = GetStyle(c1Control.Styles, "Equipment"); //设备的背景色的单元格行
            csEquipment.BackColor = SystemPathConfig.DefineBackColor.EQUIPMENT;
            CellStyle csDefine = GetStyle(c1Control.Styles, "Define"); //注释的背景色的单元格行
            csDefine.BackColor = SystemPathConfig.DefineBackColor.COMMENT;
            CellStyle csSingleFee = GetStyle(c1Control.Styles, "SingleFee"); //独立费的背景色的单元格行
            csSingleFee.BackColor = SystemPathConfig.DefineBackColor.SINGLE_FEE;
            CellStyle csBill = GetStyle(c1Control.Styles, "Bill"); //清单的背景色的单元格行
            csBill.BackColor = SystemPathConfig.DefineBackColor.BILL;
            // The Combination style follows the same fetch-or-create and recolour pattern as the
            // styles above it.
            CellStyle csCombination = GetStyle(c1Control.Styles, "Combination");
            csCombination.BackColor = SystemPathConfig.DefineBackColor.COMBINATION;
            // Only the Name column of the row gets an icon, while the back colour goes to the
            // whole row through SetBackColor. A TypeID not listed here leaves both the icon and
            // the colour of the row as they were.
            switch (newQuantity.TypeID)
            {                  
                case DefineEnum.QuantityType.RATION:                   
                    // Rations choose between two icons depending on IsAuto, but both kinds share
                    // the one Ration back colour.
                    if (newQuantity.IsAuto)
                    {
                        c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imagelist17.Images["17-17-定额1.GIF"]);
                    }
                    else
                    {
                        c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imagelist17.Images["17-17-定额2.gif"]);
                    }
                   SetBackColor(c1Control, newRow, csRation);
                    break;
                case DefineEnum.QuantityType.MATERIAL:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imagelist17.Images["17-17-材料.gif"]);
                    SetBackColor(c1Control, newRow, csMaterial);        
                    break;
                case DefineEnum.QuantityType.MIXTURERATIO:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imagelist17.Images["17-17-配合比.gif"]);
                   SetBackColor(c1Control, newRow, csMix);        
                    break;
                case DefineEnum.QuantityType.EQUIPMENT:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imagelist17.Images["17-17-设备.gif"]);
                    SetBackColor(c1Control, newRow, csEquipment);        
                    break;
                case DefineEnum.QuantityType.DEFINE:
                  // The DEFINE icon is taken by position 4 in the image list rather than by key,
                  // so reordering that list changes the icon shown on these rows.
                  c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imagelist17.Images[4]);
                 SetBackColor(c1Control, newRow, csDefine);       
                    break;
                case DefineEnum.QuantityType.SINGLEFEE:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imagelist17.Images["17-17-独立费.gif"]);
                    SetBackColor(c1Control, newRow, csSingleFee);        
                    break;
                case DefineEnum.QuantityType.BILL:
                   c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imagelist17.Images["17-17-清单.gif"]);
                   SetBackColor(c1Control, newRow, csBill);        
                    break;
                case DefineEnum.QuantityType.COMBINATION:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imagelist17.Images["17-17-组合件.gif"]);
                    SetBackColor(c1Control, newRow, csCombination);
                    break;
            }
            // The text is greyed when the entity is settlement-locked, or when the project is not
            // a rush-repair project and OrderID is not blank. For a rush-repair project a set
            // OrderID alone does not grey the row. Only ForeColor changes, so the type colour set
            // above stays.
            if (newQuantity.IsSettlementLock
                ||(!m_project.IsRushRepair() && newQuantity.OrderID.IsNotBlank()))
            {
                newRow.StyleNew.ForeColor = Color.Gray;
            }
        }
        /// <summary>
        /// 设置背景色
        /// </summary>
        /// <param name="c1Control"></param>
        /// <param name="newRow"></param>
        /// <param name="cs"></param>
        private void SetBackColor(C1FlexGridExtend<QuantityBaseEntity> c1Control,
            Row newRow, CellStyle cs)
        {
            // Only the colour value is copied into the row's own style (StyleNew), not the named
            // style itself. Later changes to the named style therefore do not reach rows that were
            // already painted.
            newRow.StyleNew.BackColor = cs.BackColor;
        }
        /// <summary>
        /// 获取StyleList的样式
        /// </summary>
        /// <param name="csc"></param>
        /// <param name="styleName"></param>
        /// <returns></returns>
        private CellStyle GetStyle(CellStyleCollection csc, string styleName)
        {
            // The style is added on first request, so the indexer below always finds it. Repeated
            // calls with the same name return the style already held in the collection.
            if (!csc.Contains(styleName))
            {
                csc.Add(styleName);
            }
            return csc[styleName];
        }
        #endregion
        #region 定额修改
        /// <summary>
        /// 修改定额系数
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="value"></param>      
        public void LSMValueChange(string flag, object value, object appendRate = null, object rationLSM = null)
        {
            // The ration is taken from the focused grid node. If that row is not a ration, a
            // failure message is shown and nothing is queued.
            RationEntity ration = m_c1FlexGrid.FocusedNode.UserData as RationEntity;
            if (ration == null)
            {
                PopMessage.PopupMessage("修改系数失败！");
                return;
            }
            // When bill codes are set to be rebuilt, the ration's owning bill is marked
            // non-standard. This is assigned directly rather than through a command. It happens
            // before any flag is checked, so it still takes effect when a later branch shows a
            // failure and returns.
            BillEntity bill = ration.GetBelongBillQuantity();
            if (bill != null
                && SystemPathConfig.IsReBuildBillCode)
            {
                bill.IsStandard = false;
            }
            // One ChangeFormulaOperation is shared by the commands built below. The 人工系数 branch
            // replaces it with a fresh instance before use.
            ChangeFormulaOperation ccoperation = new ChangeFormulaOperation();
            ChangeValueCommand cvCommand;
            List<ICommand> commands = new List<ICommand>();
            // flag selects which ration coefficient or LSM field changes. An unknown flag queues
            // nothing, but the project is still marked edited at the end.
            if (flag == "附加系数")
            {
                // The append-rate case is handed over entirely to RationAppendRateModify, which
                // builds its own batch and also sets IsEdit.
                RationAppendRateModify(value, appendRate, ration);
            }
            else if (flag == "综合系数")
            {
                // The same value is written to all three rates. For example, with value 1.1 the
                // LaborRate, StuffRate and MachineRate each become 1.1, whatever they were before.
                // Each command also keeps the rate's previous value.
                cvCommand = new ChangeValueCommand(ccoperation, ration, "LaborRate",
                              ration.LaborRate, value);
                commands.Add(cvCommand);
                cvCommand = new ChangeValueCommand(ccoperation, ration, "StuffRate",
                              ration.StuffRate, value);
                commands.Add(cvCommand);
                cvCommand = new ChangeValueCommand(ccoperation, ration, "MachineRate",
                              ration.MachineRate, value);
                commands.Add(cvCommand);
                // The three rate changes are wrapped in one batch, with the ration as the refresh
                // target, so they are queued as a single command.
                BatchOperationCommand bocCommand = new BatchOperationCommand(commands, true);
                bocCommand.RefreshData = ration;
                m_commandManager.AddCommand(bocCommand);
            }
            else if (flag == "人工系数")
            {
                // This branch builds a new ChangeFormulaOperation for its single LaborRate command
                // instead of reusing the shared one.
                ccoperation = new ChangeFormulaOperation();
                cvCommand = new ChangeValueCommand(ccoperation, ration, "LaborRate",
                         ration.LaborRate, value);
                cvCommand.RefreshData = ration;
                m_commandManager.AddCommand(cvCommand);
            }
            else if (flag == "材料系数")
            {
                // The single-rate branches each queue one ChangeValueCommand for their own field,
                // with the ration as RefreshData.
                cvCommand = new ChangeValueCommand(ccoperation, ration, "StuffRate",
                              ration.StuffRate, value);
                cvCommand.RefreshData = ration;
                m_commandManager.AddCommand(cvCommand);
            }
            else if (flag == "机械系数")
            {
                cvCommand = new ChangeValueCommand(ccoperation, ration, "MachineRate",
                              ration.MachineRate, value);
                cvCommand.RefreshData = ration;
                m_commandManager.AddCommand(cvCommand);
            }
            else if (flag == "人材机数量")
            {
                // LSM edits act on the LSM row passed in as rationLSM, not on the focused ration.
                // If that is not an LSMEntity, a message is shown and the method returns before
                // IsEdit is set.
                var lsm = rationLSM as LSMEntity;
                if (lsm == null)
                {
                    PopMessage.PopupMessage("修改人材机数量失败！");
                    return;
                }
                // The Amount change targets the LSMEntity, but RefreshData is the owning ration,
                // so the ration is what the command is given to refresh.
                cvCommand = new ChangeValueCommand(ccoperation, lsm, "Amount",
                             lsm.Amount, value);
                cvCommand.RefreshData = ration;
                m_commandManager.AddCommand(cvCommand);
            }
            else if (flag == "供给方")
            {
                // The provider change uses the same rationLSM check and failure path as the amount
                // change.
                var lsm = rationLSM as LSMEntity;
                if (lsm == null)
                {
                    PopMessage.PopupMessage("修改人材机供给方失败！");
                    return;
                }
                // Provider is changed on the LSM entry through the shared formula operation, and
                // the refresh target is again the owning ration.
                cvCommand = new ChangeValueCommand(ccoperation, lsm, "Provider",
                              lsm.Provider, value);
                cvCommand.RefreshData = ration;
                m_commandManager.AddCommand(cvCommand);
            }
            m_project.IsEdit = true;
        }
        /// <summary>
        /// 定额附加系数
        /// </summary>
        /// <param name="value"></param>
        /// <param name="appendRate"></param>
        /// <param name="ration"></param>
        public void RationAppendRateModify(object value, object appendRate, RationEntity ration)
        {
            // appendRate must be a RationAppendRateEntity. Anything else, including null, shows a
            // failure message and returns before any command is built or IsEdit is set.
            RationAppendRateEntity rationAppendRateEntity = appendRate as RationAppendRateEntity;
            if (rationAppendRateEntity == null)
            {
                PopMessage.PopupMessage("修改定额附加系数失败！");
                return;
            }
            ChangeFormulaOperation operation = new ChangeFormulaOperation();
            ChangeValueCommand command;
            List<ICommand> commands = new List<ICommand>();
            // value is the new checked state of the append rate. Convert.ToBoolean turns a null
            // value into false, which leads to the subtract path. For example, LaborRate 1.00 with
            // LabourModulus 0.15 becomes 1.15 when checked and returns to 1.00 when unchecked. The
            // rates end up correct only when check and uncheck alternate for each append rate.
            if (Convert.ToBoolean(value))
            {
                //添加附加系数
                decimal newValue = ration.LaborRate + rationAppendRateEntity.LabourModulus;
                // Each new rate is the current rate plus its matching modulus. LabourModulus goes
                // to LaborRate, StuffModulus to StuffRate and MachineModulus to MachineRate.
                command = new ChangeValueCommand(operation, ration, "LaborRate",
                                     ration.LaborRate, newValue);
                commands.Add(command);
                newValue = ration.StuffRate + rationAppendRateEntity.StuffModulus;
                command = new ChangeValueCommand(operation, ration, "StuffRate",
                                     ration.StuffRate, newValue);
                commands.Add(command);
                newValue = ration.MachineRate + rationAppendRateEntity.MachineModulus;
                command = new ChangeValueCommand(operation, ration, "MachineRate",
                                     ration.MachineRate, newValue);
                commands.Add(command);
            }
            else
            {
                //删除附加系数
                decimal newValue = ration.LaborRate - rationAppendRateEntity.LabourModulus;
                command = new ChangeValueCommand(operation, ration, "LaborRate",
                                 ration.LaborRate, newValue);
                commands.Add(command);
                newValue = ration.StuffRate - rationAppendRateEntity.StuffModulus;
                command = new ChangeValueCommand(operation, ration, "StuffRate",
                                 ration.StuffRate, newValue);
                commands.Add(command);
                newValue = ration.MachineRate - rationAppendRateEntity.MachineModulus;
                command = new ChangeValueCommand(operation, ration, "MachineRate",
                                 ration.MachineRate, newValue);
                commands.Add(command);
            }
            // The append rate's IsSelect flag is queued in the same batch as the three rate
            // changes, so the checkbox state and the rates change together. IsSelect uses a
            // CommonChangeValueOperation rather than the formula operation.
            if (commands.Count > 0)
            {
                command = new ChangeValueCommand(new CommonChangeValueOperation(),
                                                 rationAppendRateEntity, "IsSelect",
                                                 rationAppendRateEntity.IsSelect, value);
                commands.Add(command);
                // Here the owning bill is marked non-standard only after the commands are built,
                // whereas LSMValueChange marks it before checking the flag.
                BillEntity bill = ration.GetBelongBillQuantity();
                if (bill != null
                    && SystemPathConfig.IsReBuildBillCode)
                {
                    bill.IsStandard = false;
                }
                BatchOperationCommand bocCommand = new BatchOperationCommand(commands, true);
                bocCommand.RefreshData = ration;
                m_commandManager.AddCommand(bocCommand);
            }
            m_project.IsEdit = true;
        }
      
        /// <summary>
        /// LSM资源库选择添加人材机事件
        /// </summary>
        /// <param name="lsmData"></param>
        public void ucResourceSelect_AddLSMEvent(object lsmData)
        {
            // Adding LSM entries returns silently, with no message, when the focused row is not a
            // ration.
            RationEntity ration = m_c1FlexGrid.FocusedNode.UserData as RationEntity;
            if (ration == null)
            {
                return;
            }
            BillEntity bill = ration.GetBelongBillQuantity();
            if (bill != null
                && SystemPathConfig.IsReBuildBillCode)
            {
                bill.IsStandard = false;
            }
            // lsmData is either a List<ResLSMEntity> from a multi-selection or a single
            // ResLSMEntity. Each library entry is converted with DataConvert.ChangeLSMLib and
            // linked to the ration through RationParent before it is added.
            if (lsmData is List<ResLSMEntity>)
            {
                var commands = new List<ICommand>();
                // The list is walked from its last element to its first, and every ADD command
                // uses the current LSM as its anchor. For selected entries A, B and C, the
                // commands are built for C, then B, then A, and all are queued as one batch.
                for (int index = (lsmData as List<ResLSMEntity>).Count - 1; index >= 0; index--)
                {
                    LSMEntity lsm = DataConvert.ChangeLSMLib((lsmData as List<ResLSMEntity>)[index]);  //转化为LSM
                    lsm.RationParent = ration;
                    // curLSM is read from m_ucQuantityInfo on each pass and passed as the
                    // reference position for the add. It can be null when no LSM row is selected.
                    LSMEntity curLSM = this.m_ucQuantityInfo.GetCurrentLSM();
                    var listCollection = ration.LsmList; //添加
                    var modifyCommand = new ListOperationCommand<LSMEntity>(
                        ListOperationCommand<LSMEntity>.OprrateType.ADD, listCollection,
                        curLSM, lsm, ration);
                    commands.Add(modifyCommand);
                }
                BatchOperationCommand batchCommand = new BatchOperationCommand(commands, true);
                batchCommand.RefreshData = ration;
                this.m_commandManager.AddCommand(batchCommand);
            }
            else
            {
                // A single entry goes through the same conversion but is queued as one
                // ListOperationCommand without a batch. If lsmData is neither type, the as-cast
                // gives null and that null is passed to the conversion.
                LSMEntity lsm = DataConvert.ChangeLSMLib(lsmData as ResLSMEntity);//转化为LSM
                lsm.RationParent = ration;
                LSMEntity curLSM = this.m_ucQuantityInfo.GetCurrentLSM();
                var listCollection = ration.LsmList; //添加
                var modifyCommand = new ListOperationCommand<LSMEntity>(
                    ListOperationCommand<LSMEntity>.OprrateType.ADD, listCollection,
                    curLSM, lsm, ration);
                modifyCommand.RefreshData = ration;
                this.m_commandManager.AddCommand(modifyCommand);
            }
            m_project.IsEdit = true;
        }
        /// <summary>
        /// LSM资源库选择替换人材机事件
        /// </summary>
        /// <param name="lsmData"></param>
        public void ucResourceSelect_ReplaceLSMEvent(object lsmData)
        {
            // Unlike add and remove, replace shows a message when the focused row is not a ration.
            RationEntity ration = m_c1FlexGrid.FocusedNode.UserData as RationEntity;
            if (ration == null)
            {
                PopMessage.PopupMessage("替换人材机失败：焦点行不存在");
                return;
            }
            BillEntity bill = ration.GetBelongBillQuantity();
            if (bill != null
                && SystemPathConfig.IsReBuildBillCode)
            {
                bill.IsStandard = false;
            }
            // Only a single ResLSMEntity is expected here. The REPLACE command exchanges the
            // current LSM in ration.LsmList for the converted library entry.
            LSMEntity lsm = DataConvert.ChangeLSMLib(lsmData as ResLSMEntity);//转化为LSM
            lsm.RationParent = ration;
            LSMEntity curLSM = this.m_ucQuantityInfo.GetCurrentLSM();
            var listCollection = ration.LsmList;
            var modifyCommand = new ListOperationCommand<LSMEntity>(
                ListOperationCommand<LSMEntity>.OprrateType.REPLACE, listCollection,
                curLSM, lsm, ration);
            modifyCommand.RefreshData = ration;
            this.m_commandManager.AddCommand(modifyCommand);
            m_project.IsEdit = true;
        }
        /// <summary>
        /// LSM资源库选择删除人材机事件
        /// </summary>
        public void ucResourceSelect_RemoveLSMEvent()
        {
            // Removal returns silently when the focused row is not a ration.
            RationEntity ration = m_c1FlexGrid.FocusedNode.UserData as RationEntity;
            if (ration == null)
            {
                return;
            }
            BillEntity bill = ration.GetBelongBillQuantity();
            if (bill != null
                && SystemPathConfig.IsReBuildBillCode)
            {
                bill.IsStandard = false;
            }
            // With no LSM row selected, nothing is queued and IsEdit is left alone. The owning
            // bill may already have been marked non-standard above.
            LSMEntity curLSM = this.m_ucQuantityInfo.GetCurrentLSM();
            if (curLSM == null)
                return;
            var listCollection = ration.LsmList;
            // A DELETE needs no new item, so null is passed where ADD and REPLACE pass the
            // converted entry.
            var modifyCommand = new ListOperationCommand<LSMEntity>(
                ListOperationCommand<LSMEntity>.OprrateType.DELETE, listCollection,
                curLSM, null, ration);
            modifyCommand.RefreshData = ration;
            this.m_commandManager.AddCommand(modifyCommand);
            m_project.IsEdit = true;
        }
        #endregion
        #region 清单操作
        /// <summary>
        /// 清单下工程内容的增删改操作
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="curWorkContent"></param>
        /// <param name="newWorkContent"></param>
        public void BillWorkContentOperation(
            UserControlBillWorkContent.BillOperation operation,
            BillWorkContentEntity curWorkContent, BillWorkContentEntity newWorkContent)
        {
            // The focused row must be a bill. Otherwise the method returns before IsEdit is set.
            BillEntity billEntity = m_c1FlexGrid.FocusedNode.UserData as BillEntity;
            if (billEntity == null)
                return;
            ListOperationCommand<BillWorkContentEntity> modifyCommand = null;
            // Each BillOperation value maps to the ListOperationCommand type of the same name.
            // Only ADD uses newWorkContent; the others act on curWorkContent within the bill's
            // WorkContentList. Any other operation leaves modifyCommand null, so nothing is
            // queued, yet IsEdit is still set.
            switch (operation)
            {
                case UserControlBillWorkContent.BillOperation.ADD:
                    modifyCommand = new ListOperationCommand<BillWorkContentEntity>(
                                ListOperationCommand<BillWorkContentEntity>.OprrateType.ADD,
                                billEntity.WorkContentList, curWorkContent, newWorkContent, billEntity);
                    break;
                case UserControlBillWorkContent.BillOperation.DELETE:
                    modifyCommand = new ListOperationCommand<BillWorkContentEntity>(
                                ListOperationCommand<BillWorkContentEntity>.OprrateType.DELETE,
                                billEntity.WorkContentList, curWorkContent, null, billEntity);
                    break;
                case UserControlBillWorkContent.BillOperation.MOVEUP:
                    modifyCommand = new ListOperationCommand<BillWorkContentEntity>(
                                ListOperationCommand<BillWorkContentEntity>.OprrateType.MOVEUP,
                                billEntity.WorkContentList, curWorkContent, null, billEntity);
                    break;
                case UserControlBillWorkContent.BillOperation.MOVEDOWN:
                    modifyCommand = new ListOperationCommand<BillWorkContentEntity>(
                                ListOperationCommand<BillWorkContentEntity>.OprrateType.MOVEDOWN,
                                billEntity.WorkContentList, curWorkContent, null, billEntity);
                    break;
                default:
                    break;
            }
            if (modifyCommand != null)
            {
                modifyCommand.RefreshData = billEntity;
                m_commandManager.AddCommand(modifyCommand);
            }
            m_project.IsEdit = true;
        }

        /// <summary>
        /// 多选删除清单下的工程内容
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="curWorkContents"></param>
        public void BillWorkContentBatchDelte(UserControlBillWorkContent.BillOperation operation,
            List<BillWorkContentEntity> curWorkContents)
        {
            // Multi-select delete of work contents also requires a focused bill.
            BillEntity billEntity = m_c1FlexGrid.FocusedNode.UserData as BillEntity;
            if (billEntity == null)
                return;
            List<ICommand> commands = new List<ICommand>();
            ListOperationCommand<BillWorkContentEntity> modifyCommand = null;
            // Each item in curWorkContents gets its own DELETE command against the same
            // WorkContentList. An empty list queues nothing but the project is still marked
            // edited.
            for (int i = 0; i < curWorkContents.Count; i++)
            {
                modifyCommand = new ListOperationCommand<BillWorkContentEntity>(
                            ListOperationCommand<BillWorkContentEntity>.OprrateType.DELETE,
                            billEntity.WorkContentList, curWorkContents[i], null, billEntity);

                if (modifyCommand != null)
                {
                    commands.Add(modifyCommand);
                }
            }

            if (commands.Count > 0)
            {
                // RefreshData is attached to the last DELETE command built, and all the commands
                // are queued as one batch.
                modifyCommand.RefreshData = billEntity;
                BatchOperationCommand batchOperationCommand = new BatchOperationCommand(commands, true);
                m_commandManager.AddCommand(batchOperationCommand);
            }
            m_project.IsEdit = true;
        }

        public void BillWorkContentBatchDelte(UserControlBillWorkContent.BillOperation operation,
      CatalogEntity catalog)
        {
            // This overload takes every bill under the catalog whose IsAuto is false, rather than
            // the focused row. An empty result returns before IsEdit is set.
            List<QuantityBaseEntity> bills = catalog.GetEnumerator().FindAll(p =>
                p.TypeID == DefineEnum.QuantityType.BILL && !p.IsAuto);
            if (bills == null || bills.Count == 0)
                return;
            List<ICommand> commands = new List<ICommand>();
            ListOperationCommand<BillWorkContentEntity> modifyCommand = null;
            for (int j = 0; j < bills.Count; j++)
            {
                // bills holds only BILL-type entries, so each is cast to BillEntity.
                BillEntity billEntity = bills[j] as BillEntity;
                // Every work content of every such bill gets a DELETE command. The commands are
                // only built here, not run, so each list is read at its full length. Two bills
                // with 3 and 2 work contents give a batch of 5 commands.
                for (int i = 0; i < billEntity.WorkContentList.Count; i++)
                {
                    modifyCommand = new ListOperationCommand<BillWorkContentEntity>(
                               ListOperationCommand<BillWorkContentEntity>.OprrateType.DELETE,
                               billEntity.WorkContentList, billEntity.WorkContentList[i],
                               null, billEntity);
                    if (modifyCommand != null)
                    {
                        commands.Add(modifyCommand);
                    }
                }
            }
            
            if (commands.Count > 0)
            {
                // The last DELETE command built gets the first collected bill as its RefreshData.
                modifyCommand.RefreshData = bills[0];
                BatchOperationCommand batchOperationCommand = new BatchOperationCommand(commands, true);
                m_commandManager.AddCommand(batchOperationCommand);
            }
            m_project.IsEdit = true;
        }
        /// <summary>
        /// 特征项操作
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="curCharacterItem"></param>
        /// <param name="newCharacterItem"></param>
        public void BillCharacterItemOperation(
            UserControlBillWorkContent.BillOperation operation,
            BillCharacterItemEntity   curCharacterItem,BillCharacterItemEntity newCharacterItem)
        {
            // The focused entity is read as a BillEntity when TypeID is BILL, and as a
            // SingleFeeEntity otherwise. Both types expose a CharacterItemList of
            // BillCharacterItemEntity, which the command below edits.
            QuantityBaseEntity quantityEntity = m_c1FlexGrid.FocusedNode.UserData as QuantityBaseEntity;
            List<BillCharacterItemEntity> characterItem = null;
            if (quantityEntity.TypeID == DefineEnum.QuantityType.BILL)
            {
                characterItem = (quantityEntity as BillEntity).CharacterItemList;
            }
            else
            {
                characterItem = (quantityEntity as SingleFeeEntity).CharacterItemList;
            }
           
            ListOperationCommand<BillCharacterItemEntity> modifyCommand = null;
            // As with work contents, only ADD uses newCharacterItem. DELETE, MOVEUP and MOVEDOWN
            // act on curCharacterItem alone, and any other operation queues nothing.
            switch (operation)
            {
                case UserControlBillWorkContent.BillOperation.ADD:
                    modifyCommand = new ListOperationCommand<BillCharacterItemEntity>(
                                ListOperationCommand<BillCharacterItemEntity>.OprrateType.ADD,
                                characterItem, curCharacterItem, newCharacterItem, quantityEntity);
                    break;
                case UserControlBillWorkContent.BillOperation.DELETE:
                    modifyCommand = new ListOperationCommand<BillCharacterItemEntity>(
                                ListOperationCommand<BillCharacterItemEntity>.OprrateType.DELETE,
                                characterItem, curCharacterItem,null, quantityEntity);
                    break;
                case UserControlBillWorkContent.BillOperation.MOVEUP:
                    modifyCommand = new ListOperationCommand<BillCharacterItemEntity>(
                                ListOperationCommand<BillCharacterItemEntity>.OprrateType.MOVEUP,
                                characterItem, curCharacterItem, null, quantityEntity);
                    break;
                case UserControlBillWorkContent.BillOperation.MOVEDOWN:
                    modifyCommand = new ListOperationCommand<BillCharacterItemEntity>(
                                ListOperationCommand<BillCharacterItemEntity>.OprrateType.MOVEDOWN,
                                characterItem, curCharacterItem, null, quantityEntity);
                    break;
                default:
                    break;
            }
            if (modifyCommand != null)
            {
                // The focused bill or single fee is the refresh target of the single queued
                // command.
                modifyCommand.RefreshData = quantityEntity;
                m_commandManager.AddCommand(modifyCommand);
            }
             m_project.IsEdit = true;
        }

        /// <summary>
        /// 多选删除特征项
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="curCharacterItems"></param>
        public void BillCharacterItemBatchDelte(UserControlBillWorkContent.BillOperation operation,
            List<BillCharacterItemEntity> curCharacterItems)
        {
            // The bill or single fee is chosen the same way as in BillCharacterItemOperation, from
            // the focused row's TypeID.
            QuantityBaseEntity quantityEntity = m_c1FlexGrid.FocusedNode.UserData as QuantityBaseEntity;
            List<BillCharacterItemEntity> characterItem = null;
            if (quantityEntity.TypeID == DefineEnum.QuantityType.BILL)
            {
                characterItem = (quantityEntity as BillEntity).CharacterItemList;
            }
            else
            {
                characterItem = (quantityEntity as SingleFeeEntity).CharacterItemList;
            }
            List<ICommand> commands = new List<ICommand>();
            ListOperationCommand<BillCharacterItemEntity> modifyCommand = null;
            // Each selected character item gets its own DELETE command against the same list, and
            // all are queued as one batch. An empty selection queues nothing but still sets
            // IsEdit.
            for (int i = 0; i < curCharacterItems.Count; i++)
            {
                modifyCommand = new ListOperationCommand<BillCharacterItemEntity>(
                               ListOperationCommand<BillCharacterItemEntity>.OprrateType.DELETE,
                               characterItem, curCharacterItems[i], null, quantityEntity);
                if (modifyCommand != null)
                {
                    commands.Add(modifyCommand);
                }
            }
            if (commands.Count > 0)
            {
                // RefreshData is attached to the last DELETE command built, not to the batch.
                modifyCommand.RefreshData = quantityEntity;
                BatchOperationCommand batchOperationCommand = new BatchOperationCommand(commands, true);
                m_commandManager.AddCommand(batchOperationCommand);
            }
            m_project.IsEdit = true;
        }

        public void BillCharacterItemBatchDelte(UserControlBillWorkContent.BillOperation operation,
    CatalogEntity catalog)
        {
            // Both bills and single fees that are not auto are collected, since each type carries
            // a character item list.
            List<QuantityBaseEntity> bills = catalog.GetEnumerator().FindAll(p =>
                (p.TypeID == DefineEnum.QuantityType.BILL || p.TypeID == DefineEnum.QuantityType.SINGLEFEE) && !p.IsAuto);
            if (bills == null || bills.Count == 0)
                return;
            List<ICommand> commands = new List<ICommand>();
            ListOperationCommand<BillCharacterItemEntity> modifyCommand = null;
            for (int j = 0; j < bills.Count; j++)
            {
                List<BillCharacterItemEntity> characterItem = null;
                QuantityBaseEntity quantityEntity = bills[j];
                // Each collected entity picks its list by TypeID, the same way the focused-row
                // methods do.
                if (quantityEntity.TypeID == DefineEnum.QuantityType.BILL)
                {
                    characterItem = (quantityEntity as BillEntity).CharacterItemList;
                }
                else
                {
                    characterItem = (quantityEntity as SingleFeeEntity).CharacterItemList;
                }
                // Every character item of every collected entity gets a DELETE command. For
                // example, a bill with 2 items and a single fee with 1 item give a batch of 3
                // commands.
                for (int i = 0; i < characterItem.Count; i++)
                {
                    modifyCommand = new ListOperationCommand<BillCharacterItemEntity>(
                               ListOperationCommand<BillCharacterItemEntity>.OprrateType.DELETE,
                               characterItem, characterItem[i],
                               null, quantityEntity);
                    if (modifyCommand != null)
                    {
                        commands.Add(modifyCommand);
                    }
                }
            }
            if (commands.Count > 0)
            {
                // The last DELETE command built gets the first collected entity as its
                // RefreshData.
                modifyCommand.RefreshData = bills[0];
                BatchOperationCommand batchOperationCommand = new BatchOperationCommand(commands, true);
                m_commandManager.AddCommand(batchOperationCommand);
            }
            m_project.IsEdit = true;
        }

        #endregion

    }
}
