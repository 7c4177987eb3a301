/*
 * Backs a quantity-entry control: a tree grid of quantity rows, plus right-hand panels that show
 * and edit the row that is selected. Selecting a row goes through ShowQuantityInfo, which picks
 * panels by quantity type and hands them to m_ucResourceSelect. Edits raised by those panels reach
 * m_commonEdit only while m_isSelect is true. Adding a bill or an independent fee builds a tree
 * command and runs it through m_commandManager. SetFormLock derives m_UIEnable from the project's
 * password authority, and ShowQuantityInfo reads that field later, so SetFormLock must run after
 * every grid and panel field is assigned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using C1.Win.C1Command;
using C1.Win.C1Input;

using Base.BaseData;
using Base.CustomControls;
using Base.BaseSetting;
using Base.BaseInterface;

using Model.ProjectModel;
using Model.FeeTableModel;

using Business.Command;
using Business.CalculateQuantity;
using Business.CalculateFeeTable;

using UI.ResourceManager;
using UI.Project.CommonForm;

using QuantityType = Base.BaseData.DefineEnum.QuantityType;
using SpecialityType = Base.BaseData.DefineEnum.SpecialityType;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 工程量录入界面
    /// </summary> 
    public partial class UserControlProjectAmountEdit : BaseUserControl, IKeyDownResourcePanel
    {
        #region 定义快捷菜单
        /// <summary>
        /// 恢复
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem CMenuItemRestore;
        /// <summary>
        /// 上移
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem CMenuItemMoveUp;
        /// <summary>
        /// 下移
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem CMenuItemMoveDown;
        /// <summary>
        /// 删除
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem CMenuItemDel;
        /// <summary>
        /// 添加定额
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem MenuItemAddRation;
        /// <summary>
        /// 添加主材
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem MenuItemAddMaterial;
        /// <summary>
        /// 添加设备
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem MenuItemAddEquipment;
        /// <summary>
        /// 添加独立费
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem MenuItemAddIndependent;
        /// <summary>
        /// 剪切
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem CMenuItemCut;
        /// <summary>
        /// 粘贴
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem CMenuItemPaste;
        #endregion

        #region 操作按钮
        /// <summary>
        /// 上移工程量
        /// </summary>
        private GradientButton cbtMoveUp;
        /// <summary>
        /// 下移工程量
        /// </summary>
        private GradientButton cbtMoveDown;
        /// <summary>
        /// 删除工程量
        /// </summary>
        private GradientButton cbtDelete;
        /// <summary>
        /// 剪切按钮
        /// </summary>
        private GradientButton cbtCut;
        /// <summary>
        /// 粘贴按钮
        /// </summary>
        private GradientButton cbtPaste;
        /// <summary>
        /// 恢复工作内容
        /// </summary>
        private GradientButton cbtRecover;
        #endregion

        #region 控件
        /// <summary>
        /// 工作内容及工程量特征栏
        /// </summary>
        private C1DockingTabExtend C1TabControl;
        /// <summary>
        /// 添加清单菜单
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem MenuItemAddBill;
        /// <summary>
        /// 一级目录
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem CMenuItemAddParentAmount;
        /// <summary>
        /// 土石方按钮
        /// </summary>
        private GradientButton cbtEarthWork;//土石方量

        /// <summary>
        /// 金属换算菜单
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_metal;

        /// <summary>
        /// 图形计算菜单
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_graphics;

        /// <summary>
        /// 添加人材机
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem CMenuItemMoveInRation;
        /// <summary>
        /// Formula menu item with no description of its own; SetFormLock enables and disables it
        /// together with the metal and graphics menus, so it follows the project's read/write
        /// authority like they do.
        /// </summary>
        private ToolStripMenuItem toolStripMenuItem_formula;
        #endregion
        #region 变量定义
        /// <summary>
        /// 工程
        /// A single project is bound at a time; null means no project is loaded.
        /// </summary>
        private ProjectEntity m_project = null;     //当前工程项目
        /// <summary>
        /// 左侧工程量列表
        /// The quantity grid and the catalog grid are typed on the same entity type, so rows of
        /// either grid hold QuantityBaseEntity objects.
        /// </summary>
        private C1FlexGridExtend<QuantityBaseEntity> m_c1FlexGridQuantity = null;
        /// <summary>
        /// 左侧工程量结构
        /// It starts as null, like the other grid, so code that reaches it before it is assigned
        /// must check for null.
        /// </summary>
        private C1FlexGridExtend<QuantityBaseEntity> m_c1FlexGridCatalog = null;
        /// <summary>
        /// 右侧上面定额、主材、设备的基本信息栏
        /// The four-level editing panels below start as null, so they are not built when the
        /// control is constructed.
        /// </summary>
        private UserControlQuantityInfo m_ucQuantityInfo = null;
        /// <summary>
        /// 右侧上面清单计算规则界面
        /// </summary>
        private UserControlBillCalcRule m_ucBillCalcRule = null;//计算规则
        /// <summary>
        /// 右侧中间清单项目特征
        /// </summary>
        private UserControlBillCharacterItem m_ucBillCharacterItem = null;//特征项目
        /// <summary>
        /// 右侧下面清单工作内容界面
        /// </summary>
        private UserControlBillWorkContent m_ucBillWorkContent = null;//工程内容
        /// <summary>
        /// 右侧上面工程量结构基本信息界面
        /// </summary>
        private UserControlQuantityDetail m_ucQuantityDetail = null;//工程量明细
        /// <summary>
        /// 右侧下面资源选择界面
        /// </summary>
        private UserControlResourceManager m_ucResourceSelect = null;
        /// <summary>
        /// 右侧下面清单取费表
        /// </summary>
        private UserControlBillCollectFeeTable m_ucBillCollectFee = null;//造价汇总表-建设期
        /// <summary>
        /// 右侧下面清单招标取费表
        /// </summary>
        private UserControlBillCollectFeeTable m_ucBillTenderCollectFee = null;//造价汇总表-招标期
        /// <summary>
        /// 是否选择工程量定额
        /// </summary>
        private bool m_isSelect = false;
        /// <summary>
        /// 命令管理器
        /// </summary>
        private CommandManager m_commandManager = null;
        /// <summary>
        /// 工程量编辑通用类
        /// </summary>
        private QuantityEditCommonFunction m_commonEdit = null;
        #endregion

        #region 方法
        /// <summary>
        /// 是否能录入资源
        /// </summary>
        /// <param name="resourceType">资源类型</param>
        /// <returns>能否录入资源</returns>
        private bool CheckInputResourceEnable(QuantityType resourceType)
        {
            //检查当前选中结点
            if (m_c1FlexGridQuantity.FocusedNode == null || null == ((RowCol)m_c1FlexGridQuantity.FocusedNode).UserData)
            {
                // Rejects the case where no row has focus or the focused row carries no user data;
                // the cast to RowCol assumes FocusedNode is a row or column object of the grid.
                PopMessage.PopupMessage("请选择录入工程量的位置！");
                return false;
            }

            //检查当前选择类型
            QuantityBaseEntity quantity = ((RowCol)m_c1FlexGridQuantity.FocusedNode).UserData as QuantityBaseEntity;
            // The user data can be an object that is not a quantity; the "as" cast then yields
            // null and the same prompt is shown.
            if (quantity == null)
            {
                PopMessage.PopupMessage("请选择录入工程量的位置！");
                return false;
            }
            // Catalog rows pass this check even when they are not editable, while every other type
            // must have Editable set; for example, a bill that is not editable is rejected here
            // before any type rule runs.
            if (quantity.TypeID != QuantityType.CATALOG && !quantity.Editable)
            {
                PopMessage.PopupMessage("此处不能添加工程量！");
                return false;
            }

            //增加资源录入判断
            switch (resourceType)
            {
                // Ration rules: never on a catalog, on a single fee only when that fee sits
                // directly under a bill, and never beside a row whose parent is a mixture ratio or
                // a ration. For example, a material focused under a ration is rejected. These
                // rules read Parent for every non-catalog row.
                case QuantityType.RATION://定额
                    if (quantity.TypeID == QuantityType.CATALOG)
                    {
                        PopMessage.PopupMessage("定额只能录在清单下！");
                        return false;
                    }
                    else if (quantity.TypeID == QuantityType.SINGLEFEE
                        && quantity.Parent.TypeID != QuantityType.BILL)
                    {
                        PopMessage.PopupMessage("定额只能录在清单下！");
                        return false;
                    }
                    else if (quantity.Parent.TypeID == QuantityType.MIXTURERATIO)
                    {
                        PopMessage.PopupMessage("定额不能录在配合比下！");
                        return false;
                    }
                    else if (quantity.Parent.TypeID == QuantityType.RATION)
                    {
                        PopMessage.PopupMessage("定额不能录在定额下！");
                        return false;
                    }
                    return true;
                // Materials use only the first two ration rules, so a material may be entered at a
                // row whose parent is a ration or a mixture ratio.
                case QuantityType.MATERIAL://主材
                    if (quantity.TypeID == QuantityType.CATALOG)
                    {
                        PopMessage.PopupMessage("主材只能录在清单下！");
                        return false;
                    }
                    else if (quantity.TypeID == QuantityType.SINGLEFEE
                        && quantity.Parent.TypeID != QuantityType.BILL)
                    {
                        PopMessage.PopupMessage("主材只能录在清单下！");
                        return false;
                    }
                    return true;
                // Equipment uses the same four rules as rations, each with its own message.
                case QuantityType.EQUIPMENT://设备
                    if (quantity.TypeID == QuantityType.CATALOG)
                    {
                        PopMessage.PopupMessage("设备只能录在清单下！");
                        return false;
                    }
                    else if (quantity.TypeID == QuantityType.SINGLEFEE
                        && quantity.Parent.TypeID != QuantityType.BILL)
                    {
                        PopMessage.PopupMessage("设备只能录在清单下！");
                        return false;
                    }
                    else if (quantity.Parent.TypeID == QuantityType.MIXTURERATIO)
                    {
                        PopMessage.PopupMessage("设备不能录在配合比下！");
                        return false;
                    }
                    else if (quantity.Parent.TypeID == QuantityType.RATION)
                    {
                        PopMessage.PopupMessage("设备不能录在定额下！");
                        return false;
                    }
                    return true;
                // A mixture ratio may sit under a ration parent but not under another mixture
                // ratio.
                case QuantityType.MIXTURERATIO://配比
                    if (quantity.TypeID == QuantityType.CATALOG)
                    {
                        PopMessage.PopupMessage("此处不能录入配合比！");
                        return false;
                    }
                    else if (quantity.TypeID == QuantityType.SINGLEFEE
                        && quantity.Parent.TypeID != QuantityType.BILL)
                    {
                        PopMessage.PopupMessage("此处不能录入配合比！");
                        return false;
                    }
                    else if (quantity.Parent.TypeID == QuantityType.MIXTURERATIO)
                    {
                        PopMessage.PopupMessage("不能在配合比中录入配合比！");
                        return false;
                    }
                    return true;
                // An annotation is refused only on a catalog row; any other editable row accepts
                // it, whatever its parent is.
                case QuantityType.DEFINE://注解
                    if (quantity.TypeID == QuantityType.CATALOG)
                    {
                        PopMessage.PopupMessage("此处不能添加注解！");
                        return false;
                    }
                    return true;
                case QuantityType.SINGLEFEE://独立费
                    if (quantity.TypeID == QuantityType.CATALOG)
                    {
                        // On a catalog, only a last-level catalog accepts an independent fee, and
                        // the rejection shows no message, unlike the other cases.
                        if (quantity.IsLastCatalog()) return true;
                        else return false;
                    }
                    else if (quantity.Parent.TypeID == QuantityType.MIXTURERATIO
                        || quantity.Parent.TypeID == QuantityType.RATION)
                    {
                        PopMessage.PopupMessage("此处不能添加独立费！");
                        return false;
                    }
                    return true;
                // Bills are accepted on a bill row, or on a single-fee row whose parent is not a
                // bill. A last-level catalog also accepts one, and other catalogs are refused
                // silently. Rations, materials and other types get the prompt.
                case QuantityType.BILL://清单
                    if (quantity.TypeID == QuantityType.BILL
                        || (quantity.TypeID == QuantityType.SINGLEFEE
                        && quantity.Parent.TypeID != QuantityType.BILL))
                    {
                        return true;
                    }
                    else if (quantity.TypeID == QuantityType.CATALOG)
                    {
                        if (quantity.IsLastCatalog()) return true;
                        else return false;
                    }
                    else
                    {
                        PopMessage.PopupMessage("此处不能添加清单！");
                        return false;
                    }
                // Any other requested type, such as TOP or COMBINATION, is refused without a
                // message.
                default:
                    return false;
            }
        }

        /// <summary>
        /// 查找工程量
        /// </summary>
        /// <param name="curQty">当前工程量</param>
        /// <param name="lsm">工料机</param>
        /// <returns>查找是否成功</returns>
        public bool FindQuantity(QuantityBaseEntity curQty, LSMEntity lsm = null)
        {
            // The try block covers the parent lookup, the grid rebuild and the scan; any exception
            // shows the same prompt as a failed search and is also logged.
            try
            {
                //获取当前工程量的最后一级分部的父分部
                QuantityBaseEntity parentCatalog = curQty.GetLastCatalogParent();
                // The tab and the grid source follow the speciality of the last catalog parent:
                // BUILD uses tab 0 and the build table, INSTALL uses tab 1, and every other
                // speciality uses tab 2 and the backout table. Populate runs before the scan so
                // the rows reflect the newly chosen table.
                if (parentCatalog.SpecialityType == SpecialityType.BUILD)
                {
                    this.C1TabControl.SelectedIndex = 0;
                    this.m_c1FlexGridQuantity.CustomSource = this.m_project.BuildQuantityTable;
                    this.m_c1FlexGridQuantity.Populate(false, true);
                }
                else if (parentCatalog.SpecialityType == SpecialityType.INSTALL)
                {
                    this.C1TabControl.SelectedIndex = 1;
                    this.m_c1FlexGridQuantity.CustomSource = this.m_project.InstallQuantityTable;
                    this.m_c1FlexGridQuantity.Populate(false, true);
                }
                else
                {
                    this.C1TabControl.SelectedIndex = 2;
                    this.m_c1FlexGridQuantity.CustomSource = this.m_project.BackoutQuantityTable;
                    this.m_c1FlexGridQuantity.Populate(false, true);
                }
                // Linear scan using Equals against each row's quantity; rows whose user data is
                // not a quantity are skipped.
                foreach (Row row in this.m_c1FlexGridQuantity.Rows)
                {
                    QuantityBaseEntity curQuantity = row.UserData as QuantityBaseEntity;
                    if (curQuantity == null) continue;
                    if (curQuantity.Equals(curQty))
                    {
                        this.m_c1FlexGridQuantity.FocusedNode = row;
                        // Scrolls so the found row sits about ten rows below the top. Row 25 gives
                        // TopRow 15; row 7 gives -3, which becomes 0.
                        int top = row.Index - 10;
                        if (top > 0) this.m_c1FlexGridQuantity.TopRow = top;
                        else this.m_c1FlexGridQuantity.TopRow = 0;
                        // The right-hand panels are refreshed only when a resource item is passed
                        // in; otherwise only the focus, scroll position and expansion change.
                        if (lsm != null)
                        {
                            this.ShowQuantityInfo(curQty, lsm);
                        }
                        //逐级展开父节点
                        Node n = row.Node.Parent;
                        while (n != null)
                        {
                            n.Expanded = true;
                            n = n.Parent;
                        }
                        return true;
                    }
                }

                // Reached when no row in the chosen table equals the quantity.
                PopMessage.PopupMessage("未能定位工程量！");
                return false;
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("未能定位工程量！");
                PopMessage.WriteLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Fills the right-hand panels for the selected quantity's type and passes them to
        /// m_ucResourceSelect in fixed argument slots. TOP, DEFINE, COMBINATION and ITEMBILL leave
        /// the panels as they were, and no default case exists. Only the ration case passes a
        /// computed boolean in the fifth slot; all the others pass false. With isRedirect set, the
        /// selector also jumps to the matching library entry. FindQuantity never sets isRedirect.
        /// </summary>
        private void ShowQuantityInfo(QuantityBaseEntity curQty, LSMEntity lsm = null, bool isRedirect = false)
        {
            switch (curQty.TypeID)
            {
                case QuantityType.TOP:
                    break;
                case QuantityType.CATALOG:
                    // Catalogs, materials, equipment and mixture ratios share one layout: only the
                    // detail panel, in the first slot.
                    m_ucQuantityDetail.InitControl(curQty);
                    m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail, null, null, null, false);
                    break;
                case QuantityType.RATION:
                    // Rations use the info panel, which also receives the resource item. The flag
                    // is true only when the ration is editable, m_UIEnable (set by SetFormLock) is
                    // true, and the row is not settlement-locked. A read-only project therefore
                    // always passes false.
                    m_ucQuantityInfo.InitControl(curQty as RationEntity, lsm);
                    m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityInfo, null, null, null,
                        curQty.Editable && this.m_UIEnable && !curQty.IsSettlementLock);
                    if (isRedirect)
                    {
                        // With isRedirect, the resource selector jumps to the ration's own code.
                        m_ucResourceSelect.SelectRation((curQty as RationEntity).RationCode);
                    }
                    break;
                case QuantityType.MATERIAL:
                    m_ucQuantityDetail.InitControl(curQty);
                    m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail, null, null, null, false);
                    break;
                case QuantityType.EQUIPMENT:
                    m_ucQuantityDetail.InitControl(curQty);
                    m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail, null, null, null, false);
                    break;
                case QuantityType.MIXTURERATIO:
                    m_ucQuantityDetail.InitControl(curQty);
                    m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail, null, null, null, false);
                    break;
                case QuantityType.DEFINE:
                    break;
                case QuantityType.SINGLEFEE:
                    // An independent fee adds the character-item panel in the third slot, next to
                    // the detail panel.
                    m_ucQuantityDetail.InitControl(curQty);
                    m_ucBillCharacterItem.InitControl(curQty);
                    m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail, null, m_ucBillCharacterItem, null, false);
                    break;
                case QuantityType.BILL:
                    // All four bill panels are initialised before a layout is chosen, so each
                    // branch below only decides which of them, plus fee tables, are shown.
                    this.m_ucBillCalcRule.InitControl(curQty as BillEntity);
                    this.m_ucBillCharacterItem.InitControl(curQty as BillEntity);
                    this.m_ucBillWorkContent.InitControl(curQty as BillEntity);
                    this.m_ucQuantityDetail.InitControl(curQty);
                    // A bill whose parent has the BACKOUT speciality gets the four panels and no
                    // fee tables, so no fee calculation runs for it.
                    if (curQty.Parent.SpecialityType == SpecialityType.BACKOUT)
                    {
                        m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail, m_ucBillWorkContent, m_ucBillCharacterItem, m_ucBillCalcRule, false);
                    }
                    else
                    {
                        // In a settlement project only the tender-period fee table is computed. A
                        // settlement-locked bill then shows no fee table at all. An unlocked bill
                        // gets it in the seventh slot, with null in the sixth.
                        if (m_project.BaseInfo.IsSettlement)// 结算工程
                        {
                            CollectFeeCalculate collect = new CollectFeeCalculate(m_project);
                            CollectFeeEntity collectFeeTender =
                                collect.CalculateTenderFeeTable(curQty as CatalogEntity);
                            this.m_ucBillTenderCollectFee.Init(collectFeeTender);

                            if (curQty.IsSettlementLock)
                            {
                                m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail, m_ucBillWorkContent, m_ucBillCharacterItem, m_ucBillCalcRule, false);
                            }
                            else
                            {
                                m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail, m_ucBillWorkContent, m_ucBillCharacterItem, m_ucBillCalcRule, false, null, m_ucBillTenderCollectFee);
                            }
                        }
                        else
                        {
                            // Outside settlement, both the construction-period and the
                            // tender-period tables are computed, each from its own
                            // CollectFeeCalculate instance, and both are passed to the selector.
                            CollectFeeCalculate collect = new CollectFeeCalculate(m_project);
                            CollectFeeEntity collectFee = collect.CalculateFeeTable(curQty as CatalogEntity);
                            this.m_ucBillCollectFee.Init(collectFee);

                            collect = new CollectFeeCalculate(m_project);
                            CollectFeeEntity collectFeeTender =
                                collect.CalculateTenderFeeTable(curQty as CatalogEntity);
                            this.m_ucBillTenderCollectFee.Init(collectFeeTender);

                            m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail, m_ucBillWorkContent, m_ucBillCharacterItem, m_ucBillCalcRule, false, m_ucBillCollectFee, m_ucBillTenderCollectFee);
                        }
                    }
                    
                    // With isRedirect, the selector jumps to the bill library entry that matches
                    // the bill's Code.
                    if (isRedirect)
                    {
                        m_ucResourceSelect.SelectBillLibCode(curQty.Code);
                    }
                    break;
                // Like TOP and DEFINE, these types leave the right-hand panels showing whatever
                // was there before.
                case QuantityType.COMBINATION:
                    break;
                case QuantityType.ITEMBILL:
                    break;
            }
        }

        /// <summary>
        /// 设置只读状态
        /// </summary>
        /// <param name="project"></param>
        private void SetFormLock(ProjectEntity project)
        {
            // With no project, nothing changes, and every control keeps its previous enabled
            // state.
            if (project == null) return;

            // Only READ_WRITE authority enables editing; any other authority makes every control
            // below read-only. ShowQuantityInfo also reads this field for rations, so rows shown
            // before this call may carry a stale flag.
            m_UIEnable = project.Password.Authority == PasswordEntity.PassWordAuthorityType.READ_WRITE;

            //操作按钮
            this.cbtMoveUp.Enabled = this.m_UIEnable;
            this.cbtMoveDown.Enabled = this.m_UIEnable;
            this.cbtDelete.Enabled = this.m_UIEnable;
            this.cbtCut.Enabled = this.m_UIEnable;
            this.cbtPaste.Enabled = this.m_UIEnable;
            this.cbtRecover.Enabled = this.m_UIEnable;
            this.cbtEarthWork.Enabled = this.m_UIEnable;
            //菜单选项
            this.MenuItemAddBill.Enabled = this.m_UIEnable;
            this.MenuItemAddRation.Enabled = this.m_UIEnable;
            this.MenuItemAddMaterial.Enabled = this.m_UIEnable;
            this.MenuItemAddEquipment.Enabled = this.m_UIEnable;
            this.MenuItemAddIndependent.Enabled = this.m_UIEnable;
            this.CMenuItemAddParentAmount.Enabled = this.m_UIEnable;
            this.toolStripMenuItem_formula.Enabled = this.m_UIEnable;
            this.toolStripMenuItem_metal.Enabled = this.m_UIEnable;
            this.toolStripMenuItem_graphics.Enabled = this.m_UIEnable;
            //快捷菜单
            this.CMenuItemCut.Enabled = this.m_UIEnable;
            this.CMenuItemPaste.Enabled = this.m_UIEnable;
            this.CMenuItemDel.Enabled = this.m_UIEnable;
            this.CMenuItemRestore.Enabled = this.m_UIEnable;
            this.CMenuItemMoveUp.Enabled = this.m_UIEnable;
            this.CMenuItemMoveDown.Enabled = this.m_UIEnable;
            this.CMenuItemMoveInRation.Enabled = this.m_UIEnable;
            //操作界面使能
            this.m_c1FlexGridQuantity.AllowEditing = this.m_UIEnable;
            this.m_c1FlexGridCatalog.AllowEditing = this.m_UIEnable;
            this.m_ucQuantityDetail.UIEnable = this.m_UIEnable;
            this.m_ucQuantityInfo.UIEnable = this.m_UIEnable;
            this.m_ucBillCalcRule.UIEnable = this.m_UIEnable;
            this.m_ucBillCharacterItem.UIEnable = this.m_UIEnable;
            this.m_ucBillWorkContent.UIEnable = this.m_UIEnable;
            m_ucResourceSelect.UIEnable = this.m_UIEnable;
            //单价测算
            SetToolButtonEnable();
        }

        /// <summary>
        /// 清空命令管理器，在此使用目的是本窗体相当于View，结束编辑时，需要清空命令管理器，
        /// 通知工程量编辑初始化状态
        /// </summary>
        public void ClearCommandManager()
        {
            // Calling this before the command manager exists does nothing.
            if (null != this.m_commandManager)
            {
                this.m_commandManager.ClearCommand();
            }
        }

        #endregion

        #region 控件事件

        /// <summary>
        /// 描述：工程量结构属性（右侧下）修改事件
        ///       工程量结构改变时，带动工程量界面列表的改变
        /// </summary>
        /// <param name="flag">标识</param>
        /// <param name="value">属性值</param>
        /// <param name="appendRate">附加系数</param>
        /// <param name="rationLSM">工料机</param>
        private void ucQuantityInfo_LSMValueChangeEvent(string flag, object value, object appendRate = null, object rationLSM = null)
        {
            // Every panel event below returns early while m_isSelect is false, and the change is
            // then dropped rather than queued. The actual editing is done by m_commonEdit.
            if (!(this.m_isSelect)) return;

            m_commonEdit.LSMValueChange(flag, value, appendRate, rationLSM);
        }

        /// <summary>
        /// 添加工料机事件
        /// </summary>
        /// <param name="lsmData">当前工料机</param>
        private void ucResourceSelect_AddLSMEvent(object lsmData)
        {
            // Adding a resource item from the selector is forwarded unchanged once a selection
            // exists.
            if (!m_isSelect) return;

            m_commonEdit.ucResourceSelect_AddLSMEvent(lsmData);
        }

        /// <summary>
        /// 替换工料机事件
        /// </summary>
        /// <param name="lsmData">工料机替换数据</param>
        private void ucResourceSelect_ReplaceLSMEvent(object lsmData)
        {
            // Replacing a resource item follows the same gate.
            if (!m_isSelect) return;

            m_commonEdit.ucResourceSelect_ReplaceLSMEvent(lsmData);
        }

        /// <summary>
        /// 删除工料机事件
        /// </summary>
        private void ucResourceSelect_RemoveLSMEvent()
        {
            // Removing the current resource item takes no argument; m_commonEdit works out which
            // item is meant.
            if (!m_isSelect) return;

            m_commonEdit.ucResourceSelect_RemoveLSMEvent();
        }

        /// <summary>
        /// 添加修改工作内容事件
        /// </summary>
        /// <param name="operation">操作类型</param>
        /// <param name="curWorkContent">当前特征</param>
        private void m_ucBillWorkContent_BillWorkContentEvent(UserControlBillWorkContent.BillOperation operation, BillWorkContentEntity curWorkContent, BillWorkContentEntity newWorkContent)
        {
            // Single add or modify of a work-content entry; both the current and the new entry are
            // forwarded so m_commonEdit can compare them.
            if (!m_isSelect) return;

            m_commonEdit.BillWorkContentOperation(operation, curWorkContent, newWorkContent);
        }

        /// <summary>
        /// 批量删除工作内容事件
        /// </summary>
        /// <param name="operation">操作类型</param>
        /// <param name="curWorkContents">当前工作内容</param>
        private void m_ucBillWorkContent_BillWorkContentBatchEvent(UserControlBillWorkContent.BillOperation operation, List<BillWorkContentEntity> curWorkContents)
        {
            // Batch deletion of work-content entries is forwarded as a list together with the
            // operation type.
            if (!m_isSelect) return;

            m_commonEdit.BillWorkContentBatchDelte(operation, curWorkContents);
        }

        /// <summary>
        /// 添加修改清单特征事件
        /// </summary>
        /// <param name="operation">操作类型</param>
        /// <param name="curCharacterItem">当前特征</param>
        private void m_ucBillCharacterItem_BillCharacterItemEvent(UserControlBillWorkContent.BillOperation operation, BillCharacterItemEntity curCharacterItem, BillCharacterItemEntity newCharacterItem)
        {
            // Character-item add or modify mirrors the work-content handler, with a current and a
            // new entry.
            if (!m_isSelect) return;

            m_commonEdit.BillCharacterItemOperation(operation, curCharacterItem, newCharacterItem);
        }

        /// <summary>
        /// 批量删除清单特征事件
        /// </summary>
        /// <param name="operation">操作类型</param>
        /// <param name="curCharacterItems">当前特征</param>
        private void m_ucBillCharacterItem_BillCharacterItemBatchEvent(UserControlBillWorkContent.BillOperation operation, List<BillCharacterItemEntity> curCharacterItems)
        {
            // Batch deletion of character items goes to its own batch method.
            if (!m_isSelect) return;

            m_commonEdit.BillCharacterItemBatchDelte(operation, curCharacterItems);
        }

        /// <summary>
        /// 清单特征值改变时触发事件
        /// </summary>
        /// <param name="flag">标识</param>
        /// <param name="newValue">新值</param>
        /// <param name="oldValue">旧值</param>
        /// <param name="curCharacterItem">当前特征</param>
        private void m_ucBillCharacterItem_BillCharacterValueChangeEvent(string flag, string newValue, string oldValue, BillCharacterItemEntity curCharacterItem)
        {
            // Character values, work-content values and calculation-rule changes all go to one
            // BillInfoValyeChange method, each with a different entity as the last argument.
            if (!m_isSelect) return;

            m_commonEdit.BillInfoValyeChange(flag, newValue, oldValue, curCharacterItem);
        }

        /// <summary>
        /// 粘贴清单特征事件
        /// </summary>
        /// <param name="curCharacterItem">当前特征</param>
        /// <param name="qtyListOriginal">黏贴的特征列表</param>
        private void m_ucBillCharacterItem_BillCharacterPasteEvent(BillCharacterItemEntity curCharacterItem, List<BillCharacterItemEntity> qtyListOriginal)
        {
            // Pasted character items are forwarded as a list together with the entry they are
            // pasted at.
            if (!m_isSelect) return;

            m_commonEdit.BillCharacterItemPaste(curCharacterItem, qtyListOriginal);
        }

        /// <summary>
        /// 工作内容值变化事件
        /// </summary>
        /// <param name="flag">标识</param>
        /// <param name="newValue">新值</param>
        /// <param name="oldValue">旧值</param>
        /// <param name="curWorkContent">当前工作内容</param>
        private void m_ucBillWorkContent_BillWorkContentValueChangeEvent(string flag, string newValue, string oldValue, BillWorkContentEntity curWorkContent)
        {
            // Work-content value change; it passes the work-content entity into the same shared
            // method.
            if (!m_isSelect) return;

            m_commonEdit.BillInfoValyeChange(flag, newValue, oldValue, curWorkContent);
        }

        /// <summary>
        /// 描述：清单更改事件（右上计算规则）清单指引
        /// </summary>
        /// <param name="flag">标识</param>
        /// <param name="newValue">新值</param>
        /// <param name="oldValue">旧值</param>
        private void m_ucBillCalcRule_BillCalcRuleChangeEvent(string flag, string newValue, string oldValue, BillEntity bill)
        {
            // Rule changes from the calculation-rule panel pass the bill itself as the entity.
            if (!m_isSelect) return;

            m_commonEdit.BillInfoValyeChange(flag, newValue, oldValue, bill);
        }

        /// <summary>
        /// 添加清单事件
        /// </summary>
        /// <param name="sender">sender对象</param>
        /// <param name="e">e对象</param>
        private void MenuItemAddBill_Click(object sender, EventArgs e)
        {
            //当前选择选定分部
            QuantityBaseEntity curQuantity = ((RowCol)m_c1FlexGridQuantity.FocusedNode).UserData as QuantityBaseEntity;
            // If the focused row holds no quantity, nothing is added and the project is not marked
            // as edited.
            if (curQuantity == null) return;

            // The new bill inherits FeeTableID: from the focused catalog when it is added as a
            // child, otherwise from the focused row's parent. Either way it takes the fee table of
            // the catalog that contains it.
            QuantityBaseEntity item = QuantityFactory.GetInstance(QuantityType.BILL, this.m_project);
            // A focused catalog receives the bill as a child through AddChildCommand. Any other
            // row is used as the reference for AddCommand.
            if (curQuantity.TypeID == QuantityType.CATALOG)
            {
                (item as CatalogEntity).FeeTableID = (curQuantity as CatalogEntity).FeeTableID;
                QuantityTreeOperation<QuantityBaseEntity> oper =
                    new QuantityTreeOperation<QuantityBaseEntity>();
                AddChildCommand<QuantityBaseEntity> command =
                    new AddChildCommand<QuantityBaseEntity>(oper, curQuantity, item);
                // The insert is carried out through the command manager rather than by editing the
                // tree directly.
                this.m_commandManager.AddCommand(command);
            }
            else
            {
                (item as CatalogEntity).FeeTableID = (curQuantity.Parent as CatalogEntity).FeeTableID;
                QuantityTreeOperation<QuantityBaseEntity> oper =
                     new QuantityTreeOperation<QuantityBaseEntity>();
                AddCommand<QuantityBaseEntity> command =
                    new AddCommand<QuantityBaseEntity>(oper, curQuantity, item);
                this.m_commandManager.AddCommand(command);
            }

            //设置工程量目录名称
            QuantityEditCommon.SetQuantityCatalogName(item);

            //定位树节点
            this.m_c1FlexGridQuantity.FindRowByUserData(item);
            this.m_project.IsEdit = true;
        }

        /// <summary>
        /// 添加定额事件
        /// </summary>
        /// <param name="sender">sender对象</param>
        /// <param name="e">e对象</param>
        private void MenuItemAddRation_Click(object sender, EventArgs e)
        {
            //预设工料机对象
            QuantityBaseEntity item = QuantityFactory.GetInstance(QuantityType.RATION, this.m_project);
            //添加定额
            m_commonEdit.MenuItemAddRation(item);
        }

        /// <summary>
        /// 添加主材事件
        /// </summary>
        /// <param name="sender">sender对象</param>
        /// <param name="e">e对象</param>
        private void MenuItemAddMaterial_Click(object sender, EventArgs e)
        {
            //预设工料机对象
            QuantityBaseEntity item = QuantityFactory.GetInstance(QuantityType.MATERIAL, this.m_project);
            //添加主材
            m_commonEdit.MenuItemAddMaterial(item);
        }

        /// <summary>
        /// 添加设备事件
        /// </summary>
        /// <param name="sender">sender对象</param>
        /// <param name="e">e对象</param>
        private void MenuItemAddEquipment_Click(object sender, EventArgs e)
        {
            //预设工料机对象
            QuantityBaseEntity item = QuantityFactory.GetInstance(QuantityType.EQUIPMENT, this.m_project);
            //添加设备
            m_commonEdit.MenuItemAddEquipment(item);
        }

        /// <summary>
        /// 添加独立费事件
        /// </summary>
        /// <param name="sender">sender对象</param>
        /// <param name="e">e对象</param>
        private void MenuItemAddIndependent_Click(object sender, EventArgs e)
        {
            //当前选择选定分部
            QuantityBaseEntity curQuantity = ((RowCol)m_c1FlexGridQuantity.FocusedNode).UserData as QuantityBaseEntity;
            // Same guard as adding a bill: a row without a quantity adds nothing.
            if (curQuantity == null) return;

            QuantityBaseEntity item = QuantityFactory.GetInstance(QuantityType.SINGLEFEE, this.m_project);
            // The fee code uses the speciality of the focused row's parent. For a focused catalog,
            // that is the catalog's parent, not the catalog itself.
            m_commonEdit.SetSingleFeeCode(item as SingleFeeEntity, curQuantity.Parent.SpecialityType);
            // Same child-or-reference split as adding a bill, but no fee table ID is copied to the
            // new item.
            if (curQuantity.TypeID == QuantityType.CATALOG)
            {
                QuantityTreeOperation<QuantityBaseEntity> oper =
                    new QuantityTreeOperation<QuantityBaseEntity>();
                AddChildCommand<QuantityBaseEntity> command =
                    new AddChildCommand<QuantityBaseEntity>(oper, curQuantity, item);
                this.m_commandManager.AddCommand(command);
            }
            else
            {
                QuantityTreeOperation<QuantityBaseEntity> oper =
                     new QuantityTreeOperation<QuantityBaseEntity>();
                AddCommand<QuantityBaseEntity> command =
                    new AddCommand<QuantityBaseEntity>(oper, curQuantity, item);
                this.m_commandManager.AddCommand(command);
            }

            //设置工程量目录名称
            QuantityEditCommon.SetQuantityCatalogName(item);

            //定位树节点
            this.m_c1FlexGridQuantity.FindRowByUserData(item);
            // Marks the project as modified after the new item has been focused.
            this.m_project.IsEdit = true;
        }
        #endregion
    }
}
