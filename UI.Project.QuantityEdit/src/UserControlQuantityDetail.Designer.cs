namespace UI.Project.QuantityEdit
{
    partial class UserControlQuantityDetail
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlQuantityDetail));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.C0FlexGridInfo = new Base.CustomControls.C0FlexGridExtend();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.C0FlexGridInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.C0FlexGridInfo);
            this.splitContainer1.Size = new System.Drawing.Size(478, 395);
            this.splitContainer1.SplitterDistance = 112;
            this.splitContainer1.TabIndex = 0;
            // 
            // C0FlexGridInfo
            // 
            this.C0FlexGridInfo.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.C0FlexGridInfo.BackColor = System.Drawing.Color.White;
            this.C0FlexGridInfo.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.C0FlexGridInfo.ColumnInfo = resources.GetString("C0FlexGridInfo.ColumnInfo");
            this.C0FlexGridInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.C0FlexGridInfo.ExtendLastCol = true;
            this.C0FlexGridInfo.Font = new System.Drawing.Font("宋体", 9F);
            this.C0FlexGridInfo.Location = new System.Drawing.Point(0, 0);
            this.C0FlexGridInfo.Name = "C0FlexGridInfo";
            this.C0FlexGridInfo.Rows.DefaultSize = 20;
            this.C0FlexGridInfo.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.C0FlexGridInfo.Size = new System.Drawing.Size(112, 395);
            this.C0FlexGridInfo.StyleInfo = resources.GetString("C0FlexGridInfo.StyleInfo");
            this.C0FlexGridInfo.TabIndex = 1;
            // 
            // UserControlQuantityDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "UserControlQuantityDetail";
            this.Size = new System.Drawing.Size(478, 395);
            this.splitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.C0FlexGridInfo)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private Base.CustomControls.C0FlexGridExtend C0FlexGridInfo;
    }
}
