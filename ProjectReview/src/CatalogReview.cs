/*
 * Builds the catalog rows of the review tree from folders on disk, numbers them, and totals their
 * children's column values. InitCatalog reads only one folder's project files, while
 * InitChildCatalog also recurses into subfolders down to a depth limit. Both add a ProjectRowData
 * child for each matching file when the EDE flag is present. InitCode then gives catalogs dotted
 * codes and exported projects bracketed sequence numbers. CalculateProject recomputes every child
 * first and then sums their ProjectValueDic entries column by column.
 */
#region 命名空间

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Base.BaseData;
using Base.BaseSetting;

#endregion

namespace ProjectReview
{
    /// <summary>
    /// 目录基类
    /// </summary>
    public class CatalogReview : BaseRowData
    {
        /// <summary>
        /// 是否替换名称
        /// </summary>
        public bool IsReplace = false;

        /// <summary>
        /// 替换名称
        /// </summary>
        public string ReplaceName
        {
            get
            {
                var name = "";

                // Joins the CatalogName of each child with a separator, skipping project rows that
                // are unchecked or hidden; sub-catalogs are always included. Children A, hidden B
                // and C give A、C once the trailing separator is removed. If nothing is collected,
                // the catalog's own CatalogName is returned.
                foreach (var data in Children)
                {
                    if (data.TypeId == RowDataType.PROJECT)
                    {
                        var projectData = data as ProjectRowData;
                        if (projectData != null)
                        {
                            if (!projectData.IsCheck || !projectData.Visible)
                            {
                                continue;
                            }
                        }
                    }

                    name += data.CatalogName;
                    name += "、";
                }

                if ("" == name)
                {
                    return CatalogName;
                }

                if (name.EndsWith("、"))
                {
                    name = name.Remove(name.Length - 1);
                }

                return name;
            }
        }

        /// <summary>
        /// 构造
        /// </summary>
        public CatalogReview()
        {
            TypeId = RowDataType.CATALOG;
        }

        #region Public Method

