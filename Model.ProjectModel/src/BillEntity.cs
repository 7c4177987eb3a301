/*
 * Models one bill-of-quantities item: its quantity, prices and flags, plus lists of work content,
 * character items and earthwork records. It reads and writes all of these as XML attributes and
 * wrapper child nodes. On load, BillEntity picks the type of each QUANTITY_ITEM child from its
 * "类别" attribute, builds it through QuantityFactory, adds it to Children and points it back to
 * this bill as Parent; save writes the same children back out. CalcAmount analyses the formula for
 * variables, substitutes the combination amount and the numeric unit, fully evaluates it, and then
 * recalculates every child. ItemBillEntity is a lighter variant: it keeps a price and character
 * items, and its Calculate sets the prices directly instead of calling the base calculation.
 */
using System;
using System.Collections.Generic;

using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.BaseSetting;
using Data.DataAccess;


namespace Model.ProjectModel
{
    /// <summary>
    /// 清单实体,用来保存清单的内容及其他属性
    /// </summary>

    public class BillEntity : CatalogEntity
    {
        #region 成员

        /// <summary>
        /// Work content records. They are deep-copied by Clone and written under BILL_WORK_CONTENT
        /// only when the list is non-empty. LoadXmlStorage appends to this list without clearing it
        /// first.
        /// </summary>
        private List<BillWorkContentEntity> m_workContentList = new List<BillWorkContentEntity>();
        /// <summary>
        /// Feature (character) items, saved under BILL_GUIDE_CHARACTER. ItemBillEntity stores,
        /// clones and saves only this list.
        /// </summary>
        private DataList<BillCharacterItemEntity> m_characterItemList = new DataList<BillCharacterItemEntity>();
        /// <summary>
        /// Earthwork records, read from and written under EARTHWORK_LIST as EARTHWORK_ITEM nodes.
        /// </summary>
        private DataList<EarthWorkEntity> m_earthworkList = new DataList<EarthWorkEntity>();

        /// <summary>
        /// 指引规则
        /// </summary>
        private string m_guideRule = "";

        /// <summary>
        /// 是否是标准清单
        /// </summary>
        private bool m_isStandard = true;

        /// <summary>
        /// 清单的国标编码的格式为123456789比如01001001002
        /// </summary>
        private string m_billCode = "";
        #endregion
        #region 属性
        /// <summary>
        /// 清单项的工作内容记录
        /// </summary>
        public List<BillWorkContentEntity> WorkContentList { get { return this.m_workContentList; } set { this.m_workContentList = value; } }

        /// <summary>
        /// These setters replace the list reference. Clone uses them to give the copy its own
        /// lists, so adding to or removing from the copy's lists leaves the source's lists
        /// unchanged.
        /// </summary>
        public DataList<BillCharacterItemEntity> CharacterItemList { get { return m_characterItemList; } set { m_characterItemList = value; } }
        public DataList<EarthWorkEntity> EarthWorkList { get { return m_earthworkList; } set { m_earthworkList = value; } }
        /// <summary>
        /// 指引规则
        /// </summary>
        public string GuideRule { get { return m_guideRule; } set { m_guideRule = value; } }

        /// <summary>
        /// 是否标准清单
        /// </summary>
        public bool IsStandard { get { return m_isStandard; } set { m_isStandard = value; } }

        /// <summary>
        /// 清单的国标编码的格式为123456789比如01001001002
        /// </summary>
        public string BillCode{get{return m_billCode;}set{m_billCode=value;}}

        /// <summary>
        /// 清单费率
        /// </summary>
        decimal m_billFloatRate = 1;
        /// <summary>
        /// Defaults to 1. LoadXmlStorage overrides it only when "浮动率" is non-blank, so a node
        /// without that attribute keeps the rate at 1.
        /// </summary>
        public decimal BillFloatRate
        {
            get { return m_billFloatRate; }
            set { m_billFloatRate = value; }
        }
        #endregion
        /// <summary>
        /// 原招投标综合单价
        /// </summary>
        decimal m_comprehensiveUnitPriceOrg;
        /// <summary>
        /// Persisted through the "原招投标综合单价" attribute. None of the calculation methods here read or
        /// change it.
        /// </summary>
        public decimal ComprehensiveUnitPriceOrg
        {
            get { return m_comprehensiveUnitPriceOrg; }
            set { m_comprehensiveUnitPriceOrg = value; }
        }

