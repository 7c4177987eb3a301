/*
 * Holds four fee rates, a map from control name to entered text, and a list of terrain soil rows,
 * and moves them to and from an XML node tree. Loading copies the attributes of every child node
 * into the map, then reads the four rates out of it by fixed key names. Saving first writes the
 * rates back into the map under those same keys, then emits one ITEM child per map entry and a
 * TerrainSoilList child. When no terrain rows are loaded, one default row per terrain type is
 * created. Loading also resets the shared GlobalVariables.TaxRate to 0.
 */
using System;
using System.Collections.Generic;
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;
using Model.CommonModel;
using static Base.BaseData.DefineEnum;
namespace Model.ResourceModel
{
    /// <summary>
    /// 基本费率参数配置文件定义
    /// </summary>
    public class LibBaseInfoEntity : XmlStorageBase, ICloneable
    {
        #region

        /// <summary>
        /// 设备运输保险费费率 
        /// </summary>
        private decimal m_equipmentTransportMixRate;

        /// <summary>
        /// 材料运输费费率
        /// </summary>
        private decimal m_materialTransportRate;

        /// <summary>
        /// 材料保管费费率
        /// </summary>
        private decimal m_materialCustodyRate;

        /// <summary>
        /// 营业税费率
        /// </summary>
        private decimal m_taxRate;

        /// <summary>
        /// k-号 v-值 对应 <用户控件名称，用户输入数值>
        /// </summary>
        private Dictionary<string, string> m_baseInfoUserControlDictionary;


        /// <summary>
        /// 设备运输保险费费率
        /// </summary>
        public decimal EquipmentTransportMixRate
        {
            get
            {
                return m_equipmentTransportMixRate;
            }
            set
            {
                m_equipmentTransportMixRate = value;
            }
        }

        /// <summary>
        /// 材料运输费费率
        /// </summary>
        public decimal MaterialTransportRate
        {
            get
            {
                return m_materialTransportRate;
            }
            set
            {
                m_materialTransportRate = value;
            }
        }
        /// <summary>
        /// 材料保管费费率
        /// </summary>
        public decimal MaterialCustodyRate
        {
            get
            {
                return m_materialCustodyRate;
            }
            set
            {
                m_materialCustodyRate = value;
            }
        }

        /// <summary>
        /// 营业税费率
        /// </summary>
        public decimal TaxRate
        {
            get
            {
                return m_taxRate;
            }
            set
            {
                m_taxRate = value;
            }
        }
        /// <summary>
        /// k-号 v-值 对应 <用户控件名称，用户输入数值>
        /// </summary>
        public Dictionary<string, string> BaseInfoUserControlDictionary
        {
            get
            {
                return m_baseInfoUserControlDictionary;
            }
            set
            {
                m_baseInfoUserControlDictionary = value;
            }
        }

        /// <summary>
        /// 建设主要场地土质
        /// </summary>
        public List<TerrainSoilEntity> TerrainSoilList = new List<TerrainSoilEntity>();

        #endregion

        #region 构造函数

        public LibBaseInfoEntity()
        {
            m_baseInfoUserControlDictionary = new Dictionary<string, string>();
        }

        #endregion


        #region XMLStorage及对象克隆
        /// <summary>
        /// MemberwiseClone is a shallow copy, so the clone shares the same dictionary and the same
        /// TerrainSoilList instance with the original; a change to either collection shows in both.
        /// </summary>
        public object Clone()
        {
            LibBaseInfoEntity cloneObj = base.MemberwiseClone() as LibBaseInfoEntity;
            return cloneObj;
        }

        /// <summary>
        /// 读取数据.
        /// </summary>
        /// <param name="node">数据源.</param>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {

            // A null node returns false before anything is touched, so the object keeps its
            // previous state.
            if (null == node) return false;
            //<Attribute> of XmlNodeExtend
            List<XmlNodeExtend> childList = node.GetChildren();
            // Attributes are taken from every child, whatever its name, and a key seen again
            // overwrites the earlier value. The dictionary is not cleared first, so keys from an
            // earlier load stay unless overwritten.
            foreach (XmlNodeExtend child in childList)
            {
                foreach (KeyValue attribute in child.Attributes)
                {       //k-号 v-值 对应 <属性名称，数值>
                    // Keys are the attribute names, e.g. <ITEM numericEditTaxRate="0.02"/> gives
                    // the entry numericEditTaxRate -> "0.02".
                    m_baseInfoUserControlDictionary[attribute.key] = attribute.value;
                }

            }

            //从容器数据载入
            m_equipmentTransportMixRate = GetUserControlValue("numericEditEquipmentTransportMixRate").ToDecimal();
            // These key names are the same ones SaveXmlStorage writes, which is what lets each
            // rate survive a save and reload. A missing key gives an empty string to ToDecimal.
            m_materialTransportRate = GetUserControlValue("numericEditMaterialTransportRate").ToDecimal();
            m_materialCustodyRate = GetUserControlValue("numericEditMaterialCustodyRate").ToDecimal();
            m_taxRate = GetUserControlValue("numericEditTaxRate").ToDecimal();


