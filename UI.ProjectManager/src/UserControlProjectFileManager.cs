/*
 * Provides a WinForms control for finding, creating, opening, deleting and importing project
 * files. It shows them either from a folder tree or from a list of recently opened files. On Load,
 * the project-type combo is filled according to the software lock, a folder browser is built, and
 * every folder change refills the grid through LoadProjectFiles. The combo's text is copied into
 * m_projectFilter, and the mapping methods turn that text into a file extension, soft type,
 * project mode or label. Opening or creating a project hands the entity to
 * TransferEntity.PostEvent and then closes the parent form. The grid keeps row 0 as its fixed
 * header, and data rows start at 1.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.IO;
using System.Drawing; 
using System.Data;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Command;
using Base.BaseSetting;
using Base.BaseData;
using Base.BaseInterface;
using Base.CustomControls; 
using UI.Project.ProjectInfo;

using Model.FeeTableModel;
using Model.ProjectModel;
using Model.ResourceModel;
using Model.CommonModel;
using Model.ProjectReportModel;
using Data.DataAccess;

using FileConverter;    // 文件格式

using IniClass;

namespace UI.ProjectManager
{
    /// <summary>
    /// 工程文件管理器
    /// </summary>
    public class UserControlProjectFileManager : BaseUserControl
    {
        /// <summary>
        /// Page 0 hosts the folder browser, which is added in Load, and page 1 shows recent
        /// projects. Switching pages reloads the grid from the matching source.
        /// </summary>
        private C1.Win.C1Command.C1OutBar c1OutBarProjectType;
        private C1.Win.C1Command.C1OutPage c1opUserproj;
        private C1.Win.C1Command.C1OutPage c1opHistoryproj;
        private System.Windows.Forms.ToolStrip toolStripMenu;
        private System.Windows.Forms.ToolStripButton buttonCreate;
        private System.Windows.Forms.ToolStripButton buttonOpen;
        private System.Windows.Forms.ToolStripButton buttonDelete;
        private System.Windows.Forms.RichTextBox rtbHistory;
        private System.Windows.Forms.Panel pnlBottom;
        /// <summary>
        /// Row 0 is the fixed header. Column 0 holds the row number and is named "Num", and the
        /// other columns follow COLUMNS. The delete and Enter handlers look columns up by name, so
        /// they depend on the names set in the grid's ColumnInfo resource.
        /// </summary>
        private Base.CustomControls.C0FlexGridExtend c1FlexGridProjectList;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ToolStripButton buttonImport;
        private System.Windows.Forms.Label labelType;
        private Base.CustomControls.ComboBoxExtend comboBoxProjectType;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Panel panelTop;
        /// <summary>
        /// Stays null until FormProjectFileManager_Load runs.
        /// comboBoxProjectType_SelectedValueChanged checks for null because the combo fires its
        /// change event during Load, before the browser exists.
        /// </summary>
        private UserControlFolderBrowser m_folderBrowser;     // 目录浏览
        /// <summary>
        /// Holds a copy of the combo text. It is null until the first selection, and each
        /// Get...ByFilter method then falls back to its default case.
        /// </summary>
        private string m_projectFilter;                        // 工程类型过滤

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// When false, the toolbar and history page are hidden and double-click and Enter do not
        /// open a project or change the buttons.
        /// </summary>
        private bool m_bShowMenu = true;      // 是否显示菜单

        /// <summary>
        /// Grid column indexes. Column 0 is not listed because it holds the running row number.
        /// </summary>
        private enum COLUMNS
        {
            PROJECT_CHECKED = 1,                                  //是否选中
            PROJECT_NAME_COLUMN = 2,                            //工程名称
            WEAVE_MODE_COLUMN = 3,                              //编制模式
            CREATE_TIME_COLUMN = 4,                             //创建时间
            MODIFY_TIME_COLUMN = 5,                             //修改时间
            PROJECT_FILE_PATH = 6,                               //文件存储路径
        }

        /// <summary>
        /// Releases the designer container, which owns imageList, and then lets the base class
        /// dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region **************  Windows 窗体设计器生成的代码  ****************
        /// <summary>
        /// Designer-generated layout: the toolbar sits on top, and a split container holds the out
        /// bar on the left and, on the right, the type combo above the project grid.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlProjectFileManager));
            this.c1OutBarProjectType = new C1.Win.C1Command.C1OutBar();
            this.c1opUserproj = new C1.Win.C1Command.C1OutPage();
            this.c1opHistoryproj = new C1.Win.C1Command.C1OutPage();
            this.rtbHistory = new System.Windows.Forms.RichTextBox();
            this.toolStripMenu = new System.Windows.Forms.ToolStrip();
            this.buttonCreate = new System.Windows.Forms.ToolStripButton();
            this.buttonOpen = new System.Windows.Forms.ToolStripButton();
            this.buttonDelete = new System.Windows.Forms.ToolStripButton();
            this.buttonImport = new System.Windows.Forms.ToolStripButton();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.panelRight = new System.Windows.Forms.Panel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.c1FlexGridProjectList = new Base.CustomControls.C0FlexGridExtend();
            this.panelTop = new System.Windows.Forms.Panel();
            this.labelType = new System.Windows.Forms.Label();
            this.comboBoxProjectType = new Base.CustomControls.ComboBoxExtend();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.c1OutBarProjectType)).BeginInit();
            this.c1OutBarProjectType.SuspendLayout();
            this.c1opHistoryproj.SuspendLayout();
            this.toolStripMenu.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridProjectList)).BeginInit();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1OutBarProjectType
            // 
            this.c1OutBarProjectType.Align = System.Windows.Forms.HorizontalAlignment.Center;
            this.c1OutBarProjectType.Controls.Add(this.c1opUserproj);
            this.c1OutBarProjectType.Controls.Add(this.c1opHistoryproj);
            this.c1OutBarProjectType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1OutBarProjectType.Location = new System.Drawing.Point(0, 0);
            this.c1OutBarProjectType.Name = "c1OutBarProjectType";
            this.c1OutBarProjectType.PageTitleHeight = 22;
            this.c1OutBarProjectType.ShowScrollButtons = false;
            this.c1OutBarProjectType.Size = new System.Drawing.Size(309, 465);
            this.c1OutBarProjectType.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1OutBarProjectType.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // c1opUserproj
            // 
            this.c1opUserproj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.c1opUserproj.Name = "c1opUserproj";
            this.c1opUserproj.Size = new System.Drawing.Size(309, 421);
            this.c1opUserproj.Text = "用户工程";
            // 
            // c1opHistoryproj
            // 
            this.c1opHistoryproj.Controls.Add(this.rtbHistory);
            this.c1opHistoryproj.Name = "c1opHistoryproj";
            this.c1opHistoryproj.Size = new System.Drawing.Size(309, 399);
            this.c1opHistoryproj.Text = "历史工程";
            // 
            // rtbHistory
            // 
            this.rtbHistory.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbHistory.Location = new System.Drawing.Point(0, 0);
            this.rtbHistory.Name = "rtbHistory";
            this.rtbHistory.ReadOnly = true;
            this.rtbHistory.Size = new System.Drawing.Size(309, 399);
            this.rtbHistory.TabIndex = 0;
            this.rtbHistory.Text = "\n提示：\n\n    当前显示软件最近打开的\n\n前20个工程文件！";
            // 
            // toolStripMenu
            // 
            this.toolStripMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonCreate,
            this.buttonOpen,
            this.buttonDelete,
            this.buttonImport});
            this.toolStripMenu.Location = new System.Drawing.Point(0, 0);
            this.toolStripMenu.Name = "toolStripMenu";
            this.toolStripMenu.Size = new System.Drawing.Size(947, 25);
            this.toolStripMenu.TabIndex = 18;
            // 
            // buttonCreate
            // 
            this.buttonCreate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.Size = new System.Drawing.Size(57, 22);
            this.buttonCreate.Text = "新建工程";
            this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
            // 
            // buttonOpen
            // 
            this.buttonOpen.Enabled = false;
            this.buttonOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(57, 22);
            this.buttonOpen.Text = "打开工程";
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(57, 22);
            this.buttonDelete.Text = "删除工程";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonImport
            // 
            this.buttonImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(57, 22);
            this.buttonImport.Text = "导入工程";
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBottom.Controls.Add(this.splitContainer);
            this.pnlBottom.Location = new System.Drawing.Point(3, 28);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(941, 465);
            this.pnlBottom.TabIndex = 21;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.c1OutBarProjectType);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.panelRight);
            this.splitContainer.Size = new System.Drawing.Size(941, 465);
            this.splitContainer.SplitterDistance = 309;
            this.splitContainer.TabIndex = 22;
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.panelBottom);
            this.panelRight.Controls.Add(this.panelTop);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRight.Location = new System.Drawing.Point(0, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(628, 465);
            this.panelRight.TabIndex = 21;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.c1FlexGridProjectList);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottom.Location = new System.Drawing.Point(0, 24);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(628, 441);
            this.panelBottom.TabIndex = 20;
            // 
            // c1FlexGridProjectList
            // 
            this.c1FlexGridProjectList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridProjectList.BackColor = System.Drawing.Color.White;
            this.c1FlexGridProjectList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridProjectList.ColumnInfo = resources.GetString("c1FlexGridProjectList.ColumnInfo");
            this.c1FlexGridProjectList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridProjectList.ExtendLastCol = true;
            this.c1FlexGridProjectList.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridProjectList.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridProjectList.Name = "c1FlexGridProjectList";
            this.c1FlexGridProjectList.Rows.Count = 1;
            this.c1FlexGridProjectList.Rows.DefaultSize = 20;
            this.c1FlexGridProjectList.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridProjectList.ShowCellLabels = true;
            this.c1FlexGridProjectList.Size = new System.Drawing.Size(628, 441);
            this.c1FlexGridProjectList.StyleInfo = resources.GetString("c1FlexGridProjectList.StyleInfo");
            this.c1FlexGridProjectList.TabIndex = 1;
            this.c1FlexGridProjectList.Enter += new System.EventHandler(this.c1FlexGridProjectList_Enter);
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.White;
            this.panelTop.Controls.Add(this.labelType);
            this.panelTop.Controls.Add(this.comboBoxProjectType);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(628, 24);
            this.panelTop.TabIndex = 21;
            // 
            // labelType
            // 
            this.labelType.AutoSize = true;
            this.labelType.Location = new System.Drawing.Point(4, 5);
            this.labelType.Margin = new System.Windows.Forms.Padding(0);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(59, 12);
            this.labelType.TabIndex = 51;
            this.labelType.Text = "工程类型:";
            // 
            // comboBoxProjectType
            // 
            this.comboBoxProjectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProjectType.FormattingEnabled = true;
            this.comboBoxProjectType.Location = new System.Drawing.Point(69, 1);
            this.comboBoxProjectType.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.comboBoxProjectType.Name = "comboBoxProjectType";
            this.comboBoxProjectType.Size = new System.Drawing.Size(246, 20);
            this.comboBoxProjectType.TabIndex = 52;
            this.comboBoxProjectType.SelectedValueChanged += new System.EventHandler(this.comboBoxProjectType_SelectedValueChanged);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "leaf.gif");
            this.imageList.Images.SetKeyName(1, "fold.gif");
            this.imageList.Images.SetKeyName(2, "unfold.gif");
            // 
            // UserControlProjectFileManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.toolStripMenu);
            this.Name = "UserControlProjectFileManager";
            this.Size = new System.Drawing.Size(947, 496);
            this.Load += new System.EventHandler(this.FormProjectFileManager_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormProjectFileManager_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.c1OutBarProjectType)).EndInit();
            this.c1OutBarProjectType.ResumeLayout(false);
            this.c1opHistoryproj.ResumeLayout(false);
            this.toolStripMenu.ResumeLayout(false);
            this.toolStripMenu.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridProjectList)).EndInit();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion ****************************************************

        /// <summary>
        /// 操作类型(0为打开工程，1为另存工程)
        /// </summary>
        internal int operationFlag { get; set; } 


        #region **************  重写OnHandleCreated / OnHandleDestroyed 事件  ****************
        /// <summary>
        /// Adds nothing to the base behaviour.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }
        /// <summary>
        /// 释放事件
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The base call runs first, then the handlers are detached. If the handle is destroyed
            // before Load has run, m_folderBrowser is null. The first line then throws, the catch
            // logs the exception, and the lines after it are skipped.
            base.OnHandleDestroyed(e);
            try
            {
                this.m_folderBrowser.PathChanged -= new UserControlFolderBrowser.PathChangedEventHandler(folderBrowser_PathChanged);
                this.buttonCreate.Click -= new EventHandler(this.buttonCreate_Click);
                this.buttonOpen.Click -= new EventHandler(this.buttonOpen_Click);
                this.buttonDelete.Click -= new EventHandler(this.buttonDelete_Click);
                this.buttonImport.Click -= new EventHandler(this.buttonImport_Click);
                this.c1FlexGridProjectList.Enter -= new EventHandler(this.c1FlexGridProjectList_Enter);
                this.Load -= new System.EventHandler(this.FormProjectFileManager_Load);
                this.Paint -= new System.Windows.Forms.PaintEventHandler(this.FormProjectFileManager_Paint);
            }
            catch (Exception errorx)
            {
                PopMessage.WriteLog(errorx);
            }
        }
        #endregion

        /// <summary>
        /// bShowMenu picks the mode. With false, the toolbar and history page are hidden and the
        /// list fills the control. With true, the check column is hidden and double-click opens a
        /// project.
        /// </summary>
        public UserControlProjectFileManager(bool bShowMenu)
        {
            this.InitializeComponent();

            this.SetDoubleBuffered();

            if (!bShowMenu)
            {
                this.m_bShowMenu = bShowMenu;
                this.toolStripMenu.Visible = false;
                this.c1opHistoryproj.PageVisible = false;
                this.pnlBottom.Dock = DockStyle.Fill;
            }
            else
            {
                // In menu mode, rows are picked by ListBox-style row selection, so the check
                // column is not needed.
                this.c1FlexGridProjectList.Cols[(int)COLUMNS.PROJECT_CHECKED].Visible = false;
                this.c1FlexGridProjectList.DoubleClick += new EventHandler(this.c1FlexGridProjectList_DoubleClick);
            }

            // Typing the column as bool makes the FlexGrid draw its cells as check boxes in both
            // modes.
            this.c1FlexGridProjectList.Cols[(int)COLUMNS.PROJECT_CHECKED].DataType = typeof(bool);

            buttonCreate.Image = SystemPath.ImageList1616.Images["16-16-新建.png"];
            buttonDelete.Image = SystemPath.ImageList1616.Images["16-16-删除.png"];
            buttonOpen.Image = SystemPath.ImageList1616.Images["16-16-打开.png"];
            buttonImport.Image = SystemPath.ImageList1616.Images["16-16-导入.png"];
            this.toolStripMenu.BackColor = ColorStyle.MenuColor;
            this.c1OutBarProjectType.SelectedIndexChanged += new EventHandler(this.c1OutBarProjectType_SelectedIndexChanged);
            this.c1FlexGridProjectList.Cols[0].Name = "Num";

            C1FlexGridHelper.UnlockSorting(this.c1FlexGridProjectList);

        }
        /// <summary>
        /// 窗体加载完毕事件
        /// </summary>
        private void FormProjectFileManager_Load(object sender, EventArgs e)
        {
            ///加载列表可选项            
            DefineEnum.DogType dogType = Verify.getDogType();
            //配网
            if ((dogType & DefineEnum.DogType.EDE) == DefineEnum.DogType.EDE)
            {
                // Items are added only when the lock has the EDE flag. Otherwise the combo stays
                // empty and m_projectFilter stays null, so the mapping methods use their defaults.
                // These strings must match the case labels in the Get...ByFilter methods exactly.
                comboBoxProjectType.Items.Add("配网清单计价[概预算]");
                comboBoxProjectType.Items.Add("配网定额计价");
                comboBoxProjectType.Items.Add("批次工程[定额]");
            }
            /////加载历史打开的对应工程
            string strLastType = SystemPath.UserLastBrowsedProjectType;
            // A saved type is restored only when it is one of the items just added. Otherwise the
            // first item is used if there is one. Either choice fires SelectedValueChanged, which
            // sets m_projectFilter and writes system.ini, but that handler returns before listing
            // files because m_folderBrowser is still null.
            if (string.IsNullOrEmpty(strLastType) || this.comboBoxProjectType.Items.Contains(strLastType) == false)
            {
                if (this.comboBoxProjectType.Items.Count > 0)
                {
                    this.comboBoxProjectType.SelectedIndex = 0;
                }
            }
            else
            {
                // On a DropDownList combo, setting Text selects the item with that text.
                this.comboBoxProjectType.Text = strLastType;
            }
            // When the feature flag is on, this overrides the restored choice with the ration
            // type, provided that type was added above.
            if (GlobalVariables.GetFeatures(DefineEnum.Features.COMMON_SPCADVICE_ENABLE) &&
                comboBoxProjectType.Items.Contains("配网定额计价"))
            {
                comboBoxProjectType.Text = "配网定额计价";
            }

            // Starts on the user project page.
            this.c1OutBarProjectType.SelectedIndex = 0;

            // The browser is created only now. Its PathChanged event drives the grid listing, and
            // its DeleteFolder event is answered by folderBrowser_DeleteFolder.
            this.m_folderBrowser = new UserControlFolderBrowser();
            this.m_folderBrowser.PathChanged += new UserControlFolderBrowser.PathChangedEventHandler(folderBrowser_PathChanged);
            this.m_folderBrowser.DeleteFolder += new UserControlFolderBrowser.DeleteFolderEventHandler(folderBrowser_DeleteFolder);
            this.m_folderBrowser.Dock = DockStyle.Fill;
            // Delete stays off until a listing produces at least one row.
            this.buttonDelete.Enabled = false;
            this.c1opUserproj.Controls.Add(this.m_folderBrowser);
        }

        // 删除文件夹
        private void folderBrowser_DeleteFolder(object sender, FolderArgs e)
        {
            // para starts as a failure with no message. The finally block passes it to
            // e.CompletedHandler on every exit, including the early returns and exceptions inside
            // the try.
            CompletedFolderPara para = new CompletedFolderPara();
            para.CurrentNode = e.CurrentNode;
            para.ErrorMesssage = "";
            para.Succeed = false;
            TreeNode currentNode = e.CurrentNode;
            string folderDir = (currentNode.Tag as UserControlFolderBrowser.TreeNodeTag).FolderPath;
            string folderText = currentNode.Text;
            try
            {
                bool bEditing = false;
                DirectoryInfo dirInfo = new DirectoryInfo(folderDir);
                // Walks the whole subtree and refuses the delete if any project file under it is
                // currently open.
                CheckProjectStatus(dirInfo, ref bEditing);
                if (bEditing == true)
                {
                    para.ErrorMesssage = "“" + folderText + "”目录下有工程正在编辑，不可删除";
                    para.Succeed = false;
                    return;
                }

                // If the user declines, the result is a failure with an empty message.
                if (MessageBoxExtend.Show("确定要删除“" + folderText + "”目录吗？",
                        "删除目录", false) != DialogResult.Yes)
                {
                    para.ErrorMesssage = "";
                    para.Succeed = false;
                    return;
                }
                FileInfo fileInfo;
                // Read-only attributes are cleared only on files directly in this folder, because
                // GetFiles is not recursive here. This lets Directory.Delete remove those files.
                FileInfo[] files = dirInfo.GetFiles("*.*");
                for (int iFile = 0; iFile < files.Length; iFile++)
                {
                    fileInfo = files[iFile];
                    if( System.IO.File.Exists(fileInfo.FullName) )
                         System.IO.File.SetAttributes(fileInfo.FullName, FileAttributes.Normal);
                }

                // Recursive delete. Success is then judged by whether the folder is gone, not by
                // the call returning.
                System.IO.Directory.Delete(folderDir, true);
                if (!System.IO.Directory.Exists(folderDir))
                {
                    para.ErrorMesssage = "";
                    para.Succeed = true;
                    return;
                }
                else
                {
                    para.ErrorMesssage = folderDir + "删除失败";
                    para.Succeed = false;
                    return;
                }
            }
            catch (Exception error)
            {
                // The exception text goes back to the browser in para after being logged.
                PopMessage.WriteLog(error);
                para.ErrorMesssage = error.Message;
                para.Succeed = false;
                return;
            }
            finally
            {
                e.CompletedHandler(para);
            }
        }

        // 检查目录是否处于编辑状态
        private void CheckProjectStatus(DirectoryInfo dirInfo, ref bool bEditing)
        {
            // Depth-first search over the folder and its subfolders. The first matching file in
            // this folder is checked before any subfolder. bEditing is only ever set to true here,
            // so the caller must pass false.
            FileInfo fileInfo;
            FileInfo[] files = dirInfo.GetFiles(SystemPath.PROJCET_FILE_FILTER);
            for (int iFile = 0; iFile < files.Length; iFile++)
            {
                fileInfo = files[iFile];
                // A file counts as being edited when ProjectEntityManager.FindProject returns an
                // entry for its full path.
                if (null != ProjectEntityManager.FindProject(fileInfo.FullName))
                {
                    bEditing = true;
                    return;
                }
            }

            DirectoryInfo dirInfo1;
            DirectoryInfo[] dirInfos = dirInfo.GetDirectories();
            for (int iDir = 0; iDir < dirInfos.Length; iDir++)
            {
                dirInfo1 = dirInfos[iDir];
                // Once a subfolder reports an open project, the remaining siblings are skipped.
                CheckProjectStatus(dirInfo1, ref bEditing);
                if (bEditing == true)
                    return;
            }
        }

        // 路径改变
        private void folderBrowser_PathChanged(object sender, EventArgs e)
        {
            // Runs on browser navigation, where sender is not null, and also from internal
            // refreshes called with (null, null) after a type change, delete, import or page
            // switch.
            try
            {
                // Import is off by default and is turned on only once the path is an existing
                // folder.
                this.buttonImport.Enabled = false;
                string strPath = this.m_folderBrowser.SelectedPath;
                if (string.IsNullOrEmpty(strPath)) //未选择目录
                    return;

                // A node that is not an existing folder is treated as a user-folder node;
                // nothing is listed and Import stays disabled.
                if (!Directory.Exists(strPath)) //用户目录
                    return;

                DirectoryInfo dirInfo = new DirectoryInfo(strPath);
                if (dirInfo == null)
                    return;

                this.buttonImport.Enabled = true;
                this.c1FlexGridProjectList.BeginUpdate();
                try
                {
                    // Clears back to the header row, because LoadProjectFiles appends after
                    // Rows.Count. The try/finally ensures EndUpdate runs even when
                    // LoadProjectFiles rethrows.
                    this.c1FlexGridProjectList.Rows.Count = 1;
                    // sender != null means only real navigation may switch the project type
                    // automatically. Suppose a folder has no files of the current type but has
                    // batch files. LoadProjectFiles sets the combo to the batch type and returns
                    // with no rows. The combo event then calls this method with (null, null), and
                    // that inner call lists the batch files.
                    this.LoadProjectFiles(dirInfo, sender != null);
                }
                finally
                {
                    this.c1FlexGridProjectList.EndUpdate();
                }
                this.c1FlexGridProjectList.AutoSizeCols();

                // Open and Delete are enabled only when at least one data row exists.
                if (this.c1FlexGridProjectList.Rows.Count > 1)
                {
                    this.buttonOpen.Enabled = true;
                    this.buttonDelete.Enabled = true;
                }
                else
                {
                    this.buttonOpen.Enabled = false;
                    this.buttonDelete.Enabled = false;
                }
            }
            catch (Exception error)
            {
                // Any failure, including one rethrown by LoadProjectFiles, is shown to the user
                // and logged.
                PopMessage.PopupMessage(error.Message, true);
                PopMessage.WriteLog(error);
            }
        }
        /// <summary>
        /// 加载所有历史打开过的生成工程文档
        /// </summary>

        private void LoadHistoryProject()
        {
            // Fills the grid from HistoryProjectManager.HistoryProjectList in list order. Entries
            // whose files no longer exist are skipped and then dropped from the history.
            try
            {
                buttonImport.Enabled = false;
                // This depends on the list count, not on how many files still exist. With an empty
                // list, the buttons keep whatever state they already had.
                if (HistoryProjectManager.HistoryProjectList.Count > 0)
                {
                    buttonOpen.Enabled = true;
                    buttonDelete.Enabled = true;
                }
                this.c1FlexGridProjectList.Rows.Count = 1;

                this.c1FlexGridProjectList.BeginUpdate();
                // Data rows start at 1, just below the header.
                int row = this.c1FlexGridProjectList.Rows.Count;
                FileInfo fileInfo = null;
                List<string> lstBadPath = new List<string>();
                foreach (string item in HistoryProjectManager.HistoryProjectList)
                {
                    string strFilePath = item;
                    if (!File.Exists(strFilePath))
                    {
                        // Missing paths are collected and removed from history only after the
                        // foreach has finished enumerating HistoryProjectList.
                        lstBadPath.Add(strFilePath);
                        continue;
                    }
                    fileInfo = new FileInfo(strFilePath);
                    this.c1FlexGridProjectList.Rows.Count++;
                    this.c1FlexGridProjectList.Rows[row][0] = row;
                    this.c1FlexGridProjectList.Rows[row][(int)COLUMNS.PROJECT_CHECKED] = false;

                    this.c1FlexGridProjectList.Rows[row][(int)COLUMNS.PROJECT_NAME_COLUMN] =
                         fileInfo.Name;
                    // Batch files, and any other suffix besides bill or ration, get an empty mode
                    // here.
                    this.c1FlexGridProjectList.Rows[row][(int)COLUMNS.WEAVE_MODE_COLUMN] =
                        GetWeaveModeByFileSuffix(strFilePath);
                    this.c1FlexGridProjectList.Rows[row][(int)COLUMNS.CREATE_TIME_COLUMN] =
                         fileInfo.CreationTime.ToString("yyyy-MM-dd HH:mm:sss");
                    this.c1FlexGridProjectList.Rows[row][(int)COLUMNS.MODIFY_TIME_COLUMN] =
                        fileInfo.LastWriteTime.ToString("yyyy-MM-dd HH:mm:sss");
                    this.c1FlexGridProjectList.Rows[row][(int)COLUMNS.PROJECT_FILE_PATH] = strFilePath;

                    row++;
                }
                if (lstBadPath.Count > 0)
                {
                    foreach (string item in lstBadPath)
                    {
                        string strFilePath = item;
                        HistoryProjectManager.RemoveHistoryProject(strFilePath);
                    }
                }
                this.c1FlexGridProjectList.AutoSizeCols();
                this.c1FlexGridProjectList.EndUpdate();
            }
            catch (Exception error)
            {
                PopMessage.PopupMessage(error.Message);
                PopMessage.WriteLog(error);
            }
        }

        #region   *************************    事件处理  ******************************
        // 选项
        private void c1OutBarProjectType_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Index 0 re-lists the selected folder with type filtering active. Index 1 shows the
            // history list, which is not filtered by type, so the combo is disabled.
            switch (this.c1OutBarProjectType.SelectedIndex)
            {
                case 0:
                    {
                        this.comboBoxProjectType.Enabled = true;
                        this.folderBrowser_PathChanged(null, null);
                        break;
                    }
                case 1:
                    {
                        this.comboBoxProjectType.Enabled = false;
                        this.LoadHistoryProject();
                        break;
                    }
            }
        }

        // 创建事件
        private void buttonCreate_Click(object sender, EventArgs e)
        {
            // The new entity takes its soft type and project mode from the current filter. The
            // wizard receives the selected folder path.
            IReportHandle iReport = new ReportDataManager();
            ProjectEntity entity = new ProjectEntity( iReport );
            string strProjectName = this.m_folderBrowser.SelectedPath;

            entity.BaseInfo.SoftType = this.GetSoftTypeByFilter();
            entity.BaseInfo.ProjectMode = this.GetProjectModeByFilter();

            // 设置工程信息
            FormNewProjectWizard form = new FormNewProjectWizard("新建工程", entity, strProjectName);
            form.ShowDialog();
            // The result is read before the form is disposed.
            DialogResult dResult = form.DialogResult;
            form.Dispose();
            form.Close();
            if (DialogResult.OK == dResult)
            {
                // Only a confirmed wizard hands the entity on (flag true) and closes the host
                // form. Cancel leaves the control as it was.
                TransferEntity.PostEvent(this, entity, true);
                this.ParentForm.Close();
            }
        }

        // 打开事件
        private void buttonOpen_Click(object sender, EventArgs e)
        {
            // Opens the project in the cursor row. Other rows in a multi-row selection are
            // ignored.
            this.OpenSelectedProjectFile();
        }
        /// <summary>
        /// 获取用户输入的名称
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        private string GetNewName(string title)
        {
            // An empty return means no usable name: the dialog was cancelled, the text was blank,
            // or it was too long.
            FormInput formInput = new FormInput(title, "请输入名称:", "", false);
            if (DialogResult.Cancel == formInput.ShowDialog(this))
            {
                formInput.Dispose();
                formInput.Close();
                return string.Empty;
            }

            // Only the blank check trims the text. The length check and the returned value use it
            // untrimmed.
            string strText = formInput.GetText();
            if (strText.Trim().Equals(string.Empty))
            {
                return string.Empty;
            }


            // For example, 101 characters shows the warning and returns empty, while exactly 100
            // is accepted.
            if (strText.Length > 100)
            {
                PopMessage.PopupMessage("名称长度过长！请重新输入！");
                return string.Empty;
            }
            formInput.Dispose();
            formInput.Close();
            return strText;
        }

        // 删除事件
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // Row <= 0 means the cursor is on the header or there is no row.
            if (this.c1FlexGridProjectList.Row <= 0)  return;

            List<string> lstDeleteFlies = new List<string>();
            // ListBox selection mode allows several rows, so every selected row's path is
            // collected through the column named "路径".
            foreach (Row row in c1FlexGridProjectList.Rows.Selected)
            {
                lstDeleteFlies.Add(row["路径"].ToString());
            }
            if (lstDeleteFlies.Count <= 0) return;

            try
            {
                if (MessageBoxExtend.Show("确定删除所有选中的工程文件吗？",
                    "删除工程", false) != DialogResult.Yes) return;

                foreach (string item in lstDeleteFlies)
                {
                    // Files open in the editor are skipped one by one, and the rest of the batch
                    // carries on.
                    if (null != ProjectEntityManager.FindProject(item))
                    {
                        PopMessage.PopupMessage( item + "工程正在编辑，不可删除");
                        continue;
                    }

                    bool bResult = true;
                    if (File.Exists(item))
                    {
                        // The read-only attribute is cleared first because File.Delete refuses
                        // read-only files.
                        File.SetAttributes(item, FileAttributes.Normal);
                        File.Delete(item);
                    }
                    // Success means the file is absent afterwards, so a path that was already
                    // missing also counts as deleted and is removed from history.
                    bResult = !File.Exists(item);
                    if (bResult)
                    {
                        PopMessage.PopupMessage(item + "删除成功");
                        HistoryProjectManager.RemoveHistoryProject(item);
                        continue;
                    }

                    PopMessage.PopupMessage(item + "删除失败");
                }
                // Re-lists the folder selected in the browser whichever page is showing.
                this.folderBrowser_PathChanged(null, null);
            }
            catch (Exception error)
            {
                PopMessage.PopupMessage(error.Message, true);
                PopMessage.WriteLog(error);
            }
        }

        // 导入事件
        private void buttonImport_Click(object sender, EventArgs e)
        {
            // The selected folder becomes the copy destination.
            string strUserLocalProject = m_folderBrowser.SelectedPath;
            // Rejects paths with a colon after position 1. For example, "D:\Proj" has its colon at
            // index 1, IndexOf returns 1 and the path passes, while a path with a later colon
            // returns a value above 1.
            if (strUserLocalProject.IndexOf(":", 1) > 1) //选中目录为客户端目录
            {
                PopMessage.PopupMessage("请选择用户工程目录进行导入!");
                return;
            }

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = SystemPath.ApplicationPath;
            DirectoryInfo dirInfo = new DirectoryInfo(strUserLocalProject);
            string strDir = dirInfo.FullName;
            // The dialog filter is built from the current type. For the bill type, a second entry
            // offers the old bill extension so that old files can be upgraded.
            string fileType = this.GetProjectFileTypeByFilter();
            string weaveType = this.GetWeaveModeByFilter();
            string fileFilter = "";
            if (fileType.Equals(SystemPath.DISTRIBUTION_BILL_FILE_TYPE))
            {
                fileFilter = weaveType + "工程(*" + SystemPath.DISTRIBUTION_BILL_FILE_TYPE + ")|*"
                        + SystemPath.DISTRIBUTION_BILL_FILE_TYPE + "|" + weaveType + "工程(*" +
                        SystemPath.OLD_DISTRIBUTION_BILL_FILE_TYPE + ")|*" + SystemPath.OLD_DISTRIBUTION_BILL_FILE_TYPE;
            }
            else
            {
                fileFilter = weaveType + "工程(*" + fileType + ")|*" + fileType;
            }
            ofd.Filter = fileFilter;
            ofd.RestoreDirectory = true; //保持windwos当前目录不改变
            ofd.FilterIndex = 1;
            string strFileName = string.Empty;
            // An empty name after the dialog means it was cancelled, and nothing is imported.
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                strFileName = ofd.FileName;
            }
            if (strFileName == string.Empty) //没有选择文件，退出
                return;
            //判断是否是.Z文件
            if (strFileName.EndsWith(SystemPath.OLD_DISTRIBUTION_BILL_FILE_TYPE))
            {
                //点击导入后，弹出升级界面前修改文件名
                string oldName = strFileName; //原工程名
                // Strips the "旧版本工程-" prefix before conversion. The rename happens only when the
                // prefix is present and no file with the stripped name exists. oldName keeps the
                // path as selected and is passed to the converter.
                string newName = Path.GetDirectoryName(strFileName) + "\\" + Path.GetFileName(strFileName).Replace("旧版本工程-", ""); ;
                if (!File.Exists(newName) && Path.GetFileName(strFileName).StartsWith("旧版本工程-"))
                {
                    File.Move(strFileName, newName);
                    strFileName = newName;
                }

                // From here on strFileName is the unprefixed path only if the move above was
                // done; otherwise it stays the selected file.
                // The time is taken before the converter runs. A converted file written earlier
                // than this was not produced by this upgrade.
                DateTime beforeUpdateTime = DateTime.Now;

                // For example, dir\旧版本工程-A plus the old extension is moved to dir\A plus the old
                // extension. After the modal converter closes, its output is expected at dir\A
                // plus DISTRIBUTION_BILL_FILE_TYPE.
                string newFileName = strFileName;
                newFileName = newFileName.Trim();
                FileAutoConvertForm sh = new FileAutoConvertForm(newFileName, oldName);
                sh.ShowDialog();
                sh.Hide();
                string newprojectName = Path.GetDirectoryName(strFileName) + "\\" +
                                        Path.GetFileNameWithoutExtension(strFileName) + SystemPath.DISTRIBUTION_BILL_FILE_TYPE;
                // If no converted file exists, the import stops and the old file keeps its current
                // name.
                if (!File.Exists(newprojectName))
                {
                    PopMessage.PopupMessage("工程未执行升级，无法导入工程文件:" + strFileName);
                    return;
                }
                else
                {
                    try
                    {
                        // After a successful upgrade the old file gets the prefix back, so the
                        // next import of the same file skips the rename step above. A prefixed
                        // file left by an earlier import is kept, and this one keeps its name.
                        if (!File.Exists(Path.GetDirectoryName(strFileName) + "\\旧版本工程-" + Path.GetFileName(strFileName)))
                        {
                            // Re-prefixes the old file so a later import of it goes through the
                            // rename step again.
                            File.Move(strFileName, Path.GetDirectoryName(strFileName) + "\\旧版本工程-" + Path.GetFileName(strFileName));
                        }
                    }
                    catch (Exception erx)
                    {
                        // If the rename fails, the import stops even though a converted file
                        // exists.
                        PopMessage.PopupMessage("无法将" + strFileName + "重命名为" + Path.GetDirectoryName(strFileName) + "\\旧版本工程-"
                               + Path.GetFileName(strFileName));
                        PopMessage.WriteLog(erx.Message);
                        return;
                    }
                }
                // From here on, the converted file is the import source.
                if (File.Exists(newprojectName))
                {
                    strFileName = newprojectName;
                    FileInfo fileInfo1 = new FileInfo(strFileName);
                    // A write time earlier than beforeUpdateTime means this run did not produce
                    // the file, so the user decides whether to import the earlier conversion.
                    if (fileInfo1.LastWriteTime < beforeUpdateTime)
                    {
                        if (DialogResult.Yes == MessageBoxExtend.Show("工程未重新升级，是否导入之前升级过的工程文件:" + strFileName, "提示", false))
                        {
                            //继续导入
                        }
                        else
                        {
                            //取消导入
                            return;
                        }
                    }
                }
            }
            // The destination is the selected folder plus the source file name.
            string strDestFilePath = strDir + "\\" + Path.GetFileName(strFileName);
            // This comparison is case-sensitive, so sources that differ only in letter case are
            // caught by the upper-cased check below.
            if (strFileName.Equals(strDestFilePath))
            {
                PopMessage.PopupMessage("不能导入同工程目录下的同一个工程！");
                return;
            }
            try
            {
                if (File.Exists(strDestFilePath))
                {
                    if (strFileName.ToUpper() == strDestFilePath.ToUpper())
                    {
                        PopMessage.PopupMessage("不能导入当前文件夹内的工程！");
                        return;
                    }
                    // Overwriting needs confirmation. The target's attributes are reset first
                    // because File.Copy cannot overwrite a read-only file.
                    if (DialogResult.Yes == MessageBoxExtend.Show("用户工程目录已经存在同名文件，是否替换？", "提示", false))
                    {
                        File.SetAttributes(strDestFilePath, FileAttributes.Normal);
                        File.Copy(strFileName, strDestFilePath, true);
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    // The overwrite-free copy is used here because no file exists at the
                    // destination.
                    File.Copy(strFileName, strDestFilePath);
                }
            }
            catch (Exception error)
            {
                // Copy failures are reported and logged, and the grid is not refreshed.
                PopMessage.PopupMessage("导入工程文件" + Path.GetDirectoryName(strFileName) + "异常");
                PopMessage.WriteLog(error.Message);
                return;
            }
            // Re-lists the destination folder so the imported file appears.
            folderBrowser_PathChanged(null, null);
        }

        private void c1FlexGridProjectList_DoubleClick(object sender, EventArgs e)
        {
            // MouseRow is below Rows.Fixed when the click lands on the header or outside any row.
            // Those clicks are ignored.
            if (this.c1FlexGridProjectList.MouseRow < this.c1FlexGridProjectList.Rows.Fixed) return;

            if (this.m_bShowMenu)   this.OpenSelectedProjectFile();
        }

        private void OpenSelectedProjectFile()
        {
            // Only the cursor row is opened. Row 0 is the header.
            if (this.c1FlexGridProjectList.Row <= 0)  return;

            Row row = this.c1FlexGridProjectList.Rows[this.c1FlexGridProjectList.Row];
            // A row without a path cell cannot be opened.
            if (row == null || null == row[(int)COLUMNS.PROJECT_FILE_PATH])
            {
                PopMessage.PopupMessage("未选中的工程文件！");
                return;
            }

            string strFilePath =
                this.c1FlexGridProjectList.Rows[this.c1FlexGridProjectList.Row][(int)COLUMNS.PROJECT_FILE_PATH].ToString();
            // Batch files take their own open path. Everything else goes to OpenProjectFile, which
            // accepts only the bill and ration extensions.
            if (strFilePath.EndsWith(SystemPath.BATCH_PROJECT_FILE_TYPE))
            {
                OpenBatchProjectFile(strFilePath);
                return;
            }

            OpenProjectFile(strFilePath);
        }

        /// <summary>
        /// 打开批次工程文件，获取批次工程实体
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns> 
        private void OpenBatchProjectFile(string filePath)
        {
            // Path.GetExtension returns the last extension including its dot. It is compared
            // exactly with the batch constant, so letter case matters.
            string strExtension = Path.GetExtension(filePath);
            if (!strExtension.Equals(SystemPath.BATCH_PROJECT_FILE_TYPE))
            {
                PopMessage.PopupMessage("打开批次工程失败，无法识别文件：" + filePath + "！");
                return;
            }

            // A missing file is also dropped from history, so it does not appear again in the
            // history page.
            if (!File.Exists(filePath))
            {
                PopMessage.PopupMessage("批次工程文件:" + filePath + "不存在！");
                HistoryProjectManager.RemoveHistoryProject(filePath);
                return; ;
            }

            // Refuses files written by a newer program version before anything is loaded.
            if (BatchProjectManager.CheckOpenProjectEnable(filePath) == false)
            {
                PopMessage.PopupMessage("软件版本低于批次工程版本，请升级软件后再打开批次文件！");
                return;
            }

            // Shows progress before the open. Failure paths hide it again.
            ProgressBarExtend.Show(true);
            ProgressBarExtend.UpdateStatus(100, 10, "初始化批次工程文件实体", true);
            try
            {
                BatchProject batchProject = BatchProjectManager.OpenBatchProject(filePath);

                // 打开其他类型工程的时候需要判断是否存在光监锁
                DefineEnum.DogType dogtype = Verify.getDogType();

                // EDE batch projects need the EDE lock flag. Without it, the loaded project is not
                // handed on.
                if (batchProject.CreateInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
                {
                    if ((dogtype & DefineEnum.DogType.EDE) !=
                        DefineEnum.DogType.EDE)
                    {
                        PopMessage.PopupMessage("请插入相应工程类型的软件锁！");
                        ProgressBarExtend.Hide();
                        return;
                    }
                }

                // 设置工程标识
                TransferEntity.PostEvent(this, batchProject, false);
                // Closing the host form ends the dialog once the project has been handed over with
                // flag false, which marks an opened rather than newly created project.
                this.ParentForm.Close();
            }
            catch (Exception error)
            {
                // Exceptions are only logged. Apart from hiding the progress bar, the user gets no
                // message on this path.
                ProgressBarExtend.Hide();
                PopMessage.WriteLog(error);
            }
        }

        /// <summary>
        /// 打开工程文件，获取工程实体
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private void OpenProjectFile(string filePath)
        {
            // Accepts the ration and bill extensions only, compared exactly including the dot.
            string strExtension = Path.GetExtension(filePath);
            if (!strExtension.Equals(SystemPath.DISTRIBUTION_RATION_FILE_TYPE) &&
                !strExtension.Equals(SystemPath.DISTRIBUTION_BILL_FILE_TYPE))
            {
                PopMessage.PopupMessage("打开工程失败，无法识别文件：" + filePath + "！");
                return;
            }

            // A missing file is reported and removed from history.
            if (!File.Exists(filePath))
            {
                PopMessage.PopupMessage("工程文件:" + filePath + "不存在！");
                HistoryProjectManager.RemoveHistoryProject(filePath);
                return; ;
            }

            // An empty string means the file may be opened. Any other text is the reason it may
            // not, and is shown as is.
            string strMsg =
                ProjectEntityManager.CheckOpenProjectEnable(filePath, true);
            if (strMsg != "")
            {
                PopMessage.PopupMessage(strMsg);
                return;
            }

            IReportHandle phrase = new ReportDataManager();

            // 打开工程文件
            ProgressBarExtend.Show(true);
            ProgressBarExtend.UpdateStatus(100, 10, "初始化工程实体", true);
            // A null entity means the open failed. The progress bar is hidden and no further
            // message is shown here.
            ProjectEntity entity =
                ProjectEntityManager.OpenProject(filePath, phrase, true, true, true);
            if (null == entity)
            {
                ProgressBarExtend.Hide();
                return;
            }
            // 打开其他类型工程的时候需要判断是否存在光监锁
            DefineEnum.DogType dogtype = Verify.getDogType();
            // The same EDE lock check as for batch projects, applied after loading.
            if (entity.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
            {
                if ((dogtype & DefineEnum.DogType.EDE) !=
                    DefineEnum.DogType.EDE)
                {
                    PopMessage.PopupMessage("请插入相应工程类型的软件锁！");
                    ProgressBarExtend.Hide();
                    return;
                }
            }
            // 设置工程标识
            TransferEntity.PostEvent(this, entity, false);
            this.ParentForm.Close();
        }

        // IListControl 控件使能变化
        private void c1FlexGridProjectList_Enter(object sender, EventArgs e)
        {
            // Runs when the grid gains focus, and ignores a cursor on the header or no row.
            if (this.c1FlexGridProjectList.Row <= 0)  return;

            if (this.m_bShowMenu)
            {
                // A blank display value in the column named "名称" disables Open and Delete. Any
                // text enables them.
                if (this.c1FlexGridProjectList.GetDataDisplay(this.c1FlexGridProjectList.Row,
                        "名称").ToString().Equals(string.Empty))
                {
                    this.buttonDelete.Enabled = false;
                    this.buttonOpen.Enabled = false;
                }
                else
                {
                    this.buttonDelete.Enabled = true;
                    this.buttonOpen.Enabled = true;
                }
            }
        }

        // 绘制背景
        private void FormProjectFileManager_Paint(object sender, PaintEventArgs e)
        {
            // Paints a vertical gradient over the whole client area on each repaint.
            ColorStyle.SetBackground(this.ClientRectangle,
                LinearGradientMode.Vertical, e);
        }
        #endregion

        #region *********************  获取数据  ***********************
        // 获取列表类型
        private string GetProjectFileTypeByFilter()
        {
            // Uses the current filter. The overload below is also called with each combo item when
            // probing other types.
            return this.GetProjectFileTypeByFilter(m_projectFilter);
        }
        /// <summary>
        /// Maps a combo text to a file extension. Unknown text and null both fall to the bill
        /// extension.
        /// </summary>
        private string GetProjectFileTypeByFilter(string projectFilter)
        {
            string strType = "";
            switch (projectFilter)
            {
                case "配网清单计价[概预算]":
                    strType = SystemPath.DISTRIBUTION_BILL_FILE_TYPE;
                    break;
                case "配网定额计价":
                    strType = SystemPath.DISTRIBUTION_RATION_FILE_TYPE;
                    break;
                case "批次工程[定额]":
                    strType = SystemPath.BATCH_PROJECT_FILE_TYPE;
                    break;
                default:
                    strType = SystemPath.DISTRIBUTION_BILL_FILE_TYPE;
                    break;
            }
            return strType;
        }

        // 获取软件类型
        private DefineEnum.SoftType GetSoftTypeByFilter()
        {
            // The batch type and any unlisted text give UNKNOW_TYPE. Only the two distribution
            // types map to PROJECT_EDE.
            DefineEnum.SoftType softType = DefineEnum.SoftType.UNKNOW_TYPE;
            switch (this.m_projectFilter)
            {
                case "配网清单计价[概预算]":
                case "配网定额计价":
                    {
                        softType = DefineEnum.SoftType.PROJECT_EDE;
                        break;
                    }
                case "检修变电站":
                case "检修通信工程":
                case "检修架空线路":
                case "检修电缆线路":
                case "技改变电站":
                case "技改通信工程":
                case "技改架空线路":
                case "技改电缆线路":
                    {
                        softType = DefineEnum.SoftType.PROJECT_IMPMAIN;
                        break;
                    }
                default:
                    {
                        softType = DefineEnum.SoftType.UNKNOW_TYPE;
                        break;
                    }
            }
            return softType;
        }

        /// <summary>
        /// Batch projects and unknown filters are left as ProjectMode.UNKNOW_TYPE.
        /// </summary>
        private DefineEnum.ProjectMode GetProjectModeByFilter()
        {
            // The initial value also covers null and any text not listed, since the switch has no
            // default.
            DefineEnum.ProjectMode projectMode = DefineEnum.ProjectMode.UNKNOW_TYPE;
            switch (this.m_projectFilter)
            {
                case "配网清单计价[概预算]":
                    projectMode = DefineEnum.ProjectMode.BILL;
                    break;
                case "配网定额计价":
                    projectMode = DefineEnum.ProjectMode.RATION;
                    break;
                case "检修变电站":
                case "检修通信工程":
                case "检修架空线路":
                case "检修电缆线路":
                case "技改变电站":
                case "技改通信工程":
                case "技改架空线路":
                case "技改电缆线路":
                    projectMode = DefineEnum.ProjectMode.UNKNOW_TYPE;
                    break;
            }
            return projectMode;
        }

        /// <summary>
        /// 遍历目录
        /// </summary>
        /// <param name="dirInfo"></param>
        /// <param name="isAutoSelect"></param>
        private void LoadProjectFiles(DirectoryInfo dirInfo, bool isAutoSelect = false)
        {
            // Appends rows after the current Rows.Count, so callers reset the grid to the header
            // row first.
            try
            {
                if (dirInfo == null)
                    return;

                FileInfo[] files = dirInfo.GetFiles("*" + this.GetProjectFileTypeByFilter());
                // When nothing matches and automatic switching is allowed, the other combo items
                // are tried in list order. The first type with files is selected, and the method
                // returns without adding rows. The combo's change event then does the listing.
                if (isAutoSelect && files.Length == 0)
                {
                    foreach (string projectType in comboBoxProjectType.Items)
                    {
                        if (projectType != comboBoxProjectType.Text)
                        {
                            FileInfo[] tempfiles = dirInfo.GetFiles("*" + this.GetProjectFileTypeByFilter(projectType));
                            if (tempfiles.Length > 0)
                            {
                                comboBoxProjectType.Text = projectType;
                                return;
                            }
                        }
                    }
                }

                int row = this.c1FlexGridProjectList.Rows.Count;
                string strFilePath = "";
                foreach (FileInfo item in files)
                {
                    strFilePath = item.FullName;

                    // The grid grows one row per file, and column 0 receives the row number.
                    this.c1FlexGridProjectList.Rows.Count = row + 1;

                    this.c1FlexGridProjectList.Rows[row][0] = row;
                    this.c1FlexGridProjectList.Rows[row][(int)COLUMNS.PROJECT_CHECKED] = false;
                    this.c1FlexGridProjectList.Rows[row][(int)COLUMNS.PROJECT_NAME_COLUMN] = item.Name;
                    this.c1FlexGridProjectList.Rows[row][(int)COLUMNS.WEAVE_MODE_COLUMN] = GetWeaveModeByFileSuffix(strFilePath);
                    this.c1FlexGridProjectList.Rows[row][(int)COLUMNS.CREATE_TIME_COLUMN] = item.CreationTime.ToString("yyyy-MM-dd HH:mm:sss");
                    this.c1FlexGridProjectList.Rows[row][(int)COLUMNS.MODIFY_TIME_COLUMN] = item.LastWriteTime.ToString("yyyy-MM-dd HH:mm:sss");
                    this.c1FlexGridProjectList.Rows[row][(int)COLUMNS.PROJECT_FILE_PATH] = strFilePath;
                    row++;
                }
            }
            catch (Exception error)
            {
                // Passes the failure up to folderBrowser_PathChanged, whose catch shows and logs
                // it.
                throw error;
            }
        }

        //获取编制模式，名称      
        private string GetWeaveModeByFilter()
        {
            // Gives the label used in the import dialog's filter text. Unknown or null filters
            // give the distribution bill label.
            string strText = "";
            switch (this.m_projectFilter)
            {
                case "配网清单计价[概预算]":
                    strText = "配网清单";
                    break;
                case "配网定额计价":
                    strText = "配网定额";
                    break;
                case "检修变电站":
                    strText = "检修变电";
                    break;
                case "检修通信工程":
                    strText = "检修通信";
                    break;
                case "检修架空线路":
                    strText = "检修架空";
                    break;
                case "检修电缆线路":
                    strText = "检修电缆";
                    break;
                case "技改变电站":
                    strText = "技改变电";
                    break;
                case "技改通信工程":
                    strText = "技改通信";
                    break;
                case "技改架空线路":
                    strText = "技改架空";
                    break;
                case "技改电缆线路":
                    strText = "技改电缆";
                    break;
                default:
                    strText = "配网清单";
                    break;
            }
            return strText;
        }

        private string GetWeaveModeByFileSuffix(string filePath)
        {
            string strWeaveMode = string.Empty;
            // Bill is checked with EndsWith. Ration is matched anywhere in the path, and only when
            // the bill check failed.
            if (filePath.EndsWith(SystemPath.DISTRIBUTION_BILL_FILE_TYPE))
            {
                strWeaveMode = "配网清单";
            }
            else if (filePath.Contains(SystemPath.DISTRIBUTION_RATION_FILE_TYPE))
            {
                strWeaveMode = "配网定额";
            }

            // Any other file, including a batch project, gets an empty string.
            return strWeaveMode;
        }

        // 文件类型变更
        private void comboBoxProjectType_SelectedValueChanged(object sender, EventArgs e)
        {
            // Every selection change updates the shared filter before anything else reads it.
            this.m_projectFilter = this.comboBoxProjectType.Text;
            // The choice is saved in section UserProject, key BrowsedProjectType. This happens
            // only if system.ini already exists, and its attributes are reset first so a read-only
            // file does not block the write.
            string appPath = SystemPath.ApplicationPath + "\\system.ini"; ;
            if (System.IO.File.Exists(appPath))
            {
                System.IO.File.SetAttributes(appPath, FileAttributes.Normal);
                IniClass.INIClass iniClass = new INIClass(SystemPath.ApplicationPath + "\\system.ini");
                iniClass.IniWriteValue("UserProject", "BrowsedProjectType", this.m_projectFilter);
            }

            // During Load the browser does not exist yet, so nothing is listed. Afterwards the
            // current folder is re-listed under the new type, without automatic type switching.
            if (this.m_folderBrowser == null) return;
            this.folderBrowser_PathChanged(null, null);
        }

        #endregion
    }
}
