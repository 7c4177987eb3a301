/*
 * Builds the survey complexity table from the project's survey fee data. It writes one row per
 * complexity degree entry, with code, name, complexity, score and description, and then adds a 合计
 * row.
 */
using System;
using System.Data;
using Model.FeeTableModel;
using Model.ProjectModel;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// 勘察复杂程度表：复杂度指数每项一行，末行为分值合计
    /// </summary>
    class ImpReconnaissanceComplexReportEntity : ProjectReportBaseEntity
    {
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            ReportDataTable = new DataTable(Code);
            Type stringType = typeof(string);
            AddColumn("Code", stringType);
            AddColumn("Name", stringType, "专业");
            AddColumn("Complexity", stringType, "复杂程度");
            AddColumn("Score", typeof(decimal), "分值");
            AddColumn("Description", stringType, "描述");

            SurveyFeeEntity4ImpMain surveyFee = projectEntity.SurveyFee4ImpMain;
            // Without survey fee data the table keeps its columns but gets no rows, not even the
            // total row.
            if (surveyFee == null)
            {
                return;
            }
            foreach (ComplexDegreeEntity entity in surveyFee.ComplexDegreeEntityList)
            {
                DataRow row = ReportDataTable.NewRow();
                row["Code"] = entity.Code;
                row["Name"] = entity.Name;
                row["Complexity"] = entity.Complexity;
                row["Score"] = entity.Score;
                row["Description"] = entity.Description;
                ReportDataTable.Rows.Add(row);
            }
            DataRow totalRow = ReportDataTable.NewRow();
            totalRow["Name"] = "合计";
            // The total score is read from surveyFee.TotalScore rather than summed from the rows
            // written above.
            totalRow["Score"] = surveyFee.TotalScore;
            ReportDataTable.Rows.Add(totalRow);
        }
    }
}
