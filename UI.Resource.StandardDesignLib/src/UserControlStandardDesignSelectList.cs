/*
 * Shows a standard design library as a catalog tree next to a detail grid of the selected design's
 * quantity rows, with a search tab that finds designs by name or bills by code. One of the Show
 * overloads loads the library into the catalog grid. Clicking a catalog node, clicking a search
 * row and switching tabs all end in ShowStandardDesignDetail, which rebinds the detail grid and
 * recomputes its header check. The check column is the only editable detail column, and edits
 * there write IsChoice back to the entities. The library manager is shared state, so the public
 * Find methods and both searches need Show to have run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Base.BaseSetting;
using Base.BaseData;
using Base.CustomControls;
using Model.ResourceModel;
using Base.BaseInterface;

namespace UI.Resource.StandardDesignLib
{
    /// <summary>
    /// 编制原则：
    /// 1、选择清单时才可编辑清单下组价明细行的“是否应用”；可以批量编辑组件下所有清单行的是否应用列，也可以单独编辑某个清单行的应用列，
    /// 2、通过搜索定位功能选择的组件，清单及明细进行编辑，还可通过组件名称搜索组件，或通过清单代码搜索组件，因此可通过搜索定位功能寻找组件
    ///     比如任意选择一个组件删除、添加等，但是这种寻找组件的方式结果和在目录树种选择的结果是有区别的，通过搜索寻找的组件信息
    ///  3、组件中不允许修改组件中的组价行，可以通过项目的功能来进行
    /// </summary>
    public partial class UserControlStandardDesignSelectList : BaseUserControl, IResourceOwner
    {  
        #region 构造
        
        /// <summary>
        /// Builds three generic grids, each parented to the container of a designer grid, and hides
        /// the designer grid so the generic one takes its place.
        /// </summary>
        public UserControlStandardDesignSelectList()
        {
            InitializeComponent();
            this.SetDoubleBuffered();
           // All three buttons share one pair of handlers, which set or clear every tooltip at
           // once.
           c1ButtonExtendFind.MouseEnter += new EventHandler(toolTip_MouseEnter);
                    c1ButtonExtendFind.MouseLeave += new EventHandler(toolTip_MouseLeave);
                    c1ButtonExtendGoTo.MouseEnter += new EventHandler(toolTip_MouseEnter);
                    c1ButtonExtendGoTo.MouseLeave += new EventHandler(toolTip_MouseLeave);
                    c1ButtonExtendSearch.MouseEnter += new EventHandler(toolTip_MouseEnter);
                    c1ButtonExtendSearch.MouseLeave += new EventHandler(toolTip_MouseLeave);
            
            m_c1FlexGridExtendCatalog = new C1FlexGridExtend<ResStandardDesignCatalogEntity>(false, false, 0);
            m_c1FlexGridExtendCatalog.Parent = c1FlexGridChapterTree.Parent;
            c1FlexGridChapterTree.Visible = false;
            m_c1FlexGridExtendCatalog.UpdateDataEvent += UpdateCatalogNode;
            m_c1FlexGridExtendCatalog.Click += Catalog_Click;
            m_c1FlexGridExtendCatalog.AfterCollapse += CatalogAfterCollapse;
            // Removing before adding keeps CatalogDoubleClick subscribed once, even if this line
            // runs again.
            m_c1FlexGridExtendCatalog.DoubleClick -= new EventHandler(CatalogDoubleClick);
            m_c1FlexGridExtendCatalog.DoubleClick += new EventHandler(CatalogDoubleClick);
             

            m_c1FlexGridExtendDetail = new C1FlexGridExtend<ResQuantityBaseEntity>(false, true, 3);
            m_c1FlexGridExtendDetail.Cols.Frozen = 7;
            m_c1FlexGridExtendDetail.Parent = c1FlexGridList.Parent;
            c1FlexGridList.Visible = false;
            m_c1FlexGridExtendDetail.UpdateDataEvent += UpdateStandardDesignDetail;
            m_c1FlexGridExtendDetail.AfterEdit += new RowColEventHandler(c1FlexGridExtendDetail_AfterEdit);

            SplitterButton.AddShowHideEvent(splitterLeft);

            // Row 0 of the detail grid holds the design-level check. It starts unchecked until
            // SetAllCheckState has a design to read.
            m_c1FlexGridExtendDetail.SetCellCheck(0, CheckIndex, CheckEnum.Unchecked);
            
            
            m_c1FlexGridExtendSearch = new C1FlexGridExtend<ResSearchValue>(false, false, 1);
            m_c1FlexGridExtendSearch.Parent = c1FlexGridChapterList.Parent;
            m_c1FlexGridExtendSearch.Click += new EventHandler(c1FlexGridExtendSearch_Click);
            m_c1FlexGridExtendSearch.DoubleClick -= new EventHandler(CatalogDoubleClick);
            m_c1FlexGridExtendSearch.DoubleClick += new EventHandler(CatalogDoubleClick);
            m_c1FlexGridExtendSearch.UpdateDataEvent += new C1FlexGridExtend<ResSearchValue>.UpdateDataHandle(UpdateDataSearchValue);
            c1FlexGridChapterList.Visible = false;
            // InitHeader must run last because it configures all three grids created above.
            InitHeader();

        }

        #region 控件工具栏提示信息
        /// <summary>
        /// Clears the tooltips of all three buttons, whichever button the pointer left.
        /// </summary>
        private void toolTip_MouseLeave(object sender, EventArgs e)
        {
            m_c1ButtonExtendFindTip.RemoveAll();
            m_c1ButtonExtendGoToTip.RemoveAll();
            m_c1ButtonExtendSearchTip.RemoveAll();
        }
        /// <summary>
        /// Sets the text for all three tooltips, whichever button the pointer entered.
        /// </summary>
        private void toolTip_MouseEnter(object sender, EventArgs e)
        {
            m_c1ButtonExtendFindTip.SetToolTip(c1ButtonExtendFind, "根据组件名称查询组件");
            m_c1ButtonExtendGoToTip.SetToolTip(c1ButtonExtendGoTo, "定位组件到导航树");
            m_c1ButtonExtendSearchTip.SetToolTip(c1ButtonExtendSearch, "根据清单编号查询清单所关联的组件");
        }
        #endregion

        #endregion

        #region 属性
        private IContainer components = null;
        /// <summary>
        /// Root of the search results shown in the search grid. Each search replaces it with the
        /// object the manager returns.
        /// </summary>
        private ResSearchValue m_searchValueRoot = new ResSearchValue();

        /// <summary>
        /// Detail grid column holding the "是否应用" check box. InitEditable, SetAllCheckState and the
        /// AfterEdit handler all depend on this index.
        /// </summary>
        private int CheckIndex = 2;
        /// <summary>
        /// Set by either Show overload. The Find methods, both searches and GetResourceByPath read
        /// it.
        /// </summary>
        private StandardDesignLibManager m_standardDesignLibManager = null;

        private ToolTip m_c1ButtonExtendFindTip = new ToolTip();
        private ToolTip m_c1ButtonExtendSearchTip = new ToolTip();
        private ToolTip m_c1ButtonExtendGoToTip = new ToolTip();
        #endregion

        //释放资源
        protected override void Dispose(bool disposing)
        {
            // Disposes the container only when it has been assigned and disposal is explicit, then
            // lets the base class clean up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 公用方法
        #region SelectStandardDesign 获取选择的清单对象
        /// <summary>
        /// 获取选择的清单对象
        /// </summary>
        /// <returns></returns>
        public object GetSelectStandardDesign()
        {        
            // Tab 0 is the catalog tree; any other tab index reads from the search grid.
            if (c1DockingTabExtendCatalog.SelectedIndex == 0)
            {    
                //1、目录树按照清单
                return m_c1FlexGridExtendCatalog.GetSelectItem() as ResStandardDesignEntity;
            }
            else
            {
                //2、搜索按照组件
                if (m_c1FlexGridExtendSearch.GetSelectItem() != null)
                {
                    // Calls GetSelectItem a second time instead of keeping the first result, so
                    // the selection is read twice.
                    return m_c1FlexGridExtendSearch.GetSelectItem().StandardDesignEntity;
                }
                return null;
            }
         
        }
        #endregion

        #region 供外部调用的查询组件和清单
        /// <summary>
        /// 根据组件编号和清单编号查询清单，供适配器使用
        /// </summary>
        /// <param name="combinationCode"></param>
        /// <param name="billCode"></param>
        /// <returns></returns>
        public ResStandardDesignBillEntity FindBill(string combinationCode, string billCode)
        {
            // Forwards to the manager, so a Show overload must have set it first; the same holds
            // for the two methods below.
            return m_standardDesignLibManager.FindBill(combinationCode, billCode);
        }
        /// <summary>
        /// 提供给接口调用的
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public List<ResStandardDesignEntity> FindStandardDesignListByCode(string code)
        {
            return m_standardDesignLibManager.FindStandardDesignListByCode(code);
        }

        /// <summary>
        /// 根据条件查找组件，keyType等于0按照组件编号查找；
        /// keyType等于1 按照清单编号查找；keyType等于2按照组件名称查找；
        ///keyType等于3按照清单名称查找。
        /// </summary>
        /// <param name="keyType"></param>
        /// <param name="findKey"></param>
        /// <param name="nCount"></param>
        /// <returns></returns>
        public List<ResStandardDesignEntity> FindStandardDesignList(int keyType, string findKey, int nCount)
        {
            // keyType selects the field searched (0 to 3, as listed above) and nCount is passed
            // through unchanged.
            return m_standardDesignLibManager.FindStandardDesignList(keyType, findKey, nCount);
        }
        #endregion
        #endregion

        #region 目录与目录树之间的逻辑关系控制
        #region 目录树点击
        private void Catalog_Click(object sender, EventArgs e)
        {   
            // A folder node fails the cast to ResStandardDesignEntity, and
            // ShowStandardDesignDetail then shows an empty grid.
            ResStandardDesignCatalogEntity catalog = C1FlexGridHelper.GetSelectedItem<ResStandardDesignCatalogEntity>(m_c1FlexGridExtendCatalog);
            ResStandardDesignEntity standardDesign = catalog as ResStandardDesignEntity;
            ShowStandardDesignDetail(standardDesign);
            // Runs after the rebind because InitialControl inside ShowStandardDesignDetail
            // rebuilds the columns.
            InitEditable();
        }

        /// <summary>
        /// Makes row 0's check reflect the children: Checked only when every direct child of
        /// QuantityRoot has IsChoice set. For example, children {true, false, true} stop at the
        /// second child and give Unchecked. With no children the loop is skipped and the result is
        /// Checked. A null design leaves row 0 as it was.
        /// </summary>
        private void SetAllCheckState(ResStandardDesignEntity standardDesign)
        {
            if (standardDesign == null)
            {
                return;
            }
            foreach (ResQuantityBaseEntity quantity in standardDesign.QuantityRoot.Children)
            {
                if (!quantity.IsChoice)
                {
                    m_c1FlexGridExtendDetail.SetCellCheck(0, CheckIndex, CheckEnum.Unchecked);
                    return;
                }
            }
            m_c1FlexGridExtendDetail.SetCellCheck(0, CheckIndex, CheckEnum.Checked);
        }
        #endregion

        #region 目录树双击把选中组件添加到清单中
        private void CatalogDoubleClick(object sender, EventArgs e)
        {
            // Copies the delegate to a local first, so a handler removed between the null test and
            // the call cannot cause a null invocation.
            DoubleClickAddResourceData handler = DoubleClickAddResourceDataEvent;
            if (handler != null)
            {
                handler();
            }
        }
        #endregion

        #region 目录树折叠事件
        //目录树节点折叠
        private void CatalogAfterCollapse(object sender, RowColEventArgs e)
        {
            // Refreshes the catalog grid after a node collapses.
            m_c1FlexGridExtendCatalog.Update(false);
        }
        #endregion

        #region 默认选中第一个
        /// <summary>
        /// Selects the first catalog row whose entity is a design, expands its node and shows its
        /// detail through Catalog_Click. Rows without catalog user data are skipped. When no design
        /// exists, nothing changes.
        /// </summary>
        private void ShowFristStandardDesignDetail()
        {
            foreach (Row r in m_c1FlexGridExtendCatalog.Rows)
            {
                ResStandardDesignCatalogEntity catalog = r.UserData as ResStandardDesignCatalogEntity;
                if (catalog == null)
                {
                    continue;
                }
                if (catalog.IsStandardDesign)
                {
                    m_c1FlexGridExtendCatalog.Row = r.Index;
                    m_c1FlexGridExtendCatalog.ExpandControlNode(r.Node, true);
                    Catalog_Click(null, null);
                    return;
                }
            }
        }
        #endregion
        #endregion

        #region 编辑可执行的次序清单
        #region InitEditable 修改明显的编辑项
        /// <summary>
        /// Locks every column first and then unlocks only CheckIndex, so the order of the two steps
        /// matters.
        /// </summary>
        private void InitEditable()
        {
            foreach (Column c in m_c1FlexGridExtendDetail.Cols)
            {
                c.AllowEditing = false;
            }
            m_c1FlexGridExtendDetail.Cols[CheckIndex].AllowEditing = true;
        }

        #endregion
        #endregion
       
        #region 更新窗体的数据
        #region 窗体中清单明细数据在FlexGrid中的展现以及节点增加、删除策略

        #region 清单明细Update方法
        public bool UpdateStandardDesignDetail(ResQuantityBaseEntity curentData, Row newRow)
        {
            // Row filling for the detail grid is delegated to the shared helper and bound to this
            // control's detail grid.
            return StandardDesignLibCommon.UpdateStandardDesignDetail(curentData, newRow, m_c1FlexGridExtendDetail);
        }

        /// <summary>
        /// Fills one search result row by column name and adds fixed icons to columns 3 and 2 by
        /// position. Returning true reports that the row was handled.
        /// </summary>
        public bool UpdateDataSearchValue(ResSearchValue curentData, Row newRow)
        {
            newRow["CombinationName"] = curentData.CombinationName;
            newRow["BillID"] = curentData.BillID;
            newRow["BillName"] = curentData.BillName;

            m_c1FlexGridExtendSearch.SetCellImage(newRow.Index, 3, SystemPath.ImageList1717.Images["17-17-组合件.gif"]);
            m_c1FlexGridExtendSearch.SetCellImage(newRow.Index, 2, SystemPath.ImageList1717.Images["17-17-清单.gif"]);
            return true;
        }
        #endregion
        #region 显示组件明细，组价行等
        /// <summary>
        /// 显示组件明细，组价行等
        /// </summary>
        /// <param name="standardDesign">要显示的组件</param>
        private void ShowStandardDesignDetail(ResStandardDesignEntity standardDesign)
        {
            // A null design gets a fresh empty root so that InitialControl clears the grid instead
            // of keeping the previous rows.
            if (standardDesign == null)
            {
                m_c1FlexGridExtendDetail.CustomSource = new ResQuantityBaseEntity();
            }
            else
            {
                m_c1FlexGridExtendDetail.CustomSource = standardDesign.QuantityRoot;
            }
            m_c1FlexGridExtendDetail.InitialControl(false);
            //更新清单应用列状态
            SetAllCheckState(standardDesign);           
        }
        #endregion

        #region 维护树节点
        /// <summary>
        /// 维护树节点
        /// </summary>
        /// <param name="currentData"></param>
        /// <param name="newRow"></param>
        /// <returns></returns>
        public bool UpdateCatalogNode(ResStandardDesignCatalogEntity currentData, Row newRow)
        {            
            // Column 1 carries both the catalog name and its icon.
            newRow[1] = currentData.CatalogName;
            // Designs get the combination icon. Folders get the open or closed folder icon, chosen
            // from their Expanded flag.
            Image image = currentData.IsStandardDesign ? 
                              SystemPath.ImageList1717.Images["17-17-组合件.gif"] : currentData.Expanded ?
                              SystemPath.ImageList1514.Images["15-14-tree-open.gif"] : SystemPath.ImageList1514.Images["15-14-tree-close.gif"];
            m_c1FlexGridExtendCatalog.SetCellImage(newRow.Index, 1, image);
            return true;
        }
        #endregion
#endregion
        #endregion

        #region 窗体的事件响应
        private void UserControlStandardDesignSelectList_Load(object sender, EventArgs e)
        {
            // Gives the focused search cell a gray background.
            m_c1FlexGridExtendSearch.Styles.Focus.BackColor = Color.LightGray;
        }

        #region 初始化目录树和明细的列头
        private void InitHeader()
        {
            m_c1FlexGridExtendCatalog.ColumnList = StandardDesignLibCommon.InitCatalogColumnList(true);
            m_c1FlexGridExtendCatalog.InitialControl(false);
            m_c1FlexGridExtendCatalog.Cols[0].Visible = false;

            List<DefineColumn> listColumn = StandardDesignLibCommon.InitStandardDesignDetailColumnList();
            // Hides the first detail column before the list is assigned, because InitialControl
            // builds the columns from the list.
            listColumn[0].Visable = false;
            m_c1FlexGridExtendDetail.ColumnList = listColumn;
            m_c1FlexGridExtendDetail.InitialControl(false);

            m_c1FlexGridExtendSearch.ColumnList = InitSearchValueColumnList();
            m_c1FlexGridExtendSearch.InitialControl(false);
            // The search grid has column 0 hidden, like the catalog grid.
            m_c1FlexGridExtendSearch.Cols[0].Visible = false;
        }

        /// <summary>
        /// Hides the bill ID and bill name columns (1 and 2) when true. The name search passes true
        /// and the bill search passes false.
        /// </summary>
        private void EnableSearchResult(bool isStandard = false)
        {
            m_c1FlexGridExtendSearch.Cols[1].Visible = !isStandard;
            m_c1FlexGridExtendSearch.Cols[2].Visible = !isStandard;
            
        }

        /// <summary>
        /// 组件查询相关的列
        /// </summary>
        /// <returns></returns>
        private List<DefineColumn> InitSearchValueColumnList()
        {
            // Defines the bill ID, bill name and combination name columns. Their Name values match
            // the keys that UpdateDataSearchValue writes.
            List<DefineColumn> listColumn = new List<DefineColumn>();
            DefineColumn column = null;
            column = new DefineColumn();
            column.Caption = "清单号";
            column.Name = "BillID";
            column.Width = 50;
            listColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "清单名称";
            column.Name = "BillName";
            listColumn.Add(column);

            column = new DefineColumn();
            column.Caption = "组件名称";
            column.Name = "CombinationName";
            listColumn.Add(column);
            return listColumn;
        }
        #endregion

        #region Show 加载窗体初始化数据

        /// <summary>
        /// A null manager is ignored, and the previous library stays shown. Unlike Show(path), this
        /// overload does not reset the search tab.
        /// </summary>
        public void Show(StandardDesignLibManager standardDesignLibManager)
        {
            if (standardDesignLibManager != null)
            {
                m_standardDesignLibManager = standardDesignLibManager;              
                m_c1FlexGridExtendCatalog.CustomSource = m_standardDesignLibManager.CatalogRoot;
                m_c1FlexGridExtendCatalog.InitialControl(false);
            }
        }

        /// <summary>
        /// 初始化资源树
        /// </summary>
        /// <param name="path"></param>
        public void Show(string path)
        {
            // Opens the file again only when no library is loaded or the loaded one comes from a
            // different path, so repeated calls with the same path reuse the manager.
            if (m_standardDesignLibManager == null || 
                !CommonFunctions.FilePathEquals(m_standardDesignLibManager.FilePath, path))
            {
                m_standardDesignLibManager = StandardDesignLibManager.Open(path);               
            }
            // If Open returns null the field is now null, and the method leaves the grids
            // untouched.
            if (null == m_standardDesignLibManager) return;
            // Bill-code search is disabled when the manager reports IsCombination.
            c1ButtonExtendSearch.Enabled = !m_standardDesignLibManager.IsCombination;
            //清空完目录树临时数据中查询寻找的组件
            InitSearchValue();          
            m_c1FlexGridExtendCatalog.CustomSource = m_standardDesignLibManager.CatalogRoot;
            m_c1FlexGridExtendCatalog.InitialControl(false);

        }

        public void InitSearchValue()
        {
            // Empties the children of the current root, which may be the object returned by the
            // last search, and then rebinds the now-empty root.
            m_searchValueRoot.Children.Clear();       
            this.textBoxCondition.Text = "";
            m_c1FlexGridExtendSearch.CustomSource = m_searchValueRoot;
            m_c1FlexGridExtendSearch.Populate(false, false);
            // Returns to the catalog tab. If the index changes, the SelectedIndexChanged handler
            // reloads the detail from the catalog selection.
            c1DockingTabExtendCatalog.SelectedIndex = 0;
            
        }

        #endregion

        #region DoubleClickAddResourceDataEvent
        /// <summary>
        /// 双击目录树添加组件到清单中
        /// </summary>
        public event DoubleClickAddResourceData DoubleClickAddResourceDataEvent;
        #endregion

        #endregion

        #region c1FlexGridExtendDetail_AfterEdit 组件的“是否应用”列的处理方法
        /// <summary>
        /// 组件的“是否应用”列的处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void c1FlexGridExtendDetail_AfterEdit(object sender, RowColEventArgs e)
        {
            // Only the check column is processed; edits in other columns are ignored.
            if (e.Col != CheckIndex)
            {
                return;
            }
            bool checkValue = m_c1FlexGridExtendDetail.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked;
            
            // Resolved through GetSelectStandardDesign, so the active tab decides which design the
            // header row applies to.
            ResStandardDesignEntity standardDesign =  this.GetSelectStandardDesign() as ResStandardDesignEntity;
            // Row 0 is the design-level check and sets IsChoice on QuantityRoot only. Row 1 is
            // skipped by both branches.
            if (e.Row == 0)//组件的编辑项
            {
                if (standardDesign != null)
                {
                    standardDesign.QuantityRoot.IsChoice = checkValue;
                }
            }
            else if (e.Row > 1)//组价，清单行的编辑项
            {
                ResQuantityBaseEntity quantity = null;
                quantity = m_c1FlexGridExtendDetail.Rows[e.Row].UserData as ResQuantityBaseEntity;
                if (quantity != null)
                {
                    // For rows above 1, the entity in the row's UserData takes the new value.
                    quantity.IsChoice = checkValue;
                }
            }
            // The grid is refreshed before SetAllCheckState, so row 0 ends with the state computed
            // from the children's IsChoice values. For example, unchecking one of three rows gives
            // Unchecked, and checking it again gives Checked.
            m_c1FlexGridExtendDetail.Update(false);
            //单独修改组价或者清单行的应用列后，用同步组价或者清单行中的任何一个编辑项的状态来同步组件所有行的编辑状态
            SetAllCheckState(standardDesign);                  

        }
        #endregion

        #region 按组件名称搜索组件
        private void c1ButtonExtendFind_Click(object sender, EventArgs e)
        {
            // The manager returns a new result root, which replaces the old one instead of being
            // merged into it.
            this.m_searchValueRoot = m_standardDesignLibManager.SearchStandardDesign(this.textBoxCondition.Text);
            m_c1FlexGridExtendSearch.CustomSource = m_searchValueRoot;
            EnableSearchResult(true);
            m_c1FlexGridExtendSearch.Populate(false, false);
            // Fakes a click on the search grid so the detail shows the design of the currently
            // selected result row.
            c1FlexGridExtendSearch_Click(null, null);
        }

        #endregion

        #region 定位组件到导航树
        private void c1ButtonExtendGoTo_Click(object sender, EventArgs e)
        {
            // Needs a row selected in the search grid; otherwise a message is shown and the method
            // stops.
            ResSearchValue value = C1FlexGridHelper.GetSelectedItem<ResSearchValue>(m_c1FlexGridExtendSearch);
            if (value == null)
            {
                PopMessage.PopupMessage("请选择组件再进行定位");
                return;
            }                                    
           // Selects the design in the catalog first. Switching to tab 0 then loads that design's
           // detail through the tab change handler, so the bill row can be found afterwards.
           SyncSelectItem(value);
           //还要定位到相应的组件上
            c1DockingTabExtendCatalog.SelectedIndex = 0;
            //然后定位组件
            if (value.Bill != null)
            {
                // Looks for the bill entity among the detail rows and selects its row when one is
                // found.
                Row billRow = m_c1FlexGridExtendDetail.FindRowByUserData(value.Bill);
                if (billRow != null)
                {
                    m_c1FlexGridExtendDetail.Row = billRow.Index;
                }
            }
            
        }

        private void SyncSelectItem(ResSearchValue selectValue)
        {
            Row r = m_c1FlexGridExtendCatalog.FindRowByUserData(selectValue.StandardDesignEntity);
            // Expands the design's node, rebuilds the grid so the expanded rows are shown, and
            // then moves the selection to the design's row.
            m_c1FlexGridExtendCatalog.ExpandControlNode(r.Node, true);
            m_c1FlexGridExtendCatalog.InitialControl(false);
            m_c1FlexGridExtendCatalog.Row = r.Index;
        }
        #endregion

        #region 按清单编号搜索组件
        private void c1ButtonExtendSearch_Click(object sender, EventArgs e)
        {
            // Same flow as the name search, but searches by bill code and keeps the bill columns
            // visible.
            this.m_searchValueRoot = m_standardDesignLibManager.SearchBill(this.textBoxCondition.Text);
            m_c1FlexGridExtendSearch.CustomSource = m_searchValueRoot;
            EnableSearchResult(false);
            m_c1FlexGridExtendSearch.Populate(false, false);
            this.c1FlexGridExtendSearch_Click(null, null);
        }
        #endregion

        #region 组件搜索目录树点击事件
        private void c1FlexGridExtendSearch_Click(object sender, EventArgs e)
        {
            // No selected search row means no design, so the detail grid is cleared.
            Row sr = C1FlexGridHelper.GetSelectedRow(m_c1FlexGridExtendSearch);
            if (sr == null)
            {
                ShowStandardDesignDetail(null);
                return;
            }

            // Reads UserData before Populate rebuilds the rows; the stored index is then checked
            // against the new row count.
            ResSearchValue value = sr.UserData as ResSearchValue ;
            m_c1FlexGridExtendSearch.Populate(false, false);
            if (sr.Index >= m_c1FlexGridExtendSearch.Rows.Count)
            {
                ShowStandardDesignDetail(null);
                return;
            }
            m_c1FlexGridExtendSearch.Row = sr.Index;
            // Restores the selection on the rebuilt grid and shows the design behind the result,
            // or an empty grid when the row has no search value.
            ShowStandardDesignDetail(value == null ? null : value.StandardDesignEntity as ResStandardDesignEntity);
            InitEditable();
        }
        #endregion

        #region 切换到目录树或搜索界面显示组件明细
        private void c1DockingTabExtendCatalog_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reloads the detail from whichever tab is now active, so the detail grid always
            // follows the visible selection.
            if (c1DockingTabExtendCatalog.SelectedIndex == 0)
            {
                  
                this.Catalog_Click(null, null);//切换到目录树
            }
            else
            {
                c1FlexGridExtendSearch_Click(null, null);//切换到组件搜索
            }
        }
        #endregion

        #region OnHandleDestroyed
        /// <summary>
        /// Detaches every handler, including those wired in InitializeComponent, then disposes the
        /// three tooltips and sets them to null. Exceptions raised while detaching are ignored, so
        /// tooltip disposal still runs.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            try
            {
                c1ButtonExtendFind.MouseEnter -= new EventHandler(toolTip_MouseEnter);
                c1ButtonExtendFind.MouseLeave -= new EventHandler(toolTip_MouseLeave);
                c1ButtonExtendGoTo.MouseEnter -= new EventHandler(toolTip_MouseEnter);
                c1ButtonExtendGoTo.MouseLeave -= new EventHandler(toolTip_MouseLeave);
                c1ButtonExtendSearch.MouseEnter -= new EventHandler(toolTip_MouseEnter);
                c1ButtonExtendSearch.MouseLeave -= new EventHandler(toolTip_MouseLeave);
                m_c1FlexGridExtendCatalog.UpdateDataEvent -= UpdateCatalogNode;
                m_c1FlexGridExtendCatalog.Click -= Catalog_Click;
                m_c1FlexGridExtendCatalog.DoubleClick -= new EventHandler(CatalogDoubleClick);
                m_c1FlexGridExtendCatalog.AfterCollapse -= CatalogAfterCollapse;
                m_c1FlexGridExtendDetail.UpdateDataEvent -= UpdateStandardDesignDetail;
                m_c1FlexGridExtendDetail.AfterEdit -= c1FlexGridExtendDetail_AfterEdit;

                m_c1FlexGridExtendSearch.Click -= new EventHandler(c1FlexGridExtendSearch_Click);
                m_c1FlexGridExtendSearch.UpdateDataEvent -= new C1FlexGridExtend<ResSearchValue>.UpdateDataHandle(UpdateDataSearchValue);
                m_c1FlexGridExtendSearch.DoubleClick -= new EventHandler(CatalogDoubleClick);
                c1DockingTabExtendCatalog.SelectedIndexChanged -= new EventHandler(c1DockingTabExtendCatalog_SelectedIndexChanged);
                c1ButtonExtendSearch.Click -= new EventHandler(c1ButtonExtendSearch_Click);
                c1ButtonExtendGoTo.Click -= new EventHandler(c1ButtonExtendGoTo_Click);
                c1ButtonExtendFind.Click -= new EventHandler(c1ButtonExtendFind_Click);
                this.Load -= new EventHandler(UserControlStandardDesignSelectList_Load);
               
            }
            catch (Exception)
            {
            }
            if (this.m_c1ButtonExtendFindTip != null)
            {
                this.m_c1ButtonExtendFindTip.Dispose();
                this.m_c1ButtonExtendFindTip = null;
            }
            if (this.m_c1ButtonExtendSearchTip != null)
            {
                this.m_c1ButtonExtendSearchTip.Dispose();
                this.m_c1ButtonExtendSearchTip = null;
            }
            if (this.m_c1ButtonExtendGoToTip != null)
            {
                this.m_c1ButtonExtendGoToTip.Dispose();
                this.m_c1ButtonExtendGoToTip = null;
            }
        }
        #endregion

        #region IResourceOwner 成员
        public object GetResourceByPath(string path)
        {
            // Returns the loaded manager only when its file path matches the requested one, and
            // otherwise returns null.
            if (m_standardDesignLibManager != null && CommonFunctions.FilePathEquals(path, m_standardDesignLibManager.FilePath))
            {
                return m_standardDesignLibManager;
            }
            return null;

        }
        #endregion
        
    }
}
