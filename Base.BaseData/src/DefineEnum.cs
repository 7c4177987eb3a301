using System;
using System.ComponentModel;


namespace Base.BaseData
{
    /// <summary>
    /// 定义基本类型
    /// </summary>
    public class DefineEnum
    {
        /// <summary>
        /// Values are fixed explicitly at 0, 1 and 2.
        /// </summary>
        public enum CalculationStatusEnum
        {
            UNSETTLED = 0,
            RUNNING = 1,
            DONE = 2
        }
        /// <summary>
        /// 结果属性
        /// </summary>
        public enum QuantityType
        {
            /// <summary>
            /// 未知类型
            /// </summary>
            UNKNOW_TYPE,
            /// <summary>
            /// ROOT
            /// </summary>
            TOP,
            /// <summary>
            /// 资源子目
            /// </summary>
            CATALOG,
            /// <summary>
            /// 定额
            /// </summary>
            RATION,
            /// <summary>
            /// 材料
            /// </summary>
            MATERIAL,
            /// <summary>
            /// 机械
            /// </summary>
            EQUIPMENT,
            /// <summary>
            /// 配合比
            /// </summary>
            MIXTURERATIO,
            /// <summary>
            /// 动态机械
            /// </summary>
            DEFINE,
            /// <summary>
            /// 独立费用
            /// </summary>
            SINGLEFEE,
            /// <summary>
            /// 清单
            /// </summary>
            BILL,
            /// <summary>
            /// 组合定额
            /// </summary>
            COMBINATION,
            /// <summary>
            /// 计费类型
            /// </summary>
            LSMTYPE,
            /// <summary>
            /// 模块节点
            /// </summary>
            MODULE,
            /// <summary>
            /// 子模块节点
            /// </summary>
            SUBSMODULE,
            /// <summary>
            /// 方案
            /// </summary>
            SCHEME,
            /// <summary>
            /// 单项工程清单
            /// </summary>
            ITEMBILL,
            /// <summary>
            /// 方案清册
            /// </summary>
            QUANTITYLIST,
            /// <summary>
            /// 工料机汇总表
            /// </summary>
            MATERIALLIST,
            /// <summary>
            /// 全部（材料和设备一起汇总）
            /// </summary>
            ALL,
            /// <summary>
            /// 修编项目子类、修编招标/外购目录（其他版本的节点，本版不生成）
            /// </summary>
            REPAIRSUBTYPE,
            REPAIRCATALOGZB,
            REPAIRCATALOGWG
        };

        /// <summary>
        /// 工程类型
        /// </summary>
        public enum ProjectType
        {
            /// <summary>
            /// 未知
            /// </summary>
            UNKNOW_TYPE,
            /// <summary>
            /// 技改
            /// </summary>
            IMP,
            /// <summary>
            /// 检修
            /// </summary>
            MAIN,
            /// <summary>
            /// 市政道路工程、市政质量管理报验单（其他版本的工程类型，本版不生成）
            /// </summary>
            MUNICIPAL_ROAD, MUNICIPAL_QUALITY_FORM
        };

        /// <summary>
        /// 工程计价模式
        /// </summary>
        public enum ProjectMode
        {
            /// <summary>
            /// 未知
            /// </summary>
            UNKNOW_TYPE,
            /// <summary>
            /// 定额计价
            /// </summary>
            RATION,
            /// <summary>
            /// 清单计价
            /// </summary>
            BILL
        };

        /// <summary>
        /// 计费分区
        /// </summary>
        public enum AreaType
        {
            /// <summary>
            /// Uses implicit values starting at 0, so UNKNOW_TYPE is 0 and ONE through FIVE are 1
            /// through 5.
            /// </summary>
            UNKNOW_TYPE,
            ONE,
            TWO,
            THREE,
            FOUR,
            FIVE
        };

        /// <summary>
        /// 取费类型
        /// </summary>
        public enum FeeType
        {
            UNKNOW_TYPE,
            COLLECTFEE,//集体土地征用费
            OTHERFEE,//其他
            TOTALFEE,//总费用
        };

        /// <summary>
        /// 定额类型
        /// </summary>
        public enum RelationType
        {
            /// <summary>
            /// NULL is an ordinary member name here, with value 0.
            /// </summary>
            NULL,		/* 没有任何关联项目 */
            COMBINATION,/* 关联到组合定额 */
            MODULE,		/* 关联到模块节点 */
            BILLORDER	/* 关联到清单子目（本版不生成） */
        };

