/*
 * Narrows the inherited build device report to equipment under a catalog whose provider is "乙供"
 * and whose amount is nonzero, so zero-amount entries are dropped.
 */
using System.Collections.Generic;
using Base.BaseData;
using Model.ProjectModel;
using UI.Project.CommonForm;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// 建筑工程乙供材料费
    /// </summary>
    class ImpBuildSupplyBDeviceReportEntity : ImpBuildDeviceLibReportEntity
    {
        public override List<EquipmentEntityLst> GetEquipmentList(QuantityBaseEntity catalog)
        {
            return CommonEditFunction.GetEquipment(catalog, false).FindAll(p => (p.Amount != 0 && p.Provider == "乙供"));
        }
    }
}
