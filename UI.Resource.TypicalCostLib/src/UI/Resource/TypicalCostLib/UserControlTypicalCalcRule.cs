namespace UI.Resource.TypicalCostLib
{
    /// <summary>
    /// 典型造价清单的计算规则: 与标准设计库的计算规则控件相同
    /// </summary>
    public class UserControlTypicalCalcRule : UI.Resource.StandardDesignLib.UserControlCalcRule
    {
    }
}
