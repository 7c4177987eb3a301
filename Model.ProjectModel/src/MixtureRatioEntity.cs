/*
 * Models a mix ratio as a material whose children are materials, with its prices built as totals
 * of those children. Calculate can recalculate each child first and then sums three of the
 * children's totals into this entity. LoadXmlStorage and SaveXmlStorage use the material format's
 * attribute names for a shared subset, with 市场价 carrying the total price. Each child is stored as
 * a QUANTITY_ITEM node and rebuilt through the factory. A loaded material child in turn builds mix
 * ratio children, so the two types can nest alternately.
 */
using System;
using System.Linq;
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;
using Model.CommonModel;
using Model.ResourceModel;
namespace Model.ProjectModel
{
    /// <summary>
    /// 配合比实体类
    /// </summary>
    public class MixtureRatioEntity : MaterialEntity
    {
        public MixtureRatioEntity()
        {
            // The base MaterialEntity constructor sets MATERIAL first. This line runs after it and
            // replaces that value.
            TypeID = DefineEnum.QuantityType.MIXTURERATIO;
        }
        #region 公有方法

        /// <summary>
        /// 价格相关计算
        /// </summary>
        public override bool Calculate(ProjectEntity prj)
        {
            return Calculate(prj, true);
        }

        /// <summary>
        /// 具体计算
        /// </summary>
        /// <returns></returns>
        public override bool Calculate(ProjectEntity prj, bool isAll)
        {
            /* 配合比和主材类似子节点为主材类型*/
            if(isAll)
            {
                // With isAll true, every child is recalculated first, so the sums below use fresh
                // values. With false, they use whatever totals the children last stored.
                foreach (QuantityBaseEntity child in Children)
                {
                    child.Calculate(prj, isAll);
                }
            }

            // Only MaterialEntity children are counted, and others are filtered out. With no such
            // children, each sum is 0. Two children at 100 and 50 give 150. TotalMaterialFee,
            // UllageAmount and UllageFee are not set here and keep their earlier values.
            TotalMarketPrice = Children.Where(p => p is MaterialEntity).Sum(p => ((MaterialEntity)p).TotalMarketPrice);
            TotalWeight = Children.Where(p => p is MaterialEntity).Sum(p => ((MaterialEntity)p).TotalWeight);
            TotalMaterialUllageFee = Children.Where(p => p is MaterialEntity).Sum(p => ((MaterialEntity)p).TotalMaterialUllageFee);

            return true;
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // A rejected node returns before any field changes, leaving the entity as it was.
            if (null == node || node.Attributes == null)
            {
                return false;
            }

            LoadCommonData(node);
            TypeID = DefineEnum.QuantityType.MIXTURERATIO;
            Code = node.GetAttribute("编号");
            Name = node.GetAttribute("名称");
            Formula = node.GetAttribute("计算公式");
            Unit = node.GetAttribute("单位");
            Amount = CommonFunctions.ToDecimal(node.GetAttribute("工程量"));

            // For a mix ratio, the 市场价 attribute holds the total market price rather than a unit
            // price, and save writes it the same way. After loading, the totals are recalculated
            // from the children.
            TotalMarketPrice = node.GetAttribute("市场价").ToDecimal();
            Provider = node.GetAttribute("供应类型");
            Specification = node.GetAttribute("规格");
            Weight = CommonFunctions.ToDecimal(node.GetAttribute("单重"));
            IsTax = node.GetAttribute("是否计税");

            TransportType = node.GetAttribute("运输类型ID");
            PackRate = CommonFunctions.ToDecimal(node.GetAttribute("材料包装系数"));
            UllageRate = CommonFunctions.ToDecimal(node.GetAttribute("损耗率"));
            IsCalculateCustodyFee = 0 == string.Compare(node.GetAttribute("是否计算采保费"), "True", true);
            IsTranPort = 0 == string.Compare(node.GetAttribute("是否计算配送费"), "True", true);

            CombinationID = node.GetAttribute("组合件ID").ToString();
            CatalogName = node.GetAttribute("项目划分名称");
            Editable = node.GetAttribute("可编辑").ToBool();
            HasParentAmount = node.GetAttribute("是否乘上级数量").ToBool();
            IsDivideUnit = node.GetAttribute("是否除单位").ToBool();
            ListedAmount = node.GetAttribute("已列量").ToDecimal();
            IsSettlementLock = node.GetAttribute("是否结算").ToBool();

            // Unlike the material load, this reads no 卸车保管费, 物资类型, 超运距类型, 运距, 工程量用途, 招标级别 or 去税率
            // attributes, and no earthwork or relation nodes. Save writes none of them either.
            PictureID = node.GetAttribute("图号").ToString();
            IsRelation = node.GetAttribute("关联工程量").ToBool();
            
            // The nesting is the reverse of MaterialEntity. Children here are built as 主材, so a
            // mix ratio holds materials and a material holds mix ratios.
            foreach (XmlNodeExtend childNode in node.GetChildrenByName("QUANTITY_ITEM"))
            {
                if (null == childNode.Attributes || 0 == childNode.Attributes.Count)
                {
                    continue;
                }

                // A null factory result or a failed child load drops that child without failing
                // this load.
                MaterialEntity quantity = QuantityFactory.GetInstance(DefineEnum.QuantityType.MATERIAL, Project) as MaterialEntity;
                if (null != quantity && quantity.LoadXmlStorage(childNode))
                {
                    Children.Add(quantity);
                    // Parent is set only after the child has loaded, so the child's own nested
                    // loading runs while it has no parent.
                    quantity.Parent = this;
                }
            }

            return true;
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
            {
                return false;
            }

            SaveComminData(node);
            node.SetAttribute("编号", Code);
            node.SetAttribute("类别", "配合比");
            node.SetAttribute("名称", Name);
            // This stripping matches the material save, so both types write formulas without the
            // parent and combination multiplier terms.
            node.SetAttribute("计算公式", Formula.Replace("*组件量","").
                                  Replace("*清单数量", "").Replace("*主材量", "").Replace("*定额量",""));
            node.SetAttribute("单位", Unit);
            node.SetAttribute("工程量", Amount.ToString());

            node.SetAttribute("市场价", TotalMarketPrice.ToString());
            node.SetAttribute("供应类型", Provider);
            node.SetAttribute("规格", Specification);
            node.SetAttribute("单重", Weight.ToString());
            node.SetAttribute("是否计税", IsTax.ToString());

            node.SetAttribute("运输类型ID", TransportType);
            node.SetAttribute("材料包装系数", PackRate.ToString());
            node.SetAttribute("损耗率", UllageRate.ToString());
            node.SetAttribute("是否计算采保费", IsCalculateCustodyFee.ToString());
            node.SetAttribute("是否计算配送费", IsTranPort.ToString());

            node.SetAttribute("组合件ID", CombinationParent == null ? "" : CombinationParent.StorageGuid);
            node.SetAttribute("项目划分名称", CatalogName);
            node.SetAttribute("可编辑", Editable.ToString());
            node.SetAttribute("是否乘上级数量", HasParentAmount.ToString());
            node.SetAttribute("是否除单位", IsDivideUnit.ToString());
            node.SetAttribute("已列量", ListedAmount.ToString());
            node.SetAttribute("是否结算", IsSettlementLock.ToString());

            node.SetAttribute("图号", PictureID.ToString());
            node.SetAttribute("关联工程量", IsRelation.ToString());
            // 合计主材费 duplicates 市场价 and is not read back on load.
            node.SetAttribute("合计主材费", TotalMarketPrice.ToString());
            
            foreach (QuantityBaseEntity child in Children)
            {
                XmlNodeExtend childNode = new XmlNodeExtend();
                childNode.Name = "QUANTITY_ITEM";

                // A child whose save returns false is left out of the file, and the remaining
                // children are still saved.
                if (!child.SaveXmlStorage(childNode))
                {
                    continue;
                }

                node.AddChild(childNode);
            }
              
            return true;
        }    
        #endregion
    }
}
