/*
 * Overrides report building so equipment rows come from the building quantity table, using the
 * column layout and row filling inherited from ImpInstallDeviceLibReportEntity. Subclasses can
 * override GetEquipmentList to narrow the list; an empty list leaves a table with columns only.
 */
using System.Data;
using Model.ProjectReportModel.MainProjectReport;
using Model.ProjectModel;
using UI.Project.CommonForm;

namespace Model.ProjectReportModel.ImpProjectReport 
{
    /// <summary>
    /// 进口建筑工程的设备材料预算表报表内部处理类
    /// </summary>
    internal class ImpBuildDeviceLibReportEntity : ImpInstallDeviceLibReportEntity
    {
        /// <summary>
        /// 建立报表的数据集（进口建筑工程设备预算表(两个带材料差价的合同表格式之四)）
        /// </summary>
        /// <param name="projectEntity">报表使用的工程项目数据结构实体类</param>
        public override  void BuildReportDataTable(ProjectEntity projectEntity)
        {
            this.ReportDataTable = new DataTable(this.Code);
            //设置输出报表（进口建筑工程设备预算表(两个带材料差价的合同表格式之四)）的列
            this.SetDataTableColumns();
            //根据不同输出数据类型来设置输出报表（进口建筑工程设备预算表(两个带材料差价的合同表格式之四)）的数据行
            var equipmentList = this.GetEquipmentList(projectEntity.BuildQuantityTable);
            if (equipmentList.Count > 0)
            {
                this.SetDataTableRowsData(equipmentList);
            }
        }

    }
}
