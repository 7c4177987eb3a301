/*
 * Converts resource-library entities into the quantity entities of the typical-cost tree.
 * BillToQuantity copies a bill and, for each used ration under its work contents, looks the ration
 * up through a RationQuery built from the library path and converts it with
 * RationEntityToQuantity. That conversion copies fees and append rates, then TransformRationLsm
 * merges the ration's RcjList parts into child quantity nodes or into LsmList. When step handling
 * is on, a dialog asks for a step value and a related ration's parts are merged in, scaled by the
 * derived multiple. Most converters pair a public wrapper that reports success through a ref flag
 * with an overload that fills a given target.
 */
using Model.ResourceModel;
using Model.CommonModel;
using Base.BaseData;
using System.Windows.Forms;
using UI.Project.CommonForm;
using Base.BaseSetting;
namespace UI.Resource.TypicalCostLib
{
    /// <summary>
    /// All members are static and the class holds no fields, so each call works only on its
    /// arguments and the RationQuery it is given.
    /// </summary>
    public class TypicalTransformQuantity
    {
        /// <summary>
        /// IsSuccess stays false on every early return. A null bill returns null silently, while a
        /// null path also shows a message. If any used ration fails to convert, the partly built
        /// result is dropped and null is returned. Rations whose IsUse is not true are skipped.
        /// </summary>
        public static ResStandardDesignBillEntity BillToQuantity(ResBillEntity billEntity, ref bool IsSuccess, string rationLibPath)
        {
            IsSuccess = false;
            if (billEntity == null)
            {
                return null;
            }
            if (rationLibPath == null)
            {
                PopMessage.PopupMessage("清单相应的定额库不存在");
                return null;
            }
            // One query object serves every ration lookup for this bill, so the library at
            // rationLibPath is opened once per call.
            RationQuery raionQuery = new RationQuery(rationLibPath);
            ResStandardDesignBillEntity billQuantity = new ResStandardDesignBillEntity();
            billQuantity.Code = billEntity.Code;
            billQuantity.Unit = billEntity.Unit;
            billQuantity.Name = billEntity.Name;
            billQuantity.CalcRule = billEntity.BillGuideRule;//导入清单定额库的计算规则
            foreach (var billContent in billEntity.BillWorkContentList)   //清单转清单工作内容
            {
                billQuantity.BillWorkContentList.Add(billContent.Clone() as ResBillWorkContentEntity);
                foreach (var billRation in billContent.BillRationList)  //清单工作内容下定额添加为数量的孩子节点
                {
                    if (billRation.IsUse == true)
                    {
                        // A code not found here yields null, which makes the conversion below
                        // report failure and abort the whole bill.
                        ResRationEntity rationEntity = raionQuery.GetRationEntity(billRation.Code);
                        // Step handling is passed as false, so converting a bill never shows the
                        // step dialog.
                        ResRationQuantityEntity rationQuantity = RationEntityToQuantity(rationEntity, ref IsSuccess, raionQuery,false);
                        if (!IsSuccess)//添加子节点错误
                            return null;
                        billQuantity.AddChild(rationQuantity);
                    }
                }
            }
            foreach (var chraItem in billEntity.BillCharacterItemList)
            {
                billQuantity.BillCharacterItemList.Add(chraItem.Clone() as ResBillCharacterItemEntity);
            }
            // Success is set only after every used ration converted and all character items were
            // copied.
            IsSuccess = true;
            return billQuantity;
        }

        /// <summary>
        /// WasteCount is taken from LsmMachineCount, and IsCompute is set to true, the flag
        /// TransformRationLsm uses to keep a part in LsmList instead of making it a child node.
        /// </summary>
        public static ResRationLsmQuantityEntity LsmToQuantity(ResLSMEntity lsm, ref bool IsSuccess)
        {
            IsSuccess = false;
            if (lsm == null)
            {
                return null;
            }
            ResRationLsmQuantityEntity resquantity = new ResRationLsmQuantityEntity();
            resquantity.LsmType = lsm.LsmType;
            resquantity.Code = lsm.Code;
            resquantity.Name = lsm.Name;
            resquantity.Unit = lsm.Unit;
            resquantity.Singleprice = lsm.Singleprice;
            resquantity.WasteCount = lsm.LsmMachineCount;
            resquantity.IsCompute = true;
            IsSuccess = true;
            return resquantity;
        }


