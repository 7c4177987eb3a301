/*
 * Searches for one adjustment, added equally to the labor, stuff and machine rate modifiers in the
 * project's BaseInfo, that brings GetProjectTrenderFee as close as it can to ExpectCost. Calculate
 * saves the current modifiers and resets them to 1.0 to get OriginalCost. It then moves the
 * modifiers in steps of 0.1, 0.01, 0.001 and 0.0001, each pass heading toward the target and
 * stepping back once if a step moves away. Every change goes through ChangeRate, which recomputes
 * the project. The found modifiers and fee are copied to the public properties, and the saved
 * modifiers are put back and recomputed, so ExpectCost must be set before Calculate is called.
 */
using System;
using Base.BaseSetting;
using Base.BaseInterface;
using Base.BaseData;
using Model.ProjectModel;

namespace Business.CalculateQuantity
{
    /// <summary>
    /// 费率微调算法
    /// </summary>
    public class FloatRateCalculate : ICalculate
    {
        /// <summary>
        /// Project whose BaseInfo modifiers are changed in place during the search and then set
        /// back; shared by Calculate, ChangeRate and CalcProjectDeltaCost.
        /// </summary>
        private ProjectEntity m_project;

        private const decimal deltaRate = 0.1M;		
        private const decimal intervalRate = 0.01M;
        /// <summary>
        /// Modifiers at the end of the search, read before BaseInfo is restored; all three end
        /// equal because each starts at 1.0 and every step adds the same amount to each.
        /// </summary>
        public decimal LaborRateModify { get; set; }
        public decimal StuffRateModify { get; set; }
        public decimal MachineRateModify { get; set; }

        /// <summary>
        /// Fee with all three modifiers at 1.0, not the fee at the project's stored modifiers.
        /// </summary>
        public decimal OriginalCost { get; set; }

        /// <summary>
        /// Target fee, compared against from the first test of the search loop.
        /// </summary>
        public decimal ExpectCost { get; set; }

