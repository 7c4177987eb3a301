/*
 * Wraps a left move of a tree item as an undoable command: Redo calls MoveLeft and Undo calls
 * MoveRight on the same item through the given ITreeOperation, passing back its result.
 */
using Base.BaseInterface;

namespace Business.Command
{
    /// <summary>
    /// 左移操作的指令模式
    /// </summary>
    class MoveLeftCommand<T> : Base.BaseInterface.ICommand where  T : Base.BaseInterface.IDataTreeBase<T>
    {
        #region Item

        /// <summary>
        /// Performs the actual tree moves; this class keeps no position of its own.
        /// </summary>
        Base.BaseInterface.ITreeOperation<T> m_operation;

        T m_item;

        #endregion


        public MoveLeftCommand( Base.BaseInterface.ITreeOperation<T> operation, T item)
        {
            m_operation = operation;
            m_item = item;
        }

        #region ICommand 成员

        public bool Undo()
        {
            return m_operation.MoveRight(m_item);
        }

        public bool Redo()
        {
            return m_operation.MoveLeft(m_item);
        }

        public object RefreshData
        {
            get;

            set;
        }

        #endregion
    }
}
