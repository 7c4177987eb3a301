/*
 * Reuses the install amount gather report, changing only where its quantities come from: the
 * entries enumerated from the project's backout quantity table. The summarising and layout stay
 * with InstallAmountGatherReportEntity.
 */
using System.Collections.Generic;
using Model.ProjectReportModel.MainProjectReport;
using Model.ProjectModel;

namespace Model.ProjectReportModel.RationProjectReport 
{
    /// <summary>
    /// 拆除工程工程量汇总表的报表内部处理类
    /// </summary>
    public class BackoutAmountGatherReportEntity : InstallAmountGatherReportEntity
    {
        /// <summary>
        /// 获取需要统计的工程量列表
        /// </summary>
        /// <param name="projectEntity"></param>
        /// <returns></returns>
        public override IList<QuantityBaseEntity> GetQuantityList(ProjectEntity projectEntity)
        {
            return projectEntity.BackoutQuantityTable.GetEnumerator();
        }
    }
}
