/*
 * Models a single-fee quantity line: a unit price times an amount, with a remark and a list of
 * bill character items, stored as a SINGLEFEE_ITEM XML node. Setting MarketPrice marks the entry
 * as needing calculation, and reading TotalMarketPrice runs Calc while that flag is set;
 * CalcQuantity recomputes the total from price and amount. Loading assigns the price last, so a
 * freshly loaded entry computes its total on first read instead of reading one from the file. Both
 * prices are rounded to ScaleTotal on every read.
 */
using System.Collections.Generic;
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;


namespace Model.ResourceModel
{
    public class ResSingleFeeQuantityEntity : ResQuantityBaseEntity
    {
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark = string.Empty;

        /// <summary>
        /// 单价
        /// </summary>
        private decimal m_marketPrice = 0;
        /// <summary>
        /// The value is stored unrounded, but the getter rounds to
        /// ResQuantityBaseEntity.ScaleTotal, so calculations that go through this property see the
        /// rounded price.
        /// </summary>
        public decimal MarketPrice
        {
            set
            {
                this.NeedCalc = true;
                this.m_marketPrice = value;
            }
            get
            {
                return this.m_marketPrice.RoundAs(ResQuantityBaseEntity.ScaleTotal);
            }
        }

        /// <summary>
        /// 总价
        /// </summary>
        private decimal m_totalMarketPrice = 0;
        /// <summary>
        /// The getter recomputes first when NeedCalc is set. The setter stores the value without
        /// touching NeedCalc, so CalcQuantity can assign through it without marking the entry dirty
        /// again.
        /// </summary>
        public decimal TotalMarketPrice
        {
            get
            {
                if (this.NeedCalc)
                {
                    this.Calc();
                }
                return this.m_totalMarketPrice.RoundAs(ResQuantityBaseEntity.ScaleTotal);
            }
            set
            {
                this.m_totalMarketPrice = value;
            }
        }

        /// <summary>
        /// 用于汇编甲供材料表
        /// </summary>
        public List<ResBillCharacterItemEntity> BillCharacterItemList = new List<ResBillCharacterItemEntity>();

        public ResSingleFeeQuantityEntity()
        {
        }

        public override DefineEnum.QuantityType GetQuantityType()
        {
            return DefineEnum.QuantityType.SINGLEFEE;
        }

        protected override bool CalcQuantity()
        {
            // Both factors come through their getters, so the price is already rounded: a
            // MarketPrice of 12.5 and an Amount of 4 store a total of 50, which the
            // TotalMarketPrice getter then rounds to ScaleTotal.
            TotalMarketPrice = MarketPrice * Amount;

            return true;
        }

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            OrderID = node.GetAttribute("序号");
            Code = node.GetAttribute("编号");
            Name = node.GetAttribute("名称");
            FormulaForSave = node.GetAttribute("计算公式");
            Unit = node.GetAttribute("单位");
            BelongCatalog = node.GetAttribute("所属项目划分");
            Amount = node.GetAttribute("工程量").ToDecimal();
            Remark = node.GetAttribute("备注");

            // The two flags are overwritten only when their attribute is present and non-empty, so
            // a node without them leaves the current values in place.
            if ("" != node.GetAttribute("是否乘上级数量"))
            {
                UseParentAmount = node.GetAttribute("是否乘上级数量").ToBool();
            }
            if ("" != node.GetAttribute("是否除单位"))
            {
                DevUnit = node.GetAttribute("是否除单位").ToBool();
            }
            // The price is assigned through the property, which sets NeedCalc, so the total is
            // rebuilt on its next read; no total attribute is read.
            MarketPrice = node.GetAttribute("单价").ToDecimal();


            // Character items are optional on load and are appended to the existing list; items
            // that fail to load are skipped.
            XmlNodeExtend characterItemNode = node.GetFirstChildByName("BILL_GUIDE_CHARACTER");
            if (characterItemNode != null)
            {
                foreach (XmlNodeExtend curEntryNode in characterItemNode.GetChildrenByName("CHARACTER_ITEM"))
                {
                    ResBillCharacterItemEntity ret = new ResBillCharacterItemEntity();
                    if (ret.LoadXmlStorage(curEntryNode))
                        this.BillCharacterItemList.Add(ret);
                }
            }
            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            node.Name = "SINGLEFEE_ITEM";
            // If the target node already carries a 是否除单位 attribute, its value replaces DevUnit
            // before the attributes are written, so the flag written back matches what the node
            // held.
            if ("" != node.GetAttribute("是否除单位"))
            {
                DevUnit = node.GetAttribute("是否除单位").ToBool();
            }
            node.SetAttribute("序号", OrderID);
            node.SetAttribute("是否除单位", DevUnit.ToString());
            node.SetAttribute("编号", Code);
            node.SetAttribute("名称", Name);
            node.SetAttribute("计算公式", FormulaForSave);
            node.SetAttribute("单位", Unit);
            node.SetAttribute("所属项目划分", BelongCatalog);
            node.SetAttribute("工程量", Amount.ToString());
            node.SetAttribute("是否乘上级数量", UseParentAmount.ToString());
            // Only the unit price is stored; the total is not written and is rebuilt from price
            // and amount after loading.
            node.SetAttribute("单价", MarketPrice.ToString());
            node.SetAttribute("备注", Remark);

            // The BILL_GUIDE_CHARACTER container is written even when the list is empty; each item
            // gets its own CHARACTER_ITEM node, which is dropped if that item's save fails.
            XmlNodeExtend characterItemNode = new XmlNodeExtend();
            characterItemNode.Name = "BILL_GUIDE_CHARACTER";
            node.AddChild(characterItemNode);

            XmlNodeExtend entryNode;
            foreach (ResBillCharacterItemEntity ret in this.BillCharacterItemList)
            {
                entryNode = new XmlNodeExtend();
                entryNode.Name = "CHARACTER_ITEM";
                if (ret.SaveXmlStorage(entryNode))
                    characterItemNode.AddChild(entryNode);

            }

            return true;
        }

        /// <summary>
        /// Always returns false; no collected fee is computed for single-fee entries.
        /// </summary>
        public override bool CalcCollectFee()
        {
            return false;
        }

    }
}