        /// <summary>
        /// Always returns a new quantity object, even when conversion fails, so callers must check
        /// IsSuccess rather than null. NeedStep defaults to true, which can open a modal dialog.
        /// </summary>
        public static ResRationQuantityEntity RationEntityToQuantity(ResRationEntity rationEntity, ref bool IsSuccess, RationQuery raionQuery,bool NeedStep=true)
        {
            ResRationQuantityEntity rationQuantity = new ResRationQuantityEntity();
            IsSuccess = RationEntityToQuantity(rationEntity, ref rationQuantity, raionQuery, NeedStep);
            return rationQuantity;
        }

        /// <summary>
        /// Returns false only for a null ration; every other path returns true, including a zero
        /// multiple or a related ration that is not found. The target passed by ref is filled in
        /// place.
        /// </summary>
        private static bool RationEntityToQuantity(ResRationEntity rationEntity, ref ResRationQuantityEntity rationQuantity, RationQuery raionQuery, bool NeedStep)
        {
            if (rationEntity == null)
            {
                return false;
            }
            rationQuantity.RationCode = rationEntity.Code;
            rationQuantity.Code = rationEntity.Code;
            rationQuantity.Name = rationEntity.Name;
            rationQuantity.Unit = rationEntity.Unit;
            rationQuantity.RationFee = rationEntity.Baseprice;
            rationQuantity.LaborFee = rationEntity.LaborFee;
            rationQuantity.StuffFee = rationEntity.StuffFee;
            rationQuantity.MachineFee = rationEntity.MachineFee;
            rationQuantity.IsAdd = rationEntity.IsAdd;
            // Each append rate becomes a RateItem with IsUsed false, mapping the labour, machine
            // and material moduli to LaborRate, MachineRate and StuffRate.
            foreach (var appRate in rationEntity.RationAppendRate)
            {
                RateItem rate = new RateItem();
                rate.IsUsed = false;
                rate.LaborRate = appRate.LabourModulus;
                rate.MachineRate = appRate.MachineModulus;
                rate.Name = appRate.Name;
                rate.StuffRate = appRate.MaterialModulus;
                rationQuantity.AppendRateItemList.Add(rate);
            }
            // Base parts are merged at multiple 1 before any step parts, so step parts with the
            // same code find them and extend their formulas or counts.
            TransformRationLsm(rationEntity, ref rationQuantity);  //转换定额人材机至定额数量单位的子节点
            if (NeedStep)
            {
                if (rationEntity.RationStep != null)
                {
                    // ShowDialog blocks until the form closes; its result is not checked, and Step
                    // is read afterwards.
                    FormTypicalRationStepSet typicalStepSet = new FormTypicalRationStepSet(rationEntity.RationStep.Radix, rationEntity.Name);
                    typicalStepSet.ShowDialog();
                    // Example: radix 10, multiplicat 5 and an entered step of 22 give (22-10)/5 =
                    // 2.4, which rounds to multi 2; an entered 3 gives -1.4, which rounds to -1.
                    decimal step = (typicalStepSet.Step - rationEntity.RationStep.Radix) / rationEntity.RationStep.RationMultiplicat;
                    int multi = (int)NumberExtend.RoundAs(step, 0);
                    // A negative multiple is kept only when the step allows reducing; otherwise it
                    // becomes 0 and no step is applied.
                    if (multi<0 && !rationEntity.RationStep.IsReduce)
                    {
                        multi = 0;
                    }
                    // A zero multiple leaves the base ration unchanged and still reports success.
                    if (multi == 0) return true;
                    // The related ration is fetched through the same query; if it is not found,
                    // the step is skipped without marking failure.
                    ResRationEntity rationEntityStep = raionQuery.GetRationEntity(rationEntity.RationStep.RalatRation);
                    if (rationEntityStep == null) return true;
                    // The code records the step: code A with related B at multi 2 becomes "A +
                    // B*2", and at multi -1 becomes "A + B*(-1)".
                    rationQuantity.Code += " + " + rationEntity.RationStep.RalatRation + "*" + (multi < 0 ? "(" + multi.ToString() + ")" : multi.ToString());
                    TransformRationLsm(rationEntityStep, ref rationQuantity, multi);
                }
            }
            return true;
        }


