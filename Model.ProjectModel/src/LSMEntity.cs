/*
 * Models labour, material, machine and mix-ratio resources (LSMEntity) that belong to a ration,
 * and groups them into LSMEntityLst for summaries. Each entity rounds its consumption to four
 * places and its prices to the configured ration digit. When a parent ration is set, the entity
 * takes its price digits from that ration. LSMEntityLst treats its entries as one resource:
 * identity and price getters read the first entry. Its Amount sums every entry's consumption,
 * scaled by the ration amount and by type-specific rates from the ration and project. Check
 * compares a candidate entity with those first-entry values.
 */
using System;
using System.Collections.Generic;

using Base.BaseSetting;
using Base.BaseData;
using Data.DataAccess;
using Base.BaseInterface;

namespace Model.ProjectModel
{
    /// <summary>
    /// 工料机类
    /// </summary>
    public class LSMEntity: XmlStorageBase, ICloneable
    {
        /// <summary>
        /// The owning ration supplies digit settings, the settlement lock and every rate in
        /// LSMEntityLst.Amount, which reads it for each entry.
        /// </summary>
        private RationEntity m_rationParent;
        private string m_provider = "乙供";
        private decimal m_amount = new decimal(0);
        private bool m_Editable = true;


        #region 工料机属性


        private string m_code = "";//编号
        private string m_name = "";//名称
        private string m_unit = "";//单位
        private decimal m_marketPrice = new decimal(0);//市场价格
        private decimal m_originalprice = new decimal(0); //转入时原始的价格
        private decimal m_budgetPrice = new decimal(0);//预算价格
        private string m_Remark = "";//备注
        /// <summary>
        /// 供应商
        /// </summary>
        public string Provider
        {
            get { return m_provider; }
            set { m_provider = value; }
        }

        /// <summary>
        /// 消耗量
        /// </summary>
        public decimal Amount
        {
            get { return m_amount; }
            // Consumption is rounded to four places on every assignment, including loads from XML.
            set { m_amount = NumberExtend.RoundAs(value, 4); }
        }
        
        /// <summary>
        /// 定额父节点
        /// </summary>
        public RationEntity RationParent
        {
            get { return m_rationParent; }
            set { m_rationParent = value; }
        }
        /// <summary>
        /// 可否编辑
        /// </summary>
        public bool Editable
        {
            get { return m_Editable; }
            set { m_Editable = value; }
        }
        /// <summary>
        /// 工料机类型
        /// </summary>
        private DefineEnum.LsmType m_lsmType;
        public DefineEnum.LsmType LsmType
        {
            get { return m_lsmType; }
            set { m_lsmType = value; }
        }
        /// <summary>
        /// 工料机编码
        /// </summary>
        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }
        /// <summary>
        /// 工料机名称
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        /// <summary>
        /// 工料机单位
        /// </summary>
        public string Unit
        {
            get { return m_unit; }
            set { m_unit = value; }
        }
        /// <summary>
        /// 市场价格
        /// </summary>
        public decimal MarketPrice
        {
            // The price is rounded both when stored and when read, each time with the current
            // SystemPathConfig.RationUnitDigit. If that setting drops after a price was stored,
            // the getter returns the coarser value while the field keeps the finer one.
            get { return NumberExtend.RoundAs(m_marketPrice, SystemPathConfig.RationUnitDigit); }
            set { m_marketPrice = NumberExtend.RoundAs(value, SystemPathConfig.RationUnitDigit); }
        }

        /// <summary>
        /// 原始价格
        /// </summary>
        public decimal OriginalPrice
        {
            // Uses the same store-and-read rounding as MarketPrice.
            get { return NumberExtend.RoundAs(m_originalprice, SystemPathConfig.RationUnitDigit); }
            set { m_originalprice = NumberExtend.RoundAs(value, SystemPathConfig.RationUnitDigit); }
        }

        /// <summary>
        /// 预算价格
        /// </summary>
        public decimal BudgetPrice
        {
            // Uses the same store-and-read rounding as MarketPrice.
            get { return NumberExtend.RoundAs(m_budgetPrice, SystemPathConfig.RationUnitDigit); }
            set { m_budgetPrice = NumberExtend.RoundAs(value, SystemPathConfig.RationUnitDigit); }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get{ return m_Remark;}
            set{ m_Remark = value;}
        }

