/*
 * Builds the main material report from the project's build quantity table, using the inherited
 * column and row logic. It then appends one totals row holding total price and total weight, taken
 * from the dictionary the row build returns.
 */
using System.Collections.Generic;
using Model.ProjectModel;
using UI.Project.CommonForm;
using System.Data;
using Model.ProjectReportModel.RationProjectReport;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// 建安材料表
    /// </summary>
    class ImpBuildMainMaterialReportEntity : MainMaterialReportEntity
    {
        public override void BuildReportDataTable(Model.ProjectModel.ProjectEntity projectEntity)
        {
            this.m_project = projectEntity;
            ReportDataTable = new DataTable(Code);
            SetDataTableColumns();

            List<MaterialEntityLst> entityList = GetMaterial(projectEntity.BuildQuantityTable);
            // The totals row is added only when there are materials, so an empty source leaves a
            // table with columns and no rows. The keys "合价" and "合重" must be present in the
            // returned dictionary.
            if (entityList.Count > 0)
            {
                //行数据必须独立计算，此方法还计算了合重等
                var thisKeyValues = SetDataTableDataRows(entityList);
                //合计行
                DataRow totalRow = ReportDataTable.NewRow();
                totalRow["Name"] = "合计";
                totalRow["TotalMarketPrice"] = thisKeyValues["合价"];
                totalRow["TotalWeight"] = thisKeyValues["合重"]; 
                ReportDataTable.Rows.Add(totalRow);
            }
        }
    }
}
