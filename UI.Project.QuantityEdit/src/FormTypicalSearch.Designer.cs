namespace UI.Project.QuantityEdit
{
    partial class FormTypicalSearch
    {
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTypicalSearch));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.c1DockingTabExtendCatalog = new Base.CustomControls.C1DockingTabExtend();
            this.c1DockingTabPageTree = new C1.Win.C1Command.C1DockingTabPage();
            this.c1FlexGridChapterTree = new Base.CustomControls.C0FlexGridExtend();
            this.c1DockingTabPageFind = new C1.Win.C1Command.C1DockingTabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.c1FlexGridChapterList = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel4 = new System.Windows.Forms.Panel();
            this.c1ButtonExtendSearch = new Base.CustomControls.C1ButtonExtend();
            this.c1ButtonExtendGoTo = new Base.CustomControls.C1ButtonExtend();
            this.c1ButtonExtendFind = new Base.CustomControls.C1ButtonExtend();
            this.textBoxCondition = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabExtendCatalog)).BeginInit();
            this.c1DockingTabExtendCatalog.SuspendLayout();
            this.c1DockingTabPageTree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridChapterTree)).BeginInit();
            this.c1DockingTabPageFind.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridChapterList)).BeginInit();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(667, 408);
            this.panel1.TabIndex = 33;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.c1DockingTabExtendCatalog);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 49);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(667, 359);
            this.panel5.TabIndex = 5;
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
            this.c1DockingTabExtendCatalog.Size = new System.Drawing.Size(667, 359);
            this.c1DockingTabExtendCatalog.TabIndex = 2;
            this.c1DockingTabExtendCatalog.TabsSpacing = 5;
            this.c1DockingTabExtendCatalog.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2010;
            this.c1DockingTabExtendCatalog.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTabExtendCatalog.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTabExtendCatalog.SelectedIndexChanged += new System.EventHandler(this.c1DockingTabExtendCatalog_SelectedIndexChanged);
            // 
            // c1DockingTabPageTree
            // 
            this.c1DockingTabPageTree.BackColor = System.Drawing.Color.FromArgb(185, 211, 238);
            this.c1DockingTabPageTree.Controls.Add(this.c1FlexGridChapterTree);
            this.c1DockingTabPageTree.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageTree.Name = "c1DockingTabPageTree";
            this.c1DockingTabPageTree.Size = new System.Drawing.Size(665, 333);
            this.c1DockingTabPageTree.TabIndex = 0;
            this.c1DockingTabPageTree.Text = "导航";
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
            this.c1FlexGridChapterTree.Size = new System.Drawing.Size(665, 333);
            this.c1FlexGridChapterTree.StyleInfo = resources.GetString("c1FlexGridChapterTree.StyleInfo");
            this.c1FlexGridChapterTree.TabIndex = 1;
            // 
            // c1DockingTabPageFind
            // 
            this.c1DockingTabPageFind.Controls.Add(this.panel3);
            this.c1DockingTabPageFind.Controls.Add(this.panel4);
            this.c1DockingTabPageFind.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageFind.Name = "c1DockingTabPageFind";
            this.c1DockingTabPageFind.Size = new System.Drawing.Size(665, 333);
            this.c1DockingTabPageFind.TabIndex = 1;
            this.c1DockingTabPageFind.Text = "搜索";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.c1FlexGridChapterList);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 30);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(665, 303);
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
            this.c1FlexGridChapterList.Size = new System.Drawing.Size(665, 303);
            this.c1FlexGridChapterList.StyleInfo = resources.GetString("c1FlexGridChapterList.StyleInfo");
            this.c1FlexGridChapterList.TabIndex = 1;
            this.c1FlexGridChapterList.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Blue;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.Transparent;
            this.panel4.Controls.Add(this.c1ButtonExtendSearch);
            this.panel4.Controls.Add(this.c1ButtonExtendGoTo);
            this.panel4.Controls.Add(this.c1ButtonExtendFind);
            this.panel4.Controls.Add(this.textBoxCondition);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(665, 30);
            this.panel4.TabIndex = 0;
            // 
            // c1ButtonExtendSearch
            // 
            this.c1ButtonExtendSearch.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendSearch.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendSearch.Image")));
            this.c1ButtonExtendSearch.Location = new System.Drawing.Point(584, 5);
            this.c1ButtonExtendSearch.Name = "c1ButtonExtendSearch";
            this.c1ButtonExtendSearch.Size = new System.Drawing.Size(22, 21);
            this.c1ButtonExtendSearch.TabIndex = 3;
            this.c1ButtonExtendSearch.UseVisualStyleBackColor = true;
            this.c1ButtonExtendSearch.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendSearch.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendSearch.Click += new System.EventHandler(this.c1ButtonExtendSearch_Click);
            // 
            // c1ButtonExtendGoTo
            // 
            this.c1ButtonExtendGoTo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendGoTo.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendGoTo.Image")));
            this.c1ButtonExtendGoTo.Location = new System.Drawing.Point(607, 5);
            this.c1ButtonExtendGoTo.Name = "c1ButtonExtendGoTo";
            this.c1ButtonExtendGoTo.Size = new System.Drawing.Size(22, 21);
            this.c1ButtonExtendGoTo.TabIndex = 2;
            this.c1ButtonExtendGoTo.UseVisualStyleBackColor = true;
            this.c1ButtonExtendGoTo.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendGoTo.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendGoTo.Click += new System.EventHandler(this.c1ButtonExtendGoTo_Click);
            // 
            // c1ButtonExtendFind
            // 
            this.c1ButtonExtendFind.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendFind.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendFind.Image")));
            this.c1ButtonExtendFind.Location = new System.Drawing.Point(561, 5);
            this.c1ButtonExtendFind.Name = "c1ButtonExtendFind";
            this.c1ButtonExtendFind.Size = new System.Drawing.Size(22, 21);
            this.c1ButtonExtendFind.TabIndex = 1;
            this.c1ButtonExtendFind.UseVisualStyleBackColor = true;
            this.c1ButtonExtendFind.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendFind.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendFind.Click += new System.EventHandler(this.c1ButtonExtendFind_Click);
            // 
            // textBoxCondition
            // 
            this.textBoxCondition.Location = new System.Drawing.Point(3, 5);
            this.textBoxCondition.Name = "textBoxCondition";
            this.textBoxCondition.Size = new System.Drawing.Size(552, 21);
            this.textBoxCondition.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(667, 49);
            this.panel2.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.Color.DarkRed;
            this.label2.Location = new System.Drawing.Point(75, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(616, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "可不关闭当前窗口，重新选择关联表【后端窗口】中的“新行”，双击选择库中“组件或模块”进行关联！";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(75, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(389, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "双击“组件或模块”，实现与关联表【后端窗口】“当前行”进行关联。";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(12, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "操作提示";
            // 
            // FormTypicalSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(667, 408);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTypicalSearch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "请选择典型造价库组件";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormTypicalSearch_FormClosing);
            this.Load += new System.EventHandler(this.UserControlStandardDesignSelectList_Load);
            this.panel1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabExtendCatalog)).EndInit();
            this.c1DockingTabExtendCatalog.ResumeLayout(false);
            this.c1DockingTabPageTree.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridChapterTree)).EndInit();
            this.c1DockingTabPageFind.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridChapterList)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Base.CustomControls.C0FlexGridExtend c1FlexGridChapterTree;
        private System.Windows.Forms.Panel panel1;
        private Base.CustomControls.C1DockingTabExtend c1DockingTabExtendCatalog;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageTree;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageFind;
        private System.Windows.Forms.Panel panel3;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridChapterList;
        private System.Windows.Forms.Panel panel4;
        private Base.CustomControls.C1ButtonExtend c1ButtonExtendGoTo;
        private Base.CustomControls.C1ButtonExtend c1ButtonExtendFind;
        private System.Windows.Forms.TextBox textBoxCondition;
        private Base.CustomControls.C1ButtonExtend c1ButtonExtendSearch;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label label2;
    }
}
