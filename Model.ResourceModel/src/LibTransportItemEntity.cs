/*
 * Holds one transport-adjustment row: code, name, loss rate, and a share and a haul distance for
 * each of five carriers (labour, car, ship, tractor, cableway). The value -1 marks a number that
 * is absent. The constructor sets every number to -1, load sets -1 for each attribute the node
 * lacks, and save writes only numbers other than -1. As a result, a missing attribute stays
 * missing after a load and save. LibTransportTypeEntity creates one row per child node and saves
 * each as ITEM.
 */
using Base.BaseData;
using Data.DataAccess;
using Base.BaseSetting;

namespace Model.ResourceModel
{
    /// <summary>
    /// 类名：LibTransportItemEntity
    /// 描述：定额库运输调整系数项实体类
    /// </summary>
    public class LibTransportItemEntity : XmlStorageBase
    {
        #region DataMember

        string m_code;

        string m_name;

        decimal m_ullageRate;

        decimal m_laborRate;

        decimal m_laborDistance;

        decimal m_carRate;

        decimal m_carDistance;

        decimal m_shipRate;

        decimal m_shipDistance;

        decimal m_tractorRate;

        decimal m_tractorDistance;

        decimal m_cablewayRate;

        decimal m_cablewayDistance;

        #endregion

        #region Properties
        /// <summary>
        /// 运输编号
        /// </summary>
        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// 损耗率
        /// </summary>
        public decimal UllageRate
        {
            get { return m_ullageRate; }
            set { m_ullageRate = value; }
        }

        /// <summary>
        /// 人力比例
        /// </summary>
        public decimal LaborRate
        {
            get { return m_laborRate; }
            set { m_laborRate = value; }
        }

        /// <summary>
        /// 人力运距
        /// </summary>
        public decimal LaborDistance
        {
            get { return m_laborDistance; }
            set { m_laborDistance = value; }
        }

        /// <summary>
        /// 汽车比例
        /// </summary>
        public decimal CarRate
        {
            get { return m_carRate; }
            set { m_carRate = value; }
        }

        /// <summary>
        /// 汽车运距
        /// </summary>
        public decimal CarDistance
        {
            get { return m_carDistance; }
            set { m_carDistance = value; }
        }

        /// <summary>
        /// 轮船比例
        /// </summary>
        public decimal ShipRate
        {
            get { return m_shipRate; }
            set { m_shipRate = value; }
        }

        /// <summary>
        /// 轮船运距
        /// </summary>
        public decimal ShipDistance
        {
            get { return m_shipDistance; }
            set { m_shipDistance = value; }
        }

        /// <summary>
        /// 拖拉机比例
        /// </summary>
        public decimal TractorRate
        {
            get { return m_tractorRate; }
            set { m_tractorRate = value; }
        }

        /// <summary>
        /// 拖拉机运距
        /// </summary>
        public decimal TractorDistance
        {
            get { return m_tractorDistance; }
            set { m_tractorDistance = value; }
        }

        /// <summary>
        /// 索道比例
        /// </summary>
        public decimal CablewayRate
        {
            get { return m_cablewayRate; }
            set { m_cablewayRate = value; }
        }

        /// <summary>
        /// 索道运距
        /// </summary>
        public decimal CablewayDistance
        {
            get { return m_cablewayDistance; }
            set { m_cablewayDistance = value; }
        }

        #endregion

        #region Public Method

        /// <summary>
        /// 初始化
        /// </summary>
        public LibTransportItemEntity()
        {
            // Code and Name start empty rather than null, and numbers start at -1 for "not given".
            Code = string.Empty;
            Name = string.Empty;
            // A real value of -1 cannot be kept, because SaveXmlStorage treats it as absent and
            // drops it.
            UllageRate = -1;
            LaborRate = -1;
            LaborDistance = -1;
            CarRate = -1;
            CarDistance = -1;
            ShipRate = -1;
            ShipDistance = -1;
            TractorRate = -1;
            TractorDistance = -1;
            CablewayRate = -1;
            CablewayDistance = -1;
        }
        #endregion

