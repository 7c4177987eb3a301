/*
 * Extension methods on ProjectEntity that return how many decimal digits to use for each value
 * category: unit values, totals, cost tables, other-fee tables, budget summaries and modules. Each
 * one reads the project's ProjectPropertyInfo when a project is given; a null project falls back
 * to the SystemPathConfig default, except GetModulsDigit, which falls back to the constant 2.
 */
using Base.BaseSetting;
using Base.BaseData;
using Base.BaseInterface;

namespace Model.ProjectModel
{
    /// <summary>
    /// 工程相关拓展类
    /// </summary>
    public static class ProjectExtend
    {
        #region 获取数值精度
        /// <summary>
        /// 获取数值精度
        /// </summary>
        public static int GetUnitDigit(this ProjectEntity project)
        {
            // Only a null project triggers the fallback; a project whose BaseInfo or
            // ProjectPropertyInfo is null throws NullReferenceException.
            if (null != project)
            {
                return project.BaseInfo.ProjectPropertyInfo.UnitDigit;
            }
            else
            {
                return SystemPathConfig.UnitDigit;
            }
        }
        #endregion

        #region 获取合计类数值精度
        /// <summary>
        /// 获取合计类数值精度
        /// </summary>
        public static int GetTotalPriceDigit(this ProjectEntity project)
        {
            // Same null rule as GetUnitDigit, reading TotalPriceDigit instead.
            if (null != project)
            {
                return project.BaseInfo.ProjectPropertyInfo.TotalPriceDigit;
            }
            else
            {
                return SystemPathConfig.TotalPriceDigit;
            }
        }
        #endregion

        #region 获取电气，土建，消防，暖通，给排水维度数值精度
        /// <summary>
        /// 获取电气，土建，消防，暖通，给排水维度数值精度
        /// </summary>
        public static int GetCostTableDigit(this ProjectEntity project)
        {
            // Covers the electrical, civil, fire, HVAC and water dimensions together with one
            // setting.
            if (null != project)
            {
                return project.BaseInfo.ProjectPropertyInfo.CostTableDigit;
            }
            else
            {
                return SystemPathConfig.CostTableDigit;
            }
        }
        #endregion

        #region 获取其他维度数值精度
        /// <summary>
        /// 获取其他维度数值精度
        /// </summary>
        public static int GetOtherFeeTableDigit(this ProjectEntity project)
        {
            // Falls back to SystemPathConfig.OtherFeeTableDigit when no project is given.
            if (null != project)
            {
                return project.BaseInfo.ProjectPropertyInfo.OtherFeeTableDigit;
            }
            else
            {
                return SystemPathConfig.OtherFeeTableDigit;
            }
        }
        #endregion

        #region 获取汇总维度数值精度
        /// <summary>
        /// 获取汇总维度数值精度
        /// </summary>
        public static int GetTotalBudgetTableDigit(this ProjectEntity project)
        {
            // Falls back to SystemPathConfig.TotalBudgetTableDigit when no project is given.
            if (null != project)
            {
                return project.BaseInfo.ProjectPropertyInfo.TotalBudgetTableDigit;
            }
            else
            {
                return SystemPathConfig.TotalBudgetTableDigit;
            }
        }
        #endregion

        #region 获取模块数值精度
        /// <summary>
        /// 获取模块数值精度
        /// </summary>
        public static int GetModulsDigit(this ProjectEntity project)
        {
            if (null != project)
            {
                return project.BaseInfo.ProjectPropertyInfo.ModulsDigit;
            }
            else
            {
                // Unlike the other methods, the fallback here is a fixed 2 digits rather than a
                // configured value.
                return 2;
            }
        }
        #endregion
    }
}
