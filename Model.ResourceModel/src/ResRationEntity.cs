/*
 * Models one ration item in a tree of rations. An item can be read either as lump-sum prices
 * (base, labour, material and machine fees) or as a breakdown into resource items. Each resource
 * item is held twice, in the RcjList list and as a child of RationLsmRoot, and both load and clone
 * keep the two in step. Step entries and append-rate entries live in their own lists.
 * LoadXmlStorage and SaveXmlStorage map the scalar fields to attributes and each collection to a
 * named child section, with one Load and one Save helper per section. The library manager is found
 * by walking up the parent chain, and ResRationRootEntity ends that walk at its catalog.
 */
using System;
using System.Collections.Generic;

using Base;
using Base.BaseData;
using Base.BaseSetting;
using Base.BaseInterface;
using Base.CustomControls;


using Data.DataAccess;
using Model.ResourceModel;
using Model.CommonModel;

namespace Model.ResourceModel
{
    /***************************************************************************\
     * 名称:ResRationEntity                                                    *
     * 描述:定额, 定额就是一个费用, 具有两种形态:                              *
     *      1. 合价形式, 此时, m_baseprice=[基价],m_laborFee=[人工费]          *
     *			 						  m_stuffFee=[材料费],m_machineFee=[机械费]*
     *      					                                                *
     *      2. rcj形态, 此时: m_rationLsmList 表达定额分解后的rcj项             *
     *			 						                                        *
     *      定额的作用是提供了体力劳动量和物化劳动量的消耗量值                 *
     \***************************************************************************/
    /// <summary>
    /// 定额
    /// </summary>
    public class ResRationEntity : DataTreeBase<ResRationEntity>, ICloneable
    {
        private ResRationCatalogEntity m_rationParent = null;
        public ResRationCatalogEntity RationParent
        {
            get { return m_rationParent; }
            set { m_rationParent = value; }
        }
        private string m_code = "";
        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }
        /// <summary>
        /// Neither LoadXmlStorage nor SaveXmlStorage touches this counter, so it is not persisted
        /// with the ration.
        /// </summary>
        public decimal RationCount = 0;//定额使用数量，用于软件统计使用的定额

        private string m_unit = "";
        //这儿设置unit是其子类比如补充定额使用
        public string Unit
        {
            get { return m_unit; }
            set { m_unit = value; }
        }
        private string m_name = "";
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        private decimal m_baseprice = 0;
        public decimal Baseprice
        {
            // Prices are stored unrounded and rounded to SystemPathConfig.UnitDigit on each read;
            // the XML methods bypass the getters and use the raw fields.
            get { return Base.BaseSetting.NumberExtend.RoundAs(m_baseprice, SystemPathConfig.UnitDigit); }
            set { m_baseprice = value; }
        }
        private decimal m_laborFee = 0;
        public decimal LaborFee
        {
            get { return Base.BaseSetting.NumberExtend.RoundAs(m_laborFee, SystemPathConfig.UnitDigit); }
            set { m_laborFee = value; }
        }
        private decimal m_stuffFee = 0;
        public decimal StuffFee
        {
            get { return Base.BaseSetting.NumberExtend.RoundAs(m_stuffFee, SystemPathConfig.UnitDigit); }
            set { m_stuffFee = value; }
        }

        private decimal m_machineFee = 0;
        public decimal MachineFee
        {
            get { return Base.BaseSetting.NumberExtend.RoundAs(m_machineFee, SystemPathConfig.UnitDigit); }
            set { m_machineFee = value; }

        }
        private bool isAdd = false;
        public bool IsAdd
        {
            get { return isAdd; }
            set { isAdd = value; }
        }
        private string define = "";

        public string Define
        {
            get { return define; }
            set { define = value; }
        }

        private List<ResRationLsm> m_rationLsmList = new List<ResRationLsm>();//这儿必须使用一个列表实现，不能使用子结点实现，否则会嵌套定额项子结点出现的增加和删除switch case极其麻烦