        #region IXmlStorage 成员
        /// <summary>
        /// 装载数据，XML反序列化
        /// </summary>
        /// <param name="node">XML节点</param>
        /// <returns>true|false</returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Returns false when there is no node or no attribute set. The owning type then skips
            // this row.
            if (null == node || null == node.Attributes)
            {
                return false;
            }

            // ID is stored in Code and 名称 in Name, both taken as they are.
            Code = node.GetAttribute("ID");
            Name = node.GetAttribute("名称");
            // ContainsKey tests only whether the attribute exists. An attribute that is present
            // but empty still goes to ToDecimal instead of becoming -1. For example, 损耗率="2" gives
            // UllageRate 2, while a node without 汽车比例 leaves CarRate at -1.
            UllageRate = node.ContainsKey("损耗率") ? node.GetAttribute("损耗率").ToDecimal() : -1;
            LaborRate = node.ContainsKey("人力比例") ? node.GetAttribute("人力比例").ToDecimal() : -1;
            // Distances use attribute names ending in 运输, and these same names are written on
            // save. Load and save must keep these names in step.
            LaborDistance = node.ContainsKey("人力运输") ? node.GetAttribute("人力运输").ToDecimal() : -1;
            CarRate = node.ContainsKey("汽车比例") ? node.GetAttribute("汽车比例").ToDecimal() : -1;
            CarDistance = node.ContainsKey("汽车运输") ? node.GetAttribute("汽车运输").ToDecimal() : -1;
            // The ship fields read the 船舶 attributes, the same names SaveXmlStorage writes.
            ShipRate = node.ContainsKey("船舶比例") ? node.GetAttribute("船舶比例").ToDecimal() : -1;
            ShipDistance = node.ContainsKey("船舶运输") ? node.GetAttribute("船舶运输").ToDecimal() : -1;
            TractorRate = node.ContainsKey("拖拉机比例") ? node.GetAttribute("拖拉机比例").ToDecimal() : -1;
            TractorDistance = node.ContainsKey("拖拉机运输") ? node.GetAttribute("拖拉机运输").ToDecimal() : -1;
            CablewayRate = node.ContainsKey("索道比例") ? node.GetAttribute("索道比例").ToDecimal() : -1;
            CablewayDistance = node.ContainsKey("索道运输") ? node.GetAttribute("索道运输").ToDecimal() : -1;

            return true;
        }

        /// <summary>
        /// 存储数据，XML存储
        /// </summary>
        /// <param name="node">XML节点</param>
        /// <returns>true|false</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // ID and name are always written, even when empty.
            node.SetAttribute("ID", Code);
            node.SetAttribute("名称", Name);
            // This is a decimal comparison, so a value of -1.0 also equals -1 and is dropped, the
            // same as an unset value.
            if (UllageRate != -1)
                node.SetAttribute("损耗率", UllageRate.ToString());
            if (LaborRate != -1)
                node.SetAttribute("人力比例", LaborRate.ToString());
            if (LaborDistance != -1)
                node.SetAttribute("人力运输", LaborDistance.ToString());
            if (CarRate != -1)
                node.SetAttribute("汽车比例", CarRate.ToString());
            if (CarDistance != -1)
                node.SetAttribute("汽车运输", CarDistance.ToString());
            if (ShipRate != -1)
                node.SetAttribute("船舶比例", ShipRate.ToString());
            if (ShipDistance != -1)
                node.SetAttribute("船舶运输", ShipDistance.ToString());
            if (TractorRate != -1)
                node.SetAttribute("拖拉机比例", TractorRate.ToString());
            if (TractorDistance != -1)
                node.SetAttribute("拖拉机运输", TractorDistance.ToString());
            if (CablewayRate != -1)
                node.SetAttribute("索道比例", CablewayRate.ToString());
            if (CablewayDistance != -1)
                node.SetAttribute("索道运输", CablewayDistance.ToString());
            // Always reports success, so the owner writes every row.
            return true;
        }
        #endregion
    }
}
