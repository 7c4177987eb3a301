/*
 * Shifts a tree item one level to the right as an undoable command. Redo calls the tree
 * operation's MoveRight on the item, and Undo reverses it with MoveLeft. The class is internal, so
 * only code in this assembly can create it.
 */
using Base.BaseInterface;

namespace Business.Command
{
    internal class MoveRightCommand<T> : ICommand
        where T : IDataTreeBase<T>
    {
        private ITreeOperation<T> m_operation;
        private T m_item;

        public object RefreshData { get; set; }

        /// <summary>
        /// 右移一级命令
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="item"></param>
        public MoveRightCommand(ITreeOperation<T> operation, T item)
        {
            m_operation = operation;
            m_item = item;
        }


        #region ICommand 成员

        /// <summary>
        /// 撤销右移
        /// </summary>
        /// <returns></returns>
        public bool Undo()
        {
            return m_operation.MoveLeft(m_item);
        }

        /// <summary>
        /// 重做右移
        /// </summary>
        /// <returns></returns>
        public bool Redo()
        {
            return m_operation.MoveRight(m_item);
        }

        #endregion
    }
}