        /// <summary>
        /// After the base constructor runs, the type is forced to BILL and the float rate is set
        /// back to 1.
        /// </summary>
        public BillEntity()
            : base()
        {
            this.TypeID = QuantityType.BILL;
            this.BillFloatRate = 1;
        }
        /// <summary>
        /// 克隆,用来做数据的复制
        /// </summary>
        public override object Clone()
        {
            // CloneFields copies the field values. Each list is then replaced with a new list of
            // cloned elements, so the copy and the source do not share list instances or list
            // entries.
            BillEntity to = this.CloneFields() as BillEntity;
            try
            {
                to.WorkContentList = new List<BillWorkContentEntity>();
                foreach (BillWorkContentEntity fromChild in this.m_workContentList)
                {
                    to.WorkContentList.Add(fromChild.Clone() as BillWorkContentEntity);
                }
                to.CharacterItemList = new DataList<BillCharacterItemEntity>();
                foreach (BillCharacterItemEntity fromChild in m_characterItemList)
                {
                    to.CharacterItemList.Add(fromChild.Clone() as BillCharacterItemEntity);
                }
                to.EarthWorkList = new DataList<EarthWorkEntity>();
                foreach (EarthWorkEntity fromChild in m_earthworkList)
                {
                    to.EarthWorkList.Add(fromChild.Clone() as EarthWorkEntity);
                }
                return to;
            }
            catch (Exception err)
            {
                // If any element clone throws, the error is logged and the partly filled copy is
                // returned. Lists not yet rebuilt at that point still hold whatever CloneFields
                // gave them.
                PopMessage.WriteLog(err);
                return to;
            }
        }

        public override bool Calculate(ProjectEntity prj)
        {
            // The single-argument form always asks for the full calculation, isAll = true.
            return Calculate(prj, true);
        }
        /// <summary>
        /// 得到项目中所有的工料机
        /// </summary>
        /// <param name="isAll">是否是得到所有的工料机，方便套取综合单价时专用的调用</param>
        public override bool Calculate(ProjectEntity prj, bool isAll)
        {
            // BillEntity adds nothing of its own here; ItemBillEntity overrides both overloads to
            // skip the base calculation.
            return base.Calculate(prj, isAll);
        }


        /// <summary>
        /// 清单项读取
        /// </summary>
        /// <param name="node">清单项的节点</param>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Returns false without reading anything when there is no node or it has no attribute
            // collection.
            if (node == null || null == node.Attributes)
                return false;
            // Shared catalog data is loaded first, then the type is forced to BILL whatever that
            // data held.
            this.LoadCommonData(node);
            this.TypeID = QuantityType.BILL;
            this.Code = node.GetAttribute("编号");
            this.Name = node.GetAttribute("名称");
            this.Unit = node.GetAttribute("单位");
            this.Formula = node.GetAttribute("计算式");
            this.Amount = CommonFunctions.ToDecimal(node.GetAttribute("数量").ToString());
            // The flag is true only when the text is exactly "True", the form bool.ToString writes
            // in SaveXmlStorage.
            this.IsReadOnly = node.GetAttribute("只读").Equals("True");
            this.Custom = node.GetAttribute("是否自定义").ToString().Equals("True");
            this.ResourceBookInfo = node.GetAttribute("资源库名称").ToString();
            // Holds the stored text as is. SaveXmlStorage writes the combination parent's
            // StorageGuid into this same attribute.
            this.CombinationID = node.GetAttribute("组合件ID").ToString();
            this.CatalogName = node.GetAttribute("项目划分名称");
            this.FeeTableID = node.GetAttribute("取费表ID");
            this.Editable = node.GetAttribute("可编辑").ToBool();
            this.IsAuto = node.GetAttribute("自定义").ToBool();
            this.HasParentAmount = node.GetAttribute("是否乘上级数量").ToBool();
            this.IsStandard = node.GetAttribute("是否标准清单").ToBool();
            this.IsDivideUnit = node.GetAttribute("是否除单位").ToBool();            
            this.UnitPrice = node.GetAttribute("综合单价").ToDecimal();
            this.ListedAmount = node.GetAttribute("已列量").ToDecimal();
            this.ComprehensiveUnitPrice = node.GetAttribute("招投标综合单价").ToDecimal();
            this.ComprehensiveUnitPriceOrg = node.GetAttribute("原招投标综合单价").ToDecimal();
            this.IsSettlementLock = node.GetAttribute("是否结算").ToBool();
            this.SafeFee = node.GetAttribute("安全文明施工费").ToDecimal();
            // The rate is changed only when the attribute has text; a blank value keeps the
            // current rate, normally 1.
            string sFloat = node.GetAttribute("浮动率");
            if (sFloat.IsNotBlank())
            {
                this.BillFloatRate = node.GetAttribute("浮动率").ToDecimal();
            }

            

