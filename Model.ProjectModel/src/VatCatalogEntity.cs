/*
 * Forms one chapter node of the VAT tree. Sub-chapters and VatCoefficientEntity items are both
 * stored as tree children, and the coefficients are also kept in VatCoefficientList, which
 * SearchVatItem scans. Loading reads VAT_CHAPTER children recursively and then VAT_ITEM children.
 * Saving walks Children and picks the element name from each child's runtime type, so chapters and
 * items are written back in their current order.
 */
using System.Collections.Generic;
using Data.DataAccess;

namespace Model.ProjectModel
{
    public class VatCatalogEntity : Base.BaseData.DataTreeBase<VatCatalogEntity>
    {
        /// <summary>
        /// 保存载入增值表中的调整系数
        /// </summary>
        private IList<VatCoefficientEntity> vatCoefficientList;

        /// <summary>
        /// 章节号
        /// </summary>
        private string chapterCode;

        /// <summary>
        /// 章节名称
        /// </summary>
        private string chapterName;
        /// <summary>
        /// 代码号
        /// </summary>
        private string code;



        public string ChapterCode
        {
            get { return chapterCode; }
            set { chapterCode = value; }
        }

        public string ChapterName
        {
            get { return chapterName; }
            set { chapterName = value; }
        }

        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        public IList<VatCoefficientEntity> VatCoefficientList
        {
            get { return vatCoefficientList; }
            set { vatCoefficientList = value; }
        }
        /// <summary>
        /// 构造函数初始化内部对象
        /// </summary>
        public VatCatalogEntity()
        {
            // Created here, so the list is never null unless the setter replaces it.
            VatCoefficientList = new List<VatCoefficientEntity>();
        }


        /// <summary>
        /// 当前项是否为叶节点
        /// </summary>
        /// <returns>是返回真，不是返回假</returns>
        public bool IsLeaf()
        {
            // Coefficient items count as children, so a chapter that holds only VAT_ITEM entries
            // is not a leaf.
            return (this.Children.Count == 0);
        }

        /// <summary>
        /// 从Xml节点加载配置信息
        /// </summary>
        /// <param name="node">Xml节点</param>
        /// <returns>成功载入返回真，失败为假</returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (null == node || (null == node.Attributes))
                return false;


            //读入Xml节中的属性
            ChapterCode = node.GetAttribute("章节号");
            ChapterName = node.GetAttribute("名称");
            // A missing 代码 becomes an empty string, so Code is never null after a load; an empty
            // code then matches any prefix in GetCatalogByCode.
            Code = node.GetAttribute("代码") ?? "";
            List<XmlNodeExtend> childNodeLst = null;
            childNodeLst = node.GetChildrenByName("VAT_CHAPTER");
            foreach (XmlNodeExtend childNode in childNodeLst)
            {
                VatCatalogEntity chapterEntity = new VatCatalogEntity();
                // Only sub-chapters that load successfully are attached.
                if (chapterEntity.LoadXmlStorage(childNode))
                {
                    AddChild(chapterEntity);
                }
            }

            VatCoefficientEntity vatCoeffEntity = null;
            childNodeLst = node.GetChildrenByName("VAT_ITEM");
            foreach (XmlNodeExtend childNode in childNodeLst)
            {
                vatCoeffEntity = new VatCoefficientEntity();
                if (vatCoeffEntity.LoadXmlStorage(childNode))
                {
                    // Each item takes the chapter's code, which replaces whatever its own base
                    // load read from 代码.
                    vatCoeffEntity.Code = this.Code;
                    AddChild(vatCoeffEntity);
                    // Every item goes into both collections: the search reads VatCoefficientList,
                    // while the save walks Children.
                    VatCoefficientList.Add(vatCoeffEntity);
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
            node.SetAttribute("章节号",ChapterCode);
            node.SetAttribute("名称", ChapterName);
            node.SetAttribute("代码", Code);

            foreach (VatCatalogEntity catalog in Children)
            {
                // Coefficients are also VatCatalogEntity objects, so this runtime type test is
                // what decides between VAT_ITEM and VAT_CHAPTER.
                if (catalog as VatCoefficientEntity != null)
                {
                    XmlNodeExtend childNode = new XmlNodeExtend();
                    childNode.Name = "VAT_ITEM";
                    if (catalog.SaveXmlStorage(childNode))
                    {
                        node.AddChild(childNode);
                    }
                }
                else
                {
                    XmlNodeExtend childNode = new XmlNodeExtend();
                    childNode.Name = "VAT_CHAPTER";
                    if (catalog.SaveXmlStorage(childNode))
                    {
                        node.AddChild(childNode);
                    }
                }
            }

            return true;
        }

    }
}
