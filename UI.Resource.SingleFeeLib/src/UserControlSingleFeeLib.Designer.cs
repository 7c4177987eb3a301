namespace UI.Resource.SingleFeeLib
{
    partial class UserControlSingleFeeLib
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
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlSingleFeeLib));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.c1fgSingleFeeType = new Base.CustomControls.C0FlexGridExtend();
            this.c1SinglefeeList = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.menuSingleFeeType = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemAddSingleFeeType = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemAddNextLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSingleFeeList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemAddSingleFee = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeleteSingleFee = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1fgSingleFeeType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1SinglefeeList)).BeginInit();
            this.menuSingleFeeType.SuspendLayout();
            this.menuSingleFeeList.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "unfold.gif");
            this.imageList.Images.SetKeyName(1, "fold.gif");
            this.imageList.Images.SetKeyName(2, "leaf.gif");
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.splitContainer1.Panel1.Controls.Add(this.c1fgSingleFeeType);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.splitContainer1.Panel2.Controls.Add(this.c1SinglefeeList);
            this.splitContainer1.Size = new System.Drawing.Size(1126, 719);
            this.splitContainer1.SplitterDistance = 240;
            this.splitContainer1.TabIndex = 0;
            // 
            // c1fgSingleFeeType
            // 
            this.c1fgSingleFeeType.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1fgSingleFeeType.BackColor = System.Drawing.Color.White;
            this.c1fgSingleFeeType.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1fgSingleFeeType.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:28;AllowSorting:False;Visible:False;AllowEditing:False;}\t1{AllowSorting:False;Visible:False;AllowDragging:False;AllowEditing:False;}\t";
            this.c1fgSingleFeeType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1fgSingleFeeType.ExtendLastCol = true;
            this.c1fgSingleFeeType.Font = new System.Drawing.Font("宋体", 9F);
            this.c1fgSingleFeeType.Location = new System.Drawing.Point(0, 0);
            this.c1fgSingleFeeType.Name = "c1fgSingleFeeType";
            this.c1fgSingleFeeType.Rows.DefaultSize = 20;
            this.c1fgSingleFeeType.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1fgSingleFeeType.Size = new System.Drawing.Size(240, 719);
            this.c1fgSingleFeeType.StyleInfo = resources.GetString("c1fgSingleFeeType.StyleInfo");
            this.c1fgSingleFeeType.TabIndex = 1;
            // 
            // c1SinglefeeList
            // 
            this.c1SinglefeeList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1SinglefeeList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1SinglefeeList.ColumnInfo = resources.GetString("c1SinglefeeList.ColumnInfo");
            this.c1SinglefeeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1SinglefeeList.ExtendLastCol = true;
            this.c1SinglefeeList.Location = new System.Drawing.Point(0, 0);
            this.c1SinglefeeList.Name = "c1SinglefeeList";
            this.c1SinglefeeList.Rows.DefaultSize = 20;
            this.c1SinglefeeList.Size = new System.Drawing.Size(882, 719);
            this.c1SinglefeeList.StyleInfo = resources.GetString("c1SinglefeeList.StyleInfo");
            this.c1SinglefeeList.TabIndex = 56;
            this.c1SinglefeeList.Visible = false;
            this.c1SinglefeeList.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Blue;
            // 
            // menuSingleFeeType
            // 
            this.menuSingleFeeType.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemAddSingleFeeType,
            this.menuItemAddNextLevel,
            this.menuItemDelete});
            this.menuSingleFeeType.Name = "materialDetailMenuStrip";
            this.menuSingleFeeType.Size = new System.Drawing.Size(119, 70);
            // 
            // menuItemAddSingleFeeType
            // 
            this.menuItemAddSingleFeeType.Name = "menuItemAddSingleFeeType";
            this.menuItemAddSingleFeeType.Size = new System.Drawing.Size(152, 22);
            this.menuItemAddSingleFeeType.Text = "新增同级";
            this.menuItemAddSingleFeeType.Click += new System.EventHandler(this.menuItemAddSingleFeeType_Click);
            // 
            // menuItemAddNextLevel
            // 
            this.menuItemAddNextLevel.Name = "menuItemAddNextLevel";
            this.menuItemAddNextLevel.Size = new System.Drawing.Size(152, 22);
            this.menuItemAddNextLevel.Text = "新增下级";
            this.menuItemAddNextLevel.Click += new System.EventHandler(this.menuItemAddNextLevel_Click);
            // 
            // menuItemDelete
            // 
            this.menuItemDelete.Name = "menuItemDelete";
            this.menuItemDelete.Size = new System.Drawing.Size(152, 22);
            this.menuItemDelete.Text = "删除";
            this.menuItemDelete.Click += new System.EventHandler(this.menuItemDelete_Click);
            // 
            // menuSingleFeeList
            // 
            this.menuSingleFeeList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemAddSingleFee,
            this.menuItemDeleteSingleFee});
            this.menuSingleFeeList.Name = "materialDetailMenuStrip";
            this.menuSingleFeeList.Size = new System.Drawing.Size(153, 70);
            // 
            // menuItemAddSingleFee
            // 
            this.menuItemAddSingleFee.Name = "menuItemAddSingleFee";
            this.menuItemAddSingleFee.Size = new System.Drawing.Size(152, 22);
            this.menuItemAddSingleFee.Text = "新增";
            this.menuItemAddSingleFee.Click += new System.EventHandler(this.menuItemAddSingleFee_Click);
            // 
            // menuItemDeleteSingleFee
            // 
            this.menuItemDeleteSingleFee.Name = "menuItemDeleteSingleFee";
            this.menuItemDeleteSingleFee.Size = new System.Drawing.Size(152, 22);
            this.menuItemDeleteSingleFee.Text = "删除";
            this.menuItemDeleteSingleFee.Click += new System.EventHandler(this.menuItemDeleteSingleFee_Click);
            // 
            // UserControlSingleFeeLib
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "UserControlSingleFeeLib";
            this.Size = new System.Drawing.Size(1126, 719);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1fgSingleFeeType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1SinglefeeList)).EndInit();
            this.menuSingleFeeType.ResumeLayout(false);
            this.menuSingleFeeList.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Base.CustomControls.C0FlexGridExtend c1fgSingleFeeType;
        private C1.Win.C1FlexGrid.C1FlexGrid c1SinglefeeList;
        private System.Windows.Forms.ContextMenuStrip menuSingleFeeType;
        private System.Windows.Forms.ToolStripMenuItem menuItemAddSingleFeeType;
        private System.Windows.Forms.ToolStripMenuItem menuItemAddNextLevel;
        private System.Windows.Forms.ToolStripMenuItem menuItemDelete;
        private System.Windows.Forms.ContextMenuStrip menuSingleFeeList;
        private System.Windows.Forms.ToolStripMenuItem menuItemAddSingleFee;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeleteSingleFee;
    }
}
