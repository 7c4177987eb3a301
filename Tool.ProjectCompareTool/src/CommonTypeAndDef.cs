using Plugin.TypicalCostPlugin;

namespace Tool.ProjectCompareTool
{
    /// <summary>
    /// 窗体关闭事件
    /// </summary>
    public delegate void FormDlgClose(object obj );

    /// <summary>
    /// 更新状态栏
    /// </summary>
    /// <param name="leftQty">true:左边要求更新</param>
    public delegate void UpdateStatusBarEventHandler(QuantityPackEntity curPackQty, bool leftQty);
}
