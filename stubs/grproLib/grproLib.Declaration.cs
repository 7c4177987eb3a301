/*
 * Declares COM interop interfaces for report columns, column cells and controls, with dispatch IDs
 * and string marshalling on each member, plus enumerations for alignment, docking, borders,
 * sections, field and export types. Some enumerations use distinct bit values: GRBorderStyles 1,
 * 2, 4, 8 and GRTextAlign, where the high digit gives the vertical and the low digit the
 * horizontal position, as in 0x22 for middle-center.
 */
using System;
using System.Collections;

using System.Runtime.InteropServices;
namespace grproLib
{
   [ComImport,CoClass(typeof(IGRColumnClass)),Guid("72A79692-2F9E-4FEC-92CC-6B4A7375A3D6")]
   public interface IGRColumn : IGRObject
   {
      string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(2)] get; [param: MarshalAs(UnmanagedType.BStr), In] [DispId(2)] set; }
      bool Visible {[DispId(3)] get; [param: In] [DispId(3)] set; }
      double Width {[DispId(4)] get; [param: In] [DispId(4)] set; }
      IGRColumnTitleCell TitleCell { [return: MarshalAs(UnmanagedType.Interface)] [DispId(5)] get; }
      IGRColumnContentCell ContentCell { [return: MarshalAs(UnmanagedType.Interface)] [DispId(6)] get; }
   }
   [ComImport,CoClass(typeof(IGRColumnContentClass)),Guid("23F65787-D22B-4CA6-BA49-D22B63CA353A")]
   public interface IGRColumnContent : IGRColumnSection, IGRSection, IGRObject
   {
      double Height {[DispId(4)] get; [param: In] [DispId(4)] set; }
   }
   [ComImport,Guid("BB12AEBD-5839-4A5E-9944-65B6798381C8"),CoClass(typeof(IGRColumnContentCellClass))]
   public interface IGRColumnContentCell : IGRColumnCell, IGRObject
   {
      IGRFont Font { [return: MarshalAs(UnmanagedType.Interface)] [DispId(4)] get; }
      GRTextAlign TextAlign {[DispId(7)] get; [param: In] [DispId(7)] set; }
      bool FreeCell {[DispId(8)] get; [param: In] [DispId(8)] set; }
      IGRControls Controls { [return: MarshalAs(UnmanagedType.Interface)] [DispId(9)] get; }
      bool ShrinkFontToFit {[DispId(15)] get; [param: In] [DispId(15)] set; }
      string DataField { [return: MarshalAs(UnmanagedType.BStr)] [DispId(51)] get; [param: MarshalAs(UnmanagedType.BStr), In] [DispId(51)] set; }
      bool CanGrow {[DispId(52)] get; [param: In] [DispId(52)] set; }
   }
   [ComImport, Guid("08513FC1-CCCE-4603-8DD1-35BA1CA8D1CD"), CoClass(typeof(IGRColumnTitleClass))]
   public interface IGRColumnTitle : IGRColumnSection, IGRSection, IGRObject
   {
      double Height {[DispId(4)] get; [param: In] [DispId(4)] set; }
      GRRepeatStyle RepeatStyle {[DispId(164)] get; [param: In] [DispId(164)] set; }
   }
   [ComImport,CoClass(typeof(IGRColumnTitleCellClass)),Guid("83CC68EF-B558-45BB-8023-6C4F3BDADA7B")]
   public interface IGRColumnTitleCell : IGRColumnCell, IGRObject
   {
      bool WordWrap {[DispId(5)] get; [param: In] [DispId(5)] set; }
      GRTextAlign TextAlign {[DispId(7)] get; [param: In] [DispId(7)] set; }
      bool Visible {[DispId(50)] get; [param: In] [DispId(50)] set; }
      string Text { [return: MarshalAs(UnmanagedType.BStr)] [DispId(52)] get; [param: MarshalAs(UnmanagedType.BStr), In] [DispId(52)] set; }
      double Height {[DispId(53)] get; [param: In] [DispId(53)] set; }
      [DispId(65)]
      void EncloseColumn([MarshalAs(UnmanagedType.Struct), In] object ColumnIndex);
      [return: MarshalAs(UnmanagedType.Interface)]
      [DispId(66)]
      IGRColumnTitleCell AddSubGroupTitle([MarshalAs(UnmanagedType.BStr), In] string Name, [MarshalAs(UnmanagedType.BStr), In] string Title);
   }
   [ComImport, CoClass(typeof(IGRColumnsClass)), Guid("42F6AF5F-5FC4-4F44-9812-1FBD9224CE2C")]
   public interface IGRColumns : IEnumerable
   {
      [DispId(0)]
      IGRColumn this[[MarshalAs(UnmanagedType.Struct), In] object Index] {
         [return: MarshalAs(UnmanagedType.Interface)]
         get;
      }
      int Count {[DispId(1)] get; }
   }
   [ComImport,Guid("07120975-B963-4F75-9B4D-0AC979FEBB5D"),CoClass(typeof(IGRControlClass))]
   public interface IGRControl : IGRObject
   {
      string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1)] get; [param: MarshalAs(UnmanagedType.BStr), In] [DispId(1)] set; }
      IGRFont Font { [return: MarshalAs(UnmanagedType.Interface)] [DispId(4)] get; }
      GRControlType ControlType {[DispId(5)] get; }
      double Top {[DispId(9)] get; [param: In] [DispId(9)] set; }
      double Width {[DispId(10)] get; [param: In] [DispId(10)] set; }
      double Height {[DispId(11)] get; [param: In] [DispId(11)] set; }
      GRDockStyle Dock {[DispId(13)] get; [param: In] [DispId(13)] set; }
      GRCenterStyle Center {[DispId(14)] get; [param: In] [DispId(14)] set; }
      string AlignColumn { [return: MarshalAs(UnmanagedType.BStr)] [DispId(21)] get; [param: MarshalAs(UnmanagedType.BStr), In] [DispId(21)] set; }
      bool Visible {[DispId(27)] get; [param: In] [DispId(27)] set; }
      IGRStaticBox AsStaticBox { [return: MarshalAs(UnmanagedType.Interface)] [DispId(32)] get; }
      IGRPictureBox AsPictureBox { [return: MarshalAs(UnmanagedType.Interface)] [DispId(37)] get; }
      IGRMemoBox AsMemoBox { [return: MarshalAs(UnmanagedType.Interface)] [DispId(39)] get; }
      IGRSubReport AsSubReport { [return: MarshalAs(UnmanagedType.Interface)] [DispId(40)] get; }
   }
   [ComImport, Guid("48636E6A-758E-46C0-B37A-C2A2CAC9469A"), CoClass(typeof(IGRControlsClass))]
   public interface IGRControls : IEnumerable
   {
      [DispId(0)]
      IGRControl this[[MarshalAs(UnmanagedType.Struct), In] object Index] {
         [return: MarshalAs(UnmanagedType.Interface)]
         get;
      }
      [DispId(-4)]
      [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
      IEnumerator GetEnumerator();
      [DispId(1)]
      int Count {
         get;
      }

      [return: MarshalAs(UnmanagedType.Interface)]
      [DispId(2)]
      IGRControl Add([In] GRControlType ControlType);
   }
   [Guid("132FDE21-7F91-4210-9F24-89296F70727B")]
public enum GRBorderStyles
   {
      grbsDrawLeft = 1,
      grbsDrawTop = 2,
      grbsDrawRight = 4,
      grbsDrawBottom = 8
   }
   [Guid("6824D157-008C-4011-AC18-DD06F93D7F30")]
public enum GRCenterStyle
   {
      grcsNone = 0,
      grcsHorizontal = 1,
      grcsVertical = 2,
      grcsBoth = 3
   }
   [Guid("894581CD-48E7-4FD0-9184-7E8BD1563BE0")]
public enum GRControlType
   {
      grctStaticBox = 1,
      grctShapeBox,
      grctSystemVarBox,
      grctFieldBox,
      grctSummaryBox,
      grctRichTextBox,
      grctPictureBox,
      grctMemoBox,
      grctSubReport,
      grctLine,
      grctChart,
      grctBarcode
   }
   [Guid("A3081B46-DDE5-4EF5-B425-A1FDEDCD4489")]
public enum GRDockStyle
   {
      grdsNone = 0,
      grdsLeft = 1,
      grdsTop = 2,
      grdsRight = 3,
      grdsBottom = 4,
      grdsFill = 5
   }
   [Guid("F28567EB-0F37-4701-A474-2FCB2DC353DD")]
public enum GRExportType
   {
      gretXLS = 1,
      gretTXT,
      gretHTM,
      gretRTF,
      gretPDF,
      gretCSV,
      gretIMG
   }
   [Guid("6E67E792-F184-4E77-B5A4-8AD9ABDF774F")]
public enum GRFieldType
   {
      grftString = 1,
      grftInteger,
      grftFloat,
      grftCurrency,
      grftBoolean,
      grftDateTime,
      grftBinary
   }
   [Guid("0B1C4720-6C96-4FBA-BD8E-AFB487A94638")]
public enum GRNewPageStyle
   {
      grnpsNone = 1,
      grnpsBefore = 2,
      grnpsAfter = 3,
      grnpsBeforeAfter = 4
   }
   [Guid("0B950C08-D99A-4A90-9D8B-E8A0DCF6D11B")]
public enum GROCGroupHeaderVAlign
   {
      grbaTop = 1,
      grbaBottom,
      grbaMiddle
   }
   [Guid("1857E38D-78BB-47EF-8D79-E2E75016BEF0")]
public enum GRPaperOrientation
   {
      grpoDefault = 0,
      grpoPortrait = 1,
      grpoLandscape = 2
   }
   [Guid("43F958BE-80B0-4796-8E1E-65491B1B1B15")]
public enum GRParameterDataType
   {
      grptString = 1,
      grptInteger,
      grptFloat,
      grptBoolean,
      grptDateTime
   }
   [Guid("DA073B30-05A7-4433-9BA4-E9DD697A3A0B")]
public enum GRRepeatStyle
   {
      grrsNone = 1,
      grrsOnPage = 2,
      grrsOnPageColumn = 4,
      grrsOnGroupHeader = 8,
      grrsOnGroupHeaderPage = 10
   }
   [Guid("E005D9F9-8093-4E0E-9AA7-55F1C8096B46")]
public enum GRSectionType
   {
      grstPageHeader = 1,
      grstReportHeader,
      grstReportFooter,
      grstPageFooter,
      grstColumnTitle,
      grstColumnContent,
      grstGroupHeader,
      grstGroupFooter
   }
   [Guid("38EFB0EF-1C46-4840-8C3F-C32C089A0D33")]
public enum GRTextAlign
   {
      grtaTopLeft = 0x11,
      grtaTopCenter = 0x12,
      grtaTopRight = 20,
      grtaBottomLeft = 0x41,
      grtaBottomCenter = 0x42,
      grtaBottomRight = 0x44,
      grtaMiddleLeft = 0x21,
      grtaMiddleCenter = 0x22,
      grtaMiddleRight = 0x24
   }
}
