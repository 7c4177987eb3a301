/*
 * Treats a list of material quantity entries as one material. Every property reads its value from
 * the first entry and writes to every entry, so all entries stay in step. An empty list reads as
 * "", 0 or false, and its setters store nothing. Check compares a candidate material with these
 * first-entry values over sixteen fields to decide whether it belongs in this group. MarketPrice,
 * Weight and PackRate are rounded to SystemPathConfig.UnitDigit as they are written.
 */
using System;
using System.Collections.Generic;
using Model.CommonModel;
using Base.BaseSetting;

namespace Model.ResourceModel
{
    public class ResMaterialQuantityEntityLst : List<ResMaterialQuantityEntity>
    {
        /// <summary>
        /// Starts as true for every new list.
        /// </summary>
        public bool Selected = true;
        #region 属性

        //数据提供者
        public string Provider
        {
            get
            {
                // Each getter follows this pattern: an empty list gives a default, otherwise the
                // first entry is read. Entries that differ from the first one are not visible
                // through these properties.
                if (this.Count == 0)
                    return "";
                else
                    return this[0].Provider;
            }
            set
            {
                // Each setter follows this pattern: the value goes to every current entry. Entries
                // added later keep their own values until the property is set again.
                foreach (ResMaterialQuantityEntity item in this)
                    item.Provider = value;
            }
        }

        //数据提供税金
        public string Tax
        {
            get
            {
                if (this.Count == 0)
                    return "";
                else
                    return this[0].Tax;
            }
            set
            {
                foreach (ResMaterialQuantityEntity item in this)
                    item.Tax = value;
            }
        }

        //编码
        public string Code
        {
            get
            {
                if (this.Count == 0)
                    return "";
                else
                    return this[0].Code;
            }
            set
            {
                foreach (ResMaterialQuantityEntity item in this)
                    item.Code = value;
            }
        }
        //名称
        public string Name
        {
            get
            {
                if (this.Count == 0)
                    return "";
                else
                    return this[0].Name;
            }
            set
            {
                foreach (ResMaterialQuantityEntity item in this)
                    item.Name = value;
            }
        }
        //规格型号
        public string Specification
        {
            get
            {
                if (this.Count == 0)
                    return "";
                else
                    return this[0].Specification;
            }
            set
            {
                foreach (ResMaterialQuantityEntity item in this)
                    item.Specification = value;
            }
        }

        //计量单位
        public string Unit
        {
            get
            {
                if (this.Count == 0)
                    return "";
                else
                    return this[0].Unit;
            }
            set
            {
                foreach (ResMaterialQuantityEntity item in this)
                    item.Unit = value;
            }
        }

        //市场价
        public decimal MarketPrice
        {
            get
            {
                if (this.Count == 0)
                    return 0;
                else
                    return this[0].MarketPrice;
            }
            set
            {
                foreach (ResMaterialQuantityEntity item in this)
                    item.MarketPrice = value.RoundAs(SystemPathConfig.UnitDigit);
            }
        }

        //损耗率
        public decimal UllageRate
        {
            get
            {
                if (this.Count == 0)
                    return 0;
                else
                    return this[0].UllageRate;
            }
            set
            {
                // Unlike price, weight and pack rate, the loss rate is stored without rounding.
                foreach (ResMaterialQuantityEntity item in this)
                    item.UllageRate = value;
            }
        }


        //运输方式
        public string TransportType
        {
            get
            {
                if (this.Count == 0)
                    return "";
                else
                    return this[0].TransportType;
            }
            set
            {
                foreach (ResMaterialQuantityEntity item in this)
                    item.TransportType = value;
            }
        }

        //质量
        public decimal Weight
        {
            get
            {
                if (this.Count == 0)
                    return 0;
                else
                    return this[0].Weight;
            }
            set
            {
                foreach (ResMaterialQuantityEntity item in this)
                    item.Weight =value.RoundAs(SystemPathConfig.UnitDigit);
            }
        }

        //是否计算运费
        public bool IsTranPort
        {
            get
            {
                if (this.Count == 0)
                    return false;
                else
                    return this[0].IsTranPort;
            }
            set
            {
                foreach (ResMaterialQuantityEntity item in this)
                    item.IsTranPort = value;
            }
        }
        //是否计算采购及保管费
        public bool IsCalculateCustodyFee
        {
            get
            {
                if (this.Count == 0)
                    return false;
                else
                    return this[0].IsCalculateCustodyFee;
            }
            set
            {
                foreach (ResMaterialQuantityEntity item in this)
                    item.IsCalculateCustodyFee = value;
            }
        }

        //pictureID
        public string PictureID
        {
            get
            {
                if (this.Count == 0)
                    return "";
                else
                    return this[0].PictureID;
            }
            set
            {
                foreach (ResMaterialQuantityEntity item in this)
                    item.PictureID = value;
            }
        }

        //招标等级
        public string Tenderlevel
        {
            get
            {
                if (this.Count == 0)
                    return "";
                else
                    return this[0].Tenderlevel;
            }
            set
            {
                foreach (ResMaterialQuantityEntity item in this)
                    item.Tenderlevel = value;
            }
        }
        //包装系数
        public decimal PackRate
        {
            get
            {
                if (this.Count == 0)
                    return 0;
                else
                    return this[0].PackRate;
            }
            set
            {
                foreach (ResMaterialQuantityEntity item in this)
                    item.PackRate = value.RoundAs(SystemPathConfig.UnitDigit);
            }
        }
        //IsMaterialSafekeepingFee 
        //是否采购及保管费 工程设备 (Boolean) 是否采购及保管费
        public bool IsMaterialSafekeepingFee
        {
            get
            {
                if (this.Count == 0)
                    return false;
                else
                    return this[0].IsMaterialSafekeepingFee;
            }
            set
            {
                foreach (ResMaterialQuantityEntity item in this)
                    item.IsMaterialSafekeepingFee = value;
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 判断是不是同种材料
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public bool Check(ResMaterialQuantityEntity material)
        {
            // Every field is compared exactly, so two materials that differ only in the last
            // decimal of the price form separate groups. On an empty list the getters return
            // ""/0/false, so only a material holding all those defaults matches. A null material
            // throws.
            if (this.Provider==material.Provider && this.Tax==material.Tax && this.Code == material.Code
                && this.Name == material.Name && this.Specification == material.Specification
                && this.Unit == material.Unit && this.MarketPrice == material.MarketPrice && this.UllageRate == material.UllageRate
                && this.TransportType == material.TransportType && this.Weight == material.Weight && this.IsCalculateCustodyFee == material.IsCalculateCustodyFee
                && this.IsTranPort == material.IsTranPort && this.PictureID == material.PictureID && this.Tenderlevel == material.Tenderlevel && this.PackRate == material.PackRate && this.IsMaterialSafekeepingFee == material.IsMaterialSafekeepingFee)
                return true;
            else
                return false;
        }
        /// <summary>
        /// 总价格小数位
        /// </summary>
        public int TotalPriceDigit
        {
            get
            {
                // The first entry's digit count takes precedence; an empty list falls back to the
                // global setting.
                if (this.Count > 0)
                {
                    return this[0].TotalPriceDigit;
                }
                return SystemPathConfig.TotalPriceDigit;
            }
        }
        #endregion
        }
}
