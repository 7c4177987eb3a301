// Stand-in for the ComponentOne grid (C1.Win.C1FlexGrid), written from the program's callers: cells, cursor, selection, editing, events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    /// <summary>
    /// An unbound grid that keeps its own cells (rows x columns of values, styles, images and check
    /// states), with fixed header rows/columns, an outline tree, merging, sorting and in-cell editing.
    /// Cursor changes raise BeforeRowColChange, LeaveCell, EnterCell, RowColChange, AfterRowColChange,
    /// SelChange in that order; an edit raises BeforeEdit, StartEdit, SetupEditor, then (while typing)
    /// KeyDownEdit/KeyUpEdit, and AfterEdit once the value is in the cell. Cursor moves caused by rows
    /// being added or removed are silent.
    /// </summary>
    public partial class C1FlexGridBase : Util.BaseControls.ScrollableControl, ISupportInitialize
    {
        private readonly RowCollection m_rows;
        private readonly ColumnCollection m_cols;
        private readonly CellStyleCollection m_styles = new CellStyleCollection();
        private readonly CellRangeCollection m_merged;
        private readonly GridTree m_tree;
        private int m_row = -1, m_col = -1, m_rowSel = -1, m_colSel = -1;
        private int m_updating;
        private Column m_sortCol;
        private Control m_editor;
        private int m_editRow = -1, m_editCol = -1;
        private bool m_finishing;
        private TextBox m_textEditor;
        private ComboBox m_comboEditor;

        public C1FlexGridBase()
        {
            m_merged = new CellRangeCollection(this);
            m_tree = new GridTree(this);
            m_rows = new RowCollection(this, true);
            m_cols = new ColumnCollection(this);
            m_cols.Count = 10;
            // The stub starts with 1 row and 10 columns. C1FlexGrid starts with 50 rows and 10
            // columns.
            m_rows.Count = 1;
            InitView();
        }

        #region settings the callers set
        public RowCollection Rows { get { return m_rows; } }
        public ColumnCollection Cols { get { return m_cols; } }
        public CellStyleCollection Styles { get { return m_styles; } }
        public CellRangeCollection MergedRanges { get { return m_merged; } }
        public GridTree Tree { get { return m_tree; } }
        public bool AllowEditing { get; set; } = true;
        public AllowSortingEnum AllowSorting { get; set; } = AllowSortingEnum.SingleColumn;
        public AllowDraggingEnum AllowDragging { get; set; }
        public AllowFreezingEnum AllowFreezing { get; set; }
        public AllowResizingEnum AllowResizing { get; set; } = AllowResizingEnum.Both;
        public AllowMergingEnum AllowMerging { get; set; }
        public AllowMergingEnum AllowMergingFixed { get; set; }
        public SelectionModeEnum SelectionMode { get; set; }
        public KeyActionEnum KeyActionEnter { get; set; } = KeyActionEnum.MoveDown;
        public bool ExtendLastCol { get { return m_extendLastCol; } set { m_extendLastCol = value; LayoutChanged(); } }
        private bool m_extendLastCol;
        public bool ShowCellLabels { get; set; }
        public bool ShowCursor { get; set; }
        public bool IgnoreDiacritics { get; set; }
        public bool AutoResize { get; set; }
        public VisualStyle VisualStyle { get; set; }

        /// <summary>Named styles as "Name{Key:Value;...}\t…" (see CellStyleCollection).</summary>
        public string StyleInfo
        {
            // The getter always returns null in this stub, and the setter only parses the text
            // into Styles. In C1FlexGrid, reading StyleInfo gives back a string describing the
            // grid's current styles.
            get { return null; }
            set { m_styles.ParseStyleInfo(value); Invalidate(); }
        }
        #endregion

        #region cells
        private Cell CellAt(int row, int col, bool create)
        {
            if (row < 0 || row >= m_rows.Count) throw new ArgumentOutOfRangeException("row", row, "row out of range");
            if (col < 0 || col >= m_cols.Count) throw new ArgumentOutOfRangeException("col", col, "col out of range");
            return m_rows[row].GetCell(col, create);
        }

        public object this[int row, int col]
        {
            get { return GetData(row, col); }
            set { SetData(row, col, value); }
        }

        public object this[int row, string colName]
        {
            get { return GetData(row, m_cols.IndexOfOrThrow(colName)); }
            set { SetData(row, m_cols.IndexOfOrThrow(colName), value); }
        }

        public object GetData(int row, int col)
        {
            Cell cell = CellAt(row, col, false);
            return cell == null ? null : cell.Data;
        }

        public object GetData(int row, string colName) { return GetData(row, m_cols.IndexOfOrThrow(colName)); }

        /// <summary>Stores the value converted to the cell's DataType where it converts; blank text in a typed cell is null.</summary>
        public bool SetData(int row, int col, object value)
        {
            object converted;
            if (!TryConvert(value, CellDataType(row, col), out converted)) converted = value is DBNull ? null : value;
            CellAt(row, col, true).Data = converted;
            Invalidate();
            return true;
        }

        public bool SetData(CellRange range, object value)
        {
            for (int r = range.r1; r <= range.r2; r++)
                for (int c = range.c1; c <= range.c2; c++)
                    SetData(r, c, value);
            return true;
        }

        /// <summary>The text shown: the DataMap entry, the value with its Format, or "" for null.</summary>
        public string GetDataDisplay(int row, int col)
        {
            object v = GetData(row, col);
            IDictionary map = m_cols[col].DataMap;
            if (map != null && v != null && map.Contains(v)) return Convert.ToString(map[v]);
            if (v == null) return "";
            string format = CellFormat(row, col);
            IFormattable f = v as IFormattable;
            if (format != null && f != null) return f.ToString(format, CultureInfo.CurrentCulture);
            return v.ToString();
        }

        public string GetDataDisplay(int row, string colName) { return GetDataDisplay(row, m_cols.IndexOfOrThrow(colName)); }

        /// <summary>The cell style's DataType, else the column's; header (fixed-row) cells are untyped.</summary>
        internal Type CellDataType(int row, int col)
        {
            Cell cell = CellAt(row, col, false);
            if (row < m_rows.Fixed) return null;
            if (cell != null && cell.Style != null && cell.Style.DataType != null) return cell.Style.DataType;
            Column column = m_cols[col];
            return column.DataType ?? (column.Style == null ? null : column.Style.DataType);
        }

        private string CellFormat(int row, int col)
        {
            Cell cell = CellAt(row, col, false);
            if (cell != null && cell.Style != null && cell.Style.Format != null) return cell.Style.Format;
            return m_cols[col].Style == null ? null : m_cols[col].Style.Format;
        }

        internal static bool TryConvert(object value, Type type, out object result)
        {
            result = value is DBNull ? null : value;
            if (type == null || result == null || type.IsInstanceOfType(result)) return true;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (result is string && ((string)result).Trim() == "" && target != typeof(string)) { result = null; return true; }
            if (!(result is IConvertible) || !typeof(IConvertible).IsAssignableFrom(target)) return false;
            try { result = Convert.ChangeType(result, target, CultureInfo.CurrentCulture); return true; }
            catch (Exception) { result = value; return false; }
        }

        public void SetCellStyle(int row, int col, CellStyle style) { CellAt(row, col, true).Style = style; Invalidate(); }

        /// <summary>The cell's own style, or null.</summary>
        public CellStyle GetCellStyle(int row, int col)
        {
            Cell cell = CellAt(row, col, false);
            return cell == null ? null : cell.Style;
        }

        public void SetCellImage(int row, int col, Image image) { CellAt(row, col, true).Image = image; Invalidate(); }

        public Image GetCellImage(int row, int col)
        {
            Cell cell = CellAt(row, col, false);
            return cell == null ? null : cell.Image;
        }

        /// <summary>A cell holding a bool (or typed bool) takes the state as its value; any other cell keeps it beside its value.</summary>
        public void SetCellCheck(int row, int col, CheckEnum check)
        {
            Type t = CellDataType(row, col);
            if (GetData(row, col) is bool || t == typeof(bool) || t == typeof(bool?))
            {
                SetData(row, col, check == CheckEnum.Checked);
                CellAt(row, col, true).Check = CheckEnum.None;
            }
            else CellAt(row, col, true).Check = check;
            Invalidate();
        }

        public CheckEnum GetCellCheck(int row, int col)
        {
            Cell cell = CellAt(row, col, false);
            if (cell == null) return CheckEnum.None;
            if (cell.Check != CheckEnum.None) return cell.Check;
            if (cell.Data is bool) return (bool)cell.Data ? CheckEnum.Checked : CheckEnum.Unchecked;
            return CheckEnum.None;
        }

        internal bool IsCheckCell(int row, int col)
        {
            if (GetCellCheck(row, col) != CheckEnum.None) return true;
            Type t = CellDataType(row, col);
            return GetData(row, col) == null && (t == typeof(bool) || t == typeof(bool?));
        }

        /// <summary>Adds a row at the end and fills its cells from column 0 with the tab-separated parts of the text.</summary>
        public Row AddItem(string item)
        {
            Row row = m_rows.Add();
            string[] parts = (item ?? "").Split('\t');
            for (int c = 0; c < parts.Length && c < m_cols.Count; c++) SetData(row.Index, c, parts[c]);
            return row;
        }

        public CellRange GetCellRange(int row, int col) { return new CellRange(this, row, col, row, col); }
        public CellRange GetCellRange(int row1, int col1, int row2, int col2) { return new CellRange(this, row1, col1, row2, col2); }

        /// <summary>Empties every cell (values, styles, images, checks); rows and columns stay.</summary>
        public void Clear()
        {
            foreach (Row r in m_rows.m_list) r.m_cells = new Cell[0];
            Invalidate();
        }

        /// <summary>Stable sort of the scrollable rows by the column's values.</summary>
        public void Sort(SortFlags order, int col)
        {
            if (col < 0 || col >= m_cols.Count) return;
            FinishEditing(true);
            List<Row> rows = m_rows.m_list.GetRange(m_rows.Fixed, m_rows.Count - m_rows.Fixed);
            int sign = (order & SortFlags.Descending) != 0 ? -1 : 1;
            List<KeyValuePair<int, Row>> keyed = new List<KeyValuePair<int, Row>>();
            for (int i = 0; i < rows.Count; i++) keyed.Add(new KeyValuePair<int, Row>(i, rows[i]));
            keyed.Sort((a, b) =>
            {
                int cmp = CompareValues(a.Value.GetCell(col, false), b.Value.GetCell(col, false));
                return cmp != 0 ? sign * cmp : a.Key.CompareTo(b.Key);
            });
            for (int i = 0; i < keyed.Count; i++) m_rows.m_list[m_rows.Fixed + i] = keyed[i].Value;
            m_rows.Renumber(m_rows.Fixed);
            foreach (Column c in m_cols.m_list) c.m_sort = SortFlags.None;
            m_sortCol = m_cols[col];
            m_sortCol.m_sort = sign < 0 ? SortFlags.Descending : SortFlags.Ascending;
            RowsChanged();
            if (AfterSort != null) AfterSort(this, new SortColEventArgs());
        }

        private static int CompareValues(Cell a, Cell b)
        {
            object x = a == null ? null : a.Data, y = b == null ? null : b.Data;
            if (x == null || y == null) return (x == null ? 0 : 1) - (y == null ? 0 : 1);
            if (IsNumber(x) && IsNumber(y)) return Convert.ToDecimal(x).CompareTo(Convert.ToDecimal(y));
            if (x.GetType() == y.GetType() && x is IComparable) return ((IComparable)x).CompareTo(y);
            return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
        }

        private static bool IsNumber(object v)
        {
            return v is int || v is long || v is short || v is decimal || v is double || v is float || v is byte;
        }

        /// <summary>The column of the last sort, or null.</summary>
        public Column SortColumn { get { return m_sortCol != null && m_sortCol.Index >= 0 ? m_sortCol : null; } }

        /// <summary>Puts the selected cells on the clipboard as tab-separated text.</summary>
        public void Copy()
        {
            StringBuilder sb = new StringBuilder();
            foreach (int r in SelectedRowIndexes())
            {
                int c1 = RowSelection ? m_cols.Fixed : Math.Min(m_col, m_colSel);
                int c2 = RowSelection ? m_cols.Count - 1 : Math.Max(m_col, m_colSel);
                List<string> cells = new List<string>();
                for (int c = Math.Max(0, c1); c <= c2; c++)
                    if (m_cols[c].Visible) cells.Add(GetDataDisplay(r, c));
                sb.Append(string.Join("\t", cells.ToArray())).Append("\r\n");
            }
            if (sb.Length == 0) return;
            try { Clipboard.SetText(sb.ToString()); }
            catch (Exception) { } // no clipboard (no display or no STA thread): nothing to copy to
        }
        #endregion

        #region cursor and selection
        public int Row
        {
            get { return m_row; }
            set { Select(value, m_col); }
        }

        /// <summary>
        /// Col is read-only in this stub, so the cursor column changes only through Select or
        /// MoveCursor. In C1FlexGrid, Col can also be set, which moves the cursor like the Row
        /// setter does.
        /// </summary>
        public int Col { get { return m_col; } }

        private bool RowSelection
        {
            get { return SelectionMode == SelectionModeEnum.ListBox || SelectionMode == SelectionModeEnum.Row || SelectionMode == SelectionModeEnum.RowRange; }
        }

        /// <summary>Moves the cursor to the cell and makes it the whole selection.</summary>
        public void Select(int row, int col) { MoveCursor(row, col, row, col, false); }

        private IEnumerable<int> SelectedRowIndexes()
        {
            foreach (Row r in m_rows.m_list)
                if (r.m_selected) yield return r.Index;
        }

        /// <summary>The user or the code moves the cursor; raises the row/col change events.</summary>
        internal void MoveCursor(int row, int col, int rowSel, int colSel, bool toggle)
        {
            row = Math.Min(Math.Max(row, -1), m_rows.Count - 1);
            col = Math.Min(Math.Max(col, -1), m_cols.Count - 1);
            rowSel = Math.Min(Math.Max(rowSel, -1), m_rows.Count - 1);
            colSel = Math.Min(Math.Max(colSel, -1), m_cols.Count - 1);
            bool moved = row != m_row || col != m_col;
            if (!moved && !toggle && rowSel == m_rowSel && colSel == m_colSel) return;
            FinishEditing(true);
            RangeEventArgs args = new RangeEventArgs(GetCellRange(m_row, m_col, m_rowSel, m_colSel), GetCellRange(row, col, rowSel, colSel));
            if (moved)
            {
                if (BeforeRowColChange != null) BeforeRowColChange(this, args);
                if (args.Cancel) return;
                if (LeaveCell != null) LeaveCell(this, EventArgs.Empty);
            }
            m_row = row; m_col = col; m_rowSel = rowSel; m_colSel = colSel;
            if (toggle && row >= 0) m_rows[row].m_selected = !m_rows[row].m_selected;
            else MarkSelectedRows();
            if (moved)
            {
                if (EnterCell != null) EnterCell(this, EventArgs.Empty);
                if (RowColChange != null) RowColChange(this, EventArgs.Empty);
                OnAfterRowColChange(args);
            }
            if (SelChange != null) SelChange(this, EventArgs.Empty);
            ScrollIntoView(row, col);
            Invalidate();
        }

        internal void MarkSelectedRows()
        {
            int a = Math.Min(m_row, m_rowSel), b = Math.Max(m_row, m_rowSel);
            if (a < 0) a = b;
            foreach (Row r in m_rows.m_list) r.m_selected = r.Index >= a && r.Index <= b && r.Index >= 0;
        }

        /// <summary>After rows or columns changed: keeps the cursor inside the grid without raising events.</summary>
        private void ClampCursor()
        {
            bool hasCells = m_rows.Count > m_rows.Fixed && m_cols.Count > m_cols.Fixed;
            if (!hasCells) { m_row = m_rowSel = -1; m_col = m_colSel = -1; return; }
            if (m_row < m_rows.Fixed || m_row >= m_rows.Count)
            {
                m_row = m_row >= m_rows.Count ? m_rows.Count - 1 : m_rows.Fixed;
                m_rowSel = m_row;
                MarkSelectedRows();
            }
            if (m_rowSel >= m_rows.Count) m_rowSel = m_row;
            if (m_col < m_cols.Fixed || m_col >= m_cols.Count) m_col = m_colSel = m_col >= m_cols.Count ? m_cols.Count - 1 : m_cols.Fixed;
            if (m_colSel >= m_cols.Count) m_colSel = m_col;
        }

        internal void RowsChanged()
        {
            if (m_editor != null && (m_editRow >= m_rows.Count || m_editCol >= m_cols.Count)) FinishEditing(false);
            ClampCursor();
            LayoutChanged();
            if (m_updating == 0 && GridChanged != null) GridChanged(this, new GridChangedEventArgs());
        }

        internal void ColsChanged()
        {
            if (m_rows != null)
                foreach (Row r in m_rows.m_list)
                    if (r.m_cells.Length > m_cols.Count) Array.Resize(ref r.m_cells, m_cols.Count);
            RowsChanged();
        }

        internal void NodeToggled(Row row)
        {
            if (m_updating == 0 && !m_initializing) OnAfterCollapse(new RowColEventArgs(row.Index, m_tree.Column));
        }
        #endregion

        #region update / init
        private bool m_initializing;
        public void BeginUpdate() { m_updating++; }
        public void EndUpdate() { if (m_updating > 0) m_updating--; if (m_updating == 0) LayoutChanged(); }
        public void BeginInit() { m_initializing = true; }
        public virtual void EndInit() { m_initializing = false; LayoutChanged(); }
        #endregion

        #region editing
        /// <summary>The active cell editor (a TextBox or ComboBox); the text editor when none is active.</summary>
        public Control Editor { get { return m_editor ?? TextEditor; } }

        private TextBox TextEditor
        {
            get
            {
                if (m_textEditor == null)
                {
                    m_textEditor = new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.None, Visible = false };
                    HookEditor(m_textEditor);
                }
                return m_textEditor;
            }
        }

        private ComboBox ComboEditor
        {
            get
            {
                if (m_comboEditor == null)
                {
                    m_comboEditor = new ComboBox { Visible = false };
                    HookEditor(m_comboEditor);
                    m_comboEditor.SelectionChangeCommitted += (s, e) => { if (m_comboEditor.DropDownStyle == ComboBoxStyle.DropDownList) FinishEditing(true); };
                }
                return m_comboEditor;
            }
        }

        private void HookEditor(Control editor)
        {
            Controls.Add(editor);
            editor.KeyDown += Editor_KeyDown;
            editor.KeyUp += (s, e) => { if (KeyUpEdit != null) KeyUpEdit(this, new KeyEditEventArgs(m_editRow, m_editCol, e.KeyData)); };
            editor.Leave += (s, e) => { if (!(m_editor is ComboBox) || !m_comboEditor.DroppedDown) FinishEditing(true); };
        }

        internal bool CanEdit(int row, int col)
        {
            return AllowEditing && row >= 0 && col >= 0 && m_rows[row].AllowEditing && m_cols[col].AllowEditing;
        }

        /// <summary>Opens the editor on the cursor cell; text is what the user typed to start it, or null.</summary>
        internal bool StartEditing(string text)
        {
            int row = m_row, col = m_col;
            if (row < m_rows.Fixed || col < m_cols.Fixed || !CanEdit(row, col) || m_editor != null) return false;
            string list = m_cols[col].ComboList;
            if (list == "...") return false;
            RowColEventArgs args = new RowColEventArgs(row, col);
            OnBeforeEdit(args);
            if (args.Cancel) return false;
            ScrollIntoView(row, col); // before the editor opens: scrolling ends an edit
            IDictionary map = m_cols[col].DataMap;
            bool combo = map != null || (!string.IsNullOrEmpty(list) && list != "|...");
            Control editor = combo ? (Control)ComboEditor : TextEditor;
            if (combo)
            {
                m_comboEditor.Items.Clear();
                if (map != null) foreach (object v in map.Values) m_comboEditor.Items.Add(Convert.ToString(v));
                else foreach (string item in list.Split('|')) if (item.Length > 0) m_comboEditor.Items.Add(item);
                m_comboEditor.DropDownStyle = map != null || !list.StartsWith("|") ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            }
            m_editor = editor;
            m_editRow = row; m_editCol = col;
            editor.Font = Font;
            string current = map != null || GetData(row, col) is DateTime ? GetDataDisplay(row, col) : Convert.ToString(GetData(row, col));
            if (combo && m_comboEditor.DropDownStyle == ComboBoxStyle.DropDownList) m_comboEditor.SelectedItem = current;
            else editor.Text = text ?? current;
            RowColEventArgs start = new RowColEventArgs(row, col);
            if (StartEdit != null) StartEdit(this, start);
            if (start.Cancel) { m_editor = null; return false; }
            if (SetupEditor != null) SetupEditor(this, new RowColEventArgs(row, col));
            Rectangle rc = GetCellRect(row, col, false);
            editor.Bounds = new Rectangle(rc.X + 1, rc.Y + 1, Math.Max(rc.Width - 2, 10), Math.Max(rc.Height - 2, 10));
            editor.Visible = true;
            editor.Focus();
            TextBox tb = editor as TextBox;
            if (tb != null) { if (text != null) tb.SelectionStart = tb.Text.Length; else tb.SelectAll(); }
            return true;
        }

        /// <summary>Closes the editor; with commit the text goes into the cell (if it converts) and AfterEdit follows.</summary>
        internal void FinishEditing(bool commit)
        {
            if (m_editor == null || m_finishing) return;
            m_finishing = true;
            try
            {
                Control editor = m_editor;
                int row = m_editRow, col = m_editCol;
                object value = null;
                bool ok = commit && ParseEditText(row, col, editor.Text, out value);
                m_editor = null;
                bool hadFocus = editor.ContainsFocus;
                editor.Visible = false;
                if (hadFocus) Focus();
                if (ok)
                {
                    SetData(row, col, value);
                    OnAfterEdit(new RowColEventArgs(row, col));
                }
            }
            finally { m_finishing = false; }
        }

        private bool ParseEditText(int row, int col, string text, out object value)
        {
            value = null;
            if (row >= m_rows.Count || col >= m_cols.Count) return false;
            IDictionary map = m_cols[col].DataMap;
            if (map != null)
            {
                foreach (DictionaryEntry e in map)
                    if (Convert.ToString(e.Value) == text) { value = e.Key; return true; }
                return false;
            }
            return TryConvert(text, CellDataType(row, col), out value);
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            KeyEditEventArgs args = new KeyEditEventArgs(m_editRow, m_editCol, e.KeyData);
            if (KeyDownEdit != null) KeyDownEdit(this, args);
            if (args.Handled || m_editor == null) { e.Handled = args.Handled; return; }
            bool textBox = m_editor is TextBox;
            switch (e.KeyCode)
            {
                case Keys.Escape: FinishEditing(false); break;
                case Keys.Enter:
                    FinishEditing(true);
                    if (KeyActionEnter == KeyActionEnum.MoveDown) MoveBy(1, 0, false);
                    break;
                case Keys.Tab: FinishEditing(true); MoveBy(0, 1, false); break;
                case Keys.Up: if (!textBox) return; FinishEditing(true); MoveBy(-1, 0, false); break;
                case Keys.Down: if (!textBox) return; FinishEditing(true); MoveBy(1, 0, false); break;
                default: return;
            }
            e.Handled = e.SuppressKeyPress = true;
        }

        /// <summary>Check cells toggle on click or space, with BeforeEdit/AfterEdit around the change.</summary>
        internal void ToggleCheck(int row, int col)
        {
            if (!CanEdit(row, col)) return;
            RowColEventArgs args = new RowColEventArgs(row, col);
            OnBeforeEdit(args);
            if (args.Cancel) return;
            SetCellCheck(row, col, GetCellCheck(row, col) == CheckEnum.Checked ? CheckEnum.Unchecked : CheckEnum.Checked);
            OnAfterEdit(new RowColEventArgs(row, col));
        }
        #endregion

        #region events
        public event RowColEventHandler BeforeEdit;
        public event RowColEventHandler StartEdit;
        public event RowColEventHandler SetupEditor;
        public event RowColEventHandler AfterEdit;
        public event KeyEditEventHandler KeyDownEdit;
        public event KeyEditEventHandler KeyUpEdit;
        public event RowColEventHandler CellButtonClick;
        public event RowColEventHandler AfterCollapse;
        public event RangeEventHandler BeforeRowColChange;
        public event RangeEventHandler AfterRowColChange;
        public event EventHandler RowColChange;
        public event EventHandler SelChange;
        public event EventHandler EnterCell;
        public event EventHandler LeaveCell;
        public event RangeEventHandler BeforeScroll;
        public event RangeEventHandler AfterScroll;
        public event BeforeMouseDownEventHandler BeforeMouseDown;
        public event BeforeMouseDownEventHandler BeforeDoubleClick;
        public event GridChangedEventHandler GridChanged;
        public event SortColEventHandler AfterSort;
        public event DragRowColEventHandler BeforeDragColumn;
        public event DragRowColEventHandler AfterDragColumn;
        public event RowColEventHandler BeforeFreezeColumn;
        public event RowColEventHandler AfterFreezeColumn;

        protected virtual void OnBeforeEdit(RowColEventArgs e) { if (BeforeEdit != null) BeforeEdit(this, e); }
        protected virtual void OnAfterEdit(RowColEventArgs e) { if (AfterEdit != null) AfterEdit(this, e); }
        protected virtual void OnAfterRowColChange(RangeEventArgs e) { if (AfterRowColChange != null) AfterRowColChange(this, e); }
        protected virtual void OnAfterCollapse(RowColEventArgs e) { if (AfterCollapse != null) AfterCollapse(this, e); }
        #endregion
    }
}
