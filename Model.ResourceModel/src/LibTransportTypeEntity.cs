/*
 * Groups transport-adjustment rows under one category name. Load reads the name attribute and
 * turns every child node, whatever its element name, into a LibTransportItemEntity. Save writes
 * the name and each row as an ITEM child. The string indexer finds a row by its Name.
 */
using System.Collections.Generic;
using Base.BaseData;
using Data.DataAccess;
using Base.BaseSetting;

namespace Model.ResourceModel
{
    /// <summary>
    /// 类名：LibTransportTypeEntity
    /// 描述：定额库运输调整系数分类实体类
    /// </summary>
    public class LibTransportTypeEntity : XmlStorageBase
    {
        #region DataMember

        /// <summary>
        /// Rows are appended during load and the list is not cleared first. The setter replaces the
        /// whole list.
        /// </summary>
        List<LibTransportItemEntity> m_itemList = new List<LibTransportItemEntity>();

        string m_name;

        #endregion

        #region Properties
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// 获取运输调整系数项
        /// </summary>
        /// <param name="name">运输名称</param>
        /// <returns>LibTransportItemEntity</returns>
        public LibTransportItemEntity this[string name]
        {
            get
            {
                // List.Find returns the first row whose Name is equal by ordinal comparison, or
                // null when no row matches. If names repeat, only the first is reachable by name.
                return m_itemList.Find(p => p.Name == name);
            }
        }

        /// <summary>
        /// 运输调整系数项目列表
        /// </summary>
        public List<LibTransportItemEntity> TransportItemList
        {
            get
            {
                return m_itemList;
            }
            set
            {
                m_itemList = value;
            }
        }

        #endregion

        #region Public Method
        /// <summary>
        /// 装载数据，XML反序列化
        /// </summary>
        /// <param name="node">XML节点</param>
        /// <returns>true|false</returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Returns false when there is no node or no attribute set, so the caller can skip this
            // category.
            if (null == node || null == node.Attributes)
            {
                return false;
            }
            m_name = node.GetAttribute("名称");
            List<XmlNodeExtend> childNodeList = node.GetChildren();
            LibTransportItemEntity entity;
            foreach (XmlNodeExtend childNode in childNodeList)
            {
                entity = new LibTransportItemEntity();
                // A child with no node or no attribute set fails to load and is left out. Every
                // other child becomes a row.
                if (entity.LoadXmlStorage(childNode))
                {
                    m_itemList.Add(entity);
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
            node.SetAttribute("名称", Name);
            XmlNodeExtend childNode;
            foreach (LibTransportItemEntity entity in m_itemList)
            {
                childNode = new XmlNodeExtend();
                childNode.Name = "ITEM";
                // A row's save always succeeds, so each row is added as an ITEM child.
                if (entity.SaveXmlStorage(childNode))
                {
                    node.AddChild(childNode);
                }
            }
            return true;
        }
        #endregion
    }
}
