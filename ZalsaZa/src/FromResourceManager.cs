/*
 * Resource library manager dialog. The left out-bar has five library pages, and a single
 * directory-tree grid is moved into whichever page is selected and rebuilt from that library's
 * root folder and a path filter. Clicking a folder row lists its resource files in the right-hand
 * grid and recomputes which toolbar buttons are enabled. Several handlers write the same button
 * states in turn, so the last one to run wins. Opening a file posts an editor form through
 * TransferForm and closes this dialog. Create, rename, delete, import and export change files on
 * disk and then replay the folder click to refresh the list.
 */
namespace ZalsaZa
{
    using Base.BaseInterface;
    using Base.BaseSetting;
    using Base.CustomControls;
    using C1.Win.C1Command;
    using C1.Win.C1FlexGrid;
    using C1.Win.C1Ribbon;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Windows.Forms;
    using Base.BaseData;

    /// <summary>
    /// Folder rows in the tree grid carry their DirectoryInfo in UserData, and file rows in the
    /// list grid carry the full path in the hidden FilePath column. Every toolbar action reads one
    /// of these two from the current selection instead of keeping its own state.
    /// </summary>
    public class FromResourceManager : BaseC1From
    {
        private C1OutBar c1OutBarResourceLib;
        private C1OutPage c1OutPageRation;
        private Splitter splitter1;
        private C1OutPage c1OutPageMaterialLib;
        private C1.Win.C1Command.C1OutPage c1OutPageCombinationLib;
        private C1CommandLink c1CommandLink1;
        private ToolStrip toolStripResourceMenu;
        private ToolStripButton toolStripButtonCreate;
        private ToolStripButton toolStripButtonOpen;
        private ToolStripButton toolStripButtonDelete;
        private ToolStripButton toolStripButtonRename;
        private C1.Win.C1Command.C1OutPage c1OutPageStandardDesignLib;
        /// <summary>
        /// The file list: column 0 is the serial number, hidden column 1 the full path, column 2
        /// the displayed name and hidden column 3 the creation time, as set up in InitFileGrid.
        /// </summary>
        private C0FlexGridExtend c1FlexGridLibList;
        /// <summary>
        /// The folder tree, shared by all five pages. Its parent changes on each page switch.
        /// </summary>
        private C0FlexGridExtend c1FlexGridExtendDir;
        /// <summary>
        /// Holds the leaf, fold and unfold images used for tree cells, loaded from the form's
        /// resources.
        /// </summary>
        private ImageList imageList;
        private C1OutPage c1OutPageSingleFeeLib;
        private ToolStripButton toolStripButtonImport;
        private ToolStripButton toolStripButtonExport;
        private IContainer components = null;

        public FromResourceManager()
        {
            // InitFileGrid runs after InitializeComponent, so its four named columns replace the
            // designer column layout of the file list.
            this.InitializeComponent();
            this.InitFileGrid();
            this.HideImportLibFunction();
        }

