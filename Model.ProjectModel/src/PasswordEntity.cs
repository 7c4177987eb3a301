/*
 * Holds a project's open and save passwords and an access level, and maps them to three attributes
 * of one XML node. Loading never fails: a null node or an empty authority attribute falls back to
 * no passwords with READ_WRITE access.
 */
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;
using Model.CommonModel;
namespace Model.ProjectModel
{
    public class PasswordEntity : XmlStorageBase
    {
        /// <summary>
        /// Saved as the member's integer, so READ is 0, READ_WRITE is 1 and NONE is 2. Reordering
        /// or inserting members changes what existing files mean.
        /// </summary>
        public enum PassWordAuthorityType
        {
            READ,
            READ_WRITE,
            NONE
        }
        private string m_openProjectPassword = "";
        private string m_saveProjectPassword = "";
        private PassWordAuthorityType m_authority;

        public string OpenProjectPassword
        {
            get { return m_openProjectPassword; }
            set { m_openProjectPassword = value; }
        }
        public string SaveProjectPassword
        {
            get { return m_saveProjectPassword; }
            set { m_saveProjectPassword = value; }
        }
        public PassWordAuthorityType Authority
        {
            get { return m_authority; }
            set { m_authority = value; }
        }
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // No node means no protection: both passwords become empty and access becomes
            // READ_WRITE.
            if (node == null)
            {
                m_openProjectPassword = string.Empty;
                m_saveProjectPassword = string.Empty;
                m_authority = PasswordEntity.PassWordAuthorityType.READ_WRITE;
            }
            else
            {
                m_openProjectPassword = node.GetAttribute("打开密码");
                m_saveProjectPassword = node.GetAttribute("保存密码");
                if (node.GetAttribute("工程权限") == "")
                {
                    m_authority = PasswordEntity.PassWordAuthorityType.READ_WRITE;
                }
                else
                {
                    // The stored integer is cast straight to the enum, so "0" gives READ and "2"
                    // gives NONE.
                    m_authority = (PassWordAuthorityType)node.GetAttribute("工程权限").ToInt();
                }
            }
            return true;
        }
        /// <summary>
        /// Always writes all three attributes, with the authority as its integer; READ_WRITE
        /// becomes "1", which LoadXmlStorage casts back.
        /// </summary>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            node.SetAttribute("打开密码", m_openProjectPassword);
            node.SetAttribute("保存密码", m_saveProjectPassword);
            node.SetAttribute("工程权限", ((int)m_authority).ToString());
            return true;
        }
    }
}
