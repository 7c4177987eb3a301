namespace Base.BaseInterface
{
    /// <summary>
    /// 资源库接口，由那个管理的资源库的Provider实现，
    /// </summary>
    public interface IResourceOwner
    {
        /// <summary>
        /// 根据路径获取资源库
        /// </summary>
        /// <param name="path">资源库路径</param>
        /// <returns>资源库</returns>
        object GetResourceByPath(string path);
    }
}