        /// <summary>
        /// Each part in RcjList is routed by IsCompute. Parts with IsCompute false become child
        /// quantity nodes; only mixture and material types produce one, and any other type is
        /// dropped. Parts with IsCompute true go into LsmList. A part whose Code matches an
        /// existing entry is merged into that entry rather than added again.
        /// </summary>
        private static void TransformRationLsm(ResRationEntity rationEntity, ref ResRationQuantityEntity rationQuantity, int multiple = 1)
        {
            foreach (var lsm in rationEntity.RcjList)
            {
                if (lsm.IsCompute == false)
                {
                    ResQuantityBaseEntity quantity = GetQuantityByRationLsm(lsm);
                    if (quantity != null)
                    {
                        ResQuantityBaseEntity s = rationQuantity.Children.Find(p => p.Code == quantity.Code);//查找是否有相同的主材，有则增加一行，没有则添加为行节点
                        if (s == null)
                        {
                            // A new child's formula is scaled only when the multiple is not 1; for
                            // example, formula "3" at multiple 2 becomes "3*2".
                            if (multiple != 1)
                                quantity.Formula = quantity.FormulaForEdit + "*" + multiple.ToString();
                            rationQuantity.AddChild(quantity);
                        }
                        else
                        {
                            // An existing child gets the new part appended as a term: "3" plus a
                            // part "1.5" at multiple 1 becomes "3+1.5*1", so even a base merge
                            // writes "*1".
                            s.Formula = s.FormulaForEdit + "+" + quantity.FormulaForEdit + "*" + multiple.ToString();
                        }
                    }
                }
                else
                {
                    ResRationLsmQuantityEntity findLsm = rationQuantity.LsmList.Find(p => p.Code == lsm.Code);//查找是否有相同的人材机，有则加工程量，没有则添加人材机
                    if (findLsm == null)
                    {
                        // A part seen for the first time is added at its own WasteCount times
                        // the multiple. With a negative step count it is therefore subtracted.
                        ResRationLsmQuantityEntity resquantity = new ResRationLsmQuantityEntity();
                        resquantity.Editable = lsm.Editable;
                        resquantity.LsmType = lsm.LsmType;
                        resquantity.Code = lsm.Code;
                        resquantity.Name = lsm.Name;
                        resquantity.Unit = lsm.Unit;
                        resquantity.Singleprice = lsm.Singleprice;
                        resquantity.WasteCount = lsm.WasteCount * multiple;
                        resquantity.ComputeType = lsm.ComputeType;
                        resquantity.IsCompute = lsm.IsCompute;
                        rationQuantity.LsmList.Add(resquantity);
                    }
                    else
                    {
                        // A repeated code adds its scaled count: an entry at 2 plus a part of 0.5
                        // at multiple -1 ends at 1.5.
                        findLsm.WasteCount += lsm.WasteCount * multiple;
                    }
                }
            }
        }

        #region LSM转数量

        /// <summary>
        /// Always returns a new object; a null material leaves it unfilled and sets IsSuccess
        /// false.
        /// </summary>
        public static ResMaterialQuantityEntity MaterialEntityToQuantity(ResMaterialEntity materialEntity, ref bool IsSuccess)
        {
            ResMaterialQuantityEntity materialQuantityEntity = new ResMaterialQuantityEntity();
            IsSuccess = MaterialEntityToQuantity(materialEntity, ref materialQuantityEntity);
            return materialQuantityEntity;
        }

