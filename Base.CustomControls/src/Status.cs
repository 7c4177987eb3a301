namespace Base.CustomControls
{
    /// <summary>
    /// 进度信息
    /// </summary>
    public class Status
    {
        /// <summary>
        /// 最大值
        /// </summary>
        public int MaxValue;
        /// <summary>
        /// 当前值
        /// </summary>
        public int Value;
        /// <summary>
        /// 显示的文字
        /// </summary>
        public string Text;
    }
}
