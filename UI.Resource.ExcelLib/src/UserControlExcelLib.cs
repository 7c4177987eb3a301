/*
 * Loads the first worksheet of an Excel file into a read-only grid, but only if that sheet has
 * every column listed in ColumnsName, and lets callers read the selected rows back as DataRows.
 * Init and CheckExcelLib both read the file through ExcelUtil and check the first sheet with
 * Check. Init also binds the sheet and formats its columns through InitDataColumn; when the file
 * is missing or fails the check, it binds an empty table with the same headers instead.
 * GetSelectRows works from the grid's bound DataTable, so it only returns data after Init has
 * bound a sheet. Double-clicking a data row raises DoubleClickAddResourceDataEvent.
 */
using Base.BaseSetting;
using Base.CustomControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace UI.Resource.ExcelLib
{
    public class UserControlExcelLib : BaseUserControl
    {
        /// <summary>
        /// Pipe-separated header names. Check accepts the first worksheet only if it has all of
        /// them, in any order; extra columns are allowed.
        /// </summary>
        public static string ColumnsName = "类型|供给方|编号|名称|规格|单位|数量|单价|人工费|材料费|机械费|费率(%)|单重(kg)|运输类型";

        /// <summary>
        /// Subset of ColumnsName that InitDataColumn right-aligns; every other column is
        /// left-aligned.
        /// </summary>
        public static string DecimalColumnName = "数量|单价|人工费|材料费|机械费|费率(%)|单重(kg)";

        private C0FlexGridExtend c0FlexGridExtendExcelData;

        /// <summary>
        /// DoubleClickAddResourceDataEvent
        /// </summary>
        public event DoubleClickAddResourceData DoubleClickAddResourceDataEvent;

        public UserControlExcelLib()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Returns true only when the file exists, has at least one worksheet and the first sheet
        /// passes Check. A missing file, no sheets or a failed Check binds an empty InitDataTable
        /// and returns false. An exception also returns false, without resetting the data source.
        /// </summary>
        public bool Init(string path)
        {
            try
            {
                // Suspends repainting while the source is swapped; the finally block calls
                // EndUpdate on every return path, including exceptions.
                this.c0FlexGridExtendExcelData.BeginUpdate();
                if (!File.Exists(path))
                {
                    this.c0FlexGridExtendExcelData.DataSource = this.InitDataTable();
                    return false;
                }
                // Uses the same import settings as CheckExcelLib, so both methods judge a file the
                // same way.
                var excelFileImportInfo = new ExcelFileImportInfo()
                {
                    beginRow = 1,
                    filePath = path
                };
                ExcelFileInfo excelFileInfo = ExcelUtil.GetDataFromWorkSheet(excelFileImportInfo);

                if (excelFileInfo.SheetInfoList.Count > 0)
                {
                    // Only the first sheet is checked and shown; later sheets are ignored.
                    if (!this.Check(excelFileInfo.SheetInfoList[0].source))
                    {
                        this.c0FlexGridExtendExcelData.DataSource = this.InitDataTable();
                        return false;
                    }

                    this.c0FlexGridExtendExcelData.DataSource = excelFileInfo.SheetInfoList[0].source;
                }
                if (excelFileInfo.SheetInfoList.Count == 0)
                {
                    this.c0FlexGridExtendExcelData.DataSource = this.InitDataTable();
                    return false;
                }
                // Runs only after a valid sheet has been bound, because it formats the grid
                // columns generated from that table.
                this.InitDataColumn();
                return true;
            }
            catch (Exception)
            {
            }
            finally
            {
                this.c0FlexGridExtendExcelData.EndUpdate();
                // Collects, waits for finalizers, then collects again, so objects released by
                // finalizers after the workbook load are reclaimed as well.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
            return false;
        }

        /// <summary>
        /// Builds a table with no rows whose string columns match ColumnsName in the same order, so
        /// the grid keeps its headers when no valid file is loaded.
        /// </summary>
        private DataTable InitDataTable()
        {
            var dataTable = new DataTable();
            dataTable.Columns.Add("类型", typeof(string));
            dataTable.Columns.Add("供给方", typeof(string));
            dataTable.Columns.Add("编号", typeof(string));
            dataTable.Columns.Add("名称", typeof(string));
            dataTable.Columns.Add("规格", typeof(string));
            dataTable.Columns.Add("单位", typeof(string));
            dataTable.Columns.Add("数量", typeof(string));
            dataTable.Columns.Add("单价", typeof(string));
            dataTable.Columns.Add("人工费", typeof(string));
            dataTable.Columns.Add("材料费", typeof(string));
            dataTable.Columns.Add("机械费", typeof(string));
            dataTable.Columns.Add("费率(%)", typeof(string));
            dataTable.Columns.Add("单重(kg)", typeof(string));
            dataTable.Columns.Add("运输类型", typeof(string));
            return dataTable;
        }

        /// <summary>
        /// Once the window handle is gone, unhooks the double-click handler and unbinds the data
        /// source; any error here is ignored.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            try
            {
                this.c0FlexGridExtendExcelData.DoubleClick -= new EventHandler(this.c0FlexGridExtendExcelData_DoubleClick);
                this.c0FlexGridExtendExcelData.DataSource = null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// CheckExcelLib
        /// </summary>
        public bool CheckExcelLib(string path)
        {
            // Performs the same validation as Init without touching the grid. Exceptions from
            // ExcelUtil are not caught here.
            if (!File.Exists(path))
            {
                return false;
            }
            else
            {

                var excelFileImportInfo = new ExcelFileImportInfo()
                {
                    beginRow = 1,
                    filePath = path
                };
                ExcelFileInfo excelFileInfo = ExcelUtil.GetDataFromWorkSheet(excelFileImportInfo);

                if (excelFileInfo.SheetInfoList.Count > 0)
                {
                    if (!this.Check(excelFileInfo.SheetInfoList[0].source))
                        return false;
                }
                else
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// GetSelectRows
        /// </summary>
        public List<DataRow> GetSelectRows()
        {
            // Returns an empty list when no DataTable is bound.
            var list = new List<DataRow>();
            DataTable source = this.c0FlexGridExtendExcelData.DataSource as DataTable;
            if (source == null)
            {
                return list;
            }
            var selected = this.c0FlexGridExtendExcelData.Rows.Selected;
            for (int i = 0; i < selected.Count; i++)
            {
                // Grid row 0 is the header row, so grid row n maps to table row n - 1; for
                // example, grid row 3 gives table row 2. Indexes outside the table, such as the
                // header itself, are skipped.
                int num = selected[i].Index - 1;
                if (num >= 0 && num < source.Rows.Count)
                {
                    DataRow item = source.Rows[num];
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Check
        /// </summary>
        private bool Check(DataTable dt)
        {
            // Returns false at the first ColumnsName entry missing from dt.
            var list = UserControlExcelLib.ColumnsName.Split(new char[]{
                '|'
            }).ToList<string>();
            using (List<string>.Enumerator enumerator = list.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    string current = enumerator.Current;
                    if (!dt.Columns.Contains(current))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Makes every column read-only and unsortable, right-aligns the numeric columns named in
        /// DecimalColumnName, and sets all widths to 80 before widening 名称 (200), 规格 (150) and 运输类型
        /// (200).
        /// </summary>
        private void InitDataColumn()
        {
            var list = UserControlExcelLib.DecimalColumnName.Split(new char[] { '|' }).ToList<string>();
            for (int i = 0; i < this.c0FlexGridExtendExcelData.Cols.Count; i++)
            {
                this.c0FlexGridExtendExcelData.Cols[i].AllowEditing = false;
                this.c0FlexGridExtendExcelData.Cols[i].AllowSorting = false;
                if (list.Contains(this.c0FlexGridExtendExcelData.Cols[i].Name))
                {
                    this.c0FlexGridExtendExcelData.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                }
                else
                {
                    this.c0FlexGridExtendExcelData.Cols[i].TextAlign = TextAlignEnum.LeftCenter;
                }
                this.c0FlexGridExtendExcelData.Cols[i].Width = 80;
            }
            if (this.c0FlexGridExtendExcelData.Cols.Contains("名称"))
            {
                this.c0FlexGridExtendExcelData.Cols["名称"].Width = 200;
            }
            if (this.c0FlexGridExtendExcelData.Cols.Contains("规格"))
            {
                this.c0FlexGridExtendExcelData.Cols["规格"].Width = 150;
            }
            if (this.c0FlexGridExtendExcelData.Cols.Contains("运输类型"))
            {
                this.c0FlexGridExtendExcelData.Cols["运输类型"].Width = 200;
            }
            // AutoSizeCols runs last, so it can replace the widths set above with widths fitted to
            // the content.
            this.c0FlexGridExtendExcelData.AutoSizeCols();
        }

        /// <summary>
        /// The event carries no data, so subscribers read the current selection themselves, for
        /// example through GetSelectRows.
        /// </summary>
        private void c0FlexGridExtendExcelData_DoubleClick(object sender, EventArgs e)
        {
            C1.Win.C1FlexGrid.Row mouseRow = C1FlexGridHelper.GetMouseRow(this.c0FlexGridExtendExcelData);
            if (mouseRow != null)
            {
                // Index 0 is the header row, so a double-click on the header does nothing.
                if (mouseRow.Index < 1 || mouseRow.Index > this.c0FlexGridExtendExcelData.Rows.Count)
                {
                    return;
                }
                if (this.DoubleClickAddResourceDataEvent != null)
                {
                    this.DoubleClickAddResourceDataEvent();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the grid with one header row, list-style multi-row selection and fill docking,
        /// and loads its column and style layout from resources. It also wires the double-click
        /// handler that OnHandleDestroyed later removes.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlExcelLib));
            this.c0FlexGridExtendExcelData = new C0FlexGridExtend();
            ((ISupportInitialize)(this.c0FlexGridExtendExcelData)).BeginInit();
            this.SuspendLayout();
            // 
            // c0FlexGridExtendExcelData
            // 
            this.c0FlexGridExtendExcelData.AllowDragging = AllowDraggingEnum.None;
            this.c0FlexGridExtendExcelData.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtendExcelData.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendExcelData.ColumnInfo = resources.GetString("c0FlexGridExtendExcelData.ColumnInfo");
            this.c0FlexGridExtendExcelData.Dock = DockStyle.Fill;
            this.c0FlexGridExtendExcelData.ExtendLastCol = true;
            this.c0FlexGridExtendExcelData.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtendExcelData.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendExcelData.Name = "c0FlexGridExtendExcelData";
            this.c0FlexGridExtendExcelData.Rows.Count = 1;
            this.c0FlexGridExtendExcelData.Rows.DefaultSize = 20;
            this.c0FlexGridExtendExcelData.SelectionMode = SelectionModeEnum.ListBox;
            this.c0FlexGridExtendExcelData.ShowCellLabels = true;
            this.c0FlexGridExtendExcelData.Size = new System.Drawing.Size(634, 150);
            this.c0FlexGridExtendExcelData.StyleInfo = resources.GetString("c0FlexGridExtendExcelData.StyleInfo");
            this.c0FlexGridExtendExcelData.TabIndex = 1;
            this.c0FlexGridExtendExcelData.DoubleClick += new EventHandler(this.c0FlexGridExtendExcelData_DoubleClick);
            // 
            // UserControlExcelLib
            // 
            base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.c0FlexGridExtendExcelData);
            this.Name = "UserControlExcelLib";
            base.Size = new System.Drawing.Size(634, 150);
            ((ISupportInitialize)(this.c0FlexGridExtendExcelData)).EndInit();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Designer container that Dispose releases when it is not null.
        /// </summary>
        private IContainer components = null;
    }
}
