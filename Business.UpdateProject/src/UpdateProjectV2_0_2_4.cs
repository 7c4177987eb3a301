using System.Collections.Generic;
using System.Linq;
using Base.BaseData;
using Base.BaseSetting;
using Model.ProjectModel;
using Model.ProjectReportModel;

namespace Business.UpdateProject
{
    /// <summary>
    /// 工程升级 V2.0.2.4 清单报表
    /// </summary>
    public class UpdateProjectV2_0_2_4 : UpdateManager
    {
        private string m_version = "2.0.2.4";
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
            // ReportRoot is used as the ReportDataManager that receives the new reports.
            ReportDataManager importManager = project.ReportRoot as ReportDataManager;
            string reportName = "BillAnnualScheduleReport" +
                                "|BillLaborAdjustSchedules";

            // Splitting on '|' yields the two names "BillAnnualScheduleReport" and
            // "BillLaborAdjustSchedules". They are passed to AddReport together with the 清单预算
            // template folder.
            List<string> list = reportName.Split('|').ToList<string>();

            // The step succeeds or fails with AddReport's boolean result.
            return importManager.AddReport(SystemPath.BillReportTemplatePath + @"\清单预算", list);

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
