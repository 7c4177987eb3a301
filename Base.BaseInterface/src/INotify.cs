namespace Base.BaseInterface
{
    /// <summary>
    /// 属性改动通知接口
    /// </summary>
    public interface INotify
    {
        /// <summary>
        /// 判断属性是否改动（按项目需求比如只需要根据ISlit 和IMaterial 是否改动来判断，具体每个对自己的实现方式不一样）
        /// </summary>
        /// <returns></returns>
        bool IsModified();
    }
}
