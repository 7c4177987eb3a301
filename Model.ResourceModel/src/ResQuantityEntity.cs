/*
 * Models a ration quantity item. Its labor, auxiliary material and machine unit fees are summed
 * from its entry list, raised by percentage surcharge entries, scaled by per-category rate
 * multipliers, and multiplied by Amount for the totals. Setting a rate sets NeedCalc, and every
 * fee getter except the main-material total runs Calc while that flag is set, so fees are derived
 * on read. Rations, rate items and entries load from and save to XML nodes. An abstract tree node
 * evaluates a formula into a rounded Amount and deep-clones its children, and a top-level subclass
 * passes amount calculation down to each child.
 */
using System;
using System.Collections.Generic;
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;
using static Base.BaseData.DefineEnum;
namespace Model.ResourceModel
{
    /// <summary>
    /// 定额
    /// </summary>
    public class ResRationQuantityEntity : ResQuantityBaseEntity
    {
        /// <summary>
        /// Original ration code. LoadXmlStorage falls back to Code when the saved value is null or
        /// empty, and SaveXmlStorage writes it back under its own attribute.
        /// </summary>
        public string RationCode = "";

        #region Rate
        /// <summary>
        /// 辅材系数
        /// </summary>
        public decimal StuffRate
        {
            get
            {
                // Reads round to 2 decimal places while the raw m_stuffRate is kept, and
                // CalcQuantity multiplies by this getter, so a stored 1.256 is applied as 1.26.
                return NumberExtend.RoundAs(m_stuffRate, 2);
            }
            set
            {
                // Setting NeedCalc makes the next read of a fee getter run Calc first, so a rate
                // change reaches the fees without an explicit calculation call.
                this.NeedCalc = true;
                m_stuffRate = value;
            }
        }
        /// <summary>
        /// Rate multipliers default to 1, which is also the value RationTag treats as not adjusted.
        /// </summary>
        private decimal m_stuffRate = 1;
        /// <summary>
        /// 定额系数
        /// </summary>
        public decimal RationRate
        {
            get
            {
                return NumberExtend.RoundAs(m_RationRate , 2);
            }
            set
            {
                this.NeedCalc = true;
                m_RationRate = value;
            }
        }
        private decimal m_RationRate = 1;
        /// <summary>
        /// 定额标记
        /// </summary>
        public string RationTag
        {
            get
            {
                // The getter brings the tag in line with the raw labor, stuff and machine rates on
                // every read. If any of them differs from 1, "调" is prepended once; if all three
                // equal 1, every "调" is removed and other marks such as "换" stay. It compares the
                // unrounded fields, so a rate of 1.001 counts as adjusted even though MachineRate
                // reads as 1.00.
                if (m_machineRate != 1 || m_stuffRate != 1 || m_laborRate != 1)
                {
                    // SetRationTag only prepends when the mark is absent, so repeated reads do not
                    // stack it.
                    SetRationTag("调");
                }
                else
                {
                    // Replace removes every occurrence of "调", not only the first.
                    if (m_rationTag.IndexOf("调") > -1)
                    {
                        m_rationTag = m_rationTag.Replace("调","");
                    }
                }                
                return m_rationTag;
            }
            set
            {
                // Writing goes through SetRationTag, so assigning anything other than "换" or "调"
                // clears the whole tag instead of storing that text.
                SetRationTag(value);
            }
        }
        /// <summary>
        /// Can hold combined marks such as "调换". LoadXmlStorage writes this field directly so that
        /// a saved combination is kept.
        /// </summary>
        private string m_rationTag = "";

        /// <summary>
        /// 机械系数
        /// </summary>
        public decimal MachineRate
        {
            get
            {
                return NumberExtend.RoundAs(m_machineRate, 2);
            }
            set
            {
                this.NeedCalc = true;
                m_machineRate = value;
            }
        }
        private decimal m_machineRate = 1;
        /// <summary>
        /// 人工系数
        /// </summary>
        public decimal LaborRate
        {
            get
            {
                return NumberExtend.RoundAs(m_laborRate, 2);
            }
            set
            {
                this.NeedCalc = true;
                m_laborRate = value;
            }
        }
        private decimal m_laborRate = 1;

        #endregion

