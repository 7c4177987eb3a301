namespace Tool.SearchTool
{
    partial class UserControlSearch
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlSearch));
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelRight = new System.Windows.Forms.Panel();
            this.panelRightBottom = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.c0FlexGridProjectList = new Base.CustomControls.C0FlexGridExtend();
            this.panel1 = new System.Windows.Forms.Panel();
            this.c1FlexGridDetailList = new Base.CustomControls.C0FlexGridExtend();
            this.panelRightTop = new System.Windows.Forms.FlowLayoutPanel();
            this.c1ButtonLocationQuantity = new C1.Win.C1Input.C1Button();
            this.c1ButtonLoaclStandard = new C1.Win.C1Input.C1Button();
            this.c1HelperButton1 = new Base.CustomControls.C1HelperButton();
            this.splitterLeft = new System.Windows.Forms.Splitter();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.buttonSearch = new Base.CustomControls.C1ButtonExtendOK();
            this.textBoxSearchInfo = new System.Windows.Forms.TextBox();
            this.comboBoxCatalogPath = new Base.CustomControls.ComboBoxExtend();
            this.comboBoxQuantity = new Base.CustomControls.ComboBoxExtend();
            this.comboBoxProjectType = new Base.CustomControls.ComboBoxExtend();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxKey = new System.Windows.Forms.TextBox();
            this.progressBarSearch = new System.Windows.Forms.ProgressBar();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.menuUndo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemReplaceMeterial = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemAllUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.panelBottom.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.panelRightBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridProjectList)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridDetailList)).BeginInit();
            this.panelRightTop.SuspendLayout();
            this.panelLeft.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.menuUndo.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.panelRight);
            this.panelBottom.Controls.Add(this.splitterLeft);
            this.panelBottom.Controls.Add(this.panelLeft);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottom.Location = new System.Drawing.Point(0, 0);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(827, 563);
            this.panelBottom.TabIndex = 4;
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.panelRightBottom);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRight.Location = new System.Drawing.Point(274, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(553, 563);
            this.panelRight.TabIndex = 26;
            // 
            // panelRightBottom
            // 
            this.panelRightBottom.Controls.Add(this.splitContainer1);
            this.panelRightBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRightBottom.Location = new System.Drawing.Point(0, 0);
            this.panelRightBottom.Name = "panelRightBottom";
            this.panelRightBottom.Size = new System.Drawing.Size(553, 563);
            this.panelRightBottom.TabIndex = 29;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.FromArgb(216, 225, 238);
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.c0FlexGridProjectList);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Panel2.Controls.Add(this.panelRightTop);
            this.splitContainer1.Size = new System.Drawing.Size(553, 563);
            this.splitContainer1.SplitterDistance = 187;
            this.splitContainer1.TabIndex = 0;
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
            this.c0FlexGridProjectList.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridProjectList.Name = "c0FlexGridProjectList";
            this.c0FlexGridProjectList.Rows.Count = 1;
            this.c0FlexGridProjectList.Rows.DefaultSize = 20;
            this.c0FlexGridProjectList.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0FlexGridProjectList.ShowCellLabels = true;
            this.c0FlexGridProjectList.Size = new System.Drawing.Size(553, 187);
            this.c0FlexGridProjectList.StyleInfo = resources.GetString("c0FlexGridProjectList.StyleInfo");
            this.c0FlexGridProjectList.TabIndex = 1;
            this.c0FlexGridProjectList.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridProjectList_AfterEdit);
            this.c0FlexGridProjectList.Click += new System.EventHandler(this.c0FlexGridProjectList_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.c1FlexGridDetailList);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 29);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(553, 343);
            this.panel1.TabIndex = 34;
            // 
            // c1FlexGridDetailList
            // 
            this.c1FlexGridDetailList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridDetailList.BackColor = System.Drawing.Color.White;
            this.c1FlexGridDetailList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridDetailList.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:28;}\t";
            this.c1FlexGridDetailList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridDetailList.ExtendLastCol = true;
            this.c1FlexGridDetailList.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridDetailList.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridDetailList.Name = "c1FlexGridDetailList";
            this.c1FlexGridDetailList.Rows.Count = 1;
            this.c1FlexGridDetailList.Rows.DefaultSize = 20;
            this.c1FlexGridDetailList.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridDetailList.ShowCellLabels = true;
            this.c1FlexGridDetailList.Size = new System.Drawing.Size(553, 343);
            this.c1FlexGridDetailList.StyleInfo = resources.GetString("c1FlexGridDetailList.StyleInfo");
            this.c1FlexGridDetailList.TabIndex = 1;
            // 
            // panelRightTop
            // 
            this.panelRightTop.BackColor = System.Drawing.Color.FromArgb(239, 246, 253);
            this.panelRightTop.Controls.Add(this.c1ButtonLocationQuantity);
            this.panelRightTop.Controls.Add(this.c1ButtonLoaclStandard);
            this.panelRightTop.Controls.Add(this.c1HelperButton1);
            this.panelRightTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelRightTop.Location = new System.Drawing.Point(0, 0);
            this.panelRightTop.Name = "panelRightTop";
            this.panelRightTop.Size = new System.Drawing.Size(553, 29);
            this.panelRightTop.TabIndex = 33;
            // 
            // c1ButtonLocationQuantity
            // 
            this.c1ButtonLocationQuantity.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonLocationQuantity.Image")));
            this.c1ButtonLocationQuantity.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonLocationQuantity.Location = new System.Drawing.Point(3, 3);
            this.c1ButtonLocationQuantity.Name = "c1ButtonLocationQuantity";
            this.c1ButtonLocationQuantity.Size = new System.Drawing.Size(125, 22);
            this.c1ButtonLocationQuantity.TabIndex = 54;
            this.c1ButtonLocationQuantity.Text = "定位到工程量编辑";
            this.c1ButtonLocationQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonLocationQuantity.UseVisualStyleBackColor = true;
            this.c1ButtonLocationQuantity.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonLocationQuantity.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonLocationQuantity.Click += new System.EventHandler(this.c1ButtonLocationQuantity_Click);
            // 
            // c1ButtonLoaclStandard
            // 
            this.c1ButtonLoaclStandard.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonLoaclStandard.Image")));
            this.c1ButtonLoaclStandard.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonLoaclStandard.Location = new System.Drawing.Point(134, 3);
            this.c1ButtonLoaclStandard.Name = "c1ButtonLoaclStandard";
            this.c1ButtonLoaclStandard.Size = new System.Drawing.Size(136, 22);
            this.c1ButtonLoaclStandard.TabIndex = 55;
            this.c1ButtonLoaclStandard.Text = "定位到标准设计录入";
            this.c1ButtonLoaclStandard.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonLoaclStandard.UseVisualStyleBackColor = true;
            this.c1ButtonLoaclStandard.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonLoaclStandard.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonLoaclStandard.Click += new System.EventHandler(this.c1ButtonLoaclStandard_Click);
            // 
            // c1HelperButton1
            // 
            this.c1HelperButton1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1HelperButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1HelperButton1.Location = new System.Drawing.Point(276, 8);
            this.c1HelperButton1.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
            this.c1HelperButton1.ModuleName = "BachReplaceMaterial";
            this.c1HelperButton1.Name = "c1HelperButton1";
            this.c1HelperButton1.Size = new System.Drawing.Size(61, 17);
            this.c1HelperButton1.TabIndex = 67;
            this.c1HelperButton1.TabStop = true;
            this.c1HelperButton1.Text = "使用说明";
            // 
            // splitterLeft
            // 
            this.splitterLeft.BackColor = System.Drawing.Color.FromArgb(216, 225, 238);
            this.splitterLeft.Location = new System.Drawing.Point(266, 0);
            this.splitterLeft.Name = "splitterLeft";
            this.splitterLeft.Size = new System.Drawing.Size(8, 563);
            this.splitterLeft.TabIndex = 25;
            this.splitterLeft.TabStop = false;
            // 
            // panelLeft
            // 
            this.panelLeft.BackColor = System.Drawing.Color.FromArgb(102, 137, 221);
            this.panelLeft.Controls.Add(this.panel2);
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(0, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(266, 563);
            this.panelLeft.TabIndex = 24;
            this.panelLeft.SizeChanged += new System.EventHandler(this.panelLeft_SizeChanged);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(102, 137, 221);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(271, 563);
            this.panel2.TabIndex = 61;
            // 
            // panel3
            // 
            this.panel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage")));
            this.panel3.Controls.Add(this.buttonSearch);
            this.panel3.Controls.Add(this.textBoxSearchInfo);
            this.panel3.Controls.Add(this.comboBoxCatalogPath);
            this.panel3.Controls.Add(this.comboBoxQuantity);
            this.panel3.Controls.Add(this.comboBoxProjectType);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.textBoxKey);
            this.panel3.Controls.Add(this.progressBarSearch);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Location = new System.Drawing.Point(3, 155);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(250, 323);
            this.panel3.TabIndex = 60;
            // 
            // buttonSearch
            // 
            this.buttonSearch.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonSearch.Image = ((System.Drawing.Image)(resources.GetObject("buttonSearch.Image")));
            this.buttonSearch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSearch.Location = new System.Drawing.Point(173, 141);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(61, 21);
            this.buttonSearch.TabIndex = 12;
            this.buttonSearch.Text = "搜 索";
            this.buttonSearch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonSearch.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // textBoxSearchInfo
            // 
            this.textBoxSearchInfo.BackColor = System.Drawing.Color.FromArgb(214, 223, 247);
            this.textBoxSearchInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxSearchInfo.Font = new System.Drawing.Font("宋体", 9F);
            this.textBoxSearchInfo.Location = new System.Drawing.Point(21, 168);
            this.textBoxSearchInfo.Multiline = true;
            this.textBoxSearchInfo.Name = "textBoxSearchInfo";
            this.textBoxSearchInfo.Size = new System.Drawing.Size(213, 65);
            this.textBoxSearchInfo.TabIndex = 59;
            // 
            // comboBoxCatalogPath
            // 
            this.comboBoxCatalogPath.FormattingEnabled = true;
            this.comboBoxCatalogPath.Location = new System.Drawing.Point(90, 96);
            this.comboBoxCatalogPath.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.comboBoxCatalogPath.Name = "comboBoxCatalogPath";
            this.comboBoxCatalogPath.Size = new System.Drawing.Size(144, 20);
            this.comboBoxCatalogPath.TabIndex = 56;
            this.comboBoxCatalogPath.SelectedIndexChanged += new System.EventHandler(this.c1Combo_TextChanged);
            // 
            // comboBoxQuantity
            // 
            this.comboBoxQuantity.FormattingEnabled = true;
            this.comboBoxQuantity.Location = new System.Drawing.Point(90, 41);
            this.comboBoxQuantity.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.comboBoxQuantity.Name = "comboBoxQuantity";
            this.comboBoxQuantity.Size = new System.Drawing.Size(144, 20);
            this.comboBoxQuantity.TabIndex = 56;
            this.comboBoxQuantity.SelectedIndexChanged += new System.EventHandler(this.c1Combo_TextChanged);
            // 
            // comboBoxProjectType
            // 
            this.comboBoxProjectType.FormattingEnabled = true;
            this.comboBoxProjectType.Location = new System.Drawing.Point(90, 14);
            this.comboBoxProjectType.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.comboBoxProjectType.Name = "comboBoxProjectType";
            this.comboBoxProjectType.Size = new System.Drawing.Size(144, 20);
            this.comboBoxProjectType.TabIndex = 57;
            this.comboBoxProjectType.SelectedIndexChanged += new System.EventHandler(this.c1Combo_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(7, 99);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 3;
            this.label3.Text = "搜索文件夹：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(19, 71);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "搜索条件：";
            // 
            // textBoxKey
            // 
            this.textBoxKey.Location = new System.Drawing.Point(90, 68);
            this.textBoxKey.Name = "textBoxKey";
            this.textBoxKey.Size = new System.Drawing.Size(144, 21);
            this.textBoxKey.TabIndex = 2;
            this.textBoxKey.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxKey_KeyUp);
            // 
            // progressBarSearch
            // 
            this.progressBarSearch.BackColor = System.Drawing.Color.White;
            this.progressBarSearch.Location = new System.Drawing.Point(21, 121);
            this.progressBarSearch.Name = "progressBarSearch";
            this.progressBarSearch.Size = new System.Drawing.Size(213, 14);
            this.progressBarSearch.TabIndex = 2;
            this.progressBarSearch.Value = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(7, 44);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 3;
            this.label5.Text = "工程量类型：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(19, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "工程类型：";
            // 
            // menuUndo
            // 
            this.menuUndo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemReplaceMeterial,
            this.menuItemUndo,
            this.menuItemAllUndo});
            this.menuUndo.Name = "materialDetailMenuStrip";
            this.menuUndo.Size = new System.Drawing.Size(227, 92);
            this.menuUndo.Opening += new System.ComponentModel.CancelEventHandler(this.UndoMenuStrip_Opening);
            // 
            // menuItemReplaceMeterial
            // 
            this.menuItemReplaceMeterial.Image = ((System.Drawing.Image)(resources.GetObject("menuItemReplaceMeterial.Image")));
            this.menuItemReplaceMeterial.Name = "menuItemReplaceMeterial";
            this.menuItemReplaceMeterial.Size = new System.Drawing.Size(226, 22);
            this.menuItemReplaceMeterial.Text = "快速替换[所选工程当前材料]";
            this.menuItemReplaceMeterial.Click += new System.EventHandler(this.menuItemBatchReplaceMaterial_Click);
            // 
            // menuItemUndo
            // 
            this.menuItemUndo.Name = "menuItemUndo";
            this.menuItemUndo.Size = new System.Drawing.Size(226, 22);
            this.menuItemUndo.Text = "单步撤销";
            this.menuItemUndo.Click += new System.EventHandler(this.menuItemUndo_Click);
            // 
            // menuItemAllUndo
            // 
            this.menuItemAllUndo.Name = "menuItemAllUndo";
            this.menuItemAllUndo.Size = new System.Drawing.Size(226, 22);
            this.menuItemAllUndo.Text = "全部撤销";
            this.menuItemAllUndo.Click += new System.EventHandler(this.MenuItemAllUndo_Click);
            // 
            // UserControlSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelBottom);
            this.Name = "UserControlSearch";
            this.Size = new System.Drawing.Size(827, 563);
            this.Load += new System.EventHandler(this.UserControlSearch_Load);
            this.panelBottom.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.panelRightBottom.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridProjectList)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridDetailList)).EndInit();
            this.panelRightTop.ResumeLayout(false);
            this.panelLeft.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.menuUndo.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Panel panelRightBottom;
        private System.Windows.Forms.Splitter splitterLeft;
        private System.Windows.Forms.Panel panelLeft;
        private Base.CustomControls.ComboBoxExtend comboBoxProjectType;
        private Base.CustomControls.ComboBoxExtend comboBoxQuantity;
        private Base.CustomControls.ComboBoxExtend comboBoxCatalogPath;
        private Base.CustomControls.C1ButtonExtendOK buttonSearch;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxKey;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Base.CustomControls.C0FlexGridExtend c0FlexGridProjectList;
        private System.Windows.Forms.FlowLayoutPanel panelRightTop;
        private C1.Win.C1Input.C1Button c1ButtonLocationQuantity;
        private C1.Win.C1Input.C1Button c1ButtonLoaclStandard;
        private System.Windows.Forms.Panel panel1;
        private Base.CustomControls.C0FlexGridExtend c1FlexGridDetailList;
        private System.Windows.Forms.ContextMenuStrip menuUndo;
        private System.Windows.Forms.ToolStripMenuItem menuItemUndo;
        private Base.CustomControls.C1HelperButton c1HelperButton1;
        private System.Windows.Forms.ToolStripMenuItem menuItemAllUndo;
        private System.Windows.Forms.ToolStripMenuItem menuItemReplaceMeterial;
        private System.Windows.Forms.TextBox textBoxSearchInfo;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ProgressBar progressBarSearch;
        private System.Windows.Forms.Panel panel2;
    }
}
