/*
 * Plain data holder for an Excel import: file path, row and column bounds, formatting and
 * all-sheet flags, and template table names; it has no logic.
 */
using System.Collections.Generic;

namespace Base.BaseSetting
{
    public class ExcelFileImportInfo
    {
        public string filePath = "";
        public int beginRow = 0;
        /// <summary>
        /// The defaults 65536 and 256 equal the row and column counts of a legacy .xls sheet.
        /// </summary>
        public int endRow = 65536;
        public int beginCol = 0;
        public int endCol = 256;
        public bool RemoveFormat = false;
        public bool AllSheet = true;
        public int endHeadRow = 65536;

        public List<string> TemplateTableNameList = new List<string>();
    }
}
