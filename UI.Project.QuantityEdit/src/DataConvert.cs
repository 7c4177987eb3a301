/*
 * Converts quantity trees in both directions between the project model and the resource-library
 * model. The Cover methods start from a project combination and walk its children, dispatching on
 * TypeID through CoverQuantity. They build resource entities whose QuantityRoot or child lists
 * mirror the project tree and leave out anything that converts to null. The Change methods go the
 * other way: each creates a project entity through QuantityFactory.GetInstance for the given
 * project, copies fields, sets parent-amount and divide-unit flags from either the project
 * settings or the stored item, and links each child by Parent or, under a combination, by
 * CombinationParent. Along the way, some conversions look up library data through
 * UserControlResourceManager or RationLibManager, such as rations and LSMs by code, and material
 * prices when the replace-price setting is on. The class holds no state of its own, and besides
 * its arguments it reads only SystemPathConfig and GlobalVariables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using UI.ResourceManager;
using Model.ResourceModel;
using Model.ProjectModel;
using Business.CalculateQuantity;
using Base.BaseSetting;
using Base.BaseData;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 项目和资源类之间的数据转换
    /// </summary>
    public class DataConvert
    {
        /// <summary>
        /// 将项目组合件数据还原成资源类
        /// </summary>
        /// <param name="combinationList"></param>
        /// <returns></returns>
        public static List<ResStandardDesignEntity> CoverCombination(List<CombinationEntity> combinationList)
        {
            // A null list gives null. Each converted combination has its children saved
            // asynchronously after it is added to the result.
            if (combinationList == null) return null;
            // The result keeps the input order. A combination that converts to null is neither
            // added nor saved, so the returned list can be shorter than the input, for example two
            // entries for an input of three with one null.
            List<ResStandardDesignEntity> retValue = new List<ResStandardDesignEntity>();
            foreach (CombinationEntity combination in combinationList)
            {
                // This calls the single-combination overload, which returns null only for a null
                // entry. Every non-null combination therefore appears in the result.
                ResStandardDesignEntity resCombination = CoverCombination(combination);
                if (resCombination != null)
                {
                    retValue.Add(resCombination);
                    resCombination.SaveChildAsnchronous();
                }
            }
            return retValue;
        }

        /// <summary>
        /// 将项目组合件数据还原成资源类
        /// </summary>
        /// <param name="combination"></param>
        /// <returns></returns>
        public static ResStandardDesignEntity CoverCombination(CombinationEntity combination)
        {
            if (combination == null) return null;
            // The resource combination is built in three steps: header fields first, then
            // QuantityRoot children from combination.Children, then the earthwork list. For
            // example, a combination holding a ration, an automatic ration and a material gives a
            // QuantityRoot with two children, the ration and the material.
            ResStandardDesignEntity resCombination = new ResStandardDesignEntity();
            resCombination.DevUnit = combination.IsDivideUnit;
            resCombination.Code = combination.Code;
            resCombination.Name = combination.Name;
            resCombination.Unit = combination.Unit;
            // Children that cannot be converted, such as automatic rations or unknown types, are
            // left out.
            foreach (QuantityBaseEntity quantity in combination.Children)
            {
                // CoverQuantity recurses into bills, rations and mixtures, so this one call
                // converts a whole subtree under the top-level item.
                ResQuantityBaseEntity resQuantity = CoverQuantity(quantity);
                if (resQuantity != null)
                {
                    // Items go under QuantityRoot rather than directly on the entity.
                    // ChangeCombination later reads them back from QuantityRoot.Children, so the
                    // two sides must agree on this root.
                    resCombination.QuantityRoot.AddChild(resQuantity);
                }
            }
            // Earthwork results are added without filtering, so each entry of EarthWorkList gives
            // exactly one entry in the resource list, in the same order.
            foreach (EarthWorkEntity earth in combination.EarthWorkList)
            {
                ResEarthWorkQuantityEntity upEarth = CoverEarthWorkQuantity(earth);
                resCombination.EarthWorkList.Add(upEarth);
            }
            return resCombination;
        }

        /// <summary>
        /// 还原数量对象
        /// </summary>
        /// <param name="quantity"></param>
        /// <returns></returns>
        private static ResQuantityBaseEntity CoverQuantity(QuantityBaseEntity quantity)
        {
            if (quantity == null) return null;
            // Only the six listed quantity types convert. Any other type yields null, which
            // callers either skip or pass on.
            switch (quantity.TypeID)
            {
                // Each case hands the base-typed item to a converter that casts it with as. When
                // TypeID and the runtime type disagree, the cast gives null and that converter
                // returns null.
                case DefineEnum.QuantityType.RATION:
                    return CoverRation(quantity);
                case DefineEnum.QuantityType.MATERIAL:
                    return CoverMaterial(quantity);
                case DefineEnum.QuantityType.EQUIPMENT:
                    return CoverEquipment(quantity);
                case DefineEnum.QuantityType.BILL:
                    return CoverBill(quantity);
                case DefineEnum.QuantityType.MIXTURERATIO:
                    return CoverMixture(quantity);
                case DefineEnum.QuantityType.SINGLEFEE:
                    return CoverSingleFee(quantity);           
            }
            // A TypeID outside the six cases, such as COMBINATION, reaches this line and gives
            // null, so a nested combination is never carried into the resource tree.
            return null;
        }
        #region CoverQuantityBase

        /// <summary>
        /// 还原定额
        /// </summary>
        /// <param name="quantity"></param>
        /// <returns></returns>
        private static ResQuantityBaseEntity CoverRation(QuantityBaseEntity quantity)
        {
            RationEntity ration = quantity as RationEntity;
            // Automatic rations are not stored in the library, so they yield null and their parent
            // leaves them out.
            if (ration == null || ration.IsAuto)
            {
                return null;
            }
            // The result is a ResRationQuantityEntity, the class that ChangeBillRation reads back.
            // Fees, rates, amount and tag are copied one to one, and ChangeBillRation copies the
            // same fields back.
            ResRationQuantityEntity resRation = new ResRationQuantityEntity();
            // HasParentAmount maps to UseParentAmount and IsDivideUnit maps to DevUnit. The bill,
            // equipment, material, mixture and single-fee converters below use the same pairing.
            resRation.UseParentAmount = ration.HasParentAmount;
            resRation.DevUnit = ration.IsDivideUnit;
            resRation.Name = ration.Name;
            resRation.Code = ration.Code;
            // The ration code doubles as RationCode, matching what ChangeRation and
            // ChangeBillRation write back.
            resRation.RationCode = ration.Code;
            resRation.Unit = ration.Unit;
            resRation.Amount = ration.Amount;
            resRation.LaborFee = ration.LaborFee;
            resRation.StuffFee = ration.StuffFee;
            resRation.MachineFee = ration.MachineFee;
            // Adjustment rates are copied as they stand on the project ration. ChangeRation sets
            // them to 1 on a fresh ration, but a user-edited value such as 1.1 is kept here and
            // restored by ChangeBillRation.
            resRation.LaborRate = ration.LaborRate;
            resRation.StuffRate = ration.StuffRate;
            resRation.MachineRate = ration.MachineRate;
            resRation.IsAdd = ration.IsAdd;
            resRation.RationTag = ration.RationTag;
            // The formula is stored through SetFullFormula, not by plain assignment.
            resRation.SetFullFormula(ration.Formula);
            // The project catalog name becomes BelongCatalog, which ChangeBillRation copies back
            // to CatalogName on restore.
            resRation.BelongCatalog = ration.CatalogName;
            foreach (LSMEntity lsm in ration.LsmList)
            {
                // CoverLsm returns null only for a null row, and its result is added without a
                // check, so LsmList keeps one entry per project LSM row in the same order.
                ResRationLsmQuantityEntity resLsm = CoverLsm(lsm);
                resRation.LsmList.Add(resLsm);
            }
            // Append rates become RateItem objects: the three moduli become the three rates and
            // IsSelect becomes IsUsed. ChangeRationAppendRate reverses exactly this mapping.
            foreach (RationAppendRateEntity appendRate in ration.AppendRate)
            {
                RateItem appendRationItem = CoverAppendRationItem(appendRate);
                if (appendRationItem != null)
                {
                    resRation.AppendRateItemList.Add(appendRationItem);
                }
            }
            // Children of the ration, such as unpriced materials or mixture ratios, are converted
            // recursively through CoverQuantity. Any child that converts to null, such as a nested
            // automatic ration, is left out.
            foreach (QuantityBaseEntity quantity1 in ration.Children)
            {
                ResQuantityBaseEntity resquantity = CoverQuantity(quantity1);
                if (resquantity != null)
                {
                    resRation.AddChild(resquantity);
                }
            }
            return resRation;
        }

        /// <summary>
        /// 还原附加费率
        /// </summary>
        /// <param name="appendRate"></param>
        /// <returns></returns>
        private static RateItem CoverAppendRationItem(RationAppendRateEntity appendRate)
        {
            // A null input gives null. Otherwise each modulus is copied into the matching rate
            // without any change of value, and the selection flag becomes IsUsed.
            if (appendRate == null) return null;
            RateItem item = new RateItem();
            item.Name = appendRate.Name;
            item.LaborRate = appendRate.LabourModulus;
            item.StuffRate = appendRate.StuffModulus;
            item.MachineRate = appendRate.MachineModulus;
            item.IsUsed = appendRate.IsSelect;
            item.Name = appendRate.Name;
            return item;
        }

        /// <summary>
        /// 还原未计价材料
        /// </summary>
        /// <param name="lsm"></param>
        /// <returns></returns>
        private static ResRationLsmQuantityEntity CoverLsm(LSMEntity lsm)
        {
            // The resource LSM names the same data differently: the project Amount becomes
            // WasteCount, IsCalculated becomes IsCompute and MarketPrice becomes Singleprice,
            // while name, code, type, editability and unit keep their names.
            if (lsm == null) return null;
            return new ResRationLsmQuantityEntity { Name = lsm.Name, Code = lsm.Code, LsmType = lsm.LsmType, WasteCount = lsm.Amount, IsCompute = lsm.IsCalculated, Editable = lsm.Editable, Singleprice = lsm.MarketPrice, Unit = lsm.Unit };
        }

        /// <summary>
        /// 还原清单
        /// </summary>
        /// <param name="quantity"></param>
        /// <returns></returns>
        private static ResQuantityBaseEntity CoverBill(QuantityBaseEntity quantity)
        {
            // Bill children go through the same CoverQuantity dispatch, so a bill can hold
            // rations, materials, equipment, mixtures, single fees or nested bills in the resource
            // tree.
            BillEntity bill = quantity as BillEntity;
            if (bill == null) return null;
            ResStandardDesignBillEntity resBill = new ResStandardDesignBillEntity();
            resBill.UseParentAmount = bill.HasParentAmount;
            resBill.DevUnit = bill.IsDivideUnit;
            resBill.Name = bill.Name;
            resBill.Code = bill.Code;
            resBill.Unit = bill.Unit;
            // GuideRule becomes CalcRule. The private ChangeBill overload maps CalcRule back to
            // GuideRule when a standard design is restored.
            resBill.CalcRule = bill.GuideRule;
            resBill.SetFullFormula(bill.Formula);
            // The other converters read CatalogName, but the bill takes its catalog through
            // GetCatalogName.
            resBill.BelongCatalog = bill.GetCatalogName();
            // Work contents, characteristics and earthwork are each converted in order, one result
            // per entry, and no result is filtered out.
            foreach (BillWorkContentEntity workContent in bill.WorkContentList)
            {
                ResBillWorkContentEntity resWorkContent = CoverBillWorkContent(workContent);
                resBill.BillWorkContentList.Add(resWorkContent);
            }
            foreach (BillCharacterItemEntity characterItem in bill.CharacterItemList)
            {
                ResBillCharacterItemEntity resCharacterItem = CoverBillCharcterItem(characterItem);
                resBill.BillCharacterItemList.Add(resCharacterItem);
            }
            foreach (EarthWorkEntity earth in bill.EarthWorkList)
            {
                ResEarthWorkQuantityEntity upEarth = CoverEarthWorkQuantity(earth);
                resBill.EarthWorkList.Add(upEarth);
            }
            // Of the bill's lists, only the child quantities drop entries: a child for which
            // CoverQuantity returns null is skipped.
            foreach (QuantityBaseEntity quantity1 in bill.Children)
            {
                ResQuantityBaseEntity resquantity = CoverQuantity(quantity1);
                if (resquantity != null)
                {
                    resBill.AddChild(resquantity);
                }
            }
            return resBill;
        }

        /// <summary>
        /// 还原清单主项内容
        /// </summary>
        /// <param name="workContent"></param>
        /// <returns></returns>
        private static ResBillWorkContentEntity CoverBillWorkContent(BillWorkContentEntity workContent)
        {
            if (workContent == null) return null;
            // Only the name is carried. ChangeWorkContent is the matching reverse conversion and
            // also copies only the name.
            return new ResBillWorkContentEntity { Name = workContent.Name };
        }

        /// <summary>
        /// 还原清单特征
        /// </summary>
        /// <param name="characterItem"></param>
        /// <returns></returns>
        private static ResBillCharacterItemEntity CoverBillCharcterItem(BillCharacterItemEntity characterItem)
        {
            if (characterItem == null) return null;
            // The characteristic name and value pair is copied as is. ChangeCharacterItem builds
            // the project object back from the same two fields.
            return new ResBillCharacterItemEntity { CharacterName = characterItem.CharacterName, CharacterValue = characterItem.CharacterValue };
        }

        /// <summary>
        /// 还原清单土石方
        /// </summary>
        /// <param name="earthwork"></param>
        /// <returns></returns>
        private static ResEarthWorkQuantityEntity CoverEarthWorkQuantity(EarthWorkEntity earthwork)
        {
            if (earthwork == null) return null;
            // Field names match on both sides, so this is a plain copy. ChangeEarthWork performs
            // the same copy in the other direction.
            ResEarthWorkQuantityEntity resEarthWork = new ResEarthWorkQuantityEntity();
            resEarthWork.Amount = earthwork.Amount;
            resEarthWork.Formula = earthwork.Formula;
            resEarthWork.HoleDepth = earthwork.HoleDepth;
            resEarthWork.Holetype = earthwork.Holetype;
            resEarthWork.Name = earthwork.Name;
            resEarthWork.Picture = earthwork.Picture;
            resEarthWork.IsBridle = earthwork.IsBridle;
            // Hole variables and soil percentages are rebuilt as new resource-model objects.
            // Tunnel node names are strings, so they are added directly.
            foreach (Model.ProjectModel.HoleVariable holeVariable in earthwork.HoleVariableList)
            {
                Model.ResourceModel.HoleVariable resHoleVariable = CoverHoleVariable(holeVariable);
                resEarthWork.HoleVariableList.Add(resHoleVariable);
            }
            foreach(string tunnelOptionalNode in earthwork.TunnelOptionalNodeList)
            {
                resEarthWork.TunnelOptionalNodeList.Add(tunnelOptionalNode);
            }
            foreach (Model.ProjectModel.SoilPercent percent in earthwork.SoilPercentList)
            {
                Model.ResourceModel.SoilPercent resPercent = CoverSoilPercent(percent);
                resEarthWork.SoilPercentList.Add(resPercent);
            }
            return resEarthWork;
        }

        /// <summary>
        /// 还原土石方土壤比例
        /// </summary>
        /// <param name="percent"></param>
        /// <returns></returns>
        private static Model.ResourceModel.SoilPercent CoverSoilPercent(Model.ProjectModel.SoilPercent percent)
        {
            if (percent == null) return null;
            // Name, Percent and SingleEarthDepth are all that is carried for a soil percentage. A
            // null entry gives null.
            return new Model.ResourceModel.SoilPercent { Name = percent.Name, Percent = percent.Percent, SingleEarthDepth = percent.SingleEarthDepth };
        }

        /// <summary>
        /// 还原土石方孔变量
        /// </summary>
        /// <param name="hode"></param>
        /// <returns></returns>
        private static Model.ResourceModel.HoleVariable CoverHoleVariable(Model.ProjectModel.HoleVariable hode)
        {
            if (hode == null) return null;
            // Code, Name and Value are copied, and ChangeHoleVariable maps them back the same way.
            // A null entry gives null.
            return new Model.ResourceModel.HoleVariable { Code = hode.Code, Name = hode.Name, Value = hode.Value };
        }

        /// <summary>
        /// 还原设备
        /// </summary>
        /// <param name="quantity"></param>
        /// <returns></returns>
        private static ResQuantityBaseEntity CoverEquipment(QuantityBaseEntity quantity)
        {
            // Equipment has no children in the resource model, so only fields are copied here and
            // nothing recursive follows.
            EquipmentEntity equipment = quantity as EquipmentEntity;
            if (equipment == null) return null;
            ResEquipmentQuantityEntity resEquipment = new ResEquipmentQuantityEntity();
            resEquipment.UseParentAmount = equipment.HasParentAmount;
            resEquipment.DevUnit = equipment.IsDivideUnit;
            resEquipment.Name = equipment.Name;
            resEquipment.Code = equipment.Code;
            resEquipment.Unit = equipment.Unit;
            resEquipment.Amount = equipment.Amount;
            resEquipment.SetFullFormula(equipment.Formula);
            resEquipment.Provider = equipment.Provider;
            resEquipment.Specification = equipment.Specification;
            // The project's EquMarketPrice is stored as EquipmentMarketPrice and Remark as
            // PriceName. ChangeEquipment for ResEquipmentQuantityEntity reads both of them back.
            resEquipment.EquipmentMarketPrice = equipment.EquMarketPrice;
            // The transport-mix rate is copied into the resource item. On restore, however,
            // ChangeEquipment for ResEquipmentQuantityEntity takes the project's current rate
            // instead.
            resEquipment.EquipmentTransportMixRate = equipment.EquipmentTransportMixRate;
            resEquipment.BelongCatalog = equipment.CatalogName;
            resEquipment.PriceName = equipment.Remark;
            return resEquipment;
        }

        /// <summary>
        /// 还原主材
        /// </summary>
        /// <param name="quantity"></param>
        /// <returns></returns>
        private static ResQuantityBaseEntity CoverMaterial(QuantityBaseEntity quantity)
        {
            // Material fields are copied one to one, except tax: the project side holds it as a
            // string and the resource side as a boolean.
            MaterialEntity material = quantity as MaterialEntity;
            if (material == null) return null;
            ResMaterialQuantityEntity resMaterial = new ResMaterialQuantityEntity();
            resMaterial.UseParentAmount = material.HasParentAmount;
            resMaterial.DevUnit = material.IsDivideUnit;
            resMaterial.Name = material.Name;
            resMaterial.Code = material.Code;
            resMaterial.Amount = material.Amount;
            resMaterial.Unit = material.Unit;
            resMaterial.SetFullFormula(material.Formula);
            resMaterial.Specification = material.Specification;
            // MatMarketPrice becomes MarketPrice, which ChangeBillMaterial later uses as the
            // starting price before any library price refresh.
            resMaterial.MarketPrice = material.MatMarketPrice;
            resMaterial.IsTranPort = material.IsTranPort;
            resMaterial.Weight = material.Weight;
            resMaterial.UllageRate = material.UllageRate;
            resMaterial.Provider = material.Provider;
            resMaterial.TransportType = material.TransportType;
            resMaterial.PackRate = material.PackRate;
            // TaxType is false only for the exact "不计税" marker, and any other IsTax value counts
            // as taxed. ChangeBillMaterial maps it back: false becomes "不计税" and true becomes "".
            resMaterial.TaxType = material.IsTax.Equals("不计税") ? false : true;
            // The custody-fee flag, picture id and catalog are plain copies. Remark is stored as
            // PriceName, as in the equipment converter.
            resMaterial.IsCalculateCustodyFee = material.IsCalculateCustodyFee;
            resMaterial.PictureID = material.PictureID; 
            resMaterial.BelongCatalog = material.CatalogName;
            resMaterial.PriceName = material.Remark;
            return resMaterial;
        }

        /// <summary>
        /// 还原配合比
        /// </summary>
        /// <param name="quantity"></param>
        /// <returns></returns>
        private static ResQuantityBaseEntity CoverMixture(QuantityBaseEntity quantity)
        {
            // A mixture keeps its child materials. Each child goes through CoverQuantity and is
            // attached with AddChild, so the mixture's subtree survives the conversion.
            MixtureRatioEntity mixture = quantity as MixtureRatioEntity;
            if (mixture == null) return null;
            ResMixtureQuantityEntity resMixture = new ResMixtureQuantityEntity();
            resMixture.UseParentAmount = mixture.HasParentAmount;
            resMixture.DevUnit = mixture.IsDivideUnit;
            resMixture.Name = mixture.Name;
            resMixture.Code = mixture.Code;
            resMixture.Unit = mixture.Unit;
            resMixture.SetFullFormula(mixture.Formula);
            resMixture.Specification = mixture.Specification;
            resMixture.BelongCatalog = mixture.CatalogName;
            foreach (QuantityBaseEntity quantity1 in mixture.Children)
            {
                ResQuantityBaseEntity resquantity = CoverQuantity(quantity1);
                resMixture.AddChild(resquantity);
            }
            return resMixture;
        }

        /// <summary>
        /// 还原清单组价项
        /// </summary>
        /// <param name="quantity"></param>
        /// <returns></returns>
        private static ResQuantityBaseEntity CoverSingleFee(QuantityBaseEntity quantity)
        {
            // A single fee is copied with its unit price, its total price and its characteristic
            // list. It has no children.
            SingleFeeEntity single = quantity as SingleFeeEntity;
            if (single == null) return null;
            ResSingleFeeQuantityEntity resSingle = new ResSingleFeeQuantityEntity();
            resSingle.UseParentAmount = single.HasParentAmount;
            resSingle.DevUnit = single.IsDivideUnit;
            resSingle.SetFullFormula(single.Formula);
            resSingle.Name = single.Name;
            resSingle.Code = single.Code;
            resSingle.Unit = single.Unit;
            resSingle.BelongCatalog = single.CatalogName;
            // SingleFee becomes MarketPrice and TotalSingleFee becomes TotalMarketPrice.
            // ChangeStandardSingle maps MarketPrice back to SingleFee and does not restore the
            // total.
            resSingle.MarketPrice = single.SingleFee;
            resSingle.TotalMarketPrice = single.TotalSingleFee;

            // Characteristics reuse the bill characteristic converter, so single fees and bills
            // store them with the same resource item type.
            foreach (BillCharacterItemEntity characterItem in single.CharacterItemList)
            {
                ResBillCharacterItemEntity resCharacterItem = CoverBillCharcterItem(characterItem);
                resSingle.BillCharacterItemList.Add(resCharacterItem);
            }
            return resSingle;
        }

        #endregion
        /// <summary>
        /// 将资源定额对象转换为项目定额对象
        /// </summary>
        /// <param name="resQuantity"></param>
        /// <returns></returns>
        public static RationEntity ChangeRelationRation(RelationRationEntity relationRation, ProjectEntity project, UserControlResourceManager ucResource)
        {
            // The library ration is looked up by code. If there is no such ration, null is
            // returned, and callers must handle a null ration.
            ResRationEntity relation = ucResource.GetRationByCode(relationRation.Code) as ResRationEntity;
            if (null == relation) return null;
            // ChangeRation builds the full library ration first, including LSMs, children from
            // unpriced rows and append rates. The lines after it overwrite the parts that the
            // relation stores for this particular use of the ration.
            RationEntity ration = ChangeRation(relation, project, ucResource);
            // Catalog, both flags, formula, amount, unit and name all come from the relation. The
            // values that ChangeRation set for these from the library or the project are replaced.
            ration.CatalogName = relationRation.CatalogName;
            ration.HasParentAmount = relationRation.HasParentAmount;
            ration.IsDivideUnit = relationRation.DevUnit;
            ration.Formula = relationRation.Formula;
            ration.Amount = relationRation.Amount;
            ration.Unit = relationRation.Unit;
            ration.Name = relationRation.Name;
            // Project defaults are applied only when the parent is not a combination. They can
            // only switch HasParentAmount or IsDivideUnit from false to true and never turn a true
            // value off.
            if (relationRation.Parent != null && relationRation.Parent.TypeID != DefineEnum.QuantityType.COMBINATION)
            {
                // Example: a relation ration with HasParentAmount false, under a bill, in a
                // project whose IsAddParentAmount is true, ends with true. The same ration
                // directly under a combination, or with no parent, stays false.
                if (!ration.HasParentAmount)
                {
                    ration.HasParentAmount = project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
                }
                if (!ration.IsDivideUnit)
                {
                    ration.IsDivideUnit = project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;
                }
            }
            //清空所有子节点
            ration.Children.Clear();
            // The relation's own children replace the children that ChangeRation built. LsmList is
            // not cleared, so the library's priced LSM rows stay on the ration.
            foreach (ResRelationQuantityBaseEntity quantity in relationRation.Children)
            {
                // Relation children of any type other than mixture ratio or material are dropped.
                if (quantity.TypeID == DefineEnum.QuantityType.MIXTURERATIO)
                {
                    // Mixture children go through ChangeRelationMixtureMaterial. It applies the
                    // project defaults to the mixture and converts the mixture's own relation
                    // materials.
                    MixtureRatioEntity mixRatio = ChangeRelationMixtureMaterial(quantity as RelationMixtureRatioMaterial, project);
                    ration.Children.Add(mixRatio);
                    // Parent is set after adding. It links the child to this ration, not to a
                    // combination.
                    mixRatio.Parent = ration;
                }
                else if (quantity.TypeID == DefineEnum.QuantityType.MATERIAL)
                {
                    // Material children use ChangeRationMatetial, not ChangeRelationMaterial. They
                    // are therefore marked "不计税" and take the project flags whenever a project is
                    // given.
                    MaterialEntity material = ChangeRationMatetial(quantity as RelationMaterial, project);
                    ration.Children.Add(material);
                    material.Parent = ration;
                }
            }
            // The relation's moduli set the three adjustment rates that ChangeRation left at 1.
            // MaterialModulus feeds StuffRate.
            ration.LaborRate = relationRation.LabourModulus;
            ration.MachineRate = relationRation.MachineModulus;
            ration.StuffRate = relationRation.MaterialModulus;
            ration.RationTag = relationRation.RationTag;
            ration.IsAdd = relationRation.IsAdd;
            // The append rates from the library ration are replaced by the ones stored with the
            // relation.
            ration.AppendRate.Clear();
            foreach (ResRationAppendRate appendRate in relationRation.RationAppendRate)
            {
                RationAppendRateEntity rationAppend = ChangeRationAppenRate(appendRate);
                ration.AppendRate.Add(rationAppend);
            }
            return ration;
        }

        /// <summary>
        /// 转换关系具体工料机
        /// </summary>
        /// <param name="relationMaterial"></param>
        /// <param name="project"></param>
        /// <returns></returns>
        public static MaterialEntity ChangeRelationMaterial(RelationMaterial relationMaterial, ProjectEntity project, string specialType = "")
        {
            // Builds a project material from a relation material. Unlike the ChangeRationMatetial
            // overload for the same input type, it keeps the relation's tax string, sets catalog,
            // loss rate and material type, and applies project flags only under a non-combination
            // parent.
            MaterialEntity material = QuantityFactory.GetInstance(DefineEnum.QuantityType.MATERIAL, project) as MaterialEntity;
            material.Name = relationMaterial.Name;
            material.Code = relationMaterial.Code;
            material.Unit = relationMaterial.Unit;
            // Provider is reduced to two values. Any cost type containing "甲供" becomes "甲供", and
            // everything else, including an empty cost type, becomes "乙供".
            material.Provider = relationMaterial.CostType.Contains("甲供") ? "甲供" : "乙供";
            material.MatMarketPrice = relationMaterial.MatMarketPrice;
            // IsTax is copied as it stands, so the relation's tax string reaches the project
            // unchanged.
            material.IsTax = relationMaterial.IsTax;
            material.TransportType = relationMaterial.TransportType;          
            material.Weight = relationMaterial.Weight;
            material.UllageRate = relationMaterial.UllageRate;
            material.CatalogName = relationMaterial.CatalogName;
            material.MaterialType = relationMaterial.SolnoNiaMaterialType;
            material.Formula = relationMaterial.Formula;
            material.Specification = relationMaterial.ItemSpec;
            // The loss rate is filled from the project's transport table only when the relation
            // material has a transport type and no rate of its own.
            if (specialType == "架空" && relationMaterial.TransportType != "" && material.UllageRate == 0)
            {
                // The project's transport table is indexed first by special type and then by
                // transport type. The "电缆" branch below does the same with its own sub-table.
                TransportItemEntity transport = project.TransportTypeList["架空"][relationMaterial.TransportType];
                if (transport != null)
                {
                    material.UllageRate = transport.UllageRate;
                }
            }
            else if (specialType == "电缆" && relationMaterial.TransportType != "" && material.UllageRate == 0)
            {
                TransportItemEntity transport = project.TransportTypeList["电缆"][relationMaterial.TransportType];
                if (transport != null)
                {
                    material.UllageRate = transport.UllageRate;
                }
            }
            // Flags start from the relation. The block below can only add project defaults on top
            // of them.
            material.HasParentAmount = relationMaterial.HasParentAmount;
            material.IsDivideUnit = relationMaterial.DevUnit;
            if (relationMaterial.Parent != null && relationMaterial.Parent.TypeID != DefineEnum.QuantityType.COMBINATION)
            {
                if (!material.HasParentAmount)
                {
                    material.HasParentAmount = project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
                }
                if (!material.IsDivideUnit)
                {
                    material.IsDivideUnit = project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;
                }
            }
            return material;
        }
        
        /// <summary>
        /// 新转换一个设备
        /// 设备的主要转化代码和材料的重复
        /// </summary>
        /// <param name="relationEquipment"></param>
        /// <param name="project"></param>
        /// <returns></returns>
        public static EquipmentEntity ChangeRelationEquipment(RelationEquipment relationEquipment, ProjectEntity project)
        {
            // Builds a project equipment item from a relation equipment. No amount is set, and
            // provider, price, material type and formula come from the relation.
            EquipmentEntity equipment = QuantityFactory.GetInstance(DefineEnum.QuantityType.EQUIPMENT, project) as EquipmentEntity;
                        
            equipment.Name = relationEquipment.Name;
            equipment.Code = relationEquipment.Code;
            // The provider rule is the same as for relation materials: any cost type containing
            // "甲供" gives "甲供", and every other value gives "乙供".
            equipment.Provider = relationEquipment.CostType.Contains("甲供") ? "甲供" : "乙供";
            equipment.Specification = relationEquipment.ItemSpec;
            equipment.Unit = relationEquipment.Unit;
            equipment.EquMarketPrice = relationEquipment.EquMarketPrice;
            // IsNeedTransportMix comes from the relation whether or not there is a project. The
            // rate itself is chosen below.
            equipment.IsNeedTransportMix = relationEquipment.IsNeedTransportMix;
            equipment.MaterialType = relationEquipment.MaterialType;
            equipment.Formula = relationEquipment.Formula;

            equipment.HasParentAmount = relationEquipment.HasParentAmount;
            equipment.IsDivideUnit = relationEquipment.DevUnit;
            equipment.CatalogName = relationEquipment.CatalogName;
            // With a project, the equipment transport-mix rate comes from the project and the rate
            // stored in the relation is ignored. Without a project, the relation's rate is used.
            if (project != null)
            {
                equipment.EquipmentTransportMixRate = project.BaseInfo.EquipmentTransportMixRate;
            }
            else
            {
                equipment.EquipmentTransportMixRate = relationEquipment.EquipmentTransportMixRate;
            }
            // The defaults block below dereferences project, so a null project only works when the
            // parent is null or is a combination.
            if (relationEquipment.Parent != null && relationEquipment.Parent.TypeID != DefineEnum.QuantityType.COMBINATION)
            {
                if (!equipment.HasParentAmount)
                {
                    equipment.HasParentAmount = project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
                }
                if (!equipment.IsDivideUnit)
                {
                    equipment.IsDivideUnit = project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;
                }
            }

            return equipment;
        }

        /// <summary>
        /// 转换工料机中的配合比
        /// </summary>
        /// <param name="relationMixtureMaterial"></param>
        /// <param name="project"></param>
        /// <returns></returns>
        public static MixtureRatioEntity ChangeRelationMixtureMaterial(RelationMixtureRatioMaterial relationMixtureMaterial, ProjectEntity project)
        {
            // Builds a project mixture ratio from a relation mixture and turns each of its
            // relation materials into a child material.
            MixtureRatioEntity mixRatio = QuantityFactory.GetInstance(DefineEnum.QuantityType.MIXTURERATIO, project) as MixtureRatioEntity;
            mixRatio.Name = relationMixtureMaterial.Name;
            mixRatio.Code = relationMixtureMaterial.Code;
            mixRatio.Formula = relationMixtureMaterial.Formula;
            mixRatio.Unit = relationMixtureMaterial.Unit;
            mixRatio.HasParentAmount = relationMixtureMaterial.HasParentAmount;
            mixRatio.IsDivideUnit = relationMixtureMaterial.DevUnit;
            mixRatio.CatalogName = relationMixtureMaterial.CatalogName;
            // The defaults rule matches the other relation converters: only a non-null parent that
            // is not a combination lets the project turn a false flag on.
            if (relationMixtureMaterial.Parent != null && relationMixtureMaterial.Parent.TypeID != DefineEnum.QuantityType.COMBINATION)
            {
                if (!mixRatio.HasParentAmount)
                {
                    mixRatio.HasParentAmount = project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
                }
                if (!mixRatio.IsDivideUnit)
                {
                    mixRatio.IsDivideUnit = project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;
                }
            }
            // The foreach casts each child to RelationMaterial, so a child of any other runtime
            // type throws InvalidCastException.
            foreach (RelationMaterial internalMatrial in relationMixtureMaterial.Children)
            {
                // Materials go through ChangeRationMatetial, so each one is marked "不计税" and its
                // flags follow the project whenever one is given.
                MaterialEntity malerial = ChangeRationMatetial(internalMatrial, project);
                mixRatio.AddChild(malerial);
            }
            return mixRatio;
        }
        /// <summary>
        /// 将资源库中的清单组价定额转换得到项目对象的组价定额
        /// </summary>
        /// <param name="singleFee"></param>
        /// <returns></returns>
        public static SingleFeeEntity ChangeRelationSingleFee(RelationSingleFee relationSingleFee, ProjectEntity project)
        {
            // Builds a project single fee from a relation. The unit price comes from the
            // relation's singleFee field, and no Amount is set.
            SingleFeeEntity relationSingle = QuantityFactory.GetInstance(DefineEnum.QuantityType.SINGLEFEE, project) as SingleFeeEntity;
            relationSingle.Name = relationSingleFee.Name;
            relationSingle.Code = relationSingleFee.Code;
            relationSingle.Unit = relationSingleFee.Unit;
            relationSingle.SingleFee = relationSingleFee.singleFee;
            relationSingle.Formula = relationSingleFee.Formula;
         
            relationSingle.HasParentAmount = relationSingleFee.HasParentAmount;
            relationSingle.IsDivideUnit = relationSingleFee.DevUnit;
            relationSingle.CatalogName = relationSingleFee.CatalogName;
            if (relationSingleFee.Parent != null && relationSingleFee.Parent.TypeID != DefineEnum.QuantityType.COMBINATION)
            {
                if (!relationSingle.HasParentAmount)
                {
                    relationSingle.HasParentAmount = project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
                }
                if (!relationSingle.IsDivideUnit)
                {
                    relationSingle.IsDivideUnit = project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;
                }
            }
            return relationSingle;
        }

        /// <summary>
        /// 转换关系组合件
        /// </summary>
        /// <param name="relationCombination"></param>
        /// <param name="project"></param>
        /// <returns>the combination, or null when one of its items fails to convert</returns>
        public static CombinationEntity ChangeRelationCombination(RelationStandardesign relationCombination, ProjectEntity project, UserControlResourceManager ucResoure)
        {
            // Each relation child is converted by its own ChangeRelation method. Only children
            // with a project catalog name are kept, and an exception from any of them abandons the
            // whole combination.
            CombinationEntity combination = QuantityFactory.GetInstance(DefineEnum.QuantityType.COMBINATION, project) as CombinationEntity;
            combination.Code = relationCombination.Code;
            combination.Name = relationCombination.Name;
            combination.Unit = relationCombination.Unit;
            // A combination converted from a relation always starts with formula "1", and its
            // parent-amount and divide-unit flags come from the project settings, not from the
            // relation.
            combination.Formula = "1";
            combination.HasParentAmount = project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
            combination.IsDivideUnit = project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;
            combination.Expanded = false;
            // The storage GUID links the project combination back to its library entry.
            combination.CombinationID = relationCombination.StorageGuid;      
            combination.ProfessinalType = relationCombination.ProfessinalType;
            foreach (EarthWorkEntity earth in relationCombination.EarthWorkList)
            {
                // Earthwork entries are cloned so that the project combination does not share
                // instances with the relation object.
                combination.EarthWorkList.Add(earth.Clone() as EarthWorkEntity);
            }
            try
            {
                // Children are converted in order. Inside the switch, continue moves to the next
                // child, and break only leaves the switch, after which the loop also moves on.
                // Relation children of a type not listed here, such as bills, are passed over
                // without a log entry.
                foreach (ResRelationQuantityBaseEntity relationQuantity in relationCombination.Children)
                {
                    switch (relationQuantity.TypeID)
                    {
                        case DefineEnum.QuantityType.RATION:
                            {
                                // ChangeRelationRation gives null when the library has no ration
                                // with that code. Such a ration is skipped without a log entry,
                                // unlike one with a missing catalog.
                                RationEntity ration = ChangeRelationRation(relationQuantity as RelationRationEntity, project, ucResoure);
                                if (ration == null)
                                {
                                    continue;
                                }
                                // Items with no project catalog name cannot be placed in the
                                // project division. They are logged and skipped, and the rest of
                                // the combination is still built.
                                if (ration.CatalogName.IsBlank())
                                {
                                    PopMessage.WriteLog(ration.Code + "不存在项目划分，无法添加到当前组合件" + relationCombination.Name);
                                    continue;
                                }
                                // Children of a combination are linked through CombinationParent
                                // rather than Parent, and they start collapsed.
                                combination.Children.Add(ration);
                                ration.CombinationParent = combination;
                                ration.Expanded = false;
                                break;
                            }
                        case DefineEnum.QuantityType.MATERIAL:
                            {
                                // No special type is passed, so the transport-based loss-rate fill
                                // in ChangeRelationMaterial never runs for materials added here.
                                MaterialEntity material = ChangeRelationMaterial(relationQuantity as RelationMaterial, project);
                                if (material.CatalogName.IsBlank())
                                {
                                    PopMessage.WriteLog(material.Code + "不存在项目划分，无法添加到当前组合件" + relationCombination.Name);
                                    continue;
                                }
                                combination.Children.Add(material);
                                material.CombinationParent = combination;
                                material.Expanded = false;
                                break;
                            }
                        case DefineEnum.QuantityType.EQUIPMENT:
                            {
                                // The project is not null at this point, because it was already
                                // read for the combination's flags. ChangeRelationEquipment
                                // therefore takes the project's transport-mix rate.
                                EquipmentEntity equipment = ChangeRelationEquipment(relationQuantity as RelationEquipment, project);
                                if (equipment.CatalogName.IsBlank())
                                {
                                    PopMessage.WriteLog(equipment.Code + "不存在项目划分，无法添加到当前组合件" + relationCombination.Name);
                                    continue;
                                }
                                combination.Children.Add(equipment);
                                equipment.CombinationParent = combination;
                                equipment.Expanded = false;
                                break;
                            }
                        case DefineEnum.QuantityType.MIXTURERATIO:
                            {
                                MixtureRatioEntity mixRatio = ChangeRelationMixtureMaterial(relationQuantity as RelationMixtureRatioMaterial, project);
                                if (mixRatio.CatalogName.IsBlank())
                                {
                                    PopMessage.WriteLog(mixRatio.Code + "不存在项目划分，无法添加到当前组合件" + relationCombination.Name);
                                    continue;
                                }
                                combination.Children.Add(mixRatio);
                                mixRatio.CombinationParent = combination;
                                mixRatio.Expanded = false;
                                break;
                            }
                        case DefineEnum.QuantityType.SINGLEFEE:
                            {
                                SingleFeeEntity singelFee = ChangeRelationSingleFee(relationQuantity as RelationSingleFee, project);
                                if (singelFee.CatalogName.IsBlank())
                                {
                                    PopMessage.WriteLog(singelFee.Code + "不存在项目划分，无法添加到当前组合件" + relationCombination.Name);
                                    continue;
                                }
                                combination.Children.Add(singelFee);
                                singelFee.CombinationParent = combination;
                                singelFee.Expanded = false;
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                // A child that fails to convert leaves the combination incomplete, so none is
                // returned rather than a part of it.
                PopMessage.WriteLog(ex);
                return null;
            }
            // This line is reached only when every child was either added or skipped without an
            // exception.
            return combination;
        }

        /// <summary>
        /// 将资源库中的定额
        /// 转换为项目中的定额
        /// </summary>
        /// <param name="resRation"></param>
        /// <returns></returns>
        public static RationEntity ChangeRation(ResRationEntity resRation, ProjectEntity project, UserControlResourceManager ucResource)
        {
            // Builds a fresh project ration from a library ration. ChangeBillRation differs: it
            // restores a ration together with its stored edits.
            RationEntity ration = QuantityFactory.GetInstance(DefineEnum.QuantityType.RATION, project) as RationEntity;
            ration.Name = resRation.Name;
            ration.Code = resRation.Code;
            ration.RationCode = resRation.Code;
            ration.Unit = resRation.Unit;
            // Fees come from the library ration. Amount is left to the factory, and the formula is
            // set to "1" below.
            ration.LaborFee = resRation.LaborFee;
            ration.StuffFee = resRation.StuffFee;
            ration.MachineFee = resRation.MachineFee;
            ration.IsAdd = resRation.IsAdd;
            // Adjustment rates start at 1, meaning no adjustment. Parent-amount and divide-unit
            // flags are set only when a project is given, so with a null project they keep the
            // factory defaults.
            ration.LaborRate = new decimal(1);
            ration.StuffRate = new decimal(1);
            ration.MachineRate = new decimal(1);
            if (project != null)
            {
                ration.HasParentAmount = project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
                ration.IsDivideUnit = project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;
            }
            ration.Formula = "1";

            // Only the first ration step is used, and a ration with no steps keeps StepEntity
            // unset.
            if (resRation.RationSetp.Count > 0)
            {
                // ChangeRationStep copies radix, related ration, multiplier, remark and reduce
                // flag from that first step.
                ration.StepEntity = ChangeRationStep(resRation.RationSetp[0]);
            }
            // Each library LSM row goes to one of three places. Example: a row whose ComputeType
            // is not "未计价", an unpriced material row and an unpriced mixture row give one LsmList
            // entry and two Children, added in row order.
            foreach (ResRationLsm lsm in resRation.RcjList)
            {
                // Unpriced ("未计价") LSM rows become child items rather than LSM entries. A mixture
                // ratio row is expanded from the resource library by code, and its formula is the
                // waste count, so a waste count of 1.02 gives the formula "1.02".
                if (lsm.ComputeType == "未计价" && lsm.LsmType == DefineEnum.LsmType.MIXTURERATIO)
                {
                    //这里找到对应的配合比LSM转换成配合比对象
                    ResLSMEntity temp = ucResource.GetLsmEntityByCode(lsm.Code);
                    // ChangeMixtureRatio builds the mixture's own materials from the library
                    // entry's auxiliary material list and sets their flags from the project.
                    MixtureRatioEntity mixRatio = ChangeMixtureRatio(temp, project);
                    ration.Children.Add(mixRatio);
                    mixRatio.Parent = ration;
                    // Formula is set after ChangeMixtureRatio, so the waste count overrides the
                    // LsmMachineCount formula set there.
                    mixRatio.Formula = lsm.WasteCount.ToString();
                    continue;
                }

                // Unpriced material rows become material children. Every other row stays in
                // LsmList, linked back to this ration.
                if (lsm.ComputeType == "未计价" && lsm.LsmType == DefineEnum.LsmType.STURFF)
                {
                    // ChangeRationMatetial sets IsTax from the row's compute type. This branch
                    // only takes "未计价" rows, so IsTax always ends up empty here.
                    MaterialEntity material = ChangeRationMatetial(lsm, project);
                    ration.Children.Add(material);
                    material.Parent = ration;
                    continue;
                }
                // QuantityEditCommon.ChangeLSM converts the row. ChangeBillRation uses the same
                // helper for stored LSM rows.
                LSMEntity lsmnew = QuantityEditCommon.ChangeLSM(lsm);
                lsmnew.RationParent = ration;
                ration.LsmList.Add(lsmnew);
            }
            // Each library append rate gets its formula text from ChangeRationAppenRate.
            foreach (ResRationAppendRate appendRate in resRation.RationAppendRate)
            {
                RationAppendRateEntity rationAppend = ChangeRationAppenRate(appendRate);
                ration.AppendRate.Add(rationAppend);
            }
            return ration;
        }

        /// <summary>
        /// 转换定额步骤
        /// </summary>
        /// <param name="resRationStep"></param>
        /// <returns></returns>
        public static RationStepEntity ChangeRationStep(ResRationStepEntity resRationStep)
        {
            // This is a field-for-field copy of one step. resRationStep is dereferenced directly,
            // so it must not be null.
            return new RationStepEntity { Radix = resRationStep.Radix, RalatRation = resRationStep.RalatRation, RationMultiplicat = resRationStep.RationMultiplicat, Remark = resRationStep.Remark, IsReduce = resRationStep.IsReduce };
        }

        /// <summary>
        /// 转换定额附加费率
        /// </summary>
        /// <param name="resAppenRate"></param>
        /// <returns></returns>
        public static RationAppendRateEntity ChangeRationAppenRate(ResRationAppendRate resAppenRate)
        {
            // MaterialModulus on the library side becomes StuffModulus on the project side, while
            // the labour and machine moduli keep their names.
            RationAppendRateEntity rationAppend = new RationAppendRateEntity();
            rationAppend.Name = resAppenRate.Name;
            rationAppend.LabourModulus = resAppenRate.LabourModulus;
            rationAppend.StuffModulus = resAppenRate.MaterialModulus;
            rationAppend.MachineModulus = resAppenRate.MachineModulus;
            // The formula string is the rate name followed by the text that QuantityEditCommon
            // builds from the three moduli, so the moduli must be set before this call.
            rationAppend.Fourmal = resAppenRate.Name + QuantityEditCommon.GetAppendRateFourmal(rationAppend);
            rationAppend.IsSelect = resAppenRate.IsSelect;
            return rationAppend;
        }

        /// <summary>
        /// 将资源中的清单定额
        /// 转换为项目中的定额
        /// </summary>
        /// <param name="resRation"></param>
        /// <returns></returns>
        public static RationEntity ChangeBillRation(ResRationQuantityEntity resRation, ProjectEntity project, UserControlResourceManager ucResource, string specialType = "")
        {
            // Restores a ration saved in a standard design. Amount, fees, rates, tag, formula,
            // flags and catalog are all taken from the stored item, and no project defaults are
            // applied.
            RationEntity ration = QuantityFactory.GetInstance(DefineEnum.QuantityType.RATION, project) as RationEntity;
            ration.Name = resRation.Name;
            ration.Code = resRation.Code;
            ration.RationCode = resRation.Code;
            ration.Unit = resRation.Unit;
            ration.Amount = resRation.Amount;
            ration.LaborFee = resRation.LaborFee;
            ration.StuffFee = resRation.StuffFee;
            ration.MachineFee = resRation.MachineFee;
            ration.LaborRate = resRation.LaborRate;
            ration.StuffRate = resRation.StuffRate;
            ration.MachineRate = resRation.MachineRate;
            ration.IsAdd = resRation.IsAdd;
            ration.RationTag = resRation.RationTag;
            // The formula is assigned directly here, whereas CoverRation stored it through
            // SetFullFormula.
            ration.Formula = resRation.Formula;
            ration.HasParentAmount = resRation.UseParentAmount;
            ration.IsDivideUnit = resRation.DevUnit;
            ration.CatalogName = resRation.BelongCatalog;
            // Stored LSM rows become LsmList entries again. Each one points back to this ration
            // through RationParent.
            foreach (ResRationLsmQuantityEntity quanityLsm in resRation.LsmList)
            {
                LSMEntity lsm = QuantityEditCommon.ChangeLSM(quanityLsm);
                lsm.RationParent = ration;
                ration.LsmList.Add(lsm);
            }
            // RateItem entries turn back into append rates. ChangeRationAppendRate rebuilds their
            // formula text.
            foreach (RateItem rateItem in resRation.AppendRateItemList)
            {
                ration.AppendRate.Add(ChangeRationAppendRate(rateItem));
            }
            // Each child is treated as either a mixture ratio or a material. Any child whose type
            // is not MIXTURERATIO is cast to ResMaterialQuantityEntity with as.
            foreach (ResQuantityBaseEntity subQuantity in resRation.Children)
            {
                if (subQuantity.GetQuantityType() == DefineEnum.QuantityType.MIXTURERATIO)
                {
                   MixtureRatioEntity mixtureRatio = ChangeMixtureRatio(subQuantity as ResMixtureQuantityEntity,project,specialType,ucResource);
                   ration.Children.Add(mixtureRatio);
                   mixtureRatio.Parent = ration;
                   continue;
                }
                // specialType is passed down so that a material with a zero loss rate can take the
                // rate of its transport type.
                MaterialEntity material = ChangeBillMaterial(subQuantity as ResMaterialQuantityEntity, project, specialType, ucResource);
                ration.Children.Add(material);
                material.Parent = ration;
            }
            return ration;
        }

        /// <summary>
        /// 转换清单对象里面的配合比
        /// </summary>
        /// <param name="resMixtureRatio"></param>
        /// <param name="project"></param>
        /// <returns></returns>
        public static MixtureRatioEntity ChangeMixtureRatio(ResMixtureQuantityEntity resMixtureRatio, ProjectEntity project,string specialType, UserControlResourceManager ucResource)
        {
            // Restores a mixture from a standard design with its stored formula, amount, catalog
            // and flags, and then restores each child material.
            MixtureRatioEntity mixRatio = QuantityFactory.GetInstance(DefineEnum.QuantityType.MIXTURERATIO, project) as MixtureRatioEntity;
            mixRatio.Name = resMixtureRatio.Name;
            mixRatio.Code = resMixtureRatio.Code;
            mixRatio.Formula = resMixtureRatio.Formula;
            mixRatio.Amount = resMixtureRatio.Amount;
            mixRatio.Unit = resMixtureRatio.Unit;
            mixRatio.CatalogName = resMixtureRatio.BelongCatalog;
            mixRatio.HasParentAmount = resMixtureRatio.UseParentAmount;
            mixRatio.IsDivideUnit = resMixtureRatio.DevUnit;
            // The foreach casts each child to ResMaterialQuantityEntity, so a child of another
            // runtime type throws InvalidCastException.
            foreach (ResMaterialQuantityEntity subQuantity in resMixtureRatio.Children)
            {
                // Each child goes through ChangeBillMaterial with the same special type, so the
                // library price refresh and the loss-rate fill apply to mixture materials too.
                MaterialEntity material = ChangeBillMaterial(subQuantity, project, specialType, ucResource);
                mixRatio.Children.Add(material);
                material.Parent = mixRatio;
            }
            return mixRatio;
        }
      
        /// <summary>
        /// 转换清单计算中的附加费率
        /// </summary>
        /// <param name="rateItem"></param>
        /// <returns></returns>
        public static RationAppendRateEntity ChangeRationAppendRate(RateItem rateItem)
        {
            // This reverses CoverAppendRationItem: the three rates become moduli and IsUsed
            // becomes IsSelect.
            RationAppendRateEntity append = new RationAppendRateEntity();

            append.Name = rateItem.Name;
            append.LabourModulus = rateItem.LaborRate;
            append.StuffModulus = rateItem.StuffRate;
            append.MachineModulus = rateItem.MachineRate;
            append.IsSelect = rateItem.IsUsed;
            // The moduli are assigned above so that the generated formula reflects them.
            append.Fourmal = rateItem.Name +QuantityEditCommon.GetAppendRateFourmal(append);
            return append;
        }
        
        /// <summary>
        /// 将资源中的工料机转换为项目中的工料机
        /// </summary>
        /// <param name="resLSM"></param>
        /// <returns></returns>
        public static LSMEntity ChangeLSMLib(ResLSMEntity resLSM)
        {
            // Library LSMs always arrive computed and editable. The machine count becomes the
            // amount, the single price becomes the market price and SpecType becomes the
            // specification.
            return new LSMEntity { Name = resLSM.Name, Code = resLSM.Code, LsmType = resLSM.LsmType, Unit = resLSM.Unit, MarketPrice = resLSM.Singleprice, Specification = resLSM.SpecType, Amount = resLSM.LsmMachineCount, IsCalculated = true, Editable = true };
        }
        
        /// <summary>
        /// 转换选项材料为设备
        /// </summary>
        /// <param name="resEquipment"></param>
        /// <returns></returns>
        public static EquipmentEntity ChangeEquipment(ResMaterialEntity resEquipment, ProjectEntity project)
        {
            // Creates project equipment from a material-library entry chosen by the user. Formula
            // and amount are not set, so they keep the values QuantityFactory gives.
            EquipmentEntity equipment = QuantityFactory.GetInstance(DefineEnum.QuantityType.EQUIPMENT, project) as EquipmentEntity;
            equipment.Name = resEquipment.MaterialName;
            equipment.Code = resEquipment.MaterialCode;
            equipment.Provider = resEquipment.CostType.Contains("甲供") ? "甲供" : "乙供";
            equipment.Specification = resEquipment.ItemSpec;
            equipment.Unit = resEquipment.Unit;
            bool haveSpec = false;
            // GetSinglePrice picks the unit price from the library entry. The haveSpec flag it
            // reports is not read afterwards.
            equipment.EquMarketPrice = resEquipment.GetSinglePrice(ref haveSpec);
            // With a null project, both flags and the transport-mix rate keep their factory
            // values.
            if (project != null)
            {
                equipment.HasParentAmount = project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
                equipment.EquipmentTransportMixRate = project.BaseInfo.EquipmentTransportMixRate;
                equipment.IsDivideUnit = project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;
            }
            // Items converted from the material library are tagged with a fixed material type to
            // mark them as user-entered.
            equipment.MaterialType = "自录设备";
            // Earthwork is copied only when the earthwork-edit feature is enabled. The children of
            // a cloned root are used, so the library tree is not shared.
            if (GlobalVariables.GetFeatures(DefineEnum.Features.EarthSelfProcess))
            {
                equipment.EarthWorkList = (resEquipment.RelationEarthWorkRoot.Clone() as EarthWorkEntity).Children;
            }
            // PriceName becomes Remark, CatalogInfo becomes CatalogName, and the tender level is
            // copied.
            equipment.Remark = resEquipment.PriceName;
	        equipment.CatalogName = resEquipment.CatalogInfo;
            equipment.Tenderlevel = resEquipment.Tenderlevel;
            return equipment;
        }

        /// <summary>
        /// 转换工料机中的设备
        /// </summary>
        /// <param name="resEquipment"></param>
        /// <returns></returns>
        public static EquipmentEntity ChangeEquipment(ResEquipmentQuantityEntity resEquipment, ProjectEntity project, UserControlResourceManager ucResoure)
        {
            // Restores equipment from a standard design. Unlike the library overload, it reads
            // project without a null check, both for the transport-mix rate and for the
            // replace-price condition.
            EquipmentEntity equipment = QuantityFactory.GetInstance(DefineEnum.QuantityType.EQUIPMENT, project) as EquipmentEntity;
            equipment.Name = resEquipment.Name;
            equipment.Code = resEquipment.Code;
            equipment.Unit = resEquipment.Unit;
            equipment.Amount = resEquipment.Amount;
            equipment.Formula = resEquipment.Formula;
            // Any provider other than exactly "甲供" becomes "乙供".
            equipment.Provider = resEquipment.Provider == "甲供" ? "甲供" : "乙供";
            equipment.Specification = resEquipment.Specification;
            // The transport-mix rate stored in the design is not used. The project's current rate
            // is always taken here.
            equipment.EquipmentTransportMixRate = project.BaseInfo.EquipmentTransportMixRate;
            equipment.EquMarketPrice = resEquipment.EquipmentMarketPrice;
            equipment.Remark = resEquipment.PriceName;
            // A library price replaces the stored equipment price only when the replace-price
            // setting is on and the project is of SoftType.Setup. Otherwise the price kept in the
            // standard design is used as is.
            if (SystemPathConfig.IsReplaceCombinationMeterialPrice && project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
            {
                // Library entries are looked up by code. Several entries can share a code, so
                // Check narrows them down.
                List<ResMaterialEntity> tempList = ucResoure.GetMaterialEntityByCode(equipment.Code);
                if (tempList != null)
                {
                    foreach (ResMaterialEntity resTempEquiment in tempList)
                    {
                        // Every library entry that matches name, code, specification and unit is
                        // tried in turn, so the last matching entry with a nonzero price wins.
                        if (Check(equipment, resTempEquiment))
                        {
                            // The price-library id list is fetched again for each matching entry,
                            // inside the loop.
                            List<string> IDList = GetCurrentPriceIDList(project, ucResoure);
                            // Example: matching entries priced 120 and then 0 leave the price at
                            // 120. Entries priced 120 and then 95, in that order, leave it at 95.
                            decimal price = resTempEquiment.GetMaterialPricebyID(IDList);
                            // A zero price counts as "not priced in the selected libraries", so
                            // the stored price and remark are kept.
                            if (price != 0)
                            {
                                equipment.EquMarketPrice = price;
                                equipment.Remark = resTempEquiment.GetPriceNameByID(IDList);
                            }
                        }
                    }
                }
            }
            // The total market price is copied from the library even when the unit price has been
            // refreshed above.
            equipment.TotalMarketPrice = resEquipment.TotalMarketPrice;
            // Flags, catalog and tender level come from the stored item, so project property
            // defaults are not applied here.
            equipment.HasParentAmount = resEquipment.UseParentAmount;
            equipment.IsDivideUnit = resEquipment.DevUnit;
            equipment.CatalogName = resEquipment.BelongCatalog;
            equipment.Tenderlevel = resEquipment.Tenderlevel;
            return equipment;
        }

        /// <summary>
        /// 获得当前定额选择的价格ID集合，在替换(进审核等)设备价格时需要
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        private static List<string> GetCurrentPriceIDList(ProjectEntity project, UserControlResourceManager ucResoure)
        {            
            // The price-library IDs come from the resource manager for this project and select
            // which library prices replace the stored ones.
            return ucResoure.GetPriceLibIDList(project);
        }

        /// <summary>
        /// 转换工料机中的主材
        /// </summary>
        /// <param name="resMaterial"></param>
        /// <returns></returns>
        public static MaterialEntity ChangeMaterial(ResMaterialEntity resMaterial, ProjectEntity project, string specialType = "")
        {
            // Creates a project material from a material-library entry chosen by the user. It
            // takes price, loss rate and pack rate from the library and the flags from the
            // project.
            MaterialEntity material = QuantityFactory.GetInstance(DefineEnum.QuantityType.MATERIAL, project) as MaterialEntity;
            material.Name = resMaterial.MaterialName;
            material.Code = resMaterial.MaterialCode;
            material.Weight = resMaterial.Weight;
            // The library's TransferType becomes the project's TransportType. It also drives the
            // loss-rate fallback below.
            material.TransportType = resMaterial.TransferType;
            material.Provider = resMaterial.CostType.Contains("甲供") ? "甲供" : "乙供";
            material.Specification = resMaterial.ItemSpec;
            material.Unit = resMaterial.Unit;
            // PackModulus becomes PackRate, with no change of value.
            material.PackRate = resMaterial.PackModulus;
            // IsCaculateTax true maps to an empty IsTax string, and false maps to "不计税".
            material.IsTax = resMaterial.IsCaculateTax ? "" : "不计税";
            material.PictureID = resMaterial.PictureID;
            if (project != null)
            {                
                //材料默认是整体调整系数
                material.HasParentAmount = project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
                material.IsDivideUnit = project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;                
            }
            bool haveSpec = false;
            // GetSinglePrice also reports through haveSpec, but that flag is not used here.
            material.MatMarketPrice = resMaterial.GetSinglePrice(ref haveSpec);
            // UllageRate is set before the fallback checks. A nonzero library rate is kept, and
            // only a rate of 0 can be replaced.
            material.UllageRate = resMaterial.UllageRate;
            material.Remark = resMaterial.PriceName;
            material.CatalogName = resMaterial.CatalogInfo;
            // Like "自录设备" in ChangeEquipment, materials entered from the library carry a fixed
            // type.
            material.MaterialType = "自录主材";
            material.Tenderlevel = resMaterial.Tenderlevel;
            if (GlobalVariables.GetFeatures(DefineEnum.Features.EarthSelfProcess))
            {
                material.EarthWorkList = (resMaterial.RelationEarthWorkRoot.Clone() as EarthWorkEntity).Children;
            }
            // Unlike ChangeBillMaterial, this lookup tolerates a missing transport entry: the
            // indexer may return null, and the rate then stays 0.
            if (specialType == "架空" && resMaterial.TransferType != "" && material.UllageRate == 0)
            {
                // Reaching this indexer needs a non-null project whenever specialType is "架空" or
                // "电缆".
                TransportItemEntity transport = project.TransportTypeList["架空"][resMaterial.TransferType];
                if (transport != null)
                {
                    material.UllageRate = transport.UllageRate;
                }          
            }
            else if (specialType == "电缆" && resMaterial.TransferType != "" && material.UllageRate == 0)
            {
                TransportItemEntity transport = project.TransportTypeList["电缆"][resMaterial.TransferType];
                if (transport != null)
                {
                    material.UllageRate = transport.UllageRate;
                }
            }
            return material;
        }

        /// <summary>
        /// 转换工料机中的主材
        /// </summary>
        /// <param name="resMaterial"></param>
        /// <returns></returns>
        public static MaterialEntity ChangeBillMaterial(ResMaterialQuantityEntity resMaterial, ProjectEntity project, string specialType, UserControlResourceManager ucResoure)
        {
            // Restores a material saved in a standard design. It first optionally refreshes the
            // price from the library, then fills every other field from the stored item.
            MaterialEntity material = QuantityFactory.GetInstance(DefineEnum.QuantityType.MATERIAL, project) as MaterialEntity;
            material.Name = resMaterial.Name;
            material.Code = resMaterial.Code;
            material.Amount = resMaterial.Amount;
            material.Unit = resMaterial.Unit;
            material.Formula = resMaterial.Formula;
            material.Specification = resMaterial.Specification;
            // The stored price and remark are the starting values. The refresh below can replace
            // them.
            material.MatMarketPrice = resMaterial.MarketPrice;
            material.Remark = resMaterial.PriceName;
            // The price refresh here follows the same rules as for equipment: it needs the setting
            // on and a Setup project, the last matching entry with a nonzero price wins, and a
            // zero price keeps the stored value.
            if (SystemPathConfig.IsReplaceCombinationMeterialPrice && project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
            {
                // Library entries are looked up by the material code restored just above.
                List<ResMaterialEntity> tempList = ucResoure.GetMaterialEntityByCode(material.Code);
                if (tempList != null)
                {
                    foreach (ResMaterialEntity resTempMaterial in tempList)
                    {
                        // This calls the MaterialEntity overload of Check, which compares name,
                        // code, specification and unit. All four must equal the library entry
                        // exactly.
                        if (Check(material, resTempMaterial))
                        {
                            List<string> IDList = GetCurrentPriceIDList(project, ucResoure);
                            decimal price = resTempMaterial.GetMaterialPricebyID(IDList);
                            if (price != 0)
                            {
                                // Example: a stored price of 50 and one exact match priced 55 in
                                // the selected libraries give 55, and that library's price name
                                // becomes the remark.
                                material.MatMarketPrice = price;
                                material.Remark = resTempMaterial.GetPriceNameByID(IDList);
                            }
                        }
                    }
                }
            }
            // TotalMarketPrice comes from the stored item whether or not the unit price was
            // refreshed above.
            material.TotalMarketPrice = resMaterial.TotalMarketPrice;
            material.IsTranPort = resMaterial.IsTranPort;
            material.Weight = resMaterial.Weight;
            material.UllageRate = resMaterial.UllageRate;
            // Provider is tested with Contains here, while the stored-equipment converter requires
            // exactly "甲供".
            material.Provider = resMaterial.Provider.Contains("甲供") ? "甲供" : "乙供";
            material.TransportType = resMaterial.TransportType;
            material.PackRate = resMaterial.PackRate;
            material.IsTax = resMaterial.TaxType ? "" : "不计税";
            material.IsCalculateCustodyFee = resMaterial.IsCalculateCustodyFee;
            material.HasParentAmount = resMaterial.UseParentAmount;
            material.IsDivideUnit = resMaterial.DevUnit;
            material.CatalogName = resMaterial.BelongCatalog;
            material.PictureID = resMaterial.PictureID;
            material.Tenderlevel = resMaterial.Tenderlevel;
            // The transport-type loss rate is only a fallback. It is applied when the stored rate
            // is exactly 0, and only for the "架空" and "电缆" special types. Any nonzero rate from
            // the library is kept.
            if (specialType == "架空" && resMaterial.TransportType != "" && material.UllageRate == 0)
            {
                material.UllageRate = project.TransportTypeList["架空"][resMaterial.TransportType].UllageRate;
            }
            else if (specialType == "电缆" && resMaterial.TransportType != "" && material.UllageRate == 0)
            {
                material.UllageRate = project.TransportTypeList["电缆"][resMaterial.TransportType].UllageRate;
            }
            return material;
        }

        /// <summary>
        /// 转换定额中的材料
        /// </summary>
        /// <param name="resLSM"></param>
        /// <returns></returns>
        public static MaterialEntity ChangeRationMatetial(ResRationLsm resLSM, ProjectEntity project)
        {
            // Turns an unpriced ration LSM row into a project material. Provider, specification,
            // catalog and loss rate are not set here.
            MaterialEntity material = QuantityFactory.GetInstance(DefineEnum.QuantityType.MATERIAL, project) as MaterialEntity;
            material.Name = resLSM.Name;
            material.Code = resLSM.Code;
            material.Unit = resLSM.Unit;
            // The waste count serves both as the formula text and as the amount. For example, a
            // count of 2.5 gives Formula "2.5" and Amount 2.5.
            material.Formula = resLSM.WasteCount.ToString();
            material.Amount = resLSM.WasteCount;
            // The row's single price becomes the material's market price.
            material.MatMarketPrice = resLSM.Singleprice;
            // Only a ComputeType of "不计税" maps to the untaxed marker. Every other compute type
            // leaves IsTax empty.
            material.IsTax = resLSM.ComputeType == "不计税" ? "不计税" : "";
            // The flags come from the project whenever one is given. Nothing on the row affects
            // them.
            if (project != null)
            {
                material.HasParentAmount = project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
                material.IsDivideUnit = project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;
            }
            return material;
        }

        /// <summary>
        /// 转换工料机关系里的材料
        /// </summary>
        /// <param name="rationMaterial"></param>
        /// <returns></returns>
        public static MaterialEntity ChangeRationMatetial(RelationMaterial rationMaterial, ProjectEntity project)
        {
            // This overload handles relation materials inside rations and mixtures. It sets no
            // amount, catalog or loss rate, and its flags follow the project rather than the
            // relation.
            MaterialEntity material = QuantityFactory.GetInstance(DefineEnum.QuantityType.MATERIAL, project) as MaterialEntity;
            material.Name = rationMaterial.Name;
            material.Code = rationMaterial.Code;
            material.Unit = rationMaterial.Unit;
            material.MatMarketPrice = rationMaterial.MatMarketPrice;
            // Materials built from relation LSMs are always marked "不计税", whatever the relation
            // says.
            material.IsTax = "不计税";
            material.MaterialType = rationMaterial.SolnoNiaMaterialType;
            // The relation formula is kept as text. No Amount is computed from it here.
            material.Formula = rationMaterial.Formula;
            material.Weight = rationMaterial.Weight;
            material.TransportType = rationMaterial.TransportType;
            // Any cost type containing "甲供" gives "甲供", and every other value gives "乙供".
            material.Provider = rationMaterial.CostType.Contains("甲供") ? "甲供" : "乙供";
            material.Specification = rationMaterial.ItemSpec;
            if (project != null)
            {
                material.HasParentAmount = project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
                material.IsDivideUnit = project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;
            }
            return material;
        }

        /// <summary>
        /// 转换材料为配合比
        /// </summary>
        /// <param name="resLSM"></param>
        /// <returns></returns>
        public static MixtureRatioEntity ChangeMixtureRatio(ResLSMEntity resLSM, ProjectEntity project)
        {
            // Builds a mixture from a library LSM entry. When ChangeRation calls this, it
            // afterwards replaces the formula set here with the row's waste count.
            MixtureRatioEntity mixRatio = QuantityFactory.GetInstance(DefineEnum.QuantityType.MIXTURERATIO, project) as MixtureRatioEntity;
            mixRatio.Name = resLSM.Name;
            mixRatio.Code = resLSM.Code;
            mixRatio.Unit = resLSM.Unit;
            // The machine count becomes the formula text. Each auxiliary material is converted
            // with its own count as its formula.
            mixRatio.Formula = resLSM.LsmMachineCount.ToString();
            mixRatio.IsTax = "";
            mixRatio.Specification = resLSM.SpecType;
            if (project != null)
            {
                mixRatio.HasParentAmount = project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
                mixRatio.IsDivideUnit = project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;
            }
            // Each auxiliary material is converted by the ResLSMEntity overload of ChangeMaterial
            // and linked to the mixture through Parent.
            foreach (ResLSMEntity resMaterial in resLSM.LsmAssistMaterialList)
            {
                MaterialEntity material = ChangeMaterial(resMaterial, project);
                mixRatio.Children.Add(material);
                material.Parent = mixRatio;
            }
            return mixRatio;

        }

        /// <summary>
        /// 转换配合比的附加材料
        /// </summary>
        /// <param name="resMaterial"></param>
        /// <returns></returns>
        public static MaterialEntity ChangeMaterial(ResLSMEntity resMaterial, ProjectEntity project)
        {
            // Converts an auxiliary material of a mixture. Its formula is the machine count as
            // text, and no amount is set.
            MaterialEntity material = QuantityFactory.GetInstance(DefineEnum.QuantityType.MATERIAL, project) as MaterialEntity;
            material.Name = resMaterial.Name;
            material.Code = resMaterial.Code;
            material.Unit = resMaterial.Unit;
            material.Formula = resMaterial.LsmMachineCount.ToString();
            // The single price becomes the market price. IsTax is set to empty rather than "不计税".
            material.MatMarketPrice = resMaterial.Singleprice;
            material.IsTax = "";
            material.Specification = resMaterial.SpecType;
            // Auxiliary materials of a mixture always use the "乙供" provider.
            material.Provider = "乙供";
            if (project != null)
            {
                material.HasParentAmount = project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
                material.IsDivideUnit = project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;
            }

            return material;
        }

        /// <summary>
        /// 转换工料机中的清单
        /// </summary>
        /// <param name="resBill"></param>
        /// <returns></returns>
        public static BillEntity ChangeBill(RationLibManager manger, ResBillEntity resBill, ProjectEntity project, string resRationPath, UserControlResourceManager ucResource)
        {
            // Builds a fresh project bill from a bill-library entry. It converts each used ration
            // under each work content, taking the ration from the ration library.
            BillEntity bill = QuantityFactory.GetInstance(DefineEnum.QuantityType.BILL, project) as BillEntity;
            bill.Name = resBill.Name;
            bill.Code = resBill.Code;
            bill.Unit = resBill.Unit;
            bill.GuideRule = resBill.BillGuideRule;
            // A fresh bill starts with formula "1" and the project's flags, so project must not be
            // null.
            bill.Formula = "1";
            bill.HasParentAmount = project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
            bill.IsDivideUnit = project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;
            foreach (ResBillWorkContentEntity workContent in resBill.BillWorkContentList)
            {
                // Each work content is added before its rations are scanned. The rations
                // themselves end up directly under the bill, not under the work content.
                bill.WorkContentList.Add(ChangeWorkContent(workContent));
                foreach (ResBillRationEntity resBillRation in workContent.BillRationList)
                {
                    // Only bill rations marked IsUse are converted.
                    if (resBillRation.IsUse)
                    {
                        // The lookup goes through the RationLibManager passed in, not through
                        // ucResource.
                        ResRationEntity resRation = manger.GetRationEntity(resBillRation.Code);
                        // A single missing ration code aborts the whole bill. The user is told,
                        // and null is returned instead of a partial bill.
                        if (resRation == null)
                        {
                            PopMessage.PopupMessage("未能找到定额编号为" + resBillRation.Code + "的定额！");
                            return null;
                        }
                        
                        // ChangeRation gives each ration rates of 1 and formula "1". When it
                        // reaches this line, the project is not null, because it was already read
                        // for the bill's flags.
                        RationEntity ration = ChangeRation(resRation, project, ucResource);
                        ration.Parent = bill;
                        bill.Children.Add(ration);
                    }
                }
            }
            // Characteristics are added after all rations, one project item per library item.
            foreach (ResBillCharacterItemEntity resBillCharacter in resBill.BillCharacterItemList)
            {
                bill.CharacterItemList.Add(ChangeCharacterItem(resBillCharacter));
            }
            return bill;
        }

        /// <summary>
        /// 转换关系库中的清单
        /// </summary>
        /// <param name="resBill"></param>
        /// <returns></returns>
        private static BillEntity ChangeBill(ResStandardDesignBillEntity resBill, ProjectEntity project, UserControlResourceManager ucResource, string specialType)
        {
            // Restores a bill from a standard design with its stored formula, amount, catalog,
            // flags and guide rule, then restores its chosen children.
            BillEntity bill = QuantityFactory.GetInstance(DefineEnum.QuantityType.BILL, project) as BillEntity;
            bill.Name = resBill.Name;
            bill.Code = resBill.Code;
            bill.Unit = resBill.Unit;
            bill.Amount = resBill.Amount;
            bill.Formula = resBill.Formula;
            bill.CatalogName = resBill.BelongCatalog;
            bill.HasParentAmount = resBill.UseParentAmount;
            bill.GuideRule = resBill.CalcRule;
            bill.IsDivideUnit = resBill.DevUnit;
            foreach (ResBillWorkContentEntity workContent in resBill.BillWorkContentList)
            {
                bill.WorkContentList.Add(ChangeWorkContent(workContent));
            }
            foreach (ResBillCharacterItemEntity characterItem in resBill.BillCharacterItemList)
            {
                bill.CharacterItemList.Add(ChangeCharacterItem(characterItem));
            }
            // Each earthwork entry becomes a new project object through ChangeEarthWork.
            foreach (ResEarthWorkQuantityEntity earthwork in resBill.EarthWorkList)
            {
                EarthWorkEntity rationEarthWork = ChangeEarthWork(earthwork);
                bill.EarthWorkList.Add(rationEarthWork);
            }
            foreach (ResQuantityBaseEntity resQuantity in resBill.Children)
            {
                // Items not chosen in the library (IsChoice false) are left out of the project
                // bill.
                if (resQuantity.IsChoice == false)
                {
                    continue;
                }
                // Each listed case ends with continue. Nested bills and any other type match no
                // case and are dropped.
                switch (resQuantity.GetQuantityType())
                {
                    case DefineEnum.QuantityType.RATION:
                        // The special type reaches rations, materials and mixtures. Equipment and
                        // single fees do not get it, because their converters take no such
                        // argument.
                        RationEntity ration = ChangeBillRation((resQuantity as ResRationQuantityEntity), project, ucResource,specialType);
                        bill.Children.Add(ration);
                        ration.Parent = bill;
                        continue;
                    case DefineEnum.QuantityType.MATERIAL:
                        MaterialEntity material = ChangeBillMaterial((resQuantity as ResMaterialQuantityEntity), project, specialType, ucResource);
                        bill.Children.Add(material);
                        material.Parent = bill;
                        continue;
                    case DefineEnum.QuantityType.EQUIPMENT:
                        EquipmentEntity equipment = ChangeEquipment(resQuantity as ResEquipmentQuantityEntity, project, ucResource);
                        bill.Children.Add(equipment);
                        equipment.Parent = bill;
                        continue;
                    case DefineEnum.QuantityType.MIXTURERATIO:
                        MixtureRatioEntity mixRatio = ChangeMixtureRatio(resQuantity as ResMixtureQuantityEntity,project,specialType,ucResource);
                        bill.Children.Add(mixRatio);
                        mixRatio.Parent = bill;
                        continue;
                    case DefineEnum.QuantityType.SINGLEFEE:
                        // ChangeStandardSingle keeps the stored formula, amount and OrderID of the
                        // single fee.
                        SingleFeeEntity singlefee = ChangeStandardSingle(resQuantity as ResSingleFeeQuantityEntity, project);
                        // Single-fee items go through AddChild, while the other kinds use
                        // Children.Add and then set Parent.
                        bill.AddChild(singlefee);
                        continue;
                }
            }
            return bill;
        }

        /// <summary>
        /// 转换资源[工料机企业定额]心中的组合件
        /// </summary>
        /// <param name="resCombination"></param>
        /// <returns></returns>
        public static CombinationEntity ChangeCombination(ResStandardDesignEntity resCombination, ProjectEntity project,Dictionary<string, QuantityBaseEntity> dic, UserControlResourceManager ucResoure)
        {
            // Restores a combination from a standard design. Header fields come from the library,
            // formula and flags from the project, and each chosen top-level item becomes one
            // project item.
            CombinationEntity combination = QuantityFactory.GetInstance(DefineEnum.QuantityType.COMBINATION, project) as CombinationEntity;
            //招标控制价转换中会产生
            combination.OrderID = resCombination.OrderID == null ? "" : resCombination.OrderID;
            // The OrderID is copied first because both the tender-bill flag and the code override
            // below depend on it. A null OrderID is normalised to "" so that IsNotBlank can be
            // called on it.
            if (combination.MainProjectContent !=null && combination.OrderID.IsNotBlank())
            {
                // This is set only when the factory gave the combination a MainProjectContent.
                combination.MainProjectContent.IsTenderBill = true;
            }
            // The code is taken from the library first and may be replaced a few lines below.
            combination.Code = resCombination.Code;
            combination.Name = resCombination.Name;
            if (combination.OrderID.IsNotBlank())
            {
                // A non-blank OrderID replaces the library code with a fixed label, so any
                // combination with an OrderID never keeps resCombination.Code.
                combination.Code = "投标清单部分";
            }
            combination.Unit = resCombination.Unit;
            // Formula "1" and the project flags match what ChangeRelationCombination gives a
            // combination, so both entry paths start the same way.
            combination.Formula = "1";
            combination.HasParentAmount = project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
            combination.IsDivideUnit = project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;
            combination.Expanded = false;
            // StorageGuid becomes CombinationID, the same link that ChangeRelationCombination
            // sets.
            combination.CombinationID = resCombination.StorageGuid;
            combination.ProfessinalType = resCombination.ProfessinalType;
            combination.Remark = resCombination.Remark;
            // Earthwork entries are converted into new project objects. Unlike
            // ChangeRelationCombination, they are not cloned.
            foreach (ResEarthWorkQuantityEntity resEarthwork in resCombination.EarthWorkList)
            {
                EarthWorkEntity earthwork = DataConvert.ChangeEarthWork(resEarthwork);
                combination.EarthWorkList.Add(earthwork);
            }
            // Only the top-level items under QuantityRoot are converted here. Nested items are
            // converted by the bill, ration and mixture converters.
            foreach (ResQuantityBaseEntity quantity in resCombination.QuantityRoot.Children)
            {
                // An unchosen item is skipped together with its whole subtree.
                if (quantity.IsChoice == false)
                {
                    continue;
                }
                // Each case links the item by CombinationParent and collapses it. Types that are
                // not listed fall out of the switch and are dropped.
                switch (quantity.GetQuantityType())
                {
                    case DefineEnum.QuantityType.RATION:
                        // Items directly under a combination use an empty special type, so no
                        // transport-based loss rate is filled in for them.
                        RationEntity ration = ChangeBillRation((quantity as ResRationQuantityEntity), project, ucResoure, "");
                        combination.Children.Add(ration);
                        ration.CombinationParent = combination;
                        ration.Expanded = false;
                        continue;
                    case DefineEnum.QuantityType.MATERIAL:
                        MaterialEntity material = ChangeBillMaterial(quantity as ResMaterialQuantityEntity, project, "", ucResoure);
                        combination.Children.Add(material);
                        material.CombinationParent = combination;
                        material.Expanded = false;
                        continue;
                    case DefineEnum.QuantityType.EQUIPMENT:
                        EquipmentEntity equipment = ChangeEquipment(quantity as ResEquipmentQuantityEntity, project, ucResoure);
                        combination.Children.Add(equipment);
                        equipment.CombinationParent = combination;
                        equipment.Expanded = false;
                        continue;
                    case DefineEnum.QuantityType.BILL:
                        // Bills also get an empty special type, and they pass it on to their
                        // rations, materials and mixtures.
                        BillEntity bill = ChangeBill(quantity as ResStandardDesignBillEntity, project, ucResoure, "");
                        combination.Children.Add(bill);
                        bill.CombinationParent = combination;
                        bill.Expanded = false;
                        continue;
                    case DefineEnum.QuantityType.MIXTURERATIO:
                        MixtureRatioEntity mixRatio = ChangeMixtureRatio(quantity as ResMixtureQuantityEntity, project, "", ucResoure);
                        combination.Children.Add(mixRatio);
                        mixRatio.CombinationParent = combination;
                        mixRatio.Expanded = false;
                        continue;
                    case DefineEnum.QuantityType.SINGLEFEE:
                        SingleFeeEntity singlefee = ChangeStandardSingle(quantity as ResSingleFeeQuantityEntity, project);
                        combination.Children.Add(singlefee);
                        singlefee.CombinationParent = combination;
                        singlefee.Expanded = false;
                        continue;
                }
            }
            return combination;
        }

        /// <summary>
        /// 转换组合件土石方
        /// </summary>
        /// <param name="resEarthWork"></param>
        /// <returns></returns>
        private static EarthWorkEntity ChangeEarthWork(ResEarthWorkQuantityEntity resEarthWork)
        {
            if (resEarthWork == null) return null;
            // This is the reverse of CoverEarthWorkQuantity: the same fields are copied and the
            // lists are rebuilt as project-model objects.
            EarthWorkEntity earthwork = new EarthWorkEntity();
            earthwork.Amount = resEarthWork.Amount;
            earthwork.Formula = resEarthWork.Formula;
            earthwork.HoleDepth = resEarthWork.HoleDepth;
            earthwork.Holetype = resEarthWork.Holetype;
            earthwork.Name = resEarthWork.Name;
            earthwork.Picture = resEarthWork.Picture;
            earthwork.IsBridle = resEarthWork.IsBridle;
            // Hole variables, tunnel node names and soil percentages are rebuilt in their original
            // order.
            foreach (Model.ResourceModel.HoleVariable resHode in resEarthWork.HoleVariableList)
            {
                Model.ProjectModel.HoleVariable hode = ChangeHoleVariable(resHode);
                earthwork.HoleVariableList.Add(hode);
            }
            foreach (string resTunnel in resEarthWork.TunnelOptionalNodeList)
            {
                earthwork.TunnelOptionalNodeList.Add(resTunnel);
            }
            foreach (Model.ResourceModel.SoilPercent percent in resEarthWork.SoilPercentList)
            {
                Model.ProjectModel.SoilPercent soilpercent = ChangeSoilPercent(percent);
                earthwork.SoilPercentList.Add(soilpercent);
            }
            return earthwork;
        }

        /// <summary>
        /// 转换土石方土壤比例
        /// </summary>
        /// <param name="resPercent"></param>
        /// <returns></returns>
        private static Model.ProjectModel.SoilPercent ChangeSoilPercent(Model.ResourceModel.SoilPercent resPercent)
        {
            if (resPercent == null) return null;
            return new Model.ProjectModel.SoilPercent { Name = resPercent.Name, Percent = resPercent.Percent, SingleEarthDepth = resPercent.SingleEarthDepth };
        }

        /// <summary>
        /// 转换土石方孔变量
        /// </summary>
        /// <param name="resHode1"></param>
        /// <returns></returns>
        private static Model.ProjectModel.HoleVariable ChangeHoleVariable(Model.ResourceModel.HoleVariable resHode1)
        {
            if (resHode1 == null) return null;
            return new Model.ProjectModel.HoleVariable { Code = resHode1.Code, Name = resHode1.Name, Value = resHode1.Value };
        }

        /// <summary>
        /// 转换清单工作内容
        /// </summary>
        /// <param name="resBillWorkContentEntity"></param>
        /// <returns></returns>
        public static BillWorkContentEntity ChangeWorkContent(ResBillWorkContentEntity resBillWorkContentEntity)
        {
            // Only the name is copied. The input is dereferenced directly, so it must not be null.
            return new BillWorkContentEntity { Name = resBillWorkContentEntity.Name };
        }

        /// <summary>
        /// 转换清单特征
        /// </summary>
        /// <param name="resBillCharacterItemEntity"></param>
        /// <returns></returns>
        public static BillCharacterItemEntity ChangeCharacterItem(ResBillCharacterItemEntity resBillCharacterItemEntity)
        {
            // The characteristic name and value are copied. The input must not be null.
            return new BillCharacterItemEntity { CharacterName = resBillCharacterItemEntity.CharacterName, CharacterValue = resBillCharacterItemEntity.CharacterValue };
        }

        /// <summary>
        /// 转换[通过设备安装费占位表，一次性录入多个单价]组价项
        /// </summary>
        /// <param name="resSingleFee"></param>
        /// <returns></returns>
        public static SingleFeeEntity ChangeSingle(ResSingleFeeEntity resSingleFee, ProjectEntity project)
        {
            // Builds a single fee from a placeholder-table entry with price, remark and the
            // project's flags. project must not be null.
            SingleFeeEntity single = QuantityFactory.GetInstance(DefineEnum.QuantityType.SINGLEFEE, project) as SingleFeeEntity;
            single.Name = resSingleFee.Name;
            single.Code = resSingleFee.Code;
            single.Unit = resSingleFee.Unit;
            // The library entry's Singleprice becomes the fee's unit price.
            single.SingleFee = resSingleFee.Singleprice;
            single.Remark = resSingleFee.Remark;
            single.Formula = "1";
            // A single fee entered from the placeholder table starts with formula "1" and amount
            // 1, so its total equals the unit price.
            single.Amount = 1;
            single.HasParentAmount = project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
            single.IsDivideUnit = project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;
            return single;
        }

        /// <summary>
        /// 转换关系库[标准设计]中的组价定额
        /// </summary>
        /// <param name="resSingle"></param>
        /// <returns></returns>
        public static SingleFeeEntity ChangeStandardSingle(ResSingleFeeQuantityEntity resSingleFee, ProjectEntity project)
        {
            // OrderID, amount, formula, catalog and flags all come from the stored item, so
            // project settings are not applied.
            SingleFeeEntity single = QuantityFactory.GetInstance(DefineEnum.QuantityType.SINGLEFEE, project) as SingleFeeEntity;
            single.OrderID = resSingleFee.OrderID;
            single.Name = resSingleFee.Name;
            single.Code = resSingleFee.Code;
            single.Unit = resSingleFee.Unit;
            single.SingleFee = resSingleFee.MarketPrice;
            single.Formula = resSingleFee.Formula;
            single.Amount = resSingleFee.Amount;
            single.HasParentAmount = resSingleFee.UseParentAmount;
            single.CatalogName = resSingleFee.BelongCatalog;
            single.IsDivideUnit = resSingleFee.DevUnit;
            single.Remark = resSingleFee.Remark;
            // Each stored characteristic becomes a project characteristic item, in order.
            foreach (ResBillCharacterItemEntity resBillCharacter in resSingleFee.BillCharacterItemList)
            {
                single.CharacterItemList.Add(ChangeCharacterItem(resBillCharacter));
            }
            return single;
        }

        /// <summary>
        /// 给定一个选定的工料机列表
        /// 这里需要转成项目对象
        /// </summary>
        /// <param name="materialList"></param>
        /// <param name="project"></param>
        /// <returns></returns>
        public static List<QuantityBaseEntity> ChangeMaterialList(List<ResMaterialEntity> materialList, ProjectEntity project, string specialType = "")
        {
            // A null list gives null, and an empty list gives an empty list.
            if (null == materialList) return null;
            List<QuantityBaseEntity> quantityList = new List<QuantityBaseEntity>();
            foreach (ResMaterialEntity resMaterial in materialList)
            {
                // quantity stays null only if the chosen converter returns null, and a null is not
                // added to the list.
                QuantityBaseEntity quantity = null;
                // Only material and equipment library types are accepted. Any other type shows a
                // message and is skipped, and the remaining items are still converted.
                switch (resMaterial.MaterialType)
                {
                    case DefineEnum.QuantityType.MATERIAL:
                        // Materials get specialType for the loss-rate fallback. The equipment
                        // converter does not take one.
                        quantity = ChangeMaterial(resMaterial, project, specialType);
                        break;
                    case DefineEnum.QuantityType.EQUIPMENT:
                        quantity = ChangeEquipment(resMaterial, project);
                        break;
                    default:
                        // The message appears once for each unrecognised item, so a list with
                        // three such items shows it three times.
                        PopMessage.PopupMessage("无法识别的类型,不允许录入");
                        continue;
                }
                if (quantity != null)
                {
                    quantityList.Add(quantity);
                }
            }
            return quantityList;
        }

        /// <summary>
        /// 检查选中的主材是否符合价格库中的主材
        /// </summary>
        /// <param name="material"></param>
        /// <param name="resMaterial"></param>
        /// <returns></returns>
        private static bool Check(MaterialEntity material, ResMaterialEntity resMaterial)
        {
            // A match requires all four fields to be equal, including specification and unit. A
            // material listed with a different unit is never matched.
            return material.Name == resMaterial.MaterialName && material.Code == resMaterial.MaterialCode && material.Specification == resMaterial.ItemSpec && material.Unit == resMaterial.Unit;
        }
        /// <summary>
        /// 检查选中的设备是否符合价格库中的设备
        /// </summary>
        /// <param name="equipment"></param>
        /// <param name="resEquipment"></param>
        /// <returns></returns>
        private static bool Check(EquipmentEntity equipment, ResMaterialEntity resEquipment)
        {
            // This is the same four-field rule as the material overload, checked against the same
            // library type: equipment prices are looked up in the material library.
            return equipment.Name == resEquipment.MaterialName && equipment.Code == resEquipment.MaterialCode && equipment.Specification == resEquipment.ItemSpec && equipment.Unit == resEquipment.Unit;
        }
    }
}
