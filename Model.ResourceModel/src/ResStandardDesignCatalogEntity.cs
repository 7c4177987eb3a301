/*
 * A node in the standard-design catalog tree. Chapters hold sub-chapters and design items (modules
 * or standard designs) as children. LoadXmlStorage builds the subtree recursively from
 * STANDARD_DESIGN_CHAPTER and STANDARD_DESIGN_ITEM elements. SaveXmlStorage writes each child into
 * a fresh node. LibManager is inherited from the nearest ancestor that has one, and FindObject and
 * Calculate are virtual hooks whose base versions only recurse or return false.
 */
#region Using Derivatives

using System;
using System.Collections.Generic;
using Base.BaseData;
using Data.DataAccess;
#endregion

namespace Model.ResourceModel
{
    /// <summary>
    /// 资料包节点目录(树)基础类
    /// </summary>
    public class ResStandardDesignCatalogEntity : DataTreeBase<ResStandardDesignCatalogEntity>
    {
        /// <summary>
        /// 目录编号
        /// </summary>
        public string OrderID;

        /// <summary>
        /// 目录名称
        /// </summary>
        private string m_catalogName;

        /// <summary>
        /// 目录名称
        /// </summary>
        public string CatalogName
        {
            get
            {
                // Reads go through the virtual GetCatalogName, so a subclass can supply a computed
                // name. The setter always writes the stored field.
                return GetCatalogName();
            }
            set
            {
                m_catalogName = value;
            }
        }

        /// <summary>
        /// 目录类型
        /// </summary>
        public DefineEnum.ResCatalogType TypeID;

        /// <summary>
        /// 锁定状态
        /// </summary>
        private bool m_lockStatus = false;

        /// <summary>
        /// 是否被锁定，被锁定的节点不能删除和改名
        /// </summary>
        public bool LockStatus
        {
            get
            {
                return m_lockStatus;
            }
            set
            {
                m_lockStatus = value;
            }
        }

        /// <summary>
        /// 是否标准设计
        /// </summary>
        public bool IsStandardDesign
        {
            get
            {
                // Nodes of type COMNATION are the standard designs. UpdateTool filters on this
                // type as well.
                return TypeID == DefineEnum.ResCatalogType.COMNATION;
            }
        }

        /// <summary>
        /// 标准设计管理
        /// </summary>
        public StandardDesignLibManager LibManager
        {
            get
            {
                // Walks up the parent chain until some ancestor has a manager set. It returns null
                // if none has one, including on a root with no manager.
                if (m_libManager == null && Parent != null)
                {
                    return Parent.LibManager;
                }
                return m_libManager;
            }
            set
            {
                m_libManager = value;
            }
        }

        /// <summary>
        /// 节点信息目录管理
        /// </summary>
        private StandardDesignLibManager m_libManager;

        /// <summary>
        /// 是否有效的子节点
        /// </summary>
        public bool IsLeaf
        {
            get
            {
                // Only the first child is inspected. A chapter with no children, or whose first
                // child is a design item, counts as a leaf. Loading adds sub-chapters before
                // items, so a chapter that has sub-chapters has a chapter first.
                return TypeID == DefineEnum.ResCatalogType.CATALOG && (Children.Count == 0 || Children[0].TypeID != DefineEnum.ResCatalogType.CATALOG);
            }
        }

        /// <summary>
        /// 获取目录的名称
        /// </summary>
        /// <returns></returns>
        public virtual string GetCatalogName()
        {
            return m_catalogName;
        }

        /// <summary>
        /// 赋于默认值的构造函数
        /// </summary>
        public ResStandardDesignCatalogEntity()
        {
            // New nodes start as plain catalogs. A load or a subclass may change the type
            // afterwards.
            TypeID = DefineEnum.ResCatalogType.CATALOG;
            m_lockStatus = false;
        }

        /// <summary>
        /// 查找叶子节点及实例
        /// </summary>
        /// <param name="condition">查找条件</param>
        /// <returns>查找结果</returns>
        public virtual object FindObject(FindCondition condition)
        {
            // Depth-first search that returns the first non-null match from any descendant. This
            // base version never matches by itself, so a tree with no overriding nodes, or an
            // empty one, yields null.
            object retObj = null;
            foreach (ResStandardDesignCatalogEntity node in Children)
            {
                retObj = node.FindObject(condition);
                if (null != retObj)
                {
                    return retObj;
                }
            }

            return null;
        }

        /// <summary>
        /// 计算
        /// </summary>
        public virtual bool Calculate()
        {
            return false;
        }

        /// <summary>
        /// 读取XML
        /// </summary>
        /// <param name="node">xml节点</param>
        /// <returns>是否读取成功</returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Every loaded node starts collapsed.
            this.Expanded = false;
            //目录编号
            this.OrderID = node.GetAttribute("编号");
            //目录名称
            this.CatalogName = node.GetAttribute("名称");
            //锁定
            this.LockStatus = (node.GetAttribute("锁定") ?? "").ToString().Equals("是");

            //读取子章节
            List<XmlNodeExtend> chapterList = node.GetChildrenByName("STANDARD_DESIGN_CHAPTER");
            ResStandardDesignCatalogEntity stdChapter;
            foreach (XmlNodeExtend chapterNode in chapterList)
            {
                // Each sub-chapter is loaded recursively into a new node and is attached only if
                // its load reports success.
                stdChapter = new ResStandardDesignCatalogEntity();
                if (stdChapter.LoadXmlStorage(chapterNode))
                {
                    this.AddChild(stdChapter);
                }
            }

            //读取设计资料
            List<XmlNodeExtend> itemList = node.GetChildrenByName("STANDARD_DESIGN_ITEM");
            ResModuleEntity child1;
            ResStandardDesignEntity child2;
            if (itemList != null && itemList.Count != 0)
            {
                foreach (XmlNodeExtend itemNode in itemList)
                {
                    // The value "模块" creates a module entity. Any other 类别 value creates a
                    // standard-design entity.
                    if (itemNode.GetAttribute("类别").Equals("模块"))
                    {
                        child1 = new ResModuleEntity();
                        if (child1.LoadXmlStorage(itemNode))
                        {
                            this.AddChild(child1);
                        }
                    }
                    else
                    {
                        child2 = new ResStandardDesignEntity();
                        if (child2.LoadXmlStorage(itemNode))
                        {
                            this.AddChild(child2);
                        }
                    }
                }
            }
            // The source node's children are removed once they have been turned into entities, so
            // the same node cannot be read again for its subtree.
            node.ClearChildren();
            return true;
        }

        /// <summary>
        /// 保存XML
        /// </summary>
        /// <param name="node">xml节点</param>
        /// <returns>是否保存成功</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // A null target reports failure, and the caller then leaves that child out.
            if (node == null)
                return false;

            node.Name = "STANDARD_DESIGN_CHAPTER";
            //目录编号
            node.SetAttribute("编号", this.OrderID);
            //目录名称
            node.SetAttribute("名称", this.CatalogName);
            //锁定
            node.SetAttribute("锁定", LockStatus ? "是" : "否");
            //保存子节点
            XmlNodeExtend childNode;
            // Each child writes itself into a fresh node through its own virtual save and is
            // attached only when that save succeeds. The child's type therefore decides what gets
            // written.
            foreach (ResStandardDesignCatalogEntity node1 in Children)
            {
                childNode = new XmlNodeExtend();
                if (node1.SaveXmlStorage(childNode))
                {
                    node.AddChild(childNode);
                }
            }
            return true;
        }
    }
}