        #region Money
        /// <summary>
        /// 定额单价
        /// </summary>
        public decimal RationFee
        {
            get
            {
                // Unit fee getters run Calc first when NeedCalc is set, then round to ScaleTotal.
                // The setters only store the value and leave NeedCalc alone, which lets
                // CalcQuantity assign results through them.
                if (NeedCalc)
                {
                    Calc();
                }
                return NumberExtend.RoundAs(m_rationFee, ResQuantityBaseEntity.ScaleTotal);
            }
            set
            {
                m_rationFee = value;
            }
        }
        private decimal m_rationFee = 0;
        /// <summary>
        /// 人工单价
        /// </summary>
        public decimal LaborFee
        {
            get
            {
                if (NeedCalc)
                {
                    Calc();
                }
                return NumberExtend.RoundAs(m_laborFee, ResQuantityBaseEntity.ScaleTotal);
            }
            set
            {
                m_laborFee = value;
            }
        }
        private decimal m_laborFee = 0;
        /// <summary>
        /// 辅材单价
        /// </summary>
        public decimal StuffFee
        {
            get
            {
                if (NeedCalc)
                {
                    Calc();
                }
                return NumberExtend.RoundAs(m_stuffFee, ResQuantityBaseEntity.ScaleTotal);
            }
            set
            {
                m_stuffFee = value;
            }
        }
        private decimal m_stuffFee = 0;
        /// <summary>
        /// 机械单价
        /// </summary>
        public decimal MachineFee
        {
            get
            {
                if (NeedCalc)
                {
                    Calc();
                }
                return NumberExtend.RoundAs(m_machineFee, ResQuantityBaseEntity.ScaleTotal);
            }
            set
            {
                m_machineFee = value;
            }
        }
        private decimal m_machineFee = 0;
        /// <summary>
        /// 定额总价
        /// </summary>
        public decimal TotalRationFee
        {
            get
            {
                if (NeedCalc)
                {
                    Calc();
                }
                // Totals round to TotalPriceDigit rather than ScaleTotal, so unit fees and total
                // fees can have different precision.
                return NumberExtend.RoundAs(m_totalRationFee, TotalPriceDigit);
            }
            set
            {
                m_totalRationFee = value;
            }
        }
        private decimal m_totalRationFee = 0;
        /// <summary>
        /// 人工总价
        /// </summary>
        public decimal TotalLaborFee
        {
            get
            {
                if (NeedCalc)
                {
                    Calc();
                }
                return NumberExtend.RoundAs(m_totalLaborFee, TotalPriceDigit);
            }
            set
            {
                m_totalLaborFee = value;
            }
        }
        private decimal m_totalLaborFee = 0;
        /// <summary>
        /// 机械总价
        /// </summary>
        public decimal TotalMachineFee
        {
            get
            {
                if (NeedCalc)
                {
                    Calc();
                }
                return NumberExtend.RoundAs(m_totalMachineFee, TotalPriceDigit);
            }
            set
            {
                m_totalMachineFee = value;
            }
        }
        private decimal m_totalMachineFee = 0;
        /// <summary>
        /// 辅材总价
        /// </summary>
        public decimal TotalStuffFee
        {
            get
            {
                if (NeedCalc)
                {
                    Calc();
                }
                return NumberExtend.RoundAs(m_totalStuffFee, TotalPriceDigit);
            }
            set
            {
                m_totalStuffFee = value;
            }
        }
        private decimal m_totalStuffFee = 0;
        /// <summary>
        /// 主材市场总价
        /// </summary>
        public decimal TotalMertialMarketFee
        {
            get
            {
                // Unlike the other fee getters, this one never runs Calc. It returns whatever
                // CalcQuantity last took from CalcChildrenQuantity, or whatever was assigned
                // directly.
                return NumberExtend.RoundAs(m_totalMertialMarketFee, TotalPriceDigit);
            }
            set
            {
                m_totalMertialMarketFee = value;
            }
        }
        private decimal m_totalMertialMarketFee = 0;

        #endregion
        /// <summary>
        /// Created with this ration as owner in the constructor. Clone builds a fresh list for the
        /// copy.
        /// </summary>
        private ResList<ResRationLsmQuantityEntity> m_lsmItems;
        /// <summary>
        /// 人材机列表
        /// </summary>
        public ResList<ResRationLsmQuantityEntity> LsmList
        {
            get { return m_lsmItems; }
            set { m_lsmItems = value; }
        }

