/*
 * Hosts a quantity-editing screen for a project: a catalog grid inside a tab control on the left,
 * a quantity tree grid on the right, and a resource-library panel below that can be hidden. Every
 * edit is wrapped in a command and handed to the CommandManager, whose observer repopulates both
 * grids and recomputes button states after each execute or undo, so most handlers here only build
 * and add a command. The project type and sub-project type decide which quantity table each tab
 * and grid shows; this is set once by the Load handler and again on every tab change. Toolbar
 * buttons and context-menu items share handlers, and their Enabled states are derived in
 * SetToolButtonEnable from the focused row and the m_UIEnable write flag. Most row-level business
 * logic is delegated to QuantityEditCommonFunction, which the constructor builds from the same
 * grid, project, command manager and panels.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Base.BaseSetting;
using UI.Project.CommonForm;
using Base.BaseData;
using Base.BaseInterface;
using Base.CustomControls;

using Model.ProjectModel; 
using Model.ResourceModel;
using Model.FeeTableModel;

using UI.ResourceManager;

using Business.Command;
using Business.CalculateFeeTable;
using Business.CalculateQuantity;

using C1.Win.C1FlexGrid;

namespace UI.Project.QuantityEdit
{
    public partial class UserControlProjectAmountEdit4ImpMain : BaseUserControl, IKeyDownResourcePanel
    {
        /// <summary>
        /// Signature for a request to locate a quantity entity, carrying a caption for the form
        /// that shows it and an optional LSM entity to show alongside it.
        /// </summary>
        public delegate void FindQuantityRecordEventHandler(QuantityBaseEntity qty, string formCaption, LSMEntity lsm = null);

        /// <summary>
        /// Set at the end of the Load handler. The constructor calls that handler directly and it
        /// is also subscribed to Load, so this flag makes the second call return at once instead of
        /// rebinding the grids and columns again.
        /// </summary>
        private bool m_isInit = false;
        private ProjectEntity m_project;
        /// <summary>
        /// Cell value captured in the quantity grid's BeforeEdit and passed to the shared AfterEdit
        /// logic as the value before the change.
        /// </summary>
        private object m_oldValue = null;
        /// <summary>
        /// Same role for the catalog grid: its AfterEdit compares against this value to skip
        /// unchanged edits and hands it to ChangeValueCommand as the value to restore on undo.
        /// </summary>
        private object m_catalogOldValue = null;
        /// <summary>
        /// Row index recorded in BeforeRowColChange, so RowColChange can tell a move to another row
        /// from a move between columns of the same row.
        /// </summary>
        private int m_rowIndex = 0;

        /// <summary>
        /// Receives completion notices from m_commandManager; its two handlers refresh both grids
        /// after every command execute or undo.
        /// </summary>
        private InvaidCommandObserver m_commandObserver;
        private UIEventCommand m_currentUICommand = null;
        /// <summary>
        /// Exposed so that outside code can activate this screen; activation reapplies the project
        /// lock and reloads the selected tab through m_UICommand_OnActiveEvent.
        /// </summary>
        public UIEventCommand CurrentUICommand
        {
            get { return m_currentUICommand; }
        } 

        /// <summary>
        /// Backing delegate for the explicit add and remove accessors of FindQuantityRecordEvent.
        /// </summary>
        private FindQuantityRecordEventHandler m_findQuantityRecordEvent;
        public event FindQuantityRecordEventHandler FindQuantityRecordEvent
        {
            add { m_findQuantityRecordEvent += value; }
            remove { m_findQuantityRecordEvent -= value; }
        }

        /// <summary>
        /// Right-hand tree grid holding the quantity rows of the selected table or catalog; nearly
        /// every edit, focus and enable check reads its FocusedNode.
        /// </summary>
        private C1FlexGridExtend<QuantityBaseEntity> m_c1FlexGridQuantity; 
        /// <summary>
        /// Left-hand grid shown inside the tab pages; it fills only catalog rows and is reparented
        /// to whichever tab page is selected.
        /// </summary>
        private C1FlexGridExtend<QuantityBaseEntity> m_c1FlexGridCatalog;
        /// <summary>
        /// Clickable label docked on splitterDown that toggles the resource panel; its Tag holds a
        /// ToolTip whose own Tag records whether the next click hides or shows.
        /// </summary>
        private Label m_pictureBoxHide = null;
        /// <summary>
        /// Height of panelBottom saved when it is hidden, so showing it again can hand panelTop
        /// exactly the space it had before.
        /// </summary>
        private int m_hideHeight = 0; 
        /// <summary>
        /// While false, collapses in the quantity grid do not repopulate the catalog grid. The
        /// expand-level handler holds it false during its bulk expand or collapse and sets it true
        /// afterwards, where it stays.
        /// </summary>
        private bool m_bSelectedDisplayLevel = false;
        /// <summary>
        /// Holds the undo and redo stacks; each edit in this control is added here as a command,
        /// and UndoCount and RedoCount drive the undo and redo buttons.
        /// </summary>
        private CommandManager m_commandManager = null;

        /// <summary>
        /// Shared editing logic. It keeps references to the quantity grid, project, command
        /// manager, resource panel and info panel, and the Load handler asks it for the right-hand
        /// columns, so it must exist before that handler first runs.
        /// </summary>
        private QuantityEditCommonFunction m_commonEdit = null;

        private UserControlQuantityInfo m_ucQuantityInfo;
        private UserControlQuantityDetail m_ucQuantityDetail;
        private UserControlResourceManager m_ucResourceSelect;

        /// <summary>
        /// True only when the project's password authority is READ_WRITE (set in SetFormLock);
        /// every editing action's Enabled state is combined with it.
        /// </summary>
        private bool m_UIEnable = true;

        /// <summary>
        /// The resource manager is supplied from outside, stored before InitializeComponent, later
        /// docked into panelBottom and unhooked again when the handle is destroyed. The grids are
        /// created, parented and wired before the helper objects, and m_commonEdit is built before
        /// the direct call to the Load handler because that handler needs its column list.
        /// </summary>
        public UserControlProjectAmountEdit4ImpMain(ProjectEntity project, UserControlResourceManager ucResource)
        {
            m_ucResourceSelect = ucResource;
            InitializeComponent();

            SetDoubleBuffered();

            m_project = project;
            m_commandObserver = new InvaidCommandObserver();
            m_commandObserver.OnExecuteComplete += new OnExecuteCompleteEventHandler(m_CommandObserver_OnExecuteComplete);
            m_commandObserver.OnUndoComplete += new OnUndoCompleteEventHandler(m_CommandObserver_OnUndoComplete);
            // The manager reports through this observer, so the observer's handlers are attached
            // before any command can be added.
            m_commandManager = new CommandManager(m_commandObserver);

            m_currentUICommand = new UIEventCommand();
            // Activating this command runs m_UICommand_OnActiveEvent, which reapplies the lock and
            // reloads the current tab.
            m_currentUICommand.OnActiveEvent += new UIEventCommand.OnActivateEventHandler(m_UICommand_OnActiveEvent);

            //左侧分部分项
            m_c1FlexGridQuantity = new C1FlexGridExtend<QuantityBaseEntity>(false, true, 4);
            m_c1FlexGridCatalog = new C1FlexGridExtend<QuantityBaseEntity>(false, false, 1);
            m_c1FlexGridQuantity.Parent = panelRightControl;
            // Cols.Frozen keeps the first six columns in place when the grid scrolls horizontally;
            // column 0 is hidden, as it is in the catalog grid.
            m_c1FlexGridQuantity.Cols.Frozen = 6;
            //隐藏实体数据列
            m_c1FlexGridQuantity.Cols[0].Visible = false; 
            
            // The catalog grid starts on the first tab page; C1TabControl_SelectedIndexChanged
            // moves it to the page that is shown.
            m_c1FlexGridCatalog.Parent = C1TabControlBuild;
            m_c1FlexGridCatalog.Cols[0].Visible = false; 

            // The quantity grid's edit, navigation, key and collapse events are routed to handlers
            // below, most of which delegate to m_commonEdit; RemoveAllEvent detaches the same set.
            m_c1FlexGridQuantity.AfterEdit += new RowColEventHandler(m_c1FlexGridQuantity_AfterEdit);
            m_c1FlexGridQuantity.UpdateDataEvent += new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridQuantity_UpdateDataEvent);
            m_c1FlexGridQuantity.EnterCell += new EventHandler(m_c1FlexGridQuantity_EnterCell);
            m_c1FlexGridQuantity.BeforeDoubleClick += new BeforeMouseDownEventHandler(m_c1FlexGridQuantity_BeforeDoubleClick);
            m_c1FlexGridQuantity.BeforeEdit += new RowColEventHandler(m_c1FlexGridQuantity_BeforeEdit);
            m_c1FlexGridQuantity.BeforeRowColChange += new RangeEventHandler(m_c1FlexGridQuantity_BeforeRowColChange);
            m_c1FlexGridQuantity.RowColChange += new EventHandler(m_c1FlexGridQuantity_RowColChange);
            m_c1FlexGridQuantity.SelChange += new EventHandler(m_c1FlexGridQuantity_SelChange);
            m_c1FlexGridQuantity.AfterCollapse += new RowColEventHandler(m_c1FlexGridQuantity_AfterCollapse);

            m_c1FlexGridQuantity.KeyUpEdit += new KeyEditEventHandler(m_c1FlexGridQuantity_KeyUpEdit);
            m_c1FlexGridQuantity.KeyDownEdit += new KeyEditEventHandler(m_c1FlexGridQuantity_KeyDownEdit);
            m_c1FlexGridQuantity.LeaveCell += new EventHandler(m_c1FlexGridQuantity_LeaveCell);
            m_c1FlexGridQuantity.GridChanged += new GridChangedEventHandler(m_c1FlexGridQuantity_GridChanged);
            // Right-clicking the quantity grid opens the designer's context menu, whose Opening
            // handler syncs its two check items with the focused row.
            m_c1FlexGridQuantity.ContextMenuStrip = this.contextMenuStrip;
            
            // The catalog grid turns its own edits into commands and rebinds the right grid when a
            // catalog row is clicked.
            m_c1FlexGridCatalog.UpdateDataEvent += new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridCatalog_UpdateDataEvent);
            m_c1FlexGridCatalog.MouseClick += new MouseEventHandler(m_c1FlexGridCatalog_MouseClick);
            m_c1FlexGridCatalog.AfterCollapse += new RowColEventHandler(m_c1FlexGridCatalog_AfterCollapse);
            m_c1FlexGridCatalog.AfterEdit += new RowColEventHandler(m_c1FlexGridCatalog_AfterEdit);
            m_c1FlexGridCatalog.BeforeEdit += new RowColEventHandler(m_c1FlexGridCatalog_BeforeEdit);

            contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(CombKeyMenuStrip_Opening);

            // Gives the vertical splitter between the catalog tabs and the quantity area its show
            // and hide behaviour.
            SplitterButton.AddShowHideEvent(splitterLeft);
            
            // Needs splitterDown from InitializeComponent, since the toggle label is added to that
            // splitter.
            SetResourceLibAutoHide();

            // A partition control is docked to fill panelTopLeft beside the tab control.
            UserControlProjectPartition ucPartlition = new UserControlProjectPartition();
            ucPartlition.Dock = DockStyle.Fill; 
            panelTopLeft.Controls.Add(ucPartlition);

            if (m_ucResourceSelect != null)
            {
               m_ucResourceSelect.Dock = DockStyle.Fill;
               panelBottom.Controls.Add(m_ucResourceSelect);
               m_ucResourceSelect.Init(227);
            }

            // Resource-library add and LSM requests arrive through these events; OnHandleDestroyed
            // unhooks them before the manager is taken out of panelBottom.
            m_ucResourceSelect.AddResourceDataEvent += new AddResourceDataHandle(ucResourceSelect_AddResourceDataEvent);
            m_ucResourceSelect.AddLSMEvent += new AddLSMHandle(ucResourceSelect_AddLSMEvent);
            m_ucResourceSelect.ReplaceLSMEvent += new ReplaceLSMHandle(ucResourceSelect_ReplaceLSMEvent);
            m_ucResourceSelect.RemoveLSMEvent += new RemoveLSMHandle(ucResourceSelect_RemoveLSMEvent);

            // The info panel is used for ration rows; its LSM value changes are forwarded to
            // m_commonEdit.LSMValueChange.
            m_ucQuantityInfo = new UserControlQuantityInfo();
            m_ucQuantityInfo.Dock = DockStyle.Fill;
            m_ucQuantityInfo.LSMValueChangeEvent += new UserControlQuantityInfo.LSMValueChangeHandle(ucQuantityInfo_LSMValueChangeEvent);

            // The detail panel is used for material, equipment, mixture-ratio and single-fee rows
            // and is always shown with editing off (see ShowQuantityInfo).
            m_ucQuantityDetail = new UserControlQuantityDetail();
            m_ucQuantityDetail.Dock = DockStyle.Fill; 

            // Built only after both grids, the resource panel and the info panel exist, because it
            // keeps references to all of them.
            m_commonEdit = new QuantityEditCommonFunction(m_c1FlexGridQuantity, m_project, m_commandManager, m_ucResourceSelect, m_ucQuantityInfo);
                              
            this.Load += new EventHandler(ProjectAmountEditMain_Load);
            // Calling the handler here binds the grids before the control is first shown; when the
            // Load event fires later, m_isInit makes the handler return immediately.
            ProjectAmountEditMain_Load(null, null);
        }

        /// <summary>
        /// 初始化左边的分部分项C1FlexGrid
        /// </summary>
        /// <param name="specialityType">专业类型</param>
        private List<DefineColumn> InitialLeftColumn(DefineEnum.SpecialityType specialityType)
        {
            // Builds three catalog columns whose Name values match the keys written in
            // m_c1FlexGridCatalog_UpdateDataEvent and the FeeTableID test in the catalog AfterEdit
            // handler; only the code column is read-only.
            List<DefineColumn> leftColumnList = new List<DefineColumn>();  
            DefineColumn defineColumn = null;

            defineColumn = new DefineColumn();
            defineColumn.Caption = "序号";
            defineColumn.Name = "Code";
            defineColumn.DataType = typeof(string);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 40;
            leftColumnList.Add(defineColumn);
             
            defineColumn = new DefineColumn();
            defineColumn.Caption = "项目名称";
            defineColumn.Name = "Name";
            defineColumn.DataType = typeof(string);
            defineColumn.Visable = true;
            defineColumn.Editable = true;
            defineColumn.Width = 150;
            leftColumnList.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "取费表";
            defineColumn.Name = "FeeTableID";
            defineColumn.DataType = typeof(string);
            // The fee-table column becomes a mapped drop-down built from the project's collect-fee
            // list for the given speciality, which is why the tab handler rebuilds this column
            // list each time the speciality changes.
            defineColumn.DataMapValue = QuantityEditCommon.GetCollectFeeList(m_project, specialityType);
            defineColumn.Visable = true;
            defineColumn.Editable = true;
            defineColumn.Width = 100;
            leftColumnList.Add(defineColumn);
             
            return leftColumnList;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Tears down event links and owned panels once the handle is gone for good.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // A handle recreation also destroys the handle; returning here keeps all wiring in
            // place for the new handle.
            if (RecreatingHandle)
            {
                return;
            }

            // Exceptions raised while unhooking are swallowed so the removal and disposal steps
            // below still run.
            try
            {
                RemoveAllEvent();

                m_ucResourceSelect.AddResourceDataEvent -= new AddResourceDataHandle(ucResourceSelect_AddResourceDataEvent);
                m_ucResourceSelect.AddLSMEvent -= new AddLSMHandle(ucResourceSelect_AddLSMEvent);
                m_ucResourceSelect.ReplaceLSMEvent -= new ReplaceLSMHandle(ucResourceSelect_ReplaceLSMEvent);
                m_ucResourceSelect.RemoveLSMEvent -= new RemoveLSMHandle(ucResourceSelect_RemoveLSMEvent);
                m_ucQuantityInfo.LSMValueChangeEvent -= new UserControlQuantityInfo.LSMValueChangeHandle(ucQuantityInfo_LSMValueChangeEvent);

                m_currentUICommand.OnActiveEvent -= new UIEventCommand.OnActivateEventHandler(m_UICommand_OnActiveEvent);
            }
            catch (Exception)
            {
            }

            // Removing the externally supplied resource manager from panelBottom takes it out of
            // this control's child collection, so it is not disposed along with this control.
            if (m_ucResourceSelect != null)
            {
                this.panelBottom.Controls.Remove(m_ucResourceSelect);
            }
            m_ucResourceSelect = null;

            // The toggle label, the two info panels and the editing helper are created by this
            // control, so it disposes them and clears the fields.
            if (m_pictureBoxHide != null)
            {
                m_pictureBoxHide.Click -= new EventHandler(PictureBoxHide_Click);
                m_pictureBoxHide.Dispose();
                m_pictureBoxHide = null;
            }

            if (m_ucQuantityInfo != null)
            {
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
                m_commonEdit.Dispose();
                m_commonEdit = null;
            }
        }

        /// <summary>
        /// Detaches handlers attached in the constructor, in InitializeComponent and in
        /// SetResourceLibAutoHide, including the Load handler. Delegate removal matches by target
        /// and method, so the new delegate instances built on each line remove the ones added
        /// earlier.
        /// </summary>
        private void RemoveAllEvent()
        {
            try
            {
                m_commandObserver.OnExecuteComplete -= new OnExecuteCompleteEventHandler(m_CommandObserver_OnExecuteComplete);
                m_commandObserver.OnUndoComplete -= new OnUndoCompleteEventHandler(m_CommandObserver_OnUndoComplete);
                m_currentUICommand.OnActiveEvent -= new UIEventCommand.OnActivateEventHandler(m_UICommand_OnActiveEvent);
                m_c1FlexGridQuantity.AfterEdit -= new RowColEventHandler(m_c1FlexGridQuantity_AfterEdit);
                m_c1FlexGridQuantity.UpdateDataEvent -= new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridQuantity_UpdateDataEvent);
                m_c1FlexGridQuantity.EnterCell -= new EventHandler(m_c1FlexGridQuantity_EnterCell);
                m_c1FlexGridQuantity.BeforeDoubleClick -= new BeforeMouseDownEventHandler(m_c1FlexGridQuantity_BeforeDoubleClick);
                m_c1FlexGridQuantity.BeforeEdit -= new RowColEventHandler(m_c1FlexGridQuantity_BeforeEdit);
                m_c1FlexGridQuantity.BeforeRowColChange -= new RangeEventHandler(m_c1FlexGridQuantity_BeforeRowColChange);
                m_c1FlexGridQuantity.RowColChange -= new EventHandler(m_c1FlexGridQuantity_RowColChange);
                m_c1FlexGridQuantity.SelChange -= new EventHandler(m_c1FlexGridQuantity_SelChange);
                m_c1FlexGridQuantity.AfterCollapse -= new RowColEventHandler(m_c1FlexGridQuantity_AfterCollapse);

                m_c1FlexGridQuantity.KeyUpEdit -= new KeyEditEventHandler(m_c1FlexGridQuantity_KeyUpEdit);
                m_c1FlexGridQuantity.KeyDownEdit -= new KeyEditEventHandler(m_c1FlexGridQuantity_KeyDownEdit);
                m_c1FlexGridQuantity.LeaveCell -= new EventHandler(m_c1FlexGridQuantity_LeaveCell);
                m_c1FlexGridQuantity.GridChanged -= new GridChangedEventHandler(m_c1FlexGridQuantity_GridChanged);
                m_c1FlexGridCatalog.UpdateDataEvent -= new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridCatalog_UpdateDataEvent);
                m_c1FlexGridCatalog.MouseClick -= new MouseEventHandler(m_c1FlexGridCatalog_MouseClick);
                m_c1FlexGridCatalog.AfterCollapse -= new RowColEventHandler(m_c1FlexGridCatalog_AfterCollapse);
                m_c1FlexGridCatalog.AfterEdit -= new RowColEventHandler(m_c1FlexGridCatalog_AfterEdit);
                m_c1FlexGridCatalog.BeforeEdit -= new RowColEventHandler(m_c1FlexGridCatalog_BeforeEdit);

                contextMenuStrip.Opening -= new System.ComponentModel.CancelEventHandler(CombKeyMenuStrip_Opening);

                m_ucResourceSelect.AddResourceDataEvent -= new AddResourceDataHandle(ucResourceSelect_AddResourceDataEvent);
                m_ucResourceSelect.AddLSMEvent -= new AddLSMHandle(ucResourceSelect_AddLSMEvent);
                m_ucResourceSelect.ReplaceLSMEvent -= new ReplaceLSMHandle(ucResourceSelect_ReplaceLSMEvent);
                m_ucResourceSelect.RemoveLSMEvent -= new RemoveLSMHandle(ucResourceSelect_RemoveLSMEvent);
                m_ucQuantityInfo.LSMValueChangeEvent -= new UserControlQuantityInfo.LSMValueChangeHandle(ucQuantityInfo_LSMValueChangeEvent);

                m_pictureBoxHide.Click -= new EventHandler(PictureBoxHide_Click);

                m_c1FlexGridQuantity.AfterCollapse -= new RowColEventHandler(m_c1FlexGridQuantity_AfterCollapse);

                this.MenuItemAddRation.Click -= new EventHandler(MenuItemAddRation_Click);
                this.MenuItemAddMaterial.Click -= new EventHandler(MenuItemAddMaterial_Click);
                this.MenuItemAddEquipment.Click -= new EventHandler(MenuItemAddEquipment_Click);
                this.MenuItemAddIndependent.Click -= new EventHandler(MenuItemAddIndependent_Click);
                this.CMenuItemAddParentAmount.Click -= new EventHandler(CMenuItemAddParentAmount_Click);
                this.CMenuItemDivideUnit.Click -= new EventHandler(CMenuItemDivideUnit_Click);
                this.CMenuItemAdjustLsmRate.Click -= new EventHandler(CMenuItemAdjustLsmRate_Click);
                this.CMenuItemAdjust.Click -= new EventHandler(CMenuItemAdjust_Click);
                this.CMenuItemCut.Click -= new EventHandler(CMenuItemCut_Click);
                this.CMenuItemCopy.Click -= new EventHandler(CMenuItemCopy_Click);
                this.CMenuItemPaste.Click -= new EventHandler(CMenuItemPaste_Click);
                this.CMenuItemDel.Click -= new EventHandler(CMenuItemDel_Click);
                this.CMenuItemRestore.Click -= new EventHandler(CMenuItemRestore_Click);
                this.CMenuItemMoveUp.Click -= new EventHandler(CMenuItemMoveUp_Click);
                this.CMenuItemMoveDown.Click -= new EventHandler(CMenuItemMoveDown_Click);

                this.c1ButtonUndo.Click -= new EventHandler(c1ButtonUndo_Click);
                this.c1ButtonRedo.Click -= new EventHandler(c1ButtonRedo_Click);
                this.cbtMoveUp.Click -= new EventHandler(cbtMoveUp_Click);
                this.cbtMoveDown.Click -= new EventHandler(cbtMoveDown_Click);
                this.cbtDelete.Click -= new EventHandler(cbtDelete_Click);
                this.cbtCut.Click -= new EventHandler(cbtCut_Click);
                this.cbtCopy.Click -= new EventHandler(cbtCopy_Click);
                this.cbtPaste.Click -= new EventHandler(cbtPaste_Click);
                this.cbtRecover.Click -= new EventHandler(cbtRecover_Click);
                this.dropDownButtonExpand.DropDownItemClicked -= new ToolStripItemClickedEventHandler(dropDownButtonExpand_DropDownItemClicked);

                C1TabControl.SelectedIndexChanged -= new EventHandler(C1TabControl_SelectedIndexChanged);

                this.Load -= new EventHandler(ProjectAmountEditMain_Load);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Runs after every executed command: m_commonEdit applies follow-up business updates
        /// first, then both grids are repopulated from their current sources and the button states
        /// recomputed. Handlers that add commands rely on this and do not refresh the grids
        /// themselves.
        /// </summary>
        private void m_CommandObserver_OnExecuteComplete(ICommand command)
        {
            m_commonEdit.OnExecuteComplete(command); //处理一些值修改执行后的业务
             
            this.m_c1FlexGridQuantity.Populate(false, true);
            this.m_c1FlexGridCatalog.Populate(false, true);
            SetToolButtonEnable();
        }

        /// <summary>
        /// Mirror of the execute handler for undo, with the same refresh sequence after a command
        /// is reverted.
        /// </summary>
        private void m_CommandObserver_OnUndoComplete(ICommand command)
        {
            m_commonEdit.OnUndoComplete(command);  //处理一些值修改后的业务

            this.m_c1FlexGridQuantity.Populate(false, true);
            this.m_c1FlexGridCatalog.Populate(false, true);
            SetToolButtonEnable();
        }

        private void ProjectAmountEditMain_Load(object sender, EventArgs e)
        {
            if (m_isInit)
            {
                return;
            }
            else
            {
                // panelTop gets 70 percent of its parent's height; with the designer height of 700
                // that is Convert.ToInt32(490.0) = 490, leaving the 16-high splitterDown and a
                // 194-high panelBottom.
                this.panelTop.Height = Convert.ToInt32(this.panelTop.Parent.Height * 0.7);

                // IMP projects pick a table by sub-project type; all other types use
                // MainQuantityTable. For cable, overhead-line and main projects the first tab is
                // renamed and the page at index 1 is detached by clearing its Parent; for cables
                // and overhead lines the next line then renames whichever page sits at index 1
                // after that removal.
                if (this.m_project.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.IMP)
                {
                    if (this.m_project.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.CABLES)
                    {
                        m_c1FlexGridCatalog.CustomSource = m_project.CablesQuantityTable;
                        m_c1FlexGridQuantity.CustomSource = m_project.CablesQuantityTable;
                        m_c1FlexGridCatalog.ColumnList = InitialLeftColumn(DefineEnum.SpecialityType.CABLES);
                        C1TabControl.TabPages[0].Text = "电缆工程量";
                        C1TabControl.TabPages[1].Parent = null;
                        C1TabControl.TabPages[1].Text = "拆除工程量";
                    }
                    else if (this.m_project.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.OVERHEADLINES)
                    {
                        m_c1FlexGridCatalog.CustomSource = m_project.OverheadLinesQuantityTable;
                        m_c1FlexGridCatalog.ColumnList = InitialLeftColumn(DefineEnum.SpecialityType.OVERHEADLINES);
                        m_c1FlexGridQuantity.CustomSource = m_project.OverheadLinesQuantityTable;
                        C1TabControl.TabPages[0].Text = "架空工程量";
                        C1TabControl.TabPages[1].Parent = null;
                        C1TabControl.TabPages[1].Text = "拆除工程量";
                    }
                    else
                    {
                        // Build sub-projects keep their three tabs; the tab handler swaps in the
                        // install or removal table when another tab is chosen.
                        m_c1FlexGridQuantity.CustomSource = m_project.BuildQuantityTable;
                        m_c1FlexGridCatalog.CustomSource = m_project.BuildQuantityTable;
                        m_c1FlexGridCatalog.ColumnList = InitialLeftColumn(DefineEnum.SpecialityType.BUILD);
                    }
                }
                else
                {
                    m_c1FlexGridCatalog.CustomSource = m_project.MainQuantityTable;
                    m_c1FlexGridCatalog.ColumnList = InitialLeftColumn(DefineEnum.SpecialityType.MAIN);
                    m_c1FlexGridQuantity.CustomSource = m_project.MainQuantityTable;
                    C1TabControl.TabPages[0].Text = "检修工程量";
                    C1TabControl.TabPages[1].Parent = null;
                    // The line is repeated, detaching the page found at index 1 a second time.
                    C1TabControl.TabPages[1].Parent = null;
                }

                // The right-hand columns come from m_commonEdit, which is why it had to be built
                // before the constructor's direct call to this handler.
                m_c1FlexGridQuantity.ColumnList = m_commonEdit.InitialRightColumn();
                m_c1FlexGridQuantity.InitialControl(true);
                m_c1FlexGridCatalog.InitialControl(true);

                // Computes the initial button states from the focused row and m_UIEnable before
                // the grid styling is applied.
                SetToolButtonEnable();

                C1FlexGridHelper.SetStyle(m_c1FlexGridQuantity);
                C1FlexGridHelper.UnlockColPosition(m_c1FlexGridQuantity);

                m_isInit = true;
            }
        }

        /// <summary>
        /// Before the context menu appears, the two check items are set from the focused entity's
        /// HasParentAmount and IsDivideUnit flags, so the ticks reflect that row rather than the
        /// designer default of checked.
        /// </summary>
        void CombKeyMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            QuantityBaseEntity curAmount = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (curAmount == null) return;
            CMenuItemAddParentAmount.Checked = curAmount.HasParentAmount;
            CMenuItemDivideUnit.Checked = curAmount.IsDivideUnit;
        }

        #region 隐藏显示窗口
        /// <summary>
        /// 初始化PictureBoxHide控件
        /// </summary>
        private void SetResourceLibAutoHide() 
        { 
            // Builds the toggle label. State is kept as strings: the ToolTip stored in the label's
            // Tag carries "hide" or "display" in its own Tag, and PictureBoxHide_Click flips
            // between the two.
            m_pictureBoxHide = new Label();
            m_pictureBoxHide.Size = new System.Drawing.Size(140, 30);
            m_pictureBoxHide.Image = SystemPath.ImageList1212.Images["downhide.png"];
            m_pictureBoxHide.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_pictureBoxHide.Cursor = Cursors.Hand;
            // Docked right inside splitterDown, so the toggle sits at the right end of the
            // horizontal splitter bar.
            m_pictureBoxHide.Dock = DockStyle.Right;
            m_pictureBoxHide.Text = "  隐藏资源库[F6]";
            m_pictureBoxHide.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            m_pictureBoxHide.ForeColor = Color.Black;
            m_pictureBoxHide.TextAlign = ContentAlignment.MiddleRight;
            
            splitterDown.Controls.Add(m_pictureBoxHide); 

            m_pictureBoxHide.Click += new EventHandler(PictureBoxHide_Click); 

            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(m_pictureBoxHide, "隐藏资源库");
            toolTip.Tag = "hide";
            m_pictureBoxHide.Tag = toolTip;
        }

        /// <summary>
        /// 隐藏或显示窗口
        /// </summary>
        private void PictureBoxHide_Click(object sender, EventArgs e)
        {
            // Finds panelTop and panelBottom by Name among the controls of the splitter's parent,
            // so it depends on the designer names and on the label staying inside splitterDown.
            Label picture = sender as Label;
            Control panelTop = null;
            Control panelBottom = null;

            Splitter splitterDown = picture.Parent as Splitter;
            Control formBase = splitterDown.Parent;

            foreach (Control control in formBase.Controls)
            { 
                if (!control.Equals(splitterDown) && control.Name.Equals("panelBottom"))
                    panelBottom = control;

                if (!control.Equals(splitterDown) && control.Name.Equals("panelTop"))
                    panelTop = control;
            }

            if (panelBottom != null)
            { 
                ToolTip toolTip = picture.Tag as ToolTip;

                // Hiding records panelBottom's height, hides it, docks the splitter to the bottom
                // and gives panelTop all remaining space; with a 700-high control and a 16-high
                // splitter, panelTop becomes 684.
                if (toolTip.Tag.ToString().Equals("hide"))
                {
                    toolTip.Tag = "display";
                    picture.Image = SystemPath.ImageList1212.Images["updisplay.png"]; 
                    toolTip.SetToolTip(picture, "显示资源库");
                    picture.Text = "  显示资源库[F6]";
                     
                    m_hideHeight = panelBottom.Height;
                    panelBottom.Visible = false;
                     
                    splitterDown.Dock = DockStyle.Bottom;
                    panelTop.Height = panelTop.Parent.Height - splitterDown.Height; 
                }
                else
                {
                    // Showing docks the splitter back to the top and gives panelTop the parent
                    // height minus the splitter and the saved height; with 700, 16 and a saved
                    // 194, panelTop returns to 490.
                    toolTip.Tag = "hide";
                    picture.Image = SystemPath.ImageList1212.Images["downhide.png"];                    
                    toolTip.SetToolTip(picture, "隐藏资源库");
                    picture.Text = "  隐藏资源库[F6]";

                    splitterDown.Dock = DockStyle.Top; 
                    panelBottom.Visible = true;
                    panelTop.Height = panelTop.Parent.Height - splitterDown.Height - m_hideHeight; 
                }
            }
        }
        #endregion

        #region cbt开头的是工具按钮
        /// <summary>
        /// Move up and move down pass false to the shared helper; the context-menu items reach the
        /// helper through these same handlers.
        /// </summary>
        private void cbtMoveUp_Click(object sender, EventArgs e)
        {
            m_commonEdit.MoveUp(false);
        }

        private void cbtMoveDown_Click(object sender, EventArgs e)
        {
            m_commonEdit.MoveDown(false);
        }

        private void cbtDelete_Click(object sender, EventArgs e)
        {
            m_commonEdit.DeleteQuantity();
        }

        /// <summary>
        /// Cut and copy write to a storage slot chosen by project type, IMP or main, and paste and
        /// GetPasteEnable read back from the same slot, so within this control items stay with the
        /// kind of project they came from.
        /// </summary>
        private void cbtCut_Click(object sender, EventArgs e)
        {
            if (this.m_project.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.IMP)
            {
                m_commonEdit.CutQuantity(DataStorageManage.STORE_IMP_QUANTITY);
            }
            else
            {
                m_commonEdit.CutQuantity(DataStorageManage.STORE_MAIN_QUANTITY);
            }
        }

        private void cbtCopy_Click(object sender, EventArgs e)
        {
            if (this.m_project.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.IMP)
            {
                m_commonEdit.CopyQuantity(DataStorageManage.STORE_IMP_QUANTITY);
            }
            else
            {
                m_commonEdit.CopyQuantity(DataStorageManage.STORE_MAIN_QUANTITY);
            }

            // Copying changes the storage that GetPasteEnable reads, so the buttons are recomputed
            // straight away and paste can become enabled.
            SetToolButtonEnable();
        }

        /// <summary>
        /// Pastes clones of the stored quantities at the focused row as one BatchAddCommand.
        /// </summary>
        private void cbtPaste_Click(object sender, EventArgs e)
        { 
            DataStorageItem item = null;

            if (this.m_project.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.IMP)
            {
                item = DataStorageManage.GetDataStorage(DataStorageManage.STORE_IMP_QUANTITY);
            }
            else
            {
                item = DataStorageManage.GetDataStorage(DataStorageManage.STORE_MAIN_QUANTITY);
            }

            QuantityBaseEntity curRow = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            List<QuantityBaseEntity> pasteList = QuantityEditCommon.GetQuantityFromStorage(item);
            List<QuantityBaseEntity> list = new List<QuantityBaseEntity>();

            // Each stored entity is cloned, its marks cleared and its children attached to this
            // project, so repeated pastes of the same block each insert fresh entities.
            foreach (QuantityBaseEntity qty in pasteList)
            {
                QuantityBaseEntity newQty = qty.Clone() as QuantityBaseEntity;
                m_commonEdit.ClearMark(newQty);
                m_commonEdit.SetChildrenProject(newQty, m_project);
                list.Add(newQty);
            }

            // Single-fee codes in the block follow the speciality of the focused catalog, or of
            // the focused row's parent when a quantity row is focused.
            m_commonEdit.SetSingleFeeCodeInList4ImpMain(list, curRow.TypeID == DefineEnum.QuantityType.CATALOG ? curRow.SpecialityType : curRow.Parent.SpecialityType);
            // The paste button and its menu item are enabled only when GetPasteEnable found at
            // least one stored item, which is what keeps index 0 in range here.
            QuantityBaseEntity firstQty = list[0]; 

            // Only the first item's type is tested against bill and combination.
            if (firstQty.TypeID == DefineEnum.QuantityType.BILL || firstQty.TypeID == DefineEnum.QuantityType.COMBINATION)
            {
                PopMessage.PopupMessage("此处不能粘贴组合件或清单！");
            }
            else
            {
                // On a catalog row the block is added with the flag true, and only on a last-level
                // catalog. Under a mixture-ratio parent a block is accepted only if its first item
                // is a material. Anywhere else the block is added relative to the focused row with
                // the flag false.
                if (curRow.TypeID == DefineEnum.QuantityType.CATALOG)
                {
                    if (curRow.IsLastCatalog())
                    {
                        BatchAddCommand<QuantityBaseEntity> cmd = new BatchAddCommand<QuantityBaseEntity>(list, curRow, true); 
                        m_commandManager.AddCommand(cmd);
                    }
                    else
                    {
                        PopMessage.PopupMessage("只能在最小级项目划分下添加工程量！");
                        return;
                    }
                }
                else
                { 
                    if (curRow.Parent.TypeID == DefineEnum.QuantityType.MIXTURERATIO)
                    {
                        if (firstQty.TypeID == DefineEnum.QuantityType.MATERIAL)
                        {
                            BatchAddCommand<QuantityBaseEntity> cmd = new BatchAddCommand<QuantityBaseEntity>(list, curRow, false);
                            m_commandManager.AddCommand(cmd);
                        }
                        else
                        {
                            PopMessage.PopupMessage("不能在配合比下粘贴该工程量！");
                            return;
                        }
                    }
                    else
                    {
                        BatchAddCommand<QuantityBaseEntity> cmd = new BatchAddCommand<QuantityBaseEntity>(list, curRow, false);
                        m_commandManager.AddCommand(cmd);
                    }
                }

                // Catalog names are then set on the new entities and the first pasted entity is
                // looked up in the grid to focus it.
                QuantityEditCommon.SetQuantityCatalogName(list);
                m_c1FlexGridQuantity.FindRowByUserData(firstQty);
            }
        }

        /// <summary>
        /// The cast to RationEntity relies on GetRationRestoreEnable, which enables this button and
        /// its menu item only for editable ration rows; ReplaceQuantityByCode receives the ration's
        /// own code.
        /// </summary>
        private void cbtRecover_Click(object sender, EventArgs e)
        {
            QuantityBaseEntity qty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            m_commonEdit.ReplaceQuantityByCode(qty, (qty as RationEntity).RationCode);
        }

        /// <summary>
        /// Undo and redo each step one command; their buttons are enabled only while the matching
        /// count is above zero and the project is writable.
        /// </summary>
        private void c1ButtonUndo_Click(object sender, EventArgs e)
        {
            m_commandManager.Undo(1);
        }

        private void c1ButtonRedo_Click(object sender, EventArgs e)
        {
            m_commandManager.Redo(1);
        }
        #endregion
         
        #region 展开分部分项
        /// <summary>
        /// m_bSelectedDisplayLevel is held false while the helper expands or collapses the quantity
        /// grid to the chosen level, so each collapse does not repopulate the catalog grid; one
        /// Populate follows instead. The flag then stays true, so later manual collapses keep the
        /// catalog grid in step.
        /// </summary>
        private void dropDownButtonExpand_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            m_bSelectedDisplayLevel = false;
            m_commonEdit.ShowLevelDropDownClick(sender, e);
            m_bSelectedDisplayLevel = true;
            m_c1FlexGridCatalog.Populate(false, true);
        }

        #endregion
         
        /// <summary>
        /// Activation reapplies the write lock for the current password authority and reloads the
        /// selected tab's tables through the tab handler.
        /// </summary>
        private void m_UICommand_OnActiveEvent()
        {
            SetFormLock(m_project);
            C1TabControl_SelectedIndexChanged(null, null);
        } 

        private void m_c1FlexGridQuantity_BeforeEdit(object sender, RowColEventArgs e)
        {
            // The old value is captured before the null check, so AfterEdit always receives the
            // value from the start of this edit; the edit is then cancelled on rows whose entity
            // is not Editable.
            m_oldValue = m_c1FlexGridQuantity.GetData(e.Row, e.Col);
            if (m_c1FlexGridQuantity.FocusedNode == null) return;

            QuantityBaseEntity curQty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (!curQty.Editable)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The grid handlers below delegate to m_commonEdit and write any exception to the log
        /// instead of letting it escape from the grid event.
        /// </summary>
        private void m_c1FlexGridQuantity_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                m_commonEdit.C1FlexGrid_AfterEdit(e, m_oldValue, true);
            }
            catch (Exception err)
            {
                PopMessage.WriteLog(err);
            }
        }
         
        private void m_c1FlexGridQuantity_KeyUpEdit(object sender, KeyEditEventArgs e)
        {
            try
            {
                // The editor's current text and the grid's parent panel are passed along with the
                // key event.
                m_commonEdit.C1FlexGrid_KeyUpEdit(sender, e, this.m_c1FlexGridQuantity.Editor.Text, m_c1FlexGridQuantity.Parent);
            }
            catch (Exception err)
            {
                PopMessage.WriteLog(err);
            }
        }

        private void m_c1FlexGridQuantity_KeyDownEdit(object sender, KeyEditEventArgs e)
        {
            try
            {
                m_commonEdit.C1FlexGrid_KeyDownEdit(sender, e);  
            }
            catch (Exception err)
            {
                PopMessage.WriteLog(err);
            }
        }

        private void m_c1FlexGridQuantity_LeaveCell(object sender, EventArgs e)
        {
            try
            {
                m_commonEdit.C1FlexGrid_LeaveCell(sender, e);
            }
            catch (Exception err)
            {
                PopMessage.WriteLog(err);
            }
        }
         
        private void m_c1FlexGridQuantity_GridChanged(object sender, GridChangedEventArgs e)
        {
            try
            {
                m_commonEdit.C1FlexGrid_GridChanged(sender, e);
            }
            catch (Exception err)
            {
                PopMessage.WriteLog(err);
            }
        }

        /// <summary>
        /// Stores the catalog cell value so the AfterEdit handler can compare and undo against it.
        /// </summary>
        private void m_c1FlexGridCatalog_BeforeEdit(object sender, RowColEventArgs e)
        {
            m_catalogOldValue = m_c1FlexGridCatalog.GetData(e.Row, e.Col);
        }

        /// <summary>
        /// Catalog edits become commands: a changed fee table becomes a
        /// CatalogChangeCollectFeeCommand with the new value as a string, and any other column a
        /// ChangeValueCommand keyed by the column name with old and new values.
        /// </summary>
        private void m_c1FlexGridCatalog_AfterEdit(object sender, RowColEventArgs e)
        {
            string colName = m_c1FlexGridCatalog.Cols[e.Col].Name;
            QuantityBaseEntity curQty = m_c1FlexGridCatalog.FocusedNode.UserData as QuantityBaseEntity;
            object value = m_c1FlexGridCatalog.GetData(e.Row, e.Col);

            // The static Equals treats two nulls as equal and compares boxed values by value, so
            // choosing the same fee table again or retyping the same name adds nothing to the undo
            // stack.
            if (Equals(m_catalogOldValue, value)) return;

            if (colName == "FeeTableID")
            {
                CatalogChangeCollectFeeCommand<QuantityBaseEntity> cmd = new CatalogChangeCollectFeeCommand<QuantityBaseEntity>(curQty, value.ToString());
                m_commandManager.AddCommand(cmd);
            }
            else
            {
                CommonChangeValueOperation changeOperation = new CommonChangeValueOperation();
                ChangeValueCommand cmd = new ChangeValueCommand(changeOperation, curQty, colName, m_catalogOldValue, value);

                m_commandManager.AddCommand(cmd);
            }

            // Adding the command repopulates both grids through the observer, so the catalog
            // grid's row is set back to the edited one afterwards.
            this.m_c1FlexGridCatalog.Row = e.Row;
        }

        private bool m_c1FlexGridQuantity_UpdateDataEvent(QuantityBaseEntity curQty, Row newRow)
        {
            // Filling rows for the right grid is left to the shared helper, and its result is
            // passed back to the grid unchanged.
            return m_commonEdit.C1FlexGrid_UpdateValue(curQty, newRow, true, false);
        }

        private bool m_c1FlexGridCatalog_UpdateDataEvent(QuantityBaseEntity curQty, Row newRow)
        {
            // Fills a catalog-grid row from a catalog entity and returns false for null input or
            // for any entity that is not a catalog, so only catalog entries are written into this
            // grid.
            if (curQty == null || newRow == null) return false;

            if (curQty.TypeID != DefineEnum.QuantityType.CATALOG) return false;

            // Column 0, hidden in the constructor, receives the grid's current row count minus
            // one; if the grid holds four rows at that moment, it gets 3.
            newRow[0] = m_c1FlexGridCatalog.Rows.Count - 1;
            newRow["Code"] = curQty.Code;
            newRow["Name"] = curQty.Name;
            newRow["FeeTableID"] = (curQty as CatalogEntity).FeeTableID;

            // The row image comes from the shared helper using the same entity.
            m_commonEdit.SetQuantityEditImage(m_c1FlexGridCatalog, newRow, curQty);

            return true;
        }

        /// <summary>
        ///  手动刷新工程量等，点击左侧分部分项列表，右侧显示相关工程量
        /// </summary>   
        private void m_c1FlexGridCatalog_MouseClick(object sender, MouseEventArgs e)
        {
            // Switches the right grid's source from a whole table to the clicked catalog entity,
            // repopulates it and recomputes the buttons for the new focus.
            if (m_c1FlexGridCatalog.FocusedNode == null) return;

            QuantityBaseEntity curQty = m_c1FlexGridCatalog.FocusedNode.UserData as QuantityBaseEntity;
            if (curQty == null) return;

            this.m_c1FlexGridQuantity.CustomSource = curQty;
            this.m_c1FlexGridQuantity.Populate(false, true);

            SetToolButtonEnable();
        }

        /// <summary>
        /// Picks the table by the selected tab's Text rather than its index, because Load renames
        /// and detaches pages for cable, overhead-line and main projects; both removal captions
        /// share one branch. Each case rebinds and repopulates the right grid, then gives the
        /// catalog grid columns for that speciality, the same table, a Populate and its new parent
        /// page.
        /// </summary>
        private void C1TabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The collapse handler is detached while the grids are repopulated and reattached at
            // the end, so collapse events raised during the rebinding are not handled.
            this.m_c1FlexGridQuantity.AfterCollapse -= new RowColEventHandler(m_c1FlexGridQuantity_AfterCollapse);

            switch (C1TabControl.SelectedTab.Text)
            {
                case "建筑":
                    m_c1FlexGridQuantity.CustomSource = m_project.BuildQuantityTable;
                    m_c1FlexGridQuantity.Populate(false, true);

                    m_c1FlexGridCatalog.ColumnList = InitialLeftColumn(DefineEnum.SpecialityType.BUILD);
                    m_c1FlexGridCatalog.CustomSource = m_project.BuildQuantityTable;
                    m_c1FlexGridCatalog.Populate(true, true);
                    m_c1FlexGridCatalog.Parent = C1TabControlBuild;
                    break;
                case "安装":
                    m_c1FlexGridQuantity.CustomSource = m_project.InstallQuantityTable;
                    m_c1FlexGridQuantity.Populate(false, true);

                    m_c1FlexGridCatalog.ColumnList = InitialLeftColumn(DefineEnum.SpecialityType.INSTALL);
                    m_c1FlexGridCatalog.CustomSource = m_project.InstallQuantityTable;
                    m_c1FlexGridCatalog.Populate(true, true);
                    m_c1FlexGridCatalog.Parent = C1TabControlInstall;
                    break;
                case "拆除":
                case "拆除工程量":
                    m_c1FlexGridQuantity.CustomSource = m_project.BackoutQuantityTable;
                    m_c1FlexGridQuantity.Populate(false, true);

                    m_c1FlexGridCatalog.ColumnList = InitialLeftColumn(DefineEnum.SpecialityType.BACKOUT);
                    m_c1FlexGridCatalog.CustomSource = m_project.BackoutQuantityTable;
                    m_c1FlexGridCatalog.Populate(true, true);
                    m_c1FlexGridCatalog.Parent = C1TabControlBackout;
                    break;
                // Cable and overhead-line tables reuse the first tab page, which Load renamed for
                // them.
                case "电缆工程量":
                    m_c1FlexGridQuantity.CustomSource = m_project.CablesQuantityTable;
                    m_c1FlexGridQuantity.Populate(false, true);

                    m_c1FlexGridCatalog.ColumnList = InitialLeftColumn(DefineEnum.SpecialityType.CABLES);
                    m_c1FlexGridCatalog.CustomSource = m_project.CablesQuantityTable;
                    m_c1FlexGridCatalog.Populate(true, true);
                    m_c1FlexGridCatalog.Parent = C1TabControlBuild;
                    break;
                case "架空工程量":  
                    m_c1FlexGridQuantity.CustomSource = m_project.OverheadLinesQuantityTable;
                    m_c1FlexGridQuantity.Populate(false, true);

                    m_c1FlexGridCatalog.ColumnList = InitialLeftColumn(DefineEnum.SpecialityType.OVERHEADLINES);
                    m_c1FlexGridCatalog.CustomSource = m_project.OverheadLinesQuantityTable;
                    m_c1FlexGridCatalog.Populate(true, true);
                    m_c1FlexGridCatalog.Parent = C1TabControlBuild;
                    break;
                // Any other caption leaves both grids as they are; the buttons are still
                // recomputed below.
                default:
                    //do nothing
                    break;
            }

            this.m_c1FlexGridQuantity.AfterCollapse += new RowColEventHandler(m_c1FlexGridQuantity_AfterCollapse);
            SetToolButtonEnable();
        }

        private void m_c1FlexGridQuantity_EnterCell(object sender, EventArgs e)
        {
            m_commonEdit.C1FlexGrid_EnterCell();
        }

        private void m_c1FlexGridQuantity_BeforeDoubleClick(object sender, EventArgs e)
        {
            m_commonEdit.C1FlexGridQuantity_BeforeDoubleClick(); 
        } 

        private void m_c1FlexGridQuantity_BeforeRowColChange(object sender, EventArgs e)
        {
            // Saves the row before the move so RowColChange can compare.
            m_rowIndex = m_c1FlexGridQuantity.Row;
        }
        private void m_c1FlexGridQuantity_RowColChange(object sender, EventArgs e)
        {
            // Shows the row's info panel and refreshes buttons only when the row differs from the
            // one saved in BeforeRowColChange; moving from column 2 to column 3 on row 5 does
            // nothing, and a negative Row means no row is current.
            if (m_rowIndex == m_c1FlexGridQuantity.Row || m_c1FlexGridQuantity.Row < 0) return;

            QuantityBaseEntity curQty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (curQty == null) return;

            ShowQuantityInfo(curQty);

            SetToolButtonEnable();
        }

        private void m_c1FlexGridQuantity_SelChange(object sender, EventArgs e)
        {
            // Covers multi-row selections, which RowColChange skips when the focused row stays
            // put; delete, cut and copy depend on every selected row.
            if (m_c1FlexGridQuantity.Row < 0) return;

            QuantityBaseEntity curQty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (curQty == null) return;

            if (this.m_c1FlexGridQuantity.VisableSelected.Count > 1)
            {
                SetToolButtonEnable();
            }
        }

        private void m_c1FlexGridCatalog_AfterCollapse(object sender, RowColEventArgs e)
        {
            // Both grids share the same collapse handling in m_commonEdit.
            m_commonEdit.C1FlexGrid_AfterCollapse(m_c1FlexGridCatalog, e, true);
        }

        private void m_c1FlexGridQuantity_AfterCollapse(object sender, RowColEventArgs e)
        {
            // After the shared collapse handling, the catalog grid is repopulated only once
            // m_bSelectedDisplayLevel has been set true.
            m_commonEdit.C1FlexGrid_AfterCollapse(m_c1FlexGridQuantity, e, true);
            if (m_bSelectedDisplayLevel)
            {
                m_c1FlexGridCatalog.Populate(false, true);
            }
        }

        #region 资源库操作
        /// <summary>
        /// 资源库中添加按钮，选择一条记录后将调用此方法
        /// </summary>
        /// <param name="resourceType">选择的资源类型</param>
        /// <param name="resourceData">选择的资源实体</param>
        /// <param name="msg">自定义消息</param>
        private void ucResourceSelect_AddResourceDataEvent(DefineEnum.QuantityType resourceType, object resourceData, string msg = "", decimal resAmount = 1, int optType = 0)
        {
            try
            {
                // Ignored while the project is read-only; CheckInputResourceEnable then validates
                // the focused row and shows its own message when it refuses.
                if (!this.m_UIEnable)
                {
                    return;
                }

                if (!CheckInputResourceEnable(resourceType))
                    return;

                // In every branch below, optType 1 means replace: the focused row is replaced only
                // when its TypeID equals the resource type. Any other value converts the resource
                // into a new project entity and inserts it at the focused row.
                QuantityBaseEntity curQty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
                 
                switch (resourceType)
                {
                    case DefineEnum.QuantityType.RATION:
                        if (optType == 1)
                        {
                            if (resourceType == curQty.TypeID)
                            {
                                this.m_commonEdit.ReplaceQuantityByCode(curQty, (resourceData as ResRationEntity).Code);
                            }
                            else
                            {
                                PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                            }
                        }
                        else
                        {
                            // Rations with append rates open the append-rate dialog first; rations
                            // with a step entity open the step dialog, and DealRationStep runs
                            // only when it closes with OK. The ration is inserted however the
                            // dialogs close.
                            RationEntity newRation = DataConvert.ChangeRation(resourceData as ResRationEntity, m_project, m_ucResourceSelect); 

                            if (newRation.AppendRate.Count > 0)
                            {
                                FormRationAppendRateSet form = new FormRationAppendRateSet(newRation);
                                form.ShowDialog();
                            }

                            if (newRation.StepEntity != null)
                            {
                                FormRationStepSet form = new FormRationStepSet(newRation.StepEntity.Radix, newRation.Name);
                                if (form.ShowDialog() == DialogResult.OK)
                                {
                                    this.m_commonEdit.DealRationStep(newRation, form.Step);
                                }
                            }

                            InsertQuantity(newRation);
                        }
                        break;

                    case DefineEnum.QuantityType.MATERIAL:
                        if (optType == 1)
                        {
                            if (resourceType == curQty.TypeID)
                            {
                                this.m_commonEdit.ReplaceQuantityByResQuantity(curQty, resourceData);
                            }
                            else
                            {
                                PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                            }
                        }
                        else
                        {
                            // Material conversion also receives the catalog type name of the
                            // focused row.
                            MaterialEntity newMat = DataConvert.ChangeMaterial(resourceData as ResMaterialEntity, m_project, curQty.GetCatalogTypeName());
                            InsertQuantity(newMat);
                        }
                        break;

                    case DefineEnum.QuantityType.EQUIPMENT:
                        if (optType == 1)
                        {
                            if (resourceType == curQty.TypeID)
                            {
                                this.m_commonEdit.ReplaceQuantityByResQuantity(curQty, resourceData);
                            }
                            else
                            {
                                PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                            }
                        }
                        else
                        {
                            EquipmentEntity newEqu = DataConvert.ChangeEquipment(resourceData as ResMaterialEntity, m_project);
                            InsertQuantity(newEqu);
                        }
                        break;

                    case DefineEnum.QuantityType.MIXTURERATIO:
                        if (optType == 1)
                        {
                            if (resourceType == curQty.TypeID)
                            {
                                this.m_commonEdit.ReplaceQuantityByResQuantity(curQty, resourceData);
                            }
                            else
                            {
                                PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                            }
                        }
                        else
                        {
                            MixtureRatioEntity newMixture = DataConvert.ChangeMixtureRatio(resourceData as ResLSMEntity, m_project);
                            InsertQuantity(newMixture);
                        }
                        break;

                    // Definition entries can pass CheckInputResourceEnable on non-catalog rows but
                    // add nothing in this handler.
                    case DefineEnum.QuantityType.DEFINE:
                        break;

                    case DefineEnum.QuantityType.SINGLEFEE:
                        if (optType == 1)
                        {
                            if (resourceType == curQty.TypeID)
                            {
                                this.m_commonEdit.ReplaceQuantityByResQuantity(curQty as SingleFeeEntity, resourceData as ResSingleFeeEntity);
                            }
                            else
                            {
                                PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                            }
                        }
                        else
                        {
                            SingleFeeEntity singleFee = DataConvert.ChangeSingle(resourceData as ResSingleFeeEntity, m_project);
                            // A new single fee takes its code from the speciality of the focused
                            // row's parent, when the focused row has one.
                            if (curQty != null && curQty.Parent != null)
                                this.m_commonEdit.SetSingleFeeCode(singleFee, curQty.Parent.SpecialityType);
                            
                            InsertQuantity(singleFee);
                        }
                        break;

                    case DefineEnum.QuantityType.COMBINATION:
                        break;

                    case DefineEnum.QuantityType.BILL:
                        break;

                    default:
                        //do nothing
                        break;
                }
            }
            catch (Exception error)
            {
                // Any conversion or command failure shows a generic message and is written to the
                // log.
                PopMessage.PopupMessage("录入资源失败！");
                PopMessage.WriteLog(error);
            }
        }

        /// <summary>
        /// 将工程量插入分部分项
        /// </summary>
        private void InsertQuantity(QuantityBaseEntity newQty)
        {
            // A catalog row receives the new entity as a child through AddChildCommand; any other
            // row needs a parent and uses AddCommand relative to itself. Both paths use
            // QuantityTreeOperation.
            QuantityBaseEntity curQty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            QuantityTreeOperation<QuantityBaseEntity> opr;
            if (curQty.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                opr = new QuantityTreeOperation<QuantityBaseEntity>();
                AddChildCommand<QuantityBaseEntity> cmd = new AddChildCommand<QuantityBaseEntity>(opr, curQty, newQty);
                m_commandManager.AddCommand(cmd);
            }
            else
            {
                if (curQty.Parent != null)
                {
                    opr = new QuantityTreeOperation<QuantityBaseEntity>();
                    AddCommand<QuantityBaseEntity> cmd = new AddCommand<QuantityBaseEntity>(opr, curQty, newQty);
                    m_commandManager.AddCommand(cmd);
                }
                else
                {
                    PopMessage.PopupMessage("此处不能添加工程量！"); 
                }
            }
             
            // Sets the catalog name on the new entity and searches the grid for it to focus it.
            QuantityEditCommon.SetQuantityCatalogName(newQty);
            m_c1FlexGridQuantity.FindRowByUserData(newQty);
        }

        /// <summary>
        /// 是否能增加工程量，检查当前节点与要增加的工程量类型
        /// </summary>
        private bool CheckInputResourceEnable(DefineEnum.QuantityType resourceType)
        {
            // Checks run in this order: a focused entity must exist; a non-catalog row must be
            // Editable; a catalog row must be last level; then the resource type is matched
            // against the focused row's parent.
            if (m_c1FlexGridQuantity.FocusedNode == null || null == m_c1FlexGridQuantity.FocusedNode.UserData)
            {
                PopMessage.PopupMessage("请选择录入工程量的位置");
                return false;
            }

            QuantityBaseEntity curQty = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (curQty == null)
            {
                PopMessage.PopupMessage("请选择录入工程量的位置");
                return false;
            }

            if (curQty.TypeID != DefineEnum.QuantityType.CATALOG && !curQty.Editable)
            {
                PopMessage.PopupMessage("此处不能添加工程量！");
                return false;
            }

            if (curQty.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                if (!curQty.IsLastCatalog())
                {
                    PopMessage.PopupMessage("只能在最小级项目划分下录入工程量！");
                    return false;
                }
            }

            // Only materials may go under a mixture-ratio parent; rations, equipment and single
            // fees are refused there, and one mixture ratio cannot go inside another. For example,
            // focusing a material inside a mixture ratio and adding a ration shows the ration
            // message and returns false.
            switch (resourceType)
            {
                case DefineEnum.QuantityType.RATION:
                    if (curQty.Parent.TypeID != DefineEnum.QuantityType.MIXTURERATIO)
                    {
                        return true;
                    }
                    else
                    {
                        PopMessage.PopupMessage("定额不能录在配合比下！");
                        return false;
                    }

                case DefineEnum.QuantityType.MATERIAL:
                    return true;

                case DefineEnum.QuantityType.EQUIPMENT:
                    if (curQty.Parent.TypeID != DefineEnum.QuantityType.MIXTURERATIO)
                    {
                        return true;
                    }
                    else
                    {
                        PopMessage.PopupMessage("设备不能录在配合比下！");
                        return false;
                    }


                case DefineEnum.QuantityType.MIXTURERATIO:
                    if (curQty.Parent.TypeID == DefineEnum.QuantityType.MIXTURERATIO)
                    {
                        PopMessage.PopupMessage("不能在配合比中录入配合比！");
                        return false;
                    }
                    return true;


                // Definition entries need a non-catalog row; on a catalog the message is shown and
                // control leaves the switch to reach the final false.
                case DefineEnum.QuantityType.DEFINE:
                    if (curQty.TypeID != DefineEnum.QuantityType.CATALOG)
                    {
                        return true;
                    }
                    else
                    {
                        PopMessage.PopupMessage("此处不能添加注解！"); 
                    }
                    break;

                case DefineEnum.QuantityType.SINGLEFEE:
                    if (curQty.Parent.TypeID != DefineEnum.QuantityType.MIXTURERATIO)
                    {
                        return true;
                    }
                    else
                    {
                        PopMessage.PopupMessage("独立费不能录在配合比下！");
                        return false;
                    }
                   

                // Combination, bill and any other type are refused without a message.
                default:
                    return false;
            }

            return false;
        } 
       
        /// <summary>
        /// 进行快捷菜单定位工程量
        /// </summary>
        /// <param name="curQty">当前工程量</param>
        /// <param name="lsm">定额、配合比实体</param>
        /// <returns>是否定位成功</returns>
        public bool FindQuantity(QuantityBaseEntity curQty, LSMEntity lsm = null)
        {
            // Selects the tab that holds the quantity, judged by the speciality of its last
            // catalog ancestor, then scans the right grid's rows for the entity, focuses it,
            // scrolls it near the top, optionally shows its LSM info and expands its ancestors.
            // Any exception is reported as a failed lookup and logged.
            try
            {
                QuantityBaseEntity speTyeQty = curQty.GetLastCatalogParent();
                // Only IMP projects switch tabs; for other project types the scan runs on whatever
                // the grid currently shows.
                if (m_project.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.IMP)
                {
                    if (m_project.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.CABLES)
                    {
                        if (speTyeQty.SpecialityType == DefineEnum.SpecialityType.CABLES)
                        {
                            this.C1TabControl.SelectedIndex = 0;
                        }
                        else if (speTyeQty.SpecialityType == DefineEnum.SpecialityType.BACKOUT)
                        {
                            this.C1TabControl.SelectedIndex = 1;
                        }
                    }
                    else if (m_project.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.OVERHEADLINES)
                    {
                        if (speTyeQty.SpecialityType == DefineEnum.SpecialityType.OVERHEADLINES)
                        {
                            this.C1TabControl.SelectedIndex = 0;
                        }
                        else if (speTyeQty.SpecialityType == DefineEnum.SpecialityType.BACKOUT)
                        {
                            this.C1TabControl.SelectedIndex = 1;
                        }
                    }
                    else
                    {
                        // For build sub-projects the quantity grid is pointed at the build table,
                        // the tab index is chosen by speciality (build 0, install 1, anything else
                        // 2), and the tab handler is then called directly so both grids load that
                        // tab's table before the scan.
                        this.m_c1FlexGridQuantity.CustomSource = m_project.BuildQuantityTable;
                        if (speTyeQty.SpecialityType == DefineEnum.SpecialityType.BUILD)
                        {
                            this.C1TabControl.SelectedIndex = 0;
                        }
                        else if (speTyeQty.SpecialityType == DefineEnum.SpecialityType.INSTALL)
                        {
                            this.C1TabControl.SelectedIndex = 1;
                        }
                        else
                        {
                            this.C1TabControl.SelectedIndex = 2;
                        }
                        C1TabControl_SelectedIndexChanged(null, null);
                    }
                }

                // Rows are compared with Equals against the requested entity; rows without an
                // entity are skipped.
                foreach (Row row in m_c1FlexGridQuantity.Rows)
                {
                    QuantityBaseEntity qty = row.UserData as QuantityBaseEntity;
                    if (null == qty) continue;

                    if (qty.Equals(curQty))
                    {
                        m_c1FlexGridQuantity.FocusedNode = row;

                        // The found row is scrolled to sit about ten rows below the top: row 25
                        // gives TopRow 15, while rows 0 to 10 all give TopRow 0.
                        int visableIndex = row.Index - 10;
                        if (visableIndex > 0)
                        {
                            m_c1FlexGridQuantity.TopRow = visableIndex;
                        } 
                        else 
                        {
                            m_c1FlexGridQuantity.TopRow = 0;
                        }
                        
                        if (lsm != null)
                        {
                            ShowQuantityInfo(curQty, lsm);
                        }

                        // Walking up from the row's parent node expands every ancestor so the
                        // focused row can be seen.
                        for (Node node = row.Node.Parent; node != null; node = node.Parent)
                        {
                            node.Expanded = true;
                        }
                       
                        return true;
                    }
                }

                // Reached when no row in the grid holds the entity.
                PopMessage.PopupMessage("未能定位工程量！");
                return false; 
            }
            catch (Exception e)
            {
                PopMessage.PopupMessage("未能定位工程量！");
                PopMessage.WriteLog(e);
                return false;
            }
        }

        /// <summary>
        /// 根据当前工程量，在右边显示相应的信息。
        /// </summary>
        private void ShowQuantityInfo(QuantityBaseEntity curQty, LSMEntity lsm = null)
        {
            // Ration rows get the info panel, editable only when the row is Editable and the
            // project writable, and the resource library selects the ration by its code. Material,
            // equipment, mixture-ratio and single-fee rows get the detail panel with editing off.
            // Catalog, definition, combination and bill rows change nothing, so the previous panel
            // stays.
            switch (curQty.TypeID)
            {
                case DefineEnum.QuantityType.CATALOG:
                    break;

                case DefineEnum.QuantityType.RATION:
                    m_ucQuantityInfo.InitControl((curQty as RationEntity), null);
                    m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityInfo, null, null, null, curQty.Editable && this.m_UIEnable, null, null, null);

                    m_ucResourceSelect.SelectRation((curQty as RationEntity).RationCode);
                    break;

                case DefineEnum.QuantityType.MATERIAL:
                    m_ucQuantityDetail.InitControl(curQty);
                    m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail, null, null, null, false, null, null, null);

                    break;

                case DefineEnum.QuantityType.EQUIPMENT:
                    m_ucQuantityDetail.InitControl(curQty);
                    m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail, null, null, null, false, null, null, null);

                    break;

                case DefineEnum.QuantityType.MIXTURERATIO:
                    m_ucQuantityDetail.InitControl(curQty);
                    m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail, null, null, null, false, null, null, null);

                    break;

                case DefineEnum.QuantityType.DEFINE:
                    break;
                  
                case DefineEnum.QuantityType.SINGLEFEE:
                    m_ucQuantityDetail.InitControl(curQty);
                    m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail, null, null, null, false, null, null, null);
                    
                    break;

                case DefineEnum.QuantityType.COMBINATION:
                    break;

                case DefineEnum.QuantityType.BILL:
                    break;

                default:
                    //do nothing
                    break;
            }
        }

        private void SetFormLock(ProjectEntity project)
        {
            // A null project leaves the current lock state unchanged.
            if (project == null) return;

            // Any authority other than READ_WRITE makes the screen read-only.
            this.m_UIEnable = project.Password.Authority == PasswordEntity.PassWordAuthorityType.READ_WRITE;
            
            // These direct assignments are followed by SetToolButtonEnable, which recomputes most
            // of the same items from the focused row and m_UIEnable; the copy button is tied to
            // m_UIEnable in neither place.
            this.cbtMoveUp.Enabled = this.m_UIEnable;
            this.cbtMoveDown.Enabled = this.m_UIEnable;
            this.cbtDelete.Enabled = this.m_UIEnable;
            this.cbtCut.Enabled = this.m_UIEnable;
            this.cbtPaste.Enabled = this.m_UIEnable;
            this.cbtRecover.Enabled = this.m_UIEnable;
            
            this.MenuItemAddRation.Enabled = this.m_UIEnable;
            this.MenuItemAddMaterial.Enabled = this.m_UIEnable;
            this.MenuItemAddEquipment.Enabled = this.m_UIEnable;
            this.MenuItemAddIndependent.Enabled = this.m_UIEnable;
            this.CMenuItemAddParentAmount.Enabled = this.m_UIEnable;
            this.CMenuItemCut.Enabled = this.m_UIEnable;
            this.CMenuItemPaste.Enabled = this.m_UIEnable;
            this.CMenuItemDel.Enabled = this.m_UIEnable;
            this.CMenuItemRestore.Enabled = this.m_UIEnable;
            this.CMenuItemMoveUp.Enabled = this.m_UIEnable;
            this.CMenuItemMoveDown.Enabled = this.m_UIEnable;
            
            // Grid editing and the three panels follow the same flag.
            this.m_c1FlexGridQuantity.AllowEditing = this.m_UIEnable;
            this.m_c1FlexGridCatalog.AllowEditing = this.m_UIEnable;
            
            this.m_ucQuantityDetail.UIEnable = this.m_UIEnable;
            this.m_ucQuantityInfo.UIEnable = this.m_UIEnable;
            this.m_ucResourceSelect.UIEnable = this.m_UIEnable;

            SetToolButtonEnable();
        }
        #endregion 

        private void ucQuantityInfo_LSMValueChangeEvent(string flag, object value, object appendRate = null, object rationLSM = null)
        {
            // Value changes in the ration info panel are passed on with their flag, append rate
            // and ration LSM.
            m_commonEdit.LSMValueChange(flag, value, appendRate, rationLSM);
        }

        #region 配合比 
        private void ucResourceSelect_AddLSMEvent(object lsmData)
        {
            // LSM add, replace and remove requests from the resource library are all handled by
            // m_commonEdit.
            m_commonEdit.ucResourceSelect_AddLSMEvent(lsmData);
        }

        private void ucResourceSelect_ReplaceLSMEvent(object lsmData)
        {
            m_commonEdit.ucResourceSelect_ReplaceLSMEvent(lsmData);
        }

        private void ucResourceSelect_RemoveLSMEvent()
        {
            m_commonEdit.ucResourceSelect_RemoveLSMEvent();
        }
        #endregion

        #region 右键菜单———添加资源

        #region 添加定额
        private void MenuItemAddRation_Click(object sender, EventArgs e)
        {
            // The add-ration, add-material and add-equipment menu items create a blank entity of
            // that type from QuantityFactory, leave placement to m_commonEdit and set the catalog
            // name afterwards.
            QuantityBaseEntity curQty = QuantityFactory.GetInstance(DefineEnum.QuantityType.RATION, m_project);
            m_commonEdit.MenuItemAddRation(curQty);
            QuantityEditCommon.SetQuantityCatalogName(curQty);
        }
        #endregion

        #region 添加材料
        private void MenuItemAddMaterial_Click(object sender, EventArgs e)
        {
            QuantityBaseEntity curQty = QuantityFactory.GetInstance(DefineEnum.QuantityType.MATERIAL, m_project);
            m_commonEdit.MenuItemAddMaterial(curQty);
            QuantityEditCommon.SetQuantityCatalogName(curQty);
        }
        #endregion

        #region 添加设备
        private void MenuItemAddEquipment_Click(object sender, EventArgs e)
        {
            QuantityBaseEntity curQty = QuantityFactory.GetInstance(DefineEnum.QuantityType.EQUIPMENT, m_project);
            m_commonEdit.MenuItemAddEquipment(curQty);
            QuantityEditCommon.SetQuantityCatalogName(curQty);
        }
        #endregion

        #region 添加独立费
        private void MenuItemAddIndependent_Click(object sender, EventArgs e)
        {
            // Single fees are placed here instead of in m_commonEdit: the code follows the focused
            // row's parent speciality, a catalog row receives the fee as a child and any other row
            // gets it through AddCommand, both using CommonTreeOperation. IsEdit is set on the
            // project afterwards.
            QuantityBaseEntity curAmount = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (curAmount == null)
                return;

            QuantityBaseEntity curQty = QuantityFactory.GetInstance(DefineEnum.QuantityType.SINGLEFEE, m_project);
            m_commonEdit.SetSingleFeeCode(curQty as SingleFeeEntity,curAmount.Parent.SpecialityType);
            if (curAmount.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                CommonTreeOperation<QuantityBaseEntity> opr = new CommonTreeOperation<QuantityBaseEntity>();
                AddChildCommand<QuantityBaseEntity> cmd = new AddChildCommand<QuantityBaseEntity>(opr, curAmount, curQty);
                m_commandManager.AddCommand(cmd);
            }
            else
            {
                CommonTreeOperation<QuantityBaseEntity> opr = new CommonTreeOperation<QuantityBaseEntity>();
                AddCommand<QuantityBaseEntity> cmd = new AddCommand<QuantityBaseEntity>(opr, curAmount, curQty);
                m_commandManager.AddCommand(cmd);
            }

            QuantityEditCommon.SetQuantityCatalogName(curQty);
            m_project.IsEdit = true;
        }
        #endregion

        #region cm开头的是右键菜单
        private void CMenuItemCut_Click(object sender, EventArgs e)
        {
            // Each context-menu action reuses its toolbar handler, so both paths share the same
            // checks and storage slots; SetToolButtonEnable mirrors the buttons' Enabled states
            // onto these items.
            cbtCut_Click(sender, e);
        }

        private void CMenuItemCopy_Click(object sender, EventArgs e)
        {
            cbtCopy_Click(sender, e);
        }

        private void CMenuItemPaste_Click(object sender, EventArgs e)
        {
            cbtPaste_Click(sender, e);
        }

        private void CMenuItemRestore_Click(object sender, EventArgs e)
        {
            cbtRecover_Click(sender, e);
        }

        private void CMenuItemMoveUp_Click(object sender, EventArgs e)
        {
            cbtMoveUp_Click(sender, e);
        }

        private void CMenuItemMoveDown_Click(object sender, EventArgs e)
        {
            cbtMoveDown_Click(sender, e);
        }

        private void CMenuItemDel_Click(object sender, EventArgs e)
        {
            cbtDelete_Click(sender, e); 
        }
        #endregion

        #region 乘上级数量和除以单位
        private void CMenuItemAddParentAmount_Click(object sender, EventArgs e)
        {
            // Acts on the focused row, whose current HasParentAmount state the Opening handler has
            // already shown as the check mark.
            QuantityBaseEntity curAmount = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (curAmount == null) return;
            m_commonEdit.AddParentAmount(curAmount);
        }

        private void CMenuItemDivideUnit_Click(object sender, EventArgs e)
        {
            // Acts on the focused row in the same way, using the IsDivideUnit state shown by the
            // Opening handler.
            QuantityBaseEntity curAmount = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (curAmount == null) return;
            m_commonEdit.DivideUnit(curAmount);
        }
        #endregion
         
        #region 批量设置
        private void CMenuItemAdjustLsmRate_Click(object sender, EventArgs e)
        {
            // The batch dialogs act on a catalog row and receive the shared command manager; any
            // other focused entity makes the cast yield null and nothing opens.
            CatalogEntity catalog = m_c1FlexGridQuantity.FocusedNode.UserData as CatalogEntity;
            if (catalog == null)
                return;

            FormBatchSetRationRate form = new FormBatchSetRationRate(catalog, this.m_commandManager);
            form.ShowDialog();
        }

        private void CMenuItemAdjust_Click(object sender, EventArgs e)
        {
            CatalogEntity catalog = m_c1FlexGridQuantity.FocusedNode.UserData as CatalogEntity;
            if (catalog == null)
                return;

            FormBatchSetRationIsAdd form = new FormBatchSetRationIsAdd(catalog, this.m_commandManager);
            form.ShowDialog();
        }
        #endregion
         
        private void CMenuItemDisplayResPanel_Click(object sender, EventArgs e)
        {
            // Context-menu route to the same resource-panel toggle as the F6 key.
            OnKeyDown();
        }

        public void OnKeyDown()
        {
            // Implements IKeyDownResourcePanel by simulating a click on the toggle label, whose
            // caption advertises F6; nothing happens once the label has been disposed and cleared.
            if (m_pictureBoxHide != null)
            {
                PictureBoxHide_Click(m_pictureBoxHide, null);
            }
        }
        #endregion

        /// <summary>
        /// 工具条按钮是否能使用
        /// </summary>
        private void SetToolButtonEnable()
        {
            // Every editing action is enabled only when its row rule holds and m_UIEnable is true;
            // copy has no m_UIEnable term, so read-only projects can still copy. Context-menu
            // items take the state of their toolbar buttons, and adding a single fee follows the
            // add-ration rule.
            this.c1ButtonUndo.Enabled = m_commandManager.UndoCount > 0 && this.m_UIEnable;
            this.c1ButtonRedo.Enabled = m_commandManager.RedoCount > 0 && this.m_UIEnable;

            this.cbtMoveUp.Enabled = GetMoveUpEnable() && this.m_UIEnable;
            this.cbtMoveDown.Enabled = GetMoveDownEnable() && this.m_UIEnable;
            this.cbtDelete.Enabled = GetDeleteEnable() && this.m_UIEnable;
            this.cbtCut.Enabled = GetCutEnable() && this.m_UIEnable;
            this.cbtCopy.Enabled = GetCopyEnable();
            this.cbtPaste.Enabled = GetPasteEnable() && this.m_UIEnable;
            this.cbtRecover.Enabled = GetRationRestoreEnable() && this.m_UIEnable;

            CMenuItemDel.Enabled = this.cbtDelete.Enabled;
            CMenuItemMoveDown.Enabled = this.cbtMoveDown.Enabled;
            CMenuItemMoveUp.Enabled = this.cbtMoveUp.Enabled;
            
            this.MenuItemAddRation.Enabled = GetAddRationEnable() && this.m_UIEnable;
            this.MenuItemAddMaterial.Enabled = GetAddMaterialEnable() && this.m_UIEnable;
            this.MenuItemAddEquipment.Enabled = GetAddEquipmentEnable() && this.m_UIEnable;
            this.MenuItemAddIndependent.Enabled = this.MenuItemAddRation.Enabled;

            this.CMenuItemCut.Enabled = this.cbtCut.Enabled;
            this.CMenuItemCopy.Enabled = this.cbtCopy.Enabled; 
            this.CMenuItemPaste.Enabled = this.cbtPaste.Enabled;
            this.CMenuItemRestore.Enabled = this.cbtRecover.Enabled;

            this.CMenuItemAddParentAmount.Enabled = GetIsAddParentEnable() && this.m_UIEnable;
            this.CMenuItemDivideUnit.Enabled = GetDivideUnitEnable() && this.m_UIEnable;
            QuantityBaseEntity focusedQty = m_c1FlexGridQuantity.FocusedNode != null ? m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity : null;
            // The batch ration settings are offered only on catalog rows of a writable project.
            this.CMenuItemAdjust.Enabled = this.CMenuItemAdjustLsmRate.Enabled = focusedQty != null && focusedQty.TypeID == DefineEnum.QuantityType.CATALOG && this.m_UIEnable;
        }

        /// <summary>
        /// Non-catalog rows must be Editable; catalog and combination rows never move; otherwise
        /// the entity decides from its position among its siblings.
        /// </summary>
        private bool GetMoveUpEnable()
        {
            if (this.m_c1FlexGridQuantity.FocusedNode == null) return false;
            QuantityBaseEntity curQty = this.m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            if (curQty.TypeID != DefineEnum.QuantityType.CATALOG && !curQty.Editable)
            {
                return false;
            }

            if (curQty.TypeID == DefineEnum.QuantityType.CATALOG || curQty.TypeID == DefineEnum.QuantityType.COMBINATION)
            {
                return false;
            }
            
            return curQty.MoveUpEnable();
        }

        /// <summary>
        /// Same rules as GetMoveUpEnable, ending in the entity's MoveDownEnable.
        /// </summary>
        private bool GetMoveDownEnable()
        {
            if (this.m_c1FlexGridQuantity.FocusedNode == null) return false;
            QuantityBaseEntity curQty = this.m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            if (curQty.TypeID != DefineEnum.QuantityType.CATALOG && !curQty.Editable)
            {
                return false;
            }

            if (curQty.TypeID == DefineEnum.QuantityType.CATALOG || curQty.TypeID == DefineEnum.QuantityType.COMBINATION)
            {
                return false;
            }

            return curQty.MoveDownEnable();
        }

        /// <summary>
        /// Catalog rows cannot be deleted. Across a multi-selection every visible selected row must
        /// sit at the focused node's tree level and be Editable, so selecting a ration together
        /// with one of its child rows fails on the level check.
        /// </summary>
        private bool GetDeleteEnable()
        {
            if (this.m_c1FlexGridQuantity.FocusedNode == null) return false;
            QuantityBaseEntity curQty = this.m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            if (curQty.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                return false;
            }

            int tmpLevel = this.m_c1FlexGridQuantity.FocusedNode.Node.Level;

            foreach (Row row in m_c1FlexGridQuantity.VisableSelected)
            {
                if (tmpLevel != row.Node.Level)
                {
                    return false;
                }
                if (row.UserData != null && !(row.UserData as QuantityBaseEntity).Editable)
                {
                    return false;
                }
            }
             
            return true;
        }

        /// <summary>
        /// Allowed on an editable quantity row or on a last-level catalog, but never when the
        /// focused row's parent is a mixture ratio.
        /// </summary>
        private bool GetAddRationEnable()
        {
            if (this.m_c1FlexGridQuantity.FocusedNode == null) return false;
            QuantityBaseEntity curQty = this.m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            if (curQty.TypeID != DefineEnum.QuantityType.CATALOG && !curQty.Editable)
            {
                return false;
            }

            if (curQty.TypeID == DefineEnum.QuantityType.CATALOG && !curQty.IsLastCatalog())
            {
                return false;
            }

            if (curQty.Parent.TypeID == DefineEnum.QuantityType.MIXTURERATIO)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same as the ration rule minus the mixture-ratio test, in line with
        /// CheckInputResourceEnable, which lets materials go into a mixture ratio.
        /// </summary>
        private bool GetAddMaterialEnable()
        {
            if (this.m_c1FlexGridQuantity.FocusedNode == null) return false;
            QuantityBaseEntity curQty = this.m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            if (curQty.TypeID != DefineEnum.QuantityType.CATALOG && !curQty.Editable)
            {
                return false;
            }

            if (curQty.TypeID == DefineEnum.QuantityType.CATALOG && !curQty.IsLastCatalog())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same rule as adding a ration, including the refusal under a mixture-ratio parent.
        /// </summary>
        private bool GetAddEquipmentEnable()
        {
            if (this.m_c1FlexGridQuantity.FocusedNode == null) return false;
            QuantityBaseEntity curQty = this.m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            if (curQty.TypeID != DefineEnum.QuantityType.CATALOG && !curQty.Editable)
            {
                return false;
            }

            if (curQty.TypeID == DefineEnum.QuantityType.CATALOG && !curQty.IsLastCatalog())
            {
                return false;
            }

            if (curQty.Parent.TypeID == DefineEnum.QuantityType.MIXTURERATIO)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only ration rows qualify, and the first test also requires them to be Editable.
        /// </summary>
        private bool GetRationRestoreEnable()
        {
            if (this.m_c1FlexGridQuantity.FocusedNode == null) return false;
            QuantityBaseEntity curQty = this.m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            if (curQty.TypeID != DefineEnum.QuantityType.CATALOG && !curQty.Editable)
            {
                return false;
            }

            if (curQty.TypeID == DefineEnum.QuantityType.RATION)
            {
                return true;
            }
            return false;
        }

        private bool GetCopyEnable()
        {
            // Copy and cut both use the delete rule, so they need the same single-level,
            // all-editable selection.
            return GetDeleteEnable();
        }

        private bool GetPasteEnable()
        {
            // Applies the same row tests as adding, then reads the storage slot that paste uses,
            // chosen by project type, and requires at least one stored item.
            if (this.m_c1FlexGridQuantity.FocusedNode == null) return false;
            QuantityBaseEntity curQty = this.m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            if (curQty.TypeID != DefineEnum.QuantityType.CATALOG && !curQty.Editable)
            {
                return false;
            }

            if (curQty.TypeID == DefineEnum.QuantityType.CATALOG && !curQty.IsLastCatalog())
            {
                return false;
            }
             
            DataStorageItem item = null;

            if (this.m_project.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.IMP)
            {
                item = DataStorageManage.GetDataStorage(DataStorageManage.STORE_IMP_QUANTITY);
            }
            else
            {
                item = DataStorageManage.GetDataStorage(DataStorageManage.STORE_MAIN_QUANTITY);
            }

            List<QuantityBaseEntity> copyList = QuantityEditCommon.GetQuantityFromStorage(item);

            if (copyList.Count == 0)
            {
                return false;
            }

            // Under a mixture-ratio parent every stored item must be a material; a single
            // equipment item in the block disables paste.
            if (curQty.Parent.TypeID == DefineEnum.QuantityType.MIXTURERATIO && copyList.Where(p => p.TypeID != DefineEnum.QuantityType.MATERIAL).Count() > 0)
            {
                return false;
            }

            // Under a ration parent the block may hold only mixture ratios and materials: with two
            // materials and one ration stored, the filtered count is 2 against 3 and paste is
            // disabled.
            if (curQty.Parent.TypeID == DefineEnum.QuantityType.RATION)
            {
                if (copyList.Where(p => p.TypeID == DefineEnum.QuantityType.MIXTURERATIO || p.TypeID == DefineEnum.QuantityType.MATERIAL).Count() != copyList.Count)
                {
                    return false;
                }
            }

            return true;
        }

        private bool GetCutEnable()
        {
            return GetDeleteEnable();
        }

        private bool GetIsAddParentEnable()
        {
            // Settlement-locked rows are excluded first; after that any editable non-catalog row
            // qualifies. GetDivideUnitEnable applies the same rule.
            if (this.m_c1FlexGridQuantity.FocusedNode == null) return false;
            QuantityBaseEntity curQty = this.m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (curQty.IsSettlementLock) return false;
            if (curQty.TypeID != DefineEnum.QuantityType.CATALOG && curQty.Editable)
            {
                return true;
            }
            return false;
        }

        private bool GetDivideUnitEnable()
        {
            if (this.m_c1FlexGridQuantity.FocusedNode == null) return false;
            QuantityBaseEntity curQty = this.m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (curQty.IsSettlementLock) return false;

            if (curQty.TypeID != DefineEnum.QuantityType.CATALOG && curQty.Editable)
            {
                return true;
            }
            return false;
        }

        private bool GetEarthWorkEnable()
        {
            // True only for combination rows that pass the editable test run before it.
            if (this.m_c1FlexGridQuantity.FocusedNode == null) return false;
            QuantityBaseEntity curQty = this.m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            if (curQty.TypeID != DefineEnum.QuantityType.CATALOG && !curQty.Editable)
            {
                return false;
            }

            if (curQty.TypeID == DefineEnum.QuantityType.COMBINATION)
            {
                return true;
            }

            return false;
        }
    }
}
