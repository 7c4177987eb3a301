using Plugin.TypicalCostPlugin;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 用于传信息给主页面的状态栏
    /// </summary>
    public delegate void UpdateStatusBarEventHandler(QuantityPackEntity curPackQty, bool leftQty);
}
