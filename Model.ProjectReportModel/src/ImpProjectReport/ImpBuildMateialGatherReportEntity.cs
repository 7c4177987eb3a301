/*
 * Builds a material summary report. It stores the project, creates the table, adds six columns,
 * then writes one row per entry returned by GetLsmEntityList, followed by a "合计:" row holding the
 * summed totals. Subclasses change only the data source by overriding GetLsmEntityList.
 */
using System.Collections.Generic;
using Model.ProjectModel;
using UI.Project.CommonForm;
using System.Data;
using Base.BaseData;
using static Base.BaseData.DefineEnum;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// 建安材料汇总表
    /// </summary>
    class ImpBuildMateialGatherReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// 合价
        /// </summary>
        public decimal totalMarketPrice = 0;
        /// <summary>
        /// Holds the project passed to the most recent BuildReportDataTable call.
        /// </summary>
        public ProjectEntity curprojectEntity = null;

        /// <summary>
        /// 初始化报表入口
        /// </summary>
        /// <param name="projectEntity"></param>
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            curprojectEntity = projectEntity;
            ReportDataTable = new DataTable(Code);
            SetDataTableColumns();

            List<LSMEntityLst> lsmEntityList = new List<LSMEntityLst>();
            lsmEntityList = GetLsmEntityList(projectEntity);
            SetDataTableDataRows(lsmEntityList);
        }

        /// <summary>
        /// Virtual source hook; here it reads the build quantity table with LsmType.STURFF, and
        /// ImpBackoutMateialGatherReportEntity overrides it to read the backout table.
        /// </summary>
        public virtual List<LSMEntityLst> GetLsmEntityList(ProjectEntity projectEntity)
        {
            return CommonEditFunction.GetStuffMachine(projectEntity.BuildQuantityTable, LsmType.STURFF);
        }

        /// <summary>
        /// 设置列头
        /// </summary>
        public virtual void SetDataTableColumns()
        {
            AddColumn("Code", typeof(string));
            AddColumn("Name", typeof(string));
            AddColumn("Unit", typeof(string));
            // Decimal columns keep the precision of the decimal values assigned to them.
            AddColumn("Amount", typeof(decimal));
            AddColumn("MarketPrice", typeof(decimal));
            AddColumn("Total", typeof(decimal));
        }

        /// <summary>
        /// 行数据
        /// </summary>
        /// <param name="lsmEntityList"></param>
        public virtual void SetDataTableDataRows(List<LSMEntityLst> lsmEntityList)
        {
            // Reset so the total reflects only the rows written by this call.
            totalMarketPrice = 0;
            foreach (LSMEntityLst item in lsmEntityList)
            {
                DataRow row = ReportDataTable.NewRow();
                row["Code"] = item.Code;
                row["Name"] = item.Name;
                row["Unit"] = item.Unit;
                row["Amount"] = item.Amount;
                row["MarketPrice"] = item.MarketPrice;
                row["Total"] = item.TotalMarketPrice;
                this.totalMarketPrice += item.TotalMarketPrice;
                ReportDataTable.Rows.Add(row);
            }
            //合计行
            DataRow totalRow = ReportDataTable.NewRow();
            // The totals row is always appended, even when the list is empty, in which case its
            // Total is 0.
            totalRow["Name"] = "合计:";
            totalRow["Total"] = this.totalMarketPrice;
            ReportDataTable.Rows.Add(totalRow);
        }
    }
}
