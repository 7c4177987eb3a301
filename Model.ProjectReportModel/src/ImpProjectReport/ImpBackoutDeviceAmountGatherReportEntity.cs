/*
 * Builds the equipment list that this report uses for one catalog entry. It takes what
 * CommonEditFunction.GetEquipment returns for the entry and keeps only the items whose Amount is
 * not zero.
 */
using System.Collections.Generic;

using Base.BaseData;

using Model.ProjectModel;

using UI.Project.CommonForm;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// 重要用户拆除工程设备材料费综合表  设备-CDFSMFHZB
    /// </summary>
    public partial class ImpBackoutDeviceAmountGatherReportEntity
    {
        /// <summary>
        /// 获取指定分部分项的设备列表
        /// </summary>
        /// <param name="catalog"></param>
        /// <returns></returns>
        public override List<EquipmentEntityLst> GetEquipmentList(QuantityBaseEntity catalog)
        {
            List<EquipmentEntityLst> resultList = CommonEditFunction.GetEquipment(catalog, false);
            // Only an Amount of exactly zero is dropped, so items with negative amounts stay in
            // the list.
            resultList = resultList.FindAll(p => p.Amount != 0);
            return resultList;
        }
    }
}
