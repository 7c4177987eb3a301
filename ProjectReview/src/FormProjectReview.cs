/*
 * The form lets a user pick a folder in a tree on the left, lists that folder's project files in
 * the grid on the right, and exports review reports to Excel. Picking a folder queues a
 * thread-pool search that fills the shared PrjReviewRoot tree and appends grid rows through Invoke
 * calls onto the UI thread. A GUID kept in the grid's Tag makes rows from an older search be
 * dropped. The export button hands each chosen file either to a template-based Excel fill driven
 * by PrjReviewRoot or, for the file named 总算表, to a pipeline that averages total budget tables per
 * directory. Deleting a folder is refused while any project under it is open.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Base.CustomControls;
using Base.BaseData;
using System.IO;
using C1.Win.C1FlexGrid;
using System.Threading;
using Base.BaseSetting;
using Base.BaseInterface;
using Model.ProjectModel;
using UI.ProjectManager;
using Model.ProjectReportModel;
using Model.FeeTableModel;
using Business.CalculateFeeTable;
using System.Linq;

namespace ProjectReview
{
    public class FormProjectReview : Base.BaseSetting.BaseC1From
    {
        /// <summary>
        /// Grid column indexes. Column 0 is the row-number column, so the check box used for the
        /// header check sits at index 1 and the file path at index 5.
        /// </summary>
        public enum COLUMNS
        {
            PROJECT_CHECKED=1,              //工程选中状态
            CATALOG_NAME_COLUMN=2,          //分类目录名称列
            CREATE_TIME_COLUMN=3,           //创建时间列
            MODIFY_TIME_COLUMN=4,           //修改时间列
            PROJECT_FILE_PATH=5,            //工程文件路径列
        }
        
        /// <summary>
        /// Shared between the search worker and the UI thread. InitCatalog sets its FilePath to the
        /// searched folder and adds project children through Invoke. The export button clears and
        /// rebuilds it from that FilePath, and the total budget export uses the same FilePath as
        /// its root directory.
        /// </summary>
        public CatalogReview PrjReviewRoot = null;        //工程树根节点

        /// <summary>
        /// Detail grid filled by LoadProjectList. Its IsCheck column is kept in step with each
        /// row's ProjectRowData by the BeforeEdit and AfterEdit handlers below.
        /// </summary>
        public C1FlexGridExtend<BaseRowData> m_c1FlexProjectDetail;

        private UserControlFolderBrowser m_folderBrowser;

        /// <summary>
        /// Matches UpdateProjectListInfo. The worker thread passes it to Control.Invoke with a row
        /// object and the GUID of its search, so the grid is only touched on the UI thread.
        /// </summary>
        private delegate void UpdateC1Control(Object obj, string guid);
        /// <summary>
        /// Matches ShowProgressData. The worker uses it with Invoke to report a message and a
        /// percentage, where 100 closes the progress bar.
        /// </summary>
        private delegate void UpdateShowProgressData(string msg, int pos);

        /// <summary>
        /// Check state of the edited cell just before the edit, stored as the text "True" or
        /// "False".
        /// </summary>
        private string m_oldValue = "";

        /// <summary>
        /// Last folder chosen in the tree, written on the UI thread. After adding each file, the
        /// search worker compares it with the folder it is scanning and stops if they differ, so
        /// choosing a new folder ends the older search.
        /// </summary>
        private string searchPath;

        //导出报表目录
        private string selectDir = Base.BaseSetting.SystemPath.UserProjectPath;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lbUnlockTip;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Label labelTitle;
        private C1.Win.C1Command.C1DockingTab c1DockingTabBatchView;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageBaseInfo;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton c1ButtonStatisticAnalysis;
        private System.Windows.Forms.Panel panelButtom;
        private Base.CustomControls.C0FlexGridExtend c0FlexGridProjectList;
        private System.Windows.Forms.Splitter splitterLeft;
        private System.Windows.Forms.Panel panelLeft;

        /// <summary>
        /// The folder browser is created here rather than in InitializeComponent, fills the left
        /// panel, and is hooked to the path-change and delete handlers. OnHandleDestroyed unhooks
        /// the same handlers.
        /// </summary>
        public FormProjectReview()
        {
            InitializeComponent();
            PrjReviewRoot = new CatalogReview();
            m_folderBrowser = new UserControlFolderBrowser();
            m_folderBrowser.PathChanged += new UserControlFolderBrowser.PathChangedEventHandler(m_folderBrowser_PathChanged);
            m_folderBrowser.DeleteFolder += new UserControlFolderBrowser.DeleteFolderEventHandler(folderBrowser_DeleteFolder);
            m_folderBrowser.Dock = DockStyle.Fill;
            panelLeft.Controls.Add(m_folderBrowser);

            SplitterButton.AddShowHideEvent(splitterLeft);
        }

        /// <summary>
        /// 设置列数据
        /// </summary>
        /// <returns></returns>
        private List<DefineColumn> InitProjectColumnList()
        {
            List<DefineColumn> columnList = new List<DefineColumn>();
            DefineColumn column;

            column = new DefineColumn();
            column.Caption = "选择";
            column.Name = "IsCheck";
            column.Width = 50;
            column.Editable = true;
            column.TextAlign = Base.BaseData.TextAlign.Center;
            column.DataType = typeof(Boolean);
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "名称";
            column.Name = "CatalogName";
            column.Width = 200;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "创建时间";
            column.Name = "CreatTime";
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "修改时间";
            column.Name = "ModifyTime";
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "路径";
            column.Name = "FilePath";
            columnList.Add(column);

            return columnList;
        }

        /// <summary>
        /// 加载工程浏览整体布局
        /// </summary>
        public void LoadProjectList(List<BaseRowData> projectList)
        {
            // The column layout is assigned before InitialControl receives the rows.
            // SetHeadCheckState then sets the header check from the loaded rows.
            m_c1FlexProjectDetail.ColumnList = InitProjectColumnList();

            m_c1FlexProjectDetail.InitialControl(projectList);
            m_c1FlexProjectDetail.SelectionMode = SelectionModeEnum.Row;
            SetHeadCheckState(m_c1FlexProjectDetail);
        }

        /// <summary>
        /// Row filter and filler for the detail grid. Returning false means the row gets no grid
        /// line. Catalog rows and hidden projects are skipped. Any other row is cast to
        /// ProjectRowData, then column 0 gets the row index and columns 1 to 5 get the check state,
        /// name, times and path.
        /// </summary>
        private bool m_c1FlexProjectDetail_UpdateDataEvent(BaseRowData curentData, C1.Win.C1FlexGrid.Row newRow)
        {
            if (curentData.TypeId == RowDataType.CATALOG)
                return false;

            ProjectRowData prjData = curentData as ProjectRowData;
            if (!prjData.Visible)
                return false;

            newRow[0] = newRow.Index;
            newRow[1] = prjData.IsCheck;
            newRow[2] = prjData.CatalogName;
            newRow[3] = prjData.CreatTime;
            newRow[4] = prjData.ModifyTime;
            newRow[5] = prjData.FilePath;
            return true;
        }

        /// <summary>
        /// 窗体载入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormProjectReview_Load(object sender, EventArgs e)
        {
            // Resets the result grid to its empty header first, so the form opens with no rows.
            this.LoadSerachProjectList();

            //初始化一个导出到Excel的对象
            if (ExportDataToExcel.columnDataRoot.Children.Count == 0)
            {
                ExportDataToExcel.Open();
            }
            ExportDataToExcel.columnDataRoot.ReSet();
        }

        /// <summary>
        /// 将修改数据之前的值保存起来，以便在验证的时候使用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_c1FlexProjectDetail_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Reads the check state before the edit, so that m_oldValue holds "True" or "False".
            bool chk =(m_c1FlexProjectDetail.GetCellCheck(e.Row, e.Col)==CheckEnum.Checked);
            m_oldValue=chk.ToString();
        }

        /// <summary>
        /// 填写完数据之后的操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_c1FlexProjectDetail_AfterEdit(object sender, RowColEventArgs e)
        {
            // Edits to any column other than IsCheck are ignored.
            if (m_c1FlexProjectDetail.Cols[e.Col].Name.CompareTo("IsCheck")!=0)
            {
                return;
            }
            
            bool bChk = ( m_c1FlexProjectDetail.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked);

            // Nothing is updated when the selected item is not a project row.
            ProjectRowData prjData = m_c1FlexProjectDetail.GetSelectItem() as ProjectRowData;
            if (null == prjData)
            {
                return;
            }

            //勾选左上角全部工程
            if (e.Row == 0)
            {
                List<ICommand> arySubject = new List<ICommand>();
                for (int i = 1; i < m_c1FlexProjectDetail.Rows.Count; i++)
                {
                    prjData = m_c1FlexProjectDetail.Rows[i].UserData as ProjectRowData;
                    prjData.IsCheck = bChk ;
                }
            }
            else
            {
                prjData.IsCheck = bChk;
                SetHeadCheckState(m_c1FlexProjectDetail);
            }
        }

        /// <summary>
        /// 设置表头的选择的状态,如果表头内容下面的所有行都选中则设置表头是选中的状态，反之亦然
        /// </summary>
        /// <param name="c1FlexGrid"></param>
        private void SetHeadCheckState( C1FlexGrid c1FlexGrid )
        {
            //先判断表头下的部分是否已经都选中
            for (int i = 1; i < c1FlexGrid.Rows.Count; i++)
            {
                string chk = c1FlexGrid.GetDataDisplay(i, (int)COLUMNS.PROJECT_CHECKED);
                if ( chk!="True")
                {
                    c1FlexGrid.SetCellCheck(0, (int)COLUMNS.PROJECT_CHECKED, CheckEnum.Unchecked);
                    return;
                }
            }
            //如果表头下的部分已经都选中，则选中表头
            CheckEnum checkEnum = (c1FlexGrid.Rows.Count > 1 ? CheckEnum.Checked : CheckEnum.Unchecked);
            c1FlexGrid.SetCellCheck(0, (int)COLUMNS.PROJECT_CHECKED, checkEnum);
                
        }

        /// <summary>
        /// 选择文件夹之后的事件，在左侧工程列表做查找
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_folderBrowser_PathChanged(object sender, EventArgs e)
        {
            try
            {
                // The grid is reset first, so old results vanish even when the new path is empty
                // or not a real folder.
                LoadSerachProjectList();
                string path = m_folderBrowser.SelectedPath;
                // Recorded before the checks below. A search that is still running sees the new
                // value and stops, even when no new search starts.
                searchPath = path;

                if (string.IsNullOrEmpty(path))
                    return;
                // A node that is not an existing folder, such as a virtual tree node, starts no search.
                if (!Directory.Exists(path))
                    return;

                //从硬盘上搜索工程文件
                SearchProjectFile(path);
            }
            catch (Exception exc)
            {
                // Errors here are shown to the user and also logged.
                PopMessage.PopupMessage(exc.Message, true);
                PopMessage.WriteLog(exc);
            }
        }

        /// <summary>
        /// 用户删除文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void folderBrowser_DeleteFolder(object sender, FolderArgs e)
        {
            CompletedFolderPara data = new CompletedFolderPara();
            data.CurrentNode = e.CurrentNode;
            data.ErrorMesssage = "";
            data.Succeed = false;

            TreeNode tn = e.CurrentNode;
            string folderPath=((tn.Tag as Base.CustomControls.UserControlFolderBrowser.TreeNodeTag).FolderPath);
            string folderName = tn.Text;
            try
            {
                bool bEditing=false;//下面是否存在编辑状态的工程
                DirectoryInfo dirInfo = new DirectoryInfo(folderPath);
                // Runs before the confirmation, so a folder holding an open project is refused
                // without asking the user.
                CheckProjectStatus(dirInfo, ref bEditing);
                if (bEditing)
                {
                    data.ErrorMesssage = "“" + folderName + "”目录下有工程正在编辑，不可删除";
                    data.Succeed = false;
                    return;
                }
                DialogResult dr = MessageBoxExtend.Show("确定要删除“" + folderName + "”目录吗？", "删除目录", false);
                if (dr != DialogResult.Yes)
                {
                    data.ErrorMesssage = "";
                    data.Succeed = false;
                    return;
                }

                // Sets only the files directly in the folder to Normal attributes, which clears
                // read-only flags before the recursive delete. Files in subfolders keep their
                // attributes.
                foreach (FileInfo fi in dirInfo.GetFiles("*.*"))
                {
                    if (File.Exists(fi.FullName)) File.SetAttributes(fi.FullName, FileAttributes.Normal);
                }

                Directory.Delete(folderPath, true);
                // Success is decided by checking that the folder is really gone, not only by
                // Directory.Delete returning.
                if (!Directory.Exists(folderPath))
                {
                    data.ErrorMesssage = "";
                    data.Succeed = true;
                }
                else
                {
                    data.ErrorMesssage = folderPath + "删除失败";
                    data.Succeed = false;
                }
            }
            catch (Exception exc)
            {
                PopMessage.WriteLog(exc);
                data.ErrorMesssage = exc.Message;
                data.Succeed = false;
            }
            finally
            {
                e.CompletedHandler(data);
            }
        }

        /// <summary>
        /// 查看下面的工程状态：包含下面的所有子目录
        /// </summary>
        /// <param name="dirInfo"></param>
        /// <param name="bEditing"></param>
        private void CheckProjectStatus(DirectoryInfo dirInfo, ref bool bEditing)
        {
            //存储所有工程文件
            foreach (FileInfo oneFile in dirInfo.GetFiles(Base.BaseSetting.SystemPath.PROJCET_FILE_FILTER))
            {
                //查看整个系统工程实体是否存在
                if (null != ProjectEntityManager.FindProject(oneFile.FullName))
                {
                    bEditing = true;
                    return;
                }
            }

            DirectoryInfo[] childDirs = dirInfo.GetDirectories();
            foreach (DirectoryInfo childDir in childDirs)
            {
                CheckProjectStatus(childDir, ref bEditing);
                if (bEditing) return;
            }
        }

        /// <summary>
        /// Returns at once. FindProjectThreadFun runs on a thread-pool thread, and only errors
        /// raised while queueing the work item are logged here.
        /// </summary>
        private void SearchProjectFile(string catalogPath)
        {
            try
            {
                //启动新线程,运行耗时方法
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.FindProjectThreadFun), catalogPath);
            }
            catch (Exception exc)
            {
                PopMessage.WriteLog(exc);
            }
        }

        //查找工程的线程方法
        private void FindProjectThreadFun(object obj)
        {
            // An empty path starts no search.
            string path = obj as string;
            if ("" == path)
            {
                return;
            }

            // PrjReviewRoot is cleared on the UI thread, where the export button also clears and
            // rebuilds it.
            this.Invoke(new MethodInvoker(delegate { this.PrjReviewRoot.Children.Clear(); }));
            // Runs on the worker thread. InitCatalog sends every change to the grid and the tree
            // back through Invoke.
            InitCatalog(this.PrjReviewRoot, path);
        }

        /// <summary>
        /// 读取分类目录下的全部工程数据
        /// </summary>
        /// <param name="catalog"></param>
        /// <param name="path"></param>
        public void InitCatalog(CatalogReview catalog, string path)
        {
            try
            {
                //创建委托句柄
                UpdateC1Control objProjectData = new UpdateC1Control(this.UpdateProjectListInfo);
                UpdateShowProgressData showProgressData = new UpdateShowProgressData(this.ShowProgressData);

                //节点的创建时间就用目录的创建时间来表示
                DirectoryInfo dInfo = new DirectoryInfo(path);
                
                // These values become PrjReviewRoot.FilePath and its name, which the export later
                // rebuilds from.
                catalog.FilePath = path;
                catalog.CatalogName = dInfo.Name;
                catalog.ExcelCatalogName = dInfo.Name;

                FileInfo[] files;
                List<FileInfo[]> folders = new List<FileInfo[]>();

                //存储所有工程文件
                files = dInfo.GetFiles("*" + Base.BaseSetting.SystemPath.DISTRIBUTION_RATION_FILE_TYPE, SearchOption.TopDirectoryOnly);
                folders.Add(files);
                
                if (folders.Count() == 0)
                {
                    return;
                }

                //创建一个GUID来保证本次查询的唯一性,如果页面设置的GUID与当前线程中的GUID不同,那么将返回
                string guid = Guid.NewGuid().ToString();
                this.Invoke(new MethodInvoker(delegate
                {
                    c0FlexGridProjectList.Tag = guid;

                    //程序开始之前先清空数据
                    c0FlexGridProjectList.Rows.Count = c0FlexGridProjectList.Rows.Fixed;
                }));

                foreach (FileInfo[] folder in folders)
                {
                    if (folder.Count() == 0)
                    {
                        continue;
                    }

                    int pos = 0;
                    // Progress step per file. Four files give 25, so the bar reads 25, 50, 75, 99.
                    // Three files give 33, so 33, 66, 99. More than 100 files give a step of 1,
                    // and the bar stays at 99 from the 99th file on.
                    int addpos = (folder.Count()>100?1: 100 / folder.Count());
                    foreach (FileInfo fileInfo in folder)
                    {
                        //期刊版加密锁判断
                        Base.BaseData.DefineEnum.DogType dType = Base.BaseSetting.Verify.getDogType();
                        // A file is skipped unless the dog type has every bit of the EDE value
                        // set. Skipped files do not move the progress bar.
                        if (((int)dType & (int)Base.BaseData.DefineEnum.DogType.EDE) != (int)Base.BaseData.DefineEnum.DogType.EDE)
                        {
                            continue;
                        }

                        pos += addpos;
                        // Capped below 100 because ShowProgressData hides the bar at 100. Only the
                        // completion or cancel message sends 100.
                        pos = pos >= 100 ? 99 : pos;

                        this.Invoke(showProgressData, new object[] { "正在查找工程文件" + Path.GetFileNameWithoutExtension(fileInfo.FullName), pos });
                            
                        ProjectRowData prjData = new ProjectRowData();
                        prjData.FilePath = fileInfo.FullName;

                        prjData.CatalogName = Path.GetFileNameWithoutExtension(fileInfo.FullName);
                        prjData.ExcelCatalogName = prjData.CatalogName;

                        // The child is added on the UI thread, because the export button and
                        // FindProjectThreadFun also change PrjReviewRoot there.
                        this.Invoke(new MethodInvoker(delegate { catalog.AddChild(prjData); }));

                        //如果发现路径错误则停止
                        if (searchPath != path)
                        {
                            this.Invoke(showProgressData, new object[] { "正在查找工程文件" + Path.GetFileNameWithoutExtension(path), 100 });
                            return;
                        }
                        
                        this.Invoke(objProjectData, new object[] { prjData, guid });
                    }
                }

                // Closes the progress bar once every file has been handled.
                this.Invoke(showProgressData, new object[] { "搜索完成", 100 });
            }
            catch (System.Exception)
            {
            }
            finally
            {
                
            }
        }

        /// <summary>
        /// Runs on the UI thread through Invoke. The bar always has a maximum of 100, and a
        /// position of exactly 100 also hides it.
        /// </summary>
        private void ShowProgressData(string msg, int pos)
        {
            ProgressBarExtend.UpdateStatus(100, pos, msg , true);
            if (pos == 100)
            {
                ProgressBarExtend.Hide();
            }
        }

        private void c0FlexGridProjectList_AfterEdit(object sender, RowColEventArgs e)
        {
            // Only edits to a column named IsCheck are handled.
            if (c0FlexGridProjectList.Cols[e.Col].Name.CompareTo("IsCheck") != 0)
            {
                return;
            }

            bool checked1 = (c0FlexGridProjectList.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked);
            //勾选左上角全部工程
            if (e.Row == 0)
            {
                for (int i = 1; i < c0FlexGridProjectList.Rows.Count; i++)
                {
                    CheckEnum cEnum = (checked1 ? CheckEnum.Checked : CheckEnum.Unchecked);
                    this.c0FlexGridProjectList.SetCellCheck(i, 1, cEnum);
                    (c0FlexGridProjectList.Rows[i].UserData as ProjectRowData).IsCheck = checked1;
                }
            }
            else
                this.SetHeadCheckState(c0FlexGridProjectList);
        }

        /// <summary>
        /// Resets the result grid to a single header row and five columns. Column 0 is left for the
        /// row number written by UpdateProjectListInfo. Columns 1 to 4 are named so rows can be
        /// filled by name. Sorting is turned off, so the grid keeps the order in which rows were
        /// appended.
        /// </summary>
        private void LoadSerachProjectList()
        {
            this.c0FlexGridProjectList.Clear();
            this.c0FlexGridProjectList.Rows.Count = 1;
            this.c0FlexGridProjectList.Cols.Count = 5;
            int colindex = 0;

            colindex++;
            c0FlexGridProjectList.Cols[colindex].Caption = "工程名称";
            c0FlexGridProjectList.Cols[colindex].Name = "ProjectName";
            c0FlexGridProjectList.Cols[colindex].Width = 250;
            c0FlexGridProjectList.Cols[colindex].AllowEditing = false;
            
            colindex++;
            c0FlexGridProjectList.Cols[colindex].Caption = "创建时间";
            c0FlexGridProjectList.Cols[colindex].Name = "CreatTime";
            c0FlexGridProjectList.Cols[colindex].Width = 150;
            c0FlexGridProjectList.Cols[colindex].AllowEditing = false;

            colindex++;
            c0FlexGridProjectList.Cols[colindex].Caption = "修改时间";
            c0FlexGridProjectList.Cols[colindex].Name = "ModifyTime";
            c0FlexGridProjectList.Cols[colindex].Width = 150;
            c0FlexGridProjectList.Cols[colindex].AllowEditing = false;
            
            colindex++;
            c0FlexGridProjectList.Cols[colindex].AllowEditing = false;

            c0FlexGridProjectList.Cols[colindex].Name = "FilePath";
            c0FlexGridProjectList.Cols[colindex].Caption = "工程路径";
            this.c0FlexGridProjectList.AllowSorting = AllowSortingEnum.None;
        }

        /// <summary>
        /// 从硬盘上搜索的工程显示在右侧的表格中
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="guid"></param>
        private void UpdateProjectListInfo(Object obj, string guid)
        {
            ProjectRowData prjData = obj as ProjectRowData;
            if (prjData.TypeId == RowDataType.CATALOG)
                return;
            prjData.IsCheck = true;

            //只更新当前线程内容
            //检索工程过程中如果展开其他的目录树 会导致检索出带需检索目录之外的工程
            if (guid != c0FlexGridProjectList.Tag.ToString())
            {
                return;
            }

            // Appends after the last row. With one fixed row the first data row gets 1 in column
            // 0, because Rows.Count is 2 after the insert.
            Row row = c0FlexGridProjectList.Rows.Insert(c0FlexGridProjectList.Rows.Count);
            // The grid row keeps its ProjectRowData in UserData, which is where the check handlers
            // read it back.
            row.UserData = prjData;

            row[0] = c0FlexGridProjectList.Rows.Count-1;
            row["ProjectName"] = prjData.CatalogName;
            row["CreatTime"] = prjData.CreatTime;
            row["ModifyTime"] = prjData.ModifyTime;
            row["FilePath"] = prjData.FilePath; 
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Detaches the export button, both folder-browser events and FormClosed, which were hooked
        /// in the constructor and in InitializeComponent.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            c1ButtonStatisticAnalysis.Click -= c1ButtonStatisticAnalysis_Click;
            m_folderBrowser.PathChanged -= new UserControlFolderBrowser.PathChangedEventHandler(m_folderBrowser_PathChanged);
            m_folderBrowser.DeleteFolder -= new UserControlFolderBrowser.DeleteFolderEventHandler(folderBrowser_DeleteFolder);
            this.FormClosed -= new FormClosedEventHandler(FormProjectReview_FormClosed);
        }

        /// <summary>
        /// Cancelling the folder dialog leaves everything as it was. Confirming it only resets the
        /// Excel column configuration through ReSet.
        /// </summary>
        private void c1ButtonImport_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog openDialog = new FolderBrowserDialog();
            openDialog.SelectedPath = Base.BaseSetting.SystemPath.UserProjectPath;
            openDialog.Description = "请选择工程文件所在的目录将所有工程文件导入到列表中，支持子文件夹";
            if (!(DialogResult.OK == openDialog.ShowDialog()))
            {
                return;
            }

            ExportDataToExcel.columnDataRoot.ReSet();
        }

        /// <summary>
        /// 导出审核报表工程按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1ButtonStatisticAnalysis_Click(object sender, System.EventArgs e)
        {
            if (null == PrjReviewRoot)
            {
                PopMessage.PopupMessage("没有可选的项目，不能导出审核报表，请导入工程项目！");
                return;
            }

            //选择需要导出的工程列表
            FormExportExcel fromExportExcel = new FormExportExcel();
            if (fromExportExcel.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            FolderBrowserDialog openDialog = new FolderBrowserDialog();
            openDialog.SelectedPath = selectDir;
            openDialog.Description = "请选择导出的审核报表存放位置！";
            if (!(DialogResult.OK == openDialog.ShowDialog()))
            {
                return;
            }
            selectDir = openDialog.SelectedPath;

            // The tree is cleared and rebuilt from the folder of the last search, so the export
            // uses what is on disk now rather than the rows shown in the grid.
            this.PrjReviewRoot.Children.Clear();

            this.PrjReviewRoot.InitChildCatalog(this.PrjReviewRoot.FilePath);

            ProgressBarExtend.Show(true);

            // A decimal, so the division is not integer division. With three files the bar reads
            // 33, 66 and 100.
            decimal curProgress = 0; //进度
            int totalProgress = fromExportExcel.FilePathList.Count;
            List<string> successFilePathList = new List<string>();
            foreach (string filePath in fromExportExcel.FilePathList)
            {
                string file = filePath;
                curProgress++;

                string sheetName = Path.GetFileNameWithoutExtension(file);
                ProgressBarExtend.UpdateStatus(100, (int)((curProgress / totalProgress) * 100), "导出报表：" + sheetName, true);

                // The file named 总算表 takes the total budget pipeline, which adds its own output
                // files to successFilePathList. Every other file fills a template through
                // ExportDataToExcel.
                if (sheetName == "总算表")
                {
                    TotalBudgetTableAnalysis(file, selectDir, successFilePathList);
                }
                else
                {
                    // A null result skips the file without a message.
                    ExcelFileInfo ef = ExportDataToExcel.InitHeadTable(file, this.PrjReviewRoot);
                    if (null == ef)
                    {
                        continue;
                    }
                    // The root code is set to "1" and InitCode runs before CalculateProject and
                    // FillDataTable, which use the tree's codes.
                    this.PrjReviewRoot.Code = "1";
                    this.PrjReviewRoot.InitCode();

                    PrjReviewRoot.CalculateProject(ef.SheetInfoList[0].source);
                    ExportDataToExcel.FillDataTable(ef.SheetInfoList[0].source, this.PrjReviewRoot);
                    // Output keeps the input file name inside the chosen folder. A failed save
                    // shows a message and is not offered for opening.
                    ef.filePath = openDialog.SelectedPath + "\\" + Path.GetFileName(file);
                    if (!ExportDataToExcel.SaveAsExcel(ef, file))
                    {
                        PopMessage.PopupMessage("替换失败，请确认该文件是否已经打开！");
                    }
                    else successFilePathList.Add(ef.filePath);
                }
            }

            ProgressBarExtend.UpdateStatus(100, 100, "导出完成", true);
            ProgressBarExtend.Hide();

            if (successFilePathList.Count == 0)
            {
                GC.Collect();
                return;
            }
            else
            {
                DialogResult Result = MessageBoxExtend.Show("导出已经完成，是否要打开导出的文件？", "导出完成", false);
                if (Result == DialogResult.Yes)
                {
                    try
                    {
                        // Each written file is opened with its shell association. The first
                        // failure stops the loop and shows one message.
                        foreach (string filePath in successFilePathList)
                        {
                            System.Diagnostics.Process.Start(filePath);
                        }
                    }
                    catch 
                    {
                        PopMessage.PopupMessage("打开文件失败，请确认系统已经正确安装了OFFICE EXCEL软件。");
                    }
                }
                GC.Collect();
            }
        }

        /// <summary>
        /// 导出总算表
        /// </summary>
        /// <param name="inputPath">总算表USR文件</param>
        /// <param name="outputPath">总算表审核输出路径</param>
        /// <returns></returns>
        private bool TotalBudgetTableAnalysis(string inputPath, string outputPath, List<string> successFilePathList)
        {
            string userDir = PrjReviewRoot.FilePath;

            List<string> fileNameList = new List<string>();
            FormFileSearch fileSearch = new FormFileSearch();

            //生成公共的总算表对象
            string totalFeeTemplatePath = SystemPath.TotalFeeTableTemplatePath + @"\配网\定额计价\" + "总算表统计分析模板" + SystemPath.TOTAL_FEE_FILE_TYPE + SystemPath.RESOURCE_FILE_TYPE;
            UI.Project.ProjectFee.TotalFeeFormulaChecker id = new UI.Project.ProjectFee.TotalFeeFormulaChecker();
            id.Init(totalFeeTemplatePath);
            Model.FeeTableModel.TotalFeeEntity pubTotalFee = id.GetTotalFeeRoot();

            //总算表清单
            DictionaryExtend<string, List<DataTable>> budgetTables = new DictionaryExtend<string, List<DataTable>>();

            //取出用户工程目录下的所有工程文件
            fileSearch.SearchRun(ref fileNameList, userDir, SystemPath.DISTRIBUTION_RATION_FILE_TYPE);

            if (fileNameList == null || fileNameList.Count == 0)
            {
                return false;
            }

            //收集总算表
            CollectTotaltable(budgetTables, fileNameList, userDir, pubTotalFee);

            //分别合计各个目录的总算表
            DictionaryExtend<string, DataTable> budgetSumTables = new DictionaryExtend<string, DataTable>();

            //总算表的描述
            DictionaryExtend<string, string> dicFieldName = new DictionaryExtend<string, string>();
            DictionaryExtend<string, string> dicFieldType = new DictionaryExtend<string, string>();

            //计算平均值
            MergetotalTable(budgetTables, budgetSumTables, dicFieldName, dicFieldType);

            //获取目录及子目录的总算表信息汇总，集合内有若干文件夹信息，类中包含总算表信息与文件路径两个属性
            List<ForderTotalBudget> allForders = GetAllForder(budgetSumTables);

            //按路径合并总算表
            budgetTables.Clear();
            for (int i = 0; i < allForders.Count; i++)
            {
                // A path seen for the first time gets a new list, and each further copy for that
                // path joins the same list.
                if (budgetTables[allForders[i].ForderPath] == null)
                {
                    budgetTables[allForders[i].ForderPath] = new List<DataTable>();
                }
                budgetTables[allForders[i].ForderPath].Add(allForders[i].TotalBudget);
            }

            //重新计算所有目录的总算表
            budgetSumTables.Clear();
            // Second pass: each path now averages the tables of the folders under it. Example:
            // "A\B" and "A\C" each add a copy under "A", so "A" holds two tables.
            MergetotalTable(budgetTables, budgetSumTables, dicFieldName, dicFieldType);

            //读取总算表的模板
            DataTable model = GetTotalBudgetExcelModel(inputPath, dicFieldName, dicFieldType);

            DictionaryExtend<string, DataTable> exportDatas = new DictionaryExtend<string, DataTable>();

            //按总算表的模板重新计算
            GetTotalBudgetExportData(budgetSumTables, exportDatas, model);

            //导出
            ExportTotalBudget(exportDatas, outputPath, "总算表(表一)", inputPath, successFilePathList);

            return true;
        }

        /// <summary>
        /// 导出总算表
        /// </summary>
        /// <param name="exportDatas"></param>
        /// <param name="targetDir"></param>
        /// <param name="sheetName"></param>
        /// <param name="modelPath">模板路径</param>
        private void ExportTotalBudget(DictionaryExtend<string, DataTable> exportDatas, string targetDir, string sheetName, string modelPath, List<string> successFilePathList)
        {
            int failnum = 0;
            foreach (var dirPath in exportDatas.Keys)
            {
                DictionaryExtend<string, string> exportProperties = new DictionaryExtend<string, string>();
                exportProperties[ExcelUtil.SHEET_NAME_KEY] = sheetName;
                exportProperties[ExcelUtil.BEGIN_ROW_KEY] = "4";
                exportProperties[ExcelUtil.SOURCE_FILE_KEY] = modelPath;
                string filename = dirPath;
                if (StringExtend.IsBlank(filename))
                {
                    filename = "总算表汇总";
                }
                else
                {
                    filename = filename.Replace("\\", "_") + "总算表汇总";
                }

                try
                {
                    string outPath = targetDir + "\\" + filename + SystemPath.EXCEL_FILE_TYPE;
                    exportProperties[ExcelUtil.DESTINATION_FILE_KEY] = outPath;
                    exportProperties[ExcelUtil.BEGIN_COL_KEY] = "0";
                    exportProperties[ExcelUtil.END_COL_KEY] = exportDatas[dirPath].Columns.Count.ToString();
                    exportProperties[ExcelUtil.SET_STYLE_KEY] = "true";
                    exportProperties[ExcelUtil.ABORT_ZERO] = "true";
                    exportProperties[ExcelUtil.DROP_OTHER_SHEET] = "true";

                    bool succ = ExcelUtil.FillDataTableToExcel(exportDatas[dirPath], exportProperties);
                    if (succ)
                    {
                        successFilePathList.Add(outPath);
                    }
                    else
                    {
                        failnum++;
                    }
                }
                catch (Exception)
                {
                }
            }
            if (failnum > 0)
            {
                PopMessage.PopupMessage("有" + failnum.ToString() + "个文件导出失败，请确认是否有同名文件被打开！");
            }
        }

        /// <summary>
        /// 根据汇总后的总算表，给模板赋值
        /// </summary>
        /// <param name="budgetSumTables">汇总以后的结果</param>
        /// <param name="exportDatas">返回给模板的结果，以目录区分集合</param>
        /// <param name="modelTable">模板的定义</param>
        private void GetTotalBudgetExportData(DictionaryExtend<string, DataTable> budgetSumTables, DictionaryExtend<string, DataTable> exportDatas, DataTable modelTable)
        {
            foreach (string dirPath in budgetSumTables.Keys)
            {
                DataTable exportData = modelTable.Clone();
                for (int i = 0; i < exportData.Columns.Count; i++)
                {
                    // Formula columns are retyped to Decimal, so computed values are stored as
                    // numbers.
                    if (exportData.Columns[i].ColumnName.StartsWith("@"))
                    {
                        exportData.Columns[i].DataType = typeof(Decimal);
                    }
                }
                DataRow modelRow = modelTable.Rows[0];
                DataTable budgetDatas = budgetSumTables[dirPath];
                for (int r = 0; r < budgetDatas.Rows.Count; r++)
                {
                    List<Variable> vars = new List<Variable>();
                    DictionaryExtend<string, string> datas = new DictionaryExtend<string, string>();
                    for (int c = 0; c < budgetDatas.Columns.Count; c++)
                    {
                        if (budgetDatas.Columns[c].DataType == typeof(decimal))
                        {
                            Variable v = new Variable();
                            v.Code = budgetDatas.Columns[c].ColumnName;
                            v.Value = budgetDatas.Rows[r][c].ToString().ToDecimal();
                            vars.Add(v);
                        }
                        else
                        {
                            datas[budgetDatas.Columns[c].ColumnName] = budgetDatas.Rows[r][c].ToString();
                        }
                    }
                    DataRow exportDRow = exportData.NewRow();
                    for (int c = 0; c < exportData.Columns.Count; c++)
                    {
                        string val = "";
                        if (exportData.Columns[c].ColumnName.StartsWith("@"))
                        {
                            // The template formula is evaluated with this row's variables.
                            val = FormulaUtil.ComputeFormula(modelRow[c].ToString(), vars).ToString();
                        }
                        else if (datas.ContainsKey(modelRow[c].ToString()))
                        {
                            val = datas[modelRow[c].ToString()];
                        }
                        exportDRow[c] = val;
                    }
                    exportData.Rows.Add(exportDRow);
                }
                exportDatas[dirPath] = exportData;
            }
        }

        /// <summary>
        /// Reads rows 3 to 4 of the 总算表(表一) sheet across every column ("-1" as end column) and uses
        /// row 0 of the result as the template. Each cell is split into tokens, and any token
        /// matching a caption in dicFieldName is replaced by its column name. If a replaced token
        /// belongs to a decimal column, the template column is renamed with a leading "@" to mark
        /// it as a formula. Example: a cell using two decimal captions becomes an expression over
        /// their column names.
        /// </summary>
        private DataTable GetTotalBudgetExcelModel(string modelPath, DictionaryExtend<string, string> dicFieldName, DictionaryExtend<string, string> dicFieldType)
        {
            DataTable dt = new DataTable();
            DictionaryExtend<string, string> modelProperties = new DictionaryExtend<string, string>();
            modelProperties[ExcelUtil.BEGIN_ROW_KEY] = "3";
            modelProperties[ExcelUtil.END_ROW_KEY] = "4";
            modelProperties[ExcelUtil.BEGIN_COL_KEY] = "0";
            modelProperties[ExcelUtil.END_COL_KEY] = "-1";
            modelProperties[ExcelUtil.SHEET_NAME_KEY] = "总算表(表一)";
            modelProperties[ExcelUtil.SOURCE_FILE_KEY] = modelPath;
            dt = ExcelUtil.GetDataTableFromExcel(modelProperties);
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                bool isformula = false;
                IList<string> stllist = FormulaUtil.SplitFormula(dt.Rows[0][i].ToString());
                for (int j = 0; j < stllist.Count; j++)
                {
                    if (!FormulaUtil.IsSeparator(stllist[j]) && dicFieldName.ContainsKey(stllist[j]))
                    {
                        if (StringExtend.ToBool(dicFieldType[stllist[j]]))
                        {
                            isformula = true;
                        }
                        stllist[j] = dicFieldName[stllist[j]];
                    }
                }
                // The tokens are joined back with no separator. Separators stay in the token list,
                // so the expression keeps its operators.
                string s = string.Join("", stllist);
                dt.Rows[0][i] = s;
                if (isformula)
                {
                    dt.Columns[i].ColumnName = "@" + dt.Columns[i].ColumnName;
                }
            }
            return dt;
        }

        //将同目录的总算表合并(求平均值)
        private void MergetotalTable(DictionaryExtend<string, List<DataTable>> budgetTables, DictionaryExtend<string, DataTable> budgetSumTables, DictionaryExtend<string, string> dicFieldName, DictionaryExtend<string, string> dicFieldType)
        {
            foreach (string dirPath in budgetTables.Keys)
            {
                if (budgetTables[dirPath] == null || budgetTables[dirPath].Count == 0)
                {
                    continue;
                }

                DataTable sumTable = SumDataTable(budgetTables[dirPath]);

                if (sumTable == null)
                {
                    continue;
                }
                int num = budgetTables[dirPath].Count;
                for (int r = 0; r < sumTable.Rows.Count; r++)
                {
                    sumTable.Rows[r]["StaticPercent"] = NumberExtend.RoundAs((sumTable.Rows[r]["StaticPercent"].ToString().ToDecimal() / num), 2); //百分比复制
                    if (sumTable.Rows[r]["CodeName"].ToString().IndexOf("比例") >= 0)
                    {
                        //不是每行都是比例，需要判断
                        for (int c = 0; c < sumTable.Columns.Count; c++)
                        {
                            if (sumTable.Columns[c].DataType == typeof(decimal) && sumTable.Columns[c].ColumnName != "StaticPercent")
                            {
                                //非目录取平均
                                sumTable.Rows[r][c] = NumberExtend.RoundAs(sumTable.Rows[r][c].ToString().ToDecimal() / num, 2);
                            }
                        }
                    }
                }
                // Only the first merged table fills the caption maps: caption to column name, and
                // caption to "True" or "False" for decimal. The second call of MergetotalTable
                // finds them already filled and leaves them unchanged.
                if (dicFieldName.Count == 0)
                {
                    for (int c = 0; c < sumTable.Columns.Count; c++)
                    {
                        dicFieldName[sumTable.Columns[c].Caption] = sumTable.Columns[c].ColumnName;
                        dicFieldType[sumTable.Columns[c].Caption] = (sumTable.Columns[c].DataType == typeof(decimal)).ToString();
                    }
                }
                budgetSumTables[dirPath] = sumTable;
            }
        }

        /// <summary>
        /// dirPathList gives, for each file in fileNameList, its folder relative to rootDir, with
        /// trailing backslashes removed. Items at the same index are paired. Each project is
        /// opened, given the shared total fee table, calculated, and its report table is added to
        /// the list for its folder. A project that fails to open or report is logged and skipped.
        /// </summary>
        private void CollectTotaltable(DictionaryExtend<string, List<DataTable>> budgetTables, List<string> fileNameList, string rootDir, TotalFeeEntity pubTotalFee)
        {
            List<string> dirPathList = CommonFunctions.GetRelativeForderName(fileNameList, ref rootDir, true);
            for (int i = 0; i < dirPathList.Count; i++)
            {
                dirPathList[i] = dirPathList[i].TrimEnd("\\".ToCharArray());
            }

            for (int i = 0; i < fileNameList.Count; i++)
            {
                string fileName = fileNameList[i];
                try
                {
                    ReportDataManager dataManager = new ReportDataManager();
                    IReportHandle reportHandle = dataManager;

                    // Opening a project may change the active project. The previous one is put
                    // back right after OpenProject.
                    ProjectEntity activeProject = ProjectEntityManager.ActiveProject;
                    ProjectEntity p = ProjectEntityManager.OpenProject(fileName, reportHandle, false, false, true);
                    ProjectEntityManager.ActiveProject = activeProject;
                    // Every project gets the same shared total fee root, so all reports are built
                    // from one template.
                    p.TotalFeeTable = new FeeTableTemplate<TotalFeeEntity>();
                    p.TotalFeeTable.FeeEntity = pubTotalFee;
                    try
                    {
                        TotalFeeCalculate c = new TotalFeeCalculate(p);
                        c.Calculate();
                    }
                    catch (Exception excal)
                    {
                        PopMessage.WriteLog(excal);
                    }
                    TotalBudgetReportEntity report = new TotalBudgetReportEntity();
                    report.BuildReportDataTable(p);
                    if (budgetTables[dirPathList[i]] == null)
                    {
                        budgetTables[dirPathList[i]] = new List<DataTable>();
                    }
                    budgetTables[dirPathList[i]].Add(report.ReportDataTable);
                    dataManager.Close();
                }
                catch (Exception e)
                {
                    PopMessage.WriteLog(e);
                }
            }
        }

        /// <summary>
        /// Returns a copy of the first table with each decimal cell increased by the same cell of
        /// every other table. Example: 5 and 7 in one cell give 12. Non-decimal cells keep the
        /// first table's values. Rows and columns are paired by index, so every table must share
        /// the first table's layout. A null or empty list, or a null first table, gives null.
        /// </summary>
        private DataTable SumDataTable(List<DataTable> tables)
        {
            DataTable dataTable = null;
            if (tables == null || tables.Count == 0)
            {
                return null;
            }
            else if (tables[0] == null)
            {
                return null;
            }
            else
            {
                dataTable = tables[0].Copy();
                for (int i = 1; i < tables.Count; i++)
                {
                    for (int j = 0; j < dataTable.Columns.Count; j++)
                    {
                        Type t = dataTable.Columns[j].DataType;
                        if (t == typeof(Decimal))
                        {
                            for (int r = 0; r < dataTable.Rows.Count; r++)
                            {
                                dataTable.Rows[r][j] = dataTable.Rows[r][j].ToString().ToDecimal() + tables[i].Rows[r][j].ToString().ToDecimal();
                            }
                        }
                    }
                }
            }
            return dataTable;
        }

        /// <summary>
        /// 获取所有目录总算表与目录路径
        /// </summary>
        /// <param name="budgetSumTables">用当前文件夹下的目录索引与总算表Datatable初始化的列表</param>
        /// <returns>用各个目录路径及总算表初始化的列表</returns>
        private List<ForderTotalBudget> GetAllForder(DictionaryExtend<string, DataTable> budgetSumTables)
        {
            List<ForderTotalBudget> list = new List<ForderTotalBudget>();
            foreach (string child in budgetSumTables.Keys)
            {
                DataTable dt = budgetSumTables[child];
                ForderTotalBudget pro = new ForderTotalBudget(child);
                pro.TotalBudget = dt.Copy();
                list.Add(pro);
                string path = child;
                // The loop requires a backslash after the first character, so a path with a
                // leading backslash keeps its first segment.
                while (path.LastIndexOf("\\") > 0)
                {
                    path = path.Substring(0, path.LastIndexOf("\\"));
                    ForderTotalBudget ent = new ForderTotalBudget(path);
                    ent.TotalBudget = dt.Copy();
                    list.Add(ent);
                }
                if (StringExtend.IsNotBlank(child))
                {
                    ForderTotalBudget ent = new ForderTotalBudget("");
                    ent.TotalBudget = dt.Copy();
                    list.Add(ent);
                }
            }
            return list;
        }

        /// <summary>
        /// 设置统计报表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSetStatisticReportRow_Click(object sender, EventArgs e)
        {
            FormSetStatisticCatalog formCatalog = new FormSetStatisticCatalog(ExportDataToExcel.columnDataRoot.Children, PrjReviewRoot);
            if (formCatalog.ShowDialog() == DialogResult.OK)
            {
                if (null != ExportDataToExcel.columnDataRoot)
                {
                    ExportDataToExcel.columnDataRoot.Children.Clear();
                }
                ExportDataToExcel.columnDataRoot.Children.AddRange(formCatalog.ColumnInfoList);
                ExportDataToExcel.Save();
                
            }
        }

        /// <summary>
        /// Closes every project row found under PrjReviewRoot, selected by TypeId PROJECT, when the
        /// form closes.
        /// </summary>
        private void FormProjectReview_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (null != this.PrjReviewRoot)
            {
                List<BaseRowData> projectList = PrjReviewRoot.GetChildrenEnumerator().FindAll(p => p.TypeId == RowDataType.PROJECT);
                foreach (BaseRowData prjRowData in projectList)
                {
                    (prjRowData as ProjectRowData).CloseProject();
                }
            }

            GC.Collect();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a header panel, then a tab page holding the toolbar, the left panel
        /// that hosts the folder browser, a splitter, and the result grid. It also hooks the grid's
        /// AfterEdit, the export button's Click, FormClosed and Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProjectReview));
            this.panel2 = new System.Windows.Forms.Panel();
            this.lbUnlockTip = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.c1DockingTabBatchView = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPageBaseInfo = new C1.Win.C1Command.C1DockingTabPage();
            this.panelButtom = new System.Windows.Forms.Panel();
            this.c0FlexGridProjectList = new Base.CustomControls.C0FlexGridExtend();
            this.splitterLeft = new System.Windows.Forms.Splitter();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.c1ButtonStatisticAnalysis = new System.Windows.Forms.ToolStripButton();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabBatchView)).BeginInit();
            this.c1DockingTabBatchView.SuspendLayout();
            this.c1DockingTabPageBaseInfo.SuspendLayout();
            this.panelButtom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridProjectList)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel2.Controls.Add(this.lbUnlockTip);
            this.panel2.Controls.Add(this.labelDescription);
            this.panel2.Controls.Add(this.labelTitle);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(821, 66);
            this.panel2.TabIndex = 2;
            // 
            // lbUnlockTip
            // 
            this.lbUnlockTip.AutoSize = true;
            this.lbUnlockTip.Location = new System.Drawing.Point(49, 47);
            this.lbUnlockTip.Name = "lbUnlockTip";
            this.lbUnlockTip.Size = new System.Drawing.Size(653, 12);
            this.lbUnlockTip.TabIndex = 2;
            this.lbUnlockTip.Text = "红色字体的记录，表示该工程设有密码，被锁定；如果工程被锁定，可以使用鼠标拖动选择多行工程记录，进行批量解锁。";
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(49, 28);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(365, 12);
            this.labelDescription.TabIndex = 1;
            this.labelDescription.Text = "选择多个工程，可进行汇总分析、批量替换取费表、批量替换季度价";
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelTitle.Location = new System.Drawing.Point(22, 9);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(57, 12);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "批量设置";
            // 
            // c1DockingTabBatchView
            // 
            this.c1DockingTabBatchView.Controls.Add(this.c1DockingTabPageBaseInfo);
            this.c1DockingTabBatchView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTabBatchView.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTabBatchView.Name = "c1DockingTabBatchView";
            this.c1DockingTabBatchView.Size = new System.Drawing.Size(903, 613);
            this.c1DockingTabBatchView.TabIndex = 2;
            this.c1DockingTabBatchView.TabsSpacing = 5;
            this.c1DockingTabBatchView.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
            this.c1DockingTabBatchView.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTabBatchView.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // c1DockingTabPageBaseInfo
            // 
            this.c1DockingTabPageBaseInfo.Controls.Add(this.panelButtom);
            this.c1DockingTabPageBaseInfo.Controls.Add(this.toolStrip1);
            this.c1DockingTabPageBaseInfo.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageBaseInfo.Image")));
            this.c1DockingTabPageBaseInfo.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageBaseInfo.Name = "c1DockingTabPageBaseInfo";
            this.c1DockingTabPageBaseInfo.Size = new System.Drawing.Size(901, 587);
            this.c1DockingTabPageBaseInfo.TabIndex = 0;
            this.c1DockingTabPageBaseInfo.Text = "工程审核";
            // 
            // panelButtom
            // 
            this.panelButtom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(238)))));
            this.panelButtom.Controls.Add(this.c0FlexGridProjectList);
            this.panelButtom.Controls.Add(this.splitterLeft);
            this.panelButtom.Controls.Add(this.panelLeft);
            this.panelButtom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelButtom.Location = new System.Drawing.Point(0, 25);
            this.panelButtom.Name = "panelButtom";
            this.panelButtom.Size = new System.Drawing.Size(901, 562);
            this.panelButtom.TabIndex = 29;
            // 
            // c0FlexGridProjectList
            // 
            this.c0FlexGridProjectList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridProjectList.BackColor = System.Drawing.Color.White;
            this.c0FlexGridProjectList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridProjectList.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:28;}\t";
            this.c0FlexGridProjectList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridProjectList.ExtendLastCol = true;
            this.c0FlexGridProjectList.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridProjectList.Location = new System.Drawing.Point(282, 0);
            this.c0FlexGridProjectList.Name = "c0FlexGridProjectList";
            this.c0FlexGridProjectList.Rows.Count = 1;
            this.c0FlexGridProjectList.Rows.DefaultSize = 20;
            this.c0FlexGridProjectList.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0FlexGridProjectList.ShowCellLabels = true;
            this.c0FlexGridProjectList.Size = new System.Drawing.Size(619, 562);
            this.c0FlexGridProjectList.StyleInfo = resources.GetString("c0FlexGridProjectList.StyleInfo");
            this.c0FlexGridProjectList.TabIndex = 1;
            this.c0FlexGridProjectList.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridProjectList_AfterEdit);
            // 
            // splitterLeft
            // 
            this.splitterLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(238)))));
            this.splitterLeft.Location = new System.Drawing.Point(272, 0);
            this.splitterLeft.Name = "splitterLeft";
            this.splitterLeft.Size = new System.Drawing.Size(10, 562);
            this.splitterLeft.TabIndex = 65;
            this.splitterLeft.TabStop = false;
            // 
            // panelLeft
            // 
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(0, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(272, 562);
            this.panelLeft.TabIndex = 64;
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(233)))), ((int)(((byte)(254)))));
            this.toolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.c1ButtonStatisticAnalysis});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(901, 25);
            this.toolStrip1.TabIndex = 28;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // c1ButtonStatisticAnalysis
            // 
            this.c1ButtonStatisticAnalysis.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonStatisticAnalysis.Image")));
            this.c1ButtonStatisticAnalysis.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.c1ButtonStatisticAnalysis.Name = "c1ButtonStatisticAnalysis";
            this.c1ButtonStatisticAnalysis.Size = new System.Drawing.Size(100, 22);
            this.c1ButtonStatisticAnalysis.Text = "导出审核报表";
            this.c1ButtonStatisticAnalysis.Click += new System.EventHandler(this.c1ButtonStatisticAnalysis_Click);
            // 
            // FormProjectReview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(903, 613);
            this.Controls.Add(this.c1DockingTabBatchView);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormProjectReview";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "工程审核";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormProjectReview_FormClosed);
            this.Load += new System.EventHandler(this.FormProjectReview_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabBatchView)).EndInit();
            this.c1DockingTabBatchView.ResumeLayout(false);
            this.c1DockingTabPageBaseInfo.ResumeLayout(false);
            this.c1DockingTabPageBaseInfo.PerformLayout();
            this.panelButtom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridProjectList)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
