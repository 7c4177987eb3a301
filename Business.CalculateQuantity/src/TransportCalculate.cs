/*
 * Turns a catalog's materials into transport quota amounts keyed by codes PX1-1 to PX1-51.
 * CalculateTransport filters the catalog's materials and groups them by transport type.
 * SetTransportRtion totals each group's weight and looks up its TransportItemEntity by catalog
 * type name and group key. SetLaborTransit, SetCarTransit and SetShipTransit then add loading,
 * truck and ship amounts into one shared dictionary. Because every write adds rather than assigns,
 * groups that map to the same category accumulate under the same code. Calculate from ICalculate
 * returns at once, so only CalculateTransport produces results.
 */
using System.Collections.Generic;
using System.Linq;
using Base.BaseSetting;
using Base.BaseInterface;
using Base.BaseData;
using Model.ProjectModel;

namespace Business.CalculateQuantity
{
    /// <summary>
    /// 运输费工程量计算
    /// </summary>
    public class TransportCalculate : ICalculate
    {
        /// <summary>
        /// Supplies ProjectMode, which decides whether a catalog is skipped, and TransportTypeList,
        /// which gives the rates and distances per catalog type and transport type.
        /// </summary>
        private ProjectEntity m_project;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="project"></param>
        public TransportCalculate(ProjectEntity project)
        {
            this.m_project = project;
        }

        /// <summary>
        /// 接口方法
        /// </summary>
        public void Calculate()
        {
            //运输费计算工程量取消计算
            return;
        }

        /// <summary>
        /// 计算运输费工程量并返回各项运输比例
        /// </summary>
        /// <param name="catalog"></param>
        public IDictionary<string, decimal> CalculateTransport(CatalogEntity catalog)
        {
            // An empty dictionary, not null, is returned for a null catalog or for a combination
            // catalog in bill mode.
            IDictionary<string, decimal> transportRation = new DictionaryExtend<string, decimal>();

            //非220：已建+地方管理费计算的结果，不再计算运输费
            if (catalog == null || (catalog.TypeID == DefineEnum.QuantityType.COMBINATION
                && m_project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL))
            {
                return transportRation;
            }

            // Keeps MaterialEntity items that are not MixtureRatioEntity, have a nonzero amount
            // and positive weight, grouped by TransportType, which later selects the transport
            // item.
            IEnumerable<IGrouping<string, MaterialEntity>> materialGroup =
                from mat in catalog.GetEnumerator()
                where mat is MaterialEntity && !(mat is MixtureRatioEntity) && mat.Amount != 0 && ((MaterialEntity)mat).Weight > 0
                group mat as MaterialEntity by ((MaterialEntity)mat).TransportType;

            //分类计算所有涉及运输计算的材料运输比例
            foreach (var materialList in materialGroup)
            {
                // Every group writes into the same transportRation, so amounts from several groups
                // add up under shared codes.
                SetTransportRtion(transportRation, materialList, catalog.GetCatalogTypeName());
            }

            return transportRation;
        }