        /// <summary>
        /// Fee at the final modifiers; it can differ from ExpectCost when no step of 0.0001 or
        /// larger lands on it exactly.
        /// </summary>
        public decimal CalcCost { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="project"></param>
        public FloatRateCalculate(ProjectEntity project)
        {
            this.m_project = project;
        }

        /// <summary>
        /// 接口方法
        /// </summary>
        public void Calculate()
        {
            //备份
            decimal laborRateModifyBackup = m_project.BaseInfo.LaborRateModify;
            decimal stuffRateModifyBackup = m_project.BaseInfo.StuffRateModify;
            decimal machineRateModifyBackup = m_project.BaseInfo.MachineRateModify;

            //先试探算
            m_project.BaseInfo.LaborRateModify = 1.0M;
            m_project.BaseInfo.StuffRateModify = 1.0M;
            m_project.BaseInfo.MachineRateModify = 1.0M;
            QuantityEditCommon.StatProjectQuantity(m_project);
            m_project.CalculateProject();

            OriginalCost = m_project.GetProjectTrenderFee();

            #region 正式算
            decimal oldCost = OriginalCost;
            decimal curCost = OriginalCost;		//默认当前费用等于工程费用
            // Starting at 1 makes the first CalcDeltaRate return ±0.1; each pass divides the size
            // by 10, giving 0.1, 0.01, 0.001, then 0.0001, after which the loop ends because
            // 0.0001 < 0.001.
            decimal deltaCost = 1;

            //费用非预期且浮动未小于可接受范围
            while (curCost != ExpectCost && Math.Abs(deltaCost) >= 0.001M)
            {
                // The sign comes only from which side of ExpectCost the fee is on, so a pass that
                // overshot turns back at a tenth of the previous step.
                deltaCost = CalcDeltaRate(Math.Abs(deltaCost), curCost, ExpectCost);

                //仍需调减费率
                if (deltaCost < 0)
                {
                    // For example, OriginalCost 1000 and ExpectCost 950: steps of -0.1 go on while
                    // the fee is above 950; if the fee at 0.9 is 940, this loop ends and the next
                    // pass steps up by 0.01 from 0.9.
                    while (curCost > ExpectCost)
                    {
                        //调费率费用计算
                        ChangeRate(deltaCost);
                        oldCost = curCost;

                        //调费后费用变化
                        curCost = m_project.GetProjectTrenderFee();

                        //无变化中断循环
                        if (curCost == oldCost)
                        {
                            // An unchanged fee ends the pass with the step kept; the outer loop
                            // then tries a tenth of the step.
                            break;
                        }

                        //没有由逼近到远离中断循环
                        //判断是否向远离预期值变化
                        if (Math.Abs(oldCost - ExpectCost) < Math.Abs(curCost - ExpectCost))
                        {
                            //回退一次费率
                            oldCost = curCost;
                            // Undoes the last step so the modifiers and fee return to the closer
                            // position before the next, smaller pass.
                            ChangeRate(-deltaCost);
                            curCost = m_project.GetProjectTrenderFee();

                            break;
                        }
                    }
                }
                //仍需调增
                else
                {
                    // Mirror of the decreasing branch, stepping up while the fee is below the
                    // target with the same stop and step-back rules.
                    while (curCost < ExpectCost)
                    {
                        ChangeRate(deltaCost);
                        oldCost = curCost;

                        curCost = m_project.GetProjectTrenderFee();
                        if (curCost == oldCost)
                        {
                            break;
                        }

                        //没有由逼近到远离中断循环
                        //判断是否向远离预期值变化
                        if (Math.Abs(oldCost - ExpectCost) < Math.Abs(curCost - ExpectCost))
                        {
                            //回退一次费率
                            oldCost = curCost;
                            ChangeRate(-deltaCost);
                            curCost = m_project.GetProjectTrenderFee();

                            break;
                        }
                    }
                }
            }
            #endregion

            LaborRateModify = m_project.BaseInfo.LaborRateModify;
            StuffRateModify = m_project.BaseInfo.StuffRateModify;
            MachineRateModify = m_project.BaseInfo.MachineRateModify;
            CalcCost = curCost;

            //恢复
            m_project.BaseInfo.LaborRateModify = laborRateModifyBackup;
            m_project.BaseInfo.StuffRateModify = stuffRateModifyBackup;
            m_project.BaseInfo.MachineRateModify = machineRateModifyBackup;
            // Recomputing after the restore returns the project's calculated figures to its own
            // modifiers, leaving the result only in the properties.
            QuantityEditCommon.StatProjectQuantity(m_project);
            m_project.CalculateProject();
        }

        /// <summary>
        /// Adds delta to all three modifiers and recomputes, so the next GetProjectTrenderFee
        /// reflects the new rates; calling it with -delta undoes an earlier call.
        /// </summary>
        private void ChangeRate(decimal delta)
        {
            //调整工程微调费用
            m_project.BaseInfo.LaborRateModify += delta;
            m_project.BaseInfo.StuffRateModify += delta;
            m_project.BaseInfo.MachineRateModify += delta;

            //重新计算工程量
            QuantityEditCommon.StatProjectQuantity(m_project);
            m_project.CalculateProject();
        }

        /// <summary>
        /// 计算微调幅度
        /// </summary>
        /// <param name="delta"></param>
        /// <param name="compareCost"></param>
        /// <param name="expectCost"></param>
        /// <returns></returns>
        private decimal CalcDeltaRate(decimal delta, decimal compareCost, decimal expectCost)
        {
            //当经过调整后的费用偏高
            if (compareCost > expectCost)
            {
                // A fee above the target gives a negative step a tenth of delta, e.g. 0.1 gives
                // -0.01; an equal or lower fee gives +delta/10.
                return -delta / 10M;
            }
            else
            {
                return delta / 10M;
            }
        }

        /// <summary>
        /// 获取所有费率微调的费用变化值
        /// </summary>
        /// <returns></returns>
        private decimal CalcProjectDeltaCost()
        {
            //调整之前
            m_project.BaseInfo.LaborRateModify -= deltaRate;
            m_project.BaseInfo.StuffRateModify -= deltaRate;
            m_project.BaseInfo.MachineRateModify -= deltaRate;

            QuantityEditCommon.StatProjectQuantity(m_project);
            m_project.CalculateProject();
            // Returns OriginalCost minus the fee after each modifier was lowered by deltaRate
            // (0.1); the lowered modifiers are not restored here.
            return OriginalCost - m_project.GetProjectTrenderFee();
        }
    }
}
