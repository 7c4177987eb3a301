/*
 * Holds a project's basic settings and reads and writes them as XML through XmlStorageBase. The
 * settings cover fee rates, the tax rate, line and capacity figures, distribution-network
 * statistics, settlement flags, paths and mode enums. LoadXmlStorage needs a node that already has
 * a parent: it reads the PROJECT_FILE, PRICE_LIST and VAT_LIB nodes under that parent, copies the
 * attributes of the node's own children into a string dictionary keyed by control names, then
 * converts the entries into typed fields and finishes with UpdateDigitSetting. SaveXmlStorage runs
 * the same path backwards: it rebuilds those parent-level nodes, pushes the fields into the
 * dictionary, calls SaveDigitSetting, and only then writes every dictionary entry out as an ITEM
 * child. Clone gives a shallow copy that has its own ProjectPropertyInfo.
 */
using System;
using System.Collections.Generic;

using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;
using Model.CommonModel;
using Model.ResourceModel;
using Model.FeeTableModel;
using static Base.BaseData.DefineEnum;

namespace Model.ProjectModel
{
    /// <summary>
    /// 工程基本信息实体类
    /// </summary>
    public class BaseInfoEntity : XmlStorageBase, ICloneable
    {
        /// <summary>
        /// 机械费调整系数
        /// </summary>
        private Decimal m_equipmentTransportMixRate;

        /// <summary>
        /// 机械费调整系数
        /// </summary>
        /// <value>机械费调整系数</value>
        /// <returns>机械费调整系数</returns>
        public Decimal EquipmentTransportMixRate
        {
            // Round-trips through the control dictionary key numericEditEquipmentTransportMixRate.
            // LoadXmlStorage assigns the backing field directly rather than going through this
            // setter.
            get { return m_equipmentTransportMixRate; }
            set { m_equipmentTransportMixRate = value; }
        }

        /// <summary>
        /// Public field, false by default. LoadProjectFile sets it from the PROJECT_FILE attribute
        /// 不计税是否含配送采保费, and it becomes true only when that text, upper-cased, equals "TRUE".
        /// SaveProjectFile writes it back with bool.ToString, so "True" survives a round trip.
        /// </summary>
        public bool IsNoTaxIncludeTransport = false;

        #region 扰动土地整治费费（承载施工机械的工程量）

        /// <summary>
        /// 扰动土地整治费费（承载施工机械的工程量）
        /// </summary>
        private Decimal m_equipmentSafekeepingRate;

        /// <summary>
        /// 扰动土地整治费费（承载施工机械的工程量）
        /// </summary>
        /// <value>扰动土地整治费费（承载施工机械的工程量）</value>
        /// <returns>扰动土地整治费费（承载施工机械的工程量）</returns>
        public Decimal EquipmentSafekeepingRate
        {
            // Stored under the dictionary key numericEditEquipmentSafekeepingRate. The decimal
            // overload of SetUserControlValue writes it as decimal text, and loading parses it
            // back with ToDecimal.
            get { return m_equipmentSafekeepingRate; }
            set { m_equipmentSafekeepingRate = value; }
        }

        #endregion

        #region 大临工程费费（承载施工材料的工程量）

        /// <summary>
        /// 材料大临工程费费（承载施工材料的工程量）
        /// </summary>
        private Decimal m_materialSafekeepingRate;

        /// <summary>
        /// 材料大临工程费费（承载施工材料的工程量）
        /// </summary>
        /// <value>材料大临工程费费（承载施工材料的工程量）</value>
        /// <returns>材料大临工程费费（承载施工材料的工程量）</returns>
        public Decimal MaterialSafekeepingRate
        {
            // Stored under the dictionary key numericEditMaterialSafekeepingRate. This class
            // applies no range check to it on load or save.
            get { return m_materialSafekeepingRate; }
            set { m_materialSafekeepingRate = value; }
        }

        #endregion

        #region 水平运输费费率（承载施工材料的工程量）

        /// <summary>
        /// 水平运输费（承载施工材料的工程量）
        /// </summary>
        private Decimal m_materialTransportRate;

        /// <summary>
        /// 水平运输费（承载施工材料的工程量）
        /// </summary>
        /// <value>水平运输费（承载施工材料的工程量）</value>
        /// <returns>水平运输费（承载施工材料的工程量）</returns>
        public Decimal MaterialTransportRate
        {
            // Stored under the dictionary key numericEditMaterialTransportRate.
            get { return m_materialTransportRate; }
            set { m_materialTransportRate = value; }
        }

        /// <summary>
        /// 水平运输是否包含损耗
        /// </summary>
        private Boolean m_transportIncludeUllage;
        /// <summary>
        /// 水平运输费包含损耗数量
        /// </summary>
        public bool TransportIncludeUllage
        {
            // Persisted as bool text under the dictionary key isTransportIncludeUllage. On load
            // that text goes through ToBool.
            get { return m_transportIncludeUllage; }
            set { m_transportIncludeUllage = value; }
        }
        /// <summary>
        /// 大临工程费包含损耗数量
        /// </summary>
        private Boolean m_safekeepingFeeIncludeUllage;

        /// <summary>
        /// Persisted the same way as TransportIncludeUllage, under the dictionary key
        /// isSafekeepingFeeIncludeUllage.
        /// </summary>
        public bool SafekeepingFeeIncludeUllage
        {
            get { return m_safekeepingFeeIncludeUllage; }
            set { m_safekeepingFeeIncludeUllage = value; }
        }

        #endregion

        #region 采购及保管费费费率（承载施工材料的工程量）

        /// <summary>
        /// 采购及保管费费费率（承载施工材料的工程量）
        /// </summary>
        private Decimal m_materialCustodyRate;

        /// <summary>
        /// 采购及保管费费费率（承载施工材料的工程量）
        /// </summary>
        /// <value>采购及保管费费费率（承载施工材料的工程量）</value>
        /// <returns>采购及保管费费费率（承载施工材料的工程量）</returns>
        public Decimal MaterialCustodyRate
        {
            // Stored under the dictionary key numericEditMaterialCustodyRate.
            get { return m_materialCustodyRate; }
            set { m_materialCustodyRate = value; }
        }

        #endregion

        #region 税率

        /// <summary>
        /// 税率
        /// </summary>
        private Decimal m_taxRate;

        /// <summary>
        /// 税率
        /// </summary>
        /// <value>税率</value>
        /// <returns>税率</returns>
        public Decimal TaxRate
        {
            // Read from numericEditTaxRate. Loading also sets the shared GlobalVariables.TaxRate
            // to zero, so after a load this property, not that global, holds the loaded rate.
            get { return m_taxRate; }
            set { m_taxRate = value; }
        }

        #endregion

        #region 线路长度

        /// <summary>
        /// 线路长度
        /// </summary>
        private Decimal m_lineLength;

        /// <summary>
        /// 线路长度
        /// </summary>
        /// <value>线路长度</value>
        /// <returns>线路长度</returns>
        public Decimal LineLength
        {
            // Stored under the dictionary key numericEditLineLength.
            get { return m_lineLength; }
            set { m_lineLength = value; }
        }

        #endregion

        #region 建设规模

        /// <summary>
        /// 建设规模
        /// </summary>
        private Decimal m_constructCapacity;

        /// <summary>
        /// 建设规模
        /// </summary>
        /// <value>建设规模</value>
        /// <returns>建设规模</returns>
        public Decimal ConstructCapacity
        {
            // Stored under the dictionary key numericEditConstructCapacity.
            get { return m_constructCapacity; }
            set { m_constructCapacity = value; }
        }

        #endregion

        #region 差异原因默认

        /// <summary>
        /// 设置空白差异原因
        /// </summary>
        private bool m_isSetDeaultReason = false;

        /// <summary>
        /// 设置空白差异原因
        /// </summary>
        public bool SetDefaultReason
        {
            // False by default and persisted in the PROJECT_FILE node under 补充空白典造差异原因. A non-null
            // attribute gives true only when it reads "TRUE" in any letter case.
            get { return m_isSetDeaultReason; }
            set { m_isSetDeaultReason = value; }
        }

        /// <summary>
        /// 默认差异原因
        /// </summary>
        private string m_defaultReason = "材料单价差异";

