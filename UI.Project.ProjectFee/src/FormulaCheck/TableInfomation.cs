using Base.BaseData;

namespace UI.Project.ProjectFee.FormulaCheck
{
    /// <summary>
    /// 记录当前计价表的信息
    /// </summary>
    public class TableInfomation
    {
        /// <summary>
        /// 软件类型
        /// </summary>
        public DefineEnum.SoftType TableSoftType = default(DefineEnum.SoftType);
        /// <summary>
        /// 分部类型
        /// </summary>
        public DefineEnum.SubProjectType TableSubProjectType = default(DefineEnum.SubProjectType);
        /// <summary>
        /// 工程类型
        /// </summary>
        public DefineEnum.ProjectType TableProjectType = default(DefineEnum.ProjectType);
        /// <summary>
        /// 计价方式(原有的概算，预算，结算)
        /// </summary>
        public DefineEnum.ProjectMode TableProjectMode = default(DefineEnum.ProjectMode);
    }
}