        /// <summary>
        /// 规划地区
        /// </summary>
        public enum NetworkArea
        {
            /// <summary>
            /// 村镇
            /// </summary>
            VILLAGE,
            /// <summary>
            /// 县城以上
            /// </summary>
            OTHER
        };

        /// <summary>
        /// 资源定额类型
        /// </summary>
        public enum ResCatalogType
        {
            UNKNOW_TYPE,
            CATALOG,
            MOUDLE,
            SUBMOUDLE,
            COMNATION,
            TOP_CATALOG, //顶层目录
            BILLLIST //清单子目（本版不生成）
        };

        /// <summary>
        /// 主附材料类型
        /// </summary>
        public enum LsmType
        {
            UNKNOW_TYPE,
            LABOR,
            MIXTURERATIO,
            STURFF,
            MACHINE
        };

        /// <summary>
        /// 计价阶段
        /// </summary>
        public enum StatisticsType
        {
            /// <summary>
            /// The implicit values are 0, 1, 2 and 3; EARTHWORK is 3.
            /// </summary>
            UNKNOW_TYPE,
            TRANSPORT,
            AREASET,
            EARTHWORK,
            /// <summary>
            /// Set explicitly to 3, so ACCROSS has the same value as EARTHWORK. Both names parse to
            /// one value, and ToString on 3 may give either name.
            /// </summary>
            ACCROSS = 3
        };

        /// <summary>
        /// 数据文件类型
        /// </summary>
        public enum DataOperation
        {
            /// <summary>
            /// 读取数据库保存的数据
            /// </summary>
            NORMAL,
            /// <summary>
            /// 用户界面修改数据
            /// </summary>
            CHANGE,
            /// <summary>
            /// 新增节点
            /// </summary>
            ADD,
            /// <summary>
            /// 删除节点
            /// </summary>
            DELETE,
            /// <summary>
            /// 替换节点
            /// </summary>
            REPLACE,
        };
        /// <summary>
        /// 资源库类型
        /// </summary>
        public enum ResourceTypeEnum
        {
            /// <summary>
            /// 未知资源类型
            /// </summary>
            UNKNOW_TYPE,
            /// <summary>
            /// 定额库类型
            /// </summary>
            RATION_LIB,
            /// <summary>
            /// 工料机库类型
            /// </summary>
            MATERIAL_LIB,
            /// <summary>
            /// 清单库类型
            /// </summary>
            BILL_LIB,
            /// <summary>
            /// 费用库类型
            /// </summary>
            RCJ_LIB,
            /// <summary>
            /// 通用知识库类型
            /// </summary>
            GROUPWARE_LIB,
            /// <summary>
            /// 其他类型,节目文件、模块知识配置等
            /// </summary>
            ONLY_LIB,
            /// <summary>
            /// 标准设计文件
            /// </summary>
            STANDARDDESIGN_LIB
        };
        /// <summary>
        /// 检修改造的类型
        /// </summary>
        public enum MaterialState
        {
            /// <summary>
            /// 非检修或改造工程的工料机
            /// </summary>
            UNKNOWMATERIAL,
            /// <summary>
            /// 新购材料数
            /// </summary>
            NEWMATERIAL,
            /// <summary>
            /// 拆除材料
            /// </summary>
            ORIGINALMATERIAL,
            /// <summary>
            /// 退旧材料
            /// </summary>
            BACKOUTMATERIAL,
            /// <summary>
            /// 全检修改造工料机
            /// </summary>
            CHANGEMATERIAL
        };

        /// <summary>
        /// 专业类型
        /// </summary>
        public enum SpecialityType
        {
            /// <summary>
            /// 未知专业类型
            /// </summary>
            UNKNOW_TYPE,
            /// <summary>
            /// 全部
            /// </summary>
            ALL,
            /// <summary>
            /// 建筑
            /// </summary>
            BUILD,

            /// <summary>
            /// 安装
            /// </summary>
            INSTALL,

