/*
 * Supplies the fixed category and total-amount variable names for formula checks, with a new list
 * returned on each call.
 */
using System.Collections.Generic;

namespace UI.Project.ProjectFee.FormulaCheck
{
    /// <summary>
    /// 装置性计价验证表达式所用常量
    /// </summary>
    public class MAINConstantVariable
    {
        /// <summary>
        /// 返回可用的类别常量
        /// </summary>
        /// <returns></returns>
        public static List<string> GetCatalogVariableCodeList()
        {
            // There are four category names, and the first two also open the total list.
            List<string> retList = new List<string>() 
            { 
                "检修工程费",
                "配件购置费",

                "甲供材料费",
                "甲供设备费",

            };
            return retList;
        }


        /// <summary>
        /// 返回可用的合计金额常量
        /// </summary>
        /// <returns></returns>
        public static List<string> GetTotalFeeVariableList()
        {
            // There are six total names. The four not shared with the category list are the same
            // four common totals that the sub-project lists always include.
            List<string> retList = new List<string>() 
            { 
                "检修工程费",
                "配件购置费", 
                "其他费用", 
                "特殊项目", 
                "各项占静态投资", 
                "合计",
            };
            return retList;
        }
    }

}
