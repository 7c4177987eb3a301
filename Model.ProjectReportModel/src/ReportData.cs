/*
 * Builds printable reports from a tree of ReportData nodes, each of which owns one GridppReport. A
 * leaf either loads a designed .grf template from a zip or a folder, or generates a detail grid
 * from a virtual header tree and fills it from its ReportDataSource when the engine raises
 * FetchRecord. On InitReport, a branch node embeds every printable leaf as a sub-report in a
 * report header of its own, and attaches parameters and format scripts that carry page numbering
 * across the leaves. Settings round-trip through LoadXmlStorage and SaveXmlStorage as XML
 * attributes, with one child element per child node, and template definitions are written back
 * into the manager's zip. The progress counters are static and shared by every instance, so
 * InitProgress should run before a generation pass.
 */
using Base.BaseData;
using Base.BaseSetting;
using Base.CustomControls;
using Business.StatisticProject;
using Data.DataAccess;
using grproLib;
using Model.FeeTableModel;
using Model.ProjectModel;
using Model.ProjectReportModel.StatisticReport;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;

namespace Model.ProjectReportModel
{
    /// <summary>
    /// 根据树型数据结构,处理报表生成和数据服务类
    /// </summary>
    public partial class ReportData :DataTreeBase<ReportData>
    {
        /// <summary>
        /// A4虚拟纸张横向测量长度 (cm)
        /// </summary>
        const double A4PAGE_WIDTH = 29.7;

        /// <summary>
        /// A4虚拟纸张纵向测量长度 (cm)
        /// </summary>
        const double A4PAGE_HEIGHT = 21.0;

        /// <summary>
        /// 纸张页面单边边距 (cm)
        /// </summary>
        const double PAGE_Margin = 1.0;

        /// <summary>
        /// 报表格中一行的高度
        /// </summary>
        const double ONEROWHEIGHT = 0.51; //这个高度在99%的情况下要求 文字在各Cell中能居中显示
        /// <summary>
        /// 总共需要生成的报表个数(用于进度条计算)
        /// </summary>
        private static int TotalReportCount = 1;

        /// <summary>
        /// 被处理的报表当前编号(用于进度条计算)
        /// </summary>
        private static int CurrentReportCount = 1;
        /// <summary>
        /// 报表页脚是否隐藏
        /// </summary>
        private bool m_disappearPageFooter;

        /// <summary>
        /// 报表页脚是否隐藏 [对于外部调用者提供只读属性,初始化时的值依赖数据源报表的DisappearPageFooter属性]
        /// </summary>
        public bool DisappearPageFooter
        {
            get { return m_disappearPageFooter; }
            set
            {
                // Setting the flag pushes the same value down to every child first, so a whole
                // subtree ends up with one footer visibility. The getter only reads this node's
                // own field.
                foreach (ReportData rData in this.Children)
                {
                    rData.DisappearPageFooter = value;
                }
                m_disappearPageFooter = value;
            }
        }

        /// <summary>
        /// 报表初始化成功标志
        /// </summary>
        private bool m_isInit;

        /// <summary>
        /// 是否在InitReport中修改页码和MissingPageCount的标记
        /// </summary>
        public bool RefreshPageCount { get; set; } = false;

        /// <summary>
        /// 报表管理器
        /// </summary>
        public ReportDataManager ReportManager { get; set; }

        /// <summary>
        /// 工程集名称
        /// </summary>
        public string ProjectListName;

        /// <summary>
        /// 报表初始化成功标志
        /// </summary>
        public bool IsInit { get { return m_isInit; } }

        /// <summary>
        /// 是否为叶子节点
        /// </summary>
        public bool IsLeaf { get { return this.Children.Count == 0;; } }

        /// <summary>
        /// 具体的报表对象
        /// </summary>
        private GridppReport m_currentReport;

        /// <summary>
        /// 对于新的报表模式拆分报表时填写的当前报表对应的实际页码
        /// </summary>
        public int PageIndex;

        /// <summary>
        /// 表示用下一段代码获取報表
        /// </summary>
        /// <returns></returns>
        public GridppReport CurrentReport
        {
            get
            {
                // Reading CurrentReport has a side effect: InitReport runs on every read. On an
                // already initialised leaf it only reapplies font size and page settings. On a
                // branch it clears and rebuilds all embedded sub-reports each time.
                InitReport();
                return m_currentReport;
            }
        }

        /// <summary>
        /// 获取或设置显示页码
        /// </summary>
        public bool ShowPage;

        /// <summary>
        /// 是否为自动生成报表
        /// </summary>
        public bool IsAutoReport;
        /// <summary>
        /// 模块是否丢失
        /// </summary>
        public bool IsMissModule;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsCheck;
        /// <summary>
        /// 用户控制报表页码是否否显示
        /// </summary>
        public bool UserCheck;
        /// <summary>
        /// 对于外部调用者提供获取GridReport对象属性
        /// </summary>
        public GridppReport GridReport
        {
            // Unlike CurrentReport, this returns the engine object as it stands, without calling
            // InitReport. It may therefore still be empty or hold an older build.
            get { return m_currentReport; }
        }

        /// <summary>
        /// 打印空表
        /// </summary>
        private bool m_isPrintEmpty;

        /// <summary>
        /// 内容是空标记
        /// </summary>
        private bool m_isEmpty;
        /// <summary>
        /// 左页眉
        /// </summary>
        public string LeftPageHeader;
        /// <summary>
        /// 中页眉
        /// </summary>
        public string MiddlePageHeader;
        /// <summary>
        /// 右页眉
        /// </summary>
        public string RightPageHeader;
        /// <summary>
        /// 左副眉
        /// </summary>
        public string LeftSubTitle;
        /// <summary>
        /// 中副眉
        /// </summary>
        public string MiddleSubTitle;
        /// <summary>
        /// 右副眉
        /// </summary>
        public string RightSubTitle;
        /// <summary>
        /// 左页脚
        /// </summary>
        public string LeftPageFooter;
        /// <summary>
        /// 中页脚
        /// </summary>
        public string MiddlePageFooter;
        /// <summary>
        /// 右页脚
        /// </summary>
        public string RightPageFooter;
        /// <summary>
        /// 页眉格式
        /// </summary>
        public string HeaderFont;
        /// <summary>
        /// 标题格式
        /// </summary>
        public string TitleFont;
        /// <summary>
        /// 副眉格式
        /// </summary>
        public string SubTitleFont;
        /// <summary>
        /// 页脚格式
        /// </summary>
        public string FooterFont;
        /// <summary>
        /// 是否隐藏
        /// </summary>
        public bool isHide;
        /// <summary>
        /// 横向
        /// </summary>
        public bool IsLandscape;
        /// <summary>
        /// 左边距
        /// </summary>
        public double MarginLeft;
        /// <summary>
        /// 右边距
        /// </summary>
        public double MarginRight;
        /// <summary>
        /// 上边距
        /// </summary>
        public double MarginTop;
        /// <summary>
        /// 下边距
        /// </summary>
        public double MarginBottom;

        /// <summary>
        /// 报表编码
        /// </summary>
        private string m_code;

        /// <summary>
        /// 是否正在导出
        /// </summary>
        public bool IsExporting;

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark;

        /// <summary>
        /// 报表内容字号
        /// </summary>
        private float m_contentFontSize;

        /// <summary>
        /// 报表来源是否为压缩文件
        /// </summary>
        private bool IsZip;

        /// <summary>
        /// 报表来源路径
        /// </summary>
        private string FileSourcePath;

        /// <summary>
        /// 报表标题区
        /// </summary>
        private IGRReportHeader m_reportHeader;

        /// <summary>
        /// 报表副标题区
        /// </summary>
        private IGRReportHeader m_reportSubTitle;

        /// <summary>
        /// 导出用报表副标题区
        /// </summary>
        private IGRReportHeader m_reportSubTitle4Export;

        /// <summary>
        /// 报表列嵌套层数
        /// </summary>
        private int m_columnLevels;

        /// <summary>
        /// 末级列标题最大高度
        /// </summary>
        private double m_lastRowHeight;

        /// <summary>
        /// 默认字体名称
        /// </summary>
        private string m_fontName;

        /// <summary>
        /// 默认字号
        /// </summary>
        private float m_fontSize;

        /// <summary>
        /// 列宽度字典
        /// </summary>
        private DictionaryExtend<string, double> m_columnWidthDic;

        /// <summary>
        /// 报表对象名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 对于未定义Sheet名称的报表取报表标题(与标题名称一致)，不包括（，）,标准格式???附录线,其他费用表:附费用表
        /// </summary>
        public string SheetName
        {
            get
            {
                // Builds a worksheet-safe name from Name. A null Name becomes an empty string.
                string strSheetName = Name ?? "";
                // The characters Excel rejects in sheet names are removed, and square brackets are
                // swapped for full-width brackets; the two arrays are matched by index.
                string[] invalidString = new string[] { ":", "/", "?", "\\", "*", "[", "]" };
                string[] replaceString = new string[] { "", "", "", "", "", "【", "】" };
                for (int i = 0; i < invalidString.Length; i++)
                {
                    // For example, "A/B[1]" becomes "AB【1】".
                    strSheetName = strSheetName.Replace(invalidString[i], replaceString[i]);
                }
                // Excel sheet names are limited to 31 characters, so longer names are cut rather
                // than rejected.
                if (strSheetName.Length > 31) strSheetName = strSheetName.Substring(0, 31);
                return strSheetName;
            }
        }
        /// <summary>
        /// 附加报表参数
        /// </summary>
        public Dictionary<string, object> ReportParameter;


        /// <summary>
        /// 获取或设置报表是否用于打印输出
        /// </summary>
        public bool IsPrint
        {
            get
            {
                // A node prints only when it is checked. A checked node prints even without
                // content when empty printing was requested; otherwise it prints only when
                // m_isEmpty is false.
                if (IsCheck)
                {
                    if (m_isPrintEmpty)
                    {
                        return true;
                    }
                    else
                    {
                        // Both flags are set by InitEmptyReport. Until it runs they are false, so
                        // every checked node counts as printable.
                        return !m_isEmpty;
                    }
                }
                return false;
            }
        }


        /// <summary>
        /// 报表数据的数据库对象
        /// </summary>
        public ProjectReportBaseEntity ReportDataSource { get; set; }

        /// <summary>
        /// 保存报表的文件名
        /// </summary>
        public string ReportFileName
        {
            get
            {
                // The whole code string is used, not PureCode. LoadReportFromZip,
                // LoadReportFromPath and SaveReportToZip all look the template up under this name.
                return this.m_code + ".grf";
            }
        }