        /// <summary>
        /// 默认差异原因
        /// </summary>
        public string DefaultReason
        {
            // Starts as 材料单价差异 and is replaced on load only when the PROJECT_FILE node carries a
            // non-null 默认差异原因 attribute. An empty attribute still replaces it with an empty
            // string.
            get { return m_defaultReason; }
            set { m_defaultReason = value; }
        }
        /// <summary>
        /// 基价人工调整。基础存储
        /// </summary>
        private decimal m_laborRateModify;

        /// <summary>
        /// 基价人工调整。基础存储
        /// </summary>
        public decimal LaborRateModify
        {
            // The constructor sets this to 1. LoadProjectFile reads it from 定额人工调整 through
            // ToDecimal and resets it to 1 only when the attribute value is null. When the
            // attribute is absent, the current value stays.
            get { return m_laborRateModify; }
            set { m_laborRateModify = value; }
        }

        /// <summary>
        /// 基价材料调整。基础存储
        /// </summary>
        private decimal m_stuffRateModify;

        /// <summary>
        /// 基价材料调整。基础存储
        /// </summary>
        public decimal StuffRateModify
        {
            // Follows the same rule as LaborRateModify, using the attribute 定额材料调整, with 1 as the
            // constructor default.
            get { return m_stuffRateModify; }
            set { m_stuffRateModify = value; }
        }
        /// <summary>
        /// 基价机械调整。基础存储
        /// </summary>
        private decimal m_machineRateModify;
        /// <summary>
        /// 基价机械调整。基础存储
        /// </summary>
        public decimal MachineRateModify
        {
            // Follows the same rule as LaborRateModify, using the attribute 定额机械调整, with 1 as the
            // constructor default.
            get { return m_machineRateModify; }
            set { m_machineRateModify = value; }
        }
        #endregion

        #region 导出批量结果时，需要输出的地市公司参数
        /// <summary>
        /// 工程所在地市公司
        /// </summary>
        public List<string> PriceList = new List<string>();
        #endregion

        #region 配网工程统计字段

        /// <summary>
        /// /***配网工程，三个字段**/施工类型确定三个字段，改造后架空线路，新增x台变压器
        /// </summary>
        private string m_constructionType;
        /// <summary>
        /// Read from and written to the dictionary key comboBoxConstructionType without conversion.
        /// It starts null, and saving stores that null as the entry's value.
        /// </summary>
        public string ConstructionType
        {
            get { return m_constructionType; }
            set { m_constructionType = value; }
        }
        /// <summary>
        /// 改造后的配电变压器台数/***配网工程，三个字段***/
        /// </summary>
        private decimal m_currentUnitNumber;
        /// <summary>
        /// Stored under numericEditCurrentUnitNumber and used as one factor of CurrentCapacity on
        /// load.
        /// </summary>
        public decimal CurrentUnitNumber
        {
            get { return m_currentUnitNumber; }
            set { m_currentUnitNumber = value; }
        }
        /// <summary>
        /// 每台单台容量/****配网工程，三个字段***/
        /// </summary>
        private decimal m_singleCapacity;
        /// <summary>
        /// Stored under numericEditSingleCapacity and used as the other factor of CurrentCapacity
        /// on load.
        /// </summary>
        public decimal SingleCapacity
        {
            get { return m_singleCapacity; }
            set { m_singleCapacity = value; }
        }
        /// <summary>
        /// 年增加容量/***配网工程，三个字段，算法为三个字段相乘***/
        /// </summary>
        private decimal m_currentCapacity;
        /// <summary>
        /// 线路长度及数量统计表/1
        /// 10kV架空线路长度（km）
        /// </summary>
        private decimal m_tenkVSkyLineLength;
        /// <summary>
        /// 1KV以下架空线路长度（km）
        /// </summary>
        private decimal m_onekVSkyLineLength;
        /// <summary>
        /// 配电电缆线路长度（km）
        /// </summary>
        private decimal m_cableLineLength;
        /// <summary>
        /// 4&lt;kV&lt;l0的架空线路长度（km）
        /// </summary>
        private decimal m_fourVSkyLineLength;

        /// <summary>
        /// 2——2OkV的架空线路长度（km）
        /// </summary>
        private decimal m_twoTwoVSkyLineLength;
        /// <summary>
        /// 电源支线改造线路长度（km）
        /// </summary>
        private decimal m_userLineLength;
        /// <summary>
        /// 用户的数量（户）
        /// </summary>
        private decimal m_userCount;
        /// <summary>
        /// 配变数量（台）
        /// </summary>
        private decimal m_tableCount;

        /// <summary>
        /// 10KV电力电缆长度
        /// </summary>
        private decimal m_tenHighKVCableLineLength;
        /// <summary>
        /// 以下电力电缆长度
        /// </summary>
        private decimal m_oneLowKVCableLineLength;
        /***配网工程，七个字段***/
        public decimal CurrentCapacity
        {
            // Saved under numericEditCurrentCapacity but never read back from that key.
            // LoadXmlStorage recomputes it as CurrentUnitNumber times SingleCapacity, so a value
            // set here directly is replaced on the next load; for example, 4 units of 315 give
            // 1260.
            get { return m_currentCapacity; }
            set { m_currentCapacity = value; }
        }
        /// <summary>
        /// Persisted under numericEdit10kVSkyLineLength whatever the batch-budget setting.
        /// </summary>
        public decimal TenkVSkyLineLength
        {
            get { return m_tenkVSkyLineLength; }
            set { m_tenkVSkyLineLength = value; }
        }
        /// <summary>
        /// Persisted under numericEdit1kVSkyLineLength whatever the batch-budget setting.
        /// </summary>
        public decimal OnekVSkyLineLength
        {
            get { return m_onekVSkyLineLength; }
            set { m_onekVSkyLineLength = value; }
        }
        /// <summary>
        /// Persisted under numericEditCurrentCableLineLength whatever the batch-budget setting.
        /// </summary>
        public decimal CableLineLength
        {
            get { return m_cableLineLength; }
            set { m_cableLineLength = value; }
        }
        /// <summary>
        /// This property and the six after it are loaded and saved only when
        /// GlobalVariables.IsBatchBudget() is true. Otherwise each keeps the value it already
        /// holds, which is zero for a new entity. Their dictionary keys are the property names.
        /// </summary>
        public decimal FourVSkyLineLength
        {
            get { return m_fourVSkyLineLength; }
            set { m_fourVSkyLineLength = value; }
        }
        public decimal TwoTwoVSkyLineLength
        {
            get { return m_twoTwoVSkyLineLength; }
            set { m_twoTwoVSkyLineLength = value; }
        }
        public decimal UserLineLength
        {
            get { return m_userLineLength; }
            set { m_userLineLength = value; }
        }
        public decimal UserCount
        {
            get { return m_userCount; }
            set { m_userCount = value; }
        }
        public decimal TableCount
        {
            get { return m_tableCount; }
            set { m_tableCount = value; }
        }

        /// <summary>
        /// The backing field has a different name, but the dictionary key is TenKVCableLineLength,
        /// matching this property.
        /// </summary>
        public decimal TenKVCableLineLength
        {
            get { return m_tenHighKVCableLineLength; }
            set { m_tenHighKVCableLineLength = value; }
        }
        public decimal OneLowKVCableLineLength
        {
            get { return m_oneLowKVCableLineLength; }
            set { m_oneLowKVCableLineLength = value; }
        }
        #endregion
        #region 属性

        /// <summary>
        /// None of the four path properties is read by LoadXmlStorage or written by SaveXmlStorage
        /// or SaveProjectFile. They start empty and change only through their setters.
        /// </summary>
        private string m_filePath = string.Empty;
        /// <summary>
        /// 原始文件路径
        /// </summary>
        public string FilePath
        {
            get { return m_filePath; }
            set { m_filePath = value; }
        }
        
        /// <summary>
        /// Persisted verbatim in the PROJECT_FILE node under 网络版编号 and restored unconditionally on
        /// load, so an empty attribute clears it.
        /// </summary>
        private String m_isMaterialProject="";

        /// <summary>
        /// 网络版编号
        /// </summary>
        public String IsMaterialProject
        {
            get { return m_isMaterialProject; }
            set { m_isMaterialProject = value; }
        }
        private string m_newFilePath = string.Empty;
        /// <summary>
        /// 保存的新文件路径
        /// </summary>
        public string NewFilePath
        {
            get { return m_newFilePath; }
            set { m_newFilePath = value; }
        }

