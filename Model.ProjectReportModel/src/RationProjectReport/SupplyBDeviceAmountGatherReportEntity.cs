/*
 * Lists the equipment of one catalog entry for the device and material cost summary. It keeps only
 * items whose Amount is not zero and whose Provider equals the string "乙供".
 */
using System.Collections.Generic;

using Base.BaseData;

using Model.ProjectModel;

using UI.Project.CommonForm;

using DefineEnum = Base.BaseData.DefineEnum;

namespace Model.ProjectReportModel.RationProjectReport
{
    /// <summary>
    /// 设备材料费用汇总表(乙供)
    /// </summary>
    public class SupplyBDeviceAmountGatherReportEntity : DeviceLibReportEntity
    {
        /// <summary>
        /// 获取指定分部分项的设备列表
        /// </summary>
        /// <param name="catalog"></param>
        /// <returns></returns>
        public override List<Model.ProjectModel.EquipmentEntityLst> GetEquipmentList(Model.ProjectModel.QuantityBaseEntity catalog)
        {
            List<Model.ProjectModel.EquipmentEntityLst> resultList = CommonEditFunction.GetEquipment(catalog, false);
            // Both tests must pass. The Provider test is an exact ordinal string comparison, so a
            // value with extra spaces or a null Provider is left out.
            resultList = resultList.FindAll(p => p.Amount != 0 && p.Provider == "乙供");
            return resultList;
        }
    }
}
