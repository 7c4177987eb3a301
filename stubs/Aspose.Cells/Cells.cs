// Replacement for Aspose.Cells (paid licence, not used): only the members the code calls, handing the work on to NPOI (.xls and .xlsx).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Aspose.Cells
{
    public enum BackgroundType { None }
    public enum BorderType { TopBorder, BottomBorder, LeftBorder, RightBorder, DiagonalDown, DiagonalUp }
    /// <summary>Values are Excel's line styles, so the ones not named here pass through.</summary>
    public enum CellBorderType { None = 0, Thin = 1 }
    public enum CellValueType { IsNull, IsString, IsNumeric, IsBool, IsDateTime }
    public enum TextAlignmentType { Center }

    /// <summary>
    /// A workbook on an NPOI book: a new one is an .xls book with "Sheet1"; Save writes the format its file name asks for.
    /// </summary>
    public class Workbook
    {
        internal IWorkbook m_book = new HSSFWorkbook();
        internal readonly Dictionary<string, ICellStyle> m_styles = new Dictionary<string, ICellStyle>();
        public WorksheetCollection Worksheets { get; }
        public StyleCollection Styles { get; }

        public Workbook()
        {
            Worksheets = new WorksheetCollection(this);
            Styles = new StyleCollection(this);
            Worksheets.Add("Sheet1");
        }

        public void Open(string fileName)
        {
            using (FileStream fs = File.OpenRead(fileName)) m_book = WorkbookFactory.Create(fs);
            m_styles.Clear();
            Worksheets.m_list.Clear();
            for (int i = 0; i < m_book.NumberOfSheets; i++) Worksheets.m_list.Add(new Worksheet(this, m_book.GetSheetAt(i)));
        }

        public void Save(string fileName)
        {
            // Any extension other than .xlsx, such as .xlsm or .csv, gets an .xls book in this
            // stub, while Aspose.Cells chooses the saved format from the extension among many
            // formats.
            bool xlsx = Path.GetExtension(fileName).Equals(".xlsx", StringComparison.OrdinalIgnoreCase);
            IWorkbook book = m_book;
            if (xlsx != book is XSSFWorkbook)
            {
                book = xlsx ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
                for (int i = 0; i < m_book.NumberOfSheets; i++)
                {
                    ISheet sheet = book.CreateSheet(m_book.GetSheetName(i));
                    Worksheet.CopySheet(m_book.GetSheetAt(i), sheet);
                    book.SetSheetHidden(i, m_book.IsSheetHidden(i) ? SheetState.Hidden : SheetState.Visible);
                }
            }
            using (FileStream fs = File.Create(fileName)) book.Write(fs);
        }

        /// <summary>
        /// Appends copies of the other workbook's sheets under their names.
        /// </summary>
        public void Combine(Workbook secondWorkbook)
        {
            foreach (Worksheet source in secondWorkbook.Worksheets)
            {
                Worksheet sheet = Worksheets.Add(source.Name);
                sheet.Copy(source);
                sheet.IsVisible = source.IsVisible;
            }
        }

        /// <summary>
        /// The book's cell style for a Style, made once for each base style and set of changes.
        /// </summary>
        internal ICellStyle GetCellStyle(Style style)
        {
            string key = (style.m_basis == null ? -1 : style.m_basis.Index) + style.Changes;
            if (!m_styles.TryGetValue(key, out ICellStyle st))
            {
                st = m_book.CreateCellStyle();
                if (style.m_basis != null) st.CloneStyleFrom(style.m_basis);
                style.ApplyTo(st);
                m_styles[key] = st;
            }
            return st;
        }
    }

    public class WorksheetCollection : IEnumerable
    {
        readonly Workbook m_wb;
        internal readonly List<Worksheet> m_list = new List<Worksheet>();
        internal WorksheetCollection(Workbook wb) { m_wb = wb; }

        public Worksheet this[int index] { get { return m_list[index]; } }
        /// <summary>Null when no sheet has the name (compared as Excel does, ignoring case).</summary>
        public Worksheet this[string sheetName] { get { return m_list.Find(s => string.Equals(s.Name, sheetName, StringComparison.OrdinalIgnoreCase)); } }
        public int Count { get { return m_list.Count; } }
        public int ActiveSheetIndex { set { m_wb.m_book.SetActiveSheet(value); } }

        public Worksheet Add(string sheetName)
        {
            Worksheet sheet = new Worksheet(m_wb, m_wb.m_book.CreateSheet(sheetName));
            m_list.Add(sheet);
            return sheet;
        }
        public void Clear() { while (m_list.Count > 0) RemoveAt(0); }
        public void RemoveAt(int index) { m_wb.m_book.RemoveSheetAt(index); m_list.RemoveAt(index); }
        public void RemoveAt(string name) { RemoveAt(m_list.IndexOf(this[name])); }
        /// <summary>A sheet's code name is the name it had when it was made or opened.</summary>
        public Worksheet GetSheetByCodeName(string codeName) { return m_list.Find(s => s.m_codeName == codeName); }
        public IEnumerator GetEnumerator() { return m_list.GetEnumerator(); }
    }

    public class Worksheet
    {
        internal readonly Workbook m_wb;
        internal readonly ISheet m_sheet;
        internal readonly string m_codeName;
        internal Worksheet(Workbook wb, ISheet sheet)
        {
            m_wb = wb;
            m_sheet = sheet;
            m_codeName = sheet.SheetName;
            Cells = new Cells(this);
            PageSetup = new PageSetup(this);
        }

        public Cells Cells { get; }
        public PageSetup PageSetup { get; }
        public HorizontalPageBreakCollection HorizontalPageBreaks { get { return new HorizontalPageBreakCollection(m_sheet); } }
        public VerticalPageBreakCollection VerticalPageBreaks { get { return new VerticalPageBreakCollection(m_sheet); } }
        public int Index { get { return m_wb.m_book.GetSheetIndex(m_sheet); } }
        public string Name { get { return m_sheet.SheetName; } set { m_wb.m_book.SetSheetName(Index, value); } }
        public bool IsVisible
        {
            get { return !m_wb.m_book.IsSheetHidden(Index); }
            set { m_wb.m_book.SetSheetHidden(Index, value ? SheetState.Visible : SheetState.Hidden); }
        }
        public bool IsSelected { get { return m_sheet.IsSelected; } set { m_sheet.IsSelected = value; } }
        public int Zoom { set { m_sheet.SetZoom(value); } }

        public void AutoFitColumn(int columnIndex) { m_sheet.AutoSizeColumn(columnIndex); }
        /// <summary>Rows go back to the default height, which a spreadsheet program fits to the content.</summary>
        public void AutoFitRows() { foreach (IRow row in m_sheet) row.Height = -1; }
        /// <summary>Freezes the given numbers of top rows and left columns.</summary>
        public void FreezePanes(int row, int column, int freezedRows, int freezedColumns) { m_sheet.CreateFreezePane(freezedColumns, freezedRows); }
        /// <summary>
        /// Only string, number and true/false values are copied, so a formula cell arrives as its
        /// last result and an error cell arrives with no value. Aspose.Cells' Worksheet.Copy keeps
        /// the formulas themselves.
        /// </summary>
        public void Copy(Worksheet sourceSheet) { CopySheet(sourceSheet.m_sheet, m_sheet); }

        /// <summary>
        /// Copies values, styles, merged ranges, row heights and column widths; between .xls and .xlsx the
        /// styles keep their borders, alignment, number format and font.
        /// </summary>
        internal static void CopySheet(ISheet src, ISheet dst)
        {
            IWorkbook from = src.Workbook, to = dst.Workbook;
            var styles = new Dictionary<short, ICellStyle>();
            int maxColumn = -1;
            foreach (IRow row in src)
            {
                IRow newRow = dst.GetRow(row.RowNum) ?? dst.CreateRow(row.RowNum);
                newRow.Height = row.Height;
                maxColumn = Math.Max(maxColumn, row.LastCellNum - 1);
                foreach (ICell cell in row)
                {
                    ICell newCell = newRow.GetCell(cell.ColumnIndex) ?? newRow.CreateCell(cell.ColumnIndex);
                    switch (Cell.TypeOf(cell))
                    {
                        case CellType.String: newCell.SetCellValue(cell.StringCellValue); break;
                        case CellType.Numeric: newCell.SetCellValue(cell.NumericCellValue); break;
                        case CellType.Boolean: newCell.SetCellValue(cell.BooleanCellValue); break;
                    }
                    if (from == to) { newCell.CellStyle = cell.CellStyle; continue; }
                    if (!styles.TryGetValue(cell.CellStyle.Index, out ICellStyle st))
                        styles[cell.CellStyle.Index] = st = CopyStyle(cell.CellStyle, from, to);
                    newCell.CellStyle = st;
                }
            }
            for (int i = 0; i < src.NumMergedRegions; i++) dst.AddMergedRegion(src.GetMergedRegion(i));
            for (int i = 0; i <= maxColumn; i++) dst.SetColumnWidth(i, src.GetColumnWidth(i));
        }

        static ICellStyle CopyStyle(ICellStyle s, IWorkbook from, IWorkbook to)
        {
            ICellStyle n = to.CreateCellStyle();
            if (from.GetType() == to.GetType()) { n.CloneStyleFrom(s); return n; }
            n.BorderTop = s.BorderTop; n.BorderBottom = s.BorderBottom; n.BorderLeft = s.BorderLeft; n.BorderRight = s.BorderRight;
            n.Alignment = s.Alignment; n.VerticalAlignment = s.VerticalAlignment; n.WrapText = s.WrapText; n.ShrinkToFit = s.ShrinkToFit;
            n.DataFormat = to.CreateDataFormat().GetFormat(s.GetDataFormatString());
            IFont f = s.GetFont(from), nf = to.CreateFont();
            nf.FontName = f.FontName; nf.FontHeight = f.FontHeight; nf.IsBold = f.IsBold; nf.IsItalic = f.IsItalic;
            nf.IsStrikeout = f.IsStrikeout; nf.Underline = f.Underline;
            n.SetFont(nf);
            return n;
        }
    }

    public class HorizontalPageBreakCollection
    {
        readonly ISheet m_sheet;
        internal HorizontalPageBreakCollection(ISheet sheet) { m_sheet = sheet; }
        public void Clear() { foreach (int row in m_sheet.RowBreaks) m_sheet.RemoveRowBreak(row); }
    }

    public class VerticalPageBreakCollection
    {
        readonly ISheet m_sheet;
        internal VerticalPageBreakCollection(ISheet sheet) { m_sheet = sheet; }
        public void Clear() { foreach (int column in m_sheet.ColumnBreaks) m_sheet.RemoveColumnBreak(column); }
    }

    /// <summary>
    /// Print settings; margins are in centimetres (NPOI keeps inches).
    /// </summary>
    public class PageSetup
    {
        readonly Worksheet m_ws;
        internal PageSetup(Worksheet ws) { m_ws = ws; }
        ISheet Sheet { get { return m_ws.m_sheet; } }

        public double LeftMargin { set { Sheet.SetMargin(MarginType.LeftMargin, value / 2.54); } }
        public double TopMargin { set { Sheet.SetMargin(MarginType.TopMargin, value / 2.54); } }
        public double BottomMargin { set { Sheet.SetMargin(MarginType.BottomMargin, value / 2.54); } }
        public double HeaderMargin { set { Sheet.SetMargin(MarginType.HeaderMargin, value / 2.54); } }
        public double FooterMargin { set { Sheet.SetMargin(MarginType.FooterMargin, value / 2.54); } }
        public bool CenterHorizontally { set { Sheet.HorizontallyCenter = value; } }
        /// <summary>A range such as "A1:J40".</summary>
        public string PrintArea { set { m_ws.m_wb.m_book.SetPrintArea(m_ws.Index, value); } }
        /// <summary>Rows such as "$1:$5", repeated on every printed page.</summary>
        public string PrintTitleRows { set { Sheet.RepeatingRows = CellRangeAddress.ValueOf(value); } }
        /// <summary>Section 0 is the left part, 1 the centre, 2 the right; the text uses Excel's header codes.</summary>
        public void SetHeader(int section, string headerScript) { Set(Sheet.Header, section, headerScript); }
        public void SetFooter(int section, string footerScript) { Set(Sheet.Footer, section, footerScript); }
        static void Set(IHeaderFooter part, int section, string text)
        {
            if (section == 0) part.Left = text;
            else if (section == 1) part.Center = text;
            else part.Right = text;
        }
    }

    public class RowCollection
    {
        internal RowCollection(int count) { Count = count; }
        public int Count { get; }
    }

    public class ColumnCollection
    {
        internal ColumnCollection(int count) { Count = count; }
        public int Count { get; }
    }

    public class Cells : IEnumerable
    {
        readonly Worksheet m_ws;
        internal Cells(Worksheet ws) { m_ws = ws; }
        ISheet Sheet { get { return m_ws.m_sheet; } }

        /// <summary>The cell, made if it is not there yet; a negative index throws.</summary>
        public Cell this[int row, int column]
        {
            get
            {
                if (row < 0 || column < 0) throw new ArgumentOutOfRangeException();
                // The NPOI cell is made only when this Cell is written or styled, so a cell that
                // is only read stays out of MaxRow, MaxColumn and the enumeration. In Aspose.Cells
                // the indexer itself adds the cell.
                return new Cell(m_ws, row, column);
            }
        }
        /// <summary>Null for a cell that was never made.</summary>
        public Cell GetCell(int row, int column)
        {
            ICell cell = Sheet.GetRow(row)?.GetCell(column);
            return cell == null ? null : new Cell(m_ws, cell);
        }
        /// <summary>Rows up to the last one used.</summary>
        public RowCollection Rows { get { return new RowCollection(MaxRow + 1); } }
        /// <summary>Index of the last row used, -1 on an empty sheet.</summary>
        public int MaxRow { get { return Sheet.PhysicalNumberOfRows == 0 ? -1 : Sheet.LastRowNum; } }
        /// <summary>Columns up to the last one used.</summary>
        public ColumnCollection Columns { get { return new ColumnCollection(MaxColumn + 1); } }
        /// <summary>Index of the last column used, -1 on an empty sheet.</summary>
        public int MaxColumn
        {
            get
            {
                int max = -1;
                foreach (IRow row in Sheet) max = Math.Max(max, row.LastCellNum - 1);
                return max;
            }
        }
        public void Merge(int firstRow, int firstColumn, int totalRows, int totalColumns)
        {
            Sheet.AddMergedRegion(new CellRangeAddress(firstRow, firstRow + totalRows - 1, firstColumn, firstColumn + totalColumns - 1));
        }
        /// <summary>Every cell made, row by row.</summary>
        public IEnumerator GetEnumerator()
        {
            foreach (IRow row in Sheet)
                foreach (ICell cell in row) yield return new Cell(m_ws, cell);
        }
    }

    public class Cell
    {
        readonly Worksheet m_ws;
        ICell m_made;
        readonly int m_row, m_col;
        internal Cell(Worksheet ws, ICell cell) { m_ws = ws; m_made = cell; }
        internal Cell(Worksheet ws, int row, int col) { m_ws = ws; m_row = row; m_col = col; }
        // Reading makes no cell, so a read past the file format's limits sees a blank; writing makes it.
        ICell Found { get { return m_made ?? m_ws.m_sheet.GetRow(m_row)?.GetCell(m_col); } }
        ICell m_cell
        {
            get
            {
                if (m_made == null) { IRow r = m_ws.m_sheet.GetRow(m_row) ?? m_ws.m_sheet.CreateRow(m_row); m_made = r.GetCell(m_col) ?? r.CreateCell(m_col); }
                return m_made;
            }
        }

        /// <summary>A formula cell counts as the type of its last result.</summary>
        internal static CellType TypeOf(ICell cell) { return cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType; }

        public CellValueType Type
        {
            get
            {
                ICell cell = Found;
                if (cell == null) return CellValueType.IsNull;
                switch (TypeOf(cell))
                {
                    case CellType.String: return CellValueType.IsString;
                    case CellType.Boolean: return CellValueType.IsBool;
                    case CellType.Numeric: return DateUtil.IsCellDateFormatted(cell) ? CellValueType.IsDateTime : CellValueType.IsNumeric;
                    // An error value, like a blank, reads as IsNull in this stub, whereas
                    // Aspose.Cells reports it as IsError.
                    default: return CellValueType.IsNull;
                }
            }
        }

        /// <summary>A string, double, bool or DateTime; null for an empty cell.</summary>
        public object Value
        {
            get
            {
                switch (Type)
                {
                    case CellValueType.IsString: return Found.StringCellValue;
                    case CellValueType.IsBool: return Found.BooleanCellValue;
                    case CellValueType.IsNumeric: return Found.NumericCellValue;
                    case CellValueType.IsDateTime: return Found.DateCellValue;
                    default: return null;
                }
            }
        }

        public void PutValue(string stringValue) { m_cell.SetCellValue(stringValue); }
        public void PutValue(double doubleValue) { m_cell.SetCellValue(doubleValue); }
        public void PutValue(bool boolValue) { m_cell.SetCellValue(boolValue); }

        /// <summary>A copy of the cell's style; changes take effect through SetStyle. A cell past the format's last column reads unstyled.</summary>
        public Style GetStyle() { return new Style(m_ws.m_wb, m_made == null && m_col > m_ws.m_wb.m_book.SpreadsheetVersion.LastColumnIndex ? null : m_cell.CellStyle); }
        public void SetStyle(Style style) { m_cell.CellStyle = m_ws.m_wb.GetCellStyle(style); }
    }

    public class StyleCollection
    {
        readonly Workbook m_wb;
        readonly List<Style> m_list = new List<Style>();
        internal StyleCollection(Workbook wb) { m_wb = wb; }
        /// <summary>Adds a default style and gives its index.</summary>
        public int Add() { m_list.Add(new Style(m_wb, null)); return m_list.Count - 1; }
        public Style this[int index] { get { return m_list[index]; } }
    }

    /// <summary>
    /// A style: a cell's NPOI style (or the default one) plus the changes made to it.
    /// </summary>
    public class Style
    {
        readonly Workbook m_wb;
        internal readonly ICellStyle m_basis;
        internal readonly Dictionary<BorderType, CellBorderType> m_borders = new Dictionary<BorderType, CellBorderType>();
        bool? m_noFill, m_wrap, m_shrink;
        TextAlignmentType? m_horizontal, m_vertical;

        internal Style(Workbook wb, ICellStyle basis)
        {
            m_wb = wb;
            m_basis = basis;
            Borders = new BorderCollection(this);
        }

        public BorderCollection Borders { get; }
        /// <summary>
        /// This Font is a fresh read-only copy that holds only strike-through, so it cannot change
        /// the cell. Aspose.Cells' Style.Font can be changed, and the change is saved with the
        /// style.
        /// </summary>
        public Font Font { get { return new Font(m_basis != null && m_basis.GetFont(m_wb.m_book).IsStrikeout); } }
        /// <summary>The number format when it is not one of Excel's built-in ones, else "".</summary>
        public string Custom
        {
            get { return m_basis == null || BuiltinFormats.GetBuiltinFormat(m_basis.DataFormat) != null ? "" : m_basis.GetDataFormatString(); }
        }
        public BackgroundType Pattern { set { m_noFill = true; } }
        public TextAlignmentType HorizontalAlignment { set { m_horizontal = value; } }
        public TextAlignmentType VerticalAlignment { set { m_vertical = value; } }
        public bool IsTextWrapped { set { m_wrap = value; } }
        public bool ShrinkToFit { set { m_shrink = value; } }

        internal CellBorderType GetBorder(BorderType type)
        {
            if (m_borders.TryGetValue(type, out CellBorderType line) || m_basis == null) return line;
            switch (type)
            {
                case BorderType.TopBorder: return (CellBorderType)m_basis.BorderTop;
                case BorderType.BottomBorder: return (CellBorderType)m_basis.BorderBottom;
                case BorderType.LeftBorder: return (CellBorderType)m_basis.BorderLeft;
                case BorderType.RightBorder: return (CellBorderType)m_basis.BorderRight;
                default:
                    BorderDiagonal has = type == BorderType.DiagonalDown ? BorderDiagonal.Backward : BorderDiagonal.Forward;
                    return (m_basis.BorderDiagonal & has) != 0 ? (CellBorderType)m_basis.BorderDiagonalLineStyle : CellBorderType.None;
            }
        }

        internal string Changes
        {
            get
            {
                string s = "|" + m_noFill + "|" + m_wrap + "|" + m_shrink + "|" + m_horizontal + "|" + m_vertical;
                foreach (var b in m_borders) s += "|" + b.Key + "=" + b.Value;
                return s;
            }
        }

        internal void ApplyTo(ICellStyle st)
        {
            foreach (var b in m_borders)
            {
                BorderStyle line = (BorderStyle)b.Value;
                switch (b.Key)
                {
                    case BorderType.TopBorder: st.BorderTop = line; break;
                    case BorderType.BottomBorder: st.BorderBottom = line; break;
                    case BorderType.LeftBorder: st.BorderLeft = line; break;
                    case BorderType.RightBorder: st.BorderRight = line; break;
                    default:
                        BorderDiagonal has = b.Key == BorderType.DiagonalDown ? BorderDiagonal.Backward : BorderDiagonal.Forward;
                        st.BorderDiagonal = line == BorderStyle.None ? st.BorderDiagonal & ~has : st.BorderDiagonal | has;
                        if (line != BorderStyle.None) st.BorderDiagonalLineStyle = line;
                        break;
                }
            }
            if (m_noFill == true) st.FillPattern = FillPattern.NoFill;
            if (m_wrap != null) st.WrapText = m_wrap.Value;
            if (m_shrink != null) st.ShrinkToFit = m_shrink.Value;
            if (m_horizontal != null) st.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            if (m_vertical != null) st.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
        }
    }

    public class BorderCollection
    {
        readonly Style m_style;
        internal BorderCollection(Style style) { m_style = style; }
        public Border this[BorderType borderType] { get { return new Border(m_style, borderType); } }
    }

    public class Border
    {
        readonly Style m_style;
        readonly BorderType m_type;
        internal Border(Style style, BorderType type) { m_style = style; m_type = type; }
        public CellBorderType LineStyle
        {
            get { return m_style.GetBorder(m_type); }
            set { m_style.m_borders[m_type] = value; }
        }
    }

    public class Font
    {
        internal Font(bool isStrikeout) { IsStrikeout = isStrikeout; }
        public bool IsStrikeout { get; }
    }
}
