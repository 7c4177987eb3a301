/*
 * Builds two sheets, "配网工程其他费用表" and "配网工程特殊项目费用表", from the project's other-fee tree. Each sheet
 * follows the same order: add columns, add a header row that repeats the column labels, then fill
 * rows. The rows come from GetOtherFeeList. That method locates a named section node, takes the
 * list returned by its GetEnumerator, appends a synthetic summary entry and drops the list's first
 * element. The other-fee sheet writes eight columns from each entry. The special-item sheet writes
 * four, composing its explanation cell from WeaveBase, Formula and Rate.
 */
using System;
using System.Collections.Generic;
using Model.ProjectModel;
using Base.BaseSetting;
using Base.BaseData;
using System.Data;
using Model.FeeTableModel;

namespace UI.Project.ExportExcelForGZ
{
    public class ExportOtherFeeToExcel
    {
        #region 其他费用表 sheetInfo

        /// <summary>
        /// These are column keys for the other-fee sheet. ITEM_CODE_COLUMN is reused as the first
        /// column of the special-item sheet.
        /// </summary>
        public static string ITEM_CODE_COLUMN = "序号";
        public static string ITEM_NAME_COLUMN = "名称及说明";
        public static string MAKE_DESIGN_COLUMN = "编制依据";
        public static string FEERATE_COLUMN = "费率";
        public static string CACULATE_COLUMN = "计算方法";
        public static string FEE_COLUMN = "金额";
        public static string SORT_COLUMN = "排序";
        public static string DETAIL_COLUMN = "是否明细";

        public static SheetInfo GetOtherFeeSheetInfo(ProjectEntity project)
        {
            SheetInfo sheetInfo = new SheetInfo
            {
                sheelName = "配网工程其他费用表",
                source = GetOtherFeeDataTable(project.OtherFeeTable.FeeEntity),
            };

            return sheetInfo;
        }

        private static DataTable GetOtherFeeDataTable(OtherFeeEntity FeeEntity)
        {
            DataTable table = new DataTable();

            SetOtherFeeColumnData(ref table);
            AddOtherFeeDataTableHeadRow(ref table);

            // The section is chosen by the exact node name "其他费用".
            List<OtherFeeEntity> otherFeeLst = GetOtherFeeList(FeeEntity, "其他费用");
            FillOrtherDataTableRowData(ref table, otherFeeLst);

            return table;
        }

        /// <summary>
        /// A null list leaves only the header row. The sort and detail columns are always written
        /// as empty strings.
        /// </summary>
        private static void FillOrtherDataTableRowData(ref DataTable dataTable, List<OtherFeeEntity> otherFeeLst)
        {
            if (null == otherFeeLst) return;

            DataRow dataRow;

            foreach (OtherFeeEntity otherFeeEntity in otherFeeLst)
            {
                dataRow = dataTable.NewRow();
                dataRow[ITEM_CODE_COLUMN] = otherFeeEntity.OrderID;
                dataRow[ITEM_NAME_COLUMN] = otherFeeEntity.Name;
                dataRow[MAKE_DESIGN_COLUMN] = otherFeeEntity.WeaveBase;
                dataRow[FEERATE_COLUMN] = otherFeeEntity.Rate;
                dataRow[CACULATE_COLUMN] = otherFeeEntity.Formula;
                dataRow[FEE_COLUMN] = otherFeeEntity.Totalprice;
                dataRow[SORT_COLUMN] = "";
                dataRow[DETAIL_COLUMN] = "";

                dataTable.Rows.Add(dataRow);
            }
        }

        private static void SetOtherFeeColumnData(ref DataTable dataTable)
        {
            dataTable.Columns.Add(ITEM_CODE_COLUMN, typeof(string));
            dataTable.Columns.Add(ITEM_NAME_COLUMN, typeof(string));
            dataTable.Columns.Add(MAKE_DESIGN_COLUMN, typeof(string));
            dataTable.Columns.Add(FEERATE_COLUMN, typeof(string));
            dataTable.Columns.Add(CACULATE_COLUMN, typeof(string));
            dataTable.Columns.Add(FEE_COLUMN, typeof(string));
            dataTable.Columns.Add(SORT_COLUMN, typeof(string));
            dataTable.Columns.Add(DETAIL_COLUMN, typeof(string));
        }

