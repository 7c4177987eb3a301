namespace UI.Project.ProjectInfo
{
    partial class UserControlCofficentAdjustList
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlCofficentAdjustList));
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.labelBuild = new System.Windows.Forms.Label();
            this.textBoxBuild = new Base.CustomControls.C1NumericEditExtend();
            this.labelInstall = new System.Windows.Forms.Label();
            this.textBoxInstall = new Base.CustomControls.C1NumericEditExtend();
            this.labelBackout = new System.Windows.Forms.Label();
            this.textBoxBackout = new Base.CustomControls.C1NumericEditExtend();
            this.labelFileAccord = new System.Windows.Forms.Label();
            this.textBoxFileAccordContent = new System.Windows.Forms.TextBox();
            this.c1ButtonExport = new Base.CustomControls.GradientButton();
            this.c1ButtonImport = new Base.CustomControls.GradientButton();
            this.c1FlexGridCofficentAdjust = new Base.CustomControls.C0FlexGridExtend();
            this.flowLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxBuild)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxInstall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxBackout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridCofficentAdjust)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.labelBuild);
            this.flowLayoutPanel2.Controls.Add(this.textBoxBuild);
            this.flowLayoutPanel2.Controls.Add(this.labelInstall);
            this.flowLayoutPanel2.Controls.Add(this.textBoxInstall);
            this.flowLayoutPanel2.Controls.Add(this.labelBackout);
            this.flowLayoutPanel2.Controls.Add(this.textBoxBackout);
            this.flowLayoutPanel2.Controls.Add(this.labelFileAccord);
            this.flowLayoutPanel2.Controls.Add(this.textBoxFileAccordContent);
            this.flowLayoutPanel2.Controls.Add(this.c1ButtonExport);
            this.flowLayoutPanel2.Controls.Add(this.c1ButtonImport);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(1005, 29);
            this.flowLayoutPanel2.TabIndex = 1;
            // 
            // labelBuild
            // 
            this.labelBuild.BackColor = System.Drawing.Color.Transparent;
            this.labelBuild.Location = new System.Drawing.Point(0, 3);
            this.labelBuild.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.labelBuild.Name = "labelBuild";
            this.labelBuild.Padding = new System.Windows.Forms.Padding(4);
            this.labelBuild.Size = new System.Drawing.Size(109, 21);
            this.labelBuild.TabIndex = 0;
            this.labelBuild.Text = "建筑人工系数(%):";
            // 
            // textBoxBuild
            // 
            this.textBoxBuild.BorderColor = System.Drawing.Color.FromArgb(177, 187, 214);
            this.textBoxBuild.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxBuild.Calculator.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.textBoxBuild.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.textBoxBuild.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.textBoxBuild.Location = new System.Drawing.Point(112, 3);
            this.textBoxBuild.Name = "textBoxBuild";
            this.textBoxBuild.Padding = new System.Windows.Forms.Padding(1);
            this.textBoxBuild.Size = new System.Drawing.Size(96, 21);
            this.textBoxBuild.TabIndex = 1;
            this.textBoxBuild.Tag = null;
            this.textBoxBuild.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.textBoxBuild.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            // 
            // labelInstall
            // 
            this.labelInstall.BackColor = System.Drawing.Color.Transparent;
            this.labelInstall.Location = new System.Drawing.Point(211, 3);
            this.labelInstall.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.labelInstall.Name = "labelInstall";
            this.labelInstall.Padding = new System.Windows.Forms.Padding(4);
            this.labelInstall.Size = new System.Drawing.Size(109, 21);
            this.labelInstall.TabIndex = 2;
            this.labelInstall.Text = "安装人工系数(%):";
            // 
            // textBoxInstall
            // 
            this.textBoxInstall.BorderColor = System.Drawing.Color.FromArgb(177, 187, 214);
            this.textBoxInstall.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxInstall.Calculator.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.textBoxInstall.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.textBoxInstall.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.textBoxInstall.Location = new System.Drawing.Point(323, 3);
            this.textBoxInstall.Name = "textBoxInstall";
            this.textBoxInstall.Padding = new System.Windows.Forms.Padding(1);
            this.textBoxInstall.Size = new System.Drawing.Size(95, 21);
            this.textBoxInstall.TabIndex = 3;
            this.textBoxInstall.Tag = null;
            this.textBoxInstall.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.textBoxInstall.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            // 
            // labelBackout
            // 
            this.labelBackout.BackColor = System.Drawing.Color.Transparent;
            this.labelBackout.Location = new System.Drawing.Point(421, 3);
            this.labelBackout.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.labelBackout.Name = "labelBackout";
            this.labelBackout.Padding = new System.Windows.Forms.Padding(4);
            this.labelBackout.Size = new System.Drawing.Size(109, 21);
            this.labelBackout.TabIndex = 4;
            this.labelBackout.Text = "拆除人工系数(%):";
            // 
            // textBoxBackout
            // 
            this.textBoxBackout.BorderColor = System.Drawing.Color.FromArgb(177, 187, 214);
            this.textBoxBackout.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxBackout.Calculator.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.textBoxBackout.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.textBoxBackout.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.textBoxBackout.Location = new System.Drawing.Point(533, 3);
            this.textBoxBackout.Name = "textBoxBackout";
            this.textBoxBackout.Padding = new System.Windows.Forms.Padding(1);
            this.textBoxBackout.Size = new System.Drawing.Size(96, 21);
            this.textBoxBackout.TabIndex = 5;
            this.textBoxBackout.Tag = null;
            this.textBoxBackout.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.textBoxBackout.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            // 
            // labelFileAccord
            // 
            this.labelFileAccord.BackColor = System.Drawing.Color.Transparent;
            this.labelFileAccord.Location = new System.Drawing.Point(632, 3);
            this.labelFileAccord.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.labelFileAccord.Name = "labelFileAccord";
            this.labelFileAccord.Padding = new System.Windows.Forms.Padding(4);
            this.labelFileAccord.Size = new System.Drawing.Size(55, 21);
            this.labelFileAccord.TabIndex = 5;
            this.labelFileAccord.Text = "发文号:";
            // 
            // textBoxFileAccordContent
            // 
            this.textBoxFileAccordContent.BackColor = System.Drawing.Color.White;
            this.textBoxFileAccordContent.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.textBoxFileAccordContent.Location = new System.Drawing.Point(690, 3);
            this.textBoxFileAccordContent.Name = "textBoxFileAccordContent";
            this.textBoxFileAccordContent.Size = new System.Drawing.Size(100, 21);
            this.textBoxFileAccordContent.TabIndex = 9;
            // 
            // c1ButtonExport
            // 
            this.c1ButtonExport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonExport.GradientColor = System.Drawing.Color.FromArgb(192, 211, 235);
            this.c1ButtonExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExport.Location = new System.Drawing.Point(796, 3);
            this.c1ButtonExport.Name = "c1ButtonExport";
            this.c1ButtonExport.Size = new System.Drawing.Size(74, 23);
            this.c1ButtonExport.TabIndex = 6;
            this.c1ButtonExport.Text = "导出模板";
            this.c1ButtonExport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonExport.Visible = false;
            this.c1ButtonExport.Click += new System.EventHandler(this.c1ButtonExport_Click);
            // 
            // c1ButtonImport
            // 
            this.c1ButtonImport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonImport.GradientColor = System.Drawing.Color.FromArgb(192, 211, 235);
            this.c1ButtonImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonImport.Location = new System.Drawing.Point(876, 3);
            this.c1ButtonImport.Name = "c1ButtonImport";
            this.c1ButtonImport.Size = new System.Drawing.Size(74, 23);
            this.c1ButtonImport.TabIndex = 7;
            this.c1ButtonImport.Text = "导入模板";
            this.c1ButtonImport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonImport.Visible = false;
            this.c1ButtonImport.Click += new System.EventHandler(this.c1ButtonImport_Click);
            // 
            // c1FlexGridCofficentAdjust
            // 
            this.c1FlexGridCofficentAdjust.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridCofficentAdjust.BackColor = System.Drawing.Color.White;
            this.c1FlexGridCofficentAdjust.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridCofficentAdjust.ColumnInfo = resources.GetString("c1FlexGridCofficentAdjust.ColumnInfo");
            this.c1FlexGridCofficentAdjust.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridCofficentAdjust.ExtendLastCol = true;
            this.c1FlexGridCofficentAdjust.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridCofficentAdjust.Location = new System.Drawing.Point(0, 29);
            this.c1FlexGridCofficentAdjust.Name = "c1FlexGridCofficentAdjust";
            this.c1FlexGridCofficentAdjust.Rows.Count = 1;
            this.c1FlexGridCofficentAdjust.Rows.DefaultSize = 20;
            this.c1FlexGridCofficentAdjust.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridCofficentAdjust.ShowCellLabels = true;
            this.c1FlexGridCofficentAdjust.Size = new System.Drawing.Size(1005, 408);
            this.c1FlexGridCofficentAdjust.StyleInfo = resources.GetString("c1FlexGridCofficentAdjust.StyleInfo");
            this.c1FlexGridCofficentAdjust.TabIndex = 1;
            this.c1FlexGridCofficentAdjust.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridCofficentAdjust_BeforeEdit);
            this.c1FlexGridCofficentAdjust.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridCofficentAdjust_AfterEdit);
            // 
            // UserControlCofficentAdjustList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.c1FlexGridCofficentAdjust);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Name = "UserControlCofficentAdjustList";
            this.Size = new System.Drawing.Size(1005, 437);
            this.Load += new System.EventHandler(this.UserControlCofficentAdjustList_Load);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxBuild)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxInstall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxBackout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridCofficentAdjust)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Label labelBuild;
        private System.Windows.Forms.Label labelInstall;
        private Base.CustomControls.C0FlexGridExtend c1FlexGridCofficentAdjust;
        private Base.CustomControls.C1NumericEditExtend textBoxBuild;
        private Base.CustomControls.C1NumericEditExtend textBoxInstall;
        private Base.CustomControls.GradientButton c1ButtonImport;
        private Base.CustomControls.GradientButton c1ButtonExport;
        private System.Windows.Forms.Label labelBackout;
        private Base.CustomControls.C1NumericEditExtend textBoxBackout;
        private System.Windows.Forms.Label labelFileAccord;
        private System.Windows.Forms.TextBox textBoxFileAccordContent;
    }
}
