/*
 * Converts the materials of one budget catalog into transport quantities keyed by JX1 ration
 * codes, but only for overhead-line and cable subprojects. CalculateTransport filters the
 * catalog's materials, groups them by transport type and passes each group to SetTransportRtion.
 * SetTransportRtion looks up that type's TransportItemEntity in the project's first transport-type
 * table and runs each transport mode whose rate and distance are both positive. Labor, car and
 * ship modes work on one material at a time and choose codes from the item name, the material's
 * unit weight and, for labor, a distance band; the cableway mode takes the whole group. Every
 * helper adds into the one dictionary created by CalculateTransport, so amounts from different
 * materials and groups accumulate under shared codes.
 */
using System.Collections.Generic;
using System.Linq;

using Base.BaseData;
using Base.BaseInterface;
using Base.BaseSetting;

using Model.ProjectModel;

namespace Business.CalculateQuantity
{
    /// <summary>
    /// Implements ICalculate for one project. CalculateTransport can be called repeatedly with
    /// different catalogs, because each call builds a fresh result dictionary.
    /// </summary>
    public class ImpTransportCalculate : ICalculate
    {
        /// <summary>
        /// Project that supplies the subproject type and the transport item table. It is read at
        /// every CalculateTransport call rather than copied when the object is constructed.
        /// </summary>
        private ProjectEntity m_project;

        /// <summary>
        /// Stores the project reference without checking it. A null project fails only when
        /// CalculateTransport reaches the subproject-type test with a non-null catalog.
        /// </summary>
        public ImpTransportCalculate(ProjectEntity project)
        {
            m_project = project;
        }

        public void Calculate()
        {
            
        }

        /// <summary>
        /// 机械重量计算（DL/T 5445-2010表5.1.6-1架空，表5.1.6-2电缆）
        /// </summary>
        /// <param name="catalog">预算种类</param>
        /// <returns>摊销到定额材料</returns>
        public IDictionary<string, decimal> CalculateTransport(CatalogEntity catalog)
        {
            // Accumulator shared by every helper. Each return path hands back this object, and it
            // is empty when the catalog is null or the subproject type is neither overhead lines
            // nor cables.
            IDictionary<string, decimal> transportRation = new DictionaryExtend<string, decimal>();
            string type;
            // A null catalog returns before the project is touched.
            if (catalog == null) return transportRation;
            // A type label is set only for overhead lines or cables. Any other subproject type
            // ends at the else branch below with the empty result.
            if (m_project.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.OVERHEADLINES)
            {
                type = "架空";
            }
            else if (m_project.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.CABLES)
            {
                type = "电缆";
            }
            else
            {
                return transportRation;
            }
            // The explicit QuantityBaseEntity range type casts every enumerated item. The filter
            // keeps materials that are not mixture ratios, have a nonzero amount (negative amounts
            // pass) and have a positive unit weight, then groups them by TransportType so that
            // each group maps to one transport item. Example: two materials with TransportType A
            // and one with B give two groups.
            var quantityList = from QuantityBaseEntity mat in catalog.GetEnumerator()
                               where mat is MaterialEntity && !(mat is MixtureRatioEntity) && mat.Amount != 0 &&
                                     (mat as MaterialEntity).Weight > 0
                               group mat as MaterialEntity by (mat as MaterialEntity).TransportType into g
                               select g;
            //调用公式进行计算，得出单位工程量（如万Kg）的值
            foreach (var materialList in quantityList)
            {
                // Every group adds into the same dictionary, so codes reached by several groups
                // sum their amounts.
                SetTransportRtion(transportRation, materialList, type);
            }
            return transportRation;
        }

