/*
 * Relays command completion notices to subscribers: callers register handlers through the two
 * events, and ExecuteComplete or UndoComplete invokes every handler on the matching delegate with
 * the given command. With no subscribers, both notify methods do nothing.
 */
namespace Base.BaseInterface
{
    public class InvaidCommandObserver : ICommandObserver
    {
        /// <summary>
        /// 执行完成回调事件
        /// </summary>
        private OnExecuteCompleteEventHandler OnExecuteCompleteEvent;

        /// <summary>
        /// 执行完成的事件，具体项目使用
        /// </summary> 
        public event OnExecuteCompleteEventHandler OnExecuteComplete
        {
            add
            {
                // Combines into the multicast delegate, so a handler added twice runs twice per
                // notice.
                OnExecuteCompleteEvent += value;
            }
            remove
            {
                OnExecuteCompleteEvent -= value;
            }
        }

        /// <summary>
        /// 撤销完成回调事件
        /// </summary>
        private OnUndoCompleteEventHandler OnUndoCompleteEvent;

        /// <summary>
        /// 撤销完成的事件，具体项目使用
        /// </summary>
        public event OnUndoCompleteEventHandler OnUndoComplete
        {
            add
            {
                OnUndoCompleteEvent += value;
            }
            remove
            {
                OnUndoCompleteEvent -= value;
            }
        }

        /// <summary>
        /// 通知完成数据
        /// </summary>
        /// <param name="Command">命令对象</param>
        public void ExecuteComplete(ICommand Command)
        {
            // The null check covers the case where no handler is registered, since invoking a null
            // delegate would throw.
            if (OnExecuteCompleteEvent != null)
            {
                OnExecuteCompleteEvent(Command);
            }
        }

        /// <summary>
        /// 通知撤销完成数据
        /// </summary>
        /// <param name="Command">命令对象</param>
        public void UndoComplete(ICommand Command)
        {
            if (OnUndoCompleteEvent != null)
            {
                OnUndoCompleteEvent(Command);
            }
        }
    }
}
