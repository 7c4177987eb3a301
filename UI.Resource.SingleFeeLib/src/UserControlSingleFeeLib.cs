/*
 * Lets the user browse and edit a library of single-fee items: a catalog tree in the left panel
 * and the fee items of the selected catalog in the right panel. The constructor hides the two
 * designer grids and puts typed C1FlexGridExtend grids in their parents. It opens the library
 * through SingleFeeManager and reloads the right grid from the selected catalog's singleFeeRoot
 * whenever the tree selection changes. Every edit, insert or delete sets m_haveEdit, which
 * IsModified reports and a save clears. With isOnlyFeeMainForm true the control edits and saves
 * the library; with false it works as a picker, raising SelectOnlyFeeItemEvent on double-click.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Model.ResourceModel;
using Base.BaseData;
using Base.BaseInterface;
using Base.BaseSetting;
using Base.CustomControls;
using Base;
using C1.Win.C1FlexGrid;
namespace UI.Resource.SingleFeeLib
{
    /// <summary>
    /// Signature of SelectOnlyFeeItemEvent; it receives the fee item under the double-clicked row.
    /// </summary>
    public delegate void SelectOnlyFeeItemDelegate(Model.ResourceModel.ResSingleFeeEntity itemData);
    public partial class UserControlSingleFeeLib : UserControl,INotify,IResourceOwner
    {
        /// <summary>
        /// Raised only from c1SinglefeeList_DoubleClick, and only when the control was built with
        /// isOnlyFeeMainForm false.
        /// </summary>
        public event SelectOnlyFeeItemDelegate SelectOnlyFeeItemEvent;
        #region   定义成员变量

        //控制加载是否完成
        private bool m_isInit = false;
        //当前工程文件对象管理对象
        private SingleFeeManager m_singleFeeManager = null;
        //缺省打开的定额文件Ums
        private string m_sourcefilepath = SystemPathConfig.GetDefaultFilePath(DefineEnum.DefaultFilePathEnum.RESOURCE_DISTRIBUTE_SIGLEFEE);
        //用来存储单元格编辑前的值
        private string m_strOldText = "";
        
        //独立费定义界面
        private C1FlexGridExtend<ResSingleFeeCatalogEntity> m_c1FlexGridSinglefeeTree;
        //独立费列表界面
        private C1FlexGridExtend<ResSingleFeeEntity> m_c1FlexSinglefeeDetail;

        

        //独立费目录是否已经被编辑过
        private bool m_haveEdit = false;
        //当前只有导航栏独立费界面加载
        private bool m_isOnlyFeeMainForm = false;
        /// <summary>
        /// 独立费界面显示列
        /// </summary>
        private enum SingleFeeInfoColumns
        {
            //编码列
            SINGLE_CODE_COLUMN = 1,
            //名称列
            SINGLE_NAME_COLUMN = 2,
            //单位列
            SINGLE_UNIT_COLUMN = 3,
            //单价列
            SINGLE_PRICE_COLUMN = 4,
            //备注列
            SINGLE_COMMENTS_COLUMN = 5,
        }
        #endregion

        #region  构造函数

        /// <summary>
        /// 加载相关工具图片
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="isOnlyFeeMainForm"></param>
        public UserControlSingleFeeLib(string filePath,bool isOnlyFeeMainForm = true)
        {
            // The designer components must exist before the lines below, which read their Parent
            // and attach menus and images to them.
            InitializeComponent();
            // Overrides the default path held by the field initializer;
            // UserControlSingleFeeLib_Load below opens the library from this path.
            m_sourcefilepath = filePath;
            m_isOnlyFeeMainForm = isOnlyFeeMainForm;
            //定义树
            m_c1FlexGridSinglefeeTree = new C1FlexGridExtend<ResSingleFeeCatalogEntity>(false, false, 0);
            // The typed tree grid goes into the same container as the designer grid, which
            // InitializeComponent put in splitContainer1.Panel1; the designer grid is then hidden
            // and stays unused.
            m_c1FlexGridSinglefeeTree.Parent = c1fgSingleFeeType.Parent;
            //定义列表
            c1fgSingleFeeType.Visible = false;
            // The grid calls UpdateDataTreeNode for each catalog to fill its row, so the display
            // text and tree icon come from that method.
            m_c1FlexGridSinglefeeTree.UpdateDataEvent += new C1FlexGridExtend<ResSingleFeeCatalogEntity>.UpdateDataHandle(UpdateDataTreeNode);
            m_c1FlexGridSinglefeeTree.Click += new EventHandler(c1fgSingleFeeType_Click);
            m_c1FlexGridSinglefeeTree.AfterEdit += new RowColEventHandler(c1fgSingleFeeType_AfterEdit);
            // A selection change in the tree reloads the fee list, so the right grid always shows
            // the current catalog.
            m_c1FlexGridSinglefeeTree.AfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(Catalog_AfterRowColChange);

            // Same placement as the tree: the typed detail grid takes the designer list's parent
            // (Panel2), and the designer list is hidden.
            m_c1FlexSinglefeeDetail = new C1FlexGridExtend<ResSingleFeeEntity>(false, false, -2);
            m_c1FlexSinglefeeDetail.Parent = c1SinglefeeList.Parent;
            c1SinglefeeList.Visible = false;
            // UpdatSingleFeeListNode fills each detail row; its column indexes must stay in step
            // with InitSingleFeeListColumnList and SingleFeeInfoColumns.
            m_c1FlexSinglefeeDetail.UpdateDataEvent += new C1FlexGridExtend<ResSingleFeeEntity>.UpdateDataHandle(UpdatSingleFeeListNode);
            m_c1FlexSinglefeeDetail.AfterEdit += new RowColEventHandler(c1SinglefeeList_AfterEdit);

            m_c1FlexSinglefeeDetail.MouseDown += new MouseEventHandler(c1SinglefeeList_MouseDown);
            // StartEdit and AfterEdit work as a pair: StartEdit stores the cell text in
            // m_strOldText, and AfterEdit compares against it to skip unchanged edits.
            m_c1FlexSinglefeeDetail.StartEdit += new RowColEventHandler(c1SinglefeeList_StartEdit);
            m_c1FlexSinglefeeDetail.DoubleClick += new EventHandler(c1SinglefeeList_DoubleClick);

            menuSingleFeeType.Opening += new System.ComponentModel.CancelEventHandler(OnlyFeeMenuStrip_Opening);
            // The tree's context menu is attached here; the fee-list menu is attached later, on
            // the first mouse-down in the detail grid.
            m_c1FlexGridSinglefeeTree.ContextMenuStrip = menuSingleFeeType;

            menuItemAddSingleFeeType.Image = SystemPath.ImageList1616.Images["16-16-新增.png"];
            menuItemAddNextLevel.Image = SystemPath.ImageList1616.Images["16-16-新增子级.png"];
            menuItemDelete.Image = SystemPath.ImageList1616.Images["16-16-删除2.png"];
            menuItemAddSingleFee.Image = SystemPath.ImageList1616.Images["16-16-新增.png"];
            menuItemDeleteSingleFee.Image = SystemPath.ImageList1616.Images["16-16-删除.png"];

            // The load logic is also called right after this, so the data is ready before the
            // control is shown; m_isInit makes the later Load event a no-op.
            this.Load += new EventHandler(UserControlSingleFeeLib_Load);
            //load独立费列表数据
            UserControlSingleFeeLib_Load(null, null);
        }
        /// <summary>
        /// 独立费库管理类 
        /// </summary>
        /// <param name="manager"></param>
        public void LoadSingleLibManager(SingleFeeManager manager)
        {
            m_singleFeeManager = manager;
            // A null manager keeps the current path; otherwise the path follows the new manager,
            // so SaveSingleLibFile and GetResourceByPath compare against the library now on
            // screen.
            m_sourcefilepath = (manager != null ? manager.SingleLibPath : m_sourcefilepath);
            LoadSingleFeeType();
        }
        /// <summary>
        /// 判断独立费库是否修改
        /// </summary>
        /// <returns></returns>
        public bool IsModified() 
        {
            // Stays true from the first edit, insert or delete until SaveSingleLibFile writes the
            // file; loading another manager does not reset it.
            return m_haveEdit;
        }

        #endregion

        #region 公共方法
        /// <summary>
        /// Subscribes to the static save broadcast only in editor mode, so a picker instance never
        /// writes the library.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if(m_isOnlyFeeMainForm)
            {
                // TransferEntity.postSaveEvent is static, so this subscription keeps the control
                // reachable until OnHandleDestroyed removes it.
                TransferEntity.postSaveEvent += new PostSaveDelegate(SaveSingleLibFile);
            }

        }
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            if (m_isOnlyFeeMainForm)
            {
                // Removing with a new delegate works because delegates compare equal when they
                // share target and method.
                TransferEntity.postSaveEvent -= new PostSaveDelegate(SaveSingleLibFile);
            }
            // Detaches every handler added in the constructor and designer; any exception while
            // doing so is swallowed.
            try
            {
                menuItemAddSingleFeeType.Click -= new EventHandler(menuItemAddSingleFeeType_Click);
                menuItemAddNextLevel.Click -= new EventHandler(menuItemAddNextLevel_Click);
                menuItemDelete.Click -= new EventHandler(menuItemDelete_Click);
                menuItemAddSingleFee.Click -= new EventHandler(menuItemAddSingleFee_Click);
                menuItemDeleteSingleFee.Click -= new EventHandler(menuItemDeleteSingleFee_Click);

                
                this.Load -= new EventHandler(UserControlSingleFeeLib_Load);

                m_c1FlexGridSinglefeeTree.UpdateDataEvent -= new C1FlexGridExtend<ResSingleFeeCatalogEntity>.UpdateDataHandle(UpdateDataTreeNode);
                m_c1FlexGridSinglefeeTree.Click -= new EventHandler(c1fgSingleFeeType_Click);
                m_c1FlexGridSinglefeeTree.AfterEdit -= new RowColEventHandler(c1fgSingleFeeType_AfterEdit);
                m_c1FlexGridSinglefeeTree.AfterRowColChange -= new C1.Win.C1FlexGrid.RangeEventHandler(Catalog_AfterRowColChange);

                m_c1FlexSinglefeeDetail.UpdateDataEvent -= new C1FlexGridExtend<ResSingleFeeEntity>.UpdateDataHandle(UpdatSingleFeeListNode);
                m_c1FlexSinglefeeDetail.AfterEdit -= new RowColEventHandler(c1SinglefeeList_AfterEdit);

                m_c1FlexSinglefeeDetail.MouseDown -= new MouseEventHandler(c1SinglefeeList_MouseDown);
                m_c1FlexSinglefeeDetail.StartEdit -= new RowColEventHandler(c1SinglefeeList_StartEdit);
                m_c1FlexSinglefeeDetail.DoubleClick -= new EventHandler(c1SinglefeeList_DoubleClick);

                menuSingleFeeType.Opening -= new System.ComponentModel.CancelEventHandler(OnlyFeeMenuStrip_Opening);
            }
            catch (Exception)
            {

            }
        }
        #endregion


        #region  相关方法函数
        /// <summary>
        /// 设置编辑状态
        /// </summary>
        /// <param name="isRead"></param>
        private void SetControlEdit(bool isRead)
        {
            // In picker mode the catalog tree loses its context menu and detail column 3 becomes
            // read-only; the isRead argument is not used on that branch. Every call in this file
            // passes false.
            if (m_isOnlyFeeMainForm)
            {
                SetC1ControlEditState(isRead);
                SetSingleFeeMenuState(isRead);
            }
            else
            {
                m_c1FlexGridSinglefeeTree.ContextMenuStrip = null;
                m_c1FlexSinglefeeDetail.Cols[3].AllowEditing = false;
            }
        }
        /// <summary>
        /// 设置目录的菜单栏状态
        /// </summary>
        /// <param name="isRead"></param>
        private void SetSingleFeeMenuState(bool isRead)
        {
            //目录菜单
            menuItemAddSingleFeeType.Enabled = !isRead;
            menuItemAddNextLevel.Enabled = !isRead;
            menuItemDelete.Enabled = !isRead;
            //设置独立费项菜单
            menuItemAddSingleFee.Enabled = !isRead;
            // The fee-item menu states set here are overwritten just below when isRead is false.
            menuItemDeleteSingleFee.Enabled = !Enabled;
            if (!isRead)
            {
                // The catalog menu depends on the tree selection. A leaf catalog gets the add and
                // delete fee commands. It can get sub-catalogs only while its fee list is empty: a
                // leaf holding 3 fee items has Add Next Level disabled.
                ResSingleFeeCatalogEntity item = m_c1FlexGridSinglefeeTree.GetSelectItem();
                bool isSelect = item != null && item.IsLeaf();
                menuItemAddSingleFee.Enabled = isSelect;
                menuItemDeleteSingleFee.Enabled = isSelect;
                if (item != null && item.IsLeaf())
                {
                    menuItemAddNextLevel.Enabled = item.singleFeeRoot.Children.Count == 0;
                }
                else
                {
                    // A selected non-leaf catalog can always take another child; with nothing
                    // selected, adding a child, deleting, and both fee commands are disabled.
                    menuItemAddNextLevel.Enabled = null == item ? false : true;
                }
                menuItemDelete.Enabled = null == item ? false : true;
            }
        }
        /// <summary>
        /// 设置独立费类别和独立费项中单元格是否允许编辑
        /// </summary>
        /// <param name="isRead"></param>
        private void SetC1ControlEditState(bool isRead)
        {
            // Column 1 of the tree holds the catalog name; detail columns 1 to 5 are code, name,
            // unit, price and remark, as listed in SingleFeeInfoColumns.
            m_c1FlexGridSinglefeeTree.Cols[1].AllowEditing = !isRead;
            m_c1FlexSinglefeeDetail.Cols[1].AllowEditing = !isRead;
            m_c1FlexSinglefeeDetail.Cols[2].AllowEditing = !isRead;
            m_c1FlexSinglefeeDetail.Cols[3].AllowEditing = !isRead;
            m_c1FlexSinglefeeDetail.Cols[4].AllowEditing = !isRead;
            m_c1FlexSinglefeeDetail.Cols[5].AllowEditing = !isRead;
        }
        /// <summary>
        /// 加载独立费用控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControlSingleFeeLib_Load(object sender, EventArgs e)
        {
            // Runs once per instance: first from the constructor, then from the Load event, which
            // returns here.
            if (m_isInit) return;
            try
            {
                // SingleFeeManager.Open reads the library file at m_sourcefilepath; the result
                // replaces any manager held before.
                m_singleFeeManager = SingleFeeManager.Open(m_sourcefilepath);
                LoadSingleFeeType();
            }
            catch (Exception ex)
            {
                // A failed open is reported and logged, not rethrown, so the control is still
                // built, only without data.
                PopMessage.PopupMessage("独立费库加载出现异常", "提示");
                PopMessage.WriteLog(ex);
            }
            finally
            {
                // Set in finally, so a failed open is not retried when the Load event fires.
                m_isInit = true;
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <returns></returns>
        private void SaveSingleLibFile(string filePath)
        {
            // Nothing is written unless a manager is loaded and something changed since the last
            // save.
            if (null != m_singleFeeManager && m_haveEdit)
            {
                // The save broadcast carries a path; only the control whose library path matches
                // exactly writes the file, and others ignore it.
                if (m_sourcefilepath != filePath) return;
                m_singleFeeManager.Save(filePath);
                // Clears the modified flag only after Save returns; if Save throws, the flag stays
                // set.
                m_haveEdit = false;
                PopMessage.PopupMessage("保存成功");
            }
        }
        /// <summary>
        /// 加载独立费列表中类别列表中的数据
        /// </summary>
        public void LoadSingleFeeType()
        {
            // The catalog root becomes the tree's data source; columns must be assigned before
            // InitialControl builds the grid.
            m_c1FlexGridSinglefeeTree.CustomSource = m_singleFeeManager.GetSingleFeeCatalogRoot();
            m_c1FlexGridSinglefeeTree.ColumnList = InitSingleFeeTreeColumnList();
            //去除根节点显示
            m_c1FlexGridSinglefeeTree.Cols[0].Visible = false;
            m_c1FlexGridSinglefeeTree.InitialControl(false);
            // Loads the fee list for whatever catalog is selected after the rebuild, or an empty
            // list if none is.
            c1fgSingleFeeType_Click(null, null);
        }
        /// <summary>
        /// 更新树节点信息
        /// </summary>
        /// <param name="item"></param>
        /// <param name="row"></param>
        public bool UpdateDataTreeNode(ResSingleFeeCatalogEntity item, Row row)
        {
            row[1] = item.CatalogName;
            //设置是否有子节点
            string imageUrl = item.IsLeaf() ? "15-14-tree-leaf.gif" : item.Expanded ? "15-14-tree-open.gif" : "15-14-tree-close.gif";
            m_c1FlexGridSinglefeeTree.SetCellImage(row.Index, m_c1FlexGridSinglefeeTree.Tree.Column, SystemPath.ImageList1514.Images[imageUrl]);
            return true;
        }
        /// <summary>
        ///  更新独立费列表数据
        /// </summary>
        /// <param name="item"></param>
        /// <param name="row"></param>
        public bool UpdatSingleFeeListNode(ResSingleFeeEntity item, Row row)
        {
            // Column 0 shows the grid row index; columns 1 to 5 follow the order of
            // InitSingleFeeListColumnList.
            row[0] = row.Index;
            row[1] = item.Code;
            row[2] = item.Name;
            row[3] = item.Unit;
            row[4] = item.Singleprice;
            row[5] = item.Remark;
            return true;
        }
        /// <summary>
        /// 初始化左侧"类别名称"列
        /// </summary>
        /// <returns></returns>
        private List<DefineColumn> InitSingleFeeTreeColumnList()
        {
            // One visible column, bound to CatalogName, which the tree shows in grid column 1.
            List<DefineColumn> columnList = new List<DefineColumn>();
            DefineColumn column = null;
            //显示列
            column = new DefineColumn();
            column.Caption = "类别名称";
            column.Name = "CatalogName";
            columnList.Add(column);
            return columnList;
        }
        /// <summary>
        /// 初始化右边独立费列表中的列
        /// </summary>
        /// <returns></returns>
        private List<DefineColumn> InitSingleFeeListColumnList()
        {
            // The five entries are created in the order code, name, unit, price, remark, which is
            // the order SingleFeeInfoColumns numbers 1 to 5 and UpdatSingleFeeListNode writes.
            List<DefineColumn> columnList = new List<DefineColumn>();
            DefineColumn column = null;

            //显示列
            column = new DefineColumn();
            column.Caption = "编码";
            column.Name = "Code";
            column.Width = 150;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "名称";
            column.Name = "Name";
            column.Width = 250;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "单位";
            column.Name = "Unit";
            // The unit column's drop-down values come from GlobalVariables.GetUnitType() each time
            // the list is built.
            column.ComboListValue = Base.BaseSetting.GlobalVariables.Instance().GetUnitType();
            column.Width = 50;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "单价";
            column.Name = "Singleprice";
            column.Width = 150;
            // Declaring decimal makes the price column typed, matching Singleprice, which
            // menuItemAddSingleFee_Click sets to 0.
            column.DataType = typeof(decimal);
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "备注";
            column.Name = "Remark";
            columnList.Add(column);

            return columnList;
        }
        /// <summary>
        /// 单击独立费类别列表中的节点触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1fgSingleFeeType_Click(object sender, EventArgs e)
        {
            // Refreshes menu and edit state first, so the menus match the selection whose fee list
            // is loaded next.
            SetControlEdit(false);
            ResSingleFeeCatalogEntity item = m_c1FlexGridSinglefeeTree.GetSelectItem();
            if (null == item)
                LoadSingleFeeList(new ResSingleFeeEntity());
            else
            {
                LoadSingleFeeList(item.singleFeeRoot);
            }
            // When the manager's ClearSingleFeeNullCodeEntity returns true, the detail grid is
            // repopulated so its rows match the manager's data.
            if(null != m_singleFeeManager && m_singleFeeManager.ClearSingleFeeNullCodeEntity())
            {
                m_c1FlexSinglefeeDetail.Populate(false, false);
            }
        }
        /// <summary>
        /// 加载右侧独立费列表
        /// </summary>
        /// <param name="rootSinglefeeNode"></param>
        private void LoadSingleFeeList(ResSingleFeeEntity rootSinglefeeNode)
        {
            //加载定额数据
            c1SinglefeeList.Visible = false;
            // Columns are rebuilt on every load, so the unit drop-down list is read again each
            // time.
            m_c1FlexSinglefeeDetail.ColumnList = InitSingleFeeListColumnList();
            m_c1FlexSinglefeeDetail.CustomSource = rootSinglefeeNode;
            m_c1FlexSinglefeeDetail.InitialContent(false);
           
        }
        /// <summary>
        /// 修改独立费类别列表中单元格的值触发时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1fgSingleFeeType_AfterEdit(object sender, RowColEventArgs e)
        {
            // The flag is set before validation, so even a rejected edit marks the library as
            // modified.
            m_haveEdit = true;
            ResSingleFeeCatalogEntity item = m_c1FlexGridSinglefeeTree.GetSelectItem();
            if (null == item) return;
            //获取C1格网中的数据
            string strValue = m_c1FlexGridSinglefeeTree.GetDataDisplay(e.Row, e.Col);
            // A blank or whitespace-only name is refused: Update(false) is called on the tree
            // grid, and CatalogName keeps its previous value.
            if (strValue.Trim().IsBlank())
            {
                PopMessage.PopupMessage("输入的目录名称不能为空");
                m_c1FlexGridSinglefeeTree.Update(false);
                return ;
            }
            item.CatalogName = strValue;
        }
        /// <summary>
        /// 新建独立费类别菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemAddSingleFeeType_Click(object sender, EventArgs e){

            // The new catalog is inserted next to the current selection and its empty fee list is
            // shown right away in the right grid.
            ResSingleFeeCatalogEntity newNode = new ResSingleFeeCatalogEntity();
            newNode.CatalogName="新建目录";
            m_c1FlexGridSinglefeeTree.InsertItem(newNode,true);
            //设置当前目录为编辑状态
            m_haveEdit = true;

            LoadSingleFeeList(newNode.singleFeeRoot);
        }
        /// <summary>
        /// 新建独立费下级类别菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemAddNextLevel_Click(object sender, EventArgs e)
        {
            m_haveEdit = true;
            ResSingleFeeCatalogEntity newNode = new ResSingleFeeCatalogEntity();
            //额外添加一层
            newNode.CatalogName = "子目录";
            // Inserts the new catalog as a child of the selected one; on failure a message is
            // shown and the modified flag stays set.
            if(!m_c1FlexGridSinglefeeTree.InsertChildItem(newNode,true))
            {
                PopMessage.PopupMessage("新建下级目录失败！");
                return;
            }
        }
        /// <summary>
        /// 删除独立费类别列表中的节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemDelete_Click(object sender, EventArgs e)
        {
           // The modified flag is set only when DeleteItems reports that something was deleted.
           if( m_c1FlexGridSinglefeeTree.DeleteItems(true, false))
               m_haveEdit = true;
        }
        /// <summary>
        /// 菜单中是否可见
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnlyFeeMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Recomputes menu item states right before the menu shows, so they match the current
            // selection.
            SetControlEdit(false);
        }
        /// <summary>
        /// 选中节点触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Catalog_AfterRowColChange(object sender, EventArgs e)
        {
            if(m_isOnlyFeeMainForm)
            {
                // In editor mode the catalog menu is attached again on each selection change;
                // picker mode leaves it detached.
                m_c1FlexGridSinglefeeTree.ContextMenuStrip = menuSingleFeeType;
            }
            // Reuses the click handler so keyboard and mouse selection changes both reload the fee
            // list.
            c1fgSingleFeeType_Click(null, null);
        }
        #endregion


        #region 定额库中独立费单元格编辑

        /// <summary>
        /// 编辑定额库中独立费单元格触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1SinglefeeList_AfterEdit(object sender, RowColEventArgs e)
        {
            m_haveEdit = true;
            string strValue = m_c1FlexSinglefeeDetail.GetDataDisplay(e.Row, e.Col);
            // The StartEdit value is compared against the new text; an unchanged cell only resets
            // m_strOldText and writes nothing.
            if (strValue.Equals(m_strOldText))
            {
                m_strOldText = "";
                return;
            }
            //如果修改的编码，则判断在当前独立费下是否有相同编码的项，有提示
            string strCode = m_c1FlexSinglefeeDetail.GetDataDisplay(e.Row,"Code");
            // Only an edit in column 1 (code) triggers the duplicate check; for example, typing a
            // code the manager already has is refused and Update(false) is called on the grid.
            if ((int)SingleFeeInfoColumns.SINGLE_CODE_COLUMN == e.Col)
            {
                if (m_singleFeeManager.IsExitSinglFeeCode(strCode))
                {
                    PopMessage.PopupMessage("存在相同的编码，请重新设置");
                    m_c1FlexSinglefeeDetail.Update(false);
                    return;
                }
            }
           
            // SetItemText writes the text into the field of the selected item for column e.Col; a
            // false result shows an error message.
            if (!m_c1FlexSinglefeeDetail.SetItemText(strValue,e.Col))
            {
                PopMessage.PopupMessage("修改单元格的值发生异常");
                return ;
            }
        }
        /// <summary>
        /// 鼠标右键触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1SinglefeeList_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_isOnlyFeeMainForm)
            {
                // The fee-list menu is attached only in editor mode, so a picker never shows add
                // or delete.
                m_c1FlexSinglefeeDetail.ContextMenuStrip = menuSingleFeeList;
            }
            SetControlEdit(false);
        }
        private void menuItemAddSingleFee_Click(object sender, EventArgs e)
        {
            m_haveEdit = true;
            //获取当前选中的类别
            ResSingleFeeCatalogEntity item = m_c1FlexGridSinglefeeTree.GetSelectItem();
            // A fee item needs a catalog; with no catalog or no singleFeeRoot the click adds
            // nothing, though m_haveEdit is already set.
            if (null == item) return;
            ResSingleFeeEntity singleFeeEntityTeap = item.singleFeeRoot;
            if (null == singleFeeEntityTeap) return;
            // Blocks a new item while any item has an empty or placeholder code, so the list holds
            // at most one item waiting for a code.
            if(IsSingleFeeEntityExitNullCode(singleFeeEntityTeap))
            {
                PopMessage.PopupMessage("当前列表存在编码为空或者没有设置编码的独立费项，请设置编码再添加！");
                return ;
            }
            //随便添加一个单价为0,编码为“请输入编码”的独立费项
            ResSingleFeeEntity singleFeeEntity = new ResSingleFeeEntity();
            singleFeeEntity.Singleprice = 0;
            // The placeholder text must stay identical to the one IsSingleFeeEntityExitNullCode
            // checks, or the one-pending-item rule stops working.
            singleFeeEntity.Code = "请输入编码";
            if (!m_c1FlexSinglefeeDetail.InsertItem(singleFeeEntity, true))
            {
                PopMessage.PopupMessage("新建独立费失败！");
                return;
            }
        }

        private bool IsSingleFeeEntityExitNullCode(ResSingleFeeEntity singleFeeEntityRoot)
        {
            // Checks only the direct children of the given root; a code of "  " trims to empty and
            // counts as missing.
            foreach(ResSingleFeeEntity se in singleFeeEntityRoot.Children)
            {
                string strCode = se.Code.Trim();
                if (strCode.Equals("")|| strCode.Equals("请输入编码"))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// 目录菜单中删除独立费项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemDeleteSingleFee_Click(object sender, EventArgs e)
        {
           // As with catalogs, the modified flag is set only when DeleteItems reports a deletion.
           if(m_c1FlexSinglefeeDetail.DeleteItems(true, false))
               m_haveEdit = true;
        }
        /// <summary>
        ///  开始编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1SinglefeeList_StartEdit(object sender, RowColEventArgs e)
        {
            // Stores the display text before editing so c1SinglefeeList_AfterEdit can detect an
            // unchanged cell.
            m_strOldText = m_c1FlexSinglefeeDetail.GetDataDisplay(e.Row, e.Col);
        }
        /// <summary>
        /// 双击事件，由外部调用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1SinglefeeList_DoubleClick(object sender, EventArgs e)
        {
            // A MouseRow of 0 or less means the header row or no row, so double-clicking the
            // header selects nothing.
            if (m_c1FlexSinglefeeDetail.MouseRow <= 0) return;
            ResSingleFeeEntity selectItem = m_c1FlexSinglefeeDetail.GetSelectItem();
            if (null == selectItem) return;
            // Only a picker instance reports the choice; in editor mode the double-click does
            // nothing here.
            if (!m_isOnlyFeeMainForm)
            {
                SelectOnlyFeeItemEvent(selectItem);
            }
        }
        #endregion
        /// <summary>
        /// 获取当前选中的独立费项
        /// </summary>
        /// <returns></returns>
        public ResSingleFeeEntity GetSelectSingleFee()
        {
            // Returns the item selected in the right grid, or whatever the grid's GetSelectItem
            // gives when no row is selected.
            return m_c1FlexSinglefeeDetail.GetSelectItem();
        }

        #region IResourceOwner 成员

        public object GetResourceByPath(string path)
        {
            // The manager is handed out only for its own library path, compared with
            // CommonFunctions.FilePathEquals; any other path, or no manager loaded, gives null.
            if (null == m_singleFeeManager || !CommonFunctions.FilePathEquals(path, m_singleFeeManager.SingleLibPath))
            {
                return null;
            }
            return m_singleFeeManager;
        }

        #endregion
    }
}
