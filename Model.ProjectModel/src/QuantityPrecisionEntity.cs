/*
 * Precision settings for one unit: its trimmed name and the number of decimals for amounts and for
 * loss amounts. Each instance reads and writes one QuantityPrecision element with three
 * attributes, and ProjectPrecisionEntity keeps instances keyed by UnitName.
 */
using System;

using Base.BaseSetting;
using Base.BaseData;
using DataAccess = Data.DataAccess;

namespace Model.ProjectModel
{
    public class QuantityPrecisionEntity : XmlStorageBase, ICloneable
    {
        #region 属性
        /// <summary>
        /// 单位的名称，设置的时候去除首尾空格
        /// </summary>
        public string UnitName
        {
            get { return m_unitName; }
            // Trimming makes " m " and "m" the same key in ProjectPrecisionEntity. A null value
            // throws NullReferenceException here.
            set { m_unitName = value.Trim(); }
        }
        /// <summary>
        /// 数量精度
        /// </summary>
        public int AmountPrecision
        {
            get { return m_amoutPrecision; }
            set { m_amoutPrecision = value; }
        }
        /// <summary>
        /// 损耗量精度
        /// </summary>
        public int UllagePrecision
        {
            get { return m_ullagePrecision; }
            set { m_ullagePrecision = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The defaults give a placeholder name and zero decimals; LoadXmlStorage overwrites all
        /// three.
        /// </summary>
        public QuantityPrecisionEntity(string unitName="<单位名称>", int amoutPrecision=0, int ullagePrecision=0)
        {
            UnitName = unitName;
            AmountPrecision = amoutPrecision;
            UllagePrecision = ullagePrecision;
        }
        #endregion

        #region ICloneable
        public Object Clone()
        {
            // A shallow copy is enough because the fields are a string and two ints.
            return this.MemberwiseClone() as QuantityPrecisionEntity;
        }
        #endregion


        #region XmlStorageBase
        public override bool LoadXmlStorage(DataAccess.XmlNodeExtend node)
        {
            UnitName = node.GetAttribute("单位名称");
            AmountPrecision = node.GetAttribute("数量精度").ToInt();
            UllagePrecision = node.GetAttribute("损耗量精度").ToInt();
            return true;
        }

        /// <summary>
        /// Appends a new child to node rather than writing into node itself, so callers pass the
        /// parent.
        /// </summary>
        public override bool SaveXmlStorage(DataAccess.XmlNodeExtend node)
        {
            DataAccess.XmlNodeExtend tmpNode = new DataAccess.XmlNodeExtend();
            tmpNode.Name = "QuantityPrecision";
            tmpNode.SetAttribute("单位名称", UnitName);
            tmpNode.SetAttribute("数量精度", AmountPrecision.ToString());
            tmpNode.SetAttribute("损耗量精度", UllagePrecision.ToString());
            node.AddChild(tmpNode);
            return true;
        }
        #endregion

        #region 私有信息
        private string m_unitName;
        private int m_amoutPrecision;
        private int m_ullagePrecision;
        #endregion
    }
}
