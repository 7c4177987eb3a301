/*
 * Holds the program-wide lookup tables and settings. A single instance, built by the private
 * constructor, fills ordered ListDictionary option lists, and its Get methods hand those lists out
 * by reference. Static members hold rate tables, batch column names and a tax rate shared by every
 * caller. The region version and feature switches are read from system.ini under the application
 * path and cached in static fields, and the region then decides the tax and budget-type options.
 * Two catalog memory dictionaries are loaded from Unicode text files when the singleton is built
 * and can be written back with SaveBelongCatalogMemoryDictionary, so a save followed by a later
 * load round-trips.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;

using System.IO;
using System.Linq;
using Base.BaseData;

namespace Base.BaseSetting
{
    /// <summary>
    /// Singleton holder: the instance lists are reachable only through Instance(), while the static
    /// members can be used directly.
    /// </summary>
    public class GlobalVariables
    {
        /// <summary>
        /// Stays null until LongDistanceBaseDataDic is first read, which builds it once and returns
        /// the same dictionary from then on.
        /// </summary>
        private static Dictionary<string, decimal[]> m_longDistanceBaseDataDic = null;

        /// <summary>
        /// SaveBelongCatalogMemoryDictionary compares the dictionary it is given to this field by
        /// reference to choose the file name, so saving needs this exact object and not a copy.
        /// </summary>
        public static DictionaryExtend<string, string> BillBelongCatalogMemoryDictionary = new DictionaryExtend<string, string>();

        /// <summary>
        /// Found by reference in the same way as the bill dictionary, and loaded from its own file.
        /// </summary>
        public static DictionaryExtend<string, string> RationBelongCatalogMemoryDictionary = new DictionaryExtend<string, string>();

        /// <summary>
        /// Static, but filled by the instance constructor. Because the private constructor runs
        /// only for sm_globalVariables, the entries are added once.
        /// </summary>
        public static ListDictionary tenderLevelDic = new ListDictionary();

        /// <summary>
        /// Static initializers run in textual order, so this line runs after the two catalog
        /// dictionaries and tenderLevelDic exist, and the constructor can fill them. If this line
        /// moved above them, the constructor would reach null fields.
        /// </summary>
        private static GlobalVariables sm_globalVariables = new GlobalVariables();

        /// <summary>
        /// Caches the raw SoftWareAreaType text from system.ini. While it is blank, every read of
        /// SoftWareAreaType opens the ini file again.
        /// </summary>
        private static string m_softWareAreaType = string.Empty;

        /// <summary>
        /// Keyed by area name, with two values per area. TemporaryFacilityNoTaxRate has the same
        /// keys, so a lookup that works in one table works in the other.
        /// </summary>
        public static Dictionary<string, decimal[]> TemporaryFacilityRate = new Dictionary<string, decimal[]>
        {
            { "城区", new decimal[] { 8.83M, 13.14M } },
            { "郊区", new decimal[] { 7.65M, 11.61M } },
            { "乡村", new decimal[] { 6.32M, 10.42M } }
        };

        /// <summary>
        /// Each value is lower than its counterpart in TemporaryFacilityRate; for example, 城区 has
        /// 8.3223 here against 8.83 there.
        /// </summary>
        public static Dictionary<string, decimal[]> TemporaryFacilityNoTaxRate = new Dictionary<string, decimal[]>
        {
            { "城区", new decimal[] { 8.3223M, 12.3845M } },
            { "郊区", new decimal[] { 7.2101M, 10.9424M } },
            { "乡村", new decimal[] { 5.9566M, 9.8209M } }
        };

        /// <summary>
        /// Per-feature cache filled by GetFeatures, keyed by the enum member's ToString name.
        /// </summary>
        private static IDictionary<string, bool> dicFeatures = new DictionaryExtend<string, bool>();

        /// <summary>
        /// Starts at zero, and nothing in this class assigns it, so any other value comes from
        /// outside callers.
        /// </summary>
        public static decimal TaxRate = 0M;

        /// <summary>
        /// PLAIN adds nothing. Each other terrain adds its factor, for example HILL adds 0.15. Every
        /// TerrainType used as a key must have an entry here.
        /// </summary>
        public static Dictionary<DefineEnum.TerrainType, decimal> TerrainCoefficient = new Dictionary<DefineEnum.TerrainType, decimal>
        {
            { DefineEnum.TerrainType.PLAIN, 0M },
            { DefineEnum.TerrainType.HILL, 0.15M },
            { DefineEnum.TerrainType.HILLYAREA, 0.6M },
            { DefineEnum.TerrainType.MARSH, 0.6M },
            { DefineEnum.TerrainType.DESERT, 0.6M },
            { DefineEnum.TerrainType.MOUNTAIN, 1.20M }
        };

        /// <summary>
        /// Maps short catalog keys to the same full names that the constructor puts in
        /// ProfessionalDictionary; for example, "架空" gives "架空线路工程".
        /// </summary>
        public static Dictionary<string, string> CatalogType = new Dictionary<string, string>
        {
            { "配电", "配电站（开关站）工程" },
            { "架空", "架空线路工程" },
            { "电缆", "电缆线路工程" },
            { "通信", "通信及调度自动化" },
            { "工程单项", "工程相关单项工程" }
        };

        /// <summary>
        /// Created empty, and no member of this class adds entries.
        /// </summary>
        public static DictionaryExtend<DefineEnum.ProjectMode, string> ProjectAttribute = new DictionaryExtend<DefineEnum.ProjectMode, string>();

        /// <summary>
        /// Split once at type initialization on '|'. The list keeps the string's order, and its
        /// last twelve names match the AccrossTypeDictionary keys in the same order. The list is
        /// mutable and shared, so changes by any caller are seen by all.
        /// </summary>
        public static List<string> BatchProjectColumnNameList = "序号|工程名称|工程编号|工程属性|电压等级|工程类别|预算类型|建设性质|本期台数|单台容量|10kV线路长度|1kV线路长度|400V线路长度|220V线路长度|下户线路长度|户数|表数|10kV高压电缆长度|1kV低压电缆长度|电缆长度|工程税率|设备运杂费率|工程概况|年利率(%)|贷款比例(%)|贷款时间(月)|青苗赔偿费|林木赔偿费|电杆坑洞占地赔偿费|拉线坑洞占地赔偿费|线路施工赔偿费|架空.人力运输|架空.汽车运输|电缆.人力运输|电缆.汽车运输|普通土|坚土|松砂石|岩石（爆破）|岩石（人工开凿）|泥水坑|水坑|流砂坑|干砂坑|架空.丘陵|架空.一般山地|架空.高山|架空.平地|架空.泥沼地带|架空.沙漠|电缆.丘陵|电缆.一般山地|电缆.高山|电缆.平地|电缆.泥沼地带|电缆.沙漠|经济作物|房屋|电力|公路|通信|铁路|河流(导线截面积150mm2以内、河宽50m以内)|河流(导线截面积150mm2以内、河宽150m以内)|河流(导线截面积150mm2以内、河宽150m以上)|河流(导线截面积300mm2以内、河宽50m以内)|河流(导线截面积300mm2以内、河宽150m以内)|河流(导线截面积300mm2以内、河宽150m以上)".Split(new char[] { '|' }).ToList();

        /// <summary>
        /// Keyed by LsmType enum values, not strings, so lookups must pass the enum.
        /// </summary>
        private ListDictionary LSMListDictionary = new ListDictionary();

        private ListDictionary TransportListDictionary = new ListDictionary();

        private ListDictionary ProfessionalDictionary = new ListDictionary();

        private ListDictionary TypicalProjectTypelDictionary = new ListDictionary();

        private ListDictionary NetworkAreaDictionary = new ListDictionary();

        private ListDictionary SupperListDictionary = new ListDictionary();

        private ListDictionary SuperTypeListDictionary = new ListDictionary();

        private ListDictionary MaterialTaxDictionary = new ListDictionary();

        private ListDictionary BackoutCollectFee = new ListDictionary();

        private ListDictionary MaterialIndexTypeDictionary = new ListDictionary();

        private ListDictionary AccrossTypeDictionary = new ListDictionary();

        private ListDictionary LongDistanceTypeDictionary = new ListDictionary();

        /// <summary>
        /// Keyed by boxed int values 0 to 4, so a lookup with a long or decimal key will not match.
        /// </summary>
        private ListDictionary ProjectPrecisionDictionary = new ListDictionary();

        /// <summary>
        /// ListDictionary.Add throws ArgumentException on a duplicate key, so every key added below
        /// must be unique within its list. ListDictionary also keeps insertion order, so the order
        /// of the Add calls is the order callers enumerate.
        /// </summary>
        private GlobalVariables()
        {
            LSMListDictionary.Add(DefineEnum.LsmType.LABOR, "人工");
            LSMListDictionary.Add(DefineEnum.LsmType.MIXTURERATIO, "配合比");
            LSMListDictionary.Add(DefineEnum.LsmType.STURFF, "材料");
            LSMListDictionary.Add(DefineEnum.LsmType.MACHINE, "机械");
            //运输说明
            this.TransportListDictionary.Add("", "");
            // In the transport, material-tax, material-index and long-distance lists, the first
            // entry has an empty key and value, and every other entry uses the same string as key
            // and value.
            this.TransportListDictionary.Add("混凝土杆", "混凝土杆");
            this.TransportListDictionary.Add("混凝土预制品", "混凝土预制品");
            this.TransportListDictionary.Add("混凝土叉梁、盖板(方、矩形)", "混凝土叉梁、盖板(方、矩形)");
            this.TransportListDictionary.Add("混凝土制品(包括底盘、拉盘、卡盘)", "混凝土制品(包括底盘、拉盘、卡盘)");
            this.TransportListDictionary.Add("木杆", "木杆");
            this.TransportListDictionary.Add("塔材", "塔材");
            this.TransportListDictionary.Add("钢筋、型钢(成品、半成品)(用于塔材)", "钢筋、型钢(成品、半成品)(用于塔材)");
            this.TransportListDictionary.Add("线材", "线材");
            this.TransportListDictionary.Add("裸软导线", "裸软导线");
            this.TransportListDictionary.Add("绝缘导线", "绝缘导线");
            this.TransportListDictionary.Add("专用跨接线和引线", "专用跨接线和引线");
            this.TransportListDictionary.Add("电力电缆", "电力电缆");
            this.TransportListDictionary.Add("控制电缆", "控制电缆");
            this.TransportListDictionary.Add("光缆(有线盘)", "光缆(有线盘)");
            this.TransportListDictionary.Add("镀锌钢绞线(拉线无线盘)", "镀锌钢绞线(拉线无线盘)");
            this.TransportListDictionary.Add("镀锌钢绞线(拉线有线盘)", "镀锌钢绞线(拉线有线盘)");
            this.TransportListDictionary.Add("金具、绝缘子、零星钢材", "金具、绝缘子、零星钢材");
            this.TransportListDictionary.Add("电缆终端头瓷套", "电缆终端头瓷套");
            this.TransportListDictionary.Add("绝缘子", "绝缘子");
            this.TransportListDictionary.Add("瓷横担(不包括出库前试验损耗)", "瓷横担(不包括出库前试验损耗)");
            this.TransportListDictionary.Add("钢筋、型钢(成品、半成品)(用于接地)", "钢筋、型钢(成品、半成品)(用于接地)");
            this.TransportListDictionary.Add("钢管", "钢管");
            this.TransportListDictionary.Add("夹", "夹");
            this.TransportListDictionary.Add("金具", "金具");
            this.TransportListDictionary.Add("螺栓、脚钉、垫片(不包括基础用地脚螺栓)", "螺栓、脚钉、垫片(不包括基础用地脚螺栓)");
            this.TransportListDictionary.Add("耐张压接线夹", "耐张压接线夹");
            this.TransportListDictionary.Add("钢筋(加工制作)", "钢筋(加工制作)");
            this.TransportListDictionary.Add("地脚螺栓", "地脚螺栓");
            this.TransportListDictionary.Add("砂、石、石灰、水泥、砖、土、水", "砂、石、石灰、水泥、砖、土、水");
            this.TransportListDictionary.Add("砖", "砖");
            this.TransportListDictionary.Add("水泥、降阻剂", "水泥、降阻剂");
            this.TransportListDictionary.Add("石灰", "石灰");
            this.TransportListDictionary.Add("水", "水");
            this.TransportListDictionary.Add("石子", "石子");
            this.TransportListDictionary.Add("黄砂", "黄砂");
            this.TransportListDictionary.Add("钢管杆", "钢管杆");
            this.TransportListDictionary.Add("水泥压力管", "水泥压力管");
            this.TransportListDictionary.Add("塑料制品(管材、板材)", "塑料制品(管材、板材)");

            //项目属性
            this.SupperListDictionary.Add("甲供", "甲供");
            // Only two supply options. SuperTypeListDictionary below splits each of them into a
            // material form and an equipment form.
            this.SupperListDictionary.Add("乙供", "乙供");

            //材料属性
            this.SuperTypeListDictionary.Add("甲供材料", "甲供材料");
            this.SuperTypeListDictionary.Add("乙供材料", "乙供材料");
            this.SuperTypeListDictionary.Add("甲供设备", "甲供设备");
            this.SuperTypeListDictionary.Add("乙供设备", "乙供设备");

            //计取方式
            this.BackoutCollectFee.Add("定额人工费", "定额人工费");
            this.BackoutCollectFee.Add("定额人工费(含价差)", "定额人工费(含价差)");
          
            //材料工程中可抵扣增值税
            this.MaterialTaxDictionary.Add("", "");
            this.MaterialTaxDictionary.Add("不计税", "不计税");

            //电网工程专业类型
            this.ProfessionalDictionary.Add(DefineEnum.ModelProfessionalType.SUBSTATION, "配电站（开关站）工程");
            this.ProfessionalDictionary.Add(DefineEnum.ModelProfessionalType.OVERHEADLINES, "架空线路工程");
            this.ProfessionalDictionary.Add(DefineEnum.ModelProfessionalType.CABLES, "电缆线路工程");
            this.ProfessionalDictionary.Add(DefineEnum.ModelProfessionalType.COMMUNICATION, "通信及调度自动化");
            this.ProfessionalDictionary.Add(DefineEnum.ModelProfessionalType.SINGLEPROJECT, "工程相关单项工程");

            //标准设计文件类别
            this.TypicalProjectTypelDictionary.Add(DefineEnum.ModelProjectType.DISTRIBUTIONSYSTEMPIC, "配电装置系统图(含常规模块、自动化模块)");
            this.TypicalProjectTypelDictionary.Add(DefineEnum.ModelProjectType.ELECTRICALLAYOUT, "电气布置平面");
            this.TypicalProjectTypelDictionary.Add(DefineEnum.ModelProjectType.DEVICECONNECTIONPIC, "装置结线图");
            this.TypicalProjectTypelDictionary.Add(DefineEnum.ModelProjectType.SYSTEMWIRINGPIC, "系统主接线图");
            this.TypicalProjectTypelDictionary.Add(DefineEnum.ModelProjectType.DISTRIBUTIONBOXSYSTEMPIC, "配电箱系统图");
            this.TypicalProjectTypelDictionary.Add(DefineEnum.ModelProjectType.NOPOWERBOXSYSTEMDIAGRAM, "无功补偿箱系统图 ");
            this.TypicalProjectTypelDictionary.Add(DefineEnum.ModelProjectType.INSTALLMODULE, "安装模块");
            this.TypicalProjectTypelDictionary.Add(DefineEnum.ModelProjectType.CONCRETERODASSEMBLYPIC, "混凝土杆部分组装图");
            this.TypicalProjectTypelDictionary.Add(DefineEnum.ModelProjectType.BOLTSTEELTOWERASSEMBLYPIC, "螺栓角钢塔部分组装图");
            this.TypicalProjectTypelDictionary.Add(DefineEnum.ModelProjectType.WELDINGSTEELTOWERASSEMBLYPIC, "焊接角钢塔部分组装图");
            this.TypicalProjectTypelDictionary.Add(DefineEnum.ModelProjectType.STEELPOLEASSEMBLYPIC, "钢管杆部分组装图");
            this.TypicalProjectTypelDictionary.Add(DefineEnum.ModelProjectType.TENKVSWITCHCABLEPIC, "10kV柱上开关及电缆头布置图(不含自动化模块)");
            this.TypicalProjectTypelDictionary.Add(DefineEnum.ModelProjectType.EMBEDDEDMODULE, "直埋模块(含槽盒)");
            this.TypicalProjectTypelDictionary.Add(DefineEnum.ModelProjectType.EXHAUSTPIPEMODULE, "排管模块(不含工井)");
            this.TypicalProjectTypelDictionary.Add(DefineEnum.ModelProjectType.CABLECHANNELMODULE, "电缆沟模块(不含工井)");
            this.TypicalProjectTypelDictionary.Add(DefineEnum.ModelProjectType.BRIDGEMODULEMODULE, "桥架模块");
            this.TypicalProjectTypelDictionary.Add(DefineEnum.ModelProjectType.DISTRIBUTIONAUTOTWOTIMES, "配电自动化二次");
            this.TypicalProjectTypelDictionary.Add(DefineEnum.ModelProjectType.PTORSTATIONCONNECTPIC, "PT或站用变装置结线图");
            this.TypicalProjectTypelDictionary.Add(DefineEnum.ModelProjectType.AUTOSWITCH, "柱上自动化开关");

            // OTHER maps to an empty display string, so only VILLAGE has visible text.
            this.NetworkAreaDictionary.Add(DefineEnum.NetworkArea.VILLAGE, "农网");
            this.NetworkAreaDictionary.Add(DefineEnum.NetworkArea.OTHER, "");

            this.MaterialIndexTypeDictionary.Add("", "");
            this.MaterialIndexTypeDictionary.Add("砼杆", "砼杆");
            this.MaterialIndexTypeDictionary.Add("钢管杆", "钢管杆");
            this.MaterialIndexTypeDictionary.Add("角钢塔", "角钢塔");

            this.MaterialIndexTypeDictionary.Add("基础钢材", "基础钢材");



            //跨越物品类型
            this.AccrossTypeDictionary.Add("经济作物", "经济作物");
            this.AccrossTypeDictionary.Add("房屋", "房屋");
            this.AccrossTypeDictionary.Add("电力", "电力");
            this.AccrossTypeDictionary.Add("公路", "公路");
            this.AccrossTypeDictionary.Add("通信", "通信");
            this.AccrossTypeDictionary.Add("铁路", "铁路");

            this.AccrossTypeDictionary.Add("河流(导线截面积150mm2以内、河宽50m以内)", "河流(导线截面积150mm2以内、河宽50m以内)");
            this.AccrossTypeDictionary.Add("河流(导线截面积150mm2以内、河宽150m以内)", "河流(导线截面积150mm2以内、河宽150m以内)");
            this.AccrossTypeDictionary.Add("河流(导线截面积150mm2以内、河宽150m以上)", "河流(导线截面积150mm2以内、河宽150m以上)");

            this.AccrossTypeDictionary.Add("河流(导线截面积300mm2以内、河宽50m以内)", "河流(导线截面积300mm2以内、河宽50m以内)");
            this.AccrossTypeDictionary.Add("河流(导线截面积300mm2以内、河宽150m以内)", "河流(导线截面积300mm2以内、河宽150m以内)");
            this.AccrossTypeDictionary.Add("河流(导线截面积300mm2以内、河宽150m以上)", "河流(导线截面积300mm2以内、河宽150m以上)");
            // The keys match the keys that LongDistanceBaseDataDic builds, so any value picked
            // from this list can be looked up there.
            this.LongDistanceTypeDictionary.Add("", "");
            this.LongDistanceTypeDictionary.Add("普通型钢及钢板", "普通型钢及钢板");
            this.LongDistanceTypeDictionary.Add("有色金属", "有色金属");
            this.LongDistanceTypeDictionary.Add("各种管材", "各种管材");
            this.LongDistanceTypeDictionary.Add("钢芯铝绞线及钢绞线", "钢芯铝绞线及钢绞线");
            this.LongDistanceTypeDictionary.Add("各种电缆、光缆", "各种电缆、光缆");
            this.LongDistanceTypeDictionary.Add("各种电线", "各种电线");
            this.LongDistanceTypeDictionary.Add("电瓷", "电瓷");
            this.LongDistanceTypeDictionary.Add("金具", "金具");
            this.LongDistanceTypeDictionary.Add("各种防火材料", "各种防火材料");
            this.LongDistanceTypeDictionary.Add("输变电铁塔、铁构件、横担", "输变电铁塔、铁构件、横担");
            this.LongDistanceTypeDictionary.Add("砼杆,其他砼制品", "砼杆,其他砼制品");
            this.LongDistanceTypeDictionary.Add("水泥", "水泥");
        
            //设置小数位数.
            this.ProjectPrecisionDictionary.Add(0, "整数");
            this.ProjectPrecisionDictionary.Add(1, "1位小数");
            this.ProjectPrecisionDictionary.Add(2, "2位小数");
            this.ProjectPrecisionDictionary.Add(3, "3位小数");
            this.ProjectPrecisionDictionary.Add(4, "4位小数");


            //招标等级
            tenderLevelDic.Add("", "");
            tenderLevelDic.Add("一级", "一级");
            tenderLevelDic.Add("二级", "二级");
            tenderLevelDic.Add("三级", "三级");
            // Loads both catalog memory files while the singleton is being built. This relies on
            // the two static dictionaries already existing, which the field order above
            // guarantees.
            LoadBelongCatalogMemoryDictionary();
        }

        /// <summary>
        /// Returns the instance built at type initialization, so every caller shares the same
        /// lists.
        /// </summary>
        public static GlobalVariables Instance()
        {
            return GlobalVariables.sm_globalVariables;
        }

        /// <summary>
        /// This getter and the ones below return the live collections, not copies, so an Add or
        /// Remove by one caller changes the options for all.
        /// </summary>
        public ListDictionary GetTenderDictionary()
        {
            return tenderLevelDic;
        }

        public ListDictionary GetMaterialIndexType()
        {
            return this.MaterialIndexTypeDictionary;
        }

        public ListDictionary GetTransportType()
        {
            return this.TransportListDictionary;
        }

        public ListDictionary GetLongDistanceTypeDictionary()
        {
            return this.LongDistanceTypeDictionary;
        }

        public ListDictionary GetProjectPrecisionDictionary()
        {
            return this.ProjectPrecisionDictionary;
        }

        public ListDictionary GetAccrossType()
        {
            return this.AccrossTypeDictionary;
        }

        public ListDictionary GetNetworkArea()
        {
            return this.NetworkAreaDictionary;
        }

        public ListDictionary GetProfessionalType()
        {
            return this.ProfessionalDictionary;
        }

        public ListDictionary GetModelProjectType()
        {
            return this.TypicalProjectTypelDictionary;
        }

        /// <summary>
        /// The string starts with '|', so splitting it on '|' gives an empty first element before
        /// "100m".
        /// </summary>
        public string GetUnitType()
        {
            return "|100m|m2|m3|t|km|kg|项|套|米|支|台|面|块|根|个|吨";
        }

        /// <summary>
        /// Same format as GetUnitType: a leading '|' yields an empty first option, followed by
        /// three rate names.
        /// </summary>
        public string GetRateVar()
        {
            return "|临时设施费率|临时设施营改增费率|工程税率";
        }

        /// <summary>
        /// Key and value pair whose ToString returns the value, so anything that shows an item
        /// through ToString shows the value, not the key.
        /// </summary>
        public class ListItem
        {
            private string _key = string.Empty;

            private string _value = string.Empty;

            public ListItem(string pKey, string pValue)
            {
                this._key = pKey;
                this._value = pValue;
            }

            public override string ToString()
            {
                return this._value;
            }

            public string Key
            {
                get
                {
                    return this._key;
                }
                set
                {
                    this._key = value;
                }
            }

            public string Value
            {
                get
                {
                    return this._value;
                }
                set
                {
                    this._value = value;
                }
            }
        }

        /// <summary>
        /// Maps the ini text to a SoftAreaVersion enum, defaulting to STANDARD. Unknown text, a
        /// read error, or a blank value all give STANDARD.
        /// </summary>
        public static Base.BaseData.DefineEnum.SoftAreaVersion SoftWareAreaType
        {
            get
            {
                Base.BaseData.DefineEnum.SoftAreaVersion result = Base.BaseData.DefineEnum.SoftAreaVersion.STANDARD;
                try
                {
                    // The ini file is read only while the cached text is blank. A non-blank value
                    // is reused for the life of the process.
                    if (GlobalVariables.m_softWareAreaType.IsBlank())
                    {
                        IniClass.INIClass iniClass = new IniClass.INIClass(SystemPath.ApplicationPath + "\\\\system.ini");
                        GlobalVariables.m_softWareAreaType = iniClass.IniReadValue("SoftWareParameter", "SoftWareAreaType");
                    }
                    // Upper-casing makes the match case-insensitive; for example, "guangxi"
                    // becomes "GUANGXI" and gives GUANG_XI.
                    string text = GlobalVariables.m_softWareAreaType.ToUpper();
                    if (text != null)
                    {
                        // Each branch returns or falls through to the final return with the
                        // assigned result. A value matched by no branch keeps the initial
                        // STANDARD.
                        if (!(text == "STANDARD"))
                        {
                            if (text == "GUANGZHOU")
                            {
                                result = Base.BaseData.DefineEnum.SoftAreaVersion.GUANG_ZHOU;
                            }
                            else
                            {
                                if (text == "GUANGXI")
                                {
                                    result = Base.BaseData.DefineEnum.SoftAreaVersion.GUANG_XI;
                                    return result;
                                }
                                if (text == "YUNNAN")
                                {
                                    result = Base.BaseData.DefineEnum.SoftAreaVersion.YUN_NAN;
                                    return result;
                                }
                                if (text == "GUIZHOU")
                                {
                                    result = Base.BaseData.DefineEnum.SoftAreaVersion.GUI_ZHOU;
                                    return result;
                                }
                                if (text == "SHENZHEN")
                                {
                                    result = Base.BaseData.DefineEnum.SoftAreaVersion.SHEN_ZHEN;
                                    return result;
                                }
                                if (text == "HUNAN")
                                {
                                    result = Base.BaseData.DefineEnum.SoftAreaVersion.HU_NAN;
                                    return result;
                                }
                                if (text == "DONGGUAN")
                                {
                                    result = Base.BaseData.DefineEnum.SoftAreaVersion.DONG_GUAN;
                                    return result;
                                }
                                if (text == "SICHUAN")
                                {
                                    result = Base.BaseData.DefineEnum.SoftAreaVersion.SI_CHUAN;
                                    return result;
                                }
                                if (text == "NEIMENGGU")
                                {
                                    result = Base.BaseData.DefineEnum.SoftAreaVersion.NEI_MENG_GU;
                                    return result;
                                }
                            }
                        }
                        else
                        {
                            result = Base.BaseData.DefineEnum.SoftAreaVersion.STANDARD;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged and STANDARD is returned. Because the cache is still
                    // blank, the next read tries the ini file again.
                    PopMessage.WriteLog("从配置文件获取软件地区类别出错" + ex.ToString());
                    return result;
                }
                return result;
            }
        }

        /// <summary>
        /// True only for the YUN_NAN and GUI_ZHOU regions. Each call re-evaluates SoftWareAreaType.
        /// </summary>
        public static bool IsBatchBudget()
        {
            switch (SoftWareAreaType)
            {
                case Base.BaseData.DefineEnum.SoftAreaVersion.YUN_NAN:
                case Base.BaseData.DefineEnum.SoftAreaVersion.GUI_ZHOU:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// <para>工程设置里的税率下拉选项</para>
        /// </summary>
        public static string[] TaxList
        {
            // Each call builds a new array, so callers may change the returned array without
            // affecting others. Every region's list starts with "11".
            get
            {
                switch (SoftWareAreaType)
                {
                    case Base.BaseData.DefineEnum.SoftAreaVersion.STANDARD:
                    case Base.BaseData.DefineEnum.SoftAreaVersion.GUANG_ZHOU:
                    case Base.BaseData.DefineEnum.SoftAreaVersion.SHEN_ZHEN:
                    case Base.BaseData.DefineEnum.SoftAreaVersion.DONG_GUAN:
                        return new string[]
                         {     
                         "11",
                         "3.47(市区)",
                         "3.41(城镇)",
                         "3.28(其他)"
                         };
                    case Base.BaseData.DefineEnum.SoftAreaVersion.YUN_NAN:
                    case Base.BaseData.DefineEnum.SoftAreaVersion.GUI_ZHOU:
                    case Base.BaseData.DefineEnum.SoftAreaVersion.HU_NAN:
                        return new string[]
                            {
                                "11",
                                "3.48(市区)",
                                "3.41(城镇)",
                                "3.28(其他)"
                            };
                    case Base.BaseData.DefineEnum.SoftAreaVersion.GUANG_XI:
                        return new string[]
                           {
                               "11",
                               "3.56(市区)",
                               "3.50(城镇)",
                               "3.37(其他)"
                           };
                    case Base.BaseData.DefineEnum.SoftAreaVersion.SI_CHUAN:
                        return new string[]
                           {
                               "11",
                               "3.43(市区)",
                               "3.37(城镇)",
                               "3.25(其他)"
                           };
                    // Covers NEI_MENG_GU and any other region not listed, and gives the same
                    // options as STANDARD.
                    default:
                        return new string[]
                        {     
                         "11",
                         "3.47(市区)",
                         "3.41(城镇)",
                         "3.28(其他)"
                        };
                }
            }

        }

        /// <summary>
        /// Only SHEN_ZHEN gets the five-entry list B. Every other region gets the four-entry list
        /// A.
        /// </summary>
        public static string[] BudgetTypeList {
            get {
                switch (SoftWareAreaType) {
                    case DefineEnum.SoftAreaVersion.SHEN_ZHEN:
                        return BudgetTypeListB;
                }
                return BudgetTypeListA;
            }
        }
        /// <summary>
        /// A new array is built on each read, so the returned list can be changed by the caller.
        /// </summary>
        public static string[] BudgetTypeListA
        {
            get
            {
                return new string[]{
                    "估算"
                ,"概算"
                ,"预算"
                ,"结算"
            };
            }

        }

        /// <summary>
        /// Differs from list A by replacing "预算" with two entries, "施工图预算" and "无图纸预算".
        /// </summary>
        public static string[] BudgetTypeListB
        {
            get
            {
                return new string[]{
                    "估算"
                ,"概算"
                ,"施工图预算"
                ,"无图纸预算"
                ,"结算"
            };
            }

        }

        #region old maanger
        /// <summary>
        /// This getter and the four after it also return the live instance lists.
        /// </summary>
        public ListDictionary GetMaterialTaxType()
        {
            return this.MaterialTaxDictionary;
        }

        public ListDictionary GetSupperType()
        {
            return this.SupperListDictionary;
        }

        public ListDictionary getSuperDetailType()
        {
            return this.SuperTypeListDictionary;
        }

        public ListDictionary GetLSMType()
        {
            return this.LSMListDictionary;
        }

        public ListDictionary GetBackouCollectRate()
        {
            return this.BackoutCollectFee;
        }

        /// <summary>
        /// Built on the first read and cached in m_longDistanceBaseDataDic. Each value is a
        /// two-element decimal array. The empty key maps to {0, 0}, so a blank selection still
        /// finds an entry.
        /// </summary>
        public static Dictionary<string, decimal[]> LongDistanceBaseDataDic
        {
            get
            {
                if (GlobalVariables.m_longDistanceBaseDataDic == null)
                {
                    GlobalVariables.m_longDistanceBaseDataDic = new Dictionary<string, decimal[]>();

                    GlobalVariables.m_longDistanceBaseDataDic.Add("", new decimal[]
                    {
                    0,
                   0
                    });
                    GlobalVariables.m_longDistanceBaseDataDic.Add("普通型钢及钢板", new decimal[]
                    {
                    81,
                    0.56M
                    });
                    GlobalVariables.m_longDistanceBaseDataDic.Add("有色金属", new decimal[]
                    {
                    87,
                    0.76M
                    });
                    GlobalVariables.m_longDistanceBaseDataDic.Add("各种管材", new decimal[]
                    {
                    85,
                    0.63M
                    });
                    GlobalVariables.m_longDistanceBaseDataDic.Add("钢芯铝绞线及钢绞线", new decimal[]
                    {
                    94,
                    0.69M
                    });
                    GlobalVariables.m_longDistanceBaseDataDic.Add("各种电缆、光缆", new decimal[]
                    {
                    98,
                    0.72M
                    });
                    GlobalVariables.m_longDistanceBaseDataDic.Add("各种电线", new decimal[]
                    {
                    62,
                    0.79M
                    });
                    GlobalVariables.m_longDistanceBaseDataDic.Add("电瓷", new decimal[]
                    {
                    72,
                    0.79M
                    });
                    GlobalVariables.m_longDistanceBaseDataDic.Add("金具", new decimal[]
                    {
                    68,
                    0.72M
                    });
                    GlobalVariables.m_longDistanceBaseDataDic.Add("各种防火材料", new decimal[]
                    {
                    57,
                    0.66M
                    });
                    GlobalVariables.m_longDistanceBaseDataDic.Add("输变电铁塔、铁构件、横担", new decimal[]
                    {
                    74,
                    0.50M
                    });
                    GlobalVariables.m_longDistanceBaseDataDic.Add("砼杆,其他砼制品", new decimal[]
                    {
                    74,
                    0.50M
                    });
                    GlobalVariables.m_longDistanceBaseDataDic.Add("水泥", new decimal[]
                    {
                    74,
                    0.50M
                    });
                }

                return GlobalVariables.m_longDistanceBaseDataDic;
            }
        }
        #endregion old maanger
        /// <summary>
        /// Returns a cached flag if present. Otherwise it reads the [Features] section of
        /// system.ini under the enum member's name, where "1" means true and any other text means
        /// false, caches the result, and returns it.
        /// </summary>
        public static bool GetFeatures(Base.BaseData.DefineEnum.Features feature)
        {
            string key = feature.ToString();
            bool result;
            // A cached key skips the ini read entirely, so a change to system.ini takes effect
            // only for flags not yet read in this process.
            if (GlobalVariables.dicFeatures.ContainsKey(key))
            {
                result = GlobalVariables.dicFeatures[key];
            }
            else
            {
                try
                {
                    IniClass.INIClass iniClass = new IniClass.INIClass(SystemPath.ApplicationPath + "\\\\system.ini");
                    string a = iniClass.IniReadValue("Features", key);
                    // Only the exact text "1" enables a feature. "true", " 1" or an empty value
                    // all store false.
                    if (a == "1")
                    {
                        GlobalVariables.dicFeatures[key] = true;
                    }
                    else
                    {
                        GlobalVariables.dicFeatures[key] = false;
                    }
                    result = GlobalVariables.dicFeatures[key];
                    return result;
                }
                catch (Exception ex)
                {
                    // On an error nothing is cached, so the next call for the same feature reads
                    // the ini file again, while this call returns false.
                    PopMessage.WriteLog("从配置文件获取软件功能特征出错" + ex.ToString());
                    return false;
                }
            }
            return result;
        }


        /// <summary>
        /// Writes the dictionary to a .txt file under the application path. The file name is chosen
        /// by reference identity, and any dictionary that is neither static field goes to the
        /// 自定义项目划分字典 file.
        /// </summary>
        public static void SaveBelongCatalogMemoryDictionary(DictionaryExtend<string, string> dicMemory)
        {
            string str= "自定义项目划分字典";
            if (dicMemory == GlobalVariables.BillBelongCatalogMemoryDictionary)
            {
                str = "标准设计库项目划分字典";
            }
            else if(dicMemory == GlobalVariables.RationBelongCatalogMemoryDictionary)
            {
                str = "组合件库项目划分字典";
            }
            StringBuilder sb = new StringBuilder();
            foreach (string key in dicMemory.Keys)
            {
                // Each entry is written as key, Chr(3), value, Chr(4). Keys and values must not
                // contain either separator, or the load will split them at the wrong place.
                sb.Append(key + CommonFunctions.Chr(3) + dicMemory[key]);
                sb.Append(CommonFunctions.Chr(4));
            }
            string dicPath = SystemPath.ApplicationPath + @"\" + str + ".txt";
            // Encoding.Unicode here matches the reader in GetFileText. The two must stay the same
            // for a saved file to load.
            File.WriteAllText(dicPath, sb.ToString(), Encoding.Unicode);

        }

        /// <summary>
        /// Loads the bill and ration catalog files in that order, each into its own static
        /// dictionary.
        /// </summary>
        public static void LoadBelongCatalogMemoryDictionary()
        {
            LoadBelongCatalogMemoryDictionary("标准设计库项目划分字典",ref GlobalVariables.BillBelongCatalogMemoryDictionary);
            LoadBelongCatalogMemoryDictionary("组合件库项目划分字典", ref GlobalVariables.RationBelongCatalogMemoryDictionary);

        

        }

        /// <summary>
        /// A missing file leaves the dictionary unchanged. Otherwise each pair in the file is added
        /// to the existing contents, which are not cleared first.
        /// </summary>
        public static void LoadBelongCatalogMemoryDictionary(string fileName, ref DictionaryExtend<string, string> belongCatalogMemoryDictionary) {
            


            string dicPath = SystemPath.ApplicationPath + @"\" + fileName + ".txt";
            // Returns quietly when the file is absent, as on a first run before any save.
            if (File.Exists(dicPath) == false) return;

            string sAll = GetFileText( dicPath);
            // Splitting on the Chr(4) entry separator leaves an empty segment after the last
            // entry, because the writer ends every entry with Chr(4).
            string[] saKeyValue = sAll.Split(CommonFunctions.Chr(4).ToCharArray());
            for (int i = 0; i < saKeyValue.Length; i++) {
                string[] parts = saKeyValue[i].Split(CommonFunctions.Chr(3).ToCharArray());
                // Segments with fewer than two parts, such as the trailing empty one, are skipped.
                // Any parts after the second are ignored.
                if (parts.Length<2) {
                    continue;

                }
                // Keys are added in file order, so the dictionary's handling of a duplicate key
                // decides what happens when a key appears twice.
                belongCatalogMemoryDictionary.Add(parts[0], parts[1]);

            }

        }

        /// <summary>
        /// Reads the whole file as UTF-16, matching the encoding used by
        /// SaveBelongCatalogMemoryDictionary. The using block closes the file before the text is
        /// returned.
        /// </summary>
        private static string GetFileText(string fileName) {

            using (System.IO.StreamReader openStream = new System.IO.StreamReader(fileName, Encoding.Unicode))
            {
                return openStream.ReadToEnd();
            }
        }
    }
}
