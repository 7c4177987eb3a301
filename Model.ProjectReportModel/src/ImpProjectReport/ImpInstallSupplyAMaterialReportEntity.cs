/*
 * Narrows the main-material report to materials with a nonzero amount whose provider string is
 * exactly 甲供, reusing the parent report's layout.
 */
using System.Collections.Generic;
using UI.Project.CommonForm;
using Model.ProjectModel;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// 甲供材料表
    /// </summary>
    class ImpInstallSupplyAMaterialReportEntity : ImpInstallMainMaterialReportEntity
    {
        /// <summary>
        /// 获取甲供材列表，重写父类的方法
        /// </summary>
        /// <param name="catalog">实体模型</param>
        /// <returns>甲供材列表</returns>
        public override List<MaterialEntityLst> GetMaterial(QuantityBaseEntity catalog)
        {
            // Entries with zero amount are dropped even when the provider matches.
            return CommonEditFunction.GetMaterial(catalog, false).FindAll(p => p.Amount != 0 && p.Provider == "甲供");
        }
    }
}
