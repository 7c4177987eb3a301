/*
 * Implements the tree operations used by the commands by passing each one straight to the node's
 * own methods. Adds go through the parent or anchor entity, while removal and moves act on the
 * item itself.
 */
using Base.BaseInterface;

namespace Business.Command
{
    public class CommonTreeOperation<T> : ITreeOperation<T>
         where T : IDataTreeBase<T>
    {
        #region ITreeOperation<T> 成员

        /// <summary>
        /// 添加子节点
        /// </summary>
        /// <param name="parentItem">父节点</param>
        /// <param name="child"></param>
        /// <returns></returns>
        public bool AddChild(T parentItem,T child)
        {
            // Passes -1 as the index, unlike InsertChild, which passes the caller's position.
            return parentItem.AddChild(child, -1);
        }

        /// <summary>
        /// 插入子节点
        /// </summary>
        /// <param name="parentItem">父节点</param>
        /// <param name="child">插入的子节点</param>
        /// <param name="index">插入的位置的索引</param>
        /// <returns></returns>
        public bool InsertChild(T parentItem, T child,int index)
        {
            return parentItem.AddChild(child, index);
        }

        /// <summary>
        /// 移除子节点
        /// </summary>
        /// <param name="parentItem">父节点</param>
        /// <param name="child">子节点</param>
        /// <returns></returns>
        public bool RemoveChild(T parentItem,T child)
        {
            // The parent argument is unused; the child deletes itself, the same as Remove does.
            return child.Delete();
        }

        public bool Add(T operationEntity,T item)
        {
            // The new item is added through the anchor entity, and that entity's Add decides where
            // it lands.
            return operationEntity.Add(item);
        }

        public bool Remove(T item)
        {
            return item.Delete();
        }

        public bool MoveUp(T item)
        {
            return item.MoveUp();
        }

        public bool MoveDown(T item)
        {
            return item.MoveDown();
        }

        public bool MoveLeft(T item)
        {
            return item.MoveLeft();
        }

        public bool MoveRight(T item)
        {
            return item.MoveRight();
        }

        #endregion
    }
}
