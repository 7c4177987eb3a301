/*
 * Resource-library materials are modelled here as tree entities that carry descriptive fields, one
 * price per price library, and optional relation subtrees, and that are read from and written to
 * XML nodes. What a material's price resolves to depends on m_priceID: when it is blank the stored
 * m_price is used, otherwise the matching entry in MaterialPriceList is used, and GetSinglePrice
 * can fall back to earlier enabled price libraries. The library manager is found by walking Parent
 * links up to a ResMaterialRootEntity, which takes it from its catalog, so prices and names that
 * need the manager work only on attached materials. ResPriceLibEntity describes one price library,
 * and LibAdjustRateTemplateManager opens and saves a rate-adjustment file, plain or inside a zip,
 * by handing the root node to its LibRateAdjustTypeEntity.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Base.CustomControls;
using Base;
using Base.BaseData;
using Base.BaseSetting;
using static Base.BaseData.DefineEnum;
using Data.DataAccess;
using Model.ProjectModel;

namespace Model.ResourceModel
{
    /// <summary>
    /// Material node in a library tree; its direct Parent is cast to ResMaterialRootEntity when the
    /// supply type is derived, and Manager lookups recurse through Parent until a root answers.
    /// </summary>
    public class ResMaterialEntity : DataTreeBase<ResMaterialEntity>, ICloneable
    {
        private string m_materialID = "";
        private string m_materialCode = "";
        private string m_materialName = "";
        private string m_itemSpec = "";
        private string m_unit = "";
        //材料数量
        public decimal Amount = 0;
        /// <summary>
        /// Starts as null but the constructor sets it to "", and LoadXmlStorage copies the material
        /// code into it.
        /// </summary>
        private string m_materialSourceCode = null;
        private bool m_isDef = false;
        private bool m_isCopyMaterialA = false;

        /// <summary>
        /// Selects which MaterialPriceList entry is the current price; blank means m_price is used
        /// directly. It is not written by SaveXmlStorage and is restored on load from the first
        /// price entry.
        /// </summary>
        private string m_priceID = "";
        private decimal m_price = 0;
        private decimal m_weight = 0;
        private string m_costType = "";
        private string m_pictureID = "";
        private decimal m_ullageRate = 0;
        private string m_transferType = "";
        private decimal m_packModulus = 0;
        public  bool IsCaculateTax = false;
        public string Remark = "";
        public string CatalogInfo = "";
        public bool IsUse = false;
        private string m_createTime = "";
        public string Creater = "";
        /// <summary>
        /// One entry per price library; InitMaterialPriceList keeps only entries whose IDs the
        /// manager knows.
        /// </summary>
        private List<ResPriceEntity> m_priceEntityList = new List<ResPriceEntity>();
        private string m_priceRemark = null;
        private string m_tenderlevel = "";
        //扩展属性
        public string SolnoNiaMaterialType = "";
        public string SolnoNiaMaterialUse = "";
        private string m_relationRation = "";
        /// <summary>
        /// Holds relation children (ration, main material, equipment and others) read under the
        /// enterprise-quota feature; GetRelationInfo summarises them.
        /// </summary>
        public ResRelationQuantityBaseEntity RelationRation = new RelationQuantity();
        /// <summary>
        /// Earth-work relation children sit under this placeholder root; only its Children are read
        /// or saved.
        /// </summary>
        public EarthWorkEntity RelationEarthWorkRoot = new EarthWorkEntity();

        public ResMaterialEntity()
        {
            IsDef=false;
            IsCopyMaterialA = false;
            // Replaces the null field default, so MaterialSourceCode is "" rather than null for
            // materials that are not loaded from XML.
            MaterialSourceCode = "";
            RelationRation= new RelationQuantity();
        }

        //材料编号
        public string MaterialID
        {
            get{return m_materialID;}
            set{m_materialID=value;}
	    }
        //定额子目编码
        public string MaterialCode
        {
            get { return m_materialCode; }
            // The setter trims, so a null value throws NullReferenceException; the same holds for
            // the other trimming setters.
            set { m_materialCode = value.Trim(); }
        }
        //来源编码
        public string MaterialSourceCode
        {
            get { return m_materialSourceCode; }
            set { m_materialSourceCode = value; }
        }
        public bool IsDef
        {
            get { return m_isDef; }
            set { m_isDef = value; }
        }
        public bool IsCopyMaterialA
        {
            get { return m_isCopyMaterialA; }
            set { m_isCopyMaterialA = value; }
        }
        //材料名称
        public string MaterialName
        {
            get{return m_materialName;}
            set{m_materialName=value.Trim();}
	    }
        //规格型号
        public string ItemSpec
        {
            get{return m_itemSpec;}
            set{m_itemSpec=value.Trim();}
	    }
        //单位
        public string Unit
        {
            get{return m_unit;}
            set{m_unit=value.Trim();}
	    }
        //单价
        public decimal SinglePrice
        {
            get 
            {
                // With no selected price library the plain stored price is returned. Otherwise the
                // first list entry with that ID wins, e.g. m_priceID "B" with entries A=5, B=8
                // gives 8, and with no "B" entry m_price is returned.
                if (m_priceID.Equals(""))
                    return m_price;
                else
                {
                    foreach(ResPriceEntity iter in MaterialPriceList)
                    {
                        if (iter.PriceID == m_priceID)
                        {
                            return iter.Price;
                        }
                    }
                    return m_price;
                }
            }
            // Only m_price is written, so while m_priceID matches an entry, assigning here does
            // not change what the getter returns.
            set{m_price=value;}
	    }
        /// <summary>
        /// 获取材料价格，当前报价标准价格为零时，依次向前查找已启用的报价标准
        /// </summary>
        /// <returns></returns>
        public decimal GetSinglePrice(ref bool isPassPrice)
        {
            // A blank m_priceID returns m_price and leaves isPassPrice unchanged; the other paths
            // set it only when the selected entry exists with a zero price.
            if (m_priceID.Equals(""))
                return m_price;
            else
            {
                isPassPrice = false;
                // Collects enabled price-library IDs in the manager's order, which defines what
                // "earlier" means in the fallback below; this needs a non-null Manager.
                List<string> priceIDs = new List<string>();
                for (int i = 0; i < Manager.priceLibEntityRoot.Children.Count; i++)
                {
                    if (Manager.priceLibEntityRoot.Children[i].Use)
                    {
                        priceIDs.Add(Manager.priceLibEntityRoot.Children[i].PriceID);
                    }
                }
                int iIndex;
                for (int i = 0; i < MaterialPriceList.Count; i++)
                {
                    ResPriceEntity cEntity = MaterialPriceList[i];
                    // A non-zero selected price returns at once; a zero one marks the price as
                    // passed and falls through to the fallback. If no entry has the selected ID,
                    // isPassPrice stays false and m_price is returned.
                    if (cEntity.PriceID == m_priceID)
                    {
                        if (cEntity.Price == 0)
                        {
                            isPassPrice = true;
                            break;
                        }
                        return cEntity.Price;
                    }
                }
                if (isPassPrice)
                {
                    // Walks the enabled libraries backwards from the one before the selected ID.
                    // Example: enabled [A, B, C], m_priceID C with C=0, B=0, A=12 returns 12. If C
                    // is not enabled, IndexOf gives -1, the loop starts at -2 and never runs, so
                    // m_price is returned.
                    for (iIndex = priceIDs.IndexOf(m_priceID) - 1; iIndex >= 0; iIndex--)
                    {
                        decimal singlePrice = 0;
                        // Missing entries count as zero, so a library without a price for this
                        // material is skipped like one priced at zero.
                        ResPriceEntity priceEntity = MaterialPriceList.Find(delegate(ResPriceEntity p) { return p.PriceID == priceIDs[iIndex]; });
                        if (null != priceEntity)
                            singlePrice = priceEntity.Price;
                        if (singlePrice != 0)
                        {
                            return singlePrice;
                        }
                    }
                }
                return m_price;
            }
        }
        //单重
        public decimal Weight
        {
            get{return m_weight;}
            set{m_weight=value;}
	    }
        //供应类型
        public string CostType
        {
            get 
            {
                // Only an empty stored supply type is derived from the owning catalog's chapter
                // type; a non-blank stored value is returned as is.
                if (m_costType.IsBlank())
                {
                    // With no parent or no catalog, returns the blank value, which MaterialType
                    // then reports as UNKNOW_TYPE.
                    if (Parent == null || null==((ResMaterialRootEntity)Parent).Catalog)
                        return m_costType;

                    // Requires the direct parent to be a ResMaterialRootEntity; any other parent
                    // type throws InvalidCastException here.
                    string costType = ((ResMaterialRootEntity)Parent).Catalog.ChapterType;

                    // Example: chapter type "自定义" becomes "甲供" and the result is "甲供材料"; any other
                    // chapter type X becomes X + "材料".
                    if (costType == "自定义")
                    {
                        costType = "甲供";
                    }
                    return costType + "材料";   //此时就变为“甲供材料”，是为了计算甲供综合费用的统计
                }
                else
                     return m_costType; 
            }
            // Stores the trimmed value; SaveXmlStorage writes this stored field, not the derived
            // text, so a derived type is recomputed after every load.
            set{m_costType=value.Trim();}
	    }

        public QuantityType MaterialType
        {
            get
            {
                // "材料" is tested first, so a string containing both words counts as MATERIAL, and
                // every derived CostType does. A blank CostType matches neither word.
                if (CostType.Contains("材料"))
                    return QuantityType.MATERIAL;
                else if (CostType.Contains("设备"))
                {
                    return QuantityType.EQUIPMENT;
                }
                else
                {
                    return QuantityType.UNKNOW_TYPE;
                }
            }
        }

        //图号
		public string PictureID
		{
            get{return m_pictureID;}
            set{m_pictureID=value;}
	    }
        //损耗率
		public decimal UllageRate
		{
            get{return m_ullageRate;}
            set{m_ullageRate=value;}
	    }
        //运输类型
		public string TransferType
		{
            get{return m_transferType;}
            set{m_transferType=value;}
	    }
        //材料包装系数
		public decimal PackModulus
		{
            get{return m_packModulus;}
            set{m_packModulus=value;}
	    }
        //创建时间
        public string CreatTime
        {
            get { return m_createTime; }
            set { m_createTime = value; }
        }
        public List<ResPriceEntity> MaterialPriceList
        {
            get { return m_priceEntityList; }
            set { m_priceEntityList = value; }
        }
        //价格来源
        public string PriceName
        {
            get
            {
                // Without a manager (detached material) the price source name is empty.
                if (null != Manager)
                {
                    return Manager.GetMaterialPriceLibName(m_priceID);
                }
                return "";
            }
        }

        //价格备注
        public string PriceRemark
        {
            get { return m_priceRemark; }
            set { m_priceRemark = value; }
        }

        //招标级别
        public string Tenderlevel
        {
            get { return m_tenderlevel; }
            set { m_tenderlevel = value.Trim(); }
        }  
        /// <summary>
        /// Selects the current price library by ID; nothing checks that MaterialPriceList has an
        /// entry for it, in which case the price getters fall back to m_price.
        /// </summary>
        public void SetPriceID(string priceID)
        {
            m_priceID = priceID;
        }
        //关联关系
        public string RelationRationInfo
        {
            get { return GetRelationInfo(); }
        }

        public MaterialLibManager Manager
        {
            get { return GetMaterialLibManager(); }
        }
             
        /// <summary>
        /// A plain material asks its parent, which recurses upward; only ResMaterialRootEntity
        /// overrides this to end the chain at its catalog.
        /// </summary>
        public virtual MaterialLibManager GetMaterialLibManager()
        {
            if (null != Parent)
                return Parent.Manager;
            return null;
        }
        private string GetRelationInfo()
        {
            // Builds a short tag list from the relation kinds present, in a fixed order. Example:
            // relation children of type RATION and MATERIAL plus any earth-work child give
            // "定、材、土".
            string info = "";
            ResRelationQuantityBaseEntity relation = RelationRation;
            if (null != relation && null != relation.Children && relation.Children.Count > 0)
            {
                // Each kind is added once however many children share it; the trailing separator
                // is removed at the end.
                if (null != relation.Children.Find(delegate(ResRelationQuantityBaseEntity p) { return p.TypeID == QuantityType.RATION; }))
                    info += "定、";
                if (null != relation.Children.Find(delegate(ResRelationQuantityBaseEntity p) { return p.TypeID == QuantityType.SINGLEFEE; }))
                    info += "独、";
                if (null != relation.Children.Find(delegate(ResRelationQuantityBaseEntity p) { return p.TypeID == QuantityType.MATERIAL; }))
                    info += "材、";
                if (null != relation.Children.Find(delegate(ResRelationQuantityBaseEntity p) { return p.TypeID == QuantityType.EQUIPMENT; }))
                    info += "设、";
                if (null != relation.Children.Find(delegate(ResRelationQuantityBaseEntity p) { return p.TypeID == QuantityType.MIXTURERATIO; }))
                    info += "配、";
                if (null != relation.Children.Find(delegate(ResRelationQuantityBaseEntity p) { return p.TypeID == QuantityType.COMBINATION; }))
                    info += "组、";
            }
            EarthWorkEntity earthRoot = RelationEarthWorkRoot;
            if (null != earthRoot && null != earthRoot.Children && earthRoot.Children.Count > 0)
                info += "土、";
            // An empty result stays "", and a single kind such as "定、" becomes "定".
            if (info.EndsWith("、"))
                info = info.Substring(0, info.Length - 1);
            return info;
        }
        public decimal GetMaterialPricebyID(List<string> priceIDList)
        {
            // Returns the first non-zero price in list order; a zero price and a missing entry
            // look the same, so both move on to the next ID. A null or empty list gives 0.
            if (null == priceIDList)
                return 0;
            decimal retPrice;
            foreach (string priceID in priceIDList)
            {
                retPrice = GetMaterialPricebyID(priceID);
                if (retPrice != 0)
                {
                    return retPrice;
                }
            }
            return 0;
        }

        public string GetPriceNameByID(List<string> priceIDList)
        {
            if (null == priceIDList)
                return "";
            string retName;
            foreach (string priceID in priceIDList)
            {
                // Needs a non-null Manager; returns the first ID whose library name is not empty,
                // else "".
                retName = Manager.GetMaterialPriceLibName(priceID);
                if (retName != "")
                {
                    return retName;
                }
            }
            return "";
        }
        public decimal GetMaterialPricebyID(string priceID)
        {
            // A blank ID gives 0; a null ID throws NullReferenceException from Equals. Unlike
            // SinglePrice, a missing entry gives 0 and not m_price.
            if (priceID.Equals(""))
                return 0;
            else
            {
                foreach (ResPriceEntity iter in MaterialPriceList)
                {
                    if (iter.PriceID == priceID)
                    {
                        return iter.Price;
                    }
                }
                return 0;
            }
        }
        public object Clone()
        {
            // MemberwiseClone copies every field, including references, so each shared reference
            // is then replaced: a new storage GUID, an empty child list, copied price entries and
            // cloned relation roots.
            ResMaterialEntity material = MemberwiseClone() as ResMaterialEntity;
            material.StorageGuid = GuidExtend.GenGuid();
            material.Children = new DataList<ResMaterialEntity>();
            material.m_priceEntityList = new List<ResPriceEntity>();
            for (int j = 0; j < m_priceEntityList.Count; j++)
            {
                ResPriceEntity tmpPrice = m_priceEntityList[j].Clone() as ResPriceEntity;
                material.MaterialPriceList.Add(tmpPrice);
            }
            if (null != RelationRation)
            {
                material.RelationRation = RelationRation.Clone() as ResRelationQuantityBaseEntity;
            }
            // Unlike RelationRation, this is cloned without a null check, so a null
            // RelationEarthWorkRoot throws before the try block.
            material.RelationEarthWorkRoot = RelationEarthWorkRoot.Clone() as EarthWorkEntity;
            try
            {
                // Children are cloned recursively and attached through AddChild. If a child clone
                // throws, the error is logged and the partly filled copy is returned.
                foreach (ResMaterialEntity child in Children)
                {
                    ResMaterialEntity childClone = child.Clone() as ResMaterialEntity;
                    material.AddChild(childClone);
                }
                return material;
            }
            catch (Exception exception)
            {
                PopMessage.WriteLog(exception);
                return material;
            }
        }
        public bool InitMaterialPriceList(XmlNodeExtend node)
        {
            // Returns false at the first child that fails to load; entries added before that are
            // kept.
            if (node == null || null == node.Attributes)
                return false;
            foreach (XmlNodeExtend child in node.GetChildren())
            {
                ResPriceEntity priceEntity = new ResPriceEntity();
                if (!priceEntity.LoadXmlStorage(child))
                    return false;
                // With no manager every parsed entry is dropped, yet the method still returns
                // true.
                if (null == Manager)
                {
                }    
                else
                {
                    // Only IDs known to the manager are kept, and an exact duplicate (same ID and
                    // rounded price) is skipped. The same ID with a different price is added
                    // again, and the price lookups then use the first one.
                    if (Manager.PriceDictionary.ContainsKey(priceEntity.PriceID))
                    {
                        ResPriceEntity temp = m_priceEntityList.Find(delegate(ResPriceEntity p)
                        {
                            return p.PriceID == priceEntity.PriceID && p.Price == priceEntity.Price;
                        });
                        if (null == temp)
                            m_priceEntityList.Add(priceEntity);
                    }
                }
            }
            return true;
        }

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (node == null || null == node.Attributes)
                return false;
            m_materialID = node.GetAttribute("ID");
            m_materialCode = node.GetAttribute("编号");
            // The source code is taken from the code as read, so it matches MaterialCode until one
            // of them is changed.
            MaterialSourceCode = m_materialCode;
            m_materialName= node.GetAttribute("名称");
            m_itemSpec= node.GetAttribute("规格");
            m_unit= node.GetAttribute("单位");
            m_weight=node.GetAttribute("单重").ToDecimal();
            m_ullageRate=node.GetAttribute("损耗率").ToDecimal();
            m_costType=node.GetAttribute("供应类型");
            m_pictureID=node.GetAttribute("图号");
            Remark = node.GetAttribute("备注");
            // Enabled is read without regard to case, but the tax flag below needs exactly "TRUE";
            // SaveXmlStorage writes both in upper case, so saved files read back the same.
            IsUse= node.GetAttribute("是否启用").ToUpper()=="TRUE"?true:false;
            IsCaculateTax = node.GetAttribute("是否计税") == "TRUE" ? true : false;
            m_transferType=node.GetAttribute("运输类型ID");
            m_packModulus=node.GetAttribute("材料包装系数").ToDecimal();
            m_createTime= node.GetAttribute("创建时间");
            Creater= node.GetAttribute("创建人");
            IsDef = node.GetAttribute("自定义").ToBool();
            IsCopyMaterialA = node.GetAttribute("是否物资材料").ToBool();
            CatalogInfo = node.GetAttribute("项目划分");
            Tenderlevel = node.GetAttribute("招标级别");
            XmlNodeExtend priceNode = node.GetFirstChildByName("MATERIAL_PRICE_TYPE");
            if (null != priceNode)
            {
                PriceRemark = priceNode.GetAttribute("注释");
                // Its return value is ignored, so a failed price entry does not fail the material
                // load.
                InitMaterialPriceList(priceNode);
            }
            // The first loaded price entry becomes the current price library. With no entries
            // m_priceID keeps its earlier value, "" for a new material.
            if (m_priceEntityList.Count > 0)
            {
                m_priceID = m_priceEntityList[0].PriceID;
            }
            // Type, use and relation data are read only when this feature is on, and
            // SaveXmlStorage writes them under the same flag.
            if (GlobalVariables.GetFeatures(Features.企业定额工料机结构))
            {
                SolnoNiaMaterialType = node.GetAttribute("类型");
                SolnoNiaMaterialUse = node.GetAttribute("材料用途");
                if (null == RelationRation)
                {
                    RelationRation = new RelationQuantity();
                }
                //关联定额
                XmlNodeExtend relationRationNode = node.GetFirstChildByName("RELATION_RATION_NODE");
                if (null != relationRationNode)
                {
                    foreach (XmlNodeExtend itemNode in relationRationNode.GetChildrenByName("ITEM"))
                    {
                        ResRelationQuantityBaseEntity relationType = null;
                        // Maps the category text to a relation subtype; any unknown category is
                        // loaded as a ration relation.
                        if (itemNode.GetAttribute("类别").Equals("定额"))
                        {
                            relationType = new RelationRationEntity();
                        }
                        else if (itemNode.GetAttribute("类别").Equals("主材"))
                        {
                            relationType = new RelationMaterial();
                        }
                        else if (itemNode.GetAttribute("类别").Equals("设备"))
                        {
                            relationType = new RelationEquipment();
                        }
                        else if (itemNode.GetAttribute("类别").Equals("配合比"))
                        {
                            relationType = new RelationMixtureRatioMaterial();
                        }
                        else if (itemNode.GetAttribute("类别").Equals("独立费"))
                        {
                            relationType = new RelationSingleFee();
                        }
                        else if (itemNode.GetAttribute("类别").Equals("组件"))
                        {
                            relationType = new RelationStandardesign();
                        }
                        else
                        {
                            relationType = new RelationRationEntity();
                        }
                        if (null != relationType)
                        {
                            if (relationType.LoadXmlStorage(itemNode))
                            {
                                // Items that fail to load are skipped, and loaded ones are
                                // appended to any children RelationRation already has.
                                RelationRation.AddChild(relationType);
                            }
                        }
                    }
                    // Called once, after every item has been added, so the amounts reflect the
                    // complete relation set.
                    RelationRation.CalcAmount();
                }
                //关联土方
                XmlNodeExtend earthNode = node.GetFirstChildByName("RELATION_EARTH_NODE");
                // No earth-work node ends the load successfully here.
                if (null == earthNode)
                    return true;
                foreach (XmlNodeExtend childNode in earthNode.GetChildren())
                {
                    EarthWorkEntity childentity = new EarthWorkEntity();
                    if (childentity.LoadXmlStorage(childNode))
                    {
                        RelationEarthWorkRoot.AddChild(childentity);
                    }
                }
            }
            return true;
        }
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
                return false;
            // Saves raw fields, so a blank supply type stays blank and the current price ID is not
            // stored.
            node.SetAttribute("ID", m_materialID);
            node.SetAttribute("编号", m_materialCode);
            node.SetAttribute("名称", m_materialName);
            node.SetAttribute("规格", m_itemSpec);
            node.SetAttribute("单位", m_unit);
            node.SetAttribute("单重", m_weight.ToString());
            node.SetAttribute("损耗率", m_ullageRate.ToString());
            node.SetAttribute("供应类型", m_costType);
            node.SetAttribute("图号", m_pictureID);
            node.SetAttribute("备注", Remark);
            node.SetAttribute("是否启用", IsUse.ToString().ToUpper());
            node.SetAttribute("是否计税", IsCaculateTax.ToString().ToUpper());
            node.SetAttribute("运输类型ID", m_transferType.ToString());
            node.SetAttribute("材料包装系数", m_packModulus.ToString());
            node.SetAttribute("创建时间", m_createTime);
            node.SetAttribute("创建人", Creater);
            node.SetAttribute("自定义", IsDef.ToString());
            node.SetAttribute("是否物资材料", IsCopyMaterialA.ToString());
            node.SetAttribute("项目划分", CatalogInfo);
            node.SetAttribute("招标级别", Tenderlevel);
            // The price node is written only when prices exist, which lets LoadXmlStorage skip
            // price loading for materials without prices.
            if (MaterialPriceList.Count > 0)
            {
                XmlNodeExtend priceNode = new XmlNodeExtend();
                priceNode.Name = "MATERIAL_PRICE_TYPE";
                priceNode.SetAttribute("注释", PriceRemark);
                node.AddChild(priceNode);
                foreach (ResPriceEntity priceEntity in MaterialPriceList)
                {
                    XmlNodeExtend childPriceNode = new XmlNodeExtend();
                    childPriceNode.Name = "ITEM";
                    if (priceEntity.SaveXmlStorage(childPriceNode))
                    {
                        priceNode.AddChild(childPriceNode);
                    }
                }
            }
            if (GlobalVariables.GetFeatures(Features.企业定额工料机结构))
            {
                node.SetAttribute("类型", SolnoNiaMaterialType);
                node.SetAttribute("材料用途", SolnoNiaMaterialUse);
                //关联定额
                if (null != RelationRation && RelationRation.Children.Count > 0)
                {
                    XmlNodeExtend relationRationNode = new XmlNodeExtend();
                    relationRationNode.Name = "RELATION_RATION_NODE";
                    node.AddChild(relationRationNode);
                    foreach (ResRelationQuantityBaseEntity iter in RelationRation.Children)
                    {
                        XmlNodeExtend itemNowNode = new XmlNodeExtend();
                        itemNowNode.Name = "ITEM";
                        if (iter.SaveXmlStorage(itemNowNode))
                        {
                            relationRationNode.AddChild(itemNowNode);
                        }
                    }
                }
                //关联土方
                if (RelationEarthWorkRoot.Children.Count == 0)
                {
                    return true;
                }
                XmlNodeExtend earthRootNode = new XmlNodeExtend();
                earthRootNode.Name = "RELATION_EARTH_NODE";
                node.AddChild(earthRootNode);
                foreach (EarthWorkEntity childentity in RelationEarthWorkRoot.Children)
                {
                    XmlNodeExtend childnode = new XmlNodeExtend();
                    childnode.Name = "ITEM";
                    if (childentity.SaveXmlStorage(childnode))
                    {
                        earthRootNode.AddChild(childnode);
                    }
                }

            }
            return true;

        }
    }
    /// <summary>
    /// Root of one catalog's material tree; its descendants get the Manager and the catalog's
    /// chapter type through it.
    /// </summary>
    public class ResMaterialRootEntity : ResMaterialEntity
    {
        public ResMaterialCatalogEntity m_catalog = null;
        public ResMaterialCatalogEntity Catalog
        {
            get { return m_catalog; }
        }
        public ResMaterialRootEntity(ResMaterialCatalogEntity catalog)
        {
            m_catalog = catalog;
        }
        public override MaterialLibManager GetMaterialLibManager()
        {
            // Ends the upward Manager recursion; a root without a catalog gives a null Manager to
            // the whole tree.
            if (null != m_catalog)
                return m_catalog.Manager;
            return null;
        }
    }
    /// <summary>
    /// One material's price within one price library, matched to a library by PriceID.
    /// </summary>
    public class ResPriceEntity : DataTreeBase<ResPriceEntity>, ICloneable
    {
        private string m_priceID;
        private decimal m_price;
        private string m_remark = null;
        public string PriceID
        {
            get { return m_priceID; }
            set { m_priceID = value; }
        }
        public decimal Price
        {
            // Reads are rounded to the configured unit digits, while SaveXmlStorage writes the
            // unrounded m_price; duplicate checks and price lookups see the rounded value.
            get { return m_price.RoundAs(SystemPathConfig.UnitDigit); }
            set { m_price = value; }
        }
        public string Remark
        {
            get { return m_remark; }
            set { m_remark = value; }
        }
        public ResPriceEntity()
        {
        }
        public object Clone()
        {
            ResPriceEntity priceEntity = new ResPriceEntity();
            // The object built above is discarded; MemberwiseClone alone makes the copy, and since
            // the fields are strings and a decimal the copy does not share mutable state.
            priceEntity = MemberwiseClone() as ResPriceEntity;
            return priceEntity;
        }
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (node == null || null == node.Attributes)
                return false;
            m_priceID = node.GetAttribute("ID");
            m_price = node.GetAttribute("价钱").ToDecimal();
            Remark = node.GetAttribute("备注");
            return true;
        }
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
                return false;
            node.SetAttribute("ID", m_priceID);
            node.SetAttribute("价钱", m_price.ToString());
            node.SetAttribute("备注", Remark);
            return true;
        }
    }
    /// <summary>
    /// One price library; Use decides whether it takes part in the fallback order of
    /// GetSinglePrice.
    /// </summary>
    public class ResPriceLibEntity : DataTreeBase<ResPriceLibEntity>
    {
        private string m_priceID;
        private string m_priceName;
        private decimal m_price;
        private bool m_use = false;
        private string m_remark = null;
        private string m_updateRemark = null;
        public string PriceID
        {
            get { return m_priceID; }
            set { m_priceID = value; }
        }
        public string PriceName
        {
            get { return m_priceName; }
            set { m_priceName = value; }
        }
        public decimal Price
        {
            get { return m_price; }
            set { m_price = value; }
        }
        public bool Use
        {
            get { return m_use; }
            set { m_use = value; }
        }
        public string Remark
        {
            get { return m_remark; }
            set { m_remark = value; }
        }
        public string UpdateRemark
        {
            get { return m_updateRemark; }
            set { m_updateRemark = value; }
        }
        public string CreatTime
        {
            get { return m_creatTime; }
            set { m_creatTime = value; }
        }
        private string m_creatTime="";
        public ResPriceLibEntity()
        {
        }
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (node == null || null == node.Attributes)
                return false;
            m_priceID = node.GetAttribute("ID");
            m_priceName = node.GetAttribute("名称");
            // Price is not stored in the file and is reset to zero on every load.
            m_price = 0;
            Use = node.GetAttribute("是否启用").ToUpper() == "TRUE" ? true : false;
            Remark = node.GetAttribute("备注");
            CreatTime = node.GetAttribute("创建时间");
            // UpdateRemark starts as the loaded remark and is not written back by SaveXmlStorage.
            UpdateRemark = Remark;
            return true;
        }
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
                return false;
            node.SetAttribute("ID", m_priceID);
            node.SetAttribute("名称", m_priceName);
            node.SetAttribute("是否启用", Use.ToString().ToUpper());
            node.SetAttribute("备注", Remark);
            node.SetAttribute("创建时间", CreatTime);
            return true;
        }
    }
    /// <summary>
    /// Reads and writes a rate-adjustment file whose root node is handled entirely by
    /// RateAdjustType.
    /// </summary>
    public class LibAdjustRateTemplateManager : XmlStorageBase
    {
        public LibRateAdjustTypeEntity RateAdjustType;
        //规格文件名称
        public string Name;

        //构造函数
        public LibAdjustRateTemplateManager()
        {
            RateAdjustType = new LibRateAdjustTypeEntity();
        }
        private string GetFileName(string path, string filterName)
        {
            // Lists the zip archive at path and returns the first entry name that starts with
            // filterName and ends with the resource file extension, or null when none matches. A
            // null filterName throws in StartsWith, so zip opening needs a filter.
            if (path == null)
                return null;
            IList<string> arryList = ZipUtil.ReadFileList(path, "");
            foreach (string strPath in arryList)
            {
                string fileName = System.IO.Path.GetFileName(strPath);
                if (fileName.StartsWith(filterName) && fileName.EndsWith(SystemPath.RESOURCE_FILE_TYPE))
                    return fileName;
            }
            return null;
        }
        /// <summary>
        /// 打开文件,最常用的方法
        /// </summary>
        /// <param name="path">传入文件的绝对路径</param>
        /// <returns>是否打开</returns>
        public bool Open(string path)
        {
            // Plain-file open with no filter, so GetFileName is not called.
            return Open(path, null, false);
        }
        /// <summary>
        /// 保存规格文件
        /// </summary>
        /// <param name="path">传入的绝对路径</param>
        /// <returns>是否保存成功</returns>
        public bool Save(string path)
        {
            // Clears the read-only attribute of an existing file so that the save below can
            // overwrite it.
            System.IO.FileInfo finfo = new System.IO.FileInfo(path);
            // The read-only test searches the attribute text; setting Normal also clears any other
            // attributes the file had.
            if (finfo.Exists && finfo.Attributes.ToString().IndexOf("ReadOnly") != -1)
            {
                finfo.Attributes = System.IO.FileAttributes.Normal;
            }
            return Save(path, false);
        }
        public bool Open(string path, string fileFilter, bool bZipFile)
        {
            XmlDocumentExtend doc = new XmlDocumentExtend();
            // Zip mode picks the archive entry by filter name before loading, and fails when no
            // entry matches.
            if (bZipFile)
            {
                string fileName = GetFileName(path, fileFilter);
                if (null == fileName)
                    return false;
                if (!doc.Load(path, fileName, 2048, "", false))
                    return false;
            }
            else
            {
                if (!doc.Load(path,false))
                    return false;
            }
            XmlNodeExtend rootNode = doc.GetRootNode();
            if (null == rootNode)
                return false;
            // The document is unloaded only after the root node has been parsed, because the node
            // belongs to it.
            bool ret = LoadXmlStorage(rootNode);
            doc.Unload();
            doc = null;
            return ret;
        }
        //保存文件
        public bool Save(string path, bool bZipFile)
        {
            XmlDocumentExtend doc = new XmlDocumentExtend();
            XmlNodeExtend root = new XmlNodeExtend();
            // The root is named RATE_ADJUST, and RateAdjustType fills it before anything is
            // written to disk.
            root.Name = "RATE_ADJUST";
            doc.SetRootNode(root);
            if (!SaveXmlStorage(root))
                return false;
            bool ret = false;
            if (bZipFile)
            {
                // Zip mode needs Name: an empty name fails, otherwise Name plus the resource
                // extension becomes the entry name inside the archive.
                string fileName = Name;
                if (fileName == string.Empty)
                    return false;
                fileName += SystemPath.RESOURCE_FILE_TYPE;
                ret = doc.Save(path, fileName, "", false, false);
            }
            else
            {
                ret = doc.Save(path,false, false);
            }
            doc.Unload();
            doc = null;
            return ret;
        }

        public override bool LoadXmlStorage(XmlNodeExtend rootNode)
        {
            if (null == rootNode)
                return false;
            // Success depends only on RateAdjustType reading the root; no other state is loaded.
            if (RateAdjustType.LoadXmlStorage(rootNode))
            {
                return true;
            }
            return false;
        }
      

        public override bool SaveXmlStorage(XmlNodeExtend rootNode)
        {
            if (null == rootNode)
                return false;
            // Writing is handed entirely to RateAdjustType, and its result is returned as is.
            if (RateAdjustType.SaveXmlStorage(rootNode))
                return true;
            return false;
        }
    }
}
