/*
 * Groups EquipmentEntity items so they can be handled as one. Most properties read the first item
 * and write the value to every item, while Amount sums all items and TotalMarketPrice multiplies
 * that sum by the shared market price. Check tests whether a single equipment matches the group on
 * its shared values, and CheckRemark compares remarks separately. IsOutOfRange compares the
 * group's market price with MarketPriceInLib, which is set from outside. On an empty list the
 * readers return empty strings, zero or false, and the rounding digits fall back to
 * SystemPathConfig.
 */
using System;
using System.Collections.Generic;
using Base.BaseSetting;
using Base.BaseData;
using Base.BaseInterface;

namespace Model.ProjectModel
{
    public class EquipmentEntityLst : List<EquipmentEntity>
    {
        public bool Selected = true;

        /// <summary>
        /// Library price that IsOutOfRange compares with EquMarketPrice; it is not derived from the
        /// items.
        /// </summary>
        private decimal m_marketPriceInLib = 0;
        //材料价格库中的价格
        public string PriceName = "";

        #region 属性

        /// <summary>
        /// 供应方式
        /// </summary>
        public String Provider
        {
            // Like the other shared properties, the first item stands for the whole group, and the
            // setter overwrites every item, so items that differed become equal.
            get 
            {
                if (this.Count == 0)
                    return "";

                return this[0].Provider; 
            }
            set
            {
                foreach(EquipmentEntity item in this)
                {
                    item.Provider =value;
                }
            }
        }

