/*
 * Narrows the inherited equipment listing to nonzero-amount items whose Provider is "甲供", the
 * reverse of the base class's provider filter over the same catalog.
 */
using Base.BaseData;
using Model.ProjectModel;
using System.Collections.Generic;
using System.Data.Common;

namespace Model.ProjectReportModel.ImpProjectReport
{
    class ImpInstallSupplyADeviceReportEntity : ImpInstallDeviceLibReportEntity
    {
        public override List<EquipmentEntityLst> GetEquipmentList(QuantityBaseEntity catalog)
        {
            return UI.Project.CommonForm.CommonEditFunction.GetEquipment(catalog, false)
                 .FindAll(p => p.Amount != 0 && p.Provider == "甲供");
        }
    }
}
