/*
 * Models one quantity node in a tree of standard-design resources (bills, rations, materials,
 * equipment, mixture ratios, single fees) and turns its formula into a numeric amount. The bare
 * formula lives in m_formula, and three views are built from it: a display form with Chinese
 * labels, a save form that may end in "/单位", and a calculation form that may divide by the unit
 * and multiply by the parent's amount. Changes to the formula, unit, parent-amount use or tree
 * shape set NeedCalc, which climbs to non-combination ancestors, and SetNeedCalc also walks down
 * to children that use this amount; Amount then recalculates lazily. The library manager and
 * standard-design parent are inherited from ancestors when not set, a static factory builds
 * subclasses from XML element names, and cloning copies the whole subtree with fresh GUIDs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.BaseSetting;
using Data.DataAccess;

namespace Model.ResourceModel
{
    /// <summary>
    /// 这是平台中所有引用的基础变量，这个类是变量的抽象
    /// FormulaForSave:保存时的公式
    /// FormulaForCalc:计算时的公式
    /// </summary>
    public class ResQuantityBaseEntity : DataTreeBase<ResQuantityBaseEntity>, System.ICloneable
    {
        /// <summary>
        /// Characters that ContionOperator treats as arithmetic operators; any one of them found in
        /// a formula makes it return true.
        /// </summary>
        public const string FORMULA_OPERATOR = "+-*/^";

        /// <summary>
        /// When null, the LibManager getter falls back to the parent's manager, or caches the
        /// standard-design parent's manager for a parentless combination node.
        /// </summary>
        private StandardDesignLibManager m_libManager;
        public ResStandardDesignEntity m_standarDesignParent;
        private string ptorageGUID;
        private ModelProfessionalType _ProfessionlaType;
        private LibBaseInfoEntity m_TypicalBaseInfo;
        /// <summary>
        /// Each node has its own calculator; CloneFields replaces it because MemberwiseClone would
        /// otherwise leave the clone holding the source's reference.
        /// </summary>
        private NetCalculator NetCalc = new NetCalculator();
        private bool m_isChoice = true;
        public string OrderID = "";
        public string Name = "";
        public string Code = "";
        public bool Editable = false;
        /// <summary>
        /// Bare formula with no "/单位" and no parent-amount label. Empty means no formula, so
        /// FormulaForCalc returns null, while SetFormula stores "0" for empty input.
        /// </summary>
        protected string m_formula = "";
        /// <summary>
        /// Reusable buffers; each getter clears its buffer before building, so every call returns a
        /// freshly built string.
        /// </summary>
        private StringBuilder ForShow = new StringBuilder(1024);
        private StringBuilder ForCalc = new StringBuilder(1024);
        private StringBuilder ForSave = new StringBuilder(1024);
        /// <summary>
        /// Defaults to true, so by default the calculated amount is multiplied by the parent's
        /// Amount.
        /// </summary>
        private bool m_useParentAmount = true;
        private decimal m_amount = 0;
        private bool m_devUnit = false;
        private string m_unit = "";
        private string m_belongCatalog = "";
        private string m_tenderlevel = "";
        /// <summary>
        /// Dirty flag; while it is true, reading Amount on a non-combination node runs Calc first.
        /// </summary>
        public bool m_needCalc = false;

        /// <summary>
        /// 初始化变量
        /// </summary>
        public ResQuantityBaseEntity()
        {
            this.Expanded = false;
        }

        /// <summary>
        /// 对应保存到u_item_qunatity表的StorageGuid
        /// </summary>
        public string PStorageGuid { get { return this.ptorageGUID; } set { this.ptorageGUID = value; } }

        /// <summary>
        /// Hides the base Children so that every read first gives LoadChildrenAsyn a chance to fill
        /// the children on demand; the base hook does nothing.
        /// </summary>
        new public DataList<ResQuantityBaseEntity> Children
        {
            get
            {
                // Runs on every access, including the recursive walks in SetIsChoice, CalcAll and
                // CloneFields.
                LoadChildrenAsyn();
                return base.Children;
            }
            set
            {
                base.Children = value;
            }
        }

        /// <summary>
        /// Hook for subclasses that load children lazily; it is called before each read of
        /// Children.
        /// </summary>
        public virtual void LoadChildrenAsyn()
        {
        }

        /// <summary>
        /// 代表是否已经应用
        /// </summary>
        public bool IsChoice
        {
            get
            {
                return m_isChoice;
            }
            set
            {
                m_isChoice = value;
                // Choosing a node also marks its ancestors chosen; clearing the choice touches
                // only this node and its descendants.
                if (m_isChoice)
                {
                    SetParentIsChoice();
                }
                SetIsChoice(value);
            }
        }

        /// <summary>
        /// Walks upward and stops below the first combination-type parent, so that parent and
        /// everything above it keep their own flag.
        /// </summary>
        private void SetParentIsChoice()
        {
            if (Parent == null) { return; }
            if (Parent.GetQuantityType() == QuantityType.COMBINATION) { return; }
            // Writes the field directly rather than the IsChoice setter, so the parent's other
            // children are not pushed down to the new value.
            Parent.m_isChoice = true;
            Parent.SetParentIsChoice();
        }

        /// <summary>
        /// Recursive: gives every descendant the same flag, loading children through Children at
        /// each level.
        /// </summary>
        private void SetIsChoice(bool isChoice)
        {
            m_isChoice = isChoice;
            foreach (ResQuantityBaseEntity entity in this.Children)
            {
                entity.SetIsChoice(isChoice);
            }
        }

        #region 常量
        /// <summary>
        /// 小数点位数
        /// </summary>
        protected static int ScaleUnit
        {
            // Amount is rounded to this many decimal places when read.
            get
            {
                return 4;
            }
        }
        /// <summary>
        /// 总价钱小数点后保留的位数
        /// </summary>
        protected static int ScaleTotal
        {
            get
            {
                // Read from configuration on each access, not cached.
                return SystemPathConfig.UnitDigit;
            }
        }

        /// <summary>
        /// 合价小数点后保存的位数
        /// </summary>
        public int TotalPriceDigit { get { return SystemPathConfig.TotalPriceDigit; } }

        #endregion

        #region 计算变量

        /// <summary>
        /// 编辑器中的值
        /// </summary>
        public string FormulaForEdit
        {
            get { return m_formula; }
        }

        /// <summary> 
        /// 保存时用的公式（存入数据库）
        /// 当公式需要除单位时，公式加上括号并在末尾加上"/单位"
        /// </summary>
        public string FormulaForSave
        {
            get
            {
                // Example: formula "2+3" with DevUnit set and unit "10" gives "(2+3)/单位"; with a
                // unit whose GetUnit value is "1", the plain "2+3" is saved.
                ForSave.Clear();
                ForSave = ForSave.Append(m_formula);
                if (UseUnit)
                {
                    ForSave.Insert(0, "(");
                    ForSave.Append(")");
                    ForSave.Append("/单位");
                }
                return ForSave.ToString();
            }
            set
            {
                // Reverses the getter's wrapping by cutting the first character and the last five,
                // assuming the "(...)/单位" shape: "(2+3)/单位" is 8 characters, and Substring(1, 3)
                // gives "2+3". No validation runs here, and DevUnit is not cleared when the suffix
                // is absent.
                if (value.EndsWith("/单位"))
                {
                    DevUnit = true;
                    m_formula = value.Substring(1, value.Length - 5);
                }
                else
                {
                    m_formula = value;
                }
                NeedCalc=true;
            }
        }



        /// <summary>
        /// 计算用的表达式，包含“上级数量+/单位”
        /// </summary>
        private string FormulaForCalc
        {
            get
            {
                // A null result makes Calc keep the previous m_amount.
                if (m_formula == "") return null;
                // With neither unit division nor the parent factor, the bare formula is used
                // without brackets.
                if (UseUnit || UseParentAmount) {
                    ForCalc.Clear();
                    ForCalc.Append("(").Append(m_formula).Append(")");
                }
                else return m_formula;
                // The formula is bracketed before the unit divisor and the parent amount are appended. For
                // formula "2+3", unit "10" and a parent amount of 4, the built text is "(2+3)/10*4".
                if (UseUnit)
                {
                    ForCalc.Append("/");
                    // GetUnit gives the numeric text of the unit, so a unit such as "10" is
                    // appended as "/10".
                    ForCalc.Append(GetUnit(Unit));
                }
                if (UseParentAmount)
                {
                    ForCalc.Append("*");
                    // Reading Parent.Amount may first run Calc on the parent if it is flagged, so
                    // the factor reflects the parent's current formula.
                    ForCalc.Append(Parent.Amount);
                }
                return ForCalc.ToString();
            }
        }



        /// <summary>
        ///面向用户显示的数值，可直接用于显示
        ///数量应根据父节点数量类型的不同而显示为不同的相应名称
        /// </summary>
        public string Formula
        {
            get
            {
                // Empty and "0" formulas are shown as they are, without unit or parent-amount
                // labels.
                if (m_formula == "" || m_formula.Equals("0")) return m_formula;
                if (!UseUnit && !UseParentAmount)
                {
                    return m_formula;
                }
                return FormatFomula();
            }
            set
            {
                // ClearFumula strips display labels and validates; on failure a message is shown
                // and the previous formula is kept.
                if (!ClearFumula(value))
                {
                    PopMessage.PopupMessage("表达式不合法");
                }
                // Runs even when the formula was rejected, so DevUnit always follows the
                // configuration after an assignment.
                this.DevUnit = SystemPathConfig.IsDivideUnit;
            }
        }


        #endregion
        
        /// <summary>
        /// 用于判断数据的大概类型
        /// </summary>
        public ModelProfessionalType ProfessinalType
        {
            get { return _ProfessionlaType; }
            set { _ProfessionlaType = value; }
        }

        /// <summary>
        /// 典型工程信息
        /// </summary>
        public LibBaseInfoEntity TypicalBaseInfo
        {
            get { return m_TypicalBaseInfo; }
            set { m_TypicalBaseInfo = value; }

        }

        public StandardDesignLibManager LibManager
        {
            get
            {
                // The parent's manager is returned without caching, so a node moved to another
                // parent follows its new ancestors; a parentless non-combination node with no
                // manager returns null.
                if (m_libManager == null)
                {
                    if (Parent != null)
                    {
                        return Parent.LibManager;
                    }else
                        if (GetQuantityType() == QuantityType.COMBINATION
                     && StandarDesignParent != null)
                        {
                            m_libManager = StandarDesignParent.LibManager;
                        }
                }
                return m_libManager;
            }
            set
            {
                m_libManager = value;
            }
        }

        public ResStandardDesignEntity StandarDesignParent
        {
            get
            {
                // Inherited from the nearest ancestor that has one set, without caching.
                if (m_standarDesignParent == null && Parent != null)
                {
                    return Parent.StandarDesignParent;
                }
                return m_standarDesignParent;
            }
            set
            {
                m_standarDesignParent = value;
            }
        }

        /// <summary>
        /// 是否乘以上级数量
        /// </summary>
        public bool UseParentAmount
        {
            get { return m_useParentAmount; }
            // Marks this node, its non-combination ancestors and the descendants that use parent
            // amounts as dirty; SetNeedCalc checks the children's flags, not this node's, so
            // storing the value afterwards does not change which nodes are marked.
            set
            {
                NeedCalc = true;
                SetNeedCalc();
                m_useParentAmount = value;
            }
        }
        /// <summary>
        /// 是以预估价表达式为准。
        /// </summary>
        public decimal Amount
        {
            get {
                // Combination nodes do not evaluate: a non-empty formula is converted straight to
                // decimal, and an empty one counts as 1.
                if (GetQuantityType() == QuantityType.COMBINATION)
                {
                    if (m_formula != null && m_formula != "")
                    {
                        return m_formula.ToDecimal();
                    }
                    else
                        return 1;

                }
                if(NeedCalc)
                {
                    Calc();
                }
                // Only the returned value is rounded to ScaleUnit (4) places; m_amount keeps full
                // precision for later use.
                return m_amount.RoundAs(ScaleUnit);
            }
            set
            {
                // Does not clear NeedCalc, so if a recalculation is pending the next read
                // overwrites the assigned value.
                m_amount = value;
            }
        }

        /// <summary>
        /// 公式中是否已经除单位
        /// </summary>
        public bool DevUnit
        {
            set { m_devUnit = value; }
            get { return m_devUnit; }
        }

        private bool UseUnit
        {
            // Division applies only when DevUnit is set and GetUnit is not "1"; a unit "10"
            // divides, while a unit read as 0 becomes "1" and does not.
            get { return m_devUnit && !GetUnit(m_unit).Equals("1"); }
        }

        /// <summary>
        /// 用户界面看到的计量单位
        /// </summary>
        public string Unit
        {
            get { return m_unit; }
            set
            {
                // Only a change in the numeric divisor marks the node dirty; different text that
                // yields the same GetUnit value leaves NeedCalc alone.
                if (!GetUnit(m_unit).Equals(GetUnit(value)))
                {
                    NeedCalc = true;
                }
                m_unit = value;

            }
        }

        /// <summary>
        /// 所属专业
        /// </summary>
        public string BelongCatalog
        {
            get
            {
                // Only a root node or a direct child of a combination node reports its catalog;
                // deeper nodes return "", which GetSpecialityType and GetCatalogTypeName treat as
                // blank.
                if (Parent == null)
                {
                    return m_belongCatalog;
                }
                else if (Parent.GetQuantityType() == QuantityType.COMBINATION)
                {
                    return m_belongCatalog;
                }
                return "";
            }
            set
            {
                m_belongCatalog = GetCorrectBelongCatalog(value);
            }
        }

        /// <summary>
        /// 所属档位
        /// </summary>
        public string Tenderlevel
        {
            get { return m_tenderlevel; }
            // The value must be non-null because it is trimmed before it is stored.
            set { m_tenderlevel = value.Trim(); }
        }

        /// <summary>
        /// 找到正确所属专业名称，否则不变
        /// </summary>
        /// <param name="strCatalogName"></param>
        /// <returns></returns>
        public string GetCorrectBelongCatalog(string strCatalogName)
        {
            // Parallel arrays: the name at each index in the source array is replaced by the name
            // at the same index in the target array.
            string[] divSourceCatalogArray = { "站内道路与地坪", "站内辅助设施",
                                               "变压站安装", "接电装置安装",
                                                 "调试与实验"};
            string[] divTargetCatalogArray = { "站区道路及地坪", "站区辅助设施",
                                                 "变压器安装", "接地装置安装",
                                                 "调试与试验"};


            // Substring replacement applied in array order, so a name containing several old
            // fragments has each of them corrected; a name with none is returned unchanged.
            for (int i = 0; i < divSourceCatalogArray.Length; i++)
            {
                strCatalogName = strCatalogName.Replace(divSourceCatalogArray[i], divTargetCatalogArray[i]);
            }
            return strCatalogName;
        }
        public bool NeedCalc
        {
            // Setting true climbs through ancestors until a combination-type parent; setting false
            // affects only this node.
            get { return m_needCalc; }
            set
            {
                m_needCalc = value;
                // Combination nodes are never flagged by their children because their Amount comes
                // from the formula text alone.
                if (m_needCalc)
                {
                    if (Parent != null &&
                        Parent.GetQuantityType() != QuantityType.COMBINATION)
                    {
                        Parent.NeedCalc = true;
                    }
                }
            }
        }
        #region DataTreeBase重写方法
        /// <summary>
        /// Add, delete, replace and move-right edits all mark this node and its non-combination
        /// ancestors for recalculation.
        /// </summary>
        protected override void BeforeAdd()
        {
            NeedCalc = true;
        }

        protected override void BeforeDelete()
        {
            NeedCalc = true;
        }

        protected override void BeforeReplace()
        {
            NeedCalc = true;
        }

        protected override void BeforeMoveRight()
        {
            NeedCalc = true;
        }
        #endregion
        /// <summary>
        /// Base nodes count as combinations; subclasses override this to pick their branch in
        /// Amount, NeedCalc, FormatFomula and CalcChildrenQuantity.
        /// </summary>
        public virtual QuantityType GetQuantityType()
        {
            return QuantityType.COMBINATION;
        }

        /// <summary>
        /// Hook that Calc and CalcAll run after the amount is updated; the base does nothing.
        /// </summary>
        protected virtual bool CalcQuantity()
        {
            return true;
        }

        /// <summary>
        /// 清除公式中的关联属性和/单位后设置公式
        /// </summary>
        public bool SetFullFormula(string formula)
        {
            return ClearFumula(formula);
        }


        /// <summary>
        /// 清除允许重写的除关联属性外的中文字符串
        /// </summary>
        /// <param name="formula"></param>
        /// <returns></returns>
        private bool ClearFumula(string formula)
        {
            // Only the first label in SuperFeatureList that is found gets stripped (all of its
            // occurrences); every "/单位" is removed. Example: display text "2+3/单位*清单数量" becomes
            // "2+3" before validation.
            int index = -1;
            string keyStr="";
            foreach (string key in SuperFeatureList)
            {
                index = formula.IndexOf(key);
                if (index != -1)
                {
                    keyStr = key;
                    break;
                }
            }
            // Brackets are left in place, so a save-form string "(2+3)/单位" is kept here as
            // "(2+3)".
            formula = formula.Replace("/单位", "");
            if (index != -1)
            {
                formula = formula.Replace(keyStr, "");

            }
            return SetFormula(formula);
        }

        /// <summary>
        /// Returns false and leaves m_formula unchanged when the formula cannot be parsed, still
        /// contains variables, or fails full evaluation.
        /// </summary>
        private bool SetFormula(string formula)
        {
            if (formula.Equals(""))
            {
                SetNeedCalc();
                m_formula = "0";
                return true;
            }
            double result = 0;
            // A first parse counts variables; a formula with any variable is rejected because the
            // amount must be a pure number.
            if (NetCalc.Calculate(formula) && NetCalc.GetVariableCount() == 0)
            {
                if (NetCalc.Calculate(formula, ref result, NetCalculator.KgCalcStyleEnum.eFullCalculate))
                {
                    // As in the empty-formula case, a new value also marks children that use this
                    // amount, so they recalculate against it.
                    SetNeedCalc();
                    m_formula = formula;
                    return true;
                }
            }
            return false;
        }


        private string FormatFomula()
        {
            // Builds the display form without brackets, e.g. "2+3/单位*定额量" when the parent is a
            // ration.
            ForShow.Clear();
            ForShow.Append(m_formula);
            if (UseUnit)
            {
                ForShow.Append("/单位");
            }
            if (UseParentAmount)
            {
                // The label names the parent's kind of quantity; types not listed fall back to
                // "*上级数量".
                switch (Parent.GetQuantityType())
                { 
                    case QuantityType.BILL:
                          ForShow.Append("*清单数量");
                        break;
                    case QuantityType.RATION:
                          ForShow.Append("*定额量");
                        break;
                    case QuantityType.MIXTURERATIO:
                          ForShow.Append("*主材量");
                        break;
                    case QuantityType.COMBINATION:
                        ForShow.Append("*组件量");
                        break;
                    default:
                        ForShow.Append("*上级数量");
                        break;
                }
            }
            return ForShow.ToString();
        }

        /// <summary>
        /// If evaluation fails, m_amount keeps its previous value, but NeedCalc is still cleared
        /// and CalcQuantity still runs.
        /// </summary>
        public bool Calc()
        {
            if (FormulaForCalc != null)
            {
                double result=0;
                // FormulaForCalc is rebuilt on this second read, so Parent.Amount is read again
                // here.
                if (NetCalc.Calculate(FormulaForCalc, ref result))
                {
                    m_amount = CommonFunctions.ToDecimal(result);
                }
            }
            // Clearing the flag does not propagate, so ancestors stay flagged until they
            // recalculate themselves.
            NeedCalc = false;
            CalcQuantity();
            return true;
        }

        public bool CalcAll()
        {
            // Unlike Calc, this uses FormulaUtil and overwrites m_amount unconditionally.
            m_amount = FormulaUtil.ComputeFormula(FormulaForCalc);
            foreach (ResQuantityBaseEntity entity in this.Children)
            {
                // Each child is unflagged before it recurses; because this node's own flag is
                // cleared only after the loop, a child reading Parent.Amount can trigger Calc on
                // this node if it is still flagged.
                entity.NeedCalc = false;
                entity.CalcAll();
            }
            NeedCalc = false;
            CalcQuantity();
            return true;
        }

        /// <summary>
        /// Marks this node (and, through NeedCalc, its non-combination ancestors) and recurses only
        /// into children that multiply by their parent's amount.
        /// </summary>
        private void SetNeedCalc()
        {
            NeedCalc = true;
            // Uses base.Children directly, so no lazy loading is triggered during marking.
            foreach (ResQuantityBaseEntity tmpentity in base.Children)
            {
                if (tmpentity.UseParentAmount)
                    tmpentity.SetNeedCalc();
            }
        }

        /// <summary>
        /// 本级自主计算
        /// </summary>
        /// <returns></returns>
        public CalcResult CalcChildrenQuantity()
        {
                // Sums fees over direct children only, by each child's quantity type.
                CalcResult rationResult = new CalcResult();
                foreach (ResQuantityBaseEntity tmpentity in this.Children)
                {
                    switch (tmpentity.GetQuantityType())
                    {
                        case QuantityType.EQUIPMENT:
                            ResEquipmentQuantityEntity equipment = tmpentity as ResEquipmentQuantityEntity;
                            rationResult.TotalEquipmentMarketFee += equipment.TotalMarketPrice;
                            break;
                        case QuantityType.MATERIAL:
                            ResMaterialQuantityEntity material = tmpentity as ResMaterialQuantityEntity;
                            rationResult.TotalMertialMarketFee += material.TotalMarketPrice;
                            break;
                        case QuantityType.RATION:
                            ResRationQuantityEntity ration = tmpentity as ResRationQuantityEntity;
                            rationResult.TotalLaborFee += ration.TotalLaborFee;
                            rationResult.TotalMachineFee += ration.TotalMachineFee;
                            rationResult.TotalStuffFee += ration.TotalStuffFee;
                            rationResult.TotalRationFee += ration.TotalRationFee;
                            rationResult.TotalMertialMarketFee += ration.TotalMertialMarketFee;
                            break;
                        case QuantityType.MIXTURERATIO:
                            ResMixtureQuantityEntity mixture = tmpentity as ResMixtureQuantityEntity;
                            rationResult.TotalMertialMarketFee += mixture.TotalMarketPrice;
                            break;
                        case QuantityType.SINGLEFEE:
                            ResSingleFeeQuantityEntity singlefee=tmpentity as ResSingleFeeQuantityEntity;
                            rationResult.TotalSingleFee += singlefee.TotalMarketPrice;
                            break;
                        default:
                            // An unrecognised child type marks the result as failed, but summing
                            // continues over the remaining children.
                            rationResult.IsSuccess = false;
                            break;
                    }
                }

                // Labor, machine and stuff fees are reported separately and are not added into
                // TotalFee.
                rationResult.TotalFee = rationResult.TotalRationFee +
                                            rationResult.TotalEquipmentMarketFee +
                                            rationResult.TotalMertialMarketFee +
                                            rationResult.TotalSingleFee;
                return rationResult;
        }

        /// <summary>
        /// Maps the XML element name to a subclass; an unknown name yields a plain base entity with
        /// IsSuccess set to false, which callers such as LoadChildrenXmlStorage then drop.
        /// </summary>
        public static ResQuantityBaseEntity GetQuantityFromXml(XmlNodeExtend node, ref bool IsSuccess, StandardDesignLibManager manager, ResStandardDesignEntity parent)
        {
            IsSuccess = true;
            ResQuantityBaseEntity quantity;

            if (0 == node.Name.CompareTo("BILL_ITEM"))
            {
                quantity = new ResStandardDesignBillEntity();
            }
            else if (0 == node.Name.CompareTo("RATION_ITEM"))
            {
                quantity = new ResRationQuantityEntity();
            }
            else if (0 == node.Name.CompareTo("METERIAL_ITEM"))
            {
                quantity = new ResMaterialQuantityEntity();
            }
            else if (0 == node.Name.CompareTo("EQUIPMENT_ITEM"))
            {
                quantity = new ResEquipmentQuantityEntity();
            }
            else if (0 == node.Name.CompareTo("MIXTURERATIO_ITEM"))
            {
                quantity = new ResMixtureQuantityEntity();
            }
            else if (0 == node.Name.CompareTo("SINGLEFEE_ITEM"))
            {
                quantity = new ResSingleFeeQuantityEntity();
            }
            else
            {
                IsSuccess = false;
                return new ResQuantityBaseEntity();
            }
            // Manager and standard-design parent are assigned before LoadXmlStorage runs, so they
            // are already in place during loading.
            quantity.LibManager = manager;
            quantity.StandarDesignParent = parent;
            IsSuccess = quantity.LoadXmlStorage(node);
            return quantity;
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <typeparam name="T1"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static List<T1> CloneList<T1>(List<T1> source) where T1 : class, System.ICloneable
        {
            // Builds a new list with each element's Clone result; an element whose clone is not a
            // T1 is added as null.
            List<T1> outdata = new List<T1>();
            foreach (T1 o in source)
            {
                T1 clonedata = o.Clone() as T1;
                outdata.Add(clonedata);
            }
            return outdata;
        }

        protected bool LoadChildrenXmlStorage(XmlNodeExtend node)
        {
            // Each child is loaded with this node's resolved LibManager and StandarDesignParent.
            bool IsSuccess = false;
            foreach (XmlNodeExtend childnode in node.GetChildren())
            {
                IsSuccess = false;

                // Children that fail to load are skipped silently.
                ResQuantityBaseEntity quantity = GetQuantityFromXml(childnode, ref IsSuccess, LibManager, StandarDesignParent);
                if (IsSuccess)
                {
                    base.AddChild(quantity, -1);
                }
            }
            // Returns true whatever happened to the individual children.
            return true;
        }

        /// <summary>
        /// 根据所属专业获得专业类型
        /// </summary>
        /// <returns></returns>
        public SpecialityType GetSpecialityType()
        {
            // The build match is checked first, so a catalog containing both phrases counts as
            // BUILD.
            if (BelongCatalog.IsBlank()) return SpecialityType.UNKNOW_TYPE;
            if (BelongCatalog.Contains("建筑工程项目"))
            {
                return SpecialityType.BUILD;
            }
            else if (BelongCatalog.Contains("安装工程项目"))
            {
                return SpecialityType.INSTALL;
            }
            return SpecialityType.UNKNOW_TYPE;
        }

        /// <summary>
        /// 根据专业获得归属的开始节点
        /// </summary>
        /// <returns></returns>
        public LibCollectFeeEntity GetBelongCollectFeeEntity()
        {
            SpecialityType specialityType = GetSpecialityType();
            LibCollectFeeEntity originEntity;
            // When the speciality has no entry, a new default tree is built on each call: a root
            // with one "合计" child summing ration, material and single fees at rate 100. It is not
            // stored in the dictionary.
            if (LibManager.CollectFeeEntityDic.ContainsKey(specialityType))
            {
                originEntity = LibManager.CollectFeeEntityDic[specialityType];
            }
            else
            {
                originEntity = new LibCollectFeeEntity();
                LibCollectFeeEntity entity = new LibCollectFeeEntity();
                originEntity.Children.Add(entity);
                entity.Name = "合计";
                entity.Formula = "定额费+主材费+独立费";
                entity.Rate = 100;
            }
            return originEntity;
        }

        /// <summary>
        /// 工程费用专用查询
        /// </summary>
        /// <returns></returns>
        public string GetCatalogTypeName()
        {
            // The first matching phrase in the order listed decides the short name; no match gives
            // "".
            if (BelongCatalog.IsBlank()) return "";
            if (BelongCatalog.Contains("配电站（开关站）工程"))
            {
                return "配电";
            }
            else if (BelongCatalog.Contains("架空线路工程"))
            {
                return "架空";
            }
            else if (BelongCatalog.Contains("电缆线路工程"))
            {
                return "电缆";
            }
            else if (BelongCatalog.Contains("通信及调度自动化"))
            {
                return "通信";
            }
            else if (BelongCatalog.Contains("工程相关单项工程"))
            {
                return "工程单项";
            }

            return "";
        }

        /// <summary>
        /// Each child saves into its own new node, and only the children whose save succeeds are
        /// appended.
        /// </summary>
        protected bool SaveChildrenXmlStorage(XmlNodeExtend node)
        {
            XmlNodeExtend xmlnode;
            foreach (ResQuantityBaseEntity quantity in this.Children)
            {
                xmlnode=new XmlNodeExtend();
                if (quantity.SaveXmlStorage(xmlnode))
                {
                    node.AddChild(xmlnode);
                }
            }
            return true;
        }

        #region 静态方法

        /// <summary>
        /// Turns unit text into divisor text; a value of 0 becomes "1", so "0" gives "1" and "2.5"
        /// gives "2.5".
        /// </summary>
        private static string GetUnit(string s)
        {
            double tmp = CommonFunctions.Val(s);
            if (tmp == 0) return 1.ToString();
            return tmp.ToString();
        }

        /// <summary>
        /// 公式是否过于复杂
        /// </summary>
        /// <param name="formula"></param>
        /// <returns></returns>
        private static bool ContionOperator(string formula)
        {
            // Stops at the first operator; "12" gives false and "3*4" gives true.
            foreach (char ch in formula.AsEnumerable())
            {
                if (FORMULA_OPERATOR.Contains(ch))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region 克隆

        protected ResQuantityBaseEntity CloneFields()
        {
            // Shallow copy first, so scalar fields and shared references are copied as they are
            // before the tree-related fields are replaced below.
            ResQuantityBaseEntity cloneData = MemberwiseClone() as ResQuantityBaseEntity;
            try
            {
                //生成唯一性的ID
                cloneData.StorageGuid = GuidExtend.GenGuid();
                // The clone starts detached with no children, so the source's child list is not
                // shared.
                cloneData.Children = new DataList<ResQuantityBaseEntity>();
                cloneData.Parent = null;
                cloneData.NetCalc=new NetCalculator();

                foreach (ResQuantityBaseEntity entity in this.Children)
                {

                    // Children are cloned through the virtual Clone, so subclass fields are copied
                    // too, and each clone gets its own new GUID.
                    ResQuantityBaseEntity cloneChildrend = entity.Clone() as ResQuantityBaseEntity;
                    cloneData.AddChild(cloneChildrend, -1);
                }
            
                return cloneData;
            }
            catch (System.Exception ex)
            {
                // On failure the error is logged and the partly built clone is still returned.
                PopMessage.WriteLog(ex);
                return cloneData;
            }
        }

        public virtual object Clone()
        {
            return CloneFields();
        }

        public virtual string GetParentGUID()
        {
            // Root nodes report "" instead of a GUID.
            if (this.Parent == null) return "";
            return this.Parent.StorageGuid;
        }

        #endregion

        /// <summary>
        /// 计算费用
        /// </summary>
        /// <returns></returns>
        public virtual bool CalcCollectFee()
        {
            // The base type computes no fees and reports false.
            return false;
        }

        #region
        /// <summary>
        /// Enumerator 递归枚举子项
        /// </summary>
        /// <returns></returns>
        public List<ResQuantityBaseEntity> GetEnumerator()
        {
            // LoadAllChildren runs before the base enumeration so that lazily loaded subtrees are
            // included.
            LoadAllChildren();
            return base.GetEnumerator();
        }
        public List<ResQuantityBaseEntity> GetChildrenEnumerator()
        {
            LoadAllChildren();
            return base.GetChildrenEnumerator();
        }
        public void GetEnumerator(ref List<ResQuantityBaseEntity> objList, DataList<ResQuantityBaseEntity> childList)
        {
            LoadAllChildren();
            base.GetEnumerator(ref objList, childList);
        }

        /// <summary>
        /// Hook for subclasses to load the full subtree before enumeration; the base does nothing.
        /// </summary>
        protected virtual void LoadAllChildren()
        {
        }
        #endregion

        /// <summary>
        /// Labels that FormatFomula appends; ClearFumula checks them in this order and strips the
        /// first one it finds.
        /// </summary>
        private static List<string>
            SuperFeatureList = new List<string> { "*定额量", "*清单数量", "*主材量", "*上级数量", "*组件量" };
    }
}
