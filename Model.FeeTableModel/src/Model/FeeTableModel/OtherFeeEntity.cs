/*
 * Models a tree of other-fee items. Each OtherFeeEntity node holds text, rate and total values,
 * and keeps its child items in the DataTreeBase Children collection. Two recursive passes walk the
 * tree from the top down, building each child's ItemStatusCode or OtherFeeCode from its parent's
 * code and its own position. LoadXmlStorage and SaveXmlStorage map each child to a nested FEE_ITEM
 * element and recurse, so the node they are called on acts only as a container and its own fields
 * are not read or written. Clone copies a whole subtree.
 */
using System;
using System.Collections.Generic;
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;

namespace Model.FeeTableModel
{
    /// <summary>
    /// 工程其它费实体
    /// </summary>
    public class OtherFeeEntity : DataTreeBase<OtherFeeEntity>, ICloneable
    {
        /// <summary>
        /// 序号
        /// </summary>
        private string m_orderId = string.Empty;
        public string OrderID
        {
            get { return m_orderId; }
            set { m_orderId = value; }
        }
        /// <summary>
        /// 代号
        /// </summary>
        private string m_code = string.Empty;
        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }
        /// <summary>
        /// 打印序号
        /// </summary>
        private string m_printCode = string.Empty;
        public string PrintCode
        {
            get { return m_printCode; }
            set { m_printCode = value; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        private string m_name = string.Empty;
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// 单位
        /// </summary>
        private string m_unit = string.Empty;
        public string Unit
        {
            get { return m_unit; }
            set { m_unit = value; }
        }
        /// <summary>
        /// 费率
        /// </summary>
        private decimal m_rate = 0;
        /// <summary>
        /// Every assignment passes through RoundAs(3) before it is stored, and that includes the
        /// value parsed in LoadXmlStorage. The getter therefore returns the RoundAs(3) result, not
        /// the raw value that was assigned.
        /// </summary>
        public decimal Rate
        {
            get { return m_rate; }
            set { m_rate = value.RoundAs(3); }
        }
        /// <summary>
        /// 合计
        /// </summary>
        private decimal m_totalPrice = 0;
        public decimal Totalprice
        {
            get { return m_totalPrice; }
            set { m_totalPrice = value; }
        }

        /// <summary>
        /// Unitprice is not among the FEE_ITEM attributes, and neither are Unit, IsOutPut,
        /// ItemStatusCode, OtherFeeCode or Status. After a save and a load into new items, these
        /// hold their initial values.
        /// </summary>
        private decimal m_unitPrice;
        public decimal Unitprice
        {
            get { return m_unitPrice; }
            set { m_unitPrice = value; }
        }

        /// <summary>
        /// 计算公式
        /// </summary>
        private string m_formula = string.Empty;
        public string Formula
        {
            get { return m_formula; }
            set { m_formula = value; }
        }
        /// <summary>
        /// 是否显示计算公式
        /// </summary>
        private bool m_formularVisible = false;
        public bool FormularVisible
        {
            get { return m_formularVisible; }
            set { m_formularVisible = value; }
        }
        /// <summary>
        /// 编制依据
        /// </summary>
        private string m_weaveBase = string.Empty;
        public string WeaveBase
        {
            get { return m_weaveBase; }
            set { m_weaveBase = value; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        private string m_remark = string.Empty;
        public string Remark
        {
            get { return m_remark; }
            set { m_remark = value; }
        }

        private bool m_isOutPut = false;
        public bool IsOutPut
        {
            get { return m_isOutPut; }
            set { m_isOutPut = value; }
        }

        /// <summary>
        /// 项目分解编码
        /// </summary>
        private string m_itemStatusCode;
        public string ItemStatusCode
        {
            get { return m_itemStatusCode; }
            set { m_itemStatusCode = value; }
        }


        /// <summary>
        /// 编制依据序号
        /// </summary>
        private string m_otherFeeCode;
        public string OtherFeeCode
        {
            get { return m_otherFeeCode; }
            set { m_otherFeeCode = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        private Base.BaseData.DefineEnum.CalculationStatusEnum m_status;
        public Base.BaseData.DefineEnum.CalculationStatusEnum Status
        {
            get { return m_status; }
            set { m_status = value; }
        }

        /// <summary>
        /// MemberwiseClone copies every field of this node, so the copy would otherwise share the
        /// original's child collection. Children is therefore replaced with a new list, and each
        /// child is cloned recursively into it. The top copy is not added to any parent's Children.
        /// </summary>
        public object Clone()
        {
            OtherFeeEntity q = MemberwiseClone() as OtherFeeEntity;
            q.Children = new DataList<OtherFeeEntity>();
            OtherFeeEntity childClone;
            foreach (var child in this.Children as List<OtherFeeEntity>)
            {
                childClone = child.Clone() as OtherFeeEntity;
                // Re-parenting makes walking up from a cloned child reach the copy rather than the
                // original node.
                childClone.Parent = q;
                (q.Children as List<OtherFeeEntity>).Add(childClone);
            }
            return q;
        }


        /// <summary>
        /// 根据代号，查询某个项目
        /// </summary>
        public OtherFeeEntity this[string code]
        {
            get
            {
                // The match uses string ==, which is ordinal and case-sensitive. Which nodes are
                // searched, and what comes back when nothing matches, are decided by the Find of
                // the base enumerator.
                return base.GetEnumerator().Find(p => p.Code == code);
            }
        }
         

        /// <summary>
        /// 设置项目编码
        /// </summary>
        /// <param name="strCode">传入项目编码</param>
        public void SetItemStatusCode(string strCode)
        {
            // Only the exact empty string takes the blanking branch. A null strCode reaches
            // PadRight in the other branch, which needs a non-null string.
            if (strCode == string.Empty)
            {
                //父项目为空的话，子项目也置为空
                ItemStatusCode = "";
            }
            else
            {
                // PadRight fills the code out to nine characters with '0', so "12" becomes
                // "120000000". A code of nine or more characters is kept unchanged.
                ItemStatusCode = strCode.PadRight(9, '0');
            }

            var nIndex = 0;
            for (int i = 0; i < Children.Count; i++)
            {
                var it = Children[i];
                // nIndex counts every child, priced or not, so the suffix reflects position. For
                // example, if the children's totals are 5, 0 and 7, the first child gets strCode
                // plus ChangeIntToString(1) and the third gets strCode plus ChangeIntToString(3).
                nIndex++;
                // A child whose Totalprice is zero is skipped entirely, so that child and all its
                // descendants keep whatever ItemStatusCode they had before.
                if (it.Totalprice != 0)
                {
                    if (strCode == string.Empty)
                    {
                        it.SetItemStatusCode("");
                    }
                    else
                    {
                        // The child receives the parent's unpadded code plus its own suffix, then
                        // pads that itself. Each level therefore extends the real code before
                        // padding it to nine characters.
                        it.SetItemStatusCode(strCode + CommonFunctions.ChangeIntToString(nIndex));
                    }
                }
            }

        }

        /// <summary>
        /// 设置编制依据序号
        /// </summary>
        /// <param name="strCode">传入编制依据编码</param>
        /// <param name="isSetBlank">是否置空</param>
        public void SetOtherFeeCode(string strCode, bool isSetBlank = false)
        {

            // When isSetBlank is true, this node's code is cleared whatever strCode holds. The
            // flag is passed down unchanged, so every descendant is cleared as well.
            if (isSetBlank)
            {
                OtherFeeCode = "";
            }
            else
            {
                OtherFeeCode = strCode;
            }

            // Children are numbered from 1 in list order, with no gaps. For example, if the root's
            // code is blank by IsBlank, its children become "1" and "2", and the first child's
            // children become "1.1" and "1.2".
            int nIndex = 1;
            for (int i = 0; i < Children.Count; i++)
            {
                var it = Children[i];
                if (isSetBlank)
                {
                    it.SetOtherFeeCode("", isSetBlank);
                }
                else
                {
                    // A blank parent code produces bare numbers, so top-level codes carry no
                    // leading dot.
                    if (strCode.IsBlank())
                    {
                        it.SetOtherFeeCode(nIndex.ToString());
                    }
                    else
                    {
                        it.SetOtherFeeCode(strCode + "." + nIndex.ToString());
                    }
                }
                nIndex++;
            }
        }

        /// <summary>
        /// 从XML中加载
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // A null node, or one without attributes, fails. A node with no FEE_ITEM children
            // succeeds without adding anything. Loaded items are appended to the existing
            // Children, which are not cleared first.
            if (node == null || null == node.Attributes) return false;

            var nodeList = node.GetChildrenByName("FEE_ITEM");
            if (nodeList == null || nodeList.Count==0) return true;

            OtherFeeEntity item;
            foreach (var nodeChild in nodeList)
            {
                item = new OtherFeeEntity();
                item.OrderID = nodeChild.GetAttribute("编号");
                item.Code = nodeChild.GetAttribute("代号");
                if (nodeChild.Attributes != null
                    && nodeChild.ContainsKey("报表序号"))
                {
                    item.PrintCode = nodeChild.GetAttribute("报表序号");
                }
                else
                {
                    // When the print-number attribute is missing, the copied OrderID becomes
                    // PrintCode. The next SaveXmlStorage then writes it out as an explicit 报表序号
                    // attribute.
                    item.PrintCode = item.OrderID;
                }
                item.Name = nodeChild.GetAttribute("名称");
                item.Rate = nodeChild.GetAttribute("费率").ToDecimal();
                item.Totalprice = nodeChild.GetAttribute("合计").ToDecimal();
                item.Formula = nodeChild.GetAttribute("计算公式");
                item.WeaveBase = nodeChild.GetAttribute("编制依据");
                item.FormularVisible = nodeChild.GetAttribute("是否显示计算公式").ToBool();
                item.Remark = nodeChild.GetAttribute("备注");
                // The item is attached before its own children are loaded. The recursive call can
                // then fill the item's Children from the FEE_ITEM elements nested inside
                // nodeChild.
                base.AddChild(item, -1);



                // The first failing descendant ends the load with false. Items already attached,
                // including this one, stay in the tree.
                if (!item.LoadXmlStorage(nodeChild)) return false;
            }

            return true;
        }

        /// <summary>
        /// 保存到XML
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Only the children are written here. This node's own fields become attributes of the
            // FEE_ITEM element that its parent's call creates for it, which mirrors how
            // LoadXmlStorage reads them.
            if (null==node) return false;

            XmlNodeExtend child;
            foreach (var item in this.Children as List<OtherFeeEntity>)
            {
                child = new XmlNodeExtend();
                child.Name = "FEE_ITEM";

                child.SetAttribute("编号", item.OrderID);
                child.SetAttribute("代号", item.Code);
                child.SetAttribute("报表序号", item.PrintCode);
                child.SetAttribute("名称", item.Name);
                child.SetAttribute("费率", item.Rate.ToString());
                child.SetAttribute("合计", item.Totalprice.ToString());
                child.SetAttribute("计算公式", item.Formula);
                child.SetAttribute("编制依据", item.WeaveBase);
                child.SetAttribute("是否显示计算公式", item.FormularVisible.ToString());
                child.SetAttribute("备注", item.Remark);
                // The element is attached before the recursion, so the item's children nest inside
                // it. If a descendant fails, the partly written element stays in node and false is
                // returned.
                node.AddChild(child);

                if (!item.SaveXmlStorage(child)) return false;
            }

            return true;
        }
    }
}
