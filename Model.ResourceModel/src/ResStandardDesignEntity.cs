/*
 * Represents a standard-design component whose quantity tree and earthwork list are loaded lazily
 * from its XML node. LoadXmlStorage reads only the header attributes and the fee list, then keeps
 * the node detached. The first read of QuantityRoot calls LoadChildAsynchronous, which builds the
 * tree from that node through LoadChildren and then releases the node. SaveChildAsnchronous does
 * the reverse: it serializes the loaded children back into a fresh node and empties the in-memory
 * tree, so the next QuantityRoot access rebuilds it. Saving, searching and cloning all read
 * QuantityRoot, so each of them forces the load first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base.BaseInterface;
using Base.BaseData;
using Data.DataAccess;
using Base.BaseSetting;
using Model.CommonModel;


namespace Model.ResourceModel
{
    public class ResStandardDesignEntity : ModuleCommonEntity
    {
        /// <summary>
        /// Holds the node read by LoadXmlStorage until its children are loaded, or the node written
        /// by SaveChildAsnchronous until the next reload; it is null once children have been loaded
        /// from it.
        /// </summary>
        private XmlNodeExtend m_node;

        /// <summary>
        /// 是否除以单位
        /// </summary>
        public bool DevUnit = false;

        /// <summary>
        /// 是否已经加载了下级工料机
        /// </summary>
        private bool loadChild = false;

        /// <summary>
        /// 典型的工料机计算树
        /// </summary>
        private ResQuantityBaseEntity m_quantityRoot = null;

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark = string.Empty;

        /// <summary>
        /// 一次典型设计的费用列表
        /// </summary>
        public TypicalFeeList<TypicalTotalFeeEntity> TotalFeeEntityList = new TypicalFeeList<TypicalTotalFeeEntity>();

        /// <summary>
        /// 土石方量列表
        /// </summary>
        public List<ResEarthWorkQuantityEntity> EarthWorkList = new List<ResEarthWorkQuantityEntity>();

        /// <summary>
        /// The root is created with this entity's StorageGuid and given a back-reference to this
        /// design through StandarDesignParent.
        /// </summary>
        public ResStandardDesignEntity()
        {
            this.TypeID = DefineEnum.ResCatalogType.COMNATION;
            m_quantityRoot = new ResQuantityRoot(this.StorageGuid);
            m_quantityRoot.StandarDesignParent = this;
        }

        /// <summary>
        /// Every read, including internal ones, runs LoadChildAsynchronous first, so the returned
        /// tree is complete; the setter replaces the root without touching loadChild or the stored
        /// node.
        /// </summary>
        public ResQuantityBaseEntity QuantityRoot
        {
            get
            {
                LoadChildAsynchronous();//异步加载下级对象;同时计算公式
                return m_quantityRoot;
            }
            set
            {
                m_quantityRoot = value;
            }
        }

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            this.LoadXmlNode(node);

            // An amount of zero read from the node is treated as one, so SetFullFormula later
            // passes "1" to the children rather than "0".
            if (0 == m_amount) m_amount = 1;

            this.DevUnit = node.GetAttribute("是否除单位").ToBool();
            this.Remark = node.GetAttribute("备注");
            OrderID = node.GetAttribute("序号");

            // Fee entries are read eagerly here and appended to the existing list, unlike the
            // quantity children, which wait for LoadChildren.
            List<XmlNodeExtend> nodelist = node.GetChildrenByName("TotalFeeEntityList");
            foreach(XmlNodeExtend childnode in nodelist)
            {
                TypicalTotalFeeEntity item = new TypicalTotalFeeEntity();
                if (item.LoadXmlStorage(childnode))
                    this.TotalFeeEntityList.Add(item);
            }

            // The whole node, fee children included, is kept for the deferred load, with its
            // parent link cleared.
            m_node = node;
            m_node.Parent = null;

            return true;
        }

        public void LoadChildAsynchronous()
        {
            // Children load only once per load and unload cycle. Afterwards the stored node's
            // children are cleared and the reference is dropped, whether or not loading happened
            // on this call; a second call with loadChild set and m_node null does nothing.
            if (!loadChild)
            {
                LoadChildren(m_node);
                loadChild = true;
            }
            if(m_node!=null)
            {
                m_node.ClearChildren();
                m_node = null;
            }
        }

        public void SaveChildAsnchronous()
        {
            // Does nothing unless the children are loaded. Otherwise the current state is
            // serialized through SaveXmlStorage, which reads QuantityRoot; loadChild is still true
            // at that point, so no reload is attempted. If serialization fails, m_node stays null
            // and the cleared tree later reloads as empty.
            if (loadChild)
            {
                XmlNodeExtend newNode = new XmlNodeExtend();
                if (SaveXmlStorage(newNode))
                {
                    m_node = newNode;
                }
                // The earthwork is dropped with the quantity children: reloading from the saved
                // node rebuilds both.
                m_quantityRoot.Children.Clear();
                EarthWorkList.Clear();
                loadChild = false;
            }
        }

        /// <summary>
        /// 加载下级
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool LoadChildren(XmlNodeExtend node)
        {
            try
            {
                // A null node loads nothing and still counts as success.
                if (node == null) return true;
                List<XmlNodeExtend> nodeList = node.GetChildren();
                foreach (XmlNodeExtend childNode in nodeList)
                {
                    // EARTHWORK_LIST is the only child name handled specially. Every other child,
                    // including the TotalFeeEntityList nodes already read by LoadXmlStorage, is
                    // offered to GetQuantityFromXml, and only children it flags as valid are
                    // appended at the end of the root.
                    if (0 == childNode.Name.CompareTo("EARTHWORK_LIST"))
                    {
                        foreach (XmlNodeExtend earthNode in childNode.GetChildrenByName("EARTHWORK_ITEM"))
                        {
                            ResEarthWorkQuantityEntity earthWork = new ResEarthWorkQuantityEntity();
                            if (earthWork.LoadXmlStorage(earthNode))
                                this.EarthWorkList.Add(earthWork);
                        }
                    }
                    else
                    {
                        bool isValidQuantity = false;
                        ResQuantityBaseEntity quantityParent = null;

                        quantityParent = ResQuantityBaseEntity.GetQuantityFromXml(childNode, ref isValidQuantity, this.LibManager,this);
                        if (isValidQuantity)
                        {
                            m_quantityRoot.AddChild(quantityParent, -1);
                        }
                    }
                }
                // Once all children are attached, the formulas of the whole tree are set from this
                // design's amount; an amount of 2, for example, passes "2".
                m_quantityRoot.SetFullFormula(this.m_amount.ToString());
            }
            catch (Exception)
            {
            }
            // Any exception during parsing is swallowed and true is returned, so a partly built
            // tree is kept as it stands.
            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // The base fields are written first, then the element name and attributes are set.
            // Quantity children are given unnamed nodes and name them in their own save, as the
            // single-fee entry does by writing SINGLEFEE_ITEM.
            SaveXmlNode(node);
            node.Name = "STANDARD_DESIGN_ITEM";
            node.SetAttribute("类别", "组件");
            node.SetAttribute("是否除单位", this.DevUnit.ToString());
            node.SetAttribute("备注", this.Remark);
            node.SetAttribute("序号", OrderID);

            XmlNodeExtend feeNode;
            foreach (TypicalTotalFeeEntity totalFeeEntity in this.TotalFeeEntityList)
            {
                feeNode = new XmlNodeExtend();
                feeNode.Name = "TotalFeeEntityList";
                if (totalFeeEntity.SaveXmlStorage(feeNode))
                    node.AddChild(feeNode);
            }

            // Reading QuantityRoot here forces the deferred load, so a design whose children were
            // never accessed still writes them.
            foreach (ResQuantityBaseEntity itemCQ in this.QuantityRoot.Children)
            {
                feeNode = new XmlNodeExtend();

                if (((XmlStorageBase)itemCQ).SaveXmlStorage(feeNode))
                {
                    node.AddChild(feeNode);
                }
            }

            // The EARTHWORK_LIST container is written even for an empty list, and LoadChildren
            // reads it back into EarthWorkList; items that fail to save are left out.
            XmlNodeExtend earthNodes = new XmlNodeExtend();
            earthNodes.Name = "EARTHWORK_LIST";
            node.AddChild(earthNodes);

            foreach (var item in this.EarthWorkList)
            {
                feeNode = new XmlNodeExtend();
                feeNode.Name = "EARTHWORK_ITEM";
                if (item.SaveXmlStorage(feeNode))
                    earthNodes.AddChild(feeNode);
            }
            return true;
        }

        /// <summary>
        /// 保存为典型设计,同种类别工料机一同汇总
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool SaveAsStandardDesign(XmlNodeExtend node)
        {
            //分类
            var groupwuliao = from qty in this.QuantityRoot.Children.AsEnumerable() group qty by new { qty.BelongCatalog };

            List<ResStandardDesignBillEntity> standardBillList = new List<ResStandardDesignBillEntity>();
            

            //合并入组内子节点
            standardBillList.Clear();
            // Each distinct BelongCatalog becomes one bill entity with formula "1" that uses its
            // parent's amount and holds every quantity of that catalog as its children.
            foreach (var groupName in groupwuliao)
            {
                ResStandardDesignBillEntity resStandardDesign = new ResStandardDesignBillEntity();
                resStandardDesign.Formula = "1";
                resStandardDesign.UseParentAmount = true;

                // The suffix is the text after the last dot of the catalog, so "A.B.C" gives "C"
                // and the name this.Name + "C部分". A catalog with no dot is used whole, and a blank
                // one adds no suffix.
                string name = groupName.Key.BelongCatalog;
                var lastindex = name.LastIndexOf(".");
                if (lastindex >= 0)
                    name = name.Substring(lastindex).Replace(".", "");

                resStandardDesign.Code = this.Code;
                resStandardDesign.Name = this.Name + name + (name.IsBlank() ? "" : "部分");

                foreach (ResQuantityBaseEntity item in groupName)
                {
                    resStandardDesign.AddChild(item,-1);
                }
                resStandardDesign.BelongCatalog = groupName.Key.BelongCatalog;
                resStandardDesign.LibManager = this.LibManager;
                standardBillList.Add(resStandardDesign);
            }

            // The in-memory tree itself is rewritten, with the original quantities now under the
            // grouped bills, so the change persists after the method returns, not only in the
            // saved output.
            this.QuantityRoot.Children.Clear();
            foreach (ResStandardDesignBillEntity item in standardBillList)
            {
                ResStandardDesignBillEntity resstandardbill=item;
                this.QuantityRoot.AddChild(resstandardbill,-1);
            }
            XmlNodeExtend newNode;
            foreach (ResQuantityBaseEntity itemCQ in this.QuantityRoot.Children)
            {
                newNode = new XmlNodeExtend();

                if (((XmlStorageBase)itemCQ).SaveXmlStorage(newNode))
                {
                    node.AddChild(newNode);
                }
            }
            return true;
        }

        /// <summary>
        /// 保存为组合体
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool SaveAsCombination(XmlNodeExtend node)
        {
            // The temporary root gathers a flat list: bills are opened up into their children,
            // single-fee items are kept whole, and quantities of any other type are left out.
            ResQuantityBaseEntity resqtyCombine = new ResQuantityBaseEntity();

            ResQuantityBaseEntity resqty;
            foreach (ResQuantityBaseEntity itemSD in this.QuantityRoot.Children)
            {
                resqty = itemSD;
                //标准设计计算费用
                if (resqty.GetQuantityType() == DefineEnum.QuantityType.BILL)
                {
                    foreach (ResQuantityBaseEntity itemCQ in resqty.Children)
                    {
                        // Each child takes its bill's catalog before it is lifted out of that
                        // bill.
                        itemCQ.BelongCatalog = resqty.BelongCatalog;
                        // When the bill's own formula is not "1", children that use the parent
                        // amount have that amount folded into their formula: with a bill amount of
                        // 3, a child formula "1" becomes "3" and "2" becomes "2*3". Children with
                        // UseParentAmount false keep their formula.
                        if (resqty.FormulaForEdit != "1")
                        {
                            if (itemCQ.UseParentAmount)
                            {
                                if (itemCQ.FormulaForEdit == "1")
                                {
                                    itemCQ.Formula = resqty.Amount.ToString();
                                }
                                else
                                {
                                    itemCQ.Formula = itemCQ.FormulaForEdit + "*" + resqty.Amount.ToString();
                                }
                            }
                        }
                        resqtyCombine.AddChild(itemCQ,-1);
                    }
                }
                else if (resqty.GetQuantityType() == DefineEnum.QuantityType.SINGLEFEE)
                {
                    resqtyCombine.AddChild(resqty,-1);
                }
            }

            XmlNodeExtend newNode;
            foreach (ResQuantityBaseEntity itemCQ in resqtyCombine.Children)
            {
                resqty = itemCQ;
                newNode = new XmlNodeExtend();

                if (((XmlStorageBase)resqty).SaveXmlStorage(newNode))
                {
                    node.AddChild(newNode);
                }
            }
            return true;
        }

        public override object FindObject(FindCondition condition)
        {
            // Only a design whose Code equals the combination code is searched; the first BILL
            // child with the matching bill code is returned, and anything else gives null.
            if (condition.CombinationCode != this.Code) return null;

            foreach (ResQuantityBaseEntity bill in QuantityRoot.Children)
            {
                if (bill.GetQuantityType() == DefineEnum.QuantityType.BILL)
                {
                    if (condition.BillCode == bill.Code)
                        return bill;
                }
            }
            return null;
        }

        public List<ResStandardDesignBillEntity> SearchBill(string code)
        {
            List<ResStandardDesignBillEntity> ret = new List<ResStandardDesignBillEntity>();
            foreach (ResQuantityBaseEntity bill in QuantityRoot.Children)
            {
                if (bill.GetQuantityType() == DefineEnum.QuantityType.BILL)
                {
                    // Matching is a case-insensitive substring test on code or name, so an empty
                    // search string matches every bill; bills that are not
                    // ResStandardDesignBillEntity instances are skipped.
                    if (bill.Code.ToUpper().Contains(code.ToUpper()) || bill.Name.ToUpper().Contains(code.ToUpper()))
                    {
                        var billresult = bill as ResStandardDesignBillEntity;
                        if (billresult != null)
                        {
                            ret.Add(billresult);
                        }
                    }
                }
            }
            return ret;
        }


        public override object Clone()
        {
            // The quantity root is cloned through the QuantityRoot getter, so the source loads its
            // children first. The copy is marked as loaded so it never starts a deferred load of
            // its own, and its root points back at the copy instead of the source.
            ResStandardDesignEntity stndDesign = CloneFields() as ResStandardDesignEntity;
            stndDesign.m_quantityRoot = QuantityRoot.Clone() as ResQuantityRoot;
            stndDesign.m_quantityRoot.StandarDesignParent = stndDesign;
            stndDesign.loadChild = true;

            // Fee entries are cloned one by one, so the copy's list shares no entries with this
            // one.
            stndDesign.TotalFeeEntityList = new TypicalFeeList<TypicalTotalFeeEntity>();
            foreach (TypicalTotalFeeEntity item in this.TotalFeeEntityList)
            {
                TypicalTotalFeeEntity itemClone = item.Clone() as TypicalTotalFeeEntity;
                stndDesign.TotalFeeEntityList.Add(itemClone);
            }
            return stndDesign;
        }

        protected override void AmountChange(Decimal amount)
        {
            // A new amount rewrites every formula in the tree from that amount, loading the tree
            // first if needed.
            this.QuantityRoot.SetFullFormula(amount.ToString());
        }

        public override bool Calculate()
        {
            // Always returns false; no calculation is done here.
            return false;
        }

        public bool RollUpFee()
        {
            // Always returns false; no fee is rolled up here.
            return false;
        }

        /// <summary>
        /// 工程及设备购置费，用于项目表汇总
        /// </summary>
        /// <returns></returns>
        protected override decimal GetModuleCost()
        {
            // The fee entry keyed "合计" is preferred, and only when that lookup yields null does
            // the module fall back to the base TotalFee.
            TypicalTotalFeeEntity totalFee = this.TotalFeeEntityList["合计"];
            if (totalFee != null)
                return totalFee.TotalFee;
            return this.TotalFee;
        }

        public bool CalcTypicalFee()
        {
            // Always returns false; no typical fee is computed here.
            return false;
        }


    }
}
