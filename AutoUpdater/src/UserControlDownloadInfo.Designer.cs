namespace AutoUpdater
{
    partial class UserControlDownloadInfo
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlDownloadInfo));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.c0FlexGridExtendFileInfo = new Base.CustomControls.C0FlexGridExtend();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labelDcription = new System.Windows.Forms.Label();
            this.labelNextStep = new System.Windows.Forms.Label();
            this.ProgressBarDownFile = new System.Windows.Forms.ProgressBar();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxShowAll = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendFileInfo)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(490, 395);
            this.panel1.TabIndex = 4;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.c0FlexGridExtendFileInfo);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 23);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(490, 329);
            this.panel4.TabIndex = 5;
            // 
            // c0FlexGridExtendFileInfo
            // 
            this.c0FlexGridExtendFileInfo.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtendFileInfo.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtendFileInfo.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendFileInfo.ColumnInfo = resources.GetString("c0FlexGridExtendFileInfo.ColumnInfo");
            this.c0FlexGridExtendFileInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendFileInfo.ExtendLastCol = true;
            this.c0FlexGridExtendFileInfo.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtendFileInfo.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendFileInfo.Name = "c0FlexGridExtendFileInfo";
            this.c0FlexGridExtendFileInfo.Rows.Count = 1;
            this.c0FlexGridExtendFileInfo.Rows.DefaultSize = 20;
            this.c0FlexGridExtendFileInfo.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0FlexGridExtendFileInfo.ShowCellLabels = true;
            this.c0FlexGridExtendFileInfo.Size = new System.Drawing.Size(490, 329);
            this.c0FlexGridExtendFileInfo.StyleInfo = resources.GetString("c0FlexGridExtendFileInfo.StyleInfo");
            this.c0FlexGridExtendFileInfo.TabIndex = 1;
            this.c0FlexGridExtendFileInfo.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendFileInfo_AfterEdit);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.labelDcription);
            this.panel3.Controls.Add(this.labelNextStep);
            this.panel3.Controls.Add(this.ProgressBarDownFile);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 352);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(490, 41);
            this.panel3.TabIndex = 5;
            // 
            // labelDcription
            // 
            this.labelDcription.AutoSize = true;
            this.labelDcription.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelDcription.Location = new System.Drawing.Point(0, 29);
            this.labelDcription.Name = "labelDcription";
            this.labelDcription.Size = new System.Drawing.Size(0, 12);
            this.labelDcription.TabIndex = 6;
            // 
            // labelNextStep
            // 
            this.labelNextStep.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelNextStep.Location = new System.Drawing.Point(0, 0);
            this.labelNextStep.Name = "labelNextStep";
            this.labelNextStep.Size = new System.Drawing.Size(490, 11);
            this.labelNextStep.TabIndex = 4;
            this.labelNextStep.Text = "下载进度";
            // 
            // ProgressBarDownFile
            // 
            this.ProgressBarDownFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ProgressBarDownFile.Location = new System.Drawing.Point(0, 14);
            this.ProgressBarDownFile.Name = "ProgressBarDownFile";
            this.ProgressBarDownFile.Size = new System.Drawing.Size(490, 10);
            this.ProgressBarDownFile.TabIndex = 5;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.checkBoxShowAll);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(490, 23);
            this.panel2.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(166, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(323, 12);
            this.label1.TabIndex = 12;
            this.label1.Text = "*注意：资源文件下载更新后，重启工程造价软件才能生效！";
            // 
            // checkBoxShowAll
            // 
            this.checkBoxShowAll.AutoSize = true;
            this.checkBoxShowAll.Location = new System.Drawing.Point(8, 3);
            this.checkBoxShowAll.Name = "checkBoxShowAll";
            this.checkBoxShowAll.Size = new System.Drawing.Size(156, 16);
            this.checkBoxShowAll.TabIndex = 10;
            this.checkBoxShowAll.Text = "显示服务器所有下载列表";
            this.checkBoxShowAll.UseVisualStyleBackColor = true;
            this.checkBoxShowAll.CheckedChanged += new System.EventHandler(this.checkBoxShowAll_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox2.Location = new System.Drawing.Point(0, 393);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(490, 2);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "groupBox2";
            // 
            // UserControlDownloadInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "UserControlDownloadInfo";
            this.Size = new System.Drawing.Size(490, 395);
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendFileInfo)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendFileInfo;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ProgressBar ProgressBarDownFile;
        private System.Windows.Forms.Label labelNextStep;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox checkBoxShowAll;
        private System.Windows.Forms.Label labelDcription;
        private System.Windows.Forms.Label label1;
    }
}
