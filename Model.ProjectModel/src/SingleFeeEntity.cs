/*
 * A standalone-fee quantity node. It stores a per-unit fee and derives TotalSingleFee as SingleFee
 * times Amount, rounded to the project's total-price digits. CalcAmount evaluates Formula with
 * NetCalculator, substituting numbers for the unit, parent quantity and combination quantity, then
 * stores Amount and recomputes the total. Character items are kept in their own list, deep-copied
 * by Clone and saved under BILL_GUIDE_CHARACTER. Loading and saving combine the base class's
 * common data with this type's attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base.BaseData;
using Data.DataAccess;
using Base.BaseSetting;
using QuantityType = Base.BaseData.DefineEnum.QuantityType;

namespace Model.ProjectModel
{
    /// <summary>
    /// 独立费实体类
    /// </summary>
    public class SingleFeeEntity : QuantityBaseEntity
    {
        #region 内部变量

        decimal m_singleFee = 0;        // 独立费
        decimal m_totalSingleFee = 0;   // 独立费总值
        #endregion

        #region 属性

        /// <summary>
        /// 独立费
        /// </summary>
        public decimal SingleFee
        {
            // Rounded on write and again on read, so the value read follows the project's current
            // UnitDigit even if it changed after assignment.
            set { m_singleFee = NumberExtend.RoundAs(value, UnitDigit); }
            get { return NumberExtend.RoundAs(m_singleFee, UnitDigit); }
        }

        /// <summary>
        /// 独立费合计
        /// </summary>
        public decimal TotalSingleFee
        {
            set { m_totalSingleFee = value; }
            get { return m_totalSingleFee; }
        }
        /// <summary>
        /// Character items for this fee; Clone deep-copies them and LoadXmlStorage appends to them.
        /// </summary>
        private DataList<BillCharacterItemEntity> m_characterItemList = new DataList<BillCharacterItemEntity>();

        /// <summary>
        /// 特征内容
        /// </summary>
        public DataList<BillCharacterItemEntity> CharacterItemList
        {
            get { return m_characterItemList; }
            set { m_characterItemList = value; }
        }
        #endregion

        #region 构造方法

        /// <summary>
        /// 构造方法
        /// </summary>
        public SingleFeeEntity()
        {
            // The factory and LoadXmlStorage set the same type again.
            TypeID = QuantityType.SINGLEFEE;
        }
        #endregion

        #region BaseQuantiry 实现

        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>克隆的对像</returns>
        public override object Clone()
        {
            SingleFeeEntity retValue = CloneFields() as SingleFeeEntity;
            // CloneFields copied the list reference by reflection, so it is replaced here with
            // clones of each item to keep the copy independent.
            retValue.CharacterItemList = new DataList<BillCharacterItemEntity>();
            foreach (BillCharacterItemEntity q in m_characterItemList)
            {
                retValue.CharacterItemList.Add(q.Clone() as BillCharacterItemEntity);
            }
            return retValue;
        }

        /// <summary>
        /// 计算总价方法
        /// </summary>
        /// <param name="prj"></param>
        /// <returns></returns>
        public override bool Calculate(ProjectEntity prj)
        {
            // Recalculating this node only needs its own fee and amount; the one-argument form
            // forwards with isAll true.
            return Calculate(prj, true);
        }

        /// <summary>
        /// 计算合价
        /// </summary>
        /// <param name="prj">工程</param>
        /// <param name="isAll">是否迭归下级</param>
        /// <returns></returns>
        public override bool Calculate(ProjectEntity prj, bool isAll)
        {
            // Example: SingleFee 12.5 and Amount 3 give 37.5, then rounded to TotalPriceDigit
            // places.
            TotalSingleFee = NumberExtend.RoundAs(SingleFee * Amount, TotalPriceDigit);
            return true;
        }

        /// <summary>
        /// 计算工程量
        /// </summary>
        /// <returns>是否成功</returns>
        public override bool CalcAmount()
        {
            if (!IsMultiplyParentZero())//是否有上级，以及上级是否为零
            {
                double resultAmmount = 0;
                string calcString = "";
                Base.BaseData.NetCalculator calculate = new Base.BaseData.NetCalculator();
                // 计算公式运算
                bool isOK = calculate.Calculate(Formula, ref resultAmmount, Base.BaseData.NetCalculator.KgCalcStyleEnum.eAnalyseFormula);

                // 公式中存在变量(优先级:组件量 > 清单数量)
                if (calculate.GetVariableCount() > 0)
                {
                    // Returns false before any substitution, leaving Amount and the total
                    // unchanged.
                    if (Parent == null) return false; //类不存在应用上级量

                    // The text "单位" becomes the number CommonFunctions.Val reads from Unit; this
                    // replacement runs before the variable substitutions below.
                    calcString = Formula.Replace("单位", CommonFunctions.ToDecimal(CommonFunctions.Val(Unit)).ToString());
                    // Values are wrapped in parentheses so negatives keep precedence, e.g.
                    // "2*清单数量" with parent amount -3 becomes "2*(-3)".
                    calcString = calcString.Replace("清单数量", "(" + Parent.Amount.ToString() + ")");
                    if (calcString.Contains("组件量"))
                    {
                        // A formula using the combination quantity fails with false when no
                        // combination parent is linked.
                        if (CombinationParent == null) return false;
                        calcString = calcString.Replace("组件量", "(" + CombinationParent.Amount.ToString() + ")");
                    }
                }
                else
                {
                    calcString = Formula;
                }
                //去除金额符号后重新计算
                calculate.Calculate(calcString, ref resultAmmount, Base.BaseData.NetCalculator.KgCalcStyleEnum.eFullCalculate);
                // Assigning through Amount applies the per-unit or 4-decimal rounding before the
                // total is computed.
                Amount = CommonFunctions.ToDecimal(resultAmmount);
                Calculate(Project, false);//计算总价                
            }
            else
            {
                // When the parent quantity is zero and the option is on, the amount is forced to
                // 0, and the total is recalculated.
                Amount = 0;
                Calculate(Project, false);//计算总价
            }
            return true;
        }
        #endregion

        #region 保存/加载方法

        /// <summary>
        /// 加载XML实体
        /// </summary>
        /// <param name="node">XML结点</param>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (null == node || null == node.Attributes) return false;

            LoadCommonData(node);
            TypeID = QuantityType.SINGLEFEE;
            OrderID = node.GetAttribute("序号");
            Code = node.GetAttribute("编号");
            Name = node.GetAttribute("名称");
            Unit = node.GetAttribute("单位");
            Formula = node.GetAttribute("计算式");
            // Unit is loaded before Amount so the Amount setter can look up the unit's precision.
            // Project must already be set for that lookup.
            Amount = CommonFunctions.ToDecimal(node.GetAttribute("数量").ToString());
            SingleFee = CommonFunctions.ToDecimal(node.GetAttribute("独立费"));
            // Holds the guid written as 组合件ID, which SaveXmlStorage takes from the combination
            // parent's StorageGuid.
            CombinationID = node.GetAttribute("组合件ID").ToString();
            CatalogName = node.GetAttribute("项目划分名称");
            Editable = node.GetAttribute("可编辑").ToBool();
            HasParentAmount = node.GetAttribute("是否乘上级数量").ToBool();
            IsDivideUnit = node.GetAttribute("是否除单位").ToBool();
            ListedAmount = node.GetAttribute("已列量").ToDecimal();
            IsSettlementLock = node.GetAttribute("是否结算").ToBool();
            IsRelation = node.GetAttribute("关联工程量").ToBool();
            Remark = node.GetAttribute("备注");

            // 特征内容
            XmlNodeExtend charNode = node.GetFirstChildByName("BILL_GUIDE_CHARACTER");
            if (charNode != null)
            {
                List<XmlNodeExtend> vecChilds = charNode.GetChildrenByName("CHARACTER_ITEM");
                foreach (XmlNodeExtend it in vecChilds)
                {
                    BillCharacterItemEntity qty = new BillCharacterItemEntity();
                    if (qty.LoadXmlStorage(it))
                    {
                        // Loaded items are appended without clearing the list first, and items
                        // whose load fails are dropped.
                        m_characterItemList.Add(qty);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 保存XML实体
        /// </summary>
        /// <param name="node">XML结点</param>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node) return false;

            SaveComminData(node);

            node.SetAttribute("序号", OrderID);
            node.SetAttribute("编号", Code);
            node.SetAttribute("类别", "独立费");
            node.SetAttribute("名称", Name);
            node.SetAttribute("单位", Unit);
            // The multiplier suffixes are stripped before saving, e.g. "5*组件量" is stored as "5";
            // only the exact forms with a leading "*" are removed.
            node.SetAttribute("计算式", Formula.Replace("*组件量", "").Replace("*清单数量", "").Replace("*主材量", "").Replace("*定额量", ""));
            node.SetAttribute("数量", Amount.ToString());
            node.SetAttribute("独立费", SingleFee.ToString());
            // An unlinked fee writes an empty id.
            node.SetAttribute("组合件ID", CombinationParent == null ? "" : CombinationParent.StorageGuid);
            node.SetAttribute("项目划分名称", CatalogName);
            node.SetAttribute("可编辑", Editable.ToString());
            node.SetAttribute("是否乘上级数量", HasParentAmount.ToString());
            node.SetAttribute("是否除单位", IsDivideUnit.ToString());
            node.SetAttribute("已列量", ListedAmount.ToString());
            node.SetAttribute("是否结算", IsSettlementLock.ToString());
            node.SetAttribute("关联工程量", IsRelation.ToString());
            node.SetAttribute("备注", Remark);

            // The character section is written only when there are items, and items whose save
            // fails are left out.
            if (m_characterItemList.Count > 0)
            {
                XmlNodeExtend charNode = new XmlNodeExtend();
                charNode.Name = "BILL_GUIDE_CHARACTER";
                node.AddChild(charNode);

                foreach (BillCharacterItemEntity it in m_characterItemList)
                {
                    XmlNodeExtend fbInfoNode = new XmlNodeExtend();
                    fbInfoNode.Name = "CHARACTER_ITEM";
                    if (it.SaveXmlStorage(fbInfoNode))
                    {
                        charNode.AddChild(fbInfoNode);
                    }
                }
            }

            return true;
        }

        #endregion
    }
}
