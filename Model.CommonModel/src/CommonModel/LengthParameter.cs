/*
 * Holds construction quantities (wire and pole lengths, steel, insulator and plate amounts,
 * concrete volumes and earthwork volumes) and moves them to and from attributes of an
 * XmlNodeExtend. Each value lives in a private decimal field kept at full precision, while its
 * public getter returns it passed through RoundAs with the shared scale. SaveXmlStorage writes the
 * unrounded fields, but CopyData reads the rounded getters, so a copy can lose digits that a save
 * keeps. LoadXmlStorage and SaveXmlStorage use the same attribute names, so a saved node reloads
 * into the same fields.
 */
using System;
using Data.DataAccess;
using Base.BaseData;
using Base.BaseSetting;
namespace Model.CommonModel
{
    /// <summary>
    /// 长度参数
    /// </summary>
    public class LengthParameter : ICloneable
    {
        /// <summary>
        /// Number of decimal places passed to RoundAs by each backed getter. It is read on every
        /// get, so changing it alters what the properties report without touching the stored
        /// values.
        /// </summary>
        private int scale = 3;

        /// <summary>
        /// 导线长度
        /// </summary>
        private decimal m_wire = 0;

        /// <summary>
        /// 导线长度
        /// </summary>
        public decimal Wire
        {
            // The getter rounds on read while the setter stores the value as given. For example,
            // setting 1.23456 keeps all five decimals in m_wire, and only the value Wire returns
            // is cut to scale. Every property below repeats this pattern.
            get { return m_wire.RoundAs(scale); }
            // No range check is made, so negative or oversized values are stored and later saved
            // exactly as given.
            set { m_wire = value; }
        }

        /// <summary>
        /// 牵张长度
        /// </summary>
        private decimal m_pullWire = 0;

        /// <summary>
        /// 牵张长度
        /// </summary>
        public decimal PullWire
        {
            get { return m_pullWire.RoundAs(scale); }
            set { m_pullWire = value; }
        }

        /// <summary>
        /// 砼杆长度
        /// </summary>
        private decimal m_concretePole = 0;

        /// <summary>
        /// 砼杆长度
        /// </summary>
        public decimal ConcretePole
        {
            get { return m_concretePole.RoundAs(scale); }
            set { m_concretePole = value; }
        }

        /// <summary>
        /// 钢管杆长度
        /// </summary>
        private decimal m_steelPole = 0;

        /// <summary>
        /// 钢管杆长度
        /// </summary>
        public decimal SteelPole
        {
            get { return m_steelPole.RoundAs(scale); }
            set { m_steelPole = value; }
        }

        /// <summary>
        /// 塔材长度
        /// </summary>
        private decimal m_steelTower = 0;

        /// <summary>
        /// 塔材长度
        /// </summary>
        public decimal SteelTower
        {
            get { return m_steelTower.RoundAs(scale); }
            set { m_steelTower = value; }
        }

        /// <summary>
        /// 基础钢筋长度
        /// </summary>
        private decimal m_foundationSteel = 0;

        /// <summary>
        /// 基础钢筋长度
        /// </summary>
        public decimal FoundationSteel
        {
            get { return m_foundationSteel.RoundAs(scale); }
            set { m_foundationSteel = value; }
        }

        /// <summary>
        /// 接地钢筋长度
        /// </summary>
        private decimal m_landingSteel = 0;

        /// <summary>
        /// 接地钢筋长度
        /// </summary>
        public decimal LandingSteel
        {
            get { return m_landingSteel.RoundAs(scale); }
            set { m_landingSteel = value; }
        }
        /// <summary>
        /// 钢附件长度
        /// </summary>
        private decimal m_steelAttachment = 0;

        /// <summary>
        /// 钢附件长度
        /// </summary>
        public decimal SteelAttachment
        {
            get { return m_steelAttachment.RoundAs(scale); }
            set { m_steelAttachment = value; }
        }

        /// <summary>
        /// 地脚螺栓长度
        /// </summary>
        private decimal m_foundationBolt = 0;

