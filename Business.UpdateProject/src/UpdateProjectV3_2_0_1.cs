/*
 * Upgrade step for projects older than 3.2.0.1. Every project gets its cable terrain factor set
 * from a clone of the terrain factor. Bill- and ration-mode projects then have library totals and
 * units refreshed on their library-linked combinations. Both mode hooks report success whatever
 * the refresh returns.
 */
using Base.BaseData;
using Base.BaseSetting;
using Model.ProjectModel;
using Model.ProjectReportModel;
using Model.ResourceModel;
using System;
using System.Collections.Generic;

namespace Business.UpdateProject
{
    public class UpdateProjectV3_2_0_1 : UpdateManager
    {
        protected override bool ExecuteCommonUpdate(ProjectEntity project)
        {
            // The as-cast yields null if Clone returns something other than a TerrainFactorEntity.
            project.BaseInfo.CableTerrainFactor = project.BaseInfo.TerrainFactor.Clone() as TerrainFactorEntity;
            return true;
        }
        protected override bool ExecuteBillVersionUpdate(ProjectEntity project)
        {
            bool isSuccess = true;
            isSuccess &= UpdateLibCombinationData(project);
            return true;
        }
        protected override bool ExecuteRationVersionUpdate(Model.ProjectModel.ProjectEntity project)
        {
            bool isSuccess = true;
            isSuccess &= UpdateLibCombinationData(project);

            return true;
        }
        protected override bool ExecuteImpMainVersionUpdate(Model.ProjectModel.ProjectEntity project)
        {
            return true;
        }

        /// <summary>
        /// Only combinations with a nonempty LibCombinationID and RelationType COMBINATION are
        /// updated. LibUnit is taken from the library module with that ID when one is found;
        /// otherwise it is left as it was.
        /// </summary>
        private bool UpdateLibCombinationData(Model.ProjectModel.ProjectEntity project)
        {
            List<CombinationEntity> combinationList = project.GetAllCombination();
            foreach (CombinationEntity combination in combinationList)
            {
                if (combination.LibCombinationID == "")
                {
                    continue;
                }
                if (combination.RelationType != DefineEnum.RelationType.COMBINATION)
                {
                    continue;
                }
                // Example: three combinations share LibCombinationID "A" with Amounts 2, 3 and 5;
                // each qualifying one gets LibAmount 10.
                combination.LibAmount = SumAllCombinationCount(project, combination);
                ModuleCommonEntity libcombination = project.GetLibModuleCommonEntity(combination.LibCombinationID);
                if (libcombination != null)
                {
                    combination.LibUnit = libcombination.Unit;
                }
            }
            return true;
        }

        /// <summary>
        /// Sums Amount over every combination with the same LibCombinationID, including the given
        /// one and those of any RelationType.
        /// </summary>
        private decimal SumAllCombinationCount(ProjectEntity project, CombinationEntity combination)
        {
            decimal count = 0;
            List<CombinationEntity> combinationList = project.GetAllCombination();
            foreach (CombinationEntity tempCombination in combinationList)
            {
                if (tempCombination.LibCombinationID == combination.LibCombinationID)
                {
                    count += tempCombination.Amount;
                }
            }
            return count;
        }

        private bool RemoveTypicalReport(ProjectEntity project)
        {
            ReportDataManager reportRoot = project.ReportRoot as ReportDataManager;
            List<string> removeTemplateName = new List<string>();

            removeTemplateName.Add("TypicalCostApplicaltionReport");

            reportRoot.RemoveReport(removeTemplateName);
            return true;
        }

        public override string Version
        {
            get { return m_version; }
        }

        private string m_version = "3.2.0.1";
    }
}
