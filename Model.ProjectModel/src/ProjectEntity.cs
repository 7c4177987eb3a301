using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.BaseInterface;
using Base.BaseSetting;
using Model.FeeTableModel;
using Model.ResourceModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Model.ProjectModel
{
    /// <summary>
    /// 工程实体
    /// </summary>
    public class ProjectEntity
    {
        /// <summary>
        /// 工程精度设置
        /// </summary>
        private ProjectPrecisionEntity m_projectPrecision = new ProjectPrecisionEntity();
        /// <summary>
        /// The field initializer creates this object, not the constructor's null checks, so it
        /// exists before any constructor code runs. Assigning through the setter swaps the whole
        /// precision object.
        /// </summary>
        public ProjectPrecisionEntity ProjectPrecision
        {
            get { return m_projectPrecision; }
            set { m_projectPrecision = value; }
        }

        /// <summary>
        /// 建筑工程单位工程量表
        /// </summary>
        private CatalogEntity m_buildQuantityTable;
        /// <summary>
        /// The build table is one of the six tables that GetAllQuantity, GetBillAndSingleFee,
        /// GetAllLastCatalog and GetAllSingleFee walk, and one of three whose bills
        /// LoadCombinationQuantity copies into the combination tree. SetCatalogItemStatusCode gives
        /// it "PW1". These methods read it without a null check, so it is expected to stay assigned
        /// once the constructor has created it.
        /// </summary>
        public CatalogEntity BuildQuantityTable
        {
            get { return m_buildQuantityTable; }
            set { m_buildQuantityTable = value; }
        }

        /// <summary>
        /// 安装工程单位工程量
        /// </summary>
        private CatalogEntity m_installQuantityTable;
        /// <summary>
        /// The install table gets "PW2" from SetCatalogItemStatusCode. GetProjectPara and
        /// GetSingleProjectFee use it as the install source for PROJECT_EDE projects, and for other
        /// projects only when neither the main, overhead-line nor cable table is chosen. Its bills
        /// also go into the combination tree.
        /// </summary>
        public CatalogEntity InstallQuantityTable
        {
            get { return m_installQuantityTable; }
            set { m_installQuantityTable = value; }
        }

        /// <summary>
        /// 拆除工程单位工程量
        /// </summary>
        private CatalogEntity m_backoutQuantityTable;
        /// <summary>
        /// The backout table feeds the combination tree as build and install do. It counts toward
        /// GetAccrual's loan base only for PROJECT_IMPMAIN projects. GetBackoutFee also clones its
        /// last-level catalogs to price backout materials and equipment.
        /// </summary>
        public CatalogEntity BackoutQuantityTable
        {
            get { return m_backoutQuantityTable; }
            set { m_backoutQuantityTable = value; }
        }

        /// <summary>
        /// 组合件列表
        /// </summary>
        private CatalogEntity m_combinationQuantityTable;
        /// <summary>
        /// Once the constructor has run, this table has two fixed children. Index 0 holds the
        /// combinations, and index 1, named "其他", holds bills without a combination parent.
        /// LoadCombinationQuantity refills both. ReInitMaterialIndexType, SetOrderNumber and
        /// GetAllModuleCombination reach them by index, so replacing this table with one that lacks
        /// those two children breaks those methods.
        /// </summary>
        public CatalogEntity CombinationQuantityTable
        {
            get { return m_combinationQuantityTable; }
            set { m_combinationQuantityTable = value; }
        }

        /// <summary>
        /// 主设备安装
        /// </summary>
        private CatalogEntity m_mainQuantityTable;
        /// <summary>
        /// GetProjectPara and GetSingleProjectFee use this table in place of the install table when
        /// SoftType is not PROJECT_EDE and ProjectType is MAIN.
        /// </summary>
        public CatalogEntity MainQuantityTable
        {
            get { return m_mainQuantityTable; }
            set { m_mainQuantityTable = value; }
        }

        /// <summary>
        /// 架空线路单位工程量
        /// </summary>
        private CatalogEntity m_overheadLinesQuantityTable;
        /// <summary>
        /// This table becomes the install source in GetProjectPara and GetSingleProjectFee for
        /// non-PROJECT_EDE projects whose SubProjectType is OVERHEADLINES, unless ProjectType is
        /// MAIN, which takes precedence.
        /// </summary>
        public CatalogEntity OverheadLinesQuantityTable
        {
            get { return m_overheadLinesQuantityTable; }
            set { m_overheadLinesQuantityTable = value; }
        }

        /// <summary>
        /// 电力电缆单位工程量
        /// </summary>
        private CatalogEntity m_cablesQuantityTable;
        /// <summary>
        /// This table has the same role as the overhead-line table. It is chosen when
        /// SubProjectType is CABLES and ProjectType is not MAIN.
        /// </summary>
        public CatalogEntity CablesQuantityTable
        {
            get { return m_cablesQuantityTable; }
            set { m_cablesQuantityTable = value; }
        }

        /// <summary>
        /// 其他工程单位工程量
        /// </summary>
        private CatalogEntity m_itemBillTable;
        /// <summary>
        /// This table is left out of the six-table walks and out of the combination rebuild.
        /// SetOrderNumber numbers its single fees on a separate counter, and GetProjectPara returns
        /// its ComprehensivePrice for "其他项目清单合价".
        /// </summary>
        public CatalogEntity ItemBillTable
        {
            get { return m_itemBillTable; }
            set { m_itemBillTable = value; }
        }

        /// <summary>
        /// 其他费用汇总表
        /// </summary>
        private FeeTableTemplate<OtherFeeEntity> m_otherFeeTable;
        /// <summary>
        /// UpdateOtherFeeTableByBudgetType replaces this table's fee tree whole.
        /// UpdateOtherFeeTableBasicReserveRate writes rates into its "基本预备费" rows, and
        /// SetOtherFeeItemStatusCode sets codes on its top-level rows. GetAccrual and
        /// GetProjectPara read its "其他费用" and "特殊项目" rows by name.
        /// </summary>
        public FeeTableTemplate<OtherFeeEntity> OtherFeeTable
        {
            get { return m_otherFeeTable; }
            set { m_otherFeeTable = value; }
        }

        /// <summary>
        /// 造价趋势表
        /// </summary>
        private FeeTableTemplate<OtherFeeEntity> m_totalFeeTrenderTable;
        /// <summary>
        /// Only GetProjectTrenderFee reads this table. That method supplies GetVariable's "结算总造价".
        /// </summary>
        public FeeTableTemplate<OtherFeeEntity> TotalFeeTrenderTable
        {
            get { return m_totalFeeTrenderTable; }
            set { m_totalFeeTrenderTable = value; }
        }

        /// <summary>
        /// 指数数据
        /// </summary>
        public Dictionary<string, Model.ResourceModel.ModuleCommonEntity> ModuleCommonEntityDictionary = new Dictionary<string, ResourceModel.ModuleCommonEntity>();

        /// <summary>
        /// 费用汇总表
        /// </summary>
        private IDictionary<string, FeeTableTemplate<CollectFeeEntity>> m_collectFeeTable;
        /// <summary>
        /// Each value carries a speciality Type and a TenderType, and these decide which methods
        /// touch it. The budget-type reload skips tender tables, the tax and facility updates visit
        /// every table, and "工程总税金" sums only tender tables.
        /// </summary>
        public IDictionary<string, FeeTableTemplate<CollectFeeEntity>> CollectFeeTable
        {
            get { return m_collectFeeTable; }
            set { m_collectFeeTable = value; }
        }

        /// <summary>
        /// 总费用汇总表
        /// </summary>
        private FeeTableTemplate<TotalFeeEntity> m_totalFeeTable;
        /// <summary>
        /// GetVariable reads rows of this table by name through the FeeEntity indexer, such as
        /// "合计", "静态投资", "小计2", "其他费用", "价差" and "利息", and returns 0 when the tree or the row is
        /// absent. UpdateTotalFeeTableByBudgetType replaces its FeeEntity and Name.
        /// </summary>
        public FeeTableTemplate<TotalFeeEntity> TotalFeeTable
        {
            get { return m_totalFeeTable; }
            set { m_totalFeeTable = value; }
        }

        /// <summary>
        /// 零星项目费表(拆除零星项目费)
        /// </summary>
        private FeeTableTemplate<SporadicItemEntity> m_sporadicItemTable;
        /// <summary>
        /// The constructor does not create this table, so it can be null. In that case
        /// GetProjectPara returns 0 for "零星项目费".
        /// </summary>
        public FeeTableTemplate<SporadicItemEntity> SporadicItemTable
        {
            get { return m_sporadicItemTable; }
            set { m_sporadicItemTable = value; }
        }

        /// <summary>
        /// 勘测费
        /// </summary>
        private FeeTableTemplate<SurveyFeeEntity> m_surveyFeeTable;
        /// <summary>
        /// The constructor does not create this table either. getSurFee and GetProjectPara's "勘察费"
        /// test the table for null before reading its FeeEntity.
        /// </summary>
        public FeeTableTemplate<SurveyFeeEntity> SurveyFeeTable
        {
            get { return m_surveyFeeTable; }
            set { m_surveyFeeTable = value; }
        }

        /// <summary>
        /// 特殊项目试验费表
        /// </summary>
        private FeeTableTemplate<SpecialFeeEntity> m_specialFeeTable;
        /// <summary>
        /// The constructor does not create this table, and GetProjectPara returns 0 for "特殊项目试验费"
        /// while it is null.
        /// </summary>
        public FeeTableTemplate<SpecialFeeEntity> SpecialFeeTable
        {
            get { return m_specialFeeTable; }
            set { m_specialFeeTable = value; }
        }

        /// <summary>
        /// 设计费表
        /// </summary>
        private DesignFeeEntity m_designFee;
        /// <summary>
        /// Design fee values come from this entity only when SoftType is PROJECT_EDE. Other
        /// projects read DesignFee4ImpMain in both GetVariable and GetProjectPara.
        /// </summary>
        public DesignFeeEntity DesignFee
        {
            get { return m_designFee; }
            set { m_designFee = value; }
        }

        /// <summary>
        /// 设计费(估概1,2)
        /// </summary>
        private DesignFeeEntity4ImpMain m_designFee4ImpMain;
        /// <summary>
        /// This is the design fee source for projects whose SoftType is not PROJECT_EDE. Its Rate
        /// and BasePrice stand in for the separate ratio and base values that DesignFee provides.
        /// </summary>
        public DesignFeeEntity4ImpMain DesignFee4ImpMain
        {
            get { return m_designFee4ImpMain; }
            set { m_designFee4ImpMain = value; }
        }

        /// <summary>
        /// 勘测费
        /// </summary>
        private SurveyFeeEntity4ImpMain m_surveyFee4ImpMain;
        /// <summary>
        /// GetVariable's "勘察费" always reads this entity. GetProjectPara's "勘察费" uses it only for
        /// projects that are not PROJECT_EDE.
        /// </summary>
        public SurveyFeeEntity4ImpMain SurveyFee4ImpMain
        {
            get { return m_surveyFee4ImpMain; }
            set { m_surveyFee4ImpMain = value; }
        }

        /// <summary>
        /// 工程密码
        /// </summary>
        private PasswordEntity m_password;
        public PasswordEntity Password
        {
            get { return m_password; }
            set { m_password = value; }
        }

        /// <summary>
        /// 工程报告属性、工程基本信息
        /// </summary>
        private BaseInfoEntity m_baseInfo;
        /// <summary>
        /// BaseInfo is created with a reference back to this project. Many methods read SoftType,
        /// ProjectMode, BudgetType or ProjectPropertyInfo from it to choose tables, folders and
        /// formulas, so it must be assigned before any of them run.
        /// </summary>
        public BaseInfoEntity BaseInfo
        {
            get { return m_baseInfo; }
            set { m_baseInfo = value; }
        }

        /// <summary>
        /// 跨越类型
        /// </summary>
        private AccrossTypeEntity m_accrossTypeRoot;
        public AccrossTypeEntity AccrossTypeRoot
        {
            get { return m_accrossTypeRoot; }
            set { m_accrossTypeRoot = value; }
        }

        /// <summary>
        /// 技经消耗指标
        /// </summary>
        private Dictionary<string, TechEcnomicIndexEntity> m_techEcnomicIndexs;
        public Dictionary<string, TechEcnomicIndexEntity> TechEcnomicIndexs
        {
            get { return m_techEcnomicIndexs; }
            set { m_techEcnomicIndexs = value; }
        }

        /// <summary>
        /// 土石方量
        /// </summary>
        private EarthWorkEntity m_earthWorkEntityRoot;
        /// <summary>
        /// 土石方量
        /// </summary>
        public EarthWorkEntity EarthWorkEntityRoot
        {
            get => m_earthWorkEntityRoot;
            set => m_earthWorkEntityRoot = value;
        }

        /// <summary>
        /// 引用费率调整类型
        /// </summary>
        private RateAdjustTypeEntity m_rateAdjustType;
        public RateAdjustTypeEntity RateAdjustType
        {
            get { return m_rateAdjustType; }
            set { m_rateAdjustType = value; }
        }

        /// <summary>
        /// 运输类型
        /// </summary>
        private TransportListEntity m_transportTypeList;
        public TransportListEntity TransportTypeList
        {
            get { return m_transportTypeList; }
            set { m_transportTypeList = value; }
        }

        /// <summary>
        /// 封面列表
        /// </summary>
        private List<CoverEntity> m_coverList;
        public List<CoverEntity> CoverList
        {
            get { return m_coverList; }
            set { m_coverList = value; }
        }

        /// <summary>
        /// 说明列表
        /// </summary>
        private List<MakeDescriptionEntity> m_makeDescriptionList;
        public List<MakeDescriptionEntity> MakeDescriptionList
        {
            get { return m_makeDescriptionList; }
            set { m_makeDescriptionList = value; }
        }

        /// <summary>
        /// 是否为自定义的编制说明
        /// </summary>
        private bool m_bCustomMakeDescription = false;
        public bool CustomMakeDescription
        {
            get { return m_bCustomMakeDescription; }
            set { m_bCustomMakeDescription = value; }
        }

        /// <summary>
        /// 长途运杂费
        /// </summary>
        private decimal m_longDistanceFee = 0;
        /// <summary>
        /// GetProjectPara returns this value unchanged for "超运距费用".
        /// </summary>
        public decimal LongDistanceFee
        {
            get { return m_longDistanceFee; }
            set { m_longDistanceFee = value; }
        }

        /// <summary>
        /// 过滤指数管理器
        /// </summary>
        private Dictionary<string, string> m_moduleDiffReasonDictionary = new Dictionary<string, string>();
        public Dictionary<string, string> ModuleDiffReasonDictionary
        {
            get { return m_moduleDiffReasonDictionary; }
            set { m_moduleDiffReasonDictionary = value; }
        }

        /// <summary>
        /// 建设规模明细表
        /// </summary>
        private List<ConstructionScaleEntity> m_constructionScaleList;
        public List<ConstructionScaleEntity> ConstructionScaleList
        {
            get { return m_constructionScaleList; }
            set { m_constructionScaleList = value; }
        }

        /// <summary>
        /// 工程费用审核
        /// </summary>
        private ProjectCostAuditEntity m_projectCostAuditInfo;
        public ProjectCostAuditEntity ProjectCostAuditInfo
        {
            get { return m_projectCostAuditInfo; }
            set { m_projectCostAuditInfo = value; }
        }
        /// <summary>
        /// 投资金额审核
        /// </summary>
        private MainProjectAmountAuditEntity m_mainProjectAmountAuditInfo;
        public MainProjectAmountAuditEntity MainProjectAmountAuditInfo
        {
            get { return m_mainProjectAmountAuditInfo; }
            set { m_mainProjectAmountAuditInfo = value; }
        }

        /// <summary>
        /// 竣工结算
        /// </summary>
        private ProjectCompletionSettlementEntity m_projectCompletionSettlementEntityInfo;
        public ProjectCompletionSettlementEntity ProjectCompletionSettlementEntityInfo
        {
            get { return m_projectCompletionSettlementEntityInfo; }
            set { m_projectCompletionSettlementEntityInfo = value; }
        }

        /// <summary>
        /// 记项
        /// </summary>
        public List<ICalculate> CalcList;
        /// <summary>
        /// 工程是否已备份（是否允许重新取基础数据）
        /// </summary>
        private bool m_isBackup = false;
        /// <summary>
        /// This flag can be written directly here or through the IsEdit setter, which overwrites it
        /// with the edit flag.
        /// </summary>
        public bool IsBackup { get => m_isBackup; set => m_isBackup = value; }

        /// <summary>
        /// 工程是否已编辑（是否允许取基础数据）
        /// </summary>
        private bool m_isEdit = false;
        /// <summary>
        /// The setter copies the value into IsBackup, so setting IsEdit after IsBackup discards the
        /// earlier IsBackup value. To end with IsEdit true and IsBackup false, set IsBackup last.
        /// </summary>
        public bool IsEdit
        {
            get { return m_isEdit; }
            set
            {
                m_isEdit = value;
                // Marking the project as edited also sets the backup flag to the same value.
                m_isBackup = value;
            }
        }

        /// <summary>
        /// 工程综合气泡处理
        /// </summary>
        public int CombinationColumnFrozenIndex = -1;

        /// <summary>
        /// 工程量设置气泡处理
        /// </summary>
        public int QuantityEditColumnFrozenIndex = -1;

        /// <summary>
        /// 编码填充方式
        /// </summary>
        public BillCodeFillType CodeFillType = BillCodeFillType.QuantityEdit;

        /// <summary>
        /// 工程规定的材料指标规则
        /// </summary>
        public RuleDictionary MaterialIndexRule = new RuleDictionary();

        /// <summary>
        /// 工程综合列表格设置
        /// </summary>
        private DataList<DefineColumn> m_combinationColumnFoumatList;
        /// <summary>
        /// The constructor creates this list empty, unlike QuantityEditColumnFoumatList, which
        /// stays null until something assigns it.
        /// </summary>
        public DataList<DefineColumn> CombinationColumnFoumatList
        {
            get { return m_combinationColumnFoumatList; }
            set { m_combinationColumnFoumatList = value; }
        }

        /// <summary>
        /// 工程量设置列表格设置
        /// </summary>
        private DataList<DefineColumn> m_quantityEditColumnFoumatList;
        public DataList<DefineColumn> QuantityEditColumnFoumatList
        {
            get { return m_quantityEditColumnFoumatList; }
            set { m_quantityEditColumnFoumatList = value; }
        }

        /// <summary>
        /// 工程引用的材料类型（可能多个类型）
        /// </summary>
        private MaterialIndexTypeEntity m_materialIndexType = null;
        /// <summary>
        /// ReInitMaterialIndexType prunes the children of this entity, keeping only those whose
        /// ModuleId matches a combination's LibCombinationID.
        /// </summary>
        public MaterialIndexTypeEntity MaterialIndexType
        {
            get { return m_materialIndexType; }
            set { m_materialIndexType = value; }
        }

        /// <summary>
        /// 单项目报告数据文件
        /// </summary>
        public Dictionary<string, object> ReportDataFile = new Dictionary<string, object>();
        public Dictionary<string, QuantityBaseEntity> CatalogNameDic = new Dictionary<string, QuantityBaseEntity>();
        public IReportHandle ReportRoot = null;
        /// <summary>
        /// 工程量编辑界面中[拆除工程]表是否可见
        /// </summary>
        public bool IsVisible = false;//工程量编辑界面中[拆除工程]表是否可见：true-可见

        /// <summary>
        /// 工程构造函数
        /// </summary>
        /// <param name="reportRoot"></param>
        public ProjectEntity(IReportHandle reportRoot)
        {
            // The report handle is stored before the tables are built. The factory calls below are
            // given this project, not the handle.
            ReportRoot = reportRoot;

            // Only fields with initializers have values when the constructor body starts, so each
            // null check below finds null and creates a new object. Each of the eight catalogs is
            // a separate factory instance tied to this project. The as-cast gives null rather than
            // throwing if the factory returns another type.
            if (m_buildQuantityTable == null)
            {
                m_buildQuantityTable = QuantityFactory.GetInstance(QuantityType.CATALOG, this) as CatalogEntity;
            }
            if (m_installQuantityTable == null)
            {
                m_installQuantityTable = QuantityFactory.GetInstance(QuantityType.CATALOG, this) as CatalogEntity;
            }
            if (m_backoutQuantityTable == null)
            {
                m_backoutQuantityTable = QuantityFactory.GetInstance(QuantityType.CATALOG, this) as CatalogEntity;
            }
            if (m_combinationQuantityTable == null)
            {
                m_combinationQuantityTable = QuantityFactory.GetInstance(QuantityType.CATALOG, this) as CatalogEntity;
            }
            if (m_overheadLinesQuantityTable == null)
            {
                m_overheadLinesQuantityTable = QuantityFactory.GetInstance(QuantityType.CATALOG, this) as CatalogEntity;
            }
            if (m_mainQuantityTable == null)
            {
                m_mainQuantityTable = QuantityFactory.GetInstance(QuantityType.CATALOG, this) as CatalogEntity;
            }
            if (m_cablesQuantityTable == null)
            {
                m_cablesQuantityTable = QuantityFactory.GetInstance(QuantityType.CATALOG, this) as CatalogEntity;
            }
            if (m_itemBillTable == null)
            {
                m_itemBillTable = QuantityFactory.GetInstance(QuantityType.CATALOG, this) as CatalogEntity;
            }

            // The fee tables start as empty templates. Their fee trees are assigned later, for
            // example when the Update...ByBudgetType methods load a template file and set
            // FeeEntity.
            if (m_otherFeeTable == null)
            {
                m_otherFeeTable = new FeeTableTemplate<OtherFeeEntity>();
            }
            // This check reads and writes through the property instead of the field, which has the
            // same effect because the property has a plain getter and setter.
            if (TotalFeeTrenderTable == null)
            {
                TotalFeeTrenderTable = new FeeTableTemplate<OtherFeeEntity>();
            }
            // The dictionary starts with no entries. Until tables are added,
            // UpdateCollectFeeTableTaxRate, UpdateFacilityFeeRate and
            // UpdateCollectFeeTableByBudgetType loop over nothing, and GetSafeCollectFeeEntity
            // finds nothing.
            if (m_collectFeeTable == null)
            {
                m_collectFeeTable = new Dictionary<string, FeeTableTemplate<CollectFeeEntity>>();
            }
            if (m_totalFeeTable == null)
            {
                m_totalFeeTable = new FeeTableTemplate<TotalFeeEntity>();
            }
            if (m_password == null)
            {
                m_password = new PasswordEntity();
            }
            if (m_baseInfo == null)
            {
                // BaseInfo must exist before InitComination runs at the end of the constructor,
                // because that method reads BaseInfo.ProjectMode to name the first fixed child.
                m_baseInfo = new BaseInfoEntity(this);
            }
            if (m_accrossTypeRoot == null)
            {
                m_accrossTypeRoot = new AccrossTypeEntity();
            }
            if (m_designFee == null)
            {
                m_designFee = new DesignFeeEntity();
            }
            if (m_designFee4ImpMain == null)
            {
                m_designFee4ImpMain = new DesignFeeEntity4ImpMain();
            }
            if (m_surveyFee4ImpMain == null)
            {
                m_surveyFee4ImpMain = new SurveyFeeEntity4ImpMain();
            }
            if (m_techEcnomicIndexs == null)
            {
                m_techEcnomicIndexs = new Dictionary<string, TechEcnomicIndexEntity>();
            }

            if (null == EarthWorkEntityRoot)
            {
                EarthWorkEntityRoot = new EarthWorkEntity();
            }

            if (m_rateAdjustType == null)
            {
                m_rateAdjustType = new RateAdjustTypeEntity();
            }
            if (m_transportTypeList == null)
            {
                m_transportTypeList = new TransportListEntity();
            }
            if (m_coverList == null)
            {
                m_coverList = new List<CoverEntity>();
            }
            if (m_makeDescriptionList == null)
            {
                m_makeDescriptionList = new List<MakeDescriptionEntity>();
            }            
            if (m_constructionScaleList == null)
            {
                m_constructionScaleList = new List<ConstructionScaleEntity>();
            }

            if (m_combinationColumnFoumatList == null)
            {
                m_combinationColumnFoumatList = new DataList<DefineColumn>();
            }

            if (m_materialIndexType == null)
            {
                m_materialIndexType = new MaterialIndexTypeEntity("", "");
            }
            if (m_projectCostAuditInfo == null)
            {
                m_projectCostAuditInfo = new ProjectCostAuditEntity();
            }
            if (m_mainProjectAmountAuditInfo == null)
            {
                m_mainProjectAmountAuditInfo = new MainProjectAmountAuditEntity();
            }
            // SporadicItemTable, SurveyFeeTable, SpecialFeeTable and QuantityEditColumnFoumatList
            // are not among the members created here. They stay null until assigned, which is why
            // their readers test for null.
            if (m_projectCompletionSettlementEntityInfo == null)
            {
                m_projectCompletionSettlementEntityInfo = new ProjectCompletionSettlementEntity();
            }
            // The combination table is created above, so InitComination can add its two fixed
            // children here.
            InitComination();
            // CalcList starts empty. CalculateProject calls Calculate on each entry in list order,
            // so a calculation that depends on another must be added after it.
            CalcList = new List<ICalculate>();

        }

        #region 组合件大类方法
        /// <summary>
        /// 初始化组合件大类
        /// </summary>
        private void InitComination()
        {
            // The factory is given this project, as for the eight tables. The first child's name
            // is taken from BaseInfo.ProjectMode at the moment this runs.
            QuantityBaseEntity comination = QuantityFactory.GetInstance(QuantityType.CATALOG, this);
            // The first child holds the combinations and is named by project mode. The second
            // child collects loose quantities. Other code reaches these two by index 0 and 1, so
            // the order must stay.
            comination.Name = BaseInfo.ProjectMode == ProjectMode.RATION ? "组合件" : "标准设计";
            // CombinationParent and Parent both point to the table itself, so each fixed node is a
            // child of the table in both senses used by this class.
            comination.CombinationParent = m_combinationQuantityTable;
            comination.Parent = m_combinationQuantityTable;
            comination.SpecialityType = SpecialityType.COMBINATION;
            m_combinationQuantityTable.Children.Add(comination);

            // The variable is reused for the second node. The first node is already held in the
            // table's Children list.
            comination = QuantityFactory.GetInstance(QuantityType.CATALOG, this);
            comination.Name = "其他";
            comination.CombinationParent = m_combinationQuantityTable;
            comination.Parent = m_combinationQuantityTable;
            comination.SpecialityType = SpecialityType.COMBINATION_OTHER;
            m_combinationQuantityTable.Children.Add(comination);
        }

        /// <summary>
        /// 清空综合大类所有子节点
        /// </summary>
        /// <param name="combination">综合分项</param>
        private void ClearCombinationChildren(QuantityBaseEntity combination)
        {
            // Only one level is cleared. Each direct child of the given node keeps its place, and
            // only that child's own Children list is emptied. For the first fixed node, every
            // combination stays while the bills under it are dropped, and TranCombinationQuantity
            // then adds them back.
            foreach (QuantityBaseEntity item in combination.Children)
            {
                item.Children.Clear();
            }
        }

        /// <summary>
        /// 转换工程量到组合件
        /// </summary>
        /// <param name="qty"></param>
        /// <param name="combination"></param>
        private void TranCombinationQuantity(QuantityBaseEntity qty, QuantityBaseEntity combination)
        {
            // The walk descends only into CATALOG nodes. Any other node is added to a target list
            // and not walked further. For example, a build catalog holding bill B with
            // CombinationParent C and bill D with no combination parent ends with B in C's
            // Children and D in the "其他" node's Children.
            if (qty.TypeID != QuantityType.CATALOG)
            {
                if (qty.CombinationParent == null)
                {
                    // A quantity with no combination parent goes to the second child, "其他".
                    combination.Children[1].Children.Add(qty);
                }
                else
                {
                    // The target is whatever node CombinationParent names. When
                    // LoadCombinationQuantity is the caller, the combinations under the first
                    // fixed node and the "其他" node were emptied just before, so a repeated load
                    // does not list a bill twice in them.
                    qty.CombinationParent.Children.Add(qty);
                }               
            } 
            else
            {
                // Catalog nodes are not moved; the walk goes down into their children. A bill is
                // moved whole, with its own children, as the combination's rows.
                foreach (QuantityBaseEntity qtyItem in qty.Children)
                {
                    // Every level of the recursion receives the same combination table, so how
                    // deeply catalogs are nested does not change where a bill lands.
                    TranCombinationQuantity(qtyItem, combination);
                }
            }
        }
        #endregion

        /// <summary>
        /// 重新设置工程引用指标类型（移除未使用到的指标类型）
        /// </summary>
        public void ReInitMaterialIndexType()
        {
            // The loop runs in reverse so that RemoveAt does not shift indexes that are still to
            // be visited.
            for (int i = MaterialIndexType.Children.Count - 1; i >= 0; i--)
            {
                // Each index type is kept only if at least one combination refers to its ModuleId.
                // Going backwards keeps the index i valid after a removal.
                MaterialIndexTypeEntity moduleIndexType = MaterialIndexType.Children[i];

                bool bExist = false;
                // Only direct children of the first fixed node are checked. Combinations nested
                // deeper, and anything under the "其他" node, do not keep a type. For types M1 and
                // M2 with one combination whose LibCombinationID is M1, M2 is removed and M1
                // stays.
                foreach (QuantityBaseEntity comQty in CombinationQuantityTable.Children[0].Children)
                {
                    if (comQty.TypeID != QuantityType.COMBINATION)
                    {
                        continue;
                    }

                    // The as-cast covers a node that reports COMBINATION but is not a
                    // CombinationEntity; such a node is skipped and cannot keep a type alive.
                    CombinationEntity combination = comQty as CombinationEntity;
                    if (combination == null)
                    {
                        continue;
                    }
                    // 有存在
                    if (combination.LibCombinationID == moduleIndexType.ModuleId)
                    {
                        // The inner loop does not stop at the first match. bExist only ever
                        // changes from false to true, so further matches change nothing.
                        bExist = true;
                    }
                }

                // 无存在
                if (!bExist)
                {
                    MaterialIndexType.Children.RemoveAt(i);
                }
            }
        }

        #region 获取所有工程量

        /// <summary>
        /// 获得工程所有工程量
        /// </summary>
        public List<BillEntity> GetAllBill(bool isFromQuantityEdit = true)
        {
            List<BillEntity> billList = new List<BillEntity>();

            //加载器材表
            QuantityBaseEntity root = QuantityFactory.GetInstance(QuantityType.CATALOG, this);
            // Both branches build a new temporary root on each call. The tables are added to its
            // Children only so that a single GetEnumerator call covers them all.
            if (isFromQuantityEdit)
            {
                // The combination table is left out of this branch; the other branch rebuilds it
                // and walks only that table, so the two branches return bills from different
                // trees.
                root.Children.Add(m_buildQuantityTable);
                root.Children.Add(m_installQuantityTable);
                root.Children.Add(m_backoutQuantityTable);
                root.Children.Add(m_mainQuantityTable);
                root.Children.Add(m_overheadLinesQuantityTable);
                root.Children.Add(m_cablesQuantityTable);
            }
            else
            {
                // The combination tree is rebuilt first so that the bills are read from the
                // current quantity tables.
                LoadCombinationQuantity(true);
                // After the rebuild, the combination table holds bills from the build, install and
                // backout tables only. Bills that exist only in the main, overhead-line or cable
                // tables are therefore absent from this branch's result.
                root.Children.Add(m_combinationQuantityTable);
            }

            // The walk returns nodes at every depth, and only those with TypeID BILL are kept. The
            // as-cast would add null for a BILL node that is not a BillEntity.
            foreach (QuantityBaseEntity item in root.GetEnumerator())
            {
                if (item.TypeID == QuantityType.BILL)
                {
                    billList.Add(item as BillEntity);
                }
            }
            return billList;
        }

        /// <summary>
        /// 获得工程所有工程量和独立单位
        /// </summary>
        public List<QuantityBaseEntity> GetBillAndSingleFee()
        {
            // This walks the same six tables as GetAllBill's default branch, collecting bills and
            // single fees instead of bills alone.
            List<QuantityBaseEntity> quantityList = new List<QuantityBaseEntity>();

            //加载器材表
            QuantityBaseEntity root = QuantityFactory.GetInstance(QuantityType.CATALOG, this);
            root.Children.Add(m_buildQuantityTable);
            root.Children.Add(m_installQuantityTable);
            root.Children.Add(m_backoutQuantityTable);
            root.Children.Add(m_mainQuantityTable);
            root.Children.Add(m_overheadLinesQuantityTable);
            root.Children.Add(m_cablesQuantityTable);

            foreach (QuantityBaseEntity item in root.GetEnumerator())
            {
                // && binds before ||, so this means a bill, or a SingleFee whose parent exists
                // and is not a bill.
                if (item.TypeID == QuantityType.BILL || item.TypeID == QuantityType.SINGLEFEE && item.Parent != null && item.Parent.TypeID != QuantityType.BILL)
                {
                    // A single fee inside a bill is left out. One under a catalog, or under any
                    // other node that is not a bill, is kept, together with every bill at any
                    // depth.
                    quantityList.Add(item);
                }
            }
            return quantityList;
        }

        /// <summary>
        /// 获得工程所有的分部分项
        /// </summary>
        public List<CatalogEntity> GetAllLastCatalog()
        {
            List<CatalogEntity> quantityList = new List<CatalogEntity>();

            //加载器材表
            QuantityBaseEntity root = QuantityFactory.GetInstance(QuantityType.CATALOG, this);
            root.Children.Add(m_buildQuantityTable);
            root.Children.Add(m_installQuantityTable);
            root.Children.Add(m_backoutQuantityTable);
            root.Children.Add(m_mainQuantityTable);
            root.Children.Add(m_overheadLinesQuantityTable);
            root.Children.Add(m_cablesQuantityTable);

            foreach (QuantityBaseEntity item in root.GetEnumerator())
            {
                // IsLastCatalog on each walked node decides the match. The as-cast gives null for
                // a matching node that is not a CatalogEntity.
                if (item.IsLastCatalog())
                {
                    quantityList.Add(item as CatalogEntity);
                }
            }

            return quantityList;
        }

        /// <summary>
        /// 获得工程所有的单项其他费用
        /// </summary>
        public List<SingleFeeEntity> GetAllSingleFee()
        {
            List<SingleFeeEntity> quantityList = new List<SingleFeeEntity>();

            //加载器材表
            QuantityBaseEntity root = QuantityFactory.GetInstance(QuantityType.CATALOG, this);
            root.Children.Add(m_buildQuantityTable);
            root.Children.Add(m_installQuantityTable);
            root.Children.Add(m_backoutQuantityTable);
            root.Children.Add(m_mainQuantityTable);
            root.Children.Add(m_overheadLinesQuantityTable);
            root.Children.Add(m_cablesQuantityTable);

            foreach (QuantityBaseEntity item in root.GetEnumerator())
            {
                // Unlike GetBillAndSingleFee, every single fee is kept here, including those
                // nested inside bills.
                if (item.TypeID == QuantityType.SINGLEFEE)
                {
                    quantityList.Add(item as SingleFeeEntity);
                }
            }
            return quantityList;
        }

        /// <summary>
        /// 获得工程所有的综合分项
        /// </summary>
        public List<CombinationEntity> GetAllCombination()
        {
            List<CombinationEntity> comQtyList = new List<CombinationEntity>();

            // The whole combination table is walked, so combinations at any depth under either
            // fixed node are returned. GetAllModuleCombination and ReInitMaterialIndexType look
            // only at direct children of the first fixed node.
            foreach (QuantityBaseEntity item in CombinationQuantityTable.GetEnumerator())
            {
                if (item.TypeID == QuantityType.COMBINATION)
                {
                    comQtyList.Add(item as CombinationEntity);
                }
            }

            return comQtyList;
        }


        /// <summary>
        /// 加载组合件工程量
        /// </summary>
        public void LoadCombinationQuantity(bool needSort = true)
        {
            // 在未加这行代码，在工程量编辑节点排序后切换下一级菜单，工程量编辑界面某些列又会恢复到原始排序
            CombinationQuantityTable.Children[0].SetChildrenSortValue();
            // 清空节点
            ClearCombinationChildren(m_combinationQuantityTable.Children[0]);
            // 清空
            m_combinationQuantityTable.Children[1].Children.Clear();

            // 建筑
            TranCombinationQuantity(m_buildQuantityTable, m_combinationQuantityTable);
            // 安装
            TranCombinationQuantity(m_installQuantityTable, m_combinationQuantityTable);
            // 拆除
            TranCombinationQuantity(m_backoutQuantityTable, m_combinationQuantityTable);

            //排序(组合件否按照编号和工程类别排序)
            if (needSort)
            {
                // Sorting uses the element type's default comparison. Each combination's own rows
                // are sorted first, then the direct children of the two fixed nodes. With needSort
                // false, rows stay in the order TranCombinationQuantity appended them.
                List<QuantityBaseEntity> comList = m_combinationQuantityTable.GetChildrenByType(QuantityType.COMBINATION);
                foreach (QuantityBaseEntity combination in comList)
                {
                    combination.Children.Sort();
                }
                CombinationQuantityTable.Children[0].Children.Sort();
                CombinationQuantityTable.Children[1].Children.Sort();
            }

            // Numbering runs after the rebuild and sort so the numbers follow the final order.
            SetOrderNumber(this);
        }

        /// <summary>
        /// 计算费用章节序号
        /// </summary>
        public static void SetOrderNumber(ProjectEntity project)
        {
            // 估算概算只支持  输电工程
            if (project.BaseInfo.SoftType != SoftType.PROJECT_EDE || project.BaseInfo.ProjectMode != ProjectMode.BILL)
            {
                // For any other soft type or mode the method returns without touching OrderNumber,
                // so values left by an earlier call remain.
                return;
            }
            // Both fixed children are read by index below, so a combination table with fewer than
            // two children is left unnumbered.
            if (project.CombinationQuantityTable.Children == null || project.CombinationQuantityTable.Children.Count < 2)
            {
                return;
            }
            QuantityBaseEntity combinationRoot = project.CombinationQuantityTable.Children[0];
            QuantityBaseEntity billRoot = project.CombinationQuantityTable.Children[1];
            if (combinationRoot == null || billRoot == null)
            {
                return;
            }

            // iSmallNum is used only inside SetCombinationOrderNumber, and its final value is not
            // read here. iSection counts the sections that received a numeral.
            int iSection = 0; // 费用章节号
            int iBigNum = 0;
            int iSmallNum = 0;
            SetCombinationOrderNumber(combinationRoot, ref iBigNum, ref iSmallNum);
            // A section gets a Chinese numeral only when it numbered at least one item with a
            // nonzero amount. The combination and bill sections share the counter iSection, so the
            // bill section is "一" when the combination section is empty.
            if (iBigNum > 0)
            {
                iSection++;
                // If both sections have numbered items, the combination node gets "一" and the bill
                // node "二". If no combination is numbered, the combination node gets an empty
                // string and the bill node takes "一".
                combinationRoot.OrderNumber = GetChineseNum(iSection);
            }
            else
            {
                combinationRoot.OrderNumber = string.Empty;
            }


            // The counter is reset, so the bill section numbers start again at 1 instead of
            // continuing from the combination count.
            iBigNum = 0;
            SetBillOrderNumber(billRoot, ref iBigNum);
            if (iBigNum > 0)
            {
                iSection++;
                billRoot.OrderNumber = GetChineseNum(iSection);
            }
            else
            {
                billRoot.OrderNumber = string.Empty;
            }

            // Out-of-list fees are numbered from 1 on their own, and no section numeral is set for
            // them.
            iBigNum = 0;
            // The counter is reset again for the out-of-list fees. Its final value sets no label.
            SetOtherBillOrderNumber(project.ItemBillTable, ref iBigNum);
        }

        private static void SetCombinationOrderNumber(QuantityBaseEntity combinationRoot, ref int iBigNum, ref int iSmallNum)
        {
            // The filter keeps combinations, bills at any depth, and single fees whose parent is a
            // catalog, so a single fee inside a bill gets no number here. Numbers follow the order
            // of the list the walk returns.
            List<QuantityBaseEntity> combinationList = combinationRoot.GetEnumerator().FindAll(
                                                          p => p.TypeID == QuantityType.COMBINATION
                                                        || p.TypeID == QuantityType.BILL
                                                        || (p.TypeID == QuantityType.SINGLEFEE && p.Parent != null && p.Parent.TypeID == QuantityType.CATALOG));
            for (int i = 0; i < combinationList.Count; i++)
            {
                QuantityBaseEntity item = combinationList[i];
                // 综合分项 
                if (item.TypeID == QuantityType.COMBINATION)
                {
                    // Items with a zero amount get no number and do not advance the counters. A
                    // nonzero combination starts a new major number and resets the minor one.
                    if (item.Amount != 0)
                    {
                        // Worked trace, assuming the walk lists C1, b1, b2, C2, b3 in that order
                        // and only b2 has a zero amount: C1 becomes "1", b1 "1.1", b2 empty, C2
                        // "2" and b3 "2.1". iBigNum ends at 2, so the section gets a numeral.
                        iBigNum++;
                        iSmallNum = 0;
                        item.OrderNumber = iBigNum.ToString();
                    }
                    else
                    {
                        // A zero-amount combination leaves iSmallNum unchanged, so its rows
                        // continue the previous combination's minor numbers. After C1 with b1 at
                        // "1.1", a zero C2 with row b3 gives b3 "1.2".
                        item.OrderNumber = string.Empty;
                    }
                }
                // 工程量 单项其他费用
                else if (item.TypeID == QuantityType.BILL || item.TypeID == QuantityType.SINGLEFEE)
                {
                    if (item.Amount != 0)
                    {
                        iSmallNum++;
                        // A child is numbered "major.minor", for example "2.3". A child that comes
                        // before any combination gets "0.n".
                        item.OrderNumber = iBigNum.ToString() + "." + iSmallNum.ToString();
                    }
                    else
                    {
                        item.OrderNumber = string.Empty;
                    }
                }
            }
        }

        private static void SetBillOrderNumber(QuantityBaseEntity billRoot, ref int iBigNum)
        {
            // Combinations are not collected here, so bills and catalog-level single fees under
            // the "其他" node share one flat sequence of plain numbers.
            List<QuantityBaseEntity> combinationList = billRoot.GetEnumerator().FindAll(
                                                         p => p.TypeID == QuantityType.BILL
                                                        || (p.TypeID == QuantityType.SINGLEFEE && p.Parent != null && p.Parent.TypeID == QuantityType.CATALOG));

            for (int i = 0; i < combinationList.Count; i++)
            {
                QuantityBaseEntity item = combinationList[i];
                // 工程量
                if (item.TypeID == QuantityType.BILL || item.TypeID == QuantityType.SINGLEFEE)
                {
                    if (item.Amount != 0)
                    {
                        // For amounts 5, 0 and 7 in walk order the numbers are "1", empty and "2".
                        // iBigNum ends at 2, so SetOrderNumber gives this section a numeral.
                        iBigNum++;
                        item.OrderNumber = iBigNum.ToString();
                    }
                    else
                    {
                        item.OrderNumber = string.Empty;
                    }
                }
            }
        }

        private static void SetOtherBillOrderNumber(QuantityBaseEntity otherBillRoot, ref int iBigNum)
        {
            // 清单外独立费只显示外层
            List<QuantityBaseEntity> combinationList = otherBillRoot.GetEnumerator().FindAll(p => p.TypeID == QuantityType.SINGLEFEE);

            // Every single fee the walk finds is numbered in one sequence. Zero amounts get an
            // empty string and do not advance the count.
            for (int i = 0; i < combinationList.Count; i++)
            {
                QuantityBaseEntity item = combinationList[i];
                // 清单外独立费
                if (item.TypeID == QuantityType.SINGLEFEE)
                {
                    if (item.Amount != 0)
                    {
                        iBigNum++;
                        item.OrderNumber = iBigNum.ToString();
                    }
                    else
                    {
                        item.OrderNumber = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// 将数值替换为中文汉字 最大到十
        /// </summary>
        /// <param name="iNumber"></param>
        /// <returns></returns>
        private static string GetChineseNum(int iNumber)
        {
            // Entry 0 is the empty string, so position n holds the numeral for n.
            string[] xWords = { "", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十" };

            // Valid only for 0 to 10; SetOrderNumber assigns at most two sections, so it asks for
            // one or two. Index 0 yields an empty string.
            return xWords[iNumber];
        }
        #endregion

        #region 更新费用汇总预算类型
        /// <summary>
        /// 更新费用汇总表税金税率
        /// </summary>
        public void UpdateCollectFeeTableTaxRate()
        {
            // A tax rate of zero or below means there is nothing pending to apply.
            if (GlobalVariables.TaxRate <= 0) return;

            // Unlike UpdateCollectFeeTableByBudgetType, tender tables are included here. Each
            // table's fee tree is walked from its root FeeEntity.
            foreach (KeyValuePair<string, FeeTableTemplate<CollectFeeEntity>> item in CollectFeeTable)
            {
                CollectFeeEntity feeEntity = item.Value.FeeEntity;
                UpdateTaxRate(feeEntity);
            }
            // The global rate is reset to zero after use, so the update applies only once per
            // setting; later calls return at the guard on line 1029 until a new positive rate is
            // set.
            GlobalVariables.TaxRate = 0;
        }

        /// <summary>
        /// 更新税金费率
        /// </summary>
        /// <param name="feeEntity"></param>
        private void UpdateTaxRate(CollectFeeEntity feeEntity)
        {
            // This matches only rows named exactly "税金" at any depth, and the walk goes into every
            // child.
            if (feeEntity.Name.Equals("税金") && feeEntity.Rate != GlobalVariables.TaxRate && GlobalVariables.TaxRate > 0)
            {
                feeEntity.Rate = GlobalVariables.TaxRate;
            }
            foreach (CollectFeeEntity child in feeEntity.Children)
            {
                // The walk continues below a matched row, so nested rows named "税金" get the new
                // rate as well.
                UpdateTaxRate(child);
            }
        }

        /// <summary>
        /// 更新设施费费率
        /// </summary>
        public void UpdateFacilityFeeRate()
        {
            // Only budget projects have their facility fee rates updated.
            if (SoftType.PROJECT_EDE != BaseInfo.SoftType) return;

            decimal urbanFeeRateTemp = 0;
            decimal uniUrbanFeeRateTemp = 0;
            // Calling Equals on the literal keeps the test from throwing when ProjectCategory is
            // null. A null category matches none of the three names.
            if ("城区".Equals(BaseInfo.ProjectPropertyInfo.ProjectCategory))
            {
                urbanFeeRateTemp = (decimal)8.83;
                uniUrbanFeeRateTemp = (decimal)13.14;
            }
            else if ("郊区".Equals(BaseInfo.ProjectPropertyInfo.ProjectCategory))
            {
                urbanFeeRateTemp = (decimal)7.65;
                uniUrbanFeeRateTemp = (decimal)11.61;
            }
            else if ("乡村".Equals(BaseInfo.ProjectPropertyInfo.ProjectCategory))
            {
                urbanFeeRateTemp = (decimal)6.32;
                uniUrbanFeeRateTemp = (decimal)10.42;
            }

            // Every collect table is visited, tender or not. Only the speciality decides which of
            // the two rates applies.
            foreach (KeyValuePair<string, FeeTableTemplate<CollectFeeEntity>> item in CollectFeeTable)
            {
                CollectFeeEntity feeEntity = item.Value.FeeEntity;
                // Build tables take the first rate and install tables the second; tables of any
                // other speciality are left unchanged.
                if (item.Value.Type == SpecialityType.BUILD)
                {
                    UpdateFacilityFeeRate(feeEntity, urbanFeeRateTemp);
                    continue;
                }

                if (item.Value.Type == SpecialityType.INSTALL)
                {
                    UpdateFacilityFeeRate(feeEntity, uniUrbanFeeRateTemp);
                    continue;
                }

            }
        }

        /// <summary>
        /// 更新设施费费率
        /// </summary>
        /// <param name="facilityFeeRate"></param>
        private void UpdateFacilityFeeRate(CollectFeeEntity feeEntity, decimal facilityFeeRate)
        {
            // Rows whose RateFormula is "临时设施费率" or "临时设施营改增费率" keep their rate even when named
            // "临时设施费". Only the exact name is matched.
            if (feeEntity.Name.Equals("临时设施费") && 
                (feeEntity.RateFormula != "临时设施费率" && feeEntity.RateFormula != "临时设施营改增费率"))
            {
                // A zero rate is kept as it was. This happens for a project category outside the
                // three listed ones, where both rates stay zero.
                feeEntity.Rate = facilityFeeRate != 0 ? facilityFeeRate : feeEntity.Rate;
            }
            foreach (CollectFeeEntity child in feeEntity.Children)
            {
                // Children receive the same rate, so the whole tree under a BUILD table gets the
                // first value and under an INSTALL table the second.
                UpdateFacilityFeeRate(child, facilityFeeRate);
            }
        }


        /// <summary>
        /// 更新基本预备费费率
        /// </summary>
        public void UpdateOtherFeeTableBasicReserveRate()
        {
            // Only budget projects have the basic reserve rate updated.
            if (SoftType.PROJECT_EDE != BaseInfo.SoftType) return;

            // Without an other fee table or a fee tree there is nothing to walk, so the method
            // ends.
            if (null == OtherFeeTable || null == OtherFeeTable.FeeEntity) return;

            decimal basicReserveRate = 0;

            // A null or unlisted BudgetType falls to the default case, because a switch on a null
            // string matches no case label.
            string budgetType = BaseInfo.BudgetType;
            #region 不同的预算类型对应预算所使用的基本预备费的类型
            // The rate depends on budget type: 估算 gives 3, 概算 2, the three 预算 kinds 1, and any
            // other type 2.
            switch (budgetType)
            {
                case "估算":
                    basicReserveRate = 3;
                    break;
                case "概算":
                    basicReserveRate = 2;
                    break;
                case "预算":
                case "施工图预算":
                case "无图纸预算":
                    basicReserveRate = 1;
                    break;
                default:
                    basicReserveRate = 2;
                    break;
            }
            #endregion

            // The rate is 1, 2 or 3 on this path, so the helper's positive-rate test always passes
            // here.
            UpdateBasicReserveRate(OtherFeeTable.FeeEntity, basicReserveRate);
        }

        /// <summary>
        /// 更新基本预备费费率
        /// </summary>
        /// <param name="feeEntity"></param>
        /// <param name="basicReserveRate">预备费费率</param>
        private void UpdateBasicReserveRate(OtherFeeEntity feeEntity, decimal basicReserveRate)
        {
            // A row is changed only when it is named "基本预备费" and the new rate is positive and
            // differs from the current one.
            if (feeEntity.Name.Equals("基本预备费") && feeEntity.Rate != basicReserveRate && basicReserveRate > 0)
            {
                feeEntity.Rate = basicReserveRate;
            }
            // The walk continues into every child, so nested rows named "基本预备费" are updated too.
            foreach (OtherFeeEntity child in feeEntity.Children)
            {
                UpdateBasicReserveRate(child, basicReserveRate);
            }
        }

        /// <summary>
        /// 更新费用汇总表
        /// </summary>
        public void UpdateCollectFeeTableByBudgetType()
        {
            string buildPath = string.Empty;
            string installPath = string.Empty;
            string filePath = string.Empty;
            // The template folder is the collect template root followed by two name parts. These
            // are the soft type and project mode for PROJECT_EDE, and the project type and sub
            // project type otherwise. The build and install folders are speciality subfolders of
            // it, joined with backslashes.
            if (BaseInfo.SoftType == SoftType.PROJECT_EDE)
            {
                filePath = SystemPath.CollectFeeTableTemplatePath + "\\"
                    + CommonFunctions.GetProjectSoftType(BaseInfo.SoftType) + "\\"
                    + CommonFunctions.GetProjectMode(BaseInfo.ProjectMode);
                buildPath = filePath + "\\" + CommonFunctions.GetSpecialityType(SpecialityType.BUILD);
                installPath = filePath + "\\" + CommonFunctions.GetSpecialityType(SpecialityType.INSTALL);
            }
            else
            {
                filePath = SystemPath.CollectFeeTableTemplatePath + "\\"
                    + CommonFunctions.GetProjectSubSoftType(BaseInfo.ProjectPropertyInfo.ProjectType) + "\\"
                    + CommonFunctions.GetSubProjectType(BaseInfo.ProjectPropertyInfo.SubProjectType);
                buildPath = filePath + "\\" + CommonFunctions.GetSpecialityType(SpecialityType.BUILD);
                installPath = filePath + "\\" + CommonFunctions.GetSpecialityType(SpecialityType.INSTALL);
            }

            // Only the contents of each table are replaced, never dictionary entries, so updating
            // while looping over Keys does not disturb the enumeration.
            foreach (string key in CollectFeeTable.Keys)
            {
                var feeTable = CollectFeeTable[key];
                // 投标费用表不更新
                if (feeTable.TenderType == TenderType.TENDER_TYPE)
                {
                    continue;
                }
                // Tables of any other speciality are not reloaded.
                if (feeTable.Type == SpecialityType.BUILD)
                {
                    UpdateCollectFeeTable(feeTable, buildPath, BaseInfo.BudgetType);
                }
                if (feeTable.Type == SpecialityType.INSTALL)
                {
                    UpdateCollectFeeTable(feeTable, installPath, BaseInfo.BudgetType);
                }

            }
        }

        private void UpdateCollectFeeTable(FeeTableTemplate<CollectFeeEntity> feeTable, string dirPath, string bugetType)
        {
            // A missing template folder leaves the table unchanged.
            if (!Directory.Exists(dirPath)) return;

            // The search is recursive. Directory.GetFiles does not guarantee any order, so when
            // several files match, the file system decides which one is met first and applied.
            string[] filePathArray = Directory.GetFiles(dirPath, "*" + SystemPath.RESOURCE_FILE_TYPE, SearchOption.AllDirectories);
            // The budget type is matched as a substring of the full path, folder names included. A
            // shorter type name can therefore match a file for a longer one, as "预算" is contained
            // in "施工图预算".
            foreach (string filePath in filePathArray)
            {
                // 获取与预算类型匹配的Xml文件
                if (!filePath.Contains(bugetType)) continue;

                FeeEntityManager feeEntityMgr = new FeeEntityManager();
                // A file that fails to open, does not hold a collect fee entity, or has
                // FeeTableType 1 is skipped, and the search moves on to the next file.
                if (feeEntityMgr.Open(filePath))
                {
                    CollectFeeEntity feeEntity = feeEntityMgr.FeeEntity as CollectFeeEntity;
                    if (feeEntity == null) continue;
                    // 1:其他费（兼容老数据）
                    if (feeEntity.FeeTableType == 1) continue;

                    string fileName = Path.GetFileName(filePath);
                    string fileKey = string.Empty;
                    string[] arrSplit = fileName.Split('.');
                    // The key is the file name with its last three dot-separated parts and their
                    // three dots removed; for "A.x.y.z" of length 7 this gives 7-1-1-1-3=1, so the
                    // key is "A". A name with fewer than two dots leaves too few parts to index.
                    int iPos = fileName.Length - arrSplit[arrSplit.Length - 1].Length - arrSplit[arrSplit.Length - 2].Length - arrSplit[arrSplit.Length - 3].Length - 3;
                    if (iPos >= 0)
                    {
                        fileKey = fileName.Substring(0, iPos);
                    }

                    // The loaded tree's root takes the manager's FeeTableName, while the table's
                    // own Name takes the key cut from the file name.
                    feeEntity.Name = feeEntityMgr.FeeTableName;
                    feeTable.FeeEntity = feeEntity;
                    feeTable.Name = fileKey;
                    // The method stops at the first usable file; if none is found, the table is
                    // left unchanged.
                    return;
                }
            }
        }

        /// <summary>
        /// 更新其他费用汇总表
        /// </summary>
        public void UpdateOtherFeeTableByBudgetType()
        {
            string filePath = string.Empty;
            if (BaseInfo.SoftType == SoftType.PROJECT_EDE)
            {
                // The folder scheme is the same as for the collect tables, but under the other fee
                // template root and without speciality subfolders.
                filePath = SystemPath.OtherFeeTableTemplatePath + "\\"
                    + CommonFunctions.GetProjectSoftType(BaseInfo.SoftType) + "\\"
                    + CommonFunctions.GetProjectMode(BaseInfo.ProjectMode);
            }
            else
            {
                filePath = SystemPath.OtherFeeTableTemplatePath + "\\"
                    + CommonFunctions.GetProjectSubSoftType(BaseInfo.ProjectPropertyInfo.ProjectType) + "\\"
                    + CommonFunctions.GetSubProjectType(BaseInfo.ProjectPropertyInfo.SubProjectType);
            }

            if (!Directory.Exists(filePath)) return;
            // The search is recursive and matches BaseInfo.BudgetType as a substring of the path,
            // as for the collect tables. Unlike there, no FeeTableType check is made.
            string[] filePathArray = Directory.GetFiles(filePath, "*" + SystemPath.RESOURCE_FILE_TYPE, SearchOption.AllDirectories);
            foreach (string file in filePathArray)
            {
                // 获取与预算类型匹配的Xml文件
                if (!file.Contains(BaseInfo.BudgetType)) continue;

                FeeEntityManager feeEntityMgr = new FeeEntityManager();
                if (feeEntityMgr.Open(file))
                {
                    OtherFeeEntity feeEntity = feeEntityMgr.FeeEntity as OtherFeeEntity;
                    if (feeEntity == null) continue;

                    string fileName = Path.GetFileName(file);
                    string fileKey = string.Empty;
                    string[] arrSplit = fileName.Split('.');
                    // This uses the same key rule as UpdateCollectFeeTable: for a file named
                    // "K.a.b.c" the key is "K".
                    int iPos = fileName.Length - arrSplit[arrSplit.Length - 1].Length - arrSplit[arrSplit.Length - 2].Length - arrSplit[arrSplit.Length - 3].Length - 3;
                    if (iPos >= 0)
                    {
                        fileKey = fileName.Substring(0, iPos);
                    }

                    feeEntity.Name = feeEntityMgr.FeeTableName;
                    // The loaded tree replaces the old one on the existing OtherFeeTable object,
                    // which the constructor created.
                    OtherFeeTable.FeeEntity = feeEntity;
                    OtherFeeTable.Name = fileKey;
                    // Only the first matching file that opens as an OtherFeeEntity is applied; if
                    // no file matches, the current table stays.
                    return;
                }
            }
        }

        /// <summary>
        /// 更新总费用汇总表
        /// </summary>
        public void UpdateTotalFeeTableByBudgetType()
        {
            string filePath = string.Empty;
            if (BaseInfo.SoftType == SoftType.PROJECT_EDE)
            {
                // The scheme is the same as for the other fee tables, under the total fee template
                // root.
                filePath = SystemPath.TotalFeeTableTemplatePath + "\\"
                    + CommonFunctions.GetProjectSoftType(BaseInfo.SoftType) + "\\"
                    + CommonFunctions.GetProjectMode(BaseInfo.ProjectMode);
            }
            else
            {
                filePath = SystemPath.TotalFeeTableTemplatePath + "\\"
                    + CommonFunctions.GetProjectSubSoftType(BaseInfo.ProjectPropertyInfo.ProjectType) + "\\"
                    + CommonFunctions.GetSubProjectType(BaseInfo.ProjectPropertyInfo.SubProjectType);
            }

            if (!Directory.Exists(filePath)) return;
            string[] filePathArray = Directory.GetFiles(filePath, "*" + SystemPath.RESOURCE_FILE_TYPE, SearchOption.AllDirectories);
            foreach (string file in filePathArray)
            {
                // 获取与预算类型匹配的Xml文件
                if (!file.Contains(BaseInfo.BudgetType)) continue;

                FeeEntityManager feeEntityMgr = new FeeEntityManager();
                // A file that does not open, or holds a fee entity of another type, is passed
                // over.
                if (feeEntityMgr.Open(file))
                {
                    TotalFeeEntity feeEntity = feeEntityMgr.FeeEntity as TotalFeeEntity;
                    if (feeEntity == null) continue;

                    string fileName = Path.GetFileName(file);
                    string fileKey = string.Empty;
                    string[] arrSplit = fileName.Split('.');
                    int iPos = fileName.Length - arrSplit[arrSplit.Length - 1].Length - arrSplit[arrSplit.Length - 2].Length - arrSplit[arrSplit.Length - 3].Length - 3;
                    if (iPos >= 0)
                    {
                        fileKey = fileName.Substring(0, iPos);
                    }

                    // The tree's root takes FeeTableName from the manager, and TotalFeeTable takes
                    // the key from the file name, as for the other two table kinds.
                    feeEntity.Name = feeEntityMgr.FeeTableName;
                    TotalFeeTable.FeeEntity = feeEntity;
                    TotalFeeTable.Name = fileKey;
                    // Only the first matching file that opens as a TotalFeeEntity is applied; if
                    // no file matches, the current table stays.
                    return;
                }
            }
        }
        #endregion

        #region 更新设备费涨价系数
        /// <summary>
        /// 更新设备费涨价系数
        /// </summary>
        public void UpdateQuantityEquipmentRate()
        {
            // GetAllQuantity never returns null, so only an empty list ends the method early.
            List<QuantityBaseEntity> equipmentQtyList = GetAllQuantity().FindAll(p => p.TypeID == QuantityType.EQUIPMENT);
            if (equipmentQtyList == null || equipmentQtyList.Count == 0)
            {
                return;
            }
            // Each equipment node takes the project-wide rate from BaseInfo. The combination table
            // adds only combination nodes to GetAllQuantity's result, so equipment comes from the
            // six tables.
            foreach (QuantityBaseEntity item in equipmentQtyList)
            {
                (item as EquipmentEntity).EquipmentTransportMixRate = BaseInfo.EquipmentTransportMixRate;
            }
        }
        #endregion        

        #region 获取所有预算工程量
        /// <summary>
        /// 获得工程所有定额
        /// </summary>
        public List<QuantityBaseEntity> GetAllQuantity()
        {
            // The six tables are walked one after another, and their lists are joined without
            // removing duplicates.
            List<QuantityBaseEntity> allQuantityList = new List<QuantityBaseEntity>();
            allQuantityList.AddRange(m_buildQuantityTable.GetEnumerator());
            allQuantityList.AddRange(m_installQuantityTable.GetEnumerator());
            allQuantityList.AddRange(m_backoutQuantityTable.GetEnumerator());
            allQuantityList.AddRange(m_mainQuantityTable.GetEnumerator());
            allQuantityList.AddRange(m_overheadLinesQuantityTable.GetEnumerator());
            allQuantityList.AddRange(m_cablesQuantityTable.GetEnumerator());
            // Only the combination nodes themselves are taken from the combination table, because
            // its leaves are the same objects already listed from the build, install and backout
            // tables.
            allQuantityList.AddRange(m_combinationQuantityTable.GetEnumerator().Where(p => p.TypeID == QuantityType.COMBINATION));
            return allQuantityList.FindAll(p =>
            {
                // This excludes structure nodes such as None, Catalog and ItemBill, so that only
                // actual quantities, bills among them, are returned.
                return p.TypeID != QuantityType.UNKNOW_TYPE
                    && p.TypeID != QuantityType.CATALOG
                    && p.TypeID != QuantityType.ITEMBILL;
            });
        }

        /// <summary>
        /// 获得工程所有定额
        /// </summary>
        public List<QuantityBaseEntity> GetAllQuantityWithinCatalog(bool containCombination = false)
        {
            List<QuantityBaseEntity> allQuantityList = new List<QuantityBaseEntity>();
            allQuantityList.AddRange(m_buildQuantityTable.GetEnumerator());
            allQuantityList.AddRange(m_installQuantityTable.GetEnumerator());
            allQuantityList.AddRange(m_backoutQuantityTable.GetEnumerator());
            allQuantityList.AddRange(m_mainQuantityTable.GetEnumerator());
            allQuantityList.AddRange(m_overheadLinesQuantityTable.GetEnumerator());
            allQuantityList.AddRange(m_cablesQuantityTable.GetEnumerator());
            // Combination nodes are added only when asked for. Otherwise the result covers just
            // the six tables, catalogs included.
            if (containCombination)
            {
                allQuantityList.AddRange(m_combinationQuantityTable.GetEnumerator().Where(p => p.TypeID == QuantityType.COMBINATION));
            }
           
            return allQuantityList.FindAll(p =>
            {
                // Unlike GetAllQuantity, this keeps catalog nodes.
                return p.TypeID != QuantityType.UNKNOW_TYPE
                    && p.TypeID != QuantityType.ITEMBILL;
            });
        }

        /// <summary>
        /// 获得指定的指数的综合分项
        /// </summary>
        public List<CombinationEntity> GetAllModuleCombination(string moduleId)
        {
            // Any exception, for example when the combination table has no children, is logged and
            // returned as null. Callers must therefore handle null as well as an empty list.
            try
            {
                List<CombinationEntity> comQtyList = new List<CombinationEntity>();
                foreach (QuantityBaseEntity item in CombinationQuantityTable.Children[0].Children)
                {
                    // Only direct children of the first fixed node are checked, by exact
                    // LibCombinationID.
                    if (item.TypeID == QuantityType.COMBINATION && (item as CombinationEntity).LibCombinationID == moduleId)
                    {
                        comQtyList.Add(item as CombinationEntity);
                    }
                }

                return comQtyList;
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
                return null;
            }
        }

        /// <summary>
        /// 根据指定的Guid找工程加载的初始指数数据
        /// </summary>
        public ModuleCommonEntity GetLibModuleCommonEntity(string guid)
        {
            // A guid that is not in the dictionary gives null. A null guid makes ContainsKey
            // throw, since Dictionary does not accept null keys.
            if (ModuleCommonEntityDictionary.ContainsKey(guid))
            {
                return ModuleCommonEntityDictionary[guid];
            }
            return null;
        }
        #endregion

        #region 设置、查找工程量编码
        //PW建安工程
        public void SetCatalogItemStatusCode()
        {
            if (BuildQuantityTable != null)
            {
                // GetCatalogByItemStatusCode relies on these two prefixes to pick the table it
                // searches. Codes further down the tree are expected to start with them.
                BuildQuantityTable.SetItemStatusCode("PW1");
            }
            if (InstallQuantityTable != null)
            {
                InstallQuantityTable.SetItemStatusCode("PW2");
            }
        }

        ///<summary>根据定额类型查找表格</summary>
        public CatalogEntity GetCatalogByItemStatusCode(string itemStatusCode)
        {
            // Codes are set on demand when the build table has none, so that the lookups below can
            // find them.
            if (BuildQuantityTable.ItemStatusCode.IsBlank())
            {
                //安全考虑
                SetCatalogItemStatusCode();
            }
            // The blank test comes after the setup step, so even a blank argument can trigger
            // SetCatalogItemStatusCode before null is returned.
            if (itemStatusCode.IsBlank())
            {
                return null;
            }

            // The prefix test ignores case, with the current culture given as null; "PW1" codes
            // are looked up in the build table and "PW2" codes in the install table.
            if (itemStatusCode.StartsWith("PW1", true, null))
            {
                // The prefix test ignores case, but the final match uses string equality, which is
                // ordinal and case-sensitive, so the argument must equal a catalog's
                // ItemStatusCode exactly. The whole build tree is searched and the first matching
                // catalog is returned.
                return BuildQuantityTable.GetEnumerator().FindAll(p => p.TypeID == QuantityType.CATALOG).Find(p => (p as CatalogEntity).ItemStatusCode == itemStatusCode) as CatalogEntity;
            }
            else if (itemStatusCode.StartsWith("PW2", true, null))
            {
                return InstallQuantityTable.GetEnumerator().FindAll(p => p.TypeID == QuantityType.CATALOG).Find(p => (p as CatalogEntity).ItemStatusCode == itemStatusCode) as CatalogEntity;
            }
            // A code with neither prefix gives null without any search.
            return null;
        }

        /// <summary>
        /// 根据指定的定额类型查找表格名称
        /// </summary>
        public string GetCatalogNameByItemStatusCode(string itemStatusCode)
        {
            CatalogEntity catalog = GetCatalogByItemStatusCode(itemStatusCode);
            if (catalog == null)
            {
                // A catalog that is not found gives an empty string instead of null, so the result
                // can be shown or concatenated directly.
                return "";
            }
            return catalog.CatalogName;
        }
        #endregion

        #region 设置其他费用编码
        /// <summary>
        /// 设置其他费用项目编码
        /// </summary>
        public void SetOtherFeeItemStatusCode()
        {
            if (OtherFeeTable == null || OtherFeeTable.FeeEntity == null || OtherFeeTable.FeeEntity.Children == null) return;

            // Only direct children of the fee tree root are visited here, and names are compared
            // exactly.
            foreach (OtherFeeEntity item in OtherFeeTable.FeeEntity.Children)
            {
                // Only the top-level row "其他费用" gets the "PW3" code; every other row has its code
                // cleared.
                if (item.Name == "其他费用")
                {
                    item.SetItemStatusCode("PW3");
                    item.SetOtherFeeCode("", false);
                }
                else
                {
                    item.SetItemStatusCode("");
                    item.SetOtherFeeCode("", true);
                }
            }
        }
        #endregion

        #region 抢修相关
        /// <summary>
        /// 是否为运检的抢修
        /// </summary>
        public bool IsBillRushRepair()
        {
            // All three conditions must hold, and ProjectAttribute must equal "抢修工程" exactly.
            if (BaseInfo.SoftType == SoftType.PROJECT_EDE 
                && BaseInfo.ProjectMode == ProjectMode.BILL 
                && BaseInfo.ProjectPropertyInfo.ProjectAttribute == "抢修工程") 
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否为农网的抢修
        /// </summary>
        public bool IsRationRushRepair()
        {
            // Besides soft type and mode, this depends on the global SoftWareAreaType setting
            // rather than on a property of the project.
            if (BaseInfo.SoftType == SoftType.PROJECT_EDE 
                && BaseInfo.ProjectMode == ProjectMode.RATION 
                && GlobalVariables.SoftWareAreaType == SoftAreaVersion.UNKNOW_AREAR)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否为抢修
        /// </summary>
        public bool IsRushRepair()
        {
            // The bill check runs first. The ration check runs only when the bill check is false.
            return this.IsBillRushRepair() || this.IsRationRushRepair();
        }
        #endregion

        #region 营改增
        /// <summary>
        /// 营改增调整工程
        /// </summary>
        /// <param name="setEnable"></param>
        public void VatAjustProject(bool setEnable)
        {
            // On enable the tax rate is set to 11, otherwise to 3.47; these are the same rates
            // ChangeVatRate writes to tax rows.
            if (setEnable)
            {
                // Only BaseInfo.TaxRate changes here. Fee rows keep their formulas and rates until
                // something else rewrites them.
                this.BaseInfo.TaxRate = 11;
            }
            else
            {
                this.BaseInfo.TaxRate = (decimal)3.47;
            }
        }

        /// <summary>
        /// 调整汇总表营改增费用
        /// </summary>
        /// <param name="feeEntity"></param>
        private void ChangeVatRate(CollectFeeEntity collectFeeRoot, bool isRemove = false)
        {
            // The tree is copied to a list, then every row at any depth is matched by exact name.
            // Rows with any other name are left as they are.
            List<CollectFeeEntity> allChild = collectFeeRoot.GetEnumerator().ToList();
            foreach (CollectFeeEntity item in allChild)
            {
                switch (item.Name)
                {
                    // Each named row gets its own fixed factor, added through AddFormulaRate or
                    // removed through RemoveFormulaRate. Applying the same direction twice
                    // therefore still leaves one factor, or none.
                    case "临时设施费":
                        if (isRemove)
                        {
                            item.Formula = RemoveFormulaRate(item.Formula, "*0.9425");
                            break;
                        }
                        else
                        {
                            item.Formula = AddFormulaRate(item.Formula, "*0.9425");
                            break;
                        }
                    case "安全文明施工费":
                    case "安全文明施工措施费":
                        if (isRemove)
                        {
                            item.Formula = RemoveFormulaRate(item.Formula, "*0.9217");
                            break;
                        }
                        else
                        {
                            item.Formula = AddFormulaRate(item.Formula, "*0.9217");
                            break;
                        }
                    case "施工工具用具使用费":
                        if (isRemove)
                        {
                            item.Formula = RemoveFormulaRate(item.Formula, "*0.9036");
                            break;
                        }
                        else
                        {
                            item.Formula = AddFormulaRate(item.Formula, "*0.9036");
                            break;
                        }
                    case "冬雨季施工增加费":
                        if (isRemove)
                        {
                            item.Formula = RemoveFormulaRate(item.Formula, "*0.9563");
                            break;
                        }
                        else
                        {
                            item.Formula = AddFormulaRate(item.Formula, "*0.9563");
                            break;
                        }
                    case "夜间施工增加费":
                        if (isRemove)
                        {
                            item.Formula = RemoveFormulaRate(item.Formula, "*0.9781");
                            break;
                        }
                        else
                        {
                            item.Formula = AddFormulaRate(item.Formula, "*0.9781");
                            break;
                        }
                    case "特殊地区施工增加费":
                        // This row gets a remark instead of a formula change. GetRemarkString adds
                        // or strips the marker text.
                        item.Remark = GetRemarkString(item.Remark, "营改增系数(高海拔：0.9897，高寒：0.9836，酷热：0.9867)", isRemove);
                        break;
                    case "企业管理费":
                        if (isRemove)
                        {
                            item.Formula = RemoveFormulaRate(item.Formula, "*0.9799");
                            break;
                        }
                        else
                        {
                            item.Formula = AddFormulaRate(item.Formula, "*0.9799");
                            break;
                        }
                    case "税金":
                        // RateFormula is set to "工程税率" in both directions. The rate written
                        // matches the value VatAjustProject writes to BaseInfo.TaxRate for the
                        // same direction.
                        item.RateFormula = "工程税率";
                        if (isRemove)
                        {
                            item.Rate = 3.47m;
                            break;
                        }
                        else
                        {
                            item.Rate = 11;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// 添加调整系数
        /// </summary>
        /// <param name="oldRemark"></param>
        /// <param name="addStr"></param>
        /// <returns></returns>
        private string GetRemarkString(string oldRemark, string addStr, bool isRemove)
        {
            // The marker is removed, with its leading space, before it is appended again, so
            // repeated calls never duplicate it; with isRemove the marker is only removed.
            return oldRemark.Replace(" " + addStr, "").Replace(addStr, "") + (isRemove ? "" : " " + addStr);
        }

        /// <summary>
        /// 添加费用系数
        /// </summary>
        /// <param name="oldRemark"></param>
        /// <param name="addStr"></param>
        /// <returns></returns>
        private string AddFormulaRate(string oldFormula, string strRate)
        {
            // Any existing factor is removed first, so adding twice still gives one factor. The
            // result is normalised through a postfix and infix round trip.
            string trimFormula = RemoveFormulaRate(oldFormula, strRate);
            // For "a+b" and "*0.9425" this builds "(a+b)*0.9425" before the round trip. The
            // parentheses make the factor apply to the whole formula, not only to its last term.
            string tempFormula = "(" + trimFormula + ")" + strRate;
            IList<string> postFormula = FormulaUtil.TranPostfix(tempFormula);
            // The exact text returned is whatever FormulaUtil's infix conversion produces from the
            // postfix list.
            string retFormula = FormulaUtil.TranInfix(postFormula);

            return retFormula;
        }

        /// <summary>
        /// 移除费用系数
        /// </summary>
        /// <param name="oldRemark"></param>
        /// <param name="addStr"></param>
        /// <returns></returns>
        private string RemoveFormulaRate(string oldFormula, string strRate)
        {
            // This is a plain text removal of the factor, followed by the same round trip to
            // normalise the parentheses.
            string retFormula = oldFormula.Replace(strRate, "");
            // For "(a+b)*0.9425" the replacement gives "(a+b)". The round trip then rewrites it in
            // FormulaUtil's form.
            IList<string> postFormula = FormulaUtil.TranPostfix(retFormula);
            string tempFormula = FormulaUtil.TranInfix(postFormula);

            return tempFormula;
        }

        #endregion

        #region 变量相关
        /// <summary>
        /// 获取动态变量
        /// </summary>
        /// <param name="varName"></param>
        /// <returns></returns>
        public decimal GetVariable(string varName)
        {
            // Names are matched exactly, several aliases share a case, and any name not listed
            // goes to GetProjectPara.
            switch (varName)
            {
                case "总费用":
                case "动态投资":
                case "工程总造价":
                case "总费用(元)":
                case "工程动态投资":

                    // New settlement projects add up the comprehensive prices of the three tables
                    // and do not read the total fee table.
                    if (m_baseInfo.IsNewSettlementProject)
                    {
                        // For new settlement projects, all five names in this group give the same
                        // sum, whether dynamic or static investment is asked for.
                        return BuildQuantityTable.ComprehensivePrice + InstallQuantityTable.ComprehensivePrice + BackoutQuantityTable.ComprehensivePrice;
                    }
                    else
                    {
                        // Without a total fee tree every name in this group returns 0.
                        if (TotalFeeTable.FeeEntity == null) return 0;
                        // The indexer looks a row up by name, and the code treats a null result as
                        // a missing row.
                        TotalFeeEntity totalFee = TotalFeeTable.FeeEntity["合计"] ;
                        // 运检项目 合计 为用户修改后的综合单价 供编制说明组件使用
                        if (totalFee == null)
                        {
                            // If there is no "合计" row, the "静态投资" row is used instead.
                            totalFee = TotalFeeTable.FeeEntity["静态投资"];
                        }

                        // 工程动态投资
                        if (varName == "动态投资" || varName == "工程动态投资")
                        {
                            return totalFee != null ? totalFee.TotalPrice : 0;
                        }
                        else // 特殊工程和不特殊工程的计算方式：计费额与投资合计
                        {
                            // For bill rush-repair projects the tender bill part is added to the
                            // total; dynamic investment never includes it.
                            return totalFee != null ? totalFee.TotalPrice + (IsBillRushRepair() ? GetVariable("招标清单部分费用") : 0) : 0;
                        }                       
                    }
                case "招标清单部分费用":
                    // The total cases call this name back through GetVariable. This case does not
                    // call them in turn, so there is no loop.
                    if (IsBillRushRepair())
                    {
                        // Only single fees with a nonblank OrderID count as part of the tender
                        // bill.
                        List<SingleFeeEntity> singleFeeList = GetAllSingleFee().FindAll(p => p.OrderID.IsNotBlank());
                        // FindAll never returns null, and the sum of an empty list is 0.
                        return singleFeeList == null ? 0 : singleFeeList.Sum(p => p.TotalSingleFee);
                    }
                    else
                    {
                        return 0;
                    }
                case "单位造价":
                    if (TotalFeeTable.FeeEntity == null) return 0;
                    TotalFeeEntity result = TotalFeeTable.FeeEntity["静态投资"];
                    if (result != null)
                    {
                        // Only TenkVSkyLineLength, OnekVSkyLineLength and CableLineLength count
                        // toward the divisor; the 400V, 220V and user line lengths do not.
                        decimal dLength = BaseInfo.TenkVSkyLineLength + BaseInfo.OnekVSkyLineLength + BaseInfo.CableLineLength;
                        // Unit cost is the static investment per line length. If the length is
                        // zero, it is per capacity instead, and 0 if both are zero. For 2,000,000
                        // over 10 km this gives 200,000.
                        if (dLength != 0)
                        {
                            return result.TotalPrice / dLength;
                        }
                        else if (BaseInfo.CurrentCapacity != 0)
                        {
                            return result.TotalPrice / BaseInfo.CurrentCapacity;
                        }
                    }
                    return 0;
                case "线路长度":
                    // The sum uses the same three lengths as the unit cost divisor above.
                    decimal dLineLength = BaseInfo.TenkVSkyLineLength + BaseInfo.OnekVSkyLineLength + BaseInfo.CableLineLength;
                    return dLineLength;
                case "线路长度400V":
                    return BaseInfo.FourVSkyLineLength;
                case "线路长度220V":
                    return BaseInfo.TwoTwoVSkyLineLength;
                case "下户线路长度":
                    return BaseInfo.UserLineLength;
                case "户数":
                    return BaseInfo.UserCount;
                case "表数":
                    return BaseInfo.TableCount;
                case "高压电缆长度10kV":
                    return BaseInfo.TenKVCableLineLength;
                case "低压电缆长度1kV":
                    return BaseInfo.OneLowKVCableLineLength;
                case "容量":
                    return BaseInfo.CurrentCapacity;
                case "甲供材料设备费":
                    if (TotalFeeTable.FeeEntity == null) return 0;
                    // The result is the MaterialEquipmentFee of the "合计" row. Unlike the
                    // construction fee below, no fallback row is tried.
                    TotalFeeEntity MaterialFee = TotalFeeTable.FeeEntity["合计"] ;
                    return MaterialFee == null ? 0 : MaterialFee.MaterialEquipmentFee;
                case "设备费不含运杂费":
                    {
                        // These two names go straight to GetProjectPara, which gives the same
                        // result the default branch would.
                        decimal? dPara = GetProjectPara(varName);
                        return dPara ?? 0;
                    }
                case "设备运杂费":
                    {
                        decimal? dPara = GetProjectPara(varName);
                        return dPara ?? 0;
                    }

                case "施工费":
                case "施工费(元)":
                    if (TotalFeeTable.FeeEntity == null) return 0;
                    TotalFeeEntity constructFee = TotalFeeTable.FeeEntity["合计"] ;
                    if (constructFee == null)
                    {
                        // When there is no "合计" row, the "小计2" row supplies the construction fee
                        // instead.
                        constructFee = TotalFeeTable.FeeEntity["小计2"];
                    }
                    return constructFee == null ? 0 : constructFee.ConstructFee;
                case "静态投资":
                case "工程静态投资":
                case "总投资":
                    if (TotalFeeTable.FeeEntity == null) return 0;
                    // All three names read the "静态投资" row. Only "总投资" adds the tender bill part,
                    // and only for bill rush-repair projects.
                    TotalFeeEntity staticFee = TotalFeeTable.FeeEntity["静态投资"];
                    if (varName == "静态投资" || varName == "工程静态投资")
                    {
                        return staticFee == null ? 0 : staticFee.TotalPrice;
                    }
                    else
                    {
                        return staticFee == null ? 0 : staticFee.TotalPrice + (IsBillRushRepair() ? GetVariable("招标清单部分费用") : 0);
                    }
                case "其他费用":
                case "其他费用(元)":
                    if (TotalFeeTable.FeeEntity == null) return 0;
                    // The other fee is the OtherFee column of the "其他费用" row in the total fee
                    // table, not a value from OtherFeeTable.
                    TotalFeeEntity otherFee = TotalFeeTable.FeeEntity["其他费用"] ;
                    return otherFee == null ? 0 : otherFee.OtherFee;
                case "编制年价差":
                    if (TotalFeeTable.FeeEntity == null) return 0;
                    TotalFeeEntity dynamicFee = TotalFeeTable.FeeEntity["价差"] ;
                    return dynamicFee == null ? 0 : dynamicFee.TotalPrice;
                case "建设期贷款利息":
                    if (TotalFeeTable.FeeEntity == null) return 0;
                    TotalFeeEntity partialFee = TotalFeeTable.FeeEntity["利息"] ;
                    return partialFee == null ? 0 : partialFee.TotalPrice;
                case "设计费":
                case "设计费(元)":
                    // The source depends on the soft type: DesignFee.DesignTotalFee for
                    // PROJECT_EDE, DesignFee4ImpMain.TotalPrice otherwise.
                    if (BaseInfo.SoftType == SoftType.PROJECT_EDE)
                    {
                        return DesignFee.DesignTotalFee;
                    }
                    else
                    {
                        return DesignFee4ImpMain.TotalPrice;
                    }
                case "勘察费":
                    // Unlike GetProjectPara's "勘察费", this always reads SurveyFee4ImpMain, whatever
                    // the soft type.
                    return SurveyFee4ImpMain.TotalFee;
                case "结算总造价":
                    return GetProjectTrenderFee();
                case "一笔性费用":
                    // The combination table's single fees are collected by GetChildrenByType, cast
                    // to SingleFeeEntity, and their TotalSingleFee values summed. With none, the
                    // sum is 0.
                    decimal totalPrice = CombinationQuantityTable.GetChildrenByType(QuantityType.SINGLEFEE).Sum(p =>(p as SingleFeeEntity).TotalSingleFee);
                    return totalPrice;
                // Any name not listed here is looked up as a project parameter, and 0 is returned
                // when none is found.
                default:
                    {
                        decimal? dPara = GetProjectPara(varName);
                        return dPara ?? 0;
                    }
            }
        }

        /// <summary>
        /// 计算更新工程
        /// </summary>
        public void CalculateProject()
        {
            try
            {
                // All registered calculations run before description and cover values are read, so
                // those values are current. Any exception is shown and logged, and it does not
                // propagate.
                foreach (ICalculate item in CalcList)
                {
                    // Calculations run in list order. If one throws, the remaining calculations
                    // and the description and cover updates are skipped.
                    item.Calculate();
                }
                // 编制说明
                foreach (MakeDescriptionEntity item in MakeDescriptionList)
                {
                    // Only the "工程动态投资" and "工程静态投资" rows are refreshed. Their Rate holds the
                    // decimal text from ToString, formatted with the current culture.
                    string strName = item.Name;
                    switch (strName)
                    {
                        case "工程动态投资":
                            item.Rate = GetVariable(strName).ToString();
                            break;
                        case "工程静态投资":
                            item.Rate = GetVariable(strName).ToString();
                            break;
                    }
                }
                // 封面
                foreach (CoverEntity item in CoverList)
                {
                    string strName = item.Name;
                    switch (strName)
                    {
                        case "总费用(元)":
                        case "施工费(元)":
                        case "其他费用(元)":

                        case "设计费(元)":
                            // Four cover names share this body through empty case labels, and each
                            // passes its own name to GetVariable.
                            item.Rate = GetVariable(strName).ToString();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is shown first, then the full exception is logged.
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// 获取动态变量
        /// </summary>
        /// <param name="keyWords"></param>
        /// <returns></returns>
        public decimal? getSurFee(params string[] keyWords)
        {
            // For soft types other than PROJECT_EDE the result is 0.
            if (BaseInfo.SoftType == SoftType.PROJECT_EDE)
            {
                if (null == SurveyFeeTable) return 0;

                // A null FeeEntity is not checked and would throw here.
                if (null == SurveyFeeTable.FeeEntity.Children || SurveyFeeTable.FeeEntity.Children.Count <= 0)
                {
                    return 0;
                }

                // Only the children of the first top-level row are searched.
                List<SurveyFeeEntity> children = SurveyFeeTable.FeeEntity.Children[0].Children;
                if (children == null || children.Count <= 0)
                {
                    return 0;
                }

                // Each keyword narrows the rows whose name contains it. When a keyword matches
                // nothing, the list is empty and the sum is 0.
                for (int i = 0; i < keyWords.Length; i++)
                {
                    // FindAll runs at once, so the lambda reads the keyword for the current i. For
                    // "基本" then "勘察费", only rows whose names contain both are kept, and their
                    // TotalPrice values are summed.
                    children = children.FindAll(p => p.Name.IndexOf(keyWords[i]) >= 0);
                    if (children == null || children.Count == 0)
                    {
                        break;
                    }
                }
                if (children == null)
                {
                    return 0;
                }

                return children.Sum(p => p.TotalPrice);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 取工程拆除材料费、拆除设备费
        /// </summary>
        public decimal GetBackoutFee(QuantityType qtyType, string provider)
        {
            // Clones of the last-level backout catalogs are computed as build work in a temporary
            // catalog, so the real tree is not changed.
            List<QuantityBaseEntity> feeList = BackoutQuantityTable.GetEnumerator().FindAll(p => p.TypeID == QuantityType.CATALOG && p.IsLastCatalog() && p.Children != null && p.Children.Count > 0);
            if (feeList == null)
            {
                return 0;
            }
            // The temporary catalog is created directly and is not attached to any table of this
            // project, so calculating it leaves the project's totals as they were.
            CatalogEntity catalog = new CatalogEntity();

            for (int i = 0; i < feeList.Count; i++)
            {
                // Whole last-level catalogs are cloned, bills included, and each clone is marked
                // as build work before it is added.
                QuantityBaseEntity bill = feeList[i].Clone() as QuantityBaseEntity;
                bill.SpecialityType = SpecialityType.BUILD;
                catalog.AddChild(bill, -1);
            }
            // 计算所有分部分项
            catalog.Calculate(this);

            decimal fee = 0;

            // Provider "甲供" selects the A value, and any other provider string, "乙供" included,
            // selects the B value. Quantity types other than MATERIAL and EQUIPMENT return 0.
            if (qtyType == QuantityType.MATERIAL)
            {
                if (provider == "甲供")
                {
                    fee = catalog.MaterialFeeA;
                }
                else
                {
                    fee = catalog.MaterialFeeB;
                }
            }
            else if (qtyType == QuantityType.EQUIPMENT)
            {
                if (provider == "甲供")
                {
                    fee = catalog.EquipmentFeeA;
                }
                else
                {
                    fee = catalog.EquipmentFeeB;
                }
            }

            // The children are cleared so that the temporary catalog keeps no references to the
            // clones.
            catalog.Children.Clear();
            return fee;
        }

        /// <summary>
        /// 取安全文明施工费
        /// </summary>
        public decimal GetSafeFeeTableFee(SpecialityType type, bool isTender = false)
        {
            // A missing table or row gives 0.
            CollectFeeEntity fee = GetSafeCollectFeeEntity(type, isTender);
            if (fee == null)
            {
                return 0;
            }
            return fee.Totalprice;
        }

        /// <summary>
        /// 取安全文明施工费
        /// </summary>
        public CollectFeeEntity GetSafeCollectFeeEntity(SpecialityType type, bool isTender = false)
        {
            FeeTableTemplate<CollectFeeEntity> feeTable = null;
            if (isTender)
            {
                // The first table of the given speciality and tender type is used; if there is
                // none, null is returned.
                feeTable = CollectFeeTable.Values.ToList().Find(p => p.TenderType == TenderType.TENDER_TYPE && p.Type == type);
            }
            else
            {
                // When several tables share the speciality and tender kind, the first one in the
                // dictionary's enumeration order is used.
                feeTable = CollectFeeTable.Values.ToList().Find(p => p.TenderType != TenderType.TENDER_TYPE && p.Type == type);
            }
            if (feeTable == null)
            {
                return null;
            }
            List<CollectFeeEntity> feeList = feeTable.FeeEntity.GetEnumerator();
            // Every row at any depth is searched, and the first row named either "安全文明施工措施费" or
            // "安全文明施工费" is returned.
            CollectFeeEntity fee = feeList.Find(p => p.Name == "安全文明施工措施费" || p.Name == "安全文明施工费");
            return fee;
        }

        /// <summary>
        /// 获取工程建设期贷款利息
        /// </summary>
        public decimal GetAccrual()
        {
            // 一笔性建贷利息
            if (BaseInfo.CreditInfo.AccrualType == "一笔性建贷利息")
            {
                // A lump-sum interest setting overrides the computed value.
                return BaseInfo.CreditInfo.AccrualTotal.ToDecimal();
            }

            decimal baseFee = 0;
            // The base sums TotalPrice and EquipmentFee of the build, install, overhead-line,
            // cable and main tables. Backout work is added below only for PROJECT_IMPMAIN, and
            // then without its equipment fee.
            baseFee = BuildQuantityTable.TotalPrice + BuildQuantityTable.EquipmentFee
                    + InstallQuantityTable.TotalPrice + InstallQuantityTable.EquipmentFee
                    + OverheadLinesQuantityTable.TotalPrice + OverheadLinesQuantityTable.EquipmentFee
                    + CablesQuantityTable.TotalPrice + CablesQuantityTable.EquipmentFee
                    + MainQuantityTable.TotalPrice + MainQuantityTable.EquipmentFee;

            // Price differences are added when the collect fee tables do not already include them.
            if (!BaseInfo.IsCollectFeeContainsDiff)
            {
                baseFee += BuildQuantityTable.RationDiffTaxFee + InstallQuantityTable.RationDiffTaxFee
                         + OverheadLinesQuantityTable.RationDiffTaxFee + CablesQuantityTable.RationDiffTaxFee + MainQuantityTable.RationDiffTaxFee;
            }
            // Backout work counts toward the loan base only for final accounts.
            if (BaseInfo.SoftType == SoftType.PROJECT_IMPMAIN)
            {
                baseFee += BackoutQuantityTable.TotalPrice;
                if (!BaseInfo.IsCollectFeeContainsDiff)
                {
                    baseFee += BackoutQuantityTable.RationDiffTaxFee;
                }
            }
            // The "其他费用" and "特殊项目" rows are found anywhere in the other fee tree, and the first
            // of each adds its Totalprice once.
            if (OtherFeeTable.FeeEntity.GetEnumerator().Find(p => p.Name == "其他费用") != null)
            {
                baseFee += OtherFeeTable.FeeEntity.GetEnumerator().Find(p => p.Name == "其他费用").Totalprice;
            }
            if (OtherFeeTable.FeeEntity.GetEnumerator().Find(p => p.Name == "特殊项目") != null)
            {
                baseFee += OtherFeeTable.FeeEntity.GetEnumerator().Find(p => p.Name == "特殊项目").Totalprice;
            }

            // Interest is half the base times the loan share percent, the loan months over 12, and
            // the annual rate percent. For a base of 1,000,000, share 80, 24 months and 5:
            // 1,000,000*0.8*2*0.05*0.5 = 40,000.
            baseFee = baseFee * BaseInfo.CreditInfo.AccrualRate / 100 * BaseInfo.CreditInfo.AccrualTotalTime.ToDecimal() / 12 * BaseInfo.CreditInfo.AccrualYearRate / 100 * 0.5m;
            return baseFee;
        }

        /// <summary>
        /// 获取工程参数
        /// </summary>
        /// <returns></returns>
        public decimal? GetProjectPara(string para)
        {
            // The build and backout sources are fixed. Only the install source varies with the
            // project.
            CatalogEntity buildTotalQtyTable = BuildQuantityTable;
            CatalogEntity installTotalQtyTable;
            CatalogEntity backoutTotalQtyTable = BackoutQuantityTable;

            // Budget projects always use the install table. Other projects pick the table by
            // project type and subtype, so "安装" names can mean the main, overhead-line or cable
            // table.
            if (BaseInfo.SoftType == SoftType.PROJECT_EDE)
            {
                installTotalQtyTable = InstallQuantityTable;
            }
            else
            {
                if (BaseInfo.ProjectPropertyInfo.ProjectType == ProjectType.MAIN)
                {
                    installTotalQtyTable = MainQuantityTable;
                }
                else if (BaseInfo.ProjectPropertyInfo.SubProjectType == SubProjectType.OVERHEADLINES)
                {
                    installTotalQtyTable = OverheadLinesQuantityTable;
                }
                else if (BaseInfo.ProjectPropertyInfo.SubProjectType == SubProjectType.CABLES)
                {
                    installTotalQtyTable = CablesQuantityTable;
                }
                else
                {
                    installTotalQtyTable = InstallQuantityTable;
                }
            }
            // A name with "[" after its first character means "catalog[fee]", which is a fee of
            // one top-level catalog. A "[" at position 0 is not treated this way.
            if (para.IndexOf('[') > 0)//单独工料机参数
            {
                // A "[" at index 0, or no "[" at all, gives an IndexOf of 0 or less, so such names
                // go through the switch below.
                return GetSingleProjectFee(para);
            }
            else
            {

                // dPara stays null and is returned only by the default case.
                decimal? dPara;
                dPara = null;

                switch (para)
                {
                    case "建安工程费":
                        {
                            // The sum includes the build equipment fee but not the install
                            // equipment fee, which is reported through "设备购置费".
                            return buildTotalQtyTable.TotalPrice + buildTotalQtyTable.EquipmentFee + installTotalQtyTable.TotalPrice;
                        }
                    case "建筑工程费":
                        {
                            return buildTotalQtyTable.TotalPrice + buildTotalQtyTable.EquipmentFee;
                        }
                    // Both names return the same value from the selected install source.
                    case "安装工程费":
                    case "检修工程费":
                        {
                            return installTotalQtyTable.TotalPrice;
                        }
                    case "拆除工程费":
                        {
                            return backoutTotalQtyTable.TotalPrice;
                        }
                    case "建筑甲供材料费":
                        {
                            return buildTotalQtyTable.MaterialFeeA;
                        }
                    case "建筑甲供设备费":
                        {
                            return buildTotalQtyTable.EquipmentFeeA;
                        }
                    case "建筑乙供材料费":
                        {
                            return buildTotalQtyTable.MaterialFeeB;
                        }
                    case "安装甲供材料费":
                        {
                            return installTotalQtyTable.MaterialFeeA;
                        }
                    case "安装甲供设备费":
                        {
                            return installTotalQtyTable.EquipmentFeeA;
                        }
                    case "安装乙供材料费":
                        {
                            return installTotalQtyTable.MaterialFeeB;
                        }
                    case "安装乙供设备费":
                        {
                            return installTotalQtyTable.EquipmentFeeB;
                        }
                    case "设备购置费":
                        {
                            return installTotalQtyTable.EquipmentFee;
                        }
                    case "甲供设备购置费":
                        {
                            return installTotalQtyTable.EquipmentFeeA;
                        }
                    case "乙供设备购置费":
                        {
                            return installTotalQtyTable.EquipmentFeeB;
                        }
                    case "设备费不含运杂费":
                        {
                            // For an EquipmentFee of 100 with A transport 3 and B transport 2,
                            // this gives 95, the equipment fee less "设备运杂费".
                            return installTotalQtyTable.EquipmentFee - installTotalQtyTable.EquipmentTransportMixFeeA - installTotalQtyTable.EquipmentTransportMixFeeB;
                        }
                    case "设备运杂费":
                        {
                            return installTotalQtyTable.EquipmentTransportMixFeeA + installTotalQtyTable.EquipmentTransportMixFeeB;
                        }
                    case "甲供设备运杂费":
                        {
                            return installTotalQtyTable.EquipmentTransportMixFeeA;
                        }
                    case "乙供设备运杂费":
                        {
                            return installTotalQtyTable.EquipmentTransportMixFeeB;
                        }
                    case "主材费":
                        {
                            // The material fees come from build and the selected install table
                            // only. Backout material is not included.
                            return (buildTotalQtyTable.MaterialFee + installTotalQtyTable.MaterialFee);
                        }
                    case "甲供主材费":
                        {
                            return (buildTotalQtyTable.MaterialFeeA + installTotalQtyTable.MaterialFeeA);
                        }
                    case "乙供主材费":
                        {
                            return (buildTotalQtyTable.MaterialFeeB + installTotalQtyTable.MaterialFeeB);
                        }
                    case "甲供主材损耗费":
                        {
                            return (buildTotalQtyTable.MaterialUllageFeeA + installTotalQtyTable.MaterialUllageFeeA);
                        }
                    case "乙供主材损耗费":
                        {
                            return (buildTotalQtyTable.MaterialUllageFeeB + installTotalQtyTable.MaterialUllageFeeB);
                        }
                    case "甲供材料配送费":
                    case "甲供主材配送费":
                        {
                            return buildTotalQtyTable.TranPortFeeA + installTotalQtyTable.TranPortFeeA;
                        }
                    case "甲供材料采保费":
                    case "甲供主材采保费":
                        {
                            return buildTotalQtyTable.MaterialCustodyFeeA + installTotalQtyTable.MaterialCustodyFeeA;
                        }
                    case "建筑材料配送费":
                        {
                            return buildTotalQtyTable.TranPortFee;
                        }
                    case "建筑材料采保费":
                        {
                            return buildTotalQtyTable.MaterialCustodyFee;
                        }
                    case "建筑甲供材料配送费":
                        {
                            return buildTotalQtyTable.TranPortFeeA;
                        }
                    case "建筑甲供材料采保费":
                        {
                            return buildTotalQtyTable.MaterialCustodyFeeA;
                        }
                    case "安装材料配送费":
                        {
                            return installTotalQtyTable.TranPortFee;
                        }
                    case "安装材料采保费":
                        {
                            return installTotalQtyTable.MaterialCustodyFee;
                        }
                    case "安装甲供材料配送费":
                        {
                            return installTotalQtyTable.TranPortFeeA;
                        }
                    case "安装甲供材料采保费":
                        {
                            return installTotalQtyTable.MaterialCustodyFeeA;
                        }
                    case "甲供材料税金":
                        {
                            // The tax applies only to the taxable part of the owner-supplied
                            // material, rounded to the total-price digits. At a 9 percent rate on
                            // 1000 with 200 untaxed, this gives 72.
                            return ((BaseInfo.TaxRate * ((buildTotalQtyTable.MaterialFeeA + installTotalQtyTable.MaterialFeeA) - (buildTotalQtyTable.NoTaxMaterialFee + installTotalQtyTable.NoTaxMaterialFee)) / 100).RoundAs(this.GetTotalPriceDigit()));
                        }
                    // This is the same formula as "甲供材料税金", limited to the build table, and
                    // rounded the same way.
                    case "建筑甲供材料税金":
                        {
                            return ((BaseInfo.TaxRate * ((buildTotalQtyTable.MaterialFeeA) - (buildTotalQtyTable.NoTaxMaterialFee)) / 100).RoundAs(this.GetTotalPriceDigit()));
                        }
                    case "安装甲供材料税金":
                        {
                            return ((BaseInfo.TaxRate * ((installTotalQtyTable.MaterialFeeA) - (installTotalQtyTable.NoTaxMaterialFee)) / 100).RoundAs(this.GetTotalPriceDigit()));
                        }
                    case "建筑不计税主材":
                        {
                            return buildTotalQtyTable.NoTaxMaterialFee;
                        }
                    case "安装不计税主材":
                        {
                            return installTotalQtyTable.NoTaxMaterialFee;
                        }
                    // "建筑不计税甲供主材" returns the same field as "建筑不计税主材", and the install pair below
                    // does the same.
                    case "建筑不计税甲供主材":
                        {
                            return buildTotalQtyTable.NoTaxMaterialFee;
                        }
                    case "安装不计税甲供主材":
                        {
                            return installTotalQtyTable.NoTaxMaterialFee;
                        }   
                    case "建筑不计税乙供主材":
                        {
                            return buildTotalQtyTable.NoTaxMaterialFeeB;
                        }
                    case "安装不计税乙供主材":
                        {
                            return installTotalQtyTable.NoTaxMaterialFeeB;
                        }   
                    case "工程税率":
                        {
                            return BaseInfo.TaxRate;
                        }
                    case "配件购置费":
                        {
                            return installTotalQtyTable.EquipmentFee + installTotalQtyTable.MaterialFee;
                        }
                    // Only the build and install differences are summed here. Backout differences
                    // are reported under "拆除价差".
                    case "编制年价差":
                        {
                            return buildTotalQtyTable.RationDiffTaxFee + installTotalQtyTable.RationDiffTaxFee;
                        }
                    case "建筑价差":
                        {
                            return buildTotalQtyTable.RationDiffTaxFee;
                        }
                    case "建筑人工价差":
                        {
                            return buildTotalQtyTable.LaborDiffTaxFee;
                        }
                    case "建筑辅材价差":
                        {
                            return buildTotalQtyTable.StuffDiffTaxFee;
                        }
                    case "建筑机械价差":
                        {
                            return buildTotalQtyTable.MachineDiffTaxFee;
                        }
                    case "安装价差":
                    case "检修价差":
                        {
                            return installTotalQtyTable.RationDiffTaxFee;
                        }
                    case "安装人工价差":
                    case "检修人工价差":
                        {
                            return installTotalQtyTable.LaborDiffTaxFee;
                        }
                    case "安装辅材价差":
                    case "检修辅材价差":
                        {
                            return installTotalQtyTable.StuffDiffTaxFee;
                        }
                    case "安装机械价差":
                    case "检修机械价差":
                        {
                            return installTotalQtyTable.MachineDiffTaxFee;
                        }
                    case "拆除价差":
                        {
                            return backoutTotalQtyTable.RationDiffTaxFee;
                        }
                    case "拆除人工价差":
                        {
                            return backoutTotalQtyTable.LaborDiffTaxFee;
                        }
                    case "拆除辅材价差":
                        {
                            return backoutTotalQtyTable.StuffDiffTaxFee;
                        }
                    case "拆除机械价差":
                        {
                            return backoutTotalQtyTable.MachineDiffTaxFee;
                        }
                    // GetAccrual returns the lump sum from CreditInfo when the accrual type says
                    // so, and the computed interest otherwise.
                    case "建贷利息":
                        {
                            return GetAccrual();
                        }
                    case "设计费":
                        {
                            if (BaseInfo.SoftType == SoftType.PROJECT_EDE)
                            {
                                return DesignFee.DesignTotalFee;
                            }
                            return DesignFee4ImpMain.TotalPrice;
                        }
                    // For projects other than PROJECT_EDE, the ratio and base names map onto
                    // DesignFee4ImpMain's Rate and BasePrice, and both base-name groups give the
                    // same BasePrice.
                    case "设计费费率":
                        {
                            if (BaseInfo.SoftType == SoftType.PROJECT_EDE)
                            {
                                return DesignFee.DesignRatio;
                            }
                            return DesignFee4ImpMain.Rate;
                        }
                    case "设计费费率计费额":
                    case "设计费费率计费额合计":
                        {
                            if (BaseInfo.SoftType == SoftType.PROJECT_EDE)
                            {
                                return DesignFee.TotalRatioFee;
                            }
                            return DesignFee4ImpMain.BasePrice;
                        }
                    case "设计费计费额":
                    case "设计费计费额合计":
                        {
                            if (BaseInfo.SoftType == SoftType.PROJECT_EDE)
                            {
                                return DesignFee.TotalDesignFee;
                            }
                            return DesignFee4ImpMain.BasePrice;
                        }
                    case "设计费调整系数":
                        {
                            if (BaseInfo.SoftType == SoftType.PROJECT_EDE)
                            {
                                return DesignFee.DesignRatioModulus;
                            }
                            // Projects other than PROJECT_EDE have no adjustment factor here, so 1
                            // is returned and a multiplication by it changes nothing.
                            return 1;
                        }
                    case "勘察费":
                        {
                            if (BaseInfo.SoftType == SoftType.PROJECT_EDE)
                            {
                                if (null == SurveyFeeTable)
                                    return 0;
                                // The PROJECT_EDE branch returns the root total of the survey fee
                                // table, or 0 when the table is null.
                                return SurveyFeeTable.FeeEntity.TotalPrice;
                            }
                            else
                            {
                                //变电站
                                return SurveyFee4ImpMain.TotalFee;
                            }
                        }
                    case "基本勘察费":
                        // The three survey parts use getSurFee's keyword filter on rows under the
                        // first top-level survey row.
                        return getSurFee("基本", "勘察费");
                    case "物探费":
                        return getSurFee("物探费");
                    case "钻探费":
                        return getSurFee("钻探费");
                    case "超运距费用":
                        return LongDistanceFee;
                    case "本期容量":
                        return BaseInfo.CurrentCapacity;
                    case "架空线长度10kV":
                        return BaseInfo.TenkVSkyLineLength;
                    case "架空线长度1kV":
                        return BaseInfo.OnekVSkyLineLength;
                    case "电缆长度":
                        return BaseInfo.CableLineLength;
                    // The first row named "特殊项目" at any depth of the other fee tree supplies the
                    // value, and 0 is returned without it.
                    case "特殊项目费":
                        {
                            if (OtherFeeTable.FeeEntity.GetEnumerator().Find(p => p.Name == "特殊项目") != null)
                            {
                                return OtherFeeTable.FeeEntity.GetEnumerator().Find(p => p.Name == "特殊项目").Totalprice;
                            }
                            else
                            {
                                return 0;
                            }
                        }
                    case "甲供电缆费":
                        // The result is the same as "不计税材料": the untaxed material of build, the
                        // selected install table and backout.
                        return buildTotalQtyTable.NoTaxMaterialFee + installTotalQtyTable.NoTaxMaterialFee + backoutTotalQtyTable.NoTaxMaterialFee;

                    case "不计税材料":
                    case "不计税甲供材料":
                        return buildTotalQtyTable.NoTaxMaterialFee + installTotalQtyTable.NoTaxMaterialFee + backoutTotalQtyTable.NoTaxMaterialFee;

                    case "不计税乙供材料":
                        return buildTotalQtyTable.NoTaxMaterialFeeB + installTotalQtyTable.NoTaxMaterialFeeB + backoutTotalQtyTable.NoTaxMaterialFeeB;

                    case "甲供电缆费税金":
                        // This name is always 0.
                        return 0;
                    case "零星项目费":
                        {
                            if (SporadicItemTable != null)
                            {
                                return SporadicItemTable.FeeEntity.TotalPrice;
                            }
                            else
                            {
                                return 0;
                            }
                        }
                    case "特殊项目试验费":
                        {
                            if (SpecialFeeTable != null)
                            {
                                return SpecialFeeTable.FeeEntity.TotalPrice;
                            }
                            else
                            {
                                return 0;
                            }
                        }
                    case "工程量清单合价":
                        // The sum covers the comprehensive prices of build, the selected install
                        // table and backout. ItemBillTable is reported separately.
                        return buildTotalQtyTable.ComprehensivePrice + installTotalQtyTable.ComprehensivePrice + backoutTotalQtyTable.ComprehensivePrice;
                    case "其他项目清单合价":
                        return ItemBillTable.ComprehensivePrice;
                    case "工程总税金":
                        {
                            decimal parad = 0;
                            // Only tender tables count, and from each only the first "税金" row at
                            // any depth.
                            var feeTableList = CollectFeeTable.Values.Where(p => p.TenderType == TenderType.TENDER_TYPE);
                            foreach (var item in feeTableList)
                            {
                                CollectFeeEntity row = item.FeeEntity.GetEnumerator().Find(p => p.Name == "税金");
                                if (row != null)
                                {
                                    parad += row.Totalprice;
                                }
                            }
                            return parad;
                        }
                    case "一笔性费用":
                        // This is the same computation as GetVariable's "一笔性费用".
                        decimal totalPrice = CombinationQuantityTable.GetChildrenByType(QuantityType.SINGLEFEE).Sum(p => (p as SingleFeeEntity).TotalSingleFee);
                        return totalPrice;
                    case "建筑清单外独立费":
                        decimal dBuildFee = GetProjectSinglefee(SpecialityType.BUILD);
                        return dBuildFee;
                    case "安装清单外独立费":
                        decimal dInstallFee = GetProjectSinglefee(SpecialityType.INSTALL);
                        return dInstallFee;
                    case "拆除清单外独立费":
                        decimal dBackoutFee = GetProjectSinglefee(SpecialityType.BACKOUT);
                        return dBackoutFee;
                    case "清单外独立费":
                        // The result is the sum of the catalog-level single fees of the build,
                        // install and backout tables.
                        decimal FullFee = GetProjectSinglefee(SpecialityType.BUILD) + GetProjectSinglefee(SpecialityType.INSTALL) + GetProjectSinglefee(SpecialityType.BACKOUT);
                        return FullFee;

                    case "定额人工":
                        // Labour, material and machine totals add the build, selected install and
                        // backout tables.
                        decimal laborFee = buildTotalQtyTable.LaborFee + installTotalQtyTable.LaborFee + backoutTotalQtyTable.LaborFee;
                        return laborFee;
                    case "定额材料":
                        decimal stuffFee = buildTotalQtyTable.StuffFee + installTotalQtyTable.StuffFee + backoutTotalQtyTable.StuffFee;
                        return stuffFee;
                    case "定额机械":
                        decimal machineFee = buildTotalQtyTable.MachineFee + installTotalQtyTable.MachineFee + backoutTotalQtyTable.MachineFee;
                        return machineFee;
                    case "主材卸车保管费":
                        // Only build and install are summed here, both for material and for
                        // equipment safekeeping.
                        decimal materialFee = buildTotalQtyTable.MaterialSafekeepingFee + installTotalQtyTable.MaterialSafekeepingFee;
                        return materialFee;
                    case "建筑主材卸车保管费":
                        decimal buildMaterialFee = buildTotalQtyTable.MaterialSafekeepingFee;
                        return buildMaterialFee;
                    case "安装主材卸车保管费":
                        decimal installMaterialFee = installTotalQtyTable.MaterialSafekeepingFee;
                        return installMaterialFee;
                    case "设备卸车保管费":
                        decimal equipmentFee = buildTotalQtyTable.EquipmentSafekeepingFee + installTotalQtyTable.EquipmentSafekeepingFee;
                        return equipmentFee;
                    case "建筑设备卸车保管费":
                        decimal buildEquipmentFee = buildTotalQtyTable.EquipmentSafekeepingFee;
                        return buildEquipmentFee;
                    case "安装设备卸车保管费":
                        decimal installEquipmentFee = installTotalQtyTable.EquipmentSafekeepingFee;
                        return installEquipmentFee;
                    case "安装安全文明施工措施费":
                        // Both names use the non-tender collect table of their speciality.
                        return GetSafeFeeTableFee(SpecialityType.INSTALL);
                    case "建筑安全文明施工措施费":
                        return GetSafeFeeTableFee(SpecialityType.BUILD);
                    case "招标清单部分费用":
                        // This calls back into GetVariable, whose case for this name does not call
                        // GetProjectPara, so the two methods do not loop.
                        return GetVariable("招标清单部分费用");
                    case "拆除甲供材料费":
                        // The four backout names price clones of the backout catalogs through
                        // GetBackoutFee, split by quantity type and provider.
                        return GetBackoutFee(QuantityType.MATERIAL, "甲供");
                    case "拆除甲供设备费":
                        return GetBackoutFee(QuantityType.EQUIPMENT, "甲供");
                    case "拆除乙供材料费":
                        return GetBackoutFee(QuantityType.MATERIAL, "乙供");
                    case "拆除乙供设备费":
                        return GetBackoutFee(QuantityType.EQUIPMENT, "乙供");
                    default:
                        // An unknown name returns null, so that the caller can tell a missing
                        // parameter from a zero one.
                        return dPara;
                }
            }
        }

        /// <summary>
        /// 某工料机明细类型费用
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        public decimal? GetSingleProjectFee(string para)
        {
            CatalogEntity buildTotalQtyTable = BuildQuantityTable;
            CatalogEntity installTotalQtyTable;
            CatalogEntity backoutTotalQtyTable = BackoutQuantityTable;
            // The name is split on both brackets, so "X[建筑工程费]" gives X and the fee kind; without
            // a closing bracket, index 1 must still exist.
            string[] strFeePara = para.Split("[]".ToCharArray());
            if (BaseInfo.SoftType == SoftType.PROJECT_EDE)
            {
                installTotalQtyTable = InstallQuantityTable;
            }
            else
            {
                if (BaseInfo.ProjectPropertyInfo.ProjectType == ProjectType.MAIN)
                {
                    installTotalQtyTable = MainQuantityTable;
                }
                else if (BaseInfo.ProjectPropertyInfo.SubProjectType == SubProjectType.OVERHEADLINES)
                {
                    installTotalQtyTable = OverheadLinesQuantityTable;
                }
                else if (BaseInfo.ProjectPropertyInfo.SubProjectType == SubProjectType.CABLES)
                {
                    installTotalQtyTable = CablesQuantityTable;
                }
                else
                {
                    installTotalQtyTable = InstallQuantityTable;
                }
            }
            // For "X[设备购置费]" the split gives "X", "设备购置费" and a trailing empty part. The second
            // part picks the fee, and the first names the top-level catalog.
            switch (strFeePara[1])
            {
                case "建筑工程费":
                    {
                        // Only direct children of the table are matched, by exact name, and a
                        // missing catalog gives null.
                        CatalogEntity singleProjectFee = buildTotalQtyTable.Children.Find(p => p.Name == strFeePara[0]) as CatalogEntity;
                        if (singleProjectFee != null)
                            return singleProjectFee.TotalPrice + singleProjectFee.EquipmentFee;
                        else return null;
                    }
                case "安装工程费":
                case "检修工程费":
                    {
                        // The install source is chosen by the same rules as in GetProjectPara.
                        CatalogEntity singleProjectFee = installTotalQtyTable.Children.Find(p => p.Name == strFeePara[0]) as CatalogEntity;
                        if (singleProjectFee != null)
                            return singleProjectFee.TotalPrice;
                        else return null;
                    }
                case "设备购置费":
                    {
                        CatalogEntity singleProjectFee = installTotalQtyTable.Children.Find(p => p.Name == strFeePara[0]) as CatalogEntity;
                        if (singleProjectFee != null)
                            return singleProjectFee.EquipmentFee;
                        else return null;
                    }
                case "配件购置费":
                    {
                        CatalogEntity singleProjectFee = installTotalQtyTable.Children.Find(p => p.Name == strFeePara[0]) as CatalogEntity;
                        if (singleProjectFee != null)
                            return singleProjectFee.EquipmentFee + singleProjectFee.MaterialFee;
                        else return null;
                    }
                case "拆除工程费":
                    {
                        CatalogEntity singleProjectFee = backoutTotalQtyTable.Children.Find(p => p.Name == strFeePara[0]) as CatalogEntity;
                        if (singleProjectFee != null)
                            return singleProjectFee.TotalPrice;
                        else return null;
                    }
                case "甲供设备费":
                    {
                        // The two owner-supplied cases return 0 rather than null when neither
                        // table has the catalog, unlike the other cases.
                        decimal? dFee = 0;
                        CatalogEntity singleProjectFee = installTotalQtyTable.Children.Find(p => p.Name == strFeePara[0]) as CatalogEntity;
                        // Owner-supplied fees add up the same-named catalog from the install and
                        // build tables, and a missing catalog counts as 0.
                        dFee = singleProjectFee == null ? 0 : singleProjectFee.EquipmentFeeA;
                        CatalogEntity buildSingleProjectFee = buildTotalQtyTable.Children.Find(p => p.Name == strFeePara[0]) as CatalogEntity;
                        dFee += buildSingleProjectFee == null ? 0 : buildSingleProjectFee.EquipmentFeeA;

                        return dFee;
                    }
                case "甲供材料费":
                    {
                        decimal? dFee = 0;
                        CatalogEntity singleProjectFee = installTotalQtyTable.Children.Find(p => p.Name == strFeePara[0]) as CatalogEntity;
                        dFee = singleProjectFee == null ? 0 : singleProjectFee.MaterialFeeA;
                        CatalogEntity buildSingleProjectFee = buildTotalQtyTable.Children.Find(p => p.Name == strFeePara[0]) as CatalogEntity;
                        dFee += buildSingleProjectFee == null ? 0 : buildSingleProjectFee.MaterialFeeA;

                        return dFee;
                    }
                case "建筑含税价差":
                    {
                        CatalogEntity singleProjectFee = buildTotalQtyTable.Children.Find(p => p.Name == strFeePara[0]) as CatalogEntity;
                        if (singleProjectFee != null)
                            return singleProjectFee.RationDiffTaxFee;
                        else return null;
                    }
                case "安装含税价差":
                    {
                        CatalogEntity singleProjectFee = installTotalQtyTable.Children.Find(p => p.Name == strFeePara[0]) as CatalogEntity;
                        if (singleProjectFee != null)
                            return singleProjectFee.RationDiffTaxFee;
                        else return null;
                    }
                // An unknown fee kind gives null, so GetProjectPara's callers see it as not found.
                default:
                    return null;
            }
        }

        /// <summary>
        /// 获取工程定额趋势费
        /// </summary>
        public decimal GetProjectTrenderFee()
        {
            FeeTableTemplate<OtherFeeEntity> tempTable = TotalFeeTrenderTable;
            // An empty fee tree gives 0. The tree's root must exist for the count to be read.
            if (tempTable.FeeEntity.Children.Count > 0)
            {
                List<OtherFeeEntity> feeList = tempTable.FeeEntity.GetEnumerator();
                // The search runs backward so the last "合计" row in the tree wins; if there is
                // none, the last top-level row is used.
                for (int i = feeList.Count - 1; i >= 0; i--)
                {
                    OtherFeeEntity fee = feeList[i];
                    if ("合计" == fee.Name)
                    {
                        return fee.Totalprice;
                    }
                }
                // Without any "合计" row, the last top-level row's total is returned.
                return tempTable.FeeEntity.Children[tempTable.FeeEntity.Children.Count - 1].Totalprice;
            }
            return 0;
        }

        /// <summary>
        /// 获取安装/建筑工程费
        /// </summary>
        /// <returns></returns>
        public decimal GetProjectSinglefee(SpecialityType type)
        {
            CatalogEntity feeTable;
            IEnumerable<SingleFeeEntity> singleFeeList;
            if (type == SpecialityType.INSTALL)
            {
                feeTable = InstallQuantityTable;
            }
            else if (type == SpecialityType.BUILD)
            {
                feeTable = BuildQuantityTable;
            }
            else if (type == SpecialityType.BACKOUT)
            {
                feeTable = BackoutQuantityTable;
            }
            else
            {
                // An unsupported speciality uses an empty catalog, so the result is 0.
                feeTable = new CatalogEntity();
            }
            // Only single fees placed directly under a catalog count; fees nested under bills are
            // left out.
            singleFeeList = feeTable.GetEnumerator().Where(c => c.TypeID == QuantityType.SINGLEFEE && c.Parent != null && c.Parent.TypeID == QuantityType.CATALOG).Select(p => p as SingleFeeEntity);
            // Single fees inside bills are not summed, and an empty selection gives 0.
            return singleFeeList.Sum(p => p.TotalSingleFee);
        }

        /// <summary>
        /// 安全文明施工费分配到工料机
        /// </summary>
        public void SetSafeFeeValue(decimal totalSafeFee, SpecialityType type)
        {
            // GetAllBill with its default argument walks the six quantity tables. Each bill is
            // kept when its last catalog parent has the given speciality.
            List<BillEntity> billList = GetAllBill().FindAll(p => p.GetLastCatalogParent().SpecialityType == type);
            if (billList == null || billList.Count == 0) return;

            decimal totalLaborFee = billList.Sum(p => p.LaborFee);

            // A zero labour total would divide by zero, so the fee is not spread at all and the
            // bills keep their previous SafeFee.
            if (totalLaborFee == 0)
            {
                return;
            }

            decimal tempSafeFee = 0;

            //防止计算溢出处理，把溢出的钱放在人工费最大的工料机里面
            BillEntity maxLaborFeeBill = billList[0];
            // Every selected bill's SafeFee is overwritten, including bills with a zero amount.
            for (int i = 0; i < billList.Count; i++)
            {
                // Each bill's share is the total fee times its labour fee over the total labour
                // fee, rounded to the project's total-price digits.
                billList[i].SafeFee = (totalSafeFee * (billList[i].LaborFee / totalLaborFee)).RoundAs(this.GetTotalPriceDigit());
                // The strict less-than keeps the earliest bill when several have the same labour
                // fee.
                if (maxLaborFeeBill.LaborFee < billList[i].LaborFee)
                {
                    maxLaborFeeBill = billList[i];
                }
                // The rounded shares are summed so the remainder can be found. For labour fees 10,
                // 20 and 30 and a total of 50 at two digits, the shares are 8.33, 16.67 and 25.00,
                // which add to 50, so the remainder is 0.
                tempSafeFee += billList[i].SafeFee;
            }
            if (maxLaborFeeBill.Amount != 0)
            {
                // The rounding remainder goes to the bill with the largest labour fee, so the
                // shares add up exactly to totalSafeFee. For 100 split over three equal bills at
                // two digits, the shares are 33.33 each and the largest gets 0.01 more. If that
                // bill's amount is zero, the remainder is dropped.
                maxLaborFeeBill.SafeFee += totalSafeFee - tempSafeFee;
            }
        }

        /// <summary>
        /// 安全文明施工费分配到工料机
        /// </summary>
        public decimal TrySafeFeeValue(decimal totalSafeFee, SpecialityType type)
        {
            // The selection is the same as in SetSafeFeeValue, but no bill is changed. Only the
            // total that would be spread is returned.
            List<BillEntity> billList = GetAllBill().FindAll(p => p.GetLastCatalogParent().SpecialityType == type);
            if (billList == null || billList.Count == 0) return 0;

            decimal totalLaborFee = billList.Sum(p => p.LaborFee);

            if (totalLaborFee == 0)
            {
                return 0;
            }

            decimal tempSafeFee = 0;
            decimal tempSafeFeeInstance = 0;
            decimal maxLaborTempSafeFeeInstance = 0;

            //防止计算溢出处理，把溢出的钱放在人工费最大的工料机里面
            BillEntity maxLaborFeeBill = billList[0];
            for (int i = 0; i < billList.Count; i++)
            {
                // Bills with a zero amount get no share in this trial, unlike SetSafeFeeValue.
                if (billList[i].Amount == 0)
                {
                    tempSafeFeeInstance = 0;
                }
                else
                {
                    tempSafeFeeInstance = (totalSafeFee * (billList[i].LaborFee / totalLaborFee)).RoundAs(this.GetTotalPriceDigit());
                }
                if (maxLaborFeeBill.LaborFee < billList[i].LaborFee)
                {
                    maxLaborFeeBill = billList[i];
                }
                // For labour fees 10 and 30, the first bill with a zero amount, and a total of 40,
                // the shares are 0 and 30, so the sum is 30. The remainder step below brings it to
                // 40, because the larger bill has a nonzero amount.
                tempSafeFee += tempSafeFeeInstance;
            }
            if (maxLaborFeeBill.Amount != 0)
            {
                // This adds the remainder back, which makes the result equal totalSafeFee whenever
                // the largest-labour bill has a nonzero amount. Bills with a zero amount still
                // count toward totalLaborFee here, even though their own share is taken as zero.
                tempSafeFee += totalSafeFee - tempSafeFee;
            }
            // If the bill with the largest labour fee has a zero amount, the value returned is
            // only the sum of the other bills' rounded shares.
            return tempSafeFee;
        }

        #endregion
    }
}
