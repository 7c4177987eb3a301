/*
 * Hosts an editable quantity-list grid inside panelMiddle and connects it to a shared
 * resource-library panel and a set of side panels that show or edit details of the selected entry.
 * The constructor builds the objects in a fixed order: first the command observer and the command
 * manager that reports to it, then the UI event command, the grid and its event handlers, the
 * resource-panel subscriptions and the side panels. Last comes QuantityEditCommonFunction, which
 * receives the grid, project, command manager, resource panel and info panel and does the editing
 * work that the batch handlers here pass on to it. InitialRightColumn builds the grid's column
 * definitions, and some columns are shown or hidden by the project's settlement flags. When the
 * handle is destroyed for good, the control drops its event subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using UI.Project.QuantityEdit;
using Base.CustomControls;
using Model.ProjectModel;
using Model.ResourceModel;
using C1.Win.C1FlexGrid;
using Business.Command;
using Model.CommonModel;
using UI.ResourceManager;
using Base.BaseData;
using Base.BaseInterface;
using Base.BaseSetting;
using Business.CalculateFeeTable;

namespace UI.Project.QuantityEdit {
	/// <summary>
	/// 工程量清单编辑
	/// </summary>
	public partial class UserControlProjectCombinationEdit : BaseUserControl, IKeyDownResourcePanel {
		#region 字段

		#region 控件
		/// <summary>
		/// 工程量信息
		/// </summary>
		private UserControlQuantityInfo m_ucQuantityInfo;

		/// <summary>
		/// 计算规则
		/// </summary>
		private UserControlBillCalcRule m_ucBillCalcRule;

		/// <summary>
		/// 清单特征
		/// </summary>
		private UserControlBillCharacterItem m_ucBillCharacterItem;

		/// <summary>
		/// 清单工作内容
		/// </summary>
		private UserControlBillWorkContent m_ucBillWorkContent;

		/// <summary>
		/// 费用详情
		/// </summary>
		private UserControlQuantityDetail m_ucQuantityDetail;

		/// <summary>
		/// 资源库管理控件
		/// </summary>
		private UserControlResourceManager m_ucResourceSelect;

		/// <summary>
		/// 费用汇总
		/// </summary>
		private UserControlBillCollectFeeTable m_ucBillCollectFee=null;

        /// <summary>
        /// 招标费用汇总
        /// </summary>
        private UserControlBillCollectFeeTable m_ucBillTenderCollectFee=null;

		#endregion

		/// <summary>
		/// 当前工程
		/// </summary>
		private ProjectEntity m_project;

		/// <summary>
		/// 记录旧值，判断是否更改了值，如果更改了些表中字段，需要计算价格，数量等
		/// </summary>
		private object m_oldValue;

        /// <summary>
        /// 工程量表格
        /// </summary>
        private CombinationFlexGrid<QuantityBaseEntity> m_c1FlexGridCombination;

        /// <summary>
        /// 当前UI的命令对象
        /// </summary>
        private UIEventCommand m_currentUICommand;

        /// <summary>
        /// 当前UI的命令对象
        /// </summary>
        public UIEventCommand CurrentUICommand
        {
            // Read-only access to the command object. The constructor creates it and attaches
            // handlers for activation, leaving the control and settlement refresh, so it is never
            // null once construction has finished.
            get { return m_currentUICommand; }
        }

        /// <summary>
        /// 命令观察者
        /// </summary>
        private InvaidCommandObserver m_CommandObserver;

        #endregion

        /// <summary>
		/// 获得资源数据
		/// </summary>
		public delegate void FindQuantityRecordEventHandler(QuantityBaseEntity qty, string formCaption, LSMEntity lsm = null);

        /// <summary>
        /// Holds the combined handler list behind FindQuantityRecordEvent. It stays null until the
        /// first handler is added, so any code that invokes it must check for null first.
        /// </summary>
        private FindQuantityRecordEventHandler m_findQuantityRecordEvent;

		/// <summary>
        /// 添加资源库数据事件
        /// </summary>
		public event FindQuantityRecordEventHandler FindQuantityRecordEvent
        {
            // Delegate combination adds the handler once per subscription. A handler that is added
            // twice is also invoked twice.
            add { m_findQuantityRecordEvent += value; }
            // Removal takes out the last matching occurrence only. Removing a handler that was
            // never added does nothing and throws no error.
            remove { m_findQuantityRecordEvent -= value; }
        }

        /// <summary>
        /// 树隐藏高度
        /// </summary>
        private int m_hideHeight = 0;

        /// <summary>
        /// 右侧选项卡标签，集合隐藏时显示此Label
        /// </summary>
        private Label m_pictureBoxHide = null;

        /// <summary>
        /// 是否当前选中控件
        /// </summary>
        private bool m_isSelect = false;

        /// <summary>
        /// 行号
        /// </summary>
        private int m_rowIndex = 0;

        /// <summary>
        /// 命令管理器
        /// </summary>
        private CommandManager m_commandManager = null;

		/// <summary>
		/// 定额库管理
		/// </summary>
		private RationLibManager m_rationLibManager = null;

        /// <summary>
        /// 界面通用操作类
        /// </summary>
        private QuantityEditCommonFunction m_commonEdit = null;

        private bool m_UIEnable = true;
        private bool m_missRedirect = false;
        private ToolStripSeparator toolStripSeparator8;

        #region 初始化

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="project">当前工程</param>
        /// <param name="ucResource">资源库</param>
        public UserControlProjectCombinationEdit(ProjectEntity project, UserControlResourceManager ucResource) {
            // The panel is stored before anything else because the constructor later subscribes to
            // its events. A null ucResource would throw a NullReferenceException at those
            // subscriptions.
            m_ucResourceSelect = ucResource;
            // Must run before panelMiddle and contextMenuStrip are used below, because the grid is
            // parented to that panel and is given that menu.
            this.InitializeComponent();
			this.SetDoubleBuffered();

            // Must be set before the grid is configured, because the frozen-column count is read
            // from the project. A null project throws a NullReferenceException there.
            m_project = project;
            // The observer receives notice when a command finishes executing or finishes undoing,
            // and both handlers are attached to it before it is passed to the manager.
            m_CommandObserver = new InvaidCommandObserver();
            m_CommandObserver.OnExecuteComplete += new OnExecuteCompleteEventHandler(m_CommandObserver_OnExecuteComplete);
			m_CommandObserver.OnUndoComplete += new OnUndoCompleteEventHandler(m_CommandObserver_OnUndoComplete);
			// The manager is built on the observer, so every command it runs or undoes reports
			// back to this control through the two handlers attached above.
			m_commandManager = new CommandManager(m_CommandObserver);

            // The UI command's activate, leave-control and settlement-refresh notices are routed
            // to handlers in this control.
            m_currentUICommand = new UIEventCommand();
            m_currentUICommand.OnActiveEvent += new UIEventCommand.OnActivateEventHandler(m_UICommand_OnActiveEvent);
            m_currentUICommand.OnLeaveControlEvent += new UIEventCommand.OnLeaveEventHandle(m_currentUICommand_OnLeaveControlEvent);
            m_currentUICommand.OnRefreshSettlementEvent += new UIEventCommand.OnRefreshSettlementHandle(m_currentUICommand_OnRefreshSettlementEvent);
            
			// The grid is created in code rather than by the designer, and it lives inside
			// panelMiddle.
			m_c1FlexGridCombination = new CombinationFlexGrid<QuantityBaseEntity>(false, true, 4);
            m_c1FlexGridCombination.Parent = this.panelMiddle;
            // Uses the project's stored frozen-column index when it is positive and otherwise
            // freezes 6 columns. For example, a stored value of 0 or -1 gives 6, while a stored
            // value of 3 gives 3.
            m_c1FlexGridCombination.Cols.Frozen = m_project.CombinationColumnFrozenIndex > 0 ? m_project.CombinationColumnFrozenIndex : 6;
            // The grid shares the designer's context menu. The menu's Opening event is handled by
            // CombKeyMenuStrip_Opening, which is subscribed further down.
            m_c1FlexGridCombination.ContextMenuStrip=contextMenuStrip;
            // From here on, the grid's data-update, editing, navigation, selection, collapse,
            // cell-button, key and change events are all routed to handlers in this control.
            this.m_c1FlexGridCombination.UpdateDataEvent += new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridCombination_UpdateDataEvent);
            this.m_c1FlexGridCombination.AfterEdit += new RowColEventHandler(m_c1FlexGridCombination_AfterEdit);
            this.m_c1FlexGridCombination.BeforeDoubleClick += new BeforeMouseDownEventHandler(m_c1FlexGridCombination_BeforeDoubleClick);
            this.m_c1FlexGridCombination.BeforeEdit += new RowColEventHandler(m_c1FlexGridCombination_BeforeEdit);
            this.m_c1FlexGridCombination.EnterCell += new EventHandler(m_c1FlexGridCombination_EnterCell);
            this.m_c1FlexGridCombination.RowColChange += new EventHandler(m_c1FlexGridCombination_RowColChange);
            this.m_c1FlexGridCombination.BeforeRowColChange += new RangeEventHandler(m_c1FlexGridCombination_BeforeRowColChange);
            this.m_c1FlexGridCombination.SelChange += new EventHandler(m_c1FlexGridCombination_SelChange);
            this.m_c1FlexGridCombination.AfterCollapse += new RowColEventHandler(m_c1FlexGridCombination_AfterCollapse);
			// Receives clicks on cell buttons, such as the button defined for the catalog column
			// in InitialRightColumn.
			this.m_c1FlexGridCombination.CellButtonClick += new RowColEventHandler(m_c1FlexGridCombination_CellButtonClick);
            this.m_c1FlexGridCombination.KeyUpEdit += new KeyEditEventHandler(m_c1FlexGridCombination_KeyUpEdit);
            this.m_c1FlexGridCombination.KeyDownEdit += new KeyEditEventHandler(m_c1FlexGridCombination_KeyDownEdit); 
            this.m_c1FlexGridCombination.LeaveCell += new EventHandler(m_c1FlexGridCombination_LeaveCell);
            this.m_c1FlexGridCombination.GridChanged += new GridChangedEventHandler(m_c1FlexGridCombination_GridChanged);  
            // Lets the control adjust the context menu each time before it opens.
            this.contextMenuStrip.Opening += new CancelEventHandler(CombKeyMenuStrip_Opening);
            
            // Sets up the auto-hide behaviour of the resource library before this control
            // subscribes to its add, replace and remove events.
            this.SetResourceLibAutoHide();
            // The resource panel is supplied by the caller, so these subscriptions link this
            // control to an object it does not own. They are removed through RemoveAllEvent when
            // the handle is destroyed for good.
            this.m_ucResourceSelect.AddResourceDataEvent += new Base.BaseSetting.AddResourceDataHandle(ucResourceSelect_AddResourceDataEvent);
            this.m_ucResourceSelect.AddLSMEvent += new Base.BaseSetting.AddLSMHandle(ucResourceSelect_AddLSMEvent);
            this.m_ucResourceSelect.ReplaceLSMEvent += new Base.BaseSetting.ReplaceLSMHandle(ucResourceSelect_ReplaceLSMEvent);
            this.m_ucResourceSelect.RemoveLSMEvent += new Base.BaseSetting.RemoveLSMHandle(ucResourceSelect_RemoveLSMEvent);
            
            #region 初始化右侧操作选项卡
            #region 工程量信息
            // Each side panel is created and docked with Fill here but is not added to any
            // container in the constructor. Fill lets a panel take up whatever host it is placed
            // in later.
            this.m_ucQuantityInfo = new UserControlQuantityInfo();
            this.m_ucQuantityInfo.Dock = DockStyle.Fill;
            // Changes made in the info panel come back to this control through
            // LSMValueChangeEvent.
            this.m_ucQuantityInfo.LSMValueChangeEvent += new UserControlQuantityInfo.LSMValueChangeHandle(ucQuantityInfo_LSMValueChangeEvent);
            #endregion
            #region 清单特征
            this.m_ucBillCharacterItem = new UserControlBillCharacterItem();
            // The character-item panel reports single changes, batch changes, value edits and
            // pastes back to this control.
            this.m_ucBillCharacterItem.BillCharacterItemEvent += new UserControlBillCharacterItem.BillCharacterItemHandle(m_ucBillCharacterItem_BillCharacterItemEvent);
            this.m_ucBillCharacterItem.BillCharacterItemBatchEvent += new UserControlBillCharacterItem.BillCharacterItemBatChHandle(m_ucBillCharacterItem_BillCharacterItemBatchEvent);
            this.m_ucBillCharacterItem.BillItemBatchEvent += new UserControlBillCharacterItem.BillItemBatchHandle(m_ucBillCharacterItem_BillItemBatchEvent);
            this.m_ucBillCharacterItem.BillCharacterValueChangeEvent += new UserControlBillCharacterItem.CharacterItemValueChangeHandle(m_ucBillCharacterItem_BillCharacterValueChangeEvent);
            this.m_ucBillCharacterItem.BillCharacterPasteEvent += new UserControlBillCharacterItem.CharacterItemPasteHandle(m_ucBillCharacterItem_BillCharacterPasteEvent);
            this.m_ucBillCharacterItem.Dock = System.Windows.Forms.DockStyle.Fill;
            #endregion
            #region 计算规则
            this.m_ucBillCalcRule = new UserControlBillCalcRule();
            // Rule changes made in the calculation-rule panel come back through
            // BillCalcRuleChangeEvent.
            this.m_ucBillCalcRule.BillCalcRuleChangeEvent += new UserControlBillCalcRule.CalcRuleChangeHandle(m_ucBillCalcRule_BillCalcRuleChangeEvent);
            this.m_ucBillCalcRule.Dock = DockStyle.Fill;
            #endregion
            #region 清单工作内容
            this.m_ucBillWorkContent = new UserControlBillWorkContent();
            // The work-content panel reports single changes, batch changes, value edits and
            // whole-item batch operations back to this control.
            this.m_ucBillWorkContent.BillWorkContentEvent += new UserControlBillWorkContent.BillWorkContentHandle(m_ucBillWorkContent_BillWorkContentEvent);
            this.m_ucBillWorkContent.BillWorkContentBatchEvent += new UserControlBillWorkContent.BillWorkContentBatchHandle(m_ucBillWorkContent_BillWorkContentBatchEvent);
            this.m_ucBillWorkContent.BillWorkContentValueChangeEvent += new UserControlBillWorkContent.WorkContentValueChangeHandle(m_ucBillWorkContent_BillWorkContentValueChangeEvent);
            this.m_ucBillWorkContent.BillItemBatchEvent += new UserControlBillWorkContent.BillItemBatchHandle(m_ucBillWorkContent_BillItemBatchEvent);
            this.m_ucBillWorkContent.Dock = DockStyle.Fill;
            #endregion
            #region 费用详情
            // This panel and the two fee-summary panels below have no events wired here.
            this.m_ucQuantityDetail = new UserControlQuantityDetail();
            this.m_ucQuantityDetail.Dock = DockStyle.Fill;
            #endregion
            #region 费用汇总
            // One of two separate instances of the same fee-table type. This one holds the normal
            // fee summary.
            this.m_ucBillCollectFee = new UserControlBillCollectFeeTable();
            this.m_ucBillCollectFee.Dock = DockStyle.Fill;
            #endregion
            #region 招标费用汇总
            // The second instance holds the tender fee summary, so the two summaries keep separate
            // state.
            this.m_ucBillTenderCollectFee = new UserControlBillCollectFeeTable();
            this.m_ucBillTenderCollectFee.Dock = DockStyle.Fill;
            #endregion
            #endregion

            // Built last because it needs the grid, the command manager, the resource panel and
            // the info panel. If it were created earlier, some of these arguments would still be
            // null.
            this.m_commonEdit = new QuantityEditCommonFunction(this.m_c1FlexGridCombination, this.m_project,
                this.m_commandManager, this.m_ucResourceSelect, this.m_ucQuantityInfo);
        }

        #endregion

        #region 清单特征

        private void m_ucBillWorkContent_BillItemBatchEvent(UserControlBillWorkContent.BillOperation operation, CatalogEntity catalog)
        {
            // Passes a work-content batch operation on a catalog to the shared editing helper.
            // Unlike the character-item batch handler, it has no m_isSelect check.
            this.m_commonEdit.BillWorkContentBatchDelte(operation, catalog);
        }

        private void m_ucBillCharacterItem_BillItemBatchEvent(UserControlBillWorkContent.BillOperation operation, CatalogEntity catalog)
        {
            // Passes a character-item operation on a whole catalog to the overload of the helper
            // that takes a CatalogEntity.
            this.m_commonEdit.BillCharacterItemBatchDelte(operation, catalog);
        }



        /// <summary>
        /// 批量删除清单特征事件
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="curCharacterItems"></param>
        private void m_ucBillCharacterItem_BillCharacterItemBatchEvent(UserControlBillWorkContent.BillOperation operation, List<BillCharacterItemEntity> curCharacterItems)
        {
            // Ignores the event when this control is not the selected one, so a batch operation is
            // applied only through the active control.
            if (!this.m_isSelect) return;

            // Uses the overload that takes an explicit list of character items, not a catalog.
            this.m_commonEdit.BillCharacterItemBatchDelte(operation, curCharacterItems);
        }

        #endregion

        /// <summary>
        /// 注册右侧标签
        /// </summary>
        private List<DefineColumn> InitialRightColumn() {            
            // The order in which columns are added here is the order of the returned list.
            // ParentName groups neighbouring columns under a shared header such as 概预算 or 设备.
            List<DefineColumn> rightColumn = new List<DefineColumn>();
            DefineColumn column = null;

            column = new DefineColumn();
            column.Caption = "序号";
            column.Name = "OrderNumber";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = false;
            column.Width = 60;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "供给方";
            column.Name = "Provider";
            column.DataType = typeof(string);
            // Fixed map of the two provider choices, where each key is the same as its display
            // text.
            ListDictionary provider = new ListDictionary();
            provider.Add("甲供", "甲供");
            provider.Add("乙供", "乙供");
            column.DataMapValue = provider;
            column.Visable = true;
            column.Editable = true;
            column.Width = 60;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "调增";
            column.Name = "IsAdd";
            column.DataType = typeof(bool);
            column.Visable = true;
            column.Editable = true;
            column.Width = 40;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "项目编码";
            column.Name = "Code";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = true;
            column.Width = 100;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "标记";
            column.Name = "RationTag";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = false;
            column.Width = 40;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "项目名称";
            column.Name = "Name";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = true;
            column.Width = 200;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "规格及型号";
            column.Name = "Specification";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = false;
            column.Width = 100;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "单位";
            column.Name = "Unit";
            column.DataType = typeof(string);
            // The unit column gets its drop-down choices from the global unit list each time the
            // columns are built.
            column.ComboListValue = GlobalVariables.Instance().GetUnitType();
            column.Visable = true;
            column.Editable = true;
            column.Width = 50;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "工程量公式";
            column.Name = "Formula";
            column.DataType = typeof(string);
            column.Visable =true;
            column.Editable =true;
            column.Width = 100;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "数量";
            column.Name = "Amount";
            // Amount is read-only in the grid, while the Formula column before it can be edited.
            column.DataType = typeof(decimal?);
            column.Visable =true;
            column.Editable =false;
            column.Width = 60;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "项目划分";
            column.Name = "CatalogName";
            // This column is not editable but is given the "..." list value; button clicks in the
            // grid arrive through CellButtonClick, wired in the constructor.
            column.ComboListValue = "...";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = false;
            column.Width = 150;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "已列量";
            column.Name = "ListedAmount";
            column.DataType = typeof(decimal?);
            // These three columns, already-listed amount, amount difference and float rate, are
            // visible only for a locked settlement project.
            column.Visable = this.m_project.BaseInfo.IsLockSettlementProject();
            column.Editable = false;
            column.Width = 60;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "量差";
            column.Name = "DifferenceAmount";
            column.DataType = typeof(decimal?);
            column.Visable = this.m_project.BaseInfo.IsLockSettlementProject();
            column.Editable = false;
            column.Width = 60;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "浮动系数";
            column.Name = "BillFloatRate";
            column.DataType = typeof(decimal?);
            column.Visable = this.m_project.BaseInfo.IsLockSettlementProject();
            column.Editable = false;
            column.Width = 60;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "合价";
            column.Name = "TotalMarketPrice";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = false;
            column.Width = 100;
            rightColumn.Add(column);

            #region 概预算
            column = new DefineColumn();
            column.Caption = "综合单价";
            column.Name = "UnitPrice";
            column.ParentName = "概预算";
            column.DataType = typeof(decimal?);
            // The 概预算 pair is shown only when the project is not a settlement project. The 招投标
            // pair below uses the opposite condition, so exactly one pair is visible: IsSettlement
            // set to false shows UnitPrice and TotalPrice, and true shows UnitComprehensivePrice
            // and ComprehensiveTotalPrice.
            column.Visable = !this.m_project.BaseInfo.IsSettlement;
            column.Editable = false;
            column.Width = 80;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "合价";
            column.Name = "TotalPrice";
            column.ParentName = "概预算";
            column.DataType = typeof(decimal?);
            column.Visable = !this.m_project.BaseInfo.IsSettlement;
            column.Editable = false;
            column.Width = 80;
            rightColumn.Add(column);
            #endregion

            #region 招投标
            column = new DefineColumn();
            column.Caption = "综合单价";
            column.ParentName = "招投标";
            column.Name = "UnitComprehensivePrice";
            column.DataType = typeof(decimal?);
            // Opposite of the 概预算 condition above, so these two columns appear only for settlement
            // projects.
            column.Visable = this.m_project.BaseInfo.IsSettlement;
            column.Editable = false;
            column.Width = 80;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "合价";
            column.ParentName = "招投标";
            column.Name = "ComprehensiveTotalPrice";
            column.DataType = typeof(decimal?);
            column.Visable = this.m_project.BaseInfo.IsSettlement;
            column.Editable = false;
            column.Width = 80;
            rightColumn.Add(column);
            #endregion
            
            column = new DefineColumn();
            column.Caption = "卸车保管费";
            column.Name = "IsSafeKeepingFee";
            column.DataType = typeof(bool);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            rightColumn.Add(column);

            #region 设备
            column = new DefineColumn();
            column.Caption = "市场价";
            column.Name = "EquMarketPrice";
            column.ParentName = "设备";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            // The equipment market price and transport rate can be edited, while the flag for
            // calculating transport cost is read-only.
            column.Editable = true;
            column.Width = 80;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "运杂费(%)";
            column.Name = "EquipmentTransportMixRate";
            column.ParentName = "设备";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = true;
            column.Width = 80;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "计算运杂费";
            column.Name = "IsNeedTransportMix";
            column.ParentName = "设备";
            column.DataType = typeof(bool);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            rightColumn.Add(column);
            #endregion

            #region 主要材料
            column = new DefineColumn();
            column.Caption = "市场价";
            column.Name = "MatMarketPrice";
            column.ParentName = "主要材料";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = true;
            column.Width = 80;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "单重(kg)";
            column.Name = "Weight";
            column.ParentName = "主要材料";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "运输类型";
            column.Name = "TransportType";
            column.ParentName = "主要材料";
            column.DataType = typeof(string);
            // The transport-type column shows display values mapped from the global transport-type
            // dictionary.
            column.DataMapValue = GlobalVariables.Instance().GetTransportType();
            column.Visable = true;
            column.Editable = true;
            column.Width = 80;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "损耗(%)";
            column.Name = "UllageRate";
            column.ParentName = "主要材料";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = true;
            column.Width = 80;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "包装系数";
            column.Name = "PackRate";
            column.ParentName = "主要材料";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = true;
            column.Width = 80;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "配送费";
            column.Name = "IsTranPort";
            column.ParentName = "主要材料";
            column.DataType = typeof(bool);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "采保费";
            column.Name = "IsCalculateCustodyFee";
            column.ParentName = "主要材料";
            column.DataType = typeof(bool);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "计税";
            column.Name = "IsTax";
            column.ParentName = "主要材料";
            column.DataType = typeof(string);
            // The tax column holds a string value shown through the global material-tax map, and
            // it cannot be edited.
            column.DataMapValue = GlobalVariables.Instance().GetMaterialTaxType();
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "图号";
            column.Name = "PictureID";
            column.ParentName = "主要材料";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = false;
            column.Width = 100;
            rightColumn.Add(column);
            #endregion

            #region 定额费
            column = new DefineColumn();
            column.Caption = "基价";
            column.Name = "RationFee";
            column.ParentName = "定额费";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "人工";
            column.Name = "LaborFee";
            column.ParentName = "定额费";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "材料";
            column.Name = "StuffFee";
            column.ParentName = "定额费";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            rightColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "机械";
            column.Name = "MachineFee";
            column.ParentName = "定额费";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            rightColumn.Add(column);
            #endregion

			#region 招投标

			column = new DefineColumn();
			column.Caption = "招标级别";
			column.Name = "Tenderlevel";
			column.DataType = typeof(string);
			// The tender-level column is defined with its data map but is hidden and read-only.
			column.DataMapValue = QuantityEditCommonFunction.GetTenderDictionary();
            column.Visable = false;
			column.Editable = false;
			column.Width = 80;
			rightColumn.Add(column);

			#endregion

			column = new DefineColumn();
            column.Caption = "备注";
            column.Name = "Remark";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = true;
            column.Width = 150;
            rightColumn.Add(column);

            // Returns a new list on every call, so a caller can change it without affecting later
            // calls.
            return rightColumn;
        }
        
		    #region FlexGrid事件

        /// <summary>
        /// 创建句柄
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e) {
            // Adds nothing to the base behaviour.
            base.OnHandleCreated(e);
        }

		/// <summary>
		/// 释放资源
		/// </summary>
		/// <param name="e"></param>
		protected override void OnHandleDestroyed(EventArgs e) {
			base.OnHandleDestroyed(e);
			// RecreatingHandle is true when Windows Forms destroys the handle only to create it
			// again. In that case the subscriptions are kept so that the recreated control still
			// receives its events.
			if (this.RecreatingHandle) return;
			// Reached only when the handle is destroyed for good. RemoveAllEvent then drops the
			// control's subscriptions, including those on the caller-owned resource panel.
			this.RemoveAllEvent();
		}
		
		#endregion
	}
}