        /// <summary>
        /// Applies each enabled transport mode to one transport-type group. A mode is enabled only
        /// when both its rate and its distance on the looked-up item are positive; several modes
        /// can be enabled at once, and each adds its own codes.
        /// </summary>
        private void SetTransportRtion(IDictionary<string, decimal> transportRation, IGrouping<string, MaterialEntity> materialList, string catalogType)
        {
            // Weighted group total: Weight × Amount × (1 + UllageRate / 100) × PackRate, where a
            // PackRate of 0 counts as 1. Example: Weight 50, Amount 10, UllageRate 2 and PackRate
            // 0 give 50 × 10 × 1.02 × 1 = 510. Here it serves only as the zero test below; the
            // mode helpers compute their own amounts.
            decimal totalWeight = materialList.Sum(p => p.Weight * p.Amount * (1 + p.UllageRate / 100) * (p.PackRate == 0 ? 1 : p.PackRate));  //该预算种类材料的总重量
            // A zero total, for instance when positive and negative amounts cancel out across the
            // group, skips every mode for this group.
            if (totalWeight == 0) return;
            // The item is taken from the first table in TransportTypeList, indexed by the group's
            // TransportType key.
            TransportItemEntity transportItem = m_project.TransportTypeList[0][materialList.Key];
            // A missing item leaves this group out of the result.
            if (transportItem == null) return;
            //计算人力运输
            if (transportItem.LaborRate > 0 && transportItem.LaborDistance > 0)
            {
                // Labor codes depend on each material's own unit weight, so materials are sent one
                // at a time.
                foreach (var material in materialList)
                {
                    SetLaborTransit(transportRation, material, transportItem);
                }
            }
            //计算汽车
            if (transportItem.CarRate > 0 && transportItem.CarDistance > 0)
            {
                // Car codes are chosen per material for the same reason, by unit weight within the
                // item name.
                foreach (var material in materialList)
                {
                    SetCarTransit(transportRation, material, transportItem);
                }
            }
            //计算船舶
            if (transportItem.ShipRate > 0 && transportItem.ShipDistance > 0)
            {
                // Ship transport is also dispatched per material and uses the ship rate and
                // distance.
                foreach (var material in materialList)
                {
                    SetShipTransit(transportRation, material, transportItem);
                }
            }
            //计算索道
            if (transportItem.CablewayRate > 0 && transportItem.CablewayDistance > 0)
            {
                // The cableway helper receives the whole group and works from its combined weight.
                SetCablewayTransit(transportRation, materialList, transportItem);
            }
        }

        /// <summary>
        /// Adds cableway quantities for one whole group. A distance threshold of 0.5 chooses the
        /// code pair: up to and including 0.5 gives JX1-193 and JX1-195, and anything longer gives
        /// JX1-194 and JX1-196.
        /// </summary>
        private void SetCablewayTransit(IDictionary<string, decimal> transportRation, IGrouping<string, MaterialEntity> materialList, TransportItemEntity transportItem)
        {
            // Same weighting formula as in SetTransportRtion, recomputed from the group.
            decimal totalWeight = materialList.Sum(p => p.Weight * p.Amount * (1 + p.UllageRate / 100) * (p.PackRate == 0 ? 1 : p.PackRate));  //该预算种类材料的总重量
            if (totalWeight == 0) return;
            decimal ration = totalWeight * transportItem.CablewayRate / 100000;
            decimal machinery = totalWeight * transportItem.CablewayRate + transportItem.CablewayDistance / 100000;
            // The first code of the pair receives the cableway distance itself and the second the
            // group's weighted total. Example: a distance of 0.3 and a total of 510 add 0.3 to
            // JX1-193 and 510 to JX1-195; a distance of 0.8 sends them to JX1-194 and JX1-196.
            if (transportItem.CablewayDistance <= 0.5M)
            {
                transportRation["JX1-193"] = transportRation["JX1-193"] + transportItem.CablewayDistance;
                transportRation["JX1-195"] = transportRation["JX1-195"] + totalWeight;
            }
            else
            {
                transportRation["JX1-194"] = transportRation["JX1-194"] + transportItem.CablewayDistance;
                transportRation["JX1-196"] = transportRation["JX1-196"] + totalWeight;
            }
        }

