/*
 * Shows a catalog tree in the left grid and, for a selected leaf catalog, its projects in the
 * right grid, where the user can edit catalog names and replace flags and tick projects. Each edit
 * is split across a pair of handlers: BeforeEdit stores the cell's prior value in the shared
 * m_oldValue, and AfterEdit builds ChangeValueCommand objects from it and hands them to CmdManager
 * so they can be undone. When the command observer reports an execute or undo, the catalog grid is
 * repopulated, the project list is reloaded from the current selection, the undo/redo menu items
 * are enabled or disabled, and FormFlushEvent is raised. The control starts with an empty catalog
 * until InitCatalog supplies a root, and OnHandleDestroyed unhooks the handlers and releases the
 * resource manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Base.BaseData;
using Base.BaseSetting;
using Base.BaseInterface;
using Base.CustomControls;

using Model.ProjectModel;
using Business.Command;
using UI.ResourceManager;
using Business.CalculateQuantity;


namespace ProjectReview
{
    public partial class UserControlCatalogReview : UserControl
    {

        /// <summary>
        /// 修改了需要刷新窗口时调用
        /// </summary>
        public delegate void FormFlush();
        /// <summary>
        /// Raised after every command execute or undo completes, so the hosting window can refresh
        /// what it shows.
        /// </summary>
        public event FormFlush FormFlushEvent;

        /// <summary>
        /// Left grid holding the catalog tree; LoadCatalog binds it to a root, and
        /// UpdateDataTreeNode writes each catalog row.
        /// </summary>
        private C1FlexGridExtend<BaseRowData> m_c1FlexCatalog;
        /// <summary>
        /// Right grid listing the projects of the selected leaf catalog; it is reloaded by
        /// LoadProjectList on every catalog click or command completion.
        /// </summary>
        public C1FlexGridExtend<BaseRowData> m_c1FlexProjectDetail;
        /// <summary>
        /// Stays null until InitCatalog runs; CloseProject does nothing while it is null.
        /// </summary>
        public CatalogReview PrjReviewRoot = null;
        /// <summary>
        /// Shared by both grids: each BeforeEdit writes it and the matching AfterEdit reads it as
        /// the command's old value, so an edit in one grid must finish before the other grid starts
        /// one.
        /// </summary>
        private string m_oldValue = "";
        /// <summary>
        /// Every edit goes through this manager so it can be undone; its UndoCount and RedoCount
        /// drive the context menu.
        /// </summary>
        public CommandManager CmdManager = null;
        private InvaidCommandObserver m_commandObserver;

        private CommonChangeValueOperation m_changeValueOperation;
        private CommonTreeOperation<BaseRowData> m_treeOperation;

        /// <summary>
        /// Published through the static QuantityEditCommon.ResourceManage and released in
        /// OnHandleDestroyed.
        /// </summary>
        private UserControlResourceManager m_ucResource = null;
        
        public UserControlCatalogReview()
        {
            // Must run first, because the panels, splitter and menu items used below are created
            // here.
            InitializeComponent();

            m_c1FlexCatalog = new C1FlexGridExtend<BaseRowData>(false, false, 0);
            m_c1FlexCatalog.Parent = this.panelLeft;
            m_c1FlexCatalog.UpdateDataEvent += UpdateDataTreeNode;
            m_c1FlexCatalog.Click += m_c1FlexCatalog_Click;
            m_c1FlexCatalog.BeforeEdit += m_c1FlexCatalog_BeforeEdit;
            m_c1FlexCatalog.AfterEdit += m_c1FlexCatalog_AfterEdit;


            m_c1FlexProjectDetail = new C1FlexGridExtend<BaseRowData>(false, false, 0);
            m_c1FlexProjectDetail.UpdateDataEvent += m_c1FlexProjectDetail_UpdateDataEvent;
            m_c1FlexProjectDetail.AfterEdit += m_c1FlexProjectDetail_AfterEdit;
            m_c1FlexProjectDetail.BeforeEdit += m_c1FlexProjectDetail_BeforeEdit;

            m_c1FlexProjectDetail.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox; 
            m_c1FlexProjectDetail.Parent = this.panelRight;

            // Binding a null root gives the catalog grid its columns before any project is opened;
            // with nothing selected, the click call then loads an empty project list.
            LoadCatalog(null);
            m_c1FlexCatalog_Click(null, null);

            SplitterButton.AddShowHideEvent(splitterLeft);
            menuCatalog.Opening += new System.ComponentModel.CancelEventHandler(menuCatalog_Opening);
            // The context menu is attached only to the catalog grid, so delete, undo and redo are
            // offered only there.
            m_c1FlexCatalog.ContextMenuStrip = menuCatalog;

            MenuItemDelete.Image = SystemPath.ImageList1616.Images["16-16-删除.png"];
            MenuItemUndo.Image = SystemPath.ImageList1616.Images["16-16-撤销.png"];
            MenuItemRedo.Image = SystemPath.ImageList1616.Images["16-16-重做.png"];

            m_changeValueOperation = new CommonChangeValueOperation();
            m_treeOperation = new CommonTreeOperation<BaseRowData>();

            // The observer is created before CmdManager because the manager takes it; its two
            // events below tie command completion to the screen refresh.
            m_commandObserver = new InvaidCommandObserver();
            CmdManager = new CommandManager(m_commandObserver);
            m_commandObserver.OnExecuteComplete += m_CommandObserver_OnExecuteComplete;
            m_commandObserver.OnUndoComplete += m_CommandObserver_OnUndoComplete;

            m_ucResource = new UserControlResourceManager(Base.BaseData.DefineEnum.SoftType.PROJECT_EDE, Base.BaseData.DefineEnum.ProjectMode.RATION);
            // Stores this control's resource manager in a static, so code reading
            // QuantityEditCommon.ResourceManage uses this instance until another replaces it or
            // this control's handle is destroyed.
            QuantityEditCommon.ResourceManage = m_ucResource;
        }
        /// <summary>
        /// 获取选择的目录
        /// </summary>
        /// <returns></returns>
        public CatalogReview GetSelectICatalogItem()
        {
            // Returns null when nothing is selected or the selected item is not a CatalogReview.
            CatalogReview catalogItem = m_c1FlexCatalog.GetSelectItem() as CatalogReview;
            return catalogItem;
        }
        /// <summary>
        /// 初始化工程目录
        /// </summary>
        /// <param name="path"></param>
        public void InitCatalog(string path)
        {
            // Projects of the previous root are closed first; the new root built from path then
            // replaces the old one rather than merging with it.
            CloseProject();
            PrjReviewRoot = new CatalogReview();
            PrjReviewRoot.InitCatalog(path);
            LoadCatalog(this.PrjReviewRoot);
        }
        public void CloseProject()
        {
            if (null != PrjReviewRoot)
            {
                // Closes each PROJECT-typed item returned by the root's enumerator; PrjReviewRoot
                // itself is left in place.
                List<BaseRowData> curatalogs= PrjReviewRoot.GetChildrenEnumerator().FindAll(p => p.TypeId == RowDataType.PROJECT );
                foreach (BaseRowData catalog in curatalogs)
                {
                    (catalog as ProjectRowData).CloseProject();
                }
            }
                
        }
        /// <summary>
        /// 命令执行后的刷新
        /// </summary>
        /// <param name="command"></param>
        private void m_CommandObserver_OnExecuteComplete(ICommand command)
        {
            // Order matters: Populate rebuilds the catalog rows, then the click handler reloads
            // the project list from the selection, so a changed tick or a removed catalog shows
            // before the menu state and the host refresh.
            m_c1FlexCatalog.Populate(false, true);
            m_c1FlexCatalog_Click(null, null);
            SetControlEnable();
            if (null != FormFlushEvent)
            {
                FormFlushEvent();
            }
        }
        /// <summary>
        /// 命令撤销后的刷新
        /// </summary>
        /// <param name="command"></param>
        private void m_CommandObserver_OnUndoComplete(ICommand command)
        {
            // Same sequence as after an execute, so an undo leaves the view in the same state a
            // fresh execute would.
            m_c1FlexCatalog.Populate(false, true);
            m_c1FlexCatalog_Click(null, null);
            SetControlEnable();
            if (null != FormFlushEvent)
            {
                FormFlushEvent();
            }
        }

        void m_c1FlexProjectDetail_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Stores the check state as "True" or "False", the same form AfterEdit passes as the
            // new value through bCheck.ToString().
            bool bOldValue = m_c1FlexProjectDetail.GetCellCheck(e.Row, e.Col) == C1.Win.C1FlexGrid.CheckEnum.Checked;
            m_oldValue = bOldValue.ToString();
        }
        /// <summary>
        /// Project grid column indexes; they start at 1 because column 0 holds the row number, and
        /// their order must match InitProjectColumnList.
        /// </summary>
        public enum COLUMNS
        {
            PROJECT_CHECKED = 1,
            CATALOG_NAME_COLUMN,
            PROJECT_TYPE,
            BUDGET_TYPE,
            CREATE_TIME_COLUMN,
            MODIFY_TIME_COLUMN,
            PROJECT_FILE_PATH
        }

        void m_c1FlexProjectDetail_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Only the check column records a command; edits to any other column are ignored here.
            if (m_c1FlexProjectDetail.Cols[e.Col].Name.CompareTo("IsCheck") != 0)
            {
                return;
            }
            bool bCheck = m_c1FlexProjectDetail.GetCellCheck(e.Row, e.Col) == C1.Win.C1FlexGrid.CheckEnum.Checked;
            // If no project row is selected, nothing is recorded, and this also applies when the
            // header box is ticked.
            ProjectRowData curData = m_c1FlexProjectDetail.GetSelectItem() as ProjectRowData;
            if (null == curData) return;

            // Row 0 is the header. Ticking its check box sets every listed project at once. The
            // changes go into one batch so a single undo reverts them all. Each command takes the
            // row's own old value, not the header's old value from BeforeEdit.
            if (e.Row == 0)
            {
                List<ICommand> commandList = new List<ICommand>();
                // Starts at 1 to skip the header; with three projects listed, Rows.Count is 4 and
                // three commands are built.
                for (int i = 1; i < m_c1FlexProjectDetail.Rows.Count; i++)
                {
                    curData = m_c1FlexProjectDetail.Rows[i].UserData as ProjectRowData;
                    commandList.Add(new ChangeValueCommand(m_changeValueOperation, curData, "IsCheck", curData.IsCheck.ToString(), bCheck.ToString()));
                }
                BatchOperationCommand commandBatch = new BatchOperationCommand(commandList, true);
                CmdManager.AddCommand(commandBatch);
            }
            else
            {
                // A single row uses the value saved in BeforeEdit, then the header box is
                // recomputed so it unticks as soon as any row is unticked.
                CmdManager.AddCommand(new ChangeValueCommand(m_changeValueOperation, curData, "IsCheck", m_oldValue, bCheck.ToString()));
                SetHeadCheckState(m_c1FlexProjectDetail);
            }
        }
        /// <summary>
        /// Ticks every project under baseData, recursing through child catalogs; each project gets
        /// its own command, so undo reverts one project per step.
        /// </summary>
        public void SetProjectSelect(BaseRowData baseData)
        {
            if (null == baseData) return;
            if (baseData.TypeId == RowDataType.PROJECT)
            {
                bool ischeck = (baseData as ProjectRowData).IsCheck;
                CmdManager.AddCommand(new ChangeValueCommand(m_changeValueOperation, baseData, "IsCheck", ischeck, true));
                return;
            }
            else
            {
                foreach (BaseRowData child in baseData.Children)
                {
                    if (child.TypeId == RowDataType.PROJECT)
                    {
                        bool ischeck = (child as ProjectRowData).IsCheck;
                        CmdManager.AddCommand(new ChangeValueCommand(m_changeValueOperation, child, "IsCheck", ischeck, true));
                    }
                    else
                    {
                        SetProjectSelect(child);
                    }
                }
                return;
            }
        }
        /// <summary>
        /// Mirror of SetProjectSelect that unticks every project under baseData, again one command
        /// per project.
        /// </summary>
        public void SetProjectUnSelect(BaseRowData baseData)
        {
            if (null == baseData) return;
            if (baseData.TypeId == RowDataType.PROJECT)
            {
                bool ischeck = (baseData as ProjectRowData).IsCheck;
                CmdManager.AddCommand(new ChangeValueCommand(m_changeValueOperation, baseData, "IsCheck", ischeck, false));
                return;
            }
            else
            {
                foreach (BaseRowData child in baseData.Children)
                {
                    if (child.TypeId == RowDataType.PROJECT)
                    {
                        bool ischeck = (child as ProjectRowData).IsCheck;
                        CmdManager.AddCommand(new ChangeValueCommand(m_changeValueOperation, child, "IsCheck", ischeck, false));
                    }
                    else
                    {
                        SetProjectUnSelect(child);
                    }
                }
                return;
            }
        }
        /// <summary>
        /// The header box in row 0 is ticked only when at least one row exists and every row's
        /// column 1 reads "True". For rows True, False it stops at the second row and unticks; with
        /// no rows it also unticks.
        /// </summary>
        private void SetHeadCheckState(C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid)
        {
            for (int i = 1; i < c1FlexGrid.Rows.Count; i++)
            {
                string state = c1FlexGrid.GetDataDisplay(i, 1).ToString();
                if (state != true.ToString())
                {
                    c1FlexGrid.SetCellCheck(0, 1, C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                    return;
                }
            }
            C1.Win.C1FlexGrid.CheckEnum eState = c1FlexGrid.Rows.Count > 1 ? C1.Win.C1FlexGrid.CheckEnum.Checked : C1.Win.C1FlexGrid.CheckEnum.Unchecked;
            c1FlexGrid.SetCellCheck(0, 1, eState);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // When the handle is only being recreated the control lives on, so the handlers and
            // resource manager must stay hooked up.
            if (RecreatingHandle) return;
            m_c1FlexCatalog.UpdateDataEvent -= UpdateDataTreeNode;
            m_c1FlexCatalog.Click -= m_c1FlexCatalog_Click;
            m_c1FlexCatalog.BeforeEdit -= m_c1FlexCatalog_BeforeEdit;
            m_c1FlexCatalog.AfterEdit -= m_c1FlexCatalog_AfterEdit;
            m_c1FlexProjectDetail.UpdateDataEvent -= m_c1FlexProjectDetail_UpdateDataEvent;
            m_c1FlexProjectDetail.AfterEdit -= m_c1FlexProjectDetail_AfterEdit;

            MenuItemDelete.Click -= MenuItemDelete_Click;
            MenuItemUndo.Click -= MenuItemUndo_Click;
            MenuItemRedo.Click -= MenuItemRedo_Click;
            menuCatalog.Opening -= menuCatalog_Opening;

            m_commandObserver.OnExecuteComplete -= m_CommandObserver_OnExecuteComplete;
            m_commandObserver.OnUndoComplete -= m_CommandObserver_OnUndoComplete;

            // Clears the static only if it still points at this control's instance, leaving one
            // set by another control untouched.
            if (QuantityEditCommon.ResourceManage == m_ucResource)
            {
                QuantityEditCommon.ResourceManage = null;
            }
            if (m_ucResource != null)
            {
                m_ucResource.CloseResourse();
                m_ucResource.Dispose();
                m_ucResource = null;
            }
        }
        private void menuCatalog_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Recomputes undo/redo availability each time the menu opens, so the menu reflects the
            // current history.
            this.SetControlEnable();
        }
        private void SetControlEnable()
        {
            MenuItemUndo.Enabled = (this.CmdManager.UndoCount > 0);
            MenuItemRedo.Enabled = (this.CmdManager.RedoCount > 0);
        }

        void m_c1FlexCatalog_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // The catalog grid stores the cell's display text as the old value.
            m_oldValue = m_c1FlexCatalog.GetDataDisplay(e.Row, e.Col);
        }
        void m_c1FlexCatalog_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            string newValue = m_c1FlexCatalog.GetDataDisplay(e.Row, e.Col);
            // An edit that leaves the text unchanged records no command, so no empty undo steps
            // appear.
            if (newValue.Equals(m_oldValue))
            {
                return;
            }
            string colName = m_c1FlexCatalog.Cols[e.Col].Name;
            // Applies to every selected catalog, using the edited cell's old value for each. Every
            // CatalogReview also gets a second command switching ExcelCatalogName to ReplaceName
            // when ticked, or back to CatalogName when unticked. With two catalogs selected, four
            // commands go into one batch.
            if (colName == "IsReplace")
            {
                List<BaseRowData> catalogList = m_c1FlexCatalog.GetSelectItemList();
                if (null == catalogList)
                    return;
                List<ICommand> commandList = new List<ICommand>();
                string excelCatalogName;
                string changeExcelCatalogName;
                foreach (BaseRowData itemCatalog in catalogList)
                {
                    excelCatalogName = itemCatalog.ExcelCatalogName;
                    commandList.Add(new ChangeValueCommand(m_changeValueOperation, itemCatalog, colName, m_oldValue, newValue));
                    if (null != itemCatalog as CatalogReview)
                    {
                        changeExcelCatalogName = newValue == true.ToString() ? (itemCatalog as CatalogReview).ReplaceName : (itemCatalog as CatalogReview).CatalogName;
                        commandList.Add(new ChangeValueCommand(m_changeValueOperation, itemCatalog, "ExcelCatalogName", excelCatalogName, changeExcelCatalogName));
                    }
                }
                BatchOperationCommand commandBatch = new BatchOperationCommand(commandList, true);
                CmdManager.AddCommand(commandBatch);
            }
            else
            {
                // Other editable columns change only the single selected item.
                BaseRowData curData = m_c1FlexCatalog.GetSelectItem();
                if (null == curData) return;
                CmdManager.AddCommand(new ChangeValueCommand(m_changeValueOperation, curData, colName, m_oldValue, newValue));
            }
        }
        /// <summary>
        /// 工程目录刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void m_c1FlexCatalog_Click(object sender, EventArgs e)
        {
            // Only a leaf catalog shows projects; a non-leaf or an empty selection clears the
            // list. It is also called with null arguments to refresh after commands.
            CatalogReview curRow = m_c1FlexCatalog.GetSelectItem() as CatalogReview;
            if (null != curRow && curRow.IsLeaf)
            {
                LoadProjectList(curRow.Children);
            }
            else
            {
                LoadProjectList(new List<BaseRowData>());
            }
        }
        /// <summary>
        /// 工程目录
        /// </summary>
        public enum CATALOGCOLUMNS
        {
            /// <summary>
            /// Catalog grid column indexes; they start at 1 because LoadCatalog hides column 0, and
            /// their order must match InitColumnList.
            /// </summary>
            CATALOG_NAME_COLUMN = 1,
            EXCEL_CATALOG_NAME_COLUMN,
            USE_CHILD_COLUMN
        }
        /// <summary>
        /// Each Name is read back by the AfterEdit handler through Cols[e.Col].Name and passed to
        /// ChangeValueCommand as the property to change.
        /// </summary>
        public List<DefineColumn> InitColumnList()
        {
            List<DefineColumn> columnList = new List<DefineColumn>();
            DefineColumn defineColumn = null;
            defineColumn = new DefineColumn();
            defineColumn.Caption = "文件夹名";
            defineColumn.Name = "CatalogName";
            defineColumn.Width = 120;
            columnList.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "报表行名称";
            defineColumn.Name = "ExcelCatalogName";
            defineColumn.Width = 120;
            defineColumn.Editable = true;
            columnList.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "以子文件(夹)名替换";
            defineColumn.Name = "IsReplace";
            defineColumn.DataType = typeof(bool);
            defineColumn.Editable = true;
            defineColumn.Width = 150;
            columnList.Add(defineColumn);
            return columnList;
        }

        /// <summary>
        /// Fills one catalog row. It returns false without writing for PROJECT items; otherwise it
        /// writes the three columns and picks a tree icon: a leaf icon for leaves, otherwise open
        /// or closed by Expanded.
        /// </summary>
        public bool UpdateDataTreeNode(BaseRowData item, C1.Win.C1FlexGrid.Row row)
        {
            if (item.TypeId == RowDataType.PROJECT) return false;
            // Any item that is not a project is treated as a CatalogReview.
            CatalogReview catalogItem = item as CatalogReview;
            row[(int)CATALOGCOLUMNS.CATALOG_NAME_COLUMN] = catalogItem.CatalogName;
            row[(int)CATALOGCOLUMNS.EXCEL_CATALOG_NAME_COLUMN] = catalogItem.ExcelCatalogName;
            row[(int)CATALOGCOLUMNS.USE_CHILD_COLUMN] = catalogItem.IsReplace;
            String image = catalogItem.IsLeaf ? "15-14-tree-leaf.gif" : catalogItem.Expanded ? "15-14-tree-open.gif" : "15-14-tree-close.gif";
            m_c1FlexCatalog.SetCellImage(row.Index, m_c1FlexCatalog.Tree.Column, SystemPath.ImageList1514.Images[image]);
            return true;
        }
        /// <summary>
        /// 加载工程目录
        /// </summary>
        /// <param name="catalogRoot"></param>
        public void LoadCatalog(BaseRowData catalogRoot)
        {
            // Source and columns must be set before InitialControl builds the grid, and column 0
            // is hidden after the columns exist.
            m_c1FlexCatalog.CustomSource = catalogRoot;
            m_c1FlexCatalog.ColumnList = InitColumnList();
            m_c1FlexCatalog.Cols[0].Visible = false;
            m_c1FlexCatalog.InitialControl(true);
        }

        #region 工程详细列表
        /// <summary>
        /// Column order here fixes the indexes in the COLUMNS enum, and the first column is the one
        /// SetHeadCheckState reads as column 1.
        /// </summary>
        private List<DefineColumn> InitProjectColumnList()
        {
            List<DefineColumn> columnList = new List<DefineColumn>();

            DefineColumn defineColumn = new DefineColumn();
            defineColumn.Caption = "选择";
            defineColumn.Name = "IsCheck";
            defineColumn.Width = 50;
            defineColumn.Editable = true;
            defineColumn.TextAlign = TextAlign.Center;
            defineColumn.DataType = typeof(Boolean);
            columnList.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "名称";
            defineColumn.Name = "CatalogName";
            defineColumn.Width = 200;
            columnList.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "工程类别";
            defineColumn.Name = "ProjectType";
            columnList.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "预算类型";
            defineColumn.Name = "BudgetType";
            columnList.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "创建时间";
            defineColumn.Name = "CreatTime";
            columnList.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "修改时间";
            defineColumn.Name = "ModifyTime";
            columnList.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "路径";
            defineColumn.Name = "FilePath";
            columnList.Add(defineColumn);
            return columnList;
        }
        private bool m_c1FlexProjectDetail_UpdateDataEvent(BaseRowData curentData, C1.Win.C1FlexGrid.Row newRow)
        {
            // Catalog items and projects whose Visible is false are skipped; for the rest, column
            // 0 gets the row index and the other columns follow COLUMNS.
            if (curentData.TypeId == RowDataType.CATALOG) return false;
            ProjectRowData projectDetail = curentData as ProjectRowData;
            if (!projectDetail.Visible) return false;

            newRow[0] = newRow.Index;
            newRow[(int)COLUMNS.PROJECT_CHECKED] = projectDetail.IsCheck;
            newRow[(int)COLUMNS.CATALOG_NAME_COLUMN] = projectDetail.CatalogName;
            newRow[(int)COLUMNS.PROJECT_TYPE] = projectDetail.ProjectType;
            newRow[(int)COLUMNS.BUDGET_TYPE] = projectDetail.BudgetType;
            newRow[(int)COLUMNS.CREATE_TIME_COLUMN] = projectDetail.CreatTime;
            newRow[(int)COLUMNS.MODIFY_TIME_COLUMN] = projectDetail.ModifyTime;
            newRow[(int)COLUMNS.PROJECT_FILE_PATH] = projectDetail.FilePath;
            return true;

        }

        public void LoadProjectList(List<BaseRowData> projectList)
        {
            // The columns are rebuilt on every load; SelectionMode is set again after
            // InitialControl, and the header box is recomputed for the new rows.
            m_c1FlexProjectDetail.ColumnList = InitProjectColumnList();
            m_c1FlexProjectDetail.InitialControl(projectList);
            m_c1FlexProjectDetail.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            SetHeadCheckState(m_c1FlexProjectDetail);
        }
        #endregion

        private void MenuItemDelete_Click(object sender, EventArgs e)
        {
            // Removal proceeds only after the user confirms; a missing selection and a top-level
            // catalog without a parent are each refused with a message.
            if (MessageBoxExtend.Show("删除当前目录，将不会统计当前目录的工程文件，本地工程目录不会被移除，是否需要删除？", "删除目录", false) != DialogResult.Yes) return;
            BaseRowData selectData = m_c1FlexCatalog.GetSelectItem();
            if (selectData == null)
            {
                PopMessage.PopupMessage("不存在可删除的工程项目！");
                return;
            }
            if (null == selectData.Parent)
            {
                PopMessage.PopupMessage("不可删除第一层级的目录！");
                return;
            }
            // The parent and the current index are recorded so an undo can reinsert the catalog at
            // the same position.
            this.CmdManager.AddCommand(new RemoveCommand<BaseRowData>(m_treeOperation, selectData.Parent, selectData, selectData.Parent.Children.IndexOf(selectData)));
        }

        private void MenuItemUndo_Click(object sender, EventArgs e)
        {
            try
            {
                // Undoes one step; any exception is shown and logged instead of propagating.
                this.CmdManager.Undo(1);
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("撤消过程出现异常");
                PopMessage.WriteLog(ex);
            }
            finally
            {
                // Runs even after a failure, so the grid matches whatever state the undo left.
                this.m_c1FlexCatalog.Populate(false, true);
            }
        }

        private void MenuItemRedo_Click(object sender, EventArgs e)
        {
            try
            {
                // Redoes one step, with the same error handling and repopulation as undo.
                this.CmdManager.Redo(1);
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("重做过程出现异常");
                PopMessage.WriteLog(ex);
            }
            finally
            {
                this.m_c1FlexCatalog.Populate(false, true);
            }
        }
    }
}
