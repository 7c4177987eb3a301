using Model.ProjectModel;
using Model.FeeTableModel;

namespace UI.Project.ProjectFee
{
    /// <summary>
    /// The numeric values are given explicitly; OtherType is the default in ProjectVariable.Init.
    /// </summary>
    public enum CheckerType
    {
        /// <summary>
        /// 招标表中计算其它费信息的表
        /// </summary>
        TotalFeeTender = 0,
        /// <summary>
        /// 其它费
        /// </summary>
        OtherFee = 1,
        /// <summary>
        /// 其他所有
        /// </summary>
        OtherType = 2
    }
}
