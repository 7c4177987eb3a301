/*
 * Shows quantity entities as a tree in the grid and keeps the rows in step with the model after
 * moves, deletions and recalculation. Every operation finds a row with GetRowByUserData, which
 * matches the row whose UserData is the very same object. UpdateData picks the nearest enclosing
 * combination or bill entity. It then either rebuilds that entity's rows in place or, if it has no
 * row yet, inserts it after its previous sibling's subtree or under its parent. Changes are
 * wrapped in BeginUpdate/EndUpdate or BeginInit/EndInit so the grid redraws once at the end.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.CustomControls;
using Model.ProjectModel;
using Business.CalculateQuantity;
 
namespace UI.Project.QuantityEdit
{
    public partial class CombinationFlexGrid<T> : C1FlexGridExtend<T> where T : DataTreeBase<T>
    {
        /// <summary>
        /// The base constructor always receives false, false and 1, and the caller's arguments are
        /// applied afterwards through the properties.
        /// </summary>
        public CombinationFlexGrid(bool isReflect = false, bool isFixed = false, int treeColumn = 1):base(false,false,1)
        {
            this.IsReflect = isReflect;
            this.BlnFixed = isFixed;
            this.ShowTreeColIndex = treeColumn;
        }

        #region 下移
        /// <summary>
        /// If the entity has no row, nothing moves, but focus is still set to the entity.
        /// </summary>
        public void MoveDownOperation(T entity)
        {
            this.BeginUpdate();

            Row curRow = GetRowByUserData(entity);
            if (curRow != null)
            {
                curRow.Node.Move(NodeMoveEnum.Down);
            }

            SetFocusedNode(entity);

            this.EndUpdate();

        }
        #endregion

        #region 上移
        public void MoveUpOperation(T entity)
        {
            BeginUpdate();

            Row curRow = GetRowByUserData(entity);
            if (curRow != null)
            {
                curRow.Node.Move(NodeMoveEnum.Up);
            }

            SetFocusedNode(entity);

            EndUpdate();
        }
        #endregion

        #region 删除
        /// <summary>
        /// Accepts either a List&lt;T&gt; or a single entity. Each found row runs UpdateParentData
        /// before its node is removed. Afterwards the cursor goes to the node that followed the
        /// deleted item, or else to the old focused index if it is still in range, or else to row
        /// 2.
        /// </summary>
        public void DeleteQuantity(object refreshValue)
        {
            if (null == refreshValue) return;

            Node lastDeleteNode = null;

            //当前焦点的位置
            int selectIndex = FocusedNode.Index;

            this.BeginUpdate();

            if (refreshValue is List<T>)
            {
                List<T> lstTree = refreshValue as List<T>;

                for (int i = 0; i < lstTree.Count; i++)
                {
                    T quantity = lstTree[i];

                    Row rowQuantity = GetRowByUserData(quantity);
                    if (rowQuantity != null)
                    {
                        // Only the last item in the list records its following node, and it does
                        // so before removal, while the node is still in the tree.
                        if (i == lstTree.Count - 1)
                        {
                            lastDeleteNode = rowQuantity.Node.GetNode(NodeTypeEnum.OnNextTree);
                        }

                        // Parent data is updated while the row is still attached, before
                        // RemoveNode detaches it.
                        UpdateParentData(rowQuantity,false);

                        rowQuantity.Node.RemoveNode();
                    }
                }
            }
            else
            {
                Row curRow = GetRowByUserData(refreshValue);
                if (curRow != null)
                {
                    UpdateParentData(curRow, false);

                    lastDeleteNode = curRow.Node.GetNode(NodeTypeEnum.OnNextTree);

                    curRow.Node.RemoveNode();
                }
            }

            this.EndUpdate();

            if (lastDeleteNode != null)
            {
                Select(lastDeleteNode.Row.Index, Col); 
            }
            else
            {
                if (Rows.Count > selectIndex)
                {
                    Select(selectIndex, Col); // 设置焦点（删除时，光标定位）
                }
                else
                {
                    Row = 2;
                }
            }
        }
        #endregion

        #region 刷新数据
        public void UpdateData(T entity, bool blnFocuseRow = true)
        {
            if (null == entity) return;

            // The column and scroll position are saved before the rebuild so they can be restored
            // afterwards.
            int col = base.Col;

            int toprow = TopRow;

            this.BeginInit();

            QuantityBaseEntity quantity = entity as QuantityBaseEntity;

            // Chooses what to refresh in this order: the owning combination, then the owning bill
            // quantity, then the entity itself only if it is a single fee. In any other case
            // nothing is rebuilt, but focus still moves.
            QuantityBaseEntity baseEntity = quantity.GetBelongCombination();
            if (null != baseEntity)
            {
                RefreshQuantityData(baseEntity);
            }
            else
            {
                QuantityBaseEntity billEntity = quantity.GetBelongBillQuantity();
                if (null != billEntity)
                {
                    RefreshQuantityData(billEntity);
                }
                else if (quantity.TypeID == QuantityType.SINGLEFEE)
                {
                    RefreshQuantityData(quantity);
                }
            }

            this.EndInit();

            if (blnFocuseRow)
            {
                BeginUpdate();

                SetFocusedNode(entity, col); // focuse指定的行

                TopRow = toprow;

                EndUpdate();

            }
            
        }

        /// <summary>
        /// When the entity already has a row, all of its descendant rows are removed and
        /// UpdateRowData writes them again. Writing starts one index before the row, at the row's
        /// own level. When the entity has no row, it is handed to the insert path for its type.
        /// </summary>
        private void RefreshQuantityData(QuantityBaseEntity quantity)
        {
            Row row = GetRowByUserData(quantity);
            if (null != row)
            {
                int index = row.Index - 1;//包括父节点

                int level=row.Node.Level;

                //先删除再插入
                foreach (Node childNode in this.GetChildEnumerator(row.Node))
                {
                    Rows.Remove(childNode.Row);
                }

                UpdateRowData(quantity, ref index, level);


                //为了消除设备、主材在定额前算取结果不正确
                Row curRow = GetRowByUserData(quantity);

                if (null != curRow)
                {
                    UpdateParentData(curRow, false);
                }
            }
            else
            {
                // Entities that are neither combination, bill nor single fee and have no row are
                // left untouched.
                if (quantity.TypeID == QuantityType.COMBINATION)
                {
                    RefreshCombinationData(quantity);
                }
                else if (quantity.TypeID == QuantityType.BILL || quantity.TypeID == QuantityType.SINGLEFEE) //清单和独立费 //总概算
                {
                    RefreshBillOrSingleData(quantity);
                }
            }
        }

        private void RefreshBillOrSingleData(QuantityBaseEntity quantity)
        {
            QuantityBaseEntity QuantityTable = quantity.Project.CombinationQuantityTable.Children[1];//清单

            // Only direct children of that table are inserted; for any other entity nothing
            // happens.
            if (QuantityTable.Children.Contains(quantity))
            {
                //与上一个平级
                int preIndex = QuantityTable.Children.IndexOf(quantity);
                if (preIndex > 0)
                {
                    Row preRow = GetRowByUserData(QuantityTable.Children[preIndex - 1]);
                    if (null != preRow)
                    {
                        // The new rows go after the previous sibling and its whole subtree.
                        // Example: the sibling is at row 5 and has two children, one of which has
                        // a child, so index becomes 5 + 3 = 8.
                        int index = preRow.Index;
                        GetChildrenCount(preRow.Node, ref index);
                        int level = preRow.Node.Level;

                        UpdateParentData(preRow, false);

                        UpdateRowData(quantity, ref index, level);
                    }
                }
                else
                {
                    //清单
                    Row preRow = GetRowByUserData(QuantityTable);
                    if (null != preRow)
                    {
                        int index = preRow.Index;
                        int level = preRow.Node.Level;

                        UpdateParentData(preRow, false);

                        // The first child is written directly after the table row, one level
                        // deeper.
                        UpdateRowData(quantity, ref index, level + 1);
                    }

                }
            }
        }

        private void RefreshCombinationData(QuantityBaseEntity quantity)
        {
            // With a previous sibling, the entity is placed at that sibling's level after its
            // subtree. Without one, it is placed right under the parent row, and there
            // UpdateParentData is called with true instead of false.
            QuantityBaseEntity preQuantity = quantity.GetNode(QuantityBaseEntity.NodeType.PreviousSibling);

            //只有项目特征时，而单价特征未生成时，基础单价插入父行后
            if (null == preQuantity) 
            {
                Row parentRow = GetRowByUserData(quantity.Parent);
                if (null != parentRow) // 有组合节点时
                {
                    int index = parentRow.Index;
                    int level = parentRow.Node.Level;

                    UpdateParentData(parentRow, true);
                    
                    UpdateRowData(quantity, ref index, level + 1);
                }
            }
            else
            {
                Row preRow = GetRowByUserData(preQuantity);
                if (null != preRow) // 有组合节点时
                {
                    //重新组合时，有可能换行了（和上层工料机同级）
                    int index = preRow.Index;
                    GetChildrenCount(preRow.Node, ref index);
                    int level = preRow.Node.Level;

                    UpdateParentData(preRow, false);

                    UpdateRowData(quantity, ref index, level);
                }
            }
        }
        #endregion

        #region 获取一行的数据
        /// <summary>
        /// Linear scan comparing references. Returns the first row holding exactly this object, or
        /// null if none does, including when dataItem is null.
        /// </summary>
        public Row GetRowByUserData(Object dataItem)
        {
            foreach (Row r in this.Rows)
            {
                if (r.UserData == null) continue;
                if (r.UserData == dataItem)
                {
                    return r;
                }
            }
            return null;
        }
        #endregion

        #region 递归计算当前行的后代子节点
        /// <summary>
        ///  递归计算当前行的后代子节点
        /// </summary>
        private void GetChildrenCount(Node curNode,ref int count)
        {
            //递归计算当前行的后代子节点
            if (curNode.Nodes.Count() > 0)
            {
                count = count + curNode.Nodes.Count();
            }

            foreach (Node node in curNode.Nodes)
            {
                GetChildrenCount(node, ref count);
            }
        }
        #endregion
    }
}
