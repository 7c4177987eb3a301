/*
 * Plain data holder for a project's descriptive and calculation settings. It covers identity and
 * sign-off names with their times, main classification, budget-document details, an access
 * password, a region type, rounding digit counts and several calculation switches. Every value
 * sits behind a get/set property over a private field, with no validation or cross-checks. The
 * constructor gives each field a defined default. Clone makes a memberwise copy, which is complete
 * because every field is a string, enum, int or bool.
 */
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;
using Model.CommonModel;
namespace Model.ProjectModel
{
    /// <summary>
    /// 工程属性
    /// </summary>
    public class PropertyInfoEntity : System.ICloneable
    {
        // 工程位置信息
        private string m_projectCode;
        /// <summary>
        /// These identity and sign-off fields are all free text with an empty default; the setters
        /// store whatever they are given.
        /// </summary>
        private string m_projectName;
        private string m_projectCreatePeople;
        /// <summary>
        /// Times are held as strings, not DateTime, so any format a caller sets is kept exactly and
        /// nothing here parses or compares them.
        /// </summary>
        private string m_projectCreateTime;
        private string m_projectSaveTime;
        private string m_projectEditPeople;
        private string m_projectEditTime;
        private string m_projectCheckPeople;
        private string m_projectCheckTime;
        private string m_projectAssessor;
        private string m_projectAssessTime;
        private string m_projectCharger;
        private string m_chargerAssessTime;
        private string m_projectContact;
        private string m_contactAssessTime;

        // 工程主要信息
        private string m_corporation;
        /// <summary>
        /// Classification enums start as UNKNOW_TYPE, so an unset value can be told apart from a
        /// chosen one.
        /// </summary>
        private Base.BaseData.DefineEnum.ProjectType m_projectType;
        private Base.BaseData.DefineEnum.SubProjectType m_subProjectType;
        /// <summary>
        /// Attribute and category are free text, independent of the two enums above; nothing here
        /// keeps them consistent.
        /// </summary>
        private string m_projectAttribute;
        private string m_projectCategory;
        private string m_voltageLevel;
        private string m_projectScale;
        private string m_projectBuildCompany;
        private string m_projectConstuctCompany;
        private string m_projectStakeoutCompany;
        private string m_projectDesignCompany;

        /// <summary>
        /// Budget-document details, all free text defaulting to empty.
        /// </summary>
        private string m_drawingName;
        private string m_designTime;
        private string m_pricingDocument;
        private string m_tenderee;
        private string m_tenderStatutory;
        private string m_tenderAgent;
        private string m_bidder;
        private string m_bidderStatutory;
        private string m_pricingTable;
        private string m_lsmUnitPrice;
        private string m_materialPriceTakeTime;

        /// <summary>
        /// 工程访问密码
        /// </summary>
        private string m_projectPassword;

        /// <summary>
        /// Region type, defaulting to UNKNOW_TYPE like the other enums.
        /// </summary>
        private Base.BaseData.DefineEnum.AreaType m_areaType;

        /// <summary>
        /// The digit counts are plain ints with no range check. The four table counts default to 0,
        /// while the unit-price and labour/machine counts default to 2.
        /// </summary>
        private int m_totalDigit;

        private int m_costDigit;

        private int m_otherDigit;

        private int m_totalBudgetDigit;

        private int m_modulsDigit;

        private int m_unitDigit;

        /// <summary>
        /// The switches are set in the constructor, except m_bIgnoreWhenParentZero, which keeps the
        /// language default of false.
        /// </summary>
        private bool m_bDivideUnit;

        private bool m_bAddParentAmount;

        private bool m_bIgnoreWhenParentZero;

        private bool m_bRefreshEquipmentRate;

        /// <summary>
        /// The only switch that starts switched on.
        /// </summary>
        private bool m_bCalcRealTime;
        #region 工程位置信息
        /// <summary>
        /// 工程编码
        /// </summary>
        public string ProjectCode
        {
            get { return m_projectCode; }
            set { m_projectCode = value; }
        }
        /// <summary>
        /// 工程名称
        /// </summary>
        public string ProjectName
        {
            get { return m_projectName; }
            set { m_projectName = value; }
        }
        /// <summary>
        /// 工程创建人
        /// </summary>
        public string ProjectCreatePeople
        {
            get { return m_projectCreatePeople; }
            set { m_projectCreatePeople = value; }
        }
        /// <summary>
        /// 工程创建时间
        /// </summary>
        public string ProjectCreateTime
        {
            // Free-text creation time; assigning null replaces the empty default with null.
            get { return m_projectCreateTime; }
            set { m_projectCreateTime = value; }
        }