        private string m_projectModelPath = string.Empty;
        /// <summary>
        /// 工程模板路径
        /// </summary>
        public string ProjectModelPath
        {
            get { return m_projectModelPath; }
            set { m_projectModelPath = value; }
        }

        private string m_tempFilePath = string.Empty;
        /// <summary>
        /// 临时文件路径
        /// </summary>
        public string TempFilePath
        {
            get { return m_tempFilePath; }
            set { m_tempFilePath = value; }
        }

        /// <summary>
        /// The UNKNOW_TYPE default matters because LoadProjectFile reads 软件类型 only while SoftType
        /// still has that value. Set a type before loading and the file cannot change it.
        /// </summary>
        private SoftType m_softType = SoftType.UNKNOW_TYPE;
        /// <summary>
        /// 软件类型
        /// </summary>
        public SoftType SoftType
        {
            get { return m_softType; }
            set { m_softType = value; }
        }

        /// <summary>
        /// Set only by LoadProjectFile from 软件版本类型. SaveProjectFile writes that attribute from
        /// GlobalVariables.SoftWareAreaType, not from this field, so a change made here is not what
        /// gets saved.
        /// </summary>
        private SoftAreaVersion m_softArea = SoftAreaVersion.UNKNOW_AREAR;
        /// <summary>
        /// 软件版本
        /// </summary>
        public SoftAreaVersion SoftArea
        {
            get { return m_softArea; }
            set { m_softArea = value; }
        }

        /// <summary>
        /// Overwritten on every load whose PROJECT_FILE node has a 工程版本号 attribute, and written
        /// back unchanged on save.
        /// </summary>
        private string m_softVersion = string.Empty;
        /// <summary>
        /// 软件版本号
        /// </summary>
        public string SoftVersion
        {
            get { return m_softVersion; }
            set { m_softVersion = value; }
        }

        /// <summary>
        /// Persisted in the control dictionary under comboBoxBudgetType. The PROJECT_FILE attribute
        /// 预算类型 carries IsSettlement instead.
        /// </summary>
        private string m_budgetType = string.Empty;
        /// <summary>
        /// 预算类型
        /// </summary>
        public string BudgetType
        {
            get { return m_budgetType; }
            set { m_budgetType = value; }
        }

        /// <summary>
        /// Starts as UNKNOW_TYPE, which LoadProjectFile needs before it will read 工程模式.
        /// SaveProjectFile writes RATION as 定额 and BILL as 清单.
        /// </summary>
        private ProjectMode m_projectMode = ProjectMode.UNKNOW_TYPE;
        /// <summary>
        /// 计价模式（定额模式、清单模式或清单综合单价模式）
        /// </summary>
        public ProjectMode ProjectMode
        {
            get { return m_projectMode; }
            set { m_projectMode = value; }
        }

        /// <summary>
        /// No save path writes this. LoadProjectFile sets it to TENDER_TYPE only when it reads the
        /// BILL mode; otherwise it stays as it was.
        /// </summary>
        private TenderType m_tenderType = TenderType.UNKNOW_TYPE;
        /// <summary>
        /// 招标类型（非招标模式、施工招标模式或物资招标模式）
        /// </summary>
        public TenderType TenderType
        {
            get { return m_tenderType; }
            set { m_tenderType = value; }
        }

        /// <summary>
        /// Created by the constructor. Loading, saving, both digit-setting methods and Clone all
        /// dereference it without a null check, so assigning null here makes them throw
        /// NullReferenceException.
        /// </summary>
        private PropertyInfoEntity m_projectPropertyInfo = null;
        /// <summary>
        /// 工程属性信息
        /// </summary>
        public PropertyInfoEntity ProjectPropertyInfo
        {
            get { return m_projectPropertyInfo; }
            set { m_projectPropertyInfo = value; }
        }

        /// <summary>
        /// Created by the constructor, and dereferenced unchecked by both load and save. Its five
        /// values travel through the keys numericEditAccrualRate, textBoxAccrualTotal,
        /// textBoxAccrualTotalTime, radioButtonAccrualType and numericEditAccrualYearRate.
        /// </summary>
        private CreditInfoEntity m_creditInfo = null;
        /// <summary>
        /// 工程计提信息
        /// </summary>
        public CreditInfoEntity CreditInfo
        {
            get { return m_creditInfo; }
            set { m_creditInfo = value; }
        }

        /// <summary>
        /// Holds the five terrain rates stored under numericEditCountryRate, numericEditHillRate,
        /// numericEditMountainRate, numericEditMarshRate and numericEditDesertRate. The constructor
        /// that takes a ProjectEntity links it to that project.
        /// </summary>
        private TerrainFactorEntity m_terrainFactor = null;
        /// <summary>
        /// 工程地形系数
        /// </summary>
        public TerrainFactorEntity TerrainFactor
        {
            get { return m_terrainFactor; }
            set { m_terrainFactor = value; }
        }

        /// <summary>
        /// A separate object from TerrainFactor. It has the same five rates, stored under keys that
        /// insert Cable after numericEdit.
        /// </summary>
        private TerrainFactorEntity m_cableTerrainFactor = null;
        /// <summary>
        /// 电缆地形系数
        /// </summary>
        public TerrainFactorEntity CableTerrainFactor
        {
            get { return m_cableTerrainFactor; }
            set { m_cableTerrainFactor = value; }
        }

        /// <summary>
        /// Null until a load finds a VAT_LIB node; then a new VatAdjustEntity replaces any earlier
        /// one. A load without VAT_LIB keeps the current value.
        /// </summary>
        private VatAdjustEntity m_vatAjust = null;
        /// <summary>
        /// 工程增改值
        /// </summary>
        public VatAdjustEntity VatAjust
        {
            get { return m_vatAjust; }
            set { m_vatAjust = value; }
        }

        /// <summary>
        /// LoadXmlStorage fills this dictionary from child attributes and SaveXmlStorage writes it
        /// back as ITEM nodes. Keys this class never reads are kept and saved again. The two value
        /// helpers tolerate a null dictionary, but the attribute copy in LoadXmlStorage and the
        /// final loop in SaveXmlStorage dereference it directly.
        /// </summary>
        private Dictionary<string, string> m_baseInfoUserControlDictionary = null;
        /// <summary>
        /// 工程识别信息
        /// </summary>
        public Dictionary<string, string> BaseInfoUserControlDictionary
        {
            get { return m_baseInfoUserControlDictionary; }
            set { m_baseInfoUserControlDictionary = value; }
        }

        private bool m_isCollectFeeContainsDiff = false;
        /// <summary>
        /// 汇总费用是否包含差价
        /// </summary>
        public bool IsCollectFeeContainsDiff
        {
            // Persisted as bool text under the dictionary key isCollectFeeContainsDiff.
            get { return m_isCollectFeeContainsDiff; }
            set { m_isCollectFeeContainsDiff = value; }
        }

        /// <summary>
        /// 结算工程
        /// </summary>
        private bool m_isSettlement = false;
        /// <summary>
        /// 结算工程
        /// </summary>
        public bool IsSettlement
        {
            // Stored in the PROJECT_FILE node under the attribute 预算类型, as True or False.
            get { return m_isSettlement; }
            set { m_isSettlement = value; }
        }

        /// <summary>
        /// 结算新建工程
        /// </summary>
        private bool m_isNewSettlementProject = false;
        /// <summary>
        /// 是否为结算新建工程
        /// </summary>
        public bool IsNewSettlementProject
        {
            // Stored in the PROJECT_FILE node under 是否新建结算工程, as True or False.
            get { return m_isNewSettlementProject; }
            set { m_isNewSettlementProject = value; }
        }

        ///<summary>
        /// 判断是否是锁定的结算工程
        ///</summary>
        public bool IsLockSettlementProject()
        {
            // True only when IsSettlement is true and IsNewSettlementProject is false; the other
            // three combinations give false.
            return IsSettlement && !IsNewSettlementProject;
        }

        #endregion

        #region  构造函数

