/*
 * Holds the fee-table model objects and maps each one to and from XmlNodeExtend nodes through
 * LoadXmlStorage and SaveXmlStorage overrides. The three tree types (special, collected and survey
 * fees) load the same way. They read every FEE_ITEM child of a node into a new child entity,
 * attach it, and then recurse into that item, so nested FEE_ITEM elements become grandchildren.
 * Saving walks Children the same way and writes only the children, never the entity the node was
 * passed to. The design-fee types are flat attribute maps, and the major-version design fee also
 * owns lists of FeeAmountEntity and CoefficientEntity items stored under FEE and COEFFICIENT
 * containers. Several setters normalise values with RoundAs or Trim on assignment, so values read
 * from XML pass through those rules too.
 */
using System;
using System.Collections.Generic;
using Base.BaseData;
using Data.DataAccess;
using Base.BaseSetting;

namespace Model.FeeTableModel
{
    /// <summary>
    /// 专项费
    /// </summary>
    public class SpecialFeeEntity : DataTreeBase<SpecialFeeEntity>
    {
        #region 属性 方法
        /// <summary>
        /// 序号
        /// </summary>
        private string m_orderId = string.Empty;
        public string OrderID
        {
            get { return m_orderId; }
            set { m_orderId = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        private string m_name = string.Empty;
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// 单位
        /// </summary>
        private string m_unit = string.Empty;
        public string Unit
        {
            get { return m_unit; }
            set { m_unit = value; }
        }

        /// <summary>
        /// 数量
        /// </summary>
        private decimal m_amount = 0m;
        /// <summary>
        /// Amount always passes through RoundAs(4), a fixed digit count that does not follow
        /// configuration, and this applies equally to values read from XML.
        /// </summary>
        public decimal Amount
        {
            get { return m_amount; }
            set { m_amount = value.RoundAs(4); }//智能化已证实5位无法保存过5就报错
        }

        /// <summary>
        /// 单价
        /// </summary>
        private decimal m_unitPrice = 0m;
        /// <summary>
        /// UnitPrice and TotalPrice round with SystemPathConfig.UnitDigit as it stands at the
        /// moment of assignment; a value stored earlier is not re-rounded if that setting later
        /// changes.
        /// </summary>
        public decimal UnitPrice
        {
            get { return m_unitPrice; }
            set { m_unitPrice = value.RoundAs(SystemPathConfig.UnitDigit); }
        }

        /// <summary>
        /// 合计
        /// </summary>
        private decimal m_totalPrice = 0m;
        /// <summary>
        /// Nothing here derives TotalPrice from Amount and UnitPrice, so callers must keep the
        /// three consistent themselves.
        /// </summary>
        public decimal TotalPrice
        {
            get { return m_totalPrice; }
            set { m_totalPrice = value.RoundAs(SystemPathConfig.UnitDigit); }
        }

        /// <summary>
        /// 备注
        /// </summary>
        private string m_remark = string.Empty;
        public string Remark
        {
            get { return m_remark; }
            set { m_remark = value; }
        }

        #region 公共方法

        /// <summary>
        /// 获得XML对象
        /// </summary>
        /// <param name="node">XML对象</param>
        /// <returns>true或false</returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // A missing node or one without an attribute list fails the load, while a node with no
            // FEE_ITEM children is a valid empty level and succeeds.
            if ((null == node) || (null == node.Attributes)) return false;

            List<XmlNodeExtend> feeItems = node.GetChildrenByName("FEE_ITEM");
            if (feeItems == null || feeItems.Count == 0) return true;
            // Nothing clears Children before AddChild is called, so loaded items are added
            // alongside any children this entity already has.
            foreach (XmlNodeExtend feeItem in feeItems)
            {
                SpecialFeeEntity feeEntity = new SpecialFeeEntity();
                // These attribute keys must match the ones SaveXmlStorage writes, because each
                // value is looked up by its key.
                feeEntity.OrderID = feeItem.GetAttribute("序号");
                feeEntity.Name = feeItem.GetAttribute("项目名称");
                feeEntity.Unit = feeItem.GetAttribute("单位");
                feeEntity.Amount = feeItem.GetAttribute("数量").ToDecimal();
                feeEntity.UnitPrice = feeItem.GetAttribute("单价").ToDecimal();
                feeEntity.TotalPrice = feeItem.GetAttribute("合计").ToDecimal();
                feeEntity.Remark = feeItem.GetAttribute("备注");
                // The child is attached before its own subtree is read, so if the recursive load
                // fails, this method returns false with this child and all earlier items already
                // in the tree.
                base.AddChild(feeEntity);

                // Recursing on the same FEE_ITEM turns its nested FEE_ITEM elements into children
                // of feeEntity, allowing a tree of any depth; the first level that fails stops the
                // whole load.
                if (!feeEntity.LoadXmlStorage(feeItem)) return false;
            }

            return true;
        }

        /// <summary>
        /// 保存XML存储
        /// </summary>
        /// <param name="node">XML节点</param>
        /// <returns>true或false</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Only the children are written; the node passed in stands for this entity as a
            // container, and this entity's own OrderID, Name and other fields are not stored on
            // it.
            if (null == node) return false;
            foreach (SpecialFeeEntity feeEntity in this.Children)
            {
                XmlNodeExtend feeItem = new XmlNodeExtend();
                feeItem.Name = "FEE_ITEM";
                feeItem.SetAttribute("序号", feeEntity.OrderID);
                feeItem.SetAttribute("项目名称", feeEntity.Name);
                feeItem.SetAttribute("单位", feeEntity.Unit);
                feeItem.SetAttribute("数量", feeEntity.Amount.ToString());
                feeItem.SetAttribute("单价", feeEntity.UnitPrice.ToString());
                feeItem.SetAttribute("合计", feeEntity.TotalPrice.ToString());
                feeItem.SetAttribute("备注", feeEntity.Remark);
                // The item is attached to node before its subtree is written, mirroring the load
                // order, so a false from a deeper level leaves the partly written tree inside
                // node.
                node.AddChild(feeItem);

                if (!feeEntity.SaveXmlStorage(feeItem)) return false;
            }
            return true;
        }
        #endregion

