using Model.ProjectModel;

namespace UI.Project.CommonForm
{
    /// <summary>
    /// 全局对象: 当前打开的工程(界面控件创建时取用)
    /// </summary>
    public static class GlobalStaticObj
    {
        /// <summary>
        /// 当前工程
        /// </summary>
        public static ProjectEntity CurrentProject { get; set; }
    }
}
