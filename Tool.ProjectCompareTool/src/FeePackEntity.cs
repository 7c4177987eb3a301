/*
 * Holds one node of a comparison tree that pairs a fee object from each of two projects, where a
 * null on either side means the fee exists on only one side. Compare classifies the node as added,
 * deleted or updated and writes the outcome into resultParameter, then descends into Children, so
 * one call on the root covers the whole tree. The constructor fixes the fee type, which picks the
 * property names that are compared by reflection.
 */
using System;
using System.Collections.Generic;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Plugin.TypicalCostPlugin;

namespace Tool.ProjectCompareTool
{


    /// <summary>
    /// 费用包
    /// </summary>
    public class FeePackEntity : DataTreeBase<FeePackEntity>
    {
        /// <summary>
        /// Null means this fee has no counterpart in the left project; Compare then marks the node
        /// ADD_TYPE.
        /// </summary>
        public object LeftFee
        {
            get { return m_LeftFee; }
            set { m_LeftFee = value; }
        }
        private object m_LeftFee;

        /// <summary>
        /// Null means this fee has no counterpart in the right project; Compare then marks the node
        /// DELETE_TYPE.
        /// </summary>
        public object RightFee
        {
            get { return m_RightFee; }
            set { m_RightFee = value; }
        }
        private object m_RightFee;

        /// <summary>
        /// Created in the constructor, so it is non-null after construction. Compare writes TypeID
        /// and appends the names of differing properties; the fee grid later reads it to colour
        /// rows.
        /// </summary>
        public ResultParameter resultParameter = null;

        /// <summary>
        /// 比较属性列表
        /// </summary>
        private List<string> m_compareNameList = new List<string>();

        /// <summary>
        /// Decides which property names CompareFee checks. Any type other than COLLECTFEE or OTHERFEE
        /// leaves the list empty, so such nodes are never marked Modify.
        /// </summary>
        private FeeType m_feeType = FeeType.UNKNOW_TYPE;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="leftFee">左Fee实体 </param>
        /// <param name="rightFee">右Fee实体</param>
        public FeePackEntity(object leftFee, object rightFee, FeeType feeType)
        {
            LeftFee = leftFee;
            RightFee = rightFee;
            resultParameter = new ResultParameter();
            m_feeType = feeType;
            InitCompareNameList(feeType);
        }

        /// <summary>
        /// 费用对比
        /// </summary>
        public void Compare()
        {
            // When both sides are null, none of the branches runs and resultParameter keeps its
            // initial state, but the children are still compared.
            if ((null == LeftFee) && (null != RightFee))
            {
                resultParameter.TypeID = ActionType.ADD_TYPE;
            }
            else if ((null != LeftFee) && (null == RightFee))
            {
                resultParameter.TypeID = ActionType.DELETE_TYPE;
            }
            else if((null != LeftFee)  && (null != RightFee ))
            {
                CompareFee(LeftFee, RightFee);
            }
            // Children are visited after this node (pre-order), whatever this node's outcome.
            foreach (FeePackEntity feePackNode in Children)
            {
                feePackNode.Compare();
            }
        }

        /// <summary>
        /// 信息费用对比
        /// 1.判断两个费用是否不相等
        /// 2.判断两个费用是否值不相等
        /// 3.记录比较结果
        /// </summary>
        /// <param name="leftFee"></param>
        /// <param name="rightFee"></param>
        private void CompareFee(object leftFee, object rightFee)
        {
            foreach (string name in m_compareNameList)
            {
                // Each property is looked up on its object's own runtime type, so the two sides
                // may be different classes. A name missing on either side is skipped, not counted
                // as a difference.
                var leftProperty = leftFee.GetType().GetProperty(name);
                var rightProperty = rightFee.GetType().GetProperty(name);

                if (null == rightProperty || null == leftProperty)
                {
                    continue;
                }

                var leftValue = leftProperty.GetValue(leftFee, null);
                var rightValue = rightProperty.GetValue(rightFee, null);

                //判断两个属性值是否相等  
                if (object.Equals(leftValue, rightValue))
                {
                    continue;
                }
                else if (leftValue==null && rightValue==null)
                {
                    continue; 
                }
                
                // Each differing property adds its name. For example, if only Name and Rate
                // differ, TypeID becomes UPDATE_TYPE and DiffColumnNameList receives "Name", then
                // "Rate", in list order.
                resultParameter.TypeID = ActionType.UPDATE_TYPE;
                resultParameter.DiffColumnNameList.Add(leftProperty.Name);
            }
        }

        /// <summary>
        /// The other-fee table compares the same six properties as the collect fee table, plus WeaveBase.
        /// </summary>
        private void InitCompareNameList(FeeType feeType)
        {
            // Clearing first keeps the list free of duplicate names if this method runs again.
            m_compareNameList.Clear();
            if (FeeType.COLLECTFEE == feeType || FeeType.OTHERFEE == feeType)
            {
                m_compareNameList.Add("OrderID");
                m_compareNameList.Add("Name");
                m_compareNameList.Add("Code");
                m_compareNameList.Add("Formula");
                m_compareNameList.Add("Rate");
                m_compareNameList.Add("Remark");
                if (FeeType.OTHERFEE == feeType)
                {
                    m_compareNameList.Add("WeaveBase");
                }
            }
        }

    }
}
