/*
 * Presents a tabbed panel: the resource page swaps one library view into panelSelectResource, and
 * the project-info page swaps host-supplied views into panelSelectProjectInfo. Clicking a library
 * checkbox sets up the toolbar, creates that library's view on first use and lists the folder's
 * library files in comboBoxDocument. Selecting a file there raises SelectedIndexChanged, and
 * c1Combo_TextChanged passes it to OpenResourcelibFile, which opens the manager and puts the view
 * in the panel. Picks and double-clicks in the child views, and the insert and replace buttons,
 * reach the host through AddResourceDataEvent and the three LSM events. The ration, material and
 * single-fee managers open lazily and are shared by the lookup methods the host calls. Init
 * decides which libraries are shown, and RemoveAllEvent tears the child views down.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Model.ResourceModel;
using C1.Win.C1Command;
using C1.Win.C1Input;
using Base.BaseData;
using Base.BaseInterface;
using Base.BaseSetting;
using Base.CustomControls;
using Model.ProjectModel;
using UI.Resource.MaterialLib;
using UI.Resource.RationLib;
using UI.Resource.StandardDesignLib;
using System.IO;
using static Base.BaseData.DefineEnum;
using System.Linq;
using IniClass;
using ListItem = Base.BaseSetting.GlobalVariables.ListItem;

namespace UI.ResourceManager
{
    /// <summary>
    /// 添加工程量
    /// </summary>
    public partial class UserControlResourceManager : BaseUserControl, IResourceManager, IResourceOwner
    {
        #region 消息

        /// <summary>
        /// The fourth argument carries the quantity. It is 1 on every path except the standard
        /// design, combination and typical-cost inserts, which read the number typed into
        /// numericUpDownQuantity. The third argument is a path string, which only the bill insert
        /// fills.
        /// </summary>
        public event AddResourceDataHandle AddResourceDataEvent;//添加清单项
        /// <summary>
        /// Receives a single picked LSM object from the material-library or user-defined add
        /// dialogs, or a List&lt;ResLSMEntity&gt; built by the add-fee button, so subscribers must
        /// handle both shapes.
        /// </summary>
        public event AddLSMHandle AddLSMEvent;//添加人材机项
        /// <summary>
        /// Takes no arguments. The delete button passes nothing about a selection, so the host
        /// decides what to remove.
        /// </summary>
        public event RemoveLSMHandle RemoveLSMEvent;//删除人材机项
        /// <summary>
        /// Raised in place of AddLSMEvent when IsRepaceLSM is true at the moment an item is picked
        /// in the LSM dialog.
        /// </summary>
        public event ReplaceLSMHandle ReplaceLSMEvent;//替换人材机项
        /// <summary>
        /// Returns the remembered material path. That path changes only when saving the default
        /// succeeds, so it can lag behind the file that OpenResourcelibFile actually opened into
        /// m_materialManager.
        /// </summary>
        public string CurrentMaterialLibpath//当前材料库路径
        {
            get { return m_curMaterialLibpath; }
        }

        #endregion

        #region 委托
        /// <summary>
        /// Lets GetAllSingleFee and CheckAndOpenSingleFeeLib run OpenSingleFeeLib on the UI thread
        /// through Control.Invoke, passing false so that no view is built.
        /// </summary>
        private delegate void OpenSingleFeeLibDelegate(bool bRefreshUI = true);

        #endregion

        #region 字段

        //当前选中的工程信息按钮
        private CheckBox m_selectCheckBox;
        /// <summary>
        /// Picks which default-path keys the material, ration and single-fee libraries read and
        /// write. PROJECT_IMPMAIN uses the IMPMAIN keys and every other type uses the DISTRIBUTE
        /// keys. The standard design, combination and typical-cost defaults always use DISTRIBUTE
        /// keys.
        /// </summary>
        public SoftType sm_softType;
        /// <summary>
        /// In RATION mode the load-related-ration checkbox is shown at construction and again
        /// whenever the material library is selected. The other library handlers hide it.
        /// </summary>
        public ProjectMode m_projectMode;

        /// <summary>
        /// SetUIEnable reads this only from Init, so a change to it takes effect at the next Init
        /// call.
        /// </summary>
        public bool UIEnable = true;//资源库控件是否可用

        //工程信息界面控件
        private UserControl m_infoUserControl = null;
        //工作内容界面控件
        private UserControl m_workContentUserControl = null;
        //项目特征界面控件
        private UserControl m_characterItemUserControl = null;
        //计算规则界面控件
        private UserControl m_calcRuleUserControl = null;
        //清单取费表
        private UserControl m_billCollectFee = null;
        //清单综合单价
        private UserControl m_billTrenderFee = null;
        //修正清单取费表
        private UserControl m_billTypicalFee = null;
        //空面板
        private UserControlNull m_userControlNull = new UserControlNull();

        /// <summary>
        /// The file last chosen for each library. For most libraries a blank value makes the click
        /// handler fall back to the saved default or a fixed folder. The Excel path is seeded with
        /// the Excel folder by InitExcelLib.
        /// </summary>
        private string m_curRationLibpath = "";
        private string m_curMaterialLibpath = "";
        private string m_curStandardLibpath = "";
        private string m_curCombinaLibpath = "";
        private string m_curTypicalLibpath = "";
        private string m_curOnlyLibpath = "";
        private string m_curExcelLibpath = "";

        /// <summary>
        /// Each manager is opened on first need and cached. OpenResourcelibFile and
        /// LoadSingleFeeLibFile reopen a manager only when the picked file differs from its own
        /// path. The lookup methods open one only while the field is null.
        /// </summary>
        private MaterialLibManager m_materialManager = null;
        private RationLibManager m_rationManager = null;
        private SingleFeeManager m_singleFeeManager = null;

        //材料库
        private UserControlMaterialLibExtend ucMaterialLib = null;
        //定额库
        private UserControlRationLibExtend ucRationLib = null;
        //材机库
        private UI.Resource.LabourStuffMachineLib.UserControlLabourStuffMachineLib ucLSMLib = null;
        //标准设计库
        private UI.Resource.StandardDesignLib.UserControlStandardDesignSelectList ucStandardDesignLib = null;
        //组合库
        private UI.Resource.StandardDesignLib.UserControlStandardDesignSelectList ucCombinationDesignLib = null;
        //独立费
        private UI.Resource.SingleFeeLib.UserControlSingleFeeLib ucSingleFeeLib = null;
        //清单指引
        private UI.Resource.BillLib.UserControlBillLib ucBillLib = null;
        //excel资源库
        private UI.Resource.ExcelLib.UserControlExcelLib ucExcelLib = null;
        //典型造价
        private UI.Resource.TypicalCostLib.UserControlTypicalStandardDesignSelectList ucTypicalStandarLib = null;

        //替换人材机
        private bool IsRepaceLSM = false;
        /// <summary>
        /// Holds the most recent dialog built by ShowLSMLib so that the pick handler can close it.
        /// Each call of ShowLSMLib replaces it.
        /// </summary>
        private C1.Win.C1Ribbon.C1RibbonForm lsmForm = null;

        /// <summary>
        /// Set once the default ration or bill library has been auto-selected.
        /// checkBoxStandardDesign_Click also clears the ration flag, which makes the ration library
        /// load again on a later Init.
        /// </summary>
        private bool bClickRationFirst = false;
        private bool bClickBillFirst = false;
        /// <summary>
        /// Filled by single clicks in the ration view and read by the insert and replace buttons.
        /// Nothing resets it, so it keeps the last clicked ration after the user switches
        /// libraries.
        /// </summary>
        private object m_selectedRationEntity = null; //当前选中的定额信息 代码

        /// <summary>
        /// One tooltip instance is reused. It is filled on mouse enter and emptied on mouse leave.
        /// </summary>
        private ToolTip m_c1ButtonResetTip = new ToolTip();

        /// <summary>
        /// Cached price-library ID. A blank value means unresolved, which makes GetPriceLibID read
        /// the ini settings. OpenResourcelibFile blanks it whenever a material file is opened.
        /// </summary>
        private string m_strMaterialLibID = "";

        #endregion

        #region 构造函数

        /// <summary>
        /// Both parameters are stored before anything else because GetRationLibFilePath and
        /// GetMaterialLibFilePath, called at the end, branch on sm_softType.
        /// </summary>
        public UserControlResourceManager(SoftType softType = SoftType.PROJECT_EDE, ProjectMode projectMode = default(ProjectMode))
        {
            this.sm_softType = softType;
            this.m_projectMode = projectMode;
            InitializeComponent();
            base.SetDoubleBuffered();
            // The tooltip handlers are attached in code rather than in the designer.
            // RemoveAllEvent detaches them together with the designer-wired handlers.
            c1ButtonReset.MouseEnter += toolTip_MouseEnter;
            c1ButtonReset.MouseLeave += toolTip_MouseLeave;
            //添加工程信息界面控件
            m_infoUserControl = m_userControlNull;
            // Setting Parent puts the empty placeholder on the project-info page until
            // SetInfomationUserControl supplies real views.
            m_infoUserControl.Parent = panelSelectProjectInfo;
            m_infoUserControl.Dock = DockStyle.Fill;
            // The four LSM editing buttons stay hidden until Init's LSM flag or the
            // rationLSMEditable argument of SetInfomationUserControl turns them on.
            toolStripMenuAdd.Visible = false;
            c1ButtonAddFee.Visible = false;
            c1ButtonDelete.Visible = false;
            c1ButtonRationReplace.Visible = false;
            // m_selectCheckBox must never be null, because SetInfomationUserControl reads its
            // Visible property before any info button has been clicked.
            m_selectCheckBox = this.checkBoxProjectInfo;
            //材料与定额库路径初始化
            m_curRationLibpath = GetRationLibFilePath();
            m_curMaterialLibpath = GetMaterialLibFilePath();
            // This is only the starting state. Every library handler sets this box's visibility
            // again, and only the material handler can show it, and only in RATION mode.
            this.checkBoxLoadRation.Visible = this.m_projectMode == ProjectMode.RATION;
        }


        #endregion

        #region 相关事件与方法


        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }


        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Teardown runs after the base call. If the handle were created again, the removed
            // handlers and disposed views would not come back, because nothing re-adds them.
            RemoveAllEvent();
        }

        /// <summary>
        /// Tears down the child library controls and every handler this control added. It runs when
        /// the window handle is destroyed and through CloseResourse, so it can run twice; each
        /// block first checks its field for null and then sets it back to null.
        /// </summary>
        private void RemoveAllEvent()
        {
            // The panel is cleared before the children are disposed, so that none of the disposed
            // children stays parented to the live panel.
            panelSelectResource.Controls.Clear();
            if (null != ucMaterialLib)
            {
                ucMaterialLib.SelectMaterialItemEvent -= SelectMaterialItemEventImpl;//选择材料事件
                ucMaterialLib.ChangePriceEvent -= ChangePriceMessageImpl;//修改价格事件
                // Each child is unsubscribed before Dispose, so events raised while it is being
                // disposed no longer reach this control.
                ucMaterialLib.Dispose();
                ucMaterialLib = null;
            }
            if (null != ucRationLib)
            {
                ucRationLib.SelectRationItemEvent -= SelectRationItemEventImpl;//选择定额事件
                ucRationLib.Dispose();
                ucRationLib = null;
            }
            if (null != ucSingleFeeLib)
            {
                ucSingleFeeLib.SelectOnlyFeeItemEvent -= SelectSingleItemEventImpl;
                ucSingleFeeLib.Dispose();
                ucSingleFeeLib = null;
            }
            if (null != ucLSMLib)
            {
                ucLSMLib.SelectLsmItemEvent -= SelectLsmItemEventImpl;
                // The LSM control can carry either handler, depending on how it was created. Both
                // are removed because removing a handler that was never added does nothing.
                ucLSMLib.SelectLsmItemEvent -= SelectAssistMaterialItemEventImpl;
                ucLSMLib.Dispose();
                ucLSMLib = null;
            }
            if (null != ucStandardDesignLib)
            {
                ucStandardDesignLib.DoubleClickAddResourceDataEvent -= DoubleClickAddResourceData;//双击事件
                ucStandardDesignLib.Dispose();
                ucStandardDesignLib = null;
            }
            if (null != ucCombinationDesignLib)
            {
                ucCombinationDesignLib.DoubleClickAddResourceDataEvent -= DoubleClickAddResourceData;
                ucCombinationDesignLib.Dispose();
                ucCombinationDesignLib = null;
            }

            // The bill view has no handler from this control, so it is only disposed.
            if (null != ucBillLib)
            {
                ucBillLib.Dispose();
                ucBillLib = null;
            }
            if (null != ucExcelLib)
            {
                ucExcelLib.DoubleClickAddResourceDataEvent -= DoubleClickExcelLib;
                ucExcelLib.Dispose();
                ucExcelLib = null;
            }
            if (null != ucTypicalStandarLib)
            {
                ucTypicalStandarLib.DoubleClickAddResourceDataEvent -= DoubleClickAddResourceData;//双击事件
                ucTypicalStandarLib.Dispose();
                ucTypicalStandarLib = null;
            }
            // Delegate.RemoveAll returns a new delegate and leaves its arguments unchanged. The
            // result is not assigned here, so these lines do not change what the events hold.
            Delegate.RemoveAll(AddResourceDataEvent, AddResourceDataEvent);//添加清单项
            Delegate.RemoveAll(AddLSMEvent, AddLSMEvent);//添加人材机项
            Delegate.RemoveAll(RemoveLSMEvent, RemoveLSMEvent);//删除人材机项
            Delegate.RemoveAll(ReplaceLSMEvent, ReplaceLSMEvent);//替换人材机项

            // The numeric control is disposed and nulled here, so no method that reads
            // numericUpDownQuantity may run after teardown.
            if (null != numericUpDownQuantity)
            {
                numericUpDownQuantity.Dispose();
                numericUpDownQuantity = null;
            }
            // Each -= builds a new delegate for the same target and method, and delegate equality
            // matches it to the one the designer added. The empty catch lets teardown finish even
            // if a step throws.
            try
            {
                this.checkBoxBill.Click -= new System.EventHandler(this.checkBoxBill_Click);
                this.checkBoxStandardDesign.Click -= new System.EventHandler(this.checkBoxStandardDesign_Click);
                this.checkBoxSelectCombination.Click -= new System.EventHandler(this.checkBoxSelectCombination_Click);
                this.checkBoxSelectRation.Click -= new System.EventHandler(this.checkBoxSelectRation_Click);
                this.checkBoxSelectAssistMaterial.Click -= new System.EventHandler(this.checkBoxSelectAssistMaterial_Click);
                this.checkBoxSelectOnlyFee.Click -= new System.EventHandler(this.checkBoxSelectOnlyFee_Click);
                this.checkBoxSelectMaterial.Click -= new System.EventHandler(this.checkBoxSelectMaterial_Click);
                this.comboBoxDocument.SelectedIndexChanged -= new System.EventHandler(c1Combo_TextChanged);
                this.comboBoxPrice.SelectedIndexChanged -= new System.EventHandler(c1Combo_TextChanged);
                this.comboBoxPrice.Click -= new System.EventHandler(comboBoxPrice_Click);
                this.c1ButtonFind.Click -= new System.EventHandler(this.c1ButtonFind_Click);
                this.c1ButtonInsert.Click -= new System.EventHandler(this.c1ButtonInsert_Click);
                this.c1ButtonReset.Click -= new System.EventHandler(c1ButtonReset_Click);
                this.c1DockingTabPageProjectInfo.Click -= new System.EventHandler(this.c1DockingTabPageProjectInfo_Click);
                this.checkBoxProjectInfo.Click -= new System.EventHandler(this.checkBoxProjectInfo_Click);
                this.checkBoxItemFeature.Click -= new System.EventHandler(this.checkBoxItemFeature_Click);
                this.checkBoxProjectContent.Click -= new System.EventHandler(this.checkBoxProjectContent_Click);
                this.checkBoxRule.Click -= new System.EventHandler(this.checkBoxRule_Click);
                this.checkBoxBillCollect.Click -= new System.EventHandler(this.checkBoxBillCollect_Click);
                this.checkBoxTrenderFee.Click -= new System.EventHandler(this.checkBoxTrenderFee_Click);
                this.c1ButtonAddFee.Click -= new System.EventHandler(this.c1ButtonAddFee_Click);
                this.c1ButtonDelete.Click -= new System.EventHandler(this.c1ButtonDelete_Click);
                this.c1ButtonRationReplace.Click -= new System.EventHandler(this.c1ButtonRationReplace_Click);
                this.dropDownButtonAdd.DropDownItemClicked -= new System.Windows.Forms.ToolStripItemClickedEventHandler(this.dropDownButtonAdd_DropDownItemClicked);
                c1ButtonReset.MouseEnter -= toolTip_MouseEnter;
                c1ButtonReset.MouseLeave -= toolTip_MouseLeave;
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Clears the hint when the pointer leaves, so it only appears while hovering over the
        /// replace button.
        /// </summary>
        private void toolTip_MouseLeave(object sender, EventArgs e)
        {
            m_c1ButtonResetTip.RemoveAll();
        }

        private void toolTip_MouseEnter(object sender, EventArgs e)
        {
            // The hint asks the user to pick an item of the same type before replacing. It is set
            // again on every entry because leaving removes all tips.
            m_c1ButtonResetTip.SetToolTip(c1ButtonReset, "请选择同一种类型进行替换");
        }

        /// <summary>
        /// 根据资源库显示选择初期，本子节点下所有子控件所占资源库的Size
        /// </summary>
        /// <param name="show"></param>
        public bool Init(int ShowResourceType)
        {
            // Init takes a bit mask of ShowResourceExtend flags. Each library button is shown only
            // when its flag bit is set. For example, a mask of Ration|Meterial shows only the
            // ration and material buttons.
            SetUIEnable();
            // Visibility is computed again on every call, so a later Init with a smaller mask
            // hides buttons that an earlier call showed.
            checkBoxSelectRation.Visible = ((ShowResourceType & (int)ShowResourceExtend.Ration) != 0) ? true : false;
            checkBoxSelectAssistMaterial.Visible = ((ShowResourceType & (int)ShowResourceExtend.Assist) != 0) ? true : false;
            checkBoxSelectCombination.Visible = ((ShowResourceType & (int)ShowResourceExtend.Combination) != 0) ? true : false;
            checkBoxBill.Visible = ((ShowResourceType & (int)ShowResourceExtend.Bill) != 0) ? true : false;
            checkBoxStandardDesign.Visible = ((ShowResourceType & (int)ShowResourceExtend.StandardDesign) != 0) ? true : false;
            checkBoxSelectMaterial.Visible = ((ShowResourceType & (int)ShowResourceExtend.Meterial) != 0) ? true : false;
            checkBoxSelectOnlyFee.Visible = ((ShowResourceType & (int)ShowResourceExtend.Only) != 0) ? true : false;
            checkBoxTypicalCost.Visible = ((ShowResourceType & (int)ShowResourceExtend.TypicalCost) != 0) ? true : false;
            checkBoxRationTypicalCost.Visible = ((ShowResourceType & (int)ShowResourceExtend.RationTypicalCost) != 0) ? true : false;
            checkBoxExcelLib.Visible = ((ShowResourceType & (int)ShowResourceExtend.ExcelLib) != 0) ? true : false;

            // The LSM flag controls the add-fee, add, delete and replace-material buttons as a
            // group.
            bool bNeedShow = ((ShowResourceType & (int)ShowResourceExtend.LSM) != 0) ? true : false;
            // Init and SetInfomationUserControl both set these four buttons, from the LSM flag and
            // from rationLSMEditable. Whichever of the two runs last decides.
            c1ButtonAddFee.Visible = toolStripMenuAdd.Visible = bNeedShow;
            c1ButtonDelete.Visible = bNeedShow;
            c1ButtonRationReplace.Visible = bNeedShow;

            // This order is the fallback priority. If the checked library has just been hidden,
            // the first visible entry in this list becomes the selected one.
            List<CheckBox> checkBoxList = new List<CheckBox>();
            checkBoxList.Add(checkBoxBill);
            checkBoxList.Add(checkBoxTypicalCost);
            checkBoxList.Add(checkBoxRationTypicalCost);
            checkBoxList.Add(this.checkBoxStandardDesign);
            checkBoxList.Add(this.checkBoxSelectCombination);
            checkBoxList.Add(checkBoxSelectRation);
            checkBoxList.Add(checkBoxSelectAssistMaterial);
            checkBoxList.Add(checkBoxSelectOnlyFee);
            checkBoxList.Add(checkBoxSelectMaterial);
            checkBoxList.Add(checkBoxExcelLib);


            bool isNeedFresh = false;
            for (int i = 0; i < checkBoxList.Count; i++)
            {
                // A refresh is only needed when the library currently in use has been hidden by
                // the new mask. Otherwise the user's choice is kept.
                if (!checkBoxList[i].Visible && checkBoxList[i].Checked)
                {
                    isNeedFresh = true;
                    break;
                }
            }

            if (isNeedFresh)
            {
                for (int i = 0; i < checkBoxList.Count; i++)
                {
                    if (checkBoxList[i].Visible)
                    {
                        // Setting Checked does not raise Click, so RefreshBottom calls the
                        // matching handler by name to load the library. Example: if the mask hides
                        // a checked material button and the bill button is first visible in the
                        // list, the bill handler runs.
                        checkBoxList[i].Checked = true;
                        RefreshBottom(checkBoxList[i].Name);
                        break;
                    }
                }

            }


            // This runs after the fallback above, so the bill library, or else the ration library,
            // gets its one-time first selection.
            InitailCilckSelectResourceLib(ShowResourceType);

            // A mask of zero means no resource libraries, so only the project-info tab stays.
            if (0 == ShowResourceType)
            {
                // ShowTab removes the resource page from the tab control but keeps the page object
                // in its field, so a later Init with a non-zero mask can insert it again.
                ShowTab(c1DockingTabPageProjectInfo);
            }
            else
            {
                ShowTab(c1DockingTabPageResource, c1DockingTabPageProjectInfo);
            }

            // Always returns true. The result carries no information about which library was
            // loaded.
            return true;
        }

        /// <summary>
        /// 勾选后的资源库
        /// </summary>
        /// <param name="tabName"></param>
        private void RefreshBottom(string tabName)
        {
            // Routes by control Name, so renaming a checkbox in the designer silently breaks this
            // mapping.
            switch (tabName)
            {
                // Each case passes null sender and args. The handlers use neither, so a
                // programmatic call behaves like a click.
                case "checkBoxBill":
                    checkBoxBill_Click(null, null);
                    break;
                case "checkBoxTypicalCost":
                    checkBoxTypicalCost_Click(null, null);
                    break;
                case "checkBoxRationTypicalCost":
                    checkBoxRationTypicalCost_Click(null, null);
                    break;
                case "checkBoxStandardDesign":
                    checkBoxStandardDesign_Click(null, null);
                    break;
                case "checkBoxSelectCombination":
                    checkBoxSelectCombination_Click(null, null);
                    break;
                case "checkBoxSelectRation":
                    checkBoxSelectRation_Click(null, null);
                    break;
                case "checkBoxSelectAssistMaterial":
                    checkBoxSelectAssistMaterial_Click(null, null);
                    break;
                case "checkBoxSelectOnlyFee":
                    checkBoxSelectOnlyFee_Click(null, null);
                    break;
                case "checkBoxSelectMaterial":
                    checkBoxSelectMaterial_Click(null, null);
                    break;
                case "checkBoxExcelLib":
                    checkBoxExcelLib_Click(null, null);
                    break;
            }
        }

        /// <summary>
        /// Only the ucMaterialLib entry is applied, and only when the material view already exists,
        /// so parameters sent before that view is first shown are dropped. A non-null dictionary
        /// must contain that key, because the indexer throws for a missing key.
        /// </summary>
        public void InitParam(Dictionary<string, object> dicParam = null)
        {
            #region 物资编码
            //物资
            if (dicParam != null && dicParam["ucMaterialLib"] != null && ucMaterialLib != null)
            {
                ucMaterialLib.SetParameter(dicParam["ucMaterialLib"]);
            }
            #endregion
        }

        /// <summary>
        /// Keeps exactly the given pages, in the given order, and tries to preserve the current
        /// selection. Index 0 is selected if the previous tab was removed.
        /// </summary>
        private void ShowTab(params C1DockingTabPage[] pages)
        {
            // BeginUpdate and EndUpdate bracket the removals and inserts so that the tab control
            // applies them as one update.
            c1DockingTab1.BeginUpdate();
            var selectedPage = c1DockingTab1.SelectedTab;
            // Iterates backwards so that removing items does not shift the indices still to be
            // visited.
            for (int i = c1DockingTab1.TabPages.Count - 1; i >= 0; i--)
            {
                C1DockingTabPage page = c1DockingTab1.TabPages[i];
                if (!pages.Contains(page))
                {
                    c1DockingTab1.TabPages.Remove(page);
                }
            }
            InsertTab(pages);
            // Example: with both pages shown and project info selected,
            // ShowTab(c1DockingTabPageProjectInfo) removes the resource page and project info
            // stays selected. If the resource page had been selected, index 0 is selected instead.
            if (c1DockingTab1.SelectedTab != selectedPage)
            {
                if (pages.Contains(selectedPage))
                {
                    c1DockingTab1.SelectedTab = selectedPage;
                }
                else
                {
                    c1DockingTab1.SelectedIndex = 0;
                }
            }
            c1DockingTab1.EndUpdate();
        }

        /// <summary>
        /// Unlike ShowTab, this leaves the selection alone and skips pages that are not present.
        /// </summary>
        private void RemoveTab(params C1DockingTabPage[] pages)
        {
            foreach (var page in pages)
            {
                if (c1DockingTab1.TabPages.Contains(page))
                    c1DockingTab1.TabPages.Remove(page);
            }
        }

        /// <summary>
        /// Inserts each missing page at its position in the argument list, so the tab order follows
        /// the order of the arguments.
        /// </summary>
        private void InsertTab(params C1DockingTabPage[] pages)
        {
            // Example: with only project info present, InsertTab(resource, projectInfo) inserts
            // the resource page at index 0, and project info ends up at index 1. Pages already
            // present are not moved.
            for (int i = 0; i < pages.Length; i++)
            {
                C1DockingTabPage page = pages[i];
                if (!c1DockingTab1.TabPages.Contains(page))
                {
                    c1DockingTab1.TabPages.Insert(i, page);
                }
            }
        }

        /// <summary>
        /// The flags make the default library load only once, not on every Init. Switching between
        /// bill and ration mode resets the other flag, so the default loads again after a mode
        /// change.
        /// </summary>
        private void InitailCilckSelectResourceLib(int ShowResourceType)
        {
            // Example: the first Init that includes the bill flag loads the bill view and sets
            // bClickBillFirst. A later Init without it takes the else branch, and because
            // bClickRationFirst was cleared, the ration view loads once.
            if (checkBoxBill.Visible)
            {
                if (!bClickBillFirst)
                {
                    checkBoxBill_Click(null, null);
                    bClickBillFirst = true;
                    bClickRationFirst = false;
                }
            }
            else
            {
                // If a typical-cost library was active but both of its buttons are now hidden, the
                // flag is reset to force the ration library to load again.
                if (checkBoxTypicalCost.Checked || checkBoxRationTypicalCost.Checked)
                {
                    if (!checkBoxTypicalCost.Visible && !checkBoxRationTypicalCost.Visible)
                    {
                        bClickRationFirst = false;//定额
                    }
                }

                if (!bClickRationFirst)
                {
                    // This runs after Init's fallback, and the ration handler rechecks its own
                    // button through UpdateResourceCheckBoxButton. A fallback choice made just
                    // before is therefore replaced by the ration library.
                    checkBoxSelectRation_Click(null, null);
                    bClickRationFirst = true;
                    bClickBillFirst = false;
                }
            }
        }


        /// <summary>
        /// 获取是否录入关联定额
        /// </summary>
        /// <returns></returns>
        public bool GetIsLoadRation()
        {
            // Checked by default in the designer. Its value is read whatever the box's visibility.
            return checkBoxLoadRation.Checked;
        }

        /// <summary>
        /// 设置材料价格库选项cob显示选中材料价格库
        /// </summary>
        /// <param name="materialPriceLibDropDown">材料价格库下拉框</param>
        public void SetPriceLibID(string priceId, string priceName)
        {
            // When the combo is still empty, the ID is stored anyway so a later lookup can use it.
            // Otherwise the item is matched by ID or by display name, and the first match wins.
            if (comboBoxPrice.Items.Count == 0)
                m_strMaterialLibID = priceId;
            foreach (ListItem item in comboBoxPrice.Items)
            {
                // Example: with items (A, Base) and (B, Spring), calling with (X, Spring) selects
                // the B item by name, yet the cached ID becomes X, because the argument is stored,
                // not the item key.
                if (item.Key.Equals(priceId) || item.Value.Equals(priceName))
                {
                    // Assigning SelectedItem raises SelectedIndexChanged when the selection
                    // changes. That runs RefreshMaterialPrice, which sets the cached ID to the
                    // item key before the next line overwrites it with priceId.
                    comboBoxPrice.SelectedItem = item;
                    comboBoxPrice.Text = item.Value;
                    m_strMaterialLibID = priceId;
                    break;
                }
            }
        }

        /// <summary>
        //  工料机管理中获取价格ID集
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        public List<string> GetPriceLibIDList(ProjectEntity project)
        {
            // Opening first ensures a manager exists for the relation check. A library that cannot
            // be opened yields an empty list, not null.
            CheckAndOpenMaterialLib();
            if (null == m_materialManager)
            {
                return new List<string>();
            }
            // With a relation manager, the project's price list is round-tripped through the
            // manager and written back to the project. Without one, a single-entry list holding
            // the current price ID is used.
            if (m_materialManager.HasRelationManager)
            {
                m_materialManager.SetPriceList(project.BaseInfo.PriceList);
                project.BaseInfo.PriceList = m_materialManager.GetPriceList();
                return project.BaseInfo.PriceList;
            }
            else
            {
                List<string> priceMIDList = new List<string>();
                // GetPriceLibID can return an empty string, and that value is then stored as the
                // single list entry.
                priceMIDList.Add(GetPriceLibID());
                m_materialManager.SetPriceList(priceMIDList);
                return priceMIDList;
            }
        }

        /// <summary>
        ///  工料机材料中获取价格ID
        /// </summary>
        /// <returns></returns>
        public string GetPriceLibID()
        {
            // Returns the cached ID when there is one. Otherwise it resolves the ID from the ini
            // file's MaterialPrice section, but only when that file names the same material
            // library.
            string materialLibPath = GetMaterialLibFilePath();
            // The default material file is checked before the cache is read, so a missing default
            // returns empty even when an ID is cached.
            if (!File.Exists(materialLibPath))
            {
                return "";
            }
            if (null == m_materialManager)
            {
                m_materialManager = MaterialLibManager.Open(materialLibPath, false);
            }
            else
            {
                // When a manager is already open, its own path replaces the default, so the ini
                // comparison below checks the library that is actually loaded.
                materialLibPath = m_materialManager.MaterialLibPath;
            }
            if (null == m_materialManager)
                return "";
            if (StringExtend.IsBlank(m_strMaterialLibID))
            {
                string priceName = string.Empty;
                string priceID = string.Empty;
                bool isExist = false;
                if (File.Exists(SystemPath.ApplicationPath + "\\system.ini"))
                {
                    // Clears attributes such as read-only before the ini file is opened.
                    File.SetAttributes(SystemPath.ApplicationPath + "\\system.ini", FileAttributes.Normal);
                    INIClass m_inifile = new INIClass(SystemPath.ApplicationPath + "\\system.ini");
                    var newFilePath = m_inifile.IniReadValue("MaterialPrice", "FilePath");
                    // Only the file name is compared with the ini FilePath value. The folders are
                    // not compared, so the same file name in another folder also matches.
                    if (Path.GetFileName(materialLibPath).Equals(newFilePath))
                    {
                        priceName = m_inifile.IniReadValue("MaterialPrice", "PriceName");
                        priceID = m_inifile.IniReadValue("MaterialPrice", "PriceId");
                        foreach (var tempItem in comboBoxPrice.Items)
                        {
                            var item = (ListItem)tempItem;
                            // Both key and name must match here, whereas SetPriceLibID accepts a
                            // match on either.
                            if (item.Key.Equals(priceID) && item.Value.Equals(priceName))
                            {
                                isExist = true;
                                comboBoxPrice.SelectedItem = item;
                                break;
                            }
                        }
                    }
                    // If the saved price is not in the combo, the last price entry is used as the
                    // default.
                    if (!isExist)
                    {
                        if (comboBoxPrice.Items.Count > 0)
                        {
                            // Selecting the entry raises SelectedIndexChanged, whose handler sets
                            // the cached ID to that item's key. The lookup below then replaces
                            // that value.
                            comboBoxPrice.SelectedIndex = comboBoxPrice.Items.Count - 1;
                            var selectItem = (ListItem)comboBoxPrice.SelectedItem;
                            // In this branch the name comes from the last entry, so the ID looked
                            // up below belongs to that entry and not to the ini PriceId.
                            priceName = selectItem == null ? priceName : selectItem.Value;
                        }
                    }
                }
                var priceList = new List<string>();
                priceList.Add(priceName);
                m_materialManager.SetPriceList(priceList);
                // The ID is cached in m_strMaterialLibID, so later calls skip the ini lookup until
                // something resets the field to blank.
                m_strMaterialLibID = m_materialManager.GetMaterialPriceLibID(priceName);
            }
            return m_strMaterialLibID;
        }

        /// <summary>
        /// 选中的定额搜索
        /// </summary>
        /// <param name="strRationCode"></param>
        public void SelectRation(string strRationCode)
        {
            // Ignored unless the ration library is the checked one and its view has been created.
            // The code is passed straight to that view.
            if (checkBoxSelectRation.Checked)//单击选择编码
            {
                if (null == ucRationLib)
                    return;
                ucRationLib.SelectRation(strRationCode);
            }
        }


        /// <summary>
        /// 典型造价编码选中
        /// </summary>
        /// <param name="combinationCode"></param>
        public void SelectCombinationCode(string combinationCode, string billCode = "", bool isTenderBill = false)
        {
            // Only checkBoxTypicalCost is tested. While the ration typical-cost button is the
            // checked one, nothing is forwarded, even though both buttons use ucTypicalStandarLib.
            if (checkBoxTypicalCost.Checked)//单击选择编码
            {
                if (null == ucTypicalStandarLib)
                    return;
                ucTypicalStandarLib.SelectCombinationCode(combinationCode, billCode, isTenderBill);
            }
        }


        /// <summary>
        ///清单指引选中
        /// </summary>
        /// <param name="combinationCode"></param>
        public void SelectBillLibCode(string billCode)
        {
            // Forwarded only while the bill library is checked and its view exists.
            // GetBillFromBillLib, by contrast, creates the view on demand.
            if (checkBoxBill.Checked)//单击选择编码
            {
                if (null == ucBillLib)
                    return;
                ucBillLib.SelectBillCode(billCode);
            }
        }


        /// <summary>
        /// 单条保存到
        /// </summary>
        public void SaveCustomStandardDesignList(List<ResStandardDesignEntity> resStandardDesignList, bool isCombination)
        {
            // The chapter form is constructed but not shown here. InsertStandardDesignList
            // receives the entries, and CurStandardDesignLib then tells which library they went
            // to.
            UI.Resource.TypicalCostLib.FormTypicalChapterSelect fm = new UI.Resource.TypicalCostLib.FormTypicalChapterSelect();
            fm.InsertStandardDesignList(resStandardDesignList, isCombination);
            // The typical-cost view is refreshed only when the library written to is the one
            // currently shown.
            if (ucTypicalStandarLib != null && null != fm.CurStandardDesignLib && m_curTypicalLibpath == fm.CurStandardDesignLib.FilePath)
            {
                ucTypicalStandarLib.Show(fm.CurStandardDesignLib);
            }
        }

        /// <summary>
        /// Always returns null. No lookup happens.
        /// </summary>
        public ResStandardDesignEntity SelectStandardDesign()
        {
            return null;
        }


        public ResRationEntity GetRationEntityByCode(string code)
        {
            ResRationEntity resRationEntity= null;
           
            // Opens the ration manager on first use from the remembered path, falling back to the
            // saved default. A failed open returns null and leaves the field null, so the next
            // call tries again.
            if (null == m_rationManager)
            {
                if (StringExtend.IsBlank(m_curRationLibpath))
                {
                    m_curRationLibpath = GetRationLibFilePath();
                }
                m_rationManager = RationLibManager.Open(m_curRationLibpath);
                if (null == m_rationManager)
                {
                    return null;
                }
            }
            resRationEntity = m_rationManager.GetRationEntity(code);
            return resRationEntity;

        }

        public ResStandardDesignBillEntity FindBillFromCombination(string combinationCode, string billCode)
        {
            // Nothing is found when the standard design library has never been opened.
            if (null == ucStandardDesignLib)
            {
                return null;
            }
            // The combination view is not searched, only ucStandardDesignLib.
            return ucStandardDesignLib.FindBill(combinationCode, billCode);
        }

        public List<ResStandardDesignEntity> FindStandardDesignListByCode(string code)
        {
            // Returns null when the typical-cost view has never been created.
            // FindStandardDesignListByCodeName returns an empty list in the same case.
            if (null == ucTypicalStandarLib)
            {
                return null;
            }
            return ucTypicalStandarLib.FindStandardDesignListByCode(code);
        }

        public object GetBillFromBillLib(string code)
        {
            if (null == ucBillLib)
            {
                // The bill library control is created on demand so lookups work even before the
                // bill tab has been shown.
                ucBillLib = new UI.Resource.BillLib.UserControlBillLib();
                ucBillLib.Dock = DockStyle.Fill;
            }
            return ucBillLib.FindBillByCode(code);
        }

        public ResLSMEntity GetLsmEntityByCode(string code)
        {
            // Uses the same open-on-demand steps as GetRationEntityByCode. LSM entries come from
            // the ration library, not from the material library.
            if (null == m_rationManager)
            {
                if (StringExtend.IsBlank(m_curRationLibpath))
                {
                    m_curRationLibpath = GetRationLibFilePath();
                }
                m_rationManager = RationLibManager.Open(m_curRationLibpath);
                if (null == m_rationManager)
                {
                    return null;
                }
            }
            return m_rationManager.GetLsmEntity(code);
        }

        public object GetMixtureByCode(string code)
        {
            // Delegates to the LSM lookup, so mix ratios are found among the ration library's LSM
            // entries.
            return GetLsmEntityByCode(code);
        }

        public List<ResMaterialEntity> GetMaterialEntityByCode(string code)
        {
            // Only the material manager is opened here. The material view is not created, so
            // lookups work without showing the library.
            if (null == m_materialManager)
            {
                if (StringExtend.IsBlank(m_curMaterialLibpath))
                {
                    m_curMaterialLibpath = GetMaterialLibFilePath();
                }
                m_materialManager = MaterialLibManager.Open(m_curMaterialLibpath, false);
                if (null == m_materialManager)
                {
                    return null;
                }
            }
            return m_materialManager.GetMaterialByCode(code);
        }

        public List<ResMaterialEntity> GetMaterialListByCode(string code)
        {
            // Casting to object compares references only, bypassing any == operator the manager
            // type might declare. The open-on-demand steps are the same as in
            // GetMaterialEntityByCode.
            if (null == (object)m_materialManager)
            {
                if (StringExtend.IsBlank(m_curMaterialLibpath))
                {
                    m_curMaterialLibpath = GetMaterialLibFilePath();
                }
                m_materialManager = MaterialLibManager.Open(m_curMaterialLibpath, false);
                if (null == (object)m_materialManager)
                {
                    return null;
                }
            }
            return m_materialManager.GetMaterialListByCode(code);
        }

        public Dictionary<string, string> GetMaterialPriceList()
        {
            if (null == (object)m_materialManager)
            {
                if (StringExtend.IsBlank(m_curMaterialLibpath))
                {
                    m_curMaterialLibpath = GetMaterialLibFilePath();
                }
                m_materialManager = MaterialLibManager.Open(m_curMaterialLibpath, false);
                if (null == (object)m_materialManager)
                {
                    return null;
                }
            }
            // Returns MaterialPriceDictionary of whichever material file the manager holds, or
            // null if no library could be opened.
            return m_materialManager.MaterialPriceDictionary;
        }

        public object GetRationByCode(string code)
        {
            return GetRationEntityByCode(code);
        }

        public object GetCombinaByCode(string code)
        {
            // Returns only the first match when several designs share the code.
            var resStandardDesignList = FindStandardDesignListByCode(code);
            if (resStandardDesignList != null && resStandardDesignList.Count > 0)
            {
                return resStandardDesignList[0];
            }
            return null;
        }

        public List<ResRationEntity> GetAllRation()
        {
            if (null == m_rationManager)
            {
                if (StringExtend.IsBlank(m_curRationLibpath))
                {
                    m_curRationLibpath = GetRationLibFilePath();
                }
                m_rationManager = RationLibManager.Open(m_curRationLibpath);
                if (null == m_rationManager)
                {
                    return null;
                }
            }
            // Null means the ration library could not be opened. An open library hands back its
            // complete ration list.
            List<ResRationEntity> list = m_rationManager.GetAllRationList;
            return list;
        }

        public List<ResLSMEntity> GetALLMIXLSM()
        {
            if (null == m_rationManager)
            {
                if (StringExtend.IsBlank(m_curRationLibpath))
                {
                    m_curRationLibpath = GetRationLibFilePath();
                }
                m_rationManager = RationLibManager.Open(m_curRationLibpath);
                if (null == m_rationManager)
                {
                    return null;
                }
            }
            // Returns the assistant LSM entries of the ration library, the same library whose
            // assistant catalog feeds the assist-material view.
            List<ResLSMEntity> list = m_rationManager.GetAllAssistantLSM();
            return list;
        }

        public List<object> GetMaterialByCode(string code)
        {
            // Boxes each entity into an object list for callers that work against object types. An
            // empty result comes back as null, not as an empty list.
            var listMaterial = GetMaterialEntityByCode(code);
            if (listMaterial == null || listMaterial.Count == 0)
            {
                return null;
            }
            var listMaterialObj = new List<Object>();
            foreach (var material in listMaterial)
            {
                listMaterialObj.Add(material);
            }
            return listMaterialObj;

        }
        public List<ResMaterialEntity> GetAllMaterial()
        {
            if (null == m_materialManager)
            {
                if (StringExtend.IsBlank(m_curMaterialLibpath))
                {
                    m_curMaterialLibpath = GetMaterialLibFilePath();
                }
                m_materialManager = MaterialLibManager.Open(m_curMaterialLibpath, false);
                if (null == m_materialManager)
                {
                    return null;
                }
            }
            // Null means no material library could be opened. An open one returns its full managed
            // material list.
            return m_materialManager.GetManagerMaterialList();
        }

        public List<ResSingleFeeEntity> GetAllSingleFee()
        {
            if (null == m_singleFeeManager)
            {
                // Opening the library may create UI, so it is marshalled to the UI thread with
                // Invoke, and bRefreshUI is false. Invoke needs the handle to exist already.
                OpenSingleFeeLibDelegate openSingleFeeByUI = new OpenSingleFeeLibDelegate(OpenSingleFeeLib);
                base.Invoke(openSingleFeeByUI, new object[] { false });
            }
            // If OpenSingleFeeLib found no file, the manager stays null and null is returned. The
            // next call tries again.
            if (null != m_singleFeeManager)
            {
                return m_singleFeeManager.GetAllSingleFeeList;
            }
            else
            {
                return null;
            }
        }


        public List<ResStandardDesignEntity> FindStandardDesignListByCodeName(int keyType, string key, int nCount)
        {
            if (null == ucTypicalStandarLib)
            {
                return new List<ResStandardDesignEntity>();
            }
            // keyType, key and nCount are passed unchanged to the typical-cost view. Without that
            // view the result is an empty list.
            return ucTypicalStandarLib.FindStandardDesignList(keyType, key, nCount);
        }

        /// <summary>
        /// 检查并打开定额库
        /// </summary>
        public bool CheckAndOpenRationLib()
        {
            // Follows the same open-once steps as the lookups but reports whether a manager is now
            // available instead of returning data.
            if (null == m_rationManager)
            {
                if (StringExtend.IsBlank(m_curRationLibpath))
                {
                    m_curRationLibpath = GetRationLibFilePath();
                }
                m_rationManager = RationLibManager.Open(m_curRationLibpath);
                if (null == m_rationManager)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 异步初始化物资材料库
        /// </summary>
        public void InitMaterialLibAsynchronous()
        {
            // Opens the material library on a worker thread. It writes m_materialManager and
            // m_curMaterialLibpath with no locking, while UI-thread calls may read or open them at
            // the same time.
            Thread thread = new Thread(OpenDefineMaterialLib);
            // A new Thread is a foreground thread, and nothing waits for it. Callers see the
            // result only when m_materialManager becomes non-null.
            thread.Start();
        }

        /// <summary>
        /// 打开系统设置中设定的物资库
        /// </summary>
        private void OpenDefineMaterialLib()
        {
            // The bool result is discarded. Failure leaves the manager null for the next caller to
            // retry.
            CheckAndOpenMaterialLib();
        }

        /// <summary>
        /// 检查并打开材料库
        /// </summary>
        public bool CheckAndOpenMaterialLib()
        {
            // Also called from GetPriceLibIDList and from the worker thread. Once a manager exists
            // its path is not checked again, so switching files needs OpenResourcelibFile or
            // InitPriceCombox to reopen it.
            if (null == m_materialManager)
            {
                if (StringExtend.IsBlank(m_curMaterialLibpath))
                {
                    m_curMaterialLibpath = GetMaterialLibFilePath();
                }
                m_materialManager = MaterialLibManager.Open(m_curMaterialLibpath, false);
                if (null == m_materialManager)
                {
                    return false;
                }
            }
            return true;
        }

        public bool CheckAndOpenSingleFeeLib()
        {
            if (null == m_singleFeeManager)
            {
                // Invoke runs the delegate on the UI thread, and directly when already on it, so
                // this can be called from a worker thread once the handle exists.
                OpenSingleFeeLibDelegate openSingleFeeByUI = new OpenSingleFeeLibDelegate(OpenSingleFeeLib);
                base.Invoke(openSingleFeeByUI, new object[] { false });
                if (null == m_singleFeeManager)
                {
                    return false;
                }
            }
            return true;
        }

        public bool CheckAndOpenCombinaDesignLib()
        {
            // Opens nothing. It only reports whether a typical-cost view has been created, either
            // by one of the typical-cost buttons or by picking a typical file.
            if (null == ucTypicalStandarLib)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 打开系统设置中设定的独立费库
        /// </summary>
        public void OpenSingleFeeLib(bool bRefreshUI = true)
        {
            // Uses the library in use or else the saved default, like the other lookups; the first
            // library file in the single-fee folder only when that file is missing. If the folder
            // has no library file either, nothing is loaded.
            string strDefineLibFilePath = StringExtend.IsBlank(m_curOnlyLibpath) ? GetSingleLibFilePath() : m_curOnlyLibpath;
            if (!File.Exists(strDefineLibFilePath))
            {
                // GetFirstFileFormPath lists the directory part of SystemPath.SingleFeeLib, so the
                // fallback file comes from that folder.
                strDefineLibFilePath = GetFirstFileFormPath(SystemPath.SingleFeeLib);
            }
            if ("" == strDefineLibFilePath)
            {
                return;
            }

            // The current path is kept only when the default setting was saved successfully. The
            // library is loaded either way.
            if (SetSingleLibFilePath(strDefineLibFilePath))
            {
                m_curOnlyLibpath = strDefineLibFilePath;
            }
            LoadSingleFeeLibFile(strDefineLibFilePath, bRefreshUI);
        }

        public void SetInfomationUserControl(UserControl infoUserControl, UserControl workContentUserControl = null, UserControl characterItemUserControl = null, UserControl calcRuleUserControl = null, bool rationLSMEditable = false, UserControl billCollect = null, UserControl trenderFee = null, UserControl typicalCollect = null)
        {
            // Each optional view's button is shown only when that view is supplied, so passing
            // null for a view hides its button.
            checkBoxProjectContent.Visible = (null == workContentUserControl) ? false : true;
            checkBoxItemFeature.Visible = (null == characterItemUserControl) ? false : true;
            checkBoxRule.Visible = (null == calcRuleUserControl) ? false : true;
            // The bill fee sheet is hidden when views are synchronized and the tender bill view is
            // shown. The tender fee sheet below follows the same rule with the bill view.
            checkBoxBillCollect.Visible = billCollect != null && (!SystemPathConfig.IsSynchronousView || SystemPathConfig.DisplayViewType != DisplayViewType.DIST_BILL_TRENDER_VIEW);
            checkBoxTrenderFee.Visible = trenderFee != null && (!SystemPathConfig.IsSynchronousView || SystemPathConfig.DisplayViewType != DisplayViewType.DIST_BILL_VIEW);
            checkBoxTypicalCollect.Visible = (null == typicalCollect) ? false : true;
            // The views are only stored here. A view is parented to panelSelectProjectInfo when
            // its button handler runs, either below or on a later click.
            m_infoUserControl = infoUserControl;

            m_workContentUserControl = workContentUserControl;
            m_characterItemUserControl = characterItemUserControl;
            m_calcRuleUserControl = calcRuleUserControl;
            m_billCollectFee = billCollect;
            m_billTrenderFee = trenderFee;
            m_billTypicalFee = typicalCollect;
            // rationLSMEditable controls the same four buttons as Init's LSM flag and replaces
            // whatever Init set.
            c1ButtonAddFee.Visible = toolStripMenuAdd.Visible = rationLSMEditable;
            c1ButtonDelete.Visible = rationLSMEditable;
            c1ButtonRationReplace.Visible = rationLSMEditable;
            // Shows the same panel that was selected before. If that button is now hidden, it
            // falls back to project info.
            if (!m_selectCheckBox.Visible)
            {
                // Example: if the rule view was shown and the new call passes no
                // calcRuleUserControl, checkBoxRule is now hidden, so the project-info view is
                // shown instead.
                checkBoxProjectInfo_Click(null, null);
            }
            else if (m_selectCheckBox == checkBoxProjectContent)
            {
                checkBoxProjectContent_Click(null, null);
            }
            else if (m_selectCheckBox == checkBoxRule)
            {
                checkBoxRule_Click(null, null);
            }
            else if (m_selectCheckBox == checkBoxBillCollect)
            {
                checkBoxBillCollect_Click(null, null);
            }
            else if (m_selectCheckBox == checkBoxItemFeature)
            {
                checkBoxItemFeature_Click(null, null);
            }
            else if (m_selectCheckBox == checkBoxTrenderFee)
            {
                checkBoxTrenderFee_Click(null, null);
            }
            else if (m_selectCheckBox == checkBoxTypicalCollect)
            {
                checkBoxTypicalCollect_Click(null, null);
            }
            else
            {
                checkBoxProjectInfo_Click(null, null);
            }

        }

        /// <summary>
        /// 得到材料库路径C：\\ZendeDor\\MaterialLib\\材料库.mtlData
        /// </summary>
        /// <returns></returns>
        private string GetMaterialLibFilePath()
        {
            string pricePath = "";
            // For the PROJECT_IMPMAIN software type, its material library is preferred, with the default
            // material library as fallback when that file is missing.
            if (sm_softType == SoftType.PROJECT_IMPMAIN)
            {
                pricePath = SystemPathConfig.GetDefaultFilePath(DefaultFilePathEnum.RESOURCE_IMPMAIN_MATERIAL);
                if (!File.Exists(pricePath))
                {
                    pricePath = SystemPathConfig.GetDefaultFilePath(DefaultFilePathEnum.RESOURCE_DISTRIBUTE_MATERIAL);
                }
            }
            else
            {
                pricePath = SystemPathConfig.GetDefaultFilePath(DefaultFilePathEnum.RESOURCE_DISTRIBUTE_MATERIAL);
            }
            return pricePath;
        }

        /// <summary>
        /// Returns whether the default was saved. Callers update their remembered path only when it
        /// returns true.
        /// </summary>
        private bool SetMaterialLibFilePath(string strPath)
        {
            if (sm_softType == SoftType.PROJECT_IMPMAIN)
            {
                return SystemPathConfig.SetDefaultFilePath(DefaultFilePathEnum.RESOURCE_IMPMAIN_MATERIAL, strPath);
            }
            else
            {
                return SystemPathConfig.SetDefaultFilePath(DefaultFilePathEnum.RESOURCE_DISTRIBUTE_MATERIAL, strPath);
            }
        }

        /// <summary>
        /// Same key choice as the single-fee getter. A false result leaves m_curOnlyLibpath
        /// unchanged at the callers.
        /// </summary>
        private bool SetSingleLibFilePath(string strPath)
        {
            if (sm_softType == SoftType.PROJECT_IMPMAIN)
            {
                return SystemPathConfig.SetDefaultFilePath(DefaultFilePathEnum.RESOURCE_IMPMAIN_SIGLEFEE, strPath);
            }
            else
            {
                return SystemPathConfig.SetDefaultFilePath(DefaultFilePathEnum.RESOURCE_DISTRIBUTE_SIGLEFEE, strPath);
            }
        }

        /// <summary>
        /// Reads the single-fee default for the software type and does not check that the file
        /// exists. OpenSingleFeeLib does that check.
        /// </summary>
        private string GetSingleLibFilePath()
        {
            string singlePath = "";
            if (sm_softType == SoftType.PROJECT_IMPMAIN)
            {
                singlePath = SystemPathConfig.GetDefaultFilePath(DefaultFilePathEnum.RESOURCE_IMPMAIN_SIGLEFEE);
            }
            else
            {
                singlePath = SystemPathConfig.GetDefaultFilePath(DefaultFilePathEnum.RESOURCE_DISTRIBUTE_SIGLEFEE);
            }
            return singlePath;
        }

        /// <summary>
        /// Same contract as SetMaterialLibFilePath, for the ration default.
        /// </summary>
        private bool SetRationLibFilePath(string strPath)
        {
            if (sm_softType == SoftType.PROJECT_IMPMAIN)
            {
                return SystemPathConfig.SetDefaultFilePath(DefaultFilePathEnum.RESOURCE_IMPMAIN_RATION, strPath);
            }
            else
            {
                return SystemPathConfig.SetDefaultFilePath(DefaultFilePathEnum.RESOURCE_DISTRIBUTE_RATION, strPath);
            }
        }

        /// <summary>
        /// 得到定额路径C：\\ZendeDor\\PriceLib\\概算定额.rltData
        /// </summary>
        /// <returns></returns>
        public string GetRationLibFilePath()
        {
            // Public so that hosts can read the ration default. It reads the saved setting on
            // every call and does not check the file.
            string rationPath = "";
            if (sm_softType == SoftType.PROJECT_IMPMAIN)
            {
                rationPath = SystemPathConfig.GetDefaultFilePath(DefaultFilePathEnum.RESOURCE_IMPMAIN_RATION);
            }
            else
            {
                rationPath = SystemPathConfig.GetDefaultFilePath(DefaultFilePathEnum.RESOURCE_DISTRIBUTE_RATION);
            }
            return rationPath;
        }

        /// <summary>
        /// 根据选中的类型，改变资源库checkbox的状态
        /// </summary>
        /// <param name="currentButton"></param>
        private void UpdateResourceCheckBoxButton(CheckBox currentButton)
        {
            // The quantity field is hidden first. The standard design, combination and
            // typical-cost handlers show it again after calling this.
            labelQuantity.Visible = false;
            numericUpDownQuantity.Visible = false;
            // Exactly one library button ends up checked, the one passed in. The insert, find and
            // open paths depend on that when they test Checked.
            checkBoxSelectRation.Checked = checkBoxSelectRation.Equals(currentButton);
            checkBoxSelectMaterial.Checked = checkBoxSelectMaterial.Equals(currentButton);
            checkBoxBill.Checked = checkBoxBill.Equals(currentButton);
            checkBoxStandardDesign.Checked = checkBoxStandardDesign.Equals(currentButton);
            checkBoxSelectAssistMaterial.Checked = checkBoxSelectAssistMaterial.Equals(currentButton);
            checkBoxSelectCombination.Checked = checkBoxSelectCombination.Equals(currentButton);
            checkBoxSelectOnlyFee.Checked = checkBoxSelectOnlyFee.Equals(currentButton);
            checkBoxTypicalCost.Checked = checkBoxTypicalCost.Equals(currentButton);
            checkBoxRationTypicalCost.Checked = checkBoxRationTypicalCost.Equals(currentButton);
            checkBoxExcelLib.Checked = checkBoxExcelLib.Equals(currentButton);
            // Colours are applied after every Checked value is set, so each button shows its final
            // state.
            UpdateBackColor(checkBoxSelectRation);
            UpdateBackColor(checkBoxSelectMaterial);
            UpdateBackColor(checkBoxBill);
            UpdateBackColor(checkBoxStandardDesign);
            UpdateBackColor(checkBoxSelectAssistMaterial);
            UpdateBackColor(checkBoxSelectCombination);
            UpdateBackColor(checkBoxSelectOnlyFee);
            UpdateBackColor(checkBoxTypicalCost);
            UpdateBackColor(checkBoxRationTypicalCost);
            UpdateBackColor(checkBoxExcelLib);
        }

        /// <summary>
        /// 修改背景颜色
        /// </summary>
        /// <param name="currentButton"></param>
        private void UpdateBackColor(CheckBox currentButton)
        {
            // The darker blue marks the checked button. The lighter value is the designer
            // BackColor of unchecked buttons.
            if (currentButton.Checked)
            {
                currentButton.BackColor = Color.FromArgb(187, 206, 230);
            }
            else
            {
                currentButton.BackColor = Color.FromArgb(223, 233, 245);
            }
        }

        /// <summary>
        /// 根据选中的类型，改变工程里checkbox的状态
        /// </summary>
        /// <param name="currentButton"></param>
        private void UpdateProjectInfoButton(CheckBox checkBox)
        {
            // Records the choice so that SetInfomationUserControl can show the same view again.
            // The info buttons form their own single-choice group, separate from the library
            // buttons.
            m_selectCheckBox = checkBox;
            checkBoxProjectInfo.Checked = checkBoxProjectInfo.Equals(checkBox);
            checkBoxItemFeature.Checked = checkBoxItemFeature.Equals(checkBox);
            checkBoxProjectContent.Checked = checkBoxProjectContent.Equals(checkBox);
            checkBoxRule.Checked = checkBoxRule.Equals(checkBox);
            checkBoxBillCollect.Checked = checkBoxBillCollect.Equals(checkBox);
            checkBoxTrenderFee.Checked = checkBoxTrenderFee.Equals(checkBox);
            checkBoxTypicalCollect.Checked = checkBoxTypicalCollect.Equals(checkBox);
            //修改背景颜色
            UpdateBackColor(checkBoxProjectInfo);
            UpdateBackColor(checkBoxItemFeature);
            UpdateBackColor(checkBoxProjectContent);
            UpdateBackColor(checkBoxRule);
            UpdateBackColor(checkBoxBillCollect);
            UpdateBackColor(checkBoxTrenderFee);
            UpdateBackColor(checkBoxTypicalCollect);
        }

        /// <summary>
        /// 选择了xml材料库文件时间触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1Combo_TextChanged(object sender, EventArgs e)
        {
            // Despite its name, this is wired to SelectedIndexChanged on both combos, so it runs
            // on every selection change, including changes made in code such as
            // SetCombItemSelected.
            ComboBox combo = sender as ComboBox;
            if (null == combo)
                return;
            // Forces list-only input each time the text changes, so the value can only come from
            // the listed library files.
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            string textValue = combo.Text;
            // The drop-down is twice the box width, so long file names can be read.
            combo.DropDownWidth = combo.Width * 2;
            if (CommonFunctions.IsBlank(combo.Name))
                return;
            // Dispatch is by designer Name, so renaming either combo stops this routing.
            switch (combo.Name)
            {
                case "comboBoxPrice":
                    RefreshMaterialPrice(combo);
                    break;
                case "comboBoxDocument":
                    OpenResourcelibFile(combo);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 选择材料价格刷新材料数据
        /// </summary>
        /// <param name="priceComBox"></param>
        private void RefreshMaterialPrice(ComboBox priceComBox)
        {
            if (null == priceComBox)
                return;
            if (null == priceComBox.SelectedItem)
                return;
            // The chosen price ID becomes the cached ID at once, so find and later lookups use it.
            string priceId = ((ListItem)priceComBox.SelectedItem).Key;
            m_strMaterialLibID = priceId;
            if (null == ucMaterialLib)
            {
                panelSelectResource.Controls.Clear();
                // Assumes the document combo already has a selection. The cast throws if it does
                // not.
                string filePath = ((ListItem)comboBoxDocument.SelectedItem).Key;
                ucMaterialLib = new UserControlMaterialLibExtend(filePath);
                ucMaterialLib.Dock = DockStyle.Fill;
                ucMaterialLib.SelectMaterialItemEvent += SelectMaterialItemEventImpl;
                ucMaterialLib.ChangePriceEvent += ChangePriceMessageImpl;
                panelSelectResource.Controls.Add(ucMaterialLib);
            }
            // The price is applied to the view whether it was just created or already shown.
            ucMaterialLib.UpdateMaterialPrice(priceId, false);
        }

        /// <summary>
        /// 打开资源库文件
        /// </summary>
        /// <param name="combo"></param>
        private bool OpenResourcelibFile(ComboBox combo)
        {
            // Only one branch runs, the first whose library is checked, in this order. Every
            // branch takes the file path from the selected item's Key.
            if (null == combo)
                return false;
            if (null == combo.SelectedItem)
                return false;
            if (checkBoxSelectMaterial.Checked)//材料
            {
                try
                {
                    string priceId = string.Empty;
                    string filePath = ((ListItem)combo.SelectedItem).Key;
                    // The current price ID is kept only when the user reselects the library
                    // already in use. Any other library starts without a price.
                    if (GetMaterialLibFilePath().Equals(filePath))
                    {
                        priceId = m_strMaterialLibID;
                    }

                    // The percentages only drive the progress display. Any exception in this
                    // branch hides the bar and shows the message rather than propagating.
                    ProgressBarExtend.Show(true);
                    if (SetMaterialLibFilePath(filePath))
                    {
                        m_curMaterialLibpath = filePath;
                    }
                    // The cached price ID is cleared, so a price lookup after this resolves afresh
                    // unless the saved ID is put back below.
                    m_strMaterialLibID = string.Empty;
                    ProgressBarExtend.UpdateStatus(100, 20, "打开设备材料库", true);
                    if (null == m_materialManager || !CommonFunctions.FilePathEquals(m_materialManager.MaterialLibPath, filePath))
                    {
                        // The manager is reopened only when it belongs to another file, so
                        // reselecting the same library reuses the loaded one.
                        m_materialManager = MaterialLibManager.Open(filePath, false);
                    }
                    ProgressBarExtend.UpdateStatus(100, 30, "加载设备材料库界面", true);
                    if (null == ucMaterialLib)
                    {
                        ucMaterialLib = new UserControlMaterialLibExtend(filePath);
                        ucMaterialLib.Dock = DockStyle.Fill;
                        ucMaterialLib.SelectMaterialItemEvent += SelectMaterialItemEventImpl;
                        ucMaterialLib.ChangePriceEvent += ChangePriceMessageImpl;
                    }
                    ProgressBarExtend.UpdateStatus(100, 60, "加载设备材料库界面", true);
                    // The view is given the shared manager, so the view and the lookup methods
                    // work on the same loaded library.
                    ucMaterialLib.LoadMaterialManager(m_materialManager);
                    panelSelectResource.Controls.Clear();
                    panelSelectResource.Controls.Add(ucMaterialLib);
                    // Rebuilding the price list can raise selection events that reach
                    // RefreshMaterialPrice and GetPriceLibID before the saved price is reapplied
                    // below.
                    InitPriceCombox(comboBoxPrice, filePath);
                    ProgressBarExtend.UpdateStatus(100, 80, "加载设备材料库界面", true);
                    // Example: reselecting the library in use with price P selects P again if P is
                    // still listed. Picking another library leaves priceId empty, so the selection
                    // made by InitPriceCombox stands.
                    if (priceId != string.Empty)
                    {
                        foreach (ListItem item in comboBoxPrice.Items)
                        {
                            if (item.Key.Equals(priceId))
                            {
                                comboBoxPrice.SelectedItem = item;
                                m_strMaterialLibID = item.Key;
                                break;
                            }
                        }
                    }
                    ProgressBarExtend.UpdateStatus(100, 100, "完成设备材料库加载", true);
                    ProgressBarExtend.Hide();
                }
                catch (Exception ex)
                {
                    ProgressBarExtend.Hide();
                    PopMessage.PopupMessage(ex.Message);
                    PopMessage.WriteLog(ex);
                }
            }
            else if (checkBoxSelectRation.Checked)//定额
            {
                try
                {
                    ProgressBarExtend.Show(true);
                    string filePath = ((ListItem)combo.SelectedItem).Key;
                    // The remembered path follows only a saved default, but the manager and view
                    // below always use the picked file.
                    if (SetRationLibFilePath(filePath))
                    {
                        m_curRationLibpath = filePath;
                    }
                    ProgressBarExtend.UpdateStatus(100, 20, "打开定额库", true);
                    if (null == m_rationManager || !CommonFunctions.FilePathEquals(m_rationManager.RationLibPath, filePath))
                    {
                        m_rationManager = RationLibManager.Open(filePath);
                    }
                    ProgressBarExtend.UpdateStatus(100, 30, "加载定额库界面", true);
                    // A new view is built from the file path itself. An existing view is handed
                    // the shared manager instead.
                    if (null == ucRationLib)
                    {
                        ucRationLib = new UserControlRationLibExtend(filePath);
                        ucRationLib.Dock = DockStyle.Fill;
                        // Removing before adding prevents a duplicate subscription, which would
                        // make one double-click insert twice.
                        ucRationLib.SelectRationItemEvent -= SelectRationItemEventImpl;
                        ucRationLib.SelectRationItemEvent += SelectRationItemEventImpl;
                    }
                    else
                    {
                        ucRationLib.LoadRationLibManager(m_rationManager);
                    }
                    panelSelectResource.Controls.Clear();
                    panelSelectResource.Controls.Add(ucRationLib);
                    ProgressBarExtend.UpdateStatus(100, 100, "完成定额库加载", true);
                    ProgressBarExtend.Hide();
                }
                catch (Exception ex)
                {
                    ProgressBarExtend.Hide();
                    PopMessage.PopupMessage(ex.Message);
                    PopMessage.WriteLog(ex);
                }
            }
            else if (checkBoxSelectOnlyFee.Checked)//独立费
            {
                try
                {
                    string filePath = ((ListItem)combo.SelectedItem).Key;
                    if (SetSingleLibFilePath(filePath))
                    {
                        m_curOnlyLibpath = filePath;
                    }
                    // LoadSingleFeeLibFile shows and hides its own progress bar, so this branch
                    // opens none.
                    LoadSingleFeeLibFile(filePath);
                }
                catch (Exception ex)
                {
                    ProgressBarExtend.Hide();
                    PopMessage.PopupMessage(ex.Message);
                    PopMessage.WriteLog(ex);
                }
            }
            else if (checkBoxStandardDesign.Checked)//标准设计库
            {
                try
                {
                    ProgressBarExtend.Show(true);
                    ProgressBarExtend.UpdateStatus(100, 20, "打开标准设计库", true);
                    string filePath = ((ListItem)combo.SelectedItem).Key;
                    // CheckedCombinationPath accepts files under the standard design or
                    // combination folders. A file elsewhere leaves m_curStandardLibpath unchanged,
                    // and the view below then shows that earlier path.
                    if (CheckedCombinationPath(filePath))
                    {
                        m_curStandardLibpath = filePath;
                    }
                    if (null == ucStandardDesignLib)
                    {
                        ucStandardDesignLib = new UI.Resource.StandardDesignLib.UserControlStandardDesignSelectList();
                        ucStandardDesignLib.DoubleClickAddResourceDataEvent -= DoubleClickAddResourceData;//双击事件
                        ucStandardDesignLib.DoubleClickAddResourceDataEvent += DoubleClickAddResourceData;//双击事件
                        ucStandardDesignLib.Dock = DockStyle.Fill;
                    }
                    ProgressBarExtend.UpdateStatus(100, 40, "加载标准设计库", true);
                    ucStandardDesignLib.Show(m_curStandardLibpath);
                    panelSelectResource.Controls.Clear();
                    panelSelectResource.Controls.Add(ucStandardDesignLib);
                    ProgressBarExtend.UpdateStatus(100, 100, "完成标准设计库加载", true);
                    ProgressBarExtend.Hide();
                    // The material manager is opened here too, so material lookups work while a
                    // standard design is in use.
                    if (null == m_materialManager)
                    {
                        m_materialManager = MaterialLibManager.Open(GetMaterialLibFilePath(), false);
                    }
                }
                catch (Exception ex)
                {
                    ProgressBarExtend.Hide();
                    PopMessage.PopupMessage(ex.Message);
                    PopMessage.WriteLog(ex);
                }
            }
            else if (checkBoxSelectCombination.Checked)//组合库
            {
                try
                {
                    ProgressBarExtend.Show(true);
                    ProgressBarExtend.UpdateStatus(100, 20, "打开组合件库", true);
                    string filePath = ((ListItem)combo.SelectedItem).Key;
                    // Same folder check as the standard design branch. The view shows the
                    // remembered path, which a rejected file does not change.
                    if (CheckedCombinationPath(filePath))
                    {
                        m_curCombinaLibpath = filePath;
                    }
                    if (null == ucCombinationDesignLib)
                    {
                        ucCombinationDesignLib = new UI.Resource.StandardDesignLib.UserControlStandardDesignSelectList();
                        ucCombinationDesignLib.DoubleClickAddResourceDataEvent -= DoubleClickAddResourceData;//双击事件
                        ucCombinationDesignLib.DoubleClickAddResourceDataEvent += DoubleClickAddResourceData;
                        ucCombinationDesignLib.Dock = DockStyle.Fill;
                    }
                    ProgressBarExtend.UpdateStatus(100, 40, "加载组合件库", true);
                    ucCombinationDesignLib.Show(m_curCombinaLibpath);
                    panelSelectResource.Controls.Clear();
                    panelSelectResource.Controls.Add(ucCombinationDesignLib);
                    ProgressBarExtend.UpdateStatus(100, 100, "完成组合件库加载", true);
                    ProgressBarExtend.Hide();
                }
                catch (Exception ex)
                {
                    ProgressBarExtend.Hide();
                    PopMessage.PopupMessage(ex.Message);
                    PopMessage.WriteLog(ex);
                }
            }
            else if (checkBoxTypicalCost.Checked || checkBoxRationTypicalCost.Checked)//典型造价
            {
                try
                {
                    ProgressBarExtend.Show(true);
                    ProgressBarExtend.UpdateStatus(100, 20, "打开典型造价库", true);
                    string filePath = ((ListItem)combo.SelectedItem).Key;
                    // A typical-cost file must also pass the standard-design or combination folder
                    // check, or the previous typical path is shown again.
                    if (CheckedCombinationPath(filePath))
                    {
                        m_curTypicalLibpath = filePath;
                    }
                    if (null == ucTypicalStandarLib)
                    {
                        ucTypicalStandarLib = new UI.Resource.TypicalCostLib.UserControlTypicalStandardDesignSelectList();
                        ucTypicalStandarLib.DoubleClickAddResourceDataEvent -= DoubleClickAddResourceData;//双击事件
                        ucTypicalStandarLib.DoubleClickAddResourceDataEvent += DoubleClickAddResourceData;//双击事件
                        ucTypicalStandarLib.Dock = DockStyle.Fill;
                    }
                    ProgressBarExtend.UpdateStatus(100, 40, "加载典型造价库", true);
                    ucTypicalStandarLib.Show(m_curTypicalLibpath);
                    panelSelectResource.Controls.Clear();
                    panelSelectResource.Controls.Add(ucTypicalStandarLib);
                    ProgressBarExtend.UpdateStatus(100, 100, "完成典型造价库加载", true);
                    ProgressBarExtend.Hide();
                }
                catch (Exception ex)
                {
                    ProgressBarExtend.Hide();
                    PopMessage.PopupMessage(ex.Message);
                    PopMessage.WriteLog(ex);
                }

            }
            else if (checkBoxExcelLib.Checked)//excel资源库
            {
                ProgressBarExtend.Show(true);
                try
                {
                    string filePath = ((ListItem)combo.SelectedItem).Key;
                    // Only files under the Excel library folder are accepted, so a path left over
                    // from another library mode does not open.
                    if (filePath == null || !filePath.Contains(SystemPath.ExcelLib))
                    {
                        return false;
                    }
                    ProgressBarExtend.UpdateStatus(100, 20, "加载Excel库", true);
                    InitExcelLib();

                    ProgressBarExtend.UpdateStatus(100, 40, "加载Excel库", true);
                    // The remembered Excel path changes only when the view accepts the file, but
                    // the view is put in the panel either way.
                    if (ucExcelLib.Init(filePath))
                    {
                        m_curExcelLibpath = filePath;
                    }
                    ProgressBarExtend.UpdateStatus(100, 80, "加载Excel库", true);
                    panelSelectResource.Controls.Clear();
                    panelSelectResource.Controls.Add(ucExcelLib);
                    ProgressBarExtend.UpdateStatus(100, 100, "完成Excel库", true);
                }
                catch (Exception ex)
                {
                    PopMessage.PopupMessage(ex.Message);
                    PopMessage.WriteLog(ex);
                }
                ProgressBarExtend.Hide();
            }
            // Returns true even when a branch failed and reported an error. False comes only from
            // a missing combo or selection, or from an Excel path outside its folder.
            return true;
        }

        /// <summary>
        /// excel资源库
        /// </summary>
        private void InitExcelLib()
        {
            // Creates the Excel view once and seeds a blank remembered path with the Excel library
            // folder, so InitComboBoxDocument has a path to list from.
            if (null == ucExcelLib)
            {
                ucExcelLib = new UI.Resource.ExcelLib.UserControlExcelLib();
                ucExcelLib.DoubleClickAddResourceDataEvent -= DoubleClickExcelLib;//双击事件
                ucExcelLib.DoubleClickAddResourceDataEvent += DoubleClickExcelLib;//双击事件
                ucExcelLib.Dock = DockStyle.Fill;
                if (m_curExcelLibpath == null || m_curExcelLibpath == "")
                {
                    m_curExcelLibpath = SystemPath.ExcelLib;
                }
            }
        }



        /// <summary>
        /// 检查打开组合库路径是否为组合库路径
        /// </summary>
        /// <param name="path">点击下拉框的文件路径</param>
        private bool CheckedCombinationPath(string path)
        {
            // Example: if the standard design directory is X, a file in X or in any subfolder of X
            // passes, because the test is a substring match on directory names, not an exact
            // folder match.
            if (path == "")
                return false;

            bool bResult = false;
            try//防止扩展名长度不够
            {
                // Path.GetDirectoryName can throw on malformed paths, so that case is caught and
                // treated as not a library path.
                bResult = Path.GetDirectoryName(path).Contains(Path.GetDirectoryName(SystemPath.StandardDesignLib)) ||
                Path.GetDirectoryName(path).Contains(Path.GetDirectoryName(SystemPath.CombinationLib));
            }
            catch (Exception)
            {
                bResult = false;
            }

            if (!bResult)
            {
                return false;
            }
            return bResult;
        }

        /// <summary>
        /// 加载独立费库文件
        /// </summary>
        /// <param name="strLibFilePath"></param>
        private void LoadSingleFeeLibFile(string strLibFilePath, bool bRefreshUI = true)
        {
            ProgressBarExtend.Show(true);
            ProgressBarExtend.UpdateStatus(100, 20, "打开独立费库", true);
            // The single-fee manager is reopened only when the path differs, so repeated selection
            // reuses the loaded file.
            if (null == m_singleFeeManager || !CommonFunctions.FilePathEquals(m_singleFeeManager.SingleLibPath, strLibFilePath))
            {
                m_singleFeeManager = SingleFeeManager.Open(strLibFilePath);
            }
            ProgressBarExtend.UpdateStatus(100, 30, "独立费库", true);
            // With bRefreshUI false only the manager is loaded. The Invoke-based open paths use
            // this to load data without replacing the visible library view.
            if (bRefreshUI)
            {
                if (null == ucSingleFeeLib)
                {
                    ucSingleFeeLib = new UI.Resource.SingleFeeLib.UserControlSingleFeeLib(strLibFilePath, false);
                    ucSingleFeeLib.Dock = DockStyle.Fill;
                    ucSingleFeeLib.SelectOnlyFeeItemEvent += SelectSingleItemEventImpl;
                }
                // An existing view is handed the current manager, so it follows a newly picked
                // file even though it was built with an older path.
                ucSingleFeeLib.LoadSingleLibManager(m_singleFeeManager);

                panelSelectResource.Controls.Clear();
                panelSelectResource.Controls.Add(ucSingleFeeLib);
            }
            ProgressBarExtend.UpdateStatus(100, 100, "完成独立费库加载", true);
            ProgressBarExtend.Hide();

        }

        /// <summary>
        /// 初始化材料价格combox
        /// </summary>
        /// <param name="priceCombox"></param>
        private void InitPriceCombox(ComboBox priceCombox, string strLibPath)
        {
            // The manager is reopened when it belongs to another file, so the listed prices always
            // come from strLibPath, and the shared manager switches with it.
            if (null == m_materialManager || !CommonFunctions.FilePathEquals(m_materialManager.MaterialLibPath, strLibPath))
            {
                m_materialManager = MaterialLibManager.Open(strLibPath, false);
            }

            // Remembers the selected price ID so that the same price is selected again after the
            // list is rebuilt, if it still exists and is enabled.
            var selectIndex = priceCombox.SelectedIndex;
            ListItem selectItem = null;
            string priceId = string.Empty;
            if (selectIndex != -1)
            {
                selectItem = priceCombox.SelectedItem as ListItem;
                // Leaves the combo untouched when the selected item is not a ListItem.
                if (selectItem == null) return;
                priceId = selectItem.Key;
            }
            priceCombox.Items.Clear();
            priceCombox.Text = "";
            if (null == m_materialManager)
                return;

            bool isContain = false;
            // Only price entries with Use set to true are listed.
            foreach (ResPriceLibEntity priceItem in m_materialManager.priceLibEntityRoot.Children)
            {
                if (priceItem.Use)
                {
                    string priceName = priceItem.PriceName;
                    priceCombox.Items.Add(new ListItem(priceItem.PriceID, priceName));
                    // Entries with Use false are skipped, so a remembered price that has since
                    // been disabled counts as missing, and the fallback below applies.
                    if (priceItem.PriceID.Equals(priceId))
                    {
                        isContain = true;
                    }
                }
            }
            if (!isContain)
            {
                selectIndex = -1;
            }
            if (priceCombox.Items.Count > 0)
            {
                // With no valid earlier selection, GetPriceLibID picks the price using the ini
                // file or the last-entry rule.
                if (selectIndex == -1 || selectIndex >= priceCombox.Items.Count)
                {
                    // GetPriceLibID resolves only while the cached ID is blank.
                    // OpenResourcelibFile blanks it before calling here, but a click on the price
                    // combo does not.
                    GetPriceLibID();
                }
                else
                {
                    priceCombox.SelectedIndex = selectIndex;
                    m_strMaterialLibID = ((ListItem)priceCombox.SelectedItem).Key;
                }
            }
        }

        /// <summary>
        /// 选择文档，绑定文档控件
        /// </summary>
        /// <param name="inputPanel"></param>
        private void InitComboBoxDocument(ComboBox inputPanel, string strSelectPath, string suffix = "")
        {
            if (null == inputPanel)
                return;
            // The items are cleared before the blank check, so a blank path leaves the combo empty
            // and nothing gets selected.
            inputPanel.Items.Clear();
            inputPanel.Text = "";
            if (StringExtend.IsBlank(strSelectPath))
                return;
            // Only the folder of strSelectPath is listed. The file itself only chooses which item
            // is selected afterwards.
            string strDir = Path.GetDirectoryName(strSelectPath);
            DirectoryInfo dir = new DirectoryInfo(strDir + "\\");
            try
            {
                if (suffix == "")
                {
                    suffix = SystemPath.RESOURCE_FILE_TYPE;
                }
                // Example: with a suffix of .ext, a file cost.ext is listed as cost and keyed by
                // its full path.
                FileInfo[] dirInfo = dir.GetFiles("*" + suffix);
                inputPanel.Items.Clear();

                foreach (FileInfo fileInfo in dirInfo)
                {
                    string fileName = fileInfo.Name;
                    // The extension is cut at the first place where the suffix appears, so a name
                    // containing the suffix earlier is shortened at that point.
                    string strItemValue = fileName.Substring(0, fileName.IndexOf(suffix));//去除后缀后的名称
                    inputPanel.Items.Add(new ListItem(fileInfo.FullName, strItemValue));
                }
                // Selecting an item raises SelectedIndexChanged, so filling the document combo
                // also opens the selected library through c1Combo_TextChanged and
                // OpenResourcelibFile.
                SetCombItemSelected(inputPanel, strSelectPath);
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// 选择文档，绑定文档控件
        /// </summary>
        /// <param name="inputPanel"></param>
        private string GetFirstFileFormPath(string strSelectPath)
        {
            // Returns the full path of the first matching file, in the order GetFiles gives. An
            // empty string means none was found or an error occurred.
            string strDir = Path.GetDirectoryName(strSelectPath);
            DirectoryInfo di = new DirectoryInfo(strDir + "\\");
            try
            {
                // Only the general resource suffix is searched, whatever library the folder
                // belongs to.
                FileInfo[] dirInfo = di.GetFiles("*" + SystemPath.RESOURCE_FILE_TYPE);
                string strValue = "";
                foreach (FileInfo fileInfo in dirInfo)
                {
                    string fileName = fileInfo.Name;
                    string strItemValue = fileName.Substring(0, fileName.IndexOf(SystemPath.RESOURCE_FILE_TYPE));//去除后缀后的名称
                    strValue = fileInfo.FullName;
                    break;
                }

                return strValue;
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
                return "";
            }
        }

        /// <summary>
        /// 展示当前选中的定额文件
        /// </summary>
        /// <param name="inputPanel">下拉框控件</param>
        /// <param name="isSelectedItem">选中的值</param>
        private void SetCombItemSelected(ComboBox inputPanel, string isSelectedItem)
        {
            if (inputPanel.Items.Count == 0)
                return;
            // Collapses doubled backslashes, then compares the resolved paths, so that the path can
            // equal an item key whatever separators it is written with. If there is no match, the
            // first item is selected.
            if (isSelectedItem.Contains("\\\\"))
            {
                isSelectedItem = isSelectedItem.Replace("\\\\", "\\");
            }
            foreach (ListItem items in inputPanel.Items)
            {

                if (CommonFunctions.FilePathEquals(isSelectedItem, items.Key))
                {
                    inputPanel.SelectedItem = items;
                    return;
                }
            }
            // With no match, the first item is selected, and that selection event opens it, so a
            // missing file is replaced by the first file in the folder.
            inputPanel.SelectedIndex = 0;
        }

        /// <summary>
        /// 显示材机库
        /// </summary>
        private void ShowLSMLib()
        {
            // The ration library must be open before the labour/material/machine view is shown, so
            // that its cache is kept.
            if (null == m_rationManager)//对照材机库一定要打开定额库，保证缓存不被清
            {
                m_rationManager = RationLibManager.Open(m_curRationLibpath);
            }
            if (null == m_rationManager)
            {
                return;
            }
            // Every call builds a new LSM view and dialog that share the ration manager. Neither
            // is kept in ucLSMLib.
            UI.Resource.LabourStuffMachineLib.UserControlLabourStuffMachineLib ucLSM = new UI.Resource.LabourStuffMachineLib.UserControlLabourStuffMachineLib(m_rationManager);
            ucLSM.Dock = DockStyle.Fill;
            lsmForm = new BaseC1From();
            if (IsRepaceLSM)
            {
                lsmForm.Text = "替换【人材机】";
            }
            else
            {
                lsmForm.Text = "添加【人材机】";
            }
            lsmForm.Controls.Add(ucLSM);
            lsmForm.ShowInTaskbar = false;
            lsmForm.Icon = SystemPath.FormIcon;
            lsmForm.Size = new Size(880, 600);
            lsmForm.MinimizeBox = false;  //设置无最小化按钮
            lsmForm.MaximizeBox = false;
            lsmForm.ControlBox = true;
            lsmForm.StartPosition = FormStartPosition.CenterScreen;
            // The handler is attached only to this dialog's view. It is separate from ucLSMLib, so
            // RemoveAllEvent does not touch it.
            ucLSM.SelectLsmItemEvent += SelectLsmItemEventImpl;
            // The dialog is modal. SelectLsmItemEventImpl disposes it after the first selection,
            // so each use of the dialog adds or replaces one item.
            lsmForm.ShowDialog();
        }

        #endregion

        #region 子事件实现方法
        private void SetUIEnable()
        {
            // Only insert and replace follow UIEnable. Find, the library buttons and the combos
            // stay usable.
            c1ButtonInsert.Enabled = UIEnable;
            c1ButtonReset.Enabled = UIEnable;
        }
        /// <summary>
        /// 定额选项事件
        /// </summary>
        /// <param name="rationData"></param>
        public void SelectRationItemEventImpl(object resourceData, bool bDoubleClick)
        {
            // A single click only records the selection for the insert and replace buttons. A
            // double-click inserts straight away with quantity 1.
            if (AddResourceDataEvent != null && bDoubleClick)
            {
                AddResourceDataEvent(QuantityType.RATION, resourceData, "", 1, 0);
            }
            if (!bDoubleClick)//定额选择
            {
                m_selectedRationEntity = resourceData;
            }
        }

        /// <summary>
        /// 独立费选择事件
        /// </summary>
        /// <param name="resourceData"></param>
        public void SelectSingleItemEventImpl(object resourceData)
        {
            // Every selection event from the single-fee view inserts at once with quantity 1. No
            // single-click or double-click distinction is made here.
            if (AddResourceDataEvent != null)
            {
                AddResourceDataEvent(QuantityType.SINGLEFEE, resourceData, "", 1, 0);
            }
        }
        /// <summary>
        /// 材料选择事件
        /// </summary>
        /// <param name="materialData"></param>
        public void SelectMaterialItemEventImpl(QuantityType resourceType, object resourceData, bool bDoubleClick)
        {
            // The view supplies the quantity type, so materials and equipment keep their own type.
            // Single clicks are ignored here, and the insert button reads the view's selection
            // instead.
            if (AddResourceDataEvent != null && bDoubleClick)
            {
                AddResourceDataEvent(resourceType, resourceData, "", 1, 0);
            }
        }

        /// <summary>
        /// 改价事件
        /// </summary>
        /// <param name="priceID"></param>
        public void ChangePriceMessageImpl(string priceID)
        {
            // Only the ID is known here, so the name argument is left empty and the match in
            // SetPriceLibID is by ID.
            SetPriceLibID(priceID, "");
        }

        /// <summary>
        /// 材机选项事件
        /// </summary>
        /// <param name="LsmData"></param>
        public void SelectAssistMaterialItemEventImpl(object assistMaterial)
        {
            if (AddResourceDataEvent != null)
            {
                // The cast requires the assist view to raise ResLSMEntity objects. Any other type
                // throws InvalidCastException.
                ResLSMEntity lsmEntity = (ResLSMEntity)assistMaterial;

                // Assist items that are mix ratios are passed on unchanged. Every other kind is
                // converted to a material entity first.
                if (lsmEntity.LsmType == LsmType.MIXTURERATIO)
                {
                    AddResourceDataEvent(QuantityType.MIXTURERATIO, assistMaterial, "", 1, 0);
                }
                else
                {
                    ResMaterialEntity materialEntity = ChangeLsmToMaterial(lsmEntity);
                    AddResourceDataEvent(QuantityType.MATERIAL, materialEntity, "", 1, 0);
                }
            }
        }

        /// <summary>
        /// Copies only code, name, spec, unit and price, and fixes the cost type to the shown
        /// supplier-material label. Other LSM fields are not kept.
        /// </summary>
        private ResMaterialEntity ChangeLsmToMaterial(ResLSMEntity lsmEntity)
        {
            ResMaterialEntity materialEntity = new ResMaterialEntity();
            materialEntity.MaterialCode = lsmEntity.Code;
            materialEntity.MaterialName = lsmEntity.Name;
            materialEntity.ItemSpec = lsmEntity.SpecType;
            materialEntity.Unit = lsmEntity.Unit;
            materialEntity.CostType = "乙供材料";
            materialEntity.SinglePrice = lsmEntity.Singleprice;

            return materialEntity;
        }

        /// <summary>
        /// 人材机选项事件
        /// </summary>
        /// <param name="LsmData"></param>
        public void SelectLsmItemEventImpl(object LsmData)
        {
            // IsRepaceLSM selects whether the item replaces the current entry or is added. Both
            // entry points set the flag before they open the dialog.
            if (IsRepaceLSM)//替换人材机
            {
                if (ReplaceLSMEvent != null)
                {
                    ReplaceLSMEvent(LsmData);
                }
            }
            else
            {
                if (AddLSMEvent != null)
                {
                    AddLSMEvent(LsmData);
                }
            }
            // The user-defined add form also raises this handler. The dialog steps below act on
            // whichever dialog ShowLSMLib last opened, if any.
            if (null == lsmForm)
                return;
            // Closing the dialog after a pick makes each use of the add or replace dialog handle
            // one item.
            lsmForm.Dispose();
            lsmForm.Close();
        }

        /// <summary>
        /// 双击标准设计选项事件
        /// </summary>
        /// <param name="resStandardDesignEntity"></param>
        public void SelectCombinationDetail()
        {

        }

        #endregion

        #region 控件事件

        /// <summary>
        /// 替换事件
        /// </summary>
        /// <param name="selectedEntity"></param>
        /// <param name="quantityType"></param>
        public void FuzzyInputReplace(object selectedEntity, QuantityType quantityType)
        {
            // The last argument of 1 marks a replace, while the insert paths pass 0. Unlisted
            // types are ignored.
            switch (quantityType)
            {
                case QuantityType.RATION:
                    // The event is raised without a null check, so the host must subscribe before
                    // calling this.
                    AddResourceDataEvent(QuantityType.RATION, selectedEntity, "", 1, 1);
                    break;
                case QuantityType.MATERIAL:
                case QuantityType.EQUIPMENT:
                case QuantityType.MIXTURERATIO:
                    AddResourceDataEvent(quantityType, selectedEntity, "", 1, 1);
                    break;
                case QuantityType.SINGLEFEE:
                    AddResourceDataEvent(quantityType, selectedEntity, "", 1, 1);
                    break;
                case QuantityType.COMBINATION:
                    AddResourceDataEvent(quantityType, selectedEntity, "", 1, 1);
                    break;
                default:
                    break;
            }
        }

        private void checkBoxSelectRation_Click(object sender, EventArgs e)
        {
            // Shows the document combo, the filter with find, insert and replace. The price combo
            // and the load-ration box belong to the material view and are hidden.
            comboBoxDocument.Visible = true;
            comboBoxPrice.Visible = false;
            textBoxFilter.Visible = true;
            checkBoxLoadRation.Visible = false;
            this.textBoxFilter.Clear();
            c1ButtonFind.Visible = true;
            c1ButtonInsert.Visible = true;
            c1ButtonReset.Visible = true;
            try
            {
                // The checked state is set before anything loads. The combo's selection event
                // reaches OpenResourcelibFile, which tests checkBoxSelectRation.Checked to pick
                // the ration branch.
                UpdateResourceCheckBoxButton(checkBoxSelectRation);
                if (checkBoxSelectRation.Checked)
                {
                    // An empty path is filled from the saved default, so the first use follows the
                    // system settings.
                    m_curRationLibpath = StringExtend.IsBlank(m_curRationLibpath) ? GetRationLibFilePath() : m_curRationLibpath;
                    if (null == ucRationLib)
                    {
                        ucRationLib = new UserControlRationLibExtend(m_curRationLibpath);
                        ucRationLib.Dock = DockStyle.Fill;
                        ucRationLib.SelectRationItemEvent -= SelectRationItemEventImpl;
                        ucRationLib.SelectRationItemEvent += SelectRationItemEventImpl;
                    }
                    // Filling the combo selects the remembered file, and that selection event
                    // opens it. If the file is gone, the first file in the folder is saved as the
                    // new ration default.
                    InitDropdownLibList(m_curRationLibpath);
                    panelSelectResource.Controls.Clear();
                    panelSelectResource.Controls.Add(ucRationLib);
                    // No progress bar is shown by this handler. These calls close any that an
                    // earlier step left open.
                    ProgressBarExtend.UpdateStatus(100, 100, "完成定额库加载", true);
                    ProgressBarExtend.Hide();
                }

            }
            catch (Exception ex)//异常处理
            {
                ProgressBarExtend.Hide();
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }

        }

        /// <summary>
        /// 组合库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxSelectCombination_Click(object sender, EventArgs e)
        {
            comboBoxDocument.Visible = true;
            comboBoxPrice.Visible = false;
            textBoxFilter.Visible = false;
            c1ButtonFind.Visible = false;
            c1ButtonInsert.Visible = true;
            c1ButtonReset.Visible = false;
            checkBoxLoadRation.Visible = false;
            UpdateResourceCheckBoxButton(checkBoxSelectCombination);
            // The quantity field is shown only for library types whose insert reads it, namely
            // standard designs and typical costs. UpdateResourceCheckBoxButton hides it before
            // this.
            labelQuantity.Visible = true;
            numericUpDownQuantity.Visible = true;
            if (checkBoxSelectCombination.Checked)
            {
                try
                {

                    if (StringExtend.IsBlank(m_curCombinaLibpath))
                    {
                        m_curCombinaLibpath = SystemPathConfig.GetDefaultFilePath(DefaultFilePathEnum.RESOURCE_DISTRIBUTE_COMBINATION);
                    }
                    // The handler is added without first removing it, as the other creations do.
                    // The view is created only once, so the handler is added only once.
                    if (null == ucCombinationDesignLib)
                    {
                        ucCombinationDesignLib = new UI.Resource.StandardDesignLib.UserControlStandardDesignSelectList();
                        ucCombinationDesignLib.DoubleClickAddResourceDataEvent += DoubleClickAddResourceData;//双击事件
                        ucCombinationDesignLib.Dock = DockStyle.Fill;
                    }
                    // Filling the combo fires the selection event, whose combination branch shows
                    // the view and puts it in the panel. This handler itself never adds it.
                    InitComboBoxDocument(comboBoxDocument, m_curCombinaLibpath);
                }
                catch (Exception ex)//异常处理
                {
                    ProgressBarExtend.Hide();
                    PopMessage.PopupMessage(ex.Message);
                    PopMessage.WriteLog(ex);
                }
            }
        }

        private void checkBoxRationTypicalCost_Click(object sender, EventArgs e)
        {
            comboBoxDocument.Visible = true;
            comboBoxPrice.Visible = false;
            textBoxFilter.Visible = false;
            c1ButtonFind.Visible = false;
            c1ButtonInsert.Visible = true;
            c1ButtonReset.Visible = false;
            checkBoxLoadRation.Visible = false;
            UpdateResourceCheckBoxButton(checkBoxRationTypicalCost);
            labelQuantity.Visible = true;
            numericUpDownQuantity.Visible = true;
            if (checkBoxRationTypicalCost.Checked)
            {
                try
                {

                    // Both typical-cost buttons share m_curTypicalLibpath, so switching between
                    // them keeps the last typical file. Only a blank value reads the default, here
                    // the combination key, while checkBoxTypicalCost_Click reads the standard
                    // design key.
                    if (StringExtend.IsBlank(m_curTypicalLibpath))
                    {
                        m_curTypicalLibpath = SystemPathConfig.GetDefaultFilePath(DefaultFilePathEnum.RESOURCE_DISTRIBUTE_COMBINATION);
                    }
                    if (null == ucTypicalStandarLib)
                    {
                        ucTypicalStandarLib = new UI.Resource.TypicalCostLib.UserControlTypicalStandardDesignSelectList();
                        ucTypicalStandarLib.DoubleClickAddResourceDataEvent -= DoubleClickAddResourceData;//双击事件
                        ucTypicalStandarLib.DoubleClickAddResourceDataEvent += DoubleClickAddResourceData;//双击事件
                        ucTypicalStandarLib.Dock = DockStyle.Fill;
                    }
                    // Applied only when GetDefaultFilePath returned blank. The typical library
                    // then falls back to the 配网 subfolder.
                    m_curTypicalLibpath = StringExtend.IsBlank(m_curTypicalLibpath) ? SystemPath.TypicalCostLib4Ration + "配网\\" : m_curTypicalLibpath;
                    // As with combinations, the panel is filled by the selection event through the
                    // typical-cost branch of OpenResourcelibFile.
                    InitComboBoxDocument(comboBoxDocument, m_curTypicalLibpath);
                }
                catch (Exception ex)//异常处理
                {
                    ProgressBarExtend.Hide();
                    PopMessage.PopupMessage(ex.Message);
                    PopMessage.WriteLog(ex);
                }
            }
        }

        private void checkBoxTypicalCost_Click(object sender, EventArgs e)
        {
            comboBoxDocument.Visible = true;
            comboBoxPrice.Visible = false;
            textBoxFilter.Visible = false;
            c1ButtonFind.Visible = false;
            c1ButtonInsert.Visible = true;
            c1ButtonReset.Visible = false;
            checkBoxLoadRation.Visible = false;
            UpdateResourceCheckBoxButton(checkBoxTypicalCost);
            labelQuantity.Visible = true;
            numericUpDownQuantity.Visible = true;
            if (checkBoxTypicalCost.Checked)
            {
                try
                {

                    if (StringExtend.IsBlank(m_curTypicalLibpath))
                    {
                        m_curTypicalLibpath = SystemPathConfig.GetDefaultFilePath(DefaultFilePathEnum.RESOURCE_DISTRIBUTE_STANDDESIGN);
                    }
                    if (null == ucTypicalStandarLib)
                    {
                        ucTypicalStandarLib = new UI.Resource.TypicalCostLib.UserControlTypicalStandardDesignSelectList();
                        ucTypicalStandarLib.DoubleClickAddResourceDataEvent -= DoubleClickAddResourceData;//双击事件
                        ucTypicalStandarLib.DoubleClickAddResourceDataEvent += DoubleClickAddResourceData;//双击事件
                        ucTypicalStandarLib.Dock = DockStyle.Fill;
                    }
                    // Same fallback as the ration typical-cost button, but rooted at
                    // SystemPath.TypicalCostLib.
                    m_curTypicalLibpath = StringExtend.IsBlank(m_curTypicalLibpath) ? SystemPath.TypicalCostLib + "配网\\" : m_curTypicalLibpath;


                    InitComboBoxDocument(comboBoxDocument, m_curTypicalLibpath);
                }
                catch (Exception ex)//异常处理
                {
                    ProgressBarExtend.Hide();
                    PopMessage.PopupMessage(ex.Message);
                    PopMessage.WriteLog(ex);
                }
            }
        }

        /// <summary>
        /// 辅材库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxSelectAssistMaterial_Click(object sender, EventArgs e)
        {
            // There is no document combo. The assist view is fed from the ration library's
            // assistant catalog, not from a chosen file.
            comboBoxDocument.Visible = false;
            comboBoxPrice.Visible = false;
            textBoxFilter.Visible = true;
            this.textBoxFilter.Clear();
            c1ButtonFind.Visible = true;
            c1ButtonInsert.Visible = false;
            c1ButtonReset.Visible = false;
            checkBoxLoadRation.Visible = false;
            try
            {
                UpdateResourceCheckBoxButton(checkBoxSelectAssistMaterial);
                if (checkBoxSelectAssistMaterial.Checked)
                {
                    ProgressBarExtend.Show(true);
                    ProgressBarExtend.UpdateStatus(100, 10, "打开默认定额库", true);
                    // The LSM view depends on the ration manager, so that manager is opened first.
                    if (null == m_rationManager)//对照材机库一定要打开定额库，保证缓存不被清
                    {
                        // Only when no ration manager is open, the saved ration default is read
                        // again and replaces the remembered ration path.
                        m_curRationLibpath = GetRationLibFilePath();
                        m_rationManager = RationLibManager.Open(m_curRationLibpath);
                    }
                    ProgressBarExtend.UpdateStatus(100, 50, "加载人材机库", true);
                    if (null == ucLSMLib)
                    {
                        ucLSMLib = new UI.Resource.LabourStuffMachineLib.UserControlLabourStuffMachineLib(m_rationManager);
                        // The argument false is passed to ShowlsmList when the control is first
                        // created for the assist-material view.
                        ucLSMLib.ShowlsmList(false);
                        ucLSMLib.Dock = DockStyle.Fill;
                        // This is the only place ucLSMLib is assigned, and it always gets the
                        // assist-material handler.
                        ucLSMLib.SelectLsmItemEvent += SelectAssistMaterialItemEventImpl;
                    }
                    if (null != m_rationManager)
                    {
                        // The catalog is reloaded on every click, so the view follows whichever
                        // ration manager is open.
                        ucLSMLib.LoadLSMCatalogRoot(m_rationManager.GetAssistantCatalog(), false);
                    }
                    panelSelectResource.Controls.Clear();
                    panelSelectResource.Controls.Add(ucLSMLib);
                    ProgressBarExtend.UpdateStatus(100, 100, "完成人材机库加载", true);
                    ProgressBarExtend.Hide();
                }
            }
            catch (Exception ex)//异常处理
            {
                ProgressBarExtend.Hide();
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
        }

        private void checkBoxSelectMaterial_Click(object sender, EventArgs e)
        {
            comboBoxDocument.Visible = true;
            comboBoxPrice.Visible = true;
            textBoxFilter.Visible = true;
            this.textBoxFilter.Clear();
            c1ButtonFind.Visible = true;
            c1ButtonInsert.Visible = true;
            c1ButtonReset.Visible = true;
            checkBoxLoadRation.Visible = (m_projectMode == ProjectMode.RATION);
            try
            {
                UpdateResourceCheckBoxButton(checkBoxSelectMaterial);
                if (checkBoxSelectMaterial.Checked)
                {
                    // Uses the remembered path first, else the saved default for the software
                    // type.
                    m_curMaterialLibpath = StringExtend.IsBlank(m_curMaterialLibpath) ? GetMaterialLibFilePath() : m_curMaterialLibpath;
                    if (null == ucMaterialLib)
                    {
                        ucMaterialLib = new UserControlMaterialLibExtend(m_curMaterialLibpath);//材料库还得是文件
                        ucMaterialLib.Dock = DockStyle.Fill;
                        ucMaterialLib.SelectMaterialItemEvent += SelectMaterialItemEventImpl;//选择材料事件
                        ucMaterialLib.ChangePriceEvent += ChangePriceMessageImpl;//修改价格事件
                    }
                    // The combo fill opens the library through the selection event, which also
                    // builds the price list. The view is placed in the panel here as well.
                    InitDropdownLibList(m_curMaterialLibpath);
                    panelSelectResource.Controls.Clear();
                    panelSelectResource.Controls.Add(ucMaterialLib);
                }
            }
            catch (Exception ex)//异常处理
            {
                ProgressBarExtend.Hide();
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
        }

        private void InitDropdownLibList(string filePath)
        {
            comboBoxDocument.Items.Clear();
            InitComboBoxDocument(comboBoxDocument, filePath);
            string newFilePath = string.Empty;
            // When the saved path no longer exists, the first file in the folder is used and saved
            // as the new default for the active library type.
            if (!File.Exists(filePath))
            {
                // An empty folder leaves the combo empty, and no default is saved.
                if (comboBoxDocument.Items.Count <= 0) return;
                // Example: the saved ration path names a deleted file and the folder still holds
                // two files. The first listed file is selected, which opens it, and it becomes the
                // saved default if saving succeeds.
                comboBoxDocument.SelectedIndex = 0;
                newFilePath = ((ListItem)comboBoxDocument.SelectedItem).Key;
                if (checkBoxSelectMaterial.Checked)
                {
                    if (SetMaterialLibFilePath(newFilePath))
                    {
                        m_curMaterialLibpath = newFilePath;
                    }
                }
                else if (checkBoxSelectRation.Checked)
                {
                    if (SetRationLibFilePath(newFilePath))
                    {
                        m_curRationLibpath = newFilePath;
                    }
                }
                else if (checkBoxSelectOnlyFee.Checked)
                {
                    if (SetSingleLibFilePath(newFilePath))
                    {
                        m_curOnlyLibpath = newFilePath;
                    }
                }
            }
        }

        private void checkBoxSelectOnlyFee_Click(object sender, EventArgs e)
        {
            comboBoxDocument.Visible = true;
            comboBoxPrice.Visible = false;
            textBoxFilter.Visible = false;
            textBoxFilter.Clear();
            c1ButtonFind.Visible = false;
            c1ButtonInsert.Visible = false;
            c1ButtonReset.Visible = false;
            checkBoxLoadRation.Visible = false;
            try
            {
                UpdateResourceCheckBoxButton(checkBoxSelectOnlyFee);
                if (checkBoxSelectOnlyFee.Checked)
                {
                    // Falls back from the remembered path to the saved default and then to
                    // SystemPath.SingleFeeLib, so the combo always has a path to list from.
                    m_curOnlyLibpath = StringExtend.IsBlank(m_curOnlyLibpath) ? GetSingleLibFilePath() : m_curOnlyLibpath;
                    if (StringExtend.IsBlank(m_curOnlyLibpath))
                    {
                        m_curOnlyLibpath = SystemPath.SingleFeeLib;
                    }
                    // The view is built from the path and later handed the manager by
                    // LoadSingleFeeLibFile, once the selection event opens the file.
                    if (null == ucSingleFeeLib)
                    {
                        ucSingleFeeLib = new UI.Resource.SingleFeeLib.UserControlSingleFeeLib(m_curOnlyLibpath, false);
                        ucSingleFeeLib.Dock = DockStyle.Fill;
                        ucSingleFeeLib.SelectOnlyFeeItemEvent += SelectSingleItemEventImpl;
                    }
                    InitDropdownLibList(m_curOnlyLibpath);
                    panelSelectResource.Controls.Clear();
                    panelSelectResource.Controls.Add(ucSingleFeeLib);
                }
            }
            catch (Exception ex)//异常处理
            {
                ProgressBarExtend.Hide();
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
        }

        private void checkBoxBill_Click(object sender, EventArgs e)
        {
            comboBoxDocument.Visible = false;
            comboBoxPrice.Visible = false;
            textBoxFilter.Visible = false;
            c1ButtonFind.Visible = false;
            c1ButtonInsert.Visible = true;
            c1ButtonReset.Visible = false;
            checkBoxLoadRation.Visible = false;
            UpdateResourceCheckBoxButton(checkBoxBill);
            if (checkBoxBill.Checked)
            {
                // The bill view needs no file choice, so it is placed in the panel directly and no
                // combo is shown.
                panelSelectResource.Controls.Clear();
                if (null == ucBillLib)
                {
                    ucBillLib = new UI.Resource.BillLib.UserControlBillLib();
                    ucBillLib.Dock = DockStyle.Fill;
                }
                // Show runs on every click of the bill button, not only when the view is created.
                ucBillLib.Show();
                panelSelectResource.Controls.Add(ucBillLib);
            }
        }

        /// <summary>
        /// excel资源库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxExcelLib_Click(object sender, EventArgs e)
        {
            comboBoxDocument.Visible = true;
            comboBoxPrice.Visible = false;
            textBoxFilter.Visible = false;
            c1ButtonFind.Visible = false;
            c1ButtonInsert.Visible = true;
            c1ButtonReset.Visible = false;
            checkBoxLoadRation.Visible = false;

            UpdateResourceCheckBoxButton(checkBoxExcelLib);
            if (checkBoxExcelLib.Checked)
            {
                InitExcelLib();
                // The Excel suffix replaces the general resource suffix for this listing. The
                // selection event then opens the file in the Excel branch of OpenResourcelibFile.
                InitComboBoxDocument(comboBoxDocument, m_curExcelLibpath, SystemPath.EXCEL_FILE_TYPE);
            }
        }

        /// <summary>
        /// 标准设计库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxStandardDesign_Click(object sender, EventArgs e)
        {
            comboBoxDocument.Visible = true;
            comboBoxPrice.Visible = false;
            textBoxFilter.Visible = false;
            c1ButtonFind.Visible = false;
            c1ButtonInsert.Visible = true;
            c1ButtonReset.Visible = false;
            checkBoxLoadRation.Visible = false;
            UpdateResourceCheckBoxButton(checkBoxStandardDesign);
            labelQuantity.Visible = true;
            numericUpDownQuantity.Visible = true;
            // Clearing this flag makes the next Init without the bill button reload the ration
            // library, even if it was loaded before.
            bClickRationFirst = false;
            if (checkBoxStandardDesign.Checked)
            {
                try
                {


                    if (StringExtend.IsBlank(m_curStandardLibpath))
                    {
                        m_curStandardLibpath = SystemPathConfig.GetDefaultFilePath(DefaultFilePathEnum.RESOURCE_DISTRIBUTE_STANDDESIGN);
                    }
                    if (null == ucStandardDesignLib)
                    {
                        ucStandardDesignLib = new UI.Resource.StandardDesignLib.UserControlStandardDesignSelectList();
                        ucStandardDesignLib.DoubleClickAddResourceDataEvent -= DoubleClickAddResourceData;//双击事件
                        ucStandardDesignLib.DoubleClickAddResourceDataEvent += DoubleClickAddResourceData;//双击事件
                        ucStandardDesignLib.Dock = DockStyle.Fill;
                    }
                    // Filling the combo opens the selected design through the selection event
                    // before the remembered path is updated below.
                    InitComboBoxDocument(comboBoxDocument, m_curStandardLibpath);
                    // Throws when the folder holds no library files, because nothing gets
                    // selected. The catch below reports it.
                    m_curStandardLibpath = ((ListItem)comboBoxDocument.SelectedItem).Key;
                }
                catch (Exception ex)//异常处理
                {
                    ProgressBarExtend.Hide();
                    PopMessage.PopupMessage(ex.Message);
                    PopMessage.WriteLog(ex);
                }
            }
        }

        private void c1DockingTabPageProjectInfo_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 点击“工程信息”按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxProjectInfo_Click(object sender, EventArgs e)
        {
            UpdateProjectInfoButton(checkBoxProjectInfo);
            //添加工程信息界面
            panelSelectProjectInfo.Controls.Clear();
            // Falls back to the empty placeholder, so the panel never shows as blank. Setting
            // Parent adds the control to the panel.
            if (null == m_infoUserControl)
            {
                m_infoUserControl = m_userControlNull;
            }
            m_infoUserControl.Parent = panelSelectProjectInfo;
            m_infoUserControl.Dock = DockStyle.Fill;
        }


        /// <summary>
        /// 点击“项目特征”等按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxItemFeature_Click(object sender, EventArgs e)
        {
            // The button is marked selected even when no view was supplied. In that case the panel
            // keeps whatever it showed before.
            UpdateProjectInfoButton(checkBoxItemFeature);
            if (null == m_characterItemUserControl)
                return;
            //添加控件界面
            panelSelectProjectInfo.Controls.Clear();
            m_characterItemUserControl.Parent = panelSelectProjectInfo;
            m_characterItemUserControl.Dock = DockStyle.Fill;
        }


        /// <summary>
        /// 点击“工程内容”按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxProjectContent_Click(object sender, EventArgs e)
        {
            // Same pattern as the item-feature button, for the work-content view: selection is
            // recorded first, and the panel changes only when the view exists.
            UpdateProjectInfoButton(checkBoxProjectContent);
            if (null == m_workContentUserControl)
                return;
            //添加控件界面
            panelSelectProjectInfo.Controls.Clear();
            m_workContentUserControl.Parent = panelSelectProjectInfo;
            m_workContentUserControl.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// 点击“计算规则”按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxRule_Click(object sender, EventArgs e)
        {
            // Same pattern for the calculation-rule view. A null view leaves the previous panel
            // content in place.
            UpdateProjectInfoButton(checkBoxRule);
            if (null == m_calcRuleUserControl)
                return;
            //添加控件界面
            panelSelectProjectInfo.Controls.Clear();
            m_calcRuleUserControl.Parent = panelSelectProjectInfo;
            m_calcRuleUserControl.Dock = DockStyle.Fill;
        }

        private void checkBoxBillCollect_Click(object sender, EventArgs e)
        {
            // Same pattern for the bill fee sheet. Its button is only visible under the view
            // conditions set in SetInfomationUserControl.
            UpdateProjectInfoButton(checkBoxBillCollect);
            if (null == m_billCollectFee)
                return;
            //添加控件界面
            panelSelectProjectInfo.Controls.Clear();
            m_billCollectFee.Parent = panelSelectProjectInfo;
            m_billCollectFee.Dock = DockStyle.Fill;
        }

        private void checkBoxTrenderFee_Click(object sender, EventArgs e)
        {
            // Same pattern for the tender unit-price sheet.
            UpdateProjectInfoButton(checkBoxTrenderFee);
            if (null == m_billTrenderFee)
                return;
            //添加控件界面
            panelSelectProjectInfo.Controls.Clear();
            m_billTrenderFee.Parent = panelSelectProjectInfo;
            m_billTrenderFee.Dock = DockStyle.Fill;
        }

        private void checkBoxTypicalCollect_Click(object sender, EventArgs e)
        {
            // Same pattern for the corrected fee sheet view.
            UpdateProjectInfoButton(checkBoxTypicalCollect);
            if (null == m_billTypicalFee)
                return;
            //添加控件界面
            panelSelectProjectInfo.Controls.Clear();
            m_billTypicalFee.Parent = panelSelectProjectInfo;
            m_billTypicalFee.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// excel资源库工程量录入
        /// </summary>
        private void InsertExcelQuantitys()
        {

            // The view is taken from the panel, so only the library currently shown there is
            // inserted. Any other view in the panel makes this return without effect.
            if (this.panelSelectResource.Controls.Count > 0)
            {
                var excelLib = this.panelSelectResource.Controls[0] as UI.Resource.ExcelLib.UserControlExcelLib;
                if (excelLib == null)
                {
                    return;
                }
                var selectRows = excelLib.GetSelectRows();
                // ConvertData receives this control, likely for resource lookups. A null result
                // means nothing is inserted.
                var quanityList = DataConvertForExcel.ConvertData(selectRows, this);
                if (quanityList == null) return;

                try
                {
                    // The whole selection goes out as one QUANTITYLIST event. Exceptions thrown by
                    // the host are written to the log, not shown.
                    AddResourceDataEvent(QuantityType.QUANTITYLIST, quanityList, "", 1, 0);
                }
                catch (System.Exception ex)
                {
                    PopMessage.WriteLog(ex);
                }
            }
        }

        /// <summary>
        /// 工程量材料录入
        /// </summary>
        private void InsertMaterialQuantitys()
        {
            // The selection is read from the material view in the panel, not from the
            // ucMaterialLib field.
            if (this.panelSelectResource.Controls.Count > 0)
            {
                var excelLib = this.panelSelectResource.Controls[0] as UI.Resource.MaterialLib.UserControlMaterialLibExtend;
                if (excelLib == null)
                {
                    return;
                }
                var selectMaterialList = excelLib.GetSelectMaterialList();
                if (selectMaterialList == null) return;
                try
                {
                    // A single selection is inserted as its own material type. Several selections
                    // are sent as one MATERIALLIST.
                    if (selectMaterialList.Count == 1)
                    {
                        AddResourceDataEvent(selectMaterialList[0].MaterialType, selectMaterialList[0], "", 1, 0);
                    }
                    else
                    {
                        AddResourceDataEvent(QuantityType.MATERIALLIST, selectMaterialList, "", 1, 0);
                    }
                }
                catch (Exception ex)
                {
                    PopMessage.WriteLog(ex);
                }
            }
        }

        /// <summary>
        /// 工程量清单指引录入
        /// </summary>
        private void InsertBill()
        {
            if (this.panelSelectResource.Controls.Count > 0)
            {
                var excelLib = this.panelSelectResource.Controls[0] as UI.Resource.BillLib.UserControlBillLib;
                if (excelLib == null)
                {
                    return;
                }
                object selectedBill = excelLib.GetSelectBill();
                if (selectedBill == null) return;

                try
                {
                    // The bill's ration path from the view goes in the path argument, which is the
                    // only insert that fills it.
                    AddResourceDataEvent(QuantityType.BILL, selectedBill, excelLib.GetBillRationPath(), 1, 0);
                }
                catch (Exception ex)
                {
                    PopMessage.WriteLog(ex);
                }
            }
        }

        /// <summary>
        /// 工程量标准设计录入
        /// </summary>
        private void InsertStandardDesign()
        {
            if (this.panelSelectResource.Controls.Count > 0)
            {
                // The local name hides the field. The view is whichever is in the panel, which for
                // the combination button is ucCombinationDesignLib.
                var ucStandardDesignLib = this.panelSelectResource.Controls[0] as UI.Resource.StandardDesignLib.UserControlStandardDesignSelectList;
                if (ucStandardDesignLib == null)
                {
                    return;
                }
                object selectedBill = ucStandardDesignLib.GetSelectStandardDesign();
                if (selectedBill == null) return;

                try
                {
                    // The quantity is read from the box text, so the value the user typed is used
                    // even before the control has validated it.
                    decimal quantity = numericUpDownQuantity.Text.ToDecimal();
                    AddResourceDataEvent(QuantityType.COMBINATION, selectedBill, "", quantity, 0);
                }
                catch (Exception ex)
                {
                    PopMessage.WriteLog(ex);
                }
            }
        }

        /// <summary>
        /// 工程量典型造价录入
        /// </summary>
        private void InsertTypicalStandardDesign()
        {
            if (this.panelSelectResource.Controls.Count > 0)
            {
                var ucTypicalStandarLib = this.panelSelectResource.Controls[0] as UI.Resource.TypicalCostLib.UserControlTypicalStandardDesignSelectList;
                if (ucTypicalStandarLib == null)
                {
                    return;
                }
                object selectedBill = ucTypicalStandarLib.GetSelectStandardDesign();
                if (selectedBill == null) return;

                try
                {
                    decimal quantity = numericUpDownQuantity.Text.ToDecimal();
                    // The selection must be a ModuleCommonEntity. For any other type the TypeID
                    // read throws, and the catch below only logs it.
                    ModuleCommonEntity tempEntity = selectedBill as ModuleCommonEntity;
                    QuantityType quantityType = QuantityType.COMBINATION;
                    // Only COMNATION and MOUDLE entries can be inserted. Any other catalog
                    // type is skipped silently.
                    if (tempEntity.TypeID == ResCatalogType.COMNATION)
                    {
                        quantityType = QuantityType.COMBINATION;
                    }
                    else if (tempEntity.TypeID == ResCatalogType.MOUDLE)
                    {
                        quantityType = QuantityType.MODULE;
                    }
                    else
                    {
                        return;
                    }

                    AddResourceDataEvent(quantityType, selectedBill, "", quantity, 0);
                }
                catch (Exception ex)
                {
                    PopMessage.WriteLog(ex);
                }
            }
        }
        private void c1ButtonInsert_Click(object sender, EventArgs e)
        {
            // Every checked and visible library is tested independently.
            // UpdateResourceCheckBoxButton keeps only one checked, so only one insert runs.
            if ((checkBoxStandardDesign.Visible && checkBoxStandardDesign.Checked) || (checkBoxSelectCombination.Visible && checkBoxSelectCombination.Checked))
            {
                InsertStandardDesign();
            }
            if ((checkBoxTypicalCost.Visible && checkBoxTypicalCost.Checked) || (checkBoxRationTypicalCost.Visible && checkBoxRationTypicalCost.Checked))
            {
                InsertTypicalStandardDesign();
            }
            if (checkBoxBill.Visible && checkBoxBill.Checked)
            {
                InsertBill();
            }
            // The ration path calls the event without a null check, so it throws if the host never
            // subscribed.
            if (checkBoxSelectRation.Visible && checkBoxSelectRation.Checked && m_selectedRationEntity != null)
            {
                AddResourceDataEvent(QuantityType.RATION, m_selectedRationEntity, "", 1, 0);
            }
            if (checkBoxExcelLib.Visible && checkBoxExcelLib.Checked)
            {
                InsertExcelQuantitys();
            }
            if (checkBoxSelectMaterial.Visible && checkBoxSelectMaterial.Checked)
            {
                InsertMaterialQuantitys();
            }
        }


        private void c1ButtonFind_Click(object sender, EventArgs e)
        {
            // The trimmed text goes to whichever of the ration, material or assist view is
            // checked. No other library has a find.
            string filter = textBoxFilter.Text.Trim();
            if (checkBoxSelectRation.Checked)
            {
                if (null == ucRationLib)
                    return;
                ucRationLib.DisplayFilter(filter);
            }
            else if (checkBoxSelectMaterial.Checked)
            {
                if (null == ucMaterialLib)
                    return;
                // The cached price ID is passed along with the filter.
                ucMaterialLib.FindMaterial(m_strMaterialLibID, filter);
            }
            else if (checkBoxSelectAssistMaterial.Checked)
            {
                if (null == ucLSMLib)
                    return;
                ucLSMLib.DisplayFilters(filter);
            }
        }

        private void c1ButtonRationReplace_Click(object sender, EventArgs e)
        {
            // The flag must be set before the dialog opens, because the pick handler reads it to
            // choose between replace and add.
            IsRepaceLSM = true;
            ShowLSMLib();
        }

        //增加费
        private void c1ButtonAddFee_Click(object sender, EventArgs e)
        {
            FormAddFee addFee = new FormAddFee();
            // Only OK proceeds. AddLSMCodeDic maps each LSM code to the count written into
            // LsmMachineCount.
            if (addFee.ShowDialog() == DialogResult.OK)
            {
                Dictionary<string, decimal> dic = addFee.AddLSMCodeDic;
                List<ResLSMEntity> lstLSM = new List<ResLSMEntity>();

                string strLSM = "";
                int index = 0;

                ResLSMEntity lsmEntity;
                // Builds a 、-separated list of every requested code for the error message. The
                // message is shown only when no code is found or nobody is subscribed.
                foreach (string code in dic.Keys)
                {
                    // Example: codes A, B, C give the text A、B、C. The separator follows every code
                    // except the last.
                    if (index == dic.Keys.Count - 1)
                    {
                        strLSM = strLSM + code;
                    }
                    else
                    {
                        strLSM = strLSM + code + "、";

                    }
                    index++;

                    lsmEntity = GetLsmEntityByCode(code);
                    if (null != lsmEntity)
                    {
                        // The requested amount is written into the entity returned by the lookup.
                        lsmEntity.LsmMachineCount = dic[code];
                        lstLSM.Add(lsmEntity);
                    }
                }

                // Codes that are not found are dropped from lstLSM without notice, as long as at
                // least one other code was found.
                if (null != AddLSMEvent && lstLSM.Count > 0)
                {
                    AddLSMEvent(lstLSM);
                }
                else
                {
                    PopMessage.PopupMessage("当前定额库没有找到以下人材机编码：" + strLSM + "，添加增加费失败。");
                }
            }
        }

        private void c1ButtonAdd_Click(object sender, EventArgs e)
        {
            // Not wired in the designer. It is reached from the drop-down item 人材机[材机库].
            IsRepaceLSM = false;
            ShowLSMLib();
        }

        private void AddLSMByUserDefine()
        {
            // Clears the replace flag so that the shared pick handler raises AddLSMEvent.
            this.IsRepaceLSM = false;
            var addLSMFormByUser = new UI.Resource.LabourStuffMachineLib.FormLabourStuffMachineAddByUser();
            addLSMFormByUser.SelectUserDefineLsmItemEvent += new UI.Resource.LabourStuffMachineLib.SelectUserDefineLsmItemDelegate(SelectLsmItemEventImpl);
            addLSMFormByUser.ShowDialog();
            // Unsubscribing after the modal dialog closes keeps the form from holding a reference
            // to this control.
            addLSMFormByUser.SelectUserDefineLsmItemEvent -= new UI.Resource.LabourStuffMachineLib.SelectUserDefineLsmItemDelegate(SelectLsmItemEventImpl);
        }

        private void c1ButtonDelete_Click(object sender, EventArgs e)
        {
            if (null != RemoveLSMEvent)
            {
                RemoveLSMEvent();
            }
        }

        /// <summary>
        /// The price list is rebuilt on each click, so prices added elsewhere show up.
        /// </summary>
        private void comboBoxPrice_Click(object sender, EventArgs e)
        {
            if (checkBoxSelectMaterial.Checked)
            {
                // Uses the remembered path. InitPriceCombox compares it with the open manager and
                // reopens the manager if they differ.
                InitPriceCombox(comboBoxPrice, m_curMaterialLibpath);
            }
        }


        /// <summary>
        /// 替换材料或定额
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1ButtonReset_Click(object sender, EventArgs e)
        {
            if (checkBoxSelectRation.Visible && checkBoxSelectRation.Checked && m_selectedRationEntity != null)//替换
            {
                // Replace is sent with mode 1 for the last ration that was single-clicked.
                AddResourceDataEvent(QuantityType.RATION, m_selectedRationEntity, "", 1, 1);
            }
            if (checkBoxSelectMaterial.Visible && checkBoxSelectMaterial.Checked)
            {
                // Replace sends mode 1 with the entity's own material type.
                if (ucMaterialLib != null && null != ucMaterialLib.GetSelectMaterial())
                {
                    ResMaterialEntity materialEntity = ucMaterialLib.GetSelectMaterial();
                    if (null == materialEntity)
                        return;
                    AddResourceDataEvent(materialEntity.MaterialType, materialEntity, "", 1, 1);
                }
            }
        }

        /// <summary>
        /// 获取materialManger
        /// </summary>
        /// <returns></returns>
        public MaterialLibManager GetMaterialLibManager()
        {
            // May be null until a material library has been opened by any of the paths above.
            return m_materialManager;
        }

        #endregion
        private void dropDownButtonAdd_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Every drop-down item must be a ToolStripMenuItem, as both designer items are.
            ToolStripMenuItem toolButton = e.ClickedItem as ToolStripMenuItem;
            // Makes the drop-down act as a single-choice menu, where the last picked item stays
            // checked.
            foreach (var item in (sender as ToolStripDropDownItem).DropDownItems)
            {
                (item as ToolStripMenuItem).Checked = false;
            }
            toolButton.Checked = true;
            string text = toolButton.Text;
            // Dispatches by the menu item's text, which must match the designer text exactly.
            switch (text)
            {
                case "人材机[材机库]":
                    c1ButtonAdd_Click(sender, e);
                    break;
                case "人材机[自定义]":
                    AddLSMByUserDefine();
                    break;
                default:
                    break;
            }
        }

        //根据Path获取资源
        public object GetResourceByPath(string path)
        {
            // Searches the child libraries in a fixed order and returns the first hit. Open
            // managers are checked by file path only after every child has missed.
            object reObj = GetChildResourceByPath(ucStandardDesignLib, path);
            if (null == reObj) reObj = GetChildResourceByPath(ucCombinationDesignLib, path);
            if (null == reObj) reObj = GetChildResourceByPath(ucMaterialLib, path);
            if (null == reObj) reObj = GetChildResourceByPath(ucRationLib, path);
            // The as-cast yields null if the LSM view does not implement IResourceOwner, and
            // GetChildResourceByPath skips a null owner.
            if (null == reObj) reObj = GetChildResourceByPath(ucLSMLib as IResourceOwner, path);
            if (null == reObj) reObj = GetChildResourceByPath(ucSingleFeeLib, path);
            if (null == reObj) reObj = GetChildResourceByPath(ucBillLib, path);
            if (null == reObj)
            {
                if (null != m_materialManager && CommonFunctions.FilePathEquals(path, m_materialManager.MaterialLibPath))
                {
                    return m_materialManager;
                }
                if (null != m_rationManager && CommonFunctions.FilePathEquals(path, m_rationManager.RationLibPath))
                {
                    return m_rationManager;
                }
                if (null != m_singleFeeManager && CommonFunctions.FilePathEquals(path, m_singleFeeManager.SingleLibPath))
                {
                    return m_singleFeeManager;
                }
            }
            return reObj;
        }

        private object GetChildResourceByPath(IResourceOwner ro, string path)
        {
            // A null owner and a null result both come back as null, so the caller's chain moves
            // on to the next source.
            if (null != ro)
            {
                object obj = ro.GetResourceByPath(path);
                if (null != obj)
                    return obj;
            }
            return null;
        }

        /// <summary>
        /// 依靠代理添加双击清单
        /// </summary>
        private void DoubleClickAddResourceData()
        {
            // A double-click goes through the same path as the insert button, so its behaviour
            // follows whichever library is checked.
            c1ButtonInsert_Click(null, null);
        }

        private void DoubleClickExcelLib()
        {
            // Takes the same route as the standard design double-click. The Excel branch of the
            // insert button handles it when the Excel library is checked.
            c1ButtonInsert_Click(null, null);
        }

        /// <summary>
        /// 释放资源库
        /// </summary>
        public void CloseResourse()
        {
            // Lets the host release the child libraries without waiting for the window handle to
            // be destroyed.
            RemoveAllEvent();
        }
    }
}
