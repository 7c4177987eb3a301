/*
 * Holds one earthwork quantity formula and moves it to and from an XML node. Scalar values sit in
 * attributes, hole variables in VARIABLE children, optional tunnel item names in ITEM children of
 * TUNNEL_OPTIONAL, and soil shares in SOIL_TYPE children of SOIL_PERCENT. LoadXmlStorage appends
 * to the lists the constructor creates, so it expects a freshly built instance; a second load into
 * the same object adds to the entries already there. SaveXmlStorage always writes both wrapper
 * elements, even when they are empty, while loading accepts their absence. Clone gives the copy
 * its own three lists, so editing them leaves the source untouched.
 */
using System;
using System.Collections.Generic;

using Data.DataAccess;
using Base.BaseSetting;
using Base.BaseData;


namespace Model.ResourceModel
{
    /// <summary>
    /// 土方数量计算公式
    /// </summary>
    public class ResEarthWorkQuantityEntity : XmlStorageBase,ICloneable
    {
        #region 公式实体属性
        public string Name;
        public string Formula;//计算公式名
        public string Picture;//图例

        /// <summary>
        /// Both values are parsed with ToDecimal on load and written back with the default decimal
        /// ToString on save.
        /// </summary>
        public decimal HoleDepth;//埋深
        public decimal Amount;//数量

        public string Holetype;

        /// <summary>
        /// Filled in document order from VARIABLE children; LoadXmlStorage never clears it.
        /// </summary>
        public List<HoleVariable> HoleVariableList;


        /// <summary>
        /// Holds only the 名称 attribute of each ITEM under TUNNEL_OPTIONAL.
        /// </summary>
        public List<string> TunnelOptionalNodeList;

        /// <summary>
        /// Defaults to false and is replaced on load by the 马道 attribute; it is saved as the bool's
        /// ToString form, True or False.
        /// </summary>
        public bool IsBridle=false;

        #endregion

        public List<SoilPercent> SoilPercentList;

        /// <summary>
        /// Creating all three lists here lets SaveXmlStorage and Clone iterate them without null
        /// checks, as long as no caller assigns null.
        /// </summary>
        public ResEarthWorkQuantityEntity()
        {
            HoleVariableList = new List<HoleVariable>();
            TunnelOptionalNodeList = new List<string>();
            SoilPercentList = new List<SoilPercent>();
        }

