/*
 * Holds a regional price-adjustment type: area, price name and basis document, three labor
 * coefficients, and a list of material and machine coefficient rows. LoadXmlStorage and
 * SaveXmlStorage map it onto one XML node. The node's attributes hold the three strings, a LABOR
 * child holds the labor figures, and a STUFF_MACHINE child holds one child per RateAdjustEntity.
 * Each row reads and writes its own attributes through RateAdjustEntity.
 */
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;
using System.Collections.Generic;
namespace Model.ProjectModel
{
    public class RateAdjustTypeEntity : XmlStorageBase
    {
        /// <summary>
        /// 地区
        /// </summary>
        private string m_area;
        /// <summary>
        /// 价格名称
        /// </summary>
        private string m_priceName;
        /// <summary>
        /// 依据
        /// </summary>
        private string m_fileAccord;
        /// <summary>
        /// 建筑工人
        /// </summary>
        private decimal m_buildLabor;
        /// <summary>
        /// 安装工人
        /// </summary>
        private decimal m_installLabor;
        /// <summary>
        /// 拆除工人
        /// </summary>
        private decimal m_backoutLabor;

        /// <summary>
        /// 地区
        /// </summary>
        public string Area
        {
            get { return m_area; }
            set { m_area = value; }
        }
        /// <summary>
        /// 价格名称
        /// </summary>
        public string PriceName
        {
            get { return m_priceName; }
            set { m_priceName = value; }
        }
        /// <summary>
        /// 依据
        /// </summary>
        public string FileAccord
        {
            get { return m_fileAccord; }
            set { m_fileAccord = value; }
        }
        /// <summary>
        /// 建筑工人
        /// </summary>
        public decimal BuildLabor
        {
            get { return m_buildLabor; }
            set { m_buildLabor = value; }
        }
        /// <summary>
        /// 安装工人
        /// </summary>
        public decimal InstallLabor
        {
            get { return m_installLabor; }
            set { m_installLabor = value; }
        }
        /// <summary>
        /// 拆除工人
        /// </summary>
        public decimal BackoutLabor
        {
            get { return m_backoutLabor; }
            set { m_backoutLabor = value; }
        }
        /// <summary>
        /// Filled by LoadXmlStorage and written out by SaveXmlStorage. The setter replaces the list
        /// outright, so a list assigned here becomes the one that is persisted.
        /// </summary>
        private List<RateAdjustEntity> m_itemList = new List<RateAdjustEntity>();
        public List<RateAdjustEntity> RateAdjustItemList
        {
            get
            {
                return m_itemList;
            }
            set
            {
                m_itemList = value;
            }
        }

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // A missing node, or one without attributes, is rejected with false and leaves this
            // entity unchanged. Otherwise the method always returns true.
            if (null == node || null == node.Attributes) return false;
            Area = node.GetAttribute("地区");
            PriceName = node.GetAttribute("价格名称");
            FileAccord = node.GetAttribute("依据");
            XmlNodeExtend laborNode = node.GetFirstChildByName("LABOR");
            // Without a LABOR child, the three labor values keep their current values, which are
            // zero for a new instance.
            if (null != laborNode && null != laborNode.Attributes)
            {
                BuildLabor = CommonFunctions.ToDecimal(laborNode.GetAttribute("建筑"));
                InstallLabor = CommonFunctions.ToDecimal(laborNode.GetAttribute("安装"));
                BackoutLabor = CommonFunctions.ToDecimal(laborNode.GetAttribute("拆除"));
            }
            XmlNodeExtend lNode = node.GetFirstChildByName("STUFF_MACHINE");
            if (null != lNode)
            {
                // Every child of STUFF_MACHINE is read as a row regardless of its element name.
                // Rows are appended to the current list without clearing it.
                List<XmlNodeExtend> list = lNode.GetChildren();
                RateAdjustEntity item = null;
                foreach (XmlNodeExtend childNode in list)
                {
                    item = new RateAdjustEntity();
                    if (item.LoadXmlStorage(childNode))
                    {
                        m_itemList.Add(item);
                    }
                }
            }
            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Only a null node is rejected. Empty or null field values are still written.
            if (null == node) return false;
            node.SetAttribute("地区", Area);
            node.SetAttribute("价格名称", PriceName);
            node.SetAttribute("依据", FileAccord);
            // The LABOR and STUFF_MACHINE children are always added, even when the row list is
            // empty, so a saved node always has both sections for LoadXmlStorage to find.
            XmlNodeExtend laborNode = new XmlNodeExtend();
            laborNode.Name = "LABOR";
            node.AddChild(laborNode);
            laborNode.SetAttribute("建筑", BuildLabor.ToString());
            laborNode.SetAttribute("安装", InstallLabor.ToString());
            laborNode.SetAttribute("拆除", BackoutLabor.ToString());

            XmlNodeExtend lNode = new XmlNodeExtend();
            lNode.Name = "STUFF_MACHINE";
            node.AddChild(lNode);
            XmlNodeExtend node2 = null;
            // Each row goes into its own COEFFICIENT child. LoadXmlStorage checks only the
            // STUFF_MACHINE parent's name, not this one.
            foreach (RateAdjustEntity item in m_itemList)
            {
                node2 = new XmlNodeExtend();
                node2.Name = "COEFFICIENT";
                if (item.SaveXmlStorage(node2))
                {
                    lNode.AddChild(node2);
                }
            }
            return true;
        }
    }
}
