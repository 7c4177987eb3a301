/*
 * Holds four decimal fee amounts on top of the Code and Key members inherited from
 * CommonFeeEntity, and moves them to and from attributes of an XmlNodeExtend node. The properties
 * pass values straight through with no rounding. LoadXmlStorage and SaveXmlStorage use the same
 * attribute names, so a saved node loads back into the same members. Clear zeroes the amounts and
 * Clone makes a memberwise copy.
 */
using System;
using Data.DataAccess;
using Base.BaseSetting;
namespace Model.CommonModel  
{
    /// <summary>
    /// 典型预算书的费用实体
    /// </summary>
    public class TypicalTotalFeeEntity : CommonFeeEntity, ICloneable
    {
        decimal m_equipmentFee;//设备购置费
        decimal m_buildFee;//建筑安装费
        decimal m_installFee;//安拆工程费
        decimal m_TotalFee;//指标总费用
        /// <summary>
        /// 设备购置费
        /// </summary>
        public decimal EquipmentFee
        {
            get { return m_equipmentFee; }
            set { m_equipmentFee = value; }
        }
        /// <summary>
        /// 建筑安装费
        /// </summary>
        public decimal BuildFee
        {
            get { return m_buildFee; }
            set { m_buildFee = value; }
        }
        /// <summary>
        /// 安拆工程费
        /// </summary>
        public decimal InstallFee
        {
            get { return m_installFee; }
            set { m_installFee = value; }
        }
        /// <summary>
        /// 指标总费用
        /// </summary>
        public decimal TotalFee
        {
            get { return m_TotalFee; }
            set { m_TotalFee = value; }
        }
        /// <summary>
        /// 清空
        /// </summary>
        public void Clear()
        {
            // Only the four amounts are set to 0. Code and Key keep their values.
            BuildFee = EquipmentFee = InstallFee = TotalFee = 0;
        }
        #region XML
        /// <summary>
        /// 加载XML数据
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool LoadXmlStorage(XmlNodeExtend node)
        {
            // node is dereferenced at once with no null check, so it must not be null. The amounts
            // go through StringExtend.ToDecimal, while Code and Key take the attribute text
            // directly.
            EquipmentFee = StringExtend.ToDecimal(node.GetAttribute("EquipmentFee"));
            TotalFee = StringExtend.ToDecimal(node.GetAttribute("TotalFee"));
            BuildFee = StringExtend.ToDecimal(node.GetAttribute("BuildFee"));
            InstallFee = StringExtend.ToDecimal(node.GetAttribute("InstallFee"));
            Code = node.GetAttribute("Code");
            Key = node.GetAttribute("Key");
            return true;
        }
        /// <summary>
        /// 存储XML数据
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool SaveXmlStorage(XmlNodeExtend node)
        {
            node.SetAttribute("EquipmentFee", EquipmentFee.ToString());
            node.SetAttribute("TotalFee", TotalFee.ToString());
            node.SetAttribute("BuildFee", BuildFee.ToString());
            node.SetAttribute("InstallFee", InstallFee.ToString());
            node.SetAttribute("Code", Code);
            node.SetAttribute("Key", Key.ToString());
            return true;
        }
        #endregion

        #region ICloneable 成员

        /// <summary>
        /// MemberwiseClone copies the four decimals by value. Any inherited member of reference
        /// type stays shared between the copy and the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        #endregion
    }
}
