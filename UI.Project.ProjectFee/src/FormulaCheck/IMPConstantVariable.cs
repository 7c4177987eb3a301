/*
 * Gives the category and total-amount variable names that formula checks may use, chosen by
 * sub-project type. Both methods build a new list on every call. The category names depend
 * entirely on the sub-project type, while the totals start from a fixed base and then add
 * type-specific names.
 */
using System.Collections.Generic;
using Base.BaseData;

namespace UI.Project.ProjectFee.FormulaCheck
{
    public class IMPConstantVariable
    {
        public static List<string> GetCatalogVariableCodeList(DefineEnum.SubProjectType subProjectType)
        {
            List<string> retList = new List<string>();
            // Substation and communication share one list, and overhead lines and cables share
            // another. The line list drops only the first name, building cost. Any other type
            // matches no case and returns an empty list.
            switch (subProjectType)
            {
                case DefineEnum.SubProjectType.SUBSTATION:      //建筑工程
                case DefineEnum.SubProjectType.COMMUNICATION:       //站内工程
                    retList.Add("建筑工程费");
                    retList.Add("安装工程费");
                    retList.Add("拆除工程费");
                    retList.Add("设备购置费");
                    retList.Add("甲供材料费");
                    retList.Add("甲供设备费");
                    break;
                case DefineEnum.SubProjectType.OVERHEADLINES:    //架空线路
                case DefineEnum.SubProjectType.CABLES:            //电缆线路
                    retList.Add("安装工程费");
                    retList.Add("拆除工程费");
                    retList.Add("设备购置费");
                    retList.Add("甲供材料费");
                    retList.Add("甲供设备费");
                    break;
            }
            return retList;
        }


        /// <summary>
        /// 返回可用的合计金额常量
        /// </summary>
        /// <returns></returns>
        public static List<string> GetTotalFeeVariableList(DefineEnum.SubProjectType subProjectType)
        {
            List<string> retList = new List<string>();

            // These six names are added for every sub-project type, including types the switch
            // below does not match, so this list is never empty.
            retList.Add("拆除工程费");
            retList.Add("安装工程费");
            retList.Add("其他费用");
            retList.Add("特殊项目");
            retList.Add("各项占静态投资");
            retList.Add("合计");
            // Type-specific names are appended after the common six. A cable project therefore
            // yields seven names and a substation yields eight.
            switch (subProjectType)
            {
                case DefineEnum.SubProjectType.SUBSTATION:      //建筑工程
                case DefineEnum.SubProjectType.COMMUNICATION:       //站内工程
                    retList.Add("建筑工程费");
                    retList.Add("设备购置费");
                    break;
                case DefineEnum.SubProjectType.OVERHEADLINES:    //架空线路
                case DefineEnum.SubProjectType.CABLES:            //电缆线路
                    retList.Add("设备购置费");
                    break;
            }

            return retList;
        }


    }
}
