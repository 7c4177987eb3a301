// Stand-in for the ComponentOne grid (C1.Win.C1FlexGrid), written from the program's callers: rows, columns, their collections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
    /// <summary>What rows and columns share. Index is -1 once the row or column has left the grid.</summary>
    public abstract class RowCol
    {
        internal C1FlexGridBase m_grid;
        internal int m_index = -1;
        private bool m_visible = true;
        private CellStyle m_style;

        public object UserData { get; set; }
        public int Index { get { return m_index; } }
        public bool AllowEditing { get; set; } = true;
        public bool AllowMerging { get; set; }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; if (m_grid != null) m_grid.LayoutChanged(); }
        }

        /// <summary>The own style of the row or column, or null.</summary>
        public CellStyle Style
        {
            get { return m_style; }
            set { m_style = value; if (m_grid != null) m_grid.Invalidate(); }
        }

        /// <summary>The own style, made on first use.</summary>
        public CellStyle StyleNew
        {
            get { return m_style ?? (m_style = new CellStyle()); }
        }

        public TextAlignEnum TextAlign
        {
            get { return StyleNew.TextAlign; }
            set { StyleNew.TextAlign = value; if (m_grid != null) m_grid.Invalidate(); }
        }
    }

    /// <summary>One cell's own data beside its value.</summary>
    internal class Cell
    {
        internal object Data;
        internal CellStyle Style;
        internal Image Image;
        internal CheckEnum Check;
    }

    public class Row : RowCol
    {
        internal Cell[] m_cells = new Cell[0];
        internal int m_height = -1;
        internal bool m_selected;
        private Node m_node;

        internal Row(C1FlexGridBase grid) { m_grid = grid; }

        internal Cell GetCell(int col, bool create)
        {
            if (col >= m_cells.Length)
            {
                if (!create) return null;
                Array.Resize(ref m_cells, Math.Max(col + 1, m_grid.Cols.Count));
            }
            if (m_cells[col] == null && create) m_cells[col] = new Cell();
            return m_cells[col];
        }

        public object this[int col]
        {
            get { return m_grid.GetData(m_index, col); }
            set { m_grid.SetData(m_index, col, value); }
        }

        public object this[string colName]
        {
            get { return m_grid.GetData(m_index, m_grid.Cols.IndexOfOrThrow(colName)); }
            set { m_grid.SetData(m_index, m_grid.Cols.IndexOfOrThrow(colName), value); }
        }

        /// <summary>Whether the row is an outline node; Node is null for other rows.</summary>
        public bool IsNode
        {
            get { return m_node != null; }
            set
            {
                if (value == IsNode) return;
                m_node = value ? new Node(this) : null;
                m_grid.LayoutChanged();
            }
        }

        public Node Node { get { return m_node; } }

        public int Height
        {
            get { return m_height >= 0 ? m_height : m_grid.Rows.DefaultSize; }
            set { m_height = value; m_grid.LayoutChanged(); }
        }

        /// <summary>Top of the row in the grid's content, counted from the first row.</summary>
        public int Top { get { m_grid.EnsureLayout(); return m_grid.m_rowTop[m_index]; } }

        /// <summary>Shown: Visible and not inside a collapsed node.</summary>
        public bool IsVisible { get { m_grid.EnsureLayout(); return m_grid.m_rowShown[m_index]; } }

        public bool Selected
        {
            get { return m_selected; }
            set { m_selected = value; m_grid.Invalidate(); }
        }
    }

    public class Column : RowCol
    {
        private string m_caption = "";
        internal int m_width = -1;
        internal SortFlags m_sort;

        internal Column(C1FlexGridBase grid) { m_grid = grid; }

        public string Name { get; set; } = "";
        public bool AllowSorting { get; set; } = true;
        public bool AllowDragging { get; set; } = true;
        public Type DataType { get; set; }
        public string ComboList { get; set; }
        public IDictionary DataMap { get; set; }
        public SortFlags Sort { get { return m_sort; } }

        /// <summary>The header text: the cell in the first fixed row.</summary>
        public string Caption
        {
            get
            {
                if (m_grid.Rows.Fixed > 0 && m_index >= 0) return Convert.ToString(m_grid.GetData(0, m_index));
                return m_caption;
            }
            set
            {
                m_caption = value;
                if (m_grid.Rows.Fixed > 0 && m_index >= 0) m_grid.SetData(0, m_index, value);
            }
        }

        public int Width
        {
            get { return m_width >= 0 ? m_width : m_grid.Cols.DefaultSize; }
            set { m_width = value; m_grid.LayoutChanged(); }
        }

        public object this[int row]
        {
            get { return m_grid.GetData(row, m_index); }
            set { m_grid.SetData(row, m_index, value); }
        }
    }

    public abstract class RowColCollection : IEnumerable
    {
        internal readonly C1FlexGridBase m_grid;
        internal int m_fixed = 1, m_frozen;
        internal RowColCollection(C1FlexGridBase grid) { m_grid = grid; }

        public abstract int Count { get; set; }
        public abstract IEnumerator GetEnumerator();

        /// <summary>Leading rows (columns) that are headers: never scrolled, selected or edited.</summary>
        public int Fixed
        {
            get { return m_fixed; }
            set
            {
                m_fixed = Math.Max(0, value);
                if (Count < m_fixed) Count = m_fixed;
                m_grid.RowsChanged();
            }
        }

        /// <summary>Scrollable rows (columns) after the fixed ones that stay in place when scrolling.</summary>
        public int Frozen
        {
            get { return m_frozen; }
            set { m_frozen = Math.Max(0, value); m_grid.LayoutChanged(); }
        }

        public int DefaultSize { get; set; } = 20;
    }

    public class RowCollection : RowColCollection
    {
        internal readonly List<Row> m_list = new List<Row>();
        private readonly bool m_owner;

        internal RowCollection(C1FlexGridBase grid, bool owner) : base(grid) { m_owner = owner; }

        public override int Count
        {
            get { return m_list.Count; }
            set
            {
                value = Math.Max(0, value);
                if (m_fixed > value) m_fixed = value;
                if (value < m_list.Count) RemoveRange(value, m_list.Count - value);
                while (m_list.Count < value) Insert(m_list.Count);
            }
        }

        public Row this[int index] { get { return m_list[index]; } }

        /// <summary>The selected rows in grid order (a snapshot).</summary>
        public RowCollection Selected
        {
            get
            {
                RowCollection sel = new RowCollection(m_grid, false);
                foreach (Row r in m_list)
                    if (r.m_selected) sel.m_list.Add(r);
                return sel;
            }
        }

        public Row Add() { return Insert(m_list.Count); }

        /// <summary>A new empty row at the index; rows below move down.</summary>
        public Row Insert(int index)
        {
            Row row = new Row(m_grid);
            m_list.Insert(index, row);
            Renumber(index);
            m_grid.RowsChanged();
            return row;
        }

        public void Remove(int index) { RemoveRange(index, 1); }

        public void Remove(Row row)
        {
            if (row != null && row.m_index >= 0) RemoveRange(row.m_index, 1);
        }

        public void RemoveRange(int index, int count)
        {
            for (int i = index; i < index + count; i++) m_list[i].m_index = -1;
            m_list.RemoveRange(index, count);
            Renumber(index);
            m_grid.RowsChanged();
        }

        internal void Renumber(int from)
        {
            if (!m_owner) return;
            for (int i = from; i < m_list.Count; i++) m_list[i].m_index = i;
        }

        public override IEnumerator GetEnumerator() { return m_list.ToArray().GetEnumerator(); }
    }

    public class ColumnCollection : RowColCollection
    {
        internal readonly List<Column> m_list = new List<Column>();

        internal ColumnCollection(C1FlexGridBase grid) : base(grid) { DefaultSize = 75; }

        /// <summary>Setting it lower drops the columns past it with their cells; setting it higher adds plain columns.</summary>
        public override int Count
        {
            get { return m_list.Count; }
            set
            {
                value = Math.Max(0, value);
                if (m_fixed > value) m_fixed = value;
                while (m_list.Count > value)
                {
                    m_list[m_list.Count - 1].m_index = -1;
                    m_list.RemoveAt(m_list.Count - 1);
                }
                while (m_list.Count < value)
                    m_list.Add(new Column(m_grid) { m_index = m_list.Count });
                m_grid.ColsChanged();
            }
        }

        public Column this[int index] { get { return m_list[index]; } }

        /// <summary>The column of that Name (exact, else ignoring case), or null.</summary>
        public Column this[string name]
        {
            get { int i = IndexOf(name); return i < 0 ? null : m_list[i]; }
        }

        public int IndexOf(string name)
        {
            int i = m_list.FindIndex(c => c.Name == name);
            return i >= 0 ? i : m_list.FindIndex(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public bool Contains(string name) { return IndexOf(name) >= 0; }

        internal int IndexOfOrThrow(string name)
        {
            int i = IndexOf(name);
            if (i < 0) throw new ArgumentException("Column '" + name + "' not found.");
            return i;
        }

        public override IEnumerator GetEnumerator() { return m_list.ToArray().GetEnumerator(); }
    }

    public class GridTree
    {
        private readonly C1FlexGridBase m_grid;
        private int m_column = -1;
        internal GridTree(C1FlexGridBase grid) { m_grid = grid; }

        /// <summary>The column that shows the outline (indent and +/- symbols); -1 for none.</summary>
        public int Column
        {
            get { return m_column; }
            set { m_column = value; m_grid.Invalidate(); }
        }

        public TreeStyleFlags Style { get; set; } = TreeStyleFlags.Lines | TreeStyleFlags.Symbols;
    }
}