        private static void AddOtherFeeDataTableHeadRow(ref DataTable dataTable)
        {
            DataRow dataRow = dataTable.NewRow();
            dataRow[ITEM_CODE_COLUMN] = "序号";
            dataRow[ITEM_NAME_COLUMN] = "名称及说明";
            dataRow[MAKE_DESIGN_COLUMN] = "编制依据";
            dataRow[FEERATE_COLUMN] = "费率";
            dataRow[CACULATE_COLUMN] = "计算方法";
            dataRow[FEE_COLUMN] = "金额";
            dataRow[SORT_COLUMN] = "排序";
            dataRow[DETAIL_COLUMN] = "是否明细";
            dataTable.Rows.Add(dataRow);
        }

        /// <summary>
        /// Returns the first entry in FeeEntity's enumeration whose Name matches exactly, or the
        /// default (null) when there is none.
        /// </summary>
        private static OtherFeeEntity FindOtherFeeEntity(OtherFeeEntity FeeEntity, string name)
        {
            return FeeEntity.GetEnumerator().Find(p => p.Name == name);
        }

        /// <summary>
        /// Precondition: a node with this name must exist, because its Children are read without a
        /// check. The summary row gets Name "合计" and Rate 100. Its Totalprice is the sum over the
        /// direct Children only.
        /// </summary>
        private static List<OtherFeeEntity> GetOtherFeeList(OtherFeeEntity FeeEntity, string name)
        {
            OtherFeeEntity tempEntity = FindOtherFeeEntity(FeeEntity, name);

            OtherFeeEntity otherFeeEntity = new OtherFeeEntity();
            otherFeeEntity.Name = "合计";
            otherFeeEntity.Rate = 100;

            foreach (OtherFeeEntity entity in tempEntity.Children)
            {
                // Joins child OrderIDs and Names with '+'. For example, OrderIDs 1, 2, 3 give
                // "1+2+3+", and the trailing '+' is removed below to leave "1+2+3".
                otherFeeEntity.Formula = otherFeeEntity.Formula + entity.OrderID + "+";
                otherFeeEntity.WeaveBase = otherFeeEntity.WeaveBase + entity.Name + "+";
                otherFeeEntity.Totalprice = otherFeeEntity.Totalprice + entity.Totalprice;
            }

            // The emptiness check skips trimming when there were no children and nothing was
            // concatenated.
            if (!string.IsNullOrEmpty(otherFeeEntity.Formula) && otherFeeEntity.Formula[otherFeeEntity.Formula.Length - 1] == '+')
            {
                otherFeeEntity.Formula = otherFeeEntity.Formula.Remove(otherFeeEntity.Formula.Length - 1);
            }

            if (!string.IsNullOrEmpty(otherFeeEntity.WeaveBase) && otherFeeEntity.WeaveBase[otherFeeEntity.WeaveBase.Length - 1] == '+')
            {
                otherFeeEntity.WeaveBase = otherFeeEntity.WeaveBase.Remove(otherFeeEntity.WeaveBase.Length - 1);
            }

            List<OtherFeeEntity> otherFeeLst = new List<OtherFeeEntity>();
            otherFeeLst = tempEntity.GetEnumerator();
            // The summary is appended before RemoveAt(0), so it always ends up last. If the
            // enumeration is empty, the summary itself is the element removed.
            otherFeeLst.Add(otherFeeEntity);
            otherFeeLst.RemoveAt(0);

            return otherFeeLst;
        }

        #endregion

        #region 特殊项目费用表 sheetInfo