        private ResList<RateItem> m_appendRateItems;
        /// <summary>
        /// 计算辅助费用
        /// </summary>
        public ResList<RateItem> AppendRateItemList
        {
            get { return m_appendRateItems; }
            set { m_appendRateItems = value; }
        }
        /// <summary>
        /// 地形调增
        /// </summary>
        public bool IsAdd = false;
        /// <summary>
        /// 构造为空的定额
        /// </summary>
        public ResRationQuantityEntity()
        {
            // Both lists are created here, so a new ration has non-null LsmList and
            // AppendRateItemList. Setting RationTag to "" goes through SetRationTag and leaves an
            // empty tag.
            this.LsmList = new ResList<ResRationLsmQuantityEntity>(this);
            this.AppendRateItemList = new ResList<RateItem>(this);
            this.RationTag = "";
        }
        #region 复制
        /// <summary>
        /// 复制定额子目对象
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // After CloneFields copies the fields, the copy gets its own lists owned by newEntity,
            // filled with copies of each entry and rate item. Adding or removing items on one
            // ration therefore leaves the other unchanged.
            ResRationQuantityEntity newEntity = this.CloneFields() as ResRationQuantityEntity;
            // 人材机列表
            newEntity.LsmList = new ResList<ResRationLsmQuantityEntity>(newEntity);
            foreach (ResRationLsmQuantityEntity item in LsmList)
            {
                // Entries are copied with MemberwiseClone, so each copied entry still shares its
                // LsmAssistMaterialList with the original.
                newEntity.LsmList.Add(item.Clone() as ResRationLsmQuantityEntity);
            }

            newEntity.AppendRateItemList = new ResList<RateItem>(newEntity);
            foreach (RateItem item in AppendRateItemList)
            {
                newEntity.AppendRateItemList.Add(item.Clone() as RateItem);
            }

            return newEntity;
        }
        #endregion

