/*
 * A mix-ratio quantity item whose combined market price is the sum of its material children's
 * prices. The sum is recalculated lazily whenever NeedCalc is set. The item reads and writes its
 * own attributes and its children to a MIXTURERATIO_ITEM XML node, and reports its kind as
 * MIXTURERATIO to the front end.
 */
using Base.BaseData;
using Data.DataAccess;
using Base.BaseSetting;

namespace Model.ResourceModel
{
    /// <summary>
    /// 混合类实例项
    /// </summary>
    public class ResMixtureQuantityEntity : ResQuantityBaseEntity
    {
        /// <summary>
        /// 规格
        /// </summary>
        public string Specification = "";

        /// <summary>
        /// 综合市场价格（元/单位）
        /// </summary>
        decimal m_totalMarketPrice = 0m;

        /// <summary>
        /// 综合市场价格（元/单位）
        /// </summary>
        public decimal TotalMarketPrice
        {
            // The stored value is kept unrounded. Each read first runs Calc when NeedCalc is set,
            // and then returns the value rounded to ScaleTotal.
            get
            {
                if (NeedCalc)
                {
                    Calc();
                }
                return m_totalMarketPrice.RoundAs(ResQuantityBaseEntity.ScaleTotal);
            }
            set
            {
                m_totalMarketPrice = value;
            }
        }

        /// <summary>
        /// 资源的类型，用于前台类型的转换
        /// </summary>
        public override DefineEnum.QuantityType GetQuantityType()
        {
            return DefineEnum.QuantityType.MIXTURERATIO;
        }

        /// <summary>
        /// 计算混合类型右边的子类对象
        /// </summary>
        protected override bool CalcQuantity()
        {
            // Resets the total through the setter and then accumulates. Each += reads back through
            // the getter, so the running sum is rounded to ScaleTotal after every addition, not
            // only at the end.
            TotalMarketPrice = 0m;
            foreach (var item in Children)
            {
                // Only material children are added. Children of any other type contribute nothing,
                // and a mixture with no material children ends at 0.
                ResMaterialQuantityEntity materialItem = item as ResMaterialQuantityEntity;
                if (materialItem != null)
                {
                    TotalMarketPrice += materialItem.TotalMarketPrice;
                }
            }

            return true;
        }
        
        /// <summary>
        /// 读取XML
        /// </summary>
        /// <param name="node">xml节点</param>
        /// <returns>是否读取成功</returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            this.Code = node.GetAttribute("编号");
            this.Name = node.GetAttribute("名称");
            FormulaForSave = node.GetAttribute("计算公式");
            this.Unit = node.GetAttribute("单位");
            BelongCatalog = node.GetAttribute("所属项目划分");
            Amount = node.GetAttribute("工程量").ToDecimal();

            //是否乘上级数量
            if ("" != node.GetAttribute("是否乘上级数量"))
            {
                UseParentAmount = node.GetAttribute("是否乘上级数量").ToBool();
            }
            if ("" != node.GetAttribute("是否除单位"))
            {
                DevUnit = node.GetAttribute("是否除单位").ToBool();
            }
            this.Specification = node.GetAttribute("规格");
            // Children are read after the item's own attributes, from the same node.
            this.LoadChildrenXmlStorage(node);
            return true;
        }

        /// <summary>
        /// 保存XML
        /// </summary>
        /// <param name="node">xml节点</param>
        /// <returns>是否保存成功</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // The element name is fixed, whatever name the node had before.
            node.Name = "MIXTURERATIO_ITEM";//默认都是硬编码
            //是否除单位
            if ("" != node.GetAttribute("是否除单位"))
            {
                DevUnit = node.GetAttribute("是否除单位").ToBool();
            }
            node.SetAttribute("是否除单位", DevUnit.ToString());

            node.SetAttribute("编号", this.Code);
            node.SetAttribute("名称", this.Name);
            node.SetAttribute("计算公式", FormulaForSave);
            node.SetAttribute("单位", this.Unit);
            node.SetAttribute("所属项目划分", BelongCatalog);
            node.SetAttribute("工程量", this.Amount.ToString());

            node.SetAttribute("是否乘上级数量", UseParentAmount.ToString());
            node.SetAttribute("规格", Specification);
            // Children are written into the same node after all of the item's own attributes.
            this.SaveChildrenXmlStorage(node);
            return true;
        }
    }
}
