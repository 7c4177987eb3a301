/*
 * Declares the COM interface for a report section, with dispatch IDs for each property.
 */
using System;
using System.Runtime.InteropServices;

namespace grproLib
{
    [ComImport]
    [Guid("77FD1006-7067-41FF-A712-0F356A6ACE8C")]
    public interface IGRSection : IGRObject
    {
        IGRControls Controls { [DispId(3)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        double Height { [DispId(4)] get; [DispId(4)] [param: In] set; }
        string Name { [DispId(5)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(5)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        bool CanGrow { [DispId(6)] get; [DispId(6)] [param: In] set; }
        bool CanShrink { [DispId(7)] get; [DispId(7)] [param: In] set; }
        GRSectionType SectionType { [DispId(9)] get; }
    }
}
