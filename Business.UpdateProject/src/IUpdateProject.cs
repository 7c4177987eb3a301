using Model.ProjectModel;

namespace Business.UpdateProject
{
    /// <summary>
    /// 工程升级接口
    /// </summary>
    public interface IUpdateProject
    {
        /// <summary>
        /// 工程升级
        /// </summary>
        /// <param name="project">工程</param>
        bool Execute(ProjectEntity project);

        string Version { get; }
    }
}