        //定额的定额子项列表,通过定额分解得到资源消耗量表达
        public List<ResRationLsm> RcjList
        {
            get { return m_rationLsmList; }
            set { m_rationLsmList = value; }

        }

        /// <summary>
        /// Holds the same resource items as RcjList, as its children. SavaRationLsmXmlData saves
        /// from these children, not from the list.
        /// </summary>
        public ResRationLsm RationLsmRoot = null;

        //基数与增加定额之间存在对应关系，递归取[代入][基数][隔过非必要的就近基数]
        private List<ResRationStepEntity> m_rationSep = new List<ResRationStepEntity>();
        public List<ResRationStepEntity> RationSetp
        {
            get
            {
                return m_rationSep;
            }
            set
            {
                m_rationSep = value;
            }

        }

        /// <summary>
        /// Returns the first step, or null when none exists; LoadXmlStorage adds at most one step
        /// per call.
        /// </summary>
        public ResRationStepEntity RationStep
        {
            get
            {
                return m_rationSep.Count > 0 ? m_rationSep[0] : null;
            }
        }

        private List<ResRationAppendRate> m_rationAppendRate = new List<ResRationAppendRate>();
        public List<ResRationAppendRate> RationAppendRate
        {
            get
            {
                return m_rationAppendRate;
            }
            set
            {
                m_rationAppendRate = value;
            }
        }

        private string appendRateRemark = "";
        public string AppendRateRemark
        {
            get
            {
                return appendRateRemark;
            }
            set
            {
                appendRateRemark = value;
            }
        }

        private string labourStaffRemark = "";
        public string LabourStaffRemark
        {
            get
            {
                return labourStaffRemark;
            }
            set
            {
                labourStaffRemark = value;
            }
        }

        public ResRationEntity()
        {
            this.Define = "";
            this.LabourStaffRemark = "";
            this.AppendRateRemark = "";
            this.m_unit = "";
            // The manager is resolved at construction time. Here that goes through Parent, while
            // in ResRationRootEntity the override runs before that constructor has stored its
            // catalog.
            this.RationLsmRoot = new ResRationLsm(this.Manager);
        }

        public RationLibManager Manager
        {
            get
            {
                return this.GetRationLibManager();
            }

        }

        public virtual RationLibManager GetRationLibManager()
        {
            // Walks up the tree: each ration asks its parent's Manager. The walk ends at a node
            // that overrides this method, or at a node with no parent, which yields null.
            if (null != this.Parent)
            {
                return this.Parent.Manager;
            }
            return null;
        }

        public object Clone()
        {

            // MemberwiseClone copies values and references, so every collection is replaced below
            // to keep the copy from sharing lists with this ration.
            ResRationEntity ration = this.MemberwiseClone() as ResRationEntity;
            try
            {
                // The copy gets a fresh storage identity and is detached from the tree, with no
                // parent and an empty child list.
                ration.StorageGuid = Base.BaseSetting.GuidExtend.GenGuid();
                ration.Children = new DataList<ResRationEntity>();
                ration.Parent = null;
                //复制定额子项
                ration.m_rationLsmList = new List<ResRationLsm>();
                ration.RationLsmRoot = new ResRationLsm(this.Manager);
                // Rebuilds the resource items from RationLsmRoot's children, adding each clone to
                // both the new list and the new root so the two stay in step.
                for (int i = 0; i < this.RationLsmRoot.Children.Count; i++)
                {
                    ResRationLsm EachRationRcj = this.RationLsmRoot.Children[i].Clone() as ResRationLsm;
                    ration.m_rationLsmList.Add(EachRationRcj);
                    ration.RationLsmRoot.AddChild(EachRationRcj,-1);
                }

                //复制定额步距
                ration.m_rationSep = new List<ResRationStepEntity>();
                // Steps and append rates are each cloned one by one into fresh lists.
                for (int i = 0; i < m_rationSep.Count; i++)
                {
                    ResRationStepEntity rationStep = m_rationSep[i].Clone() as ResRationStepEntity;
                    ration.m_rationSep.Add(rationStep);
                }
                ration.m_rationAppendRate = new List<ResRationAppendRate>();
                for (int i = 0; i < m_rationAppendRate.Count; i++)
                {
                    ResRationAppendRate rationAppendRate = m_rationAppendRate[i].Clone() as ResRationAppendRate;
                    ration.m_rationAppendRate.Add(rationAppendRate);
                }
                return ration;
            }
            catch (Exception)
            {
                // If any clone step throws, the partly rebuilt copy is returned instead of the
                // exception. Any collection not yet replaced still refers to this ration's list.
                return ration;
            }
        }

