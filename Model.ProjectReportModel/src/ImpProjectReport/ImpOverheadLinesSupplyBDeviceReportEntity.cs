/*
 * Narrows the overhead-lines equipment report to entries whose provider is "乙供" and whose amount
 * is not zero. It does this by overriding GetEquipmentList, which the inherited
 * BuildReportDataTable calls, so columns and rows come from the base classes.
 */
using System;
using System.Collections.Generic;
using Base.BaseData;
using Base.BaseSetting;
using grproLib;
using Base.BaseInterface;
using UI.Project.CommonForm;
using Model.ProjectModel;

using System.Drawing.Printing;
namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// 乙供设备材料表
    /// </summary>
    class ImpOverheadLinesSupplyBDeviceReportEntity : ImpOverheadLinesDeviceLibReportEntity
    {
        /// <summary>
        /// A static predicate shared by all instances. Zero-amount entries are dropped, and the
        /// provider test is an exact, case-sensitive string comparison.
        /// </summary>
        private static Predicate<EquipmentEntityLst> m_queryDeviceCondition = delegate(EquipmentEntityLst p)
        {
            return p.Amount != 0 && p.Provider=="乙供";
        };

        /// <summary>
        /// 获取架空专业设备数据
        /// </summary>
        public override List<EquipmentEntityLst> GetEquipmentList(QuantityBaseEntity catalog)
        {
            return CommonEditFunction.GetEquipment(catalog, false).FindAll(m_queryDeviceCondition);

        }
    }
}
