/*
 * Plain data holders for writing DataTables to an Excel file: a file path with a list of sheet
 * descriptions (title, data, row and column bounds, formatting flags, merged columns), plus a
 * separate freeze-pane position.
 */
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Forms;
namespace Base.BaseSetting
{
    public class SheetInfo
    {
        public string title;//标题
        public DataTable source;//数据

        public int beginRow = 0;
        public int endRow = 65536;
        public int beginCol = 0;
        public int endCol = 256;

        public string sheelName = "";
        public bool setStyle = true;
        public bool AutoFitColumn = false;

        public List<int> MergeColumnList = new List<int>();
    }

    public class ExcelFileInfo
    {
        public string filePath = "";
        public List<SheetInfo> SheetInfoList = new List<SheetInfo>();//一个excel文件中所有将会批量导入数据的sheet的信息
        /// <summary>
        /// Linear search by exact, case-sensitive sheet name; the first match wins and no match
        /// gives null.
        /// </summary>
        public SheetInfo GetSheetByName(string sheetName)
        {
            foreach (SheetInfo info in this.SheetInfoList)
            {
                if (info.sheelName == sheetName)
                {
                    return info;
                }
            }
            return null;
        }
    }

    public class FreezePanesInfo
    {
        public int beginRow = 0;
        public int beginCol = 0;
        public int rows = 0;
        public int cols = 0;
    }
}
