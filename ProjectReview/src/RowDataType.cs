/*
 * Identifies the kind of a row. InsertTableData and FillDataTable branch on CATALOG and PROJECT.
 */
namespace ProjectReview
{
    using Model.ProjectModel;
    using Model.ProjectReportModel;
    using Base.BaseSetting;
    using Base.BaseData;
    using Data.DataAccess;

    public enum RowDataType
    {
        UNKNOW_TYPE,
        CATALOG,
        PROJECT
    }
}
