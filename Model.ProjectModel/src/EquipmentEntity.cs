/*
 * Holds one equipment line's quantity, market price and transport-surcharge settings. CalcAmount
 * evaluates the formula, with the unit, the parent's amount and the combination's amount put in,
 * to set Amount. Calculate then derives the market total, the surcharge and the equipment total
 * from Amount, the market price and the rate, so it reflects whatever amount was last computed or
 * loaded. IsNeedTransportMix and EquipmentTransportMixRate are coupled, since changing the flag
 * can reset or reload the rate. LoadXmlStorage and SaveXmlStorage map the same attributes plus an
 * earthwork-list child and a relation child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base.BaseSetting;
using Base.BaseData;
using Data.DataAccess;
using Base.BaseInterface;

namespace Model.ProjectModel
{
    /// <summary>
    /// An equipment line: market price times quantity plus a transport surcharge, optionally linked
    /// to a related quantity and an earthwork list.
    /// </summary>
    public class EquipmentEntity : QuantityBaseEntity
    {
        private string m_provider = "";

        private string m_specification = "";

        private decimal m_marketPrice = 0;

        /// <summary>
        /// Defaults to true, so a new line computes the surcharge; assigning this field directly
        /// skips the rate reset and reload that the property setter performs.
        /// </summary>
        public bool m_isNeedTransportMix = true;

        /// <summary>
        /// Used as a plain multiplier on the market total in Calculate, with no division applied
        /// there.
        /// </summary>
        private decimal m_equipmentTransportMixRate = 0;

        private decimal m_equipmentTransportMix = 0;

        /// <summary>
        /// Written by Calculate, already rounded to TotalPriceDigit before it reaches the setter,
        /// which does no rounding of its own.
        /// </summary>
        private decimal m_totalMarketPrice = 0;

        private decimal m_totalEquipmentFee = 0;

        private string m_materialType = "";

        private DataList<EarthWorkEntity> m_earthworkList = new DataList<EarthWorkEntity>();

        /// <summary>
        /// Backs IsSafeKeepingFee, which is saved and loaded under the 卸车保管费 attribute.
        /// </summary>
        private bool m_DismantlingFee = false;
        private string m_tenderlevel = "";

        public EquipmentEntity()
        {
            TypeID = DefineEnum.QuantityType.EQUIPMENT;
        }

        #region 属性

        /// <summary>
        ///  供货类型
        /// </summary>
        public string Provider
        {
            get { return m_provider; }
            // Input is trimmed, so a null value throws here instead of being stored; the other
            // trimming setters in this class behave the same way.
            set { m_provider = value.Trim(); }
        }

        /// <summary>
        /// 规格
        /// </summary>
        public string Specification
        {
            get { return m_specification; }
            set { m_specification = value.Trim(); }
        }

        /// <summary>
        /// 市场价
        /// </summary>
        public decimal EquMarketPrice
        {
            // Rounded again on read, so if UnitDigit changes after the value was set, reads follow
            // the new precision.
            get { return m_marketPrice.RoundAs(UnitDigit); }

            set { m_marketPrice = value.RoundAs(UnitDigit); }
        }

        /// <summary>
        /// 是否需要计算设备运杂费
        /// </summary>
        public bool IsNeedTransportMix
        {
            get
            {
                return m_isNeedTransportMix;
            }
            // Switching from off to on reloads the project's default rate; switching off zeroes
            // the rate; setting on again when already on keeps the current rate.
            set
            {
                //如果原来不选择，有选择，则按实际比例计算
                if (!m_isNeedTransportMix && value)
                {
                    // Without a project or base info, turning the flag on keeps whatever rate is
                    // currently stored.
                    if (Project != null && Project.BaseInfo != null)
                    {
                        EquipmentTransportMixRate = Project.BaseInfo.EquipmentTransportMixRate;
                    }
                }

                // The rate is cleared before the flag is stored, so a line that is switched off
                // always saves a rate of 0.
                if (!value)//不计算
                {
                    EquipmentTransportMixRate = 0;
                }
                m_isNeedTransportMix = value;
            }
        }

        /// <summary>
        /// 设备运杂费率
        /// </summary>
        public decimal EquipmentTransportMixRate
        {
            get { return m_equipmentTransportMixRate; }
            // The rate is kept at two decimal places, and the surcharge is rounded to UnitDigit.
            set { m_equipmentTransportMixRate = value.RoundAs(2); }
        }

        /// <summary>
        ///  运杂费
        /// </summary>
        public decimal EquipmentTransportMix
        {
            get { return m_equipmentTransportMix; }
            set { m_equipmentTransportMix = value.RoundAs(UnitDigit); }
        }

        /// <summary>
        ///  市场价 合计=市场价*数量
        /// </summary>
        public decimal TotalMarketPrice
        {
            get { return m_totalMarketPrice; }
            // No rounding here, unlike the price and surcharge setters; any caller other than
            // Calculate must round the value itself.
            set { m_totalMarketPrice = value; }
        }

        /// <summary>
        /// 设备合计=市场价*数量+运杂费
        /// </summary>
        public decimal TotalEquipmentFee
        {
            get { return m_totalEquipmentFee; }
            set { m_totalEquipmentFee = value; }
        }

        /// <summary>
        ///  物资类型
        /// </summary>
        public string MaterialType
        {
            get { return m_materialType; }
            set { m_materialType = value.Trim(); }
        }

        /// <summary>
        ///  土石方列表
        /// </summary>
        public DataList<EarthWorkEntity> EarthWorkList
        {
            get { return m_earthworkList; }
            // Replacing the list swaps the reference; Clone relies on this to give the copy its
            // own list.
            set { m_earthworkList = value; }
        }

        public bool IsSafeKeepingFee
        {
            get { return m_DismantlingFee; }
            set { m_DismantlingFee = value; }
        }

        /// <summary>
        /// 招标级别
        /// </summary>
        public string Tenderlevel
        {
            get { return m_tenderlevel; }
            set { m_tenderlevel = value.Trim(); }
        }

        #endregion

        #region  方法

        public override object Clone()
        {
            // Every other field comes from CloneFields as it is; only the earthwork list gets
            // separate handling below.
            EquipmentEntity equipment = CloneFields() as EquipmentEntity;
            // The earthwork list is replaced with per-item clones so the copy never shares entries
            // with the source.
            equipment.EarthWorkList=new DataList<EarthWorkEntity>();
            foreach (EarthWorkEntity item in EarthWorkList)
            {
                equipment.EarthWorkList.Add(item.Clone() as EarthWorkEntity);
            }
            return equipment;
        }

        /// <summary>
        /// 计算单条目的价格
        /// </summary>
        public override bool Calculate(ProjectEntity prj)
        {
            // Forwards with isAll set to true, so both overloads produce the same totals.
            return Calculate(prj, true);
        }

        /// <summary>
        /// 计算单条目的价格
        /// </summary>
        public override bool Calculate(ProjectEntity prj, bool isAll)
        {
            //市场价合计=市场价*工程量
            TotalMarketPrice = (EquMarketPrice * Amount).RoundAs(TotalPriceDigit);
            //运杂费=市场价合计*设备运杂费率
            EquipmentTransportMix = TotalMarketPrice * EquipmentTransportMixRate;
            //设备合计=市场价*工程量+运杂费
            TotalEquipmentFee = TotalMarketPrice + EquipmentTransportMix;

            // Always reports success. For example, a price of 12.5 and an amount of 8 give a
            // market total of 100; a rate of 0.05 then gives a surcharge of 5 and a total fee of
            // 105.
            return true;
        }

        /// <summary>
        /// 自定义实体加载方法
        /// </summary>
        /// <param name="node">XML结点集</param>
        /// <returns>返回判断true or false</returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // A null node or null attributes return false before any field is touched.
            if (node == null || node.Attributes == null)
                return false;

            //被继承实体中必须优先调用此方法
            LoadCommonData(node);

            // Set after LoadCommonData so that the line is always typed as equipment, whatever the
            // common loader assigned.
            TypeID = DefineEnum.QuantityType.EQUIPMENT;
            Code = node.GetAttribute("编号");
            Name = node.GetAttribute("名称");
            Formula = node.GetAttribute("计算公式");
            Unit = node.GetAttribute("单位");
            Amount = CommonFunctions.ToDecimal(node.GetAttribute("工程量"));
            // Passes through the rounding setter, so a stored price with more digits than
            // UnitDigit is cut on load.
            EquMarketPrice = CommonFunctions.ToDecimal(node.GetAttribute("市场价"));
            Provider = node.GetAttribute("供应类型");
            // Loaded before the flag. Because the flag defaults to on, the setter never reloads
            // the project rate here, and the file's rate is kept unless the flag is explicitly
            // false.
            EquipmentTransportMixRate = CommonFunctions.ToDecimal(node.GetAttribute("运杂费率"));
            // A missing flag leaves the default on; only an explicit false turns it off, which
            // also zeroes the rate that was loaded just above.
            if (node.GetAttribute("计算运杂费").IsNotBlank()
                && !node.GetAttribute("计算运杂费").ToBool())
            {
                IsNeedTransportMix = false;
            }

            Specification = node.GetAttribute("规格");
            CombinationID = node.GetAttribute("组合件ID").ToString();
            CatalogName = node.GetAttribute("项目划分名称");

            Editable = node.GetAttribute("可编辑").ToBool();
            HasParentAmount = node.GetAttribute("是否乘上级数量").ToBool();
            IsDivideUnit = node.GetAttribute("是否除单位").ToBool();
            ListedAmount = node.GetAttribute("已列量").ToDecimal();
            IsSettlementLock = node.GetAttribute("是否结算").ToBool();
            // A missing or unparsable attribute leaves this as whatever ToBool returns for that
            // text.
            IsSafeKeepingFee=node.GetAttribute("卸车保管费").ToBool();
            MaterialType = node.GetAttribute("物资类型");
            IsRelation = node.GetAttribute("关联工程量").ToBool();
            QuantityUse = node.GetAttribute("工程量用途");
            Tenderlevel = node.GetAttribute("招标级别");
            // Loaded items are appended to the current list, and any item whose own load returns
            // false is dropped.
            XmlNodeExtend earthworkNode = node.GetFirstChildByName("EARTHWORK_LIST");
            if (earthworkNode != null)
            {
                List<XmlNodeExtend> subNodeLst = earthworkNode.GetChildrenByName("EARTHWORK_ITEM");
                foreach (XmlNodeExtend subNode in subNodeLst)
                {
                    EarthWorkEntity item = new EarthWorkEntity();
                    if (item.LoadXmlStorage(subNode))
                    {
                        m_earthworkList.Add(item);
                    }
                }
            }
            //关联工程量
            XmlNodeExtend RelationEarthworkNode = node.GetFirstChildByName("RELATION_MATERIAL_ITEM");
            // When the child node is absent, RelationID keeps its prior value instead of being
            // cleared.
            if (null != RelationEarthworkNode)
            {
                RelationID = RelationEarthworkNode.GetAttribute("关联工程量ID");
            }

            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Only a null node is rejected; unlike the loader, attributes are not checked.
            if (null == node)
                return false;

            //被继承实体中必须优先调用此方法
            SaveComminData(node);

            node.SetAttribute("编号", Code);
            node.SetAttribute("类别", "设备");
            node.SetAttribute("名称", Name);
            // Multiplier tokens are stripped before saving, so the stored formula holds only the
            // item's own expression.
            node.SetAttribute("计算公式", Formula.Replace("*组件量", "").Replace("*清单数量", "").Replace("*主材量", "").Replace("*定额量", ""));
            node.SetAttribute("单位", Unit);
            node.SetAttribute("工程量", Amount.ToString());
            node.SetAttribute("市场价", EquMarketPrice.ToString());
            node.SetAttribute("供应类型", Provider);
            node.SetAttribute("运杂费率", EquipmentTransportMixRate.ToString());
            // Saved together with the rate, so a line with the flag off reloads with rate 0 and
            // the flag off.
            node.SetAttribute("计算运杂费", IsNeedTransportMix.ToString());
            node.SetAttribute("规格", Specification);
            // The saved ID comes from the live parent reference, not from the loaded
            // CombinationID.
            node.SetAttribute("组合件ID", CombinationParent == null ? "" : CombinationParent.StorageGuid);
            node.SetAttribute("项目划分名称", CatalogName);
            node.SetAttribute("可编辑", Editable.ToString());
            node.SetAttribute("是否乘上级数量", HasParentAmount.ToString());
            node.SetAttribute("是否除单位", IsDivideUnit.ToString());
            node.SetAttribute("已列量", ListedAmount.ToString());
            node.SetAttribute("是否结算", IsSettlementLock.ToString());
            node.SetAttribute("卸车保管费", IsSafeKeepingFee.ToString());
            node.SetAttribute("物资类型", MaterialType);
            node.SetAttribute("关联工程量", IsRelation.ToString());
            node.SetAttribute("工程量用途", QuantityUse);
            node.SetAttribute("招标级别", Tenderlevel);

            // The list node is written only when items exist, and any item whose save returns
            // false is left out of it.
            if (m_earthworkList.Count > 0)
            {
                XmlNodeExtend childNode = new XmlNodeExtend();
                childNode.Name = "EARTHWORK_LIST";
                node.AddChild(childNode);

                foreach (EarthWorkEntity item in m_earthworkList)
                {
                    XmlNodeExtend subNode = new XmlNodeExtend();
                    subNode.Name = "EARTHWORK_ITEM";
                    if (item.SaveXmlStorage(subNode))
                    {
                        childNode.AddChild(subNode);
                    }
                }
            }
            
            //关联
            if (RelationID != "")
            {
                // Written only for a non-empty RelationID; the loader reads this child's attribute
                // back into RelationID.
                XmlNodeExtend RelationEarthworkNode = new XmlNodeExtend();
                RelationEarthworkNode.Name = "RELATION_MATERIAL_ITEM";
                RelationEarthworkNode.SetAttribute("关联工程量ID", RelationID);
                node.AddChild(RelationEarthworkNode);
            }


            return true;
        }

        /// <summary>
        ///重新计算数量
        ///供设备导入时，需要对数量进行一遍计算
        /// </summary>
        /// <returns></returns>
        public override bool CalcAmount()
        {
            // Keeps the rate at zero for a switched-off line even if the public field was changed
            // without going through the property.
            if (IsNeedTransportMix == false)
            {
                EquipmentTransportMixRate = 0;
            }

            // A zero parent multiplier skips formula evaluation and forces the amount to 0.
            if (IsMultiplyParentZero() == false)
            {
                double amt = 0;
                string fs = "";
                NetCalculator nc = new NetCalculator();
                // This first pass only analyses the formula, so GetVariableCount can tell whether
                // any names need substituting.
                bool res = nc.Calculate(Formula, ref amt, NetCalculator.KgCalcStyleEnum.eAnalyseFormula);
                if (nc.GetVariableCount() > 0)
                {
                    // Returns false without changing the amount when a needed parent is absent.
                    // The parent's amount is bracketed so that an expression in it keeps its
                    // precedence.
                    if (null == Parent)
                        return false;
                    // The unit is put in first. For example, with a unit of "100" and a parent
                    // amount of 3, "单位*清单数量" becomes "100*(3)".
                    fs = Formula.Replace("单位", CommonFunctions.ToDecimal(CommonFunctions.Val(Unit)).ToString());
                    fs = fs.Replace("清单数量", "(" + Parent.Amount.ToString() + ")");
                    if (fs.Contains("组件量"))
                    {
                        if (null == CombinationParent)
                            return false;
                        // Unlike the parent's amount, this value is put in without brackets.
                        fs = fs.Replace("组件量", CombinationParent.Amount.ToString());
                    }
                }
                else
                {
                    fs = Formula;
                }
                // The full pass evaluates the substituted text, or the formula unchanged when it
                // had no variables.
                nc.Calculate(fs, ref amt, NetCalculator.KgCalcStyleEnum.eFullCalculate);

                // Converted without rounding, so the amount keeps whatever precision the
                // calculator returned.
                this.Amount = CommonFunctions.ToDecimal(amt);
            }
            else
            {
                this.Amount = 0;
            }
            // Also returns true when the amount was forced to 0 by the parent multiplier.
            return true;
        }

        #endregion


    }
}
