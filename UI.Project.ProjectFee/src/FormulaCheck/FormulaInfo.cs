using System.Collections.Generic;
using Base.BaseData;

namespace UI.Project.ProjectFee.FormulaCheck
{
    /// <summary>
    /// 算是一个用于显示的公式信息
    /// </summary>
    public class FormulaInfoForShow : FormulaInfo
    {
        /// <summary>
        /// 替换的内容
        /// </summary>
        public string FristName = "";
        /// <summary>
        /// 第二替换的
        /// </summary>
        public string SecondName = "";
    }

    /// <summary>
    /// 菜单信息
    /// </summary>
    public class MenuInfo
    {
        /// <summary>
        /// 菜单名字
        /// </summary>
        public string MenuName;
        /// <summary>
        /// 一个菜单对应的公式信息
        /// </summary>
        public List<FormulaInfo> MenuBaseData;
    }
}
