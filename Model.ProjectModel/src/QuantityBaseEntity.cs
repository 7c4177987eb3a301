/*
 * Base for the nodes of a quantity tree (catalogs, bills, rations, materials, fees and so on). It
 * builds on DataTreeBase, so each node has Parent and Children, and subclasses supply Clone,
 * Calculate and CalcAmount. It holds the shared fields and rounds Amount by the owning project's
 * per-unit precision. Several queries climb Parent links to find the enclosing catalog, bill or
 * combination. CloneFields copies public writable properties by reflection, clears tree links and
 * clones each child, and subclass Clone methods such as SingleFeeEntity's build on it.
 * LoadCommonData and SaveComminData handle the sort index, remark, mark and formula rows that
 * every node stores in XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base.BaseData;
using Data.DataAccess;
using Base.BaseSetting;
using System.Reflection;
using Model.FeeTableModel;
using QuantityType = Base.BaseData.DefineEnum.QuantityType;
using SpecialityType = Base.BaseData.DefineEnum.SpecialityType;
using SoftType = Base.BaseData.DefineEnum.SoftType;
using SubProjectType = Base.BaseData.DefineEnum.SubProjectType;
using ProjectMode = Base.BaseData.DefineEnum.ProjectMode;

namespace Model.ProjectModel
{
    /// <summary>
    /// 工程量基本实体类
    /// </summary>
    public abstract class QuantityBaseEntity : DataTreeBase<QuantityBaseEntity>, IComparable, ICloneable
    {
        #region 抽象接口实现属性

        /// <summary>
        /// 克隆接口
        /// </summary>
        public abstract object Clone();

        /// <summary>
        /// 计算接口
        /// </summary>
        /// <returns></returns>
        public abstract bool Calculate(ProjectEntity prj);

        /// <summary>
        /// 计算接口
        /// </summary>
        /// <returns></returns>
        public abstract bool Calculate(ProjectEntity prj, bool isAll);

        /// <summary>
        /// Turns Formula into Amount; SingleFeeEntity's version also refreshes its total through
        /// Calculate(Project, false).
        /// </summary>
        public abstract bool CalcAmount();

        #endregion

        #region 内部变量

        private bool m_mark = false;                     // 标注
        private string m_orderId = "";                   // 序号
        private string m_name = "";                      // 名称
        private string m_code = "";						 // 编号
        private string m_formula = "";                   // 计算公式
        private decimal m_amount;                        // 数量
        /// <summary>
        /// Public field: writing it directly skips the 4-decimal rounding that the ListedAmount
        /// setter applies.
        /// </summary>
        public decimal m_ListedAmount;					 // 已列量

        private string m_unit = "";						 // 单位
        private string m_resourceBookInfo = "";			 // 材料书信息(取费表信息)
        private int m_sortIndex;                         // 组件排序ID
        private string m_remark = "";                    // 备注
        private bool m_freeEditFormula = true;           // 释放编辑公式
        /// <summary>
        /// Formula rows for this node, read by FreeEditFormula. LoadCommonData replaces the
        /// contents and SaveComminData writes one FORMULA_ITEM child per row.
        /// </summary>
        public List<FormulaItemEntity> Formulas = new List<FormulaItemEntity>();  // 公式列表
        private bool m_custom = false;					 // 是否自定义图框

        private string m_catalogName = "";               // 所属项目划分名称
        private QuantityType m_typeId = QuantityType.TOP;  // 类型
        private SpecialityType m_specialityType = SpecialityType.UNKNOW_TYPE;      // 本条工程量专业类型
        private bool m_editable = true;					 // 是否可编辑
        private bool m_isReadOnly = false;				 // 是否只读
        private bool m_isAuto = false;					 // 定额工程量是否由系统自动生成	
        /// <summary>
        /// The default comes from SystemPathConfig.IsAddParentAmount when the instance is
        /// constructed, not when the flag is read.
        /// </summary>
        private bool m_hasParentAmount = SystemPathConfig.IsAddParentAmount;	 // 是否乘上级数量
        private bool m_isDivideUnit = false;			 // 是否除以单位
        private bool m_isSettlementLock = false;         // 结算锁定项
        private bool m_isRelation = false;               // 关联工程量
        private string m_QuantityUse = "";				 // 工程量用途

        public string RelationID = "";					 // 关联关系ID，同一关联组中的项目ID相同


        // 指定该工程量属于哪个项目
        private ProjectEntity m_project = null;
        // 组件上级
        private QuantityBaseEntity m_combinationParent = null;
        // 组件材料上级
        private QuantityBaseEntity m_combinationCatalogParent = null;
        //组件historyitem
        private string m_combinationID = null;
        // 组织码
        private string m_orderNumber = null;
        /// <summary>
        /// 已处理过状态
        /// </summary>
        private static Predicate<QuantityBaseEntity> HandleOKState;
        #endregion

        #region 属性

        /// <summary>
        /// 标注属性
        /// </summary>
        public bool Mark
        {
            get { return m_mark; }
            set { m_mark = value; }
        }

        /// <summary>
        /// 序号
        /// </summary>
        public string OrderID
        {
            get { return m_orderId; }
            set { m_orderId = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return m_name; }
            // The setter trims surrounding whitespace, so assigning null throws
            // NullReferenceException; Code, Formula and Unit behave the same way.
            set { m_name = value.Trim(); }
        }

        /// <summary>
        /// 编号
        /// </summary>
        public string Code
        {
            get { return m_code; }
            set { m_code = value.Trim(); }
        }

        /// <summary>
        /// 计算公式
        /// </summary>
        public string Formula
        {
            get { return m_formula; }
            set { m_formula = value.Trim(); }
        }

        /// <summary>
        /// 数量
        /// </summary>
        public decimal Amount
        {
            set
            {
                // Precision depends on Project and Unit, so both must be set before Amount for the
                // per-unit rule to apply. Loading code such as SingleFeeEntity.LoadXmlStorage sets
                // Unit first for this reason.
                if (Project != null && Project.ProjectPrecision.IsQuantityPrecisionEnable
                    && Project.ProjectPrecision.PrecisionList.ContainsKey(Unit))
                {
                    m_amount = NumberExtend.RoundAs(value, Project.ProjectPrecision.PrecisionList[Unit].AmountPrecision);
                }
                else
                {
                    // With no project, precision disabled, or no entry for this unit, the value is
                    // rounded to 4 decimals, e.g. 1.23456 is stored with four decimal places.
                    m_amount = NumberExtend.RoundAs(value, 4);
                }
            }
            get { return m_amount; }
        }

        /// <summary>
        /// 已列量
        /// </summary>
        public decimal ListedAmount
        {
            set
            {
                // Always 4 decimals, independent of the project's per-unit precision used by
                // Amount.
                m_ListedAmount = NumberExtend.RoundAs(value, 4);
            }
            get { return m_ListedAmount; }
        }

        /// <summary>
        /// 差量
        /// </summary>
        public decimal DifferenceAmount
        {
            // Example: Amount 10.5 and ListedAmount 4 give 6.5; the result can be negative when
            // more has been listed than measured.
            get { return Amount - ListedAmount; }
        }

        /// <summary>
        /// 计量单位
        /// </summary>
        public string Unit
        {
            set { m_unit = value.Trim(); }
            get { return m_unit; }
        }

        /// <summary>
        /// 数据书信息
        /// </summary>
        public string ResourceBookInfo
        {
            get { return m_resourceBookInfo; }
            set { m_resourceBookInfo = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            set { m_remark = value; }
            get { return m_remark; }
        }

        /// <summary>
        /// 可编辑公式
        /// </summary>
        public bool FreeEditFormula
        {
            get
            {
                bool retValue = true;
                // Editable only while no formula row has text. An empty list, or rows whose
                // formulas are all blank after trimming, gives true; the first non-blank row makes
                // it false.
                if (Formulas == null || Formulas.Count == 0) return true;
                for (int i = 0; i < Formulas.Count; i++)
                {
                    if (StringExtend.IsNotBlank(Formulas[i].Formula.Trim()))
                    {
                        retValue = false; break;
                    }
                }
                return retValue;
            }
        }

        /// <summary>
        /// 所属项目划分名称
        /// </summary>
        public string CatalogName
        {
            set { m_catalogName = value; }
            get { return m_catalogName; }
        }

        /// <summary>
        /// 属于哪个项目
        /// </summary>
        public ProjectEntity Project
        {
            set { m_project = value; }
            get { return m_project; }
        }

        /// <summary>
        /// 类型
        /// </summary>
        public QuantityType TypeID
        {
            set { m_typeId = value; }
            get { return m_typeId; }
        }

        /// <summary>
        /// 本条工程量专业类型
        /// </summary>
        public SpecialityType SpecialityType
        {
            set { m_specialityType = value; }
            get { return m_specialityType; }
        }

        public QuantityBaseEntity CombinationParent
        {
            set { m_combinationParent = value; }
            get { return m_combinationParent; }
        }

        public QuantityBaseEntity CombinationCatalogParent
        {
            set { m_combinationCatalogParent = value; }
            get { return m_combinationCatalogParent; }
        }

        public string CombinationID
        {
            set { m_combinationID = value; }
            get { return m_combinationID; }
        }

        /// <summary>
        /// 数量小数位数
        /// </summary>
        public int UnitDigit
        {
            // Both digit counts are taken from ProjectExtend with this node's Project, which may
            // still be null on a new instance.
            get { return ProjectExtend.GetUnitDigit(Project); }
        }

        /// <summary>
        /// 合价小数位数
        /// </summary>
        public int TotalPriceDigit
        {
            get { return ProjectExtend.GetTotalPriceDigit(Project); }
        }

        /// <summary>
        /// 组件排序ID
        /// </summary>
        public int SortIndex
        {
            get { return m_sortIndex; }
            set { m_sortIndex = value; }
        }

        /// <summary>
        /// 组织码
        /// </summary>
        public string OrderNumber
        {
            set { m_orderNumber = value; }
            get { return m_orderNumber; }
        }

        /// <summary>
        /// 是否可以编辑
        /// </summary>
        public bool Editable
        {
            set { m_editable = value; }
            get { return m_editable; }
        }

        /// <summary>
        /// 是否自定义图框
        /// </summary>
        public bool Custom
        {
            get { return m_custom; }
            set { m_custom = value; }
        }

        /// <summary>
        /// 是否可读写
        /// </summary>
        public bool IsReadOnly
        {
            set { m_isReadOnly = value; }
            get { return m_isReadOnly; }
        }

        /// <summary>
        /// 是否由系统生成
        /// </summary>
        public bool IsAuto
        {
            get { return m_isAuto; }
            set { m_isAuto = value; }
        }

        /// <summary>
        /// 是否统计类别
        /// </summary>
        public bool IsCalcCatalog
        {
            get
            {
                return TypeID == QuantityType.CATALOG;
            }
        }

        /// <summary>
        /// 是否乘上级数量
        /// </summary>
        public bool HasParentAmount
        {
            get { return m_hasParentAmount; }
            set { m_hasParentAmount = value; }
        }

        /// <summary>
        /// 是否除以单位
        /// </summary>
        public bool IsDivideUnit
        {
            get { return m_isDivideUnit; }
            set { m_isDivideUnit = value; }
        }

        /// <summary>
        /// 是否结算锁定
        /// </summary>
        public bool IsSettlementLock
        {
            get { return m_isSettlementLock; }
            set { m_isSettlementLock = value; }
        }

        /// <summary>
        /// 是否关联工程量
        /// </summary>
        public bool IsRelation
        {
            get { return m_isRelation; }
            set { m_isRelation = value; }
        }

        /// <summary>
        /// 工程量用途
        /// </summary>
        public string QuantityUse
        {
            get { return m_QuantityUse; }
            set { m_QuantityUse = value; }
        }
        #endregion

        #region 其他方法

        /// <summary>
        /// 是否最末统计类
        /// </summary>
        /// <returns></returns>
        public bool IsLastCatalog()
        {
            // A catalog counts as "last" when it has no children or at least one non-catalog
            // child. For example, a catalog holding only sub-catalogs gives false, and one holding
            // a bill gives true. Non-catalog nodes always give false.
            if (IsCalcCatalog)
            {
                if (Children.Count == 0) return true;
                for (int i = 0; i < Children.Count; i++)
                {
                    if (!Children[i].IsCalcCatalog)
                        return true;
                }
            }
            else
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// 是否存在下级项目划分
        /// </summary>
        /// <returns></returns>
        public bool IsChildCatalog()
        {
            // True when no child has a type other than CATALOG, which includes a node with no
            // children at all.
            return null == Children.Find(p => p.TypeID != QuantityType.CATALOG);
        }

        /// <summary>
        /// 判断类下面是否带组件(带返回true，不带返回false)
        /// </summary>
        public bool HasChildData()
        {
            // Runs the recursive overload starting at this node, so a non-catalog node returns
            // true immediately.
            bool rst = false;
            HasChildData(this, ref rst);
            return rst;
        }

        /// <summary>
        /// 获取当前结点的项目划分项
        /// </summary>
        /// <returns>项目划分名称</returns>
        public string GetCatalogName()
        {
            // For a catalog, builds the dotted path from the top down and caches it in
            // CatalogName. Example: ancestors with names "" and "A" above catalog "B" give "A.B",
            // because ancestors with empty names are skipped.
            string catalogName = "";
            if (this.TypeID == QuantityType.CATALOG)
            {
                catalogName = this.Name;
                QuantityBaseEntity currentEntity = this.Parent;
                while (currentEntity != null)
                {
                    if (currentEntity.Name != "")
                    {
                        catalogName = currentEntity.Name + "." + catalogName;
                    }
                    currentEntity = currentEntity.Parent;
                }
                // This runs as a side effect of every call, so callers such as GetCatalogTypeName
                // rewrite CatalogName on each check.
                this.CatalogName = catalogName;
            }
            else
            {
                // For a non-catalog item with no catalog ancestor, and for a Project-type item
                // (its own catalog parent), CatalogName keeps whatever value it already had, such
                // as the one loaded from XML.
                QuantityBaseEntity qtyBase = GetLastCatalogParent();
                if (qtyBase != null && qtyBase != this)
                {
                    this.CatalogName = qtyBase.GetCatalogName();
                }
            }
            return this.CatalogName;
        }

        /// <summary>
        /// 获取当前结点的上级类
        /// </summary>
        /// <returns></returns>
        public QuantityBaseEntity GetLastCatalogParent()
        {
            // CATALOG and TOP nodes are their own answer. Otherwise the loop climbs only to a
            // CATALOG ancestor, so a TOP ancestor is passed over, and null is returned when the
            // chain ends first.
            if (this.TypeID == QuantityType.CATALOG || this.TypeID == QuantityType.TOP)
            {
                return this;
            }

            // 获取父结点
            QuantityBaseEntity pNode = this.Parent;
            if (pNode == null) return null;

            while (pNode.TypeID != QuantityType.CATALOG)
            {
                pNode = pNode.Parent;
                if (pNode == null)
                {
                    return null;
                }
            }
            return pNode;
        }

        public string GetCatalogTypeName()
        {
            // For petroleum pipeline projects the result depends only on the project's sub-project
            // type. Other projects match fixed substrings of the catalog path in order, and the
            // first match wins.
            if (Project != null && Project.BaseInfo.SoftType == SoftType.PETROLEUM_PIPELINE)
            {
                switch (Project.BaseInfo.ProjectPropertyInfo.SubProjectType)
                {
                    case SubProjectType.UNKNOW_TYPE:
                        return "";
                    case SubProjectType.SUBSTATION:
                        return "变电站";
                    case SubProjectType.OVERHEADLINES:
                        return "架空线路";
                    case SubProjectType.CABLES:
                        return "电缆线路";
                    case SubProjectType.COMMUNICATION:
                        return "通信站";
                    default:
                        return "";
                }
            }

            // Each branch calls GetCatalogName again, recomputing the path and rewriting
            // CatalogName each time.
            if (this.GetCatalogName().Contains("配电站（开关站）工程"))
            {
                return "配电";
            }
            else if (this.GetCatalogName().Contains("架空线路工程"))
            {
                return "架空";
            }
            else if (this.GetCatalogName().Contains("电缆线路工程"))
            {
                return "电缆";
            }
            else if (this.GetCatalogName().Contains("通信及调度自动化"))
            {
                return "通信";
            }
            else if (this.GetCatalogName().Contains("工程相关单项工程"))
            {
                return "工程单项";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 获取当前结点属于的清单
        /// </summary>
        /// <returns></returns>
        public BillEntity GetBelongBillQuantity()
        {
            // The search climbs to the nearest enclosing bill but stops at the first catalog
            // ancestor, so a bill above that catalog is never found. If no bill is found it
            // returns null, and the `as` cast gives null if a BILL-typed node is not a BillEntity.
            if (TypeID == QuantityType.BILL) return this as BillEntity;
            QuantityBaseEntity node = this.Parent;
            while (node != null && node.TypeID != QuantityType.CATALOG)
            {
                if (node.TypeID == QuantityType.BILL)
                {
                    return node as BillEntity;
                }
                node = node.Parent;
            }
            return null;
        }

        /// <summary>
        /// 获取工程量的归属组件量
        /// </summary>
        public QuantityBaseEntity GetBelongCombination()
        {
            if (TypeID == QuantityType.COMBINATION)
                return this;

            QuantityBaseEntity node = this;
            // Walks up from this node, including itself, to the first node with a
            // CombinationParent, stopping at a catalog. The catalog's own CombinationParent is
            // still checked afterwards.
            while (node != null && node.TypeID != QuantityType.CATALOG && node.CombinationParent == null)
            {
                node = node.Parent;
            }
            // A link to something other than a COMBINATION is ignored and gives null.
            if (node != null && node.CombinationParent != null
                && node.CombinationParent.TypeID == QuantityType.COMBINATION)
                return node.CombinationParent;
            else
                return null;
        }

        /// <summary>
        /// 根据工程量类型获取所有直接子结点
        /// </summary>
        /// <param name="type">工程量类型</param>
        /// <returns></returns>
        public List<QuantityBaseEntity> GetChildrenByType(QuantityType type)
        {
            // Filters whatever GetEnumerator returns by exact TypeID match.
            return GetEnumerator().FindAll(p => p.TypeID == type);
        }

        /// <summary>
        /// 重新生成组件下直接子结点的排序ID
        /// </summary>
        public void SetChildrenSortValue()
        {
            // Numbers the children 0, 1, 2 in list order, which is the key CompareTo uses. IndexOf
            // searches the list on each pass and returns the first position of a child reference.
            foreach (QuantityBaseEntity q in Children)
            {
                q.SortIndex = Children.IndexOf(q);
            }
        }

        /// <summary>
        /// 复制简单类型的属性值
        /// </summary>
        /// <returns>工程量类型</returns>
        protected QuantityBaseEntity CloneFields()
        {
            // Creates an instance of the runtime subclass, so that subclass needs a public
            // parameterless constructor.
            QuantityBaseEntity quantity = Activator.CreateInstance(this.GetType()) as QuantityBaseEntity;
            try
            {
                foreach (PropertyInfo property in this.GetType().GetProperties())
                {
                    // Every public writable property is copied through its setter, so the trimming
                    // and rounding in the setters apply to the copy.
                    if (!property.CanWrite) continue;

                    // 只处理值类型，不属于ByRef类型的
                    if (!property.PropertyType.IsByRef)
                    {
                        // The IsByRef check passes for ordinary property types, so reference-typed
                        // values such as lists and Project are copied as shared references. The
                        // lines below replace the ones that must not be shared.
                        property.SetValue(quantity, property.GetValue(this, null), null);
                    }
                }

                // A fresh StorageGuid gives the copy its own identity; SaveXmlStorage writes a
                // combination parent's StorageGuid as its link, so copies must not reuse it.
                quantity.StorageGuid = GuidExtend.GenGuid();
                quantity.Children = new DataList<QuantityBaseEntity>();
                quantity.Parent = null;
                quantity.CombinationParent = null;
                quantity.CombinationCatalogParent = null;
                quantity.Editable = true;
                // Children are rebuilt by each child's own Clone and re-parented to the copy
                // instead of being shared with the source.
                for (int i = 0; i < this.Children.Count; i++)
                {
                    QuantityBaseEntity child = this.Children[i].Clone() as QuantityBaseEntity;
                    child.Parent = quantity;
                    quantity.Children.Add(child);
                }

                // The copy stays attached to the same project as the source.
                quantity.Project = this.Project;
                return quantity;
            }
            catch (Exception e)
            {
                // On any exception the error is logged and the partly filled instance is returned,
                // so callers receive no exception.
                PopMessage.WriteLog(e);
                return quantity;
            }
        }

        /// <summary>
        /// 同级比较方法
        /// </summary>
        /// <param name="obj">与指定对象比较</param>
        /// <returns>返回整数表示大于、等于、小于指定对象</returns>
        public int CompareTo(object obj)
        {
            QuantityBaseEntity q = obj as QuantityBaseEntity;
            if (q == null) return -1;

            // Project must be non-null here. With no pricing mode set every comparison returns -1,
            // so sorting imposes no meaningful order.
            if (Project.BaseInfo.ProjectMode == ProjectMode.UNKNOW_TYPE) return -1;

            // Settlement-locked items sort before unlocked ones; otherwise SortIndex decides.
            // Example: both unlocked with SortIndex 3 and 5 gives -2, so the first comes first.
            if (IsSettlementLock && !q.IsSettlementLock)
            {
                return -1;
            }
            else if (!IsSettlementLock && q.IsSettlementLock)
            {
                return 1;
            }
            else
                return SortIndex - q.SortIndex;
        }

        /// <summary>
        /// 工程量上级是否为0
        /// </summary>
        /// <returns></returns>
        public bool IsMultiplyParentZero()
        {
            //是否忽略上级为0
            if (!Project.BaseInfo.ProjectPropertyInfo.IsIgnoreWhenParentZero)
                return false;
            // Only bills and fee-like items can report a zero parent, and only when the project
            // option to ignore items under a zero parent is on. Project must be non-null here.
            switch (TypeID)
            {
                case QuantityType.CATALOG:
                    //类为根节点，不存在上级
                    return false;
                case QuantityType.COMBINATION:
                    //组件的上级没特殊情况
                    return false;
                case QuantityType.BILL:
                    //清单
                    if (CombinationParent != null)
                    {
                        // A bill checks only its combination parent's Amount and never its tree
                        // parent.
                        return CombinationParent.Amount == 0;
                    }
                    return false;
                case QuantityType.RATION:
                //定额
                case QuantityType.MATERIAL:
                //材料
                case QuantityType.EQUIPMENT:
                //设备
                case QuantityType.MIXTURERATIO:
                //配比
                case QuantityType.SINGLEFEE:
                    //独立费
                    if (CombinationParent != null)
                    {
                        return CombinationParent.Amount == 0;
                    }
                    // Without a combination parent the check recurses up the tree parents.
                    // Example: a ration under a bill whose combination parent has Amount 0 returns
                    // true.
                    if (Parent != null)
                    {
                        return Parent.IsMultiplyParentZero();
                    }
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 一旦发现类有子类，提前结束递归方法
        /// <remarks>判断类下面是否带组件(带返回true，不带返回false)</remarks>
        /// </summary>
        /// <param name="qty">本结点</param>
        /// <param name="result">结果</param>
        private void HasChildData(QuantityBaseEntity qty, ref bool result)
        {
            // Once result is true every further call returns at once, ending the search early.
            if (result) return;
            if (qty.TypeID != QuantityType.CATALOG)
            {
                result = true;
            }
            else
            {
                // Only catalogs are descended into; a non-catalog node sets the result without its
                // children being visited.
                foreach (QuantityBaseEntity temp in qty.Children)
                {
                    HasChildData(temp, ref result);
                }
            }
        }

        /// <summary>
        /// 加载XML实体
        /// </summary>
        /// <param name="node">XML结点</param>
        protected void LoadCommonData(XmlNodeExtend node)
        {
            if (null == node || node.Attributes == null) return;
            // Reads the common attributes; a missing mark attribute leaves Mark false.
            this.SortIndex = node.GetAttribute("组件排序ID").ToInt();
            this.Remark = node.GetAttribute("备注");
            if (node.GetAttribute("标注") != null)
                this.Mark = node.GetAttribute("标注").ToString().ToBool();
            else
                this.Mark = false;

            // Formulas is replaced only when GetChildrenByName returns a list. A non-null empty
            // list clears it, while null keeps the existing rows.
            List<XmlNodeExtend> nodes = node.GetChildrenByName("FORMULA_ITEM");
            if (nodes != null)
            {
                this.Formulas.Clear();
                for (int i = 0; i < nodes.Count; i++)
                {
                    FormulaItemEntity tmpItem = new FormulaItemEntity();
                    tmpItem.LoadXmlStorage(nodes[i]);
                    this.Formulas.Add(tmpItem);
                }
            }
        }

        /// <summary>
        /// 保存XML实体
        /// </summary>
        /// <param name="node">XML结点</param>
        protected void SaveComminData(XmlNodeExtend node)
        {
            if (null == node) return;

            // Writes the same attribute names LoadCommonData reads, so the two stay in step.
            node.SetAttribute("组件排序ID", this.SortIndex.ToString());
            node.SetAttribute("备注", this.Remark);
            node.SetAttribute("标注", this.Mark.ToString());
            // Each formula row becomes a FORMULA_ITEM child in list order, which LoadCommonData
            // reads back in the same order.
            if (this.Formulas != null)
            {
                for (int i = 0; i < this.Formulas.Count; i++)
                {
                    XmlNodeExtend chNode = new XmlNodeExtend();
                    chNode.Name = "FORMULA_ITEM";
                    this.Formulas[i].SaveXmlStorage(chNode);
                    node.AddChild(chNode);
                }
            }
        }
        #endregion
    }
}
