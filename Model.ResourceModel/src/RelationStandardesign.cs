/*
 * Builds and stores a design-component node that groups related quantity entries (rations,
 * materials, equipment, mixture ratios, single fees) together with a list of earthwork records.
 * InitRelationStandardesign fills the node from a ResStandardDesignEntity, converting each
 * earthwork and each chosen child through RelationDataConvert. LoadXmlStorage and SaveXmlStorage
 * read and write the same header attributes and the optional EARTHWORK_LIST and
 * RELATION_QUANTITY_NODE child sections. CalcAmount recalculates every child and rebuilds
 * TotalMarketPrice as their sum, so it should run after children are added or loaded.
 */
using System;
using System.Collections.Generic;
using Base.BaseData;
using Data.DataAccess;
using Base.BaseSetting;

using Model.ResourceModel;

namespace Model.ResourceModel
{
    /// <summary>
    /// 设计组件关联关系实体
    /// </summary>
    public class RelationStandardesign : ResRelationQuantityBaseEntity
    {

        /// <summary>
        /// Starts as an empty list that Init and LoadXmlStorage append to; neither clears it, so a
        /// second call on the same instance adds its entries after those of the first.
        /// </summary>
        private DataList<Model.ProjectModel.EarthWorkEntity> m_earthworkList = new DataList<Model.ProjectModel.EarthWorkEntity>();
        /// <summary>
        /// 土石方信息
        /// </summary>
        public DataList<Model.ProjectModel.EarthWorkEntity> EarthWorkList
        {
            get { return m_earthworkList; }
            set { m_earthworkList = value; }
        }

        /// <summary>
        /// Set only by InitRelationStandardesign; LoadXmlStorage and SaveXmlStorage do not touch
        /// it, so a node that is saved and loaded again keeps this field's default value.
        /// </summary>
        private DefineEnum.ModelProfessionalType m_professionalType;

        public DefineEnum.ModelProfessionalType ProfessinalType
        {
            get { return m_professionalType; }
            set { m_professionalType = value; }
        }

        public RelationStandardesign()
        {
            TypeID = DefineEnum.QuantityType.COMBINATION;
        }
        /// <summary>
        /// 根据组件定义创建关联对象
        /// </summary>
        /// <param name="resCombination"></param>
        public void InitRelationStandardesign(ResStandardDesignEntity resCombination)
        {
            Code = resCombination.Code;
            Name = resCombination.Name;
            Unit = resCombination.Unit;
            // The formula is not copied from the source component; a new node always starts with
            // the formula "1" and collapsed.
            Formula = "1";
            Expanded = false;
            ProfessinalType = resCombination.ProfessinalType;

            //转化土石方定义
            foreach (ResEarthWorkQuantityEntity earth in resCombination.EarthWorkList)
            {
                // Each source earthwork definition is converted to the project-side
                // EarthWorkEntity and appended in source order.
                Model.ProjectModel.EarthWorkEntity sef = RelationDataConvert.ChangeEarthWork(earth);
                EarthWorkList.Add(sef);
            }
         
            // 添加定额数据
            foreach (ResQuantityBaseEntity subRation in resCombination.QuantityRoot.Children)
            {
                // Only direct children of QuantityRoot that have IsChoice set are copied; the
                // others are skipped.
                if(!subRation.IsChoice)
                {
                    continue;
                }
                // Each of the five quantity types has its own converter, and any other type
                // matches no case and is dropped. Each converted child is added first and then
                // collapsed.
                switch (subRation.GetQuantityType())
                {
                    case DefineEnum.QuantityType.RATION: {
                             RelationRationEntity sef = RelationDataConvert.ChangeRation(subRation as ResRationQuantityEntity);
                            AddChild(sef);
                            sef.Expanded = false;
                        }
                        break;
                    case DefineEnum.QuantityType.MATERIAL: {
                            RelationMaterial sef = RelationDataConvert.ChangeMaterial(subRation as ResMaterialQuantityEntity);
                            AddChild(sef);
                            sef.Expanded = false;
                        }
                        break;
                    case DefineEnum.QuantityType.EQUIPMENT:
                        {
                            RelationEquipment sef = RelationDataConvert.ChangeEquipment(subRation as ResEquipmentQuantityEntity);
                            AddChild(sef);
                            sef.Expanded = false;
                        }
                        break;
                    case DefineEnum.QuantityType.MIXTURERATIO:
                        {
                            RelationMixtureRatioMaterial sef = RelationDataConvert.ChangeMixtureRatio(subRation as ResMixtureQuantityEntity);
                            AddChild(sef);
                            sef.Expanded = false;
                        }
                        break;
                    case DefineEnum.QuantityType.SINGLEFEE:
                        {
                            RelationSingleFee sef = RelationDataConvert.ChangeSingleFee(subRation as ResSingleFeeQuantityEntity);
                            AddChild(sef);
                            sef.Expanded = false;
                        }
                        break;
   
                }
            }
        }

