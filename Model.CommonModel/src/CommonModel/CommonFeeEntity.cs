/*
 * Holds fee rows and terrain data for cost estimates, and stores each one as flat XML attributes.
 * TypicalFeeEntity adds a quantity and fee amounts to the shared Key and Code. TypicalFeeList
 * looks rows up by that Key and clones them one by one. TerrainSoilEntity keeps soil-type shares
 * for a terrain, and Init fills in their defaults. TerrainFactorEntity keeps one width factor per
 * terrain behind an indexer keyed by TerrainType. In each entity, LoadXmlStorage reads the same
 * attribute names that SaveXmlStorage writes, so a saved node loads back into a new instance.
 */
using System;
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;
using TerrainType = Base.BaseData.DefineEnum.TerrainType;

namespace Model.CommonModel
{
	/// <summary>
	/// 通用费用实体
	/// </summary>
	public class CommonFeeEntity
	{
        /// <summary>
        /// 项目键 当为设备费时，对应设备编码；当为小型机具费为小型机具编码；其他为相应的费用键
        /// </summary>
        public string Key;
        /// <summary>
        /// 项目编码 用于和外部项目对应
        /// </summary>
        public string Code;
        public CommonFeeEntity()
		{
			
		}
	}

    /// <summary>
    /// 典型费用实体
    /// </summary>
    public class TypicalFeeEntity : CommonFeeEntity, ICloneable
    {
        /// <summary>
        /// 单位
        /// </summary>
        public string Unit;
        /// <summary>
        /// 数量
        /// </summary>
        private decimal m_amount = 0;
        public decimal Amount
        {
            get { return m_amount; }
            set { m_amount = value; }
        }

        /// <summary>
        /// 技术经济指标
        /// </summary>
        private decimal m_techEconmicIndex=0;
        public decimal TechEconmicIndex
        {
            get { return m_techEconmicIndex; }
            set { m_techEconmicIndex = value; }
        }
        /// <summary>
        /// 设备费
        /// </summary>
        private decimal m_equipmentFee=0;
        public decimal EquipmentFee
        {
            get { return m_equipmentFee; }
            set { m_equipmentFee = value; }
        }
        /// <summary>
        /// 小计
        /// </summary>
        private decimal m_sumMoney=0;
        public decimal SumMoney
        {
            get { return m_sumMoney; }
            set { m_sumMoney = value; }
        }

        /// <summary>
        /// 材料费
        /// </summary>
        private decimal m_materialFee=0;
        public decimal MaterialFee
        {
            get { return m_materialFee; }
            set { m_materialFee = value; }
        }

        /// <summary>
        /// 人工费
        /// </summary>
        private decimal m_LaborFee=0;
        public decimal LaborFee
        {
            get { return m_LaborFee; }
            set { m_LaborFee = value; }
        }
        /// <summary>
        /// 合计
        /// </summary>
        private decimal m_TotalFee=0;
        public decimal TotalFee
        {
            get { return m_TotalFee; }
            set { m_TotalFee = value; }
        }

        /// <summary>
        /// 将费用信息全部设置为0
        /// </summary>
        public void Clear()
        {
            // Only the five money fields are reset. Unit, Amount, TechEconmicIndex, Key and Code
            // keep their values, so a cleared row still names the same item and quantity.
            EquipmentFee = 0;
            SumMoney = 0;
            MaterialFee = 0;
            LaborFee = 0;
            TotalFee = 0;
        }

        /// <summary>
        ///  读取 XML 数据
        /// </summary>
        /// <param name="node">XmlNode引用</param>
        public bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Each attribute's text goes through the ToDecimal extension and then through the
            // property setters. The names match those SaveXmlStorage writes, so a saved node
            // reloads into the same values.
            EquipmentFee = node.GetAttribute("EquipmentFee").ToDecimal();
            TotalFee = node.GetAttribute("TotalFee").ToDecimal();
            SumMoney = node.GetAttribute("SumMoney").ToDecimal();
            MaterialFee = node.GetAttribute("MaterialFee").ToDecimal();
            LaborFee = node.GetAttribute("LaborFee").ToDecimal();
            // Unit, Key and Code are taken as raw attribute text with no conversion.
            Unit = node.GetAttribute("Unit");
            Amount = node.GetAttribute("Amount").ToDecimal();
            TechEconmicIndex = node.GetAttribute("TechEconmicIndex").ToDecimal();
            Key = node.GetAttribute("Key");
            Code = node.GetAttribute("Code");
            // The method has no false path; it returns true after assigning every field.
            return true;
        }