        /// <summary>
        /// Creates the sub-objects that loading and saving dereference without checks, and sets the
        /// three base-price adjustment factors to 1. VatAjust stays null.
        /// </summary>
        public BaseInfoEntity()
        {
            m_projectPropertyInfo = new PropertyInfoEntity();
            m_creditInfo = new CreditInfoEntity();
            m_baseInfoUserControlDictionary = new Dictionary<string, string>();
            m_terrainFactor = new TerrainFactorEntity();
            m_cableTerrainFactor = new TerrainFactorEntity();
            LaborRateModify = 1;
            StuffRateModify = 1;
            MachineRateModify = 1;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so both terrain factor objects exist
        /// before their Project is set.
        /// </summary>
        public BaseInfoEntity(ProjectEntity prj)
            : this()
        {
            TerrainFactor.Project = prj;
            CableTerrainFactor.Project = prj;
        }

        #endregion

        #region ICloneable 成员

        /// <summary>
        /// MemberwiseClone copies every field shallowly, and only ProjectPropertyInfo is replaced
        /// with the result of its own Clone. CreditInfo, both terrain factors, VatAjust, the
        /// control dictionary and PriceList stay shared, so adding to the clone's PriceList or
        /// dictionary changes the original too.
        /// </summary>
        public object Clone()
        {
            BaseInfoEntity baseInfo = MemberwiseClone() as BaseInfoEntity;
            PropertyInfoEntity propertyInfo = m_projectPropertyInfo.Clone() as PropertyInfoEntity;
            baseInfo.ProjectPropertyInfo = propertyInfo;
            return baseInfo;
        }

        #endregion

        /// <summary>
        /// 项目利润类型
        /// </summary>
        public string m_ProjectProfitType = "静态费用";
        /// <summary>
        /// 计算比例
        /// </summary>
        public decimal m_ProjectProfitRatio = new Decimal(10000, 0, 0, false, 2);

        /// <summary>
        /// 项目利润类型
        /// </summary>
        public string ProjectProfitType
        {
            // The field starts as 静态费用, but LoadXmlStorage overwrites it unconditionally from
            // textProjectProfitType. A file without that key therefore leaves an empty string, not
            // the default.
            get { return m_ProjectProfitType; }
            set { m_ProjectProfitType = value; }
        }

        /// <summary>
        /// 计算比例（保留两位小数）
        /// </summary>
        public decimal ProjectProfitRatio
        {
            // The field keeps full precision, and SaveXmlStorage writes the field; only this
            // getter passes it through NumberExtend.RoundAs with 2 digits. The field starts as new
            // Decimal(10000, 0, 0, false, 2), which is 10000 scaled by two decimal places, that is
            // 100.00.
            get { return NumberExtend.RoundAs(m_ProjectProfitRatio, 2); }
            set { m_ProjectProfitRatio = value; }
        }

        #region 保存/加载XML数据
        /// <summary>
        /// 工程性质
        /// </summary>
        public string m_ProjectCharacter = "";

        /// <summary>
        /// 清单自定义项目特征
        /// </summary>
        public string ProjectCharacter
        {
            // Restored from the PROJECT_FILE attribute 清单自定义项目特征 only when that attribute is
            // present, and written back even when empty.
            get { return m_ProjectCharacter; }
            set { m_ProjectCharacter = value; }
        }

        /// <summary>
        /// 加载XML数据
        /// </summary>
        /// <param name="node">XML结点</param>
        /// <returns>true/false</returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // A null node, a node without a parent, or a parent without PROJECT_FILE makes the
            // method return false before anything else is read. LoadProjectFile returns true on
            // every path, so that check only tests whether the node is present.
            if (null == node)
            {
                return false;
            }
            // The PROJECT_FILE, PRICE_LIST and VAT_LIB nodes live under the parent of the given
            // node, where SaveXmlStorage adds them. The node must therefore already be attached to
            // a parent.
            XmlNodeExtend dataNode = node.GetParent();
            if (null == dataNode)
            {
                return false;
            }
            // The PROJECT_FILE attributes are applied before any control value is read, so
            // SoftType, ProjectMode, the settlement flags and the adjustment factors are settled
            // first.
            XmlNodeExtend projectFileNode = dataNode.GetFirstChildByName("PROJECT_FILE");
            if ((null == projectFileNode) || !LoadProjectFile(projectFileNode))
            {
                return false;
            }


            // PRICE_LIST is optional; without it PriceList keeps its previous contents. When
            // present, its attribute text is split on the separator @#!| and empty pieces are
            // dropped.
            XmlNodeExtend pricelistNode = dataNode.GetFirstChildByName("PRICE_LIST");
            if (null != pricelistNode)
            {
                String all = pricelistNode.GetAttribute("priceList");
                PriceList = SplitByString(all, "@#!|");
            }


            XmlNodeExtend vatAdjustNode = dataNode.GetFirstChildByName("VAT_LIB");//物资增改值重新加载			
            if (null != vatAdjustNode)
            {
                // Loading goes on whatever VatAjust.LoadXmlStorage returns, and the new entity
                // stays in VatAjust either way.
                VatAjust = new VatAdjustEntity();
                VatAjust.LoadXmlStorage(vatAdjustNode);
            }

            // Every attribute of every child is copied into the existing dictionary without
            // clearing it first. A key seen twice keeps its last value, and keys from an earlier
            // load survive when the new file lacks them.
            List<XmlNodeExtend> baseNodeList = node.GetChildren();
            foreach (XmlNodeExtend sn in baseNodeList)
            {
                foreach (KeyValue kv in sn.Attributes)
                {
                    m_baseInfoUserControlDictionary[kv.key] = kv.value;
                }
            }

            // From here on every value comes from the dictionary. A missing key reads as an empty
            // string, so text fields such as ProjectCode become empty rather than keeping earlier
            // values.
            m_projectPropertyInfo.ProjectCode = GetUserControlValue("textBoxProjectCode");
            m_projectPropertyInfo.ProjectName = GetUserControlValue("textBoxProjectName");
            m_projectPropertyInfo.VoltageLevel = GetUserControlValue("comboBoxVoltageLevel");
            m_projectPropertyInfo.ProjectAttribute = GetUserControlValue("comboBoxProjectAttribute");
            m_projectPropertyInfo.ProjectCategory = GetUserControlValue("comboBoxProjectCategory");
            string cityType = GetUserControlValue("comboBoxCityType"); ;
            // An empty or unknown city type, including "未知地区" as written on save, maps to
            // AreaType.UNKNOW_TYPE.
            switch (cityType)
            {
                case "Ⅰ类": m_projectPropertyInfo.AreaType = AreaType.ONE;
                    break;
                case "Ⅱ类": m_projectPropertyInfo.AreaType = AreaType.TWO;
                    break;
                case "Ⅲ类": m_projectPropertyInfo.AreaType = AreaType.THREE;
                    break;
                case "Ⅳ类": m_projectPropertyInfo.AreaType = AreaType.FOUR;
                    break;
                case "Ⅴ类": m_projectPropertyInfo.AreaType = AreaType.FIVE;
                    break;
                default: m_projectPropertyInfo.AreaType = AreaType.UNKNOW_TYPE;
                    break;
            }


            // Numeric entries are parsed with ToDecimal and assigned straight into the credit and
            // terrain objects, with no range check in this class.
            m_creditInfo.AccrualRate = GetUserControlValue("numericEditAccrualRate").ToDecimal();
            m_creditInfo.AccrualTotal = GetUserControlValue("textBoxAccrualTotal");
            m_creditInfo.AccrualTotalTime = GetUserControlValue("textBoxAccrualTotalTime");
            m_creditInfo.AccrualType = GetUserControlValue("radioButtonAccrualType");
            m_creditInfo.AccrualYearRate = GetUserControlValue("numericEditAccrualYearRate").ToDecimal();
            m_terrainFactor.CountryRate = GetUserControlValue("numericEditCountryRate").ToDecimal();
            m_terrainFactor.HillRate = GetUserControlValue("numericEditHillRate").ToDecimal();
            m_terrainFactor.MountainRate = GetUserControlValue("numericEditMountainRate").ToDecimal();
            m_terrainFactor.MarshRate = GetUserControlValue("numericEditMarshRate").ToDecimal();
            m_terrainFactor.DesertRate = GetUserControlValue("numericEditDesertRate").ToDecimal();
            m_cableTerrainFactor.CountryRate = GetUserControlValue("numericEditCableCountryRate").ToDecimal();
            m_cableTerrainFactor.HillRate = GetUserControlValue("numericEditCableHillRate").ToDecimal();
            m_cableTerrainFactor.MountainRate = GetUserControlValue("numericEditCableMountainRate").ToDecimal();
            m_cableTerrainFactor.MarshRate = GetUserControlValue("numericEditCableMarshRate").ToDecimal();
            m_cableTerrainFactor.DesertRate = GetUserControlValue("numericEditCableDesertRate").ToDecimal();

            // The fee rates are written to their backing fields directly, so the property setters
            // are not involved.
            m_equipmentTransportMixRate = GetUserControlValue("numericEditEquipmentTransportMixRate").ToDecimal();
            m_equipmentSafekeepingRate = GetUserControlValue("numericEditEquipmentSafekeepingRate").ToDecimal();
            m_materialSafekeepingRate = GetUserControlValue("numericEditMaterialSafekeepingRate").ToDecimal();
            m_materialTransportRate = GetUserControlValue("numericEditMaterialTransportRate").ToDecimal();
            m_materialCustodyRate = GetUserControlValue("numericEditMaterialCustodyRate").ToDecimal();
            m_taxRate = GetUserControlValue("numericEditTaxRate").ToDecimal();
            // Resets the shared global tax rate to zero on each load. The rate read just above is
            // kept only in m_taxRate.
            GlobalVariables.TaxRate = 0m;
            m_lineLength = GetUserControlValue("numericEditLineLength").ToDecimal();
            m_constructCapacity = GetUserControlValue("numericEditConstructCapacity").ToDecimal();
            m_budgetType = GetUserControlValue("comboBoxBudgetType");
            m_isCollectFeeContainsDiff = GetUserControlValue("isCollectFeeContainsDiff").ToBool();
            TransportIncludeUllage = GetUserControlValue("isTransportIncludeUllage").ToBool();
            SafekeepingFeeIncludeUllage = GetUserControlValue("isSafekeepingFeeIncludeUllage").ToBool();

            #region 配网工程统计字段
            // Stored as read, with no conversion; a missing key gives an empty string.
            m_constructionType = GetUserControlValue("comboBoxConstructionType");
            m_currentUnitNumber = GetUserControlValue("numericEditCurrentUnitNumber").ToDecimal();
            m_singleCapacity = GetUserControlValue("numericEditSingleCapacity").ToDecimal();
            // Derived rather than read: for example, 3 transformers of 200 each give 600. The
            // numericEditCurrentCapacity entry written on save is ignored here.
            m_currentCapacity = m_currentUnitNumber * m_singleCapacity;
            m_tenkVSkyLineLength = GetUserControlValue("numericEdit10kVSkyLineLength").ToDecimal();
            m_onekVSkyLineLength = GetUserControlValue("numericEdit1kVSkyLineLength").ToDecimal();
            m_cableLineLength = GetUserControlValue("numericEditCurrentCableLineLength").ToDecimal();
            // The seven extra statistics are read only in batch-budget mode. In other modes their
            // entries stay in the dictionary and are written back unchanged on save.
            if (GlobalVariables.IsBatchBudget())
            {
                m_fourVSkyLineLength = GetUserControlValue("FourVSkyLineLength").ToDecimal();
                m_twoTwoVSkyLineLength = GetUserControlValue("TwoTwoVSkyLineLength").ToDecimal();
                m_userLineLength = GetUserControlValue("UserLineLength").ToDecimal();
                m_userCount = GetUserControlValue("UserCount").ToDecimal();
                m_tableCount = GetUserControlValue("TableCount").ToDecimal();
                m_tenHighKVCableLineLength = GetUserControlValue("TenKVCableLineLength").ToDecimal();
                m_oneLowKVCableLineLength = GetUserControlValue("OneLowKVCableLineLength").ToDecimal();

            }

            #endregion

            // An absent key leaves ProjectProfitType empty; it does not restore 静态费用.
            m_ProjectProfitType = GetUserControlValue("textProjectProfitType");
            string value = GetUserControlValue("numericProjectProfitRatio");

            // A ratio that StringExtend.IsBlank reports as blank falls back to 100. Otherwise the
            // text is parsed with ToDecimal.
            if (StringExtend.IsBlank(value))
            {
                m_ProjectProfitRatio = new decimal(100);
            }
            else
            {
                m_ProjectProfitRatio = GetUserControlValue("numericProjectProfitRatio").ToDecimal();
            }
            // Runs last because it reads its own keys from the dictionary filled above, copying
            // the decimal-digit and option settings into ProjectPropertyInfo.
            UpdateDigitSetting();
            return true;
        }

