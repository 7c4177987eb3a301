namespace ZalsaZa
{
    partial class FormMain
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.c1RibbonTool = new C1.Win.C1Ribbon.C1Ribbon();
            this.ribbonApplicationMenu1 = new C1.Win.C1Ribbon.RibbonApplicationMenu();
            this.ribbonConfigToolBar1 = new C1.Win.C1Ribbon.RibbonConfigToolBar();
            this.ribbonQatTools = new C1.Win.C1Ribbon.RibbonQat();
            this.ribbonMenuSelectWindow = new C1.Win.C1Ribbon.RibbonMenu();
            this.ribbonButtonNewProject = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButtonOpenProject = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButtonSaveProject = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButtonFileManage = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonMenuRecentProject = new C1.Win.C1Ribbon.RibbonMenu();
            this.ribbonToggleButtonKeyInput = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonTabMenu = new C1.Win.C1Ribbon.RibbonTab();
            this.ribbonGroupFile = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButtonBatchNewProject = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButtonSaveAsProject = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroupProject = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButtonImportProject = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButtonExportProject = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroupAuthority = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButtonSetPassWrod = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButtonSetEditable = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroupSetting = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButtonCustom = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButtonDistribute = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButtonMaintenance = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroup1 = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonTabAdvance = new C1.Win.C1Ribbon.RibbonTab();
            this.ribbonGroup2 = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButtonBatchModified = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButtonSearchProject = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButtonCompareProject = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButtonReview = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButtonUpdateProject = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSplitButtonProjectTransform = new C1.Win.C1Ribbon.RibbonMenu();
            this.ribbonButtonBalance = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroupExpression1 = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonToolBar11 = new C1.Win.C1Ribbon.RibbonToolBar();
            this.ribbonTabView = new C1.Win.C1Ribbon.RibbonTab();
            this.ribbonGroupDistBill = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonCheckBoxDistBill = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonCheckBoxDistBillTrender = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonCheckBoxDistBillAll = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonGroupCsg = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonCheckBoxTypicalView = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonTabResouce = new C1.Win.C1Ribbon.RibbonTab();
            this.ribbonGroupTemplate1 = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButtonFee = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButtonOtherFee = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButtonTotalFee = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButtonStuffRate = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroupExcel1 = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButtonExcel = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButtonResourceLib = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonTabHelp = new C1.Win.C1Ribbon.RibbonTab();
            this.ribbonGroupHelp1 = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButtonHelp = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButtonAbout = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButtonUpdateSoftWare = new C1.Win.C1Ribbon.RibbonButton();
            this.timerSystem = new System.Windows.Forms.Timer(this.components);
            this.imglstproj = new System.Windows.Forms.ImageList(this.components);
            this.c1StatusBar = new C1.Win.C1Ribbon.C1StatusBar();
            this.statusLabelProjectCost = new C1.Win.C1Ribbon.RibbonLabel();
            this.ribbonButtonVersion = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButtonOnlineVideo = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButtonService = new C1.Win.C1Ribbon.RibbonButton();
            ((System.ComponentModel.ISupportInitialize)(this.c1RibbonTool)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1StatusBar)).BeginInit();
            this.SuspendLayout();
            // 
            // c1RibbonTool
            // 
            this.c1RibbonTool.ApplicationMenuHolder = this.ribbonApplicationMenu1;
            this.c1RibbonTool.ConfigToolBarHolder = this.ribbonConfigToolBar1;
            this.c1RibbonTool.Location = new System.Drawing.Point(0, 0);
            this.c1RibbonTool.Name = "c1RibbonTool";
            this.c1RibbonTool.QatHolder = this.ribbonQatTools;
            this.c1RibbonTool.Size = new System.Drawing.Size(1028, 153);
            this.c1RibbonTool.Tabs.Add(this.ribbonTabMenu);
            this.c1RibbonTool.Tabs.Add(this.ribbonTabAdvance);
            this.c1RibbonTool.Tabs.Add(this.ribbonTabView);
            this.c1RibbonTool.Tabs.Add(this.ribbonTabResouce);
            this.c1RibbonTool.Tabs.Add(this.ribbonTabHelp);
            this.c1RibbonTool.MouseEnter += new System.EventHandler(this.c1RibbonTool_MouseEnter);
            // 
            // ribbonApplicationMenu1
            // 
            this.ribbonApplicationMenu1.Name = "ribbonApplicationMenu1";
            this.ribbonApplicationMenu1.Visible = false;
            // 
            // ribbonConfigToolBar1
            // 
            this.ribbonConfigToolBar1.Name = "ribbonConfigToolBar1";
            this.ribbonConfigToolBar1.Visible = false;
            // 
            // ribbonQatTools
            // 
            this.ribbonQatTools.HotItemLinks.Add(this.ribbonMenuSelectWindow);
            this.ribbonQatTools.ItemLinks.Add(this.ribbonButtonNewProject);
            this.ribbonQatTools.ItemLinks.Add(this.ribbonButtonOpenProject);
            this.ribbonQatTools.ItemLinks.Add(this.ribbonButtonSaveProject);
            this.ribbonQatTools.ItemLinks.Add(this.ribbonButtonFileManage);
            this.ribbonQatTools.ItemLinks.Add(this.ribbonMenuSelectWindow);
            this.ribbonQatTools.ItemLinks.Add(this.ribbonMenuRecentProject);
            this.ribbonQatTools.ItemLinks.Add(this.ribbonToggleButtonKeyInput);
            this.ribbonQatTools.Name = "ribbonQatTools";
            // 
            // ribbonMenuSelectWindow
            // 
            this.ribbonMenuSelectWindow.Name = "ribbonMenuSelectWindow";
            this.ribbonMenuSelectWindow.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonMenuSelectWindow.SmallImage")));
            this.ribbonMenuSelectWindow.Text = "选择窗口";
            this.ribbonMenuSelectWindow.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            // 
            // ribbonButtonNewProject
            // 
            this.ribbonButtonNewProject.Name = "ribbonButtonNewProject";
            this.ribbonButtonNewProject.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.ribbonButtonNewProject.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonNewProject.SmallImage")));
            this.ribbonButtonNewProject.Text = "新建";
            this.ribbonButtonNewProject.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonNewProject.ToolTip = "新建工程";
            this.ribbonButtonNewProject.Click += new System.EventHandler(this.ribbonButtonNewProject_Click);
            // 
            // ribbonButtonOpenProject
            // 
            this.ribbonButtonOpenProject.Name = "ribbonButtonOpenProject";
            this.ribbonButtonOpenProject.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.ribbonButtonOpenProject.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonOpenProject.SmallImage")));
            this.ribbonButtonOpenProject.Text = "打开";
            this.ribbonButtonOpenProject.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonOpenProject.ToolTip = "打开工程";
            this.ribbonButtonOpenProject.Click += new System.EventHandler(this.ribbonButtonOpenProject_Click);
            // 
            // ribbonButtonSaveProject
            // 
            this.ribbonButtonSaveProject.Name = "ribbonButtonSaveProject";
            this.ribbonButtonSaveProject.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.ribbonButtonSaveProject.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonSaveProject.SmallImage")));
            this.ribbonButtonSaveProject.Text = "保存";
            this.ribbonButtonSaveProject.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonSaveProject.ToolTip = "保存工程";
            this.ribbonButtonSaveProject.Click += new System.EventHandler(this.ribbonButtonSaveProject_Click);
            // 
            // ribbonButtonFileManage
            // 
            this.ribbonButtonFileManage.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonFileManage.LargeImage")));
            this.ribbonButtonFileManage.Name = "ribbonButtonFileManage";
            this.ribbonButtonFileManage.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) | System.Windows.Forms.Keys.O)));
            this.ribbonButtonFileManage.Text = "文件管理";
            this.ribbonButtonFileManage.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonFileManage.ToolTip = "工程文件管理";
            this.ribbonButtonFileManage.Click += new System.EventHandler(this.ribbonButtonFileManage_Click);
            // 
            // ribbonMenuRecentProject
            // 
            this.ribbonMenuRecentProject.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonMenuRecentProject.LargeImage")));
            this.ribbonMenuRecentProject.Name = "ribbonMenuRecentProject";
            this.ribbonMenuRecentProject.Text = "最近工程";
            this.ribbonMenuRecentProject.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonMenuRecentProject.ToolTip = "最近使用的工程";
            // 
            // ribbonToggleButtonKeyInput
            // 
            this.ribbonToggleButtonKeyInput.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButtonKeyInput.LargeImage")));
            this.ribbonToggleButtonKeyInput.Name = "ribbonToggleButtonKeyInput";
            this.ribbonToggleButtonKeyInput.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButtonKeyInput.SmallImage")));
            this.ribbonToggleButtonKeyInput.PressedChanged += new System.EventHandler(this.ribbonToggleButtonKeyInput_PressedChanged);
            // 
            // ribbonTabMenu
            // 
            this.ribbonTabMenu.Groups.Add(this.ribbonGroupFile);
            this.ribbonTabMenu.Groups.Add(this.ribbonGroupProject);
            this.ribbonTabMenu.Groups.Add(this.ribbonGroupAuthority);
            this.ribbonTabMenu.Groups.Add(this.ribbonGroupSetting);
            this.ribbonTabMenu.Groups.Add(this.ribbonGroup1);
            this.ribbonTabMenu.Name = "ribbonTabMenu";
            this.ribbonTabMenu.Text = "文件";
            // 
            // ribbonGroupFile
            // 
            this.ribbonGroupFile.HasLauncherButton = true;
            this.ribbonGroupFile.Items.Add(this.ribbonButtonNewProject);
            this.ribbonGroupFile.Items.Add(this.ribbonButtonBatchNewProject);
            this.ribbonGroupFile.Items.Add(this.ribbonButtonOpenProject);
            this.ribbonGroupFile.Items.Add(this.ribbonButtonSaveProject);
            this.ribbonGroupFile.Items.Add(this.ribbonButtonSaveAsProject);
            this.ribbonGroupFile.Name = "ribbonGroupFile";
            this.ribbonGroupFile.Text = "文件";
            // 
            // ribbonButtonBatchNewProject
            // 
            this.ribbonButtonBatchNewProject.Name = "ribbonButtonBatchNewProject";
            this.ribbonButtonBatchNewProject.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonBatchNewProject.SmallImage")));
            this.ribbonButtonBatchNewProject.Text = "批量新建";
            this.ribbonButtonBatchNewProject.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonBatchNewProject.Click += new System.EventHandler(this.ribbonButtonBatchNewProject_Click);
            // 
            // ribbonButtonSaveAsProject
            // 
            this.ribbonButtonSaveAsProject.Name = "ribbonButtonSaveAsProject";
            this.ribbonButtonSaveAsProject.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonSaveAsProject.SmallImage")));
            this.ribbonButtonSaveAsProject.Text = "另存为";
            this.ribbonButtonSaveAsProject.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonSaveAsProject.ToolTip = "另存工程";
            this.ribbonButtonSaveAsProject.Click += new System.EventHandler(this.ribbonButtonSaveAsProject_Click);
            // 
            // ribbonGroupProject
            // 
            this.ribbonGroupProject.HasLauncherButton = true;
            this.ribbonGroupProject.Items.Add(this.ribbonButtonImportProject);
            this.ribbonGroupProject.Items.Add(this.ribbonButtonExportProject);
            this.ribbonGroupProject.Items.Add(this.ribbonButtonFileManage);
            this.ribbonGroupProject.Name = "ribbonGroupProject";
            this.ribbonGroupProject.Text = "工程";
            // 
            // ribbonButtonImportProject
            // 
            this.ribbonButtonImportProject.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonImportProject.LargeImage")));
            this.ribbonButtonImportProject.Name = "ribbonButtonImportProject";
            this.ribbonButtonImportProject.Text = "导入模板";
            this.ribbonButtonImportProject.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonImportProject.ToolTip = "导入用户自定义工程模板";
            this.ribbonButtonImportProject.Click += new System.EventHandler(this.ribbonButtonImportProject_Click);
            // 
            // ribbonButtonExportProject
            // 
            this.ribbonButtonExportProject.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonExportProject.LargeImage")));
            this.ribbonButtonExportProject.Name = "ribbonButtonExportProject";
            this.ribbonButtonExportProject.Text = "导出模板";
            this.ribbonButtonExportProject.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonExportProject.ToolTip = "导出用户自定义工程模板文件";
            this.ribbonButtonExportProject.Click += new System.EventHandler(this.ribbonButtonExportProject_Click);
            // 
            // ribbonGroupAuthority
            // 
            this.ribbonGroupAuthority.HasLauncherButton = true;
            this.ribbonGroupAuthority.Items.Add(this.ribbonButtonSetPassWrod);
            this.ribbonGroupAuthority.Items.Add(this.ribbonButtonSetEditable);
            this.ribbonGroupAuthority.Name = "ribbonGroupAuthority";
            this.ribbonGroupAuthority.Text = "权限";
            // 
            // ribbonButtonSetPassWrod
            // 
            this.ribbonButtonSetPassWrod.Name = "ribbonButtonSetPassWrod";
            this.ribbonButtonSetPassWrod.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonSetPassWrod.SmallImage")));
            this.ribbonButtonSetPassWrod.Text = "设置密码";
            this.ribbonButtonSetPassWrod.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonSetPassWrod.Click += new System.EventHandler(this.ribbonButtonSetPasswrod_Click);
            // 
            // ribbonButtonSetEditable
            // 
            this.ribbonButtonSetEditable.Name = "ribbonButtonSetEditable";
            this.ribbonButtonSetEditable.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonSetEditable.SmallImage")));
            this.ribbonButtonSetEditable.Text = "设置可编辑";
            this.ribbonButtonSetEditable.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonSetEditable.Click += new System.EventHandler(this.ribbonButtonSetEditable_Click);
            // 
            // ribbonGroupSetting
            // 
            this.ribbonGroupSetting.HasLauncherButton = true;
            this.ribbonGroupSetting.Items.Add(this.ribbonButtonCustom);
            this.ribbonGroupSetting.Items.Add(this.ribbonButtonDistribute);
            this.ribbonGroupSetting.Items.Add(this.ribbonButtonMaintenance);
            this.ribbonGroupSetting.Name = "ribbonGroupSetting";
            this.ribbonGroupSetting.Text = "默认设置";
            // 
            // ribbonButtonCustom
            // 
            this.ribbonButtonCustom.Description = "自定义设置";
            this.ribbonButtonCustom.Name = "ribbonButtonCustom";
            this.ribbonButtonCustom.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonCustom.SmallImage")));
            this.ribbonButtonCustom.Text = "参数设置";
            this.ribbonButtonCustom.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonCustom.ToolTip = "参数设置";
            this.ribbonButtonCustom.Click += new System.EventHandler(this.ribbonButtonCustom_Click);
            // 
            // ribbonButtonDistribute
            // 
            this.ribbonButtonDistribute.Description = "配网设置";
            this.ribbonButtonDistribute.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonDistribute.LargeImage")));
            this.ribbonButtonDistribute.Name = "ribbonButtonDistribute";
            this.ribbonButtonDistribute.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonDistribute.SmallImage")));
            this.ribbonButtonDistribute.Text = "配网设置";
            this.ribbonButtonDistribute.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonDistribute.ToolTip = "配网设置";
            // 
            // ribbonButtonMaintenance
            // 
            this.ribbonButtonMaintenance.Description = "技改检修设置";
            this.ribbonButtonMaintenance.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonMaintenance.LargeImage")));
            this.ribbonButtonMaintenance.Name = "ribbonButtonMaintenance";
            this.ribbonButtonMaintenance.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonMaintenance.SmallImage")));
            this.ribbonButtonMaintenance.Text = "技改检修设置";
            this.ribbonButtonMaintenance.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonMaintenance.ToolTip = "技改检修设置";
            // 
            // ribbonGroup1
            // 
            this.ribbonGroup1.Items.Add(this.ribbonMenuSelectWindow);
            this.ribbonGroup1.Items.Add(this.ribbonMenuRecentProject);
            this.ribbonGroup1.LauncherToolTip = "已经打开的窗口和关闭当前窗口";
            this.ribbonGroup1.Name = "ribbonGroup1";
            this.ribbonGroup1.Text = "窗口";
            // 
            // ribbonTabAdvance
            // 
            this.ribbonTabAdvance.Groups.Add(this.ribbonGroup2);
            this.ribbonTabAdvance.Groups.Add(this.ribbonGroupExpression1);
            this.ribbonTabAdvance.Name = "ribbonTabAdvance";
            this.ribbonTabAdvance.Text = "工具";
            // 
            // ribbonGroup2
            // 
            this.ribbonGroup2.Items.Add(this.ribbonButtonBatchModified);
            this.ribbonGroup2.Items.Add(this.ribbonButtonSearchProject);
            this.ribbonGroup2.Items.Add(this.ribbonButtonCompareProject);
            this.ribbonGroup2.Items.Add(this.ribbonButtonReview);
            this.ribbonGroup2.Items.Add(this.ribbonButtonUpdateProject);
            this.ribbonGroup2.Items.Add(this.ribbonSplitButtonProjectTransform);
            this.ribbonGroup2.LauncherToolTip = "高级功能";
            this.ribbonGroup2.Name = "ribbonGroup2";
            this.ribbonGroup2.Text = "批量操作";
            // 
            // ribbonButtonBatchModified
            // 
            this.ribbonButtonBatchModified.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonBatchModified.LargeImage")));
            this.ribbonButtonBatchModified.Name = "ribbonButtonBatchModified";
            this.ribbonButtonBatchModified.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonBatchModified.SmallImage")));
            this.ribbonButtonBatchModified.Text = "批量编制";
            this.ribbonButtonBatchModified.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonBatchModified.Click += new System.EventHandler(this.ribbonButtonBatchSetting_Click);
            // 
            // ribbonButtonSearchProject
            // 
            this.ribbonButtonSearchProject.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonSearchProject.LargeImage")));
            this.ribbonButtonSearchProject.Name = "ribbonButtonSearchProject";
            this.ribbonButtonSearchProject.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonSearchProject.SmallImage")));
            this.ribbonButtonSearchProject.Text = "工程搜索";
            this.ribbonButtonSearchProject.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonSearchProject.Click += new System.EventHandler(this.ribbonButtonSearch_Click);
            // 
            // ribbonButtonCompareProject
            // 
            this.ribbonButtonCompareProject.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonCompareProject.LargeImage")));
            this.ribbonButtonCompareProject.Name = "ribbonButtonCompareProject";
            this.ribbonButtonCompareProject.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonCompareProject.SmallImage")));
            this.ribbonButtonCompareProject.Text = "工程比较";
            this.ribbonButtonCompareProject.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonCompareProject.Click += new System.EventHandler(this.ribbonButtonCompare_Click);
            // 
            // ribbonButtonReview
            // 
            this.ribbonButtonReview.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonReview.LargeImage")));
            this.ribbonButtonReview.Name = "ribbonButtonReview";
            this.ribbonButtonReview.Text = "工程审核";
            this.ribbonButtonReview.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonReview.Click += new System.EventHandler(this.ribbonButtonReview_Click);
            // 
            // ribbonButtonUpdateProject
            // 
            this.ribbonButtonUpdateProject.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonUpdateProject.LargeImage")));
            this.ribbonButtonUpdateProject.Name = "ribbonButtonUpdateProject";
            this.ribbonButtonUpdateProject.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonUpdateProject.SmallImage")));
            this.ribbonButtonUpdateProject.Text = "工程升级";
            this.ribbonButtonUpdateProject.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonUpdateProject.Click += new System.EventHandler(this.ribbonButtonProjectUpdate_Click);
            // 
            // ribbonSplitButtonProjectTransform
            // 
            this.ribbonSplitButtonProjectTransform.Items.Add(this.ribbonButtonBalance);
            this.ribbonSplitButtonProjectTransform.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonSplitButtonProjectTransform.LargeImage")));
            this.ribbonSplitButtonProjectTransform.Name = "ribbonSplitButtonProjectTransform";
            this.ribbonSplitButtonProjectTransform.Text = "工程转换";
            this.ribbonSplitButtonProjectTransform.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonSplitButtonProjectTransform.ToolTip = "不同阶段工程转换";
            // 
            // ribbonButtonBalance
            // 
            this.ribbonButtonBalance.Name = "ribbonButtonBalance";
            this.ribbonButtonBalance.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonBalance.SmallImage")));
            this.ribbonButtonBalance.Text = "转为结算工程";
            this.ribbonButtonBalance.Click += new System.EventHandler(this.ribbonButtonBalance_Click);
            // 
            // ribbonGroupExpression1
            // 
            this.ribbonGroupExpression1.Items.Add(this.ribbonToggleButtonKeyInput);
            this.ribbonGroupExpression1.Items.Add(this.ribbonToolBar11);
            this.ribbonGroupExpression1.Name = "ribbonGroupExpression1";
            this.ribbonGroupExpression1.Text = "插入公式";
            // 
            // ribbonToolBar11
            // 
            this.ribbonToolBar11.Name = "ribbonToolBar11";
            // 
            // ribbonTabView
            // 
            this.ribbonTabView.Groups.Add(this.ribbonGroupDistBill);
            this.ribbonTabView.Groups.Add(this.ribbonGroupCsg);
            this.ribbonTabView.Name = "ribbonTabView";
            this.ribbonTabView.Text = "视图";
            this.ribbonTabView.ToolTip = "设置概预算视图、招投标视图";
            // 
            // ribbonGroupDistBill
            // 
            this.ribbonGroupDistBill.Items.Add(this.ribbonCheckBoxDistBill);
            this.ribbonGroupDistBill.Items.Add(this.ribbonCheckBoxDistBillTrender);
            this.ribbonGroupDistBill.Items.Add(this.ribbonCheckBoxDistBillAll);
            this.ribbonGroupDistBill.Name = "ribbonGroupDistBill";
            this.ribbonGroupDistBill.Text = "清单计价";
            // 
            // ribbonCheckBoxDistBill
            // 
            this.ribbonCheckBoxDistBill.Description = "概预算视图";
            this.ribbonCheckBoxDistBill.Name = "ribbonCheckBoxDistBill";
            this.ribbonCheckBoxDistBill.Text = "概预算视图";
            this.ribbonCheckBoxDistBill.ToolTip = "显示概预算视图";
            this.ribbonCheckBoxDistBill.Click += new System.EventHandler(this.ribbonCheckBoxDistBill_Click);
            // 
            // ribbonCheckBoxDistBillTrender
            // 
            this.ribbonCheckBoxDistBillTrender.Name = "ribbonCheckBoxDistBillTrender";
            this.ribbonCheckBoxDistBillTrender.Text = "招投标视图";
            this.ribbonCheckBoxDistBillTrender.ToolTip = "显示招投标视图";
            this.ribbonCheckBoxDistBillTrender.Click += new System.EventHandler(this.ribbonCheckBoxDistBill_Click);
            // 
            // ribbonCheckBoxDistBillAll
            // 
            this.ribbonCheckBoxDistBillAll.Description = "概预算、招投标视图";
            this.ribbonCheckBoxDistBillAll.Name = "ribbonCheckBoxDistBillAll";
            this.ribbonCheckBoxDistBillAll.Text = "概预算、招投标视图";
            this.ribbonCheckBoxDistBillAll.ToolTip = "显示概预算、招投标视图";
            this.ribbonCheckBoxDistBillAll.Click += new System.EventHandler(this.ribbonCheckBoxDistBill_Click);
            // 
            // ribbonGroupCsg
            // 
            this.ribbonGroupCsg.Items.Add(this.ribbonCheckBoxTypicalView);
            this.ribbonGroupCsg.Name = "ribbonGroupCsg";
            this.ribbonGroupCsg.Text = "南网典造";
            // 
            // ribbonCheckBoxTypicalView
            // 
            this.ribbonCheckBoxTypicalView.Description = "显示南网典造分析视图";
            this.ribbonCheckBoxTypicalView.Name = "ribbonCheckBoxTypicalView";
            this.ribbonCheckBoxTypicalView.Text = "显示“典造分析”视图";
            this.ribbonCheckBoxTypicalView.ToolTip = "显示南网典造分析视图";
            this.ribbonCheckBoxTypicalView.Click += new System.EventHandler(this.ribbonCheckBoxTypicalView_Click);
            // 
            // ribbonTabResouce
            // 
            this.ribbonTabResouce.Groups.Add(this.ribbonGroupTemplate1);
            this.ribbonTabResouce.Groups.Add(this.ribbonGroupExcel1);
            this.ribbonTabResouce.Name = "ribbonTabResouce";
            this.ribbonTabResouce.Text = "模板库";
            // 
            // ribbonGroupTemplate1
            // 
            this.ribbonGroupTemplate1.HasLauncherButton = true;
            this.ribbonGroupTemplate1.Items.Add(this.ribbonButtonFee);
            this.ribbonGroupTemplate1.Items.Add(this.ribbonButtonOtherFee);
            this.ribbonGroupTemplate1.Items.Add(this.ribbonButtonTotalFee);
            this.ribbonGroupTemplate1.Items.Add(this.ribbonButtonStuffRate);
            this.ribbonGroupTemplate1.Name = "ribbonGroupTemplate1";
            this.ribbonGroupTemplate1.Text = "取费模板";
            // 
            // ribbonButtonFee
            // 
            this.ribbonButtonFee.Name = "ribbonButtonFee";
            this.ribbonButtonFee.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonFee.SmallImage")));
            this.ribbonButtonFee.Text = "取费表";
            this.ribbonButtonFee.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonFee.ToolTip = "设置取费表模版";
            this.ribbonButtonFee.Click += new System.EventHandler(this.ribbonButtonFee_Click);
            // 
            // ribbonButtonOtherFee
            // 
            this.ribbonButtonOtherFee.Name = "ribbonButtonOtherFee";
            this.ribbonButtonOtherFee.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonOtherFee.SmallImage")));
            this.ribbonButtonOtherFee.Text = "其他费用表";
            this.ribbonButtonOtherFee.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonOtherFee.ToolTip = "设置其他费用表模版";
            this.ribbonButtonOtherFee.Click += new System.EventHandler(this.ribbonButtonOtherFee_Click);
            // 
            // ribbonButtonTotalFee
            // 
            this.ribbonButtonTotalFee.Name = "ribbonButtonTotalFee";
            this.ribbonButtonTotalFee.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonTotalFee.SmallImage")));
            this.ribbonButtonTotalFee.Text = "总算表";
            this.ribbonButtonTotalFee.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonTotalFee.ToolTip = "设置总算表模版";
            this.ribbonButtonTotalFee.Click += new System.EventHandler(this.ribbonButtonTotalFee_Click);
            // 
            // ribbonButtonStuffRate
            // 
            this.ribbonButtonStuffRate.Name = "ribbonButtonStuffRate";
            this.ribbonButtonStuffRate.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonStuffRate.SmallImage")));
            this.ribbonButtonStuffRate.Text = "编制年价差";
            this.ribbonButtonStuffRate.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonStuffRate.ToolTip = "设置年价差模板（辅材系数）";
            this.ribbonButtonStuffRate.Click += new System.EventHandler(this.ribbonButtonStuffRate_Click);
            // 
            // ribbonGroupExcel1
            // 
            this.ribbonGroupExcel1.Items.Add(this.ribbonButtonExcel);
            this.ribbonGroupExcel1.Items.Add(this.ribbonButtonResourceLib);
            this.ribbonGroupExcel1.Name = "ribbonGroupExcel1";
            this.ribbonGroupExcel1.Text = "资源库";
            // 
            // ribbonButtonExcel
            // 
            this.ribbonButtonExcel.Name = "ribbonButtonExcel";
            this.ribbonButtonExcel.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonExcel.SmallImage")));
            this.ribbonButtonExcel.Text = "Excel库";
            this.ribbonButtonExcel.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonExcel.ToolTip = "设置Excel库模版";
            this.ribbonButtonExcel.Click += new System.EventHandler(this.ribbonButtonExcel_Click);
            // 
            // ribbonButtonResourceLib
            // 
            this.ribbonButtonResourceLib.Name = "ribbonButtonResourceLib";
            this.ribbonButtonResourceLib.ShortcutKeys = System.Windows.Forms.Keys.F7;
            this.ribbonButtonResourceLib.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonResourceLib.SmallImage")));
            this.ribbonButtonResourceLib.Text = "资源库";
            this.ribbonButtonResourceLib.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonResourceLib.ToolTip = "管理资源库";
            this.ribbonButtonResourceLib.Click += new System.EventHandler(this.ribbonButtonResourceLib_Click);
            // 
            // ribbonTabHelp
            // 
            this.ribbonTabHelp.Groups.Add(this.ribbonGroupHelp1);
            this.ribbonTabHelp.Name = "ribbonTabHelp";
            this.ribbonTabHelp.Text = "帮助";
            // 
            // ribbonGroupHelp1
            // 
            this.ribbonGroupHelp1.HasLauncherButton = true;
            this.ribbonGroupHelp1.Items.Add(this.ribbonButtonHelp);
            this.ribbonGroupHelp1.Items.Add(this.ribbonButtonAbout);
            this.ribbonGroupHelp1.Items.Add(this.ribbonButtonUpdateSoftWare);
            this.ribbonGroupHelp1.Name = "ribbonGroupHelp1";
            this.ribbonGroupHelp1.Text = "帮助";
            // 
            // ribbonButtonHelp
            // 
            this.ribbonButtonHelp.Name = "ribbonButtonHelp";
            this.ribbonButtonHelp.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonHelp.SmallImage")));
            this.ribbonButtonHelp.Text = "帮助";
            this.ribbonButtonHelp.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonHelp.Click += new System.EventHandler(this.ribbonButtonHelp_Click);
            // 
            // ribbonButtonAbout
            // 
            this.ribbonButtonAbout.Name = "ribbonButtonAbout";
            this.ribbonButtonAbout.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonAbout.SmallImage")));
            this.ribbonButtonAbout.Text = "关于";
            this.ribbonButtonAbout.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonAbout.Click += new System.EventHandler(this.ribbonButtonAbout_Click);
            // 
            // ribbonButtonUpdateSoftWare
            // 
            this.ribbonButtonUpdateSoftWare.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonUpdateSoftWare.LargeImage")));
            this.ribbonButtonUpdateSoftWare.Name = "ribbonButtonUpdateSoftWare";
            this.ribbonButtonUpdateSoftWare.Text = "软件升级";
            this.ribbonButtonUpdateSoftWare.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ribbonButtonUpdateSoftWare.Click += new System.EventHandler(this.ribbonButtonUpdateSoftWare_Click);
            // 
            // timerSystem
            // 
            this.timerSystem.Enabled = true;
            this.timerSystem.Interval = 1000;
            this.timerSystem.Tick += new System.EventHandler(this.timerSystem_Tick);
            // 
            // imglstproj
            // 
            this.imglstproj.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstproj.ImageStream")));
            this.imglstproj.TransparentColor = System.Drawing.Color.Transparent;
            this.imglstproj.Images.SetKeyName(0, "save_01");
            this.imglstproj.Images.SetKeyName(1, "03");
            this.imglstproj.Images.SetKeyName(2, "05");
            this.imglstproj.Images.SetKeyName(3, "06");
            this.imglstproj.Images.SetKeyName(4, "22");
            this.imglstproj.Images.SetKeyName(5, "38");
            this.imglstproj.Images.SetKeyName(6, "39");
            this.imglstproj.Images.SetKeyName(7, "40");
            this.imglstproj.Images.SetKeyName(8, "addStep");
            this.imglstproj.Images.SetKeyName(9, "addStep_dsbl");
            this.imglstproj.Images.SetKeyName(10, "back");
            this.imglstproj.Images.SetKeyName(11, "close");
            this.imglstproj.Images.SetKeyName(12, "Close-red");
            this.imglstproj.Images.SetKeyName(13, "copy");
            this.imglstproj.Images.SetKeyName(14, "delItem");
            this.imglstproj.Images.SetKeyName(15, "delItem_dsbl");
            this.imglstproj.Images.SetKeyName(16, "display");
            this.imglstproj.Images.SetKeyName(17, "EditDepict");
            this.imglstproj.Images.SetKeyName(18, "favorititem");
            this.imglstproj.Images.SetKeyName(19, "folder");
            this.imglstproj.Images.SetKeyName(20, "folderopen");
            this.imglstproj.Images.SetKeyName(21, "hide");
            this.imglstproj.Images.SetKeyName(22, "imgfolder");
            this.imglstproj.Images.SetKeyName(23, "lightbulb");
            this.imglstproj.Images.SetKeyName(24, "main");
            this.imglstproj.Images.SetKeyName(25, "menu_add_01");
            this.imglstproj.Images.SetKeyName(26, "menu_add_02");
            this.imglstproj.Images.SetKeyName(27, "menu_add_03");
            this.imglstproj.Images.SetKeyName(28, "menu_add_04");
            this.imglstproj.Images.SetKeyName(29, "menu_add_05");
            this.imglstproj.Images.SetKeyName(30, "menu_add_06");
            this.imglstproj.Images.SetKeyName(31, "menu_add_07");
            this.imglstproj.Images.SetKeyName(32, "menu_del_01");
            this.imglstproj.Images.SetKeyName(33, "menu_drmb_01");
            this.imglstproj.Images.SetKeyName(34, "menu_mof_01");
            this.imglstproj.Images.SetKeyName(35, "menu_movedown_01");
            this.imglstproj.Images.SetKeyName(36, "menu_moveleft_01");
            this.imglstproj.Images.SetKeyName(37, "menu_moveright_01");
            this.imglstproj.Images.SetKeyName(38, "menu_movetop_01");
            this.imglstproj.Images.SetKeyName(39, "menu_top_01");
            this.imglstproj.Images.SetKeyName(40, "menuitem");
            this.imglstproj.Images.SetKeyName(41, "paste");
            this.imglstproj.Images.SetKeyName(42, "regular_smile");
            this.imglstproj.Images.SetKeyName(43, "sad_smile");
            this.imglstproj.Images.SetKeyName(44, "Calculate");
            this.imglstproj.Images.SetKeyName(45, "menufolder");
            this.imglstproj.Images.SetKeyName(46, "menufolderopen");
            // 
            // c1StatusBar
            // 
            this.c1StatusBar.LeftPaneItems.Add(this.statusLabelProjectCost);
            this.c1StatusBar.Location = new System.Drawing.Point(0, 637);
            this.c1StatusBar.Name = "c1StatusBar";
            this.c1StatusBar.RightPaneItems.Add(this.ribbonButtonVersion);
            this.c1StatusBar.RightPaneItems.Add(this.ribbonButtonOnlineVideo);
            this.c1StatusBar.RightPaneItems.Add(this.ribbonButtonService);
            this.c1StatusBar.Size = new System.Drawing.Size(1028, 23);
            // 
            // statusLabelProjectCost
            // 
            this.statusLabelProjectCost.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.statusLabelProjectCost.Name = "statusLabelProjectCost";
            // 
            // ribbonButtonVersion
            // 
            this.ribbonButtonVersion.Description = "历史版本说明";
            this.ribbonButtonVersion.Font = new System.Drawing.Font("宋体", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ribbonButtonVersion.Name = "ribbonButtonVersion";
            this.ribbonButtonVersion.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonVersion.SmallImage")));
            this.ribbonButtonVersion.Text = "版本说明";
            this.ribbonButtonVersion.ToolTip = "历史版本说明";
            this.ribbonButtonVersion.Click += new System.EventHandler(this.ribbonButtonVersion_Click);
            // 
            // ribbonButtonOnlineVideo
            // 
            this.ribbonButtonOnlineVideo.Font = new System.Drawing.Font("宋体", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ribbonButtonOnlineVideo.Name = "ribbonButtonOnlineVideo";
            this.ribbonButtonOnlineVideo.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonOnlineVideo.SmallImage")));
            this.ribbonButtonOnlineVideo.Text = "在线视频";
            this.ribbonButtonOnlineVideo.Click += new System.EventHandler(this.ribbonButtonOnlineVideo_Click);
            // 
            // ribbonButtonService
            // 
            this.ribbonButtonService.Font = new System.Drawing.Font("宋体", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ribbonButtonService.Name = "ribbonButtonService";
            this.ribbonButtonService.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButtonService.SmallImage")));
            this.ribbonButtonService.Text = "客户服务";
            this.ribbonButtonService.Click += new System.EventHandler(this.ribbonButtonService_Click);
            // 
            // FormMain
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1028, 660);
            this.Controls.Add(this.c1StatusBar);
            this.Controls.Add(this.c1RibbonTool);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "康拓普工程造价软件V3.5";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.MdiChildActivate += new System.EventHandler(this.FormMain_MdiChildActivate);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FormMain_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FormMain_DragEnter);
            this.MouseEnter += new System.EventHandler(this.FormMain_MouseEnter);
            ((System.ComponentModel.ISupportInitialize)(this.c1RibbonTool)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1StatusBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private C1.Win.C1Ribbon.C1Ribbon c1RibbonTool;
        private C1.Win.C1Ribbon.RibbonApplicationMenu ribbonApplicationMenu1;
        private C1.Win.C1Ribbon.RibbonConfigToolBar ribbonConfigToolBar1;
        private C1.Win.C1Ribbon.RibbonQat ribbonQatTools;
        private C1.Win.C1Ribbon.RibbonTab ribbonTabMenu;
        private C1.Win.C1Ribbon.RibbonGroup ribbonGroupFile;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonOpenProject;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonNewProject;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonSaveProject;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonSaveAsProject;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonImportProject;
        private C1.Win.C1Ribbon.RibbonGroup ribbonGroupProject;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonExportProject;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonFileManage;
        private System.Windows.Forms.Timer timerSystem;
        internal System.Windows.Forms.ImageList imglstproj;
        private C1.Win.C1Ribbon.RibbonGroup ribbonGroupSetting;
        private C1.Win.C1Ribbon.RibbonGroup ribbonGroup1;
        private C1.Win.C1Ribbon.RibbonMenu ribbonMenuSelectWindow;
        private C1.Win.C1Ribbon.C1StatusBar c1StatusBar;
        private C1.Win.C1Ribbon.RibbonTab ribbonTabAdvance;
        private C1.Win.C1Ribbon.RibbonGroup ribbonGroup2;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonSearchProject;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonCompareProject;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonCustom;
        private C1.Win.C1Ribbon.RibbonTab ribbonTabView;
        private C1.Win.C1Ribbon.RibbonGroup ribbonGroupDistBill;
        private C1.Win.C1Ribbon.RibbonCheckBox ribbonCheckBoxDistBill;
        private C1.Win.C1Ribbon.RibbonCheckBox ribbonCheckBoxDistBillTrender;
        private C1.Win.C1Ribbon.RibbonCheckBox ribbonCheckBoxDistBillAll;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonVersion;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonService;
        private C1.Win.C1Ribbon.RibbonGroup ribbonGroupCsg;
        private C1.Win.C1Ribbon.RibbonCheckBox ribbonCheckBoxTypicalView;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonOnlineVideo;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonReview;
        private C1.Win.C1Ribbon.RibbonLabel statusLabelProjectCost;
        private C1.Win.C1Ribbon.RibbonGroup ribbonGroupAuthority;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonSetPassWrod;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonSetEditable;
        private C1.Win.C1Ribbon.RibbonGroup ribbonGroupExpression1;
        private C1.Win.C1Ribbon.RibbonToggleButton ribbonToggleButtonKeyInput;
        private C1.Win.C1Ribbon.RibbonToolBar ribbonToolBar11;
        private C1.Win.C1Ribbon.RibbonTab ribbonTabResouce;
        private C1.Win.C1Ribbon.RibbonGroup ribbonGroupTemplate1;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonFee;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonOtherFee;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonTotalFee;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonStuffRate;
        private C1.Win.C1Ribbon.RibbonGroup ribbonGroupExcel1;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonExcel;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonResourceLib;
        private C1.Win.C1Ribbon.RibbonTab ribbonTabHelp;
        private C1.Win.C1Ribbon.RibbonGroup ribbonGroupHelp1;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonHelp;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonAbout;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonUpdateSoftWare;
        private C1.Win.C1Ribbon.RibbonMenu ribbonMenuRecentProject;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonUpdateProject;
        private C1.Win.C1Ribbon.RibbonMenu ribbonSplitButtonProjectTransform;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonBalance;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonDistribute;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonMaintenance;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonBatchModified;
        private C1.Win.C1Ribbon.RibbonButton ribbonButtonBatchNewProject;
    }
}
