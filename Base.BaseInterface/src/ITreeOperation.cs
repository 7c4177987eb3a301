namespace Base.BaseInterface
{
    /// <summary>
    /// 处理tree结构的对象
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface ITreeOperation<T> where T : IDataTreeBase<T>
    {
        /// <summary>
        /// 将child添加进parentItem的children子集中
        /// </summary>
        /// <param name="parentItem">chid的父结点</param>
        /// <param name="child">结点对象</param>
        /// <returns></returns>
        bool AddChild(T parentItem, T child);

        /// <summary>
        /// 将child插入到parentItem的第index位
        /// </summary>
        /// <param name="parentItem">chid的父结点</param>
        /// <param name="child">结点对象</param>
        /// <param name="index">第i位</param>
        /// <returns>操作是否成功</returns>
        bool InsertChild(T parentItem, T child,int index);

         /// <summary>
        /// 将child从 parentItem的children
        /// </summary>
        /// <param name="parentItem">chid的父结点</param>
        /// <param name="child">结点对象</param>
        /// <returns></returns>
        bool RemoveChild(T parentItem, T child);

        /// <summary>
        /// 新增结构数据
        /// </summary>
        /// <param name="operationEntity">添加的位置</param>
        /// <param name="item">添加的实体</param>
        /// <returns></returns>
        bool Add(T operationEntity, T item);

        /// <summary>
        /// 从结构中删除结点
        /// </summary>
        /// <param name="item">要删除的结点</param>
        /// <returns></returns>
        bool Remove(T item);

        /// <summary>
        /// 向上移动结点
        /// </summary>
        /// <param name="item">要向上移动的结点</param>
        /// <returns></returns>
        bool MoveUp(T item);

        /// <summary>
        /// 向下移动结点
        /// </summary>
        /// <param name="item">要向下移动的结点</param>
        /// <returns></returns>
        bool MoveDown(T item);

        /// <summary>
        /// 向左移动结点
        /// </summary>
        /// <param name="item">要向左移动的结点</param>
        /// <returns></returns>
        bool MoveLeft(T item);

        /// <summary>
        /// 向右移动结点
        /// </summary>
        /// <param name="item">要向右移动的结点</param>
        /// <returns></returns>
        bool MoveRight(T item);
    }
}
