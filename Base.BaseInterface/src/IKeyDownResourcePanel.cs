namespace Base.BaseInterface
{
    /// <summary>
    /// One key handler on the panel covers redo, undo, copy and paste.
    /// </summary>
    public interface IKeyDownResourcePanel
    {
        /// <summary>
        /// 键盘触发命令事件（1.Redo、 2.undo、 3.Copy、 4.Paste）
        /// </summary>
        void OnKeyDown();
    }
}
