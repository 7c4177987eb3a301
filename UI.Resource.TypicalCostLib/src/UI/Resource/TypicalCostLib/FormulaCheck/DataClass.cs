using System.Collections.Generic;
using System.Windows.Forms;
using Base.BaseData;
using Base.CustomControls;
using C1.Win.C1Ribbon;
using C1.Win.C1FlexGrid;
using Base.BaseInterface;

namespace UI.Resource.TypicalCostLib.FormulaCheck
{
    /// <summary>
    /// 公式数据表信息类
    /// </summary>
    public class TableInfomation
    {
        /// <summary>
        /// 系统类型
        /// </summary>
        public DefineEnum.SoftType TableSoftType = DefineEnum.SoftType.UNKNOW_TYPE;
        /// <summary>
        /// 子项类型
        /// </summary>
        public DefineEnum.SubProjectType TableSubProjectType = DefineEnum.SubProjectType.UNKNOW_TYPE;
        /// <summary>
        /// 工程类型
        /// </summary>
        public DefineEnum.ProjectType TableProjectType = DefineEnum.ProjectType.UNKNOW_TYPE;
        /// <summary>
        /// 工程模式
        /// </summary>
        public DefineEnum.ProjectMode TableProjectMode = DefineEnum.ProjectMode.UNKNOW_TYPE;
    }
    /// <summary>
    /// 公式信息的显示类
    /// </summary>
    public class FormulaInfoForShow : FormulaInfo
    {
        /// <summary>
        /// 操作人员在数据库中的名字
        /// </summary>
        public string FristName = "";
        /// <summary>
        /// 操作人员的中文名
        /// </summary>
        public string SecondName = "";
    }
    /// <summary>
    /// 构建右击菜单的类
    /// </summary>
    public class MenuInfo
    {
        /// <summary>
        /// 右击菜单的名称
        /// </summary>
        public string MenuName;
        /// <summary>
        /// 右击菜单生成依据的基本信息
        /// </summary>
        public List<FormulaInfo> MenuBaseData;
    }
}