        /// <summary>
        /// 初始化目录
        /// </summary>
        public void InitCatalog(string path)
        {
            try
            {
                //目录
                FilePath = path;
                var tDirectoryInfo = new DirectoryInfo(path);
                CatalogName = tDirectoryInfo.Name;
                ExcelCatalogName = tDirectoryInfo.Name;

                //查找工程文件
                var allFilesList = new List<FileInfo[]>();

                //添加工程文件
                var fileArray = tDirectoryInfo.GetFiles("*" + SystemPath.DISTRIBUTION_RATION_FILE_TYPE,
                                                        SearchOption.TopDirectoryOnly);
                allFilesList.Add(fileArray);

                if (allFilesList.Count() == 0)return;
                
                foreach (var fileArray2 in allFilesList)
                {
                    foreach (var tFileInfo in fileArray2)
                    {
                        //加载工程狗检查
                        DefineEnum.DogType dogType = Verify.getDogType();
                        // Each file is skipped unless Verify.getDogType reports the EDE flag, so
                        // without that flag the catalog gets no project children.
                        if ((dogType & DefineEnum.DogType.EDE) != DefineEnum.DogType.EDE)
                        {
                            continue;
                        }

                        //过滤为项目文件夹的项目
                        if (!tFileInfo.Extension.EndsWith(SystemPath.DISTRIBUTION_RATION_FILE_TYPE)) continue;

                        // Each project child takes the full file path, and uses the file name
                        // without its extension as both its CatalogName and its export name.
                        var rowProjectData = new ProjectRowData();
                        rowProjectData.FilePath = tFileInfo.FullName;
                        rowProjectData.CatalogName = Path.GetFileNameWithoutExtension(tFileInfo.FullName);
                        rowProjectData.ExcelCatalogName = rowProjectData.CatalogName;
                        AddChild(rowProjectData);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is only logged, and children added before it stay in the tree.
                PopMessage.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// 初始化子目录
        /// </summary>
        public void InitChildCatalog(string path)
        {
            try
            {
                //目录
                var tDirectoryInfo = new DirectoryInfo(path);
                FilePath = tDirectoryInfo.FullName;
                CatalogName = tDirectoryInfo.Name;
                ExcelCatalogName = tDirectoryInfo.Name;

                //查找子目录
                var dirArray = tDirectoryInfo.GetDirectories();
                foreach (var info in dirArray)
                {
                    var rowCatalogData = new CatalogReview();

                    //只允许获取4层
                    if (GetNodeLevelUp() >= 4)break;

                    // The child is attached before it recurses, so that its own depth check, which
                    // walks Parent, sees it inside the tree.
                    AddChild(rowCatalogData);
                    rowCatalogData.InitChildCatalog(info.FullName);
                }

                //查找工程文件
                var allFilesList = new List<FileInfo[]>();

                //添加工程文件
                var fileArray = tDirectoryInfo.GetFiles("*" + SystemPath.DISTRIBUTION_RATION_FILE_TYPE,
                                                        SearchOption.TopDirectoryOnly);
                allFilesList.Add(fileArray);

                if (allFilesList.Count() == 0) return;

                foreach (var fileArray2 in allFilesList)
                {
                    foreach (var tFileInfo in fileArray2)
                    {
                        //加载工程狗检查
                        DefineEnum.DogType dogType = Verify.getDogType();
                        if ((dogType & DefineEnum.DogType.EDE) != DefineEnum.DogType.EDE)
                        {
                            continue;
                        }

                        //过滤为项目文件夹的项目
                        if (!tFileInfo.Extension.EndsWith(SystemPath.DISTRIBUTION_RATION_FILE_TYPE)) continue;

                        var rowProjectData = new ProjectRowData();
                        rowProjectData.FilePath = tFileInfo.FullName;
                        rowProjectData.CatalogName = Path.GetFileNameWithoutExtension(tFileInfo.FullName);
                        rowProjectData.ExcelCatalogName = rowProjectData.CatalogName;
                        AddChild(rowProjectData);
                    }
                }
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// 初始化编号
        /// </summary>
        public void InitCode()
        {
            //只遍历含有工程的目录
            if (TypeId == RowDataType.CATALOG && IsLeaf)
            {
                // Two counters are used. j is the child's position among all children and numbers
                // sub-catalogs, while i counts only checked, visible projects. Under code 1 with
                // children P1, hidden P2, catalog C and P3, the catalog becomes 1.3 and the
                // projects become (1) and (2).
                var i = 1;
                //备注：从1开始编号，当工程是子文件时为父项（不包含父项的编号）
                for (var j = 1; j <= Children.Count; j++)
                {
                    var rowCatalogData = Children[j - 1] as CatalogReview;
                    if (rowCatalogData != null && rowCatalogData.TypeId == RowDataType.CATALOG)
                    {
                        rowCatalogData.Code = Code + "." + j;
                        rowCatalogData.InitCode();
                        continue;
                    }

                    var rowProjectData = Children[j - 1] as ProjectRowData;
                    if (rowProjectData == null || rowProjectData.TypeId != RowDataType.PROJECT) continue;

                    if (rowProjectData.IsCheck && rowProjectData.Visible)
                    {
                        // A merged project stores its parent's code but still advances i, so later
                        // projects skip that number.
                        rowProjectData.Code = rowProjectData.Merge ? rowProjectData.Parent.Code : "(" + i + ")";
                        i++;
                    }
                }
            }
            else
            {
                //只遍历含有工程的目录
                for (var i = 1; i <= Children.Count; i++)
                {
                    // No child in this branch is a project, since a project child would make
                    // IsLeaf true. Each child is numbered by its position after the parent's code,
                    // giving 2.1, 2.2 and so on.
                    var rowProjectData = Children[i - 1] as CatalogReview;
                    if (rowProjectData.TypeId == RowDataType.CATALOG)
                    {
                        rowProjectData.Code = rowProjectData.Parent.Code + "." + i;
                        rowProjectData.InitCode();
                    }
                }
            }
        }

        /// <summary>
        /// 汇总当前目录的子目录数据
        /// </summary>
        /// <param name="catalogList"></param>
        public void CollectCatalogValueByName(DataTable dataTable, List<CatalogReview> catalogList)
        {
            // Overwrites each computed column with the sum over the given catalogs, counting a
            // missing key as 0. This sum is not rounded and the dictionary is not cleared first,
            // so the fixed text columns keep their earlier values. A null list leaves all values
            // unchanged.
            if (null == catalogList) return;

            for (var i = 0; i < dataTable.Columns.Count; i++)
            {
                var code = dataTable.Columns[i].ColumnName;
                if (ExportDataToExcel.UnCaculateList.Contains(code)) continue;

                ProjectValueDic[code] = catalogList.Sum(p => Convert.ToDecimal(p.ProjectValueDic.ContainsKey(code) ? p.ProjectValueDic[code] : 0));
            }
        }

        /// <summary>
        /// 工程统计
        /// </summary>
        /// <param name="dataTable"></param>
        public override void CalculateProject(DataTable dataTable)
        {
            // Clearing first drops the values left by a previous run.
            ProjectValueDic.Clear();

            //先将目录下所有子文件统计完
            foreach (var child in Children)
            {
                // Children are computed before summing because the totals read each child's
                // freshly rebuilt ProjectValueDic. For a sub-catalog this recurses down the whole
                // tree.
                child.CalculateProject(dataTable);
            }

            //再汇总
            for (var i = 0; i < dataTable.Columns.Count; i++)
            {
                var code = dataTable.Columns[i].ColumnName;
                if (ExportDataToExcel.UnCaculateList.Contains(code)) continue;

                // A child that lacks the key adds 0. An unchecked or hidden project is such a
                // child, because its dictionary is left empty. The sum then passes through RoundAs
                // with Point, which defaults to 4.
                ProjectValueDic[code] = Children.Sum(p => Convert.ToDecimal(p.ProjectValueDic.ContainsKey(code) ? p.ProjectValueDic[code] : 0)).RoundAs(Point);
            }

            //设置常规固定变量值
            ProjectValueDic["序号"] = Code;
            ProjectValueDic["项目名称"] = ExcelCatalogName;
            ProjectValueDic["子项"] = CatalogName;
            ProjectValueDic["建设性质"] = "";
            ProjectValueDic["备注"] = "";
        }

        /// <summary>
        /// 获取工程变量值
        /// </summary>
        /// <param name="code">变量编号</param>
        /// <param name="value">变量值</param>
        public override void GetProjectParaValue(string code, ref object value)
        {
            // Only reads back what CalculateProject stored; an unknown code leaves the caller's
            // value as it was passed in.
            if (ProjectValueDic.ContainsKey(code))
            {
                value = ProjectValueDic[code];
            }
        }

        #endregion
    }
}
