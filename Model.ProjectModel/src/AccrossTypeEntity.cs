/*
 * Holds a tree of crossing-type records and moves it to and from XML. Each record has a type name,
 * a count, a remark and an order string. LoadXmlStorage reads every ACROSS_ITEM child of a node
 * into a new child entity, attaches it, then recurses into that element, so nested items become
 * grandchildren. SaveXmlStorage writes the same four attributes for each child in list order and
 * recurses the same way, so the two methods mirror each other. Clone copies the whole tree deeply,
 * giving every copied node a fresh child list and a parent that points into the copy.
 */
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;
using Model.CommonModel;
using System.Collections.Generic;
namespace Model.ProjectModel
{
    /// <summary>
    /// 跨越类型
    /// </summary>
    public class AccrossTypeEntity : DataTreeBase<AccrossTypeEntity>, System.ICloneable
    {
        private string m_accrossTypeName;
        private decimal m_accrossNumber;
        private string m_remark;
        /// <summary>
        /// 跨越类型
        /// </summary>
        public string AccrossTypeName
        {
            get { return m_accrossTypeName; }
            set { m_accrossTypeName = value; }
        }
        /// <summary>
        /// 处数量
        /// </summary>
        public decimal AccrossNumber
        {
            get { return m_accrossNumber; }
            set { m_accrossNumber = value; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return m_remark; }
            set { m_remark = value; }
        }

        /// <summary>
        /// Kept as text and round-tripped through the "序号" attribute unchanged; nothing in this
        /// class parses it or sorts children by it.
        /// </summary>
        private string m_order = string.Empty;
        public string Order
        {
            get { return m_order; }
            set { m_order = value; }
        }

        /// <summary>
        /// Every text field starts as an empty string, so a freshly created entity never holds null
        /// in them.
        /// </summary>
        public AccrossTypeEntity()
        {
            m_accrossTypeName = "";
            m_accrossNumber = 0;
            m_remark = "";
            m_order = "";
        }

        /// <summary>
        /// Returns false only for a null node, a node without attributes, or a failed nested load.
        /// An element with no ACROSS_ITEM children is a valid leaf and returns true. Existing
        /// children are not cleared first, so loading twice into the same entity adds the items
        /// again.
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (node == null || null == node.Attributes)
                return false;
            List<XmlNodeExtend> nodeSecondlys = node.GetChildrenByName("ACROSS_ITEM");
            if (nodeSecondlys == null || nodeSecondlys.Count == 0)
                return true;

            AccrossTypeEntity pChild;
            foreach (XmlNodeExtend nodeSecondly in nodeSecondlys)
            {
                pChild = new AccrossTypeEntity();
                pChild.AccrossTypeName = nodeSecondly.GetAttribute("跨越类型");
                // The count arrives as attribute text and is converted to decimal, so "3" becomes
                // 3.
                pChild.AccrossNumber = CommonFunctions.ToDecimal(nodeSecondly.GetAttribute("处数"));
                pChild.Remark = nodeSecondly.GetAttribute("备注");

                pChild.Order = nodeSecondly.GetAttribute("序号");

                // 加入子节点
                AddChild(pChild, -1);
                // The child is attached before its own element is read, so the recursion fills
                // that child's subtree in place. A failure deeper down stops the whole load, and
                // the items already attached stay in the tree.
                if (!pChild.LoadXmlStorage(nodeSecondly))
                {
                    return false;
                }
            }


            return true;
        }

        /// <summary>
        /// Values come from each child, never from this entity, so the root's own name, count and
        /// remark are not written. This matches LoadXmlStorage, which only fills children.
        /// Recursion nests grandchildren inside their parent's ACROSS_ITEM element.
        /// </summary>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
                return false;
            XmlNodeExtend child;
            foreach (AccrossTypeEntity pChild in this.Children)
            {
                child = new XmlNodeExtend();
                child.Name = "ACROSS_ITEM";
                child.SetAttribute("跨越类型", pChild.AccrossTypeName);
                child.SetAttribute("处数", pChild.AccrossNumber.ToString());
                child.SetAttribute("备注", pChild.Remark);
                child.SetAttribute("序号", pChild.Order);

                node.AddChild(child);

                if (!pChild.SaveXmlStorage(child))
                {
                    return false;
                }
            }

            return true;
        }

        #region ICloneable 成员

        public object Clone()
        {
            // MemberwiseClone copies the Children reference as well, so the list is replaced on
            // the next line. Without that, the copy and the original would share one child list.
            AccrossTypeEntity pTest = base.MemberwiseClone() as AccrossTypeEntity;
            pTest.Children = new DataList<AccrossTypeEntity>();

            AccrossTypeEntity pChild;
            foreach (AccrossTypeEntity pTemp in Children)
            {
                pChild = pTemp.Clone() as AccrossTypeEntity;

                // Each cloned child already has its own cloned subtree, so only its parent link
                // has to be redirected to the new copy.
                pChild.Parent = pTest;
                pTest.Children.Add(pChild);
            }

            return pTest;
        }
        #endregion
    }
}