        /// <summary>
		/// 取得工程量类型
		/// </summary>
		/// <returns>工程量类型</returns>
        public override QuantityType GetQuantityType()
        {
            // Identifies this entity as a ration quantity to callers that branch on QuantityType.
            return QuantityType.RATION;
        }
        /// <summary>
        /// 计算定额费用
        /// </summary>
        protected override bool CalcQuantity()
        {
            // Only the three unit-fee accumulators are reset here. Every other value computed in
            // this method is overwritten through its setter further down.
            m_laborFee = 0;
            m_machineFee = 0;
            m_stuffFee = 0;

            // Per-category percentage surcharges, summed from entries whose Unit is "%", which
            // sets IsAddFee.
            decimal laborRate = 0, stuffRate = 0, machineRate = 0;
            foreach (ResRationLsmQuantityEntity ration in LsmList)
            {
                // Entries with IsCompute false are skipped. Entry types other than labor, machine,
                // stuff and mixture ratio reach the default case and add nothing.
                if (ration.IsCompute)
                {
                    switch (ration.LsmType)
                    {
                        case LsmType.LABOR:
                            {
                                // For an IsAddFee entry, price times consumption is a percentage
                                // added on top, not a cost. For example, Singleprice 5 and
                                // WasteCount 1 add 5 to laborRate.
                                if (ration.IsAddFee)
                                    laborRate += ration.Singleprice * ration.WasteCount;
                                else
                                    m_laborFee += ration.Singleprice * ration.WasteCount;
                            }
                            break;
                        case LsmType.MACHINE:
                            {
                                if (ration.IsAddFee)
                                    machineRate += ration.Singleprice * ration.WasteCount;
                                else
                                    m_machineFee += ration.Singleprice * ration.WasteCount;
                            }
                            break;
                        // Mixture-ratio entries are priced into the auxiliary material fee
                        // together with ordinary materials.
                        case LsmType.STURFF:
                        case LsmType.MIXTURERATIO:
                            {
                                if (ration.IsAddFee)
                                    stuffRate += ration.Singleprice * ration.WasteCount;
                                else
                                    m_stuffFee += ration.Singleprice * ration.WasteCount;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            // Surcharges are applied to the base sums before the rate multipliers. For example, a
            // labor base of 20 with laborRate 5 becomes 20 + 20 * 5 / 100 = 21, and LaborRate 1.5
            // then makes it 31.5.
            m_stuffFee += m_stuffFee * stuffRate / 100;
            m_laborFee += m_laborFee * laborRate / 100;
            m_machineFee += m_machineFee * machineRate / 100;


            m_laborFee *= LaborRate;
            m_machineFee *= MachineRate;
            m_stuffFee *= StuffRate;
            // RationFee is the sum of the three getters, each already rounded to ScaleTotal, so it
            // can differ slightly from the sum of the raw fields.
            RationFee = LaborFee + StuffFee + MachineFee;
            // Totals multiply the rounded unit fees by Amount. For example, LaborFee 31.5 with
            // Amount 3 gives TotalLaborFee 94.5, which is rounded to TotalPriceDigit on read.
            TotalLaborFee = LaborFee * Amount;
            TotalStuffFee = StuffFee * Amount;
            TotalMachineFee = MachineFee * Amount;
            TotalRationFee = RationFee*Amount;

            // The main-material market total comes from the child quantities, not from the entry
            // list.
            CalcResult result = CalcChildrenQuantity();
            TotalMertialMarketFee = result.TotalMertialMarketFee;
            return true;
        }

        /// <summary>
        /// 根据Xml结点加载
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // The attribute names read here must match those written in SaveXmlStorage for a save
            // and load to round-trip.
            this.Code = node.GetAttribute("编号");
            this.RationCode = node.GetAttribute("原编号");
            if (this.RationCode == null || this.RationCode.Length == 0)
            {
                this.RationCode = this.Code;
            }
            // A flag whose attribute is empty keeps its current value instead of being parsed, so
            // nodes without the attribute leave the defaults in place.
            if (node.GetAttribute("是否除单位") != "")
            {
                this.DevUnit = StringExtend.ToBool(node.GetAttribute("是否除单位"));
            }
            // Assigned to the field directly, bypassing SetRationTag, so a saved combined tag such
            // as "调换" is kept as written instead of being cleared.
            this.m_rationTag = node.GetAttribute("定额标识");
            this.Name = node.GetAttribute("名称");
            this.FormulaForSave = node.GetAttribute("计算公式");
            this.Unit = node.GetAttribute("单位");
            this.Amount = StringExtend.ToDecimal(node.GetAttribute("工程量"));
            if (node.GetAttribute("是否乘上级数量") != "")
            {
                //是否乘上级数量
                this.UseParentAmount = StringExtend.ToBool(node.GetAttribute("是否乘上级数量"));
            }
            this.BelongCatalog = node.GetAttribute("所属项目划分");
            // The fees are stored through setters that do not set NeedCalc, but the rate setters
            // that follow do set it. The next fee read therefore runs Calc and can replace these
            // stored values.
            this.LaborFee = StringExtend.ToDecimal(node.GetAttribute("人工费"));
            this.StuffFee = StringExtend.ToDecimal(node.GetAttribute("辅材费"));
            this.MachineFee = StringExtend.ToDecimal(node.GetAttribute("机械费"));
            this.RationFee = StringExtend.ToDecimal(node.GetAttribute("定额费"));
            this.LaborRate = StringExtend.ToDecimal(node.GetAttribute("人工系数"));
            this.StuffRate = StringExtend.ToDecimal(node.GetAttribute("辅材系数"));
            this.MachineRate = StringExtend.ToDecimal(node.GetAttribute("机械系数"));
            this.IsAdd = StringExtend.ToBool(node.GetAttribute("是否地形调增"));
            // Child entries and rate items are appended to the existing lists, not loaded into
            // cleared ones, so a ration that already holds items keeps them.
            XmlNodeExtend rateNode = node.GetFirstChildByName("APPEND_RATE");
            XmlNodeExtend lsmNode = node.GetFirstChildByName("LABOUR_STUFF_MACHINE");
            if (null != rateNode)
            {
                LoadAppendRateItems(rateNode);
            }
            if (null != lsmNode)
            {
                LoadLsmItems(lsmNode);
            }
            // The two list nodes above are read before the remaining children. The outcome of
            // loading those children becomes this method's result.
            return this.LoadChildrenXmlStorage(node);
        }

        /// <summary>
        /// 保存到Xml结点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Returns false without writing anything when no node is given.
            if (node == null)
            {
                return false;
            }
            else
            {
                node.Name = "RATION_ITEM";
                node.SetAttribute("是否除单位", this.DevUnit.ToString());
                // Read through the RationTag getter, which re-derives the "调" mark from the
                // current rates before it is saved.
                node.SetAttribute("定额标识", this.RationTag);
                node.SetAttribute("编号", this.Code);
                node.SetAttribute("原编号", this.RationCode);
                node.SetAttribute("名称", this.Name);
                node.SetAttribute("计算公式", this.FormulaForSave);
                node.SetAttribute("单位", this.Unit);
                node.SetAttribute("工程量", this.Amount.ToString());
                //是否乘上级数量
                node.SetAttribute("是否乘上级数量", this.UseParentAmount.ToString());

                node.SetAttribute("所属项目划分", this.BelongCatalog);
                // These fee getters can run Calc, so when NeedCalc is set the saved fees reflect
                // the current rates and entries.
                node.SetAttribute("人工费", LaborFee.ToString());
                node.SetAttribute("辅材费", StuffFee.ToString());
                node.SetAttribute("机械费", MachineFee.ToString());
                node.SetAttribute("定额费", RationFee.ToString());
                node.SetAttribute("人工系数", LaborRate.ToString());
                node.SetAttribute("辅材系数", StuffRate.ToString());
                node.SetAttribute("机械系数", MachineRate.ToString());
                node.SetAttribute("是否地形调增", this.IsAdd.ToString());
                // Both list nodes are always added, even when empty. The loaders return false on
                // an empty node and leave the lists untouched.
                XmlNodeExtend rateNode = new XmlNodeExtend();
                rateNode.Name = "APPEND_RATE";
                this.SaveAppendRateItems(rateNode);
                node.AddChild(rateNode);

                XmlNodeExtend lsmNode = new XmlNodeExtend();
                lsmNode.Name = "LABOUR_STUFF_MACHINE";
                this.SaveLsmItems(lsmNode);
                node.AddChild(lsmNode);

                return SaveChildrenXmlStorage(node);
            }
        }

        #region 定额标记值
        /// <summary>
        /// 设置定额标记值
        /// </summary>
        /// <param name="value"></param>
        private void SetRationTag(string value)
        {
                // "换" is appended and "调" prepended, each at most once, so a tag built through
                // this method reads "调换" when both are present. Any other value, including "",
                // resets the tag to empty.
                if (value.Equals("换"))
                {
                    if (!m_rationTag.Contains("换"))
                    {
                        m_rationTag += "换";
                    }
                }
                else if (value.Equals("调"))
                {
                    if (!m_rationTag.Contains("调"))
                    {
                        m_rationTag = "调" + m_rationTag ;
                    }
                }
                else
                {
                    m_rationTag =  "";
                }
            }
        #endregion

        #region 组装项目加载

        /// <summary>
        /// Returns false when the node has no children and leaves the list unchanged. Otherwise
        /// each child fills one RateItem, added in document order.
        /// </summary>
        private bool LoadAppendRateItems(XmlNodeExtend appendRateNode)
        {
            List<XmlNodeExtend> children = appendRateNode.GetChildren();
            if (children == null || children.Count <= 0)
            {
                return false;
            }

            RateItem item;
            foreach (XmlNodeExtend node in children)
            {
                item = new RateItem();
                item.Name = node.GetAttribute("名称");
                item.LaborRate = node.GetAttribute("人工系数").ToDecimal();
                item.StuffRate = node.GetAttribute("辅材系数").ToDecimal();
                item.MachineRate = node.GetAttribute("机械系数").ToDecimal();
                item.IsUsed = node.GetAttribute("是否启用").ToBool();
                AppendRateItemList.Add(item);
            }

            return true;
        }

        /// <summary>
        /// Writes one ITEM child per rate item, using the attribute names LoadAppendRateItems
        /// reads.
        /// </summary>
        private bool SaveAppendRateItems(XmlNodeExtend appendRateNode)
        {
            appendRateNode.Name = "APPEND_RATE";

            foreach (RateItem item in AppendRateItemList)
            {
                XmlNodeExtend node = new XmlNodeExtend();
                node.Name = "ITEM";
                node.SetAttribute("名称", item.Name);
                node.SetAttribute("人工系数", item.LaborRate.ToString());
                node.SetAttribute("辅材系数", item.StuffRate.ToString());
                node.SetAttribute("机械系数", item.MachineRate.ToString());
                node.SetAttribute("是否启用", item.IsUsed.ToString());
                appendRateNode.AddChild(node);
            }
            return true;
        }

        /// <summary>
        /// An entry whose LoadXmlStorage returns false, such as a node without attributes, is
        /// dropped instead of added.
        /// </summary>
        private bool LoadLsmItems(XmlNodeExtend lsmNode)
        {
            List<XmlNodeExtend> children = lsmNode.GetChildren();
            if (children == null || children.Count <= 0)
            {
                return false;
            }

            ResRationLsmQuantityEntity newLsm;
            foreach (XmlNodeExtend node in children)
            {
                newLsm = new ResRationLsmQuantityEntity();
                if (newLsm.LoadXmlStorage(node))
                {
                    LsmList.Add(newLsm);
                }
            }

            return true;
        }

        private bool SaveLsmItems(XmlNodeExtend lsmNode)
        {
            if (lsmNode == null)
            {
                return false;
            }
            lsmNode.Name = "LABOUR_STUFF_MACHINE";

            foreach (ResRationLsmQuantityEntity item in LsmList)
            {
                XmlNodeExtend node = new XmlNodeExtend();
                // An entry is added only when its own save succeeds. Entries keep their list order
                // in the saved node.
                if (item.SaveXmlStorage(node))
                {
                    lsmNode.AddChild(node);
                }
            }
            return true;
        }
        #endregion
    }
    #region Rate
    /// <summary>
    /// 计费辅助费用系数
    /// </summary>
    public class RateItem : ICloneable
    {
        #region 辅助费用系数
        /// <summary>
        /// 费用列表单元名称，确定唯一
        /// </summary>
        public string Name;
        /// <summary>
        /// 显示名称
        /// </summary>
        public string ShowName
        {
            // Builds a label from Name followed by each non-zero coefficient. For example, Name
            // "A" with LaborRate 1.2, StuffRate 0 and MachineRate 0.5 gives "A( 人*1.2 机*0.5 )";
            // with all three at 0 the label is just Name.
            get
            {
                string sname = Name;
                if (LaborRate != 0 || StuffRate != 0 || MachineRate != 0)
                {
                    sname += "(";
                }
                if (LaborRate != 0)
                {
                    sname += " 人*" + LaborRate;
                }
                if (StuffRate != 0)
                {
                    sname += " 材*" + StuffRate;
                }
                if (MachineRate != 0)
                {
                    sname += " 机*" + MachineRate;
                }
                if (LaborRate != 0 || StuffRate != 0 || MachineRate != 0)
                {
                    sname += " )";
                }
                return sname;
            }
        }
        #endregion

        #region ICloneable 成员
        /// <summary>
        /// 浅复制
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Every field is a string, decimal or bool, so a field-by-field copy gives a rate item
            // whose values change independently of the original.
            return this.MemberwiseClone();
        }
        #endregion

        /// <summary>
        /// 人工系数
        /// </summary>
        public decimal LaborRate = 0;
        /// <summary>
        /// 辅材系数
        /// </summary>
        public decimal StuffRate = 0;
        /// <summary>
        /// 机械系数
        /// </summary>
        public decimal MachineRate = 0;
        /// <summary>
        /// 是否启用
        /// </summary>
        public bool IsUsed = false;
    }
    #endregion

