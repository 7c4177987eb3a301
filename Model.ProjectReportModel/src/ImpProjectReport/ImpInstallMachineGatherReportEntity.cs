/*
 * Picks the quantity table for the main machine summary by sub-project type: overhead-line
 * projects use their overhead-line table, cable projects use their cable table, and every other
 * type uses the installation table. Rows and the total are built by the base
 * MainMachineGatherEntity, which calls this override.
 */
using System.Collections.Generic;
using Model.ProjectModel;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using UI.Project.CommonForm;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary> 
    /// “技经报表打印-主要安装机械汇总表”
    /// </summary>
    class ImpInstallMachineGatherReportEntity : Model.ProjectReportModel.MainProjectReport.MainMachineGatherEntity
    {
        #region 方法

        public override List<LSMEntityLst> GetLsmEntityList(ProjectEntity projectEntity)
        {
            switch (projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType)
            {
                case SubProjectType.OVERHEADLINES:
                    return CommonEditFunction.GetStuffMachine(projectEntity.OverheadLinesQuantityTable, LsmType.MACHINE);
                case SubProjectType.CABLES:
                    return CommonEditFunction.GetStuffMachine(projectEntity.CablesQuantityTable, LsmType.MACHINE);
                default:
                    return CommonEditFunction.GetStuffMachine(projectEntity.InstallQuantityTable, LsmType.MACHINE);
            }
        }
        #endregion
    }
}
