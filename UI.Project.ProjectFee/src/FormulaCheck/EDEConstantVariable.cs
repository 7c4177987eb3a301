/*
 * Supplies the fixed lists of variable names that formula checks may use. One list holds category
 * constants and the other holds total-amount constants, and each call builds a fresh list.
 */
using System.Collections.Generic;

namespace UI.Project.ProjectFee.FormulaCheck
{
    /// <summary>
    /// 装置性计价验证表达式所用常量
    /// </summary>
    public class EDEConstantVariable
    {
        /// <summary>
        /// 返回可用的类别常量
        /// </summary>
        /// <returns></returns>
        public static List<string> GetCatalogVariableCodeList()
        {
            // There are seven category names. The total list shares the first three but none of
            // the remaining four.
            List<string> retList = new List<string>() 
            { 
                "建筑工程费",
                "安装工程费",
                "设备购置费",

                "甲供材料费",
                "甲供设备费",
                "建筑含税价差",
                "安装含税价差",

            };
            return retList;
        }


        /// <summary>
        /// 返回可用的合计金额常量
        /// </summary>
        /// <returns></returns>
        public static List<string> GetTotalFeeVariableList()
        {
            // There are eleven total names, and the list does not depend on any project setting. A
            // new list is returned each time, so callers may modify it without affecting later
            // calls.
            List<string> retList = new List<string>() 
            { 
                "建筑工程费",
                "安装工程费", 
                "设备购置费", 
                "其他费用", 
                "特殊项目", 
                "施工费", 
                "甲供材料设备费", 
                "工程量", 
                "单位投资",
                "各项占静态投资", 
                "合计",
            };
            return retList;
        }
    }
}
