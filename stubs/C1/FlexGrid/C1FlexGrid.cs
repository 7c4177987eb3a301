// Stand-in for the ComponentOne grid (C1.Win.C1FlexGrid), written from the program's callers: the grid class the forms create.
namespace C1.Win.C1FlexGrid
{
    /// <summary>The grid the designer files create; everything lives in C1FlexGridBase.</summary>
    public class C1FlexGrid : C1FlexGridBase
    {
    }
}
