namespace Base.BaseData
{
    /// <summary>
    /// 对齐方式
    /// </summary>
    public enum TextAlign
    {
        /// <summary>
        /// 默认对齐方式
        /// </summary>
        Default,

        /// <summary>
        /// 靠左
        /// </summary>
        Left,

        /// <summary>
        /// 居中
        /// </summary>
        Center,

        /// <summary>
        /// 靠右
        /// </summary>
        Right
    }
}
