/*
 * Describes one material line of a quantity list: its price, unit weight, loss rate, supply type
 * and tax and fee flags, plus totals derived from them. Setting MarketPrice raises NeedCalc, and
 * reading TotalMarketPrice runs the base Calc while that flag is set. CalcQuantity fills the
 * market total, the total weight and the three loss-fee fields from MarketPrice, Amount, Weight
 * and UllageRate. LoadXmlStorage and SaveXmlStorage map the same fields to XML node attributes,
 * and the attribute names must be spelled the same on both sides for a round trip to work.
 */
using System;
using Data.DataAccess;
using Base.BaseData;
using Base.BaseSetting;

namespace Model.ResourceModel
{
    public class ResMaterialQuantityEntity : ResQuantityBaseEntity
    {
        /// <summary>
        /// 指导规格
        /// </summary>
        public string Specification = "";

        /// <summary>
        /// 图纸编号
        /// </summary>
        public string PictureID = "";

        /// <summary>
        /// 市场价
        /// </summary>
        private decimal m_marketPrice = 0;
        public decimal MarketPrice
        {
            // The price is stored unrounded, and every read rounds it to the shared ScaleTotal
            // digits, so CalcQuantity also works with the rounded price.
            get { return Base.BaseSetting.NumberExtend.RoundAs(m_marketPrice, ResQuantityBaseEntity.ScaleTotal); }
            // Of the setters in this class, only this one raises NeedCalc; changing Weight or
            // UllageRate does not mark the entry for recalculation.
            set { NeedCalc = true; m_marketPrice = value; }
        }

        private decimal m_totalMarketPrice = 0;
        public decimal TotalMarketPrice
        {
            get
            {
                // The total is recalculated lazily: if the price changed since the last
                // calculation, Calc runs first, and the cached total is then returned rounded to
                // TotalPriceDigit.
                if (NeedCalc)
                {
                    Calc();
                }
                return Base.BaseSetting.NumberExtend.RoundAs(m_totalMarketPrice, TotalPriceDigit);
            }
            // Stores the cached total directly and leaves NeedCalc untouched; CalcQuantity writes
            // its result through this setter.
            set { m_totalMarketPrice = value; }
        }

        /// <summary>
        /// 是否计算配送费
        /// </summary>
        public bool IsTranPort = false;

        /// <summary>
        /// 单重
        /// </summary>
        private decimal m_weight = 0;
        public decimal Weight
        {
            get { return Base.BaseSetting.NumberExtend.RoundAs(m_weight, ResQuantityBaseEntity.ScaleTotal); }
            set { m_weight = value; }
        }

        /// <summary>
        /// 总量
        /// </summary>
        public decimal TotalWeight { get; set; }

        /// <summary>
        /// 损耗费:市场价*损耗率
        /// </summary>
        public decimal UllageFee { get; set; }

        /// <summary>
        /// 总损耗费：损耗费*数量
        /// </summary>
        public decimal TotalMaterialUllageFee { get; set; }

        /// <summary>
        /// 总价：市场价总价+总损耗费
        /// </summary>
        public decimal TotalMaterialFee { get; set; }

        /// <summary>
        /// 损耗率
        /// </summary>
        private decimal m_ullageRate = 0;
        public decimal UllageRate
        {
            // The rate is read back at two decimal places. It is a percentage, so a value of 2
            // means 2% in CalcQuantity.
            get { return Base.BaseSetting.NumberExtend.RoundAs(m_ullageRate, 2); }
            set { m_ullageRate = value; }
        }

        /// <summary>
        /// 供应类型
        /// </summary>
        private string m_provider = "";

        public string Provider
        {
            get { return m_provider; }
            set
            {
                // Reduces free text to one of two supply keywords by substring match, and the
                // first keyword wins if both appear. A value containing neither keyword leaves the
                // previous value unchanged, and a null value throws when Contains is called.
                if (value.Contains("甲供"))
                {
                    m_provider = "甲供";
                }
                else if (value.Contains("乙供"))
                {
                    m_provider = "乙供";
                }
            }
        }

        /// <summary>
        /// 运输类型
        /// </summary>
        private string m_transportTypeKId = "";

        public string TransportType
        {
            get { return m_transportTypeKId; }
            set { m_transportTypeKId = value; }
        }

        /// <summary>
        /// 包装系数
        /// </summary>
        private decimal m_packRate = 0;

        public decimal PackRate
        {
            // The pack rate is stored as given and rounded to two decimals only when read.
            get { return Base.BaseSetting.NumberExtend.RoundAs(m_packRate, 2); }
            set { m_packRate = value; }
        }

        /// <summary>
        /// 是否计税
        /// </summary>
        public bool TaxType = true;

        public string Tax
        {
            get
            {
                // Exposes the tax flag as text: only a false flag produces the marker string, and
                // the setter turns exactly that string back into false, so the pair round-trips.
                if (!TaxType)
                {
                    return "不计税";
                }
                return "";
            }
            set
            {
                // The comparison is exact and case-sensitive. An empty string, or any other text,
                // turns taxation back on.
                if (value.Equals("不计税"))
                {
                    TaxType = false;
                }
                else
                {
                    TaxType = true;
                }
            }
        }

        /// <summary>
        /// 是否采保
        /// </summary>
        public bool IsCalculateCustodyFee = false;

        /// <summary>
        /// 是否计算采保费
        /// </summary>
        public bool IsMaterialSafekeepingFee = false;

