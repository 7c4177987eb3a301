namespace TypicalCostLib
{
    partial class UserControlTypicalGeneralConditions
    {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlTypicalGeneralConditions));
            this.c0FlexGridExtendGeneralConditions = new Base.CustomControls.C0FlexGridExtend();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendGeneralConditions)).BeginInit();
            this.SuspendLayout();
            // 
            // c0FlexGridExtendGeneralConditions
            // 
            this.c0FlexGridExtendGeneralConditions.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtendGeneralConditions.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtendGeneralConditions.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendGeneralConditions.ColumnInfo = resources.GetString("c0FlexGridExtendGeneralConditions.ColumnInfo");
            this.c0FlexGridExtendGeneralConditions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendGeneralConditions.ExtendLastCol = true;
            this.c0FlexGridExtendGeneralConditions.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtendGeneralConditions.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendGeneralConditions.Name = "c0FlexGridExtendGeneralConditions";
            this.c0FlexGridExtendGeneralConditions.Rows.Count = 2;
            this.c0FlexGridExtendGeneralConditions.Rows.DefaultSize = 20;
            this.c0FlexGridExtendGeneralConditions.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0FlexGridExtendGeneralConditions.ShowCellLabels = true;
            this.c0FlexGridExtendGeneralConditions.Size = new System.Drawing.Size(632, 471);
            this.c0FlexGridExtendGeneralConditions.StyleInfo = resources.GetString("c0FlexGridExtendGeneralConditions.StyleInfo");
            this.c0FlexGridExtendGeneralConditions.TabIndex = 1;
            this.c0FlexGridExtendGeneralConditions.EnterCell += new System.EventHandler(this.c0FlexGridExtendGeneralConditions_EnterCell);
            this.c0FlexGridExtendGeneralConditions.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendGeneralConditions_BeforeEdit);
            this.c0FlexGridExtendGeneralConditions.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendGeneralConditions_AfterEdit);
            // 
            // UserControlTypicalGeneralConditions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c0FlexGridExtendGeneralConditions);
            this.Name = "UserControlTypicalGeneralConditions";
            this.Size = new System.Drawing.Size(632, 471);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendGeneralConditions)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendGeneralConditions;
    }
}
