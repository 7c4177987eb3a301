/*
 * Plain holder for loan interest figures, with no XML persistence of its own. The period and the
 * total interest are kept as strings rather than numbers, so any arithmetic on them is left to
 * callers.
 */
using Base.BaseData;

namespace Model.ProjectModel
{
    /// <summary>
    /// 取得贷款信息
    /// </summary>
    public class CreditInfoEntity
    {
        /// <summary>
        /// 计息方式
        /// </summary>
        private string m_accrualType;
        public string AccrualType { get => m_accrualType; set => m_accrualType = value; }

        private decimal m_accrualRate;
        public decimal AccrualRate { get => m_accrualRate; set => m_accrualRate = value; }

        /// <summary>
        /// 计息年利率
        /// </summary>
        private decimal m_accrualYearRate;
        public decimal AccrualYearRate { get => m_accrualYearRate; set => m_accrualYearRate = value; }

        private string m_accrualTotalTime;
        public string AccrualTotalTime { get => m_accrualTotalTime; set => m_accrualTotalTime = value; }

        private string m_accrualTotal;
        /// <summary>
        /// 总利息按建安投资比例折算，万元
        /// </summary>
        public string AccrualTotal { get => m_accrualTotal; set => m_accrualTotal = value; }

        /// <summary>
        /// Only the three string properties are set here, so none of them starts as null. The two
        /// decimal rates keep the decimal default of zero.
        /// </summary>
        public CreditInfoEntity() {
            this.AccrualType = string.Empty;
            this.AccrualTotalTime = string.Empty;
            this.AccrualTotal = string.Empty;
        }
    }
}
