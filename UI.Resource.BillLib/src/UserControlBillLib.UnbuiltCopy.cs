/*
 * Shows a bill library as a catalog tree and a search tab on the left, and a grid of ration rows
 * for the selected bill on the right. InitLib opens the library lazily through BillLibManager. The
 * Load handler then binds the catalog root and the search root to two extended grids, which take
 * the place of the designer grids in the same parent. Clicking the tree or a search result, or
 * switching tabs, ends in ShowBillRationDetial, which rebuilds the ration rows and the header
 * check box. Editing a check cell writes IsUse back to the ration entities and redraws the grid,
 * while SelectBillCode and the go-to button move the tree selection to a matching bill.
 */
using System;
using System.Collections.Generic;
using Base.BaseSetting;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util.BaseControls;
using Model.ResourceModel;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseInterface;

namespace UI.Resource.BillLib
{
    /// <summary>
    /// 清单库的显示控件
    /// </summary>
    public partial class UserControlBillLib : BaseUserControl,IResourceOwner
    {
        /// <summary>
        /// 清单章节FlexGrid
        /// </summary>
        private C1FlexGridExtend<ResBillCatalogEntity> m_c1FlexGridBillCatalogTree;
        /// <summary>
        /// 搜索结果FlexGrid
        /// </summary>
        private C1FlexGridExtend<ResBillCatalogEntity> m_c1FlexGridSearchResult;
        /// <summary>
        /// Set only after the Load handler has bound columns and sources. The handler runs once
        /// from the constructor and again from the Load event, and this flag stops the second run
        /// from rebinding the grids.
        /// </summary>
        private bool m_isInit = false;
        /// <summary>
        /// Root whose children are the current search results. Show empties its children in place,
        /// while a search replaces the whole object with the manager's result tree.
        /// </summary>
        public ResBillCatalogEntity SearchValueRoot = new ResBillCatalogEntity();

        /// <summary>
        /// Null until InitLib opens the library. FindBillByCode, Show, Load and the search button
        /// go through InitLib first; GetBillRationPath and GetResourceByPath check for null
        /// themselves.
        /// </summary>
        private BillLibManager m_billLibManager = null;

        /// <summary>
        /// One tooltip per toolbar button. Entering either button fills both of them, and leaving
        /// either button empties both.
        /// </summary>
        private ToolTip m_c1ButtonExtendFindTip = new ToolTip();
        private ToolTip m_c1ButtonExtendGoToTip = new ToolTip();

