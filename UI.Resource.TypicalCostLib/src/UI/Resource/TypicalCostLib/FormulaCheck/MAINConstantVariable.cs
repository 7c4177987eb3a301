/*
 * Returns fixed name lists for catalog variables (four names) and total-fee variables (six names),
 * each newly created on every call.
 */
using System.Collections.Generic;

namespace UI.Resource.TypicalCostLib.FormulaCheck
{
    public class MAINConstantVariable
    {
        public static List<string> GetCatalogVariableCodeList()
        {
            return new List<string> { "检修工程费", "配件购置费", "甲供材料费", "甲供设备费" };
        }

        public static List<string> GetTotalFeeVariableList()
        {
            return new List<string> { "检修工程费", "配件购置费", "其他费用", "特殊项目", "各项占静态投资", "合计" };
        }
    }
}