        /// <summary>
        /// 单价小数位
        /// </summary>
        public int UnitDigit
        {
            get
            {
                // A parent ration overrides the global unit-price digits; an entity without a
                // parent falls back to SystemPathConfig.UnitDigit.
                if (RationParent != null)
                {
                    return RationParent.UnitDigit;
                }
                else
                {
                    return SystemPathConfig.UnitDigit;
                }
            }
        }

        /// <summary>
        /// 合价小数位
        /// </summary>
        public int TotalPriceDigit
        {
            get
            {
                // Same rule as UnitDigit: the parent ration decides, otherwise the global
                // total-price setting applies.
                if (RationParent != null)
                {
                    return RationParent.TotalPriceDigit;
                }
                else
                {
                    return SystemPathConfig.TotalPriceDigit;
                }
            }
        } 

        /// <summary>
        /// Saved as the text produced by bool.ToString and read back by comparing with "True".
        /// </summary>
        private bool isCalculated;

        public bool IsCalculated
        {
            get { return isCalculated; }
            set { isCalculated = value; }
        }

        private string specification;

        public string Specification
        {
            get { return specification; }
            set { specification = value; }
        }

        #endregion

        #region ICloneable 成员
        /// <summary>
        /// 复制
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            LSMEntity entity = new LSMEntity();

            // MemberwiseClone copies fields as they are, so the copy shares the same RationParent
            // reference as the source.
            entity = this.MemberwiseClone() as LSMEntity;

