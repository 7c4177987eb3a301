/*
 * Narrows the overhead line device material report to equipment whose provider is exactly the
 * string "甲供" and whose amount is not zero.
 */
using System.Collections.Generic;
using Model.ProjectModel;
using UI.Project.CommonForm;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// 架空线路工程甲供装置性材料汇总表
    ///  表号 表G-9-甲
    /// </summary>
    class ImpOverheadLinesSupplyADeviceReportEntity : ImpOverheadLinesDeviceLibReportEntity
    {
        public override List<EquipmentEntityLst > GetEquipmentList(QuantityBaseEntity catalog)
        {
            // Provider matching is an exact string comparison, and items with a zero amount are
            // filtered out regardless of provider.
            return CommonEditFunction.GetEquipment(catalog, false).FindAll(p => p.Amount != 0 && p.Provider == "甲供");
        }
      
    }
}
