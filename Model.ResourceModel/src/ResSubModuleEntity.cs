/*
 * A submodule in the standard-design module tree. It adds a terrain type, length parameters and
 * common parameters to the module data inherited from ResModuleEntity. The constructor sets the
 * type id to SUBMOUDLE and the professional type to UNKNOW_TYPE. Load reads the base module data,
 * then the optional terrain type, then all three parameter sets from a single LengthParameter
 * child, and then the STANDARD_DESIGN_ITEM children marked 组件. Save writes the base data, 类别=子模块,
 * the terrain type, every child and a LengthParameter node. Clone replaces the two parameter
 * objects with clones, and the module cost is TotalFee.
 */
using System;
using System.Collections.Generic;
using Data.DataAccess;
using static Base.BaseData.DefineEnum;
using Base.BaseInterface;
using Model.CommonModel;
using Base.BaseData;

namespace Model.ResourceModel
{
    /// <summary>
    /// 类名：ResSubModuleEntity
    /// 描述：子模块实体
    /// </summary>
    public class ResSubModuleEntity : ResModuleEntity
    {
        public LengthParameter LengthParameter;
        public CommonParameter CommonParameter;
        public ResSubModuleEntity()
        {
            this.LengthParameter = new LengthParameter();
            this.CommonParameter = new CommonParameter();
            this.TypeID = ResCatalogType.SUBMOUDLE;
            this.ProfessinalType = ModelProfessionalType.UNKNOW_TYPE;
        }

        /// <summary>
        /// 地形类型
        /// </summary>
        public TerrainType SubModuleType;

        #region 实现方法

        /// <summary>
        /// 装载子模块数据
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {

            // A failed base load stops the method before any submodule data is read.
            if (!base.LoadXmlNode(node))
            {
                return false;
            }
            //子模块的地形类型
            if (!Base.BaseSetting.StringExtend.IsBlank(node.GetAttribute("子模块类型")))
            {
                // Enum.Parse accepts a TerrainType member name or a number and throws for any
                // other text. A blank attribute leaves SubModuleType at the enum's zero value.
                // Save writes the member name, which parses back on the next load.
                this.SubModuleType = (TerrainType)Enum.Parse(typeof(TerrainType), node.GetAttribute("子模块类型"));
            }
            // One node feeds all three parameter sets. If there is no LengthParameter child, null
            // is passed to each of the three loaders.
            XmlNodeExtend lenthNode = node.GetFirstChildByName("LengthParameter");
            this.ModuleParameter.LoadXmlStorage(lenthNode);
            this.CommonParameter.LoadXmlStorage(lenthNode);
            this.LengthParameter.LoadXmlStorage(lenthNode);
            List<XmlNodeExtend> childNodeList = node.GetChildrenByName("STANDARD_DESIGN_ITEM");
            foreach (XmlNodeExtend childNode in childNodeList)
            {
                // Only items whose 类别 is 组件 are loaded. Items of any other category are ignored.
                if (childNode.GetAttribute("类别").Equals("组件"))
                {
                    ResStandardDesignEntity entity = new ResStandardDesignEntity();
                    // The library manager is handed to the child before its load runs, so it is
                    // already set while the child loads.
                    entity.LibManager = LibManager;
                    if (entity.LoadXmlStorage(childNode))
                    {
                        this.AddChild(entity);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 存储子模块数据
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            bool bFlag = this.SaveXmlNode(node);
            node.SetAttribute("类别", "子模块");
            // The terrain type is written by member name, so the parse in LoadXmlStorage can read
            // it back.
            node.SetAttribute("子模块类型", this.SubModuleType.ToString());
            // The foreach casts each child to ResStandardDesignCatalogEntity, so a child of any
            // other type throws here. Each child node is added whatever its save returns.
            foreach (ResStandardDesignCatalogEntity entity in this.Children)
            {
                XmlNodeExtend childNode = new XmlNodeExtend();
                childNode.Name = "STANDARD_DESIGN_ITEM";
                entity.SaveXmlStorage(childNode);
                node.AddChild(childNode);
            }

            // All three parameter sets are written into one LengthParameter node, the same node
            // that LoadXmlStorage reads them from.
            XmlNodeExtend lenthNode = new XmlNodeExtend();
            lenthNode.Name = "LengthParameter";
            this.ModuleParameter.SaveXmlStorage(lenthNode);
            this.CommonParameter.SaveXmlStorage(lenthNode);
            this.LengthParameter.SaveXmlStorage(lenthNode);
            node.AddChild(lenthNode);
            return true;
        }

        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // CloneFields supplies the copy. The two parameter fields are then set to the Clone
            // results of this entity's parameter objects.
            ResSubModuleEntity subModule = this.CloneFields() as ResSubModuleEntity;
            subModule.LengthParameter = this.LengthParameter.Clone() as LengthParameter;
            subModule.CommonParameter = this.CommonParameter.Clone() as CommonParameter;
            return subModule;
        }

        /// <summary>
        /// 模块造价
        /// </summary>
        /// <returns></returns>
        protected override decimal GetModuleCost()
        {
            // The module cost is this entity's TotalFee, with no further calculation.
            return this.TotalFee;
        }
        #endregion
    }
}
