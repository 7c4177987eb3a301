// Plain stand-in for the Grid++Report renderer: holds the template, sections, fields, parameters and records it is handed; renders and prints nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace grproLib
{
    /// <summary>
    /// Keeps in memory whatever report layout is built or loaded, and draws, prints and exports
    /// nothing. GridppReport owns a printer setting, parameters, an optional detail grid, an
    /// optional page header and footer, and lists of report headers and footers. Each section keeps
    /// its controls in a GRItems collection, which looks items up by 1-based position or by
    /// case-insensitive name. Loading a template clears all of this and keeps only a copy of the
    /// bytes, which SaveToVariant hands back. Each Post on the recordset copies the current field
    /// values into a new array, in field order.
    /// </summary>
    public interface IGRObject { }
    public interface IGRTextBox { }
    public interface IGRColumnCell { }
    public interface IGRColumnSection { }
    public interface IGRGroupSection { }

    /// <summary>
    /// 报表参数集合，序号 1 基，名称不区分大小写
    /// </summary>
    public interface IGRParameters : IEnumerable
    {
        IGRParameter this[object Index] { get; }
        int Count { get; }
        int IndexByName(string Name);
        void Remove(object Index);
    }

    /// <summary>
    /// 打印机的纸张与边距设置
    /// </summary>
    public interface IGRPrinter
    {
        GRPaperOrientation PaperOrientation { get; set; }
        int PaperSize { get; set; }
        double PaperWidth { get; set; }
        double PaperLength { get; set; }
        double LeftMargin { get; set; }
        double RightMargin { get; set; }
        double TopMargin { get; set; }
        double BottomMargin { get; set; }
    }

    /// <summary>
    /// Collection addressed by 1-based position or by name; a miss gives null or -1.
    /// </summary>
    public class GRItems<T> : IEnumerable where T : class
    {
        internal readonly List<T> m_items = new List<T>();
        readonly Func<T, string> m_name;
        internal GRItems(Func<T, string> name) { m_name = name; }
        public T this[object Index]
        {
            get
            {
                if (Index is string) { int i = IndexByName((string)Index); return i > 0 ? m_items[i - 1] : null; }
                int n = Convert.ToInt32(Index);
                return n >= 1 && n <= m_items.Count ? m_items[n - 1] : null;
            }
        }
        public int Count { get { return m_items.Count; } }
        public int IndexByName(string Name)
        {
            int i = m_items.FindIndex(x => string.Equals(m_name(x), Name, StringComparison.OrdinalIgnoreCase));
            return i < 0 ? -1 : i + 1;
        }
        public void Remove(object Index) { T item = this[Index]; if (item != null) m_items.Remove(item); }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
        internal T Add(T item) { m_items.Add(item); return item; }
    }

    public class IGRColumnsClass : GRItems<IGRColumn>, IGRColumns { public IGRColumnsClass() : base(x => x.Name) { } }
    public class GRFields : GRItems<IGRField>, IGRFields { public GRFields() : base(x => x.Name) { } }
    public class GRParameters : GRItems<IGRParameter>, IGRParameters { public GRParameters() : base(x => x.Name) { } }
    public class GRGroups : GRItems<IGRGroup>, IGRGroups
    {
        public GRGroups() : base(x => x.Name) { }
        public IGRGroup Add() { return Add(new GRGroup()); }
    }
    public class IGRControlsClass : GRItems<IGRControl>, IGRControls
    {
        public IGRControlsClass() : base(x => x.Name) { }
        public IGRControl Add(GRControlType ControlType) { return Add(new IGRControlClass(ControlType)); }
    }

    public class GRFont : IGRFont
    {
        public string Name { get; set; } = "宋体";
        public float Point { get; set; } = 9;
        public bool Bold { get; set; }
        public bool Underline { get; set; }
        public bool Strikethrough { get; set; }
    }

    /// <summary>
    /// One control of any type; the As* properties give it back only for its own type.
    /// </summary>
    public class IGRControlClass : IGRControl, IGRMemoBox, IGRStaticBox, IGRPictureBox, IGRSubReport
    {
        public IGRControlClass(GRControlType type)
        {
            ControlType = type;
            if (type == GRControlType.grctSubReport) Report = new GridppReport();
        }
        public GRControlType ControlType { get; }
        public string Name { get; set; }
        public IGRFont Font { get; } = new GRFont();
        public double Top { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public GRDockStyle Dock { get; set; }
        public GRCenterStyle Center { get; set; }
        public string AlignColumn { get; set; }
        public string AlignColumnEx { get; set; }
        public bool Visible { get; set; } = true;
        public GRBorderStyles BorderStyles { get; set; }
        public bool WordWrap { get; set; }
        public bool CanGrow { get; set; }
        public bool CanShrink { get; set; }
        public bool ShrinkFontToFit { get; set; }
        public GRTextAlign TextAlign { get; set; } = GRTextAlign.grtaMiddleLeft;
        public string Text { get; set; }
        public short CharacterSpacing { get; set; }
        public short LineSpacing { get; set; }
        public string DataField { get; set; }
        /// <summary>
        /// 图片框装载的图片内容
        /// </summary>
        internal byte[] Picture;
        public void LoadFromFile(string PathFile) { Picture = File.ReadAllBytes(PathFile); }
        public GridppReport Report { get; set; }
        public bool ParentPageSettings { get; set; }
        public bool ResetPageNumber { get; set; }
        public bool ToNewExcelSheet { get; set; }
        public IGRStaticBox AsStaticBox { get { return ControlType == GRControlType.grctStaticBox ? this : null; } }
        public IGRPictureBox AsPictureBox { get { return ControlType == GRControlType.grctPictureBox ? this : null; } }
        public IGRMemoBox AsMemoBox { get { return ControlType == GRControlType.grctMemoBox ? this : null; } }
        public IGRSubReport AsSubReport { get { return ControlType == GRControlType.grctSubReport ? this : null; } }
    }

    /// <summary>
    /// A report, page, group or column section holding its controls.
    /// </summary>
    public class GRSection : IGRReportHeader, IGRReportFooter, IGRPageHeader, IGRPageFooter, IGRGroupHeader, IGRGroupFooter
    {
        public GRSection(GRSectionType type) { SectionType = type; }
        public GRSectionType SectionType { get; }
        public IGRControls Controls { get; } = new IGRControlsClass();
        public double Height { get; set; }
        public string Name { get; set; }
        public bool CanGrow { get; set; }
        public bool CanShrink { get; set; }
        public bool Visible { get; set; } = true;
        public string FormatScript { get; set; }
        public GRNewPageStyle NewPage { get; set; } = GRNewPageStyle.grnpsNone;
        public bool RepeatOnPage { get; set; }
        public bool OccupyColumn { get; set; }
        public string OccupiedColumns { get; set; }
        public GROCGroupHeaderVAlign VAlign { get; set; }
        public bool SameAsColumn { get; set; }
    }
    public class IGRColumnTitleClass : GRSection, IGRColumnTitle
    {
        public IGRColumnTitleClass() : base(GRSectionType.grstColumnTitle) { }
        public GRRepeatStyle RepeatStyle { get; set; } = GRRepeatStyle.grrsOnPage;
    }
    public class IGRColumnContentClass : GRSection, IGRColumnContent
    {
        public IGRColumnContentClass() : base(GRSectionType.grstColumnContent) { }
    }

    public class IGRColumnTitleCellClass : IGRColumnTitleCell
    {
        public bool WordWrap { get; set; }
        public GRTextAlign TextAlign { get; set; }
        public bool Visible { get; set; } = true;
        public string Text { get; set; }
        public double Height { get; set; }
        /// <summary>
        /// 本组标题下的子组标题与列(列名或序号)
        /// </summary>
        internal readonly List<object> Children = new List<object>();
        public void EncloseColumn(object ColumnIndex) { Children.Add(ColumnIndex); }
        public IGRColumnTitleCell AddSubGroupTitle(string Name, string Title)
        {
            var cell = new IGRColumnTitleCellClass { Text = Title };
            Children.Add(cell);
            return cell;
        }
    }
    public class IGRColumnContentCellClass : IGRColumnContentCell
    {
        public IGRFont Font { get; } = new GRFont();
        public GRTextAlign TextAlign { get; set; } = GRTextAlign.grtaMiddleLeft;
        public bool FreeCell { get; set; }
        public IGRControls Controls { get; } = new IGRControlsClass();
        public bool ShrinkFontToFit { get; set; }
        public string DataField { get; set; }
        public bool CanGrow { get; set; }
    }
    public class IGRColumnClass : IGRColumn
    {
        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public double Width { get; set; }
        public IGRColumnTitleCell TitleCell { get; } = new IGRColumnTitleCellClass();
        public IGRColumnContentCell ContentCell { get; } = new IGRColumnContentCellClass();
    }

    public class GRGroup : IGRGroup
    {
        public string ByFields { get; set; }
        public string Name { get; set; }
        public IGRGroupHeader Header { get; } = new GRSection(GRSectionType.grstGroupHeader);
        public IGRGroupFooter Footer { get; } = new GRSection(GRSectionType.grstGroupFooter);
    }

    public class GRField : IGRField
    {
        public string Name { get; set; }
        public GRFieldType FieldType;
        public object Value { get; set; }
        public string Format { get; set; }
        public string DBFieldName { get; set; }
        public double AsFloat { get { return Value == null ? 0 : Convert.ToDouble(Value); } set { Value = value; } }
        public string AsString { get { return Value == null ? "" : Value.ToString(); } set { Value = value; } }
    }

    /// <summary>
    /// Fields of the detail grid and the records posted to it.
    /// </summary>
    public class GRRecordset : IGRRecordset
    {
        public IGRFields Fields { get; } = new GRFields();
        public bool SkipQuery { get; set; }
        /// <summary>
        /// 已提交的记录，每条按字段顺序保存字段值
        /// </summary>
        internal readonly List<object[]> Records = new List<object[]>();
        public void Append() { foreach (IGRField f in Fields) f.Value = null; }
        public void Post()
        {
            var values = new object[Fields.Count];
            for (int i = 0; i < values.Length; i++) values[i] = Fields[i + 1].Value;
            Records.Add(values);
        }
        public void Empty() { Records.Clear(); }
        public IGRField AddField(string Name, GRFieldType FieldType)
        {
            return ((GRFields)Fields).Add(new GRField { Name = Name, FieldType = FieldType });
        }
    }

    public class GRDetailGrid : IGRDetailGrid
    {
        public IGRFont Font { get; } = new GRFont();
        public float BorderWidth { get; set; } = 1;
        public bool AppendBlankRow { get; set; }
        public bool AppendBlankRowAtLast { get; set; }
        public IGRColumnContent ColumnContent { get; } = new IGRColumnContentClass();
        public IGRColumnTitle ColumnTitle { get; } = new IGRColumnTitleClass();
        public IGRColumns Columns { get; } = new IGRColumnsClass();
        public IGRGroups Groups { get; } = new GRGroups();
        public IGRRecordset Recordset { get; } = new GRRecordset();
        /// <summary>
        /// 顶层组标题
        /// </summary>
        internal readonly List<IGRColumnTitleCell> GroupTitles = new List<IGRColumnTitleCell>();
        public IGRColumn AddColumn(string Name, string Title, string DataField, double Width)
        {
            var column = new IGRColumnClass { Name = Name, Width = Width };
            column.TitleCell.Text = Title;
            column.ContentCell.DataField = DataField;
            return ((IGRColumnsClass)Columns).Add(column);
        }
        public IGRColumnTitleCell AddGroupTitle(string Name, string Title)
        {
            var cell = new IGRColumnTitleCellClass { Text = Title };
            GroupTitles.Add(cell);
            return cell;
        }
    }

    public class GRPrinter : IGRPrinter
    {
        public GRPaperOrientation PaperOrientation { get; set; }
        public int PaperSize { get; set; }
        public double PaperWidth { get; set; }
        public double PaperLength { get; set; }
        public double LeftMargin { get; set; }
        public double RightMargin { get; set; }
        public double TopMargin { get; set; }
        public double BottomMargin { get; set; }
    }

    /// <summary>
    /// The report object. Loading a template keeps its bytes and resets the report, as the real one replaces its
    /// definition with the template's; the template's content is not read.
    /// </summary>
    public class GridppReport
    {
        byte[] m_template = new byte[0];
        readonly GRItems<IGRReportHeader> m_reportHeaders = new GRItems<IGRReportHeader>(x => x.Name);
        readonly GRItems<IGRReportFooter> m_reportFooters = new GRItems<IGRReportFooter>(x => x.Name);

        public string Title { get; set; }
        public bool SkipQuery { get; set; }
        public int DesignPaperSize { get; set; }
        public GRPaperOrientation DesignPaperOrientation { get; set; }
        public double DesignPaperWidth { get; set; }
        public double DesignPaperLength { get; set; }
        public double DesignLeftMargin { get; set; }
        public double DesignRightMargin { get; set; }
        public double DesignTopMargin { get; set; }
        public double DesignBottomMargin { get; set; }
        public IGRPrinter Printer { get; } = new GRPrinter();
        public IGRParameters Parameters { get; private set; } = new GRParameters();
        public IGRDetailGrid DetailGrid { get; private set; }
        public IGRPageHeader PageHeader { get; private set; }
        public IGRPageFooter PageFooter { get; private set; }
        /// <summary>
        /// This stub never raises these three events, unlike Grid++Report, which raises FetchRecord
        /// when it fetches data and ExportBegin and ExportEnd around an export.
        /// </summary>
        public event _IGridppReportEvents_FetchRecordEventHandler FetchRecord;
        public event _IGridppReportEvents_ExportBeginEventHandler ExportBegin;
        public event _IGridppReportEvents_ExportEndEventHandler ExportEnd;

        /// <summary>
        /// Registration needs the real component: the stand-in never registers.
        /// </summary>
        public bool Register(string RegisterCode) { return false; }

        public void Clear()
        {
            Parameters = new GRParameters();
            DetailGrid = null;
            PageHeader = null;
            PageFooter = null;
            m_reportHeaders.m_items.Clear();
            m_reportFooters.m_items.Clear();
            m_template = new byte[0];
        }
        public bool LoadFromVariant(object Data)
        {
            Clear();
            m_template = (byte[])((byte[])Data).Clone();
            return true;
        }
        public bool LoadFromFile(string PathFile)
        {
            if (!File.Exists(PathFile)) return false;
            return LoadFromVariant(File.ReadAllBytes(PathFile));
        }
        /// <summary>
        /// This stub returns only the bytes of the last loaded template, or an empty array, and
        /// leaves out anything built in code. Grid++Report instead saves the report's current
        /// definition.
        /// </summary>
        public object SaveToVariant() { return m_template.Clone(); }

        public IGRParameter AddParameter(string Name, GRParameterDataType DataType)
        {
            return ((GRParameters)Parameters).Add(new GRParameter { Name = Name, DataType = DataType });
        }
        public IGRParameter ParameterByName(string Name) { return Parameters[Name]; }
        public IGRField FieldByName(string Name) { return DetailGrid == null ? null : DetailGrid.Recordset.Fields[Name]; }
        public IGRControl ControlByName(string Name)
        {
            var sections = new List<IGRSection>();
            foreach (IGRSection s in m_reportHeaders) sections.Add(s);
            foreach (IGRSection s in m_reportFooters) sections.Add(s);
            sections.Add(PageHeader);
            sections.Add(PageFooter);
            if (DetailGrid != null)
                foreach (IGRGroup g in DetailGrid.Groups) { sections.Add(g.Header); sections.Add(g.Footer); }
            foreach (IGRSection s in sections)
            {
                IGRControl control = s == null ? null : s.Controls[Name];
                if (control != null) return control;
            }
            return null;
        }

        public IGRDetailGrid InsertDetailGrid() { return DetailGrid = new GRDetailGrid(); }
        public void DeleteDetailGrid() { DetailGrid = null; }
        public IGRPageHeader InsertPageHeader() { return PageHeader = new GRSection(GRSectionType.grstPageHeader); }
        public void DeletePageHeader() { PageHeader = null; }
        public IGRPageFooter InsertPageFooter() { return PageFooter = new GRSection(GRSectionType.grstPageFooter); }
        public void DeletePageFooter() { PageFooter = null; }

        public int ReportHeaderCount { get { return m_reportHeaders.Count; } }
        public IGRReportHeader this[object Index] { get { return m_reportHeaders[Index]; } }
        public IGRReportHeader InsertReportHeader() { return m_reportHeaders.Add(new GRSection(GRSectionType.grstReportHeader)); }
        public void DeleteReportHeader(object Index) { m_reportHeaders.Remove(Index); }
        public int ReportFooterCount { get { return m_reportFooters.Count; } }
        public IGRReportFooter get_ReportFooter(object Index) { return m_reportFooters[Index]; }
        public IGRReportFooter InsertReportFooter() { return m_reportFooters.Add(new GRSection(GRSectionType.grstReportFooter)); }
        public void DeleteReportFooter(object Index) { m_reportFooters.Remove(Index); }
    }

    public class GRParameter : IGRParameter
    {
        public GRParameterDataType DataType { get; set; }
        public string Name { get; set; }
        public object Value { get; set; }
        public string Format { get; set; }
        public int AsInteger { get { return Value == null ? 0 : Convert.ToInt32(Value); } set { Value = value; } }
        public string AsString { get { return Value == null ? "" : Value.ToString(); } set { Value = value; } }
        public bool AsBoolean { get { return Value != null && Convert.ToBoolean(Value); } set { Value = value; } }
    }
}