        /// <summary>
        /// Creates the controls and subscribes every event handler. OnHandleDestroyed unsubscribes
        /// the same set, so a handler added here needs a matching removal there.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FromResourceManager));
            this.c1OutBarResourceLib = new C1OutBar();
            this.c1OutPageRation = new C1OutPage();
            this.c1FlexGridExtendDir = new C0FlexGridExtend();
            this.c1OutPageMaterialLib = new C1OutPage();
            this.c1OutPageCombinationLib = new C1OutPage();
            this.c1OutPageSingleFeeLib = new C1OutPage();
            this.c1OutPageStandardDesignLib = new C1OutPage();
            this.splitter1 = new Splitter();
            this.c1CommandLink1 = new C1CommandLink();
            this.toolStripResourceMenu = new ToolStrip();
            this.toolStripButtonCreate = new ToolStripButton();
            this.toolStripButtonRename = new ToolStripButton();
            this.toolStripButtonOpen = new ToolStripButton();
            this.toolStripButtonDelete = new ToolStripButton();
            this.toolStripButtonImport = new ToolStripButton();
            this.toolStripButtonExport = new ToolStripButton();
            this.c1FlexGridLibList = new C0FlexGridExtend();
            this.imageList = new ImageList(this.components);
            ((ISupportInitialize)(this.c1OutBarResourceLib)).BeginInit();
            this.c1OutBarResourceLib.SuspendLayout();
            this.c1OutPageRation.SuspendLayout();
            ((ISupportInitialize)(this.c1FlexGridExtendDir)).BeginInit();
            this.toolStripResourceMenu.SuspendLayout();
            ((ISupportInitialize)(this.c1FlexGridLibList)).BeginInit();
            this.SuspendLayout();
            // 
            // c1OutBarResourceLib
            // 
            this.c1OutBarResourceLib.Align = HorizontalAlignment.Center;
            this.c1OutBarResourceLib.Controls.Add(this.c1OutPageRation);
            this.c1OutBarResourceLib.Controls.Add(this.c1OutPageMaterialLib);
            this.c1OutBarResourceLib.Controls.Add(this.c1OutPageCombinationLib);
            this.c1OutBarResourceLib.Controls.Add(this.c1OutPageSingleFeeLib);
            this.c1OutBarResourceLib.Controls.Add(this.c1OutPageStandardDesignLib);
            this.c1OutBarResourceLib.Dock = DockStyle.Left;
            this.c1OutBarResourceLib.Location = new Point(0, 25);
            this.c1OutBarResourceLib.Name = "c1OutBarResourceLib";
            this.c1OutBarResourceLib.PageTitleHeight = 22;
            this.c1OutBarResourceLib.ShowScrollButtons = false;
            this.c1OutBarResourceLib.Size = new Size(185, 487);
            this.c1OutBarResourceLib.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1OutBarResourceLib.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1OutBarResourceLib.SelectedIndexChanged += new EventHandler(this.c1obResourceLib_SelectedIndexChanged);
            // 
            // c1OutPageRation
            // 
            this.c1OutPageRation.Controls.Add(this.c1FlexGridExtendDir);
            this.c1OutPageRation.Name = "c1OutPageRation";
            this.c1OutPageRation.Size = new Size(185, 377);
            this.c1OutPageRation.Text = "定额库";
            // 
            // c1FlexGridExtendDir
            // 
            this.c1FlexGridExtendDir.AllowDragging = AllowDraggingEnum.None;
            this.c1FlexGridExtendDir.BackColor = Color.White;
            this.c1FlexGridExtendDir.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridExtendDir.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:28;Visible:False;}\t2{Visible:False;}\t3{Visible:False;}\t4{Visible:False;}\t5{Visible:False;}\t6{Visible:False;}\t7{Visible:False;}\t8{Visible:False;}\t9{Visible:False;}\t";
            this.c1FlexGridExtendDir.Dock = DockStyle.Fill;
            this.c1FlexGridExtendDir.ExtendLastCol = true;
            this.c1FlexGridExtendDir.Font = new Font("宋体", 9F);
            this.c1FlexGridExtendDir.Location = new Point(0, 0);
            this.c1FlexGridExtendDir.Name = "c1FlexGridExtendDir";
            this.c1FlexGridExtendDir.Rows.Count = 1;
            this.c1FlexGridExtendDir.Rows.DefaultSize = 20;
            this.c1FlexGridExtendDir.SelectionMode = SelectionModeEnum.ListBox;
            this.c1FlexGridExtendDir.ShowCellLabels = true;
            this.c1FlexGridExtendDir.Size = new Size(185, 377);
            this.c1FlexGridExtendDir.StyleInfo = resources.GetString("c1FlexGridExtendDir.StyleInfo");
            this.c1FlexGridExtendDir.TabIndex = 1;
            this.c1FlexGridExtendDir.AfterCollapse += new RowColEventHandler(this.c1FlexGridExtendDir_AfterCollapse);
            this.c1FlexGridExtendDir.Click += new EventHandler(this.C1FlexGridExtendDir_Click);
            this.c1FlexGridExtendDir.DoubleClick += new EventHandler(this.C1FlexGridExtendDir_DoubleClick);
            // 
            // c1OutPageMaterialLib
            // 
            this.c1OutPageMaterialLib.Name = "c1OutPageMaterialLib";
            this.c1OutPageMaterialLib.Size = new Size(185, 377);
            this.c1OutPageMaterialLib.Text = "设备材料库";
            // 
            // c1OutPageCombinationLib
            // 
            this.c1OutPageCombinationLib.Name = "c1OutPageCombinationLib";
            this.c1OutPageCombinationLib.Size = new Size(185, 377);
            this.c1OutPageCombinationLib.Text = "组合件库";
            // 
            // c1OutPageSingleFeeLib
            // 
            this.c1OutPageSingleFeeLib.Name = "c1OutPageSingleFeeLib";
            this.c1OutPageSingleFeeLib.Size = new Size(185, 377);
            this.c1OutPageSingleFeeLib.Text = "独立费库";
            // 
            // c1OutPageStandardDesignLib
            // 
            this.c1OutPageStandardDesignLib.Name = "c1OutPageStandardDesignLib";
            this.c1OutPageStandardDesignLib.Size = new Size(185, 355);
            this.c1OutPageStandardDesignLib.Text = "标准设计库";
            // 
            // splitter1
            // 
            this.splitter1.Location = new Point(185, 25);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new Size(5, 487);
            this.splitter1.TabIndex = 11;
            this.splitter1.TabStop = false;
            // 
            // toolStripResourceMenu
            // 
            this.toolStripResourceMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStripResourceMenu.Items.AddRange(new ToolStripItem[] {
                this.toolStripButtonCreate,
                this.toolStripButtonRename,
                this.toolStripButtonOpen,
                this.toolStripButtonDelete,
                this.toolStripButtonImport,
                this.toolStripButtonExport});
            this.toolStripResourceMenu.Location = new Point(0, 0);
            this.toolStripResourceMenu.Name = "toolStripResourceMenu";
            this.toolStripResourceMenu.Size = new Size(722, 25);
            this.toolStripResourceMenu.TabIndex = 19;
            // 
            // toolStripButtonCreate
            // 
            this.toolStripButtonCreate.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonCreate.Name = "toolStripButtonCreate";
            this.toolStripButtonCreate.Size = new Size(69, 22);
            this.toolStripButtonCreate.Text = "创建资源库";
            this.toolStripButtonCreate.Click += new EventHandler(this.toolStripButtonCreate_Click);
            // 
            // toolStripButtonRename
            // 
            this.toolStripButtonRename.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonRename.Name = "toolStripButtonRename";
            this.toolStripButtonRename.Size = new Size(81, 22);
            this.toolStripButtonRename.Text = "重命名资源库";
            this.toolStripButtonRename.Click += new EventHandler(this.toolStripButtonRename_Click);
            // 
            // toolStripButtonOpen
            // 
            this.toolStripButtonOpen.Enabled = false;
            this.toolStripButtonOpen.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonOpen.Name = "toolStripButtonOpen";
            this.toolStripButtonOpen.Size = new Size(69, 22);
            this.toolStripButtonOpen.Text = "打开资源库";
            this.toolStripButtonOpen.Click += new EventHandler(this.toolStripButtonOpen_Click);
            // 
            // toolStripButtonDelete
            // 
            this.toolStripButtonDelete.Enabled = false;
            this.toolStripButtonDelete.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
            this.toolStripButtonDelete.Size = new Size(69, 22);
            this.toolStripButtonDelete.Text = "删除资源库";
            this.toolStripButtonDelete.Click += new EventHandler(this.toolStripButtonDelete_Click);
            // 
            // toolStripButtonImport
            // 
            this.toolStripButtonImport.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonImport.Name = "toolStripButtonImport";
            this.toolStripButtonImport.Size = new Size(69, 22);
            this.toolStripButtonImport.Text = "导入资源库";
            this.toolStripButtonImport.Click += new EventHandler(this.toolStripButtonImport_Click);
            // 
            // toolStripButtonExport
            // 
            this.toolStripButtonExport.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Size = new Size(69, 22);
            this.toolStripButtonExport.Text = "导出资源库";
            this.toolStripButtonExport.Click += new EventHandler(this.toolStripButtonExport_Click);
            // 
            // c1FlexGridLibList
            // 
            this.c1FlexGridLibList.AllowDragging = AllowDraggingEnum.None;
            this.c1FlexGridLibList.BackColor = Color.White;
            this.c1FlexGridLibList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridLibList.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:28;}\t";
            this.c1FlexGridLibList.Dock = DockStyle.Fill;
            this.c1FlexGridLibList.ExtendLastCol = true;
            this.c1FlexGridLibList.Font = new Font("宋体", 9F);
            this.c1FlexGridLibList.Location = new Point(190, 25);
            this.c1FlexGridLibList.Name = "c1FlexGridLibList";
            this.c1FlexGridLibList.Rows.Count = 1;
            this.c1FlexGridLibList.Rows.DefaultSize = 20;
            this.c1FlexGridLibList.SelectionMode = SelectionModeEnum.ListBox;
            this.c1FlexGridLibList.ShowCellLabels = true;
            this.c1FlexGridLibList.Size = new Size(532, 487);
            this.c1FlexGridLibList.StyleInfo = resources.GetString("c1FlexGridLibList.StyleInfo");
            this.c1FlexGridLibList.TabIndex = 1;
            this.c1FlexGridLibList.Click += new EventHandler(this.c1FlexGridLibList_Click);
            this.c1FlexGridLibList.DoubleClick += new EventHandler(this.c1FlexGridLibList_DoubleClick);
            this.c1FlexGridLibList.Enter += new EventHandler(this.c1FlexGridLibList_Enter);
            this.c1FlexGridLibList.Leave += new EventHandler(this.c1FlexGridLibList_Leave);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = Color.Transparent;
            this.imageList.Images.SetKeyName(0, "leaf.gif");
            this.imageList.Images.SetKeyName(1, "fold.gif");
            this.imageList.Images.SetKeyName(2, "unfold.gif");
            // 
            // FromResourceManager
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(722, 512);
            this.Controls.Add(this.c1FlexGridLibList);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.c1OutBarResourceLib);
            this.Controls.Add(this.toolStripResourceMenu);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FromResourceManager";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "资源库管理";
            this.Load += new EventHandler(this.FormResourceManager_Load);
            ((ISupportInitialize)(this.c1OutBarResourceLib)).EndInit();
            this.c1OutBarResourceLib.ResumeLayout(false);
            this.c1OutPageRation.ResumeLayout(false);
            ((ISupportInitialize)(this.c1FlexGridExtendDir)).EndInit();
            this.toolStripResourceMenu.ResumeLayout(false);
            this.toolStripResourceMenu.PerformLayout();
            ((ISupportInitialize)(this.c1FlexGridLibList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            // Adds nothing beyond the base handling.
            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Handlers are removed after the handle is gone. Any exception from removal is ignored
            // so teardown always finishes.
            base.OnHandleDestroyed(e);
            try
            {
                this.c1OutBarResourceLib.SelectedIndexChanged -= new EventHandler(this.c1obResourceLib_SelectedIndexChanged);
                this.c1FlexGridExtendDir.AfterCollapse -= new RowColEventHandler(this.c1FlexGridExtendDir_AfterCollapse);
                this.c1FlexGridExtendDir.Click -= new EventHandler(this.C1FlexGridExtendDir_Click);
                this.c1FlexGridExtendDir.DoubleClick -= new EventHandler(this.C1FlexGridExtendDir_DoubleClick);
                this.toolStripButtonCreate.Click -= new EventHandler(this.toolStripButtonCreate_Click);
                this.toolStripButtonRename.Click -= new EventHandler(this.toolStripButtonRename_Click);
                this.toolStripButtonOpen.Click -= new EventHandler(this.toolStripButtonOpen_Click);
                this.toolStripButtonDelete.Click -= new EventHandler(this.toolStripButtonDelete_Click);
                this.toolStripButtonImport.Click -= new EventHandler(this.toolStripButtonImport_Click);
                this.toolStripButtonExport.Click -= new EventHandler(this.toolStripButtonExport_Click);
                this.c1FlexGridLibList.Click -= new EventHandler(this.c1FlexGridLibList_Click);
                this.c1FlexGridLibList.DoubleClick -= new EventHandler(this.c1FlexGridLibList_DoubleClick);
                this.c1FlexGridLibList.Enter -= new EventHandler(this.c1FlexGridLibList_Enter);
                this.c1FlexGridLibList.Leave -= new EventHandler(this.c1FlexGridLibList_Leave);
                this.Load -= new EventHandler(this.FormResourceManager_Load);
            }
            catch (Exception)
            {
            }
        }

        private void HideImportLibFunction()
        {
            // The import button is kept visible. The folder click and list focus handlers decide
            // whether it is enabled.
            this.toolStripButtonImport.Visible = true;
        }

        /// <summary>
        /// Reads the current tree row rather than the mouse position. That is why other handlers
        /// call it with null arguments after they change the selection or the files on disk.
        /// </summary>
        private void C1FlexGridExtendDir_Click(object sender, EventArgs e)
        {
            try
            {
                // Unlike the double-click handler, row 0 counts here, so clicking the root also
                // lists its files.
                if (c1FlexGridExtendDir.Row >= 0 && c1FlexGridExtendDir.Rows[c1FlexGridExtendDir.Row] != null && c1FlexGridExtendDir.Rows[c1FlexGridExtendDir.Row].IsNode)
                {
                    // Only the create button is decided here. Rename and delete are left to the
                    // page switch and the file list handlers.
                    if (c1OutBarResourceLib.SelectedPage.Text == "定额库")
                    {
                        this.toolStripButtonCreate.Enabled = false;
                    }
                    else
                    {
                        // A level-0 row is the library root. Creating a file there is blocked once
                        // the tree has any child rows, so new files go into a listed subfolder. If
                        // the root is the only row, creation at the root is allowed.
                        if (c1FlexGridExtendDir.Rows[c1FlexGridExtendDir.Row].Node.Level == 0 && this.c1FlexGridExtendDir.Rows.Count > 1)
                        {
                            this.toolStripButtonCreate.Enabled = false;
                        }
                        else
                        {
                            this.toolStripButtonCreate.Enabled = true;
                        }
                    }
                    
                    // LoadTreeNode stored the folder's DirectoryInfo in UserData. A row without it
                    // changes nothing further.
                    DirectoryInfo dirInfo = this.c1FlexGridExtendDir.Rows[this.c1FlexGridExtendDir.Row].UserData as DirectoryInfo;

                    if (dirInfo != null && dirInfo.FullName != null)
                    {
                        // Import and export start enabled and are then narrowed by the checks
                        // below, each of which can only switch them off.
                        this.toolStripButtonImport.Enabled = true;
                        this.toolStripButtonExport.Enabled = true;

                        // Row was already checked as non-negative above, so this branch does not
                        // run from here. Import and export stay enabled for a leaf folder.
                        if (this.c1FlexGridExtendDir.Row < 0)
                        {
                            this.toolStripButtonImport.Enabled = false;
                            this.toolStripButtonExport.Enabled = false;
                        }
                        //选择父节点时,不能 导入 导出
                        if (this.c1FlexGridExtendDir.Row >= 0  && this.c1FlexGridExtendDir.Rows[this.c1FlexGridExtendDir.Row].IsNode
                            && this.c1FlexGridExtendDir.Rows[this.c1FlexGridExtendDir.Row].Node.Children > 0
                            )
                        {
                            this.toolStripButtonImport.Enabled = false;
                            this.toolStripButtonExport.Enabled = false;
                        }
                        //禁止往配网,技改检修文件夹下导入
                        if (dirInfo.FullName.Contains("定额库") &&
                            (dirInfo.FullName.EndsWith("配网") || dirInfo.FullName.EndsWith("技改检修")))
                        {
                            // For example, a folder ending in …\定额库\配网 turns both buttons off,
                            // while a folder below it such as …\定额库\配网\子目录 keeps them.
                            this.toolStripButtonImport.Enabled = false;
                            this.toolStripButtonExport.Enabled = false;
                        }
                        this.c1FlexGridLibList.BeginUpdate();
                        // Keeps only the header row before appending. LoadProjectFiles numbers its
                        // rows from the current count, so the first file gets row and serial
                        // number 1.
                        this.c1FlexGridLibList.Rows.Count = 1;
                        this.LoadProjectFiles(dirInfo);
                        // Columns are sized after the rows are loaded, inside BeginUpdate, so the
                        // grid redraws once.
                        this.c1FlexGridLibList.AutoSizeCols();
                        this.c1FlexGridLibList.EndUpdate();
                        if (this.c1FlexGridLibList.Rows.Count > 1)
                        {
                            // When the folder has files, the first file row is selected. With
                            // none, only the header row remains and nothing is selected here.
                            this.c1FlexGridLibList.Select(1, 0);
                        }
                        // Called with null arguments only to apply the delete and rename rules to
                        // the row just selected.
                        this.c1FlexGridLibList_Click(null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown and ends the handler, and button states already set stay
                // as they are.
                PopMessage.PopupMessage(ex.Message, true);
            }
        }

        private void c1FlexGridExtendDir_AfterCollapse(object sender, RowColEventArgs e)
        {
            // Negative rows are ignored, so only real node rows get their image toggled.
            if (e.Row < 0) return;
            C1FlexGridHelper.ChangeImage(this.c1FlexGridExtendDir, e.Row, e.Col, this.imageList);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // components owns the image list, so disposing it frees the tree images.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void FormResourceManager_Load(object sender, EventArgs e)
        {
            // Images come from the shared 16×16 list by key. A key that is not in the list leaves
            // the button without an image.
            this.toolStripButtonCreate.Image = SystemPath.ImageList1616.Images["16-16-新建.png"];
            this.toolStripButtonImport.Image = SystemPath.ImageList1616.Images["16-16-导入.png"];
            this.toolStripButtonDelete.Image = SystemPath.ImageList1616.Images["16-16-删除.png"];
            this.toolStripButtonRename.Image = SystemPath.ImageList1616.Images["16-16-重命名.png"];
            this.toolStripButtonOpen.Image = SystemPath.ImageList1616.Images["16-16-打开.png"];
            // Page index 4 is the fifth page added to the out-bar, 标准设计库. Setting it raises
            // SelectedIndexChanged, which builds the directory tree and file list for the first
            // time; the form shows empty grids until this runs.
            this.toolStripButtonExport.Image = SystemPath.ImageList1616.Images["16-16-导出.png"];
            this.c1OutBarResourceLib.SelectedIndex = 4;
        }

        /// <summary>
        /// Rebuilds the tree from nothing. It styles and clears the grid, adds the root at level 0,
        /// adds the matching folders below it, selects the first one and replays the folder click.
        /// </summary>
        private void LoadUserProjectTree(string path, List<string> filter)
        {
            try
            {
                // The shared grid style is reapplied on every rebuild.
                C0FlexGridExtend.SetStyle(this.c1FlexGridExtendDir);
                this.c1FlexGridExtendDir.SelectionMode = SelectionModeEnum.ListBox;
                // Editing is off, so clicking a folder name never opens an editor on it.
                this.c1FlexGridExtendDir.AllowEditing = false;

                // Clearing all rows, including fixed ones, lets row 0 become the root node. Row
                // indexes in this grid are therefore tree rows, not data rows below a header.
                this.c1FlexGridExtendDir.Rows.Count = 0;
                this.c1FlexGridExtendDir.Rows.Fixed = 0;
                this.c1FlexGridExtendDir.Tree.Style = TreeStyleFlags.Symbols | TreeStyleFlags.Lines;
                // The tree is drawn in column 1, because the designer layout hides column 0.
                this.c1FlexGridExtendDir.Tree.Column = 1;

                this.c1FlexGridExtendDir.BeginUpdate();

                // If the path does not exist, GetDirectories inside LoadTreeNode throws, and the
                // catch below shows and logs the error instead of building the tree.
                DirectoryInfo info = new DirectoryInfo(path);
                // Adds the root row that LoadTreeNode fills at level 0. LoadDirectoryInfo then
                // appends child rows at level 1.
                this.c1FlexGridExtendDir.Rows.Count++;

                LoadTreeNode(info, 0);
                LoadDirectoryInfo(info, 1, filter);
                this.c1FlexGridExtendDir.EndUpdate();
                if (this.c1FlexGridExtendDir.Rows.Count > 0)
                {
                    // Only the root row is aligned explicitly. The two columns are aligned next.
                    this.c1FlexGridExtendDir.Rows[0].TextAlign = TextAlignEnum.LeftCenter;
                }
                this.c1FlexGridExtendDir.Cols[0].TextAlign = TextAlignEnum.LeftCenter;
                this.c1FlexGridExtendDir.Cols[1].TextAlign = TextAlignEnum.LeftCenter;
                if (this.c1FlexGridExtendDir.Rows.Count > 1)
                {
                    // Row 1 is the first folder under the root, so the list opens on that folder
                    // when one exists.
                    this.c1FlexGridExtendDir.Select(1, 0);
                }
                // Runs the folder-click logic even when no row was selected, so the file list and
                // button states always match the freshly built tree.
                C1FlexGridExtendDir_Click(null, null);
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
        }

        //递归遍历
        public void LoadDirectoryInfo(FileSystemInfo info, int iNodeLevel, List<string> filter)
        {
            // Rows are appended depth first, in the order GetDirectories returns. Each row's level
            // is its depth below the root, so a match two folders deep sits at level 2 even though
            // its parent has no row.
            if (!info.Exists) return; //判断文件或文件夹是否存在
            DirectoryInfo dir = info as DirectoryInfo; //声明目录类

            if (dir == null) return; //不是目录

            foreach (DirectoryInfo item in dir.GetDirectories()) //获取目录下(不包含子目录)的子目录
            {
                if (item != null)
                {
                    //定额库文件夹配网下安全加密狗控制
                    if (iNodeLevel == 1)
                    {
                        // Only first-level folders are screened, and only on the quota, assembly
                        // and standard-design pages. There only 技改检修 and 配网 may pass, and 配网 also
                        // needs the lowest bit of the software lock type. With a lock type of 3 it
                        // is kept, and with 2 it is skipped.
                        string libType = c1OutBarResourceLib.SelectedPage.Text;
                        if (libType == "定额库" || libType == "组合件库" || libType == "标准设计库")
                        {
                            // The lock type is read again for each first-level folder on those
                            // pages.
                            DefineEnum.DogType dogType = Verify.getDogType();
                            if (item.Name != "技改检修" && item.Name != "配网")
                            {
                                continue;
                            }
                            if (item.Name == "配网" && ((int)dogType & 1) != 1)
                            {
                                continue;
                            }
                        }
                    }
                    bool IsDisable = false;
                    // Rows are only ever added on a filter match, so a null or empty filter leaves
                    // the tree holding the root alone.
                    if (filter != null && filter.Count > 0)
                    {
                        // A folder whose full path ends with a filter entry gets a tree row but is
                        // not descended into, so it appears as a leaf. Every other folder gets no
                        // row of its own, and only its subfolders are searched. As a result, only
                        // folders that match a filter are ever listed below the root.
                        foreach (string f in filter)
                        {
                            if (item.FullName.EndsWith(f))
                            {
                                IsDisable = true;
                                // The row count grows before LoadTreeNode writes into the last
                                // row.
                                this.c1FlexGridExtendDir.Rows.Count++;
                                LoadTreeNode(item, iNodeLevel);
                                break;
                            }
                        }
                    }
                    if (IsDisable)
                    {
                        continue;
                    }

                    // A folder that does not match is searched one level deeper, with the level
                    // raised so any match found there is indented by its real depth.
                    LoadDirectoryInfo(item, iNodeLevel + 1, filter);
                }
            }
        }

        //生成一个树型节点
        private void LoadTreeNode(DirectoryInfo info, int iNodeLevel)
        {
            // This writes into the last row, so the caller must grow Rows.Count by one before each
            // call. Otherwise the previous node is overwritten.
            int Row = this.c1FlexGridExtendDir.Rows.Count - 1;

            this.c1FlexGridExtendDir.Rows[Row].IsNode = true;
            // The click, create, rename and import handlers read back the DirectoryInfo stored
            // here.
            this.c1FlexGridExtendDir.Rows[Row].UserData = info;
            this.c1FlexGridExtendDir.Rows[Row].Node.Level = iNodeLevel;
            // The folder name goes into column 1, the tree column.
            this.c1FlexGridExtendDir.Rows[Row][1] = info.Name.ToString();
            // A folder with subfolders gets the unfold image and one without gets the fold image.
            // GetDirectories runs twice here and lists the disk each time.
            if (info.GetDirectories() != null && info.GetDirectories().Length > 0)
            {
                // The image keys are the names given in InitializeComponent.
                this.c1FlexGridExtendDir.SetCellImage(Row, 1, this.imageList.Images["unfold.gif"]);
            }
            else
            {
                this.c1FlexGridExtendDir.SetCellImage(Row, 1, this.imageList.Images["fold.gif"]);
            }
        }

        /// <summary>
        /// Reparents the one shared directory grid into the selected page and rebuilds it. Each
        /// page's filter decides which folders appear as selectable nodes.
        /// </summary>
        private void c1obResourceLib_SelectedIndexChanged(object sender, EventArgs e)
        {
            string filePath = "";
            // The quota page disables create, rename and delete outright. On other pages all three
            // start enabled, and the folder and file clicks narrow them later.
            if (c1OutBarResourceLib.SelectedPage.Text == "定额库")
            {
                toolStripButtonCreate.Enabled = false;
                toolStripButtonRename.Enabled = false;
                toolStripButtonDelete.Enabled = false;
            }
            else
            {
                toolStripButtonCreate.Enabled = true;
                toolStripButtonRename.Enabled = true;
                toolStripButtonDelete.Enabled = true;
            }
            List<string> filter = new List<string>();
            switch (this.c1OutBarResourceLib.SelectedPage.Text)
            {
                case "定额库":
                    // Setting Parent moves the one grid control into the chosen page, which leaves
                    // the previous page empty.
                    this.c1FlexGridExtendDir.Parent = this.c1OutPageRation;
                    filePath = SystemPath.RationLib;
                    // The quota library shows only folders ending in \定额库\配网, which stop descent.
                    // 技改检修 is not in this filter, so under it only deeper matching folders would
                    // be listed.
                    filter.Add(@"\定额库\配网");
                    break;
                case "设备材料库":
                    this.c1FlexGridExtendDir.Parent = this.c1OutPageMaterialLib;
                    filePath = SystemPath.MeterialLib;
                    filter.Add(@"\设备材料库");
                    break;
                case "组合件库":
                    this.c1FlexGridExtendDir.Parent = this.c1OutPageCombinationLib;
                    filePath = SystemPath.CombinationLib;
                    filter.Add(@"\组合件库\配网");
                    break;
                case "标准设计库":
                    this.c1FlexGridExtendDir.Parent = this.c1OutPageStandardDesignLib;
                    filePath = SystemPath.StandardDesignLib;
                    filter.Add(@"\标准设计库\配网");
                    break;
                case "独立费库":
                    this.c1FlexGridExtendDir.Parent = this.c1OutPageSingleFeeLib;
                    filePath = SystemPath.SingleFeeLib;
                    filter.Add(@"\独立费库");
                    break;
                default:
                    break;
            }
            // The rebuild also replays the folder click, which reloads the file list for the new
            // page.
            LoadUserProjectTree(filePath, filter);
        }

        private void FormResourceManager_Paint(object sender, PaintEventArgs e)
        {
            // Used only as the Paint handler of the editor host forms created in
            // LoadLibManageForm, which fill their client area with a vertical gradient.
            Form f = sender as Form;
            ColorStyle.SetBackground(f.ClientRectangle, LinearGradientMode.Vertical, e);
        }

        private void InitFileGrid()
        {
            C0FlexGridExtend.SetStyle(this.c1FlexGridLibList);
            c1FlexGridLibList.ShowCellLabels = false;
            // Two rows means the header plus one empty data row, which stays until the first
            // folder click cuts the list back to the header.
            this.c1FlexGridLibList.Rows.Count = 2;
            this.c1FlexGridLibList.Cols.Count = 4;
            this.c1FlexGridLibList.Cols[0].Name = "ColID";
            this.c1FlexGridLibList.Cols[1].Name = "FilePath";
            this.c1FlexGridLibList.Cols[2].Name = "FileName";
            this.c1FlexGridLibList.Cols[3].Name = "CreatTime";

            this.c1FlexGridLibList.Cols[0].TextAlign = TextAlignEnum.CenterCenter;
            this.c1FlexGridLibList.Cols[2].TextAlign = TextAlignEnum.LeftCenter;
            // Path and creation time stay hidden, but the column names let handlers read them as
            // Rows[r]["FilePath"].
            this.c1FlexGridLibList.Cols[1].Visible = false;
            this.c1FlexGridLibList.Cols[3].Visible = false;

            this.c1FlexGridLibList.Cols[0].Caption = "序号";
            this.c1FlexGridLibList.Cols[2].Caption = "资源库名称";
            this.c1FlexGridLibList.ExtendLastCol = true;
            this.c1FlexGridLibList.Cols[0].Width = 50;

            this.c1FlexGridLibList.AllowEditing = false;
            // Sorting is off, so the serial numbers in column 0 keep matching the row order.
            this.c1FlexGridLibList.AllowSorting = AllowSortingEnum.None;
        }

        private void C1FlexGridExtendDir_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                Node node = null;
                // Only node rows below the root react, and other rows are ignored.
                if (this.c1FlexGridExtendDir.Row > 0 &&
                    this.c1FlexGridExtendDir.Rows[this.c1FlexGridExtendDir.Row] != null &&
                    this.c1FlexGridExtendDir.Rows[this.c1FlexGridExtendDir.Row].IsNode)
                {
                    node = this.c1FlexGridExtendDir.Rows[this.c1FlexGridExtendDir.Row].Node;
                    // Row 0, the root, is excluded, so the root never collapses on double-click.
                    node.Collapsed = !node.Collapsed;
                }
            }
            catch (Exception ex)
            {
                // Only the message text is logged, and the user sees nothing.
                PopMessage.WriteLog(ex.Message);
            }
        }

        private void LoadProjectFiles(DirectoryInfo dirInfo)
        {
            if (dirInfo == null) return;
            // Only files directly in this folder are listed. Subfolders are not searched.
            FileInfo[] fileInfo = dirInfo.GetFiles("*.*");
            // Numbering continues from the current row count. After a reset to one row, three
            // matching files land in rows 1 to 3 with serial numbers 1, 2 and 3.
            int index = this.c1FlexGridLibList.Rows.Count;
            string FilePath = "";
            foreach (FileInfo fiTemp in fileInfo)
            {
                FilePath = fiTemp.FullName;
                // Only files with the resource extension are listed. Renamed backups ending in
                // ".bak" therefore drop out of the list after a delete.
                if (!FilePath.EndsWith(SystemPath.RESOURCE_FILE_TYPE))
                {
                    continue;
                }
                // The list grows by one row per matching file, so non-matching files leave no
                // gaps.
                this.c1FlexGridLibList.Rows.Count = index + 1;
                // Column 0 holds the row index as the serial number. This only matches 1, 2, 3…
                // because the caller resets the list to one row first.
                this.c1FlexGridLibList.Rows[index][0] = index;
                this.c1FlexGridLibList.Rows[index][1] = FilePath;
                this.c1FlexGridLibList.Rows[index][2] = System.IO.Path.GetFileNameWithoutExtension(FilePath);
                this.c1FlexGridLibList.Rows[index][3] = fiTemp.CreationTime;
                index++;
            }
        }

        private void c1FlexGridLibList_Click(object sender, EventArgs e)
        {
            // A negative row means nothing is selected, and the button states are left as they
            // are.
            if (this.c1FlexGridLibList.Row < 0) return;
            //如果为默认资源库，屏蔽删除和重命名按钮
            string FileName = this.c1FlexGridLibList.GetDataDisplay(this.c1FlexGridLibList.Row, 2);
            
            // These built-in library names, and every file on the quota page, cannot be deleted or
            // renamed. The match is on the displayed name in column 2 only, regardless of folder.
            if ("2009广东标准设计组件库".Equals(FileName)
                || "2011年南网标准设计".Equals(FileName)
                || "康拓普常用设备材料库".Equals(FileName)
                || "设备材料".Equals(FileName)
                || c1OutBarResourceLib.SelectedPage.Text == "定额库")
            {
                //默认资源库不能删除与重命名
                toolStripButtonDelete.Enabled = false;
                toolStripButtonRename.Enabled = false;
            }
            else
            {
                toolStripButtonDelete.Enabled = true;
                toolStripButtonRename.Enabled = true;
            }
        }

        private void c1FlexGridLibList_Enter(object sender, EventArgs e)
        {
            // Entering the list enables open, delete and rename before any row is clicked. The
            // click handler then narrows delete and rename for built-in names.
            toolStripButtonOpen.Enabled = true;
            if (c1OutBarResourceLib.SelectedPage.Text == "定额库")
            {
                toolStripButtonDelete.Enabled = false;
                toolStripButtonRename.Enabled = false;
            }
            else
            {
                toolStripButtonDelete.Enabled = true;
                toolStripButtonRename.Enabled = true;
            }
        }

        private void c1FlexGridLibList_Leave(object sender, EventArgs e)
        {
            // Leaving the list disables every file action, including import and export. They come
            // back only after another folder click.
            toolStripButtonOpen.Enabled = false;
            toolStripButtonDelete.Enabled = false;
            toolStripButtonRename.Enabled = false;
            toolStripButtonDelete.Enabled = false;
            toolStripButtonImport.Enabled = false;
            toolStripButtonExport.Enabled = false;
        }

        private void c1FlexGridLibList_DoubleClick(object sender, EventArgs e)
        {
            // MouseRow below 1 means the header or empty space was double-clicked, so no file
            // opens.
            if (this.c1FlexGridLibList.MouseRow < 1) return;
            // The editor is chosen from the text of the out-page that currently hosts the
            // directory grid. SelectedIndexChanged reparents the grid, so this text equals the
            // selected library type.
            this.LoadLibManageForm(this.c1FlexGridExtendDir.Parent.Text);
        }

        private void LoadLibManageForm(string tabPageName)
        {
            // Row 0 is the header, so only data rows open anything.
            if (this.c1FlexGridLibList.Row < 1) return;
            String sFileName = this.c1FlexGridLibList.GetDataDisplay(this.c1FlexGridLibList.Row, 2).ToString();
            // A blank name means the row holds no file.
            if (sFileName == "") return;

            Row row = this.c1FlexGridLibList.Rows[this.c1FlexGridLibList.Row];
            if (row == null) return;
         
            // The full path comes from the hidden FilePath column, not the displayed name, so
            // files with the same name in different folders stay distinct.
            string FilePath = this.c1FlexGridLibList.Rows[this.c1FlexGridLibList.Row]["FilePath"].ToString();
            // The file can vanish after the list was loaded, so its existence is checked again
            // before an editor is built.
            if (!File.Exists(FilePath))
            {
                PopMessage.PopupMessage(FilePath + "资源库文件不存在，\r\n请检查文件路径！");
            }
            else
                this.LoadLibManageForm(tabPageName, FilePath);
        }

        public void LoadLibManageForm(string tabPageName, string filePath)
        {
            // The progress bar is hidden on both the success and failure paths. The form closes
            // only after the editor has been posted without an exception.
            ProgressBarExtend.Show(true);
            try
            {
                switch (tabPageName)
                {
                    case "定额库":
                        // Each page reports a progress step, builds its editor around filePath and
                        // hands it to TransferForm.PostEvent. This dialog never shows the editor
                        // itself.
                        ProgressBarExtend.UpdateStatus(100, 10, "加载定额库", true);
                        UI.Resource.RationLib.FormRationMain frmration = new UI.Resource.RationLib.FormRationMain(filePath);
                        frmration.Icon = SystemPath.FormIcon;
                        // The editor window title is the full library path.
                        frmration.Text = filePath;
                        TransferForm.PostEvent(this, frmration);
                        ProgressBarExtend.UpdateStatus(100, 100, "完成定额库加载", true);
                        break;
                    case "设备材料库":
                        ProgressBarExtend.UpdateStatus(100, 10, "加载设备材料库", true);
                        UI.Resource.MaterialLib.UserControlMaterialLib userControlMaterialLibrary = 
                            new UI.Resource.MaterialLib.UserControlMaterialLib(filePath,true);
                        userControlMaterialLibrary.Dock = DockStyle.Fill;
                        // The material and single-fee editors are user controls, so each is
                        // wrapped in a new BaseC1From that the control fills and the gradient
                        // handler paints.
                        BaseC1From formMaterialMain = new BaseC1From();
                        formMaterialMain.Icon = SystemPath.FormIcon;
                        formMaterialMain.Dock = DockStyle.Fill;
                        formMaterialMain.Text = filePath;
                        formMaterialMain.Name = "FormMaterialMain";
                        formMaterialMain.Paint += new PaintEventHandler(this.FormResourceManager_Paint);
                        // ShowMaterialList is called with false before the control is added to its
                        // host form.
                        userControlMaterialLibrary.ShowMaterialList(false);
                        formMaterialMain.Controls.Add(userControlMaterialLibrary);
                        TransferForm.PostEvent(this, formMaterialMain);
                        ProgressBarExtend.UpdateStatus(100, 100, "完成设备材料库加载", true);
                        break;
                    case "组合件库":
                    case "标准设计库":
                        // The inner catch reports the typical-cost editor failure itself and then
                        // breaks. The outer code then still hides progress and closes this form.
                        try
                        {
                            ProgressBarExtend.UpdateStatus(100, 20, "加载资源管理界面", true);
                            // Both the assembly and standard-design libraries open in the same
                            // typical-cost editor, built with fixed soft-type and project-mode
                            // values.
                            UI.ResourceManager.UserControlResourceManager userControlResourceManager =
                                new UI.ResourceManager.UserControlResourceManager(DefineEnum.SoftType.PROJECT_EDE, DefineEnum.ProjectMode.BILL);
                            ProgressBarExtend.UpdateStatus(100, 50, "加载典型造价界面", true);
                            UI.Resource.TypicalCostLib.UserControlTypicalStandardDesignLib usercontrolTypicalStandardDesignMain = new UI.Resource.TypicalCostLib.UserControlTypicalStandardDesignLib(userControlResourceManager);
                            ProgressBarExtend.UpdateStatus(100, 70, "加载典型造价库", true);
                            usercontrolTypicalStandardDesignMain.Show(filePath);
                            ProgressBarExtend.UpdateStatus(100, 100, "加载典型造价库", true);
                            usercontrolTypicalStandardDesignMain.Dock = DockStyle.Fill;
                            // The typical-cost editor is hosted in a C1RibbonForm instead of a
                            // BaseC1From.
                            C1RibbonForm formTypicalStandardDesignMain = new C1RibbonForm();
                            formTypicalStandardDesignMain.Icon = SystemPath.FormIcon;
                            formTypicalStandardDesignMain.Dock = DockStyle.Fill;
                            formTypicalStandardDesignMain.Text = filePath;
                            formTypicalStandardDesignMain.Name = "FormTypicalStandardDesignMain";
                            formTypicalStandardDesignMain.Paint += new PaintEventHandler(this.FormResourceManager_Paint);
                            formTypicalStandardDesignMain.Controls.Add(usercontrolTypicalStandardDesignMain);
                            TransferForm.PostEvent(this, formTypicalStandardDesignMain);
                        }
                        catch(Exception ee)
                        {
                            PopMessage.WriteLog(ee);
                            PopMessage.PopupMessage("打开典型造价库失败!");
                        }
                        break;
                    case "独立费库":
                        ProgressBarExtend.UpdateStatus(100, 40, "加载独立费界面", true);
                        UI.Resource.SingleFeeLib.UserControlSingleFeeLib userControlSingleFeeMain =
                            new UI.Resource.SingleFeeLib.UserControlSingleFeeLib(filePath,true);
                        ProgressBarExtend.UpdateStatus(100, 100, "加载独立费库", true);
                        userControlSingleFeeMain.Dock = DockStyle.Fill;
                        // Built the same way as the material host above, with its own form name.
                        BaseC1From formSingleFeeMain = new BaseC1From();
                        formSingleFeeMain.Icon = SystemPath.FormIcon;
                        formSingleFeeMain.Dock = DockStyle.Fill;
                        formSingleFeeMain.Text = filePath;
                        formSingleFeeMain.Name = "FormSingleFeeMain";
                        formSingleFeeMain.Paint += new PaintEventHandler(this.FormResourceManager_Paint);
                        formSingleFeeMain.Controls.Add(userControlSingleFeeMain);
                        TransferForm.PostEvent(this, formSingleFeeMain);
                        break;
                    // An unrecognised page opens nothing, yet progress is hidden and the dialog
                    // still closes below.
                    default:
                        break;
                }
                ProgressBarExtend.Hide();
                this.Close();
            }
            catch(Exception ex)
            {
                // On failure the progress bar is hidden but this dialog stays open, so another
                // file can be picked.
                ProgressBarExtend.Hide();
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
        }

        private void toolStripButtonCreate_Click(object sender, EventArgs e)
        {
            // Nothing happens without a selected tree row.
            if (this.c1FlexGridExtendDir.Row < 0 || null == this.c1FlexGridExtendDir.Rows[this.c1FlexGridExtendDir.Row])
            {
                return;
            }
            // Mirrors the rule in the folder click: no new file at the root while subfolders are
            // listed.
            if (c1FlexGridExtendDir.Rows[c1FlexGridExtendDir.Row].Node.Level == 0 && this.c1FlexGridExtendDir.Rows.Count > 1)
            {
                return;
            }
            // The folder is checked against the disk again, so one removed after the tree was
            // built is ignored.
            DirectoryInfo dirInfo = this.c1FlexGridExtendDir.Rows[this.c1FlexGridExtendDir.Row].UserData as DirectoryInfo;
            if (dirInfo != null && Directory.Exists(dirInfo.FullName))
            {
                string libType = c1OutBarResourceLib.SelectedPage.Text;
                // A trailing backslash is added so the callee can append the new name directly.
                CreateResourceLibFile(libType, dirInfo.FullName + "\\");
            }

        }

        /// <summary>
        /// Asks for a name, builds the target path in the chosen folder, refuses an existing file,
        /// creates the library and refreshes the list.
        /// </summary>
        private void CreateResourceLibFile(string libName, string sysLibPath)
        {
            string Text = "";
            // The name dialog opens empty. Cancelling or leaving it blank returns quietly.
            FormInput frm = new FormInput("创建资源库", "", "", true);
            if (!(DialogResult.OK == frm.ShowDialog()))
                return;
            Text = frm.GetText();
            if (Text == "") return;
           
            //获取资源库的保存路径
            string curretnPath = sysLibPath + Text + SystemPath.RESOURCE_FILE_TYPE;
            // An existing file of the same name is reported and left untouched. For the
            // template-copy types, the overwrite flag below is reached only for new names.
            if (File.Exists(curretnPath))
            {
                PopMessage.PopupMessage(curretnPath + "已经存在！");
                return;
            }
            // NewResouceLibManager receives the full target file path. For example, folder …\独立费库\
            // and name 其他 give …\独立费库\其他 with the resource extension appended.
            try
            {
                this.NewResouceLibManager(Text, curretnPath);
                // Reselects the first folder and refreshes so the new file's folder state is
                // reloaded. The list shows the first folder, not necessarily the one the file was
                // created in.
                if (this.c1FlexGridExtendDir.Rows.Count > 1)
                {
                    this.c1FlexGridExtendDir.Select(1, 0);
                }
                C1FlexGridExtendDir_Click(null, null);
            }
            catch (Exception ex)
            {
                // The failure message names the library type from the page title, not the file.
                PopMessage.PopupMessage("新建" + libName + "失败！");
                PopMessage.WriteLog(ex);
            }

        }

        /// <summary>
        /// sysLibPath holds the full target file path built by the caller, and libName is the name
        /// that was typed.
        /// </summary>
        private void NewResouceLibManager(string libName, string sysLibPath)
        {
            string sourcePath;
            switch (this.c1OutBarResourceLib.SelectedPage.Text)
            {
                // Nothing is created for the quota library. The create button is disabled on that
                // page anyway.
                case "定额库":
                    break;
                case "设备材料库":
                    // The material library is created directly at the given path.
                    Model.ResourceModel.MaterialLibManager.CreatMaterialLib(sysLibPath);
                    // Progress is hidden here only for the material library, in case the creation
                    // call showed it.
                    ProgressBarExtend.Hide();
                    break;
                case "独立费库":
                    // The single-fee library is given both the typed name and the path.
                    Model.ResourceModel.SingleFeeManager.CreatSinglefeeLib(libName, sysLibPath);
                    break;
                case "标准设计库":
                    // Standard-design libraries start as a copy of the list-pricing template, and
                    // assembly libraries as a copy of the quota template.
                    sourcePath = SystemPath.TypicalCostLibTemplatePath + @"\默认典造库[清单版]" + SystemPath.RESOURCE_FILE_TYPE;
                    File.Copy(sourcePath, sysLibPath, true);
                    break;
                case "组合件库":
                    sourcePath = SystemPath.TypicalCostLibTemplatePath + @"\默认典造库[定额版]" + SystemPath.RESOURCE_FILE_TYPE;
                    File.Copy(sourcePath, sysLibPath, true);
                    break;
            }
        }
        
      
        private void toolStripButtonRename_Click(object sender, EventArgs e)
        {
            if (this.c1FlexGridExtendDir.Row < 0) return;
            if (null == this.c1FlexGridExtendDir.Rows[this.c1FlexGridExtendDir.Row]) return;
            DirectoryInfo dirInfo = this.c1FlexGridExtendDir.Rows[this.c1FlexGridExtendDir.Row].UserData as DirectoryInfo;
            if (dirInfo == null || !Directory.Exists(dirInfo.FullName)) return;
            // The new file stays in the same tree folder, only under a new name.
            string sysLibPath = dirInfo.FullName + "\\";
            string libName = this.c1OutBarResourceLib.SelectedPage.Text;
            // A file must also be selected in the list. Its displayed name pre-fills the rename
            // dialog.
            if (this.c1FlexGridLibList.Row < 0) return;
            string oldName = c1FlexGridLibList.GetDataDisplay(c1FlexGridLibList.Row, 2).ToString();
            
            FormInput frm = new FormInput("重命名", "", oldName, true);
            if (!(DialogResult.OK == frm.ShowDialog()))
                return;
            string newName = "";
            newName = frm.GetText();
            // A blank answer cancels the rename.
            if (newName == "") return;
            // An identical name is rejected before touching the disk. File.Move would otherwise
            // fail with source equal to destination.
            if (newName == oldName)
            {
                PopMessage.PopupMessage("新名称与原名称重复！");
                return;
            }
            //重命名文件
            //根据文件路径获取文件路径
            string newPath = sysLibPath + newName + SystemPath.RESOURCE_FILE_TYPE;
            // Column 1 holds the full current path. The in-use check compares upper-cased paths,
            // so case differences in the path do not bypass it.
            string curPath = c1FlexGridLibList.GetDataDisplay(c1FlexGridLibList.Row, 1).ToString();
            if (ResourceContainerSingleton.getInstance().IsUsingResourceLib(curPath.ToUpper()))
            {
                PopMessage.PopupMessage(oldName + "已经加载到软件中，不允许重命名！如果您要重命名该资源库，请重启软件在不打开工程或资源库的情况下，重新命名！");
                return;
            }
            try
            {
                //重命名文件
                File.Move(curPath, newPath);
                // The list is refreshed the same way as after creating a library.
                if (this.c1FlexGridExtendDir.Rows.Count > 1)
                {
                    this.c1FlexGridExtendDir.Select(1, 0);
                }
                C1FlexGridExtendDir_Click(null, null);
            }
            catch (Exception ex)
            {
                // Any move failure, including an existing target name, is reported as the file
                // being in use.
                PopMessage.PopupMessage("此文件正在使用，不能重命名该文件！");
                PopMessage.WriteLog(ex);
            }
        }

        private void toolStripButtonOpen_Click(object sender, EventArgs e)
        {
            // Opens the selected file with the editor of the page currently hosting the tree, like
            // a double-click but without the MouseRow check.
            this.LoadLibManageForm(this.c1FlexGridExtendDir.Parent.Text);
        }

        private void toolStripButtonDelete_Click(object sender, EventArgs e)
        {
            if (this.c1FlexGridLibList.Row < 0) return;
            string FileName = this.c1FlexGridLibList.GetDataDisplay(this.c1FlexGridLibList.Row, 2).ToString();
            // Column 1 holds the full path, used for both the in-use check and the move.
            string FilePath = this.c1FlexGridLibList.GetDataDisplay(this.c1FlexGridLibList.Row, 1).ToString();
            // A row without a name is ignored.
            if (CommonFunctions.IsBlank(FileName))
                return;
            //判断是否正在被软件使用
            if (ResourceContainerSingleton.getInstance().IsUsingResourceLib(FilePath.ToUpper()))
            {
                PopMessage.PopupMessage(FileName + "已经加载到软件中，不允许删除！如果您要删除该资源库，请重启软件在不打开工程或资源库的情况下，从资源库管理中删除！");
                return;
            }
            try
            {
                // Only a Yes answer proceeds. Any other answer leaves the file and the list
                // untouched.
                if (MessageBoxExtend.Show("是否删除该资源库文件？", "系统提示", false) == DialogResult.Yes)
                {
                    // If the file is already gone, nothing is moved and no message is shown, but
                    // the list is still refreshed.
                    if (File.Exists(FilePath))
                    {
                        // Clearing attributes lets a read-only library be moved.
                        File.SetAttributes(FilePath, FileAttributes.Normal);
                        // Only one backup is kept per file. An earlier ".bak" is removed so
                        // File.Move does not fail on an existing target.
                        if (File.Exists(FilePath + ".bak"))
                        {
                            File.SetAttributes(FilePath + ".bak", FileAttributes.Normal);
                            File.Delete(FilePath + ".bak");
                        }
                        // Deletion renames the file to "<path>.bak", so it can be restored by
                        // removing that suffix.
                        File.Move(FilePath, FilePath + ".bak");
                        PopMessage.PopupMessage(FileName + "已经被删除！");
                    }
                    if (this.c1FlexGridExtendDir.Rows.Count > 1)
                    {
                        this.c1FlexGridExtendDir.Select(1, 0);
                    }
                    C1FlexGridExtendDir_Click(null, null);
                }
            }
            catch (Exception ex)
            {
                // Any step that throws, including the backup removal, ends here with a message and
                // a log entry.
                PopMessage.PopupMessage("资源库管理删除资源文件失败！");
                PopMessage.WriteLog(ex);
            }
        }

        #region 导入库 导出库
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            try
            {
                // Import needs a selected tree row whose folder still exists. The chosen file is
                // copied into that folder under its own name.
                if (this.c1FlexGridExtendDir.Row < 0 || null == this.c1FlexGridExtendDir.Rows[this.c1FlexGridExtendDir.Row]) return;
                DirectoryInfo dirInfo = this.c1FlexGridExtendDir.Rows[this.c1FlexGridExtendDir.Row].UserData as DirectoryInfo;
                if (dirInfo != null && Directory.Exists(dirInfo.FullName))
                {
                    //选择要导入的资源文件
                    string resourcePath = string.Empty;
                    OpenFileDialog openFileDialog = new OpenFileDialog();
                    // The dialog starts in the application folder and restores the working
                    // directory afterwards.
                    openFileDialog.InitialDirectory = SystemPath.ApplicationPath;
                    openFileDialog.Filter = @"资源文件(*" + SystemPath.RESOURCE_FILE_TYPE + @")|*" + SystemPath.RESOURCE_FILE_TYPE;
                    openFileDialog.RestoreDirectory = true;
                    openFileDialog.FilterIndex = 1;
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        resourcePath = openFileDialog.FileName;

                        //用户选择确定，要将文件载入，并判断文件是否合法，不合法则提示用户为合法文件
                        if (DialogResult.Yes !=
                           MessageBoxExtend.Show("导入资源库，仅仅将文件复制到资源库目录，不检查资源库合法性，请选择正确的资源库！", "提示", false))
                        {
                            // Declining the warning cancels the import before anything is copied.
                            return;
                        }
                        //复制文件到当前路径下
                        if (File.Exists(dirInfo.FullName + "\\" + Path.GetFileName(resourcePath)))
                        {
                            // A file of the same name is replaced only after the user agrees, and
                            // only when it is not loaded in the software.
                            if (DialogResult.Yes == MessageBoxExtend.Show(Path.GetFileName(resourcePath) + "已经存在，是否覆盖？", "提示", false))
                            {
                                string curPath = dirInfo.FullName + "\\" + Path.GetFileName(resourcePath);
                                if (ResourceContainerSingleton.getInstance().IsUsingResourceLib(curPath.ToUpper()))
                                {
                                    PopMessage.PopupMessage(Path.GetFileName(resourcePath) + "已经加载到软件中，不允许覆盖！请重启软件在不打开工程的情况下重新导入！");
                                    return;
                                }
                                // Read-only is cleared and the old file deleted, so the plain
                                // File.Copy that follows never meets an existing target.
                                File.SetAttributes(dirInfo.FullName + "\\" + Path.GetFileName(resourcePath), FileAttributes.Normal); 
                                File.Delete(dirInfo.FullName + "\\" + Path.GetFileName(resourcePath));
                                File.Copy(resourcePath, dirInfo.FullName + "\\" + Path.GetFileName(resourcePath));
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            // No file of that name exists yet, so a plain copy is enough.
                            File.Copy(resourcePath, dirInfo.FullName + "\\" + Path.GetFileName(resourcePath));
                        }
                        PopMessage.PopupMessage("导入[" + Path.GetFileName(resourcePath) + "]成功！");
                        // The folder click is replayed without reselecting, so the list reloads
                        // the same folder and shows the imported file.
                        C1FlexGridExtendDir_Click(null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Import failures are only logged. The user sees no message.
                PopMessage.WriteLog(ex);
            }
        }    

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.c1FlexGridLibList.Row < 0)
                {
                    PopMessage.PopupMessage("资源库文件不存在！");
                    return;
                }
                // The source path comes from the hidden FilePath column.
                string FilePath = this.c1FlexGridLibList.Rows[this.c1FlexGridLibList.Row]["FilePath"].ToString();
                //判断是否存在该文件
                if (!File.Exists(FilePath))
                {
                    PopMessage.PopupMessage("资源库文件不存在！");
                    return;
                }
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter =
                    @"资源文件(*" + SystemPath.RESOURCE_FILE_TYPE +
                    @")|*" + SystemPath.RESOURCE_FILE_TYPE;

                // The filter has a single entry, so index 2 is out of range. The dialog then shows
                // the only filter.
                saveFileDialog.FilterIndex = 2;
                saveFileDialog.Title = @"资源库";
                saveFileDialog.RestoreDirectory = true;
                // The save dialog proposes the library's own name without its extension.
                saveFileDialog.FileName = Path.GetFileNameWithoutExtension(FilePath);
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string tagPath = saveFileDialog.FileName;
                    //判断目标和源文件路径是否为相同
                    if (CommonFunctions.FilePathEquals(FilePath, tagPath))
                    {
                        PopMessage.PopupMessage("源文件与目标文件路径相同，不执行导出库操作，请更改导出库名称！");
                        return;
                    }
                    if (File.Exists(tagPath))
                    {
                        // Clears read-only so an existing export target can be deleted and
                        // replaced.
                        File.SetAttributes(tagPath, FileAttributes.Normal);
                        File.Delete(tagPath);
                    }
                    // A copy without overwrite works here because any existing target was deleted
                    // just above.
                    File.Copy(FilePath, tagPath);
                    PopMessage.PopupMessage("导出[" + Path.GetFileName(FilePath) + "]成功！");
                }
            }
            catch (Exception ex)
            {
                // Errors show the exception message directly.
                PopMessage.PopupMessage(ex.Message, true);
            }
        }

        #endregion
    }
}
