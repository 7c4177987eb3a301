/*
 * Reuses the building equipment report but narrows its equipment to entries with a nonzero amount
 * whose provider is exactly 甲供. Columns, rows and the building quantity table source all come from
 * ImpBuildDeviceLibReportEntity.
 */
using System.Collections.Generic;
using UI.Project.CommonForm;
using Model.ProjectReportModel.ImpProjectReport;
using Model.ProjectReportModel.MainProjectReport;
using Model.ProjectModel;

namespace Model.ProjectReportModel.ImpProjectReport 
{
    /// <summary>
    /// 进口建筑工程设备预算表（甲供）的报表内部处理类
    /// </summary>
    internal class ImpBuildSupplyADeviceReportEntity : ImpBuildDeviceLibReportEntity
    {
        /// <summary>
        /// 获取进口建筑工程的输出记录的设备集合
        /// </summary>
        /// <param name="catalog">目录结构</param>
        /// <returns></returns>
        public override List<EquipmentEntityLst> GetEquipmentList(QuantityBaseEntity catalog)
        {
            return CommonEditFunction.GetEquipment(catalog, false).FindAll(
                p => p.Amount != 0 && p.Provider == "甲供");
        }

    }
}
