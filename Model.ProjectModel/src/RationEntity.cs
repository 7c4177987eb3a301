/*
 * Models one ration (quota) line of a project bill and a helper holding its step-extension
 * settings. RationEntity keeps per-unit labor, stuff and machine fees and their rates, and
 * recomputes them in Calculate from its LsmList items and project-level modifiers. It then
 * multiplies the per-unit figures by Amount into totals. Amount is evaluated in CalcAmount from
 * Formula, using the parent and combination amounts. The ration and its child quantities, append
 * rates and LSM items round-trip through XmlNodeExtend attributes and child nodes, and
 * RationStepEntity persists its own five attributes the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using Base.BaseData;
using Data.DataAccess;
using Base.BaseSetting;
using Model.ResourceModel;
using System.Data;

namespace Model.ProjectModel
{
    public class RationEntity : QuantityBaseEntity        
    {
        /// <summary>
        /// Rate fields pass through RoundAs with Project.GetModulsDigit(), so Project must be
        /// assigned before any rate is set, including during LoadXmlStorage.
        /// </summary>
        private decimal m_stuffRate;
        private decimal m_RationRate;
        private decimal m_machineRate;
        private decimal m_laborRate;
        /// <summary>
        /// Per-unit fee fields pass through RoundAs with UnitDigit in their setters.
        /// </summary>
        private decimal m_rationFee;
        private decimal m_laborFee;
        private decimal m_stuffFee;
        private decimal m_machineFee;

        /// <summary>
        /// Total fields are stored exactly as given; Calculate rounds them to TotalPriceDigit
        /// before assigning.
        /// </summary>
        private decimal m_totalRationFee;
        private decimal m_totalLaborFee;
        private decimal m_totalStuffFee;
        private decimal m_totalMachineFee;

        /// <summary>
        /// Split of the stuff fee by provider: A covers items whose Provider is the literal 甲供 and
        /// B covers all the others. Neither is written by SaveXmlStorage, so they hold values only
        /// after Calculate.
        /// </summary>
        private decimal stuffFeeA;
        private decimal stuffFeeB;
        private decimal totalStuffFeeA;
        private decimal totalStuffFeeB;

        private bool isAdd = false;
        private string lsmRateDescription = "";

        private string m_rationCode = "";
        /// <summary>
        /// LSM items owned by this ration; each item's RationParent points back here, and Clone and
        /// LoadXmlStorage keep that link.
        /// </summary>
        private List<LSMEntity> m_lsmList = new List<LSMEntity>();
        private string m_rationTag = "";
        private DefineEnum.StatisticsType m_statType = DefineEnum.StatisticsType.UNKNOW_TYPE;
        /// <summary>
        /// Append-rate entries loaded from and saved to the APPEND_RATE child node.
        /// </summary>
        private List<RationAppendRateEntity> m_appendRateList = new List<RationAppendRateEntity>();

        public String RationCode
        {
            get
            {
                return m_rationCode;
            }
            set
            {
                m_rationCode = value;
            }
        }
        public decimal StuffRate
        {
            get
            {
                return m_stuffRate;
            }
            set
            {
                m_stuffRate = value.RoundAs(this.Project.GetModulsDigit());
            }
        }
        public decimal RationRate
        {
            get
            {
                return m_RationRate;
            }
            set
            {
                m_RationRate = value.RoundAs(this.Project.GetModulsDigit());
            }
        }
        public decimal MachineRate
        {
            get
            {
                return m_machineRate;
            }
            set
            {
                m_machineRate = value.RoundAs(this.Project.GetModulsDigit());
            }
        }
        public decimal LaborRate
        {
            get
            {
                return m_laborRate;
            }
            set
            {
                m_laborRate = value.RoundAs(this.Project.GetModulsDigit());
            }
        }
        public decimal RationFee
        {
            get
            {
                return m_rationFee;
            }
            set
            {
                m_rationFee = value.RoundAs(this.UnitDigit);
            }
        }
        public decimal LaborFee
        {
            get
            {
                return m_laborFee;
            }
            set
            {
                m_laborFee = value.RoundAs(this.UnitDigit);
            }
        }
        public decimal StuffFee
        {
            get
            {
                return m_stuffFee;
            }
            set
            {
                m_stuffFee = value.RoundAs(this.UnitDigit);
            }
        }
        public decimal MachineFee
        {
            get
            {
                return m_machineFee;
            }
            set
            {
                m_machineFee = value.RoundAs(this.UnitDigit);
            }
        }

        /// <summary>
        /// 计算总定额基价
        /// </summary>
        public decimal TotalRationFee
        {
            get
            {
                return m_totalRationFee;
            }
            set
            {
                m_totalRationFee = value;

            }
        }
        /// <summary>
        /// 计算总人工费金额
        /// </summary>
        public decimal TotalLaborFee
        {
            get
            {
                return m_totalLaborFee;
            }
            set
            {
                m_totalLaborFee = value;
            }
        }
        /// <summary>
        /// 计算总辅材费金额
        /// </summary>
        public decimal TotalStuffFee
        {
            get
            {
                return m_totalStuffFee;
            }
            set
            {
                m_totalStuffFee = value;
            }
        }

        public decimal StuffFeeA
        {
            get { return stuffFeeA; }
            set { stuffFeeA = value; }
        }

        public decimal StuffFeeB
        {
            get { return stuffFeeB; }
            set { stuffFeeB = value; }
        }

        public decimal TotalStuffFeeA
        {
            get { return totalStuffFeeA; }
            set { totalStuffFeeA = value; }
        }

        public decimal TotalStuffFeeB
        {
            get { return totalStuffFeeB; }
            set { totalStuffFeeB = value; }
        }

        /// <summary>
        /// 计算总机械费金额
        /// </summary>
        public decimal TotalMachineFee
        {
            get
            {
                return m_totalMachineFee;
            }
            set
            {
                m_totalMachineFee = value;
            }
        }

        /// <summary>
        /// 人工辅材机械列表
        /// </summary>
        public List<LSMEntity> LsmList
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

        public bool IsAdd
        {
            get { return isAdd; }
            set { isAdd = value; }
        }

        public string RationTag
        {
            get
            {
                return m_rationTag;
            }
            set
            {
                m_rationTag = value;
            }
        }

        public DefineEnum.StatisticsType StatType
        {
            get
            {
                return m_statType;
            }
            set
            {
                m_statType = value;
            }
        }

        public string LsmRateDescription
        {
            get { return lsmRateDescription; }
            set { lsmRateDescription = value; }
        }


        private RationStepEntity m_StepEntity;      
        public RationStepEntity StepEntity
        {
            get { return m_StepEntity; }
            set { m_StepEntity = value; }
        }

        public List<RationAppendRateEntity> AppendRate
        {
            get
            {
                return m_appendRateList;
            }
            set
            {
                m_appendRateList = value;
            }
        }
        /// <summary>
        /// Marks the entity as a ration so code that dispatches on TypeID treats it as one.
        /// </summary>
        public RationEntity()
        {
            TypeID = DefineEnum.QuantityType.RATION;
        }
        

        /// <summary>
        /// Copies the plain fields through CloneFields, then deep-copies each LSM item and repoints
        /// its RationParent at the clone, so the copy's items never refer back to this instance.
        /// Any exception during the item copy is logged, and the clone is returned holding only the
        /// items copied so far.
        /// </summary>
        public override object Clone()
        {
            RationEntity ret = CloneFields() as RationEntity;
            try
            {
                //人、材、机
                ret.LsmList = new List<LSMEntity>();
                for (int i = 0; i < m_lsmList.Count; i++)
                {
                    LSMEntity lsm = m_lsmList[i].Clone() as LSMEntity;
                    lsm.RationParent = ret;
                    ret.LsmList.Add(lsm);
                }
                return ret;
            }
            catch (Exception ex)
            {
                //错误日志
                Base.BaseSetting.PopMessage.WriteLog(ex);
                return ret;
            }

        }

        /// <summary>
        /// 重新计算单价及总价
        /// </summary>
        public override bool Calculate(ProjectEntity prj)
        {
            // Recalculates the whole subtree by delegating with isAll set to true.
            return Calculate(prj, true);
        }

      
        /// <summary>
        /// 重新计算单价及总价
        /// </summary>
        /// <param name="prj"></param>
        /// <param name="isAll"></param>
        public override bool Calculate(ProjectEntity prj, bool isAll)
        {
            // With isAll the children are recalculated first, recursively. This ration's own fees
            // below come only from LsmList, not from the children.
            if (isAll)
            {
                foreach (QuantityBaseEntity element in Children)
                {
                    element.Calculate(prj, isAll);
                }
            }
            // Project modifiers apply only when project base info exists, the ration is not IsAuto
            // and its Unit is not "%". Otherwise each modifier stays 1 and leaves the product
            // unchanged.
            decimal dtLaborRateModify = 1, dtStuffRateModify = 1, dtMachineRateModify = 1;
            if (prj != null && prj.BaseInfo != null && !IsAuto && Unit != "%")
            {
                dtLaborRateModify = prj.BaseInfo.LaborRateModify;
                dtStuffRateModify = prj.BaseInfo.StuffRateModify;
                dtMachineRateModify = prj.BaseInfo.MachineRateModify;
            }
            decimal dtStuffVatCoff = 1, dtMachineVatCoff = 1;
            // VAT coefficients are looked up by RationCode only when the project's VatAjust is
            // enabled. A missing entry keeps both coefficients at 1.
            if (prj != null && prj.BaseInfo != null && prj.BaseInfo.VatAjust != null && prj.BaseInfo.VatAjust.CalcEnable)
            {
                VatCoefficientEntity vc = prj.BaseInfo.VatAjust.GetVatItem(this.RationCode);
                if (vc != null)
                {
                    dtStuffVatCoff = vc.StuffCoeff;
                    dtMachineVatCoff = vc.MachineCoeff;
                }
            }
            // Each category sums Amount*MarketPrice over its calculated non-"%" items as a base,
            // and over its "%" items as a percent surcharge. Example: labor items 2×50 and 1×20
            // give base 120, and a "%" item 5×1 gives surcharge 5. With LaborRate 1.2 and modifier
            // 1 that is 1.2*120*1.05 = 151.2, rounded to UnitDigit.
            decimal dtLaborBasePrice = LsmList.Where(p => p.IsCalculated && p.LsmType == DefineEnum.LsmType.LABOR && p.Unit != "%").Sum(p => p.Amount * p.MarketPrice);
            decimal dtLaborBasePriceR = LsmList.Where(p => p.IsCalculated && p.LsmType == DefineEnum.LsmType.LABOR && p.Unit == "%").Sum(p => p.Amount * p.MarketPrice);
            LaborFee = (LaborRate * dtLaborBasePrice * (1 + dtLaborBasePriceR / 100) * dtLaborRateModify).RoundAs(this.UnitDigit);
            //辅材
            dtLaborBasePrice = LsmList.Where(p => p.IsCalculated && (p.LsmType == DefineEnum.LsmType.STURFF || p.LsmType == DefineEnum.LsmType.MIXTURERATIO) && p.Unit != "%").Sum(p => p.Amount * p.MarketPrice);
            dtLaborBasePriceR = LsmList.Where(p => p.IsCalculated && (p.LsmType == DefineEnum.LsmType.STURFF || p.LsmType == DefineEnum.LsmType.MIXTURERATIO) && p.Unit == "%").Sum(p => p.Amount * p.MarketPrice);
            StuffFee = (StuffRate * dtLaborBasePrice * (1 + dtLaborBasePriceR / 100) * dtStuffRateModify * dtStuffVatCoff).RoundAs(this.UnitDigit);

            // The A and B bases partition the non-"%" stuff items by Provider, and both reuse the
            // stuff "%" surcharge computed above. Before rounding, StuffFeeA + StuffFeeB therefore
            // equals the unrounded StuffFee, and after separate rounding they may differ from it
            // in the last digit.
            dtLaborBasePrice = LsmList.Where(p => p.IsCalculated && (p.LsmType == DefineEnum.LsmType.STURFF || p.LsmType == DefineEnum.LsmType.MIXTURERATIO) && p.Unit != "%" && p.Provider == "甲供").Sum(p => p.Amount * p.MarketPrice);
            StuffFeeA = (StuffRate * dtLaborBasePrice * (1 + dtLaborBasePriceR / 100) * dtStuffRateModify * dtStuffVatCoff).RoundAs(this.UnitDigit);

            dtLaborBasePrice = LsmList.Where(p => p.IsCalculated && (p.LsmType == DefineEnum.LsmType.STURFF || p.LsmType == DefineEnum.LsmType.MIXTURERATIO) && p.Unit != "%" && p.Provider != "甲供").Sum(p => p.Amount * p.MarketPrice);
            StuffFeeB = (StuffRate * dtLaborBasePrice * (1 + dtLaborBasePriceR / 100) * dtStuffRateModify * dtStuffVatCoff).RoundAs(this.UnitDigit);

            //机械
            dtLaborBasePrice = LsmList.Where(p => p.IsCalculated && p.LsmType == DefineEnum.LsmType.MACHINE && p.Unit != "%").Sum(p => p.Amount * p.MarketPrice);
            dtLaborBasePriceR = LsmList.Where(p => p.IsCalculated && p.LsmType == DefineEnum.LsmType.MACHINE && p.Unit == "%").Sum(p => p.Amount * p.MarketPrice);
            MachineFee = (MachineRate * dtLaborBasePrice * (1 + dtLaborBasePriceR / 100) * dtMachineRateModify * dtMachineVatCoff).RoundAs(this.UnitDigit);
            //定额
            RationFee = LaborFee + StuffFee + MachineFee;

            // Totals multiply each rounded per-unit fee by Amount and round to TotalPriceDigit.
            // With LaborFee 151.2 and Amount 3, TotalLaborFee is 453.6.
            int tdigit = TotalPriceDigit;
            TotalLaborFee = (LaborFee * Amount).RoundAs(tdigit);
            TotalStuffFee = (StuffFee * Amount).RoundAs(tdigit);
            TotalMachineFee = (MachineFee * Amount).RoundAs(tdigit);
            TotalRationFee = (RationFee * this.Amount).RoundAs(tdigit);
            TotalStuffFeeA = (StuffFeeA * this.Amount).RoundAs(tdigit);
            TotalStuffFeeB = (StuffFeeB * this.Amount).RoundAs(tdigit);

            return true;
        }


        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Fails only on a missing node or missing attributes. Every other absent attribute is
            // read through the conversion helpers.
            if (null == node || null == node.Attributes) return false; // Xml储存格式不合法
            LoadCommonData(node);
            // TypeID is set again after LoadCommonData, so it ends as RATION regardless of what
            // the common loading did.
            TypeID = DefineEnum.QuantityType.RATION;
            Code = node.GetAttribute("编号");
            Name = node.GetAttribute("名称");
            Unit = node.GetAttribute("单位");
            Formula = node.GetAttribute("计算式");
            // The fee setters round each loaded value; the labor, stuff and machine totals are not
            // read back, so they stay zero until Calculate runs.
            Amount = node.GetAttribute("数量").ToString().ToDecimal();
            LaborFee = node.GetAttribute("人工费").ToDecimal();
            LaborRate = node.GetAttribute("人工系数").ToDecimal();
            MachineFee = node.GetAttribute("机械费").ToDecimal(); ;
            MachineRate = node.GetAttribute("机械系数").ToDecimal();
            StuffFee = node.GetAttribute("辅材费").ToDecimal();
            StuffRate = node.GetAttribute("辅材系数").ToDecimal();
            RationFee = node.GetAttribute("定额费").ToDecimal();
            TotalRationFee = node.GetAttribute("定额基价合计").ToDecimal();
            RationRate = node.GetAttribute("定额系数").ToDecimal();
            IsReadOnly = node.GetAttribute("只读").ToBool();
            IsAuto = node.GetAttribute("自定义").ToBool();
            ResourceBookInfo = node.GetAttribute("资源库名称");
            // CombinationID is read as a raw id, while SaveXmlStorage writes it from
            // CombinationParent.StorageGuid.
            CombinationID = node.GetAttribute("组合件ID").ToString();
            RationCode = node.GetAttribute("定额原始编号");
            CatalogName = node.GetAttribute("项目划分名称");
            IsAdd = node.GetAttribute("是否调增").ToBool();
            RationTag = node.GetAttribute("定额标记");
            StatType = (DefineEnum.StatisticsType)node.GetAttribute("统计类型").ToInt();
            Editable = node.GetAttribute("可编辑").ToBool();
            this.HasParentAmount = node.GetAttribute("是否乘上级数量").ToBool();
            this.IsDivideUnit = node.GetAttribute("是否除单位").ToBool();
            ListedAmount = node.GetAttribute("已列量").ToDecimal();
            IsSettlementLock = node.GetAttribute("是否结算").ToBool();
            IsRelation = node.GetAttribute("关联工程量").ToBool();
            //材料
            foreach (XmlNodeExtend nodeitem in node.GetChildrenByName("QUANTITY_ITEM"))
            {
                if (nodeitem.Attributes == null || nodeitem.Attributes.Count == 0) continue;
                QuantityBaseEntity quantity = null;
                if (nodeitem.GetAttribute("类别").Equals("主材"))
                {
                    quantity = QuantityFactory.GetInstance(DefineEnum.QuantityType.MATERIAL, Project) as MaterialEntity;
                }
                else
                {
                    quantity = QuantityFactory.GetInstance(DefineEnum.QuantityType.MIXTURERATIO, Project) as MixtureRatioEntity;
                }
                if (quantity != null && quantity.LoadXmlStorage(nodeitem))
                {
                    Children.Add(quantity);
                    quantity.Parent = this;
                }
            }
            //追加系数
            XmlNodeExtend nodeAppRate = node.GetFirstChildByName("APPEND_RATE");
            // Loaded append rates and LSM items are appended to the existing lists, which are not
            // cleared first, so loading into a populated entity adds to what is already there.
            if (nodeAppRate != null)
            {
                foreach (XmlNodeExtend nodeitem in nodeAppRate.GetChildren())
                {
                    XmlNodeExtend nd = nodeitem;
                    RationAppendRateEntity app = new RationAppendRateEntity();
                    if (app.LoadXmlStorage(nd))
                    {
                        m_appendRateList.Add(app);
                    }
                }
            }
            //---人工辅材机械
            XmlNodeExtend nodeLSM = node.GetFirstChildByName("LABOUR_STUFF_MACHINE");
            if (nodeLSM != null)
            {
                foreach (XmlNodeExtend nodeitem in nodeLSM.GetChildren())
                {
                    XmlNodeExtend nd = nodeitem;
                    LSMEntity lsm = new LSMEntity();
                    if (lsm.LoadXmlStorage(nd))
                    {
                        m_lsmList.Add(lsm);
                        // The back-link lets each LSM item reach the ration that owns it.
                        lsm.RationParent = this;
                    }
                }
            }
            return true;
        }
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node) return false;
            SaveComminData(node);
            node.SetAttribute("编号", Code);
            // The 类别 attribute is always written as 定额, which marks the node as a ration on save.
            node.SetAttribute("类别", "定额");
            node.SetAttribute("名称", Name);
            // The placeholder factors for component, bill, main-material and ration quantity are
            // stripped from the saved formula text.
            node.SetAttribute("计算式", Formula.Replace("*组件量", "").Replace("*清单数量", "").Replace("*主材量", "").Replace("*定额量", ""));
            node.SetAttribute("单位", Unit);
            node.SetAttribute("数量", Amount.ToString());
            node.SetAttribute("定额费", RationFee.ToString());
            node.SetAttribute("定额系数", RationRate.ToString());
            node.SetAttribute("人工费", LaborFee.ToString());
            node.SetAttribute("人工系数", LaborRate.ToString());
            node.SetAttribute("辅材费", StuffFee.ToString());
            node.SetAttribute("辅材系数", StuffRate.ToString());
            node.SetAttribute("机械费", MachineFee.ToString());
            node.SetAttribute("机械系数", MachineRate.ToString());
            node.SetAttribute("定额基价合计", TotalRationFee.ToString());
            node.SetAttribute("只读", IsReadOnly.ToString());
            node.SetAttribute("自定义", IsAuto.ToString());
            node.SetAttribute("资源库名称", ResourceBookInfo);
            // The combination id is written from the live CombinationParent link and is empty when
            // there is none.
            node.SetAttribute("组合件ID", CombinationParent == null ? "" : CombinationParent.StorageGuid);
            node.SetAttribute("定额原始编号", RationCode);
            node.SetAttribute("项目划分名称", CatalogName);
            node.SetAttribute("是否调增", IsAdd.ToString());
            node.SetAttribute("定额标记", RationTag);
            node.SetAttribute("统计类型", ((int)StatType).ToString());
            node.SetAttribute("可编辑", Editable.ToString());
            node.SetAttribute("是否乘上级数量", HasParentAmount.ToString());
            node.SetAttribute("是否除单位", IsDivideUnit.ToString());
            node.SetAttribute("已列量", ListedAmount.ToString());
            // The three category totals are written here but not read by LoadXmlStorage.
            node.SetAttribute("人工费合计", TotalLaborFee.ToString());
            node.SetAttribute("辅材费合计", TotalStuffFee.ToString());
            node.SetAttribute("机械费合计", TotalMachineFee.ToString());
            node.SetAttribute("是否结算", IsSettlementLock.ToString());
            node.SetAttribute("关联工程量", IsRelation.ToString());
            // A child whose save returns false is left out rather than failing the whole save.
            foreach (QuantityBaseEntity element in Children)
            {
                XmlNodeExtend matNode = new XmlNodeExtend();
                matNode.Name = "QUANTITY_ITEM";
                if (!element.SaveXmlStorage(matNode)) continue;
                node.AddChild(matNode);
            }
            // APPEND_RATE is attached to the parent before its items are filled, while
            // LABOUR_STUFF_MACHINE below is attached after. Each container is written only when
            // its list is non-empty, and items whose save fails are skipped.
            if (m_appendRateList.Count > 0)
            {
                XmlNodeExtend podNack = new XmlNodeExtend();
                podNack.Name = "APPEND_RATE";
                node.AddChild(podNack);
                foreach (RationAppendRateEntity app in m_appendRateList)
                {
                    XmlNodeExtend matNode = new XmlNodeExtend();
                    matNode.Name = "ITEM";
                    if (app.SaveXmlStorage(matNode))
                    {
                        podNack.AddChild(matNode);
                    }
                }
            }
            //---人、材、机
            if (m_lsmList.Count > 0)
            {
                XmlNodeExtend podNack = new XmlNodeExtend();
                podNack.Name = "LABOUR_STUFF_MACHINE";
                foreach (LSMEntity lsm in m_lsmList)
                {
                    XmlNodeExtend matNode = new XmlNodeExtend();
                    matNode.Name = "ITEM";
                    if (lsm.SaveXmlStorage(matNode))
                    {
                        podNack.AddChild(matNode);
                    }
                }
                node.AddChild(podNack);
            }
            return true;
        }
        /// <summary>
        /// Evaluates Formula into Amount and then recalculates the children's amounts. When
        /// IsMultiplyParentZero holds, Amount is forced to 0 and the formula is not evaluated.
        /// </summary>
        public override bool CalcAmount()
        {
            if (!IsMultiplyParentZero())
            {
                double result = 0;
                String strExpression = "";
                NetCalculator cal = new NetCalculator();
                // The first pass only analyses the formula. A nonzero variable count means the
                // placeholders must be substituted before the full evaluation.
                bool bok = cal.Calculate(this.Formula, ref result, NetCalculator.KgCalcStyleEnum.eAnalyseFormula);
                if (cal.GetVariableCount() > 0)
                {
                    // Substitution needs the parent's amount. Without a parent, or without a
                    // combination parent when 组件量 appears, the method returns false before the
                    // children are touched.
                    if (this.Parent == null) return false;
                    // 单位 is replaced by the numeric value of Unit, and 清单数量 by the parent amount
                    // in parentheses. For example, 清单数量*2 with a parent amount of 3 becomes (3)*2,
                    // which evaluates to 6.
                    strExpression = Formula.Replace("单位", CommonFunctions.ToDecimal(CommonFunctions.Val(Unit)).ToString());
                    strExpression = strExpression.Replace("清单数量", "(" + this.Parent.Amount.ToString() + ")");
                    if (strExpression.Contains("组件量"))
                    {
                        if (this.CombinationParent == null) return false;
                        strExpression = strExpression.Replace("组件量", "(" + this.CombinationParent.Amount.ToString() + ")");
                    }
                }
                else
                {
                    strExpression = Formula;
                }
                // The full evaluation's result is converted to decimal and becomes Amount.
                cal.Calculate(strExpression, ref result, NetCalculator.KgCalcStyleEnum.eFullCalculate);
                Amount = CommonFunctions.ToDecimal(result);
            }
            else
            {
                Amount = 0;
            }
            // The children are recalculated after this ration's Amount is set, so any formula of
            // theirs that refers to this amount sees the new value.
            foreach (QuantityBaseEntity element in Children)
            {
                element.CalcAmount();
            }
            return true;
        }
    }

    /// <summary>
    /// 定额扩展步距
    /// </summary>
    public class RationStepEntity : XmlStorageBase
    {
        private string m_remark = "";
        /// <summary>
        /// Radix, RalatRation and RationMultiplicat are stored exactly as read and written, with no
        /// rounding or checks.
        /// </summary>
        private decimal m_radix = 0;
        private string m_ralatRation = "";
        private decimal m_rationMultiplicat = 0;
        private bool isReduce = false;

        public string Remark
        {
            get
            {
                return m_remark;
            }
            set
            {
                m_remark = value;
            }
        }

        public decimal Radix
        {
            get
            {
                return m_radix;
            }
            set
            {
                m_radix = value;
            }
        }
        /// <summary>
        /// 相关联定额编号
        /// </summary>
        public string RalatRation
        {
            get
            {
                return m_ralatRation;
            }
            set
            {
                m_ralatRation = value;
            }
        }
        /// <summary>
        /// 定额倍率
        /// </summary>
        public decimal RationMultiplicat
        {
            get
            {
                return m_rationMultiplicat;
            }
            set
            {
                m_rationMultiplicat = value;
            }
        }
        /// <summary>
        /// 是否可减
        /// </summary>
        public bool IsReduce
        {
            get { return isReduce; }
            set { isReduce = value; }
        }
        public RationStepEntity()
        {
        }
        /// <summary>
        /// Needs only a non-null node, unlike SaveXmlStorage, which also requires attributes.
        /// Missing attributes go through the conversion helpers.
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (null == node) return false; // Xml储存格式不合法
            m_remark = node.GetAttribute("注释");
            m_radix = node.GetAttribute("基数").ToDecimal();
            m_ralatRation = node.GetAttribute("关联定额").ToString();
            m_rationMultiplicat = node.GetAttribute("定额倍率").ToDecimal();
            // The comparison ignores case, so the True written by bool.ToString in SaveXmlStorage
            // reads back as true, and any other text reads as false.
            IsReduce = node.GetAttribute("是否可减").ToLower() == "true";
            return true;
        }
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Fails on a missing node or missing attributes; otherwise it writes all five
            // attributes and reports success.
            if (null == node || null == node.Attributes) return false; // Xml储存格式不合法
            node.SetAttribute("注释", m_remark);
            node.SetAttribute("基数", m_radix.ToString());
            node.SetAttribute("关联定额", m_ralatRation);
            node.SetAttribute("定额倍率", m_rationMultiplicat.ToString());
            node.SetAttribute("是否可减", IsReduce.ToString());
            return true;
        }
    }
}
