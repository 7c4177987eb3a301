/*
 * Turns earthwork pit records into quantities keyed by ration code, and Calculate does nothing, so
 * the work is in the static methods. For each soil share of an item, SetEarthWorkParmater supplies
 * gradient and margin, which join the item's hole variables as fb and fy for
 * FormulaUtil.ComputeFormula. The result is stored on the soil entry as SingleEarthDepth.
 * GetRationForEarthWork then picks the code the quantity is added under. The list overload merges
 * per-item results by summing values that share a code.
 */
using System.Collections.Generic;
using Model.ProjectModel;
using Model.FeeTableModel;
using Base.BaseSetting;
using Base.BaseInterface;
using Base.BaseData;

namespace Business.CalculateQuantity
{
    /// <summary>
    /// 土石方计算
    /// </summary>
    public class EarthWorkCalulate : ICalculate
    {
        private ProjectEntity m_project;
        /// <summary>
        /// Only stores the project; none of the static methods read it.
        /// </summary>
        public EarthWorkCalulate(ProjectEntity project)
        {
            m_project = project;
        }

        public void Calculate()
        {
        }

        /// <summary>
        /// Items are processed one by one and their dictionaries merged. The sum reads each key
        /// through the DictionaryExtend indexer before that key is first written, so that type's
        /// indexer decides the starting value for a new code. An empty list gives an empty
        /// dictionary.
        /// </summary>
        public static IDictionary<string, decimal> CalculateEarthWork(List<EarthWorkEntity> earthWorkList)
        {
            IDictionary<string, decimal> transportRation = new DictionaryExtend<string, decimal>();
            foreach (var earthItem in earthWorkList)
            {
                foreach (var kvp in CalculateEarthWork(earthItem))
                {
                    transportRation[kvp.Key] = transportRation[kvp.Key] + kvp.Value;
                }
            }
            return transportRation;
        }

        /// <summary>
        /// Also writes SingleEarthDepth onto each soil entry it uses. An item with Amount 0 returns
        /// at once and leaves its soil entries untouched. Soil shares with Percent 0 are skipped
        /// and are not updated either.
        /// </summary>
        public static IDictionary<string, decimal> CalculateEarthWork(EarthWorkEntity earthItem)
        {
            IDictionary<string, decimal> transportRation = new DictionaryExtend<string, decimal>();
            if (earthItem.Amount == 0)
            {
                return transportRation;
            }

            var depth = earthItem.HoleDepth;
            var holeType = earthItem.Holetype;
            string soilType = null;
            IList<Variable> variables = null;
            decimal gradient;
            decimal margin;
            string ration = null;
            foreach (var soil in earthItem.SoilPercentList)
            {
                if (soil.Percent == 0)
                {
                    continue;
                }
                soilType = soil.Name;
                // A fresh list per soil keeps the fy and fb pair of a previous soil out of the
                // variables; the hole variables are copied into new Variable objects rather than
                // shared.
                variables = new List<Variable>();
                foreach (var variable in earthItem.HoleVariableList)
                {
                    variables.Add(new Variable() { Code = variable.Code, Value = variable.Value });
                }
                SetEarthWorkParmater(soilType, depth, out gradient, out margin);
                variables.Add(new Variable() { Code = "fy", Value = margin });
                variables.Add(new Variable() { Code = "fb", Value = gradient });
                // The formula text comes from the item and can use the hole variables and fy and
                // fb by their codes.
                soil.SingleEarthDepth = FormulaUtil.ComputeFormula(earthItem.Formula, variables);
                // A bridle item adds a flat 0.2 to the per-pit result, and that raised value is
                // both stored and used in the quantity below.
                if (earthItem.IsBridle)
                {
                    soil.SingleEarthDepth += 0.2M;
                }
                ration = GetRationForEarthWork(soilType, depth, earthItem.Holetype);
                // Per-pit result times pit count times soil share; e.g. SingleEarthDepth 3.5,
                // Amount 4 and Percent 60 add 3.5 × 4 × 60 / 100 = 8.4 under the chosen code.
                // Soils that map to the same code are summed.
                transportRation[ration] = transportRation[ration] + (soil.SingleEarthDepth) * earthItem.Amount * soil.Percent / 100;
            }
            return transportRation;
        }

