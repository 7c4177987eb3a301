/*
 * Defines the tree node shared by catalog rows and project rows: a numbering code, display names,
 * a file path, a type and a dictionary of column values. It also works out the node's depth from
 * its parents or from the paths of its catalogs. When Merge is set, leaf catalogs and projects
 * report their parent's Code and ExcelCatalogName instead of their own, so merged rows share one
 * number and one name. Subclasses fill ProjectValueDic in CalculateProject and read it back
 * through GetProjectParaValue.
 */
#region 命名空间

using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Base.BaseData;
using Base.BaseSetting;

#endregion

namespace ProjectReview
{
    /// <summary>
    /// 行基类
    /// </summary>
    public class BaseRowData : DataTreeBase<BaseRowData>
    {
        /// <summary>
        /// 小数位数
        /// </summary>
        public int Point = 4;

        /// <summary>
        /// 工程编号
        /// </summary>
        private string m_code = "";

        /// <summary>
        /// 工程标记类型
        /// </summary>
        public string BwProjectType = ".bwpw";

        /// <summary>
        /// 工程名称
        /// </summary>
        public string CatalogName = "";

        /// <summary>
        /// EXCEL导出工程名称
        /// </summary>
        private string m_name = "";

        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath = "";

        /// <summary>
        /// 工程类型
        /// </summary>
        public RowDataType TypeId = RowDataType.UNKNOW_TYPE;

        /// <summary>
        /// 是否合并
        /// </summary>
        public bool Merge = false;

        /// <summary>
        /// 工程值
        /// </summary>
        public Dictionary<string, object> ProjectValueDic = new Dictionary<string, object>();

        /// <summary>
        /// 构造
        /// </summary>
        public BaseRowData()
        {
        }

        #region Public Method

        /// <summary>
        /// 是否是叶子节点
        /// </summary>
        public bool IsLeaf
        {
            get
            {
                // A catalog counts as a leaf when it has no children or at least one direct
                // project child, even if it also holds sub-catalogs. A project row is never a leaf
                // here because of the type check.
                bool isLeaf = TypeId == RowDataType.CATALOG &&
                              (Children.Find(p => p.TypeId == RowDataType.PROJECT) != null || Children.Count == 0);

                return isLeaf;
            }
        }

        /// <summary>
        /// 编号
        /// </summary>
        public string Code
        {
            get
            {
                // Under Merge, a leaf catalog or a project takes its parent's number. The lookup
                // recurses, so a chain of merged leaves resolves to the first ancestor that is not
                // a merged leaf. A node without a parent falls back to its own m_code.
                if (Merge)
                {
                    if (IsLeaf || TypeId == RowDataType.PROJECT)
                    {
                        if (null != Parent)
                        {
                            return Parent.Code;
                        }
                    }
                }

                return m_code;
            }

            set { m_code = value; }
        }

        /// <summary>
        /// EXCEL导出工程名称
        /// </summary>
        public string ExcelCatalogName
        {
            get
            {
                if (Merge)
                {
                    if (IsLeaf || TypeId == RowDataType.PROJECT)
                    {
                        if (null != Parent)
                        {
                            return Parent.ExcelCatalogName;
                        }
                    }
                }
                else
                {
                    // Without Merge, a catalog with IsReplace set overwrites the stored name with
                    // ReplaceName on every read, so a value set earlier is replaced again on the
                    // next get.
                    if (TypeId == RowDataType.CATALOG)
                    {
                        var catalog = this as CatalogReview;

                        if (catalog != null && catalog.IsReplace)
                        {
                            m_name = catalog.ReplaceName;
                        }
                    }
                }

                return m_name;
            }

            set { m_name = value; }
        }

        /// <summary>
        /// 获取文件夹层次（不包括自己）
        /// </summary>
        /// <returns></returns>
        public int GetNodeLevelUp()
        {
            // Counts the catalog itself plus each ancestor: a root catalog gives 1 and a catalog
            // nested two levels down gives 3. A non-catalog row always returns 1.
            var level = 1;

            BaseRowData p = null;

            if (TypeId == RowDataType.CATALOG)
            {
                p = Parent;
                while (p != null)
                {
                    level++;
                    p = p.Parent;
                }
            }
            
            return level;
        }

        /// <summary>
        /// 获取子层文件夹层数（按照目录名称，不包括自己）
        /// </summary>
        /// <returns></returns>
        public int GetNodeLevelDown()
        {
            if (this.TypeId == RowDataType.PROJECT) return 0;

            var level = 1;

            var rowDataList = GetChildrenEnumerator().FindAll(p => p.TypeId == RowDataType.CATALOG);

            //寻找最长的文件夹目录名称
            var splitList = FilePath.Split('\\');
            // Compares each candidate's segment count against the deepest descendant's, so the
            // deepest catalog is picked.
            var catalogName =
                rowDataList.Where(p => p.FilePath.Split('\\').Count() == rowDataList.Max(y => y.FilePath.Split('\\').Count()))
                           .FirstOrDefault();

            //获取相差目录层数
            if (null != catalogName)
            {
                // Strips this catalog's own path from the deepest catalog's path and counts what
                // is left. For C:\a with deepest C:\a\b\c the rest is \b\c, which splits into 3
                // parts, so level becomes 1 + 2 = 3. An empty remainder adds nothing.
                var enjoyPath = catalogName.FilePath;
                enjoyPath = enjoyPath.Remove(0, FilePath.Length);
                splitList = enjoyPath.Split('\\');
                level += splitList.Count() - 1;
            }

            return level;
        }

        /// <summary>
        /// 获取工程变量值
        /// </summary>
        /// <param name="code">变量编号</param>
        /// <param name="value">变量值</param>
        public virtual void GetProjectParaValue(string code, ref Object value)
        {
        }

        /// <summary>
        /// 工程统计
        /// </summary>
        /// <param name="dataTable"></param>
        public virtual void CalculateProject(DataTable dataTable)
        {
        }

        #endregion
    }
}
