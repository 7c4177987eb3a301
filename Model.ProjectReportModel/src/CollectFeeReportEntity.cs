/*
 * Fills the report table with one row per fee item from the collected-fee calculation for one
 * speciality. BuildReportDataTable first rebuilds the table and its columns. It then uses the
 * SpecialityType field, through GetCatalog, to pick the building or installation quantity tree. It
 * runs CollectFeeCalculate on that tree and writes every resulting node except the root. When no
 * tree applies, the table keeps its columns but gets no rows.
 */
using Model.FeeTableModel;
using Model.ProjectModel;
using System.Collections.Generic;
using System.Data;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Business.CalculateFeeTable;

namespace Model.ProjectReportModel
{
    /// <summary>
    /// 汇集费用实体类
    /// </summary>
    public class CollectFeeReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// 专业类型
        /// </summary>
        public SpecialityType SpecialityType = SpecialityType.BUILD;

        /// <summary>
        /// 以 DataTable 形式获取报表数据
        /// </summary>
        /// <param name="projectEntity">项目实体</param>
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            ReportDataTable = new DataTable(Code);
            SetDataTableColumns();

            //获得当前专业目录树
            var catalog = GetCatalog(projectEntity);
            // GetCatalog gives null for any speciality other than BUILD and INSTALL, or when the
            // chosen project table is null. In that case the report ends with only its columns.
            if (catalog == null)
                return;

            var collectFee = new CollectFeeCalculate(projectEntity);
            var root = collectFee.CalculateFeeTable(catalog);
            var lstCollectFee = root.GetEnumerator();
            // The root returned by CalculateFeeTable is taken out of the flattened list, so only
            // its descendants become rows.
            lstCollectFee.Remove(root);
            foreach (var p in lstCollectFee)
            {
                if (p == null)
                    continue;
                var row = ReportDataTable.NewRow();
                row["Number"] = p.OrderID;
                row["Name"] = p.Name;
                // A rate of exactly 100 is shown as Rate 0 with unit 元, and any other rate as a
                // percentage. For example, 100 gives 0 and 元, while 3.5 gives 3.5 and %.
                if (p.Rate == 100)
                {
                    row["Rate"] = 0;
                    row["Unit"] = "元";
                }
                else
                {
                    row["Rate"] = p.Rate;
                    row["Unit"] = "%";
                }
                
                row["Total"] = p.Totalprice;
                row["Describe"] = p.Remark;
                ReportDataTable.Rows.Add(row);
                
            }
        }

        /// <summary>
        /// 判断当前专业报表是否为空
        /// </summary>
        /// <param name="projectEntity">工程实体</param>
        /// <returns>当前专业是否无数据</returns>
        public override bool IsEmpty(ProjectEntity projectEntity)
        {
            // Any non-null project counts as not empty, without looking at its catalog.
            if (projectEntity == null)
                return true;

            return false;
        }

        /// <summary>
        /// 初始化数据表列
        /// </summary>
        protected void SetDataTableColumns()
        {
            //描述数据栏
            var strType = string.Empty.GetType();
            decimal deciaml = 0;
            var decType = deciaml.GetType();

            AddColumn("Number", strType, "序号");
            AddColumn("Name", strType, "费用名称");
            AddColumn("Rate", decType, "费率");
            AddColumn("Unit", strType, "单位");
            AddColumn("Total", decType, "总价");
            AddColumn("Describe", strType, "说明");
        }

        /// <summary>
        /// 获得专业对应的目录数据
        /// </summary>
        /// <param name="project">工程实体</param>
        /// <returns>对应专业的目录树</returns>
        private CatalogEntity GetCatalog(ProjectEntity project)
        {
            CatalogEntity catalog;
            switch (SpecialityType)
            {
                case SpecialityType.BUILD:
                    //建筑工程
                    catalog = project.BuildQuantityTable;
                    break;
                case SpecialityType.INSTALL:
                    //安装工程
                    catalog = project.InstallQuantityTable;
                    break;
                default:
                    return null;
            }

            return catalog;
        }
    }
}