        /// <summary>
        /// Sets gradient and margin for a soil type. 普通土, 坚土, 松砂石 and 水坑 use depth bands: up to 2,
        /// above 2 up to 3, and above 3. Depth exactly 2 takes the first band and exactly 3 the
        /// second. For example, 普通土 at depth 2.5 gets gradient 0.3 and margin 0.2. The other listed
        /// types get zero gradient and a fixed margin at any depth.
        /// </summary>
        public static void SetEarthWorkParmater(string soilType, decimal depth, out decimal gradient, out decimal margin)
        {
            switch (soilType)
            {
                case "普通土":
                    if (depth <= 2)
                    {
                        gradient = 0.17M;
                    }
                    else if (depth > 2 && depth <= 3)
                    {
                        gradient = 0.3M;
                    }
                    else
                    {
                        gradient = 0.45M;
                    }
                    margin = 0.2M;
                    break;
                case "坚土":
                    if (depth <= 2)
                    {
                        gradient = 0.1M;
                    }
                    else if (depth > 2 && depth <= 3)
                    {
                        gradient = 0.22M;
                    }
                    else
                    {
                        gradient = 0.3M;
                    }
                    margin = 0.2M;
                    break;
                case "松砂石":
                    if (depth <= 2)
                    {
                        gradient = 0.22M;
                    }
                    else if (depth > 2 && depth <= 3)
                    {
                        gradient = 0.33M;
                    }
                    else
                    {
                        gradient = 0.60M;
                    }
                    margin = 0.2M;
                    break;
                case "泥水坑":
                    gradient = 0M;
                    margin = 0.3M;
                    break;
                case "流砂坑":
                    gradient = 0M;
                    margin = 0.3M;
                    break;
                case "岩石(开凿)有模板":
                    gradient = 0M;
                    margin = 0.2M;
                    break;
                case "岩石(爆破)有模板":
                    gradient = 0M;
                    margin = 0.2M;
                    break;
                case "岩石(开凿)无模板":
                    gradient = 0M;
                    margin = 0.1M;
                    break;
                case "岩石(爆破)无模板":
                    gradient = 0M;
                    margin = 0.1M;
                    break;
                case "干砂坑":
                    gradient = 0M;
                    margin = 0.3M;
                    break;
                // 水坑 takes the same bands and values as 普通土.
                case "水坑":
                    if (depth <= 2)
                    {
                        gradient = 0.17M;
                    }
                    else if (depth > 2 && depth <= 3)
                    {
                        gradient = 0.3M;
                    }
                    else
                    {
                        gradient = 0.45M;
                    }
                    margin = 0.2M;
                    break;
                // Any unlisted soil type, null included, gets zero gradient and zero margin, so
                // the formula sees fb and fy as 0.
                default:
                    depth = 0M;
                    gradient = 0M;
                    margin = 0M;
                    break;
            }
        }

