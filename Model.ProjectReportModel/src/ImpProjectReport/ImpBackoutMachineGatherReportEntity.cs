/*
 * Backout machine-shift gather report: supplies the inherited machine report with the machine
 * entries that CommonEditFunction.GetStuffMachine collects from the project's backout quantity
 * table.
 */
using System.Collections.Generic;
using Base.BaseData;
using Model.ProjectModel;
using Model.ProjectReportModel.MainProjectReport;
using UI.Project.CommonForm;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// 拆除需总机械台班表
    /// </summary>
    class ImpBackoutMachineGatherReportEntity : MainMachineGatherEntity
    {
        public override List<LSMEntityLst> GetLsmEntityList(ProjectEntity projectEntity)
        {
            return CommonEditFunction.GetStuffMachine(projectEntity.BackoutQuantityTable, DefineEnum.LsmType.MACHINE);
        }
    }
}
