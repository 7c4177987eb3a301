/*
 * Declares the delegate types that pass a found search result with its window caption, and a
 * refresh request, between the search control and its form. A third delegate carries a resource
 * type and its data for replacement.
 */
using Base.BaseData;
using Model.ProjectModel;
using Model.ResourceModel;

namespace Tool.SearchTool
{
    public delegate void FindQuantityRecordEventHandler(SearchDetailResultEntity searchDetail,string formCaption);
    public delegate void FlushQuantityRecordEventHandler(SearchDetailResultEntity searchDetail);
    /// <summary>
    /// 替换类型
    /// </summary>
    /// <param name="resourceType">资源类型</param>
    /// <param name="resourceData">查询到的资源库数据，包括预决算</param>
    public delegate void ReplaceResourceDataHandle(Base.BaseData.DefineEnum.QuantityType resourceType, object resourceData);
}
