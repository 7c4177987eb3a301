/*
 * Builds the cable equipment inventory with the same columns and flat rows as the installation
 * inventory, but takes equipment from the project's cable quantity table; when GetEquipmentList
 * returns nothing, no rows at all are added.
 */
using System.Collections.Generic;
using Model.ProjectModel;
using System.Data;

namespace Model.ProjectReportModel.ImpProjectReport
{
    class ImpCablesDeviceLibReportEntity : ImpInstallDeviceLibReportEntity
    {
        #region 方法

        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            this.ReportDataTable = new DataTable(this.Code);//计算表
            this.SetDataTableColumns();

            List<EquipmentEntityLst> list = this.GetEquipmentList(projectEntity.CablesQuantityTable);
            if (list.Count > 0)
            {
                this.SetDataTableRowsData(list);
            }
        }

        #endregion
    }
}
