/*
 * Reuses the total fee report but takes its rows from the project's main quantity table, whatever
 * the sub-project type.
 */
using Model.ProjectReportModel.ImpProjectReport;
using Base.BaseInterface;
using Model.ProjectModel;
using Model.FeeTableModel;
using Data.DataAccess;
using Base.BaseData;
using System.Collections.Generic;
using Business.StatisticProject;
using Business.CalculateFeeTable;

namespace Model.ProjectReportModel.MainProjectReport
{
    public class MainProjectTotalFeesEntity : ImpInstallProjectTotalFeesEntity
    {
        #region 方法
        public override IList<QuantityBaseEntity> GetQuantityList(ProjectEntity projectEntity)
        {
            // Replaces the base class's choice among overhead-line, cable and installation tables.
            return projectEntity.MainQuantityTable.GetEnumerator();
        }
        #endregion
    }
}
