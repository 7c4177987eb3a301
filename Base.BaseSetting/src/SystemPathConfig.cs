/*
 * Holds the program-wide settings as static fields and loads them from system.ini and from the XML
 * settings file at SystemPath.SettingFilePath, keeping the parsed document in one shared static
 * field. LoadXml first applies any pending coefficient-adjust template update and reads the INI
 * flags. It then walks the XML: LoadDefaultNodes indexes every node carrying Path and Default by
 * full file path, LoadCustomConfig fills digit counts, auto-save and colour settings, and the
 * resource and template loaders fill two enum-keyed maps of default file paths and folders. The
 * public accessors call LoadXml whenever the shared document is null, so a failed load is retried
 * on each call. SaveXml and SaveXmlNoLoad write the in-memory document back, while the spec dog
 * methods read and write a separate list file through the same shared document field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using Data.DataAccess;
using Base.BaseData;
using IniClass;
using static Base.BaseData.DefineEnum;
using C1.Win.C1Command;
using System.Runtime.Remoting;
using System.Linq;

namespace Base.BaseSetting
{
    /// <summary>
    /// 系统路径配置类,封装XmlDocument来读取系统配置文件
    /// </summary>
    public class SystemPathConfig
    {
        /// <summary>
        /// 金额小数位数
        /// </summary>
        public const int AmountDigit = 4;
        /// <summary>
        /// 模数小数位数
        /// </summary>
        public const int ModulsDigit = 2;
        /// <summary>
        /// 利润率小数位数
        /// </summary>
        public const int RateDigit = 3;
        /// <summary>
        /// 工程量汇总单元格填充黄色的限制上限
        /// </summary>
        public static readonly decimal NumberUpperLimit = 1000000000000000;

        public const string ServerUri = "http://pricing.example/Service.asmx";

        /// <summary>
        /// Version string that SetSpecDogList writes into the spec dog list file's root, and that
        /// LoadSpecDogList requires to match exactly before reading any item.
        /// </summary>
        public const string SpecDogFileVersion = "1.0";

        /// <summary>
        /// Parsed document shared by all methods. It is null until LoadXml succeeds and after a
        /// failed load, and it is replaced by SetNewDiffFile and by the spec dog methods.
        /// </summary>
        private static XmlDocumentExtend m_xmlDocumentExtend = null;

        /// <summary>
        /// Full default file path for each resource and template kind, built as StartupPath + Path
        /// + \\ + Default + RESOURCE_FILE_TYPE, or the blank Default itself when that attribute is
        /// blank.
        /// </summary>
        private static Dictionary<DefaultFilePathEnum, string> m_defaultFilePaths = new Dictionary<DefaultFilePathEnum, string>();

        /// <summary>
        /// Folder for each kind, built as StartupPath + Path; filled alongside m_defaultFilePaths
        /// by the same loaders.
        /// </summary>
        private static Dictionary<DefaultFilePathEnum, string> m_folderPaths = new Dictionary<DefaultFilePathEnum, string>();

        /// <summary>
        /// Maps a full default file path to the XML node whose Default attribute names that file,
        /// so a default can be re-pointed by editing the node. Keys use the same form as
        /// m_defaultFilePaths, which lets SetDefaultFilePath look one up from the other.
        /// </summary>
        private static Dictionary<string, XmlNodeExtend> m_defaultNodes = new Dictionary<string, XmlNodeExtend>();

        /// <summary>
        /// Row background colours, filled from the CustomConfig/BackgroundColor children by
        /// LoadCustomConfig.
        /// </summary>
        public static ProjectAmountBackColor DefineBackColor = new ProjectAmountBackColor();
        /// <summary>
        /// 是否均摊
        /// </summary>
        public static bool IsDivideUnit = false;
        /// <summary>
        /// 工程量是否累加
        /// </summary>
        public static bool IsAddParentAmount = true;
        /// <summary>
        /// 综合单价小数位数
        /// </summary>
        public static int UnitDigit = 2;
        /// <summary>
        /// 定额单位小数位数
        /// </summary>
        public static int RationUnitDigit = 3;
        /// <summary>
        /// 合价小数位数
        /// </summary>
        public static int TotalPriceDigit = 0;
        /// <summary>
        /// 费用汇总表工程小数位数
        /// </summary>
        public static int CostTableDigit = 0;
        /// <summary>
        /// 其他费率表小数位数
        /// </summary>
        public static int OtherFeeTableDigit = 0;
        /// <summary>
        /// 总造价表小数位数
        /// </summary>
        public static int TotalBudgetTableDigit = 0;
        /// <summary>
        /// 模数小数位数
        /// </summary>
        public static int RationModulsDigit = 2;
        /// <summary>
        /// 工程量计算表是否补零否则为空
        /// </summary>
        public static bool IsProjectAmountFillZero = true;
        /// <summary>
        /// 自动保存
        /// </summary>
        public static bool IsAutoSave = false;
        /// <summary>
        /// 自动保存路径
        /// </summary>
        public static string AutoSaveRange = "";
        /// <summary>
        /// 自动保存间隔
        /// </summary>
        public static int AutoSaveInterval = 0;
        /// <summary>
        /// 重算清单编码
        /// </summary>
        public static bool IsReBuildBillCode = true;
        /// <summary>
        /// 破土方后隐藏弃土费
        /// </summary>
        public static bool IsHideEarth = false;
        /// <summary>
        /// 清单含价格还是不含价格
        /// </summary>
        public static bool IsCollectFeeContainsDiff = true;

        public static string SoftVersion = "3.5.0.0";
    /// <summary>
    /// 是否替换组合件单价
    /// </summary>
        public static bool IsReplaceCombinationMeterialPrice = false;

        /// <summary>
        /// Set by LoadXml from the INI DisplayViewType key; stays at the enum's default value when
        /// the key is missing or its value is not 1, 2 or 3.
        /// </summary>
        public static DisplayViewType DisplayViewType = default(DisplayViewType);
        /// <summary>
        /// 是否双向视图联动
        /// </summary>
        public static bool IsSynchronousView=true;

        /// <summary>
        /// Turned on by LoadXml when the INI IsDisplayTypicalView key is 1; no code here turns it
        /// off again.
        /// </summary>
        public static bool IsDisplayTypicalView=false;

        /// <summary>
        /// Read from CustomConfig/UseBelogCatalogMemory; true unless that node's Default is exactly
        /// false.
        /// </summary>
        public static bool IsUseBelongCatalogMemory = false;

        /// <summary>
        /// Private so the class is used only through its static members.
        /// </summary>
        private SystemPathConfig()
        {

        }
        /// <summary>
        /// Writes IsReBuildBillCode and IsHideEarth to system.ini as 1 or 0, the form LoadXml reads
        /// back with Equals("1"). When the INI file does not exist, nothing is written.
        /// </summary>
        public static void SetINIClassInfo()
        {
            string IsReBuildBillCode_Y = IsReBuildBillCode ? "1" : "0";
            string IsHideEarth_Y = IsHideEarth ? "1" : "0";
            INIClass Inis = new INIClass(SystemPath.ApplicationPath + "\\system.ini");
            if (Inis.ExistINIFile())
            {
                // Clears attributes such as read-only so the two writes below can succeed.
                File.SetAttributes(SystemPath.ApplicationPath + "\\system.ini", FileAttributes.Normal);
                Inis.IniWriteValue("Bill", "IsReBuildBillCode", IsReBuildBillCode_Y);
                Inis.IniWriteValue("ProjectParameter", "AutoHideEarth", IsHideEarth_Y);
            }
        }
        /// <summary>
        /// 加载配置文件,生成XmlDocument对象
        /// </summary>
        /// <returns>XmlDocument对象,若失败则为空</returns>
        public static XmlDocumentExtend LoadXml()
        {
            // Runs before the INI and XML reads because it may rewrite the Default attribute of
            // the coefficient-adjust template items in the settings file; the load further down
            // then picks up the new names.
            UpdateDefaultDiffFileToNew();
            INIClass Inis = new INIClass(SystemPath.ApplicationPath + "\\system.ini");
            // An INI flag is overwritten only when its key yields a value. The value must be
            // exactly 1 for true and anything else gives false, while a missing key keeps the
            // field's current value.
            if (Inis.IniReadValue("Bill", "IsReBuildBillCode") != null)
            {
                IsReBuildBillCode = Inis.IniReadValue("Bill", "IsReBuildBillCode").Equals("1");
            }

            if (Inis.IniReadValue("ProjectParameter", "AutoHideEarth") != null)
            {
                IsHideEarth = Inis.IniReadValue("ProjectParameter", "AutoHideEarth").Equals("1");
            }

            // This key uses a blank check rather than a null check, so an empty value also leaves
            // IsCollectFeeContainsDiff unchanged.
            if (StringExtend.IsNotBlank(Inis.IniReadValue("ProjectParameter", "CollectFeeContainsDiff")))
            {
                IsCollectFeeContainsDiff = Inis.IniReadValue("ProjectParameter", "CollectFeeContainsDiff").Equals("1");
            }
            string value = Inis.IniReadValue("MaterialPrice", "Replace");
            // Unlike the other flags, this one is always reassigned. A missing or empty key sets
            // false, and only the exact, case-sensitive text True sets true.
            IsReplaceCombinationMeterialPrice = value != null && value != string.Empty && value.Equals("True");

            string inieValue;
            // Maps 1, 2 and 3 to the three DisplayViewType values; any other text leaves the
            // current view type in place.
            if (Inis.IniReadValue("ProjectParameter", "DisplayViewType") != null)
            {
                inieValue = Inis.IniReadValue("ProjectParameter", "DisplayViewType");
                if ("1".Equals(inieValue))
                {
                    SystemPathConfig.DisplayViewType = DisplayViewType.DIST_BILL_VIEW;
                }
                else if ("2".Equals(inieValue))
                {
                    SystemPathConfig.DisplayViewType = DisplayViewType.DIST_BILL_TRENDER_VIEW;
                }
                else if ("3".Equals(inieValue))
                {
                    SystemPathConfig.DisplayViewType = DisplayViewType.DIST_BILL_ALL_VIEW;
                }
            }
            if (Inis.IniReadValue("ProjectParameter", "IsDisplayTypicalView") != null)
            {
                inieValue = Inis.IniReadValue("ProjectParameter", "IsDisplayTypicalView");
                if ("1".Equals(inieValue))
                {
                    IsDisplayTypicalView = true;
                }
            }
            // Cleared first so that every early return below leaves the shared document null,
            // which makes the accessors call LoadXml again on their next use.
            m_xmlDocumentExtend = null;
            string configPath = SystemPath.SettingFilePath;
            if (!File.Exists(configPath))
            {
                PopMessage.PopupMessage("系统配置文件" + configPath + "不存在！");
                return null;
            }

            m_xmlDocumentExtend = new XmlDocumentExtend();

            try
            {
                if (!m_xmlDocumentExtend.Load(configPath, false))
                {
                    PopMessage.PopupMessage("系统配置文件" + configPath + "读取失败！");
                    m_xmlDocumentExtend = null;
                    return null;
                }
                XmlNodeExtend rootNode = m_xmlDocumentExtend.GetRootNode();

                // LoadDefaultNodes indexes the tree before anything edits it, and each later
                // loader looks up its own top-level section and returns quietly when that section
                // is absent. If an exception occurs part way through, the map entries already
                // written stay in place while the document is reset to null.
                LoadDefaultNodes(rootNode);
                LoadCustomConfig(rootNode);
                LoadResourceLib(rootNode);
                LoadResourceLib4ImpMain(rootNode);
                LoadTemplateLib(rootNode);
                
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("系统配置文件" + configPath + "读取异常！");
                PopMessage.WriteLog(ex);
                m_xmlDocumentExtend = null;
                return null;
            }


            return m_xmlDocumentExtend;
        }

        /// <summary>
        /// Points the coefficient-adjust template items (Name 调整系数模板) at a new file name, given
        /// without extension, and saves the settings file. For PROJECT_EDE it searches
        /// TemplateLibFolder/Distribute, and for any other SoftType
        /// TemplateLibFolder/TechImprovement. An item is changed only when StartupPath + Path + \\
        /// + strFileName + RESOURCE_FILE_TYPE exists on disk. The file is loaded into the shared
        /// document field, replacing whatever that field held.
        /// </summary>
        public static void SetNewDiffFile(SoftType softType, string strFileName)
        {
            string strConfigPath = SystemPath.SettingFilePath;
            if (!File.Exists(strConfigPath))
            {
                return ;
            }

            m_xmlDocumentExtend = new XmlDocumentExtend();

            try
            {
                if (!m_xmlDocumentExtend.Load(strConfigPath, false))
                {
                    return ;
                }
                XmlNodeExtend rootNode = m_xmlDocumentExtend.GetRootNode();
                XmlNodeExtend TemplateLibFolder = rootNode.GetFirstChildByName("TemplateLibFolder");
                if (null == TemplateLibFolder)
                {
                    return;
                }

                string strType = "Distribute";
                // Example: SoftType.PROJECT_IMPMAIN selects TechImprovement, so matching items get
                // the new Default attribute but the in-memory path maps stay untouched, since the
                // maps only track the Distribute templates.
                if (softType != SoftType.PROJECT_EDE)
                {
                    strType = "TechImprovement";
                }
                XmlNodeExtend nodeTemp = TemplateLibFolder.GetFirstChildByName(strType);
                if (null == nodeTemp) return;
                List<XmlNodeExtend> listNode = nodeTemp.GetChildren();
                if (listNode == null || listNode.Count == 0) return;
                foreach (XmlNodeExtend node in listNode)
                {
                    List<XmlNodeExtend> childList = node.GetChildrenByName("Item");
                    foreach (XmlNodeExtend nodeItem in childList)
                    {
                        if (nodeItem.GetAttribute("Name") != "调整系数模板")
                        {
                            continue;
                        }
                        // Path is appended to StartupPath with no separator added, so the
                        // attribute itself has to supply the leading backslash.
                        string strFolderPath = Application.StartupPath + nodeItem.GetAttribute("Path");
                        string filePath = strFolderPath + "\\" + strFileName + SystemPath.RESOURCE_FILE_TYPE;
                        if (!File.Exists(filePath))
                        {
                            continue;
                        }
                        // Only the EDE case updates the maps, keeping GetDefaultFilePath and
                        // GetFolderPath in line with the attribute written below without a reload.
                        if (softType == SoftType.PROJECT_EDE)
                        {
                            m_defaultFilePaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_RATEADJUST] = filePath;
                            m_folderPaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_RATEADJUST] = strFolderPath;
                        }
                        nodeItem.SetAttribute("Default", strFileName);
                    }
                }
                //文件名更新
                m_xmlDocumentExtend.Save(strConfigPath, false, false);
            }
            catch (Exception ex)
            {
                // Failures are only logged, without the popup that LoadXml shows.
                PopMessage.WriteLog(ex);
                return ;
            }


            return ;
        }

        /// <summary>
        /// Applies a one-time update request. If UpdateCofficentAdjust.ini exists beside the
        /// application, the EDE and IMPMAIN keys of its CofficentAdjust section name new default
        /// coefficient-adjust templates, and each non-blank name is passed to SetNewDiffFile. The
        /// INI file is then deleted so the update runs only once; its attributes are reset to
        /// Normal first so that a read-only file can still be deleted.
        /// </summary>
        public static void UpdateDefaultDiffFileToNew()
        {
            string strSetupFile = SystemPath.ApplicationPath+ "\\UpdateCofficentAdjust.ini";
            if (File.Exists(strSetupFile))
            {
                File.SetAttributes(strSetupFile, FileAttributes.Normal);
                INIClass IniSetup  = new INIClass(strSetupFile);
                string strFileName = IniSetup.IniReadValue("CofficentAdjust", "EDE");
                if (StringExtend.IsNotBlank(strFileName))
                {
                    SetNewDiffFile(SoftType.PROJECT_EDE,strFileName);
                }

                strFileName = IniSetup.IniReadValue("CofficentAdjust", "IMPMAIN");
                if (StringExtend.IsNotBlank(strFileName))
                {
                    SetNewDiffFile(SoftType.PROJECT_IMPMAIN,strFileName);
                }
                File.Delete(strSetupFile);
            }


            return;
        }

        /// <summary>
        /// 保存配置文件
        /// </summary>
        public static void SaveXml()
        {
            // Does nothing until LoadXml has succeeded.
            if (null == m_xmlDocumentExtend)
            {
                return;
            }
            // Clears attributes such as read-only so the save can overwrite the file.
            File.SetAttributes(SystemPath.SettingFilePath, FileAttributes.Normal);
            // Re-reads the CustomConfig section into the static fields before saving, so those
            // fields match what is written. It also inserts the UseBelogCatalogMemory node with
            // Default true when that node is absent, so the node gets persisted.
            LoadCustomConfig(m_xmlDocumentExtend.GetRootNode());
            if (m_xmlDocumentExtend.Save(SystemPath.SettingFilePath, false, false))
            {
                PopMessage.PopupMessage("系统配置文件保存成功！");
            }
            else
            {
                PopMessage.PopupMessage("系统配置文件保存失败！");
            }
        }
        /// <summary>
        /// 内存中的配置文件对象: the document LoadXml last read, not read again; null before that or after a failed load.
        /// </summary>
        public static XmlDocumentExtend ConfigDocument
        {
            get { return m_xmlDocumentExtend; }
        }
        /// <summary>
        /// Writes the shared document back to the settings file without re-reading CustomConfig and
        /// without any popup; the result of Save is not reported.
        /// </summary>
        public static void SaveXmlNoLoad()
        {
            if (null == m_xmlDocumentExtend)
                return;
            File.SetAttributes(SystemPath.SettingFilePath, FileAttributes.Normal);
            m_xmlDocumentExtend.Save(SystemPath.SettingFilePath, false, false);
        }

        /// <summary>
        /// 加载带默认属性的节点
        /// </summary>
        /// <param name="node">根节点</param>
        private static void LoadDefaultNodes(XmlNodeExtend node)
        {
            // Visits the tree depth-first from the given node. Any node with both a non-blank Path
            // and a non-blank Default is registered under its full file path, and a later node
            // producing the same path replaces the earlier one.
            string path = node.GetAttribute("Path");
            string filename = node.GetAttribute("Default");
            if (CommonFunctions.IsNotBlank(path) && CommonFunctions.IsNotBlank(filename))
            {
                // Example: Path \\Lib and Default A give StartupPath\\Lib\\A followed by
                // RESOURCE_FILE_TYPE.
                string filepath = Application.StartupPath + path + "\\" + filename + SystemPath.RESOURCE_FILE_TYPE;
                m_defaultNodes[filepath] = node;
            }
            foreach (var item in node.GetChildren())
            {
                LoadDefaultNodes(item);
            }
        }

        /// <summary>
        /// 修改默认文件的节点
        /// </summary>
        /// <param name="oldFilePath">原默认文件路径</param>
        /// <param name="newFilePath">新默认文件路径</param>
        public static void ChangeDefaultNodes(string oldFilePath, string newFilePath)
        {
            // Loads the settings on first use; if loading fails, the call does nothing.
            if (null == m_xmlDocumentExtend)
            {
                LoadXml();
                if (null == m_xmlDocumentExtend)
                {
                    return;
                }
            }
            // Only a path already registered in m_defaultNodes can be changed, and a new path
            // whose file name lacks RESOURCE_FILE_TYPE is rejected below.
            if (CommonFunctions.IsBlank(oldFilePath) || CommonFunctions.IsBlank(newFilePath) ||
                !m_defaultNodes.Keys.Contains(oldFilePath))
            {
                return;
            }
            XmlNodeExtend node = m_defaultNodes[oldFilePath];
            if (null == node)
            {
                return;
            }
            string newFileName = Path.GetFileName(newFilePath);
            string newFileFix = string.Empty;
            if (!newFileName.Contains(SystemPath.RESOURCE_FILE_TYPE))
            {
                return;//文件后缀不正确
            }
            else
            {
                // Cuts the name at the last occurrence of the extension to get the value stored in
                // Default; for example, a file named B plus RESOURCE_FILE_TYPE stores B. On the
                // next load the full path is rebuilt from the node's unchanged Path attribute.
                newFileFix = newFileName.Substring(0, newFileName.LastIndexOf(SystemPath.RESOURCE_FILE_TYPE));
            }
            node.SetAttribute("Default", newFileFix);
            // The node is re-keyed under the new path while m_defaultFilePaths stays as it is.
            // SaveXml then writes the file and shows its success or failure popup.
            m_defaultNodes.Remove(oldFilePath);
            m_defaultNodes[newFilePath] = node;
            SaveXml();
        }

        /// <summary>
        /// 判断文件是否带默认属性
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <returns>是否带默认属性</returns>
        public static bool IsDefaultUsed(string filePath)
        {
            // Checks the path with an exact, case-sensitive match against the keys built by
            // LoadDefaultNodes, so callers must pass the full path in that same form. Returns
            // false when the settings cannot be loaded.
            if (null == m_xmlDocumentExtend)
            {
                LoadXml();
                if (null == m_xmlDocumentExtend)
                {
                    return false;
                }
            }
            return m_defaultNodes.ContainsKey(filePath);
        }

        /// <summary>
        /// 加载默认自主配置信息
        /// </summary>
        /// <param name="rootNode">根节点</param>
        private static void LoadCustomConfig(XmlNodeExtend rootNode)
        {
            // Reads the CustomConfig children into the static settings. A missing child leaves its
            // field unchanged, except ProjectAmountFillZero, which falls back to true. Called by
            // LoadXml and again by SaveXml.
            if (rootNode != null)
            {
                XmlNodeExtend node = rootNode.GetFirstChildByName("CustomConfig");
                if (null != node)
                {
                    XmlNodeExtend nodeTemp = node.GetFirstChildByName("DivideUnit");
                    if (null != nodeTemp)
                    {
                        IsDivideUnit = StringExtend.ToBool(nodeTemp.GetAttribute("Default"));
                    }
                    nodeTemp = node.GetFirstChildByName("AddParentAmount");
                    if (null != nodeTemp)
                    {
                        IsAddParentAmount = StringExtend.ToBool(nodeTemp.GetAttribute("Default"));
                    }

                    nodeTemp = node.GetFirstChildByName("QuantityPrice");
                    // A digit setting is assigned only when its Default parses as an int. TryParse
                    // overwrites i anyway, so the preset 2 never reaches a field, and an
                    // unparsable value keeps the field's previous value.
                    int i = 2;
                    if (null != nodeTemp)
                    {
                        i = 2;
                        if (int.TryParse(nodeTemp.GetAttribute("Default"), out i))
                        {
                            UnitDigit = i;
                        }
                    }
                    //费用表
                    nodeTemp = node.GetFirstChildByName("TotalPriceDigit");
                    if (null != nodeTemp)
                    {
                        i = 2;
                        if (int.TryParse(nodeTemp.GetAttribute("Default"), out i))
                        {
                            TotalPriceDigit = i;
                        }
                    }
                    nodeTemp = node.GetFirstChildByName("CostTableDigit");
                    if (null != nodeTemp)
                    {
                        i = 2;
                        if (int.TryParse(nodeTemp.GetAttribute("Default"), out i))
                        {
                            CostTableDigit = i;
                        }
                    }
                    //其他费用表
                    nodeTemp = node.GetFirstChildByName("OtherFeeTableDigit");
                    if (null != nodeTemp)
                    {
                        i = 2;
                        if (int.TryParse(nodeTemp.GetAttribute("Default"), out i))
                        {
                            OtherFeeTableDigit = i;
                        }
                    }
                    nodeTemp = node.GetFirstChildByName("TotalBudgetTableDigit");
                    if (null != nodeTemp)
                    {
                        i = 2;
                        if (int.TryParse(nodeTemp.GetAttribute("Default"), out i))
                        {
                            TotalBudgetTableDigit = i;
                        }
                    }
                    nodeTemp = node.GetFirstChildByName("ModulsDigit");
                    if (null != nodeTemp)
                    {
                        i = 2;
                        if (int.TryParse(nodeTemp.GetAttribute("Default"), out i))
                        {
                            RationModulsDigit = i;
                        }
                    }
                    XmlNodeExtend nodeAutoSave = node.GetFirstChildByName("AutoSaveProject");
                    if (null != nodeAutoSave)
                    {
                        // The comparison is case-sensitive: only the exact text false disables
                        // auto-save, and any other value, such as False, enables it.
                        if (nodeAutoSave.GetAttribute("Default").Equals("false"))
                        {
                            IsAutoSave = false;
                        }
                        else
                            IsAutoSave = true;
                    }

                    XmlNodeExtend nodeIsProjFillZero = node.GetFirstChildByName("ProjectAmountFillZero");
                    if (null != nodeIsProjFillZero)
                    {
                        if (nodeIsProjFillZero.GetAttribute("Default").Equals("false"))
                        {
                            IsProjectAmountFillZero = false;
                        }
                        else
                            IsProjectAmountFillZero = true;
                    }
                    else
                    {
                        IsProjectAmountFillZero = true;
                    }
                    XmlNodeExtend nodeAutoRange = node.GetFirstChildByName("AutoSaveRange");
                    if (null != nodeAutoRange)
                    {
                        AutoSaveRange = nodeAutoRange.GetAttribute("Default");
                    }
                    XmlNodeExtend nodeAutoTime = node.GetFirstChildByName("AutoSaveInterval");
                    if (null != nodeAutoTime)
                    {
                        i = 0;
                        // The setting is stored in minutes and converted to seconds, so 5 becomes
                        // 300; an unparsable value leaves the previous interval.
                        if (int.TryParse(nodeAutoTime.GetAttribute("Default"), out i))
                        {
                            //工程设置界面，时间显示单位为分钟，按权限表过来，算下以秒为单位
                            AutoSaveInterval = i * 60;
                        }
                    }

                    //添加目录存储页码
                    XmlNodeExtend nodeBelongMemory = node.GetFirstChildByName("UseBelogCatalogMemory");
                    // A missing node is created with Default true and added under CustomConfig, so
                    // the flag becomes true and the node is written out on the next save.
                    if (nodeBelongMemory == null)
                    {
                        nodeBelongMemory = new XmlNodeExtend();
                        nodeBelongMemory.Name = "UseBelogCatalogMemory";
                        nodeBelongMemory.SetAttribute("Default", "true");
                        node.AddChild(nodeBelongMemory);
                    }
                    if (null != nodeBelongMemory)
                    {
                        if (nodeBelongMemory.GetAttribute("Default").Equals("false"))
                        {
                            IsUseBelongCatalogMemory = false;
                        }
                        else
                        {
                            IsUseBelongCatalogMemory = true;
                        }
                    }
                    //加载默认显示颜色
                    XmlNodeExtend nodebackColor = node.GetFirstChildByName("BackgroundColor");
                    if (null != nodebackColor)
                    {
                        List<XmlNodeExtend> nodeList = nodebackColor.GetChildren();
                        foreach (var childNode in nodeList)
                        {
                            // Each Default is parsed with ColorTranslator.FromHtml, which accepts
                            // forms such as #RRGGBB or a known colour name; children with an
                            // unlisted Name are ignored.
                            switch (childNode.GetAttribute("Name"))
                            {
                                case "定额":
                                    DefineBackColor.RATION = ColorTranslator.FromHtml(childNode.GetAttribute("Default"));
                                    break;
                                case "设备":
                                    DefineBackColor.EQUIPMENT = ColorTranslator.FromHtml(childNode.GetAttribute("Default"));
                                    break;
                                case "材料":
                                    DefineBackColor.MATERIAL = ColorTranslator.FromHtml(childNode.GetAttribute("Default"));
                                    break;
                                case "清单":
                                    DefineBackColor.BILL = ColorTranslator.FromHtml(childNode.GetAttribute("Default"));
                                    break;
                                case "注释":
                                    DefineBackColor.COMMENT = ColorTranslator.FromHtml(childNode.GetAttribute("Default"));
                                    break;
                                case "独立费":
                                    DefineBackColor.SINGLE_FEE = ColorTranslator.FromHtml(childNode.GetAttribute("Default"));
                                    break;
                                case "配合比":
                                    DefineBackColor.MIXTURE_RATIO = ColorTranslator.FromHtml(childNode.GetAttribute("Default"));
                                    break;
                                case "组合件":
                                    DefineBackColor.COMBINATION = ColorTranslator.FromHtml(childNode.GetAttribute("Default"));
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取默认路径名
        /// </summary>
        /// <param name="defaultEnum">默认路径类型</param>
        /// <returns>默认路径名</returns>
        public static string GetDefaultFilePath(DefaultFilePathEnum defaultEnum)
        {
            // Loads on first use. Returns an empty string when the settings cannot be loaded or
            // the key was never filled. A filled key can itself hold an empty string when the
            // item's Default attribute was blank.
            if (null == m_xmlDocumentExtend)
            {
                LoadXml();
                if (null == m_xmlDocumentExtend)
                {
                    return "";
                }
            }
            if (!m_defaultFilePaths.ContainsKey(defaultEnum))
            {
                return "";
            }
            else
            {
                return m_defaultFilePaths[defaultEnum];
            }
        }

        /// <summary>
        /// 设置默认路径名
        /// </summary>
        /// <param name="defaultEnum">默认路径类型</param>
        /// <param name="newFilePath">新的文件全路径名（根目录+文件相对路径）</param>
        /// <returns>操作是否成功</returns>
        public static bool SetDefaultFilePath(DefaultFilePathEnum defaultEnum, string newFilePath)
        {
            // Changes the default for one key in memory only: neither the XML Default attribute
            // nor the file is updated. The new path must contain RESOURCE_FILE_TYPE, and the
            // current default must be a registered default node.
            if (CommonFunctions.IsBlank(newFilePath) || !newFilePath.Contains(SystemPath.RESOURCE_FILE_TYPE))
            {
                return false;
            }
            if (null == m_xmlDocumentExtend)
            {
                LoadXml();
                if (null == m_xmlDocumentExtend)
                {
                    return false;
                }
            }
            if (!m_defaultFilePaths.ContainsKey(defaultEnum))
            {
                return false;
            }
            string defaultPath = m_defaultFilePaths[defaultEnum];
            if (CommonFunctions.IsBlank(defaultPath) || !m_defaultNodes.ContainsKey(defaultPath))
            {
                return false;
            }
            // An unchanged path counts as success without touching either map.
            if (defaultPath.Equals(newFilePath))
            {
                return true;
            }
            bool status = false;
            try
            {
                // The new file must lie in the same folder as the current default: changing
                // ...\\Lib\\A to ...\\Lib\\B passes, while ...\\Other\\B returns false.
                // GetDirectoryName can throw on malformed paths, which is treated as a mismatch.
                status = Path.GetDirectoryName(defaultPath) == Path.GetDirectoryName(newFilePath);
            }
            catch (Exception)
            {
                status = false;
            }
            if (!status)
            {
                return false;
            }
            m_defaultFilePaths.Remove(defaultEnum);
            m_defaultFilePaths[defaultEnum] = newFilePath;
            // The node is copied to the new key before the old key is removed; swapping the order
            // of these two lines would lose the node.
            m_defaultNodes[newFilePath] = m_defaultNodes[defaultPath];
            m_defaultNodes.Remove(defaultPath);
            return true;
        }

        /// <summary>
        /// 获取文件夹路径
        /// </summary>
        /// <param name="defaultEnum">默认路径类型</param>
        /// <returns>文件夹路径</returns>
        public static string GetFolderPath(DefaultFilePathEnum defaultEnum)
        {
            // Uses the same loading and empty-string fallback as GetDefaultFilePath. The folder is
            // StartupPath + the item's Path, and it is stored even when Default is blank.
            if (null == m_xmlDocumentExtend)
            {
                LoadXml();
                if (null == m_xmlDocumentExtend)
                {
                    return "";
                }
            }
            if (!m_folderPaths.ContainsKey(defaultEnum))
            {
                return "";
            }
            else
            {
                return m_folderPaths[defaultEnum];
            }
        }

        /// <summary>
        /// 加载默认资源库
        /// </summary>
        /// <param name="rootNode">根节点</param>
        private static void LoadResourceLib(XmlNodeExtend rootNode)
        {
            // Fills both maps from the Item nodes of ResourceLibFolder/Distribute, choosing the
            // key by the Name attribute. Unlisted names are skipped, and a later item with the
            // same Name overwrites an earlier one. Existing map entries are overwritten but never
            // cleared.
            XmlNodeExtend node = rootNode.GetFirstChildByName("ResourceLibFolder");
            if (null == node)
            {
                return;
            }
            XmlNodeExtend node_temp = node.GetFirstChildByName("Distribute");
            if (null == node_temp)
            {
                return;
            }
            string strFolderPath = "";
            string strFileName = "";
            string strTemp = "";
            List<XmlNodeExtend> childList = node_temp.GetChildrenByName("Item");
            foreach (var nodeItem in childList)
            {
                strFileName = nodeItem.GetAttribute("Default");
                strFolderPath = Application.StartupPath + nodeItem.GetAttribute("Path");
                // A blank Default is stored as the file path itself, so GetDefaultFilePath returns
                // it while GetFolderPath still returns the folder.
                if (CommonFunctions.IsBlank(strFileName))
                {
                    strTemp = strFileName;
                }
                else
                {
                    strTemp = strFolderPath + "\\" + strFileName + SystemPath.RESOURCE_FILE_TYPE;
                }

                switch (nodeItem.GetAttribute("Name"))
                {
                    case "定额库":
                        m_defaultFilePaths[DefaultFilePathEnum.RESOURCE_DISTRIBUTE_RATION] = strTemp;
                        m_folderPaths[DefaultFilePathEnum.RESOURCE_DISTRIBUTE_RATION] = strFolderPath;
                        break;
                    case "标准设计库":
                        m_defaultFilePaths[DefaultFilePathEnum.RESOURCE_DISTRIBUTE_STANDDESIGN] = strTemp;
                        m_folderPaths[DefaultFilePathEnum.RESOURCE_DISTRIBUTE_STANDDESIGN] = strFolderPath;
                        break;
                    case "组合件库":
                        m_defaultFilePaths[DefaultFilePathEnum.RESOURCE_DISTRIBUTE_COMBINATION] = strTemp;
                        m_folderPaths[DefaultFilePathEnum.RESOURCE_DISTRIBUTE_COMBINATION] = strFolderPath;
                        break;
                    case "设备材料库":
                        m_defaultFilePaths[DefaultFilePathEnum.RESOURCE_DISTRIBUTE_MATERIAL] = strTemp;
                        m_folderPaths[DefaultFilePathEnum.RESOURCE_DISTRIBUTE_MATERIAL] = strFolderPath;
                        break;
                    case "独立费库":
                        m_defaultFilePaths[DefaultFilePathEnum.RESOURCE_DISTRIBUTE_SIGLEFEE] = strTemp;
                        m_folderPaths[DefaultFilePathEnum.RESOURCE_DISTRIBUTE_SIGLEFEE] = strFolderPath;
                        break;
                    case "清单指引库":
                        m_defaultFilePaths[DefaultFilePathEnum.RESOURCE_DISTRIBUTE_BILLGUIDE] = strTemp;
                        m_folderPaths[DefaultFilePathEnum.RESOURCE_DISTRIBUTE_BILLGUIDE] = strFolderPath;
                        break;
                    case "典型造价库[清单版]":
                        m_defaultFilePaths[DefaultFilePathEnum.RESOURCE_DISTRIBUTE_BILL_TYPICAL] = strTemp;
                        m_folderPaths[DefaultFilePathEnum.RESOURCE_DISTRIBUTE_BILL_TYPICAL] = strFolderPath;
                        break;
                    case "典型造价库[定额版]":
                        m_defaultFilePaths[DefaultFilePathEnum.RESOURCE_DISTRIBUTE_RATION_TYPICAL] = strTemp;
                        m_folderPaths[DefaultFilePathEnum.RESOURCE_DISTRIBUTE_RATION_TYPICAL] = strFolderPath;
                        break;
                }
            }
        }
        /// <summary>
        /// 加载默认资源库4ImpMain
        /// </summary>
        /// <param name="rootNode">根节点</param>
        private static void LoadResourceLib4ImpMain(XmlNodeExtend rootNode)
        {
            // Uses the same scheme as LoadResourceLib, for ResourceLibFolder/ImpMain and its three
            // library names.
            XmlNodeExtend node = rootNode.GetFirstChildByName("ResourceLibFolder");
            if (null == node)
            {
                return;
            }
            XmlNodeExtend node_temp = node.GetFirstChildByName("ImpMain");
            if (null == node_temp)
            {
                return;
            }
            string strFolderPath = "";
            string strFileName = "";
            string strTemp = "";
            List<XmlNodeExtend> childList = node_temp.GetChildrenByName("Item");
            foreach (var nodeItem in childList)
            {
                strFileName = nodeItem.GetAttribute("Default");
                strFolderPath = Application.StartupPath + nodeItem.GetAttribute("Path");
                if (CommonFunctions.IsBlank(strFileName))
                {
                    strTemp = strFileName;
                }
                else
                {
                    strTemp = strFolderPath + "\\" + strFileName + SystemPath.RESOURCE_FILE_TYPE;
                }

                switch (nodeItem.GetAttribute("Name"))
                {
                    case "定额库":
                        m_defaultFilePaths[DefaultFilePathEnum.RESOURCE_IMPMAIN_RATION] = strTemp;
                        m_folderPaths[DefaultFilePathEnum.RESOURCE_IMPMAIN_RATION] = strFolderPath;
                        break;
                    case "设备材料库":
                        m_defaultFilePaths[DefaultFilePathEnum.RESOURCE_IMPMAIN_MATERIAL] = strTemp;
                        m_folderPaths[DefaultFilePathEnum.RESOURCE_IMPMAIN_MATERIAL] = strFolderPath;
                        break;
                    case "独立费库":
                        m_defaultFilePaths[DefaultFilePathEnum.RESOURCE_IMPMAIN_SIGLEFEE] = strTemp;
                        m_folderPaths[DefaultFilePathEnum.RESOURCE_IMPMAIN_SIGLEFEE] = strFolderPath;
                        break;
                }
            }
        }
        /// <summary>
        /// 加载报表模板库
        /// </summary>
        /// <param name="rootNode">根节点</param>
        private static void LoadTemplateLib(XmlNodeExtend rootNode)
        {
            // Each child of TemplateLibFolder/Distribute is a group whose element name, Ration or
            // Bill, selects the key for the four fee-table template names; an item in a group with
            // another name sets nothing for those names. The remaining names map to one key
            // regardless of group, so the last such item read wins.
            XmlNodeExtend node = rootNode.GetFirstChildByName("TemplateLibFolder");
            if (null == node)
            {
                return;
            }
            XmlNodeExtend node_temp = node.GetFirstChildByName("Distribute");
            if (null == node_temp)
            {
                return;
            }
            List<XmlNodeExtend> listNode = node_temp.GetChildren();
            if (listNode == null || listNode.Count == 0) return;
            foreach (XmlNodeExtend itemNode in listNode)
            {
                // Holds the group's element name, which the switch below compares with Ration and
                // Bill.
                string strFilePath = itemNode.Name;
                List<XmlNodeExtend> childList = itemNode.GetChildrenByName("Item");
                foreach (XmlNodeExtend nodeItem in childList)
                {
                    string strDefault = nodeItem.GetAttribute("Default");
                    string strFolderPath = Application.StartupPath + nodeItem.GetAttribute("Path");
                    string strTemp = "";
                    if (CommonFunctions.IsBlank(strDefault))
                    {
                        strTemp = strDefault;
                    }
                    else
                    {
                        strTemp = strFolderPath + "\\" + strDefault + SystemPath.RESOURCE_FILE_TYPE;
                    }

                    switch (nodeItem.GetAttribute("Name"))
                    {
                        //原软件Define文件夹下的
                        case "调整系数模板":
                            m_defaultFilePaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_RATEADJUST] = strTemp;
                            m_folderPaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_RATEADJUST] = strFolderPath;
                            break;
        
                        //安装和建筑费用表模板
                        case "安装取费模板":
                            if (strFilePath.Equals("Ration"))
                            {
                                m_defaultFilePaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_RATION_INSTALLFEE] = strTemp;
                                m_folderPaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_RATION_INSTALLFEE] = strFolderPath;
                            }
                            else if (strFilePath.Equals("Bill"))
                            {
                                m_defaultFilePaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_BILL_INSTALLFEE] = strTemp;
                                m_folderPaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_BILL_INSTALLFEE] = strFolderPath;
                            }
                            break;
                        case "建筑取费模板":
                            if (strFilePath.Equals("Ration"))
                            {
                                m_defaultFilePaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_RATION_BUILDFEE] = strTemp;
                                m_folderPaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_RATION_BUILDFEE] = strFolderPath;
                                break;
                            }
                            else if (strFilePath.Equals("Bill"))
                            {
                                m_defaultFilePaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_BILL_BUILDFEE] = strTemp;
                                m_folderPaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_BILL_BUILDFEE] = strFolderPath;
                            }
                            break;
                        //其他费用表模板            
                        case "其他费用表模板":
                            if (strFilePath.Equals("Ration"))
                            {
                                m_defaultFilePaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_RATION_OTHERFEE] = strTemp;
                                m_folderPaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_RATION_OTHERFEE] = strFolderPath;
                            }
                            else if (strFilePath.Equals("Bill"))
                            {
                                m_defaultFilePaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_BILL_OTHERFEE] = strTemp;
                                m_folderPaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_BILL_OTHERFEE] = strFolderPath;
                            }
                            break;
                        //总算表模板
                        case "总算表模板":
                            if (strFilePath.Equals("Ration"))
                            {
                                m_defaultFilePaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_RATION_TOTALFEE] = strTemp;
                                m_folderPaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_RATION_TOTALFEE] = strFolderPath;
                            }
                            else if (strFilePath.Equals("Bill"))
                            {
                                m_defaultFilePaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_BILL_TOTALFEE] = strTemp;
                                m_folderPaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_BILL_TOTALFEE] = strFolderPath;
                            }
                            break;
                        //清单综合单价模板
                        case "建筑综合单价模板":
                            m_defaultFilePaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_BILL_BUILDCOMPREHENSIVE] = strTemp;
                            m_folderPaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_BILL_BUILDCOMPREHENSIVE] = strFolderPath;
                            break;
                        case "安装综合单价模板":
                            m_defaultFilePaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_BILL_INSTALLCOMPREHENSIVE] = strTemp;
                            m_folderPaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_BILL_INSTALLCOMPREHENSIVE] = strFolderPath;
                            break;
                        case "招投标总算表模板":
                            m_defaultFilePaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_BILL_TRENDER_TOTALFEE] = strTemp;
                            m_folderPaths[DefaultFilePathEnum.TEMPLATE_DISTRIBUTE_BILL_TRENDER_TOTALFEE] = strFolderPath;
                            break;
                    }
                }
            }
        }

        #region 特征狗相关
        /// <summary>
        /// Loads the list file at SystemPath.SpecDogListFilePath into the shared document field,
        /// replacing the settings document held there, and appends each item's DogNum to the given
        /// lists. The root Version must equal SpecDogFileVersion, or nothing is added. The lists
        /// are appended to, not cleared.
        /// </summary>
        public static bool LoadSpecDogList(ref List<string> blackList, ref List<string> whiteList)
        {
            m_xmlDocumentExtend = new XmlDocumentExtend();
            if (!m_xmlDocumentExtend.Load(SystemPath.SpecDogListFilePath, false))
            {
                PopMessage.PopupMessage("系统配置文件" + SystemPath.SpecDogListFilePath + "读取失败！");
                return false;
            }
            XmlNodeExtend rootNode = m_xmlDocumentExtend.GetRootNode();
            string version = rootNode.GetAttribute("Version");
            if (version != SpecDogFileVersion)
            {
                PopMessage.PopupMessage("系统配置文件" + SystemPath.SpecDogListFilePath + "的版本不对应！");
                return false;
            }
            foreach (var itemNode in rootNode.GetChildren())
            {
                string dogNum = itemNode.GetAttribute("DogNum");
                bool setBlack = StringExtend.ToBool(itemNode.GetAttribute("SetBlack"));
                bool setWhite = StringExtend.ToBool(itemNode.GetAttribute("SetWhite"));
                if (setBlack)
                {
                    blackList.Add(dogNum);
                }
                if (setWhite)
                {
                    whiteList.Add(dogNum);
                    // An item flagged both ways ends up only in whiteList; Remove takes out the
                    // first matching entry in blackList.
                    blackList.Remove(dogNum); //防止冲突 
                }
            }
            return true;
        }
        /// <summary>
        /// Rebuilds the whole list file from the two lists: a ROOT node carrying
        /// SpecDogFileVersion, then one ITEM per blacklist entry followed by one per whitelist
        /// entry, each with exactly one of SetBlack and SetWhite set to True. Empty lists produce a
        /// root with no items. The shared document field is reused when already set, with its root
        /// replaced, and the method returns true whatever Save reports.
        /// </summary>
        public static bool SetSpecDogList(List<string> blackList, List<string> whiteList)
        {
            XmlNodeExtend rootNode = new XmlNodeExtend();
            rootNode.Name = "ROOT";
            rootNode.SetAttribute("Version", SpecDogFileVersion);
            if (blackList.Count != 0 || whiteList.Count != 0)  //如果为空则不添加节点
            {
                for (int index = 0; index < blackList.Count; index++)
                {
                    XmlNodeExtend itemNode = new XmlNodeExtend();
                    itemNode.Name = "ITEM";
                    itemNode.SetAttribute("DogNum", blackList[index]);
                    itemNode.SetAttribute("SetBlack", "True");
                    itemNode.SetAttribute("SetWhite", "False");
                    rootNode.AddChild(itemNode);
                }
                for (int index = 0; index < whiteList.Count; index++)
                {
                    XmlNodeExtend itemNode = new XmlNodeExtend();
                    itemNode.Name = "ITEM";
                    itemNode.SetAttribute("DogNum", whiteList[index]);
                    itemNode.SetAttribute("SetBlack", "False");
                    itemNode.SetAttribute("SetWhite", "True");
                    rootNode.AddChild(itemNode);
                }
            }
            if (m_xmlDocumentExtend == null)
            {
                m_xmlDocumentExtend = new XmlDocumentExtend();
            }
            m_xmlDocumentExtend.SetRootNode(rootNode);
            m_xmlDocumentExtend.Save(SystemPath.SpecDogListFilePath, false, false);
            return true;
        }
        #endregion
    }
}