        public UserControlBillLib()
        {
            // Must run first, because every statement below uses the designer controls it creates.
            InitializeComponent();
            SetDoubleBuffered();
            //工具栏帮助文档提示
            c1ButtonExtendFind.MouseEnter += toolTip_MouseEnter;
            c1ButtonExtendFind.MouseLeave += toolTip_MouseLeave;

            c1ButtonExtendGoTo.MouseEnter += toolTip_MouseEnter;
            c1ButtonExtendGoTo.MouseLeave += toolTip_MouseLeave;

            //清单导航
            C0FlexGridExtend.SetStyle(c1fgBillChapterTree);
            C0FlexGridExtend.SetStyle(c1fgBillList);

            // The catalog tree grid is built in code and placed in the designer grid's parent, and
            // the designer grid is hidden so only this one shows. Each row is filled through
            // UpdateCatalog by way of UpdateDataEvent.
            m_c1FlexGridBillCatalogTree = new C1FlexGridExtend<ResBillCatalogEntity>(false, false, (int)TreeImageType.BillInterval);
            m_c1FlexGridBillCatalogTree.Parent = c1fgBillChapterTree.Parent;
            c1fgBillChapterTree.Visible = false;
            m_c1FlexGridBillCatalogTree.UpdateDataEvent += UpdateCatalog;
            m_c1FlexGridBillCatalogTree.Click += Catalog_Click;
            m_c1FlexGridBillCatalogTree.AfterCollapse += Catalog_AfterCollapse;

            //搜索结果
            m_c1FlexGridSearchResult = new C1FlexGridExtend<ResBillCatalogEntity>(false, false,(int)TreeImageType.BillIntervalSmall);
            // The search-result grid replaces the designer list grid in the same way, and its rows
            // are filled through UpdateSearchValue.
            m_c1FlexGridSearchResult.Parent = c1FlexGridBillChapterList.Parent;
            c1FlexGridBillChapterList.Visible = false;
            m_c1FlexGridSearchResult.UpdateDataEvent += UpdateSearchValue;
            m_c1FlexGridSearchResult.Click += SearchResult_Click;

            //清单明细
            c1fgBillList.Visible = true;
            // With Free merging, adjacent cells in column 1 that hold equal values are drawn as
            // one cell, so a value repeated across consecutive ration rows shows once.
            c1fgBillList.AllowMerging = AllowMergingEnum.Free;
            c1fgBillList.Cols[1].AllowMerging = true;

            // The handler is both subscribed and called directly. The direct call binds the grids
            // at once when the library opens, and the later Load event then stops at the m_isInit
            // check. If the library could not open during construction, the Load event tries
            // again.
            this.Load += new System.EventHandler(this.UserControlRationLib_Load);
            this.UserControlRationLib_Load(null, null);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Detaches the handlers attached here and in InitializeComponent, so the grids and
            // buttons no longer call back into this control. Any exception while detaching is
            // swallowed.
            base.OnHandleDestroyed(e);
            //工具栏帮助文档提示
            try
            {
                c1ButtonExtendFind.MouseEnter -= toolTip_MouseEnter;
                c1ButtonExtendFind.MouseLeave -= toolTip_MouseLeave;

                c1ButtonExtendGoTo.MouseEnter -= toolTip_MouseEnter;
                c1ButtonExtendGoTo.MouseLeave -= toolTip_MouseLeave;

                //清单导航
                m_c1FlexGridBillCatalogTree.UpdateDataEvent -= UpdateCatalog;
                m_c1FlexGridBillCatalogTree.Click -= Catalog_Click;
                m_c1FlexGridBillCatalogTree.AfterCollapse -= Catalog_AfterCollapse;

                //搜索结果
                m_c1FlexGridSearchResult.UpdateDataEvent -= UpdateSearchValue;
                m_c1FlexGridSearchResult.Click -= SearchResult_Click;

                c1DockingTabExtendCatalog.SelectedIndexChanged -= c1DockingTabExtendCatalog_SelectedIndexChanged;
                c1ButtonExtendGoTo.Click -= c1ButtonExtendGoTo_Click;

                c1ButtonExtendFind.Click -= c1ButtonExtendFind_Click;
                c1fgBillList.AfterEdit -= c1fgBillList_AfterEdit;
                // Removing a newly created delegate works because delegates compare equal when
                // they share the same target and method.
                this.Load -= new System.EventHandler(this.UserControlRationLib_Load);
            }
            catch (Exception)
            {
            }
        }
        private void toolTip_MouseLeave(object sender, EventArgs e)
        {
            // RemoveAll clears the text from both tooltips, so neither stays visible once the
            // mouse leaves a button.
            m_c1ButtonExtendFindTip.RemoveAll();
            m_c1ButtonExtendGoToTip.RemoveAll();
        }
        private void toolTip_MouseEnter(object sender, EventArgs e)
        {
            m_c1ButtonExtendFindTip.SetToolTip(c1ButtonExtendFind, "根据清单编号、名称查询清单");
            m_c1ButtonExtendGoToTip.SetToolTip(c1ButtonExtendGoTo, "定位清单到导航树");
        }

        public ResBillEntity FindBillByCode(string code)
        {
            // Returns null when the library cannot be opened; otherwise the lookup is left
            // entirely to the manager.
            if (!InitLib())
            {
                return null;
            }

            return m_billLibManager.FindBillByCode(code);
        }

