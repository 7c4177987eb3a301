/*
 * Shows a hierarchy of T items (each with Children and an Expanded flag) as outline rows in a
 * C1FlexGrid. The column layout comes from ColumnList through InitialColumn: grid column 0 is a
 * leading read-only column and ColumnList entry i lands on grid column i + 1. With BlnFixed the
 * header takes two fixed rows, a parent caption above a child caption. The Initial*, Populate and
 * UpdateRows methods first cut the rows back to the header rows, then walk CustomSource or a given
 * list depth first, appending one row per item. Each row is filled either by reflection on
 * property names or by UpdateDataEvent, and keeps its item in UserData so focus can be found again
 * after a rebuild.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Base.BaseData;
using Base.BaseSetting;
namespace Base.CustomControls
{
    public partial class C1FlexGridExtend<T> : C1.Win.C1FlexGrid.C1FlexGrid where T : DataTreeBase<T>
    {
        #region 自定义委托
        /// <summary>
        /// 业务层得到数据的委托
        /// </summary>
        /// <param name="curentData">当前的数据行实体</param>
        /// <param name="newRow">要新增的行</param>
        /// <returns>如果返回为false，将不增加新的行;如果返回为true,将增加新的行</returns>
        public delegate bool UpdateDataHandle(T curentData, Row newRow);
        #endregion

        #region 自定义事件

        /// <summary>
        /// 业务层得到数据的事件(没有树前先判断一遍，如果返回flase,那么这两级的数据行都不显示)
        /// </summary>
        public event UpdateDataHandle UpdateDataEvent;

        #endregion


        #region 自定义属性

        /// <summary>
        /// Zero-based position in ColumnList of the column that draws the tree outline.
        /// InitialColumn adds one for the leading grid column, so the default 1 puts the outline on
        /// grid column 2.
        /// </summary>
        private int m_showTreeColIndex = 1;
        public int ShowTreeColIndex
        {
            get { return m_showTreeColIndex; }
            set { m_showTreeColIndex = value; }
        }

        /// <summary>
        /// True gives a two-row header (parent caption over child caption). Every rebuild then
        /// resets Rows.Count to 2 rather than 1, so data rows start at index 2.
        /// </summary>
        private bool m_blnFixed = false;
        public bool BlnFixed
        {
            get { return m_blnFixed; }
            set { m_blnFixed = value; }
        }

        /// <summary>
        /// Root of the hierarchy used by the parameterless build methods. The root gets a row of
        /// its own only when isShowBaseRoot is true; otherwise its Children become the top-level
        /// rows.
        /// </summary>
        private T m_customSource;
        public T CustomSource
        {
            get { return m_customSource; }
            set { m_customSource = value; }
        }

        /// <summary>
        /// Column definitions, read by InitialColumn and, in reflection mode, by UpdateNode. The
        /// Initial* methods return early while this is null.
        /// </summary>
        private List<DefineColumn> m_columnList;
        public List<DefineColumn> ColumnList
        {
            get { return m_columnList; }
            set { m_columnList = value; }
        }

        /// <summary>
        /// 判断是否需要反射
        /// </summary>
        private bool m_isReflect = false;
        /// <summary>
        /// True makes UpdateNode fill cells from properties whose names match the column names, and
        /// UpdateDataEvent is then not raised. False hands each new row to the event instead.
        /// </summary>
        public bool IsReflect
        {
            get { return m_isReflect; }
            set { m_isReflect = value; }
        }

        /// <summary>
        /// Returns null when the cursor is on row 0 or there is no current row (-1). In two-row
        /// header mode, fixed row 1 is still returned. Setting null is ignored.
        /// </summary>
        public Row FocusedNode
        {
            get
            {
                if (this.Row <= 0) return null;
                return this.Rows[this.Row];
            }
            set
            {
                if (value != null)
                {
                    this.Row = value.Index;
                }
            }
        }

        /// <summary>
        /// 选中且可见的行
        /// </summary>
        private List<Row> m_rowList = null;
        /// <summary>
        /// Rebuilt on every read by filtering Rows.Selected down to visible rows, so selected rows
        /// inside collapsed nodes are left out. The same list instance is cleared and reused, so a
        /// list kept from an earlier read changes on the next one.
        /// </summary>
        public List<Row> VisableSelected
        {
            get
            {
                if (m_rowList == null)
                {
                    m_rowList = new List<Row>();
                }
                m_rowList.Clear();
                foreach (Row item in this.Rows.Selected)
                {
                    if (item.IsVisible)
                    {
                        m_rowList.Add(item);
                    }
                }
                return m_rowList;
            }
        }

        /// <summary>
        /// 表头是否已经初始化
        /// </summary>
        public bool BlnTableHead = false;

        #endregion

        #region 构造函数

        /// <summary>
        /// With the defaults there is one header row, rows are filled by the event, and the outline
        /// sits on the second ColumnList entry.
        /// </summary>
        public C1FlexGridExtend(bool isReflect = false, bool isFixed = false, int treeColumn = 1)
        {
            m_isReflect = isReflect;
            m_blnFixed = isFixed;
            m_showTreeColIndex = treeColumn;
        }

        #endregion

        #region 初始化

        /// <summary>
        /// 初始化控件内容(表头只初始化一次)
        /// </summary>
        /// <param name="isShowBaseRoot">是否显示根节点</param>
        public void InitialContent(bool isShowBaseRoot = false)
        {
            try
            {
                this.BeginInit();
                // Returning inside the try still runs the finally block, so EndInit is always
                // paired with BeginInit.
                if (this.ColumnList == null) return;
                if (m_blnFixed)
                {
                    // Setting Count to the number of header rows drops every data row before the
                    // tree is refilled.
                    this.Rows.Count = 2;
                    this.Rows.Fixed = 2;
                }
                else
                {
                    this.Rows.Count = 1;
                }
                // Once BlnTableHead is true, later calls keep the existing columns. Use
                // InitialControl or Populate(true) to apply a changed ColumnList.
                if (!BlnTableHead)
                {
                    InitialColumn();
                    BlnTableHead = true;
                }
                if (this.CustomSource == null) return;
                if (isShowBaseRoot)
                {
                    UpdateNode(this.CustomSource, 0);
                }
                else
                {
                    // Each child starts at level 0, so the root gets no row and its children
                    // become the top-level nodes.
                    for (int i = 0; i < this.CustomSource.Children.Count; ++i)
                    {
                        UpdateNode(this.CustomSource.Children[i], 0);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is shown and logged but not rethrown, so the caller cannot tell a
                // failed build from a successful one.
                PopMessage.PopupMessage("控件初始化错误！");
                PopMessage.WriteLog(ex);
            }
            finally
            {
                this.EndInit();
            }
        }

        /// <summary>
        /// 根据数据列表初始化控件内容(表头只初始化一次)
        /// </summary>
        /// <param name="sourceList"></param>
        public void InitialContent(List<T> sourceList)
        {
            // Works like the parameterless overload, but the top-level items come from sourceList
            // instead of CustomSource's children. A null list leaves only the header rows.
            try
            {
                this.BeginInit();
                if (this.ColumnList == null) return;
                if (m_blnFixed)
                {
                    this.Rows.Count = 2;
                    this.Rows.Fixed = 2;
                }
                else
                {
                    this.Rows.Count = 1;
                }
                if (!BlnTableHead)
                {
                    InitialColumn();
                    BlnTableHead = true;
                }
                if (sourceList == null) return;
                for (int i = 0; i < sourceList.Count; ++i)
                {
                    UpdateNode(sourceList[i], 0);
                }
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("控件初始化错误！");
                PopMessage.WriteLog(ex);
            }
            finally
            {
                this.EndInit();
            }
        }

        /// <summary>
        /// 初始化控件(每次都重建表头)
        /// </summary>
        /// <param name="isShowBaseRoot">是否显示根节点</param>
        public void InitialControl(bool isShowBaseRoot = false)
        {
            // Unlike InitialContent, this calls InitialColumn every time and leaves BlnTableHead
            // untouched.
            try
            {
                this.BeginInit();
                if (this.ColumnList == null) return;
                if (m_blnFixed)
                {
                    this.Rows.Count = 2;
                    this.Rows.Fixed = 2;
                }
                else
                {
                    this.Rows.Count = 1;
                }
                InitialColumn();
                if (this.CustomSource == null) return;
                if (isShowBaseRoot)
                {
                    UpdateNode(this.CustomSource, 0);
                }
                else
                {
                    for (int i = 0; i < this.CustomSource.Children.Count; ++i)
                    {
                        UpdateNode(this.CustomSource.Children[i], 0);
                    }
                }
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("控件初始化错误！");
                PopMessage.WriteLog(ex);
            }
            finally
            {
                this.EndInit();
            }
        }

        /// <summary>
        /// 根据数据列表初始化控件(每次都重建表头)
        /// </summary>
        /// <param name="sourceList"></param>
        public void InitialControl(List<T> sourceList)
        {
            // List-based counterpart of InitialControl: rebuilds the columns every call, then adds
            // each list item and its subtree from level 0.
            try
            {
                this.BeginInit();
                if (this.ColumnList == null) return;
                if (m_blnFixed)
                {
                    this.Rows.Count = 2;
                    this.Rows.Fixed = 2;
                }
                else
                {
                    this.Rows.Count = 1;
                }
                InitialColumn();
                if (sourceList == null) return;
                for (int i = 0; i < sourceList.Count; ++i)
                {
                    UpdateNode(sourceList[i], 0);
                }
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("控件初始化错误！");
                PopMessage.WriteLog(ex);
            }
            finally
            {
                this.EndInit();
            }
        }

        /// <summary>
        /// 根据数据列表重建树
        /// </summary>
        /// <param name="sourceList"></param>
        /// <param name="IsRefresh">是否重建列</param>
        public void Populate(List<T> sourceList, bool IsRefresh)
        {
            // There is no try block here, so a null sourceList or an exception from UpdateNode
            // reaches the caller. Columns are rebuilt before the rows are reset, and Rows.Fixed is
            // not set, only Count.
            this.BeginInit();
            if (IsRefresh)
            {
                InitialColumn();
            }
            if (m_blnFixed)
            {
                this.Rows.Count = 2;
            }
            else
            {
                this.Rows.Count = 1;
            }
            for (int i = 0; i < sourceList.Count; ++i)
            {
                UpdateNode(sourceList[i], 0);
            }
            this.EndInit();
        }

        /// <summary>
        /// 根据数据源重建树,并恢复焦点行
        /// </summary>
        /// <param name="IsRefresh">是否重建列</param>
        /// <param name="isShowBaseRoot">是否显示根节点</param>
        public void Populate(bool IsRefresh = false, bool isShowBaseRoot = false)
        {
            // The focused item is captured before the rows are cleared, because row indices change
            // during the rebuild. After EndUpdate it is looked up again by reference.
            object rowUserData = null;
            if (this.FocusedNode != null)
                rowUserData = this.FocusedNode.UserData;
            // Every exit path, including the early return for a null CustomSource, calls EndUpdate
            // to balance this BeginUpdate.
            this.BeginUpdate();
            if (IsRefresh)
            {
                InitialColumn();
            }
            if (m_blnFixed)
            {
                this.Rows.Count = 2;
            }
            else
            {
                this.Rows.Count = 1;
            }
            if (null == this.CustomSource)
            {
                this.EndUpdate();
                return;
            }
            if (isShowBaseRoot)
            {
                UpdateNode(this.CustomSource, 0);
            }
            else
            {
                for (int i = 0; i < this.CustomSource.Children.Count; ++i)
                {
                    UpdateNode(this.CustomSource.Children[i], 0);
                }
            }
            this.EndUpdate();
            // Matching is by object reference. An item replaced by an equal but different instance
            // is not found, and the cursor stays where the row reset left it.
            if (rowUserData != null)
            {
                FindRowByUserData(rowUserData);
            }
        }

        #endregion

        #region 业务方法

        /// <summary>
        /// 更新改行数据
        /// </summary>
        /// <param name="reBuild"></param>
        public void Update(bool reBuild = false)
        {
            // True rebuilds from CustomSource's children without touching the columns. False keeps
            // the row layout and passes every existing row, header rows included, to the Row
            // overload of UpdateOneRow.
            if (reBuild)
            {
                Populate(false);
            }
            else
            {
                this.BeginUpdate();
                foreach (Row item in this.Rows)
                {
                    UpdateOneRow(item);
                }
                this.EndUpdate();
            }
        }

        /// <summary>
        /// 根据用户数据获取行
        /// </summary>
        /// <param name="dataItem"></param>
        /// <returns></returns>
        public Row FindRowByUserData(object dataItem)
        {
            // Linear scan that compares as object, that is by reference. The matching row also
            // becomes the focused row, which SetFocusedNode and the Populate methods rely on.
            // Returns null and leaves focus unchanged when nothing matches.
            foreach (Row item in this.Rows)
            {
                if (item.UserData == null) continue;
                if (item.UserData == dataItem)
                {
                    FocusedNode = item;
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Inserts data at index, then its descendants depth first directly after it, advancing
        /// index by ref. For example, an item with two leaf children inserted at 5 fills rows 5, 6
        /// and 7 at levels L, L+1 and L+1, leaving index at 8. Cells are not filled and no event is
        /// raised.
        /// </summary>
        private bool InsertNodesByData(T data, ref int index, int level)
        {
            if (data == null) return false;
            Row row = this.Rows.Insert(index);
            row.IsNode = true;
            row.Node.Level = level;
            row.UserData = data;
            index++;
            foreach (T item in data.Children)
            {
                InsertNodesByData(item, ref index, 1 + level);
            }
            return true;
        }

        /// <summary>
        /// 从ObservableCollection中删除
        /// </summary>
        /// <param name="data"></param>
        /// <param name="isRebuild"></param>
        public bool DeleteItem(T data, bool isRebuild = true)
        {
            // Needs a current data row. Its index is remembered so the cursor can return to the
            // same position once rows are gone.
            if (this.Row < 1) return false;
            if (data == null)
            {
                return false;
            }

            int index = this.Row;

            // The grid changes only after the item's own Delete returns true. Otherwise the method
            // returns false and leaves everything as it was.
            if (data.Delete())
            {
                if (isRebuild)
                {
                    Populate(false);
                }
                else
                {
                    // Without a full rebuild, DeleItemNodes removes a block of rows starting at
                    // the item's row. If the row cannot be found, or after a full rebuild, the
                    // tree is rebuilt from CustomSource instead.
                    var row = C1FlexGridHelper.GetRowByUserData(this, data);
                    if (row != null)
                    {
                        DeleItemNodes(data, row.Index);
                        // The remaining rows keep their outline; only their cells are refreshed.
                        this.Update(false);
                    }
                    else
                    {
                        Populate(false);
                    }
                }

                // Returns without moving the cursor when no data row is current. Otherwise the old
                // index is reused, clamped to the last row. For example, with index 9 and 9 rows
                // left, the cursor goes to row 8.
                if (this.Row < 1) return true;
                if (index < this.Rows.Count)
                {
                    this.Row = index;
                }
                else
                {
                    this.Row = (this.Rows.Count - 1);
                }
                // Select makes the selection range match the moved cursor.
                this.Select(this.Row, this.Col);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 树的展开或者关闭
        /// </summary>
        public bool ShowChildren = true;

        /// <summary>
        /// 直行节点的展开收缩
        /// </summary>
        /// <param name="node"></param>
        /// <param name="bExpand"></param>
        public void ExpandControlNode(Node node, bool bExpand)
        {
            // Recurses through node.Parent until it reaches null. Expanding a node therefore also
            // expands every ancestor and makes the node reachable; collapsing collapses the whole
            // chain up to the top level.
            if (node == null) return;
            node.Expanded = bExpand;
            ExpandControlNode(node.Parent, bExpand);
        }

        #region 用于判断选择的是否同级

        /// <summary>
        /// 得到最近的可见的行
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private int GetNearVisible(int index)
        {
            // Walks upward from index to the nearest visible row and returns index unchanged if
            // that row is already visible. Stepping down to row 0 ends the search with -2, so row
            // 0 is never returned from the loop. For example, index 5 with rows 3 to 5 hidden
            // returns 2.
            while (!this.Rows[index].IsVisible)
            {
                index--;
                if (index == 0)
                {
                    index = -2;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// 判断两行或者两行以上的行是否同级
        /// </summary>
        /// <param name="rowCollections"></param>
        /// <returns></returns>
        public bool SamLevel(List<Row> rowCollections)
        {
            // -100 is a sentinel meaning no level has been recorded yet. Rows without a Node are
            // skipped, and the first node row's Level becomes the reference. An empty list, or one
            // with no node rows, returns true. Only depth is compared, not parents, so cousins at
            // the same depth also count as the same level.
            int parentIndex = -100;
            for (int i = 0; i < rowCollections.Count; i++)
            {
                if (rowCollections[i].Node == null) continue;

                if (parentIndex == -100)
                {
                    parentIndex = rowCollections[i].Node.Level;
                    continue;
                }
                if (rowCollections[i].Node.Level != parentIndex)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        /// 把节点都隐藏掉，为了界面上不显示节点，每次更新的时候都加一遍就ok了
        /// </summary>
        public void SetNodeTreeHide()
        {
            // Clears IsNode on every row, including header rows, so no outline is drawn.
            // UpdateNode sets IsNode again, so this has to run again after each rebuild.
            RowCollection rowCollection = this.Rows;
            for (int i = 0; i < rowCollection.Count; i++)
            {
                if (rowCollection[i] == null) continue;
                rowCollection[i].IsNode = false;
            }
        }
        #endregion

        /// <summary>
        /// 从当前节点遍历到最后一个节点
        /// </summary>
        /// <param name="item"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private bool DeleItemNodes(T item, int index)
        {
            // Removes item.GetEnumerator().Count rows starting at index, or does nothing and
            // returns false when the block would fall outside the rows. For example, with 10 rows,
            // index 7 and a count of 4, 7 + 4 = 11 > 10 gives false.
            if (index < 0 || index + item.GetEnumerator().Count > this.Rows.Count) { return false; };
            this.Rows.RemoveRange(index, item.GetEnumerator().Count);
            return true;
        }

        #region 复制操作

        #region 复制当前选定的行

        public T CopyItem()
        {
            return GetSelectItem();
        }
        public List<T> CopyItems()
        {
            return GetSelectItemList();
        }
        #endregion

        #endregion

        #region 传值到前台类

        /// <summary>
        /// 根据委托方法判断业务层是否要放新的行
        /// </summary>
        /// <param name="curentData"></param>
        /// <param name="newRow"></param>
        protected virtual bool OnUpdateData(T curentData, Row newRow)
        {
            // Returns false when nobody subscribes. UpdateNode and UpdateOneRow raise
            // UpdateDataEvent directly rather than calling this method.
            if (this.UpdateDataEvent != null)
            {
                return this.UpdateDataEvent(curentData, newRow);
            }
            return false;
        }
        #endregion

        #region 树型结构

        /// <summary>
        /// 获取当前节点的及其子集
        /// </summary>
        /// <param name="curNode"></param>
        /// <returns></returns>
        public List<Node> GetChildEnumerator(Node curNode)
        {
            // Returns null for a null node. Otherwise the list starts with curNode, and each
            // level's direct children are added before recursing into them. For example, A with
            // children B and C, where B has D, gives A, B, C, D.
            if (curNode == null) return default(List<Node>);
            List<Node> nodeList = new List<Node>();
            nodeList.Add(curNode);
            this.GetChildNodeIterator(nodeList, curNode);
            return nodeList;
        }

        private void GetChildNodeIterator(List<Node> nodeList, Node curNode)
        {
            nodeList.AddRange(curNode.Nodes);
            foreach (Node node in curNode.Nodes)
            {
                if (curNode == null) continue;
                this.GetChildNodeIterator(nodeList, node);
            }
        }
        #endregion

        #region 定位

        /// <summary>
        /// 设置当前焦点节点 
        /// </summary>
        /// <param name="entity">要设置的当前节点的实体</param>
        /// <param name="col"></param>
        public void SetFocusedNode(T entity, int col = -1)
        {
            // FindRowByUserData already moves the cursor to the matching row. Select then applies
            // the column: a col of 0 or less keeps the current column. When the entity is not
            // found, the current row is selected with the given col.
            Row row = this.FindRowByUserData(entity);
            if (row == null)
            {
                this.Select(this.Row, col);
                return;
            }
            if (col > 0)
            {
                this.Select(row.Index, col);
            }
            else
            {
                this.Select(row.Index, this.Col);
            }
        }
        #endregion

        /// <summary>
        /// 列的初始化
        /// </summary>
        private void InitialColumn()
        {
            // Cols.Count is first cut to 1, dropping every data column and its settings, then
            // grown to ColumnList.Count + 1. The frozen column count is saved and restored around
            // this.
            this.AllowMergingFixed = AllowMergingEnum.FixedOnly;
            this.AllowSorting = AllowSortingEnum.None;
            int frozen = this.Cols.Frozen;
            this.Cols.Count = 1;
            this.Cols.Count = this.ColumnList.Count + 1;
            this.Cols.Frozen = frozen;
            this.Cols[0].AllowEditing = false;
            // In two-row header mode, row 0 merges equal neighbouring cells (shared parent
            // captions) while row 1 does not. Column 0 gets the same text in both fixed rows so it
            // can merge vertically.
            if (m_blnFixed == true)//指示固定行是否启用
            {
                this.Cols[1].AllowEditing = false;
                this.Rows[0].AllowMerging = true;
                this.Rows[1].AllowMerging = false;
                this.Cols[0].AllowMerging = true;
                this[0, 0] = this[1, 0] = " ";
            }
            for (int i = 1; i <= this.ColumnList.Count; i++)
            {
                this.Cols[i].Name = ColumnList[i - 1].Name;
                this.Cols[i].Visible = ColumnList[i - 1].Visable;
                this.Cols[i].Width = ColumnList[i - 1].Width;
                this.Cols[i].AllowMerging = true;
                this.Cols[i].AllowEditing = ColumnList[i - 1].Editable;
                this.Cols[i].DataType = ColumnList[i - 1].DataType;
                if (ColumnList[i - 1].TextAlign != TextAlign.Default)
                {
                    this.Cols[i].TextAlign = SetTextAlign(ColumnList[i - 1].TextAlign);
                }
                // A combo-list column is always made editable, whatever Editable says, and its
                // alignment is set even when TextAlign is Default, which maps to left.
                if (ColumnList[i - 1].ComboListValue != null)
                {
                    this.Cols[i].ComboList = ColumnList[i - 1].ComboListValue;
                    this.Cols[i].TextAlign = SetTextAlign(ColumnList[i - 1].TextAlign);
                    this.Cols[i].AllowEditing = true;
                }
                if (ColumnList[i - 1].DataMapValue != null)
                {
                    this.Cols[i].DataMap = ColumnList[i - 1].DataMapValue;
                }
                //设置列名,判断是否是固定行
                if (m_blnFixed == true)
                {
                    // With a ParentName, row 0 holds the parent caption and row 1 the column's own
                    // caption, so neighbouring columns sharing a ParentName merge in row 0.
                    // Without one, the caption goes in both rows so the two cells merge
                    // vertically.
                    if (ColumnList[i - 1].ParentName != null)
                    {
                        this[0, i] = ColumnList[i - 1].ParentName;
                        this[1, i] = ColumnList[i - 1].Caption;
                    }
                    else
                    {
                        this[0, i] = this[1, i] = ColumnList[i - 1].Caption;
                    }
                }
                else
                {
                    this.Cols[i].Caption = ColumnList[i - 1].Caption;
                }
            }
            // Adding one turns the ColumnList position into a grid column index, because grid
            // column 0 is the leading column.
            this.Tree.Column = ShowTreeColIndex + 1;
            InitializeStyle();
            if (m_blnFixed == true)
            {
                this.Rows[1].TextAlign = TextAlignEnum.CenterCenter;
            }
        }

        /// <summary>
        /// Maps the column alignment to a vertically centred grid alignment. Default and any
        /// unlisted value both give left.
        /// </summary>
        private TextAlignEnum SetTextAlign(TextAlign textAlign)
        {
            switch (textAlign)
            {
                case TextAlign.Default:
                    return TextAlignEnum.LeftCenter;
                case TextAlign.Left:
                    return TextAlignEnum.LeftCenter;
                case TextAlign.Center:
                    return TextAlignEnum.CenterCenter;
                case TextAlign.Right:
                    return TextAlignEnum.RightCenter;
                default:
                    return TextAlignEnum.LeftCenter;
            }
        }

        private void InitializeStyle()
        {
            C0FlexGridExtend.SetStyle(this);
        }

        #region 建立树 不反射

        /// <summary>
        /// 重建树
        /// </summary>
        /// <param name="dataItem"></param>
        /// <param name="level"></param>
        private void UpdateNode(T dataItem, int level)
        {
            // The row is appended before it is filled, so the depth-first recursion keeps each
            // item directly followed by its subtree.
            Row row = this.Rows.Insert(this.Rows.Count);
            bool blnIsShow = true;
            if (m_isReflect)
            {
                for (int i = 0; i < ColumnList.Count; ++i)
                {
                    // A column with no matching property gets an empty cell.
                    PropertyInfo info = dataItem.GetType().GetProperty(ColumnList[i].Name);//personinfo.checkedvalue
                    if (info == null)
                    {
                        row[ColumnList[i].Name] = "";
                    }
                    else
                    {
                        // A decimal value of zero is shown as an empty cell; any other value is
                        // stored as read.
                        if (info.GetValue(dataItem, null) is decimal && CommonFunctions.ToDecimal(info.GetValue(dataItem, null)) == 0)
                        {
                            row[ColumnList[i].Name] = "";
                        }
                        else row[ColumnList[i].Name] = info.GetValue(dataItem, null);

                    }
                }
            }
            else
            {
                if (this.UpdateDataEvent != null)
                {
                    blnIsShow = this.UpdateDataEvent(dataItem, row);
                }
            }

            if (blnIsShow)
            {
                row.UserData = dataItem;
                row.IsNode = true;
                row.Node.Level = level;
            }
            else
            {
                // A row the event rejects is removed, but the item's children are still visited
                // below at level + 1.
                this.Rows.Remove(row);
            }
            // With ShowChildren false, only the items passed in by the caller get rows.
            if (dataItem.Children.Count == 0) return;
            if (!ShowChildren) return;
            for (int i = 0; i < dataItem.Children.Count; ++i)
            {
                UpdateNode(dataItem.Children[i], level + 1);//Rescursive
            }
            // Expanded is applied after the children are inserted, so the collapse covers the
            // child rows just added.
            if (blnIsShow)
            {
                row.Node.Expanded = dataItem.Expanded;
            }
        }
        #endregion

        /// <summary>
        /// 该控件程序员使用
        /// </summary>
        public void UpdateRows()
        {
            // Same flow as Populate: capture focus, reset rows, rebuild, restore focus. It always
            // skips the root, leaves the columns alone, and builds flat rows through UpdateOneRow,
            // which needs an UpdateDataEvent subscriber.
            Object rowUserData = null;
            if (this.FocusedNode != null)
                rowUserData = this.FocusedNode.UserData;
            this.BeginUpdate();
            if (m_blnFixed)
            {
                this.Rows.Count = 2;
            }
            else
            {
                this.Rows.Count = 1;
            }
           
            if (null == this.CustomSource)
            {
                this.EndUpdate();
                return;
            }
           
            for (int i = 0; i < this.CustomSource.Children.Count; ++i)
            {
                T dataItem = this.CustomSource.Children[i];
                UpdateOneRow(dataItem, 0);
            }
            this.EndUpdate();
            //Update the selected source
            if (rowUserData != null)
            {
                FindRowByUserData(rowUserData);
            }
        }

        /// <summary>
        /// [接口程序员使用]
        /// 更新树形结构
        /// </summary>
        /// <param name="dataItem"></param>
        /// <param name="level"></param>
        private void UpdateOneRow(T dataItem, int level)
        {
            // With no subscriber nothing is inserted, so the grid keeps only its header rows. Rows
            // get IsNode = false, which is why row.Node is checked before Expanded is set;
            // children are visited even when the parent row is removed.
            if (this.UpdateDataEvent == null) return;
            Row row = this.Rows.Insert(this.Rows.Count);
            bool blnIsShow = this.UpdateDataEvent(dataItem, row);
            if (blnIsShow)
            {
                row.UserData = dataItem;
                row.IsNode = false;
            }
            else
            {
                this.Rows.Remove(row);
            }
            if (dataItem.Children.Count == 0) return;
            for (int i = 0; i < dataItem.Children.Count; ++i)
            {
                UpdateOneRow(dataItem.Children[i], level + 1);//Rescursive
            }
            if (blnIsShow && row.Node != null)
            {
                row.Node.Expanded = dataItem.Expanded;
            }
        }

        #region Override

        protected override void OnAfterCollapse(RowColEventArgs e)
        {
            // Runs the class's own collapse handler before the base event is raised.
            C1FlexGridExtend_AfterCollapse(this, e);
            base.OnAfterCollapse(e);
        }

        /// <summary>
        /// Cell value captured when editing starts, so OnAfterEdit can put it back.
        /// </summary>
        private object oldValue;
        protected override void OnBeforeEdit(RowColEventArgs e)
        {
            oldValue = this.GetData(e.Row, e.Col);
            base.OnBeforeEdit(e);
        }


        /// <summary>
        /// If the helper's length check fails, the cell goes back to oldValue. The base AfterEdit,
        /// and with it any subscriber, runs only when the decimal check on oldValue passes.
        /// </summary>
        protected override void OnAfterEdit(RowColEventArgs e)
        {
            //修改值，前台取得是否超过文本长度以及对小数进行限制值
            if (!C1FlexGridHelper.CheckInputValueLength(this, e))
            {
                this[e.Row, e.Col] = oldValue;
            }


            if (C1FlexGridHelper.CheckInputDecimal(this, oldValue))
            {
                base.OnAfterEdit(e);
            }
        }

        protected override void OnAfterRowColChange(RangeEventArgs e)
        {
            C0FlexGridExtend.FlexGrid_RowColChange(this, e);
            base.OnAfterRowColChange(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            C0FlexGridExtend.FlexGridOnMouseDown(this, e);
            base.OnMouseDown(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            C0FlexGridExtend.C1FlexGridExtend_KeyDown(this, e);
            base.OnKeyDown(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            // With no current row, the method returns before base.OnDoubleClick, so no DoubleClick
            // event is raised.
            if (this.Row < 0) return;
            Row row = null;
            row = this.Rows[this.Row];
            // The expansion is toggled only for a node row, with the cursor on the tree column and
            // that column not editable.
            if (row != null && row.IsNode &&
                this.Col == this.Tree.Column && !this.Cols[this.Col].AllowEditing)
            {
                Node n = row.Node;
                n.Expanded = !n.Expanded;
            }
            base.OnDoubleClick(e);
        }
        #endregion
    }
}
