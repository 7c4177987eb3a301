/*
 * Holds a summary fee table as a tree of rows, where every fee column carries both a decimal value
 * and the formula string behind it, alongside identity fields, a remark and a visibility flag.
 * Each node persists only its children: SaveXmlStorage writes every child as a FEE_ITEM element
 * and recurses into that element, and LoadXmlStorage rebuilds children from FEE_ITEM elements the
 * same way. The XML nesting therefore mirrors the Children hierarchy, while the root's own fields
 * are never stored. Clone rebuilds the child lists so a copied tree can be edited without touching
 * the source, and the string indexer looks rows up by Code.
 */
namespace Model.FeeTableModel
{
    using Base.BaseData;
    using Base.BaseSetting;
    using Data.DataAccess;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Summary fee table row. Every amount has a matching formula string, and both the formula and
    /// its last value are persisted. ErrorVar and Formula are not written to XML.
    /// </summary>
    public class TotalFeeEntity : DataTreeBase<TotalFeeEntity>, ICloneable
    {
        /// <summary>
        /// Each decimal value field has a formula string partner, and the load and save methods map
        /// every pair to two attributes: the value under one name and the formula under that name
        /// followed by 公式.
        /// </summary>
        private decimal m_amount = 0M;
        private string m_amountFormula = string.Empty;
        /// <summary>
        /// These fields have no initializer, so on a new object the formula strings start as null
        /// rather than empty, unlike their neighbours.
        /// </summary>
        private decimal m_backOutFee;
        private string m_backOutFeeFormula;
        private decimal m_buildProjectFee = 0M;
        private string m_buildProjectFeeFormula = string.Empty;
        private string m_code = string.Empty;
        /// <summary>
        /// Like the back-out pair, this pair and the main project, unit investment, fittings and
        /// material equipment pairs have no initializer, so SaveXmlStorage passes null formulas to
        /// SetAttribute for any of them never assigned.
        /// </summary>
        private decimal m_constructFee;
        private string m_constructFeeFormula;
        private decimal m_equipmentBuyFee = 0M;
        private string m_equipmentBuyFeeFormula = string.Empty;
        private decimal m_especialFee = 0M;
        private string m_especialFeeFormula = string.Empty;
        private string m_formula = string.Empty;
        private decimal m_installProjectFee = 0M;
        private string m_installProjectFeeFormula = string.Empty;
        private decimal m_mainProjectFee;
        private string m_mainProjectFeeFormula;
        private string m_name = string.Empty;
        private string m_orderId = string.Empty;
        private decimal m_otherFee = 0M;
        private string m_otherFeeFormula = string.Empty;
        private string m_Remark = string.Empty;
        private decimal m_staticPercent = 0M;
        private string m_staticPercentFormula = string.Empty;
        private decimal m_totalPrice = 0M;
        private string m_totalPriceFormula = string.Empty;
        private decimal m_unitInvest;
        private string m_unitInvestFormula;
        /// <summary>
        /// MemberwiseClone copies this reference, so a clone shares one ErrorVar list with its
        /// source until ErrorVar is reassigned.
        /// </summary>
        private List<string> m_errorVar=new List<string>();
        private bool m_visble = true;
        private string m_unit=string.Empty;
        private decimal m_fittingsFee;
        private string m_fittingsFeeFormula;
        private decimal m_materialEquipmentFee;
        private string m_materialEquipmentFeeFormula;

        /// <summary>
        /// Deep copies the child rows, but reference fields such as ErrorVar stay shared between
        /// the source and the copy.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies every field, including the reference behind Children and
            // whatever Parent the source had, so the top-level copy still reports the source's
            // parent while only its descendants are re-parented below.
            TotalFeeEntity entity = base.MemberwiseClone() as TotalFeeEntity;
            // Without this fresh list the copy and the source would share one child collection,
            // and adding or removing a row in either tree would change both.
            entity.Children = new DataList<TotalFeeEntity>();
            foreach (TotalFeeEntity entity2 in base.Children)
            {
                // Each child clones its own subtree first, so the whole hierarchy below it is
                // copied before the child is attached here.
                TotalFeeEntity item = entity2.Clone() as TotalFeeEntity;
                // Pointing the copied child at the new entity keeps any walk up the Parent chain
                // inside the copied tree instead of jumping back into the source.
                item.Parent = entity;
                entity.Children.Add(item);
            }
            return entity;
        }

