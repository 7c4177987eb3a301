/*
 * Searches project files on disk for quantities that match a keyword, lists the matching projects,
 * and lets the user edit prices, undo edits or batch-replace a material across the checked
 * projects. The left panel collects the project type, quantity type, keyword and folder, and
 * buttonSearch_Click hands them to a worker thread (FindProjectThreadFun). That thread walks the
 * folder, asks SearchServiceManager whether each file matches, and uses Invoke to add matching
 * files to the project grid on the UI thread. Clicking a project row opens that project and shows
 * its matching quantities in the detail grid. Each project file path gets its own CommandManager,
 * and all of them share one observer that recalculates and repaints the displayed project after
 * every execute or undo.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.IO;

using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.BaseSetting;
using Base.BaseInterface;
using Base.CustomControls;

using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Ribbon;

using Base.BaseSetting;
using Model.ProjectModel;
using Model.ProjectReportModel;

using Business.Command;
using UI.ProjectManager;

using UI.Project.CommonForm;
using Model.ResourceModel;

namespace Tool.SearchTool
{
    public partial class UserControlSearch : UserControl
    {
        #region 成员
        /// <summary>
        /// Raised by the two location buttons with the selected result and a target view name, so a
        /// host can jump to that quantity; add and remove go straight to the private delegate field
        /// below.
        /// </summary>
        public event FindQuantityRecordEventHandler FindQuantityRecordEvent
        {
            add
            {
                this.m_findQuantityRecordEvent += value;
            }
            remove
            {
                this.m_findQuantityRecordEvent -= value;
            }
        }
        private FindQuantityRecordEventHandler m_findQuantityRecordEvent = null;

        /// <summary>
        /// Raised after a market-price edit is recorded as a command, passing the edited result
        /// item so subscribers can refresh their copy of that quantity.
        /// </summary>
        public event FlushQuantityRecordEventHandler FlushQuantityRecordEvent
        {
            add
            {
                this.m_flushQuantityRecordEvent += value;
            }
            remove
            {
                this.m_flushQuantityRecordEvent -= value;
            }
        }
        private FlushQuantityRecordEventHandler m_flushQuantityRecordEvent = null;

        /// <summary>
        /// Detail tree grid built in code; it takes the place of the designer grid
        /// c1FlexGridDetailList, which is hidden.
        /// </summary>
        private C1FlexGridExtend<SearchDetailResultEntity> m_c1FlexGridSearchDetail;

        /// <summary>
        /// Single observer shared by every CommandManager created here, so any command on any
        /// project triggers the recalculate-and-repaint handlers.
        /// </summary>
        private InvaidCommandObserver m_commandObserver;

        /// <summary>
        /// Quantity type currently chosen in comboBoxQuantity; set from the combo handler and read
        /// when building searches.
        /// </summary>
        private QuantityType m_quantityType;

        /// <summary>
        /// Search criteria shared between the combo handlers, the search thread and row clicks;
        /// Project and SearchPath are overwritten whenever a project row is loaded.
        /// </summary>
        private SearchDetailEntity m_searchDetail = new SearchDetailEntity();

        private SearchServiceManager m_searchManager = null;

        /// <summary>
        /// Project type string taken from comboBoxProjectType; it is also the file-extension filter
        /// for the folder walk.
        /// </summary>
        private string m_projectType = "";

        /// <summary>
        /// Folder to search, set by SelectProjectPath from the key of the chosen catalog item.
        /// </summary>
        private string m_projectPath = "";

        /// <summary>
        /// Paths of every project whose row was clicked, with no duplicates.
        /// </summary>
        public List<string> OpenProjectList = null;

        //搜索线程
        private Thread searchThread = null;

        /// <summary>
        /// Helper that fills the detail grid, applies cell edits, opens and saves projects and
        /// syncs the header check box.
        /// </summary>
        private InitQuantityInfo m_initQuantityInfo = null;

        /// <summary>
        /// Cell value captured in BeforeEdit and used by AfterEdit as the old value of a price
        /// command.
        /// </summary>
        private object m_oldValue = "";

        /// <summary>
        /// One CommandManager per project file path, so each project keeps its own undo history
        /// while the user switches between rows.
        /// </summary>
        private Dictionary<string, CommandManager> commandManagerDic = null;

        /// <summary>
        /// Command manager of the project currently shown in the detail grid; null until the first
        /// project row is loaded.
        /// </summary>
        private CommandManager m_commandManager = null;

        /// <summary>
        /// Root of the detail tree for the project currently shown.
        /// </summary>
        private SearchDetailResultEntity m_searchDetailRoot = null;

        /// <summary>
        /// Paths of projects checked for batch material replacement; it grows with each replace
        /// request and is emptied only by LoadSerachProjectList.
        /// </summary>
        private List<string> m_selectProjectFilePathList = new List<string>();
        #endregion

        #region 成员方法
        /// <summary>
        /// 构造函数
        /// </summary>
        public UserControlSearch()
        {
            // InitializeComponent must run first because the designer already wires the combo
            // SelectedIndexChanged handlers, which Init below fires and which depend on
            // m_initQuantityInfo being set.
            InitializeComponent();
            m_initQuantityInfo = new InitQuantityInfo(null);
            commandManagerDic = new Dictionary<string, CommandManager>();
            m_commandObserver = new InvaidCommandObserver();
            m_commandObserver.OnExecuteComplete += new OnExecuteCompleteEventHandler(m_CommandObserver_OnExecuteComplete);
            m_commandObserver.OnUndoComplete += new OnUndoCompleteEventHandler(m_CommandObserver_OnUndoComplete);

            this.textBoxKey.MaxLength = 50;

            // The generic grid is parented to the designer grid's container and the designer grid
            // is hidden, so only this grid is visible and the fields of the designer grid go
            // unused.
            this.m_c1FlexGridSearchDetail = new C1FlexGridExtend<SearchDetailResultEntity>(false, true, 0);
            this.m_c1FlexGridSearchDetail.Parent = c1FlexGridDetailList.Parent;
            this.c1FlexGridDetailList.Visible = false;

            // Keeps the first three columns in view while scrolling horizontally.
            this.m_c1FlexGridSearchDetail.Cols.Frozen = 3;

            m_c1FlexGridSearchDetail.UpdateDataEvent += new C1FlexGridExtend<SearchDetailResultEntity>.UpdateDataHandle(UpdateDataNode);
            m_c1FlexGridSearchDetail.BeforeEdit += new RowColEventHandler(m_c1FlexGridSearchDetail_BeforeEdit);
            m_c1FlexGridSearchDetail.AfterEdit += new RowColEventHandler(m_c1FlexGridSearchDetail_AfterEdit);
            m_c1FlexGridSearchDetail.EnterCell += new EventHandler(m_c1FlexGridSearchDetail_EnterCell);

            // The undo/replace context menu belongs to the detail grid, not the project list.
            this.m_c1FlexGridSearchDetail.ContextMenuStrip = this.menuUndo;
            this.menuItemUndo.Image = SystemPath.ImageList1616.Images["16-16-撤销.png"];
            this.menuItemAllUndo.Image = SystemPath.ImageList1616.Images["16-16-撤销.png"];

            this.m_searchManager = new SearchServiceManager();

            this.OpenProjectList = new List<string>();
            // Init selects combo items, which raises c1Combo_TextChanged and sets m_projectType,
            // the quantity type list and m_projectPath before the control is shown.
            this.Init();

            SplitterButton.AddShowHideEvent(this.splitterLeft);
        }
        
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Stops a running search thread, then unhooks every event handler and closes the material
        /// dialog; exceptions during the cleanup are swallowed so teardown always reaches the end.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The thread counts as stopped if it was never created or has already finished.
            bool isStopped = null == this.searchThread || !this.searchThread.IsAlive;
            if (!isStopped)
            {
                this.searchThread.Abort();
            }

            base.OnHandleDestroyed(e);
            try
            {
                m_c1FlexGridSearchDetail.UpdateDataEvent -= new C1FlexGridExtend<SearchDetailResultEntity>.UpdateDataHandle(UpdateDataNode);
                m_c1FlexGridSearchDetail.BeforeEdit -= new RowColEventHandler(m_c1FlexGridSearchDetail_BeforeEdit);
                m_c1FlexGridSearchDetail.AfterEdit -= new RowColEventHandler(m_c1FlexGridSearchDetail_AfterEdit);
                m_c1FlexGridSearchDetail.EnterCell -= new EventHandler(m_c1FlexGridSearchDetail_EnterCell);

                this.comboBoxProjectType.SelectedIndexChanged -= new EventHandler(c1Combo_TextChanged);
                this.comboBoxQuantity.SelectedIndexChanged -= new EventHandler(c1Combo_TextChanged);
                this.comboBoxCatalogPath.SelectedIndexChanged -= new EventHandler(c1Combo_TextChanged);
                this.buttonSearch.Click -= new EventHandler(buttonSearch_Click);

                this.c1ButtonLocationQuantity.Click -= new EventHandler(c1ButtonLocationQuantity_Click);
                this.c1ButtonLoaclStandard.Click -= new EventHandler(this.c1ButtonLoaclStandard_Click);

                panelLeft.SizeChanged -= new EventHandler(panelLeft_SizeChanged);
                c0FlexGridProjectList.Click -= new EventHandler(c0FlexGridProjectList_Click);
                c0FlexGridProjectList.AfterEdit -= new RowColEventHandler(c0FlexGridProjectList_AfterEdit);
                this.menuUndo.Opening -= new System.ComponentModel.CancelEventHandler(this.UndoMenuStrip_Opening);

                // Same teardown as formMaterial_FormCloseEvent: unhook both dialog events before
                // closing so the close does not call back into this control.
                if (null != this.formMaterial)
                {
                    this.formMaterial.AddResourceDataEvent -= new SelectMaterialItemDelegate(formMaterial_ReplaceResourceDataEvent);
                    this.formMaterial.FormCloseEvent -= new FormBachReplaceMaterial.FormDlgClose(formMaterial_FormCloseEvent);
                    this.formMaterial.CloseDlg();
                    this.formMaterial = null;
                }
            }
            catch (System.Exception)
            {
            }
        }
         
        #region private方法
        /// <summary>
        /// Resets the project list and shows an empty detail tree when the control first loads.
        /// </summary>
        private void UserControlSearch_Load(object sender, EventArgs e)
        {
            this.LoadSerachProjectList();
            this.InitSearchDetailCtrl(new SearchDetailResultEntity(null));
        }

        /// <summary>
        /// Fills the three left-hand combos: project type entries depend on the dongle type check,
        /// and the catalog combo gets a blank entry, a browse entry and the default user project
        /// folder, which is selected.
        /// </summary>
        private void Init()
        {
            this.comboBoxProjectType.Items.Clear();
            // Both project types are added only when the EDE flag bit is set in the dog type.
            DogType dogtype = Verify.getDogType();
            if ((dogtype & DogType.EDE) == DogType.EDE)
            {
                this.comboBoxProjectType.Items.Add("配网清单计价");
                this.comboBoxProjectType.Items.Add("配网定额计价");
            }
            // Selecting index 0 raises c1Combo_TextChanged, which sets m_projectType and rebuilds
            // the quantity combo.
            this.comboBoxProjectType.SelectedIndex = 0;
            this.comboBoxCatalogPath.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCatalogPath.Items.Add(new GlobalVariables.ListItem("", ""));
            this.comboBoxCatalogPath.Items.Add(new GlobalVariables.ListItem("浏览...", "浏览..."));
            string strFolderPath = SystemPath.ApplicationPath + @"\用户工程";
            string strTmp = Path.GetFileName(strFolderPath);
            GlobalVariables.ListItem defaultItem = new GlobalVariables.ListItem(strFolderPath, strTmp);
            this.comboBoxCatalogPath.Items.Add(defaultItem);
            // Selecting the default folder raises c1Combo_TextChanged, which copies its key into
            // m_projectPath.
            this.comboBoxCatalogPath.SelectedItem = defaultItem;
        }

        /// <summary>
        /// Resets the project grid to its header row and four columns: 0 row number, 1 check box, 2
        /// project name, 3 full path; it also empties the list of projects picked for replacement.
        /// </summary>
        private void LoadSerachProjectList()
        {
            this.m_selectProjectFilePathList.Clear();

            this.c0FlexGridProjectList.Clear();
            this.c0FlexGridProjectList.Rows.Count = 1;
            this.c0FlexGridProjectList.Cols.Count = 4;
            this.c0FlexGridProjectList.Cols[1].Caption = "选择";
            this.c0FlexGridProjectList.Cols[1].Name = "IsCheck";
            this.c0FlexGridProjectList.Cols[1].TextAlign = TextAlignEnum.CenterCenter;
            this.c0FlexGridProjectList.Cols[1].DataType = typeof(bool);
            this.c0FlexGridProjectList.Cols[1].AllowEditing = true;
            this.c0FlexGridProjectList.Cols[1].Width = 50;
            this.c0FlexGridProjectList.Cols[2].Caption = "工程名称";
            this.c0FlexGridProjectList.Cols[2].Name = "ProjectName";
            this.c0FlexGridProjectList.Cols[2].Width = 200;
            this.c0FlexGridProjectList.Cols[2].AllowEditing = false;
            this.c0FlexGridProjectList.Cols[3].AllowEditing = false;
            this.c0FlexGridProjectList.Cols[3].Name = "ProjectPath";
            this.c0FlexGridProjectList.Cols[3].Caption = "工程路径";
            this.c0FlexGridProjectList.AllowSorting = AllowSortingEnum.None;

            // Row 0 holds the header check box that c0FlexGridProjectList_AfterEdit uses to check
            // or uncheck every row at once.
            this.c0FlexGridProjectList.SetCellCheck(0, 1, CheckEnum.Unchecked);
        }

        private void InitSearchDetailCtrl(SearchDetailResultEntity entity)
        {
            // A null entity clears the detail grid at the start of a search; a
            // SearchDetailResultEntity(null) shows an empty tree.
            m_initQuantityInfo.LoadCombinDetail(this.m_c1FlexGridSearchDetail, entity);
        }

        //更新工程量编辑节点
        private bool UpdateDataNode(SearchDetailResultEntity item, Row row)
        {
            // Called by the detail grid when a cell value must be written back into the quantity
            // behind a row.
            return m_initQuantityInfo.CombinUpdateValue(m_c1FlexGridSearchDetail, item, row, false);
        }

        /// <summary>
        /// 下拉列表选择Text改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1Combo_TextChanged(object sender, EventArgs e)
        {
            // All three combos share this handler and are told apart by their Name, so renaming a
            // combo in the designer silently disables its branch.
            ComboBox c1Combo = sender as ComboBox;
            if (null == c1Combo || CommonFunctions.IsBlank(c1Combo.Name)) return;

            // Combos are switched to list-only whenever an item is chosen, so values can only be
            // picked from the list.
            c1Combo.DropDownStyle = ComboBoxStyle.DropDownList;

            switch (c1Combo.Name)
            {
                case "comboBoxProjectType":
                    //工程类型修改下工程量类型重新初始化
                    this.m_projectType = m_initQuantityInfo.GetProjectType(this.comboBoxProjectType);
                    // Changing the project type rebuilds the quantity type list, which in turn
                    // raises this handler again for comboBoxQuantity.
                    this.InitQuantityType(this.m_projectType);
                    break;
                case "comboBoxQuantity":
                    this.QuantityType = m_initQuantityInfo.GetQuantityType(comboBoxQuantity.Text);
                    // Enabling the replace-material menu depends on the quantity type; switching
                    // to a type other than material or equipment also closes an open replace
                    // dialog.
                    this.EnableMenuItem(this.QuantityType);
                    break;
                case "comboBoxCatalogPath":
                    this.SelectProjectPath();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds the quantity type list for a project type: the bill type gets component, bill and
        /// mix-ratio entries, the ration type gets component only, and any non-empty type then gets
        /// ration, material, equipment and independent-fee entries.
        /// </summary>
        private void InitQuantityType(string projectType)
        {
            this.comboBoxQuantity.Items.Clear();
            // An empty project type yields one blank entry and nothing is selected, so no quantity
            // type is set.
            if (projectType == "")
            {
                this.comboBoxQuantity.Items.Add("");
                return;
            }
            if (projectType == SystemPath.DISTRIBUTION_BILL_FILE_TYPE)
            {
                this.comboBoxQuantity.Items.Add("组件");
                this.comboBoxQuantity.Items.Add("清单");
                this.comboBoxQuantity.Items.Add("配合比");
            }
            else if (projectType == SystemPath.DISTRIBUTION_RATION_FILE_TYPE)
            {
                this.comboBoxQuantity.Items.Add("组件");
            }

            this.comboBoxQuantity.Items.Add("定额");
            this.comboBoxQuantity.Items.Add("材料");
            this.comboBoxQuantity.Items.Add("设备");
            this.comboBoxQuantity.Items.Add("独立费");
            // Selecting the first entry raises c1Combo_TextChanged, so QuantityType always matches
            // the visible selection.
            this.comboBoxQuantity.SelectedIndex = 0;
        }

        /// <summary>
        /// Turns the catalog combo selection into m_projectPath; choosing the browse entry opens a
        /// folder dialog and adds or reselects the picked folder as an entry.
        /// </summary>
        private void SelectProjectPath()
        {
            GlobalVariables.ListItem selectItem = null;
            if (this.comboBoxCatalogPath.SelectedIndex != -1)
            {
                selectItem = this.comboBoxCatalogPath.SelectedItem as GlobalVariables.ListItem;
                if (null == selectItem)
                    return;
            }
            // Items are ListItem objects whose Key is the full path; the blank and browse entries
            // use "" and the browse text as keys.
            if (selectItem.Key.Equals("浏览..."))
            {
                // Moving the selection to the blank entry first re-enters this handler and resets
                // m_projectPath to "", so a cancelled dialog leaves no folder chosen.
                foreach (GlobalVariables.ListItem item in this.comboBoxCatalogPath.Items)
                {
                    if (item.Key.Equals(""))
                    {
                        this.comboBoxCatalogPath.SelectedItem = item;
                        break;
                    }
                }

                //选择工程文件所在的目录
                FolderBrowserDialog fileDlg = new FolderBrowserDialog();
                fileDlg.SelectedPath = SystemPath.UserProjectPath;
                fileDlg.Description = "请选择工程文件所在的目录，将搜索该目录下的所有工程文件，支持子文件夹！";
                if (DialogResult.OK != fileDlg.ShowDialog())
                {
                    return;
                }

                this.m_projectPath = fileDlg.SelectedPath;
                bool hasExist = false;
                // A folder already in the list is reselected instead of added twice; reselecting
                // raises this handler again, which sets m_projectPath from the key.
                foreach (GlobalVariables.ListItem item in this.comboBoxCatalogPath.Items)
                {
                    if (fileDlg.SelectedPath.Equals(item.Key))
                    {
                        this.comboBoxCatalogPath.SelectedItem = item;
                        hasExist = true;
                        break;
                    }
                }

                if (!hasExist)
                {
                    string strTmp = Path.GetFileName(fileDlg.SelectedPath);
                    // For a drive root such as C:\ Path.GetFileName returns an empty string, so
                    // the full path is shown instead.
                    if (StringExtend.IsBlank(strTmp))
                    {
                        //如果是磁盘根目录\，则取根目录
                        strTmp = fileDlg.SelectedPath;
                    }
                    selectItem = new GlobalVariables.ListItem(fileDlg.SelectedPath, strTmp);
                    this.comboBoxCatalogPath.Items.Add(selectItem);
                    this.comboBoxCatalogPath.SelectedItem = selectItem;
                }
            }
            else
            {
                this.m_projectPath = selectItem.Key;
            }
        }

        /// <summary>
        /// Returns the first missing-input message in the order project type, quantity type,
        /// keyword, folder; an empty string means the input is complete and has been copied into
        /// m_searchDetail.
        /// </summary>
        private string CheckSearchDeatail()
        {
            // Refreshes the replace-material menu for the chosen quantity type before validating.
            this.EnableMenuItem(this.QuantityType);

            if (StringExtend.IsBlank(this.comboBoxProjectType.Text))
            {
                return "请选择工程类型";
            }
            else if (StringExtend.IsBlank(this.comboBoxQuantity.Text))
            {
                return "请选择工程量类型";
            }
            else if (StringExtend.IsBlank(this.textBoxKey.Text))
            {
                return "请输入搜索关键词，编号、名称等工程量信息";
            }
            else if (StringExtend.IsBlank(this.comboBoxCatalogPath.Text))
            {
                return "请选择您要搜索的工程文件目录";
            }

            this.m_searchDetail.ProjectType = this.m_projectType;
            this.m_searchDetail.QuantityType = this.QuantityType;
            this.m_searchDetail.keyWord = textBoxKey.Text;
            this.m_searchDetail.ProjectPath = this.m_projectPath;

            return "";
        }
        /// <summary>
        /// Wraps m_quantityType; all reads and writes here go through this property.
        /// </summary>
        private QuantityType QuantityType
        {
            get
            {
                return m_quantityType;
            }

            set
            {
                m_quantityType = value;
            }
        }

        //工程查找
        private List<string> m_projectList = new List<string>();

        /// <summary>
        /// Cancellation flag read by the search thread between files and folders; set by
        /// CancelThread and reset at the start of each search.
        /// </summary>
        private bool IsStop = false;
        private delegate void UpdateC1Control(object obj);

        private delegate void UpdateShowProgressData(string msg, int pos);
        /// <summary>
        /// Starts a search: validates the input, clears the project and detail grids, starts a
        /// marquee progress bar, adjusts the location buttons and launches the worker thread.
        /// </summary>
        private void buttonSearch_Click(object sender, EventArgs e)
        {
            // ShowProgressData sets IsStop to true when a search finishes, so it must be cleared
            // here or the next search would stop at once.
            IsStop = false;
            this.m_projectList.Clear();

            //检查输入查询的数据
            string msg = this.CheckSearchDeatail();
            if (!StringExtend.IsBlank(msg))
            {
                PopMessage.PopupMessage(msg);
                return;
            }


            this.LoadSerachProjectList();
            this.InitSearchDetailCtrl(null);

            this.progressBarSearch.Minimum = 0;
            this.progressBarSearch.Maximum = 10;
            this.progressBarSearch.Style = ProgressBarStyle.Marquee;
            this.progressBarSearch.MarqueeAnimationSpeed = 50;
            // Button text and state depend on the criteria just copied into m_searchDetail by
            // CheckSearchDeatail.
            this.SetButtonState();

            #region 搜索工程
            this.SearchProject();
            #endregion
        }

        /// <summary>
        /// Loads only the base info of a project file and reports whether it has an open password,
        /// used to avoid opening protected projects automatically.
        /// </summary>
        private bool ProjectHasPassword(string filePath)
        {
            ProjectEntity project = new ProjectEntity(null);
            project.BaseInfo.FilePath = CommonFunctions.FormatPath(filePath);
            ProjectEntityManager.LoadBaseInfo(project, filePath, false);
            if (StringExtend.IsBlank(project.Password.OpenProjectPassword))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs FindProjectThreadFun on a new thread and disables the search button;
        /// ShowProgressData re-enables it when progress reaches 100.
        /// </summary>
        private void SearchProject()
        {
            try
            {
                this.searchThread = new Thread(new ThreadStart(FindProjectThreadFun));
                this.searchThread.Start();
                this.SetButtonEnable(false);
            }
            catch (Exception err)
            {
                this.searchThread.Abort();
                PopMessage.WriteLog(err);
                this.SetButtonEnable(true);
            }
        }

        /// <summary>
        /// Recursively adds to m_projectList every file whose extension ends with filter, reporting
        /// the current file or folder on the UI thread; an exception ends the listing of that
        /// folder only, since each recursion level has its own catch.
        /// </summary>
        private void SelectFiles(string strFolderPath, string filter)
        {
            try
            {
                if (IsStop) return;
                DirectoryInfo Dir = new DirectoryInfo(strFolderPath);
                FileSystemInfo[] fileList = Dir.GetFileSystemInfos();
                foreach (FileSystemInfo i in fileList)
                {
                    UpdateShowProgressData UpdateShowProgress = new UpdateShowProgressData(this.ShowProgressData);
                    if (i is FileInfo)
                    {
                        if (i.Extension.EndsWith(filter))
                        {
                            if (IsStop) return;
                            // The value 50 is below 100, so ShowProgressData only updates the text
                            // and does not end the search.
                            this.Invoke(UpdateShowProgress, new object[2] { i.FullName, 50 });
                            this.m_projectList.Add(i.FullName);
                        }
                    }
                    else if (i is DirectoryInfo)
                    {
                        if (IsStop) return;
                        this.Invoke(UpdateShowProgress, new object[2] { strFolderPath, 50 });
                        SelectFiles(i.FullName, filter);
                    }
                }
            }
            catch (Exception err)
            {
                PopMessage.WriteLog(err);
            }
        }

        /// <summary>
        /// Worker thread body: collects candidate files, asks the search manager about each one and
        /// pushes matches to the project grid through Invoke, since the grids may only be touched
        /// on the UI thread.
        /// </summary>
        private void FindProjectThreadFun()
        {
            this.SelectFiles(m_searchDetail.ProjectPath, m_searchDetail.ProjectType);
            this.m_searchManager.LocalProjectList = this.m_projectList;

            UpdateShowProgressData UpdateShowProgress = new UpdateShowProgressData(ShowProgressData);
            UpdateC1Control UpdateC1ControlInfo = new UpdateC1Control(UpdateProjectListInfo);

            // With no candidate files, progress jumps to 100, which ends the marquee and
            // re-enables the search button.
            if (this.m_searchManager.LocalProjectList.Count == 0)
            {
                if (IsStop) return;
                this.Invoke(UpdateShowProgress, new object[2] { "未能找到符合条件的工程文件！", 100 });//传参数
            }
            else
            {
                int j = 0;
                // Step per file so progress spreads over 0..99: with 3 files the step is 33 and j
                // runs 33, 66, 99; with more than 100 files the step is 1.
                int i = this.m_searchManager.LocalProjectList.Count > 100 ? 1 : (100 / this.m_searchManager.LocalProjectList.Count);
                bool HasResult = false;
                // A private copy of the criteria, so setting Project and SearchPath per file does
                // not touch m_searchDetail, which a row click on the UI thread also writes.
                SearchDetailEntity searchDetail = new SearchDetailEntity();
                searchDetail.ProjectType = m_searchDetail.ProjectType;
                searchDetail.QuantityType = m_searchDetail.QuantityType;
                searchDetail.keyWord = m_searchDetail.keyWord;
                searchDetail.ProjectPath = m_searchDetail.ProjectPath;
                foreach (string item in this.m_searchManager.LocalProjectList)
                {
                    if (IsStop) return;
                    j = j + i;
                    // Capped at 99 because 100 is the signal that ends the search in
                    // ShowProgressData; e.g. with 7 files the step is 14 and j ends at 98.
                    j = j >= 100 ? 99 : j;
                    this.Invoke(UpdateShowProgress, new object[2] { "正在查找工程文件" + Path.GetFileNameWithoutExtension(item), j });//传参数

                    ProjectEntity project = this.m_initQuantityInfo.OpenProject(item);
                    searchDetail.Project = project;
                    searchDetail.SearchPath = item;
                    if (this.m_searchManager.FindQuantity(searchDetail))
                    {
                        if (IsStop) return;
                        this.Invoke(UpdateC1ControlInfo, new object[1] { item });//传参数
                        HasResult = true;
                    }
                }
                if (!HasResult)
                {
                    if (IsStop) return;
                    // An empty path adds a placeholder row that has no project, so the grid shows
                    // that nothing matched.
                    this.Invoke(UpdateC1ControlInfo, new object[1] { "" });
                }

                if (IsStop) return;
                // Syncs the header check box with the rows after the list is complete.
                this.Invoke(new MethodInvoker(delegate { this.m_initQuantityInfo.SetHeadCheckState(this.c0FlexGridProjectList); }));
                this.Invoke(UpdateShowProgress, new object[2] { "工程搜索完成！", 100 });//传参数
            }
        }

        /// <summary>
        /// 更新查找进度状态信息
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="pos"></param>
        private void ShowProgressData(string msg, int pos)
        {
            this.textBoxSearchInfo.Text = msg;
            // Only a position of 100 ends the search: the bar switches to a full block, the button
            // is re-enabled and CancelThread(true) sets IsStop.
            if (pos == 100)
            {
                //进度显示结束
                this.progressBarSearch.Style = ProgressBarStyle.Blocks;
                this.progressBarSearch.Maximum = 100;
                this.progressBarSearch.Value = 100;
                this.SetButtonEnable(true);
                this.CancelThread(true);//读取工程结束，关闭搜索按钮线程
            }
        }

        /// <summary>
        /// 更新工程列表信息
        /// </summary>
        /// <param name="obj"></param>
        private void UpdateProjectListInfo(object obj)
        {
            // Runs on the UI thread via Invoke from the search thread; the file path is stored
            // both as row UserData and in the path column.
            string filePath = obj as string;
            string fileName = Path.GetFileNameWithoutExtension(filePath);

            //此处为什么不能用c0FlexGridProjectList.AddItem实现
            //因为C1.Win.C1FlexGrid.C1FlexGrid跨线程访问会报错，所以必须要用（InvokeRequired + Invoke + 委托）
            Row row = this.c0FlexGridProjectList.Rows.Insert(this.c0FlexGridProjectList.Rows.Count);
            row.UserData = filePath;
            // Row number column: after the insert the count includes the header, so the first data
            // row gets 1.
            row[0] = this.c0FlexGridProjectList.Rows.Count - 1;
            row["IsCheck"] = false;
            row["ProjectName"] = fileName;
            row["ProjectPath"] = filePath;

            // A count of 2 means this is the first data row; its details are shown right away
            // unless the file is password protected, in which case an empty tree is shown.
            if (this.c0FlexGridProjectList.Rows.Count == 2)//加载首个工程明细
            {
                if (this.ProjectHasPassword(filePath))
                {
                    this.InitSearchDetailCtrl(new SearchDetailResultEntity(null));
                }
                else
                    this.c0FlexGridProjectList_Click(null, null);
            }
        }
        #endregion

        /// <summary>
        /// Handles check box edits in the project list: checking the header row sets every data row
        /// to match, and checking a data row recomputes the header state.
        /// </summary>
        private void c0FlexGridProjectList_AfterEdit(object sender, RowColEventArgs e)
        {
            if (this.c0FlexGridProjectList.Cols[e.Col].Name.CompareTo("IsCheck") != 0) return;

            bool blResIsCheck = this.c0FlexGridProjectList.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked;
            if (e.Row == 0)
            {
                for (int i = 1; i < this.c0FlexGridProjectList.Rows.Count; i++)
                {
                    CheckEnum value = blResIsCheck == true ? CheckEnum.Checked : CheckEnum.Unchecked;
                    this.c0FlexGridProjectList.SetCellCheck(i, 1, value);
                }
            }
            else
            {
                this.m_initQuantityInfo.SetHeadCheckState(this.c0FlexGridProjectList);
            }
        }

        private void panelLeft_SizeChanged(object sender, EventArgs e)
        {
            panelLeft.Refresh();
        }

        /// <summary>
        /// Opens the project behind the current row, recalculates it, picks or creates its command
        /// manager and shows its matching quantities in the detail grid; undo, replace and refresh
        /// reuse it to reload the current row.
        /// </summary>
        private void c0FlexGridProjectList_Click(object sender, EventArgs e)
        {
            if (this.c0FlexGridProjectList.Row < 0)
                return;
            string projectFilePath = this.c0FlexGridProjectList.Rows[this.c0FlexGridProjectList.Row].UserData as string;
            string projectName = this.c0FlexGridProjectList.Rows[this.c0FlexGridProjectList.Row]["ProjectName"].ToString();

            // The header row and the placeholder row have no path in UserData; they show an empty
            // tree and re-enable the search button.
            if (StringExtend.IsBlank(projectFilePath))
            {
                this.InitSearchDetailCtrl(new SearchDetailResultEntity(null));
                this.SetButtonEnable(true);
                return;
            }
            if (!this.OpenProjectList.Contains(projectFilePath))
            {
                this.OpenProjectList.Add(projectFilePath);
            }
            ProgressBarExtend.Show(true);
            ProgressBarExtend.UpdateStatus(100, 40, "加载工程" + projectName + "工程量明细", true);
            IReportHandle reportDataManager = new ReportDataManager();
            ProjectEntity project = ProjectEntityManager.OpenProject(projectFilePath, reportDataManager, true, true, true);
            if (null != project)
            {
                project.CalculateProject();
                // Ration-mode projects also load and calculate their combination quantities before
                // the detail search runs.
                if (project.BaseInfo.ProjectMode == ProjectMode.RATION)//加载组合量
                {
                    project.LoadCombinationQuantity(true);
                    project.CombinationQuantityTable.Calculate(project);
                }

                ProgressBarExtend.UpdateStatus(100, 70, "加载工程" + projectName + "工程量明细", true);

                //初始化搜索工程量明细显示
                this.m_searchDetail.Project = project;
                this.m_searchDetail.SearchPath = projectFilePath;
                this.m_initQuantityInfo.SetProject(project);
                // Reusing the stored manager keeps the undo history of a project across row
                // switches.
                if (this.commandManagerDic.ContainsKey(projectFilePath))
                {
                    this.m_commandManager = this.commandManagerDic[projectFilePath];
                }
                else
                {
                    this.m_commandManager = new CommandManager(m_commandObserver);
                    this.commandManagerDic[projectFilePath] = this.m_commandManager;
                }

                this.m_searchDetailRoot = this.m_searchManager.SearchProjectDetail(this.m_searchDetail);
                this.InitSearchDetailCtrl(this.m_searchDetailRoot);

                ProgressBarExtend.UpdateStatus(100, 100, "加载工程" + projectName + "工程量明细", true);
            }
            ProgressBarExtend.Hide();
        }

        /// <summary>
        /// Records the cell value before editing and cancels the edit when the focused quantity is
        /// not editable.
        /// </summary>
        private void m_c1FlexGridSearchDetail_BeforeEdit(object sender, RowColEventArgs e)
        {
            this.m_oldValue = this.m_c1FlexGridSearchDetail.GetData(e.Row, e.Col);

            if (null == this.m_c1FlexGridSearchDetail.FocusedNode) return;
            SearchDetailResultEntity item = this.m_c1FlexGridSearchDetail.FocusedNode.UserData as SearchDetailResultEntity;
            if (null != item && !item.Quantity.Editable)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 工程量单元格结束编辑，相应资源、材料单价修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_c1FlexGridSearchDetail_AfterEdit(object sender, RowColEventArgs e)
        {
            string colName = this.m_c1FlexGridSearchDetail.Cols[e.Col].Name;
            SearchDetailResultEntity item = this.m_c1FlexGridSearchDetail.FocusedNode.UserData as SearchDetailResultEntity;
            object newValue = this.m_c1FlexGridSearchDetail.GetData(e.Row, e.Col);
            // Returns when the value object is the one captured in BeforeEdit or no result item is
            // focused.
            if (newValue == this.m_oldValue || null == item)
            {
                return;
            }

            if (item.Quantity.TypeID == QuantityType.MATERIAL || item.Quantity.TypeID == QuantityType.EQUIPMENT)
            {
                if (colName == "EquMarketPrice" || colName == "MatMarketPrice")
                {
                    ChangeEntityByPriceCommand command = new ChangeEntityByPriceCommand(item.Quantity, colName, newValue, this.m_oldValue);
                    // Without a loaded project there is no command manager, so neither the command
                    // nor the flush event happens.
                    if (null != this.m_commandManager)
                    {
                        this.m_commandManager.AddCommand(command);
                        if (null != this.m_flushQuantityRecordEvent && null != item)
                        {
                            this.m_flushQuantityRecordEvent(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets per row whether the market-price column under the cursor may be edited: the
        /// equipment price only on unlocked equipment rows, the material price only on unlocked
        /// material rows; other columns keep their current setting.
        /// </summary>
        private void m_c1FlexGridSearchDetail_EnterCell(object sender, EventArgs e)
        {
            if (null == this.m_c1FlexGridSearchDetail.FocusedNode) return;

            SearchDetailResultEntity item = this.m_c1FlexGridSearchDetail.FocusedNode.UserData as SearchDetailResultEntity;
            if (null == item || null == item.Quantity) return;

            string colName = this.m_c1FlexGridSearchDetail.Cols[this.m_c1FlexGridSearchDetail.Col].Name;
            bool marketAllowEdit = this.m_c1FlexGridSearchDetail.Cols[this.m_c1FlexGridSearchDetail.Col].AllowEditing;

            switch (colName)
            {
                case "EquMarketPrice":
                    marketAllowEdit = item.Quantity.TypeID == QuantityType.EQUIPMENT && !item.Quantity.IsSettlementLock;
                    break;
                case "MatMarketPrice":
                    marketAllowEdit = item.Quantity.TypeID == QuantityType.MATERIAL && !item.Quantity.IsSettlementLock;
                    break;
                default:
                    break;
            }

            this.m_c1FlexGridSearchDetail.Cols[this.m_c1FlexGridSearchDetail.Col].AllowEditing = marketAllowEdit;
        }

        #region 撤销
        /// <summary>
        /// Every executed command recalculates the displayed project and repopulates the detail
        /// grid; because the observer is shared, this also fires for commands on other projects.
        /// </summary>
        private void m_CommandObserver_OnExecuteComplete(ICommand command)
        {
            m_searchDetail.Project.CalculateProject();
            this.m_c1FlexGridSearchDetail.Populate(false, true);
        }

        private void m_CommandObserver_OnUndoComplete(ICommand command)
        {
            m_searchDetail.Project.CalculateProject();
            this.m_c1FlexGridSearchDetail.Populate(false, true);
        }

        /// <summary>
        /// Set to true each time an undo is run from the context menu.
        /// </summary>
        public bool bUndo = false;


        /// <summary>
        /// 菜单栏打开前菜单栏显示过滤操作，菜单项显示状态控制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UndoMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.menuItemUndo.Enabled = this.m_commandManager != null && this.m_commandManager.UndoCount > 0;
            this.menuItemAllUndo.Enabled = this.m_commandManager != null && this.m_commandManager.UndoCount > 0;
        }

        /// <summary>
        /// Undoes one step in the current project, then reloads the current row so the grid
        /// reflects the reopened project.
        /// </summary>
        private void menuItemUndo_Click(object sender, EventArgs e)
        {
            if (null != this.m_commandManager)
            {
                this.bUndo = true;
                this.m_commandManager.Undo(1);
            }
            this.c0FlexGridProjectList_Click(null, null);
        }

        /// <summary>
        /// Undoes step by step until the current manager's undo count reaches zero, then reloads
        /// the current row.
        /// </summary>
        private void MenuItemAllUndo_Click(object sender, EventArgs e)
        {
            while (this.m_commandManager != null && this.m_commandManager.UndoCount > 0)
            {
                this.bUndo = true;
                this.m_commandManager.Undo(1);
            }
            this.c0FlexGridProjectList_Click(null, null);
        }
       #endregion

        #region 工程量定位
        /// <summary>
        /// Passes the selected detail item to FindQuantityRecordEvent with the quantity editing
        /// view as target.
        /// </summary>
        private void c1ButtonLocationQuantity_Click(object sender, EventArgs e)
        {
            SearchDetailResultEntity curRes = this.m_c1FlexGridSearchDetail.GetSelectItem();
            if (null == curRes)
            {
                PopMessage.PopupMessage("不存在可定位的工程量");
                return;
            }

            if (null != this.m_findQuantityRecordEvent && null != curRes)
            {
                this.m_findQuantityRecordEvent(curRes, "工程量编辑界面");
            }
        }

        /// <summary>
        /// Same as the quantity location button, but targets the standard design view.
        /// </summary>
        private void c1ButtonLoaclStandard_Click(object sender, EventArgs e)
        {
            SearchDetailResultEntity curRes = this.m_c1FlexGridSearchDetail.GetSelectItem();
            if (null == curRes)
            {
                PopMessage.PopupMessage("不存在可定位的工程量");
                return;
            }

            if (null != this.m_findQuantityRecordEvent && null != curRes)
            {
                this.m_findQuantityRecordEvent(curRes, "标准设计界面");
            }
        }
        #endregion


        //工程修改后记录需重新查询显示到工程列表内记录的工程量信息
        public void RefreshProjectQuantity()
        {
            //更新工程量
            if (this.c0FlexGridProjectList.Row < 0) return;
            // The current row's path is looked up among projects already open; only a project that
            // is not open and is password protected is left unloaded.
            string projectFilePath = this.c0FlexGridProjectList.Rows[this.c0FlexGridProjectList.Row].UserData as string;
            ProjectEntity project = ProjectEntityManager.FindProject(projectFilePath);
            if (null == project)
            {
                if (this.ProjectHasPassword(projectFilePath))
                {
                    this.InitSearchDetailCtrl(new SearchDetailResultEntity(null));
                    return;
                }
            }
            this.c0FlexGridProjectList_Click(null, null);
        }

        /// <summary>
        /// Sets the stop flag polled by the search thread and, if the shared progress bar is
        /// running, finishes and hides it.
        /// </summary>
        public void CancelThread(bool stop)
        {
            this.IsStop = stop;
            if (ProgressBarExtend.IsRunning)
            {
                ProgressBarExtend.UpdateStatus(100, 100, "搜索工程终止", true);
                ProgressBarExtend.Hide();
            }
        }

        /// <summary>
        /// Closes the material replace dialog after unhooking its events; EnableMenuItem calls this
        /// whenever replacement is not allowed.
        /// </summary>
        public void Dispose()
        {
            if (null != this.formMaterial)
            {
                this.formMaterial.AddResourceDataEvent -= new SelectMaterialItemDelegate(formMaterial_ReplaceResourceDataEvent);
                this.formMaterial.FormCloseEvent -= new FormBachReplaceMaterial.FormDlgClose(formMaterial_FormCloseEvent);
                this.formMaterial.CloseDlg();
                this.formMaterial = null;
            }
        }
        

        #region 界面状态
        /// <summary>
        /// Only the search button is toggled; it is disabled while the search thread runs.
        /// </summary>
        private void SetButtonEnable(bool enable)
        {
            this.buttonSearch.Enabled = enable;
        }

        /// <summary>
        /// Sets the standard-location button for the project type: a component-use caption for
        /// ration projects, a standard-design caption for bill projects, hidden otherwise; the
        /// quantity-location button is disabled for the material list quantity type.
        /// </summary>
        private void SetButtonState()
        {
            this.c1ButtonLoaclStandard.Visible = true;
            if (this.m_searchDetail.ProjectType == SystemPath.DISTRIBUTION_RATION_FILE_TYPE)
            {
                this.c1ButtonLoaclStandard.Text = "定位到组合件取用";
            }
            else if (this.m_searchDetail.ProjectType == SystemPath.DISTRIBUTION_BILL_FILE_TYPE)
            {
                this.c1ButtonLoaclStandard.Text = "定位到标准设计录入";
            }
            else
            {
                this.c1ButtonLoaclStandard.Visible = false;
            }
            if (this.m_searchDetail.QuantityType != QuantityType.MATERIALLIST)
            {
                this.c1ButtonLoaclStandard.Enabled = true;
                this.c1ButtonLocationQuantity.Enabled = true;
            }
            else
            {
                this.c1ButtonLocationQuantity.Enabled = false;
            }
        }
        #endregion
        #endregion

        #region 替换材料

        #region 变量
        /// <summary>
        /// Single replace dialog reused between menu clicks; null whenever it is closed.
        /// </summary>
        private UI.Project.CommonForm.FormBachReplaceMaterial formMaterial = null;
        #endregion

        /// <summary>
        /// Collects the checked projects and opens the batch replace dialog for the selected
        /// material or equipment item.
        /// </summary>
        private void menuItemBatchReplaceMaterial_Click(object sender, EventArgs e)
        {
            SearchDetailResultEntity e1 = this.m_c1FlexGridSearchDetail.GetSelectItem();
            if (null == e1 || null == e1.Quantity)
            {
                PopMessage.PopupMessage("当前没有选中需要替换的材料");
                return;
            }

            bool isSelect = false;
            for (int i = 1; i < this.c0FlexGridProjectList.Rows.Count; i++)
            {
                // A row counts as checked when the display text of its check column is "True".
                string value = this.c0FlexGridProjectList.GetDataDisplay(i, 1).ToString();
                //判断工程是否勾选
                if (value == "True")
                {
                    string projectPath = this.c0FlexGridProjectList.Rows[i].UserData as string;
                    if (!m_selectProjectFilePathList.Contains(projectPath))
                    {
                        m_selectProjectFilePathList.Add(projectPath);
                    }
                    isSelect = true;
                }
            }

            if (!isSelect)
            {
                PopMessage.PopupMessage("请选择您需要替换材料所属工程");
                return;
            }

            // The dialog's soft type is PROJECT_EDE for either distribution file type and
            // PROJECT_IMPMAIN for anything else.
            SoftType overType = SoftType.UNKNOW_TYPE;
            if (this.m_projectType == SystemPath.DISTRIBUTION_BILL_FILE_TYPE || this.m_projectType == SystemPath.DISTRIBUTION_RATION_FILE_TYPE)
            {
                overType = SoftType.PROJECT_EDE;
            }
            else
            {
                overType = SoftType.PROJECT_IMPMAIN;
            }

            if (null == this.formMaterial)
            {
                this.formMaterial = new FormBachReplaceMaterial(overType);
                this.formMaterial.AddResourceDataEvent += new SelectMaterialItemDelegate(formMaterial_ReplaceResourceDataEvent);
                this.formMaterial.FormCloseEvent += new FormBachReplaceMaterial.FormDlgClose(formMaterial_FormCloseEvent);
                this.formMaterial.ShowInTaskbar = true;
            }
            this.formMaterial.Show();
        }

        /// <summary>
        /// Called when the dialog closes: unhooks its events, closes it and clears the field so the
        /// next menu click creates a new one.
        /// </summary>
        private void formMaterial_FormCloseEvent(object obj)
        {
            if (null != this.formMaterial)
            {
                this.formMaterial.AddResourceDataEvent -= new SelectMaterialItemDelegate(formMaterial_ReplaceResourceDataEvent);
                this.formMaterial.FormCloseEvent -= new FormBachReplaceMaterial.FormDlgClose(formMaterial_FormCloseEvent);
                this.formMaterial.CloseDlg();
                this.formMaterial = null;
            }
        }

        /// <summary>
        /// 清单菜单右键可用
        /// </summary>
        private void EnableMenuItem(QuantityType type)
        {
            // The replace menu is enabled only for material and equipment quantity types;
            // otherwise the open dialog is closed.
            this.menuItemReplaceMeterial.Enabled = type == QuantityType.MATERIAL || type == QuantityType.EQUIPMENT;

            if (!this.menuItemReplaceMeterial.Enabled)
            {
                this.Dispose();
            }
        }

        /// <summary>
        /// Runs when the dialog supplies a replacement: after confirmation and a backup of the
        /// collected projects, it replaces matching items in every checked project and reloads the
        /// current row.
        /// </summary>
        private void formMaterial_ReplaceResourceDataEvent(QuantityType resourceType, object resourceData, bool doubClick)
        {
            SearchDetailResultEntity e = this.m_c1FlexGridSearchDetail.GetSelectItem();
            if (null == e || null == e.Quantity)
            {
                PopMessage.PopupMessage("当前没有选中需要替换的材料");
                return;
            }
            // The selected item is cast to MaterialEntity to build the comparison.
            CompareItem compareItem = new CompareItem(e.Quantity as MaterialEntity);

            if (DialogResult.Yes != MessageBoxExtend.Show("确定需要批量替换材料吗？（注意：替换不可恢复！）", "提示", false))
            {
                return;
            }

            // If the backup fails, answering Yes cancels; any other answer continues with the
            // replacement.
            if (!CommonFunctions.BackupProject(this.m_selectProjectFilePathList))
            {
                if (DialogResult.Yes == MessageBoxExtend.Show("工程备份失败，是否退出操作", "提示", false))
                {
                    return;
                }
            }
            ProgressBarExtend.Show(true);
            for (int i = 1; i < this.c0FlexGridProjectList.Rows.Count; i++)
            {
                string value = this.c0FlexGridProjectList.GetDataDisplay(i, 1).ToString();
                //判断工程是否勾选
                if (value == "True")
                {
                    //获取工程对应的工程文件
                    string projectPath = this.c0FlexGridProjectList.Rows[i].UserData as string;
                    string projectName = this.c0FlexGridProjectList.Rows[i]["ProjectName"].ToString();

                    // Each checked project gets the same per-path command manager used for price
                    // edits, so replacements join its undo history.
                    CommandManager commandManager = null;
                    if (this.commandManagerDic.ContainsKey(projectPath))
                    {
                        commandManager = this.commandManagerDic[projectPath];
                    }
                    else
                    {
                        commandManager = new CommandManager(m_commandObserver);
                        this.commandManagerDic[projectPath] = commandManager;
                    }

                    ReplaceProjectMaterial(projectPath,projectName, compareItem, resourceData, commandManager);
                }
            }
            ProgressBarExtend.Hide();
            this.c0FlexGridProjectList_Click(null, null);
        }

        /// <summary>
        /// Reopens one project, repeats the keyword search with the current quantity type, replaces
        /// each direct child of the result root that matches the compared item, then saves the
        /// project.
        /// </summary>
        private void ReplaceProjectMaterial(string projectPath,string projectName, CompareItem compareItem, object replaceQty, CommandManager manager)
        {
            if (StringExtend.IsBlank(projectPath) || null == compareItem || null == replaceQty)
                return;
            ProgressBarExtend.UpdateStatus(100, 40, "替换工程" + projectName + "材料明细", true);
            IReportHandle reportDataManager = new ReportDataManager();
            ProjectEntity project = ProjectEntityManager.OpenProject(projectPath, reportDataManager, true, true, true);
            if (null == project) return;
            ProgressBarExtend.UpdateStatus(100, 70, "替换工程" + projectName + "材料明细", true);
            SearchDetailEntity searchDetail = new SearchDetailEntity();
            searchDetail.Project = project;
            searchDetail.SearchPath = projectPath;
            searchDetail.QuantityType = this.QuantityType;
            searchDetail.keyWord = this.textBoxKey.Text;
            SearchDetailResultEntity detailRoot = this.m_searchManager.SearchProjectDetail(searchDetail);
            if (null == detailRoot)
            {
                return;
            }
            // Only direct children of the root are checked; deeper results are not visited.
            foreach (SearchDetailResultEntity detail in detailRoot.Children)
            {
                if (null == detail.Quantity)
                {
                    continue;
                }
                //只有与被替换的材料编号相同的材料才可以做替换的工作
                if (detail.Quantity.TypeID == QuantityType.MATERIAL)
                {
                    if (ResDataConvert.Check(detail.Quantity as MaterialEntity, compareItem))
                    {
                        //项目的材料能够转换
                        this.ReplaceMaterial(detail.Quantity, replaceQty, project, manager);
                    }
                }
                else if (detail.Quantity.TypeID == QuantityType.EQUIPMENT)
                {
                    if (ResDataConvert.Check(detail.Quantity as EquipmentEntity, compareItem))
                    {
                        //项目的材料能够转换
                        this.ReplaceMaterial(detail.Quantity, replaceQty, project, manager);
                    }
                }
            }

            this.m_initQuantityInfo.SaveProject(project, projectPath);
        }

        /// <summary>
        /// Builds a new material or equipment from the chosen resource and records a ReplaceCommand
        /// for the old item; returns false without change when equipment would replace an item
        /// whose parent is a ration or mix-ratio entry.
        /// </summary>
        private bool ReplaceMaterial(QuantityBaseEntity curQty, object resourceData, ProjectEntity project, CommandManager manager)
        {
            QuantityBaseEntity newItem = null;
            ResMaterialEntity newMaterial = resourceData as ResMaterialEntity;
            if (newMaterial.MaterialType == QuantityType.EQUIPMENT && (curQty.Parent.TypeID == QuantityType.RATION || curQty.Parent.TypeID == QuantityType.MIXTURERATIO))
            {
                return false;
            }
            else
            {
                if (newMaterial.MaterialType == QuantityType.EQUIPMENT)
                {
                    newItem = ResDataConvert.ChangeEquipment(newMaterial, project);
                }
                else
                {
                    newItem = ResDataConvert.ChangeMaterial(newMaterial, project, curQty.GetCatalogTypeName());
                }
                // The new item takes over the old formula and amount flags so its computed
                // quantity matches the item it replaces.
                newItem.Formula = curQty.Formula;
                newItem.HasParentAmount = curQty.HasParentAmount;
                newItem.IsDivideUnit = curQty.IsDivideUnit;

                project.IsEdit = true;
                ReplaceCommand<QuantityBaseEntity> replaceCommand = new ReplaceCommand<QuantityBaseEntity>(curQty, newItem);
                manager.AddCommand(replaceCommand);
                return true;
            }
        }

        #endregion

        /// <summary>
        /// Enter in the keyword box starts a search, but only when the search button is enabled,
        /// i.e. no search is running.
        /// </summary>
        private void textBoxKey_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && this.buttonSearch.Enabled)
                buttonSearch_Click(null, null);
        }
    }
}
