/*
 * Recalculates the project's tender total price table using the fee-item evaluation inherited from
 * OtherFeeCalculate; the constructor only sets the table's name.
 */
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.BaseSetting;
using System.Linq;
using Base.BaseData.CymerioException;
using Base.BaseInterface;
using Model.FeeTableModel;
using Model.ProjectModel;

namespace Business.CalculateFeeTable
{
    /// <summary>
    /// 这是项目其他费用计算类。
    /// </summary>
    public class TenderTotalCalculate : OtherFeeCalculate, ICalculate
    {
        #region 方法
        #region 构造函数
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="project">项目</param>
        public TenderTotalCalculate(ProjectEntity project)
            : base(project)
        {
            FeeTableName = "招投标总价表";
        }
        #endregion

        #region 计算方法
        /// <summary>
        /// 计算方法
        /// </summary>
        public void Calculate()
        {
            OtherFeeEntity otherFeeEntity = Project.TotalFeeTrenderTable.FeeEntity;

            if (null == otherFeeEntity)
            {
                return;
            }

            //先归零
            foreach (OtherFeeEntity item in otherFeeEntity.GetEnumerator())
            {
                // Every item that GetEnumerator yields is reset to UNSETTLED before any is
                // calculated, so no status from an earlier run carries over.
                item.Status = CalculationStatusEnum.UNSETTLED;
            }
            //从下往上计算
            foreach (OtherFeeEntity item in otherFeeEntity.Children.AsEnumerable())
            {
                // Only top-level children are started here. Children already DONE when they are
                // reached are not passed to CalculateFeeItem again.
                if (item.Status == CalculationStatusEnum.DONE)
                {
                    continue;
                }
                CalculateFeeItem(item, otherFeeEntity);
            }
        }
        #endregion

        #endregion
    }
}
