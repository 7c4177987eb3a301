 /*
  * Reuses the install material summary report, but feeds it the quantities of the project's main
  * quantity table.
  */
 using System.Collections.Generic;

using Model.ProjectModel;
using Base.BaseData;
namespace Model.ProjectReportModel.RationProjectReport
{
    /// <summary>
    /// 主要材料汇总表报表实体
    /// </summary>
    public class MainAmountGatherReportEntity:InstallAmountGatherReportEntity
    {
        public override IList<QuantityBaseEntity> GetQuantityList(ProjectEntity projectEntity)
        {
            // projectEntity is used without a null check, so a null project throws.
            return projectEntity.MainQuantityTable.GetEnumerator();
        }

    }
}
