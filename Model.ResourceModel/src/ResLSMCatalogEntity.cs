/*
 * One chapter of the labour, material and machine catalog tree. A chapter is either a branch
 * holding sub-chapters, stored as LABOUR_STUFF_MACHINE_CHAPTER elements, or a leaf holding
 * resource items under the root entity built in the constructor. LoadXmlStorage picks the form by
 * whether sub-chapter elements exist, and SaveXmlStorage mirrors it by whether Children is empty.
 * Leaf items that load successfully are registered in the manager's LsmEntityDictionary, keyed by
 * trimmed code, with the manager found by walking up the tree.
 */
using System;
using System.Collections.Generic;

using Base.BaseData;
using Base.BaseSetting;

using Data.DataAccess;
using Model.CommonModel;

namespace Model.ResourceModel
{
    public class ResLSMCatalogEntity : DataTreeBase<ResLSMCatalogEntity>
    {
        public string CatalogName
        {
            get { return m_catalogName; }
            set { m_catalogName = value; }
        }

        private string m_catalogName = "";

        /// <summary>
        /// Parent of the leaf items; created in the constructor with this catalog as its owner.
        /// </summary>
        public ResLSMEntity m_labourStuffRoot = null;
        private RationLibManager m_rationManager = null;

        /// <summary>
        /// If the root was set to null, a new empty list is returned on each read, so items added
        /// to that list are not kept.
        /// </summary>
        public List<ResLSMEntity> LsmList
        {
            get
            {
                if (null != m_labourStuffRoot)
                {
                    return m_labourStuffRoot.Children;
                }
                else
                    return new List<ResLSMEntity>();
            }
        }

        /// <summary>
        /// 定额库信息的管理类
        /// </summary>
        public RationLibManager Manager
        {
            // Walks up the Parent links to the nearest chapter with its own manager; returns null
            // if no ancestor has one.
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

        public ResLSMCatalogEntity()
        {
            m_labourStuffRoot = new ResLSMEntityRoot(this);
        }
        public bool IsLeaf()
        {
            return this.Children.Count == 0;
        }

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (null == node || null == node.Attributes)
                return false;
            List<XmlNodeExtend> list = node.GetChildrenByName("LABOUR_STUFF_MACHINE_CHAPTER");
            m_catalogName = node.GetAttribute("名称");
            if (list.Count > 0)
            {
                foreach (XmlNodeExtend subNode in list)
                {
                    // Each sub-chapter is attached before it loads. Loading stops at the first
                    // sub-chapter that fails, which leaves the earlier ones and the failed one
                    // attached.
                    ResLSMCatalogEntity subResource = new ResLSMCatalogEntity();
                    subResource.Expanded = false;
                    AddChild(subResource);
                    if (!subResource.LoadXmlStorage(subNode))
                    {
                        return false;
                    }
                }
            }
            else
            {
                // Every child element is read as an item, whatever its name. An item that fails to
                // load stays under the root but is not registered.
                foreach (XmlNodeExtend subNode in node.GetChildren())
                {
                    ResLSMEntity lsmEntity = new ResLSMEntity();
                    m_labourStuffRoot.AddChild(lsmEntity);
                    if (lsmEntity.LoadXmlStorage(subNode))
                    {
                        if (null != Manager)
                        {
                            // A later item with the same trimmed code replaces an earlier one in
                            // the dictionary.
                            Manager.LsmEntityDictionary[lsmEntity.Code.Trim()] = lsmEntity;
                        }
                    }
                }
            }
            return true;
        }
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
                return false;
            node.SetAttribute("名称", this.m_catalogName);
            if (Children.Count > 0)
            {
                foreach (ResLSMCatalogEntity subResource in Children)
                {
                    XmlNodeExtend current = new XmlNodeExtend();
                    current.Name = "LABOUR_STUFF_MACHINE_CHAPTER";
                    if (!subResource.SaveXmlStorage(current))
                        return false;
                    node.AddChild(current);
                }
            }
            else
            {
                // Items are written as ITEM elements; the first item that fails to save ends the
                // save with false.
                foreach(ResLSMEntity entity in m_labourStuffRoot.Children)
                {
                    XmlNodeExtend e = new XmlNodeExtend();
                    e.Name = "ITEM";
                    if(!entity.SaveXmlStorage(e))
                        return false;
                    node.AddChild(e);
                }
            }
            return true;
        }
    }
}
