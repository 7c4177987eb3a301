/*
 * Computes the project's long-distance transport fee and stores the rounded total on the project.
 * It gathers material entries from the build and install quantity tables and prices each one by
 * its transport type and distance. The per-type rates come from
 * GlobalVariables.LongDistanceBaseDataDic. Calculate is marked Synchronized, so concurrent calls
 * on the same instance run one at a time.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using static Base.BaseData.DefineEnum;
using Base.BaseInterface;
using Base.BaseSetting;
using Model.ProjectModel;

namespace Business.CalculateFeeTable
{
    /// <summary>
    /// 计算长途运输费类
    /// </summary>
    public class LongDistanceFeeCalculate : ICalculate
    {
        /// <summary>
        /// 总的工程对象
        /// </summary>
        ProjectEntity m_project;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="project">工程信息</param>
        public LongDistanceFeeCalculate(ProjectEntity project)
        {
            m_project = project;
        }

        /// <summary>
        /// 计算长途运输费
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Calculate()
        {
            // With no project there is nothing to read or write, so the stored fee is left
            // untouched.
            if (m_project == null)
                return;

            decimal dLongDistanceFee = 0;
            decimal dUnitDistanceFee = 0;
            //工程量表中材料和设备节中材料和设备的计算
            List<QuantityBaseEntity> allList = m_project.BuildQuantityTable.GetChildrenByType(QuantityType.MATERIAL);
            // Build and install material entries are priced together in one pass, so the fee
            // covers both tables.
            allList.AddRange(m_project.InstallQuantityTable.GetChildrenByType(QuantityType.MATERIAL));
            foreach (QuantityBaseEntity entity in allList)
            {
                MaterialEntity quantityEntity = entity as MaterialEntity;
                // Entries that are not MaterialEntity, have no transport type, or have zero or
                // negative distance add nothing to the fee.
                if (quantityEntity == null ||
                    StringExtend.IsBlank(quantityEntity.LongDistanceType) ||
                    quantityEntity.LongDistance <= 0)
                {
                    continue;
                }
                //折算系数
                if (quantityEntity.LongDistance <= 50)
                {
                    // Up to and including 50, the fee per unit is the flat base rate at index 0 of
                    // the type's rate entry.
                    dUnitDistanceFee = GlobalVariables.LongDistanceBaseDataDic[quantityEntity.LongDistanceType][0];
                }
                else
                {
                    // Beyond 50 the index-1 rate applies per extra unit of distance; with rates 10
                    // and 0.2 and distance 80, the result is 10 + 30 × 0.2 = 16.
                    dUnitDistanceFee = GlobalVariables.LongDistanceBaseDataDic[quantityEntity.LongDistanceType][0] +
                        (quantityEntity.LongDistance - 50) * GlobalVariables.LongDistanceBaseDataDic[quantityEntity.LongDistanceType][1];

                }
                // With unit fee 16, weight 500 and amount 2, this adds 16 × 500 × 2 / 1000 = 16.
                dLongDistanceFee += dUnitDistanceFee * quantityEntity.Weight * quantityEntity.Amount / 1000;
            }
            // Rounding happens once on the sum, not per entry, using the global total-price digit
            // setting.
            m_project.LongDistanceFee = dLongDistanceFee.RoundAs(SystemPathConfig.TotalPriceDigit);
        }
    }
}
