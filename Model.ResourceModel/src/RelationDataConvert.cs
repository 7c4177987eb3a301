/*
 * Static helpers that turn resource-library objects into the relation objects and project entities
 * a design component holds. RelationStandardesign.InitRelationStandardesign calls ChangeEarthWork
 * for earthwork entries and one Change method per quantity type for ticked items. The helpers call
 * each other: ChangeRation and the quantity overload of ChangeMixtureRatio build their children
 * through ChangeMaterial, and ConvertRation uses the norm's Manager to fetch mixture definitions.
 * There is no shared state; each call builds new objects. Children are attached in two ways:
 * through AddChild, or by adding to Children and setting Parent by hand.
 */
using System;
using System.Linq;
using Base.BaseData;

namespace Model.ResourceModel
{
    // <summary>
    // 关联关系类转换成资源库对象类
    // </summary>
    public class RelationDataConvert
    {
        /// <summary>
        /// 转化土方信息
        /// </summary>
        /// <param name="resEarthWork"></param>
        /// <returns></returns>
        public static Model.ProjectModel.EarthWorkEntity ChangeEarthWork(ResEarthWorkQuantityEntity resEarthWork)
        {
            // A null input gives a null result; callers that add the result to a list will add a
            // null.
            if (resEarthWork == null)
            {
                return null;
            }

            // Scalar fields are copied first, then the three lists are filled one entry at a time.
            // Each source list is iterated directly, so none of them may be null.
            Model.ProjectModel.EarthWorkEntity newEarthWork = new Model.ProjectModel.EarthWorkEntity();
            newEarthWork.Amount = resEarthWork.Amount;
            newEarthWork.Formula = resEarthWork.Formula;
            newEarthWork.HoleDepth = resEarthWork.HoleDepth;
            newEarthWork.Holetype = resEarthWork.Holetype;
            newEarthWork.Name = resEarthWork.Name;
            newEarthWork.Picture = resEarthWork.Picture;
            newEarthWork.IsBridle = resEarthWork.IsBridle;

            //赋值孔深变量
            foreach (HoleVariable subHode in resEarthWork.HoleVariableList)
            {
                // Each hole variable is rebuilt by ChangeHoleVariable in source order; a null
                // entry becomes a null item in the new list.
                Model.ProjectModel.HoleVariable subNewHode=ChangeHoleVariable(subHode);
                newEarthWork.HoleVariableList.Add(subNewHode);
            }

            //赋值可选节点
            foreach(string subNode in   resEarthWork.TunnelOptionalNodeList )
            {
                // Node names are added in the same order as in the library object.
                newEarthWork.TunnelOptionalNodeList.Add(subNode);
            }

            //赋值土质系数
            foreach(SoilPercent subSoil in resEarthWork.SoilPercentList)
            {
                // Soil percents go through ChangeSoilPercent in source order, so a null entry
                // again becomes a null item.
                Model.ProjectModel.SoilPercent subSoilPer=ChangeSoilPercent(subSoil);
                newEarthWork.SoilPercentList.Add(subSoilPer);
            }

            return newEarthWork;
        }

        /// <summary>
        /// 根据资源库的土质系数转换为工程数据表的土质系数
        /// </summary>
        /// <param name="resPercent"></param>
        /// <returns></returns>
        public static Model.ProjectModel.SoilPercent ChangeSoilPercent(SoilPercent resPercent)
        {
            if (resPercent == null)
            {
                return null;
            }

            // A new project soil percent is built, so edits in the project do not reach the
            // library object.
            return new Model.ProjectModel.SoilPercent()
            {
                Name=resPercent.Name,
                Percent=resPercent.Percent,
                SingleEarthDepth=resPercent.SingleEarthDepth

            };
        }

        /// <summary>
        /// 根据资源库的孔深变量定义转换为工程数据表的孔深变量定义
        /// </summary>
        /// <param name="resHode1"></param>
        /// <returns></returns>
        public static Model.ProjectModel.HoleVariable ChangeHoleVariable( HoleVariable resHode1)
        {
            if (resHode1 == null)
            {
                return null;
            }

            // Only Code, Name and Value are carried over, into a new project object separate from
            // the library one.
            return new Model.ProjectModel.HoleVariable()
            {
                Code=resHode1.Code,
                Name=resHode1.Name,
                Value=resHode1.Value
            
            };
        }

