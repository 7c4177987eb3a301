namespace UI.Project.QuantityEdit.ImportCAD
{
    partial class UserControlCADInfo
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlCADInfo));
            this.c0FlexGridExtendCADInfo = new Base.CustomControls.C0FlexGridExtend();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendCADInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // c0FlexGridExtendCADInfo
            // 
            this.c0FlexGridExtendCADInfo.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtendCADInfo.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtendCADInfo.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendCADInfo.ColumnInfo = resources.GetString("c0FlexGridExtendCADInfo.ColumnInfo");
            this.c0FlexGridExtendCADInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendCADInfo.ExtendLastCol = true;
            this.c0FlexGridExtendCADInfo.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtendCADInfo.IgnoreDiacritics = true;
            this.c0FlexGridExtendCADInfo.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendCADInfo.Name = "c0FlexGridExtendCADInfo";
            this.c0FlexGridExtendCADInfo.Rows.Count = 2;
            this.c0FlexGridExtendCADInfo.Rows.DefaultSize = 20;
            this.c0FlexGridExtendCADInfo.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0FlexGridExtendCADInfo.ShowCellLabels = true;
            this.c0FlexGridExtendCADInfo.Size = new System.Drawing.Size(718, 305);
            this.c0FlexGridExtendCADInfo.StyleInfo = resources.GetString("c0FlexGridExtendCADInfo.StyleInfo");
            this.c0FlexGridExtendCADInfo.TabIndex = 13;
            // 
            // UserControlCADInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c0FlexGridExtendCADInfo);
            this.Name = "UserControlCADInfo";
            this.Size = new System.Drawing.Size(718, 305);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendCADInfo)).EndInit();
            this.ResumeLayout(false);
        }

        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendCADInfo;
    }
}