            // A child whose "类别" matches none of the five categories leaves qe null and is
            // skipped. A child whose own load returns false is also not added.
            List<XmlNodeExtend> children = node.GetChildrenByName("QUANTITY_ITEM");
            if (children.Count > 0)
            {
                foreach (XmlNodeExtend child in children)
                {
                    // Nodes with no attributes are skipped before any category test.
                    if (child.Attributes == null || child.Attributes.Count == 0)
                        continue;
                    QuantityBaseEntity qe = null;
                    if ((child.GetAttribute("类别").Equals("定额")))
                    {
                        qe = QuantityFactory.GetInstance(QuantityType.RATION, Project) as RationEntity;
                    }
                    else if ((child.GetAttribute("类别").Equals("主材")))
                    {
                        qe = QuantityFactory.GetInstance(QuantityType.MATERIAL, Project) as MaterialEntity;
                    }
                    else if ((child.GetAttribute("类别").Equals("设备")))
                    {
                        qe = QuantityFactory.GetInstance(QuantityType.EQUIPMENT, Project) as EquipmentEntity;
                    }
                    else if ((child.GetAttribute("类别").Equals("配合比")))
                    {
                        qe = QuantityFactory.GetInstance(QuantityType.MIXTURERATIO, Project) as MixtureRatioEntity;
                    }
                    else if ((child.GetAttribute("类别").Equals("独立费")))
                    {
                        qe = QuantityFactory.GetInstance(QuantityType.SINGLEFEE, Project) as SingleFeeEntity;
                    }
                    if (null != qe && qe.LoadXmlStorage(child))
                    {
                        // The child is added to Children and then linked back to this bill through
                        // Parent.
                        this.Children.Add(qe);
                        qe.Parent = this;
                    }
                }
            }
            // Each record list sits under one wrapper node. A missing wrapper leaves the list as
            // it was, and entries whose load fails are dropped.
            XmlNodeExtend col = node.GetFirstChildByName("BILL_WORK_CONTENT");
            List<XmlNodeExtend> list;
            XmlNodeExtend childnode ;
            if (col != null)
            {
                list = col.GetChildrenByName("WORK_CONTENT");
                foreach (XmlNodeExtend item in list)
                {
                    childnode = item;
                    BillWorkContentEntity sc = new BillWorkContentEntity();
                    if (sc.LoadXmlStorage(childnode))
                    {
                        this.m_workContentList.Add(sc);
                    }
                }
            }
            XmlNodeExtend alia = node.GetFirstChildByName("BILL_GUIDE_CHARACTER");
            if (alia != null)
            {
                list = alia.GetChildrenByName("CHARACTER_ITEM");
                foreach (XmlNodeExtend item in list)
                {
                    childnode = item;
                    BillCharacterItemEntity sc = new BillCharacterItemEntity();
                    if (sc.LoadXmlStorage(childnode))
                    {
                        m_characterItemList.Add(sc);
                    }
                }
            }

            // The guide rule is kept as the text of the BILL_GUIDE_RULE node, not as an attribute.
            XmlNodeExtend guidenode = node.GetFirstChildByName("BILL_GUIDE_RULE");
            if (guidenode != null)
            {
                this.m_guideRule = guidenode.Text;
            }
            XmlNodeExtend elia = node.GetFirstChildByName("EARTHWORK_LIST");
            if (elia != null)
            {
                list = elia.GetChildrenByName("EARTHWORK_ITEM");
                foreach (XmlNodeExtend item in list)
                {
                    childnode = item;
                    EarthWorkEntity sc = new EarthWorkEntity();
                    if (sc.LoadXmlStorage(childnode))
                    {
                        m_earthworkList.Add(sc);
                    }
                }
            }

            // Once the attribute check passes, the method reports success even if some children or
            // records were dropped.
            return true;
        }

