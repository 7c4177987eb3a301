/*
 * Narrows the cable equipment inventory to items with a nonzero amount whose Provider is exactly
 * "甲供"; everything else in the build comes from the cable report.
 */
using System.Collections.Generic;
using Model.ProjectModel;
using UI.Project.CommonForm;

namespace Model.ProjectReportModel.ImpProjectReport
{
    class ImpCablesSupplyADeviceReportEntity : ImpCablesDeviceLibReportEntity
    {
        public override List<EquipmentEntityLst> GetEquipmentList(QuantityBaseEntity catalog)
        {
            return CommonEditFunction.GetEquipment(catalog, false).FindAll(p => p.Amount != 0 && p.Provider == "甲供");
        }
    }
}
