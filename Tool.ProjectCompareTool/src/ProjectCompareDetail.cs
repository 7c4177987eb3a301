/*
 * Holds the state that the project comparison views share: the two opened projects and their
 * paths, the comparison manager, the highlight colours and the current tab title. Init fills all
 * of it in a single call.
 */
using Model.ProjectModel;
using UI.ProjectManager;

namespace Tool.ProjectCompareTool
{
    /// <summary>
    /// 工程对比明细：左右两个工程、它们的路径、比较结果和当前页签
    /// </summary>
    public class ProjectCompareDetail
    {
        public ProjectCompareManager Manager = null;
        public ColorParameter ColorDetail = new ColorParameter();
        public ProjectEntity leftProject = null;
        public ProjectEntity rightProject = null;
        public string leftProjectPath = "";
        public string rightProjectpath = "";
        /// <summary>
        /// 当前页签的标题
        /// </summary>
        public string TabName = "基本信息";

        /// <summary>
        /// 打开左右两个工程（不加入已打开工程列表，当前工程不变）并比较；任一工程打不开时返回false
        /// </summary>
        public bool Init(string leftPath, string rightPath)
        {
            leftProjectPath = leftPath;
            rightProjectpath = rightPath;
            ProjectEntity activeProject = ProjectEntityManager.ActiveProject;
            leftProject = ProjectEntityManager.OpenProject(leftPath, null, true, false);
            // The right project is opened only when the left one opened. If either open fails,
            // rightProject stays null, no Manager is built and Init returns false.
            rightProject = null == leftProject ? null : ProjectEntityManager.OpenProject(rightPath, null, true, false);
            ProjectEntityManager.ActiveProject = activeProject;
            if (null == rightProject)
                return false;
            // Manager exists only after a successful Init, so views must check it for null.
            Manager = new ProjectCompareManager(leftProject, rightProject);
            Manager.Compare();
            return true;
        }
    }
}