        /// <summary>
        /// 地脚螺栓长度
        /// </summary>
        public decimal FoundationBolt
        {
            get { return m_foundationBolt.RoundAs(scale); }
            set { m_foundationBolt = value; }
        }

        /// <summary>
        /// 线路直线绝缘子数量
        /// </summary>
        private decimal m_wireInsulatorStraight = 0;

        /// <summary>
        /// 线路直线绝缘子数量
        /// </summary>
        public decimal WireInsulatorStraight
        {
            get { return m_wireInsulatorStraight.RoundAs(scale); }
            set { m_wireInsulatorStraight = value; }
        }

        /// <summary>
        /// 导线绝缘子数量
        /// </summary>
        private decimal m_wireInsulatorStrain = 0;

        /// <summary>
        /// 导线绝缘子数量
        /// </summary>
        public decimal WireInsulatorStrain
        {
            get { return m_wireInsulatorStrain.RoundAs(scale); }
            set { m_wireInsulatorStrain = value; }
        }

        /// <summary>
        /// 底板数量
        /// </summary>
        private decimal m_bottomPlate = 0;

        /// <summary>
        /// 底板数量
        /// </summary>
        public decimal BottomPlate
        {
            get { return m_bottomPlate.RoundAs(scale); }
            set { m_bottomPlate = value; }
        }

        /// <summary>
        /// 牵张板数量
        /// </summary>
        private decimal m_pullPlate = 0;

        /// <summary>
        /// 牵张板数量
        /// </summary>
        public decimal PullPlate
        {
            get { return m_pullPlate.RoundAs(scale); }
            set { m_pullPlate = value; }
        }

        /// <summary>
        /// 捆绳卡盘数量
        /// </summary>
        private decimal m_fastenPlate = 0;

        /// <summary>
        /// 捆绳卡盘数量
        /// </summary>
        public decimal FastenPlate
        {
            get { return m_fastenPlate.RoundAs(scale); }
            set { m_fastenPlate = value; }
        }

        /// <summary>
        /// 灌注混凝土量
        /// </summary>
        private decimal m_castInPlaceConcrete = 0;

        /// <summary>
        /// 灌注混凝土量
        /// </summary>
        public decimal CastInPlaceConcrete
        {
            get { return m_castInPlaceConcrete.RoundAs(scale); }
            set { m_castInPlaceConcrete = value; }
        }

        /// <summary>
        /// 浇制混凝土量
        /// </summary>
        private decimal m_concrete = 0;

        /// <summary>
        /// 浇制混凝土量
        /// </summary>
        public decimal Concrete
        {
            get { return m_concrete.RoundAs(scale); }
            set { m_concrete = value; }
        }

        /// <summary>
        /// 土石方量
        /// </summary>
        public decimal EarthWork
        {
            // Derived total with no backing field and no setter. It adds the three already-rounded
            // earthwork parts on each read (parts 1, 2 and 0.5 give 3.5). It is never saved or
            // loaded, so it always follows the current parts.
            get { return SurfaceEarthWork + HoleEarthWork + LandingEarthWork; }
        }

        /// <summary>
        /// 表层土层剥离
        /// </summary>
        private decimal m_surfaceEarthWork = 0;

        /// <summary>
        /// 表层土层剥离
        /// </summary>
        public decimal SurfaceEarthWork
        {
            // This is one of the three parts that EarthWork adds. Each part is stored, saved and
            // loaded on its own.
            get { return m_surfaceEarthWork.RoundAs(scale); }
            set { m_surfaceEarthWork = value; }
        }

        /// <summary>
        /// 挖坑土方
        /// </summary>
        private decimal m_holeEarthWork = 0;

        /// <summary>
        /// 挖坑土方
        /// </summary>
        public decimal HoleEarthWork
        {
            get { return m_holeEarthWork.RoundAs(scale); }
            set { m_holeEarthWork = value; }
        }

        /// <summary>
        /// 接地沟土方
        /// </summary>
        private decimal m_landingEarthWork = 0;

