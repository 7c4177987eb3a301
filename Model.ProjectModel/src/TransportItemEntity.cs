/*
 * Describes one transported material item. It holds a code and name, a loss rate, a packing
 * factor, and a share and a distance value for each of five transport modes: labor, car, ship,
 * tractor and cableway. All of these are persisted as attributes of one XML node. Every numeric
 * field uses -1 to mean "not given": the constructor starts them all at -1, LoadXmlStorage sets -1
 * for any absent attribute, and SaveXmlStorage writes an attribute only when its value differs
 * from -1. This keeps a node's set of attributes the same across a load and a save, so a mode the
 * source left unspecified stays unspecified.
 */
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;

namespace Model.ProjectModel
{
    /// <summary>
    /// 运输项目实体
    /// </summary>
    public class TransportItemEntity : XmlStorageBase
    {
        /// <summary>
        ///运输项目父实体名称
        /// </summary>
        private string m_parentName;
        /// <summary>
        /// 编码
        /// </summary>
        private string m_code;
        /// <summary>
        /// 名称
        /// </summary>
        private string m_name;
        /// <summary>
        /// 损耗率
        /// </summary>
        private decimal m_ullageRate;
        /// <summary>
        /// 包装系数
        /// </summary>
        private decimal m_packRate;
        /// <summary>
        /// 人力比例
        /// </summary>
        private decimal m_laborRate;
        /// <summary>
        /// 人力运输
        /// </summary>
        private decimal m_laborDistance;
        /// <summary>
        /// 汽车比例
        /// </summary>
        private decimal m_carRate;
        /// <summary>
        /// 汽车运输
        /// </summary>
        private decimal m_carDistance;
        /// <summary>
        /// 船舶比例
        /// </summary>
        private decimal m_shipRate;
        /// <summary>
        /// 船舶运输
        /// </summary>
        private decimal m_shipDistance;
        /// <summary>
        /// 拖拉机比例
        /// </summary>
        private decimal m_tractorRate;
        /// <summary>
        /// 拖拉机运输
        /// </summary>
        private decimal m_tractorDistance;
        /// <summary>
        /// 索道比例
        /// </summary>
        private decimal m_cablewayRate;
        /// <summary>
        /// 索道运输
        /// </summary>
        private decimal m_cablewayDistance;
        /// <summary>
        ///运输项目父实体名称
        /// </summary>
        public string ParentName
        {
            get
            {
                return m_parentName;
            }
            set
            {
                m_parentName = value;
            }
        }
        /// <summary>
        /// 编码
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
        /// 名称
        /// </summary>
        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

 
        /// <summary>
        /// 损耗率
        /// </summary>
        public decimal UllageRate
        {
            get
            {
                return m_ullageRate;
            }
            set
            {
                m_ullageRate = value;
            }
        }
        /// <summary>
        /// 包装系数
        /// </summary>
        public decimal PackRate
        {
            get
            {
                return m_packRate;
            }
            set
            {
                m_packRate = value;
            }
        }
        /// <summary>
        /// 人力比例
        /// </summary>
        public decimal LaborRate
        {
            get
            {
                return m_laborRate;
            }
            set
            {
                m_laborRate = value;
            }
        }
        /// <summary>
        /// 人力运输
        /// </summary>
        public decimal LaborDistance
        {
            get
            {
                return m_laborDistance;
            }
            set
            {
                m_laborDistance = value;
            }
        }
        /// <summary>
        /// 汽车比例
        /// </summary>
        public decimal CarRate
        {
            get
            {
                return m_carRate;
            }
            set
            {
                m_carRate = value;
            }
        }
        /// <summary>
        /// 汽车运输
        /// </summary>
        public decimal CarDistance
        {
            get
            {
                return m_carDistance;
            }
            set
            {
                m_carDistance = value;
            }
        }
        /// <summary>
        /// 船舶比例
        /// </summary>
        public decimal ShipRate
        {
            get
            {
                return m_shipRate;
            }
            set
            {
                m_shipRate = value;
            }
        }
        /// <summary>
        /// 船舶运输
        /// </summary>
        public decimal ShipDistance
        {
            get
            {
                return m_shipDistance;
            }
            set
            {
                m_shipDistance = value;
            }
        }
        /// <summary>
        /// 拖拉机比例
        /// </summary>
        public decimal TractorRate
        {
            get
            {
                return m_tractorRate;
            }
            set
            {
                m_tractorRate = value;
            }
        }
        /// <summary>
        /// 拖拉机运输
        /// </summary>
        public decimal TractorDistance
        {
            get
            {
                return m_tractorDistance;
            }
            set
            {
                m_tractorDistance = value;
            }
        }
        /// <summary>
        /// 索道比例
        /// </summary>
        public decimal CablewayRate
        {
            get
            {
                return m_cablewayRate;
            }
            set
            {
                m_cablewayRate = value;
            }
        }