            return entity;
        }

        #endregion


        #region IXmlStorage 成员
        /// <summary>
        /// 载入XML文件结点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // A missing node or attribute collection gives false with no field changed.
            if (node == null || null == node.Attributes) return false;

            Code = node.GetAttribute("编号").ToString();
            Name = node.GetAttribute("名称").ToString();
            Specification = node.GetAttribute("规格").ToString();
            Unit = node.GetAttribute("单位").ToString();
            // Price passes through the MarketPrice setter and consumption through Amount, so both
            // are rounded on load; budget price, original price, provider and remark are not read
            // here.
            MarketPrice = CommonFunctions.ToDecimal(node.GetAttribute("价格"));
            Amount = CommonFunctions.ToDecimal(node.GetAttribute("消耗量"));
            // Only the exact text "True", as written by SaveXmlStorage, sets the flag; a missing
            // attribute or any other text leaves it false.
            IsCalculated = node.GetAttribute("是否计价") != null ? node.GetAttribute("是否计价").Equals("True") : false;
           
             
            // The category text selects the type. Text matching none of the four values leaves
            // LsmType at its current value, which for a new entity is the enum's default.
            if (node.GetAttribute("类别").ToString().Equals("人工"))
            {
                LsmType = DefineEnum.LsmType.LABOR;
            }
            else if (node.GetAttribute("类别").ToString().Equals("材料"))
            {
                LsmType = DefineEnum.LsmType.STURFF;
            }
            else if (node.GetAttribute("类别").ToString().Equals("机械"))
            {
                LsmType = DefineEnum.LsmType.MACHINE;
            }
            else if (node.GetAttribute("类别").ToString().Equals("配合比"))
            {
                LsmType = DefineEnum.LsmType.MIXTURERATIO;
            }


            return true;
        }
        /// <summary>
        /// 保存XML文件节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node) return false;
            // Attribute names mirror LoadXmlStorage, so a saved node loads back into the same
            // fields.
            node.SetAttribute("编号", Code);
            node.SetAttribute("名称", Name);
            node.SetAttribute("规格", Specification);
            node.SetAttribute("单位", Unit);
            node.SetAttribute("价格",MarketPrice.ToString());
            node.SetAttribute("消耗量", Amount.ToString());
            node.SetAttribute("是否计价", IsCalculated.ToString());
            // A type outside the four handled members writes no category attribute, and such a
            // node keeps the default type when loaded.
            if (LsmType == DefineEnum.LsmType.LABOR)
            {
                node.SetAttribute("类别", "人工");
            }
            else if (LsmType == DefineEnum.LsmType.STURFF)
            {
                node.SetAttribute("类别", "材料");
            }
            else if (LsmType == DefineEnum.LsmType.MACHINE)
            {
                node.SetAttribute("类别", "机械");
            }
            else if (LsmType == DefineEnum.LsmType.MIXTURERATIO)
            {
                node.SetAttribute("类别", "配合比");
            }
            return true;
        }
        #endregion
    }
    /// <summary>
    /// 工料机集合
    /// </summary>
    public class LSMEntityLst : List<LSMEntity>
    {
        /// <summary>
        /// 供应商
        /// </summary>
        public string Provider
        {
            get 
            {
                // An empty list reports an empty string; otherwise the first entry stands for the
                // whole list.
                if (this.Count == 0) return "";
                return this[0].Provider; 
            }
            set 
            {
                // The setter writes to every entry, which keeps the first-entry getter consistent
                // with the rest.
                foreach (LSMEntity lsm in this)
                {
                    lsm.Provider = value;
                }
            }
        }
        /// <summary>
        /// 工料机编码
        /// </summary>
        public string Code
        {
            get 
            {
                if (this.Count == 0) return "";
                return this[0].Code; 
            }
        }
        /// <summary>
        /// 工料机名称
        /// </summary>
        public string Name
        {
            get 
            {
                if (this.Count == 0) return "";
                return this[0].Name; 
            }
        }
        /// <summary>
        /// 总数量
        /// </summary>
        public decimal Amount
        {
            get 
            {
                // Sums one term per entry, so entries from different rations each use their own
                // ration's amount and rates.
                decimal Amount = new decimal(0);
                VatCoefficientEntity vatCoeff = null;
                decimal stuffRate=0, machineRate = 0, laborRate = 0;
                foreach (LSMEntity lsm in this)
                {
                    vatCoeff = null;
                    // VAT coefficients apply only when the project's VAT adjustment is enabled,
                    // looked up by the ration code; if no item is found the factor is 1.
                    if (lsm.RationParent.Project.BaseInfo.VatAjust.CalcEnable)
                    {
                        vatCoeff = lsm.RationParent.Project.BaseInfo.VatAjust.GetVatItem(lsm.RationParent.Code);
                    }
                    // Example: consumption 0.5, ration amount 10, ration StuffRate 1, project
                    // StuffRateModify 1.1 and VAT StuffCoeff 0.9 give a rate of 0.99 and a
                    // material term of 0.5 × 10 × 0.99 = 4.95. Labour takes no VAT factor.
                    stuffRate = lsm.RationParent.StuffRate * StuffRateModify(lsm) * (vatCoeff==null?1:vatCoeff.StuffCoeff);
                    machineRate = lsm.RationParent.MachineRate * MachineRateModify(lsm) * (vatCoeff == null ? 1 : vatCoeff.MachineCoeff);
                    laborRate = lsm.RationParent.LaborRate * LaborRateModify(lsm);
                    switch (lsm.LsmType)
                    {
                        case Base.BaseData.DefineEnum.LsmType.STURFF:
                            // Each term is rounded to four places before it is added, so the total
                            // can differ from rounding the unrounded sum once.
                            Amount += NumberExtend.RoundAs(lsm.Amount * lsm.RationParent.Amount * stuffRate, 4);
                            break;
                        case Base.BaseData.DefineEnum.LsmType.MACHINE:
                            Amount += NumberExtend.RoundAs(lsm.Amount * lsm.RationParent.Amount * machineRate, 4);
                            break;
                        case Base.BaseData.DefineEnum.LsmType.LABOR:
                            Amount += NumberExtend.RoundAs(lsm.Amount * lsm.RationParent.Amount * laborRate, 4);
                            break;
                        default:
                           // Mix ratios and any other type use consumption times ration amount,
                           // with no rate applied.
                           Amount += NumberExtend.RoundAs(lsm.Amount * lsm.RationParent.Amount, 4);
                            break;
                    }
                }
                return Amount;
            }
        }
        /// <summary>
        /// 计算施工调差增加的用量
        /// </summary>
        /// <param name="lsm"></param>
        /// <returns></returns>
        private decimal LaborRateModify(LSMEntity lsm)
        {
            // Returns zero when the ration has no project, which makes this entry's labour rate,
            // and so its labour term, zero.
            decimal LaborRate = 0;
            if (lsm.RationParent.Project == null)
                return LaborRate;
            LaborRate = lsm.RationParent.Project.BaseInfo.LaborRateModify;
            return LaborRate;
        }
        /// <summary>
        /// 计算施工调差增加的用量
        /// </summary>
        /// <param name="lsm"></param>
        /// <returns></returns>
        private decimal StuffRateModify(LSMEntity lsm)
        {
            // Returns zero without a project, which zeroes the material rate for this entry.
            decimal StuffRateModify = 0;
            if (lsm.RationParent.Project == null)
                return StuffRateModify;
            StuffRateModify = lsm.RationParent.Project.BaseInfo.StuffRateModify;
            return StuffRateModify;
        }
        /// <summary>
        /// 计算施工调差增加的用量
        /// </summary>
        /// <param name="lsm"></param>
        /// <returns></returns>
        private decimal MachineRateModify(LSMEntity lsm)
        {
            // Returns zero without a project, which zeroes the machine rate for this entry.
            decimal MachineRate = 0;
            if (lsm.RationParent.Project == null)
                return MachineRate;
            MachineRate = lsm.RationParent.Project.BaseInfo.MachineRateModify;
            return MachineRate;
        }
        /// <summary>
        /// 施工预算价格
        /// </summary>
        public decimal BudgetPrice
        {
            get 
            {
                // The first entry's budget price stands for the list; an empty list gives zero.
                if (this.Count == 0) return new decimal(0);
                return this[0].BudgetPrice; 
            }
        }
        /// <summary>
        /// 施工预算合计价格
        /// </summary>
        public decimal TotalBudgetPrice
        {
            get 
            {
                // Multiplies the first entry's budget price by the summed Amount, then rounds to
                // the list's total-price digits. For example, a price of 12.5 and an Amount of
                // 4.95 give 61.875 before rounding.
                return NumberExtend.RoundAs(BudgetPrice * Amount,TotalPriceDigit);
            }
        }
        /// <summary>
        /// 市场价格
        /// </summary>
        public decimal MarketPrice
        {
            get 
            {
                if (this.Count == 0) return new decimal(0);
                return this[0].MarketPrice; 
            }
        }
        /// <summary>
        ///市场合计价格
        /// </summary>
        public decimal TotalMarketPrice
        {
            get
            {
                return NumberExtend.RoundAs(MarketPrice * Amount, TotalPriceDigit);
            }
        }
        /// <summary>
        /// 价差
        /// </summary>
        public decimal Difference
        {
            get 
            {
                // Per-unit difference between the first entry's market price and its budget price.
                return MarketPrice - BudgetPrice; 
            }
        }
        /// <summary>
        /// 总价差
        /// </summary>
        public decimal TotalDifference
        {
            get
            {
                // Subtracts the two separately rounded totals, so after rounding the result need
                // not equal Difference × Amount.
                return TotalMarketPrice - TotalBudgetPrice;
            }
        }
        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get 
            {
                if (this.Count == 0) return "";
                return this[0].Unit; 
            }
        }
        /// <summary>
        /// check if the lsm entity is the same
        /// </summary>
        /// <param name="lsm"></param>
        /// <returns></returns>
        public bool Check(LSMEntity lsm)
        {
            // Matches on code, name, unit, both prices, provider and settlement lock, each taken
            // from the first entry. Against an empty list those getters give empty strings, zero
            // prices and an unlocked state, so the candidate must match those. The candidate's
            // lock is read through its RationParent.
            if (Code == lsm.Code
                && Name == lsm.Name
                && Unit == lsm.Unit
                && BudgetPrice == lsm.BudgetPrice
                && MarketPrice == lsm.MarketPrice
                && Provider == lsm.Provider
                && IsSettlementLock == lsm.RationParent.IsSettlementLock
                )
            {
                return true;
            }
            else
                return false;
        }

        public bool IsSettlementLock
        {
            get 
            {
                // An empty list counts as unlocked; otherwise the first entry's ration decides.
                if (this.Count == 0) return false;
                return this[0].RationParent.IsSettlementLock; 
            }
        }

        /// <summary>
        /// 单价小数位
        /// </summary>
        public int UnitDigit
        {
            get
            {
                // Digits come from the first entry, which defers to its ration, and otherwise from
                // the global setting.
                if (this.Count > 0)
                {
                    return this[0].UnitDigit;
                }
                else
                {
                    return SystemPathConfig.UnitDigit;
                }
            }
        }

        /// <summary>
        /// 合价小数位
        /// </summary>
        public int TotalPriceDigit
        {
            get
            {
                if (this.Count > 0)
                {
                    // Follows the same first-entry rule as UnitDigit, for total-price digits.
                    return this[0].TotalPriceDigit;
                }
                else
                {
                    return SystemPathConfig.TotalPriceDigit;
                }
            }
        }
    }
}