        /// <summary>
        /// 接地沟土方
        /// </summary>
        public decimal LandingEarthWork
        {
            get { return m_landingEarthWork.RoundAs(scale); }
            set { m_landingEarthWork = value; }
        }

        /// <summary>
        /// 预应力电杆长度
        /// </summary>
        private decimal m_prestressedConcretePole = 0;

        /// <summary>
        /// 预应力电杆长度
        /// </summary>
        public decimal PrestressedConcretePole
        {
            get { return m_prestressedConcretePole.RoundAs(scale); }
            set { m_prestressedConcretePole = value; }
        }


        /// <summary>
        /// 非预应力电杆长度
        /// </summary>
        private decimal m_nonPrestressedConcretePole = 0;

        /// <summary>
        /// 非预应力电杆长度
        /// </summary>
        public decimal NonPrestressedConcretePole
        {
            get { return m_nonPrestressedConcretePole.RoundAs(scale); }
            set { m_nonPrestressedConcretePole =value; }
        }

        /// <summary>
        /// 载入Xml到Storage
        /// </summary>
        /// <param name="node">Xml</param>
        /// <returns>存储是否成功</returns>
        public bool LoadXmlStorage(XmlNodeExtend node)
        {
            // A null node counts as success and leaves every current value untouched, so the
            // return value cannot tell a missing node from a loaded one.
            if (node == null) return true;

            // Each attribute is converted with ToDecimal and assigned through its setter, so
            // loaded values keep full precision until read. The names here must match those
            // written by SaveXmlStorage.
            Wire = node.GetAttribute("Wire").ToDecimal();
            PullWire = node.GetAttribute("PullWire").ToDecimal();
            ConcretePole = node.GetAttribute("ConcretePole").ToDecimal();
            SteelPole = node.GetAttribute("SteelPole").ToDecimal();
            SteelTower = node.GetAttribute("SteelTower").ToDecimal(); 
            FoundationSteel = node.GetAttribute("FoundationSteel").ToDecimal();
            LandingSteel = node.GetAttribute("LandingSteel").ToDecimal();
            SteelAttachment = node.GetAttribute("SteelAttachment").ToDecimal();
            FoundationBolt = node.GetAttribute("FoundationBolt").ToDecimal();
            WireInsulatorStraight = node.GetAttribute("WireInsulatorStraight").ToDecimal();
            WireInsulatorStrain = node.GetAttribute("WireInsulatorStrain").ToDecimal();
            BottomPlate = node.GetAttribute("BottomPlate").ToDecimal();
            PullPlate = node.GetAttribute("PullPlate").ToDecimal();
            FastenPlate = node.GetAttribute("FastenPlate").ToDecimal();
            CastInPlaceConcrete = node.GetAttribute("CastInPlaceConcrete").ToDecimal();
            Concrete = node.GetAttribute("Concrete").ToDecimal();
            SurfaceEarthWork = node.GetAttribute("SurfaceEarthWork").ToDecimal();
            HoleEarthWork = node.GetAttribute("HoleEarthWork").ToDecimal();
            LandingEarthWork = node.GetAttribute("LandingEarthWork").ToDecimal();
            PrestressedConcretePole = node.GetAttribute("PrestressedConcretePole").ToDecimal();
            NonPrestressedConcretePole = node.GetAttribute("NonPrestressedConcretePole").ToDecimal();
            // Returns true once the node is present. No per-attribute result is reported.
            return true;
        }

