/*
 * Collects cost statistics from one or more ProjectEntity objects into a set of DataTables grouped
 * in one DataSet, for reporting across projects. The constructor builds every table's columns
 * through InitTableHead and registers the tables in m_dsBaseData. Each CollectData call then
 * raises m_projectId and runs the Collect... methods in a fixed order, and each of them appends
 * rows tagged with that id. The equipment, material, LSM, other price, single project cost and
 * specialty tables have preset columns. The fund, tender fund, other fund, project parameter and
 * catalog parameter tables first gain columns from the current project's fee trees or parameter
 * lists, and only then is that project's row filled. CollectTypicalCost can afterwards write
 * typical-cost values into the newest single project cost row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Data;
using Base.BaseData;
using Base.BaseSetting;
using Model.FeeTableModel;
using Model.ProjectModel;
using Business.CalculateFeeTable;
using UI.Project.CommonForm;

namespace Business.StatisticProject
{
    /// <summary>
    /// 收集工程基础数据
    /// </summary>
    public class CollectBaseData
    {
        #region Fileds
        /// <summary>
        /// These getters return the same table instances that the constructor created, so a caller
        /// that holds a table sees rows and columns added by later CollectData calls. The tender
        /// fund table is not in BaseData and is reachable only through ProjectTenderFund.
        /// </summary>
        public DataSet BaseData{ get { return m_dsBaseData; } }
        public DataTable SumEquipment{ get { return m_dtSumEquipment; } }
        public DataTable SumMaterial{ get { return m_dtSumMaterial; } }
        public DataTable SumOtherPrice { get { return m_dtSumOtherPrice; } }
        public DataTable SumSingleProjectCost { get { return m_dtSumSingleProjectCost; } }
        public DataTable SumSubProjectTotalPrice { get { return m_dtSumSubProjectTotalPrice; } }
        public DataTable ProjectFund { get { return m_dtProjectFund; } }
        public DataTable ProjectTenderFund { get { return m_dtProjectTenderFund; } }
        public DataTable ProjectOtherFund { get { return m_dtProjectOtherFund; } }

        public DataTable ProjectParameter { get { return m_dtProjectParameter; } }
        public DataTable CatalogParameter { get { return m_dtCatalogParameter; } }

        public DataTable ProjectLSM { get { return m_dtSumLSM; } }

        /// <summary>
        /// Each field is assigned by its Set... method during construction. After that the tables
        /// only have rows and columns appended, so a table's row count is the running total over
        /// all projects collected so far.
        /// </summary>
        DataSet m_dsBaseData;
        DataTable m_dtSumEquipment; //设备综合表
        DataTable m_dtSumMaterial; //材料综合表
        DataTable m_dtSumOtherPrice; //其他费用综合表
        DataTable m_dtSumSingleProjectCost; //单项工程费用表
        DataTable m_dtSumSubProjectTotalPrice; //专业工程数据表
        DataTable m_dtProjectFund;  //工程计价及费用构成等 
        DataTable m_dtProjectTenderFund;  //招标工程量清单相关
        DataTable m_dtProjectOtherFund;  //工程其他费用
        DataTable m_dtProjectParameter;  //工程变量参数
        DataTable m_dtCatalogParameter;  //工程项目划分参数
        DataTable m_dtSumLSM;

        /// <summary>
        /// Both defaults are overwritten at the start of every CollectData call. They are read only
        /// by GetProjectVariableCodeList, which uses them to choose which parameter columns exist.
        /// </summary>
        private Base.BaseData.DefineEnum.SoftType m_softType = DefineEnum.SoftType.PROJECT_EDE;
        private Base.BaseData.DefineEnum.ProjectType m_projectType = DefineEnum.ProjectType.UNKNOW_TYPE;
        /// <summary>
        /// A public counter. Every row gets it as PROJECT_ID, and the one-row-per-project tables
        /// also use it as ID. Changing it from outside changes the ids written for later projects.
        /// </summary>
        public int m_projectId = 0;
        #endregion

        #region 静态变量
        /// <summary>
        /// A list of 19 display names, read by CollectSumOtherPrice. Entry i is looked up in the
        /// project's other fee tree, and its total is written to the column named by entry i of
        /// OTHER_FUND_FIELD_NAME_ARR.
        /// </summary>
        readonly string[] OTHER_FUND_NAME_ARR = "其他费用,建设场地征用及清理费,土地征用补偿费,余物清理费,施工场地租用费,线路施工赔偿费,项目管理经费,招标费,工程监理费,工程勘察费,工程设计费,施工图预算编制费,设计文件评审费,项目后评价费,技术经济标准编制管理费,工程建设监督检测费,生产准备费,基本预备费,前期费用".Split(',');
        /// <summary>
        /// 19 column names, in the same order as the columns created by SetSumOtherPrice after the
        /// four key columns. For example, entry 0 pairs 其他费用 with OTHER_PRICE.
        /// </summary>
        readonly string[] OTHER_FUND_FIELD_NAME_ARR = "OTHER_PRICE,LAND_ALL_FEE,LAND_ATONE,SILT_CLEAN,PLANT_HIRE,TRACK_ATONE,PROJECT_MANAGE,PUBLIC_BIDDING,PROJECT_SUPERVISE,RECONNAISSANCE,PROJECT_DESIGN,BUDGET_MAKE,PROJECT_REVIEW,PROJECT_EVALUATE,AUTHORIZE_MANAGE,CONSTRUCT_SUPERVISE,PREPARE_FUND,BASE_PREPARE,PRELIMINARY_WORK".Split(',');
        /// <summary>
        /// 15 fee names, read by the catalog form of FillFundInfo. Each is found by exact name in a
        /// calculated fee tree, and three of them have fallback names that are summed instead.
        /// </summary>
        readonly string[] FUND_NAME_ARR = "人工费,消耗性材料费和施工机械使用费,主要材料费,临时设施费,安全文明施工措施费,施工工具用具使用费,冬雨季施工增加费,夜间施工增加费,特殊地区施工增加费,社会保障费,住房公积金,危险作业意外伤害保险费,企业管理费,利润,税金".Split(',');
        /// <summary>
        /// 15 column names matching the fee columns of the specialty table. Entry i receives the
        /// total for FUND_NAME_ARR entry i. For example, entry 1 receives the combined material and
        /// machine figure.
        /// </summary>
        readonly string[] FUND_FIELD_NAME_ARR = "MANPOWER_FUND,MATERIAL_MACHINE_FUND,MATERIAL,TEMPORARY_MEASURE,SECURITY_MEASURE,TOOL_MEASURE,WINTER_MEASURE,NIGHTTIME_MEASURE,CORPS_REGION_MEASURE,SOCIAL_SECURITY_FEE,ACCUMULATION_FEE,SUDDENNESS_FEE,MANAGEMENT_FEE,PROFIT,TAX".Split(',');
        /// <summary>
        /// Maps a column name to other fee names whose totals are folded into that column. It is
        /// used both when columns are created and when values are read, so the two sides stay
        /// consistent.
        /// </summary>
        readonly Dictionary<string, List<string>> m_dicAliais = new Dictionary<string, List<string>>();

        /// <summary>
        /// The two arrays are crossed to make the catalog parameter columns.
        /// FillCatalogParameterInfo splits each column name at the dot and switches on the fee
        /// part, so every CATALOG_FUND_NAME_ARR entry needs a matching case there, or its column
        /// stays 0.
        /// </summary>
        readonly string[] CATALOG_SPEC_NAME_ARR = { "配电", "架空", "电缆", "通信", "工程单项" };
        readonly string[] CATALOG_FUND_NAME_ARR = { "建筑工程费", "安装工程费", "设备购置费", "甲供主材费", "乙供主材费" };
        #endregion

        #region 构造函数
        /// <summary>
        /// The alias map is filled before InitTableHead. The other fund columns and their values
        /// are both resolved through it later, during CollectData.
        /// </summary>
        public CollectBaseData()
        {
            #region 为其他费用表达式 赋值
            // Maps the alias 前期工作费 onto the column 前期费用.
            List<string> aliases = new List<string>();
            aliases.Add("前期工作费");
            m_dicAliais["前期费用"] = aliases;
            #endregion

            // The tables must be created before they are added to the DataSet below. Table names
            // must be unique within the set.
            InitTableHead();
            //添加表
            m_dsBaseData = new DataSet("dbBaseData");
            // DataSet.Tables.Add throws when a table with the same name is already present. This
            // is why only one of the two tables named dblProjectFund is registered. The order of
            // these calls fixes each table's index in BaseData.Tables.
            m_dsBaseData.Tables.Add(m_dtSumEquipment);
            m_dsBaseData.Tables.Add(m_dtSumMaterial);
            m_dsBaseData.Tables.Add(m_dtSumOtherPrice);
            m_dsBaseData.Tables.Add(m_dtSumSingleProjectCost); //工程数据
            m_dsBaseData.Tables.Add(m_dtSumSubProjectTotalPrice);
            m_dsBaseData.Tables.Add(m_dtProjectFund);
            m_dsBaseData.Tables.Add(m_dtProjectOtherFund);
            m_dsBaseData.Tables.Add(m_dtProjectParameter);
            m_dsBaseData.Tables.Add(m_dtSumLSM);
            m_dsBaseData.Tables.Add(m_dtCatalogParameter);

        }
        #endregion

        #region Methods
        /// <summary>
        /// 初始化表头数据
        /// </summary>
        private void InitTableHead()
        {
            // Each Set... method assigns a brand-new DataTable to its field. The order here only
            // has to finish before the constructor adds the tables to the DataSet. Any reordering
            // must keep that.
            SetSumEquipmentColumns();
            SetSumMaterialColumns();
            SetSumLSMColumns();
            SetSumOtherPrice();
            SetSumSingleProjectCost();

            SetSumSubProjectTotalPriceColumns();

            #region 工程计价文件表
            SetProjectFundColumns();
            SetProjectTenderFundColumns();
            #endregion

            SetProjectOtherFundColumns();//工程取费，其中有价差、工程造价等

            SetProjectParameterColumns();
            SetCatalogParameterColumns();

            // Resets the counter so that the first CollectData call gives id 1.
            m_projectId = 0;
        }
        /// <summary>
        /// 设备综合表设置
        /// </summary>
        private void SetSumEquipmentColumns()
        {
            // Equipment rows carry the project code and name as well as PROJECT_ID, so a flat
            // report can be read without joining to another table. The fee columns are decimal and
            // are filled in CollectSumEquipment.
            m_dtSumEquipment = new DataTable("dblSumEquipment");
            m_dtSumEquipment.Columns.Add("PROJECT_ID", typeof(int));
            m_dtSumEquipment.Columns.Add("ID", typeof(int));
            m_dtSumEquipment.Columns.Add("PROJECT_CODE", typeof(string));
            m_dtSumEquipment.Columns.Add("PROJECT_NAME", typeof(string));
            m_dtSumEquipment.Columns.Add("PROVIDER", typeof(string));
            m_dtSumEquipment.Columns.Add("ITEM_CODE", typeof(string));
            m_dtSumEquipment.Columns.Add("ITEM_NAME", typeof(string));
            m_dtSumEquipment.Columns.Add("ITEM_SPEC", typeof(string));
            m_dtSumEquipment.Columns.Add("UNIT", typeof(string));
            m_dtSumEquipment.Columns.Add("AMOUNT", typeof(decimal));
            m_dtSumEquipment.Columns.Add("EQUIPMENT", typeof(decimal));
            m_dtSumEquipment.Columns.Add("EQUIPMENT_TRANSIT_RATE", typeof(decimal));
            m_dtSumEquipment.Columns.Add("EQUIPMENT_TRANSIT", typeof(decimal));
            m_dtSumEquipment.Columns.Add("SafeKeepingFee", typeof(decimal));
            m_dtSumEquipment.Columns.Add("Tenderlevel", typeof(string));
        }
        /// <summary>
        /// 材料综合表设置
        /// </summary>
        private void SetSumMaterialColumns()
        {
            // Material rows have the same key and item columns as equipment, plus weight, picture
            // id, loss rate and three derived fees. Those fees are calculated per row in
            // CollectSumMaterial from project-level percentage rates.
            m_dtSumMaterial = new DataTable("dblSumMaterial");
            m_dtSumMaterial.Columns.Add("PROJECT_ID", typeof(int));
            m_dtSumMaterial.Columns.Add("ID", typeof(int));
            m_dtSumMaterial.Columns.Add("PROJECT_CODE", typeof(string));
            m_dtSumMaterial.Columns.Add("PROJECT_NAME", typeof(string));
            m_dtSumMaterial.Columns.Add("PROVIDER", typeof(string));
            m_dtSumMaterial.Columns.Add("ITEM_CODE", typeof(string));
            m_dtSumMaterial.Columns.Add("ITEM_NAME", typeof(string));
            m_dtSumMaterial.Columns.Add("ITEM_SPEC", typeof(string));
            m_dtSumMaterial.Columns.Add("UNIT", typeof(string));
            m_dtSumMaterial.Columns.Add("AMOUNT", typeof(decimal));
            m_dtSumMaterial.Columns.Add("MATERIAL", typeof(decimal));
            m_dtSumMaterial.Columns.Add("WEIGHT", typeof(decimal));
            m_dtSumMaterial.Columns.Add("PICTURE_ID", typeof(string));
            m_dtSumMaterial.Columns.Add("UllageRate", typeof(decimal));
            m_dtSumMaterial.Columns.Add("TranPortFee", typeof(decimal));
            m_dtSumMaterial.Columns.Add("CalculateCustodyFee", typeof(decimal));
            m_dtSumMaterial.Columns.Add("SafeKeepingFee", typeof(decimal));
            m_dtSumMaterial.Columns.Add("Tenderlevel", typeof(string));
        }
        /// <summary>
        /// 其他费用设置
        /// </summary>
        private void SetSumOtherPrice()
        {
            // The fee columns after the four key columns appear in exactly the order of
            // OTHER_FUND_FIELD_NAME_ARR. CollectSumOtherPrice writes them by those names, so
            // adding a column here without a matching array entry leaves it DBNull.
            m_dtSumOtherPrice = new DataTable("dblSumOtherPrice");
            m_dtSumOtherPrice.Columns.Add("PROJECT_ID", typeof(int));
            m_dtSumOtherPrice.Columns.Add("ID", typeof(int));
            m_dtSumOtherPrice.Columns.Add("PROJECT_CODE", typeof(string));
            m_dtSumOtherPrice.Columns.Add("PROJECT_NAME", typeof(string));
            m_dtSumOtherPrice.Columns.Add("OTHER_PRICE", typeof(decimal));
            m_dtSumOtherPrice.Columns.Add("LAND_ALL_FEE", typeof(decimal));
            m_dtSumOtherPrice.Columns.Add("LAND_ATONE", typeof(decimal));
            m_dtSumOtherPrice.Columns.Add("SILT_CLEAN", typeof(decimal));
            m_dtSumOtherPrice.Columns.Add("PLANT_HIRE", typeof(decimal));
            m_dtSumOtherPrice.Columns.Add("TRACK_ATONE", typeof(decimal));
            m_dtSumOtherPrice.Columns.Add("PROJECT_MANAGE", typeof(decimal));
            m_dtSumOtherPrice.Columns.Add("PUBLIC_BIDDING", typeof(decimal));
            m_dtSumOtherPrice.Columns.Add("PROJECT_SUPERVISE", typeof(decimal));
            m_dtSumOtherPrice.Columns.Add("RECONNAISSANCE", typeof(decimal));
            m_dtSumOtherPrice.Columns.Add("PROJECT_DESIGN", typeof(decimal));
            m_dtSumOtherPrice.Columns.Add("BUDGET_MAKE", typeof(decimal));
            m_dtSumOtherPrice.Columns.Add("PROJECT_REVIEW", typeof(decimal));
            m_dtSumOtherPrice.Columns.Add("PROJECT_EVALUATE", typeof(decimal));
            m_dtSumOtherPrice.Columns.Add("AUTHORIZE_MANAGE", typeof(decimal));
            m_dtSumOtherPrice.Columns.Add("CONSTRUCT_SUPERVISE", typeof(decimal));
            m_dtSumOtherPrice.Columns.Add("PREPARE_FUND", typeof(decimal));
            m_dtSumOtherPrice.Columns.Add("BASE_PREPARE", typeof(decimal));
            m_dtSumOtherPrice.Columns.Add("PRELIMINARY_WORK", typeof(decimal));
        }
        /// <summary>
        /// 单项工程费用设置
        /// </summary>
        private void SetSumSingleProjectCost()
        {
            // Captions are set on this table so that a display grid can show readable headers. The
            // column names remain the keys that CollectSumSingleProjectCost and CollectTypicalCost
            // write to.
            m_dtSumSingleProjectCost = new DataTable("dblSumSingleProjectCost");
            m_dtSumSingleProjectCost.Columns.Add("PROJECT_ID", typeof(int));
            m_dtSumSingleProjectCost.Columns.Add("ID", typeof(int));
            DataColumn col = m_dtSumSingleProjectCost.Columns.Add("PROJECT_CODE", typeof(string)); col.Caption = "工程编号";
            col = m_dtSumSingleProjectCost.Columns.Add("PROJECT_NAME", typeof(string)); col.Caption = "工程名称";
            col = m_dtSumSingleProjectCost.Columns.Add("BUILD_FUND", typeof(decimal)); col.Caption = "建筑工程费";
            col = m_dtSumSingleProjectCost.Columns.Add("BUILD_DIFF_COST", typeof(decimal)); col.Caption = "建筑编制年价差";
            col = m_dtSumSingleProjectCost.Columns.Add("EQUIPMENT_FUND", typeof(decimal)); col.Caption = "设备购置费";
            col = m_dtSumSingleProjectCost.Columns.Add("INSTALL_FUND", typeof(decimal)); col.Caption = "安装工程费";
            col = m_dtSumSingleProjectCost.Columns.Add("INSTALL_DIFF_COST", typeof(decimal)); col.Caption = "安装编制年价差";
            col = m_dtSumSingleProjectCost.Columns.Add("PRICE_ANALYSIS", typeof(decimal)); col.Caption = "编制年价差";
            col = m_dtSumSingleProjectCost.Columns.Add("OTHER_PRICE", typeof(decimal)); col.Caption = "其他费用";
            col = m_dtSumSingleProjectCost.Columns.Add("SPECIAL_ITEMS", typeof(decimal)); col.Caption = "特殊项目";
            col = m_dtSumSingleProjectCost.Columns.Add("STATIC_INVESTMENT", typeof(decimal)); col.Caption = "静态投资";
            col = m_dtSumSingleProjectCost.Columns.Add("LOAN_INTEREST", typeof(decimal)); col.Caption = "贷款利息";
            col = m_dtSumSingleProjectCost.Columns.Add("DYNAMIC_INVESTMENT", typeof(decimal)); col.Caption = "动态投资";
            col = m_dtSumSingleProjectCost.Columns.Add("CONSTRUCT_FUND", typeof(decimal)); col.Caption = "施工费";
            col = m_dtSumSingleProjectCost.Columns.Add("BIDDING_FUND", typeof(decimal)); col.Caption = "投标报价";
            col = m_dtSumSingleProjectCost.Columns.Add("RUSH_REPAIR_BILL_INNER_FUND", typeof(decimal)); col.Caption = "抢修清单内总费用";
            // CONSTRUCTION_SCALE is the one text column here. It holds the multi-line description
            // built by GetConstructionScale.
            col = m_dtSumSingleProjectCost.Columns.Add("CONSTRUCTION_SCALE", typeof(string)); col.Caption = "建设规模";  

            #region 配电专业新增
            // The typical and actual cost columns below stay DBNull until CollectTypicalCost
            // writes the newest row. The 甲供 fee, tax and price difference columns are filled by
            // CollectSumSingleProjectCost.
            DataColumn fieldAdd = null;
            fieldAdd = m_dtSumSingleProjectCost.Columns.Add("EQUIPMENT_FUNDA", typeof(decimal)); fieldAdd.Caption = "甲供设备购置费";
            fieldAdd = m_dtSumSingleProjectCost.Columns.Add("MATERIAL_FUNDA", typeof(decimal)); fieldAdd.Caption = "甲供主材费";
            fieldAdd = m_dtSumSingleProjectCost.Columns.Add("CABLE_FUNDA", typeof(decimal)); fieldAdd.Caption = "甲供电缆费";
            fieldAdd = m_dtSumSingleProjectCost.Columns.Add("MATERIAL_TAX_FUNDA", typeof(decimal)); fieldAdd.Caption = "甲供主材费税金";
            fieldAdd = m_dtSumSingleProjectCost.Columns.Add("CABLE_TAX_FUNDA", typeof(decimal)); fieldAdd.Caption = "甲供电缆税金";

            // These two columns are filled from the 价差 line of the total fee table when that line
            // exists. Otherwise they fall back to the project's own price difference parameters.
            fieldAdd = m_dtSumSingleProjectCost.Columns.Add("TotalFundBuildDiff", typeof(decimal)); fieldAdd.Caption = "总算表.建筑编制年价差";
            fieldAdd = m_dtSumSingleProjectCost.Columns.Add("TotalFundInstallDiff", typeof(decimal)); fieldAdd.Caption = "总算表.安装编制年价差";

            //建筑安装甲供材料费税金
            fieldAdd = m_dtSumSingleProjectCost.Columns.Add("建筑甲供材料税金", typeof(decimal)); fieldAdd.Caption = "工程变量.建筑甲供材料税金";
            fieldAdd = m_dtSumSingleProjectCost.Columns.Add("安装甲供材料税金", typeof(decimal)); fieldAdd.Caption = "工程变量.安装甲供材料税金";

            //配电
            fieldAdd = m_dtSumSingleProjectCost.Columns.Add("配电典型造价", typeof(decimal)); fieldAdd.Caption = "配电站(开关站)工程.典型造价";
            fieldAdd = m_dtSumSingleProjectCost.Columns.Add("配电实际造价", typeof(decimal)); fieldAdd.Caption = "配电站(开关站)工程.实际造价";
            fieldAdd = m_dtSumSingleProjectCost.Columns.Add("配电非标费用", typeof(decimal)); fieldAdd.Caption = "配电站(开关站)工程.非标费用";
            //架空
            fieldAdd = m_dtSumSingleProjectCost.Columns.Add("架空典型造价", typeof(decimal)); fieldAdd.Caption = "架空线路工程.典型造价";
            fieldAdd = m_dtSumSingleProjectCost.Columns.Add("架空实际造价", typeof(decimal)); fieldAdd.Caption = "架空线路工程.实际造价";
            fieldAdd = m_dtSumSingleProjectCost.Columns.Add("架空非标费用", typeof(decimal)); fieldAdd.Caption = "架空线路工程.非标费用";
            //电缆
            fieldAdd = m_dtSumSingleProjectCost.Columns.Add("电缆典型造价", typeof(decimal)); fieldAdd.Caption = "电缆线路工程.典型造价";
            fieldAdd = m_dtSumSingleProjectCost.Columns.Add("电缆实际造价", typeof(decimal)); fieldAdd.Caption = "电缆线路工程.实际造价";
            fieldAdd = m_dtSumSingleProjectCost.Columns.Add("电缆非标费用", typeof(decimal)); fieldAdd.Caption = "电缆线路工程.非标费用";
            //通信
            fieldAdd = m_dtSumSingleProjectCost.Columns.Add("通信典型造价", typeof(decimal)); fieldAdd.Caption = "通信及调度自动化.典型造价";
            fieldAdd = m_dtSumSingleProjectCost.Columns.Add("通信实际造价", typeof(decimal)); fieldAdd.Caption = "通信及调度自动化.实际造价";
            fieldAdd = m_dtSumSingleProjectCost.Columns.Add("通信非标费用", typeof(decimal)); fieldAdd.Caption = "通信及调度自动化.非标费用";
            //单项工程非标
            fieldAdd = m_dtSumSingleProjectCost.Columns.Add("单项非标费用", typeof(decimal)); fieldAdd.Caption = "工程相关单项工程.非标费用";
            #endregion
        }
        /// <summary>
        /// This method is public. Calling it after construction assigns a new table to the field,
        /// and that new table is not the one registered in m_dsBaseData. The same holds for the
        /// other public Set... methods below.
        /// </summary>
        public void SetSumSubProjectTotalPriceColumns()
        {
            // Only the key columns, the project code and name, and SPECIALITY_TYPE sit in front of
            // the fee columns. The fee columns match FUND_FIELD_NAME_ARR one to one, since
            // FillFundInfo both writes and sums them by those names.
            m_dtSumSubProjectTotalPrice = new DataTable("dblSumSubProjectTotalPrice");
            m_dtSumSubProjectTotalPrice.Columns.Add("PROJECT_ID", typeof(int));
            m_dtSumSubProjectTotalPrice.Columns.Add("ID", typeof(int));
            m_dtSumSubProjectTotalPrice.Columns.Add("PROJECT_CODE", typeof(string));
            m_dtSumSubProjectTotalPrice.Columns.Add("PROJECT_NAME", typeof(string));
            m_dtSumSubProjectTotalPrice.Columns.Add("SPECIALITY_TYPE", typeof(string));
            m_dtSumSubProjectTotalPrice.Columns.Add("MANPOWER_FUND", typeof(decimal));
            m_dtSumSubProjectTotalPrice.Columns.Add("MATERIAL_MACHINE_FUND", typeof(decimal));
            m_dtSumSubProjectTotalPrice.Columns.Add("MATERIAL", typeof(decimal));
            m_dtSumSubProjectTotalPrice.Columns.Add("TEMPORARY_MEASURE", typeof(decimal));
            m_dtSumSubProjectTotalPrice.Columns.Add("SECURITY_MEASURE", typeof(decimal));
            m_dtSumSubProjectTotalPrice.Columns.Add("TOOL_MEASURE", typeof(decimal));
            m_dtSumSubProjectTotalPrice.Columns.Add("WINTER_MEASURE", typeof(decimal));
            m_dtSumSubProjectTotalPrice.Columns.Add("NIGHTTIME_MEASURE", typeof(decimal));
            m_dtSumSubProjectTotalPrice.Columns.Add("CORPS_REGION_MEASURE", typeof(decimal));
            m_dtSumSubProjectTotalPrice.Columns.Add("SOCIAL_SECURITY_FEE", typeof(decimal));
            m_dtSumSubProjectTotalPrice.Columns.Add("ACCUMULATION_FEE", typeof(decimal));
            m_dtSumSubProjectTotalPrice.Columns.Add("SUDDENNESS_FEE", typeof(decimal));
            m_dtSumSubProjectTotalPrice.Columns.Add("MANAGEMENT_FEE", typeof(decimal));
            m_dtSumSubProjectTotalPrice.Columns.Add("PROFIT", typeof(decimal));
            m_dtSumSubProjectTotalPrice.Columns.Add("TAX", typeof(decimal));
        }
        public void SetProjectFundColumns()
        {
            // Only the key columns are created here. AddFundStaticCol adds one decimal column for
            // each fee name met in the projects' non-tender collect fee tables.
            m_dtProjectFund = new DataTable("dblProjectFund");
            m_dtProjectFund.Columns.Add("PROJECT_ID", typeof(int));
            m_dtProjectFund.Columns.Add("ID", typeof(int));
        }
        public void SetProjectTenderFundColumns()
        {
            // The table name dblProjectFund is the same as m_dtProjectFund's. This table is not
            // added to m_dsBaseData.
            m_dtProjectTenderFund = new DataTable("dblProjectFund");
            m_dtProjectTenderFund.Columns.Add("PROJECT_ID", typeof(int));
            m_dtProjectTenderFund.Columns.Add("ID", typeof(int));
        }
        public void SetProjectOtherFundColumns()
        {
            // Starts with key columns only. AddOtherFundStaticCol adds a decimal column for each
            // other fee name, after alias mapping.
            m_dtProjectOtherFund = new DataTable("dblProjectOtherFund");
            m_dtProjectOtherFund.Columns.Add("PROJECT_ID", typeof(int));
            m_dtProjectOtherFund.Columns.Add("ID", typeof(int));
        }
        public void SetProjectParameterColumns()
        {
            // Key columns only. GetProjectVariableCodeList adds a column for each leaf parameter
            // of the current soft and project type.
            m_dtProjectParameter = new DataTable("dblProjectParameter");
            m_dtProjectParameter.Columns.Add("PROJECT_ID", typeof(int));
            m_dtProjectParameter.Columns.Add("ID", typeof(int));
        }
        public void SetCatalogParameterColumns()
        {
            // Key columns only. GetCatalogVariableCodeList adds the spec.fund columns when catalog
            // parameters are collected.
            m_dtCatalogParameter = new DataTable("dblCatalogParameter");
            m_dtCatalogParameter.Columns.Add("PROJECT_ID", typeof(int));
            m_dtCatalogParameter.Columns.Add("ID", typeof(int));
        }
        public void SetSumLSMColumns()
        {
            // The LSM table has no project code or name columns, so its rows link to a project
            // only through PROJECT_ID.
            m_dtSumLSM = new DataTable("dblSumLSM");
            m_dtSumLSM.Columns.Add("PROJECT_ID", typeof(int));
            m_dtSumLSM.Columns.Add("ID", typeof(int));
            m_dtSumLSM.Columns.Add("ITEM_CODE", typeof(string));
            m_dtSumLSM.Columns.Add("ITEM_NAME", typeof(string));
            m_dtSumLSM.Columns.Add("UNIT", typeof(string));
            m_dtSumLSM.Columns.Add("AMOUNT", typeof(decimal));
            m_dtSumLSM.Columns.Add("PRICE", typeof(decimal));
        }
        #region ---
        /// <summary>
        /// 设备
        /// </summary>
        private bool CollectSumEquipment(ProjectEntity projectEntity)
        {
            // The equipment list comes from the quantity tables chosen by project type. For
            // example, a MAIN project contributes only MainQuantityTable.
            List<CatalogEntity> Subs = GetSubseList(projectEntity);

            CatalogEntity ce = new CatalogEntity();
            foreach (CatalogEntity cl in Subs)
            {
                // The tables are gathered under one temporary parent so that a single GetEquipment
                // call covers them all. The parent is built fresh on each call.
                ce.AddChild(cl,-1);
            }

            // GetEquipment reads the whole temporary tree. The sort that follows makes the row
            // order independent of how the tables were gathered.
            List<EquipmentEntityLst> els = CommonEditFunction.GetEquipment(ce, false);
            // The comparer sorts ascending by provider, code, name, specification, unit, market
            // price and finally transport rate. Items that tie on all seven keys compare equal,
            // and List.Sort gives no fixed order for equal items.
            els.Sort(new Comparison<EquipmentEntityLst>(SortEquipmentEntityLst));

            // IDs continue after the rows already in the table, so they stay unique across
            // projects. For example, with 10 existing rows the next IDs start at 11.
            int rowIndex = m_dtSumEquipment.Rows.Count;
            int numDigit = ProjectExtend.GetTotalPriceDigit(projectEntity);
            for (int iRow = 0; iRow < els.Count; iRow++)
            {
                DataRow drSumEquipment = m_dtSumEquipment.NewRow();
                // PROJECT_ID ties this row to the project counter of the current CollectData call,
                // while ID numbers rows across every project in the table.
                drSumEquipment.SetField("PROJECT_ID", m_projectId);
                drSumEquipment.SetField("ID", rowIndex + iRow + 1);
                // The project code and name are copied onto every item row. The same values appear
                // on each of this project's rows.
                drSumEquipment.SetField("PROJECT_CODE", projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCode);
                drSumEquipment.SetField("PROJECT_NAME", projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName);
                drSumEquipment.SetField("PROVIDER", els[iRow].Provider);
                drSumEquipment.SetField("ITEM_CODE", els[iRow].Code);
                drSumEquipment.SetField("ITEM_NAME", els[iRow].Name);
                drSumEquipment.SetField("ITEM_SPEC", els[iRow].Specification);
                drSumEquipment.SetField("UNIT", els[iRow].Unit);
                drSumEquipment.SetField("AMOUNT", els[iRow].Amount);
                drSumEquipment.SetField("EQUIPMENT", els[iRow].EquMarketPrice);
                // The rate is stored as it stands. The derived transit fee on the next line
                // divides it by 100 first.
                drSumEquipment.SetField("EQUIPMENT_TRANSIT_RATE", els[iRow].EquipmentTransportMixRate);
                // The rate is a percentage. For example, a total price of 1000 at a rate of 2
                // gives 20.
                drSumEquipment.SetField("EQUIPMENT_TRANSIT", els[iRow].TotalMarketPrice * (els[iRow].EquipmentTransportMixRate / 100));//1-6新增
                // The safekeeping fee applies only to equipment supplied by 甲供 with its flag set;
                // every other item gets 0.
                decimal rate = (els[iRow].Provider == "甲供" && els[iRow].IsSafeKeepingFee == true) ? projectEntity.BaseInfo.EquipmentSafekeepingRate : 0;
                // For example, a 甲供 item with its flag set, a total market price of 2000 and a
                // project rate of 0.5 gets 10. A 乙供 item with the same figures gets 0.
                drSumEquipment.SetField("SafeKeepingFee", els[iRow].TotalMarketPrice * (rate / 100)); //1-6新增
                drSumEquipment.SetField("Tenderlevel", els[iRow].Tenderlevel);

                // Rows are appended in the sorted order, so the ID values also follow that order.
                m_dtSumEquipment.Rows.Add(drSumEquipment);
            }

            return true;
        }
        /// <summary>
        /// 材料
        /// </summary>
        private bool CollectSumMaterial(ProjectEntity projectEntity)
        {
            // Material collection gathers the same quantity tables as CollectSumEquipment, under a
            // fresh temporary parent.
            List<CatalogEntity> Subs = this.GetSubseList(projectEntity);

            CatalogEntity ce = new CatalogEntity();
            foreach(CatalogEntity cl in Subs)
            {
                ce.AddChild(cl,-1);
            }

            List<MaterialEntityLst> mls =
                CommonEditFunction.GetMaterial(ce, false);
            // The material comparer uses provider, code, name, specification, unit, market price
            // and finally weight, all ascending.
            mls.Sort(new Comparison<MaterialEntityLst>(SortMaterialEntityLst));

            int rowIndex = m_dtSumMaterial.Rows.Count;
            // All three project rates are percentages that apply to each item's total market
            // price. The rates are read once for the whole loop.
            decimal cal = projectEntity.BaseInfo.MaterialTransportRate;
            decimal calBaseRate = projectEntity.BaseInfo.MaterialCustodyRate;
            decimal calSafeKeepingRate = projectEntity.BaseInfo.MaterialSafekeepingRate;
            int numDigit = ProjectExtend.GetTotalPriceDigit(projectEntity);
            for (int iRow = 0; iRow < mls.Count; iRow++)
            {
                DataRow drSumMaterial = m_dtSumMaterial.NewRow();
                drSumMaterial.SetField("PROJECT_ID", m_projectId);
                // For example, if the table already holds 7 rows, this project's first material
                // gets ID 8.
                drSumMaterial.SetField("ID", rowIndex + (iRow + 1));
                drSumMaterial.SetField("PROJECT_CODE", projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCode);
                drSumMaterial.SetField("PROJECT_NAME", projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName);
                drSumMaterial.SetField("PROVIDER", mls[iRow].Provider);
                drSumMaterial.SetField("ITEM_CODE", mls[iRow].Code);
                drSumMaterial.SetField("ITEM_NAME", mls[iRow].Name);
                drSumMaterial.SetField("ITEM_SPEC", mls[iRow].Specification);
                drSumMaterial.SetField("UNIT", mls[iRow].Unit);
                drSumMaterial.SetField("AMOUNT", mls[iRow].Amount);
                drSumMaterial.SetField("MATERIAL", mls[iRow].MatMarketPrice);
                drSumMaterial.SetField("WEIGHT", mls[iRow].Weight);
                drSumMaterial.SetField("PICTURE_ID", mls[iRow].PictureID);
                // The loss rate is copied as it stands. Unlike the three fees below, it is not
                // used in any calculation here.
                drSumMaterial.SetField("UllageRate", mls[iRow].UllageRate);
                //运输
                decimal TranPortFee = (mls[iRow].IsTranPort ? cal : 0) * mls[iRow].TotalMarketPrice / 100;
                //保管
                decimal CalculateCustodyFee = (mls[iRow].IsCalculateCustodyFee ? calBaseRate : 0) * mls[iRow].TotalMarketPrice / 100;
                //安全，
                decimal SafeKeepingFee = (mls[iRow].Provider == "甲供" && mls[iRow].IsSafeKeepingFee == true ? calSafeKeepingRate : 0) * mls[iRow].TotalMarketPrice / 100;

                // Worked example: an item with a total market price of 500 and IsTranPort set,
                // under a transport rate of 3, gets 15. If its custody flag is clear, its custody
                // fee is 0 whatever the custody rate.
                drSumMaterial.SetField("TranPortFee", TranPortFee);
                drSumMaterial.SetField("CalculateCustodyFee", CalculateCustodyFee);
                drSumMaterial.SetField("SafeKeepingFee", SafeKeepingFee);
                drSumMaterial.SetField("Tenderlevel", mls[iRow].Tenderlevel);

                m_dtSumMaterial.Rows.Add(drSumMaterial);
            }

            return true;
        }
        /// <summary>
        /// 定型化费用
        /// </summary>
        private bool CollectSumLSM(ProjectEntity projectEntity)
        {
            // LSM rows keep the order returned by GetUnLockedAllLsmData, because no sort is
            // applied here.
            List<LSMEntityLst> lsms = CommonEditFunction.GetUnLockedAllLsmData(projectEntity);

            int rowIndex = m_dtSumLSM.Rows.Count;
            for (int iRow = 0; iRow < lsms.Count; iRow++)
            {
                DataRow drSumMaterial = m_dtSumLSM.NewRow();
                drSumMaterial.SetField("PROJECT_ID", m_projectId);
                drSumMaterial.SetField("ID", rowIndex + (iRow + 1));

                // The indexer assignments store the values the same way SetField does for these
                // columns. Only code, name, unit, amount and market price are kept per item.
                drSumMaterial["ITEM_CODE"] = lsms[iRow].Code;
                drSumMaterial["ITEM_NAME"] = lsms[iRow].Name;
                drSumMaterial["UNIT"] = lsms[iRow].Unit;
                drSumMaterial["AMOUNT"] = lsms[iRow].Amount;
                drSumMaterial["PRICE"] = lsms[iRow].MarketPrice;

                m_dtSumLSM.Rows.Add(drSumMaterial);
            }

            return true;
        }
        /// <summary>
        /// 采集其他费用表数据
        /// </summary>
        /// <param name="projectEntity"></param>
        private bool CollectSumOtherPrice(ProjectEntity projectEntity)
        {
            // A single summary row is added for each project, and its ID equals the project id.
            DataRow dr = m_dtSumOtherPrice.NewRow();
            dr.SetField("PROJECT_ID", m_projectId);
            dr.SetField("ID", m_projectId);
            dr.SetField("PROJECT_CODE", projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCode);
            dr.SetField("PROJECT_NAME", projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName);
            //结果行

            OtherFeeEntity otherFeeRoot = projectEntity.OtherFeeTable.FeeEntity;
            // Names are matched here exactly as stored, without stripping operators. This differs
            // from the other fund table, which matches on stripped names.
            List<OtherFeeEntity> otherFees = otherFeeRoot.GetEnumerator();
            // OTHER_FUND_NAME_ARR and OTHER_FUND_FIELD_NAME_ARR are paired by index and must stay
            // aligned with the columns created in SetSumOtherPrice. A name with no matching fee
            // leaves its column as DBNull rather than 0.
            for (int i = 0; i < OTHER_FUND_NAME_ARR.Length; i++)
            {
                // Find returns the first fee in list order whose name matches. A later fee with
                // the same name is ignored.
                OtherFeeEntity otherFee = otherFees.Find(p => p.Name == OTHER_FUND_NAME_ARR[i]);
                if (otherFee != null)
                {
                    dr.SetField(OTHER_FUND_FIELD_NAME_ARR[i], otherFee.Totalprice);
                }
                else if (OTHER_FUND_NAME_ARR[i] == "前期费用")
                {
                    // The fallback is tried only for 前期费用 when no fee has that exact name. The
                    // first fee named 项目前期工作费 or 前期工作费 in list order supplies the value.
                    otherFee = otherFees.Find(p => p.Name == "项目前期工作费" || p.Name == "前期工作费");
                    if (otherFee != null)
                    {
                        dr.SetField(OTHER_FUND_FIELD_NAME_ARR[i], otherFee.Totalprice);
                    }
                }
            }

            // The row is added even when no name matched, in which case it holds only the key and
            // project columns.
            m_dtSumOtherPrice.Rows.Add(dr);

            return true;
        }
        /// <summary>
        /// 采集单项工程费用
        /// </summary>
        private bool CollectSumSingleProjectCost(ProjectEntity projectEntity)
        {
            //新建行
            DataRow dr = m_dtSumSingleProjectCost.NewRow();

            //取得设备临时数据
            decimal cable, month;
            //取得临时数据从工程变量表中
            cable = projectEntity.GetProjectPara("甲供电缆费") == null ? 0 : projectEntity.GetProjectPara("甲供电缆费").GetValueOrDefault();
            // Each parameter is looked up twice, once for the null test and once for the value. A
            // null result or a parameter with no value both give 0.
            month = projectEntity.GetProjectPara("甲供电缆费税金") == null ? 0 : projectEntity.GetProjectPara("甲供电缆费税金").GetValueOrDefault();

            dr.SetField("PROJECT_ID", m_projectId);
            // ID equals PROJECT_ID here, because this table has one row per project.
            dr.SetField("ID", m_projectId);
            dr.SetField("PROJECT_CODE", projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCode);
            dr.SetField("PROJECT_NAME", projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName);
            // Every GetProjectPara column follows the same rule: an absent or empty parameter
            // becomes 0, never DBNull.
            dr.SetField("BUILD_FUND", projectEntity.GetProjectPara("建筑工程费") == null ? 0 : projectEntity.GetProjectPara("建筑工程费").GetValueOrDefault());
            dr.SetField("BUILD_DIFF_COST", projectEntity.GetProjectPara("建筑价差") == null ? 0 : projectEntity.GetProjectPara("建筑价差").GetValueOrDefault());
            dr.SetField("EQUIPMENT_FUND", projectEntity.GetProjectPara("设备购置费") == null ? 0 : projectEntity.GetProjectPara("设备购置费").GetValueOrDefault());
            dr.SetField("INSTALL_FUND", projectEntity.GetProjectPara("安装工程费") == null ? 0 : projectEntity.GetProjectPara("安装工程费").GetValueOrDefault());
            dr.SetField("INSTALL_DIFF_COST", projectEntity.GetProjectPara("安装价差") == null ? 0 : projectEntity.GetProjectPara("安装价差").GetValueOrDefault());
            dr.SetField("PRICE_ANALYSIS", projectEntity.GetProjectPara("编制年价差") == null ? 0 : projectEntity.GetProjectPara("编制年价差").GetValueOrDefault());
            // These values come from GetVariable rather than GetProjectPara, so they have no null
            // fallback here.
            dr.SetField("OTHER_PRICE", projectEntity.GetVariable("其他费用"));
            dr.SetField("SPECIAL_ITEMS", projectEntity.GetProjectPara("特殊项目费") == null ? 0 : projectEntity.GetProjectPara("特殊项目费").GetValueOrDefault());
            dr.SetField("STATIC_INVESTMENT", projectEntity.GetVariable("静态投资"));
            dr.SetField("LOAN_INTEREST", projectEntity.GetProjectPara("建贷利息") == null ? 0 : projectEntity.GetProjectPara("建贷利息").GetValueOrDefault());
            dr.SetField("DYNAMIC_INVESTMENT", projectEntity.GetVariable("工程动态投资"));
            dr.SetField("CONSTRUCT_FUND", projectEntity.GetVariable("施工费"));
            //建设规模
            dr.SetField("CONSTRUCTION_SCALE", GetConstructionScale(GetConstructionScaleDataTable(projectEntity)));
            //配电专业新增字段
            dr.SetField("EQUIPMENT_FUNDA", projectEntity.GetProjectPara("甲供设备购置费") == null ? 0 : projectEntity.GetProjectPara("甲供设备购置费").GetValueOrDefault());
            dr.SetField("CABLE_FUNDA", cable);
            dr.SetField("MATERIAL_FUNDA", projectEntity.GetProjectPara("甲供主材费") == null ? 0 : projectEntity.GetProjectPara("甲供主材费").GetValueOrDefault());
            dr.SetField("MATERIAL_TAX_FUNDA", projectEntity.GetProjectPara("甲供材料税金") == null ? 0 : projectEntity.GetProjectPara("甲供材料税金").GetValueOrDefault());
            dr.SetField("建筑甲供材料税金", projectEntity.GetProjectPara("建筑甲供材料税金") == null ? 0 : projectEntity.GetProjectPara("建筑甲供材料税金").GetValueOrDefault());
            dr.SetField("安装甲供材料税金", projectEntity.GetProjectPara("安装甲供材料税金") == null ? 0 : projectEntity.GetProjectPara("安装甲供材料税金").GetValueOrDefault());
            dr.SetField("CABLE_TAX_FUNDA", month);
            // The bid price comes from its own project method, not from a named variable or
            // parameter.
            dr.SetField("BIDDING_FUND", projectEntity.GetProjectTrenderFee());
            dr.SetField("RUSH_REPAIR_BILL_INNER_FUND", projectEntity.GetVariable("招标清单部分费用"));
            // When there is no 价差 line in the total fee table, the build and install price
            // differences from the project parameters are used instead. Without a total fee table
            // both columns stay DBNull.
            if (projectEntity.TotalFeeTable != null && projectEntity.TotalFeeTable.FeeEntity != null)
            {
                // The total fee tree is looked up by the line name 价差. A null result selects the
                // parameter fallback below.
                TotalFeeEntity cde = projectEntity.TotalFeeTable.FeeEntity["价差"];
                if (cde == null)
                {
                    
                    dr.SetField("TotalFundBuildDiff", projectEntity.GetProjectPara("建筑价差") == null ? 0 : projectEntity.GetProjectPara("建筑价差").GetValueOrDefault());
                    dr.SetField("TotalFundInstallDiff", projectEntity.GetProjectPara("安装价差") == null ? 0 : projectEntity.GetProjectPara("安装价差").GetValueOrDefault());

                }
                else
                {
                    // When the 价差 line exists, its build and install fees are copied directly,
                    // even if they differ from the 建筑价差 and 安装价差 parameters used for
                    // BUILD_DIFF_COST and INSTALL_DIFF_COST.
                    dr.SetField("TotalFundBuildDiff", cde.BuildProjectFee);
                    dr.SetField("TotalFundInstallDiff", cde.InstallProjectFee);
                }
            }
            m_dtSumSingleProjectCost.Rows.Add(dr); //加入表格

            return true;
        }
        /// <summary>
        /// 采集专业汇总表数据
        /// </summary>
        /// <param name="projectEntity">工程实体</param>
        private bool CollectSumSubProjectTotalPrice(ProjectEntity projectEntity)
        {
            // One row is added per specialty root. For example, a project of UNKNOW_TYPE gives two
            // rows, install and then build, with consecutive IDs after the existing rows.
            List<CatalogEntity> lstCatalogs = GetProjectSubseList(projectEntity);
            int rowIndex = m_dtSumSubProjectTotalPrice.Rows.Count;
            CollectFeeCalculate feeCalculator = new CollectFeeCalculate(projectEntity); //得到取费表

            for(int i = 0; i < lstCatalogs.Count;i++)
            {
                DataRow dr = m_dtSumSubProjectTotalPrice.NewRow();

                CatalogEntity currentCatalog = lstCatalogs[i];
                dr.SetField("PROJECT_ID", m_projectId);
                // IDs continue from the current row count, as in the item tables, so they stay
                // unique across projects.
                dr.SetField("ID", rowIndex + i + 1);
                dr.SetField("PROJECT_CODE", projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCode);
                dr.SetField("PROJECT_NAME", projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName);
                dr.SetField("SPECIALITY_TYPE", currentCatalog.TypeName); //专业类型
                // Each call builds its own fee calculator and sums the fees over that root's
                // pricing nodes.
                FillFundInfo(dr, projectEntity,currentCatalog);

                m_dtSumSubProjectTotalPrice.Rows.Add(dr);
            }

            return true;
        }
        //工程取费
        /// <summary>
        /// 采集工程计价文件数据
        /// </summary>
        /// <param name="projectEntity">工程</param>
        private bool CollectProjectFund(ProjectEntity projectEntity)
        {
            // First, every non-tender template adds its fee names as columns. Only then does the
            // single FillFundInfo call run, so the row holds the union of all those templates' fee
            // lines.
            IDictionary<string, FeeTableTemplate<CollectFeeEntity>> tableCollect = projectEntity.CollectFeeTable;
            foreach (string key in tableCollect.Keys)
            {
                FeeTableTemplate<CollectFeeEntity> template = projectEntity.CollectFeeTable[key];
                // A null template is skipped. The TenderType test sends each template to exactly
                // one of the two fund tables.
                if (template != null && template.TenderType != DefineEnum.TenderType.TENDER_TYPE)
                {
                    AddFundStaticCol(template.FeeEntity);
                }
            }

            FillFundInfo(projectEntity);

            return true;
        }
        /// <summary>
        /// 采集工程计价文件数据
        /// </summary>
        /// <param name="projectEntity">工程</param>
        private bool CollectProjectTenderFund(ProjectEntity projectEntity)
        {
            // This mirrors CollectProjectFund but keeps only templates marked TENDER_TYPE, and it
            // fills the tender table through the tender fee calculation.
            IDictionary<string, FeeTableTemplate<CollectFeeEntity>> tableCollect = projectEntity.CollectFeeTable;
            foreach (string key in tableCollect.Keys)
            {
                FeeTableTemplate<CollectFeeEntity> template = projectEntity.CollectFeeTable[key];
                if (template != null && template.TenderType == DefineEnum.TenderType.TENDER_TYPE)
                {
                    AddTenderFundStaticCol(template.FeeEntity);
                }
            }

            FillFundInfo(projectEntity, true);

            return true;
        }

        private bool CollectProjectOtherFund(ProjectEntity projectEntity)
        {
            FeeTableTemplate<OtherFeeEntity> otherFeeTemplate = projectEntity.OtherFeeTable;
            if (otherFeeTemplate != null)
            {
                // Columns come from the project's other fee tree after alias mapping, so a 前期工作费
                // fee adds no column of its own.
                AddOtherFundStaticCol(otherFeeTemplate.FeeEntity);
            }

            // The fill step reads the other fee tree again and sums aliases into their key
            // columns.
            FillOtherFundInfo(projectEntity);

            return true;
        }
        /// <summary>
        /// 采集工程变量参数
        /// </summary>
        /// <param name="projectEntity">工程</param>
        private bool CollectProjectParameter(ProjectEntity projectEntity)
        {
            // The column list depends on m_softType and m_projectType, which CollectData set for
            // this project just before.
            GetProjectVariableCodeList(m_dtProjectParameter);
            FillProjectParameterInfo(projectEntity);

            return true;
        }
        private bool CollectCatalogParameter(ProjectEntity projectEntity)
        {
            // The catalog columns are the same fixed 25 for every project, so only the first call
            // adds them.
            GetCatalogVariableCodeList(m_dtCatalogParameter);
            FillCatalogParameterInfo(projectEntity);

            return true;
        }
        #endregion
        #region static col
        /// <summary>
        /// 往数据集中添加列
        /// </summary>
        private void AddFundStaticCol(CollectFeeEntity collectFee)
        {
            // The three wrappers only choose the target table. The overload of AddStaticCol is
            // picked by the fee entity type.
            AddStaticCol(m_dtProjectFund, collectFee);
        }
        /// <summary>
        /// 往数据集中添加招标的列
        /// </summary>
        private void AddTenderFundStaticCol(CollectFeeEntity collectFee)
        {
            AddStaticCol(m_dtProjectTenderFund, collectFee);
        }
        /// <summary>
        /// 往数据集中添加列
        /// </summary>
        private void AddOtherFundStaticCol(OtherFeeEntity otherFeeRoot)
        {
            AddStaticCol(m_dtProjectOtherFund, otherFeeRoot);
        }
        /// <summary>
        /// 往文件费表添加列
        /// </summary>
        /// <param name="dtTemp"></param>
        /// <param name="collectFee"></param>
        private void AddStaticCol(DataTable dtTemp, CollectFeeEntity collectFee)
        {
            // Every node of the fee tree, including the root, is considered for a column.
            List<CollectFeeEntity> cfes = collectFee.GetEnumerator();
            foreach (CollectFeeEntity cfe in cfes)
            {
                string colName = FormulaUtil.GetStringWithoutOperate(cfe.Name);
                // Blank names and names that are already columns are skipped. Column names are
                // keyed by the stripped fee name, so two nodes with the same name share one
                // column.
                if (colName.IsNotBlank() && !dtTemp.Columns.Contains(colName))
                {
                    // A root uses its own stripped name. Any other node uses the dotted path of
                    // named ancestors, for example 直接费.人工费 for a node 人工费 under 直接费.
                    string caption = GetFullCaption(cfe);
                    if (cfe.Parent == null)
                    {
                        caption = colName;
                    }
                    else
                    {
                        caption = GetFullCaption(cfe);
                    }
                    // All fee columns are decimal, so FillFundInfo can store the sums directly.
                    DataColumn col = dtTemp.Columns.Add(colName, typeof(decimal));
                    // A caption equal to the name means a root node or one without named
                    // ancestors, so the "取费表." prefix marks it as coming from the fee table.
                    if (caption == colName)
                    {
                        // For example, a root named 人工费 gets the caption 取费表.人工费, while a nested
                        // node keeps its dotted path without the prefix.
                        col.Caption = "取费表." + caption;
                    }
                    else
                    {
                        col.Caption = caption;
                    }
                }
            }
        }
        /// <summary>
        /// 往其他费用表添加列
        /// </summary>
        /// <param name="dtTemp"></param>
        /// <param name="otherFeeRoot"></param>
        private void AddStaticCol(DataTable dtTemp, OtherFeeEntity otherFeeRoot)
        {
            // Unlike the collect fee overload, this one adds no 取费表. prefix, and it skips only an
            // empty name rather than any blank one.
            List<OtherFeeEntity> otherFees = otherFeeRoot.GetEnumerator();
            foreach (OtherFeeEntity otherFee in otherFees)
            {
                string colName = FormulaUtil.GetStringWithoutOperate(otherFee.Name);

                #region 别名 取重构建表
                // A fee whose stripped name is listed as an alias is stored under the alias key.
                // Here a 前期工作费 fee gets the column 前期费用, so both names share one column.
                foreach (string key in m_dicAliais.Keys)
                {
                    List<string> aliases = m_dicAliais[key];
                    foreach (string alias in aliases)
                    {
                        if (alias == colName)
                        {
                            // The key replaces the name before the duplicate check. An aliased fee
                            // therefore adds a column only if the key column does not exist yet.
                            colName = key;
                        }
                    }
                }
                #endregion

                if (colName != string.Empty && !dtTemp.Columns.Contains(colName))
                {
                    string caption = "";
                    if (otherFee.Parent == null)
                    {
                        caption = colName;
                    }
                    else
                    {
                        // The caption uses the fee's own name, not the alias key. For example, a
                        // nested 前期工作费 node yields a column named 前期费用 whose caption ends in
                        // 前期工作费.
                        caption = GetFullCaption(otherFee);
                    }
                    DataColumn col = dtTemp.Columns.Add(colName, typeof(decimal));
                    col.Caption = caption;
                }
            }
        }
        /// <summary>
        /// 得到其他费用节点的标题
        /// </summary>
        /// <param name="otherFee"></param>
        /// <returns></returns>
        private string GetFullCaption(OtherFeeEntity otherFee)
        {
            // Builds the dotted path from the root down to the node, skipping ancestors whose
            // names are blank. For example, A > B > C gives "A.B.C".
            string caption = FormulaUtil.GetStringWithoutOperate(otherFee.Name);
            // The walk climbs until a node has no parent. A tree whose parent links form a cycle
            // would loop forever here.
            OtherFeeEntity otherFeeTemp = otherFee;
            while (otherFeeTemp.Parent != null)
            {
                string parentCaption = FormulaUtil.GetStringWithoutOperate(otherFeeTemp.Parent.Name);
                if (parentCaption.IsNotBlank())
                {
                    caption = parentCaption + "." + caption;
                }
                otherFeeTemp = otherFeeTemp.Parent;
            }
            return caption;
        }
        /// <summary>
        /// 得到收费表节点的标题
        /// </summary>
        /// <param name="collectFee"></param>
        /// <returns></returns>
        private string GetFullCaption(CollectFeeEntity collectFee)
        {
            // This follows the same rules as the other fee overload: names are stripped of
            // operators, and blank-named ancestors are left out of the path.
            string caption = FormulaUtil.GetStringWithoutOperate(collectFee.Name);
            CollectFeeEntity collectFeeTemp = collectFee;
            while (collectFeeTemp.Parent != null)
            {
                string parentCaption = FormulaUtil.GetStringWithoutOperate(collectFeeTemp.Parent.Name);
                if (parentCaption.IsNotBlank())
                {
                    caption = parentCaption + "." + caption;
                }
                collectFeeTemp = collectFeeTemp.Parent;
            }
            return caption;
        }
        /// <summary>
        /// 判断DataTable是否有符合条件的行
        /// </summary>
        /// <param name="dTable">表</param>
        /// <param name="strCaption">列名</param>
        private bool CheckExistsColumn(System.Data.DataTable dTable, string strCaption)
        {
            for (int i = 0; i < dTable.Columns.Count; i++)
            {
                if (dTable.Columns[i].Caption.CompareTo(strCaption) == 0)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        /// <summary>
        /// Appends one project's data to every table. Call it once per project. m_projectId is
        /// raised first, so the first project gets id 1, and rows from several projects build up in
        /// the same tables. Catalog parameters are collected only for the 标底编制软件 soft type.
        /// </summary>
        public bool CollectData(ProjectEntity projectEntity)      //采集投资估算数据（变电）
        {
            // result starts true. It becomes false only if a collector returns false.
            bool result = true;
            // The project id is also used as the ID of every one-row-per-project table, so it has
            // to change before any collector runs.
            m_projectId++;
            // The soft type and project type must be set before CollectProjectParameter, because
            // GetProjectVariableCodeList chooses its parameter list from them.
            m_softType = projectEntity.BaseInfo.SoftType;
            // The project type is read from the property info, while the soft type comes from
            // BaseInfo directly.
            m_projectType = projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType;

            // The && chaining skips every later collector once one returns false. All of these
            // collectors return true.
            result = result && CollectSumEquipment(projectEntity);
            result = result && CollectSumMaterial(projectEntity);
            result = result && CollectSumLSM(projectEntity);
            result = result && CollectSumOtherPrice(projectEntity);
            result = result && CollectSumSingleProjectCost(projectEntity);
            result = result && CollectSumSubProjectTotalPrice(projectEntity);
            // Each project may add new columns to the fund tables. Earlier rows get DBNull in a
            // column added later, not 0.
            result = result && CollectProjectFund(projectEntity);
            result = result && CollectProjectTenderFund(projectEntity);
            result = result && CollectProjectOtherFund(projectEntity);
            result = result && CollectProjectParameter(projectEntity);
            // For other soft types, this project adds no catalog parameter row, so that table can
            // have fewer rows than there are projects and gaps in its ID values.
            if (projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
            {
                result = result && CollectCatalogParameter(projectEntity);
            }
            return result;
        }
        /// <summary>
        /// 采集典型造价(输配电)，写入最后一行单项工程费用
        /// </summary>
        public bool CollectTypicalCost(DataTable dtTypical)
        {
            // False means there is no single project row to write to. CollectTypicalCost must
            // therefore follow the CollectData call for the project it belongs to.
            if (m_dtSumSingleProjectCost == null || m_dtSumSingleProjectCost.Rows.Count == 0)
            {
                return false;
            }

            // Only the newest row is written. For example, after three CollectData calls it writes
            // the row of project 3, whatever project dtTypical came from.
            DataRow drSumProject = m_dtSumSingleProjectCost.Rows[m_dtSumSingleProjectCost.Rows.Count - 1];
            for (int i = 0; i < dtTypical.Rows.Count; i++)
            {
                // Item names are matched exactly. Note the full-width parentheses in 配电站（开关站）工程,
                // while the column captions use half-width ones. Rows with other names or module
                // codes are ignored.
                string itemName = dtTypical.Rows[i]["ITEM_NAME"].ToString();
                string moduleCode = dtTypical.Rows[i]["MODULE_CODE"].ToString();
                // Each matching row overwrites the target column. If dtTypical has two 模块费用 rows
                // for one item, the later one wins.
                switch (itemName)
                {
                    case "配电站（开关站）工程":
                        if (moduleCode == "模块费用")    //典型造价
                        {
                            // The "模块费用" row provides both the typical cost (MODULE_FUND) and the
                            // actual cost (ACTUAL_FUND). The "非标费用" row provides only the actual
                            // amount.
                            drSumProject["配电典型造价"] = (dtTypical.Rows[i]["MODULE_FUND"].ToString()).ToDecimal();
                            drSumProject["配电实际造价"] = (dtTypical.Rows[i]["ACTUAL_FUND"].ToString()).ToDecimal();
                        }
                        else if (moduleCode == "非标费用")
                        {
                            drSumProject["配电非标费用"] = (dtTypical.Rows[i]["ACTUAL_FUND"].ToString()).ToDecimal();
                        }
                        break;
                    case "架空线路工程":
                        if (moduleCode == "模块费用")
                        {
                            drSumProject["架空典型造价"] = (dtTypical.Rows[i]["MODULE_FUND"].ToString()).ToDecimal();
                            drSumProject["架空实际造价"] = (dtTypical.Rows[i]["ACTUAL_FUND"].ToString()).ToDecimal();
                        }
                        else if (moduleCode == "非标费用")
                        {
                            drSumProject["架空非标费用"] = (dtTypical.Rows[i]["ACTUAL_FUND"].ToString()).ToDecimal();
                        }
                        break;
                    case "电缆线路工程":
                        if (moduleCode == "模块费用")
                        {
                            drSumProject["电缆典型造价"] = (dtTypical.Rows[i]["MODULE_FUND"].ToString()).ToDecimal();
                            drSumProject["电缆实际造价"] = (dtTypical.Rows[i]["ACTUAL_FUND"].ToString()).ToDecimal();
                        }
                        else if (moduleCode == "非标费用")
                        {
                            drSumProject["电缆非标费用"] = (dtTypical.Rows[i]["ACTUAL_FUND"].ToString()).ToDecimal();
                        }
                        break;
                    case "通信及调度自动化":
                        if (moduleCode == "模块费用")
                        {
                            drSumProject["通信典型造价"] = (dtTypical.Rows[i]["MODULE_FUND"].ToString()).ToDecimal();
                            drSumProject["通信实际造价"] = (dtTypical.Rows[i]["ACTUAL_FUND"].ToString()).ToDecimal();
                        }
                        else if (moduleCode == "非标费用")
                        {
                            drSumProject["通信非标费用"] = (dtTypical.Rows[i]["ACTUAL_FUND"].ToString()).ToDecimal();
                        }
                        break;
                    // The related single projects use the module code 非标费用合计, not 非标费用, and they
                    // supply only an actual amount.
                    case "工程相关单项工程":
                        if (moduleCode == "非标费用合计")
                        {
                            drSumProject["单项非标费用"] = (dtTypical.Rows[i]["ACTUAL_FUND"].ToString()).ToDecimal();
                        }
                        break;
                }
            }

            return true;
        }
        #endregion
        #region 获得专业册
        /// <summary>
        /// 根据不同的项目类型，确定采集专业册中项目划分（到“MainQuantityTable”）
        /// </summary>
        public List<CatalogEntity> GetSubseList(ProjectEntity projectEntity)
        {
            // The quantity tables chosen here feed both the equipment and the material collection.
            DefineEnum.ProjectType projectType = projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType;
            DefineEnum.SubProjectType subProjectType = projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType;

            List<CatalogEntity> subList = new List<CatalogEntity>();
            // A MAIN project uses only its main quantity table, whatever its sub type.
            if (projectType == DefineEnum.ProjectType.MAIN)   //系统集成工程
            {
                subList.Add(projectEntity.MainQuantityTable);
                return subList;
            }
            else if (projectType == DefineEnum.ProjectType.IMP)  //线路工程
            {
                switch (subProjectType)
                {
                    case DefineEnum.SubProjectType.OVERHEADLINES: //架空线路工程
                        subList.Add(projectEntity.OverheadLinesQuantityTable);
                        return subList;
                    case DefineEnum.SubProjectType.CABLES:   //电缆线路工程
                        subList.Add(projectEntity.CablesQuantityTable);
                        return subList;
                    default:                            //专线、通道
                        // IMP projects other than overhead lines and cables use three tables, and
                        // they are the only case that includes the backout table.
                        subList.Add(projectEntity.InstallQuantityTable);
                        subList.Add(projectEntity.BuildQuantityTable);
                        subList.Add(projectEntity.BackoutQuantityTable);
                        return subList;
                }
            }
            else //变电,通信，配电工程（专业册引用在SetupQuantityTable中）
            {
                // All other project types, UNKNOW_TYPE included, use the install and build tables.
                subList.Add(projectEntity.InstallQuantityTable);
                subList.Add(projectEntity.BuildQuantityTable);
                return subList;
            }
        }
        /// <summary>
        /// 得到安装工程(专业册)根节点
        /// </summary>
        public CatalogEntity GetInstallCatalog(ProjectEntity projectEntity)
        {
            // This gives the install-side root used by the specialty table and by
            // GetProjectSubseList. For example, IMP with CABLES returns CablesQuantityTable.
            switch (projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType)
            {
                case DefineEnum.ProjectType.IMP:

                    switch (projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType)
                    {
                        case DefineEnum.SubProjectType.CABLES:
                            return projectEntity.CablesQuantityTable;
                        case DefineEnum.SubProjectType.OVERHEADLINES:
                            return projectEntity.OverheadLinesQuantityTable;
                        default:
                            return projectEntity.InstallQuantityTable;
                    }
                case DefineEnum.ProjectType.MAIN:
                    return projectEntity.MainQuantityTable;
                case DefineEnum.ProjectType.UNKNOW_TYPE:
                    // UNKNOW_TYPE and every unlisted type both fall back to the install quantity
                    // table.
                    return projectEntity.InstallQuantityTable;
                default:
                    return projectEntity.InstallQuantityTable;
            }
        }
        /// <summary>
        /// 获取单项工程中所有专业汇总表数据的专业根节点
        /// </summary>
        /// <param name="projectEntity"></param>
        /// <returns></returns>
        private List<CatalogEntity> GetProjectSubseList(ProjectEntity projectEntity)
        {
            // The install-side root always comes first. Other roots follow only for the types
            // listed below.
            List<CatalogEntity> subList = new List<CatalogEntity>();
            subList.Add(GetInstallCatalog(projectEntity));
            
            switch (projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType)
            {
                case DefineEnum.ProjectType.UNKNOW_TYPE:
                    subList.Add(projectEntity.BuildQuantityTable);
                    break;
                case DefineEnum.ProjectType.IMP:
                    switch (projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType)
                    {
                        // Only these two IMP sub types add the build and backout tables. For
                        // example, IMP with OVERHEADLINES gives just the overhead lines table.
                        case DefineEnum.SubProjectType.SUBSTATION:
                        case DefineEnum.SubProjectType.COMMUNICATION:
                            subList.Add(projectEntity.BuildQuantityTable);
                            subList.Add(projectEntity.BackoutQuantityTable);
                            break;
                    }
                    break;
            }
            return subList;
        }
        #endregion
        #region 得到取费文件
        /// <summary>
        /// Fills the fee columns of one specialty row by calculating fees for every unit under the
        /// given catalog root and adding them up. Under bill pricing the units are 单位工程 nodes;
        /// otherwise they are last-level 单子目工程 nodes.
        /// </summary>
        private void FillFundInfo(DataRow drResult, ProjectEntity projectEntity, CatalogEntity catalog)
        {
            //根据工程Entity和Catalog根节点临时计算取费
            CollectFeeCalculate feeCalculator = new CollectFeeCalculate(projectEntity);
            // A new calculator is built for every specialty root, so no calculation state is
            // shared between the rows of one project.
            List<CatalogEntity> listCatalogs = new List<CatalogEntity>();
            //G节点所有费用取费表
            if (projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL)    //清单计价
            {
                // The search covers every node under the root returned by GetEnumerator, not only
                // direct children.
                listCatalogs = 
                    catalog.GetEnumerator().FindAll(
                        p => p.TypeID == DefineEnum.QuantityType.BILL).Select(
                        p => p as CatalogEntity).ToList<CatalogEntity>();
            }
            else    //概算定额计价
            {
                listCatalogs = 
                    catalog.GetEnumerator().FindAll(
                    p => p.TypeID == DefineEnum.QuantityType.CATALOG && p.IsLastCatalog()).Select(
                    p => p as CatalogEntity).ToList<CatalogEntity>();          
            }
            // These rows are never added to the table; they only hold per-catalog values until
            // they are summed into drResult.
            List<DataRow> drSubProjectTotalPriceRows = new List<DataRow>(); //临时表
            for (int i = 0; i < listCatalogs.Count; i++)
            {
                // Each pricing node is calculated on its own, and its fee lines are read by name
                // from the result.
                CollectFeeEntity cfe = feeCalculator.CalculateFeeTable(listCatalogs[i]);
                DataRow drSubProjectTotalPrice = m_dtSumSubProjectTotalPrice.NewRow();
                // FUND_NAME_ARR and FUND_FIELD_NAME_ARR are paired by index, so both arrays must
                // keep the same length and order. Swapping an entry in one without the other
                // writes a fee into the wrong column.
                for (int j = 0; j < FUND_NAME_ARR.Length; j++)
                {
                    decimal money = 0;
                    // An exact name match wins. The special cases below apply only when no fee
                    // line has the exact name.
                    CollectFeeEntity o = cfe.GetEnumerator().Find(p => p.Name == FUND_NAME_ARR[j]);
                    if (o != null)
                    {
                        money = o.Totalprice;
                    }
                    else if (FUND_NAME_ARR[j] == "消耗性材料费和施工机械使用费")
                    {
                        // Every matching fee line is added. For example, 消耗性材料费 100 and 施工机械使用费 40
                        // give 140, and a second node with the same name would be added as well.
                        List<CollectFeeEntity> temps = cfe.GetEnumerator().FindAll(p => p.Name == "消耗性材料费" || p.Name == "定额材料费" || p.Name == "施工机械使用费");
                        // FindAll returns an empty list rather than null, so this check always
                        // passes; an empty list sums to 0.
                        if (temps != null)
                        {
                            money = temps.Sum(p => p.Totalprice);
                        }
                    }
                    else if (FUND_NAME_ARR[j] == "安全文明施工措施费")
                    {
                        // 安全文明施工措施费 and 安全文明施工费 are both summed in this branch, but it runs only
                        // when no fee line has the exact first name.
                        List<CollectFeeEntity> temps = cfe.GetEnumerator().FindAll(p => p.Name == "安全文明施工措施费" || p.Name == "安全文明施工费");
                        if (temps != null)
                        {
                            money = temps.Sum(p=>p.Totalprice);
                        }
                    }
                    else if (FUND_NAME_ARR[j] == "社会保障费")
                    {
                        // 社会保障费 falls back to lines named 社会保障费 or 社会保险费. Like the other
                        // fallbacks, it sums every match.
                        List<CollectFeeEntity> temps = cfe.GetEnumerator().FindAll(p => p.Name == "社会保障费" || p.Name == "社会保险费");
                        if (temps != null)
                        {
                            money = temps.Sum(p => p.Totalprice);
                        }
                    }

                    // Every fee field is set, 0 included, so the summing step below never reads
                    // DBNull.
                    drSubProjectTotalPrice.SetField(FUND_FIELD_NAME_ARR[j], money);
                }
                drSubProjectTotalPriceRows.Add(drSubProjectTotalPrice);
            }

            //汇总汇总
            for (int j = 0; j < FUND_NAME_ARR.Length; j++)
            {
                decimal sum;
                // Each per-catalog row set all FUND_FIELD_NAME_ARR fields, so the column sum is
                // defined; with no matching catalogs every field becomes 0.
                sum = drSubProjectTotalPriceRows.Sum(p => p.Field<decimal>(FUND_FIELD_NAME_ARR[j]));
                // For example, two catalogs with 人工费 300 and 200 give MANPOWER_FUND 500 on the
                // specialty row.
                drResult.SetField(FUND_FIELD_NAME_ARR[j], sum);
            }
        }

        /// <summary>
        /// Fills one summary row per call into the fund table or, when isTender is true, the tender
        /// fund table. Columns must already exist: it only reads values for columns added earlier,
        /// so calling it before the matching Add...StaticCol pass yields a row holding only
        /// PROJECT_ID and ID.
        /// </summary>
        private void FillFundInfo(ProjectEntity projectEntity, bool isTender = false)
        {
            // A fresh calculator is created for each call, as in the specialty overload.
            DataTable dtTemp = isTender ? m_dtProjectTenderFund : m_dtProjectFund;
            DataRow dr = dtTemp.NewRow();
            dr.SetField("PROJECT_ID", m_projectId);
            dr.SetField("ID", m_projectId);
            CollectFeeCalculate feeCalculator = new CollectFeeCalculate(projectEntity);  //临时计算取费
            {
                //G节点所有费用取费表
                List<CatalogEntity> listCatalogs = new List<CatalogEntity>();
                if (projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL)    //清单计价
                {
                    // The nodes come from project-wide helpers here rather than from one catalog
                    // root, so the row covers the whole project.
                    listCatalogs = 
                        projectEntity.GetAllBill(true).Select(p => p as CatalogEntity).ToList<CatalogEntity>();
                }
                else
                {
                    listCatalogs = 
                        projectEntity.GetAllLastCatalog().Select(p => p as CatalogEntity).ToList<CatalogEntity>();
                }
                List<DataRow> drRows = new List<DataRow>(); //临时表
                for (int i = 0; i < listCatalogs.Count; i++)
                {
                    // A null entry, for example from the as cast, is skipped instead of being
                    // calculated.
                    if (listCatalogs[i] == null)
                    {
                        continue;
                    }
                    CollectFeeEntity cfe = null;
                    if (isTender)
                    {
                        // A tender fee calculation that throws skips only that catalog; the
                        // remaining catalogs are still summed into the row.
                        try
                        {
                             cfe = feeCalculator.CalculateTenderFeeTable(listCatalogs[i]);
                        }
                        catch (Exception)
                        {  
                            continue;
                        }
                    }
                    else
                    {
                        cfe = feeCalculator.CalculateFeeTable(listCatalogs[i]);
                    }

                    // A catalog with no calculated fee tree adds nothing, so it counts as 0 in
                    // every column.
                    if (cfe == null)
                    {
                        continue;
                    }
                    // The temporary rows come from the same table, so they share its full column
                    // set, including columns added for earlier projects.
                    DataRow drSubProjectTotalPrice = dtTemp.NewRow();
                    // All columns are filled, not only those from this project's templates. A
                    // column that exists only because of an earlier project gets 0 here.
                    foreach (DataColumn column in dtTemp.Columns)
                    {
                        if (column.ColumnName == "PROJECT_ID")
                        {
                            continue; 
                        }
                        else if (column.ColumnName == "ID")
                        {
                            continue;
                        }
                        decimal money = 0;
                        // Matching uses the fee name with operators stripped, the same key
                        // AddStaticCol used to create the column, so a column and a fee line pair
                        // up only when both strip to the same text. A column with no matching fee
                        // line in this catalog gets 0, not DBNull, which keeps the later
                        // Field<decimal> sum from throwing.
                        CollectFeeEntity o = cfe.GetEnumerator().Find(p => FormulaUtil.GetStringWithoutOperate(p.Name) == column.ColumnName);
                        if (o != null)
                        {
                            money = o.Totalprice;
                        }
                        drSubProjectTotalPrice.SetField(column, money);
                    }
                    drRows.Add(drSubProjectTotalPrice);
                }

                //汇总汇总
                foreach (DataColumn column in dtTemp.Columns)
                {
                    if (column.ColumnName == "PROJECT_ID")
                    {
                        continue;
                    }
                    else if (column.ColumnName == "ID")
                    {
                        continue;
                    }
                    decimal sum;
                    // Every temporary row set every non-key column to a decimal, so Field<decimal>
                    // never meets DBNull here. With no catalogs at all the sum is 0.
                    sum = drRows.Sum(p => p.Field<decimal>(column));
                    // Earlier projects' rows keep DBNull in any column added for this project.
                    // Only the row added below is complete.
                    dr.SetField(column, sum);
                }
            }
            // The row is added even when no catalogs were found. Its fee columns are then all 0.
            dtTemp.Rows.Add(dr);
        }
        #endregion
        #region 获得工程变量控制参数

        private void FillProjectParameterInfo(ProjectEntity projectEntity)
        {
            // There is one row per project. Each value is looked up by the column name itself,
            // which is the parameter name.
            DataRow dr = m_dtProjectParameter.NewRow();
            dr.SetField("PROJECT_ID", m_projectId);
            dr.SetField("ID", m_projectId);
            decimal result = 0;
            foreach (DataColumn column in m_dtProjectParameter.Columns)
            {
                if (column.ColumnName == "PROJECT_ID")
                {
                    continue;
                }
                else if (column.ColumnName == "ID")
                {
                    continue;
                }
                result = 0;
                // A missing parameter gives 0 in this method, the same as a parameter with no
                // value.
                result = projectEntity.GetProjectPara(column.ColumnName).GetValueOrDefault();
                // Columns added for earlier projects' parameter lists are also filled for this
                // project, so each of its rows covers every column existing at the time.
                dr.SetField(column, result);
            }
            m_dtProjectParameter.Rows.Add(dr);
        }
        private void FillCatalogParameterInfo(ProjectEntity projectEntity)
        {
            // Each spec.fund column becomes one value for this project, taken from the specialty
            // catalogs under the build and install tables.
            DataRow dr = m_dtCatalogParameter.NewRow();
            dr.SetField("PROJECT_ID", m_projectId);
            dr.SetField("ID", m_projectId);
            decimal result = 0;
            foreach (DataColumn column in m_dtCatalogParameter.Columns)
            {
                if (column.ColumnName == "PROJECT_ID")
                {
                    continue;
                }
                else if (column.ColumnName == "ID")
                {
                    continue;
                }
                result = 0;
                // For example, 配电.建筑工程费 splits into 配电 and 建筑工程费. The split relies on the names in
                // the catalog arrays having no dots of their own.
                string[] splitArr = column.ColumnName.Split('.');
                // A column name has the form spec.fund, so splitArr[0] is the specialty and
                // splitArr[1] is the fee kind. A specialty missing from a table counts as 0.
                CatalogEntity buildCatalog = GetCatalogBySpec(projectEntity.BuildQuantityTable, splitArr[0]);
                CatalogEntity installCatalog = GetCatalogBySpec(projectEntity.InstallQuantityTable, splitArr[0]);
                // The build and install fees each come from one table. Equipment comes only from
                // the install side. The two material fees add both sides: build MaterialFeeA 10
                // plus install MaterialFeeA 20 gives 30.
                switch (splitArr[1])
                {
                    case "建筑工程费":
                        result = buildCatalog == null ? 0 : buildCatalog.TotalPrice;
                        break;
                    case "安装工程费":
                        result = installCatalog == null ? 0 : installCatalog.TotalPrice;
                        break;
                    case "设备购置费":
                        result = installCatalog == null ? 0 : installCatalog.EquipmentFee;
                        break;
                    case "甲供主材费":
                        result = buildCatalog == null ? 0 : buildCatalog.MaterialFeeA;
                        result += installCatalog == null ? 0 : installCatalog.MaterialFeeA;
                        break;
                    case "乙供主材费":
                        result = buildCatalog == null ? 0 : buildCatalog.MaterialFeeB;
                        result += installCatalog == null ? 0 : installCatalog.MaterialFeeB;
                        break;
                }
                dr.SetField(column, result);
            }
            m_dtCatalogParameter.Rows.Add(dr);
        }
        /// <summary>
        /// The first direct child whose catalog type name equals spec is returned. When no child
        /// matches, the result is null.
        /// </summary>
        private CatalogEntity GetCatalogBySpec(CatalogEntity parentCatalog, string spec)
        {
            // Only direct children are searched. A null parent table would throw.
            return parentCatalog.Children.Find(p => p.GetCatalogTypeName() == spec) as CatalogEntity;
        }
        #endregion
        #region 排序的静态方法
        /// <summary>
        /// 排序方法
        /// </summary>
        /// <param name="m1"></param>
        /// <param name="m2"></param>
        /// <returns></returns>
        private static int SortMaterialEntityLst(MaterialEntityLst m1, MaterialEntityLst m2)
        {
            //供应商
            if (m1.Provider.CompareTo(m2.Provider) != 0)
                return m1.Provider.CompareTo(m2.Provider);
            //编码
            if (m1.Code.CompareTo(m2.Code) != 0)
                return m1.Code.CompareTo(m2.Code);
            //名字
            if (m1.Name.CompareTo(m2.Name) != 0)
                return m1.Name.CompareTo(m2.Name);
            //规范
            if (m1.Specification.CompareTo(m2.Specification) != 0)
                return m1.Specification.CompareTo(m2.Specification);
            //单位
            if (m1.Unit.CompareTo(m2.Unit) != 0)
                return m1.Unit.CompareTo(m2.Unit);
            //预算价
            if (m1.MatMarketPrice != m2.MatMarketPrice)
                if (m1.MatMarketPrice > m2.MatMarketPrice)
                {
                    // A higher market price sorts later, so prices are ascending within equal text
                    // keys.
                    return 1;
                }
                else
                {
                    return -1;
                }
            // This condition is never true here, because unequal prices already returned above.
            if (m1.MatMarketPrice != m2.MatMarketPrice)
                return 0;
            // Weight is reached only when every text key and the market price are equal. The
            // heavier item sorts later, and equal weight returns 0.
            if (m1.Weight == m2.Weight)
                return 0;
            if (m1.Weight > m2.Weight)
            {
                return 1;
            }
            return -1;
        }
        #endregion
        #region 其他费用表数据采集
        private void FillOtherFundInfo(ProjectEntity projectEntity)
        {
            // Every column of the other fund table is filled for this project. Each value is found
            // by stripped fee name plus any aliases of that column.
            DataRow dr = m_dtProjectOtherFund.NewRow();
            dr.SetField("PROJECT_ID", m_projectId);
            dr.SetField("ID", m_projectId);
            OtherFeeEntity otherFee = projectEntity.OtherFeeTable.FeeEntity;
            List<OtherFeeEntity> temps = otherFee.GetEnumerator();
            decimal money;
            foreach (DataColumn column in m_dtProjectOtherFund.Columns)
            {
                if (column.ColumnName == "PROJECT_ID")
                {
                    continue;
                }
                else if (column.ColumnName == "ID")
                {
                    continue;
                }
                money = 0;
                // money is always replaced by the lookup result. A column with no matching fee and
                // no matching alias gets 0, not DBNull.
                money = GetOtherFeeTotalPrice(temps, column.ColumnName);
                dr.SetField(column, money);
            }
            m_dtProjectOtherFund.Rows.Add(dr);
        }
        private decimal GetOtherFeeTotalPrice(List<OtherFeeEntity> otherFees, string feeName)
        {
            decimal money = 0;
            // Only the first fee whose stripped name equals the column name counts. Later fees
            // with the same name are not added.
            OtherFeeEntity o = otherFees.Find(p => FormulaUtil.GetStringWithoutOperate(p.Name) == feeName);
            decimal m = o == null ? 0 : o.Totalprice;

            money += m;
            // The aliased names are added to the value read under the key itself. For example,
            // 前期费用 5 plus 前期工作费 3 gives 8 in the 前期费用 column.
            if (m_dicAliais.ContainsKey(feeName))
            {
                foreach (string item in m_dicAliais[feeName])
                {
                    OtherFeeEntity a = otherFees.Find(p => FormulaUtil.GetStringWithoutOperate(p.Name) == item);
                    m = a == null ? 0 : a.Totalprice;
                    money += m;
                }
            }
            return money;
        }
        #endregion

        #region 排序的静态方法
        /// <summary>
        /// 排序方法
        /// </summary>
        /// <param name="e1"></param>
        /// <param name="e2"></param>
        /// <returns></returns>
        private static int SortEquipmentEntityLst(EquipmentEntityLst e1, EquipmentEntityLst e2)
        {
            //供应商
            if (e1.Provider.CompareTo(e2.Provider) != 0)
                return e1.Provider.CompareTo(e2.Provider);
            //编码
            if (e1.Code.CompareTo(e2.Code) != 0)
                return e1.Code.CompareTo(e2.Code);
            //名字
            if (e1.Name.CompareTo(e2.Name) != 0)
                return e1.Name.CompareTo(e2.Name);
            //规范
            if (e1.Specification.CompareTo(e2.Specification) != 0)
                return e1.Specification.CompareTo(e2.Specification);
            //单位
            if (e1.Unit.CompareTo(e2.Unit) != 0)
                return e1.Unit.CompareTo(e2.Unit);
            //预算价
            if (e1.EquMarketPrice != e2.EquMarketPrice)
                if (e1.EquMarketPrice > e2.EquMarketPrice)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            //运输费比率
            if (e1.EquMarketPrice != e2.EquMarketPrice)
                return 0;
            // Equipment ties on every text key and on price are broken by transport rate,
            // ascending. Equal rates return 0.
            if (e1.EquipmentTransportMixRate == e2.EquipmentTransportMixRate)
                return 0;
            if (e1.EquipmentTransportMixRate > e2.EquipmentTransportMixRate)
            {
                return 1;
            }
            return -1;
        }
        #endregion
        #region 获取工程建设规模
        /// <summary>
        /// Builds a one-row table of scale values whose columns are the field names in colAlias.
        /// colName and colAlias are paired by index. An entry named textBoxX maps through the key
        /// X, and entries with unknown keys are skipped.
        /// </summary>
        private DataTable GetConstructionScaleDataTable(ProjectEntity projectEntity)
        {
            // The two lists each have 21 entries and are paired by position. For example, an entry
            // named textBoxCablesLength uses the key CablesLength and becomes the column
            // CABLE_LENGTH.
            string[] colName = "ProjectComment|ProjectScheme|ProjectFoundation|DistributionRoom|Measure|FeederBreaker|FeederLength|DeskArea|BreakerRoom|CablesChimb|Breaker|CablesBox|BreakerCupboard|FeederTotal|OverheadLineLength|OverheadLineSpecification|CablesLength|CablesSpecification|Distribution|DistributionCapacity|FeederKvar".Split('|');
            //对应的配电软件字段名称
            string[] colAlias = "NECESSARY|WORK_CONTENT|COMMENTS|POWER_ROOM|ELECTRIC_METER|LOW_POWER_SWITCH_BANK|LOW_POWER_LENGTH|DAIS|SWITCH_ROOM|CABLE_DRAW|POLE_SWITCH|CABLE_BRANCH_BANK|SWITCH_BANK|TOTAL_LENGTH|TROLLY_WIRE_LENGTH|TROLLY_WIRE_SIZE|CABLE_LENGTH|CABLE_SIZE|DISTRIBUTION_TRANSFORMER|CAPABILITY|COMPENSATION".Split('|');
            //构建字典变量
            Dictionary<string, string> constructionScaleDictory = new Dictionary<string, string>();
            // Dictionary assignment by indexer means a repeated key keeps the last alias, instead
            // of throwing as Add would.
            for (int i = 0; i < colAlias.Length; i++)
            {
                constructionScaleDictory[colName[i]] = colAlias[i];
            } 
            DataTable dtConstructionScale = new DataTable("ConstructionScale");
            foreach (ConstructionScaleEntity constructionScale in projectEntity.ConstructionScaleList)
            {
                // The check uses the entry name, while columns are named by alias. A second entry
                // that maps to an alias already added would make Columns.Add throw.
                if (!dtConstructionScale.Columns.Contains(constructionScale.Name))
                {
                    // Replace removes every occurrence of textBox in the name, not only a leading
                    // one.
                    string aliasKey = constructionScale.Name.Replace("textBox",string.Empty) ;//去掉控件名前缀得到字典键
                    if (!constructionScaleDictory.ContainsKey(aliasKey))
                    {
                        continue;
                    }
                    DataColumn dataColumnTmp = dtConstructionScale.Columns.Add(constructionScaleDictory[aliasKey], typeof(string));
                    // The single value row is created with the first column, and every later value
                    // goes into that same row.
                    if (dtConstructionScale.Rows.Count == 0)
                    {
                        dtConstructionScale.Rows.Add(dtConstructionScale.NewRow());
                    }
                    // All values go into row 0 of string-typed columns. The text builder reads
                    // them back as strings.
                    dtConstructionScale.Rows[0].SetField(dataColumnTmp, constructionScale.Value);
                }
            }
            return dtConstructionScale;
        }
        /// <summary>
        /// Builds the construction scale text. Any exception returns an empty string, so a bad
        /// scale entry never stops the collection.
        /// </summary>
        private string GetConstructionScale(DataTable dtConstructionScale)
        {
            // The result is an empty string both for a table with no rows and for any exception
            // raised while the text is built.
            try
            {
                List<string> arrTotalConstructionScaleStr = new List<string>();
                string totalConstructionScaleStr = "";
                string cableList = "";
                // Without a value row, no part is built, and the empty initial string is returned.
                if (dtConstructionScale != null && dtConstructionScale.Rows.Count > 0)
                {
                    //组合电缆亮子字符串
                    if (dtConstructionScale.Columns.Contains("CABLE_SIZE") &&
                        dtConstructionScale.Rows[0].Field<string>("CABLE_SIZE") != null &&
                        dtConstructionScale.Rows[0].Field<string>("CABLE_SIZE").Trim() != "")
                    {
                        string CABLE_LENGTH = "0";
                        // DBNull converts to an empty string, so an empty or DBNull length keeps
                        // 0. If the table has CABLE_SIZE but no CABLE_LENGTH column, the indexer
                        // throws and the catch returns an empty string for the whole scale.
                        if (dtConstructionScale.Rows[0]["CABLE_LENGTH"] != null && dtConstructionScale.Rows[0]["CABLE_LENGTH"].ToString() != "")
                        {
                            // Trailing zeros and a trailing dot are trimmed, so "2.500" becomes
                            // "2.5". An integer with no decimal point is kept as it is: "10"
                            // stays "10".
                            CABLE_LENGTH = TrimDecimalZeros(dtConstructionScale.Rows[0]["CABLE_LENGTH"].ToString());
                        }
                        // Each size separated by ';' gets the same total length. For example,
                        // "YJV-3x240;" with length 2 gives "YJV-3x2402千米；".
                        string[] cableArr = dtConstructionScale.Rows[0].Field<string>("CABLE_SIZE").Trim().Split(';');
                        // Empty pieces are skipped, such as the piece after a trailing semicolon.
                        // For example, A;B; with length 1.5 yields A1.5千米；B1.5千米；.
                        for (int i = 0; i < cableArr.Length; i++)
                        {
                            if (cableArr[i] != "")
                                cableList = cableList + cableArr[i] + CABLE_LENGTH + "千米；";
                        }
                    }
                    if (cableList != "")
                    {
                        totalConstructionScaleStr = totalConstructionScaleStr + "电缆：" + cableList;
                    }

                    // The list is cleared so that the overhead line text starts empty. The cable
                    // text has already been moved into totalConstructionScaleStr.
                    cableList = "";

                    //组合架空线为字符串
                    if (dtConstructionScale.Columns.Contains("TROLLY_WIRE_SIZE") &&
                        dtConstructionScale.Rows[0].Field<string>("TROLLY_WIRE_SIZE") != null &&
                        dtConstructionScale.Rows[0].Field<string>("TROLLY_WIRE_SIZE").Trim() != "")
                    {
                        // This reuses the same default and trimming rules for the overhead length
                        // column, TROLLY_WIRE_LENGTH.
                        string CABLE_LENGTH = "0";
                        if (dtConstructionScale.Rows[0]["TROLLY_WIRE_LENGTH"] != null && dtConstructionScale.Rows[0]["TROLLY_WIRE_LENGTH"].ToString() != "")
                        {
                            CABLE_LENGTH = TrimDecimalZeros(dtConstructionScale.Rows[0]["TROLLY_WIRE_LENGTH"].ToString());
                        }
                        string[] cableArr = dtConstructionScale.Rows[0].Field<string>("TROLLY_WIRE_SIZE").Trim().Split(';');
                        for (int i = 0; i < cableArr.Length; i++)
                        {
                            if (cableArr[i] != "")
                                cableList = cableList + cableArr[i] + CABLE_LENGTH + "千米；";
                        }
                    }
                    if (cableList != "")
                    {
                        totalConstructionScaleStr = totalConstructionScaleStr + "架空线：" + cableList;
                    }


                    
                    //组合其他字符串
                    List<string> otherConstructionScaleSource = new List<string> { 
                    string.Format("{0}+{1}+{2}","TOTAL_LENGTH","总长度：","千米；")
                    ,string.Format("{0}+{1}+{2}","SWITCH_BANK","开关柜：","面；")
                    ,string.Format("{0}+{1}+{2}","CABLE_BRANCH_BANK","电缆分支箱：","台；")
                    ,string.Format("{0}+{1}+{2}","POLE_SWITCH","柱上开关：","台；")
                    ,string.Format("{0}+{1}+{2}","CABLE_DRAW","电缆沟：","米；")
                    ,string.Format("{0}+{1}+{2}","SWITCH_ROOM","开关房：","间；")
                    ,string.Format("{0}+{1}+{2}","DISTRIBUTION_TRANSFORMER","配变：","台；")
                    ,string.Format("{0}+{1}+{2}","CAPABILITY","容量：","kVA；")
                    ,string.Format("{0}+{1}+{2}","DAIS","台区：","个；")
                    ,string.Format("{0}+{1}+{2}","LOW_POWER_LENGTH","低压线：","千米；")
                    ,string.Format("{0}+{1}+{2}","LOW_POWER_SWITCH_BANK","低压开关：","面；")
                    ,string.Format("{0}+{1}+{2}","COMPENSATION","无功补偿：","kVAR；")
                    ,string.Format("{0}+{1}+{2}","ELECTRIC_METER","电能表：","只；")
                    ,string.Format("{0}+{1}+{2}","POWER_ROOM","配电房：","间；")   
                    };
                    // Each entry packs field, caption and unit separated by '+', and the split
                    // recovers them. For example, SWITCH_BANK with value 4 appends 开关柜：4面；.
                    foreach(string constructionScaleStr in otherConstructionScaleSource)
                    {
                        string[] arrTmp = constructionScaleStr.Split('+');
                        string field = arrTmp[0];
                        string caption = arrTmp[1];
                        string TableWord = arrTmp[2];
                        if (CheckFieldEnable(dtConstructionScale, field))
                        {
                            // Only fields that exist and have non-empty text in row 0 are
                            // appended. The value is trimmed of trailing decimal zeros first.
                            totalConstructionScaleStr = totalConstructionScaleStr + caption + TrimDecimalZeros(dtConstructionScale.Rows[0][field].ToString()) + TableWord;
                        }
                        // The text gathered up to 开关房 becomes part 1, and the text from then up to
                        // 配电房 becomes part 2. A part is skipped when its text is empty, and list
                        // order decides which fields fall into which part.
                        if (caption == "开关房：" && totalConstructionScaleStr != "")
                        {   //文后的编号
                            arrTotalConstructionScaleStr.Add("1、10千伏电缆线路部分：" + totalConstructionScaleStr + Environment.NewLine);
                            totalConstructionScaleStr = "";
                        }
                        if (caption == "配电房：" && totalConstructionScaleStr != "")
                        {   //文后的编号
                            arrTotalConstructionScaleStr.Add("2、低压线路部分：" + totalConstructionScaleStr + Environment.NewLine + Environment.NewLine);
                            totalConstructionScaleStr = "";
                        }

                    }

                    //组合最总的工程结构
                    for (int i = 0; i < arrTotalConstructionScaleStr.Count; i++)
                    {
                        // At this point totalConstructionScaleStr is empty, because the 配电房 entry
                        // is last and has just flushed or left it empty. Because the cable and
                        // overhead text was never cleared before the loop, it becomes the start of
                        // part 1. The result is part 1 followed by part 2.
                        totalConstructionScaleStr += arrTotalConstructionScaleStr[i];
                    }
                }
                return totalConstructionScaleStr;
            }
            catch
            { return ""; }
        }

        private string TrimDecimalZeros(string value)
        {
            // Only '.' counts as a decimal point. For example, 3.00 becomes 3 and 10.50 becomes
            // 10.5, while a value written with a comma is left unchanged.
            return value.Contains(".") ? value.TrimEnd('0').TrimEnd('.') : value;
        }

        private bool CheckFieldEnable(DataTable dtConstructionScale, string columName)
        {
            // This assumes row 0 exists, which GetConstructionScale checks before calling it. A
            // DBNull value converts to an empty string and counts as not set.
            return dtConstructionScale.Columns.Contains(columName) && 
                dtConstructionScale.Rows[0][columName] != null && 
                dtConstructionScale.Rows[0][columName].ToString() != ""; 
        }
        #endregion

        #region 工程参数
        /// <summary>
        /// Adds one decimal column per leaf parameter for the current soft and project type.
        /// Columns already present are kept, so the column set grows across projects.
        /// </summary>
        public void GetProjectVariableCodeList(DataTable dtTemp)
        {
            // The list depends on the types stored by CollectData. Projects of different types can
            // therefore add different columns to the same table.
            List<SystemParameteInfo> spiEntites = SystemParameters.GetProjectParametersLeaf(m_softType, m_projectType);
            foreach (SystemParameteInfo spi in spiEntites)
            {
                string colName = spi.Name;
                if (colName.IsNotBlank() && !dtTemp.Columns.Contains(colName))
                {
                    // Blank parameter names are skipped. The column name is the bare parameter
                    // name, which FillProjectParameterInfo passes back to GetProjectPara.
                    DataColumn col = dtTemp.Columns.Add(colName, typeof(decimal));
                    col.Caption = "工程变量." + colName;
                }
            }
        }
        #endregion
        #region 项目划分变量
        /// <summary>
        /// Adds the full set of specialty × fee-kind columns: 5 × 5 = 25 columns, each named like
        /// "配电.建筑工程费".
        /// </summary>
        public void GetCatalogVariableCodeList(DataTable dtTemp)
        {
            // Columns are added specialty by specialty, so all five fee columns for 配电 come before
            // those for 架空. Existing names are skipped, so later projects add none.
            for (int i = 0; i < CATALOG_SPEC_NAME_ARR.Length; i++)
            {
                for (int j = 0; j < CATALOG_FUND_NAME_ARR.Length; j++)
                {
                    string colName = CATALOG_SPEC_NAME_ARR[i] + "." + CATALOG_FUND_NAME_ARR[j];
                    if (dtTemp.Columns.Contains(colName))
                    {
                        continue;
                    }
                    DataColumn col = dtTemp.Columns.Add(colName, typeof(decimal));
                    col.Caption = "项目划分." + colName;
                }
            }
        }
        #endregion
    }
}
