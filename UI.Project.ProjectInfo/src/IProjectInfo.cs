namespace UI.Project.ProjectInfo
{
    /// <summary>
    /// 新建工程向导页：切换到该页时重置，离开该页（下一步/完成）前检查输入
    /// </summary>
    public interface IProjectInfo
    {
        /// <summary>
        /// 检查输入无错误，返回string.empty；有错误，返回错误描述字符串
        /// </summary>
        string CheckInputError();

        /// <summary>
        /// 按工程的当前设置重置页面
        /// </summary>
        void Reset();
    }
}
