/*
 * Builds one process-wide DataStorage and fills it with 23 storage slots. Each slot has an integer
 * id from 10001 to 10023, declared in the first region, and a display name, declared in the second
 * region. The ShareDataStorage getter creates the storage and registers every slot on its first
 * read, then returns that same instance on every later read, so callers need no separate init
 * call. GetDataStorage maps an id to its name and asks the shared storage for the matching
 * DataStorageItem through NewStorage. Because it reads ShareDataStorage, a call to GetDataStorage
 * also triggers the full registration if it has not happened yet.
 */
using Base.BaseData;

namespace Base.BaseSetting
{
    /// <summary>
    /// 公共数据类
    /// 存储工程划分下的数据
    /// </summary>
    public class DataStorageManage
    {
        #region 标识号
        /// <summary>
        /// 配网项目划分标识
        /// </summary>
        public const int STORE_CATALOG = 10001;
        /// <summary>
        /// 配网清单标识
        /// </summary>
        public const int STORE_BILL_QUANTITY = 10002;
        /// <summary>
        /// 取费标识
        /// </summary>
        public const int STORE_COLECTFEE = 10003;
        /// <summary>
        /// 其他费用表
        /// </summary>
        public const int STORE_OTHERFEE = 10004;
        /// <summary>
        /// 汇总表
        /// </summary>
        public const int STORE_TOTALFEE = 10005;
        /// <summary>
        /// 主材表
        /// </summary>
        public const int STORE_MATERIAL = 10006;
        /// <summary>
        /// 定额表
        /// </summary>
        public const int STORE_RATION = 10007;
        /// <summary>
        /// 人材机表
        /// </summary>
        public const int STORE_RATIONLSM = 10008;
        /// <summary>
        /// 配网定额工程量标识
        /// </summary>
        public const int STORE_RATION_QUANTITY = 10009;
        /// <summary>
        /// 技改工程量标识
        /// </summary>
        public const int STORE_IMP_QUANTITY = 10010;
        /// <summary>
        /// 检修工程量标识
        /// </summary>
        public const int STORE_MAIN_QUANTITY = 10011;
        /// <summary>
        /// 标准设计工程量
        /// </summary>
        public const int STORE_STANDARD_QUANTITY = 10012;
        /// <summary>
        /// 组合件工程量
        /// </summary>
        public const int STORE_COMBINATION_QUANTITY = 10013;
        /// <summary>
        /// 标准设计库组件
        /// </summary>
        public const int STORE_LIB_STANDARD = 10014;
        /// <summary>
        /// 组合件库组件
        /// </summary>
        public const int STORE_LIB_COMBINATION = 10015;
        /// <summary>
        /// 其他项目清单工程量表
        /// </summary>
        public const int STORE_QUANTITY_OTHERITEMBILL = 10016;
        /// <summary>
        /// 其他项目清单划分表
        /// </summary>
        public const int STORE_CATALOG_OTHERITEMBILL = 10017;
        /// <summary>
        /// 项目特征
        /// </summary>
        public const int STORE_BILLCHARACTER = 10018;
        /// <summary>
        /// 项目划分表
        /// </summary>
        public const int STOREL_LIB_CATALOG = 10019;
        /// <summary>
        /// 定额关系表
        /// </summary>
        public const int STOREL_RELATION_RATION = 10020;
        /// <summary>
        /// 土方系数
        /// </summary>
        public const int STOREL_EARTH = 10021;
        /// <summary>
        /// 批次工程
        /// </summary>
        public const int STOREL_BATCH_PROJECT = 10022;
        /// <summary>
        /// 报表表头填写
        /// </summary>
        public const int STOREL_REPORT_HEAD_PROJECT = 10023;
        #endregion 标识号

