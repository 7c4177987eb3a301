/*
 * Holds a code and a list of ResLsmMachineItemEntity items that are read from and written to XML.
 * LoadXmlStorage takes the code from 编号 and creates one item for every child element, whatever
 * that element is called, and adds only the items whose own load succeeds. The items go into
 * LsmMachineItemList, not into the tree's Children. SaveXmlStorage writes the code and then one
 * ITEM element per item.
 */
using System.Collections.Generic;
using Data.DataAccess;
using Base.BaseData;
using Base.BaseSetting;

namespace Model.ResourceModel
{
    public class ResLsmMachineEntity : DataTreeBase<ResLsmMachineEntity>
    {
        private string m_code;
        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }
        private List<ResLsmMachineItemEntity> m_lsmMachineItemList = new List<ResLsmMachineItemEntity>();
        public List<ResLsmMachineItemEntity> LsmMachineItemList
        {
            get { return m_lsmMachineItemList; }
            set { m_lsmMachineItemList = value; }
        }

        /// <summary>
        /// 构造
        /// </summary>
        public ResLsmMachineEntity()
        { }
        /// <summary>
        /// 从Xml源加载
        /// </summary>
        /// <param name="node">Xml节点</param>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (node == null || null == node.Attributes)
                return false;

            m_code = node.GetAttribute("编号").ToString();
            foreach (XmlNodeExtend itemNode in node.GetChildren())
            {
                ResLsmMachineItemEntity entity = new ResLsmMachineItemEntity();
                if (entity.LoadXmlStorage(itemNode))
                {
                    // Items are appended to the existing list without clearing it, so loading into
                    // a populated entity keeps the earlier items.
                    m_lsmMachineItemList.Add(entity);
                }
            }
            return true;
        }

        /// <summary>
        /// 保存到Xml源
        /// </summary>
        /// <param name="node">Xml节点</param>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
                return false;
            node.SetAttribute("编号", m_code);

            foreach (ResLsmMachineItemEntity item in m_lsmMachineItemList)
            {
                XmlNodeExtend itemNode = new XmlNodeExtend();
                itemNode.Name = "ITEM";
                // An item whose save returns false is left out, and the method still reports
                // success.
                if (item.SaveXmlStorage(itemNode))
                {
                    node.AddChild(itemNode);
                }
            }
            return true;
        }



    }
}