        /// <summary>
        /// 清单文件写入
        /// </summary>
        /// <param name="node">清单子树的跟节点</param>
        /// <returns>保存成功的情况下返回真</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
                return false;
            // Shared catalog data is written first, then the bill-specific attributes.
            this.SaveComminData(node);
            node.SetAttribute("编号", this.Code);
            // Child items are told apart by this same "类别" attribute when a parent loads them.
            node.SetAttribute("类别", "清单");
            node.SetAttribute("名称", this.Name);
            node.SetAttribute("单位", this.Unit);
            // The "*组件量" multiplier is removed before saving. For example, "10*组件量" is stored as
            // "10".
            node.SetAttribute("计算式", this.Formula.Replace("*组件量", ""));
            node.SetAttribute("数量", this.Amount.ToString());
            node.SetAttribute("只读", this.IsReadOnly.ToString());
            node.SetAttribute("是否自定义", this.Custom.ToString());
            node.SetAttribute("资源库名称", this.ResourceBookInfo);
            // Written as an empty string when there is no combination parent.
            node.SetAttribute("组合件ID", this.CombinationParent == null ? "" : this.CombinationParent.StorageGuid);
            node.SetAttribute("项目划分名称", this.CatalogName);
            node.SetAttribute("取费表ID", this.FeeTableID);
            node.SetAttribute("可编辑", this.Editable.ToString());
            node.SetAttribute("自定义", this.IsAuto.ToString());
            node.SetAttribute("是否乘上级数量", this.HasParentAmount.ToString());
            node.SetAttribute("是否标准清单", this.IsStandard.ToString());
            node.SetAttribute("是否除单位", this.IsDivideUnit.ToString());
            node.SetAttribute("浮动率", this.BillFloatRate.ToString());
            // These fee totals are written for output. The attribute reads in LoadXmlStorage do
            // not include them.
            node.SetAttribute("合计设备费", this.EquipmentFee.ToString());
            node.SetAttribute("合计主材费", this.MaterialFee.ToString());
            node.SetAttribute("合计人工费", this.LaborFee.ToString());
            node.SetAttribute("合计辅材费", this.StuffFee.ToString());
            node.SetAttribute("合计机械费", this.MachineFee.ToString());
            node.SetAttribute("定额合计", this.RationBaseFee.ToString());
            node.SetAttribute("价差合计", this.RationDiffFee.ToString());
            node.SetAttribute("综合单价", this.UnitPrice.ToString());
            node.SetAttribute("招投标综合单价", this.ComprehensiveUnitPrice.ToString());
            node.SetAttribute("原招投标综合单价", this.ComprehensiveUnitPriceOrg.ToString());
            node.SetAttribute("已列量", this.ListedAmount.ToString());
            node.SetAttribute("是否结算", this.IsSettlementLock.ToString());
            node.SetAttribute("安全文明施工费", this.SafeFee.ToString());
            XmlNodeExtend child;
            // A child whose save returns false is left out of the output, and the loop moves on.
            foreach (QuantityBaseEntity qe in this.Children)
            {
                child = new XmlNodeExtend();
                child.Name = "QUANTITY_ITEM";
                if (!qe.SaveXmlStorage(child))
                    continue;
                node.AddChild(child);
            }
            XmlNodeExtend col;
            // A wrapper node is created only for a non-empty list. An empty list therefore writes
            // no element, and on load the wrapper is found missing and skipped.
            if (this.m_workContentList.Count > 0)
            {
                col = new XmlNodeExtend();
                col.Name = "BILL_WORK_CONTENT";
                node.AddChild(col);
                foreach (BillWorkContentEntity sf in this.m_workContentList)
                {
                    child = new XmlNodeExtend();
                    child.Name = "WORK_CONTENT";
                    if (!sf.SaveXmlStorage(child))
                        continue;
                    col.AddChild(child);
                }
            }
            if (m_characterItemList.Count > 0)
            {
                col = new XmlNodeExtend();
                col.Name = "BILL_GUIDE_CHARACTER";
                node.AddChild(col);
                foreach (BillCharacterItemEntity sf in m_characterItemList)
                {
                    child = new XmlNodeExtend();
                    child.Name = "CHARACTER_ITEM";
                    if (!sf.SaveXmlStorage(child))
                        continue;
                    col.AddChild(child);
                }
            }
  
