/*
 * Stores one scale name and its value, persisted as two attributes of an XML node through the
 * XmlStorageBase overrides. Neither method checks its node argument, and each returns true once
 * both attributes are handled.
 */
using Base.BaseData;
using Data.DataAccess;
using Base.BaseSetting;

namespace Model.ProjectModel
{
    public class ConstructionScaleEntity : XmlStorageBase
    {
        private string m_name = string.Empty;
        private string m_value = string.Empty;
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
        public ConstructionScaleEntity()
        {
        }
        #region IXmlStorage 成员

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            m_name = node.GetAttribute("名称");
            m_value = node.GetAttribute("值");
            return true;
        }

        /// <summary>
        /// An entity that was never loaded or assigned writes two empty strings, which are its
        /// field defaults.
        /// </summary>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            node.SetAttribute("名称", m_name);
            node.SetAttribute("值", m_value);
            return true;
        }

        #endregion
    }
}
