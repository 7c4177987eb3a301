/*
 * Narrows the power-line main material report to owner-supplied materials: the GetMaterial
 * override keeps only entries with nonzero amount and provider 甲供, and the rest of the report
 * comes from the base class.
 */
using Model.ProjectModel;
using System.Collections.Generic;
using Model.CommonModel;
using UI.Project.CommonForm;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// 电力线路主要材料表--甲供材料-详细报表
    /// </summary>
    class ImpCablesSupplyAMaterialReportEntity : ImpCablesMainMaterialReportEntity
    {
        public override List<MaterialEntityLst> GetMaterial(QuantityBaseEntity catalog)
        {
            return CommonEditFunction.GetMaterial(catalog, false).FindAll(p=>p.Amount!=0 && p.Provider == "甲供");
        }
    }
}
