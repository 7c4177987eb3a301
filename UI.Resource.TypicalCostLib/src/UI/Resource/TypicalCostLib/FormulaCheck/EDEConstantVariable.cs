/*
 * Returns fixed lists of variable names: a five-name catalog list and an eleven-name total-fee
 * list, each newly built on every call.
 */
using System.Collections.Generic;

namespace UI.Resource.TypicalCostLib.FormulaCheck
{
    public class EDEConstantVariable
    {
        public static List<string> GetCatalogVariableCodeList()
        {
            return new List<string> { "建筑工程费", "安装工程费", "设备购置费", "甲供材料费", "甲供设备费" };
        }

        public static List<string> GetTotalFeeVariableList()
        {
            return new List<string> { "建筑工程费", "安装工程费", "设备购置费", "其他费用", "特殊项目", "施工费", "甲供材料设备费", "工程量", "单位投资", "各项占静态投资", "合计" };
        }
    }
}
