/*
 * Loads and saves a quantity catalog tree and a list of combination entries as XML. The XML lives
 * either in a named entry inside a zipped file or in a standalone file. IsItemBill chooses the
 * entry name the catalog uses, so Open and Save must see the same value to reach the same entry.
 * Entities are created through QuantityFactory with the owning project, and loaded items are
 * appended to RootCatalogEntity and CombinationList rather than replacing them. Catalogs sit as
 * CATALOG_ITEM children of a CATALOG_TEMPLATE element; combinations sit as COMBINATION children of
 * the root.
 */
using Data.DataAccess;
using Base.BaseData;
using System.Collections.Generic;
using Base.BaseSetting;
using Base.CustomControls;

namespace Model.ProjectModel
{
    /// <summary>
    /// 工程量条目管理器
    /// </summary>
    public class QuantityEntityManager:XmlStorageBase
    {
        /// <summary>
        /// 根目录条目
        /// </summary>
        public CatalogEntity RootCatalogEntity = new CatalogEntity();

        /// <summary>
        /// Filled by OpenCombination and written by SaveCombination; loading appends items, and
        /// nothing here clears the list.
        /// </summary>
        public List<QuantityBaseEntity> CombinationList = new List<QuantityBaseEntity>();
        /// <summary>
        /// 工程条目管理器构造函数
        /// </summary>
        public QuantityEntityManager(ProjectEntity project)
        {
            // The project is kept so that every catalog and combination entity created while
            // loading is bound to it.
            this.m_project = project;
        }

        private ProjectEntity m_project = null;

        /// <summary>
        /// Selects the zipped entry name used by Open and Save; combinations always use their own
        /// fixed entry name.
        /// </summary>
        public bool IsItemBill = false;

