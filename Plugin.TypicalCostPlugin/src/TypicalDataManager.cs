/*
 * Looks up typical-cost library entries by id, preferring the copies stored in the project's
 * ModuleCommonEntityDictionary and otherwise asking a library file opened on first need, with the
 * file chosen by project mode. Save gathers the entries referenced by the project's top-level
 * combinations through GetCurrentConnectLibData and writes them as STANDARD_DESIGN_ITEM nodes
 * under one root node. Load reads such nodes back into the same project dictionary. All methods
 * share m_projectEntity and the lazily set library manager, so InitLib, Load, Save and the lookups
 * need a non-null project.
 */
namespace Plugin.TypicalCostPlugin
{
    using Base.BaseData;
    using static Base.BaseData.DefineEnum;
    using Base.BaseInterface;
    using Base.BaseSetting;
    using Base.CustomControls;
    using Data.DataAccess;
    using Model.FeeTableModel;
    using Model.ProjectModel;
    using Model.ResourceModel;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Gives access to the typical-cost library and saves and loads the library entries a project
    /// links to, together with the project file.
    /// </summary>
    public class TypicalDataManager : IResourceOwner
    {
        /// <summary>
        /// Stays null until LibManager is first read or InitLib runs, and stays null after InitLib
        /// if the project mode matches neither library.
        /// </summary>
        private StandardDesignLibManager m_standardDesignLibManager = null;
        private ProjectEntity m_projectEntity;
        private TypicalDataManager m_typicalManager = null;
        /// <summary>
        /// Save and Load both use this fixed entry name inside a zipped file, so a zipped save can
        /// be loaded back.
        /// </summary>
        private string FileName = ("典造库字典" + SystemPath.RESOURCE_FILE_TYPE);

        public TypicalDataManager(ProjectEntity projectEntity)
        {
            this.m_projectEntity = projectEntity;
        }

        public ModuleCommonEntity FindModuleCommonByCodeName(string code, string name)
        {
            // Going through LibManager means the first call opens the library and shows the
            // progress bar. This needs a project mode for which InitLib opens a file.
            return this.LibManager.FindModuleCommonByCodeName(code, name);
        }

        public CombinationEntity GetRelationCombination(string combinationId)
        {
            // Entries already stored in the project take priority over the loaded library.
            if (((combinationId != null) && !(combinationId == "")) && (combinationId != string.Empty))
            {
                ModuleCommonEntity libModuleCommonEntity;
                if (this.m_projectEntity != null)
                {
                    // Only a stored ResStandardDesignEntity is converted here. A stored entry of
                    // another type under the same id falls through to the library lookup below.
                    libModuleCommonEntity = this.m_projectEntity.GetLibModuleCommonEntity(combinationId);
                    if (libModuleCommonEntity != null)
                    {
                        ResStandardDesignEntity designEntity = libModuleCommonEntity as ResStandardDesignEntity;
                        if (designEntity != null)
                        {
                            return ChangeCombinationData.ChangeCombination(designEntity);
                        }
                    }
                }
                // Reached when the project is null, holds nothing for the id, or holds an entry
                // that is not a standard design.
                ResStandardDesignEntity resModuleEntity = this.LibManager.GetStandardDesignEntity(combinationId);
                CombinationEntity combinaEntity = ChangeCombinationData.ChangeCombination(resModuleEntity);
                return combinaEntity;
            }
            return null;
        }

        public ModuleCommonEntity GetResModuleCommonEntity(string guid)
        {
            // The three tests together reject null and empty ids, which return null at once. An id
            // made only of spaces is still looked up.
            if (((guid != null) && !(guid == "")) && (guid != string.Empty))
            {
                if (this.m_projectEntity != null)
                {
                    ModuleCommonEntity libModuleCommonEntity = this.m_projectEntity.GetLibModuleCommonEntity(guid);
                    if (libModuleCommonEntity != null)
                    {
                        return libModuleCommonEntity;
                    }
                }
                // Falls back to the library, which opens it on first use.
                ModuleCommonEntity libEntity = this.LibManager.FindModuleCommonByGuid(guid);
                return libEntity;
            }
            return null;
        }

        public object GetResourceByPath(string path)
        {
            // Returns the library manager only if it has already been opened and its path matches.
            if ((this.m_standardDesignLibManager != null) && CommonFunctions.FilePathEquals(path, this.m_standardDesignLibManager.FilePath))
            {
                return this.m_standardDesignLibManager;
            }
            return null;
        }

        public void InitLib()
        {
            ProgressBarExtend.Show(true);
            // The library file is chosen by project mode; for any other mode nothing is opened and
            // LibManager stays null.
            if (this.m_projectEntity.BaseInfo.ProjectMode == ProjectMode.BILL)
            {
                // The two modes use different root folders from SystemPath, each joined with a
                // fixed relative file name.
                this.LibManager = StandardDesignLibManager.Open(SystemPath.TypicalCostLib + "配网\\2012年南网典型造价库V1.0(清单版).binary");
            }
            else if (this.m_projectEntity.BaseInfo.ProjectMode == ProjectMode.RATION)
            {
                this.LibManager = StandardDesignLibManager.Open(SystemPath.TypicalCostLib4Ration + "配网\\2012年南网典型造价库V1.0(定额版).binary");
            }
            // The completion status and Hide run even when no library was opened.
            ProgressBarExtend.UpdateStatus(100, 100, "加载典造库完成", true);
            ProgressBarExtend.Hide();
        }

