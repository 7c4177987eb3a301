/*
 * Converts library records into quantity entities for a standard design, mapping each source type
 * field by field onto a matching quantity type. BillToQuantity copies a bill's header, work
 * contents and characteristic items, and converts each used norm through a RationQuery built on
 * the given library path. Norm conversion copies fees and append rates, then TransformRationLsm
 * splits the norm's resource items into child quantities and a merged LSM list. With stepping on,
 * a value from the user adds a related norm's items scaled by a whole multiple. Success is
 * reported through ref bool flags or bool returns.
 */
using Base.BaseData;
using Base.BaseSetting;
using Model.ResourceModel;
using UI.Project.CommonForm;

namespace UI.Resource.StandardDesignLib
{
    /// <summary>
    /// Every member is static, so calls share no state beyond the RationQuery passed in.
    /// </summary>
    public class TransformQuantity
    {
        /// <summary>
        /// 清单主体信息转换工料机定额信息
        /// </summary>
        /// <param name="billEntity">清单实体</param>
        /// <param name="IsSuccess">是否成功</param>
        /// <returns>一个标准工料机实体</returns>
        public static ResStandardDesignBillEntity BillToQuantity(ResBillEntity billEntity, ref bool IsSuccess,string rationLibPath)
        {
            // IsSuccess starts false so every early return leaves it false; it becomes true only
            // after all used norms convert.
            IsSuccess = false;
            if (billEntity == null)
            {
                return null;
            }
            // A null path is reported to the user in a popup before returning null, while a null
            // bill, checked first, returns silently.
            if (rationLibPath == null)
            {
                PopMessage.PopupMessage("清单相应的定额库不存在");
                return null;
            }
             // One query over the norm library serves every norm lookup for this bill.
             RationQuery raionQuery = new RationQuery(rationLibPath);
           
            ResStandardDesignBillEntity newBillQuantity = new ResStandardDesignBillEntity();
            newBillQuantity.Code = billEntity.Code;
            newBillQuantity.Unit = billEntity.Unit;
            newBillQuantity.Name = billEntity.Name;
            newBillQuantity.CalcRule = billEntity.BillGuideRule;
            ResRationEntity  rationEntity;//清单关联的定额实体
            ResRationQuantityEntity newRationQuantity;
            // Work contents are cloned rather than shared, while their norms are flattened into
            // direct children of the new bill entity in work-content order.
            foreach (ResBillWorkContentEntity wordContent in billEntity.BillWorkContentList)
            {
                newBillQuantity.BillWorkContentList.Add(wordContent.Clone() as ResBillWorkContentEntity);
                foreach (var ration in wordContent.BillRationList)
                {
                  
                    // Norms with IsUse false are neither converted nor added.
                    if (ration.IsUse)
                    {
                       rationEntity=raionQuery.GetRationEntity(ration.Code);
                        // NeedStep is false, so no step dialog opens while a whole bill converts;
                        // a code missing from the library yields a null entity, which makes
                        // IsSuccess false.
                        newRationQuantity = RationEntityToQuantity(rationEntity, ref IsSuccess,raionQuery,false);
                        // The first norm that fails aborts the whole bill with null, dropping
                        // everything built so far.
                        if (!IsSuccess)
                        {
                            return null;
                        }
                        newBillQuantity.AddChild(newRationQuantity);
                    }
                }
            }
            // Characteristic items are cloned after all norms have been added.
            foreach (ResBillCharacterItemEntity itemCharacter in billEntity.BillCharacterItemList)
            {
                newBillQuantity.BillCharacterItemList.Add(itemCharacter.Clone() as ResBillCharacterItemEntity);
            }
            IsSuccess = true;
            return newBillQuantity;
        }

