/*
 * Abstract base giving each object a unique identifier and virtual load and save hooks for an XML
 * node; both hooks report success until a subclass overrides them.
 */
using System;
using Data.DataAccess;

namespace Base.BaseData
{
    /// <summary>
    /// Xml序列化类
    /// </summary>
    public abstract class XmlStorageBase
    {
        public XmlStorageBase()
        {
            // Format "N" gives 32 hex digits without hyphens, upper-cased here; the field
            // initializer below runs before this constructor body, so this value replaces the
            // empty string.
            _StorageGuid = Guid.NewGuid().ToString("N").ToUpper();
        }
        /// <summary>
        /// 唯一标识符GUID
        /// </summary>
        public string StorageGuid
        {
            get { return _StorageGuid; }
            // Settable so a loaded object can take back its saved identifier instead of the one
            // made at construction.
            set { _StorageGuid = value; }
        }
        private string _StorageGuid = string.Empty;

        /// <summary>
        /// 载入Xml
        /// </summary>
        /// <param name="node">节点</param>
        /// <returns>读取是否成功</returns>
        public virtual bool LoadXmlStorage(XmlNodeExtend node)
        {
            return true;
        }

        /// <summary>
        /// 保存进Xml
        /// </summary>
        /// <param name="node">节点</param>
        /// <returns>保存是否成功</returns>
        public virtual bool SaveXmlStorage(XmlNodeExtend node)
        {
            return true;
        }
    }

}