        /// <summary>
        /// 分割函数
        /// </summary>
        /// <param name="value">需要分割的字符串</param>
        /// <param name="key">分割的标记</param>
        /// <returns>字符串数组</returns>
        private List<string> SplitByString(string value, string key)
        {
            // Splits value at each occurrence of key and keeps the non-empty pieces in order; a
            // null or empty value returns an empty list. For "A@#!|B@#!|@#!|C", A and B are cut
            // out, the empty piece between the two adjacent separators is skipped, and the tail C
            // is added when no separator remains, giving A, B, C.
            List<string> plist = new List<string>();
            if (value == null || value == "")
            {
                return plist;
            }
            int pos = 0;
            while (true)
            {
                // 判断从pos开始查询第一个key的位置
                if (pos == -1)
                    break;
                // Searches from pos for the next separator. pos never passes value.Length, because
                // it only moves to just after a match.
                int pos2 = value.IndexOf(key, pos);

                string piece;
                // A match exactly at pos means an empty piece, from a leading or doubled
                // separator. Neither branch adds it, and pos simply jumps over the separator.
                if (pos2 > pos)
                {
                    piece = value.Substring(pos, pos2 - pos);
                    if (piece != "")
                    {
                        plist.Add(piece);
                    }
                }
                else if (pos2 == -1)
                {
                    // With no further separator, the rest of the string is the last piece. A
                    // trailing separator leaves an empty rest, which is not added.
                    piece = value.Substring(pos, value.Length - pos);
                    if (piece != "")
                    {
                        plist.Add(piece);
                    }
                    break;
                }

                // Skips the whole separator, so the next search starts at the first character
                // after it.
                pos = pos2 + key.Length;
            }
            return plist;
        }

        /// <summary>
        /// 保存XML数据
        /// </summary>
        /// <param name="node">XML结点</param>
        /// <returns>true/false</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Has the same preconditions as loading: a null node or one without a parent returns
            // false. The project-file, price-list and VAT nodes go under the parent, while the
            // control values go under the node itself as ITEM children.
            if (null == node)
            {
                return false;
            }

            XmlNodeExtend dataNode = node.GetParent();
            if (null == dataNode)
            {
                return false;
            }

            // SaveProjectFile fills the attributes before the node is attached, and it returns
            // true on every path.
            XmlNodeExtend projectFileNode = new XmlNodeExtend();
            projectFileNode.Name = "PROJECT_FILE";
            if (!SaveProjectFile(projectFileNode))
            {
                return false;
            }

            // Attached before the later steps. If the VAT step fails and the method returns false,
            // PROJECT_FILE and PRICE_LIST are already on the parent.
            dataNode.AddChild(projectFileNode);


            XmlNodeExtend pricelistNode = new XmlNodeExtend();
            pricelistNode.Name = "PRICE_LIST";
            string all = "";
            // Entries are joined with @#!|. The first entry is always written, even when empty,
            // while later empty entries are skipped; "" and "X" become "@#!|X", which loads back
            // as just X. An entry that itself contains @#!| comes back as several entries.
            if (PriceList.Count > 0)
            {
                all = PriceList[0];
                for (int i = 1; i < PriceList.Count; i++)
                {
                    string row = PriceList[i];
                    if (row != "")
                    {
                        all += "@#!|" + row;
                    }
                }
            }
            // An empty list writes an empty attribute, which loads back as an empty list.
            pricelistNode.SetAttribute("priceList", all);
            dataNode.AddChild(pricelistNode);


            XmlNodeExtend vatAdjustNode = new XmlNodeExtend();
            vatAdjustNode.Name = "VAT_LIB"; //物资工程保存增改值
            // When VatAjust is null the save step is skipped but an empty VAT_LIB node is still
            // attached. The next load then finds that node and creates a new VatAdjustEntity.
            if (null != VatAjust && !VatAjust.SaveXmlStorage(vatAdjustNode))
            {
                return false;
            }
            dataNode.AddChild(vatAdjustNode);

