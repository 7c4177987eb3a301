/*
 * Represents a chapter node in the bill-list tree, whose children are either sub-chapters or bill
 * items but not a mix of both. Loading recurses through the XML and decides per node which kind of
 * children to build. If BILL_GUIDE_CHAPTER children exist they become chapters; otherwise every
 * child is read as a ResBillEntity. Saving reverses that choice by asking whether the first child
 * reports IsBill, which keeps the XML shape a reload expects.
 */
using System.Collections.Generic;
using Base.BaseData;
using Data.DataAccess;

namespace Model.ResourceModel
{
    /// <summary>
    ///  工程量清单章节信息
    /// </summary>
    public class ResBillCatalogEntity: DataTreeBase<ResBillCatalogEntity>
    {
        #region 属性操作函数

        /// <summary>
        /// 序号
        /// </summary>
        public string OrderID
        {
            get { return m_orderID; }
            set { m_orderID = value; }
        }

        /// <summary>
        /// 章节名称
        /// </summary>
        public string CatalogName
        {
            // The name is built on each read and has no setter; a name of "Roads" with code "2"
            // shows as "Roads [2]".
            get { return GetShowName(); }
        }

        /// <summary>
        /// 章节说明
        /// </summary>
        public string CatalogRemark
        {
            get { return m_catalogRemark; }
            set { m_catalogRemark = value; }
        }

        /// <summary>
        /// 是否是一个项目节点。
        /// </summary>
        /// <returns>是，返回true；否则，返回false。</returns>
        public bool IsLeaf
        {
            // True whenever there are no children, which includes a chapter that has no bills.
            get { return this.Children.Count == 0; }
        }

        #endregion

        #region 成员变量

        /// <summary>
        /// 章节编码；
        /// </summary>
        private string m_orderID = "";
        /// <summary>
        /// 章节名称，如：通用项目；
        /// </summary>
        private string m_catalogName = "";
        /// <summary>
        /// 章节说明
        /// </summary>
        private string m_catalogRemark = "";

        #endregion

        #region 构造与析构函数

        public ResBillCatalogEntity()
        {

        }

        #endregion

        #region 虚函数

        public virtual string GetShowName()
        {
            // Virtual, so a subclass can change the label that CatalogName returns.
            return m_catalogName + " [" + m_orderID + "]";
        }

        /// <summary>
        /// 判断树结点是否工程细目，主要用于加载前判断哪些需要weigth新命名，或字体加粗
        /// </summary>
        /// <returns></returns>
        public virtual bool IsBill()
        {
            // Chapter nodes answer false; SaveXmlStorage uses the first child's answer to choose
            // the element name for all of the children.
            return false;
        }
        #endregion


        /// <summary>
        /// 根据编号查询项目节点
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public virtual ResBillEntity FindBillByCode(string code)
        {
            // Searches depth-first in child order and returns the first match. This node is never
            // compared itself, and a node with no children returns null.
            ResBillEntity bill;
            foreach (ResBillCatalogEntity node in this.Children)
            {
                bill = node.FindBillByCode(code);
                if (bill != null)
                    return bill;
            }
            return null;
        }

        /// <summary>
        /// 读取数据.
        /// </summary>
        /// <param name="node">数据源.</param>
        public override bool LoadXmlStorage( XmlNodeExtend node )
        {
            // A node without attributes is rejected, and a parent that gets false skips adding
            // that child.
            if ( node == null || null == node.Attributes ) return false;

            // Every loaded node starts collapsed.
            this.Expanded = false;

            m_catalogName = node.GetAttribute("名称");
            m_orderID = node.GetAttribute("编号");
            m_catalogRemark = node.GetAttribute("章节说明");

            //以工程量指引中 BILL_GUIDE_CHAPTER 与 BILL_GUIDE_ITEM 为区分，
            // 在index文件中 章节为BILL_GUIDE_CHAPTER，在下面的XML文件中为BILL_GUIDE_ITEM
            List<XmlNodeExtend> nodeList = node.GetChildrenByName("BILL_GUIDE_CHAPTER");

            // If any BILL_GUIDE_CHAPTER children exist, only those are read and other children are
            // ignored. Otherwise every child is read as a bill whatever its element name.
            if (nodeList.Count > 0)
            {
                foreach (XmlNodeExtend child in nodeList)
                {
                    ResBillCatalogEntity childNode = new ResBillCatalogEntity();
                    // Children that fail to load are dropped without error.
                    if (childNode.LoadXmlStorage(child))
                    {
                        this.AddChild(childNode);
                    }
                }
            }
            else
            {
                //为细目XML节点
                nodeList = node.GetChildren();
                foreach (XmlNodeExtend child in nodeList)
                {
                    ResBillEntity childNode = new ResBillEntity();
                    if (childNode.LoadXmlStorage(child))
                    {
                        this.AddChild(childNode);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 写入数据.
        /// </summary>
        /// <param name="node">数据接口.</param>
        public override bool SaveXmlStorage( XmlNodeExtend node )
        {
            if ( null == node ) return false;

            node.SetAttribute("名称", m_catalogName);
            node.SetAttribute("编号", m_orderID);
            node.SetAttribute("章节说明", m_catalogRemark);

            // Bills are written as BILL_GUIDE_ITEM and sub-chapters as BILL_GUIDE_CHAPTER, the
            // chapter-versus-item choice the load makes.
            if (IsLeaf || Children[0].IsBill())
            {
                // Every child must be a ResBillEntity here; the foreach casts each one, so a
                // non-bill child throws InvalidCastException. For a leaf the loop runs zero times,
                // and a reload then takes the bill branch with no children.
                foreach (ResBillEntity child in this.Children)
                {
                    XmlNodeExtend childNode = new XmlNodeExtend();
                    childNode.Name = "BILL_GUIDE_ITEM";
                    if (child.SaveXmlStorage(childNode))
                    {
                        node.AddChild(childNode);
                    }
                }
            }
            else
            {
                // The sub-chapter branch writes each child recursively as BILL_GUIDE_CHAPTER,
                // which the load then rebuilds as ResBillCatalogEntity.
                foreach (ResBillCatalogEntity child in this.Children)
                {
                    XmlNodeExtend childNode = new XmlNodeExtend();
                    childNode.Name = "BILL_GUIDE_CHAPTER";
                    if (child.SaveXmlStorage(childNode))
                    {
                        node.AddChild(childNode);
                    }
                }
            }
            return true;
        }
    }
}
