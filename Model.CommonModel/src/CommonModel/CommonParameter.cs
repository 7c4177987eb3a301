/*
 * Holds a set of decimal line-construction parameters (terrain and transport shares, foundation
 * kinds, straight and strain pole counts, and per-kind pole and tower counts that each have a
 * matching Per value) and moves them to and from attributes of an XmlNodeExtend node. Every
 * property setter stores its value unchanged in a private field, while its getter returns
 * NumberExtend.RoundAs of that field, passing either the scale field or a literal 0.
 * LoadXmlStorage and CopyData write through the setters, but SaveXmlStorage reads the raw fields,
 * so what is saved is the stored value and not the getter's result. Clone gives a copy and Reset
 * sets the listed properties to 0.
 */
using System;
using Base.BaseSetting;
using Base.BaseData;
using Data;
using Data.DataAccess;
namespace Model.CommonModel
{
    public class CommonParameter : ICloneable 
    {
        /// <summary>
        /// Second argument that most getters pass to NumberExtend.RoundAs. It is an instance field,
        /// so changing it affects only this object's reads. PoleStraight, PoleStrain,
        /// SteelTowerStraight and SteelTowerStrain pass 0 instead and ignore it.
        /// </summary>
        int scale = 3;

        /// <summary>
        /// 地形百分比
        /// </summary>
        public decimal TerrainPercent
        {
            // Reads go through RoundAs but writes do not, so a read need not return exactly the
            // value last set. The same pattern repeats in every property below.
            get { return NumberExtend.RoundAs(m_terrainPercent, scale); }
            set { m_terrainPercent = value; }
        }

        /// <summary>
        /// 基数
        /// </summary>
        public decimal TotalTowers
        {
            get { return NumberExtend.RoundAs(m_totalTowers, scale); }
            set { m_totalTowers = value; }
        }