        public bool UpdateCatalog(ResBillCatalogEntity item, Row row)
        {
            // Row callback for the catalog tree. It writes the name and picks an icon: a leaf gets
            // the leaf image, an expanded branch the open image, and a collapsed branch the closed
            // image.
            row[(int)BillCatalogTitleEnum.CatalogName] = item.CatalogName;
            string imgpath = item.IsLeaf ? "15-14-tree-leaf.gif" : item.Expanded ? "15-14-tree-open.gif" : "15-14-tree-close.gif";
            // The image goes to the name column shifted by FirstColumnIndex_WithRoot, while the
            // text above uses the unshifted enum index.
            m_c1FlexGridBillCatalogTree.SetCellImage(row.Index, (int)BillCatalogTitleEnum.CatalogName + (int)C1FlexGridCommon.FirstColumnIndex_WithRoot, SystemPath.ImageList1514.Images[imgpath]);
            return true;
        }

        public bool UpdateSearchValue(ResBillCatalogEntity item, Row row)
        {
            // Row callback for search results. Every result row gets the same icon, whatever its
            // level.
            row[(int)BillCatalogTitleEnum.CatalogName] = item.CatalogName;

            m_c1FlexGridSearchResult.SetCellImage(row.Index, 
                (int)BillCatalogTitleEnum.CatalogName + (int)C1FlexGridCommon.FirstColumnIndex_WithRoot, 
                SystemPath.ImageList1717.Images["17-17-清单.gif"]);
            return true;
        }

        /// <summary>
        /// Fills the same four ration columns that ShowBillRationDetial writes in its loop.
        /// </summary>
        public bool UpdateBillRation(ResBillRationEntity item, Row row)
        {
            row[(int)BillRationTitleEnum.WorkContent_Number] = item.WorkContent;
            row[(int)BillRationTitleEnum.IsUse] = item.IsUse;
            row[(int)BillRationTitleEnum.Code] = item.Code;
            row[(int)BillRationTitleEnum.Name_Unit] = item.Name;
            return true;
        }

        /// <summary>
        /// One name column, 150 wide. Load assigns this list to ColumnList before calling
        /// InitialControl.
        /// </summary>
        private List<DefineColumn> InitCatalogColumns()
        {
            List<DefineColumn> list = new List<DefineColumn>();
            DefineColumn column = null;
            
            column = new DefineColumn();
            column.Caption = "名称";
            column.Width = 150;
            list.Add(column);

            return list;
        }

        /// <summary>
        /// Same as the catalog columns, except the column is also named CatalogName.
        /// </summary>
        private List<DefineColumn> InitSearchResultColumns()
        {
            List<DefineColumn> list = new List<DefineColumn>();
            DefineColumn column = null;

            column = new DefineColumn();
            column.Caption = "名称";
            column.Name = "CatalogName";
            column.Width = 150;
            list.Add(column);

            return list;
        }

        /// <summary>
        /// Four ration columns, of which only the selection column is marked editable.
        /// </summary>
        private List<DefineColumn> InitBillRationColumns()
        {
            List<DefineColumn> list = new List<DefineColumn>();
            DefineColumn column = null;

            column = new DefineColumn();
            column.Caption = "工作内容";
            list.Add(column);

            column = new DefineColumn();
            column.Caption = "选择";
            column.Editable = true;
            list.Add(column);

            column = new DefineColumn();
            column.Caption = "定额编号";
            list.Add(column);

            column = new DefineColumn();
            column.Caption = "定额名称";
            list.Add(column);

            return list;
        }

        /// <summary>
        /// 显示控件
        /// </summary>
        public bool Show()
        {
            // Resets the view: the tree is repopulated, the search results are emptied, the first
            // tab is selected, the search box is cleared and the detail grid is refreshed. Returns
            // false, with nothing changed, when the library cannot be opened.
            if (!InitLib())
            {
                return false;
            }
            m_c1FlexGridBillCatalogTree.Populate(false, false);

            // A previous search may have replaced SearchValueRoot, so whichever root is current is
            // emptied in place and bound to the grid again.
            SearchValueRoot.Children.Clear();
            m_c1FlexGridSearchResult.CustomSource = SearchValueRoot;
            m_c1FlexGridSearchResult.Populate(false, false);

            c1DockingTabExtendCatalog.SelectedIndex = 0;
            textBoxCondition.Text = "";
            // Refreshes the detail grid from the tree's current selection, because setting
            // SelectedIndex raises SelectedIndexChanged only when the index actually changes.
            Catalog_Click(null, null);
            return true;
        }

