/*
 * Pairs a folder path, set at construction, with a DataTable field that starts unset.
 */
using System.Data;

namespace ProjectReview
{
    public class ForderTotalBudget
    {
        public DataTable TotalBudget;
        public string ForderPath = "";

        public ForderTotalBudget(string forderPath)
        {
            ForderPath = forderPath;
        }
    }
}
