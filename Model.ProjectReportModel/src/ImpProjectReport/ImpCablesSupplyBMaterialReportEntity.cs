/*
 * Narrows the cable material report to materials supplied by 乙供 and reuses the parent's table and
 * totals building unchanged.
 */
using System.Collections.Generic;

using Model.ProjectModel;
using Base.BaseData;
using Base.BaseSetting;
using UI.Project.CommonForm;

namespace Model.ProjectReportModel.ImpProjectReport
{
  internal  class ImpCablesSupplyBMaterialReportEntity:ImpCablesMainMaterialReportEntity
    {
        /// <summary>
        /// 获取乙供材料
        /// </summary>
        /// <param name="catalog"></param>
        /// <returns></returns>
      public override List<MaterialEntityLst> GetMaterial(QuantityBaseEntity catalog)
        {
            // Keeps only entries whose Amount is nonzero and whose Provider equals 乙供 exactly.
            return CommonEditFunction.GetMaterial(catalog, false).FindAll(p => p.Amount != 0 && p.Provider == "乙供");
        }

    }
}
