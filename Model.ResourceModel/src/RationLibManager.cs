/*
 * Holds one ration library loaded from a single keyed XML file. It keeps a tree of ration chapters
 * under RootCatalogEntity, a tree of labour, material and machine catalogs under the LSM root, and
 * a list plus a code-keyed dictionary of mix-ratio breakdowns. Open reuses an instance that
 * ResourceContainerSingleton already holds for the path; otherwise it builds a new one, parses the
 * file through LoadXmlStorage, then calls LoadChildrenAyns on leaf chapters on a background thread
 * guarded by a mutex. Search methods flatten these trees on each call, filter by substring and cap
 * result size, and Save writes the same three sections back under a RATION_LIB root.
 * ResSearchValue pairs a bill with a section entity and exposes their names and code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using Base.BaseData;
using Base.BaseInterface;
using Data.DataAccess;
using Base.BaseSetting;
using static Base.BaseData.DefineEnum;
using Base.CustomControls;
namespace Model.ResourceModel
{
    /// <summary>
    /// 定额库管理类
    /// 定额库库存储在同一个XML文件格式，具有树形结构
    /// </summary>
    public class RationLibManager : XmlStorageBase
    {
        /// <summary>
        /// 根目录节点（章）
        /// </summary>
        public ResRationCatalogEntity RootCatalogEntity = null;

        /// <summary>
        /// 定义一个定额单项索引，以编码为键，
        /// </summary>
        public Dictionary<string, ResLSMEntity> LsmEntityDictionary = null;

        /// <summary>
        /// LSM根目录（预算、施组、采购）
        /// </summary>
        private ResLSMCatalogEntity m_rootLsmCatalogEntity = null;
        /// <summary>
        /// Upper bound on rations gathered by GetCatalogRationlst when isLimit is true; the
        /// catalog-scoped GetRationList uses this to keep its candidate list short.
        /// </summary>
        private const int MAX_COUNT = 2000;
        #region 定额库资源信息
        /// <summary>
        /// 定额库路径
        /// </summary>
        public string RationLibPath { get; set; }

        /// <summary>
        /// 定额库名称
        /// </summary>
        public string RationLibName { get; set; }

        /// <summary>
        /// 机械定额拆分库名称
        /// </summary>
        public string LsmLibName { get; set; }

        /// <summary>
        /// 材料配合比库名称
        /// </summary>
        public string LsmMachineName { get; set; }
        #endregion
        #region 
        /// <summary>
        /// Lsm拆分库
        /// </summary>
        public ResLSMCatalogEntity RootLsmCatalogEntity
        {
            get { return m_rootLsmCatalogEntity; }
        }

        /// <summary>
        /// Lsm拆分比例Entity列表
        /// </summary>
        private List<ResLsmMachineEntity> m_lsmMachineList = null;

        /// <summary>
        /// Lsm拆分比例Entity列表
        /// </summary>
        public List<ResLsmMachineEntity> LsmMachineList
        {
            get { return m_lsmMachineList; }
            set { m_lsmMachineList = value; }
        }

        /// <summary>
        /// Lsm拆分比例字典
        /// 编号为键
        /// </summary>
        private Dictionary<string, ResLsmMachineEntity> m_lsmMachineEntityDictionary = null;
        public Dictionary<string, ResLsmMachineEntity> LsmMachineDictionary
        {
            get { return m_lsmMachineEntityDictionary; }
        }

        /// <summary>
        /// 获取定额库中所有定额
        /// </summary>
        public List<ResRationEntity> GetAllRationList
        {
            get
            {
                List<ResRationEntity> rationList = new List<ResRationEntity>();
                // GetEnumerator returns the catalogs of the tree as a list, and each catalog adds
                // the direct children of its RationRoot; a new list is built on every read, so
                // repeated reads repeat the full walk.
                List<ResRationCatalogEntity> autolst = RootCatalogEntity.GetEnumerator();
                foreach (ResRationCatalogEntity catalog in autolst)
                {
                    if (null == catalog) { continue; }
                    rationList.AddRange(catalog.RationRoot.Children);
                }
                return rationList;
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// 标记是否已经完成初始化
        /// </summary>
        private bool bInit = false;
        /// <summary>
        /// 初始化互斥
        /// </summary>
        private Mutex m_mutex = new Mutex();
        /// <summary>
        /// Read-only flag for the library; it starts true, LoadXmlStorage replaces it with the
        /// file's 是否只读 attribute, and SaveXmlStorage writes it back.
        /// </summary>
        private bool IsRead = true;
        #endregion

        #region 构造函数
        /// <summary>
        /// Private, so instances come only from Open. Both empty roots get Manager pointing back
        /// here, which is how entities below them reach this manager.
        /// </summary>
        private RationLibManager()
        {
            IsRead = true;
            RootCatalogEntity = new ResRationCatalogEntity();
            RootCatalogEntity.Manager = this;
            m_rootLsmCatalogEntity = new ResLSMCatalogEntity();
            m_rootLsmCatalogEntity.Manager = this;
            LsmEntityDictionary = new Dictionary<string, ResLSMEntity>();
            m_lsmMachineList = new List<ResLsmMachineEntity>();
            m_lsmMachineEntityDictionary = new Dictionary<string, ResLsmMachineEntity>();
        }
        #endregion

        #region 缓存清理函数
        /// <summary>
        /// 释放资源
        /// </summary>
        public void ClearStaticMap()
        {
        }
        #endregion

        #region 配合比管理

        /// <summary>
        /// Builds the component list of a mix ratio. It looks up the breakdown by its code (exact
        /// key, not upper-cased), then maps each item code to its entity in LsmEntityDictionary,
        /// skipping codes not found. An unknown mix-ratio code gives an empty list.
        /// </summary>
        public List<ResLSMEntity> GetLsmAssistMaterialList(string strLsmCode)
        {
            List<ResLSMEntity> lsmList = new List<ResLSMEntity>();

            ResLsmMachineEntity lsmMachineEntity = null;
            if (!LsmMachineDictionary.ContainsKey(strLsmCode))
            {
                return lsmList;
            }
            lsmMachineEntity = LsmMachineDictionary[strLsmCode];
            List<ResLsmMachineItemEntity> lsmMachineItemList = lsmMachineEntity.LsmMachineItemList;
            Debug.Assert(null != lsmMachineItemList);
            foreach (ResLsmMachineItemEntity itemLsmMachineItem in lsmMachineItemList)
            {
                if (LsmEntityDictionary.ContainsKey(itemLsmMachineItem.Code))
                {
                    ResLSMEntity lsmEntityTemp = LsmEntityDictionary[itemLsmMachineItem.Code];
                    // The count is written onto the entity held in the dictionary, so if the same
                    // entity appears in another mix ratio's list it carries whichever count was
                    // set last.
                    lsmEntityTemp.LsmMachineCount = itemLsmMachineItem.Count;
                    lsmList.Add(lsmEntityTemp);
                }
            }
            return lsmList;
        }
        #endregion

        #region 搜索

        /// <summary>
        /// 搜索定额单项值
        /// </summary>
        /// <param name="strLsmCode"></param> 
        /// <returns></returns>
        public ResLSMEntity GetLsmEntity(string strLsmCode)
        {
            ResLSMEntity retLsmEntity = null;
            // The key is upper-cased before lookup, so 'a01' and 'A01' find the same entry; no
            // match returns null.
            if (LsmEntityDictionary.ContainsKey(strLsmCode.ToUpper()))
            {
                retLsmEntity = LsmEntityDictionary[strLsmCode.ToUpper()];
            }
            return retLsmEntity;
        }

        /// <summary>
        /// Returns the first top-level LSM catalog, in child order, whose name contains strType, or
        /// null. This is a plain substring match, so '材料' also matches a name like '主要材料'.
        /// </summary>
        private ResLSMCatalogEntity GetLsmSplitCatalog(string strType)
        {
            ResLSMCatalogEntity retCatalog = null;
            foreach (ResLSMCatalogEntity childCatalog in RootLsmCatalogEntity.Children)
            {
                if (!childCatalog.CatalogName.Contains(strType)) continue;
                retCatalog = childCatalog;
                break;
            }
            return retCatalog;
        }
        /// <summary>
        /// 搜索(获取人工、材料、机械、配合比目录)
        /// </summary>
        public ResLSMCatalogEntity GetAssistantCatalog()
        {
            ResLSMCatalogEntity retCatalog = new ResLSMCatalogEntity();
            retCatalog.Manager = this;
            // A null result is still passed to AddChild.
            ResLSMCatalogEntity materialLsmCatalog = GetLsmSplitCatalog("材料");
            retCatalog.AddChild(materialLsmCatalog);
            // If a direct child of the material catalog is named with 配合比, the mix ratios are
            // already reachable through it, so the top-level mix-ratio catalog is not added a
            // second time.
            bool bIsMaterial = false;
            if (null != materialLsmCatalog)
            {
                if (null != materialLsmCatalog.Children.Find(p => p.CatalogName.Contains("配合比")))
                {
                    bIsMaterial = true;
                }
            }
            if (!bIsMaterial)
            {
                ResLSMCatalogEntity mixRatioLsmCatalog = GetLsmSplitCatalog("配合比");
                retCatalog.AddChild(mixRatioLsmCatalog);
            }
            return retCatalog;
        }

        /// <summary>
        /// 搜索(获取所有人工、材料、机械、配合比)
        /// </summary>
        public List<ResLSMEntity> GetAllAssistantLSM()
        {
            // Flattens the assembled material and mix-ratio catalogs and concatenates each
            // catalog's LsmList, skipping catalogs whose list is null.
            List<ResLSMCatalogEntity> autolst = GetAssistantCatalog().GetEnumerator();
            List<ResLSMEntity> lsEntity = new List<ResLSMEntity>();
            foreach (ResLSMCatalogEntity catalog in autolst)
            {
                if (catalog.LsmList != null)
                {
                    lsEntity.AddRange(catalog.LsmList);
                }
            }
            return lsEntity;
        }

        /// <summary>
        ///通过编码，获取定额
        /// </summary>
        /// <param name="strCode"></param>
        /// <returns></returns>
        public ResRationEntity GetRationEntity(string strCode)
        {
            // Linear search over the full flattened ration list comparing upper-cased codes, so
            // case does not matter; the first match in walk order wins, and null means none.
            List<ResRationEntity> reationlst = GetAllRationList;
            foreach (ResRationEntity reationItemEntity in reationlst)
            {
                if (reationItemEntity.Code.ToUpper().Equals(strCode.ToUpper()))
                {
                    return reationItemEntity;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取目录下的定额
        /// </summary>
        /// <param name="rationCatalog"></param>
        /// <param name="isLimit"></param>
        /// <returns></returns>
        public List<ResRationEntity> GetCatalogRationlst(ResRationCatalogEntity rationCatalog, bool isLimit = false)
        {
            if (null == rationCatalog) return null;
            // Returns null for a null catalog or a null enumerator result; otherwise each listed
            // catalog adds the direct children of its RationRoot.
            List<ResRationCatalogEntity> autolst = rationCatalog.GetEnumerator();
            if (null == autolst) return null;
            List<ResRationEntity> retlst = new List<ResRationEntity>();
            foreach (ResRationCatalogEntity catalog in autolst)
            {
                if (null == catalog) { continue; }
                List<ResRationEntity> reationListTemp = catalog.RationRoot.Children;

                // With isLimit, collection stops at MAX_COUNT. Example: with 1990 gathered and a
                // next catalog of 30, countRemain is 10, so only 10 are taken and the loop ends at
                // 2000. When the remainder equals the catalog size, all are added and the loop
                // continues.
                if (isLimit)
                {
                    int countRemain = MAX_COUNT - retlst.Count;
                    if (countRemain < reationListTemp.Count)
                    {
                        retlst.AddRange(reationListTemp.Take(countRemain).ToList());
                        break;
                    }
                }
                retlst.AddRange(reationListTemp);
            }
            return retlst;
        }



        /// <summary>
        /// 获取目录下的人材机
        /// </summary>
        /// <param name="lsmCatalog"></param>
        /// <returns></returns>
        private List<ResLSMEntity> GetCatalogLsmlst(ResLSMCatalogEntity lsmCatalog)
        {
            // Returns null for a null catalog; otherwise concatenates the LsmList of every catalog
            // the enumerator returns.
            if (null == lsmCatalog) return null;
            List<ResLSMCatalogEntity> autolst = lsmCatalog.GetEnumerator();
            if (null == autolst) return null;
            List<ResLSMEntity> retlst = new List<ResLSMEntity> ();
            foreach (ResLSMCatalogEntity catalog in autolst)
            {
                if (null == catalog) { continue; }
                retlst.AddRange(catalog.LsmList);
            }
            return retlst;
        }

        /// <summary>
        /// 根据关键字进行查找
        /// </summary>
        /// <param name="findText"></param>
        /// <returns></returns>
        public List<ResRationEntity> GetRationList(string findText)
        {
            // Blank text returns null rather than an empty list; otherwise FindRationEntity tests
            // every ration in the library.
            if (StringExtend.IsBlank(findText)) return null;
            List<ResRationEntity> autolst = GetAllRationList;
            if (null == autolst) return null;
            List<ResRationEntity> retlst = new List<ResRationEntity>();
            foreach (ResRationEntity rationEntity in autolst)
            {
                FindRationEntity(retlst, rationEntity, findText);
            }
            return retlst;
        }

        /// <summary>
        /// Adds the ration when its code or name contains the text either as typed or upper-cased.
        /// For example, 'abc' matches 'ABC' and 'abc' but not 'Abc'. Once the list holds 4000
        /// items, further matches are dropped while the caller's loop keeps running.
        /// </summary>
        private void FindRationEntity(List<ResRationEntity> rationList, ResRationEntity rationEntity, string findText)
        {
            if (rationList == null || null == rationEntity) return;
            string upperFindText = findText.ToUpper();
            if (rationEntity.Code.Contains(findText) || rationEntity.Code.Contains(upperFindText) || rationEntity.Name.Contains(findText) || rationEntity.Name.Contains(upperFindText))
            {
                if (rationList.Count < 4000)
                {
                    rationList.Add(rationEntity);
                }
            }
        }

        /// <summary>
        /// 获取Catalog中的有关名称和编号
        /// </summary>
        /// <param name="rationCatalog"></param>
        /// <param name="strCode"></param>
        /// <param name="strName"></param>
        /// <returns></returns>
        public List<ResRationEntity> GetRationList(ResRationCatalogEntity rationCatalog, string strCode = "", string strName = "")
        {
            // Needs a catalog and at least one of code or name, otherwise returns null.
            if (null == rationCatalog || (StringExtend.IsBlank(strCode) && StringExtend.IsBlank(strName))) return null;
            // Candidates are capped at MAX_COUNT before filtering, so rations beyond the first
            // 2000 under the catalog are never tested.
            List<ResRationEntity> rationList = GetCatalogRationlst(rationCatalog, true);
            if (null == rationList) return null;
            List<ResRationEntity> retlst = new List<ResRationEntity>();
            foreach (ResRationEntity re in rationList)
            {
                ResRationEntity retEntity = re;
                // The code is the first filter; the name is used here only when no code is given.
                string findTemp = StringExtend.IsBlank(strCode) ? strName : strCode;
                FindRationEntity(retlst, retEntity, findTemp);
            }
            // When both are given, the code matches are narrowed by name. The loop runs backwards
            // so RemoveAt never shifts an entry not yet visited.
            if (StringExtend.IsBlank(strName) || StringExtend.IsBlank(strCode)) return retlst;
            for (int i = retlst.Count - 1; i >= 0; i--)
            {
                ResRationEntity retEntity = retlst[i];
                if (null == retEntity) continue;
                string retName = retEntity.Name;
                if (!retName.Contains(strName) && !retName.Contains(strName.ToUpper()))
                {
                    retlst.RemoveAt(i);
                }
            }
            return retlst;
        }

        /// <summary>
        /// 获取Catalog中的有关名称和编号
        /// </summary>
        /// <param name="lsmCatalog"></param>
        /// <param name="strCode"></param>
        /// <param name="strName"></param>
        /// <returns></returns>
        public List<ResLSMEntity> GetLsmList(ResLSMCatalogEntity lsmCatalog, string strCode = "", string strName = "")
        {
            if (null == lsmCatalog || (StringExtend.IsBlank(strCode) && StringExtend.IsBlank(strName))) return null;
            // Unlike the ration search, LSM candidates are not capped beforehand; only
            // FindLsmEntity's 4000 limit applies.
            List<ResLSMEntity> lsmEntityList = GetCatalogLsmlst(lsmCatalog);
            if (null == lsmEntityList) return null;
            List<ResLSMEntity> retlst = new List<ResLSMEntity>();
            foreach (ResLSMEntity lsmEntity in lsmEntityList)
            {
                ResLSMEntity retEntity = lsmEntity;
                string findTemp = StringExtend.IsBlank(strCode) ? strName : strCode;
                FindLsmEntity(retlst, retEntity, findTemp);
            }
            // Same two-stage filter as the ration version: code first, then name when both are
            // given, removing in reverse order.
            if (StringExtend.IsBlank(strName) || StringExtend.IsBlank(strCode)) return retlst;
            for (int i = retlst.Count - 1; i >= 0; i--)
            {
                ResLSMEntity retEntity = retlst[i];
                if (null == retEntity) continue;
                string retName = retEntity.Name;
                if (!retName.Contains(strName) && !retName.Contains(strName.ToUpper()))
                {
                    retlst.RemoveAt(i);
                }
            }
            return retlst;
        }

        /// <summary>
        /// Same matching rule and 4000-item cap as FindRationEntity, applied to LSM entities.
        /// </summary>
        private void FindLsmEntity(List<ResLSMEntity> lsmList, ResLSMEntity lsmEntity, string findText)
        {
            if (lsmList == null || null == lsmEntity) return;
            string upperFindText = findText.ToUpper();
            if (lsmEntity.Code.Contains(findText) || lsmEntity.Code.Contains(upperFindText) || lsmEntity.Name.Contains(findText) || lsmEntity.Name.Contains(upperFindText))
            {
                if (lsmList.Count < 4000)
                {
                    lsmList.Add(lsmEntity);
                }
            }
        }
        #endregion

        #region 定额库静态函数
        /// <summary>
        /// 检查资源库是否已经被打开
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private static bool IsResourceFileOpen(string filePath)
        {
            // Asks the shared resource container whether this path is in use as a library.
            if (ResourceContainerSingleton.getInstance().IsUsingResourceLib(filePath))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 通过路径 打开一个 定额库资源，如果路径为空 则使用文件对话框 打开
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static RationLibManager Open(string path = "")
        {
            // An instance the container already holds for this path is returned as is, so callers
            // share one manager and nothing is reloaded; an object of another type under that path
            // is ignored.
            object resourceObj = ResourceContainerSingleton.getInstance().GetResourceByPath(path);
            if (resourceObj != null)
            {
                RationLibManager retManager = resourceObj as RationLibManager;
                if (retManager != null)
                    return retManager;
            }
            RationLibManager rationManager = new RationLibManager();
            // Parsing runs synchronously here, then leaf chapter loading continues on a background
            // thread, so the returned manager may still be filling in chapter contents.
            rationManager.OpenRationLibFile(path);
            rationManager.LoadAllNodes();
            return rationManager;
        }
        /// <summary>
        /// 异步加载 定额库所有节点
        /// </summary>
        private void LoadAllNodes()
        {
            // A Thread created this way is a foreground thread, not a pooled one, and it runs
            // until LoadAllChildrenAsyn returns.
            Thread thread = new Thread(new ThreadStart(LoadAllChildrenAsyn));
            thread.Start();
        }

        /// <summary>
        /// 异步加载 项目库所有章节节点
        /// 线程函数
        /// </summary>
        private void LoadAllChildrenAsyn()
        {
            // The per-instance mutex together with bInit makes the load run once: a second caller
            // waits, then finds bInit set, releases and returns.
            m_mutex.WaitOne();
            if (bInit)
            {
                m_mutex.ReleaseMutex();
                return;
            }
            try
            {
                if (!bInit)
                {
                    List<ResRationCatalogEntity> rootchilds = RootCatalogEntity.GetEnumerator();
                    foreach (ResRationCatalogEntity entity in rootchilds)
                    {
                        // Only catalogs that report themselves as leaves are asked to load their
                        // children.
                        if (entity.IsLeaf())
                            entity.LoadChildrenAyns();
                    }
                }
                bInit = true;
            }
            catch (Exception)
            {
                // Any exception leaves bInit false, so a later call would attempt the whole load
                // again.
                bInit = false;
            }
            m_mutex.ReleaseMutex();
            // Forces a full collection after loading, waiting for finalizers in between so that
            // the second pass collects what they released.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        #endregion

        #region 主要的 定额库  保存和打开函数
        /// <summary>
        /// 保存到文件 如果路径参数为空白 则保存到原来文件 
        /// 成功保存则返回true 否则返回false
        /// </summary>
        /// <param name="path"></param>
        public bool Save(string path = "")
        {
            XmlDocumentExtend xmlDoc = new XmlDocumentExtend();
            // A blank path means saving back to the file this library was opened from.
            if (StringExtend.IsBlank(path.Trim()))
            {
                path = RationLibPath;
            }
            // A new document has no root yet, so a RATION_LIB root is created and the whole
            // library is written under it.
            XmlNodeExtend node = xmlDoc.GetRootNode();
            if (null == node)
            {
                node = new XmlNodeExtend();
                node.Name = "RATION_LIB";
                xmlDoc.SetRootNode(node);
            }
            // If SaveXmlStorage returns false, nothing is written to disk and false is returned.
            if (!SaveXmlStorage(node)) return false;
            // OpenRationLibFile loads with the same key string, so a file saved here can be read
            // back there.
            xmlDoc.Save(path, "<ration-lib-file-key>");
            xmlDoc.Unload();
            xmlDoc = null;
            return true;
        }

        /// <summary>
        /// 读取经典预算文件
        ///预算文件的存储结构按照定额章、节排序 
        /// 加载经典预算文件的内容，并设置成树型的内容。 
        /// path 打开预算文件的路径 
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool OpenRationLibFile(string path)
        {
            XmlDocumentExtend xmlDoc = new XmlDocumentExtend();
            // RationLibPath is set only after the keyed load succeeds, so a failed open leaves it
            // unset.
            if (!xmlDoc.Load(path, "<ration-lib-file-key>")) return false;
            RationLibPath = path;
            XmlNodeExtend rootNode = xmlDoc.GetRootNode();
            if (null == rootNode) return false;
            // The contents come from LoadXmlStorage; a false result there makes the whole open
            // report false.
            if (!LoadXmlStorage(rootNode))
            {
                return false;
            }
            xmlDoc.Unload();
            return true;
        }

        /// <summary>
        /// 检查定额库是否只读
        /// </summary>
        /// <returns></returns>
        public bool IsFileReadOnly()
        {
            return IsRead;
        }

        /// <summary>
        /// 设置定额库的只读属性
        /// </summary>
        /// <param name="isRead"></param>
        private void SetRationLibReadAttibute(bool isRead)
        {
            IsRead = isRead;
        }
        #endregion

        #region 加载和保存 子函数
        /// <summary>
        /// 把XML节点中的数据解析出来 
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Returns false when the root has no attributes, or when the LSM library node or the
            // RATION_CATALOG node is missing; the mix-ratio section is optional.
            if (null == node || null == node.Attributes) return false;
            RationLibName = node.GetAttribute("名称");
            IsRead = node.GetAttribute("是否只读").ToBool();
            // Progress goes 40, 60 and 80 across the three sections, then 90, and the bar is
            // hidden after the last section.
            ProgressBarExtend.UpdateStatus(100, 40, "正在加载定额库...", true);
            XmlNodeExtend labourStuffMachineLibNode = node.GetFirstChildByName("LABOUR_STUFF_MACHINE_LIB");

            if (null == labourStuffMachineLibNode || null == labourStuffMachineLibNode.Attributes) return false;

            LsmLibName = labourStuffMachineLibNode.GetAttribute("名称");
            // The LSM root catalog takes the library's name, and each LABOUR_STUFF_MACHINE_CHAPTER
            // becomes a child catalog.
            m_rootLsmCatalogEntity.CatalogName = LsmLibName;
            List<XmlNodeExtend> lsmList = labourStuffMachineLibNode.GetChildrenByName("LABOUR_STUFF_MACHINE_CHAPTER");
            foreach (XmlNodeExtend childNode in lsmList)
            {
                ResLSMCatalogEntity catelog = new ResLSMCatalogEntity();
                // Chapters start collapsed only when there is more than one, so a single chapter
                // stays expanded.
                if (lsmList.Count > 1)
                {
                    catelog.Expanded = false;
                }
                // Each catalog is attached under the root before its own XML is loaded.
                m_rootLsmCatalogEntity.AddChild(catelog);
                catelog.LoadXmlStorage(childNode);
            }
            ProgressBarExtend.UpdateStatus(100, 60, "正在加载定额库...", true);
            XmlNodeExtend ratoionCatalogNode = node.GetFirstChildByName("RATION_CATALOG");

            if (null == ratoionCatalogNode) return false;
            List<XmlNodeExtend> rationList = ratoionCatalogNode.GetChildrenByName("RATION_CHAPTER");
            foreach (XmlNodeExtend childNode in rationList)
            {
                ResRationCatalogEntity catelog = new ResRationCatalogEntity();
                if (rationList.Count > 1)
                {
                    catelog.Expanded = false;
                }
                RootCatalogEntity.AddChild(catelog);
                catelog.LoadXmlStorage(childNode);
            }
            ProgressBarExtend.UpdateStatus(100, 80, "正在加载定额库...", true);
            // Mix-ratio breakdowns load only when this section exists, and entries whose own load
            // fails are skipped.
            XmlNodeExtend labourStuffMachineNode = node.GetFirstChildByName("LABOUR_STUFF_MACHINE_MIX_RATIO");
            if (null != labourStuffMachineNode && null != labourStuffMachineNode.Attributes)
            {
                LsmMachineName = labourStuffMachineNode.GetAttribute("名称").ToString();
                List<XmlNodeExtend> labourStuffMachineList = labourStuffMachineNode.GetChildrenByName("LABOUR_STUFF_MACHINE");
                foreach (XmlNodeExtend childNode in labourStuffMachineList)
                {
                    ResLsmMachineEntity lsmMachineEntity = new ResLsmMachineEntity();
                    if (lsmMachineEntity.LoadXmlStorage(childNode))
                    {
                        // The dictionary is filled by assignment on Code, so for a duplicate code
                        // the dictionary keeps the later entry while the list keeps both.
                        m_lsmMachineEntityDictionary[lsmMachineEntity.Code] = lsmMachineEntity;
                        m_lsmMachineList.Add(lsmMachineEntity);
                    }
                }
            }
            ProgressBarExtend.UpdateStatus(100, 90, "正在加载定额库...", true);
            ProgressBarExtend.Hide();
            return true;
        }

        /// <summary>
        /// 保存节点数据 
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Writes the name and read-only flag as attributes, then three sections:
            // RATION_CATALOG with one RATION_CHAPTER per top-level chapter,
            // LABOUR_STUFF_MACHINE_LIB with its chapters, and LABOUR_STUFF_MACHINE_MIX_RATIO with
            // every breakdown in list order. LoadXmlStorage finds sections by name, so their order
            // does not affect reading back.
            if (null == node) return false;
            node.SetAttribute("名称", this.RationLibName);
            node.SetAttribute("是否只读", IsRead.ToString());
            ProgressBarExtend.UpdateStatus(100, 20, "保存定额库目录节点", true);
            //保存定额库
            XmlNodeExtend ratoionCatalogNode = node.GetFirstChildByName("RATION_CATALOG");
            if (null == ratoionCatalogNode)
            {
                ratoionCatalogNode = new XmlNodeExtend();
                ratoionCatalogNode.Name = "RATION_CATALOG";
                node.AddChild(ratoionCatalogNode);
            }
            ProgressBarExtend.UpdateStatus(100, 50, "保存定额章节", true);
            foreach (ResRationCatalogEntity rationChapter in RootCatalogEntity.Children)
            {
                XmlNodeExtend childNode = new XmlNodeExtend();
                childNode.Name = "RATION_CHAPTER";
                // A chapter whose own save returns false is left out of the file instead of
                // failing the whole save.
                if (rationChapter.SaveXmlStorage(childNode))
                {
                    ratoionCatalogNode.AddChild(childNode);
                }
            }
            //保存人工、材料、机械
            ProgressBarExtend.UpdateStatus(100, 80, "保存定额人工、材料、机械", true);
            XmlNodeExtend labourStuffMachineLibNode = node.GetFirstChildByName("LABOUR_STUFF_MACHINE_LIB");
            if (null == labourStuffMachineLibNode)
            {
                labourStuffMachineLibNode = new XmlNodeExtend();
                labourStuffMachineLibNode.Name = "LABOUR_STUFF_MACHINE_LIB";
            }
            labourStuffMachineLibNode.SetAttribute("名称", LsmLibName);
            node.AddChild(labourStuffMachineLibNode);
            foreach (ResLSMCatalogEntity lsmChapter in m_rootLsmCatalogEntity.Children)
            {
                XmlNodeExtend childNode = new XmlNodeExtend();
                childNode.Name = "LABOUR_STUFF_MACHINE_CHAPTER";
                if (lsmChapter.SaveXmlStorage(childNode))
                {
                    labourStuffMachineLibNode.AddChild(childNode);
                }
            }
            //保存机械、材料拆分比例
            ProgressBarExtend.UpdateStatus(100, 90, "保存材机拆分比例库", true);
            XmlNodeExtend labourStuffMachineNode = node.GetFirstChildByName("LABOUR_STUFF_MACHINE_MIX_RATIO");
            if (null == labourStuffMachineNode)
            {
                labourStuffMachineNode = new XmlNodeExtend();
                labourStuffMachineNode.Name = "LABOUR_STUFF_MACHINE_MIX_RATIO";
            }
            labourStuffMachineNode.SetAttribute("名称", LsmMachineName);
            node.AddChild(labourStuffMachineNode);
            // Breakdowns are written from m_lsmMachineList, not from the dictionary, so duplicate
            // codes in the list are saved as separate nodes.
            foreach (ResLsmMachineEntity lsmMachine in m_lsmMachineList)
            {
                XmlNodeExtend childNode = new XmlNodeExtend();
                childNode.Name = "LABOUR_STUFF_MACHINE";
                if (lsmMachine.SaveXmlStorage(childNode))
                {
                    labourStuffMachineNode.AddChild(childNode);
                }
            }
            // Returns true for any non-null node, whatever the individual chapter and breakdown
            // saves returned.
            return true;
        }
        #endregion
    }
    #region 搜索结果的存储单元子类
    /// <summary>
    /// 搜索结果的存储单元子类
    /// </summary>
    public class ResSearchValue : DataTreeBase<ResSearchValue>
    {
        /// <summary>
        /// 单位工程
        /// </summary>
        private ResStandardDesignBillEntity m_bill;

        /// <summary>
        /// 单位工程
        /// </summary>
        public ResStandardDesignBillEntity Bill
        {
            get { return m_bill; }
            set { m_bill = value; }
        }

        /// <summary>
        /// 标段
        /// </summary>
        private ModuleCommonEntity m_section;

        /// <summary>
        /// 标段
        /// </summary>
        public ModuleCommonEntity StandardDesignEntity
        {
            get { return m_section; }
            set { m_section = value; }
        }

        /// <summary>
        /// 单项工程名称
        /// </summary>
        public string CombinationName
        {
            get
            {
                // These name and code properties return an empty string, never null, when the
                // related bill or section entity is unset.
                if (null == StandardDesignEntity)
                {
                    return "";
                }
                return this.StandardDesignEntity.CatalogName;
            }
        }

        /// <summary>
        /// 单位工程名称
        /// </summary>
        public string BillName
        {
            get
            {
                if (null == Bill)
                {
                    return "";
                }
                return this.Bill.Name;
            }
        }

        /// <summary>
        /// 单位工程编号
        /// </summary>
        public string BillID
        {
            get
            {
                if (null == Bill)
                {
                    return "";
                }
                return this.Bill.Code;
            }
        }
    }
    #endregion
}
