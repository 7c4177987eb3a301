/*
 * Same as the parent main-material report, but keeps only nonzero-amount materials whose provider
 * is exactly 乙供.
 */
using System.Collections.Generic;
using UI.Project.CommonForm;
using Model.ProjectModel;

namespace Model.ProjectReportModel.ImpProjectReport
{
    class ImpInstallSupplyBMaterialReportEntity : ImpInstallMainMaterialReportEntity
    {
        public override List<MaterialEntityLst> GetMaterial(QuantityBaseEntity catalog)
        {
            return CommonEditFunction.GetMaterial(catalog, false).FindAll(p => p.Amount != 0 && p.Provider == "乙供");
        }
    }
}
