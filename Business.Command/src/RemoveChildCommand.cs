/*
 * Wraps removing a child from a parent as an undoable command. Redo calls RemoveChild on the given
 * ITreeOperation, and Undo calls InsertChild with the index supplied to the constructor, passing
 * back their results.
 */
using Base.BaseInterface;

namespace Business.Command
{
    /// <summary>
    /// 移除子表的指令模式
    /// </summary>
    public class RemoveChildCommand<T> : Base.BaseInterface.ICommand
        where T : Base.BaseInterface.IDataTreeBase<T>
    {
        #region Item

        Base.BaseInterface.ITreeOperation<T> m_operation;

        T m_child;

        int m_index;

        T m_parentOperatin;
        #endregion

        /// <summary>
        /// 构造方法
        /// </summary>
        public RemoveChildCommand(Base.BaseInterface.ITreeOperation<T> operation, T parentOperatin, T revomeChild, int index)
        {
            m_operation = operation;
            // The index is not checked here; the caller must pass the child's position before
            // removal, or Undo reinserts the child elsewhere.
            m_index = index;
            m_child = revomeChild;
            m_parentOperatin = parentOperatin;
        }

        #region ICommand 成员

        public bool Undo()
        {
            return m_operation.InsertChild(m_parentOperatin, m_child, m_index);
        }

        public bool Redo()
        {
            return m_operation.RemoveChild(m_parentOperatin, m_child);
        }

        public object RefreshData
        {
            get; 

            set;
        }

        #endregion
    }
}