        private void SetTransportRtion(IDictionary<string, decimal> transportRation, IGrouping<string, MaterialEntity> materialList, string catalogType)
        {
            // Item weight is weight times amount, raised by UllageRate as a percent and multiplied
            // by PackRate, with PackRate 0 taken as 1; e.g. weight 2, amount 10, UllageRate 5,
            // PackRate 0 gives 2 × 10 × 1.05 × 1 = 21.
            decimal weight = materialList.Sum(p => p.Weight * p.Amount * (1 + p.UllageRate / 100) * (p.PackRate == 0? 1 : p.PackRate));
            // A zero total, possible when amounts of opposite sign cancel, adds nothing.
            if (weight == 0) return;

            // The item is found by catalog type name, then by the group's TransportType; a null
            // item means the group adds nothing.
            TransportItemEntity transportItem = m_project.TransportTypeList[catalogType][materialList.Key];
            if (transportItem == null) return;

            //装卸
            if (transportItem.LaborRate > 0 && transportItem.LaborDistance > 0)
            {
                // The three modes are tested separately, so one group can add labor, car and ship
                // amounts together; a mode is skipped when its rate or distance is zero or less.
                SetLaborTransit(transportRation, weight, transportItem);
            }

            //汽运
            if (transportItem.CarRate > 0 && transportItem.CarDistance > 0)
            {
                SetCarTransit(transportRation, weight, transportItem);
            }

            //船运
            if (transportItem.ShipRate > 0 && transportItem.ShipDistance > 0)
            {
                SetShipTransit(transportRation, weight, transportItem);
            }
        }
        #region 计算定额
        private void SetShipTransit(IDictionary<string, decimal> transportRation, decimal weight, TransportItemEntity transportItem)
        {
            // Distances below 1 are raised to 1 for the distance-weighted amount, so a distance of
            // 0.4 makes transitProportion equal transitCount.
            decimal overMarkDis = transportItem.ShipDistance > 1 ? transportItem.ShipDistance : 1;

            // E.g. weight 21, ShipRate 50, ShipDistance 3 gives transitCount 21 × 50 / 100000 =
            // 0.0105 and transitProportion 0.0105 × 3 = 0.0315.
            decimal transitCount = weight * transportItem.ShipRate / 100000;
            decimal transitProportion = weight * transportItem.ShipRate * overMarkDis / 100000;

            // Each ParentName maps to two codes, the first taking the count and the second the
            // distance-weighted amount; a ParentName not listed adds nothing.
            switch (transportItem.ParentName)
            {
                case "混凝土杆":
                    transportRation["PX1-38"] += transitCount;
                    transportRation["PX1-39"] += transitProportion;
                    break;
                case "混凝土预制品":
                    transportRation["PX1-40"] += transitCount;
                    transportRation["PX1-41"] += transitProportion;
                    break;
                case "木杆":
                    transportRation["PX1-42"] += transitCount;
                    transportRation["PX1-43"] += transitProportion;
                    break;
                case "塔材":
                    transportRation["PX1-44"] += transitCount;
                    transportRation["PX1-45"] += transitProportion;
                    break;
                case "线材":
                    transportRation["PX1-46"] += transitCount;
                    transportRation["PX1-47"] += transitProportion;
                    break;
                case "金具、绝缘子、零星钢材":
                    transportRation["PX1-48"] += transitCount;
                    transportRation["PX1-49"] += transitProportion;
                    break;
                case "砂、石、石灰、水泥、砖、土、水":
                    transportRation["PX1-50"] += transitCount;
                    transportRation["PX1-51"] += transitProportion;
                    break;
            }
        }

        /// <summary>
        /// Same formulas as SetShipTransit on the car rate and distance, writing PX1-22 to PX1-37;
        /// unlike the ship mapping it has a 钢管杆 entry.
        /// </summary>
        private void SetCarTransit(IDictionary<string, decimal> transportRation, decimal weight, TransportItemEntity transportItem)
        {
            decimal overMarkDis = transportItem.CarDistance > 1 ? transportItem.CarDistance : 1;

            decimal transitCount = weight * transportItem.CarRate / 100000;
            decimal transitProportion = weight * transportItem.CarRate * overMarkDis / 100000;

            switch (transportItem.ParentName)
            {
                case "混凝土杆":
                    transportRation["PX1-22"] += transitCount;
                    transportRation["PX1-23"] += transitProportion;
                    break;
                case "混凝土预制品":
                    transportRation["PX1-24"] += transitCount;
                    transportRation["PX1-25"] += transitProportion;
                    break;
                case "木杆":
                    transportRation["PX1-26"] += transitCount;
                    transportRation["PX1-27"] += transitProportion;
                    break;
                case "钢管杆":
                    transportRation["PX1-28"] += transitCount;
                    transportRation["PX1-29"] += transitProportion;
                    break;
                case "塔材":
                    transportRation["PX1-30"] += transitCount;
                    transportRation["PX1-31"] += transitProportion;
                    break;
                case "线材":
                    transportRation["PX1-32"] += transitCount;
                    transportRation["PX1-33"] += transitProportion;
                    break;
                case "金具、绝缘子、零星钢材":
                    transportRation["PX1-34"] += transitCount;
                    transportRation["PX1-35"] += transitProportion;
                    break;
                case "砂、石、石灰、水泥、砖、土、水":
                    transportRation["PX1-36"] += transitCount;
                    transportRation["PX1-37"] += transitProportion;
                    break;
            }
        }

