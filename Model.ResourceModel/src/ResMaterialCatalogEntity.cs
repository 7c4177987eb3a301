/*
 * A chapter of the material library tree whose materials are loaded lazily. LoadXmlStorage builds
 * sub-chapters from MATERIAL_CHAPTER elements; a chapter with none keeps its XML node in m_node.
 * The first read of MaterialEntityParent then runs LoadChildrenAyns, which, under a per-instance
 * mutex, parses the node's children into the root material entity and registers them with the
 * manager. ChapterType and Manager fall back to the nearest ancestor that has one. Other methods
 * push cost types or field values down to every leaf, merge an incoming material list by code, and
 * clone or save the whole subtree.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Base.BaseData;
using Base.BaseSetting;

using Data.DataAccess;
using Model.ProjectModel;

namespace Model.ResourceModel
{
    public class ResMaterialCatalogEntity : DataTreeBase<ResMaterialCatalogEntity>
    {
        /// <summary>
        /// 材料库编号
        /// </summary>
        public string OrderID
        {
            get { return m_orderID; }
            set { m_orderID = value; }
        }
        private string m_orderID = "";

        /// <summary>
        /// 章节类型
        /// </summary>
        public string ChapterType
        {
            get
            {
                // Returns the chapter's own value when it is not blank, otherwise the parent's.
                // For example, a chapter with an empty type under a parent typed 自定义 reports 自定义;
                // at the root, a blank value is returned as it is.
                if (!m_chapterType.IsBlank())
                    return m_chapterType;
                else if (null != Parent)
                    return this.Parent.ChapterType;
                else
                    return m_chapterType;
            }
            set { m_chapterType = value; }
        }

        /// <summary>
        /// 章节名称
        /// </summary>
        public string CatalogName
        {
            get { return m_catalogName; }
            set { m_catalogName = value;
            }
        }

        /// <summary>
        /// 章节备注
        /// </summary>
        public string CatalogRemark
        {
            get { return m_catalogRemark; }
            set { m_catalogRemark = value; }
        }

        public string Unit
        {
            get { return m_unit; }
            set { m_unit = value; }
        }

        public bool IsPriceCatalog
        {
            get { return m_isPriceCatalog; }
            set { m_isPriceCatalog = value; }
        }

        /// <summary>
        /// Every read goes through LoadChildrenAyns, so it may parse the pending XML; after the
        /// first successful load it only takes and releases the mutex.
        /// </summary>
        public ResMaterialEntity MaterialEntityParent
        {
            get
            {
                LoadChildrenAyns();
                return m_materialEntityParent;
            }
            // The setter replaces the root without touching m_node or bInit.
            set
            {
                m_materialEntityParent = value;
            }
        }

        /// <summary>
        /// Guards the one-time parse of m_node and the bInit flag when several threads read
        /// MaterialEntityParent.
        /// </summary>
        private Mutex m_mutex = new Mutex();

        /// <summary>
        /// Public field, so code that writes it directly bypasses the inheritance done by
        /// ChapterType.
        /// </summary>
        public string m_chapterType = "";

        private string m_catalogName = "";
        private string m_catalogRemark = "";
        private string m_unit = "";
        private bool m_isPriceCatalog = false;

        /// <summary>
        /// 此数据用于多线程。
        /// </summary>
        private XmlNodeExtend m_node = null;
        /// <summary>
        /// Set once the pending node has been parsed; reset to false if parsing throws, so a later
        /// read tries again.
        /// </summary>
        private bool bInit = false;
        private ResMaterialEntity m_materialEntityParent = null;
        private MaterialLibManager m_manager = null;

        /// <summary>
        /// 材料库信息的管理类
        /// </summary>
        public MaterialLibManager Manager
        {
            // Same lookup as ChapterType: the nearest manager up the Parent chain, or null.
            get
            {
                if (null != m_manager)
                {
                    return m_manager;
                }
                else if (null != Parent)
                {
                    return this.Parent.Manager;
                }
                else
                {
                    return m_manager;
                }
            }
            set { m_manager = value; }
        }

        /// <summary>
        /// The root entity owns this chapter's materials and must exist before LoadChilds adds to
        /// it.
        /// </summary>
        public ResMaterialCatalogEntity()
        {
            m_materialEntityParent = new ResMaterialRootEntity(this);
        }

        /// <summary>
        /// 将自己及自己的子全部加到管理器中的字典里。
        /// </summary>
        public void AddMaterialToDictionary()
        {
            // Reading MaterialEntityParent here forces the lazy parse first. Outside 自定义 chapters,
            // 甲供 and 乙供 inside each cost type are replaced by the chapter type, and
            // IsCopyMaterialA is cleared; for example, ChapterType 乙供 turns a cost type of 甲供 into
            // 乙供. In 自定义 chapters both values stay as they are. The rewrite happens even when no
            // manager exists.
            foreach (ResMaterialEntity iEntity in MaterialEntityParent.Children)
            {
                iEntity.CostType = ChapterType != "自定义" ? iEntity.CostType.Replace("甲供",ChapterType).Replace("乙供",ChapterType): iEntity.CostType;
                iEntity.IsCopyMaterialA = ChapterType == "自定义" ? iEntity.IsCopyMaterialA : false;

                if (null == Manager)
                    continue;
                Manager.AddDictionaryMaterial(iEntity);
            }
            // Recurses so that the whole subtree is processed.
            foreach (ResMaterialCatalogEntity catalog in Children)
            {
                catalog.AddMaterialToDictionary();
            }
        }

        public bool IsLeaf()
        {
            return this.Children.Count == 0;
        }

        public void LoadChildrenAyns()
        {
            m_mutex.WaitOne();
            try
            {
                // Only a leaf parses; on a branch the method returns without touching bInit.
                if (IsLeaf())
                {

                    if (!bInit)
                    {
                        // m_node is cleared only after a successful parse, so after an exception
                        // the node is still there for a retry.
                        LoadChilds(m_node);

                        bInit = true;
                        m_node = null;
                    }
                }
            }
            catch (Exception)
            {
                bInit = false;
            }
            m_mutex.ReleaseMutex();
        }

        /// <summary>
        /// Before this chapter is deleted, the materials of every chapter returned by GetEnumerator
        /// are removed from the manager's dictionary. Reading MaterialEntityParent forces any
        /// pending parse first. The manager is resolved from this chapter, not from each listed
        /// chapter.
        /// </summary>
        protected override void BeforeDelete()
        {
           List<ResMaterialCatalogEntity>  allEntityList = GetEnumerator() ;
           if (null == allEntityList)
               return;
           foreach (ResMaterialCatalogEntity entityCatalog in allEntityList)
            {
                if (null == entityCatalog)
                    continue;
                if (null == Manager)
                    continue;
                Manager.RemoveDictionaryMaterial(entityCatalog.MaterialEntityParent.Children);
            }
        }

        /// <summary>
        /// Each child element becomes a material, whatever its name. It is attached before loading
        /// and registered only when its load succeeds and a manager is reachable; a material that
        /// fails to load stays attached.
        /// </summary>
        public void LoadChilds(XmlNodeExtend node)
        {
            if (node == null || null == node.Attributes)
                return;
            foreach (XmlNodeExtend subNode in node.GetChildren())
            {
                ResMaterialEntity entity = new ResMaterialEntity();
                m_materialEntityParent.AddChild(entity);
                if(entity.LoadXmlStorage(subNode))
                {
                    if (null == Manager)
                        continue;
                    Manager.AddDictionaryMaterial(entity);
                }
            }

        }

        /// <summary>
        /// Produces a detached copy of the subtree: a new StorageGuid, no manager or parent, and
        /// cloned materials (reading MaterialEntityParent parses the source first). The copy gets
        /// bInit true and m_node null, so it never parses XML. Sub-chapters are cloned recursively
        /// and attached; if one throws, the error is logged and the copy is returned with the
        /// children added so far.
        /// </summary>
        public object Clone()
        {
            ResMaterialCatalogEntity catalagEntity = this.MemberwiseClone() as ResMaterialCatalogEntity;

            catalagEntity.StorageGuid = GuidExtend.GenGuid();

            catalagEntity.Manager = null;
            catalagEntity.Parent = null;

            catalagEntity.MaterialEntityParent = MaterialEntityParent.Clone() as ResMaterialEntity;
            catalagEntity.m_node = null;
            catalagEntity.bInit = true;

            catalagEntity.Children = new DataList<ResMaterialCatalogEntity>();
            try
            {
                foreach (ResMaterialCatalogEntity entity in this.Children)
                {
                    ResMaterialCatalogEntity catalagChild = entity.Clone() as ResMaterialCatalogEntity;
                    catalagEntity.AddChild(catalagChild);
                }
                return catalagEntity;
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
                return catalagEntity;
            }
        }

        /// <summary>
        /// Sets the cost type of every material in every leaf at or below this chapter; a null or
        /// empty type changes nothing.
        /// </summary>
        public void UpdateCatalogSuperType(string costType)
        {
            if (costType == null || costType == "")
                return;
            if (this.IsLeaf())
            {
                foreach (ResMaterialEntity materialEntity in this.MaterialEntityParent.GetChildrenEnumerator())
                {
                    materialEntity.CostType = costType;
                }
            }

            foreach (ResMaterialCatalogEntity childEntity in this.Children)
            {
                childEntity.UpdateCatalogSuperType(costType);
            }
        }

        /// <summary>
        /// Only keys present in the dictionary overwrite fields; package-only fields change just
        /// for materials, not equipment.
        /// </summary>
        public void UpdateCatalogMaterialInfo(Dictionary<string, string> materialValueDic)
        {
            // An empty dictionary is ignored. Values for PackModulus, Weight and UllageRate go
            // through ToDecimal, and all other keys are copied as strings. This chapter's leaf
            // materials are updated first, then every child chapter recursively.
            if (materialValueDic == null || materialValueDic.Values.Count == 0)
                return;
            if (this.IsLeaf())
            {
                foreach (ResMaterialEntity materialEntity in this.MaterialEntityParent.GetChildrenEnumerator())
                {
                    materialEntity.MaterialName = materialValueDic.ContainsKey("MaterialName") ? materialValueDic["MaterialName"] : materialEntity.MaterialName;
                    materialEntity.ItemSpec = materialValueDic.ContainsKey("ItemSpec") ? materialValueDic["ItemSpec"] : materialEntity.ItemSpec;
                    materialEntity.Unit = materialValueDic.ContainsKey("Unit") ? materialValueDic["Unit"] : materialEntity.Unit;
                    materialEntity.CostType = materialValueDic.ContainsKey("CostType") ? materialValueDic["CostType"] : materialEntity.CostType;
                    materialEntity.SolnoNiaMaterialType = materialValueDic.ContainsKey("SolnoNiaMaterialType") ? materialValueDic["SolnoNiaMaterialType"] : materialEntity.SolnoNiaMaterialType;
                    if (materialEntity.MaterialType == DefineEnum.QuantityType.MATERIAL)
                    {
                        materialEntity.PackModulus = materialValueDic.ContainsKey("PackModulus") ? materialValueDic["PackModulus"].ToDecimal() : materialEntity.PackModulus;
                        materialEntity.Weight = materialValueDic.ContainsKey("Weight") ? materialValueDic["Weight"].ToDecimal() : materialEntity.Weight;
                        materialEntity.UllageRate = materialValueDic.ContainsKey("UllageRate") ? materialValueDic["UllageRate"].ToDecimal() : materialEntity.UllageRate;
                        materialEntity.PictureID = materialValueDic.ContainsKey("PictureID") ? materialValueDic["PictureID"] : materialEntity.PictureID;
                        materialEntity.TransferType = materialValueDic.ContainsKey("TransferType") ? materialValueDic["TransferType"] : materialEntity.TransferType;
                    }
                    materialEntity.CatalogInfo = materialValueDic.ContainsKey("CatalogInfo") ? materialValueDic["CatalogInfo"] : materialEntity.CatalogInfo;
                    materialEntity.Remark = materialValueDic.ContainsKey("Remark") ? materialValueDic["Remark"] : materialEntity.Remark;
                    materialEntity.Tenderlevel = materialValueDic.ContainsKey("Tenderlevel") ? materialValueDic["Tenderlevel"] : materialEntity.Tenderlevel;
                }
            }
            foreach (ResMaterialCatalogEntity childEntity in this.Children)
            {
                childEntity.UpdateCatalogMaterialInfo(materialValueDic);
            }
        }

        /// <summary>
        /// Merges incoming materials into the library. Matches are looked up by code across the
        /// whole manager, not only in this chapter. A material with no code match, or whose code
        /// matches all fail the field comparison, is cloned into this chapter and registered.
        /// Nothing happens when no manager is reachable.
        /// </summary>
        public void UpdateMaterialInfo(List<ResMaterialEntity> srcMaterialList, string priceId)
        {
            if (null == Manager)
                return;

            foreach (ResMaterialEntity matNew in srcMaterialList)
            {
                List<ResMaterialEntity> materialList = Manager.GetMaterialByCode(matNew.MaterialCode);
                if (materialList.Count == 0)
                {
                    ResMaterialEntity val = matNew.Clone() as ResMaterialEntity;
                    MaterialEntityParent.AddChild(val);
                    Manager.AddDictionaryMaterial(val);
                    continue;
                }

                bool bFind = false;
                foreach (ResMaterialEntity iMat in materialList)
                {
                    // With the Lh feature on, type and use must also agree, compared trimmed and
                    // case-insensitive; a mismatch skips this candidate.
                    if (GlobalVariables.GetFeatures(DefineEnum.Features.Lh))
                    {
                        if (!matNew.SolnoNiaMaterialType.ToUpper().Trim().Equals(iMat.SolnoNiaMaterialType.ToUpper().Trim()))
                        {
                            continue;
                        }
                        if (!matNew.SolnoNiaMaterialUse.ToUpper().Trim().Equals(iMat.SolnoNiaMaterialUse.ToUpper().Trim()))
                        {
                            continue;
                        }
                    }

                    // Code, name, unit and spec must match, ignoring case. Every candidate that
                    // matches is updated, not just the first.
                    if (matNew.MaterialCode.ToUpper().Equals(iMat.MaterialCode.ToUpper()) &&
                        matNew.MaterialName.ToUpper().Equals(iMat.MaterialName.ToUpper()) &&
                        matNew.Unit.ToUpper().Equals(iMat.Unit.ToUpper()) &&
                        matNew.ItemSpec.ToUpper().Equals(iMat.ItemSpec.ToUpper())
                        )
                    {
                        bFind = true;

                        // Blank strings and zero numbers in the incoming material never overwrite
                        // existing values.
                        if (!matNew.CostType.IsBlank())
                        {
                            iMat.CostType = matNew.CostType;
                        }
                        if (!matNew.TransferType.IsBlank())
                        {
                            iMat.TransferType = matNew.TransferType;
                        }
                        if (!matNew.PictureID.IsBlank())
                        {
                            iMat.PictureID = matNew.PictureID;
                        }
                        if (!matNew.CatalogInfo.IsBlank())
                        {
                            iMat.CatalogInfo = matNew.CatalogInfo;
                        }
                        if (matNew.Weight != 0)
                        {
                            iMat.Weight = matNew.Weight;
                        }
                        if (matNew.PackModulus != 0)
                        {
                            iMat.PackModulus = matNew.PackModulus;
                        }
                        //最后将最新价格、定额、土方的信息更新掉
                        if (matNew.UllageRate != 0)
                        {
                            iMat.UllageRate = matNew.UllageRate;
                        }
                        // With no price list, or an empty one, a single entry for priceId is
                        // created with SinglePrice, even when that price is zero.
                        List<ResPriceEntity> lstPrice = iMat.MaterialPriceList;
                        if (null == lstPrice || lstPrice.Count == 0)
                        {
                            ResPriceEntity entityPrice = new ResPriceEntity();
                            entityPrice.PriceID = priceId;
                            entityPrice.Price = matNew.SinglePrice;
                            iMat.MaterialPriceList = lstPrice ?? new List<ResPriceEntity>();
                            iMat.MaterialPriceList.Add(entityPrice);
                        }
                        else
                        {
                            // Otherwise the entry for priceId is found or appended, and its price
                            // changes only for a non-zero SinglePrice. For example, an incoming 0
                            // against an existing 12.5 keeps 12.5.
                            ResPriceEntity entityPrice = lstPrice.Find(p => p.PriceID == priceId);
                            if (null == entityPrice)
                            {
                                entityPrice = new ResPriceEntity();
                                entityPrice.PriceID = priceId;
                                iMat.MaterialPriceList.Add(entityPrice);
                            }
                            if (matNew.SinglePrice != 0)
                            {
                                entityPrice.Price = matNew.SinglePrice;
                            }
                            // The relation ration and earthwork are replaced only in this branch,
                            // that is, when the matched material already had prices. The old
                            // relation's children are cleared before the clone takes its place.
                            if (null != matNew.RelationRation)
                            {
                                if (null != iMat.RelationRation)
                                {
                                    iMat.RelationRation.Children.Clear();
                                }
                                iMat.RelationRation = matNew.RelationRation.Clone() as ResRelationQuantityBaseEntity;
                            }
                            if (null != matNew.RelationEarthWorkRoot)
                            {
                                if (null != iMat.RelationEarthWorkRoot)
                                {
                                    iMat.RelationEarthWorkRoot.Children.Clear();
                                }
                                iMat.RelationEarthWorkRoot = matNew.RelationEarthWorkRoot.Clone() as EarthWorkEntity;
                            }
                        }
                    }
                }
                if (!bFind)
                {
                    ResMaterialEntity val = matNew.Clone() as ResMaterialEntity;
                    MaterialEntityParent.AddChild(val);
                    Manager.AddDictionaryMaterial(val);
                }
            }
        }

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Returns false only for a null node or null attributes. Sub-chapters that fail to
            // load are dropped, and loading still reports success.
            if (null == node || null == node.Attributes)
                return false;

            m_orderID = node.GetAttribute("编号");
            m_catalogName = node.GetAttribute("名称");
            m_unit = node.GetAttribute("单位");
            m_catalogRemark = node.GetAttribute("备注");
            // A missing 信息价目录 attribute means the chapter is not a price catalog.
            if (node.GetAttribute("信息价目录") != null)
            {
                m_isPriceCatalog = node.GetAttribute("信息价目录").ToString().ToBool();
            }
            else
            {
                m_isPriceCatalog = false;
            }
            List<XmlNodeExtend> list = node.GetChildrenByName("MATERIAL_CHAPTER");
            if (list.Count > 0)
            {
                foreach (XmlNodeExtend subNode in list)
                {
                    ResMaterialCatalogEntity subResource = new ResMaterialCatalogEntity();
                    if (list.Count > 1)
                    {
                        subResource.Expanded = false;
                    }
                    subResource.Expanded = false;
                    // Parent is set before loading so the sub-chapter's inherited lookups resolve.
                    // The sub-chapter is attached only after a successful load.
                    subResource.Parent = this;
                    if (subResource.LoadXmlStorage(subNode))
                    {
                        AddChild(subResource);
                    }
                }
            }
            else
            {
                // A leaf keeps its node for the lazy parse in LoadChildrenAyns.
                m_node = node;
            }
            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
                return false;
            node.SetAttribute("编号",m_orderID);
            node.SetAttribute("名称", this.CatalogName);
            node.SetAttribute("单位", this.m_unit);
            node.SetAttribute("备注", this.m_catalogRemark);
            if (this.IsLeaf())
            {
                // 信息价目录 is written only for leaf chapters, since only leaves hold materials.
                node.SetAttribute("信息价目录", this.m_isPriceCatalog.ToString());
                // Reading MaterialEntityParent parses any pending XML, so unparsed materials are
                // written too; a material whose save fails is skipped.
                foreach (ResMaterialEntity subResource in MaterialEntityParent.Children)
                {
                    XmlNodeExtend current = new XmlNodeExtend();
                    current.Name = "MATERIAL_ITEM";
                    if (subResource.SaveXmlStorage(current))
                    {
                        node.AddChild(current);
                    }
                }

                //修复存档问题，清除已经解析的节点。
                if (null != m_node)
                {

                    // A successful lazy load has already cleared m_node, so this block runs only
                    // after that load threw. The source node is then emptied and detached from its
                    // parent.
                    foreach (XmlNodeExtend child in m_node.GetChildren())
                    {
                        m_node.ClearNode(child);
                    }
                    m_node.Attributes.Clear();

                    m_node.Parent.DeleteChild(m_node);
                    m_node = null;
                }
            }
            else
            {
                // Branch chapters write only MATERIAL_CHAPTER children; a sub-chapter that fails
                // to save is left out, and the save still returns true.
                foreach (ResMaterialCatalogEntity subResource in Children)
                {
                    XmlNodeExtend current = new XmlNodeExtend();
                    current.Name = "MATERIAL_CHAPTER";
                    if (subResource.SaveXmlStorage(current))
                    {
                        node.AddChild(current);
                    }
                }

            }
            return true;
        }
    }
}
