/*
 * Groups the transport items of one transport setting and loads and saves them as an XML node
 * whose children are item nodes. Each child is read twice: once as a TransportItemEntity into
 * TransportItemList, and once through LoadExtend. LoadExtend turns the child's own children into
 * TransportItemExtendEntity entries, all collected in one TransportItemExtendList shared by every
 * item. On save, each ITEM node receives an ITEM_EXTEND child from the extend entry whose Name
 * matches that item's 名称.
 */
using Base.BaseData;
using Data.DataAccess;
using System;
using System.Collections.Generic;
namespace Model.ProjectModel
{
    public class TransportTypeEntity : XmlStorageBase
    {
        private string m_name;

        public string Name { get { return m_name; } set { m_name = value; } }
        /// <summary>
        /// Searches only the TransportItemList of each extend entry, in list order, and returns the
        /// first item whose Name matches exactly, or null when none does. The top-level
        /// TransportItemList is not searched.
        /// </summary>
        public TransportItemEntity this[string name]
        {
            get
            {
                TransportItemEntity item = null;
                foreach (TransportItemExtendEntity extItem in TransportItemExtendList)
                {
                    item = extItem.TransportItemList.Find(p => p.Name == name);
                    if (null != item) return item;
                }
                return null;
            }
        }

        private List<TransportItemEntity> m_itemList = new List<TransportItemEntity>();
        public List<TransportItemEntity> TransportItemList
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
        private List<TransportItemExtendEntity> m_itemExtendList = new List<TransportItemExtendEntity>();
        public List<TransportItemExtendEntity> TransportItemExtendList
        {
            get
            {
                return m_itemExtendList;
            }
            set
            {
                m_itemExtendList = value;
            }
        }
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (null == node || null == node.Attributes) return false;
            // Every occurrence of 运输设置 is removed from the stored name. SaveXmlStorage writes Name
            // back as held, without adding that text again.
            Name = node.GetAttribute("名称").Replace("运输设置", "");
            List<XmlNodeExtend> list = node.GetChildren();
            TransportItemEntity item = null;
            foreach (XmlNodeExtend childNode in list)
            {
                item = new TransportItemEntity();
                if (item.LoadXmlStorage(childNode))
                {
                    m_itemList.Add(item);
                }
                // Runs for every child, including one whose item load returned false.
                LoadExtend(childNode);
            }
            return true;
        }
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node) return false;
            node.SetAttribute("名称", Name);
            XmlNodeExtend itemNode = null;
            foreach (TransportItemEntity item in m_itemList)
            {
                itemNode = new XmlNodeExtend();
                itemNode.Name = "ITEM";
                if (item.SaveXmlStorage(itemNode))
                {
                    node.AddChild(itemNode);
                }
                // Uses the 名称 attribute just written on itemNode as its lookup key, so it must run
                // after item.SaveXmlStorage.
                SaveExtend(itemNode);
            }
            return true;
        }

        /// <summary>
        /// 加载辅助设施运费比例
        /// </summary>
        /// <param name="node">父结点</param>
        /// <returns>是否加载成功</returns>
        private bool LoadExtend(XmlNodeExtend node)
        {
            if (null == node||null == node.Attributes) return false;
            List<XmlNodeExtend> list = node.GetChildren();
            TransportItemExtendEntity extendEntity = null;
            // Every child of the item node is tried, whatever its element name, and only entries
            // that load successfully are added.
            foreach (XmlNodeExtend childNode in list)
            {
                extendEntity = new TransportItemExtendEntity();
                if (extendEntity.LoadXmlStorage(childNode))
                {
                    TransportItemExtendList.Add(extendEntity);
                }
            }
            return true;
        }
        /// <summary>
        /// 保存辅助设施运费比例
        /// </summary>
        /// <param name="node">父结点</param>
        /// <returns>是否保存成功</returns>
        private bool SaveExtend(XmlNodeExtend node)
        {
            if (null == node ) return false;
            // Matches on exact, case-sensitive name equality. With no match, the item is saved
            // without an extend child and false is returned, which SaveXmlStorage does not check.
            TransportItemExtendEntity wgdj =  TransportItemExtendList.Find(p => p.Name.Equals(node.GetAttribute("名称")));
            if (null == wgdj) return false;
            XmlNodeExtend itemNode2 = new XmlNodeExtend();
            itemNode2.Name = "ITEM_EXTEND";
            if (wgdj.SaveXmlStorage(itemNode2))
            {
                node.AddChild(itemNode2);
            }
            return true;
        }
    }
}