            // From here the typed fields are pushed into the dictionary. These writes must come
            // before the ITEM loop at the end, which is what puts them into the XML.
            SetUserControlValue("comboBoxVoltageLevel", m_projectPropertyInfo.VoltageLevel);
            SetUserControlValue("comboBoxProjectAttribute", m_projectPropertyInfo.ProjectAttribute);
            SetUserControlValue("comboBoxProjectCategory", m_projectPropertyInfo.ProjectCategory);
            // Each area type maps to the Roman-numeral label that LoadXmlStorage matches. Any
            // other value is written as 未知地区.
            if (AreaType.ONE == m_projectPropertyInfo.AreaType)
            {
                SetUserControlValue("comboBoxCityType", "Ⅰ类");
            }
            else if (AreaType.TWO == m_projectPropertyInfo.AreaType)
            {
                SetUserControlValue("comboBoxCityType", "Ⅱ类");
            }
            else if (AreaType.THREE == m_projectPropertyInfo.AreaType)
            {
                SetUserControlValue("comboBoxCityType", "Ⅲ类");
            }
            else if (AreaType.FOUR == m_projectPropertyInfo.AreaType)
            {
                SetUserControlValue("comboBoxCityType", "Ⅳ类");
            }
            else if (AreaType.FIVE == m_projectPropertyInfo.AreaType)
            {
                SetUserControlValue("comboBoxCityType", "Ⅴ类");
            }
            else
            {
                SetUserControlValue("comboBoxCityType", "未知地区");
            }

            // Decimals go through the decimal overload and are stored as their ToString text,
            // keeping their scale, so 1.50 stays "1.50".
            SetUserControlValue("numericEditAccrualRate", m_creditInfo.AccrualRate);
            SetUserControlValue("textBoxAccrualTotal", m_creditInfo.AccrualTotal);
            SetUserControlValue("textBoxAccrualTotalTime", m_creditInfo.AccrualTotalTime);
            SetUserControlValue("radioButtonAccrualType", m_creditInfo.AccrualType);
            SetUserControlValue("numericEditAccrualYearRate", m_creditInfo.AccrualYearRate);
            SetUserControlValue("numericEditCountryRate", m_terrainFactor.CountryRate);
            SetUserControlValue("numericEditHillRate", m_terrainFactor.HillRate);
            SetUserControlValue("numericEditMountainRate", m_terrainFactor.MountainRate);
            SetUserControlValue("numericEditMarshRate", m_terrainFactor.MarshRate);
            SetUserControlValue("numericEditDesertRate", m_terrainFactor.DesertRate);
            SetUserControlValue("numericEditCableCountryRate", m_cableTerrainFactor.CountryRate);
            SetUserControlValue("numericEditCableHillRate", m_cableTerrainFactor.HillRate);
            SetUserControlValue("numericEditCableMountainRate", m_cableTerrainFactor.MountainRate);
            SetUserControlValue("numericEditCableMarshRate", m_cableTerrainFactor.MarshRate);
            SetUserControlValue("numericEditCableDesertRate", m_cableTerrainFactor.DesertRate);
            SetUserControlValue("textBoxProjectCode", m_projectPropertyInfo.ProjectCode);
            SetUserControlValue("textBoxProjectName", m_projectPropertyInfo.ProjectName);
            SetUserControlValue("numericEditEquipmentTransportMixRate", m_equipmentTransportMixRate);
            SetUserControlValue("numericEditEquipmentSafekeepingRate", m_equipmentSafekeepingRate);
            SetUserControlValue("numericEditMaterialSafekeepingRate", m_materialSafekeepingRate);
            SetUserControlValue("numericEditMaterialTransportRate", m_materialTransportRate);
            SetUserControlValue("numericEditMaterialCustodyRate", m_materialCustodyRate);
            SetUserControlValue("numericEditLineLength", m_lineLength);
            SetUserControlValue("numericEditConstructCapacity", m_constructCapacity);
            SetUserControlValue("numericEditTaxRate", m_taxRate);
            SetUserControlValue("comboBoxBudgetType", m_budgetType);
            // Booleans are stored as "True" or "False", the text that LoadXmlStorage later hands
            // to ToBool.
            SetUserControlValue("isCollectFeeContainsDiff", m_isCollectFeeContainsDiff.ToString());
            SetUserControlValue("isTransportIncludeUllage", TransportIncludeUllage.ToString());
            SetUserControlValue("isSafekeepingFeeIncludeUllage", SafekeepingFeeIncludeUllage.ToString());

            #region 配网工程统计字段
            SetUserControlValue("comboBoxConstructionType", m_constructionType);
            SetUserControlValue("numericEditCurrentUnitNumber", m_currentUnitNumber);
            SetUserControlValue("numericEditSingleCapacity", m_singleCapacity);
            // Written only so the dictionary carries it; the loader recomputes this value from
            // unit number and single capacity.
            SetUserControlValue("numericEditCurrentCapacity", m_currentCapacity);
            SetUserControlValue("numericEdit10kVSkyLineLength", m_tenkVSkyLineLength);
            SetUserControlValue("numericEdit1kVSkyLineLength", m_onekVSkyLineLength);
            SetUserControlValue("numericEditCurrentCableLineLength", m_cableLineLength);
            // Mirrors the batch-budget check in LoadXmlStorage. Outside batch mode, entries read
            // from an earlier file stay in the dictionary as they were.
            if (GlobalVariables.IsBatchBudget())
            {
                SetUserControlValue("FourVSkyLineLength", m_fourVSkyLineLength);
                SetUserControlValue("TwoTwoVSkyLineLength", m_twoTwoVSkyLineLength);
                SetUserControlValue("UserLineLength", m_userLineLength);
                SetUserControlValue("UserCount", m_userCount);
                SetUserControlValue("TableCount", m_tableCount);
                SetUserControlValue("TenKVCableLineLength", m_tenHighKVCableLineLength);
                SetUserControlValue("OneLowKVCableLineLength", m_oneLowKVCableLineLength);

            }

            #endregion

            SetUserControlValue("textProjectProfitType", m_ProjectProfitType);
            // The unrounded field is saved, not the two-decimal value that ProjectProfitRatio
            // returns.
            SetUserControlValue("numericProjectProfitRatio", m_ProjectProfitRatio);

            // Must run before the loop below, so that the digit and option settings are in the
            // dictionary when it is written out.
            SaveDigitSetting();
            // Each dictionary entry becomes its own ITEM child with one attribute, named by the
            // key and holding the value. LoadXmlStorage reads attributes from every child, so this
            // layout loads back into the same entries.
            foreach (KeyValuePair<string, string> kv in m_baseInfoUserControlDictionary)
            {
                XmlNodeExtend itemNode = new XmlNodeExtend();
                itemNode.Name = "ITEM";
                itemNode.SetAttribute(kv.Key, kv.Value);
                node.AddChild(itemNode);
            }
            return true;
        }