        /// <summary>
        /// 工程保存时间
        /// </summary>
        public string ProjectSaveTime
        {
            // Free-text save time; nothing in this class updates it automatically.
            get { return m_projectSaveTime; }
            set { m_projectSaveTime = value; }
        }

        /// <summary>
        /// 工程编制人
        /// </summary>
        public string ProjectEditPeople
        {
            get { return m_projectEditPeople; }
            set { m_projectEditPeople = value; }
        }

        /// <summary>
        /// 编制时间
        /// </summary>
        public string ProjectEditTime
        {
            get { return m_projectEditTime; }
            set { m_projectEditTime = value; }
        }

        /// <summary>
        /// 工程审核人
        /// </summary>
        public string ProjectCheckPeople
        {
            get { return m_projectCheckPeople; }
            set { m_projectCheckPeople = value; }
        }

        /// <summary>
        /// 审核时间
        /// </summary>
        public string ProjectCheckTime
        {
            get { return m_projectCheckTime; }
            set { m_projectCheckTime = value; }
        }

        /// <summary>
        /// 工程审定人
        /// </summary>
        public string ProjectAssessor
        {
            get { return m_projectAssessor; }
            set { m_projectAssessor = value; }
        }

        /// <summary>
        /// 审定时间
        /// </summary>
        public string ProjectAssessTime
        {
            get { return m_projectAssessTime; }
            set { m_projectAssessTime = value; }
        }

        /// <summary>
        /// 工程负责人
        /// </summary>
        public string ProjectCharger
        {
            get { return m_projectCharger; }
            set { m_projectCharger = value; }
        }

        /// <summary>
        /// 负责人审核时间
        /// </summary>
        public string ChargerAssessTime
        {
            get { return m_chargerAssessTime; }
            set { m_chargerAssessTime = value; }
        }

        /// <summary>
        /// 工程联系人
        /// </summary>
        public string ProjectContact
        {
            get { return m_projectContact; }
            set { m_projectContact = value; }
        }

        /// <summary>
        /// 联系人审核时间
        /// </summary>
        public string ContactAssessTime
        {
            get { return m_contactAssessTime; }
            set { m_contactAssessTime = value; }
        }
        #endregion
        #region 工程主要信息
        /// <summary>
        /// 公司名称
        /// </summary>
        public string Corporation
        {
            get { return m_corporation; }
            set { m_corporation = value; }
        }
        /// <summary>
        /// 工程类型
        /// </summary>
        public Base.BaseData.DefineEnum.ProjectType ProjectType
        {
            // Set independently of SubProjectType; nothing here checks that the two belong
            // together.
            get { return m_projectType; }
            set { m_projectType = value; }
        }
        /// <summary>
        /// 工程分类
        /// </summary>
        public Base.BaseData.DefineEnum.SubProjectType SubProjectType
        {
            // Starts as UNKNOW_TYPE until a caller sets it.
            get { return m_subProjectType; }
            set { m_subProjectType = value; }
        }
        /// <summary>
        /// 工程属性
        /// </summary>
        public string ProjectAttribute
        {
            get { return m_projectAttribute; }
            set { m_projectAttribute = value; }
        }
        /// <summary>
        /// 工程类别
        /// </summary>
        public string ProjectCategory
        {
            get { return m_projectCategory; }
            set { m_projectCategory = value; }
        }

        /// <summary>
        /// 电压等级
        /// </summary>
        public string VoltageLevel
        {
            get { return m_voltageLevel; }
            set { m_voltageLevel = value; }
        }

        /// <summary>
        /// 工程规模
        /// </summary>
        public string ProjectScale
        {
            get { return m_projectScale; }
            set { m_projectScale = value; }
        }

        /// <summary>
        /// 建设单位
        /// </summary>
        public string ProjectBuildCompany
        {
            get { return m_projectBuildCompany; }
            set { m_projectBuildCompany = value; }
        }

        /// <summary>
        /// 施工单位
        /// </summary>
        public string ProjectConstuctCompany
        {
            get { return m_projectConstuctCompany; }
            set { m_projectConstuctCompany = value; }
        }

        /// <summary>
        /// 勘察单位
        /// </summary>
        public string ProjectStakeoutCompany
        {
            get { return m_projectStakeoutCompany; }
            set { m_projectStakeoutCompany = value; }
        }

