/*
 * Static helpers for C1FlexGrid grids. They find rows by selection, mouse position or UserData and
 * return the UserData objects behind them. They also build single or merged header rows, check
 * edited cells for decimal range and text length, and apply one fixed style set. Column dragging
 * and sorting can be turned on with handlers that restore the tree column and renumber the "Num"
 * column afterwards. Grid XML held in a stream can be turned into a DataTable. The two drag
 * handlers share the static TreeColumnName across every grid, so they rely on BeforeDragColumn
 * firing before AfterDragColumn.
 */
using System;
using System.Collections.Generic;
using C1.Win.C1FlexGrid;
using C1.Win.C1Command;
using System.Drawing;
using System.Windows.Forms;


using System.Data;
using Base.BaseData;
namespace Base.BaseSetting
{
    public class C1FlexGridHelper
    {
        /// <summary>
        /// 获取当前选择的行
        /// </summary>
        /// <param name="flex"></param>
        /// <returns></returns>
        public static C1.Win.C1FlexGrid.Row GetSelectedRow(C1.Win.C1FlexGrid.C1FlexGrid flex)
        {
            if (flex == null)
            {
                return null;
            }
            // Index 0 is rejected along with negative values, so the top header row is never
            // returned; with more than one fixed row, later header rows can still be returned.
            if (flex.Row > 0 && flex.Row < flex.Rows.Count)
            {
                return flex.Rows[flex.Row];
            }
            return null;
        }

