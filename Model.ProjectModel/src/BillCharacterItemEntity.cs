/*
 * Holds one named characteristic value and maps it to and from two attributes of an XML node
 * through the XmlStorageBase load and save overrides. Loading needs a node with an attribute
 * collection and saving needs only a non-null node. Each returns false otherwise and touches
 * nothing.
 */
using System;
using Data.DataAccess;
using Base.BaseData;

namespace Model.ProjectModel
{
    public class BillCharacterItemEntity:XmlStorageBase,ICloneable 
    {
        public BillCharacterItemEntity()
        {
        }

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

        #region ICloneable 成员

        /// <summary>
        /// The shallow copy is independent in practice, because the only fields are immutable
        /// strings.
        /// </summary>
        public object Clone()
        {
            BillCharacterItemEntity v = this.MemberwiseClone() as BillCharacterItemEntity;
            return v;
        }

        #endregion

        /// <summary>
        /// A successful load overwrites both fields from the attributes, so no earlier value is
        /// kept.
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (null == node || null == node.Attributes)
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
    }
}
