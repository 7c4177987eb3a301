/*
 * Holds one shared setting for quantity formula evaluation; the getter always returns
 * eFullCalculate, and nothing can change it.
 */
using Base.BaseData;

namespace Model.ResourceModel
{
    /// <summary>
    /// 工程量计算的公共设置
    /// </summary>
    public static class QuantityExtend
    {
        /// <summary>
        /// 计算工程量公式的方式：分析并计算
        /// </summary>
        public static NetCalculator.KgCalcStyleEnum KgCalcStyle
        {
            get { return NetCalculator.KgCalcStyleEnum.eFullCalculate; }
        }
    }
}
