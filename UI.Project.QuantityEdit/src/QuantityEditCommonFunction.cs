/*
 * Connects a tree-shaped quantity grid to the project's undoable command system. It defines the
 * grid's right-hand columns. It turns row moves, deletes, cuts, copies, earthwork dialog edits and
 * committed cell edits into commands handed to the shared CommandManager, and marks the project as
 * edited. Every handler reads its target entity from the grid's focused node or visible selection,
 * so the grid needs a focused row before any of them runs. Cell edits arrive either straight from
 * the grid or through the FuzzyInput helper, whose QuantityAfterEdit event the constructor wires
 * to C1FlexGrid_AfterEdit. Cut and copy empty a numbered DataStorage slot and then fill it with
 * cloned entities.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Model.ProjectModel;
using Base.CustomControls;
using Business.Command;
using Base.BaseInterface;
using Base.BaseData;
using Business.CalculateQuantity;
using Model.CommonModel;
using C1.Win.C1FlexGrid;
using Tool.MetalConvertTool;
using Tool.GraphicsCalculateTool;
using Tool.EarthSetTool;
using UI.ResourceManager;
using Base.BaseSetting;
using System.Threading;

namespace UI.Project.QuantityEdit
{
    public partial class QuantityEditCommonFunction
    {
        /// <summary>
        /// Grid whose FocusedNode and VisableSelected rows supply the entity each operation acts
        /// on. Every handler casts a row's UserData to QuantityBaseEntity.
        /// </summary>
        private C1FlexGridExtend<QuantityBaseEntity> m_c1FlexGrid;
        /// <summary>
        /// Four-decimal format that always pads, so 1.5 would render as "1.5000".
        /// </summary>
        private string amountFillZeroFormat;
        /// <summary>
        /// Four-decimal format that drops trailing zeros, so 1.5 would render as "1.5" and 2 as
        /// "2".
        /// </summary>
        private string amountNonFillZeroFormat;
        private ProjectEntity m_project;
        /// <summary>
        /// Receives every command built here through AddCommand. Dispose clears this reference, so
        /// no handler can run after disposal.
        /// </summary>
        private CommandManager m_commandManager = null;
        private UserControlResourceManager m_ucResourceSelect;
        private UserControlQuantityInfo m_ucQuantityInfo = null;
        /// <summary>
        /// Created eagerly so the constructor can subscribe to its QuantityAfterEdit event. Dispose
        /// detaches that handler before disposing it.
        /// </summary>
        private FuzzyInput m_fuzzyInput = new FuzzyInput();
        private string m_fuzzyInputValue = "";
        private bool m_fuzzyInputLock = false;
        private object m_beforeDoubleClickOldValue;
        private string m_tempValue = "";
        private Control m_parentUI = null;

        private Mutex m_mutex = new Mutex();

        /// <summary>
        /// The grid, project and command manager are only referenced and are not disposed here. The
        /// two user controls, by contrast, are disposed in Dispose, so this object takes ownership
        /// of them.
        /// </summary>
        public QuantityEditCommonFunction(C1FlexGridExtend<QuantityBaseEntity> c1FlexGrid, ProjectEntity project, CommandManager commandManage, UserControlResourceManager ucResourceManager, UserControlQuantityInfo ucQuantityInfo)
        {
            this.m_c1FlexGrid = c1FlexGrid;
            this.amountFillZeroFormat = "0." + new string('0', 4);
            this.amountNonFillZeroFormat = "0." + new string('#', 4);
            this.m_project = project;
            this.m_commandManager = commandManage;
            this.m_ucResourceSelect = ucResourceManager;
            this.m_ucQuantityInfo = ucQuantityInfo;
            // Routes edits committed through the fuzzy input into the same after-edit path as
            // direct grid edits, keeping one place where commands for cell changes are built.
            m_fuzzyInput.QuantityAfterEdit += new FuzzyInput.AfterEdit(C1FlexGrid_AfterEdit);
            m_fuzzyInputValue = ((char)1).ToString();
        }

        /// <summary>
        /// Releases the two user controls and the fuzzy input, nulling each one so a second call
        /// skips them. The grid and project are left to their owner.
        /// </summary>
        public void Dispose()
        {

            if (m_ucResourceSelect != null)
            {
                m_ucResourceSelect.Dispose();
                m_ucResourceSelect = null;
            }

            if (m_ucQuantityInfo != null)
            {
                m_ucQuantityInfo.Dispose();
                m_ucQuantityInfo = null;
            }

            if (m_fuzzyInput != null)
            {
                // A new delegate over the same target and method compares equal to the one added
                // in the constructor, so this removal detaches the original subscription.
                m_fuzzyInput.QuantityAfterEdit -= new FuzzyInput.AfterEdit(C1FlexGrid_AfterEdit);

                m_fuzzyInput.Dispose();
                m_fuzzyInput = null;
            }

            this.m_parentUI = null;
            this.m_commandManager = null;
            this.m_fuzzyInput = null;
        }

        /// <summary>
        /// Builds the column definitions for the grid in display order. Visibility of the
        /// settlement and price groups depends on the project's BaseInfo when this is called. The
        /// Name strings are the field names C1FlexGrid_AfterEdit compares against, such as Formula,
        /// Code, Unit, EquMarketPrice, MatMarketPrice and RationFee, so a rename must be made in
        /// both places.
        /// </summary>
        public List<DefineColumn> InitialRightColumn()
        {
            List<DefineColumn> lstDefineColumn = new List<DefineColumn>();

            DefineColumn item = null;

            item = new DefineColumn();
            item.Caption = "供给方";
            item.Name = "Provider";
            item.DataType = typeof(string);
            // Key and value are the same string for each entry, so the cell stores the same text
            // it shows.
            System.Collections.Specialized.ListDictionary provider = new System.Collections.Specialized.ListDictionary();
            provider.Add("甲供", "甲供");
            provider.Add("乙供", "乙供");

            item.DataMapValue = provider;
            item.Visable = true;
            item.Editable = true;
            item.Width = 60;
            lstDefineColumn.Add(item);


            item = new DefineColumn();
            item.Caption = "调增";
            item.Name = "IsAdd";
            item.DataType = typeof(bool);
            item.Visable = true;
            item.Editable = true;
            item.Width = 40;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "项目编码";
            item.Name = "Code";
            item.DataType = typeof(string);
            item.Visable = true;
            item.Editable = true;
            item.Width = 100;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "标记";
            item.Name = "RationTag";
            item.DataType = typeof(string);
            item.Visable = true;
            item.Editable = false;
            item.Width = 40;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "项目名称";
            item.Name = "Name";
            item.DataType = typeof(string);
            item.Visable = true;
            item.Editable = true;
            item.Width = 200;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "规格及型号";
            item.Name = "Specification";
            item.DataType = typeof(string);
            item.Visable = true;
            item.Editable = false;
            item.Width = 100;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "单位";
            item.Name = "Unit";
            item.DataType = typeof(string);
            // Unit uses ComboListValue rather than DataMapValue, so it takes its choices from the
            // global unit list instead of a key-to-display map.
            item.ComboListValue = GlobalVariables.Instance().GetUnitType();
            item.Visable = true;
            item.Editable = true;
            item.Width = 50;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "工程量公式";
            item.Name = "Formula";
            item.DataType = typeof(string);
            item.Visable = true;
            item.Editable = true;
            item.Width = 100;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "数量";
            item.Name = "Amount";
            item.DataType = typeof(decimal?);
            item.Visable = true;
            item.Editable = false;
            item.Width = 60;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "已列量";
            item.Name = "ListedAmount";
            item.DataType = typeof(decimal?);
            // ListedAmount, DifferenceAmount and BillFloatRate share this condition, so the three
            // appear or hide together for lock-settlement projects.
            item.Visable = m_project.BaseInfo.IsLockSettlementProject();
            item.Editable = false;
            item.Width = 60;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "量差";
            item.Name = "DifferenceAmount";
            item.DataType = typeof(decimal?);
            item.Visable = m_project.BaseInfo.IsLockSettlementProject();
            item.Editable = false;
            item.Width = 60;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "浮动系数";
            item.Name = "BillFloatRate";
            item.DataType = typeof(decimal?);
            item.Visable = m_project.BaseInfo.IsLockSettlementProject();
            item.Editable = false;
            item.Width = 60;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "合价";
            item.Name = "TotalMarketPrice";
            item.DataType = typeof(decimal?);
            item.Visable = true;
            item.Editable = false;
            item.Width = 100;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "综合单价";
            item.Name = "UnitPrice";
            item.ParentName = "概预算";
            item.DataType = typeof(decimal?);
            // This group and the UnitComprehensivePrice group below depend on IsSettlement in
            // opposite ways, so at most one price group is visible. A non-settlement project whose
            // mode is not BILL shows neither.
            item.Visable = (!m_project.BaseInfo.IsSettlement) && (m_project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL);
            item.Editable = false;
            item.Width = 80;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "合价";
            item.Name = "TotalPrice";
            item.ParentName = "概预算";
            item.DataType = typeof(decimal?);
            item.Visable = (!m_project.BaseInfo.IsSettlement) && (m_project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL);
            item.Editable = false;
            item.Width = 80;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "综合单价";
            item.ParentName = "招投标";
            item.Name = "UnitComprehensivePrice";
            item.DataType = typeof(decimal?);
            // Visible only for settlement projects, which is exactly when the UnitPrice and
            // TotalPrice pair above is hidden.
            item.Visable = m_project.BaseInfo.IsSettlement;
            item.Editable = false;
            item.Width = 80;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "合价";
            item.Name = "ComprehensiveTotalPrice";
            item.ParentName = "招投标";
            item.DataType = typeof(decimal?);
            item.Visable = m_project.BaseInfo.IsSettlement;
            item.Editable = false;
            item.Width = 80;
            lstDefineColumn.Add(item);



            item = new DefineColumn();
            item.Caption = "市场价";
            item.Name = "EquMarketPrice";
            item.ParentName = "设备";
            item.DataType = typeof(decimal?);
            item.Visable = true;
            item.Editable = true;
            item.Width = 80;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "运杂费(%)";
            item.Name = "EquipmentTransportMixRate";
            item.ParentName = "设备";
            item.DataType = typeof(decimal?);
            item.Visable = true;
            item.Editable = true;
            item.Width = 80;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "计算运杂费";
            item.Name = "IsNeedTransportMix";
            item.ParentName = "设备";
            item.DataType = typeof(bool);
            item.Visable = true;
            item.Editable = false;
            item.Width = 80;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "市场价";
            item.Name = "MatMarketPrice";
            item.ParentName = "主要材料";
            item.DataType = typeof(decimal?);
            item.Visable = true;
            item.Editable = true;
            item.Width = 80;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "单重(kg)";
            item.Name = "Weight";
            item.ParentName = "主要材料";
            item.DataType = typeof(decimal?);
            item.Visable = true;
            item.Editable = false;
            item.Width = 80;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "运输类型";
            item.Name = "TransportType";
            item.ParentName = "主要材料";
            item.DataType = typeof(string);
            item.DataMapValue = GlobalVariables.Instance().GetTransportType();
            item.Visable = true;
            item.Editable = true;
            item.Width = 80;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "损耗(%)";
            item.Name = "UllageRate";
            item.ParentName = "主要材料";
            item.DataType = typeof(decimal?);
            item.Visable = true;
            item.Editable = true;
            item.Width = 80;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "包装系数";
            item.Name = "PackRate";
            item.ParentName = "主要材料";
            item.DataType = typeof(decimal?);
            item.Visable = true;
            item.Editable = true;
            item.Width = 80;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "配送费";
            item.Name = "IsTranPort";
            item.ParentName = "主要材料";
            item.DataType = typeof(bool);
            item.Visable = true;
            item.Editable = false;
            item.Width = 80;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "采保费";
            item.Name = "IsCalculateCustodyFee";
            item.ParentName = "主要材料";
            item.DataType = typeof(bool);
            item.Visable = true;
            item.Editable = false;
            item.Width = 80;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "计税";
            item.Name = "IsTax";
            item.ParentName = "主要材料";
            item.DataType = typeof(string);
            item.DataMapValue = GlobalVariables.Instance().GetMaterialTaxType();
            item.Visable = true;
            item.Editable = false;
            item.Width = 80;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "图号";
            item.Name = "PictureID";
            item.ParentName = "主要材料";
            item.DataType = typeof(string);
            item.Visable = true;
            item.Editable = false;
            item.Width = 100;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "基价";
            item.Name = "RationFee";
            item.ParentName = "定额费";
            item.DataType = typeof(decimal?);
            item.Visable = true;
            item.Editable = false;
            item.Width = 80;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "人工";
            item.Name = "LaborFee";
            item.ParentName = "定额费";
            item.DataType = typeof(decimal?);
            item.Visable = true;
            item.Editable = false;
            item.Width = 80;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "材料";
            item.Name = "StuffFee";
            item.ParentName = "定额费";
            item.DataType = typeof(decimal?);
            item.Visable = true;
            item.Editable = false;
            item.Width = 80;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "机械";
            item.Name = "MachineFee";
            item.ParentName = "定额费";
            item.DataType = typeof(decimal?);
            item.Visable = true;
            item.Editable = false;
            item.Width = 80;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "招标级别";
            item.Name = "Tenderlevel";
            item.DataType = typeof(string);
            // Tenderlevel is never visible or editable from this list. Its map still comes from
            // GetTenderDictionary so stored values resolve to display text.
            item.DataMapValue = GetTenderDictionary();
            item.Visable = false;
            item.Editable = false;
            item.Width = 80;
            lstDefineColumn.Add(item);

            item = new DefineColumn();
            item.Caption = "备注";
            item.Name = "Remark";
            item.DataType = typeof(string);
            item.Visable = true;
            item.Editable = true;
            item.Width = 150;
            lstDefineColumn.Add(item);
            return lstDefineColumn;
        }

        /// <summary>
        /// Returns a new ListDictionary on each call, so a caller that alters it does not affect
        /// other columns. ListDictionary keeps insertion order, so the choices list in the order
        /// written.
        /// </summary>
        public static System.Collections.Specialized.ListDictionary GetTenderDictionary()
        {
            System.Collections.Specialized.ListDictionary tenderlevel = new System.Collections.Specialized.ListDictionary() { { "", "" }, { "一级", "一级" }, { "二级", "二级" }, { "三级", "三级" } };
            return tenderlevel;
        }

        /// <summary>
        /// Marks the project edited, reassigns bill codes, then recalculates. Code assignment comes
        /// first so the recalculation sees the current codes.
        /// </summary>
        public void OnExecuteComplete(ICommand command)
        {
            m_project.IsEdit = true;
            QuantityEditCommon.SetBillCode(m_project);
            m_project.CalculateProject();
        }

        /// <summary>
        /// Performs the same steps as OnExecuteComplete, so codes and totals are rebuilt from the
        /// restored state after an undo.
        /// </summary>
        public void OnUndoComplete(ICommand command)
        {
            m_project.IsEdit = true;
            QuantityEditCommon.SetBillCode(m_project);
            m_project.CalculateProject();
        }
        #region 移动操作

        /// <summary>
        /// Wraps the focused row's entity in a MoveUpCommand with a fresh tree operation. The
        /// entity is also the refresh target, so the grid can re-focus the moved row. isSort is
        /// passed through unchanged.
        /// </summary>
        public void MoveUp(bool isSort = false)
        {
            QuantityBaseEntity success = m_c1FlexGrid.FocusedNode.UserData as QuantityBaseEntity;

            QuantityTreeOperation<QuantityBaseEntity> treeOperation = new QuantityTreeOperation<QuantityBaseEntity>();
            MoveUpCommand<QuantityBaseEntity> moveUpCommand = new MoveUpCommand<QuantityBaseEntity>(treeOperation, success, isSort);
            moveUpCommand.RefreshData = success;

            m_commandManager.AddCommand(moveUpCommand);
            m_project.IsEdit = true;
        }


        /// <summary>
        /// Mirror of MoveUp using MoveDownCommand. The same focused entity is both the command
        /// subject and the refresh target.
        /// </summary>
        public void MoveDown(bool isSort = false)
        {
            QuantityBaseEntity success = m_c1FlexGrid.FocusedNode.UserData as QuantityBaseEntity;

            QuantityTreeOperation<QuantityBaseEntity> treeOperation = new QuantityTreeOperation<QuantityBaseEntity>();
            MoveDownCommand<QuantityBaseEntity> moveDownCommand = new MoveDownCommand<QuantityBaseEntity>(treeOperation, success, isSort);
            moveDownCommand.RefreshData = success;

            m_commandManager.AddCommand(moveDownCommand);
            m_project.IsEdit = true;
        }

        #endregion

        #region 右键菜单

        #region 删除
        /// <summary>
        /// Collects every visibly selected entity into a single batch delete command, so one undo
        /// restores the whole selection.
        /// </summary>
        public void DeleteQuantity()
        {
            //先计算所选项的子项
            List<QuantityBaseEntity> lstDeleteFees = new List<QuantityBaseEntity>();
            BatchDeleteCommand<QuantityBaseEntity> deleteCommand;
            foreach (Row row in m_c1FlexGrid.VisableSelected)
            {
                QuantityBaseEntity fee = row.UserData as QuantityBaseEntity;

                // A combination's children are queued ahead of the combination itself. If a child
                // is also selected, it is listed a second time.
                if (fee.TypeID == DefineEnum.QuantityType.COMBINATION)
                {
                    lstDeleteFees.AddRange(fee.Children);
                }
                lstDeleteFees.Add(fee);
            }

            // Only the focused row's owning bill has IsStandard cleared here, whichever other
            // bills the selection touches. CutQuantity, by contrast, clears it for each selected
            // row's bill.
            QuantityBaseEntity parentFee = m_c1FlexGrid.FocusedNode.UserData as QuantityBaseEntity;

            BillEntity billFee = parentFee.GetBelongBillQuantity();

            if (billFee != null && SystemPathConfig.IsReBuildBillCode)
            {
                billFee.IsStandard = false;
            }

            // RefreshData is the same list that is being deleted, so the refresh covers all
            // removed rows.
            deleteCommand = new BatchDeleteCommand<QuantityBaseEntity>(lstDeleteFees, true);
            deleteCommand.RefreshData = lstDeleteFees;

            m_commandManager.AddCommand(deleteCommand);
            m_project.IsEdit = true;
        }
        #endregion


        #region 剪切
        /// <summary>
        /// Empties the storage slot first so it ends up holding only this cut. It then stores
        /// clones keyed by StorageGuid and deletes the original rows with one undoable batch
        /// command.
        /// </summary>
        public void CutQuantity(int storageID)
        {
            DataStorageItem item = DataStorageManage.GetDataStorage(storageID);
            item.Storages.RemoveAll();

            List<QuantityBaseEntity> lstDeleteQuantity = new List<QuantityBaseEntity>();
            foreach (Row row in m_c1FlexGrid.VisableSelected)
            {
                QuantityBaseEntity resource = (row.UserData as QuantityBaseEntity);
                // The clone, not the row's entity, goes into storage. The original entity is what
                // the batch delete removes.
                QuantityBaseEntity clone = resource.Clone() as QuantityBaseEntity;

                item.Storages.AddData(clone.StorageGuid, clone);

                // As in DeleteQuantity, a combination's children are queued before the combination
                // so all its rows are removed together.
                if (resource.TypeID == DefineEnum.QuantityType.COMBINATION)
                {
                    lstDeleteQuantity.AddRange(resource.Children);
                }
                lstDeleteQuantity.Add((row.UserData as QuantityBaseEntity));

                BillEntity billFee = resource.GetBelongBillQuantity();

                // Cleared per selected row, so every bill touched by the cut loses its standard
                // flag when code rebuilding is on.
                if (billFee != null && SystemPathConfig.IsReBuildBillCode)
                {
                    billFee.IsStandard = false;
                }
            }

            BatchDeleteCommand<QuantityBaseEntity> batchDelete = new BatchDeleteCommand<QuantityBaseEntity>(lstDeleteQuantity, true);
            batchDelete.RefreshData = lstDeleteQuantity;

            m_commandManager.AddCommand(batchDelete);
            m_project.IsEdit = true;
        }
        #endregion

        #region 复制

        /// <summary>
        /// Fills the storage slot with clones of the visibly selected rows and changes nothing in
        /// the grid or project. No command is created, so a copy is not an undo step.
        /// </summary>
        public void CopyQuantity(int storageID)
        {

            DataStorageItem item = DataStorageManage.GetDataStorage(storageID);
            item.Storages.RemoveAll();

            foreach (Row row in m_c1FlexGrid.VisableSelected)
            {
                QuantityBaseEntity resource = (row.UserData as QuantityBaseEntity).Clone() as QuantityBaseEntity;
                // The stored copy is detached from its combination parent. CutQuantity does not do
                // this step.
                resource.CombinationParent = null;
                item.Storages.AddData(resource.StorageGuid, resource);
            }
        }

        #endregion

        #region 土石方

        /// <summary>
        /// Opens the earthwork dialog on the focused entity's EarthWorkList. For any type other
        /// than bill, combination, material or equipment it returns before showing anything and
        /// without marking the project edited.
        /// </summary>
        public void EarthWorkQuantity()
        {
            QuantityBaseEntity data = m_c1FlexGrid.FocusedNode.UserData as QuantityBaseEntity;

            FormEarthWorkBill formEarthWork = null;

            DataList<EarthWorkEntity> backUpdata = null;
            if (data.TypeID == DefineEnum.QuantityType.BILL)
            {
                formEarthWork = new FormEarthWorkBill(m_project, (data as BillEntity).EarthWorkList);
                // The backup is a clone taken before the dialog opens. It is the command's old
                // value on OK and the value written back on cancel.
                backUpdata = (data as BillEntity).EarthWorkList.Clone();
            }
            else if (data.TypeID == DefineEnum.QuantityType.COMBINATION)
            {
                formEarthWork = new FormEarthWorkBill(m_project, (data as CombinationEntity).EarthWorkList);
                backUpdata = (data as CombinationEntity).EarthWorkList.Clone();
            }
            else if (data.TypeID == DefineEnum.QuantityType.MATERIAL)
            {
                formEarthWork = new FormEarthWorkBill(m_project, (data as MaterialEntity).EarthWorkList);
                backUpdata = (data as MaterialEntity).EarthWorkList.Clone();
            }
            else if (data.TypeID == DefineEnum.QuantityType.EQUIPMENT)
            {
                formEarthWork = new FormEarthWorkBill(m_project, (data as EquipmentEntity).EarthWorkList);
                backUpdata = (data as EquipmentEntity).EarthWorkList.Clone();
            }

            if (formEarthWork == null) return;
            // On OK, the dialog's list becomes the new EarthWorkList through a ChangeValueCommand,
            // so undo returns to the backup.
            if (formEarthWork.ShowDialog() == DialogResult.OK)
            {
                BillEntity billFee = data.GetBelongBillQuantity();
                if (billFee != null && SystemPathConfig.IsReBuildBillCode)
                {
                    billFee.IsStandard = false;
                }

                List<EarthWorkEntity> lstCreateEarthWork = formEarthWork.EarthWorkList;

                CommonChangeValueOperation operation = new CommonChangeValueOperation();
                ChangeValueCommand changeValueCommand = new ChangeValueCommand(operation, data, "EarthWorkList", backUpdata, lstCreateEarthWork);
                changeValueCommand.RefreshData = data;

                m_commandManager.AddCommand(changeValueCommand);
            }
            else
            {
                // On cancel, the backup is put back on the entity, undoing any changes the dialog
                // made to the list it was given.
                if (data.TypeID == DefineEnum.QuantityType.BILL)
                {
                    (data as BillEntity).EarthWorkList = backUpdata;
                }
                else if (data.TypeID == DefineEnum.QuantityType.COMBINATION)
                {
                    (data as CombinationEntity).EarthWorkList = backUpdata;
                }
                else if (data.TypeID == DefineEnum.QuantityType.MATERIAL)
                {
                    (data as MaterialEntity).EarthWorkList = backUpdata;
                }
                else if (data.TypeID == DefineEnum.QuantityType.EQUIPMENT)
                {
                    (data as EquipmentEntity).EarthWorkList = backUpdata;
                }
            }
            // Reached on both OK and cancel, so cancelling the dialog still marks the project
            // edited.
            m_project.IsEdit = true;
        }

        #endregion

        #endregion

        /// <summary>
        /// Turns one committed cell change into a command chosen by column name and entity type.
        /// The entity comes from the focused node, not from e.Row, so the focused row must be the
        /// edited row. oldValue is the cell value before the edit. isShowBaseRoot is passed to
        /// Populate whenever the grid is rebuilt here.
        /// </summary>
        public void C1FlexGrid_AfterEdit(RowColEventArgs e, object oldValue, bool isShowBaseRoot = false)
        {
        
            #region 单元格编辑完成时，将智能模糊框隐藏
            // The fuzzy list state is read before it is hidden, so the check below sees it.
            bool isFuzzyListShown = m_fuzzyInput != null && m_fuzzyInput.FlexGrid.Visible && m_fuzzyInput.FlexGrid.Height != 0;
            // The fuzzy list is hidden on every call, including the early return below, so it
            // never stays open after an edit ends.
            if (m_fuzzyInput != null)
            {
                m_fuzzyInput.HideMe();
            }
            #endregion

            #region 单元格编辑完成相关处理

            if (isFuzzyListShown)
            {
                #region 处理从模糊到单元格编辑之后，C1FlexGrid_AfterEdit事件会再次被触发的问题
                // While the fuzzy list was open, this pass is skipped. The commit is instead
                // handled when the fuzzy input raises QuantityAfterEdit into this method, by which
                // time the list is hidden.
                return;
                #endregion
            }

            if (e == null)
            {
                // A null e, as the fuzzy input path may pass, means the grid's current row and
                // column are used.
                e = new RowColEventArgs(m_c1FlexGrid.Row, m_c1FlexGrid.Col);
            }
            string fieldName = m_c1FlexGrid.Cols[e.Col].Name;
            QuantityBaseEntity entity = m_c1FlexGrid.FocusedNode.UserData as QuantityBaseEntity;
            object newValue = m_c1FlexGrid.GetData(e.Row, e.Col);

            #region 如果编辑时新旧值不一样，且为计算式，检查计算式是否正确；错误则弹窗警告并设回原值。
            // Commands are only created when the value actually changed. An unchanged Formula
            // still falls through to the recalculation branch at the end.
            if (!object.Equals(oldValue, newValue))
            {
                BillEntity billFee = entity.GetBelongBillQuantity();
                bool isOriginalStandard = false;//修改流程需要判断之前是否组价
                if (billFee != null)
                {
                    // Saved before clearing so an invalid formula can restore the bill's earlier
                    // standard state.
                    isOriginalStandard = billFee.IsStandard;
                }
                if (billFee != null && SystemPathConfig.IsReBuildBillCode)
                {
                    billFee.IsStandard = false;
                }

                if (fieldName == "Formula")
                {
                    // The command's old value is the entity's current Formula rather than
                    // oldValue.
                    string backUpdata = entity.Formula;
                    // Trimmed before validation and storage, so " 2*3 " is checked and saved as
                    // "2*3".
                    newValue = newValue.ToString().Trim();

                    #region 获取页面内用户设置输入框的算式，并检查其格式

                    bool flag = QuantityEditCommon.CheckFormula(newValue.ToString());

                    //如果算式格式不正确
                    if (!flag)
                    {
                        PopMessage.PopupMessage("计算式错误！");
                        // On an invalid formula, the entity's Formula is reset from oldValue, its
                        // quantity and amount are recomputed and the grid is repopulated. The
                        // method then returns without a command and without setting IsEdit.
                        entity.Formula = oldValue.ToString();

                        if (billFee != null && SystemPathConfig.IsReBuildBillCode)
                        {
                            billFee.IsStandard = isOriginalStandard;
                        }

                        QuantityEditCommon.CalcQuantityFormula(entity);
                        entity.CalcAmount();
                        m_c1FlexGrid.Populate(false, isShowBaseRoot);
                        return;
                    }

                    ChangeFormulaOperation operation = new ChangeFormulaOperation();
                    ChangeValueCommand changeValueCommand = new ChangeValueCommand(operation, entity, "Formula", backUpdata, newValue);
                    changeValueCommand.RefreshData = entity;
                    m_commandManager.AddCommand(changeValueCommand);


                    #endregion
                }
                else if (fieldName == "Code" && (entity.TypeID == DefineEnum.QuantityType.RATION ||
                    entity.TypeID == DefineEnum.QuantityType.MATERIAL || entity.TypeID == DefineEnum.QuantityType.EQUIPMENT ||
                    entity.TypeID == DefineEnum.QuantityType.SINGLEFEE || entity.TypeID == DefineEnum.QuantityType.COMBINATION))
                {
                    #region 检查是否为替换
                    // For ration, material, equipment, single-fee and combination rows,
                    // ReplaceQuantityByCode is tried first. Only when it returns false is the
                    // typed code recorded as a plain Code change. Code edits on other types, such
                    // as bills, take the generic branch.
                    bool flag = ReplaceQuantityByCode(entity, newValue.ToString());
                    if (!flag)
                    {
                        ChangeFormulaOperation operation = new ChangeFormulaOperation();
                        ChangeValueCommand changeValueCommand = new ChangeValueCommand(operation, entity, fieldName, oldValue, newValue);
                        changeValueCommand.RefreshData = entity;
                        m_commandManager.AddCommand(changeValueCommand);
                    }

                    #endregion
                }
                else if (fieldName == "Unit")
                {
                    ChangeFormulaOperation operation = new ChangeFormulaOperation();

                    ChangeValueCommand changeValueCommand = new ChangeValueCommand(operation, entity, "Unit", oldValue, newValue);
                    changeValueCommand.RefreshData = entity;
                    m_commandManager.AddCommand(changeValueCommand);
                }
                else if(fieldName == "EquMarketPrice" || fieldName == "MatMarketPrice")
                {
                    #region 设备或材料编辑市场价
                    ChangeEntityByPriceCommand priceChangeCommand = null;
                    // ChangeEntityByPriceCommand takes the new value before the old one, the
                    // reverse of ChangeValueCommand's argument order.
                    priceChangeCommand = new ChangeEntityByPriceCommand(entity, fieldName, newValue, oldValue);
                    priceChangeCommand.RefreshData = entity;
                    m_commandManager.AddCommand(priceChangeCommand);
                    #endregion
                }
                else if(entity.TypeID == DefineEnum.QuantityType.SINGLEFEE && fieldName == "RationFee")
                {
                    ChangeFormulaOperation operation = new ChangeFormulaOperation();

                    // For single-fee rows, an edit in the RationFee column is applied to the
                    // SingleFee field rather than RationFee.
                    ChangeValueCommand changeValueCommand = new ChangeValueCommand(operation, entity, "SingleFee", oldValue, newValue);
                    changeValueCommand.RefreshData = entity;
                    m_commandManager.AddCommand(changeValueCommand);
                }
                else
                {
                    ChangeFormulaOperation operation = new ChangeFormulaOperation();
                    // Passes the column name as the field to change, so any other edited column
                    // must share its name with a field on the entity.
                    ChangeValueCommand changeValueCommand = new ChangeValueCommand(operation, entity, fieldName, oldValue, newValue);
                    changeValueCommand.RefreshData = entity;
                    m_commandManager.AddCommand(changeValueCommand);
                }

                // Set for every branch that created a command; only the invalid-formula path above
                // skips it.
                m_project.IsEdit = true;
            }
            else if (fieldName == "Formula")
            {
                // Re-committing an unchanged formula still re-evaluates it and refreshes the grid,
                // with no command added to undo history.
                QuantityEditCommon.CalcQuantityFormula(entity);
                entity.CalcAmount();
                m_c1FlexGrid.Populate(false, isShowBaseRoot);
            }
            #endregion
            #endregion
        }
    }
}
