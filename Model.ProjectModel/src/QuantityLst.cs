/*
 * Groups quantity rows (material and equipment entities) that are treated as one line of a batch
 * project: reads come from the first item and writes are pushed to every item, so the group stays
 * uniform. Check decides whether a new row matches the group field by field, and the Amount getter
 * sums the items after each one is recalculated. UpdateMaterial and NewMaterial flatten the group
 * into one cached ResMaterialEntity whose fields come from the first item and whose amount is the
 * group total. The Provider setter can rebuild items as the other kind through
 * ChangeMaterialToEquipment and ChangeEquipmentToMaterial. On an empty list the getters return "",
 * 0, false or null.
 */
using System;
using System.Collections.Generic;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.BaseSetting;
using Model.ResourceModel;


namespace Model.ProjectModel
{
    /// <summary>
    /// 工料类列表
    /// </summary>
    public class QuantityLst : List<QuantityBaseEntity>
    {
 

        #region 属性
        /// <summary>
        /// 列表中的主材材料
        /// </summary>
        public ResMaterialEntity NewMaterial
        {
            // Reading this refreshes the cached entity from the first item each time, so it
            // reflects edits made through the list setters.
            get
            {
                // An empty group returns null without creating the cached entity, so callers must
                // handle null here.
                if (this.Count == 0)
                    return null;
                // The refresh runs on every read, so two reads return the same object with freshly
                // copied fields.
                UpdateMaterial();
                return m_resMaterial;
            }
        }

        /// <summary>
        /// 重新计算工料列表
        /// </summary>
        public void UpdateMaterial()
        {
            // The first item is taken as representative of the whole group; the other items are
            // only summed into Amount.
            if (this.Count == 0)
                return;
            // The entity is created once and reused, so its MaterialID stays stable across
            // refreshes.
            if (null == m_resMaterial)
            {
                // Created lazily on the first refresh that finds at least one item; later
                // refreshes overwrite fields on this same object.
                m_resMaterial = new ResMaterialEntity();
                // The ID comes from the entity's own StorageGuid, not from any item, so it is
                // unrelated to the items' codes or relation IDs.
                m_resMaterial.MaterialID = m_resMaterial.StorageGuid;
            }
            // If the first item is neither material nor equipment, no branch runs and only Amount
            // is refreshed below, so the other fields keep whatever an earlier refresh left.
            if (this[0].TypeID == QuantityType.MATERIAL)
            {
                // The cast relies on TypeID matching the runtime type; the TypeID check above is
                // what selects this branch.
                MaterialEntity mat = this[0] as MaterialEntity;
                m_resMaterial.SolnoNiaMaterialType = mat.MaterialType;
                m_resMaterial.MaterialName = mat.Name;
                m_resMaterial.MaterialCode = mat.Code;

                m_resMaterial.ItemSpec = mat.Specification;
                m_resMaterial.Unit = mat.Unit;
                m_resMaterial.PictureID = mat.PictureID;
                // The market price of the material becomes the unit price of the flattened entity.
                m_resMaterial.SinglePrice = mat.MatMarketPrice;
                m_resMaterial.Weight = mat.Weight;
                m_resMaterial.UllageRate = mat.UllageRate;

                // Anything whose provider text does not contain 甲供 is classed as 乙供, including an
                // empty provider.
                m_resMaterial.CostType = mat.Provider.Contains("甲供") ? "甲供材料" : "乙供材料";
                // Transport type and pack rate exist only on materials, so the equipment branch
                // never assigns them.
                m_resMaterial.TransferType = mat.TransportType;
                m_resMaterial.PackModulus = mat.PackRate;
                // Only the exact text 不计税 turns tax off; any other value, empty included, counts
                // as taxed.
                m_resMaterial.IsCaculateTax = (mat.IsTax == "不计税") ? false : true;
                // Use and catalog are carried for both kinds; the equipment branch assigns them
                // from the same-named equipment fields.
                m_resMaterial.SolnoNiaMaterialUse = mat.QuantityUse;
                m_resMaterial.CatalogInfo = mat.CatalogName;
                m_resMaterial.Remark = mat.Remark;
            }
            else if (this[0].TypeID == QuantityType.EQUIPMENT)
            {
                // Fields not assigned in this branch, such as weight, loss rate, picture, tax flag
                // and remark, keep the values from an earlier refresh or from the entity's
                // construction.
                EquipmentEntity equ = this[0] as EquipmentEntity;
                m_resMaterial.MaterialName = equ.Name;
                m_resMaterial.MaterialCode = equ.Code;
                // Same rule as for materials, with a 设备 suffix: a provider containing 甲供 gives
                // 甲供设备, anything else gives 乙供设备.
                m_resMaterial.CostType = equ.Provider.Contains("甲供") ? "甲供设备" : "乙供设备";
                m_resMaterial.SinglePrice = equ.EquMarketPrice;
                m_resMaterial.Unit = equ.Unit;
                m_resMaterial.SolnoNiaMaterialType = equ.MaterialType;
                m_resMaterial.SolnoNiaMaterialUse = equ.QuantityUse;
                m_resMaterial.ItemSpec = equ.Specification;
                m_resMaterial.CatalogInfo = equ.CatalogName;
            }

            // Amount sums every item, not just the first, so the entity carries the group total.
            m_resMaterial.Amount = Amount;
        }

