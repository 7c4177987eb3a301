namespace Base.BaseInterface
{
    /// <summary>
    /// 通过反射的方式修改某个料区的实体信息
    /// </summary>
    public interface IChangeValueOperation
    {
        /// <summary>
        /// 更新实体数据
        /// </summary>
        /// <param name="entityData">被修改的对象</param>
        /// <param name="flag">修改的字段</param>
        /// <param name="value">修改的值</param>
        /// <returns>成功返回True 反之False</returns>
        bool ChangeValue(object entityData, string flag, object value);
    }
}
