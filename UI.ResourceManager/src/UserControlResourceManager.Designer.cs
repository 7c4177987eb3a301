namespace UI.ResourceManager
{
    partial class UserControlResourceManager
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlResourceManager));
            this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPageResource = new C1.Win.C1Command.C1DockingTabPage();
            this.panelSelectResource = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.checkBoxBill = new System.Windows.Forms.CheckBox();
            this.checkBoxTypicalCost = new System.Windows.Forms.CheckBox();
            this.checkBoxRationTypicalCost = new System.Windows.Forms.CheckBox();
            this.checkBoxStandardDesign = new System.Windows.Forms.CheckBox();
            this.checkBoxSelectCombination = new System.Windows.Forms.CheckBox();
            this.checkBoxSelectRation = new System.Windows.Forms.CheckBox();
            this.checkBoxSelectAssistMaterial = new System.Windows.Forms.CheckBox();
            this.checkBoxSelectOnlyFee = new System.Windows.Forms.CheckBox();
            this.checkBoxSelectMaterial = new System.Windows.Forms.CheckBox();
            this.checkBoxExcelLib = new System.Windows.Forms.CheckBox();
            this.comboBoxDocument = new Base.CustomControls.ComboBoxExtend();
            this.comboBoxPrice = new Base.CustomControls.ComboBoxExtend();
            this.textBoxFilter = new System.Windows.Forms.TextBox();
            this.c1ButtonFind = new C1.Win.C1Input.C1Button();
            this.labelQuantity = new System.Windows.Forms.Label();
            this.numericUpDownQuantity = new System.Windows.Forms.NumericUpDown();
            this.c1ButtonInsert = new C1.Win.C1Input.C1Button();
            this.c1ButtonReset = new C1.Win.C1Input.C1Button();
            this.checkBoxLoadRation = new System.Windows.Forms.CheckBox();
            this.c1DockingTabPageProjectInfo = new C1.Win.C1Command.C1DockingTabPage();
            this.panelSelectProjectInfo = new System.Windows.Forms.Panel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.checkBoxProjectInfo = new System.Windows.Forms.CheckBox();
            this.checkBoxItemFeature = new System.Windows.Forms.CheckBox();
            this.checkBoxProjectContent = new System.Windows.Forms.CheckBox();
            this.checkBoxRule = new System.Windows.Forms.CheckBox();
            this.checkBoxBillCollect = new System.Windows.Forms.CheckBox();
            this.checkBoxTrenderFee = new System.Windows.Forms.CheckBox();
            this.c1ButtonAddFee = new C1.Win.C1Input.C1Button();
            this.toolStripMenuAdd = new System.Windows.Forms.ToolStrip();
            this.dropDownButtonAdd = new System.Windows.Forms.ToolStripDropDownButton();
            this.menuItemAddFromLSMLib = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemAddByUser = new System.Windows.Forms.ToolStripMenuItem();
            this.c1ButtonDelete = new C1.Win.C1Input.C1Button();
            this.c1ButtonRationReplace = new C1.Win.C1Input.C1Button();
            this.checkBoxTypicalCollect = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
            this.c1DockingTab1.SuspendLayout();
            this.c1DockingTabPageResource.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownQuantity)).BeginInit();
            this.c1DockingTabPageProjectInfo.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.toolStripMenuAdd.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1DockingTab1
            // 
            this.c1DockingTab1.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPageResource);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPageProjectInfo);
            this.c1DockingTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTab1.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTab1.Name = "c1DockingTab1";
            this.c1DockingTab1.Size = new System.Drawing.Size(1509, 266);
            this.c1DockingTab1.TabIndex = 0;
            this.c1DockingTab1.TabsSpacing = 5;
            this.c1DockingTab1.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
            this.c1DockingTab1.TextDirection = C1.Win.C1Command.TabTextDirectionEnum.VerticalRight;
            this.c1DockingTab1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTab1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // c1DockingTabPageResource
            // 
            this.c1DockingTabPageResource.Controls.Add(this.panelSelectResource);
            this.c1DockingTabPageResource.Controls.Add(this.flowLayoutPanel1);
            this.c1DockingTabPageResource.Location = new System.Drawing.Point(25, 1);
            this.c1DockingTabPageResource.Name = "c1DockingTabPageResource";
            this.c1DockingTabPageResource.Size = new System.Drawing.Size(1483, 264);
            this.c1DockingTabPageResource.TabIndex = 0;
            this.c1DockingTabPageResource.Text = "资源库";
            // 
            // panelSelectResource
            // 
            this.panelSelectResource.BackColor = System.Drawing.Color.Transparent;
            this.panelSelectResource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSelectResource.Location = new System.Drawing.Point(0, 29);
            this.panelSelectResource.Name = "panelSelectResource";
            this.panelSelectResource.Size = new System.Drawing.Size(1483, 235);
            this.panelSelectResource.TabIndex = 2;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.Controls.Add(this.checkBoxBill);
            this.flowLayoutPanel1.Controls.Add(this.checkBoxTypicalCost);
            this.flowLayoutPanel1.Controls.Add(this.checkBoxRationTypicalCost);
            this.flowLayoutPanel1.Controls.Add(this.checkBoxStandardDesign);
            this.flowLayoutPanel1.Controls.Add(this.checkBoxSelectCombination);
            this.flowLayoutPanel1.Controls.Add(this.checkBoxSelectRation);
            this.flowLayoutPanel1.Controls.Add(this.checkBoxSelectAssistMaterial);
            this.flowLayoutPanel1.Controls.Add(this.checkBoxSelectOnlyFee);
            this.flowLayoutPanel1.Controls.Add(this.checkBoxSelectMaterial);
            this.flowLayoutPanel1.Controls.Add(this.checkBoxExcelLib);
            this.flowLayoutPanel1.Controls.Add(this.comboBoxDocument);
            this.flowLayoutPanel1.Controls.Add(this.comboBoxPrice);
            this.flowLayoutPanel1.Controls.Add(this.textBoxFilter);
            this.flowLayoutPanel1.Controls.Add(this.c1ButtonFind);
            this.flowLayoutPanel1.Controls.Add(this.labelQuantity);
            this.flowLayoutPanel1.Controls.Add(this.numericUpDownQuantity);
            this.flowLayoutPanel1.Controls.Add(this.c1ButtonInsert);
            this.flowLayoutPanel1.Controls.Add(this.c1ButtonReset);
            this.flowLayoutPanel1.Controls.Add(this.checkBoxLoadRation);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(1483, 29);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // checkBoxBill
            // 
            this.checkBoxBill.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxBill.AutoSize = true;
            this.checkBoxBill.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.checkBoxBill.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxBill.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxBill.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxBill.Image")));
            this.checkBoxBill.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBoxBill.Location = new System.Drawing.Point(3, 3);
            this.checkBoxBill.Name = "checkBoxBill";
            this.checkBoxBill.Size = new System.Drawing.Size(75, 22);
            this.checkBoxBill.TabIndex = 3;
            this.checkBoxBill.Text = "  清单指引";
            this.checkBoxBill.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxBill.UseVisualStyleBackColor = false;
            this.checkBoxBill.Click += new System.EventHandler(this.checkBoxBill_Click);
            // 
            // checkBoxTypicalCost
            // 
            this.checkBoxTypicalCost.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxTypicalCost.AutoSize = true;
            this.checkBoxTypicalCost.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.checkBoxTypicalCost.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxTypicalCost.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxTypicalCost.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxTypicalCost.Image")));
            this.checkBoxTypicalCost.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBoxTypicalCost.Location = new System.Drawing.Point(84, 3);
            this.checkBoxTypicalCost.Name = "checkBoxTypicalCost";
            this.checkBoxTypicalCost.Size = new System.Drawing.Size(87, 22);
            this.checkBoxTypicalCost.TabIndex = 1;
            this.checkBoxTypicalCost.Text = "  标准设计库";
            this.checkBoxTypicalCost.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxTypicalCost.UseVisualStyleBackColor = false;
            this.checkBoxTypicalCost.Click += new System.EventHandler(this.checkBoxTypicalCost_Click);
            // 
            // checkBoxRationTypicalCost
            // 
            this.checkBoxRationTypicalCost.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxRationTypicalCost.AutoSize = true;
            this.checkBoxRationTypicalCost.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.checkBoxRationTypicalCost.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxRationTypicalCost.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxRationTypicalCost.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxRationTypicalCost.Image")));
            this.checkBoxRationTypicalCost.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBoxRationTypicalCost.Location = new System.Drawing.Point(177, 3);
            this.checkBoxRationTypicalCost.Name = "checkBoxRationTypicalCost";
            this.checkBoxRationTypicalCost.Size = new System.Drawing.Size(63, 22);
            this.checkBoxRationTypicalCost.TabIndex = 1;
            this.checkBoxRationTypicalCost.Text = "  组合件";
            this.checkBoxRationTypicalCost.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxRationTypicalCost.UseVisualStyleBackColor = false;
            this.checkBoxRationTypicalCost.Click += new System.EventHandler(this.checkBoxRationTypicalCost_Click);
            // 
            // checkBoxStandardDesign
            // 
            this.checkBoxStandardDesign.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxStandardDesign.AutoSize = true;
            this.checkBoxStandardDesign.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.checkBoxStandardDesign.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxStandardDesign.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxStandardDesign.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxStandardDesign.Image")));
            this.checkBoxStandardDesign.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBoxStandardDesign.Location = new System.Drawing.Point(246, 3);
            this.checkBoxStandardDesign.Name = "checkBoxStandardDesign";
            this.checkBoxStandardDesign.Size = new System.Drawing.Size(87, 22);
            this.checkBoxStandardDesign.TabIndex = 10;
            this.checkBoxStandardDesign.Text = "  标准设计库";
            this.checkBoxStandardDesign.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxStandardDesign.UseVisualStyleBackColor = false;
            this.checkBoxStandardDesign.Click += new System.EventHandler(this.checkBoxStandardDesign_Click);
            // 
            // checkBoxSelectCombination
            // 
            this.checkBoxSelectCombination.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxSelectCombination.AutoSize = true;
            this.checkBoxSelectCombination.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.checkBoxSelectCombination.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxSelectCombination.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxSelectCombination.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxSelectCombination.Image")));
            this.checkBoxSelectCombination.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBoxSelectCombination.Location = new System.Drawing.Point(339, 3);
            this.checkBoxSelectCombination.Name = "checkBoxSelectCombination";
            this.checkBoxSelectCombination.Size = new System.Drawing.Size(63, 22);
            this.checkBoxSelectCombination.TabIndex = 0;
            this.checkBoxSelectCombination.Text = "  组合件";
            this.checkBoxSelectCombination.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxSelectCombination.UseVisualStyleBackColor = false;
            this.checkBoxSelectCombination.Click += new System.EventHandler(this.checkBoxSelectCombination_Click);
            // 
            // checkBoxSelectRation
            // 
            this.checkBoxSelectRation.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxSelectRation.AutoSize = true;
            this.checkBoxSelectRation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.checkBoxSelectRation.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxSelectRation.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxSelectRation.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxSelectRation.Image")));
            this.checkBoxSelectRation.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBoxSelectRation.Location = new System.Drawing.Point(408, 3);
            this.checkBoxSelectRation.Name = "checkBoxSelectRation";
            this.checkBoxSelectRation.Size = new System.Drawing.Size(51, 22);
            this.checkBoxSelectRation.TabIndex = 1;
            this.checkBoxSelectRation.Text = "  定额";
            this.checkBoxSelectRation.UseVisualStyleBackColor = false;
            this.checkBoxSelectRation.Click += new System.EventHandler(this.checkBoxSelectRation_Click);
            // 
            // checkBoxSelectAssistMaterial
            // 
            this.checkBoxSelectAssistMaterial.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxSelectAssistMaterial.AutoSize = true;
            this.checkBoxSelectAssistMaterial.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.checkBoxSelectAssistMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxSelectAssistMaterial.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxSelectAssistMaterial.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxSelectAssistMaterial.Image")));
            this.checkBoxSelectAssistMaterial.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBoxSelectAssistMaterial.Location = new System.Drawing.Point(465, 3);
            this.checkBoxSelectAssistMaterial.Name = "checkBoxSelectAssistMaterial";
            this.checkBoxSelectAssistMaterial.Size = new System.Drawing.Size(63, 22);
            this.checkBoxSelectAssistMaterial.TabIndex = 1;
            this.checkBoxSelectAssistMaterial.Text = "  辅材库";
            this.checkBoxSelectAssistMaterial.UseVisualStyleBackColor = false;
            this.checkBoxSelectAssistMaterial.Click += new System.EventHandler(this.checkBoxSelectAssistMaterial_Click);
            // 
            // checkBoxSelectOnlyFee
            // 
            this.checkBoxSelectOnlyFee.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxSelectOnlyFee.AutoSize = true;
            this.checkBoxSelectOnlyFee.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.checkBoxSelectOnlyFee.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxSelectOnlyFee.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxSelectOnlyFee.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxSelectOnlyFee.Image")));
            this.checkBoxSelectOnlyFee.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBoxSelectOnlyFee.Location = new System.Drawing.Point(534, 3);
            this.checkBoxSelectOnlyFee.Name = "checkBoxSelectOnlyFee";
            this.checkBoxSelectOnlyFee.Size = new System.Drawing.Size(63, 22);
            this.checkBoxSelectOnlyFee.TabIndex = 3;
            this.checkBoxSelectOnlyFee.Text = "  独立费";
            this.checkBoxSelectOnlyFee.UseVisualStyleBackColor = false;
            this.checkBoxSelectOnlyFee.Click += new System.EventHandler(this.checkBoxSelectOnlyFee_Click);
            // 
            // checkBoxSelectMaterial
            // 
            this.checkBoxSelectMaterial.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxSelectMaterial.AutoSize = true;
            this.checkBoxSelectMaterial.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.checkBoxSelectMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxSelectMaterial.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxSelectMaterial.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxSelectMaterial.Image")));
            this.checkBoxSelectMaterial.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBoxSelectMaterial.Location = new System.Drawing.Point(603, 3);
            this.checkBoxSelectMaterial.Name = "checkBoxSelectMaterial";
            this.checkBoxSelectMaterial.Size = new System.Drawing.Size(81, 22);
            this.checkBoxSelectMaterial.TabIndex = 2;
            this.checkBoxSelectMaterial.Text = "  主材/设备";
            this.checkBoxSelectMaterial.UseVisualStyleBackColor = false;
            this.checkBoxSelectMaterial.Click += new System.EventHandler(this.checkBoxSelectMaterial_Click);
            // 
            // checkBoxExcelLib
            // 
            this.checkBoxExcelLib.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxExcelLib.AutoSize = true;
            this.checkBoxExcelLib.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.checkBoxExcelLib.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxExcelLib.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxExcelLib.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxExcelLib.Image")));
            this.checkBoxExcelLib.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBoxExcelLib.Location = new System.Drawing.Point(690, 3);
            this.checkBoxExcelLib.Name = "checkBoxExcelLib";
            this.checkBoxExcelLib.Size = new System.Drawing.Size(69, 22);
            this.checkBoxExcelLib.TabIndex = 3;
            this.checkBoxExcelLib.Text = "  Excel库";
            this.checkBoxExcelLib.UseVisualStyleBackColor = false;
            this.checkBoxExcelLib.Click += new System.EventHandler(this.checkBoxExcelLib_Click);
            // 
            // comboBoxDocument
            // 
            // List-only from the start (c1Combo_TextChanged makes them so): Mono raises no TextChanged when a
            // list-only combo's selection changes, so the selection event opens the chosen library or price.
            this.comboBoxDocument.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDocument.FormattingEnabled = true;
            this.comboBoxDocument.Location = new System.Drawing.Point(765, 4);
            this.comboBoxDocument.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.comboBoxDocument.Name = "comboBoxDocument";
            this.comboBoxDocument.Size = new System.Drawing.Size(121, 20);
            this.comboBoxDocument.TabIndex = 3;
            this.comboBoxDocument.SelectedIndexChanged += new System.EventHandler(this.c1Combo_TextChanged);
            // 
            // comboBoxPrice
            // 
            this.comboBoxPrice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrice.FormattingEnabled = true;
            this.comboBoxPrice.Location = new System.Drawing.Point(892, 4);
            this.comboBoxPrice.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.comboBoxPrice.Name = "comboBoxPrice";
            this.comboBoxPrice.Size = new System.Drawing.Size(121, 20);
            this.comboBoxPrice.TabIndex = 4;
            this.comboBoxPrice.Visible = false;
            this.comboBoxPrice.SelectedIndexChanged += new System.EventHandler(this.c1Combo_TextChanged);
            this.comboBoxPrice.Click += new System.EventHandler(this.comboBoxPrice_Click);
            // 
            // textBoxFilter
            // 
            this.textBoxFilter.Location = new System.Drawing.Point(1019, 4);
            this.textBoxFilter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.textBoxFilter.Name = "textBoxFilter";
            this.textBoxFilter.Size = new System.Drawing.Size(100, 21);
            this.textBoxFilter.TabIndex = 7;
            // 
            // c1ButtonFind
            // 
            this.c1ButtonFind.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonFind.Image")));
            this.c1ButtonFind.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonFind.Location = new System.Drawing.Point(1125, 3);
            this.c1ButtonFind.Name = "c1ButtonFind";
            this.c1ButtonFind.Size = new System.Drawing.Size(51, 22);
            this.c1ButtonFind.TabIndex = 8;
            this.c1ButtonFind.Text = "查找";
            this.c1ButtonFind.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonFind.UseVisualStyleBackColor = true;
            this.c1ButtonFind.Click += new System.EventHandler(this.c1ButtonFind_Click);
            // 
            // labelQuantity
            // 
            this.labelQuantity.AutoSize = true;
            this.labelQuantity.Location = new System.Drawing.Point(1182, 9);
            this.labelQuantity.Margin = new System.Windows.Forms.Padding(3, 9, 3, 3);
            this.labelQuantity.Name = "labelQuantity";
            this.labelQuantity.Size = new System.Drawing.Size(41, 12);
            this.labelQuantity.TabIndex = 11;
            this.labelQuantity.Text = "工程量";
            // 
            // numericUpDownQuantity
            // 
            this.numericUpDownQuantity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numericUpDownQuantity.Location = new System.Drawing.Point(1229, 3);
            this.numericUpDownQuantity.Name = "numericUpDownQuantity";
            this.numericUpDownQuantity.Size = new System.Drawing.Size(39, 21);
            this.numericUpDownQuantity.TabIndex = 12;
            this.numericUpDownQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numericUpDownQuantity.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // c1ButtonInsert
            // 
            this.c1ButtonInsert.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonInsert.Image")));
            this.c1ButtonInsert.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonInsert.Location = new System.Drawing.Point(1274, 3);
            this.c1ButtonInsert.Name = "c1ButtonInsert";
            this.c1ButtonInsert.Size = new System.Drawing.Size(51, 22);
            this.c1ButtonInsert.TabIndex = 9;
            this.c1ButtonInsert.Text = "录入";
            this.c1ButtonInsert.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonInsert.UseVisualStyleBackColor = true;
            this.c1ButtonInsert.Click += new System.EventHandler(this.c1ButtonInsert_Click);
            // 
            // c1ButtonReset
            // 
            this.c1ButtonReset.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonReset.Image")));
            this.c1ButtonReset.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonReset.Location = new System.Drawing.Point(1331, 3);
            this.c1ButtonReset.Name = "c1ButtonReset";
            this.c1ButtonReset.Size = new System.Drawing.Size(51, 22);
            this.c1ButtonReset.TabIndex = 22;
            this.c1ButtonReset.Text = "替换";
            this.c1ButtonReset.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonReset.UseVisualStyleBackColor = true;
            this.c1ButtonReset.Visible = false;
            this.c1ButtonReset.VisualStyle = C1.Win.C1Input.VisualStyle.Office2016DarkGray;
            this.c1ButtonReset.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2016DarkGray;
            this.c1ButtonReset.Click += new System.EventHandler(this.c1ButtonReset_Click);
            // 
            // checkBoxLoadRation
            // 
            this.checkBoxLoadRation.AutoSize = true;
            this.checkBoxLoadRation.Checked = true;
            this.checkBoxLoadRation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxLoadRation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxLoadRation.Location = new System.Drawing.Point(3, 31);
            this.checkBoxLoadRation.Name = "checkBoxLoadRation";
            this.checkBoxLoadRation.Size = new System.Drawing.Size(96, 16);
            this.checkBoxLoadRation.TabIndex = 23;
            this.checkBoxLoadRation.Text = "录入关联定额";
            this.checkBoxLoadRation.UseVisualStyleBackColor = true;
            // 
            // c1DockingTabPageProjectInfo
            // 
            this.c1DockingTabPageProjectInfo.Controls.Add(this.panelSelectProjectInfo);
            this.c1DockingTabPageProjectInfo.Controls.Add(this.flowLayoutPanel2);
            this.c1DockingTabPageProjectInfo.Location = new System.Drawing.Point(25, 1);
            this.c1DockingTabPageProjectInfo.Name = "c1DockingTabPageProjectInfo";
            this.c1DockingTabPageProjectInfo.Size = new System.Drawing.Size(1483, 264);
            this.c1DockingTabPageProjectInfo.TabIndex = 1;
            this.c1DockingTabPageProjectInfo.Text = "工程量信息";
            this.c1DockingTabPageProjectInfo.Click += new System.EventHandler(this.c1DockingTabPageProjectInfo_Click);
            // 
            // panelSelectProjectInfo
            // 
            this.panelSelectProjectInfo.BackColor = System.Drawing.Color.Transparent;
            this.panelSelectProjectInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSelectProjectInfo.Location = new System.Drawing.Point(0, 29);
            this.panelSelectProjectInfo.Name = "panelSelectProjectInfo";
            this.panelSelectProjectInfo.Size = new System.Drawing.Size(1483, 235);
            this.panelSelectProjectInfo.TabIndex = 3;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel2.Controls.Add(this.checkBoxProjectInfo);
            this.flowLayoutPanel2.Controls.Add(this.checkBoxItemFeature);
            this.flowLayoutPanel2.Controls.Add(this.checkBoxProjectContent);
            this.flowLayoutPanel2.Controls.Add(this.checkBoxRule);
            this.flowLayoutPanel2.Controls.Add(this.checkBoxBillCollect);
            this.flowLayoutPanel2.Controls.Add(this.checkBoxTrenderFee);
            this.flowLayoutPanel2.Controls.Add(this.checkBoxTypicalCollect);
            this.flowLayoutPanel2.Controls.Add(this.c1ButtonAddFee);
            this.flowLayoutPanel2.Controls.Add(this.toolStripMenuAdd);
            this.flowLayoutPanel2.Controls.Add(this.c1ButtonDelete);
            this.flowLayoutPanel2.Controls.Add(this.c1ButtonRationReplace);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(1483, 29);
            this.flowLayoutPanel2.TabIndex = 2;
            // 
            // checkBoxProjectInfo
            // 
            this.checkBoxProjectInfo.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxProjectInfo.AutoSize = true;
            this.checkBoxProjectInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.checkBoxProjectInfo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxProjectInfo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxProjectInfo.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxProjectInfo.Image")));
            this.checkBoxProjectInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBoxProjectInfo.Location = new System.Drawing.Point(3, 3);
            this.checkBoxProjectInfo.Name = "checkBoxProjectInfo";
            this.checkBoxProjectInfo.Size = new System.Drawing.Size(87, 22);
            this.checkBoxProjectInfo.TabIndex = 0;
            this.checkBoxProjectInfo.Text = "  工程量信息";
            this.checkBoxProjectInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxProjectInfo.UseVisualStyleBackColor = false;
            this.checkBoxProjectInfo.Click += new System.EventHandler(this.checkBoxProjectInfo_Click);
            // 
            // checkBoxItemFeature
            // 
            this.checkBoxItemFeature.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxItemFeature.AutoSize = true;
            this.checkBoxItemFeature.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.checkBoxItemFeature.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxItemFeature.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxItemFeature.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxItemFeature.Image")));
            this.checkBoxItemFeature.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBoxItemFeature.Location = new System.Drawing.Point(96, 3);
            this.checkBoxItemFeature.Name = "checkBoxItemFeature";
            this.checkBoxItemFeature.Size = new System.Drawing.Size(75, 22);
            this.checkBoxItemFeature.TabIndex = 1;
            this.checkBoxItemFeature.Text = "  项目特征";
            this.checkBoxItemFeature.UseVisualStyleBackColor = false;
            this.checkBoxItemFeature.Visible = false;
            this.checkBoxItemFeature.Click += new System.EventHandler(this.checkBoxItemFeature_Click);
            // 
            // checkBoxProjectContent
            // 
            this.checkBoxProjectContent.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxProjectContent.AutoSize = true;
            this.checkBoxProjectContent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.checkBoxProjectContent.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxProjectContent.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxProjectContent.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxProjectContent.Image")));
            this.checkBoxProjectContent.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBoxProjectContent.Location = new System.Drawing.Point(177, 3);
            this.checkBoxProjectContent.Name = "checkBoxProjectContent";
            this.checkBoxProjectContent.Size = new System.Drawing.Size(75, 22);
            this.checkBoxProjectContent.TabIndex = 2;
            this.checkBoxProjectContent.Text = "  工作内容";
            this.checkBoxProjectContent.UseVisualStyleBackColor = false;
            this.checkBoxProjectContent.Visible = false;
            this.checkBoxProjectContent.Click += new System.EventHandler(this.checkBoxProjectContent_Click);
            // 
            // checkBoxRule
            // 
            this.checkBoxRule.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxRule.AutoSize = true;
            this.checkBoxRule.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.checkBoxRule.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxRule.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxRule.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxRule.Image")));
            this.checkBoxRule.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBoxRule.Location = new System.Drawing.Point(258, 3);
            this.checkBoxRule.Name = "checkBoxRule";
            this.checkBoxRule.Size = new System.Drawing.Size(75, 22);
            this.checkBoxRule.TabIndex = 3;
            this.checkBoxRule.Text = "  计算规则";
            this.checkBoxRule.UseVisualStyleBackColor = false;
            this.checkBoxRule.Visible = false;
            this.checkBoxRule.Click += new System.EventHandler(this.checkBoxRule_Click);
            // 
            // checkBoxBillCollect
            // 
            this.checkBoxBillCollect.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxBillCollect.AutoSize = true;
            this.checkBoxBillCollect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.checkBoxBillCollect.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxBillCollect.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxBillCollect.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxBillCollect.Image")));
            this.checkBoxBillCollect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBoxBillCollect.Location = new System.Drawing.Point(339, 3);
            this.checkBoxBillCollect.Name = "checkBoxBillCollect";
            this.checkBoxBillCollect.Size = new System.Drawing.Size(87, 22);
            this.checkBoxBillCollect.TabIndex = 23;
            this.checkBoxBillCollect.Text = "  清单取费表";
            this.checkBoxBillCollect.UseVisualStyleBackColor = false;
            this.checkBoxBillCollect.Visible = false;
            this.checkBoxBillCollect.Click += new System.EventHandler(this.checkBoxBillCollect_Click);
            // 
            // checkBoxTrenderFee
            // 
            this.checkBoxTrenderFee.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxTrenderFee.AutoSize = true;
            this.checkBoxTrenderFee.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.checkBoxTrenderFee.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxTrenderFee.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxTrenderFee.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxTrenderFee.Image")));
            this.checkBoxTrenderFee.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBoxTrenderFee.Location = new System.Drawing.Point(432, 3);
            this.checkBoxTrenderFee.Name = "checkBoxTrenderFee";
            this.checkBoxTrenderFee.Size = new System.Drawing.Size(99, 22);
            this.checkBoxTrenderFee.TabIndex = 25;
            this.checkBoxTrenderFee.Text = "  清单综合单价";
            this.checkBoxTrenderFee.UseVisualStyleBackColor = false;
            this.checkBoxTrenderFee.Visible = false;
            this.checkBoxTrenderFee.Click += new System.EventHandler(this.checkBoxTrenderFee_Click);
            // 
            // c1ButtonAddFee
            // 
            this.c1ButtonAddFee.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonAddFee.Image")));
            this.c1ButtonAddFee.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonAddFee.Location = new System.Drawing.Point(537, 3);
            this.c1ButtonAddFee.Name = "c1ButtonAddFee";
            this.c1ButtonAddFee.Size = new System.Drawing.Size(63, 22);
            this.c1ButtonAddFee.TabIndex = 24;
            this.c1ButtonAddFee.Text = "增加费";
            this.c1ButtonAddFee.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonAddFee.UseVisualStyleBackColor = true;
            this.c1ButtonAddFee.VisualStyle = C1.Win.C1Input.VisualStyle.Office2016DarkGray;
            this.c1ButtonAddFee.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2016DarkGray;
            this.c1ButtonAddFee.Click += new System.EventHandler(this.c1ButtonAddFee_Click);
            // 
            // toolStripMenuAdd
            // 
            this.toolStripMenuAdd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(220)))), ((int)(((byte)(241)))));
            this.toolStripMenuAdd.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMenuAdd.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMenuAdd.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dropDownButtonAdd});
            this.toolStripMenuAdd.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStripMenuAdd.Location = new System.Drawing.Point(606, 3);
            this.toolStripMenuAdd.Margin = new System.Windows.Forms.Padding(3);
            this.toolStripMenuAdd.Name = "toolStripMenuAdd";
            this.toolStripMenuAdd.Padding = new System.Windows.Forms.Padding(0);
            this.toolStripMenuAdd.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripMenuAdd.Size = new System.Drawing.Size(63, 23);
            this.toolStripMenuAdd.TabIndex = 42;
            this.toolStripMenuAdd.Text = "添加人材机";
            // 
            // dropDownButtonAdd
            // 
            this.dropDownButtonAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemAddFromLSMLib,
            this.menuItemAddByUser});
            this.dropDownButtonAdd.Image = ((System.Drawing.Image)(resources.GetObject("dropDownButtonAdd.Image")));
            this.dropDownButtonAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dropDownButtonAdd.Name = "dropDownButtonAdd";
            this.dropDownButtonAdd.Size = new System.Drawing.Size(61, 20);
            this.dropDownButtonAdd.Text = "添加";
            this.dropDownButtonAdd.ToolTipText = "添加人材机";
            this.dropDownButtonAdd.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.dropDownButtonAdd_DropDownItemClicked);
            // 
            // menuItemAddFromLSMLib
            // 
            this.menuItemAddFromLSMLib.Checked = true;
            this.menuItemAddFromLSMLib.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuItemAddFromLSMLib.Name = "menuItemAddFromLSMLib";
            this.menuItemAddFromLSMLib.Size = new System.Drawing.Size(156, 22);
            this.menuItemAddFromLSMLib.Text = "人材机[材机库]";
            // 
            // menuItemAddByUser
            // 
            this.menuItemAddByUser.Name = "menuItemAddByUser";
            this.menuItemAddByUser.Size = new System.Drawing.Size(156, 22);
            this.menuItemAddByUser.Text = "人材机[自定义]";
            // 
            // c1ButtonDelete
            // 
            this.c1ButtonDelete.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonDelete.Image")));
            this.c1ButtonDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonDelete.Location = new System.Drawing.Point(675, 3);
            this.c1ButtonDelete.Name = "c1ButtonDelete";
            this.c1ButtonDelete.Size = new System.Drawing.Size(51, 22);
            this.c1ButtonDelete.TabIndex = 22;
            this.c1ButtonDelete.Text = "删除";
            this.c1ButtonDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonDelete.UseVisualStyleBackColor = true;
            this.c1ButtonDelete.VisualStyle = C1.Win.C1Input.VisualStyle.Office2016DarkGray;
            this.c1ButtonDelete.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2016DarkGray;
            this.c1ButtonDelete.Click += new System.EventHandler(this.c1ButtonDelete_Click);
            // 
            // c1ButtonRationReplace
            // 
            this.c1ButtonRationReplace.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonRationReplace.Image")));
            this.c1ButtonRationReplace.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonRationReplace.Location = new System.Drawing.Point(732, 3);
            this.c1ButtonRationReplace.Name = "c1ButtonRationReplace";
            this.c1ButtonRationReplace.Size = new System.Drawing.Size(74, 22);
            this.c1ButtonRationReplace.TabIndex = 21;
            this.c1ButtonRationReplace.Text = "替换材机";
            this.c1ButtonRationReplace.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonRationReplace.UseVisualStyleBackColor = true;
            this.c1ButtonRationReplace.VisualStyle = C1.Win.C1Input.VisualStyle.Office2016DarkGray;
            this.c1ButtonRationReplace.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2016DarkGray;
            this.c1ButtonRationReplace.Click += new System.EventHandler(this.c1ButtonRationReplace_Click);
            // 
            // checkBoxTypicalCollect
            // 
            this.checkBoxTypicalCollect.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxTypicalCollect.AutoSize = true;
            this.checkBoxTypicalCollect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.checkBoxTypicalCollect.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxTypicalCollect.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxTypicalCollect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBoxTypicalCollect.Location = new System.Drawing.Point(537, 3);
            this.checkBoxTypicalCollect.Name = "checkBoxTypicalCollect";
            this.checkBoxTypicalCollect.Size = new System.Drawing.Size(111, 22);
            this.checkBoxTypicalCollect.TabIndex = 26;
            this.checkBoxTypicalCollect.Text = "  修正清单取费表";
            this.checkBoxTypicalCollect.UseVisualStyleBackColor = false;
            this.checkBoxTypicalCollect.Visible = false;
            this.checkBoxTypicalCollect.Click += new System.EventHandler(this.checkBoxTypicalCollect_Click);
            // 
            // UserControlResourceManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.c1DockingTab1);
            this.Name = "UserControlResourceManager";
            this.Size = new System.Drawing.Size(1509, 266);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
            this.c1DockingTab1.ResumeLayout(false);
            this.c1DockingTabPageResource.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownQuantity)).EndInit();
            this.c1DockingTabPageProjectInfo.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.toolStripMenuAdd.ResumeLayout(false);
            this.toolStripMenuAdd.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private C1.Win.C1Command.C1DockingTab c1DockingTab1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageResource;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageProjectInfo;
        private System.Windows.Forms.Panel panelSelectResource;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.CheckBox checkBoxSelectCombination;
        private System.Windows.Forms.CheckBox checkBoxSelectRation;
        private System.Windows.Forms.CheckBox checkBoxSelectMaterial;
        private Base.CustomControls.ComboBoxExtend comboBoxDocument;
        private Base.CustomControls.ComboBoxExtend comboBoxPrice;
        private System.Windows.Forms.TextBox textBoxFilter;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.CheckBox checkBoxProjectInfo;
        private System.Windows.Forms.CheckBox checkBoxItemFeature;
        private System.Windows.Forms.CheckBox checkBoxProjectContent;
        private System.Windows.Forms.CheckBox checkBoxRule;
        private System.Windows.Forms.Panel panelSelectProjectInfo;
        private C1.Win.C1Input.C1Button c1ButtonFind;
        private C1.Win.C1Input.C1Button c1ButtonInsert;
        private C1.Win.C1Input.C1Button c1ButtonDelete;
        private C1.Win.C1Input.C1Button c1ButtonRationReplace;
        private System.Windows.Forms.CheckBox checkBoxBill;
        private System.Windows.Forms.CheckBox checkBoxStandardDesign;
        private System.Windows.Forms.CheckBox checkBoxSelectAssistMaterial;
        private System.Windows.Forms.CheckBox checkBoxBillCollect;
        private C1.Win.C1Input.C1Button c1ButtonAddFee;
        private System.Windows.Forms.CheckBox checkBoxSelectOnlyFee;
        private System.Windows.Forms.Label labelQuantity;
        private System.Windows.Forms.NumericUpDown numericUpDownQuantity;
        private C1.Win.C1Input.C1Button c1ButtonReset;
        private System.Windows.Forms.CheckBox checkBoxTrenderFee;
        private System.Windows.Forms.ToolStrip toolStripMenuAdd;
        private System.Windows.Forms.ToolStripDropDownButton dropDownButtonAdd;
        private System.Windows.Forms.ToolStripMenuItem menuItemAddFromLSMLib;
        private System.Windows.Forms.ToolStripMenuItem menuItemAddByUser;
        private System.Windows.Forms.CheckBox checkBoxTypicalCost;
        private System.Windows.Forms.CheckBox checkBoxTypicalCollect;
        private System.Windows.Forms.CheckBox checkBoxRationTypicalCost;
        private System.Windows.Forms.CheckBox checkBoxLoadRation;
        private System.Windows.Forms.CheckBox checkBoxExcelLib;
    }
}