        /// <summary>
        /// Adds ship quantities for one material. The code pair is picked from the item name and
        /// the material's unit weight; the first code gets the amount without distance, and the
        /// second gets the amount multiplied by distance.
        /// </summary>
        private void SetShipTransit(IDictionary<string, decimal> transportRation, MaterialEntity material, TransportItemEntity transportItem)
        {
            // Distances of 1 or less count as 1, so the distance-scaled amount is never below the
            // base amount. Example: 0.6 becomes 1, while 3 stays 3.
            decimal distance = transportItem.ShipDistance > 1 ? transportItem.ShipDistance : 1;
            // Example: TotalWeight 20000 and ShipRate 50 give 20000 × 50 / 100000 = 10. With a
            // distance of 3, the next line gives 30.
            decimal ration = material.TotalWeight * transportItem.ShipRate / 100000;
            decimal machinery = material.TotalWeight * transportItem.ShipRate * distance / 100000;
            // Names are matched exactly. A name not listed here adds nothing.
            switch (transportItem.Name)
            {
                case "混凝土杆":
                    // Bands use the material's unit Weight, not TotalWeight, and each upper bound
                    // is inclusive. Example: a pole of exactly 700 falls in JX1-157/158, and one
                    // of 701 falls in JX1-159/160.
                    if (material.Weight <= 500)
                    {
                        transportRation["JX1-155"] = transportRation["JX1-155"] + ration;
                        transportRation["JX1-156"] = transportRation["JX1-156"] + machinery;
                    }
                    else if (material.Weight <= 700)
                    {
                        transportRation["JX1-157"] = transportRation["JX1-157"] + ration;
                        transportRation["JX1-158"] = transportRation["JX1-158"] + machinery;
                    }
                    else if (material.Weight <= 1100)
                    {
                        transportRation["JX1-159"] = transportRation["JX1-159"] + ration;
                        transportRation["JX1-160"] = transportRation["JX1-160"] + machinery;
                    }
                    else if (material.Weight <= 1500)
                    {
                        transportRation["JX1-161"] = transportRation["JX1-161"] + ration;
                        transportRation["JX1-162"] = transportRation["JX1-162"] + machinery;
                    }
                    else
                    {
                        transportRation["JX1-163"] = transportRation["JX1-163"] + ration;
                        transportRation["JX1-164"] = transportRation["JX1-164"] + machinery;
                    }
                    break;
                case "混凝土预制品":
                    // Precast concrete uses finer bands from 100 up to 1000, and anything heavier
                    // goes to JX1-175/176.
                    if (material.Weight <= 100)
                    {
                        transportRation["JX1-165"] = transportRation["JX1-165"] + ration;
                        transportRation["JX1-166"] = transportRation["JX1-166"] + machinery;
                    }
                    else if (material.Weight <= 300)
                    {
                        transportRation["JX1-167"] = transportRation["JX1-167"] + ration;
                        transportRation["JX1-168"] = transportRation["JX1-168"] + machinery;
                    }
                    else if (material.Weight <= 500)
                    {
                        transportRation["JX1-169"] = transportRation["JX1-169"] + ration;
                        transportRation["JX1-170"] = transportRation["JX1-170"] + machinery;
                    }
                    else if (material.Weight <= 800)
                    {
                        transportRation["JX1-171"] = transportRation["JX1-171"] + ration;
                        transportRation["JX1-172"] = transportRation["JX1-172"] + machinery;
                    }
                    else if (material.Weight <= 1000)
                    {
                        transportRation["JX1-173"] = transportRation["JX1-173"] + ration;
                        transportRation["JX1-174"] = transportRation["JX1-174"] + machinery;
                    }
                    else
                    {
                        transportRation["JX1-175"] = transportRation["JX1-175"] + ration;
                        transportRation["JX1-176"] = transportRation["JX1-176"] + machinery;
                    }
                    break;
                case "线材":
                    // Wire bands stop at 2000 for ship transport, and anything heavier goes to
                    // JX1-185/186.
                    if (material.Weight <= 400)
                    {
                        transportRation["JX1-177"] = transportRation["JX1-177"] + ration;
                        transportRation["JX1-178"] = transportRation["JX1-178"] + machinery;
                    }
                    else if (material.Weight <= 700)
                    {
                        transportRation["JX1-179"] = transportRation["JX1-179"] + ration;
                        transportRation["JX1-180"] = transportRation["JX1-180"] + machinery;
                    }
                    else if (material.Weight <= 1000)
                    {
                        transportRation["JX1-181"] = transportRation["JX1-181"] + ration;
                        transportRation["JX1-182"] = transportRation["JX1-182"] + machinery;
                    }
                    else if (material.Weight <= 2000)
                    {
                        transportRation["JX1-183"] = transportRation["JX1-183"] + ration;
                        transportRation["JX1-184"] = transportRation["JX1-184"] + machinery;
                    }
                    else
                    {
                        transportRation["JX1-185"] = transportRation["JX1-185"] + ration;
                        transportRation["JX1-186"] = transportRation["JX1-186"] + machinery;
                    }
                    break;
                // Wooden poles, tower material, fittings, bulk materials and steel tube poles add
                // no ship quantities.
                case "木杆":
                    break;
                case "塔材":
                    break;
                case "金具、绝缘子、零星钢材":
                    break;
                case "砂、石、石灰、水泥、砖、土、水":
                    break;
                case "钢管杆":
                    break;
            }
        }