        /// <summary>
        /// 基数个数
        /// </summary>
        public decimal Towers
        {
            get { return NumberExtend.RoundAs(m_towers, scale); }
            set { m_towers = value; }
        }
        /// <summary>
        /// 人力运输比例
        /// </summary>
        public decimal ManTransport
        {
            get { return NumberExtend.RoundAs(m_manTransport, scale); }
            set { m_manTransport = value; }
        }
        /// <summary>
        /// 汽车运输比例
        /// </summary>
        public decimal CarTransport
        {
            get { return NumberExtend.RoundAs(m_carTransport, scale); }
            set { m_carTransport = value; }
        }
        /// <summary>
        /// 基础预制
        /// </summary>
        public decimal FoundationPrecut
        {
            get { return NumberExtend.RoundAs(m_foundationPrecut, scale); }
            set { m_foundationPrecut = value; }
        }
        /// <summary>
        /// 基础斜柱式
        /// </summary>
        public decimal FoundationStep
        {
            get { return NumberExtend.RoundAs(m_foundationStep, scale); }
            set { m_foundationStep = value; }
        }
        /// <summary>
        ///  基础掏挖
        /// </summary>
        public decimal FoundationSlab
        {
            get { return NumberExtend.RoundAs(m_foundationSlab, scale); }
            set { m_foundationSlab = value; }
        }
        /// <summary>
        ///  基础其他
        /// </summary>
        public decimal FoundationOther
        {
            get { return NumberExtend.RoundAs(m_foundationOther, scale); }
            set { m_foundationOther = value; }
        }
        /// <summary>
        /// 直线杆
        /// </summary>
        public decimal PoleStraight
        {
            // Passes 0 rather than scale to RoundAs, as PoleStrain also does. Unlike the pole and
            // tower kinds further down, this count has no matching Per property.
            get { return NumberExtend.RoundAs(m_poleStraight, 0); }
            set { m_poleStraight = value; }
        }
        /// <summary>
        /// 耐张杆
        /// </summary>
        public decimal PoleStrain
        {
            get { return NumberExtend.RoundAs(m_poleStrain, 0); }
            set { m_poleStrain = value; }
        }
        /// <summary>
        /// 水泥杆
        /// </summary>
        public decimal ConcretePoleStraight
        {
            get { return NumberExtend.RoundAs(m_concretePoleStraight, scale); }
            set { m_concretePoleStraight = value; }
        }
        /// <summary>
        /// 水泥杆百分比
        /// </summary>
        public decimal ConcretePoleStraightPer
        {
            get { return NumberExtend.RoundAs(m_concretePoleStraightPer, scale); }
            set { m_concretePoleStraightPer = value; }
        }
        /// <summary>
        /// 水泥杆 耐用杆
        /// </summary>
        public decimal ConcretePoleStrain
        {
            get { return NumberExtend.RoundAs(m_concretePoleStrain, scale); }
            set { m_concretePoleStrain = value; }
        }
        /// <summary>
        /// 水泥杆 耐用杆
        /// </summary>
        public decimal ConcretePoleStrainPer
        {
            get { return NumberExtend.RoundAs(m_concretePoleStrainPer, scale); }
            set { m_concretePoleStrainPer = value; }
        }
        /// <summary>
        /// 钢管塔 直线杆
        /// </summary>
        public decimal SteelTowerStraight
        {
            // Passes 0 rather than scale. When LoadXmlStorage copies this count into
            // SteelTowerStraightPer, the copied value is RoundAs(field, 0) and not RoundAs(field,
            // 3).
            get { return NumberExtend.RoundAs(m_steelTowerStraight, 0); }
            set { m_steelTowerStraight = value; }
        }
        /// <summary>
        /// 钢管塔 直线杆
        /// </summary>
        public decimal SteelTowerStraightPer
        {
            // Passes scale, while its count SteelTowerStraight passes 0, so the two getters give
            // the same stored number to RoundAs with different second arguments.
            get { return NumberExtend.RoundAs(m_steelTowerStraightPer, scale); }
            set { m_steelTowerStraightPer = value; }
        }
        /// <summary>
        /// 钢管塔 耐张杆
        /// </summary>
        public decimal SteelTowerStrain
        {
            get { return NumberExtend.RoundAs(m_steelTowerStrain, 0); }
            set { m_steelTowerStrain = value; }
        }
        /// <summary>
        /// 钢管塔 耐张杆
        /// </summary>
        public decimal SteelTowerStrainPer
        {
            get { return NumberExtend.RoundAs(m_steelTowerStrainPer, scale); }
            set { m_steelTowerStrainPer = value; }
        }
        /// <summary>
        /// 钢结构杆 直线
        /// </summary>
        public decimal SteelPoleStraight
        {
            get { return NumberExtend.RoundAs(m_steelPoleStraight, scale); }
            set { m_steelPoleStraight = value; }
        }
        /// <summary>
        /// 钢结构杆 直线
        /// </summary>
        public decimal SteelPoleStraightPer
        {
            get { return NumberExtend.RoundAs(m_steelPoleStraightPer, scale); }
            set { m_steelPoleStraightPer = value; }
        }
        /// <summary>
        /// 钢结构杆 耐张
        /// </summary>
        public decimal SteelPoleStrain
        {
            get { return NumberExtend.RoundAs(m_steelPoleStrain, scale); }
            set { m_steelPoleStrain = value; }
        }
        /// <summary>
        /// 钢结构杆 耐张
        /// </summary>
        public decimal SteelPoleStrainPer
        {
            get { return NumberExtend.RoundAs(m_steelPoleStrainPer, scale); }
            set { m_steelPoleStrainPer = value; }
        }
        /// <summary>
        /// Backing fields start at 0. SaveXmlStorage reads them directly and so bypasses the
        /// getters' RoundAs.
        /// </summary>
        decimal m_terrainPercent = 0;//地形百分比
        decimal m_totalTowers = 0;//基数
        decimal m_towers = 0;//塔物
        decimal m_manTransport = 0;//人力运输比例
        decimal m_carTransport = 0;//汽车运输比例
        decimal m_foundationPrecut = 0;//基础预制
        decimal m_foundationStep = 0;//基础斜柱式
        decimal m_foundationSlab = 0;// 基础掏挖
        decimal m_foundationOther = 0;// 基础其他
        #region 接地系统
        decimal m_poleStraight = 0;// 接地杆 直线 根数
        decimal m_poleStrain = 0;// 接地杆  耐张 根数
        #endregion
        #region 水泥杆
        decimal m_concretePoleStraight = 0;// 水泥杆 直线杆
        decimal m_concretePoleStraightPer = 0;// 水泥杆 直线杆 百分比
        decimal m_concretePoleStrain = 0;// 水泥杆 耐用杆
        decimal m_concretePoleStrainPer = 0;// 水泥杆 耐用杆 百分比
        #endregion

