/*
 * Static helpers for project reports. They build a dotted project-type key from a project's soft
 * type, mode, project type and sub-type, using enum-to-string dictionaries that are filled on
 * first use, and check an imported file's key against it. They also pick report template folders
 * and print-state file paths, and turn DataTables and agreement tables into XmlNodeExtend trees
 * with a cached metadata node. Cell text passes through ChangeString4Expot before it is written.
 * Duplicate auto-report leaf titles are renamed with numeric suffixes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Base.BaseData;
using Base.BaseSetting;

using Data.DataAccess;

using Model.ProjectModel;
using static Model.ProjectReportModel.CapitalConstructionAgreementReport.CapitalConstructionAgreementReport;

using Business.StatisticProject;

namespace Model.ProjectReportModel
{
    /// <summary>
    /// Holds only static members. The lookup dictionaries are filled by InitDictionary, which
    /// GetProjectTypeString triggers on its first call, so any other direct read of them before
    /// that sees them empty.
    /// </summary>
    public class ReportCommonFunctions
    {
        #region 变量定义
        //定义软件类别字典
        public static Dictionary<DefineEnum.SoftType, string> SoftTypeDictionary = new Dictionary<DefineEnum.SoftType, string>();

        //定义工程编制模式字典
        public static Dictionary<DefineEnum.ProjectMode, string> ProjectModeDictionary = new Dictionary<DefineEnum.ProjectMode, string>();

        //定义主体工程类别字典
        public static Dictionary<DefineEnum.ProjectType, string> ProjectTypeDictionary = new Dictionary<DefineEnum.ProjectType, string>();

        //定义专业工程类别字典
        public static Dictionary<DefineEnum.SubProjectType, string> SubProjectTypeDictionary = new Dictionary<DefineEnum.SubProjectType, string>();

        //工程类型对应的中文
        public static Dictionary<string, string> ProjectTypeChineseDictionary = new Dictionary<string, string>();


        //表明字典表是否初始化过，用于避免多次初始化
        public static bool isDictionaryInit = false;

        #endregion

        #region 初始化字典的函数

        /// <summary>
        /// Uses Dictionary.Add, so a second run would throw on the first duplicate key. The
        /// isDictionaryInit guard in GetProjectTypeString stops that. The Chinese dictionary's keys
        /// are the tails of the strings GetProjectTypeString builds, which is how
        /// CheckProjectTypeString can match them with Contains.
        /// </summary>
        private static void InitDictionary()
        {
            //工程类别的字典初始化
            SoftTypeDictionary.Add(DefineEnum.SoftType.PROJECT_EDE, "PROJECT_EDE");

            SoftTypeDictionary.Add(DefineEnum.SoftType.PROJECT_IMPMAIN, "PROJECT_IMPMAIN");

            SoftTypeDictionary.Add(DefineEnum.SoftType.UNKNOW_TYPE, "UNKNOW_TYPE");


            ProjectModeDictionary.Add(DefineEnum.ProjectMode.BILL, "BILL");

            ProjectModeDictionary.Add(DefineEnum.ProjectMode.RATION, "RATION");

            ProjectModeDictionary.Add(DefineEnum.ProjectMode.UNKNOW_TYPE, "UNKNOW_TYPE");


            ProjectTypeDictionary.Add(DefineEnum.ProjectType.IMP, "IMP");

            ProjectTypeDictionary.Add(DefineEnum.ProjectType.MAIN, "MAIN");

            ProjectTypeDictionary.Add(DefineEnum.ProjectType.UNKNOW_TYPE, "UNKNOW_TYPE");



            SubProjectTypeDictionary.Add(DefineEnum.SubProjectType.CABLES, "CABLES");

            SubProjectTypeDictionary.Add(DefineEnum.SubProjectType.COMMUNICATION, "COMMUNICATION");
            
            SubProjectTypeDictionary.Add(DefineEnum.SubProjectType.OVERHEADLINES, "OVERHEADLINES");

            SubProjectTypeDictionary.Add(DefineEnum.SubProjectType.SUBSTATION, "SUBSTATION");

            SubProjectTypeDictionary.Add(DefineEnum.SubProjectType.UNKNOW_TYPE, "UNKNOW_TYPE");

            //软件工程类别的中文关系初始化
            ProjectTypeChineseDictionary.Add("PROJECT_EDE.BILL", "清单");

            ProjectTypeChineseDictionary.Add("PROJECT_EDE.RATION", "定额");

            ProjectTypeChineseDictionary.Add("IMP.CABLES", "技改电缆");

            ProjectTypeChineseDictionary.Add("IMP.COMMUNICATION", "技改通信");

            ProjectTypeChineseDictionary.Add("IMP.OVERHEADLINES", "技改架空");

            ProjectTypeChineseDictionary.Add("IMP.SUBSTATION", "技改变电");

            ProjectTypeChineseDictionary.Add("MAIN.CABLES", "检修电缆");

            ProjectTypeChineseDictionary.Add("MAIN.COMMUNICATION", "检修通信");

            ProjectTypeChineseDictionary.Add("MAIN.OVERHEADLINES", "检修架空");

            ProjectTypeChineseDictionary.Add("MAIN.SUBSTATION", "检修变电");

            // Set only after every Add has succeeded, so an exception part way through leaves the
            // flag false.
            isDictionaryInit = true;
        }

        #endregion

        #region 获取工程类型相关的函数

        /// <summary>
        /// Joins the looked-up names with dots. For example, PROJECT_EDE with BILL gives
        /// "PROJECT_EDE.BILL", and PROJECT_IMPMAIN with IMP and CABLES gives
        /// "PROJECT_IMPMAIN.IMP.CABLES". UNKNOW_TYPE gives just "UNKNOW_TYPE", since neither branch
        /// runs.
        /// </summary>
        public static string GetProjectTypeString(ProjectEntity project)
        {
            if (!ReportCommonFunctions.isDictionaryInit)
            {
                ReportCommonFunctions.InitDictionary();
            }

            string projectTypeString = string.Empty;

            // The dictionary indexer throws KeyNotFoundException for any enum value that
            // InitDictionary did not add. The same holds for the three lookups below.
            projectTypeString += ReportCommonFunctions.SoftTypeDictionary[project.BaseInfo.SoftType];

            if (DefineEnum.SoftType.PROJECT_EDE == project.BaseInfo.SoftType)
            {
                projectTypeString += "." + ReportCommonFunctions.ProjectModeDictionary[project.BaseInfo.ProjectMode];
            }
            else if (DefineEnum.SoftType.PROJECT_IMPMAIN == project.BaseInfo.SoftType)
            {
                projectTypeString += "." + ReportCommonFunctions.ProjectTypeDictionary[project.BaseInfo.ProjectPropertyInfo.ProjectType];

                projectTypeString += "." + ReportCommonFunctions.SubProjectTypeDictionary[project.BaseInfo.ProjectPropertyInfo.SubProjectType];
            }

            return projectTypeString;
        }

        /// <summary>
        /// Returns true when the project's own key equals the file's key. It also returns true in
        /// one special case: a project of unknown type opening the statistics report list.
        /// Otherwise it fills errorString and returns false.
        /// </summary>
        public static bool CheckProjectTypeString(ProjectEntity project, string projectTypeString, ref string errorString)
        {
            string tempString = GetProjectTypeString(project);

            // The file string is only compared, not parsed. The exception lets an "UNKNOW_TYPE"
            // project accept the literal "统计分析报表列表".
            if ((tempString != projectTypeString) && (!(tempString.Equals("UNKNOW_TYPE") && projectTypeString.Equals("统计分析报表列表"))))
            {
                // Contains rather than equality is used because the keys are tails. For example,
                // "IMP.CABLES" is found inside "PROJECT_IMPMAIN.IMP.CABLES", so the error names
                // "技改电缆". The first key found ends the loop.
                foreach (string key in ReportCommonFunctions.ProjectTypeChineseDictionary.Keys)
                {
                    if (projectTypeString.Contains(key))
                    {
                        errorString = "工程类型不匹配,导入文件属于\"" + ReportCommonFunctions.ProjectTypeChineseDictionary[key] + "\"工程";

                        return false;
                    }
                }

                // Reached when no known key occurs anywhere in the file string.
                errorString = "文件工程类型未知";

                return false;
            }
            else
            {
                return true;
            }
        }

        #endregion

        #region 报表路径及导出相关函数

        /// <summary>
        /// The path is ReportTemplatePath, a backslash, the type, an optional "[结算]" tag, then
        /// REPORT_PRINT_STATE_TYPE. For example, type "X" in settlement mode gives
        /// ReportTemplatePath + "\X[结算]" + REPORT_PRINT_STATE_TYPE.
        /// </summary>
        public static string GetDefaultReportPrintStatePath(string projectType, bool isSettlement)
        {

            string settlementStr = "";

            if (isSettlement)
            {
                settlementStr = "[结算]";
            }

            return SystemPath.ReportTemplatePath + "\\" + projectType + settlementStr + SystemPath.REPORT_PRINT_STATE_TYPE;
        }

        #region 获取工程报表的路径

        /// <summary>
        /// Returns an empty string when the soft type or the inner mode or type matches no case.
        /// The callers receive that empty path as is.
        /// </summary>
        public static string GetReportTemplateDirectoryByProject(ProjectEntity project)
        {
            string reportTemplate = string.Empty;

            switch (project.BaseInfo.SoftType)
            {
                case DefineEnum.SoftType.PROJECT_EDE:
                    switch (project.BaseInfo.ProjectMode)
                    {
                        case DefineEnum.ProjectMode.RATION:
                            // The ration path is used unchanged, while the bill path below gets
                            // the "清单预算" subfolder appended.
                            reportTemplate = SystemPath.RationReportTemplatePath;

                            break;

                        case DefineEnum.ProjectMode.BILL:

                            reportTemplate = SystemPath.BillReportTemplatePath + "\\清单预算";

                            break;
                    }
                    break;


                case DefineEnum.SoftType.PROJECT_IMPMAIN:
                    switch (project.BaseInfo.ProjectPropertyInfo.ProjectType)
                    {
                        case DefineEnum.ProjectType.IMP:

                            // The sub-type suffix may be empty for an unknown sub-type, which
                            // leaves just the IMP base path. The MAIN branch behaves the same.
                            reportTemplate = SystemPath.ImpReportTemplatePath + GetSubProjectTypeStringByProject(project);

                            break;

                        case DefineEnum.ProjectType.MAIN:

                            reportTemplate = SystemPath.MainReportTemplatePath + GetSubProjectTypeStringByProject(project);

                            break;
                    }
                    break;
            }

            return reportTemplate;
        }

        /// <summary>
        /// Returns the sub-type folder name with a leading backslash, ready to append to a base
        /// path. Any other sub-type returns an empty string.
        /// </summary>
        public static string GetSubProjectTypeStringByProject(ProjectEntity project)
        {
            switch (project.BaseInfo.ProjectPropertyInfo.SubProjectType)
            {
                case DefineEnum.SubProjectType.CABLES:
                    return "\\电缆";

                case DefineEnum.SubProjectType.COMMUNICATION:
                    return "\\通信";

                case DefineEnum.SubProjectType.OVERHEADLINES:
                    return "\\架空";

                case DefineEnum.SubProjectType.SUBSTATION:
                    return "\\变电";

            }
            return string.Empty;
        }

        #endregion

        #region 数据转换XML相关函数

        /// <summary>
        /// Returns null for a null table. Otherwise the root's first child is the metadata node.
        /// There are three layouts: one-row mode gives a "baseinfos" node of name/value items. A
        /// table named "分部分项工程量表" gives an empty "datatable" node followed by its rows as direct
        /// children of root. Any other table nests its rows inside "datatable".
        /// </summary>
        public static Data.DataAccess.XmlNodeExtend ChangeDataTableToXMLNode(DataTable dtData, bool isOneRowData = false)
        {


            if (dtData == null)
            {
                return null;
            }

            Data.DataAccess.XmlNodeExtend rootNode = new Data.DataAccess.XmlNodeExtend();

            rootNode.Name = "root";

            Data.DataAccess.XmlNodeExtend publishInfo = GetPublishInfo();

            rootNode.AddChild(publishInfo);


            if (!isOneRowData)
            {
                Data.DataAccess.XmlNodeExtend dataTableNode = new Data.DataAccess.XmlNodeExtend();

                dataTableNode.Name = "datatable";

                dataTableNode.SetAttribute("报表名", dtData.TableName);
                // Trim means a table name with surrounding spaces still takes this layout.
                if (dtData.TableName.Trim().Equals("分部分项工程量表"))
                {
                    // Added before the rows so it comes ahead of them in root. In this branch it
                    // carries only the table-name attribute and no children.
                    rootNode.AddChild(dataTableNode);

                    foreach (DataRow dr in dtData.Rows)
                    {
                        Data.DataAccess.XmlNodeExtend drNode = new Data.DataAccess.XmlNodeExtend();

                        drNode.Name = "row";

                        foreach (DataColumn dc in dtData.Columns)
                        {
                            // A DBNull cell turns into an empty string through ToString. The
                            // null-coalescing only covers a real null.
                            string changeStr = (dr[dc] ?? "").ToString();

                            // Each column becomes one attribute on the row node, named by the
                            // column and holding the cleaned cell text.
                            drNode.SetAttribute(dc.ColumnName, ReportCommonFunctions.ChangeString4Expot(changeStr));
                        }
                        rootNode.AddChild(drNode);
                    }

                }
                else
                {
                    foreach (DataRow dr in dtData.Rows)
                    {
                        Data.DataAccess.XmlNodeExtend drNode = new Data.DataAccess.XmlNodeExtend();

                        drNode.Name = "row";

                        foreach (DataColumn dc in dtData.Columns)
                        {
                            string changeStr = (dr[dc] ?? "").ToString();

                            drNode.SetAttribute(dc.ColumnName, ReportCommonFunctions.ChangeString4Expot(changeStr));
                        }

                        dataTableNode.AddChild(drNode);

                    }

                    rootNode.AddChild(dataTableNode);
                }
            }
            else
            {
                Data.DataAccess.XmlNodeExtend baseInfoNode = new Data.DataAccess.XmlNodeExtend();

                baseInfoNode.Name = "baseinfos";

                baseInfoNode.SetAttribute("名称", dtData.TableName);

                // Items are written only for exactly one row. A table with zero or several rows
                // yields a "baseinfos" node holding just its name attribute.
                if (dtData.Rows.Count == 1)
                {
                    foreach (DataColumn dc in dtData.Columns)
                    {
                        Data.DataAccess.XmlNodeExtend dic = new Data.DataAccess.XmlNodeExtend();

                        dic.Name = "item";

                        dic.SetAttribute("名称", dc.ColumnName);

                        // Each column of the single row becomes an item carrying the column name
                        // and its cleaned value.
                        string keyNameValueStr = (dtData.Rows[0][dc].ToString() ?? "").ToString();

                        dic.SetAttribute("值", ReportCommonFunctions.ChangeString4Expot(keyNameValueStr));

                        baseInfoNode.AddChild(dic);
                    }
                }

                rootNode.AddChild(baseInfoNode);
            }

            return rootNode;
        }

        /// <summary>
        /// 屏蔽不需要导出的字符
        /// </summary>
        /// <param name="oldStr"></param>
        /// <returns></returns>
        public static string ChangeString4Expot(string oldStr)
        {
            // Only strings whose converted decimal prints back to the same text are treated as
            // numbers and rounded. Every other string, numeric-looking or not, keeps its text and
            // only has the listed control characters removed.
            if (oldStr.IsNumeric()
                && (oldStr.ToDecimal().ToString() == oldStr))
            {
                return ReportCommonFunctions.LimitScale(oldStr);
            }
            else
            {
                return ReportCommonFunctions.RemoveSpecChar(oldStr);
            }
        }

        /// <summary>
        /// 限制数字的小数位数
        /// </summary>
        /// <param name="oldStr"></param>
        /// <returns></returns>
        public static string LimitScale(string oldStr)
        {
            // Rounds to DECIMAL_SCALE places through the RoundAs extension and prints the result.
            return oldStr.ToDecimal().RoundAs(ReportCommonFunctions.DECIMAL_SCALE).ToString();
        }

        /// <summary>
        /// 去除不可见字符
        /// </summary>
        /// <param name="oldStr"></param>
        /// <returns></returns>
        public static string RemoveSpecChar(string oldStr)
        {
            // The character codes to strip. It holds one entry, 30, and adding codes here extends
            // the removal to them.
            int[] charArray = new int[1] { 30 };

            for (int i = 0; i < charArray.Length; i++)
            {
                oldStr = ReportCommonFunctions.ReplaceSpecChar(oldStr, (char)charArray[i]);
            }

            return oldStr;
        }

        /// <summary>
        /// 替换不可见字符
        /// </summary>
        /// <param name="oldStr"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        public static string ReplaceSpecChar(string oldStr, char c)
        {
            // Removes every occurrence of the character, not just the first.
            return oldStr.Replace(c.ToString(), "");
        }

        /// <summary>
        /// The number of decimal places LimitScale keeps on numeric cells.
        /// </summary>
        public const int DECIMAL_SCALE = 7;

        /// <summary>
        /// Built once by GetPublishInfo. Every later call returns this same instance, so a change
        /// to its attributes is seen by every caller after that.
        /// </summary>
        private static XmlNodeExtend m_publishInfo = null;

        public static XmlNodeExtend GetPublishInfo()
        {
            if (m_publishInfo == null)
            {
                m_publishInfo = new XmlNodeExtend();

                m_publishInfo.Name = "metadata";

                m_publishInfo.SetAttribute("regulation", "CSG/Q21000-2012");

                m_publishInfo.SetAttribute("version", "1.0.1");
            }

            return m_publishInfo;
        }

        #endregion

        #endregion

        #region 资本金相关函数

        #region 资本金协议的转换为XML

        /// <summary>
        /// Wraps each agreement table in one "Tables" node. A null entry makes the single-table
        /// overload return null, and that null is handed to AddChild as is.
        /// </summary>
        public static Data.DataAccess.XmlNodeExtend ChangeWelnoNorAgreementTableToXML(List<WelnoNorAgreementTable> agreementTables)
        {
            Data.DataAccess.XmlNodeExtend tables = new Data.DataAccess.XmlNodeExtend();

            tables.Name = "Tables";

            tables.SetAttribute("source", "样例工程数据");

            for (int i = 0; i < agreementTables.Count; i++)
            {
                tables.AddChild(ReportCommonFunctions.ChangeWelnoNorAgreementTableToXML(agreementTables[i]));
            }

            return tables;
        }

        /// <summary>
        /// Returns null for a null table. Tables flagged IsVars are written by the DataTable
        /// overload as a "Vars" node. All others become a "DataTable" node with a "TH" header of
        /// FIELD nodes and a "TRS" body of "Rd" rows.
        /// </summary>
        public static Data.DataAccess.XmlNodeExtend ChangeWelnoNorAgreementTableToXML(WelnoNorAgreementTable agreementTable)
        {
            if (agreementTable == null)
            {
                return null;
            }

            if (agreementTable.IsVars)
            {
                return ReportCommonFunctions.ChangeWelnoNorAgreementTableToXML(agreementTable.TableData);
            }

            List<TableStruct> tableStructs = agreementTable.TableStruct;//表头数据

            DataTable dtData = agreementTable.TableData;//表数据

            Dictionary<string, string> fieldRelation = agreementTable.FieldRelation;//列映射关系

            Data.DataAccess.XmlNodeExtend dataTable = new Data.DataAccess.XmlNodeExtend();

            dataTable.Name = "DataTable";

            dataTable.SetAttribute("报表名", dtData.TableName);

            dataTable.SetAttribute("Format", "数据表");

            Data.DataAccess.XmlNodeExtend thNode = new Data.DataAccess.XmlNodeExtend();

            thNode.Name = "TH";

            // One FIELD per column struct. Its Index is the list position, which the row
            // attributes "I0", "I1" and so on reuse later.
            for (int i = 0; i < tableStructs.Count; i++)
            {
                Data.DataAccess.XmlNodeExtend fieldNode = new Data.DataAccess.XmlNodeExtend();

                fieldNode.Name = "FIELD";

                fieldNode.SetAttribute("Index", i.ToString());

                fieldNode.SetAttribute("Name", tableStructs[i].Name);

                fieldNode.SetAttribute("Title", tableStructs[i].Title);

                fieldNode.SetAttribute("Type", tableStructs[i].Type);

                fieldNode.SetAttribute("GroupID", tableStructs[i].GroupID.ToString());

                fieldNode.SetAttribute("Width", tableStructs[i].Width.ToString());

                // String-typed columns get an empty DotNum, since decimal places do not apply to
                // them.
                if (tableStructs[i].Type == "字符串")
                {
                    fieldNode.SetAttribute("DotNum", string.Empty);
                }
                else
                {
                    fieldNode.SetAttribute("DotNum", tableStructs[i].DotNum.ToString());
                }

                fieldNode.SetAttribute("bShow", (tableStructs[i].IsShow ? 1 : 0).ToString());

                thNode.AddChild(fieldNode);
            }

            dataTable.AddChild(thNode);

            Data.DataAccess.XmlNodeExtend trsNode = new Data.DataAccess.XmlNodeExtend();
            trsNode.Name = "TRS";

            List<TableStruct> titles = tableStructs;
            List<string> titleFieldName = new List<string>();
            // An empty mapping means each struct Name is already a DataTable column name.
            bool isUseCloumnNameAsFieldName = (fieldRelation.Count == 0);
            for (int i = 0; i < titles.Count; i++)
            {
                // Group-header columns get blank field names so every row writes "" for them. This
                // keeps row indices aligned with FIELD indices. For example, structs [A, group, B]
                // give I0 from column A, I1 empty, and I2 from column B.
                if (tableStructs[i].Type == "分组头")
                {
                    titleFieldName.Add(string.Empty);
                }
                else if (isUseCloumnNameAsFieldName)
                {
                    titleFieldName.Add(titles[i].Name);
                }
                else if (titles[i].Name.IsBlank())
                {
                    titleFieldName.Add(string.Empty);
                }
                else if (fieldRelation.ContainsKey(titles[i].Name))
                {
                    // A mapped struct name is redirected to its DataTable column. An unmapped,
                    // non-blank name falls back to itself below.
                    titleFieldName.Add(fieldRelation[titles[i].Name]);
                }
                else
                {
                    titleFieldName.Add(titles[i].Name);
                }
            }

            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                Data.DataAccess.XmlNodeExtend rdNode = new Data.DataAccess.XmlNodeExtend();

                rdNode.Name = "Rd";

                for (int ii = 0; ii < titleFieldName.Count; ii++)
                {
                    if (titleFieldName[ii].IsBlank())
                    {
                        rdNode.SetAttribute("I" + ii.ToString(), "");
                    }
                    else
                    {
                        // The column lookup by name throws if the DataTable has no column with
                        // that field name.
                        rdNode.SetAttribute("I" + ii.ToString(), dtData.Rows[i][titleFieldName[ii]].ToString());
                    }
                }
                trsNode.AddChild(rdNode);
            }
            dataTable.AddChild(trsNode);

            return dataTable;
        }

        /// <summary>
        /// Reads only the first row and emits one Var per column, named by the column. A null or
        /// empty table gives a "Vars" node with only its version attribute.
        /// </summary>
        public static Data.DataAccess.XmlNodeExtend ChangeWelnoNorAgreementTableToXML(DataTable dtTemp)
        {
            Data.DataAccess.XmlNodeExtend varNode = new Data.DataAccess.XmlNodeExtend();

            varNode.Name = "Vars";

            varNode.SetAttribute("版本", "1");

            if (dtTemp != null && dtTemp.Rows.Count > 0)
            {
                for (int i = 0; i < dtTemp.Columns.Count; i++)
                {
                    Data.DataAccess.XmlNodeExtend col = new Data.DataAccess.XmlNodeExtend();

                    col.Name = "Var";

                    col.SetAttribute("Name", dtTemp.Columns[i].ColumnName);

                    col.SetAttribute("Value", dtTemp.Rows[0][i].ToString());

                    varNode.AddChild(col);
                }
            }



            return varNode;
        }

        /// <summary>
        /// Unlike the overload above, this one reads one Var per row from columns literally named
        /// "Name" and "Value". Those columns must exist whenever the table has rows.
        /// </summary>
        public static Data.DataAccess.XmlNodeExtend ChangeWelnoNorAgreementVarsToXML(DataTable dtTemp)
        {
            Data.DataAccess.XmlNodeExtend varNode = new Data.DataAccess.XmlNodeExtend();

            varNode.Name = "Vars";

            varNode.SetAttribute("版本", "1");

            if (dtTemp != null)
            {
                for (int i = 0; i < dtTemp.Rows.Count; i++)
                {
                    Data.DataAccess.XmlNodeExtend col = new Data.DataAccess.XmlNodeExtend();

                    col.Name = "Var";

                    col.SetAttribute("Name", dtTemp.Rows[i]["Name"].ToString());

                    col.SetAttribute("Value", dtTemp.Rows[i]["Value"].ToString());

                    varNode.AddChild(col);
                }
            }


            return varNode;
        }

        #endregion

        #region 融合之前的调试接口

        /// <summary>
        /// Builds and collects the typical-cost statistics report only when CollectData reports
        /// success for the project.
        /// </summary>
        public static void CollectBaseData(CollectBaseData collectBaseData, ProjectEntity project)
        {
            if (collectBaseData.CollectData(project))
            {
                // The report instance is fetched from the factory by this exact name, then its
                // data table is built from the project before it is collected.
                ProjectReportBaseEntity applicltionInstance = ProjectReportEntityFactory.GetReportInstance("TypicalCostApplicaltionStatisticsReport");

                applicltionInstance.BuildReportDataTable(project);

                collectBaseData.CollectTypicalCost(applicltionInstance.ReportDataTable);
            }

        }

        #endregion

        /// <summary>
        /// Selects non-leaf nodes whose first child is a leaf. Inside each one, it renames repeated
        /// names among the leaf auto-reports found under it. Names are counted separately per
        /// parent.
        /// </summary>
        public static void ChangeSameTitle(ReportData rootReport)
        {
            List<ReportData> parentList = rootReport.GetEnumerator().FindAll(p => !p.IsLeaf && (p.Children != null && p.Children.Count > 0 && p.Children[0].IsLeaf));

            if (parentList != null && parentList.Count > 0)
            {
                for (int index = 0; index < parentList.Count; index++)
                {
                    List<ReportData> easyReportList = parentList[index].GetEnumerator().FindAll(p => p.IsLeaf && p.IsAutoReport);

                    if (easyReportList == null)
                    {
                        continue;
                    }

                    // Maps each name to how many repeats have been seen. The first occurrence
                    // stores 0 and keeps its name.
                    Dictionary<string, int> titleNameCountDictionary = new Dictionary<string, int>();

                    for (int i = 0; i < easyReportList.Count; i++)
                    {
                        string currentTitleName = easyReportList[i].Name;

                        if (!titleNameCountDictionary.ContainsKey(currentTitleName))
                        {
                            titleNameCountDictionary[currentTitleName] = 0;
                        }
                        else
                        {
                            // Each repeat raises the count and appends it. For example, three
                            // leaves named "A" become "A", "A1" and "A2".
                            titleNameCountDictionary[currentTitleName]++;

                            easyReportList[i].Name = easyReportList[i].Name + titleNameCountDictionary[currentTitleName].ToString();
                        }
                    }
                }
            }
        }

        #endregion


    }
}
