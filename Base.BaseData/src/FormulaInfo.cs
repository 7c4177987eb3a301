namespace Base.BaseData
{
    /// <summary>
    /// 公式信息：公式名称（变量名）、公式内容及说明
    /// </summary>
    public class FormulaInfo
    {
        /// <summary>
        /// 公式名称
        /// </summary>
        public string FormulaName { get; set; }

        /// <summary>
        /// 公式
        /// </summary>
        public string Formula { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
    }
}
