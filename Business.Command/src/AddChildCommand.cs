/*
 * Wraps adding one child under a given parent as a reversible command. Redo asks the supplied tree
 * operation to add the child to the parent, and Undo asks the same operation to remove that child
 * again. Only the references given to the constructor are kept, so Undo acts on whatever Redo last
 * added.
 */
using Base.BaseInterface;

namespace Business.Command
{
    public class AddChildCommand<T> : ICommand
        where T : IDataTreeBase<T>
    {
        private ITreeOperation<T> m_operation;
        private T m_child;
        private T m_parentItem;

        public object RefreshData { get; set; }

        /// <summary>
        /// 添加子节点命令
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="parentItem">父节点</param>
        /// <param name="child">插入项</param>
        public AddChildCommand(ITreeOperation<T> operation, T parentItem,T child)
        {
            m_operation = operation;
            m_child = child;
            m_parentItem = parentItem;
        }

        #region ICommand 成员

        /// <summary>
        /// 撤销
        /// </summary>
        /// <returns></returns>
        public bool Undo()
        {
            return m_operation.RemoveChild(m_parentItem, m_child);
        }

        /// <summary>
        /// 重做
        /// </summary>
        /// <returns></returns>
        public bool Redo()
        {
            return m_operation.AddChild(m_parentItem, m_child);
        }

        #endregion
    }
}
