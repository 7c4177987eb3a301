/*
 * Keeps only materials with a nonzero amount whose provider is exactly 乙供 for the inherited
 * overhead-line main-material report. Columns, rows and totals are left to
 * ImpOverheadLinesMainMaterialReportEntity.
 */
using System.Collections.Generic;
using UI.Project.CommonForm;
using Model.ProjectReportModel.ImpProjectReport;
using Model.ProjectModel;

namespace Model.ProjectReportModel.ImpProjectReport 
{
    /// <summary>
    /// 进口架线工程主要材料预算表（乙供）的报表内部处理类
    /// </summary>
    internal class ImpOverheadLinesSupplyBMaterialReportEntity : ImpOverheadLinesMainMaterialReportEntity 
    {

        /// <summary>
        /// 获取进口架线工程的输出记录的主要材料集合
        /// </summary>
        /// <param name="catalog">目录结构</param>
        /// <returns></returns>
        public override List<MaterialEntityLst> GetMaterial(QuantityBaseEntity catalog)
        {
            return CommonEditFunction.GetMaterial(catalog, false).FindAll(
                p => p.Amount != 0 && p.Provider == "乙供");
        }

    }
}
