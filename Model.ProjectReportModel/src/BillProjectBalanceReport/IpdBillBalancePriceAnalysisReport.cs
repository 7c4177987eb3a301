/*
 * Produces the unit-price analysis report for settlement by reusing the base report and dropping
 * settlement-locked items from the two lists it draws on: bills with single fees, and
 * combinations.
 */
using System.Collections.Generic;
using Model.ProjectModel;
using Model.ProjectReportModel.BillProjectReport;
using static Base.BaseData.DefineEnum;

namespace Model.ProjectReportModel.BillProjectBalanceReport
{
    /// <summary>
    /// 综合单价分析结算表：同综合单价分析表，结算锁定的项目不列入
    /// </summary>
    class IpdBillBalancePriceAnalysisReport : IpdBillPriceAnalysisReportEntity
    {
        protected override List<QuantityBaseEntity> GetAllBillAndSingleFee(QuantityBaseEntity catalog, SpecialityType specialityType = SpecialityType.UNKNOW_TYPE, bool isRushRepair = false)
        {
            // FindAll returns a new list and leaves the base result untouched; when every item is
            // locked, the result is an empty list rather than null.
            return base.GetAllBillAndSingleFee(catalog, specialityType, isRushRepair).FindAll(p => !p.IsSettlementLock);
        }

        protected override List<QuantityBaseEntity> GetAllCombination(QuantityBaseEntity catalog, bool isRushRepair = false, SpecialityType specialityType = SpecialityType.UNKNOW_TYPE)
        {
            return base.GetAllCombination(catalog, isRushRepair, specialityType).FindAll(p => !p.IsSettlementLock);
        }
    }
}
