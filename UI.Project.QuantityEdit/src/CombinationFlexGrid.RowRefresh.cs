/*
 * Updates the tree grid in place after entities change, without rebuilding it. A command's refresh
 * data arrives as one entity or as a list and goes to UpdateData. UpdateRowData inserts an entity
 * and its descendants as nodes after a given row, and UpdateParentData rewrites the ancestors of a
 * changed row. OnUpdateData fills every row's cells and decides whether the row is shown.
 */
using System.Collections.Generic;
using C1.Win.C1FlexGrid;
using Model.ProjectModel;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 组合表格的局部刷新: 按命令刷新数据后的各行, 重建一个实体的各行, 刷新上级行的汇总值
    /// </summary>
    public partial class CombinationFlexGrid<T>
    {
        #region 刷新一组数据
        /// <summary>
        /// 刷新命令涉及的数据: 实体列表时逐个刷新并定位到最后一个, 单个实体时刷新并定位到它
        /// </summary>
        /// <param name="refreshData">命令的刷新数据</param>
        public void UpdateDataList(object refreshData)
        {
            // Anything that is not a List<T> is handled as a single entity through the
            // one-argument UpdateData call.
            List<T> list = refreshData as List<T>;
            if (list == null)
            {
                UpdateData(refreshData as T);
                return;
            }
            for (int i = 0; i < list.Count; i++)
            {
                // The flag is true only for the last element: with three entities, only list[2]
                // gets it.
                UpdateData(list[i], i == list.Count - 1);
            }
        }
        #endregion

        #region 插入一个实体的各行
        /// <summary>
        /// 在index之后插入实体及其下级的各行(单元格由UpdateDataEvent填写), index随插入的行后移
        /// </summary>
        /// <param name="quantity">实体</param>
        /// <param name="index">插入位置的前一行, 返回最后插入的行</param>
        /// <param name="level">实体的级别</param>
        private void UpdateRowData(QuantityBaseEntity quantity, ref int index, int level)
        {
            // The pre-increment makes index the new row's position. With index 5, the entity goes
            // to row 6, and a shown entity with two shown children leaves index at 8.
            Row row = Rows.Insert(++index);
            bool blnIsShow = OnUpdateData((T)(object)quantity, row);
            if (blnIsShow)
            {
                row.UserData = quantity;
                row.IsNode = true;
                row.Node.Level = level;
            }
            else
            {
                // 不显示的行去掉, 其下级仍按下一级插入(与重建表格时相同)
                Rows.Remove(row);
                // Stepping back makes the next insert reuse the removed position, so the
                // descendants close up without leaving a gap.
                index--;
            }
            if (!ShowChildren) return;
            foreach (QuantityBaseEntity child in quantity.Children)
            {
                UpdateRowData(child, ref index, level + 1);
            }
            if (blnIsShow)
            {
                // Expanded is set only after the child rows exist, so it governs them; a hidden
                // entity has no node to set.
                row.Node.Expanded = quantity.Expanded;
            }
        }
        #endregion

        #region 刷新上级的汇总值
        /// <summary>
        /// 下级变动后按数据项重写上级各行的单元格(合价等由上级汇总)
        /// </summary>
        /// <param name="row">变动的行</param>
        /// <param name="isIncludeSelf">是否也刷新该行本身</param>
        private void UpdateParentData(Row row, bool isIncludeSelf)
        {
            if (row == null || !row.IsNode) return;
            // With isIncludeSelf false, the changed row is left as it is and only its ancestors up
            // to the root are rewritten.
            Node node = isIncludeSelf ? row.Node : row.Node.GetNode(NodeTypeEnum.Parent);
            while (node != null)
            {
                // Ancestors whose UserData is not a T are passed over, but the walk still goes on
                // to the root.
                T item = node.Row.UserData as T;
                if (item != null)
                {
                    OnUpdateData(item, node.Row);
                }
                node = node.GetNode(NodeTypeEnum.Parent);
            }
        }
        #endregion
    }
}
