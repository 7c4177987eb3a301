/*
 * Moves data between DataTables and Excel workbooks through Aspose.Cells, and prepares saved
 * reports for printing. Export paths open a template or a fresh workbook, write each table into a
 * named sheet at a given top-left offset through one of three private writers, optionally merge
 * runs of equal values down chosen columns, and save only after every sheet was written. Most
 * import paths open the file, take its visible sheets, find a header row by position, by a drawn
 * border, by walking up to the first filled cell or by expected column names, and copy the rows
 * below into string-typed DataTables wrapped in ExcelFileInfo and SheetInfo objects. Settings
 * arrive either as those objects or as a string dictionary keyed by the public key constants. Many
 * public methods catch exceptions, often log them through PopMessage, and report failure as false
 * or null rather than throwing.
 */
using Aspose.Cells;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Base.BaseSetting
{
    /// <summary>
    /// Excel相关工具类
    /// </summary>
    public static class ExcelUtil
    {
        #region --Key
        /// <summary>
        /// 源文件键值字段
        /// </summary>
        public static string SOURCE_FILE_KEY = "SOURCE_FILE";
        /// <summary>
        /// 目标文件键值字段
        /// </summary>
        public static string DESTINATION_FILE_KEY = "DESTINATION_FILE";
        /// <summary>
        /// sheet表名键值字段
        /// </summary>
        public static string SHEET_NAME_KEY = "SHEET_NAME";
        /// <summary>
        /// 目标样式键值字段
        /// </summary>
        public static string SET_STYLE_KEY = "SET_STYLE";
        /// <summary>
        /// 目标标题键值字段
        /// </summary>
        public static string TITLE_NAME_KEY = "TITLE_NAME";
        /// <summary>
        /// 起始行键值字段
        /// </summary>
        public static string BEGIN_ROW_KEY = "BEGIN_ROW";
        /// <summary>
        /// 结束行键值字段
        /// </summary>
        public static string END_ROW_KEY = "END_ROW";
        /// <summary>
        /// 起始列键值字段
        /// </summary>
        public static string BEGIN_COL_KEY = "BEGIN_COL";
        /// <summary>
        /// 结束列键值字段
        /// </summary>
        public static string END_COL_KEY = "END_COL";
        /// <summary>
        /// 指定合并行
        /// </summary>
        public static string MERGE_ROWS = "MERGE_COLS";
        /// <summary>
        /// 拷贝sheet源
        /// </summary>
        public static string COPY_SHEET = "COPY_SHEET";
        /// <summary>
        /// 跳过0
        /// </summary>
        public static string ABORT_ZERO = "ABORT_ZERO";
        /// <summary>
        /// 删除其它Sheet
        /// </summary>
        public static string DROP_OTHER_SHEET = "DROP_OTHER_SHEET";
        /// <summary>
        /// 是否重命名,重命名后会删除拷贝的源
        /// </summary>
        public static string RENAME_MARK = "RENAME_MARK";
        #endregion

        #region --public apis
        /// <summary>
        /// 将数据表的数据填补到excel里面
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <param name="dicInfo">存放有关excel文档的相关信息</param>
        /// <returns>是否成功</returns>
        public static bool FillDataTableToExcel(DataTable dt, DictionaryExtend<string, string> dicInfo)
        {
            // The result becomes true only when both the sheet write and the save succeed; any
            // exception thrown in this method ends as false without being logged here.
            bool ret = false;
            try
            {
                // The source acts as a template: OpenExcel gives back an empty workbook when it
                // does not exist, so data can still be written and saved to the destination, and
                // the source file is not changed unless both keys name the same path.
                string strSourFileName = dicInfo[SOURCE_FILE_KEY];
                string strFileName = dicInfo[DESTINATION_FILE_KEY];
                Workbook wb = OpenExcel(strSourFileName);
                ret = SaveDataTableToExcel(wb, dt, dicInfo);
                // When the sheet write fails, SaveExcel is not called and the destination file is
                // left as it was.
                ret = ret && SaveExcel(wb, strFileName);
                return ret;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 将数据表的数据填补到excel里面
        /// </summary>
        /// <param name="dts">多个数据表</param>
        /// <param name="dicInfos">多个数据表，对应的多个dicInfo，两者应该有同样的个数</param>
        /// <returns>是否成功</returns>
        public static bool FillDataTableToExcel(List<DataTable> dts, List<DictionaryExtend<string, string>> dicInfos)
        {
            // Starts true so the && chain below stays true only while every sheet succeeds.
            bool ret = true;
            try
            {
                // Source and destination come from the first dictionary only; the same keys in
                // later dictionaries are ignored, and an empty dicInfos list throws on this index
                // and returns false.
                string strSourFileName = dicInfos[0][SOURCE_FILE_KEY];
                string strFileName = dicInfos[0][DESTINATION_FILE_KEY];
                Workbook wb = OpenExcel(strSourFileName);
                // dts and dicInfos are paired by index and written into the one workbook in order;
                // dts needs at least as many entries as dicInfos or the index throws. After the
                // first failure the && skips the remaining writes. An entry whose DROP_OTHER_SHEET
                // is true removes the sheets written by earlier entries.
                for (int i = 0; i < dicInfos.Count; i++)
                {
                    ret = ret && SaveDataTableToExcel(wb, dts[i], dicInfos[i]);
                }
                // The file is saved once, and only if every sheet write succeeded.
                ret = ret && SaveExcel(wb, strFileName);
                return ret;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 根据excel的名称以每页的名称来设置打印预览的文档页眉
        /// </summary>
        /// <param name="sourFileName">excel文件的名称</param>
        /// <param name="pageSetups">每个工作表的打印预览页眉</param>
        /// <returns>是否成功</returns>
        public static bool SetReportOutputExcelStyle(string sourFileName, DictionaryExtend<string, ExcelPageSetting> pageSetups)
        {
            try
            {
                //用OpenExcel获取workbook对象
                Workbook wb = OpenExcel(sourFileName);
                if (null != wb)
                {

                    // Tracks the first visible sheet; only that one ends up selected among the
                    // visible sheets, and hidden sheets keep their selection state.
                    bool isfirst = true;

                    foreach (Worksheet sheet in wb.Worksheets)
                    {
                        if (null != sheet && sheet.IsVisible)
                        {
                            // Only visible sheets get the margin, centring, cell clean-up and
                            // selection changes; hidden sheets still receive the zoom and the
                            // header and footer settings below.
                            sheet.PageSetup.LeftMargin = 0;
                            sheet.PageSetup.CenterHorizontally = true;

                            // Every stored cell loses its background pattern; string cells whose
                            // style carries a non-empty custom number format are also set to
                            // shrink to fit. Each style is read, changed and written back cell by
                            // cell.
                            foreach (Cell cell in sheet.Cells)
                            {
                                Style st = cell.GetStyle();
                                st.Pattern = BackgroundType.None;
                                if (cell.Type == CellValueType.IsString)
                                {
                                    if (st.Custom != "")
                                    {
                                        st.ShrinkToFit = true;
                                    }
                                }
                                cell.SetStyle(st);
                            }

                            if (isfirst)
                            {
                                sheet.IsSelected = true;
                                isfirst = false;
                            }
                            else
                            {
                                sheet.IsSelected = false;
                            }
                        }
                        // Zoom is set on every sheet, hidden ones included.
                        sheet.Zoom = 110;

                        // Page headers, footers, margins and print titles apply only to sheets
                        // whose exact name is a key of pageSetups; other sheets keep their own.
                        if (pageSetups.ContainsKey(sheet.Name))
                        {
                            SetSheetHeaderAndFooter(sheet, pageSetups[sheet.Name]);
                        }
                    }
                }

                //保存工作簿
                SaveExcel(wb, sourFileName);
                // The result of SaveExcel is not checked, so true here means the styling ran
                // without an exception; the workbook is written back over the file it was read
                // from.
                return true;
            }
            catch (Exception ex)
            {
                //写日志
                PopMessage.WriteLog(ex);
                return false;
            }
        }

        /// <summary>
        /// 合并多个excel文件
        /// </summary>
        /// <param name="files">多个excel文件名</param>
        /// <param name="targetFileName">目标文件</param>
        /// <returns>是否成功</returns>
        public static bool MergeExcelFile(Dictionary<string, string> files, string targetFileName)
        {
            try
            {
                // Starts from an empty workbook so only the combined sheets end up in the target.
                Workbook workBook = new Workbook();
                workBook.Worksheets.Clear();
                foreach (string str in files.Keys)
                {
                    string sheetPreName = "";

                    // The first piece of the key, split on the characters returned by
                    // CommonFunctions.Chr(1), becomes a prefix for every sheet name of that file;
                    // a blank key gives no prefix. The dictionary value is the path to open, and
                    // files are added in the order the dictionary enumerates its keys.
                    if (StringExtend.IsNotBlank(str))
                    {
                        string[] strArr = str.Split(CommonFunctions.Chr(1).ToCharArray());
                        sheetPreName = strArr[0];
                    }

                    Workbook curWorkBook = OpenExcel(files[str]);
                    for (int i = 0; i < curWorkBook.Worksheets.Count; i++)
                    {
                        // Example: prefix "North" and sheet "Sheet1" give "NorthSheet1", which
                        // keeps sheet names apart across files that share names.
                        string sheetName = sheetPreName + curWorkBook.Worksheets[i].Name;

                        // Excel limits sheet names to 31 characters, so longer names are cut; two
                        // long names that share their first 31 characters then end up equal.
                        if (sheetName.Length > 31)
                        {
                            sheetName = sheetName.Substring(0, 31);
                        }
                        curWorkBook.Worksheets[i].Name = sheetName;
                    }

                    // Appends this file's sheets, renamed in memory only, to the target; the
                    // source workbook is never saved, so its file on disk stays unchanged.
                    workBook.Combine(curWorkBook);
                    curWorkBook = null;

                }
                // Nothing is written until every file has been combined; any earlier exception is
                // logged, returns false and leaves the target file untouched.
                workBook.Save(targetFileName);
                return true;
            }
            catch (Exception ex)
            {
                //写日志
                PopMessage.WriteLog(ex);
                return false;
            }
        }
        #endregion

        #region --common
        /// <summary>
        /// 将列号数字转换为26进制字母列号的方法
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string IntToMoreChar(int value)
        {
            // Turns a 1-based column number into Excel column letters, for example 1 gives A and
            // 28 gives AB.
            string strColumnNumber = string.Empty;

            List<int> temp = new List<int>();//存储转换过程中的余数
            // Collects base-26 digits, least significant first. For 28: 28 % 26 = 2 and value
            // becomes 1, then 1 % 26 = 1 and value becomes 0, so temp = [2, 1].
            while (value / 26 != 0 || value % 26 != 0)
            {
                temp.Add(value % 26);
                value /= 26;
            }
            //字母列号中每一位不可能为0，如52应转换为AZ
            //所以这里作个特殊处理
            for (int i = 0; i < temp.Count - 1; i++)
            {
                // Letter columns have no zero digit, so a zero borrows one from the next higher
                // digit and becomes 26 (Z). For 52: temp = [0, 2] becomes [26, 1], giving AZ.
                if (temp[i] == 0)
                {
                    temp[i + 1] = temp[i + 1] - 1;
                    temp[i] = 26;
                }
            }
            // A highest digit left at zero after borrowing is dropped. For 26: [0, 1] becomes [26,
            // 0], then [26], giving Z.
            if (temp[temp.Count - 1] == 0)
            {
                temp.Remove(temp[temp.Count - 1]);
            }
            //根据需要使用的字母个数连接字符串
            for (int i = temp.Count - 1; i >= 0; i--)
            {
                // Digits 1 to 26 map to 'A' to 'Z' by adding 64, read from the most significant
                // end; [2, 1] gives "AB".
                char c = (char)(temp[i] + 64);
                strColumnNumber = strColumnNumber + c;
            }


            return strColumnNumber;
        }

        public static void SetSheetHeaderAndFooter(Worksheet workSheet, ExcelPageSetting pageSetting)
        {
            // Copies the margins from the page settings; the header and footer heights become
            // Aspose's header and footer margins.
            workSheet.PageSetup.TopMargin = pageSetting.TopMargin;
            workSheet.PageSetup.BottomMargin = pageSetting.BottomMargin;
            workSheet.PageSetup.HeaderMargin = pageSetting.PageHeaderHeight;
            workSheet.PageSetup.FooterMargin = pageSetting.PageFooterHeight;


            //打印分页清空
            workSheet.HorizontalPageBreaks.Clear();
            // Manual page breaks in both directions are removed, leaving only automatic page
            // breaks.
            workSheet.VerticalPageBreaks.Clear();

            //键值对放入单元格中
            workSheet.PageSetup.SetHeader(0, pageSetting.LeftHeader);
            // Sections 0, 1 and 2 are the left, middle and right parts of the header and footer,
            // the same numbering as the Position enum.
            workSheet.PageSetup.SetHeader(1, pageSetting.MiddleHeader);
            workSheet.PageSetup.SetHeader(2, pageSetting.RightHeader);
            workSheet.PageSetup.SetFooter(0, pageSetting.LeftFooter);
            workSheet.PageSetup.SetFooter(1, pageSetting.MiddleFooter);
            workSheet.PageSetup.SetFooter(2, pageSetting.RightFooter);

            //确定明细行所在区间
            int beginRow = 0;

            // The detail block is found by scanning column A from the top for the first cell with
            // a drawn top border; rows with no cell in column A are skipped. If no such cell
            // exists, beginRow stays 0. The bound is Rows.Count, the number of row objects the
            // sheet holds.
            for (int i = 0; i < workSheet.Cells.Rows.Count; i++)
            {
                if (workSheet.Cells.GetCell(i, 0) == null)
                {
                    continue;
                }

                Style st = workSheet.Cells.GetCell(i, 0).GetStyle();

                if (st.Borders[BorderType.TopBorder].LineStyle == CellBorderType.None)
                {
                    continue;
                }
                else
                {
                    beginRow = i;
                    break;
                }
            }

            //确定打印页行区间
            if (beginRow + pageSetting.DetailTitleRows > 0)
            {
                // Rows 1 through endRow repeat on each printed page and stay frozen on screen.
                // Example: the first bordered row is index 3 (row 4) and DetailTitleRows is 1, so
                // endRow is 4, the titles are $1:$4 and the panes freeze above row 5. When both
                // values are 0 nothing in this block is set.
                int endRow = beginRow + pageSetting.DetailTitleRows;

                workSheet.PageSetup.PrintTitleRows = "$1:$" + endRow.ToString();

                // FreezePanes takes row, column, frozen rows and frozen columns: endRow rows are
                // frozen and no columns.
                workSheet.FreezePanes(endRow, 1, endRow, 0);

                // cols holds the used row count and rows the used column count; the print area
                // runs from A1 to that last cell. Example: MaxRow 49 and MaxColumn 27 give cols
                // 50, rows 28, letters AB and print area A1:AB50.
                int cols = workSheet.Cells.MaxRow + 1;
                int rows = workSheet.Cells.MaxColumn + 1;

                string colZM = IntToMoreChar(rows);

                workSheet.PageSetup.PrintArea = "A1:" + colZM + cols.ToString();
            }
        }


        /// <summary>
        /// 枚举文字对齐位置
        /// </summary>
        enum Position
        {
            /// <summary>
            /// Values match the header and footer section indexes 0, 1 and 2 passed to SetHeader
            /// and SetFooter.
            /// </summary>
            Left = 0,
            Middle = 1,
            Right = 2
        }
        #endregion

        /// <summary>
        /// 保存数据表到excel文件里面
        /// </summary>
        /// <param name="excelFileInfo">excel文件信息类，包含excel文件信息和sheet页信息类</param>
        /// <param name="templateFile">模板文件</param>		
        /// <returns>是否成功</returns>
        public static bool SaveDataTaleToExcel(ExcelFileInfo excelFileInfo, string templateFile = "")
        {
            bool ret = false;
            try
            {
                //新建工作簿
                Workbook wb = null;
                // A null, empty or missing template path gives a new workbook with its sheets
                // cleared, so only the listed sheets appear; an existing template is opened, and
                // sheets whose names it already has are written into in place.
                if (templateFile == null || !File.Exists(templateFile))
                {
                    wb = new Workbook();
                    wb.Worksheets.Clear();
                }
                else
                {
                    wb = OpenExcel(templateFile);
                }

                foreach (SheetInfo sheetInfo in excelFileInfo.SheetInfoList)
                {
                    // A sheet that fails ends the export and the file is not saved.
                    ret = SaveDataTableToExcel(wb, sheetInfo);
                    if (!ret)
                    {
                        return false;
                    }
                }
                // With an empty SheetInfoList ret is still false, so nothing is saved and false is
                // returned. The workbook goes to excelFileInfo.filePath, so the template file is
                // not overwritten unless that path names it.
                ret = ret && SaveExcel(wb, excelFileInfo.filePath);
                return ret;
            }
            catch
            {
                return false;
            }
        }

        public static bool SaveDataTaleToExcel(ExcelFileInfo excelFileInfo, FreezePanesInfo freezePanesInfo)
        {
            bool ret = false;
            try
            {
                //新建工作簿
                Workbook wb = new Workbook();
                // This overload takes no template and starts from an empty workbook.
                wb.Worksheets.Clear();
                foreach (SheetInfo sheetInfo in excelFileInfo.SheetInfoList)
                {
                    // As above, a failing sheet ends the export unsaved. The same freeze settings
                    // apply to every sheet.
                    ret = SaveDataTableToExcel(wb, sheetInfo, freezePanesInfo);
                    if (!ret)
                    {
                        return false;
                    }
                }
                // As in the template overload, an empty SheetInfoList leaves ret false, so nothing
                // is saved.
                ret = ret && SaveExcel(wb, excelFileInfo.filePath);
                return ret;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 打开excel
        /// </summary>
        /// <param name="strfileName"></param>
        /// <returns></returns>
        public static Workbook OpenExcel(string strfileName)
        {
            // Never returns null: for a null or missing path it hands back the newly created
            // workbook unopened, so callers cannot tell a missing file from an empty one by the
            // result alone. Errors raised by Open are not caught here.
            Workbook wb = new Workbook();
            if (strfileName != null && File.Exists(strfileName))
            {
                wb.Open(strfileName);
            }
            return wb;
        }

        /// <summary>
        /// 获取工作簿的工作表
        /// </summary>
        /// <param name="strfileName"></param>
        /// <returns></returns>
        private static List<Worksheet> GetWorkSheetList(string strfileName)
        {
            // Unlike OpenExcel, this opens the path without checking that it exists; any error
            // from Open reaches the caller, where the import methods log it and return null.
            List<Worksheet> worksheetList = new List<Worksheet>();
            Workbook wb = new Workbook();
            wb.Open(strfileName);

            foreach (Worksheet wsnow in wb.Worksheets)
            {
                // Hidden sheets are left out, so the import methods skip them and the first sheet
                // they process is the first visible one.
                if (null != wsnow && wsnow.IsVisible)
                {
                    worksheetList.Add(wsnow);
                }
            }
            return worksheetList;
        }

        /// <summary>
        /// 获取列信息到SheetInfo
        /// </summary>
        /// <param name="fileImportInfo">Excel导入信息</param>
        /// <returns></returns>
        public static ExcelFileInfo GetColumnInfoFromWorkSheet(ExcelFileImportInfo fileImportInfo)
        {
            try
            {
                //文件信息
                ExcelFileInfo excelFileInfo = new ExcelFileInfo();
                excelFileInfo.filePath = fileImportInfo.filePath;

                string fileName = fileImportInfo.filePath;
                List<Worksheet> worksheetList = GetWorkSheetList(fileName);
                foreach (Worksheet ws in worksheetList)
                {
                    #region Cells
                    // Only a header is read here: endRow is where the search for the header row
                    // starts, and columns beginCol to endCol inclusive are examined.
                    int beginRow = fileImportInfo.beginRow;
                    int endRow = fileImportInfo.endRow;
                    int beginCol = fileImportInfo.beginCol;
                    int endCol = fileImportInfo.endCol;

                    //数据源
                    DataTable dt = new DataTable();
                    object cellValue = null;
                    string str = "";
                    bool isMarked = false;//找到起始行

                    SheetInfo sheetInfo = new SheetInfo();

                    for (int col = beginCol; col <= endCol; col++)
                    {
                        cellValue = ws.Cells[endRow, col].Value;

                        // For the first column only, endRow moves up until the cell in beginCol
                        // has a value; that row then serves as the header for every other column,
                        // whose cells may be empty. Example: endRow 10 with values in column
                        // beginCol only down to row 7 puts the header on row 7.
                        if (!isMarked)
                        {
                            while (null == cellValue)
                            {
                                endRow--;
                                cellValue = ws.Cells[endRow, col].Value;
                            }
                        }
                        isMarked = true;

                        cellValue = ws.Cells[endRow, col].Value;

                        // Only text headers become string columns; numbers and empty cells are
                        // skipped, and a repeated header text makes DataTable throw, so the method
                        // logs and returns null.
                        if (null != cellValue && cellValue.GetType() == typeof(string))
                        {
                            str = cellValue.ToString();
                            dt.Columns.Add(str, typeof(string));
                        }

                        //带删除线的列作为合并列
                        if (ws.Cells[endRow, col].GetStyle().Font.IsStrikeout)
                        {
                            // A header drawn with strikethrough marks its sheet column index for
                            // vertical merging on export, even when that header is not text.
                            sheetInfo.MergeColumnList.Add(col);
                        }
                    }

                    // A sheet with no text headers adds no SheetInfo.
                    if (dt.Columns.Count == 0)
                    {
                        continue;
                    }
                    #endregion

                    sheetInfo.source = dt;
                    sheetInfo.sheelName = ws.Name;
                    // Data written later with this SheetInfo starts just below the header row; the
                    // DataTable carries columns only, no rows.
                    sheetInfo.beginRow = endRow + 1;
                    excelFileInfo.SheetInfoList.Add(sheetInfo);
                }
                return excelFileInfo;
            }
            catch (Exception ex)
            {
                //写日志
                PopMessage.WriteLog(ex);
                return null;
            }
        }



        /// <summary>
        /// 根据excel签名选择数据映射器
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="nameAndColsDictionary">sheet名前缀与对应的结束列</param>
        /// <returns></returns>
        public static ExcelFileInfo GetDataBySheetNames(string filePath, Dictionary<string, int> nameAndColsDictionary)
        {
            try
            {
                //文件信息
                ExcelFileInfo excelFileInfo = new ExcelFileInfo();
                excelFileInfo.filePath = filePath;

                string fileName = filePath;
                List<Worksheet> worksheetList = GetWorkSheetList(fileName);
                foreach (Worksheet ws in worksheetList)
                {
                    string sheetKey = string.Empty;
                    // Each dictionary key is a sheet-name prefix; when several keys match, the
                    // last one enumerated wins, and its value is the last column index to read.
                    foreach (var key in nameAndColsDictionary.Keys)
                    {
                        if (ws.Name.StartsWith(key))
                        {
                            sheetKey = key;
                        }
                    }
                    //是否有名为key的字符串，如果没有，那么就相当于别的excel那的表，导入为空
                    if (StringExtend.IsBlank(sheetKey))
                    {
                        // Visible sheets matching no prefix are skipped.
                        continue;
                    }

                    //枚举容器，暂时不考虑跨行的情况
                    int beginRow = 0;
                    // Row 0 is the header, data is read through row 65536 at most, and columns run
                    // from 0 to the mapped end column inclusive.
                    int endRow = 65536;
                    int beginCol = 0;
                    int endCol = nameAndColsDictionary[sheetKey];

                    //数据源
                    DataTable dt = new DataTable();
                    object cellValue = null;
                    for (int col = beginCol; col <= endCol; col++)
                    {
                        cellValue = ws.Cells[beginRow, col].Value;
                        // Every column in range gets a DataTable column: text headers keep their
                        // text and other headers are named by their index, so column 3 becomes
                        // "3". Two equal names make DataTable throw, and the method logs and
                        // returns null.
                        if (null != cellValue && cellValue.GetType() == typeof(string))
                        {
                            string str = null != cellValue ? (string)cellValue : "";
                            dt.Columns.Add(str, typeof(string));
                        }
                        else//当表头中的数据不是字符串时
                        {
                            dt.Columns.Add(col.ToString(), typeof(string));
                        }
                    }

                    // The table can only be empty here when the mapped end column is below 0,
                    // since each pass of the loop above adds a column.
                    if (dt.Columns.Count == 0)
                    {
                        continue;
                    }


                    //补充数据源，从dt.Rows[0]开始导入数据
                    endCol = dt.Columns.Count - 1;
                    // Counts consecutive fully empty rows; reading stops once ten in a row have
                    // been seen. Example: data ends on row 20, rows 21 to 30 are empty, and the
                    // loop stops before reading row 31. Fewer than ten empty rows between data
                    // rows are dropped without ending the read.
                    int zeroColCount = 0;
                    for (int row = (beginRow = beginRow + 1); row <= endRow; row++)
                    {
                        if (zeroColCount == 10)
                        {
                            //连续十个空行，结束
                            break;
                        }

                        DataRow dr = dt.NewRow();

                        int tempNum = 0;
                        for (int col = beginCol; col <= endCol; col++)
                        {
                            // Empty cells are stored as "" and counted; other values are stored as
                            // read.
                            cellValue = ws.Cells[row, col].Value;
                            if (null == cellValue)
                            {
                                tempNum++;

                            }
                            dr[col - beginCol] = null != cellValue ? cellValue : "";
                        }
                        //有一行全为空时，跳过该行.
                        if (tempNum != endCol + 1)
                        {
                            // A row is kept when at least one of its columns had a value; tempNum
                            // reaches the column count only when all were empty.
                            dt.Rows.Add(dr);
                            zeroColCount = 0;
                        }
                        else
                        {
                            zeroColCount++;
                        }
                    }

                    SheetInfo sheetInfo = new SheetInfo();
                    sheetInfo.source = dt;
                    // The SheetInfo carries the matched prefix rather than the full sheet name, so
                    // two sheets matching the same prefix give two entries with the same name.
                    sheetInfo.sheelName = sheetKey;
                    excelFileInfo.SheetInfoList.Add(sheetInfo);
                }
                return excelFileInfo;
            }
            catch (Exception ex)
            {
                //写日志
                PopMessage.WriteLog(ex);
                return null;
            }
        }
        /// <summary>
        /// ExcelFileInfo对象转换为DataTable
        /// </summary>
        /// <param name="fileImportInfo">Excel文件对象</param>
        /// <returns></returns>
        public static ExcelFileInfo GetDataFromWorkSheet(ExcelFileImportInfo fileImportInfo)
        {
            try
            {
                //文件信息
                ExcelFileInfo excelFileInfo = new ExcelFileInfo();
                excelFileInfo.filePath = fileImportInfo.filePath;
                // With AllSheet false only the first visible sheet is tried: the flag is set on
                // the first pass, so even when that sheet yields no header and is skipped, the
                // next pass breaks.
                bool isFinishOneSheet = false;

                string fileName = fileImportInfo.filePath;
                List<Worksheet> worksheetList = GetWorkSheetList(fileName);
                foreach (Worksheet ws in worksheetList)
                {
                    if (!fileImportInfo.AllSheet)
                    {
                        //非所有的sheet页处理，处理一页后直接退出
                        if (isFinishOneSheet)
                        {
                            break;
                        }
                        else
                        {
                            isFinishOneSheet = true;
                        }
                    }

                    #region Cells
                    int beginRow = fileImportInfo.beginRow;
                    int endRow = fileImportInfo.endRow;
                    int beginCol = fileImportInfo.beginCol;
                    int endCol = fileImportInfo.endCol;
                    int endHeadRow = fileImportInfo.endHeadRow;

                    //数据源
                    DataTable dt = new DataTable();

                    List<int> columnList = new List<int>();
                    List<string> colNameList = new List<string>();

                    object cellValue = null;

                    // RemoveFormat picks the header by content: each row from beginRow to
                    // endHeadRow is tested, and the first whose normalised text headers include
                    // every name in TemplateTableNameList becomes the header.
                    if (fileImportInfo.RemoveFormat)
                    {
                        //找到表头,并给列信息和数据信息赋值
                        for (int row = beginRow; row <= endHeadRow; row++)
                        {
                            colNameList.Clear();
                            columnList.Clear();
                            for (int col = beginCol; col <= endCol; col++)
                            {
                                cellValue = ws.Cells[row, col].Value;

                                if (null != cellValue && cellValue.GetType() == typeof(string))
                                {
                                    // Headers are trimmed, stripped of spaces and line feeds, and
                                    // full-width parentheses become ASCII ones, so "Unit
                                    // Price（kg）" becomes "UnitPrice(kg)". Template names must be
                                    // given in this form to match.
                                    string colName = cellValue.ToString().Trim().Replace(" ", "").Replace("（", "(")
                                        .Replace("）", ")").Replace("\n", "");
                                    // A name that repeats after normalising keeps only its first
                                    // column, so the DataTable never receives a duplicate column
                                    // on this path.
                                    if (!colNameList.Contains(colName))
                                    {
                                        colNameList.Add(colName);
                                        columnList.Add(col);
                                    }
                                }
                            }

                            // Extra columns not in the template are kept; a row missing any
                            // template name is rejected, and if no row passes, the sheet has no
                            // columns and is skipped. An empty template list accepts the first row
                            // scanned.
                            bool rowok = true;
                            //当这一行中出现的列信息，当和模板列信息匹配时，才进行后续的操作。
                            foreach (string str in fileImportInfo.TemplateTableNameList)
                            {
                                if (!colNameList.Contains(str))
                                {
                                    rowok = false;
                                    break;
                                }
                            }

                            if (rowok)
                            {
                                foreach (string str in colNameList)
                                {
                                    dt.Columns.Add(str, typeof(string));
                                }
                                // Data then starts on the row after the matched header.
                                beginRow = row;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Without RemoveFormat the header is row beginRow as it stands; text cells
                        // become columns by their raw text, and a repeated text makes DataTable
                        // throw, ending in null.
                        for (int col = beginCol; col <= endCol; col++)
                        {
                            cellValue = ws.Cells[beginRow, col].Value;
                            if (null != cellValue && cellValue.GetType() == typeof(string))
                            {
                                string str = cellValue.ToString();
                                columnList.Add(col);
                                dt.Columns.Add(str, typeof(string));
                            }
                        }
                    }

                    if (dt.Columns.Count == 0)
                    {
                        continue;
                    }


                    //补充数据源，从dt.Rows[0]开始导入数据
                    endCol = dt.Columns.Count - 1;
                    // Rows from the one after the header through endRow inclusive are copied,
                    // taking only the header's columns in order; columnList maps each DataTable
                    // column to its sheet column.
                    for (int row = (beginRow = beginRow + 1); row <= endRow; row++)
                    {
                        DataRow dr = dt.NewRow();

                        bool isAllNull = true;

                        for (int i = 0; i < columnList.Count; i++)
                        {
                            int col = columnList[i];
                            cellValue = ws.Cells[row, col].Value;
                            // Empty cells become ""; a row is added only if at least one of its
                            // mapped cells had a value.
                            dr[i] = null != cellValue ? cellValue : "";
                            if (null != cellValue)
                            {
                                isAllNull = false;
                            }
                        }

                        if (!isAllNull)
                        {
                            dt.Rows.Add(dr);
                        }
                    }

                    #endregion

                    SheetInfo sheetInfo = new SheetInfo();
                    sheetInfo.source = dt;
                    sheetInfo.sheelName = ws.Name;
                    excelFileInfo.SheetInfoList.Add(sheetInfo);

                    if (!fileImportInfo.AllSheet)
                    {
                        break;
                    }
                }
                return excelFileInfo;
            }
            catch (Exception ex)
            {
                //写日志
                PopMessage.WriteLog(ex);
                return null;
            }
        }

        /// <summary>
        /// ExcelFileInfo对象转换为DataTable
        /// </summary>
        /// <param name="fileImportInfo">Excel文件对象</param>
        /// <returns></returns>
        public static ExcelFileInfo GetDataFromExcel(ExcelFileImportInfo fileImportInfo)
        {
            try
            {
                //文件信息
                ExcelFileInfo excelFileInfo = new ExcelFileInfo();
                excelFileInfo.filePath = fileImportInfo.filePath;
                bool isFinishOneSheet = false;

                string fileName = fileImportInfo.filePath;
                List<Worksheet> worksheetList = GetWorkSheetList(fileName);
                foreach (Worksheet ws in worksheetList)
                {
                    if (!fileImportInfo.AllSheet)
                    {
                        //非所有的sheet页处理，处理一页后直接退出
                        if (isFinishOneSheet)
                        {
                            break;
                        }
                        else
                        {
                            isFinishOneSheet = true;
                        }
                    }

                    #region Cells
                    int beginRow = fileImportInfo.beginRow;
                    int endRow = fileImportInfo.endRow;
                    int beginCol = fileImportInfo.beginCol;
                    int endCol = fileImportInfo.endCol;
                    int endHeadRow = fileImportInfo.endHeadRow;

                    //数据源
                    DataTable dt = new DataTable();

                    List<int> columnList = new List<int>();
                    List<string> colNameList = new List<string>();

                    object cellValue = null;

                    //找到表头（起始列第一个带上边框的行）,并给列信息和数据信息赋值
                    for (int row = beginRow; row < endRow; row++)
                    {
                        // The header is the first row from beginRow up to but not including endRow
                        // whose cell in beginCol has a top border; if none has one, beginRow
                        // itself is used.
                        Aspose.Cells.Style styletemp = ws.Cells[row, beginCol].GetStyle();
                        if (styletemp.Borders[BorderType.TopBorder].LineStyle != CellBorderType.None)
                        {
                            beginRow = row;
                            break;
                        }
                    }
                    for (int col = beginCol; col <= endCol; col++)
                    {
                        cellValue = ws.Cells[beginRow, col].Value;

                        // Only text cells of the header row become columns; a repeated text makes
                        // DataTable throw and the method returns null.
                        if (null != cellValue && cellValue.GetType() == typeof(string))
                        {
                            string str = cellValue.ToString();
                            columnList.Add(col);
                            dt.Columns.Add(str, typeof(string));
                        }
                    }

                    if (dt.Columns.Count == 0)
                    {
                        continue;
                    }


                    //补充数据源，从dt.Rows[0]开始导入数据
                    endCol = dt.Columns.Count - 1;
                    // From here the copy matches GetDataFromWorkSheet: rows after the header
                    // through endRow, only the mapped columns, fully empty rows dropped.
                    for (int row = (beginRow = beginRow + 1); row <= endRow; row++)
                    {
                        DataRow dr = dt.NewRow();

                        bool isAllNull = true;

                        for (int i = 0; i < columnList.Count; i++)
                        {
                            int col = columnList[i];
                            cellValue = ws.Cells[row, col].Value;
                            dr[i] = null != cellValue ? cellValue : "";
                            if (null != cellValue)
                            {
                                isAllNull = false;
                            }
                        }

                        if (!isAllNull)
                        {
                            dt.Rows.Add(dr);
                        }
                    }

                    #endregion

                    SheetInfo sheetInfo = new SheetInfo();
                    sheetInfo.source = dt;
                    sheetInfo.sheelName = ws.Name;
                    excelFileInfo.SheetInfoList.Add(sheetInfo);

                    if (!fileImportInfo.AllSheet)
                    {
                        break;
                    }
                }

                return excelFileInfo;
            }
            catch (Exception ex)
            {
                //写日志
                PopMessage.WriteLog(ex);
                return null;
            }
        }

        #region save to excel

        /// <summary>
        /// 保存excel
        /// </summary>
        /// <param name="wb"></param>
        /// <param name="strfileName"></param>
        /// <returns></returns>
        public static bool SaveExcel(Workbook wb, string strfileName)
        {
            try
            {
                // Aspose chooses the output format from the file name's extension; any failure
                // returns false without logging.
                wb.Save(strfileName);
                return true;
            }
            catch
            {
                return false;
            }
        }



        /// <summary>
		/// 保存数据表到excel文件里面
		/// </summary>
		/// <param name="wb">excel工作簿</param>
		/// <param name="sheetInfo">sheet页信息</param>
		/// <param name="freezePanesInfo">冻结窗格信息</param>
		/// <returns>是否成功存储</returns>
        private static bool SaveDataTableToExcel(Workbook wb, SheetInfo sheetInfo, FreezePanesInfo freezePanesInfo)
        {
            try
            {
                int beginRow = sheetInfo.beginRow;
                int beginCol = sheetInfo.beginCol;
                string strSheetName = sheetInfo.sheelName;
                bool isSetStyle = sheetInfo.setStyle;
                string strTitle = sheetInfo.title;
                DataTable dt = sheetInfo.source;

                Worksheet sheet = null;
                //获取对应sheet名称的sheet
                if (null != wb.Worksheets[strSheetName])
                {
                    // An existing sheet of that name is written over in place, keeping cells
                    // outside the written block; otherwise a new sheet is appended.
                    sheet = wb.Worksheets[strSheetName];
                }
                else
                {
                    sheet = wb.Worksheets.Add(strSheetName);
                }

                //获取dt列数
                int colsCount = dt.Columns.Count;
                // A non-null title is put into each cell of row 0 for the table's column count,
                // starting at column A whatever beginCol is; when beginRow is 0 the first data row
                // overwrites it.
                if (null != strTitle)
                {
                    for (int i = 0; i < colsCount; i++)
                    {
                        sheet.Cells[0, i].PutValue(strTitle);
                    }
                }

                if (null != dt && dt.Rows.Count > 0)
                {
                    // One style object is created per call and set on every written cell when
                    // setStyle is on, replacing those cells' existing formatting.
                    Style st = GetCellBorderStyle(wb);
                    int rowsCount = dt.Rows.Count;

                    for (int i = 0; i < rowsCount; i++)
                    {
                        for (int j = 0; j < colsCount; j++)
                        {
                            string value = dt.Rows[i][j].ToString();
                            if (value == "")
                            {
                                sheet.Cells[i + beginRow, j + beginCol].PutValue(string.Empty);
                            }
                            else if (dt.Columns[j].DataType == typeof(string))
                            {
                                sheet.Cells[i + beginRow, j + beginCol].PutValue(value);
                            }
                            else
                            {
                                sheet.Cells[i + beginRow, j + beginCol].PutValue(StringExtend.ToDouble(value));
                            }
                            if (isSetStyle)
                            {
                                sheet.Cells[i + beginRow, j + beginCol].SetStyle(st);
                            }
                        }
                    }
                }

                // The freeze is applied even when the table has no rows.
                sheet.FreezePanes(freezePanesInfo.beginRow, freezePanesInfo.beginCol, freezePanesInfo.rows, freezePanesInfo.cols);
                return true;
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
                return false;
            }
        }

        /// <summary>
        /// 保存数据表到excel文件里面，此方法对应 class SheetInfo
        /// </summary>
        /// <param name="wb">excel工作簿</param>
        /// <param name="sheetInfo">sheet页信息</param>
        /// <returns>是否成功存储</returns>
        private static bool SaveDataTableToExcel(Workbook wb, SheetInfo sheetInfo)
        {
            try
            {
                int beginRow = sheetInfo.beginRow;
                int beginCol = sheetInfo.beginCol;
                string strSheetName = sheetInfo.sheelName;
                bool isSetStyle = sheetInfo.setStyle;
                string strTitle = sheetInfo.title;
                DataTable dt = sheetInfo.source;

                Worksheet sheet = null;
                //获取对应sheet名称的sheet
                if (null != wb.Worksheets[strSheetName])
                {
                    sheet = wb.Worksheets[strSheetName];
                }
                else
                {
                    sheet = wb.Worksheets.Add(strSheetName);
                }
                
                //获取dt列数
                int colsCount = dt.Columns.Count;
                if (null != strTitle)
                {
                    for (int i = 0; i < colsCount; i++)
                    {
                        sheet.Cells[0, i].PutValue(strTitle);
                    }
                }

                if (null != dt && dt.Rows.Count > 0)
                {

                    Style st = null;

                    int rowsCount = dt.Rows.Count;

                    for (int i = 0; i < rowsCount; i++)
                    {
                        for (int j = 0; j < colsCount; j++)
                        {
                            string value = dt.Rows[i][j].ToString();
                            if (value == "")
                            {
                                sheet.Cells[i + beginRow, j + beginCol].PutValue(string.Empty);
                            }
                            else if (dt.Columns[j].DataType == typeof(string))
                            {
                                sheet.Cells[i + beginRow, j + beginCol].PutValue(value);
                            }
                            else
                            {
                                sheet.Cells[i + beginRow, j + beginCol].PutValue(StringExtend.ToDouble(value));
                            }

                            if (isSetStyle)
                            {
                                //取单元格自身样式的副本后再设置边框
                                st = sheet.Cells[i + beginRow, j + beginCol].GetStyle();
                                // Borders are added on top of each cell's own style, so number
                                // formats and fonts already in a template survive, unlike the
                                // writers that set one shared style.
                                SetCellBorderStyle(st);
                                sheet.Cells[i + beginRow, j + beginCol].SetStyle(st);

                            }
                        }
                    }

                }
                // Merging covers data rows from beginRow up to beginRow plus the row count, end
                // excluded, in the columns listed in MergeColumnList; a failed merge is only
                // logged and the sheet still counts as written.
                if (!MergeRows(sheet, sheetInfo.beginRow, sheetInfo.beginRow + dt.Rows.Count, sheetInfo.MergeColumnList))
                {
                    PopMessage.WriteLog("合并列失败：Excel页[" + sheetInfo.sheelName + "]");
                }
                if (sheetInfo.AutoFitColumn)
                {
                    // AutoFit runs on sheet columns 0 to the column count minus 1, counted from A
                    // rather than from beginCol.
                    for (int j = 0; j < colsCount; j++)
                    {
                        sheet.AutoFitColumn(j);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
                return false;
            }
        }
        /// <summary>
        /// 指定列行合并
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="beginRow"></param>
        /// <param name="endRow"></param>
        /// <param name="mergeColumns"></param>
        /// <returns></returns>
        private static bool MergeRows(Worksheet ws, int beginRow, int endRow, List<int> mergeColumns)
        {
            try
            {
                // No columns to merge counts as success.
                if (mergeColumns == null || mergeColumns.Count == 0)
                {
                    return true;
                }
                //行合并属性
                ExcelUtil.MergeInfo mi = new ExcelUtil.MergeInfo();
                // mi holds the current run of equal values as first and last row; it is reused
                // across columns and reset at the first row of each column because val restarts as
                // an empty string.
                foreach (int columnIndex in mergeColumns)
                {
                    string val = "";
                    //合并行处理
                    for (int cellRow = beginRow; cellRow < endRow; cellRow++)
                    {
                        // Cell values are compared as text; a cell with no value makes ToString
                        // throw, so the method returns false and merges already made stay. Example
                        // for rows 5 to 10 holding A, A, B, B, B, C: rows 5 to 6 and 7 to 9 are
                        // merged and row 10 stays single.
                        string valNow = ws.Cells[cellRow, columnIndex].Value.ToString();
                        // An empty text acts as no run yet: the row after a blank cell starts a
                        // fresh run, so blank cells are never merged.
                        if (val == "")
                        {
                            mi.beginRow = cellRow;
                            mi.endRow = cellRow;
                            val = valNow;
                        }
                        else if (valNow != val)
                        {
                            // A run is merged only when it spans at least two rows.
                            if (mi.beginRow < mi.endRow)
                            {
                                // Merge takes first row, column, row count and one column; the
                                // merged cell is then centred vertically.
                                ws.Cells.Merge(mi.beginRow, columnIndex, mi.endRow - mi.beginRow + 1, 1);
                                //设置垂直居中
                                Style style = ws.Cells[mi.beginRow, columnIndex].GetStyle();
                                style.VerticalAlignment = TextAlignmentType.Center;
                                ws.Cells[mi.beginRow, columnIndex].SetStyle(style);
                            }
                            mi.beginRow = cellRow;
                            mi.endRow = cellRow;
                            val = valNow;
                        }
                        else
                        {
                            mi.endRow = cellRow;
                        }
                    }
                    // The last run of the column is closed after the loop, since no differing
                    // value follows it.
                    if (mi.beginRow < mi.endRow)
                    {
                        ws.Cells.Merge(mi.beginRow, columnIndex, mi.endRow - mi.beginRow + 1, 1);
                        //设置垂直居中
                        Style style = ws.Cells[mi.beginRow, columnIndex].GetStyle();
                        style.VerticalAlignment = TextAlignmentType.Center;
                        ws.Cells[mi.beginRow, columnIndex].SetStyle(style);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
		/// 保存数据表到excel文件里面
		/// </summary>
		/// <param name="wb">excel工作簿</param>
		/// <param name="dt">数据表</param>
		/// <param name="dicInfo">excel文档信息相关信息</param>		
		/// <returns>是否成功存储</returns>
        private static bool SaveDataTableToExcel(Workbook wb, DataTable dt, DictionaryExtend<string, string> dicInfo)
        {
            try
            {
                //数据块左顶点
                int beginRow = int.Parse(dicInfo[BEGIN_ROW_KEY]);
                // BEGIN_ROW and BEGIN_COL must be whole numbers giving the zero-based top-left of
                // the data block; a parse failure is logged and gives false.
                int beginCol = int.Parse(dicInfo[BEGIN_COL_KEY]);

                #region 属性: 表名,样式,sheet拷贝
                string strSheetName = dicInfo[SHEET_NAME_KEY];
                // SET_STYLE must read true or false, in any letter case, for bool.Parse to accept
                // it.
                bool isSetStyle = bool.Parse(dicInfo[SET_STYLE_KEY]);
                string strFilename = dicInfo[DESTINATION_FILE_KEY];
                string strTitle = dicInfo[TITLE_NAME_KEY];
                string copySheet = dicInfo[COPY_SHEET];

                // Renaming is chosen only when RENAME_MARK equals the text "是"; ABORT_ZERO and
                // DROP_OTHER_SHEET fall back to false when null.
                bool renameMark = (dicInfo[RENAME_MARK] ?? "").Equals("是");
                bool abortZero = bool.Parse(dicInfo[ABORT_ZERO] ?? "false");

                bool dropOtherSheet = bool.Parse(dicInfo[DROP_OTHER_SHEET] ?? "false");
                #endregion

                #region 确定工作簿和对应的Cells集合
                Worksheet sheet = null;

                //判断是否从别的工作簿里拷贝已有的工作表
                bool isEmptySheet = false;
                // When COPY_SHEET names an existing sheet: with renaming, that sheet itself
                // becomes the target, so it is no longer available under its old name for later
                // entries; without renaming, it is hidden and its contents copied into a new sheet
                // named SHEET_NAME.
                if (StringExtend.IsNotBlank(copySheet) && null != wb.Worksheets[copySheet])
                {
                    if (renameMark)
                    {
                        sheet = wb.Worksheets[copySheet];
                        sheet.Name = strSheetName;
                        sheet.IsVisible = true;
                    }
                    else
                    {
                        //文件的sheet表中有strSheetName这个名称的工作表那么返回true
                        if (null != wb.Worksheets[strSheetName])
                        {
                            // If the target name already exists, the method reports success
                            // without writing, so a repeated call for the same sheet leaves its
                            // data unchanged.
                            return true;
                        }
                        Worksheet tempSheet = wb.Worksheets[copySheet];
                        tempSheet.IsVisible = false;
                        sheet = wb.Worksheets.Add(strSheetName);
                        sheet.Copy(tempSheet);
                        sheet.IsVisible = true;
                    }

                }

                //获取对应sheet名称的sheet
                if (null != wb.Worksheets[strSheetName])
                {
                    // Reached after either copy branch, or when the workbook or template already
                    // has a sheet of this name.
                    sheet = wb.Worksheets[strSheetName];
                }
                else
                {
                    // A sheet created from nothing becomes the active sheet, and a sheet with code
                    // name Sheet1 is removed; isEmptySheet later triggers column auto-fit.
                    sheet = wb.Worksheets.Add(strSheetName);
                    sheet.IsVisible = true;
                    wb.Worksheets.ActiveSheetIndex = sheet.Index;
                    Worksheet firstSheet = wb.Worksheets.GetSheetByCodeName("Sheet1");
                    if (null != firstSheet)
                    {
                        wb.Worksheets.RemoveAt("Sheet1");
                    }

                    isEmptySheet = true;
                }
                #endregion

                //获取dt列数
                int colsCount = dt.Columns.Count;

                #region 获取表的标题,并给标题设置格式
                if (null != strTitle)
                {
                    // A title containing "|" after its first character is split into one header
                    // per column, so "Name|Qty|Price" fills A1, B1 and C1 with the bordered,
                    // centred title style, and pieces beyond the column count are dropped. Any
                    // other title is repeated unstyled in each header cell.
                    if (strTitle.IndexOf("|") > 0)
                    {
                        //多个标题
                        string[] strTitleArray = strTitle.Split('|');

                        Style st = GetTitleBorderStyle(wb);

                        for (int i = 0; i < colsCount && i < strTitleArray.Length; i++)
                        {
                            sheet.Cells[0, i].PutValue(strTitleArray[i]);

                            sheet.Cells[0, i].SetStyle(st);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < colsCount; i++)
                        {
                            sheet.Cells[0, i].PutValue(strTitle);
                        }
                    }
                }

                #endregion

                #region 获取数据表
                if (null != dt && dt.Rows.Count > 0)
                {

                    // One bordered style is shared by all written cells and replaces their
                    // formatting when SET_STYLE is true.
                    Style st = GetCellBorderStyle(wb);

                    int rowsCount = dt.Rows.Count;

                    for (int i = 0; i < rowsCount; i++)
                    {
                        for (int j = 0; j < colsCount; j++)
                        {
                            string value = dt.Rows[i][j].ToString();
                            if (value == "")
                            {
                                sheet.Cells[i + beginRow, j + beginCol].PutValue(string.Empty);
                            }
                            else if (dt.Columns[j].DataType == typeof(bool))
                            {
                                // Bool columns go in as booleans through StringExtend.ToBool,
                                // string columns as text and all other types as numbers.
                                sheet.Cells[i + beginRow, j + beginCol].PutValue(StringExtend.ToBool(value));
                            }
                            else if (dt.Columns[j].DataType == typeof(string))
                            {
                                sheet.Cells[i + beginRow, j + beginCol].PutValue(value);
                            }
                            else
                            {
                                sheet.Cells[i + beginRow, j + beginCol].PutValue(StringExtend.ToDouble(value));
                                // With ABORT_ZERO the number just written is replaced by an empty
                                // cell when it converts to 0.
                                if (abortZero)
                                {
                                    if (StringExtend.ToDouble(value) == 0)
                                    {
                                        sheet.Cells[i + beginRow, j + beginCol].PutValue(string.Empty);
                                    }
                                }
                            }
                            if (isSetStyle)
                            {
                                sheet.Cells[i + beginRow, j + beginCol].SetStyle(st);
                            }
                        }
                    }

                    // Only a newly created sheet gets auto-fitted columns, so widths from a
                    // template or copied sheet are kept.
                    if (isEmptySheet)
                    {
                        for (int j = 0; j < colsCount; j++)
                        {
                            sheet.AutoFitColumn(j);
                        }
                    }

                    if (StringExtend.IsNotBlank(dicInfo[MERGE_ROWS]))
                    {
                        // The MERGE_ROWS entry lists zero-based column indexes separated by "-",
                        // so "0-2-" gives columns 0 and 2; blank pieces are skipped.
                        string[] mergeInfo = dicInfo[MERGE_ROWS].Split('-');
                        List<int> mergeColumns = new List<int>();
                        for (int i = 0; i < mergeInfo.Length; i++)
                        {
                            if (StringExtend.IsBlank(mergeInfo[i]))
                            {
                                continue;
                            }
                            mergeColumns.Add(StringExtend.ToInt(mergeInfo[i]));
                        }
                        // Merged rows run from BEGIN_ROW over the data rows, end excluded; the
                        // merge result is not checked, and rows are then auto-fitted to their
                        // content.
                        MergeRows(sheet, StringExtend.ToInt(dicInfo[BEGIN_ROW_KEY]), StringExtend.ToInt(dicInfo[BEGIN_ROW_KEY]) + rowsCount, mergeColumns);
                        sheet.AutoFitRows();
                    }
                }
                #endregion

                //是否删除其余工作表
                if (dropOtherSheet)
                {
                    // Walks backwards so removing a sheet does not shift indexes still to be
                    // visited; every sheet not named SHEET_NAME is dropped, hidden template sheets
                    // included.
                    for (int i = wb.Worksheets.Count - 1; i >= 0; i--)
                    {
                        if (wb.Worksheets[i].Name != strSheetName)
                        {
                            wb.Worksheets.RemoveAt(i);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// 获得一个excel文件里 指定块的表格 放入DataTable
        /// </summary>
        /// <param name="dicInfo"></param>
        /// <returns></returns>
        public static DataTable GetDataTableFromExcel(DictionaryExtend<string, string> dicInfo)
        {
            try
            {
                DataTable dt = new DataTable();

                string strFileName = dicInfo[SOURCE_FILE_KEY];

                //打开excel文件
                Workbook wb = OpenExcel(strFileName);
                // OpenExcel never returns null, so a missing file gives an empty workbook and ends
                // at the sheet lookup below instead.
                if (null == wb) return null;

                //数据块上下左右顶点
                int beginRow = int.Parse(dicInfo[BEGIN_ROW_KEY]);
                // All four bounds are zero-based and inclusive. Example: BEGIN_ROW 2 and END_ROW
                // 10 give a header from row 2 and eight data rows from rows 3 to 10.
                int endRow = int.Parse(dicInfo[END_ROW_KEY]);
                int beginCol = int.Parse(dicInfo[BEGIN_COL_KEY]);
                int endCol = int.Parse(dicInfo[END_COL_KEY]);

                //数据表名
                string strSheetName = dicInfo[SHEET_NAME_KEY];

                //获取对应sheet名称的sheet
                Worksheet sheet = wb.Worksheets[strSheetName];
                // A missing sheet name returns null without logging.
                if (null == sheet) return null;

                //excel单元格内容
                object obj = null;
                //结束列为-1时，读取到最大列
                if (endCol == -1)
                {
                    endCol = sheet.Cells.MaxColumn;
                }
                //把起始行的内容作为列信息并形成dataTable的列
                for (int col = beginCol; col <= endCol; col++)
                {
                    obj = sheet.Cells[beginRow, col].Value;
                    // Header cells are converted to text. Blank headers give columns with an
                    // empty name.
                    string str = null != obj ? obj.ToString() : "";
                    dt.Columns.Add(str, typeof(string));
                }

                // Every row in range is added, empty ones included, with empty cells stored as "".
                for (int row = (beginRow = beginRow + 1); row <= endRow; row++)
                {
                    DataRow dr = dt.NewRow();

                    for (int col = beginCol; col <= endCol; col++)
                    {
                        obj = sheet.Cells[row, col].Value;
                        dr[col - beginCol] = null != obj ? obj : "";
                    }

                    dt.Rows.Add(dr);
                }

                return dt;
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
                //写日志
                return null;
            }
        }


        #region common
        /// <summary>
        /// 标题样式
        /// </summary>
        /// <param name="wb"></param>
        /// <returns></returns>
        private static Style GetTitleBorderStyle(Workbook wb)
        {
            // Adds a new style to the workbook's style collection and returns it: thin borders on
            // four sides, no diagonals, centred, shrink to fit and wrapped. Callers set the one
            // returned object on many cells.
            Style st = wb.Styles[wb.Styles.Add()];
            st.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
            st.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
            st.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
            st.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
            st.Borders[BorderType.DiagonalDown].LineStyle = CellBorderType.None;//没有斜线
            st.Borders[BorderType.DiagonalUp].LineStyle = CellBorderType.None;
            st.HorizontalAlignment = TextAlignmentType.Center;
            st.ShrinkToFit = true;
            st.IsTextWrapped = true;
            return st;
        }

        /// <summary>
        /// 单元格样式
        /// </summary>
        /// <param name="wb"></param>
        /// <returns></returns>
        private static Style GetCellBorderStyle(Workbook wb)
        {
            // Same borders, shrinking and wrapping as the title style, but keeps the default
            // horizontal alignment.
            Style st = wb.Styles[wb.Styles.Add()];
            st.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
            st.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
            st.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
            st.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
            st.Borders[BorderType.DiagonalDown].LineStyle = CellBorderType.None;//没有斜线
            st.Borders[BorderType.DiagonalUp].LineStyle = CellBorderType.None;
            st.ShrinkToFit = true;
            st.IsTextWrapped = true;
            return st;
        }

        /// <summary>
        /// 设置单元格的 style
        /// </summary>
        /// <param name="style"></param>
        private static void SetCellBorderStyle(Style style)
        {
            // Changes the given style object in place and creates nothing; the caller still has to
            // set it on the cell.
            style.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
            style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
            style.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
            style.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
            style.Borders[BorderType.DiagonalDown].LineStyle = CellBorderType.None;//没有斜线
            style.Borders[BorderType.DiagonalUp].LineStyle = CellBorderType.None;
            style.ShrinkToFit = true;
            style.IsTextWrapped = true;
        }

        /// <summary>
		/// 行合并属性
		/// </summary>
		public class MergeInfo
		{
			/// <summary>
			/// First and last row of the run of equal values that MergeRows is tracking.
			/// </summary>
			public int beginRow;
			public int endRow;
		}
        #endregion

        #region 根据ColumnName筛选DataTable
        /// <summary>
        /// 根据Column排序DataTable
        /// </summary>
        /// <param name="dtOld"></param>
        /// <param name="sortFieldNameArr"></param>
        /// <returns></returns>
        public static DataTable PickColumnByOrder(DataTable dtOld, string[] sortFieldNameArr)
        {
            // Builds a new table whose columns follow sortFieldNameArr; the source table is not
            // changed.
            DataTable newDataTable = new DataTable();
            newDataTable.TableName = dtOld.TableName;

            for (int i = 0; i < sortFieldNameArr.Length; i++)
            {
                string filterName = sortFieldNameArr[i];
                // Blank or unknown names add an empty placeholder column, which DataTable names
                // automatically (Column1, Column2 and so on), keeping positions aligned with the
                // array.
                if (StringExtend.IsBlank(filterName) || !dtOld.Columns.Contains(filterName))
                {
                    newDataTable.Columns.Add();
                }
                else
                {
                    // A name repeated in the array makes Columns.Add throw, and this method does
                    // not catch it.
                    DataColumn dc = newDataTable.Columns.Add(filterName, dtOld.Columns[filterName].DataType);
                    dc.Caption = dtOld.Columns[filterName].Caption;

                    //如果长度不一样则新建新行
                    if (newDataTable.Rows.Count != dtOld.Rows.Count)
                    {
                        // Rows are created once, at the first real column, to match dtOld's row
                        // count; later columns find the counts equal. If no name matches, the
                        // result has columns but no rows.
                        for (int j = 0; j < dtOld.Rows.Count; j++)
                        {
                            newDataTable.Rows.Add(newDataTable.NewRow());
                        }

                    }
                    for (int j = 0; j < dtOld.Rows.Count; j++)
                    {
                        // Values are copied by column name and row index, so row order is kept.
                        // Example: ["B", "", "A"] over a table with A and B gives B, a
                        // placeholder, then A.
                        newDataTable.Rows[j][filterName] = dtOld.Rows[j][filterName];
                    }
                }
            }

            return newDataTable;
        }
        #endregion
    }
}
