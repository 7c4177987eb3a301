/*
 * Supplies the inherited labour summary logic with quantity rows drawn from the project's rework
 * quantity table.
 */
using Base.BaseData;
using Model.ProjectModel;
using Model.ProjectReportModel.MainProjectReport;
using System.Collections.Generic;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// 导入-返工用工汇总表实体
    /// </summary>
    internal class ImpBackoutLabourGatherReportEntity : MainLabourGatherEntity
    {
        /// <summary>
        /// 获取工料明细
        /// </summary>
        /// <param name="projectEntity">项目工程实体</param>
        /// <returns>返回工料实体</returns>
        public override IList<QuantityBaseEntity> GetQuantityBaseEntityList(ProjectEntity projectEntity)
        {
            // The explicit cast throws InvalidCastException if the rework table is not a
            // DataTreeBase of QuantityBaseEntity; the returned list is whatever that tree's
            // GetEnumerator yields.
            return ((DataTreeBase<QuantityBaseEntity>)projectEntity.BackoutQuantityTable).GetEnumerator();
        }
    }
}
