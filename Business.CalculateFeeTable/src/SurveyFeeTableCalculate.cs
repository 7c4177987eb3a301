/*
 * Calculates the survey fee table tree. First, every row named "工程勘察费（基本）" gets its unit price
 * seeded from project parameters. Then a recursive pass computes leaf totals from each leaf's own
 * fields, and parent totals from the sum of their children's totals. The seeding must run before
 * the recursive pass so the seeded prices flow into the totals. The public Calculate is
 * Synchronized on the instance.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Base.BaseData;
using Base.BaseInterface;
using Base.BaseSetting;
using Model.FeeTableModel;
using Model.ProjectModel;

namespace Business.CalculateFeeTable
{
    /// <summary>
    /// 勘察费算表
    /// </summary>
    public class SurveyFeeTableCalculate : ICalculate
    {
        /// <summary>
        /// 总的工程对象
        /// </summary>
        ProjectEntity m_project;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="project">工程信息</param>
        public SurveyFeeTableCalculate(ProjectEntity project)
        {
            m_project = project;
        }

        /// <summary>
        /// 计算勘察费
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Calculate()
        {
            // Without a survey fee table the whole step is skipped and no rows change.
            if (m_project.SurveyFeeTable != null)
            {
                InitSurveyFeeTable();
                Calculate(m_project.SurveyFeeTable.FeeEntity);
            }
        }

        /// <summary>
        /// 计算勘察费
        /// </summary>
        /// <param name="entity">算表实体</param>
        private void Calculate(SurveyFeeEntity entity)
        {
            // A parent's own Ratio and Depth are zeroed because only its children's totals and its
            // Amount decide its price.
            if (entity.Children.Count > 0)
            {
                entity.UnitPrice = 0;
                entity.Ratio = 0;
                entity.Depth = 0;
                entity.TotalPrice = 0;
                foreach (SurveyFeeEntity child in entity.Children)
                {
                    Calculate(child);
                    // The parent's unit price is the sum of its children's totals, each rounded to
                    // unit digits. The total is refreshed after every child, so the last pass
                    // leaves it correct; with child totals 100.456 and 50, unit digits 2 and
                    // Amount 2, this gives 150.46 and 300.92.
                    entity.UnitPrice += child.TotalPrice.RoundAs(m_project.BaseInfo.ProjectPropertyInfo.UnitDigit);
                    entity.TotalPrice = (entity.UnitPrice * entity.Amount).RoundAs(m_project.BaseInfo.ProjectPropertyInfo.TotalPriceDigit);
                }
            }
            else
            {
                // Leaves keep their own unit price, which is only rounded here.
                entity.UnitPrice = entity.UnitPrice.RoundAs(m_project.BaseInfo.ProjectPropertyInfo.UnitDigit);
                // A depth of 0 counts as 1, so rows without a depth are not zeroed; a Ratio of 0
                // still makes the total 0.
                decimal depth = (entity.Depth == 0 ? 1 : entity.Depth);
                // With unit price 10, amount 3, depth 0 and ratio 1.2, the total is 10 × 3 × 1 ×
                // 1.2 = 36.
                entity.TotalPrice = (entity.UnitPrice * entity.Amount * depth * entity.Ratio)
                    .RoundAs(m_project.BaseInfo.ProjectPropertyInfo.TotalPriceDigit);
            }
        }

        /// <summary>
        /// Seeds the unit price of every row named "工程勘察费（基本）" found by the fee tree's enumeration
        /// from the root.
        /// </summary>
        private void InitSurveyFeeTable()
        {
            List<SurveyFeeEntity> list = m_project.SurveyFeeTable.FeeEntity.GetEnumerator().FindAll(p => p.Name == "工程勘察费（基本）");
            foreach (var temp in list)
            {
                if (m_project.BaseInfo.IsCollectFeeContainsDiff)
                {
                    // When IsCollectFeeContainsDiff is true, only the build cost parameter is
                    // used; a missing parameter counts as 0.
                    temp.UnitPrice = m_project.GetProjectPara("建筑工程费") ?? 0;
                }
                else
                {
                    // Otherwise the build price difference is added; for example, 1000 plus 50
                    // gives 1050, and either missing value counts as 0.
                    temp.UnitPrice = (m_project.GetProjectPara("建筑工程费") ?? 0) +
                        (m_project.GetProjectPara("建筑价差") ?? 0);
                }
            }
        }

    }
}
