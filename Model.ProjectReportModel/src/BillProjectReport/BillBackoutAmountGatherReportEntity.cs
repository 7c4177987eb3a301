/*
 * Supplies the inherited amount gather report with the project's backout quantity table, and sets
 * the unit-price hiding flag from a parameter dictionary entry keyed by this class's runtime name.
 */
using System.Collections.Generic;
using Model.ProjectModel;
using Model.ProjectReportModel.RationProjectReport;

namespace Model.ProjectReportModel.BillProjectReport
{
    /// <summary>
    /// 需总表
    /// </summary>
    public class BillBackoutAmountGatherReportEntity : InstallAmountGatherReportEntity
    {
        /// <summary>
        /// 获取要显示的需总信息
        /// </summary>
        public override IList<QuantityBaseEntity> GetQuantityList(ProjectEntity projectEntity)
        {
            return projectEntity.BackoutQuantityTable.GetEnumerator();
        }

        /// <summary>
        /// 设置报表的其他参数
        /// </summary>
        /// <param name="parameter"></param>
        public override void SetReportParameter(object parameter)
        {
            // GetType().Name is the unqualified runtime type name, so a subclass would look up its
            // own name rather than this one.
            string classFullName = GetType().Name;
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                if ((parameter as Dictionary<string, object>).ContainsKey(classFullName))
                {
                    // The entry must hold a boxed bool; any other value type throws
                    // InvalidCastException at this cast.
                    bool unDisplayBillUnitPrice = (bool)((parameter as Dictionary<string, object>)[classFullName]);
                    m_unDisplayBillUnitPrice = unDisplayBillUnitPrice;
                }
            }
        }
    }
}