            //在建设场地土质表格中，初始值应该都为0，
            //在项目没有开始而材料预算工料机单价查询中，建设场地土质表格中，营业税为
            //2%（固定设置相关控件可设置），查阅的时候不能修改。其他参数默认为0。
            GlobalVariables.TaxRate = 0; 
            // Only the first child named TerrainSoilList is read, and each of its children becomes
            // one TerrainSoilEntity whatever the child's name. Rows are appended to any rows
            // already in the list.
            XmlNodeExtend nodeChild = node.GetFirstChildByName("TerrainSoilList");
            if (null != nodeChild)
            {
                TerrainSoilEntity terrainSoil;
                foreach (XmlNodeExtend childChild in nodeChild.GetChildren())
                {
                    terrainSoil = new TerrainSoilEntity();
                    terrainSoil.LoadXmlStorage(childChild);
                    TerrainSoilList.Add(terrainSoil);
                }
            }
            // Defaults are created both when the TerrainSoilList node is absent and when it has no
            // children.
            if (TerrainSoilList.Count == 0)
            {
                InitTerrainSoilData();
            }
            return true;
        }

        /// <summary>
        /// 写入数据.
        /// </summary>
        /// <param name="node">数据接口.</param>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node) return false;

            // The current rate fields are copied into the dictionary before it is written, so the
            // ITEM nodes carry these values rather than any stale loaded text.
            SetUserControlValue("numericEditEquipmentTransportMixRate", m_equipmentTransportMixRate);
            SetUserControlValue("numericEditMaterialTransportRate", m_materialTransportRate);
            SetUserControlValue("numericEditMaterialCustodyRate", m_materialCustodyRate);
            SetUserControlValue("numericEditTaxRate", m_taxRate);

            //<ITEM> of XmlNodeExtend
            foreach (KeyValuePair<string, string> _kvp in this.m_baseInfoUserControlDictionary)
            {
                // Each entry becomes its own ITEM node holding a single attribute. The load loop
                // merges all children's attributes back into one dictionary, so this layout
                // round-trips.
                XmlNodeExtend childNode = new XmlNodeExtend();
                childNode.Name = "ITEM";
                childNode.SetAttribute(_kvp.Key, _kvp.Value);
                node.AddChild(childNode);
            }

            //<TerrainSoilList> of XmlNodeExtend
            XmlNodeExtend nodeTerrainSoilList = new XmlNodeExtend();
            // The terrain rows go under one TerrainSoilList node, each as a TerrainSoilNode child.
            // This is the node name the load looks up.
            nodeTerrainSoilList.Name = "TerrainSoilList";
            XmlNodeExtend childNodeTerrainSoil;
            foreach (TerrainSoilEntity terrainSoil in TerrainSoilList)
            {
                childNodeTerrainSoil = new XmlNodeExtend();
                childNodeTerrainSoil.Name = "TerrainSoilNode";
                terrainSoil.SaveXmlStorage(childNodeTerrainSoil);
                nodeTerrainSoilList.AddChild(childNodeTerrainSoil);
            }
            node.AddChild(nodeTerrainSoilList);

            return true;
        }
        #endregion

        #region 私有功能函数
        /// <summary>
        /// Returns an empty string when the dictionary is null, empty, or lacks the key, so callers
        /// never see a missing-key exception.
        /// </summary>
        private string GetUserControlValue(string ucName)
        {
            if (null == m_baseInfoUserControlDictionary || 
                m_baseInfoUserControlDictionary.Count == 0 ||
                !m_baseInfoUserControlDictionary.ContainsKey(ucName))
            {
                return string.Empty;
            }

            return m_baseInfoUserControlDictionary[ucName];
        }

        /// <summary>
        /// Does nothing when the dictionary is null, which the public setter allows.
        /// </summary>
        private void SetUserControlValue(string ucName, string ucValue)
        {
            if (null == m_baseInfoUserControlDictionary )
            {
                return;
            }

            m_baseInfoUserControlDictionary[ucName] = ucValue;
        }

        /// <summary>
        /// The decimal is stored as its ToString() text, which is the form written into the ITEM
        /// attributes.
        /// </summary>
        private void SetUserControlValue(string ucName, decimal ucValue)
        {
            if (null == m_baseInfoUserControlDictionary)
            {
                return;
            }

            m_baseInfoUserControlDictionary[ucName] = ucValue.ToString();
        }
        /// <summary>
        /// Adds one row for each TerrainType enum value, with CommonAmount set to 100 and every
        /// other amount set to 0.
        /// </summary>
        private void InitTerrainSoilData()
        {
            TerrainSoilEntity terrainSoil;
            foreach (TerrainType tt in Enum.GetValues(typeof(TerrainType)))
            {
                terrainSoil = new TerrainSoilEntity();
                terrainSoil.Terrain = tt;
                terrainSoil.CommonAmount = 100;
                terrainSoil.HardAmount = 0;
                terrainSoil.LooseAmount = 0;
                terrainSoil.RockAmount = 0;
                terrainSoil.MudPuddleAmount = 0;
                terrainSoil.DriftSandAmount = 0;
                terrainSoil.DrySandAmount = 0;
                TerrainSoilList.Add(terrainSoil);
            }
        }
        #endregion
    }
}
