/*
 * Shows a resource library as two linked views: a catalog tree on the left, and on the right a
 * list of labour, material and machine items with code and name filter boxes above it. The
 * constructor builds two generic grid wrappers in place of the designer grids and hides the
 * designer grids. It then loads the catalog once, guarded by m_isInit. Selecting a catalog node
 * fills the item list with that node's items, while typing in a filter box replaces the list with
 * a search over the manager's whole root catalog. Double-clicking an item passes it out through
 * SelectLsmItemEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Base.BaseData;
using Model.ResourceModel;
using Base.CustomControls;
using Base.BaseSetting;
using C1.Win.C1FlexGrid;

namespace UI.Resource.LabourStuffMachineLib
{
    /// <summary>
    /// Carries the double-clicked item to subscribers as an object; the only raiser in this control
    /// passes a ResLSMEntity.
    /// </summary>
    public delegate void SelectLsmItemDelegate(object lsmData);
    public partial class UserControlLabourStuffMachineLib : BaseUserControl
    {
        #region 事件

        /// <summary>
        /// Raised only from the list double-click, and not when the hosting form is named
        /// FormRationMain.
        /// </summary>
        public event SelectLsmItemDelegate SelectLsmItemEvent;

        #endregion

        #region 私有变量

        /// <summary>
        /// 是否已经初始化
        /// </summary>
        private bool m_isInit = false;

        /// <summary>
        /// 人材机库管理
        /// </summary>
        private RationLibManager m_libManager = null;

        /// <summary>
        /// LSM树目录'
        /// </summary>
        private ResLSMCatalogEntity m_lsmCatalogEntityRoot = null;

        //是否应该初始化表头
        private bool m_bInithead=true;

        #endregion

        #region 构造方法

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="rationManager">人材机管理器</param>
        public UserControlLabourStuffMachineLib(RationLibManager rationManager)
            : base()
        {
            // Must run first, because the grids and panels used below are created here.
            InitializeComponent();
            this.SetDoubleBuffered();
            // Shows the top filter panel with the code and name boxes.
            this.ShowlsmList(true);

            this.m_libManager = rationManager;
            // The initial root comes from the manager; SetLsmCatalogRoot or LoadLSMCatalogRoot can
            // replace it later.
            this.m_lsmCatalogEntityRoot = this.m_libManager.RootLsmCatalogEntity;

            #region 面板

            // The wrapper takes the designer grid's parent and the designer grid is hidden, so
            // users see and click only the wrapper.
            this.m_c1rationLsmCatalogTree = new C1FlexGridExtend<ResLSMCatalogEntity>(false, false, 0);
            this.m_c1rationLsmCatalogTree.Parent = this.c1FlexGridLSM.Parent;
            this.c1FlexGridLSM.Visible = false;
            this.m_c1rationLsmCatalogTree.UpdateDataEvent += new C1FlexGridExtend<ResLSMCatalogEntity>.UpdateDataHandle(this.UpdateDataTreeNode);
            // Click, not DoubleClick, drives loading of the item list for the selected catalog
            // node.
            this.m_c1rationLsmCatalogTree.Click += new EventHandler(c1FlexGridLSM_Click); //不能使用double_click
            this.m_c1rationLsmCatalogTree.AfterCollapse += new RowColEventHandler(this.Catalog_AfterCollapse);

            // The wrapper over the item list is swapped in the same way, and its double-click
            // raises SelectLsmItemEvent.
            this.m_c1LsmListCtrl = new C1FlexGridExtend<ResLSMEntity>(false, false, -2);
            this.m_c1LsmListCtrl.Parent = this.c1FlexGridLSMItemList.Parent;
            this.c1FlexGridLSMItemList.Visible = false;
            m_c1LsmListCtrl.UpdateDataEvent += new C1FlexGridExtend<ResLSMEntity>.UpdateDataHandle(this.UpdateDataLsmNode);
            this.m_c1LsmListCtrl.DoubleClick += new EventHandler(c1fgLsmList_DoubleClick);

            #endregion
            this.Load += new EventHandler(UserControlLabourStuffMachineLib_Load);
            // Runs the load handler at once, so the tree is filled before the control is shown;
            // when the real Load event fires later, m_isInit makes the handler return immediately.
            this.UserControlLabourStuffMachineLib_Load(null, null);
        }

        #endregion

        #region 是否关闭事件
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Detaches every handler attached in the constructor and designer. A new delegate instance
        /// with the same target and method removes the original subscription. Any exception here is
        /// swallowed so teardown always completes.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            try
            {
                this.c1FlexGridLSM.AfterCollapse -= new RowColEventHandler(this.c1FlexGridLSM_AfterCollapse);
                this.textName.TextChanged -= new EventHandler(this.textName_TextChanged);
                this.textSerialNumber.TextChanged -= new EventHandler(this.textSerialNumber_TextChanged);
                this.Load -= new EventHandler(UserControlLabourStuffMachineLib_Load);
                this.m_c1rationLsmCatalogTree.UpdateDataEvent -= new C1FlexGridExtend<ResLSMCatalogEntity>.UpdateDataHandle(this.UpdateDataTreeNode);
                this.m_c1rationLsmCatalogTree.Click -= new EventHandler(c1FlexGridLSM_Click); //不能使用double_click
                this.m_c1rationLsmCatalogTree.AfterCollapse -= new RowColEventHandler(this.Catalog_AfterCollapse);
                m_c1LsmListCtrl.UpdateDataEvent -= new C1FlexGridExtend<ResLSMEntity>.UpdateDataHandle(this.UpdateDataLsmNode);
                this.m_c1LsmListCtrl.DoubleClick -= new EventHandler(c1fgLsmList_DoubleClick);
            }
            catch (Exception)
            {
            }
        }
        #endregion
        /// <summary>
        /// Visible catalog tree bound to ResLSMCatalogEntity nodes; it replaces the hidden
        /// c1FlexGridLSM.
        /// </summary>
        private C1FlexGridExtend<ResLSMCatalogEntity> m_c1rationLsmCatalogTree;
        /// <summary>
        /// Visible item list bound to ResLSMEntity rows; it replaces the hidden
        /// c1FlexGridLSMItemList.
        /// </summary>
        private C1FlexGridExtend<ResLSMEntity> m_c1LsmListCtrl;
        /// <summary>
        /// 更新树节点
        /// </summary>
        /// <param name="item">树数据</param>
        /// <param name="row">网格行</param>
        /// <returns>更新是否成功</returns>
        public bool UpdateDataTreeNode(ResLSMCatalogEntity item, C1.Win.C1FlexGrid.Row row)
        {
            // Called back by the tree wrapper for each row; column 1 holds the catalog name and
            // its icon.
            row[1] = item.CatalogName;
            // A leaf node gets the leaf icon whatever its Expanded flag; other nodes get the open
            // or closed folder icon, depending on Expanded.
            string imageKey = item.IsLeaf() ? "15-14-tree-leaf.gif"
                : item.Expanded ? "15-14-tree-open.gif" : "15-14-tree-close.gif";
            this.m_c1rationLsmCatalogTree.SetCellImage(row.Index, 1, SystemPath.ImageList1514.Images[imageKey]);
            return true;
        }

        /// <summary>
        /// 初始化网格表头
        /// </summary>
        /// <returns></returns>
        private List<DefineColumn> InitHeader()
        {
            // The tree has a single caption column, 名称, named Name.
            List<DefineColumn> headerList = new List<DefineColumn>();
            DefineColumn defineTreeCol1 = null;
            defineTreeCol1 = new DefineColumn();
            defineTreeCol1.Caption = "名称";
            defineTreeCol1.Name = "Name";
            headerList.Add(defineTreeCol1);
            return headerList;
        }

        /// <summary>
        /// 更新物料节点
        /// </summary>
        /// <param name="item">物料对象</param>
        /// <param name="row">网格行</param>
        /// <returns>更新是否成功</returns>
        public bool UpdateDataLsmNode(ResLSMEntity item, C1.Win.C1FlexGrid.Row row)
        {
            try
            {
                // Column 0 shows the grid row index as a running number, which is why LoadLsmList
                // makes column 0 visible.
                row[0] = row.Index;
                row[1] = item.Code;//编码
                row[2] = item.Name;//名称
                row[3] = item.Unit;//单位
                row[4] = item.Singleprice;//单价
            }
            catch (Exception ex)
            {
                // A failed row is reported and logged, and false is returned so the wrapper learns
                // that this row did not fill.
                PopMessage.PopupMessage(ex.Message.ToString());
                PopMessage.WriteLog(ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 初始化列表表头
        /// </summary>
        /// <returns></returns>
        private List<DefineColumn> InitLsmListColumn()
        {
            List<DefineColumn> ItemList = new List<DefineColumn>();
            DefineColumn defineItemCol = null;
            // Widths are in quarters of the list width. For example, a width of 712 gives 178 for
            // the code, 89 for the unit and 178 for the price.
            int iwidth = c1FlexGridLSMItemList.Width / 4;

            defineItemCol = new DefineColumn();
            defineItemCol.Caption = "人材机编码";
            defineItemCol.Width = iwidth;
            ItemList.Add(defineItemCol);
            defineItemCol = new DefineColumn();
            defineItemCol.Caption = "人材机名称";
            // Uses += rather than =, so the name column gets whatever width a new DefineColumn
            // starts with plus twice the quarter.
            defineItemCol.Width += iwidth * 2;
            ItemList.Add(defineItemCol);
            defineItemCol = new DefineColumn();
            defineItemCol.Caption = "单位";
            defineItemCol.Width = iwidth / 2;
            ItemList.Add(defineItemCol);
            defineItemCol = new DefineColumn();
            defineItemCol.Caption = "单价";
            defineItemCol.Width = iwidth;
            ItemList.Add(defineItemCol);
       

            return ItemList;
        }

        /// <summary>
        /// 加载LSM目录树
        /// </summary>
        private void UserControlLabourStuffMachineLib_Load(object sender, EventArgs e)
        {
            // Makes the load happen once. The finally block sets the flag even when loading
            // throws, so a failed load is not retried on the Load event.
            if (this.m_isInit) { return; }

            try
            {
                #region 目录树的加载

                //控件加载树目录
                this.LoadLSMCatalogRoot(this.m_lsmCatalogEntityRoot,this.m_bInithead);

                #endregion
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
            finally
            {
                this.m_isInit = true;
            }
        }
        /// <summary>
        /// 设置LSM目录树根节点及是否初始化表头
        /// </summary>
        /// <param name="catalogNode"></param>
        /// <param name="bIniHead"></param>
        public void SetLsmCatalogRoot(ResLSMCatalogEntity catalogNode, bool bIniHead)
        {
            // Only stores the values for the Load handler to read; it does not redraw anything.
            // Call LoadLSMCatalogRoot to show a new root right away.
            this.m_bInithead = bIniHead;
            this.m_lsmCatalogEntityRoot = catalogNode;
        }
        /// <summary>
        /// 加载LSM目录树
        /// </summary>
        /// <param name="lsmCatalogRoot">材料机目录树根节点</param>
        public void LoadLSMCatalogRoot(ResLSMCatalogEntity lsmCatalogRoot,bool bIniHead=true)
        {
            this.m_lsmCatalogEntityRoot = lsmCatalogRoot;
            this.c1FlexGridLSM.SelectionMode = SelectionModeEnum.ListBox;
            this.c1FlexGridLSM.Cols.Count = 1;
            // A null root is replaced by an empty catalog entity, so the tree always has a source
            // object.
            if (!Object.Equals(lsmCatalogRoot, null))
            {
                this.m_c1rationLsmCatalogTree.CustomSource = lsmCatalogRoot;
            }
            else
            {
                this.m_c1rationLsmCatalogTree.CustomSource = new ResLSMCatalogEntity();
            }
            this.m_c1rationLsmCatalogTree.ColumnList = this.InitHeader();
            // bIniHead is passed to the wrapper's InitialControl, which builds the grid from
            // ColumnList.
            this.m_c1rationLsmCatalogTree.InitialControl(bIniHead);
            this.m_c1rationLsmCatalogTree.AutoSizeCols();
            this.m_c1rationLsmCatalogTree.Cols[0].Visible = false;
            // After rebuilding, the list is refreshed for whatever node the tree now has selected.
            this.m_c1rationLsmCatalogTree.Visible = true;

            //选择节点后加载列表
            this.c1FlexGridLSM_Click(null, null);
        }

        /// <summary>
        /// 初始化网格厉表
        /// </summary>
        /// <param name="lsmList">材料机列表</param>
        private void LoadLsmList(List<ResLSMEntity> lsmList)
        {
            // Hides the designer grid again each time, so only the wrapper list is visible.
            this.c1FlexGridLSMItemList.Visible = false;
            this.m_c1LsmListCtrl.ColumnList = this.InitLsmListColumn();
            // Called with null when no catalog is selected or no filter is set.
            this.m_c1LsmListCtrl.InitialContent(lsmList);

            this.m_c1LsmListCtrl.Cols[0].Visible = true;
        }

        /// <summary>
        /// LSM树目录加载资源库
        /// </summary>
        private void c1FlexGridLSM_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing the boxes first matters: each change fires DisplayFilters, which with
                // both boxes blank loads an empty list. The selected node's items are loaded
                // afterwards. In the reverse order, the catalog's items would be wiped out.
                textSerialNumber.Text = "";
                textName.Text = "";
                ResLSMCatalogEntity entity = this.m_c1rationLsmCatalogTree.GetSelectItem();
                if (!Object.Equals(entity, null))
                {
                    this.LoadLsmList(entity.LsmList);
                }
                else
                {
                    this.LoadLsmList(null);
                }
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
        }

        #region 列表展示

        /// <summary>
        /// 是否展示物料列表
        /// </summary>
        /// <param name="bShowItemList">是否选中</param>
        /// <returns></returns>
        public void ShowlsmList(bool bShowItemList)
        {
            // Showing the list only toggles the top filter panel. Hiding it also moves focus to
            // the designer item grid.
            if (bShowItemList)
            {
                this.panelTop.Visible = true;
            }
            else
            {
                this.panelTop.Visible = false;
                this.c1FlexGridLSMItemList.Focus();
            }
        }
        #endregion

        /// <summary>
        /// 点击外接树
        /// </summary>
        private void c1FlexGridLSM_AfterCollapse(object sender, RowColEventArgs e)
        {
            // A negative row means no real row, so no icon is changed.
            if (e.Row < 0) return;
            C1.Win.C1FlexGrid.C1FlexGrid cf = sender as C1.Win.C1FlexGrid.C1FlexGrid;
            C1FlexGridHelper.ChangeImage(cf, e.Row, e.Col, this.imageList);
        }

        /// <summary>
        /// 编辑条件变更后显示内容
        /// </summary>
        private void textSerialNumber_TextChanged(object sender, EventArgs e)
        {
            //按设计要求，该onChanged事件直接执行条件筛选
            this.DisplayFilters();
        }

        /// <summary>
        /// 编辑条件变更后显示内容
        /// </summary>
        private void textName_TextChanged(object sender, EventArgs e)
        {
            //按设计要求，该onChanged事件直接执行条件筛选
            this.DisplayFilters();
        }

        /// <summary>
        /// 根据过滤条件显示内容
        /// </summary>
        /// <param name="strText">过滤条件字符串</param>
        public void DisplayFilters(string strText = "")
        {
            // Both filters are trimmed, so text made only of spaces counts as blank.
            string serialNumber = this.textSerialNumber.Text.Trim();
            string fName = this.textName.Text.Trim();

            if (Object.Equals(this.m_libManager, null))
            {
                return;
            }

            // With no explicit argument and both boxes blank, the list is emptied. A non-blank
            // strText replaces the code filter, but the name box still applies.
            if (strText.IsBlank())
            {
                if (serialNumber.IsBlank() && fName.IsBlank())
                {
                    this.LoadLsmList(null);
                    return;
                }
            }
            else
            {
                serialNumber = strText;
            }

            // Searches from the manager's root catalog rather than from the selected node or
            // m_lsmCatalogEntityRoot. For example, the code A01 with a blank name calls
            // GetLsmList(root, "A01", "").
            ResLSMCatalogEntity lsmCatalogEntity = this.m_libManager.RootLsmCatalogEntity;
            List<ResLSMEntity> lsmList = this.m_libManager.GetLsmList(lsmCatalogEntity, serialNumber, fName);

            this.LoadLsmList(lsmList);
        }

        /// <summary>
        /// 目录之变更后修改显示列表
        /// </summary>
        private void Catalog_AfterCollapse(object sender, RowColEventArgs e)
        {
            // Refreshes the tree after a node collapses, which lets UpdateDataTreeNode redraw the
            // folder icons.
            this.m_c1rationLsmCatalogTree.Update(false);
        }

        /// <summary>
        /// 获取当前人材机列表项
        /// </summary>
        /// <returns></returns>
        public ResLSMEntity GetSelLsmEntity()
        {
            // Returns whatever the list wrapper reports as selected, possibly null.
            ResLSMEntity lsmEntity = this.m_c1LsmListCtrl.GetSelectItem();
            return lsmEntity;
        }

        /// <summary>
        /// 双击时加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1fgLsmList_DoubleClick(object sender, EventArgs e)
        {
            // MouseRow 0 is the header row, and a negative value means no row, so both are
            // ignored.
            if (this.m_c1LsmListCtrl.MouseRow <= 0) { return; }
            ResLSMEntity lsmEntity = this.m_c1LsmListCtrl.GetSelectItem();
           
            if (Object.Equals(lsmEntity, null)) { return; }

            //从信息价管理工具的人材机库管理树型弹出双击选中后仍然弹窗需取消
            if (!this.ParentForm.Name.Equals("FormRationMain"))
            {
                if (this.SelectLsmItemEvent != null)
                {
                    this.SelectLsmItemEvent(lsmEntity);
                }
            }
        }
    }
}