        private void UserControlRationLib_Load(object sender, EventArgs e)
        {
            // If the library fails to open, this returns with m_isInit still false, so a later
            // call can still initialise the grids.
            bool result = InitLib();
            if (!result)
            {
                return;
            }

            if (m_isInit)
            {
                return;
            }

            // Sources and columns must be set before InitialControl builds the grid. The
            // ChapterCode_HasFixedQuantity column is hidden afterwards, once it exists.
            m_c1FlexGridBillCatalogTree.CustomSource = m_billLibManager.BillCatalogRoot;
            m_c1FlexGridBillCatalogTree.ColumnList = InitCatalogColumns();
            m_c1FlexGridBillCatalogTree.InitialControl(false);
            m_c1FlexGridBillCatalogTree.Cols[(int)BillCatalogTitleEnum.ChapterCode_HasFixedQuantity].Visible = false;

            m_c1FlexGridSearchResult.CustomSource = SearchValueRoot;
            m_c1FlexGridSearchResult.ColumnList = InitSearchResultColumns();
            m_c1FlexGridSearchResult.InitialControl(false);
            m_c1FlexGridSearchResult.Cols[(int)BillCatalogTitleEnum.ChapterCode_HasFixedQuantity].Visible = false;

            m_isInit = true;           
        }

