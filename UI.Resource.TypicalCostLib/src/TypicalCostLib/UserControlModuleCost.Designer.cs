namespace TypicalCostLib
{
    partial class UserControlModuleCost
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlModuleCost));
            this.c0FlexGridExtendTypicalTotalFee = new Base.CustomControls.C0FlexGridExtend();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendTypicalTotalFee)).BeginInit();
            this.SuspendLayout();
            // 
            // c0FlexGridExtendTypicalTotalFee
            // 
            this.c0FlexGridExtendTypicalTotalFee.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtendTypicalTotalFee.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtendTypicalTotalFee.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendTypicalTotalFee.ColumnInfo = resources.GetString("c0FlexGridExtendTypicalTotalFee.ColumnInfo");
            this.c0FlexGridExtendTypicalTotalFee.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendTypicalTotalFee.ExtendLastCol = true;
            this.c0FlexGridExtendTypicalTotalFee.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtendTypicalTotalFee.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendTypicalTotalFee.Name = "c0FlexGridExtendTypicalTotalFee";
            this.c0FlexGridExtendTypicalTotalFee.Rows.Count = 1;
            this.c0FlexGridExtendTypicalTotalFee.Rows.DefaultSize = 20;
            this.c0FlexGridExtendTypicalTotalFee.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0FlexGridExtendTypicalTotalFee.ShowCellLabels = true;
            this.c0FlexGridExtendTypicalTotalFee.Size = new System.Drawing.Size(711, 275);
            this.c0FlexGridExtendTypicalTotalFee.StyleInfo = resources.GetString("c0FlexGridExtendTypicalTotalFee.StyleInfo");
            this.c0FlexGridExtendTypicalTotalFee.TabIndex = 1;
            // 
            // UserControlModuleCost
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c0FlexGridExtendTypicalTotalFee);
            this.Name = "UserControlModuleCost";
            this.Size = new System.Drawing.Size(711, 275);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendTypicalTotalFee)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendTypicalTotalFee;
    }
}