        /// <summary>
        /// 加载工程文件属性
        /// </summary>
        /// <param name="node">XML结点</param>
        /// <returns>true/false</returns>
        bool LoadProjectFile(XmlNodeExtend node)
        {
            // Attribute names not listed in the switch are ignored. Every branch only assigns
            // values, and the method returns true in all cases.
            foreach (KeyValue kv in node.Attributes)
            {
                switch (kv.key)
                {
                    case "软件类型":
                        // The software type is taken from the file only while it still has its
                        // initial UNKNOW_TYPE value. Once it has been set, a later load cannot
                        // change it. A value other than the two recognised strings leaves it as
                        // UNKNOW_TYPE.
                        if (SoftType == SoftType.UNKNOW_TYPE)
                        {
                            if (kv.value.Equals("配网"))
                                SoftType = SoftType.PROJECT_EDE;
                            else if (kv.value.Equals("技改与检修"))
                                SoftType = SoftType.PROJECT_IMPMAIN;
                        }
                        break;
                    case "软件版本类型":
                        // The match ignores case, so "standard" and "STANDARD" both map to
                        // STANDARD. An unrecognised or empty value leaves SoftArea unchanged.
                        switch (kv.value.ToUpper())
                        {
                            case "STANDARD":
                                SoftArea = SoftAreaVersion.STANDARD;
                                break;
                            case "GUANGZHOU":
                                SoftArea = SoftAreaVersion.GUANG_ZHOU;
                                break;
                            case "GUANGXI":
                                SoftArea = SoftAreaVersion.GUANG_XI;
                                break;
                            case "YUNNAN":
                                SoftArea = SoftAreaVersion.YUN_NAN;
                                break;
                            case "GUIZHOU":
                                SoftArea = SoftAreaVersion.GUI_ZHOU;
                                break;
                            case "SHENZHEN":
                                SoftArea = SoftAreaVersion.SHEN_ZHEN;
                                break;
                            case "HUNAN":
                                SoftArea = SoftAreaVersion.HU_NAN;
                                break;
                            case "DONGGUAN":
                                SoftArea = SoftAreaVersion.DONG_GUAN;
                                break;
                        }
                        break;
                    case "工程模式":
                        // As with the software type, the mode is read only while it is still UNKNOW_TYPE.
                        // Choosing "清单" also sets the tender type to TENDER_TYPE. Anything
                        // else, including "清单综合单价" as written by SaveProjectFile, leaves the mode
                        // at UNKNOW_TYPE.
                        if (ProjectMode == ProjectMode.UNKNOW_TYPE)
                        {
                            if (kv.value.Equals("定额"))
                            {
                                ProjectMode = ProjectMode.RATION;
                            }
                            else if (kv.value.Equals("清单"))
                            {
                                ProjectMode = ProjectMode.BILL;
                                TenderType = TenderType.TENDER_TYPE;
                            }
                        }
                        break;
                    case "工程类型":
                        // The file sets the project type only when ProjectPropertyInfo still has
                        // ProjectType.UNKNOW_TYPE. A value that is already set wins over the file.
                        if (ProjectPropertyInfo.ProjectType == ProjectType.UNKNOW_TYPE)
                        {
                            if (kv.value.Equals("技改"))
                                ProjectPropertyInfo.ProjectType = ProjectType.IMP;
                            else if (kv.value.Equals("检修"))
                                ProjectPropertyInfo.ProjectType = ProjectType.MAIN;
                        }
                        break;
                    case "项目类型":
                        // Like the project type, the sub-project type comes from the file only
                        // while it is still UNKNOW_TYPE. The four recognised strings map to the
                        // four sub-types; any other text leaves it unknown.
                        if (ProjectPropertyInfo.SubProjectType == SubProjectType.UNKNOW_TYPE)
                        {
                            if (kv.value.Equals("变电"))
                                ProjectPropertyInfo.SubProjectType = SubProjectType.SUBSTATION;
                            else if (kv.value.Equals("电缆"))
                                ProjectPropertyInfo.SubProjectType = SubProjectType.CABLES;
                            else if (kv.value.Equals("架空"))
                                ProjectPropertyInfo.SubProjectType = SubProjectType.OVERHEADLINES;
                            else if (kv.value.Equals("通信"))
                                ProjectPropertyInfo.SubProjectType = SubProjectType.COMMUNICATION;
                        }
                        break;
                    // Overwritten unconditionally on each load, even by an empty value.
                    case "工程版本号":
                        m_softVersion = kv.value;
                        break;

                    case "网络版编号":
                        m_isMaterialProject = kv.value;
                        break;

                    // This attribute holds the settlement flag saved from IsSettlement. The
                    // comparison ignores case, so "True" from bool.ToString reads back as true and
                    // any other text as false; a null value leaves the flag unchanged.
                    case "预算类型":
                        if (kv.value != null)
                        {
                            m_isSettlement = kv.value.ToUpper().Equals("TRUE");
                        }
                        break;
                    // Follows the same rule for IsNewSettlementProject.
                    case "是否新建结算工程":
                        if (kv.value != null)
                        {
                            m_isNewSettlementProject = kv.value.ToUpper().Equals("TRUE");
                        }
                        break;
                    case "不计税是否含配送采保费":
                        if (kv.value != null)
                        {
                            IsNoTaxIncludeTransport = kv.value.ToUpper().Equals("TRUE");
                        }
                        break;
                    case "补充空白典造差异原因":
                        if (kv.value != null)
                        {
                            m_isSetDeaultReason = kv.value.ToUpper().Equals("TRUE");
                        }
                        break;
                    case "默认差异原因":
                        if (kv.value != null)
                        {
                            m_defaultReason = kv.value;
                        }
                        break;
                    // A null value resets the factor to 1. A missing attribute keeps the current
                    // value, which is 1 after construction.
                    case "定额人工调整":
                        if (kv.value != null)
                        {
                            LaborRateModify = kv.value.ToDecimal();
                        }
                        else LaborRateModify = 1;
                        break;
                    case "定额材料调整":
                        if (kv.value != null)
                        {
                            StuffRateModify = kv.value.ToDecimal();
                        }
                        else StuffRateModify = 1;
                        break;
                    case "定额机械调整":
                        if (kv.value != null)
                        {
                            MachineRateModify = kv.value.ToDecimal();
                        }
                        else MachineRateModify = 1;
                        break;
                    // No null check here; ProjectCharacter takes whatever the attribute holds.
                    case "清单自定义项目特征":
                        ProjectCharacter = kv.value;
                        break;

                }
            }
            return true;
        }

        /// <summary>
        /// 保存ProjectFile
        /// </summary>
        /// <param name="node">结点</param>
        /// <returns>true/false</returns>
        bool SaveProjectFile(XmlNodeExtend node)
        {
            // Every type other than PROJECT_EDE, including the initial UNKNOW_TYPE, is written as
            // "技改与检修". On reload, LoadProjectFile turns that into PROJECT_IMPMAIN.
            if (SoftType == SoftType.PROJECT_EDE)
            {
                node.SetAttribute("软件类型", "配网");
            }
            else
            {
                node.SetAttribute("软件类型", "技改与检修");
            }

            // UNKNOW_TYPE and every other non-quota, non-inventory mode is written as "清单综合单价".
            // LoadProjectFile does not map that string back, so such a project reloads with
            // ProjectMode.UNKNOW_TYPE.
            if (ProjectMode == ProjectMode.RATION)
            {
                node.SetAttribute("工程模式", "定额");
            }
            else if (ProjectMode == ProjectMode.BILL)
            {
                node.SetAttribute("工程模式", "清单");
            }
            else
            {
                node.SetAttribute("工程模式", "清单综合单价");
            }

            // When the project type is UNKNOW_TYPE, no attribute is written. The next load then keeps the
            // default.
            if (ProjectPropertyInfo.ProjectType == ProjectType.IMP)
            {
                node.SetAttribute("工程类型", "技改");
            }
            else if (ProjectPropertyInfo.ProjectType == ProjectType.MAIN)
            {
                node.SetAttribute("工程类型", "检修");
            }

            // An UNKNOW_TYPE sub-type writes no attribute, so the next load keeps whatever
            // sub-type it already has.
            if (ProjectPropertyInfo.SubProjectType == SubProjectType.SUBSTATION)
            {
                node.SetAttribute("项目类型", "变电");
            }
            else if (ProjectPropertyInfo.SubProjectType == SubProjectType.CABLES)
            {
                node.SetAttribute("项目类型", "电缆");
            }
            else if (ProjectPropertyInfo.SubProjectType == SubProjectType.OVERHEADLINES)
            {
                node.SetAttribute("项目类型", "架空");
            }
            else if (ProjectPropertyInfo.SubProjectType == SubProjectType.COMMUNICATION)
            {
                node.SetAttribute("项目类型", "通信");
            }

            // These attributes are always written. Strings go out as they are, and bools and
            // decimals as their ToString text, matching what LoadProjectFile parses.
            node.SetAttribute("工程版本号", m_softVersion);
            node.SetAttribute("网络版编号", m_isMaterialProject);
            node.SetAttribute("预算类型", m_isSettlement.ToString());
            node.SetAttribute("是否新建结算工程", m_isNewSettlementProject.ToString());
            node.SetAttribute("不计税是否含配送采保费", IsNoTaxIncludeTransport.ToString());
            node.SetAttribute("补充空白典造差异原因", m_isSetDeaultReason.ToString());
            node.SetAttribute("默认差异原因", m_defaultReason);
            node.SetAttribute("定额人工调整", LaborRateModify.ToString());
            node.SetAttribute("定额材料调整", StuffRateModify.ToString());
            node.SetAttribute("定额机械调整", MachineRateModify.ToString());
            node.SetAttribute("清单自定义项目特征", ProjectCharacter);
            // The area label comes from GlobalVariables.SoftWareAreaType, not from SoftArea. A
            // global value outside the eight listed cases writes an empty string, which
            // LoadProjectFile ignores.
            string area = "";
            switch (GlobalVariables.SoftWareAreaType)
            {
                case SoftAreaVersion.STANDARD:
                    area = "Standard";
                    break;
                case SoftAreaVersion.GUANG_ZHOU:
                    area = "Guangzhou";
                    break;
                case SoftAreaVersion.GUANG_XI:
                    area = "Guangxi";
                    break;
                case SoftAreaVersion.YUN_NAN:
                    area = "Yunnan";
                    break;
                case SoftAreaVersion.GUI_ZHOU:
                    area = "Guizhou";
                    break;
                case SoftAreaVersion.SHEN_ZHEN:
                    area = "Shenzhen";
                    break;
                case SoftAreaVersion.HU_NAN:
                    area = "Hunan";
                    break;
                case SoftAreaVersion.DONG_GUAN:
                    area = "Dongguan";
                    break;
            }

            // The mixed-case labels still load, because LoadProjectFile upper-cases the text
            // before matching; Guangzhou becomes GUANGZHOU.
            node.SetAttribute("软件版本类型", area);

            return true;
        }

