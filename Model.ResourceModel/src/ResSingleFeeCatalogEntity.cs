/*
 * A chapter in a tree of fee-item chapters that loads itself from XML and saves itself back. On
 * load, a chapter gets child chapters from its SINGLE_FEE_CHAPTER nodes; only when it has none are
 * its other child nodes read as fee items into singleFeeRoot. Save chooses by IsLeaf: a chapter
 * with no child chapters writes its items as SINGLE_FEE_ITEM nodes, and any other chapter writes
 * only its child chapters, recursively.
 */
using System.Collections.Generic;

using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;

namespace Model.ResourceModel
{
    /// <summary>
    /// 费用项章节实体
    /// </summary>
    public class ResSingleFeeCatalogEntity : DataTreeBase<ResSingleFeeCatalogEntity>
    {
        private string m_code = "";
        private string m_catalogName = "";
        private string m_catalogRemark = "";

        /// <summary>
        /// 章节编码
        /// </summary>
        public string Code
        {
            get
            {
                return m_code;
            }
            set
            {
                m_code = value;
            }
        }
        /// <summary>
        /// 章节名称
        /// </summary>
        public string CatalogName
        {
            get
            {
                return m_catalogName;
            }
            set
            {
                m_catalogName = value;
            }
        }
        /// <summary>
        /// 章节备注
        /// </summary>
        public string CatalogRemark
        {
            get
            {
                return m_catalogRemark;
            }
            set
            {
                m_catalogRemark = value;
            }
        }
        /// <summary>
        /// 根子目容器
        /// </summary>
        public ResSingleFeeEntity singleFeeRoot = new ResSingleFeeEntity();

        /// <summary>
        /// 该章节是否是叶子章节
        /// </summary>
        /// <returns></returns>
        public bool IsLeaf()
        {
            // Only child chapters count here. Items held in singleFeeRoot do not affect whether a
            // chapter is a leaf.
            return this.Children.Count == 0;
        }

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
            {
                return false;
            }

            m_code = node.GetAttribute("编号");
            m_catalogName = node.GetAttribute("名称");
            m_catalogRemark = node.GetAttribute("备注");

            // If even one chapter node exists, every other child node is ignored, including item
            // nodes.
            List<XmlNodeExtend> chapters = node.GetChildrenByName("SINGLE_FEE_CHAPTER");
            if (chapters.Count > 0)
            {
                foreach (XmlNodeExtend chapter in chapters)
                {
                    ResSingleFeeCatalogEntity catalog = new ResSingleFeeCatalogEntity();
                    // A chapter that fails to load is dropped without notice, and this load still
                    // succeeds.
                    if (catalog.LoadXmlStorage(chapter))
                    {
                        this.AddChild(catalog);
                    }
                }
            }
            else
            {
                // Every child node is offered to ResSingleFeeEntity whatever its tag, and only
                // those it accepts are kept.
                foreach (XmlNodeExtend item in node.GetChildren())
                {
                    ResSingleFeeEntity singleFee = new ResSingleFeeEntity();
                    if (singleFee.LoadXmlStorage(item))
                    {
                        this.singleFeeRoot.AddChild(singleFee);
                    }
                }
            }
            // Returns true even when no child loaded, so a result of false means only a null node.
            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
            {
                return false;
            }

            node.SetAttribute("编号", m_code);
            node.SetAttribute("名称", m_catalogName);
            node.SetAttribute("备注", m_catalogRemark);

            // Items in a chapter that also has sub-chapters are not written, so they are lost on a
            // save and reload.
            if (this.IsLeaf())
            {
                //叶子章节下的子节点是子目
                foreach (ResSingleFeeEntity item in this.singleFeeRoot.Children)
                {
                    XmlNodeExtend node2 = new XmlNodeExtend();
                    node2.Name = "SINGLE_FEE_ITEM";
                    // A child whose save fails is left out, and the parent still reports success.
                    if (item.SaveXmlStorage(node2))
                    {
                        node.AddChild(node2);
                    }
                }
            }
            else
            {
                //非叶子章节下的子节点是章节
                foreach (ResSingleFeeCatalogEntity item in this.Children)
                {
                    XmlNodeExtend node2 = new XmlNodeExtend();
                    node2.Name = "SINGLE_FEE_CHAPTER";
                    if (item.SaveXmlStorage(node2))
                    {
                        node.AddChild(node2);
                    }
                }
            }

           return true;
        }
    }
}
