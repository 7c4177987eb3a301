namespace UI.Project.ProjectFee
{
    partial class FormTotalBudgetTable
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTotalBudgetTable));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.cbtGetDefault = new Base.CustomControls.GradientButton();
            this.cbtImport = new Base.CustomControls.GradientButton();
            this.cbtExport = new Base.CustomControls.GradientButton();
            this.buttonCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.buttonOk = new Base.CustomControls.C1ButtonExtendOK();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.cbtGetDefault);
            this.splitContainer1.Panel2.Controls.Add(this.cbtImport);
            this.splitContainer1.Panel2.Controls.Add(this.cbtExport);
            this.splitContainer1.Panel2.Controls.Add(this.buttonCancel);
            this.splitContainer1.Panel2.Controls.Add(this.buttonOk);
            this.splitContainer1.Size = new System.Drawing.Size(792, 569);
            this.splitContainer1.SplitterDistance = 524;
            this.splitContainer1.TabIndex = 15;
            // 
            // cbtGetDefault
            // 
            this.cbtGetDefault.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtGetDefault.GradientColor = System.Drawing.Color.FromArgb(192, 211, 235);
            this.cbtGetDefault.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtGetDefault.Location = new System.Drawing.Point(187, 7);
            this.cbtGetDefault.Name = "cbtGetDefault";
            this.cbtGetDefault.Size = new System.Drawing.Size(75, 25);
            this.cbtGetDefault.TabIndex = 21;
            this.cbtGetDefault.Text = "还原默认";
            this.cbtGetDefault.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtGetDefault.UseVisualStyleBackColor = true;
            this.cbtGetDefault.Click += new System.EventHandler(this.cbtGetDefault_Click);
            // 
            // cbtImport
            // 
            this.cbtImport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtImport.GradientColor = System.Drawing.Color.FromArgb(192, 211, 235);
            this.cbtImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtImport.Location = new System.Drawing.Point(21, 7);
            this.cbtImport.Name = "cbtImport";
            this.cbtImport.Size = new System.Drawing.Size(75, 25);
            this.cbtImport.TabIndex = 19;
            this.cbtImport.Text = "导入模板";
            this.cbtImport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtImport.UseVisualStyleBackColor = true;
            this.cbtImport.Click += new System.EventHandler(this.cbtImport_Click);
            // 
            // cbtExport
            // 
            this.cbtExport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtExport.GradientColor = System.Drawing.Color.FromArgb(192, 211, 235);
            this.cbtExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtExport.Location = new System.Drawing.Point(104, 7);
            this.cbtExport.Name = "cbtExport";
            this.cbtExport.Size = new System.Drawing.Size(75, 25);
            this.cbtExport.TabIndex = 20;
            this.cbtExport.Text = "导出模板";
            this.cbtExport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtExport.UseVisualStyleBackColor = true;
            this.cbtExport.Click += new System.EventHandler(this.cbtExport_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new System.Drawing.Point(689, 7);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(83, 25);
            this.buttonCancel.TabIndex = 18;
            this.buttonCancel.Text = "   取 消(&C)";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonOk.Image = ((System.Drawing.Image)(resources.GetObject("buttonOk.Image")));
            this.buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOk.Location = new System.Drawing.Point(593, 7);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(88, 25);
            this.buttonOk.TabIndex = 17;
            this.buttonOk.Text = "  确 定(&O)";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOk.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // FormTotalBudgetTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 569);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTotalBudgetTable";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "编制总算表模板";
            this.Load += new System.EventHandler(this.FormSelectFeeTableMode_Load);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private Base.CustomControls.C1ButtonExtendCancel buttonCancel;
        private Base.CustomControls.C1ButtonExtendOK buttonOk;
        private Base.CustomControls.GradientButton cbtGetDefault;
        private Base.CustomControls.GradientButton cbtImport;
        private Base.CustomControls.GradientButton cbtExport;
    }
}
