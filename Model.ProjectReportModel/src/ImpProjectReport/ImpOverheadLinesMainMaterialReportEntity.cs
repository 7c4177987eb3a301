/*
 * Builds the overhead-line (tower installation) material table from the project's overhead-lines
 * quantity tree. It reuses the base class's columns, material lookup and row writer, then appends
 * one 合计 row.
 */
using System.Collections.Generic;
using Model.CommonModel;
using Model.ProjectModel;
using System.Data;
using Model.ProjectReportModel.RationProjectReport;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// 电力线路架空线（铁塔安装）材料表--详细报表
    /// </summary>
    class ImpOverheadLinesMainMaterialReportEntity : Model.ProjectReportModel.RationProjectReport.MainMaterialReportEntity
    {
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            m_project = projectEntity;
            ReportDataTable = new DataTable(Code);
            SetDataTableColumns();
            List<MaterialEntityLst> materialList = GetMaterial(projectEntity.OverheadLinesQuantityTable);
            if (materialList.Count > 0)
            {
                // The base row writer returns totals keyed 合价 and 合重, and both keys are read here.
                // When no materials are found, no total row is added.
                Dictionary<string, decimal> dict = SetDataTableDataRows(materialList);
                DataRow subTotalRow = ReportDataTable.NewRow();
                subTotalRow["Name"] = "合计";
                subTotalRow["TotalMarketPrice"] = dict["合价"];
                subTotalRow["TotalWeight"] = dict["合重"];
                ReportDataTable.Rows.Add(subTotalRow);
            }
        }
    }
}
