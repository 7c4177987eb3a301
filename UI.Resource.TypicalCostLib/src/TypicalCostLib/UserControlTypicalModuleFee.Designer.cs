namespace TypicalCostLib
{
    partial class UserControlTypicalModuleFee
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlTypicalModuleFee));
            this.c0FlexGridExtendFee = new Base.CustomControls.C0FlexGridExtend();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendFee)).BeginInit();
            this.SuspendLayout();
            // 
            // c0FlexGridExtendFee
            // 
            this.c0FlexGridExtendFee.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtendFee.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtendFee.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendFee.ColumnInfo = resources.GetString("c0FlexGridExtendFee.ColumnInfo");
            this.c0FlexGridExtendFee.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendFee.ExtendLastCol = true;
            this.c0FlexGridExtendFee.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtendFee.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendFee.Name = "c0FlexGridExtendFee";
            this.c0FlexGridExtendFee.Rows.Count = 10;
            this.c0FlexGridExtendFee.Rows.DefaultSize = 20;
            this.c0FlexGridExtendFee.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0FlexGridExtendFee.ShowCellLabels = true;
            this.c0FlexGridExtendFee.Size = new System.Drawing.Size(742, 385);
            this.c0FlexGridExtendFee.StyleInfo = resources.GetString("c0FlexGridExtendFee.StyleInfo");
            this.c0FlexGridExtendFee.TabIndex = 1;
            this.c0FlexGridExtendFee.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendFee_BeforeEdit);
            this.c0FlexGridExtendFee.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendFee_AfterEdit);
            // 
            // UserControlTypicalModuleFee
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c0FlexGridExtendFee);
            this.Name = "UserControlTypicalModuleFee";
            this.Size = new System.Drawing.Size(742, 385);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendFee)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendFee;
    }
}