        #region 钢结构杆
        decimal m_steelTowerStraight = 0;// 钢管塔 直线杆
        decimal m_steelTowerStraightPer = 0;// 钢管塔 直线杆
        decimal m_steelTowerStrain = 0;// 钢管塔 耐张杆
        decimal m_steelTowerStrainPer = 0;// 钢管塔 耐张杆
        decimal m_steelPoleStraight = 0;// 钢结构杆 直线
        decimal m_steelPoleStraightPer = 0;// 钢结构杆 直线
        decimal m_steelPoleStrain = 0;// 钢结构杆 耐张
        decimal m_steelPoleStrainPer = 0;// 钢结构杆 耐张
        #endregion
        #region 绘制页面数据
        /// <summary>
        /// 加载XML数据
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool LoadXmlStorage(XmlNodeExtend node)
        {
            // A null node counts as success and leaves every current value as it was, so callers
            // can pass an absent node without checking it first.
            if (node == null)
                return true;
            // Each attribute is looked up by the same name that SaveXmlStorage writes, so a saved
            // node loads back by name. Values pass through the setters, and StringExtend.ToDecimal
            // decides how missing or non-numeric text is converted.
            TerrainPercent = StringExtend.ToDecimal(node.GetAttribute("TerrainPercent"));
            Towers = StringExtend.ToDecimal(node.GetAttribute("Towers"));
            ManTransport = StringExtend.ToDecimal(node.GetAttribute("ManTransport"));
            CarTransport = StringExtend.ToDecimal(node.GetAttribute("CarTransport"));
            FoundationPrecut = StringExtend.ToDecimal(node.GetAttribute("FoundationPrecut"));
            FoundationStep = StringExtend.ToDecimal(node.GetAttribute("FoundationStep"));
            FoundationSlab = StringExtend.ToDecimal(node.GetAttribute("FoundationSlab"));
            FoundationOther = StringExtend.ToDecimal(node.GetAttribute("FoundationOther"));
            PoleStrain = StringExtend.ToDecimal(node.GetAttribute("PoleStrain"));
            PoleStraight = StringExtend.ToDecimal(node.GetAttribute("PoleStraight"));
            ConcretePoleStraight = StringExtend.ToDecimal(node.GetAttribute("ConcretePoleStraight"));
            ConcretePoleStrain = StringExtend.ToDecimal(node.GetAttribute("ConcretePoleStrain"));
            SteelTowerStraight = StringExtend.ToDecimal(node.GetAttribute("SteelTowerStraight"));
            SteelTowerStrain = StringExtend.ToDecimal(node.GetAttribute("SteelTowerStrain"));
            SteelPoleStraight = StringExtend.ToDecimal(node.GetAttribute("SteelPoleStraight"));
            SteelPoleStrain = StringExtend.ToDecimal(node.GetAttribute("SteelPoleStrain"));
            // The six Per values are read after the counts that may replace them, because the
            // fallback below needs both groups loaded first.
            ConcretePoleStraightPer = StringExtend.ToDecimal(node.GetAttribute("ConcretePoleStraightPer"));
            ConcretePoleStrainPer = StringExtend.ToDecimal(node.GetAttribute("ConcretePoleStrainPer"));
            SteelTowerStraightPer = StringExtend.ToDecimal(node.GetAttribute("SteelTowerStraightPer"));
            SteelTowerStrainPer = StringExtend.ToDecimal(node.GetAttribute("SteelTowerStrainPer"));
            SteelPoleStraightPer = StringExtend.ToDecimal(node.GetAttribute("SteelPoleStraightPer"));
            SteelPoleStrainPer = StringExtend.ToDecimal(node.GetAttribute("SteelPoleStrainPer"));
            // TotalTowers is read last and plays no part in the fallback.
            TotalTowers = StringExtend.ToDecimal(node.GetAttribute("TotalTowers"));
            // The copy runs only when all six Per values are 0, for example when a node was saved
            // without Per attributes and ToDecimal gives 0 for them. In that case each Per takes
            // the value its count getter returns. If just one Per is non-zero, such as
            // SteelPoleStrainPer at 0.5 with the rest at 0, none of the six is copied.
            if (ConcretePoleStraightPer == 0 && ConcretePoleStrainPer == 0 && SteelTowerStraightPer == 0 && SteelTowerStrainPer == 0
                && SteelPoleStraightPer == 0 && SteelPoleStrainPer == 0)
            {
                ConcretePoleStraightPer = ConcretePoleStraight;
                ConcretePoleStrainPer = ConcretePoleStrain;
                SteelTowerStraightPer = SteelTowerStraight;
                SteelTowerStrainPer = SteelTowerStrain;
                SteelPoleStraightPer = SteelPoleStraight;
                SteelPoleStrainPer = SteelPoleStrain;
            }
            return true;
        }
        /// <summary>
        /// 存储XML数据
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool SaveXmlStorage(XmlNodeExtend node)
        {
            // node is dereferenced at once with no null check, unlike in LoadXmlStorage, so it
            // must not be null. Fields rather than properties are written, so the saved text is
            // decimal.ToString of the raw stored value, formatted with the current culture.
            node.SetAttribute("TerrainPercent", m_terrainPercent.ToString());
            node.SetAttribute("Towers", m_towers.ToString());
            node.SetAttribute("ManTransport", m_manTransport.ToString());
            node.SetAttribute("CarTransport", m_carTransport.ToString());
            node.SetAttribute("FoundationPrecut", m_foundationPrecut.ToString());
            node.SetAttribute("FoundationStep", m_foundationStep.ToString());
            node.SetAttribute("FoundationSlab", m_foundationSlab.ToString());
            node.SetAttribute("FoundationOther", m_foundationOther.ToString());
            node.SetAttribute("PoleStrain", m_poleStrain.ToString());
            node.SetAttribute("PoleStraight", m_poleStraight.ToString());
            node.SetAttribute("ConcretePoleStraight", m_concretePoleStraight.ToString());
            node.SetAttribute("ConcretePoleStrain", m_concretePoleStrain.ToString());
            node.SetAttribute("SteelTowerStraight", m_steelTowerStraight.ToString());
            node.SetAttribute("SteelTowerStrain", m_steelTowerStrain.ToString());
            node.SetAttribute("SteelPoleStraight", m_steelPoleStraight.ToString());
            node.SetAttribute("SteelPoleStrain", m_steelPoleStrain.ToString());
            node.SetAttribute("ConcretePoleStraightPer", m_concretePoleStraightPer.ToString());
            node.SetAttribute("ConcretePoleStrainPer", m_concretePoleStrainPer.ToString());
            node.SetAttribute("SteelTowerStraightPer", m_steelTowerStraightPer.ToString());
            node.SetAttribute("SteelTowerStrainPer", m_steelTowerStrainPer.ToString());
            node.SetAttribute("SteelPoleStraightPer", m_steelPoleStraightPer.ToString());
            node.SetAttribute("SteelPoleStrainPer", m_steelPoleStrainPer.ToString());
            // Uses the same attribute name that LoadXmlStorage reads last. The method returns true
            // in every case.
            node.SetAttribute("TotalTowers", m_totalTowers.ToString());
            return true;
        }
        #endregion