        /// <summary>
        /// 获取控件对应的值
        /// </summary>
        /// <param name="ucName">控件名</param>
        /// <returns>值</returns>
        private string GetUserControlValue(string ucName)
        {
            // For a present key, returns the stored text as is, which can be null if a null was
            // set. A null or empty dictionary, or a missing key, yields string.Empty instead.
            if (m_baseInfoUserControlDictionary == null ||
                m_baseInfoUserControlDictionary.Count == 0 ||
                !m_baseInfoUserControlDictionary.ContainsKey(ucName))
            {
                return string.Empty;
            }
            else return m_baseInfoUserControlDictionary[ucName];
        }

        /// <summary>
        /// 设置控件对应的值
        /// </summary>
        /// <param name="ucName">控件名</param>
        /// <param name="ucValue">值</param>
        private void SetUserControlValue(string ucName, string ucValue)
        {
            // Does nothing when the dictionary is null. An existing key is overwritten, so each
            // control name holds only its latest value.
            if (m_baseInfoUserControlDictionary == null) { return; }

            m_baseInfoUserControlDictionary[ucName] = ucValue;
        }

        /// <summary>
        /// Stores the decimal.ToString text, which keeps the value's scale.
        /// </summary>
        private void SetUserControlValue(string ucName, decimal ucValue)
        {
            if (m_baseInfoUserControlDictionary == null) { return; }

            m_baseInfoUserControlDictionary[ucName] = ucValue.ToString();
        }

        /// <summary>
        /// 更新工程量单位、总价、费用汇总表、其他费用汇总表、造价书小数设置
        /// </summary>
        public void UpdateDigitSetting()
        {
            // Each setting here follows one pattern: a missing key or unparsable text leaves the
            // ProjectPropertyInfo value unchanged, and a parsable value replaces it. For example,
            // "3" sets UnitDigit to 3, while "abc" changes nothing. The local digi is used only
            // when TryParse succeeds.
            string setting = GetUserControlValue("numericQuantityPrice");
            if (string.Empty != setting)
            {
                int digi = 2;
                if (int.TryParse(setting, out digi))
                {
                    m_projectPropertyInfo.UnitDigit = digi;
                }
            }

            setting = GetUserControlValue("numericTotalPriceDigit");
            if (string.Empty != setting)
            {
                int digi = 2;
                if (int.TryParse(setting, out digi))
                {
                    m_projectPropertyInfo.TotalPriceDigit = digi;
                }
            }

            setting = GetUserControlValue("numericCostTableDigit");
            if (string.Empty != setting)
            {
                int digi = 2;
                if (int.TryParse(setting, out digi))
                {
                    m_projectPropertyInfo.CostTableDigit = digi;
                }
            }

            setting = GetUserControlValue("numericOtherFeeTableDigit");
            if (string.Empty != setting)
            {
                int digi = 2;
                if (int.TryParse(setting, out digi))
                {
                    m_projectPropertyInfo.OtherFeeTableDigit = digi;
                }
            }

            setting = GetUserControlValue("numericTotalBudgetTableDigit");
            if (string.Empty != setting)
            {
                int digi = 2;
                if (int.TryParse(setting, out digi))
                {
                    m_projectPropertyInfo.TotalBudgetTableDigit = digi;
                }
            }

            setting = GetUserControlValue("numericModulsDigit");
            if (string.Empty != setting)
            {
                int digi = 2;
                if (int.TryParse(setting, out digi))
                {
                    m_projectPropertyInfo.ModulsDigit = digi;
                }
            }

            // The boolean options use bool.TryParse, which accepts True and False in any letter
            // case. That matches the form SaveDigitSetting writes with bool.ToString.
            setting = GetUserControlValue("radioButtonDivideUnit");
            if (string.Empty != setting)
            {
                bool b = false;
                if (bool.TryParse(setting, out b))
                {
                    m_projectPropertyInfo.IsDivideUnit = b;
                }
            }
            setting = GetUserControlValue("radioButtonAddParentAmount");
            if (string.Empty != setting)
            {
                bool b = false;
                if (bool.TryParse(setting, out b))
                {
                    m_projectPropertyInfo.IsAddParentAmount = b;
                }
            }
            setting = GetUserControlValue("cIgnoreWhenParentZero");
            if (string.Empty != setting)
            {
                bool b = false;
                if (bool.TryParse(setting, out b))
                {
                    m_projectPropertyInfo.IsIgnoreWhenParentZero = b;
                }
            }
            setting = GetUserControlValue("radioButtonRefreshEquipmentRate");
            if (string.Empty != setting)
            {
                bool b = false;
                if (bool.TryParse(setting, out b))
                {
                    m_projectPropertyInfo.IsRefreshEquipmentRate = b;
                }
            }
            setting = GetUserControlValue("radioButtonCalcRealTime");
            if (string.Empty != setting)
            {
                bool b = false;
                if (bool.TryParse(setting, out b))
                {
                    m_projectPropertyInfo.IsCalcRealTime = b;
                }
            }
        }

        /// <summary>
        /// 保存工程量单位、总价、费用汇总表、其他费用汇总表、造价书小数设置
        /// </summary>
        public void SaveDigitSetting()
        {
            // Writes the same eleven keys that UpdateDigitSetting reads, as int and bool text, so
            // the two methods undo each other. SaveXmlStorage calls this before writing the
            // dictionary out.
            SetUserControlValue("numericQuantityPrice", m_projectPropertyInfo.UnitDigit.ToString());
            SetUserControlValue("numericTotalPriceDigit", m_projectPropertyInfo.TotalPriceDigit.ToString());
            SetUserControlValue("numericCostTableDigit", m_projectPropertyInfo.CostTableDigit.ToString());
            SetUserControlValue("numericOtherFeeTableDigit", m_projectPropertyInfo.OtherFeeTableDigit.ToString());
            SetUserControlValue("numericTotalBudgetTableDigit", m_projectPropertyInfo.TotalBudgetTableDigit.ToString());
            SetUserControlValue("numericModulsDigit", m_projectPropertyInfo.ModulsDigit.ToString());
            SetUserControlValue("radioButtonDivideUnit", m_projectPropertyInfo.IsDivideUnit.ToString());
            SetUserControlValue("radioButtonAddParentAmount", m_projectPropertyInfo.IsAddParentAmount.ToString());
            SetUserControlValue("cIgnoreWhenParentZero", m_projectPropertyInfo.IsIgnoreWhenParentZero.ToString());
            SetUserControlValue("radioButtonRefreshEquipmentRate", m_projectPropertyInfo.IsRefreshEquipmentRate.ToString());
            SetUserControlValue("radioButtonCalcRealTime", m_projectPropertyInfo.IsCalcRealTime.ToString());
        }

        #endregion
    }
}