        /// <summary>
        /// Fields are renamed on the way: CostType becomes Provider, ItemSpec becomes
        /// Specification, SinglePrice becomes MarketPrice, IsCaculateTax becomes TaxType and
        /// PackModulus becomes PackRate.
        /// </summary>
        public static bool MaterialEntityToQuantity(ResMaterialEntity materialEntity, ref ResMaterialQuantityEntity materialQuantityEntity)
        {
            if (materialEntity == null)
            {
                return false;
            }
            materialQuantityEntity.Provider = materialEntity.CostType;
            materialQuantityEntity.PictureID = materialEntity.PictureID;
            materialQuantityEntity.Specification = materialEntity.ItemSpec;
            materialQuantityEntity.MarketPrice = materialEntity.SinglePrice;
            materialQuantityEntity.Name = materialEntity.MaterialName;
            materialQuantityEntity.Code = materialEntity.MaterialCode;
            materialQuantityEntity.Unit = materialEntity.Unit;
            materialQuantityEntity.Weight = materialEntity.Weight;
            materialQuantityEntity.TransportType = materialEntity.TransferType;
            materialQuantityEntity.TaxType = materialEntity.IsCaculateTax;
            materialQuantityEntity.PackRate = materialEntity.PackModulus;
            materialQuantityEntity.PriceName = materialEntity.PriceName;
            return true;
        }

        /// <summary>
        /// Builds a material node for a mixture's assist material, with a fixed provider string, a
        /// formula from LsmMachineCount as text and a packing rate of 0. Null input gives null, and
        /// both callers pass the result straight to AddChild.
        /// </summary>
        private static ResMaterialQuantityEntity GetQuantityByLsm(ResLSMEntity resLSM)
        {
            if (resLSM == null)
            {
                return null;
            }
            ResMaterialQuantityEntity materialQuantityEntity = new ResMaterialQuantityEntity();
            materialQuantityEntity.Provider = "乙供";
            materialQuantityEntity.Specification = resLSM.SpecType;
            materialQuantityEntity.MarketPrice = resLSM.Singleprice;
            materialQuantityEntity.Name = resLSM.Name;
            materialQuantityEntity.Code = resLSM.Code;
            materialQuantityEntity.Unit = resLSM.Unit;
            materialQuantityEntity.Formula = resLSM.LsmMachineCount.ToString();
            materialQuantityEntity.TransportType = "";
            materialQuantityEntity.PackRate = 0;
            return materialQuantityEntity;
        }

