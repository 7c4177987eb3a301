/*
 * Builds a main-material report from the backout quantity table, limited to materials supplied as
 * 甲供 with a nonzero amount. Rows are filled by the inherited SetDataTableDataRows, and the sums it
 * returns under 合价 and 合重 go into a trailing 合计 row.
 */
using System.Collections.Generic;
using UI.Project.CommonForm;
using Model.ProjectReportModel.RationProjectReport;
using System.Data;
using Model.ProjectReportModel.ImpProjectReport;
using Model.ProjectModel;

namespace Model.ProjectReportModel.ImpProjectReport 
{
    /// <summary>
    /// 进口拆除工程主要材料预算表（甲供）的报表内部处理类
    /// </summary>
    internal class ImpBackoutSupplyAMaterialReportEntity : MainMaterialReportEntity
    {
        /// <summary>
        /// 建立报表的数据集（进口拆除工程主要材料预算表（甲供））
        /// </summary>
        /// <param name="projectEntity">报表使用的工程项目数据结构实体类</param>
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            this.m_project = projectEntity;
            this.ReportDataTable = new DataTable(this.Code);
            //设置输出报表（进口拆除工程主要材料预算表（甲供））的列
            this.SetDataTableColumns();
            var materialList = this.GetMaterial(projectEntity.BackoutQuantityTable);
            // With no matching material, the table keeps its columns but gets neither data rows
            // nor a total row.
            if (materialList.Count > 0)
            {
                var sumByMarketPriceValue = this.SetDataTableDataRows(materialList);
                DataRow row = this.ReportDataTable.NewRow();
                row["Name"] = "合计";
                row["TotalMarketPrice"] = sumByMarketPriceValue["合价"];
                row["TotalWeight"] = sumByMarketPriceValue["合重"];
                this.ReportDataTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// 获取进口拆除工程的输出记录的主要材料集合
        /// </summary>
        /// <param name="catalog">目录结构</param>
        /// <returns></returns>
        public override List<MaterialEntityLst> GetMaterial(QuantityBaseEntity catalog)
        {
            // Entries with a zero amount are dropped, as is any provider other than exactly 甲供.
            return CommonEditFunction.GetMaterial(catalog, false).FindAll(
                p => p.Amount != 0 && p.Provider == "甲供");
        }

    }
}
