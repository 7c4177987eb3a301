/*
 * Builds the equipment report from the project's overhead-lines quantity table, using the
 * inherited columns and row writer. Rows are written only when at least one equipment entry is
 * returned, so an empty source yields a table with columns only.
 */
using System.Collections.Generic;
using Model.ProjectModel;
using UI.Project.CommonForm;
using System.Data;
using Base.BaseInterface;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// 设备报表
    /// </summary>
    class ImpOverheadLinesDeviceLibReportEntity : ImpInstallDeviceLibReportEntity
    {
        public override void BuildReportDataTable(Model.ProjectModel.ProjectEntity projectEntity)
        {
            ReportDataTable = new DataTable(Code);
            SetDataTableColumns();

            List<EquipmentEntityLst> entityList = GetEquipmentList(projectEntity.OverheadLinesQuantityTable);
            if (entityList.Count > 0)
            { 
                SetDataTableRowsData(entityList);
            }
        }
    }
}