        /// <summary>
        /// 辅助材料转换工料机定额信息
        /// </summary>
        /// <param name="lsm">辅助材料实体</param>
        /// <param name="IsSuccess">是否成功</param>
        /// <returns>一个标准工料机实体</returns>
        public static ResRationLsmQuantityEntity LsmToQuantity(ResLSMEntity lsm, ref bool IsSuccess)
        {
            // The machine count is carried over as WasteCount and the result is always marked as
            // computed.
            IsSuccess = false;
            if (lsm == null)
            {
                return null;
            }
            ResRationLsmQuantityEntity lsmQuantity = new ResRationLsmQuantityEntity();
            lsmQuantity.LsmType = lsm.LsmType;
            lsmQuantity.Code = lsm.Code;
            lsmQuantity.Name = lsm.Name;
            lsmQuantity.Unit = lsm.Unit;
            lsmQuantity.Singleprice = lsm.Singleprice;
            lsmQuantity.WasteCount = lsm.LsmMachineCount;
            lsmQuantity.IsCompute = true;
            IsSuccess = true;
            return lsmQuantity;
        }
        /// <summary>
        /// 定额实体转工料机
        /// </summary>
        public static ResRationQuantityEntity RationEntityToQuantity(ResRationEntity rationEntity, ref bool IsSuccess, 
            RationQuery raionQuery, bool NeedStep= true)
        {
            // A new entity is returned even when conversion fails, so callers must test IsSuccess
            // rather than null.
            ResRationQuantityEntity newRationQuantity = new ResRationQuantityEntity();
            IsSuccess = RationEntityToQuantity(rationEntity,ref newRationQuantity,raionQuery,NeedStep);
            return newRationQuantity;
        }

