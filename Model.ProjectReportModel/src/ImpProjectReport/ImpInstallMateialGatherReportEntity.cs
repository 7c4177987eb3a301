/*
 * Chooses which quantity tree the installation material-gathering report reads, based on the
 * project's sub-project type. Overhead lines and cables use their own tables, and every other type
 * falls back to the installation table. In each case only LsmType.STURFF entries are requested
 * from CommonEditFunction.GetStuffMachine.
 */
using Model.ProjectModel;
using UI.Project.CommonForm;
using System.Collections.Generic;
using static Base.BaseData.DefineEnum;

namespace Model.ProjectReportModel.ImpProjectReport
{
    internal class ImpInstallMateialGatherReportEntity : ImpBuildMateialGatherReportEntity
    {
        /// <summary>
        /// 获得装置性部分材料机械信息
        /// </summary>
        /// <param name="projectEntity">工程实体</param>
        /// <returns>装置性部分材料机械信息</returns>
        public override List<LSMEntityLst> GetLsmEntityList(ProjectEntity projectEntity)
        {
            switch (projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType)
            {
                case SubProjectType.OVERHEADLINES:
                    //架空线路工程
                    return CommonEditFunction.GetStuffMachine(projectEntity.OverheadLinesQuantityTable, LsmType.STURFF);

                case SubProjectType.CABLES:
                    //电缆工程
                    return CommonEditFunction.GetStuffMachine(projectEntity.CablesQuantityTable, LsmType.STURFF);

                default:
                    //配电站（所）工程
                    return CommonEditFunction.GetStuffMachine(projectEntity.InstallQuantityTable, LsmType.STURFF);

            }
        }
    }
}