        public bool Load(string path, bool bZipFile)
        {
            XmlDocumentExtend xmlDocument = new XmlDocumentExtend();
            if (bZipFile)
            {
                if (!xmlDocument.Load(path, this.FileName, 0x800, "", false))
                {
                    return false;
                }
            }
            else if (!xmlDocument.Load(path, false))
            {
                return false;
            }
            // A document without a root node fails the load before the project dictionary is
            // touched.
            XmlNodeExtend rootNode = xmlDocument.GetRootNode();
            if (null == rootNode)
            {
                return false;
            }
            // Entries whose 类别 attribute is 模块 load as module entities and all others as standard
            // design entities; a later entry with the same guid replaces an earlier one.
            List<XmlNodeExtend> childrenByName = rootNode.GetChildrenByName("STANDARD_DESIGN_ITEM");
            // Entries are added to the existing dictionary without clearing it, so entries already
            // there stay unless a loaded guid replaces them.
            foreach (XmlNodeExtend itemNode in childrenByName)
            {
                if (itemNode.GetAttribute("类别").Equals("模块"))
                {
                    ResModuleEntity resModuleEntity = new ResModuleEntity();
                    // An entry whose LoadXmlStorage fails is skipped silently, and Load still
                    // returns true.
                    if (resModuleEntity.LoadXmlStorage(itemNode))
                    {
                        this.m_projectEntity.ModuleCommonEntityDictionary[resModuleEntity.StorageGuid] = resModuleEntity;
                    }
                }
                else
                {
                    ResStandardDesignEntity designEntity = new ResStandardDesignEntity();
                    if (designEntity.LoadXmlStorage(itemNode))
                    {
                        this.m_projectEntity.ModuleCommonEntityDictionary[designEntity.StorageGuid] = designEntity;
                    }
                }
            }
            // True means only that the file and root node were read. It also returns true when
            // zero entries loaded.
            return true;
        }

        public bool Save(string path, bool bZipFile)
        {
            XmlDocumentExtend xmlDocument = new XmlDocumentExtend();
            XmlNodeExtend rootNode = new XmlNodeExtend();
            rootNode.Name = "BaseRootNode";
            xmlDocument.SetRootNode(rootNode);
            // Only entries referenced by combinations at save time are written, not the whole
            // project dictionary, so stored entries that nothing references are left out of the
            // file.
            Dictionary<string, ModuleCommonEntity> resModuleDic = this.GetCurrentConnectLibData();
            foreach (ModuleCommonEntity entity in resModuleDic.Values)
            {
                if (null != entity)
                {
                    XmlNodeExtend childNode = new XmlNodeExtend();
                    childNode.Name = "STANDARD_DESIGN_ITEM";
                    // An entity whose SaveXmlStorage fails is not added, and the save still goes
                    // ahead without it.
                    if (entity.SaveXmlStorage(childNode))
                    {
                        rootNode.AddChild(childNode);
                    }
                }
            }
            if (bZipFile)
            {
                return xmlDocument.Save(path, this.FileName, "", false, false);
            }
            return xmlDocument.Save(path, false, false);
        }

        public void UpdateProjectConnectLibData()
        {
            Dictionary<string, ModuleCommonEntity> resModuleDic = this.GetCurrentConnectLibData();
            // The project's dictionary is replaced by a fresh one, so entries no longer referenced
            // by any combination are dropped. Later GetResModuleCommonEntity calls then fall back
            // to the library for them.
            this.m_projectEntity.ModuleCommonEntityDictionary = resModuleDic;
        }

        public Dictionary<string, ModuleCommonEntity> GetCurrentConnectLibData()
        {
            Dictionary<string, ModuleCommonEntity> resModuleDic = new Dictionary<string, ModuleCommonEntity>();
            CombinationEntity combinaEntity;
            ModuleCommonEntity resModuleEntity;
            // Only direct children of the first child of the combination table are scanned, so the
            // table needs at least one child.
            foreach (QuantityBaseEntity entity in this.m_projectEntity.CombinationQuantityTable.Children[0].Children)
            {
                if (entity.TypeID != QuantityType.COMBINATION)
                {
                    continue;
                }
                combinaEntity = entity as CombinationEntity;
                // Going through GetResModuleCommonEntity means project-stored copies win, and the
                // library is opened only for ids the project does not hold.
                resModuleEntity = this.GetResModuleCommonEntity(combinaEntity.LibCombinationID);
                if (resModuleEntity == null)
                {
                    continue;
                }
                // The duplicate check uses StorageGuid but the key stored is LibCombinationID, so
                // this check matters only when the two are equal.
                if (!resModuleDic.ContainsKey(resModuleEntity.StorageGuid))
                {
                    // Keys here are LibCombinationID, while Load keys entries by StorageGuid.
                    // After a save and load, the same entity can therefore sit under a different
                    // key. For example, an entity saved under key A with StorageGuid G comes back
                    // under G.
                    resModuleDic[combinaEntity.LibCombinationID] = resModuleEntity;
                }
            }
            return resModuleDic;
        }

        /// <summary>
        /// The library is opened lazily on first access, which shows a progress bar.
        /// </summary>
        private StandardDesignLibManager LibManager
        {
            get
            {
                if (this.m_standardDesignLibManager == null)
                {
                    // InitLib stores its result through the setter. When the mode opens nothing,
                    // the field stays null, so each later access calls InitLib again and shows the
                    // progress bar again.
                    this.InitLib();
                }
                return this.m_standardDesignLibManager;
            }
            set
            {
                this.m_standardDesignLibManager = value;
            }
        }
    }
}
