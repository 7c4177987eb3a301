/*
 * Points the fee summary report at the project's build quantity table in place of the list the
 * base class uses. It also reads a bool from the report parameters into the inherited
 * m_unDisplayBillUnitPrice flag. The parameter dictionary is looked up by the runtime class name,
 * so a subclass reads its own entry rather than this class's.
 */
using System.Collections.Generic;

using Base.BaseData;

using Model.ProjectModel;


namespace Model.ProjectReportModel.BillProjectReport
{
    /// <summary>
    /// 费用汇总表
    /// </summary>
    public class BillBuildAmountGatherReportEntity : Model.ProjectReportModel.RationProjectReport.InstallAmountGatherReportEntity
    {
        /// <summary>
        /// 获取需要处理的工程量列表
        /// </summary>
        /// <param name="projectEntity"></param>
        /// <returns></returns>
        public override IList<QuantityBaseEntity> GetQuantityList(ProjectEntity projectEntity)
        {
            return projectEntity.BuildQuantityTable.GetEnumerator();
        }
        /// <summary>
        /// 设置报表参数
        /// </summary>
        /// <param name="parameter">Dictionary["类名"] = value</param>
        public override void SetReportParameter(object parameter)
        {
            string proName = GetType().Name;
            // A null parameter, a value that is not a Dictionary<string, object>, or a dictionary
            // without this class's name all leave the flag as it was.
            if (parameter != null && parameter is Dictionary<string, object>
                && (parameter as Dictionary<string, object>).ContainsKey(proName))
            {
                // The unboxing cast throws InvalidCastException if the entry holds anything other
                // than a boxed bool, including null.
                bool d = (bool)(parameter as Dictionary<string, object>)[proName];
                m_unDisplayBillUnitPrice = d;
            }
        }
    }
}
