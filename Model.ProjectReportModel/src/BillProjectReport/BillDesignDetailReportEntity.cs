namespace Model.ProjectReportModel.BillProjectReport
{
    /// <summary>
    /// 工具-设计费报表
    /// </summary>
    class BillDesignDetailReportEntity : RationProjectReport.DesignDetailReportEntity
    {
    }
}
