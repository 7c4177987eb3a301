/*
 * Runs the main MDI window of a project-costing desktop program. Its ribbon commands open, create,
 * save and convert project files, and they open template editors and tool windows. Each of these
 * is hosted as a maximized MDI child and listed in the window menu under its Text; for project
 * windows that Text is the file path. Project data lives in ProjectEntityManager and its
 * ActiveProject. This form reacts to that manager and to the static event hubs TransferForm,
 * TransferEntity and PopMessage, which the constructor subscribes to. A one-second WinForms timer
 * drives the status-bar cost line, ribbon enabling, auto-save, memory collection, rotating
 * shortcut hints and the software-lock check, while a static thread-pool timer refreshes the lock
 * status that check reads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Data;
using System.Collections.Generic;
using System.Threading;


using Tool.SearchTool;
using Tool.ProjectCompareTool;
using UI.Project.ProjectBatch;
using Base.BaseData;
using Base.BaseSetting;
using Base.CustomControls;
using C1.Win.C1Ribbon;
using Data.DataAccess;
using Model.ProjectReportModel;
using UI.Project.ProjectInfo;
using UI.Resource.RationLib;
using Business.CalculateQuantity;
using UI.Project.ProjectFee;
using UI.ProjectManager;
using Base.BaseInterface;
using UI.Project.QuantityEdit;
using Model.ProjectModel;
using Model.FeeTableModel;
using IniClass;
using ProjectReview;
using FileConverter;
using UI.Project.ProjectReport;
using UI.Resource.SingleFeeLib;
using Features = Base.BaseData.DefineEnum.Features;
using DisplayViewType = Base.BaseData.DefineEnum.DisplayViewType;
using ProjectMode = Base.BaseData.DefineEnum.ProjectMode;
using SoftType = Base.BaseData.DefineEnum.SoftType;
using DogType = Base.BaseData.DefineEnum.DogType;



namespace ZalsaZa
{
    public partial class FormMain : BaseC1From, IResourceOwner
    {
        #region 字段（成员变量）
        /// <summary>
        /// Other code sets this flag. FormMain_FormClosing clears it before closing the children
        /// and reads it after each child's Close: -1 means that child refused, and the whole
        /// shutdown is cancelled.
        /// </summary>
        public int closeFlag = 0;

        private const int WM_ACTIVATE = 0x0006;
        private const int WM_ACTIVATEAPP = 0x001C;
        /// <summary>
        /// WM_NCACTIVATE is the message Windows sends to draw a caption active (wParam 1) or
        /// inactive (wParam 0). WndProc watches it and also sends it to this form and to the
        /// key-input window.
        /// </summary>
        private const int WM_NCACTIVATE = 0x0086;
        /// <summary>
        /// Index of the extended window style. FormMain_Load passes it to SetWindowLong to clear
        /// every extended style of the MDI client area.
        /// </summary>
        private const int GWL_EXSTYLE = -20;
        /// <summary>
        /// WM_USER (0x0400) plus 2, so it stays out of the system message range. After a project is
        /// opened by drag and drop or WM_COPYDATA, it is sent with wParam 1 to the file-manager
        /// dialog whose handle is kept in iFormProjectHandle.
        /// </summary>
        public const int WM_CLOSE_PROJLIST = 0x0402;

        /// <summary>
        /// Index into m_shortcutKeyList of the hint that timerSystem_Tick posted last. It wraps
        /// from the last index back to 0.
        /// </summary>
        private int m_showIndex = 0;
        /// <summary>
        /// Shortcut hints filled by InitShortcutKey. The timer posts them one by one to the status
        /// bar, and ribbonButtonStatus_Click joins them into one popup.
        /// </summary>
        private List<string> m_shortcutKeyList = new List<string>();
        /// <summary>
        /// The MDI client area found among Controls in FormMain_Load. It is null until the form has
        /// loaded.
        /// </summary>
        private MdiClient m_mdiClient;
        /// <summary>
        /// Special characters read from the config XML by LoadSpecialChar. They are handed to the
        /// key-input window when that window is first created.
        /// </summary>
        private string m_strSpecialChar = string.Empty;
        /// <summary>
        /// Set by WM_USER_PROJLIST. The timer opens the file manager once no MDI child remains and
        /// then clears it; handling WM_COPYDATA clears it too.
        /// </summary>
        private bool m_bShowProjectList = false;
        /// <summary>
        /// Tick counter for AutoSaveProject. It is compared with SystemPathConfig.AutoSaveInterval
        /// and reset to 0 after each save round.
        /// </summary>
        private int m_autoSaveInterval = 0;
        /// <summary>
        /// Tick counter for the periodic ClearMemory call in timerSystem_Tick.
        /// </summary>
        private int m_clearInterval = 0;
        /// <summary>
        /// Lock status flags written by the static Checking callback and read by
        /// CheckedSoftValidity. The field is static because Checking is static and is also called
        /// from runTimer.
        /// </summary>
        private static DogStatus m_status;
        /// <summary>
        /// Starts at 8, so the first lock check comes on the second timer tick and not after a full
        /// ten-tick cycle.
        /// </summary>
        private int m_DogCheckInterval = 8;
        /// <summary>
        /// Tick counter that spaces out the rotating shortcut hints in the status bar.
        /// </summary>
        private int m_ShortcutKeynterval = 0;

        /// <summary>
        /// Thread-pool timer created when the type is initialized. It first calls Checking after
        /// 2000 ms and then every 10000 ms, on a pool thread and not the UI thread, so it only
        /// rewrites m_status and touches no controls.
        /// </summary>
        private static readonly System.Threading.Timer runTimer = new System.Threading.Timer(new TimerCallback(Checking),
         null, 2000, 10000);

        /// <summary>
        /// Set while the lock-warning dialog is open, so a nested CheckedSoftValidity call only
        /// re-reads the status and does not open a second dialog.
        /// </summary>
        private bool m_bCheckedDog = false;
        /// <summary>
        /// Once CheckedSoftValidity has set this, timerSystem_Tick no longer starts lock checks by
        /// itself.
        /// </summary>
        private bool m_showDogMsg = false;
        /// <summary>
        /// Warning dialog for the current lock failure. CheckedSoftValidity closes it when a later
        /// check passes.
        /// </summary>
        private MessageBoxLicense m_dogMessageForm = null;
        private MessageBoxUpgradeDog m_dogUpgradeMessageForm = null;
        /// <summary>
        /// Whether WndProc currently treats the main caption as drawn active. It stops the
        /// WM_NCACTIVATE messages that WndProc sends to itself from being sent again when they come
        /// back in.
        /// </summary>
        public bool Active = false;
        /// <summary>
        /// Key-input window, created on the first press of the toggle button and dropped by
        /// ResetButton. WndProc keeps its caption state in step with the main window.
        /// </summary>
        private FormKeyInput formKeyInput = null;
        /// <summary>
        /// Handle of the file-manager dialog last opened by ribbonButtonFileManage_Click. It is the
        /// target of WM_CLOSE_PROJLIST after drops and WM_COPYDATA requests.
        /// </summary>
        private IntPtr iFormProjectHandle = IntPtr.Zero;
      
        #endregion



        #region 构造函数
        /// <summary>
        /// Builds the ribbon, then sets the view check boxes and the feature-dependent buttons from
        /// SystemPathConfig and GlobalVariables before the splash screen closes. The handlers are
        /// attached to static events, so those hubs hold a reference to this form for as long as
        /// the subscriptions stay.
        /// </summary>
        public FormMain()
        {
            InitializeComponent();
            // The designer's AutoSize is turned off: under Mono a form with AutoSize lays out none of its docked
            // controls, so the MDI area stayed 1×1 (no child window could be seen) and the ribbon and status bar
            // kept their designer width.
            this.AutoSize = false;
            SetDoubleBuffered();

            Splasher.Status = "正在初始化窗体...";
            System.Threading.Thread.Sleep(100);

            // With the RemoveCtpLogo feature, the caption set by the designer is replaced with a
            // neutral title.
            if (GlobalVariables.GetFeatures(Features.RemoveCtpLogo)) { this.Text = "配网工程造价软件V3.5"; }

            // Must run before the key-input window can exist, because that window receives
            // m_strSpecialChar when it is first created.
            LoadSpecialChar();

            // All three view boxes start unchecked. At most one is then checked below, chosen by
            // the saved DisplayViewType; an unknown value leaves all three unchecked.
            ribbonCheckBoxDistBillAll.Checked = ribbonCheckBoxDistBillTrender.Checked = ribbonCheckBoxDistBill.Checked = false;
            // The typical-cost group depends on the WelnoNorworkProtocol feature. The view
            // branches below can disable it again: the tender view and the combined view always
            // do.
            if (GlobalVariables.GetFeatures(Features.WelnoNorworkProtocol))
            {
                ribbonGroupCsg.Enabled = true;
            }
            else
            {
                ribbonGroupCsg.Enabled = false;
            }
            //读取ini文件，根据设置，显示不同视图
            if (SystemPathConfig.DisplayViewType == DisplayViewType.DIST_BILL_VIEW)
            {
                // The budget view is the only saved view that keeps the typical-cost group, and
                // only when the feature is present.
                ribbonCheckBoxDistBill.Checked = true;
                if (GlobalVariables.GetFeatures(Features.WelnoNorworkProtocol))
                {
                    ribbonGroupCsg.Enabled = true;
                }
            }
            else if (SystemPathConfig.DisplayViewType == DisplayViewType.DIST_BILL_TRENDER_VIEW)
            {
                // The tender view and the combined view both disable the typical-cost group,
                // whatever the feature flags say.
                ribbonCheckBoxDistBillTrender.Checked = true;
                ribbonGroupCsg.Enabled = false;
            }
            else if (SystemPathConfig.DisplayViewType == DisplayViewType.DIST_BILL_ALL_VIEW)
            {
                ribbonCheckBoxDistBillAll.Checked = true;
                ribbonGroupCsg.Enabled = false;
            }
            //读取ini文件，根据设置，显示/隐藏典造
            if (SystemPathConfig.IsDisplayTypicalView && GlobalVariables.GetFeatures(Features.WelnoNorworkProtocol)) 
            { 
                // Checked only when the ini flag and the feature are both set, so a saved flag
                // without the feature has no effect on the box.
                ribbonCheckBoxTypicalView.Checked = true; 
            }
            //根据设置，显示/隐藏工程审核
            if (GlobalVariables.GetFeatures(Features.ProjectReview)) 
            {
                ribbonButtonReview.Visible = true;
            } 
            else 
            { 
                ribbonButtonReview.Visible = false;
            }
            //根据设置，显示/隐藏批处理
            if (GlobalVariables.GetFeatures(Features.BatchCreatProject))
            {
                ribbonButtonBatchNewProject.Visible = true;
            }
            else
            {
                ribbonButtonBatchNewProject.Visible = false;
            }

            // The splash status is updated one last time and the splash screen is closed once all
            // ribbon state above is set.
            Splasher.Status = "初始化完毕";
            System.Threading.Thread.Sleep(50);
            Splasher.Close();
            //注册界面窗口事件
            TransferForm.postFormEvent += new PostFormDelegate(FormMain_ReceiveFormEvent);
            // Resource-view reset requests from other windows arrive here. They close the typical
            // standard design window if it is active and reopen the resource manager.
            TransferForm.postResetEvent += new PostResetDelegate(FormMain_PostResetEvent);
            //注册工程打开的事件接收
            TransferEntity.postEntityEvent += new PostEntityDelegate(FormMain_ReceiveEntityEvent);

            //注册状态消息响应事件
            PopMessage.postMessageEvent += new PostMessageDelegate(FormMain_UpdateStatusBarEvent);
            // The recent-project menu is rebuilt every time it drops down, so files deleted since
            // start-up drop out of it.
            ribbonMenuRecentProject.DropDown += new EventHandler(ribbonMenuRecentProject_DropDown);
            // Activation events set the Active flag that WndProc uses for caption drawing.
            Activated += new EventHandler(FormMain_Activated);
            Deactivate += new EventHandler(FormMain_Deactivate);
            //注册前隐藏
            HideProjectUpdate();

            // Registers this form as the resource owner, so lookups by path reach
            // GetResourceByPath and, through it, every open MDI child.
            ResourceContainerSingleton.getInstance().SetResourceOwner(this);
            // For example, a SoftVersion of 3.5.1 turns the status-bar button text into
            // '版本说明:V3.5.1'.
            ribbonButtonVersion.Text = ribbonButtonVersion.Text + ":V" + SystemPathConfig.SoftVersion;
            PopMessage.Init();

        }
        #endregion

        #region 隐藏工程升级按钮

        /// <summary>
        /// Reads SoftWareParameter/HideProjectUpdate from system.ini in the application folder. The
        /// upgrade button is visible only when the value is exactly "1"; a missing key, "0" or any
        /// other value hides it.
        /// </summary>
        private void HideProjectUpdate()
        {
            IniClass.INIClass ini = new IniClass.INIClass(SystemPath.ApplicationPath + "\\system.ini");
            string bShowProjectUpdate = ini.IniReadValue("SoftWareParameter", "HideProjectUpdate");
            if (bShowProjectUpdate != "1")
            {
                ribbonButtonUpdateProject.Visible = false;
            }
            else
            {
                ribbonButtonUpdateProject.Visible = true;
            }
        } 
        #endregion

        //刷新资源视图发送的消息
        private void FormMain_PostResetEvent(string tabPageName, string filePath)
        {
            // If the active child is the typical standard design window, it is closed and disposed
            // first. Two collections with a finalizer wait between them then release what its
            // finalizers free, before the resource manager is opened on the requested tab and
            // file.
            if (ActiveMdiChild != null && ActiveMdiChild.Name == "FormTypicalStandardDesignMain")
            {
                Form typicalForm = ActiveMdiChild;
                typicalForm.Close();
                typicalForm.Dispose();
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
            FromResourceManager formResourceManager = new FromResourceManager();
            formResourceManager.LoadLibManageForm(tabPageName, filePath);
        }
        //处理资源窗口事件
        private void FormMain_ReceiveFormEvent(object sender, object msg)
        {
            // Messages that are not forms are ignored. A form whose Text already names an open
            // window only brings that window forward, and the new instance is never shown.
            Form formMenuShow = msg as Form;
            if (formMenuShow != null)
            {
                if (CheckExistingForm(formMenuShow.Text))
                {
                    return;
                }
                // At the ten-window limit the new form is disposed here, because no window will
                // own it.
                if (!CheckMdiChildFormCount()) 
                { 
                    formMenuShow.Dispose();
                    formMenuShow = null;
                    return;
                }
                AddChildForm(formMenuShow);

            }


        }

        //处理打开工程事件
        private void FormMain_ReceiveEntityEvent(object sender, object entity, bool bNewOne)
        {
            // Handles projects opened elsewhere. entity is either a ProjectEntity or a
            // BatchProject. For a project, bNewOne selects the full CreateProject path (register,
            // write the ini, refresh rates) over just opening a budget window.
            try
            {
                ProjectEntity pe = entity as ProjectEntity;
                BatchProject batchProject = entity as BatchProject;
                if (!CheckMdiChildFormCount())
                {
                    // At the window limit a single project is removed from ProjectEntityManager,
                    // so it does not stay loaded without a window. Batch projects are not removed
                    // here.
                    if (pe != null) { UI.ProjectManager.ProjectEntityManager.RemoveProject(pe); }
                    pe = null;
                    return;
                }
                // Project windows are matched by file path, which is the Text of their window-menu
                // entry.
                if (pe != null && !CheckExistingForm(pe.BaseInfo.FilePath))
                {
                    if (bNewOne)
                    {
                        CreateProject(pe);
                    }
                    else
                    {
                        // An existing project opens straight into a budget window without the
                        // CreateProject steps.
                        AddChildForm(new FormProjectBudget(pe));
                    }
                }
                else if (batchProject != null && !CheckExistingForm(batchProject.CreateInfo.FilePath))
                {
                    // Batch projects are matched by CreateInfo.FilePath and shown in a batch view
                    // window.
                    AddChildForm(new FormProjectBatchView(batchProject));
                }
                else
                {
                    // Reached when the project or batch is already open (CheckExistingForm has
                    // brought its window forward) or when entity is neither type. The progress bar
                    // opened by the sender is then completed and hidden.
                    ProgressBarExtend.UpdateStatus(100, 100, "工程已打开", true);
                    ProgressBarExtend.Hide();
                }
            }
            catch (Exception ex)
            {
                ProgressBarExtend.Hide();
                PopMessage.WriteLog(ex);
            }
        }

        //判断是否存在
        private bool CheckExistingForm(string formText)
        {
            //判断是否存在
            RibbonItemCollection ricFormList = ribbonMenuSelectWindow.Items;
            // An empty window menu means no child window is open.
            if (0 == ricFormList.Count) { return false; }
            foreach (RibbonButton item in ricFormList)
            {
                // The match ignores case, so 'D:\A\job.ext' matches 'd:\a\JOB.EXT'. On a match the
                // window is activated through the menu handler and the text is added to the
                // history, so every caller gets these side effects whenever this returns true.
                if (formText.ToUpper().Equals(item.Text.ToUpper()))
                {
                    ribbonMenuSelectWindowButton_Click(item, null);
                    HistoryProjectManager.AddHistoryProject(item.Text);
                    return true;
                }
            }
            return false;
        }

        //保存全局的历史记录
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes every child in turn. A child that refuses to close sets closeFlag to -1,
            // which cancels the whole shutdown. Children already closed stay closed. The flag
            // starts clear, so a shutdown cancelled before does not stop this one.
            closeFlag = 0;
            bool bGoHead = true;
            // Every child is asked to close even after one has refused; bGoHead remembers whether
            // any refusal happened.
            foreach (Form childForm in MdiChildren)
            {
                childForm.Close();
                if (closeFlag == -1)
                {
                    e.Cancel = true;
                    SetMdiChildMenuShow(childForm);
                    bGoHead = false;
                }
            }
            if (!bGoHead) { return; }

            // History and temp-file lists are saved, and the progress window closed, only when
            // every child has closed. The main window is then hidden and the close is allowed to
            // go on.
            HistoryProjectManager.SaveHistoryProject();
            TempProjectManager.SaveTempFile();
            ProgressBarExtend.Close();
            Hide();
            e.Cancel = false;
        }
        private void SetMdiChildMenuShow(Form childForm)
        {

        }
        //初始化设置
        private void FormMain_Load(object sender, EventArgs e)
        {
            // Without the WelnoNorworkProtocol feature the whole View tab is hidden; with it the
            // tab is only enabled.
            if (GlobalVariables.GetFeatures(Features.WelnoNorworkProtocol))
            {
                ribbonTabView.Enabled = true;
            }
            else 
            {
                ribbonTabView.Visible = false;
            }
            
            // A form with IsMdiContainer adds an MdiClient control to Controls. Setting its
            // extended style to 0 removes the sunken client edge Windows gives the MDI area. Only
            // the first MdiClient found is used.
            int count = Controls.Count;
            for (int i = 0; i < count; i++)
            {
                if (Controls[i] is MdiClient)
                {
                    m_mdiClient = (MdiClient)Controls[i];
                    if (m_mdiClient != null)
                    {
                        SetWindowLong(m_mdiClient.Handle, GWL_EXSTYLE, 0);
                        break;
                    }
                }
            }
            // The ribbon starts minimized, showing only its tab headers.
            c1RibbonTool.Minimized = true;
            InitShortcutKey();
            //加载工程体顺序存储信息
            HistoryProjectManager.LoadHistoryProject();
            TempProjectManager.LoadTempFile();
            // History must already be loaded here: LoadRecentProject builds the recent menu from
            // HistoryProjectList and prunes entries whose file no longer exists.
            LoadRecentProject();
            // The maintenance settings button stays hidden. The distribution settings button
            // appears only when the lock type has the EDE bit; only that bit is tested, so a type
            // holding EDE plus other bits still passes.
            ribbonButtonMaintenance.Visible = false;
            ribbonButtonDistribute.Visible = false;
            DogType dogType = Verify.getDogType();
            if (((dogType & DogType.EDE) == DogType.EDE))
            {
                ribbonButtonDistribute.Visible = true;
            }
            // The click handlers for these two buttons are attached here, not in the designer
            // code.
            ribbonButtonDistribute.Click += new EventHandler(this.ribbonButtonDistribute_Click);
            ribbonButtonMaintenance.Click += new EventHandler(this.ribbonButtonMaintenance_Click);

        }
        //初始化时添加快捷键说明
        private void InitShortcutKey()
        {
            // The list is cleared first, so calling this again does not duplicate the hints. One
            // hint is posted at once; the timer then cycles through the list.
            m_shortcutKeyList.Clear();
            m_shortcutKeyList.Add(" 按Ctrl键,单击节点+图标---展开/折叠");
            m_shortcutKeyList.Add(" Ctrl+N ---新建工程");
            m_shortcutKeyList.Add(" Ctrl+O ---打开工程");
            m_shortcutKeyList.Add(" Ctrl+S ---保存");
            m_shortcutKeyList.Add(" Ctrl+Shift+O ---打开工程文件管理");
            m_shortcutKeyList.Add(" Ctrl+Shift+X ---剪切(工程量编辑)");
            m_shortcutKeyList.Add(" Ctrl+Shift+C ---复制(工程量编辑)");
            m_shortcutKeyList.Add(" Ctrl+Shift+V ---粘贴(工程量编辑)");
            m_shortcutKeyList.Add(" Ctrl+Shift+D ---删除(工程量编辑)");
            PopMessage.PostMessageEvent(" Ctrl+N ---新建工程");
        }

        /// <summary>
        /// Joins the hints into one popup with one hint per line and '---' turned into ':'. For
        /// example, ' Ctrl+S ---保存' becomes ' Ctrl+S :保存'.
        /// </summary>
        private void ribbonButtonStatus_Click(object sender, EventArgs e)
        {
            string strMsg = "";
            foreach (string str in m_shortcutKeyList)
            {
                strMsg += str.Replace("---", ":") + "\n";
            }
            PopMessage.PopupMessage(strMsg, "温馨提示");
        }

        //工程切换时，刷新菜单、属性
        private void FormMain_MdiChildActivate(object sender, EventArgs e)
        {
            // Recomputes which ribbon commands apply to the active child. It runs on
            // MdiChildActivate and also on every timer tick with null arguments, so the ribbon
            // follows changes to the active project (settlement, password, mode) within a second.
            // Every command is first enabled and then switched off rule by rule, so the order of
            // the rules below decides the result.
            try
            {
                //菜单窗口设置
                UpdateSelectWindow();
                //权限按钮设置
                ribbonButtonSetPassWrod.Enabled = true;
                ribbonButtonSetEditable.Enabled = true;

                //工程转换按钮设置
                ribbonSplitButtonProjectTransform.Enabled = true;
                //保存工程按钮设置
                ribbonButtonSaveProject.Enabled = true;
                ribbonButtonImportProject.Enabled = true;
                ribbonButtonExportProject.Enabled = true;

                //配网设置
                ribbonButtonDistribute.Enabled = true;
                //技改检修
                ribbonButtonMaintenance.Enabled = true;

                ribbonButtonCustom.Enabled = true;

                ribbonGroupDistBill.Enabled = true;
                if (GlobalVariables.GetFeatures(Features.WelnoNorworkProtocol))
                {
                    ribbonGroupCsg.Enabled = true;
                }

                // Project windows take their rules from ProjectEntityManager.ActiveProject, not
                // from the window. If it is null the method returns with everything left enabled
                // and IsSynchronousView not updated.
                if (ActiveMdiChild is FormProjectBudget)
                {
                    ProjectEntity pe = ProjectEntityManager.ActiveProject;
                    if (pe == null) { return; }
                    //权限按钮初始设置
                    if (pe.Password.Authority == PasswordEntity.PassWordAuthorityType.READ_WRITE)
                    {
                        ribbonButtonSetEditable.Text = "限制编辑";
                    }
                    else
                    {
                        ribbonButtonSetEditable.Text = "解除限制编辑";
                    }

                    //保存另存菜单
                    ribbonButtonSaveAsProject.Enabled = true;

                    if (pe == null) return;
                    //结算工程菜单
                    if (pe.BaseInfo.IsSettlement && !pe.BaseInfo.IsNewSettlementProject)
                    {
                        // A converted settlement project that is not a new settlement project
                        // loses conversion, template import and export, all settings buttons and
                        // both view groups.
                        ribbonSplitButtonProjectTransform.Enabled = false;

                        ribbonButtonImportProject.Enabled = false;
                        ribbonButtonExportProject.Enabled = false;

                        ribbonButtonDistribute.Enabled = false;
                        ribbonButtonMaintenance.Enabled = false;
                        ribbonButtonCustom.Enabled = false;

                        ribbonGroupDistBill.Enabled = false;
                        ribbonGroupCsg.Enabled = false;
                    }

                    //工程权限菜单判定
                    if (pe.Password.Authority != PasswordEntity.PassWordAuthorityType.READ_WRITE)
                    {
                        // Any authority other than READ_WRITE disables Save and Save As, as well
                        // as the template and settings commands.
                        ribbonButtonSaveAsProject.Enabled = false;
                        ribbonButtonSaveProject.Enabled = false;

                        ribbonButtonImportProject.Enabled = false;
                        ribbonButtonExportProject.Enabled = false;

                        ribbonButtonDistribute.Enabled = false;
                        ribbonButtonMaintenance.Enabled = false;
                        ribbonButtonCustom.Enabled = false;
                    }
                    //招投标工程菜单
                    if (pe.BaseInfo.ProjectMode != ProjectMode.BILL)
                    {
                        // Switching between budget and tender views applies only to bill-mode
                        // projects.
                        ribbonGroupDistBill.Enabled = false;
                    }
                    if (pe.IsRushRepair())
                    {
                        ribbonGroupCsg.Enabled = false;
                    }

                    // The typical-cost group also needs an EDE project shown in the budget view,
                    // and settlement projects lose it.
                    if (pe.BaseInfo.SoftType != SoftType.PROJECT_EDE)
                    {
                        ribbonGroupCsg.Enabled = false;
                    }
                    if (SystemPathConfig.DisplayViewType != DisplayViewType.DIST_BILL_VIEW)
                    {
                        ribbonGroupCsg.Enabled = false;
                    }
                    if (pe.BaseInfo.IsSettlement)
                    {
                        ribbonGroupDistBill.Enabled = false;
                        ribbonGroupCsg.Enabled = false;
                    }
                    if (pe.BaseInfo.ProjectMode == ProjectMode.RATION && GlobalVariables.GetFeatures(Features.WelnoNorworkProtocol))
                    {
                        // This rule runs last, so a ration-mode project with the feature gets the
                        // group back even when an earlier rule disabled it. For example, a
                        // ration-mode settlement project ends with ribbonGroupCsg enabled and
                        // ribbonGroupDistBill disabled.
                        ribbonGroupCsg.Enabled = true;
                    }


                }
                else if (ActiveMdiChild != null)
                {
                    // Other windows, such as template editors or search, disable the project-only
                    // commands. Save stays enabled and posts a save event keyed by the window
                    // text.
                    ribbonButtonSetPassWrod.Enabled = false;
                    ribbonButtonSetEditable.Enabled = false;

                    ribbonSplitButtonProjectTransform.Enabled = false;
                    ribbonButtonSaveAsProject.Enabled = false;

                    ribbonButtonImportProject.Enabled = false;
                    ribbonButtonExportProject.Enabled = false;

                    ribbonButtonDistribute.Enabled = false;
                    ribbonButtonMaintenance.Enabled = false;
                    ribbonButtonCustom.Enabled = false;

                    ribbonGroupDistBill.Enabled = false;
                    ribbonGroupCsg.Enabled = false;
                }
                else
                {
                    // With no child at all only Save As is disabled; the other commands stay
                    // enabled from the top of this method.
                    ribbonButtonSaveAsProject.Enabled = false;
                }
                // Tells other code through SystemPathConfig whether the bill views are available
                // for the current window.
                SystemPathConfig.IsSynchronousView = ribbonGroupDistBill.Enabled;

            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }
        }

        //根据当前激活窗口设置菜单选中状态
        private void UpdateSelectWindow()
        {
            // Marks the active window in both menus. Recent entries are file paths, which match
            // the titles of project windows.
            SetSelectedStatus(ribbonMenuSelectWindow, true);
            SetSelectedStatus(ribbonMenuRecentProject, true);
        }

        //根据当前激活窗口设置菜单选中状态
        private void SetSelectedStatus(RibbonMenu menu, bool bSelected)
        {
            // With no active child the icons are left as they are, even when bSelected is false.
            RibbonItemCollection ricFormList = menu.Items;
            if (ActiveMdiChild == null || 0 == ricFormList.Count) { return; }
            foreach (RibbonButton item in ricFormList)
            {
                // Comparison is case-sensitive. Non-matching items lose their icon, and so does
                // every item when bSelected is false.
                if (ActiveMdiChild.Text.Equals(item.Text) && bSelected)
                {
                    //若选中，则增加图标[正在操作窗口列表都有]
                    item.SmallImage = (Bitmap)SystemPath.ImageList1616.Images["16-16-ok.png"];
                }
                else
                {
                    //若不是，则恢复
                    item.SmallImage = null;
                }
            }
        }

        //加载最近使用过的工程
        private void LoadRecentProject()
        {
            //移除全部菜单项
            ribbonMenuRecentProject.Items.Clear();
            //重新加载
            List<string> nonExistFile = new List<string>();
            // Missing files are gathered first and removed from the history only after the loop,
            // so the list being enumerated is not changed during enumeration.
            foreach (string item in HistoryProjectManager.HistoryProjectList)
            {
                string FilePath = item;
                if (!File.Exists(FilePath))
                {
                    nonExistFile.Add(FilePath);
                    continue;
                }

                // Each entry's Name and Text are the full path;
                // ribbonMenuRecentProjectButton_Click opens the file by Text.
                RibbonButton rifHistory = new RibbonButton();
                rifHistory.Name = FilePath;
                rifHistory.Text = FilePath;
                rifHistory.Click += new EventHandler(ribbonMenuRecentProjectButton_Click);
                ribbonMenuRecentProject.Items.Add(rifHistory);
            }
            if (nonExistFile.Count > 0)
            {
                foreach (string item in nonExistFile)
                {
                    string FilePath = item;
                    HistoryProjectManager.RemoveHistoryProject(FilePath);
                }
            }
        }

        //新工程事件
        private void ribbonButtonNewProject_Click(object sender, EventArgs e)
        {
            // The wizard fills prj, including its file path. The project is created only on OK and
            // only when that path is not open yet; otherwise CheckExistingForm brings the open
            // window forward.
            IReportHandle iRoot = new ReportDataManager();
            ProjectEntity prj = new ProjectEntity(iRoot);
            FormNewProjectWizard fp = new FormNewProjectWizard("新建工程", prj, "");
            // The result is read after ShowDialog returns and before the wizard is disposed.
            fp.ShowDialog();
            DialogResult Result = fp.DialogResult;
            fp.Dispose();
            fp.Close();

            if (DialogResult.OK == Result && !CheckExistingForm(prj.BaseInfo.FilePath))
            {
                CreateProject(prj);
            }
        }

        /// <summary>
        /// Shared by the new-project wizard and by entity events with bNewOne. The project is
        /// registered with ProjectEntityManager first; then its directory goes to the ini and its
        /// reserve and facility rates are refreshed, and the budget window comes last. Any
        /// exception hides the progress bar and is logged, and no window is left.
        /// </summary>
        private void CreateProject(ProjectEntity projectEntity)
        {
            ProgressBarExtend.Show(true);
            ProgressBarExtend.UpdateStatus(100, 10, "初始化工程实体", true);
            try
            { 
                ProjectEntityManager.CreateProject(projectEntity);
                //项目路径存储进Initial
                WriteUserProjectPathToIni(projectEntity.BaseInfo.FilePath);
                //刷新其他费用的预留系数
                projectEntity.UpdateOtherFeeTableBasicReserveRate();
                //刷新施工费费率
                projectEntity.UpdateFacilityFeeRate();
                ProgressBarExtend.UpdateStatus(100, 20, "初始化工程实体", true);
                AddChildForm(new FormProjectBudget(projectEntity));
                ProgressBarExtend.Hide();
            }
            catch (Exception ex)
            {
                ProgressBarExtend.Hide();
                PopMessage.WriteLog(ex);
            }
        }

        //项目路径存储进Initial
        private void WriteUserProjectPathToIni(string filePath)
        {
            // Accepts a directory or a file path. For a file such as C:\Work\Line1\job.ext, the
            // directory C:\Work\Line1 is stored. A null or empty directory writes nothing.
            string dirPath = "";
            if (Directory.Exists(filePath))
            {
                dirPath = filePath;
            }
            else
            {
                dirPath = Path.GetDirectoryName(filePath);
            }
            if (string.IsNullOrEmpty(dirPath)) { return; }
            string iniName = SystemPath.ApplicationPath + "\\system.ini";
            // The ini is updated only when it already exists. Its attributes are reset to Normal
            // first, so a read-only file can still be written.
            if (File.Exists(iniName))
            {                 
                try
                {
                    File.SetAttributes(iniName, FileAttributes.Normal);
                    IniClass.INIClass ini = new IniClass.INIClass(iniName);
                    ini.IniWriteValue("UserProject", "FilePath", dirPath);
                }
                catch (Exception ex)
                {
                    PopMessage.WriteLog(ex);
                }
            }
        }

        private void ribbonButtonFileManage_Click(object sender, EventArgs e)
        {
            // Reading Handle creates the window handle before the dialog is shown, so
            // drag-and-drop and WM_COPYDATA handling can send WM_CLOSE_PROJLIST to this dialog
            // while it is open.
            FormProjectFileManager fp = new FormProjectFileManager();
            iFormProjectHandle = fp.Handle;
            fp.ShowDialog(this);
            fp.Dispose();
            fp.Close();
        }

        private void ribbonButtonHelp_Click(object sender, EventArgs e)
        {
            // Picks one of two help files in the start-up folder, chosen by the RemoveCtpLogo
            // feature.
            if (GlobalVariables.GetFeatures(Features.RemoveCtpLogo))
            {
                Help.ShowHelp(new Control(), System.Windows.Forms.Application.StartupPath + "\\配网工程造价用户手册.chm");
            }
            else
            {
                Help.ShowHelp(new Control(), System.Windows.Forms.Application.StartupPath + "\\康拓普工程造价用户手册.chm");
            }
        }
        //关于消息
        private void ribbonButtonAbout_Click(object sender, EventArgs e)
        {
            FormAbout aboutWin = new FormAbout();
            aboutWin.ShowDialog();
        }

        //加载特殊字符
        private void LoadSpecialChar()
        {
            // Walks SpecialChar/CharList in the config XML; the text of CharList becomes
            // m_strSpecialChar.
            XmlDocumentExtend xmlDoc = SystemPathConfig.LoadXml();
            XmlNodeExtend root = xmlDoc.GetRootNode();

            root = root.GetFirstChildByName("SpecialChar");
            root = root.GetFirstChildByName("CharList");
            m_strSpecialChar = root.Text;
        }

        //资源库显示
        private void ribbonButtonResourceLib_Click(object sender, EventArgs e)
        {
            // The resource library opens as a modal dialog, unlike the template editors, which
            // open as MDI children.
            FromResourceManager libManage = new FromResourceManager();
            libManage.ShowDialog();
        }

        //子窗口显示
        private void AddChildForm(Form form)
        {
            // Single entry point for MDI children. The form's Text is the key: if an open window
            // has the same Text in any case, that window is activated and the new form is never
            // shown.
            if (CheckExistingForm(form.Text))
            {
                return;
            }
            ribbonMenuSelectWindow.Enabled = true;
            // The window-menu button copies the form's Name and Text. ChildForm_FormClosed later
            // removes it by Text.
            RibbonButton windowButton = new RibbonButton();
            windowButton.Name = form.Name;
            windowButton.Text = form.Text;
            ribbonMenuSelectWindow.Items.Add(windowButton);
            windowButton.Click += new EventHandler(ribbonMenuSelectWindowButton_Click);
            ribbonMenuSelectWindowButton_Click(windowButton, new EventArgs());

            // 1024×768 is the size the window returns to when it is restored from maximized.
            form.Height = 768;
            form.Width = 1024;
            // Under Mono the MDI area lays out a docked child, which then resizes it against its maximized
            // bounds without end (the resource manager's library windows come docked Fill): it is maximized only.
            form.Dock = DockStyle.None;
            form.MdiParent = this;
            form.Show();
            form.WindowState = FormWindowState.Maximized;
            form.Activate();
            // Close and activation handlers are attached after Show, and ChildForm_FormClosed
            // detaches all three.
            form.FormClosing += new FormClosingEventHandler(form_FormClosing);
            form.FormClosed += new FormClosedEventHandler(ChildForm_FormClosed);
            form.Activated += new EventHandler(ChildForm_Activated);
            // Only project and batch windows enter the history; the recent menu is rebuilt so it
            // lists them at once.
            if (form is FormProjectBudget || form is FormProjectBatchView)
            {
                HistoryProjectManager.AddHistoryProject(form.Text);
                LoadRecentProject();
            }
        }

        //子窗口关闭
        private void ChildForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removes the closing window from the window menu, disables the menu when it becomes
            // empty, disposes the form and forces a collection.
            try
            {
                Form childForm = sender as Form;
                childForm.FormClosing -= new FormClosingEventHandler(form_FormClosing);
                childForm.FormClosed -= new FormClosedEventHandler(ChildForm_FormClosed);
                childForm.Activated -= new EventHandler(ChildForm_Activated);
                string strChildText = childForm.Text;
                foreach (RibbonButton windowItem in ribbonMenuSelectWindow.Items)
                {
                    if (strChildText.Equals(windowItem.Text))
                    {
                        // The loop breaks right after Remove, so the collection is not enumerated
                        // again after it changes. Only the first entry with an equal Text is
                        // removed.
                        ribbonMenuSelectWindow.Items.Remove(windowItem);
                        break;
                    }
                }
                if (ribbonMenuSelectWindow.Items.Count == 0)
                {
                    ribbonMenuSelectWindow.Enabled = false;
                }
                Control.ControlCollection refs = childForm.Controls;
                childForm.Dispose();
                childForm.Close();
                foreach (Control control in refs)
                {
                    if (control != null && control.IsDisposed)
                    {
                        control.Dispose();
                    }
                }
                childForm = null;
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }
            // Collection runs even after an exception above. The finalizer wait between the two
            // passes lets the second pass reclaim objects that finalizers released.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            //解决工程未释放完毕，工程窗口还存在
            SetSelectedStatus(ribbonMenuRecentProject, false);
        }

        //子窗口激活
        private void ChildForm_Activated(object sender, EventArgs e)
        {
            // When a project budget window is activated, the shared
            // QuantityEditCommon.ResourceManage is pointed at that window's resource control, and
            // the window refreshes its project and bill view, so quantity editing works on the
            // window in front.
            Form form = sender as Form;
            if (form != null && form.Name.Equals("FormProjectBudget"))
            {
                FormProjectBudget presentChild = sender as FormProjectBudget;
                if (presentChild != null)
                {
                    QuantityEditCommon.ResourceManage = presentChild.ucResource;
                    presentChild.ActivatedProject();
                    presentChild.UpdateBillView();
                }
            }
        }

        private void ribbonMenuSelectWindowButton_Click(object sender, EventArgs e)
        {
            // Activates the first MDI child whose Text equals the button text exactly, comparing
            // case-sensitively. Nothing happens when no child matches.
            RibbonButton rif = (RibbonButton)sender;
            if (null == rif) { return; }

            string strChildText = rif.Text;
            for (int i = 0; i < MdiChildren.Length; i++)
            {
                if (MdiChildren[i].Text == strChildText)
                {
                    MdiChildren[i].Activate();
                    return;
                }
            }
        }

        /// <summary>
        /// Recent entries carry full file paths. An open window with that title is activated.
        /// Otherwise the file must still exist; it is marked with the tick icon and opened as a
        /// batch or a single project, chosen by its extension.
        /// </summary>
        private void ribbonMenuRecentProjectButton_Click(object sender, EventArgs e)
        {
            RibbonButton rif = (RibbonButton)sender;
            if (null == rif) { return; }

            bool bHasOpenFile = false;
            string strChildText = rif.Text;
            for (int i = 0; i < MdiChildren.Length; i++)
            {
                if (MdiChildren[i].Text == strChildText)
                {
                    MdiChildren[i].Activate();
                    bHasOpenFile = true;
                    break;
                }
            }
            if (!bHasOpenFile)
            {

                if (!File.Exists(strChildText))
                {
                    //不存在提示
                    PopMessage.PopupMessage(strChildText + "不存在，确认是否被删除或改名！");
                    return;
                }
                rif.SmallImage = (Bitmap)SystemPath.ImageList1616.Images["16-16-ok.png"];
                if (strChildText.EndsWith(SystemPath.BATCH_PROJECT_FILE_TYPE))
                {
                    OpenBatchProjectFile(strChildText);
                }
                else
                {
                    OpenProjectFile(strChildText);
                }
                UpdateSelectWindow();
            }
        }


        //最近工程菜单下拉
        private void ribbonMenuRecentProject_DropDown(object sender, EventArgs e)
        {
            LoadRecentProject();
            UpdateSelectWindow();
        }

        //取费模板按钮
        private void ribbonButtonFee_Click(object sender, EventArgs e)
        {
            // Template editors are plain ribbon forms hosting one docked user control. The caption
            // is set twice: the final Text is the template path, which AddChildForm and
            // CheckExistingForm use as the key, so a second click on the same template only
            // activates the open editor.
            if (!CheckMdiChildFormCount()) { return; } 
            C1RibbonForm formLib = new C1RibbonForm();
            formLib.Icon = SystemPath.FormIcon;
            formLib.Text = "取费模板设置";
            UserControlFeeCollectList ucFeeLib = new UserControlFeeCollectList();
            ucFeeLib.Dock = DockStyle.Fill;
            formLib.Controls.Add(ucFeeLib);
            formLib.Text = SystemPath.CollectFeeTableTemplatePath;
            AddChildForm(formLib);
        }

        //Excel库模板按钮:
        private void ribbonButtonExcel_Click(object sender, EventArgs e)
        {
            // Same pattern as ribbonButtonFee_Click, with the window keyed by
            // SystemPath.ExcelLibPath.
            if (!CheckMdiChildFormCount()) { return; }
            C1RibbonForm formLib = new C1RibbonForm();
            formLib.Icon = SystemPath.FormIcon;
            formLib.Text = "Excel库模板设置";
            UserControlExcelLibTemplate ucOtherFee = new UserControlExcelLibTemplate();
            ucOtherFee.Dock = DockStyle.Fill;
            formLib.Controls.Add(ucOtherFee);
            formLib.Text = SystemPath.ExcelLibPath;
            AddChildForm(formLib);
        }

        //绘制主窗体的背景
        private void publicForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Paints a vertical gradient over the sender's client area through
            // ColorStyle.SetBackground.
            Form form = sender as Form;
            ColorStyle.SetBackground(form.ClientRectangle, System.Drawing.Drawing2D.LinearGradientMode.Vertical, e);
        }

        //其他费用表模板:
        private void ribbonButtonOtherFee_Click(object sender, EventArgs e)
        {
            // Same pattern as ribbonButtonFee_Click, with the window keyed by
            // SystemPath.OtherFeeTableTemplatePath.
            if (!CheckMdiChildFormCount()) { return; }
            C1RibbonForm formLib = new C1RibbonForm();
            formLib.Icon = SystemPath.FormIcon;
            formLib.Text = "其他费用模板设置";
            UserControlOtherFeeList ucOtherFee = new UserControlOtherFeeList();
            ucOtherFee.Dock = DockStyle.Fill;
            formLib.Controls.Add(ucOtherFee);
            formLib.Text = SystemPath.OtherFeeTableTemplatePath;
            AddChildForm(formLib);
        }
        //总算表模板:
        private void ribbonButtonTotalFee_Click(object sender, EventArgs e)
        {
            // Same pattern as ribbonButtonFee_Click, with the window keyed by
            // SystemPath.TotalFeeTableTemplatePath.
            if (!CheckMdiChildFormCount()) { return; }
            C1RibbonForm formLib = new C1RibbonForm();
            formLib.Icon = SystemPath.FormIcon;
            formLib.Text = "总算表模板设置";
            UserControlTotalPriceMain ucOtherFee = new UserControlTotalPriceMain();
            ucOtherFee.Dock = DockStyle.Fill;
            formLib.Controls.Add(ucOtherFee);
            formLib.Text = SystemPath.TotalFeeTableTemplatePath;
            AddChildForm(formLib);
        }

        //辅材年价差系数模板
        private void ribbonButtonStuffRate_Click(object sender, EventArgs e)
        {
            // Same pattern as ribbonButtonFee_Click, with the window keyed by
            // SystemPath.AdjustRateTemplatePath.
            if (!CheckMdiChildFormCount()) { return; }
            C1RibbonForm formLib = new C1RibbonForm();
            formLib.Icon = SystemPath.FormIcon;
            formLib.Text = "辅材调整系数设置";
            UserControlAdjustRateTemplate adjustRate = new UserControlAdjustRateTemplate();
            adjustRate.Dock = DockStyle.Fill;
            formLib.Controls.Add(adjustRate);
            formLib.Text = SystemPath.AdjustRateTemplatePath;
            AddChildForm(formLib);
        }

        //处理//控件关闭的事件
        private void form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Asks whether to save a child window as it closes. The first top-level control
            // implementing INotify decides whether anything is modified; windows without one, or
            // with nothing modified, close silently.
            Form form = sender as Form;
            if (form == null || form.Controls == null || form.Controls.Count == 0) { return; }
            INotify iNotify = null;
            foreach (Control ucLib in form.Controls)
            {
                iNotify = ucLib as INotify;
                if (iNotify != null)
                {
                    break;
                }
            }
            if (iNotify == null || !iNotify.IsModified())
            {
                return;
            }
            // When the close comes from the MDI parent closing, no prompt is shown here.
            if (e.CloseReason != CloseReason.MdiFormClosing)
            {
                // Yes posts a save event keyed by the window text and lets the close go on. No
                // closes without saving. Cancel keeps the window open.
                switch (MessageBoxExtend.Show(form.Text + "被关闭！是否保存？",
                    "保存提示", true))
                {
                    case DialogResult.Yes:
                        TransferEntity.PostSaveEvent(form.Text);
                        e.Cancel = false;
                        this.DialogResult = DialogResult.Yes;
                        break;
                    case DialogResult.No:
                        e.Cancel = false;
                        this.DialogResult = DialogResult.No;
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        this.DialogResult = DialogResult.Cancel;
                        break;
                }
            }

        }

        //配网设置
        private void ribbonButtonDistribute_Click(object sender, EventArgs e)
        {

            // Opens the distribution-network settings dialog modally; FormMain_Load attaches this
            // handler.
            FormSystemConfig configWin = new FormSystemConfig();

            configWin.ShowDialog();
        }

        //技改检修设置
        private void ribbonButtonMaintenance_Click(object sender, EventArgs e)
        {
            FormSystemConfig4ImpMain configWin = new FormSystemConfig4ImpMain();

            configWin.ShowDialog();
        }

        //导入模版工程
        private void ribbonButtonImportProject_Click(object sender, EventArgs e)
        {
            // Lists the project templates under SystemPath.ProjectTemplatePath. The dialog also
            // receives the upper-cased paths of every loaded project, without duplicates, as the
            // files in use.
            if (!CheckMdiChildFormCount()) { return; } 
            string strDefaultPath = SystemPath.ProjectTemplatePath;
            FormFileList listFileManager = new FormFileList(strDefaultPath,
                SystemPath.PROJCET_FILE_FILTER, "自定义模板");
            listFileManager.IsEdit = true;
            List<string> UsingFilePath = new List<string>();
            foreach (ProjectEntity pe in ProjectEntityManager.ProjectList)
            {
                if (!UsingFilePath.Contains(pe.BaseInfo.FilePath.ToUpper()))
                    UsingFilePath.Add(pe.BaseInfo.FilePath.ToUpper());
            }
            listFileManager.UsingFilePath = UsingFilePath;

            listFileManager.ShowDialog();
            DialogResult result = listFileManager.DialogResult;
            if (DialogResult.OK == listFileManager.DialogResult)
            {
                strDefaultPath = listFileManager.FilePath;

                // A template that is already open is activated and reported instead of being
                // loaded twice.
                if (CheckExistingForm(strDefaultPath))
                {
                    PopMessage.PopupMessage("工程模板已经打开！");
                    return;
                }
                listFileManager.Close();
                IReportHandle report = new ReportDataManager();
                try
                {
                    ProgressBarExtend.Show(true);
                    ProgressBarExtend.UpdateStatus(100, 10, "初始化工程实体", true);
                    // The template is loaded through ProjectEntityManager.OpenProject and shown as
                    // an ordinary budget window. An EDE project needs the EDE bit in the lock
                    // type.
                    ProjectEntity pe = ProjectEntityManager.OpenProject(strDefaultPath, report, true, true, true);
                    if (pe == null) return;
                    DogType dogType = Verify.getDogType();
                    if (pe.BaseInfo.SoftType == SoftType.PROJECT_EDE && (!((dogType & DogType.EDE) == DogType.EDE)))
                    {
                        PopMessage.PopupMessage("请插入相应工程类型的软件锁！");
                        ProgressBarExtend.Hide();
                        return;
                    }
                    AddChildForm(new FormProjectBudget(pe));
                }
                catch (Exception ex)
                {
                    ProgressBarExtend.Hide();
                    PopMessage.WriteLog(ex);
                }
            }
        }

        /// <summary>
        /// Derives the user template folder from the active project's ProjectModelPath. It returns
        /// null when there is no active project or the model path is blank. A path ending in the
        /// project extension or the inner file type is cut to its directory. A trailing '默认模板' is
        /// then swapped for '自定义模板', so C:\T\默认模板\a plus the extension gives C:\T\自定义模板. Any other
        /// directory gets '\自定义模板' appended. The folder is created when missing.
        /// </summary>
        private string GetCurrentProjectModelPath()
        {
            if (ProjectEntityManager.ActiveProject == null
                || ProjectEntityManager.ActiveProject.BaseInfo.ProjectModelPath == null
                || ProjectEntityManager.ActiveProject.BaseInfo.ProjectModelPath.Trim().Equals(string.Empty))
            {
                return null;
            }
            string dirPath = ProjectEntityManager.ActiveProject.BaseInfo.ProjectModelPath;

            if (dirPath.EndsWith(ProjectEntityManager.GetProjectFileExtendType(
                ProjectEntityManager.ActiveProject)) ||
                dirPath.EndsWith(SystemPath.PROJECT_INNER_FILE_TYPE)) {
                dirPath = Path.GetDirectoryName(dirPath);    
            }
            if (dirPath.EndsWith("默认模板")) { dirPath = dirPath.Replace("默认模板", "自定义模板"); }
            else { dirPath = dirPath + "\\自定义模板"; }
            if (!Directory.Exists(dirPath)) Directory.CreateDirectory(dirPath);
            return dirPath;
        }
        //导出模版工程
        private void ribbonButtonExportProject_Click(object sender, EventArgs e)
        {
            // Saves the active project as a template file, named by the user, in the folder from
            // GetCurrentProjectModelPath.
            string dirPath = GetCurrentProjectModelPath();
            if (dirPath == null)
            {
                PopMessage.PopupMessage("没有工程，无法导出为模板！");
                return;
            }
            FormInput input = new FormInput("导出模板", "请输入工程模板名称:", "工程模板", false);
            if (DialogResult.OK == input.ShowDialog(this))
            {
                string strFileName = input.GetText();
                // A blank name cancels silently, and a name longer than 100 characters is refused.
                // The active project's extension is then appended, so '线路A' becomes '线路A' plus
                // that extension.
                if (strFileName.Trim().Equals(string.Empty))
                {
                    return;
                }
                if (strFileName.Length > 100)
                {
                    PopMessage.PopupMessage("模板名称长度过长！请重新输入！");
                    return;
                }
                strFileName += ProjectEntityManager.GetProjectFileExtendType(ProjectEntityManager.ActiveProject);
                dirPath = dirPath + "\\" + strFileName;
                if (File.Exists(dirPath))
                {
                    // An existing template file is overwritten only after the user confirms.
                    if (DialogResult.Yes == MessageBoxExtend.Show("模板文件" + dirPath + "已经存在！是否覆盖？", "导出提示", false))
                    {
                        ProjectEntityManager.SaveProject(ProjectEntityManager.ActiveProject, dirPath, true);
                    }
                    else { return; }
                }
                else ProjectEntityManager.SaveProject(ProjectEntityManager.ActiveProject, dirPath, true);

            }
        }

        //保存工程
        private void ribbonButtonSaveProject_Click(object sender, EventArgs e)
        {
            // Save does one of two things. A project whose FilePath starts with its
            // ProjectModelPath was opened from a template, so it is saved as a new project at a
            // location picked in a dialog. Any other window, project or not, gets a save event
            // keyed by its text.
            if (null == ActiveMdiChild) { return; }

            ProjectEntity pe = ProjectEntityManager.ActiveProject;

            //默认工程一定会转换
            if (pe!=null && !string.IsNullOrEmpty(pe.BaseInfo.ProjectModelPath) && pe.BaseInfo.FilePath.StartsWith(pe.BaseInfo.ProjectModelPath))
            {
                SaveFileDialog saveDialog = new SaveFileDialog();
                string type = string.Empty;
                if (pe.BaseInfo.SoftType == SoftType.PROJECT_EDE)
                {
                    // The starting folder under UserProjectPath depends on the soft type: '配网\'
                    // plus the project mode name for EDE projects, the type and subtype names for
                    // IMPMAIN projects, and no subfolder otherwise.
                    type = "配网\\" +
                        CommonFunctions.GetProjectMode(pe.BaseInfo.ProjectMode);
                }
                else if (pe.BaseInfo.SoftType == SoftType.PROJECT_IMPMAIN)
                {
                    type = CommonFunctions.GetProjectSubSoftType(pe.BaseInfo.ProjectPropertyInfo.ProjectType) +
                     "\\" + CommonFunctions.GetSubProjectType(pe.BaseInfo.ProjectPropertyInfo.SubProjectType);
                }

                string strFileExtend = ProjectEntityManager.GetProjectFileExtendType(pe);

                saveDialog.InitialDirectory = SystemPath.UserProjectPath + type;
                saveDialog.FileName = pe.BaseInfo.ProjectPropertyInfo.ProjectName;
                saveDialog.Filter = "工程文件(*" + strFileExtend + ")|*" + strFileExtend;
                saveDialog.FilterIndex = 2;
                saveDialog.Title = "将模板保存为工程";
                saveDialog.RestoreDirectory = true;
                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    string strSaveFilePath = saveDialog.FileName;
                    //工程的另存为是不允许覆盖的
                    pe.BaseInfo.ProjectModelPath = pe.BaseInfo.FilePath;
                    // ProjectModelPath now holds the template path the window was opened from. The
                    // window-menu entry and the MDI child still show that old path, so both are
                    // renamed to the new file before saving.
                    pe.BaseInfo.FilePath = CommonFunctions.FormatPath(strSaveFilePath);
                    //更新当前工程的FilePath
                    RibbonItemCollection ric = ribbonMenuSelectWindow.Items;
                    if (ric.Count > 0)
                    {
                        foreach (RibbonButton ritem in ric)
                        {
                            if (pe.BaseInfo.ProjectModelPath.Equals(ritem.Text))
                            {
                                ritem.Text = strSaveFilePath;
                                break;
                            }
                        }
                    }
                    int i;
                    for (i = 0; i < MdiChildren.Length; i++)
                    {
                        if (MdiChildren[i].Text == pe.BaseInfo.ProjectModelPath)
                        {
                            MdiChildren[i].Text = strSaveFilePath;
                            break;
                        }
                    }
                    // After saving, IsEdit is cleared so the project counts as unmodified.
                    ProjectEntityManager.SaveProject(ProjectEntityManager.ActiveProject, strSaveFilePath, true);
                    ProjectEntityManager.ActiveProject.IsEdit = false;
                }
            }
            else
            {
                // The owner of the window does the saving when the event arrives; the recent menu
                // is rebuilt afterwards.
                TransferEntity.PostSaveEvent(ActiveMdiChild.Text);
                LoadRecentProject();
            }
            
        }

        //工程另保存
        private void ribbonButtonSaveAsProject_Click(object sender, EventArgs e)
        {
            // Needs an active project. The dialog suggests the project name without its extension,
            // and SaveAsProject does the rest.
            if (null == ProjectEntityManager.ActiveProject)
            {
                PopMessage.PopupMessage("没有活动工程，无法另存！");
                return;
            }

            string strFileExtend = ProjectEntityManager.GetProjectFileExtendType(ProjectEntityManager.ActiveProject);

            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.Filter = "工程文件(*" + strFileExtend + ")|*" + strFileExtend;
            saveDialog.FilterIndex = 2;
            saveDialog.Title = "工程另存为";
            saveDialog.RestoreDirectory = true;
            saveDialog.FileName = Path.GetFileNameWithoutExtension(ProjectEntityManager.ActiveProject.BaseInfo.ProjectPropertyInfo.ProjectName);
            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                string strSaveFilePath = saveDialog.FileName;
                SaveAsProject(strSaveFilePath, strFileExtend);
            }
        }


        //保存工程
        //fileName 包括扩展名
        //fileExtend 扩展名
        private bool SaveAsProject(string fileName, string fileExtend)
        {
            // Saves the active project under a new file and moves the open session onto that file.
            try
            {
                // The extension is appended only when the name has a dot but does not contain the
                // extension. With '.ext', 'job.v2' becomes 'job.v2.ext', while 'job' stays 'job'.
                if (fileName.Contains('.') && !fileName.Contains(fileExtend))
                {
                    fileName += fileExtend;
                }
                // Line breaks are stripped from the name.
                fileName = fileName.Replace(Environment.NewLine, "").Replace('\n'.ToString(), "").Replace('\r'.ToString(), "");
                // Saving over a file that is loaded in ProjectEntityManager is refused, and the
                // method returns false.
                if (ProjectEntityManager.FindProject(fileName) != null)
                {
                    PopMessage.PopupMessage(fileName + "工程文件已经打开，不允许覆盖!");
                    return false;
                }
                IniClass.INIClass ini = new IniClass.INIClass(SystemPath.ApplicationPath + "\\system.ini");
                string autoSave = ini.IniReadValue("ProjectParameter", "AutoReplaceFileName");
                // With ProjectParameter/AutoReplaceFileName set to "1", the project name follows
                // the file name, so D:\P\Line2.ext renames the project to 'Line2'. The same flag
                // sends a ReloadProjectName update further down.
                if (autoSave != null && autoSave.Equals("1"))
                {
                    ProjectEntityManager.ActiveProject.BaseInfo.ProjectPropertyInfo.ProjectName = Path.GetFileNameWithoutExtension(fileName);
                }
                ProjectEntityManager.SaveProject(ProjectEntityManager.ActiveProject, fileName, true);
                ProjectEntityManager.ActiveProject.BaseInfo.NewFilePath = CommonFunctions.FormatPath(fileName);

                // The rename message carries only the file name. FilePath still holds the old path
                // at this point, and FormMain_UpdateStatusBarEvent finds the windows to rename by
                // that path.
                PopMessage.PostMessageEvent("UpdateProjectName:" + Path.GetFileNameWithoutExtension(fileName) + Path.GetExtension(fileName));
                if (autoSave != null && autoSave.Equals("1"))
                {
                    PopMessage.UpdateMessageEvent("ReloadProjectName:" + Path.GetFileNameWithoutExtension(fileName) + Path.GetExtension(fileName));
                }
                // FilePath and TempFilePath both move to the new file, and the report archive is
                // pointed at it when that file exists.
                ProjectEntityManager.ActiveProject.BaseInfo.FilePath = CommonFunctions.FormatPath(ProjectEntityManager.ActiveProject.BaseInfo.NewFilePath);

                ProjectEntityManager.ActiveProject.BaseInfo.TempFilePath = CommonFunctions.FormatPath(ProjectEntityManager.ActiveProject.BaseInfo.NewFilePath);
                ReportDataManager report = ProjectEntityManager.ActiveProject.ReportRoot as ReportDataManager;
                if (report != null && File.Exists(ProjectEntityManager.ActiveProject.BaseInfo.TempFilePath))
                {
                    report.ZipFile.CompressFileName = ProjectEntityManager.ActiveProject.BaseInfo.TempFilePath;
                }
                //替换报表封面的工程名称
                CoverEntity ce = ProjectEntityManager.ActiveProject.CoverList.Find(p => p.Name.Equals("工程名称"));
                // The report cover entry named '工程名称' takes the current project name, so the cover
                // follows a rename.
                if (null != ce)
                {
                    ce.Rate = ProjectEntityManager.ActiveProject.BaseInfo.ProjectPropertyInfo.ProjectName;
                }
                ProjectEntityManager.ActiveProject.IsEdit = false;
                return true;
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported as false.
                PopMessage.WriteLog(ex);
                return false;
            }
        }

        //打开工程
        private void ribbonButtonOpenProject_Click(object sender, EventArgs e)
        {
            // With the batch feature, the dialog filter also offers batch files. The chosen folder
            // is remembered in SystemPath.OpenProjectDir for the next dialog.
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.InitialDirectory = SystemPath.OpenProjectDir;
            if (GlobalVariables.GetFeatures(Features.BatchCreatProject))
            {
                fileDialog.Filter = "工程文件(" + SystemPath.BATH_PROJCET_FILE_FILTER +
                    ")|" + SystemPath.BATH_PROJCET_FILE_FILTER;
            }
            else
            {
                fileDialog.Filter = "工程文件(" + SystemPath.PROJCET_FILE_FILTER +
                    ")|" + SystemPath.PROJCET_FILE_FILTER;
            }
            fileDialog.RestoreDirectory = true;
            fileDialog.FilterIndex = 1;
            string strFilePath = string.Empty;

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                strFilePath = fileDialog.FileName;
                FileInfo fileInfo = new FileInfo(strFilePath);
                SystemPath.OpenProjectDir = fileInfo.DirectoryName;
            }
            if (strFilePath == string.Empty)
            {
                return;
            }
            // An already open file is activated and reported instead of being loaded again.
            if (CheckExistingForm(strFilePath))
            {
                string fileName = Path.GetFileNameWithoutExtension(strFilePath);
                PopMessage.PopupMessage(fileName + "文件已经打开！");
                return;
            }          
            // Old-format bill files are renamed without the marker prefix, then converted by
            // FileAutoConvertForm. The source is renamed back with the prefix afterwards so it is
            // not converted again; a prefixed file left by an earlier upgrade is kept, and the
            // source then keeps its name.
            if (strFilePath.EndsWith(SystemPath.OLD_DISTRIBUTION_BILL_FILE_TYPE))
            {
                //字符串strFilePath
                string filePath = strFilePath;
                // filePath keeps the name as picked, and filePath1 is the same path without the
                // '旧版本工程-' prefix. The move happens only when the picked file has the prefix and
                // no unprefixed file exists: picking 旧版本工程-A with no A present renames it to A.
                string filePath1 = Path.GetDirectoryName(strFilePath) + "\\"+ Path.GetFileName(strFilePath).Replace("旧版本工程-", "");
                //重命名
                if (!File.Exists(filePath1) && Path.GetFileName(strFilePath).StartsWith("旧版本工程-"))
                {
                    File.Move(strFilePath, filePath1);
                }
                strFilePath = filePath1;
                //显示工程更改文件形成窗体
                DateTime bTime = DateTime.Now;
                string filePath2 = strFilePath;
                filePath2 = filePath2.Trim();
                FileAutoConvertForm fileConverter = new FileAutoConvertForm(filePath2, filePath);
                fileConverter.ShowDialog();
                fileConverter.Hide();
                //替换字符串
                string fileName1 = Path.GetDirectoryName(strFilePath) + "\\" + Path.GetFileNameWithoutExtension(strFilePath) + SystemPath.DISTRIBUTION_BILL_FILE_TYPE;
                // The converted file has the same directory and name with
                // DISTRIBUTION_BILL_FILE_TYPE. If it is absent, the conversion did not produce it
                // and nothing opens.
                if (!File.Exists(fileName1)) 
                {
                    PopMessage.PopupMessage("工程未执行升级，无法打开工程文件:" + strFilePath);
                    return;
                }               
                try
                {
                    if (!File.Exists(Path.GetDirectoryName(strFilePath) + "\\旧版本工程-" + Path.GetFileName(strFilePath)))
                    {
                        File.Move(strFilePath, Path.GetDirectoryName(strFilePath) + "\\旧版本工程-" + Path.GetFileName(strFilePath));
                    }
                }
                catch (Exception ex)
                {
                    PopMessage.PopupMessage("无法将" + strFilePath + "重命名为" + Path.GetDirectoryName(strFilePath) + "\\旧版本工程-" + Path.GetFileName(strFilePath));
                    PopMessage.WriteLog(ex.Message);
                    return;
                }
                if (File.Exists(fileName1))
                {
                    strFilePath = fileName1;
                    FileInfo fName2 = new FileInfo(strFilePath);
                    // bTime was taken before the converter ran. A converted file last written
                    // before that comes from an earlier upgrade, so the user must confirm before
                    // it is opened.
                    if (fName2.LastWriteTime < bTime)
                    {
                        if (DialogResult.Yes == MessageBoxExtend.Show("工程未重新升级，是否打开之前升级过的工程文件:" + strFilePath, "提示", false))
                        {
                            
                        }
                        else { return; }
                    }
                }

            }           
            // Files are dispatched by extension: ration and bill files open as projects, batch
            // files as batch windows, and anything else is rejected with a message.
            string strType = Path.GetExtension(strFilePath);
            if (strType.Equals(SystemPath.DISTRIBUTION_RATION_FILE_TYPE)
                || strType.Equals(SystemPath.DISTRIBUTION_BILL_FILE_TYPE))
            {
                OpenProjectFile(strFilePath);
            }
            else if (strType.Equals(SystemPath.BATCH_PROJECT_FILE_TYPE))
            {
                OpenBatchProjectFile(strFilePath);
            }
            else
            {
                PopMessage.PopupMessage("打开工程失败，无法识别文件：" + strFilePath + "！");
            }

        }

        //直接打开文件
        //strFilePath为文件的全路径
        private void OpenBatchProjectFile(string filePath)
        {
            // Opens a batch file in a batch window after the window-limit and already-open checks.
            // An EDE batch needs the EDE bit in the lock type, and the file is backed up before
            // the window appears.
            if (!CheckMdiChildFormCount()) { return; }            
            if (CheckExistingForm(filePath)) { return; }
            ProgressBarExtend.Show(true);
            ProgressBarExtend.UpdateStatus(100, 10, "初始化批次工程文件实体", true);
            try
            {
                //打开批次文件，只读入基本信息，造价数据，其余工程资源文件延后读入
                ProgressBarExtend.UpdateStatus(100, 30, "加载批次文件基本信息数据", true);
                BatchProject batchProje = BatchProjectManager.OpenBatchProject(filePath);
                ProgressBarExtend.UpdateStatus(100, 90, "加载批次文件物资信息数据", true);
                DogType dogType = Verify.getDogType();
                if (batchProje.CreateInfo.SoftType == SoftType.PROJECT_EDE && (!((dogType & DogType.EDE) == DogType.EDE)))
                {
                    PopMessage.PopupMessage("请插入相应工程类型的软件锁！");
                    ProgressBarExtend.Hide();
                    return;
                }
                //当打开批次工程后，需要将批次文件备份一份，以免在批次框中误删除，无法恢复
                BackUpBatchProject(filePath);
                AddChildForm(new FormProjectBatchView(batchProje));
            }
            catch (Exception ex)
            {
                ProgressBarExtend.UpdateStatus(100, 100, "批次工程文件已打开", true);
                ProgressBarExtend.Hide();
                PopMessage.WriteLog(ex);
            }
        }
        /// <summary>
        /// Wraps the single path in a list for CommonFunctions.BackupProject.
        /// </summary>
        public void BackUpBatchProject(string filePath)
        {
            List<string> listFullPath = new List<string>();
            listFullPath.Add(filePath);
            CommonFunctions.BackupProject(listFullPath);
        }
        /// <summary>
        /// Same flow for single projects. CheckOpenProjectEnable returns an empty string when the
        /// file may be opened, and a message to show otherwise.
        /// </summary>
        private void OpenProjectFile(string filePath)
        {
            if (!CheckMdiChildFormCount()) { return; }            
            if (CheckExistingForm(filePath)) { return; }
            string result = ProjectEntityManager.CheckOpenProjectEnable(filePath, true);
            if (result != "")
            {
                PopMessage.PopupMessage(result);
                return;
            }
            IReportHandle report = new ReportDataManager();
            ProgressBarExtend.Show(true);
            ProgressBarExtend.UpdateStatus(100, 10, "初始化工程实体", true);
            try
            {
                ProjectEntity pe = ProjectEntityManager.OpenProject(filePath, report, true, true, true);
                DogType dogType = Verify.getDogType();
                if (pe.BaseInfo.SoftType == SoftType.PROJECT_EDE && (!((dogType & DogType.EDE) == DogType.EDE)))
                {
                    PopMessage.PopupMessage("请插入相应工程类型的软件锁！");
                    ProgressBarExtend.Hide();
                    return;
                }
 
                AddChildForm(new FormProjectBudget(pe));
            }
            catch (Exception ex)
            {
                // On failure the progress bar is completed and hidden, and the error is only
                // logged.
                ProgressBarExtend.UpdateStatus(100, 100, "工程已打开", true);
                ProgressBarExtend.Hide();           
                PopMessage.WriteLog(ex);
            }
        }

        //处理状态栏工程名称的信息
        private void FormMain_UpdateStatusBarEvent(string msg)
        {

            // Null or empty messages are ignored, and only 'UpdateProjectName:' messages with an
            // active project are handled. With NewFilePath D:\P\B.ext and message
            // 'UpdateProjectName:B.ext', the new path is D:\P\B.ext. If it differs from FilePath,
            // the MDI child and the window-menu entry titled with the old path take the new one.
            if (msg == null || msg == string.Empty)
            { }
            else if (msg.StartsWith("UpdateProjectName:")
                && ProjectEntityManager.ActiveProject != null)
            {

                //更新工程
                string filePath =
                    Path.GetFullPath(Path.GetDirectoryName(
                    ProjectEntityManager.ActiveProject.BaseInfo.NewFilePath) +
                    "\\" + msg.Replace("UpdateProjectName:", ""));
                if (!ProjectEntityManager.ActiveProject.BaseInfo.FilePath.Equals(filePath))
                {
                    //更改可操作界面的属性
                    string strFameName = ProjectEntityManager.ActiveProject.BaseInfo.FilePath;
                    int i;
                    for (i = 0; i < MdiChildren.Length; i++)
                    {
                        if (MdiChildren[i].Text == strFameName)
                        {
                            MdiChildren[i].Text = filePath;
                            break;
                        }
                    }
                    //更改下拉菜单保存的信息
                    RibbonItemCollection ric = ribbonMenuSelectWindow.Items;
                    // With an empty window menu the method returns before FilePath and the report
                    // archive are updated.
                    if (0 == ric.Count) { return; }
                    foreach (RibbonButton ritem in ric)
                    {
                        if (strFameName.Equals(ritem.Text))
                        {
                            ritem.Text = filePath;
                            break;
                        }
                    }
                    ProjectEntityManager.ActiveProject.BaseInfo.FilePath = CommonFunctions.FormatPath(filePath);

                    ReportDataManager report = ProjectEntityManager.ActiveProject.ReportRoot as ReportDataManager;
                    if (report != null && File.Exists(ProjectEntityManager.ActiveProject.BaseInfo.TempFilePath))
                    {
                        report.ZipFile.CompressFileName = ProjectEntityManager.ActiveProject.BaseInfo.TempFilePath;
                    }
                }
            }
        }

        //显示造价信息
        private void DisplayPrice()
        {
            // Fills the status-bar cost line once per timer tick, and only for a project window
            // showing its quantity-edit view; in every other case the line is cleared.
            if (ActiveMdiChild is FormProjectBudget)
            {
                FormProjectBudget child = ActiveMdiChild as FormProjectBudget;
                if (!child.IsQuantityEdit())
                {
                    statusLabelProjectCost.Text = string.Empty;
                }
                else
                {
                    ProjectEntity pe = ProjectEntityManager.ActiveProject;
                    if (pe == null) { statusLabelProjectCost.Text = string.Empty; return; }
                    string strData = "";
                    // The budget total appears for ration projects or when the budget or combined
                    // view is checked. The tender total appears only for bill projects with the
                    // tender or combined view checked.
                    if (pe.BaseInfo.ProjectMode == ProjectMode.RATION || ribbonCheckBoxDistBill.Checked || ribbonCheckBoxDistBillAll.Checked)
                    {
                        strData += "概预算总造价:" + pe.GetVariable("工程动态投资").ToString() + "  ";
                    }
                    if (pe.BaseInfo.ProjectMode == ProjectMode.BILL)
                    {
                        if (ribbonCheckBoxDistBillTrender.Checked || ribbonCheckBoxDistBillAll.Checked)
                        {
                            if (pe.TotalFeeTrenderTable == null || pe.TotalFeeTrenderTable.FeeEntity == null)
                            {
                                strData += "招投标总造价:0";
                            }
                            else
                            {
                                // The tender total is taken from the child named '合计', else from
                                // the last child, else shown as 0.
                                OtherFeeEntity ofe = pe.TotalFeeTrenderTable.FeeEntity.Children.Find(p => p.Name == "合计");
                                if (ofe == null && pe.TotalFeeTrenderTable.FeeEntity.Children.Count > 0)
                                {
                                    ofe = pe.TotalFeeTrenderTable.FeeEntity.Children.Last();
                                }
                                if (ofe == null)
                                {
                                    strData += "招投标总造价:0";
                                }
                                else
                                {
                                    strData = strData + "招投标总造价:" +
                                                             ofe.Totalprice.ToString();
                                }

                            }
                            strData += "  ";
                        }
                    }

                    // Labour, auxiliary material, machinery, main material and equipment are
                    // always appended after the totals, each read by name with GetProjectPara.
                    strData = strData + "其中，人工（含拆除）:" + pe.GetProjectPara("定额人工");
                    strData = strData + "  辅材:" + pe.GetProjectPara("定额材料");
                    strData = strData + "  机械:" + pe.GetProjectPara("定额机械");
                    strData = strData + "  主材:" + pe.GetProjectPara("主材费");
                    strData = strData + "  设备:" + pe.GetProjectPara("设备购置费");
                    statusLabelProjectCost.Text = strData;
                }
            }
            else
            {
                statusLabelProjectCost.Text = string.Empty;
            }
        }
        //定时任务
        private void timerSystem_Tick(object sender, EventArgs e)
        {
            // Runs every 1000 ms, the designer's interval, on the UI thread; its work is done in
            // the order below.
            DisplayPrice();

            //定时清理内存
            if (m_clearInterval++ == 30)
            {
                // The post-increment compares the old value, so memory is collected on the 31st
                // tick and every 31 ticks after that.
                m_clearInterval = 0;
                ClearMemory();
            }
            // Processes pending window messages before the lock check.
            Application.DoEvents();

            //10秒钟检查一次
            lock (GetType())
            {
                // m_DogCheckInterval starts at 8. Tick 1 sees 8, which is not above 8; tick 2 sees
                // 9 and checks. After the reset to 0, a check follows every tenth tick, about
                // every 10 s. No check starts here once the warning dialog has been shown.
                if (!m_showDogMsg && m_DogCheckInterval++ > 8)
                {
                    m_DogCheckInterval = 0;
                    CheckedSoftValidity();
                }
            }

            //检测文件管理器是否已经弹出显示项目管理菜单了
            if (m_bShowProjectList && 0 == MdiChildren.Length)
            {
                // The file manager opens only while no MDI child is open. The flag is cleared
                // first, so it opens once per request.
                m_bShowProjectList = false;
                ribbonButtonFileManage_Click(this, null);
            }
            //10秒钟显示一次快捷键
            if (m_shortcutKeyList.Count > 0 && m_ShortcutKeynterval++ > 10)
            {
                // A hint is posted every 12th tick, when the old counter value is above 10. With
                // nine hints the index wraps from 8 to 0, and because m_showIndex starts at 0 the
                // first rotation posts index 1.
                m_ShortcutKeynterval = 0;
                if (m_showIndex == m_shortcutKeyList.Count - 1) m_showIndex = 0;
                else m_showIndex++;
                PopMessage.PostMessageEvent(m_shortcutKeyList[m_showIndex]);
            }


            //主窗体状态更新
            FormMain_MdiChildActivate(null, null);

            // Auto-save runs last, after the ribbon state has been refreshed for this tick.
            AutoSaveProject();
        }

        //自动保存工程
        private void AutoSaveProject()
        {
            // Does nothing unless auto-save is on, a range is set and the interval is positive.
            // The counter is pre-incremented, so with AutoSaveInterval 5 a round runs on every
            // fifth call: calls 5, 10, 15 and so on.
            if (SystemPathConfig.IsAutoSave
                && CommonFunctions.IsNotBlank(SystemPathConfig.AutoSaveRange)
                && SystemPathConfig.AutoSaveInterval > 0)
            {
                if (++m_autoSaveInterval < SystemPathConfig.AutoSaveInterval)
                {
                    return;
                }
                m_autoSaveInterval = 0;
                // Only projects flagged IsBackup are copied to temp files, and the flag is cleared
                // so an unchanged project is not copied again. Any range value other than the two
                // shown does nothing.
                if (SystemPathConfig.AutoSaveRange.Equals("当前工程"))
                {
                    ProjectEntity pe = ProjectEntityManager.ActiveProject;
                    if (pe != null && pe.IsBackup)
                    {
                        TempProjectManager.AddTempFile(pe, pe.BaseInfo.FilePath);
                        pe.IsBackup = false;
                    }
                }
                else if (SystemPathConfig.AutoSaveRange.Equals("所有工程"))
                {
                    List<ProjectEntity> list = ProjectEntityManager.ProjectList;
                    foreach (ProjectEntity pe in list)
                    {
                        if (pe != null && pe.IsBackup)
                        {
                            TempProjectManager.AddTempFile(pe, pe.BaseInfo.FilePath);
                            pe.IsBackup = false;
                        }
                    }
                }
            }
        }

        //自定义设置
        private void ribbonButtonCustom_Click(object sender, EventArgs e)
        {
            // Settings dialog. On OK the active budget window, if there is one, reloads its
            // project with the new settings.
            FormCustomConfig configWin = new FormCustomConfig();
            if (DialogResult.OK == configWin.ShowDialog())
            {
                FormProjectBudget fpb = ActiveMdiChild as FormProjectBudget;
                if (fpb != null)
                {
                    fpb.RefreshProject();
                }
            }
        }

        //快捷键监护
        private void ribbonToggleButtonKeyInput_PressedChanged(object sender, EventArgs e)
        {
            // The key-input window is created on the first press, owned by this form and given the
            // special characters. Later presses only show or hide the same window.
            if (ribbonToggleButtonKeyInput.Pressed)
            {
                if (formKeyInput == null)
                {
                    formKeyInput = new FormKeyInput();
                    formKeyInput.FormParent = this;
                    formKeyInput.Owner = this;
                    formKeyInput.InitKey(m_strSpecialChar);
                }
                formKeyInput.Show();
            }
            else
            {
                formKeyInput.Hide();
            }
        }

        private void FormMain_Deactivate(object sender, EventArgs e)
        {
            Active = false;
        }

        private void FormMain_Activated(object sender, EventArgs e)
        {
            Active = false;
        }

        private void FormMain_MouseEnter(object sender, EventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// Releases the toggle and drops the window reference, so the next press builds a new
        /// key-input window.
        /// </summary>
        public void ResetButton()
        {
            ribbonToggleButtonKeyInput.Pressed = false;
            formKeyInput = null;

        }

        /// <summary>
        /// Starts FileConverter.exe from the application folder as a separate process, or reports
        /// that it is missing.
        /// </summary>
        private void ribbonButtonProjectUpdate_Click(object sender, EventArgs e)
        {
            //判定当前目录下是否存在工程转换工具
            if (!File.Exists(SystemPath.ApplicationPath + "\\FileConverter.exe"))
            {
                PopMessage.PopupMessage("未发现升级程序，请与软件厂家联系！");
                return;
            }
            else Process.Start(SystemPath.ApplicationPath + "\\FileConverter.exe");
        }

        private void ribbonButtonUpdateSoftWare_Click(object sender, EventArgs e)
        {
            AutoUpdate.ExecuteManualUpdate();
        }

        //定额成套批量分析
        private void ribbonButtonBatchAnalyze_Click(object sender, EventArgs e)
        {
        }

        //批次设置
        private void ribbonButtonBatchSetting_Click(object sender, EventArgs e)
        {
            // Opens the batch window as an MDI child. Errors from its constructor are logged, not
            // shown.
            try 
            {
                AddChildForm(new FormProjectBatch());
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }     
        }

        //工程卷册对比
        private void ribbonButtonCompare_Click(object sender, EventArgs e)
        {
            // The project comparison dialog is modal, owned by this form and kept out of the
            // taskbar.
            ProjectFileSelect project = new ProjectFileSelect();
            project.ShowInTaskbar = false;
            project.StartPosition = FormStartPosition.CenterScreen;
            project.ShowDialog(this);
        }

        private void ribbonButtonSearch_Click(object sender, EventArgs e)
        {
            // The search window is an MDI child whose events come back here: locating a quantity,
            // refreshing after an edit, and unloading the projects it loaded when it closes.
            FormSearchManager manager = new FormSearchManager();
            manager.FindQuantityEvent += new FormSearchManager.FindQuantityDelegate(FindQuantityRecordEvent);
            manager.FlushQuantityEvent += new FormSearchManager.FlushQuantityDelegate(FormMain_FlushQuantityRecordEvent);
            manager.FormCloseEvent += new FormSearchManager.FormDlgClose(RemoveSearchProject);
            AddChildForm(manager);
        }

        private void FormMain_FlushQuantityRecordEvent(SearchDetailResultEntity searchDetail)
        {
            // Refreshes only when the project is already open in a window (CheckExistingForm also
            // activates it) and that window shows the combined quantity-edit tab.
            if (searchDetail == null || searchDetail.Quantity == null || StringExtend.IsBlank(searchDetail.ProjectPath))
            {
                return;
            }
            if (!CheckExistingForm(searchDetail.ProjectPath)) { return; }
            FormProjectBudget presentChild = null;
            for (int i = 0; i < MdiChildren.Length; i++)
            {
                if (MdiChildren[i].Text == searchDetail.ProjectPath)
                {
                    MdiChildren[i].Activate();
                    presentChild = MdiChildren[i] as FormProjectBudget;
                    break;
                }
            }
            if (presentChild == null) { return; }
            //如果当前活动TabPage不是工程量编辑，就返回
            if (!presentChild.SlectTabIsCombinQuantityEdit())
            {
                return;
            }
            RefreshCurProject();
        }

        //批量删除处理
        private void RemoveProject(Object obj)
        {
            // obj must be a List<string> of paths. Projects without an open window are unloaded
            // from ProjectEntityManager. Open ones stay, and CheckExistingForm activates their
            // windows.
            List<string> list = (List<string>)obj;
            foreach (string path in list)
            {
                if (!CheckExistingForm(path))
                {
                    ProjectEntityManager.RemoveProjectByPath(path);
                }
            }
            GC.Collect();
        }

        //当搜索界面关闭后，移除在搜索界面中更改的工程
        private void RemoveSearchProject(Object obj, bool bSave)
        {
            // Called when the search window closes. When bSave is true the user is asked once, and
            // the answer covers every path. Each project that only the search loaded is saved to
            // its own path when the answer was Yes, then unloaded; projects with an open window
            // are kept.
            bool bNeedSave = false;
            if (bSave)
            {
                if (DialogResult.Yes == MessageBoxExtend.Show("是否保存更改的工程", "提示", false))
                {
                    bNeedSave = true;
                }
            }
            List<string> list = (List<string>)obj;
            foreach (string path in list)
            {
                if (!CheckExistingForm(path))
                {
                    if (bNeedSave)
                    {
                        ProjectEntity pe = ProjectEntityManager.FindProject(path);
                        if (null != pe)
                        {
                            ProjectEntityManager.SaveProject(pe, path, true);
                        }
                    }
                    ProjectEntityManager.RemoveProjectByPath(path);
                }
            }
            GC.Collect();
        }

        //定位到查询的工程量
        private void FindQuantityRecordEvent(SearchDetailResultEntity searchDetail, string formCaption, bool flush)
        {
            // Brings the project of a search hit to the front and asks its window to locate the
            // quantity. A project loaded by the search without a window gets a new budget window
            // first. Hits without a quantity or a path are rejected with a message.
            if (!CheckMdiChildFormCount()) { return; } 
            if (searchDetail == null || searchDetail.Quantity == null || StringExtend.IsBlank(searchDetail.ProjectPath))
            {
                PopMessage.PopupMessage("当前选中的不是工程量类型，无法进行定位，请重新选择！");
                return;
            }
            ProgressBarExtend.Show(true);
            ProgressBarExtend.UpdateStatus(100, 40, "正在定位工程量...", true);
            FormProjectBudget presentChild = null;
            if (CheckExistingForm(searchDetail.ProjectPath))
            {
                for (int i = 0; i < MdiChildren.Length; i++)
                {
                    if (MdiChildren[i].Text == searchDetail.ProjectPath)
                    {
                        MdiChildren[i].Activate();
                        presentChild = MdiChildren[i] as FormProjectBudget;
                        break;
                    }
                }
            }
            else
            {
                // A project that is not loaded in ProjectEntityManager is not read from disk here;
                // presentChild stays null and nothing is located.
                ProjectEntity pe = ProjectEntityManager.FindProject(searchDetail.ProjectPath);
                if (null != pe)
                {
                    presentChild = new FormProjectBudget(pe);
                    AddChildForm(presentChild);
                }
            }
            ProgressBarExtend.Hide();
            if (null != presentChild)
            {
                QuantityBaseEntity quantity = searchDetail.Quantity;
                presentChild.FindQuantityRecordEvent(quantity, formCaption, flush, null);
            }
        }

        //设置打开文件是不是需要再次输入密码
        private void ribbonButtonSetPasswrod_Click(object sender, EventArgs e)
        {
            // Edits the open password of the active project. A restricted project has its
            // authority written to the file at once with SaveAuthority. A read-write project is
            // only marked as edited, so the change is written with the next save.
            ProjectEntity pe = ProjectEntityManager.ActiveProject;
            if (pe == null) { return; }
            string strFileName = pe.BaseInfo.FilePath;
            FormSetPassWord formSetPassWord = new FormSetPassWord("设置工程打开密码", pe, true);
            formSetPassWord.ShowDialog();
            if (formSetPassWord.DialogResult == DialogResult.OK)
            {
                if (pe.Password.Authority != PasswordEntity.PassWordAuthorityType.READ_WRITE)
                {
                    ProjectEntityManager.SaveAuthority(
                    pe, strFileName, true);
                }
                else
                {
                    pe.IsEdit = true;
                }
                PopMessage.PopupMessage("密码修改成功!");
            }
        }

        //设置工程编辑权限
        private void ribbonButtonSetEditable_Click(object sender, EventArgs e)
        {
            // Switches the active project between READ_WRITE and restricted editing, and keeps the
            // button text in step.
            ProjectEntity pe = ProjectEntityManager.ActiveProject;
            if (pe == null) { return; }
            string strFileName = pe.BaseInfo.FilePath;

            if (pe.Password.Authority == PasswordEntity.PassWordAuthorityType.READ_WRITE)
            {
                //添加确认框，已经修改的工程需要先保存然后才能限制编辑，就算密码验证通过，也要保存一次
                if (pe.IsEdit)
                {
                    // A modified project must be saved through the Save handler before it can be
                    // restricted. Declining leaves it unrestricted.
                    if (MessageBoxExtend.Show("检测到当前工程已经被修改，限制工程前，首先要保存工程。是否要保存？", "操作确认", false) == DialogResult.Yes)
                    {
                        ribbonButtonSaveProject_Click(null, null);
                    }
                    else
                    { return; }
                }

                // On OK the authority becomes READ, the window refreshes and the authority is
                // written to the file right away.
                FormSetPassWord formSetPassWord = new FormSetPassWord("设置工程编辑密码", pe, false);
                if (formSetPassWord.ShowDialog() != DialogResult.OK) { return; }
                pe.Password.Authority = PasswordEntity.PassWordAuthorityType.READ;
                RefreshCurProject();
                ribbonButtonSetEditable.Text = "解除限制编辑";
                ProjectEntityManager.SaveAuthority(pe, strFileName, true);
                PopMessage.PopupMessage("工程已经被限制编辑！");
            }
            else
            {
                bool bPassWordRight = false;
                //先用工程保存密码保存，如果工程保存密码为空，则只要用户设置了权限密码
                //用户输入一次密码，就可以解除了
                if (pe.Password.SaveProjectPassword == "")
                {
                    bPassWordRight = true;
                }
                else
                {
                    // The trimmed input must equal SaveProjectPassword exactly. Closing the prompt
                    // without OK leaves the restriction in place. With no saved password, the
                    // restriction is lifted without any prompt.
                    FormInput fInput = new FormInput("验证密码", "请输入工程限制编辑密码！", "", '*');
                    DialogResult result = fInput.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        if (fInput.GetText().Trim() == pe.Password.SaveProjectPassword)
                        {
                            bPassWordRight = true;
                        }
                    }
                    else
                    {
                        return;
                    }
                }

                if (bPassWordRight)
                {
                    // Lifting the restriction is written to the file at once, as setting it is.
                    pe.Password.Authority = PasswordEntity.PassWordAuthorityType.READ_WRITE;

                    ribbonButtonSetEditable.Text = "限制编辑";
                    ProjectEntityManager.SaveAuthority(pe, strFileName, true);
                    PopMessage.PopupMessage("工程已经解除了编辑限制了！");
                    RefreshCurProject();
                }
                else
                {
                    PopMessage.PopupMessage("密码输入错误，验证失败。");
                }
            }

        }

        //刷新当前已经打开的工程
        private void RefreshCurProject()
        {
            FormProjectBudget presentChild = ActiveMdiChild as FormProjectBudget;
            if (presentChild != null)
            {
                presentChild.RefreshProject();
            }
        }

        //获取资源
        public object GetResourceByPath(string path)
        {
            // IResourceOwner lookup across the open windows. Each MDI child is asked itself first,
            // then its top-level controls and their descendants. The first non-null result wins,
            // and null means no window had the resource.
            GC.Collect();
            int i;
            for (i = 0; i < MdiChildren.Length; i++)
            {
                Form form = MdiChildren[i];
                if (form == null) { continue; }
                object o = null;
                IResourceOwner container = form as IResourceOwner;
                if (container != null)
                {
                    o = container.GetResourceByPath(path);
                    if (o != null) return o;
                }

                foreach (Control PromButton in form.Controls)
                {
                    if (FindResource(PromButton, path, out o))
                        return o;
                    if (FindChildControl(PromButton, path, out o))
                        return o;

                }
            }
            return null;
        }


        /// <summary>
        /// Depth-first walk over c's children: each child is asked first and then searched when it
        /// has children of its own. The scan of a control's children stops at the first child
        /// without children, so the siblings after it are not asked.
        /// </summary>
        private bool FindChildControl(Control c, string path, out object o)
        {
            o = null;
            foreach (Control pc in c.Controls)
            {
                if (FindResource(pc, path, out o)) return true;
                if (pc.HasChildren)
                {
                    if (FindChildControl(pc, path, out o))
                        return true;
                }
                else break;

            }
            return false;
        }

        /// <summary>
        /// True only when the control implements IResourceOwner and returns a non-null object for
        /// path.
        /// </summary>
        private bool FindResource(Control uc, string path, out object o)
        {
            o = null;
            IResourceOwner uiLib = uc as IResourceOwner;
            if (uiLib == null) return false;
            o = uiLib.GetResourceByPath(path);
            if (o != null) return true;
            return false;
        }

        /// <summary>
        /// 定额工程完成后，切换到下个阶段成为结算工程
        /// </summary>
        private void ribbonButtonBalance_Click(object sender, EventArgs e)
        {
            // Converts the active bill-mode budget project into a settlement project saved under a
            // new file. Projects that are already settlements or not in bill mode are refused, and
            // a modified project can be saved first.
            if (ActiveMdiChild is FormProjectBudget)
            {
                if (null == ProjectEntityManager.ActiveProject)
                {
                    PopMessage.PopupMessage("没有活动工程，无法另存！");
                    return;
                }
                if (ProjectEntityManager.ActiveProject.BaseInfo.IsSettlement)
                {
                    PopMessage.PopupMessage("当前工程为结算工程，无需转换");
                    return;
                }
                if (ProjectEntityManager.ActiveProject.BaseInfo.ProjectMode != ProjectMode.BILL)
                {
                    PopMessage.PopupMessage("目前只支持配网清单计价模式概预算工程转结算工程");
                    return;
                }
                if (ProjectEntityManager.ActiveProject.IsEdit)
                {
                    if (MessageBoxExtend.Show("检测到当前工程已经被修改，转换为结算工程前，是否保存原工程？", "操作确认", false) == DialogResult.Yes)
                    {
                        ribbonButtonSaveProject_Click(null, null);
                    }
                }
                string strFileExtend = ProjectEntityManager.GetProjectFileExtendType(ProjectEntityManager.ActiveProject);

                SaveFileDialog saveDialog = new SaveFileDialog();
                saveDialog.Filter = "工程文件(*" + strFileExtend + ")|*" + strFileExtend;
                saveDialog.FilterIndex = 2;
                saveDialog.Title = "结算工程保存位置";
                saveDialog.RestoreDirectory = true;
                // The suggested file name is the project name with the prefix '[结算工程]', in the
                // folder of the current file.
                saveDialog.FileName = "[结算工程]" + Path.GetFileNameWithoutExtension(ProjectEntityManager.ActiveProject.BaseInfo.ProjectPropertyInfo.ProjectName);
                saveDialog.InitialDirectory = Path.GetDirectoryName(ProjectEntityManager.ActiveProject.BaseInfo.FilePath);
                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    string strSaveFilePath = saveDialog.FileName;

                    // Uses the same extension rule as SaveAsProject to refuse a target file that
                    // is loaded in ProjectEntityManager.
                    if (CheckProjectOpen(strSaveFilePath, strFileExtend))
                    {
                        PopMessage.PopupMessage(strSaveFilePath + "同名工程文件已经打开，不允许覆盖!");
                        return;
                    }

                    FormProjectBudget presentChild = ActiveMdiChild as FormProjectBudget;
                    // IsSettlement is set before the window rebuilds its tabs and report.
                    // SaveAsProject then moves this session onto the new file; the original file
                    // is not written here.
                    ProjectEntityManager.ActiveProject.BaseInfo.IsSettlement = true;
                    if (presentChild != null)
                    {
                        presentChild.ChangeSettlementProject();
                        presentChild.HideSettlementTabPage();
                        presentChild.UpdateProjectReport();
                        presentChild.RefreshSettlementProject();
                        SaveAsProject(strSaveFilePath, strFileExtend);
                    }
                }
            }
            else
            {
                PopMessage.PopupMessage("当前工程活动窗口不是工程窗口！");
            }
        }

        //检查是否有相同名称的工程文件目前已经打开
        private bool CheckProjectOpen(string fileName, string fileExtend)
        {
            // With '.ext', 'a.b' is looked up as 'a.b.ext', while a name without a dot is looked
            // up as given.
            if (fileName.Contains('.') && !fileName.Contains(fileExtend))
            {
                fileName += fileExtend;
            }
            if (ProjectEntityManager.FindProject(fileName) != null)
            {
                return true;
            }
            return false;
        }

        private void c1RibbonTool_MouseEnter(object sender, EventArgs e)
        {
            // When the mouse enters the ribbon, ActivatedProjectEntity is called on the active
            // budget window before any ribbon command is clicked.
            if (ActiveMdiChild is FormProjectBudget)
            {
                FormProjectBudget child = ActiveMdiChild as FormProjectBudget;
                if (child != null)
                {
                    child.ActivatedProjectEntity();
                }
            }
        }

        private void ribbonCheckBoxDistBill_Click(object sender, EventArgs e)
        {
            // The three view boxes act as one choice. All are cleared, then the clicked one, found
            // by Name, is checked and saved to ProjectParameter/DisplayViewType as 1 (budget), 2
            // (tender) or 3 (both) and to SystemPathConfig. A sender that matches none leaves all
            // three unchecked and the ini unchanged.
            ribbonCheckBoxDistBill.Checked = false;
            ribbonCheckBoxDistBillTrender.Checked = false;
            ribbonCheckBoxDistBillAll.Checked = false;
            
            RibbonCheckBox thisRB = sender as RibbonCheckBox;
            if (thisRB == null)
                return;

            IniClass.INIClass ini = new IniClass.INIClass(SystemPath.ApplicationPath + "\\system.ini");
            if ("ribbonCheckBoxDistBill".Equals(thisRB.Name))
            {
                ribbonCheckBoxDistBill.Checked = true;
                ini.IniWriteValue("ProjectParameter", "DisplayViewType", "1");
                SystemPathConfig.DisplayViewType = DisplayViewType.DIST_BILL_VIEW;
            }
            else if ("ribbonCheckBoxDistBillTrender".Equals(thisRB.Name))
            {
                ribbonCheckBoxDistBillTrender.Checked = true;
                ini.IniWriteValue("ProjectParameter", "DisplayViewType", "2");
                SystemPathConfig.DisplayViewType = DisplayViewType.DIST_BILL_TRENDER_VIEW;
            }
            else if ("ribbonCheckBoxDistBillAll".Equals(thisRB.Name))
            {
                ribbonCheckBoxDistBillAll.Checked = true;
                ini.IniWriteValue("ProjectParameter", "DisplayViewType", "3");
                SystemPathConfig.DisplayViewType = DisplayViewType.DIST_BILL_ALL_VIEW;
            }
            if (ActiveMdiChild is FormProjectBudget)
            {
                FormProjectBudget presentChild = ActiveMdiChild as FormProjectBudget;
                if (presentChild == null) { return; }
                // The active budget window redraws its bills for the chosen view, with
                // typical-cost details in the budget view only when that box is checked, and it
                // always refreshes its reports.
                if (ribbonCheckBoxDistBill.Checked)
                {
                    if (ribbonCheckBoxTypicalView.Checked)
                        presentChild.RefreshDistBillView(true);//工程卷册选中后显示出具体的工程信息
                    else
                        presentChild.RefreshDistBillView(false);
                }
                else if (ribbonCheckBoxDistBillTrender.Checked)
                {
                    presentChild.RefreshDistBillTrenderView();
                }
                else if (ribbonCheckBoxDistBillAll.Checked)
                {
                    presentChild.RefreshDistBillAllView();
                }
                presentChild.RefreshReportView();
            }
        }

        private void ribbonCheckBoxTypicalView_Click(object sender, EventArgs e)
        {
            // Saves the box state as ProjectParameter/IsDisplayTypicalView, 1 or 0, and in
            // SystemPathConfig. The active budget window is refreshed only in the budget view or
            // for a ration-mode project.
            IniClass.INIClass ini = new IniClass.INIClass(SystemPath.ApplicationPath + "\\system.ini");
            if (ribbonCheckBoxTypicalView.Checked)//如果选中显示典型设计
            {
                ini.IniWriteValue("ProjectParameter", "IsDisplayTypicalView", "1");
            }
            else
            {
                ini.IniWriteValue("ProjectParameter", "IsDisplayTypicalView", "0");
            }
            SystemPathConfig.IsDisplayTypicalView = ribbonCheckBoxTypicalView.Checked;
            //当前窗体
            if (ActiveMdiChild is FormProjectBudget)
            {
                FormProjectBudget presentChild = ActiveMdiChild as FormProjectBudget;
                if (presentChild == null)
                {
                    return;
                }
                //当前界面是否概预算视图，也要修改
                if (SystemPathConfig.DisplayViewType == DisplayViewType.DIST_BILL_VIEW 
                    || UI.ProjectManager.ProjectEntityManager.ActiveProject.BaseInfo.ProjectMode == ProjectMode.RATION)
                {
                    presentChild.RefreshDistTypicalView(ribbonCheckBoxTypicalView.Checked);
                    //刷新报表界面
                    presentChild.RefreshReportView();
                }
            }
        }

        private void ribbonButtonVersion_Click(object sender, EventArgs e)
        {
            // Shows the version notes page from the Help folder of the application.
            FormVersion fvs = new FormVersion(SystemPath.ApplicationPath+ "\\Help\\SoftVersionInfo.htm");
            fvs.ShowDialog();
        }

        private void ribbonButtonService_Click(object sender, EventArgs e)
        {
            // The page address depends on the RemoveCtpLogo feature and is shown in FormVersion
            // under the customer-service title.
            string filePath = "";
            if (GlobalVariables.GetFeatures(Features.RemoveCtpLogo))
            {
                filePath = "http://www.service.example/autoupdate/Video/RemoveCtpLogoSoftService.htm";
            }
            else
            {
                filePath = "http://www.service.example/autoupdate/Video/SoftService.htm";
            }
            FormVersion fvs = new FormVersion(filePath);
            fvs.Text = "客户服务";
            fvs.ShowDialog();
        }

        private void ribbonButtonOnlineVideo_Click(object sender, EventArgs e)
        {
            string filePath = "";
            // The page address depends on the RemoveCtpLogo feature and is shown in FormVersion
            // under the online-video title.
            if (GlobalVariables.GetFeatures(Features.RemoveCtpLogo))
            {
                filePath = "http://www.service.example/autoupdate/Video/RemoveCtpLogoVideoService.htm";
            }
            else
            {
                filePath = "http://www.service.example/autoupdate/Video/VideoService.htm";
            }
            FormVersion fvs = new FormVersion(filePath);
            fvs.Text = "在线视频帮助";
            fvs.ShowDialog();
        }

        private void ribbonButtonReview_Click(object sender, EventArgs e)
        {
            try 
            {
                AddChildForm(new FormProjectReview());
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }
        }
        /// <summary>
        /// Guards every path that opens a window. With 10 or more MDI children it warns, completes
        /// and hides any progress bar the caller showed, and returns false: 9 open windows still
        /// pass, 10 do not.
        /// </summary>
        private bool CheckMdiChildFormCount()
        {
            if ((MdiChildren.Length >= 10))
            {
                PopMessage.PopupMessage("软件最大支持同时打开10个窗口，已到达上限，请关闭部分不用的窗口【注意保存】！");
                ProgressBarExtend.UpdateStatus(100, 100, "完成", true);
                ProgressBarExtend.Hide();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Turns m_status into a decision on the UI thread. The three tests run in order and the
        /// last failing one sets the message. ON_WORK|AVAILABLE|LIMITED (7) shows the trial-expired
        /// message, while NULL (0) fails the first two tests and shows the invalid-lock message.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void CheckedSoftValidity()
        {
            lock (GetType())
            {
                string strInfo = "";
                bool isError = false;
                if (!((m_status & DogStatus.ON_WORK) == DogStatus.ON_WORK))
                {
                    isError = true;
                    strInfo = "未检测到软件锁！是否退出软件？";
                }
                if (!((m_status & DogStatus.AVAILABLE) == DogStatus.AVAILABLE))
                {
                    isError = true;
                    strInfo = "软件锁无效，请更换正式版本软件锁！是否退出软件？";
                }
                if ((m_status & DogStatus.LIMITED) == DogStatus.LIMITED)
                {
                    isError = true;
                    strInfo = "软件试用期已到，请更换正式版本软件锁！是否退出软件？";
                }
                if (isError)
                {
                    // The main window stays disabled while the lock is invalid and is enabled
                    // again once a later check passes.
                    this.Enabled = false;
                    if (!m_bCheckedDog)
                    {
                        m_bCheckedDog = true;
                        m_showDogMsg = true;
                        ProgressBarExtend.Hide();
                        m_dogMessageForm = new MessageBoxLicense("温馨提示", strInfo, true);
                        m_dogMessageForm.TopMost = true;
                        DialogResult result = m_dogMessageForm.ShowDialog();
                        // Yes auto-saves and closes the program. No opens the license form. Ignore
                        // lets the user pick a license file, which is copied over license.dat in
                        // the application folder and then checked; copy or check errors are
                        // swallowed.
                        if (DialogResult.Yes == result)
                        {
                            AutoSaveProject();
                            // A disabled form ignores Close under Mono: it is enabled for the
                            // close alone, and disabled again if a window refuses to close.
                            this.Enabled = true;
                            this.Close();
                            if (!IsDisposed) this.Enabled = false;
                        }
                        else if (DialogResult.No == result)
                        {
                            FormLicense license = new FormLicense();
                            license.ShowDialog();
                        }
                        else if (DialogResult.Ignore == result)
                        {
                            OpenFileDialog dialog = new OpenFileDialog();
                            dialog.InitialDirectory = SystemPath.ApplicationPath;
                            if (dialog.ShowDialog() == DialogResult.OK)
                            {
                                string strFilePath = dialog.FileName;
                                try
                                {
                                    File.Copy(strFilePath, SystemPath.ApplicationPath + "\\license.dat",true);
                                    CheckLicenseFile(strFilePath);
                                }
                                catch (Exception)
                                {

                                }
                            }
                        }
                        // The status is re-read at once, so the next check sees any change made
                        // through the dialog.
                        m_bCheckedDog = false;
                        Checking(null);                      
                    }
                    else
                    {
                        Checking(null);
                    }
                }
                else
                {

                    // A passing check closes any warning dialog that is still open.
                    if (m_dogMessageForm != null) m_dogMessageForm.Close();

                    this.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Reads the picked license XML. It acts only when the root's MacAddress attribute equals
        /// the non-empty value from CommonFunctions.GetMacAddress (ignoring case and outer spaces)
        /// and Minutes parses to a positive number; then Verify.IsTryVersion is set from
        /// Verify.CheckWebVerify. Parse and verify errors are ignored.
        /// </summary>
        public static void CheckLicenseFile(string fileName)
        {
            XmlDocumentExtend xmlFile = new XmlDocumentExtend();
            xmlFile.Load(fileName, true);
            XmlNodeExtend root = xmlFile.GetRootNode();
            if (root != null)
            {
                string mac = CommonFunctions.GetMacAddress();
                string macLic = root.GetAttribute("MacAddress");
                if (mac != string.Empty && mac.ToUpper().Trim().Equals(macLic.ToUpper().Trim()))
                {
                    try
                    {
                        long minutes = long.Parse(root.GetAttribute("Minutes"));
                        if (minutes > 0)
                        {
                            Verify.IsTryVersion = Verify.CheckWebVerify("zaojia", mac, minutes, false);
                        }

                    }
                    catch
                    {

                    }
                }

            }
        }
        /// <summary>
        /// Rebuilds m_status from the three Verify properties, starting from NULL; plugged and
        /// available but not over time gives ON_WORK|AVAILABLE, which is 3. runTimer calls it on a
        /// pool thread, and CheckedSoftValidity calls it directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        static void Checking(object o)
        {
            m_status = DogStatus.NULL;
            if (Verify.IsPlug)
            {
                m_status |= DogStatus.ON_WORK;
            }
            if (Verify.IsAvailable)
            {
                m_status |= DogStatus.AVAILABLE;
            }
            if (Verify.IsOverTime)
            {
                m_status |= DogStatus.LIMITED;
            }
        }

        /// <summary>
        /// Runs the batch wizard, owned by this form. On OK, and only when the batch file path is
        /// not open yet, the batch is built and shown.
        /// </summary>
        private void ribbonButtonBatchNewProject_Click(object sender, EventArgs e)
        {
            BatchProject batchProject = new BatchProject();
            FormBatchNewProjectWizard fbp = new FormBatchNewProjectWizard(batchProject);
            if (DialogResult.OK == fbp.ShowDialog(this))
            {
                Application.DoEvents();
                DialogResult Result = fbp.DialogResult;
                fbp.Dispose();
                fbp.Close();
                if (DialogResult.OK == Result && !CheckExistingForm(batchProject.CreateInfo.FilePath))
                {                    
                    CreateBatchProjects(batchProject);
                }
            }
        }

        /// <summary>
        /// BuildBatchProject creates the projects of the batch before its window opens. Failures
        /// hide the progress bar and are logged.
        /// </summary>
        private void CreateBatchProjects(BatchProject batchProject)
        {
            ProgressBarExtend.Show(true);
            ProgressBarExtend.UpdateStatus(100, 0, "初始化批次工程文件实体", true);
            try
            {
                BatchCreateProjectTool.BuildBatchProject(batchProject);
                ProgressBarExtend.UpdateStatus(100, 100, "初始化完成", true);
                AddChildForm(new FormProjectBatchView(batchProject));
                ProgressBarExtend.Hide();
            }
            catch (Exception ex)
            {
                ProgressBarExtend.Hide();
                PopMessage.WriteLog(ex);
            }
        }

        #region 拖拽事件
        /// <summary>
        /// Only file drops are accepted; anything else shows the no-drop cursor.
        /// </summary>
        private void FormMain_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.All;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Each dropped path is handled on its own. Blank paths and already open files are skipped.
        /// Project and batch files are opened by extension, batch files only with the batch
        /// feature, and after each open attempt the file-manager dialog gets WM_CLOSE_PROJLIST with
        /// wParam 1.
        /// </summary>
        private void FormMain_DragDrop(object sender, DragEventArgs e)
        {
            string[] paths = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            for (int i = 0; i < paths.Length; i++)
            {
                string strFilePath = paths[i].Trim();
                if (strFilePath == "")
                {
                    continue;
                }
                if (CheckExistingForm(strFilePath))
                {
                    string fileName = Path.GetFileNameWithoutExtension(strFilePath);
                    PopMessage.PopupMessage(fileName + "文件已经打开！");
                    continue;
                }
                string strType = Path.GetExtension(strFilePath);
                if (strType.Equals(SystemPath.DISTRIBUTION_RATION_FILE_TYPE)
                    || strType.Equals(SystemPath.DISTRIBUTION_BILL_FILE_TYPE))
                {
                    OpenProjectFile(strFilePath);
                    SendMessage(iFormProjectHandle, WM_CLOSE_PROJLIST, 1, IntPtr.Zero);
                }
                else if (strType.Equals(SystemPath.BATCH_PROJECT_FILE_TYPE))
                {
                    if (GlobalVariables.GetFeatures(Features.BatchCreatProject))
                    {
                        OpenBatchProjectFile(strFilePath);
                        SendMessage(iFormProjectHandle, WM_CLOSE_PROJLIST, 1, IntPtr.Zero);
                    }
                    else
                    {
                        PopMessage.PopupMessage("打开批次工程失败，当前版本不支持打开批次文件：" + strFilePath + "！");
                    }
                }
                else
                {
                    PopMessage.PopupMessage("打开工程失败，无法识别文件：" + strFilePath + "！");
                }
            }
        }
        #endregion
        #region OnProtected
        /// <summary>
        /// Runs the base handler first, then adds custom handling. WM_NCACTIVATE is watched so the
        /// caption stays drawn as active while focus is on the main window or the key-input window.
        /// Message 0x4A carries a file path from another process. Message WM_USER_PROJLIST asks for the
        /// project list to be shown once no child window is open.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // base.WndProc runs first, so the default caption drawing has already happened when
            // the state is adjusted here.
            if (m.Msg == WM_NCACTIVATE)
            {
                // wParam 0 means the caption is about to be drawn inactive; GetForegroundWindow
                // tells which window took the focus.
                if (m.WParam == IntPtr.Zero)
                {
                    IntPtr wParam = GetForegroundWindow();
                    try
                    {
                        // Without a key-input window, the main caption is redrawn active whenever
                        // any other window comes to the front.
                        if (wParam != Handle && formKeyInput == null)
                        {
                            if (!Active)
                            {
                                Active = true;
                                // The message sent to itself comes back with wParam 1. Active is
                                // already true by then, so nothing is sent again.
                                SendMessage(Handle, WM_NCACTIVATE, 1, IntPtr.Zero);
                            }
                        }
                        else if (wParam == Handle ||
                            (formKeyInput != null && wParam == formKeyInput.Handle))
                        {
                            // With the main window or the key-input window in front, both captions
                            // are kept drawn active.
                            if (!Active)
                            {
                                Active = true;
                                SendMessage(Handle, WM_NCACTIVATE, 1, IntPtr.Zero);
                            }
                            if (formKeyInput != null && !formKeyInput.Active)
                            {
                                formKeyInput.Active = true;
                                SendMessage(formKeyInput.Handle, WM_NCACTIVATE, 1, IntPtr.Zero);
                            }
                        }
                        else
                        {
                            // With some other window in front while the key-input window exists,
                            // both captions are drawn inactive.
                            if (Active)
                            {
                                Active = false;
                                SendMessage(Handle, WM_NCACTIVATE, 0, IntPtr.Zero);
                            }
                            if (formKeyInput != null && formKeyInput.Active)
                            {
                                formKeyInput.Active = false;
                                SendMessage(formKeyInput.Handle, WM_NCACTIVATE, 0, IntPtr.Zero);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        PopMessage.WriteLog(ex);
                    }
                }
                // wParam 1 draws both captions active, keeping the key-input window in step with
                // the main one.
                if (m.WParam == ((IntPtr)1))
                {
                    if (!Active)
                    {
                        Active = true;
                        SendMessage(Handle, WM_NCACTIVATE, 1, IntPtr.Zero);
                    }
                    if (formKeyInput != null && !formKeyInput.Active)
                    {
                        formKeyInput.Active = true;
                        SendMessage(formKeyInput.Handle, WM_NCACTIVATE, 1, IntPtr.Zero);
                    }
                }
            }
            else if (m.Msg == Program.WM_COPYDATA)
            {
                // WM_COPYDATA: the data is read as an ANSI string of cbData bytes. dwData 0 asks
                // to open a project or batch file, chosen by its extension; dwData 1 asks for
                // batch creation.
                CopyDataStruct CopyFileStruct = (CopyDataStruct)Marshal.PtrToStructure(m.LParam, typeof(CopyDataStruct));
                string strFilePath = Marshal.PtrToStringAnsi(CopyFileStruct.lpData, (int)CopyFileStruct.cbData);
                //收到消息后，操作消息内容
                if (CopyFileStruct.dwData == 0)
                {
                    if (strFilePath.EndsWith(SystemPath.BATCH_PROJECT_FILE_TYPE))
                    {
                        OpenBatchProjectFile(strFilePath);
                    }
                    else
                    {
                        OpenProjectFile(strFilePath);
                    }
                }
                //增加批量新建
                else if (CopyFileStruct.dwData == 1)
                {
                    // An .xls file creates one project, which is then opened. A directory creates
                    // projects from its contents and opens the batch window on that folder.
                    if (strFilePath.ToLower().EndsWith(".xls"))
                    {
                        string fPath = BatchCreateProjectTool.CreatProject(strFilePath);
                        if (StringExtend.IsBlank(fPath)) return;
                        OpenProjectFile(fPath);
                    }
                    if (Directory.Exists(strFilePath))
                    {
                        List<string> creatPaths = BatchCreateProjectTool.CreateProjects(
                            new BatchProject() { CreateInfo = { ExcelDirPath = strFilePath } });
                        FormProjectBatch fpb = new FormProjectBatch();
                        fpb.dirPath = strFilePath;
                        AddChildForm(fpb);
                    }                    
                }
                // Whatever was asked, the file-manager dialog is told to close its list, and any
                // pending request to show it is dropped.
                SendMessage(iFormProjectHandle, WM_CLOSE_PROJLIST, 1, IntPtr.Zero);                    
                m_bShowProjectList = false; 

            }
            else if (m.Msg == Program.WM_USER_PROJLIST)
            {
                // Only sets the flag; timerSystem_Tick opens the file manager on a later tick when
                // no child is open.
                m_bShowProjectList = true;
            }
        }
        [DllImport("user32", CharSet = CharSet.Auto)]
        static extern int SendMessage(IntPtr handle, int msg, int wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        extern static IntPtr GetForegroundWindow(); 

        #region 清理内存
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
        [DllImport("kernel32.dll")]
        public static extern int SetProcessWorkingSetSize(IntPtr process, int minSize, int maxSize);
        /// <summary>
        /// Collects, waits for pending finalizers and collects again, so objects freed by those
        /// finalizers are reclaimed in the same call. The timer runs it about every 31 s.
        /// </summary>
        public static void ClearMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
        #endregion

        #endregion
        #region  批量分析

        /// <summary>
        /// 定额成套批量分析
        /// </summary>
        private void ribbonButtonBatchWeave_Click(object sender, EventArgs e)
        {
        }
        #endregion
        #region 属性
        /// <summary>
        /// Bit flags combined by Checking. Each condition adds its own bit, so values range from 0
        /// (nothing detected) to 7 (plugged, available and time-limited).
        /// </summary>
        [Flags]
        public enum DogStatus
        {
            NULL = 0x0000,
            ON_WORK = 0x0001,
            AVAILABLE = 0x0002,
            LIMITED = 0x0004
        }
        #endregion

    }
}