        /// <summary>
        /// 保存Storage到Xml
        /// </summary>
        /// <param name="node">Xml</param>
        /// <returns>存储是否成功</returns>
        public bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Writes the raw backing fields rather than the rounded properties, so extra decimals
            // survive a save and reload. decimal.ToString here uses the current culture. EarthWork
            // has no attribute because it is rebuilt from its parts.
            node.SetAttribute("Wire", m_wire.ToString());
            node.SetAttribute("PullWire", m_pullWire.ToString());
            node.SetAttribute("ConcretePole", m_concretePole.ToString());
            node.SetAttribute("SteelPole", m_steelPole.ToString());
            node.SetAttribute("SteelTower", m_steelTower.ToString());
            node.SetAttribute("FoundationSteel", m_foundationSteel.ToString());
            node.SetAttribute("LandingSteel", m_landingSteel.ToString());
            node.SetAttribute("SteelAttachment", m_steelAttachment.ToString());
            node.SetAttribute("FoundationBolt", m_foundationBolt.ToString());
            node.SetAttribute("WireInsulatorStraight", m_wireInsulatorStraight.ToString());
            node.SetAttribute("WireInsulatorStrain", m_wireInsulatorStrain.ToString());
            node.SetAttribute("BottomPlate", m_bottomPlate.ToString());
            node.SetAttribute("PullPlate", m_pullPlate.ToString());
            node.SetAttribute("FastenPlate", m_fastenPlate.ToString());
            node.SetAttribute("CastInPlaceConcrete", m_castInPlaceConcrete.ToString());
            node.SetAttribute("Concrete", m_concrete.ToString());
            node.SetAttribute("SurfaceEarthWork", m_surfaceEarthWork.ToString());
            node.SetAttribute("HoleEarthWork", m_holeEarthWork.ToString());
            node.SetAttribute("LandingEarthWork", m_landingEarthWork.ToString());
            node.SetAttribute("PrestressedConcretePole", m_prestressedConcretePole.ToString());
            node.SetAttribute("NonPrestressedConcretePole", m_nonPrestressedConcretePole.ToString());
            // Returns true in every case; nothing written is checked.
            return true;
        }
        /// <summary>
        /// 重置数据
        /// </summary>
        public void Reset()
        {
            // The chained assignments set each property to 0 through its setter. This also brings
            // EarthWork to 0, since it only sums three of these fields. scale is left as it is.
            Wire = PullWire = ConcretePole = SteelPole = 0;
            SteelTower = FoundationSteel = LandingSteel = SteelAttachment = 0;
            FoundationBolt = WireInsulatorStraight = WireInsulatorStrain = 0;
            BottomPlate = PullPlate = FastenPlate = CastInPlaceConcrete = 0;
            Concrete = SurfaceEarthWork = HoleEarthWork = LandingEarthWork = 0;
            PrestressedConcretePole = NonPrestressedConcretePole = 0;
        }

        /// <summary>
        /// 数据复制
        /// </summary>
        /// <param name="obj">源数据</param>
        public void CopyData(LengthParameter obj)
        {
            // Copies through the getters, so this instance receives values already rounded to
            // scale rather than the source's raw fields. obj is dereferenced directly, so a null
            // obj throws.
            Wire = obj.Wire;
            PullWire = obj.PullWire;
            ConcretePole = obj.ConcretePole;
            SteelPole = obj.SteelPole;
            SteelTower = obj.SteelTower;
            FoundationSteel = obj.FoundationSteel;
            LandingSteel = obj.LandingSteel;
            SteelAttachment = obj.SteelAttachment;
            FoundationBolt = obj.FoundationBolt;
            WireInsulatorStraight = obj.WireInsulatorStraight;
            WireInsulatorStrain = obj.WireInsulatorStrain;
            BottomPlate = obj.BottomPlate;
            PullPlate = obj.PullPlate;
            FastenPlate = obj.FastenPlate;
            CastInPlaceConcrete = obj.CastInPlaceConcrete;
            Concrete = obj.Concrete;
            SurfaceEarthWork = obj.SurfaceEarthWork;
            HoleEarthWork = obj.HoleEarthWork;
            LandingEarthWork = obj.LandingEarthWork;
            PrestressedConcretePole = obj.PrestressedConcretePole;
            NonPrestressedConcretePole = obj.NonPrestressedConcretePole;
        }

        #region  ICloneable 成员

        /// <summary>
        /// ICloneable entry point. It returns object, so callers cast the result back to
        /// LengthParameter.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone gives an independent copy because every field, scale included, is a
            // value type. Unlike CopyData, it keeps the unrounded values.
            LengthParameter obj = (LengthParameter)this.MemberwiseClone();
            return obj;
        }

        #endregion
    }
}
