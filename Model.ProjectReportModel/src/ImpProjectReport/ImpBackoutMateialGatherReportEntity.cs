/*
 * Reuses the build-install material summary report unchanged, except that it reads materials from
 * the project's backout quantity table instead of the build quantity table.
 */
using System.Collections.Generic;
using Model.ProjectModel;
using UI.Project.CommonForm;
using Base.BaseData;
using static Base.BaseData.DefineEnum;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// 拆除材料汇总表
    /// </summary>
    class ImpBackoutMateialGatherReportEntity : ImpBuildMateialGatherReportEntity
    {
        public override List<LSMEntityLst> GetLsmEntityList(ProjectEntity projectEntity)
        {
            return CommonEditFunction.GetStuffMachine(projectEntity.BackoutQuantityTable, LsmType.STURFF);
        }
    }
}
