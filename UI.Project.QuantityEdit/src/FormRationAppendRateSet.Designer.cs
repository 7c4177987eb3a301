namespace UI.Project.QuantityEdit
{
    partial class FormRationAppendRateSet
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRationAppendRateSet));
            this.panel1 = new System.Windows.Forms.Panel();
            this.C0FlexGridRationAppendRate = new Base.CustomControls.C0FlexGridExtend();
            this.buttonCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.buttonOk = new Base.CustomControls.C1ButtonExtendOK();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.C0FlexGridRationAppendRate)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.C0FlexGridRationAppendRate);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(440, 250);
            this.panel1.TabIndex = 0;
            // 
            // C0FlexGridRationAppendRate
            // 
            this.C0FlexGridRationAppendRate.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.C0FlexGridRationAppendRate.BackColor = System.Drawing.Color.White;
            this.C0FlexGridRationAppendRate.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.C0FlexGridRationAppendRate.ColumnInfo = resources.GetString("C0FlexGridRationAppendRate.ColumnInfo");
            this.C0FlexGridRationAppendRate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.C0FlexGridRationAppendRate.ExtendLastCol = true;
            this.C0FlexGridRationAppendRate.Font = new System.Drawing.Font("宋体", 9F);
            this.C0FlexGridRationAppendRate.Location = new System.Drawing.Point(0, 0);
            this.C0FlexGridRationAppendRate.Name = "C0FlexGridRationAppendRate";
            this.C0FlexGridRationAppendRate.Rows.Count = 1;
            this.C0FlexGridRationAppendRate.Rows.DefaultSize = 20;
            this.C0FlexGridRationAppendRate.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.C0FlexGridRationAppendRate.ShowCellLabels = true;
            this.C0FlexGridRationAppendRate.Size = new System.Drawing.Size(440, 250);
            this.C0FlexGridRationAppendRate.StyleInfo = resources.GetString("C0FlexGridRationAppendRate.StyleInfo");
            this.C0FlexGridRationAppendRate.TabIndex = 2;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new System.Drawing.Point(336, 256);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonOk.Image = ((System.Drawing.Image)(resources.GetObject("buttonOk.Image")));
            this.buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOk.Location = new System.Drawing.Point(255, 256);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 25);
            this.buttonOk.TabIndex = 7;
            this.buttonOk.Text = "确定";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOk.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // FormRationAppendRateSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(440, 285);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRationAppendRateSet";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "定额附加系数";
            this.Load += new System.EventHandler(this.FormRationAppendRateSet_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.C0FlexGridRationAppendRate)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private Base.CustomControls.C0FlexGridExtend C0FlexGridRationAppendRate;
        private Base.CustomControls.C1ButtonExtendCancel buttonCancel;
        private Base.CustomControls.C1ButtonExtendOK buttonOk;
    }
}