        #endregion
    }

    /// <summary>
    /// 总费用
    /// </summary>
    public class CollectFeeEntity : DataTreeBase<CollectFeeEntity>, ICloneable
    {
        #region 属性 方法

        /// <summary>
        /// Neither the XML methods nor Clone fill this dictionary; MemberwiseClone copies the
        /// reference, so a clone and its source share the same instance.
        /// </summary>
        private Dictionary<string, CollectFeeEntity> m_mapCollectFee;
        public Dictionary<string, CollectFeeEntity> MapCollectFee
        {
            get { return m_mapCollectFee; }
            set { m_mapCollectFee = value; }
        }

        /// <summary>
        /// 序号
        /// </summary>
        private string m_orderID = string.Empty;
        public string OrderID
        {
            get { return m_orderID; }
            set { m_orderID = value; }
        }

        /// <summary>
        /// 代号
        /// </summary>
        private string m_code = string.Empty;
        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        /// <summary>
        /// Loaded from 报表代号 when that attribute is present, otherwise copied from Code, and always
        /// written back, so a file without the attribute gains it on its next save.
        /// </summary>
        private string m_printCode = string.Empty;
        public string PrintCode
        {
            get { return m_printCode; }
            set { m_printCode = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        private string m_name = string.Empty;
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// 单位
        /// </summary>
        private string m_unit = string.Empty;
        public string Unit
        {
            get { return m_unit; }
            set { m_unit = value; }
        }

        /// <summary>
        /// 费率
        /// </summary>
        private decimal m_rate = 0m;//默认费率
        /// <summary>
        /// Every assignment goes through RoundAs(3), including the tax override applied in
        /// LoadXmlStorage.
        /// </summary>
        public decimal Rate
        {
            get { return m_rate; }
            set { m_rate = value.RoundAs(3); }
        }

        /// <summary>
        /// 费率公式
        /// </summary>
        private string m_rateFormula = string.Empty;
        /// <summary>
        /// Kept apart from Rate; on load it takes the 费率公式 text if present, otherwise the parsed 费率
        /// value before Rate's RoundAs(3), so the two can differ.
        /// </summary>
        public string RateFormula
        {
            get { return m_rateFormula; }
            set { m_rateFormula = value; }
        }

        #region 标记

        /// <summary>
        /// Tag, Explain and Unit are neither read nor written by LoadXmlStorage or SaveXmlStorage;
        /// they live only in memory and are carried over by Clone.
        /// </summary>
        private string m_tag = string.Empty;
        public string Tag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }

        #endregion

        #region 费用说明

        private string m_explain = string.Empty;
        public string Explain
        {
            get { return m_explain; }
            set { m_explain = value; }
        }

        #endregion

        #region 费用总价

        /// <summary>
        /// Totalprice and Unitprice are not persisted by the XML methods, so an entity created
        /// during load keeps them at zero until something sets them.
        /// </summary>
        private decimal m_totalPrice = 0m;
        public decimal Totalprice
        {
            get { return m_totalPrice; }
            set { m_totalPrice = value; }
        }

        #endregion

        #region 费用单价

        private decimal unitprice;
        public decimal Unitprice
        {
            get { return unitprice; }
            set { unitprice = value; }
        }

        #endregion

        #region 计算公式
        /// <summary>
        /// 公式
        /// </summary>
        private string m_formula = string.Empty;
        public string Formula
        {
            get { return m_formula; }
            set { m_formula = value; }
        }

        private string m_formulaExplain = string.Empty;
        public string FormulaExplain
        {
            get { return m_formulaExplain; }
            set { m_formulaExplain = value; }
        }

        #endregion

        /// <summary>
        /// 备注
        /// </summary>
        private string m_remark = string.Empty;
        public string Remark
        {
            get { return m_remark; }
            set { m_remark = value; }
        }

        /// <summary>
        /// 类型
        /// </summary>
        private DefineEnum.FeeType m_typeId = DefineEnum.FeeType.COLLECTFEE;
        /// <summary>
        /// Read-only, initialised to FeeType.COLLECTFEE, and nothing in this class assigns the
        /// field afterwards.
        /// </summary>
        public DefineEnum.FeeType TypeID
        {
            get { return m_typeId; }
        }

        /// <summary>
        /// Only a node named COST_TABLE_TEMPLATE carries this value, so child entities created
        /// during load keep the default because their FEE_ITEM nodes never match that name.
        /// </summary>
        public int FeeTableType = 0; //0为意向投资表格，1为原有的概算表格
        /// <summary>
        /// 计算是否成功
        /// </summary>
        private DefineEnum.CalculationStatusEnum status;

        /// <summary>
        /// Status is not stored in XML; it starts as UNSETTLED from the constructor, and Clone
        /// copies whatever value it holds.
        /// </summary>
        public DefineEnum.CalculationStatusEnum Status
        {
            get { return status; }
            set { status = value; }
        }
        #endregion

        /// <summary>
        /// Every new entity, including each one LoadXmlStorage creates, begins with Status
        /// UNSETTLED.
        /// </summary>
        public CollectFeeEntity()
        {
            this.Status = DefineEnum.CalculationStatusEnum.UNSETTLED;
        }

        /// <summary>
        /// Matches Code with ==, which makes the comparison exact and case-sensitive; the set
        /// searched and the result when nothing matches come from GetEnumerator().Find.
        /// </summary>
        public CollectFeeEntity this[string code]
        {
            get
            {
                return GetEnumerator().Find(p => p.Code == code);
            }
        }
        /// <summary>
        /// 获得XML对象
        /// </summary>
        /// <param name="node">XML对象</param>
        /// <returns>true或false</returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // As in the other tree loaders, an attribute-less node fails while a node without
            // FEE_ITEM children loads as an empty level.
            if ((null == node) || (null == node.Attributes)) return false;
            // An empty 类型 keeps the current FeeTableType, while non-numeric text makes int.Parse
            // throw FormatException instead of the method returning false.
            if (node.Name.Equals("COST_TABLE_TEMPLATE"))
            {
                FeeTableType = node.GetAttribute("类型") == string.Empty ? FeeTableType : int.Parse(node.GetAttribute("类型"));
            }
            List<XmlNodeExtend> feeItems = node.GetChildrenByName("FEE_ITEM");
            if (feeItems == null || feeItems.Count == 0) return true;
            foreach (XmlNodeExtend feeItem in feeItems)
            {
                CollectFeeEntity feeEntity = new CollectFeeEntity();
                feeEntity.OrderID = feeItem.GetAttribute("编号");
                feeEntity.Code = feeItem.GetAttribute("代号");
                // The Attributes null check guards ContainsKey; with no 报表代号 present, Code "A1"
                // gives PrintCode "A1".
                if (feeItem.Attributes != null && feeItem.ContainsKey("报表代号"))
                {
                    feeEntity.PrintCode = feeItem.GetAttribute("报表代号");
                }
                else
                {
                    feeEntity.PrintCode = feeEntity.Code;
                }
                feeEntity.Name = feeItem.GetAttribute("名称");
                feeEntity.Rate = feeItem.GetAttribute("费率").ToDecimal();
                // Without 费率公式, the formula becomes the parsed 费率 value turned back into text, not
                // Rate's rounded value.
                if (feeItem.Attributes.Find(attr => attr.key.Equals("费率公式")) != null)
                {
                    feeEntity.RateFormula = feeItem.GetAttribute("费率公式");
                }
                else
                {
                    feeEntity.RateFormula = feeItem.GetAttribute("费率").ToDecimal().ToString();
                }
                // Only an item named exactly 税金 is adjusted, and only while
                // GlobalVariables.TaxRate is positive; a file rate of 9 with a global rate of 13
                // becomes 13, while a global rate of 0 leaves 9. RateFormula was set before this
                // step and keeps the file's value.
                if (feeEntity.Name.Equals("税金") && feeEntity.Rate != GlobalVariables.TaxRate && GlobalVariables.TaxRate > 0)
                {
                    feeEntity.Rate = GlobalVariables.TaxRate;
                }
                feeEntity.Formula = feeItem.GetAttribute("计算公式");
                feeEntity.FormulaExplain = feeItem.GetAttribute("计算公式说明");
                feeEntity.Remark = feeItem.GetAttribute("备注");
                // Attached before recursion, so a failure deeper in the tree leaves this item and
                // the earlier ones in Children.
                base.AddChild(feeEntity);

                if (!feeEntity.LoadXmlStorage(feeItem)) return false;
            }

            return true;
        }

