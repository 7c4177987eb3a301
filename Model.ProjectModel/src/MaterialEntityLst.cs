/*
 * Holds MaterialEntity objects that form a single priced row. Most properties read the first
 * element and write every element, while Amount and TotalMarketPrice add up all members. Check and
 * CheckRemark decide whether a new material may join by comparing it with the values this list
 * reports. Setters and totals round to UnitDigit or TotalPriceDigit, which come from the first
 * element or, on an empty list, from SystemPathConfig. MarketPriceInLib and PriceName are kept on
 * the list itself, and IsOutOfRange compares the row's market price with MarketPriceInLib.
 */
using System.Collections.Generic;
using System.Linq;

using Data.DataAccess;
using Base.BaseData;
using Base.BaseSetting;

namespace Model.ProjectModel
{
    /// <summary>
    /// Holds materials treated as one row. Getters read from the first element and setters write to
    /// every element, so all members must stay identical on the fields Check compares.
    /// </summary>
    public class MaterialEntityLst : List<MaterialEntity>
    {

        #region 第一个元素的常用字段
        /// <summary>
        /// 指标类型
        /// </summary>
        public string IndexType
        {
            // IndexType has no setter and Check does not compare it, so members may differ on it
            // and only the first member's value is reported.
            get
            {
                // Like every first-element getter here, an empty list gives a neutral value ("", 0
                // or false) instead of throwing, and the matching setter loops over nothing and
                // changes nothing.
                if (this.Count == 0) return "";
                return this[0].IndexType;
            }
        }


        public string Provider
        {
            get
            {
                if (this.Count == 0) return "";
                return this[0].Provider;
            }
            set
            {
                foreach (MaterialEntity en in this)
                {
                    en.Provider = value;
                }
            }
        }

        /// <summary>
        /// TaxType reads and writes each member's IsTax, and Check compares it with the incoming
        /// material's IsTax.
        /// </summary>
        public string TaxType
        {
            get
            {
                if (this.Count == 0) return "";
                return this[0].IsTax;
            }
            set
            {
                foreach (MaterialEntity en in this)
                {
                    en.IsTax = value;
                }
            }
        }

        public string Code
        {
            get
            {
                if (this.Count == 0) return "";
                return this[0].Code;
            }
            set
            {
                foreach (MaterialEntity en in this)
                {
                    en.Code = value;
                }
            }
        }
        public string Name
        {
            get
            {
                if (this.Count == 0) return "";
                return this[0].Name;
            }
            set
            {
                foreach (MaterialEntity en in this)
                {
                    en.Name = value;
                }
            }
        }
        public string Specification
        {
            get
            {
                if (this.Count == 0) return "";
                return this[0].Specification;
            }
            set
            {
                foreach (MaterialEntity en in this)
                {
                    en.Specification = value;
                }
            }
        }

        public string Unit
        {
            get
            {
                if (this.Count == 0) return "";
                return this[0].Unit;
            }
            set
            {
                foreach (MaterialEntity en in this)
                {
                    en.Unit = value;
                }
            }
        }


        /// <summary>
        /// The only quantity that is summed rather than read from the first element.
        /// </summary>
        public decimal Amount
        {
            get
            {
                // An empty list sums to 0. For example, members with amounts 3 and 4 give 7, and
                // the totals below multiply by this sum.
                decimal amount = 0;
                foreach (MaterialEntity en in this)
                {
                    amount += en.Amount;
                }
                return amount;
            }
        }

        public decimal MatMarketPrice
        {
            get
            {
                if (this.Count == 0) return 0;
                return this[0].MatMarketPrice;
            }
            set
            {
                foreach (MaterialEntity en in this)
                {
                    // Prices are rounded to the first element's unit digits, or to the system
                    // setting when the list is empty.
                    en.MatMarketPrice = value.RoundAs(UnitDigit);
                }
            }
        }

        public decimal TotalMarketPrice
        {
            get
            {
                // Each member's line total is rounded before summing, so the total can differ from
                // pricing the summed amount once. For example, with two digits, 0.333×1 twice
                // gives 0.66, not 0.67.
                return this.Sum(p => (p.MatMarketPriceNoTax * p.Amount).RoundAs(TotalPriceDigit));

            }

        }

