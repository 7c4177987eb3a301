namespace TypicalCostLib
{
    partial class UserControlStandardCost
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlStandardCost));
            this.c0FlexGridExtendStandardCost = new Base.CustomControls.C0FlexGridExtend();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendStandardCost)).BeginInit();
            this.SuspendLayout();
            // 
            // c0FlexGridExtendStandardCost
            // 
            this.c0FlexGridExtendStandardCost.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtendStandardCost.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtendStandardCost.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendStandardCost.ColumnInfo = resources.GetString("c0FlexGridExtendStandardCost.ColumnInfo");
            this.c0FlexGridExtendStandardCost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendStandardCost.ExtendLastCol = true;
            this.c0FlexGridExtendStandardCost.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtendStandardCost.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendStandardCost.Name = "c0FlexGridExtendStandardCost";
            this.c0FlexGridExtendStandardCost.Rows.Count = 1;
            this.c0FlexGridExtendStandardCost.Rows.DefaultSize = 20;
            this.c0FlexGridExtendStandardCost.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.MergedRange;
            this.c0FlexGridExtendStandardCost.ShowCellLabels = true;
            this.c0FlexGridExtendStandardCost.Size = new System.Drawing.Size(634, 223);
            this.c0FlexGridExtendStandardCost.StyleInfo = resources.GetString("c0FlexGridExtendStandardCost.StyleInfo");
            this.c0FlexGridExtendStandardCost.TabIndex = 1;
            this.c0FlexGridExtendStandardCost.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendStandardCost_BeforeEdit);
            this.c0FlexGridExtendStandardCost.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendStandardCost_AfterEdit);
            // 
            // UserControlStandardCost
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c0FlexGridExtendStandardCost);
            this.Name = "UserControlStandardCost";
            this.Size = new System.Drawing.Size(634, 223);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendStandardCost)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendStandardCost;
    }
}
