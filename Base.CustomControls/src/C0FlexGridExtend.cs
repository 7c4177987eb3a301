/*
 * Extends the grid control with a shared look and a set of behaviours, and offers the same
 * behaviours as static helpers so a plain C1FlexGrid can reuse them. EndInit applies SetStyle once
 * designer initialisation ends. OnBeforeEdit keeps the cell's prior value in a field so that
 * OnAfterEdit can put it back when the helper's length check fails. The row/column-change and key
 * overrides call the public static handlers. OnMouseDown can restore an earlier multi-row
 * selection when KeepSelectedRange is set. ShowFlexRow fills a grid row from a DataTable row by
 * column name, and FindRowByUserData finds a row by its UserData and moves the cursor to it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using C1.Win.C1FlexGrid;
using System.Windows.Forms;
using C1.Win.C1FlexGrid.Util;
using Base.BaseSetting;
namespace Base.CustomControls
{
    /// <summary>
    /// The public fields KeepSelectedRange, FocusColorChange and KeepSelectSelectColumnNameList are
    /// read on every mouse-down and focus change, so changing them at runtime takes effect from the
    /// next event.
    /// </summary>
    public class C0FlexGridExtend: C1FlexGrid
    {
        /// <summary>
        /// 旧值
        /// </summary>
        private object oldValue;
        /// <summary>
        /// 保留鼠标选择区域
        /// </summary>
        public bool KeepSelectedRange = false;
        /// <summary>
        /// 获取焦点单元格颜色变化
        /// </summary>
        public bool FocusColorChange = true; 
        /// <summary>
        /// 保证选择列的名称集合
        /// </summary>
        public List<string> KeepSelectColumnNameList = new List<string>();
        /// <summary>
        /// Setting Rows.Count to 1 leaves only the header row, so the grid starts with no data rows
        /// until the caller adds some.
        /// </summary>
        public C0FlexGridExtend()
        {      
            //表头的初始化行数应为1
            this.Rows.Count = 1;
        }
        public override void EndInit()
        {
            // The base EndInit runs first so that SetStyle comes after the designer's values and
            // overrides any Font, Dock, SelectionMode or style set there.
            base.EndInit();
            SetStyle(this);
        }

        /// <summary>
        /// 设置表格控件为灰色显示
        /// </summary>
        /// <param name="flexGrid">表格控件</param>
        public static void SetDisableStyle(C1FlexGrid flexGrid)
        {
            // Uses the same settings as SetStyle, with three differences: the Highlight and Frozen
            // styles are left empty and SelectionMode is Cell, so a selection gets no custom
            // colour and no whole-row selection.
            flexGrid.Font = new Font("宋体", 9);  //设置字体
            flexGrid.Cols[0].Width = 28;   //设置第一列列宽
            flexGrid.Rows[0].Height = 25;
            flexGrid.Rows[0].TextAlign = TextAlignEnum.CenterCenter;
            flexGrid.Tree.Style = TreeStyleFlags.Lines | TreeStyleFlags.Symbols;
            flexGrid.Dock = DockStyle.Fill;
            flexGrid.ExtendLastCol = true;  //设置最后一列自动填充表格宽度
            flexGrid.AllowDragging = AllowDraggingEnum.None;
            flexGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            flexGrid.VisualStyle = VisualStyle.Custom;
            // Each entry has the form Name{Property:Value;...} and entries are joined by tab
            // characters. Assigning the whole string replaces every named built-in style at once.
            string StyleInfo = "Normal{Font:宋体, 9pt;BackColor:White;Border:Flat,1,185, 211, 238,Both;}\t";
            StyleInfo += "Alternate{BackColor:White;}\t";
            StyleInfo += "Fixed{BackColor:173, 200, 235;ForeColor:ControlText;Border:Flat,1,CornflowerBlue,Both;BackgroundImageLayout:Hide;}\t";
            StyleInfo += "Highlight{}\t";
            StyleInfo += "Focus{}\t";
            StyleInfo += "Editor{}\t";
            StyleInfo += "Search{BackColor:Highlight;ForeColor:HighlightText;}\t";
            StyleInfo += "Frozen{}\t";
            StyleInfo += "NewRow{ForeColor:GrayText;}\t";
            StyleInfo += "EmptyArea{BackColor:White;Border:Flat,1,ControlDarkDark,Both;}\t";
            StyleInfo += "SelectedColumnHeader{}\t";
            StyleInfo += "SelectedRowHeader{}\t";
            StyleInfo += "GrandTotal{BackColor:Black;ForeColor:White;}\t";
            StyleInfo += "Subtotal0{BackColor:ControlDarkDark;ForeColor:White;}\t";
            StyleInfo += "Subtotal1{BackColor:ControlDarkDark;ForeColor:White;}\t";
            StyleInfo += "Subtotal2{BackColor:ControlDarkDark;ForeColor:White;}\t";
            StyleInfo += "Subtotal3{BackColor:ControlDarkDark;ForeColor:White;}\t";
            StyleInfo += "Subtotal4{BackColor:ControlDarkDark;ForeColor:White;}\t";
            StyleInfo += "Subtotal5{BackColor:ControlDarkDark;ForeColor:White;}\t";
            StyleInfo += "FilterEditor{}\tFirstCustomStyle{}\t";
            flexGrid.StyleInfo = StyleInfo;
            // Sets the Normal border colour again as an object, using the same RGB value as the
            // style string above.
            flexGrid.Styles.Normal.Border.Color = Color.FromArgb(185, 211, 238);
            flexGrid.Styles.Fixed.TextAlign = TextAlignEnum.CenterCenter;
            flexGrid.SelectionMode = SelectionModeEnum.Cell;
            flexGrid.TabIndex = 1;
            flexGrid.Visible = true;
            flexGrid.ShowCellLabels = true;
        }
        /// <summary>
        /// 设置表格控件
        /// </summary>
        /// <param name="flexGrid">表格控件</param>
        public static void SetStyle(C1FlexGrid flexGrid)
        {
            flexGrid.Font = new Font("宋体", 9);  //设置字体
            flexGrid.Cols[0].Width = 28;   //设置第一列列宽
            flexGrid.Rows[0].Height = 25;
            flexGrid.Rows[0].TextAlign = TextAlignEnum.CenterCenter;
            flexGrid.Tree.Style = TreeStyleFlags.Lines | TreeStyleFlags.Symbols;
            flexGrid.Dock = DockStyle.Fill;
            flexGrid.ExtendLastCol = true;  //设置最后一列自动填充表格宽度
            flexGrid.AllowDragging = AllowDraggingEnum.None;
            flexGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            flexGrid.VisualStyle = VisualStyle.Custom;
            string StyleInfo = "Normal{Font:宋体, 9pt;BackColor:White;Border:Flat,1,185, 211, 238,Both;}\t";
            StyleInfo += "Alternate{BackColor:White;}\t";
            StyleInfo += "Fixed{BackColor:173, 200, 235;ForeColor:ControlText;Border:Flat,1,CornflowerBlue,Both;BackgroundImageLayout:Hide;}\t";
            StyleInfo += "Highlight{BackColor:211,230,242;ForeColor:Black;}\t";
            StyleInfo += "Focus{}\t";
            StyleInfo += "Editor{}\t";
            StyleInfo += "Search{BackColor:Highlight;ForeColor:HighlightText;}\t";
            StyleInfo += "Frozen{BackColor:Beige;}\t";
            StyleInfo += "NewRow{ForeColor:GrayText;}\t";
            StyleInfo += "EmptyArea{BackColor:White;Border:Flat,1,ControlDarkDark,Both;}\t";
            StyleInfo += "SelectedColumnHeader{}\t";
            StyleInfo += "SelectedRowHeader{}\t";
            StyleInfo += "GrandTotal{BackColor:Black;ForeColor:White;}\t";
            StyleInfo += "Subtotal0{BackColor:ControlDarkDark;ForeColor:White;}\t";
            StyleInfo += "Subtotal1{BackColor:ControlDarkDark;ForeColor:White;}\t";
            StyleInfo += "Subtotal2{BackColor:ControlDarkDark;ForeColor:White;}\t";
            StyleInfo += "Subtotal3{BackColor:ControlDarkDark;ForeColor:White;}\t";
            StyleInfo += "Subtotal4{BackColor:ControlDarkDark;ForeColor:White;}\t";
            StyleInfo += "Subtotal5{BackColor:ControlDarkDark;ForeColor:White;}\t";
            StyleInfo += "FilterEditor{}\tFirstCustomStyle{}\t";
            flexGrid.StyleInfo = StyleInfo;
            flexGrid.Styles.Normal.Border.Color = Color.FromArgb(185, 211, 238);
            flexGrid.Styles.Fixed.TextAlign = TextAlignEnum.CenterCenter;
            // ListBox mode lets whole rows be selected one by one. OnMouseDown reads and restores
            // that set of rows through Rows.Selected.
            flexGrid.SelectionMode = SelectionModeEnum.ListBox;
            flexGrid.TabIndex = 1;
            flexGrid.Visible = true;
            flexGrid.ShowCellLabels = true;
        }
        /// <summary>
        /// 当点表格上右键点时选择右键点的单元格
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">鼠标事件</param>
        public static void FlexGridOnMouseDown(object sender,MouseEventArgs e)
        {
            C1FlexGrid flexGrid = sender as C1FlexGrid;
            // MouseRow is checked for >= 0 before Rows[MouseRow] is indexed. A right-click on a
            // header row (index below Rows.Fixed) or on a row that is already selected leaves the
            // cursor where it is.
            if (e.Button == System.Windows.Forms.MouseButtons.Right
                && ((flexGrid.MouseRow >= 0))
                && !flexGrid.Rows[flexGrid.MouseRow].Selected
                && flexGrid.MouseRow >= flexGrid.Rows.Fixed)
            {
                // Making the clicked row current means a context menu opened by the same click
                // acts on that row.
                flexGrid.Row = flexGrid.MouseRow;
            }

        }
        /// <summary>
        /// 重写的编辑前事件
        /// </summary>
        /// <param name="e">行列事件</param>
        protected override void OnBeforeEdit(RowColEventArgs e)
        {
            // Only one value is held, and each new edit overwrites it.
            oldValue = GetData(e.Row, e.Col);
            base.OnBeforeEdit(e);
        }
        /// <summary>
        /// 重写的编辑后事件，过滤输入长度
        /// </summary>
        /// <param name="e"></param>
        protected override void OnAfterEdit(RowColEventArgs e)
        {
            // When the length check fails, the cell goes back to the value captured in
            // OnBeforeEdit.
            if (!C1FlexGridHelper.CheckInputValueLength(this, e))
            {
                this[e.Row, e.Col] = oldValue;
            }
            // The helper is given the saved prior value. If it returns false, base AfterEdit does
            // not run, so AfterEdit handlers never see this edit.
            if (C1FlexGridHelper.CheckInputDecimal(this, oldValue))
            {
                base.OnAfterEdit(e);
            }
        }
        /// <summary>
        /// 重写的行改变事件
        /// </summary>
        /// <param name="e">选则区域事件</param>
        protected override void OnAfterRowColChange(RangeEventArgs e)
        {
            // With FocusColorChange off, the Focus back colour stays as it was last set.
            if (FocusColorChange)
            {
                FlexGrid_RowColChange(this, e);
            }
            base.OnAfterRowColChange(e);
        }
        /// <summary>
        /// 重写的鼠标按下事件
        /// </summary>
        /// <param name="e">鼠标事件</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            //保证用户点击表格时，能够将右键点击的单元格设置为当前单元格
            FlexGridOnMouseDown(this, e);

            try
            {
                if (KeepSelectedRange)
                {
                    // The selected row indices are copied before the base handler runs, because a
                    // plain click replaces the selection.
                    RowCollection rowList = Rows.Selected;
                    List<int> intList = new List<int>();
                    foreach (Row item in rowList)
                    {
                        intList.Add(item.Index);
                    }
                    int iLine = Rows.Count;
                    base.OnMouseDown(e);
                    // If the click changed the row count, the earlier selection is not restored.
                    if (Rows.Count != iLine)
                    {
                        return;
                    }
                    // A click on a row that was not in the earlier selection keeps the new
                    // single-row selection.
                    if (!intList.Contains(this.Row))
                    {
                        return;
                    }
                    // Column 0 skips the name filter, so a click in the row-header column always
                    // restores the selection.
                    if (Col > 0 && Col < Cols.Count)
                    {
                        string ColumnName = Cols[Col].Name;
                        // An empty name list means a click in any column restores the selection.
                        if (KeepSelectColumnNameList.Count != 0)
                        {
                            if (!KeepSelectColumnNameList.Contains(ColumnName))
                            {
                                return;
                            }
                        }
                    }
                    // Example: rows 2, 3 and 5 are selected and the user clicks row 3 in an
                    // allowed column. The base handler selects only row 3, and this loop selects
                    // 2, 3 and 5 again. A click on row 4 returns early, leaving only row 4
                    // selected.
                    foreach (int iM in intList)
                    {
                        Rows[iM].Selected = true;
                    }
                }
                else
                {
                    base.OnMouseDown(e);
                }
            }
            catch
            {
                // Any exception from the block above is swallowed, and base handling is called
                // here.
                base.OnMouseDown(e); 
            }
        }
        /// <summary>
        /// 重写的按键按下事件
        /// </summary>
        /// <param name="e">按键事件</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The Ctrl+C check runs before base key handling.
            C1FlexGridExtend_KeyDown(this, e);
            base.OnKeyDown(e);
        }
        /// <summary>
        /// 改变行或列焦点后改变背景色
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">选择区域事件</param>
        public static void FlexGrid_RowColChange(object sender, RangeEventArgs e)
        {
            C1FlexGrid flexGrid = sender as C1FlexGrid;
            // The Focus style is shared by the whole grid, so its colour follows the newly focused
            // column. It is grey when the grid is not editable or when column c1 is not editable;
            // column 0 skips the column check. Example: focus moves to column 3 with AllowEditing
            // false, so the colour is LightGray.
            if (!flexGrid.AllowEditing || (e.NewRange.c1 > 0 && !flexGrid.Cols[e.NewRange.c1].AllowEditing))
            {
                flexGrid.Styles.Focus.BackColor = Color.LightGray ;
            }
            else
            {
                flexGrid.Styles.Focus.BackColor = Color.White;
            }
        }

        /// <summary>
        /// 键盘类事情当发生Ctrl + C事件则复制表格中的数据
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">键盘事件</param>
        public static void C1FlexGridExtend_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+C copies the grid's current selection to the clipboard.
            if (e.Control && e.KeyCode == Keys.C)
            {
                C1FlexGrid flexGrid1 = (C1FlexGrid)sender;
                flexGrid1.Copy();
            }
        }
        /// <summary>
        /// 根据傻瓜配置信息指定对应数据进行显示
        /// </summary>
        /// <param name="dtTemp">注入的数据源</param>
        /// <param name="flexGrid">显示表格控件</param>
        /// <param name="iFlexRow">注入控件行数</param>
        /// <param name="iRow">注入源行数</param>
        /// <returns></returns>
        public static bool ShowFlexRow(DataTable dtTemp, C1FlexGrid flexGrid, int iFlexRow, int iRow)
        {

            // Returns false without writing anything when either index is past the end of its
            // collection.
            if (iRow >= dtTemp.Rows.Count || iFlexRow >= flexGrid.Rows.Count)
            {
                return false;
            }
            else
            {
                DataRow drTemp = dtTemp.Rows[iRow];
                // The loop starts after the fixed columns. A grid column whose Name has no
                // matching DataTable column keeps its current cell value.
                for (int iCol = flexGrid.Cols.Fixed; iCol < flexGrid.Cols.Count; iCol++)
                {
                    if (dtTemp.Columns.Contains(flexGrid.Cols[iCol].Name))
                    {
                        if (drTemp[flexGrid.Cols[iCol].Name]==null)
                        {
                            flexGrid.Rows[iFlexRow][iCol] = "";
                        }
                        else
                        {
                            flexGrid.Rows[iFlexRow][iCol] = drTemp[flexGrid.Cols[iCol].Name];
                        }
                       
                    }
                }
                return true;
            }

        }
        public static Row FindRowByUserData(C1FlexGrid flexGrid,object dataItem)
        {
            // The search covers every row, fixed rows included, and stops at the first match.
            foreach (Row row in flexGrid.Rows)
            {
                if (row.UserData == null) continue;
                // Both operands are typed object, so == compares references. A boxed value only
                // matches the same box, not an equal value.
                if (row.UserData == dataItem)
                {
                    //找到相应的行
                    flexGrid.Row = row.Index; //设置游标
                    return row;
                }
            }
            // Returns null when no row's UserData refers to dataItem.
            return null;
        }
        /// <summary>
        /// 当前行的数据(按给定类型)
        /// </summary>
        public T GetSelectedItem<T>() where T : class
        {
            // Passes this grid to the helper, which decides how the current row is mapped to T.
            return C1FlexGridHelper.GetSelectedItem<T>(this);
        }
        /// <summary>
        /// 选中各行的数据(按给定类型)
        /// </summary>
        public List<T> GetSelectItemList<T>() where T : class
        {
            // Passes this grid to the helper, which builds the list from the selected rows.
            return C1FlexGridHelper.GetSelectItemList<T>(this);
        }
    }
}