        /// <summary>
        ///  写 XML 数据
        /// </summary>
        /// <param name="node">XmlNode引用</param>
        public bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Decimals are written with ToString(), which uses the current culture's number
            // format. Unit and Code are written as their raw strings.
            node.SetAttribute("EquipmentFee",EquipmentFee.ToString());
            node.SetAttribute("TotalFee",TotalFee.ToString());
            node.SetAttribute("SumMoney",SumMoney.ToString());
            node.SetAttribute("MaterialFee",MaterialFee.ToString());
            node.SetAttribute("LaborFee",LaborFee.ToString());
            node.SetAttribute("Unit",Unit);
            node.SetAttribute("Amount",Amount.ToString());
            node.SetAttribute("TechEconmicIndex",TechEconmicIndex.ToString());
            node.SetAttribute("Key",Key.ToString());
            node.SetAttribute("Code",Code);
            return true;
        }

        /// <summary>
        /// 深度拷贝克隆
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // A memberwise copy is fully independent here because every field is a decimal or an
            // immutable string. Changing the copy's fees leaves the original untouched.
            return this.MemberwiseClone();
        }
    }

    /// <summary>
    /// 费用列表
    /// </summary>
    public class TypicalFeeList<T>:DataList<T>where T:CommonFeeEntity
    {
        public T this[string value]
        {
            get
            {
                // The lookup is an exact, case-sensitive string == on Key. When Find yields null,
                // a fresh T is built with Activator, which needs T to have a public parameterless
                // constructor. That fallback object is not added to the list, so values set on it
                // are not kept here.
                T fee = Find(p => p.Key == value);
                if (null == fee)
                    fee = (T)Activator.CreateInstance(typeof(T));
                return fee;
            }
        }
        public bool ContainsKey(string key)
        {
            // Uses the same match rule as the indexer. ContainsKey(k) is false exactly when the
            // indexer would hand back a new T that is not in the list.
            T fee = Find(p => p.Key == key);
            if (null == fee)
                return false;
            else
                return true;
        }
        /// <summary>
        /// 深度拷贝克隆
        /// </summary>
        /// <returns></returns>
        public new TypicalFeeList<T> Clone()
        {
            // The new keyword hides the base Clone, so this copy runs only when called through a
            // TypicalFeeList<T> reference. Every item must implement ICloneable, or the cast
            // throws InvalidCastException. TypicalFeeEntity implements it; a plain CommonFeeEntity
            // does not.
            TypicalFeeList<T> newList = new TypicalFeeList<T>();
            for (int i = 0; i < this.Count; i++)
            {
                ICloneable fee = (ICloneable)this.GetAt(i);
                // Items are cloned in index order, so the copy keeps the source order. The cast
                // back to T holds because MemberwiseClone returns an object of the same runtime
                // type.
                newList.Add((T)fee.Clone());
            }
            return newList;
        }
    }

    /// <summary>
    /// 地形对应的土壤比例
    /// </summary>
    public class TerrainSoilEntity : ICloneable
    {
        /// <summary>
        /// 地形
        /// </summary>
        public TerrainType Terrain;
        /// <summary>
        /// 普通土比例
        /// </summary>
        public decimal CommonAmount;
        /// <summary>
        /// 汽广土比例
        /// </summary>
        public decimal HardAmount;
        /// <summary>
        /// 松石土比例
        /// </summary>
        public decimal LooseAmount;
        /// <summary>
        /// 岩石土比例
        /// </summary>
        public decimal RockAmount;
        /// <summary>
        /// 泥水土比例
        /// </summary>
        public decimal MudPuddleAmount;
        /// <summary>
        /// 流沙土比例
        /// </summary>
        public decimal DriftSandAmount;
        /// <summary>
        /// 干沙土比例
        /// </summary>
        public decimal DrySandAmount;

        /// <summary>
        ///  读取 XML 数据
        /// </summary>
        /// <param name="node">XmlNode引用</param>
        public bool LoadXmlStorage(XmlNodeExtend node)
        {

            // Reads one share per soil type through ToDecimal, using the same attribute names
            // SaveXmlStorage writes.
            CommonAmount = node.GetAttribute("CommonAmount").ToDecimal();
            
            HardAmount  = node.GetAttribute("HardAmount").ToDecimal();
            
            LooseAmount = node.GetAttribute("LooseAmount").ToDecimal();
            
            RockAmount = node.GetAttribute("RockAmount").ToDecimal();
            
            MudPuddleAmount = node.GetAttribute("MudPuddleAmount").ToDecimal();
            
            DriftSandAmount = node.GetAttribute("DriftSandAmount").ToDecimal();
            
            DrySandAmount = node.GetAttribute("DrySandAmount").ToDecimal();
            // Enum.Parse is case-sensitive and throws ArgumentException for empty text or an
            // unknown member name. By then the seven shares above have already been assigned.
            // SaveXmlStorage writes Terrain.ToString(), the member name, which parses back to the
            // same value.
            Terrain = (TerrainType)Enum.Parse(typeof(TerrainType), node.GetAttribute("Terrain"));
            return true;
        }
        /// <summary>
        ///  写 XML 数据
        /// </summary>
        /// <param name="node">XmlNode引用</param>
        public bool SaveXmlStorage(XmlNodeExtend node)
        {
            node.SetAttribute("CommonAmount",CommonAmount.ToString());
            node.SetAttribute("HardAmount",HardAmount.ToString());
            node.SetAttribute("LooseAmount",LooseAmount.ToString());
            node.SetAttribute("RockAmount",RockAmount.ToString());
            node.SetAttribute("MudPuddleAmount",MudPuddleAmount.ToString());
            node.SetAttribute("DriftSandAmount",DriftSandAmount.ToString());
            node.SetAttribute("DrySandAmount",DrySandAmount.ToString());
            node.SetAttribute("Terrain",Terrain.ToString());
            return true;
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="terrain"></param>
        public void Init(TerrainType terrain)
        {
            // All seven shares are zeroed before the switch. Each case therefore sets only its
            // non-zero shares, and nothing from an earlier Init or load survives.
            Terrain = terrain;
            CommonAmount = 0;
            HardAmount = 0;
            LooseAmount = 0;
            RockAmount = 0;
            MudPuddleAmount = 0;
            DriftSandAmount = 0;
            DrySandAmount = 0;
            switch (Terrain)
            {
                // Each filled case sums to 100: plain 70+30, hill 30+50+20, hilly area 50+30+20,
                // marsh 70+30, mountain 30+40+30. DESERT and any other value leave all shares at
                // 0.
                case TerrainType.PLAIN:
                    CommonAmount = 70;
                    HardAmount = 30;
                    break;
                case TerrainType.HILL:
                    CommonAmount = 30;
                    HardAmount = 50;
                    LooseAmount = 20;
                    break;
                case TerrainType.HILLYAREA:
                    HardAmount = 50;
                    LooseAmount = 30;
                    RockAmount = 20;
                    break;
                case TerrainType.MARSH:
                    CommonAmount = 70;
                    MudPuddleAmount = 30;
                    break;
                case TerrainType.MOUNTAIN:
                    HardAmount = 30;
                    LooseAmount = 40;
                    RockAmount = 30;
                    break;
                case TerrainType.DESERT:
                    break;
                default:
                    break;
            }

        }
        public object Clone()
        {
            // Every field is an enum or a decimal, so the memberwise copy shares nothing with the
            // source.
            return this.MemberwiseClone();
        }
    }

    /// <summary>
    /// 地形宽度修正系数实体
    /// </summary>
    public class TerrainFactorEntity : ICloneable
    {
        #region 成员变量
        /// <summary>
        /// 小数保留位数
        /// </summary>
        int scale = 2;

        /// <summary>
        /// 平原宽度修正系数
        /// </summary>
        private decimal m_plainRate = 0;

        public decimal PlainRate
        {
            // Every getter in this class returns the stored value through RoundAs(scale), with
            // scale fixed at 2. Every setter stores the value as given. Reads are rounded; storage
            // is not.
            get { return m_plainRate.RoundAs(scale); }
            set { m_plainRate = value; }
        }

        /// <summary>
        /// 丘陵宽度修正系数
        /// </summary>
        private decimal m_hillRate = 0;

        public decimal HillRate
        {
            get { return m_hillRate.RoundAs(scale); }
            set { m_hillRate = value; }
        }

        /// <summary>
        /// 城镇宽度修正系数
        /// </summary>
        private decimal m_countryRate = 0;

        public decimal CountryRate
        {
            get { return m_countryRate.RoundAs(scale); }
            set { m_countryRate = value; }
        }

        /// <summary>
        /// 山岭宽度修正系数
        /// </summary>
        private decimal m_mountainRate = 0;

        public decimal MountainRate
        {
            get { return m_mountainRate.RoundAs(scale); }
            set { m_mountainRate = value; }
        }

        /// <summary>
        /// 河网宽度修正系数
        /// </summary>
        private decimal m_marshRate = 0;

        public decimal MarshRate
        {
            get { return m_marshRate.RoundAs(scale); }
            set { m_marshRate = value; }
        }

        /// <summary>
        /// 荒漠宽度修正系数
        /// </summary>
        private decimal m_desertRate = 0;

        public decimal DesertRate
        {
            get { return m_desertRate.RoundAs(scale); }
            set { m_desertRate = value; }
        }
        #endregion

        /// <summary>
        /// Maps a TerrainType to its factor property; HILLYAREA goes to CountryRate. Reads go
        /// through the rounding getters and writes go through the raw setters.
        /// </summary>
        public decimal this[TerrainType type]
        {
            get 
            {
                switch (type)
                {
                    case TerrainType.PLAIN :
                        return PlainRate;
                       
                    case TerrainType.HILL :
                        return HillRate ;
                        
                    case TerrainType.HILLYAREA :
                        return CountryRate;
                        
                    case TerrainType.MOUNTAIN :
                        return MountainRate;
                        
                    case TerrainType.MARSH:
                        return MarshRate ;
                        
                    case TerrainType.DESERT:
                        return DesertRate ;
                        
                    default:
                        // Any TerrainType value outside the six cases throws ArgumentException, on
                        // get as well as set.
                        throw new ArgumentException( "无效参数，地形没有定义");
                       
                }
                
            }
            set
            {
                // Writes land unrounded in the backing field. Reading the same index afterwards
                // returns the RoundAs(2) form.
                switch (type)
                {
                    case TerrainType.PLAIN :
                        PlainRate = value;
                        break;
                        
                    case TerrainType.HILL :
                        HillRate = value;
                        break;
                        
                    case TerrainType.HILLYAREA :
                        CountryRate = value;
                        break;
                        
                    case TerrainType.MOUNTAIN :
                        MountainRate = value;
                        break;
                        
                    case TerrainType.MARSH:
                        MarshRate = value;
                        break;
                        
                    case TerrainType.DESERT:
                        DesertRate = value;
                        break;
                        
                    default:
                        throw new ArgumentException( "无效参数，地形没有定义");
                       
                }
                
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public TerrainFactorEntity()
        { }

        #region Public Methods

        /// <summary>
        /// 从XML节点中得到数据值
        /// </summary>
        /// <param name="node"></param>
        public bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Values are assigned through the setters, so the full precision from the attribute is
            // stored. Rounding happens only when a property is read.
            PlainRate = node.GetAttribute("PlainRate").ToDecimal();


            HillRate = node.GetAttribute("HillRate").ToDecimal();

            CountryRate = node.GetAttribute("CountryRate").ToDecimal();

            MountainRate = node.GetAttribute("MountainRate").ToDecimal();
            
            MarshRate = node.GetAttribute("MarshRate").ToDecimal();
            
            DesertRate = node.GetAttribute("DesertRate").ToDecimal();
            return true;

        }

        /// <summary>
        /// 将数据值添加到XML节点中
        /// </summary>
        /// <param name="node"></param>
        public bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Saves the backing fields rather than the rounding getters. A factor of 1.2345 is
            // written as 1.2345 and reloads unchanged, while PlainRate still reads it as the
            // RoundAs(2) result.
            node.SetAttribute("PlainRate",m_plainRate.ToString());
            node.SetAttribute("HillRate",m_hillRate.ToString());
            node.SetAttribute("CountryRate",m_countryRate.ToString());
            node.SetAttribute("MountainRate",m_mountainRate.ToString());
            node.SetAttribute("MarshRate",m_marshRate.ToString());
            node.SetAttribute("DesertRate",m_desertRate.ToString());
            return true;
        }

        /// <summary>
        /// 数据重设
        /// </summary>
        public void Reset(decimal value=0)
        {
            // A C# assignment expression yields the value assigned, not a re-read of the rounded
            // getter. So the chain hands the same value to all six setters, and every factor ends
            // up equal to value, which defaults to 0.
            DesertRate = MarshRate = MountainRate = CountryRate = HillRate = PlainRate = value;
        }

        public object Clone()
        {
            // The copy includes scale and all six unrounded factors. All are value types, so
            // nothing is shared with the source.
            return this.MemberwiseClone();
        }
        #endregion

    }
}