            /// <summary>
            /// 拆除
            /// </summary>
            BACKOUT,
            /// <summary>
            /// 电力电缆
            /// </summary>
            CABLES,
            /// <summary>
            /// 架空线路
            /// </summary>
            OVERHEADLINES,
            /// <summary>
            /// 主网线路
            /// </summary>
            MAIN,
            /// <summary>
            /// 组合定额专业类型
            /// </summary>
            COMBINATION,
            /// <summary>
            /// 其他组合定额专业类型
            /// </summary>
            COMBINATION_OTHER,
            /// <summary>
            /// 光纤通信（本版目录类别不生成）
            /// </summary>
            COMMUNICATION,
            /// <summary>
            /// 地面赔偿（本版目录类别不生成；其独立费不计入清单合计）
            /// </summary>
            GROUND_BARE_DAMAGE
        };

        /// <summary>
        /// 模块工程专业类型
        /// </summary>
        public enum ModelProfessionalType
        {
            UNKNOW_TYPE,
            SUBSTATION,
            OVERHEADLINES,
            CABLES,
            COMMUNICATION,
            SINGLEPROJECT
        };

        /// <summary>
        /// 模块工程专业类型
        /// </summary>
        public enum ModelProjectType
        {
            UNKNOW_TYPE,
            DISTRIBUTIONSYSTEMPIC,   //配电系统图
            ELECTRICALLAYOUT,        //电气总平面图
            DEVICECONNECTIONPIC,     //设备连接示意图
            SYSTEMWIRINGPIC,          //系统接线模块
            DISTRIBUTIONBOXSYSTEMPIC, //配电箱系统图 
            NOPOWERBOXSYSTEMDIAGRAM,  //无能源箱系统图 
            INSTALLMODULE,           //安装模块
            CONCRETERODASSEMBLYPIC,  //砼杆组装图
            BOLTSTEELTOWERASSEMBLYPIC,//螺栓钢塔组装图
            WELDINGSTEELTOWERASSEMBLYPIC,//尖栓钢塔组装图
            STEELPOLEASSEMBLYPIC,    //钢管杆组装图
            TENKVSWITCHCABLEPIC,     //10kV 开关柜电缆连接图
            EMBEDDEDMODULE,          //预埋件模块
            EXHAUSTPIPEMODULE,       //排管模块
            CABLECHANNELMODULE,      //电缆通道模块
            BRIDGEMODULEMODULE ,     //桥架模块 
            DISTRIBUTIONAUTOTWOTIMES,//配变备自投
            PTORSTATIONCONNECTPIC,   //PT或站用变连接示意图
            AUTOSWITCH               //自切开关柜
        };

        /// <summary>
        /// Implicit values from 0, so COMMON_SOIL is 0. Reordering the members changes any stored
        /// numbers.
        /// </summary>
        public enum SoilPropertyType //土壤类型
        {
            COMMON_SOIL,				//一般土
            HARD_SOIL,				    //硬土
            LOOSE_GRAVEL,			    //松砂石
            ROCK_BLAST,			        //岩石爆破
            ROCK_DIG,					//岩石开挖
            PUDDLE,				        //泥水
            DRIFT_SAND,			        //流砂
            DRY_SAND			        //干砂
        };

        /// <summary>
        /// Implicit values from 0, with PLAIN as 0.
        /// </summary>
        public enum TerrainType //地形
        {
            PLAIN, //平地
            HILL,   //丘陵
            HILLYAREA,  //山区
            MARSH,  //泥沼地带
            MOUNTAIN,   //高山林地
            DESERT  //沙漠
        };

        /// <summary>
        /// 外框软件系统标识或类型
        /// </summary>
        public enum SubProjectType
        {
            UNKNOW_TYPE,
            SUBSTATION,
            OVERHEADLINES,
            CABLES,
            COMMUNICATION
        };

        public enum TenderType
        {
            UNKNOW_TYPE,
            TENDER_TYPE
        };

        /// <summary>
        /// 工料机归总类型
        /// </summary>
        public enum CombinationType
        {
            /// <summary>
            /// 正常使用
            /// </summary>
            NORMAL,

            /// <summary>
            /// 自建工料机归总使用
            /// </summary>
            MODULE,

            /// <summary>
            /// 方案材料明细专用
            /// </summary>
            SCHEME
        };
        /// <summary>
        /// 特性列表
        /// 实际值不要轻易修改
        /// </summary>
        public enum Features
        {
            // 线路跨区
            LineAccross = 0,