        /// <summary>
        /// Picks the code in two stages. A recognised hole type returns from its own table. Any
        /// other hole type falls past the first switch to a table keyed by soil type and depth
        /// band. Unmatched combinations return an empty string, which CalculateEarthWork still uses
        /// as a dictionary key.
        /// </summary>
        public static string GetRationForEarthWork(string soilType, decimal depth, string holetype)
        {
            switch (holetype)
            {
                case "接地槽":
                    switch (soilType)
                    {
                        case "普通土":
                            return "PX2-34";
                        case "坚土":
                            return "PX2-35";
                        case "松砂石":
                        case "干砂坑":
                            return "PX2-36";
                        case "水坑":
                        case "流砂坑":
                        case "泥水坑":
                            return "PX2-37";
                        case "岩石(爆破)无模板":
                        case "岩石(爆破)有模板":
                            return "PX2-38";
                        case "岩石(开凿)无模板":
                        case "岩石(开凿)有模板":
                            return "PX2-39";
                        default:
                            return "";
                    }
                case "排水沟":
                    switch (soilType)
                    {
                        case "普通土":
                            return "PX2-40";
                        case "坚土":
                            return "PX2-41";
                        case "松砂石":
                        case "干砂坑":
                            return "PX2-42";
                        case "水坑":
                        case "流砂坑":
                        case "泥水坑":
                            return "PX2-43";
                        case "岩石(爆破)无模板":
                        case "岩石(爆破)有模板":
                            return "PX2-44";
                        case "岩石(开凿)无模板":
                        case "岩石(开凿)有模板":
                            return "PX2-45";
                        default:
                            return "";
                    }
                // 尖峰 and 基面 share every code except the one for blasted rock. Neither lists 水坑,
                // 流砂坑 or 泥水坑, so those soils return the empty string for these hole types.
                case "尖峰":
                    switch (soilType)
                    {
                        case "普通土":
                            return "PX2-46";
                        case "坚土":
                            return "PX2-47";
                        case "松砂石":
                        case "干砂坑":
                            return "PX2-48";
                        case "岩石(爆破)无模板":
                        case "岩石(爆破)有模板":
                            return "PX2-49";
                        case "岩石(开凿)无模板":
                        case "岩石(开凿)有模板":
                            return "PX2-51";
                        default:
                            return "";
                    }
                case "基面":
                    switch (soilType)
                    {
                        case "普通土":
                            return "PX2-46";
                        case "坚土":
                            return "PX2-47";
                        case "松砂石":
                        case "干砂坑":
                            return "PX2-48";
                        case "岩石(爆破)无模板":
                        case "岩石(爆破)有模板":
                            return "PX2-50";
                        case "岩石(开凿)无模板":
                        case "岩石(开凿)有模板":
                            return "PX2-51";
                        default:
                            return "";
                    }
                // 掏挖式 ignores soil type and splits only at depth 2, with depth exactly 2 giving
                // PX2-B1.
                case "掏挖式":
                    if (depth <= 2)
                    {
                        return "PX2-B1";
                    }
                    else
                    {
                        return "PX2-B2";
                    }
            }
            // Reached for any hole type not matched above, null included. Every soil type here is
            // split into three depth bands: up to 2, up to 3, above 3. For example, 坚土 at depth
            // 2.5 gives PX2-11. The 有模板 and 无模板 variants of each rock type share their codes.
            switch (soilType)
            {
                case "普通土":
                    if (depth <= 2)
                    {
                        return "PX2-7";
                    }
                    else if (depth <= 3)
                    {
                        return "PX2-8";
                    }
                    else
                    {
                        return "PX2-9";
                    }
                case "坚土":
                    if (depth <= 2)
                    {
                        return "PX2-10";
                    }
                    else if (depth <= 3)
                    {
                        return "PX2-11";
                    }
                    else
                    {
                        return "PX2-12";
                    }
                case "松砂石":
                    if (depth <= 2)
                    {
                        return "PX2-13";
                    }
                    else if (depth <= 3)
                    {
                        return "PX2-14";
                    }
                    else
                    {
                        return "PX2-15";
                    }
                case "岩石(爆破)无模板":
                case "岩石(爆破)有模板":
                    if (depth <= 2)
                    {
                        return "PX2-16";
                    }
                    else if (depth <= 3)
                    {
                        return "PX2-17";
                    }
                    else
                    {
                        return "PX2-18";
                    }
                case "岩石(开凿)无模板":
                case "岩石(开凿)有模板":
                    if (depth <= 2)
                    {
                        return "PX2-19";
                    }
                    else if (depth <= 3)
                    {
                        return "PX2-20";
                    }
                    else
                    {
                        return "PX2-21";
                    }
                case "泥水坑":
                    if (depth <= 2)
                    {
                        return "PX2-22";
                    }
                    else if (depth <= 3)
                    {
                        return "PX2-23";
                    }
                    else
                    {
                        return "PX2-24";
                    }
                case "水坑":
                    if (depth <= 2)
                    {
                        return "PX2-25";
                    }
                    else if (depth <= 3)
                    {
                        return "PX2-26";
                    }
                    else
                    {
                        return "PX2-27";
                    }
                case "流砂坑":
                    if (depth <= 2)
                    {
                        return "PX2-28";
                    }
                    else if (depth <= 3)
                    {
                        return "PX2-29";
                    }
                    else
                    {
                        return "PX2-30";
                    }
                case "干砂坑":
                    if (depth <= 2)
                    {
                        return "PX2-31";
                    }
                    else if (depth <= 3)
                    {
                        return "PX2-32";
                    }
                    else
                    {
                        return "PX2-33";
                    }
                default:
                    return "";
            }
        }
    }
}