        private void SetLaborTransit(IDictionary<string, decimal> transportRation, decimal weight, TransportItemEntity transportItem)
        {
            // No floor at 1 here, so a short distance shrinks the amount; e.g. weight 21,
            // LaborRate 50, LaborDistance 0.5 gives 21 × 50 × 0.5 / 100000 = 0.00525.
            decimal transitProportion = weight * transportItem.LaborRate * transportItem.LaborDistance / 100000;

            // Distance picks the band: up to 0.5 uses PX1-1 to PX1-7, over 0.5 up to 1 uses PX1-8
            // to PX1-14, above 1 uses PX1-15 to PX1-21; e.g. 线材 at 0.8 goes to PX1-12.
            switch (transportItem.ParentName)
            {
                case "混凝土杆":
                    if (transportItem.LaborDistance <= 0.5M) transportRation["PX1-1"] += transitProportion;
                    else if (transportItem.LaborDistance <= 1M) transportRation["PX1-8"] += transitProportion;
                    else transportRation["PX1-15"] += transitProportion;
                    break;
                case "混凝土预制品":
                    if (transportItem.LaborDistance <= 0.5M) transportRation["PX1-2"] += transitProportion;
                    else if (transportItem.LaborDistance <= 1) transportRation["PX1-9"] += transitProportion;
                    else transportRation["PX1-16"] += transitProportion;
                    break;
                case "木杆":
                    if (transportItem.LaborDistance <= 0.5M) transportRation["PX1-3"] += transitProportion;
                    else if (transportItem.LaborDistance <= 1) transportRation["PX1-10"] += transitProportion;
                    else transportRation["PX1-17"] += transitProportion;
                    break;
                case "塔材":
                // This label shares the 塔材 codes, so both accumulate into PX1-4, PX1-11 or PX1-18.
                case "钢筋、型钢(成品、半成品)(用于塔材)":
                    if (transportItem.LaborDistance <= 0.5M) transportRation["PX1-4"] += transitProportion;
                    else if (transportItem.LaborDistance <= 1) transportRation["PX1-11"] += transitProportion;
                    else transportRation["PX1-18"] += transitProportion;
                    break;
                case "线材":
                    if (transportItem.LaborDistance <= 0.5M) transportRation["PX1-5"] += transitProportion;
                    else if (transportItem.LaborDistance <= 1M) transportRation["PX1-12"] += transitProportion;
                    else transportRation["PX1-19"] += transitProportion;
                    break;
                case "金具、绝缘子、零星钢材":
                    if (transportItem.LaborDistance <= 0.5M) transportRation["PX1-6"] += transitProportion;
                    else if (transportItem.LaborDistance <= 1) transportRation["PX1-13"] += transitProportion;
                    else transportRation["PX1-20"] += transitProportion;
                    break;
                case "砂、石、石灰、水泥、砖、土、水":
                    if (transportItem.LaborDistance <= 0.5M) transportRation["PX1-7"] += transitProportion;
                    else if (transportItem.LaborDistance <= 1) transportRation["PX1-14"] += transitProportion;
                    else transportRation["PX1-21"] += transitProportion;
                    break;
            }
        }
        #endregion
    }
}
