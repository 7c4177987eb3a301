/*
 * Builds variable-name lists whose contents depend on the sub-project type. One list is for
 * catalog variables and one is for total-fee variables. Each call returns a new list.
 */
using System.Collections.Generic;
using Base.BaseData;

namespace UI.Resource.TypicalCostLib.FormulaCheck
{
    public class IMPConstantVariable
    {
        public static List<string> GetCatalogVariableCodeList(DefineEnum.SubProjectType subProjectType)
        {
            List<string> lstVariables = new List<string>();
            // SUBSTATION and OVERHEADLINES share the five-name set. COMMUNICATION and CABLES get
            // the same set without its first name. Any other type returns an empty list.
            switch (subProjectType)
            {
                case DefineEnum.SubProjectType.SUBSTATION: //变电站
                case DefineEnum.SubProjectType.OVERHEADLINES: //线路
                    lstVariables.Add("建筑工程费");
                    lstVariables.Add("安装工程费");
                    lstVariables.Add("设备购置费");
                    lstVariables.Add("甲供材料费");
                    lstVariables.Add("甲供设备费");
                    break;
                case DefineEnum.SubProjectType.COMMUNICATION: //负荷曲线
                case DefineEnum.SubProjectType.CABLES: //间隔扩建
                    lstVariables.Add("安装工程费");
                    lstVariables.Add("设备购置费");
                    lstVariables.Add("甲供材料费");
                    lstVariables.Add("甲供设备费");
                    break;
            }
            return lstVariables;
        }

        public static List<string> GetTotalFeeVariableList(DefineEnum.SubProjectType subProjectType)
        {
            List<string> lstVariables=new List<string>();
            lstVariables.Add("拆除工程费");
            lstVariables.Add("安装工程费");
            lstVariables.Add("其他费用");
            lstVariables.Add("特殊项目");
            lstVariables.Add("各项占静态投资");
            lstVariables.Add("合计");

            // The six names above are common to every type. SUBSTATION adds two more, giving eight
            // entries. CABLES and OVERHEADLINES add one, giving seven. COMMUNICATION and all other
            // types stay at six.
            switch (subProjectType)
            {
                case DefineEnum.SubProjectType.SUBSTATION: //变电站
                    lstVariables.Add("建筑工程费");
                    lstVariables.Add("设备购置费");
                    break;
                case DefineEnum.SubProjectType.CABLES: //间隔扩建
                case DefineEnum.SubProjectType.OVERHEADLINES: //线路
                    lstVariables.Add("设备购置费");
                    break;
            }
            return lstVariables;
        }
    }
}