        /// <summary>
        /// 设计单位
        /// </summary>
        public string ProjectDesignCompany
        {
            get { return m_projectDesignCompany; }
            set { m_projectDesignCompany = value; }
        }
        #endregion
        #region 工程预算信息
        /// <summary>
        /// 图纸名称
        /// </summary>
        public string DrawingName
        {
            get { return m_drawingName; }
            set { m_drawingName = value; }
        }

        /// <summary>
        /// 设计时间
        /// </summary>
        public string DesignTime
        {
            get { return m_designTime; }
            set { m_designTime = value; }
        }

        /// <summary>
        /// 造价文件
        /// </summary>
        public string PricingDocument
        {
            get { return m_pricingDocument; }
            set { m_pricingDocument = value; }
        }

        /// <summary>
        /// 招标人
        /// </summary>
        public string Tenderee
        {
            get { return m_tenderee; }
            set { m_tenderee = value; }
        }

        /// <summary>
        /// 招标法人
        /// </summary>
        public string TenderStatutory
        {
            get { return m_tenderStatutory; }
            set { m_tenderStatutory = value; }
        }

        /// <summary>
        /// 招标代理
        /// </summary>
        public string TenderAgent
        {
            get { return m_tenderAgent; }
            set { m_tenderAgent = value; }
        }

        /// <summary>
        /// 投标人
        /// </summary>
        public string Bidder
        {
            get { return m_bidder; }
            set { m_bidder = value; }
        }

        /// <summary>
        /// 投标法人
        /// </summary>
        public string BidderStatutory
        {
            get { return m_bidderStatutory; }
            set { m_bidderStatutory = value; }
        }


        /// <summary>
        /// 价格表
        /// </summary>
        public string PricingTable
        {
            get { return m_pricingTable; }
            set { m_pricingTable = value; }
        }

        /// <summary>
        /// 人工材料机械单价调整表取定时间
        /// </summary>
        public string LSMUnitPrice
        {
            get { return m_lsmUnitPrice; }
            set { m_lsmUnitPrice = value; }
        }

        /// <summary>
        /// 主材取定时间
        /// </summary>
        public string MaterialPriceTakeTime
        {
            get { return m_materialPriceTakeTime; }
            set { m_materialPriceTakeTime = value; }
        }
        #endregion

        /// <summary>
        /// 工程访问密码
        /// </summary>
        public string ProjectPassword
        {
            // A separate string from the passwords in PasswordEntity; nothing in this class links
            // the two.
            get { return m_projectPassword; }
            set { m_projectPassword = value; }
        }

        /// <summary>
        /// 地域类型
        /// </summary>
        public Base.BaseData.DefineEnum.AreaType AreaType
        {
            // Starts as UNKNOW_TYPE until a caller sets it.
            get { return m_areaType; }
            set { m_areaType = value; }
        }

        /// <summary>
        /// 总价表保留位数
        /// </summary>
        public int TotalPriceDigit
        {
            // Backed by m_totalDigit, so the property and field names differ; the default is 0.
            get { return m_totalDigit; }
            set { m_totalDigit = value; }
        }

        /// <summary>
        /// 直接费表保留位数
        /// </summary>
        public int CostTableDigit
        {
            // Backed by m_costDigit; the default is 0.
            get { return m_costDigit; }
            set { m_costDigit = value; }
        }

        /// <summary>
        /// 其他费用表保留位数
        /// </summary>
        public int OtherFeeTableDigit
        {
            // Backed by m_otherDigit; the default is 0.
            get { return m_otherDigit; }
            set { m_otherDigit = value; }
        }

        /// <summary>
        /// 总预算表保留位数
        /// </summary>
        public int TotalBudgetTableDigit
        {
            // Backed by m_totalBudgetDigit; the default is 0.
            get { return m_totalBudgetDigit; }
            set { m_totalBudgetDigit = value; }
        }

        /// <summary>
        /// 工日/台班
        /// </summary>
        public int ModulsDigit
        {
            // Backed by m_modulsDigit; the default is 2.
            get { return m_modulsDigit; }
            set { m_modulsDigit = value; }
        }

        /// <summary>
        /// 单价的保留位数
        /// </summary>
        public int UnitDigit
        {
            // Backed by m_unitDigit; the default is 2.
            get { return m_unitDigit; }
            set { m_unitDigit = value; }
        }

