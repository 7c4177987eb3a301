using Base.BaseSetting;

namespace ZalsaZa
{
    /// <summary>
    /// 工程窗口发给各页签控件的命令，值为页签控件 CurrentUICommand 处理的命令号
    /// </summary>
    public enum FormCommandType
    {
        /// <summary>选中页签</summary>
        SelectTab = UIEventCommand.OnActive,
        /// <summary>离开页签</summary>
        LeaveTab = UIEventCommand.OnLeave,
        /// <summary>转为结算工程后刷新工具栏及编制说明</summary>
        RefreshToolbar = UIEventCommand.OnRefreshSettlement
    }
}
