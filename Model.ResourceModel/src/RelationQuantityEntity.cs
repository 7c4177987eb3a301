/*
 * Builds the quantity tree that hangs under a relation: rations, main materials, equipment,
 * mixture-ratio materials and standalone fees, each able to load and save itself as XML
 * attributes, clone itself and compute its Amount and TotalMarketPrice from a formula string.
 * Every CalcAmount first has NetCalculator analyse Formula; if variables are found, placeholder
 * words are replaced with the number read from Unit or with the parent's Amount, and the text is
 * then evaluated fully. A ration computes its own Amount before recomputing its children, so
 * children that refer to the parent amount see the fresh value. Loading a ration dispatches each
 * child node on the 类别 attribute that the children's SaveXmlStorage methods write.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Model.ResourceModel
{
    using Base.BaseSetting;

    using Model.CommonModel;

    using Base.BaseData;
    using Data.DataAccess;

    /// <summary>
    /// A ration line in the relation tree; its children are main materials or mixture-ratio
    /// materials, and it keeps its own list of adjustment rates, which is not part of Children.
    /// </summary>
    public class RelationRationEntity : ResRelationQuantityBaseEntity
    {
        /// <summary>
        /// Adjustment rates of this ration, filled by LoadXmlStorage or InsertAppendRate and
        /// written under a separate RELATION_APPEND_RATE_NODE container.
        /// </summary>
        private List<ResRationAppendRate> m_rationAppendRate = new List<ResRationAppendRate>();
        /// <summary>
        /// Exposed as RcjList; only assigned through the property and never read or written by the
        /// XML methods here.
        /// </summary>
        private List<ResRationLsm> m_rationLsmList = new List<ResRationLsm>();
        public RelationRationEntity()
        {
            this.TypeID = DefineEnum.QuantityType.RATION;
        }
        #region 属性定义

        /// <summary>
        /// Overwritten on every successful CalcAmount by the modulus-weighted sum of the three
        /// fees, so a value loaded from XML or copied in InitRelationRation lasts only until the
        /// next calculation.
        /// </summary>
        public decimal Baseprice = 0;//当地基价
        public decimal LaborFee = 0;//人工费
        public decimal StuffFee = 0;//材料费
        public decimal MachineFee = 0;//机械费
        /// <summary>
        /// The three moduli default to 1, so until they are set CalcAmount's base price is just
        /// LaborFee + MachineFee + StuffFee.
        /// </summary>
        public decimal LabourModulus = 1;//人工系数
        public decimal MaterialModulus = 1;//材料系数
        public decimal MachineModulus = 1;//机械系数
        /// <summary>
        /// Stored and loaded as a flag only; no calculation in these classes reads it.
        /// </summary>
        public bool IsAdd = false;//调增

        public List<ResRationAppendRate> RationAppendRate
        {
            get
            {
                return m_rationAppendRate;
            }
            set
            {
                m_rationAppendRate = value;
            }
        }

        /// <summary>
        /// Saved and loaded under the 定额标记 attribute; nothing here interprets its content.
        /// </summary>
        public string RationTag = "";

        public List<ResRationLsm> RcjList
        {
            get
            {
                return m_rationLsmList;
            }
            set
            {
                m_rationLsmList = value;
            }
        }

        #endregion

        #region 与实体类相互转换方法
        /// <summary>
        /// Fills the ration from the node's attributes, then rebuilds material children and append
        /// rates from child nodes. Children and rates are added to whatever this instance already
        /// holds, so loading into a fresh object is what keeps them from doubling. Returns false
        /// only for a null node or one without attributes.
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (node == null || null==node.Attributes)
            {
                return false;
            }
            
            this.AddMaterialMount = node.GetAttribute("是否勾选").ToBool();
            this.Code = node.GetAttribute("定额编号");
            this.Formula = node.GetAttribute("工程量公式");
            this.Name = node.GetAttribute("名称");
            this.Unit = node.GetAttribute("单位");
            this.Baseprice = node.GetAttribute("基价").ToDecimal();
            this.LaborFee = node.GetAttribute("人工费").ToDecimal();
            this.StuffFee = node.GetAttribute("材料费").ToDecimal();
            this.MachineFee = node.GetAttribute("机械费").ToDecimal();
            this.LabourModulus = node.GetAttribute("人工系数").ToDecimal();
            // The 辅材系数 attribute maps to MaterialModulus; SaveXmlStorage writes the same name, and
            // both sides must change together or saved files stop round-tripping.
            this.MaterialModulus = node.GetAttribute("辅材系数").ToDecimal();
            this.MachineModulus = node.GetAttribute("机械系数").ToDecimal();
            this.IsAdd = node.GetAttribute("是否调增").ToBool();
            this.CatalogName = node.GetAttribute("所属项目划分");
            this.RationTag = node.GetAttribute("定额标记");
            this.DevUnit = node.GetAttribute("是否除单位").ToBool();
            this.HasParentAmount = node.GetAttribute("是否乘上级数量").ToBool();
            // Loaded rations start collapsed regardless of how they were shown when saved.
            this.Expanded = false;
            //载入构建数据
            List<XmlNodeExtend> childList = node.GetChildrenByName("RELATION_MATERIAL_NODE");
            // Each RELATION_MATERIAL_NODE holds one child as written by that child's
            // SaveXmlStorage.
            foreach (XmlNodeExtend childNode in childList)
            {
                // A child with no 类别 attribute is skipped entirely rather than loaded with
                // defaults.
                string matType = childNode.GetAttribute("类别") ;
                if (matType == "")
                {
                    continue;
                }
                ResRelationQuantityBaseEntity entity = null;
                // 主材 becomes a RelationMaterial; any other non-empty category, whatever its text,
                // is loaded as a RelationMixtureRatioMaterial.
                if (matType.Equals("主材"))
                {
                    entity = new RelationMaterial();
                }
                else
                {
                    entity = new RelationMixtureRatioMaterial();
                }
                // A child whose own load fails is dropped and the ration still reports success.
                if (entity.LoadXmlStorage(childNode))
                {
                    this.AddChild(entity);
                }
            }

            // The container exists only when the ration had rates at save time; its absence simply
            // means no rates are added.
            XmlNodeExtend appendNode = node.GetFirstChildByName("RELATION_APPEND_RATE_NODE");
            if (null != appendNode)
            {
                foreach (XmlNodeExtend itemNode in appendNode.GetChildren())
                {
                    ResRationAppendRate item = new ResRationAppendRate();
                    if (item.LoadXmlStorage(itemNode))
                    {
                        this.m_rationAppendRate.Add(item);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Writes this ration's attributes, one RELATION_MATERIAL_NODE per child and, when there
        /// are rates, an append-rate container of ITEM nodes. The 类别 value 定额 identifies the node
        /// as a ration.
        /// </summary>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
            {
                return false;
            }
            node.SetAttribute("类别", "定额");
            node.SetAttribute("是否勾选", this.AddMaterialMount.ToString());
            node.SetAttribute("定额编号", this.Code);
            // Strips the "*主材量" factor from the formula before saving, and this also changes the
            // live Formula field: a formula of "2*主材量" is saved and kept as "2".
            this.Formula = this.Formula.Replace("*主材量", "");
            node.SetAttribute("工程量公式", this.Formula);
            node.SetAttribute("名称", this.Name);
            node.SetAttribute("单位", this.Unit);
            node.SetAttribute("基价", this.Baseprice.ToString());
            node.SetAttribute("人工费", this.LaborFee.ToString());
            node.SetAttribute("材料费", this.StuffFee.ToString());
            node.SetAttribute("机械费", this.MachineFee.ToString());
            node.SetAttribute("人工系数", this.LabourModulus.ToString());
            node.SetAttribute("辅材系数", this.MaterialModulus.ToString());
            node.SetAttribute("机械系数", this.MachineModulus.ToString());
            node.SetAttribute("是否调增", this.IsAdd.ToString());
            node.SetAttribute("所属项目划分", this.CatalogName);
            node.SetAttribute("定额标记", this.RationTag);
            node.SetAttribute("是否除单位", this.DevUnit.ToString());
            node.SetAttribute("是否乘上级数量", this.HasParentAmount.ToString());
            // Children whose SaveXmlStorage returns false are left out of the output rather than
            // written as empty nodes.
            if (this.Children.Count > 0)
            {
                foreach (ResRelationQuantityBaseEntity item in this.Children)
                {
                    XmlNodeExtend childItemNode = new XmlNodeExtend();
                    childItemNode.Name = "RELATION_MATERIAL_NODE";
                    if (item.SaveXmlStorage(childItemNode))
                    {
                        node.AddChild(childItemNode);
                    }
                }
            }

            // The container is created only for a non-empty list, matching the loader's treatment
            // of a missing container as no rates.
            if (this.m_rationAppendRate.Count > 0)
            {
                XmlNodeExtend appendRateNode = new XmlNodeExtend();
                appendRateNode.Name = "RELATION_APPEND_RATE_NODE";
                node.AddChild(appendRateNode);
                foreach (ResRationAppendRate item in this.m_rationAppendRate)
                {
                    XmlNodeExtend itemNode = new XmlNodeExtend();
                    itemNode.Name = "ITEM";
                    if (item.SaveXmlStorage(itemNode))
                    {
                        appendRateNode.AddChild(itemNode);
                    }
                }
            }
            return true;
        }



        #endregion
        
        #region 克隆 深复制
        /// <summary>
        /// Deep copy: MemberwiseClone copies every field, then a new StorageGuid is issued and
        /// Children and the append rates are rebuilt from clones. RcjList is not rebuilt, so the
        /// copy refers to the same list object as the original.
        /// </summary>
        public override object Clone()
        {
            RelationRationEntity entity = this.MemberwiseClone() as RelationRationEntity;
            entity.StorageGuid = GuidExtend.GenGuid();
            // Without a fresh list the copy would share the original's Children, and AddChild
            // below would add the cloned children to the original as well.
            entity.Children = new DataList<ResRelationQuantityBaseEntity>();
            try
            {
                foreach (ResRelationQuantityBaseEntity item in this.Children)
                {
                    entity.AddChild(item.Clone() as ResRelationQuantityBaseEntity);
                }
                // The memberwise copy still points at the original rate list; replacing it first
                // keeps the cloned rates out of the source object.
                entity.RationAppendRate = new List<ResRationAppendRate>();
                foreach (ResRationAppendRate rate in this.RationAppendRate)
                {
                    entity.RationAppendRate.Add(rate.Clone() as ResRationAppendRate);
                }
                return entity;

            }
            catch (Exception e)
            {
                // On any failure the partly filled copy is still returned after logging, so
                // callers get an object that may be missing some children or rates.
                PopMessage.WriteLog(e);
                return entity;
            }
    
        }
        #endregion

        #region 计算
        /// <summary>
        /// Computes Amount from Formula, derives Baseprice and TotalMarketPrice, then recalculates
        /// every child. Returns false, leaving Amount and the prices untouched, when the formula
        /// has variables but there is no parent, or when it uses 组件量 under a parent that is not a
        /// COMBINATION.
        /// </summary>
        public override bool CalcAmount()
        {
            double f = 0;
            string fNew = "";
            // The first Calculate call, in analyse mode, is made only so GetVariableCount can tell
            // whether the formula contains placeholder words.
            NetCalculator nc = new NetCalculator();
            bool result = nc.Calculate(this.Formula, ref f, NetCalculator.KgCalcStyleEnum.eAnalyseFormula);
            if (nc.GetVariableCount() > 0)//含有变量
            {
                if (this.Parent == null)//无父级，无法找到关联的值
                {
                    return false;
                }
                // Replaces 单位 with the number CommonFunctions.Val reads from Unit: if that is 100,
                // "单位*2" becomes "100*2".
                fNew = this.Formula.Replace("单位",
                    CommonFunctions.ToDecimal(
                    CommonFunctions.Val(this.Unit)).ToString());
                if (fNew.Contains("组件量"))
                {
                    // "组件量" only has a meaning under a COMBINATION (design component) parent. Under any other parent
                    // the method returns false and leaves Amount and prices as they were.
                    if (this.Parent.TypeID != DefineEnum.QuantityType.COMBINATION)
                    {
                        return false;
                    }
                    // The parent amount is wrapped in parentheses so it stays one operand: with a
                    // parent amount of -3, "10-组件量" becomes "10-(-3)", which evaluates to 13.
                    fNew = fNew.Replace("组件量", "("+this.Parent.Amount.ToString()+")");
                }

            }
            else//全为数字
            {
                // A formula without variables is evaluated as it stands, so a ration with no
                // parent can still get an Amount this way.
                fNew = this.Formula;
            }
            // The full evaluation's result is not checked; Amount takes whatever value f holds
            // afterwards.
            nc.Calculate(fNew, ref f, NetCalculator.KgCalcStyleEnum.eFullCalculate);
            this.Amount = CommonFunctions.ToDecimal(f);

            // Base price is the modulus-weighted fee sum, e.g. labor 10 × 1.2 + machine 5 × 1 +
            // material 20 × 1 = 37.
            this.Baseprice = LaborFee * LabourModulus + MachineFee * MachineModulus + StuffFee * MaterialModulus;
            // With Amount 2 and base price 37 the total is 74.00; the children's totals are not
            // added into the ration's total.
            this.TotalMarketPrice = (Amount * Baseprice).RoundAs(2);
            // Children run after this ration's Amount is set, because material formulas replace
            // 主材量 or 定额量 with the parent's Amount. The children's return values are ignored.
            foreach (ResRelationQuantityBaseEntity item in this.Children)
            {
                item.CalcAmount();
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Copies code, name, unit, fees and the adjustment flag from a library ration, then adds a
        /// child for each of its unpriced (未计价) resource items. The moduli and append rates are
        /// left as they are; InsertAppendRate handles the rates. Existing children are not cleared.
        /// </summary>
        public void InitRelationRation(ResRationEntity ration)
        {
            this.Code = ration.Code;
            this.Name = ration.Name;
            this.Unit = ration.Unit;
            this.Baseprice = ration.Baseprice;
            this.LaborFee = ration.LaborFee;
            this.StuffFee = ration.StuffFee;
            this.MachineFee = ration.MachineFee;
            this.IsAdd = ration.IsAdd;
            this.Expanded = false;

            // If the library ration has no Manager, every item is skipped, so no children are
            // created.
            foreach (ResRationLsm item in ration.RcjList)
            {
                if (null == ration.Manager)
                {
                    continue;
                }
                // Priced items, and unpriced items of any other LsmType, produce no child.
                if (item.ComputeType == "未计价")
                {
                    if (item.LsmType == DefineEnum.LsmType.MIXTURERATIO)
                    {
                        // Mixture-ratio children are built from the full LSM entity that the
                        // manager finds by code, not from the resource line itself.
                        ResLSMEntity lsmEntity = ration.Manager.GetLsmEntity(item.Code);

                        RelationMixtureRatioMaterial tarEntity = RelationDataConvert.ChangeMixtureRatio(lsmEntity);
                        // The child's formula is the item's waste count as plain number text, so
                        // its CalcAmount takes the no-variable path.
                        tarEntity.Formula = item.WasteCount.ToString();
                        tarEntity.Expanded = false;
                        this.AddChild(tarEntity);
                    }
                    else if (item.LsmType == DefineEnum.LsmType.STURFF)
                    {
                        // Ordinary materials are converted directly from the resource line by
                        // RelationDataConvert.
                        RelationMaterial lsmEntity = RelationDataConvert.ChangeRationMatetial(item);
                        this.AddChild(lsmEntity);
                    }
                }
            }
        }
        /// <summary>
        /// 初始化定额的调整系数
        /// </summary>
        /// <param name="ration"></param>
        public void InsertAppendRate(ResRationEntity ration)
        {
            // Replaces any current rates with clones of the library ration's rates; a null or
            // empty source leaves an empty list, never null.
            List<ResRationAppendRate> list = ration.RationAppendRate;
            this.m_rationAppendRate = new List<ResRationAppendRate>();
            if (list != null && list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    this.m_rationAppendRate.Add(list[i].Clone() as ResRationAppendRate);
                }
            }
        }

       
    }

    /// <summary>
    /// A main material under a ration, or an auxiliary material under a mixture ratio; its total is
    /// amount times MatMarketPrice.
    /// </summary>
    public class RelationMaterial : ResRelationQuantityBaseEntity
    {
        public RelationMaterial()
        {
            this.TypeID = DefineEnum.QuantityType.MATERIAL;
        }
        #region 属性定义


        public decimal MatMarketPrice = 0;//市场价格
        public string LabourStuffType = "";//人材类别
        public decimal Weight = 0;//单重
        public string TransportType = "";//运输类别
        public string ItemSpec = "";//规格型号
        public string CostType = "";//供给方式    如  甲供， 乙供
        public decimal UllageRate = 0;//损耗率
        /// <summary>
        /// Defaults to 关联主材 and is set to 辅材 when loaded under a mixture ratio. SaveXmlStorage and
        /// LoadXmlStorage never write or read it, so after a reload its value comes only from the
        /// code that created the object.
        /// </summary>
        public string SolnoNiaMaterialType = "关联主材";
        public bool IsTranPort = false;//是否配送
        public decimal PackRate = 0;//包装系数
        /// <summary>
        /// Holds an empty string for taxed materials and 不计税 otherwise (see InitRelationMaterial),
        /// and is saved as text, not as a bool.
        /// </summary>
        public string IsTax = "";//是否计税
        public bool IsCalculateCustodyFee = false;//是否计算采保费
        #endregion
    


        #region  初始化
        /// <summary>
        /// Copies a library material's data and normalises two fields: CostType and IsTax.
        /// </summary>
        public void InitRelationMaterial(ResMaterialEntity material)
        {
            this.Code = material.MaterialCode;
            this.Name = material.MaterialName;
            this.Unit = material.Unit;
            this.MatMarketPrice = material.SinglePrice;
            this.TransportType = material.TransferType;
            this.Weight = material.Weight;
            // Any cost type that contains 甲供 collapses to 甲供; every other value, including an
            // empty one, becomes 乙供.
            this.CostType = material.CostType.Contains("甲供") ? "甲供" : "乙供";
            this.ItemSpec = material.ItemSpec;
            this.UllageRate = material.UllageRate;
            this.SolnoNiaMaterialType = "关联主材";
            this.PackRate = material.PackModulus;
            this.IsTax = material.IsCaculateTax ? "" : "不计税";
        }
        /// <summary>
        /// Fills the fields available from a resource entity; supply is always set to 乙供, and
        /// weight, spec and tax fields keep their current values.
        /// </summary>
        public void InitRelationMaterial(ResLSMEntity resLsm)
        {
            this.Code = resLsm.Code;
            this.Name = resLsm.Name;
            this.Unit = resLsm.Unit;
            this.MatMarketPrice = resLsm.Singleprice;
            this.LabourStuffType = resLsm.LabourStuffType;
            this.CostType = "乙供";
        }

        #endregion

        #region 与实体类相互转换方法

        /// <summary>
        /// Same formula handling as the ration, plus the two parent-amount placeholders, with the
        /// total rounded to SystemPathConfig.UnitDigit rather than to two places. The same false
        /// returns leave Amount unchanged.
        /// </summary>
        public override bool CalcAmount()
        {
            double f = 0;
            string fNew = "";
            NetCalculator nc = new NetCalculator();
            bool result = nc.Calculate(this.Formula, ref f, NetCalculator.KgCalcStyleEnum.eAnalyseFormula);
            if (nc.GetVariableCount() > 0)//含有变量
            {
                if (this.Parent == null)//无父级，无法找到关联的值
                {
                    return false;
                }
                fNew = this.Formula.Replace("单位",
                    CommonFunctions.ToDecimal(
                    CommonFunctions.Val(this.Unit)).ToString());
                // 主材量 and 定额量 both stand for the parent's Amount: with a parent amount of 4,
                // "定额量*1.05" becomes "(4)*1.05", which evaluates to 4.2.
                fNew = fNew.Replace("主材量", "(" + this.Parent.Amount.ToString() + ")");
                fNew = fNew.Replace("定额量", "(" + this.Parent.Amount.ToString() + ")");
                if (fNew.Contains("组件量"))
                {
                    if (this.Parent.TypeID != DefineEnum.QuantityType.COMBINATION)
                    {
                        return false;
                    }
                    fNew = fNew.Replace("组件量", "(" + this.Parent.Amount.ToString() + ")");
                }
            }
            else//全为数字
            {
                fNew = this.Formula;
            }
            nc.Calculate(fNew, ref f, NetCalculator.KgCalcStyleEnum.eFullCalculate);
            this.Amount = CommonFunctions.ToDecimal(f);

            // With Amount 4.2 and a unit price of 10 the total is 42, rounded to the configured
            // number of digits.
            this.TotalMarketPrice = (Amount * this.MatMarketPrice).RoundAs(SystemPathConfig.UnitDigit);
            return true;
        }
        /// <summary>
        /// Deep copy with a new StorageGuid and cloned children. RelationMixtureRatioMaterial
        /// inherits this method; MemberwiseClone keeps the runtime type, so the cast succeeds for
        /// it too.
        /// </summary>
        public override object Clone()
        {
            RelationMaterial entity = this.MemberwiseClone() as RelationMaterial;
            entity.StorageGuid = GuidExtend.GenGuid();
            entity.Children = new DataList<ResRelationQuantityBaseEntity>();
            try
            {
                foreach (ResRelationQuantityBaseEntity item in this.Children)
                {
                    entity.AddChild(item.Clone() as ResRelationQuantityBaseEntity);
                }
                return entity;

            }
            catch (Exception e)
            {
                PopMessage.WriteLog(e);
                return entity;
            }
        }
        #endregion
        #region  实体类相互转换
        /// <summary>
        /// Reads only attributes; child nodes are ignored, and the 类别 attribute is not checked.
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (node == null || null==node.Attributes)
            {
                return false;
            }
            this.AddMaterialMount = node.GetAttribute("是否勾选").ToBool();
            this.Code = node.GetAttribute("编号");
            this.Name = node.GetAttribute("名称");
            this.Unit = node.GetAttribute("单位");
            this.MatMarketPrice = node.GetAttribute("单价").ToDecimal();
            this.Formula = node.GetAttribute("工程量公式");
            this.LabourStuffType = node.GetAttribute("人材机类别").ToString();
            this.Weight = node.GetAttribute("单重").ToDecimal();
            this.TransportType = node.GetAttribute("运输类型").ToString();
            this.ItemSpec = node.GetAttribute("规格型号");
            // Supply is normalised on load the same way InitRelationMaterial normalises it, so a
            // saved value without 甲供 always reloads as 乙供.
            this.CostType = node.GetAttribute("供给方").Contains("甲供") ? "甲供" : "乙供";
            this.CatalogName = node.GetAttribute("项目划分");
            this.UllageRate = node.GetAttribute("损耗率").ToDecimal();
            this.IsTranPort = node.GetAttribute("是否配送").ToBool();
            this.PackRate = node.GetAttribute("包装系数").ToDecimal();
            // Read back as raw text to match the string written by SaveXmlStorage.
            this.IsTax = node.GetAttribute("是否计税");
            this.IsCalculateCustodyFee = node.GetAttribute("是否采保费").ToBool();
            this.DevUnit = node.GetAttribute("是否除单位").ToBool();
            this.HasParentAmount = node.GetAttribute("是否乘上级数量").ToBool();
            return true;
        }

        /// <summary>
        /// 类别 主材 is the value the ration loader maps back to RelationMaterial.
        /// </summary>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
            {
                return false;
            }
            node.SetAttribute("类别", "主材");
            node.SetAttribute("是否勾选", this.AddMaterialMount.ToString());
            node.SetAttribute("编号", this.Code);
            node.SetAttribute("名称", this.Name);
            node.SetAttribute("单位", this.Unit);
            node.SetAttribute("单价", this.MatMarketPrice.ToString());
            node.SetAttribute("工程量公式", this.Formula);
            node.SetAttribute("人材机类别", this.LabourStuffType);
            node.SetAttribute("单重", this.Weight.ToString());
            node.SetAttribute("运输类型", this.TransportType);
            node.SetAttribute("规格型号", this.ItemSpec);
            node.SetAttribute("供给方", this.CostType);
            node.SetAttribute("项目划分", this.CatalogName);
            node.SetAttribute("损耗率", this.UllageRate.ToString());
            node.SetAttribute("是否配送", this.IsTranPort.ToString());
            node.SetAttribute("包装系数", this.PackRate.ToString());
            node.SetAttribute("是否计税", this.IsTax);
            node.SetAttribute("是否采保费", this.IsCalculateCustodyFee.ToString());
            node.SetAttribute("是否除单位", this.DevUnit.ToString());
            node.SetAttribute("是否乘上级数量", this.HasParentAmount.ToString());
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Equipment entry; its total is amount times EquMarketPrice, and it also carries a transport
    /// rate and a flag for whether that rate is used.
    /// </summary>
    public class RelationEquipment : ResRelationQuantityBaseEntity
    {
        /// <summary>
        /// Only reached through EquipmentTransportMixRate, which rounds on every assignment.
        /// </summary>
        private decimal m_equipmentTransportMixRate = 0;//安装运杂费,设备使用
        /// <summary>
        /// Defaults to true; LoadXmlStorage can only turn it off.
        /// </summary>
        public bool m_isNeedTransportMix = true;//安装使用

        public RelationEquipment()
        {
            this.TypeID = DefineEnum.QuantityType.EQUIPMENT;
        }
        #region 属性定义
  
        public string MaterialType = "关联设备";
        public decimal EquMarketPrice = 0;//市场价格
        public string ItemSpec = "";//规格型号
        public string CostType = "";//供给方式
        public decimal EquipmentTransportMixRate//安装运杂费,设备使用
        {
            get
            {
                return m_equipmentTransportMixRate;
            }
            set
            {
                // The rate is stored rounded by RoundAs(2), so values written back to XML already
                // have two decimals.
                m_equipmentTransportMixRate = value.RoundAs(2);
            }
        }
        public bool IsNeedTransportMix //安装运杂费,设备使用
        {
            get
            {
                return m_isNeedTransportMix;
            }
            set
            {
                m_isNeedTransportMix = value;
            }
        }
      
        #endregion



        #region  初始化
        /// <summary>
        /// Copies catalogue data; unlike the material initialiser, CostType is taken as is without
        /// 甲供/乙供 normalisation.
        /// </summary>
        public void InitRelationEquipment(ResMaterialEntity material)
        {
            this.Code = material.MaterialCode;
            this.Name = material.MaterialName;
            this.Unit = material.Unit;
            this.EquMarketPrice = material.SinglePrice;
            this.ItemSpec = material.ItemSpec;
            this.CostType = material.CostType;
        }
        #endregion



        #region 实体类转换

        /// <summary>
        /// Handles only the 单位 and 组件量 placeholders; 主材量 and 定额量 are left in the text for the
        /// calculator. Returns false without changing Amount when variables exist without a parent,
        /// or when 组件量 is used under a non-COMBINATION parent.
        /// </summary>
        public override bool CalcAmount()
        {
            double f = 0;
            string fNew = "";
            NetCalculator nc = new NetCalculator();
            bool result = nc.Calculate(this.Formula, ref f, NetCalculator.KgCalcStyleEnum.eAnalyseFormula);
            if (nc.GetVariableCount() > 0)//含有变量
            {
                if (this.Parent == null)//无父级，无法找到关联的值
                {
                    return false;
                }
                fNew = this.Formula.Replace("单位",
                    CommonFunctions.ToDecimal(
                    CommonFunctions.Val(this.Unit)).ToString());
                if (fNew.Contains("组件量"))
                {
                    if (this.Parent.TypeID != DefineEnum.QuantityType.COMBINATION)
                    {
                        return false;
                    }
                    fNew = fNew.Replace("组件量", this.Parent.Amount.ToString());
                }

            }
            else//全为数字
            {
                fNew = this.Formula;
            }
            nc.Calculate(fNew, ref f, NetCalculator.KgCalcStyleEnum.eFullCalculate);
            this.Amount = CommonFunctions.ToDecimal(f);
            // Total is amount times equipment price, rounded to two places.
            this.TotalMarketPrice = (Amount * EquMarketPrice).RoundAs(2);
            return true;
        }
        /// <summary>
        /// Shallow copy with a new StorageGuid; Children is not rebuilt, so the copy shares the
        /// original's Children list.
        /// </summary>
        public override object Clone()
        {
            RelationEquipment entity = this.MemberwiseClone() as RelationEquipment;
            entity.StorageGuid = GuidExtend.GenGuid();
            return entity;
        }
        #endregion
        #region  实体类相互转换
        /// <summary>
        /// Loads attributes only; the transport rate goes through the rounding setter.
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (node == null || null==node.Attributes)
            {
                return false;
            }
            this.AddMaterialMount = node.GetAttribute("是否勾选").ToBool();
            this.Code = node.GetAttribute("编号");
            this.Name = node.GetAttribute("名称");
            this.Unit = node.GetAttribute("单位");
            this.Formula = node.GetAttribute("工程量公式");
            this.EquMarketPrice = node.GetAttribute("单价").ToDecimal();
            this.EquipmentTransportMixRate = node.GetAttribute("运杂费率").ToDecimal();
            // A missing or blank 计算运杂费 leaves the flag as it was (true on a new object); only a
            // non-blank value that does not convert to true sets it to false.
            if (node.GetAttribute("计算运杂费").IsNotBlank() && !node.GetAttribute("计算运杂费").ToBool())
            {
                this.IsNeedTransportMix = false;
            }
            this.ItemSpec = node.GetAttribute("规格型号");
            this.CostType = node.GetAttribute("供给方").ToString();
            this.CatalogName = node.GetAttribute("项目划分");
            this.DevUnit = node.GetAttribute("是否除单位").ToBool();
            this.HasParentAmount = node.GetAttribute("是否乘上级数量").ToBool();
            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
            {
                return false;
            }
            node.SetAttribute("类别", "设备");
            node.SetAttribute("是否勾选", this.AddMaterialMount.ToString());
            node.SetAttribute("编号", this.Code);
            node.SetAttribute("名称", this.Name);
            node.SetAttribute("单位", this.Unit);
            node.SetAttribute("工程量公式", this.Formula);
            node.SetAttribute("单价", this.EquMarketPrice.ToString());
            node.SetAttribute("运杂费率", this.EquipmentTransportMixRate.ToString());
            // Saved as bool text so the loader's ToBool check can read it back.
            node.SetAttribute("计算运杂费", this.IsNeedTransportMix.ToString());
            node.SetAttribute("规格型号", this.ItemSpec);
            node.SetAttribute("供给方", this.CostType);
            node.SetAttribute("项目划分", this.CatalogName);
            node.SetAttribute("是否除单位", this.DevUnit.ToString());
            node.SetAttribute("是否乘上级数量", this.HasParentAmount.ToString());
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Mixture-ratio material: its children are auxiliary materials, and its total is the sum of
    /// their totals rather than a price times its own amount.
    /// </summary>
    public class RelationMixtureRatioMaterial : RelationMaterial
    {
        public RelationMixtureRatioMaterial()
        {
            this.TypeID = DefineEnum.QuantityType.MIXTURERATIO;
        }
       
        /// <summary>
        /// Replaces 单位, 定额量 and, under a COMBINATION parent, 组件量; 主材量 is not replaced here. After
        /// setting Amount it recalculates each child and sums their totals.
        /// </summary>
        public override bool CalcAmount()
        {
            double f = 0;
            string fNew = "";
            NetCalculator nc = new NetCalculator();
            bool result = nc.Calculate(this.Formula, ref f, NetCalculator.KgCalcStyleEnum.eAnalyseFormula);
            if (nc.GetVariableCount() > 0)//含有变量
            {
                if (this.Parent == null)//无父级，无法找到关联的值
                {
                    return false;
                }
                fNew = this.Formula.Replace("单位",
                    CommonFunctions.ToDecimal(
                    CommonFunctions.Val(this.Unit)).ToString());

                // The parent amount is parenthesised for the same precedence reason as in the
                // ration.
                fNew = fNew.Replace("定额量", "(" + this.Parent.Amount.ToString() + ")");
                if (fNew.Contains("组件量"))
                {
                    if (this.Parent.TypeID != DefineEnum.QuantityType.COMBINATION)
                    {
                        return false;
                    }
                    fNew = fNew.Replace("组件量", "(" + this.Parent.Amount.ToString() + ")");
                }
            }
            else//全为数字
            {
                fNew = this.Formula;
            }
            nc.Calculate(fNew, ref f, NetCalculator.KgCalcStyleEnum.eFullCalculate);
            this.Amount = CommonFunctions.ToDecimal(f);
            // Reset before summing so repeated calculations do not pile up; MatMarketPrice plays
            // no part in the total.
            this.TotalMarketPrice = 0;
            // Each child is recalculated first so its 定额量 uses this entity's new Amount; totals of
            // 12.50 and 3.20 give 15.70, with no further rounding.
            foreach (ResRelationQuantityBaseEntity item in this.Children)
            {
                item.CalcAmount();
                this.TotalMarketPrice += item.TotalMarketPrice;
            }

            return true;
        }
        #region  实体类相互转换
        /// <summary>
        /// Loads attributes, then rebuilds children from RELATION_MATERIAL_NODE entries, adding to
        /// any existing children.
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (node == null || null==node.Attributes)
            {
                return false;
            }
            this.AddMaterialMount = node.GetAttribute("是否勾选").ToBool();
            this.Code = node.GetAttribute("编号");
            this.Name = node.GetAttribute("名称");
            this.Unit = node.GetAttribute("单位");
            this.Formula = node.GetAttribute("工程量公式");
            this.MatMarketPrice = node.GetAttribute("单价").ToDecimal();
            this.CatalogName = node.GetAttribute("项目划分");
            this.DevUnit = node.GetAttribute("是否除单位").ToBool();
            this.HasParentAmount = node.GetAttribute("是否乘上级数量").ToBool();
            this.Expanded = false;
            //载入构建数据
            List<XmlNodeExtend> childList = node.GetChildrenByName("RELATION_MATERIAL_NODE");
            foreach (XmlNodeExtend childNode in childList)
            {
                // Child nodes without attributes are skipped rather than producing empty
                // materials.
                if (childNode.Attributes == null || childNode.Attributes.Count == 0)
                {
                    continue;
                }
                // Every child becomes a RelationMaterial marked 辅材, whatever 类别 the node carries.
                ResRelationQuantityBaseEntity entity = new RelationMaterial();
                (entity as RelationMaterial).SolnoNiaMaterialType = "辅材";
                if (entity.LoadXmlStorage(childNode))
                {
                    this.AddChild(entity);
                }
            }
            return true;
        }

        /// <summary>
        /// 类别 配合比 is not 主材, so a ration's loader turns this node back into a
        /// RelationMixtureRatioMaterial.
        /// </summary>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
            {
                return false;
            }
            node.SetAttribute("类别", "配合比");
            node.SetAttribute("是否勾选", this.AddMaterialMount.ToString());
            node.SetAttribute("编号", this.Code);
            node.SetAttribute("名称", this.Name);
            node.SetAttribute("单位", this.Unit);
            node.SetAttribute("工程量公式", this.Formula);
            node.SetAttribute("单价", this.MatMarketPrice.ToString());
            node.SetAttribute("项目划分", this.CatalogName);
            node.SetAttribute("是否除单位", this.DevUnit.ToString());
            node.SetAttribute("是否乘上级数量", this.HasParentAmount.ToString());

            
            // Children are written with the same node name the loader reads; any that fail to save
            // are left out.
            foreach (ResRelationQuantityBaseEntity item in this.Children)
            {
                XmlNodeExtend childItemNode = new XmlNodeExtend();
                childItemNode.Name = "RELATION_MATERIAL_NODE";
                if (item.SaveXmlStorage(childItemNode))
                {
                    node.AddChild(childItemNode);
                }
            }
            return true;
        }
        #endregion


    }
    /// <summary>
    /// Standalone fee entry; its total is amount times singleFee.
    /// </summary>
    public class RelationSingleFee : ResRelationQuantityBaseEntity
    {
        public RelationSingleFee()
        {
            this.TypeID = DefineEnum.QuantityType.SINGLEFEE;
        }
        /// <summary>
        /// Unit price, written and read as the 单价 attribute.
        /// </summary>
        public decimal singleFee = 0;
        #region 初始化

        public void InitRelationSingleFee(ResSingleFeeEntity single)
        {
            this.Code = single.Code;
            this.Name = single.Name;
            this.Unit = single.Unit;
            this.singleFee = single.Singleprice;
        }
        #endregion

        /// <summary>
        /// Replaces only 单位 and 组件量; the same false returns as the other types leave Amount
        /// unchanged.
        /// </summary>
        public override bool CalcAmount()
        {
            double f = 0;
            string fNew = "";
            NetCalculator nc = new NetCalculator();
            bool result = nc.Calculate(this.Formula, ref f, NetCalculator.KgCalcStyleEnum.eAnalyseFormula);
            if (nc.GetVariableCount() > 0)//含有变量
            {
                if (this.Parent == null)//无父级，无法找到关联的值
                {
                    return false;
                }
                fNew = this.Formula.Replace("单位",
                    CommonFunctions.ToDecimal(
                    CommonFunctions.Val(this.Unit)).ToString());

                if (fNew.Contains("组件量"))
                {
                    if (this.Parent.TypeID != DefineEnum.QuantityType.COMBINATION)
                    {
                        return false;
                    }
                    fNew = fNew.Replace("组件量", "(" + this.Parent.Amount.ToString() + ")");
                }
            }
            else//全为数字
            {
                fNew = this.Formula;
            }
            nc.Calculate(fNew, ref f, NetCalculator.KgCalcStyleEnum.eFullCalculate);
            this.Amount = CommonFunctions.ToDecimal(f);

            // With Amount 3 and singleFee 12.345 the product 37.035 is rounded by RoundAs(2).
            this.TotalMarketPrice = (Amount * singleFee).RoundAs(2);

            return true;
        }


        /// <summary>
        /// Shallow copy with a new StorageGuid; Children stays shared with the original.
        /// </summary>
        public override object Clone()
        {
            RelationSingleFee entity = this.MemberwiseClone() as RelationSingleFee;
            entity.StorageGuid = GuidExtend.GenGuid();
            return entity;
        }
        #region  实体类相互转换
        /// <summary>
        /// Loads attributes only; Returns false only for a null node or one without attributes.
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (node == null || null==node.Attributes)
            {
                return false;
            }
            this.AddMaterialMount = node.GetAttribute("是否勾选").ToBool();
            this.Code = node.GetAttribute("编号");
            this.Name = node.GetAttribute("名称");
            this.Unit = node.GetAttribute("单位");
            this.Formula = node.GetAttribute("工程量公式");
            this.singleFee = node.GetAttribute("单价").ToDecimal();
            this.CatalogName = node.GetAttribute("项目划分");
            this.DevUnit = node.GetAttribute("是否除单位").ToBool();
            this.HasParentAmount = node.GetAttribute("是否乘上级数量").ToBool();
            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
            {
                return false;
            }
            // 独立费 is not 主材, so a ration's loader would read this node back as a mixture-ratio
            // material.
            node.SetAttribute("类别", "独立费");
            node.SetAttribute("是否勾选", this.AddMaterialMount.ToString());
            node.SetAttribute("编号", this.Code);
            node.SetAttribute("名称", this.Name);
            node.SetAttribute("单位", this.Unit);
            node.SetAttribute("工程量公式", this.Formula);
            node.SetAttribute("单价", this.singleFee.ToString());
            node.SetAttribute("项目划分", this.CatalogName);
            node.SetAttribute("是否除单位", this.DevUnit.ToString());
            node.SetAttribute("是否乘上级数量", this.HasParentAmount.ToString());
            return true;

        }
        #endregion
    }
}
