/*
 * Wraps adding an item next to an existing anchor entity as a reversible command. Redo hands both
 * the anchor entity and the new item to the tree operation's Add, while Undo needs only the item
 * and deletes it through Remove.
 */
using Base.BaseInterface;

namespace Business.Command
{
    public class AddCommand<T> : ICommand where T : IDataTreeBase<T>
    {
        private ITreeOperation<T> m_operation;
        private T m_item;
        private T m_operationEntity;

        public object RefreshData { get; set; }

        /// <summary>
        /// 添加命令
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="operationEntity"></param>
        /// <param name="item">插入项</param>
        public AddCommand(ITreeOperation<T> operation, T operationEntity, T item)
        {
            m_operation = operation;
            m_item = item;
            m_operationEntity = operationEntity;
        }

        #region ICommand 成员

        /// <summary>
        /// 撤销
        /// </summary>
        /// <returns></returns>
        public bool Undo()
        {
            // The anchor entity plays no part in undoing; removal goes by the item alone.
            return m_operation.Remove(m_item);
        }

        /// <summary>
        /// 重做
        /// </summary>
        /// <returns></returns>
        public bool Redo()
        {
            return m_operation.Add(m_operationEntity, m_item);
        }

        #endregion
    }
}
