/*
 * Holds quantity precision settings for each unit, keyed by unit name, plus a switch that says
 * whether these settings are enabled. LoadXmlStorage reads the switch from an
 * IsQuantityPrecisionEnable child and one QuantityPrecisionEntity per QuantityPrecision child.
 * When nothing was stored, it builds a default table of 25 units instead. SaveXmlStorage writes
 * the switch node and then one node per unit under the same parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Base.BaseData;
using Base.BaseSetting;
using DataAccess = Data.DataAccess;
using Model.FeeTableModel;

namespace Model.ProjectModel
{
    public class ProjectPrecisionEntity : XmlStorageBase, ICloneable
    {
        /// <summary>
        /// 工程量精度列表
        /// </summary>
        public Dictionary<string, QuantityPrecisionEntity> PrecisionList
        {
            get
            {
                return m_precisionList;
            }
            set
            {
                m_precisionList = value;
            }
        }

        public Object Clone()
        {
            // The copy gets its own dictionary of cloned entries, so changing a precision on the
            // copy leaves this instance unchanged. The switch is copied by value.
            ProjectPrecisionEntity tmpObject = this.MemberwiseClone() as ProjectPrecisionEntity;
            tmpObject.PrecisionList = new Dictionary<string, QuantityPrecisionEntity>();
            foreach (KeyValuePair<string, QuantityPrecisionEntity> tmp in this.PrecisionList)
            {
                tmpObject.PrecisionList.Add(tmp.Key, tmp.Value.Clone() as QuantityPrecisionEntity);
            }
            return tmpObject;
        }
        public override bool LoadXmlStorage(DataAccess.XmlNodeExtend node)
        {
            // With a missing or empty node, the defaults are used and the switch is set to false.
            if (null == node || 0 == node.GetChildren().Count)
            {
                InitProjectPrecision();
            }
            else
            {
                DataAccess.XmlNodeExtend tmpNode = node.GetFirstChildByName("IsQuantityPrecisionEnable");
                // Without this child the switch keeps its current value, which is false for a new
                // instance.
                if (null != tmpNode)
                {
                    IsQuantityPrecisionEnable = tmpNode.GetAttribute("是否启用工程量精度").ToBool();
                }
                List<DataAccess.XmlNodeExtend> tmpList = node.GetChildrenByName("QuantityPrecision");
                if (tmpList.Count > 0)
                {
                    QuantityPrecisionEntity tmpEntity = null;
                    foreach (DataAccess.XmlNodeExtend tmp in tmpList)
                    {
                        tmpEntity = new QuantityPrecisionEntity();
                        if (tmpEntity.LoadXmlStorage(tmp))
                        {
                            // Entries are keyed by the trimmed UnitName. Dictionary.Add throws
                            // ArgumentException if two stored nodes share a unit name or the unit
                            // is already present.
                            PrecisionList.Add(tmpEntity.UnitName, tmpEntity);
                        }
                    }
                }
            }

            return true;
        }

        public override bool SaveXmlStorage(DataAccess.XmlNodeExtend node)
        {
            DataAccess.XmlNodeExtend tmpNode = null;
            tmpNode = new DataAccess.XmlNodeExtend();
            tmpNode.Name = "IsQuantityPrecisionEnable";
            // bool.ToString writes "True" or "False", which is read back with ToBool.
            tmpNode.SetAttribute("是否启用工程量精度", IsQuantityPrecisionEnable.ToString());
            node.AddChild(tmpNode);
            // Each entry appends its QuantityPrecision child after the switch node. LoadXmlStorage
            // finds both kinds by element name, so their order does not matter.
            foreach (KeyValuePair<string, QuantityPrecisionEntity> tmp in PrecisionList)
            {
                tmp.Value.SaveXmlStorage(node);
            }

            return true;
        }

        private void InitProjectPrecision()
        {
            IsQuantityPrecisionEnable = false;
            // Amount precision is 2 decimals for lengths, areas and volumes, 3 for 千米/km and 吨/t,
            // 2 for 千克/kg, and 0 for counted units such as 台, 套 and 组. Loss precision is 4 for
            // every unit. Chinese and Latin spellings of the same unit each get their own entry.
            PrecisionList.Add("米", new QuantityPrecisionEntity("米", 2, 4));
            PrecisionList.Add("m", new QuantityPrecisionEntity("m", 2, 4));
            PrecisionList.Add("m2", new QuantityPrecisionEntity("m2", 2, 4));
            PrecisionList.Add("m3", new QuantityPrecisionEntity("m3", 2, 4));
            PrecisionList.Add("100m", new QuantityPrecisionEntity("100m", 2, 4));
            PrecisionList.Add("100m2", new QuantityPrecisionEntity("100m2", 2, 4));
            PrecisionList.Add("100m3", new QuantityPrecisionEntity("100m3", 2, 4));
            PrecisionList.Add("千米", new QuantityPrecisionEntity("千米", 3, 4));
            PrecisionList.Add("km", new QuantityPrecisionEntity("km", 3, 4));
            PrecisionList.Add("千克", new QuantityPrecisionEntity("千克", 2, 4));
            PrecisionList.Add("kg", new QuantityPrecisionEntity("kg", 2, 4));
            PrecisionList.Add("吨", new QuantityPrecisionEntity("吨", 3, 4));
            PrecisionList.Add("t", new QuantityPrecisionEntity("t", 3, 4));
            PrecisionList.Add("台", new QuantityPrecisionEntity("台", 0, 4));
            PrecisionList.Add("只", new QuantityPrecisionEntity("只", 0, 4));
            PrecisionList.Add("套", new QuantityPrecisionEntity("套", 0, 4));
            PrecisionList.Add("个", new QuantityPrecisionEntity("个", 0, 4));
            PrecisionList.Add("件", new QuantityPrecisionEntity("件", 0, 4));
            PrecisionList.Add("根", new QuantityPrecisionEntity("根", 0, 4));
            PrecisionList.Add("组", new QuantityPrecisionEntity("组", 0, 4));
            PrecisionList.Add("基", new QuantityPrecisionEntity("基", 0, 4));
            PrecisionList.Add("块", new QuantityPrecisionEntity("块", 0, 4));
            PrecisionList.Add("面", new QuantityPrecisionEntity("面", 0, 4));
            PrecisionList.Add("座", new QuantityPrecisionEntity("座", 0, 4));
            PrecisionList.Add("系统", new QuantityPrecisionEntity("系统", 0, 4));
        }

        public bool IsQuantityPrecisionEnable = false;


        #region 私有信息
        /// <summary>
        /// 工程量精度列表
        /// </summary>
        private Dictionary<string, QuantityPrecisionEntity> m_precisionList = new Dictionary<string, QuantityPrecisionEntity>();
        #endregion
    }
}