    #region 人材机项目
    /// <summary>
    /// 人材机项目
    /// </summary>
    public class ResRationLsmQuantityEntity : DataTreeBase<ResRationLsm>, ICloneable
    {


        /// <summary>
        /// 是否可编辑
        /// </summary>
        private bool bEditable = true;
        /// <summary>
        /// 是否可编辑
        /// </summary>
        public bool Editable
        {
            get { return bEditable; }
            set { bEditable = value; }
        }


        /// <summary>
        /// 人材机单价
        /// </summary>
        private decimal m_sigleprice = 0;
        /// <summary>
        /// 浪费数量
        /// </summary>
        private decimal m_wasteCount = 0;

        private string m_unit;
        private string m_specType;
        private string m_labourStuffType;
        private string m_code;
        private string m_name;
        private bool m_isCompute;

        public string SpecType
        {
            get { return m_specType; }
            set { m_specType = value; }
        }
        public string LabourStuffType
        {
            get { return m_labourStuffType; }
            set { m_labourStuffType = value; }
        }
        /// <summary>
        /// 构成单价人材机类型
        /// </summary>
        public LsmType LsmType
        {
            get
            {
                // The first matching substring wins, checked in the order labor, material,
                // machine, mixture ratio. For example, "材料" gives STURFF, and a category
                // containing none of the four gives UNKNOW_TYPE, which CalcQuantity ignores.
                if (LabourStuffType.Contains("人工"))
                {
                    return LsmType.LABOR;
                }
                else if (LabourStuffType.Contains("材料"))
                {
                    return LsmType.STURFF;
                }
                else if (LabourStuffType.Contains("机械"))
                {
                    return LsmType.MACHINE;
                }
                else if (LabourStuffType.Contains("配合比"))
                {
                    return LsmType.MIXTURERATIO;
                }
                else
                {
                    return LsmType.UNKNOW_TYPE;
                }
            }
            set
            {
                // Any value other than LABOR, STURFF or MACHINE, including UNKNOW_TYPE, is stored as
                // "配合比", which reads back as MIXTURERATIO.
                LabourStuffType = value == LsmType.LABOR ? "人工" : (value == LsmType.STURFF ? "材料" : (value == LsmType.MACHINE ? "机械" : "配合比"));
            }
        }
        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        public string Unit
        {
            get
            {
                return m_unit;
            }
            set
            {
                // Setting the unit also sets IsAddFee: true exactly when the unit is "%", false
                // for any other non-null unit, and unchanged when the unit is null.
                if (value != null)
                {
                    IsAddFee = value.Equals("%");
                }
                m_unit = value;
            }
        }
        /// <summary>
        /// 计价人材机单价
        /// </summary>
        public decimal Singleprice
        {
            get
            {
                // Price reads round to SystemPathConfig.UnitDigit and consumption reads round to 4
                // places. CalcQuantity multiplies these rounded values.
                return NumberExtend.RoundAs(m_sigleprice, SystemPathConfig.UnitDigit);
            }
            set
            {
                m_sigleprice = value;
            }
        }
        /// <summary>
        /// 浪费数量
        /// </summary>
        public decimal WasteCount
        {
            get
            {
                return NumberExtend.RoundAs(m_wasteCount, 4);
            }
            set
            {
                m_wasteCount = value;
            }
        }

