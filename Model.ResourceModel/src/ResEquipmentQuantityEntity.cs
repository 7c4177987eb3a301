/*
 * Holds one equipment quantity line: supply type, specification, drawing number, market price,
 * transport rate, and a total derived from price times amount. Setting EquipmentMarketPrice marks
 * the entity for recalculation, and reading TotalMarketPrice runs Calc while NeedCalc is set, so
 * the total is computed lazily. LoadXmlStorage and SaveXmlStorage map the same set of attributes
 * in both directions, and SaveXmlStorage also renames the node.
 */
using System;
using System.Linq;
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;

namespace Model.ResourceModel
{
    /// <summary>
    /// 设备工程量实体
    /// </summary>
    public class ResEquipmentQuantityEntity : ResQuantityBaseEntity
    {
        private string m_provider = "";
        /// <summary>
        /// 供应类型
        /// </summary>
        public string Provider
        {
            get { return m_provider; }
            // Values are normalised: any text containing "甲供" is stored as exactly "甲供", and
            // likewise for "乙供". A value containing neither leaves the previous provider in place.
            // Example: "甲供材料" is stored as "甲供".
            set
            {
                if (value.Contains("甲供"))
                    m_provider = "甲供";
                else if (value.Contains("乙供"))
                    m_provider = "乙供";
           }
        }

        /// <summary>
        /// 图号
        /// </summary>
        public string PictureID = "";
        /// <summary>
        /// 规格
        /// </summary>
        public string Specification = "";

        private decimal m_marketPrice = 0;
        /// <summary>
        /// 市场价
        /// </summary>
        public decimal EquipmentMarketPrice
        {
            // The stored price stays unrounded, and only reads round it to ScaleTotal digits, so
            // CalcQuantity, Check and SaveXmlStorage all see the rounded value.
            get { return m_marketPrice.RoundAs(ResQuantityBaseEntity.ScaleTotal); }
            // Any price change sets NeedCalc, so the next read of TotalMarketPrice recomputes the
            // total.
            set { NeedCalc = true; m_marketPrice = value; }
        }

        private decimal m_equipmentTransportMixRate=0;

        /// <summary>
        /// 设备运杂费率
        /// </summary>
        public decimal EquipmentTransportMixRate
        {
            // Rounded to two decimals on read; a stored 6.456 reads as 6.46.
            get { return m_equipmentTransportMixRate.RoundAs(2); }
            set { m_equipmentTransportMixRate = value; }
        }

        private decimal m_totalMarketPrice = 0;
        /// <summary>
        /// 合价
        /// </summary>
        public decimal TotalMarketPrice
        {
            get
            {
                // A pending recalculation runs on read, and the stored result is then rounded to
                // TotalPriceDigit.
                if (NeedCalc)
                    Calc();
                return m_totalMarketPrice.RoundAs(TotalPriceDigit);
            }
            set { m_totalMarketPrice = value; }
        }

        /// <summary>
        /// 设备安保费
        /// </summary>
        public bool IsEquipmentSafeKeepingFee = false;

        /// <summary>
        /// 设置工程量类型
        /// </summary>
        /// <returns></returns>
        public override Base.BaseData.DefineEnum.QuantityType GetQuantityType()
        {
            return DefineEnum.QuantityType.EQUIPMENT;
        }

        /// <summary>
        /// 价格名称(定价文件 价格中使用)
        /// </summary>
        public string PriceName = "";
        /// <summary>
        /// 计算工程量
        /// </summary>
        /// <returns></returns>
        protected override bool CalcQuantity()
        {
            // Multiplies the already-rounded market price by Amount. Example: a price of 12.5 and
            // an Amount of 4 give 50.
            TotalMarketPrice = EquipmentMarketPrice*Amount;
            return true;
        }

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // The unit flag and the parent-amount flag are overwritten only when their attributes
            // are non-empty; otherwise the current values stay.
            if ("" != node.GetAttribute("是否除单位"))
            {
                DevUnit = StringExtend.ToBool(node.GetAttribute("是否除单位"));
            }
             
            Code = node.GetAttribute("编号");
            Name = node.GetAttribute("名称");
            FormulaForSave = node.GetAttribute("计算公式");
            Unit = node.GetAttribute("单位");
            BelongCatalog = node.GetAttribute("所属项目划分");
            Amount = StringExtend.ToDecimal(node.GetAttribute("工程量"));

            if ("" != node.GetAttribute("是否乘上级数量"))
            {
                UseParentAmount = StringExtend.ToBool(node.GetAttribute("是否乘上级数量"));
            }
            // Assigning the price through its setter sets NeedCalc, so the first later read of the
            // total uses the loaded price and amount.
            EquipmentMarketPrice = StringExtend.ToDecimal(node.GetAttribute("市场价"));

            // Goes through the Provider setter, so the stored text is normalised, and an empty
            // attribute keeps the current provider.
            Provider = node.GetAttribute("供应类型");
            EquipmentTransportMixRate = StringExtend.ToDecimal(node.GetAttribute("运杂费率"));
            Specification = node.GetAttribute("规格");
            PictureID = node.GetAttribute("图号");
            PriceName = node.GetAttribute("价格名称");

            Tenderlevel = node.GetAttribute("招标级别");
            return true;
        }

        /// <summary>
        /// 保存数据到XML中
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Renames the node to EQUIPMENT_ITEM whatever name the caller gave it. Prices and the
            // rate are written through their rounding getters.
            node.Name = "EQUIPMENT_ITEM";
            node.SetAttribute("是否除单位", DevUnit.ToString());
            node.SetAttribute("编号", Code);
            node.SetAttribute("名称", Name);
            node.SetAttribute("计算公式", FormulaForSave);
            node.SetAttribute("单位", Unit);
            node.SetAttribute("所属项目划分", BelongCatalog);
            node.SetAttribute("工程量", Amount.ToString());
            node.SetAttribute("是否乘上级数量", UseParentAmount.ToString());
            node.SetAttribute("市场价", EquipmentMarketPrice.ToString());

            node.SetAttribute("供应类型", Provider);
            node.SetAttribute("运杂费率", EquipmentTransportMixRate.ToString());
            node.SetAttribute("规格", Specification);
            node.SetAttribute("图号", PictureID);
            node.SetAttribute("价格名称", PriceName);
             
            node.SetAttribute("招标级别", Tenderlevel);
            return true;
        }
    }
}