        /// <summary>
        /// Only MIXTURERATIO and STURFF part types produce a node, and any other type returns null,
        /// which TransformRationLsm skips. In both cases the formula starts as the part's
        /// WasteCount as text.
        /// </summary>
        public static ResQuantityBaseEntity GetQuantityByRationLsm(ResRationLsm lsm)
        {
            if (lsm == null)
            {
                return null;
            }
            else
            {
                if (lsm.LsmType == Base.BaseData.DefineEnum.LsmType.MIXTURERATIO)
                {

                    ResMixtureQuantityEntity quantity = new ResMixtureQuantityEntity();
                    quantity.Name = lsm.Name;
                    quantity.Code = lsm.Code;
                    quantity.Unit = lsm.Unit;
                    quantity.Formula = lsm.WasteCount.ToString();
                    // Each assist material of the mixture becomes a child material node.
                    foreach (var item in lsm.LsmAssistMaterialList)
                    {
                        ResMaterialQuantityEntity material = GetQuantityByLsm(item);
                        quantity.AddChild(material);
                    }
                    return quantity;
                }
                else if (lsm.LsmType == Base.BaseData.DefineEnum.LsmType.STURFF)
                {
                    ResMaterialQuantityEntity quantity = new ResMaterialQuantityEntity();
                    quantity.Provider = "乙供";
                    quantity.MarketPrice = lsm.Singleprice;
                    quantity.Name = lsm.Name;
                    quantity.Code = lsm.Code;
                    quantity.Unit = lsm.Unit;
                    quantity.Formula = lsm.WasteCount.ToString();
                    quantity.TransportType = "";
                    // Material parts from a ration are marked TaxType true, with a zero packing
                    // rate and an empty transport type.
                    quantity.TaxType = true;
                    quantity.PackRate = 0;
                    return quantity;
                }
                else 
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Same wrapper pattern: a new mixture object is returned even when resLSM is null, with
        /// IsSuccess false.
        /// </summary>
        public static ResMixtureQuantityEntity MixtureEntityToQuantity(ResLSMEntity resLSM, ref bool IsSuccess)
        {
            ResMixtureQuantityEntity mixtureQuantityEntity = new ResMixtureQuantityEntity();
            IsSuccess = MixtureEntityToQuantity(resLSM, ref mixtureQuantityEntity);
            return mixtureQuantityEntity;
        }
        public static bool MixtureEntityToQuantity(ResLSMEntity resLSM, ref ResMixtureQuantityEntity mixtureQuantityEntity)
        {
            if (resLSM == null)
            {
                return false;
            }
            mixtureQuantityEntity.Specification = resLSM.SpecType;//添加名称
            mixtureQuantityEntity.Name = resLSM.Name;
            mixtureQuantityEntity.Code = resLSM.Code;
            mixtureQuantityEntity.Unit = resLSM.Unit;
            // The formula starts from LsmMachineCount, whereas mixtures built from ration parts
            // use WasteCount.
            mixtureQuantityEntity.Formula = resLSM.LsmMachineCount.ToString();//添加工程量公式
            foreach (ResLSMEntity assistMaterial in resLSM.LsmAssistMaterialList)//添加孩子辅材
            {
                ResMaterialQuantityEntity materialQuantity = GetQuantityByLsm(assistMaterial);
                mixtureQuantityEntity.AddChild(materialQuantity);
            }
            return true;
        }

        public static ResSingleFeeQuantityEntity SingleFeeEntityToQuantity(ResSingleFeeEntity singleFeeEntity, ref bool IsSuccess)
        {
            ResSingleFeeQuantityEntity singleFeeQuantity = new ResSingleFeeQuantityEntity();
            IsSuccess = SingleFeeEntityToQuantity(singleFeeEntity, ref singleFeeQuantity);
            return singleFeeQuantity;
        }
        /// <summary>
        /// Copies code, name and unit, and puts Singleprice into MarketPrice; it returns true
        /// whenever it completes.
        /// </summary>
        public static bool SingleFeeEntityToQuantity(ResSingleFeeEntity singleFeeEntity, ref ResSingleFeeQuantityEntity singleFeeQuantity)
        {
            singleFeeQuantity.Code = singleFeeEntity.Code;
            singleFeeQuantity.Name = singleFeeEntity.Name;
            singleFeeQuantity.Unit = singleFeeEntity.Unit;
            singleFeeQuantity.MarketPrice = singleFeeEntity.Singleprice;
            return true;
        }

        /// <summary>
        /// Unlike the other wrappers, a null material returns null and leaves IsSuccess at whatever
        /// value the caller passed in.
        /// </summary>
        public static ResEquipmentQuantityEntity EquipmentEntityToQuantity(ResMaterialEntity materialEntity, ref bool IsSuccess)
        {
            if (materialEntity == null)
            {
                return null;
            }
            ResEquipmentQuantityEntity equipmentQuantityEntity = new ResEquipmentQuantityEntity();
            IsSuccess = EquipmentEntityToQuantity(materialEntity, ref equipmentQuantityEntity);
            return equipmentQuantityEntity;
        }

        public static bool EquipmentEntityToQuantity(ResMaterialEntity materialEntity, ref ResEquipmentQuantityEntity equipmentQuantityEntity)
        {
            if (materialEntity == null)
            {
                return false;
            }
            // The price goes to EquipmentMarketPrice rather than MarketPrice. The weight, tax,
            // transport and packing fields that the material converter maps are not set here.
            equipmentQuantityEntity.Provider = materialEntity.CostType;
            equipmentQuantityEntity.PictureID = materialEntity.PictureID;
            equipmentQuantityEntity.PriceName = materialEntity.PriceName;
            equipmentQuantityEntity.Specification = materialEntity.ItemSpec;
            equipmentQuantityEntity.EquipmentMarketPrice = materialEntity.SinglePrice;
            equipmentQuantityEntity.Name = materialEntity.MaterialName;
            equipmentQuantityEntity.Code = materialEntity.MaterialCode;
            equipmentQuantityEntity.Unit = materialEntity.Unit;
            return true;
        }
        #endregion
    }
}