        /// <summary>
        /// 索道运输
        /// </summary>
        public decimal CablewayDistance
        {
            get
            {
                return m_cablewayDistance;
            }
            set
            {
                m_cablewayDistance = value;
            }
        }
      /// <summary>
      /// Strings start empty and every numeric field starts at the -1 "not given" marker, so a new
      /// item saved without changes writes only ID and 名称.
      /// </summary>
      public TransportItemEntity()
        {
            // ParentName is set here and by callers only. Neither LoadXmlStorage nor
            // SaveXmlStorage reads or writes it.
            this.ParentName = string.Empty;
            this.Code = string.Empty;
            this.Name = string.Empty;
            this.PackRate = -1;
            this.UllageRate = -1;
            this.LaborRate = -1;
            this.LaborDistance = -1;
            this.CarRate = -1;
            this.CarDistance = -1;
            this.ShipRate = -1;
            this.ShipDistance = -1;
            this.TractorRate = -1;
            this.TractorDistance = -1;
            this.CablewayRate = -1;
            this.CablewayDistance = -1;
        }
        /// <summary>
        /// 从xml节点加载
        /// </summary>
        /// <param name="node">xml节点</param>
        /// <returns>是否成功</returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // A null node, or one without attributes, returns false, and TransportTypeEntity then
            // leaves that child out of its list. Otherwise every persisted field is overwritten,
            // so no value from an earlier load survives.
            if (null == node || null == node.Attributes) return false;
            // ID and 名称 are read unconditionally, and whatever GetAttribute returns for them is
            // stored as is.
            this.Code = node.GetAttribute("ID");
            this.Name = node.GetAttribute("名称");
            // Each numeric attribute is converted only when the node contains that key; otherwise
            // the field is set to -1. For example, a node with 损耗率="2" and no other numeric
            // attributes yields UllageRate 2 and -1 in every other numeric field.
            this.UllageRate = node.ContainsKey("损耗率") ? CommonFunctions.ToDecimal( node.GetAttribute("损耗率")) : -1;
            this.PackRate = node.ContainsKey("包装系数") ? CommonFunctions.ToDecimal( node.GetAttribute("包装系数")) : -1;
            // Shares and distances are read in pairs per transport mode. A node may give one value
            // of a pair without the other, and each is tracked on its own.
            this.LaborRate = node.ContainsKey("人力比例") ? CommonFunctions.ToDecimal( node.GetAttribute("人力比例")) : -1;
            this.LaborDistance = node.ContainsKey("人力运输") ? CommonFunctions.ToDecimal(node.GetAttribute("人力运输")) : -1;
            this.CarRate = node.ContainsKey("汽车比例") ? CommonFunctions.ToDecimal(node.GetAttribute("汽车比例")) : -1;
            this.CarDistance = node.ContainsKey("汽车运输") ? CommonFunctions.ToDecimal(node.GetAttribute("汽车运输")) : -1;
            this.ShipRate = node.ContainsKey("船舶比例") ? CommonFunctions.ToDecimal(node.GetAttribute("船舶比例")) : -1;
            this.ShipDistance = node.ContainsKey("船舶运输") ? CommonFunctions.ToDecimal(node.GetAttribute("船舶运输")) : -1;
            this.TractorRate = node.ContainsKey("拖拉机比例") ? CommonFunctions.ToDecimal(node.GetAttribute("拖拉机比例")) : -1;
            this.TractorDistance = node.ContainsKey("拖拉机运输") ? CommonFunctions.ToDecimal(node.GetAttribute("拖拉机运输")) : -1;
            this.CablewayRate = node.ContainsKey("索道比例") ? CommonFunctions.ToDecimal(node.GetAttribute("索道比例")) : -1;
            this.CablewayDistance = node.ContainsKey("索道运输") ? CommonFunctions.ToDecimal(node.GetAttribute("索道运输")) : -1;
            return true;
        }

        /// <summary>
        /// 保存到Xml节点
        /// </summary>
        /// <param name="node">父节点</param>
        /// <returns>是否成功</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Code and Name are always written, even when empty.
            node.SetAttribute("ID", this.Code);
            node.SetAttribute("名称", this.Name);
            // Skipping -1 values keeps absent attributes absent; in the example above, only ID, 名称
            // and 损耗率 would be written. A stored value of exactly -1 is treated the same as not
            // given.
            if (this.UllageRate != -1)
                node.SetAttribute("损耗率", this.UllageRate.ToString());
            if (this.PackRate != -1)
                node.SetAttribute("包装系数", this.PackRate.ToString());
            if (this.LaborRate != -1)
                node.SetAttribute("人力比例", this.LaborRate.ToString());
            if (this.LaborDistance != -1)
                node.SetAttribute("人力运输", this.LaborDistance.ToString());
            if (this.CarRate != -1)
                node.SetAttribute("汽车比例", this.CarRate.ToString());
            if (this.CarDistance != -1)
                node.SetAttribute("汽车运输", this.CarDistance.ToString());
            if (this.ShipRate != -1)
                node.SetAttribute("船舶比例", this.ShipRate.ToString());
            if (this.ShipDistance != -1)
                node.SetAttribute("船舶运输", this.ShipDistance.ToString());
            if (this.TractorRate != -1)
                node.SetAttribute("拖拉机比例", this.TractorRate.ToString());
            if (this.TractorDistance != -1)
                node.SetAttribute("拖拉机运输", this.TractorDistance.ToString());
            if (this.CablewayRate != -1)
                node.SetAttribute("索道比例", this.CablewayRate.ToString());
            if (this.CablewayDistance != -1)
                node.SetAttribute("索道运输", this.CablewayDistance.ToString());
            // Always returns true, so TransportTypeEntity always attaches the ITEM node it passed
            // in.
            return true;
        }
    }
}
