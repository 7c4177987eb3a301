// Stand-in for the ComponentOne grid (C1.Win.C1FlexGrid), written from the program's callers: enums, delegates, event args, ranges.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid.Util.BaseControls
{
    public enum BorderStyleEnum { None, FixedSingle, Fixed3D }

    /// <summary>Base of the grid: a plain control with the border and scroll-offset properties the callers set.</summary>
    public abstract class ScrollableControl : Control
    {
        private BorderStyleEnum m_borderStyle = BorderStyleEnum.FixedSingle;
        public BorderStyleEnum BorderStyle
        {
            get { return m_borderStyle; }
            set { m_borderStyle = value; Invalidate(); }
        }
        /// <summary>Scroll offset as in WinForms' AutoScrollPosition: (-x, -y) of the scrolled content.</summary>
        public abstract System.Drawing.Point ScrollPosition { get; set; }
    }
}

namespace C1.Win.C1FlexGrid
{
    public enum AllowDraggingEnum { None, Columns }
    public enum AllowFreezingEnum { None, Columns }
    public enum AllowResizingEnum { None, Both }
    public enum AllowSortingEnum { None, SingleColumn }
    /// <summary>Free merges equal neighbours everywhere, FixedOnly/Fixed only in fixed cells, Custom and Spill only MergedRanges.</summary>
    public enum AllowMergingEnum { None, Free, FixedOnly, Fixed, Spill, Custom }
    public enum SelectionModeEnum { Cell, Row, RowRange, ColumnRange, ListBox, MergedRange, MultiRange }
    public enum CheckEnum { None, Checked, Unchecked }
    public enum TextAlignEnum { LeftCenter, CenterCenter, RightCenter }
    public enum ImageAlignEnum { LeftCenter, CenterCenter }
    [Flags] public enum TreeStyleFlags { None = 0, Lines = 1, Symbols = 2 }
    public enum NodeTypeEnum { Parent, LastChild, PreviousSibling, NextSibling, OnNextTree }
    public enum NodeMoveEnum { Up, Down }
    [Flags] public enum SortFlags { None = 0, Ascending = 1, Descending = 2 }
    public enum KeyActionEnum { None, MoveDown }
    public enum HitTestTypeEnum { None, Cell }
    public enum VisualStyle { Custom, Office2007Green, Office2010Blue }

    public delegate void RowColEventHandler(object sender, RowColEventArgs e);
    public delegate void RangeEventHandler(object sender, RangeEventArgs e);
    public delegate void KeyEditEventHandler(object sender, KeyEditEventArgs e);
    public delegate void BeforeMouseDownEventHandler(object sender, BeforeMouseDownEventArgs e);
    public delegate void GridChangedEventHandler(object sender, GridChangedEventArgs e);
    public delegate void DragRowColEventHandler(object sender, DragRowColEventArgs e);
    public delegate void SortColEventHandler(object sender, SortColEventArgs e);

    public class RowColEventArgs : EventArgs
    {
        public RowColEventArgs(int row, int col) { Row = row; Col = col; }
        public int Row { get; private set; }
        public int Col { get; private set; }
        public bool Cancel { get; set; }
    }

    public class RangeEventArgs : EventArgs
    {
        public RangeEventArgs(CellRange oldRange, CellRange newRange) { OldRange = oldRange; NewRange = newRange; }
        public CellRange OldRange { get; private set; }
        public CellRange NewRange { get; private set; }
        public bool Cancel { get; set; }
    }

    /// <summary>A key pressed in the cell editor; Handled stops the grid's own handling of it.</summary>
    public class KeyEditEventArgs : KeyEventArgs
    {
        public KeyEditEventArgs(int row, int col, Keys keyData) : base(keyData) { Row = row; Col = col; }
        public int Row { get; private set; }
        public int Col { get; private set; }
    }

    public class BeforeMouseDownEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public class GridChangedEventArgs : EventArgs { }

    /// <summary>Column dragging is not offered by this stand-in, so these events never fire.</summary>
    public class DragRowColEventArgs : EventArgs { }

    public class SortColEventArgs : EventArgs { }

    public class HitTestInfo
    {
        internal HitTestInfo(HitTestTypeEnum type, int row, int col) { Type = type; Row = row; Column = col; }
        public HitTestTypeEnum Type { get; private set; }
        public int Row { get; private set; }
        public int Column { get; private set; }
    }

    /// <summary>
    /// A block of cells. A class rather than a value, because the callers assign
    /// GetCellRange(...).Style directly and mean the grid's cells by it.
    /// </summary>
    public class CellRange
    {
        public int r1, c1, r2, c2;
        private readonly C1FlexGridBase m_grid;

        internal CellRange(C1FlexGridBase grid, int row1, int col1, int row2, int col2)
        {
            m_grid = grid;
            r1 = Math.Min(row1, row2); r2 = Math.Max(row1, row2);
            c1 = Math.Min(col1, col2); c2 = Math.Max(col1, col2);
        }

        internal bool Contains(int row, int col) { return row >= r1 && row <= r2 && col >= c1 && col <= c2; }
        internal bool IsSingleCell { get { return r1 == r2 && c1 == c2; } }

        /// <summary>The style of the top-left cell; setting it sets every cell of the range.</summary>
        public CellStyle Style
        {
            get { return m_grid == null ? null : m_grid.GetCellStyle(r1, c1); }
            set
            {
                if (m_grid == null) return;
                for (int r = r1; r <= r2; r++)
                    for (int c = c1; c <= c2; c++)
                        m_grid.SetCellStyle(r, c, value);
            }
        }
    }

    public class CellRangeCollection : IEnumerable
    {
        private readonly List<CellRange> m_list = new List<CellRange>();
        private readonly C1FlexGridBase m_grid;
        internal CellRangeCollection(C1FlexGridBase grid) { m_grid = grid; }

        public int Count { get { return m_list.Count; } }
        public void Add(CellRange range) { m_list.Add(range); m_grid.Invalidate(); }
        public void Clear() { m_list.Clear(); m_grid.Invalidate(); }
        public void RemoveAt(int index) { m_list.RemoveAt(index); m_grid.Invalidate(); }
        public IEnumerator GetEnumerator() { return m_list.GetEnumerator(); }

        internal CellRange Find(int row, int col)
        {
            foreach (CellRange rg in m_list)
                if (rg.Contains(row, col)) return rg;
            return null;
        }
    }
}