            // 典型造价
            TypicalCost = 1,

            // 技改检修
            ImpMain = 2,

            // 建设类别开关
            ConstructionTypeOption = 3,

            // 零星材料子目
            SporadicItem = 4,

            // 特殊费
            SpecialFee = 5,

            // 勘测费
            SurveyFee = 6,

            // 清单专业划分
            BillProject = 7,

            // 材料入库格式
            MaterialListFormat = 8,

            // 输变电工程专业类型
            ProjectTypeOption = 9,

            // 多材料库加载
            MultiMaterialLib = 10,

            // 工程盈亏编辑
            ProjectProfit = 11,

            // 工程审核
            ProjectReview = 12,

            // 工程材料费编辑
            MaterialTakeRation = 13,

            // 设计费编辑
            LockDesignFee = 14,

            //是否开启输出0,4表格
            ExportTableOneAndFour = 15,

            //是否使用其它系统的特殊字段
            ShowOtherField = 16,

            //是否可以编辑本地的电力建设定额信息
            CatalogEdit = 17,

            // 输变电模块对应的子模块（架空线路）
            LongDistance = 18,

            // 电力建设概预算系统南方网协议
            WelnoNorworkProtocol = 19,

            //导出清单综合单价分析表
            ExportBillPriceAnalysis = 20,

            // 调增系数同时调整定额工料机（技改）
            AjustRationForAjustRate = 21,

            // 批量建立工程（配电）
            BatchCreatProject = 22,

            /// <summary>
            /// 是否可以只保存工程，不计算
            /// </summary>
            OnlySaveProject = 23,

            /// <summary>
            /// 选择是否移除CTP logo
            /// </summary>
            RemoveCtpLogo = 24,

            /// <summary>
            /// 选择是否自动升级
            /// </summary>
            UpdateVersion = 25,

            /// <summary>
            /// 选择是否弹出典型编辑窗口
            /// </summary>
            TypicalBlankEdit = 26,

            // 企业定额工料机结构(材料类型与材料用途)
            企业定额工料机结构 = 27,

            // 合并材料时材料类型也须相同
            Lh = 28,

            // 规划总算表拆分静态/动态投资（利润率）
            PlanningTotalDiv = 29,

            // 土石方统计时计入材料、设备的挖方另计加工、加工修正
            EarthSelfProcess = 30,

            // 土方列表显示并计算单坑土方量
            SHOW_EARTHWORK_SOIL_QUANTITY = 31,

            // 预算类型取地区的预决算类型列表（施工图预算等），隐藏高级选项
            隐藏预决算类型 = 32,

            // 工程文件管理默认显示配网定额计价工程
            COMMON_SPCADVICE_ENABLE = 33
        };

        /// <summary>
        /// 软件版本类型
        /// </summary>
        public enum SoftType
        {
            /// <summary>
            /// Implicit values 0 to 3.
            /// </summary>
            UNKNOW_TYPE, PROJECT_EDE, PROJECT_IMPMAIN,
            /// <summary>
            /// 石油管道
            /// </summary>
            PETROLEUM_PIPELINE
        };

        /// <summary>
        /// 软件启动更新策略类型
        /// </summary>
        public enum RunUpdateMethod
        {
            /// <summary>
            /// 自动更新
            /// </summary>
            AUTOUPDATE,

            /// <summary>
            /// 手动更新
            /// </summary>
            MANUALUPDATE,

            /// <summary>
            /// Comes last, so the unknown method is value 2, not 0 as in the other enums here.
            /// </summary>
            UNKNOW_METHOD
        };

