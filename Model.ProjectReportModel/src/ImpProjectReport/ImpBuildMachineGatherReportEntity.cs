/*
 * Supplies the machine gather report with the machine entries collected from the building quantity
 * table through GetStuffMachine with LsmType.MACHINE, which the inherited report logic then
 * presents.
 */
using System.Collections.Generic;
using static Base.BaseData.DefineEnum;
using Model.ProjectReportModel.MainProjectReport;
using UI.Project.CommonForm;
using Model.ProjectModel;

namespace Model.ProjectReportModel.ImpProjectReport 
{
    /// <summary>
    /// 进口建筑工程的台班汇总表报表内部处理类
    /// </summary>
    internal class ImpBuildMachineGatherReportEntity : MainMachineGatherEntity
    {
        public override List<LSMEntityLst> GetLsmEntityList(ProjectEntity projectEntity)
        {
            return CommonEditFunction.GetStuffMachine(projectEntity.BuildQuantityTable, LsmType.MACHINE);
        }
    }
}
