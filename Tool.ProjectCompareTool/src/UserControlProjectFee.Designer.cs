namespace Tool.ProjectCompareTool
{
    partial class UserControlProjectFee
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlProjectFee));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.c1FlexGridExtendFeeType = new Base.CustomControls.C0FlexGridExtend();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridExtendFeeType)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.c1FlexGridExtendFeeType);
            this.splitContainer.Size = new System.Drawing.Size(802, 557);
            this.splitContainer.SplitterDistance = 87;
            this.splitContainer.TabIndex = 1;
            // 
            // c1FlexGridExtendFeeType
            // 
            this.c1FlexGridExtendFeeType.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridExtendFeeType.BackColor = System.Drawing.Color.White;
            this.c1FlexGridExtendFeeType.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridExtendFeeType.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:28;Visible:False;}\t1{Width:77;}\t3{Visible:False;}\t4{Visible:False;}\t5{Visible:False;}\t6{Visible:False;}\t7{Visible:False;}\t8{Visible:False;}\t9{Visible:False;}\t";
            this.c1FlexGridExtendFeeType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridExtendFeeType.ExtendLastCol = true;
            this.c1FlexGridExtendFeeType.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridExtendFeeType.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridExtendFeeType.Name = "c1FlexGridExtendFeeType";
            this.c1FlexGridExtendFeeType.Rows.Count = 10;
            this.c1FlexGridExtendFeeType.Rows.DefaultSize = 20;
            this.c1FlexGridExtendFeeType.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridExtendFeeType.ShowCellLabels = true;
            this.c1FlexGridExtendFeeType.Size = new System.Drawing.Size(802, 87);
            this.c1FlexGridExtendFeeType.StyleInfo = resources.GetString("c1FlexGridExtendFeeType.StyleInfo");
            this.c1FlexGridExtendFeeType.TabIndex = 1;
            // 
            // UserControlProjectFee
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "UserControlProjectFee";
            this.Size = new System.Drawing.Size(802, 557);
            this.Load += new System.EventHandler(this.UserControlProjectFee_Load);
            this.splitContainer.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridExtendFeeType)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.SplitContainer splitContainer;
        private Base.CustomControls.C0FlexGridExtend c1FlexGridExtendFeeType;
        public Base.CustomControls.C1FlexGridExtend<FeePackEntity> m_c1FlexGridExtendFeeList;
    }
}
