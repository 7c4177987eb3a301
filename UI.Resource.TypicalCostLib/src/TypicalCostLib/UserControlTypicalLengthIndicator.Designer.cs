namespace TypicalCostLib
{
    partial class UserControlTypicalLengthIndicator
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlTypicalLengthIndicator));
            this.c0FlexGridExtendLengthIndicator = new Base.CustomControls.C0FlexGridExtend();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendLengthIndicator)).BeginInit();
            this.SuspendLayout();
            // 
            // c0FlexGridExtendLengthIndicator
            // 
            this.c0FlexGridExtendLengthIndicator.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtendLengthIndicator.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtendLengthIndicator.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendLengthIndicator.ColumnInfo = resources.GetString("c0FlexGridExtendLengthIndicator.ColumnInfo");
            this.c0FlexGridExtendLengthIndicator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendLengthIndicator.ExtendLastCol = true;
            this.c0FlexGridExtendLengthIndicator.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtendLengthIndicator.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendLengthIndicator.Name = "c0FlexGridExtendLengthIndicator";
            this.c0FlexGridExtendLengthIndicator.Rows.Count = 2;
            this.c0FlexGridExtendLengthIndicator.Rows.DefaultSize = 20;
            this.c0FlexGridExtendLengthIndicator.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0FlexGridExtendLengthIndicator.ShowCellLabels = true;
            this.c0FlexGridExtendLengthIndicator.Size = new System.Drawing.Size(578, 349);
            this.c0FlexGridExtendLengthIndicator.StyleInfo = resources.GetString("c0FlexGridExtendLengthIndicator.StyleInfo");
            this.c0FlexGridExtendLengthIndicator.TabIndex = 1;
            this.c0FlexGridExtendLengthIndicator.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendLengthIndicator_BeforeEdit);
            this.c0FlexGridExtendLengthIndicator.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendLengthIndicator_AfterEdit);
            // 
            // UserControlTypicalLengthIndicator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c0FlexGridExtendLengthIndicator);
            this.Name = "UserControlTypicalLengthIndicator";
            this.Size = new System.Drawing.Size(578, 349);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendLengthIndicator)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendLengthIndicator;
    }
}