            // The guide-rule node is written only when the rule text is non-empty.
            if (!m_guideRule.Equals(""))
            {
                col = new XmlNodeExtend();
                col.Name = "BILL_GUIDE_RULE";
                col.Text = m_guideRule;
                node.AddChild(col);
            }
            if (m_earthworkList.Count > 0)
            {
                col = new XmlNodeExtend();
                col.Name = "EARTHWORK_LIST";
                node.AddChild(col);
                foreach (EarthWorkEntity sf in m_earthworkList)
                {
                    child = new XmlNodeExtend();
                    child.Name = "EARTHWORK_ITEM";
                    if (!sf.SaveXmlStorage(child))
                        continue;
                    col.AddChild(child);
                }
            }
            return true;
        }        

        /// <summary>
        /// If IsMultiplyParentZero holds, Amount becomes 0 without evaluating the formula.
        /// Otherwise an analyse pass counts the formula's variables. Only when there are variables
        /// are 组件量 and 单位 substituted before the full evaluation.
        /// </summary>
        public override  bool CalcAmount()
        {
            if (!this.IsMultiplyParentZero())
            {
                double amount = 0;
                string newformula = "";
                NetCalculator net = new NetCalculator();
                // This pass only finds variables; its result and the amount it produces are
                // overwritten by the full calculation below.
                bool bRes = net.Calculate(this.Formula, ref amount, NetCalculator.KgCalcStyleEnum.eAnalyseFormula);
                if (net.GetVariableCount() > 0)
                {
                    newformula = this.Formula;

                    if (this.Formula.Contains("组件量"))
                    {
                        // A formula that uses 组件量 needs a combination parent. Without one the
                        // method returns false before Amount or any child is updated.
                        if (null == this.CombinationParent) return false;
                        // The parentheses keep a negative amount as one operand. For example,
                        // "2-组件量" with a parent amount of -5 becomes "2-(-5)", which evaluates to
                        // 7.
                        newformula = newformula.Replace("组件量", "(" + this.CombinationParent.Amount.ToString() + ")");
                    }
                    
                    // 单位 is replaced by the number CommonFunctions.Val takes from Unit, converted
                    // to a decimal string.
                    newformula = newformula.Replace("单位",CommonFunctions.ToDecimal(CommonFunctions.Val(this.Unit)).ToString());
                }
                else
                {
                    newformula = this.Formula;
                }
                net.Calculate(newformula, ref amount, NetCalculator.KgCalcStyleEnum.eFullCalculate);
                // The double result from the full calculation is converted to a decimal and
                // becomes the bill's Amount.
                this.Amount = CommonFunctions.ToDecimal(amount);
            }
            else
            {
                this.Amount = 0;
            }
            // Every child is recalculated after this bill's Amount is set, including when that
            // Amount was forced to 0.
            foreach (QuantityBaseEntity child in this.Children)
            {
                child.CalcAmount();
            }
            return true;
        }
    }
    /// <summary>
    /// 项目清单实体
    /// </summary>
    public class ItemBillEntity : BillEntity
    {
        /// <summary>
        /// Unit price read from and written to the "单价" attribute. Calculate uses it as the
        /// comprehensive unit price.
        /// </summary>
        private decimal m_price = 0;
        public decimal Price { get { return m_price; } set { m_price = value; } }
        public ItemBillEntity()
        {
            this.TypeID = QuantityType.ITEMBILL;
        }
        /// <summary>
        /// Sets the values without calling the base calculation. For example, Price 12.5 and Amount
        /// 4 give ComprehensivePrice 50 before rounding, and the unit price is Price rounded to
        /// UnitDigit.
        /// </summary>
        public override bool Calculate(ProjectEntity prj)
        {
            //套取综合单价时不做级联计算,直接设置数据
            this.ComprehensiveUnitPrice = Price.RoundAs(this.UnitDigit);
            this.ComprehensivePrice = (Price*Amount).RoundAs(this.TotalPriceDigit);
            return true;
        }

        /// <summary>
        /// Evaluates the formula the same way as BillEntity.CalcAmount, except that only 单位 is
        /// substituted and no children are recalculated.
        /// </summary>
        public override bool CalcAmount()
        {
            if (!this.IsMultiplyParentZero())
            {
                double amount = 0;
                string newformula = "";
                NetCalculator net = new NetCalculator();
                // The analyse pass only decides whether 单位 needs substituting; the full
                // calculation below sets the amount.
                bool bRes =  net.Calculate(this.Formula, ref amount, NetCalculator.KgCalcStyleEnum.eAnalyseFormula);
                if (net.GetVariableCount() > 0)
                {
                    newformula = this.Formula.Replace("单位", CommonFunctions.ToDecimal(CommonFunctions.Val(this.Unit)).ToString());
                }
                else
                {
                    newformula = this.Formula;
                }
                net.Calculate(newformula, ref amount, NetCalculator.KgCalcStyleEnum.eFullCalculate);
                this.Amount = CommonFunctions.ToDecimal(amount);
            }
            else
            {
                this.Amount = 0;
            }
            return true ;
        }
        /// <summary>
        /// 得到项目中所有的工料机
        /// </summary>
        /// <param name="isAll">是否是得到所有的工料机，方便套取综合单价时专用的调用</param>
        public override bool Calculate(ProjectEntity prj, bool isAll)
        {
            // This overload does nothing and reports success, so the base calculation is never
            // reached through it.
            return true;
        }
        public override object Clone()
        {
            // Field values are copied, then only the character items are cloned into a new list;
            // the other record lists are not rebuilt here.
            ItemBillEntity eq = this.CloneFields() as ItemBillEntity;
            eq.CharacterItemList = new DataList<BillCharacterItemEntity>();
            foreach (BillCharacterItemEntity child in this.CharacterItemList)
            {
                eq.CharacterItemList.Add(child.Clone() as BillCharacterItemEntity);
            }
            return eq;
        }
        /// <summary>
        /// 清单项读取
        /// </summary>
        /// <param name="node">清单项的节点</param>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Unlike BillEntity, this does not call LoadCommonData. The formula and quantity come
            // from "计算公式" and "工程量" rather than "计算式" and "数量".
            if (node == null || node.Attributes == null)
                return false;
            this.TypeID = QuantityType.ITEMBILL;
            this.Code = node.GetAttribute("编号");
            this.Name = node.GetAttribute("名称");
            this.Formula = node.GetAttribute("计算公式");
            this.Unit = node.GetAttribute("单位");
            this.Amount = CommonFunctions.ToDecimal(node.GetAttribute("工程量"));
            this.Editable = node.GetAttribute("可编辑").ToBool();
            this.IsDivideUnit = node.GetAttribute("是否除单位").ToBool();
            this.ListedAmount = node.GetAttribute("已列量").ToDecimal();
            this.IsSettlementLock = node.GetAttribute("是否结算").ToBool();
            this.Price = node.GetAttribute("单价").ToDecimal();
            this.ComprehensiveUnitPrice = node.GetAttribute("招投标综合单价").ToDecimal();
            // Only character items are read as child records; quantity items, work content and
            // earthwork are not loaded here.
            XmlNodeExtend costnode = node.GetFirstChildByName("BILL_GUIDE_CHARACTER");
            if (costnode != null)
            {
                List<XmlNodeExtend> list = costnode.GetChildrenByName("CHARACTER_ITEM");
                foreach (XmlNodeExtend searchnode in list)
                {
                    BillCharacterItemEntity sc = new BillCharacterItemEntity();
                    if (sc.LoadXmlStorage(searchnode))
                    {
                        CharacterItemList.Add(sc);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 清单文件写入
        /// </summary>
        /// <param name="node">清单子树的跟节点</param>
        /// <returns>保存成功的情况下返回真</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Returns false when there is no node. Shared catalog data is not written for this
            // type.
            if (null == node)
                return false;
            node.SetAttribute("编号", this.Code);
            node.SetAttribute("类别", "项目清单");
            node.SetAttribute("名称", this.Name);
            // Four multiplier terms are removed before saving. For example, "3*清单数量*定额量" is stored
            // as "3".
            node.SetAttribute("计算公式", Formula.Replace("*组件量", "").Replace("*清单数量", "").Replace("*主材量", "").Replace("*定额量", ""));
            node.SetAttribute("单位", this.Unit);
            node.SetAttribute("工程量", this.Amount.ToString());
            node.SetAttribute("可编辑", this.Editable.ToString());
            node.SetAttribute("是否除单位", this.IsDivideUnit.ToString());
            node.SetAttribute("已列量", this.ListedAmount.ToString());
            node.SetAttribute("是否结算", this.IsSettlementLock.ToString());
            node.SetAttribute("单价", this.Price.ToString());
            node.SetAttribute("招投标综合单价", this.ComprehensiveUnitPrice.ToString());
            // Only character items are written as child records, under one BILL_GUIDE_CHARACTER
            // wrapper, and only when the list is non-empty.
            if (this.CharacterItemList.Count > 0)
            {
                XmlNodeExtend col = new XmlNodeExtend();
                col.Name = "BILL_GUIDE_CHARACTER";
                node.AddChild(col);
                foreach (BillCharacterItemEntity sf in CharacterItemList)
                {
                    XmlNodeExtend child = new XmlNodeExtend();
                    child.Name = "CHARACTER_ITEM";
                    if (!sf.SaveXmlStorage(child))
                        continue;
                    col.AddChild(child);
                }
            }

            // Success is reported even when some character items fail to save and are left out.
            return true;
        }
    }
}
