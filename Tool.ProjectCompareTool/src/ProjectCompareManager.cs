/*
 * Compares a left and a right project by building paired trees of pack nodes for the combination
 * quantities, the other fees and the collect fees. Callers read the results through the three root
 * properties. Compare runs the quantity comparison and then the other-fee comparison. Each
 * comparison clears its helper, pairs the top-level entries, adds nodes for unmatched children,
 * and then calls Compare on its root to tally the results. The collect-fee comparison is not part
 * of Compare: the caller must invoke it with the two collect-fee entities.
 */
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using C1.Win.C1Input;

using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.BaseSetting;

using Model.ProjectModel;
using UI.ProjectManager;
using Model.FeeTableModel;

using Plugin.TypicalCostPlugin;


namespace Tool.ProjectCompareTool
{
    /// <summary>
    /// 工程比较结果属性
    /// </summary>
    public enum CompareResult
    {
        None,
        Same,           // 完全相同
        Different,      // 不同
        ExistOnlyLeft,  // 仅在左边存在
        ExcitOnlyRight  // 仅在右边存在
    }

    public enum FileNodeType
    {
        File,
        Floder,
        None
    }

    /// <summary>
    /// 工程比较管理类
    /// </summary>
    public class ProjectCompareManager
    {
        public QuantityPackEntity QuantityPackRoot
        {
            // Holds the tree from the most recent CompareQuantity run, so read it after that
            // method has been called.
            get { return m_compareCommon.ProjectCombinaRoot; }
        }
        public FeePackEntity OtherFeePackRoot
        {
            get { return m_comPareOtherFee.FeePackRoot; }
        }
        public FeePackEntity CollectFeePackRoot
        {
            get { return m_comPareCollectFee.FeePackRoot; }
        }

        private CompareCommon m_compareCommon = new CompareCommon();                                                // 工料机比较方法集合
        private CompareFeeCommon m_comPareOtherFee = new CompareFeeCommon(FeeType.OTHERFEE);                           // 建安费比较方法集合
        private CompareFeeCommon m_comPareCollectFee = new CompareFeeCommon(FeeType.COLLECTFEE);                       // 工料机汇总表比较方法集合

        /// <summary>
        /// Both projects are dereferenced without null checks by CompareQuantity and
        /// CompareOtherFee, so both must be set before either comparison runs.
        /// </summary>
        public ProjectEntity LeftPrj = null;
        public ProjectEntity RightPrj = null;

        /// <summary>
        /// 初始化
        /// </summary>
        public ProjectCompareManager(ProjectEntity leftPrj, ProjectEntity rightPrj)
        {
            LeftPrj = leftPrj;
            RightPrj = rightPrj;
        }

        public ProjectEntity GetProject(bool isShowLeft)
        {
            if(isShowLeft)
                return this.LeftPrj;
            else
                return this.RightPrj;
        }

        public ResultParameter GetQuantityResultParameter(QuantityBaseEntity qty)
        {
            // The lookup goes through the quantity tree, so the result only reflects a
            // CompareQuantity run that has already finished.
            return m_compareCommon.ProjectCombinaRoot.GetResultParameter(qty);        
        }

        /// <summary>
        /// 比较工程
        /// </summary>
        public void Compare()
        {
            // The quantity and fee comparisons use separate helpers, so neither depends on the
            // other's state.
            CompareQuantity();
            CompareFee();
        }

        /// <summary>
        /// 比较人材机+工程量汇总
        /// </summary>
        public void CompareQuantity()
        {
            // Clearing first stops a repeated run from appending new pairs to those built by an
            // earlier run.
            m_compareCommon.Clear();

            // Both tables must have at least two children, because children 0 and 1 are paired by
            // position and not by content.
            CatalogEntity aCombinaTable = LeftPrj.CombinationQuantityTable;
            CatalogEntity bCombinaTable = RightPrj.CombinationQuantityTable;

            // 第一层比较
            CompareQuantity(m_compareCommon.ProjectCombinaRoot, aCombinaTable.Children[0], bCombinaTable.Children[0]);
            CompareQuantity(m_compareCommon.ProjectCombinaRoot, aCombinaTable.Children[1], bCombinaTable.Children[1]);

            // 统计个数
            m_compareCommon.ProjectCombinaRoot.Compare();
        }

        /// <summary>
        /// 比较工料机+工程量汇总
        /// </summary>
        private void CompareQuantity(QuantityPackEntity packNode, QuantityBaseEntity leftQty, QuantityBaseEntity rightQty)
        {
            // 配对
            QuantityPackEntity pack = new QuantityPackEntity(rightQty, leftQty);
            pack.Expanded = true;
            packNode.AddChild(pack);
            // Both sides of the top-level pair go into the helper's shared relationList before
            // their children are related.
            m_compareCommon.relationList.Add(rightQty);
            m_compareCommon.relationList.Add(leftQty);

            // 子节点比较
            m_compareCommon.RelationCombinaChild(pack, rightQty, leftQty, true);

            // 不匹配项目
            m_compareCommon.AddEmptyChildNode(pack, leftQty);
        }

        /// <summary>
        /// 比较建安费
        /// </summary>
        public void CompareFee()
        {
            // Only the other-fee table is compared here; the collect fees need an explicit call to
            // CompareCollectFee.
            CompareOtherFee();
        }

        /// <summary>
        /// 比较建安费 
        /// </summary>
        private void CompareOtherFee()
        {
            // Reset so that this run's pairs do not mix with those of a previous comparison.
            m_comPareOtherFee.Clear();

            // Neither OtherFeeTable is checked for null, so both projects must have one loaded.
            OtherFeeEntity leftFee = LeftPrj.OtherFeeTable.FeeEntity;
            OtherFeeEntity rightFee = RightPrj.OtherFeeTable.FeeEntity;

            // 第一层比较
            m_comPareOtherFee.RelationCombinaChild(m_comPareOtherFee.FeePackRoot, leftFee, rightFee);

            // 不匹配项目
            m_comPareOtherFee.AddEmptyChildNode(m_comPareOtherFee.FeePackRoot, rightFee);

            // 统计个数
            m_comPareOtherFee.FeePackRoot.Compare();
        }

        /// <summary>
        /// 比较工料机汇总表
        /// </summary>
        public void CompareCollectFee(CollectFeeEntity leftCollectFee, CollectFeeEntity rightCollectFee)
        {
            m_comPareCollectFee.Clear();

            // Unlike the quantity comparison, the left entity is passed before the right one here,
            // and the right entity is then given to AddEmptyChildNode.
            m_comPareCollectFee.RelationCombinaChild(m_comPareCollectFee.FeePackRoot, leftCollectFee, rightCollectFee);

            m_comPareCollectFee.AddEmptyChildNode(m_comPareCollectFee.FeePackRoot, rightCollectFee);

            // 统计个数
            m_comPareCollectFee.FeePackRoot.Compare();
        }
    }
}
