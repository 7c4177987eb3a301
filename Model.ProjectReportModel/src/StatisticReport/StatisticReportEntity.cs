/*
 * Base class for statistic reports filled from CollectBaseData rather than from one project. The
 * project-based overrides are stubs, and subclasses get Grid++ helpers: AddReportField and
 * AddGroupTitle adjust the detail grid, and CombineDataTable merges two row-aligned tables column
 * by column.
 */
using System;
using System.Data;
using Base.BaseData;
using grproLib;
using Base.BaseSetting;
using Model.ProjectModel;
using Business.StatisticProject;

namespace Model.ProjectReportModel.StatisticReport
{
    /// <summary>
    /// 统计报表实体类
    /// 用于界面统计概算，概算统计，初设统计使用的报表类型
    /// </summary>
    public class StatisticReportEntity : ProjectReportBaseEntity
    {
        public virtual void BuildReportDataTable(CollectBaseData collectBaseData)
        {
        }

        /// <summary>
        /// Returns false for every project, so this report type never reports itself as empty.
        /// </summary>
        public override bool IsEmpty(ProjectEntity projectEntity)
        {
            return false;
        }

        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
        }

        /// <summary>
        /// 增加分组报表块
        /// </summary>
        /// <param name="report"></param>
        /// <param name="strContent"></param>
        /// <param name="strByFields"></param>
        public void AddGroupTitle(GridppReport report, string strContent, string strByFields)
        {
            // Each call appends a new group named GroupAuto keyed on strByFields. Its header holds
            // one memo box that fills the header, and a footer height of 0 hides the footer.
            IGRGroup grpFile = report.DetailGrid.Groups.Add();
            grpFile.Name = "GroupAuto";
            IGRGroupHeader grpHeader = grpFile.Header;
            grpHeader.Height = 0.78;
            grpFile.ByFields = strByFields;
            IGRMemoBox txtReportFile = grpHeader.Controls.Add(GRControlType.grctMemoBox).AsMemoBox;
            txtReportFile.Text = strContent;
            txtReportFile.Dock = GRDockStyle.grdsFill;
            txtReportFile.TextAlign = GRTextAlign.grtaMiddleLeft;
            grpFile.Footer.Height = 0;
        }

        protected void AddReportField(GridppReport report, string strFieldName, GRFieldType fieldType)
        {
            // A negative index means the field is absent, so repeated calls with the same name add
            // it only once.
            if (report.DetailGrid.Recordset.Fields.IndexByName(strFieldName) < 0)
            {
                report.DetailGrid.Recordset.AddField(strFieldName, fieldType);
            }
        }

        /// <summary>
        /// Rows pair by index, so tableB needs at least as many rows as tableA, in the same order.
        /// commonField is pipe-delimited, e.g. |ID|NAME|, and those tableB columns are skipped.
        /// Other tableB columns are added if missing, and they overwrite tableA's values where the
        /// column already exists.
        /// </summary>
        protected DataTable CombineDataTable(DataTable tableA, DataTable tableB, string commonField)
        {
            DataTable dtBase = tableA.Copy();
            for (int i = 0; i < tableB.Columns.Count; i++)
            {
                string strField = tableB.Columns[i].ColumnName;
                //不添加合并字段，这些字段已经有过添加
                if (commonField.IndexOf("|" + strField + "|") > -1)
                {
                    continue;
                }                
                if (!dtBase.Columns.Contains(strField))
                {
                    DataColumn column = dtBase.Columns.Add(strField, tableB.Columns[strField].DataType);
                    column.Caption = tableB.Columns[strField].Caption;
                }
                for (int j = 0; j < dtBase.Rows.Count; j++)
                {
                    dtBase.Rows[j][strField] = tableB.Rows[j][strField];
                }
            }
            return dtBase;
        }
    }
}
