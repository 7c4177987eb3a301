namespace UI.Resource.TypicalCostLib
{
    partial class UserControlTypicalWorkContent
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlTypicalWorkContent));
            this.panelWorkContent = new System.Windows.Forms.Panel();
            this.c0FlexGridExtendWorkContent = new Base.CustomControls.C0FlexGridExtend();
            this.contextMenuStripWorkContent = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.panelWorkContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendWorkContent)).BeginInit();
            this.contextMenuStripWorkContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelWorkContent
            // 
            this.panelWorkContent.Controls.Add(this.c0FlexGridExtendWorkContent);
            this.panelWorkContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelWorkContent.Location = new System.Drawing.Point(0, 0);
            this.panelWorkContent.Name = "panelWorkContent";
            this.panelWorkContent.Size = new System.Drawing.Size(556, 240);
            this.panelWorkContent.TabIndex = 0;
            // 
            // c0FlexGridExtendWorkContent
            // 
            this.c0FlexGridExtendWorkContent.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtendWorkContent.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtendWorkContent.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendWorkContent.ColumnInfo = "2,1,0,0,0,100,Columns:0{Width:28;Visible:False;}\t" +
    "1{AllowSorting:False;Name:\"Name\";Caption:\"工作内容\";Style:\"DataType:System.String;TextAlign" +
    ":LeftCenter;\";}\t";
            this.c0FlexGridExtendWorkContent.ContextMenuStrip = this.contextMenuStripWorkContent;
            this.c0FlexGridExtendWorkContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendWorkContent.ExtendLastCol = true;
            this.c0FlexGridExtendWorkContent.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtendWorkContent.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendWorkContent.Name = "c0FlexGridExtendWorkContent";
            this.c0FlexGridExtendWorkContent.Rows.Count = 1;
            this.c0FlexGridExtendWorkContent.Rows.DefaultSize = 20;
            this.c0FlexGridExtendWorkContent.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0FlexGridExtendWorkContent.Size = new System.Drawing.Size(556, 240);
            this.c0FlexGridExtendWorkContent.StyleInfo = resources.GetString("c0FlexGridExtendWorkContent.StyleInfo");
            this.c0FlexGridExtendWorkContent.TabIndex = 1;
            this.c0FlexGridExtendWorkContent.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendWorkContent_AfterEdit);
            // 
            // contextMenuStripWorkContent
            // 
            this.contextMenuStripWorkContent.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemAdd,
            this.ToolStripMenuItemDelete,
            this.ToolStripMenuItemMoveUp,
            this.ToolStripMenuItemMoveDown});
            this.contextMenuStripWorkContent.Name = "contextMenuStripWorkContent";
            this.contextMenuStripWorkContent.Size = new System.Drawing.Size(153, 114);
            // 
            // ToolStripMenuItemAdd
            // 
            this.ToolStripMenuItemAdd.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemAdd.Image")));
            this.ToolStripMenuItemAdd.Name = "ToolStripMenuItemAdd";
            this.ToolStripMenuItemAdd.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemAdd.Text = "新增";
            this.ToolStripMenuItemAdd.Click += new System.EventHandler(this.ToolStripMenuItemAdd_Click);
            // 
            // ToolStripMenuItemDelete
            // 
            this.ToolStripMenuItemDelete.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemDelete.Image")));
            this.ToolStripMenuItemDelete.Name = "ToolStripMenuItemDelete";
            this.ToolStripMenuItemDelete.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemDelete.Text = "删除";
            this.ToolStripMenuItemDelete.Click += new System.EventHandler(this.ToolStripMenuItemDelete_Click);
            // 
            // ToolStripMenuItemMoveUp
            // 
            this.ToolStripMenuItemMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemMoveUp.Image")));
            this.ToolStripMenuItemMoveUp.Name = "ToolStripMenuItemMoveUp";
            this.ToolStripMenuItemMoveUp.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemMoveUp.Text = "上移";
            this.ToolStripMenuItemMoveUp.Click += new System.EventHandler(this.ToolStripMenuItemMoveUp_Click);
            // 
            // ToolStripMenuItemMoveDown
            // 
            this.ToolStripMenuItemMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemMoveDown.Image")));
            this.ToolStripMenuItemMoveDown.Name = "ToolStripMenuItemMoveDown";
            this.ToolStripMenuItemMoveDown.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemMoveDown.Text = "下移";
            this.ToolStripMenuItemMoveDown.Click += new System.EventHandler(this.ToolStripMenuItemMoveDown_Click);
            // 
            // UserControlWorkContent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelWorkContent);
            this.Name = "UserControlWorkContent";
            this.Size = new System.Drawing.Size(556, 240);
            this.panelWorkContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendWorkContent)).EndInit();
            this.contextMenuStripWorkContent.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelWorkContent;
        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendWorkContent;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripWorkContent;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAdd;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDelete;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemMoveUp;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemMoveDown;

    }
}
