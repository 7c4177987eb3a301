using System;
using System.Collections.Generic;

namespace Base.BaseSetting
{
    public static class NumberExtend
    {
        /// <summary>
        /// 四舍五入 默认为AwayFromZero
        /// </summary>
        /// <param name="d"></param>
        /// <param name="scale"></param>
        /// <returns></returns>
        public static double RoundAs(this double d, int scale)
        {
            // AwayFromZero rounds 2.5 to 3 and -2.5 to -3; Math.Round's default would give 2 and
            // -2.
            return Math.Round(d, scale, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 四舍五入 默认为AwayFromZero
        /// </summary>
        /// <param name="d"></param>
        /// <param name="scale"></param>
        /// <returns></returns>
        public static decimal RoundAs(this decimal d, int scale)
        {
            return Math.Round(d, scale, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 四舍五入 默认为AwayFromZero
        /// </summary>
        /// <param name="d"></param>
        /// <param name="scale"></param>
        /// <returns></returns>
        public static decimal RoundAs(this decimal? d, int scale)
        {
            // Null is rounded as 0.
            return Math.Round(d.GetValueOrDefault(), scale, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 判断数值在0到maxValue之间(含两端)
        /// </summary>
        public static bool CheckRange(this decimal value, decimal maxValue = 100)
        {
            return CommonFunctions.CheckRange(value, maxValue);
        }
    }
}
