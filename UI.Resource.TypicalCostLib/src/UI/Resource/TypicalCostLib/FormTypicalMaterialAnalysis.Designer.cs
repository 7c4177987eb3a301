namespace UI.Resource.TypicalCostLib
{
    partial class FormTypicalMaterialAnalysis
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTypicalMaterialAnalysis));
            this.contextMenuStripCheck = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemReplaceMaterial = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.c1DockingTabRight = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage3 = new C1.Win.C1Command.C1DockingTabPage();
            this.c0FlexGridExtendMaterial = new Base.CustomControls.C0FlexGridExtend();
            this.c1DockingTabPage4 = new C1.Win.C1Command.C1DockingTabPage();
            this.c0FlexGridExtendEquipment = new Base.CustomControls.C0FlexGridExtend();
            this.flowLayoutPanelMenu = new System.Windows.Forms.FlowLayoutPanel();
            this.c1ButtonUndo = new Base.CustomControls.GradientButton();
            this.c1ButtonRedo = new Base.CustomControls.GradientButton();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxColumnFilter = new Base.CustomControls.ComboBoxExtend();
            this.toolStripMenu = new System.Windows.Forms.ToolStrip();
            this.dropDownButtonBatchSet = new System.Windows.Forms.ToolStripDropDownButton();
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
            this.MenuItemSetTenderLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.textBoxFind = new System.Windows.Forms.TextBox();
            this.c1ButtonFind = new Base.CustomControls.GradientButton();
            this.contextMenuStripCheck.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabRight)).BeginInit();
            this.c1DockingTabRight.SuspendLayout();
            this.c1DockingTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendMaterial)).BeginInit();
            this.c1DockingTabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendEquipment)).BeginInit();
            this.flowLayoutPanelMenu.SuspendLayout();
            this.toolStripMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStripCheck
            // 
            this.contextMenuStripCheck.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemReplaceMaterial});
            this.contextMenuStripCheck.Name = "contextMenuStripCheck";
            this.contextMenuStripCheck.Size = new System.Drawing.Size(143, 26);
            // 
            // ToolStripMenuItemReplaceMaterial
            // 
            this.ToolStripMenuItemReplaceMaterial.Name = "ToolStripMenuItemReplaceMaterial";
            this.ToolStripMenuItemReplaceMaterial.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuItemReplaceMaterial.Text = "替换材料设备";
            this.ToolStripMenuItemReplaceMaterial.Click += new System.EventHandler(this.ToolStripMenuItemReplaceMaterial_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.c1DockingTabRight);
            this.panel1.Controls.Add(this.flowLayoutPanelMenu);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(975, 632);
            this.panel1.TabIndex = 1;
            // 
            // c1DockingTabRight
            // 
            this.c1DockingTabRight.Controls.Add(this.c1DockingTabPage3);
            this.c1DockingTabRight.Controls.Add(this.c1DockingTabPage4);
            this.c1DockingTabRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTabRight.Location = new System.Drawing.Point(0, 29);
            this.c1DockingTabRight.Margin = new System.Windows.Forms.Padding(0);
            this.c1DockingTabRight.Name = "c1DockingTabRight";
            this.c1DockingTabRight.Size = new System.Drawing.Size(975, 603);
            this.c1DockingTabRight.TabIndex = 32;
            this.c1DockingTabRight.TabsSpacing = 5;
            this.c1DockingTabRight.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
            this.c1DockingTabRight.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTabRight.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTabRight.SelectedIndexChanged += new System.EventHandler(this.c1DockingTabRight_SelectedIndexChanged);
            // 
            // c1DockingTabPage3
            // 
            this.c1DockingTabPage3.Controls.Add(this.c0FlexGridExtendMaterial);
            this.c1DockingTabPage3.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPage3.Image")));
            this.c1DockingTabPage3.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage3.Name = "c1DockingTabPage3";
            this.c1DockingTabPage3.Size = new System.Drawing.Size(973, 577);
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
            this.c0FlexGridExtendMaterial.Size = new System.Drawing.Size(973, 577);
            this.c0FlexGridExtendMaterial.StyleInfo = resources.GetString("c0FlexGridExtendMaterial.StyleInfo");
            this.c0FlexGridExtendMaterial.TabIndex = 1;
            this.c0FlexGridExtendMaterial.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendRight_BeforeEdit);
            this.c0FlexGridExtendMaterial.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendRight_AfterEdit);
            // 
            // c1DockingTabPage4
            // 
            this.c1DockingTabPage4.Controls.Add(this.c0FlexGridExtendEquipment);
            this.c1DockingTabPage4.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPage4.Image")));
            this.c1DockingTabPage4.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage4.Name = "c1DockingTabPage4";
            this.c1DockingTabPage4.Size = new System.Drawing.Size(973, 577);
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
            this.c0FlexGridExtendEquipment.Size = new System.Drawing.Size(973, 577);
            this.c0FlexGridExtendEquipment.StyleInfo = resources.GetString("c0FlexGridExtendEquipment.StyleInfo");
            this.c0FlexGridExtendEquipment.TabIndex = 1;
            this.c0FlexGridExtendEquipment.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendRight_BeforeEdit);
            this.c0FlexGridExtendEquipment.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendRight_AfterEdit);
            // 
            // flowLayoutPanelMenu
            // 
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonUndo);
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonRedo);
            this.flowLayoutPanelMenu.Controls.Add(this.label1);
            this.flowLayoutPanelMenu.Controls.Add(this.comboBoxColumnFilter);
            this.flowLayoutPanelMenu.Controls.Add(this.toolStripMenu);
            this.flowLayoutPanelMenu.Controls.Add(this.textBoxFind);
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonFind);
            this.flowLayoutPanelMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelMenu.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelMenu.Name = "flowLayoutPanelMenu";
            this.flowLayoutPanelMenu.Size = new System.Drawing.Size(975, 29);
            this.flowLayoutPanelMenu.TabIndex = 1;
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
            this.toolStripMenu.Size = new System.Drawing.Size(87, 23);
            this.toolStripMenu.TabIndex = 35;
            this.toolStripMenu.Text = "toolStrip1";
            // 
            // dropDownButtonBatchSet
            // 
            this.dropDownButtonBatchSet.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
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
            this.MenuItemSetTenderLevel});
            this.dropDownButtonBatchSet.Image = ((System.Drawing.Image)(resources.GetObject("dropDownButtonBatchSet.Image")));
            this.dropDownButtonBatchSet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dropDownButtonBatchSet.Name = "dropDownButtonBatchSet";
            this.dropDownButtonBatchSet.Size = new System.Drawing.Size(85, 20);
            this.dropDownButtonBatchSet.Text = "批量设置";
            // 
            // menuItemBatchSetProvider
            // 
            this.menuItemBatchSetProvider.Name = "menuItemBatchSetProvider";
            this.menuItemBatchSetProvider.Size = new System.Drawing.Size(136, 22);
            this.menuItemBatchSetProvider.Text = "供应方";
            this.menuItemBatchSetProvider.Click += new System.EventHandler(this.menuItemBatchSetProvider_Click);
            // 
            // menuItemBatchSetTaxType
            // 
            this.menuItemBatchSetTaxType.Name = "menuItemBatchSetTaxType";
            this.menuItemBatchSetTaxType.Size = new System.Drawing.Size(136, 22);
            this.menuItemBatchSetTaxType.Text = "计税类型";
            this.menuItemBatchSetTaxType.Click += new System.EventHandler(this.menuItemBatchSetTaxType_Click);
            // 
            // menuItemBatchSetTransportType
            // 
            this.menuItemBatchSetTransportType.Name = "menuItemBatchSetTransportType";
            this.menuItemBatchSetTransportType.Size = new System.Drawing.Size(136, 22);
            this.menuItemBatchSetTransportType.Text = "运输类型";
            this.menuItemBatchSetTransportType.Click += new System.EventHandler(this.menuItemBatchSetTransportType_Click);
            // 
            // menuItemBatchSetWeight
            // 
            this.menuItemBatchSetWeight.Name = "menuItemBatchSetWeight";
            this.menuItemBatchSetWeight.Size = new System.Drawing.Size(136, 22);
            this.menuItemBatchSetWeight.Text = "单重";
            this.menuItemBatchSetWeight.Click += new System.EventHandler(this.menuItemBatchSetWeight_Click);
            // 
            // menuItemBatchSetTransportRate
            // 
            this.menuItemBatchSetTransportRate.Name = "menuItemBatchSetTransportRate";
            this.menuItemBatchSetTransportRate.Size = new System.Drawing.Size(136, 22);
            this.menuItemBatchSetTransportRate.Text = "运杂费率";
            this.menuItemBatchSetTransportRate.Click += new System.EventHandler(this.menuItemBatchSetTransportRate_Click);
            // 
            // menuItemBatchSetWastage
            // 
            this.menuItemBatchSetWastage.Name = "menuItemBatchSetWastage";
            this.menuItemBatchSetWastage.Size = new System.Drawing.Size(136, 22);
            this.menuItemBatchSetWastage.Text = "损耗率";
            this.menuItemBatchSetWastage.Click += new System.EventHandler(this.menuItemBatchSetWastage_Click);
            // 
            // menuItemBatchSetPackRate
            // 
            this.menuItemBatchSetPackRate.Name = "menuItemBatchSetPackRate";
            this.menuItemBatchSetPackRate.Size = new System.Drawing.Size(136, 22);
            this.menuItemBatchSetPackRate.Text = "包装系数";
            this.menuItemBatchSetPackRate.Click += new System.EventHandler(this.menuItemBatchSetPackRate_Click);
            // 
            // menuItemBatchSetTranPortFee
            // 
            this.menuItemBatchSetTranPortFee.Name = "menuItemBatchSetTranPortFee";
            this.menuItemBatchSetTranPortFee.Size = new System.Drawing.Size(136, 22);
            this.menuItemBatchSetTranPortFee.Text = "配送费";
            this.menuItemBatchSetTranPortFee.Click += new System.EventHandler(this.menuItemBatchSetTranPortFee_Click);
            // 
            // menuItemBatchSetCustodyFee
            // 
            this.menuItemBatchSetCustodyFee.Name = "menuItemBatchSetCustodyFee";
            this.menuItemBatchSetCustodyFee.Size = new System.Drawing.Size(136, 22);
            this.menuItemBatchSetCustodyFee.Text = "采保费";
            this.menuItemBatchSetCustodyFee.Click += new System.EventHandler(this.menuItemBatchSetCustodyFee_Click);
            // 
            // menuItemBatchSetSafeKeepingFee
            // 
            this.menuItemBatchSetSafeKeepingFee.Name = "menuItemBatchSetSafeKeepingFee";
            this.menuItemBatchSetSafeKeepingFee.Size = new System.Drawing.Size(136, 22);
            this.menuItemBatchSetSafeKeepingFee.Text = "卸车保管费";
            this.menuItemBatchSetSafeKeepingFee.Click += new System.EventHandler(this.menuItemBatchSetSafeKeepingFee_Click);
            // 
            // menuItemBatchSetPictureID
            // 
            this.menuItemBatchSetPictureID.Name = "menuItemBatchSetPictureID";
            this.menuItemBatchSetPictureID.Size = new System.Drawing.Size(136, 22);
            this.menuItemBatchSetPictureID.Text = "图号";
            this.menuItemBatchSetPictureID.Click += new System.EventHandler(this.menuItemBatchSetPictureID_Click);
            // 
            // MenuItemSetTenderLevel
            // 
            this.MenuItemSetTenderLevel.Name = "MenuItemSetTenderLevel";
            this.MenuItemSetTenderLevel.Size = new System.Drawing.Size(136, 22);
            this.MenuItemSetTenderLevel.Text = "招标级别";
            this.MenuItemSetTenderLevel.Click += new System.EventHandler(this.MenuItemSetTenderLevel_Click);
            // 
            // textBoxFind
            // 
            this.textBoxFind.Location = new System.Drawing.Point(306, 3);
            this.textBoxFind.Name = "textBoxFind";
            this.textBoxFind.Size = new System.Drawing.Size(149, 21);
            this.textBoxFind.TabIndex = 44;
            // 
            // c1ButtonFind
            // 
            this.c1ButtonFind.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonFind.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonFind.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonFind.Image")));
            this.c1ButtonFind.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonFind.Location = new System.Drawing.Point(461, 3);
            this.c1ButtonFind.Name = "c1ButtonFind";
            this.c1ButtonFind.Size = new System.Drawing.Size(52, 23);
            this.c1ButtonFind.TabIndex = 45;
            this.c1ButtonFind.Text = "查找";
            this.c1ButtonFind.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonFind.UseVisualStyleBackColor = true;
            this.c1ButtonFind.Click += new System.EventHandler(this.c1ButtonFind_Click);
            // 
            // FormTypicalMaterialAnalysis
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(246)))), ((int)(((byte)(253)))));
            this.ClientSize = new System.Drawing.Size(975, 632);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormTypicalMaterialAnalysis";
            this.Text = "主材设备汇总";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormTypicalMaterialAnalysis_FormClosed);
            this.contextMenuStripCheck.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabRight)).EndInit();
            this.c1DockingTabRight.ResumeLayout(false);
            this.c1DockingTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendMaterial)).EndInit();
            this.c1DockingTabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendEquipment)).EndInit();
            this.flowLayoutPanelMenu.ResumeLayout(false);
            this.flowLayoutPanelMenu.PerformLayout();
            this.toolStripMenu.ResumeLayout(false);
            this.toolStripMenu.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ContextMenuStrip contextMenuStripCheck;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemReplaceMaterial;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelMenu;
        private Base.CustomControls.GradientButton c1ButtonUndo;
        private Base.CustomControls.GradientButton c1ButtonRedo;
        private System.Windows.Forms.Label label1;
        private Base.CustomControls.ComboBoxExtend comboBoxColumnFilter;
        private System.Windows.Forms.ToolStrip toolStripMenu;
        private System.Windows.Forms.ToolStripDropDownButton dropDownButtonBatchSet;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSetProvider;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSetTaxType;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSetTransportType;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSetWeight;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSetTransportRate;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSetWastage;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSetPackRate;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSetTranPortFee;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSetCustodyFee;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSetSafeKeepingFee;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSetPictureID;
        private C1.Win.C1Command.C1DockingTab c1DockingTabRight;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage3;
        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendMaterial;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage4;
        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendEquipment;
        private System.Windows.Forms.TextBox textBoxFind;
        private Base.CustomControls.GradientButton c1ButtonFind;
        private System.Windows.Forms.ToolStripMenuItem MenuItemSetTenderLevel;
    }
}
