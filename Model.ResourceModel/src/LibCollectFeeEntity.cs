/*
 * Holds a tree of fee items, where each node has a code, print code, name, rate, formula and two
 * flags, and DataTreeBase keeps the children. LoadXmlStorage builds one child entity for each
 * FEE_ITEM element and then recurses into that element, so nested FEE_ITEM elements become nested
 * children. SaveXmlStorage walks Children the same way to write them back. Only a node named
 * COST_TABLE_TEMPLATE carries the table-type attribute. Clone copies the whole child tree and
 * re-parents each copy, and the string indexer looks items up by Code.
 */
using System;
using System.Collections.Generic;
using Base.BaseData;
using Data.DataAccess;
using Model.CommonModel;
using static Base.BaseData.DefineEnum;
using Base.BaseSetting;
namespace Model.ResourceModel
{
    /// <summary>
    ///  库集合的费用
    /// </summary>
    public class LibCollectFeeEntity : DataTreeBase<LibCollectFeeEntity>, ICloneable
    {
        #region enclosed data
        /// <summary>
        /// 该库集合的费用字典
        /// </summary>
        private Dictionary<string, LibCollectFeeEntity> m_mapCollectFee;
        #endregion
        #region properity
        /// <summary>
        /// Neither XML method nor the indexer reads or writes this dictionary, and Clone leaves the
        /// copy holding the same dictionary instance as the source.
        /// </summary>
        public Dictionary<string, LibCollectFeeEntity> MapCollectFee
        {
            get { return m_mapCollectFee; }
            set { m_mapCollectFee = value; }
        }

        private string m_orderID = string.Empty;
        /// <summary>
        /// 序号
        /// </summary>
        public string OrderID
        {
            get { return m_orderID; }
            set { m_orderID = value; }
        }

        private string m_code = string.Empty;
        /// <summary>
        /// 编码
        /// </summary>
        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        private string m_printCode = string.Empty;
        /// <summary>
        /// 打印使用的代号
        /// </summary>
        public string PrintCode
        {
            get { return m_printCode; }
            set { m_printCode = value; }
        }

        private string m_name = string.Empty;
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        private string m_unit = string.Empty;
        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get { return m_unit; }
            set { m_unit = value; }
        }

