/*
 * Holds parameters for a line module (voltage grade, wire spec and circuit, climate wind and ice,
 * wire cross-section, shares of eight soil classes, terrain proportions and two route values) and
 * moves them to and from an XmlNodeExtend. Terrain proportions go in a nested TerrainNode child
 * handled by TerrainFactorEntity. As in LengthParameter, decimals are stored unrounded and rounded
 * to scale on read. SoilCommon is not independent: its getter rebuilds it as the remainder of 100
 * after the other seven shares. CalculateTerrainSoil rebuilds the soil shares from TerrainFactor
 * and a per-terrain soil table.
 */
using System;
using System.Collections.Generic;
using Data.DataAccess;
using Base.BaseData;
using Base.BaseSetting;
using TerrainType = Base.BaseData.DefineEnum.TerrainType;

namespace Model.CommonModel
{
    /// <summary>
    /// 模块参数
    /// </summary>
    public class ModuleParameter : ICloneable
    {
        #region 公共参数

        /// <summary>
        /// Decimal places passed to RoundAs by every backed getter in this class.
        /// </summary>
        private int scale = 3;

        /// <summary>
        /// 电压等级
        /// </summary>
        public string VoltageGrade { get; set; }

        /// <summary>
        /// 导线规格
        /// </summary>
        public string WireSpec { get; set; }

        /// <summary>
        /// 气象风速
        /// </summary>
        private decimal m_climateWind = 0;

        /// <summary>
        /// 气象风速
        /// </summary>
        public decimal ClimateWind
        {
            get { return m_climateWind.RoundAs(scale); }
            set { m_climateWind = value; }
        }

        /// <summary>
        /// 气象覆冰
        /// </summary>
        private decimal m_climateIce = 0;

        /// <summary>
        /// 气象覆冰
        /// </summary>
        public decimal ClimateIce
        {
            get { return m_climateIce.RoundAs(scale); }
            set { m_climateIce = value; }
        }

        /// <summary>
        /// 线路回路
        /// </summary>
        public string WireCircuit { get; set; }

        /// <summary>
        /// 导线截面
        /// </summary>
        private decimal m_wireCrossSectionalArea = 0;

        /// <summary>
        /// 导线截面
        /// </summary>
        public decimal WireCrossSectionalArea
        {
            get { return m_wireCrossSectionalArea.RoundAs(scale); }
            set { m_wireCrossSectionalArea = value; }
        }

        /// <summary>
        /// 普通土
        /// </summary>
        private decimal m_soilCommon = 0;

        /// <summary>
        /// 普通土
        /// </summary>
        public decimal SoilCommon
        {
            get 
            {
                // Each read recomputes the common share from the rounded getters of the seven
                // other shares. For example, SoilHard 20, SoilGravel 10, SoilRockBlast 5 and the
                // rest 0 give 65. The result is not clamped, so shares adding up to more than 100
                // make it negative.
                m_soilCommon = 100
                    - SoilHard
                    - SoilGravel
                    - SoilRockBlast
                    - SoilRockDig
                    - SoilPuddle
                    - SoilDrySand
                    - SoilDriftSand;
                // The recomputed value is also written back into m_soilCommon, and that field is
                // what SaveXmlStorage persists.
                return m_soilCommon.RoundAs(scale); 
            }
            // A value set here lasts only until the next read, which overwrites it with the
            // remainder.
            set { m_soilCommon = value; }
        }

        /// <summary>
        /// 坚土
        /// </summary>
        private decimal m_soilHard = 0;

        /// <summary>
        /// 坚土
        /// </summary>
        public decimal SoilHard
        {
            get { return m_soilHard.RoundAs(scale); }
            set { m_soilHard = value; }
        }

        /// <summary>
        /// 松砂石
        /// </summary>
        private decimal m_soilGravel = 0;

        /// <summary>
        /// 松砂石
        /// </summary>
        public decimal SoilGravel
        {
            get { return m_soilGravel.RoundAs(scale); }
            set { m_soilGravel = value; }
        }

        /// <summary>
        /// 岩石（爆破）
        /// </summary>
        private decimal m_soilRockBlast = 0;

        /// <summary>
        /// 岩石（爆破）
        /// </summary>
        public decimal SoilRockBlast
        {
            get { return m_soilRockBlast.RoundAs(scale); }
            set { m_soilRockBlast = value; }
        }

        /// <summary>
        /// 岩石（人工）
        /// </summary>
        private decimal m_soilRockDig = 0;

        /// <summary>
        /// 岩石（人工）
        /// </summary>
        public decimal SoilRockDig
        {
            get { return m_soilRockDig.RoundAs(scale); }
            set { m_soilRockDig = value; }
        }

        /// <summary>
        /// 泥水
        /// </summary>
        private decimal m_soilPuddle = 0;

        /// <summary>
        /// 泥水
        /// </summary>
        public decimal SoilPuddle
        {
            get { return m_soilPuddle.RoundAs(scale); }
            set { m_soilPuddle = value; }
        }

