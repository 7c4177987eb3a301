/*
 * Represents a component node in the project's quantity tree, typed as COMBINATION, that holds
 * three things: an earthwork list, a main-project-content record and a link to a library "typical"
 * component whose cost it is compared against. LoadXmlStorage and SaveXmlStorage mirror each other
 * over the same Chinese attribute names. They also handle an optional EARTHWORK_LIST child and a
 * MainProjectContentEntity child, the latter only when GlobalVariables.SoftWareAreaType is
 * UNKNOW_AREAR. Calculate copies install and backout amounts from numbered SingleFeeEntity
 * children into MainProjectContent before running the base calculation, and CalcAmount evaluates
 * Formula into Amount and then recalculates every child. TypicalDiff chooses from RelationType how
 * the actual cost is gathered: this entity's own module cost, or the summed module costs of every
 * combination the project links to the same LibCombinationID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base.BaseData;
using Base.BaseSetting;
using Base.BaseInterface;
using Data.DataAccess;

namespace Model.ProjectModel

{
    public class CombinationEntity : CatalogEntity
    {
        /// <summary>
        /// Earthwork items of this component; LoadXmlStorage appends to this list and
        /// SaveXmlStorage writes it only when it is non-empty.
        /// </summary>
        private DataList<EarthWorkEntity> m_earthworkList = new DataList<EarthWorkEntity>();
        //关联典型造价的组件类型ID
        private string m_libCombinationID = "";

        //典造组件关系
        private DefineEnum.RelationType m_relationType = DefineEnum.RelationType.NULL;

        //典造组件名称
        private string m_libConmbinaName = "";

        //典型组件编码
        private string m_libConmbinaCode = "";

        //典型组件数量
        private decimal m_libAmount = 0;

        //典型组件单位
        private string m_libUnit = "";

        //典型组件总价
        private decimal m_typicalTotalCost = 0;

        //实际工程量组件对应的 工程量总价
        private decimal m_actualLineModuleTotalCost = 0;

        //差异原因
        private string m_typicalReason = "";

        /// <summary>
        /// Never initialised here, so it holds the enum's default value until set; LoadXmlStorage
        /// only assigns it when the stored attribute is non-empty.
        /// </summary>
        private DefineEnum.ModelProfessionalType m_ProfessinalType;
        /// <summary>
        /// Created eagerly with the constructor flag true; both XML methods recreate it the same
        /// way if it has been set to null, and Calculate skips its update while it is null.
        /// </summary>
        public MainProjectContentEntity MainProjectContent = new MainProjectContentEntity(true);
        /// <summary>
        /// TypeID is fixed to COMBINATION here and set again in LoadXmlStorage after the common
        /// data load, so a type read by LoadCommonData does not stick.
        /// </summary>
        public CombinationEntity()
        {
            TypeID = DefineEnum.QuantityType.COMBINATION;
        }

        public DataList<EarthWorkEntity> EarthWorkList
        {
            get { return m_earthworkList; }
            set { m_earthworkList = value; }
        }

        /// <summary>
        /// 典造组件ID
        /// </summary>
        public string LibCombinationID
        {
            get { return m_libCombinationID; }
            set { m_libCombinationID = value; }
        }

        /// <summary>
        /// 典造组件关系
        /// </summary>
        public DefineEnum.RelationType RelationType
        {
            get { return m_relationType; }
            set { m_relationType = value; }
        }

        /// <summary>
        /// 典型组件名称
        /// </summary>
        public string LibCombinaName
        {
            get { return m_libConmbinaName; }
            set { m_libConmbinaName = value; }
        }

        /// <summary>
        /// 典型组件编码
        /// </summary>
        public string LibCombinaCode
        {
            get { return m_libConmbinaCode; }
            set { m_libConmbinaCode = value; }
        }

        /// <summary>
        /// 典型组件数量
        /// </summary>
        public decimal LibAmount
        {
            get { return m_libAmount; }
            // Stored rounded to four decimals, so 1.23456 becomes 1.2346; this also applies to
            // values loaded from XML.
            set { m_libAmount = value.RoundAs(4); }
        }

        /// <summary>
        /// 典型组件单位
        /// </summary>
        public string LibUnit
        {
            get { return m_libUnit; }
            // Surrounding whitespace is trimmed on every assignment, including loads; the value
            // must not be null because Trim is called on it.
            set { m_libUnit = value.Trim(); }
        }

        /// <summary>
        /// 典型组件总价
        /// </summary>
        public decimal TypicalTotalCost
        {
            get { return m_typicalTotalCost; }
            set { m_typicalTotalCost = value; }
        }

        /// <summary>
        /// 实际工程量组件条目下对应的所有模块的总价
        /// </summary>
        public decimal ActualLineModuleTotalCost
        {
            get
            {
                // Recomputed on every read and cached in the field: the project returns all module
                // combinations linked to LibCombinationID, and their ActualModuleCost values are
                // summed and rounded to TotalPriceDigit. For example, costs 100.126 and 50.2 with
                // two total-price digits give 150.33.
                List<CombinationEntity> lstModules = Project.GetAllModuleCombination(LibCombinationID);
                m_actualLineModuleTotalCost = lstModules.Sum(p => p.ActualModuleCost).RoundAs(TotalPriceDigit);
                return m_actualLineModuleTotalCost;
            }
        }

        /// <summary>
        /// 与典型造价的差异
        /// 实际工程量组件合价-典型造价
        /// </summary>
        public decimal TypicalDiff
        {
            get
            {
                // Only the MODULE and COMBINATION relations produce a difference; NULL or any
                // other value yields 0. With COMBINATION, a line total of 150.33 against a
                // TypicalTotalCost of 140 gives 10.33.
                if (RelationType == DefineEnum.RelationType.MODULE)//组件对应单模块
                {
                    return ActualModuleCost - TypicalTotalCost;
                }
                else if (RelationType == DefineEnum.RelationType.COMBINATION)//组件对应模块条目
                {
                    return ActualLineModuleTotalCost - TypicalTotalCost;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// 差异原因
        /// </summary>
        public string TypicalReason
        {
            get { return m_typicalReason; }
            set { m_typicalReason = value; }
        }

        /// <summary>
        /// 目录授予的专业类型
        /// </summary>
        public DefineEnum.ModelProfessionalType ProfessinalType
        {
            get { return m_ProfessinalType; }
            set { m_ProfessinalType = value; }
        }

        /// <summary>
        /// CloneFields copies the fields first. Each copied child's CombinationParent is then
        /// pointed at the copy, while the child keeps the Parent of the original child at the same
        /// index, so both lists must line up in count and order. The copy itself is detached from
        /// both parents and its typical-cost link (ID, relation, code, name) is cleared.
        /// </summary>
        public override object Clone()
        {
            CombinationEntity entity = CloneFields() as CombinationEntity;
            for (int i = 0; i < entity.Children.Count; i++)
            {
                entity.Children[i].CombinationParent = entity;
                entity.Children[i].Parent = this.Children[i].Parent;//保留Parent属性
            }

            entity.CombinationParent = null;
            entity.Parent = null;
            entity.LibCombinationID = "";
            entity.RelationType = DefineEnum.RelationType.NULL;
            entity.LibCombinaCode = "";
            entity.LibCombinaName = "";
            return entity;
        }

        /// <summary>
        /// Works only for an entity with an OrderID and a MainProjectContent. It scans children for
        /// SingleFeeEntity items that have their own OrderID: the first whose Code contains 拆
        /// supplies the backout amount and the first other one supplies the install amount. A kind
        /// with no match stays 0. The base calculation then runs with isAll true in every case.
        /// </summary>
        public override bool Calculate(ProjectEntity prj)
        {
            if (OrderID.IsNotBlank() && MainProjectContent != null)
            {
                decimal instAmount = 0;
                decimal backAmount = 0;
                bool flagInsteall = false;
                bool flagBackout = false;
                foreach (QuantityBaseEntity quantity in this.Children)
                {
                    if (quantity is SingleFeeEntity && (quantity as SingleFeeEntity).OrderID.IsNotBlank())
                    {
                        //设备安装施工
                        if (quantity.Code.IndexOf("拆") >= 0)
                        {
                            // The flags keep only the first match of each kind; backout children
                            // with amounts 5 and then 8 leave backAmount at 5.
                            if (!flagBackout)
                            {
                                backAmount = quantity.Amount;
                                flagBackout = true;
                            }
                        }
                        else
                        {
                            if (!flagInsteall)
                            {
                                instAmount = quantity.Amount;
                                flagInsteall = true;
                            }
                        }
                    }
                }
                // Both amounts are assigned even when no child matched, which resets earlier
                // values to 0.
                MainProjectContent.ConstructionInstallAmount = instAmount;
                MainProjectContent.ConstructionBackoutAmount = backAmount;
            }
            return base.Calculate(prj, true);
        }

        /// <summary>
        /// Passes isAll straight to the base class, unlike the one-argument overload, which first
        /// refreshes MainProjectContent and always passes true.
        /// </summary>
        public override bool Calculate(ProjectEntity prj, bool isAll)
        {
            return base.Calculate(prj, isAll);
        }

        /// <summary>
        /// Returns false without changes when the node or its attribute collection is null;
        /// otherwise reads all attributes and child lists and returns true.
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (node == null || null == node.Attributes)
                return false;

            //被继承实体中必须优先调用此方法
            LoadCommonData(node);

            TypeID = DefineEnum.QuantityType.COMBINATION;

            // StorageGuid is replaced only when the stored ID is non-empty, so a node without an
            // ID keeps the identifier the entity already had.
            string id = node.GetAttribute("ID");
            if (id != "")
            {
                StorageGuid = node.GetAttribute("ID");
            }
            OrderID = node.GetAttribute("序号");
            Code = node.GetAttribute("编号");
            Name = node.GetAttribute("名称");
            Unit = node.GetAttribute("单位");
            Formula = node.GetAttribute("计算式");
            Amount = CommonFunctions.ToDecimal(node.GetAttribute("数量").ToString());
            // 只读 and 自定义 count as true only for the exact text "True", which is what bool.ToString
            // produces in SaveXmlStorage; the other flags go through ToBool.
            IsReadOnly = node.GetAttribute("只读").Equals("True");
            Custom = node.GetAttribute("自定义").ToString().Equals("True");
            ResourceBookInfo = node.GetAttribute("资源库名称").ToString();
            Editable = node.GetAttribute("可编辑").ToBool();
            HasParentAmount = node.GetAttribute("是否乘上级数量").ToBool();
            IsDivideUnit = node.GetAttribute("是否除单位").ToBool();
            ListedAmount = node.GetAttribute("已列量").ToDecimal();
            IsSettlementLock = node.GetAttribute("是否结算").ToBool();
            LibCombinationID = node.GetAttribute("典造ID");
            LibCombinaCode = node.GetAttribute("典造组件编号");
            LibCombinaName = node.GetAttribute("典造组件名称");
            LibUnit = node.GetAttribute("典造单位");
            LibAmount = node.GetAttribute("典造数量").ToDecimal();
            TypicalReason = node.GetAttribute("差异原因");
            IsRelation = node.GetAttribute("关联工程量").ToBool();
            Remark = node.GetAttribute("备注");
            // A blank attribute maps to NULL; otherwise the name is parsed ignoring case, and
            // Enum.Parse throws for a name that is not a member. SaveXmlStorage writes the enum
            // name, including "NULL", which parses back to the same value.
            if (node.GetAttribute("典造关联类型").IsBlank())
            {
                RelationType = DefineEnum.RelationType.NULL;
            }
            else
            {
                RelationType = (DefineEnum.RelationType)Enum.Parse(typeof(DefineEnum.RelationType), node.GetAttribute("典造关联类型"), true);
            }

            if (string.Empty != node.GetAttribute("ProfessinalType"))
            {
                // Parsed case-sensitively, unlike the relation type; an empty attribute leaves the
                // current value.
                ProfessinalType = (DefineEnum.ModelProfessionalType)Enum.Parse(typeof(DefineEnum.ModelProfessionalType), node.GetAttribute("ProfessinalType"));
            }
            XmlNodeExtend earthworkNode = node.GetFirstChildByName("EARTHWORK_LIST");
            if (earthworkNode != null)
            {
                // Each EARTHWORK_ITEM becomes a new EarthWorkEntity, kept only if its own load
                // returns true; items are appended to whatever the list already holds.
                List<XmlNodeExtend> subNodeLst = earthworkNode.GetChildrenByName("EARTHWORK_ITEM");
                foreach (XmlNodeExtend subNode in subNodeLst)
                {
                    EarthWorkEntity item = new EarthWorkEntity();
                    if (item.LoadXmlStorage(subNode))
                    {
                        m_earthworkList.Add(item);
                    }
                }
            }
            // The main-project-content block is read only for the UNKNOW_AREAR area version, the
            // same condition SaveXmlStorage uses to write it.
            if (GlobalVariables.SoftWareAreaType == DefineEnum.SoftAreaVersion.UNKNOW_AREAR)
            {
                if (null == MainProjectContent)
                {
                    MainProjectContent = new MainProjectContentEntity(true);
                }
                XmlNodeExtend xmlNodeMainChild = node.GetFirstChildByName("MainProjectContentEntity");
                if (xmlNodeMainChild != null && xmlNodeMainChild.GetChildren().Count > 0)
                {
                    // Only the first child of the MainProjectContentEntity node is loaded.
                    this.MainProjectContent.LoadXmlStorage(xmlNodeMainChild.GetChildren()[0]);
                }
                // These four values come from the component after loading, so any stored values
                // for them are overwritten. Unit and content name follow the component, IsCombina
                // is forced to true, and IsTenderBill is true exactly when OrderID is not blank.
                this.MainProjectContent.Unit = this.Unit;
                this.MainProjectContent.ProjectContent = Name;//主材料名称等于组件名称
                this.MainProjectContent.IsCombina = true;
                this.MainProjectContent.IsTenderBill = OrderID.IsNotBlank();//目录序号是否等于空
            }
            return true;
        }

        /// <summary>
        /// Returns false for a null node; otherwise it writes attributes under the names
        /// LoadXmlStorage reads and returns true.
        /// </summary>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
                return false;

            //被继承实体中必须优先调用此方法
            SaveComminData(node);

            node.SetAttribute("序号", OrderID);
            node.SetAttribute("编号", Code);
            node.SetAttribute("ID", StorageGuid);
            node.SetAttribute("类别", "组件");
            node.SetAttribute("名称", Name);
            node.SetAttribute("单位", Unit);
            node.SetAttribute("计算式", Formula);
            node.SetAttribute("数量", Amount.ToString());
            node.SetAttribute("只读", IsReadOnly.ToString());
            node.SetAttribute("自定义", Custom.ToString());
            node.SetAttribute("资源库名称", ResourceBookInfo);
            node.SetAttribute("可编辑", Editable.ToString());
            node.SetAttribute("是否乘上级数量", HasParentAmount.ToString());
            node.SetAttribute("是否除单位", IsDivideUnit.ToString());
            // The fee totals and the 类别 marker are output only; LoadXmlStorage does not read them
            // back.
            node.SetAttribute("合计设备费", EquipmentFee.ToString());
            node.SetAttribute("合计主材费", MaterialFee.ToString());
            node.SetAttribute("合计人工费", LaborFee.ToString());
            node.SetAttribute("合计辅材费", StuffFee.ToString());
            node.SetAttribute("合计机械费", MachineFee.ToString());
            node.SetAttribute("定额合计", RationBaseFee.ToString());
            node.SetAttribute("价差合计", RationDiffFee.ToString());
            node.SetAttribute("已列量", ListedAmount.ToString());
            node.SetAttribute("是否结算", IsSettlementLock.ToString());
            node.SetAttribute("典造ID", LibCombinationID);
            node.SetAttribute("典造组件编号", LibCombinaCode);
            node.SetAttribute("典造组件名称", LibCombinaName);
            node.SetAttribute("典造关联类型", RelationType.ToString());
            node.SetAttribute("典造单位", LibUnit);
            node.SetAttribute("典造数量", LibAmount.ToString());
            node.SetAttribute("ProfessinalType", ProfessinalType.ToString());
            node.SetAttribute("差异原因", TypicalReason);
            node.SetAttribute("关联工程量", IsRelation.ToString());
            node.SetAttribute("备注", Remark);
            // An empty list omits the EARTHWORK_LIST node, which LoadXmlStorage treats the same as
            // no items; an item whose own save returns false is left out.
            if (m_earthworkList.Count > 0)
            {
                XmlNodeExtend childNode = new XmlNodeExtend();
                childNode.Name = "EARTHWORK_LIST";
                node.AddChild(childNode);

                foreach (EarthWorkEntity item in m_earthworkList)
                {
                    XmlNodeExtend subNode = new XmlNodeExtend();
                    subNode.Name = "EARTHWORK_ITEM";
                    if (item.SaveXmlStorage(subNode))
                    {
                        childNode.AddChild(subNode);
                    }
                }
            }
            if (GlobalVariables.SoftWareAreaType == DefineEnum.SoftAreaVersion.UNKNOW_AREAR)
            {
                // The child node is attached before it is filled, and a null MainProjectContent is
                // replaced by a new one, so a content record is always saved for this area
                // version.
                XmlNodeExtend xmlNode = new XmlNodeExtend();
                xmlNode.Name = "MainProjectContentEntity";
                node.AddChild(xmlNode);
                if (null == MainProjectContent)
                {
                    MainProjectContent = new MainProjectContentEntity(true);
                }
                MainProjectContent.SaveXmlStorage(xmlNode);
            }
            return true;
        }

        /// <summary>
        /// When IsMultiplyParentZero is true the amount is forced to 0. Otherwise Formula is first
        /// analysed to count its variables; if there are any, every 单位 in it is replaced with the
        /// numeric value of Unit before the full evaluation. For example, "2*单位" with a Unit whose
        /// value is 3 becomes "2*3", and Amount is set to 6.
        /// </summary>
        public override bool CalcAmount()
        {
            if (false == IsMultiplyParentZero())
            {
                double amt = 0;
                string fs = "";
                NetCalculator nc = new NetCalculator();
                bool res = nc.Calculate(Formula, ref amt, NetCalculator.KgCalcStyleEnum.eAnalyseFormula);
                if (nc.GetVariableCount() > 0)
                {
                    fs = Formula.Replace("单位", CommonFunctions.ToDecimal(CommonFunctions.Val(Unit)).ToString());
                }
                else
                {
                    fs = Formula;
                }

                nc.Calculate(fs, ref amt, NetCalculator.KgCalcStyleEnum.eFullCalculate);

                this.Amount = CommonFunctions.ToDecimal(amt);
            }
            else
            {
                this.Amount = 0;
            }

            // Children are recalculated after this entity's Amount is set, in both branches.
            foreach (QuantityBaseEntity qb in Children)
            {
                qb.CalcAmount();
            }
            return true;
        }


    }//class
}//namespace
