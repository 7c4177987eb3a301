/*
 * Builds the installation main-material report from the project's installation quantity table. The
 * base class sets up the columns and writes one row per material, and this class then appends a
 * total row. The two other classes reuse the building-material report but keep only materials with
 * a non-zero amount whose provider is "乙供" or "甲供".
 */
using System.Collections.Generic;
using Model.ProjectModel;
using Model.ProjectReportModel.RationProjectReport;
using System.Data;
using Base.BaseData;
using Base.BaseInterface;
using Business.StatisticProject;
using UI.Project.CommonForm;

namespace Model.ProjectReportModel.ImpProjectReport
{
    class ImpInstallMainMaterialReportEntity : MainMaterialReportEntity
    {
        #region 方法

        /// <summary>
        /// 建立报表数据集
        /// </summary>
        /// <param name="projectEntity">项目工程实体 </param>
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            m_project = projectEntity;
            ReportDataTable = new DataTable(Code);
            SetDataTableColumns();
            List<MaterialEntityLst> materialList = GetMaterial(projectEntity.InstallQuantityTable);
            // An empty material list leaves the table with columns but no rows, not even the total
            // row.
            if (materialList.Count > 0)
            {
                // The returned totals must contain the keys "合价" and "合重", which are read below
                // for the total row.
                Dictionary<string, decimal> dic = SetDataTableDataRows(materialList);

                DataRow dr = ReportDataTable.NewRow();
                dr["Name"] = "合计";
                dr["TotalMarketPrice"] = dic["合价"];
                dr["TotalWeight"] = dic["合重"];
                ReportDataTable.Rows.Add(dr);
            }
        }

        #endregion 方法
    }



    class ImpBuildSupplyBMaterialReportEntity : ImpBuildMainMaterialReportEntity
    {
        public override List<MaterialEntityLst> GetMaterial(QuantityBaseEntity catalog)
        {
            // The provider match is exact, so any other provider text drops the material from this
            // report.
            return CommonEditFunction.GetMaterial(catalog, false).FindAll(p => p.Amount != 0 && p.Provider == "乙供");
        }
    }

    class ImpBuildSupplyAMaterialReportEntity : ImpBuildMainMaterialReportEntity
    {
        public override List<MaterialEntityLst> GetMaterial(QuantityBaseEntity catalog)
        {
            return CommonEditFunction.GetMaterial(catalog, false).FindAll(p => p.Amount != 0 && p.Provider == "甲供");
        }
    }
}