        /// <summary>
        /// 流砂
        /// </summary>
        private decimal m_soilDriftSand = 0;

        /// <summary>
        /// 流砂
        /// </summary>
        public decimal SoilDriftSand
        {
            get { return m_soilDriftSand.RoundAs(scale); }
            set { m_soilDriftSand = value; }
        }

        /// <summary>
        /// 干砂
        /// </summary>
        private decimal m_soilDrySand = 0;

        /// <summary>
        /// 干砂
        /// </summary>
        public decimal SoilDrySand
        {
            get { return m_soilDrySand.RoundAs(scale); }
            set { m_soilDrySand = value; }
        }

        /// <summary>
        /// 地形比例
        /// </summary>
        public TerrainFactorEntity TerrainFactor { get; set; }
        #endregion

        #region 路径优化参数

        /// <summary>
        /// 线路长度
        /// </summary>
        private decimal m_lineLength = 3;

        /// <summary>
        /// 线路长度
        /// </summary>
        public decimal LineLength
        {
            get { return m_lineLength.RoundAs(scale); }
            set { m_lineLength = value; }
        }

        /// <summary>
        /// 跨越垂距
        /// </summary>
        private decimal m_strideAcross = 4;

        /// <summary>
        /// 跨越垂距
        /// </summary>
        public decimal StrideAcross
        {
            get { return m_strideAcross.RoundAs(scale); }
            set { m_strideAcross = value; }
        }
        #endregion

        /// <summary>
        /// 构造
        /// </summary>       
        public ModuleParameter()
        {
            // Strings start empty rather than null, and TerrainFactor is created at once. This
            // lets Load, Save, Clone and CalculateTerrainSoil use it without first creating it.
            VoltageGrade = string.Empty;
            WireSpec =string.Empty;
            WireCircuit = string.Empty;
            TerrainFactor = new TerrainFactorEntity();
        }
       

        /// <summary>
        /// 载入Xml到Storage
        /// </summary>
        /// <param name="node">Xml</param>
        /// <returns>存储是否成功</returns>
        public bool LoadXmlStorage(XmlNodeExtend node)
        {
            // A null node counts as success and leaves the current values, including
            // TerrainFactor, unchanged.
            if (node == null) return true;

            // The three text attributes are taken as they are, with no conversion.
            VoltageGrade = node.GetAttribute("VoltageGrade");
            WireSpec = node.GetAttribute("WireSpec");
            WireCircuit = node.GetAttribute("WireCircuit");
            ClimateWind = node.GetAttribute("ClimateWind").ToDecimal();
            ClimateIce = node.GetAttribute("ClimateIce").ToDecimal();
            WireCrossSectionalArea = node.GetAttribute("WireCrossSectionalArea").ToDecimal();
            // This loads the field, but the next read of SoilCommon replaces it with the remainder
            // of the seven shares loaded below.
            SoilCommon = node.GetAttribute("SoilCommon").ToDecimal();
            SoilHard = node.GetAttribute("SoilHard").ToDecimal();
            SoilGravel = node.GetAttribute("SoilGravel").ToDecimal();
            SoilRockBlast = node.GetAttribute("SoilRockBlast").ToDecimal();
            SoilRockDig = node.GetAttribute("SoilRockDig").ToDecimal();
            SoilPuddle = node.GetAttribute("SoilPuddle").ToDecimal();
            SoilDriftSand = node.GetAttribute("SoilDriftSand").ToDecimal();
            SoilDrySand = node.GetAttribute("SoilDrySand").ToDecimal();
            LineLength = node.GetAttribute("LineLength").ToDecimal();
            StrideAcross = node.GetAttribute("StrideAcross").ToDecimal();

            // Terrain proportions live in a child node named TerrainNode, which matches the name
            // SaveXmlStorage gives it.
            XmlNodeExtend nodeTerrain = node.GetFirstChildByName("TerrainNode");
            if (nodeTerrain!=null)
            {
                TerrainFactor.LoadXmlStorage(nodeTerrain);
            }
            else
            {
                // When the child is absent, a fresh empty node is passed instead of skipping, so
                // TerrainFactor is still loaded from a node with no attributes.
                TerrainFactor.LoadXmlStorage(new XmlNodeExtend());
            }

            return true;
        }

