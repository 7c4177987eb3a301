namespace UI.Resource.BillLib
{
    partial class UserControlBillLib
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlBillLib));
            this.sptBillLibFrame = new System.Windows.Forms.SplitContainer();
            this.c1DockingTabExtendCatalog = new Base.CustomControls.C1DockingTabExtend();
            this.c1DockingTabPageTree = new C1.Win.C1Command.C1DockingTabPage();
            this.c1fgBillChapterTree = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1DockingTabPageFind = new C1.Win.C1Command.C1DockingTabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.c1FlexGridBillChapterList = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.c1ButtonExtendGoTo = new Base.CustomControls.GradientButton();
            this.c1ButtonExtendFind = new Base.CustomControls.GradientButton();
            this.textBoxCondition = new System.Windows.Forms.TextBox();
            this.c1fgBillList = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.sptBillLibFrame)).BeginInit();
            this.sptBillLibFrame.Panel1.SuspendLayout();
            this.sptBillLibFrame.Panel2.SuspendLayout();
            this.sptBillLibFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabExtendCatalog)).BeginInit();
            this.c1DockingTabExtendCatalog.SuspendLayout();
            this.c1DockingTabPageTree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1fgBillChapterTree)).BeginInit();
            this.c1DockingTabPageFind.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridBillChapterList)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1fgBillList)).BeginInit();
            this.SuspendLayout();
            // 
            // sptBillLibFrame
            // 
            this.sptBillLibFrame.BackColor = System.Drawing.Color.Transparent;
            this.sptBillLibFrame.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptBillLibFrame.Location = new System.Drawing.Point(0, 0);
            this.sptBillLibFrame.Name = "sptBillLibFrame";
            // 
            // sptBillLibFrame.Panel1
            // 
            this.sptBillLibFrame.Panel1.Controls.Add(this.c1DockingTabExtendCatalog);
            // 
            // sptBillLibFrame.Panel2
            // 
            this.sptBillLibFrame.Panel2.Controls.Add(this.c1fgBillList);
            this.sptBillLibFrame.Size = new System.Drawing.Size(1032, 762);
            this.sptBillLibFrame.SplitterDistance = 211;
            this.sptBillLibFrame.TabIndex = 2;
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
            this.c1DockingTabExtendCatalog.Size = new System.Drawing.Size(211, 762);
            this.c1DockingTabExtendCatalog.TabIndex = 0;
            this.c1DockingTabExtendCatalog.TabsSpacing = 5;
            this.c1DockingTabExtendCatalog.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2010;
            this.c1DockingTabExtendCatalog.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTabExtendCatalog.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTabExtendCatalog.SelectedIndexChanged += new System.EventHandler(this.c1DockingTabExtendCatalog_SelectedIndexChanged);
            // 
            // c1DockingTabPageTree
            // 
            this.c1DockingTabPageTree.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(211)))), ((int)(((byte)(238)))));
            this.c1DockingTabPageTree.Controls.Add(this.c1fgBillChapterTree);
            this.c1DockingTabPageTree.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageTree.Name = "c1DockingTabPageTree";
            this.c1DockingTabPageTree.Size = new System.Drawing.Size(209, 736);
            this.c1DockingTabPageTree.TabIndex = 0;
            this.c1DockingTabPageTree.Text = "导航";
            // 
            // c1fgBillChapterTree
            // 
            this.c1fgBillChapterTree.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1fgBillChapterTree.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1fgBillChapterTree.ColumnInfo = "10,1,0,0,0,100,Columns:0{AllowSorting:False;Visible:False;AllowEditing:False;}\t1{AllowSorting:False;Visible:False;AllowDragging:False;AllowEditing:False;}\t";
            this.c1fgBillChapterTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1fgBillChapterTree.ExtendLastCol = true;
            this.c1fgBillChapterTree.Location = new System.Drawing.Point(0, 0);
            this.c1fgBillChapterTree.Name = "c1fgBillChapterTree";
            this.c1fgBillChapterTree.Rows.DefaultSize = 20;
            this.c1fgBillChapterTree.Size = new System.Drawing.Size(209, 736);
            this.c1fgBillChapterTree.StyleInfo = resources.GetString("c1fgBillChapterTree.StyleInfo");
            this.c1fgBillChapterTree.TabIndex = 0;
            this.c1fgBillChapterTree.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Blue;
            // 
            // c1DockingTabPageFind
            // 
            this.c1DockingTabPageFind.Controls.Add(this.panel2);
            this.c1DockingTabPageFind.Controls.Add(this.panel1);
            this.c1DockingTabPageFind.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageFind.Name = "c1DockingTabPageFind";
            this.c1DockingTabPageFind.Size = new System.Drawing.Size(209, 736);
            this.c1DockingTabPageFind.TabIndex = 1;
            this.c1DockingTabPageFind.Text = "搜索";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.c1FlexGridBillChapterList);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 29);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(209, 707);
            this.panel2.TabIndex = 1;
            // 
            // c1FlexGridBillChapterList
            // 
            this.c1FlexGridBillChapterList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridBillChapterList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridBillChapterList.ColumnInfo = "10,1,0,0,0,100,Columns:0{AllowSorting:False;Visible:False;AllowEditing:False;}\t1{AllowSorting:False;Visible:False;AllowDragging:False;AllowEditing:False;}\t";
            this.c1FlexGridBillChapterList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridBillChapterList.ExtendLastCol = true;
            this.c1FlexGridBillChapterList.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridBillChapterList.Name = "c1FlexGridBillChapterList";
            this.c1FlexGridBillChapterList.Rows.DefaultSize = 20;
            this.c1FlexGridBillChapterList.Size = new System.Drawing.Size(209, 707);
            this.c1FlexGridBillChapterList.StyleInfo = resources.GetString("c1FlexGridBillChapterList.StyleInfo");
            this.c1FlexGridBillChapterList.TabIndex = 1;
            this.c1FlexGridBillChapterList.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Blue;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.c1ButtonExtendGoTo);
            this.panel1.Controls.Add(this.c1ButtonExtendFind);
            this.panel1.Controls.Add(this.textBoxCondition);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(209, 29);
            this.panel1.TabIndex = 0;
            // 
            // c1ButtonExtendGoTo
            // 
            this.c1ButtonExtendGoTo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendGoTo.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendGoTo.Image")));
            this.c1ButtonExtendGoTo.Location = new System.Drawing.Point(171, 5);
            this.c1ButtonExtendGoTo.Name = "c1ButtonExtendGoTo";
            this.c1ButtonExtendGoTo.Size = new System.Drawing.Size(22, 21);
            this.c1ButtonExtendGoTo.TabIndex = 2;
            this.c1ButtonExtendGoTo.Click += new System.EventHandler(this.c1ButtonExtendGoTo_Click);
            // 
            // c1ButtonExtendFind
            // 
            this.c1ButtonExtendFind.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendFind.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendFind.Image")));
            this.c1ButtonExtendFind.Location = new System.Drawing.Point(148, 5);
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
            // c1fgBillList
            // 
            this.c1fgBillList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1fgBillList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1fgBillList.ColumnInfo = resources.GetString("c1fgBillList.ColumnInfo");
            this.c1fgBillList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1fgBillList.ExtendLastCol = true;
            this.c1fgBillList.Location = new System.Drawing.Point(0, 0);
            this.c1fgBillList.Name = "c1fgBillList";
            this.c1fgBillList.Rows.Count = 1;
            this.c1fgBillList.Rows.DefaultSize = 20;
            this.c1fgBillList.Size = new System.Drawing.Size(817, 762);
            this.c1fgBillList.StyleInfo = resources.GetString("c1fgBillList.StyleInfo");
            this.c1fgBillList.TabIndex = 57;
            this.c1fgBillList.Visible = false;
            this.c1fgBillList.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Blue;
            this.c1fgBillList.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1fgBillList_AfterEdit);
            // 
            // UserControlBillLib
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.sptBillLibFrame);
            this.Name = "UserControlBillLib";
            this.Size = new System.Drawing.Size(1032, 762);
            this.sptBillLibFrame.Panel1.ResumeLayout(false);
            this.sptBillLibFrame.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sptBillLibFrame)).EndInit();
            this.sptBillLibFrame.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabExtendCatalog)).EndInit();
            this.c1DockingTabExtendCatalog.ResumeLayout(false);
            this.c1DockingTabPageTree.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1fgBillChapterTree)).EndInit();
            this.c1DockingTabPageFind.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridBillChapterList)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1fgBillList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer sptBillLibFrame;
        private C1.Win.C1FlexGrid.C1FlexGrid c1fgBillChapterTree;
        private C1.Win.C1FlexGrid.C1FlexGrid c1fgBillList;
        private Base.CustomControls.C1DockingTabExtend c1DockingTabExtendCatalog;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageTree;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageFind;
        private System.Windows.Forms.Panel panel2;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridBillChapterList;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox textBoxCondition;
        private Base.CustomControls.GradientButton c1ButtonExtendGoTo;
        private Base.CustomControls.GradientButton c1ButtonExtendFind;
    }
}
