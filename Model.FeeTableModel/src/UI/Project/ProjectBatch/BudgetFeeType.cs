/*
 * Cost categories for a project budget, numbered from 1, with 0 reserved for an unknown type.
 */
namespace UI.Project.ProjectBatch
{
    /// <summary>
    /// 工程造价项目费用类型枚举
    /// </summary>
    public enum BudgetFeeType
    {
        UNKNOW = 0,
            //工程费
        BUILD_FEE = 1,
        EQUIPMENT_FEE = 2,
        INSTALL_FEE = 3,
        OTHER_FEE = 4,
        DIFF_FEE = 5,
        SPECIAL_FEE = 6,
        DYNAMIC_FEE = 7,
    }
}
