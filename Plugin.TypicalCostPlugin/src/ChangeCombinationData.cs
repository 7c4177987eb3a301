/*
 * Turns a resource-library standard design entry and its tree of quantity items into a new
 * project-model combination with matching child entities. ChangeCombination builds the combination
 * through QuantityFactory and copies its header fields. It then walks the direct children of
 * QuantityRoot and hands each selected one, by quantity type, to a converter method. Each
 * converter creates a fresh entity through the factory (append rates, work contents and character
 * items are created with new), copies fields, converts its own child collections, and returns the
 * entity for the caller to attach. Top-level items are linked with CombinationParent, and nested
 * items are linked with Parent. The file also declares the ActionType enum.
 */
using System;
using System.Linq;

using Model.ResourceModel;
using Model.ProjectModel;
using Business.CalculateQuantity;
using Base.BaseData;


namespace Plugin.TypicalCostPlugin
{
    /// <summary>
    /// 将ResElement单位工料机转化为ProElement工料机的类
    /// </summary>
    public class ChangeCombinationData
    {
        /// <summary>
        /// 转换分部分项组价
        /// </summary>
        /// <param name="resCombination"></param>
        /// <returns></returns>
        public static CombinationEntity ChangeCombination(ResStandardDesignEntity resCombination)
        {
            // A null source yields null rather than an empty combination; nothing else is checked,
            // so a non-null entry must also have a QuantityRoot for the loop below.
            if (resCombination == null)
            { return null; }
            else
            {
                //初始定额信息
                CombinationEntity combination = QuantityFactory.GetInstance(DefineEnum.QuantityType.COMBINATION, null) as CombinationEntity;
                // The factory result is cast with as, so if it returned some other type,
                // combination would be null and this first assignment would throw.
                combination.StorageGuid = resCombination.StorageGuid;
                combination.Code = resCombination.Code;
                combination.Name = resCombination.Name;
                combination.Unit = resCombination.Unit;
                // Formula and Amount are kept in step so the new combination starts as exactly one
                // unit.
                combination.Formula = "1";//默认工程量是1
                combination.Amount = 1;//默认工程量是1
                combination.Expanded = false;//设置造价条目展开状态
                // The library code and name are stored a second time in their own fields, next to
                // Code and Name, which take the same values.
                combination.LibCombinaCode = resCombination.Code;//标准组价集合编号
                combination.LibCombinaName = resCombination.Name;//标准组价集合名称

                // Catalog type maps to relation type: COMNATION gives COMBINATION, BILLLIST gives
                // BILLORDER, and any other catalog type gives NULL.
                if (resCombination.TypeID == DefineEnum.ResCatalogType.COMNATION)
                {
                    //标准组价
                    combination.RelationType = DefineEnum.RelationType.COMBINATION;
                }
                else if (resCombination.TypeID == DefineEnum.ResCatalogType.BILLLIST)
                {
                    //清单子目
                    combination.RelationType = DefineEnum.RelationType.BILLORDER;
                }
                else
                {
                    combination.RelationType = DefineEnum.RelationType.NULL;//关联类别默认值
                }
                // Only the direct children of QuantityRoot are visited here; deeper levels are
                // converted recursively by the per-type methods.
                foreach (ResQuantityBaseEntity resQuantity in resCombination.QuantityRoot.Children)
                {
                    if (resQuantity.IsChoice == false)
                    {
                        //只有被选择的造价条目才能被转化
                        continue;
                    }
                    // Each branch casts with as before converting, and every converter reads from
                    // its argument, so an item whose runtime type does not match its quantity type
                    // reaches the converter as null; any quantity type not listed falls to default
                    // and is left out of the combination.
                    switch (resQuantity.GetQuantityType())
                    {
                        case DefineEnum.QuantityType.RATION:
                            RationEntity ration = ChangeBillRation(resQuantity as ResRationQuantityEntity);
                            combination.Children.Add(ration);
                            // Top-level items are tied to the combination through
                            // CombinationParent rather than Parent, and each is added collapsed.
                            ration.CombinationParent = combination; ration.Expanded = false;
                            break;
                        case DefineEnum.QuantityType.MATERIAL:
                            MaterialEntity material = ChangeBillMaterial(resQuantity as ResMaterialQuantityEntity);
                            combination.Children.Add(material);
                            material.CombinationParent = combination; material.Expanded = false;
                            break;
                        case DefineEnum.QuantityType.EQUIPMENT:
                            EquipmentEntity equipment = ChangeEquipment(resQuantity as ResEquipmentQuantityEntity);
                            combination.Children.Add(equipment);
                            equipment.CombinationParent = combination; equipment.Expanded = false;
                            break;
                        case DefineEnum.QuantityType.BILL:
                            // A bill is converted with its own selected children, so this branch
                            // recurses through ChangeBill into rations, materials, equipment,
                            // mixtures and single fees.
                            BillEntity bill = ChangeBill(resQuantity as ResStandardDesignBillEntity);
                            combination.Children.Add(bill);
                            bill.CombinationParent = combination; bill.Expanded = false;
                            break;
                        case DefineEnum.QuantityType.MIXTURERATIO:
                            MixtureRatioEntity mixtureRatio = ChangeMixtureRatio(resQuantity as ResMixtureQuantityEntity);
                            combination.Children.Add(mixtureRatio);
                            mixtureRatio.CombinationParent = combination; mixtureRatio.Expanded = false;
                            break;
                        case DefineEnum.QuantityType.SINGLEFEE:
                            SingleFeeEntity singleTotal = ChangeStandardSingle(resQuantity as ResSingleFeeQuantityEntity);
                            combination.Children.Add(singleTotal);
                            singleTotal.CombinationParent = combination; singleTotal.Expanded = false;
                            break;
                        default:
                            break;
                    }
                }
                return combination;
            }
        }
        /// <summary>
        /// 定额转换
        /// </summary>
        /// <param name="resRation"></param>
        /// <returns></returns>
        public static RationEntity ChangeBillRation(ResRationQuantityEntity resRation)
        {
            // 定额属性转换
            RationEntity ration = QuantityFactory.GetInstance(DefineEnum.QuantityType.RATION, null) as RationEntity;
            // The source code is written to both Code and RationCode.
            ration.Name = resRation.Name; ration.Code = resRation.Code; ration.RationCode = resRation.Code; ration.Unit = resRation.Unit;
            ration.Amount = resRation.Amount;
            ration.LaborFee = resRation.LaborFee; ration.StuffFee = resRation.StuffFee; ration.MachineFee = resRation.MachineFee;
            ration.LaborRate = resRation.LaborRate; ration.StuffRate = resRation.StuffRate; ration.MachineRate = resRation.MachineRate;
            ration.IsAdd = resRation.IsAdd; ration.RationTag = resRation.RationTag;
            ration.Formula = resRation.Formula;
            // UseParentAmount and DevUnit become HasParentAmount and IsDivideUnit; every converter
            // in this file copies this pair in the same way.
            ration.HasParentAmount = resRation.UseParentAmount;
            ration.IsDivideUnit = resRation.DevUnit;
            ration.CatalogName = resRation.BelongCatalog;
            //定额工程量系数
            LSMEntity pro_LSM;
            // Each quantity coefficient is converted by QuantityEditCommon.ChangeLSM and then
            // linked back to the new ration before it is added.
            foreach (ResRationLsmQuantityEntity resLSM in resRation.LsmList)
            {
                pro_LSM = QuantityEditCommon.ChangeLSM(resLSM);
                pro_LSM.RationParent = ration;
                ration.LsmList.Add(pro_LSM);
            }
            //定额附加费
            foreach (RateItem appendItem in resRation.AppendRateItemList)
            {
                // Library append-rate items become project append rates; see
                // ChangeRationAppendRate for how their formula text is built.
                ration.AppendRate.Add(ChangeRationAppendRate(appendItem));
            }
            // Ration children are not filtered by IsChoice. A child whose type is MIXTURERATIO
            // goes through ChangeMixtureRatio, and every other child is treated as a material.
            foreach (ResQuantityBaseEntity resQuantityChild in resRation.Children)
            {
                if (resQuantityChild.GetQuantityType() == DefineEnum.QuantityType.MIXTURERATIO)
                {
                    MixtureRatioEntity mixRatio = ChangeMixtureRatio(resQuantityChild as ResMixtureQuantityEntity);
                    ration.Children.Add(mixRatio);
                    // Nested children use Parent, not CombinationParent, to point at the ration
                    // that owns them.
                    mixRatio.Parent = ration;
                }
                else
                {
                    MaterialEntity material = ChangeBillMaterial(resQuantityChild as ResMaterialQuantityEntity);
                    ration.Children.Add(material); material.Parent = ration;
                }
            }
            return ration;
        }
        /// <summary>
        /// 配合比转化
        /// </summary>
        /// <param name="resMixtureRatio"></param>
        /// <returns></returns>
        public static MixtureRatioEntity ChangeMixtureRatio(ResMixtureQuantityEntity resMixtureRatio)
        {
            // 配合比属性转换
            MixtureRatioEntity mixtureRatio = QuantityFactory.GetInstance(DefineEnum.QuantityType.MIXTURERATIO, null) as MixtureRatioEntity;
            mixtureRatio.Name = resMixtureRatio.Name;
            mixtureRatio.Code = resMixtureRatio.Code;
            mixtureRatio.Unit = resMixtureRatio.Unit;
            mixtureRatio.Formula = resMixtureRatio.Formula;
            mixtureRatio.Amount = resMixtureRatio.Amount;
            mixtureRatio.CatalogName = resMixtureRatio.BelongCatalog;
            mixtureRatio.HasParentAmount = resMixtureRatio.UseParentAmount;
            mixtureRatio.IsDivideUnit = resMixtureRatio.DevUnit;
            // The foreach casts each child to ResMaterialQuantityEntity, so the children of a
            // mixture ratio are expected to be materials; each one is converted and parented to
            // the mixture.
            foreach (ResMaterialQuantityEntity resMaterialChild in resMixtureRatio.Children)
            {
                MaterialEntity material = ChangeBillMaterial(resMaterialChild);
                mixtureRatio.Children.Add(material);
                material.Parent = mixtureRatio;
            }
            return mixtureRatio;
        }
        /// <summary>
        /// 材料转换
        /// </summary>
        /// <param name="resMaterial"></param>
        /// <returns></returns>
        public static MaterialEntity ChangeBillMaterial(ResMaterialQuantityEntity resMaterial)
        {
            // 材料属性转换
            MaterialEntity material = QuantityFactory.GetInstance(DefineEnum.QuantityType.MATERIAL, null) as MaterialEntity;
            // Material fields are copied one to one, except for Provider and IsTax, which are
            // normalised below.
            material.Name = resMaterial.Name;
            material.Code = resMaterial.Code;
            material.Amount = resMaterial.Amount;
            material.Unit = resMaterial.Unit;
            material.Formula = resMaterial.Formula;
            material.Specification = resMaterial.Specification;
            material.MatMarketPrice = resMaterial.MarketPrice;
            material.TotalMarketPrice = resMaterial.TotalMarketPrice;
            material.IsTranPort = resMaterial.IsTranPort;
            material.Weight = resMaterial.Weight;
            material.UllageRate = resMaterial.UllageRate;
            //材料的资源类型,根据Provider匹配，如果Provider有甲供，那么材料类型=甲供，否则=乙供
            material.Provider = resMaterial.Provider.Contains("甲供") ? "甲供" : "乙供";
            //材料的运输类别
            material.TransportType = resMaterial.TransportType;
            //材料的运输损耗 率
            material.PackRate = resMaterial.PackRate;
            // A true TaxType gives an empty IsTax string, and a false one gives "不计税"; for
            // example, a library material with TaxType false becomes a project material marked
            // "不计税".
            material.IsTax = resMaterial .TaxType ?"":"不计税";
           //材料的保管费属性
            material.IsCalculateCustodyFee = resMaterial.IsCalculateCustodyFee;
            //图片信息
            material.PictureID = resMaterial.PictureID;
            //UI属性转换
            material.HasParentAmount = resMaterial.UseParentAmount;
            material.IsDivideUnit = resMaterial.DevUnit;
            material.CatalogName = resMaterial.BelongCatalog;
            material.Remark = resMaterial.PriceName;//存储有价格来源id
            return material;
        }
        /// <summary>
        /// 机械转换
        /// </summary>
        /// <param name="resEquipment"></param>
        /// <returns></returns>
        public static EquipmentEntity ChangeEquipment(ResEquipmentQuantityEntity resEquipment)
        {
            // 机械属性转换
            EquipmentEntity equipment = QuantityFactory.GetInstance(DefineEnum.QuantityType.EQUIPMENT, null) as EquipmentEntity;
            equipment.Name = resEquipment.Name;
            equipment.Code = resEquipment.Code;
            equipment.Unit = resEquipment.Unit;
            equipment.Amount = resEquipment.Amount;
            equipment.Formula = resEquipment.Formula;
            // Unlike a material's Provider, an equipment Provider is copied unchanged, with no
            // 甲供/乙供 normalisation.
            equipment.Provider = resEquipment.Provider;
            equipment.Specification = resEquipment.Specification;
            // The transport mix rate and both market prices are copied directly; the equipment
            // computes nothing of its own here.
            equipment.EquipmentTransportMixRate = resEquipment.EquipmentTransportMixRate;
            equipment.EquMarketPrice = resEquipment.EquipmentMarketPrice;
            equipment.TotalMarketPrice = resEquipment.TotalMarketPrice;
            //UI属性转换
            equipment.HasParentAmount = resEquipment.UseParentAmount;
            equipment.IsDivideUnit = resEquipment.DevUnit;
            equipment.CatalogName = resEquipment.BelongCatalog;
            equipment.Remark = resEquipment.PriceName;//存储有价格来源id
            return equipment;
        }
        /// <summary>
        /// 转化清单
        /// </summary>
        /// <param name="resBill"></param>
        /// <returns></returns>
        static BillEntity ChangeBill(ResStandardDesignBillEntity resBill)
        {
            //  清单属性转换
            BillEntity bill = QuantityFactory.GetInstance(DefineEnum.QuantityType.BILL, null) as BillEntity;
            // ChangeBill is private and is reached only from ChangeCombination's BILL branch.
            bill.Name = resBill.Name; bill.Code = resBill.Code; bill.Unit = resBill.Unit;
            bill.Amount = resBill.Amount; bill.Formula = resBill.Formula;
            bill.CatalogName = resBill.BelongCatalog;
            bill.HasParentAmount = resBill.UseParentAmount;
            // The library CalcRule is stored as the bill's GuideRule.
            bill.GuideRule = resBill.CalcRule;
            //UI属性转换
            bill.IsDivideUnit = resBill.DevUnit;
            //工作内容
            foreach (ResBillWorkContentEntity resWorkcontent in resBill.BillWorkContentList)
            {
                // Work contents and character items are converted into new lists owned by the
                // bill; only the fields copied in ChangeWorkContent and ChangeCharacterItem carry
                // over.
                bill.WorkContentList.Add(ChangeWorkContent(resWorkcontent));
            }
            //项目特征
            foreach (ResBillCharacterItemEntity resCharacter in resBill.BillCharacterItemList)
            {
                bill.CharacterItemList.Add(ChangeCharacterItem(resCharacter));
            }

            foreach (ResQuantityBaseEntity resQuantityChild in resBill.Children)
            {
                // As at the combination level, unselected children of a bill are skipped, while
                // the children of rations and mixtures below them are not filtered.
                if (resQuantityChild.IsChoice == false)
                {
                    continue;
                }
                // This dispatch has no BILL case, so a bill nested inside a bill falls to default
                // and is dropped.
                switch (resQuantityChild.GetQuantityType())
                {
                    case DefineEnum.QuantityType.RATION:
                        RationEntity ration = ChangeBillRation(resQuantityChild as ResRationQuantityEntity);
                        bill.Children.Add(ration);
                        ration.Parent = bill;
                        break;
                    case DefineEnum.QuantityType.MATERIAL:
                        MaterialEntity material = ChangeBillMaterial(resQuantityChild as ResMaterialQuantityEntity);
                        bill.Children.Add(material);
                        material.Parent = bill;
                        break;
                    case DefineEnum.QuantityType.EQUIPMENT:
                        EquipmentEntity equipment = ChangeEquipment(resQuantityChild as ResEquipmentQuantityEntity);
                        bill.Children.Add(equipment);
                        equipment.Parent = bill;
                        break;
                    case DefineEnum.QuantityType.MIXTURERATIO:
                        MixtureRatioEntity ratio = ChangeMixtureRatio(resQuantityChild as ResMixtureQuantityEntity);
                        bill.Children.Add(ratio);
                        ratio.Parent = bill;
                        break;
                    case DefineEnum.QuantityType.SINGLEFEE:
                        SingleFeeEntity singleTotal = ChangeStandardSingle(resQuantityChild as ResSingleFeeQuantityEntity);
                        // The single-fee branch is the only one that goes through bill.AddChild
                        // instead of adding to Children and setting Parent directly.
                        bill.AddChild(singleTotal);
                        break;
                    default:
                        break;
                }
            }
            return bill;
        }
        /// <summary>
        /// 单价构成转换
        /// </summary>
        /// <param name="resSingleFee"></param>
        /// <returns></returns>
        public static SingleFeeEntity ChangeStandardSingle(ResSingleFeeQuantityEntity resSingleFee)
        {
            // 单价构成属性转换
            SingleFeeEntity pro_Single = QuantityFactory.GetInstance(DefineEnum.QuantityType.SINGLEFEE, null) as SingleFeeEntity;
            // Name, code and unit copy straight across; the price comes from MarketPrice, and the
            // quantity drives both Formula and Amount.
            pro_Single.Name = resSingleFee.Name;
            pro_Single.Code = resSingleFee.Code;
            pro_Single.Unit = resSingleFee.Unit;
            // The library MarketPrice becomes the SingleFee unit price.
            pro_Single.SingleFee = resSingleFee.MarketPrice;
            // The formula is the amount turned into text, so Amount 2.5 gives Formula "2.5".
            // ToString follows the current culture, so the decimal separator can differ.
            pro_Single.Formula = resSingleFee.Amount.ToString();
            pro_Single.Amount = resSingleFee.Amount;
            //UI属性转换
            pro_Single.HasParentAmount = resSingleFee.UseParentAmount;
            pro_Single.CatalogName = resSingleFee.BelongCatalog;
            pro_Single.IsDivideUnit = resSingleFee.DevUnit;
            // Single fees carry project characteristics, converted with the same
            // ChangeCharacterItem helper that bills use.
            foreach (ResBillCharacterItemEntity resCharacter in resSingleFee.BillCharacterItemList)
            {
                pro_Single.CharacterItemList.Add(ChangeCharacterItem(resCharacter));
            }
            return pro_Single;
        }
        /// <summary>
        /// 转化资源库定额附加费成项目文件附加费
        /// </summary>
        /// <param name="rateItem"></param>
        /// <returns></returns>
        public static RationAppendRateEntity ChangeRationAppendRate(RateItem rateItem)
        {
            // Append rates are created directly with new, not through QuantityFactory.
            RationAppendRateEntity appendRate = new RationAppendRateEntity();
            appendRate.Name = rateItem.Name;
            // The labour, stuff and machine rates become the three modulus fields, and IsUsed
            // becomes IsSelect.
            appendRate.LabourModulus = rateItem.LaborRate;
            appendRate.StuffModulus = rateItem.StuffRate;
            appendRate.MachineModulus = rateItem.MachineRate;
            appendRate.IsSelect = rateItem.IsUsed;
            // The formula text is computed from appendRate after the three modulus fields are set,
            // so these assignments must come first; the rate name is then put in front of whatever
            // text GetAppendRateFourmal returns.
            appendRate.Fourmal = rateItem.Name + QuantityEditCommon.GetAppendRateFourmal(appendRate); ;
            return appendRate;
        }
        /// <summary>
        /// Only Name is copied into the new project work-content entry.
        /// </summary>
        public static BillWorkContentEntity ChangeWorkContent(ResBillWorkContentEntity resBillWorkContentEntity)
        {
            BillWorkContentEntity billContent = new BillWorkContentEntity();
            billContent.Name = resBillWorkContentEntity.Name;

            return billContent;
        }

        /// <summary>
        /// Converts one project characteristic by copying its name and value; it is used for both
        /// bills and single fees.
        /// </summary>
        public static BillCharacterItemEntity ChangeCharacterItem(ResBillCharacterItemEntity resBillCharacterItemEntity)
        {
            BillCharacterItemEntity billItem = new BillCharacterItemEntity();
            billItem.CharacterName = resBillCharacterItemEntity.CharacterName;
            billItem.CharacterValue = resBillCharacterItemEntity.CharacterValue;

            return billItem;
        }

    }
    /// <summary>
    /// Declared at namespace level beside the converter class; with no explicit values, the members
    /// number 0 to 3 in declaration order, with UNKNOW_TYPE last.
    /// </summary>
    public enum ActionType
    {
        /// <summary>
        /// 删除选项卡
        /// </summary>
        DELETE_TYPE,
        /// <summary>
        /// 更新选项卡
        /// </summary>
        UPDATE_TYPE,
        /// <summary>
        /// 添加选项卡
        /// </summary>
        ADD_TYPE,
        /// <summary>
        /// 未知操作
        /// </summary>
        UNKNOW_TYPE
    }
}
