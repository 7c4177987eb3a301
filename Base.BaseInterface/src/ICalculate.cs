namespace Base.BaseInterface
{
    /// <summary>
    /// 计算接口
    /// </summary>
    public interface ICalculate
    {
        /// <summary>
        /// 计算方法
        /// </summary>
        void Calculate();
    }
}
