/*
 * Hosts the editor for one ration library file: a chapter tree on the left, and on the right
 * either a chapter remark or an item grid with the selected item's component grid and a remark tab
 * below it. The constructor stores the file path. Load opens that file into a RationLibManager,
 * reads its read-only state and fills the tree. Selection flows downward: a leaf chapter binds its
 * items, and each item selection rebinds that item's components and, when editable, purges unknown
 * components and recalculates the item's fees. Grid edits and menu commands change the manager's
 * entities and set a modified flag, which the global save event clears after saving this control's
 * own file. Menu and column edit states are recomputed through SetControlEdit on clicks and menu
 * openings, and copy and paste go through two DataStorageManage storages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Drawing.Design;
using Base.BaseData;
using Base.BaseSetting;
using Base.BaseInterface;
using Base.CustomControls;

using Model.ResourceModel;
using UI.Resource.LabourStuffMachineLib;

using C1.Win.C1FlexGrid;
using C1.Win.C1Command;

using DefineEnum = Base.BaseData.DefineEnum;

namespace UI.Resource.RationLib
{
    //提供了对定额库底层数据的访问及操作功能
    //本类用于定义RationlibControl的生命期和数据源之间一种默认的交互机制
    //本类主要用于于显示和编辑
    public class UserControlRationLib : BaseUserControl, INotify, IResourceOwner
    {
        //我们感兴趣的类型
        private C1FlexGridExtend<ResRationLsm> m_c1RationlsmList;
        /// <summary>
        /// Item grid created in the constructor and placed where the InitializeComponent grid
        /// c1fgRationList sat. Its selected item decides which components the component grid shows
        /// and which item CaculateRationLsmFee updates.
        /// </summary>
        private C1FlexGridExtend<ResRationEntity> m_c1FlexRationList;
        /// <summary>
        /// Chapter tree grid that replaces the hidden c1fgRationChapterTree. Its selected entity
        /// decides whether the right side shows an item grid (leaf) or a remark text (non-leaf).
        /// </summary>
        private C1FlexGridExtend<ResRationCatalogEntity> m_rationCatalogTree;
        /// <summary>
        /// Set once in Load from the file's read-only state. It feeds every SetControlEdit call and
        /// also gates component cleanup and fee recalculation on item selection.
        /// </summary>
        private bool m_isRationLibReadOnly;
        /// <summary>
        /// Stays null until Load opens the file, so any method that reads the root catalog or the
        /// resource dictionary needs Load to have run first.
        /// </summary>
        private Model.ResourceModel.RationLibManager m_libManager = null;//存储各种数据
        /// <summary>
        /// Modified flag, set by the edit handlers and menu commands and cleared only by a
        /// successful save in SaveRationLibFile. IsModified reads it.
        /// </summary>
        private bool m_haveEdit = false;
        /// <summary>
        /// Display text of the cell when editing began. Both StartEdit handlers write this one
        /// field, and the matching AfterEdit compares against it to skip unchanged edits.
        /// </summary>
        private string m_strOldtext = "";

        //数据源控制
        string m_sourcefilepath="";
        
        //设置定额树表的列属性
        #region 定额列属性
        private ImageList imgList;
        private SplitContainer sptRationLibFrame;
        /// <summary>
        /// Created by InitializeComponent but hidden in the constructor. Only its parent panel is
        /// reused to host m_rationCatalogTree.
        /// </summary>
        private Base.CustomControls.C0FlexGridExtend c1fgRationChapterTree;
        private Panel panelRightTop;
        private SplitContainer sptRationLibRight;
        /// <summary>
        /// Read-only box that shows a non-leaf chapter's remark. ShowChapterContent moves it into
        /// the right frame panel so it stays visible while sptRationLibRight is hidden.
        /// </summary>
        private RichTextBox txtRationChapter;
        private Label lbRationCode;
        private TextBox rationCode;
        private Label lbRationName;
        private TextBox rationName;
        /// <summary>
        /// Hidden in the constructor. Its parent hosts m_c1FlexRationList instead.
        /// </summary>
        private C1.Win.C1FlexGrid.C1FlexGrid c1fgRationList;
        /// <summary>
        /// Chapter tree menu. SetRationCatalogMenuState removes it from the tree for read-only
        /// libraries, and Catalog_AfterRowColChange puts it back for editable ones.
        /// </summary>
        private ContextMenuStrip menuRationType;
        private ToolStripMenuItem menuItemAddRationType;
        private ToolStripMenuItem menuItemAddNextLevel;
        private ToolStripMenuItem menuItemDelete;
        /// <summary>
        /// Item grid menu. RationCombKeyMenuStrip_Opening refreshes its enabled items from the
        /// selected chapter and the item clipboard.
        /// </summary>
        private ContextMenuStrip menuRationItem;
        private ToolStripMenuItem menuItemAddRation;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem menuItemCopy;
        private ToolStripMenuItem menuItemPaste;
        private ToolStripSeparator tssUpDown;
        private ToolStripMenuItem menuItemDeleteRation;
        /// <summary>
        /// Component grid menu. Its enabled items depend on an item being selected in the item
        /// grid, not on the component selection.
        /// </summary>
        private ContextMenuStrip contextMenuRationLsm;
        private ToolStripMenuItem menuItemAddRationLsm;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem menuItemRationLsmCopy;
        private ToolStripMenuItem menuItemRationLsmPaste;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem menuItemRationLsmDelete;
        private C1DockingTab c1DockingTabDetais;
        private C1DockingTabPage c1DockingTabPageQuarterlyPrice;
        private C1DockingTabPage c1DockingTabPageRelationRation;
        /// <summary>
        /// Hidden in the constructor. Its parent, the "人材机" tab page, hosts m_c1RationlsmList.
        /// </summary>
        private C1.Win.C1FlexGrid.C1FlexGrid c1fgRationItemList;
        /// <summary>
        /// Editable remark of the selected leaf chapter. Every text change is written back to the
        /// selected chapter by rationTextBox_TextChanged.
        /// </summary>
        private RichTextBox rationTextBox;

        #endregion

        #region 更新显示行数据的委托方法
        /// <summary>
        /// Instance handler for the tree's UpdateDataEvent. It forwards to the static overload with
        /// this control's own tree grid.
        /// </summary>
        public bool UpdateDataTreeNode(ResRationCatalogEntity item, Row row)
        {
            return UpdateDataTreeNode(item, row, m_rationCatalogTree);
        }
        /// <summary>
        /// Writes the chapter name into column 1, the only visible column, and picks the icon from
        /// leaf, expanded or collapsed state. Static, so it can render rows for any tree grid
        /// passed in. It returns true in every case.
        /// </summary>
        public static bool UpdateDataTreeNode(ResRationCatalogEntity item,Row row,C1FlexGridExtend<ResRationCatalogEntity> C1RationCatalogTree)
        {
            row[1] = item.CatalogName;
            string imgKey = (item.IsLeaf()) ? "15-14-tree-leaf.gif" :
                                         ((item.Expanded) ? "15-14-tree-open.gif" : "15-14-tree-close.gif");
            // The tree cell icon shows leaf, open or closed state, so this has to run again after
            // expand or collapse.
            C1RationCatalogTree.SetCellImage(row.Index, C1RationCatalogTree.Tree.Column, SystemPath.ImageList1514.Images[imgKey]);
            return true;
        }

        /// <summary>
        /// Row renderer for the component grid, run through UpdateDataEvent. It copies seven fields
        /// into columns 1 to 7 and returns true in every case.
        /// </summary>
        public static bool UpdateRationLsmListNode(ResRationLsm item, Row row)
        {
            // Column 0 holds the row index as a row number. Data columns start at 1, matching the
            // column enums.
            row[0] = row.Index;
            row[(int)RationLsmColumns.RATIONLSM_CODE_COLUMN] = item.Code;
            row[(int)RationLsmColumns.RATIONLSM_NAME_COLUMN] = item.Name;
            row[(int)RationLsmColumns.RATIONLSM_UNIT_COLUMN] = item.Unit;
            row[(int)RationLsmColumns.RATIONLSM_PRICE_COLUMN] = item.Singleprice;
            // WasteCount is the quantity column, shown under the caption "数量".
            // CaculateRationLsmFee multiplies it by Singleprice.
            row[(int)RationLsmColumns.RATIONLSMN_WASTECOUNT_COLUMN] = item.WasteCount;
            // DisplayType and ComputeType are text that the grid maps through the fixed lists from
            // GetListDictionary.
            row[(int)RationLsmColumns.RATIONLSM_DISPLAYTYPE_COLUMN] = item.DisplayType;
            row[(int)RationLsmColumns.RATIONLSM_COMPUTETYPE_COLUMN] = item.ComputeType;
            return true;
        }

        /// <summary>
        /// Row renderer for the item grid. Column 0 gets the row number and columns 1 to 7 the item
        /// fields in RationInfoColumns order.
        /// </summary>
        public static bool UpdateRationList(ResRationEntity item, Row row)
        {
            row[0] = row.Index;
            row[(int)RationInfoColumns.RATION_CODE_COLUMN] = item.Code;
            row[(int)RationInfoColumns.RATION_NAME_COLUMN] = item.Name;
            row[(int)RationInfoColumns.RATION_UNIT_COLUMN] = item.Unit;
            // Shows the stored base price, which CaculateRationLsmFee rebuilds from the three fees
            // whenever it runs for the selected item.
            row[(int)RationInfoColumns.RATION_BASEPRICE_COLUMN] = item.Baseprice;
            row[(int)RationInfoColumns.RATION_LABORFEE_COLUMN] = item.LaborFee;
            row[(int)RationInfoColumns.RATION_STUFFEE_COLUMN] = item.StuffFee;
            row[(int)RationInfoColumns.RATION_MACHINEFEE_COLUMN] = item.MachineFee;
            
            return true;
        }
        #endregion
        #region  设置GridControl控件各列的内容
        /// <summary>
        /// 设置C1FlexGrid的各列的基本属性信息
        /// </summary>
        /// <returns></returns>
        ///
        public enum RationInfoColumns
        {
            /// <summary>
            /// Values are grid column indexes and must match the order of InitRationListColumn.
            /// Column 0 is the row number, so Code is column 1 and MachineFee is column 7.
            /// </summary>
            RATION_CODE_COLUMN = 1,
            RATION_NAME_COLUMN = 2,
            RATION_UNIT_COLUMN = 3,
            RATION_BASEPRICE_COLUMN = 4,
            RATION_LABORFEE_COLUMN = 5,
            RATION_STUFFEE_COLUMN = 6,
            RATION_MACHINEFEE_COLUMN = 7
        }

        /// <summary>
        /// Builds the item grid columns in the same order as RationInfoColumns. Code, Name and Unit
        /// get fixed widths, and the four money columns are typed decimal with the default width.
        /// </summary>
        public static List<DefineColumn> InitRationListColumn()
        {
            List<DefineColumn> listColumns = new List<DefineColumn>();
            DefineColumn tempColumn = null;

            tempColumn = new DefineColumn();
            tempColumn.Caption = "编码";
            tempColumn.Name = "Code";
            tempColumn.Width = 120;
            listColumns.Add(tempColumn);

            tempColumn = new DefineColumn();
            tempColumn.Caption = "名称";
            tempColumn.Name = "Name";
            tempColumn.Width = 250;
            listColumns.Add(tempColumn);

            tempColumn = new DefineColumn();
            tempColumn.Caption = "单位";
            tempColumn.Name = "Unit";
            tempColumn.Width = 50;
            // Unit choices come from the global unit list. LoadRationList still turns off editing
            // of this column right after binding.
            tempColumn.ComboListValue = GlobalVariables.Instance().GetUnitType();
            listColumns.Add(tempColumn);

            tempColumn = new DefineColumn();
            tempColumn.Caption = "基价";
            tempColumn.Name = "Baseprice";
            tempColumn.DataType = typeof(decimal);
            listColumns.Add(tempColumn);

            tempColumn = new DefineColumn();
            tempColumn.Caption = "人工费";
            tempColumn.Name = "LaborFee";
            tempColumn.DataType = typeof(decimal);
            listColumns.Add(tempColumn);

            tempColumn = new DefineColumn();
            tempColumn.Caption = "材料费";
            tempColumn.Name = "StuffFee";
            tempColumn.DataType = typeof(decimal);
            listColumns.Add(tempColumn);

            tempColumn = new DefineColumn();
            tempColumn.Caption = "机械费";
            tempColumn.Name = "MachineFee";
            tempColumn.DataType = typeof(decimal);
            listColumns.Add(tempColumn);
            return listColumns;
        }

        /// <summary>
        /// Single column for the chapter tree, holding the catalog name as text. It becomes grid
        /// column 1 because column 0 is hidden.
        /// </summary>
        public static List<DefineColumn> InitColumnList()
        {
            List<DefineColumn> listColumns = new List<DefineColumn>();
            DefineColumn tempColumn = null;
            tempColumn = new DefineColumn();
            tempColumn.Caption = "目录名称";
            tempColumn.Name = "CatalogName";
            tempColumn.Width = 150;
            tempColumn.DataType = typeof(string);
            listColumns.Add(tempColumn);
            return listColumns;
        }

        /// <summary>
        /// Column indexes for the component grid, matching the order of InitRationLsmListColumn.
        /// SetC1ControlEditState enables only codes 1, 5 and 7 for editing.
        /// </summary>
        public enum RationLsmColumns
        {
            RATIONLSM_CODE_COLUMN = 1,
            RATIONLSM_NAME_COLUMN = 2,
            RATIONLSM_UNIT_COLUMN = 3,
            RATIONLSM_PRICE_COLUMN = 4,
            RATIONLSMN_WASTECOUNT_COLUMN = 5,
            RATIONLSM_DISPLAYTYPE_COLUMN = 6,
            RATIONLSM_COMPUTETYPE_COLUMN = 7,
        }

        /// <summary>
        /// Builds the seven component columns. Price and quantity are decimal, and type and pricing
        /// mode get fixed value maps.
        /// </summary>
        public static List<DefineColumn> InitRationLsmListColumn()
        {
            List<DefineColumn> listColumns = new List<DefineColumn>();
            DefineColumn tempColumn = null;

            tempColumn = new DefineColumn();
            tempColumn.Caption = "编码";
            tempColumn.Name = "Code";
            tempColumn.Width = 150;
            listColumns.Add(tempColumn);

            tempColumn = new DefineColumn();
            tempColumn.Caption = "名称";
            tempColumn.Name = "Name";
            tempColumn.Width = 250;
            listColumns.Add(tempColumn);

            tempColumn = new DefineColumn();
            tempColumn.Caption = "单位";
            tempColumn.Name = "Unit";
            tempColumn.Width = 50;
            listColumns.Add(tempColumn);

            tempColumn = new DefineColumn();
            tempColumn.Caption = "单价";
            tempColumn.Name = "Singleprice";
            tempColumn.DataType = typeof(decimal);
            listColumns.Add(tempColumn);

            tempColumn = new DefineColumn();
            tempColumn.Caption = "数量";
            tempColumn.Name = "WasteCount";
            tempColumn.DataType = typeof(decimal);
            listColumns.Add(tempColumn);
            
            tempColumn = new DefineColumn();
            tempColumn.Caption = "类别";
            tempColumn.Name = "DisplayType";
            // Limits the type column to the four categories "人工", "材料", "机械" and "配合比".
            tempColumn.DataMapValue = GetListDictionary("lsmType");
            listColumns.Add(tempColumn);

            tempColumn = new DefineColumn();
            tempColumn.Caption = "计价方式";
            tempColumn.Name = "ComputeType";
            // Only rows whose value is "计价" count in CaculateRationLsmFee. "未计价" rows stay in the
            // list but add nothing to the fees.
            tempColumn.DataMapValue = GetListDictionary("ComputeType");
            listColumns.Add(tempColumn);
            return listColumns;
        }

        /// <summary>
        /// Returns a map whose keys equal its values, so the stored text and the shown text are the
        /// same. Any other name returns an empty map.
        /// </summary>
        private static ListDictionary GetListDictionary(string strColName)
        {
            ListDictionary mapList = new ListDictionary();
            if (strColName == "lsmType")
            {
                mapList.Add("人工", "人工");
                mapList.Add("材料", "材料");
                mapList.Add("机械", "机械");
                mapList.Add("配合比", "配合比");
            }
            else if (strColName == "ComputeType")
            {
                mapList.Add("计价", "计价");
                mapList.Add("未计价", "未计价");
            }
            return mapList;
        }

        #endregion
        /// 初始化右边定额列表信息
        public static void LoadRationList(C1FlexGridExtend<ResRationEntity> C1FlexRationList, List<ResRationEntity> rationList)
        {
            // Overload used by DisplayFilter. It binds a plain result list instead of a chapter's
            // root entity, so the grid shows matches from across the library.
            C1FlexRationList.ColumnList = InitRationListColumn();
            // Shows the row-number column that UpdateRationList fills.
            C1FlexRationList.Cols[0].Visible = true;
            C1FlexRationList.InitialContent(rationList);
            // Unit is fixed in the item grid. SetC1ControlEditState later sets editing on columns
            // 1 to 3 again from the read-only state.
            C1FlexRationList.Cols[(int)RationInfoColumns.RATION_UNIT_COLUMN].AllowEditing = false;
        }
        /// 初始化右边定额人材机信息
        public  void LoadRationLsmList(C1FlexGridExtend<ResRationLsm> C1FlexRationLsmList, ResRationEntity rationEntity)
        {
            C1FlexRationLsmList.ColumnList = InitRationLsmListColumn();
            C1FlexRationLsmList.Cols[0].Visible = true;
            // Built on every call, even when a real item is passed.
            ResRationLsm rootEntity = new ResRationLsm(m_libManager);
            // With no item selected, an empty root is bound so the grid is cleared instead of
            // keeping old rows.
            C1FlexRationLsmList.CustomSource = (rationEntity != null) ? rationEntity.RationLsmRoot : rootEntity;
            C1FlexRationLsmList.InitialContent(false);
        }

        //初始化定额树列表
        public static void LoadRationList(C1FlexGridExtend<ResRationEntity> C1FlexRationList, ResRationEntity rationRootEntity)
        {
            // Overload used when a leaf chapter is selected. It binds that chapter's item root
            // entity instead of a list.
            C1FlexRationList.ColumnList = InitRationListColumn();
            C1FlexRationList.Cols[0].Visible = true;
            C1FlexRationList.CustomSource = rationRootEntity;
            C1FlexRationList.InitialContent(false);
            C1FlexRationList.Cols[(int)RationInfoColumns.RATION_UNIT_COLUMN].AllowEditing = false;
        }

        //生成定额目录表
        public static void LoadRationRootChapter(C1FlexGridExtend<ResRationCatalogEntity> C1RationCatalogTree, ResRationCatalogEntity catalogRoot)
        {
            // Binds the library's root catalog and its one-column layout to the tree grid.
            C1RationCatalogTree.CustomSource = catalogRoot;
            C1RationCatalogTree.ColumnList = InitColumnList();
            // Column 0 is hidden in the tree, so the catalog name in column 1 is the only visible
            // column.
            C1RationCatalogTree.Cols[0].Visible = false;
            C1RationCatalogTree.InitialControl(false);
        }

        //核心函数

        public UserControlRationLib(string filePath)                                
        {
            m_sourcefilepath = filePath;
            InitializeComponent();
            base.SetDoubleBuffered(); //设置双缓冲，避免闪烁
            ///定额目录树列表
            m_rationCatalogTree = new C1FlexGridExtend<ResRationCatalogEntity>(false, false, 0);
            this.c1fgRationChapterTree.Visible = false;
            m_rationCatalogTree.Parent = c1fgRationChapterTree.Parent;
            // The grid calls this for each row to render the chapter name and icon.
            m_rationCatalogTree.UpdateDataEvent += UpdateDataTreeNode;
            m_rationCatalogTree.Click += new EventHandler(c1fgRationChapterTree_Click);
            //修改：IsEdit按钮是否可用的理据是依据comm上下文，实际的可编辑状态还依据是否为只读状态，改成 菜单弹出的时候，先设置是否可用的状态
            this.menuRationType.Opening += CombKeyMenuStrip_Opening;
            // Any row change, from the keyboard as well as the mouse, reruns the chapter click
            // logic, so the right side always matches the selected chapter.
            m_rationCatalogTree.AfterRowColChange += Catalog_AfterRowColChange;
            m_rationCatalogTree.AfterEdit += c1fgRationChapterTree_AfterEdit;
            m_rationCatalogTree.AfterCollapse += Catalog_AfterCollapse;

            // 定额列表
            m_c1FlexRationList = new C1FlexGridExtend<ResRationEntity>(false, false, -2);
            // Renders item rows. The grid takes the entity for each row from the bound source.
            m_c1FlexRationList.UpdateDataEvent += UpdateRationList;
            // Freezes the row-number and code columns so they stay visible when scrolling
            // sideways.
            m_c1FlexRationList.Cols.Frozen = 2; //锁定列
            this.m_c1FlexRationList.MouseDown += this.c1fgRationList_MouseDown;
            // StartEdit and AfterEdit work as a pair through m_strOldtext. StartEdit captures the
            // text, and AfterEdit compares against it.
            this.m_c1FlexRationList.AfterEdit += this.c1fgRationList_AfterEdit;
            this.m_c1FlexRationList.Click += new EventHandler(c1fgRationList_Click);
            this.m_c1FlexRationList.StartEdit += c1fgRationList_StartEdit;
            // Moving the item selection reloads the component grid and, in an editable library,
            // recalculates fees.
            this.m_c1FlexRationList.AfterRowColChange += c1FlexRationList_RowColChange;
            this.menuRationItem.Opening += RationCombKeyMenuStrip_Opening;
            this.c1fgRationList.Visible = false;
            // Placed in the same container as the hidden grid, so it fills the upper panel of
            // sptRationLibRight.
            this.m_c1FlexRationList.Parent = c1fgRationList.Parent;

            //定额人材机列表
            m_c1RationlsmList = new C1FlexGridExtend<ResRationLsm>(false, false, -2);
            m_c1RationlsmList.UpdateDataEvent += UpdateRationLsmListNode;
            this.m_c1RationlsmList.MouseDown += this.c1fgRationLsmList_MouseDown;
            this.m_c1RationlsmList.StartEdit += this.c1fgRationLsmList_StartEdit;
            this.m_c1RationlsmList.AfterEdit += this.c1fgRationLsmList_AfterEdit;
            this.contextMenuRationLsm.Opening += LsmCombKeyMenuStrip_Opening;
            this.c1fgRationItemList.Visible = false;
            this.m_c1RationlsmList.Parent = c1fgRationItemList.Parent;


            //为菜单项添加图标
            menuItemAddRation.Image = SystemPath.ImageList1616.Images["16-16-新建.png"];
            menuItemCopy.Image = SystemPath.ImageList1616.Images["16-16-复制.png"];
            menuItemPaste.Image = SystemPath.ImageList1616.Images["16-16-粘贴.png"];
            menuItemDeleteRation.Image = SystemPath.ImageList1616.Images["16-16-删除.png"];

            menuItemAddRationLsm.Image = SystemPath.ImageList1616.Images["16-16-新建.png"];
            menuItemRationLsmCopy.Image = SystemPath.ImageList1616.Images["16-16-复制.png"];
            menuItemRationLsmPaste.Image = SystemPath.ImageList1616.Images["16-16-粘贴.png"];
            menuItemRationLsmDelete.Image = SystemPath.ImageList1616.Images["16-16-删除.png"];

            menuItemAddRationType.Image = SystemPath.ImageList1616.Images["16-16-新增.png"];
            menuItemAddNextLevel.Image = SystemPath.ImageList1616.Images["16-16-新增子级.png"];
            menuItemDelete.Image = SystemPath.ImageList1616.Images["16-16-删除2.png"];

            // 设置右表格的参数
            this.sptRationLibRight.Visible = false;
            this.panelRightTop.Visible = false;
            this.txtRationChapter.Visible = true;
            this.txtRationChapter.Parent = this.sptRationLibFrame.Panel2;

            // Context menus are attached to the extended grids, not the hidden ones. The chapter
            // menu may later be detached by SetRationCatalogMenuState.
            m_c1RationlsmList.ContextMenuStrip = this.contextMenuRationLsm;
            m_rationCatalogTree.ContextMenuStrip = this.menuRationType;
            m_c1FlexRationList.ContextMenuStrip = this.menuRationItem;
        }

        /// <summary>
        /// Load handler. It opens the library if needed, reads its read-only state and fills the
        /// chapter tree, reporting progress on the shared progress bar.
        /// </summary>
        private void UserControlRationLib_Load(object sender, EventArgs e)
        {
            // The library is reopened only when no manager is loaded or it points to a different
            // file. Otherwise the loaded data and its unsaved edits are kept.
            if (m_libManager == null || !CommonFunctions.FilePathEquals(m_libManager.RationLibPath, m_sourcefilepath))
            {
                m_libManager = Model.ResourceModel.RationLibManager.Open(m_sourcefilepath);
            }
            ProgressBarExtend.UpdateStatus(100, 50, " 加载定额库", true);
            // Read-only must be known before the tree loads, because loading selects a chapter and
            // applies the edit state.
            m_isRationLibReadOnly = m_libManager.IsFileReadOnly();
            // Fills the tree and runs the chapter click logic for the initial selection, which
            // also applies the edit state.
            LoadRationRootChapter();  //加载章节目录的树
            ProgressBarExtend.UpdateStatus(100, 100, "显示定额章节", true);
        }

        /// <summary>
        /// Reported to the host to tell whether this library has unsaved changes.
        /// </summary>
        public bool IsModified()
        {
            // Read-only libraries never report changes, even if edit handlers set the flag.
            return !m_isRationLibReadOnly && m_haveEdit;
        }

        /// 清理绑定的释放函数
        /// 
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Subscribes to the global save event only while the window handle exists.
            // OnHandleDestroyed removes it, so a disposed editor is not called back.
            TransferEntity.postSaveEvent += new PostSaveDelegate(SaveRationLibFile);
        }

        /// <summary>
        /// Detaches everything attached in InitializeComponent, the constructor and OnHandleCreated
        /// once the window handle goes away.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Removing a newly built delegate works because delegates compare equal by target and
            // method, so this detaches the one added in OnHandleCreated.
            TransferEntity.postSaveEvent -= new PostSaveDelegate(SaveRationLibFile);
            // Any exception while detaching is caught and ignored, so handle destruction always
            // finishes.
            try
            {
                // These handlers were attached in InitializeComponent and are removed here along
                // with the ones from the constructor.
                this.c1fgRationChapterTree.AfterCollapse -= new RowColEventHandler(this.c1fgRationChapterTree_AfterCollapse);
                this.c1fgRationChapterTree.Click -= this.c1fgRationChapterTree_Click;
                this.rationCode.TextChanged -= this.rationCode_TextChanged;
                this.rationName.TextChanged -= this.rationName_TextChanged;
                this.menuItemAddRationType.Click -= this.menuItemAddRationType_Click;
                this.menuItemAddNextLevel.Click -= this.menuItemAddNextLevel_Click;
                this.menuItemDelete.Click -= this.menuItemDelete_Click;
                this.menuItemAddRation.Click -= this.menuItemAddRation_Click;
                this.menuItemCopy.Click -= this.menuItemCopy_Click;
                this.menuItemPaste.Click -= this.menuItemPaste_Click;
                this.menuItemDeleteRation.Click -= this.menuItemDeleteRation_Click;
                this.menuItemAddRationLsm.Click -= this.menuItemAddRationLsm_Click;
                this.menuItemRationLsmCopy.Click -= this.menuItemRationLsmCopy_Click;
                this.menuItemRationLsmPaste.Click -= this.menuItemRationLsmPaste_Click;
                this.menuItemRationLsmDelete.Click -= this.menuItemRationLsmDelete_Click;
                this.Load -= this.UserControlRationLib_Load;
                m_rationCatalogTree.UpdateDataEvent -= this.UpdateDataTreeNode;
                m_rationCatalogTree.Click -= c1fgRationChapterTree_Click;
                this.menuRationType.Opening -= CombKeyMenuStrip_Opening;
                m_rationCatalogTree.AfterRowColChange -= Catalog_AfterRowColChange;
                m_rationCatalogTree.AfterEdit -= c1fgRationChapterTree_AfterEdit;
                m_rationCatalogTree.AfterCollapse -= Catalog_AfterCollapse;
                m_c1FlexRationList.UpdateDataEvent -= UpdateRationList;
                this.m_c1FlexRationList.MouseDown -= this.c1fgRationList_MouseDown;
                this.m_c1FlexRationList.AfterEdit -= this.c1fgRationList_AfterEdit;
                this.m_c1FlexRationList.Click -= new EventHandler(c1fgRationList_Click);
                this.m_c1FlexRationList.StartEdit -= c1fgRationList_StartEdit;
                this.m_c1FlexRationList.AfterRowColChange -= c1FlexRationList_RowColChange;
                this.menuRationItem.Opening -= RationCombKeyMenuStrip_Opening;
                m_c1RationlsmList.UpdateDataEvent -= UpdateRationLsmListNode;
                this.m_c1RationlsmList.MouseDown -= this.c1fgRationLsmList_MouseDown;
                this.m_c1RationlsmList.StartEdit -= this.c1fgRationLsmList_StartEdit;
                this.m_c1RationlsmList.AfterEdit -= this.c1fgRationLsmList_AfterEdit;
                this.contextMenuRationLsm.Opening -= LsmCombKeyMenuStrip_Opening;
            }
            catch (Exception)
            {
                
            }
        }

        //保存定额库获取
        private void SaveRationLibFile(string filePath)
        {
            if (m_libManager != null && m_haveEdit)
            {
                // Every editor receives the shared save event, so each saves only its own file.
                if (this.m_sourcefilepath != filePath)
                    return;
                // The progress bar is shown and then hidden around the save whether or not it
                // succeeds.
                ProgressBarExtend.Show(true);
                if (m_libManager.Save(filePath))
                {
                    // The modified flag is cleared only after a successful save. A failed save
                    // leaves it set.
                    m_haveEdit = false;
                    PopMessage.PopupMessage(filePath + "保存成功");
                }
                else
                {
                    PopMessage.PopupMessage(filePath + "保存失败");
                }
                ProgressBarExtend.UpdateStatus(100, 100, "保存完成", true);
                ProgressBarExtend.Hide();
            }

        }

        /// <summary>
        /// 将定额库目录的章节备注信息输入excel中。
        /// </summary>
        private void SaveCatalogRemark()
        {
            DataTable columnTable = new DataTable();
            //第一步创建表的列。
            columnTable.Columns.Add("Name", typeof(string));
            columnTable.Columns.Add("Describe", typeof(string));
            // Flattens the whole chapter tree into one list of name and remark rows.
            List<ResRationCatalogEntity> catalogArray =(m_libManager.RootCatalogEntity).GetEnumerator().ToList();
            for (int i = 0; i < catalogArray.Count; i++)
            {
                DataRow newRow = columnTable.NewRow();
                newRow["Name"] = catalogArray[i].CatalogName;
                newRow["Describe"] = catalogArray[i].CatalogRemark;
                columnTable.Rows.Add(newRow);
            }
            DictionaryExtend<string, string> parasTable = new DictionaryExtend<string, string>();
            
            parasTable[ExcelUtil.SOURCE_FILE_KEY] = "c:\\Book1.xls";
            parasTable[ExcelUtil.DESTINATION_FILE_KEY] = "c:\\Book2.xls";
            // The table is written starting at row 0, column 0 of the named sheet, without
            // applying styles.
            parasTable[ExcelUtil.BEGIN_ROW_KEY] = "0";
            parasTable[ExcelUtil.BEGIN_COL_KEY] = "0";
            parasTable[ExcelUtil.SHEET_NAME_KEY] = "Sheet1";
            parasTable[ExcelUtil.SET_STYLE_KEY] = "false";
            ExcelUtil.FillDataTableToExcel(columnTable, parasTable);
        }

        /// <summary>
        /// 从excel表中读取章节备注信息。
        /// </summary>
        private void LoadCatalogremark() {
            DictionaryExtend<string, string> parasTable = new DictionaryExtend<string, string>();
            parasTable[ExcelUtil.BEGIN_ROW_KEY] = "0";
            // Reads up to row 65530 and the column range 0 to 2. The code uses only columns 0 and
            // 1.
            parasTable[ExcelUtil.END_ROW_KEY] = "65530";
            parasTable[ExcelUtil.BEGIN_COL_KEY] = "0";
            parasTable[ExcelUtil.END_COL_KEY] = "2";
            parasTable[ExcelUtil.SHEET_NAME_KEY] = "Sheet1";
            parasTable[ExcelUtil.SOURCE_FILE_KEY] = "c:\\Book2.xls";
            DataTable table=ExcelUtil.GetDataTableFromExcel(parasTable);
            //循环整个定额目录，将章节与备注的结果对应起来
            DictionaryExtend<string, string> map = new DictionaryExtend<string, string>();
            for (int i = 0; i < table.Rows.Count; i++)
            {
                // Column 0 holds the chapter name and column 1 the remark. A later row with the
                // same name overwrites an earlier one.
                string v = table.Rows[i][0].ToString();
                map[v] = table.Rows[i][1].ToString();
            }
          List<ResRationCatalogEntity> catalogArray=(m_libManager.RootCatalogEntity).GetEnumerator().ToList();
            for (int i = 0; i < catalogArray.Count; i++)
            {
                // Remarks are filled only where the chapter has no remark yet and the sheet gives
                // a non-blank one. Existing remarks are never overwritten. The lookup key is the
                // chapter name, so chapters with the same name get the same remark.
                if (map.ContainsKey(catalogArray[i].CatalogName ?? "") && StringExtend.IsBlank(catalogArray[i].CatalogRemark) && StringExtend.IsNotBlank(map[catalogArray[i].CatalogName]) )
                {
                    catalogArray[i].CatalogRemark = map[catalogArray[i].CatalogName];
                }
            }
            // Set even when no remark was filled.
            m_haveEdit = true;
        }

        //返回定额库管理者
        public RationLibManager GetRationLibManager()
        {
            return m_libManager;
        }

        //加载右边的定额树列表及章节说明
        public void LoadRationRootChapter()
        {
            LoadRationRootChapter(m_rationCatalogTree, m_libManager.RootCatalogEntity);
            c1fgRationChapterTree_Click(null, null);
        }


        //展示Filter 
        public void DisplayFilter()
        {
            // The filter searches from the library root, so matches can come from any chapter. It
            // is reloaded on every keystroke in either box.
            String code = this.rationCode.Text.Trim();
            String name = this.rationName.Text.Trim();
            ResRationCatalogEntity entity = m_libManager.RootCatalogEntity;

            List<ResRationEntity> rationList = m_libManager.GetRationList(entity, code, name);
            // Replaces whatever chapter's items were shown with the matches, and the Unit column
            // stays non-editable.
            LoadRationList(m_c1FlexRationList, rationList);
            // Refreshes the component grid for the item now selected among the matches.
            c1fgRationList_Click(null, null);
        }


        /// <summary>
        /// IResourceOwner lookup. It returns the manager only when the given path names the same
        /// file, compared with CommonFunctions.FilePathEquals, and null otherwise.
        /// </summary>
        public object GetResourceByPath(string path)
        {
            if (m_libManager != null && CommonFunctions.FilePathEquals(path, m_libManager.RationLibPath))
            {
                return m_libManager;
            }
            return null;
        }
        
        #region 设置选项菜单的状态
        /// <summary>
        /// 设置底层用户控件的可编辑状态
        /// </summary>
        /// <param name="isRead"></param>
        private void SetControlEdit(bool isRead)
        {
            SetRationCatalogMenuState(isRead);
            SetRationMenuState(isRead);
            SetRationlsmMenuState(isRead);
            SetC1ControlEditState(isRead);
        }

        /// <summary>
        /// The column indexes follow the RationInfoColumns and RationLsmColumns enums. Fee columns
        /// are not listed here, since they are derived values.
        /// </summary>
        private void SetC1ControlEditState(bool isRead)
        {
            m_c1FlexRationList.Cols[1].AllowEditing = !isRead;
            m_c1FlexRationList.Cols[2].AllowEditing = !isRead;
            m_c1FlexRationList.Cols[3].AllowEditing = !isRead;
            // Chapter names are edited in tree column 1.
            m_rationCatalogTree.Cols[1].AllowEditing = !isRead;
            // In the component grid only code (1), quantity (5) and pricing mode (7) can be
            // edited. Name, unit, price and type come from the library entry when the code
            // changes.
            m_c1RationlsmList.Cols[1].AllowEditing = !isRead;
            m_c1RationlsmList.Cols[5].AllowEditing = !isRead;
            m_c1RationlsmList.Cols[7].AllowEditing = !isRead;
        }

        /// <summary>
        /// In read-only mode only Copy stays enabled. Otherwise every item needs a selected item,
        /// and Paste also needs something in slot 10008.
        /// </summary>
        private void SetRationlsmMenuState(bool isRead)
        {
            if (isRead)//如果是只读状态，则新增，删除，粘贴均设置为不可用
            {
                this.menuItemAddRationLsm.Enabled = false;
                this.menuItemRationLsmPaste.Enabled = false;
                this.menuItemRationLsmDelete.Enabled = false;
                this.menuItemRationLsmCopy.Enabled = true;
            }
            else
            {
                //未选定相应的节点时，参数菜单中的所有的项目都应该失效 
                ResRationEntity selectitem = m_c1FlexRationList.GetSelectItem();
                bool mAvailable = !(null == selectitem);
                menuItemAddRationLsm.Enabled = mAvailable;
                menuItemRationLsmCopy.Enabled = mAvailable;
                menuItemRationLsmPaste.Enabled = mAvailable;
                menuItemRationLsmDelete.Enabled = mAvailable;
                if (mAvailable)
                {
                    // Paste needs the component storage to hold at least one entry.
                    Base.BaseData.DataStorageItem storage =DataStorageManage.GetDataStorage(DataStorageManage.STORE_RATIONLSM);
                    menuItemRationLsmPaste.Enabled = storage != null && storage.Storages.GetCount() > 0;
                }
            }
        }

        /// <summary>
        /// Item add, delete and copy need a selected leaf chapter. Paste depends only on the
        /// clipboard slot 10007 having content.
        /// </summary>
        private void SetRationMenuState(bool isRead)
        {
            if (isRead)
            {
                this.menuItemAddRation.Enabled = false;
                this.menuItemDeleteRation.Enabled = false;
                this.menuItemPaste.Enabled = false;
                this.menuItemCopy.Enabled = true;
            }
            else
            {
                DataStorageItem storage = DataStorageManage.GetDataStorage(DataStorageManage.STORE_RATION);
                // Items may only be added, deleted or copied while a leaf chapter is selected,
                // since only leaf chapters show an item grid.
                ResRationCatalogEntity selectItem = m_rationCatalogTree.GetSelectItem();
                bool mAvailable = (selectItem != null && selectItem.IsLeaf());
                menuItemAddRation.Enabled = mAvailable;
                menuItemPaste.Enabled = storage != null && storage.Storages.GetCount() > 0;
                menuItemDeleteRation.Enabled = mAvailable;
                menuItemCopy.Enabled = mAvailable;
            }
        }

        /// <summary>
        /// A read-only library gets no chapter menu at all. A sub-level can be added under a leaf
        /// only while that leaf has no items, so items never sit on a chapter that also has
        /// sub-chapters.
        /// </summary>
        private void SetRationCatalogMenuState(bool isRead)
        {
            if (isRead)
            {
                // With no menu attached, a right-click on the tree shows nothing.
                this.m_rationCatalogTree.ContextMenuStrip = null;
            }
            else
            {
                this.m_rationCatalogTree.ContextMenuStrip = menuRationType;
                menuItemAddRationType.Enabled = true;
                ResRationCatalogEntity selectitem = m_rationCatalogTree.GetSelectItem();
                if (selectitem != null && selectitem.IsLeaf())
                {
                    // A leaf whose item root has no children has no items, so a sub-chapter can go
                    // under it. For example, a leaf holding 3 items disables "新增下级".
                    menuItemAddNextLevel.Enabled = (selectitem.RationRoot.Children.Count == 0);
                }
                else
                {
                    // A non-leaf chapter can take more sub-chapters. With no selection the item is
                    // disabled.
                    menuItemAddNextLevel.Enabled = !(null == selectitem);
                }
                menuItemDelete.Enabled = !(null == selectitem);
            }
        }
        #endregion

        //局部函数
        #region 定额库添加人材机的核心
        ///人材机转换成定额里的人材机
        private ResRationLsm ChangeLsmToRationLsm(ResLSMEntity lsmEntity)
        {
            // Converts a library resource into an item component. New components always start as
            // priced ("计价"). The quantity comes from the resource's LsmMachineCount.
            return new ResRationLsm(m_libManager)
            {
                Code = lsmEntity.Code, Name = lsmEntity.Name, Unit = lsmEntity.Unit,
                Singleprice = lsmEntity.Singleprice, LsmAssistMaterialList = lsmEntity.LsmAssistMaterialList,
                LsmType = lsmEntity.LsmType, DisplayType = lsmEntity.LabourStuffType,
                WasteCount = lsmEntity.LsmMachineCount, ComputeType = "计价"
            };
        }

        /// <summary>
        /// Opens the resource library as a modal dialog. Each resource picked there is added to the
        /// selected item through SelectLsmItemEventImpl.
        /// </summary>
        private void ShowLsmForm()
        {
           // The resource dialog gets this library's manager, so it lists this library's
           // resources.
           UserControlLabourStuffMachineLib userControl = new UserControlLabourStuffMachineLib(m_libManager);
            userControl.Dock = DockStyle.Fill;
            BaseC1From newForm = new BaseC1From();
            newForm.Text = "添加【人材机】";
            newForm.Controls.Add(userControl);
            newForm.ShowInTaskbar = false;
            newForm.Icon = SystemPath.FormIcon;
            newForm.Size = new Size(800, 600);
            newForm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            newForm.MinimizeBox = false;
            newForm.MaximizeBox = false;
            newForm.StartPosition = FormStartPosition.CenterScreen;
            // The handler is attached only for the life of the modal dialog. It is removed after
            // ShowDialog returns so the dialog control holds no reference to this editor.
            userControl.SelectLsmItemEvent += new SelectLsmItemDelegate(SelectLsmItemEventImpl);
            // ShowDialog blocks until the dialog closes. Picks arrive through
            // SelectLsmItemEventImpl while it is open, and each pick is added immediately.
            newForm.ShowDialog();
            userControl.SelectLsmItemEvent -= new SelectLsmItemDelegate(SelectLsmItemEventImpl);
        }

        /// <summary>
        /// Handler for one pick in the resource dialog. It converts the resource, rejects a
        /// duplicate code in the selected item, inserts it into the component grid and recalculates
        /// fees.
        /// </summary>
        public void SelectLsmItemEventImpl(object LsmData)
        {
            // The modified flag is set before any check, so even a rejected pick marks the library
            // as modified.
            m_haveEdit = true;
            ResLSMEntity item = (ResLSMEntity)LsmData;
            if (null == item)
                return;
            ResRationLsm child = ChangeLsmToRationLsm(item);
            if (null == child) return;
            // A component code may appear only once per item.
            if (CheckPasteRationlsmItemExit(child.Code))
            {
                PopMessage.PopupMessage("存在相同的材机编码,不能新增！");
                return;
            }
            // Fees are recalculated only when the insertion succeeds.
            if (m_c1RationlsmList.InsertItem(child, true))
            {
                CaculateRationLsmFee();
            }
        }
        #endregion



        //显示章节说明的具体内容
        private void ShowChapterContent(string chapterContent)
        {
            this.txtRationChapter.Text = chapterContent;
            this.txtRationChapter.Visible = true;
            this.txtRationChapter.Parent = this.sptRationLibFrame.Panel2;
            this.sptRationLibRight.Visible = false;
            this.panelRightTop.Visible = false;
        }

        //显示定额最后一级目录的备注信息。
        private void ShowLastChildCatalogRemark(string chapterContent) {
            rationTextBox.Text = chapterContent;
        }
        /// <summary>
        /// 控制定额中的界面元素是否可视
        /// </summary>
        public void SetControlVisible()
        {
            this.txtRationChapter.Visible = false;
            this.txtRationChapter.Text = "";
            this.sptRationLibRight.Visible = true;
            this.panelRightTop.Visible = true;
            // Clearing non-empty filter text fires TextChanged and so DisplayFilter. The chapter
            // click therefore calls this before binding the chapter's items, or the filter's
            // library-wide list would replace them.
            this.rationCode.Text = "";
            this.rationName.Text = "";
        }

        /// <summary>
        /// Handler of the hidden tree grid. It swaps the node icon through C1FlexGridHelper using
        /// imgList, and skips negative rows.
        /// </summary>
        private void c1fgRationChapterTree_AfterCollapse(object sender, RowColEventArgs e)
        {
            if (e.Row < 0) return;
            C1FlexGrid flexGrid = sender as C1FlexGrid;
            C1FlexGridHelper.ChangeImage(flexGrid, e.Row, e.Col, this.imgList);
        }

        /// <summary>
        /// Every selection change in the item grid reloads the component grid. In an editable
        /// library it also purges unknown components and recalculates fees. Merely selecting an
        /// item can therefore change its stored fees.
        /// </summary>
        private void c1fgRationList_Click(object sender, EventArgs e)
        {
            // 实时显示定额人材机数据
            ResRationEntity selNode = m_c1FlexRationList.GetSelectItem();
            // Rebinds the component grid to the selected item's components, or to an empty root
            // when no item is selected.
            this.LoadRationLsmList(m_c1RationlsmList, selNode);
            // A read-only library is shown as stored, with no cleanup or recalculation.
            if(m_isRationLibReadOnly) return;
            // Cleanup runs before the fee calculation, so removed components no longer count
            // toward the fees.
            ClearUnKownLsmItem();
            CaculateRationLsmFee();
        }

        /// <summary>
        /// Row changes in the item grid go through the same path as clicks.
        /// </summary>
        private void c1FlexRationList_RowColChange(object sender, EventArgs e)
        {
            c1fgRationList_Click(null, null);
        }

        /// <summary>
        /// Repaints the tree so UpdateDataTreeNode shows the closed icon on the collapsed node.
        /// Negative rows are ignored.
        /// </summary>
        private void Catalog_AfterCollapse(object sender, RowColEventArgs e)
        {
            if (e.Row < 0) return;
            m_rationCatalogTree.Update(false);
        }

        /// <summary>
        /// A leaf chapter shows its items and puts its remark in the bottom tab. A non-leaf chapter
        /// shows its remark full-width instead of the grids. No selection clears both text areas.
        /// </summary>
        private void c1fgRationChapterTree_Click(object sender, EventArgs e)
        {
            // Applies menu and column edit states before the view changes, using the new
            // selection.
            this.SetControlEdit(m_isRationLibReadOnly);
            ResRationCatalogEntity selNode = m_rationCatalogTree.GetSelectItem();
            if (selNode == null)
            {
                ShowChapterContent("");
                ShowLastChildCatalogRemark("");
            }
            else if (selNode.IsLeaf())
            {
                this.SetControlVisible();
                // Binds the leaf's item root, which replaces any filter result shown before.
                LoadRationList(m_c1FlexRationList, selNode.RationRoot);
                // Loads components for whichever item row is selected after rebinding.
                c1fgRationList_Click(null, null);
                ShowLastChildCatalogRemark(selNode.CatalogRemark);
            }
            else //说明加载的是章节说明
            {
                ShowChapterContent(selNode.CatalogRemark);
            }
        }

        /// <summary>
        /// Row change in the chapter tree. It restores the context menu for editable libraries and
        /// then updates the right side like a click.
        /// </summary>
        private void Catalog_AfterRowColChange(object sender, System.EventArgs e)
        {
            // The chapter menu is re-attached after every row change, because
            // SetRationCatalogMenuState can set it to null.
            this.m_rationCatalogTree.ContextMenuStrip = (!m_isRationLibReadOnly ? menuRationType : null);
            c1fgRationChapterTree_Click(null, null);
        }

        /// <summary>
        /// The three Opening handlers all refresh every enabled state right before their menu
        /// appears, so it reflects the current selection and clipboard.
        /// </summary>
        private void CombKeyMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // 设置 IsRead 相关状态
            this.SetControlEdit(m_isRationLibReadOnly);
        }

        private void LsmCombKeyMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // 设置 IsRead 相关状态
            this.SetControlEdit(m_isRationLibReadOnly);
        }
        private void RationCombKeyMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // 设置 IsRead 相关状态
            this.SetControlEdit(m_isRationLibReadOnly);
        }
        //修改定额目录里的值
        private void c1fgRationChapterTree_AfterEdit(object sender, RowColEventArgs e)
        {
            m_haveEdit = true;
            ResRationCatalogEntity selNode = m_rationCatalogTree.GetSelectItem();
            if (null == selNode) return;
            // Reads the text the grid now shows in the edited cell.
            string strText = m_rationCatalogTree.GetDataDisplay(e.Row, e.Col);
            // A blank chapter name is refused and the grid is refreshed to show the old name.
            if (StringExtend.IsBlank(strText))
            {
                PopMessage.PopupMessage("输入的目录名称不能为空");
                m_rationCatalogTree.Update(false);
            }
           else selNode.CatalogName = strText;
        }

        //定额列表中的值发生了的鼠标点击事件
        private void c1fgRationList_MouseDown(object sender, System.EventArgs e)
        {
            this.SetControlEdit(m_isRationLibReadOnly);
            c1fgRationList_Click(null, null);
        }

        //修改定额列表里的值
        private void c1fgRationList_AfterEdit(object sender, RowColEventArgs e)
        {
            // The modified flag is set even when the edit turns out to be a no-op or is rejected.
            m_haveEdit = true;
            // The grid has already taken the typed text, which is read back here as display text.
            string strNewText = m_c1FlexRationList.GetDataDisplay(e.Row, e.Col);
            // m_strOldtext is captured in the StartEdit handlers. If the text is unchanged, the
            // grid is only refreshed and no model setter runs.
            if (strNewText.Equals(m_strOldtext))
            {
                m_c1FlexRationList.Update(false);
                return;
            }
            // Item codes must be unique across the whole library, not just the current chapter.
            if (e.Col == ((int)RationInfoColumns.RATION_CODE_COLUMN))
            {
                // The edited item still holds its old code in the model at this point, because
                // SetItemText has not run yet.
                if (CheckPasteRationItemExit(strNewText))
                {
                    PopMessage.PopupMessage("存在相同的定额编码！");
                    m_c1FlexRationList.Update(false);
                    return;
                }
            }
            // On failure the grid is repainted from the model, which discards the typed value.
            if (!m_c1FlexRationList.SetItemText(strNewText, e.Col))
            {
                PopMessage.PopupMessage("修改单元格的值没有成功！");
                m_c1FlexRationList.Update(false);
            }
        }

        //修改定额的人材机里的值
        private void c1fgRationLsmList_AfterEdit(object sender, RowColEventArgs e)
        {
            m_haveEdit = true;
            string strNewText = m_c1RationlsmList.GetDataDisplay(e.Row, e.Col);
            if (strNewText.Equals(m_strOldtext))
            {
                m_c1RationlsmList.Update(false);
                return;
            }
            //如果修改的是编码
            if (e.Col == ((int)RationLsmColumns.RATIONLSM_CODE_COLUMN))
            {
                // A new code must name a resource in the library. An unknown code is refused and
                // the grid shows the old value again.
                ResLSMEntity lsmEntity = m_libManager.GetLsmEntity(strNewText);
                if (null == lsmEntity)
                {
                    PopMessage.PopupMessage("当前输入的材机编码不存在！");
                    m_c1RationlsmList.Update(false);
                    return;
                }
                // Runs after the existence check. A code already present among the item's
                // components is rejected.
                if (CheckPasteRationlsmItemExit(strNewText))
                {
                    PopMessage.PopupMessage("存在相同的材机编码！");
                    m_c1RationlsmList.Update(false);
                    return;
                }
                // The replacement takes name, unit, price and type from the resource, its quantity
                // from LsmMachineCount and the pricing mode "计价". Any quantity or mode set on the
                // old component is lost.
                ResRationLsm child = ChangeLsmToRationLsm(lsmEntity);
                if (!m_c1RationlsmList.ReplaceItem(child))
                {
                    PopMessage.PopupMessage("替换人材机失败");
                    m_c1RationlsmList.Update(false);
                   return;
                }
                CaculateRationLsmFee();
                    return;
            }

            // Other columns are written through. Fees are recalculated even when the write fails,
            // so they always reflect the model.
            if (!m_c1RationlsmList.SetItemText(strNewText, e.Col))
            {
                PopMessage.PopupMessage("修改单元格的值发生异常！");
                m_c1RationlsmList.Update(false);
            }
            CaculateRationLsmFee();
        }

        /// <summary>
        /// Captures the cell's text before editing so the item AfterEdit can detect an unchanged
        /// value.
        /// </summary>
        private void c1fgRationList_StartEdit(object sender, RowColEventArgs e)
        {
            m_strOldtext = m_c1FlexRationList.GetDataDisplay(e.Row, e.Col);
        }

        /// <summary>
        /// Same capture for the component grid. It shares m_strOldtext with the item grid, since
        /// only one edit is active at a time.
        /// </summary>
        private void c1fgRationLsmList_StartEdit(object sender, RowColEventArgs e)
        {
            m_strOldtext = m_c1RationlsmList.GetDataDisplay(e.Row, e.Col);
        }
        //定额人材机列表中的值发生了的鼠标点击事件
        private void c1fgRationLsmList_MouseDown(object sender, System.EventArgs e)
        {
            this.SetControlEdit(m_isRationLibReadOnly);
        }

        //新增定额目录
        private void menuItemAddRationType_Click(object sender, EventArgs e)
        {
            ResRationCatalogEntity newEntity = new ResRationCatalogEntity();
            newEntity.CatalogName = "补充定额";
            if (!m_rationCatalogTree.InsertItem(newEntity, true))
            {
                PopMessage.PopupMessage("新建目录失败！");
            }
            m_haveEdit = true;
        }
        //新增下级目录
        private void menuItemAddNextLevel_Click(object sender, EventArgs e)
        {
            m_haveEdit = true;
            ResRationCatalogEntity newEntity = new ResRationCatalogEntity();
            newEntity.CatalogName = "子目录";
            if (!m_rationCatalogTree.InsertChildItem(newEntity, true))
            {
                PopMessage.PopupMessage("新建下级目录失败！");
            }
        }
        //删除定额目录或章节
        private void menuItemDelete_Click(object sender, EventArgs e)
        {
            if (m_rationCatalogTree.DeleteItems(true, false))
            {
                m_haveEdit = true;
            }
        }
        //新增定额
        private void menuItemAddRation_Click(object sender, EventArgs e)
        {
            // The placeholder code goes through CheckCodeString, so a second new item becomes
            // "请输入定额编码-1" and so on.
            ResRationEntity ration = new ResRationEntity();
            ration.Code = "请输入定额编码";
            string strCode = ration.Code;
            CheckCodeString(ref strCode);
            ration.Code = strCode;
            // The result of InsertItem is not checked. The component grid below is rebound to the
            // new item either way.
            m_c1FlexRationList.InsertItem(ration, true);
            // Shows the new item's empty component list right away, without waiting for a
            // selection event.
            LoadRationLsmList(m_c1RationlsmList,ration);
            m_haveEdit = true;
        }
        //定额复制
        private void menuItemCopy_Click(object sender, EventArgs e)
        {
            // Storage slot 10007 holds copied items and 10008 copied components. The menu-state
            // methods read the same slots to decide whether Paste is enabled.
            DataStorageItem storage = DataStorageManage.GetDataStorage(DataStorageManage.STORE_RATION);
            // Copy replaces the previous clipboard contents rather than adding to them.
            storage.Storages.RemoveAll();
            foreach (var row in m_c1FlexRationList.VisableSelected)
            {
                ResRationEntity data = ((row.UserData as ResRationEntity).Clone() as ResRationEntity);
                // Copies are detached from their parent so a later paste can place them under
                // another chapter.
                data.Parent = null;
                // Entries are keyed by each copy's StorageGuid.
                storage.Storages.AddData(data.StorageGuid, data);
            }
           
        }
        //定额粘贴
        private void menuItemPaste_Click(object sender, EventArgs e)
        {
            DataStorageItem storage = DataStorageManage.GetDataStorage(DataStorageManage.STORE_RATION);
            // The stored entities are cloned again on paste, so the clipboard stays reusable for
            // repeated pastes. Each copy gets a fresh code via CheckCodeString so codes stay
            // unique.
            for (int i = 0; i < storage.Storages.GetCount(); i++)
            {
                ResRationEntity entity = (ResRationEntity)storage.Storages.GetDataAt(i).ItemData;
                if (null == entity) continue;
                string rationCode = entity.Code;
                if (StringExtend.IsBlank(rationCode))
                {
                    // A blank code aborts the rest of the paste. Items pasted before it remain in
                    // place.
                    PopMessage.PopupMessage("当前粘贴的定额编码为空，请输入编码");
                    return;
                }
                CheckCodeString(ref rationCode);
                ResRationEntity copyItem = (ResRationEntity)entity.Clone();
                copyItem.Code = rationCode;
                // PastItem places the copy in the grid's bound source.
                m_c1FlexRationList.PastItem(copyItem);
                m_haveEdit = true;
                // Recalculates only the currently selected item, whichever that is after PastItem.
                CaculateRationLsmFee();
            }

            // Reloads components and reruns cleanup and fee calculation for the selection after
            // pasting.
            c1fgRationList_Click(null, null);
            m_haveEdit = true;
        }
        //删除定额
        private void menuItemDeleteRation_Click(object sender, EventArgs e)
        {
            if (m_c1FlexRationList.DeleteItems(true, false))
            {
                m_haveEdit = true;
            }
        }

        //新增定额人材机
        private void menuItemAddRationLsm_Click(object sender, EventArgs e)
        {
            ShowLsmForm();
        }
        //定额人材机复制
        private void menuItemRationLsmCopy_Click(object sender, EventArgs e)
        {
            DataStorageItem storage = DataStorageManage.GetDataStorage(DataStorageManage.STORE_RATIONLSM);
            storage.Storages.RemoveAll();
            foreach (var row in m_c1RationlsmList.VisableSelected)
            {
                ResRationLsm data = ( (row.UserData as ResRationLsm).Clone() as ResRationLsm);
                data.Parent = null;
                storage.Storages.AddData(data.StorageGuid, data);
            }
        }
        //定额人材机粘贴 
        private void menuItemRationLsmPaste_Click(object sender, EventArgs e)
        {
            DataStorageItem storage = DataStorageManage.GetDataStorage(DataStorageManage.STORE_RATIONLSM);
            for (int i = 0; i < storage.Storages.GetCount(); i++)
            {
                ResRationLsm entity = (ResRationLsm)storage.Storages.GetDataAt(i).ItemData;
                if (null == entity) continue;
                if (StringExtend.IsBlank(entity.Code))
                {
                    PopMessage.PopupMessage("当前粘贴的人材机编码为空，请输入编码");
                    return;
                }
                // A duplicate component code stops the whole paste at that entry. Earlier entries
                // are already inserted.
                if (CheckPasteRationlsmItemExit(entity.Code))
                {
                    PopMessage.PopupMessage("存在相同的人材机，不能粘贴");
                    return;
                }
                ResRationLsm copyItem = (ResRationLsm)entity.Clone();
                // Detached again before PastItem, so the copy is not tied to any parent when it is
                // inserted.
                copyItem.Parent = null;
                m_c1RationlsmList.PastItem(copyItem);
                m_haveEdit = true;
                CaculateRationLsmFee();
            }
            m_haveEdit = true;
        }
        //删除定额人材机
        private void menuItemRationLsmDelete_Click(object sender, EventArgs e)
        {
            if (m_c1RationlsmList.DeleteItems(true, false))
            {
                CaculateRationLsmFee();
                m_haveEdit = true;
            }
        }

        //检查定额的编码字符串
        private void CheckCodeString(ref string strCode)
        {
            // Keeps changing the code until no item anywhere in the library uses it, compared
            // trimmed and case-insensitively. With at most one '-' a suffix "-1" is appended: "A"
            // becomes "A-1". With two or more dashes the text after the last '-' is read as a
            // number and increased: "A-1-1" becomes "A-1-2". "A-1" exists, so it becomes "A-1-1"
            // on the next pass and then keeps counting up.
            while (CheckPasteRationItemExit(strCode))
            {
                string[] tempArray= strCode.Split('-');
                // The segment count is the dash count plus one. For example, "A-B" has two
                // segments and so becomes "A-B-1".
                if (tempArray.Count()<= 2)
                {
                    // Appends "-" and then the integer 1, so "A" becomes "A-1".
                    strCode = strCode + "-";
                    strCode = strCode + 1;
                }
                else
                {
                    int colSub = strCode.LastIndexOf("-");
                    // Assumes the last segment parses as a number. What a non-numeric segment
                    // yields depends on CommonFunctions.ToDecimal.
                    decimal prefixNumber = CommonFunctions.ToDecimal(strCode.Substring(colSub + 1, strCode.Length - colSub - 1));
                    // Keeps everything up to and including the last '-', then appends the
                    // increased number. "X-1-4" becomes "X-1-5".
                    strCode = strCode.Substring(0, colSub + 1);
                    strCode = strCode + (++prefixNumber);
                }
            }
        }

        //检查单位定额库中是否存在相同的定额编码
        private bool CheckPasteRationItemExit(string strCode)
        {
            if (null == m_libManager) return false;
            List<ResRationEntity> temp = m_libManager.GetAllRationList;
            foreach (ResRationEntity entity in temp)
            {
                // Codes match ignoring surrounding spaces and letter case, so "a01 " clashes with
                // "A01".
                if (entity.Code.Trim().ToUpper() == strCode.Trim().ToUpper())
                    return true;
            }
            return false;
        }

        //检查定额人材机列表中是否存在相同的材机编码
        private bool CheckPasteRationlsmItemExit(String strLsmCode)
        {
            ResRationEntity local = m_c1FlexRationList.GetSelectItem();
            if (null == local)
                return false;
            // Only the components of the item selected in the item grid are checked. This is why
            // component add and paste act on that selected item.
            foreach (ResRationLsm child in local.RationLsmRoot.Children)
            {
                if (child.Code.Trim().ToUpper() == strLsmCode.Trim().ToUpper())
                    return true;
            }
            return false;
        }

        //清理定额人材机中不存在的项目
        private void ClearUnKownLsmItem()
        {
            // Keeps read-only libraries unchanged even if this method is reached another way.
            if (m_isRationLibReadOnly) return;
            ResRationEntity local = m_c1FlexRationList.GetSelectItem();
            if (null == local)
                return;

            ResRationLsm lsmRoot = local.RationLsmRoot;
            if (null == lsmRoot)
                return ;
            // Walks backwards so RemoveAt does not shift the indexes still to be visited. A
            // component is dropped when its code is no longer in the library's resource
            // dictionary.
            for (int i = lsmRoot.Children.Count - 1; i >= 0; i--)
            {
                if (!m_libManager.LsmEntityDictionary.ContainsKey((lsmRoot.Children)[i].Code))
                    lsmRoot.Children.RemoveAt(i);
            }
            // The grid still holds rows for the removed children, so it is rebuilt from the
            // source.
            m_c1RationlsmList.Populate(false, false);
        }

        #region 定额过滤
        /// <summary>
        /// Filter handlers. Each keystroke reruns DisplayFilter, and so does clearing the boxes in
        /// SetControlVisible.
        /// </summary>
        private void rationCode_TextChanged(object sender, EventArgs e)
        {
            this.DisplayFilter();
        }

        private void rationName_TextChanged(object sender, EventArgs e)
        {
            this.DisplayFilter();
        }
        #endregion

        #region  计算主材费用
        /// <summary>
        /// Recalculates the fees of the item selected in the item grid from its components. It does
        /// nothing when no item is selected. It must run after every change to the component list,
        /// or the stored fees fall out of step.
        /// </summary>
        private void CaculateRationLsmFee()
        {
            ResRationEntity ration = m_c1FlexRationList.GetSelectItem();
            if (null == ration) return;
            List<ResRationLsm> lsmList = ration.RationLsmRoot.Children;
            decimal laborFee = 0;
            decimal stuffFee = 0;
            decimal machineFee = 0;
            decimal totalFee = 0;
            // Sum of the "%" rows in a group, used as a percentage surcharge on that group's other
            // priced rows.
            decimal ratioFee = 0;
            //计算人工费
            totalFee = lsmList.Where(p => (p.ComputeType == "计价" && p.LsmType == DefineEnum.LsmType.LABOR && p.Unit != "%")).Sum(p => p.WasteCount * p.Singleprice);
            ratioFee = lsmList.Where(p => (p.ComputeType == "计价" && p.LsmType == DefineEnum.LsmType.LABOR && p.Unit == "%")).Sum(p => p.WasteCount * p.Singleprice);
            laborFee = totalFee * (1 + ratioFee / 100);
            //计算材料费
            totalFee = lsmList.Where(p => (p.ComputeType == "计价" && (p.LsmType == DefineEnum.LsmType.STURFF || p.LsmType == DefineEnum.LsmType.MIXTURERATIO) && p.Unit != "%" )).Sum(p => p.WasteCount * p.Singleprice);
            ratioFee = lsmList.Where(p => (p.ComputeType == "计价" && (p.LsmType == DefineEnum.LsmType.STURFF || p.LsmType == DefineEnum.LsmType.MIXTURERATIO)  && p.Unit == "%")).Sum(p => p.WasteCount * p.Singleprice);
            stuffFee = totalFee * (1 + ratioFee / 100);
            //计算机械费
            totalFee = lsmList.Where(p => (p.ComputeType == "计价" && (p.LsmType == DefineEnum.LsmType.MACHINE && p.Unit != "%") )).Sum(p => p.WasteCount * p.Singleprice);
            ratioFee = lsmList.Where(p => (p.ComputeType == "计价" && (p.LsmType == DefineEnum.LsmType.MACHINE && p.Unit == "%") )).Sum(p => p.WasteCount * p.Singleprice);
            machineFee = totalFee * (1 + ratioFee / 100);
            ration.LaborFee = laborFee;
            ration.StuffFee = stuffFee;
            ration.MachineFee = machineFee;
            // Base price is always rebuilt as the sum of the three fees. Any value typed into the
            // base price column is overwritten on the next recalculation.
            ration.Baseprice = ration.LaborFee + ration.StuffFee + ration.MachineFee;
            // Refreshes the item grid so the new fees show. The component grid is not repainted
            // here.
            m_c1FlexRationList.Update(false);

        }
        #endregion

        #region 定额备注信息
        /// <summary>
        ///定额保存指定目录的备注。
        /// </summary>
        private void rationTextBox_TextChanged(object sender, EventArgs e)
        {
            ResRationCatalogEntity selNode = m_rationCatalogTree.GetSelectItem();
            if (selNode == null)
            {
            }
            else
            {
                m_haveEdit = true;
                // Editing the remark writes to whichever chapter is selected when the text
                // changes. ShowLastChildCatalogRemark assigns the text when a chapter is selected,
                // which runs this handler and sets the modified flag.
                selNode.CatalogRemark = this.rationTextBox.Text.ToString();
            }
        }
        #endregion

        #region Designer generated code

        /// <summary>
        /// Container created in InitializeComponent that owns the image list and the three context
        /// menus.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the container and its components before the base disposal when called with
        /// disposing set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlRationLib));
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.sptRationLibFrame = new System.Windows.Forms.SplitContainer();
            this.c1fgRationChapterTree = new Base.CustomControls.C0FlexGridExtend();
            this.sptRationLibRight = new System.Windows.Forms.SplitContainer();
            this.c1fgRationList = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.txtRationChapter = new System.Windows.Forms.RichTextBox();
            this.panelRightTop = new System.Windows.Forms.Panel();
            this.lbRationCode = new System.Windows.Forms.Label();
            this.rationCode = new System.Windows.Forms.TextBox();
            this.lbRationName = new System.Windows.Forms.Label();
            this.rationName = new System.Windows.Forms.TextBox();
            this.menuRationType = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemAddRationType = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemAddNextLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRationItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemAddRation = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.tssUpDown = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemDeleteRation = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuRationLsm = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemAddRationLsm = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemRationLsmCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRationLsmPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemRationLsmDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.c1DockingTabDetais = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPageQuarterlyPrice = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPageRelationRation = new C1.Win.C1Command.C1DockingTabPage();
            this.c1fgRationItemList = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.rationTextBox = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.sptRationLibFrame)).BeginInit();
            this.sptRationLibFrame.Panel1.SuspendLayout();
            this.sptRationLibFrame.Panel2.SuspendLayout();
            this.sptRationLibFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1fgRationChapterTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sptRationLibRight)).BeginInit();
            this.sptRationLibRight.Panel1.SuspendLayout();
            this.sptRationLibRight.Panel2.SuspendLayout();
            this.sptRationLibRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1fgRationList)).BeginInit();
            this.panelRightTop.SuspendLayout();
            this.menuRationType.SuspendLayout();
            this.menuRationItem.SuspendLayout();
            this.contextMenuRationLsm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabDetais)).BeginInit();
            this.c1DockingTabDetais.SuspendLayout();
            this.c1DockingTabPageQuarterlyPrice.SuspendLayout();
            this.c1DockingTabPageRelationRation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1fgRationItemList)).BeginInit();
            this.SuspendLayout();          
            // 
            // imgList
            // 
            this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList.Images.SetKeyName(0, "leaf.gif");
            this.imgList.Images.SetKeyName(1, "fold.gif");
            this.imgList.Images.SetKeyName(2, "unfold.gif");
            // 
            // sptRationLibFrame
            // 
            this.sptRationLibFrame.BackColor = System.Drawing.Color.Transparent;
            this.sptRationLibFrame.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptRationLibFrame.Location = new System.Drawing.Point(0, 0);
            this.sptRationLibFrame.Name = "sptRationLibFrame";
            // 
            // sptRationLibFrame.Panel1
            // 
            this.sptRationLibFrame.Panel1.Controls.Add(this.c1fgRationChapterTree);
            // 
            // sptRationLibFrame.Panel2
            // 
            this.sptRationLibFrame.Panel2.Controls.Add(this.sptRationLibRight);
            this.sptRationLibFrame.Panel2.Controls.Add(this.panelRightTop);
            this.sptRationLibFrame.Size = new System.Drawing.Size(1032, 762);
            this.sptRationLibFrame.SplitterDistance = 211;
            this.sptRationLibFrame.TabIndex = 2;
            // 
            // c1fgRationChapterTree
            // 
            this.c1fgRationChapterTree.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1fgRationChapterTree.BackColor = System.Drawing.Color.White;
            this.c1fgRationChapterTree.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1fgRationChapterTree.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:28;AllowSorting:False;Visible:False;AllowEditing:Fa" +
    "lse;}\t1{AllowSorting:False;Visible:False;AllowDragging:False;AllowEditing:False;" +
    "}\t";
            this.c1fgRationChapterTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1fgRationChapterTree.ExtendLastCol = true;
            this.c1fgRationChapterTree.Font = new System.Drawing.Font("宋体", 9F);
            this.c1fgRationChapterTree.Location = new System.Drawing.Point(0, 0);
            this.c1fgRationChapterTree.Name = "c1fgRationChapterTree";
            this.c1fgRationChapterTree.Rows.Count = 1;
            this.c1fgRationChapterTree.Rows.DefaultSize = 20;
            this.c1fgRationChapterTree.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1fgRationChapterTree.ShowCellLabels = true;
            this.c1fgRationChapterTree.Size = new System.Drawing.Size(211, 762);
            this.c1fgRationChapterTree.StyleInfo = resources.GetString("c1fgRationChapterTree.StyleInfo");
            this.c1fgRationChapterTree.TabIndex = 1;
            this.c1fgRationChapterTree.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1fgRationChapterTree_AfterCollapse);
            this.c1fgRationChapterTree.Click += new System.EventHandler(this.c1fgRationChapterTree_Click);
            // 
            // sptRationLibRight
            // 
            this.sptRationLibRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptRationLibRight.Location = new System.Drawing.Point(0, 25);
            this.sptRationLibRight.Name = "sptRationLibRight";
            this.sptRationLibRight.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // sptRationLibRight.Panel1
            // 
            this.sptRationLibRight.Panel1.Controls.Add(this.c1fgRationList);
            this.sptRationLibRight.Panel1.Controls.Add(this.txtRationChapter);
            // 
            // sptRationLibRight.Panel2
            // 
            this.sptRationLibRight.Panel2.Controls.Add(this.c1DockingTabDetais);
            this.sptRationLibRight.Panel2MinSize = 0;
            this.sptRationLibRight.Size = new System.Drawing.Size(817, 737);
            this.sptRationLibRight.SplitterDistance = 362;
            this.sptRationLibRight.TabIndex = 1;
            // 
            // c1fgRationList
            // 
            this.c1fgRationList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1fgRationList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1fgRationList.ColumnInfo = resources.GetString("c1fgRationList.ColumnInfo");
            this.c1fgRationList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1fgRationList.ExtendLastCol = true;
            this.c1fgRationList.Location = new System.Drawing.Point(0, 0);
            this.c1fgRationList.Name = "c1fgRationList";
            this.c1fgRationList.Rows.DefaultSize = 20;
            this.c1fgRationList.Size = new System.Drawing.Size(817, 362);
            this.c1fgRationList.StyleInfo = resources.GetString("c1fgRationList.StyleInfo");
            this.c1fgRationList.TabIndex = 55;
            this.c1fgRationList.Visible = false;
            this.c1fgRationList.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2007Green;
            // 
            // txtRationChapter
            // 
            this.txtRationChapter.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtRationChapter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRationChapter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtRationChapter.Location = new System.Drawing.Point(0, 0);
            this.txtRationChapter.Name = "txtRationChapter";
            this.txtRationChapter.ReadOnly = true;
            this.txtRationChapter.Size = new System.Drawing.Size(817, 362);
            this.txtRationChapter.TabIndex = 54;
            this.txtRationChapter.Text = "";
            this.txtRationChapter.Visible = false;
            // 
            // panelRightTop
            // 
            this.panelRightTop.Controls.Add(this.lbRationCode);
            this.panelRightTop.Controls.Add(this.rationCode);
            this.panelRightTop.Controls.Add(this.lbRationName);
            this.panelRightTop.Controls.Add(this.rationName);
            this.panelRightTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelRightTop.Location = new System.Drawing.Point(0, 0);
            this.panelRightTop.Name = "panelRightTop";
            this.panelRightTop.Size = new System.Drawing.Size(817, 25);
            this.panelRightTop.TabIndex = 0;
            // 
            // lbRationCode
            // 
            this.lbRationCode.AutoSize = true;
            this.lbRationCode.BackColor = System.Drawing.Color.Transparent;
            this.lbRationCode.Location = new System.Drawing.Point(5, 7);
            this.lbRationCode.Name = "lbRationCode";
            this.lbRationCode.Size = new System.Drawing.Size(65, 12);
            this.lbRationCode.TabIndex = 53;
            this.lbRationCode.Text = "定额编号：";
            // 
            // rationCode
            // 
            this.rationCode.Location = new System.Drawing.Point(76, 2);
            this.rationCode.Name = "rationCode";
            this.rationCode.Size = new System.Drawing.Size(90, 21);
            this.rationCode.TabIndex = 55;
            this.rationCode.TextChanged += new System.EventHandler(this.rationCode_TextChanged);
            // 
            // lbRationName
            // 
            this.lbRationName.AutoSize = true;
            this.lbRationName.BackColor = System.Drawing.Color.Transparent;
            this.lbRationName.Location = new System.Drawing.Point(172, 7);
            this.lbRationName.Name = "lbRationName";
            this.lbRationName.Size = new System.Drawing.Size(65, 12);
            this.lbRationName.TabIndex = 54;
            this.lbRationName.Text = "定额名称：";
            // 
            // rationName
            // 
            this.rationName.Location = new System.Drawing.Point(253, 2);
            this.rationName.Name = "rationName";
            this.rationName.Size = new System.Drawing.Size(123, 21);
            this.rationName.TabIndex = 56;
            this.rationName.TextChanged += new System.EventHandler(this.rationName_TextChanged);
            // 
            // menuRationType
            // 
            this.menuRationType.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemAddRationType,
            this.menuItemAddNextLevel,
            this.menuItemDelete});
            this.menuRationType.Name = "materialDetailMenuStrip";
            this.menuRationType.Size = new System.Drawing.Size(119, 70);
            // 
            // menuItemAddRationType
            // 
            this.menuItemAddRationType.Name = "menuItemAddRationType";
            this.menuItemAddRationType.Size = new System.Drawing.Size(152, 22);
            this.menuItemAddRationType.Text = "新增同级";
            this.menuItemAddRationType.Click += new System.EventHandler(this.menuItemAddRationType_Click);
            // 
            // menuItemAddNextLevel
            // 
            this.menuItemAddNextLevel.Name = "menuItemAddNextLevel";
            this.menuItemAddNextLevel.Size = new System.Drawing.Size(152, 22);
            this.menuItemAddNextLevel.Text = "新增下级";
            this.menuItemAddNextLevel.Click += new System.EventHandler(this.menuItemAddNextLevel_Click);
            // 
            // menuItemDelete
            // 
            this.menuItemDelete.Name = "menuItemDelete";
            this.menuItemDelete.Size = new System.Drawing.Size(152, 22);
            this.menuItemDelete.Text = "删除";
            this.menuItemDelete.Click += new System.EventHandler(this.menuItemDelete_Click);
            // 
            // menuRationItem
            // 
            this.menuRationItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemAddRation,
            this.toolStripSeparator1,
            this.menuItemCopy,
            this.menuItemPaste,
            this.tssUpDown,
            this.menuItemDeleteRation});
            this.menuRationItem.Name = "materialDetailMenuStrip";
            this.menuRationItem.Size = new System.Drawing.Size(95, 104);
            // 
            // menuItemAddRation
            // 
            this.menuItemAddRation.Name = "menuItemAddRation";
            this.menuItemAddRation.Size = new System.Drawing.Size(152, 22);
            this.menuItemAddRation.Text = "新增";
            this.menuItemAddRation.Click += new System.EventHandler(this.menuItemAddRation_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(91, 6);
            // 
            // menuItemCopy
            // 
            this.menuItemCopy.Name = "menuItemCopy";
            this.menuItemCopy.Size = new System.Drawing.Size(152, 22);
            this.menuItemCopy.Text = "复制";
            this.menuItemCopy.Click += new System.EventHandler(this.menuItemCopy_Click);
            // 
            // menuItemPaste
            // 
            this.menuItemPaste.Name = "menuItemPaste";
            this.menuItemPaste.Size = new System.Drawing.Size(152, 22);
            this.menuItemPaste.Text = "粘贴";
            this.menuItemPaste.Click += new System.EventHandler(this.menuItemPaste_Click);
            // 
            // tssUpDown
            // 
            this.tssUpDown.Name = "tssUpDown";
            this.tssUpDown.Size = new System.Drawing.Size(91, 6);
            // 
            // menuItemDeleteRation
            // 
            this.menuItemDeleteRation.Name = "menuItemDeleteRation";
            this.menuItemDeleteRation.Size = new System.Drawing.Size(152, 22);
            this.menuItemDeleteRation.Text = "删除";
            this.menuItemDeleteRation.Click += new System.EventHandler(this.menuItemDeleteRation_Click);
            // 
            // contextMenuRationLsm
            // 
            this.contextMenuRationLsm.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemAddRationLsm,
            this.toolStripSeparator2,
            this.menuItemRationLsmCopy,
            this.menuItemRationLsmPaste,
            this.toolStripSeparator3,
            this.menuItemRationLsmDelete});
            this.contextMenuRationLsm.Name = "materialDetailMenuStrip";
            this.contextMenuRationLsm.Size = new System.Drawing.Size(153, 126);
            // 
            // menuItemAddRationLsm
            // 
            this.menuItemAddRationLsm.Name = "menuItemAddRationLsm";
            this.menuItemAddRationLsm.Size = new System.Drawing.Size(152, 22);
            this.menuItemAddRationLsm.Text = "新增";
            this.menuItemAddRationLsm.Click += new System.EventHandler(this.menuItemAddRationLsm_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(149, 6);
            // 
            // menuItemRationLsmCopy
            // 
            this.menuItemRationLsmCopy.Name = "menuItemRationLsmCopy";
            this.menuItemRationLsmCopy.Size = new System.Drawing.Size(152, 22);
            this.menuItemRationLsmCopy.Text = "复制";
            this.menuItemRationLsmCopy.Click += new System.EventHandler(this.menuItemRationLsmCopy_Click);
            // 
            // menuItemRationLsmPaste
            // 
            this.menuItemRationLsmPaste.Name = "menuItemRationLsmPaste";
            this.menuItemRationLsmPaste.Size = new System.Drawing.Size(152, 22);
            this.menuItemRationLsmPaste.Text = "粘贴";
            this.menuItemRationLsmPaste.Click += new System.EventHandler(this.menuItemRationLsmPaste_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(149, 6);
            // 
            // menuItemRationLsmDelete
            // 
            this.menuItemRationLsmDelete.Name = "menuItemRationLsmDelete";
            this.menuItemRationLsmDelete.Size = new System.Drawing.Size(152, 22);
            this.menuItemRationLsmDelete.Text = "删除";
            this.menuItemRationLsmDelete.Click += new System.EventHandler(this.menuItemRationLsmDelete_Click);
            // 
            // c1DockingTabDetais
            // 
            this.c1DockingTabDetais.Controls.Add(this.c1DockingTabPageQuarterlyPrice);
            this.c1DockingTabDetais.Controls.Add(this.c1DockingTabPageRelationRation);
            this.c1DockingTabDetais.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTabDetais.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTabDetais.Name = "c1DockingTabDetais";
            this.c1DockingTabDetais.Size = new System.Drawing.Size(817, 371);
            this.c1DockingTabDetais.TabIndex = 26;
            this.c1DockingTabDetais.TabsSpacing = 5;
            this.c1DockingTabDetais.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
            this.c1DockingTabDetais.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTabDetais.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // c1DockingTabPageQuarterlyPrice
            // 
            this.c1DockingTabPageQuarterlyPrice.Controls.Add(this.c1fgRationItemList);
            this.c1DockingTabPageQuarterlyPrice.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageQuarterlyPrice.Name = "c1DockingTabPageQuarterlyPrice";
            this.c1DockingTabPageQuarterlyPrice.Size = new System.Drawing.Size(815, 345);
            this.c1DockingTabPageQuarterlyPrice.TabIndex = 0;
            this.c1DockingTabPageQuarterlyPrice.Text = "人材机";
            // 
            // c1DockingTabPageRelationRation
            // 
            this.c1DockingTabPageRelationRation.Controls.Add(this.rationTextBox);
            this.c1DockingTabPageRelationRation.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageRelationRation.Name = "c1DockingTabPageRelationRation";
            this.c1DockingTabPageRelationRation.Size = new System.Drawing.Size(815, 345);
            this.c1DockingTabPageRelationRation.TabIndex = 1;
            this.c1DockingTabPageRelationRation.Text = "章节说明";
            // 
            // c1fgRationItemList
            // 
            this.c1fgRationItemList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1fgRationItemList.ColumnInfo = resources.GetString("c1fgRationItemList.ColumnInfo");
            this.c1fgRationItemList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1fgRationItemList.ExtendLastCol = true;
            this.c1fgRationItemList.Location = new System.Drawing.Point(0, 0);
            this.c1fgRationItemList.Name = "c1fgRationItemList";
            this.c1fgRationItemList.Rows.DefaultSize = 20;
            this.c1fgRationItemList.Size = new System.Drawing.Size(815, 345);
            this.c1fgRationItemList.StyleInfo = resources.GetString("c1fgRationItemList.StyleInfo");
            this.c1fgRationItemList.TabIndex = 57;
            this.c1fgRationItemList.Visible = false;
            this.c1fgRationItemList.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2007Green;
            // 
            // rationTextBox
            // 
            this.rationTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.rationTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rationTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rationTextBox.Location = new System.Drawing.Point(0, 0);
            this.rationTextBox.Name = "rationTextBox";
            this.rationTextBox.Size = new System.Drawing.Size(815, 345);
            this.rationTextBox.TabIndex = 68;
            this.rationTextBox.Text = "";
            this.rationTextBox.TextChanged += new System.EventHandler(this.rationTextBox_TextChanged);
            // 
            // UserControlRationLib
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.sptRationLibFrame);
            this.Name = "UserControlRationLib";
            this.Size = new System.Drawing.Size(1032, 762);
            this.Load += new System.EventHandler(this.UserControlRationLib_Load);
            this.sptRationLibFrame.Panel1.ResumeLayout(false);
            this.sptRationLibFrame.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sptRationLibFrame)).EndInit();
            this.sptRationLibFrame.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1fgRationChapterTree)).EndInit();
            this.sptRationLibRight.Panel1.ResumeLayout(false);
            this.sptRationLibRight.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sptRationLibRight)).EndInit();
            this.sptRationLibRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1fgRationList)).EndInit();
            this.panelRightTop.ResumeLayout(false);
            this.panelRightTop.PerformLayout();
            this.menuRationType.ResumeLayout(false);
            this.menuRationItem.ResumeLayout(false);
            this.contextMenuRationLsm.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabDetais)).EndInit();
            this.c1DockingTabDetais.ResumeLayout(false);
            this.c1DockingTabPageQuarterlyPrice.ResumeLayout(false);
            this.c1DockingTabPageRelationRation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1fgRationItemList)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion


    }
}
