/*
 * Reuses the installation total-fees report but supplies the project's building quantity tree,
 * flattened by GetEnumerator, as its data.
 */
using System.Collections.Generic;
using Model.ProjectModel;

namespace Model.ProjectReportModel.ImpProjectReport
{
    public class ImpBuildProjectTotalFeesEntity : ImpInstallProjectTotalFeesEntity
    {
        public override IList<QuantityBaseEntity> GetQuantityList(ProjectEntity projectEntity)
        {
            return projectEntity.BuildQuantityTable.GetEnumerator();
        }
    }
}
