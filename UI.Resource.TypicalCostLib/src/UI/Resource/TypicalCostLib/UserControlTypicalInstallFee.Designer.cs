namespace UI.Resource.TypicalCostLib
{
    partial class UserControlTypicalInstallFee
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
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlTypicalInstallFee));
            this.c0FlexGridExtendInstallFee = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendInstallFee)).BeginInit();
            this.SuspendLayout();
            // 
            // c0FlexGridExtendInstallFee
            // 
            this.c0FlexGridExtendInstallFee.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendInstallFee.ColumnInfo = resources.GetString("c0FlexGridExtendInstallFee.ColumnInfo");
            this.c0FlexGridExtendInstallFee.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendInstallFee.ExtendLastCol = true;
            this.c0FlexGridExtendInstallFee.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendInstallFee.Name = "c0FlexGridExtendInstallFee";
            this.c0FlexGridExtendInstallFee.Rows.Count = 4;
            this.c0FlexGridExtendInstallFee.Rows.DefaultSize = 20;
            this.c0FlexGridExtendInstallFee.Size = new System.Drawing.Size(495, 310);
            this.c0FlexGridExtendInstallFee.StyleInfo = resources.GetString("c0FlexGridExtendInstallFee.StyleInfo");
            this.c0FlexGridExtendInstallFee.TabIndex = 2;
            this.c0FlexGridExtendInstallFee.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Blue;
            this.c0FlexGridExtendInstallFee.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendInstallFee_BeforeEdit);
            this.c0FlexGridExtendInstallFee.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendInstallFee_AfterEdit);
            // 
            // UserControlTypicalInstallFee
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c0FlexGridExtendInstallFee);
            this.Name = "UserControlTypicalInstallFee";
            this.Size = new System.Drawing.Size(495, 310);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendInstallFee)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private C1.Win.C1FlexGrid.C1FlexGrid c0FlexGridExtendInstallFee;
    }
}
