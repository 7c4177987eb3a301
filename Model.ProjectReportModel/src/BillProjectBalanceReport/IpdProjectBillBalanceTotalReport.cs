/*
 * Builds the bill-quantity settlement report from the ordinary bill-quantity report by overriding
 * four virtual list providers, two at project level and two per catalog. Each override calls the
 * base method with the same arguments and keeps only items whose IsSettlementLock is false. As a
 * result, every list the base obtains through these methods already excludes locked combinations
 * and bills.
 */
using System.Collections.Generic;
using Model.ProjectModel;
using Model.ProjectReportModel.BillProjectReport;
using static Base.BaseData.DefineEnum;

namespace Model.ProjectReportModel.BillProjectBalanceReport
{
    /// <summary>
    /// 工程量清单结算表：同工程量清单表，结算锁定的项目不列入
    /// </summary>
    class IpdProjectBillBalanceTotalReport : IpdProjectBillTotalReportEntity
    {
        public override List<CombinationEntity> GetCombinationList(ProjectEntity project, SpecialityType specialityType = SpecialityType.UNKNOW_TYPE)
        {
            return base.GetCombinationList(project, specialityType).FindAll(p => !p.IsSettlementLock);
        }

        public override List<QuantityBaseEntity> GetBillList(ProjectEntity project, SpecialityType specialityType = SpecialityType.UNKNOW_TYPE)
        {
            return base.GetBillList(project, specialityType).FindAll(p => !p.IsSettlementLock);
        }

        protected override List<QuantityBaseEntity> GetAllBillAndSingleFee(QuantityBaseEntity catalog, SpecialityType specialityType = SpecialityType.UNKNOW_TYPE, bool isRushRepair = false)
        {
            return base.GetAllBillAndSingleFee(catalog, specialityType, isRushRepair).FindAll(p => !p.IsSettlementLock);
        }

        /// <summary>
        /// This overload takes isRushRepair before specialityType, the reverse of
        /// GetAllBillAndSingleFee, so the base call must keep that order.
        /// </summary>
        protected override List<QuantityBaseEntity> GetAllCombination(QuantityBaseEntity catalog, bool isRushRepair = false, SpecialityType specialityType = SpecialityType.UNKNOW_TYPE)
        {
            return base.GetAllCombination(catalog, isRushRepair, specialityType).FindAll(p => !p.IsSettlementLock);
        }
    }
}
