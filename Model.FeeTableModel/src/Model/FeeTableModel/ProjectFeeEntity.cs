/*
 * Holds one node of a tree of fee items and moves it to and from XML. LoadXmlStorage and
 * SaveXmlStorage work only on the children of the node they are given. Each PROJECT_FEE_ITEM
 * element becomes one child entity: the parent reads or writes that child's attributes and then
 * recurses into it. Because of this, the fields of the entity passed to the top call never pass
 * through XML. Clone deep-copies a whole subtree, and the string indexer finds an item by Code.
 */
namespace Model.FeeTableModel
{
    using Base.BaseData;
    using Base.BaseSetting;
    using Data.DataAccess;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class ProjectFeeEntity : DataTreeBase<ProjectFeeEntity>, ICloneable
    {
        private string m_code = string.Empty;
        private string m_formula = string.Empty;
        private string m_name = string.Empty;
        private string m_orderId = string.Empty;
        private string m_remark = string.Empty;
        private decimal m_rate = 0M;
        private decimal m_totalPrice = 0M;

        /// <summary>
        /// Deep copy. MemberwiseClone copies the scalar fields and the reference to Children, so
        /// the copy is first given its own empty list. Without that new list, the copy and the
        /// original would share one Children list. Each child is then cloned recursively and
        /// attached to the copy through AddChild.
        /// </summary>
        public object Clone()
        {
            ProjectFeeEntity entity = base.MemberwiseClone() as ProjectFeeEntity;
            entity.Children = new DataList<ProjectFeeEntity>();
            foreach (ProjectFeeEntity entity2 in base.Children)
            {
                ProjectFeeEntity itemEntity = entity2.Clone() as ProjectFeeEntity;
                entity.AddChild(itemEntity, -1);
            }
            return entity;
        }

        /// <summary>
        /// Appends one child per PROJECT_FEE_ITEM element and recurses, so nested elements become
        /// grandchildren. Returns false on a null node or null Attributes, and true when there are
        /// no such elements, which is where the recursion ends at a leaf. Existing children are not
        /// cleared, so loading twice into the same entity duplicates them.
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if ((node == null) || (null == node.Attributes))
            {
                return false;
            }
            List<XmlNodeExtend> childrenByName = node.GetChildrenByName("PROJECT_FEE_ITEM");
            if ((childrenByName == null) || (childrenByName.Count == 0))
            {
                return true;
            }
            foreach (XmlNodeExtend extend in childrenByName)
            {
                ProjectFeeEntity itemEntity = new ProjectFeeEntity();
                itemEntity.OrderID = extend.GetAttribute("编号");
                itemEntity.Code = extend.GetAttribute("代号");
                itemEntity.Name = extend.GetAttribute("名称");
                itemEntity.Rate = CommonFunctions.ToDecimal(extend.GetAttribute("费率"));
                itemEntity.Totalprice = CommonFunctions.ToDecimal(extend.GetAttribute("合计"));
                itemEntity.Formula = extend.GetAttribute("计算公式");
                itemEntity.Remark = extend.GetAttribute("备注");
                // The child is attached before its own subtree loads. If that load returns false,
                // the loop stops, and the partly loaded child and earlier siblings stay in the
                // tree.
                base.AddChild(itemEntity, -1);
                if (!itemEntity.LoadXmlStorage(extend))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Mirrors LoadXmlStorage with the same attribute names, adding one PROJECT_FEE_ITEM
        /// element under node per child and then recursing into it. A false from any child stops
        /// the walk, and the elements already added stay in node.
        /// </summary>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
            {
                return false;
            }
            foreach (ProjectFeeEntity entity in base.Children)
            {
                XmlNodeExtend extend = new XmlNodeExtend();
                extend.Name = "PROJECT_FEE_ITEM";
                extend.SetAttribute("编号", entity.OrderID);
                extend.SetAttribute("代号", entity.Code);
                extend.SetAttribute("名称", entity.Name);
                // decimal.ToString() formats with the current culture, so the saved text follows
                // the culture active when saving.
                extend.SetAttribute("费率", entity.Rate.ToString());
                extend.SetAttribute("合计", entity.Totalprice.ToString());
                extend.SetAttribute("计算公式", entity.Formula);
                extend.SetAttribute("备注", entity.Remark);
                node.AddChild(extend);
                if (!entity.SaveXmlStorage(extend))
                {
                    return false;
                }
            }
            return true;
        }

        public ProjectFeeEntity this[string code]
        {
            get
            {
                // Matches Code with ordinal, case-sensitive string equality over what
                // base.GetEnumerator() returns.
                return base.GetEnumerator().Find(item => item.Code == code);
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

        public string OrderID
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

        public string Remark
        {
            get
            {
                return this.m_remark;
            }
            set
            {
                this.m_remark = value;
            }
        }

        public decimal Rate
        {
            get
            {
                return this.m_rate;
            }
            set
            {
                // Unlike Totalprice, Rate is stored as NumberExtend.RoundAs(value, 3), so reading
                // it back can differ from the value assigned. This includes the assignment made in
                // LoadXmlStorage.
                this.m_rate = NumberExtend.RoundAs(value, 3);
            }
        }

        public decimal Totalprice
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
    }
}
