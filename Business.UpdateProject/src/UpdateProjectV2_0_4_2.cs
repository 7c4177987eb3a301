using System.Collections.Generic;
using System.Linq;
using Base.BaseData;
using Base.BaseSetting;
using Model.ProjectModel;
using Model.ProjectReportModel;

namespace Business.UpdateProject
{
    /// <summary>
    /// 工程升级 V2.0.4.2 清单报表
    /// </summary>
    public class UpdateProjectV2_0_4_2 : UpdateManager
    {
        private string m_version = "2.0.4.2";
        public override string Version
        {
            get { return m_version; }
        }


        /// <summary>
        /// Nothing outside the bill report tree changes in this version.
        /// </summary>
        protected override bool ExecuteCommonUpdate(ProjectEntity project)
        {
            return true;
        }

        protected override bool ExecuteBillVersionUpdate(ProjectEntity project)
        {
            ReportDataManager importManager = project.ReportRoot as ReportDataManager;
            // Each later name starts with '|', so Split below produces exactly eleven entries. A
            // missing separator would merge two names into one unknown report name.
            string reportName = "OtherProjectBillQuotationsReport" +
                                "|IpdBillSupplyBMaterialReport" +
                                "|IpdBillSupplyBDeviceAmountGatherReport" +
                                "|IpdBillAnnualScheduleReport" +
                                "|IpdBillLaborAdjustSchedules" +
                                "|IpdOtherProjectBillQuotationsReport"+
                                "|IpdBillSupplyBMaterialReport4Bidding" +
                                "|IpdBillSupplyBDeviceAmountGatherReport4Bidding" +
                                "|IpdBillAnnualScheduleReport4Bidding" +
                                "|IpdBillLaborAdjustSchedules4Bidding" +
                                "|IpdOtherProjectBillQuotationsReport4Bidding";

            // The list keeps the order written above.
            List<string> list = reportName.Split('|').ToList<string>();

            // AddReport's result becomes this hook's result, so a failure there fails the
            // bill-version step.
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
