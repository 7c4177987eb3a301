/*
 * Lets one grid view ask a paired view to scroll to a given position.
 */
using C1.Win.C1FlexGrid;

namespace Tool.ProjectCompareTool
{
    public interface  IScrobar
    {
        void Position(object obj);
    }
}
