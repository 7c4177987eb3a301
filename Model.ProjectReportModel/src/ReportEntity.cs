namespace Model.ProjectReportModel
{
    /// <summary>
    /// 报表实体共用的常量
    /// </summary>
    public static class ReportEntity
    {
        /// <summary>
        /// 费用编码列名
        /// </summary>
        public const string ITEM_STATUS_CODE = "ItemStatusCode";
    }
}
