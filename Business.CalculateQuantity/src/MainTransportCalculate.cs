/*
 * Works out labour transport quantities for the materials directly under one catalog. Calculate
 * does nothing, so callers use CalculateTransport. It picks a line type from the project's
 * sub-project type, groups the qualifying materials by TransportType and passes each group to
 * SetTransportRtion. That method sums the group's weight and looks up the transport settings in
 * m_project.TransportTypeList by line type and group key. When both labour rate and distance are
 * set, SetLaborTransit adds a quantity under a code chosen by the settings' name and distance.
 */
using System.Collections.Generic;
using System.Linq;
using Model.ProjectModel;
using Model.FeeTableModel;
using Base.BaseSetting;
using Base.BaseInterface;
using Base.BaseData;
using static Base.BaseData.DefineEnum;

namespace Business.CalculateQuantity
{
    /// <summary>
    /// 主材运输计算
    /// </summary>
    public class MainTransportCalculate : ICalculate
    {
        private ProjectEntity m_project;
        public MainTransportCalculate(ProjectEntity project)
        {
            m_project = project;
        }

        public void Calculate()
        {
        }

        /// <summary>
        /// Only overhead-line and cable sub-projects are handled. Any other sub-project type
        /// returns an empty dictionary, and so does a null catalog; the sub-project check comes
        /// first.
        /// </summary>
        public IDictionary<string, decimal> CalculateTransport(CatalogEntity catalog)
        {
            IDictionary<string, decimal> transportRation = new DictionaryExtend<string, decimal>();
            string catalogType = null;
            if (m_project.BaseInfo.ProjectPropertyInfo.SubProjectType == SubProjectType.OVERHEADLINES)
            {
                catalogType = "架空";
            }
            else if (m_project.BaseInfo.ProjectPropertyInfo.SubProjectType == SubProjectType.CABLES)
            {
                catalogType = "电缆";
            }
            else
            {
                return transportRation;
            }
            if (catalog == null)
            {
                return transportRation;
            }
            // Only direct children count, not materials in nested catalogs. A material needs a
            // nonzero Amount and a positive Weight to be included.
            var materialGroup = catalog.Children.Where(mat => mat is MaterialEntity && mat.Amount != 0 
                && (mat as MaterialEntity).Weight > 0).GroupBy(mat => (mat as MaterialEntity).TransportType, mat => mat as MaterialEntity);

            foreach (var materialList in materialGroup)
            {
                SetTransportRtion(transportRation, materialList, catalogType);
            }
            return transportRation;
        }

        private void SetTransportRtion(IDictionary<string, decimal> transportRation, IGrouping<string, MaterialEntity> materialList, string catalogType)
        {
            // The group total sums TotalWeight, while the filter tested Weight, so a group that
            // passed the filter can still total zero and add nothing.
            var weight = materialList.Sum(p=>p.TotalWeight);
            if (weight == 0)
            {
                return;
            }
            var transportItem = m_project.TransportTypeList[catalogType][materialList.Key];

            // No quantity is produced unless the labour rate and the labour distance are both
            // positive.
            if (transportItem.LaborRate > 0 && transportItem.LaborDistance > 0)
            {
                SetLaborTransit(transportRation, weight, transportItem);
            }
        }

        private void SetLaborTransit(IDictionary<string, decimal> transportRation, decimal weight, TransportItemEntity transportItem)
        {
            // Quantity is weight times labour rate times distance, divided by 100000. For example,
            // weight 10000 at rate 50 over distance 2 gives 10.
            decimal value = weight * transportItem.LaborRate * transportItem.LaborDistance / 100000;
            string code = null;
            // The distance bands are up to 0.5, up to 1, up to 2 and above 2, each upper end
            // inclusive; e.g. 塔材 at distance 2 gives XX1-8 and at 2.1 gives XX1-11. A name not
            // listed leaves code null, and nothing is added.
            switch (transportItem.Name)
            {
                case "金具、绝缘子、零星钢材":
                    if (transportItem.LaborDistance <= 0.5M)
                    {
                        code = "XX1-1";
                    }
                    else if (transportItem.LaborDistance <= 1M)
                    {
                        code = "XX1-4";
                    }
                    else if (transportItem.LaborDistance <= 2M)
                    {
                        code = "XX1-7";
                    }
                    else
                    {
                        code = "XX1-10";
                    }
                    break;
                case "塔材":
                    if (transportItem.LaborDistance <= 0.5M)
                    {
                        code = "XX1-2";
                    }
                    else if (transportItem.LaborDistance <= 1M)
                    {
                        code = "XX1-5";
                    }
                    else if (transportItem.LaborDistance <= 2M)
                    {
                        code = "XX1-8";
                    }
                    else
                    {
                        code = "XX1-11";
                    }
                    break;
                case "砂、石、石灰、水泥、砖、土、水":
                case "混凝土杆":
                case "混凝土预制品":
                case "木杆":
                case "线材":
                case "钢管杆":
                    if (transportItem.LaborDistance <= 0.5M)
                    {
                        code = "XX1-3";
                    }
                    else if (transportItem.LaborDistance <= 1M)
                    {
                        code = "XX1-6";
                    }
                    else if (transportItem.LaborDistance <= 2M)
                    {
                        code = "XX1-9";
                    }
                    else
                    {
                        code = "XX1-12";
                    }
                    break;
            }
            if (code != null)
            {
                // Groups whose settings map to the same code are summed into one entry.
                transportRation[code] = transportRation[code] + value;
            }
        }
    }
}
