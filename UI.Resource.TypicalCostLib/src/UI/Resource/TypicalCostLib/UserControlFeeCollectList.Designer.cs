namespace UI.Resource.TypicalCostLib
{
    partial class UserControlFeeCollectList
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

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlFeeCollectList));
            this.pnlFeature = new System.Windows.Forms.Panel();
            this.flowLayoutPanelMenu = new System.Windows.Forms.FlowLayoutPanel();
            this.c1ButtonUndo = new Base.CustomControls.GradientButton();
            this.c1ButtonRedo = new Base.CustomControls.GradientButton();
            this.c1ButtonAddTemplate = new Base.CustomControls.GradientButton();
            this.c1ButtonRename = new Base.CustomControls.GradientButton();
            this.c1ButtonDeleteTemplate = new Base.CustomControls.GradientButton();
            this.c1ButtonAddSibling = new Base.CustomControls.GradientButton();
            this.c1ButtonAddChild = new Base.CustomControls.GradientButton();
            this.c1ButtonMoveUp = new Base.CustomControls.GradientButton();
            this.c1ButtonMoveDown = new Base.CustomControls.GradientButton();
            this.c1ButtonDelete = new Base.CustomControls.GradientButton();
            this.c1ButtonExport = new Base.CustomControls.GradientButton();
            this.c1ButtonImport = new Base.CustomControls.GradientButton();
            this.pnlFundCollectDown = new System.Windows.Forms.Panel();
            this.sptFundCollect = new System.Windows.Forms.SplitContainer();
            this.c1FlexGridExtendFeeType = new Base.CustomControls.C0FlexGridExtend();
            this.menuFundCollect = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.insertFundCollectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertSonFundCollectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveUpFundCollectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveDownFundCollectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteFundCollectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlFeature.SuspendLayout();
            this.flowLayoutPanelMenu.SuspendLayout();
            this.pnlFundCollectDown.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sptFundCollect)).BeginInit();
            this.sptFundCollect.Panel1.SuspendLayout();
            this.sptFundCollect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridExtendFeeType)).BeginInit();
            this.menuFundCollect.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlFeature
            // 
            this.pnlFeature.BackColor = System.Drawing.Color.Transparent;
            this.pnlFeature.Controls.Add(this.flowLayoutPanelMenu);
            this.pnlFeature.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFeature.Location = new System.Drawing.Point(0, 0);
            this.pnlFeature.Name = "pnlFeature";
            this.pnlFeature.Size = new System.Drawing.Size(920, 29);
            this.pnlFeature.TabIndex = 1;
            // 
            // flowLayoutPanelMenu
            // 
            this.flowLayoutPanelMenu.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanelMenu.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.c1ButtonUndo,
            this.c1ButtonRedo,
            this.c1ButtonAddTemplate,
            this.c1ButtonRename,
            this.c1ButtonDeleteTemplate,
            this.c1ButtonAddSibling,
            this.c1ButtonAddChild,
            this.c1ButtonMoveUp,
            this.c1ButtonMoveDown,
            this.c1ButtonDelete,
            this.c1ButtonExport,
            this.c1ButtonImport});
            this.flowLayoutPanelMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelMenu.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelMenu.Name = "flowLayoutPanelMenu";
            this.flowLayoutPanelMenu.Size = new System.Drawing.Size(920, 29);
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
            this.c1ButtonUndo.TabIndex = 38;
            this.c1ButtonUndo.UseVisualStyleBackColor = true;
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
            this.c1ButtonRedo.TabIndex = 39;
            this.c1ButtonRedo.UseVisualStyleBackColor = true;
            this.c1ButtonRedo.Click += new System.EventHandler(this.c1ButtonRedo_Click);
            // 
            // c1ButtonAddTemplate
            // 
            this.c1ButtonAddTemplate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonAddTemplate.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonAddTemplate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonAddTemplate.Location = new System.Drawing.Point(61, 3);
            this.c1ButtonAddTemplate.Name = "c1ButtonAddTemplate";
            this.c1ButtonAddTemplate.Size = new System.Drawing.Size(51, 23);
            this.c1ButtonAddTemplate.TabIndex = 40;
            this.c1ButtonAddTemplate.Text = "新增";
            this.c1ButtonAddTemplate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonAddTemplate.UseVisualStyleBackColor = true;
            this.c1ButtonAddTemplate.Click += new System.EventHandler(this.c1ButtonAddTemplate_Click);
            // 
            // c1ButtonRename
            // 
            this.c1ButtonRename.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonRename.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonRename.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonRename.Location = new System.Drawing.Point(118, 3);
            this.c1ButtonRename.Name = "c1ButtonRename";
            this.c1ButtonRename.Size = new System.Drawing.Size(63, 23);
            this.c1ButtonRename.TabIndex = 30;
            this.c1ButtonRename.Text = "重命名";
            this.c1ButtonRename.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonRename.UseVisualStyleBackColor = true;
            this.c1ButtonRename.Click += new System.EventHandler(this.c1ButtonRename_Click);
            // 
            // c1ButtonDeleteTemplate
            // 
            this.c1ButtonDeleteTemplate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonDeleteTemplate.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonDeleteTemplate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonDeleteTemplate.Location = new System.Drawing.Point(187, 3);
            this.c1ButtonDeleteTemplate.Name = "c1ButtonDeleteTemplate";
            this.c1ButtonDeleteTemplate.Size = new System.Drawing.Size(51, 23);
            this.c1ButtonDeleteTemplate.TabIndex = 31;
            this.c1ButtonDeleteTemplate.Text = "删除";
            this.c1ButtonDeleteTemplate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonDeleteTemplate.UseVisualStyleBackColor = true;
            this.c1ButtonDeleteTemplate.Click += new System.EventHandler(this.c1ButtonDeleteTemplate_Click);
            // 
            // c1ButtonAddSibling
            // 
            this.c1ButtonAddSibling.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonAddSibling.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonAddSibling.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonAddSibling.Location = new System.Drawing.Point(244, 3);
            this.c1ButtonAddSibling.Name = "c1ButtonAddSibling";
            this.c1ButtonAddSibling.Size = new System.Drawing.Size(51, 23);
            this.c1ButtonAddSibling.TabIndex = 9;
            this.c1ButtonAddSibling.Text = "新增";
            this.c1ButtonAddSibling.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonAddSibling.UseVisualStyleBackColor = true;
            this.c1ButtonAddSibling.Click += new System.EventHandler(this.Button_Click);
            // 
            // c1ButtonAddChild
            // 
            this.c1ButtonAddChild.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonAddChild.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonAddChild.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonAddChild.Location = new System.Drawing.Point(301, 3);
            this.c1ButtonAddChild.Name = "c1ButtonAddChild";
            this.c1ButtonAddChild.Size = new System.Drawing.Size(74, 23);
            this.c1ButtonAddChild.TabIndex = 10;
            this.c1ButtonAddChild.Text = "新增子级";
            this.c1ButtonAddChild.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonAddChild.UseVisualStyleBackColor = true;
            this.c1ButtonAddChild.Click += new System.EventHandler(this.Button_Click);
            // 
            // c1ButtonMoveUp
            // 
            this.c1ButtonMoveUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonMoveUp.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonMoveUp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonMoveUp.Location = new System.Drawing.Point(381, 3);
            this.c1ButtonMoveUp.Name = "c1ButtonMoveUp";
            this.c1ButtonMoveUp.Size = new System.Drawing.Size(51, 23);
            this.c1ButtonMoveUp.TabIndex = 11;
            this.c1ButtonMoveUp.Text = "上移";
            this.c1ButtonMoveUp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonMoveUp.UseVisualStyleBackColor = true;
            this.c1ButtonMoveUp.Click += new System.EventHandler(this.Button_Click);
            // 
            // c1ButtonMoveDown
            // 
            this.c1ButtonMoveDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonMoveDown.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonMoveDown.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonMoveDown.Location = new System.Drawing.Point(438, 3);
            this.c1ButtonMoveDown.Name = "c1ButtonMoveDown";
            this.c1ButtonMoveDown.Size = new System.Drawing.Size(51, 23);
            this.c1ButtonMoveDown.TabIndex = 12;
            this.c1ButtonMoveDown.Text = "下移";
            this.c1ButtonMoveDown.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonMoveDown.UseVisualStyleBackColor = true;
            this.c1ButtonMoveDown.Click += new System.EventHandler(this.Button_Click);
            // 
            // c1ButtonDelete
            // 
            this.c1ButtonDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonDelete.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonDelete.Location = new System.Drawing.Point(495, 3);
            this.c1ButtonDelete.Name = "c1ButtonDelete";
            this.c1ButtonDelete.Size = new System.Drawing.Size(51, 23);
            this.c1ButtonDelete.TabIndex = 13;
            this.c1ButtonDelete.Text = "删除";
            this.c1ButtonDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonDelete.UseVisualStyleBackColor = true;
            this.c1ButtonDelete.Click += new System.EventHandler(this.Button_Click);
            // 
            // c1ButtonExport
            // 
            this.c1ButtonExport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonExport.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExport.Location = new System.Drawing.Point(552, 3);
            this.c1ButtonExport.Name = "c1ButtonExport";
            this.c1ButtonExport.Size = new System.Drawing.Size(74, 23);
            this.c1ButtonExport.TabIndex = 17;
            this.c1ButtonExport.Text = "导出模板";
            this.c1ButtonExport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonExport.UseVisualStyleBackColor = true;
            this.c1ButtonExport.Click += new System.EventHandler(this.buttonExportTemplate_Click);
            // 
            // c1ButtonImport
            // 
            this.c1ButtonImport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonImport.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonImport.Location = new System.Drawing.Point(632, 3);
            this.c1ButtonImport.Name = "c1ButtonImport";
            this.c1ButtonImport.Size = new System.Drawing.Size(74, 23);
            this.c1ButtonImport.TabIndex = 18;
            this.c1ButtonImport.Text = "导入模板";
            this.c1ButtonImport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonImport.UseVisualStyleBackColor = true;
            this.c1ButtonImport.Click += new System.EventHandler(this.buttonImportTemplate_Click);
            // 
            // pnlFundCollectDown
            // 
            this.pnlFundCollectDown.Controls.Add(this.sptFundCollect);
            this.pnlFundCollectDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFundCollectDown.Location = new System.Drawing.Point(0, 29);
            this.pnlFundCollectDown.Name = "pnlFundCollectDown";
            this.pnlFundCollectDown.Size = new System.Drawing.Size(920, 682);
            this.pnlFundCollectDown.TabIndex = 2;
            // 
            // sptFundCollect
            // 
            this.sptFundCollect.BackColor = System.Drawing.Color.Transparent;
            this.sptFundCollect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptFundCollect.Location = new System.Drawing.Point(0, 0);
            this.sptFundCollect.Name = "sptFundCollect";
            // 
            // sptFundCollect.Panel1
            // 
            this.sptFundCollect.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.sptFundCollect.Panel1.Controls.Add(this.c1FlexGridExtendFeeType);
            // 
            // sptFundCollect.Panel2
            // 
            this.sptFundCollect.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.sptFundCollect.Size = new System.Drawing.Size(920, 682);
            this.sptFundCollect.SplitterDistance = 173;
            this.sptFundCollect.TabIndex = 3;
            // 
            // c1FlexGridExtendFeeType
            // 
            this.c1FlexGridExtendFeeType.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridExtendFeeType.BackColor = System.Drawing.Color.White;
            this.c1FlexGridExtendFeeType.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridExtendFeeType.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:28;Visible:False;}\t1{Width:77;}\t3{Visible:False;}" +
    "\t4{Visible:False;}\t5{Visible:False;}\t6{Visible:False;}\t7{Visible:False;}\t8{Vi" +
    "sible:False;}\t9{Visible:False;}\t";
            this.c1FlexGridExtendFeeType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridExtendFeeType.ExtendLastCol = true;
            this.c1FlexGridExtendFeeType.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridExtendFeeType.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridExtendFeeType.Name = "c1FlexGridExtendFeeType";
            this.c1FlexGridExtendFeeType.Rows.Count = 10;
            this.c1FlexGridExtendFeeType.Rows.DefaultSize = 20;
            this.c1FlexGridExtendFeeType.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridExtendFeeType.ShowCellLabels = true;
            this.c1FlexGridExtendFeeType.Size = new System.Drawing.Size(173, 682);
            this.c1FlexGridExtendFeeType.StyleInfo = resources.GetString("c1FlexGridExtendFeeType.StyleInfo");
            this.c1FlexGridExtendFeeType.TabIndex = 1;
            this.c1FlexGridExtendFeeType.BeforeMouseDown += new C1.Win.C1FlexGrid.BeforeMouseDownEventHandler(this.c1FlexGridExtendFeeType_BeforeMouseDown);
            this.c1FlexGridExtendFeeType.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridExtendFeeType_AfterCollapse);
            this.c1FlexGridExtendFeeType.Click += new System.EventHandler(this.c1FlexGridExtendFeeType_Click);
            // 
            // menuFundCollect
            // 
            this.menuFundCollect.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.insertFundCollectToolStripMenuItem,
            this.insertSonFundCollectToolStripMenuItem,
            this.moveUpFundCollectToolStripMenuItem,
            this.moveDownFundCollectToolStripMenuItem,
            this.deleteFundCollectToolStripMenuItem});
            this.menuFundCollect.Name = "menuFundCollect";
            this.menuFundCollect.Size = new System.Drawing.Size(153, 136);
            // 
            // insertFundCollectToolStripMenuItem
            // 
            this.insertFundCollectToolStripMenuItem.Name = "insertFundCollectToolStripMenuItem";
            this.insertFundCollectToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.insertFundCollectToolStripMenuItem.Text = "新 增";
            this.insertFundCollectToolStripMenuItem.Click += new System.EventHandler(this.insertFundCollectToolStripMenuItem_Click);
            // 
            // insertSonFundCollectToolStripMenuItem
            // 
            this.insertSonFundCollectToolStripMenuItem.Name = "insertSonFundCollectToolStripMenuItem";
            this.insertSonFundCollectToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.insertSonFundCollectToolStripMenuItem.Text = "新增子级";
            this.insertSonFundCollectToolStripMenuItem.Click += new System.EventHandler(this.insertSonFundCollectToolStripMenuItem_Click);
            // 
            // moveUpFundCollectToolStripMenuItem
            // 
            this.moveUpFundCollectToolStripMenuItem.Name = "moveUpFundCollectToolStripMenuItem";
            this.moveUpFundCollectToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.moveUpFundCollectToolStripMenuItem.Text = "上 移";
            this.moveUpFundCollectToolStripMenuItem.Click += new System.EventHandler(this.moveUpFundCollectToolStripMenuItem_Click);
            // 
            // moveDownFundCollectToolStripMenuItem
            // 
            this.moveDownFundCollectToolStripMenuItem.Name = "moveDownFundCollectToolStripMenuItem";
            this.moveDownFundCollectToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.moveDownFundCollectToolStripMenuItem.Text = "下 移";
            this.moveDownFundCollectToolStripMenuItem.Click += new System.EventHandler(this.moveDownFundCollectToolStripMenuItem_Click);
            // 
            // deleteFundCollectToolStripMenuItem
            // 
            this.deleteFundCollectToolStripMenuItem.Name = "deleteFundCollectToolStripMenuItem";
            this.deleteFundCollectToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.deleteFundCollectToolStripMenuItem.Text = "删 除";
            this.deleteFundCollectToolStripMenuItem.Click += new System.EventHandler(this.deleteFundCollectToolStripMenuItem_Click);
            // 
            // UserControlFeeCollectList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlFundCollectDown);
            this.Controls.Add(this.pnlFeature);
            this.Name = "UserControlFeeCollectList";
            this.Size = new System.Drawing.Size(920, 711);
            this.Load += new System.EventHandler(this.UserControlFeeCollectList_Load);
            this.pnlFeature.ResumeLayout(false);
            this.flowLayoutPanelMenu.ResumeLayout(false);
            this.pnlFundCollectDown.ResumeLayout(false);
            this.sptFundCollect.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sptFundCollect)).EndInit();
            this.sptFundCollect.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridExtendFeeType)).EndInit();
            this.menuFundCollect.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlFeature;
        private System.Windows.Forms.Panel pnlFundCollectDown;//招投标取费
        private System.Windows.Forms.ContextMenuStrip menuFundCollect;
        private System.Windows.Forms.ToolStripMenuItem insertFundCollectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertSonFundCollectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveUpFundCollectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveDownFundCollectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteFundCollectToolStripMenuItem;
        private System.Windows.Forms.SplitContainer sptFundCollect;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelMenu;
        private Base.CustomControls.GradientButton c1ButtonAddSibling;
        private Base.CustomControls.GradientButton c1ButtonAddChild;
        private Base.CustomControls.GradientButton c1ButtonMoveUp;
        private Base.CustomControls.GradientButton c1ButtonMoveDown;
        private Base.CustomControls.GradientButton c1ButtonDelete;
        private Base.CustomControls.GradientButton c1ButtonExport;
        private Base.CustomControls.GradientButton c1ButtonImport;
        private Base.CustomControls.C0FlexGridExtend c1FlexGridExtendFeeType;
        private Base.CustomControls.GradientButton c1ButtonRename;
        private Base.CustomControls.GradientButton c1ButtonDeleteTemplate;
        private Base.CustomControls.GradientButton c1ButtonUndo;
        private Base.CustomControls.GradientButton c1ButtonRedo;
        private Base.CustomControls.GradientButton c1ButtonAddTemplate;

    }
}
