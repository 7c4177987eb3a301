namespace TypicalCostLib
{
    partial class UserControlTypicalSoilPropertyRatio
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlTypicalSoilPropertyRatio));
            this.c0FlexGridExtendSoilPropertyRatio = new Base.CustomControls.C0FlexGridExtend();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendSoilPropertyRatio)).BeginInit();
            this.SuspendLayout();
            // 
            // c0FlexGridExtendSoilPropertyRatio
            // 
            this.c0FlexGridExtendSoilPropertyRatio.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtendSoilPropertyRatio.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtendSoilPropertyRatio.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendSoilPropertyRatio.ColumnInfo = resources.GetString("c0FlexGridExtendSoilPropertyRatio.ColumnInfo");
            this.c0FlexGridExtendSoilPropertyRatio.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendSoilPropertyRatio.ExtendLastCol = true;
            this.c0FlexGridExtendSoilPropertyRatio.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtendSoilPropertyRatio.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendSoilPropertyRatio.Name = "c0FlexGridExtendSoilPropertyRatio";
            this.c0FlexGridExtendSoilPropertyRatio.Rows.Count = 2;
            this.c0FlexGridExtendSoilPropertyRatio.Rows.DefaultSize = 20;
            this.c0FlexGridExtendSoilPropertyRatio.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0FlexGridExtendSoilPropertyRatio.ShowCellLabels = true;
            this.c0FlexGridExtendSoilPropertyRatio.Size = new System.Drawing.Size(531, 276);
            this.c0FlexGridExtendSoilPropertyRatio.StyleInfo = resources.GetString("c0FlexGridExtendSoilPropertyRatio.StyleInfo");
            this.c0FlexGridExtendSoilPropertyRatio.TabIndex = 1;
            this.c0FlexGridExtendSoilPropertyRatio.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendSoilPropertyRatio_BeforeEdit);
            this.c0FlexGridExtendSoilPropertyRatio.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendSoilPropertyRatio_AfterEdit);
            // 
            // UserControlTypicalSoilPropertyRatio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c0FlexGridExtendSoilPropertyRatio);
            this.Name = "UserControlTypicalSoilPropertyRatio";
            this.Size = new System.Drawing.Size(531, 276);
            this.Load += new System.EventHandler(this.UserControlTypicalSoilPropertyRatio_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendSoilPropertyRatio)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendSoilPropertyRatio;
    }
}
