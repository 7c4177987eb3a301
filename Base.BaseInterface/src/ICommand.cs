namespace Base.BaseInterface
{
    /// <summary>
    /// Both notices pass the command itself so one handler can serve many commands.
    /// </summary>
    public delegate void OnExecuteCompleteEventHandler(ICommand Command);
    public delegate void OnUndoCompleteEventHandler(ICommand Command);

    /// <summary>
    /// 命令接口
    /// </summary>
    public interface ICommand
    {
        /// <summary>
        /// 执行的命令集
        /// </summary>
        object RefreshData { get; set;}

        /// <summary>
        /// 重做
        /// </summary>
        /// <returns>运算成功返回True 反之返回false</returns>
        bool Redo();

        /// <summary>
        /// 撤销
        /// </summary>
        /// <returns>撤销成功返回True 反之返回false</returns>
        bool Undo();      
    }

    /// <summary>
    /// Commands report completion through this observer instead of raising events themselves.
    /// </summary>
    public interface ICommandObserver
    {
        /// <summary>
        /// 执行完成的事件，具体项目使用
        /// </summary>
        event OnExecuteCompleteEventHandler OnExecuteComplete;

        /// <summary>
        /// 撤销完成的事件，具体项目使用
        /// </summary>
        event OnUndoCompleteEventHandler OnUndoComplete;

        /// <summary>
        /// 通知完成数据
        /// </summary>
        /// <param name="Command">命令对象</param>
        void ExecuteComplete(ICommand Command);

        /// <summary>
        /// 通知撤销完成数据
        /// </summary>
        /// <param name="Command">命令对象</param>
        void UndoComplete(ICommand Command);
    }
}
