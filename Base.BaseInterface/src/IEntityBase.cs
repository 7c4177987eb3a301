namespace Base.BaseInterface
{
    /// <summary>
    /// 深度复制接口
    /// </summary>
    public interface IEntityBase
    {
        /// <summary>
        /// 深度复制方法
        /// </summary>
        /// <returns>返回基础数据对象</returns>
        IEntityBase Clone();
    }
}
