/*
 * Lets the user pick a module or combination from a typical-cost library, either by browsing a
 * catalog tree or by searching. A Show overload must first supply a StandardDesignLibManager; its
 * CatalogRoot feeds the tree grid, and its search methods fill a second, results grid. The Find
 * button searches by name and hides the bill columns. The Search button searches by bill code and
 * shows them. Double-clicking a suitable tree node or result row passes the entity to the parent
 * UserControlTypicalAnalyze through UpdateRowData, and GoTo selects a result's entity in the tree.
 * Closing the form only hides it, so the instance and its loaded library are reused on the next
 * Show.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Base.CustomControls;
using Base.BaseSetting;
using Model.ResourceModel;
using Base.BaseData;
using Base.BaseInterface;
using System.Linq;
using ResCatalogType = Base.BaseData.DefineEnum.ResCatalogType;
using TerrainType = Base.BaseData.DefineEnum.TerrainType;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 典型造价库组件选择窗体
    /// </summary>
    public partial class FormTypicalSearch : BaseC1From, IResourceOwner
    {
        /// <summary>
        /// Read by Dispose in the designer half; it stays null here, so that Dispose only calls the
        /// base.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 目录树
        /// </summary>
        private C1FlexGridExtend<ResStandardDesignCatalogEntity> m_c1FlexGridExtendCatalog;

        /// <summary>
        /// 搜索结果表
        /// </summary>
        private C1FlexGridExtend<ResSearchValue> m_c1FlexGridExtendSearch;

        /// <summary>
        /// 搜索查询条件匹配的清单列表根节点
        /// </summary>
        private ResSearchValue m_searchValueRoot = new ResSearchValue();

        /// <summary>
        /// 标准设计库管理类
        /// </summary>
        private StandardDesignLibManager m_standardDesignLibManager = null;

        /// <summary>
        /// 父窗口
        /// </summary>
        private UserControlTypicalAnalyze m_parentUcTypicalAnalyze = null;

        #region Tooltips
        /// <summary>
        /// Each button has its own ToolTip. Text is attached when the mouse enters any of the three
        /// buttons and removed again when it leaves any of them.
        /// </summary>
        private ToolTip m_c1ButtonExtendFindTip = new ToolTip();
        private ToolTip m_c1ButtonExtendSearchTip = new ToolTip();
        private ToolTip m_c1ButtonExtendGoToTip = new ToolTip();
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public FormTypicalSearch(UserControlTypicalAnalyze ucTypicalAnalyze)
        {
            // Must run first, because the code below reads and rearranges designer controls such
            // as c1FlexGridChapterTree and panel3.
            InitializeComponent();

            this.SetDoubleBuffered(); // C1FlexGrid 双缓冲

            m_parentUcTypicalAnalyze = ucTypicalAnalyze;

            #region Tooltips

            // All three buttons share one enter handler and one leave handler, so hovering any
            // button sets or clears the tips of all three.
            c1ButtonExtendFind.MouseEnter += new EventHandler(toolTip_MouseEnter);
            c1ButtonExtendFind.MouseLeave += new EventHandler(toolTip_MouseLeave);

            c1ButtonExtendGoTo.MouseEnter += new EventHandler(toolTip_MouseEnter);
            c1ButtonExtendGoTo.MouseLeave += new EventHandler(toolTip_MouseLeave);

            c1ButtonExtendSearch.MouseEnter += new EventHandler(toolTip_MouseEnter);
            c1ButtonExtendSearch.MouseLeave += new EventHandler(toolTip_MouseLeave);

            #endregion

            #region C1FlexGridExtend
            //目录树
            m_c1FlexGridExtendCatalog = new C1FlexGridExtend<ResStandardDesignCatalogEntity>(false, false);
            // The generic tree grid is placed in the designer grid's parent, which is the
            // navigation tab page, and the designer grid is hidden so the new grid takes its
            // place.
            m_c1FlexGridExtendCatalog.Parent = this.c1FlexGridChapterTree.Parent;
            this.c1FlexGridChapterTree.Visible = false;
            // Called for each row the grid builds, to fill the name cell and choose its icon.
            m_c1FlexGridExtendCatalog.UpdateDataEvent += new C1FlexGridExtend<ResStandardDesignCatalogEntity>.UpdateDataHandle(UpdateCatalogNode);
            this.m_c1FlexGridExtendCatalog.DoubleClick += new System.EventHandler(this.c1FlexGridExtendCatalog_DoubleClick);
            // Refreshes the tree after a node collapses, because the folder icon chosen in
            // UpdateCatalogNode depends on the node's Expanded flag.
            this.m_c1FlexGridExtendCatalog.AfterCollapse += new RowColEventHandler(CatalogAfterCollapse);

            //搜索结果表
            m_c1FlexGridExtendSearch = new C1FlexGridExtend<ResSearchValue>(false, false, 1);
            m_c1FlexGridExtendSearch.SelectionMode = SelectionModeEnum.Row;
            // Removes the designer's c1FlexGridChapterList so that the generic results grid is the
            // only control in the search tab's body.
            this.panel3.Controls.Clear();
            this.panel3.Controls.Add(m_c1FlexGridExtendSearch);
            m_c1FlexGridExtendSearch.Dock = DockStyle.Fill;
            m_c1FlexGridExtendSearch.Parent = this.panel3;
            this.m_c1FlexGridExtendSearch.DoubleClick += new System.EventHandler(this.c1FlexGridExtendSearch_DoubleClick);
            m_c1FlexGridExtendSearch.UpdateDataEvent += new C1FlexGridExtend<ResSearchValue>.UpdateDataHandle(UpdateDataSearchValue);

            // Both generic grids must exist before this call, since it configures the columns of
            // each.
            InitHeader();
            #endregion
        }

        /// <summary>
        /// 获取典型造价库管理
        /// </summary>
        /// <returns></returns>
        public StandardDesignLibManager GetStandardDesignLibManager()
        {
            // Returns null until one of the Show overloads has stored a manager.
            return m_standardDesignLibManager;
        }

        #region Eventhandlers

        private void toolTip_MouseLeave(object sender, EventArgs e)
        {
            m_c1ButtonExtendFindTip.RemoveAll();
            m_c1ButtonExtendGoToTip.RemoveAll();
            m_c1ButtonExtendSearchTip.RemoveAll();
        }

        private void toolTip_MouseEnter(object sender, EventArgs e)
        {
            m_c1ButtonExtendFindTip.SetToolTip(c1ButtonExtendFind, "根据方案或者组件名称查询方案与组件");
            m_c1ButtonExtendGoToTip.SetToolTip(c1ButtonExtendGoTo, "定位组件或方案到导航树");
            m_c1ButtonExtendSearchTip.SetToolTip(c1ButtonExtendSearch, "根据清单编号查询清单所关联的组件");
        }
        #endregion

        /// <summary>
        /// 获取选中的典型造价项目
        /// </summary>
        /// <returns>被选中的典型造价项目</returns>
        public Object GetSelectStandardDesign()
        {
            // Index 0 is the navigation tab, the first page added in the designer, so the
            // selection comes from the tree. Folder nodes that are not ModuleCommonEntity give
            // null.
            if (c1DockingTabExtendCatalog.SelectedIndex == 0)
            {
                if (m_c1FlexGridExtendCatalog.GetSelectItem() as ModuleCommonEntity == null)
                    return null;

                return m_c1FlexGridExtendCatalog.GetSelectItem() as ModuleCommonEntity;
            }
            else
            {
                // On the search tab, the result row's StandardDesignEntity is returned, and this
                // may itself be null.
                if (m_c1FlexGridExtendSearch.GetSelectItem() == null)
                    return null;

                return m_c1FlexGridExtendSearch.GetSelectItem().StandardDesignEntity;
            }
        }

        /// <summary>
        /// 根据Code获取在组件序列表中清单
        /// </summary>
        /// <param name="combinationCode">组件编码</param>
        /// <param name="billCode">清单编码</param>
        /// <returns>返回查找到的清单行</returns>
        public ResStandardDesignBillEntity FindBill(string combinationCode, string billCode)
        {
            // Call only after a Show overload has supplied a manager, because the lookup goes
            // straight to it.
            return m_standardDesignLibManager.FindBill(combinationCode, billCode);
        }

        /// <summary>
        /// 根据Code在典型造价库中查找
        /// </summary>
        /// <param name="code">编码</param>
        /// <returns>查找到的条目</returns>
        public List<ResStandardDesignEntity> FindStandardDesignListByCode(string code)
        {
            // Same precondition as FindBill: the manager must already be set by Show.
            return m_standardDesignLibManager.FindStandardDesignListByCode(code);
        }

        #region UpdateMethod

        //设置折叠后触发。
        private void CatalogAfterCollapse(object sender, RowColEventArgs e)
        {
            // Redraws the tree without a full rebuild; see the AfterCollapse subscription in the
            // constructor.
            m_c1FlexGridExtendCatalog.Update(false);
        }


        /// <summary>
        /// 搜索查询功能界面的组件树显示
        /// </summary>
        /// <param name="curentData"></param>
        /// <param name="newRow"></param>
        /// <returns></returns>
        public bool UpdateDataSearchValue(ResSearchValue curentData, Row newRow)
        {
            //组件图片
            string imgSearch_StandardDesignSame = "17-17-组合件.gif";
            // The combination icon is the default, and only a MOUDLE entry switches to the module
            // icon. Unlike the tree, submodules get no terrain icons here.
            if (curentData.StandardDesignEntity.TypeID == ResCatalogType.MOUDLE)
            {
                imgSearch_StandardDesignSame = "17-17-模块.gif";//模块图片
            }

            // Cells are addressed by the DefineColumn names set in InitSearchValueColumnList.
            newRow["CombinationName"] = curentData.CombinationName;//组合件名（code）
            newRow["BillID"] = curentData.BillID;
            newRow["BillName"] = curentData.BillName;

            // With hidden column 0 first, the column list gives BillID at 1, BillName at 2 and
            // CombinationName at 3. The entry icon therefore goes beside the component name and
            // the bill icon beside the bill name.
            this.m_c1FlexGridExtendSearch.SetCellImage(newRow.Index, 3, SystemPath.ImageList1717.Images[imgSearch_StandardDesignSame]);
            this.m_c1FlexGridExtendSearch.SetCellImage(newRow.Index, 2, SystemPath.ImageList1717.Images["17-17-清单.gif"]);
            return true;
        }

        /// <summary>
        /// 目录树显示的接口
        /// </summary>
        /// <param name="currentData">当前的数据</param>
        /// <param name="newRow">Row</param>
        /// <returns>接口函数是否执行成功</returns>
        public bool UpdateCatalogNode(ResStandardDesignCatalogEntity currentData, Row newRow)
        {
            // Column 1 is CatalogName, the only defined column. Column 0 is hidden in InitHeader,
            // and the icon below goes in the same cell.
            newRow[1] = currentData.CatalogName;//章节（code）
            Image img = null;
            // Folders show an open or closed icon depending on Expanded. Every other node is
            // treated as a ModuleCommonEntity and gets a type-specific icon.
            if (currentData.TypeID == ResCatalogType.CATALOG)
            {
                img = currentData.Expanded ? SystemPath.ImageList1514.Images["15-14-tree-open.gif"] : SystemPath.ImageList1514.Images["15-14-tree-close.gif"];
            }
            else
            {
                string img_name = GetImageNameByCommonModule(currentData as ModuleCommonEntity);
                img = SystemPath.ImageList1717.Images[img_name];
            }
            m_c1FlexGridExtendCatalog.SetCellImage(newRow.Index, 1, img);
            return true;
        }

        /// <summary>
        /// 根据节点类型获取图标
        /// </summary>
        private string GetImageNameByCommonModule(ModuleCommonEntity currentData)
        {
            //组件图片
            string imgSearch_StandardDesignSame = "17-17-组合件.gif";

            // The result starts as the combination icon and is replaced only for MOUDLE, or for
            // SUBMOUDLE with a known terrain. For example, a SUBMOUDLE with TerrainType.MOUNTAIN
            // yields "17-17-子模块G.gif", while one whose terrain matches none of the six branches
            // keeps the combination icon.
            if (currentData.TypeID == ResCatalogType.MOUDLE)
            {
                //模块图片
                imgSearch_StandardDesignSame = "17-17-模块.gif";
            }
            else if (currentData.TypeID == ResCatalogType.SUBMOUDLE)
            {
                // For a SUBMOUDLE type ID, the node is expected to be a ResSubModuleEntity, which
                // carries SubModuleType.
                ResSubModuleEntity entity = currentData as ResSubModuleEntity;
                if (entity.SubModuleType == TerrainType.PLAIN)
                {
                    imgSearch_StandardDesignSame = "17-17-子模块P.gif";
                }
                else if (entity.SubModuleType == TerrainType.MOUNTAIN)
                {
                    imgSearch_StandardDesignSame = "17-17-子模块G.gif";
                }
                else if (entity.SubModuleType == TerrainType.MARSH)
                {
                    imgSearch_StandardDesignSame = "17-17-子模块N.gif";
                }
                else if (entity.SubModuleType == TerrainType.HILL)
                {
                    imgSearch_StandardDesignSame = "17-17-子模块Q.gif";
                }
                else if (entity.SubModuleType == TerrainType.HILLYAREA)
                {
                    imgSearch_StandardDesignSame = "17-17-子模块S.gif";
                }
                else if (entity.SubModuleType == TerrainType.DESERT)
                {
                    imgSearch_StandardDesignSame = "17-17-子模块D.gif";
                }
            }
            return imgSearch_StandardDesignSame;
        }

        #endregion

        /// <summary>
        /// 窗体加载
        /// </summary>
        private void UserControlStandardDesignSelectList_Load(object sender, EventArgs e)
        {
        }

        #region InitHeader

        /// <summary>
        /// 初始化目录列
        /// </summary>
        /// <param name="readOnly">是否可编辑</param>
        /// <returns>目录列</returns>
        private List<DefineColumn> InitCatalogColumnList(bool readOnly = true)
        {
            // Builds a single visible name column of width 150. InitHeader passes no argument, so
            // the tree stays read-only.
            List<DefineColumn> columnList = new List<DefineColumn>();
            DefineColumn defineColumn = null;

            defineColumn = new DefineColumn();
            defineColumn.Caption = "名称";
            defineColumn.Name = "CatalogName";
            defineColumn.DataType = typeof(string);
            defineColumn.Visable = true;
            defineColumn.Editable = !readOnly;
            defineColumn.Width = 150;
            columnList.Add(defineColumn);

            return columnList;
        }

        /// <summary>
        /// 初始化表头,合计内容
        /// </summary>
        private void InitHeader()
        {
            //目录列表
            m_c1FlexGridExtendCatalog.ColumnList = InitCatalogColumnList();
            // ColumnList must be assigned before InitialControl builds the grid; column 0 can be
            // hidden only after the grid has been built.
            m_c1FlexGridExtendCatalog.InitialControl(false);
            m_c1FlexGridExtendCatalog.Cols[0].Visible = false;

            // The results grid is configured the same way: its columns are set, the grid is built,
            // and column 0 is hidden.
            m_c1FlexGridExtendSearch.ColumnList = InitSearchValueColumnList();
            m_c1FlexGridExtendSearch.InitialControl(false);
            m_c1FlexGridExtendSearch.Cols[0].Visible = false;

        }

        /// <summary>
        /// 启用或者禁用搜索结果中的显示
        /// </summary>
        /// <param name="isStandard">是否是方案</param>
        private void EnableSearchResult(bool isStandard = false)
        {
            // Columns 1 and 2 hold BillID and BillName. A name search passes true and hides them,
            // leaving only the component name. A bill search passes false and shows all three.
            m_c1FlexGridExtendSearch.Cols[1].Visible = !isStandard;
            m_c1FlexGridExtendSearch.Cols[2].Visible = !isStandard;
        }


        /// <summary>
        /// 初始化搜索值字段
        /// </summary>
        /// <returns></returns>
        private List<DefineColumn> InitSearchValueColumnList()
        {
            // Only BillID gets an explicit width of 50; the other two columns keep the
            // DefineColumn default width. All three columns are read-only.
            List<DefineColumn> columnList = new List<DefineColumn>();
            DefineColumn defineColumn = null;
            defineColumn = new DefineColumn();
            defineColumn.Caption = "清单号";
            defineColumn.Name = "BillID";
            defineColumn.Width = 50;
            defineColumn.Editable = false;
            columnList.Add(defineColumn);
            defineColumn = new DefineColumn();
            defineColumn.Caption = "清单名称";
            defineColumn.Name = "BillName";
            defineColumn.Editable = false;
            columnList.Add(defineColumn);
            defineColumn = new DefineColumn();
            defineColumn.Caption = "组件名称";
            defineColumn.Name = "CombinationName";
            defineColumn.Editable = false;
            columnList.Add(defineColumn);
            return columnList;
        }
        #endregion

        /// <summary>
        /// Unsubscribes every handler wired in the constructor and designer after the base handling
        /// runs. A newly created delegate removes an equal one, because delegates compare by target
        /// and method. Any exception during removal is swallowed.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            try
            {
                #region Tooltips
                c1ButtonExtendFind.MouseEnter -= new EventHandler(toolTip_MouseEnter);
                c1ButtonExtendFind.MouseLeave -= new EventHandler(toolTip_MouseLeave);
                c1ButtonExtendGoTo.MouseEnter -= new EventHandler(toolTip_MouseEnter);
                c1ButtonExtendGoTo.MouseLeave -= new EventHandler(toolTip_MouseLeave);
                c1ButtonExtendSearch.MouseEnter -= new EventHandler(toolTip_MouseEnter);
                c1ButtonExtendSearch.MouseLeave -= new EventHandler(toolTip_MouseLeave);
                #endregion
                //目录树
                m_c1FlexGridExtendCatalog.UpdateDataEvent -= UpdateCatalogNode;
                this.m_c1FlexGridExtendCatalog.DoubleClick -= new System.EventHandler(this.c1FlexGridExtendCatalog_DoubleClick);
                m_c1FlexGridExtendCatalog.AfterCollapse -= new RowColEventHandler(CatalogAfterCollapse);

                //搜索结果表
                this.m_c1FlexGridExtendSearch.DoubleClick -= new System.EventHandler(this.c1FlexGridExtendSearch_DoubleClick);
                m_c1FlexGridExtendSearch.UpdateDataEvent -= UpdateDataSearchValue;
                this.c1DockingTabExtendCatalog.SelectedIndexChanged -= new System.EventHandler(this.c1DockingTabExtendCatalog_SelectedIndexChanged);
                this.c1ButtonExtendSearch.Click -= new System.EventHandler(this.c1ButtonExtendSearch_Click);
                this.c1ButtonExtendGoTo.Click -= new System.EventHandler(this.c1ButtonExtendGoTo_Click);
                this.c1ButtonExtendFind.Click -= new System.EventHandler(this.c1ButtonExtendFind_Click);
                this.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this.FormTypicalSearch_FormClosing);
                this.Load -= new System.EventHandler(this.UserControlStandardDesignSelectList_Load);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 根据典型造价库资源管理显示树
        /// </summary>
        /// <param name="standardDesignLibManager">典型造价库资源管理类</param>
        public void Show(StandardDesignLibManager standardDesignLibManager)
        {
            // A null manager is ignored and the current state is kept. Unlike Show(path), this
            // overload neither resets the search tab nor toggles the Search button.
            if (standardDesignLibManager != null)
            {
                m_standardDesignLibManager = standardDesignLibManager;
                m_c1FlexGridExtendCatalog.CustomSource = m_standardDesignLibManager.CatalogRoot;
                m_c1FlexGridExtendCatalog.InitialControl(false);
            }
        }

        /// <summary>
        /// 根据典型造价库文件名、目录显示树结构的资源库
        /// </summary>
        /// <param name="path"></param>
        public void Show(String path)
        {
            // Opens a library only when none is loaded or the path differs. Calling Show("a")
            // twice reuses the first manager, while Show("b") opens a new one. If Open returns
            // null, the method returns with the previous manager and display left in place.
            if (m_standardDesignLibManager == null || CommonFunctions.FilePathEquals(m_standardDesignLibManager.FilePath, path) == false)
            {
                StandardDesignLibManager manager = StandardDesignLibManager.Open(path);
                if (manager == null)
                    return;
                m_standardDesignLibManager = manager;
            }

            if (m_standardDesignLibManager == null)
                return;

            //组合件不允许搜索清单，菜单关闭搜索按钮
            c1ButtonExtendSearch.Enabled = !m_standardDesignLibManager.IsCombination;

            // Clears any earlier results and switches back to the navigation tab before the tree
            // is rebound to the new manager's CatalogRoot.
            InitSearchValue();

            m_c1FlexGridExtendCatalog.CustomSource = m_standardDesignLibManager.CatalogRoot;
            m_c1FlexGridExtendCatalog.InitialControl(false);
        }

        /// <summary>
        /// 定位典型造价库中指定编码名称的条目
        /// </summary>
        /// <param name="code">编码</param>
        /// <param name="name">名称</param>
        public void LocaltionQuantity(string code, string name)
        {
            // Matches on both code and name. When nothing matches, the tree selection is left
            // unchanged.
            ResStandardDesignEntity findItem = m_standardDesignLibManager.FindStandardDesignListByCodeName(code, name);
            if (null != findItem)
            {
                SyncSelectItem(findItem);
            }
        }

        #region 搜索
        /// <summary>
        /// 初始化搜索界面与搜索数据
        /// </summary>
        public void InitSearchValue()
        {
            // Empties the current result root and the condition box, then rebinds and repopulates
            // the results grid, so it shows no rows.
            m_searchValueRoot.Children.Clear();
            this.textBoxCondition.Text = "";//描述

            m_c1FlexGridExtendSearch.CustomSource = m_searchValueRoot;
            m_c1FlexGridExtendSearch.Populate(false, false);
            this.c1DockingTabExtendCatalog.SelectedIndex = 0;
        }

        /// <summary>
        /// 搜索查询功能按钮事件
        /// </summary>
        private void c1ButtonExtendFind_Click(object sender, EventArgs e)
        {
            // Replaces the result root with the object the manager returns, rebinds the grid to
            // it, and hides the bill columns before populating.
            m_searchValueRoot = m_standardDesignLibManager.SearchStandardDesign(this.textBoxCondition.Text);//描述
            m_c1FlexGridExtendSearch.CustomSource = m_searchValueRoot;
            EnableSearchResult(true);
            m_c1FlexGridExtendSearch.Populate(false, false);
        }

        /// <summary>
        /// 搜索查询定位功能按钮事件
        /// </summary>
        private void c1ButtonExtendGoTo_Click(object sender, EventArgs e)
        {
            // Without a selected result row, the user is told to choose a component, and the tree
            // is not touched.
            ResSearchValue selectSearch = C1FlexGridHelper.GetSelectedItem<ResSearchValue>(m_c1FlexGridExtendSearch);
            if (null == selectSearch)
            {
                PopMessage.PopupMessage("请选择组件再进行定位");
                return;
            }
            // The tree row is selected first, and then the navigation tab is shown so the user
            // sees it.
            SyncSelectItem(selectSearch.StandardDesignEntity);
            this.c1DockingTabExtendCatalog.SelectedIndex = 0;
        }

        /// <summary>
        /// 定位组件条目
        /// </summary>
        /// <param name="StandardDesignEntity">组件与方案</param>
        private void SyncSelectItem(ModuleCommonEntity StandardDesignEntity)
        {
            // Finds the entity's row, expands its node, rebuilds the grid so the node's rows
            // appear, and then moves the current row to the found row's index.
            Row row = m_c1FlexGridExtendCatalog.FindRowByUserData(StandardDesignEntity);
            m_c1FlexGridExtendCatalog.ExpandControlNode(row.Node, true);
            m_c1FlexGridExtendCatalog.InitialControl(false);
            m_c1FlexGridExtendCatalog.Row = row.Index;
        }

        /// <summary>
        /// 搜索查询功能中查询按钮事件
        /// </summary>
        private void c1ButtonExtendSearch_Click(object sender, EventArgs e)
        {
            // Searches by bill code and shows the bill columns. Show(path) disables this button
            // when the library is a combination library.
            m_searchValueRoot = m_standardDesignLibManager.SearchBill(this.textBoxCondition.Text);
            m_c1FlexGridExtendSearch.CustomSource = m_searchValueRoot;
            EnableSearchResult(false);
            m_c1FlexGridExtendSearch.Populate(false, false);
        }

        /// <summary>
        /// 双击搜索值列表操作
        /// </summary>
        private void c1FlexGridExtendSearch_DoubleClick(object sender, EventArgs e)
        {
            // Returns when no row is selected or the row index is out of range. Otherwise it makes
            // that row current and repopulates the grid.
            Row currentRow = C1FlexGridHelper.GetSelectedRow(m_c1FlexGridExtendSearch);

            if (currentRow == null)
                return;

            ResSearchValue searchRow = currentRow.UserData as ResSearchValue;
            if (currentRow.Index >= m_c1FlexGridExtendSearch.Rows.Count)
                return;

            m_c1FlexGridExtendSearch.Row = currentRow.Index;
            m_c1FlexGridExtendSearch.Populate(false, false);

            // Only results that carry an entity are passed to the parent window; others are
            // ignored.
            if (null != searchRow.StandardDesignEntity)
            {
                m_parentUcTypicalAnalyze.UpdateRowData(searchRow.StandardDesignEntity);
            }
        }
        #endregion
        /// <summary>
        /// 目录树双击显示组件
        /// </summary>
        private void c1FlexGridExtendCatalog_DoubleClick(object sender, EventArgs e)
        {
            // Only MOUDLE and COMNATION nodes are passed to the parent. Folders, submodules and
            // other types do nothing on double-click.
            ResStandardDesignCatalogEntity entity = C1FlexGridHelper.GetSelectedItem<ResStandardDesignCatalogEntity>(m_c1FlexGridExtendCatalog);
            if (null == entity)
                return;
            if (entity.TypeID == ResCatalogType.MOUDLE || entity.TypeID == ResCatalogType.COMNATION)
            {
                m_parentUcTypicalAnalyze.UpdateRowData(entity as ModuleCommonEntity);
            }
        }

        /// <summary>
        /// 切换选项卡
        /// </summary>
        private void c1DockingTabExtendCatalog_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        #region IResourceOwner

        /// <summary>
        /// 根据路径获取典型造价库资源
        /// </summary>
        /// <param name="path">路径</param>
        /// <returns>获取的资源</returns>
        public object GetResourceByPath(string path)
        {
            // Returns the loaded manager only when the requested path matches its file path; an
            // unloaded form or any other path gives null.
            if (m_standardDesignLibManager != null && CommonFunctions.FilePathEquals(path, m_standardDesignLibManager.FilePath))
            {
                return m_standardDesignLibManager;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// 窗体关闭时响应该操作
        /// </summary>
        private void FormTypicalSearch_FormClosing(object sender, FormClosingEventArgs e)
        {
            //如果是以子对话框方式显示，点击关闭无效。应该执行隐藏操作；
            //如果不拦截，在此关闭窗体，则会影响下次显示时的操作
            e.Cancel = true;
            // Because the close is cancelled, the instance keeps its manager, tree and results.
            // Show(path) with the same path then reuses the loaded library instead of reopening
            // it.
            TopMost = false;
            Hide();
        }

    }
}
