/*
 * Narrows the cable-project equipment report to party-B supply: of all equipment under the
 * catalog, it keeps only items whose provider is 乙供 and whose amount is nonzero.
 */
using System.Collections.Generic;
using Model.ProjectModel;
using UI.Project.CommonForm;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// 电缆工程乙供设备表
    /// </summary>
    class ImpCablesSupplyBDeviceReportEntity : ImpCablesDeviceLibReportEntity
    {
        /// <summary>
        /// 只取乙供且数量不为0的设备
        /// </summary>
        public override List<EquipmentEntityLst> GetEquipmentList(QuantityBaseEntity catalog)
        {
            return CommonEditFunction.GetEquipment(catalog, false).FindAll(p => p.Amount != 0 && p.Provider == "乙供");
        }
    }
}
