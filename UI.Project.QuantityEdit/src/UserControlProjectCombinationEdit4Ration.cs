/*
 * A WinForms user control for editing a project's combination of quantity rows. The rows are held
 * in a C1FlexGrid over QuantityBaseEntity, with a resource library panel docked below the grid.
 * The constructor builds an undo/redo CommandManager around an InvaidCommandObserver and hooks the
 * grid, resource panel and quantity-info events. It then hands the grid, project, command manager,
 * resource panel and quantity-info control to one shared QuantityEditCommonFunction.
 * InitialRightColumn describes the grid's columns in display order. OnHandleDestroyed undoes this
 * setup: it unhooks events, detaches the caller-supplied resource panel without disposing it, and
 * disposes the sub-controls and helper this control created.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.Specialized;

using Base.BaseSetting;
using Base.BaseInterface;
using Base.BaseData;
using Base.CustomControls;
using Business.Command;
using Model.ProjectModel;
using Model.ResourceModel;
using UI.ResourceManager;
using C1.Win.C1FlexGrid;
using QuantityEditCommon = Business.CalculateQuantity.QuantityEditCommon;
using GlobalVariables = Base.BaseSetting.GlobalVariables;
using Tool.MetalConvertTool;
using Tool.GraphicsCalculateTool;

namespace UI.Project.QuantityEdit
{
    public partial class UserControlProjectCombinationEdit4Ration : BaseUserControl, IKeyDownResourcePanel
    {
        /// <summary>
        /// Shared editing helper, created at the end of the constructor from the grid, project,
        /// command manager, resource panel and quantity-info control. OnHandleDestroyed disposes it
        /// and sets it to null, so any code that reaches it after teardown finds null.
        /// </summary>
        private QuantityEditCommonFunction m_commonEdit = null;

        #region 成员变量
        //布局
        private bool m_isInit = false;
        /// <summary>
        /// Height value kept with the auto-hide layout of the bottom resource panel; the
        /// constructor calls SetResourceLibAutoHide to set that layout up.
        /// </summary>
        private int m_hideHeight = 0;
        /// <summary>
        /// Despite its name, this is a Label. When it is set, teardown removes its Click handler
        /// (PictureBoxHide_Click), disposes it and clears the field, so a second teardown skips it.
        /// </summary>
        private Label m_pictureBoxHide = null;
        /// <summary>
        /// Flag for whether resource selection from the resource tree is finished; it starts false.
        /// </summary>
        private bool m_isSelect = false;                //工料机资源树的资源是否已经选择完

        //修改当前行数
        private int m_rowIndex = 0;

        //编辑控件
        private UserControlQuantityInfo m_ucQuantityInfo;
        /// <summary>
        /// Editor sub-controls. Only the quantity-info and quantity-detail controls are created in
        /// the constructor. Every field here is disposed in teardown only when it is non-null, so
        /// fields that were never assigned are simply skipped.
        /// </summary>
        private UserControlBillCalcRule m_ucBillCalcRule;
        private UserControlBillCharacterItem m_ucBillCharacterItem;
        private UserControlBillWorkContent m_ucBillWorkContent;
        private UserControlQuantityDetail m_ucQuantityDetail;
        /// <summary>
        /// Supplied by the caller through the constructor rather than created here. Teardown
        /// therefore only removes it from panelBottom and clears the field, and never disposes it.
        /// </summary>
        private UserControlResourceManager m_ucResourceSelect;
        private UserControlBillCollectFeeTable m_ucBillCollectFee = null;

        //项目对象
        private ProjectEntity m_project;

        //统一撤回对象
        private CommandManager m_commandManager = null;

        //定额Grid对象
        private C1FlexGridExtend<QuantityBaseEntity> m_c1FlexGridCombination = null;

        //工程需要的信息
        private object m_oldValue = null;

        //项目划分中目录名称和目录对象对应的字典对象
        private Dictionary<string, QuantityBaseEntity> m_catalogNameDic = new Dictionary<string, QuantityBaseEntity>();

        //激活事件
        private UIEventCommand m_currentUICommand = null;
        /// <summary>
        /// Receives completion notices from the command manager. Its OnExecuteComplete and
        /// OnUndoComplete handlers are attached before the CommandManager is built around it, so no
        /// command can complete before these handlers are in place.
        /// </summary>
        private InvaidCommandObserver m_CommandObserver = null;

        /// <summary>
        /// Read-only access to the activation command. Outside code can subscribe to or raise it,
        /// but cannot replace the instance whose handlers this control hooked.
        /// </summary>
        public UIEventCommand CurrentUICommand
        {
            // Returns the instance created in the constructor. It is never reassigned, so callers
            // always get the same object.
            get { return m_currentUICommand; }
        }

        //查找工程量记录事件
        private FindQuantityRecordEventHandler m_findQuantityRecordEvent;

        /// <summary>
        /// Custom accessors that store subscribers in the private delegate field
        /// m_findQuantityRecordEvent. The field is null while no handler is attached, so code that
        /// raises the event has to allow for null.
        /// </summary>
        public event FindQuantityRecordEventHandler FindQuantityRecordEvent
        {
            // Combining delegates appends the handler. The same handler added twice is called
            // twice.
            add { m_findQuantityRecordEvent += value; }
            // Removes the last matching instance of the handler. Removing a handler that was never
            // added leaves the delegate unchanged and does not throw.
            remove { m_findQuantityRecordEvent -= value; }
        }

        //编辑区域是否可用
        private bool m_UIEnable = true;

        #endregion

        #region 界面控件
        /// <summary>
        /// Container for designer-created components such as the image list.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem CMenuItemRestore;
        private ToolStripMenuItem CMenuItemMoveUp;
        private ToolStripMenuItem CMenuItemMoveDown;
        private ToolStripMenuItem CMenuItemDel;
        private ToolStripMenuItem CMenuItemAdd;
        private ToolStripMenuItem MenuItemAddCombKey;
        private ToolStripMenuItem MenuItemAddRation;
        private ToolStripMenuItem MenuItemAddMaterial;
        private ToolStripMenuItem MenuItemAddEquipment;
        private ToolStripMenuItem MenuItemAddIndependent;
        private ToolStripButton toolStripButton10;
        private ToolStripButton toolStripButton11;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton toolStripButton12;
        private ToolStripButton toolStripButton13;
        private ToolStripButton toolStripButton14;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton toolStripButton15;
        private ToolStripButton toolStripButton16;
        private ToolStripButton toolStripButton17;
        private ToolStripButton toolStripButton18;
        private ToolStripButton tsbtnCombKeyInsert;
        private ToolStripButton toolStripButton19;
        private ToolStripMenuItem CMenuItemCut;
        private ToolStripMenuItem CMenuItemCopy;
        private ToolStripMenuItem CMenuItemPaste;
        private Panel panelTop;
        private Panel panelMiddle;
        private FlowLayoutPanel flowLayoutPanel1;
        private GradientButton cbtMoveUp;
        private GradientButton cbtMoveDown;
        private GradientButton cbtDelete;
        private GradientButton cbtCombinationSaveAs;
        private GradientButton cbtLocation;
        private ImageList imageListHide;
        private Splitter splitterDown;
        private Panel panelBottom;
        private GradientButton c1ButtonUndo;
        private GradientButton c1ButtonRedo;
        private ToolStripMenuItem CMenuItemAddParentAmount;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private GradientButton cbtEarthWork;
        private ToolStripMenuItem CMenuItemDivideUnit;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem toolStripMenuItem_graphics;
        private ToolStripMenuItem toolStripMenuItem_metal;
        private ToolStrip toolStripSet;
        private ToolStripDropDownButton toolStripDropDownButtonSet;
        private ToolStripMenuItem toolItemSetColumn;
        private ToolStripMenuItem ToolStripMenuItemSetQuantityPrecision;
        private ToolStrip toolStripMenu;
        private ToolStripDropDownButton dropDownButtonExpand;
        private ToolStripMenuItem menuItemAll;
        private ToolStripMenuItem menuItemOne;
        private ToolStripMenuItem menuItemTwo;
        private ToolStripMenuItem menuItemThree;
        private ToolStripMenuItem menuItemFour;
        private ToolStripMenuItem menuItemFive;
        private ToolStripMenuItem menuItemSix;
        private ToolStripMenuItem toolStripMenuItem_formula;
        private GradientButton c1ButtonFlag;
        private GradientButton c1ButtonPrevFlag;
        private GradientButton c1ButtonNextFlag;
        private GradientButton c1ButtonDeleteFlag;
        #endregion

        /// <summary>
        /// The order of steps matters here. The observer's handlers are attached before the
        /// CommandManager is built around it. The grid and the quantity-info control exist before
        /// they are passed to QuantityEditCommonFunction, and m_project is set before the catalog
        /// dictionary is read from it. Finally, the Load handler is called directly with null
        /// arguments so setup runs at once, and it is also registered on Load, so it can run a
        /// second time when the control loads.
        /// </summary>
        public UserControlProjectCombinationEdit4Ration(ProjectEntity project, UserControlResourceManager ucResource)
        {
            // Assigned before InitializeComponent, so the resource panel reference is already set
            // while designer code runs.
            m_ucResourceSelect = ucResource;

            //初始化界面
            InitializeComponent();

            this.SetDoubleBuffered();

            // Must be set before InitialRightColumn is used, because settlement column visibility
            // reads m_project.BaseInfo.IsSettlement.
            m_project = project;

            //创建命令观察者
            m_CommandObserver = new InvaidCommandObserver();

            //挂接界面事件
            m_CommandObserver.OnExecuteComplete += new OnExecuteCompleteEventHandler(m_CommandObserver_OnExecuteComplete);
            // Undo completions go to the same observer as executions, so both paths reach this
            // control through m_CommandObserver.
            m_CommandObserver.OnUndoComplete += new OnUndoCompleteEventHandler(m_CommandObserver_OnUndoComplete);

            //创建命令管理对象
            m_commandManager = new CommandManager(m_CommandObserver);

            //窗体激活事件
            m_currentUICommand = new UIEventCommand();
            // Both activation and leave handlers are removed again in OnHandleDestroyed, inside
            // its guarded block.
            m_currentUICommand.OnActiveEvent += new UIEventCommand.OnActivateEventHandler(m_UICommand_OnActiveEvent);
            m_currentUICommand.OnLeaveControlEvent += new UIEventCommand.OnLeaveEventHandle(m_currentUICommand_OnLeaveControlEvent);

            // Setting Parent to panelMiddle places the grid in the middle panel. The lines after
            // this freeze the first six columns so they stay visible during horizontal scrolling,
            // and attach the custom context menu.
            m_c1FlexGridCombination = new C1FlexGridExtend<QuantityBaseEntity>(false, true, 4);
            m_c1FlexGridCombination.Parent = panelMiddle;

            //冻结列
            m_c1FlexGridCombination.Cols.Frozen = 6;

            //自定义右键菜单
            m_c1FlexGridCombination.ContextMenuStrip = contextMenuStrip;

            // Grid events are hooked only after the grid has a parent, frozen columns and a
            // context menu, so handlers see a fully configured grid. The CellButtonClick hook at
            // the end serves cells that show a button.
            m_c1FlexGridCombination.UpdateDataEvent += new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridCombination_UpdateDataEvent);
            m_c1FlexGridCombination.AfterEdit += new RowColEventHandler(m_c1FlexGridCombination_AfterEdit);
            m_c1FlexGridCombination.BeforeDoubleClick += new BeforeMouseDownEventHandler(m_c1FlexGridCombination_BeforeDoubleClick);
            m_c1FlexGridCombination.BeforeEdit += new RowColEventHandler(m_c1FlexGridCombination_BeforeEdit);
            m_c1FlexGridCombination.EnterCell += new EventHandler(m_c1FlexGridCombination_EnterCell);
            m_c1FlexGridCombination.RowColChange += new EventHandler(m_c1FlexGridCombination_RowColChange);
            m_c1FlexGridCombination.BeforeRowColChange += new RangeEventHandler(m_c1FlexGridCombination_BeforeRowColChange);
            m_c1FlexGridCombination.SelChange += new EventHandler(m_c1FlexGridCombination_SelChange);
            m_c1FlexGridCombination.AfterCollapse += new RowColEventHandler(m_c1FlexGridCombination_AfterCollapse);
            m_c1FlexGridCombination.KeyUpEdit += new KeyEditEventHandler(m_c1FlexGridCombination_KeyUpEdit);
            m_c1FlexGridCombination.KeyDownEdit += new KeyEditEventHandler(m_c1FlexGridCombination_KeyDownEdit);
            m_c1FlexGridCombination.LeaveCell += new EventHandler(m_c1FlexGridCombination_LeaveCell);
            m_c1FlexGridCombination.GridChanged += new GridChangedEventHandler(m_c1FlexGridCombination_GridChanged);
            m_c1FlexGridCombination.CellButtonClick += new RowColEventHandler(m_c1FlexGridCombination_CellButtonClick);

            //右键菜单显示
            contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(CombKeyMenuStrip_Opening);

            //设置隐藏底部panel
            SetResourceLibAutoHide();

            //加载工料机库
            this.panelBottom.Controls.Add(m_ucResourceSelect);
            // Each of these four subscriptions is removed in OnHandleDestroyed. Removal works with
            // a new delegate instance because delegate equality compares the target object and
            // method, not the instance.
            m_ucResourceSelect.AddResourceDataEvent += new AddResourceDataHandle(ucResourceSelect_AddResourceDataEvent);
            m_ucResourceSelect.AddLSMEvent += new AddLSMHandle(ucResourceSelect_AddLSMEvent);
            m_ucResourceSelect.ReplaceLSMEvent += new ReplaceLSMHandle(ucResourceSelect_ReplaceLSMEvent);
            m_ucResourceSelect.RemoveLSMEvent += new RemoveLSMHandle(ucResourceSelect_RemoveLSMEvent);

            //工程量计算书的自定义控件
            m_ucQuantityInfo = new UserControlQuantityInfo();
            m_ucQuantityInfo.Dock = DockStyle.Fill;
            // Value changes from the quantity-info control come back into this control through
            // this handler. The handler is removed again in teardown.
            m_ucQuantityInfo.LSMValueChangeEvent += new UserControlQuantityInfo.LSMValueChangeHandle(ucQuantityInfo_LSMValueChangeEvent);
            m_ucQuantityDetail = new UserControlQuantityDetail();
            m_ucQuantityDetail.Dock = DockStyle.Fill;

            //获取项目划分字典
            m_catalogNameDic = QuantityEditCommon.GetProjectCatalogDic(m_project);

            //初始化公共类
            m_commonEdit = new QuantityEditCommonFunction(m_c1FlexGridCombination, m_project, m_commandManager,
                                m_ucResourceSelect, m_ucQuantityInfo);

            // Runs the same Load handler twice: once now, and once when the control raises Load.
            // Any setup inside the handler must therefore tolerate a repeat call.
            this.Load += new EventHandler(UserControlProjectCombinationEdit_Load);
            UserControlProjectCombinationEdit_Load(null, null);
        }

        /// <summary>
        /// Builds a new list of grid column definitions on each call, in the order they appear.
        /// Each entry sets a caption, the bound property name, a data type, visibility, editability
        /// and width. Some entries also set a ParentName, which marks columns that belong together
        /// under one label, for example the budget, tender, equipment, main-material and ration-fee
        /// groups. Most computed or price columns are read-only, while codes, names, units,
        /// formulas, prices and rates stay editable.
        /// </summary>
        private List<DefineColumn> InitialRightColumn()
        {
            List<DefineColumn> columns = new List<DefineColumn>();

            DefineColumn column = null;

            column = new DefineColumn();
            // The value map uses each key as its own value, so the stored provider text and the
            // displayed text are identical.
            column.Caption = "供给方";
            column.Name = "Provider";
            column.DataType = typeof(string);
            ListDictionary dic = new ListDictionary();
            dic.Add("甲供", "甲供");
            dic.Add("乙供", "乙供");
            column.DataMapValue = dic;
            column.Visable = true;
            column.Editable = true;
            column.Width = 60;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "调增";
            // Boolean columns such as this one are typed bool, so the grid can show them as check
            // boxes.
            column.Name = "IsAdd";
            column.DataType = typeof(bool);
            column.Visable = true;
            column.Editable = true;
            column.Width = 40;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "项目编码";
            column.Name = "Code";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = true;
            column.Width = 100;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "标记";
            column.Name = "RationTag";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = false;
            column.Width = 40;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "项目名称";
            column.Name = "Name";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = true;
            column.Width = 200;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "规格及型号";
            column.Name = "Specification";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = false;
            column.Width = 100;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "单位";
            column.Name = "Unit";
            column.DataType = typeof(string);
            // Unit choices come from the global settings as a combo list, and the column stays
            // editable so free text is also possible.
            column.ComboListValue = GlobalVariables.Instance().GetUnitType();
            column.Visable = true;
            column.Editable = true;
            column.Width = 50;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "工程量公式";
            column.Name = "Formula";
            // Formula is editable while Amount, the column after it, is not, so the quantity on a
            // row is changed through its formula text.
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = true;
            column.Width = 100;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "数量";
            column.Name = "Amount";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = false;
            column.Width = 60;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "项目划分";
            column.Name = "CatalogName";
            // A ComboListValue of "..." is the C1FlexGrid form for a cell button rather than a
            // drop-down list. The column is not directly editable, and the constructor hooks
            // CellButtonClick on the grid.
            column.ComboListValue = "...";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = false;
            column.Width = 150;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "已列量";
            column.Name = "ListedAmount";
            column.DataType = typeof(decimal?);
            // Listed amount and the quantity difference that follows are shown only when the
            // project is a settlement. For other projects both columns exist but stay hidden.
            column.Visable = m_project.BaseInfo.IsSettlement;
            column.Editable = false;
            column.Width = 60;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "量差";
            column.Name = "DifferenceAmount";
            column.DataType = typeof(decimal?);
            column.Visable = m_project.BaseInfo.IsSettlement;
            column.Editable = false;
            column.Width = 60;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "合价";
            column.Name = "TotalMarketPrice";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = false;
            column.Width = 100;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "综合单价";
            column.Name = "UnitPrice";
            // The unit price and total price under the budget group are visible. The tender pair
            // below carries the same two kinds of value and starts hidden.
            column.ParentName = "概预算";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "合价";
            column.Name = "TotalPrice";
            column.ParentName = "概预算";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "综合单价";
            column.ParentName = "招投标";
            column.Name = "UnitComprehensivePrice";
            column.DataType = typeof(decimal?);
            // Hidden from the start; both tender-group columns have Visable set to false and are
            // not editable.
            column.Visable = false;
            column.Editable = false;
            column.Width = 80;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "合价";
            column.ParentName = "招投标";
            column.Name = "ComprehensiveTotalPrice";
            column.DataType = typeof(decimal?);
            column.Visable = false;
            column.Editable = false;
            column.Width = 80;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "卸车保管费";
            column.Name = "IsSafeKeepingFee";
            column.DataType = typeof(bool);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "市场价";
            column.Name = "EquMarketPrice";
            // Equipment market price and transport rate are editable, while the flag for whether
            // transport charges are calculated is read-only.
            column.ParentName = "设备";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = true;
            column.Width = 80;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "运杂费(%)";
            column.Name = "EquipmentTransportMixRate";
            column.ParentName = "设备";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = true;
            column.Width = 80;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "计算运杂费";
            column.Name = "IsNeedTransportMix";
            column.ParentName = "设备";
            column.DataType = typeof(bool);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "市场价";
            column.Name = "MatMarketPrice";
            column.ParentName = "主要材料";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = true;
            column.Width = 80;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "单重(kg)";
            column.Name = "Weight";
            column.ParentName = "主要材料";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "运输类型";
            column.Name = "TransportType";
            column.ParentName = "主要材料";
            column.DataType = typeof(string);
            // Transport types come from a value map in the global settings, so the cell stores the
            // mapped key and shows its text.
            column.DataMapValue = GlobalVariables.Instance().GetTransportType();
            column.Visable = true;
            column.Editable = true;
            column.Width = 80;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "损耗(%)";
            column.Name = "UllageRate";
            column.ParentName = "主要材料";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = true;
            column.Width = 80;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "包装系数";
            column.Name = "PackRate";
            column.ParentName = "主要材料";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = true;
            column.Width = 80;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "配送费";
            column.Name = "IsTranPort";
            column.ParentName = "主要材料";
            column.DataType = typeof(bool);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "采保费";
            column.Name = "IsCalculateCustodyFee";
            column.ParentName = "主要材料";
            column.DataType = typeof(bool);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "计税";
            column.Name = "IsTax";
            column.ParentName = "主要材料";
            column.DataType = typeof(string);
            // The tax column is typed string and mapped through the global material tax types.
            // Unlike the other flag-like material columns, it is not a bool column.
            column.DataMapValue = GlobalVariables.Instance().GetMaterialTaxType();
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "图号";
            column.Name = "PictureID";
            column.ParentName = "主要材料";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = false;
            column.Width = 100;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "基价";
            column.Name = "RationFee";
            // The four ration-fee columns (base price, labor, material, machine) are all
            // read-only.
            column.ParentName = "定额费";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "人工";
            column.Name = "LaborFee";
            column.ParentName = "定额费";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "材料";
            column.Name = "StuffFee";
            column.ParentName = "定额费";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "机械";
            column.Name = "MachineFee";
            column.ParentName = "定额费";
            column.DataType = typeof(decimal?);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            columns.Add(column);

            column = new DefineColumn();
            column.Caption = "备注";
            column.Name = "Remark";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = true;
            // Remark is the widest column, at 300, and is freely editable.
            column.Width = 300;
            columns.Add(column);

            // The caller receives a fresh list and owns it; nothing is cached on this control.
            return columns;
        }

        /// <summary>
        /// Only defers to the base class and adds no behavior.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Teardown runs when the window handle is destroyed, not in Dispose. A handle that is
        /// only being recreated while the control lives on skips it.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The base handler runs first, and it runs even when the handle is only being
            // recreated.
            base.OnHandleDestroyed(e);

            // Everything after this point happens at most once per real destruction, because every
            // field it touches is set to null once it has been handled.
            if (this.RecreatingHandle)
            {
                return;
            }

            //移除所有事件
            RemoveAllEvent();

            // The null check, together with clearing the field afterwards, keeps a repeated
            // teardown from disposing the label twice.
            if (m_pictureBoxHide != null)
            {
                m_pictureBoxHide.Click -= new EventHandler(PictureBoxHide_Click);
                m_pictureBoxHide.Dispose();
                m_pictureBoxHide = null;
            }
            // An exception from any unsubscription skips the remaining lines inside this block.
            // Execution still continues with the removals and disposals that follow, because the
            // exception is swallowed.
            try
            {
                m_ucResourceSelect.AddResourceDataEvent -= new AddResourceDataHandle(ucResourceSelect_AddResourceDataEvent);
                m_ucResourceSelect.AddLSMEvent -= new AddLSMHandle(ucResourceSelect_AddLSMEvent);
                m_ucResourceSelect.ReplaceLSMEvent -= new ReplaceLSMHandle(ucResourceSelect_ReplaceLSMEvent);
                m_ucResourceSelect.RemoveLSMEvent -= new RemoveLSMHandle(ucResourceSelect_RemoveLSMEvent);
                m_ucQuantityInfo.LSMValueChangeEvent -= new UserControlQuantityInfo.LSMValueChangeHandle(ucQuantityInfo_LSMValueChangeEvent);
                m_currentUICommand.OnActiveEvent -= new UIEventCommand.OnActivateEventHandler(m_UICommand_OnActiveEvent);
                m_currentUICommand.OnLeaveControlEvent -= new UIEventCommand.OnLeaveEventHandle(m_currentUICommand_OnLeaveControlEvent);
            }
            catch (Exception)
            {
            }
            // The resource panel is removed from panelBottom but not disposed, since the caller
            // created it and may reuse it. The field is cleared afterwards whether or not it was
            // set.
            if (m_ucResourceSelect != null)
            {
                this.panelBottom.Controls.Remove(m_ucResourceSelect);
            }
            m_ucResourceSelect = null;

            // Owned sub-controls are disposed and then cleared one by one. Any that were never
            // created are skipped by their null checks.
            if (m_ucQuantityInfo != null)
            {
                m_ucQuantityInfo.Dispose();
                m_ucQuantityInfo = null;
            }
            if (m_ucBillCalcRule != null)
            {
                m_ucBillCalcRule.Dispose();
                m_ucBillCalcRule = null;
            }
            if (m_ucBillCharacterItem != null)
            {
                m_ucBillCharacterItem.Dispose();
                m_ucBillCharacterItem = null;
            }
            if (m_ucBillWorkContent != null)
            {
                m_ucBillWorkContent.Dispose();
                m_ucBillWorkContent = null;
            }
            if (m_ucQuantityDetail != null)
            {
                m_ucQuantityDetail.Dispose();
                m_ucQuantityDetail = null;
            }
            if (m_ucBillCollectFee != null)
            {
                m_ucBillCollectFee.Dispose();
                m_ucBillCollectFee = null;
            }

            // The shared helper is disposed last, after the quantity-info control and grid events
            // it was given have already been released or unhooked above.
            if (m_commonEdit != null)
            {
                m_commonEdit.Dispose();
                m_commonEdit = null;
            }
        }
    }
}
