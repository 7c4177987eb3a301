/*
 * Loads, searches and saves a bill guide library kept as an XML file. Open first asks the resource
 * container singleton for an object under the same path and reuses it if it is a BillLibManager;
 * otherwise it creates a manager and calls Load. Load reads the document and passes its root node
 * to LoadXmlStorage. That method reads the library name and the linked ration path, then appends
 * one catalog entity per BILL_GUIDE_CHAPTER child to the root entity m_rootEntity. The searches
 * walk that same root, and Save rebuilds a BILL_GUIDE_LIB tree from it through SaveXmlStorage
 * before writing it to the given path.
 */
using System;
using System.Collections.Generic;
using Base.BaseData;
using Data.DataAccess;
using Base.BaseSetting;
using Base.BaseInterface;

namespace Model.ResourceModel
{
    /// <summary>
    /// 类名：BillLibManager
    /// 描述：清单指引库管理
    /// </summary>
    public class BillLibManager : XmlStorageBase
    {
        #region Properties

        /// <summary>
        /// 根目录
        /// </summary>
        public ResBillCatalogEntity BillCatalogRoot
        {
            get
            {
                return m_rootEntity;
            }
            set
            {
                m_rootEntity = value;
            }
        }

        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath
        {
            get
            {
                return m_filePath;
            }
            set
            {
                m_filePath = value;
            }
        }

        /// <summary>
        /// 库名称
        /// </summary>
        public string strLibName
        {
            get { return m_strLibName; }
            set { m_strLibName = value; }
        }

        /// <summary>
        /// 定额库路径
        /// </summary>
        public string RationLibPath
        {
            // The stored value is only the middle part of the path. It is read from the 关联定额路径
            // attribute and wrapped with the ration library folder prefix and the resource file
            // extension each time the property is read.
            get { return SystemPath.RationLib + m_rationLibPath + SystemPath.RESOURCE_FILE_TYPE; }
        }
        #endregion

        #region Public Method
        public BillLibManager()
        {
        }

        /// <summary>
        /// 打开清单资源指引库
        /// </summary>
        /// <param name="path">清单指引库文件路径</param>
        /// <returns>BillLibManager</returns>
        public static BillLibManager Open(string path)
        {
            BillLibManager libManager = null;
            // The container can hold an object of another type under the same path. In that case
            // the as-cast below gives null, and a new manager is loaded from disk instead.
            object obj = ResourceContainerSingleton.getInstance().GetResourceByPath(path);
            if (obj != null)
            {
                libManager = obj as BillLibManager;
                if (null != libManager)
                {
                    return libManager;
                }
            }
            libManager = new BillLibManager();
            // Every failure inside Load comes back here as null, so callers of Open must check for
            // null before using the result.
            if (!libManager.Load(path))
            {
                return null;
            }
            return libManager;
        }

        /// <summary>
        /// 装载清单指引库
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <returns>true|false</returns>
        public bool Load(string path)
        {
            // FilePath is set before anything is read, so it keeps the requested path even when
            // loading fails.
            FilePath = path;
            XmlDocumentExtend xmlDoc = new XmlDocumentExtend();
            if (!xmlDoc.Load(path, false))
            {
                PopMessage.PopupMessage("加载清单指引库失败", true);
                return false;
            }
            XmlNodeExtend node = xmlDoc.GetRootNode();
            if (null == node)
            {
                PopMessage.PopupMessage("加载清单指引库失败,根节点为空", true);
                return false;
            }
            // Chapters are appended to the existing root without clearing it first. Each Load on
            // the same instance therefore adds its chapters after any that are already there.
            if (!LoadXmlStorage(node))
            {
                PopMessage.PopupMessage("加载清单指引库失败,根节点解析失败", true);
                return false;
            }
            xmlDoc.Unload();
            return true;
        }

        /// <summary>
        /// 通过编码搜索清单
        /// </summary>
        /// <param name="code">清单号</param>
        /// <returns>清单实体</returns>
        public ResBillEntity FindBillByCode(string code)
        {
            // A null code throws here. Only the query is trimmed, so a bill stored with
            // surrounding spaces in its code will not match.
            code = code.Trim();
            // The root delegates to its children. A ResBillEntity matches only when its own Code
            // equals the trimmed query exactly.
            return BillCatalogRoot.FindBillByCode(code);
        }

