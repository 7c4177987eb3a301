namespace Base.BaseInterface
{
    /// <summary>
    /// 树形结构通用接口
    /// 基本思路就是：1.定位到effect对象 2.通过特定的方式来markUp，markDown，markLeft，markRight
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IDataTreeBase<T> : IMoveOperation where T : IDataTreeBase<T>
    {
        /// <summary>
        /// 候补影像队列中添加影像对象
        /// </summary>
        /// <param name="obj">影像对象参数</param>
        /// <returns>添加成功返回True,反之返回False</returns>
        bool Add(T obj);
        
        /// <summary>
        /// 添加子类数据
        /// </summary>
        /// <param name="newObject"></param>
        /// <param name="index">添加index后面，如果为-1则添加到最后面</param>
        /// <returns></returns>
        bool AddChild(T newObject, int index = -1);
        
        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        bool Delete();

        /// <summary>
        /// 替换当前分类的父级对象(只是将父对象Replace了，其他记录父级数据的地方还未做处理)
        /// </summary>
        /// <param name="newObj">替换的新对象</param>
        /// <returns></returns>
        bool Replace(T newObj);
    }
}