        /// <summary>
        /// 价格名称
        /// </summary>
        public string PriceName = "";

        public ResMaterialQuantityEntity()
        {
        }

        public override Base.BaseData.DefineEnum.QuantityType GetQuantityType()
        {
            return Base.BaseData.DefineEnum.QuantityType.MATERIAL;
        }

        /// <summary>
        /// Worked example: with price 100 and amount 3, the market total is 100 × 3 = 300, rounded
        /// to TotalPriceDigit.
        /// </summary>
        protected override bool CalcQuantity()
        {
            this.TotalMarketPrice = Base.BaseSetting.NumberExtend.RoundAs(this.MarketPrice * this.Amount, TotalPriceDigit);
            // Loss is applied as a percentage uplift on weight: a unit weight of 5, amount 3 and
            // rate 2 give 5 × 3 × 1.02 = 15.3.
            this.TotalWeight = Weight * Amount * (1 + this.UllageRate / 100);
            // With price 100 and rate 2, the unit loss fee is 100 × 2 / 100 = 2. With amount 3,
            // the total loss fee is 6 and the total material fee is 300 + 6 = 306.
            this.UllageFee = this.MarketPrice * this.UllageRate / 100;

            this.TotalMaterialUllageFee = this.UllageFee * this.Amount;
            // TotalMarketPrice is read back through its getter, so the sum uses the value rounded
            // to TotalPriceDigit.
            this.TotalMaterialFee = this.TotalMarketPrice + this.TotalMaterialUllageFee;

            return true;
        }

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            this.Code = node.GetAttribute("编号");
            this.Name = node.GetAttribute("名称");
            this.FormulaForSave = node.GetAttribute("计算公式");
            this.Unit = node.GetAttribute("单位");
            this.BelongCatalog = node.GetAttribute("所属项目划分");
            this.Amount = node.GetAttribute("工程量").ToDecimal();

            // These two flags are assigned only when their attribute is non-empty, so an absent
            // attribute keeps the current value instead of resetting it.
            if ("" != node.GetAttribute("是否乘上级数量"))
            {
                UseParentAmount = node.GetAttribute("是否乘上级数量").ToBool();
            }
            if ("" != node.GetAttribute("是否除单位"))
            {
                DevUnit = node.GetAttribute("是否除单位").ToBool();
            }

            // Loading goes through the MarketPrice setter, so it marks the entry for
            // recalculation.
            this.MarketPrice = node.GetAttribute("市场价").ToDecimal();
            // Loading goes through the Provider setter, so only one of the two supply keywords
            // survives from the stored text.
            Provider = node.GetAttribute("供应类型");
            Specification = node.GetAttribute("规格");
            PictureID = node.GetAttribute("图号");
            this.Weight = node.GetAttribute("单重").ToDecimal();
            TaxType = node.GetAttribute("是否计税").ToBool();
            // The transport id is trimmed on load but written back untrimmed on save.
            this.m_transportTypeKId = node.GetAttribute("运输类型ID").Trim();
            this.PackRate = node.GetAttribute("材料包装系数").ToDecimal();
            this.UllageRate = node.GetAttribute("损耗率").ToDecimal();

            IsCalculateCustodyFee = node.GetAttribute("是否计算采保费").ToBool();
            IsTranPort = node.GetAttribute("是否计算配送费").ToBool();
            PriceName = node.GetAttribute("价格名称");
            Tenderlevel = node.GetAttribute("招标级别");
            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Renames the target node, so every saved material item gets the same element name
            // whatever name the caller passed in.
            node.Name = "METERIAL_ITEM";

            // If the node already carries this flag, its value is copied into DevUnit first, so
            // the node's existing setting is the one written back.
            if ("" != node.GetAttribute("是否除单位"))
            {
                DevUnit = node.GetAttribute("是否除单位").ToBool();
            }
            node.SetAttribute("是否除单位", DevUnit.ToString());
            node.SetAttribute("编号", Code);
            node.SetAttribute("名称", Name);
            node.SetAttribute("计算公式", FormulaForSave);
            node.SetAttribute("单位", Unit);
            node.SetAttribute("所属项目划分", BelongCatalog);
            node.SetAttribute("工程量", this.Amount.ToString());
            node.SetAttribute("是否乘上级数量", this.UseParentAmount.ToString());
            // The rounded property values are written, so precision beyond ScaleTotal, or beyond
            // two decimals for the rates, is lost across a save and load.
            node.SetAttribute("市场价", this.MarketPrice.ToString());
            node.SetAttribute("供应类型", Provider);
            node.SetAttribute("规格", Specification);
            node.SetAttribute("图号", PictureID);
            node.SetAttribute("单重", this.Weight.ToString());
            // Booleans are written with ToString and read back with ToBool in LoadXmlStorage.
            node.SetAttribute("是否计税", TaxType.ToString());
            node.SetAttribute("运输类型ID", this.m_transportTypeKId);
            node.SetAttribute("材料包装系数", this.PackRate.ToString());
            node.SetAttribute("损耗率", this.UllageRate.ToString());
            node.SetAttribute("是否计算采保费", this.IsCalculateCustodyFee.ToString());
            node.SetAttribute("是否计算配送费", this.IsTranPort.ToString());
            node.SetAttribute("价格名称", this.PriceName);
            node.SetAttribute("招标级别", Tenderlevel);
            return true;
        }
    }
}