        public decimal TotalMarketPriceWithoutCutTax
        {
            // Only the first member's price is used, because grouping keeps prices equal. For
            // example, a price of 10 and amounts 3 and 4 give 10×7 = 70 before rounding to
            // TotalPriceDigit.
            get
            {
                // Uses the price before tax deduction times the total amount, rounded once.
                return (MatMarketPrice * Amount).RoundAs(TotalPriceDigit);

            }

        }

        public decimal UllageRate
        {
            get
            {
                if (this.Count == 0) return 0;
                return this[0].UllageRate;
            }
            set
            {
                // UllageRate is rounded to a fixed two places instead of UnitDigit, so 5.678 is
                // stored as 5.68 whatever the unit setting is.
                foreach (MaterialEntity en in this)
                {
                    en.UllageRate = value.RoundAs(2);
                }
            }
        }

        public string TransportType
        {
            get
            {
                if (this.Count == 0) return "";
                return this[0].TransportType;
            }
            set
            {
                foreach (MaterialEntity en in this)
                {
                    en.TransportType = value;
                }
            }
        }

        public decimal Weight
        {
            get
            {
                if (this.Count == 0) return 0;
                return this[0].Weight;
            }
            set
            {
                // Weight is rounded to UnitDigit before it is stored, so TotalWeight multiplies an
                // already rounded weight.
                foreach (MaterialEntity en in this)
                {
                    en.Weight = value.RoundAs(UnitDigit);
                }
            }
        }

        public decimal TotalWeight
        {
            // Weight and UllageRate come from the first member and Amount is summed over all of
            // them. On an empty list Weight is 0, so the result is 0.
            get
            {
                // UllageRate is a percentage. For example, weight 2, amount 10 and rate 5 give
                // 2×10×1.05 = 21.
                return (Weight * Amount * (1 + UllageRate / 100)).RoundAs(UnitDigit) ;
            }
        }

        public decimal PackRate
        {
            get
            {
                if (this.Count == 0) return 0;
                return this[0].PackRate;
            }
            set
            {
                // PackRate, like Weight, MatMarketPrice and NoTaxRate, is rounded to UnitDigit on
                // every member it is written to.
                foreach (MaterialEntity en in this)
                {
                    en.PackRate = value.RoundAs(UnitDigit);
                }
            }
        }

        public bool IsTranPort
        {
            get
            {
                if (this.Count == 0) return false;
                return this[0].IsTranPort;
            }
            set
            {
                foreach (MaterialEntity en in this)
                {
                    en.IsTranPort = value;
                }
            }
        }

        /// <summary>
        /// 物料是否计算可经性运输材料费
        /// </summary>
        public bool IsCalculateCustodyFee
        {
            get
            {
                if (this.Count == 0) return false;
                return this[0].IsCalculateCustodyFee;
            }
            set
            {
                foreach (MaterialEntity en in this)
                {
                    en.IsCalculateCustodyFee = value;
                }
            }
        }

        public string PictureID
        {
            get
            {
                if (this.Count == 0) return "";
                return this[0].PictureID;
            }
            set
            {
                foreach (MaterialEntity en in this)
                {
                    en.PictureID = value;
                }
            }
        }

        public string Tenderlevel
        {
            get
            {
                if (this.Count == 0) return "";
                return this[0].Tenderlevel;
            }
            set
            {
                foreach (MaterialEntity en in this)
                {
                    en.Tenderlevel = value;
                }
            }
        }
        public bool IsSafeKeepingFee
        {
            get
            {
                if (this.Count == 0) return false;
                return this[0].IsSafeKeepingFee;
            }
            set
            {
                foreach (MaterialEntity en in this)
                {
                    en.IsSafeKeepingFee = value;
                }
            }
        }
        public string Remark
        {
            get
            {
                // The first non-blank remark wins, because Remark is not part of the grouping key
                // and members may differ.
                string remark = "";
                // If every remark is blank, the loop finishes holding the last member's remark,
                // which is returned as it is. Only an empty list returns the initial "".
                foreach (MaterialEntity en in this)
                {
                    remark = en.Remark;
                    if (StringExtend.IsNotBlank(remark))
                    {
                        break;
                    }
                }
                return remark;
            }
            set
            {
                // After a non-blank value is written to every member, the getter returns it from
                // the first member.
                foreach (MaterialEntity en in this)
                {
                    en.Remark = value;
                }
            }
        }

