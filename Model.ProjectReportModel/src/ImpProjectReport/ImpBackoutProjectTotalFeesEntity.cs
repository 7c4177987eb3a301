/*
 * Reuses the install-project total-fee report unchanged, except that the quantity list comes from
 * the project's backout quantity table.
 */
using System.Collections.Generic;

using Base.BaseData;

using DefineEnum = Base.BaseData.DefineEnum;
using Model.ProjectModel;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// 重要用户拆除工程总费用
    /// </summary>
    public class ImpBackoutProjectTotalFeesEntity : ImpInstallProjectTotalFeesEntity
    {
        /// <summary>
        /// 获取需要处理的工程量列表
        /// </summary>
        /// <param name="projectEntity"></param>
        /// <returns></returns>
        public override IList<QuantityBaseEntity> GetQuantityList(ProjectEntity projectEntity)
        {
            // The method is declared to return IList<QuantityBaseEntity>, so the table's
            // GetEnumerator must hand back a list and not an IEnumerator.
            return projectEntity.BackoutQuantityTable.GetEnumerator();
        }
    }

}
