namespace UI.Project.QuantityEdit
{
    partial class FormSetMaterialType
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetMaterialType));
            this.panel1 = new System.Windows.Forms.Panel();
            this.c1FlexGridMaterialList = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel2 = new System.Windows.Forms.Panel();
            this.c1ButtonExtendCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.c1ButtonExtendOK = new Base.CustomControls.C1ButtonExtendOK();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonImport = new Base.CustomControls.GradientButton();
            this.buttonExport = new Base.CustomControls.GradientButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridMaterialList)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.c1FlexGridMaterialList);
            this.panel1.Location = new System.Drawing.Point(0, 65);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(842, 442);
            this.panel1.TabIndex = 1;
            // 
            // c1FlexGridMaterialList
            // 
            this.c1FlexGridMaterialList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridMaterialList.ColumnInfo = resources.GetString("c1FlexGridMaterialList.ColumnInfo");
            this.c1FlexGridMaterialList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridMaterialList.ExtendLastCol = true;
            this.c1FlexGridMaterialList.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridMaterialList.Name = "c1FlexGridMaterialList";
            this.c1FlexGridMaterialList.Rows.Count = 4;
            this.c1FlexGridMaterialList.Rows.DefaultSize = 20;
            this.c1FlexGridMaterialList.Size = new System.Drawing.Size(842, 442);
            this.c1FlexGridMaterialList.StyleInfo = resources.GetString("c1FlexGridMaterialList.StyleInfo");
            this.c1FlexGridMaterialList.TabIndex = 2;
            this.c1FlexGridMaterialList.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Blue;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonImport);
            this.panel2.Controls.Add(this.buttonExport);
            this.panel2.Controls.Add(this.c1ButtonExtendCancel);
            this.panel2.Controls.Add(this.c1ButtonExtendOK);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 506);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(842, 38);
            this.panel2.TabIndex = 2;
            // 
            // c1ButtonExtendCancel
            // 
            this.c1ButtonExtendCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.c1ButtonExtendCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendCancel.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendCancel.Image")));
            this.c1ButtonExtendCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendCancel.Location = new System.Drawing.Point(755, 7);
            this.c1ButtonExtendCancel.Name = "c1ButtonExtendCancel";
            this.c1ButtonExtendCancel.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonExtendCancel.TabIndex = 1;
            this.c1ButtonExtendCancel.Text = "  取消(&C)";
            this.c1ButtonExtendCancel.UseVisualStyleBackColor = true;
            this.c1ButtonExtendCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendCancel.Click += new System.EventHandler(this.c1ButtonExtendCancel_Click);
            // 
            // c1ButtonExtendOK
            // 
            this.c1ButtonExtendOK.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendOK.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendOK.Image")));
            this.c1ButtonExtendOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendOK.Location = new System.Drawing.Point(662, 7);
            this.c1ButtonExtendOK.Name = "c1ButtonExtendOK";
            this.c1ButtonExtendOK.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonExtendOK.TabIndex = 0;
            this.c1ButtonExtendOK.Text = "  确定(&O)";
            this.c1ButtonExtendOK.UseVisualStyleBackColor = true;
            this.c1ButtonExtendOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendOK.Click += new System.EventHandler(this.c1ButtonExtendOK_Click);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage")));
            this.panel3.Controls.Add(this.label2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(842, 66);
            this.panel3.TabIndex = 26;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(39, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(437, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "设置每一个材料的指标类型，单击“计算指标”，统计实际工程的主要技术指标。";
            // 
            // buttonImport
            // 
            this.buttonImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonImport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(206)))), ((int)(((byte)(230)))));
            this.buttonImport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonImport.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonImport.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.buttonImport.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonImport.Location = new System.Drawing.Point(12, 7);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(100, 23);
            this.buttonImport.TabIndex = 47;
            this.buttonImport.Text = "导入指标类别";
            this.buttonImport.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.buttonImport.UseVisualStyleBackColor = false;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // buttonExport
            // 
            this.buttonExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(206)))), ((int)(((byte)(230)))));
            this.buttonExport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonExport.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonExport.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.buttonExport.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonExport.Location = new System.Drawing.Point(118, 7);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(100, 23);
            this.buttonExport.TabIndex = 48;
            this.buttonExport.Text = "导出指标类别";
            this.buttonExport.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.buttonExport.UseVisualStyleBackColor = false;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // FormSetMaterialType
            // 
            this.AcceptButton = this.c1ButtonExtendOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.c1ButtonExtendCancel;
            this.ClientSize = new System.Drawing.Size(842, 544);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetMaterialType";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置材料指标类别";
            this.Load += new System.EventHandler(this.FormSetMaterialType_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridMaterialList)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridMaterialList;
        private System.Windows.Forms.Panel panel2;
        private Base.CustomControls.C1ButtonExtendCancel c1ButtonExtendCancel;
        private Base.CustomControls.C1ButtonExtendOK c1ButtonExtendOK;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label2;
        private Base.CustomControls.GradientButton buttonImport;
        private Base.CustomControls.GradientButton buttonExport;
    }
}
