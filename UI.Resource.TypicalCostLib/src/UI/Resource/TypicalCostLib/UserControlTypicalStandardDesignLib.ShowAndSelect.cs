/*
 * Drives what the standard-design library view shows and how selection moves through it. The view
 * has a catalog tree grid, a grid of designs under the chosen leaf catalog, a quantity detail
 * grid, and docking tabs that hold cost editors. A catalog selection runs Catalog_Click, then
 * ShowStandardDesign, then ShowModuleCommonEntityDetail, which picks a tab set and loads editors
 * by TypeID; a design selection runs StandardDesign_Click into the same per-type Show methods.
 * Each cost editor is created on first use and reports changes to CostValueChanged, which
 * refreshes the tabs and sets IsModify. Each After row-change handler reads the LastSelectRow its
 * Before handler stored, and each After edit handler reads the m_strOldValue its Before handler
 * stored, so each pair must fire in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using Base.BaseData;
using Base.CustomControls;
using Base.BaseSetting;
using Model.ResourceModel;
using Business.Command;
using Base.BaseInterface;
using C1.Win.C1FlexGrid;
namespace UI.Resource.TypicalCostLib
{
    /// <summary>
    /// 典设库
    /// </summary>
    public partial class UserControlTypicalStandardDesignLib : BaseUserControl, INotify, IResourceOwner
    {
        /// <summary>
        /// 显示数据
        /// </summary>
        private void ShowFristStandardDesign()
        {
            // Walks down from the catalog root, taking the first child at each level, until it
            // reaches a leaf. A non-leaf with no children ends the walk early, and the leaf check
            // below then shows nothing. For example, root, then A, then A1 (a leaf) shows A1.
            ResStandardDesignCatalogEntity firstStandardDesignCatalog = m_standardDesignLibManager.CatalogRoot;
            while (false == firstStandardDesignCatalog.IsLeaf)
            {
                if (firstStandardDesignCatalog.Children.Count == 0)
                {
                    break;
                }
                firstStandardDesignCatalog = firstStandardDesignCatalog.Children[0];
            }
            if (firstStandardDesignCatalog.IsLeaf)
            {
                ShowStandardDesign(firstStandardDesignCatalog);
                // Row 0 counts as the header row here, since StandardDesign_Click rejects Row <=
                // 0. Count > 1 therefore means at least one design; the code selects it and calls
                // StandardDesign_Click directly to load its detail.
                if (m_c1FlexGridExtendStandardDesign.Rows.Count>1)
                {
                    m_c1FlexGridExtendStandardDesign.Select(1, 0);
                    StandardDesign_Click(null, null);
                }
            }
        }

        private void UserControlStandardDesignLib_Load(object sender, EventArgs e)
        {
            // m_resourceManager must be a UserControl at this point: it is docked to fill
            // panelBottom, so the resource information area sits under the grids.
            UserControl userControl =m_resourceManager as UserControl;
            userControl.Dock = DockStyle.Fill;
            panelBottom.Controls.Add(userControl);

            // Climbs the ancestor chain from the parent's parent. At the first Form it finds, it
            // sizes panelMiddle so that panelTop plus panelMiddle take 60% of panelMiddle's parent
            // height. With no Form ancestor the designed heights are kept.
            Control control = this.Parent;
            while (control != null)
            {
                control = control.Parent;
                if (control is Form)
                {
                    Form frm = control as Form;
                    if (frm != null)
                    {
                        // Example: a parent height of 1000 gives 600, and with panelTop at 100
                        // panelMiddle becomes 500. A parent height of 457 gives 274.2, which
                        // Convert.ToInt32 rounds to 274.
                        int temp = Convert.ToInt32(panelMiddle.Parent.Height * 0.6);
                        panelMiddle.Height = temp - panelTop.Height;
                        break;
                    }
                }
            }
            // Once layout is done, loads whatever catalog row is currently selected so the design
            // grid and detail tabs match it.
            Catalog_Click(null, null);
        }

        private void ShowFristCatalog()
        {
            // Scans catalog rows top to bottom and stops at the first row whose UserData is a leaf
            // catalog. Rows without a catalog entity are skipped. That row is selected and its
            // node expanded, and Catalog_Click shows its designs. If no leaf row exists, nothing
            // changes.
            foreach (Row row in m_c1FlexGridExtendCatalog.Rows)
            {
                ResStandardDesignCatalogEntity standardCatalog = row.UserData as ResStandardDesignCatalogEntity;
                if (standardCatalog == null)
                {
                    continue;
                }

                if (standardCatalog.IsLeaf)
                {
                    m_c1FlexGridExtendCatalog.Row = row.Index;
                    m_c1FlexGridExtendCatalog.ExpandControlNode(row.Node, true);
                    Catalog_Click(null, null);
                    break;
                }
            }
        }
        /// <summary>
        /// 选中节点 显示标准设计工程
        /// </summary>
        public void Catalog_Click(object sender, EventArgs e)
        {
            // A leaf catalog lists its designs and auto-selects the first one. A non-leaf catalog
            // clears the design grid by passing null. EnableButton runs in every case, with null
            // when no row or entity is selected, so the buttons follow the current selection.
            Row row = C1FlexGridHelper.GetSelectedRow(m_c1FlexGridExtendCatalog);
            ResStandardDesignCatalogEntity selectCatalog = null;
            if (row != null)
            {
                selectCatalog = row.UserData as ResStandardDesignCatalogEntity;
                if (selectCatalog != null)
                {
                    if (selectCatalog.IsLeaf)
                    {
                        ShowStandardDesign(selectCatalog);
                        if (m_c1FlexGridExtendStandardDesign.Rows.Count > 1)
                        {
                            m_c1FlexGridExtendStandardDesign.Select(1, 0);
                            StandardDesign_Click(null, null);
                        }
                    }
                    else
                    {
                        ShowStandardDesign(null);
                    }
                }
            }
            EnableButton(DefineEnum.QuantityType.CATALOG, selectCatalog);
        }

        /// <summary>
        /// 选中节点 显示标准设计工程详细
        /// </summary>
        public void StandardDesign_Click(object sender, EventArgs e)
        {
            // The current row must lie in 1 to Rows.Count - 1. Row 0, a missing grid or an
            // out-of-range row only disables Delete and leaves the detail area as it was.
            if (m_c1FlexGridExtendStandardDesign == null || m_c1FlexGridExtendStandardDesign.Row<=0
                ||m_c1FlexGridExtendStandardDesign.Row>=m_c1FlexGridExtendStandardDesign.Rows.Count)
            {
                buttonDelete.Enabled = false;
                return;
            }
            ModuleCommonEntity standardDesign =
                m_c1FlexGridExtendStandardDesign.Rows[m_c1FlexGridExtendStandardDesign.Row].UserData as ModuleCommonEntity;
            if (standardDesign == null)
            {
                buttonDelete.Enabled = false;
                return;
            }
            // COMBINATION is the default type handed to EnableButton; only MOUDLE and SUBMOUDLE
            // override it. A TypeID that matches none of the three branches shows no detail but
            // still enables buttons as COMBINATION.
            DefineEnum.QuantityType type = DefineEnum.QuantityType.COMBINATION;
            if (standardDesign.TypeID == DefineEnum.ResCatalogType.MOUDLE)
            {
                type = DefineEnum.QuantityType.MODULE;
                ShowModuleEntityDetail(standardDesign as ResModuleEntity);
            }
            else if (standardDesign.TypeID == DefineEnum.ResCatalogType.SUBMOUDLE)
            {
                type = DefineEnum.QuantityType.SUBSMODULE;
                ShowSubModuleEntityDetail(standardDesign as ResSubModuleEntity);
            }
            else if (standardDesign.TypeID == DefineEnum.ResCatalogType.COMNATION)
            {
                ShowStandardDesignDetail(standardDesign as ResStandardDesignEntity);
            }
            EnableButton(type, standardDesign);

            // Editability and the description box are set from the selected design after the tabs
            // are rebuilt.
            InitModuleEditable(standardDesign);
            if (standardDesign != null)
            {
                this.richTextBoxModuleDesc.Text = standardDesign.ModuleDescribe;
            }
        }

        /// <summary>
        /// 选中节点 显示量明细
        /// </summary>
        public void StandardDesignDetail_Click(object sender, EventArgs e)
        {
            // No grid, or no selected quantity, only disables Delete and leaves the panels
            // untouched.
            if (m_c1FlexGridExtendDetail == null)
            {
                buttonDelete.Enabled = false;
                return;
            }
            ResQuantityBaseEntity quantity = GetSelectDetail();
            if (quantity == null)
            {
                buttonDelete.Enabled = false;
                return;
            }
            // Editability is set first, then buttons follow the quantity's own type from
            // GetQuantityType, then the info panel shows that quantity.
            InitQuantityEditable(quantity);
            EnableButton(quantity.GetQuantityType(), quantity);
            ShowQuantityDetail(quantity);
        }

        /// <summary>
        /// 根据树级结构,更新流程所在扩展控件的值
        /// </summary>
        private bool UpdateStandardDesignDetail(ResQuantityBaseEntity curentData, Row newRow)
        {
            // Delegates the row refresh for a quantity to StandardDesignLibCommon, using this
            // view's detail grid.
            return StandardDesignLibCommon.UpdateStandardDesignDetail(curentData, newRow, m_c1FlexGridExtendDetail);
        }

        /// <summary>
        /// 更新扩展控件基本信息值
        /// </summary>
        private bool UpdateStandardDesign(ResStandardDesignCatalogEntity curentData, Row newRow)
        {
            // Entities that are not a ModuleCommonEntity, such as plain catalog nodes, return
            // false and the row is not written.
            ModuleCommonEntity basicData = curentData as ModuleCommonEntity;
            if (basicData == null)
            {
                return false;
            }
            return StandardDesignLibCommon.UpdateStandardDesign(m_c1FlexGridExtendStandardDesign, curentData, newRow);
        }

        /// <summary>
        /// 更改网络类型
        /// </summary>
        /// <param name="area"> 区域类型（城网、农网）</param>
        /// <returns> 城网、农网中文</returns>
        private string ChangeNetworkArea(DefineEnum.NetworkArea area)
        {
            // Only VILLAGE has a label; every other area value returns an empty string.
            switch (area)
            {
                case DefineEnum.NetworkArea.VILLAGE:
                    return "农网";
                default:break;
            }
            return "";
        }

        /// <summary>
        /// 更改专业类型
        /// </summary>
        /// <param name="professionalType">专业类型</param>
        /// <returns>专业中文</returns>
        private string ChangeProfessinalType(DefineEnum.ModelProfessionalType professionalType)
        {
            // Maps each listed profession type to its display label. UNKNOW_TYPE and any unlisted
            // value return an empty string.
            switch (professionalType)
            {
                case DefineEnum.ModelProfessionalType.UNKNOW_TYPE:
                    return "";
                case DefineEnum.ModelProfessionalType.SUBSTATION:
                    return "配电站（开关站）工程";
                case DefineEnum.ModelProfessionalType.OVERHEADLINES:
                    return "架空线路工程";
                case DefineEnum.ModelProfessionalType.CABLES:
                    return "电缆线路工程";
                case DefineEnum.ModelProfessionalType.COMMUNICATION:
                   return "通信及调度自动化";
                case DefineEnum.ModelProfessionalType.SINGLEPROJECT:
                    return "工程相关单项工程";
            }
            return "";
        }

        /// <summary>
        /// 初始化目录
        /// </summary>
        private bool UpdateCatalogNode(ResStandardDesignCatalogEntity currentData, Row newRow)
        {
            // Only CATALOG entities are drawn in the tree; other types return false and the row is
            // left as is.
            if (currentData.TypeID != DefineEnum.ResCatalogType.CATALOG)
            {
                return false;
            }
            newRow[1] = currentData.CatalogName;
            // The icon reflects node state: the leaf icon for leaves, otherwise the open icon when
            // Expanded and the closed icon when not.
            string strImageKey = currentData.IsLeaf ? "15-14-tree-leaf.gif" : currentData.Expanded ? "15-14-tree-open.gif" : "15-14-tree-close.gif";
            m_c1FlexGridExtendCatalog.SetCellImage(newRow.Index, 1, SystemPath.ImageList1514.Images[strImageKey]);
            return true;
        }

        /// <summary>
        /// 选中树节点，显示当前节点下信息
        /// </summary>
        /// <param name="catalog">树节点</param>
        private void ShowStandardDesign(ResStandardDesignCatalogEntity catalog)
        {
            // A null catalog binds the design grid to nothing and clears it. After rebuilding, the
            // detail area previews the catalog's first child, or is cleared when there are no
            // children.
            m_c1FlexGridExtendStandardDesign.CustomSource = catalog;
            m_c1FlexGridExtendStandardDesign.InitialControl(false);
            if (catalog != null && catalog.Children.Count > 0)
            {
                // A first child that is not a ModuleCommonEntity becomes null, and
                // ShowModuleCommonEntityDetail then shows the empty detail.
                ModuleCommonEntity resModuleCommon = catalog.Children[0] as ModuleCommonEntity;
                ShowModuleCommonEntityDetail(resModuleCommon);
            }
            else
                ShowStandardDesignDetail(null);

        }

        private void ShowModuleCommonEntityDetail(ModuleCommonEntity moduleCommon)
        {
            // Dispatches on TypeID to the per-type view; null or any other TypeID shows the empty
            // combination view.
            if (moduleCommon == null)
            {
                ShowStandardDesignDetail(null);
            }
            else if (moduleCommon.TypeID == DefineEnum.ResCatalogType.COMNATION)
            {
                ShowStandardDesignDetail(moduleCommon as ResStandardDesignEntity);
            }
            else if (moduleCommon.TypeID == DefineEnum.ResCatalogType.MOUDLE)
            {
                ShowModuleEntityDetail(moduleCommon as ResModuleEntity);
            }
            else if (moduleCommon.TypeID == DefineEnum.ResCatalogType.SUBMOUDLE)
            {
                ShowSubModuleEntityDetail(moduleCommon as ResSubModuleEntity);
            }
            else
            {
                ShowStandardDesignDetail(null);
            }
        }

        /// <summary>
        /// 显示标准典型造价详细
        /// </summary>
        private void ShowModuleEntityDetail(ResModuleEntity moduleEntity)
        {
            // Modules get their length index, general conditions and module cost editors and the
            // tabs for cost, index, condition and description. The quantity info panel is cleared.
            ShowLengthIndicator(moduleEntity);
            ShowGeneralConditions(moduleEntity);
            ShowModuleCost(moduleEntity);
            ShowTab(c1DockingTabPageModuleCost, c1DockingTabPageIndex, c1DockingTabPageCondition, c1DockingTabPageDesc);
            ShowQuantityDetail(null);
        }

        /// <summary>
        /// 显示节点
        /// </summary>
        private void ShowTab(params C1.Win.C1Command.C1DockingTabPage[] pages)
        {
            // BeginUpdate and EndUpdate batch the tab changes. Tabs not in pages are removed,
            // walking backwards so that removals don't shift indices not yet visited. Missing
            // pages are then inserted in the order given.
            c1DockingTabDetail.BeginUpdate();
            var old = c1DockingTabDetail.SelectedTab;
            for (int i = c1DockingTabDetail.TabPages.Count - 1; i >= 0; i--)
            {
                var tab = c1DockingTabDetail.TabPages[i];
                if (!pages.Contains(tab))
                {
                    c1DockingTabDetail.TabPages.Remove(tab);
                }
            }
            InsertTab(pages);
            // Keeps the tab that was selected before if it is still among pages; otherwise selects
            // the first tab.
            if (c1DockingTabDetail.SelectedTab != old)
            {
                // 如果还存在该选项卡，则选中
                if (pages.Contains(old))
                {
                    c1DockingTabDetail.SelectedTab = old;
                }
                else // 如果不存在则选中第一个
                {
                    c1DockingTabDetail.SelectedIndex = 0;
                }
            }
            c1DockingTabDetail.EndUpdate();
        }

        /// <summary>
        /// 移除节点
        /// </summary>
        private void RemoveTab(params C1.Win.C1Command.C1DockingTabPage[] pages)
        {
            // Removes only listed pages that are present; absent ones are ignored.
            foreach (var item in pages)
            {
                if (c1DockingTabDetail.TabPages.Contains(item))
                    c1DockingTabDetail.TabPages.Remove(item);
            }
        }

        /// <summary>
        /// 插入节点
        /// </summary>
        private void InsertTab(params C1.Win.C1Command.C1DockingTabPage[] pages)
        {
            // Each missing page is inserted at its index in the argument list. For example, with
            // current tabs [B] and pages (A, B), A goes in at 0, giving [A, B]. This matches pages
            // order when the pages already present keep the same relative order.
            for (int i = 0; i < pages.Length; i++)
            {
                var item = pages[i];
                if (!c1DockingTabDetail.TabPages.Contains(item))
                {
                    c1DockingTabDetail.TabPages.Insert(i, item);
                }
            }
        }

        private void RefreshTab()
        {
            // Calls RefreshData on each tab whose first child control is a NoteBaseUserControl.
            // Tabs with no controls or other control types are skipped.
            for (int i = c1DockingTabDetail.TabPages.Count - 1; i >= 0; i--)
            {
                var tab = c1DockingTabDetail.TabPages[i];
                if (tab.Controls.Count > 0)
                {
                    var usName = tab.Controls[0] as NoteBaseUserControl;
                    if (usName != null)
                    {
                        usName.RefreshData();
                    }
                }
            }
        }

        /// <summary>
        /// 显示标准典型造价详细
        /// </summary>
        private void ShowSubModuleEntityDetail(ResSubModuleEntity moduleEntity)
        {
            // A sub-module is passed to editors that take ResModuleEntity, so ResSubModuleEntity
            // must derive from it. Sub-modules use the install fee, build fee, index and condition
            // tabs, and the quantity panel is cleared.
            ShowLengthIndicator(moduleEntity);
            ShowGeneralConditions(moduleEntity);
            ShowModuleFee(moduleEntity);
            ShowTab(c1DockingTabPageInstallFee, c1DockingTabPageBuildFee, c1DockingTabPageIndex, c1DockingTabPageCondition);
            ShowQuantityDetail(null);
        }


        private void ShowStandardDesignDetail(ResStandardDesignEntity standardDesign)
        {
            // A null design still goes to the fee and standard-cost editors, which load null. The
            // tab set is detail, description, standard cost, install fee and build fee.
            ShowModuleFee(standardDesign);
            ShowStandardCost(standardDesign);
            ShowTab(c1DockingTabPageDetail, c1DockingTabPageDesc, c1DockingTabPageStandardCost, c1DockingTabPageInstallFee, c1DockingTabPageBuildFee);
            if (standardDesign != null)
            {
                standardDesign.QuantityRoot.GetEnumerator();
                // Binds the detail grid to the design's quantity tree and shows its first
                // top-level quantity. With no design or no quantities, the grid is bound to a
                // fresh empty ResQuantityBaseEntity and the info panel is cleared.
                m_c1FlexGridExtendDetail.CustomSource = standardDesign.QuantityRoot;
                m_c1FlexGridExtendDetail.InitialControl(false);
                if (standardDesign.QuantityRoot.Children.Count > 0)
                {
                    ShowQuantityDetail(standardDesign.QuantityRoot.Children[0]);
                    return;
                }
            }
            m_c1FlexGridExtendDetail.CustomSource = new ResQuantityBaseEntity();
            m_c1FlexGridExtendDetail.InitialControl(false);
            ShowQuantityDetail(null);
        }

        /// <summary>
        /// 显示标准工程费用
        /// </summary>
        /// <param name="standerdDesignEntity"></param>
        private void ShowStandardCost(ResStandardDesignEntity standerdDesignEntity)
        {
            // The editor is created once, placed in its tab page, docked and subscribed to
            // CostValueChanged; later calls only reload data. Subscribing only at creation keeps
            // the handler from being attached more than once.
            if (m_userControlStandardCost == null)
            {
                m_userControlStandardCost = new global::TypicalCostLib.UserControlStandardCost();
                m_userControlStandardCost.Parent = c1DockingTabPageStandardCost;
                m_userControlStandardCost.Dock = DockStyle.Fill;
                m_userControlStandardCost.OnValueChanged += new OnValueChangedNote(CostValueChanged);
            }
            m_userControlStandardCost.LoadData(standerdDesignEntity);
        }

        /// <summary>
        /// 值修改
        /// </summary>
        private void CostValueChanged(string key)
        {
            // Only the key "Cast.TotalFee" repaints the design grid. Every key refreshes all tabs
            // and sets IsModify.
            if (key == "Cast.TotalFee")
            {
                m_c1FlexGridExtendStandardDesign.Update(false);
            }
            RefreshTab();
            IsModify = true;
        }

        /// <summary>
        /// 显示标准典型造价
        /// </summary>
        private void ShowModuleCost(ResModuleEntity moduleEntity)
        {
            // Same lazy pattern as the standard cost editor, placed in the module cost tab.
            if (m_userControlModuleCost == null)
            {
                m_userControlModuleCost = new global::TypicalCostLib.UserControlModuleCost();
                m_userControlModuleCost.Parent = c1DockingTabPageModuleCost;
                m_userControlModuleCost.Dock = DockStyle.Fill;
                m_userControlModuleCost.OnValueChanged += new OnValueChangedNote(CostValueChanged);
            }
            m_userControlModuleCost.LoadData(moduleEntity);
        }

        /// <summary>
        /// 总则说明
        /// </summary>
        private void ShowGeneralConditions(ResModuleEntity resModuleEntity)
        {
            // Same lazy pattern, placed in the condition tab.
            if (m_userControlTypicalGeneralConditions == null)
            {
                m_userControlTypicalGeneralConditions = new global::TypicalCostLib.UserControlTypicalGeneralConditions();
                m_userControlTypicalGeneralConditions.Parent = c1DockingTabPageCondition;
                m_userControlTypicalGeneralConditions.Dock = DockStyle.Fill;
                m_userControlTypicalGeneralConditions.OnValueChanged += new OnValueChangedNote(CostValueChanged);
            }
            m_userControlTypicalGeneralConditions.LoadData(resModuleEntity);
        }

        /// <summary>
        /// 建筑安装费用
        /// </summary>
        private void ShowModuleFee(ModuleCommonEntity resModuleEntity)
        {
            // The install fee and build fee editors are both loaded from the same entity. Each is
            // created once in its own tab page and reports to CostValueChanged.
            if (m_userControlTypicalInstallModuleFee == null)
            {
                m_userControlTypicalInstallModuleFee = new UserControlTypicalInstallFee();
                m_userControlTypicalInstallModuleFee.Parent = c1DockingTabPageInstallFee;
                m_userControlTypicalInstallModuleFee.Dock = DockStyle.Fill;
                m_userControlTypicalInstallModuleFee.OnValueChanged += new OnValueChangedNote(CostValueChanged);
            }
            m_userControlTypicalInstallModuleFee.LoadInstallFeeData(resModuleEntity);

            if (m_userControlTypicalBuildModuleFee == null)
            {
                m_userControlTypicalBuildModuleFee = new UserControlTypicalBuildFee();
                m_userControlTypicalBuildModuleFee.Parent = c1DockingTabPageBuildFee;
                m_userControlTypicalBuildModuleFee.Dock = DockStyle.Fill;
                m_userControlTypicalBuildModuleFee.OnValueChanged += new OnValueChangedNote(CostValueChanged);
            }
            m_userControlTypicalBuildModuleFee.LoadBuildFeeData(resModuleEntity);
        }

        /// <summary>
        /// 长度指标
        /// </summary>
        private void ShowLengthIndicator(ResModuleEntity resModuleEntity)
        {
            // Same lazy pattern, placed in the index tab.
            if (m_userControlTypicalLengthIndicator == null)
            {
                m_userControlTypicalLengthIndicator = new global::TypicalCostLib.UserControlTypicalLengthIndicator();
                m_userControlTypicalLengthIndicator.Parent = c1DockingTabPageIndex;
                m_userControlTypicalLengthIndicator.Dock = DockStyle.Fill;
                m_userControlTypicalLengthIndicator.OnValueChanged += new OnValueChangedNote(CostValueChanged);
            }
            m_userControlTypicalLengthIndicator.LoadData(resModuleEntity);
        }

        /// <summary>
        /// 显示量详细
        /// </summary>
        private void ShowQuantityDetail(ResQuantityBaseEntity quantity)
        {
            // A null quantity clears the info area by passing all nulls and false.
            if (quantity == null)
            {
                m_resourceManager.SetInfomationUserControl(null, null, null, null, false, null, null, null);
                return;
            }
            switch (quantity.GetQuantityType())
            {
                // 定额量
                case DefineEnum.QuantityType.RATION:
                    // A ration quantity gets the ReadOnly flag as is, while the bill controls
                    // below get !ReadOnly, so the two kinds of control take the flag in opposite
                    // senses. Only this branch passes true in the fifth argument.
                    ResRationQuantityEntity rationQuantity = quantity as ResRationQuantityEntity;
                    if (rationQuantity == null)
                    {
                        // If the cast fails the method returns, and the info area keeps whatever
                        // it showed before.
                        return;
                    }
                    m_userControlRationQuantityDetial.ShowRationQuantity(rationQuantity, m_standardDesignLibManager.ReadOnly);
                    if (m_resourceManager != null)
                    {
                        m_resourceManager.SetInfomationUserControl(m_userControlRationQuantityDetial, null, null, null, true, null, null, null);
                    }
                    break;
                // 清单量
                case DefineEnum.QuantityType.BILL:
                    // A bill fills four controls: detail, work content, calculation rule and
                    // characteristics. All four are then handed to the resource manager together.
                    ResStandardDesignBillEntity billEntity = quantity as ResStandardDesignBillEntity;
                    if (billEntity == null)
                    {
                        return;
                    }
                    m_userControlBillQuantityDetail.ShowBillQuantityDetail(billEntity, !m_standardDesignLibManager.ReadOnly);
                    m_userControlWorkContent.ShowWorkContent(billEntity, !m_standardDesignLibManager.ReadOnly);
                    m_userControlCalcRule.ShowCalcRule(billEntity, !m_standardDesignLibManager.ReadOnly);
                    m_userControlCharacterItem.ShowCharacter(billEntity, !m_standardDesignLibManager.ReadOnly);
                    if (m_resourceManager != null)
                    {
                        m_resourceManager.SetInfomationUserControl(m_userControlBillQuantityDetail, m_userControlWorkContent, m_userControlCharacterItem, m_userControlCalcRule, false, null, null, null);
                    }
                    break;
                default:
                    // Quantity types other than ration and bill use the common detail control.
                    m_userControlCommonQuantityDetail.ShowBaseQuantityDetail(quantity);
                    if (m_resourceManager != null)
                    {
                        m_resourceManager.SetInfomationUserControl(m_userControlCommonQuantityDetail, null, null, null, false, null, null, null);
                    }
                    break;
            }
        }

        #region 选择事件
        /// <summary>
        /// 改变目录选择之前
        /// </summary>
        private void Catalog_BeforeRowColChange(object sender, EventArgs e)
        {
            // Stores the row before the change, so the After handler can ignore notifications that
            // don't move the selection.
            LastSelectRow = m_c1FlexGridExtendCatalog.Row;
        }

        /// <summary>
        /// 改变目录选择之后
        /// </summary>
        private void Catalog_AfterRowColChange(object sender, EventArgs e)
        {
            // Skips when the row is unchanged or negative; otherwise it reloads like a click.
            if (LastSelectRow == m_c1FlexGridExtendCatalog.Row || m_c1FlexGridExtendCatalog.Row < 0)
            {
                return;
            }
            Catalog_Click(null, null);
        }

        /// <summary>
        /// 目录修改之前
        /// </summary>
        private void Catalog_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Captures the displayed text before editing, for comparison in Catalog_AfterEdit.
            m_strOldValue = m_c1FlexGridExtendCatalog.GetDataDisplay(e.Row, e.Col);
        }

        /// <summary>
        /// 目录修改之后
        /// </summary>
        private void Catalog_AfterEdit(object sender, RowColEventArgs e)
        {
            string newValue = m_c1FlexGridExtendCatalog.GetDataDisplay(e.Row, e.Col);
            // Unchanged text does nothing. Changed text is written to the item for that column,
            // the tree is repopulated and the view is marked modified.
            if (0 == newValue.CompareTo(m_strOldValue))
            {
                return;
            }
            m_c1FlexGridExtendCatalog.SetItemText(newValue, e.Col);
            m_c1FlexGridExtendCatalog.Populate(true,false) ;
            IsModify = true;
        }

        /// <summary>
        /// 扩展树展开之后
        /// </summary>
        private void Catalog_AfterCollapse(object sender, RowColEventArgs e)
        {
            // Refreshes the catalog grid after the node change.
            m_c1FlexGridExtendCatalog.Update(false);
        }
        #endregion

        #region 目录菜单
        /// <summary>
        /// 增加目录
        /// </summary>
        private void toolStripMenuItemCatalogAdd_Click(object sender, EventArgs e)
        {
            // A new catalog starts with an empty name and is tied to this library manager before
            // InsertItem adds it to the tree.
            ResStandardDesignCatalogEntity standardCatalog = new ResStandardDesignCatalogEntity();
            standardCatalog.CatalogName = "";
            standardCatalog.LibManager = m_standardDesignLibManager;
            m_c1FlexGridExtendCatalog.InsertItem(standardCatalog, true);
            IsModify = true;
        }

        /// <summary>
        /// 新增子目录
        /// </summary>
        private void toolStripMenuItemCatalogAddChild_Click(object sender, EventArgs e)
        {
            // Same as adding a catalog, but inserted with InsertChildItem.
            ResStandardDesignCatalogEntity standardCatalog = new ResStandardDesignCatalogEntity();
            standardCatalog.CatalogName = "";
            standardCatalog.LibManager = m_standardDesignLibManager;
            m_c1FlexGridExtendCatalog.InsertChildItem(standardCatalog, true);
            IsModify = true;
        }

        /// <summary>
        /// 移除目录
        /// </summary>
        private void toolStripMenuItemCatalogRemove_Click(object sender, EventArgs e)
        {
            // Needs a data row (row 1 or higher) and a Yes in the confirmation dialog. If no
            // catalog is selected after deletion, the design grid is cleared.
            if (m_c1FlexGridExtendCatalog.Row < 1 || m_c1FlexGridExtendCatalog.Row >= m_c1FlexGridExtendCatalog.Rows.Count)
            {
                return;
            }
            if (DialogResult.Yes != MessageBoxExtend.Show("删除操作不可恢复，请确认是否删除。", "确认", true))
            {
                return;
            }
            m_c1FlexGridExtendCatalog.DeleteItems(true, false);
            ResStandardDesignCatalogEntity selectCatalog = m_c1FlexGridExtendCatalog.GetSelectItem();
            if (selectCatalog == null)
            {
                ShowStandardDesign(null);
            } 
            IsModify = true;
        }
        #endregion
        #region 确定目录选择事件
        #region 选择事件

        /// <summary>
        /// 改变标准设计选择之前
        /// </summary>
        private void StandardDesign_BeforeRowColChange(object sender, EventArgs e)
        {
            LastSelectRow = m_c1FlexGridExtendStandardDesign.Row;
        }

        /// <summary>
        /// 改变标准设计选择之后
        /// </summary>
        private void StandardDesign_AfterRowColChange(object sender, EventArgs e)
        {
            // Same pattern as the catalog grid: an unchanged or negative row is skipped, otherwise
            // the design's detail is loaded.
            if (LastSelectRow == m_c1FlexGridExtendStandardDesign.Row || m_c1FlexGridExtendStandardDesign.Row < 0)
            {
                return;
            }
            StandardDesign_Click(sender, e);
        }

        /// <summary>
        /// 标准设计修改之前
        /// </summary>
        private void StandardDesign_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Captures the displayed text before editing, for comparison in
            // StandardDesign_AfterEdit.
            m_strOldValue = m_c1FlexGridExtendStandardDesign.GetDataDisplay(e.Row, e.Col);
        }

        /// <summary>
        /// 标准设计修改之后
        /// </summary>
        private void StandardDesign_AfterEdit(object sender, RowColEventArgs e)
        {
            string newValue = m_c1FlexGridExtendStandardDesign.GetDataDisplay(e.Row, e.Col);
            if (0 == newValue.CompareTo(m_strOldValue))
            {
                return;
            }
            // The ProfessinalType and ProjectType columns write straight to the focused entity.
            // Blank text becomes UNKNOW_TYPE, and other text goes through Enum.Parse, which
            // accepts a member name or a number, so "CABLES" gives CABLES. Text that is neither
            // makes Enum.Parse throw.
            if (m_c1FlexGridExtendStandardDesign.Cols[e.Col].Name == "ProfessinalType")
            {
                ModuleCommonEntity model = m_c1FlexGridExtendStandardDesign.FocusedNode.UserData as ModuleCommonEntity;
                if (StringExtend.IsBlank(newValue))
                {
                    model.ProfessinalType = Base.BaseData.DefineEnum.ModelProfessionalType.UNKNOW_TYPE;
                }
                else
                {
                    model.ProfessinalType = (Base.BaseData.DefineEnum.ModelProfessionalType)Enum.Parse(typeof(Base.BaseData.DefineEnum.ModelProfessionalType), newValue);
                }
              
            }
            else if (m_c1FlexGridExtendStandardDesign.Cols[e.Col].Name == "ProjectType")
            {
                ModuleCommonEntity model = m_c1FlexGridExtendStandardDesign.FocusedNode.UserData as ModuleCommonEntity;
                if (StringExtend.IsBlank(newValue))
                {
                    model.ProjectType = Base.BaseData.DefineEnum.ModelProjectType.UNKNOW_TYPE;
                }
                else
                {
                    model.ProjectType = (Base.BaseData.DefineEnum.ModelProjectType)Enum.Parse(typeof(Base.BaseData.DefineEnum.ModelProjectType), newValue);
                }
            }
            else
            {
                // Other columns write the text through SetItemText. In every case the grid is then
                // repopulated and the view is marked modified.
                m_c1FlexGridExtendStandardDesign.SetItemText(newValue, e.Col);
            }
            m_c1FlexGridExtendStandardDesign.Populate(true, false);
            IsModify = true;
        }
        #endregion
        #endregion
    }
}