        /// <summary>
        /// 获取当前行通过UserData
        /// </summary>
        /// <param name="flex"></param>
        /// <returns></returns>
        public static C1.Win.C1FlexGrid.Row GetRowByUserData(C1.Win.C1FlexGrid.C1FlexGrid flex, object userData)
        {
            if (flex == null)
            {
                return null;
            }
            // The test uses object reference identity, so an equal but distinct object, or a
            // separately boxed value, does not match; the first matching row in index order wins.
            foreach (C1.Win.C1FlexGrid.Row row in flex.Rows)
            {
                if (row.UserData == userData)
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取当前鼠标的位置所在的行
        /// </summary>
        /// <param name="flex"></param>
        /// <returns></returns>
        public static C1.Win.C1FlexGrid.Row GetMouseRow(C1.Win.C1FlexGrid.C1FlexGrid flex)
        {
            if (flex == null)
            {
                return null;
            }
            // MouseRow uses the same bounds as GetSelectedRow: 0, negative or past-the-end
            // positions give null.
            if (flex.MouseRow > 0 && flex.MouseRow < flex.Rows.Count)
            {
                return flex.Rows[flex.MouseRow];
            }
            return null;
        }

        /// <summary>
        /// 获得述选择多行中的对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="flex"></param>
        /// <returns></returns>
        public static List<T> GetSelectItemList<T>(C1.Win.C1FlexGrid.C1FlexGrid flex) where T : class
        {
            List<T> list = new List<T>();
            // With no current data row the list is empty even if a selection exists; otherwise
            // each selected row adds one entry, and a row whose UserData is not a T adds null
            // rather than being skipped.
            if (flex.Row < 1) return list;
            C1.Win.C1FlexGrid.RowCollection rowlist = flex.Rows.Selected;
            for (int i = 0; i < rowlist.Count; ++i)
            {
                list.Add(rowlist[i].UserData as T);
            }
            return list;
        }
        /// <summary>
        /// 检验decimal输入合法性
        /// </summary>
        /// <param name="flex"></param>
        /// <param name="oldValue"></param>
        /// <returns></returns>
        public static bool CheckInputDecimal(C1.Win.C1FlexGrid.C1FlexGrid flex, object oldValue)
        {
            // Returns false for an invalid current column without touching the cell; columns that
            // are not decimal or decimal? fall through to true unchecked.
            if (flex.Col < 0 || flex.Col >= flex.Cols.Count)
            {
                return false;
            }
            //检验数值的类型
            if (flex.Cols[flex.Col].DataType == typeof(decimal?) || flex.Cols[flex.Col].DataType == typeof(decimal))
            {

                object getObj = flex.GetData(flex.Row, flex.Col);
                // An empty decimal cell is filled with 0 and accepted.
                if (getObj == null)
                {
                    flex.SetData(flex.Row, flex.Col, 0);
                }
                else
                {
                    // A cell-level style whose DataType is not decimal overrides the column type,
                    // so such a cell is accepted without parsing.
                    if (flex.GetCellStyle(flex.Row, flex.Col) != null && flex.GetCellStyle(flex.Row, flex.Col).DataType != typeof(decimal?) && flex.GetCellStyle(flex.Row, flex.Col).DataType != typeof(decimal))
                    {
                        return true;
                    }
                    // Non-numeric text makes decimal.Parse throw here. Only the upper bound is
                    // checked: 1000000000000000 is rejected and the previous value restored, while
                    // 999999999999999.99 and any negative value pass.
                    decimal getValue = decimal.Parse(getObj.ToString());
                    if (getValue >= (decimal)1000000000000000)
                    {
                        PopMessage.PopupMessage("输入数值不合法");
                        flex.SetData(flex.Row, flex.Col, oldValue);
                        return false;
                    }
                }
            }
            return true;
        }
        public static T GetSelectedItem<T>(C1.Win.C1FlexGrid.C1FlexGrid flex) where T : class
        {
            Row row = GetSelectedRow(flex);
            if (row == null)
            {
                // For a reference type T, default(T) is null, so a missing row and a row with
                // non-T UserData both give null.
                return default(T);
            }
            return row.UserData as T;
        }
        /// <summary>
        /// 创建普通FLEX表头
        /// </summary>
        /// <param name="flexGrid">C1FlexGrid控件</param>
        /// <param name="bFixedColumns">固定列数量</param>
        /// <param name="headerMap">表头文字Map</param>
        public static void InitHeader(C1.Win.C1FlexGrid.C1FlexGrid flexGrid, int bFixedColumns, Dictionary<int, string> headerMap)
        {
            //初始化数据

            flexGrid.Rows.Count = 1;
            // One column more than there are titles is created; for example, three titles give
            // four columns, so keys must lie in 0..3 for the indexer below to reach a column.
            flexGrid.Cols.Count = headerMap.Count + 1;
            // Only fixed columns are set here; Rows.Fixed is left as the grid had it.
            flexGrid.Cols.Fixed = bFixedColumns;

            //设置表头标题

            foreach (KeyValuePair<int, string> kvp in headerMap)
            {
                flexGrid[0, kvp.Key] = kvp.Value;
            }
        }

        /// <summary>
        /// 创建表头合并的FLEX表头
        /// </summary>
        /// <param name="flexGrid">C1FlexGrid控件</param>
        /// <param name="frozenColumns">冻结列数量</param>
        /// <param name="headerMap">表头文字Map(Key是表头ColIndex， Value是表头标题)</param>
        /// <param name="mergeRows">表头行数量</param>
        /// <param name="mergeMap">表头合并区域Map(Key是合并区域, Value是合并区域标题)</param>
        public static void InitMergeHeader(C1.Win.C1FlexGrid.C1FlexGrid flexGrid, int frozenColumns, Dictionary<int, string> headerMap, int mergeRows, Dictionary<CellRange, string> mergeMap)
        {
            //加载基本数据
            flexGrid.Rows.Count = mergeRows;
            // Every row is a fixed header row, so after this call the grid holds no data rows
            // until the caller adds them.
            flexGrid.Rows.Fixed = mergeRows;
            flexGrid.Cols.Count = headerMap.Count + 1;
            flexGrid.Cols.Frozen = frozenColumns;

            //标题赋值
            int i;
            // Each header row receives the same title in a column, so vertically adjacent fixed
            // cells with equal text merge into one tall header.
            for (i = 0; i < mergeRows; i++)
            {
                foreach (KeyValuePair<int, string> kvp in headerMap)
                {
                    flexGrid[i, kvp.Key] = kvp.Value;
                }
            }


            //设置允许Merge
            flexGrid.AllowMerging = AllowMergingEnum.Fixed;
            // Merging must be allowed on every row and column as well as on the grid, otherwise
            // equal adjacent fixed cells stay separate.
            for (i = 0; i < flexGrid.Cols.Count; i++)
                flexGrid.Cols[i].AllowMerging = true;
            for (i = 0; i < flexGrid.Rows.Count; i++)
                flexGrid.Rows[i].AllowMerging = true;

            //合并表头处理
            foreach (CellRange keyCell in mergeMap.Keys)
                flexGrid.SetData(keyCell, mergeMap[keyCell]);
        }
        /// <summary>
        /// 改变树形表格的图标
        /// </summary>
        /// <param name="flexGrid">C1FlexGrid控件</param>
        /// <param name="row">行</param>
        /// <param name="column">列</param>
        /// <param name="imageList">image图片集合</param>
        public static void ChangeImage(C1.Win.C1FlexGrid.C1FlexGrid flexGrid, int row, int column, ImageList imageList)
        {
            try
            {
                // Negative rows are ignored; other failures, such as a bad row or column index or
                // a missing image list, end in the catch below.
                if (row < 0)
                {
                    return;
                }
                // The image shows the node's current state: "fold.gif" while collapsed,
                // "unfold.gif" while expanded.
                if (flexGrid.Rows[row].Node.Collapsed)
                {
                    flexGrid.SetCellImage(row, column, imageList.Images["fold.gif"]);
                }
                else
                {
                    flexGrid.SetCellImage(row, column, imageList.Images["unfold.gif"]);
                }
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
        }


        /// <summary>
        /// 树形表格加载数据
        /// </summary>
        /// <param name="flexGrid"></param>
        /// <param name="row"></param>
        /// <param name="contentMap">列和加载的数据</param>
        public static void LoadContent(C1.Win.C1FlexGrid.C1FlexGrid flexGrid, int row, Dictionary<int, string> contentMap)
        {
            // Row 0 is treated as the header and never written; a null grid or map also makes the
            // call a no-op.
            if (flexGrid == null || row <= 0 || null == contentMap) return;
            foreach (KeyValuePair<int, string> pair in contentMap)
            {
                flexGrid[row, pair.Key] = pair.Value;
            }
        }



        /// <summary>
        /// 设置Flex样式
        /// </summary>
        /// <param name="flexGrid"></param>
        public static void SetStyle(C1.Win.C1FlexGrid.C1FlexGrid flexGrid)
        {
            //export from all style
            String styleInfoStr = "Normal{Font:宋体, 9pt;BackColor:White;Border:Flat,1,185, 211, 238,Both;}\t"
                                + "Alternate{BackColor:White;}\t"
                                + "Fixed{BackColor:173, 200, 235;ForeColor:ControlText;Border:Flat,1,CornflowerBlue,Both;BackgroundImageLayout:Hide;}\t"
                                + "Highlight{BackColor:165,195,239;ForeColor:Black;}\t"
                                + "Focus{}\t"
                                + "Editor{}\t"
                                + "Search{BackColor:Highlight;ForeColor:HighlightText;}\t"
                                + "Frozen{BackColor:Beige;}\t"
                                + "NewRow{ForeColor:GrayText;}\t"
                                + "EmptyArea{BackColor:White;Border:Flat,1,ControlDarkDark,Both;}\t"
                                + "SelectedColumnHeader{}\t"
                                + "SelectedRowHeader{}\t"
                                + "GrandTotal{BackColor:Black;ForeColor:White;}\t"
                                + "Subtotal0{BackColor:ControlDarkDark;ForeColor:White;}\t"
                                + "Subtotal1{BackColor:ControlDarkDark;ForeColor:White;}\t"
                                + "Subtotal2{BackColor:ControlDarkDark;ForeColor:White;}\t"
                                + "Subtotal3{BackColor:ControlDarkDark;ForeColor:White;}\t"
                                + "Subtotal4{BackColor:ControlDarkDark;ForeColor:White;}\t"
                                + "Subtotal5{BackColor:ControlDarkDark;ForeColor:White;}\t"
                                + "FilterEditor{}\t"
                                + "FirstCustomStyle{}\t";
            // All styles are replaced in one assignment from the tab-separated definitions above,
            // so any per-grid style changes made earlier are lost.
            flexGrid.StyleInfo = styleInfoStr;
        }
        /// <summary>
        /// 检查表格内容的长度，大于255时提示
        /// </summary>
        /// <param name="flexGrid"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public static bool CheckInputValueLength(C1.Win.C1FlexGrid.C1FlexGrid flexGrid, RowColEventArgs e)
        {
            // The displayed text, after formatting, is measured rather than the stored value: 255
            // characters pass and 256 are rejected.
            string tex = flexGrid.GetDataDisplay(e.Row, e.Col);
            if (tex.Length > 255)
            {
                PopMessage.PopupMessage("输入的字符长度大于255，请重新输入！");
                return false;
            }
            return true;
        }
        /// <summary>
        /// 解锁表格列的位置，使它们可以相互拖动位置
        /// </summary>
        /// <param name="flexGrid"></param>
        public static void UnlockColPosition(C1.Win.C1FlexGrid.C1FlexGrid flexGrid)
        {
            //设置列移动
            for (int i = flexGrid.Cols.Fixed; i < flexGrid.Cols.Count; i++)
            {
                Column column = flexGrid.Cols[i];
                column.AllowDragging = true;

            }
            flexGrid.AllowDragging = AllowDraggingEnum.Columns;

            //设置列冻结
            flexGrid.AllowFreezing = AllowFreezingEnum.Columns;


            // Each call subscribes the handlers again, so calling this twice on one grid runs them
            // twice per drag.
            flexGrid.BeforeDragColumn += FlexGrid_BeforeDragColumn;
            flexGrid.AfterDragColumn += FlexGrid_AfterDragColumn;

        }

        /// <summary>
        /// Name of the tree column captured just before a drag, so the tree column can be found by
        /// name after indices shift; it is static and shared across all grids.
        /// </summary>
        public static string TreeColumnName;
        //拖动列时记录拖动列的名称
        public static void FlexGrid_BeforeDragColumn(object sender, C1.Win.C1FlexGrid.DragRowColEventArgs e)
        {
            C1.Win.C1FlexGrid.C1FlexGrid c1 = sender as C1.Win.C1FlexGrid.C1FlexGrid;
            // A negative Tree.Column means the grid has no tree column, recorded as null so the
            // after-drag handler does nothing.
            TreeColumnName = c1.Tree.Column < 0 ? null : c1.Cols[c1.Tree.Column].Name;
            Console.WriteLine("begin:" + TreeColumnName);

        }
        //拖动列后将树形结构的列放置到原来的列
        public static void FlexGrid_AfterDragColumn(object sender, C1.Win.C1FlexGrid.DragRowColEventArgs e)
        {
            C1.Win.C1FlexGrid.C1FlexGrid c1 = sender as C1.Win.C1FlexGrid.C1FlexGrid;
            if (TreeColumnName != null)
                c1.Tree.Column = c1.Cols[TreeColumnName].Index;
            Console.WriteLine("over");
        }

        /// <summary>
        /// 解锁表格列的排序
        /// </summary>
        /// <param name="flexGrid"></param>
        public static void UnlockSorting(C1.Win.C1FlexGrid.C1FlexGrid flexGrid)
        {
            //设置列排序
            foreach (Column column in flexGrid.Cols)
            {
                column.AllowSorting = true;
            }
            flexGrid.AllowSorting = AllowSortingEnum.SingleColumn;
            // Subscribed again on each call, like the drag handlers.
            flexGrid.AfterSort += FlexGrid_AfterSort;
        }
        /// <summary>
        /// 去掉高亮样式的字体颜色设置，保留背景色
        /// </summary>
        /// <param name="flexGrid"></param>
        public static void RemoveHightLightFontColorSet(C1.Win.C1FlexGrid.C1FlexGrid flexGrid)
        {
            // Clear resets every element of the highlight style, so only the back color is put
            // back; highlighted cells then keep their normal text color.
            Color orginBackColor = flexGrid.Styles.Highlight.BackColor;
            flexGrid.Styles.Highlight.Clear();
            flexGrid.Styles.Highlight.BackColor = orginBackColor;
        }
        /// <summary>
        /// 编号列重新排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void FlexGrid_AfterSort(object sender, SortColEventArgs e)
        {
            C1.Win.C1FlexGrid.C1FlexGrid c1 = sender as C1.Win.C1FlexGrid.C1FlexGrid;

            String StrNum = "";
            // Renumbering happens only when a "Num" column exists and sits among the fixed
            // columns, so sorting does not move it.
            if (c1.Cols.Contains("Num") && c1.Cols["Num"].Index < c1.Cols.Fixed)
            {
                StrNum = "Num";
            }



            if (StrNum != "")
            {
                int Fixed = c1.Rows.Fixed;
                for (int i = c1.Rows.Fixed; i < c1.Rows.Count; i++)
                {
                    // Data rows get 1, 2, 3… in their new order; for example, with one fixed row,
                    // row 1 gets 1 and row 3 gets 3.
                    c1.Rows[i]["Num"] = i - Fixed + 1;
                }
            }

        }
        /// <summary>
        /// 把Flex中的数据转化成数据表
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static DataTable GetFlexDataToDataTable(System.IO.MemoryStream stream)
        {
            // A temporary grid that is never shown is used only to parse the XML; the stream is
            // rewound first, so a stream just written to can be passed directly.
            C1.Win.C1FlexGrid.C1FlexGrid flex = new C1.Win.C1FlexGrid.C1FlexGrid();
            stream.Position = 0;
            flex.ReadXml(stream);

            DataTable dt = new DataTable();

            foreach (Column c in flex.Cols)
            {
                // Only named columns become DataTable columns, and values are later read by that
                // name, so unnamed columns are dropped.
                if (c.Name != string.Empty)
                {
                    DataColumn dtColumn = dt.Columns.Add(c.Name);
                    // The type is set right after the column is added, before any row exists.
                    dtColumn.DataType = c.DataType;
                }
            }

            for (int i = flex.Rows.Fixed; i < flex.Rows.Count; i++)
            {
                DataRow dtRow = dt.NewRow();
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    // Null string cells become "", and null non-string cells become 0; any
                    // non-string value goes through its text form and ToDecimal.
                    if (dt.Columns[j].DataType == typeof(string))
                    {
                        dtRow[j] = flex.Rows[i][dt.Columns[j].ColumnName] == null ? "" : flex.Rows[i][dt.Columns[j].ColumnName];
                    }
                    else
                    {//非字符数据用数值表示
                        dtRow[j] = (flex.Rows[i][dt.Columns[j].ColumnName] == null ? "0" : flex.Rows[i][dt.Columns[j].ColumnName]).ToString().ToDecimal();
                    }
                }
                dt.Rows.Add(dtRow);
            }
            return dt;
        }
    }
}