        /// <summary>
        /// 根据资源库的lsm机械创建混合比对象
        /// </summary>
        /// <param name="resLSM"></param>
        /// <returns></returns>
        public static RelationMixtureRatioMaterial ChangeMixtureRatio( ResLSMEntity resLSM)
        {
            // Unlike the earthwork helpers, there is no null check here, so a null argument throws
            // on the first member read. ConvertRation passes in whatever GetLsmEntity returns for
            // a code.
            RelationMixtureRatioMaterial newMixtureMaterial = new RelationMixtureRatioMaterial();
            newMixtureMaterial.Name = resLSM.Name;
            newMixtureMaterial.Code = resLSM.Code;
            newMixtureMaterial.Unit = resLSM.Unit;
            // The machine count becomes the formula text, so the quantity is recomputed from it
            // later rather than copied as an amount.
            newMixtureMaterial.Formula = resLSM.LsmMachineCount.ToString();
            newMixtureMaterial.LabourStuffType = resLSM.LabourStuffType;
            // Each assist material goes through the ResLSMEntity overload of ChangeMaterial, so
            // every child gets the fixed auxiliary-material labels set there.
            foreach (ResLSMEntity sub in resLSM.LsmAssistMaterialList)
            {
                RelationMaterial newMaterial = ChangeMaterial(sub);
                newMixtureMaterial.Children.Add(newMaterial);
                // Children are added to the list directly and given their parent by hand, instead
                // of going through AddChild.
                newMaterial.Parent = newMixtureMaterial;
            }

            return newMixtureMaterial;
        }

        /// <summary>
        /// 根据资源库的lsm机械创建辅材对象
        /// </summary>
        /// <param name="resMaterial"></param>
        /// <returns></returns>
        public static RelationMaterial ChangeMaterial(ResLSMEntity resMaterial)
        {
            // Auxiliary materials from a machine entry always get type "辅材" and cost type "乙供".
            // The quantity is held only as Formula text taken from LsmMachineCount, and Amount is
            // not set here.
            return new RelationMaterial()
            {
                 Name=resMaterial.Name,
                Code=resMaterial.Code,
                 Unit=resMaterial.Unit,
                 Formula=resMaterial.LsmMachineCount.ToString(),
                 MatMarketPrice=resMaterial.Singleprice,
                 SolnoNiaMaterialType="辅材",
                 LabourStuffType=resMaterial.LabourStuffType,
                 CostType="乙供",
                   
            };


        }
        /// <summary>
        /// 根据资源库的lsm机械创建辅材对象
        /// </summary>
        /// <param name="resLSM"></param>
        /// <returns></returns>
        public static RelationMaterial ChangeRationMatetial(ResRationLsm resLSM)
        {
            // Unlike the ResLSMEntity overload, the waste count fills both Formula and Amount.
            // Example: WasteCount 2 gives Formula "2" and Amount 2.
            return new RelationMaterial()
            {
                Name = resLSM.Name,
                Code = resLSM.Code,
                Unit = resLSM.Unit,
                Formula = resLSM.WasteCount.ToString(),
                Amount=resLSM.WasteCount,
                MatMarketPrice = resLSM.Singleprice,
                SolnoNiaMaterialType = "辅材",
                LabourStuffType = resLSM.LabourStuffType,
                CostType = "乙供",

            };


        }

