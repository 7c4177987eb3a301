/*
 * Moves one tree item a place up as an undoable command, the counterpart of the down-move command.
 * Without isSort, Redo calls the tree operation's MoveUp and Undo calls its MoveDown. With isSort
 * it edits the Children list itself and then resets the parent's sort values. The parent is the
 * item's combination parent, or else the second child of the project's combination quantity table
 * when that child contains the item. If no parent is found, the method returns false.
 */
using Base.BaseInterface;
using Model.ProjectModel;

namespace Business.Command
{
    public class MoveUpCommand<T> : ICommand where T : IDataTreeBase<T>
    {
        private ITreeOperation<T> m_operation;
        private T m_item;
        private bool m_isSort = false;

        public object RefreshData { get; set; }

        /// <summary>
        /// 上移命令
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="item"></param>
        /// <param name="isSort"></param>
        public MoveUpCommand(ITreeOperation<T> operation, T item, bool isSort = false)
        {
            m_isSort = isSort;
            m_operation = operation;
            m_item = item;
        }


        #region ICommand 成员

        /// <summary>
        /// 撤销上移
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
                    int index = parent.Children.IndexOf(qb);
                    // Undo puts the item one place lower; for example, [b, a, c] with b at index 0
                    // becomes [a, b, c].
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

        /// <summary>
        /// 重做上移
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
                    int index = parent.Children.IndexOf(qb);
                    // The first item cannot move up. Redo then reports failure without changing
                    // anything.
                    if (index > 0 && index < parent.Children.Count)
                    {
                        // For example, children [a, b, c] with c at index 2: RemoveAt gives [a,
                        // b], and Insert at 1 gives [a, c, b].
                        parent.Children.RemoveAt(index);
                        parent.Children.Insert(index - 1, qb);
                        // Sort values are reset from the new list order.
                        parent.SetChildrenSortValue();
                        flag = true;
                    }
                    else
                    {
                        return false;
                    }
                }

                return flag;
            }
            else
                flag = m_operation.MoveUp(m_item);

            return flag;
        }

        #endregion
    }
}