        /// <summary>
        /// 定额实体转换工料机 
        /// </summary>
        private static bool RationEntityToQuantity(ResRationEntity rationEntity, ref ResRationQuantityEntity rationQuantity, 
            RationQuery raionQuery, bool NeedStep)
        {
            // A null norm leaves the passed entity unfilled and reports failure.
            if (rationEntity == null)
            {
                return false;
            }
            // Code and RationCode start equal; Code may later gain a step suffix while RationCode
            // keeps the base norm code.
            rationQuantity.RationCode = rationEntity.Code;
            rationQuantity.Code = rationEntity.Code;
            rationQuantity.Name = rationEntity.Name;
            rationQuantity.Unit = rationEntity.Unit;
            rationQuantity.RationFee = rationEntity.Baseprice;
            rationQuantity.LaborFee = rationEntity.LaborFee;
            rationQuantity.StuffFee = rationEntity.StuffFee;
            rationQuantity.MachineFee = rationEntity.MachineFee;
            rationQuantity.IsAdd = rationEntity.IsAdd;
            foreach (ResRationAppendRate appendRate in rationEntity.RationAppendRate)
            {
                // Each append rate becomes a rate item that starts unused and carries the labour,
                // machine and material coefficients.
                RateItem newRateItem = new RateItem();
                newRateItem.IsUsed = false;
                newRateItem.LaborRate = appendRate.LabourModulus;
                newRateItem.MachineRate = appendRate.MachineModulus;
                newRateItem.Name = appendRate.Name;
                newRateItem.StuffRate = appendRate.MaterialModulus;
                rationQuantity.AppendRateItemList.Add(newRateItem);
            }
            //人材机库中的工料机信息
            TransformRationLsm(rationEntity, ref rationQuantity);
            // The step adjustment runs only when asked for and only for norms that define a step.
            if (NeedStep && rationEntity.RationStep != null)
            {
                FormRationStepSet frmRationStepSet = new FormRationStepSet(rationEntity.RationStep.Radix, rationEntity.Name);
                // Step is read once the modal dialog closes, whatever ShowDialog returned.
                frmRationStepSet.ShowDialog();

                // With Radix 10 and RationMultiplicat 5, entering 20 gives (20-10)/5 = 2, so
                // multiple is 2; entering 5 gives -1.
                decimal outCount = (frmRationStepSet.Step - rationEntity.RationStep.Radix)/ rationEntity.RationStep.RationMultiplicat;
                int multiple = (int)NumberExtend.RoundAs(outCount, 0);
                // A negative multiple is kept only when the step allows reduction; otherwise it
                // becomes 0.
                if (multiple < 0 && !rationEntity.RationStep.IsReduce)
                {
                    multiple = 0;
                }
                // A zero multiple leaves the base norm as it is and still reports success.
                if (multiple == 0)
                {
                    return true;
                }
                // A related norm missing from the library leaves the entry as the base norm, as
                // with zero steps.
                ResRationEntity relevanceRationEntity = raionQuery.GetRationEntity(rationEntity.RationStep.RalatRation);
                if (relevanceRationEntity == null)
                {
                    return true;
                }
                // For base code X and related norm R, multiple 2 gives "X + R*2" and multiple -1
                // gives "X + R*(-1)".
                rationQuantity.Code += " + " + rationEntity.RationStep.RalatRation + "*" + (multiple < 0 ? "(" + multiple + ")" : multiple.ToString());
                // The related norm's items merge into the same entity, each scaled by the
                // multiple.
                TransformRationLsm(relevanceRationEntity, ref rationQuantity, multiple);
            }
            return true;
        }
        /// <summary>
        /// 定额二级子项加料机的转换
        /// </summary>
        private static void TransformRationLsm(ResRationEntity rationEntity, ref ResRationQuantityEntity rationQuantity, int multiple = 1)
        {
            // Items are matched by Code against what the entity already holds, so calling this
            // again for a related norm merges quantities instead of duplicating entries.
            foreach (ResRationLsm lsm in rationEntity.RcjList)
            {
                // Items not marked IsCompute become child quantity entities; those marked
                // IsCompute go into LsmList.
                if (!lsm.IsCompute)//过滤不参与计算的材料
                {
                    #region 料语辅助材料
                    // Only mixture and material types yield a quantity; any other type gives null
                    // and the item is dropped.
                    ResQuantityBaseEntity quantity = GetQuantityByRationLsm(lsm);
                    if (quantity != null)
                    {
                        ResQuantityBaseEntity findQuantity = rationQuantity.Children.Find(
                            p => p.Code == quantity.Code);
                        if (findQuantity == null)
                        {
                            // On the base pass multiple is 1, so the formula stays the raw waste
                            // count.
                            if (multiple != 1)
                            {
                                // A negative multiple is bracketed, as the calculator rejects "*-1".
                                quantity.Formula += "*" + (multiple < 0 ? "(" + multiple + ")" : multiple.ToString());
                            }
                            rationQuantity.AddChild(quantity);
                        }
                        else
                        {
                            // An existing child's formula grows by the new term, so "1.5" with a
                            // related "0.5" at multiple 2 becomes "1.5+0.5*2".
                            findQuantity.Formula += "+"+ quantity.Formula+"*"+multiple;
                        }
                    }
                    #endregion
                }
                else
                {
                    #region 工料机明细信息

                    // LSM entries are keyed by Code.
                    ResRationLsmQuantityEntity findLsmEntity = rationQuantity.LsmList.Find(p => p.Code == lsm.Code);
                    if (findLsmEntity == null)
                    {
                        ResRationLsmQuantityEntity lsmQuantity = new ResRationLsmQuantityEntity();
                        lsmQuantity.Editable = lsm.Editable;
                        lsmQuantity.LsmType = lsm.LsmType;
                        lsmQuantity.Code = lsm.Code;
                        lsmQuantity.Name = lsm.Name;
                        lsmQuantity.Unit = lsm.Unit;
                        lsmQuantity.Singleprice = lsm.Singleprice;
                        // New entries take the waste count times the multiple, so a related norm's
                        // items arrive already scaled.
                        lsmQuantity.WasteCount = lsm.WasteCount * multiple;
                        lsmQuantity.ComputeType = lsm.ComputeType;
                        lsmQuantity.IsCompute = lsm.IsCompute;
                        rationQuantity.LsmList.Add(lsmQuantity);
                    }
                    else
                    {
                        // Base item A at 1.5 plus related A at 0.5 with multiple 2 gives 1.5 +
                        // 0.5*2 = 2.5.
                        findLsmEntity.WasteCount += lsm.WasteCount*multiple;
                    }
                    #endregion
                }
            }
        }
        /// <summary>
        /// 材料实体转工料机
        /// </summary>
        public static ResMaterialQuantityEntity MaterialEntityToQuantity(ResMaterialEntity materialEntity, ref bool IsSuccess)
        {
          // A new entity is returned even when conversion fails; IsSuccess tells the outcome.
          ResMaterialQuantityEntity  materialQuantityEntity= new ResMaterialQuantityEntity();
          IsSuccess = MaterialEntityToQuantity(materialEntity,ref materialQuantityEntity);
          return materialQuantityEntity;
        }
        