        /// <summary>
        /// Car counterpart of SetShipTransit. It uses the same distance floor and amount formulas
        /// but its own codes, from JX1-99 to JX1-192, and covers more item names.
        /// </summary>
        private void SetCarTransit(IDictionary<string, decimal> transportRation, MaterialEntity material, TransportItemEntity transportItem)
        {
            // Same floor of 1 as the ship mode: a car distance of 0.4 is costed as 1.
            decimal distance = transportItem.CarDistance > 1 ? transportItem.CarDistance : 1;
            // Example: TotalWeight 4000, CarRate 100 and a distance of 2.5 give a base amount of
            // 4000 × 100 / 100000 = 4 and a distance-scaled amount of 10.
            decimal ration = material.TotalWeight * transportItem.CarRate / 100000;
            decimal machinery = material.TotalWeight * transportItem.CarRate * distance / 100000;
            // Unlike the ship mode, steel tube poles and the three weight-independent classes get
            // car codes. Only wooden poles and unlisted names add nothing.
            switch (transportItem.Name)
            {
                case "混凝土杆":
                    if (material.Weight <= 500)
                    {
                        transportRation["JX1-99"] = transportRation["JX1-99"] + ration;
                        transportRation["JX1-100"] = transportRation["JX1-100"] + machinery;
                    }
                    else if (material.Weight <= 700)
                    {
                        transportRation["JX1-101"] = transportRation["JX1-101"] + ration;
                        transportRation["JX1-102"] = transportRation["JX1-102"] + machinery;
                    }
                    else if (material.Weight <= 1100)
                    {
                        transportRation["JX1-103"] = transportRation["JX1-103"] + ration;
                        transportRation["JX1-104"] = transportRation["JX1-104"] + machinery;
                    }
                    else if (material.Weight <= 1500)
                    {
                        transportRation["JX1-105"] = transportRation["JX1-105"] + ration;
                        transportRation["JX1-106"] = transportRation["JX1-106"] + machinery;
                    }
                    else
                    {
                        transportRation["JX1-107"] = transportRation["JX1-107"] + ration;
                        transportRation["JX1-108"] = transportRation["JX1-108"] + machinery;
                    }
                    break;
                case "钢管杆":
                    // Steel tube poles are banded by unit weight from 3000 to 19000 in steps of
                    // 4000. Example: 9000 is above 7000 and at most 11000, so it goes to
                    // JX1-113/114.
                    if (material.Weight <= 3000)
                    {
                        transportRation["JX1-109"] = transportRation["JX1-109"] + ration;
                        transportRation["JX1-110"] = transportRation["JX1-110"] + machinery;
                    }
                    else if (material.Weight <= 7000)
                    {
                        transportRation["JX1-111"] = transportRation["JX1-111"] + ration;
                        transportRation["JX1-112"] = transportRation["JX1-112"] + machinery;
                    }
                    else if (material.Weight <= 11000)
                    {
                        transportRation["JX1-113"] = transportRation["JX1-113"] + ration;
                        transportRation["JX1-114"] = transportRation["JX1-114"] + machinery;
                    }
                    else if (material.Weight <= 15000)
                    {
                        transportRation["JX1-115"] = transportRation["JX1-115"] + ration;
                        transportRation["JX1-116"] = transportRation["JX1-116"] + machinery;
                    }
                    else if (material.Weight <= 19000)
                    {
                        transportRation["JX1-117"] = transportRation["JX1-117"] + ration;
                        transportRation["JX1-118"] = transportRation["JX1-118"] + machinery;
                    }
                    else
                    {
                        transportRation["JX1-119"] = transportRation["JX1-119"] + ration;
                        transportRation["JX1-120"] = transportRation["JX1-120"] + machinery;
                    }
                    break;
                case "混凝土预制品":
                    if (material.Weight <= 100)
                    {
                        transportRation["JX1-121"] = transportRation["JX1-121"] + ration;
                        transportRation["JX1-122"] = transportRation["JX1-122"] + machinery;
                    }
                    else if (material.Weight <= 300)
                    {
                        transportRation["JX1-123"] = transportRation["JX1-123"] + ration;
                        transportRation["JX1-124"] = transportRation["JX1-124"] + machinery;
                    }
                    else if (material.Weight <= 500)
                    {
                        transportRation["JX1-125"] = transportRation["JX1-125"] + ration;
                        transportRation["JX1-126"] = transportRation["JX1-126"] + machinery;
                    }
                    else if (material.Weight <= 800)
                    {
                        transportRation["JX1-127"] = transportRation["JX1-127"] + ration;
                        transportRation["JX1-128"] = transportRation["JX1-128"] + machinery;
                    }
                    else if (material.Weight <= 1000)
                    {
                        transportRation["JX1-129"] = transportRation["JX1-129"] + ration;
                        transportRation["JX1-130"] = transportRation["JX1-130"] + machinery;
                    }
                    else
                    {
                        transportRation["JX1-131"] = transportRation["JX1-131"] + ration;
                        transportRation["JX1-132"] = transportRation["JX1-132"] + machinery;
                    }
                    break;
                case "线材":
                    // Wire has more car bands than ship bands, reaching 12000 before the catch-all
                    // JX1-147/148.
                    if (material.Weight <= 400)
                    {
                        transportRation["JX1-133"] = transportRation["JX1-133"] + ration;
                        transportRation["JX1-134"] = transportRation["JX1-134"] + machinery;
                    }
                    else if (material.Weight <= 700)
                    {
                        transportRation["JX1-135"] = transportRation["JX1-135"] + ration;
                        transportRation["JX1-136"] = transportRation["JX1-136"] + machinery;
                    }
                    else if (material.Weight <= 1000)
                    {
                        transportRation["JX1-137"] = transportRation["JX1-137"] + ration;
                        transportRation["JX1-138"] = transportRation["JX1-138"] + machinery;
                    }
                    else if (material.Weight <= 2000)
                    {
                        transportRation["JX1-139"] = transportRation["JX1-139"] + ration;
                        transportRation["JX1-140"] = transportRation["JX1-140"] + machinery;
                    }
                    else if (material.Weight <= 4000)
                    {
                        transportRation["JX1-141"] = transportRation["JX1-141"] + ration;
                        transportRation["JX1-142"] = transportRation["JX1-142"] + machinery;
                    }
                    else if (material.Weight <= 8000)
                    {
                        transportRation["JX1-143"] = transportRation["JX1-143"] + ration;
                        transportRation["JX1-144"] = transportRation["JX1-144"] + machinery;
                    }
                    else if (material.Weight <= 12000)
                    {
                        transportRation["JX1-145"] = transportRation["JX1-145"] + ration;
                        transportRation["JX1-146"] = transportRation["JX1-146"] + machinery;
                    }
                    else
                    {
                        transportRation["JX1-147"] = transportRation["JX1-147"] + ration;
                        transportRation["JX1-148"] = transportRation["JX1-148"] + machinery;
                    }
                    break;
                case "木杆":
                    break;
                case "金具、绝缘子、零星钢材":
                    // Fittings, tower material and bulk materials each use one code pair
                    // regardless of weight.
                    transportRation["JX1-187"] = transportRation["JX1-187"] + ration;
                    transportRation["JX1-188"] = transportRation["JX1-188"] + machinery;
                    break;
                case "塔材":
                    transportRation["JX1-189"] = transportRation["JX1-189"] + ration;
                    transportRation["JX1-190"] = transportRation["JX1-190"] + machinery;
                    break;
                case "砂、石、石灰、水泥、砖、土、水":
                    transportRation["JX1-191"] = transportRation["JX1-191"] + ration;
                    transportRation["JX1-192"] = transportRation["JX1-192"] + machinery;
                    break;
            }
        }

