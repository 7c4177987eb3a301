/*
 * Turns a ProjectEntity into the named DataTables of an agreement export. It runs the project's
 * report entities, renames their internal columns to the printed Chinese headings and adds a few
 * computed columns. GetCapitalConstructionAgreementData returns plain tables in one of two fixed
 * orders, chosen by the settlement flags. GetWelnoNorAgreementData wraps each table in a
 * TableStruct column layout plus a FieldRelation map from layout names to column names, and a
 * builder that throws leaves a null entry. Table five and the variables table are single-row
 * tables; table five is filled by splitting delimited text from the project's technical-economic
 * indexes. The item-quantity table walks the combination and item-bill trees recursively into one
 * static DataTable that is cleared and reused on every call, with the current project held in a
 * static field for the row builders.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Base.BaseData;
using Base.BaseSetting;
using Model.ProjectModel;
using Business.StatisticProject;
using Model.FeeTableModel;
using Model.ProjectReportModel.BillProjectReport;
using Base.BaseInterface;
using Business.CalculateFeeTable;
using Model.ProjectReportModel.RationProjectReport;
using SpecialityType = Base.BaseData.DefineEnum.SpecialityType;
using ProjectMode = Base.BaseData.DefineEnum.ProjectMode;
using QuantityType = Base.BaseData.DefineEnum.QuantityType;
using LsmType = Base.BaseData.DefineEnum.LsmType;

namespace Model.ProjectReportModel.CapitalConstructionAgreementReport
{
    /// <summary>
    /// 南网协议
    /// </summary>
    public class CapitalConstructionAgreementReport
    {
        /// <summary>
        /// Describes one column of an exported table. Name is the logical field key, Title the
        /// printed header, Type one of "字符串", "实数", "分组头" (group header) or "计算式" (formula).
        /// GroupID holds the list position of the group header the column sits under, or -1 for a
        /// top-level column.
        /// </summary>
        public class TableStruct
        {
            private string m_TableIndex;
            /// <summary>
            /// 表格序号 1表一、2A表二甲、2B表二乙、3表三甲、4表三乙、5表四、6表五
            /// </summary>
            public string Index
            {
                get { return m_TableIndex; }
                set { m_TableIndex = value; }
            }

            private string m_TableName;
            /// <summary>
            /// 单表名称
            /// </summary>
            public string Name
            {
                get { return m_TableName; }
                set { m_TableName = value; }
            }

            private string m_TableTitle;
            /// <summary>
            /// 单表Title
            /// </summary>
            public string Title
            {
                get { return m_TableTitle; }
                set { m_TableTitle = value; }
            }

            private string m_TableType;
            /// <summary>
            /// 单表数据类型
            /// </summary>
            public string Type
            {
                get { return m_TableType; }
                set { m_TableType = value; }
            }

            /// <summary>
            /// The layouts built here follow one rule for this value: a child's GroupID names an
            /// earlier entry whose Type is 分组头. Nested headers such as 其中 carry the GroupID of
            /// their outer header, so the heading tree is rebuilt from list positions alone.
            /// </summary>
            private int m_TableGroupID;
            /// <summary>
            /// 单表组ID
            /// </summary>
            public int GroupID
            {
                get { return m_TableGroupID; }
                set { m_TableGroupID = value; }
            }

            /// <summary>
            /// In the layouts built here, a group header's width equals the sum of its direct
            /// children's widths. For example, the installation group is 200 wide because its 金额
            /// child is 60 and its 其中 header is 140, which is in turn 80 plus 60.
            /// </summary>
            private decimal m_TableWidth;
            /// <summary>
            /// 单表宽度
            /// </summary>
            public decimal Width
            {
                get { return m_TableWidth; }
                set { m_TableWidth = value; }
            }

            /// <summary>
            /// Decimal places declared for the column. The layouts here use 0 for money totals, 2
            /// for unit prices, percentages and unit weights, 3 for total weights and indicator
            /// quantities, and 6 for material and bill quantities.
            /// </summary>
            private int m_TableDotNum;
            /// <summary>
            /// 单表小数位数
            /// </summary>
            public int DotNum
            {
                get { return m_TableDotNum; }
                set { m_TableDotNum = value; }
            }

            /// <summary>
            /// Every TableStruct created in this class passes true, so no layout here hides a
            /// column.
            /// </summary>
            private bool m_TableShow;
            /// <summary>
            /// 单表是否显示
            /// </summary>
            public bool IsShow
            {
                get { return m_TableShow; }
                set { m_TableShow = value; }
            }

            /// <summary>
            /// Index is not set here and stays null unless a caller assigns it.
            /// </summary>
            public TableStruct(string strName, string strTitle, string strType, int iGroupID, decimal dWidth, int iDotNum, bool isShow)
            {
                // Arguments map one to one onto the properties in declaration order. For example,
                // ("合计", "合计", "实数", -1, 60, 0, true) describes a top-level real-number column 60
                // wide with no decimals.
                this.Name = strName;
                this.Title = strTitle;
                this.Type = strType;
                this.GroupID = iGroupID;
                this.Width = dWidth;
                this.DotNum = iDotNum;
                this.IsShow = isShow;
            }
        }
        /// <summary>
        /// 南网协议表
        /// </summary>
        public class WelnoNorAgreementTable
        {
            /// <summary>
            /// Only the project-information table sets this. Its TableStruct is null, so consumers
            /// must check IsVars before reading the layout.
            /// </summary>
            public bool IsVars = false;
            /// <summary>
            /// List order is column order, and each GroupID is an index into this same list. An
            /// entry therefore cannot be moved or inserted without renumbering every GroupID that
            /// points past it.
            /// </summary>
            public List<TableStruct> TableStruct = null;
            /// <summary>
            /// This is the same DataTable instance the plain builder returned. Later renames of its
            /// TableName, such as the settlement pass in GetWelnoNorAgreementData, act on it
            /// directly and need no new wrapper.
            /// </summary>
            public DataTable TableData = null;
            /// <summary>
            /// Starts as an empty dictionary so builders can Add entries one by one, while builders
            /// that use a collection initializer replace the instance instead. An empty map means
            /// every layout field name is also a column name, as in tables one and four and the
            /// bill-total table.
            /// </summary>
            public Dictionary<string, string> FieldRelation = new Dictionary<string, string>();
            /// <summary>
            /// Both references are stored exactly as given. FieldRelation keeps its empty default
            /// until the calling builder fills or replaces it.
            /// </summary>
            public WelnoNorAgreementTable(List<TableStruct> tableStruct, DataTable tableData)
            {
                this.TableStruct = tableStruct;
                this.TableData = tableData;
            }
        }
        /// <summary>
        /// Cached schema for table five. It is built once and only ever cloned, so it never holds
        /// rows itself.
        /// </summary>
        private static DataTable m_tableFiveDataTable = null;
        /// <summary>
        /// 取得事业部的数据源
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        public static List<DataTable> GetCapitalConstructionAgreementData(ProjectEntity project, bool isTender = false)
        {
            // The list is filled in a fixed order, so a table's index identifies it. The
            // settlement branch yields thirteen tables and the other branch twenty-one, in
            // different orders, so a consumer must know which branch ran before reading by
            // position.
            List<DataTable> dataTables = new List<DataTable>();
            // Either flag selects the settlement set, so a project marked settlement by BudgetType
            // alone is treated the same as one with IsSettlement.
            if (project.BaseInfo.IsSettlement || project.BaseInfo.BudgetType.Equals("结算"))
            {
                // Passing true gives the total-price and bill-total tables their settlement
                // titles. The other builders in this branch keep the same titles they have in
                // non-settlement exports.
                dataTables.Add(GetTotalPriceTable(project, true));
                dataTables.Add(GetBillTotalTable(project, true));
                dataTables.Add(GetBillPriceAnalysisTable(project));
                dataTables.Add(GetMakeDescriptionTable(project));
                // Both branches list building before installation, so the two price-difference
                // tables keep the same relative order even though their overall positions differ.
                dataTables.Add(GetRationDiffTable(project, SpecialityType.BUILD));
                dataTables.Add(GetRationDiffTable(project, SpecialityType.INSTALL));
                dataTables.Add(GetSupplyAMaterialTable(project));
                dataTables.Add(GetSupplyBMaterialTable(project));
                dataTables.Add(GetSupplyADeviceTable(project));
                dataTables.Add(GetSupplyBDeviceTable(project));
                // Table five is cloned from the cached schema on every call, so repeated exports
                // never share its single row.
                dataTables.Add(GetBudgetTableFive(project));
                dataTables.Add(GetProjectInfoTable(project));
                // isTender reaches only the item-quantity builder. There it chooses comprehensive
                // prices instead of plain totals for combination rows and top-level bill rows.
                dataTables.Add(GetSubseTable(project, isTender));
            }
            else
            {
                // The non-settlement set starts with budget tables one through five in order. It
                // then adds the description, the four supply tables, the two price-difference
                // tables and the bill tables, and ends with the item-quantity, project-information
                // and project-details tables.
                dataTables.Add(GetBudgetTableOne(project));
                dataTables.Add(GetBudgetTableTwoA(project));
                dataTables.Add(GetBudgetTableTwoB(project));
                dataTables.Add(GetBudgetTableThreeA(project));
                dataTables.Add(GetBudgetTableThreeB(project));
                dataTables.Add(GetBudgetTableThreeC(project));
                dataTables.Add(GetBudgetTableFour(project));
                dataTables.Add(GetBudgetTableFive(project));
                dataTables.Add(GetMakeDescriptionTable(project));
                dataTables.Add(GetSupplyAMaterialTable(project));
                dataTables.Add(GetSupplyBMaterialTable(project));
                dataTables.Add(GetSupplyADeviceTable(project));
                dataTables.Add(GetSupplyBDeviceTable(project));
                dataTables.Add(GetRationDiffTable(project, SpecialityType.BUILD));
                dataTables.Add(GetRationDiffTable(project, SpecialityType.INSTALL));
                dataTables.Add(GetBillTotalTable(project));
                dataTables.Add(GetBillPriceAnalysisTable(project));
                // With no settlement argument this table gets the price-limit title,
                // 单项工程限价（报价）表（表一）.
                dataTables.Add(GetTotalPriceTable(project));
                dataTables.Add(GetSubseTable(project, isTender));
                dataTables.Add(GetProjectInfoTable(project));
                // The project-details table appears only in the non-settlement branch, as its last
                // entry.
                dataTables.Add(GetProjectDetails(project));
            }
            return dataTables;
        }
        /// <summary>
        /// 取得南网协议数据
        /// </summary>
        /// <param name="project"></param>
        /// <param name="isTender"></param>
        /// <returns></returns>
        public static List<WelnoNorAgreementTable> GetWelnoNorAgreementData(ProjectEntity project, bool isTender, bool bShowAllCatalog = false)
        {
            // Unlike the plain export, each entry here is a wrapper that pairs data with its
            // column layout. An entry can be null when its builder threw inside its own try block,
            // so consumers must test entries before use.
            List<WelnoNorAgreementTable> dataTables = new List<WelnoNorAgreementTable>();
            // isTender only chooses between the two layouts of tables one, two-A and two-B, and
            // sets the title of table four. In every case the data comes from the same plain
            // builders, so both modes read identical numbers.
            dataTables.Add(GetBudGetTableOneEX(project, isTender));             // 单项工程汇总表 表一
            dataTables.Add(GetBudgetTableTwoAEX(project, isTender, bShowAllCatalog));             // 安装部分汇总表 表二甲
            dataTables.Add(GetBudgetTableTwoBEX(project, isTender, bShowAllCatalog));             // 建筑部分汇总表 表二乙
            // Table four has one layout for both modes; isTender only changes its title.
            dataTables.Add(GetBudgetTableFourEX(project, isTender));           // 其他费用表 表四
            // The supply tables are listed as A-supplied material, A-supplied device, B-supplied
            // material and B-supplied device. This differs from the plain export, where both
            // material tables come before both device tables.
            dataTables.Add(GetSupplyAMaterialTableEX(project));                 // 甲供主材表
            dataTables.Add(GetSupplyADeviceTableEX(project));                   // 甲供设备表
            dataTables.Add(GetSupplyBMaterialTableEX(project));                 // 乙供主材表
            dataTables.Add(GetSupplyBDeviceTableEX(project));                   // 乙供设备表
            // The price-limit and bill-total tables are added only in tender mode.
            if (project != null && project.BaseInfo.ProjectMode == ProjectMode.BILL)
            {
                // Both tables are built with their non-settlement titles. For a settlement project
                // the loop below turns 单项工程限价（报价）表（表一） into the settlement title, while the
                // bill-total title has no tender wording and stays unchanged.
                dataTables.Add(GetTotalPriceTableEX(project));                 // 单项工程限价（报价）表 表一
                dataTables.Add(GetBillTotalTableEX(project));                   // 项目工程量综合单价
            }
            // The annual price-difference tables here come from GetAnnualScheduleData, which lists
            // every catalog node. The plain export's GetRationDiffTable keeps only nodes with a
            // nonzero difference.
            dataTables.Add(GetBuildAnnualScheduleReportEX(project));            // 建筑编制年价差明细表
            dataTables.Add(GetInstallAnnualScheduleReportEX(project));          // 安装编制年价差明细表
            // 动态获取的
            if (project != null)
            {
                // The project-information table is appended last and only when a project is given.
                dataTables.Add(GetVars(project));
            }
            // For settlement, table names built with the tender wording are renamed afterwards.
            // For example, "单项工程限价（报价）表（表一）" becomes "单项工程结算表（表一）".
            if (project != null && (project.BaseInfo.IsSettlement || project.BaseInfo.BudgetType.Equals("结算")))
            {
                for (int i = 0; i < dataTables.Count; i++)
                {
                    // Null wrappers from failed builders, and wrappers without data, are skipped
                    // so that one missing table does not stop the renaming of the others.
                    if (dataTables[i] == null || dataTables[i].TableData == null)
                    {
                        continue;
                    }
                    // Replace changes every occurrence of the tender wording. Titles that do not
                    // contain it, such as the supply and price-difference tables, pass through
                    // unchanged.
                    dataTables[i].TableData.TableName = dataTables[i].TableData.TableName.Replace("限价（报价）", "结算");
                    // Any table-four name, tender or not, is reset to the single settlement title.
                    if (dataTables[i].TableData.TableName.Contains("表四"))
                    {
                        dataTables[i].TableData.TableName = "其他费用表（表四）";
                    }
                }
            }
            return dataTables;
        }
        /// <summary>
        /// 单项工程汇总表 表一
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        private static DataTable GetBudgetTableOne(ProjectEntity project)
        {
            // BuildReportDataTable fills the report entity's rows, so ReportDataTable is read only
            // after that call has returned.
            TotalBudgetReportEntity buget = new TotalBudgetReportEntity();
            buget.BuildReportDataTable(project);
            DataTable dt = buget.ReportDataTable;

            // fields and dataFields are parallel arrays: dataFields[i] is renamed to fields[i], so
            // both must keep the same order and length.
            string[] fields = { "序号", "工程和费用名称", "建筑工程费", "设备购置费", "安装工程费", "其他费用", "特殊费用", "合计", "各项占静态投资比例", "单位投资工程量", "单位投资工程量单位", "单位投资", "费用编码" };
            string[] dataFields = { "OrderId", "Name", "BuildProjectFee", "EquipmentBuyFee", "InstallProjectFee", "OtherFee", "EspecialFee", "TotalPrice", "StaticPercent", "Amount", "Unit", "UnitInvest", "ItemStatusCode" };
            // ChangeFieldName renames columns in place and returns the same table. The
            // reassignment keeps one instance, and the row data is not copied.
            dt = ChangeFieldName(dt, fields, dataFields);
            // The EX wrappers overwrite this title with their own, so 总算表 is seen only in the
            // plain export.
            dt.TableName = "总算表";
            return dt;
        }
        /// <summary>
        /// 单项工程汇总表 表一
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        private static WelnoNorAgreementTable GetBudGetTableOneEX(ProjectEntity project, bool isTender)
        {
            // Tender mode uses a layout whose equipment column is titled as contractor-supplied
            // equipment. Both modes read the same data table.
            if (isTender)
            {
                return GetBudGetTableOneEX4Tender(project);
            }
            try
            {
                List<TableStruct> tableStruct = new List<TableStruct>();
                // All summary-table columns are top level (GroupID -1). DotNum sets the decimals,
                // e.g. 2 for the percentage column.
                tableStruct.Add(new TableStruct("序号", "序号", "字符串", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("工程和费用名称", "工程或费用名称", "字符串", -1, 200, 0, true));
                tableStruct.Add(new TableStruct("建筑工程费", "建筑工程费", "实数", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("设备购置费", "设备购置费", "实数", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("安装工程费", "安装工程费", "实数", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("其他费用", "其他费用", "实数", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("特殊费用", "特殊费用", "实数", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("合计", "合计", "实数", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("各项占静态投资比例", "各项占静态投资比例(%)", "实数", -1, 60, 2, true));
                tableStruct.Add(new TableStruct("单位投资工程量", "单位投资工程量", "实数", -1, 60, 3, true));
                tableStruct.Add(new TableStruct("单位投资工程量单位", "单位投资工程量单位", "字符串", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("单位投资", "单位投资", "实数", -1, 60, 2, true));
                tableStruct.Add(new TableStruct("费用编码", "费用编码", "字符串", -1, 60, 0, true));

                // The plain builder is reused so both layouts bind to the same renamed columns.
                // Only the title set on the next line differs from the plain export's 总算表.
                DataTable dt = GetBudgetTableOne(project);
                dt.TableName = "总算表（表一）";
                WelnoNorAgreementTable ss = new WelnoNorAgreementTable(tableStruct, dt);
                return ss;
            }
            catch
            {
                // Any exception, whether from the report entity or from a missing source column
                // during renaming, is turned into null. GetWelnoNorAgreementData stores that null
                // as the entry for table one.
                return null;
            }
        }
        /// <summary>
        /// 单项工程汇总表 表一
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        private static WelnoNorAgreementTable GetBudGetTableOneEX4Tender(ProjectEntity project)
        {
            try
            {
                List<TableStruct> tableStruct = new List<TableStruct>();
                tableStruct.Add(new TableStruct("序号", "序号", "字符串", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("工程和费用名称", "工程或费用名称", "字符串", -1, 200, 0, true));
                tableStruct.Add(new TableStruct("建筑工程费", "建筑工程费", "实数", -1, 60, 0, true));
                // Only this title differs from the non-tender layout. The field name is still
                // 设备购置费, so the column binds to the same data.
                tableStruct.Add(new TableStruct("设备购置费", "乙供设备购置费", "实数", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("安装工程费", "安装工程费", "实数", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("其他费用", "其他费用", "实数", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("特殊费用", "特殊费用", "实数", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("合计", "合计", "实数", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("各项占静态投资比例", "各项占静态投资比例(%)", "实数", -1, 60, 2, true));
                tableStruct.Add(new TableStruct("单位投资工程量", "单位投资工程量", "实数", -1, 60, 3, true));
                tableStruct.Add(new TableStruct("单位投资工程量单位", "单位投资工程量单位", "字符串", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("单位投资", "单位投资", "实数", -1, 60, 2, true));
                tableStruct.Add(new TableStruct("费用编码", "费用编码", "字符串", -1, 60, 0, true));

                DataTable dt = GetBudgetTableOne(project);
                // The tender title contains 限价（报价）, which the settlement pass in
                // GetWelnoNorAgreementData replaces with 结算.
                dt.TableName = "单项工程限价（报价）表（表一）";
                WelnoNorAgreementTable ss = new WelnoNorAgreementTable(tableStruct, dt);
                return ss;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 安装工程部分汇总表 表二甲
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        private static DataTable GetBudgetTableTwoA(ProjectEntity project, bool bShowAllCatalog = false)
        {
            InstallSubseGatherReportEntity installSubse = new InstallSubseGatherReportEntity();
            // The flag is assigned before BuildReportDataTable, the call that fills
            // ReportDataTable with the rows this method renames.
            installSubse.ShowAllCatalog = bShowAllCatalog;
            installSubse.BuildReportDataTable(project);
            DataTable dt = installSubse.ReportDataTable;

            // Renamed dotted names such as "安装工程费.其中.人工费" carry the header nesting of the printed
            // table.
            string[] fields = { "序号", "工程项目名称", "设备购置费", "安装工程费.金额", "安装工程费.其中.主要材料费", "安装工程费.其中.人工费", "合计", "技术经济指标.单位", "技术经济指标.数量", "技术经济指标.指标", "费用编码" };
            string[] dataFields = { "OrderId", "Name", "EquipmentFee", "TotalPrice", "MaterialFee", "LaborFee", "TotalFund", "Unit", "Amount", "Norm", "ItemStatusCode" };
            // The nine renamed columns must all exist in the report table. A missing one makes
            // ChangeFieldName throw, and the EX callers then return null.
            dt = ChangeFieldName(dt, fields, dataFields);
            dt.TableName = "安装工程部分汇总表（表二甲）";
            return dt;
        }
        private static WelnoNorAgreementTable GetBudgetTableTwoAEX(ProjectEntity project, bool isTender, bool bShowAllCatalog = false)
        {
            if (isTender)
            {
                return GetBudgetTableTwoAEX4Tender(project, bShowAllCatalog);
            }
            try
            {
                List<TableStruct> tableStruct = new List<TableStruct>();
                // The sequence column is 40 wide here, narrower than the 60 used in table one,
                // because this layout needs room for two group headers.
                tableStruct.Add(new TableStruct("序号", "序号", "字符串", -1, 40, 0, true));
                tableStruct.Add(new TableStruct("项目名称及规范", "工程项目名称", "字符串", -1, 200, 0, true));
                tableStruct.Add(new TableStruct("设备购置费", "设备购置费", "实数",  -1, 60, 0, true));
                // The group header is at list position 3, so "金额" and the "其中" header point to it
                // with GroupID 3. Position 5 is the "其中" header, so its two children use 5, and
                // the indicator children use header position 9. Inserting or removing a column
                // shifts these numbers.
                tableStruct.Add(new TableStruct("", "安装工程费", "分组头", -1, 200, 0, true));
                tableStruct.Add(new TableStruct("安装工程费", "金额", "实数", 3, 60, 0, true));
                tableStruct.Add(new TableStruct("", "其中", "分组头", 3, 140, 0, true));
                tableStruct.Add(new TableStruct("安装.主要材料费", "主要材料费", "实数", 5, 80, 0, true));
                tableStruct.Add(new TableStruct("安装.人工费", "人工费", "实数", 5, 60, 0, true));
                tableStruct.Add(new TableStruct("合计", "合计", "实数", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("", "技术经济指标", "分组头", -1, 180, 0, true));
                tableStruct.Add(new TableStruct("经济技术指标.单位", "单位", "字符串", 9, 60, 0, true));
                tableStruct.Add(new TableStruct("经济技术指标.数量", "数量", "实数", 9, 60, 3, true));
                tableStruct.Add(new TableStruct("经济技术指标.指标", "指标", "实数", 9, 60, 2, true));
                tableStruct.Add(new TableStruct("费用编码", "费用编码", "字符串", -1, 60, 0, true));

                // No title is set on this path, so the non-tender table keeps 安装工程部分汇总表（表二甲） from
                // the plain builder.
                DataTable dt = GetBudgetTableTwoA(project, bShowAllCatalog);
                WelnoNorAgreementTable ss = new WelnoNorAgreementTable(tableStruct, dt);
                // The keys are layout field names and the values are the renamed DataTable
                // columns. A layout name not listed here is expected to exist in the table with
                // the same name.
                ss.FieldRelation = new Dictionary<string, string>()
                {
                    {"项目名称及规范", "工程项目名称"},
                    {"安装工程费", "安装工程费.金额"}, 
                    {"安装.主要材料费", "安装工程费.其中.主要材料费"}, 
                    {"安装.人工费", "安装工程费.其中.人工费"},
                    {"经济技术指标.单位", "技术经济指标.单位"}, 
                    {"经济技术指标.数量", "技术经济指标.数量"}, 
                    {"经济技术指标.指标", "技术经济指标.指标"}
                };
                return ss;
            }
            catch
            {
                // A failure anywhere above returns null, so a bad layout or missing column costs
                // only this one table in the wrapped list.
                return null;
            }
        }
        private static WelnoNorAgreementTable GetBudgetTableTwoAEX4Tender(ProjectEntity project, bool bShowAllCatalog = false)
        {
            try
            {
                List<TableStruct> tableStruct = new List<TableStruct>();
                tableStruct.Add(new TableStruct("序号", "序号", "字符串", -1, 40, 0, true));
                tableStruct.Add(new TableStruct("项目名称及规范", "工程项目名称", "字符串", -1, 200, 0, true));
                // The tender layout inserts a two-column equipment group at positions 2–4. Every
                // later GroupID is therefore two higher than in the non-tender layout: 5, 7 and 11
                // instead of 3, 5 and 9.
                tableStruct.Add(new TableStruct("", "乙供设备购置费", "分组头", -1, 120, 0, true));
                // A "计算式" column takes its value through FieldRelation from column EquipmentFeeB
                // of the report table, not from the expression text.
                tableStruct.Add(new TableStruct("乙供设备费+乙供设备运杂费", "乙供设备费", "计算式", 2, 60, 0, true));
                // 甲供设备运杂费 reads column EquipmentTransitFeeA through FieldRelation. That column is
                // not in the rename list of GetBudgetTableTwoA, so it keeps its report name.
                tableStruct.Add(new TableStruct("甲供设备运杂费", "甲供设备装卸及保管费", "实数", 2, 60, 0, true));
                tableStruct.Add(new TableStruct("", "安装工程费", "分组头", -1, 200, 0, true));
                tableStruct.Add(new TableStruct("安装工程费", "金额", "实数", 5, 60, 0, true));
                tableStruct.Add(new TableStruct("", "其中", "分组头", 5, 140, 0, true));
                tableStruct.Add(new TableStruct("安装.主要材料费", "主要材料费", "实数", 7, 80, 0, true));
                tableStruct.Add(new TableStruct("安装.人工费", "人工费", "实数", 7, 60, 0, true));
                tableStruct.Add(new TableStruct("合计", "合计", "实数", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("", "技术经济指标", "分组头", -1, 180, 0, true));
                tableStruct.Add(new TableStruct("经济技术指标.单位", "单位", "字符串", 11, 60, 0, true));
                tableStruct.Add(new TableStruct("经济技术指标.数量", "数量", "实数", 11, 60, 3, true));
                tableStruct.Add(new TableStruct("经济技术指标.指标", "指标", "实数", 11, 60, 2, true));
                tableStruct.Add(new TableStruct("费用编码", "费用编码", "字符串", -1, 60, 0, true));

                DataTable dt = GetBudgetTableTwoA(project, bShowAllCatalog);
                WelnoNorAgreementTable ss = new WelnoNorAgreementTable(tableStruct, dt);
                // Entries are added to the default dictionary one at a time. A duplicate key would
                // make Add throw, and the catch below would return null for the whole table.
                ss.FieldRelation.Add("项目名称及规范", "工程项目名称");
                ss.FieldRelation.Add("安装工程费", "安装工程费.金额");
                ss.FieldRelation.Add("乙供设备费+乙供设备运杂费", "EquipmentFeeB");
                ss.FieldRelation.Add("甲供设备运杂费", "EquipmentTransitFeeA");
                ss.FieldRelation.Add("安装.主要材料费", "安装工程费.其中.主要材料费");
                ss.FieldRelation.Add("安装.人工费", "安装工程费.其中.人工费");
                ss.FieldRelation.Add("经济技术指标.单位", "技术经济指标.单位");
                ss.FieldRelation.Add("经济技术指标.数量", "技术经济指标.数量");
                ss.FieldRelation.Add("经济技术指标.指标", "技术经济指标.指标");
                // The table is renamed after the wrapper is built, which works because the wrapper
                // holds the same DataTable instance.
                dt.TableName = "安装工程部分限价（报价）表（表二甲）";
                return ss;
            }
            catch
            {
                // A failure returns null, like the non-tender layout.
                return null;
            }
        }
        /// <summary>
        /// 建筑工程部分汇总表 表二乙
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        private static DataTable GetBudgetTableTwoB(ProjectEntity project, bool bShowAllCatalog = false)
        {
            BuildSubseGatherReportEntity buildSubse = new BuildSubseGatherReportEntity();
            buildSubse.ShowAllCatalog = bShowAllCatalog;
            buildSubse.BuildReportDataTable(project);
            DataTable dt = buildSubse.ReportDataTable;

            // Unlike two-A, the building table's equipment fee is nested under the building-cost
            // group as 建筑工程费.其中.设备费 and is not a separate top-level column.
            string[] fields = { "序号", "工程项目名称", "建筑工程费.金额", "建筑工程费.其中.设备费", "建筑工程费.其中.主要材料费", "建筑工程费.其中.人工费", "合计", "技术经济指标.单位", "技术经济指标.数量", "技术经济指标.指标", "费用编码" };
            string[] dataFields = { "OrderId", "Name", "TotalPrice", "EquipmentFee", "MaterialFee", "LaborFee", "TotalFund", "Unit", "Amount", "Norm", "ItemStatusCode" };
            dt = ChangeFieldName(dt, fields, dataFields);
            dt.TableName = "建筑工程部分汇总表（表二乙）";
            return dt;
        }
        private static WelnoNorAgreementTable GetBudgetTableTwoBEX(ProjectEntity project, bool isTender, bool bShowAllCatalog = false)
        {
            if (isTender)
            {
                return GetBudgetTableTwoBEX4Tender(project, bShowAllCatalog);
            }
            try
            {
                List<TableStruct> tableStruct = new List<TableStruct>();
                tableStruct.Add(new TableStruct("序号", "序号", "字符串", -1, 40, 0, true));
                tableStruct.Add(new TableStruct("项目名称及规范", "工程项目名称", "字符串", -1, 200, 0, true));
                // Here the building group header sits at position 2, so its children use 2, the
                // "其中" header at 4 is referenced by its three children, and the indicators use 9.
                tableStruct.Add(new TableStruct("", "建筑工程费", "分组头", -1, 240, 0, true));
                tableStruct.Add(new TableStruct("建筑工程费", "金额", "实数", 2, 60, 0, true));
                tableStruct.Add(new TableStruct("", "其中", "分组头", 2, 180, 0, true));
                // The layout field 设备购置费 has no column of that name, so FieldRelation below maps
                // it to 建筑工程费.其中.设备费.
                tableStruct.Add(new TableStruct("设备购置费", "设备费", "实数", 4, 50, 0, true));
                tableStruct.Add(new TableStruct("建筑.主要材料费", "主要材料费", "实数", 4, 80, 0, true));
                tableStruct.Add(new TableStruct("建筑.人工费", "人工费", "实数", 4, 50, 0, true));
                tableStruct.Add(new TableStruct("合计", "合计", "实数", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("", "技术经济指标", "分组头", -1, 180, 0, true));
                tableStruct.Add(new TableStruct("经济技术指标.单位", "单位", "字符串", 9, 60, 0, true));
                tableStruct.Add(new TableStruct("经济技术指标.数量", "数量", "实数", 9, 60, 3, true));
                tableStruct.Add(new TableStruct("经济技术指标.指标", "指标", "实数", 9, 60, 2, true));
                tableStruct.Add(new TableStruct("费用编码", "费用编码", "字符串", -1, 60, 0, true));

                // No title is set on this path, so the plain builder's 建筑工程部分汇总表（表二乙） stays.
                DataTable dt = GetBudgetTableTwoB(project, bShowAllCatalog);
                WelnoNorAgreementTable ss = new WelnoNorAgreementTable(tableStruct, dt);
                ss.FieldRelation = new Dictionary<string, string>()
                {
                    {"项目名称及规范", "工程项目名称"},
                    {"建筑工程费", "建筑工程费.金额"}, 
                    {"设备购置费", "建筑工程费.其中.设备费"},
                    {"建筑.主要材料费", "建筑工程费.其中.主要材料费"}, 
                    {"建筑.人工费", "建筑工程费.其中.人工费"},
                    {"经济技术指标.单位", "技术经济指标.单位"}, 
                    {"经济技术指标.数量", "技术经济指标.数量"}, 
                    {"经济技术指标.指标", "技术经济指标.指标"}
                };
                return ss;
            }
            catch
            {
                // A failure returns null for this table only.
                return null;
            }
        }
        private static WelnoNorAgreementTable GetBudgetTableTwoBEX4Tender(ProjectEntity project, bool bShowAllCatalog = false)
        {
            try
            {
                List<TableStruct> tableStruct = new List<TableStruct>();
                tableStruct.Add(new TableStruct("序号", "序号", "字符串", -1, 40, 0, true));
                tableStruct.Add(new TableStruct("项目名称及规范", "工程项目名称", "字符串", -1, 200, 0, true));
                // As in the installation tender layout, the inserted equipment group moves the
                // building headers to positions 5 and 7 and the indicator header to 11.
                tableStruct.Add(new TableStruct("", "乙供设备购置费", "分组头", -1, 120, 0, true));
                // The tender building layout puts equipment under its own group and leaves two
                // children under 其中, material and labor, with no 设备费 child.
                tableStruct.Add(new TableStruct("乙供设备费+乙供设备运杂费", "乙供设备费", "计算式", 2, 60, 0, true));
                tableStruct.Add(new TableStruct("甲供设备运杂费", "甲供设备装卸及保管费", "实数", 2, 60, 0, true));
                tableStruct.Add(new TableStruct("", "建筑工程费", "分组头", -1, 190, 0, true));
                tableStruct.Add(new TableStruct("建筑工程费", "金额", "实数", 5, 60, 0, true));
                tableStruct.Add(new TableStruct("", "其中", "分组头", 5, 130, 0, true));
                tableStruct.Add(new TableStruct("建筑.主要材料费", "主要材料费", "实数", 7, 80, 0, true));
                tableStruct.Add(new TableStruct("建筑.人工费", "人工费", "实数", 7, 50, 0, true));
                tableStruct.Add(new TableStruct("合计", "合计", "实数", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("", "技术经济指标", "分组头", -1, 180, 0, true));
                tableStruct.Add(new TableStruct("经济技术指标.单位", "单位", "字符串", 11, 60, 0, true));
                tableStruct.Add(new TableStruct("经济技术指标.数量", "数量", "实数", 11, 60, 3, true));
                tableStruct.Add(new TableStruct("经济技术指标.指标", "指标", "实数", 11, 60, 2, true));
                tableStruct.Add(new TableStruct("费用编码", "费用编码", "字符串", -1, 60, 0, true));

                // The data is the same table the non-tender layout uses; only the layout, the
                // relations and the title differ.
                DataTable dt = GetBudgetTableTwoB(project, bShowAllCatalog);
                WelnoNorAgreementTable ss = new WelnoNorAgreementTable(tableStruct, dt);
                ss.FieldRelation.Add("项目名称及规范", "工程项目名称");
                ss.FieldRelation.Add("建筑工程费", "建筑工程费.金额");
                ss.FieldRelation.Add("乙供设备费+乙供设备运杂费", "EquipmentFeeB");
                ss.FieldRelation.Add("甲供设备运杂费", "EquipmentTransitFeeA");
                ss.FieldRelation.Add("建筑.主要材料费", "建筑工程费.其中.主要材料费");
                ss.FieldRelation.Add("建筑.人工费", "建筑工程费.其中.人工费");
                ss.FieldRelation.Add("经济技术指标.单位", "技术经济指标.单位");
                ss.FieldRelation.Add("经济技术指标.数量", "技术经济指标.数量");
                ss.FieldRelation.Add("经济技术指标.指标", "技术经济指标.指标");
                dt.TableName = "建筑工程部分限价（报价）表（表二乙）";
                return ss;
            }
            catch
            {
                // A failure returns null for this table only.
                return null;
            }
        }
  
        /// <summary>
        /// 安装工程单位工程表 表三甲
        /// </summary>
        /// <param name="project"></param>
        private static DataTable GetBudgetTableThreeA(ProjectEntity project)
        {
            BillInstallAmountGatherReportEntity inst = new BillInstallAmountGatherReportEntity();
            inst.BuildReportDataTable(project);
            DataTable dt = inst.ReportDataTable;

            // Prices come in two groups: unit prices for equipment, main material, base price and
            // wages, then totals for equipment, main material, installation and wages.
            string[] fields = { "序号", "编制依据", "项目名称", "单位", "数量", "单价.设备", "单价.主要材料", "单价.定额基价", "单价.其中工资", "合价.设备", "合价.主要材料", "合价.安装费", "合价.其中工资" };
            string[] dataFields = { "CODE", "WEAVE_BASES", "ITEM_NAME", "UNIT", "AMOUNT", "EQUIPMENT_FUND", "MATERIAL", "PRICE", "MANPOWER_FUND", "TOTAL_EQUIPMENT", "TOTAL_MATERIAL", "TOTAL", "TOTAL_MANPOWER" };

            // Name and specification are joined with one space, and Trim drops that space when the
            // specification is empty. The basis and provider are joined with no separator.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // A DBNull cell becomes an empty string through ToString, so a row with no spec
                // keeps just its name. For example, "电缆" + " " + "" trims to "电缆".
                dt.Rows[i]["ITEM_NAME"] = ((dt.Rows[i]["ITEM_NAME"] ?? "").ToString() + " " + (dt.Rows[i]["ITEM_SPEC"] ?? "").ToString()).Trim();
                dt.Rows[i]["WEAVE_BASES"] = ((dt.Rows[i]["WEAVE_BASES"] ?? "").ToString() + (dt.Rows[i]["Provider"] ?? "").ToString()).Trim();
            }
            // Merging must come before the rename, because after ChangeFieldName the columns are
            // no longer called ITEM_NAME and WEAVE_BASES. ITEM_SPEC and Provider are not in
            // dataFields and keep their report names.
            dt = ChangeFieldName(dt, fields, dataFields);
            dt.TableName = "安装工程单位工程表（表三甲）";
            return dt;
        }
        /// <summary>
        /// 建筑工程单位工程表 表三乙
        /// </summary>
        /// <param name="project"></param>
        private static DataTable GetBudgetTableThreeB(ProjectEntity project)
        {
            BillBuildAmountGatherReportEntity build = new BillBuildAmountGatherReportEntity();
            build.BuildReportDataTable(project);
            DataTable dt = build.ReportDataTable;

            string[] fields = { "序号", "编制依据", "项目名称", "单位", "数量", "设备单价", "定额基价.金额", "定额基价.其中工资", "定额基价.其中主要材料", "设备费", "费用合计.金额", "费用合计.其中人工费", "费用合计.其中主要材料费" };
            // The source columns match table 3A but are mapped to building headings. SUBTOTAL
            // becomes the base-price amount, and MATERIAL is nested under the base price instead
            // of the unit price.
            string[] dataFields = { "CODE", "WEAVE_BASES", "ITEM_NAME", "UNIT", "AMOUNT", "EQUIPMENT_FUND", "SUBTOTAL", "MANPOWER_FUND", "MATERIAL", "TOTAL_EQUIPMENT", "TOTAL", "TOTAL_MANPOWER", "TOTAL_MATERIAL" };

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i]["ITEM_NAME"] = ((dt.Rows[i]["ITEM_NAME"] ?? "").ToString() + " " + (dt.Rows[i]["ITEM_SPEC"] ?? "").ToString()).Trim();
                // The provider is appended straight after the basis with no separator, and Trim
                // only strips the outer ends.
                dt.Rows[i]["WEAVE_BASES"] = ((dt.Rows[i]["WEAVE_BASES"] ?? "").ToString() + (dt.Rows[i]["Provider"] ?? "").ToString()).Trim();
            }
            // As in table 3A, the merge above has to run while the columns still have their report
            // names.
            dt = ChangeFieldName(dt, fields, dataFields);
            dt.TableName = "建筑工程单位工程表（表三乙）";
            return dt;
        }
        /// <summary>
        /// 拆除工程单位工程表 表三
        /// </summary>
        /// <param name="project"></param>
        private static DataTable GetBudgetTableThreeC(ProjectEntity project)
        {

            BackoutAmountGatherReportEntity backout = new BackoutAmountGatherReportEntity();
            backout.BuildReportDataTable(project);
            DataTable dt = backout.ReportDataTable;
            // The demolition table reuses the building headings and source names exactly, so its
            // printed layout matches table 3B.
            string[] fields = { "序号", "编制依据", "项目名称", "单位", "数量", "设备单价", "定额基价.金额", "定额基价.其中工资", "定额基价.其中主要材料", "设备费", "费用合计.金额", "费用合计.其中人工费", "费用合计.其中主要材料费" };
            string[] dataFields = { "CODE", "WEAVE_BASES", "ITEM_NAME", "UNIT", "AMOUNT", "EQUIPMENT_FUND", "SUBTOTAL", "MANPOWER_FUND", "MATERIAL", "TOTAL_EQUIPMENT", "TOTAL", "TOTAL_MANPOWER", "TOTAL_MATERIAL" };

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Unlike tables 3A and 3B, the demolition table does not append the provider to
                // the basis.
                dt.Rows[i]["ITEM_NAME"] = ((dt.Rows[i]["ITEM_NAME"] ?? "").ToString() + " " + (dt.Rows[i]["ITEM_SPEC"] ?? "").ToString()).Trim();
            }
            dt = ChangeFieldName(dt, fields, dataFields);
            // Unlike 3A and 3B, this title carries no table number.
            dt.TableName = "拆除工程单位工程表";
            return dt;
        }
        /// <summary>
        /// 其他费用表 表四
        /// </summary>
        /// <param name="project"></param>
        private static DataTable GetBudgetTableFour(ProjectEntity project)
        {
            OtherFundReportEntity otherFund = new OtherFundReportEntity();
            otherFund.BuildReportDataTable(project);
            DataTable dt = otherFund.ReportDataTable;

            string[] fields = { "序号", "代码", "费用名称", "费率", "说明", "合计", "计算式", "备注", "费用编码" };
            // OtherFeeCode becomes the sequence column 序号, while the short Code becomes 代码. The
            // blank check below reads OtherFeeCode, so it has to run before this array is applied.
            string[] dataFields = { "OtherFeeCode", "Code", "Name", "Rate", "WeaveBase", "TotalPrice", "Formula", "Remark", "ItemStatusCode" };
            // The extra columns are added before renaming so the output has the page-break flag,
            // unit and marker columns even though the report table lacks them.
            dt.Columns.Add("bNewPage", typeof(string));
            dt.Columns.Add("单位", typeof(string));
            dt.Columns.Add("标识", typeof(string));
            // The loop runs backwards because rows are removed inside it. Rows with a blank
            // sequence code are dropped, and every row is first flagged as not starting a new
            // page.
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                DataRow dr = dt.Rows[i];
                dr["bNewPage"] = "False";
                // A blank sequence code marks a row that is left out of the exported table.
                if (dr["OtherFeeCode"].ToString().IsBlank())
                {
                    dt.Rows.Remove(dr);
                }
            }
            // The added columns bNewPage, 单位 and 标识 are not in dataFields, so they keep the names
            // given above.
            dt = ChangeFieldName(dt, fields, dataFields);
            dt.TableName = "其他费用表";
            // The EX wrapper replaces this plain title with one that carries the table number.
            return dt;
        }
        /// <summary>
        /// 其他费用表 表四
        /// </summary>
        /// <param name="project"></param>
        private static WelnoNorAgreementTable GetBudgetTableFourEX(ProjectEntity project, bool isTender)
        {
            try
            {
                List<TableStruct> tableStruct = new List<TableStruct>();
                tableStruct.Add(new TableStruct("序号", "序号", "字符串", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("费用名称", "工程或费用项目名称", "字符串", -1, 150, 0, true));
                tableStruct.Add(new TableStruct("说明", "编制依据及计算说明", "字符串", -1, 250, 0, true));
                tableStruct.Add(new TableStruct("合计", "合价", "实数", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("费用编码", "费用编码", "字符串", -1, 60, 0, true));

                // Only five of the table's columns are described in the layout. The remaining
                // columns stay in the data but have no layout entry.
                DataTable dt = GetBudgetTableFour(project);
                // For example, a tender call sets 其他费用表限价（报价）（表四）. The settlement pass in
                // GetWelnoNorAgreementData first replaces the tender wording and then resets any
                // 表四 title to 其他费用表（表四）.
                dt.TableName = isTender ? "其他费用表限价（报价）（表四）" : "其他费用表（表四）";
                WelnoNorAgreementTable ss = new WelnoNorAgreementTable(tableStruct, dt);
                return ss;
            }
            catch
            {
                // A failure returns null for table four.
                return null;
            }
        }
        /// <summary>
        /// 经济指标表 表五
        /// </summary>
        /// <param name="project"></param>
        private static DataTable GetBudgetTableFive(ProjectEntity project)
        {
            // Clone copies only the column schema of the cached definition, so each call gets its
            // own table with exactly one empty row to fill.
            DataTable dt = GetTableFiveDataTable().Clone();
            // The row is added before SetTableFiveValue runs because that method writes only to
            // Rows[0] and never adds a row itself.
            DataRow dr = dt.NewRow();
            dt.Rows.Add(dr);

            // Every assignment in SetTableFiveValue names a column of the cached schema; a name
            // missing from it throws here.
            SetTableFiveValue(dt, project);

            // The same title is used in both exports; GetVars reads this table's columns but
            // ignores the title.
            dt.TableName = "经济指标表（表五）";
            return dt;
        }
        /// <summary>
        /// 获取表五DataTable定义信息
        /// </summary>
        /// <returns></returns>
        private static DataTable GetTableFiveDataTable()
        {
            // The schema is built lazily on first use and then reused. Column names here must
            // match the keys written in SetTableFiveValue, or the assignment throws.
            if (m_tableFiveDataTable == null)
            {
                // Every column is a string, so index values and parsed numbers are stored as text,
                // and a value such as "0" from GetNumFromString stays a string.
                m_tableFiveDataTable = new DataTable();

                m_tableFiveDataTable.Columns.Add("本期建设容量", typeof(string));
                m_tableFiveDataTable.Columns.Add("规划容量", typeof(string));
                m_tableFiveDataTable.Columns.Add("站区占地", typeof(string));

                m_tableFiveDataTable.Columns.Add("站区自然条件.地耐力", typeof(string));
                m_tableFiveDataTable.Columns.Add("站区自然条件.地震烈度", typeof(string));
                m_tableFiveDataTable.Columns.Add("站区自然条件.地下水位", typeof(string));
                m_tableFiveDataTable.Columns.Add("站区自然条件.最低温度", typeof(string));
                m_tableFiveDataTable.Columns.Add("站区自然条件.污秽等级", typeof(string));

                m_tableFiveDataTable.Columns.Add("站区主要建筑.建筑面积", typeof(string));
                m_tableFiveDataTable.Columns.Add("站区主要建筑.建筑结构形式", typeof(string));
                m_tableFiveDataTable.Columns.Add("站区主要建筑.采暖方式", typeof(string));
                m_tableFiveDataTable.Columns.Add("站区主要建筑.进站道路", typeof(string));

                // Device groups store a model, a count and a price. Count and price come from one
                // combined source value that SetTableFiveValue splits on "、".
                m_tableFiveDataTable.Columns.Add("主要设备型号、规格、台数.设备名称.变压器.型号", typeof(string));
                m_tableFiveDataTable.Columns.Add("主要设备型号、规格、台数.设备名称.变压器.台数", typeof(string));
                m_tableFiveDataTable.Columns.Add("主要设备型号、规格、台数.设备名称.变压器.单价", typeof(string));

                m_tableFiveDataTable.Columns.Add("主要设备型号、规格、台数.设备名称.断路器.型号", typeof(string));
                m_tableFiveDataTable.Columns.Add("主要设备型号、规格、台数.设备名称.断路器.台数", typeof(string));
                m_tableFiveDataTable.Columns.Add("主要设备型号、规格、台数.设备名称.断路器.单价", typeof(string));

                // Current and planned inlet and outlet scales sit side by side, each with a 10 kV
                // inlet and an under-1 kV outlet.
                m_tableFiveDataTable.Columns.Add("进出线规模.本期建设规模.10KV进线", typeof(string));
                m_tableFiveDataTable.Columns.Add("进出线规模.本期建设规模.1KV以下出线", typeof(string));

                m_tableFiveDataTable.Columns.Add("进出线规模.规划建设规模.10KV进线", typeof(string));
                m_tableFiveDataTable.Columns.Add("进出线规模.规划建设规模.1KV以下出线", typeof(string));

                m_tableFiveDataTable.Columns.Add("建筑工程量统计.建筑钢材", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程量统计.木材", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程量统计.水泥", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程量统计.建筑铁件", typeof(string));

                m_tableFiveDataTable.Columns.Add("安装工程量统计.镀锌钢管", typeof(string));
                m_tableFiveDataTable.Columns.Add("安装工程量统计.1KV动力电缆", typeof(string));
                m_tableFiveDataTable.Columns.Add("安装工程量统计.控制电缆", typeof(string));

                m_tableFiveDataTable.Columns.Add("配电站（开关站).主要造价指标.建筑工程费", typeof(string));
                m_tableFiveDataTable.Columns.Add("配电站（开关站).主要造价指标.设备购置费", typeof(string));
                m_tableFiveDataTable.Columns.Add("配电站（开关站).主要造价指标.安装工程费", typeof(string));
                m_tableFiveDataTable.Columns.Add("配电站（开关站).主要造价指标.建设场地征用及补偿费", typeof(string));

                // Two box-substation slots, suffixed 1 and 2, each hold model, 10 kV inlet,
                // under-1 kV outlet, count and price.
                m_tableFiveDataTable.Columns.Add("箱式变电站.型号1", typeof(string));
                m_tableFiveDataTable.Columns.Add("箱式变电站.10KV进线1", typeof(string));
                m_tableFiveDataTable.Columns.Add("箱式变电站.1KV以下出线1", typeof(string));
                m_tableFiveDataTable.Columns.Add("箱式变电站.台数1", typeof(string));
                m_tableFiveDataTable.Columns.Add("箱式变电站.单价1", typeof(string));
                m_tableFiveDataTable.Columns.Add("箱式变电站.型号2", typeof(string));
                m_tableFiveDataTable.Columns.Add("箱式变电站.10KV进线2", typeof(string));
                m_tableFiveDataTable.Columns.Add("箱式变电站.1KV以下出线2", typeof(string));
                m_tableFiveDataTable.Columns.Add("箱式变电站.台数2", typeof(string));
                m_tableFiveDataTable.Columns.Add("箱式变电站.单价2", typeof(string));

                m_tableFiveDataTable.Columns.Add("开闭柜.型号", typeof(string));
                m_tableFiveDataTable.Columns.Add("开闭柜.进线", typeof(string));
                m_tableFiveDataTable.Columns.Add("开闭柜.出线", typeof(string));
                m_tableFiveDataTable.Columns.Add("开闭柜.台数", typeof(string));
                m_tableFiveDataTable.Columns.Add("开闭柜.单价", typeof(string));

                m_tableFiveDataTable.Columns.Add("电缆分接箱.型号", typeof(string));
                m_tableFiveDataTable.Columns.Add("电缆分接箱.进线", typeof(string));
                m_tableFiveDataTable.Columns.Add("电缆分接箱.出线", typeof(string));
                m_tableFiveDataTable.Columns.Add("电缆分接箱.台数", typeof(string));
                m_tableFiveDataTable.Columns.Add("电缆分接箱.单价", typeof(string));

                m_tableFiveDataTable.Columns.Add("成套式变电站.主要造价指标.建筑工程费", typeof(string));
                m_tableFiveDataTable.Columns.Add("成套式变电站.主要造价指标.设备购置费", typeof(string));
                m_tableFiveDataTable.Columns.Add("成套式变电站.主要造价指标.安装工程费", typeof(string));
                m_tableFiveDataTable.Columns.Add("成套式变电站.主要造价指标.箱变基础型式", typeof(string));

                m_tableFiveDataTable.Columns.Add("气候条件.风速", typeof(string));
                m_tableFiveDataTable.Columns.Add("气候条件.覆冰", typeof(string));
                m_tableFiveDataTable.Columns.Add("气候条件.平均海拔", typeof(string));
                m_tableFiveDataTable.Columns.Add("气候条件.污秽等级", typeof(string));

                // The 10 kV and 1 kV line groups have identical column sets, so SetTableFiveValue
                // fills them with parallel code.
                m_tableFiveDataTable.Columns.Add("10KV线路.起点", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV线路.终点", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV线路.线路长度", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV线路.其中：单回", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV线路.其中：双回", typeof(string));

                m_tableFiveDataTable.Columns.Add("10KV线路.地形分布：平地", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV线路.地形分布：丘陵", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV线路.地形分布：河网", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV线路.地形分布：泥沼", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV线路.地形分布：山地", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV线路.地形分布：高山", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV线路.地形分布：峻岭", typeof(string));

                m_tableFiveDataTable.Columns.Add("10KV线路.杆塔总数", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV线路.其中：角钢塔", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV线路.其中：钢管塔", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV线路.其中：混凝土杆", typeof(string));

                // The 数量 column is always written empty, while the two model columns are parsed
                // from one comma list.
                m_tableFiveDataTable.Columns.Add("10KV线路.导线型号.数量", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV线路.导线型号1", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV线路.导线型号2", typeof(string));

                m_tableFiveDataTable.Columns.Add("1KV线路.起点", typeof(string));
                m_tableFiveDataTable.Columns.Add("1KV线路.终点", typeof(string));
                m_tableFiveDataTable.Columns.Add("1KV线路.线路长度", typeof(string));
                m_tableFiveDataTable.Columns.Add("1KV线路.其中：单回", typeof(string));
                m_tableFiveDataTable.Columns.Add("1KV线路.其中：双回", typeof(string));

                m_tableFiveDataTable.Columns.Add("1KV线路.地形分布：平地", typeof(string));
                m_tableFiveDataTable.Columns.Add("1KV线路.地形分布：丘陵", typeof(string));
                m_tableFiveDataTable.Columns.Add("1KV线路.地形分布：河网", typeof(string));
                m_tableFiveDataTable.Columns.Add("1KV线路.地形分布：泥沼", typeof(string));
                m_tableFiveDataTable.Columns.Add("1KV线路.地形分布：山地", typeof(string));
                m_tableFiveDataTable.Columns.Add("1KV线路.地形分布：高山", typeof(string));
                m_tableFiveDataTable.Columns.Add("1KV线路.地形分布：峻岭", typeof(string));

                m_tableFiveDataTable.Columns.Add("1KV线路.杆塔总数", typeof(string));
                m_tableFiveDataTable.Columns.Add("1KV线路.其中：角钢塔", typeof(string));
                m_tableFiveDataTable.Columns.Add("1KV线路.其中：钢管塔", typeof(string));
                m_tableFiveDataTable.Columns.Add("1KV线路.其中：混凝土杆", typeof(string));

                m_tableFiveDataTable.Columns.Add("1KV线路.导线型号.数量", typeof(string));
                m_tableFiveDataTable.Columns.Add("1KV线路.导线型号1", typeof(string));
                m_tableFiveDataTable.Columns.Add("1KV线路.导线型号2", typeof(string));

                m_tableFiveDataTable.Columns.Add("杆上变配电配置.架设方式", typeof(string));
                m_tableFiveDataTable.Columns.Add("杆上变配电配置.变压器型号", typeof(string));
                m_tableFiveDataTable.Columns.Add("杆上变配电配置.变压器.单价", typeof(string));
                m_tableFiveDataTable.Columns.Add("杆上变配电配置.开关型号", typeof(string));
                m_tableFiveDataTable.Columns.Add("杆上变配电配置.开关.单价", typeof(string));
                m_tableFiveDataTable.Columns.Add("杆上变配电配置.配电柜型号", typeof(string));
                m_tableFiveDataTable.Columns.Add("杆上变配电配置.配电柜.单价", typeof(string));

                m_tableFiveDataTable.Columns.Add("进户电能计量.计量表箱型号1", typeof(string));
                m_tableFiveDataTable.Columns.Add("进户电能计量.计量表箱.单价1", typeof(string));
                m_tableFiveDataTable.Columns.Add("进户电能计量.计量表箱型号2", typeof(string));
                m_tableFiveDataTable.Columns.Add("进户电能计量.计量表箱.单价2", typeof(string));

                m_tableFiveDataTable.Columns.Add("本体造价指标.建筑工程费", typeof(string));
                m_tableFiveDataTable.Columns.Add("本体造价指标.安装工程费", typeof(string));

                m_tableFiveDataTable.Columns.Add("工程概况.起点", typeof(string));
                m_tableFiveDataTable.Columns.Add("工程概况.终点", typeof(string));
                m_tableFiveDataTable.Columns.Add("工程概况.线路长度", typeof(string));

                m_tableFiveDataTable.Columns.Add("工程概况.布置方式:直埋", typeof(string));
                m_tableFiveDataTable.Columns.Add("工程概况.布置方式:沟道铺设", typeof(string));
                m_tableFiveDataTable.Columns.Add("工程概况.布置方式:隧道铺设", typeof(string));
                m_tableFiveDataTable.Columns.Add("工程概况.布置方式:排管铺设", typeof(string));

                m_tableFiveDataTable.Columns.Add("建筑工程.直埋电缆.顶管", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程.直埋电缆.拉管", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程.直埋电缆.建筑工程费", typeof(string));

                m_tableFiveDataTable.Columns.Add("建筑工程.电缆沟道.长", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程.电缆沟道.宽", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程.电缆沟道.高", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程.电缆沟道.土石方工程量", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程.电缆沟道.混凝土砌筑工程量", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程.电缆沟道.钢筋、铁件耗量", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程.电缆沟道.建筑工程费", typeof(string));

                m_tableFiveDataTable.Columns.Add("建筑工程.电缆隧道.长", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程.电缆隧道.宽", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程.电缆隧道.高", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程.电缆隧道.土石方工程量", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程.电缆隧道.混凝土砌筑工程量", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程.电缆隧道.钢筋、铁件耗量", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程.电缆隧道.建筑工程费", typeof(string));

                m_tableFiveDataTable.Columns.Add("建筑工程.电缆排管.排管型号", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程.电缆排管.土石方工程量", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程.电缆排管.排管单价", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程.电缆排管.建筑工程费", typeof(string));

                m_tableFiveDataTable.Columns.Add("建筑工程.电缆井.直线井", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程.电缆井.转角井", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程.电缆井.三通井", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程.电缆井.四通井", typeof(string));
                m_tableFiveDataTable.Columns.Add("建筑工程.电缆井.建筑工程费", typeof(string));

                // Four cable slots are filled from up to four "；"-separated entries of a single
                // source value.
                m_tableFiveDataTable.Columns.Add("10KV电缆敷设.电缆.导线型号1", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV电缆敷设.电缆.单价1", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV电缆敷设.电缆.导线型号2", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV电缆敷设.电缆.单价2", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV电缆敷设.电缆.导线型号3", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV电缆敷设.电缆.单价3", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV电缆敷设.电缆.导线型号4", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV电缆敷设.电缆.单价4", typeof(string));

                // Terminal heads and middle joints each have a model column and a separate price
                // column.
                m_tableFiveDataTable.Columns.Add("10KV电缆敷设.电缆头.终端头", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV电缆敷设.电缆头.终端头.单价", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV电缆敷设.电缆头.中间接头", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV电缆敷设.电缆头.中间接头.单价", typeof(string));

                m_tableFiveDataTable.Columns.Add("10KV电缆敷设.电缆桥（支）架.电缆桥（支）架", typeof(string));
                m_tableFiveDataTable.Columns.Add("10KV电缆敷设.电缆桥（支）架.电缆支架", typeof(string));

                m_tableFiveDataTable.Columns.Add("10KV电缆敷设.本体造价指标.安装工程费", typeof(string));

                // Under-1 kV cable has two fixed size columns, read by position from a comma list.
                m_tableFiveDataTable.Columns.Add("1KV以下电缆敷设.电缆.YJV-30导线", typeof(string));
                m_tableFiveDataTable.Columns.Add("1KV以下电缆敷设.电缆.YJV-50导线", typeof(string));

                m_tableFiveDataTable.Columns.Add("1KV以下电缆敷设.电缆桥（支）架.电缆桥（支）架", typeof(string));
                m_tableFiveDataTable.Columns.Add("1KV以下电缆敷设.电缆桥（支）架.电缆桥架", typeof(string));
                m_tableFiveDataTable.Columns.Add("1KV以下电缆敷设.电缆桥（支）架.电缆支架", typeof(string));

                m_tableFiveDataTable.Columns.Add("1KV以下电缆敷设.本体造价指标.安装工程费", typeof(string));

                m_tableFiveDataTable.Columns.Add("避雷接地.避雷器型号", typeof(string));
                m_tableFiveDataTable.Columns.Add("避雷接地.避雷器单价", typeof(string));
                m_tableFiveDataTable.Columns.Add("避雷接地.接地方式", typeof(string));
                m_tableFiveDataTable.Columns.Add("避雷接地.接地模块单价", typeof(string));

                m_tableFiveDataTable.Columns.Add("技术配置.调度方式", typeof(string));
                m_tableFiveDataTable.Columns.Add("技术配置.通信方式", typeof(string));
                m_tableFiveDataTable.Columns.Add("技术配置.通信设备型号", typeof(string));
                m_tableFiveDataTable.Columns.Add("技术配置.通信设备价", typeof(string));
                m_tableFiveDataTable.Columns.Add("技术配置.光缆型号", typeof(string));
                m_tableFiveDataTable.Columns.Add("技术配置.光缆单价", typeof(string));

                // This is the final column. GetVars copies table five's columns in this order, so
                // new columns added here also appear at the end of the variables table.
                m_tableFiveDataTable.Columns.Add("计量抄表方式", typeof(string));
            }

            return m_tableFiveDataTable;
        }
        /// <summary>
        /// 设定表五数据
        /// </summary>
        /// <param name="dtFive"></param>
        /// <param name="project"></param>
        private static void SetTableFiveValue(DataTable dtFive, ProjectEntity project)
        {
            //项目概况
            dtFive.Rows[0]["本期建设容量"] = FindTechFinancialTargetValue("ConstructCapacity", project);
            // Each plain field is looked up by its index key without the "text" prefix, which
            // FindTechFinancialTargetValue adds itself. A key no sheet holds writes an empty
            // string.
            dtFive.Rows[0]["规划容量"] = FindTechFinancialTargetValue("PlanCapacity", project);
            dtFive.Rows[0]["站区占地"] = FindTechFinancialTargetValue("StationArea", project);
            dtFive.Rows[0]["站区自然条件.地耐力"] = FindTechFinancialTargetValue("GroundEndurance", project);
            dtFive.Rows[0]["站区自然条件.地震烈度"] = FindTechFinancialTargetValue("EarthquakeIntensity", project);
            dtFive.Rows[0]["站区自然条件.地下水位"] = FindTechFinancialTargetValue("GroundwaterLevel", project);
            dtFive.Rows[0]["站区自然条件.最低温度"] = FindTechFinancialTargetValue("LowestTemperature", project);
            dtFive.Rows[0]["站区自然条件.污秽等级"] = FindTechFinancialTargetValue("PollutionLevel", project);

            //站区主要建筑
            dtFive.Rows[0]["站区主要建筑.建筑面积"] = FindTechFinancialTargetValue("BuildingArea", project);
            dtFive.Rows[0]["站区主要建筑.建筑结构形式"] = FindTechFinancialTargetValue("BuildingStructure", project);
            dtFive.Rows[0]["站区主要建筑.采暖方式"] = FindTechFinancialTargetValue("HeatingMode", project);
            dtFive.Rows[0]["站区主要建筑.进站道路"] = FindTechFinancialTargetValue("RoadArea", project);

            //主要设备
            dtFive.Rows[0]["主要设备型号、规格、台数.设备名称.变压器.型号"] = FindTechFinancialTargetValue("TransformerSpec", project);
            // The stored value holds count and price separated by "、". For example, "2、85000"
            // gives count "2" and price "85000". A value without the separator leaves the price
            // empty.
            string strTransformerPrice1 = FindTechFinancialTargetValue("TransformerQtyPrice", project);
            // Split on an empty value returns a one-element array holding "", so a missing value
            // gives an empty count and an empty price rather than an error.
            string[] arrTransformerPrice1 = strTransformerPrice1.Split('、');
            dtFive.Rows[0]["主要设备型号、规格、台数.设备名称.变压器.台数"] = arrTransformerPrice1.Length > 0 ? arrTransformerPrice1[0] : "";
            dtFive.Rows[0]["主要设备型号、规格、台数.设备名称.变压器.单价"] = arrTransformerPrice1.Length > 1 ? arrTransformerPrice1[1] : "";

            dtFive.Rows[0]["主要设备型号、规格、台数.设备名称.断路器.型号"] = FindTechFinancialTargetValue("BreakerSpec", project);
            // The breaker value uses the same count、price format as the transformer value, e.g.
            // "4、12000" gives count 4 and price 12000.
            string strTransformerPrice2 = FindTechFinancialTargetValue("BreakerQtyPrice", project);
            string[] arrTransformerPrice2 = strTransformerPrice2.Split('、');
            dtFive.Rows[0]["主要设备型号、规格、台数.设备名称.断路器.台数"] = arrTransformerPrice2.Length > 0 ? arrTransformerPrice2[0] : "";
            dtFive.Rows[0]["主要设备型号、规格、台数.设备名称.断路器.单价"] = arrTransformerPrice2.Length > 1 ? arrTransformerPrice2[1] : "";

            //进出线规模
            dtFive.Rows[0]["进出线规模.本期建设规模.10KV进线"] = FindTechFinancialTargetValue("ConstructInTenkv", project);
            dtFive.Rows[0]["进出线规模.本期建设规模.1KV以下出线"] = FindTechFinancialTargetValue("ConstructOutOnekv", project);
            dtFive.Rows[0]["进出线规模.规划建设规模.10KV进线"] = FindTechFinancialTargetValue("PlanInTenkv", project);
            // Planned scale uses the same two columns as the current scale, each read directly
            // with no parsing.
            dtFive.Rows[0]["进出线规模.规划建设规模.1KV以下出线"] = FindTechFinancialTargetValue("PlanOutOnekv", project);

            //建筑工程统计
            dtFive.Rows[0]["建筑工程量统计.建筑钢材"] = FindTechFinancialTargetValue("Steel", project);
            dtFive.Rows[0]["建筑工程量统计.木材"] = FindTechFinancialTargetValue("Timber", project);
            dtFive.Rows[0]["建筑工程量统计.水泥"] = FindTechFinancialTargetValue("Cement", project);
            dtFive.Rows[0]["建筑工程量统计.建筑铁件"] = FindTechFinancialTargetValue("Iron", project);

            //安装工程量统计
            dtFive.Rows[0]["安装工程量统计.镀锌钢管"] = FindTechFinancialTargetValue("GalvanizedSteel", project);
            dtFive.Rows[0]["安装工程量统计.1KV动力电缆"] = FindTechFinancialTargetValue("PowerCableOnekv", project);
            dtFive.Rows[0]["安装工程量统计.控制电缆"] = FindTechFinancialTargetValue("ControlCable", project);

            //配电站(开关站)
            dtFive.Rows[0]["配电站（开关站).主要造价指标.建筑工程费"] = FindTechFinancialTargetValue("SubstationConstructionCost", project);
            dtFive.Rows[0]["配电站（开关站).主要造价指标.设备购置费"] = FindTechFinancialTargetValue("EquipmentCosts", project);
            dtFive.Rows[0]["配电站（开关站).主要造价指标.安装工程费"] = FindTechFinancialTargetValue("SubstationInstallationCost", project);
            dtFive.Rows[0]["配电站（开关站).主要造价指标.建设场地征用及补偿费"] = FindTechFinancialTargetValue("LandCompensation", project);

            dtFive.Rows[0]["箱式变电站.型号1"] = FindTechFinancialTargetValue("BoxSubstationTypea", project);
            dtFive.Rows[0]["箱式变电站.10KV进线1"] = FindTechFinancialTargetValue("BoxSubstationTenkvIna", project);
            dtFive.Rows[0]["箱式变电站.1KV以下出线1"] = FindTechFinancialTargetValue("BoxSubstationOnekvOuta", project);
            dtFive.Rows[0]["箱式变电站.台数1"] = FindTechFinancialTargetValue("BoxSubstationQtya", project);
            dtFive.Rows[0]["箱式变电站.单价1"] = FindTechFinancialTargetValue("BoxSubstationPricea", project);
            dtFive.Rows[0]["箱式变电站.型号2"] = FindTechFinancialTargetValue("BoxSubstationSpecb", project);
            dtFive.Rows[0]["箱式变电站.10KV进线2"] = FindTechFinancialTargetValue("BoxSubstationTenkvInb", project);
            dtFive.Rows[0]["箱式变电站.1KV以下出线2"] = FindTechFinancialTargetValue("BoxSubstationOnekvOutb", project);
            dtFive.Rows[0]["箱式变电站.台数2"] = FindTechFinancialTargetValue("BoxSubstationQtyb", project);
            dtFive.Rows[0]["箱式变电站.单价2"] = FindTechFinancialTargetValue("BoxSubstationPriceb", project);

            dtFive.Rows[0]["开闭柜.型号"] = FindTechFinancialTargetValue("SwitchgearSpec", project);
            dtFive.Rows[0]["开闭柜.进线"] = FindTechFinancialTargetValue("SwitchgearIn", project);
            dtFive.Rows[0]["开闭柜.出线"] = FindTechFinancialTargetValue("SwitchgearOut", project);
            dtFive.Rows[0]["开闭柜.台数"] = FindTechFinancialTargetValue("SwitchgearQty", project);
            dtFive.Rows[0]["开闭柜.单价"] = FindTechFinancialTargetValue("SwitchgearPrice", project);

            dtFive.Rows[0]["电缆分接箱.型号"] = FindTechFinancialTargetValue("CableBoxSpec", project);
            dtFive.Rows[0]["电缆分接箱.进线"] = FindTechFinancialTargetValue("CableBoxIn", project);
            dtFive.Rows[0]["电缆分接箱.出线"] = FindTechFinancialTargetValue("CableBoxOut", project);
            dtFive.Rows[0]["电缆分接箱.台数"] = FindTechFinancialTargetValue("CableBoxQty", project);
            dtFive.Rows[0]["电缆分接箱.单价"] = FindTechFinancialTargetValue("CableBoxPrice", project);

            dtFive.Rows[0]["成套式变电站.主要造价指标.建筑工程费"] = FindTechFinancialTargetValue("IntegratedSubsConstCost", project);
            dtFive.Rows[0]["成套式变电站.主要造价指标.设备购置费"] = FindTechFinancialTargetValue("IntegratedSubsEquiCosts", project);
            dtFive.Rows[0]["成套式变电站.主要造价指标.安装工程费"] = FindTechFinancialTargetValue("IntegratedSubsInstCost", project);
            dtFive.Rows[0]["成套式变电站.主要造价指标.箱变基础型式"] = FindTechFinancialTargetValue("GroundworkType", project);

            //10KV线路
            dtFive.Rows[0]["气候条件.风速"] = FindTechFinancialTargetValue("WindVelocity", project);
            dtFive.Rows[0]["气候条件.覆冰"] = FindTechFinancialTargetValue("IcingThickness", project);
            dtFive.Rows[0]["气候条件.平均海拔"] = FindTechFinancialTargetValue("AverageAltitude", project);
            dtFive.Rows[0]["气候条件.污秽等级"] = FindTechFinancialTargetValue("AerialPollutionLevel", project);

            dtFive.Rows[0]["10KV线路.起点"] = FindTechFinancialTargetValue("LineStartTenkv", project);
            dtFive.Rows[0]["10KV线路.终点"] = FindTechFinancialTargetValue("LineEndTenkv", project);
            dtFive.Rows[0]["10KV线路.线路长度"] = FindTechFinancialTargetValue("LineLengthTenkv", project);
            // The value is split on the full-width comma. Each part is read as the number after
            // its first "回", and a missing part yields "0".
            string strOverLoop1 = FindTechFinancialTargetValue("LineLoopTenkv", project);
            string[] arrOverLoop1 = strOverLoop1.Split('，');
            // For example, "单回3，双回1" splits into "单回3" and "双回1". Taking the text after each "回"
            // gives 3 and 1; an input with only one part gives "0" for double circuit.
            dtFive.Rows[0]["10KV线路.其中：单回"] = GetNumFromString(arrOverLoop1, 0, "回");
            dtFive.Rows[0]["10KV线路.其中：双回"] = GetNumFromString(arrOverLoop1, 1, "回");

            dtFive.Rows[0]["10KV线路.地形分布：平地"] = FindTechFinancialTargetValue("LinePlainsTenkv", project);
            dtFive.Rows[0]["10KV线路.地形分布：丘陵"] = FindTechFinancialTargetValue("LineHillyTenkv", project);
            dtFive.Rows[0]["10KV线路.地形分布：河网"] = FindTechFinancialTargetValue("LineRiverwayTenkv", project);
            dtFive.Rows[0]["10KV线路.地形分布：泥沼"] = FindTechFinancialTargetValue("LineQuagTenkv", project);
            dtFive.Rows[0]["10KV线路.地形分布：山地"] = FindTechFinancialTargetValue("LineUplandTenkv", project);
            dtFive.Rows[0]["10KV线路.地形分布：高山"] = FindTechFinancialTargetValue("LineMountainsTenkv", project);
            dtFive.Rows[0]["10KV线路.地形分布：峻岭"] = FindTechFinancialTargetValue("LineCityTenkv", project);

            // The tower total is copied as stored and is not compared with the sum of the three
            // parsed tower counts below.
            dtFive.Rows[0]["10KV线路.杆塔总数"] = FindTechFinancialTargetValue("LinePolesTenkv", project);
            // The parts are expected in a fixed order: angle-steel towers, steel-pipe towers, then
            // concrete poles. For example, "角钢塔12，钢管塔3" gives 12, 3 and "0".
            string strPolesList1 = FindTechFinancialTargetValue("LinePolesListTenkv", project);
            string[] arrPolesList1 = strPolesList1.Split('，');
            dtFive.Rows[0]["10KV线路.其中：角钢塔"] = GetNumFromString(arrPolesList1, 0, "角钢塔");
            dtFive.Rows[0]["10KV线路.其中：钢管塔"] = GetNumFromString(arrPolesList1, 1, "钢管塔");
            dtFive.Rows[0]["10KV线路.其中：混凝土杆"] = GetNumFromString(arrPolesList1, 2, "混凝土杆");

            string strConduct1 = FindTechFinancialTargetValue("LineSpecAndQtyTenkv", project);
            string[] arrConduct1 = strConduct1.Split('，');
            // There is no source value for this column, so it is always written empty.
            dtFive.Rows[0]["10KV线路.导线型号.数量"] = "";
            // An empty source value splits into one empty part, so both model columns become "0"
            // through GetNumFromString rather than an empty string.
            dtFive.Rows[0]["10KV线路.导线型号1"] = GetNumFromString(arrConduct1, 0, "导线型号");
            dtFive.Rows[0]["10KV线路.导线型号2"] = GetNumFromString(arrConduct1, 1, "导线型号");

            //1KV线路
            dtFive.Rows[0]["1KV线路.起点"] = FindTechFinancialTargetValue("LineStartOnekv", project);
            dtFive.Rows[0]["1KV线路.终点"] = FindTechFinancialTargetValue("LineEndOnekv", project);
            dtFive.Rows[0]["1KV线路.线路长度"] = FindTechFinancialTargetValue("LineLengthOnekv", project);
            string strOverLoop2 = FindTechFinancialTargetValue("LineLoopOnekv", project);
            string[] arrOverLoop2 = strOverLoop2.Split('，');
            // Same "回" parsing as the 10 kV line, applied to the 1 kV loop value.
            dtFive.Rows[0]["1KV线路.其中：单回"] = GetNumFromString(arrOverLoop2, 0, "回");
            dtFive.Rows[0]["1KV线路.其中：双回"] = GetNumFromString(arrOverLoop2, 1, "回");

            dtFive.Rows[0]["1KV线路.地形分布：平地"] = FindTechFinancialTargetValue("LinePlainsOnekv", project);
            dtFive.Rows[0]["1KV线路.地形分布：丘陵"] = FindTechFinancialTargetValue("LineHillyOnekv", project);
            dtFive.Rows[0]["1KV线路.地形分布：河网"] = FindTechFinancialTargetValue("LineRiverwayOnekv", project);
            dtFive.Rows[0]["1KV线路.地形分布：泥沼"] = FindTechFinancialTargetValue("LineQuagOnekv", project);
            dtFive.Rows[0]["1KV线路.地形分布：山地"] = FindTechFinancialTargetValue("LineUplandOnekv", project);
            dtFive.Rows[0]["1KV线路.地形分布：高山"] = FindTechFinancialTargetValue("LineMountainsOnekv", project);
            dtFive.Rows[0]["1KV线路.地形分布：峻岭"] = FindTechFinancialTargetValue("LineCityOnekv", project);

            dtFive.Rows[0]["1KV线路.杆塔总数"] = FindTechFinancialTargetValue("LinePolesOnekv", project);
            string strPolesList2 = FindTechFinancialTargetValue("LinePolesListOnekv", project);
            string[] arrPolesList2 = strPolesList2.Split('，');
            // Same fixed order as the 10 kV tower list: angle steel, steel pipe, then concrete
            // pole.
            dtFive.Rows[0]["1KV线路.其中：角钢塔"] = GetNumFromString(arrPolesList2, 0, "角钢塔");
            dtFive.Rows[0]["1KV线路.其中：钢管塔"] = GetNumFromString(arrPolesList2, 1, "钢管塔");
            dtFive.Rows[0]["1KV线路.其中：混凝土杆"] = GetNumFromString(arrPolesList2, 2, "混凝土杆");

            string strConduct2 = FindTechFinancialTargetValue("LineSpecAndQtyOnekv", project);
            string[] arrConduct2 = strConduct2.Split('，');
            // As on the 10 kV line, there is no source for the conductor count, so it is written
            // empty.
            dtFive.Rows[0]["1KV线路.导线型号.数量"] = "";
            dtFive.Rows[0]["1KV线路.导线型号1"] = GetNumFromString(arrConduct2, 0, "导线型号");
            dtFive.Rows[0]["1KV线路.导线型号2"] = GetNumFromString(arrConduct2, 1, "导线型号");

            //杆上变
            dtFive.Rows[0]["杆上变配电配置.架设方式"] = FindTechFinancialTargetValue("PoleTransformerType", project);
            dtFive.Rows[0]["杆上变配电配置.变压器型号"] = FindTechFinancialTargetValue("PoleTransformerSpec", project);
            dtFive.Rows[0]["杆上变配电配置.变压器.单价"] = FindTechFinancialTargetValue("PoleTransformerPrice", project);
            dtFive.Rows[0]["杆上变配电配置.开关型号"] = FindTechFinancialTargetValue("PoleSwitchSpec", project);
            dtFive.Rows[0]["杆上变配电配置.开关.单价"] = FindTechFinancialTargetValue("PoleSwitchPrice", project);
            dtFive.Rows[0]["杆上变配电配置.配电柜型号"] = FindTechFinancialTargetValue("PoleDistributionSpec", project);
            dtFive.Rows[0]["杆上变配电配置.配电柜.单价"] = FindTechFinancialTargetValue("PoleDistributionPrice", project);

            //进户电能
            dtFive.Rows[0]["进户电能计量.计量表箱型号1"] = FindTechFinancialTargetValue("AmmeterSpeca", project);
            dtFive.Rows[0]["进户电能计量.计量表箱.单价1"] = FindTechFinancialTargetValue("AmmeterPricea", project);
            dtFive.Rows[0]["进户电能计量.计量表箱型号2"] = FindTechFinancialTargetValue("AmmeterSpecb", project);
            dtFive.Rows[0]["进户电能计量.计量表箱.单价2"] = FindTechFinancialTargetValue("AmmeterPriceb", project);

            //本体造价
            dtFive.Rows[0]["本体造价指标.建筑工程费"] = FindTechFinancialTargetValue("AerialConstructionCost", project);
            dtFive.Rows[0]["本体造价指标.安装工程费"] = FindTechFinancialTargetValue("AerialInstallationCost", project);

            //电力电缆
            //工程概况
            dtFive.Rows[0]["工程概况.起点"] = FindTechFinancialTargetValue("CableStart", project);
            dtFive.Rows[0]["工程概况.终点"] = FindTechFinancialTargetValue("CableEnd", project);
            dtFive.Rows[0]["工程概况.线路长度"] = FindTechFinancialTargetValue("CableLength", project);
            dtFive.Rows[0]["工程概况.布置方式:直埋"] = FindTechFinancialTargetValue("LayByEmbedding", project);
            dtFive.Rows[0]["工程概况.布置方式:沟道铺设"] = FindTechFinancialTargetValue("LayByChannel", project);
            dtFive.Rows[0]["工程概况.布置方式:隧道铺设"] = FindTechFinancialTargetValue("LayByTunnel", project);
            dtFive.Rows[0]["工程概况.布置方式:排管铺设"] = FindTechFinancialTargetValue("LayByPipe", project);

            //建筑工程
            dtFive.Rows[0]["建筑工程.直埋电缆.顶管"] = FindTechFinancialTargetValue("EmbeddingPushpipe", project);
            dtFive.Rows[0]["建筑工程.直埋电缆.拉管"] = FindTechFinancialTargetValue("EmbeddingPullpipe", project);
            dtFive.Rows[0]["建筑工程.直埋电缆.建筑工程费"] = FindTechFinancialTargetValue("EmbeddingConstructionCost", project);

            dtFive.Rows[0]["建筑工程.电缆沟道.长"] = FindTechFinancialTargetValue("ChannelLength", project);
            dtFive.Rows[0]["建筑工程.电缆沟道.宽"] = FindTechFinancialTargetValue("ChannelWidth", project);
            dtFive.Rows[0]["建筑工程.电缆沟道.高"] = FindTechFinancialTargetValue("ChannelHeight", project);
            dtFive.Rows[0]["建筑工程.电缆沟道.土石方工程量"] = FindTechFinancialTargetValue("ChannelEarthworks", project);
            dtFive.Rows[0]["建筑工程.电缆沟道.混凝土砌筑工程量"] = FindTechFinancialTargetValue("ChannelConcrete", project);
            dtFive.Rows[0]["建筑工程.电缆沟道.钢筋、铁件耗量"] = FindTechFinancialTargetValue("ChannelIron", project);
            dtFive.Rows[0]["建筑工程.电缆沟道.建筑工程费"] = FindTechFinancialTargetValue("ChannelConstructionCost", project);

            dtFive.Rows[0]["建筑工程.电缆隧道.长"] = FindTechFinancialTargetValue("TunnelLength", project);
            dtFive.Rows[0]["建筑工程.电缆隧道.宽"] = FindTechFinancialTargetValue("TunnelWidth", project);
            dtFive.Rows[0]["建筑工程.电缆隧道.高"] = FindTechFinancialTargetValue("TunnelHeight", project);
            dtFive.Rows[0]["建筑工程.电缆隧道.土石方工程量"] = FindTechFinancialTargetValue("TunnelEarthworks", project);
            dtFive.Rows[0]["建筑工程.电缆隧道.混凝土砌筑工程量"] = FindTechFinancialTargetValue("TunnelConcrete", project);
            dtFive.Rows[0]["建筑工程.电缆隧道.钢筋、铁件耗量"] = FindTechFinancialTargetValue("TunnelIron", project);
            dtFive.Rows[0]["建筑工程.电缆隧道.建筑工程费"] = FindTechFinancialTargetValue("TunnelConstructionCost", project);

            dtFive.Rows[0]["建筑工程.电缆排管.排管型号"] = FindTechFinancialTargetValue("RackpipeSpec", project);
            dtFive.Rows[0]["建筑工程.电缆排管.土石方工程量"] = FindTechFinancialTargetValue("RackpipeEarthworks", project);
            dtFive.Rows[0]["建筑工程.电缆排管.排管单价"] = FindTechFinancialTargetValue("RackpipePrice", project);
            dtFive.Rows[0]["建筑工程.电缆排管.建筑工程费"] = FindTechFinancialTargetValue("RackpipeConstructionCost", project);

            dtFive.Rows[0]["建筑工程.电缆井.直线井"] = FindTechFinancialTargetValue("CablewellBeeline", project);
            dtFive.Rows[0]["建筑工程.电缆井.转角井"] = FindTechFinancialTargetValue("CablewellCorner", project);
            dtFive.Rows[0]["建筑工程.电缆井.三通井"] = FindTechFinancialTargetValue("CablewellTeecorner", project);
            dtFive.Rows[0]["建筑工程.电缆井.四通井"] = FindTechFinancialTargetValue("CablewellCross", project);
            dtFive.Rows[0]["建筑工程.电缆井.建筑工程费"] = FindTechFinancialTargetValue("CablewellConstructioncost", project);

            // Up to four cable entries are separated by "；". Each entry is split on "，" into a
            // model part and a price part, and entries beyond the fourth are ignored.
            string strCableSpecList1 = FindTechFinancialTargetValue("CableSpecListTenkv", project);
            string[] arrCableSpecList1 = strCableSpecList1.Split('；');
            // For example, "电缆型号A1，单价120；电缆型号A2，单价150" fills slot one with A1 and Val("120"), and
            // slot two with A2 and Val("150"). Slots three and four get "" for the model and "0"
            // for the price.
            string strCableSpecList1_1 = arrCableSpecList1.Length > 0 ? arrCableSpecList1[0] : "";
            string strCableSpecList1_2 = arrCableSpecList1.Length > 1 ? arrCableSpecList1[1] : "";
            string strCableSpecList1_3 = arrCableSpecList1.Length > 2 ? arrCableSpecList1[2] : "";
            string strCableSpecList1_4 = arrCableSpecList1.Length > 3 ? arrCableSpecList1[3] : "";
            string[] arrCableSpecList1_1 = strCableSpecList1_1.Split('，');
            string[] arrCableSpecList1_2 = strCableSpecList1_2.Split('，');
            string[] arrCableSpecList1_3 = strCableSpecList1_3.Split('，');
            string[] arrCableSpecList1_4 = strCableSpecList1_4.Split('，');
            // With an empty end marker, the model is the whole text after "电缆型号".
            dtFive.Rows[0]["10KV电缆敷设.电缆.导线型号1"] = GetMiddleString(arrCableSpecList1_1, 0, "电缆型号", "");
            dtFive.Rows[0]["10KV电缆敷设.电缆.单价1"] = GetNumFromString(arrCableSpecList1_1, 1, "单价");
            dtFive.Rows[0]["10KV电缆敷设.电缆.导线型号2"] = GetMiddleString(arrCableSpecList1_2, 0, "电缆型号", "");
            dtFive.Rows[0]["10KV电缆敷设.电缆.单价2"] = GetNumFromString(arrCableSpecList1_2, 1, "单价");
            dtFive.Rows[0]["10KV电缆敷设.电缆.导线型号3"] = GetMiddleString(arrCableSpecList1_3, 0, "电缆型号", "");
            dtFive.Rows[0]["10KV电缆敷设.电缆.单价3"] = GetNumFromString(arrCableSpecList1_3, 1, "单价");
            dtFive.Rows[0]["10KV电缆敷设.电缆.导线型号4"] = GetMiddleString(arrCableSpecList1_4, 0, "电缆型号", "");
            dtFive.Rows[0]["10KV电缆敷设.电缆.单价4"] = GetNumFromString(arrCableSpecList1_4, 1, "单价");

            string strCableJointList1 = FindTechFinancialTargetValue("CableJointListTenkv", project);
            string[] arrCableJointList1 = strCableJointList1.Split('；');
            string strCableJointList1_1 = arrCableJointList1.Length > 0 ? arrCableJointList1[0] : "";
            string[] arrCableJointList1_1 = strCableJointList1_1.Split('，');
            // Only the first "；" entry is read for terminal heads. Further entries in the value
            // are not exported.
            dtFive.Rows[0]["10KV电缆敷设.电缆头.终端头"] = GetMiddleString(arrCableJointList1_1, 0, "型号", "");
            // The price is searched in the same comma part as the model, index 0, not in the
            // second part as for cable entries.
            dtFive.Rows[0]["10KV电缆敷设.电缆头.终端头.单价"] = GetNumFromString(arrCableJointList1_1, 0, "单价");

            string strCableHeadList1 = FindTechFinancialTargetValue("CableHeadListTenkv", project);
            string[] arrCableHeadList1 = strCableHeadList1.Split('；');
            string strCableHeadList1_1 = arrCableHeadList1.Length > 0 ? arrCableHeadList1[0] : "";
            string[] arrCableHeadList1_1 = strCableHeadList1_1.Split('，');
            // Middle joints follow the terminal-head format: model and price are both searched in
            // the first comma part.
            dtFive.Rows[0]["10KV电缆敷设.电缆头.中间接头"] = GetMiddleString(arrCableHeadList1_1, 0, "型号", "");
            dtFive.Rows[0]["10KV电缆敷设.电缆头.中间接头.单价"] = GetNumFromString(arrCableHeadList1_1, 0, "单价");

            // Bridge and bearer values are copied as stored text with no parsing.
            dtFive.Rows[0]["10KV电缆敷设.电缆桥（支）架.电缆桥（支）架"] = FindTechFinancialTargetValue("CableBridgeTenkv", project);
            dtFive.Rows[0]["10KV电缆敷设.电缆桥（支）架.电缆支架"] = FindTechFinancialTargetValue("CableBearerTenkv", project);

            dtFive.Rows[0]["10KV电缆敷设.本体造价指标.安装工程费"] = FindTechFinancialTargetValue("CableInstallationCostTenkv", project);

            //1KV以下电缆敷设.电缆
            string strCableSpecList2 = FindTechFinancialTargetValue("CableSpecListOnekv", project);
            // Only two fixed cable sizes are read, by position: the first part for YJV-30 and the
            // second for YJV-50.
            string[] arrCableSpecList2 = strCableSpecList2.Split('，');
            // For example, "YJV-30导线200，YJV-50导线80" gives 200 and 80. A single-part value gives
            // "0" for the second size.
            dtFive.Rows[0]["1KV以下电缆敷设.电缆.YJV-30导线"] = GetNumFromString(arrCableSpecList2, 0, "YJV-30导线");
            dtFive.Rows[0]["1KV以下电缆敷设.电缆.YJV-50导线"] = GetNumFromString(arrCableSpecList2, 1, "YJV-50导线");

            //1KV以下电缆敷设.电缆桥（支）架
            dtFive.Rows[0]["1KV以下电缆敷设.电缆桥（支）架.电缆桥（支）架"] = "";
            dtFive.Rows[0]["1KV以下电缆敷设.电缆桥（支）架.电缆桥架"] = FindTechFinancialTargetValue("CableBridgeOnekv", project);
            dtFive.Rows[0]["1KV以下电缆敷设.电缆桥（支）架.电缆支架"] = FindTechFinancialTargetValue("CableBearerOnekv", project);

            //1KV以下电缆敷设.本体造价指标
            dtFive.Rows[0]["1KV以下电缆敷设.本体造价指标.安装工程费"] = FindTechFinancialTargetValue("CableInstallationCostOnekv", project);

            //避雷接地
            dtFive.Rows[0]["避雷接地.避雷器型号"] = FindTechFinancialTargetValue("ArresterSpec", project);
            dtFive.Rows[0]["避雷接地.避雷器单价"] = FindTechFinancialTargetValue("ArresterPrice", project);
            dtFive.Rows[0]["避雷接地.接地方式"] = FindTechFinancialTargetValue("GroundingType", project);
            dtFive.Rows[0]["避雷接地.接地模块单价"] = FindTechFinancialTargetValue("GroundingPartPrice", project);

            //技术配置
            dtFive.Rows[0]["技术配置.调度方式"] = FindTechFinancialTargetValue("DispatchingMode", project);
            dtFive.Rows[0]["技术配置.通信方式"] = FindTechFinancialTargetValue("CommunicateMode", project);
            dtFive.Rows[0]["技术配置.通信设备型号"] = FindTechFinancialTargetValue("CommunicateEquipmentSpec", project);
            dtFive.Rows[0]["技术配置.通信设备价"] = FindTechFinancialTargetValue("CommunicateEquipmentPrice", project);
            dtFive.Rows[0]["技术配置.光缆型号"] = FindTechFinancialTargetValue("FiberCableSpec", project);
            dtFive.Rows[0]["技术配置.光缆单价"] = FindTechFinancialTargetValue("FiberCablePrice", project);

            //计量抄表方式
            dtFive.Rows[0]["计量抄表方式"] = FindTechFinancialTargetValue("MeterReading", project);
        }
        /// <summary>
        /// Returns "0" when the list has no element at iIndex, so short lists yield zeros rather
        /// than errors.
        /// </summary>
        private static string GetNumFromString(string[] strTemps, int iIndex, string strBeginStr)
        {
            // The bounds check comes before indexing, so a short list is never indexed past its
            // end.
            if (strTemps.Length > iIndex)
            {
                // Elements here come from string Split, which never yields null parts, so the
                // single-string overload always gets a string.
                return GetNumFromString(strTemps[iIndex], strBeginStr);
            }
            else
            {
                return "0";
            }
        }
        /// <summary>
        /// Reads the text after the first occurrence of strBeginStr and converts it through
        /// CommonFunctions.Val. If the marker is missing or nothing follows it, the result is "0".
        /// For example, "单价350" with marker "单价" gives the result of Val("350").
        /// </summary>
        private static string GetNumFromString(string strTemp, string strBeginStr)
        {
            // If the marker is absent, IndexOf returns -1 and this index is meaningless. The
            // condition below tests the marker position again before using it.
            int iIndex = strTemp.IndexOf(strBeginStr) + strBeginStr.Length;

            // The length test also gives "0" when the marker ends the text. For example, "单价"
            // alone has nothing after the marker, and "单价350" has its number read.
            if (strTemp.IndexOf(strBeginStr) >= 0 && strTemp.Length > iIndex)
            {
                string strTemp2 = strTemp.Substring(iIndex);
                // Leading and trailing spaces are trimmed before conversion, so "单价 350 " passes
                // "350" to Val.
                return CommonFunctions.Val(strTemp2.Trim()).ToString();
            }
            else
            {
                return "0";
            }
        }
        /// <summary>
        /// Returns an empty string, not "0", when the list is too short, because the result is text
        /// such as a model name.
        /// </summary>
        private static string GetMiddleString(string[] strTemps, int iIndex, string strBeginStr, string strEndStr)
        {
            // Checked before indexing, like the numeric overload, so short lists return empty text
            // instead of throwing.
            if (strTemps.Length > iIndex)
            {
                return GetMiddleString(strTemps[iIndex], strBeginStr, strEndStr);
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Returns the trimmed text after the first strBeginStr. If strEndStr is given, the text is
        /// cut at its last occurrence. An end marker found at position 0 is not cut, so the whole
        /// text is kept.
        /// </summary>
        private static string GetMiddleString(string strTemp, string strBeginStr, string strEndStr)
        {
            // Same marker arithmetic as GetNumFromString. For "型号ABC" with marker "型号", the marker
            // is found at 0 and the text read starts at index 2, giving "ABC".
            int iIndex = strTemp.IndexOf(strBeginStr) + strBeginStr.Length;

            if (strTemp.IndexOf(strBeginStr) >= 0 && strTemp.Length > iIndex)
            {
                string strTemp2 = strTemp.Substring(iIndex).Trim();
                // Every caller in this class passes an empty end marker, so this branch is the one
                // taken and the trimmed remainder is returned.
                if (strEndStr.IsBlank())
                {
                    return strTemp2;
                }
                else
                {
                    // LastIndexOf cuts at the final end marker, so earlier markers stay in the
                    // text. For example, "A元B元" with end marker "元" gives "A元B".
                    int iIndex2 = strTemp2.LastIndexOf(strEndStr);
                    if (iIndex2 > 0)
                    {
                        strTemp2 = strTemp2.Substring(0, iIndex2);
                    }
                    return strTemp2.Trim();
                }
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// 改变dataTable列的字段名
        /// </summary>
        /// <param name="dtOld">需要改变的DataTable</param>
        /// <param name="fields">改变后的字段名</param>
        /// <param name="dataFields">改变前的字段名</param>
        /// <returns>返回改变后的DataTable</returns>
        private static DataTable ChangeFieldName(DataTable dtOld, string[] fields, string[] dataFields)
        {
            //改变列中的字段
            for (int i = 0; i < dataFields.Length; i++)
            {
                // Columns[name] returns null for a name the report table lacks, so a mismatch
                // throws on the next line. The EX wrappers turn that into a null entry, while the
                // plain export lets the exception propagate.
                DataColumn dc = dtOld.Columns[dataFields[i]];
                // Renaming to a name another column already uses throws a DuplicateNameException,
                // so fields must never repeat an existing column name.
                dc.ColumnName = fields[i];
                // Caption is set too because DataColumn.Caption otherwise keeps the old column
                // name.
                dc.Caption = fields[i];
            }
            return dtOld;
        }
        /// <summary>
        /// 从技经指标中取值
        /// </summary>
        /// <param name="key"></param>
        /// <param name="project"></param>
        /// <returns></returns>
        private static string FindTechFinancialTargetValue(string key, ProjectEntity project)
        {
            // For example, the key "PlanCapacity" is looked up as "textPlanCapacity" in each
            // sheet's dictionary.
            key = "text" + key;
            // Sheets are searched in the dictionary's enumeration order. The first sheet holding
            // the key supplies the value, and later sheets with the same key are never read.
            foreach (KeyValuePair<string, TechEcnomicIndexEntity> sheet in project.TechEcnomicIndexs)
            {
                if (sheet.Value.TechDictionary.ContainsKey(key))
                {
                    return sheet.Value.TechDictionary[key];
                }
            }
            // An empty string rather than null lets SetTableFiveValue call Split on the result
            // without checking for null.
            return "";
        }

        /// <summary>
        /// 设置编制说明表数据
        /// </summary>
        /// <param name="project"></param>
        private static DataTable GetMakeDescriptionTable(ProjectEntity project)
        {
            // Seven string columns and exactly one row, whose values are the description texts
            // stored in the project.
            DataTable dtTemp = new DataTable();
            dtTemp.Columns.Add("设计依据", typeof(string));
            dtTemp.Columns.Add("工程投资", typeof(string));
            dtTemp.Columns.Add("工程动态投资", typeof(string));
            dtTemp.Columns.Add("工程静态投资", typeof(string));
            dtTemp.Columns.Add("工程概况", typeof(string));
            dtTemp.Columns.Add("编制依据", typeof(string));
            dtTemp.Columns.Add("编制方法", typeof(string));

            DataRow drTemp = dtTemp.NewRow();
            // Each value is the Rate of the description entry with that name, or "" when the
            // project has no such entry.
            drTemp["设计依据"] = FindMakeDescriptionValue("设计依据", project);
            drTemp["工程投资"] = FindMakeDescriptionValue("工程动态投资", project);
            drTemp["工程动态投资"] = FindMakeDescriptionValue("工程动态投资", project);
            drTemp["工程静态投资"] = FindMakeDescriptionValue("工程静态投资", project);
            drTemp["工程概况"] = FindMakeDescriptionValue("工程概况", project);
            drTemp["编制依据"] = FindMakeDescriptionValue("编制依据", project);
            drTemp["编制方法"] = FindMakeDescriptionValue("编制方法", project);
            // The row is added only after all seven values are set, so the table never contains a
            // partly filled row.
            dtTemp.Rows.Add(drTemp);
            dtTemp.TableName = "编制说明";
            return dtTemp;
        }
        /// <summary>
        /// Only the first entry with a matching name is used.
        /// </summary>
        private static string FindMakeDescriptionValue(string key, ProjectEntity project)
        {
            // Names are compared exactly, and the text is read from the entry's Rate property.
            MakeDescriptionEntity mkde = project.MakeDescriptionList.Find(p => p.Name == key);
            if (mkde == null)
            {
                return "";
            }
            return mkde.Rate;
        }
        #region 甲供主材汇总表
        private static DataTable GetSupplyAMaterialTable(ProjectEntity project)
        {
            SupplyAMaterialReportEntity supplyMat = new SupplyAMaterialReportEntity();
            supplyMat.BuildReportDataTable(project);
            DataTable dt = supplyMat.ReportDataTable;
            // Weights are renamed under the 重量 group, while the layout maps its own names onto
            // these columns through FieldRelation.
            string[] fields = { "编号", "名称", "单位", "数量", "概算.单价", "概算.合价", "重量.单重", "重量.总重", "费用编码" };
            string[] dataFields = { "Code", "Name", "Unit", "Amount", "MarketPrice", "TotalMarketPrice", "Weight", "TotalWeight", "ItemStatusCode" };

            // Name and specification are merged before renaming, while the column is still called
            // Name.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i]["Name"] = ((dt.Rows[i]["Name"] ?? "").ToString() + " " + (dt.Rows[i]["Specification"] ?? "").ToString()).Trim();
            }
            // Specification is not in dataFields, so it stays under its report name after the
            // merged text has been written into Name.
            dt = ChangeFieldName(dt, fields, dataFields);
            dt.TableName = "甲供主材汇总表";
            return dt;
        }
        private static WelnoNorAgreementTable GetSupplyAMaterialTableEX(ProjectEntity project)
        {
            try
            {
                List<TableStruct> tableStruct = new List<TableStruct>();
                tableStruct.Add(new TableStruct("编号", "编号", "字符串", -1, 70, 0, true));
                tableStruct.Add(new TableStruct("材料名称", "名称", "字符串", -1, 190, 0, true));
                tableStruct.Add(new TableStruct("单位", "单位", "字符串", -1, 40, 0, true));
                tableStruct.Add(new TableStruct("数量", "数量", "实数", -1, 60, 6, true));
                // Group headers sit at 4 for 概算, 7 for 结算, 10 for 增减额, 13 for 增减率 and 16 for 重量,
                // which are the values the children's GroupIDs use.
                tableStruct.Add(new TableStruct("", "概算", "分组头", -1, 120, 0, true));
                tableStruct.Add(new TableStruct("单价.预算价", "单价", "实数", 4, 60, 2, true));
                tableStruct.Add(new TableStruct("合价.预算价", "合价", "实数", 4, 60, 0, true));
                tableStruct.Add(new TableStruct("", "结算", "分组头", -1, 120, 0, true));
                // Settlement, difference, rate and reason columns have empty field names and
                // string type, so they print headings with no bound data.
                tableStruct.Add(new TableStruct("", "单价", "字符串", 7, 60, 0, true));
                tableStruct.Add(new TableStruct("", "合价", "字符串", 7, 60, 0, true));
                tableStruct.Add(new TableStruct("", "增减额", "分组头", -1, 120, 0, true));
                tableStruct.Add(new TableStruct("", "结算单价-概算单价", "字符串", 10, 60, 0, true));
                tableStruct.Add(new TableStruct("", "结算合价-概算合价", "字符串", 10, 60, 0, true));
                tableStruct.Add(new TableStruct("", "增减率", "分组头", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("", "（结算合价-概算合价）/概算合价", "字符串", 13, 60, 0, true));
                tableStruct.Add(new TableStruct("", "变化原因", "字符串", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("", "重量", "分组头", -1, 120, 0, true));
                tableStruct.Add(new TableStruct("单价.单重", "单重", "实数", 16, 60, 2, true));
                tableStruct.Add(new TableStruct("合价.合重", "总重", "实数", 16, 60, 3, true));
                tableStruct.Add(new TableStruct("费用编码", "费用编码", "字符串", -1, 60, 0, true));

                DataTable dt = GetSupplyAMaterialTable(project);
                // The title repeats the plain builder's value and has no tender wording, so
                // settlement renaming leaves it unchanged.
                dt.TableName = "甲供主材汇总表";
                WelnoNorAgreementTable ss = new WelnoNorAgreementTable(tableStruct, dt);
                ss.FieldRelation = new Dictionary<string, string>()
                {
                    {"材料名称", "名称"},
                    {"单价.预算价", "概算.单价"}, 
                    {"合价.预算价", "概算.合价"}, 
                    {"单价.单重", "重量.单重"}, 
                    {"合价.合重", "重量.总重"}
                };
                return ss;
            }
            catch
            {
                // A failure returns null for this table only.
                return null;
            }
        }
        #endregion

        #region 乙供主材汇总表
        private static DataTable GetSupplyBMaterialTable(ProjectEntity project)
        {
            SupplyBMaterialReportEntity supplyMat = new SupplyBMaterialReportEntity();
            supplyMat.BuildReportDataTable(project);
            DataTable dt = supplyMat.ReportDataTable;
            // Same column mapping as the A-supplied material table; only the report entity and the
            // title differ.
            string[] fields = { "编号", "名称", "单位", "数量", "概算.单价", "概算.合价", "重量.单重", "重量.总重", "费用编码" };
            string[] dataFields = { "Code", "Name", "Unit", "Amount", "MarketPrice", "TotalMarketPrice", "Weight", "TotalWeight", "ItemStatusCode" };

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Name and specification are merged while the column is still called Name, as in
                // the A-supplied table.
                dt.Rows[i]["Name"] = ((dt.Rows[i]["Name"] ?? "").ToString() + " " + (dt.Rows[i]["Specification"] ?? "").ToString()).Trim();
            }
            dt = ChangeFieldName(dt, fields, dataFields);
            dt.TableName = "乙供主材汇总表";
            return dt;
        }
        private static WelnoNorAgreementTable GetSupplyBMaterialTableEX(ProjectEntity project)
        {
            try
            {
                List<TableStruct> tableStruct = new List<TableStruct>();
                tableStruct.Add(new TableStruct("编号", "编号", "字符串", -1, 70, 0, true));
                tableStruct.Add(new TableStruct("材料名称", "名称", "字符串", -1, 190, 0, true));
                tableStruct.Add(new TableStruct("单位", "单位", "字符串", -1, 40, 0, true));
                tableStruct.Add(new TableStruct("数量", "数量", "实数", -1, 60, 6, true));
                // Only two groups here: 价格 at position 4 and 重量 at 7, with no settlement or
                // difference columns.
                tableStruct.Add(new TableStruct("", "价格", "分组头", -1, 120, 0, true));
                tableStruct.Add(new TableStruct("单价.预算价", "单价", "实数", 4, 60, 2, true));
                tableStruct.Add(new TableStruct("合价.预算价", "合价", "实数", 4, 60, 0, true));
                tableStruct.Add(new TableStruct("", "重量", "分组头", -1, 120, 0, true));
                tableStruct.Add(new TableStruct("单价.单重", "单重", "实数", 7, 60, 2, true));
                // Titled 合重 here and 总重 in the A-supplied layout, but both bind to 重量.总重 through
                // FieldRelation.
                tableStruct.Add(new TableStruct("合价.合重", "合重", "实数", 7, 60, 3, true));
                tableStruct.Add(new TableStruct("费用编码", "费用编码", "字符串", -1, 60, 0, true));

                DataTable dt = GetSupplyBMaterialTable(project);
                dt.TableName = "乙供主材汇总表";
                WelnoNorAgreementTable ss = new WelnoNorAgreementTable(tableStruct, dt);
                ss.FieldRelation = new Dictionary<string, string>()
                {
                    {"材料名称", "名称"},
                    {"单价.预算价", "概算.单价"}, 
                    {"合价.预算价", "概算.合价"}, 
                    {"单价.单重", "重量.单重"}, 
                    {"合价.合重", "重量.总重"}
                };
                return ss;
            }
            catch
            {
                // A failure returns null for this table only.
                return null;
            }
        }
        #endregion

        #region 甲供设备汇总表
        private static DataTable GetSupplyADeviceTable(ProjectEntity project)
        {
            SupplyADeviceAmountGatherReportEntity supplyA = new SupplyADeviceAmountGatherReportEntity();
            supplyA.BuildReportDataTable(project);
            DataTable dt = supplyA.ReportDataTable;
            // MarketPrice becomes the estimate unit price. EquipmentTransportMixRate and
            // Specification are not in dataFields and keep their report names, which the freight
            // calculation below relies on.
            string[] fields = { "编号", "设备名称", "单位", "数量", "概算.单价.市场价", "概算.合价.市场价", "概算.合价.运杂费", "概算.合价.合计", "费用编码" };
            string[] dataFields = { "Code", "Name", "Unit", "Amount", "MarketPrice", "TotalMarketPrice", "EquipmentTransportMix", "TotalPrice", "ItemStatusCode" };

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i]["Name"] = ((dt.Rows[i]["Name"] ?? "").ToString() + " " + (dt.Rows[i]["Specification"] ?? "").ToString()).Trim();
            }
            // Renaming happens before the unit-price columns are added, so those two new names
            // cannot clash with a report column that this rename would produce.
            dt = ChangeFieldName(dt, fields, dataFields);
            DataColumn dc;
            // These unit-price columns do not exist in the report table and are computed here
            // after renaming.
            dc = dt.Columns.Add("概算.单价.运杂费", typeof(string));
            dc.Caption = "概算.单价.运杂费";
            dc = dt.Columns.Add("概算.单价.合计", typeof(string));
            dc.Caption = "概算.单价.合计";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The merged name is read back under its renamed column and trimmed once more
                // before the price columns are filled.
                dt.Rows[i]["设备名称"] = (dt.Rows[i]["设备名称"] ?? "").ToString().Trim();
                // Unit freight = price × freight rate / 100, rounded to the project's total-price
                // digits. For example, price 10000 at rate 0.7 gives 70. A null rate cell is read
                // as 0.
                dt.Rows[i]["概算.单价.运杂费"] = (((dt.Rows[i]["EquipmentTransportMixRate"] ?? 0).ToString()).ToDouble() * (dt.Rows[i]["概算.单价.市场价"].ToString()).ToDouble() / 100).RoundAs(project.GetTotalPriceDigit()).ToString();
                // The unit total adds the rounded freight to the price, e.g. 10000 + 70 = 10070.
                dt.Rows[i]["概算.单价.合计"] = (dt.Rows[i]["概算.单价.市场价"].ToString()).ToDouble() + (dt.Rows[i]["概算.单价.运杂费"].ToString()).ToDouble();
            }
            // The title is set after the computed columns so the returned table is complete; the
            // EX wrapper sets the same title again.
            dt.TableName = "甲供设备汇总表";
            return dt;
        }
        private static WelnoNorAgreementTable GetSupplyADeviceTableEX(ProjectEntity project)
        {
            try
            {
                List<TableStruct> tableStruct = new List<TableStruct>();
                tableStruct.Add(new TableStruct("编码", "编号", "字符串", -1, 80, 0, true));
                tableStruct.Add(new TableStruct("名称", "设备名称", "字符串", -1, 180, 0, true));
                tableStruct.Add(new TableStruct("单位", "单位", "字符串", -1, 40, 0, true));
                tableStruct.Add(new TableStruct("数量", "数量", "实数", -1, 60, 6, true));
                tableStruct.Add(new TableStruct("", "概算", "分组头", -1, 360, 0, true));
                // The settlement and difference groups after the estimate group have empty field
                // names, so they export headers with no data. Their GroupIDs point at header
                // positions 13, 14, 18, 22 and 25.
                tableStruct.Add(new TableStruct("", "单价", "分组头", 4, 180, 2, true));
                // Field names in this layout are FieldRelation keys, not column names. For
                // example, 单价 resolves to 概算.单价.市场价.
                tableStruct.Add(new TableStruct("单价", "市场价", "实数", 5, 60, 2, true));
                // The formula text is only a label. The value comes from the decimal column 运杂费单价
                // that is computed further down and mapped through FieldRelation.
                tableStruct.Add(new TableStruct("单价*运杂费率/100", "运杂费", "计算式", 5, 60, 2, true));
                tableStruct.Add(new TableStruct("单价*(1+运杂费率/100)", "合计", "计算式", 5, 60, 0, true));
                tableStruct.Add(new TableStruct("", "合价", "分组头", 4, 180, 0, true));
                tableStruct.Add(new TableStruct("合价", "市场价", "实数", 9, 60, 0, true));
                tableStruct.Add(new TableStruct("运杂费", "运杂费", "实数", 9, 60, 0, true));
                tableStruct.Add(new TableStruct("总价", "合计", "实数", 9, 60, 0, true));
                tableStruct.Add(new TableStruct("", "结算", "分组头", -1, 360, 0, true));
                tableStruct.Add(new TableStruct("", "单价", "分组头", 13, 180, 0, true));
                tableStruct.Add(new TableStruct("", "市场价", "字符串", 14, 60, 0, true));
                tableStruct.Add(new TableStruct("", "运杂费", "字符串", 14, 60, 0, true));
                tableStruct.Add(new TableStruct("", "合计", "字符串", 14, 60, 0, true));
                tableStruct.Add(new TableStruct("", "合价", "分组头", 13, 180, 0, true));
                tableStruct.Add(new TableStruct("", "市场价", "字符串", 18, 60, 0, true));
                tableStruct.Add(new TableStruct("", "运杂费", "字符串", 18, 60, 0, true));
                tableStruct.Add(new TableStruct("", "合计", "字符串", 18, 60, 0, true));
                tableStruct.Add(new TableStruct("", "增减额", "分组头", -1, 120, 0, true));
                tableStruct.Add(new TableStruct("", "结算单价-概算单价", "字符串", 22, 60, 0, true));
                tableStruct.Add(new TableStruct("", "结算合价-概算合价", "字符串", 22, 60, 0, true));
                tableStruct.Add(new TableStruct("", "增减率", "分组头", -1, 100, 0, true));
                tableStruct.Add(new TableStruct("", "（结算合价-概算合价）/概算合价", "字符串", 25, 100, 0, true));
                tableStruct.Add(new TableStruct("", "变化原因", "字符串", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("费用编码", "费用编码", "字符串", -1, 60, 0, true));

                DataTable dt = GetSupplyADeviceTable(project);
                dt.TableName = "甲供设备汇总表";
                // The decimal unit-freight columns are added only if absent. They are computed
                // unrounded, unlike the string columns filled in GetSupplyADeviceTable.
                if (!dt.Columns.Contains("运杂费单价"))
                {
                    // The Contains checks keep Add from throwing a DuplicateNameException if a
                    // column with this name already exists.
                    dt.Columns.Add("运杂费单价", typeof(decimal));
                }
                if (!dt.Columns.Contains("含运杂费单价"))
                {
                    dt.Columns.Add("含运杂费单价", typeof(decimal));
                }
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Same formula as the rounded column: e.g. 10000 × 0.7 / 100 = 70, then 10070
                    // including freight.
                    dt.Rows[i]["运杂费单价"] = dt.Rows[i]["概算.单价.市场价"].ToString().ToDecimal() * dt.Rows[i]["EquipmentTransportMixRate"].ToString().ToDecimal() / 100;
                    // The freight-inclusive price reads back the value just stored in the row, so
                    // the two decimal columns agree on every row.
                    dt.Rows[i]["含运杂费单价"] = dt.Rows[i]["概算.单价.市场价"].ToString().ToDecimal() + dt.Rows[i]["运杂费单价"].ToString().ToDecimal();
                }
                WelnoNorAgreementTable ss = new WelnoNorAgreementTable(tableStruct, dt);
                // Keys cover only fields that differ from column names; 单位, 数量 and 费用编码 bind
                // directly by name.
                ss.FieldRelation = new Dictionary<string, string>()
                {
                    {"编码", "编号"},
                    {"名称", "设备名称"},
                    {"单价", "概算.单价.市场价"},
                    {"单价*运杂费率/100", "运杂费单价"}, 
                    {"单价*(1+运杂费率/100)", "含运杂费单价"}, 
                    {"合价", "概算.合价.市场价"}, 
                    {"运杂费", "概算.合价.运杂费"},
                    {"总价", "概算.合价.合计"}
                };
                return ss;
            }
            catch
            {
                // A failure returns null for this table only.
                return null;
            }
        }
        #endregion

        #region 乙供设备汇总表
        private static DataTable GetSupplyBDeviceTable(ProjectEntity project)
        {
            SupplyBDeviceAmountGatherReportEntity supplyB = new SupplyBDeviceAmountGatherReportEntity();
            supplyB.BuildReportDataTable(project);
            DataTable dt = supplyB.ReportDataTable;
            // Same column mapping as the A-supplied device table; only the report entity and the
            // title differ.
            string[] fields = { "编号", "设备名称", "单位", "数量", "概算.单价.市场价", "概算.合价.市场价", "概算.合价.运杂费", "概算.合价.合计", "费用编码" };
            string[] dataFields = { "Code", "Name", "Unit", "Amount", "MarketPrice", "TotalMarketPrice", "EquipmentTransportMix", "TotalPrice", "ItemStatusCode" };

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i]["Name"] = ((dt.Rows[i]["Name"] ?? "").ToString() + " " + (dt.Rows[i]["Specification"] ?? "").ToString()).Trim();
            }
            dt = ChangeFieldName(dt, fields, dataFields);
            DataColumn dc;
            dc = dt.Columns.Add("概算.单价.运杂费", typeof(string));
            dc.Caption = "概算.单价.运杂费";
            dc = dt.Columns.Add("概算.单价.合计", typeof(string));
            dc.Caption = "概算.单价.合计";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i]["设备名称"] = (dt.Rows[i]["设备名称"] ?? "").ToString().Trim();
                // Same rounded unit-freight rule as the A-supplied table: price × rate / 100,
                // rounded to GetTotalPriceDigit places.
                dt.Rows[i]["概算.单价.运杂费"] = (((dt.Rows[i]["EquipmentTransportMixRate"] ?? 0).ToString()).ToDouble() * (dt.Rows[i]["概算.单价.市场价"].ToString()).ToDouble() / 100).RoundAs(project.GetTotalPriceDigit()).ToString();
                // The unit total adds the rounded freight, so it can differ from the unrounded
                // 含运杂费单价 that the EX wrapper computes from the same inputs.
                dt.Rows[i]["概算.单价.合计"] = (dt.Rows[i]["概算.单价.市场价"].ToString()).ToDouble() + (dt.Rows[i]["概算.单价.运杂费"].ToString()).ToDouble();
            }
            dt.TableName = "乙供设备汇总表";
            return dt;
        }
        private static WelnoNorAgreementTable GetSupplyBDeviceTableEX(ProjectEntity project)
        {
            try
            {
                List<TableStruct> tableStruct = new List<TableStruct>();
                tableStruct.Add(new TableStruct("编码", "编号", "字符串", -1, 80, 0, true));
                // Unlike the A-supplied layout, the name column is titled 名称, and no settlement or
                // difference groups follow the price group.
                tableStruct.Add(new TableStruct("名称", "名称", "字符串", -1, 180, 0, true));
                tableStruct.Add(new TableStruct("单位", "单位", "字符串", -1, 40, 0, true));
                tableStruct.Add(new TableStruct("数量", "数量", "实数", -1, 60, 6, true));
                tableStruct.Add(new TableStruct("", "价格", "分组头", -1, 360, 0, true));
                tableStruct.Add(new TableStruct("", "单价", "分组头", 4, 180, 2, true));
                tableStruct.Add(new TableStruct("单价", "市场价", "实数", 5, 60, 2, true));
                tableStruct.Add(new TableStruct("单价*运杂费率/100", "运杂费", "计算式", 5, 60, 2, true));
                tableStruct.Add(new TableStruct("单价*(1+运杂费率/100)", "合计", "计算式", 5, 60, 0, true));
                tableStruct.Add(new TableStruct("", "合价", "分组头", 4, 180, 0, true));
                tableStruct.Add(new TableStruct("合价", "市场价", "实数", 9, 60, 0, true));
                tableStruct.Add(new TableStruct("运杂费", "运杂费", "实数", 9, 60, 0, true));
                tableStruct.Add(new TableStruct("总价", "合计", "实数", 9, 60, 0, true));
                tableStruct.Add(new TableStruct("费用编码", "费用编码", "字符串", -1, 60, 0, true));

                DataTable dt = GetSupplyBDeviceTable(project);
                dt.TableName = "乙供设备汇总表";
                WelnoNorAgreementTable ss = new WelnoNorAgreementTable(tableStruct, dt);
                // Here the wrapper is created before the columns are added. This still works
                // because it references the same DataTable.
                if (!dt.Columns.Contains("运杂费单价"))
                {
                    dt.Columns.Add("运杂费单价", typeof(decimal));
                }
                if (!dt.Columns.Contains("含运杂费单价"))
                {
                    dt.Columns.Add("含运杂费单价", typeof(decimal));
                }
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dt.Rows[i]["运杂费单价"] = dt.Rows[i]["概算.单价.市场价"].ToString().ToDecimal() * dt.Rows[i]["EquipmentTransportMixRate"].ToString().ToDecimal() / 100;
                    dt.Rows[i]["含运杂费单价"] = dt.Rows[i]["概算.单价.市场价"].ToString().ToDecimal() + dt.Rows[i]["运杂费单价"].ToString().ToDecimal();
                }
                // All eight keys are distinct, so these Adds cannot throw for duplicates on a
                // fresh wrapper.
                ss.FieldRelation.Add("编码", "编号");
                ss.FieldRelation.Add("名称", "设备名称");
                ss.FieldRelation.Add("单价", "概算.单价.市场价");
                ss.FieldRelation.Add("单价*运杂费率/100", "运杂费单价");
                ss.FieldRelation.Add("单价*(1+运杂费率/100)", "含运杂费单价");
                ss.FieldRelation.Add("合价", "概算.合价.市场价");
                ss.FieldRelation.Add("运杂费", "概算.合价.运杂费");
                ss.FieldRelation.Add("总价", "概算.合价.合计");
                return ss;
            }
            catch
            {
                // A failure returns null for this table only.
                return null;
            }
        }
        #endregion

        /// <summary>
        /// 编制年价差报表
        /// </summary>
        /// <param name="project"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private static DataTable GetRationDiffTable(ProjectEntity project, SpecialityType type)
        {
            // All four columns are strings, so the amount is stored as text. GetAnnualScheduleData
            // uses a decimal amount column instead.
            DataTable dt = new DataTable();
            DataColumn dc = dt.Columns.Add("序号", typeof(string));
            dc.Caption = "序号";
            dc = dt.Columns.Add("费用名称", typeof(string));
            dc.Caption = "费用名称";
            dc = dt.Columns.Add("金额", typeof(string));
            dc.Caption = "金额";
            dc = dt.Columns.Add("费用编码", typeof(string));
            dc.Caption = "费用编码";
            CatalogEntity cg = new CatalogEntity();
            // Any other speciality keeps a new empty catalog, so the table has columns but no
            // rows.
            switch (type)
            {
                case SpecialityType.INSTALL:
                    cg = project.InstallQuantityTable;
                    break;
                case SpecialityType.BUILD:
                    cg = project.BuildQuantityTable;
                    break;
                default:
                    break;
            }
            // Only catalog nodes with a nonzero price difference become rows. The amount written
            // is the tax-inclusive difference.
            List<QuantityBaseEntity> childrens = cg.GetEnumerator().FindAll(p => (p.TypeID == QuantityType.CATALOG && (p as CatalogEntity).RationDiffFee != 0));
            foreach (QuantityBaseEntity entity in childrens)
            {
                // The filter already requires the CATALOG type, so the cast gives a CatalogEntity
                // for every element of the list.
                CatalogEntity cata = entity as CatalogEntity;
                DataRow dr = dt.NewRow();
                dr["序号"] = cata.Code;
                dr["费用名称"] = cata.Name;
                dr["金额"] = cata.RationDiffTaxFee;
                dr["费用编码"] = cata.ItemStatusCode;
                dt.Rows.Add(dr);
            }
            // Any speciality other than INSTALL, including the ones that fall to the empty
            // catalog, gets the building title.
            dt.TableName = (type == SpecialityType.INSTALL ? "安装" : "建筑") + "编制年价差明细表";

            return dt;
        }

        #region 项目工程量清单综合单价汇总表
        private static DataTable GetBillTotalTable(ProjectEntity project, bool isSettlement = false)
        {
            IpdProjectBillTotalReportEntity ipd = new IpdProjectBillTotalReportEntity();
            // Both switches are turned off so item bills and standard splits take part in the
            // report.
            ipd.SetNotPrintItemBill(false);
            ipd.SetSplitStandard(false);
            ipd.BuildReportDataTable(project);
            DataTable dt = ipd.ReportDataTable;

            string[] fields = { "序号", "清单编码", "名称及说明", "项目特征", "单位", "工程量", "综合单价", "合价", "费用编码" };
            string[] dataFields = { "CODE", "ITEM_CODE", "ITEM_NAME", "CHARACTER_ITEM", "UNIT", "AMOUNT", "INTEGRATED_UNIT_PRICE", "TOTAL_PRICE", "ItemStatusCode" };

            // All nine listed report columns must exist, or ChangeFieldName throws.
            dt = ChangeFieldName(dt, fields, dataFields);
            // The settlement title differs only in 结算 replacing 汇总.
            if (isSettlement)
            {
                dt.TableName = "项目工程量清单综合单价结算表（标准设计）";
            }
            else
            {
                dt.TableName = "项目工程量清单综合单价汇总表（标准设计）";
            }
            return dt
                ;
        }
        private static WelnoNorAgreementTable GetBillTotalTableEX(ProjectEntity project)
        {
            try
            {
                List<TableStruct> tableStruct = new List<TableStruct>();
                tableStruct.Add(new TableStruct("序号", "序号", "字符串", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("清单编码", "清单编码", "字符串", -1, 120, 0, true));
                tableStruct.Add(new TableStruct("名称及说明", "名称及说明", "字符串", -1, 180, 0, true));
                tableStruct.Add(new TableStruct("项目特征", "项目特征", "字符串", -1, 120, 0, true));
                tableStruct.Add(new TableStruct("单位", "单位", "字符串", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("工程量", "工程量", "实数", -1, 60, 6, true));
                tableStruct.Add(new TableStruct("综合单价", "综合单价", "实数", -1, 60, 2, true));
                tableStruct.Add(new TableStruct("合价", "合价", "实数", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("费用编码", "费用编码", "字符串", -1, 60, 0, true));


                // The non-settlement title is always used here. GetWelnoNorAgreementData does not
                // rename it later because it contains no tender wording.
                DataTable dt = GetBillTotalTable(project);
                dt.TableName = "项目工程量清单综合单价汇总表（标准设计）";
                WelnoNorAgreementTable ss = new WelnoNorAgreementTable(tableStruct, dt);

                return ss;
            }
            catch
            {
                // A failure returns null for the bill-total table.
                return null;
            }
        }
        #endregion

        #region 综合单价分析表
        private static DataTable GetBillPriceAnalysisTable(ProjectEntity project)
        {
            IpdBillPriceAnalysisReportEntity ipd = new IpdBillPriceAnalysisReportEntity();
            // Both switches are off, as for the bill-total table, so both reports are built under
            // the same settings.
            ipd.SetNotPrintItemBill(false);
            ipd.SetSplitStandard(false);
            ipd.BuildReportDataTable(project);
            DataTable dt = ipd.ReportDataTable;

            // Headings nest as 综合单价分析, then cost group, then item. For example, NIGHTTIME_MEASURE
            // becomes 综合单价分析.措施费.夜间施工增加费, and the final unit price sits at top level.
            string[] fields = { "序号", "项目分析编码", "项目名称", "单位", "数量", "综合单价分析.直接工程费.主要材料甲供材料", "综合单价分析.直接工程费.主要材料乙供材料", "综合单价分析.直接工程费.人工费", "综合单价分析.直接工程费.定额材料费", "综合单价分析.直接工程费.定额机械费", "综合单价分析.措施费.临时设施费", "综合单价分析.措施费.安全文明施工措施费", "综合单价分析.措施费.施工工具用具使用费", "综合单价分析.措施费.冬雨季施工增加费", "综合单价分析.措施费.夜间施工增加费", "综合单价分析.间接费.规费", "综合单价分析.间接费.企业管理费", "综合单价分析.利润", "综合单价分析.税金", "综合单价分析.编制年价差含税", "综合单价不含甲供材料" };
            string[] dataFields = { "CODE", "ITEM_CODE", "ITEM_NAME", "UNIT", "AMOUNT", "MATERIAL_FEE_A", "MATERIAL_FEE_B", "LABOR_FEE", "STUFF_FEE", "MACHINE_FEE", "TEMPORARY_MEASURE", "SECURITY_MEASURE", "TOOL_MEASURE", "WINTER_MEASURE", "NIGHTTIME_MEASURE", "REGULATORY_FEE", "MANAGEMENT_FEE", "PROFIT", "TAX", "PRICE_GAP", "INTEGRATED_UNIT_PRICE" };

            dt = ChangeFieldName(dt, fields, dataFields);
            // This title is the same in both export modes; the settlement export uses it
            // unchanged.
            dt.TableName = "工程量清单综合单价分析表";

            return dt;
        }
        #endregion

        #region 单项工程结算表（表一）
        private static DataTable GetTotalPriceTable(ProjectEntity project, bool isSettlement = false)
        {
            IpdTotalPriceReportEntity ipd = new IpdTotalPriceReportEntity();
            ipd.BuildReportDataTable(project);
            DataTable dt = ipd.ReportDataTable;

            string[] fields = { "序号", "项目", "金额元", "备注" };
            // The source names use the report's own casing, OrderID and Totalprice, which is how
            // ChangeFieldName finds them.
            string[] dataFields = { "OrderID", "Name", "Totalprice", "Remark" };
            dt = ChangeFieldName(dt, fields, dataFields);
            if (isSettlement)
            {
                dt.TableName = "单项工程结算表（表一）";
            }
            else
            {
                dt.TableName = "单项工程限价（报价）表（表一）";
            }
            return dt;
        }
        private static WelnoNorAgreementTable GetTotalPriceTableEX(ProjectEntity project)
        {
            try
            {
                List<TableStruct> tableStruct = new List<TableStruct>();
                tableStruct.Add(new TableStruct("序号", "序号", "字符串", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("项目名称", "项目", "字符串", -1, 180, 0, true));
                // Field 金额 is mapped to column 金额元 below, and its printed title is 金额（元）.
                tableStruct.Add(new TableStruct("金额", "金额（元）", "实数", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("备注", "备注", "字符串", -1, 60, 0, true));

                // Built without the settlement flag, so the data table carries the price-limit
                // title until settlement renaming in GetWelnoNorAgreementData.
                DataTable dt = GetTotalPriceTable(project);
                dt.TableName = "单项工程限价（报价）表（表一）";
                WelnoNorAgreementTable ss = new WelnoNorAgreementTable(tableStruct, dt);
                ss.FieldRelation = new Dictionary<string, string>()
                {
                    {"项目名称", "项目"}, 
                    {"金额", "金额元"}
                };
                return ss;
            }
            catch
            {
                // A failure returns null for this table only.
                return null;
            }
        }
        #endregion

        #region 分部分项工程量表
        /// <summary>
        /// Shared across calls and given its schema only once. InitSubseDataTable clears its rows
        /// at the start of each export.
        /// </summary>
        private static DataTable m_subseDataTable = null;
        /// <summary>
        /// Read by the combination, bill, material and equipment row builders for the project's
        /// rates. It stays set after the export finishes.
        /// </summary>
        private static ProjectEntity m_project = null;

        /// <summary>
        /// 分部分项工程量表
        /// </summary>
        /// <param name="project"></param>
        /// <param name="isTender"></param>
        /// <returns></returns>
        private static DataTable GetSubseTable(ProjectEntity project, bool isTender = false)
        {
            // The project is kept in a static field because the row builders read its rates. The
            // returned table is the shared static instance, so a later call clears rows in a table
            // returned earlier.
            m_project = project;
            // Must run before any row builder, because each builder calls NewRow on the shared
            // table and expects its columns to exist.
            InitSubseDataTable();
            // GetQuantityInfo creates a fresh row for each entity itself, so a null starting value
            // is enough here.
            DataRow dr = null;
            List<QuantityBaseEntity> ent = new List<QuantityBaseEntity>();
            // Assumes the combination table has at least two children.
            ent.AddRange(project.CombinationQuantityTable.Children[0].Children);
            ent.AddRange(project.CombinationQuantityTable.Children[1].Children);
            // Item bills are appended after the two combination sections, so their rows come last
            // in the output.
            ent.AddRange(project.ItemBillTable.GetChildrenByType(QuantityType.ITEMBILL));

            foreach (QuantityBaseEntity p in ent)
            {
                // Each top-level entity is dispatched by type and recurses into its children, so
                // rows appear in depth-first order.
                GetQuantityInfo(p, dr, isTender);
            }
            m_subseDataTable.TableName = "分部分项工程量表";
            return m_subseDataTable;
        }

        private static DataTable InitSubseDataTable()
        {
            // The schema is built once. Columns with a default of "0" read "0" when a row does not
            // set them, "版次号" defaults to "2", and the remaining columns stay null.
            if (m_subseDataTable == null)
            {
                m_subseDataTable = new DataTable();
                DataColumn dataColumn;
                dataColumn = m_subseDataTable.Columns.Add("项目流水号", typeof(string));
                dataColumn.Caption = "项目流水号";
                dataColumn = m_subseDataTable.Columns.Add("父级流水号", typeof(string));
                dataColumn.Caption = "父级流水号";
                dataColumn = m_subseDataTable.Columns.Add("标准流水号", typeof(string));
                dataColumn.Caption = "标准流水号";
                dataColumn = m_subseDataTable.Columns.Add("项目划分", typeof(string));
                dataColumn.Caption = "项目划分";
                dataColumn = m_subseDataTable.Columns.Add("地形调整", typeof(string));
                dataColumn.Caption = "地形调整";
                dataColumn = m_subseDataTable.Columns.Add("供给方", typeof(string));
                dataColumn.Caption = "供给方";
                dataColumn = m_subseDataTable.Columns.Add("项目编码", typeof(string));
                dataColumn.Caption = "项目编码";
                dataColumn = m_subseDataTable.Columns.Add("项目名称", typeof(string));
                dataColumn.Caption = "项目名称";
                dataColumn = m_subseDataTable.Columns.Add("规格型号", typeof(string));
                dataColumn.Caption = "规格型号";
                dataColumn = m_subseDataTable.Columns.Add("主要技术参数", typeof(string));
                dataColumn.Caption = "主要技术参数";
                dataColumn = m_subseDataTable.Columns.Add("单位", typeof(string));
                dataColumn.Caption = "单位";
                dataColumn = m_subseDataTable.Columns.Add("数量", typeof(string));
                dataColumn.Caption = "数量";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("变更量", typeof(string));
                dataColumn.Caption = "变更量";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("损耗量", typeof(string));
                dataColumn.Caption = "损耗量";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("损耗率", typeof(string));
                dataColumn.Caption = "损耗率";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("设备费", typeof(string));
                dataColumn.Caption = "设备费";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("运杂费", typeof(string));
                dataColumn.Caption = "运杂费";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("运杂费率", typeof(string));
                dataColumn.Caption = "运杂费率";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("主材费", typeof(string));
                dataColumn.Caption = "主材费";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("单位重量", typeof(string));
                dataColumn.Caption = "单位重量";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("运输类型", typeof(string));
                dataColumn.Caption = "运输类型";
                dataColumn = m_subseDataTable.Columns.Add("包装系数", typeof(string));
                dataColumn.Caption = "包装系数";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("配送费", typeof(string));
                dataColumn.Caption = "配送费";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("配送费率", typeof(string));
                dataColumn.Caption = "配送费率";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("卸车费", typeof(string));
                dataColumn.Caption = "卸车费";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("卸车费率", typeof(string));
                dataColumn.Caption = "卸车费率";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("保管费", typeof(string));
                dataColumn.Caption = "保管费";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("保管费率", typeof(string));
                dataColumn.Caption = "保管费率";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("定额单价", typeof(string));
                dataColumn.Caption = "定额单价";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("定额人工费", typeof(string));
                dataColumn.Caption = "定额人工费";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("定额人工地形增加费", typeof(string));
                dataColumn.Caption = "定额人工地形增加费";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("定额材料费", typeof(string));
                dataColumn.Caption = "定额材料费";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("定额机械费", typeof(string));
                dataColumn.Caption = "定额机械费";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("定额机械地形增加费", typeof(string));
                dataColumn.Caption = "定额机械地形增加费";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("人工费系数", typeof(string));
                dataColumn.Caption = "人工费系数";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("材料费系数", typeof(string));
                dataColumn.Caption = "材料费系数";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("机械费系数", typeof(string));
                dataColumn.Caption = "机械费系数";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("合计", typeof(string));
                dataColumn.Caption = "合计";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("类型", typeof(string));
                dataColumn.Caption = "类型";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("定额人工调整费", typeof(string));
                dataColumn.Caption = "定额人工调整费";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("定额人工调整系数", typeof(string));
                dataColumn.Caption = "定额人工调整系数";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("定额材料调整费", typeof(string));
                dataColumn.Caption = "定额材料调整费";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("定额材料调整系数", typeof(string));
                dataColumn.Caption = "定额材料调整系数";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("定额机械调整费", typeof(string));
                dataColumn.Caption = "定额机械调整费";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("定额机械调整系数", typeof(string));
                dataColumn.Caption = "定额机械调整系数";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("营业税", typeof(string));
                dataColumn.Caption = "营业税";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("营业税率", typeof(string));
                dataColumn.Caption = "营业税率";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("增值税", typeof(string));
                dataColumn.Caption = "增值税";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("增值税率", typeof(string));
                dataColumn.Caption = "增值税率";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("地形综合系数", typeof(string));
                dataColumn.Caption = "地形综合系数";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("地形调增", typeof(string));
                dataColumn.Caption = "地形调增";
                dataColumn = m_subseDataTable.Columns.Add("版次号", typeof(string));
                dataColumn.Caption = "版次号";
                dataColumn.DefaultValue = "2";
                dataColumn = m_subseDataTable.Columns.Add("措施费率", typeof(string));
                dataColumn.Caption = "措施费率";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("规费率", typeof(string));
                dataColumn.Caption = "规费率";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("企业管理费率", typeof(string));
                dataColumn.Caption = "企业管理费率";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("利润率", typeof(string));
                dataColumn.Caption = "利润率";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("综合单价", typeof(string));
                dataColumn.Caption = "综合单价";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("施工费用", typeof(string));
                dataColumn.Caption = "施工费用";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("拆除计算式", typeof(string));
                dataColumn.Caption = "拆除计算式";
                dataColumn = m_subseDataTable.Columns.Add("拆除费率", typeof(string));
                dataColumn.Caption = "拆除费率";
                dataColumn.DefaultValue = "0";
                dataColumn = m_subseDataTable.Columns.Add("保留1", typeof(string));
                dataColumn.Caption = "保留1";
                dataColumn = m_subseDataTable.Columns.Add("保留2", typeof(string));
                dataColumn.Caption = "保留2";
                dataColumn = m_subseDataTable.Columns.Add("保留3", typeof(string));
                dataColumn.Caption = "保留3";
                dataColumn = m_subseDataTable.Columns.Add("保留4", typeof(string));
                dataColumn.Caption = "保留4";
                dataColumn = m_subseDataTable.Columns.Add("保留5", typeof(string));
                dataColumn.Caption = "保留5";
                dataColumn = m_subseDataTable.Columns.Add("保留6", typeof(string));
                dataColumn.Caption = "保留6";
                dataColumn = m_subseDataTable.Columns.Add("保留7", typeof(string));
                dataColumn.Caption = "保留7";
                dataColumn = m_subseDataTable.Columns.Add("保留8", typeof(string));
                dataColumn.Caption = "保留8";
                dataColumn = m_subseDataTable.Columns.Add("计算式", typeof(string));
                dataColumn.Caption = "计算式";
            }

            // Rows from any previous export are discarded before refilling.
            m_subseDataTable.Rows.Clear();
            return m_subseDataTable;
        }

        /// <summary>
        /// 获取项目量信息
        /// </summary>
        /// <param name="quantity"></param>
        /// <param name="drTemp"></param>
        private static void GetQuantityInfo(QuantityBaseEntity quantity, DataRow drTemp, bool isTender = false)
        {
            // A fresh row from the shared table is created for every entity, so parent and child
            // calls never write into the same row.
            drTemp = m_subseDataTable.NewRow();
            // Only the listed types produce rows. Any other type ID gets no row here, and neither
            // do its children.
            switch (quantity.TypeID)
            {
                case QuantityType.COMBINATION:
                    GetCombinationInfo((CombinationEntity)quantity, drTemp, isTender);
                    break;
                case QuantityType.RATION:
                    GetRationInfo((RationEntity)quantity, drTemp);
                    break;
                case QuantityType.BILL:
                    GetBillInfo((BillEntity)quantity, drTemp, isTender);
                    break;
                case QuantityType.MATERIAL:
                // Mixture-ratio entries are handled as materials; GetMaterialInfo tells the two
                // apart by TypeID when setting the type label.
                case QuantityType.MIXTURERATIO:
                    GetMaterialInfo((MaterialEntity)quantity, drTemp);
                    break;
                case QuantityType.EQUIPMENT:
                    GetEquipmentInfo((EquipmentEntity)quantity, drTemp);
                    break;
                case QuantityType.SINGLEFEE:
                    GetSingleFeeInfo((SingleFeeEntity)quantity, drTemp);
                    break;
                case QuantityType.ITEMBILL:
                    GetItemBillInfo((ItemBillEntity)quantity, drTemp);
                    break;
            }
        }
        private static void GetItemBillInfo(ItemBillEntity itemBill, DataRow drTemp)
        {
            drTemp["项目流水号"] = itemBill.StorageGuid;
            // Item bills get a dotted path built from their ancestors instead of the CatalogName
            // used for bills and single fees.
            drTemp["项目划分"] = GetItemBillCatalogName(itemBill);
            drTemp["项目编码"] = itemBill.Code;
            drTemp["项目名称"] = itemBill.Name;
            drTemp["单位"] = itemBill.Unit;
            drTemp["数量"] = itemBill.Amount;
            drTemp["变更量"] = itemBill.DifferenceAmount;
            // Item bills fill only the comprehensive prices; cost and rate columns keep their
            // column defaults.
            drTemp["综合单价"] = itemBill.ComprehensiveUnitPrice;
            drTemp["合计"] = itemBill.ComprehensivePrice;
            drTemp["类型"] = "清单";
            drTemp["计算式"] = itemBill.Formula;
            // Item bills add no child rows.
            m_subseDataTable.Rows.Add(drTemp);
        }
        /// <summary>
        /// Builds the path from the nearest named ancestors outward and stops at the first parent
        /// with a blank name. For example, parent "A" under "B" gives "其他项目清单.B.A".
        /// </summary>
        private static string GetItemBillCatalogName(QuantityBaseEntity quantity)
        {
            string catalogName = string.Empty;
            // The loop also stops at the root, where Parent is null.
            while (quantity.Parent != null && quantity.Parent.Name.IsNotBlank())
            {
                catalogName = quantity.Parent.Name + "." + catalogName;
                quantity = quantity.Parent;
            }
            // TrimEnd removes the trailing dot left by the first prepend. With no named parent the
            // result is "其他项目清单." including the separator.
            catalogName = "其他项目清单." + catalogName.TrimEnd('.');
            return catalogName;
        }
        private static void GetSingleFeeInfo(SingleFeeEntity singleFee, DataRow drTemp)
        {
            drTemp["项目流水号"] = singleFee.StorageGuid;
            // A bill parent takes precedence over a combination parent for the parent serial.
            if (singleFee.Parent != null && singleFee.Parent.TypeID == QuantityType.BILL)
            {
                drTemp["父级流水号"] = singleFee.Parent.StorageGuid;
            }
            else if (singleFee.CombinationParent != null)
            {
                drTemp["父级流水号"] = singleFee.CombinationParent.StorageGuid;
            }
            drTemp["项目划分"] = singleFee.CatalogName;
            drTemp["项目编码"] = singleFee.Code;
            drTemp["项目名称"] = singleFee.Name;
            drTemp["单位"] = singleFee.Unit;
            drTemp["数量"] = singleFee.Amount;
            drTemp["变更量"] = singleFee.DifferenceAmount;
            drTemp["类型"] = "独立费";
            // A single fee places its fee in the base-price column and its total in 合计, and leaves
            // the cost breakdown at the defaults.
            drTemp["定额单价"] = singleFee.SingleFee;
            drTemp["合计"] = singleFee.TotalSingleFee;
            drTemp["计算式"] = singleFee.Formula;
            m_subseDataTable.Rows.Add(drTemp);
        }
        private static void GetCombinationInfo(CombinationEntity combination, DataRow drTemp, bool isTender = false)
        {
            drTemp["项目流水号"] = combination.StorageGuid;
            // Combinations are expected to have a parent here, because StorageGuid is read without
            // a null check.
            drTemp["父级流水号"] = combination.Parent.StorageGuid;
            drTemp["项目编码"] = combination.Code;
            drTemp["项目名称"] = combination.Name;
            drTemp["单位"] = combination.Unit;
            drTemp["数量"] = combination.Amount;
            drTemp["变更量"] = combination.DifferenceAmount;
            drTemp["设备费"] = combination.EquipmentFee;
            drTemp["运杂费"] = combination.EquipmentTransportMixFee;
            drTemp["主材费"] = combination.MaterialFee;
            // The unloading column sums the equipment and material safekeeping fees.
            drTemp["卸车费"] = combination.EquipmentSafekeepingFee + combination.MaterialSafekeepingFee;
            drTemp["配送费"] = combination.TranPortFee;
            // Rate columns repeat the project-wide rates on every combination row, so each row
            // carries the rates its fees were computed with.
            drTemp["配送费率"] = m_project.BaseInfo.MaterialTransportRate;
            drTemp["保管费"] = combination.MaterialCustodyFee;
            drTemp["保管费率"] = m_project.BaseInfo.MaterialCustodyRate;
            drTemp["定额单价"] = combination.RationUnitPrice;
            drTemp["类型"] = "标准设计";

            // 单价取值逻辑：
            // 标准设计：打印的是价格，如果工程量为0则取0，工程量大于0则按价格计算出综合单价
            if (isTender)
            {
                drTemp["合计"] = combination.ComprehensivePrice;
                if (m_project.BaseInfo.IsSettlement)
                {
                    drTemp["综合单价"] = combination.ComprehensiveUnitPrice;
                } 
                else
                {
                    // Otherwise the unit price is derived from the total and rounded to the
                    // project's unit digits. For example, 1000 over amount 3 gives 333.33 with two
                    // digits. A zero amount or zero total gives 0, which avoids division by zero.
                    drTemp["综合单价"] = (combination.Amount == 0 || combination.ComprehensivePrice == 0) ? 0 :
                        (combination.ComprehensivePrice / combination.Amount).RoundAs(m_project.GetUnitDigit());
                }
            }
            else
            {
                // Outside tender mode the plain TotalPrice and UnitPrice are used, with the same
                // zero guard for the derived unit price.
                drTemp["合计"] = combination.TotalPrice;
                if (m_project.BaseInfo.IsSettlement)
                {
                    drTemp["综合单价"] = combination.UnitPrice;
                } 
                else
                {
                    drTemp["综合单价"] = (combination.Amount == 0 || combination.TotalPrice == 0) ? 0 :
                        (combination.TotalPrice / combination.Amount).RoundAs(m_project.GetUnitDigit());
                }
            }
            // 其它
            drTemp["计算式"] = combination.Formula;
            // The combination row is added before its children so it precedes them in the output.
            m_subseDataTable.Rows.Add(drTemp);
            // Children receive the same isTender flag, so nested bills under a combination also
            // use comprehensive prices in tender mode.
            foreach (var item in combination.Children)
            {
                GetQuantityInfo(item, drTemp, isTender);
            }
        }
        private static void GetBillInfo(BillEntity bill, DataRow drTemp, bool isTender = false)
        {
            drTemp["项目流水号"] = bill.StorageGuid;
            // Bills without a combination parent leave 父级流水号 null, because that column has no
            // default value.
            if (bill.CombinationParent != null)
            {
                drTemp["父级流水号"] = bill.CombinationParent.StorageGuid;
            }
            drTemp["项目划分"] = bill.CatalogName;
            drTemp["项目编码"] = bill.Code;
            drTemp["项目名称"] = bill.Name;
            drTemp["单位"] = bill.Unit;
            drTemp["数量"] = bill.Amount;
            drTemp["变更量"] = bill.DifferenceAmount;
            drTemp["设备费"] = bill.EquipmentFee;
            drTemp["运杂费"] = bill.EquipmentTransportMixFee;
            drTemp["主材费"] = bill.MaterialFee;
            drTemp["卸车费"] = bill.EquipmentSafekeepingFee + bill.MaterialSafekeepingFee;
            drTemp["配送费"] = bill.TranPortFee;
            drTemp["配送费率"] = m_project.BaseInfo.MaterialTransportRate;
            drTemp["保管费"] = bill.MaterialCustodyFee;
            drTemp["保管费率"] = m_project.BaseInfo.MaterialCustodyRate;
            drTemp["定额单价"] = bill.RationUnitPrice;
            drTemp["类型"] = "清单";
            // Unlike combinations, bills copy the stored unit price directly in both modes rather
            // than deriving it from the total.
            if (isTender)
            {
                drTemp["合计"] = bill.ComprehensivePrice;
                drTemp["综合单价"] = bill.ComprehensiveUnitPrice;
            }
            else
            {
                drTemp["合计"] = bill.TotalPrice;
                drTemp["综合单价"] = bill.UnitPrice;
            }

            drTemp["计算式"] = bill.Formula;
            m_subseDataTable.Rows.Add(drTemp);
            foreach (var item in bill.Children)
            {
                // The bill's children are dispatched with isTender at its default of false.
                GetQuantityInfo(item, drTemp);
            }
        }
        /// <summary>
        /// 获取定额信息
        /// </summary>
        /// <param name="ration"></param>
        /// <param name="drTemp"></param>
        private static void GetRationInfo(RationEntity ration, DataRow drTemp)
        {
            drTemp["项目流水号"] = ration.StorageGuid;
            // Rations are expected to have a parent, because StorageGuid is read without a null
            // check.
            drTemp["父级流水号"] = ration.Parent.StorageGuid;
            drTemp["项目编码"] = ration.Code;
            drTemp["项目名称"] = ration.Name;
            // The terrain-adjustment flag is written as 是 or 否 rather than a boolean.
            drTemp["地形调整"] = (ration.IsAdd ? "是" : "否");
            drTemp["单位"] = ration.Unit;
            drTemp["数量"] = ration.Amount;
            drTemp["变更量"] = ration.DifferenceAmount;
            // The unit price is derived from the ration fee, with 0 for a zero amount. For
            // example, fee 500 at amount 4 gives 125.
            drTemp["定额单价"] = (ration.Amount == 0 ? 0 : ration.RationFee / ration.Amount);
            drTemp["定额人工费"] = ration.LaborFee;
            drTemp["定额材料费"] = ration.StuffFee;
            drTemp["定额机械费"] = ration.MachineFee;
            // The three coefficient columns sit next to the three base-fee columns, so each fee
            // can be read together with its coefficient.
            drTemp["人工费系数"] = ration.LaborRate;
            drTemp["材料费系数"] = ration.StuffRate;
            drTemp["机械费系数"] = ration.MachineRate;
            drTemp["合计"] = ration.RationFee;
            drTemp["类型"] = "定额";
            drTemp["计算式"] = ration.Formula;
            m_subseDataTable.Rows.Add(drTemp);
            // Child entities come first, then the labor, material and machine entries, so all of
            // them appear after the ration row.
            foreach (var item in ration.Children)
            {
                GetQuantityInfo(item, drTemp);
            }
            // Labor, material and machine entries follow the child rows of the ration.
            foreach (LSMEntity lsm in ration.LsmList)
            {
                GetLsmInfo(lsm, drTemp);
            }
        }
        private static void GetLsmInfo(LSMEntity lsm, DataRow drTemp)
        {
            // Each labor, material or machine entry gets its own row. A row created for an
            // unlisted type is never added to the table.
            drTemp = m_subseDataTable.NewRow();
            drTemp["项目流水号"] = lsm.StorageGuid;
            // The parent serial comes from RationParent, so every entry passed here must belong to
            // a ration.
            drTemp["父级流水号"] = lsm.RationParent.StorageGuid;
            drTemp["项目编码"] = lsm.Code;
            drTemp["项目名称"] = lsm.Name;
            drTemp["规格型号"] = lsm.Specification;
            drTemp["单位"] = lsm.Unit;
            drTemp["数量"] = lsm.Amount;
            // The market price fills the base-price column for these entries.
            drTemp["定额单价"] = lsm.MarketPrice;
            // The formula column holds the amount itself.
            drTemp["计算式"] = lsm.Amount;
            // Only labor, material and machine entries are exported. Any other type returns before
            // the row is added.
            switch (lsm.LsmType)
            {
                case LsmType.LABOR:
                    drTemp["类型"] = "定额人工";
                    break;
                case LsmType.STURFF:
                case LsmType.MIXTURERATIO:
                    drTemp["类型"] = "定额材料";
                    break;
                case LsmType.MACHINE:
                    drTemp["类型"] = "定额机械";
                    break;
                default:
                    return;
            }
            m_subseDataTable.Rows.Add(drTemp);
        }
        /// <summary>
        /// 获取主材、配合比主材
        /// </summary>
        /// <param name="material"></param>
        /// <param name="drTemp"></param>
        private static void GetMaterialInfo(MaterialEntity material, DataRow drTemp)
        {
            drTemp["项目流水号"] = material.StorageGuid;
            // Materials are expected to have a parent, because StorageGuid is read without a null
            // check.
            drTemp["父级流水号"] = material.Parent.StorageGuid;
            drTemp["供给方"] = material.Provider;
            drTemp["项目编码"] = material.Code;
            drTemp["项目名称"] = material.Name;
            drTemp["规格型号"] = material.Specification;
            drTemp["单位"] = material.Unit;
            drTemp["数量"] = material.Amount;
            drTemp["变更量"] = material.DifferenceAmount;
            // The loss quantity is amount × loss rate / 100, as the rate is a percentage. For
            // example, 100 at rate 2 gives 2.
            drTemp["损耗量"] = material.Amount * material.UllageRate / 100;
            drTemp["损耗率"] = material.UllageRate;
            // The market price goes into the main-material fee column, while the total goes into
            // 合计 further down.
            drTemp["主材费"] = material.MatMarketPrice;
            drTemp["单位重量"] = material.Weight;
            drTemp["运输类型"] = material.TransportType;
            drTemp["包装系数"] = material.PackRate;
            // Unloading and safekeeping applies only to flagged materials: total fee × the project
            // rate, with the rate not divided by 100.
            drTemp["卸车费"] = material.IsSafeKeepingFee ? material.TotalMaterialFee * m_project.BaseInfo.MaterialSafekeepingRate : 0;
            // The rate column is written whether or not the material carries the safekeeping flag.
            drTemp["卸车费率"] = m_project.BaseInfo.MaterialSafekeepingRate;
            // When transport includes loss, the fee is scaled by (100 + loss rate)/100 before the
            // transport rate is applied. For example, 1000 with loss 2 and rate 3 gives 30.6, and
            // without loss it gives 30.
            if (m_project.BaseInfo.TransportIncludeUllage)
            {
                drTemp["配送费"] = material.IsTranPort ? material.TotalMaterialFee * (100 + material.UllageRate) / 100 * m_project.BaseInfo.MaterialTransportRate / 100 : 0m;
            }
            else
            {
                drTemp["配送费"] = material.IsTranPort ? material.TotalMaterialFee * m_project.BaseInfo.MaterialTransportRate / 100 : 0m;
            }
            // The transport rate column is written in both branches, even when the fee itself is
            // 0.
            drTemp["配送费率"] = m_project.BaseInfo.MaterialTransportRate;
            drTemp["保管费"] = material.MaterialCustodyFee;
            drTemp["保管费率"] = m_project.BaseInfo.MaterialCustodyRate;
            drTemp["合计"] = material.TotalMaterialFee;
            // The type label separates mixture-ratio materials from ordinary main materials,
            // although both share this builder.
            if (material.TypeID == QuantityType.MIXTURERATIO)
            {
                drTemp["类型"] = "配合比主材";
            }
            else
            {
                drTemp["类型"] = "主材";
            }
            drTemp["计算式"] = material.Formula;
            m_subseDataTable.Rows.Add(drTemp);
            // Children of a material go through the general dispatcher with isTender false.
            foreach (var item in material.Children)
            {
                GetQuantityInfo(item, drTemp);
            }
        }
        /// <summary>
        /// 获取设备
        /// </summary>
        /// <param name="equip"></param>
        /// <param name="drTemp"></param>
        private static void GetEquipmentInfo(EquipmentEntity equip, DataRow drTemp)
        {
            drTemp["项目流水号"] = equip.StorageGuid;
            drTemp["父级流水号"] = equip.Parent.StorageGuid;
            drTemp["供给方"] = equip.Provider;
            drTemp["项目编码"] = equip.Code;
            drTemp["项目名称"] = equip.Name;
            drTemp["规格型号"] = equip.Specification;
            drTemp["单位"] = equip.Unit;
            drTemp["数量"] = equip.Amount;
            drTemp["变更量"] = equip.DifferenceAmount;
            // The market price goes into the equipment fee column, and transport and mix fee and
            // rate are copied as stored.
            drTemp["设备费"] = equip.EquMarketPrice;
            drTemp["运杂费"] = equip.EquipmentTransportMix;
            drTemp["运杂费率"] = equip.EquipmentTransportMixRate;
            // Equipment unloading uses the equipment safekeeping rate in the same way, as total ×
            // rate with no division by 100.
            drTemp["卸车费"] = equip.IsSafeKeepingFee ? equip.TotalEquipmentFee * m_project.BaseInfo.EquipmentSafekeepingRate : 0;
            drTemp["卸车费率"] = m_project.BaseInfo.EquipmentSafekeepingRate;
            drTemp["合计"] = equip.TotalEquipmentFee;
            drTemp["类型"] = "设备";
            drTemp["计算式"] = equip.Formula;
            // Equipment adds no child rows.
            m_subseDataTable.Rows.Add(drTemp);
        }

        /// <summary>
        /// 建筑、安装编制年价差明细表
        /// </summary>
        /// <param name="catalog"></param>
        /// <returns></returns>
        private static DataTable GetAnnualScheduleData(CatalogEntity catalog)
        {
            if (catalog == null)
            {
                return null;
            }
            DataTable dt = new DataTable();
            dt.Columns.Add("序号", typeof(string));
            dt.Columns.Add("费用名称", typeof(string));
            // The amount is a decimal column here, unlike the string amount in GetRationDiffTable.
            dt.Columns.Add("金额", typeof(decimal));
            dt.Columns.Add("费用编码", typeof(string));

            // Every catalog node is listed, including those whose price difference is zero.
            List<QuantityBaseEntity> childrens = catalog.GetEnumerator().FindAll(p => (p.TypeID == QuantityType.CATALOG));
            for (int i = 0; i < childrens.Count; i++)
            {
                DataRow dr = dt.NewRow();
                dr["序号"] = childrens[i].Code;
                dr["费用名称"] = childrens[i].Name;
                dr["金额"] = (childrens[i] as CatalogEntity).RationDiffTaxFee;
                dr["费用编码"] = (childrens[i] as CatalogEntity).ItemStatusCode;
                dt.Rows.Add(dr);
            }
            return dt;
        }
        /// <summary>
        /// 获取项目基本信息
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        private static WelnoNorAgreementTable GetVars(ProjectEntity project)
        {
            // Columns are created on demand by AddColumnData, so the column order follows the
            // order of the calls below.
            DataTable dt = new DataTable();
            AddColumnData(dt, "工程代码", project.BaseInfo.ProjectPropertyInfo.ProjectCode);
            // Both the code column and the number column take ProjectCode.
            AddColumnData(dt, "工程编号", project.BaseInfo.ProjectPropertyInfo.ProjectCode);
            AddColumnData(dt, "工程属性", project.BaseInfo.ProjectPropertyInfo.ProjectAttribute);
            AddColumnData(dt, "工程类型", project.BaseInfo.ConstructionType);
            AddColumnData(dt, "工程名称", project.BaseInfo.ProjectPropertyInfo.ProjectName);
            // The author, date and terrain fields are added only when the report root is a
            // ReportDataManager.
            if (project.ReportRoot != null && project.ReportRoot as ReportDataManager != null)
            {
                // The cast is repeated only after the type test above, so rdm is never null inside
                // this block.
                ReportDataManager rdm = project.ReportRoot as ReportDataManager;
                AddColumnData(dt, "编制单位", rdm.CommonParameter.MakeCompany);
                AddColumnData(dt, "编制时间", rdm.CommonParameter.MakeDate);
                AddColumnData(dt, "新建日期", rdm.CommonParameter.MakeDate);
                AddColumnData(dt, "编制人", rdm.CommonParameter.Maker);
                AddColumnData(dt, "地形比例", rdm.CommonParameter.TerrainFactor);
                AddColumnData(dt, "地形系数", project.BaseInfo.TerrainFactor.TerrainRate);
                AddColumnData(dt, "山地地形比例", project.BaseInfo.TerrainFactor.CountryRate);
                AddColumnData(dt, "泥沼地形比例", project.BaseInfo.TerrainFactor.MarshRate);
                AddColumnData(dt, "丘陵地形比例", project.BaseInfo.TerrainFactor.HillRate);
                AddColumnData(dt, "高山地形比例", project.BaseInfo.TerrainFactor.MountainRate);
                AddColumnData(dt, "沙漠地形比例", project.BaseInfo.TerrainFactor.DesertRate);
                AddColumnData(dt, "架空地形比例", rdm.CommonParameter.TerrainFactor);
                AddColumnData(dt, "电缆地形比例", rdm.CommonParameter.CableTerrainFactor);
                AddColumnData(dt, "土质比例", rdm.CommonParameter.SoilPercent);
            }
            AddColumnData(dt, "电压等级", project.BaseInfo.ProjectPropertyInfo.VoltageLevel);

            // These columns are written as empty strings so they exist in the table even though no
            // value is assigned.
            AddColumnData(dt, "所属地区", "");
            AddColumnData(dt, "本期容量", project.BaseInfo.CurrentCapacity);
            // This first value is later replaced by the computed line length written under the
            // same name.
            AddColumnData(dt, "架空线路长度", (project.BaseInfo.TenkVSkyLineLength + project.BaseInfo.OnekVSkyLineLength).ToString());
            AddColumnData(dt, "电缆线路长度", project.BaseInfo.CableLineLength.ToString());
            AddColumnData(dt, "工程所属批次", "");
            AddColumnData(dt, "预算类型", project.BaseInfo.BudgetType);
            AddColumnData(dt, "工程类别", project.BaseInfo.ProjectPropertyInfo.ProjectCategory);
            
            // A null project parameter falls back to 0, so these fee columns always hold a number.
            AddColumnData(dt, "建筑工程费", project.GetProjectPara("建筑工程费") ?? 0);
            AddColumnData(dt, "设备购置费", project.GetProjectPara("设备购置费") ?? 0);
            AddColumnData(dt, "安装工程费", project.GetProjectPara("安装工程费") ?? 0);

            AddColumnData(dt, "工程静态投资", project.GetVariable("工程静态投资"));
            AddColumnData(dt, "工程单位投资", project.GetVariable("单位造价"));
            AddColumnData(dt, "工程动态投资", project.GetVariable("工程动态投资"));
            // This name was already added above. AddColumnData overwrites it, so this computed
            // value replaces the base-info capacity, and the same applies to both line lengths.
            AddColumnData(dt, "本期容量", project.GetVariable("容量"));
            AddColumnData(dt, "架空线路长度", ((project.GetProjectPara("架空线长度10kV") ?? 0) + project.GetProjectPara("架空线长度1kV")) ?? 0);
            AddColumnData(dt, "电缆线路长度", project.GetProjectPara("电缆长度") ?? 0);
           
            AddColumnData(dt, "编制年价差", project.GetProjectPara("编制年价差") ?? 0);
            AddColumnData(dt, "税率", project.GetProjectPara("工程税率") ?? 0);
            AddColumnData(dt, "其他项目清单费用", project.GetProjectPara("其他项目清单合价") ?? 0);
            AddColumnData(dt, "建设期贷款利息", project.GetProjectPara("建贷利息") ?? 0);

            // 产生贷款利息类型
            if (project.BaseInfo.CreditInfo.AccrualType == "按参数计算")
            {
                // The three loan columns exist only for parameter-based interest; for any other
                // interest type they are absent from the table.
                AddColumnData(dt, "贷款年利率", project.BaseInfo.CreditInfo.AccrualYearRate);
                AddColumnData(dt, "贷款比例", project.BaseInfo.CreditInfo.AccrualRate);
                AddColumnData(dt, "贷款期限", project.BaseInfo.CreditInfo.AccrualTotalTime);
            }
            AddColumnData(dt, "招标人总价", project.GetVariable("结算总造价"));
            AddColumnData(dt, "投标人总价", project.GetVariable("结算总造价"));

            // The equipment-material fare report is built here only to read the SUM_PRICE of its
            // last row.
            IpdEquipmentMaterialFareBillReportEntity ipd = new IpdEquipmentMaterialFareBillReportEntity();
            ipd.BuildReportDataTable(project);
            DataTable dtMaterial = ipd.ReportDataTable;
            decimal dMaterialTotal = 0;
            if (dtMaterial  != null && dtMaterial.Rows.Count > 0)
            {
                // The last report row is taken as the grand total. An empty or null report leaves
                // the total at 0.
                DataRow dr = dtMaterial.Rows[dtMaterial.Rows.Count - 1];
                dMaterialTotal = dr["SUM_PRICE"].ToString().ToDecimal();
            }
            // The decimal overload stores the total as text, like every other column of the table.
            AddColumnData(dt, "招标人供应设备材料费用", dMaterialTotal);
            AddColumnData(dt, "投标人供应设备费用", project.GetProjectPara("乙供设备购置费") ?? 0);
            AddColumnData(dt, "分部分项工程量费用", project.GetProjectPara("工程量清单合价") ?? 0);
            AddColumnData(dt, "投标税金", project.GetProjectPara("工程总税金") ?? 0);

            // The project-wide fee rates are copied as stored.
            AddColumnData(dt, "设备运杂费率", project.BaseInfo.EquipmentTransportMixRate);
            AddColumnData(dt, "装材配送费率", project.BaseInfo.MaterialTransportRate);
            AddColumnData(dt, "装材采保费率", project.BaseInfo.MaterialCustodyRate);
            AddColumnData(dt, "主材卸车保管费率", project.BaseInfo.MaterialSafekeepingRate);
            AddColumnData(dt, "设备卸车保管费率", project.BaseInfo.EquipmentSafekeepingRate);
            string[] otherFeeNames = new string[]{ 
                "建设场地征用及清理费", "项目建设管理费", "项目建设技术服务费", "工程建设监督检测费", "生产准备费", "基本预备费"
            };
            // Each listed fee is looked up by exact name. A missing fee is written as 0.
            OtherFeeEntity ofe = project.OtherFeeTable.FeeEntity;
            // The fee list is taken once and searched by name for each entry of otherFeeNames.
            List<OtherFeeEntity> ofes = ofe.GetEnumerator();
            for (int i = 0; i < otherFeeNames.Length; i++)
            {
                OtherFeeEntity tmpOfe = ofes.Find(p => p.Name == otherFeeNames[i]);
                decimal dTemp = 0;
                if (tmpOfe != null)
                {
                    dTemp = tmpOfe.Totalprice;
                }
                // Each fee name becomes its own column, so the six names need no separate column
                // setup.
                AddColumnData(dt, otherFeeNames[i], dTemp);
            }

            // All table-five fields are appended to the variables. A name that repeats an earlier
            // column overwrites that column's value.
            DataTable dtTemp = GetBudgetTableFive(project);
            for (int i = 0; i < dtTemp.Columns.Count; i++)
            {
                // Values are copied as text from the single row of table five, in its column
                // order.
                AddColumnData(dt, dtTemp.Columns[i].ColumnName, dtTemp.Rows[0][i].ToString());
            }

            dt.TableName = "工程信息表";
            // The wrapper gets no layout because each column is a variable rather than a printed
            // table column.
            WelnoNorAgreementTable ss = new WelnoNorAgreementTable(null, dt);
            ss.IsVars = true;
            return ss;
        }
        /// <summary>
        /// Keeps the table to exactly one row. It creates the row on first use, and writing a
        /// column name again replaces the earlier value.
        /// </summary>
        private static void AddColumnData(DataTable dtTemp, string columnName, string value)
        {
            // New columns are always strings, whichever overload supplied the value.
            if (!dtTemp.Columns.Contains(columnName))
            {
                dtTemp.Columns.Add(columnName, typeof(string));
            }
            // The row is created lazily, so an empty DataTable passed in gets exactly one row on
            // the first call.
            if (dtTemp.Rows.Count == 0)
            {
                dtTemp.Rows.Add(dtTemp.NewRow());
            }
            // Rows[0] is always present here because of the check above.
            dtTemp.Rows[0][columnName] = value;
        }
        private static void AddColumnData(DataTable dtTemp, string columnName, decimal dValue)
        {
            // Decimals are stored through ToString in the current culture's format, and the scale
            // is kept, so 12.50m is stored as "12.50".
            AddColumnData(dtTemp, columnName, dValue.ToString());
        }
        #endregion

        #region 广西特色表 - 20150811

        /// <summary>
        /// 项目信息表
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        private static DataTable GetProjectInfoTable(ProjectEntity project)
        {
            //项目信息 
            DataTable dt = new DataTable();
            string[] names = new string[]{"工程GUID","工程编码","工程名称","取费类型","工程批次","所属市","所属县区","所属乡镇","工程属性","工程税率","电压等级","造价类型","建贷利息","编制人","编制单位",
                "监理单位","设计单位","施工单位","建设单位","审核人","审核单位","贷款比例","贷款年数","年利率","本期容量","架空线路长度","电缆线路长度","设备卸车保管费费率","主材卸车保管费费率","工程建设规模",
                "设计费调整系数","设计费调整额","标准设计版本","定额库版本","清单库版本","主材库版本","设备库版本","独立费库版本","地区类型","版本号"
            };
            foreach (string item in names)
            {
                // Each name becomes a string column with a matching caption. Every assignment
                // below must use one of these names, or the row indexer throws.
                DataColumn dc = dt.Columns.Add(item, typeof(string));
                dc.Caption = item;
            }
            DataRow dr = dt.NewRow();
            // A new GUID is generated on every call, so repeated exports of the same project get
            // different IDs.
            dr["工程GUID"] = GuidExtend.GenGuid();
            dr["工程编码"] = project.BaseInfo.ProjectPropertyInfo.ProjectCode;
            dr["工程名称"] = project.BaseInfo.ProjectPropertyInfo.ProjectName;
            dr["取费类型"] = "";
            dr["工程批次"] = "";
            dr["所属市"] = "";
            dr["所属县区"] = "";
            dr["所属乡镇"] = "";
            dr["工程属性"] = project.BaseInfo.ProjectPropertyInfo.ProjectAttribute;
            // The tax rate and the loan values come from the project's base info, not from the
            // computed variables GetVars uses.
            dr["工程税率"] = project.BaseInfo.TaxRate;
            dr["电压等级"] = project.BaseInfo.ProjectPropertyInfo.VoltageLevel;
            dr["造价类型"] = project.BaseInfo.BudgetType;
            dr["建贷利息"] = project.BaseInfo.CreditInfo.AccrualTotal;
            dr["编制人"] = project.BaseInfo.ProjectPropertyInfo.ProjectEditPeople;
            dr["编制单位"] = project.BaseInfo.ProjectPropertyInfo.Corporation;
            dr["监理单位"] = project.BaseInfo.ProjectPropertyInfo.ProjectStakeoutCompany;
            dr["设计单位"] = project.BaseInfo.ProjectPropertyInfo.ProjectDesignCompany;
            dr["施工单位"] = project.BaseInfo.ProjectPropertyInfo.ProjectConstuctCompany;
            dr["建设单位"] = project.BaseInfo.ProjectPropertyInfo.ProjectBuildCompany;
            dr["审核人"] = project.BaseInfo.ProjectPropertyInfo.ProjectAssessor;
            dr["审核单位"] = "";
            dr["贷款比例"] = project.BaseInfo.CreditInfo.AccrualRate;
            // The loan term is stored in months and exported in years to two decimals. For
            // example, 18 months gives 1.50.
            dr["贷款年数"] = (project.BaseInfo.CreditInfo.AccrualTotalTime.ToDecimal() / 12).RoundAs(2);
            dr["年利率"] = project.BaseInfo.CreditInfo.AccrualYearRate;
            dr["本期容量"] = project.BaseInfo.CurrentCapacity;
            // Overhead length is the 10 kV length plus the 1 kV length, the same sum GetVars
            // writes first.
            dr["架空线路长度"] = project.BaseInfo.TenkVSkyLineLength + project.BaseInfo.OnekVSkyLineLength;
            dr["电缆线路长度"] = project.BaseInfo.CableLineLength;
            dr["设备卸车保管费费率"] = project.BaseInfo.EquipmentSafekeepingRate;
            dr["主材卸车保管费费率"] = project.BaseInfo.MaterialSafekeepingRate;
            dr["工程建设规模"] = "";
            // A null DesignFee writes empty strings instead of throwing.
            dr["设计费调整系数"] = project.DesignFee == null ? "" : project.DesignFee.DesignRatioModulus.ToString();
            dr["设计费调整额"] = project.DesignFee == null ? "" : project.DesignFee.DesignAdjustFee.ToString();
            dr["标准设计版本"] = "";
            dr["定额库版本"] = "";
            dr["清单库版本"] = "";
            dr["主材库版本"] = "";
            dr["设备库版本"] = "";
            dr["独立费库版本"] = "";
            // Region type and version come from the project's base info; the library version
            // columns above stay empty.
            dr["地区类型"] = project.BaseInfo.SoftArea;
            dr["版本号"] = project.BaseInfo.SoftVersion;
            dt.Rows.Add(dr);
            dt.TableName = "项目信息";

            return dt;
        }
        /// <summary>
        /// 工程量立项明细表
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        private static DataTable GetProjectDetails(ProjectEntity project)
        {
            DataTable dt = new DataTable();
            string[] names = new string[]{
                "高低压类别","变压器数","变压器容量","计量表数","台区数","低压线路长度","无功补偿",
                "配变房数","起止地址","架空线规格","架空线长度","电缆规格","电缆长度","线路总长度",
                "柱上开关数","电缆分支箱数","高压开关房数","高压开关柜数","低压开关柜数","高压电缆沟数",
                "电缆沟规模","投资","施工费用","备注","开工时间","竣工时间","是否协调"
            };
            foreach (string item in names)
            {
                DataColumn dc = dt.Columns.Add(item, typeof(string));
                dc.Caption = item;
            }
            // Construction-scale entries are keyed by their control names, such as
            // "textBoxDistribution".
            DictionaryExtend<string, string> projectDescipion = new DictionaryExtend<string, string>();
            foreach (ConstructionScaleEntity cse in project.ConstructionScaleList)
            {
                // Each construction-scale entry is stored under its Name, and the assignments
                // below read it back by that key.
                projectDescipion.Add(cse.Name, cse.Value);
            }
            DataRow dr = dt.NewRow();
            dr["高低压类别"] = "";
            dr["变压器数"] = projectDescipion["textBoxDistribution"];
            dr["变压器容量"] = projectDescipion["textBoxDistributionCapacity"];
            dr["计量表数"] = projectDescipion["textBoxMeasure"];
            dr["台区数"] = projectDescipion["textBoxDeskArea"];
            dr["低压线路长度"] = projectDescipion["textBoxFeederLength"];
            dr["无功补偿"] = projectDescipion["textBoxFeederKvar"];
            dr["配变房数"] = projectDescipion["textBoxDistributionRoom"];
            dr["起止地址"] = "";
            dr["架空线规格"] = projectDescipion["textBoxOverheadLineSpecification"];
            dr["架空线长度"] = projectDescipion["textBoxOverheadLineLength"];
            dr["电缆规格"] = projectDescipion["textBoxCablesSpecification"];
            dr["电缆长度"] = projectDescipion["textBoxCablesLength"];
            dr["线路总长度"] = projectDescipion["textBoxFeederTotal"];
            dr["柱上开关数"] = projectDescipion["textBoxBreaker"];
            dr["电缆分支箱数"] = projectDescipion["textBoxCablesBox"];
            dr["高压开关房数"] = projectDescipion["textBoxBreakerRoom"];
            dr["高压开关柜数"] = projectDescipion["textBoxBreakerCupboard"];
            dr["低压开关柜数"] = projectDescipion["textBoxFeederBreaker"];
            dr["高压电缆沟数"] = "";
            dr["电缆沟规模"] = projectDescipion["textBoxCablesChimb"];
            // Investment and construction cost come from computed project variables, not from the
            // construction-scale entries.
            dr["投资"] = project.GetVariable("工程动态投资");
            dr["施工费用"] = project.GetVariable("施工费");
            dr["备注"] = "";
            dr["开工时间"] = "";
            dr["竣工时间"] = "";
            dr["是否协调"] = "";
            // The single row is added after every column has been set.
            dt.Rows.Add(dr);
            dt.TableName = "工程量立项明细表";

            return dt;
        }
        /// <summary>
        /// 建筑编制年价差明细表
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        private static WelnoNorAgreementTable GetBuildAnnualScheduleReportEX(ProjectEntity project)
        {
            try
            {
                List<TableStruct> tableStruct = new List<TableStruct>();
                tableStruct.Add(new TableStruct("序号", "序号", "字符串", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("费用名称", "费用名称", "字符串", -1, 140, 0, true));
                // The amount is shown with two decimals in both annual price-difference tables.
                tableStruct.Add(new TableStruct("金额", "金额", "实数", -1, 100, 2, true));
                // 备注 has no field name, so it prints as an empty column.
                tableStruct.Add(new TableStruct("", "备注", "字符串", -1, 140, 0, true));
                tableStruct.Add(new TableStruct("费用编码", "费用编码", "字符串", -1, 100, 0, true));

                // A missing building catalog makes GetAnnualScheduleData return null. Setting the
                // name then throws, and the method returns null.
                DataTable dt = GetAnnualScheduleData(project.BuildQuantityTable);
                dt.TableName = "建筑编制年价差明细表";
                WelnoNorAgreementTable ss = new WelnoNorAgreementTable(tableStruct, dt);
                return ss;
            }
            catch
            {
                // A null catalog or any other failure returns null for this table.
                return null;
            }
        }
        /// <summary>
        /// 安装编制年价差明细表
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        private static WelnoNorAgreementTable GetInstallAnnualScheduleReportEX(ProjectEntity project)
        {
            try
            {
                List<TableStruct> tableStruct = new List<TableStruct>();
                tableStruct.Add(new TableStruct("序号", "序号", "字符串", -1, 60, 0, true));
                tableStruct.Add(new TableStruct("费用名称", "费用名称", "字符串", -1, 140, 0, true));
                tableStruct.Add(new TableStruct("金额", "金额", "实数", -1, 100, 2, true));
                tableStruct.Add(new TableStruct("", "备注", "字符串", -1, 140, 0, true));
                tableStruct.Add(new TableStruct("费用编码", "费用编码", "字符串", -1, 100, 0, true));

                // The install catalog feeds this table the same way the building catalog feeds the
                // table above.
                DataTable dt = GetAnnualScheduleData(project.InstallQuantityTable);
                dt.TableName = "安装编制年价差明细表";
                WelnoNorAgreementTable ss = new WelnoNorAgreementTable(tableStruct, dt);
                return ss;
            }
            catch
            {
                // A null catalog or any other failure returns null for this table.
                return null;
            }
        }
        #endregion
    }
}
