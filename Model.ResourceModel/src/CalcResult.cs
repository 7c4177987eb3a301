/*
 * Holds the outcome of a cost calculation as a success flag, a grand total and per-category
 * subtotals, all starting at zero. Results for separate parts are combined with the + operator,
 * which adds each field pairwise into a new object and leaves both operands unchanged.
 */
namespace Model.ResourceModel
{
    //
    // Class：工料机费用计算结果对象，
    // 主要类变量有是否成功，所有计算子项总金额，以及其它单项费用合计用于报表统计
    //
    public class CalcResult 
    {
        /// <summary>
        /// Defaults to true, so a fresh or empty result never marks a sum as failed.
        /// </summary>
        public bool IsSuccess = true;
        /// <summary>
        /// Nothing in this class derives TotalFee from the category fields; it is kept and summed
        /// on its own.
        /// </summary>
        public decimal TotalFee = 0;

        public decimal TotalEquipmentMarketFee = 0;
        public decimal TotalMertialMarketFee = 0;
        public decimal TotalLaborFee = 0;
        public decimal TotalStuffFee = 0;
        public decimal TotalMachineFee = 0;
        public decimal TotalRationFee = 0;
        public decimal TotalSingleFee = 0;

        /// <summary>
        /// Null operands count as an all-zero, successful result, so a sum can start from null.
        /// </summary>
        public static CalcResult operator +(CalcResult para1, CalcResult para2)
        {
            CalcResult result = new CalcResult();

            CalcResult left = para1;
            CalcResult right = para2;
            if (para1 == null)
            {
                left = new CalcResult();
            }
            if (para2 == null)
            {
                right = new CalcResult();
            }

            // One failed part marks the whole sum as failed.
            result.IsSuccess = left.IsSuccess && right.IsSuccess;

            // TotalFee is added like the other totals.
            result.TotalFee = left.TotalFee + right.TotalFee;
            // Each category adds independently; for example, 10 plus 5 gives 15 in the result.
            result.TotalEquipmentMarketFee = left.TotalEquipmentMarketFee + right.TotalEquipmentMarketFee;
            result.TotalMertialMarketFee = left.TotalMertialMarketFee + right.TotalMertialMarketFee;
            result.TotalLaborFee = left.TotalLaborFee + right.TotalLaborFee;
            result.TotalStuffFee = left.TotalStuffFee + right.TotalStuffFee;
            result.TotalMachineFee = left.TotalMachineFee + right.TotalMachineFee;
            result.TotalRationFee = left.TotalRationFee + right.TotalRationFee;
            result.TotalSingleFee = left.TotalSingleFee + right.TotalSingleFee;

            return result;
        }
    }
}
