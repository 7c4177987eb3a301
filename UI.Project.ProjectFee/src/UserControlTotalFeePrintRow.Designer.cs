namespace UI.Project.ProjectFee
{
    partial class UserControlTotalFeePrintRow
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlTotalFeePrintRow));
            this.c1FlexGridExtendRow = new Base.CustomControls.C0FlexGridExtend();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridExtendRow)).BeginInit();
            this.SuspendLayout();
            // 
            // c1FlexGridExtendRow
            // 
            this.c1FlexGridExtendRow.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridExtendRow.BackColor = System.Drawing.Color.White;
            this.c1FlexGridExtendRow.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridExtendRow.ColumnInfo = resources.GetString("c1FlexGridExtendRow.ColumnInfo");
            this.c1FlexGridExtendRow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridExtendRow.ExtendLastCol = true;
            this.c1FlexGridExtendRow.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridExtendRow.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridExtendRow.Name = "c1FlexGridExtendRow";
            this.c1FlexGridExtendRow.Rows.Count = 10;
            this.c1FlexGridExtendRow.Rows.DefaultSize = 20;
            this.c1FlexGridExtendRow.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridExtendRow.ShowCellLabels = true;
            this.c1FlexGridExtendRow.Size = new System.Drawing.Size(475, 360);
            this.c1FlexGridExtendRow.StyleInfo = resources.GetString("c1FlexGridExtendRow.StyleInfo");
            this.c1FlexGridExtendRow.TabIndex = 1;
            // 
            // UserControlTotalFeePrintRow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c1FlexGridExtendRow);
            this.Name = "UserControlTotalFeePrintRow";
            this.Size = new System.Drawing.Size(475, 360);
            this.Load += new System.EventHandler(this.UserControlTotalFeePrintRow_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridExtendRow)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Base.CustomControls.C0FlexGridExtend c1FlexGridExtendRow;
        private Base.CustomControls.C1FlexGridExtend<Model.FeeTableModel.TotalFeeEntity> m_c1FlexGridExtendTotalFeeList;
    }
}
