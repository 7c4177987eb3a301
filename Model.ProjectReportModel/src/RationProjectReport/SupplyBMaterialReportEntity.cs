/*
 * Lists the B-supplied materials, marked "乙供", whose amount is not zero, from the materials
 * CommonEditFunction returns for the given quantity table.
 */
using Model.ProjectModel;
using System.Collections.Generic;
using UI.Project.CommonForm;

namespace Model.ProjectReportModel.RationProjectReport
{
    public class SupplyBMaterialReportEntity : MainMaterialReportEntity
    {
        /// <summary>
        /// 获得材料
        /// </summary>
        /// <param name="catalog">工程量表</param>
        /// <returns>材料</returns>
        public override List<MaterialEntityLst> GetMaterial(QuantityBaseEntity catalog)
        {
            return CommonEditFunction.GetMaterial(catalog, false).FindAll(p => p.Amount != 0 && p.Provider == "乙供");
        }
    }
}