        /// <summary>
        /// 编码
        /// </summary>
        public String Code
        {
            get 
            {
                if (this.Count == 0)
                    return "";

                return this[0].Code; 
            }
            set
            {
                foreach (EquipmentEntity item in this)
                {
                    item.Code = value;
                }
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public String Name
        {
            get 
            {
                if (this.Count == 0)
                    return "";

                return this[0].Name; 
            }
            set
            {
                foreach (EquipmentEntity item in this)
                {
                    item.Name = value;
                }
            }
        }

        /// <summary>
        /// 规格
        /// </summary>
        public String Specification
        {
            get 
            {
                if (this.Count == 0)
                    return "";

                return this[0].Specification; 
            }
            set
            {
                foreach (EquipmentEntity item in this)
                {
                    item.Specification = value;
                }
            }
        }

        /// <summary>
        /// 单位
        /// </summary>
        public String Unit
        {
            get 
            {
                if (this.Count == 0)
                    return "";

                return this[0].Unit; 
            }
            set
            {
                foreach (EquipmentEntity item in this)
                {
                    item.Unit = value;
                }
            }
        }

        /// <summary>
        /// 工程量
        /// </summary>
        public decimal Amount
        {
            // Sum over all items; 0 for an empty list.
            get
            {
                decimal amount = 0;
                foreach (EquipmentEntity item in this)
                {
                    amount += item.Amount;
                }
                return amount;
            }
        }



        /// <summary>
        /// 市场价
        /// </summary>
        public decimal EquMarketPrice
        {
            get
            {
                if (this.Count == 0)
                    return 0;

                return this[0].EquMarketPrice;
            }
            set
            {
                foreach (EquipmentEntity item in this)
                {
                    // Each item gets the value rounded to UnitDigit, taken from the first item;
                    // 12.3456 with two unit digits becomes 12.35.
                    item.EquMarketPrice = value.RoundAs(UnitDigit);
                }
            }
        }



        /// <summary>
        ///金额
        /// </summary>
        public decimal TotalMarketPrice
        {
            get
            {
                // Multiplies the first item's price by the summed amount and rounds to
                // TotalPriceDigit: a price of 10.5 with items of 2 and 1.333 gives 34.9965, which
                // is 35.00 with two digits.
                return (EquMarketPrice * Amount).RoundAs(TotalPriceDigit);
            }
        }


        /// <summary>
        /// 设备运杂费率
        /// </summary>
        public decimal EquipmentTransportMixRate
        {
            get
            {
                if (this.Count == 0)
                    return 0;

                return this[0].EquipmentTransportMixRate;
            }
            set
            {
                foreach (EquipmentEntity item in this)
                {
                    // Rates are rounded to two decimals whatever UnitDigit is.
                    item.EquipmentTransportMixRate = value.RoundAs(2);
                }
            }
        }

        /// <summary>
        /// 卸车保管费
        /// </summary>
        public bool IsSafeKeepingFee
        {
            get
            {
                if (this.Count == 0)
                    return false;
                return this[0].IsSafeKeepingFee;
            }
            set
            {
                foreach (EquipmentEntity item in this)
                {
                    item.IsSafeKeepingFee = value;
                    //设置后重新计算数量
                    item.CalcAmount();
                }
            }
        }

        /// <summary>
        /// 是否计算设备运杂费
        /// </summary>
        public bool IsNeedTransportMix
        {
            get
            {
                if (this.Count == 0)
                    return false;

                return this[0].IsNeedTransportMix;
            }
            set
            {
                foreach (EquipmentEntity item in this)
                {
                    item.IsNeedTransportMix = value;
                    //设置后重新计算数量
                    item.CalcAmount();
                }
            }
        }

        /// <summary>
        /// 招标级别
        /// </summary>
        public string Tenderlevel
        {
            get
            {
                if (this.Count == 0)
                    return "";
                return this[0].Tenderlevel;
            }
            set
            {
                foreach (EquipmentEntity item in this)
                {
                    item.Tenderlevel = value;
                }
            }

        }

        /// <summary>
        /// 描述
        /// </summary>
        public string Remark
        {
            get
            {
                // Unlike the other readers, this returns the first non-blank remark among the
                // items; if every remark is blank the result is blank, and an empty list gives "".
                string retStr = "";
                foreach (EquipmentEntity item in this)
                {
                    retStr = item.Remark;
                    if (retStr.IsNotBlank())
                    {
                        break;
                    }
                }
                return retStr;
            }
            set
            {
                foreach (EquipmentEntity item in this)
                {
                    item.Remark = value;
                }
            }
        }
        /// <summary>
        /// 检查是否存在
        /// </summary>
        public bool Check(EquipmentEntity equipment)
        {
            // Compares the group's first-item values with the given equipment, including the
            // settlement lock and both fee flags; Amount and Remark are not compared. On an empty
            // group the comparison uses the empty defaults.
            if (Provider == equipment.Provider
                && Code == equipment.Code
                && Name == equipment.Name
                && Specification == equipment.Specification
                && Unit == equipment.Unit
                && EquMarketPrice == equipment.EquMarketPrice
                && EquipmentTransportMixRate == equipment.EquipmentTransportMixRate
                && IsSettlementLock == equipment.IsSettlementLock
                && IsSafeKeepingFee == equipment.IsSafeKeepingFee
                && IsNeedTransportMix == equipment.IsNeedTransportMix
                && Tenderlevel == equipment.Tenderlevel
                )
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 检查描述是否存在
        /// </summary>
        public bool CheckRemark(EquipmentEntity equipment)
        {
            if (Remark == equipment.Remark)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否结算
        /// </summary>
        public bool IsSettlementLock
        {
            get
            {
                if (this.Count == 0)
                    return false;

                // Read-only here: the group has no setter for the settlement lock.
                return this[0].IsSettlementLock;
            }
        }

        /// <summary>
        /// Digits come from the first item, or from the system configuration when the list is
        /// empty.
        /// </summary>
        public int UnitDigit
        {
            get 
            {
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
        /// 市场价与定额库中价格比较差值超过定义的比例
        /// </summary>
        static decimal Percent = 0;

        public bool IsOutOfRange
        {
            get
            {
                // True when either price exceeds the other by more than Percent of it; Percent
                // stays 0 in this class, so any difference counts. Library 100 and market 101 give
                // true, while equal prices give false.
                return (MarketPriceInLib > EquMarketPrice * (1 + Percent)) || (EquMarketPrice > MarketPriceInLib * (1 + Percent));
            }
        }

        public decimal MarketPriceInLib
        {
            get
            {
                return m_marketPriceInLib;
            }
            set
            {
                m_marketPriceInLib = value;
            }
        }

        #endregion
    }
}
