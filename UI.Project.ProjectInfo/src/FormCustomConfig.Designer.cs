namespace UI.Project.ProjectInfo
{
    partial class FormCustomConfig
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCustomConfig));
            this.panel2 = new System.Windows.Forms.Panel();
            this.c1DockingTabType = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPageColor = new C1.Win.C1Command.C1DockingTabPage();
            this.panelColor = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.c1ButtonExtendReset = new Base.CustomControls.C1ButtonExtend();
            this.c1ButtonExtendBatch = new Base.CustomControls.C1ButtonExtend();
            this.checkBoxCombination = new System.Windows.Forms.CheckBox();
            this.c1ButtonExtendCombination = new Base.CustomControls.C1ButtonExtend();
            this.textBoxCombination = new System.Windows.Forms.TextBox();
            this.checkBoxMix = new System.Windows.Forms.CheckBox();
            this.c1ButtonExtendMix = new Base.CustomControls.C1ButtonExtend();
            this.textBoxMix = new System.Windows.Forms.TextBox();
            this.checkBoxSingleFee = new System.Windows.Forms.CheckBox();
            this.c1ButtonExtendSingleFee = new Base.CustomControls.C1ButtonExtend();
            this.textBoxSingleFee = new System.Windows.Forms.TextBox();
            this.checkBoxRemark = new System.Windows.Forms.CheckBox();
            this.c1ButtonExtendRemark = new Base.CustomControls.C1ButtonExtend();
            this.textBoxRemark = new System.Windows.Forms.TextBox();
            this.checkBoxBill = new System.Windows.Forms.CheckBox();
            this.c1ButtonExtendBill = new Base.CustomControls.C1ButtonExtend();
            this.textBoxBill = new System.Windows.Forms.TextBox();
            this.checkBoxMaterial = new System.Windows.Forms.CheckBox();
            this.c1ButtonExtendMaterial = new Base.CustomControls.C1ButtonExtend();
            this.textBoxMaterial = new System.Windows.Forms.TextBox();
            this.checkBoxEquipment = new System.Windows.Forms.CheckBox();
            this.c1ButtonExtendEquipment = new Base.CustomControls.C1ButtonExtend();
            this.textBoxEquipment = new System.Windows.Forms.TextBox();
            this.checkBoxRation = new System.Windows.Forms.CheckBox();
            this.c1ButtonExtendRation = new Base.CustomControls.C1ButtonExtend();
            this.textBoxRation = new System.Windows.Forms.TextBox();
            this.c1DockingTabPageCalc = new C1.Win.C1Command.C1DockingTabPage();
            this.panelCalc = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.radioButtonNoDivideUnit = new System.Windows.Forms.RadioButton();
            this.radioButtonDivideUnit = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label23 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.cIgnoreWhenParentZero = new System.Windows.Forms.CheckBox();
            this.label22 = new System.Windows.Forms.Label();
            this.radioButtonNoAddParentAmount = new System.Windows.Forms.RadioButton();
            this.radioButtonAddParentAmount = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label24 = new System.Windows.Forms.Label();
            this.numericModulsDigit = new System.Windows.Forms.NumericUpDown();
            this.label21 = new System.Windows.Forms.Label();
            this.numericQuantityPrice = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.numericCostTableDigit = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.numericTotalBudgetTableDigit = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.numericOtherFeeTableDigit = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.numericTotalPriceDigit = new System.Windows.Forms.NumericUpDown();
            this.c1DockingTabPageSave = new C1.Win.C1Command.C1DockingTabPage();
            this.panelBackup = new System.Windows.Forms.Panel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label18 = new System.Windows.Forms.Label();
            this.comboBoxSaveRange = new Base.CustomControls.ComboBoxExtend();
            this.label17 = new System.Windows.Forms.Label();
            this.numericUpDownInterval = new System.Windows.Forms.NumericUpDown();
            this.checkBoxAutoSave = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.c1DockingTabPageOther = new C1.Win.C1Command.C1DockingTabPage();
            this.panelOther = new System.Windows.Forms.Panel();
            this.groupBoxEarth = new System.Windows.Forms.GroupBox();
            this.checkBoxEarth = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.radioButtonStandard = new System.Windows.Forms.RadioButton();
            this.radioButtonGZ = new System.Windows.Forms.RadioButton();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.checkBoxContainDiff = new System.Windows.Forms.CheckBox();
            this.checkBoxDisplayExpression = new System.Windows.Forms.CheckBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.checkBoxReplaceFileName = new System.Windows.Forms.CheckBox();
            this.c1DockingTabPageEdit = new C1.Win.C1Command.C1DockingTabPage();
            this.panelProjectAmountFillZero = new System.Windows.Forms.Panel();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.checkBoxUseBelongMemory = new System.Windows.Forms.CheckBox();
            this.labelUseBelongcatalogMemory = new System.Windows.Forms.Label();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.checkBoxProjectAmountFillZero = new System.Windows.Forms.CheckBox();
            this.labelProjectAmount = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.c1ButtonExtendCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.c1ButtonExtendOK = new Base.CustomControls.C1ButtonExtendOK();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.backColorDialog = new System.Windows.Forms.ColorDialog();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabType)).BeginInit();
            this.c1DockingTabType.SuspendLayout();
            this.c1DockingTabPageColor.SuspendLayout();
            this.panelColor.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.c1DockingTabPageCalc.SuspendLayout();
            this.panelCalc.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericModulsDigit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericQuantityPrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericCostTableDigit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTotalBudgetTableDigit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericOtherFeeTableDigit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTotalPriceDigit)).BeginInit();
            this.c1DockingTabPageSave.SuspendLayout();
            this.panelBackup.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInterval)).BeginInit();
            this.c1DockingTabPageOther.SuspendLayout();
            this.panelOther.SuspendLayout();
            this.groupBoxEarth.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.c1DockingTabPageEdit.SuspendLayout();
            this.panelProjectAmountFillZero.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.c1DockingTabType);
            this.panel2.Location = new System.Drawing.Point(0, 82);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(433, 419);
            this.panel2.TabIndex = 1;
            // 
            // c1DockingTabType
            // 
            this.c1DockingTabType.BackColor = System.Drawing.Color.FromArgb(234, 241, 250);
            this.c1DockingTabType.Controls.Add(this.c1DockingTabPageColor);
            this.c1DockingTabType.Controls.Add(this.c1DockingTabPageCalc);
            this.c1DockingTabType.Controls.Add(this.c1DockingTabPageSave);
            this.c1DockingTabType.Controls.Add(this.c1DockingTabPageOther);
            this.c1DockingTabType.Controls.Add(this.c1DockingTabPageEdit);
            this.c1DockingTabType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTabType.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTabType.Name = "c1DockingTabType";
            this.c1DockingTabType.Size = new System.Drawing.Size(433, 419);
            this.c1DockingTabType.TabIndex = 0;
            this.c1DockingTabType.TabsSpacing = 5;
            this.c1DockingTabType.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
            this.c1DockingTabType.VisualStyle = C1.Win.C1Command.VisualStyle.Custom;
            this.c1DockingTabType.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // c1DockingTabPageColor
            // 
            this.c1DockingTabPageColor.BackColor = System.Drawing.Color.White;
            this.c1DockingTabPageColor.Controls.Add(this.panelColor);
            this.c1DockingTabPageColor.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageColor.Name = "c1DockingTabPageColor";
            this.c1DockingTabPageColor.Size = new System.Drawing.Size(431, 393);
            this.c1DockingTabPageColor.TabIndex = 0;
            this.c1DockingTabPageColor.Text = "颜色";
            // 
            // panelColor
            // 
            this.panelColor.BackColor = System.Drawing.Color.White;
            this.panelColor.Controls.Add(this.groupBox1);
            this.panelColor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelColor.Location = new System.Drawing.Point(0, 0);
            this.panelColor.Name = "panelColor";
            this.panelColor.Size = new System.Drawing.Size(431, 393);
            this.panelColor.TabIndex = 1;
            this.panelColor.Paint += new System.Windows.Forms.PaintEventHandler(this.panelColor_Paint);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.c1ButtonExtendReset);
            this.groupBox1.Controls.Add(this.c1ButtonExtendBatch);
            this.groupBox1.Controls.Add(this.checkBoxCombination);
            this.groupBox1.Controls.Add(this.c1ButtonExtendCombination);
            this.groupBox1.Controls.Add(this.textBoxCombination);
            this.groupBox1.Controls.Add(this.checkBoxMix);
            this.groupBox1.Controls.Add(this.c1ButtonExtendMix);
            this.groupBox1.Controls.Add(this.textBoxMix);
            this.groupBox1.Controls.Add(this.checkBoxSingleFee);
            this.groupBox1.Controls.Add(this.c1ButtonExtendSingleFee);
            this.groupBox1.Controls.Add(this.textBoxSingleFee);
            this.groupBox1.Controls.Add(this.checkBoxRemark);
            this.groupBox1.Controls.Add(this.c1ButtonExtendRemark);
            this.groupBox1.Controls.Add(this.textBoxRemark);
            this.groupBox1.Controls.Add(this.checkBoxBill);
            this.groupBox1.Controls.Add(this.c1ButtonExtendBill);
            this.groupBox1.Controls.Add(this.textBoxBill);
            this.groupBox1.Controls.Add(this.checkBoxMaterial);
            this.groupBox1.Controls.Add(this.c1ButtonExtendMaterial);
            this.groupBox1.Controls.Add(this.textBoxMaterial);
            this.groupBox1.Controls.Add(this.checkBoxEquipment);
            this.groupBox1.Controls.Add(this.c1ButtonExtendEquipment);
            this.groupBox1.Controls.Add(this.textBoxEquipment);
            this.groupBox1.Controls.Add(this.checkBoxRation);
            this.groupBox1.Controls.Add(this.c1ButtonExtendRation);
            this.groupBox1.Controls.Add(this.textBoxRation);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(431, 393);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "背景色";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(149, 319);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(197, 12);
            this.label5.TabIndex = 51;
            this.label5.Text = "还原成系统默认的工程量底色配置：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(149, 283);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(197, 12);
            this.label4.TabIndex = 50;
            this.label4.Text = "将勾选的工程量设置为统一的底色：";
            // 
            // c1ButtonExtendReset
            // 
            this.c1ButtonExtendReset.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendReset.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendReset.Location = new System.Drawing.Point(354, 314);
            this.c1ButtonExtendReset.Name = "c1ButtonExtendReset";
            this.c1ButtonExtendReset.Size = new System.Drawing.Size(64, 23);
            this.c1ButtonExtendReset.TabIndex = 49;
            this.c1ButtonExtendReset.Text = "还原设置";
            this.c1ButtonExtendReset.UseVisualStyleBackColor = true;
            this.c1ButtonExtendReset.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendReset.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendReset.Click += new System.EventHandler(this.c1ButtonExtendReset_Click);
            // 
            // c1ButtonExtendBatch
            // 
            this.c1ButtonExtendBatch.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendBatch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendBatch.Location = new System.Drawing.Point(354, 278);
            this.c1ButtonExtendBatch.Name = "c1ButtonExtendBatch";
            this.c1ButtonExtendBatch.Size = new System.Drawing.Size(64, 23);
            this.c1ButtonExtendBatch.TabIndex = 47;
            this.c1ButtonExtendBatch.Text = "批量设置";
            this.c1ButtonExtendBatch.UseVisualStyleBackColor = true;
            this.c1ButtonExtendBatch.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendBatch.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendBatch.Click += new System.EventHandler(this.c1ButtonExtendBatch_Click);
            // 
            // checkBoxCombination
            // 
            this.checkBoxCombination.AutoSize = true;
            this.checkBoxCombination.Checked = true;
            this.checkBoxCombination.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCombination.Location = new System.Drawing.Point(12, 245);
            this.checkBoxCombination.Name = "checkBoxCombination";
            this.checkBoxCombination.Size = new System.Drawing.Size(132, 16);
            this.checkBoxCombination.TabIndex = 45;
            this.checkBoxCombination.Text = "【组合件】工程量：";
            this.checkBoxCombination.UseVisualStyleBackColor = true;
            // 
            // c1ButtonExtendCombination
            // 
            this.c1ButtonExtendCombination.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendCombination.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendCombination.Location = new System.Drawing.Point(354, 242);
            this.c1ButtonExtendCombination.Name = "c1ButtonExtendCombination";
            this.c1ButtonExtendCombination.Size = new System.Drawing.Size(64, 23);
            this.c1ButtonExtendCombination.TabIndex = 44;
            this.c1ButtonExtendCombination.Text = "选取底色";
            this.c1ButtonExtendCombination.UseVisualStyleBackColor = true;
            this.c1ButtonExtendCombination.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendCombination.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendCombination.Click += new System.EventHandler(this.c1ButtonExtendAll_Click);
            // 
            // textBoxCombination
            // 
            this.textBoxCombination.Location = new System.Drawing.Point(149, 243);
            this.textBoxCombination.Name = "textBoxCombination";
            this.textBoxCombination.ReadOnly = true;
            this.textBoxCombination.Size = new System.Drawing.Size(194, 21);
            this.textBoxCombination.TabIndex = 43;
            this.textBoxCombination.Text = "组合件";
            this.textBoxCombination.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // checkBoxMix
            // 
            this.checkBoxMix.AutoSize = true;
            this.checkBoxMix.Checked = true;
            this.checkBoxMix.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxMix.Location = new System.Drawing.Point(12, 209);
            this.checkBoxMix.Name = "checkBoxMix";
            this.checkBoxMix.Size = new System.Drawing.Size(132, 16);
            this.checkBoxMix.TabIndex = 42;
            this.checkBoxMix.Text = "【配合比】工程量：";
            this.checkBoxMix.UseVisualStyleBackColor = true;
            // 
            // c1ButtonExtendMix
            // 
            this.c1ButtonExtendMix.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendMix.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendMix.Location = new System.Drawing.Point(354, 206);
            this.c1ButtonExtendMix.Name = "c1ButtonExtendMix";
            this.c1ButtonExtendMix.Size = new System.Drawing.Size(64, 23);
            this.c1ButtonExtendMix.TabIndex = 41;
            this.c1ButtonExtendMix.Text = "选取底色";
            this.c1ButtonExtendMix.UseVisualStyleBackColor = true;
            this.c1ButtonExtendMix.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendMix.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendMix.Click += new System.EventHandler(this.c1ButtonExtendAll_Click);
            // 
            // textBoxMix
            // 
            this.textBoxMix.Location = new System.Drawing.Point(149, 207);
            this.textBoxMix.Name = "textBoxMix";
            this.textBoxMix.ReadOnly = true;
            this.textBoxMix.Size = new System.Drawing.Size(194, 21);
            this.textBoxMix.TabIndex = 40;
            this.textBoxMix.Text = "配合比";
            this.textBoxMix.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // checkBoxSingleFee
            // 
            this.checkBoxSingleFee.AutoSize = true;
            this.checkBoxSingleFee.Checked = true;
            this.checkBoxSingleFee.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSingleFee.Location = new System.Drawing.Point(12, 173);
            this.checkBoxSingleFee.Name = "checkBoxSingleFee";
            this.checkBoxSingleFee.Size = new System.Drawing.Size(132, 16);
            this.checkBoxSingleFee.TabIndex = 39;
            this.checkBoxSingleFee.Text = "【独立费】工程量：";
            this.checkBoxSingleFee.UseVisualStyleBackColor = true;
            // 
            // c1ButtonExtendSingleFee
            // 
            this.c1ButtonExtendSingleFee.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendSingleFee.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendSingleFee.Location = new System.Drawing.Point(354, 170);
            this.c1ButtonExtendSingleFee.Name = "c1ButtonExtendSingleFee";
            this.c1ButtonExtendSingleFee.Size = new System.Drawing.Size(64, 23);
            this.c1ButtonExtendSingleFee.TabIndex = 38;
            this.c1ButtonExtendSingleFee.Text = "选取底色";
            this.c1ButtonExtendSingleFee.UseVisualStyleBackColor = true;
            this.c1ButtonExtendSingleFee.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendSingleFee.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendSingleFee.Click += new System.EventHandler(this.c1ButtonExtendAll_Click);
            // 
            // textBoxSingleFee
            // 
            this.textBoxSingleFee.Location = new System.Drawing.Point(149, 171);
            this.textBoxSingleFee.Name = "textBoxSingleFee";
            this.textBoxSingleFee.ReadOnly = true;
            this.textBoxSingleFee.Size = new System.Drawing.Size(194, 21);
            this.textBoxSingleFee.TabIndex = 37;
            this.textBoxSingleFee.Text = "独立费";
            this.textBoxSingleFee.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // checkBoxRemark
            // 
            this.checkBoxRemark.AutoSize = true;
            this.checkBoxRemark.Location = new System.Drawing.Point(14, 372);
            this.checkBoxRemark.Name = "checkBoxRemark";
            this.checkBoxRemark.Size = new System.Drawing.Size(120, 16);
            this.checkBoxRemark.TabIndex = 36;
            this.checkBoxRemark.Text = "【注释】工程量：";
            this.checkBoxRemark.UseVisualStyleBackColor = true;
            this.checkBoxRemark.Visible = false;
            // 
            // c1ButtonExtendRemark
            // 
            this.c1ButtonExtendRemark.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendRemark.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendRemark.Location = new System.Drawing.Point(356, 369);
            this.c1ButtonExtendRemark.Name = "c1ButtonExtendRemark";
            this.c1ButtonExtendRemark.Size = new System.Drawing.Size(64, 23);
            this.c1ButtonExtendRemark.TabIndex = 35;
            this.c1ButtonExtendRemark.Text = "选取底色";
            this.c1ButtonExtendRemark.UseVisualStyleBackColor = true;
            this.c1ButtonExtendRemark.Visible = false;
            this.c1ButtonExtendRemark.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendRemark.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendRemark.Click += new System.EventHandler(this.c1ButtonExtendAll_Click);
            // 
            // textBoxRemark
            // 
            this.textBoxRemark.Location = new System.Drawing.Point(151, 370);
            this.textBoxRemark.Name = "textBoxRemark";
            this.textBoxRemark.ReadOnly = true;
            this.textBoxRemark.Size = new System.Drawing.Size(194, 21);
            this.textBoxRemark.TabIndex = 34;
            this.textBoxRemark.Text = "注释";
            this.textBoxRemark.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxRemark.Visible = false;
            // 
            // checkBoxBill
            // 
            this.checkBoxBill.AutoSize = true;
            this.checkBoxBill.Checked = true;
            this.checkBoxBill.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxBill.Location = new System.Drawing.Point(12, 137);
            this.checkBoxBill.Name = "checkBoxBill";
            this.checkBoxBill.Size = new System.Drawing.Size(120, 16);
            this.checkBoxBill.TabIndex = 33;
            this.checkBoxBill.Text = "【清单】工程量：";
            this.checkBoxBill.UseVisualStyleBackColor = true;
            // 
            // c1ButtonExtendBill
            // 
            this.c1ButtonExtendBill.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendBill.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendBill.Location = new System.Drawing.Point(354, 134);
            this.c1ButtonExtendBill.Name = "c1ButtonExtendBill";
            this.c1ButtonExtendBill.Size = new System.Drawing.Size(64, 23);
            this.c1ButtonExtendBill.TabIndex = 32;
            this.c1ButtonExtendBill.Text = "选取底色";
            this.c1ButtonExtendBill.UseVisualStyleBackColor = true;
            this.c1ButtonExtendBill.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendBill.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendBill.Click += new System.EventHandler(this.c1ButtonExtendAll_Click);
            // 
            // textBoxBill
            // 
            this.textBoxBill.Location = new System.Drawing.Point(149, 135);
            this.textBoxBill.Name = "textBoxBill";
            this.textBoxBill.ReadOnly = true;
            this.textBoxBill.Size = new System.Drawing.Size(194, 21);
            this.textBoxBill.TabIndex = 31;
            this.textBoxBill.Text = "清单";
            this.textBoxBill.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // checkBoxMaterial
            // 
            this.checkBoxMaterial.AutoSize = true;
            this.checkBoxMaterial.Checked = true;
            this.checkBoxMaterial.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxMaterial.Location = new System.Drawing.Point(12, 101);
            this.checkBoxMaterial.Name = "checkBoxMaterial";
            this.checkBoxMaterial.Size = new System.Drawing.Size(120, 16);
            this.checkBoxMaterial.TabIndex = 30;
            this.checkBoxMaterial.Text = "【材料】工程量：";
            this.checkBoxMaterial.UseVisualStyleBackColor = true;
            // 
            // c1ButtonExtendMaterial
            // 
            this.c1ButtonExtendMaterial.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendMaterial.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendMaterial.Location = new System.Drawing.Point(354, 98);
            this.c1ButtonExtendMaterial.Name = "c1ButtonExtendMaterial";
            this.c1ButtonExtendMaterial.Size = new System.Drawing.Size(64, 23);
            this.c1ButtonExtendMaterial.TabIndex = 29;
            this.c1ButtonExtendMaterial.Text = "选取底色";
            this.c1ButtonExtendMaterial.UseVisualStyleBackColor = true;
            this.c1ButtonExtendMaterial.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendMaterial.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendMaterial.Click += new System.EventHandler(this.c1ButtonExtendAll_Click);
            // 
            // textBoxMaterial
            // 
            this.textBoxMaterial.Location = new System.Drawing.Point(149, 99);
            this.textBoxMaterial.Name = "textBoxMaterial";
            this.textBoxMaterial.ReadOnly = true;
            this.textBoxMaterial.Size = new System.Drawing.Size(194, 21);
            this.textBoxMaterial.TabIndex = 28;
            this.textBoxMaterial.Text = "材料";
            this.textBoxMaterial.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // checkBoxEquipment
            // 
            this.checkBoxEquipment.AutoSize = true;
            this.checkBoxEquipment.Checked = true;
            this.checkBoxEquipment.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEquipment.Location = new System.Drawing.Point(12, 65);
            this.checkBoxEquipment.Name = "checkBoxEquipment";
            this.checkBoxEquipment.Size = new System.Drawing.Size(120, 16);
            this.checkBoxEquipment.TabIndex = 27;
            this.checkBoxEquipment.Text = "【设备】工程量：";
            this.checkBoxEquipment.UseVisualStyleBackColor = true;
            // 
            // c1ButtonExtendEquipment
            // 
            this.c1ButtonExtendEquipment.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendEquipment.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendEquipment.Location = new System.Drawing.Point(354, 62);
            this.c1ButtonExtendEquipment.Name = "c1ButtonExtendEquipment";
            this.c1ButtonExtendEquipment.Size = new System.Drawing.Size(64, 23);
            this.c1ButtonExtendEquipment.TabIndex = 26;
            this.c1ButtonExtendEquipment.Text = "选取底色";
            this.c1ButtonExtendEquipment.UseVisualStyleBackColor = true;
            this.c1ButtonExtendEquipment.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendEquipment.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendEquipment.Click += new System.EventHandler(this.c1ButtonExtendAll_Click);
            // 
            // textBoxEquipment
            // 
            this.textBoxEquipment.Location = new System.Drawing.Point(149, 63);
            this.textBoxEquipment.Name = "textBoxEquipment";
            this.textBoxEquipment.ReadOnly = true;
            this.textBoxEquipment.Size = new System.Drawing.Size(194, 21);
            this.textBoxEquipment.TabIndex = 25;
            this.textBoxEquipment.Text = "设备";
            this.textBoxEquipment.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // checkBoxRation
            // 
            this.checkBoxRation.AutoSize = true;
            this.checkBoxRation.Checked = true;
            this.checkBoxRation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxRation.Location = new System.Drawing.Point(12, 29);
            this.checkBoxRation.Name = "checkBoxRation";
            this.checkBoxRation.Size = new System.Drawing.Size(120, 16);
            this.checkBoxRation.TabIndex = 24;
            this.checkBoxRation.Text = "【定额】工程量：";
            this.checkBoxRation.UseVisualStyleBackColor = true;
            // 
            // c1ButtonExtendRation
            // 
            this.c1ButtonExtendRation.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendRation.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendRation.Location = new System.Drawing.Point(354, 26);
            this.c1ButtonExtendRation.Name = "c1ButtonExtendRation";
            this.c1ButtonExtendRation.Size = new System.Drawing.Size(64, 23);
            this.c1ButtonExtendRation.TabIndex = 23;
            this.c1ButtonExtendRation.Text = "选取底色";
            this.c1ButtonExtendRation.UseVisualStyleBackColor = true;
            this.c1ButtonExtendRation.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendRation.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendRation.Click += new System.EventHandler(this.c1ButtonExtendAll_Click);
            // 
            // textBoxRation
            // 
            this.textBoxRation.Location = new System.Drawing.Point(149, 27);
            this.textBoxRation.Name = "textBoxRation";
            this.textBoxRation.ReadOnly = true;
            this.textBoxRation.Size = new System.Drawing.Size(194, 21);
            this.textBoxRation.TabIndex = 22;
            this.textBoxRation.Text = "定额";
            this.textBoxRation.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // c1DockingTabPageCalc
            // 
            this.c1DockingTabPageCalc.BackColor = System.Drawing.Color.White;
            this.c1DockingTabPageCalc.Controls.Add(this.panelCalc);
            this.c1DockingTabPageCalc.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageCalc.Name = "c1DockingTabPageCalc";
            this.c1DockingTabPageCalc.Size = new System.Drawing.Size(431, 393);
            this.c1DockingTabPageCalc.TabIndex = 1;
            this.c1DockingTabPageCalc.Text = "计算";
            // 
            // panelCalc
            // 
            this.panelCalc.Controls.Add(this.groupBox2);
            this.panelCalc.Controls.Add(this.tableLayoutPanel1);
            this.panelCalc.Controls.Add(this.groupBox6);
            this.panelCalc.Controls.Add(this.groupBox3);
            this.panelCalc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCalc.Location = new System.Drawing.Point(0, 0);
            this.panelCalc.Name = "panelCalc";
            this.panelCalc.Size = new System.Drawing.Size(431, 393);
            this.panelCalc.TabIndex = 15;
            this.panelCalc.Paint += new System.Windows.Forms.PaintEventHandler(this.panelCalc_Paint);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.radioButtonNoDivideUnit);
            this.groupBox2.Controls.Add(this.radioButtonDivideUnit);
            this.groupBox2.Location = new System.Drawing.Point(3, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(423, 54);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "工程量计算式是否除以单位";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(27, 25);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(125, 12);
            this.label13.TabIndex = 2;
            this.label13.Text = "计算式是否除以单位：";
            // 
            // radioButtonNoDivideUnit
            // 
            this.radioButtonNoDivideUnit.AutoSize = true;
            this.radioButtonNoDivideUnit.Location = new System.Drawing.Point(275, 23);
            this.radioButtonNoDivideUnit.Name = "radioButtonNoDivideUnit";
            this.radioButtonNoDivideUnit.Size = new System.Drawing.Size(35, 16);
            this.radioButtonNoDivideUnit.TabIndex = 1;
            this.radioButtonNoDivideUnit.Text = "否";
            this.radioButtonNoDivideUnit.UseVisualStyleBackColor = true;
            this.radioButtonNoDivideUnit.CheckedChanged += new System.EventHandler(this.radioButtonDivideUnit_CheckedChanged);
            // 
            // radioButtonDivideUnit
            // 
            this.radioButtonDivideUnit.AutoSize = true;
            this.radioButtonDivideUnit.Location = new System.Drawing.Point(172, 23);
            this.radioButtonDivideUnit.Name = "radioButtonDivideUnit";
            this.radioButtonDivideUnit.Size = new System.Drawing.Size(35, 16);
            this.radioButtonDivideUnit.TabIndex = 0;
            this.radioButtonDivideUnit.Text = "是";
            this.radioButtonDivideUnit.UseVisualStyleBackColor = true;
            this.radioButtonDivideUnit.CheckedChanged += new System.EventHandler(this.radioButtonDivideUnit_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.label23, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(4, 363);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(425, 39);
            this.tableLayoutPanel1.TabIndex = 14;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.BackColor = System.Drawing.Color.Transparent;
            this.label23.ForeColor = System.Drawing.Color.Red;
            this.label23.Location = new System.Drawing.Point(3, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(419, 24);
            this.label23.TabIndex = 10;
            this.label23.Text = "（注意：【自定义设置】-【计算】设置只对新建工程生效，当前工程的自定义设置可通过工程【基本信息】-【工程选项】进行设置）";
            // 
            // groupBox6
            // 
            this.groupBox6.BackColor = System.Drawing.Color.Transparent;
            this.groupBox6.Controls.Add(this.cIgnoreWhenParentZero);
            this.groupBox6.Controls.Add(this.label22);
            this.groupBox6.Controls.Add(this.radioButtonNoAddParentAmount);
            this.groupBox6.Controls.Add(this.radioButtonAddParentAmount);
            this.groupBox6.Location = new System.Drawing.Point(3, 64);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(423, 68);
            this.groupBox6.TabIndex = 13;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "工程量计算式是否乘上级数量";
            // 
            // cIgnoreWhenParentZero
            // 
            this.cIgnoreWhenParentZero.AutoSize = true;
            this.cIgnoreWhenParentZero.Location = new System.Drawing.Point(32, 46);
            this.cIgnoreWhenParentZero.Name = "cIgnoreWhenParentZero";
            this.cIgnoreWhenParentZero.Size = new System.Drawing.Size(324, 16);
            this.cIgnoreWhenParentZero.TabIndex = 9;
            this.cIgnoreWhenParentZero.Text = "上级数量为0时，子级数量没乘上级数量的也强制转为0。";
            this.cIgnoreWhenParentZero.UseVisualStyleBackColor = true;
            this.cIgnoreWhenParentZero.CheckedChanged += new System.EventHandler(this.cIgnoreWhenParentZero_CheckedChanged);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(27, 26);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(101, 12);
            this.label22.TabIndex = 5;
            this.label22.Text = "是否乘上级数量：";
            // 
            // radioButtonNoAddParentAmount
            // 
            this.radioButtonNoAddParentAmount.AutoSize = true;
            this.radioButtonNoAddParentAmount.Location = new System.Drawing.Point(275, 24);
            this.radioButtonNoAddParentAmount.Name = "radioButtonNoAddParentAmount";
            this.radioButtonNoAddParentAmount.Size = new System.Drawing.Size(35, 16);
            this.radioButtonNoAddParentAmount.TabIndex = 4;
            this.radioButtonNoAddParentAmount.Text = "否";
            this.radioButtonNoAddParentAmount.UseVisualStyleBackColor = true;
            this.radioButtonNoAddParentAmount.CheckedChanged += new System.EventHandler(this.radioButtonAddParentAmount_CheckedChanged);
            // 
            // radioButtonAddParentAmount
            // 
            this.radioButtonAddParentAmount.AutoSize = true;
            this.radioButtonAddParentAmount.Location = new System.Drawing.Point(172, 24);
            this.radioButtonAddParentAmount.Name = "radioButtonAddParentAmount";
            this.radioButtonAddParentAmount.Size = new System.Drawing.Size(35, 16);
            this.radioButtonAddParentAmount.TabIndex = 3;
            this.radioButtonAddParentAmount.Text = "是";
            this.radioButtonAddParentAmount.UseVisualStyleBackColor = true;
            this.radioButtonAddParentAmount.CheckedChanged += new System.EventHandler(this.radioButtonAddParentAmount_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.Transparent;
            this.groupBox3.Controls.Add(this.label24);
            this.groupBox3.Controls.Add(this.numericModulsDigit);
            this.groupBox3.Controls.Add(this.label21);
            this.groupBox3.Controls.Add(this.numericQuantityPrice);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.numericCostTableDigit);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.numericTotalBudgetTableDigit);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.numericOtherFeeTableDigit);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.numericTotalPriceDigit);
            this.groupBox3.Location = new System.Drawing.Point(3, 137);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(423, 220);
            this.groupBox3.TabIndex = 12;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "计算默认小数位";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(13, 186);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(137, 12);
            this.label24.TabIndex = 19;
            this.label24.Text = "定额、地形系数小数位：";
            this.toolTip1.SetToolTip(this.label24, "定额人材机系数、地形系数系数小数位数");
            // 
            // numericModulsDigit
            // 
            this.numericModulsDigit.Location = new System.Drawing.Point(158, 182);
            this.numericModulsDigit.Name = "numericModulsDigit";
            this.numericModulsDigit.Size = new System.Drawing.Size(232, 21);
            this.numericModulsDigit.TabIndex = 18;
            this.numericModulsDigit.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(38, 26);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(113, 12);
            this.label21.TabIndex = 9;
            this.label21.Text = "工程量单价小数位：";
            // 
            // numericQuantityPrice
            // 
            this.numericQuantityPrice.Location = new System.Drawing.Point(158, 24);
            this.numericQuantityPrice.Name = "numericQuantityPrice";
            this.numericQuantityPrice.Size = new System.Drawing.Size(232, 21);
            this.numericQuantityPrice.TabIndex = 8;
            this.numericQuantityPrice.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericQuantityPrice.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(37, 89);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(113, 12);
            this.label15.TabIndex = 7;
            this.label15.Text = "取费表合价小数位：";
            // 
            // numericCostTableDigit
            // 
            this.numericCostTableDigit.Location = new System.Drawing.Point(158, 87);
            this.numericCostTableDigit.Name = "numericCostTableDigit";
            this.numericCostTableDigit.Size = new System.Drawing.Size(232, 21);
            this.numericCostTableDigit.TabIndex = 6;
            this.numericCostTableDigit.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(49, 157);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(101, 12);
            this.label14.TabIndex = 5;
            this.label14.Text = "总算表表小数位：";
            // 
            // numericTotalBudgetTableDigit
            // 
            this.numericTotalBudgetTableDigit.Location = new System.Drawing.Point(158, 153);
            this.numericTotalBudgetTableDigit.Name = "numericTotalBudgetTableDigit";
            this.numericTotalBudgetTableDigit.Size = new System.Drawing.Size(232, 21);
            this.numericTotalBudgetTableDigit.TabIndex = 4;
            this.numericTotalBudgetTableDigit.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(37, 124);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(113, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "其他费用表小数位：";
            // 
            // numericOtherFeeTableDigit
            // 
            this.numericOtherFeeTableDigit.Location = new System.Drawing.Point(158, 120);
            this.numericOtherFeeTableDigit.Name = "numericOtherFeeTableDigit";
            this.numericOtherFeeTableDigit.Size = new System.Drawing.Size(232, 21);
            this.numericOtherFeeTableDigit.TabIndex = 2;
            this.numericOtherFeeTableDigit.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(37, 58);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(113, 12);
            this.label12.TabIndex = 1;
            this.label12.Text = "工程量合价小数位：";
            // 
            // numericTotalPriceDigit
            // 
            this.numericTotalPriceDigit.Location = new System.Drawing.Point(158, 54);
            this.numericTotalPriceDigit.Name = "numericTotalPriceDigit";
            this.numericTotalPriceDigit.Size = new System.Drawing.Size(232, 21);
            this.numericTotalPriceDigit.TabIndex = 0;
            this.numericTotalPriceDigit.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
            // 
            // c1DockingTabPageSave
            // 
            this.c1DockingTabPageSave.BackColor = System.Drawing.Color.White;
            this.c1DockingTabPageSave.Controls.Add(this.panelBackup);
            this.c1DockingTabPageSave.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageSave.Name = "c1DockingTabPageSave";
            this.c1DockingTabPageSave.Size = new System.Drawing.Size(431, 393);
            this.c1DockingTabPageSave.TabIndex = 2;
            this.c1DockingTabPageSave.Text = "备份";
            // 
            // panelBackup
            // 
            this.panelBackup.Controls.Add(this.groupBox4);
            this.panelBackup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBackup.Location = new System.Drawing.Point(0, 0);
            this.panelBackup.Name = "panelBackup";
            this.panelBackup.Size = new System.Drawing.Size(431, 393);
            this.panelBackup.TabIndex = 13;
            this.panelBackup.Paint += new System.Windows.Forms.PaintEventHandler(this.panelBackup_Paint);
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add(this.label18);
            this.groupBox4.Controls.Add(this.comboBoxSaveRange);
            this.groupBox4.Controls.Add(this.label17);
            this.groupBox4.Controls.Add(this.numericUpDownInterval);
            this.groupBox4.Controls.Add(this.checkBoxAutoSave);
            this.groupBox4.Controls.Add(this.label16);
            this.groupBox4.Location = new System.Drawing.Point(3, 3);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(425, 66);
            this.groupBox4.TabIndex = 12;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "自动备份工程文件";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(378, 32);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(29, 12);
            this.label18.TabIndex = 4;
            this.label18.Text = "分钟";
            // 
            // comboBoxSaveRange
            // 
            this.comboBoxSaveRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSaveRange.FormattingEnabled = true;
            this.comboBoxSaveRange.Items.AddRange(new object[] {
            "当前工程",
            "所有工程"});
            this.comboBoxSaveRange.Location = new System.Drawing.Point(91, 28);
            this.comboBoxSaveRange.Name = "comboBoxSaveRange";
            this.comboBoxSaveRange.Size = new System.Drawing.Size(162, 20);
            this.comboBoxSaveRange.TabIndex = 2;
            this.comboBoxSaveRange.SelectedValueChanged += new System.EventHandler(this.comboBoxSaveRange_SelectedValueChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(259, 32);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(53, 12);
            this.label17.TabIndex = 1;
            this.label17.Text = "备份间隔";
            // 
            // numericUpDownInterval
            // 
            this.numericUpDownInterval.Location = new System.Drawing.Point(318, 28);
            this.numericUpDownInterval.Name = "numericUpDownInterval";
            this.numericUpDownInterval.Size = new System.Drawing.Size(54, 21);
            this.numericUpDownInterval.TabIndex = 0;
            this.numericUpDownInterval.ValueChanged += new System.EventHandler(this.numericUpDownInterval_ValueChanged);
            // 
            // checkBoxAutoSave
            // 
            this.checkBoxAutoSave.AutoSize = true;
            this.checkBoxAutoSave.Location = new System.Drawing.Point(14, 31);
            this.checkBoxAutoSave.Name = "checkBoxAutoSave";
            this.checkBoxAutoSave.Size = new System.Drawing.Size(15, 14);
            this.checkBoxAutoSave.TabIndex = 3;
            this.checkBoxAutoSave.UseVisualStyleBackColor = true;
            this.checkBoxAutoSave.CheckedChanged += new System.EventHandler(this.checkBoxAutoSave_CheckedChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(32, 32);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(53, 12);
            this.label16.TabIndex = 2;
            this.label16.Text = "自动备份";
            // 
            // c1DockingTabPageOther
            // 
            this.c1DockingTabPageOther.BackColor = System.Drawing.Color.White;
            this.c1DockingTabPageOther.Controls.Add(this.panelOther);
            this.c1DockingTabPageOther.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageOther.Name = "c1DockingTabPageOther";
            this.c1DockingTabPageOther.Size = new System.Drawing.Size(431, 393);
            this.c1DockingTabPageOther.TabIndex = 3;
            this.c1DockingTabPageOther.Text = "其他";
            // 
            // panelOther
            // 
            this.panelOther.BackColor = System.Drawing.Color.White;
            this.panelOther.Controls.Add(this.groupBoxEarth);
            this.panelOther.Controls.Add(this.groupBox5);
            this.panelOther.Controls.Add(this.groupBox8);
            this.panelOther.Controls.Add(this.groupBox7);
            this.panelOther.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelOther.Location = new System.Drawing.Point(0, 0);
            this.panelOther.Name = "panelOther";
            this.panelOther.Size = new System.Drawing.Size(431, 393);
            this.panelOther.TabIndex = 17;
            this.panelOther.Paint += new System.Windows.Forms.PaintEventHandler(this.panelOther_Paint);
            // 
            // groupBoxEarth
            // 
            this.groupBoxEarth.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxEarth.Controls.Add(this.checkBoxEarth);
            this.groupBoxEarth.Location = new System.Drawing.Point(3, 301);
            this.groupBoxEarth.Name = "groupBoxEarth";
            this.groupBoxEarth.Size = new System.Drawing.Size(423, 41);
            this.groupBoxEarth.TabIndex = 16;
            this.groupBoxEarth.TabStop = false;
            this.groupBoxEarth.Text = "土方参数、运输参数";
            // 
            // checkBoxEarth
            // 
            this.checkBoxEarth.AutoSize = true;
            this.checkBoxEarth.Location = new System.Drawing.Point(11, 21);
            this.checkBoxEarth.Name = "checkBoxEarth";
            this.checkBoxEarth.Size = new System.Drawing.Size(180, 16);
            this.checkBoxEarth.TabIndex = 0;
            this.checkBoxEarth.Text = "是否隐藏土方、运输参数设置";
            this.checkBoxEarth.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.BackColor = System.Drawing.Color.Transparent;
            this.groupBox5.Controls.Add(this.label20);
            this.groupBox5.Controls.Add(this.label19);
            this.groupBox5.Controls.Add(this.radioButtonStandard);
            this.groupBox5.Controls.Add(this.radioButtonGZ);
            this.groupBox5.Location = new System.Drawing.Point(3, 5);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(425, 161);
            this.groupBox5.TabIndex = 13;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "清单编码补位设置";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(25, 40);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(401, 24);
            this.label20.TabIndex = 3;
            this.label20.Text = "说明：标准版从标准设计或清单指引资源库录入清单，清单后三位编码按清\r\n      单类别从“001”开始顺序编码。\r\n";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(25, 102);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(389, 36);
            this.label19.TabIndex = 2;
            this.label19.Text = "说明：其他版（广州）从标准设计资源库录入时标准清单编码不变，当修\r\n      改标准清单子目或从清单指引资源库录入清单时，清单后三位编码\r\n      从“901”开始顺序编码。";
            // 
            // radioButtonStandard
            // 
            this.radioButtonStandard.AutoSize = true;
            this.radioButtonStandard.Location = new System.Drawing.Point(11, 20);
            this.radioButtonStandard.Name = "radioButtonStandard";
            this.radioButtonStandard.Size = new System.Drawing.Size(59, 16);
            this.radioButtonStandard.TabIndex = 1;
            this.radioButtonStandard.TabStop = true;
            this.radioButtonStandard.Text = "标准版";
            this.radioButtonStandard.UseVisualStyleBackColor = true;
            // 
            // radioButtonGZ
            // 
            this.radioButtonGZ.AutoSize = true;
            this.radioButtonGZ.Location = new System.Drawing.Point(9, 82);
            this.radioButtonGZ.Name = "radioButtonGZ";
            this.radioButtonGZ.Size = new System.Drawing.Size(107, 16);
            this.radioButtonGZ.TabIndex = 0;
            this.radioButtonGZ.TabStop = true;
            this.radioButtonGZ.Text = "其他版（广州）";
            this.radioButtonGZ.UseVisualStyleBackColor = true;
            // 
            // groupBox8
            // 
            this.groupBox8.BackColor = System.Drawing.Color.Transparent;
            this.groupBox8.Controls.Add(this.checkBoxContainDiff);
            this.groupBox8.Controls.Add(this.checkBoxDisplayExpression);
            this.groupBox8.Location = new System.Drawing.Point(3, 226);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(423, 65);
            this.groupBox8.TabIndex = 15;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "编制年价差";
            // 
            // checkBoxContainDiff
            // 
            this.checkBoxContainDiff.AutoSize = true;
            this.checkBoxContainDiff.Location = new System.Drawing.Point(11, 43);
            this.checkBoxContainDiff.Name = "checkBoxContainDiff";
            this.checkBoxContainDiff.Size = new System.Drawing.Size(192, 16);
            this.checkBoxContainDiff.TabIndex = 1;
            this.checkBoxContainDiff.Text = "是否在取费表中包含编制年价差";
            this.checkBoxContainDiff.UseVisualStyleBackColor = true;
            // 
            // checkBoxDisplayExpression
            // 
            this.checkBoxDisplayExpression.AutoSize = true;
            this.checkBoxDisplayExpression.Location = new System.Drawing.Point(11, 21);
            this.checkBoxDisplayExpression.Name = "checkBoxDisplayExpression";
            this.checkBoxDisplayExpression.Size = new System.Drawing.Size(360, 16);
            this.checkBoxDisplayExpression.TabIndex = 0;
            this.checkBoxDisplayExpression.Text = "是否在其他费用表的“编制说明”中显示编制年价差的计算公式";
            this.checkBoxDisplayExpression.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.BackColor = System.Drawing.Color.Transparent;
            this.groupBox7.Controls.Add(this.checkBoxReplaceFileName);
            this.groupBox7.Location = new System.Drawing.Point(3, 175);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(424, 40);
            this.groupBox7.TabIndex = 14;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "文件名称";
            // 
            // checkBoxReplaceFileName
            // 
            this.checkBoxReplaceFileName.AutoSize = true;
            this.checkBoxReplaceFileName.Location = new System.Drawing.Point(11, 21);
            this.checkBoxReplaceFileName.Name = "checkBoxReplaceFileName";
            this.checkBoxReplaceFileName.Size = new System.Drawing.Size(408, 16);
            this.checkBoxReplaceFileName.TabIndex = 0;
            this.checkBoxReplaceFileName.Text = "①修改工程名称，自动更新文件名；②另存工程，用文件名更新工程名称";
            this.checkBoxReplaceFileName.UseVisualStyleBackColor = true;
            // 
            // c1DockingTabPageEdit
            // 
            this.c1DockingTabPageEdit.Controls.Add(this.panelProjectAmountFillZero);
            this.c1DockingTabPageEdit.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageEdit.Name = "c1DockingTabPageEdit";
            this.c1DockingTabPageEdit.Size = new System.Drawing.Size(431, 393);
            this.c1DockingTabPageEdit.TabIndex = 4;
            this.c1DockingTabPageEdit.Text = "录入";
            // 
            // panelProjectAmountFillZero
            // 
            this.panelProjectAmountFillZero.Controls.Add(this.groupBox10);
            this.panelProjectAmountFillZero.Controls.Add(this.groupBox9);
            this.panelProjectAmountFillZero.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelProjectAmountFillZero.Location = new System.Drawing.Point(0, 0);
            this.panelProjectAmountFillZero.Name = "panelProjectAmountFillZero";
            this.panelProjectAmountFillZero.Size = new System.Drawing.Size(431, 393);
            this.panelProjectAmountFillZero.TabIndex = 14;
            this.panelProjectAmountFillZero.Paint += new System.Windows.Forms.PaintEventHandler(this.panelProjectAmountFillZero_Paint);
            // 
            // groupBox10
            // 
            this.groupBox10.BackColor = System.Drawing.Color.Transparent;
            this.groupBox10.Controls.Add(this.checkBoxUseBelongMemory);
            this.groupBox10.Controls.Add(this.labelUseBelongcatalogMemory);
            this.groupBox10.Location = new System.Drawing.Point(2, 75);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(425, 66);
            this.groupBox10.TabIndex = 13;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "选择项目划分记忆功能";
            // 
            // checkBoxUseBelongMemory
            // 
            this.checkBoxUseBelongMemory.AutoSize = true;
            this.checkBoxUseBelongMemory.Location = new System.Drawing.Point(14, 31);
            this.checkBoxUseBelongMemory.Name = "checkBoxUseBelongMemory";
            this.checkBoxUseBelongMemory.Size = new System.Drawing.Size(15, 14);
            this.checkBoxUseBelongMemory.TabIndex = 3;
            this.checkBoxUseBelongMemory.UseVisualStyleBackColor = true;
            this.checkBoxUseBelongMemory.CheckedChanged += new System.EventHandler(this.checkBoxAutoSave_CheckedChanged);
            // 
            // labelUseBelongcatalogMemory
            // 
            this.labelUseBelongcatalogMemory.AutoSize = true;
            this.labelUseBelongcatalogMemory.Location = new System.Drawing.Point(32, 32);
            this.labelUseBelongcatalogMemory.Name = "labelUseBelongcatalogMemory";
            this.labelUseBelongcatalogMemory.Size = new System.Drawing.Size(77, 12);
            this.labelUseBelongcatalogMemory.TabIndex = 2;
            this.labelUseBelongcatalogMemory.Text = "打开记忆功能";
            // 
            // groupBox9
            // 
            this.groupBox9.BackColor = System.Drawing.Color.Transparent;
            this.groupBox9.Controls.Add(this.checkBoxProjectAmountFillZero);
            this.groupBox9.Controls.Add(this.labelProjectAmount);
            this.groupBox9.Location = new System.Drawing.Point(3, 3);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(425, 66);
            this.groupBox9.TabIndex = 12;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "工程量数量";
            // 
            // checkBoxProjectAmountFillZero
            // 
            this.checkBoxProjectAmountFillZero.AutoSize = true;
            this.checkBoxProjectAmountFillZero.Location = new System.Drawing.Point(14, 31);
            this.checkBoxProjectAmountFillZero.Name = "checkBoxProjectAmountFillZero";
            this.checkBoxProjectAmountFillZero.Size = new System.Drawing.Size(15, 14);
            this.checkBoxProjectAmountFillZero.TabIndex = 3;
            this.checkBoxProjectAmountFillZero.UseVisualStyleBackColor = true;
            this.checkBoxProjectAmountFillZero.CheckedChanged += new System.EventHandler(this.checkBoxProjectAmountFillZero_CheckedChanged);
            // 
            // labelProjectAmount
            // 
            this.labelProjectAmount.AutoSize = true;
            this.labelProjectAmount.Location = new System.Drawing.Point(32, 32);
            this.labelProjectAmount.Name = "labelProjectAmount";
            this.labelProjectAmount.Size = new System.Drawing.Size(131, 12);
            this.labelProjectAmount.TabIndex = 2;
            this.labelProjectAmount.Text = "工程量数量的小数位补0";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage")));
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(433, 82);
            this.panel3.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(44, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(329, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "用于设置工程量编辑中清单、定额、设备、材料的背景色等。";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(13, 14);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "用户自定义设置";
            // 
            // c1ButtonExtendCancel
            // 
            this.c1ButtonExtendCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.c1ButtonExtendCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendCancel.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendCancel.Image")));
            this.c1ButtonExtendCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendCancel.Location = new System.Drawing.Point(298, 518);
            this.c1ButtonExtendCancel.Name = "c1ButtonExtendCancel";
            this.c1ButtonExtendCancel.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonExtendCancel.TabIndex = 8;
            this.c1ButtonExtendCancel.Text = "取消";
            this.c1ButtonExtendCancel.UseVisualStyleBackColor = true;
            this.c1ButtonExtendCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // c1ButtonExtendOK
            // 
            this.c1ButtonExtendOK.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendOK.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendOK.Image")));
            this.c1ButtonExtendOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendOK.Location = new System.Drawing.Point(214, 518);
            this.c1ButtonExtendOK.Name = "c1ButtonExtendOK";
            this.c1ButtonExtendOK.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonExtendOK.TabIndex = 7;
            this.c1ButtonExtendOK.Text = "确定";
            this.c1ButtonExtendOK.UseVisualStyleBackColor = true;
            this.c1ButtonExtendOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendOK.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // FormCustomConfig
            // 
            this.AcceptButton = this.c1ButtonExtendOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.c1ButtonExtendCancel;
            this.ClientSize = new System.Drawing.Size(433, 557);
            this.ControlBox = false;
            this.Controls.Add(this.c1ButtonExtendCancel);
            this.Controls.Add(this.c1ButtonExtendOK);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormCustomConfig";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "自定义设置";
            this.Load += new System.EventHandler(this.FormCustomConfig_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormCustomConfig_Paint);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabType)).EndInit();
            this.c1DockingTabType.ResumeLayout(false);
            this.c1DockingTabPageColor.ResumeLayout(false);
            this.panelColor.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.c1DockingTabPageCalc.ResumeLayout(false);
            this.panelCalc.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericModulsDigit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericQuantityPrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericCostTableDigit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTotalBudgetTableDigit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericOtherFeeTableDigit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTotalPriceDigit)).EndInit();
            this.c1DockingTabPageSave.ResumeLayout(false);
            this.panelBackup.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInterval)).EndInit();
            this.c1DockingTabPageOther.ResumeLayout(false);
            this.panelOther.ResumeLayout(false);
            this.groupBoxEarth.ResumeLayout(false);
            this.groupBoxEarth.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.c1DockingTabPageEdit.ResumeLayout(false);
            this.panelProjectAmountFillZero.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private C1.Win.C1Command.C1DockingTab c1DockingTabType;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageColor;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageCalc;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown numericTotalPriceDigit;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.RadioButton radioButtonNoDivideUnit;
        private System.Windows.Forms.RadioButton radioButtonDivideUnit;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private Base.CustomControls.C1ButtonExtendOK c1ButtonExtendOK;
        private Base.CustomControls.C1ButtonExtendCancel c1ButtonExtendCancel;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown numericCostTableDigit;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.NumericUpDown numericTotalBudgetTableDigit;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericOtherFeeTableDigit;
        private System.Windows.Forms.GroupBox groupBox1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageSave;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.NumericUpDown numericUpDownInterval;
        private System.Windows.Forms.CheckBox checkBoxAutoSave;
        private Base.CustomControls.ComboBoxExtend comboBoxSaveRange;
        private System.Windows.Forms.Label label18;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageOther;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.RadioButton radioButtonStandard;
        private System.Windows.Forms.RadioButton radioButtonGZ;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.RadioButton radioButtonNoAddParentAmount;
        private System.Windows.Forms.RadioButton radioButtonAddParentAmount;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.NumericUpDown numericQuantityPrice;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.CheckBox checkBoxReplaceFileName;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.CheckBox checkBoxDisplayExpression;
        private System.Windows.Forms.GroupBox groupBoxEarth;
        private System.Windows.Forms.CheckBox checkBoxEarth;
        private System.Windows.Forms.CheckBox checkBoxContainDiff;
        private System.Windows.Forms.Panel panelColor;
        private System.Windows.Forms.Panel panelCalc;
        private System.Windows.Forms.Panel panelBackup;
        private System.Windows.Forms.Panel panelOther;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageEdit;
        private System.Windows.Forms.Panel panelProjectAmountFillZero;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.CheckBox checkBoxProjectAmountFillZero;
        private System.Windows.Forms.Label labelProjectAmount;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.NumericUpDown numericModulsDigit;
        private System.Windows.Forms.CheckBox cIgnoreWhenParentZero;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.CheckBox checkBoxUseBelongMemory;
        private System.Windows.Forms.Label labelUseBelongcatalogMemory;
        private System.Windows.Forms.CheckBox checkBoxRation;
        private Base.CustomControls.C1ButtonExtend c1ButtonExtendRation;
        private System.Windows.Forms.TextBox textBoxRation;
        private System.Windows.Forms.ColorDialog backColorDialog;
        private Base.CustomControls.C1ButtonExtend c1ButtonExtendReset;
        private Base.CustomControls.C1ButtonExtend c1ButtonExtendBatch;
        private System.Windows.Forms.CheckBox checkBoxCombination;
        private Base.CustomControls.C1ButtonExtend c1ButtonExtendCombination;
        private System.Windows.Forms.TextBox textBoxCombination;
        private System.Windows.Forms.CheckBox checkBoxMix;
        private Base.CustomControls.C1ButtonExtend c1ButtonExtendMix;
        private System.Windows.Forms.TextBox textBoxMix;
        private System.Windows.Forms.CheckBox checkBoxSingleFee;
        private Base.CustomControls.C1ButtonExtend c1ButtonExtendSingleFee;
        private System.Windows.Forms.TextBox textBoxSingleFee;
        private System.Windows.Forms.CheckBox checkBoxRemark;
        private Base.CustomControls.C1ButtonExtend c1ButtonExtendRemark;
        private System.Windows.Forms.TextBox textBoxRemark;
        private System.Windows.Forms.CheckBox checkBoxBill;
        private Base.CustomControls.C1ButtonExtend c1ButtonExtendBill;
        private System.Windows.Forms.TextBox textBoxBill;
        private System.Windows.Forms.CheckBox checkBoxMaterial;
        private Base.CustomControls.C1ButtonExtend c1ButtonExtendMaterial;
        private System.Windows.Forms.TextBox textBoxMaterial;
        private System.Windows.Forms.CheckBox checkBoxEquipment;
        private Base.CustomControls.C1ButtonExtend c1ButtonExtendEquipment;
        private System.Windows.Forms.TextBox textBoxEquipment;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
    }
}
