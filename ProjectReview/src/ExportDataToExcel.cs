/*
 * Builds the review spreadsheet. InitHeadTable produces an empty DataTable: its columns come from
 * an existing workbook's header, or from a built-in default set if the workbook has no sheet.
 * FillDataTable then adds one summary row for each enabled ColumnInfo and after them the whole
 * catalog tree, and SaveAsExcel writes the result. The shared columnDataRoot holds the summary row
 * definitions. Open loads it and Save stores it, both through the same file in the application
 * folder, so Open must run before FillDataTable for any summary rows to appear.
 */
namespace ProjectReview
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;
    using System.IO;
    using Base.BaseSetting;
    using Base.BaseData;
    using Data.DataAccess;

    public class ExportDataToExcel
    {
        /// <summary>
        /// Its direct children are the summary row definitions read by FillDataTable and written by
        /// Save.
        /// </summary>
        static public ColumnInfo columnDataRoot = new ColumnInfo();
        static private List<string> m_uncalculateList = null;

        /// <summary>
        /// Built on first use. Columns with these names are created as text and every other column
        /// as decimal.
        /// </summary>
        static public List<string> UnCaculateList
        {
            get
            {
                if (null == m_uncalculateList)
                {
                    m_uncalculateList = new List<string>();
                    m_uncalculateList.Add("序号");
                    m_uncalculateList.Add("项目名称");
                    m_uncalculateList.Add("子项");
                    m_uncalculateList.Add("建设性质");
                    m_uncalculateList.Add("备注");
                }
                return m_uncalculateList;
            }
        }

        /// <summary>
        /// Walks the tree depth-first, adding a row for a node before the rows of its children.
        /// When a project node is unchecked, hidden or open in another window, that node and its
        /// whole subtree are left out. Catalog nodes are always added.
        /// </summary>
        static public void InsertTableData(DataTable dataTable, BaseRowData rowData)
        {
            if (rowData.TypeId == RowDataType.PROJECT)
            {
                ProjectRowData proData = rowData as ProjectRowData;
                if (null != proData && (!proData.IsCheck || !proData.Visible))
                {
                    return;
                }
                if (proData.FileOpen)
                {
                    // Returning here drops the subtree, so the summary goes on without this
                    // project, and the user sees a message for each open file.
                    PopMessage.PopupMessage("工程文件:" + proData.CatalogName + "已经打开，不能进行汇总统计！");
                    return;
                }
            }
            InsertData(dataTable, rowData);
            foreach (BaseRowData itemData in rowData.Children)
            {
                InsertTableData(dataTable, itemData);
            }
        }

        /// <summary>
        /// Adds exactly one row at the end of the table. FillDataTable depends on this when it
        /// reads the last row back.
        /// </summary>
        static private void InsertData(DataTable dataTable, BaseRowData rowData)
        {
            DataRow newRow = dataTable.NewRow();
            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                // The default stays 0 when GetProjectParaValue supplies nothing for this column
                // name.
                object item = 0;
                string strName = dataTable.Columns[i].ColumnName;
                rowData.GetProjectParaValue(strName, ref item);
                // A zero in a decimal column is not written, so the cell stays DBNull and shows up
                // blank in the sheet. For example, a project with no 容量 gets an empty cell rather
                // than 0.
                if (dataTable.Columns[i].DataType == typeof(decimal) && Convert.ToDecimal(item) == 0)
                {
                    continue;
                }
                newRow[strName] = item;
            }
            dataTable.Rows.Add(newRow);
        }

        /// <summary>
        /// Returns null if the file is missing or cannot be read. Otherwise it returns file info
        /// whose first sheet has an empty table ready for FillDataTable.
        /// </summary>
        static public ExcelFileInfo InitHeadTable(string excelPath, CatalogReview catalog)
        {
            if (!File.Exists(excelPath)) return null;
            ExcelFileImportInfo excelHeadInfo = new ExcelFileImportInfo();
            // Only the header area, bounded by endRow 10, is read to get the column layout.
            excelHeadInfo.endRow = 10;
            excelHeadInfo.filePath = excelPath;
            ExcelFileInfo excelInfo = ExcelUtil.GetColumnInfoFromWorkSheet(excelHeadInfo);
            if (null == excelInfo)
            {
                return excelInfo;
            }

            if (excelInfo.SheetInfoList.Count != 0)
            {
                DataTable dataT = excelInfo.SheetInfoList[0].source;
                // Any data rows read with the header are dropped, and only the column names are
                // used.
                dataT.Rows.Clear();
                DataTable newTable = new DataTable();
                // The table is rebuilt so that the types follow UnCaculateList rather than what
                // the reader inferred. InsertData's zero check only works on columns typed
                // decimal.
                foreach (DataColumn column in dataT.Columns)
                {
                    if (UnCaculateList.Contains(column.ColumnName))
                    {
                        newTable.Columns.Add(column.ColumnName, typeof(string));
                    }
                    else
                    {
                        newTable.Columns.Add(column.ColumnName, typeof(decimal));
                    }
                }
                excelInfo.SheetInfoList[0].source = newTable;
                
                //是否合并
                foreach (BaseRowData cat in catalog.GetChildrenEnumerator())
                {
                    // Every child of the catalog gets the same value: true when the first sheet
                    // has at least one merge column.
                    cat.Merge = (excelInfo.SheetInfoList[0].MergeColumnList.Count > 0) ? true : false;
                }
            }
            else
            {
                // No sheet was found, so a default layout is used: four text columns followed by
                // cost columns, all of them decimal.
                DataTable dataT = new DataTable();
                dataT.Columns.Add("序号", typeof(string));
                dataT.Columns.Add("项目名称", typeof(string));
                dataT.Columns.Add("子项", typeof(string));
                dataT.Columns.Add("建设性质", typeof(string));
                dataT.Columns.Add("线路长度", typeof(decimal));
                dataT.Columns.Add("容量", typeof(decimal));
                dataT.Columns.Add("估算动态投资", typeof(decimal));
                dataT.Columns.Add("总投资", typeof(decimal));
                dataT.Columns.Add("单位造价", typeof(decimal));

                dataT.Columns.Add("动态投资", typeof(decimal));
                dataT.Columns.Add("建筑.人工费", typeof(decimal));
                dataT.Columns.Add("建筑.材料费", typeof(decimal));
                dataT.Columns.Add("建筑.施工机械使用费", typeof(decimal));
                dataT.Columns.Add("建筑.临时设施费", typeof(decimal));
                dataT.Columns.Add("建筑.安全文明施工措施费", typeof(decimal));
                dataT.Columns.Add("建筑.施工工具用具使用费", typeof(decimal));
                dataT.Columns.Add("建筑.冬雨季施工增加费", typeof(decimal));
                dataT.Columns.Add("建筑.夜间施工增加费", typeof(decimal));
                dataT.Columns.Add("建筑.特殊地区施工增加费", typeof(decimal));
                dataT.Columns.Add("建筑.社会保障费", typeof(decimal));
                dataT.Columns.Add("建筑.住房公积金", typeof(decimal));
                dataT.Columns.Add("建筑.危险作业意外伤害保险费", typeof(decimal));
                dataT.Columns.Add("建筑.企业管理费", typeof(decimal));
                dataT.Columns.Add("建筑.利润", typeof(decimal));
                dataT.Columns.Add("建筑.税金", typeof(decimal));

                dataT.Columns.Add("安装.人工费", typeof(decimal));
                dataT.Columns.Add("安装.材料费", typeof(decimal));
                dataT.Columns.Add("安装.施工机械使用费", typeof(decimal));
                dataT.Columns.Add("安装.临时设施费", typeof(decimal));
                dataT.Columns.Add("安装.安全文明施工措施费", typeof(decimal));
                dataT.Columns.Add("安装.施工工具用具使用费", typeof(decimal));
                dataT.Columns.Add("安装.冬雨季施工增加费", typeof(decimal));
                dataT.Columns.Add("安装.夜间施工增加费", typeof(decimal));
                dataT.Columns.Add("安装.特殊地区施工增加费", typeof(decimal));
                dataT.Columns.Add("安装.社会保障费", typeof(decimal));
                dataT.Columns.Add("安装.住房公积金", typeof(decimal));
                dataT.Columns.Add("安装.危险作业意外伤害保险费", typeof(decimal));
                dataT.Columns.Add("安装.企业管理费", typeof(decimal));
                dataT.Columns.Add("安装.利润", typeof(decimal));
                dataT.Columns.Add("安装.税金", typeof(decimal));

                dataT.Columns.Add("设备费", typeof(decimal));
                dataT.Columns.Add("设备运杂费", typeof(decimal));
                dataT.Columns.Add("编制年价差", typeof(decimal));
                dataT.Columns.Add("一笔性费用", typeof(decimal));
                dataT.Columns.Add("其他费用.土地征用补偿费", typeof(decimal));
                dataT.Columns.Add("其他费用.余物清理费", typeof(decimal));
                dataT.Columns.Add("其他费用.施工场地租用费", typeof(decimal));
                dataT.Columns.Add("其他费用.线路施工赔偿费", typeof(decimal));
                dataT.Columns.Add("其他费用.项目管理经费", typeof(decimal));
                dataT.Columns.Add("其他费用.招标费", typeof(decimal));
                dataT.Columns.Add("其他费用.工程监理费", typeof(decimal));
                dataT.Columns.Add("其他费用.前期工作费", typeof(decimal));
                dataT.Columns.Add("其他费用.工程勘察费", typeof(decimal));
                dataT.Columns.Add("其他费用.工程设计费", typeof(decimal));
                dataT.Columns.Add("其他费用.施工图预算编制费", typeof(decimal));
                dataT.Columns.Add("其他费用.设计文件评审费", typeof(decimal));
                dataT.Columns.Add("其他费用.项目后评价费", typeof(decimal));
                dataT.Columns.Add("其他费用.技术经济标准编制管理费", typeof(decimal));
                dataT.Columns.Add("其他费用.工程建设监督检测费", typeof(decimal));
                dataT.Columns.Add("其他费用.生产准备费", typeof(decimal));
                dataT.Columns.Add("其他费用.基本预备费", typeof(decimal));
                dataT.Columns.Add("建设期贷款利息", typeof(decimal));

                string sheetName = Path.GetFileNameWithoutExtension(excelPath);
                SheetInfo excelSheet = new SheetInfo();
                excelSheet.source = dataT;
                // The sheet takes its name from the file name without extension. For example, a
                // path ending in 汇总.xlsx gives a sheet named 汇总.
                excelSheet.sheelName = sheetName;
                // Data rows go under a header that starts at row 8 of the sheet.
                excelSheet.beginRow = 8;

                // excelInfo is non-null here and its list was already counted, so adding to it is
                // fine.
                excelInfo.SheetInfoList.Add(excelSheet);
            }

            return excelInfo;
        }

        /// <summary>
        /// Reads data from every sheet of the workbook, with endCol set to 11. Returns null when
        /// ExcelUtil gives nothing back.
        /// </summary>
        static public List<SheetInfo> GetDataTableFromExcel(string excelFilePath)
        {
            ExcelFileImportInfo excelHeadInfo = new ExcelFileImportInfo();
            excelHeadInfo.filePath = excelFilePath;
            excelHeadInfo.endCol = 11;
            ExcelFileInfo excelInfo = ExcelUtil.GetDataFromWorkSheet(excelHeadInfo);
            if (null == excelInfo)
            {
                return null;
            }

            return excelInfo.SheetInfoList;
        }

        /// <summary>
        /// All summary rows come first, in the order of columnDataRoot's children, and the detail
        /// rows of the whole tree follow them. If Open has not loaded any definitions, only the
        /// detail rows are written.
        /// </summary>
        static public void FillDataTable(DataTable dataTable, CatalogReview catalogNode)
        {
            foreach (ColumnInfo info in columnDataRoot.Children)
            {
                // Disabled definitions produce no row, and their CatalogList keeps whatever an
                // earlier run left in it.
                if (!info.IsStatistic)
                    continue;
                CatalogReview tempCatalog = new CatalogReview();
                tempCatalog.Code = info.Code;
                tempCatalog.ExcelCatalogName = info.CatalogName;
                // A temporary catalog with no children of its own collects the values of the
                // catalogs of that name in the tree being exported.
                info.CatalogList = catalogNode.GetChildrenEnumerator().FindAll(p => p.TypeId == RowDataType.CATALOG && p.CatalogName == info.CatalogName).ConvertAll(p => p as CatalogReview);
                // The temporary catalog is filled using the table built so far and the matching
                // catalogs collected above. Then it is written as a normal row.
                tempCatalog.CalculateProject(dataTable);
                tempCatalog.CollectCatalogValueByName(dataTable, info.CatalogList);
                InsertData(dataTable, tempCatalog);
                // InsertData always appends, so the last row is the summary row just added.
                DataRow dataR = dataTable.Rows[dataTable.Rows.Count - 1];
                // Only one label column is blanked: 子项 if it exists, and 建设性质 only when 子项 is
                // absent.
                if (dataTable.Columns.Contains("子项"))
                {
                    dataR["子项"] = "";
                }
                else if (dataTable.Columns.Contains("建设性质"))
                {
                    dataR["建设性质"] = "";
                }
            }
            
            InsertTableData(dataTable, catalogNode);
        }

        /// <summary>
        /// Returns whatever ExcelUtil reports, without checking it here.
        /// </summary>
        static public bool SaveAsExcel(ExcelFileInfo excelInfo, string path)
        {
            bool bRet = ExcelUtil.SaveDataTaleToExcel(excelInfo, path);
            return bRet;
        }

        static public bool Open()
        {
            // Clearing first means that loading again replaces the definitions instead of adding
            // duplicates. It also means that a missing or unreadable file leaves the list empty.
            columnDataRoot.Children.Clear(); 
            string fileName = SystemPath.ApplicationPath + @"\preview.binary";
            if (!File.Exists(fileName))
                return false;
            XmlDocumentExtend xmlDoc = new XmlDocumentExtend();
            if (!xmlDoc.Load(fileName, false))
                return false;
            XmlNodeExtend node = xmlDoc.GetRootNode();
            if (null == node)
                return false;
            // Each child element becomes one top-level definition, in file order. The result of
            // LoadXmlStorage is ignored, so a node that fails to load still adds an entry with
            // default values.
            foreach (XmlNodeExtend item in node.GetChildren())
            {
                ColumnInfo find = new ColumnInfo();
                find.LoadXmlStorage(item);
                columnDataRoot.AddChild(find);
            }
            xmlDoc.Unload();
            return false;
        }

        /// <summary>
        /// Writes one Item element for each top-level definition to the same file that Open reads.
        /// Nested children of a definition are not written.
        /// </summary>
        static public bool Save()
        {
            XmlDocumentExtend xmlDoc = new XmlDocumentExtend();
            // A new document has no root yet, so a Root element is created before items are added.
            XmlNodeExtend root = xmlDoc.GetRootNode();
            if (null == root)
            {
                root = new XmlNodeExtend();
                root.Name = "Root";
                xmlDoc.SetRootNode(root);
            }
            foreach (ColumnInfo rowData in columnDataRoot.Children)
            {
                XmlNodeExtend node = new XmlNodeExtend();
                node.Name = "Item";
                if (rowData.SaveXmlStorage(node))
                {
                    root.AddChild(node);
                }
            }
            // The return value reports whether the write succeeded. The in-memory definitions stay
            // unchanged either way.
            bool bRet = xmlDoc.Save(SystemPath.ApplicationPath + @"\preview.binary", false, false);
            xmlDoc.Unload();
            xmlDoc = null;
            return bRet;
        }
    }
}
