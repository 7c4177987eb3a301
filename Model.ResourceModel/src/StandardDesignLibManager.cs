/*
 * Loads, searches and saves a standard-design library stored as XML, and first converts a plain
 * library file into a typical-cost package when it can. Open reuses an instance from the resource
 * container or builds a manager and calls Load. Load checks the path, detects or creates the
 * typical-cost form from the archive's entry list, loads base info and fee tables for that form,
 * then parses the XML into a catalog tree under CatalogRoot through LoadXmlStorage. The search
 * methods filter the flat node list from CatalogRoot.GetEnumerator by TypeID, and several stop at
 * a fixed count. Save and Export go through SaveImpl, and Unload and Release walk the same tree to
 * release quantity data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using System.IO;

namespace Model.ResourceModel
{
    /// <summary>
    /// LoadXmlStorage and SaveXmlStorage override the XmlStorageBase members; Load and Save wrap
    /// them with file and package handling.
    /// </summary>
    public class StandardDesignLibManager : XmlStorageBase
    {
        #region 成员

        /// <summary>
        /// Backs LibName. LoadXmlStorage sets it from the file name, and it is written as the 名称
        /// attribute on save.
        /// </summary>
        private string m_strLibName;
        //标准设计库目录
        private ResStandardDesignCatalogEntity m_catalogRoot = new ResStandardDesignCatalogEntity();

        //查询搜索标准设计库目录
        private ResSearchValue m_searchValueRoot = new ResSearchValue();

        /// <summary>
        /// Set by Load after the path check, and by Save. LoadTypicalBaseData, GetCollectFeeEntity
        /// and LoadXmlStorage all read it, so it must hold the library path before they run.
        /// </summary>
        public string FilePath = "";

        //标准设计库只读属性
        public bool ReadOnly = false;

        public bool IsEdit = false;

        /// <summary>
        /// 是否为典型造价文件
        /// </summary>
        public bool IsTypical = false;
        /// <summary>
        /// 基本信息
        /// </summary>
        public LibBaseInfoEntity BaseInfo;
        /// <summary>
        /// 运输类型
        /// </summary>
        public List<LibTransportTypeEntity> TransportTypeList;
        /// <summary>
        /// 换算系数
        /// </summary>
        public LibRateAdjustTypeEntity RateAdjustType;
        /// <summary>
        /// 费用标准
        /// </summary>
        public Dictionary<SpecialityType, LibCollectFeeEntity> CollectFeeEntityDic = new Dictionary<SpecialityType, LibCollectFeeEntity>();
        /// <summary>
        /// 是否组合件库
        /// </summary>
        public bool IsCombination = false;
        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public StandardDesignLibManager()
        {
            // The root gets a back-reference to its manager, as every chapter created in
            // LoadXmlStorage does too.
            m_catalogRoot.LibManager = this;
        }

        /// <summary>
        /// 静态成员，实例化操作库
        /// </summary>
        /// <param name="path">操作库名称，目录全称</param>
        /// <returns>操作库Manager，失败返回null</returns>
        public static StandardDesignLibManager Open(string path)
        {
            StandardDesignLibManager lib = null;

            //资源管理容器中获取
            Object obj = Base.BaseInterface.ResourceContainerSingleton.getInstance().GetResourceByPath(path);
            // If the resource container already holds an object for this path and that object is a
            // StandardDesignLibManager, it is returned without reloading. An object of any other
            // type falls through to a fresh load.
            if (obj != null)
            {
                lib = obj as StandardDesignLibManager;
                if (lib != null)
                {
                    return lib;
                }
            }
            //创建操作库
            lib = new StandardDesignLibManager();

            //XmlStorageBase
            if (!lib.Load(path))
            {
                // Load fails when the path is outside the library folders, when the XML cannot be
                // read, or when its root is not STANDARD_DESIGN_LIB.
                return null;
            }
            //强制垃圾回收
            GC.Collect();
            // Collect, wait for finalizers, then collect again, so that objects released by
            // finalizers after a large load are reclaimed as well.
            GC.WaitForPendingFinalizers();
            GC.Collect();
            return lib;
        }

        //不是典型造价文件就转成典型造价文件
        private bool UpdateToTypical(string filePath)
        {
            // Turns a plain library file into a typical-cost package. It copies the template
            // package to filePath + ".t" and embeds the original file in it as entry 标准设计.binary.
            // If the result contains 典造基本信息.binary, the original becomes filePath + ".bk" and the
            // package takes its name. Returns whether filePath now holds a typical package.
            IList<string> lstFileList = new List<string>();
            // This local shadows the IsTypical field. Only the return value reaches Load.
            bool IsTypical = false;
            try
            {
                // A read failure, such as a file that is not an archive, is caught and counted as
                // not typical, so conversion goes ahead.
                lstFileList = Data.DataAccess.ZipUtil.ReadFileList(filePath, "");
                foreach (string fileName in lstFileList)
                {
                    if (fileName.Equals("典造基本信息.binary"))
                    {
                        IsTypical = true;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                IsTypical = false;
            }

            if (!IsTypical)
            {
                //读取模板
                string strBaseFile = Base.BaseSetting.SystemPath.TypicalCostLibTemplatePath + "\\默认典造库[清单版]" + Base.BaseSetting.SystemPath.RESOURCE_FILE_TYPE;
                // A leftover ".t" file is made writable first, because File.Copy with overwrite
                // throws on a read-only destination.
                if (File.Exists(filePath + ".t"))
                {
                    File.SetAttributes(filePath + ".t", FileAttributes.Normal);
                }
                // Exceptions here, such as a missing template, are not caught in this method. They
                // reach Load, which swallows them and loads the file in plain form.
                File.Copy(strBaseFile, filePath + ".t", true);
                // The copy keeps the template's attributes, so it is reset to Normal before it is
                // written into.
                File.SetAttributes(filePath + ".t", FileAttributes.Normal);

                lstFileList = Data.DataAccess.ZipUtil.ReadFileList(filePath + ".t", "");

                if (File.Exists(Path.GetDirectoryName(filePath) + @"\标准设计.binary.t"))
                {
                    File.SetAttributes(Path.GetDirectoryName(filePath) + @"\标准设计.binary.t", FileAttributes.Normal);
                }
                // A loose copy of the original is placed beside it. It is deleted only in the
                // success branch below.
                File.Copy(filePath, Path.GetDirectoryName(filePath) + @"\标准设计.binary.t", true);

                // The whole original is read into memory and stored in the package. An empty
                // original file is not embedded.
                byte[] data = System.IO.File.ReadAllBytes(filePath);
                if (data != null && data.Length > 0)
                {
                    MemoryStream ms = new MemoryStream(data);
                    Data.DataAccess.ZipUtil.WriteMemoryStream(filePath + ".t", "标准设计.binary", ms, "");
                    ms.Dispose();
                    ms.Close();
                }

                // The new package's entry list is read again to confirm it has the base-info entry
                // before the original is replaced.
                lstFileList = Data.DataAccess.ZipUtil.ReadFileList(filePath + ".t", "");
                IsTypical = false;
                foreach (string fileName in lstFileList)
                {
                    if (fileName.Equals("典造基本信息.binary"))
                    {
                        IsTypical = true;
                        break;
                    }
                }
                if (IsTypical)
                {
                    // Any old ".bk" is made writable and deleted first, because File.Move throws
                    // when the destination exists.
                    if (File.Exists(filePath + ".bk"))
                    {
                        File.SetAttributes(filePath + ".bk", FileAttributes.Normal);
                    }
                    if (File.Exists(filePath + ".bk"))
                    {
                        File.Delete(filePath + ".bk");
                    }
                    // The original file is kept as ".bk" and the converted package takes its name.
                    File.Move(filePath, filePath + ".bk");
                    File.Move(filePath + ".t", filePath);
                    File.SetAttributes(Path.GetDirectoryName(filePath) + @"\标准设计.binary.t", FileAttributes.Normal);
                    File.Delete(Path.GetDirectoryName(filePath) + @"\标准设计.binary.t");
                }
            }
            // If the package lacked the base-info entry, the original stays untouched, the ".t"
            // file and loose copy remain, and false is returned.
            return IsTypical;
        }


        private bool CheckedPath(string path)
        {
            // A substring test on directory names. For example, if StandardDesignLib lies in
            // D:\Lib, then a path in D:\Lib\sub passes, because "D:\Lib\sub" contains "D:\Lib".
            // Exceptions from these calls, such as a null path, yield false.
            bool right = false;
            try
            {
                right = Path.GetDirectoryName(path).Contains(Path.GetDirectoryName(Base.BaseSetting.SystemPath.StandardDesignLib)) || Path.GetDirectoryName(path).Contains(Path.GetDirectoryName(Base.BaseSetting.SystemPath.CombinationLib));
            }
            catch (Exception)
            {
                right = false;
            }
            {
                if (!right) return false;
            }
            return right;
        }

        #endregion

        #region 方法

        //加载标准设计库
        public bool Load(string path)
        {
            // The path is checked before FilePath is assigned, so a rejected path leaves FilePath
            // unchanged.
            if (!CheckedPath(path))
            {
                return false;
            }
            FilePath = path;


            // The decision rests only on whether the archive lists 典造基本信息.binary.
            IsTypical = IsTypicalType(path);

            if (!IsTypical)
            {
                try
                {
                    // Conversion errors are swallowed. The file is then loaded in plain form.
                    if (UpdateToTypical(path))
                    {
                        IsTypical = true;
                    }
                }
                catch (Exception)
                {
                }
            }

            bool blRet = false;
            Data.DataAccess.XmlDocumentExtend xmlDoc = new Data.DataAccess.XmlDocumentExtend();
            // Release runs first in this branch because GetCollectFeeEntity uses Dictionary.Add,
            // which throws when a second load reaches a key already present. Release also clears
            // the previous catalog tree.
            if (IsTypical)
            {
                #region 典型造价

                //每次增加典造库清空上次加载的
                Release();

                //加载基本信息
                LoadTypicalBaseData();

                //加载安装费用标准
                GetCollectFeeEntity("安装取费表", Base.BaseSetting.SystemPath.INSTALL_FEE_TYPE, Base.BaseSetting.SystemPath.COLLECT_FEE_FILE_TYPE, Base.BaseSetting.SystemPath.RESOURCE_FILE_TYPE);

                //加载建筑费用标准
                GetCollectFeeEntity("建筑取费表", Base.BaseSetting.SystemPath.BUILD_FEE_TYPE, Base.BaseSetting.SystemPath.COLLECT_FEE_FILE_TYPE, Base.BaseSetting.SystemPath.RESOURCE_FILE_TYPE);

                // The progress bar is set to 45 of 100 before parsing. LoadXmlStorage then moves
                // it from 45 up to 95 across the chapters and hides it.
                Base.CustomControls.ProgressBarExtend.UpdateStatus(100, 45, "加载典型造价库", true);

                // In typical form the XML is read from the package entry named 标准设计 plus the
                // resource file type, not from the whole file.
                blRet = xmlDoc.Load(path, "标准设计" + Base.BaseSetting.SystemPath.RESOURCE_FILE_TYPE, 2048, "", false);
                #endregion
            }
            else
            {
                Base.CustomControls.ProgressBarExtend.UpdateStatus(100, 45, "加载标准设计价库", true);
                // In plain form the whole file is the XML document.
                blRet = xmlDoc.Load(path,false);
            }
            if (blRet)
            {
                Data.DataAccess.XmlNodeExtend nodeRoot = xmlDoc.GetRootNode();
                // LoadXmlStorage returns false only when the root node is not STANDARD_DESIGN_LIB.
                // Chapters that fail individually are skipped.
                if (LoadXmlStorage(nodeRoot))
                {
                    xmlDoc.Unload();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 加载基本信息
        /// </summary>
        private void LoadTypicalBaseData()
        {
            // Reads base info, transport types and rate adjustment from the package at FilePath.
            // On failure a message is shown and the three fields keep their values, which are null
            // after Release.
            LibBaseInfoEntityManager manager = new LibBaseInfoEntityManager();
            if (manager.Open(FilePath, true))
            {
                BaseInfo = manager.BaseInfo;
                TransportTypeList = manager.TransportTypeList;
                RateAdjustType = manager.RateAdjustType;
            }
            else
            {
                Base.BaseSetting.PopMessage.PopupMessage("典设基本信息加载失败！");
            }
        }

        /// <summary>
        /// 获得 费用标准对象
        /// </summary>
        /// <param name="fileName"> 建筑取费表/安装取费表 /电气取费表/市政取费表 /地铁隧道取费表/轨道正线取费表/片区交通算量表 /地铁车站取费表</param>
        /// <param name="specialType"></param>
        /// <param name="feeType"></param>
        /// <param name="resourceType"></param>
        private void GetCollectFeeEntity(string fileName, string specialType, string feeType, string resourceType)
        {

            // The entry name is the concatenation of all four arguments. For example, "安装取费表" +
            // INSTALL_FEE_TYPE + COLLECT_FEE_FILE_TYPE + RESOURCE_FILE_TYPE, which SaveTypicalInfo
            // rebuilds the same way. Only the INSTALL and BUILD fee types are stored in the
            // dictionary; a fee table of any other type is read but kept nowhere.
            LibFeeEntityManager manager = new LibFeeEntityManager();
            if (File.Exists(FilePath))
            {
                manager.Open(FilePath, fileName + specialType + feeType + resourceType, true);
                LibCollectFeeEntity collectFee = manager.FeeEntity as LibCollectFeeEntity;
                collectFee.Name = manager.FeeTableName;
                if (specialType == Base.BaseSetting.SystemPath.INSTALL_FEE_TYPE)
                {
                    CollectFeeEntityDic.Add(SpecialityType.INSTALL, collectFee);
                }
                else if (specialType == Base.BaseSetting.SystemPath.BUILD_FEE_TYPE)
                {
                    CollectFeeEntityDic.Add(SpecialityType.BUILD, collectFee);
                }
            }
        }

        /// <summary>
        /// 用组合件编号和工程量编号前4位查找标准设计库工程量
        /// </summary>
        /// <param name="combinationCode">组合件编号</param>
        /// <param name="billCode">工程量编号前4位</param>
        /// <returns>标准设计库工程量</returns>
        public ResStandardDesignBillEntity FindBill(string combinationCode, string billCode)
        {
            // Both codes are trimmed and wrapped in a FindCondition that CatalogRoot.FindObject
            // resolves. A hit of any other type becomes null through the as cast.
            combinationCode = combinationCode.Trim();
            billCode = billCode.Trim();
            FindCondition cd = new FindCondition(combinationCode, billCode);
            return CatalogRoot.FindObject(cd) as ResStandardDesignBillEntity;
        }

        /// <summary>
        /// 通过工程量编号前4位查找每一工料编号后2位都符合的工程量
        /// </summary>
        /// <param name="billCode">工程量编号前4位</param>
        /// <returns>标准设计库工程量</returns>
        public ResSearchValue SearchBill(string billCode)
        {
            // Builds a fresh result root instead of using SearchValueRoot. Each hit pairs the
            // matching bill with its owning COMNATION entity. The search stops as soon as 200 hits
            // are collected, even partway through one entity's results. A blank code returns an
            // empty root.
            billCode = billCode.Trim();
            ResSearchValue root = new ResSearchValue();
            if (billCode == "")
                return root;

            List<ResStandardDesignCatalogEntity> enumList = CatalogRoot.GetEnumerator();
            foreach (ResStandardDesignCatalogEntity item in enumList)
            {
                if (item.TypeID == ResCatalogType.COMNATION)
                {
                    ResStandardDesignEntity standardDesignEntityTemp = item as ResStandardDesignEntity;
                    List<ResStandardDesignBillEntity> ret = standardDesignEntityTemp.SearchBill(billCode);
                    foreach (ResStandardDesignBillEntity billEntityTemp in ret)
                    {
                        ResSearchValue value = new ResSearchValue();
                        value.StandardDesignEntity = standardDesignEntityTemp;
                        value.Bill = billEntityTemp;
                        root.AddChild(value,-1);   
                        //强制显示200条
                        if (root.Children.Count >= 200)
                        {
                            return root;
                        }
                    }
                }
            }
            return root;
        }

        /// <summary>
        /// 通过guid查找标准设计或工料机组合
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public ModuleCommonEntity FindModuleCommonByGuid(string guid)
        {
            // Only the argument is trimmed. The stored StorageGuid is compared exactly, case
            // included, and the first match wins.
            guid = guid.Trim();
            if (guid == "")
                return null;

            List<ResStandardDesignCatalogEntity> enumList = CatalogRoot.GetEnumerator();
            foreach (ResStandardDesignCatalogEntity item in enumList)
            {
                if (item.TypeID == ResCatalogType.COMNATION 
                    || item.TypeID== ResCatalogType.MOUDLE)
                {
                    // Nodes sitting directly under a TOP_CATALOG node are never candidates. Only
                    // COMNATION and MOUDLE nodes deeper in the tree can match.
                    if (item.Parent != null && item.Parent.TypeID == ResCatalogType.TOP_CATALOG)
                    {
                        continue;
                    }
                    if (item.StorageGuid.Equals(guid))
                    {
                        return item as ModuleCommonEntity;
                    }
                }
            }
            return null;
        }

        public ModuleCommonEntity FindModuleCommonByCodeName(string code,string name)
        {
            // Uses the same node filter as FindModuleCommonByGuid. Code and name must both match
            // exactly, with no trimming or case folding. Nodes that do not cast to
            // ModuleCommonEntity are skipped.
            List<ResStandardDesignCatalogEntity> enumList = CatalogRoot.GetEnumerator();
            foreach (ResStandardDesignCatalogEntity item in enumList)
            {
                if (item.TypeID == ResCatalogType.COMNATION
                    || item.TypeID == ResCatalogType.MOUDLE)
                {
                    if (item.Parent != null && item.Parent.TypeID == ResCatalogType.TOP_CATALOG)
                    {
                        continue;
                    }

                    ModuleCommonEntity module = item as ModuleCommonEntity;
                    if (null == module)
                    {
                        continue;
                    }
                    if (module.Code.Equals(code) && module.Name.Equals(name))
                        return module;
                }
            }
            return null;
        }

        /// <summary>
        /// 用组合件编号查找标准设计库标准设计
        /// </summary>
        /// <param name="combinationCode">组合件编号</param>
        /// <returns>标准设计库标准设计</returns>
        public ResSearchValue SearchStandardDesign(string combinationCode)
        {
            // Case-insensitive substring match on CatalogName through ToUpper. For example, "ab"
            // matches a catalog named "XAB-1". Results stop at 200, and a blank key returns an
            // empty root.
            ResSearchValue root = new ResSearchValue();
            combinationCode = combinationCode.Trim();
            if (combinationCode == "")
                return root;

            List<ResStandardDesignCatalogEntity> enumList = CatalogRoot.GetEnumerator();
            foreach (ResStandardDesignCatalogEntity item in enumList)
            {
                if (item.TypeID == ResCatalogType.COMNATION
                    || item.TypeID == ResCatalogType.MOUDLE)
                {
                    if (item.Parent != null && item.Parent.TypeID == ResCatalogType.TOP_CATALOG)
                    {
                        continue;
                    }
                    if (item.CatalogName.ToUpper().Contains(combinationCode.ToUpper()))
                    {
                        ResSearchValue value = new ResSearchValue();
                        value.StandardDesignEntity = item as ModuleCommonEntity;
                        root.AddChild(value,-1);
                        //强制显示200条
                        if (root.Children.Count >= 200)
                        {
                            return root;
                        }
                    }
                }
            }
            return root;
        }

        /// <summary>
        /// 用组合件编号查找标准设计库标准设计
        /// </summary>
        /// <param name="code">组合件编号</param>
        /// <returns>标准设计库标准设计</returns>
        public List<ResStandardDesignEntity> FindStandardDesignListByCode(string code)
        {
            // Whole-code equality that ignores case, so "a01" matches "A01" but not "A011". The
            // list stops at 20 entries, and a blank code gives an empty list.
            List<ResStandardDesignEntity> list = new List<ResStandardDesignEntity>();
            code = code.Trim();
            if (code == "")
                return list;

            List<ResStandardDesignCatalogEntity> enumList = CatalogRoot.GetEnumerator();
            foreach (ResStandardDesignCatalogEntity item in enumList)
            {
                if (item.TypeID == ResCatalogType.COMNATION)
                {
                    ResStandardDesignEntity standardDesignEntityTemp = item as ResStandardDesignEntity;
                    if (0 == string.Compare(standardDesignEntityTemp.Code, code, true))
                    {
                        list.Add(standardDesignEntityTemp);
                        //强制显示20条
                        if (list.Count >= 20)
                        {
                            return list;
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 用组合件编号查找标准设计库标准设计
        /// </summary>
        /// <param name="code">组合件编号</param>
        /// <returns>标准设计库标准设计</returns>
        public ResStandardDesignEntity FindStandardDesignByCode(string code)
        {
            ResStandardDesignEntity item = null;
            code = code.Trim();
            if (code == "")
                return item;

            // Unlike FindStandardDesignListByCode, this comparison is case-sensitive and returns
            // only the first match. It relies on every node of type COMNATION being a
            // ResStandardDesignEntity.
            ResStandardDesignCatalogEntity  value = CatalogRoot.GetEnumerator().Find(
                p => p.TypeID == ResCatalogType.COMNATION && (p as ResStandardDesignEntity).Code == code);
            // Find returns null when no node matches, and that null is returned unchanged.
            item = value == null ? null : value as ResStandardDesignEntity;

            return item;
        }

        public ResStandardDesignEntity FindStandardDesignListByCodeName(string code,string name)
        {
            // Returns the first COMNATION entity whose code and name both equal the arguments
            // after ToUpper on each side. Entities with a null code or name are skipped, and null
            // is returned when nothing matches.
            List<ResStandardDesignEntity> list = new List<ResStandardDesignEntity>();
            
            List<ResStandardDesignCatalogEntity> enumList = CatalogRoot.GetEnumerator();
            foreach (ResStandardDesignCatalogEntity item in enumList)
            {
                if (item.TypeID == ResCatalogType.COMNATION)
                {
                    ResStandardDesignEntity standardDesignEntityTemp = item as ResStandardDesignEntity;
                    if (standardDesignEntityTemp.Code == null || standardDesignEntityTemp.Name == null)
                    { continue; }
                    if (standardDesignEntityTemp.Name.ToUpper().Equals(name.ToUpper())
                        && standardDesignEntityTemp.Code.ToUpper().Equals(code.ToUpper()))
                    {
                        return standardDesignEntityTemp;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 按编号或名称查找标准设计库标准设计
        /// </summary>
        /// <param name="keyType">0-按编号 1-按名称</param>
        /// <param name="findKey">查找关键字</param>
        /// <param name="nCount">最多返回条数</param>
        /// <returns>标准设计库标准设计</returns>
        public List<ResStandardDesignEntity> FindStandardDesignList(int keyType ,string findKey,int nCount)
        {
            // keyType 0 tests for a case-sensitive substring of Code. keyType 1 tests Name, or the
            // uppercased ToShortString of the trimmed name, so a key aimed at the short form must
            // be uppercase. Any other keyType adds nothing.
            List<ResStandardDesignEntity> lis = new List<ResStandardDesignEntity>();

            List<ResStandardDesignCatalogEntity> enumList = CatalogRoot.GetEnumerator();
            foreach (ResStandardDesignCatalogEntity item in enumList)
            {
                if (item.TypeID == ResCatalogType.COMNATION)
                {
                    ResStandardDesignEntity standardDesignEntityTemp = item as ResStandardDesignEntity;
                    if (keyType == 0)
                    {
                        if (!Base.BaseSetting.StringExtend.IsBlank(standardDesignEntityTemp.Code))
                        {
                            if (standardDesignEntityTemp.Code.IndexOf(findKey) >= 0 )
                            {
                                lis.Add(standardDesignEntityTemp);
                            }
                        }
                    }
                    else if (keyType == 1)
                    {
                        if (!Base.BaseSetting.StringExtend.IsBlank(standardDesignEntityTemp.Name))
                        {
                            if (standardDesignEntityTemp.Name.IndexOf(findKey) >= 0
                                ||Base.BaseSetting.StringExtend.ToShortString(standardDesignEntityTemp.Name.Trim()).ToUpper().IndexOf(findKey)>=0)
                            {
                                lis.Add(standardDesignEntityTemp);
                            }
                        }
                    }

                    //达到指定条数即返回
                    if (lis.Count >= nCount)
                    {
                        return lis;
                    }
                }
            }
            return lis;
        }

        private bool IsTypicalType(string filePath)
        {
            // True only when the archive lists 典造基本信息.binary. Any read error gives false.
            try
            {
                IList<string> lstFileList = Data.DataAccess.ZipUtil.ReadFileList(filePath, "");
                foreach (string fileName in lstFileList)
                {
                    if (fileName.Equals("典造基本信息.binary"))
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// 通过guid找到标准设计
        /// </summary>
        /// <param name="standardGuid"></param>
        /// <returns></returns>
        public ResStandardDesignEntity GetStandardDesignEntity(string standardGuid)
        {
            // Accepts any non-CATALOG node that is a ResStandardDesignEntity. Unlike
            // FindModuleCommonByGuid, it does not skip children of TOP_CATALOG and does not trim
            // the guid.
            List<ResStandardDesignCatalogEntity> enumList = CatalogRoot.GetEnumerator();
            foreach (ResStandardDesignCatalogEntity item in enumList)
            {
                if (item.TypeID != ResCatalogType.CATALOG)
                {
                    ResStandardDesignEntity entity = item as ResStandardDesignEntity;
                    if (entity != null && entity.StorageGuid.Equals(standardGuid))
                        return entity;
                }
            }
            return null;
        }

        /// <summary>
        /// 标准设计库保存
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool Save(string path)
        {
            // FilePath moves to the new path before writing, and the current LibName and ReadOnly
            // are written.
            FilePath = path;
            return SaveImpl(path, LibName, ReadOnly);
        }

        private bool SaveImpl(string path,string libName,bool readOnly)
        {
            // In typical form the base info and fee tables are written into the same package
            // first, and the catalog XML is then saved as its 标准设计 entry.
            if (IsTypical)
            {
                SaveTypicalInfo(path);
            }

            Data.DataAccess.XmlDocumentExtend xmlDoc = new Data.DataAccess.XmlDocumentExtend();
            Data.DataAccess.XmlNodeExtend nodeRoot = new Data.DataAccess.XmlNodeExtend();
            nodeRoot.Name = "STANDARD_DESIGN_LIB";
            xmlDoc.SetRootNode(nodeRoot);

            bool ret = false;
            // If serialization fails, nothing is written for the XML and false is returned. The
            // document is disposed either way.
            if (SaveXmlStorage(nodeRoot, libName, readOnly))
            {
                if (IsTypical)
                {
                    ret = xmlDoc.Save(path, "标准设计" + Base.BaseSetting.SystemPath.RESOURCE_FILE_TYPE, "", false,false);
                }
                else
                {
                    ret = xmlDoc.Save(path, false, false);
                }
            }
            xmlDoc.Dispose();
            return ret;
        }

        private void SaveTypicalInfo(string path)
        {
            // Writes base info first, then the build fee table and the install fee table. Their
            // entry names match the ones GetCollectFeeEntity reads. Both fee keys must be present
            // in CollectFeeEntityDic, or the indexer throws KeyNotFoundException.
            LibBaseInfoEntityManager baseInfoManager = new LibBaseInfoEntityManager();
            baseInfoManager.BaseInfo = BaseInfo;
            baseInfoManager.TransportTypeList = TransportTypeList;
            baseInfoManager.RateAdjustType = RateAdjustType;
            baseInfoManager.Save(path, true);

            LibFeeEntityManager manager = new LibFeeEntityManager();
            manager.FeeEntity = CollectFeeEntityDic[SpecialityType.BUILD];
            manager.FeeTableName = CollectFeeEntityDic[SpecialityType.BUILD].Name;
            manager.FileName = "建筑取费表" + Base.BaseSetting.SystemPath.BUILD_FEE_TYPE + Base.BaseSetting.SystemPath.COLLECT_FEE_FILE_TYPE + Base.BaseSetting.SystemPath.RESOURCE_FILE_TYPE;
            manager.Save(path, true);

            // The same manager is reused; its entity, table name and file name are all replaced
            // before the second save.
            manager.FeeEntity = CollectFeeEntityDic[SpecialityType.INSTALL];
            manager.FeeTableName = CollectFeeEntityDic[SpecialityType.INSTALL].Name;
            manager.FileName = "安装取费表" + Base.BaseSetting.SystemPath.INSTALL_FEE_TYPE + Base.BaseSetting.SystemPath.COLLECT_FEE_FILE_TYPE + Base.BaseSetting.SystemPath.RESOURCE_FILE_TYPE;
            manager.Save(path, true);
        }

        /// <summary>
        /// 标准设计库另存为
        /// </summary>
        /// <param name="path"></param>
        /// <param name="libName"></param>
        /// <returns></returns>
        public bool Export(string path, string libName)
        {
            // Writes a copy with the given name and read-only cleared. FilePath and the manager's
            // own LibName and ReadOnly stay unchanged. IsTypical still decides whether a package
            // or a plain file is written.
            return SaveImpl(path, libName, false);
        }

        /// <summary>
        /// LibName is the file name without extension after a load. The 名称 attribute written on
        /// save is not read back.
        /// </summary>
        public string LibName
        {
            get
            {
                return m_strLibName;
            }
            set
            {
                m_strLibName = value;
            }
        }

        /// <summary>
        /// 标准设计库目录
        /// </summary>
        public ResStandardDesignCatalogEntity CatalogRoot
        {
            get
            {
                return m_catalogRoot;
            }
            set
            {
                m_catalogRoot = value;
            }
        }

        /// <summary>
        /// SearchBill and SearchStandardDesign build and return their own roots rather than filling
        /// this one.
        /// </summary>
        public ResSearchValue SearchValueRoot
        {
            get
            {
                return m_searchValueRoot;
            }
            set
            {
                m_searchValueRoot = value;
            }
        }
        #endregion

        #region 计算标准设计库

        public bool Calculate()
        {
            return false;
        }

        /// <summary>
        /// Static, so every manager instance shares it. It maps original formula text to its
        /// converted form and to the paths where that formula occurs. The "错误公式" entry collects the
        /// paths whose formula could not be assigned.
        /// </summary>
        private static System.Collections.Generic.SortedList<string, Farmula> dic = new System.Collections.Generic.SortedList<string, Farmula>() {{ "错误公式", new Farmula() { Original = "错误公式", Target = "",Lst = new System.Collections.Generic.List<string>() } } };

        private void SaveFormula()
        {
            // Serializes every cached formula record as a List<Farmula> with XmlSerializer, into a
            // file named after LibName at the root of drive C.
            System.Collections.Generic.List<Farmula> items = (dic.Values).ToList();
            string path = string.Format("C:\\{0}.xml", LibName);
            using (System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite))
            {
                Type t = items.GetType();
                System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(t);
                xs.Serialize(fs, items);
            }
        }

        private void DealResStandardDesign(ResStandardDesignCatalogEntity catalogRoot)
        {
            // Walks the catalog recursively. A ResStandardDesignEntity has its quantity tree
            // processed, and any other node is treated as a catalog and descended into.
            foreach (ResStandardDesignCatalogEntity item in catalogRoot.Children)
            {
                if (item is ResStandardDesignEntity)
                {
                    DealResQuantityBaseEntity((item as ResStandardDesignEntity).QuantityRoot, item);
                }
                else
                {
                    //Catalog目录
                    DealResStandardDesign(item);
                }
            }
        }

        private void DealResQuantityBaseEntity(ResQuantityBaseEntity entity, ResStandardDesignCatalogEntity standardDesign)
        {
            // Post-order: children are handled before the node itself, so every ration in the tree
            // gets its IsAdd flag.
            if (entity.Children.Count > 0)
            {
                foreach (ResQuantityBaseEntity item in entity.Children)
                {
                    DealResQuantityBaseEntity(item, standardDesign);
                }
            }
            if (entity is ResRationQuantityEntity)
            {
                var ration = entity as ResRationQuantityEntity;
                ration.IsAdd = CheckRationIsAdd(ration);
            }
        }

        /// <summary>
        /// 批量替换公式中的[]
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="standardDesign"></param>
        private void ReplaceBrackets(ResQuantityBaseEntity entity, ResStandardDesignCatalogEntity standardDesign)
        {
            // Bill entities are skipped. The path climbs parents until it reaches a BILL node or
            // the root, and the bill is included. For example, ration [R001]人工 under bill [51]X
            // gives "[51]X.[R001]人工", which then gets the library, parent catalog and design name
            // prefix.
            if (QuantityType.BILL == entity.GetQuantityType()) return;          
            string original = entity.Formula;
            ResQuantityBaseEntity para = entity;
            string path = string.Format("[{0}]{1}", para.Code, para.Name);
            while (para.Parent != null && para.GetQuantityType() != QuantityType.BILL)
            {
                para = para.Parent;             
                path = string.Format("[{0}]{1}.{2}", para.Code,para.Name,path);
            }
            //12345.[**组合 ***][组合=?]/3/10.[**组合 ***][组合]/50/12.[51][R001].[工]三类工
            path = string.Format("[{0}].[**{1}][{2}].{3}", m_strLibName,standardDesign.Parent.CatalogName,standardDesign.CatalogName,path);                                         
            // Each distinct formula is converted once, to postfix and back to infix, and cached. A
            // conversion error here is not caught.
            if (!dic.ContainsKey(original))
            {
                IList<string> list = Base.BaseSetting.FormulaUtil.TranPostfix(original);
                string target = Base.BaseSetting.FormulaUtil.TranInfix(list);
                dic.Add(original, new Farmula() { Original = original, Target =target ,Lst = new List<string>() });
            }
            // Only the assignment is guarded. If it throws, the path is logged under the error
            // entry.
            try
            {
                entity.Formula = dic[original].Target;
            }
            catch
            {
                dic["错误公式"].Lst.Add(path);
            }
            // The path is also recorded under its own formula's entry, so each record lists every
            // place its formula occurs.
            dic[original].Lst.Add(path);          
        }
        //是否为增
        private bool CheckRationIsAdd(ResRationQuantityEntity ration)
        {
            // True when the code starts with "PX", "PL" or "PZ1-". For example, "PL2-3" gives true
            // and "PZ2-1" gives false.
            if (ration.Code.StartsWith("PX"))
                return true;
            else if (ration.Code.StartsWith("PL"))
                return true;
            else if (ration.Code.StartsWith("PZ1-"))
                return true;
            else return false;
        }

        #endregion

        #region XmlStorageBase中虚函数实现

        /// <summary>
        /// XML到对象
        /// </summary>
        /// <param name="node">XML的node节点</param>
        /// <returns></returns>
        public override bool LoadXmlStorage(Data.DataAccess.XmlNodeExtend node)
        {
            // The root must be named STANDARD_DESIGN_LIB, or nothing is loaded.
            if (0 != string.Compare(node.Name, "STANDARD_DESIGN_LIB"))
            {
                return false;
            }
            LibName = System.IO.Path.GetFileNameWithoutExtension(FilePath);
            // Any 类型 value other than 标准设计 marks the library as a combination library, matching
            // the "组合件" value written on save.
            IsCombination = 0 != node.GetAttribute("类型").CompareTo("标准设计");
            // 是否只读 is written as "True" or "False" by SaveXmlStorage and parsed back here by
            // ToBool.
            ReadOnly = Base.BaseSetting.StringExtend.ToBool(node.GetAttribute("是否只读"));

            //查找子节点
            List<Data.DataAccess.XmlNodeExtend> nodeList = node.GetChildrenByName("STANDARD_DESIGN_CHAPTER");

            // Progress runs as 45 + i * 50 / totalCount. For example, with 4 chapters it reads 57,
            // 70, 82 and 95.
            int totalCount = nodeList.Count;
            int i = 0;
            foreach (Data.DataAccess.XmlNodeExtend nodeChildItem in nodeList)
            {
                i++;
                ResStandardDesignCatalogEntity standardDesignCatalogTmp = new ResStandardDesignCatalogEntity();
                standardDesignCatalogTmp.LibManager = this;
                // A chapter that fails to load is dropped silently. Loaded chapters are appended
                // to the existing root, which only the typical-form path of Load clears beforehand
                // through Release.
                if(standardDesignCatalogTmp.LoadXmlStorage(nodeChildItem))
                {
                    Base.CustomControls.ProgressBarExtend.UpdateStatus(100, 45 + i * 50 / totalCount, string.Format("目录:‘{0}’已加载完成", standardDesignCatalogTmp.CatalogName), true);
                    m_catalogRoot.AddChild(standardDesignCatalogTmp,-1);
                }
            }
            Base.CustomControls.ProgressBarExtend.Hide();
            return true;
        }

        /// <summary>
        /// 对象到XML
        /// </summary>
        /// <param name="node">XML的node节点</param>
        /// <returns></returns>
        public override bool SaveXmlStorage(Data.DataAccess.XmlNodeExtend node)
        {
            // The override writes the current LibName and ReadOnly. Export uses the private
            // overload to write other values.
            return SaveXmlStorage(node, LibName, ReadOnly);
        }

        private bool SaveXmlStorage(Data.DataAccess.XmlNodeExtend node,string libName, bool readOnly)
        {
            // Rewrites the node's name and attributes, then appends one child per top-level
            // chapter that serializes successfully.
            if (null == node) return false;

            node.Name = "STANDARD_DESIGN_LIB";
            node.SetAttribute("名称", libName);
            node.SetAttribute("类型",IsCombination?"组合件":"标准设计");
            node.SetAttribute("是否只读", readOnly.ToString());
            int i = 0;
            foreach (ResStandardDesignCatalogEntity item in m_catalogRoot.Children)
            {
                i++;
                // Integer percentage of chapters done. For example, with 4 chapters it gives 25,
                // 50, 75 and 100.
                int progress = i * 100 / m_catalogRoot.Children.Count;
                Data.DataAccess.XmlNodeExtend nodeChild = new Data.DataAccess.XmlNodeExtend();
                if(item.SaveXmlStorage(nodeChild))
                {
                    node.AddChild(nodeChild);
                }
                if (i == m_catalogRoot.Children.Count- 1) progress = 100;
                Base.CustomControls.ProgressBarExtend.UpdateStatus(100, progress, "正在保存" + item.CatalogName, true);

                // The chapter's bill quantity data is released right after serialization, whether
                // or not it saved. After a save, those trees are no longer loaded in memory.
                UnloadStandardDesignEntity(item);//如果内存骤增就这样释放
            }

            return true;
        }

        #endregion

        //清空标准设计库，加载典造基本信息专用
        public void Release()
        {
            // Unload runs while the tree still exists. After that, the base info, fee dictionary
            // and chapters are cleared, so a following load can use Dictionary.Add without
            // collisions.
            Unload();
            BaseInfo = null;
            TransportTypeList = null;
            RateAdjustType = null;
            CollectFeeEntityDic.Clear();
            CatalogRoot.Children.Clear();
        }

        public void Unload()
        {
            UnloadStandardDesignEntity(m_catalogRoot);
        }

        public void UnloadStandardDesignEntity(ResStandardDesignCatalogEntity catalog)
        {
            // Recurses through catalogs the same way DealResStandardDesign does, and releases the
            // quantity tree of each standard design it reaches.
            foreach (ResStandardDesignCatalogEntity item in catalog.Children)
            {
                if (item is ResStandardDesignEntity)
                {
                    UnloadResQuantityBaseEntity((item as ResStandardDesignEntity).QuantityRoot);
                }
                else
                {
                    UnloadStandardDesignEntity(item);
                }
            }
        }

        private void UnloadResQuantityBaseEntity(ResQuantityBaseEntity entity)
        {
            // A bill with children is unloaded through its own UnLoad, and recursion stops there.
            // A bill with no children is left as is. Any other node has its children visited.
            if (entity is ResStandardDesignBillEntity)
            {
                if (entity.Children.Count > 0)
                {
                    (entity as ResStandardDesignBillEntity).UnLoad();
                }
            }
            else
            {
                if (entity.Children.Count > 0)
                {
                    foreach (ResQuantityBaseEntity item in entity.Children)
                    {
                        UnloadResQuantityBaseEntity(item);
                    }
                }
            }
        }

    }


    /// <summary>
    /// One cached formula record for XmlSerializer. Original and Target become XML attributes, and
    /// Lst becomes a child element holding the paths where the formula occurs, filled by
    /// ReplaceBrackets.
    /// </summary>
    public class Farmula {
        [System.Xml.Serialization.XmlAttribute(AttributeName="Original")] public string Original { get; set; }
        [System.Xml.Serialization.XmlAttribute(AttributeName="Target")] public string Target { get; set; }
        public System.Collections.Generic.List<string> Lst { get; set; }
    }
}
