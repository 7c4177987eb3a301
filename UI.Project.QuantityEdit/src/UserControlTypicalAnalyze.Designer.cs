namespace UI.Project.QuantityEdit
{
    partial class UserControlTypicalAnalyze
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlTypicalAnalyze));
            this.c1FlexGridCombinationList = new Base.CustomControls.C0FlexGridExtend();
            this.panel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.gradientButtonAutoJoin = new Base.CustomControls.GradientButton();
            this.gradientButtonBatchConnect = new Base.CustomControls.GradientButton();
            this.gradientButtonBatchDisconnect = new Base.CustomControls.GradientButton();
            this.buttonImport = new Base.CustomControls.GradientButton();
            this.buttonExport = new Base.CustomControls.GradientButton();
            this.gradientButtonCompare = new Base.CustomControls.GradientButton();
            this.c1HelperButton = new Base.CustomControls.C1HelperButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonParameterSet = new Base.CustomControls.GradientButton();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridCombinationList)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1FlexGridCombinationList
            // 
            this.c1FlexGridCombinationList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridCombinationList.BackColor = System.Drawing.Color.White;
            this.c1FlexGridCombinationList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridCombinationList.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:28;}\t";
            this.c1FlexGridCombinationList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridCombinationList.ExtendLastCol = true;
            this.c1FlexGridCombinationList.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridCombinationList.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridCombinationList.Name = "c1FlexGridCombinationList";
            this.c1FlexGridCombinationList.Rows.Count = 1;
            this.c1FlexGridCombinationList.Rows.DefaultSize = 20;
            this.c1FlexGridCombinationList.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridCombinationList.ShowCellLabels = true;
            this.c1FlexGridCombinationList.Size = new System.Drawing.Size(800, 464);
            this.c1FlexGridCombinationList.StyleInfo = resources.GetString("c1FlexGridCombinationList.StyleInfo");
            this.c1FlexGridCombinationList.TabIndex = 1;
            this.c1FlexGridCombinationList.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridCombinationList_BeforeEdit);
            this.c1FlexGridCombinationList.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridCombinationList_AfterEdit);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.gradientButtonAutoJoin);
            this.panel1.Controls.Add(this.gradientButtonBatchConnect);
            this.panel1.Controls.Add(this.gradientButtonBatchDisconnect);
            this.panel1.Controls.Add(this.buttonImport);
            this.panel1.Controls.Add(this.buttonExport);
            this.panel1.Controls.Add(this.gradientButtonCompare);
            this.panel1.Controls.Add(this.buttonParameterSet);
            this.panel1.Controls.Add(this.c1HelperButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(800, 29);
            this.panel1.TabIndex = 3;
            // 
            // gradientButtonAutoJoin
            // 
            this.gradientButtonAutoJoin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.gradientButtonAutoJoin.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.gradientButtonAutoJoin.Image = ((System.Drawing.Image)(resources.GetObject("gradientButtonAutoJoin.Image")));
            this.gradientButtonAutoJoin.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.gradientButtonAutoJoin.Location = new System.Drawing.Point(3, 3);
            this.gradientButtonAutoJoin.Name = "gradientButtonAutoJoin";
            this.gradientButtonAutoJoin.Size = new System.Drawing.Size(74, 23);
            this.gradientButtonAutoJoin.TabIndex = 18;
            this.gradientButtonAutoJoin.Text = "自动关联";
            this.gradientButtonAutoJoin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.gradientButtonAutoJoin.Click += new System.EventHandler(this.gradientButtonAutoJoin_Click);
            // 
            // gradientButtonBatchConnect
            // 
            this.gradientButtonBatchConnect.Cursor = System.Windows.Forms.Cursors.Hand;
            this.gradientButtonBatchConnect.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.gradientButtonBatchConnect.Image = ((System.Drawing.Image)(resources.GetObject("gradientButtonBatchConnect.Image")));
            this.gradientButtonBatchConnect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.gradientButtonBatchConnect.Location = new System.Drawing.Point(83, 3);
            this.gradientButtonBatchConnect.Name = "gradientButtonBatchConnect";
            this.gradientButtonBatchConnect.Size = new System.Drawing.Size(74, 23);
            this.gradientButtonBatchConnect.TabIndex = 47;
            this.gradientButtonBatchConnect.Text = "批量关联";
            this.gradientButtonBatchConnect.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.gradientButtonBatchConnect.Click += new System.EventHandler(this.gradientButtonBatchConnect_Click);
            // 
            // gradientButtonBatchDisconnect
            // 
            this.gradientButtonBatchDisconnect.Cursor = System.Windows.Forms.Cursors.Hand;
            this.gradientButtonBatchDisconnect.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.gradientButtonBatchDisconnect.Image = ((System.Drawing.Image)(resources.GetObject("gradientButtonBatchDisconnect.Image")));
            this.gradientButtonBatchDisconnect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.gradientButtonBatchDisconnect.Location = new System.Drawing.Point(163, 3);
            this.gradientButtonBatchDisconnect.Name = "gradientButtonBatchDisconnect";
            this.gradientButtonBatchDisconnect.Size = new System.Drawing.Size(74, 23);
            this.gradientButtonBatchDisconnect.TabIndex = 48;
            this.gradientButtonBatchDisconnect.Text = "取消关联";
            this.gradientButtonBatchDisconnect.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.gradientButtonBatchDisconnect.Click += new System.EventHandler(this.gradientButtonBatchDisconnect_Click);
            // 
            // buttonImport
            // 
            this.buttonImport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonImport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(206)))), ((int)(((byte)(230)))));
            this.buttonImport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonImport.Font = new System.Drawing.Font("宋体", 9F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonImport.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.buttonImport.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonImport.Location = new System.Drawing.Point(243, 3);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(100, 23);
            this.buttonImport.TabIndex = 45;
            this.buttonImport.Text = "导入关联关系";
            this.buttonImport.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.buttonImport.UseVisualStyleBackColor = false;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // buttonExport
            // 
            this.buttonExport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(206)))), ((int)(((byte)(230)))));
            this.buttonExport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonExport.Font = new System.Drawing.Font("宋体", 9F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonExport.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.buttonExport.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonExport.Location = new System.Drawing.Point(349, 3);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(100, 23);
            this.buttonExport.TabIndex = 46;
            this.buttonExport.Text = "导出关联关系";
            this.buttonExport.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.buttonExport.UseVisualStyleBackColor = false;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // gradientButtonCompare
            // 
            this.gradientButtonCompare.Cursor = System.Windows.Forms.Cursors.Hand;
            this.gradientButtonCompare.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.gradientButtonCompare.Image = ((System.Drawing.Image)(resources.GetObject("gradientButtonCompare.Image")));
            this.gradientButtonCompare.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.gradientButtonCompare.Location = new System.Drawing.Point(455, 3);
            this.gradientButtonCompare.Name = "gradientButtonCompare";
            this.gradientButtonCompare.Size = new System.Drawing.Size(151, 23);
            this.gradientButtonCompare.TabIndex = 19;
            this.gradientButtonCompare.Text = "组件对比[变电、电缆]";
            this.gradientButtonCompare.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.gradientButtonCompare.Click += new System.EventHandler(this.gradientButtonCompare_Click);
            // 
            // c1HelperButton
            // 
            this.c1HelperButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1HelperButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1HelperButton.Location = new System.Drawing.Point(718, 8);
            this.c1HelperButton.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
            this.c1HelperButton.ModuleName = "TypicalAnalyze";
            this.c1HelperButton.Name = "c1HelperButton";
            this.c1HelperButton.Size = new System.Drawing.Size(70, 19);
            this.c1HelperButton.TabIndex = 43;
            this.c1HelperButton.TabStop = true;
            this.c1HelperButton.Text = "使用说明";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.c1FlexGridCombinationList);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 29);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(800, 464);
            this.panel2.TabIndex = 4;
            // 
            // buttonParameterSet
            // 
            this.buttonParameterSet.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonParameterSet.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.buttonParameterSet.Image = ((System.Drawing.Image)(resources.GetObject("buttonParameterSet.Image")));
            this.buttonParameterSet.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonParameterSet.Location = new System.Drawing.Point(612, 3);
            this.buttonParameterSet.Name = "buttonParameterSet";
            this.buttonParameterSet.Size = new System.Drawing.Size(100, 23);
            this.buttonParameterSet.TabIndex = 49;
            this.buttonParameterSet.Text = "技经参数设置";
            this.buttonParameterSet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonParameterSet.Click += new System.EventHandler(this.buttonParameterSet_Click);
            // 
            // UserControlTypicalAnalyze
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "UserControlTypicalAnalyze";
            this.Size = new System.Drawing.Size(800, 493);
            this.Load += new System.EventHandler(this.UserControlTypicalAnalyze_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridCombinationList)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Base.CustomControls.C0FlexGridExtend c1FlexGridCombinationList;
        private System.Windows.Forms.FlowLayoutPanel panel1;
        private System.Windows.Forms.Panel panel2;
        private Base.CustomControls.GradientButton gradientButtonAutoJoin;
        private Base.CustomControls.GradientButton gradientButtonCompare;
        private Base.CustomControls.C1HelperButton c1HelperButton;
        private Base.CustomControls.GradientButton buttonImport;
        private Base.CustomControls.GradientButton buttonExport;
        private Base.CustomControls.GradientButton gradientButtonBatchConnect;
        private Base.CustomControls.GradientButton gradientButtonBatchDisconnect;
        private Base.CustomControls.GradientButton buttonParameterSet;
    }
}
