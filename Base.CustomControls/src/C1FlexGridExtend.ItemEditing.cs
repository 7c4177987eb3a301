/*
 * Provides the editing operations of the tree grid. Each row's UserData holds a data item of type
 * T, and the items form a tree under CustomSource. Each change is made on the data tree first,
 * through the item's own Add, AddChild, Replace, MoveUp or MoveDown. Only when that call succeeds
 * is the grid refreshed, either by a full Populate or by inserting just the new item's rows, and
 * focus then moves to the affected item. SetItemText writes cell text back into the focused item
 * by reflection and refreshes only that row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using C1.Win.C1FlexGrid;
using Base.BaseData;
using Base.BaseSetting;

namespace Base.CustomControls
{
    /// <summary>
    /// 树表的编辑操作: 对选中的数据项增删、移动、替换、改值, 改动数据树后重建表格并定位到操作的数据项
    /// </summary>
    public partial class C1FlexGridExtend<T>
    {
        #region 选择

        /// <summary>
        /// 当前行的数据项; 没有时为null
        /// </summary>
        public T GetSelectItem()
        {
            Row row = this.FocusedNode;
            // The as cast gives null when the row holds something other than a T.
            return row == null ? null : row.UserData as T;
        }

        /// <summary>
        /// 选中且可见的各行的数据项; 没有选中行时为当前行的数据项
        /// </summary>
        public List<T> GetSelectItemList()
        {
            List<T> list = new List<T>();
            foreach (Row row in this.VisableSelected)
            {
                T item = row.UserData as T;
                // The Contains check keeps each item once even if several rows carry it. Order
                // follows the selection.
                if (item != null && !list.Contains(item)) list.Add(item);
            }
            // This fallback makes the list non-empty whenever there is a current item.
            if (list.Count == 0 && GetSelectItem() != null) list.Add(GetSelectItem());
            return list;
        }

        /// <summary>
        /// 当前行的数据(按给定类型)
        /// </summary>
        public TItem GetSelectedItem<TItem>() where TItem : class
        {
            return C1FlexGridHelper.GetSelectedItem<TItem>(this);
        }

        /// <summary>
        /// 当前行
        /// </summary>
        public Row GetSelectedRow()
        {
            return C1FlexGridHelper.GetSelectedRow(this);
        }

        #endregion

        #region 增加、删除、替换、移动

        /// <summary>
        /// 重建表格(表格显示了根节点时仍显示根节点)
        /// </summary>
        private void Rebuild()
        {
            // CustomSource has a row only when the root was shown, so the rebuild keeps the same
            // mode.
            Populate(false, this.CustomSource != null && C1FlexGridHelper.GetRowByUserData(this, this.CustomSource) != null);
        }

        /// <summary>
        /// 新数据项加入数据树后更新表格并定位到它
        /// </summary>
        /// <param name="newItem">新数据项(已加入数据树)</param>
        /// <param name="index">不重建表格时新项的行的位置</param>
        /// <param name="level">不重建表格时新项的级别</param>
        /// <param name="isRebuild">是否重建表格; 否则只插入新项的各行</param>
        private void ShowNewItem(T newItem, int index, int level, bool isRebuild)
        {
            if (isRebuild)
            {
                Rebuild();
            }
            else
            {
                // Only the new item's rows are inserted at index, followed by a light Update.
                // Focus is set in both branches.
                InsertNodesByData(newItem, ref index, level);
                Update(false);
            }
            SetFocusedNode(newItem);
        }

        /// <summary>
        /// 数据项的下级的级别(数据项没有行时为0)
        /// </summary>
        private int ChildLevel(T item)
        {
            Row row = item == null ? null : C1FlexGridHelper.GetRowByUserData(this, item);
            // Example: an item whose row is a level-2 node gives 3. An item without a row, such as
            // a hidden root, gives 0.
            return row != null && row.IsNode ? row.Node.Level + 1 : 0;
        }

        /// <summary>
        /// 在当前数据项之后插入同级数据项; 没有当前项时加到数据源的最后
        /// </summary>
        /// <param name="newItem">新数据项</param>
        /// <param name="isRebuild">是否重建表格</param>
        /// <returns>是否成功</returns>
        public bool InsertItem(T newItem, bool isRebuild = true)
        {
            if (newItem == null) return false;
            T current = GetSelectItem();
            if (current != null && current.Parent != null)
            {
                // 新项的行放在当前项及其下级的各行之后
                int index = this.FocusedNode.Index + current.GetEnumerator().Count;
                int level = this.FocusedNode.IsNode ? this.FocusedNode.Node.Level : 0;
                // Add must leave the new item under the same parent as the current one. Otherwise
                // the grid is not refreshed and false is returned.
                if (!current.Add(newItem) || newItem.Parent != current.Parent) return false;
                ShowNewItem(newItem, index, level, isRebuild);
                return true;
            }
            // 当前项是显示出来的根节点时加为它的下级
            T parent = (current != null && current == this.CustomSource) ? current : this.CustomSource;
            if (parent == null || !parent.AddChild(newItem)) return false;
            ShowNewItem(newItem, this.Rows.Count, ChildLevel(parent), isRebuild);
            return true;
        }

        /// <summary>
        /// 在当前数据项下加入下级数据项(加在最后); 没有当前项时加到数据源
        /// </summary>
        /// <param name="newItem">新数据项</param>
        /// <param name="isRebuild">是否重建表格</param>
        /// <returns>是否成功</returns>
        public bool InsertChildItem(T newItem, bool isRebuild = true)
        {
            if (newItem == null) return false;
            T current = GetSelectItem();
            T parent = current ?? this.CustomSource;
            if (parent == null) return false;
            // Without a current item the rows go at the end. Otherwise they go after the current
            // item's rows, as in InsertItem.
            int index = current == null ? this.Rows.Count : this.FocusedNode.Index + current.GetEnumerator().Count;
            // The level is taken before AddChild changes the tree.
            int level = ChildLevel(parent);
            if (!parent.AddChild(newItem)) return false;
            // Expanded on the data item survives a rebuild. Expanding the focused node as well
            // shows the new rows when there is no rebuild.
            parent.Expanded = true;
            if (current != null && this.FocusedNode.IsNode) this.FocusedNode.Node.Expanded = true;
            ShowNewItem(newItem, index, level, isRebuild);
            return true;
        }

        /// <summary>
        /// 粘贴: 在当前数据项之后插入复制的数据项
        /// </summary>
        /// <param name="copyItem"></param>
        public void PastItem(T copyItem)
        {
            InsertItem(copyItem, true);
        }

        /// <summary>
        /// 删除选中的各数据项(没有选中行时删除当前项)
        /// </summary>
        /// <param name="isRebuild">是否重建表格</param>
        /// <param name="isSamLevel">是否要求选中的行同级; 不同级时不删除</param>
        /// <returns>是否删除了数据项</returns>
        public bool DeleteItems(bool isRebuild = true, bool isSamLevel = false)
        {
            // The selection is copied because deleting changes the rows.
            List<Row> rows = new List<Row>(this.VisableSelected);
            if (rows.Count == 0 && this.FocusedNode != null) rows.Add(this.FocusedNode);
            if (isSamLevel && !SamLevel(rows)) return false;
            // Items are collected before any deletion, because each DeleteItem may rebuild the
            // grid and leave the Row objects stale.
            List<T> items = new List<T>();
            foreach (Row row in rows)
            {
                T item = row.UserData as T;
                if (item != null) items.Add(item);
            }
            bool deleted = false;
            foreach (T item in items)
            {
                // Every item is tried even after a failure, and the result is true if any item was
                // deleted. With isRebuild the grid may be rebuilt once per item.
                if (DeleteItem(item, isRebuild)) deleted = true;
            }
            return deleted;
        }

        /// <summary>
        /// 删除选中的同级数据项; 选中的行不同级时不删除并返回false
        /// </summary>
        public bool DeleteSamLevelItems()
        {
            return DeleteItems(true, true);
        }

        /// <summary>
        /// 用新数据项替换当前数据项
        /// </summary>
        /// <param name="newItem"></param>
        /// <returns>是否成功</returns>
        public bool ReplaceItem(T newItem)
        {
            T current = GetSelectItem();
            if (current == null || newItem == null || !current.Replace(newItem)) return false;
            // A full rebuild, since the new item's subtree may differ from the old one.
            Rebuild();
            SetFocusedNode(newItem);
            return true;
        }

        /// <summary>
        /// 当前数据项在同级中上移一位
        /// </summary>
        public bool MoveUp()
        {
            T current = GetSelectItem();
            if (current == null || !current.MoveUp()) return false;
            Rebuild();
            // Focus goes back to the same item, whose row has moved after the rebuild.
            SetFocusedNode(current);
            return true;
        }

        /// <summary>
        /// 当前数据项在同级中下移一位
        /// </summary>
        public bool MoveDown()
        {
            T current = GetSelectItem();
            if (current == null || !current.MoveDown()) return false;
            Rebuild();
            SetFocusedNode(current);
            return true;
        }

        #endregion

        #region 修改

        /// <summary>
        /// 把单元格的文字写入当前数据项中与该列同名的属性, 并刷新该行
        /// </summary>
        /// <param name="text">单元格显示的文字</param>
        /// <param name="col">列</param>
        /// <returns>是否成功</returns>
        public bool SetItemText(string text, int col)
        {
            T current = GetSelectItem();
            // Grid column col maps to ColumnList[col - 1], so col 3 reads ColumnList[2]. Column 0
            // and columns past the list are rejected.
            if (current == null || this.ColumnList == null || col < 1 || col > this.ColumnList.Count) return false;
            PropertyInfo info = current.GetType().GetProperty(this.ColumnList[col - 1].Name);
            // 数据项的公共字段(如 Code、Name)同样可写
            FieldInfo field = info == null ? current.GetType().GetField(this.ColumnList[col - 1].Name) : null;
            // The property is tried first, then a public field of the same name. A read-only
            // property with no such field fails.
            if ((info == null || !info.CanWrite) && field == null) return false;
            try
            {
                object value = text;
                // 有数据映射的列, 显示的文字对应映射的键
                IDictionary map = this.Cols[col].DataMap;
                if (map != null)
                {
                    // Reverse lookup: value becomes the first key whose display text equals text.
                    // With no match the text itself is used.
                    foreach (DictionaryEntry entry in map)
                    {
                        if (Convert.ToString(entry.Value) == text) { value = entry.Key; break; }
                    }
                }
                Type memberType = info != null ? info.PropertyType : field.FieldType;
                Type type = Nullable.GetUnderlyingType(memberType) ?? memberType;
                if (value is string && type != typeof(string))
                {
                    string s = ((string)value).Trim();
                    // Blank text gives the default for a non-nullable value type and null for a
                    // nullable or reference type. Example: "" into an int gives 0, and into an
                    // int? gives null.
                    if (s.Length == 0) value = type.IsValueType && type == memberType ? Activator.CreateInstance(type) : null;
                    else value = type.IsEnum ? Enum.Parse(type, s) : Convert.ChangeType(s, type);
                }
                else if (value != null && !type.IsInstanceOfType(value))
                {
                    // A map key of another type is converted, for example an int key into an enum
                    // member through ToObject.
                    value = type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type);
                }
                if (info != null) info.SetValue(current, value, null);
                else field.SetValue(current, value);
            }
            catch (Exception ex)
            {
                // Conversion runs before SetValue, so a conversion failure leaves the item
                // unchanged. It is logged and false is returned without refreshing the row.
                PopMessage.WriteLog(ex);
                return false;
            }
            UpdateOneRow(this.FocusedNode);
            return true;
        }

        /// <summary>
        /// 按行的数据项刷新该行的单元格
        /// </summary>
        /// <param name="row"></param>
        private void UpdateOneRow(Row row)
        {
            T item = row.UserData as T;
            if (item == null) return;
            if (m_isReflect)
            {
                for (int i = 0; i < ColumnList.Count; ++i)
                {
                    PropertyInfo info = item.GetType().GetProperty(ColumnList[i].Name);
                    object value = info == null ? null : info.GetValue(item, null);
                    // Null and decimal zero show as empty. Other zeros, such as int 0, still show.
                    row[ColumnList[i].Name] = (value == null || (value is decimal && (decimal)value == 0)) ? "" : value;
                }
            }
            else
            {
                OnUpdateData(item, row);
            }
        }

        /// <summary>
        /// 节点展开或收起后, 把状态记到数据项上(重建表格时保持)
        /// </summary>
        private void C1FlexGridExtend_AfterCollapse(object sender, RowColEventArgs e)
        {
            if (e.Row < 0 || e.Row >= this.Rows.Count) return;
            Row row = this.Rows[e.Row];
            T item = row.UserData as T;
            // The expanded state is kept on the data item because a rebuild discards the rows.
            if (item != null && row.IsNode) item.Expanded = row.Node.Expanded;
        }

        #endregion
    }
}
