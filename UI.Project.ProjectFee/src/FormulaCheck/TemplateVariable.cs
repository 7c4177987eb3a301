/*
 * Loads the fee table and project catalog behind formula checking, and hands them to the
 * CommonVariable getters through overrides. Each subclass loads one kind of fee table, either by
 * opening a template file or by taking it from a BatchProject, and most of them also load the
 * catalog XML. TemplateInfomation is the shared state: it records soft type and project mode, and
 * the path helpers branch on it. So every Init sets it first, through InitVersionInfo or by direct
 * assignment, before it resolves the catalog or other-fee path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base.BaseData;
using Model.FeeTableModel;
using Model.ProjectModel;
using Model.ResourceModel;
using Data.DataAccess;
using Base.BaseSetting;

namespace UI.Project.ProjectFee.FormulaCheck
{
    /// <summary>
    /// Getters that a subclass does not override throw, so each subclass serves only the tables it
    /// actually loads.
    /// </summary>
    public class TemplateVariable : CommonVariable
    {
        /// <summary>
        /// Set by Init and read by GetCatalogPath, GetOhterFeePath and GetTableInfomation;
        /// subclasses change this one instance in place.
        /// </summary>
        protected TableInfomation TemplateInfomation = new TableInfomation();

        /// <summary>
        /// The base class loads nothing; each subclass opens the template at path and fills its own
        /// root fields.
        /// </summary>
        public virtual void Init(string path)
        {

        }

        #region protected func

        protected override CatalogEntity GetCatalogRoot()
        {
            // Throws unless a subclass overrides it; CollectFeeTemplateVariable does not, so
            // asking it for a catalog throws.
            throw new Exception("The method or operation is not implemented.");
        }

        protected override CollectFeeEntity GetCollectFeeEntity(string tableName)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override OtherFeeEntity GetOtherFeeEntity()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override TotalFeeEntity GetTotalFeeEntity()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Returns the live instance, so any later Init change to soft type or mode shows through
        /// to callers holding it.
        /// </summary>
        protected override TableInfomation GetTableInfomation()
        {
            return TemplateInfomation;
        }

        /// <summary>
        /// Returns null if the file fails to load, has no root, or the root has no attributes; a
        /// root with no CATALOG_ITEM child gives an empty entity rather than null.
        /// </summary>
        protected CatalogEntity LoadCatalog(string path)
        {
            CatalogEntity result = new CatalogEntity();
            XmlDocumentExtend xmlDoc = new XmlDocumentExtend();
            if (!xmlDoc.Load(path, false))
            {
                return null;
            }
            XmlNodeExtend xmlRoot = xmlDoc.GetRootNode();
            if (xmlRoot == null)
            {
                return null;
            }
            if (xmlRoot.Attributes == null)
            {
                return null;
            }
            // Only the first CATALOG_ITEM under the root is read, and its own CATALOG_ITEM
            // children become the top-level entries; any sibling CATALOG_ITEM nodes are ignored.
            XmlNodeExtend xmlCatalogBase = xmlRoot.GetFirstChildByName("CATALOG_ITEM");
            if (xmlCatalogBase != null)
            {
                List<XmlNodeExtend> xmlCatalogList = xmlCatalogBase.GetChildrenByName("CATALOG_ITEM");
                foreach (XmlNodeExtend xmlCatalog in xmlCatalogList)
                {
                    CatalogEntity gBPMChilditem = new CatalogEntity();
                    // Items whose LoadXmlStorage returns false are dropped without notice, so the
                    // result may hold fewer children than the XML does.
                    if (gBPMChilditem.LoadXmlStorage(xmlCatalog))
                    {
                        result.AddChild(gBPMChilditem, -1);
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Plain substring match on the path. A path containing \配网\清单计价 gives PROJECT_EDE with
        /// BILL, while \配网\定额计价 gives PROJECT_EDE with RATION. A path matching neither leaves
        /// TemplateInfomation unchanged.
        /// </summary>
        protected void InitVersionInfo(string path)
        {
            //判断模板是属于哪个版本(标准、旧的...)
            if (path.Contains(@"\配网\定额计价"))
            {
                TemplateInfomation.TableSoftType = DefineEnum.SoftType.PROJECT_EDE;
                TemplateInfomation.TableProjectMode = DefineEnum.ProjectMode.RATION;
            }
            else if (path.Contains(@"\配网\清单计价"))
            {
                TemplateInfomation.TableSoftType = DefineEnum.SoftType.PROJECT_EDE;
                TemplateInfomation.TableProjectMode = DefineEnum.ProjectMode.BILL;
            }
        }

        /// <summary>
        /// For PROJECT_EDE the catalog file is CatalogFilePath + \配网\工程项目划分 + RESOURCE_FILE_TYPE;
        /// any other soft type gets CatalogFilePath unchanged.
        /// </summary>
        protected string GetCatalogPath()
        {
            string CatalogPath = SystemPath.CatalogFilePath;
            if (TemplateInfomation.TableSoftType == DefineEnum.SoftType.PROJECT_EDE)
            {
                CatalogPath = CatalogPath + @"\配网\工程项目划分" + SystemPath.RESOURCE_FILE_TYPE;
                return CatalogPath;
            }
            return CatalogPath;
        }

        #endregion

        #region public func
        
        /// <summary>
        /// The base class does nothing here; subclasses take the already-loaded table straight from
        /// the batch project.
        /// </summary>
        public virtual void Init(BatchProject batchProject, DefineEnum.SpecialityType type = DefineEnum.SpecialityType.UNKNOW_TYPE)
        {

        }

        #endregion


    }

    /// <summary>
    /// 总的费用表
    /// </summary>
    public class TotalFeeTemplateVariable : TemplateVariable
    {
        /// <summary>
        /// Filled by either Init; the other-fee and catalog roots below are loaded alongside it so
        /// formulas can refer to them.
        /// </summary>
        public TotalFeeEntity TotalFeeRoot;

        private CatalogEntity CatalogRoot;
        private OtherFeeEntity OtherFeeRoot;

        /// <summary>
        /// InitVersionInfo must run first because GetOhterFeePath and GetCatalogPath both read
        /// TemplateInfomation. One FeeEntityManager serves both files. TotalFeeRoot is captured
        /// before the second Open replaces FeeEntity. If the file is not a total fee table, the
        /// as-cast gives null and setting Name throws.
        /// </summary>
        public override void Init(string path)
        {
            InitVersionInfo(path);

            FeeEntityManager  feeManager = new FeeEntityManager();
            feeManager.Open(path);
            TotalFeeRoot = feeManager.FeeEntity as TotalFeeEntity;
            TotalFeeRoot.Name = feeManager.FeeTableName;

            //装载"其他费用表"
            string ohterFeeFeePath = GetOhterFeePath();
            feeManager.Open(ohterFeeFeePath);
            OtherFeeRoot = feeManager.FeeEntity as OtherFeeEntity;

            //装载"工程划分表"
            string CatalogFilePath = GetCatalogPath();
            CatalogRoot = LoadCatalog(CatalogFilePath);
        }

        /// <summary>
        /// Always takes PROJECT_EDE with RATION, whatever the batch holds. The total fee table
        /// comes from the batch, but the other-fee table is opened again from the configured
        /// template.
        /// </summary>
        public override void Init(BatchProject batchProject, DefineEnum.SpecialityType type = DefineEnum.SpecialityType.UNKNOW_TYPE)
        {
            TemplateInfomation.TableSoftType = DefineEnum.SoftType.PROJECT_EDE;
            TemplateInfomation.TableProjectMode = DefineEnum.ProjectMode.RATION;

            TotalFeeRoot = batchProject.TotalFeeTable.FeeEntity;
            TotalFeeRoot.Name = batchProject.TotalFeeTable.Name;
            FeeEntityManager feeManager = new FeeEntityManager();

            //装载"其他费用表"
            string ohterFeeFeePath = GetOhterFeePath();
            feeManager.Open(ohterFeeFeePath);
            OtherFeeRoot = feeManager.FeeEntity as OtherFeeEntity;

            //装载"工程划分表"
            string CatalogFilePath = GetCatalogPath();
            CatalogRoot = LoadCatalog(CatalogFilePath);
        }


        #region protected func

        protected override OtherFeeEntity GetOtherFeeEntity()
        {
            return OtherFeeRoot;
        }

        protected override CatalogEntity GetCatalogRoot()
        {
            return CatalogRoot;
        }

        protected override TotalFeeEntity GetTotalFeeEntity()
        {
            return TotalFeeRoot;
        }

        #endregion



        #region private func

        /// <summary>
        /// Reads the setting XML and walks TemplateLibFolder to a category node, then picks the
        /// child whose Name attribute matches. Example: Path "\Lib\Other" and Default "Std" give
        /// ApplicationPath + "\Lib\Other\Std" + RESOURCE_FILE_TYPE. No null checks are made along
        /// the chain, so a missing node throws NullReferenceException.
        /// </summary>
        private string GetOhterFeePath()
        {
            string resLibFolder = SystemPath.ApplicationPath;
            string path = "";
            XmlDocumentExtend docSetting = new XmlDocumentExtend();
            docSetting.Load(SystemPath.SettingFilePath, false);
            string tableType = "";
            if (TemplateInfomation.TableSoftType == DefineEnum.SoftType.PROJECT_EDE)
            {
                // Only BILL maps to "Bill"; every other mode, including an unset one, maps to
                // "Ration".
                tableType = TemplateInfomation.TableProjectMode == DefineEnum.ProjectMode.BILL ? "Bill" : "Ration";
                XmlNodeExtend xmlNode = docSetting.GetRootNode().GetFirstChildByName("TemplateLibFolder").GetFirstChildByName("Distribute").GetFirstChildByName(tableType).GetFirstChildrenByAttribute("Name", "其他费用表模板");
                path = resLibFolder + xmlNode.GetAttribute("Path") + @"\" + xmlNode.GetAttribute("Default") + SystemPath.RESOURCE_FILE_TYPE;
                return path;
            }
            else
            {
                // The sub-project type picks the element name under the category; unlisted types
                // return an empty path before any XML lookup.
                switch (TemplateInfomation.TableSubProjectType)
                {
                    case DefineEnum.SubProjectType.SUBSTATION:
                        {
                            tableType = "Substation";
                            break;
                        }
                    case DefineEnum.SubProjectType.OVERHEADLINES:
                        {
                            tableType = "OverheadLine";
                            break;
                        }
                    case DefineEnum.SubProjectType.CABLES:
                        {
                            tableType = "Cable";
                            break;
                        }
                    case DefineEnum.SubProjectType.COMMUNICATION:
                        {
                            tableType = "Communication";
                            break;
                        }
                    default: return "";
                }
                // IMP reads under TechImprovement and MAIN under Maintenance; any other project
                // type returns an empty path.
                if (TemplateInfomation.TableProjectType == DefineEnum.ProjectType.IMP)
                {
                    XmlNodeExtend xmlNode = docSetting.GetRootNode().GetFirstChildByName("TemplateLibFolder").GetFirstChildByName("TechImprovement").GetFirstChildByName(tableType).GetFirstChildrenByAttribute("Name", "其他费模板");
                    path = resLibFolder + xmlNode.GetAttribute("Path") + @"\" + xmlNode.GetAttribute("Default") + SystemPath.RESOURCE_FILE_TYPE;
                    return path;
                }
                else if (TemplateInfomation.TableProjectType == DefineEnum.ProjectType.MAIN)
                {
                    XmlNodeExtend xmlNode = docSetting.GetRootNode().GetFirstChildByName("TemplateLibFolder").GetFirstChildByName("Maintenance").GetFirstChildByName(tableType).GetFirstChildrenByAttribute("Name", "其他费模板");
                    path = resLibFolder + xmlNode.GetAttribute("Path") + @"\" + xmlNode.GetAttribute("Default") + SystemPath.RESOURCE_FILE_TYPE;
                    return path;
                }
                else
                {
                    return "";
                }
            }
        }


        #endregion
    }

    /// <summary>
    /// 其他费用表
    /// </summary>
    public class OtherFeeTemplateVariable : TemplateVariable
    {
        /// <summary>
        /// Exposes the other fee table and the catalog. GetTotalFeeEntity and GetCollectFeeEntity
        /// are not overridden, so they throw on this type.
        /// </summary>
        public OtherFeeEntity OtherFeeRoot;

        private CatalogEntity CatalogRoot;

        /// <summary>
        /// InitVersionInfo runs before GetCatalogPath so the catalog path matches the template's
        /// soft type.
        /// </summary>
        public override void Init(string path)
        {
            InitVersionInfo(path);

            FeeEntityManager feeManager = new FeeEntityManager();
            feeManager.Open(path);
            OtherFeeRoot = feeManager.FeeEntity as OtherFeeEntity;
            OtherFeeRoot.Name = feeManager.FeeTableName;

            string CatalogFilePath = GetCatalogPath();
            CatalogRoot = LoadCatalog(CatalogFilePath);

        }

        /// <summary>
        /// Uses the other fee table already held by the batch and copies its display name onto the
        /// entity; only the catalog is loaded from disk.
        /// </summary>
        public override void Init(BatchProject batchProject, DefineEnum.SpecialityType type = DefineEnum.SpecialityType.UNKNOW_TYPE)
        {
            TemplateInfomation.TableSoftType = DefineEnum.SoftType.PROJECT_EDE;
            TemplateInfomation.TableProjectMode = DefineEnum.ProjectMode.RATION;

            OtherFeeRoot = batchProject.OtherFeeTable.FeeEntity;
            OtherFeeRoot.Name = batchProject.OtherFeeTable.Name;

            //装载"工程划分表"
            string CatalogFilePath = GetCatalogPath();
            CatalogRoot = LoadCatalog(CatalogFilePath);
        }


        #region protected func
        protected override CatalogEntity GetCatalogRoot()
        {
            return CatalogRoot;
        }

        protected override OtherFeeEntity GetOtherFeeEntity()
        {
            return OtherFeeRoot;
        }


        #endregion 

    }

    /// <summary>
    /// 总的费用表-招标
    /// </summary>
    public class TotalFeeTenderTemplateVariable : TemplateVariable
    {
        /// <summary>
        /// Holds a ProjectFeeEntity and serves it only through GetTotalFeeTenderEntity; the other
        /// getters keep the base behaviour.
        /// </summary>
        public ProjectFeeEntity TotalFeeRoot;

        private CatalogEntity CatalogRoot;

        /// <summary>
        /// There is no BatchProject override, so the batch Init on this type falls back to the base
        /// no-op and leaves TotalFeeRoot unset.
        /// </summary>
        public override void Init(string path)
        {
            InitVersionInfo(path);

            FeeEntityManager feeManager = new FeeEntityManager();
            feeManager.Open(path);
            TotalFeeRoot = feeManager.FeeEntity as ProjectFeeEntity;
            TotalFeeRoot.Name = feeManager.FeeTableName;

            string CatalogFilePath = GetCatalogPath();
            CatalogRoot = LoadCatalog(CatalogFilePath);
        }


        #region protected func

        protected override CatalogEntity GetCatalogRoot()
        {
            return CatalogRoot;
        }


        protected override ProjectFeeEntity GetTotalFeeTenderEntity()
        {
            return TotalFeeRoot;
        }

        #endregion
    }

    /// <summary>
    /// 汇总表
    /// </summary>
    public class CollectFeeTemplateVariable : TemplateVariable
    {
        /// <summary>
        /// No catalog is loaded for this table type.
        /// </summary>
        public CollectFeeEntity CollectFeeRoot;

        public override void Init(string path)
        {
            InitVersionInfo(path);

            FeeEntityManager feeManager = new FeeEntityManager();
            feeManager.Open(path);
            CollectFeeRoot = feeManager.FeeEntity as CollectFeeEntity;
            CollectFeeRoot.Name = feeManager.FeeTableName;
        }

        /// <summary>
        /// Takes the first CollectFeeTable entry whose Type equals type. If none matches,
        /// CollectFeeRoot keeps its previous value, which is null on a new instance. When called
        /// through a TemplateVariable reference without a type argument, the base default
        /// UNKNOW_TYPE is passed.
        /// </summary>
        public override void Init(BatchProject batchProject, DefineEnum.SpecialityType type)
        {
            TemplateInfomation.TableSoftType = DefineEnum.SoftType.PROJECT_EDE;
            TemplateInfomation.TableProjectMode = DefineEnum.ProjectMode.RATION;

            foreach (FeeTableTemplate<CollectFeeEntity> value in batchProject.CollectFeeTable.Values)
            {
                if (value.Type == type)
                {
                    CollectFeeRoot = value.FeeEntity;
                    CollectFeeRoot.Name = value.Name;
                    break;
                }
            }
        }

        #region protected func

        /// <summary>
        /// Returns the single loaded summary root, whatever tableName is given.
        /// </summary>
        protected override CollectFeeEntity GetCollectFeeEntity(string tableName)
        {
            return CollectFeeRoot;
        }

        #endregion
    }

}
