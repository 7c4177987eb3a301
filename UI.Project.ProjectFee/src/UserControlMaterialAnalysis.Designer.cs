namespace UI.Project.ProjectFee
{
    using Base.BaseSetting;
    using Base.CustomControls;
    using C1.Win.C1FlexGrid;
    using C1.Win.C1FlexGrid.Util;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Base.BaseInterface;

    public partial class UserControlMaterialAnalysis: BaseUserControl, IResourceOwner
    {
        private void InitializeComponent()
        {
		    this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlMaterialAnalysis));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.c1DockingTabRight = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.c0FlexGridExtendStuff = new Base.CustomControls.C0FlexGridExtend();
            this.c1DockingTabPage2 = new C1.Win.C1Command.C1DockingTabPage();
            this.c0FlexGridExtendMachine = new Base.CustomControls.C0FlexGridExtend();
            this.c1DockingTabPage3 = new C1.Win.C1Command.C1DockingTabPage();
            this.c0FlexGridExtendMaterial = new Base.CustomControls.C0FlexGridExtend();
            this.contextMenuStripCheck = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemUsedPriceInLib = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemReplaceMaterial = new System.Windows.Forms.ToolStripMenuItem();
            this.c1DockingTabPage4 = new C1.Win.C1Command.C1DockingTabPage();
            this.c0FlexGridExtendEquipment = new Base.CustomControls.C0FlexGridExtend();
            this.flowLayoutPanelMenu = new System.Windows.Forms.FlowLayoutPanel();
            this.c1ButtonUndo = new Base.CustomControls.GradientButton();
            this.c1ButtonRedo = new Base.CustomControls.GradientButton();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxColumnFilter = new Base.CustomControls.ComboBoxExtend();
            this.toolStripMenu = new System.Windows.Forms.ToolStrip();
            this.dropDownButtonBatchSet = new System.Windows.Forms.ToolStripDropDownButton();
            this.menuItemBatchSetModulas = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemBatchSetProvider = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemBatchSetTaxType = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemBatchSetTransportType = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemBatchSetWeight = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemBatchSetTransportRate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemBatchSetWastage = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemBatchSetPackRate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemBatchSetTranPortFee = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemBatchSetCustodyFee = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemBatchSetSafeKeepingFee = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemBatchSetPictureID = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemBatchSplitMaterial = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripExport = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownExport = new System.Windows.Forms.ToolStripDropDownButton();
            this.menuItemExportInterface = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemExportLib = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripRefresh = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownRefresh = new System.Windows.Forms.ToolStripDropDownButton();
            this.menuItemLibRefreshPrice = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemExcelRefreshPrice = new System.Windows.Forms.ToolStripMenuItem();
            this.c1ButtonShowSettlement = new Base.CustomControls.GradientButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.c0FlexGridExtendBelow = new Base.CustomControls.C0FlexGridExtend();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.c1ButtonLocation = new Base.CustomControls.GradientButton();
            this.c1ButtonLocationStandardDesign = new Base.CustomControls.GradientButton();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.c1DockingTabLeft = new C1.Win.C1Command.C1DockingTab();
            this.C1TabControlBuild = new C1.Win.C1Command.C1DockingTabPage();
            this.C1TabControlInstall = new C1.Win.C1Command.C1DockingTabPage();
            this.C1TabControlBackout = new C1.Win.C1Command.C1DockingTabPage();
            this.menuItemBatchNoTaxRate = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabRight)).BeginInit();
            this.c1DockingTabRight.SuspendLayout();
            this.c1DockingTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendStuff)).BeginInit();
            this.c1DockingTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendMachine)).BeginInit();
            this.c1DockingTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendMaterial)).BeginInit();
            this.contextMenuStripCheck.SuspendLayout();
            this.c1DockingTabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendEquipment)).BeginInit();
            this.flowLayoutPanelMenu.SuspendLayout();
            this.toolStripMenu.SuspendLayout();
            this.toolStripExport.SuspendLayout();
            this.toolStripRefresh.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendBelow)).BeginInit();
            this.flowLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabLeft)).BeginInit();
            this.c1DockingTabLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            this.splitContainer1.Panel1.Controls.Add(this.flowLayoutPanelMenu);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Panel2.Controls.Add(this.flowLayoutPanel2);
            this.splitContainer1.Size = new System.Drawing.Size(818, 618);
            this.splitContainer1.SplitterDistance = 416;
            this.splitContainer1.TabIndex = 30;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.c1DockingTabRight);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 29);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(818, 387);
            this.panel1.TabIndex = 1;
            // 
            // c1DockingTabRight
            // 
            this.c1DockingTabRight.Controls.Add(this.c1DockingTabPage1);
            this.c1DockingTabRight.Controls.Add(this.c1DockingTabPage2);
            this.c1DockingTabRight.Controls.Add(this.c1DockingTabPage3);
            this.c1DockingTabRight.Controls.Add(this.c1DockingTabPage4);
            this.c1DockingTabRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTabRight.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTabRight.Margin = new System.Windows.Forms.Padding(0);
            this.c1DockingTabRight.Name = "c1DockingTabRight";
            this.c1DockingTabRight.Size = new System.Drawing.Size(818, 387);
            this.c1DockingTabRight.TabIndex = 31;
            this.c1DockingTabRight.TabsSpacing = 5;
            this.c1DockingTabRight.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2013;
            this.c1DockingTabRight.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Blue;
            this.c1DockingTabRight.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            this.c1DockingTabRight.SelectedIndexChanged += new System.EventHandler(this.c1DockingTabRight_SelectedIndexChanged);
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.Controls.Add(this.c0FlexGridExtendStuff);
            this.c1DockingTabPage1.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPage1.Image")));
            this.c1DockingTabPage1.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Size = new System.Drawing.Size(816, 361);
            this.c1DockingTabPage1.TabIndex = 0;
            this.c1DockingTabPage1.Text = "材料列表";
            // 
            // c0FlexGridExtendStuff
            // 
            this.c0FlexGridExtendStuff.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtendStuff.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtendStuff.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendStuff.ColumnInfo = "5,1,0,0,0,100,Columns:0{Width:28;}\t";
            this.c0FlexGridExtendStuff.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendStuff.ExtendLastCol = true;
            this.c0FlexGridExtendStuff.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtendStuff.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendStuff.Name = "c0FlexGridExtendStuff";
            this.c0FlexGridExtendStuff.Rows.Count = 1;
            this.c0FlexGridExtendStuff.Rows.DefaultSize = 20;
            this.c0FlexGridExtendStuff.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0FlexGridExtendStuff.ShowCellLabels = true;
            this.c0FlexGridExtendStuff.Size = new System.Drawing.Size(816, 361);
            this.c0FlexGridExtendStuff.StyleInfo = resources.GetString("c0FlexGridExtendStuff.StyleInfo");
            this.c0FlexGridExtendStuff.TabIndex = 1;
            this.c0FlexGridExtendStuff.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendRight_BeforeEdit);
            this.c0FlexGridExtendStuff.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendRight_AfterEdit);
            this.c0FlexGridExtendStuff.Click += new System.EventHandler(this.c0FlexGridExtendRight_Click);
            // 
            // c1DockingTabPage2
            // 
            this.c1DockingTabPage2.Controls.Add(this.c0FlexGridExtendMachine);
            this.c1DockingTabPage2.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPage2.Image")));
            this.c1DockingTabPage2.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage2.Name = "c1DockingTabPage2";
            this.c1DockingTabPage2.Size = new System.Drawing.Size(816, 361);
            this.c1DockingTabPage2.TabIndex = 1;
            this.c1DockingTabPage2.Text = "机械列表";
            // 
            // c0FlexGridExtendMachine
            // 
            this.c0FlexGridExtendMachine.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtendMachine.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtendMachine.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendMachine.ColumnInfo = "5,1,0,0,0,100,Columns:0{Width:28;}\t";
            this.c0FlexGridExtendMachine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendMachine.ExtendLastCol = true;
            this.c0FlexGridExtendMachine.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtendMachine.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendMachine.Name = "c0FlexGridExtendMachine";
            this.c0FlexGridExtendMachine.Rows.Count = 1;
            this.c0FlexGridExtendMachine.Rows.DefaultSize = 20;
            this.c0FlexGridExtendMachine.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0FlexGridExtendMachine.ShowCellLabels = true;
            this.c0FlexGridExtendMachine.Size = new System.Drawing.Size(816, 361);
            this.c0FlexGridExtendMachine.StyleInfo = resources.GetString("c0FlexGridExtendMachine.StyleInfo");
            this.c0FlexGridExtendMachine.TabIndex = 1;
            this.c0FlexGridExtendMachine.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendRight_BeforeEdit);
            this.c0FlexGridExtendMachine.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendRight_AfterEdit);
            this.c0FlexGridExtendMachine.Click += new System.EventHandler(this.c0FlexGridExtendRight_Click);
            // 
            // c1DockingTabPage3
            // 
            this.c1DockingTabPage3.Controls.Add(this.c0FlexGridExtendMaterial);
            this.c1DockingTabPage3.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPage3.Image")));
            this.c1DockingTabPage3.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage3.Name = "c1DockingTabPage3";
            this.c1DockingTabPage3.Size = new System.Drawing.Size(816, 361);
            this.c1DockingTabPage3.TabIndex = 2;
            this.c1DockingTabPage3.Text = "主材列表";
            // 
            // c0FlexGridExtendMaterial
            // 
            this.c0FlexGridExtendMaterial.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtendMaterial.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtendMaterial.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendMaterial.ColumnInfo = "5,1,0,0,0,100,Columns:0{Width:28;}\t";
            this.c0FlexGridExtendMaterial.ContextMenuStrip = this.contextMenuStripCheck;
            this.c0FlexGridExtendMaterial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendMaterial.ExtendLastCol = true;
            this.c0FlexGridExtendMaterial.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtendMaterial.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendMaterial.Name = "c0FlexGridExtendMaterial";
            this.c0FlexGridExtendMaterial.Rows.Count = 1;
            this.c0FlexGridExtendMaterial.Rows.DefaultSize = 20;
            this.c0FlexGridExtendMaterial.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0FlexGridExtendMaterial.ShowCellLabels = true;
            this.c0FlexGridExtendMaterial.Size = new System.Drawing.Size(816, 361);
            this.c0FlexGridExtendMaterial.StyleInfo = resources.GetString("c0FlexGridExtendMaterial.StyleInfo");
            this.c0FlexGridExtendMaterial.TabIndex = 1;
            this.c0FlexGridExtendMaterial.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendRight_BeforeEdit);
            this.c0FlexGridExtendMaterial.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendRight_AfterEdit);
            this.c0FlexGridExtendMaterial.Click += new System.EventHandler(this.c0FlexGridExtendRight_Click);
            // 
            // contextMenuStripCheck
            // 
            this.contextMenuStripCheck.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemUsedPriceInLib,
            this.ToolStripMenuItemReplaceMaterial});
            this.contextMenuStripCheck.Name = "contextMenuStripCheck";
            this.contextMenuStripCheck.Size = new System.Drawing.Size(155, 48);
            // 
            // ToolStripMenuItemUsedPriceInLib
            // 
            this.ToolStripMenuItemUsedPriceInLib.Name = "ToolStripMenuItemUsedPriceInLib";
            this.ToolStripMenuItemUsedPriceInLib.Size = new System.Drawing.Size(154, 22);
            this.ToolStripMenuItemUsedPriceInLib.Text = "使用材料库价格";
            this.ToolStripMenuItemUsedPriceInLib.Click += new System.EventHandler(this.ToolStripMenuItemUsedPriceInLib_Click);
            // 
            // ToolStripMenuItemReplaceMaterial
            // 
            this.ToolStripMenuItemReplaceMaterial.Name = "ToolStripMenuItemReplaceMaterial";
            this.ToolStripMenuItemReplaceMaterial.Size = new System.Drawing.Size(154, 22);
            this.ToolStripMenuItemReplaceMaterial.Text = "替换材料设备";
            this.ToolStripMenuItemReplaceMaterial.Click += new System.EventHandler(this.ToolStripMenuItemReplaceMaterial_Click);
            // 
            // c1DockingTabPage4
            // 
            this.c1DockingTabPage4.Controls.Add(this.c0FlexGridExtendEquipment);
            this.c1DockingTabPage4.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPage4.Image")));
            this.c1DockingTabPage4.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage4.Name = "c1DockingTabPage4";
            this.c1DockingTabPage4.Size = new System.Drawing.Size(816, 361);
            this.c1DockingTabPage4.TabIndex = 3;
            this.c1DockingTabPage4.Text = "设备列表";
            // 
            // c0FlexGridExtendEquipment
            // 
            this.c0FlexGridExtendEquipment.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtendEquipment.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtendEquipment.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendEquipment.ColumnInfo = "5,1,0,0,0,100,Columns:0{Width:28;}\t";
            this.c0FlexGridExtendEquipment.ContextMenuStrip = this.contextMenuStripCheck;
            this.c0FlexGridExtendEquipment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendEquipment.ExtendLastCol = true;
            this.c0FlexGridExtendEquipment.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtendEquipment.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendEquipment.Name = "c0FlexGridExtendEquipment";
            this.c0FlexGridExtendEquipment.Rows.Count = 1;
            this.c0FlexGridExtendEquipment.Rows.DefaultSize = 20;
            this.c0FlexGridExtendEquipment.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0FlexGridExtendEquipment.ShowCellLabels = true;
            this.c0FlexGridExtendEquipment.Size = new System.Drawing.Size(816, 361);
            this.c0FlexGridExtendEquipment.StyleInfo = resources.GetString("c0FlexGridExtendEquipment.StyleInfo");
            this.c0FlexGridExtendEquipment.TabIndex = 1;
            this.c0FlexGridExtendEquipment.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendRight_BeforeEdit);
            this.c0FlexGridExtendEquipment.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendRight_AfterEdit);
            this.c0FlexGridExtendEquipment.Click += new System.EventHandler(this.c0FlexGridExtendRight_Click);
            // 
            // flowLayoutPanelMenu
            // 
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonUndo);
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonRedo);
            this.flowLayoutPanelMenu.Controls.Add(this.label1);
            this.flowLayoutPanelMenu.Controls.Add(this.comboBoxColumnFilter);
            this.flowLayoutPanelMenu.Controls.Add(this.toolStripMenu);
            this.flowLayoutPanelMenu.Controls.Add(this.toolStripExport);
            this.flowLayoutPanelMenu.Controls.Add(this.toolStripRefresh);
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonShowSettlement);
            this.flowLayoutPanelMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelMenu.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelMenu.Name = "flowLayoutPanelMenu";
            this.flowLayoutPanelMenu.Size = new System.Drawing.Size(818, 29);
            this.flowLayoutPanelMenu.TabIndex = 0;
            // 
            // c1ButtonUndo
            // 
            this.c1ButtonUndo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonUndo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonUndo.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonUndo.Location = new System.Drawing.Point(3, 3);
            this.c1ButtonUndo.Name = "c1ButtonUndo";
            this.c1ButtonUndo.Size = new System.Drawing.Size(23, 23);
            this.c1ButtonUndo.TabIndex = 42;
            this.c1ButtonUndo.Click += new System.EventHandler(this.c1ButtonUndo_Click);
            // 
            // c1ButtonRedo
            // 
            this.c1ButtonRedo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonRedo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonRedo.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonRedo.Location = new System.Drawing.Point(32, 3);
            this.c1ButtonRedo.Name = "c1ButtonRedo";
            this.c1ButtonRedo.Size = new System.Drawing.Size(23, 23);
            this.c1ButtonRedo.TabIndex = 43;
            this.c1ButtonRedo.Click += new System.EventHandler(this.c1ButtonRedo_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(61, 9);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 9, 3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "过滤条件:";
            // 
            // comboBoxColumnFilter
            // 
            this.comboBoxColumnFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxColumnFilter.FormattingEnabled = true;
            this.comboBoxColumnFilter.Items.AddRange(new object[] {
            "全部",
            "甲供",
            "乙供"});
            this.comboBoxColumnFilter.Location = new System.Drawing.Point(126, 5);
            this.comboBoxColumnFilter.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.comboBoxColumnFilter.Name = "comboBoxColumnFilter";
            this.comboBoxColumnFilter.Size = new System.Drawing.Size(81, 20);
            this.comboBoxColumnFilter.TabIndex = 1;
            this.comboBoxColumnFilter.SelectedIndexChanged += new System.EventHandler(this.comboBoxColumnFilter_SelectedIndexChanged);
            // 
            // toolStripMenu
            // 
            this.toolStripMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(220)))), ((int)(((byte)(241)))));
            this.toolStripMenu.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dropDownButtonBatchSet});
            this.toolStripMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStripMenu.Location = new System.Drawing.Point(213, 3);
            this.toolStripMenu.Margin = new System.Windows.Forms.Padding(3);
            this.toolStripMenu.Name = "toolStripMenu";
            this.toolStripMenu.Padding = new System.Windows.Forms.Padding(0);
            this.toolStripMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripMenu.Size = new System.Drawing.Size(118, 23);
            this.toolStripMenu.TabIndex = 35;
            this.toolStripMenu.Text = "toolStrip1";
            // 
            // dropDownButtonBatchSet
            // 
            this.dropDownButtonBatchSet.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemBatchSetModulas,
            this.menuItemBatchNoTaxRate,
            this.menuItemBatchSetProvider,
            this.menuItemBatchSetTaxType,
            this.menuItemBatchSetTransportType,
            this.menuItemBatchSetWeight,
            this.menuItemBatchSetTransportRate,
            this.menuItemBatchSetWastage,
            this.menuItemBatchSetPackRate,
            this.menuItemBatchSetTranPortFee,
            this.menuItemBatchSetCustodyFee,
            this.menuItemBatchSetSafeKeepingFee,
            this.menuItemBatchSetPictureID,
            this.menuItemBatchSplitMaterial});
            this.dropDownButtonBatchSet.Image = ((System.Drawing.Image)(resources.GetObject("dropDownButtonBatchSet.Image")));
            this.dropDownButtonBatchSet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dropDownButtonBatchSet.Name = "dropDownButtonBatchSet";
            this.dropDownButtonBatchSet.Size = new System.Drawing.Size(85, 20);
            this.dropDownButtonBatchSet.Text = "批量设置";
            // 
            // menuItemBatchSetModulas
            // 
            this.menuItemBatchSetModulas.Name = "menuItemBatchSetModulas";
            this.menuItemBatchSetModulas.Size = new System.Drawing.Size(228, 22);
            this.menuItemBatchSetModulas.Text = "浮动系数(上调、下调市场价)";
            this.menuItemBatchSetModulas.Click += new System.EventHandler(this.menuItemBatchSetModulas_Click);
            // 
            // menuItemBatchSetProvider
            // 
            this.menuItemBatchSetProvider.Name = "menuItemBatchSetProvider";
            this.menuItemBatchSetProvider.Size = new System.Drawing.Size(228, 22);
            this.menuItemBatchSetProvider.Text = "供应方";
            this.menuItemBatchSetProvider.Click += new System.EventHandler(this.menuItemBatchSetProvider_Click);
            // 
            // menuItemBatchSetTaxType
            // 
            this.menuItemBatchSetTaxType.Name = "menuItemBatchSetTaxType";
            this.menuItemBatchSetTaxType.Size = new System.Drawing.Size(228, 22);
            this.menuItemBatchSetTaxType.Text = "计税类型";
            this.menuItemBatchSetTaxType.Click += new System.EventHandler(this.menuItemBatchSetTaxType_Click);
            // 
            // menuItemBatchSetTransportType
            // 
            this.menuItemBatchSetTransportType.Name = "menuItemBatchSetTransportType";
            this.menuItemBatchSetTransportType.Size = new System.Drawing.Size(228, 22);
            this.menuItemBatchSetTransportType.Text = "运输类型";
            this.menuItemBatchSetTransportType.Click += new System.EventHandler(this.menuItemBatchSetTransportType_Click);
            // 
            // menuItemBatchSetWeight
            // 
            this.menuItemBatchSetWeight.Name = "menuItemBatchSetWeight";
            this.menuItemBatchSetWeight.Size = new System.Drawing.Size(228, 22);
            this.menuItemBatchSetWeight.Text = "单重";
            this.menuItemBatchSetWeight.Click += new System.EventHandler(this.menuItemBatchSetWeight_Click);
            // 
            // menuItemBatchSetTransportRate
            // 
            this.menuItemBatchSetTransportRate.Name = "menuItemBatchSetTransportRate";
            this.menuItemBatchSetTransportRate.Size = new System.Drawing.Size(228, 22);
            this.menuItemBatchSetTransportRate.Text = "运杂费率";
            this.menuItemBatchSetTransportRate.Click += new System.EventHandler(this.menuItemBatchSetTransportRate_Click);
            // 
            // menuItemBatchSetWastage
            // 
            this.menuItemBatchSetWastage.Name = "menuItemBatchSetWastage";
            this.menuItemBatchSetWastage.Size = new System.Drawing.Size(228, 22);
            this.menuItemBatchSetWastage.Text = "损耗率";
            this.menuItemBatchSetWastage.Click += new System.EventHandler(this.menuItemBatchSetWastage_Click);
            // 
            // menuItemBatchSetPackRate
            // 
            this.menuItemBatchSetPackRate.Name = "menuItemBatchSetPackRate";
            this.menuItemBatchSetPackRate.Size = new System.Drawing.Size(228, 22);
            this.menuItemBatchSetPackRate.Text = "包装系数";
            this.menuItemBatchSetPackRate.Click += new System.EventHandler(this.menuItemBatchSetPackRate_Click);
            // menuItemBatchSetTranPortFee
            // 
            this.menuItemBatchSetTranPortFee.Name = "menuItemBatchSetTranPortFee";
            this.menuItemBatchSetTranPortFee.Size = new System.Drawing.Size(228, 22);
            this.menuItemBatchSetTranPortFee.Text = "配送费";
            this.menuItemBatchSetTranPortFee.Click += new System.EventHandler(this.menuItemBatchSetTranPortFee_Click);
            // menuItemBatchSetCustodyFee
            // 
            this.menuItemBatchSetCustodyFee.Name = "menuItemBatchSetCustodyFee";
            this.menuItemBatchSetCustodyFee.Size = new System.Drawing.Size(228, 22);
            this.menuItemBatchSetCustodyFee.Text = "采保费";
            this.menuItemBatchSetCustodyFee.Click += new System.EventHandler(this.menuItemBatchSetCustodyFee_Click);
            // menuItemBatchSetSafeKeepingFee
            // 
            this.menuItemBatchSetSafeKeepingFee.Name = "menuItemBatchSetSafeKeepingFee";
            this.menuItemBatchSetSafeKeepingFee.Size = new System.Drawing.Size(228, 22);
            this.menuItemBatchSetSafeKeepingFee.Text = "卸车保管费";
            this.menuItemBatchSetSafeKeepingFee.Click += new System.EventHandler(this.menuItemBatchSetSafeKeepingFee_Click);
            // 
            // menuItemBatchSetPictureID
            // 
            this.menuItemBatchSetPictureID.Name = "menuItemBatchSetPictureID";
            this.menuItemBatchSetPictureID.Size = new System.Drawing.Size(228, 22);
            this.menuItemBatchSetPictureID.Text = "图号";
            this.menuItemBatchSetPictureID.Click += new System.EventHandler(this.menuItemBatchSetPictureID_Click);
            //
            // menuItemBatchSplitMaterial
            //
            this.menuItemBatchSplitMaterial.Name = "menuItemBatchSplitMaterial";
            this.menuItemBatchSplitMaterial.Size = new System.Drawing.Size(228, 22);
            this.menuItemBatchSplitMaterial.Text = "主材拆分";
            this.menuItemBatchSplitMaterial.Click += new System.EventHandler(this.menuItemBatchSplitMaterial_Click);
            // 
            // toolStripExport
            // 
            this.toolStripExport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(220)))), ((int)(((byte)(241)))));
            this.toolStripExport.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripExport.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripExport.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownExport});
            this.toolStripExport.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStripExport.Location = new System.Drawing.Point(337, 3);
            this.toolStripExport.Margin = new System.Windows.Forms.Padding(3);
            this.toolStripExport.Name = "toolStripExport";
            this.toolStripExport.Padding = new System.Windows.Forms.Padding(0);
            this.toolStripExport.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripExport.Size = new System.Drawing.Size(87, 23);
            this.toolStripExport.TabIndex = 46;
            this.toolStripExport.Text = "导出材料清册";
            // 
            // toolStripDropDownExport
            // 
            this.toolStripDropDownExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemExportInterface,
            this.menuItemExportLib});
            this.toolStripDropDownExport.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownExport.Image")));
            this.toolStripDropDownExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownExport.Name = "toolStripDropDownExport";
            this.toolStripDropDownExport.Size = new System.Drawing.Size(85, 20);
            this.toolStripDropDownExport.Text = "导出材料";
            // 
            // menuItemExportInterface
            // 
            this.menuItemExportInterface.Name = "menuItemExportInterface";
            this.menuItemExportInterface.Size = new System.Drawing.Size(162, 22);
            this.menuItemExportInterface.Text = "物资申购Excel...";
            this.menuItemExportInterface.Click += new System.EventHandler(this.c1ButtonExportList_Click);
            // 
            // menuItemExportLib
            // 
            this.menuItemExportLib.Name = "menuItemExportLib";
            this.menuItemExportLib.Size = new System.Drawing.Size(162, 22);
            this.menuItemExportLib.Text = "材料库Excel...";
            this.menuItemExportLib.Click += new System.EventHandler(this.menuItemExportLib_Click);
            // 
            // toolStripRefresh
            // 
            this.toolStripRefresh.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(220)))), ((int)(((byte)(241)))));
            this.toolStripRefresh.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripRefresh.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripRefresh.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownRefresh});
            this.toolStripRefresh.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStripRefresh.Location = new System.Drawing.Point(430, 3);
            this.toolStripRefresh.Margin = new System.Windows.Forms.Padding(3);
            this.toolStripRefresh.Name = "toolStripRefresh";
            this.toolStripRefresh.Padding = new System.Windows.Forms.Padding(0);
            this.toolStripRefresh.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripRefresh.Size = new System.Drawing.Size(87, 23);
            this.toolStripRefresh.TabIndex = 47;
            this.toolStripRefresh.Text = "刷新";
            // 
            // toolStripDropDownRefresh
            // 
            this.toolStripDropDownRefresh.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemLibRefreshPrice,
            this.menuItemExcelRefreshPrice});
            this.toolStripDropDownRefresh.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownRefresh.Image")));
            this.toolStripDropDownRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownRefresh.Name = "toolStripDropDownRefresh";
            this.toolStripDropDownRefresh.Size = new System.Drawing.Size(85, 20);
            this.toolStripDropDownRefresh.Text = "刷新价格";
            // 
            // menuItemLibRefreshPrice
            // 
            this.menuItemLibRefreshPrice.Name = "menuItemLibRefreshPrice";
            this.menuItemLibRefreshPrice.Size = new System.Drawing.Size(294, 22);
            this.menuItemLibRefreshPrice.Text = "导入当前材料库信息价...";
            this.menuItemLibRefreshPrice.Click += new System.EventHandler(this.c1ButtonRefresh_Click);
            // 
            // menuItemExcelRefreshPrice
            // 
            this.menuItemExcelRefreshPrice.Name = "menuItemExcelRefreshPrice";
            this.menuItemExcelRefreshPrice.Size = new System.Drawing.Size(294, 22);
            this.menuItemExcelRefreshPrice.Text = "导入Excel材料价格、单重...（标准格式）";
            this.menuItemExcelRefreshPrice.Click += new System.EventHandler(this.menuItemExcelRefreshPrice_Click);
            // 
            // c1ButtonShowSettlement
            // 
            this.c1ButtonShowSettlement.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonShowSettlement.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonShowSettlement.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonShowSettlement.Image")));
            this.c1ButtonShowSettlement.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonShowSettlement.Location = new System.Drawing.Point(523, 3);
            this.c1ButtonShowSettlement.Name = "c1ButtonShowSettlement";
            this.c1ButtonShowSettlement.Size = new System.Drawing.Size(88, 23);
            this.c1ButtonShowSettlement.TabIndex = 45;
            this.c1ButtonShowSettlement.Text = "显示已列量";
            this.c1ButtonShowSettlement.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonShowSettlement.Click += new System.EventHandler(this.c1ButtonShowSettlement_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.c0FlexGridExtendBelow);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 29);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(818, 169);
            this.panel2.TabIndex = 1;
            // 
            // c0FlexGridExtendBelow
            // 
            this.c0FlexGridExtendBelow.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtendBelow.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtendBelow.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendBelow.ColumnInfo = resources.GetString("c0FlexGridExtendBelow.ColumnInfo");
            this.c0FlexGridExtendBelow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendBelow.ExtendLastCol = true;
            this.c0FlexGridExtendBelow.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtendBelow.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendBelow.Name = "c0FlexGridExtendBelow";
            this.c0FlexGridExtendBelow.Rows.Count = 1;
            this.c0FlexGridExtendBelow.Rows.DefaultSize = 20;
            this.c0FlexGridExtendBelow.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0FlexGridExtendBelow.ShowCellLabels = true;
            this.c0FlexGridExtendBelow.Size = new System.Drawing.Size(818, 169);
            this.c0FlexGridExtendBelow.StyleInfo = resources.GetString("c0FlexGridExtendBelow.StyleInfo");
            this.c0FlexGridExtendBelow.TabIndex = 1;
            this.c0FlexGridExtendBelow.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendBelow_BeforeEdit);
            this.c0FlexGridExtendBelow.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendBelow_AfterEdit);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.c1ButtonLocation);
            this.flowLayoutPanel2.Controls.Add(this.c1ButtonLocationStandardDesign);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(818, 29);
            this.flowLayoutPanel2.TabIndex = 0;
            // 
            // c1ButtonLocation
            // 
            this.c1ButtonLocation.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonLocation.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonLocation.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonLocation.Image")));
            this.c1ButtonLocation.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonLocation.Location = new System.Drawing.Point(3, 3);
            this.c1ButtonLocation.Name = "c1ButtonLocation";
            this.c1ButtonLocation.Size = new System.Drawing.Size(126, 23);
            this.c1ButtonLocation.TabIndex = 20;
            this.c1ButtonLocation.Text = "定位到工程量编辑";
            this.c1ButtonLocation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonLocation.Click += new System.EventHandler(this.c1ButtonLocation_Click);
            // 
            // c1ButtonLocationStandardDesign
            // 
            this.c1ButtonLocationStandardDesign.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonLocationStandardDesign.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonLocationStandardDesign.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonLocationStandardDesign.Image")));
            this.c1ButtonLocationStandardDesign.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonLocationStandardDesign.Location = new System.Drawing.Point(135, 3);
            this.c1ButtonLocationStandardDesign.Name = "c1ButtonLocationStandardDesign";
            this.c1ButtonLocationStandardDesign.Size = new System.Drawing.Size(126, 23);
            this.c1ButtonLocationStandardDesign.TabIndex = 21;
            this.c1ButtonLocationStandardDesign.Text = "定位到组合件取用";
            this.c1ButtonLocationStandardDesign.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonLocationStandardDesign.Click += new System.EventHandler(this.c1ButtonLocationStandardDesign_Click);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.c1DockingTabLeft);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer1);
            this.splitContainer2.Size = new System.Drawing.Size(1071, 618);
            this.splitContainer2.SplitterDistance = 249;
            this.splitContainer2.TabIndex = 31;
            // 
            // c1DockingTabLeft
            // 
            this.c1DockingTabLeft.Controls.Add(this.C1TabControlBuild);
            this.c1DockingTabLeft.Controls.Add(this.C1TabControlInstall);
            this.c1DockingTabLeft.Controls.Add(this.C1TabControlBackout);
            this.c1DockingTabLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTabLeft.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1DockingTabLeft.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTabLeft.Name = "c1DockingTabLeft";
            this.c1DockingTabLeft.Size = new System.Drawing.Size(249, 618);
            this.c1DockingTabLeft.TabIndex = 28;
            this.c1DockingTabLeft.TabsSpacing = 5;
            this.c1DockingTabLeft.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2013;
            this.c1DockingTabLeft.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Blue;
            this.c1DockingTabLeft.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            this.c1DockingTabLeft.SelectedIndexChanged += new System.EventHandler(this.c1DockingTabLeft_SelectedIndexChanged);
            // 
            // C1TabControlBuild
            // 
            this.C1TabControlBuild.Image = ((System.Drawing.Image)(resources.GetObject("C1TabControlBuild.Image")));
            this.C1TabControlBuild.Location = new System.Drawing.Point(1, 25);
            this.C1TabControlBuild.Name = "C1TabControlBuild";
            this.C1TabControlBuild.Size = new System.Drawing.Size(247, 592);
            this.C1TabControlBuild.TabIndex = 0;
            this.C1TabControlBuild.Text = "建筑";
            // 
            // C1TabControlInstall
            // 
            this.C1TabControlInstall.Image = ((System.Drawing.Image)(resources.GetObject("C1TabControlInstall.Image")));
            this.C1TabControlInstall.Location = new System.Drawing.Point(1, 25);
            this.C1TabControlInstall.Name = "C1TabControlInstall";
            this.C1TabControlInstall.Size = new System.Drawing.Size(247, 592);
            this.C1TabControlInstall.TabIndex = 1;
            this.C1TabControlInstall.Text = "安装";
            // 
            // C1TabControlBackout
            // 
            this.C1TabControlBackout.Image = ((System.Drawing.Image)(resources.GetObject("C1TabControlBackout.Image")));
            this.C1TabControlBackout.Location = new System.Drawing.Point(1, 25);
            this.C1TabControlBackout.Name = "C1TabControlBackout";
            this.C1TabControlBackout.Size = new System.Drawing.Size(247, 592);
            this.C1TabControlBackout.TabIndex = 2;
            this.C1TabControlBackout.Text = "拆除";

            // 
            // menuItemBatchNoTaxRate
            // 
            this.menuItemBatchNoTaxRate.Name = "menuItemBatchNoTaxRate";
            this.menuItemBatchNoTaxRate.Size = new System.Drawing.Size(228, 22);
            this.menuItemBatchNoTaxRate.Text = "除税率";
            this.menuItemBatchNoTaxRate.Click += new System.EventHandler(this.menuItemBatchNoTaxRate_Click);
            // 
            // UserControlMaterialAnalysis
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(246)))), ((int)(((byte)(253)))));
            this.Controls.Add(this.splitContainer2);
            this.Name = "UserControlMaterialAnalysis";
            this.Size = new System.Drawing.Size(1071, 618);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabRight)).EndInit();
            this.c1DockingTabRight.ResumeLayout(false);
            this.c1DockingTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendStuff)).EndInit();
            this.c1DockingTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendMachine)).EndInit();
            this.c1DockingTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendMaterial)).EndInit();
            this.contextMenuStripCheck.ResumeLayout(false);
            this.c1DockingTabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendEquipment)).EndInit();
            this.flowLayoutPanelMenu.ResumeLayout(false);
            this.flowLayoutPanelMenu.PerformLayout();
            this.toolStripMenu.ResumeLayout(false);
            this.toolStripMenu.PerformLayout();
            this.toolStripExport.ResumeLayout(false);
            this.toolStripExport.PerformLayout();
            this.toolStripRefresh.ResumeLayout(false);
            this.toolStripRefresh.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendBelow)).EndInit();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabLeft)).EndInit();
            this.c1DockingTabLeft.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
