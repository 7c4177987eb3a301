using System.Collections.Generic;

using Base.BaseData;

using Model.ProjectModel;


namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// The labour summary picks its quantity table by sub-project type instead of always using the
    /// install table.
    /// </summary>
    internal class ImpInstallLabourGatherReportEntity : Model.ProjectReportModel.MainProjectReport.MainLabourGatherEntity
    {
        /// <summary>
        /// 获取工程量列表
        /// </summary>
        /// <param name="projectEntity"></param>
        /// <returns></returns>
        public override IList<QuantityBaseEntity> GetQuantityBaseEntityList(ProjectEntity projectEntity)
        {
            // Overhead-line projects use the overhead-line table and cable projects use the
            // cable table. Every other type, including values added to the enum later, falls back
            // to the install table.
            switch (projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType)
            {
                case Base.BaseData.DefineEnum.SubProjectType.OVERHEADLINES:
                    return projectEntity.OverheadLinesQuantityTable.GetEnumerator();
                case Base.BaseData.DefineEnum.SubProjectType.CABLES:
                    return projectEntity.CablesQuantityTable.GetEnumerator();
                default:
                    return projectEntity.InstallQuantityTable.GetEnumerator();
            }
        }
    }
}