        /// <summary>
        /// Rows are appended to the existing children. A missing FEE_ITEM list counts as success,
        /// and a failed subtree aborts the load with the partial tree left in place.
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // A node without an attribute collection is rejected even if it holds FEE_ITEM
            // children, so nothing is loaded and the caller sees false.
            if ((node == null) || (null == node.Attributes))
            {
                return false;
            }
            // Only elements named FEE_ITEM become rows; other children of the node are ignored
            // here.
            List<XmlNodeExtend> childrenByName = node.GetChildrenByName("FEE_ITEM");
            if ((childrenByName == null) || (childrenByName.Count == 0))
            {
                // An element with no FEE_ITEM children is a leaf, so returning true here is how
                // the recursion stops.
                return true;
            }
            foreach (XmlNodeExtend extend in childrenByName)
            {
                // A fresh row starts with its constructor defaults, so any field the loop below
                // does not assign, such as Formula and ErrorVar, keeps its default value.
                TotalFeeEntity itemEntity = new TotalFeeEntity();
                // The identity attributes are copied as strings without trimming or checks, so an
                // empty or duplicate code is loaded as is and later affects what the Code indexer
                // returns.
                itemEntity.OrderId = extend.GetAttribute("编号");
                itemEntity.Code = extend.GetAttribute("代号");
                itemEntity.Name = extend.GetAttribute("名称");
                itemEntity.Unit = extend.GetAttribute("单位");
                // GetAttribute's result for a missing attribute is stored as is, so older files
                // without the newer formula columns yield whatever it returns.
                itemEntity.BuildProjectFeeFormula = extend.GetAttribute("建筑工程费公式");
                itemEntity.InstallProjectFeeFormula = extend.GetAttribute("安装工程费公式");
                itemEntity.EquipmentBuyFeeFormula = extend.GetAttribute("设备购置费公式");
                itemEntity.OtherFeeFormula = extend.GetAttribute("其他费用公式");
                itemEntity.EspecialFeeFormula = extend.GetAttribute("特殊项目费公式");
                itemEntity.TotalPriceFormula = extend.GetAttribute("合计公式");
                itemEntity.StaticPercentFormula = extend.GetAttribute("占静态投资比例公式");
                itemEntity.UnitInvestFormula = extend.GetAttribute("单位投资公式");
                itemEntity.AmountFormula = extend.GetAttribute("工程量公式");
                itemEntity.ConstructFeeFormula = extend.GetAttribute("施工费公式");
                itemEntity.MaterialEquipmentFeeFormula = extend.GetAttribute("甲供材料设备费公式");
                itemEntity.MainProjectFeeFormula = extend.GetAttribute("检修工程费公式");
                itemEntity.FittingsFeeFormula = extend.GetAttribute("配件购置费公式");
                itemEntity.BackOutFeeFormula = extend.GetAttribute("拆除工程费公式");
                // Values are read with StringExtend.ToDecimal, whereas the other tables use
                // CommonFunctions.ToDecimal, so malformed input may be handled differently.
                itemEntity.BuildProjectFee = StringExtend.ToDecimal(extend.GetAttribute("建筑工程费"));
                itemEntity.InstallProjectFee = StringExtend.ToDecimal(extend.GetAttribute("安装工程费"));
                itemEntity.EquipmentBuyFee = StringExtend.ToDecimal(extend.GetAttribute("设备购置费"));
                itemEntity.OtherFee = StringExtend.ToDecimal(extend.GetAttribute("其他费用"));
                itemEntity.EspecialFee = StringExtend.ToDecimal(extend.GetAttribute("特殊项目费"));
                itemEntity.TotalPrice = StringExtend.ToDecimal(extend.GetAttribute("合计"));
                itemEntity.StaticPercent = StringExtend.ToDecimal(extend.GetAttribute("占静态投资比例"));
                itemEntity.UnitInvest = StringExtend.ToDecimal(extend.GetAttribute("单位投资"));
                itemEntity.Amount = StringExtend.ToDecimal(extend.GetAttribute("工程量"));
                itemEntity.ConstructFee = StringExtend.ToDecimal(extend.GetAttribute("施工费"));
                itemEntity.MaterialEquipmentFee = StringExtend.ToDecimal(extend.GetAttribute("甲供材料设备费"));
                itemEntity.MainProjectFee = StringExtend.ToDecimal(extend.GetAttribute("检修工程费"));
                itemEntity.FittingsFee = StringExtend.ToDecimal(extend.GetAttribute("配件购置费"));
                itemEntity.BackOutFee = StringExtend.ToDecimal(extend.GetAttribute("拆除工程费"));
                // Each setter only stores its value, so the order of these assignments does not
                // matter.
                itemEntity.Remark = extend.GetAttribute("备注");
                // When the visibility attribute is absent or blank, the row keeps its default of
                // visible, so files written before this column existed still show every row.
                if (!extend.GetAttribute("是否显示").IsBlank())
                {
                    // The attribute is fetched a second time here; any value that the ToBool
                    // extension maps to false hides the row.
                    itemEntity.IsRowVisble = extend.GetAttribute("是否显示").ToBool();
                }
                // The row is attached before its own subtree loads, so a failure deeper down still
                // leaves it and its partially loaded children in this node.
                base.AddChild(itemEntity, -1);
                // The same element supplies this row's attributes and, through recursion, its
                // nested FEE_ITEM children, so depth in the file becomes depth in the tree.
                if (!itemEntity.LoadXmlStorage(extend))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Appends one FEE_ITEM element per child into the given node and returns false only for a
        /// null node or a failed subtree; elements added before a failure stay in the node.
        /// </summary>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
            {
                return false;
            }
            // A row's own fields are written only by its parent's loop, so a root row's own code,
            // name and amounts never reach the file.
            foreach (TotalFeeEntity entity in base.Children)
            {
                XmlNodeExtend extend = new XmlNodeExtend();
                extend.Name = "FEE_ITEM";
                extend.SetAttribute("编号", entity.OrderId);
                extend.SetAttribute("代号", entity.Code);
                extend.SetAttribute("名称", entity.Name);
                extend.SetAttribute("单位", entity.Unit);
                extend.SetAttribute("建筑工程费公式", entity.BuildProjectFeeFormula);
                extend.SetAttribute("安装工程费公式", entity.InstallProjectFeeFormula);
                extend.SetAttribute("设备购置费公式", entity.EquipmentBuyFeeFormula);
                extend.SetAttribute("其他费用公式", entity.OtherFeeFormula);
                extend.SetAttribute("特殊项目费公式", entity.EspecialFeeFormula);
                extend.SetAttribute("合计公式", entity.TotalPriceFormula);
                extend.SetAttribute("占静态投资比例公式", entity.StaticPercentFormula);
                extend.SetAttribute("单位投资公式", entity.UnitInvestFormula);
                extend.SetAttribute("工程量公式", entity.AmountFormula);
                extend.SetAttribute("施工费公式", entity.ConstructFeeFormula);
                extend.SetAttribute("甲供材料设备费公式", entity.MaterialEquipmentFeeFormula);
                extend.SetAttribute("检修工程费公式", entity.MainProjectFeeFormula);
                extend.SetAttribute("配件购置费公式", entity.FittingsFeeFormula);
                extend.SetAttribute("拆除工程费公式", entity.BackOutFeeFormula);
                // decimal.ToString keeps the value's scale and uses the current culture, so
                // 1234.50M is written as 1234.50 in a culture with a dot separator, and reading it
                // back depends on ToDecimal accepting that form.
                extend.SetAttribute("建筑工程费", entity.BuildProjectFee.ToString());
                extend.SetAttribute("安装工程费", entity.InstallProjectFee.ToString());
                extend.SetAttribute("设备购置费", entity.EquipmentBuyFee.ToString());
                extend.SetAttribute("其他费用", entity.OtherFee.ToString());
                extend.SetAttribute("特殊项目费", entity.EspecialFee.ToString());
                extend.SetAttribute("合计", entity.TotalPrice.ToString());
                extend.SetAttribute("占静态投资比例", entity.StaticPercent.ToString());
                extend.SetAttribute("单位投资", entity.UnitInvest.ToString());
                extend.SetAttribute("工程量", entity.Amount.ToString());
                extend.SetAttribute("施工费", entity.ConstructFee.ToString());
                extend.SetAttribute("甲供材料设备费", entity.MaterialEquipmentFee.ToString());
                extend.SetAttribute("检修工程费", entity.MainProjectFee.ToString());
                extend.SetAttribute("配件购置费", entity.FittingsFee.ToString());
                extend.SetAttribute("拆除工程费", entity.BackOutFee.ToString());
                extend.SetAttribute("备注", entity.Remark);
                // Written with bool.ToString, as "True" or "False", which the load path reads back
                // through ToBool.
                extend.SetAttribute("是否显示", entity.IsRowVisble.ToString());
                // The element joins the parent before its own children are written into it, so the
                // recursive call below fills an element already in the tree.
                node.AddChild(extend);
                if (!entity.SaveXmlStorage(extend))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Finds the first row whose Code matches, in the enumeration order of the base class; the
        /// result is null when none does. With duplicate codes only the first is returned.
        /// </summary>
        public TotalFeeEntity this[string code]
        {
            get
            {
                // The lambda uses string equality, which is ordinal and case-sensitive, so "A1"
                // does not match "a1"; a null code matches only rows whose Code is null.
                return base.GetEnumerator().Find(item => item.Code == code);
            }
        }

        /// <summary>
        /// Like every property here, the setter stores the value without validation or
        /// notification, so keeping a value in step with its formula is up to the caller.
        /// </summary>
        public decimal Amount
        {
            get
            {
                return this.m_amount;
            }
            set
            {
                this.m_amount = value;
            }
        }

        public string AmountFormula
        {
            get
            {
                return this.m_amountFormula;
            }
            set
            {
                this.m_amountFormula = value;
            }
        }

        public decimal BackOutFee
        {
            get
            {
                return this.m_backOutFee;
            }
            set
            {
                this.m_backOutFee = value;
            }
        }

        public string BackOutFeeFormula
        {
            get
            {
                return this.m_backOutFeeFormula;
            }
            set
            {
                this.m_backOutFeeFormula = value;
            }
        }

        public decimal BuildProjectFee
        {
            get
            {
                return this.m_buildProjectFee;
            }
            set
            {
                this.m_buildProjectFee = value;
            }
        }

        public string BuildProjectFeeFormula
        {
            get
            {
                return this.m_buildProjectFeeFormula;
            }
            set
            {
                this.m_buildProjectFeeFormula = value;
            }
        }

        public string Code
        {
            get
            {
                return this.m_code;
            }
            set
            {
                this.m_code = value;
            }
        }

        public decimal ConstructFee
        {
            get
            {
                return this.m_constructFee;
            }
            set
            {
                this.m_constructFee = value;
            }
        }

        public string ConstructFeeFormula
        {
            get
            {
                return this.m_constructFeeFormula;
            }
            set
            {
                this.m_constructFeeFormula = value;
            }
        }

        public decimal EquipmentBuyFee
        {
            get
            {
                return this.m_equipmentBuyFee;
            }
            set
            {
                this.m_equipmentBuyFee = value;
            }
        }

        public string EquipmentBuyFeeFormula
        {
            get
            {
                return this.m_equipmentBuyFeeFormula;
            }
            set
            {
                this.m_equipmentBuyFeeFormula = value;
            }
        }

        public decimal EspecialFee
        {
            get
            {
                return this.m_especialFee;
            }
            set
            {
                this.m_especialFee = value;
            }
        }

        public string EspecialFeeFormula
        {
            get
            {
                return this.m_especialFeeFormula;
            }
            set
            {
                this.m_especialFeeFormula = value;
            }
        }

        /// <summary>
        /// A single formula kept beside the per-column ones; neither LoadXmlStorage nor
        /// SaveXmlStorage reads or writes it, so after a load it is the empty string.
        /// </summary>
        public string Formula
        {
            get
            {
                return this.m_formula;
            }
            set
            {
                this.m_formula = value;
            }
        }

        public decimal InstallProjectFee
        {
            get
            {
                return this.m_installProjectFee;
            }
            set
            {
                this.m_installProjectFee = value;
            }
        }

        public string InstallProjectFeeFormula
        {
            get
            {
                return this.m_installProjectFeeFormula;
            }
            set
            {
                this.m_installProjectFeeFormula = value;
            }
        }

        public decimal MainProjectFee
        {
            get
            {
                return this.m_mainProjectFee;
            }
            set
            {
                this.m_mainProjectFee = value;
            }
        }

        public string MainProjectFeeFormula
        {
            get
            {
                return this.m_mainProjectFeeFormula;
            }
            set
            {
                this.m_mainProjectFeeFormula = value;
            }
        }

        public string Name
        {
            get
            {
                return this.m_name;
            }
            set
            {
                this.m_name = value;
            }
        }

        public string OrderId
        {
            get
            {
                return this.m_orderId;
            }
            set
            {
                this.m_orderId = value;
            }
        }

        public decimal OtherFee
        {
            get
            {
                return this.m_otherFee;
            }
            set
            {
                this.m_otherFee = value;
            }
        }

        public string OtherFeeFormula
        {
            get
            {
                return this.m_otherFeeFormula;
            }
            set
            {
                this.m_otherFeeFormula = value;
            }
        }

        public string Remark
        {
            get
            {
                return this.m_Remark;
            }
            set
            {
                this.m_Remark = value;
            }
        }

        /// <summary>
        /// Stored exactly as given and saved with decimal.ToString; nothing here scales it, so 0.25
        /// and 25 round-trip as different values.
        /// </summary>
        public decimal StaticPercent
        {
            get
            {
                return this.m_staticPercent;
            }
            set
            {
                this.m_staticPercent = value;
            }
        }

        public string StaticPercentFormula
        {
            get
            {
                return this.m_staticPercentFormula;
            }
            set
            {
                this.m_staticPercentFormula = value;
            }
        }

        /// <summary>
        /// Not computed from the other fees in this class; it holds whatever was assigned or loaded
        /// from its attribute.
        /// </summary>
        public decimal TotalPrice
        {
            get
            {
                return this.m_totalPrice;
            }
            set
            {
                this.m_totalPrice = value;
            }
        }

        public string TotalPriceFormula
        {
            get
            {
                return this.m_totalPriceFormula;
            }
            set
            {
                this.m_totalPriceFormula = value;
            }
        }

        /// <summary>
        /// Stored as given; no division by Amount or any other value happens in this class.
        /// </summary>
        public decimal UnitInvest
        {
            get
            {
                return this.m_unitInvest;
            }
            set
            {
                this.m_unitInvest = value;
            }
        }

        public string UnitInvestFormula
        {
            get
            {
                return this.m_unitInvestFormula;
            }
            set
            {
                this.m_unitInvestFormula = value;
            }
        }

        /// <summary>
        /// Starts as the empty string and round-trips through its own attribute like the other
        /// identity fields.
        /// </summary>
        public string Unit
        {
            get { return m_unit; }
            set { m_unit = value; }
        }

        /// <summary>
        /// Not serialized; the list survives only in memory and is shared by clones.
        /// </summary>
        public List<string> ErrorVar
        {
            // A null assignment is stored as is, so later readers of ErrorVar then get null.
            get { return m_errorVar; }
            set { m_errorVar = value; }
        }


        /// <summary>
        /// Defaults to true; it is saved with every row and restored only when the stored value is
        /// not blank.
        /// </summary>
        public bool IsRowVisble
        {
            get { return m_visble; }
            set { m_visble = value; }
        }


        /// <summary>
        /// This pair and the material equipment pair below start at zero with null formulas and are
        /// loaded and saved like the other columns.
        /// </summary>
        public decimal FittingsFee
        {
            get { return m_fittingsFee; }
            set { m_fittingsFee = value; }
        }

        public string FittingsFeeFormula
        {
            get { return m_fittingsFeeFormula; }
            set { m_fittingsFeeFormula = value; }
        }

        public decimal MaterialEquipmentFee
        {
            get { return m_materialEquipmentFee; }
            set { m_materialEquipmentFee = value; }
        }

        public string MaterialEquipmentFeeFormula
        {
            get { return m_materialEquipmentFeeFormula; }
            set { m_materialEquipmentFeeFormula = value; }
        }
    }
}
