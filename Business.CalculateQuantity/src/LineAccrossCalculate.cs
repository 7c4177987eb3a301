/*
 * Turns a tree of line-crossing types into quantities keyed by supplementary bill codes. The
 * static CalculateAccross reads the root's direct children, maps each crossing type name to one
 * code and adds that child's crossing count to the code's running total. Several names share one
 * code, so their counts merge into a single quantity.
 */
using System.Collections.Generic;
using Model.ProjectModel;
using Base.BaseData;
using Data.DataAccess;
using Base.BaseSetting;
using Base.BaseInterface;
using System.Collections;

namespace Business.CalculateQuantity
{
    /// <summary>
    /// 线路跨越计算类
    /// </summary>
    public class LineAccrossCalculate : ICalculate
    {
        ProjectEntity m_project;

        public LineAccrossCalculate(ProjectEntity project)
        {
            m_project = project;
        }

        public void Calculate()
        {
        }

        /// <summary>
        /// 根据线路跨越树计算界面补充清单编码
        /// </summary>
        /// <param name="accrossTypeRoot"></param>
        /// <returns></returns>
        public static IDictionary<string, decimal> CalculateAccross(AccrossTypeEntity accrossTypeRoot)
        {
            // Starts empty. A null root returns it unchanged, so callers get a dictionary rather
            // than null.
            IDictionary<string, decimal> dictAccross = new DictionaryExtend<string, decimal>();
            if (accrossTypeRoot == null)
            {
                return dictAccross;
            }
            // Only direct children are read and deeper descendants are not visited. Names that
            // match no case below are ignored.
            foreach (AccrossTypeEntity accross in accrossTypeRoot.Children)
            {
                // Zero counts are skipped so they never write an entry. Negative counts are not
                // filtered and are added like any other.
                if (accross.AccrossNumber == 0)
                {
                    continue;
                }
                // Grouping example: children 房屋 with 3 and 经济作物 with 2 both land on PX5-39, which
                // ends at 5. River crossings are split by conductor section (150 or 300 mm2) and
                // by river width band into six separate codes.
                switch (accross.AccrossTypeName)
                {
                    case "经济作物":
                    case "房屋":
                        dictAccross["PX5-39"] += accross.AccrossNumber;
                        break;
                    case "电力":
                    case "公路":
                    case "通信":
                        dictAccross["PX5-40"] += accross.AccrossNumber;
                        break;
                    case "铁路":
                        dictAccross["PX5-41"] += accross.AccrossNumber;
                        break;
                    case "河流(导线截面积150mm2以内、河宽50m以内)":
                        dictAccross["PX5-42"] += accross.AccrossNumber;
                        break;
                    case "河流(导线截面积150mm2以内、河宽150m以内)":
                        dictAccross["PX5-43"] += accross.AccrossNumber;
                        break;
                    case "河流(导线截面积150mm2以内、河宽150m以上)":
                        dictAccross["PX5-44"] += accross.AccrossNumber;
                        break;
                    case "河流(导线截面积300mm2以内、河宽50m以内)":
                        dictAccross["PX5-45"] += accross.AccrossNumber;
                        break;
                    case "河流(导线截面积300mm2以内、河宽150m以内)":
                        dictAccross["PX5-46"] += accross.AccrossNumber;
                        break;
                    case "河流(导线截面积300mm2以内、河宽150m以上)":
                        dictAccross["PX5-47"] += accross.AccrossNumber;
                        break;
                }
            }

            return dictAccross;
        }
    }
}