        /// <summary>
        /// Opens the library only while no manager is held. Once a manager exists, it returns true
        /// at once without reading the configured path again. If Open gives null, it returns false
        /// and the next call tries again.
        /// </summary>
        private bool InitLib()
        {
            if (null == m_billLibManager)
            {
                string path = SystemPathConfig.GetDefaultFilePath(DefineEnum.DefaultFilePathEnum.ResourceBillLibPath);
                if ((null == m_billLibManager) || !CommonFunctions.FilePathEquals(m_billLibManager.FilePath, path))
                {
                    m_billLibManager = BillLibManager.Open(path);
                }

                if (null == m_billLibManager)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 默认选中清单库的第一个清单
        /// </summary>
        private void ShowFristRation()
        {
            // Walks the tree rows from top to bottom, skips rows without a catalog item, and
            // selects the first leaf, then shows its rations. If no leaf is found, nothing
            // changes.
            foreach (Row row in this.m_c1FlexGridBillCatalogTree.Rows)
            {
                ResBillCatalogEntity catalog = row.UserData as ResBillCatalogEntity;
                if (null == catalog)
                {
                    continue;
                }

                if (catalog.IsLeaf)
                {
                    this.m_c1FlexGridBillCatalogTree.Row = row.Index;
                    Catalog_Click(null, null);
                    return;
                }
            }
        }

        private void Catalog_Click(object sender, EventArgs e)
        { 
            // A selected leaf is cast to ResBillEntity. A leaf that is not a bill casts to null,
            // and ShowBillRationDetial then clears the grid. No selection or a branch node leaves
            // only the header row.
            ResBillCatalogEntity item = C1FlexGridHelper.GetSelectedItem(this.m_c1FlexGridBillCatalogTree);
            if ((null != item) && item.IsLeaf)
            {
                ResBillEntity bill = item as ResBillEntity;
                ShowBillRationDetial(bill);
            }
            else
            {
                this.c1fgBillList.BeginUpdate();
                this.c1fgBillList.Rows.Count = 1;
                this.c1fgBillList.EndUpdate();
            }
        }

        /// <summary>
        /// Sets the header check box to checked only when every ration of the bill is in use; the
        /// first unused ration makes it unchecked and ends the scan. For example, rations with
        /// IsUse true, false, true give unchecked, and a bill with no rations gives checked.
        /// </summary>
        private void SetAllCheckState(ResBillEntity bill)
        {
            if (null == bill)
            {
                // With no bill there is no header state to show, so the whole detail grid is
                // cleared instead.
                this.c1fgBillList.Clear();
                return;
            }

            foreach (ResBillWorkContentEntity entity in bill.BillWorkContentList)
            {
                foreach (ResBillRationEntity ration in entity.BillRationList)
                {
                    if (!ration.IsUse)
                    {
                        c1fgBillList.SetCellCheck(0, (int)BillRationTitleEnum.Check, CheckEnum.Unchecked);
                        return;
                    }
                }
            }
            c1fgBillList.SetCellCheck(0, (int)BillRationTitleEnum.Check, CheckEnum.Checked);
        }

        /// <summary>
        /// Refreshes the catalog tree after a node collapses. UpdateCatalog picks the open or
        /// closed icon from each item's Expanded flag.
        /// </summary>
        private void Catalog_AfterCollapse(object sender, EventArgs e)
        {
            this.m_c1FlexGridBillCatalogTree.Update(false);
        }

        /// <summary>
        /// 显示定额细
        /// </summary>
        /// <param name="bill"></param>
        public void ShowBillRationDetial(ResBillEntity bill)
        {
            // With no bill, the grid shrinks to its header row (Rows.Count = 1).
            if (null == bill)
            {
                this.c1fgBillList.BeginUpdate();
                this.c1fgBillList.Rows.Count = 1;
                this.c1fgBillList.EndUpdate();
            }
            else
            {
                // The header check box is set before the rebuild. Setting Rows.Count = 1 keeps row
                // 0, so that check state survives.
                SetAllCheckState(bill);
                // Remembers the selected row index so the same position can be selected again
                // after the rebuild.
                int selRow = this.c1fgBillList.Row;

                this.c1fgBillList.BeginUpdate();
                this.c1fgBillList.Rows.Count = 1;
                int row = 0;
                // Adds one row per ration, flattened across work contents in order. For example,
                // work contents with 3 and 2 rations give rows 1 to 5 and Rows.Count = 6.
                foreach (ResBillWorkContentEntity entity in bill.BillWorkContentList)
                {
                    foreach (ResBillRationEntity ration in entity.BillRationList)
                    {
                        row = this.c1fgBillList.Rows.Count;
                        this.c1fgBillList.Rows.Count++;
                        this.c1fgBillList.Rows[row][(int)BillRationTitleEnum.WorkContent_Number] = ration.WorkContent;
                        this.c1fgBillList.Rows[row][(int)BillRationTitleEnum.IsUse] = ration.IsUse;
                        this.c1fgBillList.Rows[row][(int)BillRationTitleEnum.Code] = ration.Code;
                        this.c1fgBillList.Rows[row][(int)BillRationTitleEnum.Name_Unit] = ration.Name;
                        // The ration is stored on its row so the AfterEdit handler can write a
                        // changed check back to the entity.
                        this.c1fgBillList.Rows[row].UserData = ration;
                    }
                }
                this.c1fgBillList.EndUpdate();
                // The old index is restored only if the new bill has that many rows. For example,
                // selRow 5 with Rows.Count 4 leaves the selection as the grid sets it.
                if (selRow < this.c1fgBillList.Rows.Count)
                {
                    this.c1fgBillList.Row = selRow;
                }
            }
        }

        public object GetSelectBill()
        {
            // On the tree tab, the selected item is returned only if it is a ResBillEntity,
            // otherwise null. On the search tab, a result is returned only when IsBill() holds.
            if (c1DockingTabExtendCatalog.SelectedIndex == (int)DockingTabTitleEnum.ChapterTree)
            {
                return m_c1FlexGridBillCatalogTree.GetSelectItem() as ResBillEntity;
            }

            ResBillCatalogEntity bill = m_c1FlexGridSearchResult.GetSelectItem();
            if (null != bill && bill.IsBill())
            {
                return bill;
            }

            return null;
        }


        /// <summary>
        /// Does not call InitLib. Before the library has been opened it returns an empty string.
        /// </summary>
        public string GetBillRationPath()
        {
            if (null == m_billLibManager)
            {
                return "";
            }
            return m_billLibManager.RationLibPath;
        }

        #region 定额明细相关方法

        /// <summary>
        /// FlexGrid选中定额发送改变后触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1fgBillList_AfterEdit(object sender, RowColEventArgs e)
        {
            // Only edits in the column named "Check" are handled; all other edits are ignored.
            if (this.c1fgBillList.Cols[e.Col].Name.CompareTo("Check") != 0)
            {
                return;
            }

            bool isChecked = this.c1fgBillList.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked;
            // The bill comes from whichever tab is active, through GetSelectBill.
            ResBillEntity bill = GetSelectBill() as ResBillEntity;

            // Row 0 is the header row, so checking it sets IsUse on every ration of the bill.
            if (e.Row == 0)
            {
                if (null == bill)
                {
                    return;
                }

                foreach (var workContent in bill.BillWorkContentList)
                {
                    foreach (var item in workContent.BillRationList)
                    {
                        item.IsUse = isChecked;
                    }
                }
            }
            else
            {
                // A detail row writes the check to the ration stored in that row's UserData.
                if ((e.Row > 0) && (e.Row < this.c1fgBillList.Rows.Count))
                {
                    ResBillRationEntity ration = this.c1fgBillList.Rows[e.Row].UserData as ResBillRationEntity;
                    ration.IsUse = isChecked;
                }
            }

            // Rebuilds the rows so the check cells show the entity values, and recomputes the
            // header check from all rations.
            ShowBillRationDetial(bill);
            SetAllCheckState(bill);
        }
        #endregion

        #region 搜索

        /// <summary>
        /// Runs a name search, rebinds the result grid to the new root and shows the rations of the
        /// selected result. Nothing happens if the library cannot be opened.
        /// </summary>
        private void c1ButtonExtendFind_Click(object sender, EventArgs e)
        {
            if (!InitLib())
            {
                return;
            }

            // Replaces the root object itself, so the grid's CustomSource must be reassigned to
            // the new root.
            this.SearchValueRoot = m_billLibManager.SearchBillByName(textBoxCondition.Text);
            m_c1FlexGridSearchResult.CustomSource = SearchValueRoot;
            m_c1FlexGridSearchResult.Populate(false, false);
            SearchResult_Click(null, null);
        }

        private void SearchResult_Click(object sender, EventArgs e)
        {
            // With no selected row the detail grid is cleared. A row whose UserData is not a
            // ResBillEntity also ends in ShowBillRationDetial(null).
            Row row = C1FlexGridHelper.GetSelectedRow(m_c1FlexGridSearchResult);
            if (null == row)
            {
                ShowBillRationDetial(null);
            }
            else
            {
                this.m_c1FlexGridSearchResult.Row = row.Index;
                ResBillEntity bill = row.UserData as ResBillEntity;
                ShowBillRationDetial(bill);
            }
        }

        /// <summary>
        /// Looks up the tree row that holds the item, expands its node, rebuilds the tree rows and
        /// then sets Row to the index found before the rebuild.
        /// </summary>
        private void SyncSelectItem(ResBillCatalogEntity selectCatalog)
        {
            Row row = m_c1FlexGridBillCatalogTree.FindRowByUserData(selectCatalog);

            m_c1FlexGridBillCatalogTree.ExpandControlNode(row.Node, true);
            this.m_c1FlexGridBillCatalogTree.Populate(false, false);
            m_c1FlexGridBillCatalogTree.Row = row.Index;
        }

        /// <summary>
        /// 联动导航树
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1ButtonExtendGoTo_Click(object sender, EventArgs e)
        {
            // Needs a search result that is a bill; otherwise it shows a message and leaves the
            // tree as it is.
            ResBillCatalogEntity catalog = m_c1FlexGridSearchResult.GetSelectItem();
            if (null == catalog || !catalog.IsBill())
            {
                PopMessage.PopupMessage("请选择清单");
                return;
            }

            SyncSelectItem(catalog);
            // Switching to the tree tab raises SelectedIndexChanged when the index changes, and
            // the handler refreshes the detail grid from the tree selection.
            c1DockingTabExtendCatalog.SelectedIndex = (int)DockingTabTitleEnum.ChapterTree; 
        }

        /// <summary>
        /// Keeps the detail grid in step with the tab now showing, using the selection of the tree
        /// or of the search results.
        /// </summary>
        private void c1DockingTabExtendCatalog_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (c1DockingTabExtendCatalog.SelectedIndex == (int)DockingTabTitleEnum.ChapterTree)
            {
                Catalog_Click(null, null);
            }
            else
            {
                SearchResult_Click(null, null);
            }
        }
        #endregion

        /// <summary>
        /// Returns the manager only when the given path and the open library's path are the same
        /// file according to FilePathEquals; otherwise it returns null.
        /// </summary>
        public object GetResourceByPath(string path)
        {
            if (null != m_billLibManager && CommonFunctions.FilePathEquals(path,m_billLibManager.FilePath))
            {
                return m_billLibManager;
            }
            return null;
        }

        /// <summary>
        /// Searches the tree rows for a matching bill, starting after the current row and wrapping
        /// around. For example, with Fixed = 1, Row = 5 and Count = 10, it checks rows 6 to 9
        /// first, then rows 1 to 5. If nothing matches, nothing changes.
        /// </summary>
        public void SelectBillCode(string billCode)
        {
            int row = m_c1FlexGridBillCatalogTree.Row;
            // With no selection, or a selection inside the fixed rows, the search starts from the
            // first data row.
            if (row < m_c1FlexGridBillCatalogTree.Rows.Fixed)
            {
                row = m_c1FlexGridBillCatalogTree.Rows.Fixed;
            }

            bool result = false;
            Node resultNode = null;
            for (int i = row+1; i < m_c1FlexGridBillCatalogTree.Rows.Count; ++i)
            {
                ResBillEntity entity = m_c1FlexGridBillCatalogTree.Rows[i].UserData as ResBillEntity;
                // A row matches when its code is equal to billCode or when CheckBillCode matches
                // their first seven characters.
                if ((null != entity) && ((entity.Code == billCode) || CheckBillCode(entity.Code, billCode)))
                {
                    result = true;
                    resultNode = m_c1FlexGridBillCatalogTree.Rows[i].Node;
                    break;
                }
            }

            if (!result)
            {
                // Wrap-around pass: from the first data row up to and including the starting row.
                for (int i = m_c1FlexGridBillCatalogTree.Rows.Fixed; i <= row && i < m_c1FlexGridBillCatalogTree.Rows.Count; ++i)
                {
                    ResBillEntity entity = m_c1FlexGridBillCatalogTree.Rows[i].UserData as ResBillEntity;
                    if ((null != entity) && ((entity.Code == billCode) || CheckBillCode(entity.Code, billCode)))
                    {
                        result = true;
                        resultNode = m_c1FlexGridBillCatalogTree.Rows[i].Node;
                        break;
                    }
                }
            }
            if (result)
            {
                // Expands every ancestor, selects the row, scrolls it to the top and shows its
                // rations.
                ExpendNode(resultNode);
                this.m_c1FlexGridBillCatalogTree.Row = resultNode.Row.Index;
                this.m_c1FlexGridBillCatalogTree.TopRow = this.m_c1FlexGridBillCatalogTree.Row;
                Catalog_Click(null, null);
                return;
            }
        }

        /// <summary>
        /// True only when both codes have at least 7 characters and their first 7 match, ignoring
        /// case. For example, "ABCDEFG12" and "abcdefg34" match, while "ABC" matches nothing.
        /// </summary>
        private bool CheckBillCode(string code1,string code2)
        {
            if (code1.Length >= 7 && code2.Length >= 7)
            {
                if (code1.Substring(0, 7).ToUpper() == code2.Substring(0, 7).ToUpper())
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Recurses to the root before expanding anything, so ancestors open from the outermost
        /// down. For a chain root → A → B → node, it expands root, then A, then B. The node itself
        /// is not expanded.
        /// </summary>
        private void ExpendNode(Node node)
        {
            if (null == node)
            {
                return;
            }
            if (null != node.Parent)
            {
                ExpendNode(node.Parent);

                if (node.Parent.Children > 0 && !node.Parent.Expanded)
                {
                    node.Parent.Expanded = true;
                }
            }
        }
    }
}
