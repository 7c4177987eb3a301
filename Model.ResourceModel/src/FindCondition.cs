/*
 * Holds the key for a search through the standard-design tree: a combination code and, optionally,
 * a bill code. The one-argument constructor leaves the bill code at a fixed sentinel string.
 * IsFindBill reports whether that sentinel was replaced, so callers can tell a bill search from a
 * combination-only search.
 */
#region Using Derivatives


using Model.ResourceModel;
using Base.BaseData;
using Base.BaseSetting;

#endregion


namespace Model.ResourceModel
{
    /// <summary>
    /// 用于查找所属子目所见树
    /// </summary>
    public class FindCondition
    {
        private string m_combinationCode;
        /// <summary>
        /// Sentinel that marks "no bill code given". It stays in place only when the one-argument
        /// constructor is used.
        /// </summary>
        private string m_billCode = "&*%$# -@!_!@- #$%*&";

        /// <summary>
        /// 查找订额子目的条件
        /// </summary>
        /// <param name="combinationCode">组合编号</param>
        /// <param name="billCode">定额子目编号</param>
        public FindCondition(string combinationCode, string billCode)
        {
            m_combinationCode = combinationCode;
            m_billCode = billCode;
        }

        /// <summary>
        /// 查找组合的条件
        /// </summary>
        /// <param name="combinationCode"></param>
        public FindCondition(string combinationCode)
        {
            m_combinationCode = combinationCode;
        }

        /// <summary>
        /// 查找条件
        /// </summary>
        public string CombinationCode
        {
            get
            {
                return m_combinationCode;
            }
        }

        /// <summary>
        /// 查找条件
        /// </summary>
        public string BillCode
        {
            get
            {
                return m_billCode;
            }
        }

        /// <summary>
        /// True whenever the two-argument constructor received anything other than the sentinel
        /// itself, including null or an empty string.
        /// </summary>
        public bool IsFindBill
        {
            get
            {
                return m_billCode != "&*%$# -@!_!@- #$%*&";
            }
        }
    }
}
