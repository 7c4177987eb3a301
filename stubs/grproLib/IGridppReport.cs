/*
 * Declares COM interop interfaces for subreport and static box controls, and delegate types for
 * the report's export-begin, export-end and fetch-record events.
 */
using System;
using System.Runtime.InteropServices;

namespace grproLib
{
    [ComImport]
    [Guid("CDAA7F5B-E100-49B7-93F2-6B66FC93BE55")]
    public interface IGRSubReport : IGRControl, IGRObject
    {
        GRDockStyle Dock { [DispId(13)] get; [DispId(13)] [param: In] set; }
        GridppReport Report { [DispId(101)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(101)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
        bool ParentPageSettings { [DispId(120)] get; [DispId(120)] [param: In] set; }
        bool ResetPageNumber { [DispId(121)] get; [DispId(121)] [param: In] set; }
        bool ToNewExcelSheet { [DispId(122)] get; [DispId(122)] [param: In] set; }
    }
    [ComImport]
    [Guid("B4AF4881-7230-4AE0-8D3A-02F96F339454")]
    public interface IGRStaticBox : IGRTextBox, IGRControl, IGRObject
    {
        double Height { [DispId(11)] get; [DispId(11)] [param: In] set; }
        string AlignColumn { [DispId(21)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(21)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        GRTextAlign TextAlign { [DispId(106)] get; [DispId(106)] [param: In] set; }
        string Text { [DispId(200)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(200)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
    }

    public delegate void _IGridppReportEvents_ExportBeginEventHandler([In] [MarshalAs(UnmanagedType.Interface)] IGRExportOption pOptionObject);

    public delegate void _IGridppReportEvents_ExportEndEventHandler([In] [MarshalAs(UnmanagedType.Interface)] IGRExportOption pOptionObject);

    public delegate void _IGridppReportEvents_FetchRecordEventHandler();
}
