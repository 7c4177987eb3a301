/*
 * Module-level catalog entry built on ModuleCommonEntity, adding a ModuleParameter and sub-module
 * children. LoadXmlStorage reads the shared attributes, then the ModuleParameterNode element, then
 * each STANDARD_DESIGN_ITEM child of category 子模块, and combines all results with AND.
 * SaveXmlStorage writes in the reverse direction. RollUpFee recomputes ModuleCost from the
 * children: a MOUDLE entry sums its sub-modules, while a CATALOG entry also rebuilds the "合计" fee
 * totals, scales by Amount and then repeats the roll-up on its parent.
 */
using System;
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;
using Model.CommonModel;
using static Base.BaseData.DefineEnum;

namespace Model.ResourceModel
{
    public class ResModuleEntity : ModuleCommonEntity
    {
        /// <summary>
        /// Created in the constructor, loaded and saved as the ModuleParameterNode element, and
        /// cloned separately in Clone so that the copy does not share it.
        /// </summary>
        public ModuleParameter ModuleParameter;

        /// <summary>
        /// 模块造价计算参数
        /// </summary>
        public ResModuleEntity()
        {
            this.TypeID = ResCatalogType.MOUDLE;
            this.ProfessinalType = ModelProfessionalType.UNKNOW_TYPE;
            this.ModuleParameter = new ModuleParameter();
        }

        #region 名称显示
        public override string GetCatalogName()
        {
            // Prefers ModuleDescribe over Name whenever ModuleDescribe is non-empty.
            if (this.ModuleDescribe != "")
            {
                return this.Code + " " + this.ModuleDescribe;
            }
            else
                return this.Code + " " + this.Name;
        }
        #endregion

        #region 属性
        /// <summary>
        /// 总价位数
        /// </summary>
        public int TotalPriceDigit
        {
            // Read from SystemPathConfig on every access, so a changed setting takes effect at the
            // next roll-up.
            get { return SystemPathConfig.TotalPriceDigit; }
        }

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            bool boo = LoadXmlNode(node);
            // The parameter node is found by name, so its position among the children does not
            // matter; a missing node leaves ModuleParameter at its defaults.
            XmlNodeExtend moNode = node.GetFirstChildByName("ModuleParameterNode");
            if (null != moNode)
                boo &= ModuleParameter.LoadXmlStorage(moNode);

            foreach (XmlNodeExtend itemNode in node.GetChildrenByName("STANDARD_DESIGN_ITEM"))
            {
                if (itemNode.GetAttribute("类别").Equals("子模块"))
                {
                    ResSubModuleEntity subItem = new ResSubModuleEntity();
                    // LibManager is handed over before the child loads, so the sub-module already
                    // has it during its own load.
                    subItem.LibManager = LibManager;
                    boo &= subItem.LoadXmlStorage(itemNode);
                    // The child is attached even when its load fails; the failure only shows up in
                    // the combined result. Children of any other 类别 are ignored.
                    this.Children.Add(subItem);
                    subItem.Parent = this;
                }
            }

            return boo;
        }
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            bool boo = SaveXmlNode(node);
            node.Name = "STANDARD_DESIGN_ITEM";
            node.SetAttribute("类别", "模块");
            foreach (ResStandardDesignCatalogEntity item in Children)
            {
                XmlNodeExtend itemNode = new XmlNodeExtend();
                itemNode.Name = "STANDARD_DESIGN_ITEM";
                // The return value of each child's save is not included in the result.
                item.SaveXmlStorage(itemNode);
                node.AddChild(itemNode);
            }

            XmlNodeExtend moNode = new XmlNodeExtend();
            moNode.Name = "ModuleParameterNode";
            // The parameter element is appended after all children, which matches the name lookup
            // that loading uses.
            ModuleParameter.SaveXmlStorage(moNode);
            node.AddChild(moNode);