        #region 字典名称
        /// <summary>
        /// 配网项目划分名称
        /// </summary>
        public const string DataStorage_Catalog = "项目划分";
        /// <summary>
        /// 配网清单名称
        /// </summary>
        public const string DataStorage_Bill_Quantity = "配网清单工程量";
        /// <summary>
        /// 取费表
        /// </summary>
        public const string DataStorage_CollectFee = "取费表";
        /// <summary>
        /// 其他费用表
        /// </summary>
        public const string DataStorage_OtherFee = "其他费用表";
        /// <summary>
        /// 汇总表
        /// </summary>
        public const string DataStorage_TotalFee = "总算表";
        /// <summary>
        /// 主材表
        /// </summary>
        public const string DataStorage_Material = "主材";
        /// <summary>
        /// 定额表
        /// </summary>
        public const string DataStorage_Ration = "定额";
        /// <summary>
        /// 人材机表
        /// </summary>
        public const string DataStorage_RationLsm = "定额人材机";
        /// <summary>
        /// 配网定额工程量表
        /// </summary>
        public const string DataStorage_Ration_Quantity = "配网定额工程量";
        /// <summary>
        /// 技改工程量表
        /// </summary>
        public const string DataStorage_Imp_Quantity = "技改工程量";
        /// <summary>
        /// 检修工程量表
        /// </summary>
        public const string DataStorage_Main_Quantity = "检修工程量";
        /// <summary>
        /// 标准设计工程量
        /// </summary>
        public const string DataStorage_Standard_Quantity = "标准设计工程量明细";
        /// <summary>
        /// 组合件工程量
        /// </summary>
        public const string DataStorage_Combination_Quantity = "组合件工程量明细";
        /// <summary>
        /// 标准设计库组件
        /// </summary>
        public const string DataStorage_Lib_Standard = "标准设计库组件";
        /// <summary>
        /// 组合件库组件
        /// </summary>
        public const string DataStorage_Lib_Combination = "组合件库组件";
        /// <summary>
        /// 其他项目清单项目划分表
        /// </summary>
        public const string DataStorage_Catalog_ItemBill = "其他项目清单项目划分";
        /// <summary>
        /// 其他项目清单工程量表
        /// </summary>
        public const string DataStorage_Quantity_ItemBIll = "其他项目清单工程量";
        /// <summary>
        /// 项目特征
        /// </summary>
        public const string DataStorage_BillCharacter = "清单项目特征";
        /// <summary>
        /// 项目划分表
        /// </summary>
        public const string DataStorage_LIB_Catalog = "库项目划分";
        /// <summary>
        /// 定额关系表
        /// </summary>
        public const string DataStorage_Relation_Ration = "关联定额";
        /// <summary>
        /// 土方系数
        /// </summary>
        public const string DataStorage_Earth = "土方参数";
        /// <summary>
        /// 批次工程
        /// </summary>
        public const string DataStorage_Batch_Project = "批次工程";
        /// <summary>
        /// 报表表头填写
        /// </summary>
        public const string DataStorage_ReportHead = "报表表头";
        #endregion 字典名称

        /// <summary>
        /// 公共数据
        /// </summary>
        private static DataStorage m_shareDataStorage = null;
        /// <summary>
        /// 公共数据属性
        /// </summary>
        public static DataStorage ShareDataStorage
        {
            // Lazy getter: the backing field starts as null, so the first read of this property
            // builds and fills the storage. That first read can come from any caller, including
            // GetDataStorage. Later reads skip the block and return the cached object.
            get
            {
                // Null is the only marker for "not built yet". Nothing in this class assigns the
                // field after it is built, so the registration block runs once per field lifetime.
                if (m_shareDataStorage == null)
                {
                    // The instance is created first and then populated slot by slot. Every
                    // NewStorage call below goes to this same object.
                    m_shareDataStorage = new DataStorage();
                    // Each id is paired with the name constant of the same meaning. The order here
                    // does not follow the numeric ids; for example, 10009 is registered third and
                    // 10015 before 10014. A new slot needs a constant in each region, a line here
                    // and a branch in GetDataStorage, otherwise GetDataStorage returns null for
                    // it.
                    m_shareDataStorage.NewStorage(STORE_CATALOG,DataStorage_Catalog);
                    m_shareDataStorage.NewStorage(STORE_BILL_QUANTITY, DataStorage_Bill_Quantity);
                    m_shareDataStorage.NewStorage(STORE_RATION_QUANTITY, DataStorage_Ration_Quantity);
                    m_shareDataStorage.NewStorage(STORE_IMP_QUANTITY, DataStorage_Imp_Quantity);
                    m_shareDataStorage.NewStorage(STORE_MAIN_QUANTITY, DataStorage_Main_Quantity);
                    // The three fee slots, 10003, 10004 and 10005, are registered here but have no
                    // branch in GetDataStorage. They are reachable only through ShareDataStorage.
                    m_shareDataStorage.NewStorage(STORE_COLECTFEE, DataStorage_CollectFee);
                    m_shareDataStorage.NewStorage(STORE_OTHERFEE, DataStorage_OtherFee);
                    m_shareDataStorage.NewStorage(STORE_TOTALFEE, DataStorage_TotalFee);
                    m_shareDataStorage.NewStorage(STORE_MATERIAL, DataStorage_Material);
                    m_shareDataStorage.NewStorage(STORE_RATION, DataStorage_Ration);
                    m_shareDataStorage.NewStorage(STORE_RATIONLSM, DataStorage_RationLsm);
                    m_shareDataStorage.NewStorage(STORE_STANDARD_QUANTITY, DataStorage_Standard_Quantity);
                    m_shareDataStorage.NewStorage(STORE_COMBINATION_QUANTITY, DataStorage_Combination_Quantity);
                    m_shareDataStorage.NewStorage(STORE_LIB_COMBINATION, DataStorage_Lib_Combination);
                    m_shareDataStorage.NewStorage(STORE_LIB_STANDARD, DataStorage_Lib_Standard);
                    m_shareDataStorage.NewStorage(STORE_CATALOG_OTHERITEMBILL, DataStorage_Catalog_ItemBill);
                    m_shareDataStorage.NewStorage(STORE_QUANTITY_OTHERITEMBILL, DataStorage_Quantity_ItemBIll);
                    m_shareDataStorage.NewStorage(STORE_BILLCHARACTER, DataStorage_BillCharacter);
                    // The STOREL_ ids 10019 to 10023 are registered the same way as the STORE_
                    // ids; the prefix plays no part in any lookup in this class.
                    m_shareDataStorage.NewStorage(STOREL_LIB_CATALOG, DataStorage_LIB_Catalog);
                    m_shareDataStorage.NewStorage(STOREL_RELATION_RATION, DataStorage_Relation_Ration);
                    m_shareDataStorage.NewStorage(STOREL_EARTH, DataStorage_Earth);
                    m_shareDataStorage.NewStorage(STOREL_BATCH_PROJECT, DataStorage_Batch_Project);
                    m_shareDataStorage.NewStorage(STOREL_REPORT_HEAD_PROJECT, DataStorage_ReportHead);
                }
                // Every caller receives this same shared instance, so a change made through one
                // reference is seen through all others.
                return m_shareDataStorage;
            }
        }

