namespace UI.Resource.TypicalCostLib
{
    partial class UserControlTypicalStandardDesignLib
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlTypicalStandardDesignLib));
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnCombKeyInsert = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton19 = new System.Windows.Forms.ToolStripButton();
            this.panelTop = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonAddSibling = new Base.CustomControls.GradientButton();
            this.buttonAddChild = new Base.CustomControls.GradientButton();
            this.buttonMoveUp = new Base.CustomControls.GradientButton();
            this.buttonMoveDown = new Base.CustomControls.GradientButton();
            this.buttonDelete = new Base.CustomControls.GradientButton();
            this.buttonSetSubentry = new Base.CustomControls.GradientButton();
            this.buttonModifyModule = new Base.CustomControls.GradientButton();
            this.c1ButtonParaSetting = new Base.CustomControls.GradientButton();
            this.gradientButtonCalcAll = new Base.CustomControls.GradientButton();
            this.gradientButtonExportMaterial = new Base.CustomControls.GradientButton();
            this.c1ButtonExport = new Base.CustomControls.GradientButton();
            this.c1ButtonAnalysis = new Base.CustomControls.GradientButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.panelMiddle = new System.Windows.Forms.Panel();
            this.panelMiddleRight = new System.Windows.Forms.Panel();
            this.splitContainerMiddle = new System.Windows.Forms.SplitContainer();
            this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1FlexGridList = new Base.CustomControls.C0FlexGridExtend();
            this.c1DockingTabDetail = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPageDetail = new C1.Win.C1Command.C1DockingTabPage();
            this.c1FlexGridDetail = new Base.CustomControls.C0FlexGridExtend();
            this.c1DockingTabPageDesc = new C1.Win.C1Command.C1DockingTabPage();
            this.richTextBoxModuleDesc = new System.Windows.Forms.RichTextBox();
            this.c1DockingTabPageModuleCost = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPageStandardCost = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPageInstallFee = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPageBuildFee = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPageIndex = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPageCondition = new C1.Win.C1Command.C1DockingTabPage();
            this.splitterLeft = new System.Windows.Forms.Splitter();
            this.panelMiddleLeft = new System.Windows.Forms.Panel();
            this.c1FlexGridChapterTree = new Base.CustomControls.C0FlexGridExtend();
            this.splitterDown = new System.Windows.Forms.Splitter();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.contextMenuStandardDesignList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemAddCombination = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemImport = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemImportCombo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemImportModule = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRefreshCatalog = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRefreshName = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRefreshTypeAndDesc = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRefreshTable1And2 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRefreshTable3 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRefreshCurrTable1And2 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRefreshCurrTable3 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRefreshExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRefresh100 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStandardDesignDetail = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemAddDetail = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBill = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemAddRation = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemAddMaterial = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemAddEquipment = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSingleFee = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeleteDetail = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemParentAmout = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDownLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemRestoreRation = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemCopyDetail = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPasteDetail = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCatalog = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddChild = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.imageListHide = new System.Windows.Forms.ImageList(this.components);
            this.toolStripButton10 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton11 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton12 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton13 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton14 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton15 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton16 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton17 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton18 = new System.Windows.Forms.ToolStripButton();
            this.panelTop.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelMiddle.SuspendLayout();
            this.panelMiddleRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMiddle)).BeginInit();
            this.splitContainerMiddle.Panel1.SuspendLayout();
            this.splitContainerMiddle.Panel2.SuspendLayout();
            this.splitContainerMiddle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
            this.c1DockingTab1.SuspendLayout();
            this.c1DockingTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabDetail)).BeginInit();
            this.c1DockingTabDetail.SuspendLayout();
            this.c1DockingTabPageDetail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridDetail)).BeginInit();
            this.c1DockingTabPageDesc.SuspendLayout();
            this.panelMiddleLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridChapterTree)).BeginInit();
            this.contextMenuStandardDesignList.SuspendLayout();
            this.contextMenuStandardDesignDetail.SuspendLayout();
            this.contextMenuCatalog.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbtnCombKeyInsert
            // 
            this.tsbtnCombKeyInsert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnCombKeyInsert.Name = "tsbtnCombKeyInsert";
            this.tsbtnCombKeyInsert.Size = new System.Drawing.Size(85, 23);
            this.tsbtnCombKeyInsert.Text = "组合件插入";
            // 
            // toolStripButton19
            // 
            this.toolStripButton19.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton19.Name = "toolStripButton19";
            this.toolStripButton19.Size = new System.Drawing.Size(85, 23);
            this.toolStripButton19.Text = "组合件插入";
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.flowLayoutPanel1);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(1119, 29);
            this.panelTop.TabIndex = 2;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.Controls.Add(this.buttonAddSibling);
            this.flowLayoutPanel1.Controls.Add(this.buttonAddChild);
            this.flowLayoutPanel1.Controls.Add(this.buttonMoveUp);
            this.flowLayoutPanel1.Controls.Add(this.buttonMoveDown);
            this.flowLayoutPanel1.Controls.Add(this.buttonDelete);
            this.flowLayoutPanel1.Controls.Add(this.buttonSetSubentry);
            this.flowLayoutPanel1.Controls.Add(this.buttonModifyModule);
            this.flowLayoutPanel1.Controls.Add(this.c1ButtonParaSetting);
            this.flowLayoutPanel1.Controls.Add(this.gradientButtonCalcAll);
            this.flowLayoutPanel1.Controls.Add(this.gradientButtonExportMaterial);
            this.flowLayoutPanel1.Controls.Add(this.c1ButtonExport);
            this.flowLayoutPanel1.Controls.Add(this.c1ButtonAnalysis);
            this.flowLayoutPanel1.Controls.Add(this.tableLayoutPanel1);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(1119, 29);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // buttonAddSibling
            // 
            this.buttonAddSibling.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonAddSibling.Enabled = false;
            this.buttonAddSibling.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.buttonAddSibling.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddSibling.Image")));
            this.buttonAddSibling.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAddSibling.Location = new System.Drawing.Point(3, 3);
            this.buttonAddSibling.Name = "buttonAddSibling";
            this.buttonAddSibling.Size = new System.Drawing.Size(51, 23);
            this.buttonAddSibling.TabIndex = 9;
            this.buttonAddSibling.Text = "新增";
            this.buttonAddSibling.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAddSibling.UseVisualStyleBackColor = true;
            this.buttonAddSibling.Click += new System.EventHandler(this.buttonAddSibling_Click);
            // 
            // buttonAddChild
            // 
            this.buttonAddChild.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonAddChild.Enabled = false;
            this.buttonAddChild.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.buttonAddChild.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddChild.Image")));
            this.buttonAddChild.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAddChild.Location = new System.Drawing.Point(60, 3);
            this.buttonAddChild.Name = "buttonAddChild";
            this.buttonAddChild.Size = new System.Drawing.Size(74, 23);
            this.buttonAddChild.TabIndex = 10;
            this.buttonAddChild.Text = "新增子级";
            this.buttonAddChild.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAddChild.UseVisualStyleBackColor = true;
            this.buttonAddChild.Click += new System.EventHandler(this.buttonAddChild_Click);
            // 
            // buttonMoveUp
            // 
            this.buttonMoveUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonMoveUp.Enabled = false;
            this.buttonMoveUp.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.buttonMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("buttonMoveUp.Image")));
            this.buttonMoveUp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonMoveUp.Location = new System.Drawing.Point(140, 3);
            this.buttonMoveUp.Name = "buttonMoveUp";
            this.buttonMoveUp.Size = new System.Drawing.Size(51, 23);
            this.buttonMoveUp.TabIndex = 11;
            this.buttonMoveUp.Text = "上移";
            this.buttonMoveUp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonMoveUp.UseVisualStyleBackColor = true;
            this.buttonMoveUp.Click += new System.EventHandler(this.buttonMoveUp_Click);
            // 
            // buttonMoveDown
            // 
            this.buttonMoveDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonMoveDown.Enabled = false;
            this.buttonMoveDown.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.buttonMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("buttonMoveDown.Image")));
            this.buttonMoveDown.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonMoveDown.Location = new System.Drawing.Point(197, 3);
            this.buttonMoveDown.Name = "buttonMoveDown";
            this.buttonMoveDown.Size = new System.Drawing.Size(51, 23);
            this.buttonMoveDown.TabIndex = 12;
            this.buttonMoveDown.Text = "下移";
            this.buttonMoveDown.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonMoveDown.UseVisualStyleBackColor = true;
            this.buttonMoveDown.Click += new System.EventHandler(this.buttonMoveDown_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDelete.Enabled = false;
            this.buttonDelete.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.buttonDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonDelete.Image")));
            this.buttonDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDelete.Location = new System.Drawing.Point(254, 3);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(51, 23);
            this.buttonDelete.TabIndex = 13;
            this.buttonDelete.Text = "删除";
            this.buttonDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonSetSubentry
            // 
            this.buttonSetSubentry.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonSetSubentry.Enabled = false;
            this.buttonSetSubentry.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.buttonSetSubentry.Image = ((System.Drawing.Image)(resources.GetObject("buttonSetSubentry.Image")));
            this.buttonSetSubentry.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSetSubentry.Location = new System.Drawing.Point(311, 3);
            this.buttonSetSubentry.Name = "buttonSetSubentry";
            this.buttonSetSubentry.Size = new System.Drawing.Size(99, 23);
            this.buttonSetSubentry.TabIndex = 17;
            this.buttonSetSubentry.Text = "设置项目划分";
            this.buttonSetSubentry.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonSetSubentry.UseVisualStyleBackColor = true;
            this.buttonSetSubentry.Click += new System.EventHandler(this.buttonSetSubentry_Click);
            // 
            // buttonModifyModule
            // 
            this.buttonModifyModule.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonModifyModule.Enabled = false;
            this.buttonModifyModule.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.buttonModifyModule.Image = ((System.Drawing.Image)(resources.GetObject("buttonModifyModule.Image")));
            this.buttonModifyModule.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonModifyModule.Location = new System.Drawing.Point(416, 3);
            this.buttonModifyModule.Name = "buttonModifyModule";
            this.buttonModifyModule.Size = new System.Drawing.Size(73, 23);
            this.buttonModifyModule.TabIndex = 47;
            this.buttonModifyModule.Text = "设置地形";
            this.buttonModifyModule.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonModifyModule.UseVisualStyleBackColor = true;
            this.buttonModifyModule.Click += new System.EventHandler(this.buttonModifyModule_Click);
            // 
            // c1ButtonParaSetting
            // 
            this.c1ButtonParaSetting.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonParaSetting.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonParaSetting.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonParaSetting.Image")));
            this.c1ButtonParaSetting.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonParaSetting.Location = new System.Drawing.Point(495, 3);
            this.c1ButtonParaSetting.Name = "c1ButtonParaSetting";
            this.c1ButtonParaSetting.Size = new System.Drawing.Size(99, 23);
            this.c1ButtonParaSetting.TabIndex = 20;
            this.c1ButtonParaSetting.Text = "设置取费参数";
            this.c1ButtonParaSetting.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonParaSetting.UseVisualStyleBackColor = true;
            this.c1ButtonParaSetting.Click += new System.EventHandler(this.c1ButtonParaSetting_Click);
            // 
            // gradientButtonCalcAll
            // 
            this.gradientButtonCalcAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.gradientButtonCalcAll.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.gradientButtonCalcAll.Image = ((System.Drawing.Image)(resources.GetObject("gradientButtonCalcAll.Image")));
            this.gradientButtonCalcAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.gradientButtonCalcAll.Location = new System.Drawing.Point(600, 3);
            this.gradientButtonCalcAll.Name = "gradientButtonCalcAll";
            this.gradientButtonCalcAll.Size = new System.Drawing.Size(52, 23);
            this.gradientButtonCalcAll.TabIndex = 48;
            this.gradientButtonCalcAll.Text = "计算";
            this.gradientButtonCalcAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.gradientButtonCalcAll.UseVisualStyleBackColor = true;
            this.gradientButtonCalcAll.Visible = false;
            this.gradientButtonCalcAll.Click += new System.EventHandler(this.gradientButtonCalcAll_Click);
            // 
            // gradientButtonExportMaterial
            // 
            this.gradientButtonExportMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
            this.gradientButtonExportMaterial.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.gradientButtonExportMaterial.Image = ((System.Drawing.Image)(resources.GetObject("gradientButtonExportMaterial.Image")));
            this.gradientButtonExportMaterial.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.gradientButtonExportMaterial.Location = new System.Drawing.Point(658, 3);
            this.gradientButtonExportMaterial.Name = "gradientButtonExportMaterial";
            this.gradientButtonExportMaterial.Size = new System.Drawing.Size(75, 23);
            this.gradientButtonExportMaterial.TabIndex = 49;
            this.gradientButtonExportMaterial.Text = "导出材料";
            this.gradientButtonExportMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.gradientButtonExportMaterial.UseVisualStyleBackColor = true;
            this.gradientButtonExportMaterial.Click += new System.EventHandler(this.gradientButtonExportMaterial_Click);
            // 
            // c1ButtonExport
            // 
            this.c1ButtonExport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonExport.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonExport.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExport.Image")));
            this.c1ButtonExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExport.Location = new System.Drawing.Point(739, 3);
            this.c1ButtonExport.Name = "c1ButtonExport";
            this.c1ButtonExport.Size = new System.Drawing.Size(52, 23);
            this.c1ButtonExport.TabIndex = 18;
            this.c1ButtonExport.Text = "导出";
            this.c1ButtonExport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonExport.UseVisualStyleBackColor = true;
            this.c1ButtonExport.Click += new System.EventHandler(this.c1ButtonExport_Click);
            // 
            // c1ButtonAnalysis
            // 
            this.c1ButtonAnalysis.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonAnalysis.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonAnalysis.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonAnalysis.Image")));
            this.c1ButtonAnalysis.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonAnalysis.Location = new System.Drawing.Point(797, 3);
            this.c1ButtonAnalysis.Name = "c1ButtonAnalysis";
            this.c1ButtonAnalysis.Size = new System.Drawing.Size(78, 23);
            this.c1ButtonAnalysis.TabIndex = 50;
            this.c1ButtonAnalysis.Text = "材设汇总";
            this.c1ButtonAnalysis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonAnalysis.UseVisualStyleBackColor = true;
            this.c1ButtonAnalysis.Click += new System.EventHandler(this.c1ButtonAnalysis_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(881, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(219, 23);
            this.tableLayoutPanel1.TabIndex = 19;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(213, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "（只读的库导出成自定义库后可编辑）";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelMiddle
            // 
            this.panelMiddle.Controls.Add(this.panelMiddleRight);
            this.panelMiddle.Controls.Add(this.splitterLeft);
            this.panelMiddle.Controls.Add(this.panelMiddleLeft);
            this.panelMiddle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMiddle.Location = new System.Drawing.Point(0, 29);
            this.panelMiddle.Name = "panelMiddle";
            this.panelMiddle.Size = new System.Drawing.Size(1119, 364);
            this.panelMiddle.TabIndex = 7;
            // 
            // panelMiddleRight
            // 
            this.panelMiddleRight.Controls.Add(this.splitContainerMiddle);
            this.panelMiddleRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMiddleRight.Location = new System.Drawing.Point(223, 0);
            this.panelMiddleRight.Name = "panelMiddleRight";
            this.panelMiddleRight.Size = new System.Drawing.Size(896, 364);
            this.panelMiddleRight.TabIndex = 29;
            // 
            // splitContainerMiddle
            // 
            this.splitContainerMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMiddle.Location = new System.Drawing.Point(0, 0);
            this.splitContainerMiddle.Name = "splitContainerMiddle";
            this.splitContainerMiddle.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerMiddle.Panel1
            // 
            this.splitContainerMiddle.Panel1.Controls.Add(this.c1DockingTab1);
            // 
            // splitContainerMiddle.Panel2
            // 
            this.splitContainerMiddle.Panel2.Controls.Add(this.c1DockingTabDetail);
            this.splitContainerMiddle.Size = new System.Drawing.Size(896, 364);
            this.splitContainerMiddle.SplitterDistance = 171;
            this.splitContainerMiddle.TabIndex = 0;
            // 
            // c1DockingTab1
            // 
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage1);
            this.c1DockingTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTab1.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTab1.Name = "c1DockingTab1";
            this.c1DockingTab1.Size = new System.Drawing.Size(896, 171);
            this.c1DockingTab1.TabIndex = 14;
            this.c1DockingTab1.TabsSpacing = 5;
            this.c1DockingTab1.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
            this.c1DockingTab1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTab1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.Controls.Add(this.c1FlexGridList);
            this.c1DockingTabPage1.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPage1.Image")));
            this.c1DockingTabPage1.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Size = new System.Drawing.Size(894, 145);
            this.c1DockingTabPage1.TabIndex = 0;
            this.c1DockingTabPage1.Text = "模块列表";
            // 
            // c1FlexGridList
            // 
            this.c1FlexGridList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridList.BackColor = System.Drawing.Color.White;
            this.c1FlexGridList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridList.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:28;}\t";
            this.c1FlexGridList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridList.ExtendLastCol = true;
            this.c1FlexGridList.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridList.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridList.Name = "c1FlexGridList";
            this.c1FlexGridList.Rows.Count = 10;
            this.c1FlexGridList.Rows.DefaultSize = 20;
            this.c1FlexGridList.Rows.Fixed = 2;
            this.c1FlexGridList.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridList.ShowCellLabels = true;
            this.c1FlexGridList.Size = new System.Drawing.Size(894, 145);
            this.c1FlexGridList.StyleInfo = resources.GetString("c1FlexGridList.StyleInfo");
            this.c1FlexGridList.TabIndex = 1;
            // 
            // c1DockingTabDetail
            // 
            this.c1DockingTabDetail.Controls.Add(this.c1DockingTabPageDetail);
            this.c1DockingTabDetail.Controls.Add(this.c1DockingTabPageDesc);
            this.c1DockingTabDetail.Controls.Add(this.c1DockingTabPageModuleCost);
            this.c1DockingTabDetail.Controls.Add(this.c1DockingTabPageStandardCost);
            this.c1DockingTabDetail.Controls.Add(this.c1DockingTabPageInstallFee);
            this.c1DockingTabDetail.Controls.Add(this.c1DockingTabPageBuildFee);
            this.c1DockingTabDetail.Controls.Add(this.c1DockingTabPageIndex);
            this.c1DockingTabDetail.Controls.Add(this.c1DockingTabPageCondition);
            this.c1DockingTabDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTabDetail.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTabDetail.Name = "c1DockingTabDetail";
            this.c1DockingTabDetail.Size = new System.Drawing.Size(896, 189);
            this.c1DockingTabDetail.TabIndex = 16;
            this.c1DockingTabDetail.TabsSpacing = 5;
            this.c1DockingTabDetail.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
            this.c1DockingTabDetail.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTabDetail.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTabDetail.SelectedIndexChanged += new System.EventHandler(this.c1DockingTabDetail_SelectedIndexChanged);
            // 
            // c1DockingTabPageDetail
            // 
            this.c1DockingTabPageDetail.Controls.Add(this.c1FlexGridDetail);
            this.c1DockingTabPageDetail.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageDetail.Image")));
            this.c1DockingTabPageDetail.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageDetail.Name = "c1DockingTabPageDetail";
            this.c1DockingTabPageDetail.Size = new System.Drawing.Size(894, 163);
            this.c1DockingTabPageDetail.TabIndex = 0;
            this.c1DockingTabPageDetail.Text = "组件明细";
            // 
            // c1FlexGridDetail
            // 
            this.c1FlexGridDetail.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridDetail.BackColor = System.Drawing.Color.White;
            this.c1FlexGridDetail.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridDetail.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:28;}\t";
            this.c1FlexGridDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridDetail.ExtendLastCol = true;
            this.c1FlexGridDetail.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridDetail.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridDetail.Name = "c1FlexGridDetail";
            this.c1FlexGridDetail.Rows.Count = 10;
            this.c1FlexGridDetail.Rows.DefaultSize = 20;
            this.c1FlexGridDetail.Rows.Fixed = 2;
            this.c1FlexGridDetail.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridDetail.ShowCellLabels = true;
            this.c1FlexGridDetail.Size = new System.Drawing.Size(894, 163);
            this.c1FlexGridDetail.StyleInfo = resources.GetString("c1FlexGridDetail.StyleInfo");
            this.c1FlexGridDetail.TabIndex = 1;
            // 
            // c1DockingTabPageDesc
            // 
            this.c1DockingTabPageDesc.Controls.Add(this.richTextBoxModuleDesc);
            this.c1DockingTabPageDesc.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageDesc.Image")));
            this.c1DockingTabPageDesc.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageDesc.Name = "c1DockingTabPageDesc";
            this.c1DockingTabPageDesc.Size = new System.Drawing.Size(894, 163);
            this.c1DockingTabPageDesc.TabIndex = 7;
            this.c1DockingTabPageDesc.Text = "模块描述";
            // 
            // richTextBoxModuleDesc
            // 
            this.richTextBoxModuleDesc.BackColor = System.Drawing.Color.LightGray;
            this.richTextBoxModuleDesc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.richTextBoxModuleDesc.Cursor = System.Windows.Forms.Cursors.Default;
            this.richTextBoxModuleDesc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxModuleDesc.Location = new System.Drawing.Point(0, 0);
            this.richTextBoxModuleDesc.Name = "richTextBoxModuleDesc";
            this.richTextBoxModuleDesc.ReadOnly = true;
            this.richTextBoxModuleDesc.Size = new System.Drawing.Size(894, 163);
            this.richTextBoxModuleDesc.TabIndex = 0;
            this.richTextBoxModuleDesc.Text = "";
            this.richTextBoxModuleDesc.TextChanged += new System.EventHandler(this.richTextBoxModuleDesc_TextChanged);
            // 
            // c1DockingTabPageModuleCost
            // 
            this.c1DockingTabPageModuleCost.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageModuleCost.Image")));
            this.c1DockingTabPageModuleCost.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageModuleCost.Name = "c1DockingTabPageModuleCost";
            this.c1DockingTabPageModuleCost.Size = new System.Drawing.Size(894, 163);
            this.c1DockingTabPageModuleCost.TabIndex = 5;
            this.c1DockingTabPageModuleCost.Text = "模块造价";
            // 
            // c1DockingTabPageStandardCost
            // 
            this.c1DockingTabPageStandardCost.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageStandardCost.Image")));
            this.c1DockingTabPageStandardCost.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageStandardCost.Name = "c1DockingTabPageStandardCost";
            this.c1DockingTabPageStandardCost.Size = new System.Drawing.Size(894, 163);
            this.c1DockingTabPageStandardCost.TabIndex = 6;
            this.c1DockingTabPageStandardCost.Text = "费用汇总";
            // 
            // c1DockingTabPageInstallFee
            // 
            this.c1DockingTabPageInstallFee.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageInstallFee.Image")));
            this.c1DockingTabPageInstallFee.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageInstallFee.Name = "c1DockingTabPageInstallFee";
            this.c1DockingTabPageInstallFee.Size = new System.Drawing.Size(894, 163);
            this.c1DockingTabPageInstallFee.TabIndex = 3;
            this.c1DockingTabPageInstallFee.Text = "安装费用";
            // 
            // c1DockingTabPageBuildFee
            // 
            this.c1DockingTabPageBuildFee.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageBuildFee.Image")));
            this.c1DockingTabPageBuildFee.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageBuildFee.Name = "c1DockingTabPageBuildFee";
            this.c1DockingTabPageBuildFee.Size = new System.Drawing.Size(894, 163);
            this.c1DockingTabPageBuildFee.TabIndex = 4;
            this.c1DockingTabPageBuildFee.Text = "建筑费用";
            // 
            // c1DockingTabPageIndex
            // 
            this.c1DockingTabPageIndex.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageIndex.Image")));
            this.c1DockingTabPageIndex.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageIndex.Name = "c1DockingTabPageIndex";
            this.c1DockingTabPageIndex.Size = new System.Drawing.Size(894, 163);
            this.c1DockingTabPageIndex.TabIndex = 1;
            this.c1DockingTabPageIndex.Text = "单位路径长度指标";
            // 
            // c1DockingTabPageCondition
            // 
            this.c1DockingTabPageCondition.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageCondition.Image")));
            this.c1DockingTabPageCondition.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageCondition.Name = "c1DockingTabPageCondition";
            this.c1DockingTabPageCondition.Size = new System.Drawing.Size(894, 163);
            this.c1DockingTabPageCondition.TabIndex = 2;
            this.c1DockingTabPageCondition.Text = "一般条件";
            // 
            // splitterLeft
            // 
            this.splitterLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(238)))));
            this.splitterLeft.Location = new System.Drawing.Point(201, 0);
            this.splitterLeft.Name = "splitterLeft";
            this.splitterLeft.Size = new System.Drawing.Size(22, 364);
            this.splitterLeft.TabIndex = 28;
            this.splitterLeft.TabStop = false;
            // 
            // panelMiddleLeft
            // 
            this.panelMiddleLeft.Controls.Add(this.c1FlexGridChapterTree);
            this.panelMiddleLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelMiddleLeft.Location = new System.Drawing.Point(0, 0);
            this.panelMiddleLeft.Name = "panelMiddleLeft";
            this.panelMiddleLeft.Size = new System.Drawing.Size(201, 364);
            this.panelMiddleLeft.TabIndex = 0;
            // 
            // c1FlexGridChapterTree
            // 
            this.c1FlexGridChapterTree.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridChapterTree.BackColor = System.Drawing.Color.White;
            this.c1FlexGridChapterTree.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridChapterTree.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:28;}\t1{Visible:False;}\t2{Visible:False;}\t3{Visibl" +
    "e:False;}\t4{Visible:False;}\t5{Visible:False;}\t6{Visible:False;}\t7{Visible:Fals" +
    "e;}\t8{Visible:False;}\t9{Visible:False;}\t";
            this.c1FlexGridChapterTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridChapterTree.ExtendLastCol = true;
            this.c1FlexGridChapterTree.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridChapterTree.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridChapterTree.Name = "c1FlexGridChapterTree";
            this.c1FlexGridChapterTree.Rows.Count = 10;
            this.c1FlexGridChapterTree.Rows.DefaultSize = 20;
            this.c1FlexGridChapterTree.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridChapterTree.ShowCellLabels = true;
            this.c1FlexGridChapterTree.Size = new System.Drawing.Size(201, 364);
            this.c1FlexGridChapterTree.StyleInfo = resources.GetString("c1FlexGridChapterTree.StyleInfo");
            this.c1FlexGridChapterTree.TabIndex = 1;
            // 
            // splitterDown
            // 
            this.splitterDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(238)))));
            this.splitterDown.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitterDown.Location = new System.Drawing.Point(0, 393);
            this.splitterDown.Name = "splitterDown";
            this.splitterDown.Size = new System.Drawing.Size(1119, 16);
            this.splitterDown.TabIndex = 33;
            this.splitterDown.TabStop = false;
            // 
            // panelBottom
            // 
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottom.Location = new System.Drawing.Point(0, 409);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(1119, 288);
            this.panelBottom.TabIndex = 34;
            // 
            // contextMenuStandardDesignList
            // 
            this.contextMenuStandardDesignList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemAddCombination,
            this.menuItemDelete,
            this.toolStripSeparator1,
            this.ToolStripMenuItemCopy,
            this.ToolStripMenuItemPaste,
            this.menuItemImport});
            this.contextMenuStandardDesignList.Name = "contextMenuStrip1";
            this.contextMenuStandardDesignList.Size = new System.Drawing.Size(138, 130);
            this.contextMenuStandardDesignList.Text = "新增";
            this.contextMenuStandardDesignList.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStandardDesignList_Opening);
            // 
            // menuItemAddCombination
            // 
            this.menuItemAddCombination.Image = ((System.Drawing.Image)(resources.GetObject("menuItemAddCombination.Image")));
            this.menuItemAddCombination.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.menuItemAddCombination.Name = "menuItemAddCombination";
            this.menuItemAddCombination.Size = new System.Drawing.Size(137, 24);
            this.menuItemAddCombination.Text = "新 增 组 件";
            this.menuItemAddCombination.Click += new System.EventHandler(this.menuItemAddCombination_Click);
            // 
            // menuItemDelete
            // 
            this.menuItemDelete.Image = ((System.Drawing.Image)(resources.GetObject("menuItemDelete.Image")));
            this.menuItemDelete.Name = "menuItemDelete";
            this.menuItemDelete.Size = new System.Drawing.Size(137, 24);
            this.menuItemDelete.Text = "删       除";
            this.menuItemDelete.Click += new System.EventHandler(this.toolStripMenuItemStandardDesignRemove_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(134, 6);
            // 
            // ToolStripMenuItemCopy
            // 
            this.ToolStripMenuItemCopy.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemCopy.Image")));
            this.ToolStripMenuItemCopy.Name = "ToolStripMenuItemCopy";
            this.ToolStripMenuItemCopy.Size = new System.Drawing.Size(137, 24);
            this.ToolStripMenuItemCopy.Text = "复       制";
            this.ToolStripMenuItemCopy.Click += new System.EventHandler(this.ToolStripMenuItemCopy_Click);
            // 
            // ToolStripMenuItemPaste
            // 
            this.ToolStripMenuItemPaste.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemPaste.Image")));
            this.ToolStripMenuItemPaste.Name = "ToolStripMenuItemPaste";
            this.ToolStripMenuItemPaste.Size = new System.Drawing.Size(137, 24);
            this.ToolStripMenuItemPaste.Text = "粘       贴";
            this.ToolStripMenuItemPaste.Click += new System.EventHandler(this.ToolStripMenuItemPaste_Click);
            // 
            // menuItemImport
            // 
            this.menuItemImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemImportCombo,
            this.menuItemImportModule,
            this.menuItemRefreshCatalog,
            this.menuItemRefreshName,
            this.menuItemRefreshTypeAndDesc,
            this.menuItemRefreshTable1And2,
            this.menuItemRefreshTable3,
            this.menuItemRefreshCurrTable1And2,
            this.menuItemRefreshCurrTable3,
            this.menuItemRefreshExcel,
            this.menuItemRefresh100});
            this.menuItemImport.Image = ((System.Drawing.Image)(resources.GetObject("menuItemImport.Image")));
            this.menuItemImport.Name = "menuItemImport";
            this.menuItemImport.Size = new System.Drawing.Size(137, 24);
            this.menuItemImport.Text = "导       入";
            // 
            // menuItemImportCombo
            // 
            this.menuItemImportCombo.Image = ((System.Drawing.Image)(resources.GetObject("menuItemImportCombo.Image")));
            this.menuItemImportCombo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.menuItemImportCombo.Name = "menuItemImportCombo";
            this.menuItemImportCombo.Size = new System.Drawing.Size(227, 24);
            this.menuItemImportCombo.Text = "导入组件[定额版，当前目录]";
            this.menuItemImportCombo.Click += new System.EventHandler(this.menuItemImportCombo_Click);
            // 
            // menuItemImportModule
            // 
            this.menuItemImportModule.Image = ((System.Drawing.Image)(resources.GetObject("menuItemImportModule.Image")));
            this.menuItemImportModule.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.menuItemImportModule.Name = "menuItemImportModule";
            this.menuItemImportModule.Size = new System.Drawing.Size(227, 24);
            this.menuItemImportModule.Text = "导入模块[当前目录]";
            this.menuItemImportModule.Click += new System.EventHandler(this.menuItemImportModule_Click);
            // 
            // menuItemRefreshCatalog
            // 
            this.menuItemRefreshCatalog.Name = "menuItemRefreshCatalog";
            this.menuItemRefreshCatalog.Size = new System.Drawing.Size(227, 24);
            this.menuItemRefreshCatalog.Text = "刷新项目划分[所有]";
            this.menuItemRefreshCatalog.Click += new System.EventHandler(this.menuItemRefreshCatalog_Click);
            // 
            // menuItemRefreshName
            // 
            this.menuItemRefreshName.Name = "menuItemRefreshName";
            this.menuItemRefreshName.Size = new System.Drawing.Size(227, 24);
            this.menuItemRefreshName.Text = "刷新名称描述[所有]";
            this.menuItemRefreshName.Click += new System.EventHandler(this.menuItemRefreshName_Click);
            // 
            // menuItemRefreshTypeAndDesc
            // 
            this.menuItemRefreshTypeAndDesc.Name = "menuItemRefreshTypeAndDesc";
            this.menuItemRefreshTypeAndDesc.Size = new System.Drawing.Size(227, 24);
            this.menuItemRefreshTypeAndDesc.Text = "刷新描述[当前目录]";
            this.menuItemRefreshTypeAndDesc.Click += new System.EventHandler(this.menuItemRefreshTypeAndDesc_Click);
            // 
            // menuItemRefreshTable1And2
            // 
            this.menuItemRefreshTable1And2.Name = "menuItemRefreshTable1And2";
            this.menuItemRefreshTable1And2.Size = new System.Drawing.Size(227, 24);
            this.menuItemRefreshTable1And2.Text = "刷新表一、表二[当前目录]";
            this.menuItemRefreshTable1And2.Click += new System.EventHandler(this.menuItemRefreshTable1And2_Click);
            // 
            // menuItemRefreshTable3
            // 
            this.menuItemRefreshTable3.Name = "menuItemRefreshTable3";
            this.menuItemRefreshTable3.Size = new System.Drawing.Size(227, 24);
            this.menuItemRefreshTable3.Text = "刷新表三[定额版，当前目录]";
            this.menuItemRefreshTable3.Click += new System.EventHandler(this.menuItemRefreshTable3_Click);
            // 
            // menuItemRefreshCurrTable1And2
            // 
            this.menuItemRefreshCurrTable1And2.Name = "menuItemRefreshCurrTable1And2";
            this.menuItemRefreshCurrTable1And2.Size = new System.Drawing.Size(227, 24);
            this.menuItemRefreshCurrTable1And2.Text = "刷新表一、表二[当前组件]";
            this.menuItemRefreshCurrTable1And2.Click += new System.EventHandler(this.menuItemRefreshCurrTable1And2_Click);
            // 
            // menuItemRefreshCurrTable3
            // 
            this.menuItemRefreshCurrTable3.Name = "menuItemRefreshCurrTable3";
            this.menuItemRefreshCurrTable3.Size = new System.Drawing.Size(227, 24);
            this.menuItemRefreshCurrTable3.Text = "刷新表三[定额版，当前组件]";
            this.menuItemRefreshCurrTable3.Click += new System.EventHandler(this.menuItemRefreshCurrTable3_Click);
            // 
            // menuItemRefreshExcel
            // 
            this.menuItemRefreshExcel.Name = "menuItemRefreshExcel";
            this.menuItemRefreshExcel.Size = new System.Drawing.Size(227, 24);
            this.menuItemRefreshExcel.Text = "删除Excel列";
            this.menuItemRefreshExcel.Click += new System.EventHandler(this.menuItemRefreshExcel_Click);
            // 
            // menuItemRefresh100
            // 
            this.menuItemRefresh100.Name = "menuItemRefresh100";
            this.menuItemRefresh100.Size = new System.Drawing.Size(227, 24);
            this.menuItemRefresh100.Text = "刷新100";
            this.menuItemRefresh100.Click += new System.EventHandler(this.menuItemRefresh100_Click);
            // 
            // contextMenuStandardDesignDetail
            // 
            this.contextMenuStandardDesignDetail.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemAddDetail,
            this.menuItemDeleteDetail,
            this.toolStripSeparator3,
            this.toolStripMenuItemParentAmout,
            this.ToolStripMenuItemDownLevel,
            this.toolStripSeparator2,
            this.menuItemRestoreRation,
            this.toolStripSeparator5,
            this.ToolStripMenuItemCopyDetail,
            this.ToolStripMenuItemPasteDetail});
            this.contextMenuStandardDesignDetail.Name = "contextMenuStrip1";
            this.contextMenuStandardDesignDetail.Size = new System.Drawing.Size(143, 176);
            this.contextMenuStandardDesignDetail.Text = "新增";
            this.contextMenuStandardDesignDetail.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStandardDesignDetail_Opening);
            // 
            // menuItemAddDetail
            // 
            this.menuItemAddDetail.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemBill,
            this.menuItemAddRation,
            this.menuItemAddMaterial,
            this.menuItemAddEquipment,
            this.ToolStripMenuItemSingleFee});
            this.menuItemAddDetail.Image = ((System.Drawing.Image)(resources.GetObject("menuItemAddDetail.Image")));
            this.menuItemAddDetail.Name = "menuItemAddDetail";
            this.menuItemAddDetail.Size = new System.Drawing.Size(142, 22);
            this.menuItemAddDetail.Text = "新      增";
            // 
            // toolStripMenuItemBill
            // 
            this.toolStripMenuItemBill.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemBill.Image")));
            this.toolStripMenuItemBill.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemBill.Name = "toolStripMenuItemBill";
            this.toolStripMenuItemBill.Size = new System.Drawing.Size(107, 24);
            this.toolStripMenuItemBill.Text = "清单";
            this.toolStripMenuItemBill.Click += new System.EventHandler(this.toolStripMenuItemBill_Click);
            // 
            // menuItemAddRation
            // 
            this.menuItemAddRation.Image = ((System.Drawing.Image)(resources.GetObject("menuItemAddRation.Image")));
            this.menuItemAddRation.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.menuItemAddRation.Name = "menuItemAddRation";
            this.menuItemAddRation.Size = new System.Drawing.Size(107, 24);
            this.menuItemAddRation.Text = "定额";
            this.menuItemAddRation.Click += new System.EventHandler(this.menuItemAddRation_Click);
            // 
            // menuItemAddMaterial
            // 
            this.menuItemAddMaterial.Image = ((System.Drawing.Image)(resources.GetObject("menuItemAddMaterial.Image")));
            this.menuItemAddMaterial.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.menuItemAddMaterial.Name = "menuItemAddMaterial";
            this.menuItemAddMaterial.Size = new System.Drawing.Size(107, 24);
            this.menuItemAddMaterial.Text = "材料";
            this.menuItemAddMaterial.Click += new System.EventHandler(this.menuItemAddMaterial_Click);
            // 
            // menuItemAddEquipment
            // 
            this.menuItemAddEquipment.Image = ((System.Drawing.Image)(resources.GetObject("menuItemAddEquipment.Image")));
            this.menuItemAddEquipment.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.menuItemAddEquipment.Name = "menuItemAddEquipment";
            this.menuItemAddEquipment.Size = new System.Drawing.Size(107, 24);
            this.menuItemAddEquipment.Text = "设备";
            this.menuItemAddEquipment.Click += new System.EventHandler(this.menuItemAddEquipment_Click);
            // 
            // ToolStripMenuItemSingleFee
            // 
            this.ToolStripMenuItemSingleFee.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemSingleFee.Image")));
            this.ToolStripMenuItemSingleFee.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ToolStripMenuItemSingleFee.Name = "ToolStripMenuItemSingleFee";
            this.ToolStripMenuItemSingleFee.Size = new System.Drawing.Size(107, 24);
            this.ToolStripMenuItemSingleFee.Text = "独立费";
            this.ToolStripMenuItemSingleFee.Click += new System.EventHandler(this.ToolStripMenuItemSingleFee_Click);
            // 
            // menuItemDeleteDetail
            // 
            this.menuItemDeleteDetail.Image = ((System.Drawing.Image)(resources.GetObject("menuItemDeleteDetail.Image")));
            this.menuItemDeleteDetail.Name = "menuItemDeleteDetail";
            this.menuItemDeleteDetail.Size = new System.Drawing.Size(142, 22);
            this.menuItemDeleteDetail.Text = "删      除";
            this.menuItemDeleteDetail.Click += new System.EventHandler(this.menuItemDeleteDetail_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(139, 6);
            // 
            // toolStripMenuItemParentAmout
            // 
            this.toolStripMenuItemParentAmout.Checked = true;
            this.toolStripMenuItemParentAmout.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemParentAmout.Name = "toolStripMenuItemParentAmout";
            this.toolStripMenuItemParentAmout.Size = new System.Drawing.Size(142, 22);
            this.toolStripMenuItemParentAmout.Text = "乘上级数量";
            this.toolStripMenuItemParentAmout.Click += new System.EventHandler(this.toolStripMenuItemParentAmout_Click);
            // 
            // ToolStripMenuItemDownLevel
            // 
            this.ToolStripMenuItemDownLevel.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemDownLevel.Image")));
            this.ToolStripMenuItemDownLevel.Name = "ToolStripMenuItemDownLevel";
            this.ToolStripMenuItemDownLevel.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuItemDownLevel.Text = "材料移入定额";
            this.ToolStripMenuItemDownLevel.Click += new System.EventHandler(this.ToolStripMenuItemDownLevel_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(139, 6);
            // 
            // menuItemRestoreRation
            // 
            this.menuItemRestoreRation.Image = ((System.Drawing.Image)(resources.GetObject("menuItemRestoreRation.Image")));
            this.menuItemRestoreRation.Name = "menuItemRestoreRation";
            this.menuItemRestoreRation.Size = new System.Drawing.Size(142, 22);
            this.menuItemRestoreRation.Text = "还原定额";
            this.menuItemRestoreRation.Click += new System.EventHandler(this.menuItemRestoreRation_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(139, 6);
            // 
            // ToolStripMenuItemCopyDetail
            // 
            this.ToolStripMenuItemCopyDetail.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemCopyDetail.Image")));
            this.ToolStripMenuItemCopyDetail.Name = "ToolStripMenuItemCopyDetail";
            this.ToolStripMenuItemCopyDetail.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuItemCopyDetail.Text = "复      制";
            this.ToolStripMenuItemCopyDetail.Click += new System.EventHandler(this.ToolStripMenuItemCopyDetail_Click);
            // 
            // ToolStripMenuItemPasteDetail
            // 
            this.ToolStripMenuItemPasteDetail.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemPasteDetail.Image")));
            this.ToolStripMenuItemPasteDetail.Name = "ToolStripMenuItemPasteDetail";
            this.ToolStripMenuItemPasteDetail.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuItemPasteDetail.Text = "粘      贴";
            this.ToolStripMenuItemPasteDetail.Click += new System.EventHandler(this.ToolStripMenuItemPasteDetail_Click);
            // 
            // contextMenuCatalog
            // 
            this.contextMenuCatalog.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAdd,
            this.toolStripMenuItemAddChild,
            this.toolStripMenuItemRemove});
            this.contextMenuCatalog.Name = "contextMenuStrip1";
            this.contextMenuCatalog.Size = new System.Drawing.Size(119, 70);
            this.contextMenuCatalog.Text = "新增";
            this.contextMenuCatalog.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuCatalog_Opening);
            // 
            // toolStripMenuItemAdd
            // 
            this.toolStripMenuItemAdd.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAdd.Image")));
            this.toolStripMenuItemAdd.Name = "toolStripMenuItemAdd";
            this.toolStripMenuItemAdd.Size = new System.Drawing.Size(118, 22);
            this.toolStripMenuItemAdd.Text = "新    增";
            this.toolStripMenuItemAdd.Click += new System.EventHandler(this.toolStripMenuItemCatalogAdd_Click);
            // 
            // toolStripMenuItemAddChild
            // 
            this.toolStripMenuItemAddChild.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAddChild.Image")));
            this.toolStripMenuItemAddChild.Name = "toolStripMenuItemAddChild";
            this.toolStripMenuItemAddChild.Size = new System.Drawing.Size(118, 22);
            this.toolStripMenuItemAddChild.Text = "新增子级";
            this.toolStripMenuItemAddChild.Click += new System.EventHandler(this.toolStripMenuItemCatalogAddChild_Click);
            // 
            // toolStripMenuItemRemove
            // 
            this.toolStripMenuItemRemove.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemRemove.Image")));
            this.toolStripMenuItemRemove.Name = "toolStripMenuItemRemove";
            this.toolStripMenuItemRemove.Size = new System.Drawing.Size(118, 22);
            this.toolStripMenuItemRemove.Text = "删    除";
            this.toolStripMenuItemRemove.Click += new System.EventHandler(this.toolStripMenuItemCatalogRemove_Click);
            // 
            // imageListHide
            // 
            this.imageListHide.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListHide.ImageStream")));
            this.imageListHide.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListHide.Images.SetKeyName(0, "hide.gif");
            this.imageListHide.Images.SetKeyName(1, "display.gif");
            this.imageListHide.Images.SetKeyName(2, "downhide.png");
            this.imageListHide.Images.SetKeyName(3, "updisplay.png");
            // 
            // toolStripButton10
            // 
            this.toolStripButton10.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton10.Image")));
            this.toolStripButton10.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton10.Name = "toolStripButton10";
            this.toolStripButton10.Size = new System.Drawing.Size(49, 23);
            this.toolStripButton10.Text = "新增";
            // 
            // toolStripButton11
            // 
            this.toolStripButton11.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton11.Image")));
            this.toolStripButton11.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton11.Name = "toolStripButton11";
            this.toolStripButton11.Size = new System.Drawing.Size(85, 23);
            this.toolStripButton11.Text = "新增独立费";
            // 
            // toolStripButton12
            // 
            this.toolStripButton12.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton12.Image")));
            this.toolStripButton12.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton12.Name = "toolStripButton12";
            this.toolStripButton12.Size = new System.Drawing.Size(49, 23);
            this.toolStripButton12.Text = "剪切";
            // 
            // toolStripButton13
            // 
            this.toolStripButton13.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton13.Image")));
            this.toolStripButton13.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton13.Name = "toolStripButton13";
            this.toolStripButton13.Size = new System.Drawing.Size(49, 23);
            this.toolStripButton13.Text = "复制";
            // 
            // toolStripButton14
            // 
            this.toolStripButton14.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton14.Image")));
            this.toolStripButton14.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton14.Name = "toolStripButton14";
            this.toolStripButton14.Size = new System.Drawing.Size(49, 23);
            this.toolStripButton14.Text = "粘贴";
            // 
            // toolStripButton15
            // 
            this.toolStripButton15.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton15.Image")));
            this.toolStripButton15.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton15.Name = "toolStripButton15";
            this.toolStripButton15.Size = new System.Drawing.Size(73, 23);
            this.toolStripButton15.Text = "还原定额";
            // 
            // toolStripButton16
            // 
            this.toolStripButton16.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton16.Image")));
            this.toolStripButton16.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton16.Name = "toolStripButton16";
            this.toolStripButton16.Size = new System.Drawing.Size(49, 23);
            this.toolStripButton16.Text = "删除";
            // 
            // toolStripButton17
            // 
            this.toolStripButton17.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton17.Image")));
            this.toolStripButton17.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton17.Name = "toolStripButton17";
            this.toolStripButton17.Size = new System.Drawing.Size(49, 23);
            this.toolStripButton17.Text = "上移";
            // 
            // toolStripButton18
            // 
            this.toolStripButton18.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton18.Image")));
            this.toolStripButton18.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton18.Name = "toolStripButton18";
            this.toolStripButton18.Size = new System.Drawing.Size(49, 23);
            this.toolStripButton18.Text = "下移";
            // 
            // UserControlTypicalStandardDesignLib
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.splitterDown);
            this.Controls.Add(this.panelMiddle);
            this.Controls.Add(this.panelTop);
            this.Name = "UserControlTypicalStandardDesignLib";
            this.Size = new System.Drawing.Size(1119, 697);
            this.Load += new System.EventHandler(this.UserControlStandardDesignLib_Load);
            this.panelTop.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panelMiddle.ResumeLayout(false);
            this.panelMiddleRight.ResumeLayout(false);
            this.splitContainerMiddle.Panel1.ResumeLayout(false);
            this.splitContainerMiddle.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMiddle)).EndInit();
            this.splitContainerMiddle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
            this.c1DockingTab1.ResumeLayout(false);
            this.c1DockingTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabDetail)).EndInit();
            this.c1DockingTabDetail.ResumeLayout(false);
            this.c1DockingTabPageDetail.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridDetail)).EndInit();
            this.c1DockingTabPageDesc.ResumeLayout(false);
            this.panelMiddleLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridChapterTree)).EndInit();
            this.contextMenuStandardDesignList.ResumeLayout(false);
            this.contextMenuStandardDesignDetail.ResumeLayout(false);
            this.contextMenuCatalog.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
