/*
 * Column indexes and tree-column settings for the bill library grids, so that grid code can name
 * columns instead of using bare numbers.
 */
namespace UI.Resource.BillLib
{
    /// <summary>
    /// 清单章节树、搜索结果的列（列0为隐藏的行头列，列1为名称）
    /// </summary>
    public enum BillCatalogTitleEnum
    {
        ChapterCode_HasFixedQuantity = 0,
        CatalogName = 1,
    }

    /// <summary>
    /// 清单定额明细的列（c1fgBillList.ColumnInfo）；选择列显示并编辑定额的IsUse
    /// </summary>
    public enum BillRationTitleEnum
    {
        WorkContent_Number = 1,
        IsUse = 2,
        /// <summary>
        /// Check has the same value as IsUse, so both names refer to the same grid column.
        /// </summary>
        Check = 2,
        Code = 3,
        Name_Unit = 4,
    }

    /// <summary>
    /// 左侧页签：清单导航、搜索
    /// </summary>
    public enum DockingTabTitleEnum
    {
        ChapterTree = 0,
    }

    /// <summary>
    /// 树列的位置（C1FlexGridExtend的treeColumn参数）：导航树画在名称列，搜索结果为平列表
    /// </summary>
    public enum TreeImageType
    {
        BillInterval = 0,
        /// <summary>
        /// Passed as the tree-column argument for the flat search list, while BillInterval is used
        /// for the chapter tree.
        /// </summary>
        BillIntervalSmall = -2,
    }

    /// <summary>
    /// 网格列号的起点
    /// </summary>
    public enum C1FlexGridCommon
    {
        FirstColumnIndex_WithRoot = 0,
    }
}