            return boo;
        }


        #endregion

        #region  方法


        /// <summary>
        /// 计算接地电阻和土壤电阻率
        /// </summary>
        /// <returns></returns>
        public bool CalculateTerrainSoil()
        {
            // Performs no calculation and returns false.
            return false;
        }

        /// <summary>
        /// 计算目录的总造价
        /// </summary>
        public override bool Calculate()
        {
            // Performs no calculation and returns false, the same as the base version.
            return false;
        }

        /// <summary>
        /// 模块造价
        /// </summary>
        public bool RollUpFee()
        {
            ModuleCost = 0;
            
            if (this.TypeID == ResCatalogType.MOUDLE)
            {
                // Every child must be a ResSubModuleEntity, because of the foreach cast. This
                // branch adds the children's costs without scaling by Amount, without rounding and
                // without touching the parent.
                foreach (ResSubModuleEntity item in this.Children)
                {
                    ModuleCost += item.ModuleCost;
                }
            }
            else if (this.TypeID == ResCatalogType.CATALOG)
            {
                decimal moduleCosts = 0;
                // Clearing both lists discards every keyed entry, so after a catalog roll-up only
                // the freshly added "合计" entries remain, and the ContainsKey checks below always
                // add them.
                this.InstallTypicalFee.Clear();
                this.BuildTypicalFee.Clear();
                if (!this.BuildTypicalFee.ContainsKey("合计"))
                {
                    Model.CommonModel.TypicalFeeList<Model.CommonModel.TypicalFeeEntity> feeList = this.BuildTypicalFee;
                    TypicalFeeEntity fee = new TypicalFeeEntity();
                    fee.Key = "合计";
                    feeList.Add(fee);
                }
                if (!this.InstallTypicalFee.ContainsKey("合计"))
                {
                    Model.CommonModel.TypicalFeeList<Model.CommonModel.TypicalFeeEntity> feeList = this.InstallTypicalFee;
                    TypicalFeeEntity fee = new TypicalFeeEntity();
                    fee.Key = "合计";
                    feeList.Add(fee);
                }
                this.BuildTypicalFee["合计"].Clear();
                this.InstallTypicalFee["合计"].Clear();
                // Every child must be a ResStandardDesignEntity with "合计" entries in both fee
                // lists, or the property reads below fail. Only ModuleCost is later scaled by
                // Amount; the five summed fee figures are plain totals of the children.
                foreach (ResStandardDesignEntity item in this.Children)
                {
                    moduleCosts += item.ModuleCost;
                    InstallTypicalFee["合计"].EquipmentFee += item.InstallTypicalFee["合计"].EquipmentFee;
                    InstallTypicalFee["合计"].SumMoney += item.InstallTypicalFee["合计"].SumMoney;
                    InstallTypicalFee["合计"].MaterialFee += item.InstallTypicalFee["合计"].MaterialFee;
                    InstallTypicalFee["合计"].LaborFee += item.InstallTypicalFee["合计"].LaborFee;
                    InstallTypicalFee["合计"].TotalFee += item.InstallTypicalFee["合计"].TotalFee;

                    BuildTypicalFee["合计"].EquipmentFee += item.BuildTypicalFee["合计"].EquipmentFee;
                    BuildTypicalFee["合计"].SumMoney += item.BuildTypicalFee["合计"].SumMoney;
                    BuildTypicalFee["合计"].MaterialFee += item.BuildTypicalFee["合计"].MaterialFee;
                    BuildTypicalFee["合计"].LaborFee += item.BuildTypicalFee["合计"].LaborFee;
                    BuildTypicalFee["合计"].TotalFee += item.BuildTypicalFee["合计"].TotalFee;

                }
                // For example, child costs of 100.5 and 200.25 with Amount 2 give 601.5, which
                // then goes through RoundAs with TotalPriceDigit. Any TypeID other than MOUDLE or
                // CATALOG just leaves ModuleCost at 0.
                ModuleCost = NumberExtend.RoundAs(moduleCosts * Amount, TotalPriceDigit);
                ResModuleEntity parent = this.Parent as ResModuleEntity;
                if (parent != null)
                {
                    // The recursion carries the new totals up the catalog chain and stops at the
                    // first ancestor that is not a ResModuleEntity.
                    parent.RollUpFee();
                }
            }
            return true;
        }

        #region IClone 成员

        /// <summary>
        /// 多级克隆
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // CloneFields runs on a ResModuleEntity, so its MemberwiseClone produces a
            // ResModuleEntity and the cast holds; the next line then gives the copy its own
            // ModuleParameter instead of the shared reference.
            ResModuleEntity entity = this.CloneFields() as ResModuleEntity;
            entity.ModuleParameter = this.ModuleParameter.Clone() as ModuleParameter;
            
            return entity;
        }

        #endregion

        #endregion

    }
}
