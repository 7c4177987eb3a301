/*
 * Copies the rows of a DataTable into the detail recordset of a GridppReport, matching table
 * columns to report fields by name. The caller sets TempReport and TempDataTable first.
 * ReportFetchRecord then appends and posts one record for each table row.
 */
using System;
using System.Windows.Forms;
using grproLib;
using System.Data;
using C1.Win.C1FlexGrid;

namespace Base.BaseSetting
{
    public class GridReportFetchData
    {
        /// <summary>
        /// 临时报表
        /// </summary>
        GridppReport m_tempReport;
        public GridppReport TempReport
        {
            get { return m_tempReport; }
            set { m_tempReport = value; }
        }

        /// <summary>
        /// 数据表
        /// </summary>
        DataTable m_tempDataTable;
        public DataTable TempDataTable
        {
            get { return m_tempDataTable; }
            set { m_tempDataTable = value; }
        }

        /// <summary>
        /// 报表使用Table
        /// </summary>
        void ReportFetchRecord()
        {
            // Each table row becomes one record. Append opens it, the field loop fills it, and
            // Post commits it before the next Append. A null table appends nothing.
            for (int i = 0; TempDataTable != null && i < TempDataTable.Rows.Count; i++)
            {
                TempReport.DetailGrid.Recordset.Append();
                for (int j = 0; TempReport.DetailGrid.Recordset != null && j < TempReport.DetailGrid.Recordset.Fields.Count; j++)
                {
                    double varDataValue = 0;
                    // Fields are addressed as j + 1, so the loop covers indexes 1 through Count. A
                    // field with no column of the same name is left unset.
                    string fieldName = TempReport.DetailGrid.Recordset.Fields[j + 1].Name;
                    if (TempDataTable.Columns.Contains(fieldName))
                    {
                        if (TempDataTable.Columns[fieldName].DataType == typeof(string))
                        {
                            TempReport.DetailGrid.Recordset.Fields[j + 1].AsString = TempDataTable.Rows[i][fieldName].ToString();
                        }
                        else
                        {
                            // Non-string values go through their text form. A value that does not
                            // parse, such as DBNull, which gives an empty string, leaves
                            // varDataValue at 0, so the field gets 0.0.
                            double.TryParse(TempDataTable.Rows[i][fieldName].ToString(), out varDataValue);
                            TempReport.DetailGrid.Recordset.Fields[j + 1].AsFloat = varDataValue;
                        }
                    }
                }
                TempReport.DetailGrid.Recordset.Post();
            }
        }
    }
}
