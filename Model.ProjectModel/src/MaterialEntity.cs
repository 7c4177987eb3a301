/*
 * Represents a main-material quantity item with price, tax, weight, loss, transport and
 * storage-fee data, plus child quantity items and an earthwork detail list. CalcAmount evaluates
 * Formula into Amount and may substitute amounts from Parent and CombinationParent; it then
 * recalculates each child. Calculate derives total price, weight and loss figures from Amount and
 * the tax-removed market price, so its results reflect whatever Amount holds at the time.
 * LoadXmlStorage and SaveXmlStorage round-trip the attributes, QUANTITY_ITEM children, the
 * EARTHWORK_LIST block and an optional relation node. Most numeric setters round on assignment, so
 * loaded values are rounded too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Data.DataAccess;
using Base.BaseData;
using Base.BaseSetting;
using Model.CommonModel;


namespace Model.ProjectModel
{
    /// <summary>
    /// 主材实体类
    /// </summary>
    public class MaterialEntity : QuantityBaseEntity
    {
        //变量------------------------------------------------------------------------
        public DefineEnum.MaterialState State = DefineEnum.MaterialState.UNKNOWMATERIAL;
        /// <summary>
        /// 规格型号
        /// </summary>
        private string m_specification = "";
        /// <summary>
        /// 材料运杂费
        /// </summary>
        private decimal m_materialTransportFee = 0;
        /// <summary>
        /// 市场价
        /// </summary>
        private decimal m_marketPrice = 0;
        /// <summary>
        /// 总市场价
        /// </summary>
        private decimal m_totalMarketPrice = 0;
        /// <summary>
        /// 是否计算运杂费
        /// </summary>
        private bool m_isTranPort = false;
        /// <summary>
        /// 单位重量
        /// </summary>
        private decimal m_weight = 0;
        /// <summary>
        /// 损耗、运费
        /// </summary>
        private decimal m_ullageFee = 0;
        /// <summary>
        /// 损耗量
        /// </summary>
        private decimal m_ullageAmount = 0;
        /// <summary>
        /// 损耗率
        /// </summary>
        private decimal m_ullageRate = 0;
        /// <summary>
        /// 供应类型
        /// </summary>
        private string m_provider = "";
        /// <summary>
        /// 运输类型
        /// </summary>
        private string m_transportType = "";
        /// <summary>
        /// 总材料费
        /// </summary>
        private decimal m_totalMaterialFee = 0;
        /// <summary>
        /// 总损耗费
        /// </summary>
        private decimal m_totalMaterialUllageFee = 0;
        /// <summary>
        /// 总重量
        /// </summary>
        private decimal m_totalWeight = 0;
        /// <summary>
        /// 材料包装系数
        /// </summary>
        private decimal m_packRate = 0;
        /// <summary>
        /// 是否计税
        /// </summary>
        private string m_isTax = "";
        /// <summary>
        /// 材料采保费金额
        /// </summary>
        private decimal m_materialCustodyFee = 0;
        /// <summary>
        /// 是否计算采购保管费
        /// </summary>
        private bool m_isCalculateCustodyFee = false;
        /// <summary>
        /// 总量类型
        /// </summary>
        private string m_indexType = "";

        /// <summary>
        /// 图号
        /// </summary>
        private string m_pictureID = "";
        /// <summary>
        /// 是否是装配式建筑物资
        /// </summary>
        private string m_materialType = "";
        /// <summary>
        /// 超运距类型
        /// </summary>
        private string m_longDistanceType = "";
        /// <summary>
        /// 超运距里程数
        /// </summary>
        private decimal m_longDistance = 0;
        /// <summary>
        /// 土石方工程量明细
        /// </summary>
        private DataList<EarthWorkEntity> m_earthworkList = new DataList<EarthWorkEntity>();
        /// <summary>
        /// Backing field for IsSafeKeepingFee, which is loaded from and saved to the
        /// unloading-storage-fee attribute.
        /// </summary>
        private bool m_isSafeKeepingFee;
        #region 数据表       
        /// <summary>
        /// 是否计算卸车保管费
        /// </summary>
        public bool IsSafeKeepingFee { get => m_isSafeKeepingFee; set => m_isSafeKeepingFee = value; }
        /// <summary>
        /// 规格型号
        /// </summary>
        public string Specification
        {
            get { return m_specification; }
            // Trims on assignment, so the value must not be null. The same holds for every setter
            // here that calls Trim.
            set { m_specification = value.Trim(); }
        }
        /// <summary>
        /// 材料运杂费
        /// </summary>
        public decimal MaterialTransportFee
        {
            get { return m_materialTransportFee; }
            // Rounded to UnitDigit when assigned, so the stored fee never carries more decimals
            // than the unit-price precision.
            set { m_materialTransportFee = value.RoundAs(UnitDigit); }
        }
        /// <summary>
        /// 市场价
        /// </summary>
        public decimal MatMarketPrice
        {
            // Rounds on both read and write, so a value stored with an older UnitDigit is still
            // returned at the current precision.
            get { return m_marketPrice.RoundAs(UnitDigit); }
            set { m_marketPrice = value.RoundAs(UnitDigit); }
        }
        /// <summary>
        /// 去税市场价
        /// </summary>
        public decimal MatMarketPriceNoTax
        {
            get
            {
                // Uses the raw field and treats NoTaxRate as a percentage. For example, a price of
                // 113 with NoTaxRate 13 gives 113 / 1.13 = 100, and a NoTaxRate of 0 returns the
                // price unchanged.
                return (m_marketPrice / ((100 + NoTaxRate) / 100)).RoundAs(UnitDigit);
            }
          
        }
        /// <summary>
        /// 总市场价
        /// </summary>
        public decimal TotalMarketPrice
        {
            get { return m_totalMarketPrice; }
            set
            {
                // Plain store with no rounding; Calculate assigns this value already rounded to
                // TotalPriceDigit.
                m_totalMarketPrice = value;
            }
        }
        /// <summary>
        /// 含税总价
        /// </summary>
        public decimal WithTaxTotalMarketPrice
        {
            get
            {
                // Computed on each read from the tax-inclusive price. TotalMarketPrice, stored by
                // Calculate, uses the tax-removed price instead. For example, a price of 113,
                // Amount 10 and NoTaxRate 13 give 1130 here against 1000 there.
                return (MatMarketPrice * Amount).RoundAs(TotalPriceDigit);
            }
        }
          

        /// <summary>
        /// 是否计算运杂费
        /// </summary>
        public bool IsTranPort
        {
            get { return m_isTranPort; }
            set { m_isTranPort = value; }
        }
        /// <summary>
        /// 单位重量
        /// </summary>
        public decimal Weight
        {
            get { return m_weight; }
            // Per-unit weight rounded to UnitDigit; Calculate multiplies it by Amount and the loss
            // factor to get TotalWeight.
            set { m_weight = value.RoundAs(UnitDigit); }
        }
        /// <summary>
        /// 损耗费
        /// </summary>
        public decimal UllageFee
        {
            get { return m_ullageFee; }
            // Per-unit loss fee, set by Calculate as the tax-removed price times UllageRate
            // percent.
            set { m_ullageFee = value.RoundAs(UnitDigit); }
        }
        /// <summary>
        /// 损耗量
        /// </summary>
        public decimal UllageAmount
        {
            get { return m_ullageAmount; }
            // Stored unrounded; Calculate rounds it beforehand only when a quantity precision
            // exists for Unit.
            set { m_ullageAmount = value; }
        }
        /// <summary>
        /// 损耗率
        /// </summary>
        public decimal UllageRate
        {
            get { return m_ullageRate; }
            // A percentage kept to two decimals; Calculate divides it by 100, so 2 means 2%.
            set { m_ullageRate = value.RoundAs(2); }
        }
        /// <summary>
        /// 供应类型
        /// </summary>
        public string Provider
        {
            get { return m_provider; }
            // Part of the text built by GetMaterialRuleValue, as are IsTax, Specification,
            // TransportType and PictureID.
            set { m_provider = value.Trim(); }
        }
        /// <summary>
        /// 运输类型
        /// </summary>
        public string TransportType
        {
            get { return m_transportType; }
            set { m_transportType = value; }
        }
        /// <summary>
        /// 总材料费
        /// </summary>
        public decimal TotalMaterialFee
        {
            get { return m_totalMaterialFee; }
            set
            {
                // Set by Calculate to TotalMarketPrice plus TotalMaterialUllageFee.
                m_totalMaterialFee = value;
            }
        }
        /// <summary>
        /// 总损耗费
        /// </summary>
        public decimal TotalMaterialUllageFee
        {
            get { return m_totalMaterialUllageFee; }
            set { m_totalMaterialUllageFee = value; }
        }
        /// <summary>
        /// 总重量
        /// </summary>
        public decimal TotalWeight
        {
            get { return m_totalWeight; }
            // Set by Calculate to Weight × Amount × (1 + UllageRate/100), without rounding.
            set { m_totalWeight = value; }
        }
        /// <summary>
        /// 材料包装系数
        /// </summary>
        public decimal PackRate
        {
            get { return m_packRate; }
            // Packing coefficient rounded to two decimals on assignment.
            set { m_packRate = value.RoundAs(2); }
        }
        /// <summary>
        /// 是否计税
        /// </summary>
        public string IsTax
        {
            get { return m_isTax; }
            // Kept as text rather than bool, and saved and loaded as the same attribute text.
            set { m_isTax = value; }
        }
        /// <summary>
        /// 材料采保费金额
        /// </summary>
        public decimal MaterialCustodyFee
        {
            get { return m_materialCustodyFee; }
            // Rounded to UnitDigit on assignment.
            set { m_materialCustodyFee = value.RoundAs(UnitDigit); }
        }
        /// <summary>
        /// 是否计算采购保管费
        /// </summary>
        public bool IsCalculateCustodyFee
        {
            get { return m_isCalculateCustodyFee; }
            set { m_isCalculateCustodyFee = value; }
        }
        /// <summary>
        /// 总量类型
        /// </summary>
        public string IndexType
        {
            get
            {
                // Has no stored value; without a Project it is empty.
                if (null == Project)
                {
                    return "";
                }

                // Looked up on every read through the project's MaterialIndexRule indexer keyed by
                // this entity. SaveXmlStorage writes it, but LoadXmlStorage does not read it back.
                return Project.MaterialIndexRule[this];
            }
        }
        /// <summary>
        /// 图号
        /// </summary>
        public string PictureID
        {
            get { return m_pictureID; }
            // Trimmed on assignment like the other text fields.
            set { m_pictureID = value.Trim(); }
        }
        /// <summary>
        /// 是否是装配式建筑物资
        /// </summary>
        public string MaterialType
        {
            get { return m_materialType; }
            set { m_materialType = value.Trim(); }
        }
        /// <summary>
        /// 超运距类型
        /// </summary>
        public string LongDistanceType
        {
            get { return m_longDistanceType; }
            set { m_longDistanceType = value.Trim(); }
        }
        /// <summary>
        /// 超运距里程数
        /// </summary>
        public decimal LongDistance
        {
            get { return m_longDistance; }
            // Rounded to a whole number; LoadXmlStorage reads it with ToInt as well.
            set { m_longDistance = value.RoundAs(0); }
        }
        /// <summary>
        /// 土石方工程量明细
        /// </summary>
        public DataList<EarthWorkEntity> EarthWorkList
        {
            get { return m_earthworkList; }
            // Assigning replaces the whole list; Clone uses this to give the copy its own list.
            set { m_earthworkList = value; }
        }
        /// <summary>
        /// 材料等级
        /// </summary>
        private string m_tenderlevel = "";
        public string Tenderlevel
        {
            get { return m_tenderlevel; }
            // Bid level, trimmed on assignment and saved as its own attribute.
            set { m_tenderlevel = value.Trim(); }
        }
        /// <summary>
        /// 去税率
        /// </summary>
        private decimal m_noTaxRate = 0;
        public decimal NoTaxRate
        {
            get { return m_noTaxRate; }
            // Percentage used by MatMarketPriceNoTax to strip tax from the market price, rounded
            // to UnitDigit.
            set { m_noTaxRate = value.RoundAs(UnitDigit); }
        }
        #endregion 数据表

        public MaterialEntity()
        {
            // Marks the item as a material; LoadXmlStorage sets the same type again after loading
            // the shared data.
            TypeID = DefineEnum.QuantityType.MATERIAL;
        }

        #region 公有方法

        public override object Clone()
        {
            // The result of CloneFields is cast to MaterialEntity and used directly.
            MaterialEntity itemEntity = CloneFields() as MaterialEntity;
            // Gives the copy a fresh list filled with clones of each earthwork entry, so later
            // edits to one entity's earthwork entries do not reach the other.
            itemEntity.EarthWorkList = new DataList<EarthWorkEntity>();

            foreach (EarthWorkEntity data in EarthWorkList)
            {
                itemEntity.EarthWorkList.Add(data.Clone() as EarthWorkEntity);
            }
            return itemEntity;
        }

        /// <summary>
        /// 价格相关计算
        /// </summary>
        public override bool Calculate(ProjectEntity prj)
        {
            // Passes true as isAll to the full overload.
            return Calculate(prj, true);
        }

        /// <summary>
        /// 具体计算
        /// </summary>
        /// <returns></returns>
        public override bool Calculate(ProjectEntity prj, bool isAll)
        {
            //总市场价
            TotalMarketPrice = (MatMarketPriceNoTax * Amount).RoundAs(TotalPriceDigit);

            //总重量
            TotalWeight = Weight * Amount * (1 + UllageRate / 100);

            //损耗费
            UllageFee = MatMarketPriceNoTax * UllageRate / 100;

            //损耗量= 工程量 * 损耗率
            if (prj != null
                && prj.ProjectPrecision.IsQuantityPrecisionEnable
                && prj.ProjectPrecision.PrecisionList.ContainsKey(Unit))
            {
                //根据工程量精度配置的损耗保留小数取值
                UllageAmount = (Amount * UllageRate / 100).RoundAs(prj.ProjectPrecision.PrecisionList[Unit].UllagePrecision);
            }
            else
            {
                // Fallback when no precision applies, for example with a null project, disabled
                // precision or no entry for Unit. For Amount 10 and UllageRate 2 this gives 0.2
                // with no rounding.
                UllageAmount = Amount * UllageRate / 100;
            }

            //损耗费 = 市场价 * 损耗量
            TotalMaterialUllageFee = MatMarketPriceNoTax * UllageAmount;

            //总材料费 = 总市场价 + 总材料损耗费
            TotalMaterialFee = TotalMarketPrice + TotalMaterialUllageFee ;

            // Worked example: price 113, NoTaxRate 13, Amount 10, UllageRate 2. The no-tax price
            // is 100, so TotalMarketPrice is 1000, UllageAmount 0.2, TotalMaterialUllageFee 20 and
            // TotalMaterialFee 1020.
            return true;
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (null == node || node.Attributes == null)
            {
                // A missing node or attribute collection makes loading fail before any field
                // changes.
                return false;
            }

            // Shared base data is read first, and the lines after it then set the
            // material-specific fields.
            LoadCommonData(node);
            TypeID = DefineEnum.QuantityType.MATERIAL;
            Code = node.GetAttribute("编号");
            Name = node.GetAttribute("名称");
            Formula = node.GetAttribute("计算公式");
            Unit = node.GetAttribute("单位");
            Amount = CommonFunctions.ToDecimal(node.GetAttribute("工程量"));

            // Values pass through the property setters, so trimming and rounding apply during
            // loading.
            MatMarketPrice = node.GetAttribute("市场价").ToDecimal();
            Provider = node.GetAttribute("供应类型");
            Specification = node.GetAttribute("规格");
            Weight = CommonFunctions.ToDecimal(node.GetAttribute("单重"));
            IsTax = node.GetAttribute("是否计税");

            TransportType = node.GetAttribute("运输类型ID");
            PackRate = CommonFunctions.ToDecimal(node.GetAttribute("材料包装系数"));
            UllageRate = CommonFunctions.ToDecimal(node.GetAttribute("损耗率"));
            // Case-insensitive comparison with "True" matches what bool.ToString writes on save;
            // empty or any other text becomes false.
            IsCalculateCustodyFee = 0 == string.Compare(node.GetAttribute("是否计算采保费"), "True", true);
            IsTranPort = 0 == string.Compare(node.GetAttribute("是否计算配送费"), "True", true);

            // Reads the raw combination ID, while saving writes CombinationParent's StorageGuid,
            // or empty when there is none.
            CombinationID = node.GetAttribute("组合件ID").ToString();
            CatalogName = node.GetAttribute("项目划分名称");
            Editable = node.GetAttribute("可编辑").ToBool();
            HasParentAmount = node.GetAttribute("是否乘上级数量").ToBool();
            IsDivideUnit = node.GetAttribute("是否除单位").ToBool();
            ListedAmount = node.GetAttribute("已列量").ToDecimal();
            IsSettlementLock = node.GetAttribute("是否结算").ToBool();

            PictureID = node.GetAttribute("图号").ToString();
            IsSafeKeepingFee = node.GetAttribute("卸车保管费").ToBool();
            MaterialType = node.GetAttribute("物资类型");
            IsRelation = node.GetAttribute("关联工程量").ToBool();
            LongDistanceType = node.GetAttribute("超运距类型").ToString();
            LongDistance = node.GetAttribute("运距").ToInt();

            QuantityUse = node.GetAttribute("工程量用途");
            Tenderlevel = node.GetAttribute("招标级别");
            NoTaxRate = node.GetAttribute("去税率").ToDecimal();

            // Nodes with no attributes are skipped.
            foreach (XmlNodeExtend childNode in node.GetChildrenByName("QUANTITY_ITEM"))
            {
                if (null == childNode.Attributes || 0 == childNode.Attributes.Count)
                {
                    continue;
                }

                // Each child is created through the factory as a MIXTURERATIO item and cast to
                // MaterialEntity. A null or non-material result, or a failed load, leaves the
                // child out.
                MaterialEntity quantity = QuantityFactory.GetInstance(DefineEnum.QuantityType.MIXTURERATIO, Project) as MaterialEntity;
                if (null != quantity && quantity.LoadXmlStorage(childNode))
                {
                    Children.Add(quantity);
                    // Setting Parent lets the child's CalcAmount substitute this entity's Amount
                    // into its formula.
                    quantity.Parent = this;
                }
            }

            //土石方明细
            XmlNodeExtend earthwork = node.GetFirstChildByName("EARTHWORK_LIST");
            if (null != earthwork)
            {
                List<XmlNodeExtend> childrenItem = earthwork.GetChildrenByName("EARTHWORK_ITEM");

                foreach (XmlNodeExtend item in childrenItem)
                {
                    EarthWorkEntity data = new EarthWorkEntity();
                    if (data.LoadXmlStorage(item))
                    {
                        // Entries are appended to the current list; entries whose load fails are
                        // dropped.
                        m_earthworkList.Add(data);
                    }
                }
            }

            XmlNodeExtend relationItemNode = node.GetFirstChildByName("RELATION_MATERIAL_ITEM");
            if (null != relationItemNode)
            {
                // RelationID is read only when the relation node exists.
                RelationID = relationItemNode.GetAttribute("关联工程量ID");
            }

            return true;
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
            {
                // A null node makes saving fail without writing anything.
                return false;
            }
            SaveComminData(node);
            node.SetAttribute("编号", Code);
            // The category attribute is always written as the main-material label.
            node.SetAttribute("类别", "主材");
            node.SetAttribute("名称", Name);
            // Strips the four "*placeholder" multipliers, so a formula such as 5*定额量 is saved as
            // 5. The entity's own Formula is not changed.
            node.SetAttribute("计算公式", Formula.Replace("*组件量", "").
                                  Replace("*清单数量", "").Replace("*主材量", "").Replace("*定额量", ""));
            node.SetAttribute("单位", Unit);
            node.SetAttribute("工程量", Amount.ToString());

            node.SetAttribute("市场价", MatMarketPrice.ToString());
            node.SetAttribute("供应类型", Provider);
            node.SetAttribute("规格", Specification);
            node.SetAttribute("单重", Weight.ToString());
            node.SetAttribute("是否计税", IsTax.ToString());

            node.SetAttribute("运输类型ID", TransportType);
            node.SetAttribute("材料包装系数", PackRate.ToString());
            node.SetAttribute("损耗率", UllageRate.ToString());
            node.SetAttribute("是否计算采保费", IsCalculateCustodyFee.ToString());
            node.SetAttribute("是否计算配送费", IsTranPort.ToString());

            node.SetAttribute("组合件ID", CombinationParent == null ? "" : CombinationParent.StorageGuid);
            node.SetAttribute("项目划分名称", CatalogName);
            node.SetAttribute("可编辑", Editable.ToString());
            node.SetAttribute("是否乘上级数量", HasParentAmount.ToString());
            node.SetAttribute("是否除单位", IsDivideUnit.ToString());
            node.SetAttribute("已列量", ListedAmount.ToString());
            node.SetAttribute("是否结算", IsSettlementLock.ToString());

            // IndexType is computed at save time from the project rule.
            node.SetAttribute("指标类型", IndexType);
            node.SetAttribute("图号", PictureID.ToString());
            node.SetAttribute("卸车保管费", IsSafeKeepingFee.ToString());
            node.SetAttribute("物资类型", MaterialType);
            node.SetAttribute("关联工程量", IsRelation.ToString());
            node.SetAttribute("超运距类型", LongDistanceType.ToString());
            node.SetAttribute("运距", LongDistance.ToString());
            node.SetAttribute("工程量用途", QuantityUse);
            node.SetAttribute("招标级别", Tenderlevel);
            node.SetAttribute("去税率", NoTaxRate.ToString());

            foreach (QuantityBaseEntity child in Children)
            {
                XmlNodeExtend childNode = new XmlNodeExtend();
                childNode.Name = "QUANTITY_ITEM";

                if (!child.SaveXmlStorage(childNode))
                {
                    // A child whose save fails is left out, and the remaining children are still
                    // written.
                    continue;
                }

                node.AddChild(childNode);
            }

            //土石方明细
            if (m_earthworkList.Count > 0)
            {
                // The list node is written only when entries exist. It is attached before its
                // items are filled.
                XmlNodeExtend earthwork = new XmlNodeExtend();
                earthwork.Name = "EARTHWORK_LIST";

                node.AddChild(earthwork);

                foreach (EarthWorkEntity data in m_earthworkList)
                {
                    XmlNodeExtend childNode = new XmlNodeExtend();
                    childNode.Name = "EARTHWORK_ITEM";

                    if (data.SaveXmlStorage(childNode))
                    {
                        earthwork.AddChild(childNode);
                    }
                }
            }

            // The relation node is written only when RelationID is not the empty string.
            if (RelationID != "")
            {
                XmlNodeExtend relationItemNode = new XmlNodeExtend();
                relationItemNode.Name = "RELATION_MATERIAL_ITEM";
                relationItemNode.SetAttribute("关联工程量ID", RelationID);

                node.AddChild(relationItemNode);
            }
            return true;
        }

        /// <summary>
        /// 计算量
        /// </summary>
        /// <returns></returns>
        public override bool CalcAmount()
        {
            // When IsMultiplyParentZero holds, the formula is skipped and Amount becomes 0; the
            // children are still recalculated.
            if (!IsMultiplyParentZero())
            {
                double val = 0;
                string express = "";

                NetCalculator cal = new NetCalculator();
                // The first pass only analyses the formula. Variables are counted to decide
                // whether placeholders must be replaced before full evaluation.
                bool success = cal.Calculate(Formula, ref val, NetCalculator.KgCalcStyleEnum.eAnalyseFormula);
                if (cal.GetVariableCount() > 0)
                {
                    if (null == Parent)
                    {
                        // Any variable requires a Parent; without one the method returns false and
                        // leaves Amount and the children unchanged.
                        return false;
                    }
                    // The unit word is replaced by the numeric value CommonFunctions.Val takes
                    // from Unit.
                    express = Formula.Replace("单位", CommonFunctions.ToDecimal(CommonFunctions.Val(Unit)).ToString());
                    // Parent amounts are wrapped in parentheses so signs and precedence survive.
                    // For example, 2*主材量 with a parent amount of -3 becomes 2*(-3).
                    express = express.Replace("主材量", "(" + Parent.Amount.ToString() + ")");
                    express = express.Replace("定额量", "(" + Parent.Amount.ToString() + ")");
                    express = express.Replace("清单数量", "(" + Parent.Amount.ToString() + ")"); 
                    if (express.Contains("组件量"))
                    {
                        if (null == CombinationParent)
                        {
                            // A component-amount placeholder needs CombinationParent; without it
                            // the method returns false before assigning Amount.
                            return false;
                        }
                        express = express.Replace("组件量", "(" + CombinationParent.Amount.ToString() + ")");
                    }
                }
                else
                {
                    // A formula without variables is evaluated as written.
                    express = Formula;
                }

                cal.Calculate(express, ref val, NetCalculator.KgCalcStyleEnum.eFullCalculate);
                // Amount takes whatever val holds after the full evaluation, converted to decimal.
                Amount = CommonFunctions.ToDecimal(val);
            }
            else
            {
                Amount = 0;
            }

            // Children are recalculated after this Amount is set, so their parent-amount
            // placeholders see the new value.
            foreach (QuantityBaseEntity child in Children)
            {
                child.CalcAmount();
            }

            return true;
        }

        public string GetMaterialRuleValue()
        {
            // Concatenates the fields with no separator, and decimals and bools go through default
            // ToString. Amount and the fee totals are not included, so items that differ only in
            // those give the same text.
            string text = Provider + IsTax + Code + Name + Specification + Unit
                          + MatMarketPrice + UllageRate + TransportType + Weight + IsCalculateCustodyFee + IsTranPort + IsSettlementLock
                          + PictureID;
            return text;
        }
        #endregion 公有方法
    }
}