        /// <summary>
        /// Always returns true; attribute reads and number parsing are left to GetAttribute,
        /// ToDecimal and ToBool.
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {

            this.Name = node.GetAttribute("名称");
            this.Formula = node.GetAttribute("计算公式");
            this.Picture = node.GetAttribute("图片");
            this.HoleDepth = node.GetAttribute("埋深").ToDecimal();
            this.Amount = node.GetAttribute("数量").ToDecimal();
            this.Holetype = node.GetAttribute("坑类型");
            this.IsBridle = node.GetAttribute("马道").ToBool();

            List<XmlNodeExtend> holeVariableNodeList = node.GetChildrenByName("VARIABLE");
            foreach (XmlNodeExtend iNode in holeVariableNodeList)
            {
                HoleVariable hv = new HoleVariable();
                hv.Code = iNode.GetAttribute("代号");
                hv.Name = iNode.GetAttribute("名称");
                hv.Value = iNode.GetAttribute("数值").ToDecimal();
                HoleVariableList.Add(hv);
            }

            // Both list sections are optional: a missing TUNNEL_OPTIONAL or SOIL_PERCENT element
            // leaves its list as it was.
            XmlNodeExtend tunnelOptionalNode = node.GetFirstChildByName("TUNNEL_OPTIONAL");
            if(tunnelOptionalNode!=null)
            {
                // Recreates the list if a caller replaced it with null after construction.
                if (TunnelOptionalNodeList == null)
                    TunnelOptionalNodeList = new List<string>();
                List<XmlNodeExtend> list = tunnelOptionalNode.GetChildrenByName("ITEM");
                foreach(XmlNodeExtend iNode in list)
                {
                    this.TunnelOptionalNodeList.Add(iNode.GetAttribute("名称"));
                }
            }


            XmlNodeExtend soilPercentNode = node.GetFirstChildByName("SOIL_PERCENT");
            if(soilPercentNode!=null)
            {
                if (SoilPercentList == null)
                    SoilPercentList = new List<SoilPercent>();
                List<XmlNodeExtend> soils = soilPercentNode.GetChildrenByName("SOIL_TYPE");
                foreach(XmlNodeExtend iNode in soils)
                {
                    SoilPercent sp = new SoilPercent();
                    sp.Name = iNode.GetAttribute("名称");
                    sp.Percent = iNode.GetAttribute("所占比例").ToDecimal();
                    // 单坑土方 is stored in SingleEarthDepth, the earth amount per hole.
                    sp.SingleEarthDepth = iNode.GetAttribute("单坑土方").ToDecimal();
                    SoilPercentList.Add(sp);
                }
            }

            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            node.SetAttribute("名称", this.Name);
            node.SetAttribute("计算公式", this.Formula);
            node.SetAttribute("图片", this.Picture);
            node.SetAttribute("埋深", this.HoleDepth.ToString());
            node.SetAttribute("数量", this.Amount.ToString());
            node.SetAttribute("坑类型", this.Holetype);
            node.SetAttribute("马道", this.IsBridle.ToString());

            // Reused as the holder for each VARIABLE element and, further down, each ITEM element.
            XmlNodeExtend variable;

            #region 坑变量
            foreach (HoleVariable hv in HoleVariableList)
            {
                variable = new XmlNodeExtend();
                variable.Name = "VARIABLE";
                variable.SetAttribute("代号", hv.Code);
                variable.SetAttribute("名称", hv.Name);
                variable.SetAttribute("数值", hv.Value.ToString());
                node.AddChild(variable);
            }
            #endregion

            //可选择土方节点
            XmlNodeExtend optionalNode;
            #region 土方可选
            // The wrapper is added even when there are no items, so a saved record always carries
            // at least an empty TUNNEL_OPTIONAL element.
            optionalNode = new XmlNodeExtend();
            optionalNode.Name = "TUNNEL_OPTIONAL";
            foreach (String optional in this.TunnelOptionalNodeList)
            {
                variable = new XmlNodeExtend();
                variable.Name = "ITEM";
                variable.SetAttribute("名称", optional);
                optionalNode.AddChild(variable);
            }
            node.AddChild(optionalNode);
            #endregion

            #region 土壤
            //土壤比例
            XmlNodeExtend soilPercentNode;
            // Attached to the record before its SOIL_TYPE children are added; the same object is
            // filled afterwards.
            soilPercentNode = new XmlNodeExtend();
            soilPercentNode.Name = "SOIL_PERCENT";
            node.AddChild(soilPercentNode);

            XmlNodeExtend soilType;
            foreach (SoilPercent sp in SoilPercentList)
            {
                soilType = new XmlNodeExtend();
                soilType.Name = "SOIL_TYPE";
                soilType.SetAttribute("名称", sp.Name);
                soilType.SetAttribute("所占比例", sp.Percent.ToString());
                soilType.SetAttribute("单坑土方", sp.SingleEarthDepth.ToString());
                soilPercentNode.AddChild(soilType);
            }
            #endregion
            
            return true;
        }
        
        /// <summary>
        /// MemberwiseClone copies the strings, decimals and flag, but the three list fields would
        /// still point at the source lists. Each list is therefore replaced: hole variables and
        /// soil shares go through CloneList, and the tunnel names are copied one by one into a new
        /// list.
        /// </summary>
        public object Clone()
        {
            ResEarthWorkQuantityEntity entity  = MemberwiseClone() as ResEarthWorkQuantityEntity;
            entity.HoleVariableList = ResQuantityBaseEntity.CloneList<HoleVariable>(HoleVariableList);
            entity.SoilPercentList = ResQuantityBaseEntity.CloneList<SoilPercent>(SoilPercentList);
            entity.TunnelOptionalNodeList = new List<string>();
            foreach(string optional in TunnelOptionalNodeList)
            {
                entity.TunnelOptionalNodeList.Add(optional);
            }
            return entity;
        }
    }

    /// <summary>
    /// A named variable of a hole formula, stored as one VARIABLE element with 代号, 名称 and 数值
    /// attributes.
    /// </summary>
    public class HoleVariable :ICloneable
    {
        public string Code;
        public string Name;
        public decimal Value;


        #region ICloneable Members

        /// <summary>
        /// Explicit interface implementation, so it can be called only through an ICloneable
        /// reference; MemberwiseClone is enough because every field is a string or a decimal.
        /// </summary>
        object ICloneable.Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }


    /// <summary>
    /// One soil type's share of a hole's earthwork, stored as a SOIL_TYPE element.
    /// </summary>
    public class SoilPercent :ICloneable
    {
        public string Name;
        public decimal Percent;
        /// <summary>
        /// Backing field for SingleEarthDepth; it stays zero until set or loaded.
        /// </summary>
        private decimal singleEarthDepth =0;

        /// <summary>
        /// 每个坑产生的土方
        /// </summary>
        public decimal SingleEarthDepth
        {
            get { return singleEarthDepth; }
            set { singleEarthDepth = value; }
        }

        #region ICloneable Members

        /// <summary>
        /// Public, unlike HoleVariable's Clone; a shallow copy is complete because the fields are
        /// one string and two decimals.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }

}
