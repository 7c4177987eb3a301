/*
 * Hosts the editing screen for one project's quantity data: a catalog grid and a quantity grid,
 * surrounded by helper panels for quantity info, bill character items, calculation rules, work
 * content, detail and two collect-fee tables, plus a resource selector passed in from outside. The
 * constructor creates the command observer and command manager, wires every grid and child-control
 * event, and then builds the shared QuantityEditCommonFunction from the quantity grid, project,
 * command manager, resource selector and quantity info. Commands run through the manager report
 * back through the observer. The callbacks hand off to that shared object, repopulate both grids,
 * rebuild the project's catalog dictionary and refresh the tool buttons. When the handle is
 * finally destroyed, the control unhooks its handlers and disposes the child controls it created.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System;
using System.ComponentModel;
using Base.BaseData;
using Base.BaseSetting;
using Base.BaseInterface;
using Business.CalculateQuantity;
using Model.ResourceModel;
using Model.ProjectModel;
using Model.CommonModel;
using Business.Command;
using Base.CustomControls;

namespace UI.Project.QuantityEdit
{
    public partial class UserControlProjectAmountEdit : BaseUserControl, IKeyDownResourcePanel
    {
        /// <summary>
        /// 初始化标识
        /// </summary>
        private bool m_isInit = false;
        /// <summary>
        /// Not read or written anywhere in the code shown here.
        /// </summary>
        private int m_hideHeight = 0;
        private int m_rowIndex = 0;
        /// <summary>
        /// Label whose Click handler PictureBoxHide_Click is detached, and which is disposed and
        /// nulled, when the handle is destroyed.
        /// </summary>
        private Label m_pictureBoxHide = null;
        private bool m_bSelectedDisplayLevel = false;

        /// <summary>
        /// 定额库相关操作
        /// </summary>
        private RationLibManager m_rationLibManager = null;
        
        /// <summary>
        /// UI是否可用
        /// </summary>
        private bool m_UIEnable = true;

        /// <summary>
        /// 当前UI命令
        /// </summary>
        public UIEventCommand CurrentUICommand
        {
            // Created once in the constructor, which attaches its activate, leave-control and
            // refresh-settlement handlers; the same instance is returned every time.
            get { return m_currentUICommand; }
        }

        /// <summary>
        /// Keyed by string and filled once in the constructor. The command callbacks store their
        /// rebuilt dictionary in m_project.CatalogNameDic, not in this field.
        /// </summary>
        private Dictionary<string, QuantityBaseEntity> m_catalogNameDic = new Dictionary<string, QuantityBaseEntity>();

        /// <summary>
        ///  构造函数
        /// </summary>
        /// <param name="project"></param>
        public UserControlProjectAmountEdit( ProjectEntity project, UI.ResourceManager.UserControlResourceManager ucResource)
        {
            // Assigned first because later steps subscribe to its events and pass it into
            // QuantityEditCommonFunction; a null argument would make the subscription at the
            // resource-event block throw.
            m_ucResourceSelect = ucResource;
            //初始化相关界面
            InitializeComponent();
            // Runs right after InitializeComponent, so the designer-created controls already exist
            // when it is applied.
            SetDoubleBuffered();

            #region 新命令相关
            //初始化项目数据
            m_project = project;
            //初始化命令
            m_commandObserver = new InvaidCommandObserver();
            // Both observer callbacks are attached before the CommandManager is built around the
            // observer, so the very first command executed or undone already refreshes the UI.
            m_commandObserver.OnExecuteComplete += new OnExecuteCompleteEventHandler(m_CommandObserver_OnExecuteComplete);
            m_commandObserver.OnUndoComplete += new OnUndoCompleteEventHandler(m_CommandObserver_OnUndoComplete);
            // Every edit made through m_commandManager reports back through m_commandObserver,
            // which is how the grids get repopulated after a command or an undo.
            m_commandManager = new CommandManager(m_commandObserver);

            // Exposed read-only through CurrentUICommand; its three handlers are removed again in
            // RemoveAllEvent.
            m_currentUICommand = new UIEventCommand();
            m_currentUICommand.OnActiveEvent += new UIEventCommand.OnActivateEventHandler(m_UICommand_OnActiveEvent);
            m_currentUICommand.OnLeaveControlEvent += new UIEventCommand.OnLeaveEventHandle(m_currentUICommand_OnLeaveControlEvent);
            m_currentUICommand.OnRefreshSettlementEvent += new UIEventCommand.OnRefreshSettlementHandle(m_currentUICommand_OnRefreshSettlementEvent);
            #endregion

            //表格区域
            m_c1FlexGridQuantity = new C1FlexGridExtend<QuantityBaseEntity>(false, true, 4);
            // The quantity grid is parented to the right panel, while the catalog grid created
            // next goes into the build tab control.
            m_c1FlexGridQuantity.Parent = this.panelRightControl;

            m_c1FlexGridCatalog = new C1FlexGridExtend<QuantityBaseEntity>(false, false, 1);
            // Uses the project's saved frozen-column index when it is positive, otherwise 6. For
            // example, a stored 3 freezes 3 columns, while a stored 0 or -1 freezes 6.
            m_c1FlexGridQuantity.Cols.Frozen = m_project.QuantityEditColumnFrozenIndex > 0 ? m_project.QuantityEditColumnFrozenIndex : 6; ;
            // Column 0 of the catalog grid is hidden right after this.
            m_c1FlexGridCatalog.Parent = this.C1TabControlBuild;
            //表格相关事件绑定
            m_c1FlexGridCatalog.Cols[0].Visible = false;
            // Each handler attached below has a matching removal in RemoveAllEvent; any handler
            // added here needs the same pairing there.
            m_c1FlexGridQuantity.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridQuantity_AfterEdit);
            m_c1FlexGridQuantity.UpdateDataEvent += new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridQuantity_UpdateDataEvent);
            m_c1FlexGridQuantity.EnterCell += new System.EventHandler(m_c1FlexGridQuantity_EnterCell);
            m_c1FlexGridQuantity.BeforeDoubleClick += new C1.Win.C1FlexGrid.BeforeMouseDownEventHandler(m_c1FlexGridQuantity_BeforeDoubleClick);
            m_c1FlexGridQuantity.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridQuantity_BeforeEdit);
            m_c1FlexGridQuantity.BeforeRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(m_c1FlexGridQuantity_BeforeRowColChange);
            m_c1FlexGridQuantity.RowColChange += new EventHandler(m_c1FlexGridQuantity_RowColChange);
            m_c1FlexGridQuantity.SelChange += new EventHandler(m_c1FlexGridQuantity_SelChange);
            m_c1FlexGridQuantity.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridQuantity_AfterCollapse);
            m_c1FlexGridQuantity.KeyUpEdit += new C1.Win.C1FlexGrid.KeyEditEventHandler(m_c1FlexGridQuantity_KeyUpEdit);
            m_c1FlexGridQuantity.KeyDownEdit += new C1.Win.C1FlexGrid.KeyEditEventHandler(m_c1FlexGridQuantity_KeyDownEdit);
            m_c1FlexGridQuantity.LeaveCell += new EventHandler(m_c1FlexGridQuantity_LeaveCell);
            m_c1FlexGridQuantity.GridChanged += new C1.Win.C1FlexGrid.GridChangedEventHandler(m_c1FlexGridQuantity_GridChanged);
            
            // The catalog grid reuses the quantity grid's SelChange handler, so that handler runs
            // for selection changes in both grids and only the sender tells them apart.
            m_c1FlexGridCatalog.SelChange += new EventHandler(m_c1FlexGridQuantity_SelChange);
            // Right-click on the quantity grid opens contextMenuStrip, whose Opening event is
            // hooked a few lines below.
            m_c1FlexGridQuantity.ContextMenuStrip = this.contextMenuStrip;

            m_c1FlexGridCatalog.UpdateDataEvent += new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridCatalog_UpdateDataEvent);
            m_c1FlexGridCatalog.MouseClick += new System.Windows.Forms.MouseEventHandler(m_c1FlexGridCatalog_MouseClick);
            m_c1FlexGridCatalog.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridCatalog_AfterCollapse);
            m_c1FlexGridCatalog.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridCatalog_AfterEdit);
            m_c1FlexGridCatalog.EnterCell += new EventHandler(m_c1FlexGridCatalog_EnterCell);
            m_c1FlexGridCatalog.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridCatalog_BeforeEdit);

            // The catalog grid gets a right-click menu only when the CatalogEdit feature is
            // enabled; otherwise it has none.
            if (GlobalVariables.GetFeatures(DefineEnum.Features.CatalogEdit))
            {
                // Set only inside the feature check, so catalog editing menu items stay
                // unreachable when the feature is off.
                this.m_c1FlexGridCatalog.ContextMenuStrip = this.contextMenuStripCatalog;
            }

            //命令右键菜单打开时，重新建命令
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(CombKeyMenuStrip_Opening);
            
            //隐藏资源
            SplitterButton.AddShowHideEvent(splitterLeft);
            // Called after SplitterButton.AddShowHideEvent has been attached to splitterLeft.
            SetResourceLibAutoHide();
            //添加UserControlProjectPartition控件
            UserControlProjectPartition ucProjectPartition = new UserControlProjectPartition();
            // No field keeps this partition control. Once added to panelTopLeft it belongs to that
            // panel's Controls collection and is disposed with it.
            ucProjectPartition.Dock = DockStyle.Fill;
            this.panelTopLeft.Controls.Add(ucProjectPartition);

            #region 右侧"资源组成"、"属性指标"界面
            //修改资源
            m_ucResourceSelect.AddResourceDataEvent += new AddResourceDataHandle(ucResourceSelect_AddResourceDataEvent);
            // The add, replace and remove LSM events of the external resource selector feed edits
            // from that panel back into this control.
            m_ucResourceSelect.AddLSMEvent += new AddLSMHandle(ucResourceSelect_AddLSMEvent);
            m_ucResourceSelect.ReplaceLSMEvent += new ReplaceLSMHandle(ucResourceSelect_ReplaceLSMEvent);
            m_ucResourceSelect.RemoveLSMEvent += new RemoveLSMHandle(ucResourceSelect_RemoveLSMEvent);
            
            // other controls
            m_ucQuantityInfo = new UserControlQuantityInfo();
            // Docked to fill whichever host panel it is placed into later; the other helper panels
            // below are docked the same way.
            m_ucQuantityInfo.Dock = DockStyle.Fill;
            // Raised when a sub-item's property changes in the info panel; this control then
            // applies the change.
            m_ucQuantityInfo.LSMValueChangeEvent += new UserControlQuantityInfo.LSMValueChangeHandle(ucQuantityInfo_LSMValueChangeEvent);//子目属性改变
           
            m_ucBillCharacterItem = new UserControlBillCharacterItem();
            // Five character-item events are attached here, and RemoveAllEvent detaches the same
            // five.
            m_ucBillCharacterItem.BillCharacterItemEvent += new UserControlBillCharacterItem.BillCharacterItemHandle(m_ucBillCharacterItem_BillCharacterItemEvent);
            m_ucBillCharacterItem.BillCharacterItemBatchEvent += new UserControlBillCharacterItem.BillCharacterItemBatChHandle(m_ucBillCharacterItem_BillCharacterItemBatchEvent);
            // Its BillItemBatchEvent takes a UserControlBillWorkContent.BillOperation, the same
            // signature as the work-content panel's batch event, so both can share one handling
            // path.
            m_ucBillCharacterItem.BillItemBatchEvent += new UserControlBillCharacterItem.BillItemBatchHandle(m_ucBillCharacterItem_BillItemBatchEvent);
            m_ucBillCharacterItem.BillCharacterValueChangeEvent += new UserControlBillCharacterItem.CharacterItemValueChangeHandle(m_ucBillCharacterItem_BillCharacterValueChangeEvent);
            m_ucBillCharacterItem.BillCharacterPasteEvent += new UserControlBillCharacterItem.CharacterItemPasteHandle(m_ucBillCharacterItem_BillCharacterPasteEvent);

            m_ucBillCharacterItem.Dock = DockStyle.Fill;
            
            m_ucBillCalcRule = new UserControlBillCalcRule();
            // A calculation-rule change in this panel is reported through BillCalcRuleChangeEvent.
            m_ucBillCalcRule.BillCalcRuleChangeEvent += new UserControlBillCalcRule.CalcRuleChangeHandle(m_ucBillCalcRule_BillCalcRuleChangeEvent);
            m_ucBillCalcRule.Dock = DockStyle.Fill;
            
            m_ucBillWorkContent = new UserControlBillWorkContent();
            // Four work-content events are attached here, mirroring the character-item panel.
            m_ucBillWorkContent.BillWorkContentEvent += new UserControlBillWorkContent.BillWorkContentHandle(m_ucBillWorkContent_BillWorkContentEvent);
            m_ucBillWorkContent.BillWorkContentBatchEvent += new UserControlBillWorkContent.BillWorkContentBatchHandle(m_ucBillWorkContent_BillWorkContentBatchEvent);
            m_ucBillWorkContent.BillItemBatchEvent += new UserControlBillWorkContent.BillItemBatchHandle(m_ucBillWorkContent_BillItemBatchEvent);
            m_ucBillWorkContent.BillWorkContentValueChangeEvent += new UserControlBillWorkContent.WorkContentValueChangeHandle(m_ucBillWorkContent_BillWorkContentValueChangeEvent);
            m_ucBillWorkContent.Dock = DockStyle.Fill;

            m_ucQuantityDetail =new UserControlQuantityDetail();
            // The detail panel gets no event subscriptions, only docking.
            m_ucQuantityDetail.Dock = DockStyle.Fill;

            //汇总取费表
            m_ucBillCollectFee = new UserControlBillCollectFeeTable();
            // Two separate instances of the same collect-fee table type are created: this one, and
            // the tender-budget one just after it.
            m_ucBillCollectFee.Dock = DockStyle.Fill;
            //标后预算汇总取费表
            m_ucBillTenderCollectFee = new UserControlBillCollectFeeTable();
            // Disposed independently of m_ucBillCollectFee in OnHandleDestroyed.
            m_ucBillTenderCollectFee.Dock = DockStyle.Fill;
            #endregion

            // Built from the project before the shared edit helper is created.
            m_catalogNameDic = QuantityEditCommon.GetProjectCatalogDic(m_project);
            // Must come after the quantity grid, project, command manager, resource selector and
            // quantity info all exist, because the helper receives all five at construction.
            m_commonEdit = new QuantityEditCommonFunction(m_c1FlexGridQuantity, m_project, m_commandManager, m_ucResourceSelect, m_ucQuantityInfo);
            // Hooked to Load and also called immediately with null sender and args, so the load
            // logic runs once during construction and again when Load fires.
            this.Load += new System.EventHandler(ProjectAmountEditMain_Load);
            ProjectAmountEditMain_Load(null, null);
        }

        /// <summary>
        /// Batch operations on work content go to the same m_commonEdit method as those from the
        /// character-item panel, along with the operation kind and the target catalog.
        /// </summary>
        private void m_ucBillWorkContent_BillItemBatchEvent(UserControlBillWorkContent.BillOperation operation, CatalogEntity catalog)
        {
            m_commonEdit.BillCharacterItemBatchDelte(operation, catalog);
        }

        /// <summary>
        /// Shares its handling path with m_ucBillWorkContent_BillItemBatchEvent; both pass the
        /// operation and catalog straight through.
        /// </summary>
        private void m_ucBillCharacterItem_BillItemBatchEvent(UserControlBillWorkContent.BillOperation operation, CatalogEntity catalog)
        {
            m_commonEdit.BillCharacterItemBatchDelte(operation, catalog);
        }

        /// <summary>
        /// 窗体初始化
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            // Only defers to the base class; all teardown work is in OnHandleDestroyed.
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Tears down the control when its window handle is destroyed. Every field is null-checked
        /// and then set to null, so later calls do not dispose anything twice.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // WinForms sets RecreatingHandle when it rebuilds the window handle of a live control,
            // so teardown is skipped to keep handlers and child panels working.
            if (RecreatingHandle)
            {
                return;
            }
            // Runs before any field is nulled, because RemoveAllEvent dereferences the resource
            // selector, the helper panels and m_pictureBoxHide.
            RemoveAllEvent();

            if (m_ucResourceSelect != null)
            {
                // The resource selector came from the caller, so it is only detached from
                // panelBottom and the reference dropped; it is not disposed here.
                this.panelBottom.Controls.Remove(m_ucResourceSelect);
            }
            m_ucResourceSelect = null;
            // The Click handler is removed before Dispose, matching the removal that
            // RemoveAllEvent may already have made.
            if (m_pictureBoxHide != null)
            {
                m_pictureBoxHide.Click -= new EventHandler(PictureBoxHide_Click);
                m_pictureBoxHide.Dispose();
                m_pictureBoxHide = null;
            }
            // Each child panel this control created is disposed and then nulled.
            if (m_ucQuantityInfo != null)
            { m_ucQuantityInfo.Dispose(); m_ucQuantityInfo = null; }
            if (m_ucBillCalcRule != null)
            { m_ucBillCalcRule.Dispose(); m_ucBillCalcRule = null; }
            if (m_ucBillCharacterItem != null)
            { m_ucBillCharacterItem.Dispose(); m_ucBillCharacterItem = null; }
            if (m_ucBillWorkContent != null)
            { m_ucBillWorkContent.Dispose(); m_ucBillWorkContent = null; }
            if (m_ucQuantityDetail != null)
            { m_ucQuantityDetail.Dispose(); m_ucQuantityDetail = null; }
            if (m_ucBillCollectFee != null)
            { m_ucBillCollectFee.Dispose(); m_ucBillCollectFee = null; }
            if (m_ucBillTenderCollectFee != null)
            { m_ucBillTenderCollectFee.Dispose(); m_ucBillTenderCollectFee = null; }

            // Disposed last, after the panels and grids it was given have been detached.
            if (m_commonEdit != null)
            { m_commonEdit.Dispose(); m_commonEdit = null; }
        }

        /// <summary>
        /// Reverses the event wiring. Because delegates compare equal by target and method,
        /// removing with a new delegate instance detaches the handler added earlier. Any exception
        /// ends the method at the line that threw, and the remaining lines are skipped without
        /// notice.
        /// </summary>
        private void RemoveAllEvent()
        {
            try
            {
                // Detaches the observer callbacks first, so commands completing during teardown no
                // longer repopulate the grids.
                m_commandObserver.OnExecuteComplete -= new OnExecuteCompleteEventHandler(m_CommandObserver_OnExecuteComplete);
                m_commandObserver.OnUndoComplete -= new OnUndoCompleteEventHandler(m_CommandObserver_OnUndoComplete);

                m_currentUICommand.OnActiveEvent -= new UIEventCommand.OnActivateEventHandler(m_UICommand_OnActiveEvent);
                m_currentUICommand.OnLeaveControlEvent -= new UIEventCommand.OnLeaveEventHandle(m_currentUICommand_OnLeaveControlEvent);
                m_currentUICommand.OnRefreshSettlementEvent -= new UIEventCommand.OnRefreshSettlementHandle(m_currentUICommand_OnRefreshSettlementEvent);

                m_c1FlexGridQuantity.AfterEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridQuantity_AfterEdit);
                m_c1FlexGridQuantity.UpdateDataEvent -= new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridQuantity_UpdateDataEvent);
                m_c1FlexGridQuantity.EnterCell -= new System.EventHandler(m_c1FlexGridQuantity_EnterCell);
                m_c1FlexGridQuantity.BeforeDoubleClick -= new C1.Win.C1FlexGrid.BeforeMouseDownEventHandler(m_c1FlexGridQuantity_BeforeDoubleClick);
                m_c1FlexGridQuantity.BeforeEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridQuantity_BeforeEdit);
                m_c1FlexGridQuantity.BeforeRowColChange -= new C1.Win.C1FlexGrid.RangeEventHandler(m_c1FlexGridQuantity_BeforeRowColChange);
                m_c1FlexGridQuantity.RowColChange -= new EventHandler(m_c1FlexGridQuantity_RowColChange);
                m_c1FlexGridQuantity.SelChange -= new EventHandler(m_c1FlexGridQuantity_SelChange);
                m_c1FlexGridQuantity.AfterCollapse -= new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridQuantity_AfterCollapse);
                m_c1FlexGridQuantity.KeyUpEdit -= new C1.Win.C1FlexGrid.KeyEditEventHandler(m_c1FlexGridQuantity_KeyUpEdit);
                m_c1FlexGridQuantity.KeyDownEdit -= new C1.Win.C1FlexGrid.KeyEditEventHandler(m_c1FlexGridQuantity_KeyDownEdit);
                m_c1FlexGridQuantity.LeaveCell -= new EventHandler(m_c1FlexGridQuantity_LeaveCell);
                m_c1FlexGridQuantity.GridChanged -= new C1.Win.C1FlexGrid.GridChangedEventHandler(m_c1FlexGridQuantity_GridChanged);
                m_c1FlexGridCatalog.UpdateDataEvent -= new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridCatalog_UpdateDataEvent);
                // Removes the shared SelChange handler from the catalog grid, matching its
                // attachment in the constructor.
                m_c1FlexGridCatalog.SelChange -= new EventHandler(m_c1FlexGridQuantity_SelChange);
                m_c1FlexGridCatalog.MouseClick -= new System.Windows.Forms.MouseEventHandler(m_c1FlexGridCatalog_MouseClick);
                m_c1FlexGridCatalog.AfterCollapse -= new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridCatalog_AfterCollapse);
                m_c1FlexGridCatalog.AfterEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridCatalog_AfterEdit);
                m_c1FlexGridCatalog.EnterCell -= new EventHandler(m_c1FlexGridCatalog_EnterCell);
                m_c1FlexGridCatalog.BeforeEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridCatalog_BeforeEdit);
                //命令右键菜单打开时，重新建命令
                this.contextMenuStrip.Opening -= new System.ComponentModel.CancelEventHandler(CombKeyMenuStrip_Opening);
                //修改资源
                m_ucResourceSelect.AddResourceDataEvent -= new AddResourceDataHandle(ucResourceSelect_AddResourceDataEvent);
                m_ucResourceSelect.AddLSMEvent -= new AddLSMHandle(ucResourceSelect_AddLSMEvent);
                m_ucResourceSelect.ReplaceLSMEvent -= new ReplaceLSMHandle(ucResourceSelect_ReplaceLSMEvent);
                m_ucResourceSelect.RemoveLSMEvent -= new RemoveLSMHandle(ucResourceSelect_RemoveLSMEvent);

                m_ucQuantityInfo.LSMValueChangeEvent -= new UserControlQuantityInfo.LSMValueChangeHandle(ucQuantityInfo_LSMValueChangeEvent);
                m_ucBillCharacterItem.BillCharacterItemEvent -= new UserControlBillCharacterItem.BillCharacterItemHandle(m_ucBillCharacterItem_BillCharacterItemEvent);
                m_ucBillCharacterItem.BillCharacterItemBatchEvent -= new UserControlBillCharacterItem.BillCharacterItemBatChHandle(m_ucBillCharacterItem_BillCharacterItemBatchEvent);
                m_ucBillCharacterItem.BillCharacterValueChangeEvent -= new UserControlBillCharacterItem.CharacterItemValueChangeHandle(m_ucBillCharacterItem_BillCharacterValueChangeEvent);
                m_ucBillCharacterItem.BillCharacterPasteEvent -= new UserControlBillCharacterItem.CharacterItemPasteHandle(m_ucBillCharacterItem_BillCharacterPasteEvent);
                m_ucBillCharacterItem.BillItemBatchEvent -= new UserControlBillCharacterItem.BillItemBatchHandle( m_ucBillCharacterItem_BillItemBatchEvent);

                m_ucBillCalcRule.BillCalcRuleChangeEvent -= new UserControlBillCalcRule.CalcRuleChangeHandle(m_ucBillCalcRule_BillCalcRuleChangeEvent);
                m_ucBillWorkContent.BillWorkContentEvent -= new UserControlBillWorkContent.BillWorkContentHandle(m_ucBillWorkContent_BillWorkContentEvent);
                m_ucBillWorkContent.BillWorkContentBatchEvent -= new UserControlBillWorkContent.BillWorkContentBatchHandle(m_ucBillWorkContent_BillWorkContentBatchEvent);
                m_ucBillWorkContent.BillWorkContentValueChangeEvent -= new UserControlBillWorkContent.WorkContentValueChangeHandle(m_ucBillWorkContent_BillWorkContentValueChangeEvent);
                m_ucBillWorkContent.BillItemBatchEvent -= new UserControlBillWorkContent.BillItemBatchHandle(m_ucBillWorkContent_BillItemBatchEvent);

                m_pictureBoxHide.Click -= new EventHandler(PictureBoxHide_Click);

                // AfterCollapse was already removed above; removing a delegate that is no longer
                // attached has no effect.
                m_c1FlexGridQuantity.AfterCollapse -= new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridQuantity_AfterCollapse);
                // From here the method also detaches click handlers for menu items and buttons
                // that the constructor does not attach.
                MenuItemAddBill.Click -= new EventHandler(MenuItemAddBill_Click);
                MenuItemAddRation.Click -= new EventHandler(MenuItemAddRation_Click);
                MenuItemAddMaterial.Click -= new EventHandler(MenuItemAddMaterial_Click);
                MenuItemAddEquipment.Click -= new EventHandler(MenuItemAddEquipment_Click);
                MenuItemAddIndependent.Click -= new EventHandler(MenuItemAddIndependent_Click);

                // toolStripbtnQuantityOperator
                CMenuItemAddParentAmount.Click -= new EventHandler(CMenuItemAddParentAmount_Click);
                CMenuItemDivideUnit.Click -= new EventHandler(CMenuItemDivideUnit_Click);
                CMenuItemAdjustLsmRate.Click -= new EventHandler(CMenuItemAdjustLsmRate_Click);
                CMenuItemAdjust.Click -= new EventHandler(CMenuItemAdjust_Click);

                toolStripMenuItem_formula.Click -= new System.EventHandler(this.toolStripMenuItem_formula_Click);
                toolStripMenuItem_metal.Click -= new System.EventHandler(this.toolStripMenuItem_metal_Click);
                toolStripMenuItem_graphics.Click -= new System.EventHandler(this.toolStripMenuItem_graphics_Click);


                CMenuItemCut.Click -= new EventHandler(CMenuItemCut_Click);
                CMenuItemCopy.Click -= new EventHandler(CMenuItemCopy_Click);
                CMenuItemPaste.Click -= new EventHandler(CMenuItemPaste_Click);
                CMenuItemDel.Click -= new EventHandler(CMenuItemDel_Click);
                CMenuItemRestore.Click -= new EventHandler(CMenuItemRestore_Click);

                CMenuItemMoveUp.Click -= new EventHandler(CMenuItemMoveUp_Click);
                CMenuItemMoveDown.Click -= new EventHandler(CMenuItemMoveDown_Click);
                //定额消耗
                CMenuItemMoveInRation.Click -= new EventHandler(CMenuItemMoveInRation_Click);
                menuItemInsert.Click -= new EventHandler(menuItemInsert_Click);
                menuItemInsertChild.Click -= new EventHandler(menuItemInsertChild_Click);
                menuItemDelete.Click -= new EventHandler(menuItemDelete_Click);

                c1ButtonUndo.Click -= new EventHandler(c1ButtonUndo_Click);
                c1ButtonRedo.Click -= new EventHandler(c1ButtonRedo_Click);
                cbtMoveUp.Click -= new EventHandler(cbtMoveUp_Click);
                cbtMoveDown.Click -= new EventHandler(cbtMoveDown_Click);
                cbtDelete.Click -= new EventHandler(cbtDelete_Click);
                cbtCut.Click -= new EventHandler(cbtCut_Click);
                cbtCopy.Click -= new EventHandler(cbtCopy_Click);
                cbtPaste.Click -= new EventHandler(cbtPaste_Click);
                cbtRecover.Click -= new EventHandler(cbtRecover_Click);
                cbtLocation.Click -= new EventHandler(cbtLocation_Click);
                cbtEarthWork.Click -= new EventHandler(cbtEarthWork_Click);//土石方按钮 
                dropDownButtonExpand.DropDownItemClicked -= new ToolStripItemClickedEventHandler(dropDownButtonExpand_DropDownItemClicked);
                C1TabControl.SelectedIndexChanged -= new EventHandler(C1TabControl_SelectedIndexChanged);


                //菜单添加独立项目
                MenuItemAddIndependentBill.Click -= new EventHandler(MenuItemAddIndependentBill_Click);
                //标记符
                c1ButtonFlag.Click -= new EventHandler(c1ButtonFlag_Click);
                c1ButtonPrevFlag.Click -= new EventHandler(c1ButtonPrevFlag_Click);
                c1ButtonNextFlag.Click -= new EventHandler(c1ButtonNextFlag_Click);
                c1ButtonDeleteFlag.Click -= new EventHandler(c1ButtonDeleteFlag_Click);
                // Stops the load handler from running again if the control is loaded later.
                this.Load -= new EventHandler(ProjectAmountEditMain_Load);

            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// 初始化表格
        /// </summary>
        private List<DefineColumn> InitialLeftColumn(DefineEnum.SpecialityType specialityType)
        {
            // Builds the catalog-side column definitions: read-only Code and Name first, then two
            // columns that depend on the speciality type. Either branch yields four columns.
            List<DefineColumn> list = new List<DefineColumn>();
            DefineColumn column = null;

            column = new DefineColumn();
            column.Caption = "序号";
            column.Name = "Code";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = false;
            column.Width = 40;
            list.Add(column);

            column = new DefineColumn();
            column.Caption = "项目名称";
            column.Name = "Name";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = false;
            column.Width = 180;
            list.Add(column);

            // Backout projects get a fee base with a mapped value list and a rate; all other types
            // get an index unit and an index amount.
            if (specialityType == DefineEnum.SpecialityType.BACKOUT)
            {
                column = new DefineColumn();
                column.Caption = "取费基数";
                column.Name = "BackoutBaseFee";
                column.DataType = typeof(string);
                // The fee-base cell offers its choices from the collect-rate map supplied by
                // GlobalVariables.
                column.DataMapValue = GlobalVariables.Instance().GetBackouCollectRate();
                column.Visable = true;
                // Each of the last two columns is editable only when the project is not a
                // settlement: IsSettlement true makes them read-only.
                column.Editable = !m_project.BaseInfo.IsSettlement;
                column.Width = 100;
                list.Add(column);

                column = new DefineColumn();
                column.Caption = "取费费率";
                column.Name = "BackoutRate";
                // Nullable decimal, so an empty rate cell holds null rather than zero.
                column.DataType = typeof(decimal?);
                column.Visable = true;
                column.Editable = !m_project.BaseInfo.IsSettlement;
                column.Width = 60;
                list.Add(column);
            }
            else
            {
                column = new DefineColumn();
                column.Caption = "指标单位";
                column.Name = "Unit";
                column.DataType = typeof(string);
                column.Visable = true;
                column.Editable = !m_project.BaseInfo.IsSettlement;
                column.Width = 60;
                list.Add(column);

                column = new DefineColumn();
                column.Caption = "指标数量";
                column.Name = "Amount";
                column.DataType = typeof(decimal?);
                column.Visable = true;
                column.Editable = !m_project.BaseInfo.IsSettlement;
                column.Width = 60;
                list.Add(column);
            }

            // Always four definitions, for example Code, Name, Unit and Amount for a non-backout
            // type.
            return list;
        }

        //
        // 命令事件
        //
        /// <summary>
        /// 当命令被执行
        /// </summary>
        /// <param name="command">执行的命令接口</param>
        private void m_CommandObserver_OnExecuteComplete(ICommand command)
        {
            // The shared helper handles the executed command first; only then are both grids
            // repopulated, so they show the state the command left behind.
            m_commonEdit.OnExecuteComplete(command);

            m_c1FlexGridQuantity.Populate(false, true);
            m_c1FlexGridCatalog.Populate(false, true);

            // The project's catalog dictionary is rebuilt after the grids refresh, and the tool
            // button states are recomputed last from that fresh data.
            m_project.CatalogNameDic = QuantityEditCommon.GetProjectCatalogDic(m_project);
            SetToolButtonEnable();
        }

        private void m_CommandObserver_OnUndoComplete(ICommand command)
        {
            // Mirrors the execute path for undo: helper first, then both grids, then the project's
            // catalog dictionary, then the tool buttons.
            m_commonEdit.OnUndoComplete(command);
            m_c1FlexGridQuantity.Populate(false, true);
            m_c1FlexGridCatalog.Populate(false, true);

            m_project.CatalogNameDic = QuantityEditCommon.GetProjectCatalogDic(m_project);
            SetToolButtonEnable();
        }

        /// <summary>
        /// Explicit accessors forward subscriptions to the m_findQuantityRecordEvent field, so
        /// callers attach and detach through this event while only this class can raise it.
        /// </summary>
        public event FindQuantityRecordEventHandler FindQuantityRecordEvent
        {
            add { m_findQuantityRecordEvent += value; }
            remove { m_findQuantityRecordEvent -= value; }
        }
    }
}
