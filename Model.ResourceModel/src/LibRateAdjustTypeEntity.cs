/*
 * Holds one regional rate-adjustment set: area, price name, basis document, three labour
 * coefficients, and a list of LibRateAdjustEntity rows. Load reads the set's attributes from its
 * own node, the labour coefficients from the first LABOR child, and the rows from every child of
 * the first STUFF_MACHINE child. Save writes the same structure back: it always creates both child
 * nodes and names each row COEFFICIENT.
 */
using System.Collections.Generic;
using Base.BaseData;
using Data.DataAccess;
using Base.BaseSetting;

namespace Model.ResourceModel
{
    /// <summary>
    /// 类名：LibRateAdjustTypeEntity
    /// 描述：定额库费率调整实体类
    /// </summary>
    public class LibRateAdjustTypeEntity : XmlStorageBase
    {
        #region DataMember

        /// <summary>
        /// Rows are appended to this list during load and it is never cleared there. Assigning
        /// RateAdjustItemList replaces the list as a whole.
        /// </summary>
        List<LibRateAdjustEntity> m_itemList = new List<LibRateAdjustEntity>();

        string m_area;

        string m_priceName;

        string m_fileAccord;

        decimal m_buildLabor;

        decimal m_installLabor;

        decimal m_backoutLabor;

        #endregion

        #region Properties
        /// <summary>
        /// 地区
        /// </summary>
        public string Area
        {
            get { return m_area; }
            set { m_area = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string PriceName
        {
            get { return m_priceName; }
            set { m_priceName = value; }
        }

        /// <summary>
        /// 文件依据
        /// </summary>
        public string FileAccord
        {
            get { return m_fileAccord; }
            set { m_fileAccord = value; }
        }

        /// <summary>
        /// 建筑人系数
        /// </summary>
        public decimal BuildLabor
        {
            get { return m_buildLabor; }
            set { m_buildLabor = value; }
        }

        /// <summary>
        /// 安装人系数
        /// </summary>
        public decimal InstallLabor
        {
            get { return m_installLabor; }
            set { m_installLabor = value; }
        }

        /// <summary>
        /// 拆除人系数
        /// </summary>
        public decimal BackoutLabor
        {
            get { return m_backoutLabor; }
            set { m_backoutLabor = value; }
        }

        /// <summary>
        /// 费率调整列表
        /// </summary>
        public List<LibRateAdjustEntity> RateAdjustItemList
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

        #endregion

        #region Public Method
        /// <summary>
        /// 装载数据，XML反序列化
        /// </summary>
        /// <param name="node">XML节点</param>
        /// <returns>true|false</returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Returns false when the node or its attribute set is missing. That lets a caller skip
            // this set.
            if (null == node || null == node.Attributes)
            {
                return false;
            }
            m_area = node.GetAttribute("地区");
            m_priceName = node.GetAttribute("价格名称");
            m_fileAccord = node.GetAttribute("依据");

            // Only the first LABOR child is read. If it is absent or has no attributes, the three
            // labour coefficients keep their current values, which are zero on a new instance.
            XmlNodeExtend laborNode = node.GetFirstChildByName("LABOR");
            if (null != laborNode && null != laborNode.Attributes)
            {
                m_buildLabor = laborNode.GetAttribute("建筑").ToDecimal();
                m_installLabor = laborNode.GetAttribute("安装").ToDecimal();
                m_backoutLabor = laborNode.GetAttribute("拆除").ToDecimal();
            }

            // Every child of STUFF_MACHINE becomes a row whatever its element name, because
            // GetChildren does not filter by name. Save always names those children COEFFICIENT.
            XmlNodeExtend itemNode = node.GetFirstChildByName("STUFF_MACHINE");
            if (null != itemNode)
            {
                List<XmlNodeExtend> childNodeList = itemNode.GetChildren();
                LibRateAdjustEntity entity;
                foreach (XmlNodeExtend childNode in childNodeList)
                {
                    entity = new LibRateAdjustEntity();
                    // A row's load always returns true, so each child here is added.
                    if (entity.LoadXmlStorage(childNode))
                    {
                        m_itemList.Add(entity);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 存储数据，XML存储
        /// </summary>
        /// <param name="node">XML节点</param>
        /// <returns>true|false</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
            {
                return false;
            }
            node.SetAttribute("地区", Area);
            node.SetAttribute("价格名称", PriceName);
            node.SetAttribute("依据", FileAccord);

            // The LABOR node is written even when all three coefficients are zero, so a reload
            // finds the same structure.
            XmlNodeExtend laborNode = new XmlNodeExtend();
            laborNode.Name = "LABOR";
            node.AddChild(laborNode);
            laborNode.SetAttribute("建筑", BuildLabor.ToString());
            laborNode.SetAttribute("安装", InstallLabor.ToString());
            laborNode.SetAttribute("拆除", BackoutLabor.ToString());

            // STUFF_MACHINE is written even when the list is empty. In that case it has no
            // children and load adds no rows.
            XmlNodeExtend itemNode = new XmlNodeExtend();
            itemNode.Name = "STUFF_MACHINE";
            node.AddChild(itemNode);
            XmlNodeExtend childNode;
            foreach (LibRateAdjustEntity entity in m_itemList)
            {
                childNode = new XmlNodeExtend();
                childNode.Name = "COEFFICIENT";
                // A row's save always returns true, so every row is written.
                if (entity.SaveXmlStorage(childNode))
                {
                    itemNode.AddChild(childNode);
                }
            }
            return true;
        }
        #endregion
    }
}
