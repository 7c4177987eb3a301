/*
 * Holds one name/value pair stored in the 特征项 and 特征值 attributes of an XML node. Loading fails on
 * a null node or a node without attributes, and saving fails on a null node; otherwise both fields
 * are overwritten or written as they are. Clone is a MemberwiseClone, and because both fields are
 * strings the copy shares the same immutable values.
 */
using System;
using Data.DataAccess;
using Base.BaseData;

namespace Model.ResourceModel
{
    public class ResBillCharacterItemEntity : XmlStorageBase, ICloneable
    {
        private string m_characterName = "";
        public string CharacterName
        {
            get { return m_characterName; }
            set { m_characterName = value; }
        }

        private string m_characterValue = "";
        public string CharacterValue
        {
            get { return m_characterValue; }
            set { m_characterValue = value; }
        }

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (node == null || null == node.Attributes)
                return false;
            m_characterName = node.GetAttribute("特征项");
            m_characterValue = node.GetAttribute("特征值");
            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
                return false;
            node.SetAttribute("特征项", m_characterName);
            node.SetAttribute("特征值", m_characterValue);
            return true;
        }

        #region ICloneable 成员

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