        /// <summary>
        /// 计算人力运输
        /// </summary>
        /// <param name="transportRation">摊销到材料的工程量</param>
        /// <param name="material">材料</param>
        /// <param name="transportItem">运输项</param>
        private void SetLaborTransit(IDictionary<string, decimal> transportRation, MaterialEntity material, TransportItemEntity transportItem)
        {
            // The labor amount multiplies in the raw distance, with no floor. Example: TotalWeight
            // 10000, LaborRate 100 and LaborDistance 1.5 give 10000 × 100 × 1.5 / 100000 = 15.
            decimal ration = material.TotalWeight * transportItem.LaborRate * transportItem.LaborDistance / 100000;
            // Codes are picked first by distance band (up to 0.5, up to 1, up to 2, above 2) and
            // then by unit weight. Within one class, the codes of successive distance bands are 19
            // apart, such as JX1-1, 20, 39 and 58 for the lightest poles.
            switch (transportItem.Name)
            {
                case "混凝土杆":
                    //距离0.5公里以内
                    if (transportItem.LaborDistance <= 0.5M)
                    {
                        if (material.Weight <= 500) transportRation["JX1-1"] = transportRation["JX1-1"] + ration;
                        else if (material.Weight <= 700) transportRation["JX1-2"] = transportRation["JX1-2"] + ration;
                        else if (material.Weight <= 1100) transportRation["JX1-3"] = transportRation["JX1-3"] + ration;
                        else if (material.Weight <= 1500) transportRation["JX1-4"] = transportRation["JX1-4"] + ration;
                        else transportRation["JX1-5"] = transportRation["JX1-5"] + ration;
                    }
                    else if (transportItem.LaborDistance <= 1)
                    {
                        if (material.Weight <= 500) transportRation["JX1-20"] = transportRation["JX1-20"] + ration;
                        else if (material.Weight <= 700) transportRation["JX1-21"] = transportRation["JX1-21"] + ration;
                        else if (material.Weight <= 1100) transportRation["JX1-22"] = transportRation["JX1-22"] + ration;
                        else if (material.Weight <= 1500) transportRation["JX1-23"] = transportRation["JX1-23"] + ration;
                        else transportRation["JX1-24"] = transportRation["JX1-24"] + ration;
                    }
                    else if (transportItem.LaborDistance <= 2)
                    {
                        // Example: a distance of 1.5 and a pole of 600 skip the first two bands,
                        // and because 600 is above 500 and at most 700, the amount goes to JX1-40.
                        if (material.Weight <= 500) transportRation["JX1-39"] = transportRation["JX1-39"] + ration;
                        else if (material.Weight <= 700) transportRation["JX1-40"] = transportRation["JX1-40"] + ration;
                        else if (material.Weight <= 1100) transportRation["JX1-41"] = transportRation["JX1-41"] + ration;
                        else if (material.Weight <= 1500) transportRation["JX1-42"] = transportRation["JX1-42"] + ration;
                        else transportRation["JX1-43"] = transportRation["JX1-43"] + ration;
                    }
                    else
                    {
                        // Every distance above 2 shares this last band, however long it is.
                        if (material.Weight <= 500) transportRation["JX1-58"] = transportRation["JX1-58"] + ration;
                        else if (material.Weight <= 700) transportRation["JX1-59"] = transportRation["JX1-59"] + ration;
                        else if (material.Weight <= 1100) transportRation["JX1-60"] = transportRation["JX1-60"] + ration;
                        else if (material.Weight <= 1500) transportRation["JX1-61"] = transportRation["JX1-61"] + ration;
                        else transportRation["JX1-62"] = transportRation["JX1-62"] + ration;
                    }
                    break;
                case "混凝土预制品":
                    // Precast concrete repeats the four distance bands, each with six weight bands
                    // from 100 to 1000.
                    if (transportItem.LaborDistance <= 0.5M)
                    {
                        if (material.Weight <= 100) transportRation["JX1-6"] = transportRation["JX1-6"] + ration;
                        else if (material.Weight <= 300) transportRation["JX1-7"] = transportRation["JX1-7"] + ration;
                        else if (material.Weight <= 500) transportRation["JX1-8"] = transportRation["JX1-8"] + ration;
                        else if (material.Weight <= 800) transportRation["JX1-9"] = transportRation["JX1-9"] + ration;
                        else if (material.Weight <= 1000) transportRation["JX1-10"] = transportRation["JX1-10"] + ration;
                        else transportRation["JX1-11"] = transportRation["JX1-11"] + ration;
                    }
                    else if (transportItem.LaborDistance <= 1)
                    {
                        //距离0.5-1公里以内
                        if (material.Weight <= 100) transportRation["JX1-25"] = transportRation["JX1-25"] + ration;
                        else if (material.Weight <= 300) transportRation["JX1-26"] = transportRation["JX1-26"] + ration;
                        else if (material.Weight <= 500) transportRation["JX1-27"] = transportRation["JX1-27"] + ration;
                        else if (material.Weight <= 800) transportRation["JX1-28"] = transportRation["JX1-28"] + ration;
                        else if (material.Weight <= 1000) transportRation["JX1-29"] = transportRation["JX1-29"] + ration;
                        else transportRation["JX1-30"] = transportRation["JX1-30"] + ration;
                    }
                    else if (transportItem.LaborDistance <= 2)
                    {
                        //每增加一公里
                        if (material.Weight <= 100) transportRation["JX1-44"] = transportRation["JX1-44"] + ration;
                        else if (material.Weight <= 300) transportRation["JX1-45"] = transportRation["JX1-45"] + ration;
                        else if (material.Weight <= 500) transportRation["JX1-46"] = transportRation["JX1-46"] + ration;
                        else if (material.Weight <= 800) transportRation["JX1-47"] = transportRation["JX1-47"] + ration;
                        else if (material.Weight <= 1000) transportRation["JX1-48"] = transportRation["JX1-48"] + ration;
                        else transportRation["JX1-49"] = transportRation["JX1-49"] + ration;
                    }
                    else
                    {
                        if (material.Weight <= 100) transportRation["JX1-63"] = transportRation["JX1-63"] + ration;
                        else if (material.Weight <= 300) transportRation["JX1-64"] = transportRation["JX1-64"] + ration;
                        else if (material.Weight <= 500) transportRation["JX1-65"] = transportRation["JX1-65"] + ration;
                        else if (material.Weight <= 800) transportRation["JX1-66"] = transportRation["JX1-66"] + ration;
                        else if (material.Weight <= 1000) transportRation["JX1-67"] = transportRation["JX1-67"] + ration;
                        else transportRation["JX1-68"] = transportRation["JX1-68"] + ration;
                    }
                    break;
                case "线材":
                    // Wire uses five weight bands up to 2000 in each distance band.
                    if (transportItem.LaborDistance <= 0.5M)
                    {
                        if (material.Weight <= 400) transportRation["JX1-12"] = transportRation["JX1-12"] + ration;
                        else if (material.Weight <= 700) transportRation["JX1-13"] = transportRation["JX1-13"] + ration;
                        else if (material.Weight <= 1000) transportRation["JX1-14"] = transportRation["JX1-14"] + ration;
                        else if (material.Weight <= 2000) transportRation["JX1-15"] = transportRation["JX1-15"] + ration;
                        else transportRation["JX1-16"] = transportRation["JX1-16"] + ration;
                    }
                    else if (transportItem.LaborDistance <= 1)
                    {
                        if (material.Weight <= 400) transportRation["JX1-31"] = transportRation["JX1-31"] + ration;
                        else if (material.Weight <= 700) transportRation["JX1-32"] = transportRation["JX1-32"] + ration;
                        else if (material.Weight <= 1000) transportRation["JX1-33"] = transportRation["JX1-33"] + ration;
                        else if (material.Weight <= 2000) transportRation["JX1-34"] = transportRation["JX1-34"] + ration;
                        else transportRation["JX1-35"] = transportRation["JX1-35"] + ration;
                    }
                    else if (transportItem.LaborDistance <= 2)
                    {
                        if (material.Weight <= 400) transportRation["JX1-50"] = transportRation["JX1-50"] + ration;
                        else if (material.Weight <= 700) transportRation["JX1-51"] = transportRation["JX1-51"] + ration;
                        else if (material.Weight <= 1000) transportRation["JX1-52"] = transportRation["JX1-52"] + ration;
                        else if (material.Weight <= 2000) transportRation["JX1-53"] = transportRation["JX1-53"] + ration;
                        else transportRation["JX1-54"] = transportRation["JX1-54"] + ration;
                    }
                    else
                    {
                        if (material.Weight <= 400) transportRation["JX1-69"] = transportRation["JX1-69"] + ration;
                        else if (material.Weight <= 700) transportRation["JX1-70"] = transportRation["JX1-70"] + ration;
                        else if (material.Weight <= 1000) transportRation["JX1-71"] = transportRation["JX1-71"] + ration;
                        else if (material.Weight <= 2000) transportRation["JX1-72"] = transportRation["JX1-72"] + ration;
                        else transportRation["JX1-73"] = transportRation["JX1-73"] + ration;
                    }
                    break;
                case "金具、绝缘子、零星钢材":
                    // These three classes ignore weight and choose only by distance band, with the
                    // same step of 19 between bands.
                    if (transportItem.LaborDistance <= 0.5M) transportRation["JX1-17"] = transportRation["JX1-17"] + ration;
                    else if (transportItem.LaborDistance <= 1) transportRation["JX1-36"] = transportRation["JX1-36"] + ration;
                    else if (transportItem.LaborDistance <= 2) transportRation["JX1-55"] = transportRation["JX1-55"] + ration;
                    else transportRation["JX1-74"] = transportRation["JX1-74"] + ration;
                    break;
                case "塔材":
                    if (transportItem.LaborDistance <= 0.5M) transportRation["JX1-18"] = transportRation["JX1-18"] + ration;
                    else if (transportItem.LaborDistance <= 1) transportRation["JX1-37"] = transportRation["JX1-37"] + ration;
                    else if (transportItem.LaborDistance <= 2) transportRation["JX1-56"] = transportRation["JX1-56"] + ration;
                    else transportRation["JX1-75"] = transportRation["JX1-75"] + ration;
                    break;
                case "砂、石、石灰、水泥、砖、土、水":
                    if (transportItem.LaborDistance <= 0.5M) transportRation["JX1-19"] = transportRation["JX1-19"] + ration;
                    else if (transportItem.LaborDistance <= 1) transportRation["JX1-38"] = transportRation["JX1-38"] + ration;
                    else if (transportItem.LaborDistance <= 2) transportRation["JX1-57"] = transportRation["JX1-57"] + ration;
                    else transportRation["JX1-76"] = transportRation["JX1-76"] + ration;
                    break;
                // Wooden poles and steel tube poles add no labor quantities.
                case "木杆":
                    break;
                case "钢管杆":
                    break;
            }
        }
        
    }
}
