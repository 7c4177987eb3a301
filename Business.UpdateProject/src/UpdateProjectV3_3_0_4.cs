using System;
using System.Collections.Generic;
using System.Linq;
using Model.ProjectModel;
using Model.FeeTableModel;
using Model.ProjectReportModel;
using Business;
using Business.CalculateFeeTable;
using Business.CalculateQuantity;
using Base.BaseData;
using Base.BaseSetting;

namespace Business.UpdateProject
{
    public class UpdateProjectV3_3_0_4 : UpdateManager
    {
        private string m_version = "3.3.0.4";
        public override string Version
        {
            get { return m_version; }
        }

        protected override bool ExecuteCommonUpdate(ProjectEntity project)
        {
            return true;
        }

        protected override bool ExecuteBillVersionUpdate(ProjectEntity project)
        {   
            bool isUpdate = true;
            try
            {
                return isUpdate;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 操作个清单价调整
        /// </summary>
        /// <param name="bill">清单实体</param>
        /// <param name="dicBillOldFund">原清单金额缓存</param>
        /// <param name="project">项目实体</param>
        private void OpeateBill(BillEntity bill, DictionaryExtend<string, decimal> dicBillOldFund, ProjectEntity project, CollectFeeCalculate calculater, decimal dTaxRate, ref decimal bSumDiff)
        {
            // Bills with no ration of nonzero amount are left alone, as are bills whose recomputed
            // total already equals the amount cached under their storage guid.
            if (bill.GetEnumerator().Count(p => p.TypeID == DefineEnum.QuantityType.RATION && p.Amount != 0) <= 0)
            {
                return;
            }
            CollectFeeEntity totalTenderFee = calculater.CalculateTenderFeeTable(bill);
            //处理合计
            decimal totalfee = totalTenderFee.GetEnumerator().Find(p => p.Name == "合计").Totalprice;

            //处理利润和管理费
            decimal decManageFee = totalTenderFee.GetEnumerator().Find(p => p.Name == "企业管理费").Totalprice;
            decimal decProFee = totalTenderFee.GetEnumerator().Find(p => p.Name == "利润").Totalprice;

            decimal dSub = dicBillOldFund[bill.StorageGuid] - totalfee;
            if (dSub == 0)
            {
                return;
            }
            RateAdjustEntity rate = project.RateAdjustType.RateAdjustItemList.Find(p => p.Speciality == "建筑" && p.ProjectType == bill.GetCatalogTypeName());
            decimal dStuffRate = 0;
            if (rate != null)
            {
                dStuffRate = rate.StuffRate;
            }
            // The gap has the tax and material-rate mark-ups removed to give a ration-level fee.
            // For example, a gap of 110 with tax rate 9 and material rate 1 gives 110 / (1 + 0.09
            // + 0.01) = 100.
            decimal dOldRationFee = dSub / (1 + (dTaxRate / 100) + (dStuffRate / 100));//计算出来的是定额费用

            //选中数量最大的定额
            List<QuantityBaseEntity> listRation = bill.GetEnumerator().FindAll(p => p.TypeID == DefineEnum.QuantityType.RATION && p.Amount != 0 && (p as RationEntity).StuffRate != 0 && !(p as RationEntity).IsAuto);

            //无定额不处理
            if (listRation.Count == 0)
            {
                return;
            }
            RationEntity ration = listRation[0] as RationEntity;
            decimal dsumAmount = ration.Amount;
            // The strict comparison keeps the earliest ration when several share the largest
            // amount. Automatic rations and those with a zero StuffRate are never picked, which
            // keeps the divisions below away from zero.
            for (int index = 1; index < listRation.Count; index++)
            {
                if (dsumAmount < listRation[index].Amount)
                {
                    dsumAmount = listRation[index].Amount;
                    ration = listRation[index] as RationEntity;
                }
            }
            //计算之前要计算费率L:M=3%
            LSMEntity lsmFare = ration.LsmList.Find(p => p.Unit == "%" && p.LsmType == DefineEnum.LsmType.STURFF);
            decimal dlsmFare = 0;
            if (lsmFare != null)
            {
                dlsmFare = lsmFare.Amount;
            }
            //公式是100*差价/定额工日/未调差的人工费 * 100/(100+规费费率)R=P:N1N1=3%
            decimal otherNum = ((100 * dOldRationFee) / ration.StuffRate / ration.Amount) * 100 / (100 + dlsmFare);
            otherNum = NumberExtend.RoundAs(otherNum, 4);
            //找到或者添加其他材料
            LSMEntity otherLsm = ration.LsmList.Find(p => p.LsmType == DefineEnum.LsmType.STURFF && p.Code == "C8995102");
            // An existing other-material entry on the ration is increased rather than duplicated;
            // otherwise a new one is attached to this ration.
            if (otherLsm != null)
            {
                otherLsm.Amount += otherNum;
            }
            else
            {
                otherLsm = GetNewOtherLSM();
                otherLsm.RationParent = ration;
                otherLsm.Amount = otherNum;
                ration.LsmList.Add(otherLsm);
            }

            QuantityEditCommon.CalculateQuantity(ration);
            CollectFeeEntity tenderFeeTable = calculater.CalculateTenderFeeTable(bill);

            //处理合计
            decimal decSumTotal = tenderFeeTable.GetEnumerator().Find(p => p.Name == "合计").Totalprice;
            decimal prePrice = 0;
            //公式：差价/定额工日/人工定额含税系数
            decimal iAddOrMinPrice = (decSumTotal - dicBillOldFund[bill.StorageGuid]) / ration.Amount / ration.StuffRate;
            bool bBegin = false;

            //从大到小，二分法
            int iDivCount = 0;
            // The loop runs until the recomputed total equals the cached amount exactly, or until
            // the fine phase breaks out.
            while (decSumTotal != dicBillOldFund[bill.StorageGuid])
            {
                if (bBegin)
                {
                    // In the fine phase, a positive step lowers the total and a negative one
                    // raises it. The loop stops once the last step pushed the total past the
                    // cached amount and bSumDiff is not already on the same side as the new gap.
                    // The leftover gap is then added to bSumDiff through the ref parameter.
                    if (decSumTotal - dicBillOldFund[bill.StorageGuid] > 0)
                    {
                        //如果步进是负数，表示刚好卡在边界
                        if (iAddOrMinPrice < 0 && bSumDiff < 0)
                        {
                            bSumDiff += (decSumTotal - dicBillOldFund[bill.StorageGuid]);
                            break;
                        }
                        iAddOrMinPrice = 0.0001m;
                        otherLsm.Amount -= iAddOrMinPrice;
                    }
                    else
                    {
                        if (iAddOrMinPrice > 0 && bSumDiff >= 0)
                        {
                            bSumDiff += (decSumTotal - dicBillOldFund[bill.StorageGuid]);
                            break;
                        }
                        iAddOrMinPrice = -0.0001m;
                        otherLsm.Amount -= iAddOrMinPrice;
                    }
                }
                else
                {
                    // In the coarse phase each pass moves the entry by the gap per unit divided by
                    // 2 to the power of the halving count, clamped to the previous step's size. A
                    // change of direction raises the count, and once half the step falls below
                    // 0.0005 the loop switches to fixed 0.0001 steps.
                    prePrice = (decSumTotal - dicBillOldFund[bill.StorageGuid]) / ration.Amount / ration.StuffRate / (decimal)Math.Pow(2, iDivCount);
                    if (prePrice * iAddOrMinPrice < 0)
                    {
                        iDivCount++;
                        if (prePrice / 2 < 0.0005m)
                        {
                            bBegin = true;
                            iAddOrMinPrice = decSumTotal - dicBillOldFund[bill.StorageGuid] > 0 ? 0.0001m : -0.0001m;
                            continue;
                        }
                    }
                    if (Math.Abs(prePrice) > Math.Abs(iAddOrMinPrice))
                    {
                        prePrice = Math.Abs(iAddOrMinPrice) * (prePrice < 0 ? -1 : 1);
                    }
                    otherLsm.Amount -= prePrice;
                    iAddOrMinPrice = prePrice;
                }
                // Each adjustment is followed by recalculating the ration and the bill's fee
                // table, so the loop test always uses the current total.
                QuantityEditCommon.CalculateQuantity(ration);
                tenderFeeTable = calculater.CalculateTenderFeeTable(bill);
                decSumTotal = tenderFeeTable.GetEnumerator().Find(p => p.Name == "合计").Totalprice;
            }
            bBegin = false;
        }

        /// <summary>
        /// 获取新的其他材料费
        /// </summary>
        /// <returns></returns>
        private LSMEntity GetNewOtherLSM()
        {
            // The code matches the one searched for in OpeateBill, so a later pass on the same
            // ration reuses this entry instead of adding another.
            return new LSMEntity()
            {
                Code = "C8995102",
                Name = "其他材料费",
                Unit = "元",
                LsmType = DefineEnum.LsmType.STURFF,
                IsCalculated = true,
                Editable = true,
                MarketPrice = 0.01M,
            };
        }

        protected override bool ExecuteRationVersionUpdate(ProjectEntity project)
        {
            return true;
        }

        protected override bool ExecuteImpMainVersionUpdate(ProjectEntity project)
        {
            return true;
        }

    }
}
