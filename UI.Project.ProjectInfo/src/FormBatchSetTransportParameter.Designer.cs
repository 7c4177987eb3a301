using UI.Project.CommonForm;
namespace UI.Project.ProjectInfo
{
    partial class FormBatchSetTransportParameter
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBatchSetTransportParameter));
            this.groupBoxTransport = new System.Windows.Forms.GroupBox();
            this.comboBoxTansportType = new Base.CustomControls.ComboBoxExtend();
            this.label4 = new System.Windows.Forms.Label();
            this.checkBoxCablewayDistance = new C1.Win.C1Input.C1CheckBox();
            this.textBoxCablewayDistance = new C1.Win.C1Input.C1TextBox();
            this.labelCablewayDistance = new System.Windows.Forms.Label();
            this.checkBoxCablewayRate = new C1.Win.C1Input.C1CheckBox();
            this.textBoxCablewayRate = new C1.Win.C1Input.C1TextBox();
            this.labelCablewayRate = new System.Windows.Forms.Label();
            this.checkBoxTractorDistance = new C1.Win.C1Input.C1CheckBox();
            this.textBoxTractorDistance = new C1.Win.C1Input.C1TextBox();
            this.labelTractorDistance = new System.Windows.Forms.Label();
            this.checkBoxTractorRate = new C1.Win.C1Input.C1CheckBox();
            this.textBoxTractorRate = new C1.Win.C1Input.C1TextBox();
            this.labelTractorRate = new System.Windows.Forms.Label();
            this.checkBoxShipDistance = new C1.Win.C1Input.C1CheckBox();
            this.checkBoxShipRate = new C1.Win.C1Input.C1CheckBox();
            this.checkBoxCarDistance = new C1.Win.C1Input.C1CheckBox();
            this.checkBoxCarRate = new C1.Win.C1Input.C1CheckBox();
            this.checkBoxLabourDistance = new C1.Win.C1Input.C1CheckBox();
            this.checkBoxLabourRate = new C1.Win.C1Input.C1CheckBox();
            this.textBoxShipDistance = new C1.Win.C1Input.C1TextBox();
            this.textBoxShipRate = new C1.Win.C1Input.C1TextBox();
            this.textBoxCarDistance = new C1.Win.C1Input.C1TextBox();
            this.textBoxCarRate = new C1.Win.C1Input.C1TextBox();
            this.textBoxLabourDistance = new C1.Win.C1Input.C1TextBox();
            this.textBoxLabourRate = new C1.Win.C1Input.C1TextBox();
            this.labelShipDistance = new System.Windows.Forms.Label();
            this.labelCarRate = new System.Windows.Forms.Label();
            this.labelCarDistance = new System.Windows.Forms.Label();
            this.labelShipRate = new System.Windows.Forms.Label();
            this.labelLabourDistance = new System.Windows.Forms.Label();
            this.labelLabourRate = new System.Windows.Forms.Label();
            this.buttonCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.buttonOk = new Base.CustomControls.C1ButtonExtendOK();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBoxTransportMaterial = new Base.CustomControls.ComboBoxExtend();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxTransport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxCablewayDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxCablewayRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxTractorDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxTractorRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxShipDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxShipRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxCarDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxCarRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLabourDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLabourRate)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxTransport
            // 
            this.groupBoxTransport.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxTransport.Controls.Add(this.comboBoxTransportMaterial);
            this.groupBoxTransport.Controls.Add(this.label1);
            this.groupBoxTransport.Controls.Add(this.comboBoxTansportType);
            this.groupBoxTransport.Controls.Add(this.label4);
            this.groupBoxTransport.Controls.Add(this.checkBoxCablewayDistance);
            this.groupBoxTransport.Controls.Add(this.textBoxCablewayDistance);
            this.groupBoxTransport.Controls.Add(this.labelCablewayDistance);
            this.groupBoxTransport.Controls.Add(this.checkBoxCablewayRate);
            this.groupBoxTransport.Controls.Add(this.textBoxCablewayRate);
            this.groupBoxTransport.Controls.Add(this.labelCablewayRate);
            this.groupBoxTransport.Controls.Add(this.checkBoxTractorDistance);
            this.groupBoxTransport.Controls.Add(this.textBoxTractorDistance);
            this.groupBoxTransport.Controls.Add(this.labelTractorDistance);
            this.groupBoxTransport.Controls.Add(this.checkBoxTractorRate);
            this.groupBoxTransport.Controls.Add(this.textBoxTractorRate);
            this.groupBoxTransport.Controls.Add(this.labelTractorRate);
            this.groupBoxTransport.Controls.Add(this.checkBoxShipDistance);
            this.groupBoxTransport.Controls.Add(this.checkBoxShipRate);
            this.groupBoxTransport.Controls.Add(this.checkBoxCarDistance);
            this.groupBoxTransport.Controls.Add(this.checkBoxCarRate);
            this.groupBoxTransport.Controls.Add(this.checkBoxLabourDistance);
            this.groupBoxTransport.Controls.Add(this.checkBoxLabourRate);
            this.groupBoxTransport.Controls.Add(this.textBoxShipDistance);
            this.groupBoxTransport.Controls.Add(this.textBoxShipRate);
            this.groupBoxTransport.Controls.Add(this.textBoxCarDistance);
            this.groupBoxTransport.Controls.Add(this.textBoxCarRate);
            this.groupBoxTransport.Controls.Add(this.textBoxLabourDistance);
            this.groupBoxTransport.Controls.Add(this.textBoxLabourRate);
            this.groupBoxTransport.Controls.Add(this.labelShipDistance);
            this.groupBoxTransport.Controls.Add(this.labelCarRate);
            this.groupBoxTransport.Controls.Add(this.labelCarDistance);
            this.groupBoxTransport.Controls.Add(this.labelShipRate);
            this.groupBoxTransport.Controls.Add(this.labelLabourDistance);
            this.groupBoxTransport.Controls.Add(this.labelLabourRate);
            this.groupBoxTransport.Location = new System.Drawing.Point(0, 0);
            this.groupBoxTransport.Name = "groupBoxTransport";
            this.groupBoxTransport.Size = new System.Drawing.Size(286, 353);
            this.groupBoxTransport.TabIndex = 0;
            this.groupBoxTransport.TabStop = false;
            this.groupBoxTransport.Text = "运输参数";
            // 
            // comboBoxTansportType
            // 
            this.comboBoxTansportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTansportType.FormattingEnabled = true;
            this.comboBoxTansportType.Location = new System.Drawing.Point(115, 13);
            this.comboBoxTansportType.Name = "comboBoxTansportType";
            this.comboBoxTansportType.Size = new System.Drawing.Size(165, 20);
            this.comboBoxTansportType.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(50, 17);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "运输类型:";
            // 
            // checkBoxCablewayDistance
            // 
            this.checkBoxCablewayDistance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(251)))));
            this.checkBoxCablewayDistance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.checkBoxCablewayDistance.Checked = true;
            this.checkBoxCablewayDistance.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCablewayDistance.ForeColor = System.Drawing.Color.Black;
            this.checkBoxCablewayDistance.Location = new System.Drawing.Point(264, 331);
            this.checkBoxCablewayDistance.Name = "checkBoxCablewayDistance";
            this.checkBoxCablewayDistance.Padding = new System.Windows.Forms.Padding(1);
            this.checkBoxCablewayDistance.Size = new System.Drawing.Size(16, 19);
            this.checkBoxCablewayDistance.TabIndex = 33;
            this.checkBoxCablewayDistance.UseVisualStyleBackColor = false;
            this.checkBoxCablewayDistance.Value = true;
            // 
            // textBoxCablewayDistance
            // 
            this.textBoxCablewayDistance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.textBoxCablewayDistance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxCablewayDistance.Location = new System.Drawing.Point(115, 331);
            this.textBoxCablewayDistance.Name = "textBoxCablewayDistance";
            this.textBoxCablewayDistance.Size = new System.Drawing.Size(143, 19);
            this.textBoxCablewayDistance.TabIndex = 32;
            this.textBoxCablewayDistance.Tag = null;
            this.textBoxCablewayDistance.Value = "0";
            // 
            // labelCablewayDistance
            // 
            this.labelCablewayDistance.AutoSize = true;
            this.labelCablewayDistance.Location = new System.Drawing.Point(14, 334);
            this.labelCablewayDistance.Name = "labelCablewayDistance";
            this.labelCablewayDistance.Size = new System.Drawing.Size(95, 12);
            this.labelCablewayDistance.TabIndex = 31;
            this.labelCablewayDistance.Text = "索道运输(公里):";
            // 
            // checkBoxCablewayRate
            // 
            this.checkBoxCablewayRate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(251)))));
            this.checkBoxCablewayRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.checkBoxCablewayRate.Checked = true;
            this.checkBoxCablewayRate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCablewayRate.ForeColor = System.Drawing.Color.Black;
            this.checkBoxCablewayRate.Location = new System.Drawing.Point(264, 302);
            this.checkBoxCablewayRate.Name = "checkBoxCablewayRate";
            this.checkBoxCablewayRate.Padding = new System.Windows.Forms.Padding(1);
            this.checkBoxCablewayRate.Size = new System.Drawing.Size(16, 19);
            this.checkBoxCablewayRate.TabIndex = 30;
            this.checkBoxCablewayRate.UseVisualStyleBackColor = false;
            this.checkBoxCablewayRate.Value = true;
            // 
            // textBoxCablewayRate
            // 
            this.textBoxCablewayRate.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.textBoxCablewayRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxCablewayRate.Location = new System.Drawing.Point(115, 302);
            this.textBoxCablewayRate.Name = "textBoxCablewayRate";
            this.textBoxCablewayRate.Size = new System.Drawing.Size(143, 19);
            this.textBoxCablewayRate.TabIndex = 29;
            this.textBoxCablewayRate.Tag = null;
            this.textBoxCablewayRate.Value = "100";
            // 
            // labelCablewayRate
            // 
            this.labelCablewayRate.AutoSize = true;
            this.labelCablewayRate.Location = new System.Drawing.Point(32, 305);
            this.labelCablewayRate.Name = "labelCablewayRate";
            this.labelCablewayRate.Size = new System.Drawing.Size(77, 12);
            this.labelCablewayRate.TabIndex = 28;
            this.labelCablewayRate.Text = "索道比例(%):";
            // 
            // checkBoxTractorDistance
            // 
            this.checkBoxTractorDistance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(251)))));
            this.checkBoxTractorDistance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.checkBoxTractorDistance.Checked = true;
            this.checkBoxTractorDistance.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxTractorDistance.ForeColor = System.Drawing.Color.Black;
            this.checkBoxTractorDistance.Location = new System.Drawing.Point(264, 273);
            this.checkBoxTractorDistance.Name = "checkBoxTractorDistance";
            this.checkBoxTractorDistance.Padding = new System.Windows.Forms.Padding(1);
            this.checkBoxTractorDistance.Size = new System.Drawing.Size(16, 19);
            this.checkBoxTractorDistance.TabIndex = 27;
            this.checkBoxTractorDistance.UseVisualStyleBackColor = false;
            this.checkBoxTractorDistance.Value = true;
            // 
            // textBoxTractorDistance
            // 
            this.textBoxTractorDistance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.textBoxTractorDistance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxTractorDistance.Location = new System.Drawing.Point(115, 273);
            this.textBoxTractorDistance.Name = "textBoxTractorDistance";
            this.textBoxTractorDistance.Size = new System.Drawing.Size(143, 19);
            this.textBoxTractorDistance.TabIndex = 26;
            this.textBoxTractorDistance.Tag = null;
            this.textBoxTractorDistance.Value = "0";
            // 
            // labelTractorDistance
            // 
            this.labelTractorDistance.AutoSize = true;
            this.labelTractorDistance.Location = new System.Drawing.Point(2, 276);
            this.labelTractorDistance.Name = "labelTractorDistance";
            this.labelTractorDistance.Size = new System.Drawing.Size(107, 12);
            this.labelTractorDistance.TabIndex = 25;
            this.labelTractorDistance.Text = "拖拉机运输(公里):";
            // 
            // checkBoxTractorRate
            // 
            this.checkBoxTractorRate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(251)))));
            this.checkBoxTractorRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.checkBoxTractorRate.Checked = true;
            this.checkBoxTractorRate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxTractorRate.ForeColor = System.Drawing.Color.Black;
            this.checkBoxTractorRate.Location = new System.Drawing.Point(264, 244);
            this.checkBoxTractorRate.Name = "checkBoxTractorRate";
            this.checkBoxTractorRate.Padding = new System.Windows.Forms.Padding(1);
            this.checkBoxTractorRate.Size = new System.Drawing.Size(16, 19);
            this.checkBoxTractorRate.TabIndex = 24;
            this.checkBoxTractorRate.UseVisualStyleBackColor = false;
            this.checkBoxTractorRate.Value = true;
            // 
            // textBoxTractorRate
            // 
            this.textBoxTractorRate.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.textBoxTractorRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxTractorRate.Location = new System.Drawing.Point(115, 244);
            this.textBoxTractorRate.Name = "textBoxTractorRate";
            this.textBoxTractorRate.Size = new System.Drawing.Size(143, 19);
            this.textBoxTractorRate.TabIndex = 23;
            this.textBoxTractorRate.Tag = null;
            this.textBoxTractorRate.Value = "100";
            // 
            // labelTractorRate
            // 
            this.labelTractorRate.AutoSize = true;
            this.labelTractorRate.Location = new System.Drawing.Point(20, 247);
            this.labelTractorRate.Name = "labelTractorRate";
            this.labelTractorRate.Size = new System.Drawing.Size(89, 12);
            this.labelTractorRate.TabIndex = 22;
            this.labelTractorRate.Text = "拖拉机比例(%):";
            // 
            // checkBoxShipDistance
            // 
            this.checkBoxShipDistance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(251)))));
            this.checkBoxShipDistance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.checkBoxShipDistance.Checked = true;
            this.checkBoxShipDistance.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShipDistance.ForeColor = System.Drawing.Color.Black;
            this.checkBoxShipDistance.Location = new System.Drawing.Point(264, 215);
            this.checkBoxShipDistance.Name = "checkBoxShipDistance";
            this.checkBoxShipDistance.Padding = new System.Windows.Forms.Padding(1);
            this.checkBoxShipDistance.Size = new System.Drawing.Size(16, 19);
            this.checkBoxShipDistance.TabIndex = 21;
            this.checkBoxShipDistance.UseVisualStyleBackColor = false;
            this.checkBoxShipDistance.Value = true;
            // 
            // checkBoxShipRate
            // 
            this.checkBoxShipRate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(251)))));
            this.checkBoxShipRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.checkBoxShipRate.Checked = true;
            this.checkBoxShipRate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShipRate.ForeColor = System.Drawing.Color.Black;
            this.checkBoxShipRate.Location = new System.Drawing.Point(264, 186);
            this.checkBoxShipRate.Name = "checkBoxShipRate";
            this.checkBoxShipRate.Padding = new System.Windows.Forms.Padding(1);
            this.checkBoxShipRate.Size = new System.Drawing.Size(16, 19);
            this.checkBoxShipRate.TabIndex = 18;
            this.checkBoxShipRate.UseVisualStyleBackColor = false;
            this.checkBoxShipRate.Value = true;
            // 
            // checkBoxCarDistance
            // 
            this.checkBoxCarDistance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(251)))));
            this.checkBoxCarDistance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.checkBoxCarDistance.Checked = true;
            this.checkBoxCarDistance.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCarDistance.ForeColor = System.Drawing.Color.Black;
            this.checkBoxCarDistance.Location = new System.Drawing.Point(264, 157);
            this.checkBoxCarDistance.Name = "checkBoxCarDistance";
            this.checkBoxCarDistance.Padding = new System.Windows.Forms.Padding(1);
            this.checkBoxCarDistance.Size = new System.Drawing.Size(16, 19);
            this.checkBoxCarDistance.TabIndex = 15;
            this.checkBoxCarDistance.UseVisualStyleBackColor = false;
            this.checkBoxCarDistance.Value = true;
            // 
            // checkBoxCarRate
            // 
            this.checkBoxCarRate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(251)))));
            this.checkBoxCarRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.checkBoxCarRate.Checked = true;
            this.checkBoxCarRate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCarRate.ForeColor = System.Drawing.Color.Black;
            this.checkBoxCarRate.Location = new System.Drawing.Point(264, 128);
            this.checkBoxCarRate.Name = "checkBoxCarRate";
            this.checkBoxCarRate.Padding = new System.Windows.Forms.Padding(1);
            this.checkBoxCarRate.Size = new System.Drawing.Size(16, 19);
            this.checkBoxCarRate.TabIndex = 12;
            this.checkBoxCarRate.UseVisualStyleBackColor = false;
            this.checkBoxCarRate.Value = true;
            // 
            // checkBoxLabourDistance
            // 
            this.checkBoxLabourDistance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(251)))));
            this.checkBoxLabourDistance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.checkBoxLabourDistance.Checked = true;
            this.checkBoxLabourDistance.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxLabourDistance.ForeColor = System.Drawing.Color.Black;
            this.checkBoxLabourDistance.Location = new System.Drawing.Point(264, 99);
            this.checkBoxLabourDistance.Name = "checkBoxLabourDistance";
            this.checkBoxLabourDistance.Padding = new System.Windows.Forms.Padding(1);
            this.checkBoxLabourDistance.Size = new System.Drawing.Size(16, 19);
            this.checkBoxLabourDistance.TabIndex = 9;
            this.checkBoxLabourDistance.UseVisualStyleBackColor = false;
            this.checkBoxLabourDistance.Value = true;
            // 
            // checkBoxLabourRate
            // 
            this.checkBoxLabourRate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(251)))));
            this.checkBoxLabourRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.checkBoxLabourRate.Checked = true;
            this.checkBoxLabourRate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxLabourRate.ForeColor = System.Drawing.Color.Black;
            this.checkBoxLabourRate.Location = new System.Drawing.Point(264, 70);
            this.checkBoxLabourRate.Name = "checkBoxLabourRate";
            this.checkBoxLabourRate.Padding = new System.Windows.Forms.Padding(1);
            this.checkBoxLabourRate.Size = new System.Drawing.Size(16, 19);
            this.checkBoxLabourRate.TabIndex = 6;
            this.checkBoxLabourRate.UseVisualStyleBackColor = false;
            this.checkBoxLabourRate.Value = true;
            // 
            // textBoxShipDistance
            // 
            this.textBoxShipDistance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.textBoxShipDistance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxShipDistance.Location = new System.Drawing.Point(115, 215);
            this.textBoxShipDistance.Name = "textBoxShipDistance";
            this.textBoxShipDistance.Size = new System.Drawing.Size(143, 19);
            this.textBoxShipDistance.TabIndex = 20;
            this.textBoxShipDistance.Tag = null;
            this.textBoxShipDistance.Value = "0";
            // 
            // textBoxShipRate
            // 
            this.textBoxShipRate.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.textBoxShipRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxShipRate.Location = new System.Drawing.Point(115, 186);
            this.textBoxShipRate.Name = "textBoxShipRate";
            this.textBoxShipRate.Size = new System.Drawing.Size(143, 19);
            this.textBoxShipRate.TabIndex = 17;
            this.textBoxShipRate.Tag = null;
            this.textBoxShipRate.Value = "100";
            // 
            // textBoxCarDistance
            // 
            this.textBoxCarDistance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.textBoxCarDistance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxCarDistance.Location = new System.Drawing.Point(115, 157);
            this.textBoxCarDistance.Name = "textBoxCarDistance";
            this.textBoxCarDistance.Size = new System.Drawing.Size(143, 19);
            this.textBoxCarDistance.TabIndex = 14;
            this.textBoxCarDistance.Tag = null;
            this.textBoxCarDistance.Value = "0";
            // 
            // textBoxCarRate
            // 
            this.textBoxCarRate.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.textBoxCarRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxCarRate.Location = new System.Drawing.Point(115, 128);
            this.textBoxCarRate.Name = "textBoxCarRate";
            this.textBoxCarRate.Size = new System.Drawing.Size(143, 19);
            this.textBoxCarRate.TabIndex = 11;
            this.textBoxCarRate.Tag = null;
            this.textBoxCarRate.Value = "100";
            // 
            // textBoxLabourDistance
            // 
            this.textBoxLabourDistance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.textBoxLabourDistance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxLabourDistance.Location = new System.Drawing.Point(115, 99);
            this.textBoxLabourDistance.Name = "textBoxLabourDistance";
            this.textBoxLabourDistance.Size = new System.Drawing.Size(143, 19);
            this.textBoxLabourDistance.TabIndex = 8;
            this.textBoxLabourDistance.Tag = null;
            this.textBoxLabourDistance.Value = "0";
            // 
            // textBoxLabourRate
            // 
            this.textBoxLabourRate.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.textBoxLabourRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxLabourRate.Location = new System.Drawing.Point(115, 70);
            this.textBoxLabourRate.Name = "textBoxLabourRate";
            this.textBoxLabourRate.Size = new System.Drawing.Size(143, 19);
            this.textBoxLabourRate.TabIndex = 5;
            this.textBoxLabourRate.Tag = null;
            this.textBoxLabourRate.Value = "100";
            // 
            // labelShipDistance
            // 
            this.labelShipDistance.AutoSize = true;
            this.labelShipDistance.Location = new System.Drawing.Point(14, 218);
            this.labelShipDistance.Name = "labelShipDistance";
            this.labelShipDistance.Size = new System.Drawing.Size(95, 12);
            this.labelShipDistance.TabIndex = 19;
            this.labelShipDistance.Text = "船舶运输(公里):";
            // 
            // labelCarRate
            // 
            this.labelCarRate.AutoSize = true;
            this.labelCarRate.Location = new System.Drawing.Point(32, 131);
            this.labelCarRate.Name = "labelCarRate";
            this.labelCarRate.Size = new System.Drawing.Size(77, 12);
            this.labelCarRate.TabIndex = 10;
            this.labelCarRate.Text = "汽车比例(%):";
            // 
            // labelCarDistance
            // 
            this.labelCarDistance.AutoSize = true;
            this.labelCarDistance.Location = new System.Drawing.Point(14, 160);
            this.labelCarDistance.Name = "labelCarDistance";
            this.labelCarDistance.Size = new System.Drawing.Size(95, 12);
            this.labelCarDistance.TabIndex = 13;
            this.labelCarDistance.Text = "汽车运输(公里):";
            // 
            // labelShipRate
            // 
            this.labelShipRate.AutoSize = true;
            this.labelShipRate.Location = new System.Drawing.Point(32, 189);
            this.labelShipRate.Name = "labelShipRate";
            this.labelShipRate.Size = new System.Drawing.Size(77, 12);
            this.labelShipRate.TabIndex = 16;
            this.labelShipRate.Text = "船舶比例(%):";
            // 
            // labelLabourDistance
            // 
            this.labelLabourDistance.AutoSize = true;
            this.labelLabourDistance.Location = new System.Drawing.Point(14, 102);
            this.labelLabourDistance.Name = "labelLabourDistance";
            this.labelLabourDistance.Size = new System.Drawing.Size(95, 12);
            this.labelLabourDistance.TabIndex = 7;
            this.labelLabourDistance.Text = "人力运输(公里):";
            // 
            // labelLabourRate
            // 
            this.labelLabourRate.AutoSize = true;
            this.labelLabourRate.Location = new System.Drawing.Point(32, 73);
            this.labelLabourRate.Name = "labelLabourRate";
            this.labelLabourRate.Size = new System.Drawing.Size(77, 12);
            this.labelLabourRate.TabIndex = 4;
            this.labelLabourRate.Text = "人力比例(%):";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new System.Drawing.Point(205, 355);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "取 消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            // 
            // buttonOk
            // 
            this.buttonOk.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonOk.Image = ((System.Drawing.Image)(resources.GetObject("buttonOk.Image")));
            this.buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOk.Location = new System.Drawing.Point(123, 355);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 25);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "确 定";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOk.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.groupBoxTransport);
            this.panel1.Controls.Add(this.buttonOk);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(284, 382);
            this.panel1.TabIndex = 4;
            // 
            // comboBoxTransportMaterial
            // 
            this.comboBoxTransportMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTransportMaterial.FormattingEnabled = true;
            this.comboBoxTransportMaterial.Location = new System.Drawing.Point(115, 41);
            this.comboBoxTransportMaterial.Name = "comboBoxTransportMaterial";
            this.comboBoxTransportMaterial.Size = new System.Drawing.Size(165, 20);
            this.comboBoxTransportMaterial.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(50, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "运输材料:";
            // 
            // FormBatchSetTransportParameter
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 382);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormBatchSetTransportParameter";
            this.ShowInTaskbar = false;
            this.Text = "批量设置";
            this.groupBoxTransport.ResumeLayout(false);
            this.groupBoxTransport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxCablewayDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxCablewayRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxTractorDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxTractorRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxShipDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxShipRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxCarDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxCarRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLabourDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLabourRate)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxTransport;
        private System.Windows.Forms.Label labelShipDistance;
        private System.Windows.Forms.Label labelCarRate;
        private System.Windows.Forms.Label labelCarDistance;
        private System.Windows.Forms.Label labelShipRate;
        private System.Windows.Forms.Label labelLabourDistance;
        private System.Windows.Forms.Label labelLabourRate;
        private C1.Win.C1Input.C1TextBox textBoxShipDistance;
        private C1.Win.C1Input.C1TextBox textBoxShipRate;
        private C1.Win.C1Input.C1TextBox textBoxCarDistance;
        private C1.Win.C1Input.C1TextBox textBoxCarRate;
        private C1.Win.C1Input.C1TextBox textBoxLabourDistance;
        private C1.Win.C1Input.C1TextBox textBoxLabourRate;
        private System.Windows.Forms.Panel panel1;
        private Base.CustomControls.C1ButtonExtendCancel buttonCancel;
        private Base.CustomControls.C1ButtonExtendOK buttonOk;
        private C1.Win.C1Input.C1CheckBox checkBoxShipDistance;
        private C1.Win.C1Input.C1CheckBox checkBoxShipRate;
        private C1.Win.C1Input.C1CheckBox checkBoxCarDistance;
        private C1.Win.C1Input.C1CheckBox checkBoxCarRate;
        private C1.Win.C1Input.C1CheckBox checkBoxLabourDistance;
        private C1.Win.C1Input.C1CheckBox checkBoxLabourRate;
        private C1.Win.C1Input.C1CheckBox checkBoxTractorRate;
        private C1.Win.C1Input.C1TextBox textBoxTractorRate;
        private System.Windows.Forms.Label labelTractorRate;
        private C1.Win.C1Input.C1CheckBox checkBoxTractorDistance;
        private C1.Win.C1Input.C1TextBox textBoxTractorDistance;
        private System.Windows.Forms.Label labelTractorDistance;
        private C1.Win.C1Input.C1CheckBox checkBoxCablewayDistance;
        private C1.Win.C1Input.C1TextBox textBoxCablewayDistance;
        private System.Windows.Forms.Label labelCablewayDistance;
        private C1.Win.C1Input.C1CheckBox checkBoxCablewayRate;
        private C1.Win.C1Input.C1TextBox textBoxCablewayRate;
        private System.Windows.Forms.Label labelCablewayRate;
        private Base.CustomControls.ComboBoxExtend comboBoxTansportType;
        private System.Windows.Forms.Label label4;

        private Base.CustomControls.ComboBoxExtend comboBoxTransportMaterial;
        private System.Windows.Forms.Label label1;
    }
}