        /// <summary>
        /// 保存XML存储
        /// </summary>
        /// <param name="node">XML节点</param>
        /// <returns>true或false</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node) return false;
            // FeeTableType is written only when the target node is named COST_TABLE_TEMPLATE,
            // matching the single place LoadXmlStorage reads it.
            if (node.Name.Equals("COST_TABLE_TEMPLATE"))
            {
                node.SetAttribute("类型", FeeTableType.ToString());
            }
            foreach (CollectFeeEntity feeEntity in this.Children)
            {
                XmlNodeExtend feeItem = new XmlNodeExtend();
                feeItem.Name = "FEE_ITEM";
                feeItem.SetAttribute("编号", feeEntity.OrderID);
                feeItem.SetAttribute("代号", feeEntity.Code);
                // 报表代号 and 费率公式 are always written, so a saved file no longer depends on the
                // load-time fallbacks for them.
                feeItem.SetAttribute("报表代号", feeEntity.PrintCode);
                feeItem.SetAttribute("名称", feeEntity.Name);
                // Rate is written after any load-time tax override, so for 税金 the saved file
                // stores the global tax rate rather than the value first read.
                feeItem.SetAttribute("费率", feeEntity.Rate.ToString());
                feeItem.SetAttribute("费率公式", feeEntity.RateFormula);
                feeItem.SetAttribute("计算公式", feeEntity.Formula);
                feeItem.SetAttribute("计算公式说明", feeEntity.FormulaExplain);
                feeItem.SetAttribute("备注", feeEntity.Remark);
                node.AddChild(feeItem);

                // Each child writes its own subtree into the FEE_ITEM just added, giving the same
                // nesting LoadXmlStorage rebuilds.
                if (!feeEntity.SaveXmlStorage(feeItem)) return false;
            }

