namespace UI.Project.QuantityEdit
{
    partial class FormBatchSetRationRate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBatchSetRationRate));
            this.panel2 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxLabour = new System.Windows.Forms.CheckBox();
            this.checkBoxStuff = new System.Windows.Forms.CheckBox();
            this.checkBoxMachine = new System.Windows.Forms.CheckBox();
            this.radioButtonCatalog = new System.Windows.Forms.RadioButton();
            this.radioButtonProject = new System.Windows.Forms.RadioButton();
            this.c1NumericEditMachine = new Base.CustomControls.C1NumericEditExtend();
            this.labelMachine = new System.Windows.Forms.Label();
            this.labelLabour = new System.Windows.Forms.Label();
            this.c1NumericEditStuff = new Base.CustomControls.C1NumericEditExtend();
            this.c1NumericEditLabour = new Base.CustomControls.C1NumericEditExtend();
            this.labelStuff = new System.Windows.Forms.Label();
            this.c0FlexGridExtendRation = new Base.CustomControls.C0FlexGridExtend();
            this.panel1 = new System.Windows.Forms.Panel();
            this.c1ButtonSelect = new Base.CustomControls.GradientButton();
            this.c1ButtonUnSelect = new Base.CustomControls.GradientButton();
            this.buttonCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.buttonOk = new Base.CustomControls.C1ButtonExtendOK();
            this.checkBoxBase = new System.Windows.Forms.CheckBox();
            this.labelBase = new System.Windows.Forms.Label();
            this.c1NumericEditBase = new Base.CustomControls.C1NumericEditExtend();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1NumericEditMachine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1NumericEditStuff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1NumericEditLabour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendRation)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1NumericEditBase)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(693, 66);
            this.panel2.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(59, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(245, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "用户可选择不同项目划分或整个工程进行设置";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(148, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "调整定额人、材、机系数";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxBase);
            this.groupBox1.Controls.Add(this.labelBase);
            this.groupBox1.Controls.Add(this.c1NumericEditBase);
            this.groupBox1.Controls.Add(this.checkBoxLabour);
            this.groupBox1.Controls.Add(this.checkBoxStuff);
            this.groupBox1.Controls.Add(this.checkBoxMachine);
            this.groupBox1.Controls.Add(this.radioButtonCatalog);
            this.groupBox1.Controls.Add(this.radioButtonProject);
            this.groupBox1.Controls.Add(this.c1NumericEditMachine);
            this.groupBox1.Controls.Add(this.labelMachine);
            this.groupBox1.Controls.Add(this.labelLabour);
            this.groupBox1.Controls.Add(this.c1NumericEditStuff);
            this.groupBox1.Controls.Add(this.c1NumericEditLabour);
            this.groupBox1.Controls.Add(this.labelStuff);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox1.Location = new System.Drawing.Point(0, 383);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(20, 20, 50, 50);
            this.groupBox1.Size = new System.Drawing.Size(693, 87);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "调整系数";
            // 
            // checkBoxLabour
            // 
            this.checkBoxLabour.AutoSize = true;
            this.checkBoxLabour.Location = new System.Drawing.Point(178, 55);
            this.checkBoxLabour.Name = "checkBoxLabour";
            this.checkBoxLabour.Size = new System.Drawing.Size(15, 14);
            this.checkBoxLabour.TabIndex = 53;
            this.checkBoxLabour.UseVisualStyleBackColor = true;
            this.checkBoxLabour.CheckedChanged += new System.EventHandler(this.checkBoxLabour_CheckedChanged);
            // 
            // checkBoxStuff
            // 
            this.checkBoxStuff.AutoSize = true;
            this.checkBoxStuff.Location = new System.Drawing.Point(341, 56);
            this.checkBoxStuff.Name = "checkBoxStuff";
            this.checkBoxStuff.Size = new System.Drawing.Size(15, 14);
            this.checkBoxStuff.TabIndex = 54;
            this.checkBoxStuff.UseVisualStyleBackColor = true;
            this.checkBoxStuff.CheckedChanged += new System.EventHandler(this.checkBoxStuff_CheckedChanged);
            // 
            // checkBoxMachine
            // 
            this.checkBoxMachine.AutoSize = true;
            this.checkBoxMachine.Location = new System.Drawing.Point(505, 56);
            this.checkBoxMachine.Name = "checkBoxMachine";
            this.checkBoxMachine.Size = new System.Drawing.Size(15, 14);
            this.checkBoxMachine.TabIndex = 55;
            this.checkBoxMachine.UseVisualStyleBackColor = true;
            this.checkBoxMachine.CheckedChanged += new System.EventHandler(this.checkBoxMachine_CheckedChanged);
            // 
            // radioButtonCatalog
            // 
            this.radioButtonCatalog.AutoSize = true;
            this.radioButtonCatalog.Location = new System.Drawing.Point(15, 25);
            this.radioButtonCatalog.Name = "radioButtonCatalog";
            this.radioButtonCatalog.Size = new System.Drawing.Size(143, 16);
            this.radioButtonCatalog.TabIndex = 29;
            this.radioButtonCatalog.TabStop = true;
            this.radioButtonCatalog.Text = "调整“当前项目划分”";
            this.radioButtonCatalog.UseVisualStyleBackColor = true;
            this.radioButtonCatalog.CheckedChanged += new System.EventHandler(this.radioButtonCatalog_CheckedChanged);
            // 
            // radioButtonProject
            // 
            this.radioButtonProject.AutoSize = true;
            this.radioButtonProject.Location = new System.Drawing.Point(162, 25);
            this.radioButtonProject.Name = "radioButtonProject";
            this.radioButtonProject.Size = new System.Drawing.Size(119, 16);
            this.radioButtonProject.TabIndex = 30;
            this.radioButtonProject.TabStop = true;
            this.radioButtonProject.Text = "调整“整个工程”";
            this.radioButtonProject.UseVisualStyleBackColor = true;
            // 
            // c1NumericEditMachine
            // 
            this.c1NumericEditMachine.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.c1NumericEditMachine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c1NumericEditMachine.Calculator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.c1NumericEditMachine.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1NumericEditMachine.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1NumericEditMachine.Location = new System.Drawing.Point(559, 52);
            this.c1NumericEditMachine.Name = "c1NumericEditMachine";
            this.c1NumericEditMachine.Size = new System.Drawing.Size(80, 19);
            this.c1NumericEditMachine.TabIndex = 23;
            this.c1NumericEditMachine.Tag = null;
            this.c1NumericEditMachine.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // labelMachine
            // 
            this.labelMachine.AutoSize = true;
            this.labelMachine.Location = new System.Drawing.Point(521, 56);
            this.labelMachine.Name = "labelMachine";
            this.labelMachine.Size = new System.Drawing.Size(41, 12);
            this.labelMachine.TabIndex = 18;
            this.labelMachine.Text = "机系：";
            // 
            // labelLabour
            // 
            this.labelLabour.AutoSize = true;
            this.labelLabour.Location = new System.Drawing.Point(194, 56);
            this.labelLabour.Name = "labelLabour";
            this.labelLabour.Size = new System.Drawing.Size(41, 12);
            this.labelLabour.TabIndex = 16;
            this.labelLabour.Text = "人系：";
            // 
            // c1NumericEditStuff
            // 
            this.c1NumericEditStuff.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.c1NumericEditStuff.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c1NumericEditStuff.Calculator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.c1NumericEditStuff.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1NumericEditStuff.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1NumericEditStuff.Location = new System.Drawing.Point(402, 52);
            this.c1NumericEditStuff.Name = "c1NumericEditStuff";
            this.c1NumericEditStuff.Size = new System.Drawing.Size(80, 19);
            this.c1NumericEditStuff.TabIndex = 24;
            this.c1NumericEditStuff.Tag = null;
            this.c1NumericEditStuff.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // c1NumericEditLabour
            // 
            this.c1NumericEditLabour.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.c1NumericEditLabour.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c1NumericEditLabour.Calculator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.c1NumericEditLabour.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1NumericEditLabour.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1NumericEditLabour.Location = new System.Drawing.Point(237, 53);
            this.c1NumericEditLabour.Name = "c1NumericEditLabour";
            this.c1NumericEditLabour.Size = new System.Drawing.Size(80, 19);
            this.c1NumericEditLabour.TabIndex = 22;
            this.c1NumericEditLabour.Tag = null;
            this.c1NumericEditLabour.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // labelStuff
            // 
            this.labelStuff.AutoSize = true;
            this.labelStuff.Location = new System.Drawing.Point(357, 56);
            this.labelStuff.Name = "labelStuff";
            this.labelStuff.Size = new System.Drawing.Size(47, 12);
            this.labelStuff.TabIndex = 20;
            this.labelStuff.Text = "材系： ";
            // 
            // c0FlexGridExtendRation
            // 
            this.c0FlexGridExtendRation.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtendRation.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtendRation.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendRation.ColumnInfo = resources.GetString("c0FlexGridExtendRation.ColumnInfo");
            this.c0FlexGridExtendRation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendRation.ExtendLastCol = true;
            this.c0FlexGridExtendRation.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtendRation.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendRation.Name = "c0FlexGridExtendRation";
            this.c0FlexGridExtendRation.Rows.Count = 1;
            this.c0FlexGridExtendRation.Rows.DefaultSize = 20;
            this.c0FlexGridExtendRation.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0FlexGridExtendRation.ShowCellLabels = true;
            this.c0FlexGridExtendRation.Size = new System.Drawing.Size(693, 317);
            this.c0FlexGridExtendRation.StyleInfo = resources.GetString("c0FlexGridExtendRation.StyleInfo");
            this.c0FlexGridExtendRation.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.c0FlexGridExtendRation);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 66);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(693, 317);
            this.panel1.TabIndex = 16;
            // 
            // c1ButtonSelect
            // 
            this.c1ButtonSelect.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonSelect.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonSelect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonSelect.Location = new System.Drawing.Point(13, 481);
            this.c1ButtonSelect.Name = "c1ButtonSelect";
            this.c1ButtonSelect.Size = new System.Drawing.Size(53, 23);
            this.c1ButtonSelect.TabIndex = 49;
            this.c1ButtonSelect.Text = "全选";
            this.c1ButtonSelect.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonSelect.Click += new System.EventHandler(this.c1ButtonExtendSelectAll_Click);
            // 
            // c1ButtonUnSelect
            // 
            this.c1ButtonUnSelect.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonUnSelect.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonUnSelect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonUnSelect.Location = new System.Drawing.Point(72, 481);
            this.c1ButtonUnSelect.Name = "c1ButtonUnSelect";
            this.c1ButtonUnSelect.Size = new System.Drawing.Size(53, 23);
            this.c1ButtonUnSelect.TabIndex = 50;
            this.c1ButtonUnSelect.Text = "反选";
            this.c1ButtonUnSelect.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonUnSelect.Click += new System.EventHandler(this.c1ButtonExtendSelectInverse_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new System.Drawing.Point(566, 481);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 52;
            this.buttonCancel.Text = " 取  消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonOk.Image = ((System.Drawing.Image)(resources.GetObject("buttonOk.Image")));
            this.buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOk.Location = new System.Drawing.Point(470, 481);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 25);
            this.buttonOk.TabIndex = 51;
            this.buttonOk.Text = " 确  定";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOk.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOk.Click += new System.EventHandler(this.c1ButtonOK_Click);
            // 
            // checkBoxBase
            // 
            this.checkBoxBase.AutoSize = true;
            this.checkBoxBase.Location = new System.Drawing.Point(14, 56);
            this.checkBoxBase.Name = "checkBoxBase";
            this.checkBoxBase.Size = new System.Drawing.Size(15, 14);
            this.checkBoxBase.TabIndex = 58;
            this.checkBoxBase.UseVisualStyleBackColor = true;
            this.checkBoxBase.CheckedChanged += new System.EventHandler(this.checkBoxBase_CheckedChanged);
            // 
            // labelBase
            // 
            this.labelBase.AutoSize = true;
            this.labelBase.Location = new System.Drawing.Point(30, 56);
            this.labelBase.Name = "labelBase";
            this.labelBase.Size = new System.Drawing.Size(41, 12);
            this.labelBase.TabIndex = 56;
            this.labelBase.Text = "基系：";
            // 
            // c1NumericEditBase
            // 
            this.c1NumericEditBase.AcceptsEscape = false;
            this.c1NumericEditBase.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.c1NumericEditBase.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c1NumericEditBase.Calculator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.c1NumericEditBase.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1NumericEditBase.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1NumericEditBase.Location = new System.Drawing.Point(72, 53);
            this.c1NumericEditBase.Name = "c1NumericEditBase";
            this.c1NumericEditBase.Size = new System.Drawing.Size(80, 19);
            this.c1NumericEditBase.TabIndex = 57;
            this.c1NumericEditBase.Tag = null;
            this.c1NumericEditBase.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // FormBatchSetRationRate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(693, 516);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.c1ButtonSelect);
            this.Controls.Add(this.c1ButtonUnSelect);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormBatchSetRationRate";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "批量调整定额人、材、机系数";
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1NumericEditMachine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1NumericEditStuff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1NumericEditLabour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendRation)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1NumericEditBase)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonProject;
        private System.Windows.Forms.RadioButton radioButtonCatalog;
        private Base.CustomControls.C1NumericEditExtend c1NumericEditStuff;
        private Base.CustomControls.C1NumericEditExtend c1NumericEditMachine;
        private Base.CustomControls.C1NumericEditExtend c1NumericEditLabour;
        private System.Windows.Forms.Label labelStuff;
        private System.Windows.Forms.Label labelMachine;
        private System.Windows.Forms.Label labelLabour;
        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendRation;
        private System.Windows.Forms.Panel panel1;
        private Base.CustomControls.GradientButton c1ButtonSelect;
        private Base.CustomControls.GradientButton c1ButtonUnSelect;
        private Base.CustomControls.C1ButtonExtendCancel buttonCancel;
        private Base.CustomControls.C1ButtonExtendOK buttonOk;
        private System.Windows.Forms.CheckBox checkBoxLabour;
        private System.Windows.Forms.CheckBox checkBoxStuff;
        private System.Windows.Forms.CheckBox checkBoxMachine;
        private System.Windows.Forms.CheckBox checkBoxBase;
        private System.Windows.Forms.Label labelBase;
        private Base.CustomControls.C1NumericEditExtend c1NumericEditBase;
    }
}