        public bool LoadRationStepXmlData(XmlNodeExtend node)
        {
            // Returns false when the section is absent, which LoadXmlStorage ignores. A single
            // STEP node yields at most one step; a step that fails to load is dropped, and true is
            // still returned.
            if (null == node || null == node.Attributes) return false;
            ResRationStepEntity rationStep = new ResRationStepEntity();
            if (rationStep.LoadXmlStorage(node))
            {
                m_rationSep.Add(rationStep);
            }
            return true;
        }

        public bool LoadAppendRationXmlData(XmlNodeExtend node)
        {
            if (null == node || null == node.Attributes) return false;
            // Each child becomes one rate. The first child that fails to load stops the loop with
            // false, and the rates read before it stay in the list.
            foreach (XmlNodeExtend child in node.GetChildren())
            {
                ResRationAppendRate rate = new ResRationAppendRate();
                if (!rate.LoadXmlStorage(child)) return false;
                m_rationAppendRate.Add(rate);
            }
            return true;
        }

        public bool LoadRationRcjXmlData(XmlNodeExtend node)
        {
            if (null == node || null == node.Attributes) return false;
            foreach (XmlNodeExtend child in node.GetChildren())
            {
                ResRationLsm rationRcj = new ResRationLsm(this.Manager);
                // The item is loaded before it is attached; an item that fails to load is skipped
                // and later children are still read.
                if (!rationRcj.LoadXmlStorage(child)) continue;
                this.RationLsmRoot.AddChild(rationRcj, -1);
                m_rationLsmList.Add(rationRcj);
            }
            return true;
        }

        public bool SaveRationStepXmlData(XmlNodeExtend node)
        {
            if (null == node || null == node.Attributes) return false;
            // Every step writes its attributes onto the same node, so with several steps the last
            // one's values remain, and the loader reads back only one step.
            foreach (ResRationStepEntity rationStep in m_rationSep)
            {
                if (!rationStep.SaveXmlStorage(node))
                {
                    return false;
                }
            }
            return true;
        }

        public bool SavaAppendRationXmlData(XmlNodeExtend node)
        {
            if (null == node) return false;
            // Each rate gets its own ITEM child. A rate whose save fails is left out, and the
            // method still returns true.
            foreach (ResRationAppendRate rationApendRate in m_rationAppendRate)
            {
                XmlNodeExtend rateNode = new XmlNodeExtend();
                rateNode.Name = "ITEM";
                if (rationApendRate.SaveXmlStorage(rateNode))
                {
                    node.AddChild(rateNode);
                }
            }
            return true;
        }

        public bool SavaRationLsmXmlData(XmlNodeExtend node)
        {
            if (null == node) return false;
            // Iterates the root's children rather than RcjList, so an item added only to the list
            // is not saved.
            foreach (ResRationLsm rationRcj in this.RationLsmRoot.Children)
            {
                XmlNodeExtend rationRcjNode = new XmlNodeExtend();
                rationRcjNode.Name = "ITEM";
                if (rationRcj.SaveXmlStorage(rationRcjNode))
                {
                    node.AddChild(rationRcjNode);
                }
            }
            return true;
        }

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Fields are set directly, bypassing the rounding getters. The collections are
            // appended to, not cleared, so loading twice into the same instance duplicates steps,
            // rates and resource items.
            if (null == node || null == node.Attributes) return false;
            this.m_code = node.GetAttribute("定额编号");
            this.m_name = node.GetAttribute("定额名称");
            this.m_unit = node.GetAttribute("单位");
            this.m_baseprice = Base.BaseSetting.CommonFunctions.ToDecimal(node.GetAttribute("基价"));
            this.m_laborFee = Base.BaseSetting.CommonFunctions.ToDecimal(node.GetAttribute("人工费"));
            this.m_stuffFee = Base.BaseSetting.CommonFunctions.ToDecimal(node.GetAttribute("材料费"));
            this.m_machineFee = Base.BaseSetting.CommonFunctions.ToDecimal(node.GetAttribute("机械费"));
            this.Define = node.GetAttribute("是否自定义");
            // Only the terrain flag is converted to bool; Define is kept as raw text.
            this.IsAdd = node.GetAttribute("是否地形调增").ToBool();

