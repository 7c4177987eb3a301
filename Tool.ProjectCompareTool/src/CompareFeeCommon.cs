/*
 * Builds a FeePackEntity tree that pairs the fee items of two fee structures, left and right, by
 * fuzzy similarity of their Code and Name properties. RelationCombinaChild takes each left child
 * and picks the best unused right child scoring above 0.8. It adds a node for the pair, recurses,
 * and then calls AddEmptyChildNode to add right-only items as nodes with no left side.
 * relationList records every item already placed and is shared across the whole walk, so Clear
 * must run before a new comparison. The constructor's fee type decides which entity class's
 * Children are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.FeeTableModel;
using Base.BaseData;
using System.Reflection;
using Base.BaseSetting;

namespace Tool.ProjectCompareTool
{
    /// <summary>
    /// 算法类。
    /// </summary>
    public class CompareFeeCommon
    {
        /// <summary>
        /// Property names compared for each fee type; all three registered types share one list
        /// instance holding Code and Name.
        /// </summary>
        private Dictionary<DefineEnum.FeeType, List<string>> m_findCompareFeeDic =
           new Dictionary<DefineEnum.FeeType, List<string>>();
        /// <summary>
        /// Root of the result tree; it has no left or right object of its own.
        /// </summary>
        public FeePackEntity FeePackRoot = null;
        /// <summary>
        /// 查找到的相似的清单实体对象
        /// </summary>
        public List<object> relationList = new List<object>();

        private DefineEnum.FeeType m_feeType = DefineEnum.FeeType.UNKNOW_TYPE;

        public CompareFeeCommon(DefineEnum.FeeType feeType)
        {
            m_feeType = feeType;
            FeePackRoot = new FeePackEntity(null, null, feeType);
            InitFindQtyDic();
        }
        /// <summary>
        /// A candidate is taken only if it scores strictly above the best so far, starting at 0.8,
        /// so ties keep the earlier candidate. The left item goes into relationList even when no
        /// partner is found, and the null partner is added with it.
        /// </summary>
        public void RelationCombinaChild(FeePackEntity node, object leftFee, object rightFee)
        {
            //对比费用构成子节点中的费用数据情况
            List<object> listLeftFee = AddObjectChild(leftFee);
            List<object> listRightFee = AddObjectChild(rightFee);
            foreach (object item in listLeftFee)
            {
                object finded = null;
                double fuzzyVal = 0.8;
                foreach (object item1 in listRightFee)
                {
                    if (relationList.Contains(item1))
                    {
                        continue;
                    }
                    double tempFuzzy = 0;
                    // tempFuzzy starts at 0 for each candidate because FindRelationQuantity adds
                    // into it.
                    object obj = FindRelationQuantity(item, item1, ref tempFuzzy);
                    if (null == obj || tempFuzzy <= fuzzyVal)
                        continue;
                    finded = obj;
                    fuzzyVal = tempFuzzy;
                }
                // When no partner was found, the node carries only the left item.
                FeePackEntity childNode = new FeePackEntity(item, finded, m_feeType);
                childNode.Expanded = true;
                node.AddChild(childNode);

                relationList.Add(item);
                relationList.Add(finded);

                // With no partner, AddObjectChild(null) gives an empty right list, so every left
                // descendant becomes a left-only node.
                RelationCombinaChild(childNode, item, finded);

                // Runs after the left children are paired, so only right children still absent
                // from relationList are added as right-only nodes.
                AddEmptyChildNode(childNode, finded);
            }
        }

        /// <summary>
        /// Returns a new list of direct children when objRoot is the entity class for the current
        /// fee type; null or any other class gives an empty list.
        /// </summary>
        private List<object> AddObjectChild(object objRoot)
        {
            List<object> listFee = new List<object>();
            if (null == objRoot)
            {
                return listFee;
            }

            if (m_feeType == DefineEnum.FeeType.OTHERFEE)   //其它类费用
            {
                if (null != (objRoot as OtherFeeEntity))
                {
                    listFee.AddRange((objRoot as OtherFeeEntity).Children);
                }
            }
            else if (m_feeType == DefineEnum.FeeType.COLLECTFEE)   //工程类
            {
                if (null != (objRoot as CollectFeeEntity))
                {
                    listFee.AddRange((objRoot as CollectFeeEntity).Children);
                }
            }
            else if (m_feeType == DefineEnum.FeeType.TOTALFEE) //总费用
            {
                if (null != (objRoot as TotalFeeEntity))
                {
                    listFee.AddRange((objRoot as TotalFeeEntity).Children);
                }
            }
            return listFee;
        }

        /// <summary>
        /// 查询目标清单
        /// </summary>
        /// <param name="leftFee"></param>
        /// <param name="rightFee"></param>
        /// <param name="tempFuzzy"></param>
        /// <returns></returns>
        private object FindRelationQuantity(object leftFee, object rightFee, ref double tempFuzzy)
        {
            // Averages per-property similarity over the property list; a property missing from
            // either object adds 0 but still counts in the divisor. For example, Code scoring 1
            // and Name 0.7 gives 0.85, so rightFee is returned. Below 0.8 the result is null.
            if (null == rightFee)
                return null;
            List<string> haveList = m_findCompareFeeDic[m_feeType];
            double fuzzyVal = 0.8;
            object finded = null;
            foreach (string pdt in haveList)
            {
                PropertyInfo pi1 = leftFee.GetType().GetProperty(pdt);
                PropertyInfo pi2 = rightFee.GetType().GetProperty(pdt);
                if (null == pi1 || null == pi2)
                    continue;
                // Each getter is invoked on its own object. A null property value is read as an
                // empty string.
                string value1 = Convert.ToString(pi1.GetValue(leftFee, null));
                string value2 = Convert.ToString(pi2.GetValue(rightFee, null));
                tempFuzzy = tempFuzzy + GetSimilarityWith(value1, value2);
            }
            tempFuzzy = tempFuzzy / haveList.Count;
            if (tempFuzzy >= fuzzyVal)
            {
                finded = rightFee;
            }           
            return finded;
        }

        /// <summary>
        /// Scores two strings from 0 to 1: both blank gives 1, one blank gives 0, and equal apart
        /// from spaces and case gives 1. Otherwise temp is the number of distinct characters found
        /// in both (case-sensitive), and q and s are each string's full length minus temp. For
        /// example, "ABCD" and "ABCE" give temp 3, q 1, s 1, score 6/8 = 0.75.
        /// </summary>
        private double GetSimilarityWith(string sourceString, string str)
        {
            if (StringExtend.IsBlank(sourceString) && StringExtend.IsBlank(str))
            {
                return 1;
            }
            if (StringExtend.IsBlank(sourceString) || StringExtend.IsBlank(str))
            {
                return 0;
            }
            if (sourceString.Replace(" ", "").ToUpper().Equals(str.Replace(" ", "").ToUpper()))
            {
                return 1;
            }
            double K = 2;//关键词权重
            double Q = 1; //错词权重
            double S = 1;//缺词权重
            char[] str1 = sourceString.ToCharArray();
            char[] str2 = str.ToCharArray();
            int temp = str1.Intersect(str2).Count();
            int q = str1.Length - temp;
            int s = str2.Length - temp;
            return ((K * temp) / (K * temp + Q * s + S * q));
        }

        /// <summary>
        /// Adds a right-only node for each child not in relationList and recurses, so the item's
        /// whole subtree shows with no left side; these items are not added to relationList.
        /// </summary>
        public void AddEmptyChildNode(FeePackEntity packNodeRoot, object feeObj)
        {
            if (null == feeObj)
                return;
            List<object> Children = AddObjectChild(feeObj);
            foreach (object entity in Children)
            {
                if (!relationList.Contains(entity))
                {
                    FeePackEntity childNode = new FeePackEntity(null, entity, m_feeType);
                    childNode.Expanded = true;
                    packNodeRoot.AddChild(childNode);

                    AddEmptyChildNode(childNode, entity); 
                }
            }
        }

        private void InitFindQtyDic()
        {
            m_findCompareFeeDic.Clear();
            List<string> haveList = new List<string>();
            haveList.Add("Code");
            haveList.Add("Name");

            m_findCompareFeeDic[DefineEnum.FeeType.COLLECTFEE] = haveList;
            m_findCompareFeeDic[DefineEnum.FeeType.OTHERFEE] = haveList;
            m_findCompareFeeDic[DefineEnum.FeeType.TOTALFEE] = haveList;
        }

        /// <summary>
        /// Empties the tree and the pairing record so the object can be reused; FeePackRoot itself
        /// is kept.
        /// </summary>
        public void Clear()
        {
            FeePackRoot.Children.Clear();
            relationList.Clear();
        }
    }
}