        /// <summary>
        /// 工料类列表关系号
        /// </summary>
        public string RelationID
        {
            // Reads the first item only; the group is expected to share one relation ID, and an
            // empty group reports "".
            get
            {
                if (this.Count == 0)
                    return "";
                return this[0].RelationID;
            }
            set
            {
                // Setters write to every item so the group stays uniform; Check relies on that
                // when comparing against the first item.
                foreach (QuantityBaseEntity qty in this)
                {
                    // Every item is written, including items whose type is neither material nor
                    // equipment, because RelationID lives on the base entity.
                    qty.RelationID = value;
                }
            }
        }

        #region 批次工程信息
        /// <summary>
        /// 材料类别
        /// </summary>
        public string MaterialType
        {
            // Only material and equipment items carry a material type; a group led by any other
            // type reports "".
            get
            {
                if (this.Count == 0)
                    return "";
                if (this[0].TypeID == QuantityType.MATERIAL)
                {
                    return (this[0] as MaterialEntity).MaterialType;
                }
                else if (this[0].TypeID == QuantityType.EQUIPMENT)
                {
                    return (this[0] as EquipmentEntity).MaterialType;
                }
                return "";
            }
            set
            {
                // Items of other types are skipped silently, so the group can become non-uniform
                // only for those items.
                foreach (QuantityBaseEntity qty in this)
                {
                    if (qty.TypeID == QuantityType.MATERIAL)
                    {
                        (qty as MaterialEntity).MaterialType = value;                       
                    }
                    else if (qty.TypeID == QuantityType.EQUIPMENT)
                    {
                        (qty as EquipmentEntity).MaterialType = value;
                    }
                }
            }
        }

