/*
 * Moves one tree item a place down as an undoable command. Without isSort it delegates to the tree
 * operation, using MoveDown for Redo and MoveUp for Undo. With isSort it reorders the Children
 * list directly and then resets the parent's sort values. That list belongs to the item's
 * combination parent or, when there is none, to the second child of the project's combination
 * quantity table if that list holds the item. If no such parent is found, both methods return
 * false.
 */
using Base.BaseInterface;
using Model.ProjectModel;

namespace Business.Command
{
    public class MoveDownCommand<T> : ICommand
        where T : IDataTreeBase<T>
    {
        private ITreeOperation<T> m_operation;
        private T m_item;
        private bool m_isSort = false;

        public object RefreshData { get; set; }

        /// <summary>
        /// 下移命令
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="item"></param>
        /// <param name="isSort"></param>
        public MoveDownCommand(ITreeOperation<T> operation, T item, bool isSort = false)
        {
            m_isSort = isSort;
            m_operation = operation;
            m_item = item;
        }

        #region ICommand 成员

        /// <summary>
        /// 撤销下移
        /// </summary>
        /// <returns></returns>
        public bool Undo()
        {
            bool flag = false;
            if (m_isSort)
            {
                // Sort mode needs the item to be a QuantityBaseEntity that has a Project.
                QuantityBaseEntity qb = m_item as QuantityBaseEntity;

                QuantityBaseEntity parent = null;

                if (qb.CombinationParent != null)
                {
                    parent = qb.CombinationParent;
                }
                else if (qb.Project.CombinationQuantityTable.Children[1].Children.Contains(qb))
                {
                    parent = qb.Project.CombinationQuantityTable.Children[1];
                }

                if (parent != null && parent.Children.Contains(qb))
                {
                    // Undo moves the item back up one place; for example, children [a, c, b] with
                    // b at index 2 become [a, b, c].
                    int index = parent.Children.IndexOf(qb);
                    if (index > 0 && index < parent.Children.Count)
                    {
                        parent.Children.RemoveAt(index);
                        parent.Children.Insert(index - 1, qb);
                        // The list is changed first, and the sort values are then set from it.
                        parent.SetChildrenSortValue();
                        flag = true;
                    }
                    else
                    {
                        return true;
                    }
                }

                return flag;
            }
            else
                flag = m_operation.MoveUp(m_item);

            return flag;
        }

        /// <summary>
        /// 重做下移
        /// </summary>
        /// <returns></returns>
        public bool Redo()
        {
            bool flag = false;
            if (m_isSort)
            {
                QuantityBaseEntity qb = m_item as QuantityBaseEntity;
                QuantityBaseEntity parent = null;

                // The combination parent takes precedence; the quantity table lookup is tried only
                // when it is null.
                if (qb.CombinationParent != null)
                {
                    parent = qb.CombinationParent;
                }
                else if (qb.Project.CombinationQuantityTable.Children[1].Children.Contains(qb))
                {
                    parent = qb.Project.CombinationQuantityTable.Children[1];
                }

                if (parent != null && parent.Children.Contains(qb))
                {
                    // At the last item it reports failure without changing anything.
                    int index = parent.Children.IndexOf(qb);
                    if (index >= parent.Children.Count - 1)
                        return false;
                    // For example, children [a, b, c] with b at index 1: RemoveAt gives [a, c],
                    // and Insert at 2 gives [a, c, b].
                    parent.Children.RemoveAt(index);
                    parent.Children.Insert(index + 1, qb);
                    parent.SetChildrenSortValue();
                    flag = true;
                }

                return flag;
            }
            else
                flag = m_operation.MoveDown(m_item);

            return flag;
        }

        #endregion
    }
}
