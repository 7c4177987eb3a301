/*
 * Reuses the labour summary logic of MainLabourGatherEntity, but feeds it the flattened items of
 * the project's build quantity table as its source.
 */
using System.Collections.Generic;
using Model.ProjectModel;
using Model.ProjectReportModel.MainProjectReport;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// 建筑工程通用设计增减人工汇总表
    /// 表号 表G-3
    /// </summary>
    class ImpBuildLabourGatherReportEntity : MainLabourGatherEntity
    {
        /// <summary>
        /// 得到工程量表的元素集合
        /// </summary>
        /// <returns></returns>
        public override IList<QuantityBaseEntity> GetQuantityBaseEntityList(ProjectEntity projectEntity)
        {
            return projectEntity.BuildQuantityTable.GetEnumerator();
        }
    }
}
