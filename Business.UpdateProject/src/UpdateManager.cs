/*
 * Base for versioned upgrade steps applied to a loaded ProjectEntity. Each subclass supplies a
 * target Version and four hooks. Execute compares the project's saved SoftVersion with that
 * Version. Only when the project is older does it run the common hook and then at most one further
 * hook, chosen by software type or project mode. Exceptions from any hook are caught, logged,
 * reported through PopMessage and turned into false.
 */
using System;
using Base.BaseSetting;
using Model.ProjectModel;
using Model.ResourceModel;
using Base.BaseData;

namespace Business.UpdateProject
{
    /// <summary>
    /// 工程升级基类实现
    /// </summary>
    public abstract class UpdateManager : IUpdateProject
    {
        /// <summary>
        /// 公共部分升级
        /// </summary>
        /// <returns></returns>
        protected abstract bool ExecuteCommonUpdate(ProjectEntity project);

        /// <summary>
        /// 清单模式工程升级
        /// </summary>
        /// <returns></returns>
        protected abstract bool ExecuteBillVersionUpdate(ProjectEntity project);

        protected abstract bool ExecuteRationVersionUpdate(ProjectEntity project);

        protected abstract bool ExecuteImpMainVersionUpdate(ProjectEntity project);

        /// <summary>
        /// 工程升级版本
        /// </summary>
        public abstract string Version { get; }

        /// <summary>
        /// 执行升级动作
        /// </summary>
        /// <returns></returns>
        public bool Execute(ProjectEntity project)
        {
            try
            {
                string strVersion = project.BaseInfo.SoftVersion;
                //版本低则升级
                if (CommonFunctions.CompareVersion(strVersion, Version) < 0)
                {
                    //公共部分
                    if (!ExecuteCommonUpdate(project))
                    {
                        // A failed common hook ends the step before any mode-specific hook runs.
                        return false;
                    }

                    // Checked before ProjectMode, so IMPMAIN projects never reach the bill or
                    // ration hooks.
                    if (project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN)
                    {
                        return ExecuteImpMainVersionUpdate(project);
                    }

                    if (project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL)
                    {
                        return ExecuteBillVersionUpdate(project);
                    }
                    else if (project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION)
                    {
                        return ExecuteRationVersionUpdate(project);
                    }
                }
                // Also reached when the project is older but its mode is neither BILL nor RATION;
                // in that case only the common hook has run.
                return true;
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
                PopMessage.PopupMessage("工程升级错误！");
                return false;
            }
        }
    }
}
