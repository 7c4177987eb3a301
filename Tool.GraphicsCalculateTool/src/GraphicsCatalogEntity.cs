/*
 * Holds one node of the shape catalog tree, loaded recursively from an XML catalog file. Open
 * reads the file and passes its root to LoadXmlStorage, which fills the name, image and formula
 * attributes. It then builds a collapsed child node for each FormulaItem element and gathers the
 * node's parameters from the Item elements under its first ExpressionItem element. The parameters
 * hang as children of one container entity in ParameterDiscription, which stays null when the node
 * has no ExpressionItem.
 */
using System.Collections.Generic;

using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;

namespace Tool.GraphicsCalculateTool
{
    public class GraphicsCatalogEntity : DataTreeBase<GraphicsCatalogEntity>
    {
        private GraphicsParameterDiscriptionEntity m_discription;

        private string m_Name;
        private string m_ImageFile;
        private string m_Formula;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        public string ImageFile
        {
            get { return m_ImageFile; }
            set { m_ImageFile = value; }
        }
        public string Formula
        {
            get { return m_Formula; }
            set { m_Formula = value; }
        }
        public GraphicsParameterDiscriptionEntity ParameterDiscription
        {
            get { return m_discription; }
            set { m_discription = value; }
        }

        /// <summary>
        /// Returns false on any failure, showing a message box only when the file itself cannot be
        /// loaded; on success this entity is the root of the catalog.
        /// </summary>
        public bool Open(string filePath)
        {
            XmlDocumentExtend xmlDoc = new XmlDocumentExtend();
            filePath = SystemPath.ApplicationPath + @"\工具图元\图形算量\GraphicsCalculate.binary";
            if (!xmlDoc.Load(filePath, false))
            {
                PopMessage.PopupMessage("打开文件失败", true);
                return false;
            }
            XmlNodeExtend rootNode = xmlDoc.GetRootNode();
            if (null == rootNode)
            {
                return false;
            }
            if (!LoadXmlStorage(rootNode))
            {
                return false;
            }
            return true;
        }
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            Name = node.GetAttribute("名称");
            ImageFile = node.GetAttribute("图片");
            Formula = node.GetAttribute("公式");

            List<XmlNodeExtend> chlist = node.GetChildrenByName("FormulaItem");
            foreach (XmlNodeExtend t in chlist)
            {
                GraphicsCatalogEntity tempGrahicsEntity = new GraphicsCatalogEntity();
                tempGrahicsEntity.Expanded = false;
                // Each child is attached to this node before its own subtree is loaded.
                this.AddChild(tempGrahicsEntity, -1);
                tempGrahicsEntity.LoadXmlStorage(t);
            }

            XmlNodeExtend pdNode = node.GetFirstChildByName("ExpressionItem");
            if (pdNode == null)
            {
                return true;
            }
            // The container carries no attributes of its own; the form reads only its Children.
            m_discription = new GraphicsParameterDiscriptionEntity();

            List<XmlNodeExtend> pdlist = pdNode.GetChildrenByName("Item");
            foreach (XmlNodeExtend t in pdlist)
            {
                GraphicsParameterDiscriptionEntity tempParamDescriptionEntity = new GraphicsParameterDiscriptionEntity();
                m_discription.AddChild(tempParamDescriptionEntity, -1);
                tempParamDescriptionEntity.LoadXmlStorage(t);
            }

            return true;
        }
    }
}
