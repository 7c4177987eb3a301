/*
 * Builds the equipment list for one catalog entry of the install equipment and material summary.
 * It takes the items CommonEditFunction.GetEquipment returns and keeps only those whose Amount is
 * not zero.
 */
using System.Collections.Generic;

using Base.BaseData;

using Model.ProjectModel;

using UI.Project.CommonForm;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// 重要用户安装工程设备及材料费用汇总表  设备-SMDFHZB
    /// </summary>
    public partial class ImpInstallDeviceAmountGatherReportEntity
    {
        /// <summary>
        /// 获取指定分部分项的设备列表
        /// </summary>
        /// <param name="catalog"></param>
        /// <returns></returns>
        public override List<EquipmentEntityLst> GetEquipmentList(QuantityBaseEntity catalog)
        {
            List<EquipmentEntityLst> resultList = CommonEditFunction.GetEquipment(catalog, false);            
            // Only an exact zero is filtered out, so an item with Amount -3 still appears in the
            // report.
            resultList = resultList.FindAll(p => p.Amount != 0);
            return resultList;
        }
    }
}
