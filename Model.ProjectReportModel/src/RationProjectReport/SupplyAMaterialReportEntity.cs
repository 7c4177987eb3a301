/*
 * Restricts the main material report to owner-supplied materials by overriding GetMaterial to keep
 * only entries with nonzero amount and provider 甲供; everything else is inherited.
 */
using Model.ProjectModel;
using Model.FeeTableModel;
using System.Collections.Generic;
using Model.CommonModel;
using UI.Project.CommonForm;

namespace Model.ProjectReportModel.RationProjectReport
{
    /// <summary>
    /// 主要材料表--甲供材料-详细报表
    /// </summary>
    public class SupplyAMaterialReportEntity : MainMaterialReportEntity
    {
        public override List<MaterialEntityLst> GetMaterial(QuantityBaseEntity catalog)
        {
            return CommonEditFunction.GetMaterial(catalog, false).FindAll(p=>p.Amount!=0 && p.Provider == "甲供");
        }
    }
}