        private decimal m_rate = 0;
        /// <summary>
        /// 费率
        /// </summary>
        public decimal Rate
        {
            get { return m_rate; }
            // The assigned value goes through NumberExtend.RoundAs with 3 before it is stored, so
            // reading Rate back may not give exactly what was assigned; the tax-rate override
            // during loading goes through the same setter.
            set { m_rate = NumberExtend.RoundAs(value, 3); }
        }
        private string m_tag = string.Empty;
        /// <summary>
        /// 标签
        /// </summary>
        public string Tag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }

        private string m_explain = string.Empty;
        /// <summary>
        /// 说明
        /// </summary>
        public string Explain
        {
            get { return m_explain; }
            set { m_explain = value; }
        }
        /// <summary>
        /// Totalprice, Unitprice, Tag and Explain are neither read by LoadXmlStorage nor written by
        /// SaveXmlStorage, so they exist only in memory.
        /// </summary>
        private decimal m_totalPrice = 0;
        /// <summary>
        /// 金额
        /// </summary>
        public decimal Totalprice
        {
            get { return m_totalPrice; }
            set { m_totalPrice = value; }
        }
        decimal unitprice;
        public decimal Unitprice
        {
            get { return unitprice; }
            set {unitprice = value; }
        }
        private string m_formula = string.Empty;
        /// <summary>
        /// 公式(不通跨地区)
        /// </summary>
        public string Formula
        {
            get { return m_formula; }
            set { m_formula = value; }
        }

        private string m_remark = string.Empty;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return m_remark; }
            set { m_remark = value; }
        }
        private bool m_isRuralPowerNetworkSpecific = false;
        /// <summary>
        /// 是否农网特有
        /// </summary>
        public bool IsRuralPowerNetworkSpecific
        {
            get { return m_isRuralPowerNetworkSpecific; }
            set { m_isRuralPowerNetworkSpecific = value; }
        }

        private bool m_isOverheadLinesSpecific = false;
        /// <summary>
        /// 是否架空费用特有
        /// </summary>
        public bool IsOverheadLinesSpecific
        {
            get { return m_isOverheadLinesSpecific; }
            set { m_isOverheadLinesSpecific = value; }
        }

        /// <summary>
        /// There is no setter, so every entity keeps COLLECTFEE.
        /// </summary>
        private FeeType m_typeId = FeeType.COLLECTFEE;
        public FeeType TypeID
        {
            get { return m_typeId; }

        }

        /// <summary>
        /// Starts as UNSETTLED from the constructor and is not persisted to XML.
        /// </summary>
        CalculationStatusEnum status;
        public CalculationStatusEnum Status
        {
            get { return status; }
            set { status = value; }
        }
        #region 计算顺序
        SpecialityType specialityType;


        public SpecialityType SpecialityType
        {
            get { return specialityType; }
            set { specialityType = value; }
        }
        #endregion
        #endregion

        #region 配置项
        /// <summary>
        /// 0 费用  1综合费用  2 通用材料价差  3 现有材料价差
        /// </summary>
        public int FeeTableType = 0;
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public LibCollectFeeEntity()
        {
            // Every entity created during loading goes through this constructor, so each loaded
            // child also starts UNSETTLED.
            Status = CalculationStatusEnum.UNSETTLED;
        }
        public LibCollectFeeEntity this[string code]
        {
            get
            {
                // Returns the first item whose Code equals the key, among the items that
                // GetEnumerator yields; if two items share a Code, only the earlier one can be
                // reached this way.
                return this.GetEnumerator().Find(p => p.Code == code);
            }
        }
        #region 将实体加载至XML节点

        /// <summary>
        /// 将实体加载至XML节点
        /// </summary>
        /// <param name="node">xml对应的节点</param>
        /// <returns>成功或失败</returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // A null node or a node without attributes fails the load before any state is touched.
            if (node == null || null == node.Attributes)
                return false;

            if (node.Name.Equals("COST_TABLE_TEMPLATE"))
            {
                // An empty 类型 attribute keeps the current FeeTableType (0 on a new entity); any
                // other text goes through int.Parse, which throws on non-numeric text instead of
                // returning false.
                FeeTableType = node.GetAttribute("类型") == string.Empty ? FeeTableType : int.Parse(node.GetAttribute("类型"));
            }

            List<XmlNodeExtend> nodes = node.GetChildrenByName("FEE_ITEM");
            // A node without FEE_ITEM children still counts as a successful load, which ends the
            // recursion at leaf items.
            if (nodes == null || nodes.Count == 0) return true;
            foreach (XmlNodeExtend feeItemNode in nodes)
            {
                LibCollectFeeEntity entity = new LibCollectFeeEntity();
                entity.OrderID = feeItemNode.GetAttribute("编号");
                entity.Code = feeItemNode.GetAttribute("代号");
                // PrintCode falls back to Code only when the 报表代号 attribute is absent; if the
                // attribute is present but empty, the empty value is kept.
                if (feeItemNode.Attributes != null && feeItemNode.ContainsKey("报表代号"))
                {
                    entity.PrintCode = feeItemNode.GetAttribute("报表代号");
                }
                else
                {
                    entity.PrintCode = entity.Code;
                }
                entity.Name = feeItemNode.GetAttribute("名称");
                entity.Rate = CommonFunctions.ToDecimal(feeItemNode.GetAttribute("费率"));
                
                #region 根据各地区修改不同的值
                // Overrides the stored rate of an item named 税金 with the global tax rate, but only
                // when that global rate is positive. For example, a file rate of 0.09 with TaxRate
                // 0.13 becomes 0.13, while a TaxRate of 0 leaves 0.09.
                if (entity.Name.Equals("税金") && entity.Rate != GlobalVariables.TaxRate && GlobalVariables.TaxRate>0)
                {
                    entity.Rate = GlobalVariables.TaxRate;
                }
                #endregion
                entity.Formula = feeItemNode.GetAttribute("计算公式");
                entity.Remark = feeItemNode.GetAttribute("备注");
                entity.IsOverheadLinesSpecific=feeItemNode.GetAttribute("是否架空特有").ToBool();
                entity.IsRuralPowerNetworkSpecific = feeItemNode.GetAttribute("是否农网特有").ToBool();
                // The child joins the tree before its own children load, so if its load fails it
                // stays attached, and the remaining siblings are never read.
                this.AddChild(entity);

                // The recursive call reads this item's own nested FEE_ITEM elements; because the
                // element is named FEE_ITEM, the COST_TABLE_TEMPLATE branch is skipped for it.
                if (!entity.LoadXmlStorage(feeItemNode))
                    return false;
            }
            return true;
        }
        #endregion

        #region 将实体保存至XML节点

        /// <summary>
        /// 将实体保存至XML节点
        /// </summary>
        /// <param name="node">xml对应的节点</param>
        /// <returns>成功或失败</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
                return false;

            // This mirrors loading: only the table-template node receives 类型, so FeeTableType set
            // on any other node is not saved.
            if (node.Name.Equals("COST_TABLE_TEMPLATE"))
            {
                node.SetAttribute("类型", this.FeeTableType.ToString());
            }

            foreach (LibCollectFeeEntity child in this.Children)
            {
                XmlNodeExtend feeItemNode = new XmlNodeExtend();
                feeItemNode.Name = "FEE_ITEM";
                feeItemNode.SetAttribute("编号", child.OrderID);
                feeItemNode.SetAttribute("代号", child.Code);
                // PrintCode is always written, even when it equals Code, so a reload takes it from
                // the attribute rather than from the Code fallback.
                feeItemNode.SetAttribute("报表代号", child.PrintCode);
                feeItemNode.SetAttribute("名称", child.Name);
                feeItemNode.SetAttribute("费率", child.Rate.ToString());
                feeItemNode.SetAttribute("计算公式", child.Formula);
                feeItemNode.SetAttribute("备注", child.Remark);
                feeItemNode.SetAttribute("是否架空特有", child.IsOverheadLinesSpecific.ToString());
                // The flags are written with bool.ToString, and loading reads them back with
                // ToBool.
                feeItemNode.SetAttribute("是否农网特有", child.IsRuralPowerNetworkSpecific.ToString());

                // The element is attached before its subtree is written, so a false result from a
                // child leaves a partly written element in the output and stops the remaining
                // siblings.
                node.AddChild(feeItemNode);

                if (!child.SaveXmlStorage(feeItemNode))
                    return false;
            }
            return true;
        }
        #endregion
        #region ICloneable 成员

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // MemberwiseClone copies every field, so the copy shares MapCollectFee, keeps the same
            // Parent as the source, and briefly points at the source's Children until the next
            // line replaces that list.
            LibCollectFeeEntity entity = this.MemberwiseClone() as LibCollectFeeEntity;
            entity.Children = new DataList<LibCollectFeeEntity>();
            foreach (LibCollectFeeEntity item in this.Children)
            {
                LibCollectFeeEntity s = item.Clone() as LibCollectFeeEntity;
                // Each copied child is re-parented to the new entity so that upward navigation
                // stays inside the copied tree.
                s.Parent = entity;
                entity.Children.Add(s);
            }
            return entity;
        }

        #endregion
    }
}
