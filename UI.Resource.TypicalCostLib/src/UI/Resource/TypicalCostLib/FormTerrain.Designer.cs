namespace UI.Resource.TypicalCostLib
{
    partial class FormTerrain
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTerrain));
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.buttonOK = new Base.CustomControls.C1ButtonExtendOK();
            this.panel1 = new System.Windows.Forms.Panel();
            this.c0FlexGridExtendTerainFactor = new Base.CustomControls.C0FlexGridExtend();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendTerainFactor)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonCancel);
            this.panel2.Controls.Add(this.buttonOK);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 160);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(338, 42);
            this.panel2.TabIndex = 10;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new System.Drawing.Point(260, 13);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(72, 25);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonOK.Image = ((System.Drawing.Image)(resources.GetObject("buttonOK.Image")));
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.Location = new System.Drawing.Point(168, 13);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(77, 25);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.c0FlexGridExtendTerainFactor);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(338, 153);
            this.panel1.TabIndex = 9;
            // 
            // c0FlexGridExtendTerainFactor
            // 
            this.c0FlexGridExtendTerainFactor.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtendTerainFactor.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtendTerainFactor.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendTerainFactor.ColumnInfo = resources.GetString("c0FlexGridExtendTerainFactor.ColumnInfo");
            this.c0FlexGridExtendTerainFactor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendTerainFactor.ExtendLastCol = true;
            this.c0FlexGridExtendTerainFactor.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtendTerainFactor.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendTerainFactor.Name = "c0FlexGridExtendTerainFactor";
            this.c0FlexGridExtendTerainFactor.Rows.Count = 6;
            this.c0FlexGridExtendTerainFactor.Rows.DefaultSize = 20;
            this.c0FlexGridExtendTerainFactor.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0FlexGridExtendTerainFactor.ShowCellLabels = true;
            this.c0FlexGridExtendTerainFactor.Size = new System.Drawing.Size(338, 153);
            this.c0FlexGridExtendTerainFactor.StyleInfo = resources.GetString("c0FlexGridExtendTerainFactor.StyleInfo");
            this.c0FlexGridExtendTerainFactor.TabIndex = 1;
            this.c0FlexGridExtendTerainFactor.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendTerainFactor_AfterEdit);
            // 
            // FormTerrain
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(338, 202);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTerrain";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置地形";
            this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2010Blue;
            this.Load += new System.EventHandler(this.FormExportFile_Load);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendTerainFactor)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel2;
        private Base.CustomControls.C1ButtonExtendCancel buttonCancel;
        private Base.CustomControls.C1ButtonExtendOK buttonOK;
        private System.Windows.Forms.Panel panel1;
        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendTerainFactor;
    }
}