        public bool IsCompute
        {
            get { return m_isCompute; }
            set { m_isCompute = value; }
        }
        public string ComputeType
        {
            get
            {
                // Only the exact text "计价" maps to true. Any other string, including null, sets
                // IsCompute to false.
                return IsCompute ? "计价" : "未计价";
            }
            set
            {
                IsCompute = value == "计价";
            }
        }

        private List<ResLSMEntity> m_lsmList = new List<ResLSMEntity>();
        /// <summary>
        /// 人材机配合比
        /// </summary>
        public List<ResLSMEntity> LsmAssistMaterialList
        {
            get
            {
                return m_lsmList;
            }
            set
            {
                m_lsmList = value;
            }
        }

        /// <summary>
        /// 加载XML到人材机
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Returns false for a missing node or one without attributes, which tells LoadLsmItems
            // to skip it. Unit is assigned through its setter, so IsAddFee is derived from the
            // loaded unit.
            if (null == node || null == node.Attributes)
                return false;
            this.Code = node.GetAttribute("编号");
            this.Name = node.GetAttribute("名称");
            this.Unit = node.GetAttribute("单位");
            this.LabourStuffType = node.GetAttribute("类别");
            this.SpecType = node.GetAttribute("规格");
            this.Singleprice = CommonFunctions.ToDecimal(node.GetAttribute("价格"));
            this.WasteCount = node.GetAttribute("消耗量").ToDecimal();
            this.IsCompute = node.GetAttribute("是否计价").ToBool();
            return true;
        }

