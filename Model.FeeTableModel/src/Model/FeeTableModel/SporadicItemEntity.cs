/*
 * Holds a tree of entries that carry Amount, Unit, UnitPrice, Tax and TotalPrice, and moves it to
 * and from XML. Each FEE_ITEM element under a node maps to one child entity. The parent reads or
 * writes that child's attributes, then recurses into it, so nested FEE_ITEM elements become
 * grandchildren. The entity passed to the top call contributes only its children, never its own
 * fields.
 */
namespace Model.FeeTableModel
{
    using Base.BaseData;
    using Base.BaseSetting;
    using Data.DataAccess;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class SporadicItemEntity : DataTreeBase<SporadicItemEntity>
    {
        private decimal m_amount = 0M;
        private string m_code = string.Empty;
        private string m_name = string.Empty;
        private string m_orderId = string.Empty;
        private string m_remark = string.Empty;
        private decimal m_tax = 0M;
        private decimal m_totalPrice = 0M;
        private decimal m_unitPrice = 0M;
        private string m_unit = string.Empty;

        /// <summary>
        /// Returns false on a null node or null Attributes. Returns true when no FEE_ITEM elements
        /// exist, which is how the recursion ends at a leaf. New children are appended to any
        /// already present, so a second load into the same entity duplicates them.
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if ((node == null) || (null == node.Attributes))
            {
                return false;
            }
            List<XmlNodeExtend> childrenByName = node.GetChildrenByName("FEE_ITEM");
            if ((childrenByName == null) || (childrenByName.Count == 0))
            {
                return true;
            }
            foreach (XmlNodeExtend extend in childrenByName)
            {
                SporadicItemEntity itemEntity = new SporadicItemEntity();
                itemEntity.OrderID = extend.GetAttribute("序号");
                itemEntity.Code = extend.GetAttribute("项目编号");
                itemEntity.Name = extend.GetAttribute("项目名称");
                itemEntity.Unit = extend.GetAttribute("计量单位");
                // Only Amount's setter applies rounding. UnitPrice, Tax and TotalPrice keep the
                // parsed value, so TotalPrice is taken from the file and never computed from
                // Amount, UnitPrice and Tax.
                itemEntity.Amount = CommonFunctions.ToDecimal(extend.GetAttribute("数量"));
                itemEntity.UnitPrice = CommonFunctions.ToDecimal(extend.GetAttribute("单价"));
                itemEntity.Tax = CommonFunctions.ToDecimal(extend.GetAttribute("税金"));
                itemEntity.TotalPrice = CommonFunctions.ToDecimal(extend.GetAttribute("合计"));
                itemEntity.Remark = extend.GetAttribute("备注");
                // The child is attached before its subtree loads. A failed nested load returns
                // false at once, leaving this child and earlier siblings in place.
                base.AddChild(itemEntity, -1);
                if (!itemEntity.LoadXmlStorage(extend))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes one FEE_ITEM element per child, using the same attribute names that
        /// LoadXmlStorage reads, and recurses into each one. Returns false on a null node, or as
        /// soon as a child's save fails, leaving the elements already added in node.
        /// </summary>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
            {
                return false;
            }
            foreach (SporadicItemEntity entity in base.Children)
            {
                XmlNodeExtend extend = new XmlNodeExtend();
                extend.Name = "FEE_ITEM";
                extend.SetAttribute("序号", entity.OrderID);
                extend.SetAttribute("项目编号", entity.Code);
                extend.SetAttribute("项目名称", entity.Name);
                extend.SetAttribute("计量单位", entity.Unit);
                // decimal.ToString() uses the current culture, so the decimal separator written
                // here follows the culture active when saving.
                extend.SetAttribute("数量", entity.Amount.ToString());
                extend.SetAttribute("单价", entity.UnitPrice.ToString());
                extend.SetAttribute("税金", entity.Tax.ToString());
                extend.SetAttribute("合计", entity.TotalPrice.ToString());
                extend.SetAttribute("备注", entity.Remark);
                node.AddChild(extend);
                if (!entity.SaveXmlStorage(extend))
                {
                    return false;
                }
            }
            return true;
        }

        public decimal Amount
        {
            get
            {
                return this.m_amount;
            }
            set
            {
                // Stored as NumberExtend.RoundAs(value, 4). Every assignment, including the one in
                // LoadXmlStorage, passes through this setter.
                this.m_amount = NumberExtend.RoundAs(value, 4);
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

        public decimal Tax
        {
            get
            {
                return this.m_tax;
            }
            set
            {
                this.m_tax = value;
            }
        }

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

        public decimal UnitPrice
        {
            get
            {
                return this.m_unitPrice;
            }
            set
            {
                this.m_unitPrice = value;
            }
        }

        public string Unit
        {
            get
            {
                return this.m_unit;
            }
            set
            {
                this.m_unit = value;
            }
        }
    }
}
