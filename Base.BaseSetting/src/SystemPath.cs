/*
 * Central table of locations for the application, with every folder and settings file built from
 * the directory that holds the executable. Extension and filter strings fix the file types the
 * program reads and writes. Folder properties compute their path on each read and create the
 * directory if it is missing, so callers can write into them at once. Plain static fields are
 * computed once, when the type is first used, and are never checked on disk. Three properties read
 * system.ini beside the executable, and the image lists and icon come from one shared FormImages
 * instance.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using Data.DataAccess;
using Base.BaseData;
using IniClass;

namespace Base.BaseSetting
{
    /// <summary>
    /// All members are static, so every path and image list here is shared by the whole process.
    /// </summary>
    public class SystemPath
    {
        /// <summary>
        /// 获取程序的启动目录，用来初始化程序基础数据
        /// </summary>
        static string m_aplicationPath = Path.GetDirectoryName(Application.ExecutablePath);
        /// <summary>
        /// Has no setter. The value is the executable's folder without a trailing backslash, so
        /// every path below adds its own separator.
        /// </summary>
        public static string ApplicationPath
        {
            get { return m_aplicationPath; }
        }

        /// <summary>
        /// 记录当前打开项目的路径（初始为启动路径）
        /// </summary>
        static string m_openProjectDir = Path.GetDirectoryName(Application.ExecutablePath);
        /// <summary>
        /// Starts as the executable folder but can be set. Changing it affects no path in this
        /// class, since they all derive from ApplicationPath.
        /// </summary>
        public static string OpenProjectDir
        {
            get { return m_openProjectDir; }
            set { m_openProjectDir = value; }
        }

        /// <summary>
        /// A FormImages form is built once, when SystemPath is first used, and every image property
        /// below reads from this one instance.
        /// </summary>
        static FormImages m_imagesForm = new FormImages();
        public static Icon FormIcon
        {
            // GetFormIcon is called on every read; the icon is not cached here.
            get { return m_imagesForm.GetFormIcon(); }
        }

        /// <summary>
        /// 各种尺寸的ImageList
        /// </summary>
        public static ImageList ImageList1514
        {
            // Each ImageList property returns the list held by m_imagesForm, so all callers get
            // the same list objects.
            get { return m_imagesForm.ImageList1514; }
        }

        public static ImageList ImageList1212
        {
            get { return m_imagesForm.ImageList1212; }
        }

        public static ImageList ImageList1616
        {
            get { return m_imagesForm.ImageList1616; }
        }

        public static ImageList ImageList1818
        {
            get { return m_imagesForm.ImageList1818; }
        }

        public static ImageList ImageList3232
        {
            get { return m_imagesForm.ImageList3232; }
        }

        public static ImageList ImageList1717
        {
            get { return m_imagesForm.ImageList1717; }
        }

        public static ImageList ImageListLogo
        {
            // Named ImageListLogo here but backed by the form's ImageListCtpLogo.
            get { return m_imagesForm.ImageListCtpLogo; }
        }

        /// <summary>
        ///日志文件夹目录 
        /// </summary>
        public static string Log
        {
            get
            {
                string str;
                // Unlike the resource library folders below, this path has no trailing backslash,
                // so LogFile inserts one.
                str = ApplicationPath + @"\log";

                // Checked on every read, so a folder deleted while the program runs is made again.
                // CreateDirectory also creates any missing parent folders.
                if (!Directory.Exists(str))
                {
                    Directory.CreateDirectory(str);
                }

                return str;
            }
        }

        /// <summary>
        ///日志文件全名 
        /// </summary>
        public static string LogFile
        {
            get
            {
                string str;
                // The file name is the current date in yyyyMMdd form, so a run that crosses
                // midnight moves on to a new file. Reading Log here creates the folder, but the
                // file itself is not created.
                str = string.Format(@"{0}\{1}.txt", Log, DateTime.Now.ToString("yyyyMMdd"));
                return str;
            }
        }

        /// <summary>
        /// 定额资源库目标
        /// </summary>
        public static string RationLib
        {
            get
            {
                string str;
                // The resource library paths end with a backslash, so a file name can be appended
                // directly. The template and temporary folders further down have no trailing
                // backslash.
                str = ApplicationPath + @"\资源库\定额库\";
                if (!Directory.Exists(str))
                {
                    Directory.CreateDirectory(str);
                }

                return str;
            }
        }

        /// <summary>
        /// Excel资源库目录
        /// </summary>
        public static string ExcelLib
        {
            get
            {
                string str;
                // Names the same folder as the ExcelLibPath field below, but with a trailing
                // backslash, and this property also creates the folder.
                str = ApplicationPath + @"\资源库\Excel资源库\";
                if (!Directory.Exists(str))
                {
                    Directory.CreateDirectory(str);
                }

                return str;
            }
        }

        /// <summary>
        /// 设备材料库目录
        /// </summary>
        public static string MeterialLib
        {
            get
            {
                string str;
                str = ApplicationPath + @"\资源库\设备材料库\";
                if (!Directory.Exists(str))
                {
                    Directory.CreateDirectory(str);
                }

                return str;
            }
        }

        /// <summary>
        /// 组合件库目录
        /// </summary>
        public static string CombinationLib
        {
            get
            {
                string str;
                str = ApplicationPath + @"\资源库\组合件库\";
                if (!Directory.Exists(str))
                {
                    Directory.CreateDirectory(str);
                }

                return str;
            }
        }

        /// <summary>
        /// 标准设计库目录
        /// </summary>
        public static string StandardDesignLib
        {
            get
            {
                string str;
                str = ApplicationPath + @"\资源库\标准设计库\";
                if (!Directory.Exists(str))
                {
                    Directory.CreateDirectory(str);
                }

                return str;
            }
        }

        public static string SingleFeeLib
        {
            get
            {
                string str;
                str = ApplicationPath + @"\资源库\独立费库\";
                if (!Directory.Exists(str))
                {
                    Directory.CreateDirectory(str);
                }

                return str;
            }
        }
        /// <summary>
        /// 导出典造表目录
        /// </summary>
        public static string TypicalCostLib
        {
            // Not a separate folder. Reading it returns StandardDesignLib and so also creates that
            // folder.
            get { return StandardDesignLib; }
        }
        /// <summary>
        /// 定额调整典造拆组合件
        /// </summary>
        public static string TypicalCostLib4Ration
        {
            // Likewise just returns CombinationLib, with the same create-on-read effect.
            get { return CombinationLib; }
        }

        /// <summary>
        /// 用户工程库目录
        /// </summary>
        public static string UserProjectPath
        {
            // Resolves the user project folder in three steps. A FilePath entry under UserProject
            // in system.ini wins if it names an existing folder. Otherwise the default
            // ApplicationPath\用户工程 is used and written back. Finally the chosen folder is created
            // if missing.
            get
            {
                string str = ApplicationPath;
                INIClass ipm = new INIClass(ApplicationPath + "\\system.ini");
                // The ini file is opened afresh on every read. The same file backs
                // UserLastBrowsedProjectType and FrequentlyFolderShortcuts.
                string strFilePath = ipm.IniReadValue("UserProject", "FilePath");
                // A configured folder that no longer exists counts as unset, so this read replaces
                // the ini entry with the default.
                if (strFilePath != null && strFilePath != string.Empty && System.IO.Directory.Exists(strFilePath))
                {
                    str = strFilePath;
                }
                else
                {
                    // The default is appended only when the executable folder is not itself named
                    // 用户工程. In that case the ini is not written and the executable folder is used
                    // as it stands.
                    if (!str.EndsWith(@"\用户工程"))
                    {
                        str += @"\用户工程";
                        // Once the default is stored and its folder exists, later reads find the
                        // FilePath entry and take the first branch.
                        ipm.IniWriteValue("UserProject", "FilePath", str);
                    }
                }
                // Runs on every read but only has an effect for the default path, since a
                // configured path has already passed the Exists test.
                if (!Directory.Exists(str))
                {
                    Directory.CreateDirectory(str);
                }
                return str;
            }
        }
        /// <summary>
        /// 用户上一次打开的项目类型
        /// </summary>
        public static string UserLastBrowsedProjectType
        {
            // Reads BrowsedProjectType from the UserProject section each time. A null or empty
            // value comes back as an empty string, never null.
            get
            {
                string strProjectType = "";
                INIClass ipm = new INIClass(ApplicationPath + "\\system.ini");
                string strBrowsedProjectType = ipm.IniReadValue("UserProject", "BrowsedProjectType");
                if (!string.IsNullOrEmpty(strBrowsedProjectType))
                {
                    strProjectType = strBrowsedProjectType;
                }
                return strProjectType;
            }
        }

        /// <summary>
        /// 常用文件夹快捷方式
        /// </summary>
        public static ArrayList FrequentlyFolderShortcuts
        {
            // Builds a new ArrayList on every read from the FrequentlyFolders entry, so changes
            // made to the returned list are not stored back.
            get
            {
                string strFrequentlyFoldersInfo = "";
                ArrayList frequentlyFoldersPath = new ArrayList();
                INIClass ipm = new INIClass(ApplicationPath + "\\system.ini");
                strFrequentlyFoldersInfo = ipm.IniReadValue("UserProject", "FrequentlyFolders");
                if (!string.IsNullOrEmpty(strFrequentlyFoldersInfo))
                {
                    // Split keeps empty pieces. "A|B" gives two entries, while "A||B" or a
                    // trailing '|' adds an empty-string entry.
                    string[] strFrequentlyFolders = strFrequentlyFoldersInfo.Split('|');
                    frequentlyFoldersPath.AddRange(strFrequentlyFolders);
                }
                // The list is empty when the entry is missing or empty.
                return frequentlyFoldersPath;
            }
        }

        /// <summary>
        /// 工程模板库目录
        /// </summary>
        public static string ProjectTemplatePath
        {
            get
            {
                string str;
                // The template folder paths carry no trailing backslash, so callers must add one
                // before a file name.
                str = ApplicationPath + @"\模板库\工程模板";
                if (!Directory.Exists(str))
                {
                    Directory.CreateDirectory(str);
                }

                return str;
            }
        }
        /// <summary>
        /// 调整系数模板库目录
        /// </summary>
        public static string AdjustRateTemplatePath
        {
            get
            {
                string str;
                str = ApplicationPath + @"\模板库\调整系数模板";
                if (!Directory.Exists(str))
                {
                    Directory.CreateDirectory(str);
                }

                return str;
            }
        }
        /// <summary>
        /// 临时文件夹
        /// </summary>
        public static string ProjectTemporaryPath
        {
            get
            {
                string str;
                // Sits beside the executable rather than in the system temp folder, and is created
                // on read like the others.
                str = ApplicationPath + "\\临时工程";
                if (!Directory.Exists(str))
                {
                    Directory.CreateDirectory(str);
                }

                return str;
            }
        }
        /// <summary>
        ///招投标总算 模板路径
        /// </summary>
        public static string TotalFeeTenderTableTemplatePath = ApplicationPath + @"\模板库\招投标总算模板";

        /// <summary>
        ///其他费模板 模板路径
        /// </summary>
        public static string OtherFeeTableTemplatePath = ApplicationPath + @"\模板库\其他费模板";

        /// <summary>
        ///总算 模板路径
        /// </summary>
        public static string TotalFeeTableTemplatePath = ApplicationPath + @"\模板库\总算模板";

        /// <summary>
        ///取费 模板路径
        /// </summary>
        public static string CollectFeeTableTemplatePath = ApplicationPath + @"\模板库\取费模板";

        /// <summary>
        ///Excel资源库  模板路径
        /// </summary>
        public static string ExcelLibTemplatePath = ApplicationPath + @"\模板库\Excel资源库模板";

        /// <summary>
        ///编制说明 模板路径
        /// </summary>
        public static string WeaveIntroduceTemplatePath = ApplicationPath + @"\模板库\编制说明模板";

        /// <summary>
        ///Excel资源库文件夹
        /// </summary>
        public static string ExcelLibPath = ApplicationPath + "\\资源库\\Excel资源库";

        /// <summary>
        ///批添加Excel模板库文件夹
        /// </summary>
        public static string BatchWeaveExcelTemplatePath = ApplicationPath + @"\模板库\Excel导出模板\配网";

        /// <summary>
        /// 资源库文件类型,binary
        /// </summary>
        public static string RESOURCE_FILE_TYPE = ".binary";

        /// <summary>
        /// 典造库文件类型,typical
        /// </summary>
        public static string MODULE_FILE_TYPE = ".typical";

        /// <summary>
        /// Excel资源库文件类型
        /// </summary>
        public static string EXCEL_FILE_TYPE = ".xls";

        /// <summary>
        /// Excel文件过滤靠
        /// </summary>
        public static string EXCEL_FILE_FILTER = "*.xls";

        /// <summary>
        /// 配网工程文件
        /// </summary>
        public static string PROJCET_FILE_FILTER = "*.ctp*prj";

        /// <summary>
        /// 工程文件类型,cymerio
        /// </summary>
        public static string PROJECT_INNER_FILE_TYPE = ".cymerio";

        /// <summary>
        /// 配网工程文件，ctpdrcprj
        /// </summary>
        public static string DISTRIBUTION_RATION_FILE_TYPE = ".ctpdrcprj";

        /// <summary>
        /// 配网工程文件，ctpdbprj
        /// </summary>
        public static string DISTRIBUTION_BILL_FILE_TYPE = ".ctpdbprj";

        /// <summary>
        /// 配网工程文件，ctpprj,已不用
        /// </summary>
        public static string OLD_DISTRIBUTION_BILL_FILE_TYPE = ".ctpprj";

        /// <summary>
        /// 批量工程文件类型,ctpprjs
        /// </summary>
        public static string BATCH_PROJECT_FILE_TYPE = ".ctpprjs";

        /// <summary>
        /// 批量工程过滤靠
        /// </summary>
        public static string BATH_PROJCET_FILE_FILTER = "*.ctp*prj*";

        /// <summary>
        /// 其他费文件类型,pfee
        /// </summary>
        public static string SPECIAL_FEE_FILE_TYPE = ".pfee";

        /// <summary>
        /// 零星费文件类型,sfee
        /// </summary>
        public static string SPORADIC_ITEM_FILE_TYPE = ".sfee";

        /// <summary>
        /// 勘测文件类型,vfee
        /// </summary>
        public static string SURVEY_FEE_FILE_TYPE = ".vfee";

        /// <summary>
        /// 其他费文件类型,ofee
        /// </summary>
        public static string OTHER_FEE_FILE_TYPE = ".ofee";

        /// <summary>
        /// 总算(招投标)文件类型,ttfee
        /// </summary>
        public static string TOTAL_FEE_TENDER_FILE_TYPE = ".ttfee";

        /// <summary>
        /// 取费文件类型,cfee
        /// </summary>
        public static string COLLECT_FEE_FILE_TYPE = ".cfee";

        /// <summary>
        /// 总算(定额)文件类型,tfee
        /// </summary>
        public static string TOTAL_FEE_FILE_TYPE = ".tfee";

        /// <summary>
        /// 报表格式文件类型,rff
        /// </summary>
        public static string REPORT_FORMAT_FILE_TYPE = ".rff";

        /// <summary>
        /// 报表打印状态文件类型,rpsf
        /// </summary>
        public static string REPORT_PRINT_STATE_TYPE = ".rpsf";

        /// <summary>
        /// 报表模板文件类型,grf
        /// </summary>
        public static string REPORT_Template_FILE_TYPE = ".grf";

        /// <summary>
        /// 报表用户格式化文件类型,user
        /// </summary>
        public static string REPORT_USER_FILE_TYPE = ".user";

        /// <summary>
        /// 技改土建文件类型
        /// </summary>
        public static string BUILD_FEE_TYPE = ".build";

        /// <summary>
        /// 技改安装文件类型
        /// </summary>
        public static string INSTALL_FEE_TYPE = ".install";

        /// <summary>
        /// 技改拆除文件类型
        /// </summary>
        public static string BACKOUT_FEE_TYPE = ".backout";

        /// <summary>
        /// 技改电缆文件类型
        /// </summary>
        public static string CABLES_FEE_TYPE = ".cables";

        /// <summary>
        /// 技改架空线路文件类型
        /// </summary>
        public static string OVERHEADLINES_FEE_TYPE = ".overheadline";

        /// <summary>
        /// 技改主材代表类型
        /// </summary>
        public static string MAIN_FEE_TYPE = ".main";

        /// <summary>
        /// 单位工程编号长度
        /// </summary>
        public static int BillSolidCodeLength = 7;

        /// <summary>
        /// 软件打开设置文件路径Setting
        /// </summary>
        public static string SettingFilePath = ApplicationPath + "\\Setting" + RESOURCE_FILE_TYPE;

        /// <summary>
        /// 软件加密狗文件路径SpecDogList
        /// </summary>
        public static string SpecDogListFilePath = ApplicationPath + "\\SpecDogList" + RESOURCE_FILE_TYPE;

        /// <summary>
        /// 项目划分模板路径
        /// </summary>
        public static string CatalogTemplatePath = ApplicationPath + @"\模板库\项目划分模板\配网\工程项目划分" + RESOURCE_FILE_TYPE;

        /// <summary>
        /// Static initializers run top to bottom, so this concatenation sees ApplicationPath and
        /// RESOURCE_FILE_TYPE already set. Moving such a field above RESOURCE_FILE_TYPE would drop
        /// the .binary extension, since concatenating null adds nothing. Like the other fields, the
        /// value is computed once and nothing is created on disk.
        /// </summary>
        public static string AreaRatesSettingPath4ImpMain = ApplicationPath + @"\设置库\费率设置\技改检修\地区费率设置" + RESOURCE_FILE_TYPE;

        /// <summary>
        /// 清单对应划分模板路径
        /// </summary>
        public static string BillCatalogTemplatePath = ApplicationPath + @"\模板库\项目划分模板\配网\清单对应项目划分" + RESOURCE_FILE_TYPE;

        /// <summary>
        /// 文件夹名称，项目划分信息
        /// </summary>
        public static string CatalogFilePath = ApplicationPath + @"\模板库\项目划分模板";

        /// <summary>
        /// 系统参数路径Parameter
        /// </summary>
        public static string SystemParameterPath = ApplicationPath + "\\Parameter" + RESOURCE_FILE_TYPE;


        /// <summary>
        /// 基本参数路径
        /// </summary>
        public static string BaseParameterPath = ApplicationPath + @"\基本参数" + RESOURCE_FILE_TYPE;

        /// <summary>
        /// 报表模板路径
        /// </summary>
        public static string ReportTemplatePath = ApplicationPath + @"\模板库\报表模板";

        /// <summary>
        /// 定额报表路径
        /// </summary>
        public static string RationReportTemplatePath = ApplicationPath + @"\模板库\报表模板\定额报表";

        /// <summary>
        /// 清单报表路径
        /// </summary>
        public static string BillReportTemplatePath = ApplicationPath + @"\模板库\报表模板\清单报表";

        /// <summary>
        /// 清单抢修报表路径
        /// </summary>
        public static string BillRushRepairReportTemplatePath = ApplicationPath + @"\模板库\报表模板\清单报表\清单抢修报表模板";

        /// <summary>
        /// 技改报表文件路径
        /// </summary>
        public static string ImpReportTemplatePath = ApplicationPath + @"\模板库\报表模板\技改报表";

        /// <summary>
        /// 检修报表文件路径
        /// </summary>
        public static string MainReportTemplatePath = ApplicationPath + @"\模板库\报表模板\检修报表";

        /// <summary>
        /// 统计分析工程路径
        /// </summary>
        public static string StatisticProjectPath = ApplicationPath + @"\模板库\报表模板\统计分析";

        /// <summary>
        /// Excel导出模板目录
        /// </summary>
        public static string EDEExcelExportTemplatePath = ApplicationPath + @"\模板库\Excel导出模板\配网";

        /// <summary>
        /// MainImpExcel导出模板目录
        /// </summary>
        public static string MainImpExcelExportTemplatePath = ApplicationPath + @"\模板库\Excel导出模板\检修技改";

        /// <summary>
        ///导出典造表模板库文件夹
        /// </summary>
        public static string TypicalCostLibTemplatePath = ApplicationPath + @"\模板库\典造库模板";

        /// <summary>
        ///定额计算程序设置
        /// </summary>
        public static string CalRationTemplatePath = ApplicationPath + @"\Calration" + RESOURCE_FILE_TYPE;

        /// <summary>
        /// 自动升级DLL路径
        /// </summary>
        public static string UpdateDllPath = ApplicationPath + @"\AutoUpdate\UpdateDLL";

        /// <summary>
        ///用户信息参数路径
        /// </summary>
        public static string UserInfoTemplatePath = ApplicationPath + "\\用户信息" + RESOURCE_FILE_TYPE;
    }
}
