/*
 * Sets up a quantity-editing panel that pairs a quantity grid with a catalog grid, a resource
 * library panel and info/detail controls, then tears them down when the handle is destroyed. The
 * constructor builds a command manager whose observer reports execute and undo completion back to
 * this control. It wires the grid, resource-panel and info-control events and caches the project's
 * catalog entries by name. It then hands the shared grid, project, command manager, resource panel
 * and info control to one common edit helper. The catalog grid's selection changes go to the same
 * handler as the quantity grid's. InitialLeftColumn supplies column definitions whose last two
 * columns depend on the speciality type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Base.BaseSetting;
using Model.ProjectModel;
using Base.BaseData;
using Model.ResourceModel;
using UI.ResourceManager;
using Business.CalculateQuantity;
using Base.BaseInterface;
using Base.CustomControls;
using Model.FeeTableModel;
using Business.Command;

namespace UI.Project.QuantityEdit
{
    public partial class UserControlProjectAmountEdit4Ration : BaseUserControl, IKeyDownResourcePanel
    {
        #region Variables

        /// <summary>
        /// Project being edited; it feeds the catalog-name cache and the common edit helper.
        /// </summary>
        private ProjectEntity m_project;
        private Boolean m_isInit = false;
        private Boolean m_isSelect = false;
        private int m_hideHeight = 0;
        private int m_rowIndex = 0;
        private Label m_pictureBoxHide = null;

        private bool m_bSelectedDisplayLevel = false;
        private CommandManager m_commandManager = null;
        ///<summary>记录相关属性</summary>
        private object m_oldValue;
        private object m_catalogOldValue;
        /// <summary>
        /// Handed to the command manager, so each executed or undone command raises the completion
        /// handlers on this control.
        /// </summary>
        private InvaidCommandObserver m_commandObserver;
        private QuantityEditCommonFunction m_commonEdit = null;
        private UIEventCommand m_currentUICommand;
        private bool m_UIEnable = true;
        public UIEventCommand CurrentUICommand { get { return m_currentUICommand; } }

        private C1FlexGridExtend<QuantityBaseEntity> m_c1FlexGridQuantity;
        private C1FlexGridExtend<QuantityBaseEntity> m_c1FlexGridCatalog;
        private UserControlQuantityInfo m_ucQuantityInfo;
        private UserControlQuantityDetail m_ucQuantityDetail;
        private Dictionary<string, QuantityBaseEntity> m_catalogNameDic = new Dictionary<string, QuantityBaseEntity>(); //所有分部分项，key:Name.
        private UserControlResourceManager m_ucResourceSelect;

        /// <summary>
        /// Backing delegate for FindQuantityRecordEvent; it stays null until the first subscriber
        /// is added, so raising it needs a null check.
        /// </summary>
        private FindQuantityRecordEventHandler m_findQuantityRecordEvent;
        public event FindQuantityRecordEventHandler FindQuantityRecordEvent
        {
            // Explicit accessors combine into and remove from the private delegate, which lets the
            // control raise the event itself.
            add { m_findQuantityRecordEvent += value; }
            remove { m_findQuantityRecordEvent -= value; }
        }

        #endregion Variables

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="project">工程项目</param>
        public UserControlProjectAmountEdit4Ration(ProjectEntity project, UserControlResourceManager ucResource)
        {
            // The caller owns the resource panel and it must not be null, because the constructor
            // subscribes to its events and adds it to panelBottom.
            m_ucResourceSelect = ucResource;
            InitializeComponent();

            SetDoubleBuffered();

            m_project = project;

            #region 命令管理器
            // The command manager and UI command are created before the grids because
            // m_commandManager must exist when m_commonEdit is built below.
            m_commandObserver = new InvaidCommandObserver();
            m_commandObserver.OnExecuteComplete += new OnExecuteCompleteEventHandler(m_CommandObserver_OnExecuteComplete);
            m_commandObserver.OnUndoComplete += new OnUndoCompleteEventHandler(m_CommandObserver_OnUndoComplete);
            m_commandManager = new CommandManager(m_commandObserver);
            m_currentUICommand = new UIEventCommand();
            m_currentUICommand.OnActiveEvent += new UIEventCommand.OnActivateEventHandler(m_UICommand_OnActiveEvent);
            m_currentUICommand.OnLeaveControlEvent += new UIEventCommand.OnLeaveEventHandle(m_currentUICommand_OnLeaveControlEvent);
            #endregion

            m_c1FlexGridQuantity = new C1FlexGridExtend<QuantityBaseEntity>(false, true, 4);
            m_c1FlexGridCatalog = new C1FlexGridExtend<QuantityBaseEntity>(false, false, 1);

            // The quantity grid sits in the right panel with its first six columns frozen, so they
            // stay in view while scrolling sideways.
            m_c1FlexGridQuantity.Parent = panelRightControl;
            m_c1FlexGridQuantity.Cols.Frozen = 6;

            m_c1FlexGridCatalog.Parent = C1TabControlBuild;
            // Column 0 of the catalog grid is hidden.
            m_c1FlexGridCatalog.Cols[0].Visible = false;

            m_c1FlexGridQuantity.AfterEdit += new RowColEventHandler(m_c1FlexGridQuantity_AfterEdit);
            m_c1FlexGridQuantity.UpdateDataEvent += new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridQuantity_UpdateDataEvent);
            m_c1FlexGridQuantity.EnterCell += new System.EventHandler(this.m_c1FlexGridQuantity_EnterCell);
            m_c1FlexGridQuantity.BeforeDoubleClick += new BeforeMouseDownEventHandler(m_c1FlexGridQuantity_BeforeDoubleClick);
            m_c1FlexGridQuantity.BeforeEdit += new RowColEventHandler(m_c1FlexGridQuantity_BeforeEdit);
            m_c1FlexGridQuantity.BeforeRowColChange += new RangeEventHandler(m_c1FlexGridQuantity_BeforeRowColChange);
            m_c1FlexGridQuantity.RowColChange += new System.EventHandler(this.m_c1FlexGridQuantity_RowColChange);
            m_c1FlexGridQuantity.SelChange += new System.EventHandler(this.m_c1FlexGridQuantity_SelChange);
            m_c1FlexGridQuantity.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(this.m_c1FlexGridQuantity_AfterCollapse);
            m_c1FlexGridQuantity.KeyUpEdit += new KeyEditEventHandler(m_c1FlexGridQuantity_KeyUpEdit);
            m_c1FlexGridQuantity.KeyDownEdit += new KeyEditEventHandler(m_c1FlexGridQuantity_KeyDownEdit);
            m_c1FlexGridQuantity.LeaveCell += new System.EventHandler(m_c1FlexGridQuantity_LeaveCell);
            m_c1FlexGridQuantity.GridChanged += new GridChangedEventHandler(m_c1FlexGridQuantity_GridChanged);

            //关联选中触发事件
            m_c1FlexGridCatalog.SelChange += m_c1FlexGridQuantity_SelChange;
            m_c1FlexGridQuantity.ContextMenuStrip = contextMenuStrip;
            m_c1FlexGridCatalog.UpdateDataEvent += new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridCatalog_UpdateDataEvent);

            this.m_c1FlexGridCatalog.MouseClick += new MouseEventHandler(this.m_c1FlexGridCatalog_MouseClick);
            this.m_c1FlexGridCatalog.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(this.m_c1FlexGridCatalog_AfterCollapse);
            m_c1FlexGridCatalog.AfterEdit += new RowColEventHandler(this.m_c1FlexGridCatalog_AfterEdit);

            this.m_c1FlexGridCatalog.EnterCell += new System.EventHandler(this.m_c1FlexGridCatalog_EnterCell);
            this.m_c1FlexGridCatalog.BeforeEdit += new RowColEventHandler(this.m_c1FlexGridCatalog_BeforeEdit);
            contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.CombKeyMenuStrip_Opening);

            // The catalog context menu is attached only when the CatalogEdit feature is on;
            // otherwise the catalog grid has no context menu.
            if (GlobalVariables.GetFeatures(DefineEnum.Features.CatalogEdit))
            {
                m_c1FlexGridCatalog.ContextMenuStrip = contextMenuStripCatalog;
            }

            SplitterButton.AddShowHideEvent(this.splitterLeft);
            SetResourceLibAutoHide();

            //专业树
            {
                // The partition tree is not kept in a field; it is reachable only through
                // panelTopLeft's Controls collection.
                UserControlProjectPartition specialityTreeNew = new UserControlProjectPartition();
                specialityTreeNew.Dock = DockStyle.Fill;
                this.panelTopLeft.Controls.Add(specialityTreeNew);
            }

            //设置资源列表面板为底端
            this.panelBottom.Controls.Add(m_ucResourceSelect);
            // These four subscriptions are removed again in OnHandleDestroyed with matching
            // delegates, so the resource panel stops calling into this control once it is gone.
            m_ucResourceSelect.AddResourceDataEvent += new AddResourceDataHandle(ucResourceSelect_AddResourceDataEvent);
            m_ucResourceSelect.AddLSMEvent += new AddLSMHandle(this.ucResourceSelect_AddLSMEvent);
            m_ucResourceSelect.ReplaceLSMEvent += new ReplaceLSMHandle(this.ucResourceSelect_ReplaceLSMEvent);
            m_ucResourceSelect.RemoveLSMEvent += new RemoveLSMHandle(this.ucResourceSelect_RemoveLSMEvent);

            m_ucQuantityInfo = new UserControlQuantityInfo();
            m_ucQuantityInfo.Dock = DockStyle.Fill;
            // OnHandleDestroyed removes this subscription as well.
            m_ucQuantityInfo.LSMValueChangeEvent += new UserControlQuantityInfo.LSMValueChangeHandle(ucQuantityInfo_LSMValueChangeEvent);

            m_ucQuantityDetail = new UserControlQuantityDetail();
            m_ucQuantityDetail.Dock = DockStyle.Fill;

            //所有目录的名称缓存
            m_catalogNameDic = QuantityEditCommon.GetProjectCatalogDic(m_project);

            // Must run after the grid, command manager, resource panel and info control are
            // assigned, or the helper would receive nulls for them.
            m_commonEdit = new QuantityEditCommonFunction(m_c1FlexGridQuantity, m_project, m_commandManager, m_ucResourceSelect, m_ucQuantityInfo);

            // The handler is registered for Load and also called straight away with null sender
            // and args, so it runs once during construction and again when Load fires; it must
            // accept null arguments.
            this.Load += new EventHandler(ProjectAmountEditMain_Load);
            ProjectAmountEditMain_Load(null, null);
        }

        //单位、指标数量、指标单位
        private List<DefineColumn> InitialLeftColumn(DefineEnum.SpecialityType specialityType)
        {
            // For BACKOUT the list is Code, Name, BackoutBaseFee, BackoutRate; for any other type
            // it is Code, Name, Unit, Amount. Four columns are returned either way, and only the
            // last two are editable.
            List<DefineColumn> columnList = new List<DefineColumn>();

            DefineColumn column = null;

            column = new DefineColumn();
            column.Caption = "序号";
            column.Name = "Code";
            column.DataType = typeof(String);
            column.Visable = true;
            column.Editable = false;
            column.Width = 40;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "项目名称";
            column.Name = "Name";
            column.DataType = typeof(String);
            column.Visable = true;
            column.Editable = false;
            column.Width = 180;
            columnList.Add(column);

            if (specialityType == DefineEnum.SpecialityType.BACKOUT)
            {
                column = new DefineColumn();
                column.Caption = "取费基数";
                column.Name = "BackoutBaseFee";
                column.DataType = typeof(String);
                // The base-fee column carries a data map from the global settings, so its cells
                // are tied to that map's entries.
                column.DataMapValue = GlobalVariables.Instance().GetBackouCollectRate();
                column.Visable = true;
                column.Editable = true;
                column.Width = 100;
                columnList.Add(column);

                column = new DefineColumn();
                column.Caption = "取费费率";
                column.Name = "BackoutRate";
                // Nullable decimal, so a rate cell can be left empty rather than forced to zero.
                column.DataType = typeof(Decimal?);
                column.Visable = true;
                column.Editable = true;
                column.Width = 60;
                columnList.Add(column);
            }
            else
            {
                column = new DefineColumn();
                column.Caption = "指标单位";
                column.Name = "Unit";
                column.DataType = typeof(String);
                column.Visable = true;
                column.Editable = true;
                column.Width = 60;
                columnList.Add(column);

                column = new DefineColumn();
                column.Caption = "指标数量";
                column.Name = "Amount";
                column.DataType = typeof(Decimal?);
                column.Visable = true;
                column.Editable = true;
                column.Width = 60;
                columnList.Add(column);
            }

            return columnList;
        }

        #endregion

        #region 控件和资源库显示，尺寸处理

        /// <summary>
        /// Only calls the base implementation; no extra setup happens on handle creation.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // RecreatingHandle is true when WinForms rebuilds the handle of a live control.
            // Returning here keeps the cleanup below for real destruction; otherwise child
            // controls would be disposed while the control is still in use.
            if (RecreatingHandle)
            {
                return;
            }
            if (m_pictureBoxHide != null)
            {
                // The click handler is detached before disposal, and the field is nulled so a
                // second pass skips this block.
                m_pictureBoxHide.Click -= this.PictureBoxHide_Click;
                m_pictureBoxHide.Dispose();
                m_pictureBoxHide = null;
            }

            // Removing a freshly created delegate works because removal matches on target and
            // method. Any exception from these removals is swallowed, so the disposal steps after
            // the try still run.
            try
            {
                m_ucResourceSelect.AddResourceDataEvent -= new AddResourceDataHandle(ucResourceSelect_AddResourceDataEvent);
                m_ucResourceSelect.AddLSMEvent -= new AddLSMHandle(this.ucResourceSelect_AddLSMEvent);
                m_ucResourceSelect.ReplaceLSMEvent -= new ReplaceLSMHandle(this.ucResourceSelect_ReplaceLSMEvent);
                m_ucResourceSelect.RemoveLSMEvent -= new RemoveLSMHandle(this.ucResourceSelect_RemoveLSMEvent);
                m_ucQuantityInfo.LSMValueChangeEvent -= new UserControlQuantityInfo.LSMValueChangeHandle(ucQuantityInfo_LSMValueChangeEvent);

                m_currentUICommand.OnActiveEvent -= new UIEventCommand.OnActivateEventHandler(m_UICommand_OnActiveEvent);
                m_currentUICommand.OnLeaveControlEvent -= new UIEventCommand.OnLeaveEventHandle(m_currentUICommand_OnLeaveControlEvent);
                RemoveAllEvent();
            }
            catch (Exception)
            {
            }

            // The resource panel is only detached from panelBottom and not disposed, since the
            // caller supplied it and may reuse it.
            if (m_ucResourceSelect != null)
            {
                this.panelBottom.Controls.Remove(m_ucResourceSelect);
            }
            m_ucResourceSelect = null;
            if (m_ucQuantityInfo != null)
            {
                // The info and detail controls were created by this control, so they are disposed
                // here, and nulling the fields makes a repeat pass harmless.
                m_ucQuantityInfo.Dispose();
                m_ucQuantityInfo = null;
            }
            if (m_ucQuantityDetail != null)
            {
                m_ucQuantityDetail.Dispose();
                m_ucQuantityDetail = null;
            }
            if (m_commonEdit != null)
            {
                // The shared edit helper is disposed last, after the controls it was given have
                // already been released.
                m_commonEdit.Dispose();
                m_commonEdit = null;
            }
        }

        #endregion
    }
}