        #region ICloneable 成员

        /// <summary>
        /// MemberwiseClone copies every field. All fields are decimal or int value types, so the
        /// clone shares no state with this instance.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public void Reset()
        {
            // The chained assignment runs right to left, and each assignment yields initValue
            // itself rather than a getter's result. Every property listed therefore goes through
            // its setter with 0.
            decimal initValue = 0;
            SteelPoleStrainPer = SteelPoleStraightPer = SteelTowerStrainPer = SteelTowerStraightPer
            = ConcretePoleStrainPer = ConcretePoleStraightPer
            = SteelPoleStrain = SteelPoleStraight = SteelTowerStrain = SteelTowerStraight
            = ConcretePoleStrain = ConcretePoleStraight = FoundationOther = FoundationSlab
            = FoundationStep = FoundationPrecut = CarTransport = ManTransport = Towers = TerrainPercent
            = PoleStrain = PoleStraight = initValue;
        }

        #endregion
        /// <summary>
        /// copy 预算书别件
        /// </summary>
        /// <param name="module"></param>
        public void CopyData(CommonParameter module)
        {
            // Reads the source through its getters, so each copied value is the source's RoundAs
            // result and not its raw field. The Per values are copied as they are, with none of
            // LoadXmlStorage's fallback. A null module throws a NullReferenceException on the
            // first read.
            PoleStraight = module.PoleStraight;
            PoleStrain = module.PoleStrain;
            TerrainPercent = module.TerrainPercent;
            Towers = module.Towers;
            ManTransport = module.ManTransport;
            CarTransport = module.CarTransport;
            FoundationPrecut = module.FoundationPrecut;
            FoundationStep = module.FoundationStep;
            FoundationSlab = module.FoundationSlab;
            FoundationOther = module.FoundationOther;
            ConcretePoleStraight = module.ConcretePoleStraight;
            ConcretePoleStrain = module.ConcretePoleStrain;
            SteelTowerStraight = module.SteelTowerStraight;
            SteelTowerStrain = module.SteelTowerStrain;
            SteelPoleStraight = module.SteelPoleStraight;
            SteelPoleStrain = module.SteelPoleStrain;
            ConcretePoleStraightPer = module.ConcretePoleStraightPer;
            ConcretePoleStrainPer = module.ConcretePoleStrainPer;
            SteelTowerStraightPer = module.SteelTowerStraightPer;
            SteelTowerStrainPer = module.SteelTowerStrainPer;
            SteelPoleStraightPer = module.SteelPoleStraightPer;
            SteelPoleStrainPer = module.SteelPoleStrainPer;
        }
    }
}
