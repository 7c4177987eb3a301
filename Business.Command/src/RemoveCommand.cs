/*
 * Removes an item from the tree as an undoable command. Redo deletes it through the operation's
 * Remove, and Undo inserts it back under the stored parent at the stored index.
 */
using Base.BaseInterface;

namespace Business.Command
{
    public class RemoveCommand<T> : ICommand
        where T : IDataTreeBase<T>
    {
        private ITreeOperation<T> m_operation;
        private T m_item;
        private T m_parentItem;
        private int m_index;

        /// <summary>
        /// 移除命令 
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="parentOperatin">父项</param>
        /// <param name="revomeItem">移除项</param>
        /// <param name="index">插入索引</param>
        public RemoveCommand(ITreeOperation<T> operation, T parentOperatin, T revomeItem, int index)
        {
            m_operation = operation;
            m_item = revomeItem;
            m_index = index;
            m_parentItem = parentOperatin;
        }

        #region ICommand 成员

        public bool Undo()
        {
            // Undo relies on the index passed to the constructor to place the item back under the
            // parent.
            return m_operation.InsertChild(m_parentItem, m_item, m_index);
        }

        public bool Redo()
        {
            return m_operation.Remove(m_item);
        }

        public object RefreshData { get; set; }

        #endregion
    }
}
