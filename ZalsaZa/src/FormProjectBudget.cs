/*
 * Hosts one open project as a tabbed window. Each tab page holds a user control built in the Load
 * handler, and which tabs and controls exist depends on the project's software type, its mode
 * (bill or ration), its settlement flag and the display settings. A tab switch sends LeaveTab to
 * the control being left and SelectTab to the one chosen, through a command object fetched by
 * reflection. The form also converts a project to settlement, routes quantity look-ups to the
 * right editing tab, and saves the project file behind a temporary backup that is restored when
 * saving fails. Static hooks set up here are removed when the handle is destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Base.CustomControls;
using Base.BaseInterface;
using Base.BaseSetting;
using C1.Win.C1Command;
using Model.ProjectModel;
using Model.ProjectReportModel;
using UI.Project.ProjectInfo;
using UI.Project.ProjectReport;
using UI.ProjectManager;
using UI.ResourceManager;
using WeifenLuo.WinFormsUI.Docking;
using Data.DataAccess;
using System.IO;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Business.CalculateQuantity;

namespace ZalsaZa
{
    /// <summary>
    /// 编制定额预算
    /// </summary>
    public class FormProjectBudget : BaseC1From, IResourceOwner
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Compared with the selected tab's Text, not its Name. Because this starts empty, the
        /// first selection change after load always counts as a change.
        /// </summary>
        private string m_oldTabControlName = "";   //保存上个选项卡名称,用于判断切换tag时，是否保存上一个操作界面数据
        private bool m_isStat = true; //是否统计界面数据 在选项卡切换时 工程量未做任何修改 不需要重新统计
        /// <summary>
        /// Compared with the length of the full FilePath string, not just the file name. A longer
        /// path makes Save stop before it touches any file.
        /// </summary>
        private const int MAX_FILE_NAME_COUNT = 200; //保存文件名最大字数
        #region u3d11n5
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed disposal releases the designer container; the hosted user controls are
            // released separately in OnHandleDestroyed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProjectBudget));
            this.c1DockingTabBudget = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPageBaseInfo = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPageCombinationEdit = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPageQuantityEdit = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPageTypicalAnalyze = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPageItemBill = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPageFeeCollect = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPageOtherFee = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPageTotal = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPageSporadicItem = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPageMEAnalyze = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPageTender = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPageProjectFee = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPageReport = new C1.Win.C1Command.C1DockingTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabBudget)).BeginInit();
            this.c1DockingTabBudget.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1DockingTabBudget
            // 
            this.c1DockingTabBudget.Controls.Add(this.c1DockingTabPageBaseInfo);
            this.c1DockingTabBudget.Controls.Add(this.c1DockingTabPageCombinationEdit);
            this.c1DockingTabBudget.Controls.Add(this.c1DockingTabPageQuantityEdit);
            this.c1DockingTabBudget.Controls.Add(this.c1DockingTabPageTypicalAnalyze);
            this.c1DockingTabBudget.Controls.Add(this.c1DockingTabPageItemBill);
            this.c1DockingTabBudget.Controls.Add(this.c1DockingTabPageFeeCollect);
            this.c1DockingTabBudget.Controls.Add(this.c1DockingTabPageOtherFee);
            this.c1DockingTabBudget.Controls.Add(this.c1DockingTabPageTotal);
            this.c1DockingTabBudget.Controls.Add(this.c1DockingTabPageSporadicItem);
            this.c1DockingTabBudget.Controls.Add(this.c1DockingTabPageMEAnalyze);
            this.c1DockingTabBudget.Controls.Add(this.c1DockingTabPageTender);
            this.c1DockingTabBudget.Controls.Add(this.c1DockingTabPageProjectFee);
            this.c1DockingTabBudget.Controls.Add(this.c1DockingTabPageReport);
            this.c1DockingTabBudget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTabBudget.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTabBudget.Name = "c1DockingTabBudget";
            this.c1DockingTabBudget.Size = new System.Drawing.Size(1159, 580);
            this.c1DockingTabBudget.TabIndex = 0;
            this.c1DockingTabBudget.TabsSpacing = 5;
            this.c1DockingTabBudget.TabStyle = C1.Win.C1Command.TabStyleEnum.VisualStudio;
            this.c1DockingTabBudget.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTabBudget.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTabBudget.SelectedIndexChanged += new System.EventHandler(this.c1DockingTabRationBudget_SelectedIndexChanged);
            // 
            // c1DockingTabPageBaseInfo
            // 
            this.c1DockingTabPageBaseInfo.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageBaseInfo.Image")));
            this.c1DockingTabPageBaseInfo.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageBaseInfo.Name = "c1DockingTabPageBaseInfo";
            this.c1DockingTabPageBaseInfo.Size = new System.Drawing.Size(1157, 554);
            this.c1DockingTabPageBaseInfo.TabIndex = 0;
            this.c1DockingTabPageBaseInfo.Text = "基本信息";
            // 
            // c1DockingTabPageCombinationEdit
            // 
            this.c1DockingTabPageCombinationEdit.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageCombinationEdit.Image")));
            this.c1DockingTabPageCombinationEdit.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageCombinationEdit.Name = "c1DockingTabPageCombinationEdit";
            this.c1DockingTabPageCombinationEdit.Size = new System.Drawing.Size(1157, 554);
            this.c1DockingTabPageCombinationEdit.TabIndex = 1;
            this.c1DockingTabPageCombinationEdit.Text = "组合件取用";
            // 
            // c1DockingTabPageQuantityEdit
            // 
            this.c1DockingTabPageQuantityEdit.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageQuantityEdit.Image")));
            this.c1DockingTabPageQuantityEdit.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageQuantityEdit.Name = "c1DockingTabPageQuantityEdit";
            this.c1DockingTabPageQuantityEdit.Size = new System.Drawing.Size(1157, 554);
            this.c1DockingTabPageQuantityEdit.TabIndex = 2;
            this.c1DockingTabPageQuantityEdit.Text = "工程量编辑";
            // 
            // c1DockingTabPageTypicalAnalyze
            // 
            this.c1DockingTabPageTypicalAnalyze.CaptionText = "典造分析";
            this.c1DockingTabPageTypicalAnalyze.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageTypicalAnalyze.Image")));
            this.c1DockingTabPageTypicalAnalyze.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageTypicalAnalyze.Name = "c1DockingTabPageTypicalAnalyze";
            this.c1DockingTabPageTypicalAnalyze.Size = new System.Drawing.Size(1157, 554);
            this.c1DockingTabPageTypicalAnalyze.TabIndex = 11;
            this.c1DockingTabPageTypicalAnalyze.Text = "典造分析";
            // 
            // c1DockingTabPageItemBill
            // 
            this.c1DockingTabPageItemBill.CaptionText = "其他项目清单";
            this.c1DockingTabPageItemBill.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageItemBill.Image")));
            this.c1DockingTabPageItemBill.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageItemBill.Name = "c1DockingTabPageItemBill";
            this.c1DockingTabPageItemBill.Size = new System.Drawing.Size(1157, 554);
            this.c1DockingTabPageItemBill.TabIndex = 9;
            this.c1DockingTabPageItemBill.Text = "其他项目清单";
            // 
            // c1DockingTabPageFeeCollect
            // 
            this.c1DockingTabPageFeeCollect.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageFeeCollect.Image")));
            this.c1DockingTabPageFeeCollect.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageFeeCollect.Name = "c1DockingTabPageFeeCollect";
            this.c1DockingTabPageFeeCollect.Size = new System.Drawing.Size(1157, 554);
            this.c1DockingTabPageFeeCollect.TabIndex = 3;
            this.c1DockingTabPageFeeCollect.Text = "取费汇总";
            // 
            // c1DockingTabPageOtherFee
            // 
            this.c1DockingTabPageOtherFee.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageOtherFee.Image")));
            this.c1DockingTabPageOtherFee.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageOtherFee.Name = "c1DockingTabPageOtherFee";
            this.c1DockingTabPageOtherFee.Size = new System.Drawing.Size(1157, 554);
            this.c1DockingTabPageOtherFee.TabIndex = 4;
            this.c1DockingTabPageOtherFee.Text = "其他费用";
            // 
            // c1DockingTabPageTotal
            // 
            this.c1DockingTabPageTotal.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageTotal.Image")));
            this.c1DockingTabPageTotal.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageTotal.Name = "c1DockingTabPageTotal";
            this.c1DockingTabPageTotal.Size = new System.Drawing.Size(1157, 554);
            this.c1DockingTabPageTotal.TabIndex = 5;
            this.c1DockingTabPageTotal.Text = "总算表";
            // 
            // c1DockingTabPageSporadicItem
            // 
            this.c1DockingTabPageSporadicItem.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageSporadicItem.Image")));
            this.c1DockingTabPageSporadicItem.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageSporadicItem.Name = "c1DockingTabPageSporadicItem";
            this.c1DockingTabPageSporadicItem.Size = new System.Drawing.Size(1157, 554);
            this.c1DockingTabPageSporadicItem.TabIndex = 9;
            this.c1DockingTabPageSporadicItem.Text = "零星项目";
            // 
            // c1DockingTabPageMEAnalyze
            // 
            this.c1DockingTabPageMEAnalyze.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageMEAnalyze.Image")));
            this.c1DockingTabPageMEAnalyze.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageMEAnalyze.Name = "c1DockingTabPageMEAnalyze";
            this.c1DockingTabPageMEAnalyze.Size = new System.Drawing.Size(1157, 554);
            this.c1DockingTabPageMEAnalyze.TabIndex = 6;
            this.c1DockingTabPageMEAnalyze.Text = "主辅分析";
            // 
            // c1DockingTabPageTender
            // 
            this.c1DockingTabPageTender.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageTender.Image")));
            this.c1DockingTabPageTender.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageTender.Name = "c1DockingTabPageTender";
            this.c1DockingTabPageTender.Size = new System.Drawing.Size(1157, 554);
            this.c1DockingTabPageTender.TabIndex = 7;
            this.c1DockingTabPageTender.Text = "综合单价";
            // 
            // c1DockingTabPageProjectFee
            // 
            this.c1DockingTabPageProjectFee.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageProjectFee.Image")));
            this.c1DockingTabPageProjectFee.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageProjectFee.Name = "c1DockingTabPageProjectFee";
            this.c1DockingTabPageProjectFee.Size = new System.Drawing.Size(1157, 554);
            this.c1DockingTabPageProjectFee.TabIndex = 10;
            this.c1DockingTabPageProjectFee.Text = "招投标总价表";
            // 
            // c1DockingTabPageReport
            // 
            this.c1DockingTabPageReport.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageReport.Image")));
            this.c1DockingTabPageReport.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageReport.Name = "c1DockingTabPageReport";
            this.c1DockingTabPageReport.Size = new System.Drawing.Size(1157, 554);
            this.c1DockingTabPageReport.TabIndex = 8;
            this.c1DockingTabPageReport.Text = "报表输出";
            // 
            // FormProjectBudget
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1159, 580);
            this.Controls.Add(this.c1DockingTabBudget);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormProjectBudget";
            this.Text = "工程概预算编制";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormRationBudgetMain_FormClosing);
            this.Load += new System.EventHandler(this.FormProjectBudget_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabBudget)).EndInit();
            this.c1DockingTabBudget.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
        #region u7f16u8f91u53d8u91cfu521du59cbu5316
        /// <summary>
        /// The designer adds every tab page below to this control. Load and ShowTab later remove
        /// and reinsert pages, so a page's index differs between project kinds and views.
        /// </summary>
        private C1DockingTab c1DockingTabBudget;
        private C1DockingTabPage c1DockingTabPageBaseInfo;
        private C1DockingTabPage c1DockingTabPageQuantityEdit;
        private C1DockingTabPage c1DockingTabPageFeeCollect;
        private C1DockingTabPage c1DockingTabPageOtherFee;
        private C1DockingTabPage c1DockingTabPageTotal;
        private C1DockingTabPage c1DockingTabPageMEAnalyze;
        private C1DockingTabPage c1DockingTabPageReport;
        private C1DockingTabPage c1DockingTabPageCombinationEdit;// 组合件取用
        private C1DockingTabPage c1DockingTabPageTender;// 招投标报价
        private C1DockingTabPage c1DockingTabPageItemBill;// 其他项目清单
        private C1DockingTabPage c1DockingTabPageProjectFee;// 总价表
        private C1DockingTabPage c1DockingTabPageSporadicItem; //零星项目
        private C1DockingTabPage c1DockingTabPageTypicalAnalyze; // 典造分析

        /// <summary>
        /// The project this window edits. It is set once in the constructor and passed to every
        /// child control, so all tabs read and change the same entity.
        /// </summary>
        private ProjectEntity m_projectEntity;
        /// <summary>
        /// Control of the selected tab. RaiseOnActiveEvent sends its commands to whatever this
        /// points at, and it stays null until near the end of Load.
        /// </summary>
        private UserControl m_activeUserControl;
        private UserControl m_ucBaseInfo = null;
        private UserControl m_ucCombinationEdit = null;
        private UserControl m_ucAmountEdit = null;
        /// <summary>
        /// Built only when the fee tabs are set up, which skips bill-mode settlement projects, so
        /// it can stay null.
        /// </summary>
        private UI.Project.ProjectFee.UserControlFeeCollectList m_ucFeeCollect;
        /// <summary>
        /// A second fee-collect list built with TenderType.TENDER_TYPE for the
        /// comprehensive-unit-price tab; it exists only in bill mode.
        /// </summary>
        private UI.Project.ProjectFee.UserControlFeeCollectList m_ucFeeCollectTrender;
        private UI.Project.ProjectFee.UserControlOtherFeeList m_ucOtherFee;
        private UI.Project.ProjectFee.UserControlProjectFeeList m_ucProjectFee;
        private UI.Project.ProjectFee.UserControlTotalPriceMain m_ucTotalPrice;
        private UI.Project.ProjectFee.UserControlSporadicItem m_ucSporadicItem;
        private UI.Project.ProjectFee.UserControlMaterialAnalysis m_ucMaterialAnalyze = null;
        private UserControlReport m_ucReportOutput = null;
        private UI.Project.QuantityEdit.UserControlItemBillList m_ucItemBill = null;
        /// <summary>
        /// Created on demand by LoadTypicalAnalyze and disposed by UnLoadTypicalAnalyze, so it is
        /// null whenever the typical-analysis view is off.
        /// </summary>
        private UI.Project.QuantityEdit.UserControlTypicalAnalyze m_ucTypicalAnalyze = null;
        /// <summary>
        /// Resource manager handed to the editing controls. Load also publishes it through the
        /// static QuantityEditCommon.ResourceManage.
        /// </summary>
        public UI.ResourceManager.UserControlResourceManager m_ucResource = null;
        /// <summary>
        /// Search panel on the combination tab. It is created only for EDE projects in bill or
        /// ration mode.
        /// </summary>
        private Tool.SearchTool.FormSearchQuantity m_ucSearch = null;
        #endregion
        #region u5c5eu6027
        public UI.ResourceManager.UserControlResourceManager ucResource
        {
            get { return m_ucResource; }
            set { m_ucResource = value; }
        }
        #endregion
        #region u6784u9020
        /// <summary>
        /// Builds the designer controls and titles the window with the project path. The child
        /// controls are created later, in the Load handler.
        /// </summary>
        public FormProjectBudget(ProjectEntity projectEntity)
        {
            InitializeComponent();
            SetDoubleBuffered();
            m_projectEntity = projectEntity;
            this.Text = m_projectEntity.BaseInfo.FilePath;
            // When the project's software area differs from the running program's, the area name
            // is appended in brackets after the path. Save_TransferEntity compares incoming paths
            // with this title.
            if (m_projectEntity.BaseInfo.SoftArea != GlobalVariables.SoftWareAreaType)
            {
                string areaName = CommonFunctions.GetSoftArea(m_projectEntity.BaseInfo.SoftArea);
                this.Text = m_projectEntity.BaseInfo.FilePath + "[" + areaName + "]";
            }
            m_projectEntity.IsVisible = true;  //标示当前窗体可见
        }
        #endregion
        #region u7a0bu5e8fu96c6u540eu5904u7406

        #region toolstrip
        /// <summary>
        /// 激活工程      为了解决在窗口多次切换的时候比如工程1,工程2,扩大选备窗口，而后切换到工程1，此时工程1业务窗口菜单栏会被其他窗口占用，所以在切换到工程1时，
        /// 需要重新激活刷新工程1菜单栏
        /// </summary>
        public void ActivatedProject()
        {
            // Makes this window's project the global active one, then recalculates it and lets the
            // selected tab redraw.
            ActivatedProjectEntity();
            RefreshProject();
        }
        public void ActivatedProjectEntity()
        {
            ProjectEntityManager.ActiveProject = m_projectEntity;
        }
        public void RefreshProject()
        {
            // Quantities are restated first, then the project is calculated and combination
            // quantities reloaded. Only after that is SelectTab sent to the current tab, so it
            // shows the refreshed figures.
            QuantityEditCommon.StatProjectQuantity(m_projectEntity);
            m_projectEntity.CalculateProject();
            m_projectEntity.LoadCombinationQuantity(true);
            RaiseOnActiveEvent((int)FormCommandType.SelectTab);
        }
        #endregion
        /// <summary>
        /// 更新工程报表
        /// </summary>
        public void UpdateProjectReport()
        {
            // Requires ReportRoot to be a ReportDataManager; any other type makes the as-cast
            // yield null and the next call throw. Templates are fixed against the zip file the
            // manager already holds, the report tree is emptied, and the settlement header and
            // report list are then reloaded from their binary files.
            ReportDataManager rationReport = m_projectEntity.ReportRoot as ReportDataManager;
            rationReport.FixProjectReportTemplates(rationReport.ZipFile.SaveZipFileName);
            rationReport.rootReport.Children.Clear();
            rationReport.SetInitReportFlag(true);
            rationReport.LoadReportHeadData("结算默认报表表头.binary", true);
            rationReport.LoadReportList("结算报表列表.binary");
        }

        /// <summary>
        /// 刷新结算工程
        /// </summary>
        public void RefreshSettlementProject()
        {
            // Command managers of the editing controls are cleared before any toolbar refresh.
            // Each control is then sent RefreshToolbar. Controls that were never built, or that
            // expose no CurrentUICommand property, are skipped because GetFormCommand returns
            // null.
            ClearCommandManager();
            UIEventCommand liblistCommand = GetFormCommand(m_ucCombinationEdit);
            if (liblistCommand != null)
            {
                liblistCommand.Execute((int)FormCommandType.RefreshToolbar);
            }

            liblistCommand = GetFormCommand(m_ucAmountEdit);
            if (liblistCommand != null)
            {
                liblistCommand.Execute((int)FormCommandType.RefreshToolbar);
            }

            //其他项目清单需要加载清单数据
            liblistCommand = GetFormCommand(m_ucItemBill);
            if(liblistCommand!=null)
            {
                liblistCommand.Execute((int)FormCommandType.RefreshToolbar);
            }

            liblistCommand = GetFormCommand(m_ucBaseInfo);
            if (liblistCommand != null)
            {
                liblistCommand.Execute((int)FormCommandType.RefreshToolbar);
            }

            liblistCommand = GetFormCommand(m_ucMaterialAnalyze);
            if (liblistCommand != null)
            {
                liblistCommand.Execute((int)FormCommandType.RefreshToolbar);
            }

            liblistCommand = GetFormCommand(m_ucReportOutput);
            if (liblistCommand != null)
            {
                liblistCommand.Execute((int)FormCommandType.RefreshToolbar);
            }
        }

        private void ClearCommandManager()
        {
            // The edit controls are cleared only when they are, or derive from,
            // UserControlProjectAmountEdit and UserControlProjectCombinationEdit; other kinds fail
            // the as-cast. Material analysis is cleared in every mode once it exists.
            UI.Project.QuantityEdit.UserControlProjectAmountEdit amountEdit = m_ucAmountEdit as UI.Project.QuantityEdit.UserControlProjectAmountEdit;
            if (amountEdit != null)
            {
                amountEdit.ClearCommandManager();
            }
            UI.Project.QuantityEdit.UserControlProjectCombinationEdit combinationEdit = m_ucCombinationEdit as UI.Project.QuantityEdit.UserControlProjectCombinationEdit;
            if (combinationEdit != null)
            {
                combinationEdit.ClearCommandManager();
            }

            if (m_ucMaterialAnalyze != null)
            {
                m_ucMaterialAnalyze.ClearCommandManager();
            }
            
        }

        /// <summary>
        /// 切换工程转结算工程
        /// </summary>
        public bool ChangeSettlementProject()
        {
            try
            {
                // Works on ProjectEntityManager.ActiveProject, not on m_projectEntity. This form's
                // project must therefore be made active first, for example through
                // ActivatedProjectEntity, or another project gets converted.
                List<QuantityBaseEntity> listQty = ProjectEntityManager.ActiveProject.GetAllQuantity();

                foreach (QuantityBaseEntity qty in listQty)
                {
                    // Each quantity is locked, and its current amount is frozen into ListedAmount
                    // as the settled figure.
                    qty.IsSettlementLock = true;    //设置工程量锁定
                    qty.ListedAmount = qty.Amount;  //最终确定的工程量 = 施工预算工程量

                    if (qty is BillEntity)
                    {
                        // Bills get a float rate of 1, and their current comprehensive unit price
                        // is stored in ComprehensiveUnitPriceOrg.
                        BillEntity bill = qty as BillEntity;
                        bill.BillFloatRate = 1;
                        bill.ComprehensiveUnitPriceOrg = bill.ComprehensiveUnitPrice;

                    }

                    // HasParentAmount prevents dividing twice. Once a formula has been rewritten
                    // the flag is set, and a repeated conversion skips that quantity.
                    if (!qty.HasParentAmount)
                    {
                        // 修改竣工子目量与父目录一直
                        if (qty.TypeID != QuantityType.CATALOG || !qty.IsAuto)
                        {
                            if (qty.TypeID == QuantityType.CATALOG && qty.CombinationParent != null)
                            {
                                // A zero parent amount keeps the formula unchanged but still sets
                                // the flag. The divisor is written with the #.#### format, which
                                // rounds to four decimals: an amount of 2.345678 is written as
                                // 2.3457.
                                qty.Formula = qty.CombinationParent.Amount == 0 ? qty.Formula : "(" + qty.Formula + ")/" + qty.CombinationParent.Amount.ToString("#.####");
                                qty.HasParentAmount = true;
                            }
                            else if (qty.TypeID != QuantityType.CATALOG && qty.TypeID != QuantityType.SINGLEFEE)
                            {
                                // Parent is dereferenced without a check, so every non-catalog
                                // quantity reaching this branch must have one.
                                qty.Formula = qty.Parent.Amount == 0 ? qty.Formula : "(" + qty.Formula + ")/" + qty.Parent.Amount.ToString("#.####");
                                qty.HasParentAmount = true;
                            }
                        }
                    }

                }

                // 清空工程量计算公式记录
                ProjectEntityManager.ActiveProject.CombinationColumnFoumatList.Clear();
                // Both cached column-formula lists are emptied. Every combination formula is then
                // evaluated again, and the project quantities are restated from the new results.
                ProjectEntityManager.ActiveProject.QuantityEditColumnFoumatList.Clear();

                 //重新计算工程量，使组件份额去掉父目分额影响
                QuantityEditCommon.BatchCalcQuantityFormula(ProjectEntityManager.ActiveProject.CombinationQuantityTable);
                 //重新统计工程量
                QuantityEditCommon.StatProjectQuantity(ProjectEntityManager.ActiveProject);
                return true;
            }
            catch (Exception ex)
            {
                // Quantities changed before the exception stay changed; the caller only receives
                // false.
                PopMessage.PopupMessage("转换结算工程失败！");
                PopMessage.WriteLog(ex);
                return false;
            }
        }

        /// <summary>
        /// 根据选择的标签判断进行的是否为工程量界面的编辑
        /// </summary>
        public bool SlectTabIsCombinQuantityEdit()
        {
            // Compares tab page objects. IsQuantityEdit makes the same test by page Name.
            if (c1DockingTabBudget.SelectedTab.Equals(c1DockingTabPageCombinationEdit)
                || c1DockingTabBudget.SelectedTab.Equals(c1DockingTabPageQuantityEdit))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 隐藏结算工程无需显示的取费文件等界面
        /// </summary>
        public void HideSettlementTabPage()
        {
            // Keeps only the listed pages, so fee collection, other fees, totals, sporadic items
            // and typical analysis disappear for settlement projects. During Load this runs before
            // m_activeUserControl is set, so the basic-information refresh below is skipped there.
            this.ShowTab(c1DockingTabPageBaseInfo, c1DockingTabPageCombinationEdit, c1DockingTabPageQuantityEdit, 
                c1DockingTabPageItemBill, c1DockingTabPageMEAnalyze, c1DockingTabPageTender, c1DockingTabPageProjectFee,c1DockingTabPageReport);

            if (m_activeUserControl is UserControlBasicInformation)
            {
                (m_activeUserControl as UserControlBasicInformation).UpdateBillView();
            }
        }

        private void FormProjectBudget_Load(object sender, EventArgs e)
        {
            //工料机窗口
            ucResource = new UserControlResourceManager(m_projectEntity.BaseInfo.SoftType, m_projectEntity.BaseInfo.ProjectMode);
            // The resource manager is built and published first because the edit controls created
            // below receive it. OnHandleDestroyed clears the static reference only while it still
            // points at this form's manager.
            QuantityEditCommon.ResourceManage = ucResource;

            // EDE projects get basic information plus, depending on mode, either the bill-mode or
            // the ration-mode edit controls. ImpMain projects get their own basic-information and
            // amount-edit controls and no combination tab.
            if (m_projectEntity.BaseInfo.SoftType == SoftType.PROJECT_EDE)
            {
                m_ucBaseInfo = new UserControlBasicInformation(m_projectEntity);
                m_ucBaseInfo.Dock = DockStyle.Fill;
                c1DockingTabPageBaseInfo.Controls.Add(m_ucBaseInfo);
                // The progress values passed in this handler rise from 30 to 100 as each control
                // is built, and the text names the current step.
                ProgressBarExtend.UpdateStatus(100, 30, "初始化工程基本信息界面", true);

                if (m_projectEntity.BaseInfo.ProjectMode == ProjectMode.BILL)
                {
                    //组合件取用
                    c1DockingTabPageCombinationEdit.Text = "标准设计录入";
                    // The tab title was just set to 标准设计录入. The tab-switch handler dispatches on
                    // that exact text, so the two must stay in step.
                    m_ucCombinationEdit = new UI.Project.QuantityEdit.UserControlProjectCombinationEdit(m_projectEntity, ucResource);
                    m_ucCombinationEdit.Dock = DockStyle.Fill;

                    #region 组合件取用—快捷查询面板
                    //快捷搜索工程量
                    DockPanel dockPanel = new DockPanel();
                    // The combination tab hosts a docking panel rather than the editor itself. A
                    // document pane holding the combination editor fills the panel, and a search
                    // pane 300 wide auto-hides on the right.
                    dockPanel.DocumentStyle = DocumentStyle.DockingSdi;
                    dockPanel.DockRightPortion = 300;
                    dockPanel.Dock = DockStyle.Fill;

                    //工程量搜索
                    FormDock frmDock = new FormDock();
                    // The dock form is shown in the panel before it is docked and given its
                    // auto-hide state and allowed areas.
                    frmDock.Show(dockPanel);
                    frmDock.DockTo(dockPanel, DockStyle.Right);
                    frmDock.DockState = DockState.DockRightAutoHide;
                    frmDock.DockAreas = DockAreas.DockLeft | DockAreas.DockRight;

                    // Search results return through m_ucSearch_FindQuantityRecordEvent, which
                    // forwards them to FindQuantityRecordEvent without a reflush.
                    m_ucSearch = new Tool.SearchTool.FormSearchQuantity(m_projectEntity);
                    m_ucSearch.FindQuantityRecordEvent += m_ucSearch_FindQuantityRecordEvent;
                    m_ucSearch.Parent = frmDock;
                    m_ucSearch.Dock = DockStyle.Fill;

                    //主窗口
                    DockContent docWelcome = new DockContent();
                    docWelcome.CloseButtonVisible = false;
                    docWelcome.Show(dockPanel);
                    docWelcome.DockTo(dockPanel, DockStyle.Fill);
                    // The editor is parented to the document pane, and the whole dock panel
                    // becomes the first control of the tab page. The Ctrl+F handler looks for the
                    // panel at that position.
                    m_ucCombinationEdit.Parent = docWelcome;
                    c1DockingTabPageCombinationEdit.Controls.Add(dockPanel);
                    #endregion
                    #region 组合件取用—主视图
                    UI.Project.QuantityEdit.UserControlProjectCombinationEdit controlProjectCombinationEdit = m_ucCombinationEdit as UI.Project.QuantityEdit.UserControlProjectCombinationEdit;
                    // Look-up requests from the combination editor are routed through
                    // FindQuantity, which can switch tabs.
                    controlProjectCombinationEdit.FindQuantityRecordEvent += new  UI.Project.QuantityEdit.UserControlProjectCombinationEdit.FindQuantityRecordEventHandler(m_ucCombinationEdit_FindQuantityRecordEvent);
                    ProgressBarExtend.UpdateStatus(100, 40, "初始化组件录入界面", true);
                    #endregion

                    // 工程量编辑界面
                    m_ucAmountEdit = new UI.Project.QuantityEdit.UserControlProjectAmountEdit(m_projectEntity, ucResource);
                    m_ucAmountEdit.Dock = DockStyle.Fill;
                    c1DockingTabPageQuantityEdit.Controls.Add(m_ucAmountEdit);

                    // The amount editor's look-ups go through the same FindQuantity path.
                    UI.Project.QuantityEdit.UserControlProjectAmountEdit amount = m_ucAmountEdit as UI.Project.QuantityEdit.UserControlProjectAmountEdit;
                    amount.FindQuantityRecordEvent += new UI.Project.QuantityEdit.UserControlProjectAmountEdit.FindQuantityRecordEventHandler(m_ucAmountEdit_FindQuantityRecordEvent);
                    ProgressBarExtend.UpdateStatus(100, 50, "初始化工程量编辑界面", true);

                    // 其他项目清单表
                    m_ucItemBill = new UI.Project.QuantityEdit.UserControlItemBillList(m_projectEntity);
                    // The other-item bill list is created only in bill mode.
                    m_ucItemBill.Dock = DockStyle.Fill;
                    c1DockingTabPageItemBill.Controls.Add(m_ucItemBill);
                    ProgressBarExtend.UpdateStatus(100, 53, "初始化其他费用表界面", true);
                }
                else if (m_projectEntity.BaseInfo.ProjectMode == ProjectMode.RATION)
                {
                    //组合件取用
                    c1DockingTabPageCombinationEdit.Text = "组合件取用";

                    // Ration mode uses the ration variants of both edit controls, built, docked
                    // and hooked up the same way as in bill mode.
                    m_ucCombinationEdit = new UI.Project.QuantityEdit.UserControlProjectCombinationEdit4Ration(m_projectEntity, ucResource);
                    m_ucCombinationEdit.Dock = DockStyle.Fill;

                    #region 组合件取用—快捷查询面板
                    //快捷搜索工程量
                    DockPanel dockPanel = new DockPanel();
                    dockPanel.DocumentStyle = DocumentStyle.DockingSdi;
                    dockPanel.DockRightPortion = 300;
                    dockPanel.Dock = DockStyle.Fill;

                    //工程量搜索
                    FormDock frmDock = new FormDock();
                    frmDock.Show(dockPanel);
                    frmDock.DockTo(dockPanel, DockStyle.Right);
                    frmDock.DockState = DockState.DockRightAutoHide;
                    frmDock.DockAreas = DockAreas.DockLeft | DockAreas.DockRight;

                    m_ucSearch = new Tool.SearchTool.FormSearchQuantity(m_projectEntity);
                    m_ucSearch.FindQuantityRecordEvent += m_ucSearch_FindQuantityRecordEvent;
                    m_ucSearch.Parent = frmDock;
                    m_ucSearch.Dock = DockStyle.Fill;

                    //主窗口
                    DockContent docWelcome = new DockContent();
                    docWelcome.CloseButtonVisible = false;
                    docWelcome.Show(dockPanel);
                    docWelcome.DockTo(dockPanel, DockStyle.Fill);
                    m_ucCombinationEdit.Parent = docWelcome;
                    c1DockingTabPageCombinationEdit.Controls.Add(dockPanel);
                    #endregion
                    #region 组合件取用—主视图
                    UI.Project.QuantityEdit.UserControlProjectCombinationEdit4Ration controlProjectCombinationEdit4Ration = m_ucCombinationEdit as UI.Project.QuantityEdit.UserControlProjectCombinationEdit4Ration;
                    controlProjectCombinationEdit4Ration.FindQuantityRecordEvent += new UI.Project.QuantityEdit.UserControlProjectCombinationEdit4Ration.FindQuantityRecordEventHandler(m_ucCombinationEdit_FindQuantityRecordEvent);
                    ProgressBarExtend.UpdateStatus(100, 40, "初始化组件录入界面", true);
                    #endregion

                    // 工程量编辑界面
                    m_ucAmountEdit = new UI.Project.QuantityEdit.UserControlProjectAmountEdit4Ration(m_projectEntity, ucResource);
                    m_ucAmountEdit.Dock = DockStyle.Fill;
                    c1DockingTabPageQuantityEdit.Controls.Add(m_ucAmountEdit);

                    UI.Project.QuantityEdit.UserControlProjectAmountEdit4Ration amountEdit4Ration = m_ucAmountEdit as UI.Project.QuantityEdit.UserControlProjectAmountEdit4Ration;
                    amountEdit4Ration.FindQuantityRecordEvent += new UI.Project.QuantityEdit.UserControlProjectAmountEdit4Ration.FindQuantityRecordEventHandler(m_ucAmountEdit_FindQuantityRecordEvent);
                    ProgressBarExtend.UpdateStatus(100, 50, "初始化工程量编辑界面", true);

                    // Ration projects drop the other-item bill and total-price tabs. The Contains
                    // checks let this run even when the pages are already gone.
                    if (c1DockingTabBudget.TabPages.Contains(c1DockingTabPageItemBill))
                    {
                        c1DockingTabBudget.TabPages.Remove(c1DockingTabPageItemBill);
                    }

                    if (c1DockingTabBudget.TabPages.Contains(c1DockingTabPageProjectFee))
                    {
                        c1DockingTabBudget.TabPages.Remove(c1DockingTabPageProjectFee);
                    }
                }
            }
            else if (m_projectEntity.BaseInfo.SoftType == SoftType.PROJECT_IMPMAIN)
            {
                // 基本信息界面
                m_ucBaseInfo = new UserControlBasicInformation4ImpMain(m_projectEntity);
                // ImpMain projects have no combination editor, so m_ucCombinationEdit stays null
                // and that tab is removed. This moves the quantity-edit tab to index 1, which
                // FindQuantity relies on for these projects.
                m_ucBaseInfo.Dock = DockStyle.Fill;
                c1DockingTabPageBaseInfo.Controls.Add(m_ucBaseInfo);
                //组合件取用
                c1DockingTabBudget.TabPages.Remove(c1DockingTabPageCombinationEdit);
                ProgressBarExtend.UpdateStatus(100, 30, "初始化工程基本信息界面", true);

                // 工程量编辑界面
                m_ucAmountEdit = new UI.Project.QuantityEdit.UserControlProjectAmountEdit4ImpMain(m_projectEntity, ucResource);
                m_ucAmountEdit.Dock = DockStyle.Fill;
                c1DockingTabPageQuantityEdit.Controls.Add(m_ucAmountEdit);

                UI.Project.QuantityEdit.UserControlProjectAmountEdit4ImpMain amountImp = m_ucAmountEdit as UI.Project.QuantityEdit.UserControlProjectAmountEdit4ImpMain;
                // Look-ups from this editor also go through FindQuantity.
                amountImp.FindQuantityRecordEvent += new UI.Project.QuantityEdit.UserControlProjectAmountEdit4ImpMain.FindQuantityRecordEventHandler(m_ucAmountEdit_FindQuantityRecordEvent);
                ProgressBarExtend.UpdateStatus(100, 40, "初始化工程量编辑界面", true);

                //管网工程不需要显示其他项目清单
                if (c1DockingTabBudget.TabPages.Contains(c1DockingTabPageItemBill))
                {
                    c1DockingTabBudget.TabPages.Remove(c1DockingTabPageItemBill);
                }

                // ImpMain projects also lose the total-price and typical-analysis tabs.
                // RefreshDistBillView and RefreshDistTypicalView return early for them, so those
                // two methods never restore the tabs.
                if (c1DockingTabBudget.TabPages.Contains(c1DockingTabPageProjectFee))
                {
                    c1DockingTabBudget.TabPages.Remove(c1DockingTabPageProjectFee);
                }

                //管网工程不需要显示典造分析界面
                if (c1DockingTabBudget.TabPages.Contains(c1DockingTabPageTypicalAnalyze))
                {
                    c1DockingTabBudget.TabPages.Remove(c1DockingTabPageTypicalAnalyze);
                }
            }

            // Fee controls are built for every project except bill-mode settlement projects. For
            // those projects the fee tabs are hidden and the reports switch to the settlement
            // templates instead.
            bool bIsResetTabPage = false;

            if (m_projectEntity.BaseInfo.IsSettlement)
            {
                if (m_projectEntity.BaseInfo.ProjectMode == ProjectMode.BILL)
                {
                    HideSettlementTabPage();
                    UpdateProjectReport();
                }
                else
                {
                    bIsResetTabPage = true;
                }
            }
            else
            {
                bIsResetTabPage = true;
            }

            if (bIsResetTabPage)
            {
                // 取费汇总界面
                m_ucFeeCollect = new UI.Project.ProjectFee.UserControlFeeCollectList(m_projectEntity, TenderType.UNKNOW_TYPE);
                // TenderType.UNKNOW_TYPE gives the plain fee summary. The bill-mode unit-price tab
                // below uses a separate instance built with TENDER_TYPE.
                m_ucFeeCollect.Dock = DockStyle.Fill;
                c1DockingTabPageFeeCollect.Controls.Add(m_ucFeeCollect);
                ProgressBarExtend.UpdateStatus(100, 55, "初始化取费表界面", true);

                // 其他费用取费界面
                m_ucOtherFee = new UI.Project.ProjectFee.UserControlOtherFeeList(m_projectEntity);
                m_ucOtherFee.Dock = DockStyle.Fill;
                c1DockingTabPageOtherFee.Controls.Add(m_ucOtherFee);
                ProgressBarExtend.UpdateStatus(100, 60, "初始化其他费用表界面", true);

                // 总算表界面
                m_ucTotalPrice = new UI.Project.ProjectFee.UserControlTotalPriceMain(m_projectEntity);
                m_ucTotalPrice.Dock = DockStyle.Fill;
                c1DockingTabPageTotal.Controls.Add(m_ucTotalPrice);
                ProgressBarExtend.UpdateStatus(100, 65, "初始化总算表界面", true);

                //界面展示项目清单零星内容
                if (m_projectEntity.BaseInfo.SoftType == SoftType.PROJECT_EDE
                    && (m_projectEntity.BaseInfo.ProjectMode == ProjectMode.RATION || (m_projectEntity.IsBillRushRepair())) && GlobalVariables.GetFeatures(Features.SporadicItem))
                {
                    // 零星项目清单界面
                    m_ucSporadicItem = new UI.Project.ProjectFee.UserControlSporadicItem(m_projectEntity);
                    // The sporadic-item control needs an EDE project that is in ration mode or a
                    // bill rush-repair project, and the SporadicItem feature must be enabled. The
                    // view refreshers apply the same condition when choosing pages.
                    m_ucSporadicItem.Dock = DockStyle.Fill;
                    c1DockingTabPageSporadicItem.Controls.Add(m_ucSporadicItem);
                    ProgressBarExtend.UpdateStatus(100, 70, "初始化零星项目界面", true);
                }
                else
                {
                    // Without the sporadic-item control its tab is removed here.
                    c1DockingTabBudget.TabPages.Remove(c1DockingTabPageSporadicItem);
                }
            }

            //主辅分析界面
            m_ucMaterialAnalyze = new UI.Project.ProjectFee.UserControlMaterialAnalysis(m_projectEntity, ucResource);
            m_ucMaterialAnalyze.Dock = DockStyle.Fill;
            c1DockingTabPageMEAnalyze.Controls.Add(m_ucMaterialAnalyze);
            m_ucMaterialAnalyze.FindQuantityRecordEvent += new UI.Project.ProjectFee.UserControlMaterialAnalysis.FindQuantityRecordEventHandler(m_ucAmountEdit_FindQuantityRecordEvent);
            ProgressBarExtend.UpdateStatus(100, 70, "初始化主辅分析界面", true);

            //招投标单价界面
            if (m_projectEntity.BaseInfo.ProjectMode == ProjectMode.BILL)
            {
                // 界面显示取费汇总模式
                m_ucFeeCollectTrender = new UI.Project.ProjectFee.UserControlFeeCollectList(m_projectEntity, TenderType.TENDER_TYPE);
                // Bill projects get the comprehensive-unit-price and total-price tabs; every other
                // project loses the unit-price tab.
                m_ucFeeCollectTrender.Dock = DockStyle.Fill;
                c1DockingTabPageTender.Controls.Add(m_ucFeeCollectTrender);
                ProgressBarExtend.UpdateStatus(100, 85, "初始化综合单价", true);

                //招标投标界面
                m_ucProjectFee = new UI.Project.ProjectFee.UserControlProjectFeeList(m_projectEntity); // UserControlProjectFeeList
                m_ucProjectFee.Dock = DockStyle.Fill;
                c1DockingTabPageProjectFee.Controls.Add(m_ucProjectFee);
                ProgressBarExtend.UpdateStatus(100, 88, "初始化招投标表界面", true);
            }
            else
            {
                c1DockingTabBudget.TabPages.Remove(c1DockingTabPageTender);
            }

            // From here on the basic-information control counts as active, matching the first tab.
            // No SelectTab is sent to it at this point.
            m_activeUserControl = m_ucBaseInfo;

            // 报表输出处理
            m_ucReportOutput = new UserControlReport(m_projectEntity, m_projectEntity.ReportRoot, false);
            m_ucReportOutput.Dock = DockStyle.Fill;
            c1DockingTabPageReport.Controls.Add(m_ucReportOutput);
            ProgressBarExtend.UpdateStatus(100, 90, "初始化报表输出界面", true);

            ProgressBarExtend.UpdateStatus(100, 95, "加载默认材料库", true);
            ucResource.InitMaterialLibAsynchronous();

            ProgressBarExtend.UpdateStatus(100, 100, "工程初始化完成", true);

            // 根据参数来确定启动显示的视图
            if (m_projectEntity.BaseInfo.ProjectMode == ProjectMode.BILL)
            {
                // 招投标的优先级最高
                UpdateBillView();
            }
            else if (m_projectEntity.BaseInfo.SoftType == SoftType.PROJECT_EDE)
            {
                // For ration-mode EDE projects, the typical-analysis flag alone picks the view.
                // Bill projects go through UpdateBillView, which also honours the display view
                // type. Other projects keep the tabs set up above.
                if (SystemPathConfig.IsDisplayTypicalView) //= "True"
                    RefreshDistBillView(true);
                else
                    RefreshDistBillView(false);
            }

            ProgressBarExtend.Hide();
            // 注册快捷键F6 和 Ctrl+F
            KeyPreview = true;
            KeyDown += FormProjectBudget_KeyDown;
            Refresh();
            Application.DoEvents();
        }
        //快速查询选择后的单机事件
        void m_ucSearch_FindQuantityRecordEvent(Tool.SearchTool.SearchDetailResultEntity searchDetail, string formCaption)
        {
            // Search results never request a reflush of the combination quantities.
            FindQuantityRecordEvent(searchDetail.Quantity, formCaption, false);
        }
        private void FormProjectBudget_KeyDown(object sender, KeyEventArgs e)
        {
            // F6 goes to the active tab's control when it implements IKeyDownResourcePanel; other
            // controls never see it.
            if (e.KeyCode == Keys.F6)
            {
                if (m_activeUserControl != null)
                {
                    IKeyDownResourcePanel keyDown = m_activeUserControl as IKeyDownResourcePanel;
                    if (keyDown != null) keyDown.OnKeyDown();
                }
            }
            if (e.Control && e.KeyCode == Keys.F)
            {
                // Ctrl+F toggles the search pane between pinned and auto-hidden. It finds the pane
                // through the dock panel that Load placed first on the combination tab. It returns
                // without effect when that tab holds no controls, as in ImpMain projects.
                if (m_projectEntity.BaseInfo.ProjectMode == ProjectMode.BILL || m_projectEntity.BaseInfo.ProjectMode == ProjectMode.RATION )
                {
                    #region 获取组价取用界面的快捷查询面板
                    if (c1DockingTabPageCombinationEdit.Controls.Count < 1) return;
                    DockPanel dockPanel = c1DockingTabPageCombinationEdit.Controls[0] as DockPanel;
                    if (null == dockPanel) return;
                    DockContentCollection contentCollection = dockPanel.Contents;
                    foreach (IDockContent dockContent in contentCollection)
                    {
                        DockContent dockMainContent = (DockContent)dockContent;
                        FormDock frmDock = dockMainContent as FormDock;
                        if (frmDock == null) continue;
                        DockState state = frmDock.DockState;
                        // When the pane is pinned, its tab text offers hiding and focus moves to
                        // the search box. Otherwise the pane returns to auto-hide and the text
                        // offers showing it again.
                        if (state == DockState.DockRightAutoHide)
                        {
                            frmDock.TabText = "隐藏工程量搜索[Ctrl+F]";
                            frmDock.DockState = DockState.DockRight;
                            frmDock.Focus();
                            m_ucSearch.SetFocus();
                        }
                        else
                        {
                            frmDock.TabText = "显示工程量搜索[Ctrl+F]";
                            frmDock.DockState = DockState.DockRightAutoHide;
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// 更新界面项目显示
        /// </summary>
        public void UpdateBillView()
        {
            // The display view type decides first: the all-items view and the tender view take
            // precedence. Only otherwise does the typical-analysis flag choose between the two
            // standard views.
            if (SystemPathConfig.DisplayViewType == DisplayViewType.DIST_BILL_ALL_VIEW)
            {
                RefreshDistBillAllView();
            }
            else if (SystemPathConfig.DisplayViewType == DisplayViewType.DIST_BILL_TRENDER_VIEW)
            {
                RefreshDistBillTrenderView();
            }
            else
            {
                 // 其它的显示标准基价视图
                 if (SystemPathConfig.IsDisplayTypicalView) //= "True"
                     RefreshDistBillView(true);
                 else
                     RefreshDistBillView(false);
            }
        }

        /// <summary>
        /// 挂接窗体保存事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Subscribes to the static save event raised by the transfer tool. Because the event
            // is static, it keeps this form reachable until OnHandleDestroyed removes the handler.
            TransferEntity.postSaveEvent += new PostSaveDelegate(Save_TransferEntity);
        }

        /// <summary>
        /// 挂接窗体保存事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            try
            {
                #region u6ce8u9500u4fddu5b58u4e8bu4ef6
                // Removing with a new delegate instance works because delegates compare equal when
                // their target and method match.
                TransferEntity.postSaveEvent -= new PostSaveDelegate(Save_TransferEntity);
                this.KeyDown -= FormProjectBudget_KeyDown;

                if (m_ucBaseInfo != null)
                {
                    // Each child control is disposed and its field set to null. Methods called
                    // after destruction then see null and skip those controls.
                    m_ucBaseInfo.Dispose();
                    m_ucBaseInfo = null;
                }

                if (m_ucCombinationEdit != null)
                {
                    m_ucCombinationEdit.Dispose();
                    m_ucCombinationEdit = null;
                }

                if (m_ucAmountEdit != null)
                {
                    m_ucAmountEdit.Dispose();
                    m_ucAmountEdit = null;
                }

                if (m_ucFeeCollect != null)
                {
                    m_ucFeeCollect.Dispose();
                    m_ucFeeCollect = null;
                }

                if (m_ucFeeCollectTrender != null)
                {
                    m_ucFeeCollectTrender.Dispose();
                    m_ucFeeCollectTrender = null;
                }

                if (m_ucOtherFee != null)
                {
                    m_ucOtherFee.Dispose();
                    m_ucOtherFee = null;
                }

                if (m_ucProjectFee != null)
                {
                    m_ucProjectFee.Dispose();
                    m_ucProjectFee = null;
                }

                if (m_ucTotalPrice != null)
                {
                    m_ucTotalPrice.Dispose();
                    m_ucTotalPrice = null;
                }

                if (m_ucMaterialAnalyze != null)
                {
                    m_ucMaterialAnalyze.Dispose();
                    m_ucMaterialAnalyze = null;
                }

                if (m_ucReportOutput != null)
                {
                    m_ucReportOutput.Dispose();
                    m_ucReportOutput = null;
                }

                if (m_ucItemBill != null)
                {
                    m_ucItemBill.Dispose();
                    m_ucItemBill = null;
                }

                if (m_ucSporadicItem != null)
                {
                    m_ucSporadicItem.Dispose();
                    m_ucSporadicItem = null;
                }


                // The active control is only dropped, not disposed, because it refers to one of
                // the controls disposed in this method.
                if (m_activeUserControl != null)
                {
                    m_activeUserControl = null;
                }
                // The static resource manager is cleared only if it is still this form's. Another
                // project window may have replaced it since.
                if (QuantityEditCommon.ResourceManage == m_ucResource)
                {
                    QuantityEditCommon.ResourceManage = null;
                }
                if (m_ucResource != null)
                {
                    m_ucResource.CloseResourse();
                    m_ucResource.Dispose();
                    m_ucResource = null;
                }
                if (m_ucTypicalAnalyze != null)
                {
                    m_ucTypicalAnalyze.Dispose();
                    m_ucTypicalAnalyze = null;
                }
                if (null != m_ucSearch)
                {
                    // The search panel is only unhooked. It was parented to the dock form inside
                    // the combination tab.
                    m_ucSearch.FindQuantityRecordEvent -= m_ucSearch_FindQuantityRecordEvent;
                    m_ucSearch = null;
                }
                // Also unhooks the designer-wired handlers. Any exception in this cleanup is
                // swallowed, so handle destruction always completes.
                c1DockingTabBudget.SelectedIndexChanged -= new EventHandler(c1DockingTabRationBudget_SelectedIndexChanged);
                this.FormClosing -= new FormClosingEventHandler(FormRationBudgetMain_FormClosing);
                this.Load -= new EventHandler(FormProjectBudget_Load);

                #endregion
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region u5de5u7a0bu64cdu4f5cu65b9u6cd5

        private void c1DockingTabRationBudget_SelectedIndexChanged(object sender, EventArgs e)
        {
            // LeaveTab is sent before m_activeUserControl is reassigned, so it reaches the control
            // of the tab being left, not the new one.
            if (m_oldTabControlName != c1DockingTabBudget.SelectedTab.Text)
            {
                RaiseOnActiveEvent((int)FormCommandType.LeaveTab);
                m_isStat = false;
            }
            bool clearTypicalData = true;
            // Dispatch is by tab Text, so every title set in the designer or in Load needs a case
            // here. An unmatched title leaves m_activeUserControl pointing at the previous
            // control.
            switch (c1DockingTabBudget.SelectedTab.Text)
            {
                case "基本信息":
                    m_activeUserControl = m_ucBaseInfo;
                    // The basic-information tab recalculates the whole project before it is shown.
                    m_projectEntity.CalculateProject();
                    RaiseOnActiveEvent((int)FormCommandType.SelectTab);
                    m_isStat = true;
                    break;
                case "标准设计录入":
                case "组合件取用":
                    m_activeUserControl = m_ucCombinationEdit;
                    RaiseOnActiveEvent((int)FormCommandType.SelectTab);
                    break;
                case "工程量编辑":
                    m_activeUserControl = m_ucAmountEdit;
                    RaiseOnActiveEvent((int)FormCommandType.SelectTab);
                    break;
                case "典造分析":
                    m_activeUserControl = m_ucTypicalAnalyze;
                    // Staying on typical analysis keeps its library form; switching to any other
                    // tab hides it below.
                    clearTypicalData = false;
                    RaiseOnActiveEvent((int)FormCommandType.SelectTab);
                    break;
                case "其他项目清单":
                    m_activeUserControl = m_ucItemBill;
                    RaiseOnActiveEvent((int)FormCommandType.SelectTab);
                    break;
                case "取费汇总":
                    // The fee controls are null for bill-mode settlement projects, but their tabs
                    // are hidden then. RaiseOnActiveEvent does nothing for a null control.
                    m_activeUserControl = m_ucFeeCollect;
                    RaiseOnActiveEvent((int)FormCommandType.SelectTab);
                    break;
                case "其他费用":
                    m_activeUserControl = m_ucOtherFee;
                    RaiseOnActiveEvent((int)FormCommandType.SelectTab);
                    break;
                case "总算表":
                    m_activeUserControl = m_ucTotalPrice;
                    RaiseOnActiveEvent((int)FormCommandType.SelectTab);
                    break;
                case "主辅分析":
                    m_activeUserControl = m_ucMaterialAnalyze;
                    RaiseOnActiveEvent((int)FormCommandType.SelectTab);
                    break;
                case "招投标总价表":
                    m_activeUserControl = m_ucProjectFee;
                    RaiseOnActiveEvent((int)FormCommandType.SelectTab);
                    break;
                case "综合单价":
                    m_activeUserControl = m_ucFeeCollectTrender;
                    RaiseOnActiveEvent((int)FormCommandType.SelectTab);
                    break;
                case "报表输出":
                    // The report tab receives SelectTab only when its title differs from the
                    // previous tab's. Every other tab receives it on each selection change.
                    m_activeUserControl = m_ucReportOutput;
                    // 显示的时候再刷新报表
                    if (m_oldTabControlName != c1DockingTabBudget.SelectedTab.Text)
                    {
                        RaiseOnActiveEvent((int)FormCommandType.SelectTab);
                    }
                    break;
                case "零星项目":
                    m_activeUserControl = m_ucSporadicItem;
                    RaiseOnActiveEvent((int)FormCommandType.SelectTab);
                    break;
            }

            // 卸载下拉窗体
            if (clearTypicalData && m_ucTypicalAnalyze != null)
            {
                // HideLibForm runs on every switch to a tab other than typical analysis.
                m_ucTypicalAnalyze.HideLibForm();
            }

            // Recorded after the switch so the next change can be compared with it.
            m_oldTabControlName = c1DockingTabBudget.SelectedTab.Text;
            ProgressBarExtend.Hide();
        }

        private void RaiseOnActiveEvent(int commandID)
        {
            // Sends a command id to the active control. Nothing happens when no control is active
            // or the control exposes no command.
            UIEventCommand liblistCommand = GetFormCommand(m_activeUserControl);
            if (liblistCommand != null)
            {
                liblistCommand.Execute(commandID);
            }
        }
        private UIEventCommand GetFormCommand(object childForm)
        {
            // Looks up a public property named CurrentUICommand by reflection, so any control type
            // can take part without a shared interface. A null argument or a missing property
            // returns null. A property of an incompatible type makes the cast throw.
            if (childForm == null) return null;
            System.Reflection.PropertyInfo prop = childForm.GetType().GetProperty("CurrentUICommand");
            if (prop != null)
            {
                return (UIEventCommand)prop.GetValue(childForm, null);
            }
            return null;
        }
        #region u5de5u7a0bu4fddu5b58

        /// <summary>
        /// 关闭工程时提示保存
        /// </summary>
        void FormRationBudgetMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Cancel is set first, so any exception caught at the end leaves the window open.
                // When the MDI parent itself is closing, nothing else runs and the cancel stays
                // set.
                e.Cancel = true;
                if (e.CloseReason != CloseReason.MdiFormClosing)//工程由项目打开
                {
                    FormMain mainForm = this.MdiParent as FormMain;
                    
                    // A prompt is needed when the project was edited or its file does not exist
                    // yet. Otherwise the project is removed and the form closes silently with
                    // closeFlag 0.
                    if (m_projectEntity.IsEdit || !File.Exists(m_projectEntity.BaseInfo.FilePath))
                    {
                        int iResult = 0;
                        // Without edit (READ_WRITE) authority the project closes without a prompt and is
                        // never saved.
                        if (m_projectEntity.Password.Authority != PasswordEntity.PassWordAuthorityType.READ_WRITE)
                        {
                            e.Cancel = false;
                            iResult = 0;
                            ProjectEntityManager.RemoveProject(m_projectEntity);
                            ProjectEntityManager.ActiveProject = null;
                            return;
                        }

                        // Yes saves, and closes only when Save returns true. No closes without
                        // saving. Cancel keeps the window open. closeFlag on the main form is set
                        // to -1 exactly when the window stays open.
                        switch (MessageBoxExtend.Show("是否保存工程" + m_projectEntity.BaseInfo.FilePath + "？", "保存提示", true))
                        {
                            case DialogResult.Yes:
                                // Save reports its own failures; a failed save keeps the window
                                // open, as Cancel does.
                                if (!Save())
                                {
                                    e.Cancel = true;
                                    iResult = -1;
                                    this.DialogResult = DialogResult.Cancel;
                                    break;
                                }
                                e.Cancel = false;
                                iResult = 0;
                                // Removing the project from the manager and clearing the active
                                // project happen only on the paths where Cancel ends up false.
                                ProjectEntityManager.RemoveProject(m_projectEntity);//移除所有模块面板
                                ProjectEntityManager.ActiveProject = null;
                                this.DialogResult = DialogResult.Yes;
                                break;
                            case DialogResult.No:
                                e.Cancel = false;
                                iResult = 1;
                                ProjectEntityManager.RemoveProject(m_projectEntity);//移除所有模块面板
                                ProjectEntityManager.ActiveProject = null;
                                this.DialogResult = DialogResult.No;
                                break;
                            case DialogResult.Cancel:
                                e.Cancel = true;
                                iResult = -1;
                                this.DialogResult = DialogResult.Cancel;
                                break;
                        }
                        if (iResult == -1)
                        {
                            mainForm.closeFlag = -1;
                            return;
                        }
                    }
                    else
                    {
                        ProjectEntityManager.RemoveProject(m_projectEntity);//移除所有模块面板
                        ProjectEntityManager.ActiveProject = null;
                        e.Cancel = false;
                        mainForm.closeFlag = 0;
                    }
                }

            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("保存工程异常！");
                PopMessage.WriteLog(ex);
            }
            // GC.Collect runs whether or not the form actually closes.
            GC.Collect();
        }

        /// <summary>
        /// 保存具体的工程（由工程转移工具调用）
        /// </summary>
        /// <param name="filePath"></param>
        private void Save_TransferEntity(string filePath)
        {
            // The transfer tool's event reaches every open project window, and only the window
            // whose title equals the path saves. Save's result is ignored here.
            if (filePath != this.Text)
            {
                return;
            }

            try
            {
                Save();
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("保存工程异常！");
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// 保存工程
        /// </summary>
        /// <returns>工程是否保存成功</returns>
        private bool Save()
        {
            // Returns true only when ProjectEntityManager.SaveProject succeeds. Sequence: copy an
            // existing file to a .tmp backup beside it and delete the file, rebuild the file from
            // the project template while carrying over the .user report files from the backup,
            // then save. On failure the backup is restored. The backup is deleted at the end
            // either way. firstSave is true when the project file does not exist yet.
            bool firstSave = false;
            string oldTempFilePath = string.Empty;
            bool saved = false;

            // The limit counts the whole path string.
            if (m_projectEntity.BaseInfo.FilePath.Length > MAX_FILE_NAME_COUNT)//保存的文件名过长 提示
            {
                PopMessage.PopupMessage("文件保存路径太长，超出200个字符。保存工程失败！");
                return false;
            }

            //首次保存当前工程该变量为true
            if (File.Exists(m_projectEntity.BaseInfo.FilePath))
            {
                firstSave = false;
            }
            else
            {
                firstSave = true;
            }
            //生成临时bakup文件的名称（于工程同级目录）
            string bakFilePath = Path.GetDirectoryName(m_projectEntity.BaseInfo.FilePath) + "\\" + GuidExtend.GenGuid();

            // The backup sits in the project's own directory under a GUID name with .tmp appended.
            try
            {
                // Pending edits on the basic-information control are written to the entity first.
                // A basic-information control not derived from UserControlBasicInformation is
                // skipped.
                UI.Project.ProjectInfo.UserControlBasicInformation frmBaseInfo = m_ucBaseInfo as UI.Project.ProjectInfo.UserControlBasicInformation;
                if (frmBaseInfo != null)
                {
                    frmBaseInfo.Save();
                }

                // The old temp path is kept because the rebuild below overwrites TempFilePath, and
                // the cleanup after the save needs the original value.
                oldTempFilePath = m_projectEntity.BaseInfo.TempFilePath;

                //保存之前，先利用system.io.file.copy()把当前工程再copy一份到同级目录，名字随机，可根据需求修改类型，如不希望生成的头文件被打开可修改为.tmp这样的类型
                if (!firstSave)
                {
                    // An existing file is copied to the backup and then deleted, so the next block
                    // rebuilds the file from the template.
                    if (File.Exists(m_projectEntity.BaseInfo.FilePath))
                    {
                        File.Copy(m_projectEntity.BaseInfo.FilePath, bakFilePath + ".tmp");
                        File.Delete(m_projectEntity.BaseInfo.FilePath);
                    }
                }

                //如果当前工程已经被删除则从模板复制新的工程模板文件然后再从备份文件恢复工程报表和工程模板文件
                if (!File.Exists(m_projectEntity.BaseInfo.FilePath))
                {
                    // If the template file is missing, this step is skipped and the project file
                    // still does not exist when SaveProject runs.
                    if (File.Exists(m_projectEntity.BaseInfo.ProjectModelPath))
                    {
                        File.Copy(m_projectEntity.BaseInfo.ProjectModelPath, m_projectEntity.BaseInfo.FilePath);

                        if (File.Exists(bakFilePath + ".tmp"))
                        {
                            string tmpPath = Path.GetDirectoryName(m_projectEntity.BaseInfo.FilePath) + "\\tmp";
                            string tmp1Path = Path.GetDirectoryName(m_projectEntity.BaseInfo.FilePath) + "\\tmp1";

                            // The backup is unpacked into a tmp1 folder, its *.user files under 报表
                            // are copied into tmp\报表, and tmp1 is deleted, ignoring any failure of
                            // that delete. File.Copy without overwrite throws if a file of the
                            // same name is already in tmp\报表, which sends the save into the catch
                            // block.
                            ZipUtil.UnCompress(tmp1Path, bakFilePath + ".tmp", 2048);
                            string[] arrUserFilesPath = Directory.GetFiles(tmp1Path + "\\报表", "*.user");

                            if (!Directory.Exists(tmpPath + "\\报表"))
                            {
                                Directory.CreateDirectory(tmpPath + "\\报表");
                            }

                            for (int i = 0; i < arrUserFilesPath.Length; i++)
                            {
                                File.Copy(arrUserFilesPath[i], tmpPath + "\\报表\\" + Path.GetFileName(arrUserFilesPath[i]));
                            }

                            try
                            {
                                Directory.Delete(tmp1Path, true);
                            }
                            catch { }
                        }

                        ZipUtil.RebuildCompressFile(m_projectEntity.BaseInfo.FilePath);
                        m_projectEntity.BaseInfo.TempFilePath = CommonFunctions.FormatPath(m_projectEntity.BaseInfo.FilePath);
                    }
                }

                //首次保存时先备份临时工程文件
                if (firstSave)
                {
                    // A first save has no project file to back up, so the earlier temp file is
                    // backed up instead, if it exists.
                    if (File.Exists(oldTempFilePath))
                    {
                        File.Copy(oldTempFilePath, bakFilePath + ".tmp");
                    }
                }

                // 同时更新材料等信息
                QuantityEditCommon.StatProjectQuantity(m_projectEntity);
                // Quantities are restated and the project recalculated just before writing, so the
                // saved file carries current totals.
                m_projectEntity.CalculateProject();
                m_projectEntity.LoadCombinationQuantity(true);
                m_projectEntity.CombinationQuantityTable.Calculate(m_projectEntity);

                // On a failed save, the partly written file is deleted only when the old temp file
                // exists. The backup is copied back only when this was not a first save, so a
                // failed first save restores nothing.
                if (!ProjectEntityManager.SaveProject(m_projectEntity, m_projectEntity.BaseInfo.FilePath, true))
                {
                    if (File.Exists(m_projectEntity.BaseInfo.FilePath) && File.Exists(oldTempFilePath))
                    {
                        File.SetAttributes(m_projectEntity.BaseInfo.FilePath, FileAttributes.Normal);
                        File.Delete(m_projectEntity.BaseInfo.FilePath);
                    }
                    if (!firstSave)
                    {
                        if (File.Exists(bakFilePath + ".tmp"))
                        {
                            File.Copy(bakFilePath + ".tmp", m_projectEntity.BaseInfo.FilePath);//若保存失败则从备份文件恢复工程
                        }
                    }
                }
                else
                {
                    // Success clears the edit flag, which lets the closing handler skip its prompt
                    // later, and records the window title in the history list.
                    m_projectEntity.IsEdit = false;
                    saved = true;
                    //记录历史遗留工程
                    HistoryProjectManager.AddHistoryProject(this.Text);
                }
            }
            catch (Exception ex)
            {
                // Unlike the failure branch above, an exception restores the backup whenever it
                // exists, first saves included.
                PopMessage.PopupMessage(m_projectEntity.BaseInfo.FilePath + "保存失败！" + ex.Message);
                PopMessage.WriteLog(ex);
                //删除保存失败的工程文件
                if (File.Exists(m_projectEntity.BaseInfo.FilePath) && File.Exists(oldTempFilePath))
                {
                    File.SetAttributes(m_projectEntity.BaseInfo.FilePath, FileAttributes.Normal);
                    File.Delete(m_projectEntity.BaseInfo.FilePath);
                }
                if (File.Exists(bakFilePath + ".tmp"))
                {
                    File.Copy(bakFilePath + ".tmp", m_projectEntity.BaseInfo.FilePath);//若保存失败则从备份文件恢复工程
                }
            }

            try
            {
                //delete the .tmp and reset the TempFilePath double check
                m_projectEntity.BaseInfo.TempFilePath = CommonFunctions.FormatPath(oldTempFilePath);
                if (!CommonFunctions.FilePathEquals(m_projectEntity.BaseInfo.TempFilePath, m_projectEntity.BaseInfo.FilePath) && File.Exists(m_projectEntity.BaseInfo.FilePath))
                {
                    if (File.Exists(m_projectEntity.BaseInfo.TempFilePath))
                    {
                        File.SetAttributes(m_projectEntity.BaseInfo.TempFilePath, FileAttributes.Normal);
                        File.Delete(m_projectEntity.BaseInfo.TempFilePath);
                    }
                    //然后修改baseinfo的tempfilepath记录的路径为主路径，用于判断保存成功
                    m_projectEntity.BaseInfo.TempFilePath = CommonFunctions.FormatPath(m_projectEntity.BaseInfo.FilePath);
                }
                if (File.Exists(bakFilePath + ".tmp"))
                {
                    // Read-only or other attributes are cleared first so File.Delete can remove
                    // the backup.
                    File.SetAttributes(bakFilePath + ".tmp", FileAttributes.Normal);
                    File.Delete(bakFilePath + ".tmp");
                }
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }


            //保存完毕删除临时生成的bak文件
            try
            {
                // Deletion is tried again in a separate try, so a failure in the block above still
                // leaves a chance to remove the backup.
                if (File.Exists(bakFilePath + ".tmp"))
                {
                    File.SetAttributes(bakFilePath + ".tmp", FileAttributes.Normal);
                    File.Delete(bakFilePath + ".tmp");
                }
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }

            return saved;
        }

        /// <summary>
        /// Switches to the tab that owns the target editor and asks that editor to locate the
        /// quantity. The caption 工程量编辑界面 selects the amount editor; any other caption selects the
        /// combination editor, except in ImpMain projects, where nothing happens. Tabs are chosen
        /// by index: 1 for combination and 2 for amount edit in EDE projects, and 1 for amount edit
        /// in ImpMain. These indices depend on the tab order set up in Load and ShowTab.
        /// </summary>
        private void FindQuantity(QuantityBaseEntity qty, string formCaption, LSMEntity lsm = null)
        {
            if (m_projectEntity.BaseInfo.SoftType == SoftType.PROJECT_EDE)
            {
                if (m_projectEntity.BaseInfo.ProjectMode == ProjectMode.BILL)
                {
                    if (formCaption == "工程量编辑界面")
                    {
                        UI.Project.QuantityEdit.UserControlProjectAmountEdit amountEdit = m_ucAmountEdit as UI.Project.QuantityEdit.UserControlProjectAmountEdit;
                        // If the control is not of the expected type, the call returns before the
                        // tab changes.
                        if (amountEdit == null) return;
                        c1DockingTabBudget.SelectedIndex = 2;
                        amountEdit.FindQuantity(qty, lsm);
                    }
                    else
                    {
                        UI.Project.QuantityEdit.UserControlProjectCombinationEdit combinationEdit = m_ucCombinationEdit as UI.Project.QuantityEdit.UserControlProjectCombinationEdit;
                        if(combinationEdit == null) return;
                        c1DockingTabBudget.SelectedIndex = 1;
                        combinationEdit.FindQuantity(qty, lsm);
                    }
                }
                else if (m_projectEntity.BaseInfo.ProjectMode == ProjectMode.RATION)
                {
                    if (formCaption == "工程量编辑界面")
                    {
                        UI.Project.QuantityEdit.UserControlProjectAmountEdit4Ration amountEdit4Ration = m_ucAmountEdit as UI.Project.QuantityEdit.UserControlProjectAmountEdit4Ration;
                        if (amountEdit4Ration == null) return;
                        c1DockingTabBudget.SelectedIndex = 2;
                        amountEdit4Ration.FindQuantity(qty, lsm);
                    }
                    else
                    {
                        UI.Project.QuantityEdit.UserControlProjectCombinationEdit4Ration combinationEdit4Ration = m_ucCombinationEdit as UI.Project.QuantityEdit.UserControlProjectCombinationEdit4Ration;
                        if (combinationEdit4Ration == null) return;
                        c1DockingTabBudget.SelectedIndex = 1;
                        combinationEdit4Ration.FindQuantity(qty, lsm);
                    }
                }

            }
            else if (m_projectEntity.BaseInfo.SoftType == SoftType.PROJECT_IMPMAIN)
            {
                if (formCaption == "工程量编辑界面")
                {
                    UI.Project.QuantityEdit.UserControlProjectAmountEdit4ImpMain frmAmountEditImpMain = m_ucAmountEdit as UI.Project.QuantityEdit.UserControlProjectAmountEdit4ImpMain;
                    if (frmAmountEditImpMain == null) return;
                    c1DockingTabBudget.SelectedIndex = 1;
                    frmAmountEditImpMain.FindQuantity(qty, lsm);
                }
            }
        }

        /// <summary>
        /// Shared by the amount editors and material analysis; it forwards the request unchanged.
        /// </summary>
        private void m_ucAmountEdit_FindQuantityRecordEvent(QuantityBaseEntity qty, string formCaption, LSMEntity lsm = null)
        {
            FindQuantity(qty, formCaption, lsm);
        }

        private void m_ucCombinationEdit_FindQuantityRecordEvent(QuantityBaseEntity qty, string formCaption, LSMEntity lsm = null)
        {
            FindQuantity(qty, formCaption, lsm);
        }

        /// <summary>
        /// 根据树节点查找工程量表
        /// </summary>
        /// <param name="qty"></param>
        /// <param name="formCaption">界面名称</param>
        public void FindQuantityRecordEvent(QuantityBaseEntity qty, string formCaption, bool reflush, LSMEntity lsm = null)
        {
            // Before a look-up aimed at the combination editor, reflush makes that editor refresh
            // its combination quantities first. The amount-editor caption or a missing combination
            // editor skips this step.
            if (formCaption != "工程量编辑界面" && null != m_ucCombinationEdit)
            {
                if (reflush)
                {
                    if (m_projectEntity.BaseInfo.ProjectMode == ProjectMode.BILL)
                    {
                        UI.Project.QuantityEdit.UserControlProjectCombinationEdit frmCombination = m_ucCombinationEdit as UI.Project.QuantityEdit.UserControlProjectCombinationEdit;
                        if (frmCombination != null)
                        {
                            frmCombination.FlushCombinQuantity();
                        }
                    }
                    else if (m_projectEntity.BaseInfo.ProjectMode == ProjectMode.RATION)
                    {
                        UI.Project.QuantityEdit.UserControlProjectCombinationEdit4Ration frmCombination = m_ucCombinationEdit as UI.Project.QuantityEdit.UserControlProjectCombinationEdit4Ration;
                        if (null != frmCombination)
                        {
                            frmCombination.FlushCombinQuantity();
                        }
                    }
                }
            }

            FindQuantity(qty, formCaption, lsm);
        }

        #endregion
        #endregion

        #region u7f16u5199u517cu5bb9u66f4u65b0u4ee3u7801uff0cu6839u636eu4e0du540cu7684u53c2u6570u663eu793au4e0du540cu7684u9879u76eeu5185u5bb9
        /// <summary>
        /// 获取实例
        /// </summary>
        /// <param name="path">资源实例的路径</param>
        /// <returns></returns>
        public object GetResourceByPath(string path)
        {
            // Always returns null, so an IResourceOwner caller gets no resource from this form.
            return null;
        }
        /// <summary>
        /// 选择tab页时的显示
        /// </summary>
        /// <param name="pages"></param>
        private void ShowTab(params C1DockingTabPage[] pages)
        {
            // Rebuilds the tab set to exactly the given pages. Unlisted pages are removed from the
            // end backwards so the remaining indices stay valid during removal, and then the
            // missing ones are inserted. BeginUpdate and EndUpdate wrap the whole change.
            c1DockingTabBudget.BeginUpdate();
            C1DockingTabPage select = c1DockingTabBudget.SelectedTab;
            for (int i = c1DockingTabBudget.TabPages.Count - 1; i >= 0; i--)
            {
                C1DockingTabPage item = c1DockingTabBudget.TabPages[i];
                if (!pages.Contains(item))
                {
                    c1DockingTabBudget.TabPages.Remove(item);
                }
            }
            InsertTab(pages);
            // The previously selected page stays selected if it is still listed; otherwise the
            // first tab is selected. Example: leaving the typical view while on 典造分析 removes that
            // page, so the selection falls to the first tab.
            if (c1DockingTabBudget.SelectedTab != select)
            {
                if (pages.Contains(select))
                {
                    c1DockingTabBudget.SelectedTab = select;
                }
                else
                {
                    c1DockingTabBudget.SelectedIndex = 0;
                }
            }
            c1DockingTabBudget.EndUpdate();

        }
        /// <summary>
        /// 删除界面
        /// </summary>
        /// <param name="pages"></param>
        private void RemoveTab(params C1DockingTabPage[] pages)
        {
            // Removes only pages that are currently present.
            foreach (C1DockingTabPage item in pages)
            {
                if (c1DockingTabBudget.TabPages.Contains(item)) c1DockingTabBudget.TabPages.Remove(item);
            }
        }
        /// <summary>
        /// 插入界面
        /// </summary>
        /// <param name="pages"></param>
        private void InsertTab(params C1DockingTabPage[] pages)
        {
            // Each missing page goes to index i, its position in the list. This produces the
            // listed order when the pages still present are already in that relative order.
            // Example: with BaseInfo, CombinationEdit, QuantityEdit and FeeCollect present and
            // TypicalAnalyze fourth in the list, TypicalAnalyze is inserted at index 3, between
            // QuantityEdit and FeeCollect.
            for (int i = 0; i < pages.Length; i++)
            {
                C1DockingTabPage item = pages[i];
                if (!c1DockingTabBudget.TabPages.Contains(item))
                {
                    c1DockingTabBudget.TabPages.Insert(i, item);
                }
            }
        }

        /// <summary>
        /// 根据参数来确定启动显示无典造分析模式或者典造分析两种模式的视图
        /// </summary>
        /// <param name="bDisplayTypicalView"></param>
        public void RefreshDistBillView(bool bDisplayTypicalView)
        {
            // Affects only non-settlement EDE projects. When requested and the project is not
            // rush-repair, the typical-analysis tab is shown and its control created. Otherwise
            // the tab is hidden and its control disposed. The sporadic tab follows the same
            // condition used in Load.
            if (m_projectEntity.BaseInfo.SoftType != SoftType.PROJECT_EDE)
            {
                return;
            }

            if (m_projectEntity.BaseInfo.IsSettlement)
            {
                return;
            }

            if (bDisplayTypicalView && !m_projectEntity.IsRushRepair())
            {
                // 界面显示典造分析模式
                // 加载典造分析界面
                LoadTypicalAnalyze();

                // 零星项目
                if ((m_projectEntity.BaseInfo.ProjectMode == ProjectMode.RATION || (m_projectEntity.IsBillRushRepair())) && m_projectEntity.BaseInfo.SoftType == SoftType.PROJECT_EDE && GlobalVariables.GetFeatures(Features.SporadicItem))
                {
                    this.ShowTab(c1DockingTabPageBaseInfo, c1DockingTabPageCombinationEdit, c1DockingTabPageQuantityEdit,
                        c1DockingTabPageTypicalAnalyze, c1DockingTabPageFeeCollect, c1DockingTabPageOtherFee,
                        c1DockingTabPageTotal, c1DockingTabPageSporadicItem, c1DockingTabPageMEAnalyze, c1DockingTabPageReport);
                }
                else
                {
                    this.ShowTab(c1DockingTabPageBaseInfo, c1DockingTabPageCombinationEdit, c1DockingTabPageQuantityEdit,
                        c1DockingTabPageTypicalAnalyze, c1DockingTabPageFeeCollect, c1DockingTabPageOtherFee,
                        c1DockingTabPageTotal, c1DockingTabPageMEAnalyze,c1DockingTabPageReport);
                }
            }
            else
            {
                // 零星项目
                if ((m_projectEntity.BaseInfo.ProjectMode == ProjectMode.RATION || (m_projectEntity.IsBillRushRepair())) && m_projectEntity.BaseInfo.SoftType == SoftType.PROJECT_EDE && GlobalVariables.GetFeatures(Features.SporadicItem))
                {
                    // 界面显示标准基价视图
                    this.ShowTab(c1DockingTabPageBaseInfo, c1DockingTabPageCombinationEdit, c1DockingTabPageQuantityEdit,
                        c1DockingTabPageFeeCollect, c1DockingTabPageOtherFee,
                        c1DockingTabPageTotal, c1DockingTabPageSporadicItem, c1DockingTabPageMEAnalyze,c1DockingTabPageReport);
                }
                else
                {
                    // 界面显示标准基价视图
                    this.ShowTab(c1DockingTabPageBaseInfo, c1DockingTabPageCombinationEdit, c1DockingTabPageQuantityEdit,
                        c1DockingTabPageFeeCollect, c1DockingTabPageOtherFee,
                        c1DockingTabPageTotal, c1DockingTabPageMEAnalyze,c1DockingTabPageReport);
                }

                UnLoadTypicalAnalyze();
            }

            // Basic information updates its bill view only when it is the active tab's control.
            if (m_activeUserControl is UserControlBasicInformation)
            {
                (m_activeUserControl as UserControlBasicInformation).UpdateBillView();
            }
        }

        /// <summary>
        /// Same tab logic as RefreshDistBillView, with the two guards in the opposite order. It
        /// does not tell the basic-information control to update its bill view.
        /// </summary>
        public void RefreshDistTypicalView(bool bDisplayTypicalView)
        {
            if (m_projectEntity.BaseInfo.IsSettlement)
            {
                return;
            }

            if (m_projectEntity.BaseInfo.SoftType != SoftType.PROJECT_EDE)
            {
                return;
            }

            if (bDisplayTypicalView && !m_projectEntity.IsRushRepair())
            {
                // 界面显示典造分析模式
                // 加载典造分析界面
                LoadTypicalAnalyze();

                // 零星项目
                if ((m_projectEntity.BaseInfo.ProjectMode == ProjectMode.RATION || (m_projectEntity.IsBillRushRepair())) && m_projectEntity.BaseInfo.SoftType == SoftType.PROJECT_EDE && GlobalVariables.GetFeatures(Features.SporadicItem))
                {
                    this.ShowTab(c1DockingTabPageBaseInfo, c1DockingTabPageCombinationEdit, c1DockingTabPageQuantityEdit,
                        c1DockingTabPageTypicalAnalyze, c1DockingTabPageFeeCollect, c1DockingTabPageOtherFee,
                        c1DockingTabPageTotal, c1DockingTabPageSporadicItem, c1DockingTabPageMEAnalyze, c1DockingTabPageReport);
                }
                else
                {
                    this.ShowTab(c1DockingTabPageBaseInfo, c1DockingTabPageCombinationEdit, c1DockingTabPageQuantityEdit,
                        c1DockingTabPageTypicalAnalyze, c1DockingTabPageFeeCollect, c1DockingTabPageOtherFee,
                        c1DockingTabPageTotal, c1DockingTabPageMEAnalyze,c1DockingTabPageReport);
                }
            }
            else
            {
                // 零星项目
                if ((m_projectEntity.BaseInfo.ProjectMode == ProjectMode.RATION || (m_projectEntity.IsBillRushRepair())) && m_projectEntity.BaseInfo.SoftType == SoftType.PROJECT_EDE && GlobalVariables.GetFeatures(Features.SporadicItem))
                {
                    // 界面显示标准基价视图
                    this.ShowTab(c1DockingTabPageBaseInfo, c1DockingTabPageCombinationEdit, c1DockingTabPageQuantityEdit,
                        c1DockingTabPageFeeCollect, c1DockingTabPageOtherFee,
                        c1DockingTabPageTotal, c1DockingTabPageSporadicItem, c1DockingTabPageMEAnalyze, c1DockingTabPageReport);
                }
                else
                {
                    // 界面显示标准基价视图
                    this.ShowTab(c1DockingTabPageBaseInfo, c1DockingTabPageCombinationEdit, c1DockingTabPageQuantityEdit,
                        c1DockingTabPageFeeCollect, c1DockingTabPageOtherFee,
                        c1DockingTabPageTotal, c1DockingTabPageMEAnalyze,c1DockingTabPageReport);
                }

                UnLoadTypicalAnalyze();
            }
        }

        /// <summary>
        /// 根据参数来确定启动显示全工程视图
        /// </summary>
        public void RefreshDistBillAllView()
        {
            // Runs for bill-mode, non-settlement projects only. With the mode fixed to BILL, the
            // sporadic condition reduces to IsBillRushRepair, EDE and the feature. This view adds
            // the other-item bill, unit-price and total-price tabs and always unloads typical
            // analysis.
            if (m_projectEntity.BaseInfo.ProjectMode != ProjectMode.BILL)
            {
                return;
            }

            if (m_projectEntity.BaseInfo.IsSettlement)
            {
                return;
            }

            if((m_projectEntity.BaseInfo.ProjectMode == ProjectMode.RATION || (m_projectEntity.IsBillRushRepair())) && m_projectEntity.BaseInfo.SoftType == SoftType.PROJECT_EDE && GlobalVariables.GetFeatures(Features.SporadicItem))
            {
                this.ShowTab(c1DockingTabPageBaseInfo, c1DockingTabPageCombinationEdit, c1DockingTabPageQuantityEdit,
                    c1DockingTabPageItemBill, c1DockingTabPageFeeCollect, c1DockingTabPageOtherFee,
                    c1DockingTabPageTotal, c1DockingTabPageMEAnalyze, c1DockingTabPageSporadicItem, c1DockingTabPageTender, c1DockingTabPageProjectFee,c1DockingTabPageReport);
            }
            else
            {
                this.ShowTab(c1DockingTabPageBaseInfo, c1DockingTabPageCombinationEdit, c1DockingTabPageQuantityEdit,
                    c1DockingTabPageItemBill, c1DockingTabPageFeeCollect, c1DockingTabPageOtherFee,
                    c1DockingTabPageTotal, c1DockingTabPageMEAnalyze, c1DockingTabPageTender, c1DockingTabPageProjectFee,c1DockingTabPageReport);
            }
            // 界面显示标准基价视图
            UnLoadTypicalAnalyze();

            if (m_activeUserControl is UserControlBasicInformation)
            {
                (m_activeUserControl as UserControlBasicInformation).UpdateBillView();
            }
        }

        /// <summary>
        /// 根据参数来确定启动显示招标文件的视图
        /// </summary>
        public void RefreshDistBillTrenderView()
        {
            // Same guards as the all-items view. This view leaves out fee collection, other fees
            // and totals but keeps the unit-price and total-price tabs.
            if (m_projectEntity.BaseInfo.ProjectMode != ProjectMode.BILL)
            {
                return;
            }

            if (m_projectEntity.BaseInfo.IsSettlement)
            {
                return;
            }

            if ((m_projectEntity.BaseInfo.ProjectMode == ProjectMode.RATION || (m_projectEntity.IsBillRushRepair())) && m_projectEntity.BaseInfo.SoftType == SoftType.PROJECT_EDE && GlobalVariables.GetFeatures(Features.SporadicItem))
            {
                this.ShowTab(c1DockingTabPageBaseInfo, c1DockingTabPageCombinationEdit, c1DockingTabPageQuantityEdit,
                    c1DockingTabPageItemBill, c1DockingTabPageMEAnalyze, c1DockingTabPageSporadicItem, c1DockingTabPageTender, c1DockingTabPageProjectFee,c1DockingTabPageReport);
            }
            else
            {
                this.ShowTab(c1DockingTabPageBaseInfo, c1DockingTabPageCombinationEdit, c1DockingTabPageQuantityEdit,
                    c1DockingTabPageItemBill, c1DockingTabPageMEAnalyze, c1DockingTabPageTender, c1DockingTabPageProjectFee,c1DockingTabPageReport);
            }

            // 界面显示标准基价视图
            UnLoadTypicalAnalyze();

            if (m_activeUserControl is UserControlBasicInformation)
            {
                (m_activeUserControl as UserControlBasicInformation).UpdateBillView();
            }
        }
        /// <summary>
        /// 刷新报表视图
        /// </summary>
        public void RefreshReportView()
        {
            // Sends SelectTab again only when the combination, quantity-edit or report tab is
            // selected; other tabs are left as they are.
            string strText = c1DockingTabBudget.SelectedTab.Text;
            switch (strText)
            {
                case "标准设计录入":
                case "组合件取用":
                case "工程量编辑":
                case "报表输出":
                    RaiseOnActiveEvent((int)FormCommandType.SelectTab);
                    break;
                default:
                    return;
            }
        }

        private void LoadTypicalAnalyze()
        {
            // 添加典造分析界面
            if (m_ucTypicalAnalyze == null)
            {
                // 典造分析界面
                m_ucTypicalAnalyze = new UI.Project.QuantityEdit.UserControlTypicalAnalyze(m_projectEntity);
                m_ucTypicalAnalyze.Dock = DockStyle.Fill;
                this.c1DockingTabPageTypicalAnalyze.Controls.Add(m_ucTypicalAnalyze);
            }
        }

        private void UnLoadTypicalAnalyze()
        {
            if (m_ucTypicalAnalyze != null)
            {
                // The control writes back its library link data before it is disposed. The
                // collect, wait-for-finalizers, collect sequence lets objects released by
                // finalizers be reclaimed in the second pass.
                m_ucTypicalAnalyze.UpdateProjectConnectLibData();

                m_ucTypicalAnalyze.Dispose();
                m_ucTypicalAnalyze = null;

                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
        }

        public bool IsQuantityEdit()
        {
            // Compares page Names as set by the designer and gives the same answer as
            // SlectTabIsCombinQuantityEdit.
            if (c1DockingTabBudget.SelectedTab.Name.Equals("c1DockingTabPageQuantityEdit") 
                || c1DockingTabBudget.SelectedTab.Name.Equals("c1DockingTabPageCombinationEdit"))
            {
                return true;
            }

            return false;
        }

        #endregion
    }
}
