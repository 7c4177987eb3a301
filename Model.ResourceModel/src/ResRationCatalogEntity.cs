/*
 * A chapter of the ration library tree. Branches nest RATION_CHAPTER elements, while a leaf keeps
 * its XML node in m_node until RationList or RationRoot is read. LoadChildrenAyns then parses each
 * child once, under a per-instance mutex, into both m_rationRoot and m_rationList, and points each
 * loaded item's RationParent back at this chapter. The manager comes from the nearest ancestor
 * that has one.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Base.BaseData;
using Base.BaseSetting;

using Data.DataAccess;

namespace Model.ResourceModel
{
    public class ResRationCatalogEntity : DataTreeBase<ResRationCatalogEntity>
    {
        #region 实体属性

        public string CatalogName
        {
            get { return catalogName; }
            set { catalogName = value; }
        }
        private string catalogName;

        public string CatalogRemark
        {
            get { return catalogRemark; }
            set { catalogRemark = value; }
        }
        private string catalogRemark;

        /// <summary>
        /// Holds only items that loaded successfully, while RationRoot also keeps failed ones. The
        /// setter replaces this list without touching the root.
        /// </summary>
        public List<ResRationEntity> RationList
        {
            get
            {
                if (IsLeaf())
                {
                    LoadChildrenAyns();
                }
                return m_rationList;
            }
            set { m_rationList = value; }
        }
        private Mutex m_mutex = new Mutex();


        #endregion

        private List<ResRationEntity> m_rationList = new List<ResRationEntity>();


        public ResRationEntity m_rationRoot = null;

        /// <summary>
        /// 此数据用于多线程。
        /// </summary>
        private XmlNodeExtend m_node = null;
        /// <summary>
        /// Set once parsing has run; reset on an exception so that a later read retries.
        /// </summary>
        private bool bInit = false;
        private RationLibManager m_rationManager = null;

        public ResRationEntity RationRoot
        {
            get
            {
                if (IsLeaf())
                {
                    LoadChildrenAyns();
                }
                return m_rationRoot;
            }
        }

        /// <summary>
        /// 定额库信息的管理类
        /// </summary>
        public RationLibManager Manager
        {
            // Walks up the Parent links to the nearest chapter with its own manager; returns null
            // if none has one.
            get
            {
                if (null != m_rationManager)
                {
                    return m_rationManager;
                }
                else if (null != Parent)
                {
                    return this.Parent.Manager;
                }
                else
                {
                    return m_rationManager;
                }
            }
            set
            {
                m_rationManager = value;
            }
        }

        public ResRationCatalogEntity()
        {
            m_rationRoot = new ResRationRootEntity(this);
        }
        public bool IsLeaf()
        {
            return this.Children.Count == 0;
        }

        /// <summary>
        /// Does not check IsLeaf itself; its property callers do. If it is called on a branch,
        /// m_node is null, so LoadChilds returns at once and bInit becomes true.
        /// </summary>
        public void LoadChildrenAyns()
        {
            m_mutex.WaitOne();
            try
            {

                if (!bInit)
                {
                    LoadChilds(m_node);
                    bInit = true;
                }
                // Skipped when an exception is thrown, which leaves m_node in place for a retry.
                m_node = null;
            }
            catch (Exception)
            {
                bInit = false;
            }
            m_mutex.ReleaseMutex();
        }
        /// <summary>
        /// Each child element becomes a ration item, whatever its name. It is attached to the root
        /// before loading, so an item that fails stays under the root but is missing from
        /// m_rationList.
        /// </summary>
        private void LoadChilds(XmlNodeExtend node)
        {
            if (node == null || null == node.Attributes)
                return;
            foreach (XmlNodeExtend nd in node.GetChildren())
            {
                ResRationEntity subResource = new ResRationEntity();
                m_rationRoot.AddChild(subResource);
                if(subResource.LoadXmlStorage(nd))
                {
                    subResource.RationParent = this;
                    m_rationList.Add(subResource);
                }
            }

        }
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Loading stops with false at the first sub-chapter that fails, leaving it and the
            // earlier ones attached.
            if (null == node || null == node.Attributes)
                return false;
            CatalogName = node.GetAttribute("名称");
            CatalogRemark = node.GetAttribute("章节说明");
            List<XmlNodeExtend> list = node.GetChildrenByName("RATION_CHAPTER");
            if (list.Count > 0)
            {
                foreach (XmlNodeExtend subNode in list)
                {
                    ResRationCatalogEntity subResource = new ResRationCatalogEntity();
                    subResource.Expanded = false;
                    subResource.Parent = this;
                    AddChild(subResource);
                    if (!subResource.LoadXmlStorage(subNode))
                    {
                        return false;
                    }
                }
            }
            else
            {
                // On a leaf, the node is parsed later by LoadChildrenAyns.
                m_node = node;
            }
            return true;
        }
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
                return false;
            node.SetAttribute("名称", this.CatalogName);
            node.SetAttribute("章节说明", this.CatalogRemark);
            // On a leaf, reading RationRoot triggers the lazy load, so items not yet parsed are
            // parsed before they are written here.
            if (IsLeaf())
            {
                // Items come from RationRoot.Children, which also holds items whose load failed.
                foreach (ResRationEntity subResource in RationRoot.Children)
                {
                    XmlNodeExtend current = new XmlNodeExtend();
                    current.Name = "RATION_ITEM";
                    if (subResource.SaveXmlStorage(current))
                    {
                        node.AddChild(current);
                    }
                }

                //修复存档问题，清除已经解析的节点。
                if (null != m_node)
                {

                    // A successful lazy load has already cleared m_node, so this block runs only
                    // when that load threw. The node is then emptied and detached from its parent.
                    foreach (XmlNodeExtend child in m_node.GetChildren())
                    {
                        m_node.ClearNode(child);
                    }
                    m_node.Attributes.Clear();

                    m_node.Parent.DeleteChild(m_node);
                    m_node = null;

                }
            }
            else
            {
                // Sub-chapters that fail to save are left out, and the save still returns true.
                foreach (ResRationCatalogEntity subResource in Children)
                {
                    XmlNodeExtend current = new XmlNodeExtend();
                    current.Name = "RATION_CHAPTER";
                    if (subResource.SaveXmlStorage(current))
                    {
                        node.AddChild(current);
                    }
                }
            }
            return true;
        }

    }
}
