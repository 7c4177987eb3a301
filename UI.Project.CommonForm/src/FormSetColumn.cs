/*
 * Edits a grid of column settings, with one row per DefineColumn kept in UserData, plus a
 * frozen-column count. ShowColumns always rebuilds the grid from a list. ReadColumns copies the
 * ticked and width cells back into those same objects, so a reorder reads, reshuffles and redraws.
 * Because these are the objects passed in, their edits reach the caller's list even before OK.
 * Default swaps in clones of the initial columns instead.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;
using Base.CustomControls;

namespace UI.Project.CommonForm
{
    /// <summary>
    /// 设置表格列: 显示与否、宽度、先后顺序和冻结列数; “默认”恢复初始列.
    /// 确定后 ColumnList 为按新顺序排列的列, FrozenIndex 为冻结列数
    /// </summary>
    public class FormSetColumn : BaseC1From
    {
        private C0FlexGridExtend m_grid = DialogHelper.Grid(new[] { "Visable|显示|40", "Caption|列名|180", "Width|宽度|60" },
            new[] { typeof(bool), null, typeof(int) }, "Visable", "Width");
        private NumericUpDown m_frozen = new NumericUpDown { Name = "numericFrozen", Minimum = 0 };
        private List<DefineColumn> m_defaultColumns;

        /// <summary>
        /// 设置后的列
        /// </summary>
        public DataList<DefineColumn> ColumnList { get; private set; }

        /// <summary>
        /// 冻结列数
        /// </summary>
        public int FrozenIndex { get; private set; }

        /// <param name="columnList">当前列(副本, 直接修改)</param>
        /// <param name="frozenIndex">当前冻结列数</param>
        /// <param name="defaultColumns">初始列, 供“默认”恢复</param>
        public FormSetColumn(DataList<DefineColumn> columnList, int frozenIndex, List<DefineColumn> defaultColumns)
        {
            ColumnList = columnList;
            FrozenIndex = frozenIndex;
            m_defaultColumns = defaultColumns;
            DialogHelper.Init(this, "设置列", 360, 440);
            m_grid.Name = "c0FlexGridColumn";
            this.Controls.Add(m_grid);
            Panel top = new Panel { Dock = DockStyle.Top, Height = 32 };
            top.Controls.Add(new Label { Text = "冻结列数：", AutoSize = true, Location = new System.Drawing.Point(8, 9) });
            m_frozen.SetBounds(80, 5, 60, 21);
            top.Controls.Add(m_frozen);
            this.Controls.Add(top);
            DialogHelper.AddButtonBar(this, buttonOk_Click, DialogHelper.Button("buttonUp", "上移", (s, e) => MoveRow(-1)),
                DialogHelper.Button("buttonDown", "下移", (s, e) => MoveRow(1)), DialogHelper.Button("buttonDefault", "默认", buttonDefault_Click));
            ShowColumns(columnList);
            // Maximum is set before Value so it never rejects the value. Taking the larger of the
            // count and the incoming number keeps a stored count above the column count, and
            // negative counts become 0.
            m_frozen.Maximum = Math.Max(columnList.Count, frozenIndex);
            m_frozen.Value = Math.Max(0, frozenIndex);
        }

        private void ShowColumns(IEnumerable<DefineColumn> columns)
        {
            // Cutting the row count back to the fixed rows clears all data rows before refilling.
            m_grid.Rows.Count = m_grid.Rows.Fixed;
            foreach (DefineColumn column in columns)
            {
                C1.Win.C1FlexGrid.Row row = m_grid.Rows.Add();
                row.UserData = column;
                row["Visable"] = column.Visable;
                row["Caption"] = column.Caption;
                row["Width"] = column.Width;
            }
        }

        private void MoveRow(int step)
        {
            int r = m_grid.Row;
            if (r < m_grid.Rows.Fixed || r + step < m_grid.Rows.Fixed || r + step >= m_grid.Rows.Count) return;
            // Reading first writes pending ticks and widths into the objects, so the redraw does
            // not lose them.
            List<DefineColumn> columns = ReadColumns();
            DefineColumn column = columns[r - m_grid.Rows.Fixed];
            columns.RemoveAt(r - m_grid.Rows.Fixed);
            // Example with one fixed row: r = 3 and step = -1 take list item 2 and reinsert it at
            // index 1, then grid row 2 is selected.
            columns.Insert(r + step - m_grid.Rows.Fixed, column);
            ShowColumns(columns);
            m_grid.Select(r + step, 1);
        }

        /// <summary>
        /// 按表中顺序取列, 写回显示与宽度
        /// </summary>
        private List<DefineColumn> ReadColumns()
        {
            List<DefineColumn> columns = new List<DefineColumn>();
            for (int r = m_grid.Rows.Fixed; r < m_grid.Rows.Count; r++)
            {
                DefineColumn column = (DefineColumn)m_grid.Rows[r].UserData;
                column.Visable = true.Equals(m_grid[r, "Visable"]);
                // Width goes through CommonFunctions.ToInt, and an unticked or empty Visable cell
                // counts as hidden.
                column.Width = CommonFunctions.ToInt(m_grid[r, "Width"]);
                columns.Add(column);
            }
            return columns;
        }

        private void buttonDefault_Click(object sender, EventArgs e)
        {
            List<DefineColumn> columns = new List<DefineColumn>();
            foreach (DefineColumn column in m_defaultColumns)
            {
                // Clones leave the default list untouched, so Default can be pressed again; later
                // edits and OK then work on the clones.
                columns.Add((DefineColumn)column.Clone());
            }
            ShowColumns(columns);
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            ColumnList = new DataList<DefineColumn>();
            ColumnList.AddRange(ReadColumns());
            // The count is taken as shown, bounded only by the control's 0 and Maximum.
            FrozenIndex = (int)m_frozen.Value;
            this.DialogResult = DialogResult.OK;
        }
    }
}