        /// <summary>
        /// 是否需要除以计量单位的系数
        /// </summary>
        public bool IsDivideUnit
        {
            // Off by default.
            get { return m_bDivideUnit; }
            set { m_bDivideUnit = value; }
        }

        /// <summary>
        /// 预算表分部分项是否汇总父节点数量
        /// </summary>
        public bool IsAddParentAmount
        {
            // Off by default.
            get { return m_bAddParentAmount; }
            set { m_bAddParentAmount = value; }
        }

        /// <summary>
        /// 上级节点的工程量为0，则忽略
        /// </summary>
        public bool IsIgnoreWhenParentZero
        {
            // Off by default because the constructor never assigns it; its field keeps the
            // language default.
            get { return m_bIgnoreWhenParentZero; }
            set { m_bIgnoreWhenParentZero = value; }
        }

        /// <summary>
        /// 刷新台班价格
        /// </summary>
        public bool IsRefreshEquipmentRate
        {
            // Off by default.
            get { return m_bRefreshEquipmentRate; }
            set { m_bRefreshEquipmentRate = value; }
        }

        /// <summary>
        /// 实时计算
        /// </summary>
        public bool IsCalcRealTime
        {
            // On by default, unlike the other switches.
            get { return m_bCalcRealTime; }
            set { m_bCalcRealTime = value; }
        }

        /// <summary>
        /// Assigns every string field string.Empty, so no text property of a new instance returns
        /// null.
        /// </summary>
        public PropertyInfoEntity()
        {
            // 工程位置信息
            m_projectCode = string.Empty;
            m_projectName = string.Empty;
            m_projectCreatePeople = string.Empty;
            m_projectCreateTime = string.Empty;
            m_projectSaveTime = string.Empty;
            m_projectEditPeople = string.Empty;
            m_projectEditTime = string.Empty;
            m_projectCheckPeople = string.Empty;
            m_projectCheckTime = string.Empty;
            m_projectAssessor = string.Empty;
            m_projectAssessTime = string.Empty;
            m_projectCharger = string.Empty;
            m_chargerAssessTime = string.Empty;
            m_projectContact = string.Empty;
            m_contactAssessTime = string.Empty;

            // 工程主要信息
            m_corporation = string.Empty;
            m_voltageLevel = string.Empty;
            m_projectScale = string.Empty;
            m_projectBuildCompany = string.Empty;
            m_projectConstuctCompany = string.Empty;
            m_projectStakeoutCompany = string.Empty;
            m_projectDesignCompany = string.Empty;

            m_drawingName = string.Empty;
            m_designTime = string.Empty;
            m_pricingDocument = string.Empty;
            m_tenderee = string.Empty;
            m_tenderStatutory = string.Empty;
            m_tenderAgent = string.Empty;
            m_bidder = string.Empty;
            m_bidderStatutory = string.Empty;
            m_pricingTable = string.Empty;
            m_lsmUnitPrice = string.Empty;
            m_materialPriceTakeTime = string.Empty;
            // The access password also starts empty.
            m_projectPassword = string.Empty;

            m_projectAttribute = string.Empty;
            m_projectCategory = string.Empty;
            // The three enums start as UNKNOW_TYPE rather than the enums' zero member, so "not
            // chosen" is explicit.
            m_projectType = DefineEnum.ProjectType.UNKNOW_TYPE;
            m_subProjectType = DefineEnum.SubProjectType.UNKNOW_TYPE;
            m_areaType = Base.BaseData.DefineEnum.AreaType.UNKNOW_TYPE;

            // The four table digit counts start at 0.
            m_totalDigit = 0;
            m_costDigit = 0;
            m_otherDigit = 0;
            m_totalBudgetDigit = 0;

            // The unit-price and labour/machine counts start at 2.
            m_unitDigit = 2;
            m_modulsDigit = 2;
            // Three switches start off; m_bIgnoreWhenParentZero is not assigned here and stays
            // false.
            m_bDivideUnit = false;
            m_bAddParentAmount = false;
            m_bRefreshEquipmentRate = false;
            // Real-time calculation is the one switch enabled by default.
            m_bCalcRealTime = true;
        }

        #region ICloneable 成员

        public object Clone()
        {
            // A memberwise copy is enough. Strings are immutable and the other fields are value
            // types, so setting a property on the copy never changes the original.
            PropertyInfoEntity pTest = MemberwiseClone() as PropertyInfoEntity;
            return pTest;
        }
        #endregion
    }
}