        /// <summary>
        /// 资金提供方
        /// </summary>
        public string Provider
        {
            get
            {
                // An empty group yields "", which never equals a row's provider plus its suffix,
                // so Check on an empty list never returns true.
                if (this.Count == 0)
                    return "";
                if (this[0].TypeID == QuantityType.MATERIAL)
                {
                    // The suffix lets one string carry both the party and the kind, for example 甲供
                    // plus 材料 gives 甲供材料.
                    return (this[0] as MaterialEntity).Provider + "材料";
                }
                else if (this[0].TypeID == QuantityType.EQUIPMENT)
                {
                    return (this[0] as EquipmentEntity).Provider + "设备";
                }
                return "";
            }
            set
            {
                foreach (QuantityBaseEntity qty in this)
                {
                    // The kind in the new value decides the item type: 甲供材料 keeps a material as
                    // material, while 乙供设备 turns it into equipment with provider 乙供.
                    if (qty.TypeID == QuantityType.MATERIAL)
                    {
                        // A value without 材料 means the item must change kind, so it is rebuilt as
                        // equipment rather than edited in place.
                        if (value.Contains("材料"))
                        {
                            (qty as MaterialEntity).Provider = (value.IndexOf("甲供") >= 0 ? "甲供" : "乙供");
                        }
                        else
                        {
                            // The material's project is passed on inside the conversion; the new
                            // equipment gets its provider from the value being set, not from the
                            // old item.
                            EquipmentEntity equ = ChangeMaterialToEquipment(qty as MaterialEntity);
                            // Any value without 甲供 maps to 乙供, so 乙供设备 and a bare 设备 give the same
                            // provider.
                            equ.Provider = (value.IndexOf("甲供") >= 0 ? "甲供" : "乙供");
                            // Replace swaps the entity in its owner; the enumerated list itself is
                            // not modified, so the loop continues over the old item.
                            qty.Replace(equ);
                        }
                    }
                    else if (qty.TypeID == QuantityType.EQUIPMENT)
                    {
                        // Example: setting 甲供材料 on an equipment item converts it to a material
                        // with provider 甲供. A value containing neither 材料 nor 设备, such as just 甲供,
                        // converts every item to the other kind.
                        if (value.Contains("设备"))
                        {
                            (qty as EquipmentEntity).Provider = (value.IndexOf("甲供") >= 0 ? "甲供" : "乙供");
                        }
                        else
                        {
                            // Tax, loss and weight values on the new material come from the
                            // factory, not from this equipment.
                            MaterialEntity mat = ChangeEquipmentToMaterial(qty as EquipmentEntity);
                            mat.Provider = (value.IndexOf("甲供") >= 0 ? "甲供" : "乙供");
                            // As in the material branch, the swap happens through the item itself
                            // while the loop keeps iterating the original list.
                            qty.Replace(mat);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 计税类型
        /// </summary>
        public string TaxType
        {
            get
            {
                if (this.Count == 0)
                    return "";
                // Only materials have a tax setting; a group led by equipment reports "", which
                // Check compares against the row's IsTax.
                if (this[0].TypeID == QuantityType.MATERIAL)
                {
                    return (this[0] as MaterialEntity).IsTax;                        
                }
                return "";
            }
            set
            {
                // Items that are not MaterialEntity are skipped, so only materials are updated.
                foreach (QuantityBaseEntity qty in this)
                {
                    // The as-cast is null for equipment and any other type, which is how
                    // non-materials are skipped.
                    MaterialEntity mat = qty as MaterialEntity;
                    if (null == mat)
                        continue;

                    // The text is stored as given; UpdateMaterial later treats only 不计税 as
                    // untaxed.
                    mat.IsTax = value;
                   
                }
            }
        }

        /// <summary>
        /// 编码
        /// </summary>
        public string Code
        {
            get
            {
                if (this.Count == 0)
                    return "";
                // Code, Name and Unit live on the base entity, so these getters work for any item
                // type.
                return this[0].Code;
            }
            set
            {
                foreach (QuantityBaseEntity qty in this)
                {
                    // Writing the code to every item keeps Check's comparison against the first
                    // item meaningful for rows that join later.
                    qty.Code = value;
                }
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get
            {
                if (this.Count == 0)
                    return "";
                return this[0].Name;
            }
            set
            {
                foreach (QuantityBaseEntity qty in this)
                {
                    // Name is a base-entity field and is written to every item regardless of kind.
                    qty.Name = value;
                }
            }
        }

        /// <summary>
        /// 规格
        /// </summary>
        public string Specification
        {
            get
            {
                if (this.Count == 0)
                    return "";
                // Specification is defined separately on materials and equipment, hence the type
                // test instead of a base-class read.
                if (this[0].TypeID == QuantityType.MATERIAL)
                {
                    return (this[0] as MaterialEntity).Specification;
                }
                else if (this[0].TypeID == QuantityType.EQUIPMENT)
                {
                    return (this[0] as EquipmentEntity).Specification;
                }
                return "";
            }
            set
            {
                foreach (QuantityBaseEntity qty in this)
                {
                    // Items of other types keep their own specification; only materials and
                    // equipment are written.
                    if (qty.TypeID == QuantityType.MATERIAL)
                    {
                        (qty as MaterialEntity).Specification = value;
                    }
                    else if (qty.TypeID == QuantityType.EQUIPMENT)
                    {
                        (qty as EquipmentEntity).Specification = value;
                    }
                }
            }
        }

        /// <summary>
        /// 材料单位
        /// </summary>
        public string Unit
        {
            get
            {
                if (this.Count == 0)
                    return "";
                // Unit is a base-entity field, readable from any kind of first item.
                return this[0].Unit;
            }
            set
            {
                foreach (QuantityBaseEntity qty in this)
                {
                    // Every item receives the same unit so the group total in Amount adds like
                    // quantities.
                    qty.Unit = value;
                }
            }
        }

        /// <summary>
        /// 工程量
        /// </summary>
        public decimal Amount
        {
            get
            {
                // Empty groups sum to 0 without any recalculation.
                decimal amount = 0;
                foreach (QuantityBaseEntity qty in this)
                {
                    // Each item's amount is recalculated before summing, so the total never uses a
                    // stale value.
                    ProjectModel.BatchProject.CalAmount(qty);
                    // Example: items with recalculated amounts 2, 3.5 and 4 give a total of 9.5.
                    amount += qty.Amount;
                }
                return amount;
            }
            set
            {
                // The same value goes to every item rather than being split, so the group total
                // becomes the value times the item count.
                foreach (QuantityBaseEntity qty in this)
                {
                    // Setting a number replaces each item's formula with that literal, so a group
                    // of three set to 5 totals 15.
                    qty.Formula = value.ToString();
                    // The item recalculates from the new formula text immediately, so a following
                    // read of Amount sees the new values.
                    qty.CalcAmount();
                }
            }
        }

        /// <summary>
        /// 市场单价
        /// </summary>
        public decimal MarketPrice
        {
            get
            {
                // Empty groups report a price of 0 rather than failing.
                if (this.Count == 0)
                    return 0;
                // Materials and equipment store the price in differently named fields, so the
                // getter picks one by the first item's type.
                if (this[0].TypeID == QuantityType.MATERIAL)
                {
                    return (this[0] as MaterialEntity).MatMarketPrice;
                }
                else if (this[0].TypeID == QuantityType.EQUIPMENT)
                {
                    return (this[0] as EquipmentEntity).EquMarketPrice;
                }
                return 0;
            }
            set
            {
                // Precision comes from UnitDigit, which reads the first item's setting, so every
                // item is rounded with the same number of digits.
                foreach (QuantityBaseEntity qty in this)
                {
                    if (qty.TypeID == QuantityType.MATERIAL)
                    {
                        (qty as MaterialEntity).MatMarketPrice = NumberExtend.RoundAs(value,UnitDigit);
                    }
                    else if (qty.TypeID == QuantityType.EQUIPMENT)
                    {
                        (qty as EquipmentEntity).EquMarketPrice = NumberExtend.RoundAs(value, UnitDigit);
                    }
                }
            }
        }

        /// <summary>
        /// 损耗率
        /// </summary>
        public decimal UllageRate
        {
            // Only materials carry a loss rate; groups led by equipment report 0.
            get
            {
                if (this.Count == 0)
                    return 0;
                if (this[0].TypeID == QuantityType.MATERIAL)
                {
                    return (this[0] as MaterialEntity).UllageRate;
                }
                return 0;
            }
            set
            {
                foreach (QuantityBaseEntity qty in this)
                {
                    // Equipment and other types are skipped because they have no loss rate.
                    MaterialEntity mat = qty as MaterialEntity;
                    if (null == mat)
                        continue;

                    // Loss rate is always rounded to 2 digits, independent of UnitDigit.
                    mat.UllageRate = NumberExtend.RoundAs(value,2);
                }
            }
        }

        /// <summary>
        /// 运输方式
        /// </summary>
        public string TransportType
        {
            // Equipment has no transport type, so a group led by equipment reports "".
            get
            {
                if (this.Count == 0)
                    return "";
                if (this[0].TypeID == QuantityType.MATERIAL)
                {
                    return (this[0] as MaterialEntity).TransportType;
                }
                return "";
            }
            set
            {
                foreach (QuantityBaseEntity qty in this)
                {
                    MaterialEntity mat = qty as MaterialEntity;
                    if (null == mat)
                        continue;

                    mat.TransportType = value;
                }
            }
        }

        /// <summary>
        /// 单重
        /// </summary>
        public decimal Weight
        {
            // Weight is a material-only field; equipment-led groups report 0.
            get
            {
                if (this.Count == 0)
                    return 0;
                if (this[0].TypeID == QuantityType.MATERIAL)
                {
                    return (this[0] as MaterialEntity).Weight;
                }
                return 0;
            }
            set
            {
                foreach (QuantityBaseEntity qty in this)
                {
                    MaterialEntity mat = qty as MaterialEntity;
                    if (null == mat)
                        continue;

                    // Rounded with the group's UnitDigit, unlike the loss rate, which uses a fixed
                    // 2 digits.
                    mat.Weight = NumberExtend.RoundAs(value,UnitDigit);
                }
            }
        }

        /// <summary>
        /// 标准包装数
        /// </summary>
        public decimal PackRate
        {
            // Pack rate exists only on materials; equipment-led groups report 0.
            get
            {
                if (this.Count == 0)
                    return 0;
                if (this[0].TypeID == QuantityType.MATERIAL)
                {
                    return (this[0] as MaterialEntity).PackRate;
                }
                return 0;
            }
            set
            {
                foreach (QuantityBaseEntity qty in this)
                {
                    MaterialEntity mat = qty as MaterialEntity;
                    if (null == mat)
                        continue;

                    // Rounded with UnitDigit, the same precision used for price and weight.
                    mat.PackRate = NumberExtend.RoundAs(value,UnitDigit);
                }
            }
        }

        /// <summary>
        /// 是否计算运杂费
        /// </summary>
        public bool IsTranPort
        {
            // Returns false for an empty group or one led by equipment, as equipment carries no
            // such flag.
            get
            {
                if (this.Count == 0)
                    return false;
                if (this[0].TypeID == QuantityType.MATERIAL)
                {
                    return (this[0] as MaterialEntity).IsTranPort;
                }
                return false;
            }
            set
            {
                foreach (QuantityBaseEntity qty in this)
                {
                    MaterialEntity mat = qty as MaterialEntity;
                    if (null == mat)
                        continue;

                    mat.IsTranPort = value;
                }
            }
        }

        /// <summary>
        /// 是否计算地方材料保管费
        /// </summary>
        public bool IsCalculateCustodyFee
        {
            // Material-only flag; equipment-led and empty groups report false.
            get
            {
                if (this.Count == 0)
                    return false;
                if (this[0].TypeID == QuantityType.MATERIAL)
                {
                    return (this[0] as MaterialEntity).IsCalculateCustodyFee;
                }
                return false;
            }
            set
            {
                foreach (QuantityBaseEntity qty in this)
                {
                    MaterialEntity mat = qty as MaterialEntity;
                    if (null == mat)
                        continue;

                    mat.IsCalculateCustodyFee = value;
                }
            }
        }

        /// <summary>
        /// 图片编号
        /// </summary>
        public string PictureID
        {
            // Only materials have a picture ID; equipment-led and empty groups report "".
            get
            {
                if (this.Count == 0)
                    return "";
                if (this[0].TypeID == QuantityType.MATERIAL)
                {
                    return (this[0] as MaterialEntity).PictureID;
                }
                return "";
            }
            set
            {
                foreach (QuantityBaseEntity qty in this)
                {
                    MaterialEntity mat = qty as MaterialEntity;
                    if (null == mat)
                        continue;

                    mat.PictureID = value;
                }
            }
        }
        

        /// <summary>
        /// 是否计算保管费
        /// </summary>
        public bool IsSafeKeepingFee
        {
            // Both materials and equipment carry this flag, so it is read from whichever kind
            // leads the group.
            get
            {
                if (this.Count == 0)
                    return false;
                if (this[0].TypeID == QuantityType.MATERIAL)
                {
                    return (this[0] as MaterialEntity).IsSafeKeepingFee;
                }
                else if (this[0].TypeID == QuantityType.EQUIPMENT)
                {
                    return (this[0] as EquipmentEntity).IsSafeKeepingFee;
                }
                return false;
            }
            set
            {
                foreach (QuantityBaseEntity qty in this)
                {
                    if (qty.TypeID == QuantityType.MATERIAL)
                    {
                        (qty as MaterialEntity).IsSafeKeepingFee = value;
                    }
                    else if (qty.TypeID == QuantityType.EQUIPMENT)
                    {
                        (qty as EquipmentEntity).IsSafeKeepingFee = value;
                    }
                }
            }
        }

        /// <summary>
        /// 设备运输保险费费率
        /// </summary>
        public decimal EquipmentTransportMixRate
        {
            // The inverse of the material-only fields: only equipment has this rate, so
            // material-led groups report 0.
            get
            {
                if (this.Count == 0)
                    return 0;
                if (this[0].TypeID == QuantityType.EQUIPMENT)
                {
                    return (this[0] as EquipmentEntity).EquipmentTransportMixRate;
                }
                return 0;
            }
            set
            {
                foreach (QuantityBaseEntity qty in this)
                {
                    EquipmentEntity equ = qty as EquipmentEntity;
                    if (null == equ)
                        continue;

                    // Rounded to a fixed 2 digits, independent of UnitDigit; materials are skipped
                    // by the null cast.
                    equ.EquipmentTransportMixRate = NumberExtend.RoundAs(value,2);
                }
            }
        }

        /// <summary>
        /// 用途
        /// </summary>
        public string QuantityUse
        {
            // QuantityUse is a base-entity field, read from the first item of any kind.
            get
            {
                if (this.Count == 0)
                    return "";
                return this[0].QuantityUse;
            }
            set
            {
                foreach (QuantityBaseEntity qty in this)
                {
                    qty.QuantityUse = value;
                }
            }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            // Remark is defined on both kinds separately; other types report "".
            get
            {
                if (this.Count == 0)
                    return "";
                if (this[0].TypeID == QuantityType.MATERIAL)
                {
                    return (this[0] as MaterialEntity).Remark;
                }
                else if (this[0].TypeID == QuantityType.EQUIPMENT)
                {
                    return (this[0] as EquipmentEntity).Remark;
                }
                return "";
            }
            set
            {
                foreach (QuantityBaseEntity qty in this)
                {
                    if (qty.TypeID == QuantityType.MATERIAL)
                    {
                        (qty as MaterialEntity).Remark = value;
                    }
                    else if (qty.TypeID == QuantityType.EQUIPMENT)
                    {
                        (qty as EquipmentEntity).Remark = value;
                    }
                }
            }
        }

        /// <summary>
        /// 材料目录名
        /// </summary>
        public string CatalogName
        {
            // Catalog name is kept per kind, and UpdateMaterial copies it to the flattened
            // entity's CatalogInfo.
            get
            {
                if (this.Count == 0)
                    return "";
                if (this[0].TypeID == QuantityType.MATERIAL)
                {
                    return (this[0] as MaterialEntity).CatalogName;
                }
                else if (this[0].TypeID == QuantityType.EQUIPMENT)
                {
                    return (this[0] as EquipmentEntity).CatalogName;
                }
                return "";
            }
            set
            {
                foreach (QuantityBaseEntity qty in this)
                {
                    if (qty.TypeID == QuantityType.MATERIAL)
                    {
                        (qty as MaterialEntity).CatalogName = value;
                    }
                    else if (qty.TypeID == QuantityType.EQUIPMENT)
                    {
                        (qty as EquipmentEntity).CatalogName = value;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// 选择
        /// </summary>
        public bool Selected
        {
            // Selection is stored on the list itself, not on its items, and starts as true.
            get { return m_select; }
            set { m_select = value; }
        }

        /// <summary>
        /// 计算式
        /// </summary>
        public string Formula
        {
            // This formula belongs to the list and is not pushed to items; the Amount setter
            // writes item formulas instead.
            get { return m_formula; }
            set { m_formula = value; }
        }
        #endregion

        /// <summary>
        /// 检查行内容是否相同
        /// </summary>
        /// <returns></returns>
        public bool Check(QuantityBaseEntity quantity)
        {
            // Returns true only when every shared field matches the group's first item, so the row
            // can join this group.
            switch(quantity.TypeID)
            {
                // A material row matches only a material-led group, because the Provider getter's
                // 材料 suffix must equal the row's provider plus 材料.
                case QuantityType.MATERIAL:
                    // Amount and Formula are not part of the comparison, so rows with different
                    // quantities can still join the same group.
                    MaterialEntity mat = quantity as MaterialEntity;
                    //检查公共属性
                    if (this.MaterialType == mat.MaterialType &&
                        this.QuantityUse == mat.QuantityUse &&
                        this.Provider == mat.Provider + "材料" &&
                        this.TaxType == mat.IsTax &&
                        this.Code == mat.Code &&
                        this.Name == mat.Name &&
                        this.Specification == mat.Specification &&
                        this.Unit == mat.Unit &&
                        this.MarketPrice == mat.MatMarketPrice &&
                        this.UllageRate == mat.UllageRate &&
                        this.TransportType == mat.TransportType &&
                        this.Weight == mat.Weight && 
                        this.IsCalculateCustodyFee == mat.IsCalculateCustodyFee &&
                        this.IsTranPort == mat.IsTranPort && 
                        this.CatalogName == mat.CatalogName &&
                        this.PictureID == mat.PictureID &&
                        this.PackRate == mat.PackRate &&
                        this.IsSafeKeepingFee == mat.IsSafeKeepingFee &&
                        this.Remark == mat.Remark &&
                        this.RelationID == mat.RelationID)
                    {
                        // A match means every listed field agrees with the group's first item.
                        return true;
                    }
                    break;
                // An equipment row against a material-led group fails on Provider, because the
                // group's suffix is 材料 while the row's is 设备.
                case QuantityType.EQUIPMENT:
                    // Like the material branch, amounts are not compared, and the list's Selected
                    // and Formula play no part.
                    EquipmentEntity equ = quantity as EquipmentEntity;
                    // Equipment has no tax, loss, weight or transport fields, so fewer properties
                    // take part in the match.
                    if (this.MaterialType == equ.MaterialType &&
                        this.QuantityUse == equ.QuantityUse &&
                        this.Provider == equ.Provider + "设备" &&
                        this.Code == equ.Code &&
                        this.Name == equ.Name &&
                        this.Specification == equ.Specification &&
                        this.Unit == equ.Unit &&
                        this.MarketPrice == equ.EquMarketPrice &&
                        this.EquipmentTransportMixRate == equ.EquipmentTransportMixRate &&                       
                        this.CatalogName == equ.CatalogName &&
                        this.IsSafeKeepingFee == equ.IsSafeKeepingFee && 
                        this.Remark == equ.Remark &&
                        this.RelationID == equ.RelationID)
                    {
                        return true;
                    }
                    break;
                // Rows of any type other than material or equipment never match a group.
                default:
                    return false;
            }
            // Reached when a material or equipment comparison fails and the switch breaks out.
            return false;
        }

        /// <summary>
        /// 获取数值精度
        /// </summary>
        public int UnitDigit
        {
            // Precision for rounding prices, weights and pack rates comes from the first item.
            get
            {
                // An empty list falls back to the system-wide precision.
                if (this.Count > 0)
                {
                    // The first item's precision is assumed to hold for the whole group.
                    return this[0].UnitDigit;                   
                }
                else
                {
                    // With no items there is nothing to read, so the system-wide setting is used.
                    return SystemPathConfig.UnitDigit;                    
                }
            }
        }

        #region 将工料的材料转换为设备
        /// <summary>
        /// 将工料的材料转换为设备
        /// </summary>
        public EquipmentEntity ChangeMaterialToEquipment(MaterialEntity mat)
        {
            // The new equipment keeps the material's project, so project-level rates can be copied
            // below.
            EquipmentEntity equ = QuantityFactory.GetInstance(QuantityType.EQUIPMENT,mat.Project) as EquipmentEntity; 

            // Only the fields assigned below move across; anything else on the equipment is what
            // the factory created.
            equ.Name = mat.Name;
            equ.Code = mat.Code;
            equ.Formula = mat.Formula;
            // Amount is copied along with Formula so the converted item carries the same quantity
            // without a recalculation.
            equ.Amount = mat.Amount;
            equ.Specification = mat.Specification;
            equ.Provider = mat.Provider;
            equ.Unit = mat.Unit;
            equ.CatalogName = mat.CatalogName;
            equ.EquMarketPrice = mat.MatMarketPrice;
            equ.MaterialType = mat.MaterialType;
            // Without a project the transport insurance rate is left at the factory default.
            if (null != mat.Project)
            {
                // The rate comes from the project's base information, not from the material, which
                // has no such field.
                equ.EquipmentTransportMixRate = mat.Project.BaseInfo.EquipmentTransportMixRate;
            }

            return equ;
        }
        #endregion

        #region 将工料的设备转换为材料

        /// <summary>
        /// 将工料的设备转换为材料
        /// </summary>
        public MaterialEntity ChangeEquipmentToMaterial(EquipmentEntity equ)
        {
            // Combination links are carried over here, but this method copies no tax, loss or
            // weight values, so those start at the factory defaults.
            MaterialEntity mat = QuantityFactory.GetInstance(QuantityType.MATERIAL, equ.Project) as MaterialEntity; 

            // Name, code, formula and amount move across unchanged, so the item keeps its quantity
            // after conversion.
            mat.Name = equ.Name;
            mat.Code = equ.Code;
            mat.Formula = equ.Formula;
            mat.Amount = equ.Amount;
            mat.Specification = equ.Specification;
            mat.Provider = equ.Provider;
            mat.Unit = equ.Unit;
            // Combination ID and parent are copied so the converted material stays linked to the
            // same combination.
            mat.CombinationID = equ.CombinationID;
            mat.CombinationParent = equ.CombinationParent;
            mat.CatalogName = equ.CatalogName;
            mat.MatMarketPrice = equ.EquMarketPrice;
            mat.MaterialType = equ.MaterialType;

            // The caller assigns the provider and swaps the item in; this method only builds the
            // new entity.
            return mat;
        }
        #endregion

        //主材材料
        private ResMaterialEntity m_resMaterial = null;
        //是否选择
        private bool m_select = true;
        //计算式
        private string m_formula = "";

        /// <summary>
        /// 关联信息
        /// </summary>
        public string RelationInfo = "";

        /// <summary>
        /// 构造函数
        /// </summary>
        public QuantityLst()
        {
        }
    }
}