        /// <summary>
        /// These are extra column keys used only by the special-item sheet. This TOTAL_PRICE_COLUMN
        /// is separate from the one in the material export.
        /// </summary>
        public static string FEE_NAME_COLUMN = "工程或费用项目名称";
        public static string MAKE_DESIGN_DETAIL_COLUMN = "编制依据及计算说明";
        public static string TOTAL_PRICE_COLUMN = "合价";

        public static SheetInfo GetSpecialFeeSheetInfo(ProjectEntity project)
        {
            SheetInfo sheetInfo = new SheetInfo
            {
                sheelName = "配网工程特殊项目费用表",
                source = GetSpecialFeeDataTable(project.OtherFeeTable.FeeEntity),
            };

            return sheetInfo;
        }

        private static DataTable GetSpecialFeeDataTable(OtherFeeEntity FeeEntity)
        {
            DataTable table = new DataTable();

            SetSpecialFeeColumnData(ref table);
            AddSpecialFeeDataTableHeadRow(ref table);

            // Uses the same list builder as the other-fee sheet, selecting the section named
            // "特殊项目".
            List<OtherFeeEntity> otherFeeLst = GetOtherFeeList(FeeEntity, "特殊项目");
            FillSpecialDataTableRowData(ref table, otherFeeLst);

            return table;
        }

        private static void SetSpecialFeeColumnData(ref DataTable dataTable)
        {
            dataTable.Columns.Add(ITEM_CODE_COLUMN, typeof(string));
            dataTable.Columns.Add(FEE_NAME_COLUMN, typeof(string));
            dataTable.Columns.Add(MAKE_DESIGN_DETAIL_COLUMN, typeof(string));
            dataTable.Columns.Add(TOTAL_PRICE_COLUMN, typeof(string));
        }

        private static void AddSpecialFeeDataTableHeadRow(ref DataTable dataTable)
        {
            DataRow dataRow = dataTable.NewRow();
            dataRow[ITEM_CODE_COLUMN] = "序号";
            dataRow[FEE_NAME_COLUMN] = "工程或费用项目名称";
            dataRow[MAKE_DESIGN_DETAIL_COLUMN] = "编制依据及计算说明";
            dataRow[TOTAL_PRICE_COLUMN] = "合价";
            dataTable.Rows.Add(dataRow);
        }

        /// <summary>
        /// Both Formula and WeaveBase are trimmed, so each must be non-null for every entry,
        /// including the synthetic summary.
        /// </summary>
        private static void FillSpecialDataTableRowData(ref DataTable dataTable, List<OtherFeeEntity> otherFeeLst)
        {
            if (null == otherFeeLst) return;

            DataRow dataRow;
            string temp;

            foreach (OtherFeeEntity otherFeeEntity in otherFeeLst)
            {
                dataRow = dataTable.NewRow();
                dataRow[ITEM_CODE_COLUMN] = otherFeeEntity.OrderID;
                dataRow[FEE_NAME_COLUMN] = otherFeeEntity.Name;

                // Wraps the formula and applies the rate as a percentage. For example, Formula
                // "1+2" and Rate 100 give "(1+2)*100%".
                temp = "(" + otherFeeEntity.Formula.Trim() + ")*" + otherFeeEntity.Rate + "%";

                // A blank formula shows WeaveBase alone, and a blank WeaveBase shows only the
                // formula text. Otherwise the two are joined with no separator, so WeaveBase "A+B"
                // gives "A+B(1+2)*100%".
                if (otherFeeEntity.Formula.Trim() == "")
                {
                    dataRow[MAKE_DESIGN_DETAIL_COLUMN] = otherFeeEntity.WeaveBase;
                }
                else if (otherFeeEntity.WeaveBase.Trim() == "")
                {
                    dataRow[MAKE_DESIGN_DETAIL_COLUMN] = temp;
                }
                else
                {
                    dataRow[MAKE_DESIGN_DETAIL_COLUMN] = otherFeeEntity.WeaveBase.Trim() + temp;
                }

                dataRow[TOTAL_PRICE_COLUMN] = otherFeeEntity.Totalprice;

                dataTable.Rows.Add(dataRow);
            }
        }
        #endregion
    }
}