            return true;
        }

        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>克隆对象</returns>
        public object Clone()
        {
            // MemberwiseClone copies every field shallowly, including Parent, MapCollectFee and
            // the Children reference; Children is then replaced so the clone does not share the
            // source's list.
            CollectFeeEntity cloneObject = this.MemberwiseClone() as CollectFeeEntity;
            cloneObject.Children = new DataList<CollectFeeEntity>();
            foreach (CollectFeeEntity childItem in this.Children)
            {
                // Each child clones itself recursively and is re-parented to the copy, giving a
                // separate subtree, while the root clone's Parent still refers to the source's
                // parent.
                CollectFeeEntity cloneChildItem = childItem.Clone() as CollectFeeEntity;
                cloneChildItem.Parent = cloneObject;
                cloneObject.Children.Add(cloneChildItem);
            }

            return cloneObject;
        }
    }

    /// <summary>
    /// 设计费对象
    /// </summary>
    public class DesignFeeEntity : XmlStorageBase
    {
        #region 属性 方法

        /// <summary>
        /// 工程本体计费额
        /// </summary>
        private decimal m_noumenoDesignFee = 0m;
        /// <summary>
        /// All values here are stored as given; nothing in this class computes one from another, so
        /// totals such as TotalDesignFee and DesignTotalFee must be kept in step by the caller.
        /// </summary>
        public decimal NoumenoDesignFee
        {
            get { return m_noumenoDesignFee; }
            set { m_noumenoDesignFee = value; }
        }

        /// <summary>
        /// 增加或扣除计费额
        /// </summary>
        private decimal m_userDefinedDesignFee = 0m;
        public decimal UserDefinedDesignFee
        {
            get { return m_userDefinedDesignFee; }
            set { m_userDefinedDesignFee = value; }
        }

        /// <summary>
        /// 计费额合计
        /// </summary>
        private decimal m_totalDesignFee = 0m;
        public decimal TotalDesignFee
        {
            get { return m_totalDesignFee; }
            set { m_totalDesignFee = value; }
        }

        /// <summary>
        /// 设计费费率工程本体计费总额
        /// </summary>
        private decimal m_noumenoRatioFee = 0m;
        public decimal NoumenoRatioFee
        {
            get { return m_noumenoRatioFee; }
            set { m_noumenoRatioFee = value; }
        }

        /// <summary>
        /// 增加或扣除费率计费额
        /// </summary>
        private decimal m_userDefinedRatioFee = 0m;
        public decimal UserDefinedRatioFee
        {
            get { return m_userDefinedRatioFee; }
            set { m_userDefinedRatioFee = value; }
        }

        /// <summary>
        /// 设计费费率计费额合计
        /// </summary>
        private decimal m_totalRatioFee = 0m;
        public decimal TotalRatioFee
        {
            get { return m_totalRatioFee; }
            set { m_totalRatioFee = value; }
        }

        /// <summary>
        /// 设计费费率
        /// </summary>
        private decimal m_designRatio = 0m;
        public decimal DesignRatio
        {
            get { return m_designRatio; }
            set { m_designRatio = value; }
        }

        /// <summary>
        /// 调整系数
        /// </summary>
        private decimal m_designRatioModulus = 1m;
        /// <summary>
        /// Defaults to 1 for a new object, but LoadXmlStorage always overwrites it with the parsed
        /// 调整系数 attribute.
        /// </summary>
        public decimal DesignRatioModulus
        {
            get { return m_designRatioModulus; }
            set { m_designRatioModulus = value; }
        }

        /// <summary>
        /// 设计费
        /// </summary>
        private decimal m_designFee = 0m;
        public decimal DesignFee
        {
            get { return m_designFee; }
            set { m_designFee = value; }
        }

        /// <summary>
        /// 增加或扣除设计费
        /// </summary>
        private decimal m_designAdjustFee = 0m;
        public decimal DesignAdjustFee
        {
            get { return m_designAdjustFee; }
            set { m_designAdjustFee = value; }
        }

        /// <summary>
        /// 设计费合计
        /// </summary>
        private decimal m_designTotalFee = 0m;
        public decimal DesignTotalFee
        {
            get { return m_designTotalFee; }
            set { m_designTotalFee = value; }
        }

        /// <summary>
        /// 获得XML对象
        /// </summary>
        /// <param name="node">XML对象</param>
        /// <returns>true或false</returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if ((null == node) || (null == node.Attributes)) return false;

            // Every property is overwritten on each load, and the attribute names match
            // SaveXmlStorage one for one, including 设计费费率计费总额 for NoumenoRatioFee.
            this.NoumenoDesignFee = node.GetAttribute("工程本体计费额").ToDecimal();
            this.UserDefinedDesignFee = node.GetAttribute("增加或扣除计费额").ToDecimal();
            this.TotalDesignFee = node.GetAttribute("计费额合计").ToDecimal();
            this.NoumenoRatioFee = node.GetAttribute("设计费费率计费总额").ToDecimal();
            this.UserDefinedRatioFee = node.GetAttribute("增加或扣除费率计费额").ToDecimal();
            this.TotalRatioFee = node.GetAttribute("设计费费率计费额合计").ToDecimal();
            this.DesignRatio = node.GetAttribute("设计费费率").ToDecimal();
            this.DesignRatioModulus = node.GetAttribute("调整系数").ToDecimal();
            this.DesignFee = node.GetAttribute("设计费").ToDecimal();
            this.DesignAdjustFee = node.GetAttribute("增加或扣除设计费").ToDecimal();
            this.DesignTotalFee = node.GetAttribute("设计费合计").ToDecimal();
            return true;
        }

        /// <summary>
        /// 保存XML存储
        /// </summary>
        /// <param name="node">XML节点</param>
        /// <returns>true或false</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Writes all eleven values as attributes of node itself; no child nodes are created.
            if (null == node) return false;

            node.SetAttribute("工程本体计费额", this.NoumenoDesignFee.ToString());
            node.SetAttribute("增加或扣除计费额", this.UserDefinedDesignFee.ToString());
            node.SetAttribute("计费额合计", this.TotalDesignFee.ToString());
            node.SetAttribute("设计费费率计费总额", this.NoumenoRatioFee.ToString());
            node.SetAttribute("增加或扣除费率计费额", this.UserDefinedRatioFee.ToString());
            node.SetAttribute("设计费费率计费额合计", this.TotalRatioFee.ToString());
            node.SetAttribute("设计费费率", this.DesignRatio.ToString());
            node.SetAttribute("调整系数", this.DesignRatioModulus.ToString());
            node.SetAttribute("设计费", this.DesignFee.ToString());
            node.SetAttribute("增加或扣除设计费", this.DesignAdjustFee.ToString());
            node.SetAttribute("设计费合计", this.DesignTotalFee.ToString());
            return true;
        }
        #endregion
    }

    /// <summary>
    /// 重大版设计费用实体
    /// </summary>
    public class DesignFeeEntity4ImpMain : XmlStorageBase, ICloneable
    {
        /// <summary>
        /// 计费额
        /// </summary>
        public decimal BillingAmount { get; set; }

        /// <summary>
        /// 设计费基价
        /// </summary>
        public decimal BasePrice { get; set; }

        /// <summary>
        /// 基价公式（试算使用）
        /// </summary>
        public string Fomula { get; set; }

        /// <summary>
        /// 系数
        /// </summary>
        public decimal Rate { get; set; }

        /// <summary>
        /// 合计
        /// </summary>
        public decimal TotalPrice { get; set; }

        /// <summary>
        /// 是否为自定义(试算使用）
        /// </summary>
        public bool IsCustom { get; set; }

        /// <summary>
        /// 取费表列表
        /// </summary>
        public List<FeeAmountEntity> FeeAmountEntityList = new List<FeeAmountEntity>();

        /// <summary>
        /// 调整系数列表
        /// </summary>
        public List<CoefficientEntity> CoefficientEntityList = new List<CoefficientEntity>();

        /// <summary>
        /// Scalar properties are copied memberwise, then both lists are rebuilt from element
        /// clones, so changes to the clone's fee or coefficient items do not reach the source.
        /// </summary>
        public object Clone()
        {
            DesignFeeEntity4ImpMain clone = this.MemberwiseClone() as DesignFeeEntity4ImpMain;
            List<FeeAmountEntity> cloneList = new List<FeeAmountEntity>();
            foreach (FeeAmountEntity fee in this.FeeAmountEntityList)
            {
                FeeAmountEntity cloneFee = fee.Clone() as FeeAmountEntity;
                cloneList.Add(cloneFee);
            }
            clone.FeeAmountEntityList = cloneList;

            List<CoefficientEntity> clone1List = new List<CoefficientEntity>();
            foreach (CoefficientEntity fee in this.CoefficientEntityList)
            {
                CoefficientEntity cloneFee = fee.Clone() as CoefficientEntity;
                clone1List.Add(cloneFee);
            }
            clone.CoefficientEntityList = clone1List;

            return clone;

        }

        /// <summary>
        /// 装载文件
        /// </summary>
        /// <param name="node">文件节点</param>
        /// <returns>真或假</returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Scalar values come from node's attributes; Fomula is neither loaded nor saved, so it
            // does not survive a round trip.
            if (null == node || null == node.Attributes) return false;

            BillingAmount = node.GetAttribute("计费额").ToDecimal();
            BasePrice = node.GetAttribute("设计费基价").ToDecimal();
            Rate = node.GetAttribute("系数").ToDecimal();
            TotalPrice = node.GetAttribute("设计费合计").ToDecimal();
            IsCustom = node.GetAttribute("是否自定义").ToBool();

            // Items are appended to the existing lists without clearing them, so an instance that
            // already has entries keeps them ahead of the newly loaded ones.
            XmlNodeExtend feeItems = node.GetFirstChildByName("FEE");
            if (feeItems != null)
            {
                // Every child of FEE is read whatever its element name, and an item is kept only
                // when its LoadXmlStorage returns true.
                foreach (XmlNodeExtend item in feeItems.GetChildren())
                {
                    XmlNodeExtend dataNode = item;
                    FeeAmountEntity baseItem = new FeeAmountEntity();
                    if (baseItem.LoadXmlStorage(dataNode))
                    {
                        FeeAmountEntityList.Add(baseItem);
                    }
                }
            }
            // A missing FEE or COEFFICIENT container is not an error; the matching list is simply
            // left as it was.
            XmlNodeExtend cps = node.GetFirstChildByName("COEFFICIENT");
            if (cps != null)
            {
                foreach (XmlNodeExtend item in cps.GetChildren())
                {
                    XmlNodeExtend dataNode = item;
                    CoefficientEntity baseItem = new CoefficientEntity();
                    // CoefficientEntity returns false for a child without attributes, so such an
                    // entry is skipped rather than failing the whole load.
                    if (baseItem.LoadXmlStorage(dataNode))
                    {
                        CoefficientEntityList.Add(baseItem);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        /// <param name="node">文件节点</param>
        /// <returns>真或假</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node) return false;
            // The node is renamed DESIGN_FEE whatever name it had before.
            node.Name = "DESIGN_FEE";
            node.SetAttribute("计费额", BillingAmount.ToString());
            node.SetAttribute("设计费基价", BasePrice.ToString());
            node.SetAttribute("系数", Rate.ToString());
            node.SetAttribute("设计费合计", TotalPrice.ToString());
            node.SetAttribute("是否自定义", IsCustom.ToString());

            // The FEE and COEFFICIENT containers are added even when a list is empty, so
            // LoadXmlStorage always finds the same structure.
            XmlNodeExtend feeItems = new XmlNodeExtend();
            feeItems.Name = "FEE";
            node.AddChild(feeItems);
            foreach (FeeAmountEntity item in FeeAmountEntityList)
            {

                XmlNodeExtend dataNode = new XmlNodeExtend();
                dataNode.Name = "FEE_ITEM";
                // A child node is attached only when its item saves successfully; FeeAmountEntity
                // fails only for a null node, and dataNode here is always newly created.
                if (item.SaveXmlStorage(dataNode))
                {
                    feeItems.AddChild(dataNode);
                }
            }
            XmlNodeExtend cps = new XmlNodeExtend();
            cps.Name = "COEFFICIENT";
            node.AddChild(cps);
            foreach (CoefficientEntity item in CoefficientEntityList)
            {

                XmlNodeExtend dataNode = new XmlNodeExtend();
                dataNode.Name = "COEFFICIENT_ITEM";
                if (item.SaveXmlStorage(dataNode))
                {
                    cps.AddChild(dataNode);
                }
            }
            return true;
        }

    }

    /// <summary>
    /// 取费表实体
    /// </summary>
    public class FeeAmountEntity : XmlStorageBase, ICloneable
    {

        /// <summary>
        /// 费用代号
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        ///费用名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 收费基价公式
        /// </summary>
        public string BasePriceFormula { get; set; }

        /// <summary>
        /// 合计
        /// </summary>
        public decimal TotalPrice { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }


        /// <summary>
        /// Every property is a string or a decimal, so a memberwise copy already gives an object
        /// whose later property assignments do not affect the source.
        /// </summary>
        public object Clone()
        {
            FeeAmountEntity clone = this.MemberwiseClone() as FeeAmountEntity;
            return clone;
        }


        /// <summary>
        /// 装载文件
        /// </summary>
        /// <param name="node">文件节点</param>
        /// <returns>真或假</returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // There is no null check on node, and the method returns true whenever it finishes;
            // Code is read from the 编号 attribute.
            Code = node.GetAttribute("编号");
            Name = node.GetAttribute("名称");
            BasePriceFormula = node.GetAttribute("收费基价");
            TotalPrice = node.GetAttribute("合计").ToDecimal();
            Description = node.GetAttribute("说明");
            return true;
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        /// <param name="node">文件节点</param>
        /// <returns>真或假</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // The attribute names match those LoadXmlStorage reads, so Code, Name,
            // BasePriceFormula, TotalPrice and Description round-trip.
            if (null == node) return false;
            node.SetAttribute("编号", Code);
            node.SetAttribute("名称", Name);
            node.SetAttribute("收费基价", BasePriceFormula);
            node.SetAttribute("合计", TotalPrice.ToString());
            node.SetAttribute("说明", Description);
            return true;
        }
    }

    /// <summary>
    /// 调整系数实体
    /// </summary>
    public class CoefficientEntity : XmlStorageBase, ICloneable
    {

        /// <summary>
        /// 系数代号
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        ///系数名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 系数
        /// </summary>
        public decimal Rate { get; set; }

        /// <summary>
        /// 系数类型
        /// </summary>
        public string ModulusType { get; set; }
        /// <summary>
        /// A memberwise copy is enough because every property is a string or a decimal.
        /// </summary>
        public object Clone()
        {
            CoefficientEntity clone = this.MemberwiseClone() as CoefficientEntity;
            return clone;
        }


        /// <summary>
        /// 装载文件
        /// </summary>
        /// <param name="node">文件节点</param>
        /// <returns>真或假</returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // A node without attributes returns false here, which DesignFeeEntity4ImpMain uses to
            // skip that item.
            if (null == node || null == node.Attributes) return false;
            Code = node.GetAttribute("编号");
            Name = node.GetAttribute("名称");
            Rate = node.GetAttribute("系数").ToDecimal();
            ModulusType = node.GetAttribute("类型");
            return true;
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        /// <param name="node">文件节点</param>
        /// <returns>真或假</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // ModulusType is stored under the 类型 attribute and Rate under 系数, and there is no null
            // check on node.
            node.SetAttribute("编号", Code);
            node.SetAttribute("名称", Name);
            node.SetAttribute("系数", Rate.ToString());
            node.SetAttribute("类型", ModulusType);
            return true;
        }
    }

    /// <summary>
    /// 勘察费项目名称实体
    /// </summary>
    public class SurveyFeeEntity : DataTreeBase<SurveyFeeEntity>
    {
        #region 属性 方法
        /// <summary>
        /// 序号
        /// </summary>
        private string m_orderId = string.Empty;
        public string OrderID
        {
            get { return m_orderId; }
            set { m_orderId = value; }
        }

        /// <summary>
        /// 勘探及取样
        /// </summary>
        private string m_name = string.Empty;
        /// <summary>
        /// Name, Unit and Remark are trimmed on every assignment, which drops leading and trailing
        /// spaces from file values; assigning null makes Trim throw NullReferenceException.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value.Trim(); }
        }

        /// <summary>
        /// 单位
        /// </summary>
        private string m_unit = string.Empty;
        public string Unit
        {
            get { return m_unit; }
            set { m_unit = value.Trim(); }
        }

        /// <summary>
        /// 数量
        /// </summary>
        private decimal m_amount = 0m;
        public decimal Amount
        {
            get { return m_amount; }
            set { m_amount = value.RoundAs(4); }//智能化已证实5位无法保存过5就报错
        }

        /// <summary>
        /// 单价
        /// </summary>
        private decimal m_unitPrice = 0m;
        /// <summary>
        /// UnitPrice and TotalPrice are stored unrounded, while Amount, Depth and Ratio all pass
        /// through RoundAs(4).
        /// </summary>
        public decimal UnitPrice
        {
            get { return m_unitPrice; }
            set { m_unitPrice = value; }
        }

        /// <summary>
        /// 深度
        /// </summary>
        private decimal m_depth = 0m;
        public decimal Depth
        {
            get { return m_depth; }
            set { m_depth = value.RoundAs(4); }
        }

        /// <summary>
        /// 系数
        /// </summary>
        private decimal m_ratio = 0m;
        public decimal Ratio
        {
            get { return m_ratio; }
            set { m_ratio = value.RoundAs(4); }
        }

        /// <summary>
        /// 合计
        /// </summary>
        private decimal m_totalPrice = 0m;
        public decimal TotalPrice
        {
            get { return m_totalPrice; }
            set { m_totalPrice = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        private string m_remark = string.Empty;
        public string Remark
        {
            get { return m_remark; }
            set { m_remark = value.Trim(); }
        }


        #region 公共方法

        /// <summary>
        /// 获得XML对象
        /// </summary>
        /// <param name="node">XML对象</param>
        /// <returns>true或false</returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Follows the SpecialFeeEntity loading pattern, but reads the name from 项目及内容 and the
            // total from 总价, so the two formats are not interchangeable.
            if ((null == node) || (null == node.Attributes)) return false;

            List<XmlNodeExtend> feeItems = node.GetChildrenByName("FEE_ITEM");
            if (feeItems == null || feeItems.Count == 0) return true;
            foreach (XmlNodeExtend feeItem in feeItems)
            {
                // Each FEE_ITEM becomes a fresh entity whose setters apply trimming and rounding
                // as the values are copied in.
                SurveyFeeEntity feeEntity = new SurveyFeeEntity();
                feeEntity.OrderID = feeItem.GetAttribute("序号");
                feeEntity.Name = feeItem.GetAttribute("项目及内容");
                feeEntity.Unit = feeItem.GetAttribute("单位");
                feeEntity.Amount = feeItem.GetAttribute("数量").ToDecimal();
                feeEntity.UnitPrice = feeItem.GetAttribute("单价").ToDecimal();
                feeEntity.Depth = feeItem.GetAttribute("深度").ToDecimal();
                feeEntity.Ratio = feeItem.GetAttribute("系数").ToDecimal();
                feeEntity.TotalPrice = feeItem.GetAttribute("总价").ToDecimal();
                feeEntity.Remark = feeItem.GetAttribute("备注");
                // Attached before the recursive load, so on failure the items read so far remain
                // in the tree.
                base.AddChild(feeEntity);

                if (!feeEntity.LoadXmlStorage(feeItem)) return false;
            }
            return true;
        }

        /// <summary>
        /// 保存XML存储
        /// </summary>
        /// <param name="node">XML节点</param>
        /// <returns>true或false</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Writes only the children, recursively, under the same attribute names LoadXmlStorage
            // reads; this entity's own fields are not stored on node.
            if (null == node) return false;
            foreach (SurveyFeeEntity feeEntity in this.Children)
            {
                XmlNodeExtend feeItem = new XmlNodeExtend();
                feeItem.Name = "FEE_ITEM";
                feeItem.SetAttribute("序号", feeEntity.OrderID);
                feeItem.SetAttribute("项目及内容", feeEntity.Name);
                feeItem.SetAttribute("单位", feeEntity.Unit);
                feeItem.SetAttribute("数量", feeEntity.Amount.ToString());
                feeItem.SetAttribute("单价", feeEntity.UnitPrice.ToString());
                feeItem.SetAttribute("深度", feeEntity.Depth.ToString());
                feeItem.SetAttribute("系数", feeEntity.Ratio.ToString());
                feeItem.SetAttribute("总价", feeEntity.TotalPrice.ToString());
                feeItem.SetAttribute("备注", feeEntity.Remark);
                node.AddChild(feeItem);

                if (!feeEntity.SaveXmlStorage(feeItem)) return false;
            }
            return true;
        }
        #endregion
        #endregion
    }
}
