using Base.BaseData;
using Business.CalculateQuantity;
using Base.BaseSetting;
using Model.ProjectModel;
using Model.ProjectReportModel;
using Model.CommonModel;
using Business.CalculateFeeTable;
using Model.FeeTableModel;

namespace Business.UpdateProject
{
    /// <summary>
    /// 工程升级 V3.1.0.0
    /// 增加招标报表
    /// </summary>
    class UpdateProjectV3_1_0_0 : UpdateManager
    {
        private string m_version = "3.1.0.0";

        public override string Version
        {
            get { return m_version; }
        }

        protected override bool ExecuteCommonUpdate(ProjectEntity project)
        {
            return true;
        }

        protected override bool ExecuteBillVersionUpdate(ProjectEntity project)
        {
            ReportDataManager importManager = project.ReportRoot as ReportDataManager;
            // The package path is the application folder plus the V3_1_0_0 upgrade template
            // subfolder. The second argument is passed as null, and AddReportByZip's boolean
            // result decides success.
            return importManager.AddReportByZip(SystemPath.ApplicationPath + @"\模板库\工程升级\V3_1_0_0\招投标报表.rff", null);
        }

        protected override bool ExecuteRationVersionUpdate(ProjectEntity project)
        {
            return true;
        }

        protected override bool ExecuteImpMainVersionUpdate(ProjectEntity project)
        {
            return true;
        }
    }
}
