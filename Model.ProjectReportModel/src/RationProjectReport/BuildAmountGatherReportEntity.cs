 /*
  * Reuses the install material summary report, but feeds it the quantities of the project's build
  * quantity table.
  */
 using System.Collections.Generic;

using Model.ProjectModel;
using Base.BaseData;
namespace Model.ProjectReportModel.RationProjectReport
{
    /// <summary>
    /// 建筑工程项目材料汇总表实体
    /// </summary>
    public class BuildAmountGatherReportEntity:InstallAmountGatherReportEntity
    {
        public override IList<QuantityBaseEntity> GetQuantityList(ProjectEntity projectEntity)
        {
            // projectEntity is dereferenced directly, so it must not be null.
            return  projectEntity.BuildQuantityTable.GetEnumerator();
        }
    }
}
