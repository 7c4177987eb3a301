namespace Tool.ProjectCompareTool
{
    partial class UserControlProjectTotalFee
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlProjectTotalFee));
            this.panelControl = new System.Windows.Forms.Panel();
            this.c1FlexGridDetailList = new Base.CustomControls.C0FlexGridExtend();
            this.menuCompare = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemSee = new System.Windows.Forms.ToolStripMenuItem();
            this.panelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridDetailList)).BeginInit();
            this.menuCompare.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl
            // 
            this.panelControl.Controls.Add(this.c1FlexGridDetailList);
            this.panelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl.Location = new System.Drawing.Point(0, 0);
            this.panelControl.Name = "panelControl";
            this.panelControl.Size = new System.Drawing.Size(428, 266);
            this.panelControl.TabIndex = 0;
            // 
            // c1FlexGridDetailList
            // 
            this.c1FlexGridDetailList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridDetailList.BackColor = System.Drawing.Color.White;
            this.c1FlexGridDetailList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridDetailList.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:28;}\t1{Width:153;}\t6{Width:58;}\t";
            this.c1FlexGridDetailList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridDetailList.ExtendLastCol = true;
            this.c1FlexGridDetailList.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridDetailList.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridDetailList.Name = "c1FlexGridDetailList";
            this.c1FlexGridDetailList.Rows.Count = 1;
            this.c1FlexGridDetailList.Rows.DefaultSize = 20;
            this.c1FlexGridDetailList.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridDetailList.ShowCellLabels = true;
            this.c1FlexGridDetailList.Size = new System.Drawing.Size(428, 266);
            this.c1FlexGridDetailList.StyleInfo = resources.GetString("c1FlexGridDetailList.StyleInfo");
            this.c1FlexGridDetailList.TabIndex = 1;
            // 
            // menuCompare
            // 
            this.menuCompare.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemSee});
            this.menuCompare.Name = "materialDetailMenuStrip";
            this.menuCompare.Size = new System.Drawing.Size(153, 48);
            // 
            // menuItemSee
            // 
            this.menuItemSee.Name = "menuItemSee";
            this.menuItemSee.Size = new System.Drawing.Size(152, 22);
            this.menuItemSee.Text = "进入预览模式";
            this.menuItemSee.Click += new System.EventHandler(this.menuItemSee_Click);
            // 
            // UserControlProjectTotalFee
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControl);
            this.Name = "UserControlProjectTotalFee";
            this.Size = new System.Drawing.Size(428, 266);
            this.Load += new System.EventHandler(this.UserControlProjectTotalFee_Load);
            this.panelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridDetailList)).EndInit();
            this.menuCompare.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelControl;
        private Base.CustomControls.C0FlexGridExtend c1FlexGridDetailList;
        private System.Windows.Forms.ContextMenuStrip menuCompare;
        private System.Windows.Forms.ToolStripMenuItem menuItemSee;
    }
}