        /// <summary>
        /// Returns whatever CloneFields produces, cast to this type; this override copies no extra
        /// fields of its own.
        /// </summary>
        public override object  Clone()
        {
            RelationStandardesign clone = CloneFields() as RelationStandardesign;
            return clone;
        }
        /// <summary>
        /// 从存储中加载数据
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // A null node, or one with no attributes, returns false and leaves this object
            // unchanged.
            if (node == null || null == node.Attributes)
                return false;
            AddMaterialMount = StringExtend.ToBool(node.GetAttribute("是否勾选"));
            string idValue = node.GetAttribute("ID");
            // An empty ID attribute keeps the current StorageGuid instead of overwriting it.
            if (idValue != "")
            {
                StorageGuid = node.GetAttribute("ID");
            }
            this.Code = node.GetAttribute("编号");
            this.Name = node.GetAttribute("名称");
            this.Unit = node.GetAttribute("单位");
            this.Formula = node.GetAttribute("计算式");

            //加载土石方信息
            XmlNodeExtend earthWorkNode = node.GetFirstChildByName("EARTHWORK_LIST");
            // The earthwork section is optional, and an EARTHWORK_ITEM whose own load fails is
            // skipped without stopping the rest of the load.
            if (earthWorkNode != null)
            {
                List<XmlNodeExtend> earthList = earthWorkNode.GetChildrenByName("EARTHWORK_ITEM");
                foreach (XmlNodeExtend one in earthList)
                {
                    Model.ProjectModel.EarthWorkEntity earth = new Model.ProjectModel.EarthWorkEntity();
                    if (earth.LoadXmlStorage(one))
                    {
                        m_earthworkList.Add(earth);
                    }
                }
            }

            XmlNodeExtend rationNumNode = node.GetFirstChildByName("RELATION_QUANTITY_NODE");
            // Without a RELATION_QUANTITY_NODE section the node keeps only its header and
            // earthworks and still returns true.
            if (null == rationNumNode)
            {
                return true;
            }
            List<XmlNodeExtend> rationList = rationNumNode.GetChildrenByName("ITEM");
            foreach (XmlNodeExtend one in rationList)
            {
                ResRelationQuantityBaseEntity ration = null;
                // The "类别" attribute chooses the child class that parses the item, and an unknown
                // or empty category falls back to RelationRationEntity. Example: an item with
                // category "设备" becomes a RelationEquipment and is added only if its own
                // LoadXmlStorage returns true.
                if (one.GetAttribute("类别").Equals("定额"))
                {
                     ration = new RelationRationEntity();
                }
                else if (one.GetAttribute("类别").Equals("主材"))
                {
                     ration = new RelationMaterial();
                }
                else if (one.GetAttribute("类别").Equals("设备"))
                {
                     ration = new RelationEquipment();
                }
                else if (one.GetAttribute("类别").Equals("配合比"))
                {
                     ration = new RelationMixtureRatioMaterial();
                }
                else if (one.GetAttribute("类别").Equals("独立费"))
                {
                     ration = new RelationSingleFee();
                }
                else
                {
                     ration = new RelationRationEntity();
                }
                if(ration!=null&&ration.LoadXmlStorage(one))
                {
                    AddChild(ration);
                }
            }
            return true;
        }
        /// <summary>
        /// 保存数据到XML中
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // A null node returns false and nothing is written.
            if (null == node)
                return false;
            node.SetAttribute("是否勾选",AddMaterialMount.ToString());
            node.SetAttribute("编号", Code);
            node.SetAttribute("ID", StorageGuid);
            // The fixed category "组件" is not one of the five categories that the child loop in
            // LoadXmlStorage checks for.
            node.SetAttribute("类别", "组件");
            node.SetAttribute("名称", Name);
            node.SetAttribute("单位", Unit);
            node.SetAttribute("计算式", Formula);

            //保存土石方信息
            if (m_earthworkList.Count > 0)
            {
                // EARTHWORK_LIST is written only when earthworks exist, which matches
                // LoadXmlStorage treating the section as optional. An item whose save returns
                // false is left out.
                XmlNodeExtend earth = new XmlNodeExtend();
                earth.Name = "EARTHWORK_LIST";
                node.AddChild(earth);

                foreach (Model.ProjectModel.EarthWorkEntity one in m_earthworkList)
                {
                    XmlNodeExtend earthWork = new XmlNodeExtend();
                    earthWork.Name = "EARTHWORK_ITEM";
                    if(one.SaveXmlStorage(earthWork))
                    {
                        earth.AddChild(earthWork);
                    }
                }
            }
            
            // RELATION_QUANTITY_NODE is written only for a non-empty Children list. Each child
            // writes into a node first named ITEM, the name LoadXmlStorage searches for, and a
            // child whose save fails is omitted.
            if (Children.Count > 0)
            {
                XmlNodeExtend rationNumNode = new XmlNodeExtend();
                rationNumNode.Name = "RELATION_QUANTITY_NODE";
                node.AddChild(rationNumNode);
                foreach (ResRelationQuantityBaseEntity item in Children)
                {
                    XmlNodeExtend ration = new XmlNodeExtend();
                    ration.Name = "ITEM";
                    if(item.SaveXmlStorage(ration))
                    {
                        rationNumNode.AddChild(ration);
                    }
                }
            }
            return true;
        }

        public override bool CalcAmount()
        {
            // The node's own quantity is calculated first, and its result is the value this method
            // returns; the children's CalcAmount results are ignored.
            bool result = CalcQuantityAmount();

            // The total is reset and then rebuilt from each child's total after that child
            // recalculates. Example: children totalling 120 and 30.5 give 150.5.
            TotalMarketPrice = 0;
            foreach (ResRelationQuantityBaseEntity item in Children)
            {
                item.CalcAmount();
                TotalMarketPrice += item.TotalMarketPrice;
            }
            return result;
        }
    }
}
