/*
 * Represents a named group of transport fee items that is stored as one XML node, with the name in
 * the 名称 attribute and one child node per TransportItemEntity.
 */
using System.Collections.Generic;
using Data.DataAccess;
using Base.BaseData;

namespace Model.ProjectModel
{
    public class TransportItemExtendEntity: XmlStorageBase
    {
        /// <summary>
        /// Starts empty and loading only appends, so loading the same object twice duplicates the
        /// items.
        /// </summary>
        private List<TransportItemEntity> m_itemList = new List<TransportItemEntity>();
        private string m_name;

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// 运杂费费率
        /// </summary>
        public List<TransportItemEntity> TransportItemList
        {
            get { return m_itemList; }
            set { m_itemList = value; }
        }



        /// <summary>
        /// 从Xml节点加载对象属性
        /// </summary>
        /// <param name="node">节点</param>
        /// <returns>加载成功返回true，加载失败返回false</returns>
        public override bool LoadXmlStorage(Data.DataAccess.XmlNodeExtend node)
        {
            // Returns false for a null node or a node without attributes.
            if (null == node || (null == node.Attributes))
                return false;

            //读入Xml节中的属性
            Name = node.GetAttribute("名称");
            List<XmlNodeExtend> childNodeLst =node.GetChildren();
            
            // Every child node is tried whatever its name; items whose own load fails are dropped
            // silently.
            foreach (XmlNodeExtend childNode in childNodeLst)
            {
                TransportItemEntity item = new TransportItemEntity();
                if (item.LoadXmlStorage(childNode))
                {
                    // Name is read before the children are loaded so each item can receive the
                    // group name as its ParentName.
                    item.ParentName = this.Name;
                    this.TransportItemList.Add(item);
                }
            }
            return true;
        }




        /// <summary>
        ///  保存当前配置信息，并建立Xml节点返回
        /// </summary>
        /// <param name="node">当前节点</param>
        /// <returns>返回子节点</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
                return false;
            
            //写入属性到Xml节点中
            node.SetAttribute("名称", Name);
          
            foreach (TransportItemEntity transportItem in TransportItemList)
            {
                XmlNodeExtend childNode = new XmlNodeExtend();
                // Children are written as ITEM nodes, and only the items whose save succeeds are
                // attached.
                childNode.Name = "ITEM";
                if (transportItem.SaveXmlStorage(childNode))
                {
                    node.AddChild(childNode);
                }
            }
            return true;
        }
    }
}