        /// <summary>
        /// 工程项目的定额转化为组件定额对子
        /// </summary>
        /// <param name="ration"></param>
        /// <returns></returns>
        public static RelationRationEntity  ConvertRation(  ResRationEntity  ration )
        {
            // Baseprice and the three fees are copied as they stand. No Formula, rates, catalog or
            // tag are set, unlike ChangeRation.
            RelationRationEntity  newRation = new RelationRationEntity();
            newRation.Code = ration.Code;
            newRation.Name = ration.Name;
            newRation.Unit = ration.Unit;
            newRation.Baseprice = ration.Baseprice;
            newRation.LaborFee = ration.LaborFee;
            newRation.StuffFee = ration.StuffFee;
            newRation.MachineFee = ration.MachineFee;
            newRation.IsAdd = ration.IsAdd;
            // Entries are checked in RcjList order, and matching ones are attached through
            // AddChild in that same order. Entries of any other type or compute type add nothing.
            foreach (ResRationLsm rcj in ration.RcjList)
            {
                // Without a manager nothing can be looked up, so every entry is skipped and the
                // norm keeps no child materials.
                if (null==ration.Manager )
                {
                    continue;
                }
                // Only entries marked "未计价" become children; all other entries are already
                // included in the norm's own fees.
                if (rcj.ComputeType == "未计价" && rcj.LsmType == DefineEnum.LsmType.MIXTURERATIO)
                {
                    // The mixture definition is fetched from the manager by the entry's code and
                    // rebuilt with its assist materials as its own children.
                    ResLSMEntity lsm = ration.Manager.GetLsmEntity(rcj.Code);
                    RelationMixtureRatioMaterial mixture = ChangeMixtureRatio(lsm);
                    // The mixture's own machine count is overridden by this norm's waste count,
                    // because the quantity depends on its use in the norm.
                    mixture.Formula = rcj.WasteCount.ToString();
                    newRation.AddChild(mixture);
                }
                else if (rcj.ComputeType == "未计价" && rcj.LsmType == DefineEnum.LsmType.STURFF)
                {
                    // Material entries are built straight from the norm entry, with no manager
                    // lookup, so the waste count also sets their Amount.
                    RelationMaterial mixture = ChangeRationMatetial( rcj);
                    newRation.AddChild(mixture);
                }

            }
            return newRation;
        }
        /// <summary>
        /// 根据资源库的混合比工程量创建混合比关联关系对象
        /// </summary>
        /// <param name="resMixtureRatio"></param>
        /// <returns></returns>
        public static RelationMixtureRatioMaterial ChangeMixtureRatio( ResMixtureQuantityEntity  resMixtureRatio)
        {
            // This overload keeps the library formula text and the catalog, unit-division and
            // parent-amount flags. The ResLSMEntity overload instead derives the formula from a
            // machine count and sets none of these.
            RelationMixtureRatioMaterial newMixtureMaterial = new RelationMixtureRatioMaterial();
            newMixtureMaterial.Name = resMixtureRatio.Name;
            newMixtureMaterial.Code = resMixtureRatio.Code;
            newMixtureMaterial.Formula = resMixtureRatio.Formula;
            newMixtureMaterial.Unit = resMixtureRatio.Unit;
            newMixtureMaterial.CatalogName = resMixtureRatio.BelongCatalog;
            newMixtureMaterial.DevUnit = resMixtureRatio.DevUnit;
            newMixtureMaterial.HasParentAmount = resMixtureRatio.UseParentAmount;
            // The foreach casts every child to ResMaterialQuantityEntity, so a child of another
            // type throws InvalidCastException instead of being skipped.
            foreach (ResMaterialQuantityEntity sub in resMixtureRatio.Children)
            {
                RelationMaterial newMaterial = ChangeMaterial(sub);
                newMixtureMaterial.Children.Add(newMaterial);
                newMaterial.Parent = newMixtureMaterial;
            }

            return newMixtureMaterial;
        }