        /// <summary>
        /// 特殊地区类型
        /// </summary>
        public enum SoftAreaVersion
        {
            STANDARD,//标准版本
            GUANG_ZHOU,//广州
            SHEN_ZHEN,//深圳
            GUANG_XI,//广西
            YUN_NAN,//云南
            GUI_ZHOU,//贵州
            HU_NAN,//湖南
            DONG_GUAN,//东莞
            SI_CHUAN,//四川
            NEI_MENG_GU,//内蒙自治区
            /// <summary>
            /// The unknown member comes last; the default value 0 is STANDARD.
            /// </summary>
            UNKNOW_AREAR//未知版本
        };
        /// <summary>
        /// 报表显示类型
        /// </summary>
        public enum DisplayViewType
        {
            UNKNOWN,
            DIST_BILL_VIEW,
            DIST_BILL_TRENDER_VIEW,
            DIST_BILL_ALL_VIEW
        }
        public enum ReportPosition
        {
            HEADER,
            TITLE,
            SUBTITLE,
            FOOTER
        }
        public enum BillCodeFillType
        {
            QuantityEdit,
            Combination,
            UnFill
        }
        public enum DefaultFilePathEnum
        {
            /// <summary>
            /// 导入标准定额
            /// </summary>
            RESOURCE_DISTRIBUTE_STANDDESIGN,
            /// <summary>
            /// 导入子目定额
            /// </summary>
            RESOURCE_DISTRIBUTE_RATION,
            /// <summary>
            /// 导入单项费用
            /// </summary>
            RESOURCE_DISTRIBUTE_SIGLEFEE,
            /// <summary>
            /// 导入图元清单和指引
            /// </summary>
            RESOURCE_DISTRIBUTE_BILLGUIDE,
            /// <summary>
            /// 导入工料机
            /// </summary>
            RESOURCE_DISTRIBUTE_MATERIAL,
            /// <summary>
            /// 导入组合定额
            /// </summary>
            RESOURCE_DISTRIBUTE_COMBINATION,
            /// <summary>
            /// 导入单元清单记录
            /// </summary>
            RESOURCE_DISTRIBUTE_BILL_TYPICAL,
            /// <summary>
            /// 导入子目记录
            /// </summary>
            RESOURCE_DISTRIBUTE_RATION_TYPICAL,
            /// <summary>
            /// 导入子目定额
            /// </summary>
            RESOURCE_IMPMAIN_RATION,
            /// <summary>
            /// 导入工料机
            /// </summary>
            RESOURCE_IMPMAIN_MATERIAL,
            /// <summary>
            /// 导入单项费用
            /// </summary>
            RESOURCE_IMPMAIN_SIGLEFEE,
            /// <summary>
            /// 导入调整系数目录
            /// </summary>
            TEMPLATE_DISTRIBUTE_RATEADJUST,

            TEMPLATE_DISTRIBUTE_RATION_PROJECT,
            TEMPLATE_DISTRIBUTE_RATION_OTHERFEE,
            TEMPLATE_DISTRIBUTE_RATION_TOTALFEE,
            TEMPLATE_DISTRIBUTE_RATION_INSTALLFEE,
            TEMPLATE_DISTRIBUTE_RATION_BUILDFEE,

            TEMPLATE_DISTRIBUTE_BILL_PROJECT,
            TEMPLATE_DISTRIBUTE_BILL_OTHERFEE,
            TEMPLATE_DISTRIBUTE_BILL_TOTALFEE,
            TEMPLATE_DISTRIBUTE_BILL_TRENDER_TOTALFEE,
            TEMPLATE_DISTRIBUTE_BILL_INSTALLFEE,
            TEMPLATE_DISTRIBUTE_BILL_BUILDFEE,
            TEMPLATE_DISTRIBUTE_BILL_INSTALLCOMPREHENSIVE,
            TEMPLATE_DISTRIBUTE_BILL_BUILDCOMPREHENSIVE
        }

        /// <summary>
        /// Bit flags: members combine with |, so EDE | IMP is 3. New members need the next power of
        /// two, which is 8.
        /// </summary>
        [Flags]
        public enum DogType
        {
            /// <summary>
            /// The Description text holds display names read through System.ComponentModel.
            /// </summary>
            [Description("空")]
            NULL = 0,

            [Description("配网")]
            EDE = 1,

            [Description("技改")]
            IMP = 2,

            [Description("检修")]
            MAIN = 4
        }

        /// <summary>
        /// 典型造价模块一般条件表的列号: 第1、2列为类型名称, 第3至8列为六种地形
        /// </summary>
        public enum GeneralConditionsCols
        {
            PageType = 1,
            PageType2 = 2,
            PageVoltageGrade = 3,
            PageLandscapeArea = 8
        }

        /// <summary>
        /// The member names are Chinese identifiers, so ToString and Enum.Parse work with those
        /// exact strings.
        /// </summary>
        public enum TypicalProjectType
        {
            室内配电站,
            开关站,
            台架变,
            箱式变,
            电缆分接箱,
            架空线路,
            电缆线路
        }

    }
}