        /// <summary>
        /// 根据类别获取公共数据
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static DataStorageItem GetDataStorage(int type)
        {
            // Picks the name constant that belongs to the given id and returns whatever
            // ShareDataStorage.NewStorage yields for that id and name. Reading ShareDataStorage
            // forces the first-time registration, so each id handled below is already registered
            // before its NewStorage call runs here. What NewStorage returns for an id it already
            // holds is decided by DataStorage. Example: type 10009 matches STORE_RATION_QUANTITY
            // and leads to NewStorage(10009, "配网定额工程量").
            if (type == STORE_CATALOG)
            {
                // The name passed with an id must be the same constant used for that id in the
                // getter. Pairing it with another name would ask DataStorage for an id/name
                // combination the getter never set up.
                return ShareDataStorage.NewStorage(type, DataStorage_Catalog);
            }
            else if (type == STORE_BILL_QUANTITY)
            {
                return ShareDataStorage.NewStorage(type, DataStorage_Bill_Quantity);
            }
            else if (type == STORE_MATERIAL)
            {
                return ShareDataStorage.NewStorage(type, DataStorage_Material);
            }
            else if (type == STORE_RATION)
            {
                return ShareDataStorage.NewStorage(type, DataStorage_Ration);
            }
            else if (type == STORE_RATIONLSM)
            {
                return ShareDataStorage.NewStorage(type, DataStorage_RationLsm);
            }
            else if (type == STORE_RATION_QUANTITY)
            {
                return ShareDataStorage.NewStorage(type, DataStorage_Ration_Quantity);
            }
            else if (type == STORE_IMP_QUANTITY)
            {
                return ShareDataStorage.NewStorage(type, DataStorage_Imp_Quantity);
            }
            else if (type == STORE_MAIN_QUANTITY)
            {
                return ShareDataStorage.NewStorage(type, DataStorage_Main_Quantity);
            }
            else if (type == STORE_STANDARD_QUANTITY)
            {
                // Example: 10012 goes here with the name "标准设计工程量明细". The library-component id
                // 10014 has its own branch further down.
                return ShareDataStorage.NewStorage(type, DataStorage_Standard_Quantity);
            }
            else if (type == STORE_COMBINATION_QUANTITY)
            {
                return ShareDataStorage.NewStorage(type, DataStorage_Combination_Quantity);
            }
            else if (type == STORE_LIB_COMBINATION)
            {
                return ShareDataStorage.NewStorage(type, DataStorage_Lib_Combination);
            }
            else if (type == STORE_LIB_STANDARD)
            {
                return ShareDataStorage.NewStorage(type, DataStorage_Lib_Standard);
            }
            else if (type == STORE_CATALOG_OTHERITEMBILL)
            {
                return ShareDataStorage.NewStorage(type, DataStorage_Catalog_ItemBill);
            }
            else if (type == STORE_QUANTITY_OTHERITEMBILL)
            {
                return ShareDataStorage.NewStorage(type, DataStorage_Quantity_ItemBIll);
            }
            else if (type == STORE_BILLCHARACTER)
            {
                return ShareDataStorage.NewStorage(type, DataStorage_BillCharacter);
            }
            else if (type == STOREL_LIB_CATALOG)
            {
                // The branches for 10019 to 10023 follow the same pattern as those above. Each
                // returns the slot registered by the getter under that id and name.
                return ShareDataStorage.NewStorage(type, DataStorage_LIB_Catalog);
            }
            else if (type == STOREL_RELATION_RATION)
            {
                return ShareDataStorage.NewStorage(type, DataStorage_Relation_Ration);
            }
            else if (type == STOREL_EARTH)
            {
                return ShareDataStorage.NewStorage(type, DataStorage_Earth);
            }
            else if (type == STOREL_BATCH_PROJECT)
            {
                return ShareDataStorage.NewStorage(type, DataStorage_Batch_Project);
            }
            else if (type == STOREL_REPORT_HEAD_PROJECT)
            {
                // The last matched id is 10023. Any larger id falls through to the null branch.
                return ShareDataStorage.NewStorage(type, DataStorage_ReportHead);
            }
            else
            {
                // Reached for any id outside the 20 branches above. This includes unknown values
                // and the fee ids 10003, 10004 and 10005, so callers must check the result for
                // null.
                return null;
            }
        }
    }
}