        /// <summary>
        /// 根据资源库的材料工程量创建主材料关联关系对象
        /// </summary>
        /// <param name="resMaterial"></param>
        /// <returns></returns>
        public static RelationMaterial ChangeMaterial( ResMaterialQuantityEntity  resMaterial)
        {
            // Formula is copied as text and Amount is not set. Cost type is reduced to two values:
            // Provider text "甲供材料" gives "甲供", while "" or any text without "甲供" gives "乙供".
            // Provider must not be null because Contains is called on it. IsTax is "" when TaxType
            // is true and "不计税" when it is false.
            return new RelationMaterial()
            {

                Name = resMaterial.Name,
                Code = resMaterial.Code,
                Unit = resMaterial.Unit,
                Formula = resMaterial.Formula,
                ItemSpec = resMaterial.Specification,
                MatMarketPrice = resMaterial.MarketPrice,
                TotalMarketPrice = resMaterial.TotalMarketPrice,
                 IsTranPort = resMaterial.IsTranPort,
                Weight = resMaterial.Weight,
                UllageRate = resMaterial.UllageRate,
                CostType = resMaterial.Provider.Contains("甲供") ? "甲供" : "乙供",
                TransportType = resMaterial.TransportType,
                PackRate  = resMaterial.PackRate,
                IsTax = resMaterial.TaxType ? "" : "不计税",
                 IsCalculateCustodyFee=resMaterial.IsCalculateCustodyFee,
            CatalogName = resMaterial.BelongCatalog,
            DevUnit = resMaterial.DevUnit,
            HasParentAmount = resMaterial.UseParentAmount,
            };
        }
        /// <summary>
        /// 根据资源库的定额工程量创建定额关联关系对象
        /// </summary>
        /// <param name="resRation"></param>
        /// <returns></returns>
        public static RelationRationEntity ChangeRation( ResRationQuantityEntity   resRation)
        {
            // Fees are copied unchanged, and the three rates go into the modulus fields: LaborRate
            // to LabourModulus, StuffRate to MaterialModulus and MachineRate to MachineModulus.
            RelationRationEntity newRation = new RelationRationEntity();
            newRation.Name = resRation.Name;
            newRation.Code = resRation.Code;
            // Code is assigned twice with the same value; the second assignment has no effect.
            newRation.Code = resRation.Code;
            newRation.Unit = resRation.Unit;
            newRation.LaborFee = resRation.LaborFee;
            newRation.StuffFee = resRation.StuffFee;
            newRation.MachineFee = resRation.MachineFee;
            newRation.LabourModulus = resRation.LaborRate;
            newRation.MaterialModulus = resRation.StuffRate;
            newRation.MachineModulus = resRation.MachineRate;
            newRation.IsAdd = resRation.IsAdd;
            newRation.RationTag = resRation.RationTag;
            newRation.Formula = resRation.Formula;
            newRation.CatalogName = resRation.BelongCatalog;
            newRation.DevUnit = resRation.DevUnit;
            newRation.HasParentAmount = resRation.UseParentAmount;
            // Children are attached by adding them to Children and setting Parent, not through
            // AddChild, and keep the library order.
            foreach (ResQuantityBaseEntity sub in resRation.Children)
            {
                // Norm children that are not mixtures are all cast as materials; a child of
                // another type gives null to ChangeMaterial.
                if (sub.GetQuantityType() == Base.BaseData.DefineEnum.QuantityType.MIXTURERATIO)
                {
                    RelationMixtureRatioMaterial newMixtureMaterial = ChangeMixtureRatio(sub as ResMixtureQuantityEntity);
                    newRation.Children.Add(newMixtureMaterial);
                    newMixtureMaterial.Parent = newRation;
                }
                else
                {
                    RelationMaterial newMaterial = ChangeMaterial(sub as ResMaterialQuantityEntity);
                    newRation.Children.Add(newMaterial);
                    newMaterial.Parent = newRation;
                }
            }

            return newRation;
        }

        /// <summary>
        /// 根据资源库的设备工程量创建设备关联关系对象
        /// </summary>
        /// <param name="resEquipment"></param>
        /// <returns></returns>
        public static RelationEquipment ChangeEquipment( ResEquipmentQuantityEntity  resEquipment)
        {

            // Provider has already been reduced by its setter to "甲供", "乙供" or empty, and is
            // copied unchanged into CostType. Materials, by contrast, fall back to "乙供". Reading
            // TotalMarketPrice first runs the equipment's Calc if NeedCalc is set, so the copied
            // total reflects the current price and amount.
            return new RelationEquipment()
            {
                Name = resEquipment.Name,
                Code = resEquipment.Code,
                Unit = resEquipment.Unit,
                Formula = resEquipment.Formula,
                     CostType =resEquipment.Provider,
                ItemSpec = resEquipment.Specification,
                EquMarketPrice = resEquipment.EquipmentMarketPrice,
                TotalMarketPrice = resEquipment.TotalMarketPrice,
                CatalogName = resEquipment.BelongCatalog,
                DevUnit = resEquipment.DevUnit,
                HasParentAmount = resEquipment.UseParentAmount,
            };
        }

        /// <summary>
        /// 根据资源库的独立费工程量创建独立费关联关系对象
        /// </summary>
        /// <param name="resSingleFee"></param>
        /// <returns></returns>
        public static RelationSingleFee ChangeSingleFee(  ResSingleFeeQuantityEntity  resSingleFee)
        {
                // The library market price goes into singleFee. No total is set here, and Amount
                // comes only from later evaluation of Formula.
                return new RelationSingleFee()
                {
                    Name = resSingleFee.Name,
                    Code = resSingleFee.Code,
                    Unit = resSingleFee.Unit,
                    singleFee = resSingleFee.MarketPrice,
                    Formula = resSingleFee.Formula,
                    CatalogName = resSingleFee.BelongCatalog,
                    DevUnit = resSingleFee.DevUnit,
                    HasParentAmount = resSingleFee.UseParentAmount,
                };
        }



    }
}