        /// <summary>
        /// 保存报表的编码
        /// </summary>
        public string Code
        {
            get
            {
                return this.m_code;
            }
            set
            {
                // Only the literal codes "ProjectBatch" and "Project" are accepted through the
                // setter. Any other value is silently ignored and m_code keeps its old value.
                // SetCode, LoadXmlStorage and ChangeReportTemplate write m_code directly instead.
                switch (value)
                {
                    //只用在XMl序列化文件所用，编码可以带不需要地方符号|1，但动态报表类型不能直接修改编码，必须使用SetCode(string value) 方法
                    case "ProjectBatch":
                    case "Project":
                        m_code = value;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 供动态报表类型报表编码设置编码用
        /// </summary>
        /// <param name="value"></param>
        public void SetCode(string value)
        {
            // Writes any value, null included, without the filtering the Code setter applies.
            m_code = value;
        }

        /// <summary>
        /// 纯粹单位编码，不带特定符号 |0
        /// </summary>
        public string PureCode
        {
            get
            {
                // A blank code short-circuits to an empty string before Split is reached.
                if (Code.IsBlank()) { return ""; }
                // Returns the part before the first '|'. For example, "BillFetchFeeOfBuild|1"
                // gives "BillFetchFeeOfBuild", and a code without '|' comes back whole.
                string[] codes = Code.Split('|');
                return codes[0];
            }
        }

        /// <summary>
        /// 是否初始化（绑定成功报表字段）
        /// </summary>
        public bool m_runCombo;
        /// <summary>
        /// 是否打印规费表里的基金（含有公共变量取值）
        /// </summary>
        public bool IsPrintFund { get; set; } = false;
        /// <summary>
        /// 是否输出 规费表费用代号
        /// </summary>
        public bool IsUsedCollectFeePrintCode { get; set; }
        /// <summary>
        /// 是否输出 其他费用表费用代号
        /// </summary>
        public bool IsUsedOtherFeePrintCode { get; set; }
        /// <summary>
        /// 其他费用表空白行处理
        /// </summary>
        public bool IsOtherFeeOutputNoValue { get; set; }
        /// <summary>
        /// 报表模式,默认报表模式 HB,单位工程(工程汇总表) UNIT,单项工程 ITEM
        /// </summary>
        public string ReportMode { get; set; } = "HB";

        /// <summary>
        /// 对于统计报表外部可见的数据
        /// </summary>
        public CollectBaseData StatisticBaseData { get; set; } = null;
        /// <summary>
        /// 标识是否统计分析报表
        /// </summary>
        public bool IsStatistic { get; set; } = false;
        /// <summary>
        /// （引用的）标识是否批量工程报表
        /// </summary>
        public bool IsPrintBatch { get; set; } = false;
        /// <summary>
        /// 标识是否批量工程报表的根报表
        /// </summary>
        public bool IsPrintBatchRoot { get; set; } = false;
        /// <summary>
        /// 标识是否是Excel格式导出
        /// </summary>
        public bool IsExportMode { get; set; } = false;
        /// <summary>
        /// 标识是否只打印非首页报表
        /// </summary>
        public bool OnlyNotPageFooter { get; set; } = false;
        /// <summary>
        /// 标识是否是只打印报价单
        /// </summary>
        public bool IsJustPrintBill { get; set; } = false;
        /// <summary>
        /// 标识是否不打印分部分项工程量清单部分
        /// </summary>
        public bool IsNotPrintItemBill { get; set; } = false;
        /// <summary>
        /// 标识规范按照项目|专业拆分
        /// </summary>
        public bool SplitStandard { get; set; } = false;

        /// <summary>
        /// 执行导出时触发后，处理报表界面显示与导出数据互相冲突的问题
        /// </summary>
        /// <param name="pOptionObject"></param>
        private void m_currentReport_ExportEnd(IGRExportOption pOptionObject)
        {
            // Only XLS exports trigger the switch back; other export types leave the report as it
            // is. This pairs with m_currentReport_ExportBegin, which applied SetExportMode for the
            // same export type.
            if (pOptionObject.ExportType == GRExportType.gretXLS)
            {
                ResetExportMode();
            }
        }
        /// <summary>
        /// 重置导出模式
        /// </summary>
        public void ResetExportMode()
        {
            this.IsExporting = false;
            if (IsLeaf)
            {
                if (IsAutoReport)
                {
                    ResetHeaderAndFooter();
                    if (m_currentReport != null && m_currentReport.DetailGrid != null
                    && m_currentReport.DetailGrid.ColumnTitle != null)
                    {
                        // Column titles repeat on every printed page again, as
                        // GenerateReportHeader originally set them.
                        m_currentReport.DetailGrid.ColumnTitle.RepeatStyle = GRRepeatStyle.grrsOnPage;
                    }
                }
            }
            else
            {
                // On a branch, the reset recurses only into checked children. Unchecked children
                // and the branch's own report are left untouched, which matches the set that
                // SetExportMode changed.
                foreach (ReportData report in Children)
                {
                    if (report.IsCheck)
                    {
                        report.ResetExportMode();
                    }
                }
            }
        }
        /// <summary>
        /// 执行导出时触发后，处理报表界面显示与导出数据互相冲突的问题
        /// </summary>
        /// <param name="pOptionObject"></param>
        private void m_currentReport_ExportBegin(IGRExportOption pOptionObject)
        {
            // Export mode has to be in place while the engine writes the workbook. For XLS the
            // page-level header and footer are hidden, and the export-only subtitle section is
            // shown instead.
            if (pOptionObject.ExportType == GRExportType.gretXLS)
            {
                SetExportMode();
            }
        }
        /// <summary>
        /// 设置导出报表模式
        /// </summary>
        public void SetExportMode()
        {
            // IsExporting is raised before any child is processed. InsertPageHeaderFooter checks
            // this flag and returns at once while it is true, so header and footer sections are
            // not rebuilt in the middle of an export.
            this.IsExporting = true;
            if (IsLeaf)
            {
                if (IsAutoReport)
                {
                    AjustHeaderAndFooterToExport();
                    if (m_currentReport != null && m_currentReport.DetailGrid != null
                    && m_currentReport.DetailGrid.ColumnTitle != null)
                    {
                        // The column title row is emitted once instead of at each page break.
                        m_currentReport.DetailGrid.ColumnTitle.RepeatStyle = GRRepeatStyle.grrsNone;
                    }
                }
            }
            else
            {
                foreach (ReportData report in Children)
                {
                    if (report.IsCheck)
                    {
                        report.SetExportMode();
                    }
                }
            }
        }


        /// <summary>
        /// 设定 指定的展示报表表头值
        /// </summary>
        /// <param name="header"></param>
        public void SetReportHeader(HeaderDataEntity header)
        {
            // Stores the header tree on the first dynamic-report entry whose ReportCode equals the
            // data source's code. Later entries with the same code are not touched, and nothing is
            // stored when no entry matches. ReportDataSource must be non-null, or reading its Code
            // throws.
            foreach (DynamicReportEntity dynRe in this.ReportManager.DynamicReport.DynamicReportList)
            {
                if (dynRe.ReportCode == this.ReportDataSource.Code)
                {
                    dynRe.VirtualHeaderData = header;
                    break;
                }
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="reportManager">报表管理器</param>
        public ReportData(ReportDataManager reportManager)
        {
            // Each node owns its own GridppReport from construction. The three handlers are
            // attached here once: FetchRecord drives data filling, and ExportBegin and ExportEnd
            // toggle export mode for this node's report only.
            ReportManager = reportManager;
            FileSourcePath = "";
            // These defaults are what FillDataToReport and AddReportHeader apply to grid text, and
            // what SetReportFont falls back to when a font string yields no Font.
            m_fontName = "宋体";
            m_fontSize = 9;
            m_currentReport = new GridppReport();
            m_currentReport.FetchRecord += ReportFetchRecord;
            m_currentReport.ExportBegin += m_currentReport_ExportBegin;
            m_currentReport.ExportEnd += m_currentReport_ExportEnd;
        }

        /// <summary>
        /// 关闭报表及其全部子报表，释放报表对象的内容
        /// </summary>
        public bool Close()
        {
            // Children are closed before the parent's report is cleared. Resetting m_isInit makes
            // the next InitReport on a leaf reload its template or rebuild its grid. The method
            // returns true in every case.
            foreach (ReportData report in Children)
            {
                report.Close();
            }
            m_currentReport.Clear();
            m_isInit = false;
            return true;
        }

        /// <summary>
        /// 用于初始化ReportData对象
        /// </summary>
        public void InitReport()
        {
            // A leaf initialises only once. m_isInit guards that work and is set before
            // RefreshReport, because SetPageHeaderOrFooterVisible below reads CurrentReport, which
            // calls InitReport again; with the flag already true, that nested call skips this
            // block instead of recursing.
            if (IsLeaf)
            {
                if (!m_isInit)
                {
                    m_isInit = true;
                    RefreshReport();

                    if (ReportDataSource != null)
                    {
                        // AdjustReport lets the data-source entity change the freshly built or
                        // loaded report before the blank page sections are inserted.
                        ReportDataSource.AdjustReport(m_currentReport);
                    }
                    // Any page header and footer from the template are replaced by blank 0.5 cm
                    // sections, and their controls are then hidden. RefreshSubReport later
                    // replaces them with filled sections for leaves that show page numbers.
                    InsertBlankPageHeaderFooter(this, Base.BaseData.DefineEnum.ReportPosition.HEADER, IsLandscape);
                    InsertBlankPageHeaderFooter(this, Base.BaseData.DefineEnum.ReportPosition.FOOTER, IsLandscape);
                    SetPageHeaderOrFooterVisible(false);
                }
                // For codes containing WeaveDepictReport, the content font size is re-read on
                // every call. ReportFetchRecord passes it to GetOneRowStrCount to decide how many
                // characters fit on one line.
                if (this.Code != null && this.Code.IndexOf("WeaveDepictReport") >= 0)
                {
                    m_contentFontSize = GetReportFontSize();
                }
                if (IsAutoReport) PageSetting(IsLandscape, m_currentReport, MarginLeft, MarginRight, MarginTop, MarginBottom);
                return;
            }
            // A branch is rebuilt on every call: its report is cleared and each printable
            // descendant leaf is embedded again as a sub-report.
            m_isInit = true;
            m_currentReport.Clear();
            RefreshSubReport();

        }

        /// <summary>
        /// 设置报表初始化标识
        /// </summary>
        /// <param name="flag"></param>
        public void SetInitFlag(bool flag)
        {
            m_isInit = flag;
        }

        /// <summary>
        /// 用指定报表替换当前报表模板
        /// </summary>
        /// <param name="reportCode">指定报表模块编码</param>
        public void ChangeReportTemplate(string reportCode)
        {
            // A null or empty code is ignored. Otherwise the new code is written directly,
            // bypassing the Code setter's filter, and the template is loaded from whatever source
            // is currently configured.
            if (reportCode == null || reportCode.Length == 0) return;
            m_code = reportCode;
            LoadReportFromZip();

            // SkipQuery keeps the engine from querying a data source on its own, so records arrive
            // only through FetchRecord.
            if (m_currentReport.DetailGrid != null)
            {
                m_currentReport.DetailGrid.Recordset.SkipQuery = true;
            }
            else
            {
                // When the template has no detail grid, one is inserted just to set the flag on
                // its recordset, and then deleted again.
                var detailGrid = m_currentReport.InsertDetailGrid();
                detailGrid.Recordset.SkipQuery = true;
                m_currentReport.DeleteDetailGrid();
            }
        }
        /// <summary>
        /// 初始化进度提示信息
        /// </summary>
        public void InitProgress()
        {
            if (IsLeaf)
            {
                // A lone leaf counts two steps. UpdateProgress labels the first half of all steps
                // as page counting and the second half as loading.
                TotalReportCount = 2;
                CurrentReportCount = 1;
            }
            else
            {
                List<ReportData> reportList = GetEnumerator();
                // The total is twice the number of nodes GetEnumerator returns. For example, an
                // enumeration of 5 nodes gives 10 steps.
                TotalReportCount = reportList.Count * 2;
                CurrentReportCount = 1;
                // An empty enumeration falls back to 2, so the divisions in UpdateProgress never
                // divide by zero.
                if (TotalReportCount == 0)
                {
                    TotalReportCount = 2;
                }
            }
        }

        /// <summary>
        /// 更新报表数据
        /// </summary>
        /// <param name="data"></param>
        public void UpdateReportData(ReportData data)
        {
            // Copies only the user-editable layout settings from another node. Code, name, data
            // source, children and the engine report are kept. m_isInit is not reset, so a caller
            // that needs the template or header rebuilt must also call SetInitFlag(false) or
            // Close.
            this.IsAutoReport = data.IsAutoReport;
            this.IsCheck = data.IsCheck;
            this.LeftPageHeader = data.LeftPageHeader;
            this.MiddlePageHeader = data.MiddlePageHeader;
            this.RightPageHeader = data.RightPageHeader;
            this.LeftSubTitle = data.LeftSubTitle;
            this.MiddleSubTitle = data.MiddleSubTitle;
            this.RightSubTitle = data.RightSubTitle;
            this.LeftPageFooter = data.LeftPageFooter;
            this.MiddlePageFooter = data.MiddlePageFooter;
            this.RightPageFooter = data.RightPageFooter;
            this.HeaderFont = data.HeaderFont;
            this.TitleFont = data.TitleFont;
            this.SubTitleFont = data.SubTitleFont;
            this.FooterFont = data.FooterFont;
            this.IsLandscape = data.IsLandscape;
            this.MarginLeft = data.MarginLeft;
            this.MarginRight = data.MarginRight;
            this.MarginTop = data.MarginTop;
            this.MarginBottom = data.MarginBottom;
            this.ShowPage = data.ShowPage;
        }

        /// <summary>
        /// 调用方单独修改报表信息时调用
        /// </summary>
        public void RefreshReport()
        {
            // Adding the public parameters only creates names that are missing. They are added
            // again after the template load below, so they exist whatever parameters the template
            // itself defines.
            AddReportPublicParameter(m_currentReport);
            if (!IsAutoReport)
            {
                LoadReportFromZip();
                // Both the report and its detail recordset skip their own queries; data for
                // templates arrives through ReportFetchRecord.
                m_currentReport.SkipQuery = true;
                if (m_currentReport.DetailGrid != null)
                {
                    m_currentReport.DetailGrid.Recordset.SkipQuery = true;
                }
                else
                {
                    var detailGrid = m_currentReport.InsertDetailGrid();
                    detailGrid.Recordset.SkipQuery = true;
                    m_currentReport.DeleteDetailGrid();
                }
                AddReportPublicParameter(m_currentReport);
                SetPageSize(m_currentReport);
                // TechnicalEconomy templates get fixed 2.5 cm margins on every side instead of the
                // node's own margins. ReportFetchRecord applies the same values again when it
                // fills these templates.
                if (!ReportFileName.Contains("TechnicalEconomy"))
                {
                    PageSetting(IsLandscape, m_currentReport, MarginLeft, MarginRight, MarginTop, MarginBottom);
                }
                else
                {
                    PageSetting(IsLandscape, m_currentReport, 2.5, 2.5, 2.5, 2.5);
                }
                // The title takes the sanitised SheetName rather than the raw Name.
                m_currentReport.Title = SheetName;
            }
            else
            {
                GenerateReportHeader();
                SetPageSize(m_currentReport);
                m_currentReport.Title = SheetName;
            }
        }
        /// <summary>
        /// 调用方在报表装载后修改报表参数
        /// </summary>
        /// <param name="iBeginPageNum">全部报表的起始页码</param>
        public void SetParamater(int iBeginPageNum)
        {
            // Public parameters are filled from ReportManager.Project, then the project-set name
            // is written. The call recurses, so every node in the subtree receives the same
            // starting page number.
            SetReportPublicParameter(m_currentReport, ReportManager.Project, iBeginPageNum);

            // The name is written only when the report defines a 工程集名称 parameter. Reports without
            // it are left as they are.
            if (m_currentReport.Parameters.IndexByName("工程集名称") >= 0)
            {
                m_currentReport.ParameterByName("工程集名称").AsString = ProjectListName;
            }
            for (int i = 0; i < Children.Count; i++)
            {
                Children[i].SetParamater(iBeginPageNum);
            }
        }

        /// <summary>
        /// 报表出图前更新页眉页脚信息
        /// </summary>
        public void EditFooter()
        {
            //若隐藏页眉页脚则 直接返回,否则会导致导出报表序号、评标报表序号紊乱
            if (DisappearPageFooter)
            {
                return;
            }

            // Walks two levels of sub-reports. Each report header of this node holds a sub-report
            // as its first control, which is how RefreshSubReport builds them. Inside each of
            // those, every sub-report control that has a page header and a PageID parameter gets
            // its page counting reset.
            for (int i = 1; i <= m_currentReport.ReportHeaderCount; i++)
            {
                IGRReportHeader reportPublic = m_currentReport[i];
                GridppReport subReport = reportPublic.Controls[(object)1].AsSubReport.Report;
                for (int j = 1; j <= subReport.ReportHeaderCount; j++)
                {
                    IGRReportHeader reportGropup = subReport[j];
                    for (int k = 1; k <= reportGropup.Controls.Count; k++)
                    {
                        if (reportGropup.Controls[k].ControlType == GRControlType.grctSubReport)
                        {
                            if (reportGropup.Controls[k].AsSubReport.Report.PageHeader != null
                                && reportGropup.Controls[k].AsSubReport.Report.Parameters.IndexByName("PageID") >= 0)
                            {
                                // PageID starts at 1 here, and the page-header script adds 1 each
                                // time the header is formatted. RefreshSubReport's batch path
                                // starts the same counter at 0 instead.
                                reportGropup.Controls[k].AsSubReport.Report.ParameterByName("PageID").AsInteger = 1;
                                reportGropup.Controls[k].AsSubReport.Report.PageHeader.FormatScript =
                                    "Report.ParameterByName(\"PageID\").AsInteger=Report.ParameterByName(\"PageID\").AsInteger+1";
                                // Total-page expressions in that sub-report's memo boxes are
                                // switched to read the AllPageCount parameter.
                                replacePageCountParameter(reportGropup.Controls[k].AsSubReport.Report);
                            }
                        }
                    }
                }
            }

            return;
        }

        /// <summary>
        /// 每次切换 指定单位工程模型时调用
        /// </summary>
        /// <param name="isPrintEmpty"></param>
        public void InitEmptyReport(bool isPrintEmpty)
        {
            // Sets m_isPrintEmpty on every node of the subtree, and m_isEmpty on leaves. Template
            // leaves are never treated as empty, while auto leaves ask their data source whether
            // the current project has content. Together these two flags drive IsPrint.
            m_isPrintEmpty = isPrintEmpty;
            if (IsLeaf)
            {
                if (IsAutoReport)
                {
                    // The data source receives the current print options before IsEmpty is asked,
                    // so emptiness is judged under the same options used for output.
                    InitReportPara();
                    if (null != ReportDataSource)
                    {
                        // With no data source, m_isEmpty keeps whatever value it had before.
                        m_isEmpty = ReportDataSource.IsEmpty(ReportManager.Project);
                    }
                }
                else
                {
                    m_isEmpty = false;
                }
            }

            foreach (ReportData report in Children)
            {
                // Branches recurse without changing m_isEmpty themselves; only leaves decide
                // emptiness.
                report.InitEmptyReport(isPrintEmpty);
            }
        }

        /// <summary>
        /// 副本模式,返回复制的ReportData对象
        /// </summary>
        /// <returns></returns>
        public ReportData CopyReportData()
        {
            // Copies by a round trip through XML: this node and its subtree are saved into a fresh
            // node and loaded into a new ReportData that shares the same manager. The copy gets
            // its own GridppReport from the constructor.
            ReportData newReport = new ReportData(ReportManager);
            XmlNodeExtend node = new XmlNodeExtend();
            // Saving also writes template definitions into the manager's zip as a side effect of
            // SaveXmlStorage.
            SaveXmlStorage(node);
            // node was just constructed, so the branch that returns the copy is the one taken.
            if (node != null)
            {
                newReport.LoadXmlStorage(node);
                return newReport;
            }
            return null;
        }
        /// <summary>
        /// 用于取得数据
        /// </summary>
        private void ReportFetchRecord()
        {
            // The engine calls this when it needs records. m_runCombo suppresses both the filling
            // and the progress update; GenerateReportHeader honours the same flag.
            if (m_runCombo)
                return;

            // Progress advances once per fetch, using the shared static counters set by
            // InitProgress.
            UpdateProgress();

            // Template reports are dispatched on substrings of the file name, and the first branch
            // whose substring matches wins. For example, MainProjectAmountAuditReportA also
            // contains MainProjectAmountAuditReport and is handled by that branch.
            if (!IsAutoReport)
            {
                if (ReportFileName.Contains("TechnicalEconomy"))  //一定要ReportManager.CommonParameter 在前,先指定当前单位工程,再执行
                {
                    ReportManager.CommonParameter.FillEcnomic(m_currentReport);
                    PageSetting(IsLandscape, m_currentReport, 2.5, 2.5, 2.5, 2.5);
                    // After filling, header and footer controls are shown unless
                    // DisappearPageFooter is set; InitReport had hidden them.
                    SetPageHeaderOrFooterVisible(!DisappearPageFooter);
                }
                else if (ReportFileName.Contains("ProjectCostAuditReport"))
                {
                    ReportManager.CommonParameter.FillProjectCostAudit(m_currentReport);
                    SetPageHeaderOrFooterVisible(!DisappearPageFooter);
                }
                else if (ReportFileName.Contains("MainProjectAmountAuditReport"))
                {
                    ReportManager.CommonParameter.FillMainProjectAmountAudit(m_currentReport);
                    // pType stays empty unless the name carries an A or B suffix. For example,
                    // MainProjectAmountAuditReportB yields "B". The B check runs last.
                    var pType = "";
                    if (ReportFileName.Contains("MainProjectAmountAuditReportA")) pType = "A";
                    if (ReportFileName.Contains("MainProjectAmountAuditReportB")) pType = "B";
                    DataTable dt = ReportManager.CommonParameter.GetMainProjectContentItemList(pType);
                    FillDataToReport(dt);
                    SetPageHeaderOrFooterVisible(!DisappearPageFooter);
                }
                else if (ReportFileName.Contains("ProjectCompletionSettlemenReport"))
                {
                    //竣工结算价表
                    ReportManager.CommonParameter.FillProjectCompletionSettlemen(m_currentReport);
                    // The settlement rows are filled the same way, matched to template fields by
                    // column name.
                    DataTable dt = ReportManager.CommonParameter.GetSettlementDatumItemList();
                    FillDataToReport(dt);
                    SetPageHeaderOrFooterVisible(!DisappearPageFooter);
                }
                else
                {
                    // Every remaining template gets the common parameters initialised first.
                    // Templates that match none of the special cases below receive only these
                    // parameters.
                    ReportManager.CommonParameter.InitParameters(m_currentReport);
                    if (ReportFileName.Contains("WeaveDepictReport"))
                    {
                        //工料机表
                        DataTable dt = new DataTable();
                        // The font size read in InitReport sets the characters per line. For
                        // example, 9 pt or less gives 148, and 12 pt gives 111.
                        float iWidth = m_contentFontSize;
                        bool bty = false;
                        // bty is true only when the parent's code starts with ipdpandectreport,
                        // compared in lower case. Parent must have a non-null Code here, or
                        // ToLower throws.
                        if (Parent != null && Parent.Code.ToLower().StartsWith("ipdpandectreport"))
                        {
                            bty = true;
                        }
                        // Projects of type MAIN use the Imp-main variant, which takes no bty flag.
                        switch (ReportManager.Project.BaseInfo.ProjectPropertyInfo.ProjectType)
                        {
                            case DefineEnum.ProjectType.MAIN: dt = ReportManager.CommonParameter.GetWeaveDepict4ImpMain(GetOneRowStrCount(iWidth)); break;
                            default: dt = ReportManager.CommonParameter.GetWeaveDepict(GetOneRowStrCount(iWidth), bty); break;
                        }
                        // The rows are appended to the template's own detail recordset.
                        FillDataToReport(dt);
                    }
                    else if (ReportFileName.Contains("EstimateCoverReport"))
                    {
                        Image imgLogo = null;
                        // A non-empty logo string is converted to an image. That image is written
                        // to a fixed file under the template folder, loaded into picture boxes,
                        // and the file is then deleted.
                        if (ReportManager.CommonParameter.Logo != string.Empty)
                        {
                            imgLogo = ReportManager.CommonParameter.Logo.ToImage();
                        }
                        if (imgLogo != null)
                        {
                            // The same path is reused on every fetch, and the file is removed
                            // again below.
                            string logoPath = SystemPath.BillReportTemplatePath + @"\logo";
                            imgLogo.Save(logoPath);
                            for (int i = 1; i <= m_currentReport.ReportHeaderCount; i++)
                            {
                                // Each report header receives at most one picture, because the
                                // loop breaks after the first picture box it finds.
                                foreach (IGRControl control in m_currentReport[i].Controls)
                                {
                                    if (control.ControlType == GRControlType.grctPictureBox)
                                    {
                                        // Clearing DataField detaches the picture box from any
                                        // record field, so the image loaded from the file is what
                                        // remains.
                                        control.AsPictureBox.DataField = "";
                                        control.AsPictureBox.LoadFromFile(logoPath);
                                        break; //已经找到该头部增加的一个panel下的content下唯一的一个图片控件并赋值
                                    }
                                }
                            }

                            if (File.Exists(logoPath))
                            {
                                // The attributes are reset to Normal first, because File.Delete
                                // throws on a read-only file.
                                File.SetAttributes(logoPath, FileAttributes.Normal);
                                File.Delete(logoPath);
                            }
                        }
                    }
                    else if (ReportFileName.Contains("IpdFillTableReport"))
                    {
                        //局部调整处理
                        SetPageHeaderOrFooterVisible(!DisappearPageFooter);
                    }
                }
            }
            else
            {
                RefreshDataSource();
                SetPageHeaderOrFooterVisible(!DisappearPageFooter);
            }
        }

        /// <summary>
        /// 更新报表生成进度
        /// </summary>
        private void UpdateProgress()
        {
            // The first half of the steps shows the page-counting text and the second half the
            // loading text. With TotalReportCount 10, steps 1 to 4 show counting and steps 5 to 9
            // show loading, at 10% up to 90%.
            if (CurrentReportCount * 2 < TotalReportCount)
            {
                ProgressBarExtend.UpdateStatus(100, CurrentReportCount * 100 / TotalReportCount, "正在计算‘" + Name + "’报表页码", true);
            }
            else
            {
                ProgressBarExtend.UpdateStatus(100, CurrentReportCount * 100 / TotalReportCount, "正在加载‘" + Name + "’报表", true);
            }
            // Once the counter reaches the total it wraps back to 1, ready for the next pass.
            CurrentReportCount++;
            if (CurrentReportCount >= TotalReportCount)
            {
                CurrentReportCount = 1;
            }
        }

        /// <summary>
        /// 初始化根级报表
        /// </summary>
        private void RefreshSubReport()
        {
            // Builds a branch's composed report: one report header per printable leaf, each
            // holding that leaf as a sub-report on pages of its own. Page numbering across leaves
            // is carried by report parameters and by a format script generated here for each
            // header.
            bool bFirst = true;
            bool isMissPage = false;
            string script = "";
            List<ReportData> reportList = null;
            if (OnlyNotPageFooter)
            {
                // With OnlyNotPageFooter set, only nodes whose ShowPage is false are considered.
                reportList = GetEnumerator().FindAll(p => p.ShowPage == false);
            }
            else
            {
                reportList = GetEnumerator();
            }
            // A batch root skips these parameters. Any other branch gets page-tracking parameters,
            // which are added only when missing and then reset to 0 on every rebuild, before any
            // header script runs.
            if (!IsPrintBatchRoot)
            {
                AddReportParameter(m_currentReport, "hasPageCount", GRParameterDataType.grptBoolean);
                AddReportParameter(m_currentReport, "NoPageBegin", GRParameterDataType.grptInteger);
                AddReportParameter(m_currentReport, "PageCount", GRParameterDataType.grptInteger);
                AddReportParameter(m_currentReport, "MissingPage", GRParameterDataType.grptInteger);
                AddReportParameter(m_currentReport, "StartPageNum", GRParameterDataType.grptInteger);
                //公共参数
                AddReportPublicParameter(m_currentReport);
                // ProjectPageNo and AllPageCount are read by the header scripts and by the
                // total-page expressions that replacePageCountParameter writes.
                AddReportParameter(m_currentReport, "ProjectPageNo", GRParameterDataType.grptInteger);
                AddReportParameter(m_currentReport, "AllPageCount", GRParameterDataType.grptInteger);
                m_currentReport.ParameterByName("hasPageCount").AsBoolean = false;
                m_currentReport.ParameterByName("MissingPage").AsInteger = 0;
                m_currentReport.ParameterByName("StartPageNum").AsInteger = 0;
                m_currentReport.ParameterByName("PageCount").AsInteger = 0;
                m_currentReport.ParameterByName("NoPageBegin").AsInteger = 0;
                m_currentReport.ParameterByName("ProjectPageNo").AsInteger = 0;
                m_currentReport.ParameterByName("AllPageCount").AsInteger = 0;
            }

            // The title is cleared here and then takes the sheet name of the first leaf embedded
            // below.
            m_currentReport.Title = "";
            SetPageSize(m_currentReport);
            // The branch's own page settings use its margins and orientation; embedded leaves keep
            // theirs from their own InitReport.
            PageSetting(IsLandscape, m_currentReport, MarginLeft, MarginRight, MarginTop, MarginBottom);
            ProjectEntity project = null;
            foreach (var report in reportList)
            {
                // Only leaves that are printable and not hidden are embedded. Branch nodes in the
                // list contribute nothing directly.
                if (report.IsLeaf && report.IsPrint && (!report.isHide))
                {
                    // Options are copied from this branch to each leaf before InitReport, so the
                    // leaf's data source gets the same print settings. Assigning
                    // DisappearPageFooter also pushes it to the leaf's children.
                    report.IsStatistic = IsStatistic;
                    report.ProjectListName = ProjectListName;
                    report.DisappearPageFooter = DisappearPageFooter;
                    report.StatisticBaseData = StatisticBaseData;
                    report.IsPrintFund = IsPrintFund;
                    report.ReportMode = ReportMode;
                    report.IsExportMode = IsExportMode;
                    report.IsJustPrintBill = IsJustPrintBill;
                    report.IsNotPrintItemBill = IsNotPrintItemBill;
                    report.SplitStandard = SplitStandard;
                    report.IsUsedCollectFeePrintCode = IsUsedCollectFeePrintCode;
                    report.IsUsedOtherFeePrintCode = IsUsedOtherFeePrintCode;
                    report.IsOtherFeeOutputNoValue = IsOtherFeeOutputNoValue;
                    report.ReportParameter = ReportParameter;
                    // The leaf is initialised before embedding, so the sub-report receives the
                    // loaded template or the generated grid.
                    report.InitReport();
                    var header = m_currentReport.InsertReportHeader();
                    var control = header.Controls.Add(GRControlType.grctSubReport);
                    report.m_currentReport.Title = report.SheetName;
                    if (m_currentReport.Title == "")
                    {
                        m_currentReport.Title = report.SheetName;
                    }
                    control.AsSubReport.Report = report.m_currentReport;
                    if (bFirst)
                    {
                        // Each embedded leaf starts a new worksheet only when exporting to Excel.
                        control.AsSubReport.ToNewExcelSheet = IsExportMode;
                        bFirst = false;
                    }
                    else
                    {
                        control.AsSubReport.ToNewExcelSheet = IsExportMode;
                    }
                    control.AsSubReport.ParentPageSettings = false;

                    // When exporting, every sub-report restarts its page numbering. Otherwise it
                    // restarts only when the embedded node has children.
                    if (!IsExportMode)
                    {
                        if (report.Children.Count > 0)
                        {
                            control.AsSubReport.ResetPageNumber = true;
                        }
                        else
                        {
                            control.AsSubReport.ResetPageNumber = false;
                        }
                    }
                    else
                    {
                        control.AsSubReport.ResetPageNumber = true;
                    }
                    control.AsSubReport.Dock = GRDockStyle.grdsFill;
                    // Each leaf's header starts and ends on page boundaries and can grow to the
                    // full length of its sub-report.
                    header.NewPage = GRNewPageStyle.grnpsBeforeAfter;
                    header.CanGrow = true;

                    // The script is rebuilt for each leaf and becomes that header's FormatScript,
                    // which the engine runs while formatting the header.
                    script = "";
                    // For a batch root, each embedded node's nested sub-reports get PageID reset
                    // to 0 and their totals switched to AllPageCount, and the header script is
                    // left empty. Reading report.CurrentReport runs InitReport on that node again.
                    if (IsPrintBatchRoot)
                    {
                        GridppReport tempReport = report.CurrentReport;
                        for (int i = 1; i <= tempReport.ReportHeaderCount; i++)
                        {
                            IGRReportHeader reportGropup = tempReport[i];
                            for (int k = 1; k <= reportGropup.Controls.Count; k++)
                            {
                                if (reportGropup.Controls[k].ControlType == GRControlType.grctSubReport)
                                {
                                    if (reportGropup.Controls[k].AsSubReport.Report.PageHeader != null
                                        && reportGropup.Controls[k].AsSubReport.Report.Parameters.IndexByName("PageID") >= 0)
                                    {
                                        reportGropup.Controls[k].AsSubReport.Report.ParameterByName("PageID").AsInteger = 0;
                                        reportGropup.Controls[k].AsSubReport.Report.PageHeader.FormatScript =
                                            "Report.ParameterByName(\"PageID\").AsInteger=Report.ParameterByName(\"PageID\").AsInteger+1";
                                        replacePageCountParameter(reportGropup.Controls[k].AsSubReport.Report);
                                    }
                                }
                            }
                        }
                        script = "";
                    }
                    else if (report.ShowPage && !report.DisappearPageFooter)
                    {
                        //无页眉页脚的非导出的情况下,往首页过程中子报表内允许添加Parameter
                        AddReportParameter(report.m_currentReport, "BeginPage", GRParameterDataType.grptInteger);
                        AddReportParameter(report.m_currentReport, "PageID", GRParameterDataType.grptInteger);
                        AddReportParameter(report.m_currentReport, "IsSet", GRParameterDataType.grptInteger);
                        AddReportParameter(report.m_currentReport, "AllPageCount", GRParameterDataType.grptInteger);
                        // PageID counts pages within this leaf, and IsSet records whether
                        // BeginPage has been captured. Both are read and updated by the
                        // page-header script that InsertPageHeaderFooter writes.
                        report.m_currentReport.ParameterByName("PageID").AsInteger = 0;
                        report.m_currentReport.ParameterByName("IsSet").AsInteger = 0;

                        // Filled page header and footer sections replace the blank ones inserted
                        // in InitReport, using this leaf's own text and orientation.
                        InsertPageHeaderFooter(report, Base.BaseData.DefineEnum.ReportPosition.HEADER, report.IsLandscape);
                        InsertPageHeaderFooter(report, Base.BaseData.DefineEnum.ReportPosition.FOOTER, report.IsLandscape);
                        if (project != null && !project.Equals(report.ReportManager.Project))
                        {

                            script += "if (Report.Parameters.IndexByName(\"StartPageNum\")>=0)" + Environment.NewLine;
                            script += "Report.ParameterByName(\"ProjectPageNo\").AsInteger=Report.SystemVarValue(3);" + Environment.NewLine;
                            script += "Report.ParameterByName(\"MissingPage\").AsInteger=0;" + Environment.NewLine;
                        }
                        if (isMissPage)
                        {
                            // When the leaves before this one had no page numbers,
                            // SystemVarValue(3) minus NoPageBegin is added to MissingPage. For
                            // example, NoPageBegin 5 and SystemVarValue(3) returning 8 add 3.
                            script += "Report.ParameterByName(\"MissingPage\").AsInteger = ";
                            script += "Report.ParameterByName(\"MissingPage\").AsInteger + ";
                            script += "Report.SystemVarValue(3)-Report.ParameterByName(\"NoPageBegin\").AsInteger;" + Environment.NewLine;
                        }
                        // Outside export, StartPageNum is MissingPage plus ProjectPageNo, and the
                        // page-number expression from AnalyseHeaderFooterParameter subtracts it.
                        // Export mode computes StartPageNum differently, because its page
                        // expression adds StartPageNum instead.
                        script += "if (Report.Parameters.IndexByName(\"StartPageNum\")>=0)" + Environment.NewLine;
                        if (!IsExportMode)
                        {
                            script += "Report.ParameterByName(\"StartPageNum\").AsInteger=Report.ParameterByName(\"MissingPage\").AsInteger+Report.ParameterByName(\"ProjectPageNo\").AsInteger" + Environment.NewLine;
                        }
                        else
                        {
                            //导出情况下页码计算存在问题
                            script += "Report.ParameterByName(\"StartPageNum\").AsInteger=Report.SystemVarValue(3)-Report.ParameterByName(\"MissingPage\").AsInteger-Report.ParameterByName(\"ProjectPageNo\").AsInteger" + Environment.NewLine;
                        }
                        // isMissPage is cleared once a numbered leaf has taken the gap into
                        // account.
                        isMissPage = false;
                    }
                    else
                    {
                        // For a leaf without page numbers, NoPageBegin is recorded only at the
                        // first leaf of a run. A run of several unnumbered leaves is therefore
                        // measured from its start.
                        if (!isMissPage)
                        {
                            script += "Report.ParameterByName(\"NoPageBegin\").AsInteger = Report.SystemVarValue(3);" + Environment.NewLine;
                        }
                        isMissPage = true;
                    }
                    header.FormatScript = script;
                }
            }
        }
        /// <summary>
        /// 自动生成报表数据
        /// </summary>
        private void RefreshDataSource()
        {
            // The title and subtitle sections are rebuilt before the data, and the data source
            // receives the current print options.
            InsertReportHeader();
            InsertPageHeaderFooter(this, Base.BaseData.DefineEnum.ReportPosition.SUBTITLE, IsLandscape);
            InitReportPara();

            // Statistic reports build from StatisticBaseData and stop without filling when it is
            // missing. Others build from the project and may add complex group content directly to
            // the report.
            if (IsStatistic && StatisticBaseData != null)
            {
                (ReportDataSource as StatisticReportEntity).BuildReportDataTable(StatisticBaseData);//必须是统计报表且有数据,否则不存在
            }
            else if (IsStatistic && StatisticBaseData == null) { return; }
            else
            {
                ReportDataSource.BuildReportDataTable(ReportManager.Project);
                ReportDataSource.SetComplexGroupContent(m_currentReport, ReportManager.Project);
            }
            // A null table shows a message and leaves the grid without rows. An empty table simply
            // adds no records.
            if (null == ReportDataSource.ReportDataTable)
            {
                PopMessage.PopupMessage(this.Name + "报表没有数据", true);
                return;
            }
            DataTable dt = ReportDataSource.ReportDataTable;
            FillDataToReport(dt);
        }
        /// <summary>
        /// 设定显示外部参数(供报表打印的子级别程序(用于外部调整) 读取参数并调用) 实际使用的时候 尚不完善，后续研究
        /// </summary>
        private void InitReportPara()
        {
            // Does nothing without a data source. Otherwise every print option is pushed on each
            // call, so the entity always reflects this node's current flags.
            if (null == ReportDataSource) return;
            ReportDataSource.SetPrintFund(this.IsPrintFund);
            ReportDataSource.SetReportMode(ReportMode);
            ReportDataSource.SetISOnlyPrintBill(this.IsJustPrintBill);
            ReportDataSource.SetNotPrintItemBill(this.IsNotPrintItemBill);
            ReportDataSource.SetSplitStandard(this.SplitStandard);
            ReportDataSource.SetIsUsedCollectFeePrintCode(this.IsUsedCollectFeePrintCode);
            ReportDataSource.SetIsUsedOtherFeePrintCode(this.IsUsedOtherFeePrintCode);
            ReportDataSource.SetOtherFeeOutputNoValue(this.IsOtherFeeOutputNoValue);
            // The shared ReportParameter dictionary is passed as it is, which may be null.
            ReportDataSource.SetReportParameter(this.ReportParameter);
        }
        /// <summary>
        /// 往指定的记录集填充报表数据
        /// </summary>
        /// <param name="currentSource"></param>
        private void FillDataToReport(DataTable currentSource)
        {
            // Appends one record per table row. A grid field whose name matches a column copies
            // that column. A field with a numeric name gets that number. Any other field name is
            // evaluated as a formula over the row's columns.
            m_currentReport.DetailGrid.Font.Name = m_fontName;
            m_currentReport.DetailGrid.Font.Point = m_fontSize;
            foreach (DataRow row in currentSource.Rows)
            {
                m_currentReport.DetailGrid.Recordset.Append();
                foreach (IGRField field in m_currentReport.DetailGrid.Recordset.Fields)
                {
                    if (currentSource.Columns.Contains(field.Name))
                    {
                        DataColumn dc = currentSource.Columns[field.Name];
                        if (dc.DataType == typeof(string))
                        {
                            // String columns are copied as text unchanged.
                            field.AsString = row[field.Name].ToString();
                        }
                        else
                        {
                            // Blank non-string values become empty text rather than 0, so empty
                            // cells stay empty.
                            if ((row[field.Name].ToString()).IsBlank())
                            {
                                field.AsString = String.Empty;
                            }
                            else
                            {
                                field.AsFloat = (row[field.Name].ToString()).ToDouble();
                            }
                        }
                    }
                    else
                    {
                        if ((field.Name).IsNumeric())
                        {
                            // For example, a field named "100" holds 100 in every row.
                            field.AsFloat = (field.Name).ToDouble();
                        }
                        else
                        {
                            // The formula is split into operands and separators. Numbers and
                            // separators are copied into strFormulaged, column operands add their
                            // row value, and unknown operands count as 0.
                            IList<string> operandList = FormulaUtil.SplitFormula(field.Name);
                            string strFormulaged = string.Empty;
                            bool isCalcStringFormulas = false;
                            IList<Variable> vars = new List<Variable>();
                            foreach (string var in operandList)
                            {
                                if (var.IsNumeric() || FormulaUtil.IsSeparator(var))
                                {
                                    strFormulaged += var;
                                }
                                else
                                {
                                    if (currentSource.Columns.Contains(var))
                                    {
                                        if ((row[var].ToString()).IsNotBlank()
                                            && !row[var].ToString().IsNumeric())
                                        {
                                            // A non-blank, non-numeric column value switches the
                                            // whole field to text mode.
                                            isCalcStringFormulas = true;
                                        }
                                        else
                                        {
                                            Variable v = new Variable();
                                            v.Code = var;
                                            v.Value = (row[var].ToString()).ToDecimal();
                                            vars.Add(v);
                                        }
                                        // The raw value is appended in both cases, so text mode
                                        // can later show it.
                                        strFormulaged += row[var].ToString();
                                    }
                                    else
                                    {
                                        // An operand with no matching column becomes a zero
                                        // variable, so the formula can still be evaluated.
                                        Variable v = new Variable();
                                        v.Code = var;
                                        v.Value = 0;
                                        vars.Add(v);
                                        strFormulaged += "0";
                                    }
                                }
                            }
                            // In text mode the separators are dropped and the pieces joined. For
                            // A+B with A="m" and B="2", strFormulaged is "m+2" and the field shows
                            // "m2".
                            if (isCalcStringFormulas)
                            {
                                string strResult = string.Empty;
                                foreach (string str in FormulaUtil.SplitFormula(strFormulaged))
                                {
                                    if (!FormulaUtil.IsSeparator(str))
                                    {
                                        strResult += str;
                                    }
                                }
                                field.AsString = strResult;
                            }
                            else
                            {
                                // A formula that produced no text at all yields 0. Otherwise the
                                // original field name is evaluated with the collected variables.
                                if (strFormulaged.IsNotBlank())
                                {
                                    field.AsFloat = CalcFormula(field.Name, vars);
                                }
                                else
                                {
                                    field.AsFloat = 0.0;
                                }
                            }
                        }
                    }
                }
                // Post commits the appended record, so every table row gives a record even when no
                // field matched.
                m_currentReport.DetailGrid.Recordset.Post();
            }
        }
        /// <summary>
        /// 计算公式
        /// </summary>
        /// <param name="fieldName">计算的公式字段字符串</param>
        /// <param name="vars">存储基本运算变量的List</param>
        /// <returns>计算结果</returns>
        private double CalcFormula(string fieldName, IList<Variable> vars)
        {
            try
            {
                // Any failure while evaluating is absorbed by the catch below, so one bad formula
                // does not stop the whole fill.
                double result = (double)FormulaUtil.ComputeFormula(fieldName, vars);
                return result;
            }
            catch (Exception)
            {
                //临时以0来填充 转换不合法的报表数据
                return 0;
            }
        }

        /// <summary>
        /// 设置报表页面大小
        /// </summary>
        /// <param name="grReport"></param>
        private void SetPageSize(GridppReport grReport)
        {
            // Design and printer paper size and orientation are set to the same values so that
            // preview and print agree. PageSetting later sets the orientation again, together with
            // explicit paper dimensions.
            grReport.DesignPaperSize = 9;
            grReport.Printer.PaperSize = 9;
            grReport.DesignPaperOrientation = IsLandscape ? GRPaperOrientation.grpoLandscape : GRPaperOrientation.grpoPortrait;
            grReport.Printer.PaperOrientation = IsLandscape ? GRPaperOrientation.grpoLandscape : GRPaperOrientation.grpoPortrait;
        }
        /// <summary>
        /// 从ZIP文件中读取报表
        /// 专用功能！
        /// </summary>
        /// <returns></returns>
        private bool LoadReportFromZip()
        {
            // Chooses the template source. A path given through AddXmlNode is read as a zip file
            // or as a folder, according to IsZip; otherwise the manager's zip is used.
            if (FileSourcePath != "")
            {
                if (IsZip)
                {
                    return LoadReportFromZip(FileSourcePath);
                }
                return LoadReportFromPath(FileSourcePath);
            }
            // AddXmlNode clears the path after loading, so every later reload, from InitReport or
            // ChangeReportTemplate, reads from the manager's zip.
            return LoadReportFromZip(ReportManager.ZipFile);
        }
        /// <summary>
        /// 从ZIP文件中读取报表
        /// </summary>
        /// <param name="zip"></param>
        /// <returns></returns>
        private bool LoadReportFromZip(ZipFileHelper zip)
        {
            // The template is looked up by ReportFileName. A missing entry sets IsMissModule,
            // returns false and leaves the report as it was.
            MemoryStream memoryStream = zip.GetBuffer(ReportFileName);
            if (memoryStream != null)
            {
                // The bytes are copied out of the stream before it is released, and then handed to
                // the engine.
                byte[] buffer = (byte[])memoryStream.ToArray().Clone();
                memoryStream.Dispose();
                memoryStream.Close();
                m_currentReport.LoadFromVariant(buffer);
                // IsMissModule tells callers whether the last zip lookup found the template.
                IsMissModule = false;
                return true;
            }
            IsMissModule = true;
            return false;
        }
        ///<summary>
        ///从指定 路径文件中读取报表
        ///</summary>
        ///<param name="path"></param>
        ///<returns></returns>
        private bool LoadReportFromPath(string path)
        {
            // A folder source expects the .grf file directly under the given path. IsMissModule is
            // not changed on this route.
            string testFile = path + "\\" + ReportFileName;
            return m_currentReport.LoadFromFile(testFile);
        }
        ///<summary>
        ///从ZIP文件中读取报表
        ///</summary>
        ///<param name="source"></param>
        ///<returns></returns>
        private bool LoadReportFromZip(string source)
        {
            ZipFileHelper tmpZip = new ZipFileHelper(source);
            // A temporary helper opens the zip named by source just for this load.
            tmpZip.CompressFileName = source;
            return LoadReportFromZip(tmpZip);
        }

        /// <summary>
        /// 保存模型到ZIP文件中
        /// </summary>
        /// <param name="passWord">为字符串是为了兼容5.19最终采用只读文件</param>
        private bool SaveReportToZip(string passWord = "")
        {
            // The current definition is stored under ReportFileName in the manager's zip,
            // replacing any entry of that name as SaveBuffer handles it.
            byte[] buffer = (byte[])m_currentReport.SaveToVariant();
            return ReportManager.ZipFile.SaveBuffer(ReportFileName, buffer);
        }
        /// <summary>
        /// 制定报表的页眉脚显示隐藏设置
        /// </summary>
        /// <param name="visible"></param>
        public void SetPageHeaderOrFooterVisible(bool visible)
        {
            // Reading CurrentReport triggers InitReport. Inside InitReport's guarded block that
            // nested call does nothing, because m_isInit is already true.
            IGRPageHeader pageHeader = CurrentReport.PageHeader;
            IGRPageFooter pageFooter = CurrentReport.PageFooter;
            if (pageFooter != null)
            {
                // Only the controls are toggled. The sections keep their height, so hidden headers
                // and footers still take up space on the page.
                for (int i = 1; i <= pageFooter.Controls.Count; i++)
                {
                    pageFooter.Controls[i].Visible = visible;
                }
            }
            if (pageHeader != null)
            {
                for (int i = 1; i <= pageHeader.Controls.Count; i++)
                {
                    pageHeader.Controls[i].Visible = visible;
                }
            }
        }
        /// <summary>
        /// 增加XmlNode数据
        /// </summary>
        /// <param name="node">XmlNode节点数据</param>
        /// <param name="path">若存在报表真实的模块用此方式取内容，FileSourcePath属性用于其他地方的路径读取（FileSourcePath与porject 在临时公共参数位置只需其一即可）</param>
        /// <param name="isZip"></param>
        /// <returns></returns>
        public bool AddXmlNode(XmlNodeExtend node, string path, bool isZip)
        {
            // The source path and zip flag are held only while this node loads. Children loaded
            // inside LoadXmlStorage receive them through their own AddXmlNode calls, and both are
            // cleared afterwards.
            IsZip = isZip;
            FileSourcePath = path;
            if (!LoadXmlStorage(node))
            {
                return false;
            }
            // Template nodes load their .grf at once; auto nodes build their grid later, in
            // InitReport.
            if (!IsAutoReport)
            {
                LoadReportFromZip();//不需要判断IsZip
            }
            IsZip = false;
            FileSourcePath = "";
            return true;
        }
        /// <summary>
        /// 从指定的Xml中装载报表和虚拟表头
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Attribute names must match those written by SaveXmlStorage, since both sides refer
            // to them by the same literal strings.
            this.Name = node.GetAttribute("标题");
            bool isAutoReport = (node.GetAttribute("是否使用动态报表头")).ToBool();
            this.IsAutoReport = isAutoReport;
            this.IsCheck = (node.GetAttribute("是否选中")).ToBool();
            // An absent or empty orientation attribute means landscape.
            if (node.GetAttribute("是否横向").ToString() == "")
            {
                this.IsLandscape = true;
            }
            else
            {
                this.IsLandscape = (node.GetAttribute("是否横向")).ToBool(); ;
            }
            this.ShowPage = (node.GetAttribute("是否打印页码")).ToBool();
            // The code is assigned directly, so values with a '|' suffix survive, unlike through
            // the Code setter.
            this.m_code = node.GetAttribute("编码");

            this.LeftPageHeader = node.GetAttribute("左页眉").ToString();
            this.MiddlePageHeader = node.GetAttribute("中页眉").ToString();
            this.RightPageHeader = node.GetAttribute("右页眉").ToString();
            this.LeftSubTitle = node.GetAttribute("左副标题").ToString();
            this.MiddleSubTitle = node.GetAttribute("中副标题").ToString();
            this.RightSubTitle = node.GetAttribute("右副标题").ToString();
            this.LeftPageFooter = node.GetAttribute("左页脚").ToString();
            this.MiddlePageFooter = node.GetAttribute("中页脚").ToString();
            this.RightPageFooter = node.GetAttribute("右页脚").ToString();
            this.HeaderFont = node.GetAttribute("页眉字体格式").ToString();
            this.TitleFont = node.GetAttribute("标题字体格式").ToString();
            this.SubTitleFont = node.GetAttribute("副标题字体格式").ToString();
            this.FooterFont = node.GetAttribute("页脚字体格式").ToString();

            // Margins are read only when a 左边距 attribute exists. Otherwise portrait reports get 1,
            // 1, 2 and 1.5 cm (left, right, top, bottom), and landscape reports keep their current
            // values, which are 0 on a new node.
            KeyValue keyValue = node.Attributes.Find(attr => attr.key.Equals("左边距"));
            if (keyValue != null)
            {
                this.MarginLeft = (node.GetAttribute("左边距").ToString()).ToDouble();
                this.MarginRight = (node.GetAttribute("右边距").ToString()).ToDouble();
                this.MarginTop = (node.GetAttribute("上边距").ToString()).ToDouble();
                this.MarginBottom = (node.GetAttribute("下边距").ToString()).ToDouble();
            }
            else if (!IsLandscape)
            {
                this.MarginLeft = 1;
                this.MarginRight = 1;
                this.MarginTop = 2;
                this.MarginBottom = 1.5;
            }
            // The data-source entity is looked up by code for every node, template nodes included.
            ReportDataSource = ProjectReportEntityFactory.GetReportInstance(this.m_code);

            if (IsAutoReport)
            {
                // For an auto node, a missing entity only pops a message. The node then stays
                // without data, and later steps that need ReportDataSource do nothing.
                if (null == ReportDataSource)
                {
                    PopMessage.PopupMessage("无法获取动态报表" + this.m_code +
                        "的实体对象,检查是否已经创建此" + this.m_code + "Entity 对象", true);
                }
            }
            if (IsAutoReport && null != ReportDataSource)
            {
                // The entity receives the code, the title, and both the current and the default
                // virtual header trees for this code from the manager.
                ReportDataSource.Code = m_code;
                this.ReportDataSource.IsUserData = (node.GetAttribute("是否用户自定义数据")).ToBool();
                this.ReportDataSource.Title = this.Name;
                this.ReportDataSource.ReportRootHeaderData = this.ReportManager.DynamicReport.GetVirtualHeaderData(this.m_code);
                this.ReportDataSource.ReportDefaultRootHeaderData = this.ReportManager.DefaultReportManager.GetVirtualHeaderData(this.m_code);
                // work starts as a clone of the default header tree, or null when there is none.
                // It is passed by ref and replaced with the generated tree.
                HeaderDataEntity work = ReportDataSource != null && ReportDataSource.ReportDefaultRootHeaderData != null ?
                           (ReportDataSource.ReportDefaultRootHeaderData.Clone() as HeaderDataEntity) : null;
                //目的 使得虚拟表头符合定额专业类型
                if (ReportDataSource.ReportRootHeaderData == null || ReportDataSource.ReportRootHeaderData.Children.Count == 0)
                {
                    // Only the two fee-table codes regenerate an empty header tree from the
                    // project's fee tables, filtering by 建筑 or 安装 and excluding tables labelled
                    // 招标.
                    switch (this.m_code)
                    {
                        case "BillFetchFeeOfBuild":
                            ModifyCollectFeeWithFilter(ReportManager.Project, ref work, "建筑", "招标");
                            // After regeneration, the default tree is reset to a clone of the
                            // freshly generated one.
                            ReportDataSource.ReportDefaultRootHeaderData = ReportDataSource.ReportRootHeaderData.Clone() as HeaderDataEntity;
                            break;
                        case "BillFetchFeeOfFix":
                            ModifyCollectFeeWithFilter(ReportManager.Project, ref work, "安装", "招标");
                            ReportDataSource.ReportDefaultRootHeaderData = ReportDataSource.ReportRootHeaderData.Clone() as HeaderDataEntity;
                            break;
                        default:
                            break;
                    }
                }
            }

            List<XmlNodeExtend> childNodes = node.GetChildren();
            foreach (XmlNodeExtend child in childNodes)
            {
                // Each child XML element becomes a child ReportData, which is attached to this
                // node before it loads its own settings.
                ReportData report = new ReportData(ReportManager);
                base.AddChild(report);
                report.AddXmlNode(child, FileSourcePath, IsZip);
            }
            return true;
        }

        /// <summary>
        /// 保存报表和虚拟表头到Xml
        /// </summary>
        /// <param name="node">保存在parent下面的名为node的节点上</param>
        /// <returns></returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Writes this node as an ITEM element. Booleans and margins are stored through
            // ToString, and 是否用户自定义数据 is first written as false and overwritten below for auto
            // nodes that have a data source.
            node.Name = "ITEM";
            node.SetAttribute("标题", this.Name);
            node.SetAttribute("是否使用动态报表头", this.IsAutoReport.ToString());
            node.SetAttribute("是否选中", this.IsCheck.ToString());
            node.SetAttribute("是否横向", this.IsLandscape.ToString());
            node.SetAttribute("是否打印页码", this.ShowPage.ToString());
            node.SetAttribute("编码", this.m_code);
            node.SetAttribute("是否用户自定义数据", false.ToString());

            node.SetAttribute("左页眉", this.LeftPageHeader);
            node.SetAttribute("中页眉", this.MiddlePageHeader);
            node.SetAttribute("右页眉", this.RightPageHeader);
            node.SetAttribute("左副标题", this.LeftSubTitle);
            node.SetAttribute("中副标题", this.MiddleSubTitle);
            node.SetAttribute("右副标题", this.RightSubTitle);
            node.SetAttribute("左页脚", this.LeftPageFooter);
            node.SetAttribute("中页脚", this.MiddlePageFooter);
            node.SetAttribute("右页脚", this.RightPageFooter);
            node.SetAttribute("页眉字体格式", this.HeaderFont);
            node.SetAttribute("标题字体格式", this.TitleFont);
            node.SetAttribute("副标题字体格式", this.SubTitleFont);
            node.SetAttribute("页脚字体格式", this.FooterFont);

            node.SetAttribute("左边距", this.MarginLeft.ToString());
            node.SetAttribute("右边距", this.MarginRight.ToString());
            node.SetAttribute("上边距", this.MarginTop.ToString());
            node.SetAttribute("下边距", this.MarginBottom.ToString());
            if (!IsAutoReport)
            {
                // Template nodes named 报表 or with an empty code are not written to the zip.
                if (Name != "报表" && m_code.Length != 0)
                {
                    //m_code 用于标记共有模块已经被覆盖的用户命名了的报表仍然可以找到
                    if (!m_isInit)
                    {
                        // A never-initialised node loads its template first, so the definition
                        // saved back holds the template rather than an empty report.
                        LoadReportFromZip();
                    }
                    SaveReportToZip();
                }
            }
            else
            {
                if (null != ReportDataSource) //动态报表编码类型由用户选择时 不为空
                {
                    node.SetAttribute("是否用户自定义数据", ReportDataSource.IsUserData.ToString());
                    // For auto nodes, an existing Code + "Enable" entry in the manager's zip is
                    // read and saved back under the same name.
                    MemoryStream inputStream = ReportManager.ZipFile.GetBuffer(Code + "Enable" + SystemPath.REPORT_USER_FILE_TYPE);
                    if (inputStream != null)
                    {
                        ReportManager.ZipFile.SaveBuffer(Code + "Enable" + SystemPath.REPORT_USER_FILE_TYPE, inputStream.ToArray().Clone() as byte[]);
                        inputStream.Dispose();
                        inputStream.Close();
                    }
                }
            }

            // A child element is appended only when its save reports success, which this override
            // does in every case.
            XmlNodeExtend childNode = null;
            foreach (ReportData child in Children)
            {
                childNode = new XmlNodeExtend();
                if (child.SaveXmlStorage(childNode))
                {
                    node.AddChild(childNode);
                }
            }
            return true;
        }



        /// <summary>
        /// 指定报表的列嵌套层数
        /// </summary>
        public int ColumnLevels
        {
            get
            {
                return m_columnLevels;
            }
            set
            {
                m_columnLevels = value;
            }
        }

        /// <summary>
        /// 报表项虚拟页面宽度(cm)
        /// </summary>
        public double A4PageWidth
        {
            get
            {
                // The getter returns the 29.7 cm constant, and the setter discards assigned
                // values, so PageSetting works with fixed A4 sizes.
                return A4PAGE_WIDTH;
            }
            set
            {
                return;
            }
        }
        /// <summary>
        /// 报表项相当页面高度(cm)
        /// </summary>
        public double A4PageHeight
        {
            get
            {
                // Likewise fixed at 21.0 cm, whatever is assigned.
                return A4PAGE_HEIGHT;
            }
            set
            {
                return;
            }
        }

        /// <summary>
        /// 利用水晶报表的插入函数的特性,需要对已经插入格式函数进行清空
        /// </summary>
        public void ClearFormatScript()
        {
            // Undoes the numbering scripts from RefreshSubReport and EditFooter, using the same
            // node selection rule. Every report-header script is cleared. For each nested
            // sub-report with a page header, that header's script is cleared and its second
            // control is reset to a fixed page-of-total text.
            List<ReportData> reportList = null;
            if (OnlyNotPageFooter)
            {
                reportList = GetEnumerator().FindAll(p => p.ShowPage == false);
            }
            else
            {
                reportList = GetEnumerator();
            }
            foreach (var report in reportList)
            {
                // GridReport is used rather than CurrentReport, so clearing does not trigger
                // InitReport and rebuild the reports first.
                GridppReport tempReport = report.GridReport;
                for (int i = 1; i <= tempReport.ReportHeaderCount; i++)
                {
                    IGRReportHeader reportGropup = tempReport[i];
                    reportGropup.FormatScript = "";
                    for (int k = 1; k <= reportGropup.Controls.Count; k++)
                    {
                        if (reportGropup.Controls[k].ControlType == GRControlType.grctSubReport)
                        {
                            if (reportGropup.Controls[k].AsSubReport.Report.PageHeader != null)
                            {
                                reportGropup.Controls[k].AsSubReport.Report.PageHeader.FormatScript = "";
                                // The page header must have at least two controls, and the second
                                // must be a memo box, or this line fails.
                                reportGropup.Controls[k].AsSubReport.Report.PageHeader.Controls[2].AsMemoBox.Text = "第[#SystemVar(PageNumber)-PageCount+BeginPageNo-1#]页 共[#SystemVar(PageCount)-PageCount+BeginPageNo-1#]页";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 根据虚拟表头产生报表表头
        /// </summary>
        public void GenerateReportHeader()
        {
            // Rebuilds the detail grid from the virtual header tree, and does nothing while
            // m_runCombo is set or without a data source.
            if (m_runCombo)
                return;
            if (ReportDataSource == null)
            {
                return;
            }
            // The orientation is set to landscape first; the closing PageSetting call then applies
            // the node's real orientation.
            m_currentReport.DesignPaperOrientation = GRPaperOrientation.grpoLandscape;
            // Deleting and reinserting the grid discards the columns and fields of any previous
            // build, so a changed header tree starts from an empty grid.
            m_currentReport.DeleteDetailGrid();
            m_currentReport.InsertDetailGrid();
            // Blank rows pad the last page. AjustHeaderAndFooterToExport turns this off for
            // export.
            m_currentReport.DetailGrid.AppendBlankRow = true;
            m_currentReport.DetailGrid.AppendBlankRowAtLast = true;
            // A null header tree gives depth 0, and column building is skipped.
            m_columnLevels = GetTreeHeight(ReportDataSource.ReportRootHeaderData);
            if (m_columnLevels > 0)
            {
                // The title height is 0.78 cm per header level, for example 2.34 cm for three
                // levels. Content rows are 0.61 cm.
                m_currentReport.DetailGrid.ColumnTitle.Height = m_columnLevels * 0.78;
                m_currentReport.DetailGrid.ColumnContent.Height = 0.61;
                m_currentReport.DetailGrid.BorderWidth = 2F;
                // Widths must be scaled before columns are added, because AddReportHeader reads
                // leaf widths from the dictionary filled here.
                AjustHeaderWidth(ReportDataSource.ReportRootHeaderData);
                AddReportHeader(ReportDataSource.ReportRootHeaderData.Children, null);

                // When the tallest bottom-level title needs more than one row, the extra height is
                // added. For example, 2 levels with m_lastRowHeight 1.2 give 2 × 0.78 + 1.2 − 0.78
                // = 1.98 cm.
                if (m_lastRowHeight > 0.78)
                {
                    m_currentReport.DetailGrid.ColumnTitle.Height = m_columnLevels * 0.78 + m_lastRowHeight - 0.78;
                }
                //列标题头只在page回退时能起作用
                m_currentReport.DetailGrid.ColumnTitle.RepeatStyle = GRRepeatStyle.grrsOnPage;
            }
            PageSetting(IsLandscape, m_currentReport, MarginLeft, MarginRight, MarginTop, MarginBottom);
        }

        /// <summary>
        /// 设置报表页边距
        /// </summary>
        /// <param name="bLandscape"></param>
        /// <param name="tempReport"></param>
        /// <param name="dLeftMargin"></param>
        /// <param name="dRightMargin"></param>
        /// <param name="dTopMargin"></param>
        /// <param name="dBottomMargin"></param>
        private void PageSetting(bool bLandscape, GridppReport tempReport, double dLeftMargin, double dRightMargin, double dTopMargin, double dBottomMargin)
        {
            // Orientation, margins and paper dimensions are written both to the design settings
            // and to the printer.
            if (bLandscape)
            {
                tempReport.DesignPaperOrientation = GRPaperOrientation.grpoLandscape;
                tempReport.Printer.PaperOrientation = GRPaperOrientation.grpoLandscape;
            }
            else
            {
                tempReport.DesignPaperOrientation = GRPaperOrientation.grpoPortrait;
                tempReport.Printer.PaperOrientation = GRPaperOrientation.grpoPortrait;
            }
            tempReport.DesignLeftMargin = dLeftMargin;
            tempReport.DesignRightMargin = dRightMargin;
            tempReport.DesignTopMargin = dTopMargin;
            tempReport.DesignBottomMargin = dBottomMargin;
            // Paper width is always the 21 cm side and paper length the 29.7 cm side, whatever the
            // orientation; the orientation setting alone turns the page.
            tempReport.DesignPaperWidth = A4PageHeight;
            tempReport.DesignPaperLength = A4PageWidth;
            tempReport.Printer.LeftMargin = dLeftMargin;
            tempReport.Printer.RightMargin = dRightMargin;
            tempReport.Printer.TopMargin = dTopMargin;
            tempReport.Printer.BottomMargin = dBottomMargin;
            tempReport.Printer.PaperWidth = A4PageHeight;
            tempReport.Printer.PaperLength = A4PageWidth;
        }

        /// <summary>
        /// 如果虚拟表支持列嵌套,此过程需要实现递归功能
        /// </summary>
        /// <param name="headerList"></param>
        /// <param name="columnTitleCell"> 【必须要传递的参数 虚拟表头不为根时的情况】</param>
        private void AddReportHeader(List<HeaderDataEntity> headerList, IGRColumnTitleCell columnTitleCell)
        {
            // Walks the header tree recursively. Leaves become grid columns bound to their field
            // code. Every node also becomes a title cell: top-level nodes as group titles, deeper
            // nodes as sub-group titles of the cell passed in.
            IGRRecordset recordset = m_currentReport.DetailGrid.Recordset;
            string headerCode;
            string fieldCode;
            double width;


            foreach (HeaderDataEntity headerData in headerList)
            {
                string txt = headerData.HeaderName;
                headerCode = headerData.HeaderCode;
                fieldCode = headerData.FieldCode;
                width = headerData.Width.ToString().ToDouble();
                if (headerData.Children.Count == 0)
                {
                    // Leaf widths come from the scaled dictionary built by AjustHeaderWidth, not
                    // from the raw header width read above.
                    width = m_columnWidthDic[headerCode];
                    IGRColumn dataColumn = m_currentReport.DetailGrid.AddColumn(headerCode, txt, fieldCode, width);
                    // Only leaves at the deepest level feed m_lastRowHeight, because only their
                    // titles sit in the last title row.
                    if (headerData.Level == m_columnLevels)
                    {
                        double temHeight = GetHeadColumnHeight(txt, width);
                        if (m_lastRowHeight < temHeight) m_lastRowHeight = temHeight;
                    }
                    dataColumn.ContentCell.TextAlign = GetTextHorizontalAlign(headerData.TextHorizontalAlign, headerData.TextVerticalAlign);
                    dataColumn.TitleCell.TextAlign = GRTextAlign.grtaMiddleCenter;
                    dataColumn.TitleCell.WordWrap = true;
                    // DataType 数字 maps to float. Any other text, including 字符串型 as used by
                    // ModifyFeeHeader, maps to string and goes to the else branch.
                    if (GetGRFieldTypeByString(headerData.DataType) == GRFieldType.grftFloat
                        || GetGRFieldTypeByString(headerData.DataType) == GRFieldType.grftInteger)
                    {
                        //如果有匹配的字段就生成格式 否则文字靠左
                        IGRField field = null;
                        field = recordset.AddField(fieldCode, GetGRFieldTypeByString(headerData.DataType));
                        if (field != null)
                        {
                            // For example, DigitBits 2 without completion and with zero hiding
                            // gives the format "0.##;;#".
                            field.Format = GetDigitFormatString(
                                headerData.DigitBits,
                                headerData.IsDigitalCompletion,
                                headerData.NotShowZero);
                            // Numeric cells shrink their font instead of wrapping, so long numbers
                            // stay on one line.
                            dataColumn.ContentCell.ShrinkFontToFit = true;
                        }
                    }
                    else
                    {
                        // A string field is created for every operand of the field code, so the
                        // memo expression below can refer to each of them.
                        AddRecordFieldInReport(fieldCode, m_currentReport);  //听到为了容错就可以将 非数字列加上去后无表达式等同于 空字符串也是合情合理
                        GRTextAlign align = dataColumn.ContentCell.TextAlign;

                        // A free cell holding a docked memo box lets text wrap and grow the row.
                        dataColumn.ContentCell.FreeCell = true;
                        dataColumn.ContentCell.CanGrow = true;

                        IGRMemoBox memoBox = dataColumn.ContentCell.Controls.Add(GRControlType.grctMemoBox).AsMemoBox; //文本框
                        memoBox.Dock = GRDockStyle.grdsFill;
                        //设置表达式时候 引用字段时格式为[#拼音全称#]
                        if (fieldCode.IsBlank())
                        {
                            memoBox.Text = "";
                        }
                        else
                        {
                            // Operands are sorted with StringLengthCompare and wrapped as
                            // [#name#], going from the last to the first in that order, so the
                            // engine substitutes field values.
                            List<string> fieldNameList = GetFormulaoperandList(fieldCode);//不用IList<>类型,不支持排序
                            fieldNameList.Sort(new StringLengthCompare());
                            string formulaFieldCode = fieldCode;
                            for (int i = fieldNameList.Count - 1; i >= 0; i--)
                            {
                                formulaFieldCode = formulaFieldCode.Replace(fieldNameList[i], "[#" + fieldNameList[i] + "#]");
                            }
                            // Quotes and plus signs are removed, so a text field code A+B shows
                            // both values side by side as [#A#][#B#].
                            formulaFieldCode = formulaFieldCode.Replace("\"", "");
                            formulaFieldCode = formulaFieldCode.Replace("+", "");
                            memoBox.Text = formulaFieldCode;
                        }
                        memoBox.WordWrap = true;
                        memoBox.CanGrow = true;
                        memoBox.LineSpacing = 300;
                        memoBox.CharacterSpacing = 30;
                        memoBox.Font.Name = m_fontName;
                        memoBox.Font.Point = m_fontSize;

                        memoBox.TextAlign = align;
                    }

                    // Leaves with IsPrint false still get a column; only its visibility follows
                    // the flag.
                    dataColumn.Visible = headerData.IsPrint;
                }
                // Level-1 nodes become group titles of the grid itself. Deeper nodes need a
                // non-null columnTitleCell from the recursive call above them.
                if (headerData.Level == 1)
                {
                    //确保表头的宽度相关属性优先级大于报表列相关属性
                    IGRColumnTitleCell titleCell = m_currentReport.DetailGrid.AddGroupTitle(headerCode, txt);
                    titleCell.TextAlign = GRTextAlign.grtaMiddleCenter;  //项层表头暂时设为居中
                    titleCell.Height = .78;
                    titleCell.WordWrap = true;
                    titleCell.Visible = true;
                    AddReportHeader(headerData.Children, titleCell);
                }
                else
                {
                    IGRColumnTitleCell titleCell = columnTitleCell.AddSubGroupTitle(headerCode, txt); //确保表头的宽度相关属性优先级大于报表列相关属性
                    titleCell.TextAlign = GRTextAlign.grtaMiddleCenter;   //项层表头暂时设为居中
                    titleCell.Height = .78;
                    titleCell.WordWrap = true;
                    titleCell.Visible = true;
                    if (headerData.Children.Count > 0)
                    {
                        AddReportHeader(headerData.Children, titleCell);
                    }
                    else
                    {
                        // A leaf below level 1 has its column enclosed in the parent title cell,
                        // which places the column under that group.
                        columnTitleCell.EncloseColumn(headerCode);
                    }
                }
            }
        }


        /// <summary>
        /// 根据一个虚拟的字段名称在报表上产生存放取得的内容
        /// </summary>
        /// <param name="fieldCode">虚拟的字段名称</param>
        /// <param name="gridppReport">报表编码</param>
        private void AddRecordFieldInReport(string fieldCode, GridppReport gridppReport)
        {
            // Adds a string field for each operand of the expression that this node's grid
            // recordset lacks. Existing fields, including typed numeric ones, are left as they
            // are.
            IGRRecordset recordset = m_currentReport.DetailGrid.Recordset;
            IList<string> operandList = GetFormulaoperandList(fieldCode);
            foreach (string operand in operandList)
            {
                if (recordset.Fields.IndexByName(operand) < 0)
                {
                    recordset.AddField(operand, GRFieldType.grftString);
                }
            }
        }
        /// <summary>
        /// 通过一个带与表排序的表达式检索[#?#]形式的字段名列表
        /// </summary>
        /// <param name="strFormula"></param>
        /// <returns></returns>
        private List<string> GetFormulaoperandList(string strFormula)
        {
            // Keeps distinct operands that are not separators, numbers or quoted text, in the
            // order they first appear. For example, A*2+B+A gives [A, B].
            IList<string> operandList = FormulaUtil.SplitFormula(strFormula);
            List<string> fieldNameList = new List<string>();
            foreach (string operand in operandList)
            {
                if (!FormulaUtil.IsSeparator(operand) && operand.IndexOf("\"") < 0 &&
                    !(operand).IsNumeric() && !fieldNameList.Contains(operand))
                {
                    fieldNameList.Add(operand);
                }
            }
            return fieldNameList;

        }



        /// <summary>
        /// 每次由ReportManager（管理）发出式中的每个ReportData 必须返回
        /// </summary>
        /// <param name="headerRoot"></param>
        private void AjustHeaderWidth(HeaderDataEntity headerRoot)
        {

            // Collects the widths of printable leaves as absolute values, keyed by header code,
            // then scales them to fill the usable page width: 27.7 cm in landscape or 19 cm in
            // portrait, which is the paper minus 1 cm on each side.
            m_columnWidthDic = new DictionaryExtend<string, double>();
            List<HeaderDataEntity> list = headerRoot.GetEnumerator();
            list.Remove(headerRoot);   //去除根节点项,因为根节点一般没有宽度
            foreach (HeaderDataEntity data in list)
            {
                HeaderDataEntity headerData = data;
                // The absolute value keeps a negative width in the header data from reducing the
                // total.
                double width = Math.Abs((headerData.Width.ToString()).ToDouble());
                if (headerData.Children.Count == 0 && headerData.IsPrint)
                {
                    m_columnWidthDic[headerData.HeaderCode] = width;
                }
            }
            //注意保留有效数字
            double dSumWidths = m_columnWidthDic.Sum(p => p.Value);
            double dAdjustRatio = 1;
            if (dSumWidths >= 0)
            {
                // For example, landscape leaves of 5, 10 and 5 cm (sum 20) give a ratio of 1.385
                // and become about 6.93, 13.85 and 6.93 cm.
                dAdjustRatio = ((IsLandscape ? A4PAGE_WIDTH : A4PageHeight) - PAGE_Margin * 2) / dSumWidths;
            }

            // Any ratio other than 1 is applied, so columns shrink as well as stretch to match the
            // page exactly.
            if (dAdjustRatio != 1)
            {
                foreach (HeaderDataEntity data in list)
                {
                    HeaderDataEntity headerData = data;
                    if (headerData.Children.Count == 0 && headerData.IsPrint)
                    {
                        m_columnWidthDic[headerData.HeaderCode] = m_columnWidthDic[headerData.HeaderCode] * dAdjustRatio;
                    }
                }
            }
            dSumWidths = m_columnWidthDic.Sum(p => p.Value);
        }
        /// <summary>
        /// 计算标题字符需占用的链接行高
        /// </summary>
        /// <param name="strColumnName">待处理列标题</param>
        /// <param name="dWidth">标题占用的宽度</param>
        private double GetHeadColumnHeight(string strColumnName, double dWidth)
        {
            // Characters per line are floor(width / 0.25). For example, a 1.0 cm column allows 4.
            double dPerCharWidth = Math.Floor(dWidth / 0.25);//0.25CM宽度限制每行数量
            if (dPerCharWidth <= 0)
            {
                // Columns narrower than 0.25 cm allow no characters and return a single row
                // height.
                return ONEROWHEIGHT;
            }
            // Splitting on both newline characters turns a CRLF break into an empty piece, which
            // adds 0 rows.
            string[] headerArray = strColumnName.Split(Environment.NewLine.ToCharArray());
            double dHeaderHeight = 0.0;
            for (int j = 0; j < headerArray.Length; j++)
            {
                // Each piece needs ceil(bytes in Encoding.Default / characters per line) rows.
                dHeaderHeight += Math.Ceiling(Encoding.Default.GetBytes(headerArray[j]).Length / dPerCharWidth);
            }
            // The height is rows × 0.51 × (1 − 0.06 × rows). For example, a 10-byte title in a 1.0
            // cm column needs 3 rows: 3 × 0.51 × 0.82 ≈ 1.25 cm.
            return dHeaderHeight * ONEROWHEIGHT * (1 - 0.06 * dHeaderHeight);
        }

        /// <summary>
        /// 输入字段名称以及需要的精度返回OpenReport需要的格式
        /// </summary>
        /// <param name="fieldCode">字段名称</param>
        /// <param name="bits">需要的精度</param>
        /// <returns></returns>
        private string GetTextFormatString(string fieldCode, int bits)
        {
            // Wraps the field as [#field:format#], without digit completion and with zeros hidden.
            // For example, ("AMT", 2) gives "[#AMT:0.##;;#]".
            return "[#" + fieldCode + ":" + GetDigitFormatString(bits, false, true) + "#]";
        }
        /// <summary>
        /// 输入字段名称以及需要的精度返回OpenReport需要的格式
        /// </summary>
        /// <param name="bits">需要的精度 要求大于VLidateDataEntity中listformat的位数</param>
        /// <param name="isDigitalCompletion">是否完全补齐默认false</param>
        /// <param name="isNotShowZero">是否不显示背后的0默认true</param>
        /// <returns></returns>
        private string GetDigitFormatString(int bits, bool isDigitalCompletion = false, bool isNotShowZero = true)
        {
            // Appends one digit per bit after the point: '0' with completion, '#' without.
            // isNotShowZero appends ";;#". For example, 3 completed bits with zeros shown give
            // "0.000", and 0 bits leave "0.".
            string formatString = "0.";
            while (bits > 0)
            {
                if (isDigitalCompletion)
                {
                    formatString += "0";
                }
                else
                {
                    formatString += "#";
                }
                bits--;
            }
            if (isNotShowZero)
            {
                formatString += ";;#";
            }
            return formatString;
        }
        /// <summary>
        /// 通过类型字符串返回GRFieldType类型
        /// </summary>
        /// <param name="typeString"></param>
        /// <returns></returns>
        private GRFieldType GetGRFieldTypeByString(string typeString)
        {
            // Only the text 数字 yields float. Every other value, null included, yields string.
            switch (typeString)
            {
                case "文本":
                    return GRFieldType.grftString;
                case "数字":
                    return GRFieldType.grftFloat;
                default:
                    return GRFieldType.grftString;
            }
        }
        /// <summary>
        /// 通过垂直对齐文本返回GRTextAlign类型
        /// </summary>
        /// <param name="verticalText"></param>
        /// <returns></returns>
        private GRTextAlign GetTextVerticalAlign(string verticalText)
        {
            // Unknown or null values fall back to middle centre.
            switch (verticalText)
            {
                case "上对齐":
                    return GRTextAlign.grtaTopCenter;
                case "下对齐":
                    return GRTextAlign.grtaBottomCenter;
                case "居中":
                    return GRTextAlign.grtaMiddleCenter;
                default:
                    return GRTextAlign.grtaMiddleCenter;
            }
        }
        /// <summary>
        /// 通过两个边的文本返回GRTextAlign类型
        /// </summary>
        /// <param name="horizontalText"></param>
        /// <param name="verticalText"></param>
        /// <returns></returns>
        private GRTextAlign GetTextHorizontalAlign(string horizontalText, string verticalText)
        {
            // Left and right alignment pick top, bottom or middle from the vertical text, with
            // middle as the fallback.
            switch (horizontalText)
            {
                case "左对齐":
                    switch (verticalText)
                    {
                        case "上对齐":
                            return GRTextAlign.grtaTopLeft;
                        case "下对齐":
                            return GRTextAlign.grtaBottomLeft;
                        default:
                            return GRTextAlign.grtaMiddleLeft;
                    }
                case "右对齐":
                    switch (verticalText)
                    {
                        case "上对齐":
                            return GRTextAlign.grtaTopRight;
                        case "下对齐":
                            return GRTextAlign.grtaBottomRight;
                        default:
                            return GRTextAlign.grtaMiddleRight;
                    }
                // Any other horizontal text, including 目标居中, falls through to a centred alignment
                // chosen by the vertical text. For example, (居中, 上对齐) gives top centre and (右对齐,
                // 下对齐) gives bottom right.
                case "目标居中":
                    break;
                default:
                    break;
            }
            switch (verticalText)
            {
                case "上对齐":
                    return GRTextAlign.grtaTopCenter;
                case "下对齐":
                    return GRTextAlign.grtaBottomCenter;
                case "居中":
                    return GRTextAlign.grtaMiddleCenter;
            }
            return GRTextAlign.grtaMiddleCenter;
        }
        /// <summary>
        /// 返回虚拟表头多级表头的树型深度
        /// </summary>
        /// <param name="headerEntity">虚拟表头</param>
        /// <returns></returns>
        private int GetTreeHeight(HeaderDataEntity headerEntity)
        {
            // A null root gives 0, which makes GenerateReportHeader skip building columns.
            if (headerEntity == null)
            {
                return 0;
            }
            List<HeaderDataEntity> list = new List<HeaderDataEntity>();
            // Depth is the largest Level among the leaves under the root. It is at least 1 for a
            // non-null root, even one without children.
            headerEntity.GetEnumerator(ref list, headerEntity.Children);
            int maxLevel = 1;
            foreach (HeaderDataEntity header in list)
            {
                if (header.Children.Count == 0)
                {
                    if (maxLevel < header.Level)
                    {
                        maxLevel = header.Level;
                    }
                }
            }
            return maxLevel;
        }
        /// <summary>
        /// 插入报表标题
        /// </summary>
        private void InsertReportHeader()
        {
            // The title section is created once per node and then reused.
            if (null == m_reportHeader)
            {
                m_reportHeader = m_currentReport.InsertReportHeader();
                m_reportHeader.Name = "reportHeaderTitle";
                m_reportHeader.CanGrow = true;
                m_reportHeader.CanShrink = true;
                m_reportHeader.Height = 1;
                // The title repeats on every page on screen. AjustHeaderAndFooterToExport turns
                // this off for export.
                m_reportHeader.RepeatOnPage = true;  //添加重复显示
            }

            IGRControl memoBoxTitle = null;//创建标题标头控件
            // The memo box is found by its name, memoBoxTitle, when it exists and is otherwise
            // added, so repeated fetches update a single title instead of stacking new ones.
            if (m_currentReport.ControlByName("memoBoxTitle") != null
                && m_currentReport.ControlByName("memoBoxTitle").ControlType == GRControlType.grctMemoBox)
            {
                memoBoxTitle = m_currentReport.ControlByName("memoBoxTitle");
            }
            else
            {
                memoBoxTitle = m_reportHeader.Controls.Add(GRControlType.grctMemoBox);
            }
            memoBoxTitle.Name = "memoBoxTitle";
            memoBoxTitle.Height = m_reportHeader.Height;
            memoBoxTitle.AsMemoBox.Height = m_reportHeader.Height;
            memoBoxTitle.Center = GRCenterStyle.grcsHorizontal;
            memoBoxTitle.AsMemoBox.TextAlign = GRTextAlign.grtaMiddleCenter;
            string title = string.Empty;
            // When the name contains both '(' and ')', text from the first '(' onward is dropped.
            // For example, "Summary(A)" becomes "Summary".
            if (Name.IndexOf('(') >= 0 && Name.IndexOf(')') >= 0)
            {
                title = Name.Substring(0, Name.IndexOf('('));
            }
            else
            {
                title = Name;
            }
            // Page-number placeholders are removed from the title. The 27.6 cm width is set first,
            // and the fill docking applied afterwards decides the final size.
            SetHeaderFooterMemoContent(memoBoxTitle, DeletePageParameter(title), TitleFont, 27.6);//仅支持单列显示（最左边列）
            memoBoxTitle.AsMemoBox.TextAlign = GRTextAlign.grtaMiddleCenter;
            memoBoxTitle.AsMemoBox.Dock = GRDockStyle.grdsFill;
        }
        /// <summary>
        /// 插入设置页眉页脚
        /// </summary>
        /// <param name="report"></param>
        /// <param name="position"></param>
        private void InsertPageHeaderFooter(ReportData report, DefineEnum.ReportPosition position, bool isLandscape = true)
        {
            // Does nothing during an export, so the sections stay as SetExportMode left them.
            if (IsExporting)
            {
                return;
            }
            // The characters-per-line budget for one column of text is 57 in landscape and 38 in
            // portrait. GetTextRows uses it to estimate how many lines each part will take.
            double iOneRowCount = 57;
            if (isLandscape)
            {
                iOneRowCount = 57;
            }
            else
            {
                iOneRowCount = 38;
            }
            GridppReport tempReport = report.m_currentReport;
            // These parameters are added because the page-number expressions written by
            // AnalyseHeaderFooterParameter refer to them.
            AddReportParameter(tempReport, "StartPageNum", GRParameterDataType.grptString);
            AddReportParameter(tempReport, "PageCount", GRParameterDataType.grptInteger);
            IGRSection section = null;//创建标题标头控件
            string strLeft = string.Empty;
            string strMiddle = string.Empty;
            string strRight = string.Empty;
            string strFont = string.Empty;
            switch (position)
            {
                case DefineEnum.ReportPosition.HEADER:
                    if (tempReport.PageHeader != null)
                    {
                        // Any existing page header, whether from the template or the blank one
                        // from InitReport, is removed first, so only one header carries the
                        // generated text.
                        tempReport.DeletePageHeader();
                    }
                    section = tempReport.InsertPageHeader();
                    strLeft = report.LeftPageHeader;
                    strMiddle = report.MiddlePageHeader;
                    strRight = report.RightPageHeader;
                    strFont = report.HeaderFont;
                    break;
                // The subtitle becomes a report header rather than a page header. The old subtitle
                // and its export twin are deleted first, so repeated fetches do not add more
                // sections.
                case DefineEnum.ReportPosition.SUBTITLE:
                    if (m_reportSubTitle != null)
                    {
                        tempReport.DeleteReportHeader(m_reportSubTitle.Name);
                        m_reportSubTitle = null;
                    }
                    if (m_reportSubTitle4Export != null)
                    {
                        tempReport.DeleteReportHeader(m_reportSubTitle4Export.Name);
                        m_reportSubTitle4Export = null;
                    }
                    m_reportSubTitle = tempReport.InsertReportHeader();
                    section = m_reportSubTitle;
                    section.Name = "ReportHeaderSubTitle";

                    // Page-number placeholders are stripped from subtitle text.
                    strLeft = DeletePageParameter(report.LeftSubTitle);
                    strMiddle = DeletePageParameter(report.MiddleSubTitle);
                    strRight = DeletePageParameter(report.RightSubTitle);
                    strFont = report.SubTitleFont;

                    //用于单独为Excel导出副眉设计
                    m_reportSubTitle4Export = tempReport.InsertReportHeader();
                    // The twin starts hidden; SetExportMode shows it and hides the normal
                    // subtitle.
                    m_reportSubTitle4Export.Visible = false;
                    m_reportSubTitle4Export.Name = "ReportHeaderSubTitle4Export";
                    m_reportSubTitle4Export.Height = 0.5;
                    // The twin gets one memo box per wrapped line, aligned to grid columns.
                    SetHeaderFooterMemoContent4Export(strLeft, strMiddle, strRight, strFont, iOneRowCount);
                    break;
                case DefineEnum.ReportPosition.FOOTER:
                    if (tempReport.PageFooter != null)
                    {
                        tempReport.DeletePageFooter();
                    }
                    section = tempReport.InsertPageFooter();
                    // The footer uses the same three-part layout as the header, but with a fixed
                    // height below.
                    strLeft = report.LeftPageFooter;
                    strMiddle = report.MiddlePageFooter;
                    strRight = report.RightPageFooter;
                    strFont = report.FooterFont;
                    break;
                default:
                    return;
            }
            if (section == null) return;
            // The left memo is always added. Each part is one third of the usable width, for
            // example (29.7 − 2) / 3 ≈ 9.23 cm in landscape.
            IGRControl memo = section.Controls.Add(GRControlType.grctMemoBox); //文本框
            double dOneColumnWidth = ((isLandscape ? A4PAGE_WIDTH : A4PAGE_HEIGHT) - PAGE_Margin * 2) / 3;
            SetHeaderFooterMemoContent(memo, strLeft, strFont, dOneColumnWidth);
            double iOneRowHeight = 0.61;
            int iMaxHeight = 1;
            int iHeightLeft = 1;
            int iHeightMiddle = 1;
            int iHeightRight = 1;
            if (strMiddle.IsBlank())
            {
                // With no middle text, the left memo takes two thirds of the width and its line
                // budget doubles.
                memo.Width = dOneColumnWidth * 2;
                iHeightLeft = GetTextRows(report.GridReport, strLeft, iOneRowCount * 2);
                iHeightRight = GetTextRows(report.GridReport, strRight, iOneRowCount);
            }
            else
            {
                // The middle memo is added only when there is middle text, and is top-centred.
                memo = section.Controls.Add(GRControlType.grctMemoBox); //文本框
                SetHeaderFooterMemoContent(memo, strMiddle, strFont, dOneColumnWidth);
                memo.AsMemoBox.TextAlign = GRTextAlign.grtaTopCenter;
                iHeightLeft = GetTextRows(report.GridReport, strLeft, iOneRowCount);
                iHeightMiddle = GetTextRows(report.GridReport, strMiddle, iOneRowCount);
                iHeightRight = GetTextRows(report.GridReport, strRight, iOneRowCount);
            }
            // The section height follows whichever of the three parts needs the most lines.
            if (iHeightLeft > iMaxHeight)
            {
                iMaxHeight = iHeightLeft;
            }
            if (iHeightMiddle > iMaxHeight)
            {
                iMaxHeight = iHeightMiddle;
            }
            if (iHeightRight > iMaxHeight)
            {
                iMaxHeight = iHeightRight;
            }
            // The right memo is docked right and aligned top right.
            memo = section.Controls.Add(GRControlType.grctMemoBox); //文本框
            SetHeaderFooterMemoContent(memo, strRight, strFont, dOneColumnWidth);
            memo.Dock = GRDockStyle.grdsRight;
            memo.AsMemoBox.TextAlign = GRTextAlign.grtaTopRight;
            memo.AsMemoBox.WordWrap = true;

            section.CanShrink = true;
            // The bottom margin is set to 2 cm on every report that receives a header, subtitle or
            // footer here, overriding the node's MarginBottom.
            tempReport.DesignBottomMargin = 2;
            // Only the subtitle is a report header; marking it to repeat shows it on every page.
            if (section.SectionType == GRSectionType.grstReportHeader)
            {
                (section as IGRReportHeader).RepeatOnPage = true;  //添加重复显示
            }
            if (position == DefineEnum.ReportPosition.HEADER || position == DefineEnum.ReportPosition.SUBTITLE)
            {
                // Headers and subtitles get 0.34 cm per estimated line plus 0.27 cm; for example,
                // 2 lines give 0.95 cm. They may grow but not shrink.
                section.Height = (0.34) * iMaxHeight + 0.27;
                section.CanShrink = false;
                section.CanGrow = true;
                if (position == DefineEnum.ReportPosition.SUBTITLE)
                {
                    // The export twin starts at the subtitle's height;
                    // SetHeaderFooterMemoContent4Export can only have raised it before this point.
                    m_reportSubTitle4Export.Height = m_reportSubTitle.Height;
                }
            }
            else
            {
                // Footers get a fixed 1 cm in landscape or 2 cm in portrait, whatever their text.
                if (isLandscape)
                {
                    section.Height = 1;
                }
                else
                {
                    section.Height = 2;
                }
            }
            if (position == DefineEnum.ReportPosition.HEADER)
            {
                // A header whose three parts are all blank collapses to 0.5 cm.
                if ((strLeft + strMiddle + strRight).Trim() == string.Empty)
                {
                    section.Height = 0.5;
                }
                if (report.ShowPage) //首行仅当单页报表情况下有效,使用 对所有报表起作用的页眉中的页码参数仅仅在普通方式显示有用
                {
                    // The script captures BeginPage once per leaf, guarded by IsSet, and
                    // increments PageID on every header pass; these are the parameters the
                    // page-number expression reads. RefreshSubReport adds BeginPage, PageID and
                    // IsSet before calling this.
                    tempReport.PageHeader.FormatScript = "if(Report.ParameterByName(\"IsSet\").AsInteger==0){" + Environment.NewLine +
                                    "Report.ParameterByName(\"BeginPage\").AsInteger=SystemVarValue(3);}" + Environment.NewLine +
                                    "Report.ParameterByName(\"IsSet\").AsInteger=1;Report.ParameterByName(\"PageID\").AsInteger=Report.ParameterByName(\"PageID\").AsInteger+1";
                }
            }
        }

        /// <summary>
        /// 根据指定的页面宽度,计算一段文本占用的行数
        /// </summary>
        /// <param name="report"></param>
        /// <param name="strContent"></param>
        /// <param name="iOneRowCount"></param>
        /// <returns></returns>
        private int GetTextRows(GridppReport report, string strContent, double iOneRowCount)
        {
            // Page and total placeholders are first replaced with three and four '#' characters,
            // so they count as short numbers rather than as the long engine expressions.
            strContent = strContent.Replace("&[页码]", "###");
            strContent = strContent.Replace("&[总页数]", "####");
            // Parameter references are then replaced with their current values, so the count
            // reflects the text as it will print.
            string strSource = AnalyseHeaderFooterParameter(strContent);
            // A null report gives 1 row without counting.
            if (report == null)
            {
                return 1;
            }
            for (int i = 1; i <= report.Parameters.Count; i++)
            {
                strSource = strSource.Replace("[#" + report.Parameters[i].Name + "#]", report.Parameters[i].Value == null ? "" : report.Parameters[i].Value.ToString());
            }
            int iResults = 0;
            string[] sArray = strSource.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            for (int i = 0; i < sArray.Length; i++)
            {
                int per = 0;
                // Each line needs ceil(bytes / iOneRowCount) rows. For example, a 120-byte line at
                // 57 per row needs 3.
                per = (int)Math.Ceiling(Encoding.Default.GetBytes(sArray[i]).Length / iOneRowCount);
                // Blank lines still count as one row, and the total is at least 1.
                iResults += per == 0 ? 1 : per;
            }
            return iResults == 0 ? 1 : iResults;
        }
        /// <summary>
        /// 根据用户输出的格式规范文本获取该小记呢显示的文本
        /// </summary>
        /// <param name="report">当前要得到格式化文本的报表对象</param>
        /// <param name="strContent">用户输出格式</param>
        /// <returns></returns>
        public string GetReportShowText(GridppReport report, string strContent)
        {
            // Converts user text for the export twin. Page and total placeholders become the &P
            // and &N codes, and parameter references are filled with their current values.
            strContent = strContent.Replace("&[页码]", "[页码]");
            strContent = strContent.Replace("&[总页数]", "[总页数]");
            string strSource = AnalyseHeaderFooterParameter(strContent);
            strSource = strSource.Replace("[页码]", "&P");
            strSource = strSource.Replace("[总页数]", "&N");
            // A null report yields an empty string, which SetHeaderFooterMemoContent treats as
            // nothing to show.
            if (report == null)
            {
                return "";
            }
            for (int i = 1; i <= report.Parameters.Count; i++)
            {
                strSource = strSource.Replace("[#" + report.Parameters[i].Name + "#]", report.Parameters[i].Value == null ? "" : report.Parameters[i].Value.ToString());
            }
            return strSource;
        }
        /// <summary>
        /// 添加空页眉页脚
        /// </summary>
        private void InsertBlankPageHeaderFooter(ReportData report, DefineEnum.ReportPosition position, bool isLandscape = true)
        {
            // Like InsertPageHeaderFooter, but without text: the sections are replaced by empty
            // ones 0.5 cm high. In the subtitle case here, the export twin is not set to hidden.
            GridppReport tempReport = report.m_currentReport;
            IGRSection section = null;//创建标题标头控件
            switch (position)
            {
                case DefineEnum.ReportPosition.HEADER:
                    if (tempReport.PageHeader != null)
                    {
                        tempReport.DeletePageHeader();
                    }
                    section = tempReport.InsertPageHeader();
                    break;
                case DefineEnum.ReportPosition.SUBTITLE:
                    if (m_reportSubTitle != null)
                    {
                        tempReport.DeleteReportHeader(m_reportSubTitle.Name);
                        m_reportSubTitle = null;
                    }
                    m_reportSubTitle = tempReport.InsertReportHeader();
                    section = m_reportSubTitle;
                    section.Name = "ReportHeaderSubTitle";

                    if (m_reportSubTitle4Export != null)
                    {
                        tempReport.DeleteReportHeader(m_reportSubTitle4Export.Name);
                        m_reportSubTitle4Export = null;
                    }
                    //导出副标题
                    m_reportSubTitle4Export = tempReport.InsertReportHeader();
                    m_reportSubTitle4Export.Name = "ReportHeaderSubTitle4Export";
                    m_reportSubTitle4Export.Height = 0.5;
                    break;

                case DefineEnum.ReportPosition.FOOTER:
                    if (tempReport.PageFooter != null)
                    {
                        tempReport.DeletePageFooter();
                    }
                    section = tempReport.InsertPageFooter();
                    break;
                default:
                    return;
            }
            if (section == null) return;
            section.Height = 0.5;
        }

        /// <summary>
        /// 报表增加参数
        /// </summary>
        /// <param name="gridppReport"></param>
        /// <param name="strParameterName"></param>
        /// <param name="gRParameterDataType"></param>
        private static void AddReportParameter(GridppReport gridppReport, string strParameterName, GRParameterDataType gRParameterDataType)
        {
            // Adds the parameter only when no parameter of that name exists, so repeated calls add
            // nothing. An existing parameter keeps its type even if a different type is requested.
            if (gridppReport.Parameters.IndexByName(strParameterName) < 0)
            {
                gridppReport.AddParameter(strParameterName, gRParameterDataType);
            }
        }
        /// <summary>
        /// 报表增加公共参数
        /// </summary>
        /// <param name="gridppReport"></param>
        private static void AddReportPublicParameter(GridppReport gridppReport)
        {
            // These are the parameters that AnalyseHeaderFooterParameter's placeholders and
            // SetReportPublicParameter refer to.
            AddReportParameter(gridppReport, "ProjectCode", GRParameterDataType.grptString);
            AddReportParameter(gridppReport, "ProjectName", GRParameterDataType.grptString);
            AddReportParameter(gridppReport, "BeginPageNo", GRParameterDataType.grptInteger);
            AddReportParameter(gridppReport, "Department", GRParameterDataType.grptString);
            AddReportParameter(gridppReport, "工程集名称", GRParameterDataType.grptString);
        }
        /// <summary>
        /// 链接公共参数
        /// </summary>
        /// <param name="gridppReport"></param>
        /// <param name="project"></param>
        private static void SetReportPublicParameter(GridppReport gridppReport, ProjectEntity project, int iBeginPageNum)
        {
            // Each value is written only when the report defines the parameter and a project is
            // given. A null project leaves all four untouched.
            if (gridppReport.Parameters.IndexByName("ProjectCode") >= 0 && project != null)
            {
                gridppReport.ParameterByName("ProjectCode").AsString = project.BaseInfo.ProjectPropertyInfo.ProjectCode;
            }
            if (gridppReport.Parameters.IndexByName("ProjectName") >= 0 && project != null)
            {
                gridppReport.ParameterByName("ProjectName").AsString = project.BaseInfo.ProjectPropertyInfo.ProjectName;
            }
            if (gridppReport.Parameters.IndexByName("BeginPageNo") >= 0 && project != null)
            {
                gridppReport.ParameterByName("BeginPageNo").AsInteger = iBeginPageNum;
            }
            if (gridppReport.Parameters.IndexByName("Department") >= 0 && project != null)
            {
                string departmentName = "";
                // Department comes from the Rate text of the cover entry named 单位名称, or is empty
                // when there is no such entry.
                CoverEntity cover = project.CoverList.Find(p => p.Name == "单位名称");
                if (cover != null)
                {
                    departmentName = cover.Rate;
                }
                gridppReport.ParameterByName("Department").AsString = departmentName;
            }
        }
        /// <summary>
        /// 报表参数删除
        /// </summary>
        /// <param name="gridppReport"></param>
        /// <param name="strParameterName"></param>
        private static void RemoveReportParameter(GridppReport gridppReport, string strParameterName)
        {
            // Removing a name that is not present does nothing.
            if (gridppReport.Parameters.IndexByName(strParameterName) >= 0)
            {
                gridppReport.Parameters.Remove(strParameterName);
            }
        }


        /// <summary>
        /// 过滤费用名称，成功则修改所修改报表响应表头 ,条件 containStringFilter 包含此字串
        /// </summary>
        public bool ModifyCollectFeeWithFilter(ProjectEntity project, ref HeaderDataEntity virtualRootEntity, string containStringFilter, string notContainStringFilter)
        {
            // Scans the project's fee tables in dictionary order and uses the first table whose
            // label contains containStringFilter and does not contain notContainStringFilter.
            bool bChange = false;
            foreach (KeyValuePair<string, FeeTableTemplate<CollectFeeEntity>> item in project.CollectFeeTable)
            {
                FeeTableTemplate<CollectFeeEntity> feeTable = item.Value;
                DefineEnum.SpecialityType specialityType = project.CollectFeeTable[item.Key].Type;
                DefineEnum.TenderType tenderType = project.CollectFeeTable[item.Key].TenderType;
                string InputName = "";
                // Tender tables are labelled 招标. Others are labelled 建筑 or 安装 by speciality, or
                // left empty. For example, ("建筑", "招标") matches a non-tender BUILD table.
                if (tenderType == DefineEnum.TenderType.TENDER_TYPE)
                {
                    InputName = "招标";
                }
                else
                {
                    switch (specialityType)
                    {
                        case DefineEnum.SpecialityType.BUILD: InputName = "建筑"; break;
                        case DefineEnum.SpecialityType.INSTALL: InputName = "安装"; break;
                        default: break;
                    }
                }
                if (InputName.Contains(containStringFilter) && !InputName.Contains(notContainStringFilter))
                {
                    CollectFeeEntity virtualRootCFE = feeTable.FeeEntity;
                    List<CollectFeeEntity> virtualRootList = new List<CollectFeeEntity>();
                    virtualRootCFE.GetEnumerator(ref virtualRootList, virtualRootCFE.Children);
                    // On a match, the header tree is rebuilt from that table's fee entries, and
                    // only the first match is used.
                    ModifyFeeHeader(virtualRootCFE, ref virtualRootEntity);
                    // Clearing the init flag makes the next InitReport on this leaf run
                    // RefreshReport again with the new header.
                    SetInitFlag(false);
                    bChange = true;
                    break;
                }
            }
            return bChange;
        }
        /// <summary>
        /// 根据规费表结构建表
        /// </summary>
        /// <param name="collectFee"></param>
        /// <param name="virtualRootEntity"></param>
        private void ModifyFeeHeader(CollectFeeEntity collectFee, ref HeaderDataEntity virtualRootEntity)
        {
            // Builds a new tree with fixed 序号 (1.5 cm) and name (3 cm) columns, followed by one
            // right-aligned two-decimal column per fee item, nested as in the fee table.
            HeaderDataEntity virtualRootEntityHead = new HeaderDataEntity();
            HeaderDataEntity headerDataItemCode = new HeaderDataEntity();
            headerDataItemCode.HeaderCode = "1";
            headerDataItemCode.HeaderName = "序号";
            headerDataItemCode.FieldCode = "ITEM_CODE";
            headerDataItemCode.FieldName = "序号";
            headerDataItemCode.Width = 1.5m;
            headerDataItemCode.TextHorizontalAlign = "居中";
            headerDataItemCode.TextVerticalAlign = "居中";
            headerDataItemCode.DataType = "字符串型";
            headerDataItemCode.IsPrint = true;
            HeaderDataEntity headerDataInfo = new HeaderDataEntity();
            headerDataInfo.HeaderCode = "2";
            headerDataInfo.HeaderName = "工程或费用名称";
            headerDataInfo.FieldCode = "ITEM_NAME";
            headerDataInfo.FieldName = "工程或费用名称";
            headerDataInfo.Width = 3;
            headerDataInfo.TextHorizontalAlign = "左对齐";
            headerDataInfo.TextVerticalAlign = "居中";
            headerDataInfo.DataType = "字符串型";
            headerDataInfo.IsPrint = true;

            virtualRootEntityHead.AddChild(headerDataItemCode);
            virtualRootEntityHead.AddChild(headerDataInfo);
            CreateHeaderFromCollectFee(virtualRootEntityHead, collectFee.Children);
            // The caller's ref and the data source's root tree each receive a clone, while
            // SetReportHeader stores the built tree itself in the manager.
            virtualRootEntity = virtualRootEntityHead.Clone() as HeaderDataEntity;
            ReportDataSource.ReportRootHeaderData = virtualRootEntityHead.Clone() as HeaderDataEntity;  //必须重新拷贝HeaderDataEntity否则会影响在软件操作过程中对报表文件的修改意味着原差规费表的修改不作数
            SetReportHeader(virtualRootEntityHead);
        }
        /// <summary>
        /// 过滤费用名称，成功则修改所修改报表响应表头 ,条件 containStringFilter 包含此字串
        /// </summary>
        public bool ModifyCollectFeeTaxWithFilter(ProjectEntity project, ref HeaderDataEntity virtualRootEntity, string containStringFilter, string notContainStringFilter)
        {
            // Same table scan as ModifyCollectFeeWithFilter, but on a match it rewrites titles in
            // the existing tree instead of building a new one.
            bool bChange = false;
            foreach (KeyValuePair<string, FeeTableTemplate<CollectFeeEntity>> item in project.CollectFeeTable)
            {
                FeeTableTemplate<CollectFeeEntity> feeTable = item.Value;
                DefineEnum.SpecialityType specialityType = project.CollectFeeTable[item.Key].Type;
                DefineEnum.TenderType tenderType = project.CollectFeeTable[item.Key].TenderType;
                string InputName = "";
                if (tenderType == DefineEnum.TenderType.TENDER_TYPE)
                {
                    InputName = "招标";
                }
                else
                {
                    switch (specialityType)
                    {
                        case DefineEnum.SpecialityType.BUILD: InputName = "建筑"; break;
                        case DefineEnum.SpecialityType.INSTALL: InputName = "安装"; break;
                        default: break;
                    }
                }
                if (InputName.Contains(containStringFilter) && !InputName.Contains(notContainStringFilter))
                {
                    CollectFeeEntity virtualRootCFE = feeTable.FeeEntity;
                    List<CollectFeeEntity> virtualRootList = new List<CollectFeeEntity>();
                    virtualRootCFE.GetEnumerator(ref virtualRootList, virtualRootCFE.Children);
                    ModifyTaxHeader(virtualRootCFE, ref virtualRootEntity);
                    SetInitFlag(false);
                    bChange = true;
                    break;
                }
            }
            return bChange;
        }

        /// <summary>
        /// 根据规费表结构建表
        /// </summary>
        /// <param name="collectFee"></param>
        /// <param name="virtualRootEntity"></param>
        private void ModifyTaxHeader(CollectFeeEntity collectFee, ref HeaderDataEntity virtualRootEntity)
        {
            // Visits the leaves of the existing tree, skipping the root, and matches each to the
            // fee item whose Name equals the leaf's FieldName.
            List<HeaderDataEntity> virtualRootList = virtualRootEntity.GetEnumerator();
            List<CollectFeeEntity> infoList = collectFee.GetEnumerator();
            for (int i = 0; i < virtualRootList.Count; i++)
            {
                if (virtualRootList[i] == virtualRootEntity)
                {
                    continue;
                }
                if (virtualRootList[i].Children != null && virtualRootList[i].Children.Count > 0)
                {
                    continue;
                }
                CollectFeeEntity position = infoList.Find(p => p.Name == virtualRootList[i].FieldName);
                string Rate = "";
                if (position != null && position.Rate != 100)
                {
                    // A rate other than 100 passes through a double, so a stored 3.50 prints as
                    // 3.5. A FieldName "Insurance" then gets the title "Insurance(3.5%)".
                    Rate = (position.Rate.ToString()).ToDouble().ToString();
                }
                if (Rate.IsBlank())
                {
                    // Without a usable rate, a title containing '(' after its first character is
                    // cut back to the text before it, but only when a matching item was found.
                    int pos = virtualRootList[i].HeaderName.IndexOf("(");
                    if (pos > 0 && position != null)
                        virtualRootList[i].HeaderName = virtualRootList[i].HeaderName.Substring(0, pos);
                }
                else
                {
                    virtualRootList[i].HeaderName = virtualRootList[i].FieldName + "(" + Rate + "%)";
                }
            }
            // The updated tree is stored in the manager as the header data for this code.
            SetReportHeader(virtualRootEntity);
        }
        /// <summary>
        /// 导出前调整页眉页脚
        /// </summary>
        private void AjustHeaderAndFooterToExport()
        {
            // Does nothing without a detail grid. Otherwise it turns off blank-row filling and
            // title repetition, and swaps the subtitle for its export twin.
            if (m_currentReport.DetailGrid == null)
            {
                return;
            }

            //报表页尾不导出
            m_currentReport.DetailGrid.AppendBlankRow = false;
            m_currentReport.DetailGrid.AppendBlankRowAtLast = false;
            if (m_reportHeader != null)
            {
                m_reportHeader.RepeatOnPage = false;
            }
            if (m_reportSubTitle != null && m_reportSubTitle4Export != null)
            {
                m_reportSubTitle.Visible = false;
                m_reportSubTitle4Export.Visible = true;
            }
            // Whole sections are hidden here, whereas SetPageHeaderOrFooterVisible only toggles
            // their controls.
            IGRPageHeader pageHeader = m_currentReport.PageHeader;
            if (pageHeader != null)
            {
                pageHeader.Visible = false;
            }
            IGRPageFooter pageFooter = m_currentReport.PageFooter;
            if (pageFooter != null)
            {
                pageFooter.Visible = false;
            }

        }
        /// <summary>
        /// 获取指定报表记录集的每一列集合
        /// </summary>
        /// <returns></returns>
        private List<string> GetDetailGridColName()
        {
            // Lists the names of visible columns in grid order, using 1-based indexes. Columns
            // hidden by IsPrint are skipped, so the export twin aligns only to printed columns.
            List<string> list = new List<string>();
            for (int i = 1; i <= m_currentReport.DetailGrid.Columns.Count; i++)
            {
                if (m_currentReport.DetailGrid.Columns[i].Visible)
                {
                    list.Add(m_currentReport.DetailGrid.Columns[i].Name);
                }
            }
            return list;
        }
        /// <summary>
        /// 在原GridReport基础上重置页眉页脚等表头信息
        /// </summary>
        private void ResetHeaderAndFooter()
        {
            // Reverses AjustHeaderAndFooterToExport: the title repeats on each page again, blank
            // rows return, the subtitle is shown and its twin hidden, and the page header and
            // footer become visible.
            if (m_reportHeader != null)
            {
                m_reportHeader.RepeatOnPage = true;
            }
            if (m_currentReport != null && m_currentReport.DetailGrid != null)
            {
                m_currentReport.DetailGrid.AppendBlankRow = true;
                m_currentReport.DetailGrid.AppendBlankRowAtLast = true;
            }
            if (m_reportSubTitle != null && m_reportSubTitle4Export != null)
            {
                m_reportSubTitle.Visible = true;
                m_reportSubTitle4Export.Visible = false;
            }
            IGRPageHeader pageHeader = m_currentReport.PageHeader;
            if (pageHeader != null)
            {
                pageHeader.Visible = true;
            }
            IGRPageFooter pageFooter = m_currentReport.PageFooter;
            if (pageFooter != null)
            {
                pageFooter.Visible = true;
            }
        }
        /// <summary>
        /// 设置冻结列
        /// </summary>
        /// <param name="section"></param>
        /// <param name="firstColumnName"></param>
        /// <param name="lastColumnName"></param>
        private void SetAlignColumn(IGRSection section, string firstColumnName, string lastColumnName)
        {
            // Left-docked memo boxes align to the first column and right-docked ones to the last,
            // both with wrapping turned off. Controls docked any other way are left alone.
            foreach (IGRControl control in section.Controls)
            {
                if (control.Dock == GRDockStyle.grdsLeft)
                {
                    // A control docked left or right must be a memo box, or AsMemoBox fails here.
                    control.AsMemoBox.WordWrap = false;
                    control.AsMemoBox.AlignColumn = firstColumnName;
                }
                else if (control.Dock == GRDockStyle.grdsRight)
                {
                    control.AsMemoBox.WordWrap = false;
                    control.AsMemoBox.AlignColumn = lastColumnName;
                }
            }
        }
        /// <summary>
        /// 循环把规费表表头内容插入到虚拟表头中
        /// </summary>
        /// <param name="header"></param>
        /// <param name="list"></param>
        private void CreateHeaderFromCollectFee(HeaderDataEntity header, DataList<CollectFeeEntity> list)
        {
            foreach (var item in list)
            {
                HeaderDataEntity children = new HeaderDataEntity();
                // Each node gets a new GUID as its code, so codes are unique but change on every
                // rebuild.
                children.HeaderCode = Guid.NewGuid().ToString();
                // A rate other than 100 appears in the title; for example, rate 5 gives
                // "Name(5%)".
                if (item.Rate != 100 && item.Rate.ToString().Trim().Length > 0)
                {
                    children.HeaderName = item.Name + "(" + item.Rate.ToString() + "%)";
                }
                else
                {
                    children.HeaderName = item.Name;
                }
                children.FieldCode = item.Code;
                children.FieldName = item.Name;
                children.Width = 2;
                children.TextHorizontalAlign = "右对齐";
                children.TextVerticalAlign = "居中";
                children.DataType = "数字";
                children.DigitBits = 2;
                children.IsPrint = true;
                header.AddChild(children);
                // The recursion mirrors the depth of the fee tree in the header tree.
                CreateHeaderFromCollectFee(children, item.Children);
            }
        }
        /// <summary>
        /// 分析报表页眉页脚参数 帮助设置报表页眉页脚的内容
        /// </summary>
        /// <param name="oldString">原内容</param>
        /// <returns>替换之后的内容</returns>
        private string AnalyseHeaderFooterParameter(string oldString)
        {
            string strResult = oldString;
            if (!IsExportMode)
            {
                // Outside export, the page number is BeginPage + PageID − StartPageNum +
                // BeginPageNo − 2. For example, 5, 1, 3 and 1 give 2.
                strResult = strResult.Replace("&[页码]", "[#BeginPage+PageID-StartPageNum+BeginPageNo-2#]");
                strResult = strResult.Replace("&[总页数]", "[#SystemVar(PageCount)-PageCount+BeginPageNo-1#]");
            }
            else
            {
                // Export mode builds the number from SystemVar(PageNumber) and the total from
                // PageCount instead.
                strResult = strResult.Replace("&[页码]", "[#SystemVar(PageNumber)+StartPageNum+BeginPageNo-2#]");

                strResult = strResult.Replace("&[总页数]", "[#PageCount+BeginPageNo-1#]");
            }

            // Project code, project name, department and project-set name map to the parameters
            // that AddReportPublicParameter creates.
            strResult = strResult.Replace("&[工程编号]", "[#ProjectCode#]");
            strResult = strResult.Replace("&[工程名称]", "[#ProjectName#]");
            strResult = strResult.Replace("&[单位名称]", "[#Department#]");
            strResult = strResult.Replace("&[工程集文件名称]", "[#工程集名称#]");
            return strResult;
        }
        /// <summary>
        /// 删除页数参数
        /// </summary>
        /// <param name="oldStr"></param>
        /// <returns></returns>
        private string DeletePageParameter(string oldStr)
        {
            // Removes the page and total placeholders; used for the title and subtitle texts.
            string strResult = oldStr;
            strResult = strResult.Replace("&[页码]", "");
            strResult = strResult.Replace("&[总页数]", "");
            return strResult;
        }
        /// <summary>
        /// 替换PageCount计算为AllPageCount参数
        /// </summary>
        /// <param name="report"></param>
        private void replacePageCountParameter(GridppReport report)
        {
            // Every memo box in the page header, page footer and each report header has both
            // total-page expressions replaced with AllPageCount + BeginPageNo − 1.
            if (report.PageHeader != null)
            {
                foreach (IGRControl item in report.PageHeader.Controls)
                {
                    if (item.ControlType == GRControlType.grctMemoBox)
                    {
                        IGRMemoBox memo = item.AsMemoBox;
                        if (memo == null || memo.Text == null)
                        {
                            continue;
                        }
                        memo.Text = memo.Text.Replace("[#SystemVar(PageCount)-PageCount+BeginPageNo-1#]", "[#AllPageCount+BeginPageNo-1#]");
                        memo.Text = memo.Text.Replace("[#PageCount+BeginPageNo-1#]", "[#AllPageCount+BeginPageNo-1#]");
                    }
                }
            }
            if (report.PageFooter != null)
            {
                foreach (IGRControl item in report.PageFooter.Controls)
                {
                    if (item.ControlType == GRControlType.grctMemoBox)
                    {
                        IGRMemoBox memo = item.AsMemoBox;
                        if (memo == null || memo.Text == null)
                        {
                            continue;
                        }
                        memo.Text = memo.Text.Replace("[#SystemVar(PageCount)-PageCount+BeginPageNo-1#]", "[#AllPageCount+BeginPageNo-1#]");
                        memo.Text = memo.Text.Replace("[#PageCount+BeginPageNo-1#]", "[#AllPageCount+BeginPageNo-1#]");
                    }
                }
            }
            // Report headers are indexed from 1 in the engine, hence i + 1.
            for (int i = 0; i < report.ReportHeaderCount; i++)
            {
                foreach (IGRControl item in report[(object)(i + 1)].Controls)
                {
                    if (item.ControlType == GRControlType.grctMemoBox)
                    {
                        IGRMemoBox memo = item.AsMemoBox;
                        if (memo == null || memo.Text == null)
                        {
                            continue;
                        }
                        memo.Text = memo.Text.Replace("[#SystemVar(PageCount)-PageCount+BeginPageNo-1#]", "[#AllPageCount+BeginPageNo-1#]");
                        memo.Text = memo.Text.Replace("[#PageCount+BeginPageNo-1#]", "[#AllPageCount+BeginPageNo-1#]");
                    }
                }
            }
        }
        /// <summary>
        /// 设置报表页眉页脚控件内容
        /// </summary>
        /// <param name="iGRControl"></param>
        /// <param name="content"></param>
        /// <param name="strFont"></param>
        /// <param name="dWidth"></param>
        private void SetHeaderFooterMemoContent(IGRControl iGRControl, string content, string strFont, double dWidth)
        {
            try
            {
                // Places a memo box docked left with top-left text. Callers re-dock or re-align it
                // afterwards when they need something else.
                iGRControl.AsMemoBox.Text = AnalyseHeaderFooterParameter(content);
                iGRControl.Dock = GRDockStyle.grdsLeft;
                iGRControl.AsMemoBox.WordWrap = true;
                iGRControl.Width = dWidth;
                iGRControl.AsMemoBox.CanShrink = true;
                iGRControl.AsMemoBox.TextAlign = GRTextAlign.grtaTopLeft;
                SetReportFont(iGRControl.Font, strFont);
            }
            catch (Exception E2)
            {
                PopMessage.WriteLog(E2);
            }
        }
        /// <summary>
        /// Excel导出独家页眉
        /// </summary>
        /// <param name="strLeft"></param>
        /// <param name="strMiddle"></param>
        /// <param name="strRight"></param>
        /// <param name="strFont"></param>
        /// <param name="iOneRowCount"></param>
        private void SetHeaderFooterMemoContent4Export(string strLeft, string strMiddle, string strRight, string strFont, double iOneRowCount)
        {
            // Mirrors the on-screen layout for the export twin. With no middle text, the left part
            // doubles its line budget; otherwise left and middle each get one column's budget.
            if (strMiddle.IsBlank())
            {
                SetHeaderFooterMemoContent(strLeft, strFont, (int)Position.Left, iOneRowCount * 2);
            }
            else
            {
                SetHeaderFooterMemoContent(strLeft, strFont, (int)Position.Left, iOneRowCount);
                SetHeaderFooterMemoContent(strMiddle, strFont, (int)Position.Middle, iOneRowCount);
            }
            // The right part is attempted in every case, and blank text returns early inside the
            // call.
            SetHeaderFooterMemoContent(strRight, strFont, (int)Position.Right, iOneRowCount);
        }
        /// <summary>
        /// 设置报表页眉页脚控件内容
        /// </summary>
        /// <param name="content"></param>
        /// <param name="strFont"></param>
        /// <param name="position"></param>
        /// <param name="iOneRowCount"></param>
        private void SetHeaderFooterMemoContent(string content, string strFont, int position, double iOneRowCount)
        {
            // Each line of text becomes a 0.4 cm memo box, stacked downward and aligned to a grid
            // column: the first column for the left part, the middle column for the middle part,
            // the last column for the right part.
            try
            {
                if (content.IsBlank())
                {
                    return;
                }
                // Nothing is added before the twin section and the detail grid exist.
                if (m_currentReport == null || m_currentReport.DetailGrid == null || m_reportSubTitle4Export == null)
                {
                    return;
                }
                List<string> detailGridColName = GetDetailGridColName();
                //取此条件判断是不是规范大纲，其他的报表暂时不进此逻辑
                if (detailGridColName.Count <= 0)
                {
                    return;
                }
                string strColumnName = "";
                GRTextAlign align = GRTextAlign.grtaTopLeft;
                if (position == (int)Position.Left)
                {
                    align = GRTextAlign.grtaTopLeft;
                    strColumnName = detailGridColName[0];
                }
                else if (position == (int)Position.Middle)
                {
                    align = GRTextAlign.grtaTopCenter;
                    // The middle column is at index floor(n / 2); for example, 5 visible columns
                    // give index 2. With 1 or 2 columns that index would be the first or the last,
                    // so the middle part is skipped.
                    int iMerge = (int)Math.Floor(detailGridColName.Count / 2.00);
                    if (iMerge == 0 || iMerge >= detailGridColName.Count - 1)
                    {
                        return;
                    }
                    strColumnName = detailGridColName[iMerge];
                }
                else if (position == (int)Position.Right)
                {
                    align = GRTextAlign.grtaTopRight;
                    strColumnName = detailGridColName[detailGridColName.Count - 1];
                }
                // The text is resolved through GetReportShowText, which fills in parameter values
                // and page codes.
                string strSource = GetReportShowText(m_currentReport, content);
                if (strSource.IsBlank())
                {
                    return;
                }
                string[] sArray = strSource.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                double dControlHeight = 0;
                DataTable tempTable = new DataTable();
                tempTable.Columns.Add("Content", typeof(string));
                int iPositionCount = 0;
                for (int i = 0; i < sArray.Length; i++)
                {
                    // tempTable is cleared for each source line, so rows from the previous line
                    // are not added twice.
                    tempTable.Clear();
                    // CommonParameter.SplitStringToLine breaks each source line into rows using
                    // the iOneRowCount budget.
                    ReportManager.CommonParameter.SplitStringToLine(tempTable, sArray[i], iOneRowCount.ToString().ToInt());
                    for (int j = 0; j < tempTable.Rows.Count; j++)
                    {
                        IGRControl iGRControl = m_reportSubTitle4Export.Controls.Add(GRControlType.grctMemoBox); //文本框
                        // iPositionCount runs across all lines of this part, so the boxes sit 0.4
                        // cm apart; three rows are placed at 0, 0.4 and 0.8 cm.
                        iGRControl.Top = iPositionCount * 0.40;
                        iPositionCount++;
                        iGRControl.Height = 0.4;
                        iGRControl.AsMemoBox.Text = tempTable.Rows[j]["Content"].ToString();
                        // Aligning to a grid column puts the text in that column's cell in Excel
                        // output.
                        iGRControl.AlignColumn = strColumnName;
                        iGRControl.AsMemoBox.WordWrap = false;
                        iGRControl.AsMemoBox.CanShrink = false;
                        iGRControl.AsMemoBox.TextAlign = align;
                        SetReportFont(iGRControl.Font, strFont);
                    }
                }
                // The twin's height only grows. It becomes the larger of its current height and
                // rows × 0.4 + 0.1, for example 1.3 cm for 3 rows.
                dControlHeight = iPositionCount * 0.40 + 0.1;
                if (dControlHeight < 0.4)
                {
                    dControlHeight = 0.4;
                }
                if (m_reportSubTitle4Export.Height < dControlHeight)
                {
                    m_reportSubTitle4Export.Height = dControlHeight;
                }
            }
            catch (Exception E2)
            {
                PopMessage.WriteLog(E2);
            }
        }
        /// <summary>
        /// 获取页码位置
        /// </summary>
        private enum Position
        {
            Left,
            Middle,
            Right
        }
        /// <summary>
        /// 按字体格式字符串设置报表字体
        /// </summary>
        /// <param name="iGRFont"></param>
        /// <param name="strFont"></param>
        private void SetReportFont(IGRFont iGRFont, string strFont)
        {
            try
            {
                // Parses the string with FontConverter and copies name, bold, size, underline and
                // strikeout.
                FontConverter fontConverter = new FontConverter();
                object conFont = fontConverter.ConvertFromString(strFont);
                if (iGRFont == null)
                {
                    return;
                }
                if (conFont != null && conFont as Font != null)
                {
                    Font font = conFont as Font;
                    iGRFont.Name = font.Name;
                    iGRFont.Bold = font.Bold;
                    iGRFont.Point = font.Size;
                    iGRFont.Underline = font.Underline;
                    iGRFont.Strikethrough = font.Strikeout;
                }
                else
                {
                    // When parsing gives no Font, the default 宋体 at 9 pt is applied.
                    iGRFont.Name = m_fontName;
                    iGRFont.Point = m_fontSize;
                }

            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// 获取报表文件中字体的最大值
        /// </summary>
        /// <returns></returns>
        public float GetReportFontSize()
        {
            // Returns the content font size of the widest detail column, or 9 when there is no
            // grid or no columns.
            float iFontSize = 9;
            if (m_currentReport == null || m_currentReport.DetailGrid == null)
            {
                return iFontSize;
            }
            double currentColumnWidth = 0;
            for (int i = 0; i < m_currentReport.DetailGrid.Columns.Count; i++)
            {
                // Only a strictly wider column replaces the current pick, so among equal widths
                // the first column wins.
                if (m_currentReport.DetailGrid.Columns[i + 1].Width > currentColumnWidth)
                {
                    iFontSize = m_currentReport.DetailGrid.Columns[i + 1].ContentCell.Font.Point;
                    currentColumnWidth = m_currentReport.DetailGrid.Columns[i + 1].Width;
                }
            }
            return iFontSize;
        }

        /// <summary>
        /// 根据字号获取一行可以展示的字符串数
        /// </summary>
        /// <param name="fFontSize"></param>
        /// <returns></returns>
        private int GetOneRowStrCount(float fFontSize)
        {
            // Maps a font size to characters per line in bands: up to 9 gives 148, up to 10 gives
            // 127, up to 12 gives 111, up to 14 gives 89, up to 16 gives 81, up to 18 gives 74,
            // and larger sizes give 64. For example, 11 pt falls in the up-to-12 band and gives
            // 111.
            if (fFontSize <= 9)
            {
                return 148;
            }
            else if (fFontSize <= 10)
            {
                return 127;
            }
            else if (fFontSize <= 12)
            {
                return 111;
            }
            else if (fFontSize <= 14)
            {
                return 89;
            }
            else if (fFontSize <= 16)
            {
                return 81;
            }
            else if (fFontSize <= 18)
            {
                return 74;
            }
            else
            {
                return 64;
            }
        }
    }
}