        /// <summary>
        /// 保存人材机到XML
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Writes the attribute names LoadXmlStorage reads. IsAddFee is not written because
            // loading re-derives it from Unit.
            if (null == node)
                return false;
            node.Name = "ITEM";
            node.SetAttribute("编号", this.Code);
            node.SetAttribute("名称", this.Name);
            node.SetAttribute("单位", this.Unit);
            node.SetAttribute("类别", this.LabourStuffType);
            node.SetAttribute("规格", this.SpecType);
            node.SetAttribute("价格", this.Singleprice.ToString());
            node.SetAttribute("消耗量", this.WasteCount.ToString());
            node.SetAttribute("是否计价", this.IsCompute.ToString());
            return true;
        }
        #region ICloneable 成员

        public object Clone()
        {
            // A field-by-field copy: m_lsmList is copied as a reference, so the copy and the
            // original share LsmAssistMaterialList.
            return this.MemberwiseClone();
        }
        /// <summary>
        /// 是否按百分比附加费用
        /// </summary>
        public bool IsAddFee = false;
        #endregion

    }
    #endregion

    #region 工程量计算的关系式
    /// <summary>
	/// 工程量计算的关系式
	/// </summary>
	public abstract class ResRelationQuantityBaseEntity : DataTreeBase<ResRelationQuantityBaseEntity>, ICloneable
    {
        /// <summary>
        /// 复制对象
        /// </summary>
        /// <returns></returns>
        public abstract object Clone();
        /// <summary>
        /// 工程量类型
        /// </summary>
        public Base.BaseData.DefineEnum.QuantityType TypeID = QuantityType.UNKNOW_TYPE;
        /// <summary>
		/// 是否记算为主材费
		/// </summary>
		public bool AddMaterialMount = true;
        /// <summary>
        /// 工程量编号
        /// </summary>
        public string Code = "";
        /// <summary>
        /// 计算公式
        /// </summary>
        private string m_formula = "1";
        /// <summary>
        /// 计算公式
        /// </summary>
        public string Formula
        {
            get
            {
                // Defaults to "1". CalcQuantityAmount evaluates this text to set Amount.
                return m_formula;
            }
            set
            {
                m_formula = value;
            }
        }
        /// <summary>
        /// 工程量名称
        /// </summary>
        public string Name = "";
        /// <summary>
        /// 计量单位
        /// </summary>
        public string Unit = "";
        /// <summary>
        /// 工程量
        /// </summary>
        private decimal m_amount;
        /// <summary>
        /// 工程量
        /// </summary>
        public decimal Amount
        {
            get
            {
                return m_amount;
            }
            set
            {
                // Rounded to 4 decimal places on write, so the stored value and the value read
                // back are the same rounded number; 2.5 is stored unchanged.
                m_amount = NumberExtend.RoundAs(value, 4);
            }
        }

        /// <summary>
        /// 主材市场费总价
        /// </summary>
        public decimal TotalMarketPrice = 0;

        /// <summary>
        /// 费用分摊项目
        /// </summary>
        public string CatalogName = "";
        /// <summary>
        /// 是否乘上级工程量
        /// </summary>
        public bool HasParentAmount = SystemPathConfig.IsAddParentAmount;
        /// <summary>
        /// 单位工程量子目
        /// </summary>
        public bool DevUnit = SystemPathConfig.IsDivideUnit;

        #region 复制计算器需要

        /// <summary>
        /// 复制自己
        /// </summary>
        protected ResRelationQuantityBaseEntity CloneFields()
        {
            // MemberwiseClone copies the Children and Parent references as well. Both are replaced
            // below, and a new StorageGuid gives the copy its own identity.
            ResRelationQuantityBaseEntity newEntity = this.MemberwiseClone() as ResRelationQuantityBaseEntity;
            try
            {
                newEntity.StorageGuid = GuidExtend.GenGuid();
                newEntity.Children = new DataList<ResRelationQuantityBaseEntity>();
                newEntity.Parent = null;
                // Each child is copied through its own Clone override and reparented to the copy.
                // For RelationQuantity that override is CloneFields again, so the whole subtree of
                // such nodes is copied.
                for (int i = 0; i < Children.Count; i++)
                {
                    ResRelationQuantityBaseEntity child = Children[i].Clone() as ResRelationQuantityBaseEntity;
                    child.Parent = newEntity;
                    newEntity.Children.Add(child);
                }
                return newEntity;
            }
            catch (Exception ex)
            {
                // On an exception the error is logged and the partly built copy is still returned,
                // possibly holding only some of the children.
                PopMessage.WriteLog(ex);
                return newEntity;
            }
        }
        #endregion


        /// <summary>
        /// 计算当前项的工程量
        /// </summary>
        /// <returns></returns>
        public bool CalcQuantityAmount()
        {
            double doubleAmount = 0;
            // The formula is evaluated as a double in QuantityExtend.KgCalcStyle and converted to
            // decimal. If Calculate fails, Amount keeps its previous value; the method returns
            // true either way.
            NetCalculator ce = new NetCalculator();
            if (ce.Calculate(this.Formula, ref doubleAmount, QuantityExtend.KgCalcStyle))
            {
                this.Amount = CommonFunctions.ToDecimal(doubleAmount);
            }
            return true;
        }
        /// <summary>
        /// 计算当前项下属的子节点的工程量
        /// </summary>
        /// <returns></returns>
        public abstract bool CalcAmount();

        /// <summary>
        /// 构造函数
        /// </summary>
        protected ResRelationQuantityBaseEntity()
        {
        }

    }
    #endregion

    #region 基础工程量
    /// <summary>
        /// 基本工程量
        /// </summary>
        public class RelationQuantity : ResRelationQuantityBaseEntity
        {
            #region ResQuantityBaseEntity 成员

            public RelationQuantity()
            {
                // Marks this node with the top quantity type.
                TypeID = Base.BaseData.DefineEnum.QuantityType.TOP;
            }

            /// <summary>
            /// 复制对象
            /// </summary>
            /// <returns></returns>
            public override object Clone()
            {
                // A copy gets a new StorageGuid, no parent, and recursively copied children.
                return CloneFields();
            }

            /// <summary>
            /// 当前工程量的子工程量归于当前工程量计算
            /// </summary>
            /// <returns></returns>
            public override bool CalcAmount()
            {
                // Does not evaluate its own Formula; it only calls CalcAmount on each direct
                // child, and each child's override decides what happens below it. It returns true
                // whatever the children return.
                foreach (ResRelationQuantityBaseEntity relation in Children)
                {
                    relation.CalcAmount();
                }

                return true;
            }
            #endregion
        }
    #endregion


}