            // Each section is optional: a missing STEP, APPEND_RATE or LABOUR_STUFF_MACHINE child
            // leaves that collection as it was.
            XmlNodeExtend rationSepNode = node.GetFirstChildByName("STEP");
            this.LoadRationStepXmlData(rationSepNode);


            XmlNodeExtend rationAppendRate = node.GetFirstChildByName("APPEND_RATE");
            if (null != rationAppendRate)
            {
                // The remark is an attribute of the section node itself, so it is read only when
                // the section exists.
                AppendRateRemark = rationAppendRate.GetAttribute("注释");
                this.LoadAppendRationXmlData(rationAppendRate);
            }

            XmlNodeExtend rationProjectRcj = node.GetFirstChildByName("LABOUR_STUFF_MACHINE");
            if (null != rationProjectRcj)
            {
                LabourStaffRemark = rationProjectRcj.GetAttribute("注释");
                this.LoadRationRcjXmlData(rationProjectRcj);
            }
            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node) return false;
            node.SetAttribute("定额编号", this.Code);
            node.SetAttribute("定额名称", this.Name);
            node.SetAttribute("单位", this.m_unit);
            // Writes the unrounded fields, so full precision survives a save and load, unlike the
            // rounded values shown through the properties.
            node.SetAttribute("基价", this.m_baseprice.ToString());
            node.SetAttribute("人工费", this.m_laborFee.ToString());
            node.SetAttribute("材料费", this.m_stuffFee.ToString());
            node.SetAttribute("机械费", this.m_machineFee.ToString());
            node.SetAttribute("是否自定义", this.Define);
            node.SetAttribute("是否地形调增", this.IsAdd.ToString());
            // A section is written only for a non-empty collection. An existing section is reused,
            // and its remark is set only when the section is created here.
            if (m_rationSep.Count > 0)
            {
                XmlNodeExtend rationSepNode = node.GetFirstChildByName("STEP");
                if (null == rationSepNode)
                {
                    rationSepNode = new XmlNodeExtend();
                    rationSepNode.Name = "STEP";
                    node.AddChild(rationSepNode);
                }
                this.SaveRationStepXmlData(rationSepNode);
            }

            if (m_rationAppendRate.Count > 0)
            {
                XmlNodeExtend rationAppendRate = node.GetFirstChildByName("APPEND_RATE");
                if (null == rationAppendRate)
                {
                    rationAppendRate = new XmlNodeExtend();
                    rationAppendRate.Name = "APPEND_RATE";
                    rationAppendRate.SetAttribute("注释", AppendRateRemark);
                    node.AddChild(rationAppendRate);
                }
                this.SavaAppendRationXmlData(rationAppendRate);
            }

            // The breakdown section is written when either the list or the root has items, but its
            // contents always come from the root's children.
            if (m_rationLsmList.Count > 0 || this.RationLsmRoot.Children.Count > 0)
            {
                XmlNodeExtend rationProjectRcj = node.GetFirstChildByName("LABOUR_STUFF_MACHINE");
                if (null == rationProjectRcj)
                {
                    rationProjectRcj = new XmlNodeExtend();
                    rationProjectRcj.Name = "LABOUR_STUFF_MACHINE";
                    rationProjectRcj.SetAttribute("注释", LabourStaffRemark);
                    node.AddChild(rationProjectRcj);
                }
                this.SavaRationLsmXmlData(rationProjectRcj);
            }
            return true;
        }
    }
}
