namespace UI.Project.ProjectInfo
{
    partial class FormSystemConfig
    {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSystemConfig));
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.buttonOk = new Base.CustomControls.C1ButtonExtendOK();
            this.c1DockingTabConfig = new Base.CustomControls.C1DockingTabExtend();
            this.tabPageTemplatePath = new C1.Win.C1Command.C1DockingTabPage();
            this.c1InputPanel1 = new C1.Win.C1InputPanel.C1InputPanel();
            this.inputGroupHeader1 = new C1.Win.C1InputPanel.InputGroupHeader();
            this.inputLabel1 = new C1.Win.C1InputPanel.InputLabel();
            this.comboBoxRateAdjustFolder = new C1.Win.C1InputPanel.InputComboBox();
            this.inputSeparator10 = new C1.Win.C1InputPanel.InputSeparator();
            this.inputLabel17 = new C1.Win.C1InputPanel.InputLabel();
            this.comboBoxRateAdjustFile = new C1.Win.C1InputPanel.InputComboBox();
            this.inputGroupHeader2 = new C1.Win.C1InputPanel.InputGroupHeader();
            this.inputLabel3 = new C1.Win.C1InputPanel.InputLabel();
            this.comboBoxRationBuild = new C1.Win.C1InputPanel.InputComboBox();
            this.inputSeparator3 = new C1.Win.C1InputPanel.InputSeparator();
            this.inputLabel4 = new C1.Win.C1InputPanel.InputLabel();
            this.comboBoxRationInstall = new C1.Win.C1InputPanel.InputComboBox();
            this.inputSeparator4 = new C1.Win.C1InputPanel.InputSeparator();
            this.inputLabel5 = new C1.Win.C1InputPanel.InputLabel();
            this.comboBoxRationOtherFee = new C1.Win.C1InputPanel.InputComboBox();
            this.inputSeparator5 = new C1.Win.C1InputPanel.InputSeparator();
            this.inputLabel6 = new C1.Win.C1InputPanel.InputLabel();
            this.comboBoxRationTotalFee = new C1.Win.C1InputPanel.InputComboBox();
            this.inputGroupHeader3 = new C1.Win.C1InputPanel.InputGroupHeader();
            this.inputLabel8 = new C1.Win.C1InputPanel.InputLabel();
            this.comboBoxBillBuild = new C1.Win.C1InputPanel.InputComboBox();
            this.inputSeparator6 = new C1.Win.C1InputPanel.InputSeparator();
            this.inputLabel9 = new C1.Win.C1InputPanel.InputLabel();
            this.comboBoxBillInstall = new C1.Win.C1InputPanel.InputComboBox();
            this.inputSeparator7 = new C1.Win.C1InputPanel.InputSeparator();
            this.inputLabel10 = new C1.Win.C1InputPanel.InputLabel();
            this.comboBoxBillOtherFee = new C1.Win.C1InputPanel.InputComboBox();
            this.inputSeparator8 = new C1.Win.C1InputPanel.InputSeparator();
            this.inputLabel11 = new C1.Win.C1InputPanel.InputLabel();
            this.comboBoxBillTotalFee = new C1.Win.C1InputPanel.InputComboBox();
            this.inputLabel20 = new C1.Win.C1InputPanel.InputLabel();
            this.comboBoxBillTenderTotalFee = new C1.Win.C1InputPanel.InputComboBox();
            this.inputSeparator1 = new C1.Win.C1InputPanel.InputSeparator();
            this.inputLabel2 = new C1.Win.C1InputPanel.InputLabel();
            this.comboBoxBillBuildComprehensive = new C1.Win.C1InputPanel.InputComboBox();
            this.inputSeparator2 = new C1.Win.C1InputPanel.InputSeparator();
            this.inputLabel7 = new C1.Win.C1InputPanel.InputLabel();
            this.comboBoxBillInstallComprehensive = new C1.Win.C1InputPanel.InputComboBox();
            this.tabPageResourcePath = new C1.Win.C1Command.C1DockingTabPage();
            this.c1InputpanelConfig = new C1.Win.C1InputPanel.C1InputPanel();
            this.inputGroupHeader4 = new C1.Win.C1InputPanel.InputGroupHeader();
            this.inputLabel12 = new C1.Win.C1InputPanel.InputLabel();
            this.comboBoxRation = new C1.Win.C1InputPanel.InputComboBox();
            this.inputSeparator13 = new C1.Win.C1InputPanel.InputSeparator();
            this.inputLabel13 = new C1.Win.C1InputPanel.InputLabel();
            this.comboBoxStandardDesign = new C1.Win.C1InputPanel.InputComboBox();
            this.inputSeparator14 = new C1.Win.C1InputPanel.InputSeparator();
            this.inputLabel14 = new C1.Win.C1InputPanel.InputLabel();
            this.comboBoxCombination = new C1.Win.C1InputPanel.InputComboBox();
            this.inputSeparator15 = new C1.Win.C1InputPanel.InputSeparator();
            this.inputLabel15 = new C1.Win.C1InputPanel.InputLabel();
            this.comboBoxMaterial = new C1.Win.C1InputPanel.InputComboBox();
            this.inputLabel18 = new C1.Win.C1InputPanel.InputLabel();
            this.comboBoxMaterialPriceName = new C1.Win.C1InputPanel.InputComboBox();
            this.inputLabel19 = new C1.Win.C1InputPanel.InputLabel();
            this.checkBoxAutoReplacePrice = new C1.Win.C1InputPanel.InputCheckBox();
            this.inputSeparator9 = new C1.Win.C1InputPanel.InputSeparator();
            this.inputLabel16 = new C1.Win.C1InputPanel.InputLabel();
            this.comboBoxSingleFee = new C1.Win.C1InputPanel.InputComboBox();
            this.inputSeparator11 = new C1.Win.C1InputPanel.InputSeparator();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabConfig)).BeginInit();
            this.c1DockingTabConfig.SuspendLayout();
            this.tabPageTemplatePath.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1InputPanel1)).BeginInit();
            this.tabPageResourcePath.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1InputpanelConfig)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.buttonOk);
            this.panel1.Controls.Add(this.c1DockingTabConfig);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(446, 572);
            this.panel1.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox1.Location = new System.Drawing.Point(2, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(444, 51);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "注意：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(3, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(347, 24);
            this.label1.TabIndex = 5;
            this.label1.Text = "    1、模板文件必须放到系统指定的文件夹下，系统才能识别。\r\n    2、各选项必须设置，否则不允许保存。\r\n";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new System.Drawing.Point(309, 545);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "取 消";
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
            this.buttonOk.Location = new System.Drawing.Point(228, 545);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 25);
            this.buttonOk.TabIndex = 9;
            this.buttonOk.Text = "确 定";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOk.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // c1DockingTabConfig
            // 
            this.c1DockingTabConfig.Controls.Add(this.tabPageTemplatePath);
            this.c1DockingTabConfig.Controls.Add(this.tabPageResourcePath);
            this.c1DockingTabConfig.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1DockingTabConfig.Location = new System.Drawing.Point(2, 56);
            this.c1DockingTabConfig.Name = "c1DockingTabConfig";
            this.c1DockingTabConfig.SelectedIndex = 1;
            this.c1DockingTabConfig.Size = new System.Drawing.Size(444, 486);
            this.c1DockingTabConfig.TabIndex = 8;
            this.c1DockingTabConfig.TabsSpacing = 5;
            this.c1DockingTabConfig.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
            this.c1DockingTabConfig.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTabConfig.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // tabPageTemplatePath
            // 
            this.tabPageTemplatePath.Controls.Add(this.c1InputPanel1);
            this.tabPageTemplatePath.Location = new System.Drawing.Point(1, 25);
            this.tabPageTemplatePath.Name = "tabPageTemplatePath";
            this.tabPageTemplatePath.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageTemplatePath.Size = new System.Drawing.Size(442, 460);
            this.tabPageTemplatePath.TabIndex = 0;
            this.tabPageTemplatePath.Text = "系统模板路径设置";
            // 
            // c1InputPanel1
            // 
            this.c1InputPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1InputPanel1.Font = new System.Drawing.Font("宋体", 9F);
            this.c1InputPanel1.Items.Add(this.inputGroupHeader1);
            this.c1InputPanel1.Items.Add(this.inputLabel1);
            this.c1InputPanel1.Items.Add(this.comboBoxRateAdjustFolder);
            this.c1InputPanel1.Items.Add(this.inputSeparator10);
            this.c1InputPanel1.Items.Add(this.inputLabel17);
            this.c1InputPanel1.Items.Add(this.comboBoxRateAdjustFile);
            this.c1InputPanel1.Items.Add(this.inputGroupHeader2);
            this.c1InputPanel1.Items.Add(this.inputLabel3);
            this.c1InputPanel1.Items.Add(this.comboBoxRationBuild);
            this.c1InputPanel1.Items.Add(this.inputSeparator3);
            this.c1InputPanel1.Items.Add(this.inputLabel4);
            this.c1InputPanel1.Items.Add(this.comboBoxRationInstall);
            this.c1InputPanel1.Items.Add(this.inputSeparator4);
            this.c1InputPanel1.Items.Add(this.inputLabel5);
            this.c1InputPanel1.Items.Add(this.comboBoxRationOtherFee);
            this.c1InputPanel1.Items.Add(this.inputSeparator5);
            this.c1InputPanel1.Items.Add(this.inputLabel6);
            this.c1InputPanel1.Items.Add(this.comboBoxRationTotalFee);
            this.c1InputPanel1.Items.Add(this.inputGroupHeader3);
            this.c1InputPanel1.Items.Add(this.inputLabel8);
            this.c1InputPanel1.Items.Add(this.comboBoxBillBuild);
            this.c1InputPanel1.Items.Add(this.inputSeparator6);
            this.c1InputPanel1.Items.Add(this.inputLabel9);
            this.c1InputPanel1.Items.Add(this.comboBoxBillInstall);
            this.c1InputPanel1.Items.Add(this.inputSeparator7);
            this.c1InputPanel1.Items.Add(this.inputLabel10);
            this.c1InputPanel1.Items.Add(this.comboBoxBillOtherFee);
            this.c1InputPanel1.Items.Add(this.inputSeparator8);
            this.c1InputPanel1.Items.Add(this.inputLabel11);
            this.c1InputPanel1.Items.Add(this.comboBoxBillTotalFee);
            this.c1InputPanel1.Items.Add(this.inputSeparator11);
            this.c1InputPanel1.Items.Add(this.inputLabel20);
            this.c1InputPanel1.Items.Add(this.comboBoxBillTenderTotalFee);
            this.c1InputPanel1.Items.Add(this.inputSeparator1);
            this.c1InputPanel1.Items.Add(this.inputLabel2);
            this.c1InputPanel1.Items.Add(this.comboBoxBillBuildComprehensive);
            this.c1InputPanel1.Items.Add(this.inputSeparator2);
            this.c1InputPanel1.Items.Add(this.inputLabel7);
            this.c1InputPanel1.Items.Add(this.comboBoxBillInstallComprehensive);
            this.c1InputPanel1.Location = new System.Drawing.Point(3, 3);
            this.c1InputPanel1.Name = "c1InputPanel1";
            this.c1InputPanel1.Size = new System.Drawing.Size(436, 454);
            this.c1InputPanel1.TabIndex = 4;
            // 
            // inputGroupHeader1
            // 
            this.inputGroupHeader1.Name = "inputGroupHeader1";
            this.inputGroupHeader1.Text = "系统默认模板文件设置";
            // 
            // inputLabel1
            // 
            this.inputLabel1.Name = "inputLabel1";
            this.inputLabel1.Text = "调整系数模板目录：";
            this.inputLabel1.Width = 120;
            // 
            // comboBoxRateAdjustFolder
            // 
            this.comboBoxRateAdjustFolder.DropDownStyle = C1.Win.C1InputPanel.InputComboBoxStyle.DropDownList;
            this.comboBoxRateAdjustFolder.MaxDropDownItems = 20;
            this.comboBoxRateAdjustFolder.Name = "comboBoxRateAdjustFolder";
            this.comboBoxRateAdjustFolder.ToolTipText = "调整系数模板文件夹";
            this.comboBoxRateAdjustFolder.Width = 283;
            // 
            // inputSeparator10
            // 
            this.inputSeparator10.Name = "inputSeparator10";
            this.inputSeparator10.Visibility = C1.Win.C1InputPanel.Visibility.Hidden;
            this.inputSeparator10.Width = 425;
            // 
            // inputLabel17
            // 
            this.inputLabel17.Name = "inputLabel17";
            this.inputLabel17.Text = "调整系数模板文件：";
            this.inputLabel17.Width = 120;
            // 
            // comboBoxRateAdjustFile
            // 
            this.comboBoxRateAdjustFile.DropDownStyle = C1.Win.C1InputPanel.InputComboBoxStyle.DropDownList;
            this.comboBoxRateAdjustFile.MaxDropDownItems = 20;
            this.comboBoxRateAdjustFile.Name = "comboBoxRateAdjustFile";
            this.comboBoxRateAdjustFile.ToolTipText = "调整系数模板文件";
            this.comboBoxRateAdjustFile.Width = 283;
            // 
            // inputGroupHeader2
            // 
            this.inputGroupHeader2.Collapsible = true;
            this.inputGroupHeader2.Name = "inputGroupHeader2";
            this.inputGroupHeader2.Text = "定额模式";
            // 
            // inputLabel3
            // 
            this.inputLabel3.Name = "inputLabel3";
            this.inputLabel3.Text = "建筑取费模板：";
            this.inputLabel3.Width = 120;
            // 
            // comboBoxRationBuild
            // 
            this.comboBoxRationBuild.DropDownStyle = C1.Win.C1InputPanel.InputComboBoxStyle.DropDownList;
            this.comboBoxRationBuild.MaxDropDownItems = 20;
            this.comboBoxRationBuild.Name = "comboBoxRationBuild";
            this.comboBoxRationBuild.ToolTipText = "定额建筑取费模板";
            this.comboBoxRationBuild.Width = 283;
            // 
            // inputSeparator3
            // 
            this.inputSeparator3.Name = "inputSeparator3";
            this.inputSeparator3.Visibility = C1.Win.C1InputPanel.Visibility.Hidden;
            this.inputSeparator3.Width = 425;
            // 
            // inputLabel4
            // 
            this.inputLabel4.Name = "inputLabel4";
            this.inputLabel4.Text = "安装取费模板：";
            this.inputLabel4.Width = 120;
            // 
            // comboBoxRationInstall
            // 
            this.comboBoxRationInstall.DropDownStyle = C1.Win.C1InputPanel.InputComboBoxStyle.DropDownList;
            this.comboBoxRationInstall.MaxDropDownItems = 20;
            this.comboBoxRationInstall.Name = "comboBoxRationInstall";
            this.comboBoxRationInstall.ToolTipText = "定额安装取费模板";
            this.comboBoxRationInstall.Width = 283;
            // 
            // inputSeparator4
            // 
            this.inputSeparator4.Name = "inputSeparator4";
            this.inputSeparator4.Visibility = C1.Win.C1InputPanel.Visibility.Hidden;
            this.inputSeparator4.Width = 425;
            // 
            // inputLabel5
            // 
            this.inputLabel5.Name = "inputLabel5";
            this.inputLabel5.Text = "其他费用表模板：";
            this.inputLabel5.Width = 120;
            // 
            // comboBoxRationOtherFee
            // 
            this.comboBoxRationOtherFee.DropDownStyle = C1.Win.C1InputPanel.InputComboBoxStyle.DropDownList;
            this.comboBoxRationOtherFee.MaxDropDownItems = 20;
            this.comboBoxRationOtherFee.Name = "comboBoxRationOtherFee";
            this.comboBoxRationOtherFee.ToolTipText = "定额其他费用表模板";
            this.comboBoxRationOtherFee.Width = 283;
            // 
            // inputSeparator5
            // 
            this.inputSeparator5.Name = "inputSeparator5";
            this.inputSeparator5.Visibility = C1.Win.C1InputPanel.Visibility.Hidden;
            this.inputSeparator5.Width = 425;
            // 
            // inputLabel6
            // 
            this.inputLabel6.Name = "inputLabel6";
            this.inputLabel6.Text = "总算表模板：";
            this.inputLabel6.Width = 120;
            // 
            // comboBoxRationTotalFee
            // 
            this.comboBoxRationTotalFee.DropDownStyle = C1.Win.C1InputPanel.InputComboBoxStyle.DropDownList;
            this.comboBoxRationTotalFee.MaxDropDownItems = 20;
            this.comboBoxRationTotalFee.Name = "comboBoxRationTotalFee";
            this.comboBoxRationTotalFee.ToolTipText = "定额总算表模板";
            this.comboBoxRationTotalFee.Width = 283;
            // 
            // inputGroupHeader3
            // 
            this.inputGroupHeader3.Collapsible = true;
            this.inputGroupHeader3.Name = "inputGroupHeader3";
            this.inputGroupHeader3.Text = "清单模式";
            // 
            // inputLabel8
            // 
            this.inputLabel8.Name = "inputLabel8";
            this.inputLabel8.Text = "建筑取费模板：";
            this.inputLabel8.Width = 120;
            // 
            // comboBoxBillBuild
            // 
            this.comboBoxBillBuild.DropDownStyle = C1.Win.C1InputPanel.InputComboBoxStyle.DropDownList;
            this.comboBoxBillBuild.MaxDropDownItems = 20;
            this.comboBoxBillBuild.Name = "comboBoxBillBuild";
            this.comboBoxBillBuild.ToolTipText = "清单建筑取费模板";
            this.comboBoxBillBuild.Width = 283;
            // 
            // inputSeparator6
            // 
            this.inputSeparator6.Name = "inputSeparator6";
            this.inputSeparator6.Visibility = C1.Win.C1InputPanel.Visibility.Hidden;
            this.inputSeparator6.Width = 425;
            // 
            // inputLabel9
            // 
            this.inputLabel9.Name = "inputLabel9";
            this.inputLabel9.Text = "安装取费模板：";
            this.inputLabel9.Width = 120;
            // 
            // comboBoxBillInstall
            // 
            this.comboBoxBillInstall.DropDownStyle = C1.Win.C1InputPanel.InputComboBoxStyle.DropDownList;
            this.comboBoxBillInstall.MaxDropDownItems = 20;
            this.comboBoxBillInstall.Name = "comboBoxBillInstall";
            this.comboBoxBillInstall.ToolTipText = "清单安装取费模板";
            this.comboBoxBillInstall.Width = 283;
            // 
            // inputSeparator7
            // 
            this.inputSeparator7.Name = "inputSeparator7";
            this.inputSeparator7.Visibility = C1.Win.C1InputPanel.Visibility.Hidden;
            this.inputSeparator7.Width = 425;
            // 
            // inputLabel10
            // 
            this.inputLabel10.Name = "inputLabel10";
            this.inputLabel10.Text = "其他费用表模板：";
            this.inputLabel10.Width = 120;
            // 
            // comboBoxBillOtherFee
            // 
            this.comboBoxBillOtherFee.DropDownStyle = C1.Win.C1InputPanel.InputComboBoxStyle.DropDownList;
            this.comboBoxBillOtherFee.MaxDropDownItems = 20;
            this.comboBoxBillOtherFee.Name = "comboBoxBillOtherFee";
            this.comboBoxBillOtherFee.ToolTipText = "清单其他费用表模板";
            this.comboBoxBillOtherFee.Width = 283;
            // 
            // inputSeparator8
            // 
            this.inputSeparator8.Name = "inputSeparator8";
            this.inputSeparator8.Visibility = C1.Win.C1InputPanel.Visibility.Hidden;
            this.inputSeparator8.Width = 425;
            // 
            // inputLabel11
            // 
            this.inputLabel11.Name = "inputLabel11";
            this.inputLabel11.Text = "总算表模板：";
            this.inputLabel11.Width = 120;
            // 
            // comboBoxBillTotalFee
            // 
            this.comboBoxBillTotalFee.DropDownStyle = C1.Win.C1InputPanel.InputComboBoxStyle.DropDownList;
            this.comboBoxBillTotalFee.MaxDropDownItems = 20;
            this.comboBoxBillTotalFee.Name = "comboBoxBillTotalFee";
            this.comboBoxBillTotalFee.ToolTipText = "清单总算表模板";
            this.comboBoxBillTotalFee.Width = 283;
            // 
            // inputLabel20
            // 
            this.inputLabel20.Name = "inputLabel20";
            this.inputLabel20.Text = "招投标总算表模板：";
            this.inputLabel20.Width = 120;
            // 
            // comboBoxBillTenderTotalFee
            // 
            this.comboBoxBillTenderTotalFee.DropDownStyle = C1.Win.C1InputPanel.InputComboBoxStyle.DropDownList;
            this.comboBoxBillTenderTotalFee.MaxDropDownItems = 20;
            this.comboBoxBillTenderTotalFee.Name = "comboBoxBillTenderTotalFee";
            this.comboBoxBillTenderTotalFee.ToolTipText = "清单招投标总算表模板";
            this.comboBoxBillTenderTotalFee.Width = 283;
            // 
            // inputSeparator1
            // 
            this.inputSeparator1.Name = "inputSeparator1";
            this.inputSeparator1.Visibility = C1.Win.C1InputPanel.Visibility.Hidden;
            this.inputSeparator1.Width = 425;
            // 
            // inputLabel2
            // 
            this.inputLabel2.Name = "inputLabel2";
            this.inputLabel2.Text = "建筑综合单价模板：";
            this.inputLabel2.Width = 120;
            // 
            // comboBoxBillBuildComprehensive
            // 
            this.comboBoxBillBuildComprehensive.DropDownStyle = C1.Win.C1InputPanel.InputComboBoxStyle.DropDownList;
            this.comboBoxBillBuildComprehensive.MaxDropDownItems = 20;
            this.comboBoxBillBuildComprehensive.Name = "comboBoxBillBuildComprehensive";
            this.comboBoxBillBuildComprehensive.ToolTipText = "清单总算表模板";
            this.comboBoxBillBuildComprehensive.Width = 283;
            // 
            // inputSeparator2
            // 
            this.inputSeparator2.Name = "inputSeparator2";
            this.inputSeparator2.Visibility = C1.Win.C1InputPanel.Visibility.Hidden;
            this.inputSeparator2.Width = 425;
            // 
            // inputLabel7
            // 
            this.inputLabel7.Name = "inputLabel7";
            this.inputLabel7.Text = "安装综合单价模板：";
            this.inputLabel7.Width = 120;
            // 
            // comboBoxBillInstallComprehensive
            // 
            this.comboBoxBillInstallComprehensive.DropDownStyle = C1.Win.C1InputPanel.InputComboBoxStyle.DropDownList;
            this.comboBoxBillInstallComprehensive.MaxDropDownItems = 20;
            this.comboBoxBillInstallComprehensive.Name = "comboBoxBillInstallComprehensive";
            this.comboBoxBillInstallComprehensive.ToolTipText = "清单总算表模板";
            this.comboBoxBillInstallComprehensive.Width = 283;
            // 
            // tabPageResourcePath
            // 
            this.tabPageResourcePath.Controls.Add(this.c1InputpanelConfig);
            this.tabPageResourcePath.Location = new System.Drawing.Point(1, 25);
            this.tabPageResourcePath.Name = "tabPageResourcePath";
            this.tabPageResourcePath.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageResourcePath.Size = new System.Drawing.Size(442, 460);
            this.tabPageResourcePath.TabIndex = 1;
            this.tabPageResourcePath.Text = "数据库路径设置";
            // 
            // c1InputpanelConfig
            // 
            this.c1InputpanelConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1InputpanelConfig.Font = new System.Drawing.Font("宋体", 9F);
            this.c1InputpanelConfig.Items.Add(this.inputGroupHeader4);
            this.c1InputpanelConfig.Items.Add(this.inputLabel12);
            this.c1InputpanelConfig.Items.Add(this.comboBoxRation);
            this.c1InputpanelConfig.Items.Add(this.inputSeparator13);
            this.c1InputpanelConfig.Items.Add(this.inputLabel13);
            this.c1InputpanelConfig.Items.Add(this.comboBoxStandardDesign);
            this.c1InputpanelConfig.Items.Add(this.inputSeparator14);
            this.c1InputpanelConfig.Items.Add(this.inputLabel14);
            this.c1InputpanelConfig.Items.Add(this.comboBoxCombination);
            this.c1InputpanelConfig.Items.Add(this.inputSeparator15);
            this.c1InputpanelConfig.Items.Add(this.inputLabel15);
            this.c1InputpanelConfig.Items.Add(this.comboBoxMaterial);
            this.c1InputpanelConfig.Items.Add(this.inputLabel18);
            this.c1InputpanelConfig.Items.Add(this.comboBoxMaterialPriceName);
            this.c1InputpanelConfig.Items.Add(this.inputLabel19);
            this.c1InputpanelConfig.Items.Add(this.checkBoxAutoReplacePrice);
            this.c1InputpanelConfig.Items.Add(this.inputSeparator9);
            this.c1InputpanelConfig.Items.Add(this.inputLabel16);
            this.c1InputpanelConfig.Items.Add(this.comboBoxSingleFee);
            this.c1InputpanelConfig.Location = new System.Drawing.Point(3, 3);
            this.c1InputpanelConfig.Name = "c1InputpanelConfig";
            this.c1InputpanelConfig.Size = new System.Drawing.Size(436, 454);
            this.c1InputpanelConfig.TabIndex = 3;
            // 
            // inputGroupHeader4
            // 
            this.inputGroupHeader4.Name = "inputGroupHeader4";
            this.inputGroupHeader4.Text = "系统默认数据库连接设置";
            // 
            // inputLabel12
            // 
            this.inputLabel12.Name = "inputLabel12";
            this.inputLabel12.Text = "定    额    库：";
            this.inputLabel12.Width = 120;
            // 
            // comboBoxRation
            // 
            this.comboBoxRation.DropDownStyle = C1.Win.C1InputPanel.InputComboBoxStyle.DropDownList;
            this.comboBoxRation.MaxDropDownItems = 20;
            this.comboBoxRation.Name = "comboBoxRation";
            this.comboBoxRation.ToolTipText = "定额库";
            this.comboBoxRation.Width = 298;
            // 
            // inputSeparator13
            // 
            this.inputSeparator13.Name = "inputSeparator13";
            this.inputSeparator13.Visibility = C1.Win.C1InputPanel.Visibility.Hidden;
            this.inputSeparator13.Width = 425;
            // 
            // inputLabel13
            // 
            this.inputLabel13.Name = "inputLabel13";
            this.inputLabel13.Text = "标 准 设 计 库：";
            this.inputLabel13.Width = 120;
            // 
            // comboBoxStandardDesign
            // 
            this.comboBoxStandardDesign.DropDownStyle = C1.Win.C1InputPanel.InputComboBoxStyle.DropDownList;
            this.comboBoxStandardDesign.MaxDropDownItems = 20;
            this.comboBoxStandardDesign.Name = "comboBoxStandardDesign";
            this.comboBoxStandardDesign.ToolTipText = "清单库";
            this.comboBoxStandardDesign.Width = 298;
            // 
            // inputSeparator14
            // 
            this.inputSeparator14.Name = "inputSeparator14";
            this.inputSeparator14.Visibility = C1.Win.C1InputPanel.Visibility.Hidden;
            this.inputSeparator14.Width = 425;
            // 
            // inputLabel14
            // 
            this.inputLabel14.Name = "inputLabel14";
            this.inputLabel14.Text = "组  合  件  库：";
            this.inputLabel14.Width = 120;
            // 
            // comboBoxCombination
            // 
            this.comboBoxCombination.DropDownStyle = C1.Win.C1InputPanel.InputComboBoxStyle.DropDownList;
            this.comboBoxCombination.MaxDropDownItems = 20;
            this.comboBoxCombination.Name = "comboBoxCombination";
            this.comboBoxCombination.ToolTipText = "组合件库";
            this.comboBoxCombination.Width = 298;
            // 
            // inputSeparator15
            // 
            this.inputSeparator15.Name = "inputSeparator15";
            this.inputSeparator15.Visibility = C1.Win.C1InputPanel.Visibility.Hidden;
            this.inputSeparator15.Width = 425;
            // 
            // inputLabel15
            // 
            this.inputLabel15.Name = "inputLabel15";
            this.inputLabel15.Text = "设 备 材 料 库：";
            this.inputLabel15.Width = 120;
            // 
            // comboBoxMaterial
            // 
            this.comboBoxMaterial.DropDownStyle = C1.Win.C1InputPanel.InputComboBoxStyle.DropDownList;
            this.comboBoxMaterial.MaxDropDownItems = 20;
            this.comboBoxMaterial.Name = "comboBoxMaterial";
            this.comboBoxMaterial.ToolTipText = "设备材料库";
            this.comboBoxMaterial.Width = 298;
            // 
            // inputLabel18
            // 
            this.inputLabel18.Name = "inputLabel18";
            this.inputLabel18.Text = "设 备 材 料 价：";
            this.inputLabel18.Width = 120;
            // 
            // comboBoxMaterialPriceName
            // 
            this.comboBoxMaterialPriceName.DropDownStyle = C1.Win.C1InputPanel.InputComboBoxStyle.DropDownList;
            this.comboBoxMaterialPriceName.MaxDropDownItems = 20;
            this.comboBoxMaterialPriceName.Name = "comboBoxMaterialPriceName";
            this.comboBoxMaterialPriceName.ToolTipText = "设备材料库";
            this.comboBoxMaterialPriceName.Width = 298;
            // 
            // inputLabel19
            // 
            this.inputLabel19.Name = "inputLabel19";
            this.inputLabel19.Text = "             ";
            this.inputLabel19.Width = 120;
            // 
            // checkBoxAutoReplacePrice
            // 
            this.checkBoxAutoReplacePrice.Name = "checkBoxAutoReplacePrice";
            this.checkBoxAutoReplacePrice.Text = "录入标准设计库、组合件库时，替换设备材料价格";
            // 
            // inputSeparator9
            // 
            this.inputSeparator9.Name = "inputSeparator9";
            this.inputSeparator9.Visibility = C1.Win.C1InputPanel.Visibility.Hidden;
            this.inputSeparator9.Width = 425;
            // 
            // inputLabel16
            // 
            this.inputLabel16.Name = "inputLabel16";
            this.inputLabel16.Text = "独  立  费  库：";
            this.inputLabel16.Width = 120;
            // 
            // comboBoxSingleFee
            // 
            this.comboBoxSingleFee.DropDownStyle = C1.Win.C1InputPanel.InputComboBoxStyle.DropDownList;
            this.comboBoxSingleFee.MaxDropDownItems = 20;
            this.comboBoxSingleFee.Name = "comboBoxSingleFee";
            this.comboBoxSingleFee.ToolTipText = "独立费库";
            this.comboBoxSingleFee.Width = 298;
            // 
            // inputSeparator11
            // 
            this.inputSeparator11.Name = "inputSeparator11";
            this.inputSeparator11.Visibility = C1.Win.C1InputPanel.Visibility.Hidden;
            this.inputSeparator11.Width = 404;
            // 
            // FormSystemConfig
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(446, 572);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSystemConfig";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "配网设置";
            this.Load += new System.EventHandler(this.FormSystemConfig_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormSystemConfig_Paint);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabConfig)).EndInit();
            this.c1DockingTabConfig.ResumeLayout(false);
            this.tabPageTemplatePath.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1InputPanel1)).EndInit();
            this.tabPageResourcePath.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1InputpanelConfig)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private Base.CustomControls.C1ButtonExtendCancel buttonCancel;
        private Base.CustomControls.C1ButtonExtendOK buttonOk;
        private Base.CustomControls.C1DockingTabExtend c1DockingTabConfig;
        private C1.Win.C1Command.C1DockingTabPage tabPageTemplatePath;
        private C1.Win.C1InputPanel.C1InputPanel c1InputPanel1;
        private C1.Win.C1InputPanel.InputGroupHeader inputGroupHeader1;
        private C1.Win.C1InputPanel.InputLabel inputLabel1;
        private C1.Win.C1InputPanel.InputComboBox comboBoxRateAdjustFolder;
        private C1.Win.C1InputPanel.InputGroupHeader inputGroupHeader2;
        private C1.Win.C1InputPanel.InputLabel inputLabel3;
        private C1.Win.C1InputPanel.InputComboBox comboBoxRationBuild;
        private C1.Win.C1InputPanel.InputSeparator inputSeparator3;
        private C1.Win.C1InputPanel.InputLabel inputLabel4;
        private C1.Win.C1InputPanel.InputComboBox comboBoxRationInstall;
        private C1.Win.C1InputPanel.InputSeparator inputSeparator4;
        private C1.Win.C1InputPanel.InputLabel inputLabel5;
        private C1.Win.C1InputPanel.InputComboBox comboBoxRationOtherFee;
        private C1.Win.C1InputPanel.InputSeparator inputSeparator5;
        private C1.Win.C1InputPanel.InputLabel inputLabel6;
        private C1.Win.C1InputPanel.InputComboBox comboBoxRationTotalFee;
        private C1.Win.C1InputPanel.InputGroupHeader inputGroupHeader3;
        private C1.Win.C1InputPanel.InputLabel inputLabel8;
        private C1.Win.C1InputPanel.InputComboBox comboBoxBillBuild;
        private C1.Win.C1InputPanel.InputSeparator inputSeparator6;
        private C1.Win.C1InputPanel.InputLabel inputLabel9;
        private C1.Win.C1InputPanel.InputComboBox comboBoxBillInstall;
        private C1.Win.C1InputPanel.InputSeparator inputSeparator7;
        private C1.Win.C1InputPanel.InputLabel inputLabel10;
        private C1.Win.C1InputPanel.InputComboBox comboBoxBillOtherFee;
        private C1.Win.C1InputPanel.InputSeparator inputSeparator8;
        private C1.Win.C1InputPanel.InputLabel inputLabel11;
        private C1.Win.C1InputPanel.InputComboBox comboBoxBillTotalFee;
        private C1.Win.C1InputPanel.InputLabel inputLabel2;
        private C1.Win.C1InputPanel.InputComboBox comboBoxBillBuildComprehensive;
        private C1.Win.C1InputPanel.InputSeparator inputSeparator2;
        private C1.Win.C1InputPanel.InputLabel inputLabel7;
        private C1.Win.C1InputPanel.InputComboBox comboBoxBillInstallComprehensive;
        private C1.Win.C1Command.C1DockingTabPage tabPageResourcePath;
        private C1.Win.C1InputPanel.C1InputPanel c1InputpanelConfig;
        private C1.Win.C1InputPanel.InputGroupHeader inputGroupHeader4;
        private C1.Win.C1InputPanel.InputLabel inputLabel12;
        private C1.Win.C1InputPanel.InputComboBox comboBoxRation;
        private C1.Win.C1InputPanel.InputSeparator inputSeparator13;
        private C1.Win.C1InputPanel.InputLabel inputLabel13;
        private C1.Win.C1InputPanel.InputComboBox comboBoxStandardDesign;
        private C1.Win.C1InputPanel.InputSeparator inputSeparator14;
        private C1.Win.C1InputPanel.InputLabel inputLabel14;
        private C1.Win.C1InputPanel.InputComboBox comboBoxCombination;
        private C1.Win.C1InputPanel.InputSeparator inputSeparator15;
        private C1.Win.C1InputPanel.InputLabel inputLabel15;
        private C1.Win.C1InputPanel.InputComboBox comboBoxMaterial;
        private C1.Win.C1InputPanel.InputSeparator inputSeparator9;
        private C1.Win.C1InputPanel.InputLabel inputLabel16;
        private C1.Win.C1InputPanel.InputComboBox comboBoxSingleFee;
        private C1.Win.C1InputPanel.InputLabel inputLabel17;
        private C1.Win.C1InputPanel.InputComboBox comboBoxRateAdjustFile;
        private C1.Win.C1InputPanel.InputSeparator inputSeparator10;
        private C1.Win.C1InputPanel.InputLabel inputLabel18;
        private C1.Win.C1InputPanel.InputComboBox comboBoxMaterialPriceName;
        private C1.Win.C1InputPanel.InputLabel inputLabel19;
        private C1.Win.C1InputPanel.InputCheckBox checkBoxAutoReplacePrice;
        private C1.Win.C1InputPanel.InputSeparator inputSeparator1;
        private C1.Win.C1InputPanel.InputLabel inputLabel20;
        private C1.Win.C1InputPanel.InputComboBox comboBoxBillTenderTotalFee;
        private C1.Win.C1InputPanel.InputSeparator inputSeparator11;
    }
}