        public bool Open(string path, bool bZipFile)
        {
            XmlDocumentExtend xmlDoc = new XmlDocumentExtend();
            // A zipped file is read by entry name; otherwise path is loaded as a plain XML file.
            if (bZipFile)
            {
                string fileName = IsItemBill ? "其他项目清单" : "工程量编辑";

                if (!xmlDoc.Load(path, fileName + SystemPath.RESOURCE_FILE_TYPE, 2048, "", false)) return false;
            }
            else
            {
                if (!xmlDoc.Load(path, false)) return false;
            }
            XmlNodeExtend node = xmlDoc.GetRootNode();
            if (null == node) return false;
            // The document is unloaded only after a successful load; any failure returns false.
            if (LoadXmlStorage(node))
            {
                xmlDoc.Unload();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 保存工程文件
        /// </summary>
        /// <param name="path"></param>
        /// <param name="bZipFile"></param>
        /// <returns></returns>
        public bool Save(string path, bool bZipFile)
        {
            XmlDocumentExtend xmlDoc = new XmlDocumentExtend();
            XmlNodeExtend rootNode = xmlDoc.GetRootNode();
            // When the new document has no root, one named PROJECT_QUANTITY_EDIT is created and
            // set.
            if (null == rootNode)
            {
                rootNode = new XmlNodeExtend();
                rootNode.Name = "PROJECT_QUANTITY_EDIT";
                xmlDoc.SetRootNode(rootNode);
            }
            // Storage is built before anything is written, so a storage failure saves nothing.
            if (!SaveXmlStorage(rootNode)) return false;
            string fileName = IsItemBill ? "其他项目清单" : "工程量编辑";
            if (bZipFile)
            {
                return xmlDoc.Save(path, fileName + SystemPath.RESOURCE_FILE_TYPE, "", false, false);
            }
            else
            {
                return xmlDoc.Save(path, false, false);
            }
        }

        public bool OpenCombination(string path, bool bZipFile)
        {
            XmlDocumentExtend xmlDoc = new XmlDocumentExtend();
            if (bZipFile)
            {
                if (!xmlDoc.Load(path, "组合件录入" + SystemPath.RESOURCE_FILE_TYPE, 2048, "", false)) return false;
            }
            else
            {
                if (!xmlDoc.Load(path, false)) return false;
            }
            XmlNodeExtend node = xmlDoc.GetRootNode();
            if (null == node) return false;
            
            if (LoadCombinationStorage(node))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 加载组合件录入数据
        /// </summary>
        private bool LoadCombinationStorage(XmlNodeExtend node)
        {
            if (node == null || null == node.Attributes) return false;
            // Every COMBINATION child is tried; a node that fails to load is dropped, and the
            // method still returns true.
            List<XmlNodeExtend> combinationNodeList = node.GetChildrenByName("COMBINATION");
            CombinationEntity combinationEntity = null;
            foreach (XmlNodeExtend combinationNode in combinationNodeList)
            {
                // The cast assumes the factory returns a CombinationEntity for the COMBINATION
                // type.
                combinationEntity = QuantityFactory.GetInstance(DefineEnum.QuantityType.COMBINATION, m_project) as CombinationEntity;
                if (combinationEntity.LoadXmlStorage(combinationNode))
                {
                    CombinationList.Add(combinationEntity);
                }
            }
            return true;
        }

        public bool SaveCombination(string path, bool bZipFile)
        {
            XmlDocumentExtend xmlDoc = new XmlDocumentExtend();
            XmlNodeExtend rootNode = xmlDoc.GetRootNode();
            if (null == rootNode)
            {
                rootNode = new XmlNodeExtend();
                rootNode.Name = "COMBINATION_LIST";
                xmlDoc.SetRootNode(rootNode);
            }
            // If building the combination nodes fails, no file is written.
            if (!SaveCombinationStorage(rootNode)) return false;
            if (bZipFile)
            {
                return xmlDoc.Save(path, "组合件录入" + SystemPath.RESOURCE_FILE_TYPE, "", false, false);
            }
            else
            {
                return xmlDoc.Save(path, false, false);
            }
        }

        /// <summary>
        /// 保存快捷组合件数据
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool SaveCombinationStorage(XmlNodeExtend node)
        {
            XmlNodeExtend combinationNodeExtend;
            foreach (QuantityBaseEntity catalogEntity in CombinationList)
            {
                combinationNodeExtend = new XmlNodeExtend();
                combinationNodeExtend.Name = "COMBINATION";
                // Entries whose SaveXmlStorage fails are left out of the document instead of
                // stopping the save.
                if (catalogEntity.SaveXmlStorage(combinationNodeExtend))
                {
                    node.AddChild(combinationNodeExtend);
                }
            }
            return true;
        }


        /// <summary>
        /// 加载文本储存
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (node == null || null == node.Attributes) return false;
            // Without a CATALOG_TEMPLATE child nothing is loaded, but true is still returned.
            XmlNodeExtend templateNode = node.GetFirstChildByName("CATALOG_TEMPLATE");
            if (templateNode != null)
            {
                List<XmlNodeExtend> jobNormDataNodeList = templateNode.GetChildrenByName("CATALOG_ITEM");
                CatalogEntity catalogEntity;
                foreach (XmlNodeExtend catalogNode in jobNormDataNodeList)
                {
                    catalogEntity = QuantityFactory.GetInstance(DefineEnum.QuantityType.CATALOG, m_project) as CatalogEntity;
                    // Catalogs that load are added under the root; ones that fail are skipped
                    // without failing the whole load.
                    if (catalogEntity.LoadXmlStorage(catalogNode))
                    {
                        RootCatalogEntity.AddChild(catalogEntity, -1);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 保存目录模板
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            XmlNodeExtend templateNodeExtend = new XmlNodeExtend();
            templateNodeExtend.Name = "CATALOG_TEMPLATE";
            // The template element is attached even when there are no catalogs, so an empty tree
            // saves as an empty CATALOG_TEMPLATE.
            node.AddChild(templateNodeExtend);

            XmlNodeExtend catalogNodeExtend;
            // Only direct children of the root are written here; deeper levels depend on each
            // CatalogEntity's own SaveXmlStorage.
            foreach (CatalogEntity catalogEntity in RootCatalogEntity.Children)
            {
                catalogNodeExtend = new XmlNodeExtend();
                catalogNodeExtend.Name = "CATALOG_ITEM";
                if (catalogEntity.SaveXmlStorage(catalogNodeExtend))
                {
                    templateNodeExtend.AddChild(catalogNodeExtend);
                }
            }
            return true;
        }
    }
}