        /// <summary>
        /// 材料实体转换工料机         
        /// </summary>
        public static bool MaterialEntityToQuantity(ResMaterialEntity materialEntity, ref ResMaterialQuantityEntity materialQuantityEntity)
        {
            // A null material reports failure and leaves the passed entity unfilled.
            if (materialEntity == null)
            {
                return false;
            }
            // CostType feeds Provider, IsCaculateTax feeds TaxType and PackModulus feeds PackRate.
            materialQuantityEntity.Provider = materialEntity.CostType;
            materialQuantityEntity.PictureID= materialEntity.PictureID;
            materialQuantityEntity.Specification = materialEntity.ItemSpec;
            materialQuantityEntity.MarketPrice = materialEntity.SinglePrice;
            materialQuantityEntity.Name = materialEntity.MaterialName;
            materialQuantityEntity.Code = materialEntity.MaterialCode;
            materialQuantityEntity.Unit = materialEntity.Unit;
            materialQuantityEntity.Weight = materialEntity.Weight;
            materialQuantityEntity.TransportType = materialEntity.TransferType;
            materialQuantityEntity.TaxType = materialEntity.IsCaculateTax;
            materialQuantityEntity.PackRate = materialEntity.PackModulus;
          return true;
        }

        /// <summary>
        /// 根据定额辅材料获取工料机
        /// </summary>
        private static ResMaterialQuantityEntity GetQuantityByLsm(ResLSMEntity resLSM)
        {
            // A null input gives null, which the mixture callers still hand to AddChild.
            if (resLSM == null)
            {
                return null;
            }
            ResMaterialQuantityEntity materialQuantity = new ResMaterialQuantityEntity();
      
                // Every auxiliary material gets the same fixed provider string, an empty transport
                // type, no tax and a zero pack rate, and its formula comes from LsmMachineCount.
                materialQuantity.Provider = "乙供";
                materialQuantity.Specification = resLSM.SpecType;
                materialQuantity.MarketPrice = resLSM.Singleprice;
                materialQuantity.Name = resLSM.Name;
                materialQuantity.Code = resLSM.Code;
                materialQuantity.Unit = resLSM.Unit;
                materialQuantity.Formula = resLSM.LsmMachineCount.ToString();
                materialQuantity.TransportType = "";
                materialQuantity.TaxType = false;
                materialQuantity.PackRate = 0;
            
            return materialQuantity;
        }

        /// <summary>
        /// 定额辅助材料 获取工料机实体
        /// </summary>
        public static ResQuantityBaseEntity GetQuantityByRationLsm(ResRationLsm lsm)
        {
            if (lsm == null)
            {
                return null;
            }
            // A mixture takes its formula from the waste count and gains one material child for
            // each assist material.
            if (lsm.LsmType == DefineEnum.LsmType.MIXTURERATIO)
            {
                ResMixtureQuantityEntity MixtureQuantity = new ResMixtureQuantityEntity();
                MixtureQuantity.Name = lsm.Name;
                MixtureQuantity.Code = lsm.Code;
                MixtureQuantity.Unit = lsm.Unit;
                MixtureQuantity.Formula = lsm.WasteCount.ToString();
                foreach (ResLSMEntity resLsmAssist in lsm.LsmAssistMaterialList)
                {
                    ResMaterialQuantityEntity materialQuantity = GetQuantityByLsm(resLsmAssist);
                    MixtureQuantity.AddChild(materialQuantity);
                }
                return MixtureQuantity;
            }
            // A material item gets the same fixed defaults as an auxiliary material, but its
            // formula comes from WasteCount.
            if (lsm.LsmType == DefineEnum.LsmType.STURFF)
            {
                ResMaterialQuantityEntity materialQuantity = new ResMaterialQuantityEntity();
                materialQuantity.Provider = "乙供";
                materialQuantity.MarketPrice = lsm.Singleprice;
                materialQuantity.Name = lsm.Name;
                materialQuantity.Code = lsm.Code;
                materialQuantity.Unit = lsm.Unit;
                materialQuantity.Formula = lsm.WasteCount.ToString();
                materialQuantity.TransportType = "";
                materialQuantity.TaxType = false;
                materialQuantity.PackRate = 0;
                return materialQuantity;
            }
            // Any other LSM type has no quantity form here.
            return null;
        }
        
