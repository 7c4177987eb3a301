using System.Windows.Forms;
using Base.CustomControls;
namespace UI.Project.ProjectInfo
{
    partial class ProjectInfo
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBoxConstructionType = new Base.CustomControls.ComboBoxExtend();
            this.labelConstructionType = new System.Windows.Forms.Label();
            this.comboBoxCity = new Base.CustomControls.ComboBoxExtend();
            this.labelCityType = new System.Windows.Forms.Label();
            this.c1ButtonExtendConfig = new Base.CustomControls.C1ButtonExtend();
            this.comboBoxBudgetType = new Base.CustomControls.ComboBoxExtend();
            this.labelBudgetType = new System.Windows.Forms.Label();
            this.comboBoxTaxRate = new Base.CustomControls.ComboBoxExtend();
            this.labelTaxRate = new System.Windows.Forms.Label();
            this.comboBoxVoltageLevel = new Base.CustomControls.ComboBoxExtend();
            this.labelVoltageLevel = new System.Windows.Forms.Label();
            this.comboBoxProjectType = new Base.CustomControls.ComboBoxExtend();
            this.comboBoxProjectProperty = new Base.CustomControls.ComboBoxExtend();
            this.labelProjectType = new System.Windows.Forms.Label();
            this.labelProjectProperty = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(554, 60);
            this.panel1.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(44, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(185, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "请填写您需要新建工程的基本信息";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(13, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "填写工程信息";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBoxConstructionType);
            this.groupBox1.Controls.Add(this.labelConstructionType);
            this.groupBox1.Controls.Add(this.comboBoxCity);
            this.groupBox1.Controls.Add(this.labelCityType);
            this.groupBox1.Controls.Add(this.c1ButtonExtendConfig);
            this.groupBox1.Controls.Add(this.comboBoxBudgetType);
            this.groupBox1.Controls.Add(this.labelBudgetType);
            this.groupBox1.Controls.Add(this.comboBoxTaxRate);
            this.groupBox1.Controls.Add(this.labelTaxRate);
            this.groupBox1.Controls.Add(this.comboBoxVoltageLevel);
            this.groupBox1.Controls.Add(this.labelVoltageLevel);
            this.groupBox1.Controls.Add(this.comboBoxProjectType);
            this.groupBox1.Controls.Add(this.comboBoxProjectProperty);
            this.groupBox1.Controls.Add(this.labelProjectType);
            this.groupBox1.Controls.Add(this.labelProjectProperty);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(20, 20, 50, 50);
            this.groupBox1.Size = new System.Drawing.Size(545, 241);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "基本信息";
            // 
            // comboBoxConstructionType
            // 
            this.comboBoxConstructionType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxConstructionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConstructionType.FormattingEnabled = true;
            this.comboBoxConstructionType.Items.AddRange(new object[] {
            "新建",
            "扩建",
            "改造"});
            this.comboBoxConstructionType.Location = new System.Drawing.Point(66, 137);
            this.comboBoxConstructionType.Name = "comboBoxConstructionType";
            this.comboBoxConstructionType.Size = new System.Drawing.Size(160, 20);
            this.comboBoxConstructionType.TabIndex = 3;
            this.comboBoxConstructionType.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // labelConstructionType
            // 
            this.labelConstructionType.AutoSize = true;
            this.labelConstructionType.BackColor = System.Drawing.Color.Transparent;
            this.labelConstructionType.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelConstructionType.Location = new System.Drawing.Point(10, 141);
            this.labelConstructionType.Name = "labelConstructionType";
            this.labelConstructionType.Size = new System.Drawing.Size(53, 12);
            this.labelConstructionType.TabIndex = 19;
            this.labelConstructionType.Text = "建设性质";
            // 
            // comboBoxCity
            // 
            this.comboBoxCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCity.FormattingEnabled = true;
            this.comboBoxCity.Items.AddRange(new object[] {
            "深圳市"});
            this.comboBoxCity.Location = new System.Drawing.Point(330, 101);
            this.comboBoxCity.Name = "comboBoxCity";
            this.comboBoxCity.Size = new System.Drawing.Size(160, 20);
            this.comboBoxCity.TabIndex = 6;
            this.comboBoxCity.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // labelCityType
            // 
            this.labelCityType.AutoSize = true;
            this.labelCityType.Location = new System.Drawing.Point(274, 105);
            this.labelCityType.Name = "labelCityType";
            this.labelCityType.Size = new System.Drawing.Size(53, 12);
            this.labelCityType.TabIndex = 16;
            this.labelCityType.Text = "地区分类";
            // 
            // c1ButtonExtendConfig
            // 
            this.c1ButtonExtendConfig.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendConfig.Location = new System.Drawing.Point(408, 188);
            this.c1ButtonExtendConfig.Name = "c1ButtonExtendConfig";
            this.c1ButtonExtendConfig.Size = new System.Drawing.Size(82, 23);
            this.c1ButtonExtendConfig.TabIndex = 7;
            this.c1ButtonExtendConfig.Text = "高级选项...";
            this.c1ButtonExtendConfig.UseVisualStyleBackColor = true;
            this.c1ButtonExtendConfig.VisualStyle = C1.Win.C1Input.VisualStyle.Flat;
            this.c1ButtonExtendConfig.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Flat;
            this.c1ButtonExtendConfig.Click += new System.EventHandler(this.c1ButtonExtendConfig_Click);
            // 
            // comboBoxBudgetType
            // 
            this.comboBoxBudgetType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBudgetType.FormattingEnabled = true;
            this.comboBoxBudgetType.Items.AddRange(new object[] {
            "估算",
            "概算",
            "预算",
            "结算"});
            this.comboBoxBudgetType.Location = new System.Drawing.Point(66, 101);
            this.comboBoxBudgetType.Name = "comboBoxBudgetType";
            this.comboBoxBudgetType.Size = new System.Drawing.Size(160, 20);
            this.comboBoxBudgetType.TabIndex = 2;
            this.comboBoxBudgetType.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // labelBudgetType
            // 
            this.labelBudgetType.AutoSize = true;
            this.labelBudgetType.Location = new System.Drawing.Point(10, 105);
            this.labelBudgetType.Name = "labelBudgetType";
            this.labelBudgetType.Size = new System.Drawing.Size(53, 12);
            this.labelBudgetType.TabIndex = 15;
            this.labelBudgetType.Text = "预算类型";
            // 
            // comboBoxTaxRate
            // 
            this.comboBoxTaxRate.FormattingEnabled = true;
            this.comboBoxTaxRate.Items.AddRange(new object[] {
            "3.47(市区)",
            "3.41(城镇)",
            "3.28(其他)"});
            this.comboBoxTaxRate.Location = new System.Drawing.Point(66, 65);
            this.comboBoxTaxRate.Name = "comboBoxTaxRate";
            this.comboBoxTaxRate.Size = new System.Drawing.Size(160, 20);
            this.comboBoxTaxRate.TabIndex = 1;
            this.comboBoxTaxRate.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            this.comboBoxTaxRate.TextChanged += new System.EventHandler(this.comboBoxTaxRate_TextChanged);
            // 
            // labelTaxRate
            // 
            this.labelTaxRate.AutoSize = true;
            this.labelTaxRate.Location = new System.Drawing.Point(10, 69);
            this.labelTaxRate.Name = "labelTaxRate";
            this.labelTaxRate.Size = new System.Drawing.Size(53, 12);
            this.labelTaxRate.TabIndex = 13;
            this.labelTaxRate.Text = "工程税率";
            // 
            // comboBoxVoltageLevel
            // 
            this.comboBoxVoltageLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVoltageLevel.FormattingEnabled = true;
            this.comboBoxVoltageLevel.Items.AddRange(new object[] {
            "20kV",
            "10kV",
            "6kV",
            "1kV",
            "0.4kV",
            "0.22kV及以下"});
            this.comboBoxVoltageLevel.Location = new System.Drawing.Point(330, 65);
            this.comboBoxVoltageLevel.Name = "comboBoxVoltageLevel";
            this.comboBoxVoltageLevel.Size = new System.Drawing.Size(160, 20);
            this.comboBoxVoltageLevel.TabIndex = 5;
            this.comboBoxVoltageLevel.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // labelVoltageLevel
            // 
            this.labelVoltageLevel.AutoSize = true;
            this.labelVoltageLevel.Location = new System.Drawing.Point(274, 69);
            this.labelVoltageLevel.Name = "labelVoltageLevel";
            this.labelVoltageLevel.Size = new System.Drawing.Size(53, 12);
            this.labelVoltageLevel.TabIndex = 11;
            this.labelVoltageLevel.Text = "电压等级";
            // 
            // comboBoxProjectType
            // 
            this.comboBoxProjectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProjectType.FormattingEnabled = true;
            this.comboBoxProjectType.Items.AddRange(new object[] {
            "城区",
            "郊区",
            "乡村"});
            this.comboBoxProjectType.Location = new System.Drawing.Point(330, 29);
            this.comboBoxProjectType.Name = "comboBoxProjectType";
            this.comboBoxProjectType.Size = new System.Drawing.Size(160, 20);
            this.comboBoxProjectType.TabIndex = 4;
            this.comboBoxProjectType.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // comboBoxProjectProperty
            // 
            this.comboBoxProjectProperty.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProjectProperty.FormattingEnabled = true;
            this.comboBoxProjectProperty.Items.AddRange(new object[] {
            "电网工程",
            "用户工程"});
            this.comboBoxProjectProperty.Location = new System.Drawing.Point(66, 29);
            this.comboBoxProjectProperty.Name = "comboBoxProjectProperty";
            this.comboBoxProjectProperty.Size = new System.Drawing.Size(160, 20);
            this.comboBoxProjectProperty.TabIndex = 0;
            this.comboBoxProjectProperty.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // labelProjectType
            // 
            this.labelProjectType.AutoSize = true;
            this.labelProjectType.Location = new System.Drawing.Point(274, 33);
            this.labelProjectType.Name = "labelProjectType";
            this.labelProjectType.Size = new System.Drawing.Size(53, 12);
            this.labelProjectType.TabIndex = 6;
            this.labelProjectType.Text = "工程类别";
            // 
            // labelProjectProperty
            // 
            this.labelProjectProperty.AutoSize = true;
            this.labelProjectProperty.Location = new System.Drawing.Point(10, 33);
            this.labelProjectProperty.Name = "labelProjectProperty";
            this.labelProjectProperty.Size = new System.Drawing.Size(53, 12);
            this.labelProjectProperty.TabIndex = 8;
            this.labelProjectProperty.Text = "工程属性";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 60);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(3);
            this.panel2.Size = new System.Drawing.Size(554, 247);
            this.panel2.TabIndex = 5;
            // 
            // ProjectInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "ProjectInfo";
            this.Size = new System.Drawing.Size(554, 307);
            this.Load += new System.EventHandler(this.ProjectInfo_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Model.ProjectModel.ProjectEntity m_projectEntity;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelProjectProperty;
        private System.Windows.Forms.Label labelProjectType;
        private ComboBoxExtend comboBoxTaxRate;
        private System.Windows.Forms.Label labelTaxRate;
        private ComboBoxExtend comboBoxVoltageLevel;
        private System.Windows.Forms.Label labelVoltageLevel;
        private ComboBoxExtend comboBoxProjectType;
        private ComboBoxExtend comboBoxProjectProperty;
        private ComboBoxExtend comboBoxBudgetType;
        private System.Windows.Forms.Label labelBudgetType;
        private ComboBoxExtend comboBoxCity;
        private System.Windows.Forms.Label labelCityType;
        private C1ButtonExtend c1ButtonExtendConfig;
        private ComboBoxExtend comboBoxConstructionType;
        private System.Windows.Forms.Label labelConstructionType;

    }
}
