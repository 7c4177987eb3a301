/*
 * Narrows the inherited device report to equipment whose provider is "甲供" and whose amount is
 * nonzero, using CommonEditFunction.GetEquipment with false as its second argument.
 */
using System.Collections.Generic;
using Model.ProjectModel;
using Model.ProjectReportModel.RationProjectReport;
using UI.Project.CommonForm;

namespace Model.ProjectReportModel.RationProjectReport
{
    /// <summary>
    /// 甲供
    /// </summary>
    public class SupplyADeviceAmountGatherReportEntity : DeviceLibReportEntity
    {
        public override List<EquipmentEntityLst> GetEquipmentList(QuantityBaseEntity catalog)
        {
            return CommonEditFunction.GetEquipment(catalog, false).FindAll(p => (p.Amount != 0 && p.Provider == "甲供"));
        }
    }
}