        /// <summary>
        /// 料机实体转工料机
        /// </summary>
        public static ResMixtureQuantityEntity MixtureEntityToQuantity(ResLSMEntity resLSM, ref bool IsSuccess)
        {
            // A new entity is returned even when conversion fails; IsSuccess tells the outcome.
            ResMixtureQuantityEntity materialQuantityEntity = new ResMixtureQuantityEntity();
            IsSuccess = MixtureEntityToQuantity(resLSM, ref materialQuantityEntity);
            return materialQuantityEntity;

        }

        /// <summary>
        /// 料机实体转换工料机         
        /// </summary>
        public static bool MixtureEntityToQuantity(ResLSMEntity resLSM, ref ResMixtureQuantityEntity mixtureQuantityEntity)
        {
            if (resLSM == null)
            {
                return false;
            }
            mixtureQuantityEntity.Specification = resLSM.SpecType;
            mixtureQuantityEntity.Name = resLSM.Name;
            mixtureQuantityEntity.Code = resLSM.Code;
            mixtureQuantityEntity.Unit = resLSM.Unit;
            // Unlike the norm path, which uses WasteCount, this formula comes from
            // LsmMachineCount.
            mixtureQuantityEntity.Formula = resLSM.LsmMachineCount.ToString();
            foreach (ResLSMEntity child in resLSM.LsmAssistMaterialList)
            {
                ResMaterialQuantityEntity materialQuantity = GetQuantityByLsm(child);
                mixtureQuantityEntity.AddChild(materialQuantity);
            }
            return true;
        }


        /// <summary>
        /// 单价费用实体转工料机
        /// </summary>
        public static ResSingleFeeQuantityEntity SingleFeeEntityToQuantity(ResSingleFeeEntity singleFeeEntity, ref bool IsSuccess)
        {
            // A new entity is returned on every call; IsSuccess tells the outcome.
            ResSingleFeeQuantityEntity singleFeeQuantity = new ResSingleFeeQuantityEntity();
            IsSuccess = SingleFeeEntityToQuantity(singleFeeEntity, ref singleFeeQuantity);
            return singleFeeQuantity;
        }

        /// <summary>
        /// 单价费用实体转工料机实体
        /// </summary>
        public static bool SingleFeeEntityToQuantity(ResSingleFeeEntity singleFeeEntity, ref ResSingleFeeQuantityEntity singleFeeQuantity)
        {
            // Only code, name, unit and price are copied, and the result is always true.
            singleFeeQuantity.Code = singleFeeEntity.Code;
            singleFeeQuantity.Name = singleFeeEntity.Name;
            singleFeeQuantity.Unit = singleFeeEntity.Unit;
            singleFeeQuantity.MarketPrice = singleFeeEntity.Singleprice;
            return true;
        }

        /// <summary>
        /// 设备实体转工料机
        /// </summary>
        public static ResEquipmentQuantityEntity EquipmentEntityToQuantity(ResMaterialEntity materialEntity, ref bool IsSuccess)
        {
            // A null material returns null before the flag is assigned, so IsSuccess keeps
            // whatever value the caller passed in.
            if (materialEntity == null)
            {
                return null;
            }
            ResEquipmentQuantityEntity equipmentQuantityEntity = new ResEquipmentQuantityEntity();
            IsSuccess = EquipmentEntityToQuantity(materialEntity, ref equipmentQuantityEntity);
            return equipmentQuantityEntity;
        }

        /// <summary>
        /// 设备实体转工料机实体
        /// </summary>
        public static bool EquipmentEntityToQuantity(ResMaterialEntity materialEntity, ref ResEquipmentQuantityEntity equipmentQuantityEntity)
        {
            if (materialEntity == null)
            {
                return false;
            }
            // The price goes to EquipmentMarketPrice, and no weight, transport, tax or pack fields
            // are set.
            equipmentQuantityEntity.Provider = materialEntity.CostType;
            equipmentQuantityEntity.PictureID = materialEntity.PictureID;
            equipmentQuantityEntity.Specification = materialEntity.ItemSpec;
            equipmentQuantityEntity.EquipmentMarketPrice = materialEntity.SinglePrice;
            equipmentQuantityEntity.Name = materialEntity.MaterialName;
            equipmentQuantityEntity.Code = materialEntity.MaterialCode;
            equipmentQuantityEntity.Unit = materialEntity.Unit;
            return true;
        }
    }
}
