/*
 * Narrows a quantity catalog's equipment and material lists to entries with a nonzero amount whose
 * provider is "乙供". It overrides the list builders of the base device-library report.
 */
using System.Collections.Generic;
using Base.BaseData;
using Model.CommonModel;
using Model.FeeTableModel;
using Model.ProjectModel;
using UI.Project.CommonForm;

namespace Model.ProjectReportModel.MainProjectReport {
    class MainSupplyBDeviceReportEntity : MainDeviceLibReportEntity {
        public override List<EquipmentEntityLst> GetEquipmentList(QuantityBaseEntity catalog) {
            // Both lists keep only rows with a nonzero Amount and an exact provider match, so any
            // other provider value is dropped.
            List<EquipmentEntityLst> resultList = CommonEditFunction.GetEquipment(catalog, false).FindAll(p => p.Amount != 0 && p.Provider == "乙供");
            return resultList;
        }

        public override List<MaterialEntityLst> GetMaterial(QuantityBaseEntity catalog) {
            List<MaterialEntityLst> resultList = CommonEditFunction.GetMaterial(catalog, false).FindAll(p => p.Amount != 0 && p.Provider == "乙供");
            return resultList;
        }
    }
}
