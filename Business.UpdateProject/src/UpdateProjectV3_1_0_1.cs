/*
 * Upgrades a project to version 3.1.0.1. The common hook copies a fee-difference flag from the
 * collect-fee tables into the project's base info. The bill and ration hooks each import their own
 * typical-design report package (.rff) from the V3_1_0_1 upgrade folder, and the imported-main
 * hook does nothing.
 */
using Base.BaseData;
using Base.BaseSetting;
using Model.ProjectModel;
using Business.CalculateFeeTable;
using Model.FeeTableModel;
using Model.ProjectReportModel;

namespace Business.UpdateProject
{
    /// <summary>
    /// 工程升级 V3.1.0.1
    /// 增加典设招标标报表
    /// </summary>
    class UpdateProjectV3_1_0_1 : UpdateManager
    {
        private string m_version = "3.1.0.1";
        protected override bool ExecuteCommonUpdate(ProjectEntity project)
        {
            return UpdateCollectionFeeDiff(project);
        }

        protected override bool ExecuteBillVersionUpdate(ProjectEntity project)
        {
            ReportDataManager importManager = project.ReportRoot as ReportDataManager;
            // Bill projects get the bill typical-design reports, while the ration hook below loads
            // the ration package from the same folder.
            return importManager.AddReportByZip(SystemPath.ApplicationPath + @"\模板库\工程升级\V3_1_0_1\配网清单典设报表.rff", null);
        }

        protected override bool ExecuteRationVersionUpdate(ProjectEntity project)
        {
            ReportDataManager importManager = project.ReportRoot as ReportDataManager;
            return importManager.AddReportByZip(SystemPath.ApplicationPath + @"\模板库\工程升级\V3_1_0_1\配网定额典设报表.rff", null);
        }

        protected override bool ExecuteImpMainVersionUpdate(ProjectEntity project)
        {
            return true;
        }

        public override string Version
        {
            get { return m_version; }
        }


        /// <summary>
        /// Scans every collect-fee table and picks the BUILD-speciality tables whose tender type is
        /// not TENDER_TYPE, copying each one's IsContainsDiff to the project. When several tables
        /// match, the last one enumerated wins; when none match, the project flag keeps its earlier
        /// value. The method returns true in every case.
        /// </summary>
        public bool UpdateCollectionFeeDiff(ProjectEntity project)
        {
            foreach (FeeTableTemplate<CollectFeeEntity> feeTableTemplate in project.CollectFeeTable.Values)
            {
                if (feeTableTemplate.Type == DefineEnum.SpecialityType.BUILD &&
                    feeTableTemplate.TenderType != DefineEnum.TenderType.TENDER_TYPE)
                {
                    project.BaseInfo.IsCollectFeeContainsDiff = feeTableTemplate.IsContainsDiff;
                }
            }

            return true;
        }
    }
}
