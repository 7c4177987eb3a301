/*
 * Builds a cable main-material report: it records the project, recreates the table with the
 * inherited columns, and collects cable materials through the overridable GetMaterial. It then
 * adds one row per material, followed by a totals row.
 */
using System.Collections.Generic;
using System.Data;

using Model.ProjectReportModel.RationProjectReport;
using Model.ProjectModel;
using Base.BaseData;
using Base.BaseSetting;
using UI.Project.CommonForm;


namespace Model.ProjectReportModel.ImpProjectReport
{
   internal class ImpCablesMainMaterialReportEntity: MainMaterialReportEntity
    {
        /// <summary>
        /// 生成报表数据表中的数据
        /// </summary>
        /// <param name="projectEntity"></param>
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {

            this.m_project = projectEntity;
            //初始化
            ReportDataTable = new System.Data.DataTable(Code);
            SetDataTableColumns();

            // GetMaterial is overridable, so subclasses change which cable materials appear
            // without changing how the rows are built.
            List<MaterialEntityLst> cableCatalogList =this.GetMaterial(projectEntity.CablesQuantityTable );

            // With no materials the table keeps only its columns, and no totals row is added.
            if (cableCatalogList.Count > 0)
            {
                //添加材料
                Dictionary<string, decimal> dic = SetDataTableDataRows(cableCatalogList);

                //添加合计
                DataRow dr = ReportDataTable.NewRow();
                dr["Name"] = "合计";
                // The dictionary from SetDataTableDataRows must contain the keys 合价 and 合重, or the
                // indexer throws KeyNotFoundException.
                dr["TotalMarketPrice"] = dic["合价"];
                dr["TotalWeight"] = dic["合重"];
                ReportDataTable.Rows.Add(dr);
            }

        }
    }
}
