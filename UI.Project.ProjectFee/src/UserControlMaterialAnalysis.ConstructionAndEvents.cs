/*
 * Builds and wires a WinForms panel that shows a project's material, machine, main-material and
 * equipment usage per quantity catalog. The constructor creates the catalog tree grid, a UI
 * command object and a command observer, then runs the Load handler at once. The handler sets up
 * the grids, picks which quantity table feeds the catalog and which left tabs remain, based on the
 * project's soft type, project type and sub-project type. After that, clicks on the catalog, the
 * tabs and the right grid drive ClearData, ShowRightData and ShowBelowData, and toolbar buttons
 * refresh prices or jump to the source quantity record through FindQuantityRecordEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseData;
using Business.CalculateFeeTable;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using Model.ProjectModel;
using Base.BaseSetting;
using Base.CustomControls;
using Model.FeeTableModel;
using Business.Command;

using Business.CalculateQuantity;
using Base.BaseInterface;
using UI.ResourceManager;
using UI.Project.CommonForm;

namespace UI.Project.ProjectFee
{
    public partial class UserControlMaterialAnalysis : BaseUserControl, IResourceOwner
    {
        /// <summary>
        /// Exposes the command object built in the constructor, so the host can raise the activate,
        /// leave and refresh-settlement events that this control handles.
        /// </summary>
        public UIEventCommand CurrentUICommand { get { return m_currentUICommand; } }

        /// <summary>
        /// Custom accessors forward subscriptions to m_findQuantityRecordEvent, the delegate the
        /// two location buttons invoke; with no subscriber those buttons do nothing.
        /// </summary>
        public event FindQuantityRecordEventHandler FindQuantityRecordEvent
        {
            add { m_findQuantityRecordEvent += value; }
            remove { m_findQuantityRecordEvent -= value; }
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set at the end of the Load handler so that handler runs its setup only once, although it
        /// is both called from the constructor and attached to Load.
        /// </summary>
        private bool m_isInit = false;
        private bool m_ShowSettlementData = false;
        private UserControlResourceManager m_ucResource = null;
        /// <summary>
        /// Grid used by the right-hand click and before-edit handlers; the Load handler points it
        /// at the material (stuff) grid first.
        /// </summary>
        private C0FlexGridExtend c0FlexGridExtendRight = null;
        private bool m_UIEnable = true;
        /// <summary>
        /// One tooltip shared by the refresh button's hover handlers: set on enter, cleared on
        /// leave.
        /// </summary>
        private ToolTip m_buttonToTip = new ToolTip();
        /// <summary>
        /// Keyed by right-tab caption; the column filter handler sets all four list entries to
        /// true.
        /// </summary>
        private Dictionary<string, bool> m_typeDic = new Dictionary<string, bool>();
        private bool m_formBatchReplaceMaterialSign = false;

        /// <summary>
        /// The resource manager is stored before InitializeComponent, and the catalog grid and
        /// command objects are created before the Load handler runs, because that handler reads
        /// m_project and m_c1FlexGridExtendCatalog and assigns the catalog's data source.
        /// </summary>
        public UserControlMaterialAnalysis(ProjectEntity project, UserControlResourceManager ucResource)
        {
            m_ucResource = ucResource;
            InitializeComponent();
            SetDoubleBuffered();

            m_project = project;
            // Catalog tree grid built in code and placed on the building tab; its UpdateDataEvent
            // decides how each catalog row is filled and which tree image it gets.
            m_c1FlexGridExtendCatalog = new C1FlexGridExtend<QuantityBaseEntity>(false, false, 1);
            m_c1FlexGridExtendCatalog.Parent = this.C1TabControlBuild;
            m_c1FlexGridExtendCatalog.UpdateDataEvent += new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridExtendCatalog_UpdateDataEvent);
            m_c1FlexGridExtendCatalog.Click += new EventHandler(c1FlexGridExtendCatalog_Click);
            m_c1FlexGridExtendCatalog.AfterCollapse+=new RowColEventHandler(m_c1FlexGridExtendCatalog_AfterCollapse);

            m_currentUICommand = new UIEventCommand();
            m_currentUICommand.OnActiveEvent += new UIEventCommand.OnActivateEventHandler(m_uCommand_OnActiveEvent);
            m_currentUICommand.OnLeaveControlEvent += new UIEventCommand.OnLeaveEventHandle(m_currentUICommand_OnLeaveControlEvent);
            m_currentUICommand.OnRefreshSettlementEvent += new UIEventCommand.OnRefreshSettlementHandle(m_currentUICommand_OnRefreshSettlementEvent);

            m_CommandObserver = new InvaidCommandObserver();
            m_CommandObserver.OnExecuteComplete += new OnExecuteCompleteEventHandler(m_CommandObserver_OnExecuteComplete);
            m_CommandObserver.OnUndoComplete += new OnUndoCompleteEventHandler(m_CommandObserver_OnUndoComplete);

            this.toolStripRefresh.MouseEnter += new EventHandler(c1ButtonRefresh_MouseEnter);
            this.toolStripRefresh.MouseLeave += new EventHandler(c1ButtonRefresh_MouseLeave);
            this.Load += new EventHandler(UserConrolMaterialAnalysis_Load);
            // Runs setup now so the control is usable straight after construction; when the Load
            // event fires later, the m_isInit guard makes it return at once.
            this.UserConrolMaterialAnalysis_Load(null, null);

        }
        
        void c1ButtonRefresh_MouseLeave(object sender, EventArgs e)
        {
            m_buttonToTip.RemoveAll();
        }

        void c1ButtonRefresh_MouseEnter(object sender, EventArgs e)
        {
            m_buttonToTip.SetToolTip(this.toolStripRefresh, "一次性刷新完建筑、安装分部的所有材料价格！");
        }

        void m_CommandObserver_OnExecuteComplete(ICommand command)
        {
            
        }

        void m_CommandObserver_OnUndoComplete(ICommand command)
        {
            // After an undo, project quantity statistics are recomputed so the totals match the
            // restored data.
            QuantityEditCommon.StatProjectQuantity(m_project);
        }

        void UserConrolMaterialAnalysis_Load(object sender,EventArgs e)
        {
            if (m_isInit) return;

            // The right-hand grid starts as the material grid; the click and edit handlers read
            // whichever grid this field holds.
            c0FlexGridExtendRight = c0FlexGridExtendStuff;
            InitLsmColumn(c0FlexGridExtendStuff);
            InitLsmColumn(c0FlexGridExtendMachine);
            InitMaterialColumn(c0FlexGridExtendMaterial);
            InitEquipmentColumn(c0FlexGridExtendEquipment);

            InitStyle();

            this.c1ButtonUndo.Image = SystemPath.ImageList1616.Images["16-16-撤销.png"];
            this.c1ButtonRedo.Image = SystemPath.ImageList1616.Images["16-16-重做.png"];

            ToolStripMenuItemUsedPriceInLib.Image = SystemPath.ImageList1616.Images["16-16-复制.png"];
            ToolStripMenuItemReplaceMaterial.Image = SystemPath.ImageList1616.Images["16-16-复制.png"];

            this.c1ButtonUndo.Enabled = false;
            this.c1ButtonRedo.Enabled = false;
            // The command manager reports through m_CommandObserver, which is how the undo handler
            // above gets called.
            m_commandManager = new CommandManager(this.m_CommandObserver);
            m_changeValueOperation = new CommonChangeValueOperation();
            // 这一段代码是用来动态显示各个工程时过滤的界面的。
            if (m_project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
            {
                m_c1FlexGridExtendCatalog.CustomSource = (QuantityBaseEntity)m_project.BuildQuantityTable;
                this.c1DockingTabLeft.TabPages.RemoveAt(2);
                if (m_project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL)
                {
                    this.c0FlexGridExtendBelow.Cols["ComBoInfo"].Visible = false;
                    this.c1ButtonLocationStandardDesign.Text = "定位到标准设计录入";
                    this.c1ButtonLocationStandardDesign.Width = 138;
                }
                else
                {
                    this.c0FlexGridExtendBelow.Cols["BillInfo"].Visible = false;
                }
            }
            else
            {
                this.c0FlexGridExtendBelow.Cols["ComBoInfo"].Visible = false;
                this.c0FlexGridExtendBelow.Cols["BillInfo"].Visible = false;
                this.c1ButtonLocationStandardDesign.Visible = false;
                if (m_project.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.IMP)
                {
                    if (m_project.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.CABLES)
                    {
                        m_c1FlexGridExtendCatalog.CustomSource = (QuantityBaseEntity)m_project.CablesQuantityTable;
                        // These captions are matched as text by the left-tab handler's switch, so
                        // renaming a tab here needs the matching case there.
                        c1DockingTabLeft.TabPages[0].Text = "电缆工程量";
                        c1DockingTabLeft.TabPages[1].Text = "拆除工程量";
                        this.c1DockingTabLeft.TabPages.RemoveAt(2);
                    }
                    else if (m_project.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.OVERHEADLINES)
                    {
                        m_c1FlexGridExtendCatalog.CustomSource = (QuantityBaseEntity)m_project.OverheadLinesQuantityTable;
                        c1DockingTabLeft.TabPages[0].Text = "架空工程量";
                        c1DockingTabLeft.TabPages[1].Text = "拆除工程量";
                        this.c1DockingTabLeft.TabPages.RemoveAt(2);
                    }
                    else
                    {
                        m_c1FlexGridExtendCatalog.CustomSource = (QuantityBaseEntity)m_project.BuildQuantityTable;
                    }
                }
                else
                {
                    m_c1FlexGridExtendCatalog.CustomSource = (QuantityBaseEntity)m_project.MainQuantityTable;
                    c1DockingTabLeft.TabPages[0].Text = "检修工程量";
                    // Tabs are removed from the highest index down so the lower index still points
                    // at the intended tab; only the renamed maintenance tab remains.
                    this.c1DockingTabLeft.TabPages.RemoveAt(2);
                    this.c1DockingTabLeft.TabPages.RemoveAt(1);
                }
            }
            // Columns must be assigned before InitialControl, which builds the grid from them;
            // column 0, the row sequence number, is then hidden.
            m_c1FlexGridExtendCatalog.ColumnList = this.InitCatalogColumn();
            m_c1FlexGridExtendCatalog.InitialControl(true);

            m_c1FlexGridExtendCatalog.Cols[0].Visible = false;
            this.comboBoxColumnFilter.SelectedIndex = 0;
            // The menu panel starts disabled; nothing shown here enables it again.
            this.flowLayoutPanelMenu.Enabled = false;
            m_isInit = true;
        }

        /// <summary>
        /// On activation the current catalog selection is reloaded, the settlement button is shown
        /// only for settlement projects, and the form lock state is reapplied for the project.
        /// </summary>
        void m_uCommand_OnActiveEvent()
        {
            this.c1FlexGridExtendCatalog_Click(null,null);

            if (!m_project.BaseInfo.IsSettlement)
            {
                this.c1ButtonShowSettlement.Visible = false;
            }
            else
            {
                this.c1ButtonShowSettlement.Visible = true;
            }
            SetFormLock(m_project);

        }

        /// <summary>
        /// On leaving, any open batch-replace form is closed and the whole project is recalculated
        /// so edits made here reach the totals.
        /// </summary>
        void m_currentUICommand_OnLeaveControlEvent()
        {
            if (m_formBachReplaceMaterial != null)
            {
                m_formBachReplaceMaterial.Close();
            }
            m_project.CalculateProject();
        }

        void m_currentUICommand_OnRefreshSettlementEvent()
        {
            this.SetControlEnable();
            this.c1ButtonShowSettlement.Visible = true;
        }

        /// <summary>
        /// Fills one catalog row; null input and rows whose type is not CATALOG return false. The
        /// name cell gets a leaf image for the last catalog level or an open-folder image
        /// otherwise, using the variant with suffix 3 when the entry has child data.
        /// </summary>
        private bool m_c1FlexGridExtendCatalog_UpdateDataEvent(Model.ProjectModel.QuantityBaseEntity curQty, Row newRow)
        {
            if (null == curQty || null == newRow)
            {
                return false;
            }
            if (curQty.TypeID != Base.BaseData.DefineEnum.QuantityType.CATALOG)
            {
                return false;
            }

            // Column 0 receives the row index the new row will have, for example 5 when the grid
            // already holds 6 rows including the header.
            newRow[0] = m_c1FlexGridExtendCatalog.Rows.Count - 1;
            newRow["Code"] = curQty.Code;
            newRow["Name"] = curQty.Name;
            if (curQty.IsLastCatalog())
            {
                if (curQty.HasChildData())
                {
                    m_c1FlexGridExtendCatalog.SetCellImage(newRow.Index, m_c1FlexGridExtendCatalog.Cols.IndexOf("Name"), SystemPath.ImageList1514.Images["15-14-tree-leaf3.gif"]);
                }
                else
                {
                    m_c1FlexGridExtendCatalog.SetCellImage(newRow.Index, m_c1FlexGridExtendCatalog.Cols.IndexOf("Name"),  SystemPath.ImageList1514.Images["15-14-tree-leaf.gif"]);
                }
            }
            else
            {
                if (curQty.HasChildData())
                {
                    m_c1FlexGridExtendCatalog.SetCellImage(newRow.Index, m_c1FlexGridExtendCatalog.Cols.IndexOf("Name"), SystemPath.ImageList1514.Images["15-14-tree-open3.gif"]);
                }
                else
                {
                    m_c1FlexGridExtendCatalog.SetCellImage(newRow.Index, m_c1FlexGridExtendCatalog.Cols.IndexOf("Name"), SystemPath.ImageList1514.Images["15-14-tree-open.gif"]);
                }
            }
            return true;
        }
        /// <summary>
        /// Runs after a node is expanded or collapsed and swaps the name-cell image to open or
        /// closed to match the node's new state, again choosing the suffix-3 variant when the
        /// catalog has child data.
        /// </summary>
        private void m_c1FlexGridExtendCatalog_AfterCollapse(object sender, RowColEventArgs e)
        {
            if (e.Row < 0) return;
            CatalogEntity curQty = m_c1FlexGridExtendCatalog.Rows[e.Row].UserData as CatalogEntity;
            if (m_c1FlexGridExtendCatalog.Rows[e.Row].Node.Expanded)
            {
                if (curQty.HasChildData())
                {
                    m_c1FlexGridExtendCatalog.SetCellImage(e.Row, m_c1FlexGridExtendCatalog.Cols.IndexOf("Name"), SystemPath.ImageList1514.Images["15-14-tree-open3.gif"]);
                }
                else
                {
                    m_c1FlexGridExtendCatalog.SetCellImage(e.Row, m_c1FlexGridExtendCatalog.Cols.IndexOf("Name"), SystemPath.ImageList1514.Images["15-14-tree-open.gif"]);
                }
            }
            else
            {
                if (curQty.HasChildData())
                {
                    m_c1FlexGridExtendCatalog.SetCellImage(e.Row, m_c1FlexGridExtendCatalog.Cols.IndexOf("Name"), SystemPath.ImageList1514.Images["15-14-tree-close3.gif"]);
                }
                else
                {
                    m_c1FlexGridExtendCatalog.SetCellImage(e.Row, m_c1FlexGridExtendCatalog.Cols.IndexOf("Name"), SystemPath.ImageList1514.Images["15-14-tree-close.gif"]);
                }
            }
        }
        /// <summary>
        /// Selecting a catalog clears the previous lists, then reloads the right-hand lists for the
        /// new selection.
        /// </summary>
        void c1FlexGridExtendCatalog_Click(object sender, EventArgs e)
        {
            ClearData();
            ShowRightData(true);
        }

        /// <summary>
        /// Shows the detail rows for the object bound to the selected right-hand row; a row index
        /// below zero means no selection.
        /// </summary>
        void c0FlexGridExtendRight_Click(object sender, EventArgs e)
        {
            if (c0FlexGridExtendRight.Row < 0) return;

            ShowBelowData(c0FlexGridExtendRight.Rows[c0FlexGridExtendRight.Row].UserData);
        }

        void c1DockingTabRight_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowRightData(true);
        }

        /// <summary>
        /// Moves the single catalog grid onto the newly selected tab and rebinds it to the quantity
        /// table whose caption matches; a caption with no case keeps the previous source but still
        /// clears and reloads the lists.
        /// </summary>
        void c1DockingTabLeft_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_c1FlexGridExtendCatalog.Parent = this.c1DockingTabLeft.SelectedTab;
            switch ( this.c1DockingTabLeft.SelectedTab.Text )
            {
                case "建筑":
                    m_c1FlexGridExtendCatalog.CustomSource = (QuantityBaseEntity)m_project.BuildQuantityTable;
                    m_c1FlexGridExtendCatalog.Populate(false,true);
                    break;
                case "安装":
                    m_c1FlexGridExtendCatalog.CustomSource = (QuantityBaseEntity)m_project.InstallQuantityTable;
                    m_c1FlexGridExtendCatalog.Populate(false, true);
                    break;
                case "拆除":
                case "拆除工程量":
                    m_c1FlexGridExtendCatalog.CustomSource = (QuantityBaseEntity)m_project.BackoutQuantityTable;
                    m_c1FlexGridExtendCatalog.Populate(false, true);
                    break;
                case "电缆工程量":
                    m_c1FlexGridExtendCatalog.CustomSource = (QuantityBaseEntity)m_project.CablesQuantityTable;
                    m_c1FlexGridExtendCatalog.Populate(false, true);
                    break;
                case "架空工程量":
                    m_c1FlexGridExtendCatalog.CustomSource = (QuantityBaseEntity)m_project.OverheadLinesQuantityTable;
                    m_c1FlexGridExtendCatalog.Populate(false, true);
                    break;
                case "检修工程量":
                    m_c1FlexGridExtendCatalog.CustomSource = (QuantityBaseEntity)m_project.MainQuantityTable;
                    m_c1FlexGridExtendCatalog.Populate(false, true);
                    break;
            }
            ClearData();
            ShowRightData(true);
        }

        /// <summary>
        /// Changing the column filter marks all four list types and redraws the right-hand lists.
        /// </summary>
        void comboBoxColumnFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_typeDic["材料列表"] = true;
            m_typeDic["机械列表"] = true;
            m_typeDic["主材列表"] = true;
            m_typeDic["设备列表"] = true;
            ShowRightData(true);
        }


        /// <summary>
        /// 得到当前所有涉及的价格库编号
        /// </summary>
        /// <returns></returns>
        private List<string> GetCurrentPriceIDList()
        {
            return m_ucResource.GetPriceLibIDList(m_project);
        }

        /// <summary>
        /// Maps the project's soft type, project type and sub-project type to a fixed mode caption.
        /// For example PROJECT_IMPMAIN with type MAIN and sub-type CABLES gives "检修电缆". Any
        /// combination not listed yields the empty string, which the refresh button treats as an
        /// error.
        /// </summary>
        public string GetWeaveMode()
        {
            string returnValue = string.Empty;
            if (m_project == null)
                return returnValue;
            
            // The two soft-type checks test the same property against different values, so at most
            // one of these blocks can set the result.
            if (m_project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
            {
                if (m_project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL)
                {
                    returnValue = "配网清单";
                }
                else if (m_project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION)
                {
                    returnValue = "配网定额";
                }
            }
            if (m_project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN)
            {
                if (m_project.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.IMP)
                {
                    if (m_project.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.SUBSTATION)
                    {
                        returnValue = "技改变电";
                    }
                    else if (m_project.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.CABLES)
                    {
                        returnValue = "技改电缆";
                    }
                    else if (m_project.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.OVERHEADLINES)
                    {
                        returnValue = "技改架空";
                    }
                    else if (m_project.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.COMMUNICATION)
                    {
                        returnValue = "技改通信";
                    }
                }
                if (m_project.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.MAIN)
                {
                    if (m_project.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.SUBSTATION)
                    {
                        returnValue = "检修变电";
                    }
                    else if (m_project.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.CABLES)
                    {
                        returnValue = "检修电缆";
                    }
                    else if (m_project.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.OVERHEADLINES)
                    {
                        returnValue = "检修架空";
                    }
                    else if (m_project.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.COMMUNICATION)
                    {
                        returnValue = "检修通信";
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Refreshes prices in order: the mode must be known, the material library must list
        /// prices, then the batch dialog must return Yes. Any failed step shows a message and
        /// changes nothing.
        /// </summary>
        private void c1ButtonRefresh_Click(object sender, EventArgs e)
        {
            string modeCode = GetWeaveMode();
            if ("" == modeCode)
            {
                PopMessage.PopupMessage("读取当前工程文件的编制模式错误，无法刷新价格");
                return;
            }
            m_priceList = m_ucResource.GetMaterialPriceList();
            if (m_priceList.Count == 0)
            {
                PopMessage.PopupMessage("读取当前材料库的价格列表为空，无法刷新价格");
                return;
            }
            string currentLibName =string.Empty;
            if (System.IO.File.Exists(m_ucResource.CurrentMaterialLibpath))
                    currentLibName = System.IO.Path.GetFileNameWithoutExtension(m_ucResource.CurrentMaterialLibpath);
             // The dialog gets the mode and the current library path and is seeded with the
             // project's stored price IDs so earlier choices are preselected.
             UI.Project.CommonForm.FormBatchSetPrice formBatchSetPrice = new UI.Project.CommonForm.FormBatchSetPrice(modeCode,m_ucResource.CurrentMaterialLibpath, false);
            formBatchSetPrice.InitPrice(m_project.BaseInfo.PriceList);
            if (System.Windows.Forms.DialogResult.Yes == formBatchSetPrice.ShowDialog())
            {
                ProgressBarExtend.Show(true);
                List<string> priceList = formBatchSetPrice.PriceIDList;
                // The chosen ID list is saved on the project even when empty; prices are refreshed
                // only when it holds at least one ID.
                m_project.BaseInfo.PriceList = priceList;
                ProgressBarExtend.UpdateStatus(100, 50, "正在刷新材料季度价格", true);
                if (priceList != null && priceList.Count > 0)
                {
                    RefreshMaterialEquipmentPrice(priceList);
                }
                ProgressBarExtend.UpdateStatus(100, 100, "完成刷新材料季度价格", true);
                // The project is marked edited and the lists are redrawn whether or not any price
                // was refreshed.
                m_project.IsEdit = true;
                ShowRightData(true);
                SetControlEnable();
                ProgressBarExtend.Hide();
            }
            else
            {
                PopMessage.PopupMessage("当前操作已经取消");
            }
        }
        /// <summary>
        /// Resolves the selected detail row to a quantity record: material and machine rows jump to
        /// their parent ration, main-material and equipment rows to themselves. The event is raised
        /// with the target caption and the LSM row, which stays null for the last two lists.
        /// </summary>
        private void c1ButtonLocation_Click(object sender, EventArgs e)
        {
            if (c0FlexGridExtendBelow.Row < 0) return;
            Object selectObj = c0FlexGridExtendBelow.Rows[c0FlexGridExtendBelow.Row].UserData;
            if (null == selectObj) return;
            
            QuantityBaseEntity qty = null;
            LSMEntity lsm = null;
            switch(this.c1DockingTabRight.SelectedTab.Text) 
			{
				case "材料列表":
                case "机械列表":
					lsm = selectObj as LSMEntity;
					RationEntity ration = lsm.RationParent;
                    qty = (QuantityBaseEntity)ration;
					break;
				case "主材列表":
					MaterialEntity material = selectObj as MaterialEntity;
                    qty = (QuantityBaseEntity)material;
					break;
				case "设备列表":
					EquipmentEntity equipment = selectObj as EquipmentEntity;
                    qty = (QuantityBaseEntity)equipment;
					break;
            }
            // Nothing is raised when no handler is attached or the right tab caption matched no
            // case and qty stayed null.
            if (null != m_findQuantityRecordEvent && null != qty)
            {
                m_findQuantityRecordEvent(qty, "工程量编辑界面", lsm);
            }
        }

        /// <summary>
        /// Same lookup as the location button above, but sends the standard-design caption, so the
        /// subscriber opens that screen instead of quantity editing.
        /// </summary>
        private void c1ButtonLocationStandardDesign_Click(object sender, EventArgs e)
        {
            if (c0FlexGridExtendBelow.Row < 0) return;
            Object selectObj = c0FlexGridExtendBelow.Rows[c0FlexGridExtendBelow.Row].UserData;
            if (null == selectObj) return;

            QuantityBaseEntity qty = null;
            LSMEntity lsm = null;
            switch (this.c1DockingTabRight.SelectedTab.Text)
            {
                case "材料列表":
                case "机械列表":
                    lsm = selectObj as LSMEntity;
                    RationEntity ration = lsm.RationParent;
                    qty = (QuantityBaseEntity)ration;
                    break;
                case "主材列表":
                    MaterialEntity material = selectObj as MaterialEntity;
                    qty = (QuantityBaseEntity)material;
                    break;
                case "设备列表":
                    EquipmentEntity equipment = selectObj as EquipmentEntity;
                    qty = (QuantityBaseEntity)equipment;
                    break;
            }
            if (null != m_findQuantityRecordEvent && null != qty)
            {
                m_findQuantityRecordEvent(qty, "标准设计界面", lsm);
            }
        }

        #region 编辑前保存值
        /// <summary>
        /// Saves the cell value before editing so later edit handling can compare or restore it;
        /// indices beyond the grid's last row or column are ignored.
        /// </summary>
        private void c0FlexGridExtendRight_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Row > c0FlexGridExtendRight.Rows.Count - 1 || e.Col > c0FlexGridExtendRight.Cols.Count - 1)
                return;
            m_oldValue = c0FlexGridExtendRight.GetData(e.Row, e.Col);
        }
        #endregion
    }
}
