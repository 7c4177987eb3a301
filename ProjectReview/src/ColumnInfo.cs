/*
 * Describes one summary row to export as a node in a tree. Only its code, name and enabled flag
 * are kept as XML attributes. CatalogList and StatisticName hold results of one export run, and
 * ReSet clears them.
 */
namespace ProjectReview
{
    using Base.BaseSetting;
    using Base.BaseData;
    using Data.DataAccess;
    using System.Collections.Generic;

    public class ColumnInfo : DataTreeBase<ColumnInfo>
    {
        /// <summary>
        /// FillDataTable fills this with the catalogs whose CatalogName matches this row's name.
        /// </summary>
        public List<CatalogReview> CatalogList = new List<CatalogReview>();
        public string Code = "";                                              //目录代码
        public string CatalogName = "";                                              //目录名
        /// <summary>
        /// It is not written by SaveXmlStorage, so it never survives a save and reload.
        /// </summary>
        public string StatisticName = "";                                               //统计的唯一列名
        public bool IsStatistic = true;                                                 //是否启用

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // A node without attributes is rejected, and the fields keep their defaults.
            if (null == node || null == node.Attributes)
                return false;
            Code = node.GetAttribute("统计行序号");
            CatalogName = node.GetAttribute("统计行名称");
            IsStatistic = node.GetAttribute("是否启用").ToBool();
            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
                return false;
            node.SetAttribute("统计行序号", Code);
            node.SetAttribute("统计行名称", CatalogName);
            node.SetAttribute("是否启用", IsStatistic.ToString());
            return true;
        }

        /// <summary>
        /// Clears this node and every descendant recursively, but leaves Code, CatalogName and
        /// IsStatistic as they are.
        /// </summary>
        public void ReSet()
        {
            this.CatalogList.Clear();
            this.StatisticName = "";
            foreach (ColumnInfo v_item in this.Children)
            {
                v_item.ReSet();
            }
        }
    }
}