        /// <summary>
        /// 保存Storage到Xml
        /// </summary>
        /// <param name="node">Xml</param>
        /// <returns>存储是否成功</returns>
        public bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Strings are written as held. Decimals are written from the raw fields, so unrounded
            // digits persist.
            node.SetAttribute("VoltageGrade", VoltageGrade);
            node.SetAttribute("WireSpec", WireSpec);
            node.SetAttribute("WireCircuit", WireCircuit);
            node.SetAttribute("ClimateWind", m_climateWind.ToString());
            node.SetAttribute("ClimateIce", m_climateIce.ToString());
            node.SetAttribute("WireCrossSectionalArea", m_wireCrossSectionalArea.ToString());
            // Writes whatever m_soilCommon last held, which is either the last value set or the
            // last remainder computed by a read.
            node.SetAttribute("SoilCommon", m_soilCommon.ToString());
            node.SetAttribute("SoilHard", m_soilHard.ToString());
            node.SetAttribute("SoilGravel", m_soilGravel.ToString());
            node.SetAttribute("SoilRockBlast", m_soilRockBlast.ToString());
            node.SetAttribute("SoilRockDig", m_soilRockDig.ToString());
            node.SetAttribute("SoilPuddle", m_soilPuddle.ToString());
            node.SetAttribute("SoilDriftSand", m_soilDriftSand.ToString());
            node.SetAttribute("SoilDrySand", m_soilDrySand.ToString());
            node.SetAttribute("LineLength", m_lineLength.ToString());
            node.SetAttribute("StrideAcross", m_strideAcross.ToString());

            // Terrain data is written to a new child node rather than into this node's attributes.
            XmlNodeExtend nodeTerrain = new XmlNodeExtend();
            nodeTerrain.Name = "TerrainNode";
            // The child is added only when TerrainFactorEntity reports success. Otherwise the
            // saved node has no TerrainNode, and loading then falls back to the empty-node path.
            if (TerrainFactor.SaveXmlStorage(nodeTerrain))
            {
                node.AddChild(nodeTerrain);
            }

            return true;
        }

        /// <summary>
        /// 数据复制
        /// </summary>
        /// <param name="obj">源数据</param>
        public void CopyData(ModuleParameter obj)
        {
            // Copies the sixteen scalar properties through their rounded getters. TerrainFactor is
            // not copied, so this instance keeps its own terrain proportions. obj must not be
            // null.
            VoltageGrade = obj.VoltageGrade;
            WireSpec = obj.WireSpec;
            WireCircuit = obj.WireCircuit;
            ClimateWind = obj.ClimateWind;
            ClimateIce = obj.ClimateIce;
            WireCrossSectionalArea = obj.WireCrossSectionalArea;
            SoilCommon = obj.SoilCommon;
            SoilHard = obj.SoilHard;
            SoilGravel = obj.SoilGravel;
            SoilRockBlast = obj.SoilRockBlast;
            SoilRockDig = obj.SoilRockDig;
            SoilPuddle = obj.SoilPuddle;
            SoilDriftSand = obj.SoilDriftSand;
            SoilDrySand = obj.SoilDrySand;
            LineLength = obj.LineLength;
            StrideAcross = obj.StrideAcross;
        }

        /// <summary>
        /// 根据地形计算土石方
        /// </summary>
        /// <returns>计算是否成功</returns>
        public bool CalculateTerrainSoil( Dictionary<TerrainType, TerrainSoilEntity> soilDictionary)
        {
            // A null TerrainFactor is replaced with a fresh entity so that its indexer can be read
            // below.
            if (TerrainFactor == null) TerrainFactor = new TerrainFactorEntity();
            // All eight shares are cleared first, so the result depends only on this call's inputs
            // and not on earlier values.
            SoilCommon= SoilHard = SoilGravel = SoilRockBlast =
                SoilRockDig= SoilPuddle = SoilDriftSand = SoilDrySand = 0;

            // Walks every TerrainType value and skips those missing from soilDictionary, so absent
            // terrains add nothing.
            foreach (TerrainType key in Enum.GetValues(typeof(TerrainType)))
            {
                if (!soilDictionary.ContainsKey(key)) continue;
                // Each share gains the terrain's factor times its soil amount divided by 100. For
                // example, factor 60 with HardAmount 50 adds 60 * 50 / 100 = 30 to SoilHard.
                SoilCommon += TerrainFactor[key] * soilDictionary[key].CommonAmount/100;
                SoilHard += TerrainFactor[key] * soilDictionary[key].HardAmount/100;
                SoilGravel += TerrainFactor[key] * soilDictionary[key].LooseAmount/100;
                SoilRockBlast += TerrainFactor[key] * soilDictionary[key].RockAmount/100;
                SoilPuddle += TerrainFactor[key] * soilDictionary[key].MudPuddleAmount/100;
                SoilDriftSand += TerrainFactor[key] * soilDictionary[key].DriftSandAmount/100;
                SoilDrySand += TerrainFactor[key] * soilDictionary[key].DrySandAmount/100;
            }
            // Returns true in every case once the loop ends. A null soilDictionary throws at
            // ContainsKey instead.
            return true;
        }



        #region ICloneable 成员

        public object Clone()
        {
            // MemberwiseClone copies the decimals by value and shares the strings, which are
            // immutable, but it would also share the TerrainFactor reference.
            ModuleParameter obj = (ModuleParameter)this.MemberwiseClone();
            // Replacing TerrainFactor with its own clone keeps the copy from changing this
            // instance's terrain proportions. This assumes TerrainFactor is not null.
            obj.TerrainFactor = (TerrainFactorEntity)this.TerrainFactor.Clone();
            return obj;
        }

        #endregion
    }
}
