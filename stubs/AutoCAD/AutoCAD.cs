// Plain stand-in for the AutoCAD COM interop: only the interfaces the CAD import calls; no CAD system stands behind them, so no object implements them.
using System.Collections;

namespace Autodesk.AutoCAD.Interop
{
    using Autodesk.AutoCAD.Interop.Common;

    public interface AcadApplication
    {
        AcadApplication Application { get; }
        bool Visible { get; set; }
        AcadDocuments Documents { get; }
        void Quit();
    }

    public interface AcadDocuments
    {
        AcadDocument Open(string Name, object ReadOnly, object Password);
        void Close();
    }

    public interface AcadDocument
    {
        AcadSelectionSets SelectionSets { get; }
        void Close(object SaveChanges, object FileName);
    }
}

namespace Autodesk.AutoCAD.Interop.Common
{
    public enum AcSelect
    {
        acSelectionSetAll
    }

    public interface AcadEntity { }

    public interface AcadText : AcadEntity
    {
        string TextString { get; set; }
    }

    public interface AcadMText : AcadEntity
    {
        string TextString { get; set; }
    }

    public interface AcadSelectionSets
    {
        AcadSelectionSet Add(string Name);
    }

    public interface AcadSelectionSet : IEnumerable
    {
        void Select(AcSelect Mode, object Point1, object Point2, object FilterType, object FilterData);
    }
}
