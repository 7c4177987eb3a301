/*
 * Produces the bill form of the installation cost summary: quantities come from the project's
 * installation quantity table, and one display flag is read from a report-parameter dictionary.
 */
using System.Collections.Generic;
using Model.ProjectModel;
using Model.ProjectReportModel.RationProjectReport;

namespace Model.ProjectReportModel.BillProjectReport
{
    /// <summary>
    /// 安装工程费用汇总表（清单）
    /// </summary>
    public class BillInstallAmountGatherReportEntity : InstallAmountGatherReportEntity
    {
        /// <summary>
        /// 获取需要处理的工程量列表：安装工程表
        /// </summary>
        public override IList<QuantityBaseEntity> GetQuantityList(ProjectEntity projectEntity)
        {
            return projectEntity.InstallQuantityTable.GetEnumerator();
        }

        /// <summary>
        /// 设置报表参数
        /// </summary>
        /// <param name="parameter">Dictionary["类名"] = 是否不显示清单单价</param>
        public override void SetReportParameter(object parameter)
        {
            // The key is the runtime class name, so a subclass looks up its own name; a missing
            // key or a non-dictionary parameter leaves m_unDisplayBillUnitPrice unchanged.
            string className = GetType().Name;
            if (parameter is Dictionary<string, object> && (parameter as Dictionary<string, object>).ContainsKey(className))
            {
                // The cast throws if the value stored under the key is not a bool.
                m_unDisplayBillUnitPrice = (bool)(parameter as Dictionary<string, object>)[className];
            }
        }
    }
}
