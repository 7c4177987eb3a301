using Base.CustomControls;
using Model.ResourceModel;

namespace UI.Resource.StandardDesignLib
{
    partial class UserControlStandardDesignSelectList
    {
        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlStandardDesignSelectList));
            this.c1FlexGridChapterTree = new Base.CustomControls.C0FlexGridExtend();
            this.panel1 = new System.Windows.Forms.Panel();
            this.c1DockingTabExtendCatalog = new Base.CustomControls.C1DockingTabExtend();
            this.c1DockingTabPageTree = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPageFind = new C1.Win.C1Command.C1DockingTabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.c1FlexGridChapterList = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel4 = new System.Windows.Forms.Panel();
            this.c1ButtonExtendSearch = new Base.CustomControls.GradientButton();
            this.c1ButtonExtendGoTo = new Base.CustomControls.GradientButton();
            this.c1ButtonExtendFind = new Base.CustomControls.GradientButton();
            this.textBoxCondition = new System.Windows.Forms.TextBox();
            this.splitterLeft = new System.Windows.Forms.Splitter();
            this.panel2 = new System.Windows.Forms.Panel();
            this.c1FlexGridList = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridChapterTree)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabExtendCatalog)).BeginInit();
            this.c1DockingTabExtendCatalog.SuspendLayout();
            this.c1DockingTabPageTree.SuspendLayout();
            this.c1DockingTabPageFind.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridChapterList)).BeginInit();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridList)).BeginInit();
            this.SuspendLayout();
            // 
            // c1FlexGridChapterTree
            // 
            this.c1FlexGridChapterTree.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridChapterTree.BackColor = System.Drawing.Color.White;
            this.c1FlexGridChapterTree.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridChapterTree.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:28;}\t1{Visible:False;}\t2{Visible:False;}\t3{Visible:False;}\t4{Visible:False;}\t5{Visible:False;}\t6{Visible:False;}\t7{Visible:False;}\t8{Visible:False;}\t9{Visible:False;}\t";
            this.c1FlexGridChapterTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridChapterTree.ExtendLastCol = true;
            this.c1FlexGridChapterTree.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridChapterTree.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridChapterTree.Name = "c1FlexGridChapterTree";
            this.c1FlexGridChapterTree.Rows.Count = 10;
            this.c1FlexGridChapterTree.Rows.DefaultSize = 20;
            this.c1FlexGridChapterTree.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridChapterTree.ShowCellLabels = true;
            this.c1FlexGridChapterTree.Size = new System.Drawing.Size(238, 258);
            this.c1FlexGridChapterTree.StyleInfo = resources.GetString("c1FlexGridChapterTree.StyleInfo");
            this.c1FlexGridChapterTree.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.c1DockingTabExtendCatalog);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 284);
            this.panel1.TabIndex = 33;
            // 
            // c1DockingTabExtendCatalog
            // 
            this.c1DockingTabExtendCatalog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c1DockingTabExtendCatalog.Controls.Add(this.c1DockingTabPageTree);
            this.c1DockingTabExtendCatalog.Controls.Add(this.c1DockingTabPageFind);
            this.c1DockingTabExtendCatalog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTabExtendCatalog.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1DockingTabExtendCatalog.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTabExtendCatalog.Name = "c1DockingTabExtendCatalog";
            this.c1DockingTabExtendCatalog.Size = new System.Drawing.Size(240, 284);
            this.c1DockingTabExtendCatalog.TabIndex = 2;
            this.c1DockingTabExtendCatalog.TabsSpacing = 5;
            this.c1DockingTabExtendCatalog.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2010;
            this.c1DockingTabExtendCatalog.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTabExtendCatalog.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTabExtendCatalog.SelectedIndexChanged += new System.EventHandler(this.c1DockingTabExtendCatalog_SelectedIndexChanged);
            // 
            // c1DockingTabPageTree
            // 
            this.c1DockingTabPageTree.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(211)))), ((int)(((byte)(238)))));
            this.c1DockingTabPageTree.Controls.Add(this.c1FlexGridChapterTree);
            this.c1DockingTabPageTree.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageTree.Name = "c1DockingTabPageTree";
            this.c1DockingTabPageTree.Size = new System.Drawing.Size(238, 258);
            this.c1DockingTabPageTree.TabIndex = 0;
            this.c1DockingTabPageTree.Text = "导航";
            // 
            // c1DockingTabPageFind
            // 
            this.c1DockingTabPageFind.Controls.Add(this.panel3);
            this.c1DockingTabPageFind.Controls.Add(this.panel4);
            this.c1DockingTabPageFind.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageFind.Name = "c1DockingTabPageFind";
            this.c1DockingTabPageFind.Size = new System.Drawing.Size(238, 258);
            this.c1DockingTabPageFind.TabIndex = 1;
            this.c1DockingTabPageFind.Text = "搜索";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.c1FlexGridChapterList);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 29);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(238, 229);
            this.panel3.TabIndex = 1;
            // 
            // c1FlexGridChapterList
            // 
            this.c1FlexGridChapterList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridChapterList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridChapterList.ColumnInfo = "10,1,0,0,0,100,Columns:0{AllowSorting:False;Visible:False;AllowEditing:False;}\t1{AllowSorting:False;Visible:False;AllowDragging:False;AllowEditing:False;}\t";
            this.c1FlexGridChapterList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridChapterList.ExtendLastCol = true;
            this.c1FlexGridChapterList.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridChapterList.Name = "c1FlexGridChapterList";
            this.c1FlexGridChapterList.Rows.DefaultSize = 20;
            this.c1FlexGridChapterList.Size = new System.Drawing.Size(238, 229);
            this.c1FlexGridChapterList.StyleInfo = resources.GetString("c1FlexGridChapterList.StyleInfo");
            this.c1FlexGridChapterList.TabIndex = 1;
            this.c1FlexGridChapterList.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Blue;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.White;
            this.panel4.Controls.Add(this.c1ButtonExtendSearch);
            this.panel4.Controls.Add(this.c1ButtonExtendGoTo);
            this.panel4.Controls.Add(this.c1ButtonExtendFind);
            this.panel4.Controls.Add(this.textBoxCondition);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(238, 29);
            this.panel4.TabIndex = 0;
            // 
            // c1ButtonExtendSearch
            // 
            this.c1ButtonExtendSearch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonExtendSearch.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendSearch.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonExtendSearch.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendSearch.Image")));
            this.c1ButtonExtendSearch.Location = new System.Drawing.Point(174, 5);
            this.c1ButtonExtendSearch.Name = "c1ButtonExtendSearch";
            this.c1ButtonExtendSearch.Size = new System.Drawing.Size(22, 21);
            this.c1ButtonExtendSearch.TabIndex = 3;
            this.c1ButtonExtendSearch.Click += new System.EventHandler(this.c1ButtonExtendSearch_Click);
            // 
            // c1ButtonExtendGoTo
            // 
            this.c1ButtonExtendGoTo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonExtendGoTo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendGoTo.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonExtendGoTo.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendGoTo.Image")));
            this.c1ButtonExtendGoTo.Location = new System.Drawing.Point(197, 5);
            this.c1ButtonExtendGoTo.Name = "c1ButtonExtendGoTo";
            this.c1ButtonExtendGoTo.Size = new System.Drawing.Size(22, 21);
            this.c1ButtonExtendGoTo.TabIndex = 2;
            this.c1ButtonExtendGoTo.Click += new System.EventHandler(this.c1ButtonExtendGoTo_Click);
            // 
            // c1ButtonExtendFind
            // 
            this.c1ButtonExtendFind.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonExtendFind.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendFind.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonExtendFind.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendFind.Image")));
            this.c1ButtonExtendFind.Location = new System.Drawing.Point(151, 5);
            this.c1ButtonExtendFind.Name = "c1ButtonExtendFind";
            this.c1ButtonExtendFind.Size = new System.Drawing.Size(22, 21);
            this.c1ButtonExtendFind.TabIndex = 1;
            this.c1ButtonExtendFind.Click += new System.EventHandler(this.c1ButtonExtendFind_Click);
            // 
            // textBoxCondition
            // 
            this.textBoxCondition.Location = new System.Drawing.Point(3, 5);
            this.textBoxCondition.Name = "textBoxCondition";
            this.textBoxCondition.Size = new System.Drawing.Size(143, 21);
            this.textBoxCondition.TabIndex = 0;
            // 
            // splitterLeft
            // 
            this.splitterLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(238)))));
            this.splitterLeft.Location = new System.Drawing.Point(240, 0);
            this.splitterLeft.Name = "splitterLeft";
            this.splitterLeft.Size = new System.Drawing.Size(10, 284);
            this.splitterLeft.TabIndex = 35;
            this.splitterLeft.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.c1FlexGridList);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(250, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(441, 284);
            this.panel2.TabIndex = 36;
            // 
            // c1FlexGridList
            // 
            this.c1FlexGridList.AllowFreezing = C1.Win.C1FlexGrid.AllowFreezingEnum.Columns;
            this.c1FlexGridList.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.FixedOnly;
            this.c1FlexGridList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridList.ColumnInfo = resources.GetString("c1FlexGridList.ColumnInfo");
            this.c1FlexGridList.Dock = System.Windows.Forms.DockStyle.Right;
            this.c1FlexGridList.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.c1FlexGridList.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.c1FlexGridList.Location = new System.Drawing.Point(-40, 0);
            this.c1FlexGridList.Name = "c1FlexGridList";
            this.c1FlexGridList.Rows.Count = 20;
            this.c1FlexGridList.Rows.DefaultSize = 20;
            this.c1FlexGridList.Rows.Fixed = 2;
            this.c1FlexGridList.ShowCursor = true;
            this.c1FlexGridList.Size = new System.Drawing.Size(481, 284);
            this.c1FlexGridList.StyleInfo = resources.GetString("c1FlexGridList.StyleInfo");
            this.c1FlexGridList.TabIndex = 35;
            this.c1FlexGridList.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Blue;
            // 
            // UserControlStandardDesignSelectList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.splitterLeft);
            this.Controls.Add(this.panel1);
            this.Name = "UserControlStandardDesignSelectList";
            this.Size = new System.Drawing.Size(691, 284);
            this.Load += new System.EventHandler(this.UserControlStandardDesignSelectList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridChapterTree)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabExtendCatalog)).EndInit();
            this.c1DockingTabExtendCatalog.ResumeLayout(false);
            this.c1DockingTabPageTree.ResumeLayout(false);
            this.c1DockingTabPageFind.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridChapterList)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Base.CustomControls.C0FlexGridExtend c1FlexGridChapterTree;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Splitter splitterLeft;
        private System.Windows.Forms.Panel panel2;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridList;
        private Base.CustomControls.C1DockingTabExtend c1DockingTabExtendCatalog;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageTree;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageFind;
        private System.Windows.Forms.Panel panel3;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridChapterList;
        private System.Windows.Forms.Panel panel4;
        private Base.CustomControls.GradientButton c1ButtonExtendGoTo;
        private Base.CustomControls.GradientButton c1ButtonExtendFind;
        private System.Windows.Forms.TextBox textBoxCondition;
        private Base.CustomControls.GradientButton c1ButtonExtendSearch;
        private C1FlexGridExtend<ResStandardDesignCatalogEntity> m_c1FlexGridExtendCatalog;
        private C1FlexGridExtend<ResQuantityBaseEntity> m_c1FlexGridExtendDetail;
        private C1FlexGridExtend<ResSearchValue> m_c1FlexGridExtendSearch;
    }
}
