/*
 * Base entity shared by module-like catalog entries. It keeps a quantity, stored cost figures, an
 * area, professional and project classifications, and two TypicalFeeList collections that separate
 * build fees from install fees. Subclasses call LoadXmlNode and SaveXmlNode from their own XML
 * overrides to read and write these shared attributes together with the BuildTypicalFee and
 * InstallTypicalFee child elements. MaterialFee and TotalFee are computed on each read from the
 * "合计" entry of both fee lists rather than stored. CloneFields produces a copy with its own child
 * tree and fee lists, and the Amount setter notifies subclasses through the virtual AmountChange
 * hook.
 */
using System;
using Base.BaseData;
using Base.BaseSetting;
using static Base.BaseData.DefineEnum;
using Model.CommonModel;
using System.Collections.Generic;
using Data.DataAccess;

namespace Model.ResourceModel
{
	//典型造价库、采空线库、农配库公用类

    /// <summary>
    /// 资源库项目实体基类
    /// </summary>
    public class ModuleCommonEntity :
        ResStandardDesignCatalogEntity,
        ICloneable
    {
        #region IClone 成员
        /// <summary>
        /// Virtual so that subclasses can clone extra reference fields after CloneFields, as
        /// ResModuleEntity does with its ModuleParameter.
        /// </summary>
        public virtual object Clone()
        {
            return     this.CloneFields();
        }
        #endregion
        #region 模块数量

        /// <summary>
        /// Defaults to 1. LoadXmlNode writes this field directly, so loading never triggers
        /// AmountChange.
        /// </summary>
        protected decimal m_amount = 1m;
        public decimal Amount
        {
            get { return m_amount; }
            set
            {
                m_amount = value;
                // Runs after the new value is stored, so an override can read Amount and see the
                // new quantity.
                AmountChange(m_amount);
            }
        }
        #endregion

        #region 模块造价
      public string Code;
        public string Name;
        public string Unit;
        private decimal m_moudleCost;
        public decimal ModuleCost
        {
            get { return m_moudleCost; }
            set
            {
                m_moudleCost = value;
            }
        }

        public decimal TotalCost
        {
            get { return totalCost; }
            set { totalCost = value; }
        }
        public decimal EquipmentFee
        {
            get { return equipmentFee; }
            set { equipmentFee = value; }
        }
        /// <summary>
        /// MateriaFee is a plain stored value and is independent of the computed MaterialFee below.
        /// </summary>
        public decimal MateriaFee
        {
            get { return materiaFee; }
            set { materiaFee = value; }
        }
        public decimal DiffTaxFee
        {
            get { return diffTaxFee; }
            set {diffTaxFee = value; }
        }
        public decimal MaterialFee
        {
            get
            {
                // Sums MaterialFee over the "合计" entries of both lists, and a list whose lookup
                // gives null adds nothing. For example, 300 in one list and 200 in the other give
                // 500, and a module with no "合计" entries gives 0.
                TypicalFeeEntity instTypical = this.BuildTypicalFee["合计"];
                TypicalFeeEntity buildTypical = this.InstallTypicalFee["合计"];
                decimal total = 0;
                if (instTypical != null)
                {
                    total += instTypical.MaterialFee;
                }
                if (buildTypical != null)
                {
                    total += buildTypical.MaterialFee;
                }
                return total;
            }
        }
        public decimal TotalFee
        {
            get
            {
                // Same pattern as MaterialFee, summing TotalFee from the "合计" entry of each of the
                // two lists.
                TypicalFeeEntity instTypical = this.BuildTypicalFee["合计"];
                TypicalFeeEntity buildTypical = this.InstallTypicalFee["合计"];
                decimal total = 0;
                if (instTypical != null)
                {
                    total += instTypical.TotalFee;
                }
                if (buildTypical != null)
                {
                    total += buildTypical.TotalFee;
                }
                return total;
            }
        }
        private decimal totalCost;
        private decimal equipmentFee;
        private decimal materiaFee;
        private decimal diffTaxFee;
        #endregion


        #region 区分地区（集团利用、浦东、一般地区）
        /// <summary>
        /// Defaults to OTHER and changes only when LoadXmlNode finds a non-blank 网络区域 value or code
        /// assigns it.
        /// </summary>
        private NetworkArea m_area = NetworkArea.OTHER;
        public NetworkArea Area
        {
            get { return m_area; }
            set {
                m_area = value;
                
            }
        }
        #endregion

        #region 模块专业属性
        /// <summary>
        /// 模块专业属性
        /// </summary>
        public ModelProjectType ProjectType = ModelProjectType.UNKNOW_TYPE;

        private ModelProfessionalType professinalType;
        public ModelProfessionalType ProfessinalType
        {
            get { return professinalType; }
            set { professinalType = value; }
        }
        #endregion

        #region 模块描述
        public string ModuleType = "";
        public string ModuleDescribe = "";
        #endregion

        #region 典型费用(根据建安和价差来区分)
       public  TypicalFeeList<TypicalFeeEntity> BuildTypicalFee = new TypicalFeeList<TypicalFeeEntity>();
        public TypicalFeeList<TypicalFeeEntity> InstallTypicalFee = new TypicalFeeList<TypicalFeeEntity>();
        #endregion

        #region 构造函数
        public ModuleCommonEntity()
        {
            this.Expanded = false;
        }
         #endregion

        #region 典型模块的参数信息
        private LibBaseInfoEntity tpicalBaseInfo;
        public LibBaseInfoEntity TypicalBaseInfo
        {
            get { return tpicalBaseInfo; }
            set { tpicalBaseInfo = value; }
        }
        #endregion

        #region 泛型实现
        public override string GetCatalogName()
        {
            // Joins Code and Name with one space; because string concatenation treats null as
            // empty, a new entity with neither set yields a single space.
            return this.Code + " " + this.Name;
        }

        #endregion

        public ModuleCommonEntity CloneFields()
        {
            // The shallow copy already duplicates value fields and strings; the steps below
            // replace the reference-type collections so that the copy does not share them with the
            // source.
            ModuleCommonEntity entity = this.MemberwiseClone() as ModuleCommonEntity;
            // The copy shares the same LibBaseInfoEntity instance as the source.
            entity.TypicalBaseInfo = this.tpicalBaseInfo;
            entity.Children = new DataList<ResStandardDesignCatalogEntity>();
            // Every child must be a ModuleCommonEntity, because foreach casts each one. The
            // virtual Clone lets each child's own override run, and each copy is re-parented to
            // the new entity.
            foreach (ModuleCommonEntity item in this.Children)
            {
                ModuleCommonEntity entity1 = item.Clone() as ModuleCommonEntity;
                entity1.Parent = entity;
                entity.Children.Add(entity1);
            }
            entity.BuildTypicalFee = new TypicalFeeList<TypicalFeeEntity>();
            foreach (TypicalFeeEntity item in this.BuildTypicalFee)
            {
                TypicalFeeEntity cloneItem = item;
                // Each fee entry is cloned into a new list, so later roll-ups on the copy do not
                // change the source's fee figures.
                TypicalFeeEntity newItem = cloneItem.Clone() as TypicalFeeEntity;
                entity.BuildTypicalFee.Add(newItem);
            }

            entity.InstallTypicalFee = new TypicalFeeList<TypicalFeeEntity>();
            foreach (TypicalFeeEntity item in this.InstallTypicalFee)
            {
                TypicalFeeEntity cloneItem = item;
                TypicalFeeEntity newItem = cloneItem.Clone() as TypicalFeeEntity;
                entity.InstallTypicalFee.Add(newItem);
            }

            return entity;
        }

        /// <summary>
        /// Node must not be null. The method adds to the existing fee lists without clearing them,
        /// so calling it twice on one entity duplicates the fee entries. It always returns true.
        /// </summary>
        public bool LoadXmlNode(XmlNodeExtend node)
        {
            string guid = node.GetAttribute("GUID");
            // StorageGuid is replaced only when the attribute is non-empty; otherwise the entity
            // keeps the GUID it already has.
            if (String.Empty != guid)
                this.StorageGuid = guid;
            m_amount = StringExtend.ToDecimal(node.GetAttribute("数量"));
            Code = node.GetAttribute("编号");
            Name = node.GetAttribute("名称");
            Unit = node.GetAttribute("单位");
            ModuleType = node.GetAttribute("ModuleType");
            ModuleDescribe = node.GetAttribute("ModuleDescribe");
            ModuleCost = StringExtend.ToDecimal(node.GetAttribute("模块造价"));
            if (!StringExtend.IsBlank(node.GetAttribute("所属专业")))
            {
                // Enum.Parse throws on a name the enum does not define, while a blank attribute
                // leaves the default; this applies to all three classification attributes below.
                ProfessinalType = (ModelProfessionalType)Enum.Parse(typeof(ModelProfessionalType), node.GetAttribute("所属专业"));
            }
            if (!StringExtend.IsBlank(node.GetAttribute("网络区域")))
            {
                Area = (NetworkArea)Enum.Parse(typeof(NetworkArea), node.GetAttribute("网络区域"));
            }
            if (!StringExtend.IsBlank(node.GetAttribute("所属工程类别")))
            {
                ProjectType = (ModelProjectType)Enum.Parse(typeof(ModelProjectType), node.GetAttribute("所属工程类别"));
            }

            List<XmlNodeExtend> buildTypicalFeenodes = node.GetChildrenByName("BuildTypicalFee");
            foreach (XmlNodeExtend buildTypicalFee in buildTypicalFeenodes)
            {
                TypicalFeeEntity feeEntity = new TypicalFeeEntity();
                // A fee element whose load returns false is skipped rather than failing the whole
                // module.
                if (feeEntity.LoadXmlStorage(buildTypicalFee))
                {
                    this.BuildTypicalFee.Add(feeEntity);
                }
            }
            List<XmlNodeExtend> installTypicalFeenodes = node.GetChildrenByName("InstallTypicalFee");
            foreach (XmlNodeExtend buildTypicalFee in installTypicalFeenodes)
            {
                TypicalFeeEntity feeEntity = new TypicalFeeEntity();
                if (feeEntity.LoadXmlStorage(buildTypicalFee))
                {
                    this.InstallTypicalFee.Add(feeEntity);
                }
            }
            return true;
        }
        /// <summary>
        /// This method does not set the element name, so the caller has to name the node. Enum
        /// values are written as names, which LoadXmlNode parses back with Enum.Parse.
        /// </summary>
        public bool SaveXmlNode(XmlNodeExtend node)
        {
            node.SetAttribute("GUID", StorageGuid);
            node.SetAttribute("数量", this.Amount.ToString());
            node.SetAttribute("编号", Code);
            node.SetAttribute("名称", Name);
            node.SetAttribute("单位", Unit);
            node.SetAttribute("ModuleType", ModuleType);
            node.SetAttribute("ModuleDescribe", ModuleDescribe);
            node.SetAttribute("模块造价", ModuleCost.ToString());
            node.SetAttribute("所属专业", ProfessinalType.ToString());
            node.SetAttribute("所属工程类别", ProjectType.ToString());
            node.SetAttribute("网络区域", Area.ToString());

            foreach (TypicalFeeEntity item in this.BuildTypicalFee)
            {
                TypicalFeeEntity feeEntity = item;
                XmlNodeExtend feeNode = new XmlNodeExtend();
                feeNode.Name = "BuildTypicalFee";
                // A fee entry whose save returns false is left out of the output, but the method
                // still returns true.
                if (feeEntity.SaveXmlStorage(feeNode))
                {
                    node.AddChild(feeNode);
                }
            }

            foreach (TypicalFeeEntity item in this.InstallTypicalFee)
            {
                TypicalFeeEntity feeEntity = item;
                XmlNodeExtend feeNode = new XmlNodeExtend();
                feeNode.Name = "InstallTypicalFee";
                if (feeEntity.SaveXmlStorage(feeNode))
                {
                    node.AddChild(feeNode);
                }
            }
            return true;
        }



        #region 方法
        /// <summary>
        /// 计算费用
        /// </summary>
        public override bool Calculate()
        {
            // The base version performs no calculation and returns false.
            return false;


        }
        /// <summary>
        /// 改变工程数量触发的动作
        /// </summary>
        /// <param name="amount"></param>
        protected virtual void AmountChange(decimal amount)
        {
        }
        /// <summary>
        /// 获取模块造价
        /// </summary>
        /// <returns></returns>
        protected virtual decimal GetModuleCost()
        {
            // The base version reports a module cost of 0.
            return 0;
        }

        #endregion
    }
}
