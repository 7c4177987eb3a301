/*
 * Reads the hardware catalog from an XML-backed file into a tree of MetalCatalogEntity nodes, each
 * carrying a name, hardware name, formula, formula title and decimal places. Open loads the
 * document and hands the root element to LoadXmlStorage, which recurses through nested "Hardware"
 * elements. Each node may also build three helper trees from its own child elements: expression
 * items, a column header tree and parameter rows. The header tree must be built before the
 * parameter rows, because each row takes its column layout from that header.
 */
using System.Collections.Generic;
using Base.BaseData;
using Base.BaseSetting;
using Base;
using Data.DataAccess;

namespace Tool.MetalConvertTool
{
    public class MetalCatalogEntity : DataTreeBase<MetalCatalogEntity>
    {
        // 最外层列表
        private string m_name;
        private string m_metalName;
        private string m_formula;
        private string m_formulaTitle;
        private int m_decimalPlaces;

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// 五金名称
        /// </summary>
        public string MetalName
        {
            get { return m_metalName; }
            set { m_metalName = value; }
        }

        /// <summary>
        /// 公式
        /// </summary>
        public string Formula
        {
            get { return m_formula; }
            set { m_formula = value; }
        }

        /// <summary>
        /// 公式显示标题
        /// </summary>
        public string FormulaTitle
        {
            get { return m_formulaTitle; }
            set { m_formulaTitle = value; }
        }

        /// <summary>
        /// 结果小数点位数
        /// </summary>
        public int DecimalPlaces
        {
            get { return m_decimalPlaces; }
            set { m_decimalPlaces = value; }
        }

        /// <summary>
        /// 标题属性
        /// </summary>
        private ParameterHeaderEntity m_parameterHeader = null;
        /// <summary>
        /// Stays null unless the node has a HardWareHead element; the children of this container
        /// are the top-level columns.
        /// </summary>
        public ParameterHeaderEntity ParameterHeader
        {
            get
            {
                return m_parameterHeader;
            }
        }

        /// <summary>
        /// 表格参数属性
        /// </summary>
        private MetalParameterEntity m_parameterEntity = null;
        /// <summary>
        /// Container whose children are the parameter rows; null when the node has no
        /// HardWareParameter element.
        /// </summary>
        public MetalParameterEntity ParameterEntity
        {
            get
            {
                return m_parameterEntity;
            }
        }

        /// <summary>
        /// 参数说明
        /// </summary>
        private MetalParameterDiscriptionEntity m_parameterDiscriptionEntity = null;
        /// <summary>
        /// Container that carries only ShowValueColumn; its children are the expression items. Null
        /// when no ExpressionItem element exists.
        /// </summary>
        public MetalParameterDiscriptionEntity ParameterDiscription
        {
            get
            {
                return m_parameterDiscriptionEntity;
            }
        }

        public MetalCatalogEntity()
        {
        }

        /// <summary>
        /// The filePath argument is overwritten with a fixed path under SystemPath.ApplicationPath,
        /// so every call reads the same Hardware.binary file whatever is passed in.
        /// </summary>
        public bool Open(string filePath)
        {
            XmlDocumentExtend xmlDoc = new XmlDocumentExtend();
            filePath = SystemPath.ApplicationPath + "\\工具图元\\五金工具\\Hardware.binary";

            // A failed load shows a popup and returns false before any field of this node is
            // changed.
            if (!xmlDoc.Load(filePath, false))
            {
                PopMessage.PopupMessage("打开文件失败", true);
                return false;
            }

            // 加载总节点数据
            XmlNodeExtend rootNode = xmlDoc.GetRootNode();
            if (null == rootNode)
            {
                return false;
            }

            // The root element fills this instance itself, so the object Open is called on becomes
            // the catalog root rather than getting a new child.
            if (!this.LoadXmlStorage(rootNode))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills this node's own attributes, then builds child catalog nodes and the three helper
        /// trees. Each part is read only when its element is present, and the method returns true
        /// once it finishes.
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // 读取属性
            this.Name = node.GetAttribute("名称");
            this.MetalName = node.GetAttribute("五金名称");
            this.Formula = node.GetAttribute("公式");
            this.FormulaTitle = node.GetAttribute("公式标题");
            this.DecimalPlaces = node.GetAttribute("结果小数点位数").ToInt();

            // 加载其孩子
            List<XmlNodeExtend> metalCatalogList = node.GetChildrenByName("Hardware");
            foreach (XmlNodeExtend metalCatalogNode in metalCatalogList)
            {
                // Each child is attached before it loads, so it already has its parent when its
                // own LoadXmlStorage runs. The recursion goes as deep as the Hardware elements
                // nest.
                MetalCatalogEntity metalCatalogItem = new MetalCatalogEntity();
                this.AddChild(metalCatalogItem);
                metalCatalogItem.LoadXmlStorage(metalCatalogNode);
            }

            // 表达式
            XmlNodeExtend expressionItemNode = node.GetFirstChildByName("ExpressionItem");
            if (expressionItemNode != null)
            {
                // The container made here gets only the ShowValueColumn flag; its name and other
                // fields stay unset.
                m_parameterDiscriptionEntity = new MetalParameterDiscriptionEntity();
                m_parameterDiscriptionEntity.ShowValueColumn = MetalParameterDiscriptionEntity.GetBoolFromStr(expressionItemNode.GetAttribute("是否显示数量列"));

                List<XmlNodeExtend> expressionList = expressionItemNode.GetChildrenByName("Item");
                foreach (XmlNodeExtend expression in expressionList)
                {
                    // Items are attached before loading, the same order used for the other trees.
                    MetalParameterDiscriptionEntity metalDiscription = new MetalParameterDiscriptionEntity();
                    m_parameterDiscriptionEntity.AddChild(metalDiscription);
                    metalDiscription.LoadXmlStorage(expression);
                }
            }

            // 标题
            XmlNodeExtend hardWareHeadNode = node.GetFirstChildByName("HardWareHead");
            if (hardWareHeadNode != null)
            {
                // The container itself reads no attributes; only its IsFixed can change, set by
                // columns that have sub-columns.
                m_parameterHeader = new ParameterHeaderEntity();
                List<XmlNodeExtend> headList = hardWareHeadNode.GetChildrenByName("Item");
                foreach (XmlNodeExtend header in headList)
                {
                    ParameterHeaderEntity headItem = new ParameterHeaderEntity();
                    m_parameterHeader.AddChild(headItem);
                    headItem.LoadXmlStorage(header);
                }
            }

            // 参数
            XmlNodeExtend hardWareParameterNode = node.GetFirstChildByName("HardWareParameter");
            if (hardWareParameterNode != null)
            {
                // The container receives the header tree, and each row below reads that header
                // back from its parent. The header therefore has to be loaded in the block above.
                m_parameterEntity = new MetalParameterEntity(m_parameterHeader);
                List<XmlNodeExtend> paraList = hardWareParameterNode.GetChildrenByName("Item");
                foreach (XmlNodeExtend para in paraList)
                {
                    // The row uses the parameterless constructor and takes its header from the
                    // parent during LoadXmlStorage, so AddChild must run first.
                    MetalParameterEntity paraItem = new MetalParameterEntity();
                    m_parameterEntity.AddChild(paraItem);
                    paraItem.LoadXmlStorage(para);
                }
            }

            return true;
        }
    }
}