        public decimal NoTaxRate
        {
            get
            {
                if (this.Count == 0) return 0;
                return this[0].NoTaxRate;
            }
            set
            {
                // NoTaxRate is part of the grouping key in Check, so after changing it all members
                // still match one another.
                foreach (MaterialEntity en in this)
                {
                    en.NoTaxRate = value.RoundAs(UnitDigit);
                }
            }
        }

        /// <summary>
        /// 非系统字段，是否计标，默认计标
        /// </summary>
        public bool Selected = true;

        /// <summary>
        /// A material belongs to this group only if every shared field matches the first element;
        /// Remark is compared on its own in CheckRemark.
        /// </summary>
        public bool Check(MaterialEntity material)
        {
            // On an empty list each left-hand value is the neutral default, so only a material
            // whose fields equal "", 0 or false passes. IsSettlementLock takes part in the
            // comparison even though the list offers no setter for it, so a group's lock state can
            // only come from its members.
            if (this.Provider == material.Provider &&
                this.TaxType == material.IsTax &&
                this.Code == material.Code &&
                this.Name == material.Name &&
                this.Specification == material.Specification &&
                this.Unit == material.Unit &&
                this.MatMarketPrice == material.MatMarketPrice &&
                this.UllageRate == material.UllageRate &&
                this.TransportType == material.TransportType &&
                this.Weight == material.Weight &&
                this.IsCalculateCustodyFee == material.IsCalculateCustodyFee &&
                this.IsTranPort == material.IsTranPort &&
                this.IsSettlementLock == material.IsSettlementLock &&
                this.PictureID == material.PictureID &&
                this.PackRate == material.PackRate &&
                this.IsSafeKeepingFee == material.IsSafeKeepingFee &&
                this.Tenderlevel == material.Tenderlevel &&
                this.NoTaxRate == material.NoTaxRate
                )
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool CheckRemark(MaterialEntity material)
        {
            // The comparison uses the Remark getter, that is the first non-blank remark. A
            // material with a blank remark therefore fails against a group in which any member has
            // a remark.
            if (this.Remark == material.Remark)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 物料锁定关联材合并到结算书
        /// </summary>
        public bool IsSettlementLock
        {
            // Read-only here. A change to the lock state has to be made on the MaterialEntity
            // members, and Check will then split materials whose state differs.
            get
            {
                if (this.Count == 0) return false;
                return this[0].IsSettlementLock;
            }
        }



        private decimal m_marketPriceInLib = 0;
        /// <summary>
        /// 市场价(库中的价格信息) 
        /// </summary>
        public decimal MarketPriceInLib
        {
            get
            {
                // The library price lives only on the list and is not written to the members. Its
                // default of 0 means no library price, which IsOutOfRange treats as never out of
                // range.
                return m_marketPriceInLib;
            }
            set
            {
                m_marketPriceInLib = value;
            }
        }

        public int UnitDigit
        {
            get
            {
                // The first member's digits are used for rounding in every setter and total, so
                // the members are assumed to share one unit setting.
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

        public int TotalPriceDigit
        {
            get
            {
                // An empty list falls back to the system-wide total price digits, and
                // TotalMarketPriceWithoutCutTax then rounds its 0 product to that setting.
                if (this.Count > 0)
                {
                    return this[0].TotalPriceDigit;
                }
                else
                {
                    return SystemPathConfig.TotalPriceDigit;
                }
            }

        }

        /// <summary>
        /// Not saved with the materials.
        /// </summary>
        public string PriceName = "";

        /// <summary>
        /// 是否超过范围
        /// </summary>
        private static decimal Percent = 0;
        public bool IsOutOfRange
        {
            // For example, a library price of 10 with a market price of 10 gives false. A market
            // price of 9 gives true, because 10 is greater than 9.
            get
            {
                // A MarketPriceInLib of 0 (no library price) is never out of range. With Percent
                // at 0, any other price difference from the library counts as out of range.
                return !(this.MarketPriceInLib == 0)
                    &&
                    ((this.MarketPriceInLib > this.MatMarketPrice * (1 + Percent))
                    ||
                    this.MatMarketPrice > this.MarketPriceInLib * (1 + Percent));


            }
        }

        #endregion

    }
}
