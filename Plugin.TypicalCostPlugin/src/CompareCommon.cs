/*
 * Builds a paired tree of two quantity hierarchies by fuzzy-matching each left-side child to an
 * unclaimed right-side child of the same parent pair. RelationCombinaChild walks the left tree and
 * scores each right candidate through FindRelationQuantity and GetSimilarityWith, using the
 * per-type property names set by InitFindQtyDic. It hangs a QuantityPackEntity for each pair under
 * the given node. relationList is the shared record of claimed entities, so a right child is
 * paired at most once, and AddEmptyChildNode appends leftover right children as right-only nodes.
 * Clear resets the root's children and this record between runs.
 */
namespace Plugin.TypicalCostPlugin
{
    using Base.BaseData;
    using static Base.BaseData.DefineEnum;
    using Base.BaseSetting;
    using Model.ProjectModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    public class CompareCommon
    {
        /// <summary>
        /// Property names compared per quantity type when scoring a candidate pair; filled once by
        /// InitFindQtyDic from the constructor, and a left type with no entry here never matches.
        /// </summary>
        private Dictionary<QuantityType, List<string>> m_findCompareQtyDic = new Dictionary<QuantityType, List<string>>();

        /// <summary>
        /// Root of the paired tree; it carries neither a current nor a related quantity, only the
        /// top-level pairs as children.
        /// </summary>
        public QuantityPackEntity ProjectCombinaRoot = null;

        /// <summary>
        /// Left and right entities already placed in the tree; an unmatched left child also adds a
        /// null entry for its missing partner.
        /// </summary>
        public List<QuantityBaseEntity> relationList = new List<QuantityBaseEntity>();

        public CompareCommon()
        {
            this.ProjectCombinaRoot = new QuantityPackEntity(null, null);
            this.InitFindQtyDic();
        }

        /// <summary>
        /// Recursively appends each right child not already in relationList as a collapsed node
        /// holding only the related side, then that child's own subtree. These entities are not
        /// added to relationList. A null rightQty adds nothing.
        /// </summary>
        public void AddEmptyChildNode(QuantityPackEntity packNodeRoot, QuantityBaseEntity rightQty)
        {
            if (null != rightQty)
            {
                foreach (QuantityBaseEntity entity in rightQty.Children)
                {
                    if (!this.relationList.Contains(entity))
                    {
                        QuantityPackEntity childNode = new QuantityPackEntity(null, entity);
                        childNode.Expanded = false;
                        packNodeRoot.AddChild(childNode, -1);
                        this.AddEmptyChildNode(childNode, entity);
                    }
                }
            }
        }

        public void Clear()
        {
            this.ProjectCombinaRoot.Children.Clear();
            this.relationList.Clear();
        }

        /// <summary>
        /// Returns rightQty when the average similarity over the type's property names reaches 0.8,
        /// else null, and leaves that average in tempFuzzy. A property missing on either object
        /// adds 0 but still counts in the divisor: for BILL, Code 1.0 + Name 0.9 + Formula 0.5 =
        /// 2.4, and 2.4 / 3 = 0.8, which matches. When rightQty is null or the type has no entry,
        /// it returns null without touching tempFuzzy.
        /// </summary>
        private QuantityBaseEntity FindRelationQuantity(QuantityBaseEntity leftQty, QuantityBaseEntity rightQty, ref double tempFuzzy)
        {
            if ((rightQty != null) && (this.m_findCompareQtyDic.ContainsKey(leftQty.TypeID)))
            {
                List<string> list = this.m_findCompareQtyDic[leftQty.TypeID];
                double threshold = 0.8;
                QuantityBaseEntity entity = null;
                foreach (string str in list)
                {
                    PropertyInfo property = rightQty.GetType().GetProperty(str);
                    PropertyInfo leftProperty = leftQty.GetType().GetProperty(str);
                    if ((null != leftProperty) && (null != property))
                    {
                        string sourceString = property.GetValue(rightQty, null).ToString();
                        string targetString = leftProperty.GetValue(leftQty, null).ToString();
                        // For bills only the first 7 characters of each code are compared, so two
                        // codes with the same 7-character prefix score 1.0 on Code.
                        if ((leftQty.TypeID == QuantityType.BILL) && (str == "Code"))
                        {
                            sourceString = (sourceString.Length >= 7) ? sourceString.Substring(0, 7) : sourceString;
                            targetString = (targetString.Length >= 7) ? targetString.Substring(0, 7) : targetString;
                        }
                        tempFuzzy += this.GetSimilarityWith(sourceString, targetString);
                    }
                }
                // The sum is added onto the value the caller passed in, so callers start tempFuzzy
                // at 0.
                tempFuzzy /= (double)list.Count;
                if (tempFuzzy >= threshold)
                {
                    entity = rightQty;
                }
                return entity;
            }
            return null;
        }

        /// <summary>
        /// Scores two strings in [0,1] as 2·common / (2·common + sourceOnly + targetOnly).
        /// Intersect yields distinct characters, so repeats count once. "ABCD" vs "ABXY" gives
        /// common 2 and 2 unmatched on each side: 4/(4+4) = 0.5. "AAB" vs "AB" gives common 2,
        /// sourceOnly 1, targetOnly 0: 4/5 = 0.8.
        /// </summary>
        private double GetSimilarityWith(string sourceString, string str)
        {
            if (sourceString.IsBlank() && str.IsBlank())
            {
                return 1.0;
            }
            if (sourceString.IsBlank() || str.IsBlank())
            {
                return 0.0;
            }
            // Strings equal after dropping spaces and ignoring case score a full match; the
            // character scoring below is case- and space-sensitive.
            if (sourceString.Replace(" ", "").ToUpper().Equals(str.Replace(" ", "").ToUpper()))
            {
                return 1.0;
            }
            double commonWeight = 2.0;
            double targetWeight = 1.0;
            double sourceWeight = 1.0;
            char[] sourceChars = sourceString.ToCharArray();
            char[] targetChars = str.ToCharArray();
            int commonCount = Enumerable.Count<char>(Enumerable.Intersect<char>(sourceChars, targetChars));
            int sourceOnly = sourceChars.Length - commonCount;
            int targetOnly = targetChars.Length - commonCount;
            return ((commonWeight * commonCount) / ((commonWeight * commonCount) + ((targetWeight * targetOnly) + (sourceWeight * sourceOnly))));
        }

        /// <summary>
        /// The first list object is shared by six types. EQUIPMENT is assigned twice, so it ends up
        /// with the five-name list from the later assignment.
        /// </summary>
        private void InitFindQtyDic()
        {
            this.m_findCompareQtyDic.Clear();
            List<string> item = new List<string>();
            item.Add("Code");
            item.Add("Name");
            item.Add("Formula");
            this.m_findCompareQtyDic[QuantityType.BILL] = item;
            this.m_findCompareQtyDic[QuantityType.RATION] = item;
            this.m_findCompareQtyDic[QuantityType.MIXTURERATIO] = item;
            this.m_findCompareQtyDic[QuantityType.SINGLEFEE] = item;
            this.m_findCompareQtyDic[QuantityType.COMBINATION] = item;
            this.m_findCompareQtyDic[QuantityType.EQUIPMENT] = item;
            item = new List<string>();
            item.Add("Code");
            item.Add("Name");
            item.Add("Specification");
            item.Add("Unit");
            item.Add("Formula");
            this.m_findCompareQtyDic[QuantityType.MATERIAL] = item;
            this.m_findCompareQtyDic[QuantityType.EQUIPMENT] = item;
        }

        /// <summary>
        /// For each left child, skipping automatically generated rations unless compareAutoQty is
        /// set, this picks the unclaimed right child with the highest score strictly above 0.8. The
        /// pair, or the left child alone, becomes an expanded node, and both sides are marked
        /// claimed. Their children are then matched recursively before AddEmptyChildNode runs, so
        /// matched grandchildren are already in relationList and are not appended twice as
        /// right-only nodes.
        /// </summary>
        public void RelationCombinaChild(QuantityPackEntity node, QuantityBaseEntity leftQty, QuantityBaseEntity rightQty, bool compareAutoQty = false)
        {
            foreach (QuantityBaseEntity entity in leftQty.Children)
            {
                if (!entity.IsAuto || (entity.TypeID != QuantityType.RATION) || compareAutoQty)
                {
                    // Starting best score; a candidate replaces it only when strictly greater, so
                    // a score of exactly 0.8, which FindRelationQuantity accepts, is still not
                    // chosen.
                    double tempFuzzy = 0.8;
                    QuantityBaseEntity relationQty = null;
                    if (null != rightQty)
                    {
                        foreach (QuantityBaseEntity rightChild in rightQty.Children)
                        {
                            if (!this.relationList.Contains(rightChild))
                            {
                                double fuzzy = 0.0;
                                QuantityBaseEntity found = this.FindRelationQuantity(entity, rightChild, ref fuzzy);
                                if ((found == null) || (fuzzy <= tempFuzzy))
                                {
                                    continue;
                                }
                                relationQty = found;
                                tempFuzzy = fuzzy;
                            }
                        }
                    }
                    QuantityPackEntity item = new QuantityPackEntity(entity, relationQty);
                    item.Expanded = true;
                    node.AddChild(item, -1);
                    this.relationList.Add(entity);
                    this.relationList.Add(relationQty);
                    this.RelationCombinaChild(item, entity, relationQty, compareAutoQty);
                    this.AddEmptyChildNode(item, relationQty);
                }
            }
        }
    }
}
