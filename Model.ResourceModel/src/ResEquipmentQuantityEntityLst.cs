/*
 * Treats a list of equipment entities as one merged row. Each property getter returns the first
 * element's value, or "", 0 or false for an empty list, and each setter writes the value to every
 * element. Check compares another entity with these first-element values on nine fields to decide
 * whether it matches the group, and TotalPriceDigit falls back to a system setting when the list
 * is empty.
 */
using System.Collections.Generic;
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;

namespace Model.ResourceModel
{
    /// <summary>
    /// 设备工程量实体列表
    /// </summary>
    public class ResEquipmentQuantityEntityLst : List<ResEquipmentQuantityEntity>
    {
        /// <summary>
        /// Defaults to true; no code in this class reads or changes it.
        /// </summary>
        public bool Selected = true;

        /// <summary>
        /// 供应类型
        /// </summary>
        public string Provider
        {
            get
            {
                // An empty list returns "" instead of indexing; otherwise the first element stands
                // for the whole group.
                if (Count == 0)
                    return "";
               else
                    return this[0].Provider;

            }
            set
            {
                 // Each element's own Provider setter normalises the value, so a value containing
                 // neither supply keyword leaves every element's provider unchanged.
                 foreach ( ResEquipmentQuantityEntity  sub in this)
              {
                        sub.Provider = value;
                 }
            }
        }

        /// <summary>
        /// 编号
        /// </summary>
        public string Code
        {
            // Same first-element pattern as Provider; setting Code on an empty list does nothing,
            // and reading it afterwards still gives "".
            get { if (Count == 0) return ""; else return this[0].Code; }
            set
            {
                 foreach ( ResEquipmentQuantityEntity  sub in this)
              {
                                    sub.Code = value;
                 }
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { if (Count == 0) return ""; else return this[0].Name; }
           set
            {
                 foreach ( ResEquipmentQuantityEntity  sub in this)
              {
                                    sub.Name = value;
                 }
            }
        }

        /// <summary>
        /// 规格
        /// </summary>
        public string Specification
        {
            get { if (Count == 0) return ""; else return this[0].Specification; }
            set
            {
                 foreach ( ResEquipmentQuantityEntity  sub in this)
              {
                                    sub.Specification = value;
                 }
            }
        }

        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get { if (Count == 0) return ""; else return this[0].Unit; }
            set
            {
                 foreach ( ResEquipmentQuantityEntity  sub in this)
              {
                                    sub.Unit = value;
                 }
            }
        }

        /// <summary>
        /// 市场价格
        /// </summary>
        public decimal EquipmentMarketPrice
        {
            // Reads the first element's already-rounded price. Writing goes through each element's
            // setter, which also sets that element's NeedCalc.
            get { if (Count == 0) return 0; else return this[0].EquipmentMarketPrice; }
            set
            {
                 foreach ( ResEquipmentQuantityEntity  sub in this)
              {
                                    sub.EquipmentMarketPrice = value;
                 }
           }
        }


        /// <summary>
        /// 设备运输运杂费率
        /// </summary>
        public decimal EquipmentTransportMixRate
        {
            // The rate read here is already rounded to two decimals by the element getter.
            get { if (Count == 0) return 0; else return this[0].EquipmentTransportMixRate; }
            set
            {
                foreach (ResEquipmentQuantityEntity sub in this)
                {
                    sub.EquipmentTransportMixRate = value;
                }
            }
        }

        /// <summary>
        /// 设备安保费
        /// </summary>
        public bool IsEquipmentSafeKeepingFee
        {
            // An empty list yields false, the same as the entity field's default.
            get { if (Count == 0) return false; else return this[0].IsEquipmentSafeKeepingFee; }
             set
            {
                foreach (ResEquipmentQuantityEntity sub in this)
                {
                    sub.IsEquipmentSafeKeepingFee = value;
                }
            }
        }
        /// <summary>
        /// 招标级别
        /// </summary>
        public string Tenderlevel
        {
            get { if (Count == 0) return ""; else return this[0].Tenderlevel; }
            set
            {
                foreach (ResEquipmentQuantityEntity sub in this)
                {
                    sub.Tenderlevel = value;
                }
            }
        }

        /// <summary>
        /// 检验供应类型、编号、名称、规格、单位、市场价、运杂费率、安保费和招标级别是否相同
        /// </summary>
        /// <param name="equipment"></param>
        /// <returns></returns>
        public  bool Check(ResEquipmentQuantityEntity  equipment)
        {
             // Compares against the first element's values, so for an empty list the reference
             // values are "", 0 and false. Prices and rates are compared through their rounding
             // getters, so values that differ only beyond the rounded digits count as equal.
             if (Provider==equipment.Provider
                && Code==equipment.Code
                && Name==equipment.Name
                && Specification==equipment.Specification
                && Unit ==equipment.Unit
                && EquipmentMarketPrice==equipment.EquipmentMarketPrice
                && EquipmentTransportMixRate==equipment.EquipmentTransportMixRate
                  && IsEquipmentSafeKeepingFee == equipment.IsEquipmentSafeKeepingFee
                  && Tenderlevel == equipment.Tenderlevel
                  )
            {
                return true;
            }
            else
                return false;

        }
        /// <summary>
        /// 合价金额小数位数
        /// </summary>
        public int TotalPriceDigit
        {
            get
            {
                // With no elements, the digit count comes from SystemPathConfig.TotalPriceDigit
                // instead of an entity.
                if (Count > 0)
                {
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
