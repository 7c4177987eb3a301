/*
 * Holds page layout for one named sheet: header and footer texts, a title-row count, margins and
 * header/footer heights, all empty or zero by default.
 */
namespace Base.BaseSetting
{
    public class ExcelPageSetting
    {
        public string SheetName = "";
        public string LeftHeader = "";
        public string MiddleHeader = "";
        public string RightHeader = "";
        public string LeftFooter = "";
        public string MiddleFooter = "";
        public string RightFooter = "";
        public int DetailTitleRows = 0;
        public double TopMargin = 0;
        public double BottomMargin = 0;
        public double PageHeaderHeight = 0;
        public double PageFooterHeight = 0;

        /// <summary>
        /// Only the sheet name is set here; other fields keep their defaults until assigned.
        /// </summary>
        public ExcelPageSetting(string sheetName)
        {
            SheetName = sheetName;
        }
    }
}
