/*
 * Moves a project's basic-information settings between a ProjectEntity and an XML document whose
 * root is PROJECT_BASE_INFO, kept either as a plain file or as a fixed-name entry in a zip
 * archive. Open loads the document and passes its root to LoadXmlStorage, which runs one loader
 * per section in a fixed order, each copying its child node into the shared project object. Save
 * builds a fresh root and runs the matching savers through SaveXmlStorage. SaveAuthority rewrites
 * only the PASSWORD section of an existing file. Many sections are read or written only for
 * certain SoftType or ProjectMode values or feature flags, and every section's bool result is
 * combined into a single success flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Data.DataAccess;
using Base.BaseSetting;
using Model.ResourceModel;
using Base.BaseInterface;
using Base.BaseData;

namespace Model.ProjectModel
{
    /// <summary>
    /// Serializes one ProjectEntity's base-information sections through the XmlStorageBase
    /// overrides, with public entry points that handle the file or zip round trip.
    /// </summary>
    public class BaseInfoEntityManager : XmlStorageBase
    {
        /// <summary>
        /// The project every loader fills and every saver reads. Each section method reaches its
        /// target data through this field, so it must be set before any public method runs.
        /// </summary>
        private ProjectEntity m_project = null;

        /// <summary>
        /// Stores the project reference without checking it, so a null project fails only when a
        /// section method first dereferences it.
        /// </summary>
        public BaseInfoEntityManager(ProjectEntity project)
        {
            m_project = project;
        }

        #region 公共接口
        /// <summary>
        /// Returns false when the file or zip entry cannot be loaded or has no root. Otherwise it
        /// returns the combined section result, so a false result can still leave the project
        /// partly filled from the sections that did load.
        /// </summary>
        public bool Open(string path, bool bZipFile)
        {
            XmlDocumentExtend doc = new XmlDocumentExtend();
            if (bZipFile)
            {
                // In zip mode the XML comes from the entry named by the fixed prefix plus
                // SystemPath.RESOURCE_FILE_TYPE, the same entry name that Save and SaveAuthority
                // write.
                if (!doc.Load(path, "工程基本信息" + SystemPath.RESOURCE_FILE_TYPE, 2048, "", false))
                {
                    return false;
                }
            }
            else
            {
                if (!doc.Load(path))
                {
                    return false;
                }
            }
            // A document that loads but has no root node is rejected before any section touches
            // the project.
            XmlNodeExtend rootNode = doc.GetRootNode();
            if (null == rootNode)
            {
                return false;
            }

            // The result is kept so the document can be unloaded before returning, whether or not
            // the sections loaded.
            bool b = LoadXmlStorage(rootNode);
            // 清空资源
            doc.Unload();
            doc = null;

            return b;
        }

        /// <summary>
        /// Builds the whole document from the project in memory rather than merging into an
        /// existing file, so sections that are skipped on this save (for example by SoftType)
        /// disappear from the written file.
        /// </summary>
        public bool Save(string path, bool bZipFile)
        {
            XmlDocumentExtend doc = new XmlDocumentExtend();
            // The root must be attached to the document before the savers run, because each saver
            // adds its section as a child of this node.
            XmlNodeExtend rootNode = new XmlNodeExtend();
            rootNode.Name = "PROJECT_BASE_INFO";
            doc.SetRootNode(rootNode);
            // If any section fails, nothing is written and the file on disk keeps its previous
            // contents.
            if (!SaveXmlStorage(rootNode))
            {
                return false;
            }

            bool b = false;
            // The zip branch writes to the same entry name that Open reads, so a file saved in one
            // mode must be opened in the same mode.
            if (bZipFile)
            {
                b = doc.Save(path, "工程基本信息" + SystemPath.RESOURCE_FILE_TYPE, "", false, false);
            }
            else
            {
                b = doc.Save(path);
            }
            // 清空资源
            doc.Unload();
            doc = null;
            return b;
        }

        /// <summary>
        /// Loads the existing file, replaces only the PASSWORD section and writes the file back,
        /// leaving every other section exactly as stored. It returns false if the load, the root
        /// lookup or the password serialization fails.
        /// </summary>
        public bool SaveAuthority(string path, bool bZipFile)
        {
            XmlDocumentExtend doc = new XmlDocumentExtend();
            if (bZipFile)
            {
                if (!doc.Load(path, "工程基本信息" + SystemPath.RESOURCE_FILE_TYPE, 2048, "", false))
                {
                    return false;
                }
            }
            else
            {
                if (!doc.Load(path))
                {
                    return false;
                }
            }
            XmlNodeExtend rootNode = doc.GetRootNode();
            if (null == rootNode)
            {
                return false;
            }
            // SavePassword deletes the PASSWORD nodes already in the loaded tree before adding the
            // new one, which is what makes this an in-place replacement rather than a second
            // PASSWORD element.
            if (!SavePassword(rootNode))
            {
                return false;
            }

            // Writes back in the same mode and to the same entry name that was read.
            if (bZipFile)
            {
                return doc.Save(path, "工程基本信息" + SystemPath.RESOURCE_FILE_TYPE, "", false, false);
            }
            return doc.Save(path);
        }
        #endregion

        #region 重载方法
        /// <summary>
        /// Calls the section loaders in a fixed order. That order matters because later sections
        /// read values set by earlier ones: crossing settings read ProjectMode from BASE_INFO, and
        /// the audit sections copy names and companies that BASE_INFO and COVER have just set.
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend rootNode)
        {
            bool isSuccessfulLoad = true;
            // The non-short-circuit &= runs every loader even after an earlier one fails, so one
            // missing section does not stop the rest from loading, and the method returns false if
            // any section failed.
            isSuccessfulLoad &= LoadPassword(rootNode);
            bool isRushRepair = false;
            // The attribute already on the project is saved before BASE_INFO overwrites it. If it
            // is not blank, it is put back afterwards, so an in-memory value beats the one in the
            // file.
            string projectAttribute = m_project.BaseInfo.ProjectPropertyInfo.ProjectAttribute;
            isSuccessfulLoad &= LoadBaseInfo(rootNode);
            if (projectAttribute.IsNotBlank())
            {
                m_project.BaseInfo.ProjectPropertyInfo.ProjectAttribute = projectAttribute;
                // The rush-repair check runs after the attribute is restored, so it sees the
                // in-memory attribute rather than the file's.
                if (m_project.IsRushRepair())
                {
                    isRushRepair = true;
                }
            }
            // LoadAccrossItem runs after LoadBaseInfo because it branches on the SoftType and
            // ProjectMode that LoadBaseInfo has just loaded.
            isSuccessfulLoad &= LoadAccrossItem(rootNode);
            isSuccessfulLoad &= LoadRateAdjustItem(rootNode);
            isSuccessfulLoad &= LoadTransportItem(rootNode);
            isSuccessfulLoad &= LoadMakeDescriptionItem(rootNode);
            // This must follow LoadMakeDescriptionItem, which sets CustomMakeDescription from the
            // file. Running it earlier would let the file's flag overwrite the forced true for
            // rush-repair projects.
            if (isRushRepair)
            {
                m_project.CustomMakeDescription = true;
            }
            isSuccessfulLoad &= LoadConstructionScaleItem(rootNode);
            // COVER is loaded after BASE_INFO, so cover date items with an empty value can fall
            // back to the dates just read from BASE_INFO. It is also loaded before the audit
            // sections, so cover company names reach the cost audit.
            isSuccessfulLoad &= LoadCoverItem(rootNode);

            isSuccessfulLoad &= LoadDefaultSoilPercent(rootNode);
            isSuccessfulLoad &= LoadEarthWork(rootNode);
            isSuccessfulLoad &= LoadTechEcnomicIndex(rootNode);
			
			// The two PROJECT_IMPMAIN fee loaders and the PROJECT_EDE design-fee loader each
			// return true for any other SoftType, so at most one group reads DESIGN_FEE.
			isSuccessfulLoad &= LoadDesignFee4ImpMain(rootNode);
            isSuccessfulLoad &= LoadSurveyFee4ImpMain(rootNode);
			
            isSuccessfulLoad &= LoadDesignFee4Ede(rootNode);
            isSuccessfulLoad &= LoadCombinaDiffReason(rootNode);
            
            // The three audit and settlement loaders return true without reading anything unless
            // the project is in ration mode or IsBillRushRepair() is true.
            isSuccessfulLoad &= LoadProjectCostAudit(rootNode);
            isSuccessfulLoad &= LoadMainProjectAmoutAudit(rootNode);
            isSuccessfulLoad &= LoadProjectCompletionSettlement(rootNode);
            isSuccessfulLoad &= LoadProjectPrecision(rootNode);

            return isSuccessfulLoad;
        }

        /// <summary>
        /// Mirrors LoadXmlStorage section by section. Each saver appends its own child to rootNode,
        /// so the order of the calls is the order of the elements in the file; the order differs
        /// slightly from the load order, which is harmless because loaders look nodes up by name.
        /// </summary>
        public override bool SaveXmlStorage(XmlNodeExtend rootNode)
        {
            bool isSuccessfulSave = true;
            // As in loading, &= keeps calling later savers after a failure, but Save then discards
            // the whole document if the combined result is false.
            isSuccessfulSave &= SavePassword(rootNode);
            // A failure here, or in any saver that attaches its node only after it fills
            // successfully, leaves that section out of the tree.
            isSuccessfulSave &= SaveBaseInfo(rootNode);
            isSuccessfulSave &= SaveAccrossItem(rootNode);
            isSuccessfulSave &= SaveRateAdjustItem(rootNode);
            isSuccessfulSave &= SaveTransportItem(rootNode);
            isSuccessfulSave &= SaveMakeDescriptionItem(rootNode);
            isSuccessfulSave &= SaveConstructionScaleItem(rootNode);
            isSuccessfulSave &= SaveCoverItem(rootNode);


            isSuccessfulSave &= SaveDefaultSoilPercent(rootNode);
            isSuccessfulSave &= SaveEarthWork(rootNode);
            isSuccessfulSave &= SaveTechEcnomicIndex(rootNode);

            isSuccessfulSave &= SaveDesignFee4ImpMain(rootNode);
            isSuccessfulSave &= SaveSurveyFee4ImpMain(rootNode);
			
            isSuccessfulSave &= SaveDesignFee4Ede(rootNode);
            // The audit and settlement sections are saved under the same condition they are loaded
            // under: a ration project or IsBillRushRepair().
            isSuccessfulSave &= SaveProjectCostAudit(rootNode);
            isSuccessfulSave &= SaveMainProjectAmoutAudit(rootNode);
            isSuccessfulSave &= SaveProjectCompletionSettlement(rootNode);

            isSuccessfulSave &= SaveCombinaDiffReason(rootNode);
            isSuccessfulSave &= SaveProjectPrecision(rootNode);
            return isSuccessfulSave;
        }
        #endregion
        #region 加载 基本信息模块方法
        /// <summary>
        /// Returns false only when rootNode is null. The result of the password's own load is not
        /// checked, so this step never fails for a non-null root.
        /// </summary>
        private bool LoadPassword(XmlNodeExtend rootNode)
        {
            if (null == rootNode)
            {
                return false;
            }
            // A missing PASSWORD node yields null here, and that value is passed straight to the
            // password object's loader.
            XmlNodeExtend node = rootNode.GetFirstChildByName("PASSWORD");
            m_project.Password.LoadXmlStorage(node);

            return true;
        }

        /// <summary>
        /// Returns false only when there is no BASE_INFO child. With one or more such nodes it
        /// returns true, even if none of them loads.
        /// </summary>
        private bool LoadBaseInfo(XmlNodeExtend rootNode)
        {
            if (null == rootNode)
            {
                return false;
            }

            List<XmlNodeExtend> childNodeList = rootNode.GetChildrenByName("BASE_INFO");
            if (0 == childNodeList.Count)
            {
                return false;
            }

            // Nodes are tried in document order and the first that loads stops the loop, so later
            // duplicate BASE_INFO nodes are ignored.
            foreach (XmlNodeExtend item in childNodeList)
            {
                if (m_project.BaseInfo.LoadXmlStorage(item))
                {
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Always returns true for a non-null root. The precision object's own result decides only
        /// whether the loop is tried, never the return value.
        /// </summary>
        private bool LoadProjectPrecision(XmlNodeExtend rootNode)
        {
            if (null == rootNode)
            {
                return false;
            }
            List<XmlNodeExtend> childNodeList = rootNode.GetChildrenByName("PROJECT_PRECISION");
            if (0 == childNodeList.Count)
            {
                // With no PROJECT_PRECISION node, the precision object is loaded from null. If
                // that returns false, the empty loop below falls through to true.
                if (m_project.ProjectPrecision.LoadXmlStorage(null))
                {
                    return true;
                }
            }

            // As with BASE_INFO, the first node that loads wins and any later ones are ignored.
            foreach (XmlNodeExtend item in childNodeList)
            {
                if (m_project.ProjectPrecision.LoadXmlStorage(item))
                {
                    return true;
                }
            }
            return true;
        }

        #region 跨越设置
        /// <summary>
        /// Returns false only in ration mode with the LineAccross feature on, when the root is null
        /// or has no ACROSS_SETTINGS node. In every other case it returns true, including when no
        /// node loads.
        /// </summary>
        private bool LoadAccrossItem(XmlNodeExtend rootNode)
        {
            // Crossing settings are never read for PROJECT_IMPMAIN projects. For other projects they are
            // read only for ration mode with the LineAccross feature on. SaveAccrossItem
            // uses the same mode and feature check.
            if (m_project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN)
            {
                return true;
            }
            if ((m_project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION) && GlobalVariables.GetFeatures(DefineEnum.Features.LineAccross))
            {
                if (null == rootNode)
                {
                    return false;
                }

                // Only nodes named ACROSS_SETTINGS are considered, which matches the name
                // SaveAccrossItem writes.
                List<XmlNodeExtend> childNodeList = rootNode.GetChildrenByName("ACROSS_SETTINGS");
                if (0 == childNodeList.Count)
                {
                    return false;
                }

                // The first node that AccrossTypeRoot accepts ends the search.
                foreach (XmlNodeExtend item in childNodeList)
                {
                    if (m_project.AccrossTypeRoot.LoadXmlStorage(item))
                    {
                        return true;
                    }
                }
            }
            return true;
        }
        #endregion
        #endregion

        #region 保存 基本信息模块方法
        /// <summary>
        /// Builds a new PASSWORD node, and only if the password serializes does it remove every
        /// existing PASSWORD child and attach the new one. A failed serialization therefore leaves
        /// the old nodes untouched and returns false.
        /// </summary>
        private bool SavePassword(XmlNodeExtend rootNode)
        {
            if (null == rootNode)
            {
                return false;
            }
            XmlNodeExtend node = new XmlNodeExtend();
            node.Name = "PASSWORD";
            node.Parent = rootNode;
            if (m_project.Password.SaveXmlStorage(node))
            {
                // The old nodes are collected into a list before any deletion, so deleting them
                // does not disturb the enumeration. On a freshly built root the list has nothing
                // to delete.
                if (rootNode.GetChildrenByName(node.Name) != null)
                {
                    List<XmlNodeExtend> oldNodeList = rootNode.GetChildrenByName(node.Name);
                    foreach (XmlNodeExtend oldNode in oldNodeList)
                    {
                        rootNode.DeleteChild(oldNode);
                    }
                }
                // The new node is added after the deletions, so exactly one PASSWORD child remains
                // whichever path called this.
                rootNode.AddChild(node);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The node is attached only after BaseInfo fills it, so a failed serialization leaves no
        /// partial BASE_INFO element and the combined save fails.
        /// </summary>
        private bool SaveBaseInfo(XmlNodeExtend rootNode)
        {
            if (null == rootNode)
            {
                return false;
            }
            XmlNodeExtend node = new XmlNodeExtend();
            node.Name = "BASE_INFO";
            node.Parent = rootNode;
            if (m_project.BaseInfo.SaveXmlStorage(node))
            {
                rootNode.AddChild(node);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Follows the same attach-after-success pattern as SaveBaseInfo, so a failure leaves no
        /// PROJECT_PRECISION element and the combined save returns false.
        /// </summary>
        private bool SaveProjectPrecision(XmlNodeExtend rootNode)
        {
            if (null == rootNode)
            {
                return false;
            }
            XmlNodeExtend node = new XmlNodeExtend();
            node.Name = "PROJECT_PRECISION";
            node.Parent = rootNode;
            if (m_project.ProjectPrecision.SaveXmlStorage(node))
            {
                rootNode.AddChild(node);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike the loader, this does not test SoftType; it checks only ration mode and the
        /// LineAccross feature. When that test is false it writes nothing and returns true.
        /// </summary>
        private bool SaveAccrossItem(XmlNodeExtend rootNode)
        {
            if ((m_project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION) && GlobalVariables.GetFeatures(DefineEnum.Features.LineAccross))
            {
                if (null == rootNode)
                {
                    return false;
                }
                XmlNodeExtend node = new XmlNodeExtend();
                node.Name = "ACROSS_SETTINGS";

                // The label attribute is written before the section content, and the loader does
                // not read it.
                node.SetAttribute("名称", "跨越设置");
                node.Parent = rootNode;
                if (m_project.AccrossTypeRoot.SaveXmlStorage(node))
                {
                    rootNode.AddChild(node);
                    return true;
                }
            }
            // This line is also reached when AccrossTypeRoot fails to serialize, so in that case
            // no section is written but the save still reports success.
            return true;
        }
        #endregion

        #region 造价审核表
        /// <summary>
        /// Loads the first COST_AUDIT node that the audit info accepts, then overwrites its
        /// engineering name, code, budget type and both company names from BaseInfo. The audit
        /// therefore always shows the current project's values rather than the stored ones.
        /// </summary>
        private bool LoadProjectCostAudit(XmlNodeExtend rootNode)
        {
            // A ration project, or one where IsBillRushRepair() is true, always ends up with a
            // loaded cost audit.
            if (m_project.BaseInfo.ProjectMode != DefineEnum.ProjectMode.RATION && !m_project.IsBillRushRepair())
            {
                return true;
            }
            if (null == rootNode)
            {
                return false;
            }

            List<XmlNodeExtend> childNodeList = rootNode.GetChildrenByName("COST_AUDIT");
            if (0 == childNodeList.Count)
            {
                // A missing COST_AUDIT node is created empty and added to the loaded tree so that
                // the audit info still runs its load and gets initialised. In Open the tree is
                // unloaded afterwards, so the added node is never written.
                XmlNodeExtend node = new XmlNodeExtend();
                node.Name = "COST_AUDIT";
                rootNode.AddChild(node);
                childNodeList.Add(node);
            }

            // If no node loads, none of the BaseInfo values are copied, yet the method still
            // returns true.
            foreach (XmlNodeExtend item in childNodeList)
            {
                if (m_project.ProjectCostAuditInfo.LoadXmlStorage(item))
                {
                    // Example: if COVER held a 建设单位 value, LoadCoverItem has already written it to
                    // ProjectBuildCompany, so it arrives here as BuildUnitName.
                    m_project.ProjectCostAuditInfo.EngineeName = m_project.BaseInfo.ProjectPropertyInfo.ProjectName;
                    m_project.ProjectCostAuditInfo.Code = m_project.BaseInfo.ProjectPropertyInfo.ProjectCode;
                    m_project.ProjectCostAuditInfo.BudgetType = m_project.BaseInfo.BudgetType;
                    m_project.ProjectCostAuditInfo.BuildUnitName = m_project.BaseInfo.ProjectPropertyInfo.ProjectBuildCompany;
                    m_project.ProjectCostAuditInfo.ConstructionName = m_project.BaseInfo.ProjectPropertyInfo.ProjectConstuctCompany;
                    
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs under the same ration or bill rush-repair gate as the loader, and attaches
        /// COST_AUDIT only if the audit info serializes, otherwise returning false.
        /// </summary>
        private bool SaveProjectCostAudit(XmlNodeExtend rootNode)
        {
            if (m_project.BaseInfo.ProjectMode != DefineEnum.ProjectMode.RATION && !m_project.IsBillRushRepair())
            {
                return true;
            }
            if (null == rootNode)
            {
                return false;
            }
            XmlNodeExtend node = new XmlNodeExtend();
            node.Name = "COST_AUDIT";
            node.Parent = rootNode;
            if (m_project.ProjectCostAuditInfo.SaveXmlStorage(node))
            {
                rootNode.AddChild(node);
                return true;
            }
            return false;
        }
        #endregion
        #region 主要建筑(材料)特征参数审核表
        /// <summary>
        /// Uses the same gate and empty-node fallback as the cost audit, but copies no BaseInfo
        /// fields after loading.
        /// </summary>
        private bool LoadMainProjectAmoutAudit(XmlNodeExtend rootNode)
        {
            if (m_project.BaseInfo.ProjectMode != DefineEnum.ProjectMode.RATION && !m_project.IsBillRushRepair())
            {
                return true;
            }
            if (null == rootNode)
            {
                return false;
            }

            // Only AMOUNT_AUDIT children are considered. When none exist, one empty node is
            // appended both to the tree and to this list so the loop below runs once.
            List<XmlNodeExtend> childNodeList = rootNode.GetChildrenByName("AMOUNT_AUDIT");
            if (0 == childNodeList.Count)
            {
                XmlNodeExtend node = new XmlNodeExtend();
                node.Name = "AMOUNT_AUDIT";
                rootNode.AddChild(node);
                childNodeList.Add(node);
            }

            foreach (XmlNodeExtend item in childNodeList)
            {
                if (m_project.MainProjectAmountAuditInfo.LoadXmlStorage(item))
                {
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false, without adding the node, when MainProjectAmountAuditInfo fails to
        /// serialize.
        /// </summary>
        private bool SaveMainProjectAmoutAudit(XmlNodeExtend rootNode)
        {
            if (m_project.BaseInfo.ProjectMode != DefineEnum.ProjectMode.RATION && !m_project.IsBillRushRepair())
            {
                return true;
            }
            if (null == rootNode)
            {
                return false;
            }
            XmlNodeExtend node = new XmlNodeExtend();
            node.Name = "AMOUNT_AUDIT";
            node.Parent = rootNode;
            if (m_project.MainProjectAmountAuditInfo.SaveXmlStorage(node))
            {
                rootNode.AddChild(node);
                return true;
            }
            return false;
        }
        #endregion

        #region 工程量结算单
        /// <summary>
        /// Same gate as the other audit sections. After the first successful load, the settlement's
        /// project name and code are overwritten from BaseInfo.
        /// </summary>
        private bool LoadProjectCompletionSettlement(XmlNodeExtend rootNode)
        {
            if (m_project.BaseInfo.ProjectMode != DefineEnum.ProjectMode.RATION && !m_project.IsBillRushRepair())
            {
                return true;
            }
            if (null == rootNode)
            {
                return false;
            }

            List<XmlNodeExtend> childNodeList = rootNode.GetChildrenByName("SETTLEMENT_DATUM");
            // A missing SETTLEMENT_DATUM node is created empty and loaded, so the settlement info
            // is always initialised for ration or bill rush-repair projects.
            if (0 == childNodeList.Count)
            {
                XmlNodeExtend node = new XmlNodeExtend();
                node.Name = "SETTLEMENT_DATUM";
                rootNode.AddChild(node);
                childNodeList.Add(node);
            }

            foreach (XmlNodeExtend item in childNodeList)
            {
                // Only the first node that loads is used. If none loads, the name and code copies
                // are skipped and the method still returns true.
                if (m_project.ProjectCompletionSettlementEntityInfo.LoadXmlStorage(item))
                {
                    m_project.ProjectCompletionSettlementEntityInfo.ProjectName = m_project.BaseInfo.ProjectPropertyInfo.ProjectName;
                    m_project.ProjectCompletionSettlementEntityInfo.ProjectCode = m_project.BaseInfo.ProjectPropertyInfo.ProjectCode;
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes SETTLEMENT_DATUM under the same gate as the loader, attaching it only on a
        /// successful serialization.
        /// </summary>
        private bool SaveProjectCompletionSettlement(XmlNodeExtend rootNode)
        {
            if (m_project.BaseInfo.ProjectMode != DefineEnum.ProjectMode.RATION && !m_project.IsBillRushRepair())
            {
                return true;
            }
            if (null == rootNode)
            {
                return false;
            }
            XmlNodeExtend node = new XmlNodeExtend();
            node.Name = "SETTLEMENT_DATUM";
            node.Parent = rootNode;
            if (m_project.ProjectCompletionSettlementEntityInfo.SaveXmlStorage(node))
            {
                rootNode.AddChild(node);
                return true;
            }
            return false;
        }
        #endregion     

        #region 土石方
        /// <summary>
        /// Appends each EARTHWORK_ITEM that loads to EarthWorkEntityRoot and silently drops any
        /// that fail. A missing EARTHWORK_LIST makes this return false, which turns the whole
        /// load's result false.
        /// </summary>
        private bool LoadEarthWork(XmlNodeExtend rootNode)
        {
            XmlNodeExtend node = rootNode.GetFirstChildByName("EARTHWORK_LIST");
            if (null != node)
            {
                List<XmlNodeExtend> childNodeList = node.GetChildrenByName("EARTHWORK_ITEM");
                foreach (XmlNodeExtend item in childNodeList)
                {
                    EarthWorkEntity earthwork = new EarthWorkEntity();
                    // A new entity is made per item, so a failed load leaves nothing half-filled
                    // in the tree.
                    if (earthwork.LoadXmlStorage(item))
                    {
                        m_project.EarthWorkEntityRoot.AddChild(earthwork);
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Always writes EARTHWORK_LIST, even with no children, so a file saved here will not fail
        /// the loader's missing-list check.
        /// </summary>
        private bool SaveEarthWork(XmlNodeExtend rootNode)
        {
            XmlNodeExtend node = new XmlNodeExtend();
            node.Name = "EARTHWORK_LIST";
            rootNode.AddChild(node);
            XmlNodeExtend itemNode;
            foreach (EarthWorkEntity item in m_project.EarthWorkEntityRoot.Children)
            {
                itemNode = new XmlNodeExtend();
                itemNode.Name = "EARTHWORK_ITEM";
                // Items that fail to serialize are omitted, and the method still returns true.
                if (item.SaveXmlStorage(itemNode))
                {
                    node.AddChild(itemNode);
                }
            }
            return true;
        }

        /// <summary>
        /// Reads name and percent pairs into SoilPercentList. If the section is missing or has no
        /// SOIL_TYPE children, it adds the built-in default set instead. It always returns true.
        /// </summary>
        private bool LoadDefaultSoilPercent(XmlNodeExtend rootNode)
        {
            XmlNodeExtend node = rootNode.GetFirstChildByName("DEFAULT_SOIL_PERCENT");
            if (null != node)
            {
                List<XmlNodeExtend> childNodeList = node.GetChildrenByName("SOIL_TYPE");
                // A DEFAULT_SOIL_PERCENT node with zero SOIL_TYPE children gets the same defaults
                // as a missing node.
                if (childNodeList.Count > 0)
                {
                    SoilPercent item;
                    foreach (XmlNodeExtend type in childNodeList)
                    {
                        item = new SoilPercent();
                        item.Name = type.GetAttribute("名称");
                        // The percent is parsed with ToDecimal from the same attribute that
                        // SaveDefaultSoilPercent writes with decimal.ToString.
                        item.Percent = type.GetAttribute("所占比例").ToDecimal();

                        m_project.EarthWorkEntityRoot.SoilPercentList.Add(item);
                    }
                }
                else
                {
                    // Entries are appended rather than replacing the list, so this assumes
                    // SoilPercentList starts empty.
                    SetDefaultSoilPercent();
                }
            }
            else
            {
                SetDefaultSoilPercent();
            }
            return true;
        }

        /// <summary>
        /// Appends eleven soil and pit types, with the first at 100 and the other ten at 0, so the
        /// percentages add up to 100.
        /// </summary>
        private void SetDefaultSoilPercent()
        {
            SoilPercent item;
            item = new SoilPercent();
            item.Name = "普通土";
            item.Percent = 100;
            m_project.EarthWorkEntityRoot.SoilPercentList.Add(item);

            item = new SoilPercent();
            item.Name = "坚土";
            item.Percent = 0;
            m_project.EarthWorkEntityRoot.SoilPercentList.Add(item);

            item = new SoilPercent();
            item.Name = "松砂石";
            item.Percent = 0;
            m_project.EarthWorkEntityRoot.SoilPercentList.Add(item);

            item = new SoilPercent();
            item.Name = "岩石(爆破)有模板";
            item.Percent = 0;
            m_project.EarthWorkEntityRoot.SoilPercentList.Add(item);

            item = new SoilPercent();
            item.Name = "岩石(开凿)有模板";
            item.Percent = 0;
            m_project.EarthWorkEntityRoot.SoilPercentList.Add(item);

            item = new SoilPercent();
            item.Name = "岩石(爆破)无模板";
            item.Percent = 0;
            m_project.EarthWorkEntityRoot.SoilPercentList.Add(item);

            item = new SoilPercent();
            item.Name = "岩石(开凿)无模板";
            item.Percent = 0;
            m_project.EarthWorkEntityRoot.SoilPercentList.Add(item);

            item = new SoilPercent();
            item.Name = "泥水坑";
            item.Percent = 0;
            m_project.EarthWorkEntityRoot.SoilPercentList.Add(item);

            item = new SoilPercent();
            item.Name = "水坑";
            item.Percent = 0;
            m_project.EarthWorkEntityRoot.SoilPercentList.Add(item);

            item = new SoilPercent();
            item.Name = "流砂坑";
            item.Percent = 0;
            m_project.EarthWorkEntityRoot.SoilPercentList.Add(item);

            item = new SoilPercent();
            item.Name = "干砂坑";
            item.Percent = 0;
            m_project.EarthWorkEntityRoot.SoilPercentList.Add(item);
        }

        /// <summary>
        /// Writes the section only when the list has entries. Example: with an empty list nothing
        /// is written, so the next load finds no DEFAULT_SOIL_PERCENT and restores the eleven
        /// defaults.
        /// </summary>
        private bool SaveDefaultSoilPercent(XmlNodeExtend rootNode)
        {
            if (m_project.EarthWorkEntityRoot.SoilPercentList.Count > 0)
            {
                XmlNodeExtend node = new XmlNodeExtend();
                node.Name = "DEFAULT_SOIL_PERCENT";
                rootNode.AddChild(node);
                XmlNodeExtend itemNode;
                foreach (SoilPercent item in m_project.EarthWorkEntityRoot.SoilPercentList)
                {
                    itemNode = new XmlNodeExtend();
                    itemNode.Name = "SOIL_TYPE";
                    itemNode.SetAttribute("名称", item.Name);
                    itemNode.SetAttribute("所占比例", item.Percent.ToString());
                    node.AddChild(itemNode);
                }
            }
            return true;
        }
        #endregion

        #region 费率调整
        /// <summary>
        /// Returns false when RATE_ADJUST is missing, and otherwise passes on RateAdjustType's own
        /// load result.
        /// </summary>
        private bool LoadRateAdjustItem(XmlNodeExtend rootNode)
        {
            if (null == rootNode)
            {
                return false;
            }

            XmlNodeExtend node = rootNode.GetFirstChildByName("RATE_ADJUST");
            if (null == node)
            {
                return false;
            }

            // Only the first RATE_ADJUST node is read; any later ones are ignored.
            if (m_project.RateAdjustType.LoadXmlStorage(node))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns RateAdjustType's serialization result directly.
        /// </summary>
        private bool SaveRateAdjustItem(XmlNodeExtend rootNode)
        {
            if (null == rootNode)
            {
                return false;
            }

            XmlNodeExtend node = new XmlNodeExtend();
            node.Name = "RATE_ADJUST";
            // The node is attached before it is filled, so it stays in the tree even when
            // SaveXmlStorage returns false. The false still makes Save abandon the write.
            rootNode.AddChild(node);

            if (m_project.RateAdjustType.SaveXmlStorage(node))
            {
                return true;
            }

            return false;
        }
        #endregion

        #region 运杂费
        /// <summary>
        /// Loads every child of TRANSPORT_CONFIG as a transport type, whatever its element name,
        /// and appends each one that loads to TransportTypeList. It returns false when the config
        /// node is missing or has no children.
        /// </summary>
        private bool LoadTransportItem(XmlNodeExtend rootNode)
        {
            if (null == rootNode)
            {
                return false;
            }

            XmlNodeExtend node = rootNode.GetFirstChildByName("TRANSPORT_CONFIG");
            if (null == node)
            {
                return false;
            }

            List<XmlNodeExtend> childNodeList = node.GetChildren();
            // Example: SaveTransportItem writes an empty TRANSPORT_CONFIG for a project with no
            // transport types, so reloading that file takes this branch and returns false.
            if (0 == childNodeList.Count)
            {
                return false;
            }

            TransportTypeEntity transportTypeEntity;
            foreach (XmlNodeExtend type in childNodeList)
            {
                transportTypeEntity = new TransportTypeEntity();
                // Types that fail to load are skipped, and the method still returns true.
                if (transportTypeEntity.LoadXmlStorage(type))
                {
                    m_project.TransportTypeList.Add(transportTypeEntity);
                }
            }
            return true;
        }

        /// <summary>
        /// Always writes TRANSPORT_CONFIG. Each type becomes a TRANSPORT_TYPE child, and a type
        /// that fails to serialize is left out without failing the save.
        /// </summary>
        private bool SaveTransportItem(XmlNodeExtend rootNode)
        {
            if (null == rootNode)
            {
                return false;
            }

            XmlNodeExtend node = new XmlNodeExtend();
            node.Name = "TRANSPORT_CONFIG";
            // The container is attached before the loop, so it is present even when
            // TransportTypeList is empty.
            rootNode.AddChild(node);
            XmlNodeExtend itemNode;

            foreach (TransportTypeEntity transportTypeEntity in m_project.TransportTypeList)
            {
                // For PROJECT_EDE projects, the rates in the extend lists are copied into the main
                // item list before writing, so the file stores the synced values.
                if (m_project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
                {
                    RefreshTransportType(transportTypeEntity);
                }

                itemNode = new XmlNodeExtend();
                itemNode.Name = "TRANSPORT_TYPE";
                if (transportTypeEntity.SaveXmlStorage(itemNode))
                {
                    node.AddChild(itemNode);
                }
            }
            return true;
        }

        /// <summary>
        /// For every extend entity, walks its items in order, finds the first one whose name
        /// matches an item in the main TransportItemList, copies the loss rate plus each transport
        /// mode's rate and distance onto that main item, then moves on to the next extend entity.
        /// </summary>
        private void RefreshTransportType(TransportTypeEntity transportTypeEntity)
        {
            TransportItemEntity transportItem;
            string itemName = "";
            foreach (TransportItemExtendEntity transportItemExtend in transportTypeEntity.TransportItemExtendList)
            {
                foreach (TransportItemEntity item in transportItemExtend.TransportItemList)
                {
                    itemName = item.Name;
                    // The name is matched with an exact, case-sensitive string Equals. Extend
                    // items that have no main counterpart are skipped.
                    transportItem = transportTypeEntity.TransportItemList.Find(p => p.Name.Equals(itemName));
                    if (null == transportItem)
                    {
                        continue;
                    }
                    transportItem.UllageRate = item.UllageRate;
                    transportItem.LaborRate = item.LaborRate;
                    transportItem.LaborDistance = item.LaborDistance;
                    transportItem.CarRate = item.CarRate;
                    transportItem.CarDistance = item.CarDistance;
                    transportItem.ShipRate = item.ShipRate;
                    transportItem.ShipDistance = item.ShipDistance;
                    transportItem.TractorRate = item.TractorRate;
                    transportItem.TractorDistance = item.TractorDistance;
                    transportItem.CablewayRate = item.CablewayRate;
                    transportItem.CablewayDistance = item.CablewayDistance;
                    // This break leaves only the inner loop. Example: with extend items A (no
                    // match), B and C (both match), only B is copied. Later extend entities can
                    // overwrite a main item that an earlier one set.
                    break;
                }
            }
        }
        #endregion

        #region 封面信息
        /// <summary>
        /// Appends each COVER child that loads to CoverList and syncs the known item names with the
        /// project properties. Returns false only when the root or COVER node is missing.
        /// </summary>
        private bool LoadCoverItem(XmlNodeExtend rootNode)
        {
            if (null == rootNode)
            {
                return false;
            }

            XmlNodeExtend node = rootNode.GetFirstChildByName("COVER");
            if (null == node)
            {
                return false;
            }

            // All children are read whatever their element name. SaveCoverItem writes them as
            // ITEM.
            List<XmlNodeExtend> childNodeList = node.GetChildren();
            CoverEntity item;

            foreach (XmlNodeExtend child in childNodeList)
            {
                item = new CoverEntity();
                // Items are added to CoverList before the switch, so unrecognised names are kept
                // and saved back unchanged.
                if (item.LoadXmlStorage(child))
                {
                    m_project.CoverList.Add(item);
                    // The match is an exact string comparison on the item name. A name matching no
                    // case only stays in CoverList.
                    switch (item.Name)
                    {
                        case "创建时间":
                            // The date items sync both ways. An empty cover value is filled from
                            // the property already loaded from BASE_INFO, and a non-empty one
                            // overwrites that property. Example: an empty 编制日期 takes
                            // ProjectEditTime.
                            if (item.Rate.Equals(""))
                            {
                                item.Rate = m_project.BaseInfo.ProjectPropertyInfo.ProjectCreateTime;
                            }
                            else
                            {
                                m_project.BaseInfo.ProjectPropertyInfo.ProjectCreateTime = item.Rate;
                            }
                            break;
                        case "编制日期":
                            if (item.Rate.Equals(""))
                            {
                                item.Rate = m_project.BaseInfo.ProjectPropertyInfo.ProjectEditTime;
                            }
                            else
                            {
                                m_project.BaseInfo.ProjectPropertyInfo.ProjectEditTime = item.Rate;
                            }
                            break;
                        case "校核日期":
                            if (item.Rate.Equals(""))
                            {
                                item.Rate = m_project.BaseInfo.ProjectPropertyInfo.ProjectCheckTime;
                            }
                            else
                            {
                                m_project.BaseInfo.ProjectPropertyInfo.ProjectCheckTime = item.Rate;
                            }
                            break;
                        case "审核日期":
                            if (item.Rate.Equals(""))
                            {
                                item.Rate = m_project.BaseInfo.ProjectPropertyInfo.ProjectAssessTime;
                            }
                            else
                            {
                                m_project.BaseInfo.ProjectPropertyInfo.ProjectAssessTime = item.Rate;
                            }
                            break;
                        case "主管审核日期":
                            if (item.Rate.Equals(""))
                            {
                                item.Rate = m_project.BaseInfo.ProjectPropertyInfo.ChargerAssessTime;
                            }
                            else
                            {
                                m_project.BaseInfo.ProjectPropertyInfo.ChargerAssessTime = item.Rate;
                            }
                            break;
                        case "联系人审核日期":
                            if (item.Rate.Equals(""))
                            {
                                item.Rate = m_project.BaseInfo.ProjectPropertyInfo.ContactAssessTime;
                            }
                            else
                            {
                                m_project.BaseInfo.ProjectPropertyInfo.ContactAssessTime = item.Rate;
                            }
                            break;
                        // The non-date items copy one way only, from cover to property, and an
                        // empty cover value also blanks the property.
                        case "建设单位":
                            m_project.BaseInfo.ProjectPropertyInfo.ProjectBuildCompany = item.Rate;
                            break;
                        case "施工单位":
                            m_project.BaseInfo.ProjectPropertyInfo.ProjectConstuctCompany = item.Rate;
                            break;
                        case "监理单位":
                            m_project.BaseInfo.ProjectPropertyInfo.ProjectStakeoutCompany = item.Rate;
                            break;
                        case "设计单位":
                            m_project.BaseInfo.ProjectPropertyInfo.ProjectDesignCompany = item.Rate;
                            break;
                        case "图纸名称":
                            m_project.BaseInfo.ProjectPropertyInfo.DrawingName = item.Rate;
                            break;
                        // The design date follows the same two-way rule as the other dates.
                        case "设计日期":
                            if (item.Rate.Equals(""))
                            {
                                item.Rate = m_project.BaseInfo.ProjectPropertyInfo.DesignTime;
                            }
                            else
                            {
                                m_project.BaseInfo.ProjectPropertyInfo.DesignTime = item.Rate;
                            }
                            break;
                        case "计价文件":
                            m_project.BaseInfo.ProjectPropertyInfo.PricingDocument = item.Rate;
                            break;
                        case "招标人":
                            m_project.BaseInfo.ProjectPropertyInfo.Tenderee = item.Rate;
                            break;
                        case "招标法定(授权)代表人":
                            m_project.BaseInfo.ProjectPropertyInfo.TenderStatutory = item.Rate;
                            break;
                        case "招标代理机构":
                            m_project.BaseInfo.ProjectPropertyInfo.TenderAgent = item.Rate;
                            break;
                        case "投标人":
                            m_project.BaseInfo.ProjectPropertyInfo.Bidder = item.Rate;
                            break;
                        case "投标法定(授权)代表人":
                            m_project.BaseInfo.ProjectPropertyInfo.BidderStatutory = item.Rate;
                            break;
                        case "计价程序表":
                            m_project.BaseInfo.ProjectPropertyInfo.PricingTable = item.Rate;
                            break;
                        case "人、材、机单价":
                            m_project.BaseInfo.ProjectPropertyInfo.LSMUnitPrice = item.Rate;
                            break;
                        case "材料价格取定时间":
                            m_project.BaseInfo.ProjectPropertyInfo.MaterialPriceTakeTime = item.Rate;
                            break;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Always writes a COVER node labelled 封面, with one ITEM per cover entry that serializes,
        /// and always returns true for a non-null root.
        /// </summary>
        private bool SaveCoverItem(XmlNodeExtend rootNode)
        {
            if (null == rootNode)
            {
                return false;
            }

            XmlNodeExtend node = new XmlNodeExtend();
            node.Name = "COVER";
            node.SetAttribute("名称", "封面");
            rootNode.AddChild(node);
            XmlNodeExtend itemNode;
            foreach (CoverEntity item in m_project.CoverList)
            {
                itemNode = new XmlNodeExtend();
                itemNode.Name = "ITEM";
                if (item.SaveXmlStorage(itemNode))
                {
                    node.AddChild(itemNode);
                }
            }
            return true;
        }
        #endregion

        #region 文字调整

        #region 工程编制说明调整

        /// <summary>
        /// Reads the custom-description flag and then appends each item that loads, unless an item
        /// with the same Name is already in MakeDescriptionList. Returns false when
        /// MAKE_DESCRIPTION is missing.
        /// </summary>
        private bool LoadMakeDescriptionItem(XmlNodeExtend rootNode)
        {
            if (null == rootNode)
            {
                return false;
            }
            XmlNodeExtend node = rootNode.GetFirstChildByName("MAKE_DESCRIPTION");
            if (null == node)
            {
                return false;
            }

            // LoadXmlStorage may force this flag to true afterwards for rush-repair projects.
            m_project.CustomMakeDescription = node.GetAttribute("是否启用自定义编制说明").ToBool();

            foreach (XmlNodeExtend child in node.GetChildren())
            {
                MakeDescriptionEntity item = new MakeDescriptionEntity();
                if (item.LoadXmlStorage(child))
                {
                    // Duplicates are checked against the whole list, including entries added
                    // earlier in this loop, so the first item with a given Name wins.
                    if (m_project.MakeDescriptionList.Count(p => p.Name == item.Name) == 0)
                    {
                        m_project.MakeDescriptionList.Add(item);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The flag is written as bool.ToString(), which gives True or False, and only items that
        /// serialize become ITEM children.
        /// </summary>
        private bool SaveMakeDescriptionItem(XmlNodeExtend rootNode)
        {
            if (null == rootNode)
            {
                return false;
            }

            XmlNodeExtend node = new XmlNodeExtend();
            node.Name = "MAKE_DESCRIPTION";
            node.SetAttribute("是否启用自定义编制说明", m_project.CustomMakeDescription.ToString());
            rootNode.AddChild(node);
            XmlNodeExtend itemNode;
            foreach (MakeDescriptionEntity item in m_project.MakeDescriptionList)
            {
                itemNode = new XmlNodeExtend();
                itemNode.Name = "ITEM";
                if (item.SaveXmlStorage(itemNode))
                {
                    node.AddChild(itemNode);
                }
            }
            return true;
        }
        #endregion

        #region 总说明与建设规模调整

        /// <summary>
        /// A missing CONSTRUCTION_SCALE node is accepted and returns true. Items that fail to load
        /// are skipped, and the rest are appended without duplicate checks.
        /// </summary>
        private bool LoadConstructionScaleItem(XmlNodeExtend rootNode)
        {
            if (null == rootNode)
            {
                return false;
            }

            XmlNodeExtend node = rootNode.GetFirstChildByName("CONSTRUCTION_SCALE");
            if (null != node)
            {
                foreach (XmlNodeExtend child in node.GetChildren())
                {
                    ConstructionScaleEntity item = new ConstructionScaleEntity();
                    if (item.LoadXmlStorage(child))
                    {
                        m_project.ConstructionScaleList.Add(item);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Always writes the container, so the loader finds it again even when the list is empty.
        /// </summary>
        private bool SaveConstructionScaleItem(XmlNodeExtend rootNode)
        {
            if (null == rootNode)
            {
                return false;
            }

            XmlNodeExtend node = new XmlNodeExtend();
            node.Name = "CONSTRUCTION_SCALE";
            rootNode.AddChild(node);
            XmlNodeExtend itemNode;
            foreach (ConstructionScaleEntity item in m_project.ConstructionScaleList)
            {
                itemNode = new XmlNodeExtend();
                itemNode.Name = "ITEM";
                if (item.SaveXmlStorage(itemNode))
                {
                    node.AddChild(itemNode);
                }
            }
            return true;
        }

        #endregion

        #endregion

        #region 技术经济指标
        /// <summary>
        /// Returns false when TECH_ECNOMIC_INDEX is missing or has no PROJECT_ITEM children.
        /// Otherwise it adds each loaded item to TechEcnomicIndexs keyed by its
        /// TechEcnomicIndexName.
        /// </summary>
        private bool LoadTechEcnomicIndex(XmlNodeExtend rootNode)
        {
            if (m_project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN)
            {
                return true;
            }
            // PROJECT_IMPMAIN projects skip the section and return true, so the second check
            // (the hydraulic type of another edition) is never reached.
            if (m_project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN)
            {
                return false;
            }
            if (null == rootNode)
            {
                return false;
            }

            XmlNodeExtend node = rootNode.GetFirstChildByName("TECH_ECNOMIC_INDEX");
            if (null == node)
            {
                return false;
            }
            // Only PROJECT_ITEM children count, and that is the element name the saver writes.
            List<XmlNodeExtend> childNodeList = node.GetChildrenByName("PROJECT_ITEM");
            if (0 == childNodeList.Count)
            {
                return false;
            }
            TechEcnomicIndexEntity item = null;
            foreach (XmlNodeExtend child in childNodeList)
            {
                item = new TechEcnomicIndexEntity();
                if (item.LoadXmlStorage(child))
                {
                    // The key comes from the loaded entity's name, not from the 名称 attribute that
                    // the saver writes.
                    m_project.TechEcnomicIndexs.Add(item.TechEcnomicIndexName, item);
                }
            }
            return true;
        }

        /// <summary>
        /// For projects other than PROJECT_IMPMAIN, writes one PROJECT_ITEM per dictionary entry
        /// and skips any entry that fails to serialize. The method still returns true.
        /// </summary>
        private bool SaveTechEcnomicIndex(XmlNodeExtend rootNode)
        {
            if (m_project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN)
            {
                return true;
            }
            if (m_project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN)
            {
                return false;
            }
            if (null == rootNode)
            {
                return false;
            }

            XmlNodeExtend node = new XmlNodeExtend();
            node.Name = "TECH_ECNOMIC_INDEX";
            rootNode.AddChild(node);
            XmlNodeExtend itemNode = null;
            foreach (KeyValuePair<string, TechEcnomicIndexEntity> kvp in m_project.TechEcnomicIndexs)
            {
                itemNode = new XmlNodeExtend();
                itemNode.Name = "PROJECT_ITEM";
                // The dictionary key is written as the 名称 attribute before the entity writes its
                // own content.
                itemNode.SetAttribute("名称", kvp.Key);
                if (kvp.Value.SaveXmlStorage(itemNode))
                {
                    node.AddChild(itemNode);
                }
            }
            return true;
        }
        #endregion

        #region 进口工程设计费
        /// <summary>
        /// Returns true without reading anything for any SoftType except PROJECT_IMPMAIN.
        /// </summary>
        private bool LoadDesignFee4ImpMain(XmlNodeExtend rootNode)
        {
            if (m_project.BaseInfo.SoftType != DefineEnum.SoftType.PROJECT_IMPMAIN)
            {
                return true;
            }
            if (null == rootNode)
            {
                return false;
            }

            // Applies only to PROJECT_IMPMAIN projects. A missing DESIGN_FEE node is accepted, and the fee
            // keeps its current values.
            XmlNodeExtend node = rootNode.GetFirstChildByName("DESIGN_FEE");
            if (null != node)
            {
                return m_project.DesignFee4ImpMain.LoadXmlStorage(node);
            }
            return true;
        }

        /// <summary>
        /// Writes DESIGN_FEE only for PROJECT_IMPMAIN and returns the fee's own serialization
        /// result.
        /// </summary>
        private bool SaveDesignFee4ImpMain(XmlNodeExtend rootNode)
        {
            if (m_project.BaseInfo.SoftType != DefineEnum.SoftType.PROJECT_IMPMAIN)
            {
                return true;
            }

            XmlNodeExtend node = new XmlNodeExtend();
            node.Name = "DESIGN_FEE";
            // The node is attached before it is filled, so it stays in the tree even when
            // serialization fails.
            rootNode.AddChild(node);
            return m_project.DesignFee4ImpMain.SaveXmlStorage(node);
        }

        #endregion

        #region 进口工程勘察费
        /// <summary>
        /// For PROJECT_IMPMAIN only. A missing SURVEY_FEE node leaves the survey fee as it is and
        /// returns true. Otherwise the fee's own load result is returned.
        /// </summary>
        private bool LoadSurveyFee4ImpMain(XmlNodeExtend rootNode)
        {
            if (m_project.BaseInfo.SoftType != DefineEnum.SoftType.PROJECT_IMPMAIN)
            {
                return true;
            }
            if (null == rootNode)
            {
                return false;
            }

            XmlNodeExtend node = rootNode.GetFirstChildByName("SURVEY_FEE");
            if (null != node)
            {
                return m_project.SurveyFee4ImpMain.LoadXmlStorage(node);
            }
            return true;
        }

        /// <summary>
        /// Writes SURVEY_FEE only for PROJECT_IMPMAIN, attaching it before it is filled, and
        /// returns the fee's serialization result.
        /// </summary>
        private bool SaveSurveyFee4ImpMain(XmlNodeExtend rootNode)
        {
            if (m_project.BaseInfo.SoftType != DefineEnum.SoftType.PROJECT_IMPMAIN)
            {
                return true;
            }

            XmlNodeExtend node = new XmlNodeExtend();
            node.Name = "SURVEY_FEE";
            rootNode.AddChild(node);
            return m_project.SurveyFee4ImpMain.SaveXmlStorage(node);
        }
        #endregion
			
        #region 设计费
        /// <summary>
        /// Returns true without reading anything for any SoftType except PROJECT_EDE. Otherwise the
        /// result is DesignFee's own load result.
        /// </summary>
        private bool LoadDesignFee4Ede(XmlNodeExtend rootNode)
        {
            if (m_project.BaseInfo.SoftType != DefineEnum.SoftType.PROJECT_EDE)
            {
                return true;
            }
            if (null == rootNode)
            {
                return false;
            }

            // Applies only to PROJECT_EDE projects. Because the SoftType checks exclude each other,
            // this reads the same DESIGN_FEE node name as the import design fee without clashing.
            XmlNodeExtend node = rootNode.GetFirstChildByName("DESIGN_FEE");
            if (null != node)
            {
                return m_project.DesignFee.LoadXmlStorage(node);
            }
            return true;
        }

        /// <summary>
        /// Writes DESIGN_FEE only for PROJECT_EDE. The PROJECT_IMPMAIN saver uses the same element
        /// name, but its SoftType check never matches the same project, so only one DESIGN_FEE
        /// element is written.
        /// </summary>
        private bool SaveDesignFee4Ede(XmlNodeExtend rootNode)
        {
            if (m_project.BaseInfo.SoftType != DefineEnum.SoftType.PROJECT_EDE)
            {
                return true;
            }

            XmlNodeExtend node = new XmlNodeExtend();
            node.Name = "DESIGN_FEE";
            rootNode.AddChild(node);
            return m_project.DesignFee.SaveXmlStorage(node);
        }
        #endregion

        #region 汇总调整原因
        /// <summary>
        /// A missing COMBINA_DIFF_REASON node is accepted and returns true. Each child's GUID and 值
        /// attributes become one entry in ModuleDiffReasonDictionary.
        /// </summary>
        private bool LoadCombinaDiffReason(XmlNodeExtend rootNode)
        {
            if (null == rootNode)
            {
                return false;
            }
            XmlNodeExtend node = rootNode.GetFirstChildByName("COMBINA_DIFF_REASON");
            if (null == node)
            {
                return true;
            }
            foreach (XmlNodeExtend child in node.GetChildren())
            {
                // The GUID attribute is read from every child whatever its element name. The saver
                // writes ITEM.
                string guid = child.GetAttribute("GUID");
                string value = child.GetAttribute("值");
                if (guid.IsNotBlank())
                {
                    // Assigning through the indexer means a GUID that appears twice keeps the last
                    // value, and the load overwrites any entry already in the dictionary.
                    m_project.ModuleDiffReasonDictionary[guid] = value;
                }
            }
            return true;
        }

        /// <summary>
        /// Always writes the container, with one ITEM per dictionary entry, and always returns true
        /// for a non-null root.
        /// </summary>
        private bool SaveCombinaDiffReason(XmlNodeExtend rootNode)
        {
            if (null == rootNode)
            {
                return false;
            }

            XmlNodeExtend node = new XmlNodeExtend();
            node.Name = "COMBINA_DIFF_REASON";
            rootNode.AddChild(node);
            XmlNodeExtend itemNode;
            foreach (KeyValuePair<string, string> item in m_project.ModuleDiffReasonDictionary)
            {
                // Blank keys are skipped on save, just as blank GUIDs are skipped on load, so they
                // never reach the file.
                if (item.Key.IsBlank())
                {
                    continue;
                }
                itemNode = new XmlNodeExtend();
                itemNode.Name = "ITEM";
                itemNode.SetAttribute("GUID", item.Key);
                itemNode.SetAttribute("值", item.Value);
                node.AddChild(itemNode);
            }
            return true;
        }
        #endregion
    }
}
