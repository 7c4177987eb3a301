namespace UI.Project.ProjectInfo
{
    partial class UserControlAdjustRateTemplate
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlAdjustRateTemplate));
            this.pnlFeature = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonNewFolder = new Base.CustomControls.GradientButton();
            this.buttonDeleteFolder = new Base.CustomControls.GradientButton();
            this.buttonExportFile = new Base.CustomControls.GradientButton();
            this.buttonDeleteFile = new Base.CustomControls.GradientButton();
            this.pnlFundCollectDown = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.c1FlexGridExtendType = new Base.CustomControls.C0FlexGridExtend();
            this.panelRateDetail = new System.Windows.Forms.Panel();
            this.pnlFeature.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.pnlFundCollectDown.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridExtendType)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlFeature
            // 
            this.pnlFeature.BackColor = System.Drawing.Color.Transparent;
            this.pnlFeature.Controls.Add(this.flowLayoutPanel1);
            this.pnlFeature.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFeature.Location = new System.Drawing.Point(0, 0);
            this.pnlFeature.Name = "pnlFeature";
            this.pnlFeature.Size = new System.Drawing.Size(920, 29);
            this.pnlFeature.TabIndex = 1;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.Controls.Add(this.buttonNewFolder);
            this.flowLayoutPanel1.Controls.Add(this.buttonDeleteFolder);
            this.flowLayoutPanel1.Controls.Add(this.buttonExportFile);
            this.flowLayoutPanel1.Controls.Add(this.buttonDeleteFile);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(920, 29);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // buttonNewFolder
            // 
            this.buttonNewFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonNewFolder.Location = new System.Drawing.Point(3, 3);
            this.buttonNewFolder.Name = "buttonNewFolder";
            this.buttonNewFolder.Size = new System.Drawing.Size(86, 23);
            this.buttonNewFolder.TabIndex = 9;
            this.buttonNewFolder.Text = "新建文件夹";
            this.buttonNewFolder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonNewFolder.Click += new System.EventHandler(this.buttonNewFolder_Click);
            // 
            // buttonDeleteFolder
            // 
            this.buttonDeleteFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDeleteFolder.Location = new System.Drawing.Point(95, 3);
            this.buttonDeleteFolder.Name = "buttonDeleteFolder";
            this.buttonDeleteFolder.Size = new System.Drawing.Size(86, 23);
            this.buttonDeleteFolder.TabIndex = 11;
            this.buttonDeleteFolder.Text = "删除文件夹";
            this.buttonDeleteFolder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDeleteFolder.Click += new System.EventHandler(this.buttonDeleteFolder_Click);
            // 
            // buttonExportFile
            // 
            this.buttonExportFile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonExportFile.Location = new System.Drawing.Point(187, 3);
            this.buttonExportFile.Name = "buttonExportFile";
            this.buttonExportFile.Size = new System.Drawing.Size(74, 23);
            this.buttonExportFile.TabIndex = 10;
            this.buttonExportFile.Text = "导出模板";
            this.buttonExportFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonExportFile.Click += new System.EventHandler(this.buttonExportFile_Click);
            // 
            // buttonDeleteFile
            // 
            this.buttonDeleteFile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDeleteFile.Location = new System.Drawing.Point(267, 3);
            this.buttonDeleteFile.Name = "buttonDeleteFile";
            this.buttonDeleteFile.Size = new System.Drawing.Size(74, 23);
            this.buttonDeleteFile.TabIndex = 12;
            this.buttonDeleteFile.Text = "删除模板";
            this.buttonDeleteFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDeleteFile.Click += new System.EventHandler(this.buttonDeleteFile_Click);
            // 
            // pnlFundCollectDown
            // 
            this.pnlFundCollectDown.Controls.Add(this.splitContainer1);
            this.pnlFundCollectDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFundCollectDown.Location = new System.Drawing.Point(0, 29);
            this.pnlFundCollectDown.Name = "pnlFundCollectDown";
            this.pnlFundCollectDown.Size = new System.Drawing.Size(920, 682);
            this.pnlFundCollectDown.TabIndex = 2;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel1.Controls.Add(this.c1FlexGridExtendType);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel2.Controls.Add(this.panelRateDetail);
            this.splitContainer1.Size = new System.Drawing.Size(920, 682);
            this.splitContainer1.SplitterDistance = 173;
            this.splitContainer1.TabIndex = 3;
            // 
            // c1FlexGridExtendType
            // 
            this.c1FlexGridExtendType.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridExtendType.BackColor = System.Drawing.Color.White;
            this.c1FlexGridExtendType.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridExtendType.ColumnInfo = "3,1,0,0,0,100,Columns:0{Width:28;}\t";
            this.c1FlexGridExtendType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridExtendType.ExtendLastCol = true;
            this.c1FlexGridExtendType.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridExtendType.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridExtendType.Name = "c1FlexGridExtendType";
            this.c1FlexGridExtendType.Rows.DefaultSize = 20;
            this.c1FlexGridExtendType.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridExtendType.Size = new System.Drawing.Size(173, 682);
            this.c1FlexGridExtendType.StyleInfo = resources.GetString("c1FlexGridExtendType.StyleInfo");
            this.c1FlexGridExtendType.TabIndex = 1;
            this.c1FlexGridExtendType.Click += new System.EventHandler(this.c1FlexGridExtendType_Click);
            // 
            // panelRateDetail
            // 
            this.panelRateDetail.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(246)))), ((int)(((byte)(253)))));
            this.panelRateDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRateDetail.Location = new System.Drawing.Point(0, 0);
            this.panelRateDetail.Name = "panelRateDetail";
            this.panelRateDetail.Size = new System.Drawing.Size(743, 682);
            this.panelRateDetail.TabIndex = 0;
            // 
            // UserControlAdjustRateTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlFundCollectDown);
            this.Controls.Add(this.pnlFeature);
            this.Name = "UserControlAdjustRateTemplate";
            this.Size = new System.Drawing.Size(920, 711);
            this.Load += new System.EventHandler(this.UserControlAdjustRateTemplate_Load);
            this.pnlFeature.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.pnlFundCollectDown.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridExtendType)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlFeature;
        private System.Windows.Forms.Panel pnlFundCollectDown;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private Base.CustomControls.GradientButton buttonNewFolder;
        private Base.CustomControls.GradientButton buttonExportFile;
        private Base.CustomControls.C0FlexGridExtend c1FlexGridExtendType;
        private System.Windows.Forms.Panel panelRateDetail;
        private Base.CustomControls.GradientButton buttonDeleteFolder;
        private Base.CustomControls.GradientButton buttonDeleteFile;
    }
}