        /// <summary>
        /// 通过名称搜索清单
        /// </summary>
        /// <param name="name">清单名称</param>
        /// <returns>清单实体</returns>
        public ResBillCatalogEntity SearchBillByName(string name)
        {
            // This matches the search text as a case-insensitive substring of CatalogName, not
            // against the bill code.
            name = name.Trim();
            // A new, detached catalog entity serves only as the result container. When the trimmed
            // text is empty, the caller gets it back with no children.
            ResBillCatalogEntity catalog = new ResBillCatalogEntity();
            if (name == "")
            {
                return catalog;
            }
            List<ResBillCatalogEntity> catalogList = BillCatalogRoot.GetEnumerator();
            foreach (ResBillCatalogEntity entity in catalogList)
            {
                // Only entries whose IsBill returns true are candidates, which includes every
                // ResBillEntity.
                if (entity.IsBill())
                {
                    // Both sides are upper-cased so the match ignores case. For example, the query
                    // "ab" matches the name "xABy".
                    if (entity.CatalogName.ToUpper().Contains(name.ToUpper()))
                    {
                        catalog.AddChild(entity);
                        // Results are capped at 200. The 200th match is still added, and then the
                        // loop stops.
                        if (catalog.Children.Count >= 200)
                            break;
                    }
                }
            }
            return catalog;
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <returns>true|false</returns>
        public bool Save(string path)
        {
            XmlDocumentExtend xmlDoc = new XmlDocumentExtend();
            // If the new document reports no root, a root named BILL_GUIDE_LIB is created and
            // installed so that there is a node to fill.
            XmlNodeExtend node = xmlDoc.GetRootNode();
            if (null == node)
            {
                node = new XmlNodeExtend();
                node.Name = "BILL_GUIDE_LIB";
                xmlDoc.SetRootNode(node);
            }
            // SaveXmlStorage returns false only for a null node, so this step fails only when no
            // root could be obtained.
            if (!SaveXmlStorage(node))
            {
                return false;
            }
            // Returns true only when the write succeeds. A failed write returns false.
            if (xmlDoc.Save(path, false, false))
            {
				xmlDoc.Unload();
				xmlDoc = null;
                return true;
            }

            return false;
        }
        #endregion


        #region IXmlStorage 成员
        /// <summary>
        /// 装载数据，XML反序列化
        /// </summary>
        /// <param name="node">XML节点</param>
        /// <returns>true|false</returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            //路径 
            strLibName = node.GetAttribute("名称");
            // The raw relative value is kept as read; RationLibPath adds the folder and extension
            // later.
            m_rationLibPath = node.GetAttribute("关联定额路径");
            // Only children named BILL_GUIDE_CHAPTER are read. A chapter whose own load returns
            // false is skipped, and the method still returns true.
            List<XmlNodeExtend> childList = node.GetChildrenByName("BILL_GUIDE_CHAPTER");
            foreach (XmlNodeExtend childNode in childList)
            {
                ResBillCatalogEntity entity = new ResBillCatalogEntity();
                if (entity.LoadXmlStorage(childNode))
                {
                    m_rootEntity.AddChild(entity);
                }
            }
            return true;
        }

        /// <summary>
        /// 存储数据，XML存储
        /// </summary>
        /// <param name="node">XML节点</param>
        /// <returns>true|false</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
            {
                return false;
            }
            node.SetAttribute("名称", strLibName);
            node.SetAttribute("关联定额路径", m_rationLibPath);
            XmlNodeExtend childNode;
            // Each top-level child of the root is written back as BILL_GUIDE_CHAPTER, mirroring
            // the element name that LoadXmlStorage reads. A child whose save fails is left out.
            foreach (ResBillCatalogEntity entity in m_rootEntity.Children)
            {
                childNode = new XmlNodeExtend();
                childNode.Name = "BILL_GUIDE_CHAPTER";
                if (entity.SaveXmlStorage(childNode))
                {
                    node.AddChild(childNode);
                }
            }
            return true;
        }
        #endregion

        #region DataMember

        /// <summary>
        /// Created with the instance, so Load, the searches and Save all have a root to work with
        /// unless BillCatalogRoot is set to null.
        /// </summary>
        ResBillCatalogEntity m_rootEntity = new ResBillCatalogEntity();
        string m_filePath;
        string m_strLibName;
        string m_rationLibPath;
        #endregion
    }
}
