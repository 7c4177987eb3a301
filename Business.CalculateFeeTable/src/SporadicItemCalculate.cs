/*
 * Prices a tree of sporadic items bottom-up. Each leaf gets a rounded unit price, tax at the
 * project tax rate, and a tax-inclusive total; each parent is then rebuilt from its children.
 * Calculate() does nothing when the project has no sporadic item table.
 */
using Base.BaseData;
using Base.BaseInterface;
using Base.BaseSetting;
using Model.FeeTableModel;
using Model.ProjectModel;
using System.Runtime.CompilerServices;

namespace Business.CalculateFeeTable
{
    /// <summary>
    /// 零星项目计算类。
    /// </summary>
    public class SporadicItemCalculate : ICalculate
    {
        #region 字段
        /// <summary>
        /// 项目实体
        /// </summary>
        private ProjectEntity m_project;
        #endregion

        #region 方法      
        #region 构造函数
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="project">项目</param>
        public SporadicItemCalculate(ProjectEntity project)
        {
            m_project = project;
        }
        #endregion

        #region 计算方法
        /// <summary>
        /// 计算方法
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Calculate()
        {
            if (null != m_project.SporadicItemTable)
            {
                //递归计算    
               
                Calculate(m_project.SporadicItemTable.FeeEntity);
            }
            
        }

        /// <summary>
        /// 递归计算
        /// </summary>
        /// <param name="entity"></param>
        private void Calculate(SporadicItemEntity entity)
        {
            //如果还有孩子 
            if (entity.Children.Count > 0)
            {
                // A parent's own values are overwritten, so entered prices are kept only on
                // leaves.
                entity.UnitPrice = 0;
                entity.Tax = 0;
                entity.TotalPrice = 0;
                //工料机合计
                foreach (SporadicItemEntity item in entity.Children)
                {
                    // Each child is finished before it is added. UnitPrice sums child unit price ×
                    // child Amount, while Tax and TotalPrice multiply each child's rounded value
                    // by the parent's own Amount. Example: parent Amount 2 with child totals 32.7
                    // and 10 gives 85.4.
                    Calculate(item);
                    entity.UnitPrice += item.UnitPrice * NumberExtend.RoundAs(item.Amount, m_project.BaseInfo.ProjectPropertyInfo.UnitDigit);
                    entity.Tax += entity.Amount * NumberExtend.RoundAs(item.Tax, m_project.BaseInfo.ProjectPropertyInfo.TotalPriceDigit);
                    entity.TotalPrice += entity.Amount * NumberExtend.RoundAs(item.TotalPrice, m_project.BaseInfo.ProjectPropertyInfo.TotalPriceDigit);
                }
            }
            //没有了,是最下一级
            else
            {
                //工料机合计
                entity.UnitPrice = NumberExtend.RoundAs(entity.UnitPrice, m_project.BaseInfo.ProjectPropertyInfo.UnitDigit);
                //工料机合计
                entity.Tax = NumberExtend.RoundAs(entity.UnitPrice * entity.Amount * m_project.BaseInfo.TaxRate / 100, m_project.BaseInfo.ProjectPropertyInfo.TotalPriceDigit);
                // Leaf example: UnitPrice 10, Amount 3 and tax rate 9 give Tax 2.7 and TotalPrice
                // 32.7.
                entity.TotalPrice = NumberExtend.RoundAs(entity.UnitPrice * entity.Amount + entity.Tax, m_project.BaseInfo.ProjectPropertyInfo.TotalPriceDigit);
            }
        }
        #endregion

        #endregion
    }
}
