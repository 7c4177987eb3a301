/*
 * Keeps a project's reports inside a package file: a custom and a default header manager, plus a
 * tree of ReportData rooted at rootReport. Open creates the ZipFileHelper, may copy missing
 * templates into the package, then loads the headers and the report list, which LoadXmlStorage
 * turns into the tree. Save writes the headers and list back. AddReport, AddReportByZip and
 * AddReportByReportHeader merge new headers and report nodes into the loaded state. The rush
 * repair bill methods read and write one buffer entry whose name is derived from a code. Open must
 * run first, because m_zipFile, DynamicReport and DefaultReportManager are only created on that
 * path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Base.BaseData;
using Base.BaseInterface;
using Base.BaseSetting;
using Data.DataAccess;
using Model.ProjectModel;
using Model.ProjectReportModel.BillProjectReport;
using Model.ProjectReportModel.ImpProjectReport;
using Model.ProjectReportModel.MainProjectReport;
using Model.ProjectReportModel.RationProjectReport;

namespace Model.ProjectReportModel
{
    /// <summary>
    /// 报表管理对象
    /// </summary>
    public class ReportDataManager : XmlStorageBase, IReportHandle
    {
        /// <summary>
        ///  报表所在的压缩文件目录中的节点名称
        /// </summary>
        private const string DictionaryName = "报表";
        
        /// <summary>
        /// Xml存储节点名
        /// </summary>
        private const string NodeName = "REPORT_ROOT";

        /// <summary>
        /// 抢修单
        /// </summary>
        public const string RUSH_REPAIR_BILL = "RushRepairBill";

        /// <summary>
        /// 动态报表列表（文件中有保存信息）
        /// </summary>
        public DynamicReportManager DynamicReport = null;

        /// <summary>
        /// 默认的动态报表列表
        /// </summary>
        public DynamicReportManager DefaultReportManager = null;

        /// <summary>
        /// 根节点的报表
        /// </summary>
        public ReportData m_rootReport = null;

        /// <summary>
        /// 根节点的报表
        /// </summary>
        public ReportData rootReport
        {
            // Returns the field directly, with no lazy creation.
            get { return m_rootReport; }
            set
            {
                // The previous tree is closed before the new one is stored; the constructor's
                // first assignment skips this because the field starts null.
                if (m_rootReport != null)
                {
                    m_rootReport.Close();
                }
                m_rootReport = value;
            }
        }

        /// <summary>
        /// 注释
        /// </summary>
        public string Comment = "";

        /// <summary>
        /// Created in the constructor with this manager passed in, so it is not null after
        /// construction.
        /// </summary>
        private CommonParameters m_commonParameter;
        /// <summary>
        /// 声明通用的参数（表头常用的参数）
        /// </summary>
        public CommonParameters CommonParameter
        {
            get { return m_commonParameter; }
            set { m_commonParameter = value; }
        }

        /// <summary>
        /// Created only in Open. Save and SaveSettlement return false while it is null,
        /// LoadRushRepairBill dereferences it without a check, and SaveRushRepairBill turns the
        /// resulting exception into false.
        /// </summary>
        private ZipFileHelper m_zipFile = null;

        /// <summary>
        /// zip文件对象
        /// </summary>
        public ZipFileHelper ZipFile
        {
            get { return m_zipFile; }
        }

        /// <summary>
        /// 是否刷新
        /// </summary>
        public bool Reflush = false;

        /// <summary>
        /// 对应的工程文件的对象
        /// </summary>
        private ProjectEntity m_project;

        /// <summary>
        /// 对应的工程文件的对象
        /// </summary>
        public ProjectEntity Project
        {
            get { return m_project; }
            set { m_project = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReportDataManager()
        {
            // The root report and the common parameters both receive this manager, so each can
            // reach the zip helper and project through it.
            rootReport = new ReportData(this);
            this.CommonParameter = new CommonParameters(this);
        }

        /// <summary>
        /// 打印预览初始化空的报表
        /// </summary>
        /// <param name="isPrint"></param>
        public void InitEmptyReport(bool isPrint)
        {
            // Delegates to the root report, which decides how an empty report is prepared for
            // preview or print.
            rootReport.InitEmptyReport(isPrint);
        }

        /// <summary>
        /// 设置初始化报表的标志
        /// </summary>
        /// <param name="isInit"></param>
        public void SetInitReportFlag(bool isInit)
        {
            // Only stores the flag; nothing in this class reads Reflush.
            Reflush = isInit;
        }

        /// <summary>
        /// 打开
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool Open(string path, bool isCompressed)
        {
            // The helper is built once and reused, so later Open calls keep the isCompressed value
            // from the first call.
            if (m_zipFile == null)
            {
                m_zipFile = new ZipFileHelper(DictionaryName, isCompressed);
            }
            // Both names point at the same package, so later reads and writes go to the file that
            // was opened.
            this.ZipFile.CompressFileName = path;
            this.ZipFile.SaveZipFileName = path;
            // Templates are merged only when a project with a known soft type is attached; this
            // rewrites the package at path before any header is read from it.
            if (Project != null && (Project.BaseInfo.SoftType != DefineEnum.SoftType.UNKNOW_TYPE)) FixProjectReportTemplates(path);
            // A header failure stops before the list is read; otherwise the result is whether the
            // report list loaded.
            if (!LoadReportHeadData("默认报表表头.binary"))
            {
                return false;
            }
            return LoadReportList("报表列表.binary");
        }

        /// <summary>
        /// 加载报表表头
        /// </summary>
        /// <param name="reportHeadName"></param>
        public bool LoadReportHeadData(string reportHeadName, bool convert = false)
        {
            // A fresh manager on each call discards any custom headers loaded earlier.
            DynamicReport = new DynamicReportManager();
            bool isConvert = false;
            // With convert set, the custom header entry is skipped and reportHeadName is loaded
            // into DynamicReport directly.
            if (convert)
            {//用工程原有的默认报表进行格式转换
                isConvert = true;
            }
            else
            {
                // SourceFileName is set before each LoadReport call, which receives only the
                // helper; the custom header is tried first, and a failure falls back to
                // reportHeadName.
                ZipFile.SourceFileName = "自定义报表表头.binary";
                if (!DynamicReport.LoadReport(ZipFile))
                {
                    isConvert = true;
                }
            }
            if (isConvert)
            {
                ZipFile.SourceFileName = reportHeadName;
                // Only the fallback load can fail the method: it shows a popup naming the missing
                // entry and returns false.
                if (!DynamicReport.LoadReport(ZipFile))
                {
                    PopMessage.PopupMessage("找不到文件: " + ZipFile.SourceFileName, true);
                    return false;
                }
            }
            // The default header manager is reloaded from reportHeadName each time, but its
            // LoadReport result is not checked, so success depends only on DynamicReport.
            DefaultReportManager = new DynamicReportManager();
            ZipFile.SourceFileName = reportHeadName;
            DefaultReportManager.LoadReport(ZipFile);
            return true;
        }

        /// <summary>
        /// 加载报表列表
        /// </summary>
        /// <param name="reportListName"></param>
        public bool LoadReportList(string reportListName)
        {
            // A missing or unreadable list entry gives a null document and returns false.
            XmlDocumentExtend document = ZipFile.GetDocument(reportListName);
            if (null == document)
            {
                return false;
            }
            // LoadXmlStorage checks the root name and rebuilds the tree from it.
            if (!LoadXmlStorage(document.GetRootNode()))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public bool Close()
        {
            // Returns whatever closing the root report returns.
            return rootReport.Close();
        }

        /// <summary>
        /// 保存到压缩文件
        /// </summary>
        /// <param name="path"></param>
        public bool Save(string path, string compressFilePath, bool isCompressed)
        {
            // Without a prior Open there is no helper, so nothing is written and the method
            // returns false.
            if (m_zipFile == null)
            {
                return false;
            }
            this.ZipFile.SaveZipFileName = path;
            this.ZipFile.CompressFileName = compressFilePath;
            // DynamicReport is saved as the custom header and DefaultReportManager as the default
            // header; both must have been created by LoadReportHeadData. Their results are
            // ignored, so the return value reflects only the list save.
            ZipFile.SourceFileName = "自定义报表表头.binary";
            DynamicReport.SaveReport(ZipFile);
            ZipFile.SourceFileName = "默认报表表头.binary";
            DefaultReportManager.SaveReport(ZipFile);
            // The tree is serialized into a fresh node, which becomes the root of the saved list
            // document.
            XmlDocumentExtend doc = new XmlDocumentExtend();
            XmlNodeExtend node = new XmlNodeExtend();
            if (this.SaveXmlStorage(node))
            {
                doc.SetRootNode(node);
                if (ZipFile.SaveDocument("报表列表.binary", doc))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 保存到结算压缩文件
        /// </summary>
        /// <param name="path"></param>
        public bool SaveSettlement(string path, string compressFilePath, bool isCompressed)
        {
            // Same sequence as Save, except that only DynamicReport is written, under the
            // settlement header name, and the list goes to the settlement list entry.
            if (m_zipFile == null)
            {
                return false;
            }
            this.ZipFile.SaveZipFileName = path;
            this.ZipFile.CompressFileName = compressFilePath;
            ZipFile.SourceFileName = "结算默认报表表头.binary";
            DynamicReport.SaveReport(ZipFile);
            XmlDocumentExtend doc = new XmlDocumentExtend();
            XmlNodeExtend node = new XmlNodeExtend();
            if (this.SaveXmlStorage(node))
            {
                doc.SetRootNode(node);
                if (ZipFile.SaveDocument("结算报表列表.binary", doc))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// 从Xml文档中加载数据，执行的过程包括参数的检查和Xml结构的解析
        /// </summary>
        /// <param name="node">数据存储对应的Xml节点</param>
        /// <returns>加载数据正常返回true，否则返回false</returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Any other root name is rejected before Comment is touched.
            if (!node.Name.Equals(NodeName))
            {
                return false;
            }
            // Comment is replaced before the ITEM child is checked, so a node without ITEM still
            // changes Comment yet returns false.
            Comment =node.GetAttribute("注释");
            // Only the first ITEM child is loaded into the root report; any further ITEM siblings
            // are not read.
            XmlNodeExtend root = node.GetFirstChildByName("ITEM");
            if (root != null)
            {
                return rootReport.LoadXmlStorage(root);
            }
            return false;
        }

        /// <summary>
        /// 保存数据到Xml文档中，执行的过程包括参数的检查和Xml结构的建立
        /// </summary>
        /// <param name="node">数据存储对应的Xml节点</param>
        /// <returns>保存数据正常返回true，否则返回false</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // The root name written here is the one LoadXmlStorage and AddReportData require.
            node.Name = NodeName;
            if (null != m_project)
            {
                // With a project attached, Comment is recomputed from its type; without one, the
                // last loaded or assigned Comment is written.
                this.Comment = ReportCommonFunctions.GetProjectTypeString(m_project);
            }
            node.SetAttribute("注释", this.Comment);
            XmlNodeExtend rootNode = new XmlNodeExtend();
            if (rootReport.SaveXmlStorage(rootNode))
            {
                // The result is whether the serialized tree could be attached under the root node.
                return node.AddChild(rootNode);
            }
            return false;
        }

        /// <summary>
        /// 根据Code获取其实例对象
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public ProjectReportBaseEntity GetDynamicReportInstanceByCode(string code)
        {
            try
            {
                // Searches the flattened tree for the first automatic report whose data source has
                // the given code. Any exception during the search shows a popup with the code, is
                // logged, and yields null.
                ReportData d =
                rootReport.GetEnumerator().Find(p => p.IsAutoReport && p.ReportDataSource.Code == code);
                if (null == d) return null;
                return d.ReportDataSource;
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("编码为:" + code + "的动态报表找不到", true);
                PopMessage.WriteLog(ex);
                return null;
            }
        }

        /// <summary>
        /// 检查是否有类的实例（有返回 true，没有返回false）
        /// </summary>
        /// <returns></returns>
        public bool CheckReportClass(ReportData pandect, string newReportName)
        {
            //是否有对应的动态报表对象
            string strRealName = newReportName;
            if (strRealName != newReportName)
            {
                var reports = pandect.GetEnumerator().Find(p => p.Code == strRealName);
                if (reports != null)
                {
                    return true;
                }
            }

            return false;
        }

        #region 抢修单相关

        /// <summary>
        /// 获取抢修单新的DataTable
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public DataTable GetRushRepairBill(string code = "")
        {
            // An empty table is returned when no stream is found, so callers get a DataTable
            // rather than null.
            DataTable dt = new DataTable();
            MemoryStream ms = this.LoadRushRepairBill(code);
            if (ms != null)
            {
                // C1FlexGridHelper turns the stored grid stream into the table.
                dt = C1FlexGridHelper.GetFlexDataToDataTable(ms);
            }
            return dt;
        }

        /// <summary>
        /// 通过流对象获取DataTable
        /// </summary>
        /// <param name="ms"></param>
        /// <returns></returns>
        public DataTable GetRushRepairBillByMS(MemoryStream ms)
        {
            // Same conversion as GetRushRepairBill, but for a stream the caller already holds.
            DataTable dt = new DataTable();
            if (ms != null)
            {
                dt = C1FlexGridHelper.GetFlexDataToDataTable(ms);
            }
            return dt;
        }

        /// <summary>
        /// 获抢修单的Stream
        /// </summary>
        /// <returns></returns>
        public MemoryStream LoadRushRepairBill(string code = "")
        {
            // The entry name is GetFileName(code) plus the report user file extension; for
            // example, code "A1" gives "A1_RushRepairBill" followed by that extension.
            MemoryStream ms = m_zipFile.GetBuffer(GetFileName(code) + SystemPath.REPORT_USER_FILE_TYPE);
            return ms;
        }

        /// <summary>
        /// 保存抢修单到压缩包
        /// </summary>
        /// <returns></returns>
        public bool SaveRushRepairBill(MemoryStream memoryStream, string code = "")
        {
            try
            {
                // The bytes are copied out first because the caller's stream is disposed here, so
                // the caller must not use it afterwards.
                byte[] buffer = memoryStream.ToArray().Clone() as byte[];
                memoryStream.Dispose();
                memoryStream.Close();
                // The bill is written to the package last set as CompressFileName, which after
                // Open is the opened path.
                m_zipFile.SaveZipFileName = m_zipFile.CompressFileName; //指定保存抢修单的工程
                // Any failure, including a null stream or a missing helper, lands in the catch and
                // returns false.
                m_zipFile.SaveBuffer(GetFileName(code) + SystemPath.REPORT_USER_FILE_TYPE, buffer);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public string GetFileName(string code)
        {
            // Every code for which IsNotBlank is false maps to the shared base name, so those
            // bills all use one entry.
            if (code.IsNotBlank())
            {
                return code + "_" + RUSH_REPAIR_BILL;
            }
            else
            {
                return RUSH_REPAIR_BILL;
            }
        }
        #endregion




        /// <summary>
        /// 用 工程模板中的报表模板 用一下两个模板对 压缩包中的 自定义报表模板  进行升级
        /// </summary>
        /// <param name="path"></param>
        public void FixProjectReportTemplates(string path)
        {
            // Lists the entries already in the package, then gathers resource and template files
            // from the project's template folder that are not yet in it.
            IList<string> pathList = ZipUtil.ReadFileList(path, this.ZipFile.Password);
            string dir = ReportCommonFunctions.GetReportTemplateDirectoryByProject(this.m_project);
            string[] resourcePaths = Directory.GetFiles(dir, "*"+SystemPath.RESOURCE_FILE_TYPE);
            string[] filePaths = Directory.GetFiles(dir, "*" + SystemPath.REPORT_Template_FILE_TYPE);
            List<string> lst = new List<string>();
            foreach (var dllPath in resourcePaths)
            {
                var fileName = Path.GetFileName(dllPath);
                var num = pathList.Where(p => p == fileName);
                // A file whose name is already an entry is skipped, so existing templates in the
                // package are never overwritten.
                if (0 < num.Count()) continue;
                // The Contains check keeps a file listed once even if both extension patterns
                // match it.
                if (!lst.Contains(dllPath)) lst.Add(dllPath);
            }
            foreach (var dllPath in filePaths)
            {
                var fileName = Path.GetFileName(dllPath);
                var num = pathList.Where(p => p == fileName);
                if (0 < num.Count()) continue;
                if (!lst.Contains(dllPath)) lst.Add(dllPath);
            }
            // With nothing missing, the package is left untouched and not rebuilt.
            if (lst.Count == 0) return;//没有需要更新的模版直接退出
            //重建压缩文件
            if (!ZipUtil.RebuildCompressFile(path, null)) return;
            // Each missing file is read whole into memory and written under the folder named by
            // DictionaryName; a failed rebuild above returns before any of these writes.
            foreach (var dllPath in lst)
            {
                var fileName = Path.GetFileName(dllPath);
                var reportTem = File.ReadAllBytes(dllPath);
                MemoryStream ms = new MemoryStream(reportTem);
                ZipUtil.WriteMemoryStream(path,@"报表\" + fileName, ms);
            }
        }

        /// <summary>
        /// 添加报表心报表头报表列表
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        public bool AddReport(string dir, List<string> activeList = null)
        {
            // Merges reports from a folder. The default header file is required; the custom header
            // file is optional.
            XmlDocumentExtend reportHead = new XmlDocumentExtend();
            bool res = reportHead.Load(dir + "\\自定义报表表头.binary", false);
            XmlDocumentExtend defaultReportHead = new XmlDocumentExtend();
            bool defaultRes = defaultReportHead.Load(dir + "\\默认报表表头.binary", false);
            if (!defaultRes)
            {
                return false;
            }
            // Both header managers must already exist from LoadReportHeadData. When the custom
            // header is missing, DynamicReport receives the default header instead.
            DefaultReportManager.AddReportHeader(defaultReportHead, activeList);//默认的
            if (res)
            {
                DynamicReport.AddReportHeader(reportHead, activeList);
            }
            else
            {
                DynamicReport.AddReportHeader(defaultReportHead, activeList);
            }
            XmlDocumentExtend reportDocument = new XmlDocumentExtend();
            // The load result is not checked; AddReportData then rejects a document whose root is
            // missing or not named REPORT_ROOT.
            reportDocument.Load(dir + "\\报表列表.binary", false);
            ReportSourcePara para = new ReportSourcePara();
            para.activeList = activeList;
            para.document = reportDocument;
            para.isZip = false;
            para.path = dir;
            return AddReportData(para);
        }
        
        /// <summary>
        /// 添加报表心报表头报表列表(压缩包)
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        public bool AddReportByZip(string fullPath, List<string> activeList = null)
        {
            // Same merge as AddReport, but each document is read as a named entry of the package
            // at fullPath.
            XmlDocumentExtend reportHead = new XmlDocumentExtend();
            bool res = reportHead.Load(fullPath, "自定义报表表头.binary");
            XmlDocumentExtend defaultReportHead = new XmlDocumentExtend();
            bool defaultRes = defaultReportHead.Load(fullPath, "默认报表表头.binary");
            if (!defaultRes)
            {
                return false;
            }
            DefaultReportManager.AddReportHeader(defaultReportHead, activeList);//默认的
            if (res)
            {
                DynamicReport.AddReportHeader(reportHead, activeList);
            }
            else
            {
                DynamicReport.AddReportHeader(defaultReportHead, activeList);
            }
            XmlDocumentExtend reportDocument = new XmlDocumentExtend();
            reportDocument.Load(fullPath, "报表列表.binary");
            ReportSourcePara para = new ReportSourcePara();
            // isZip is passed down to each new report's AddXmlNode, together with the package
            // path.
            para.isZip = true;
            para.path = fullPath;
            para.document = reportDocument;
            para.activeList = activeList;
            return AddReportData(para);
        }

        /// <summary>
        /// 根据ReportHeader构建ReportEntity，添加动态报表
        /// </summary>
        /// <returns></returns>
        public bool AddReportByReportHeader(string code, string name,HeaderDataEntity headerData)
        {
            // A null header is rejected. Otherwise the entity is serialized into one node, the
            // same node object is added to both managers, and the method returns true.
            if (headerData == null) return false;
            //构建添加节点
            XmlNodeExtend node = new XmlNodeExtend();
            DynamicReportEntity entity = new DynamicReportEntity()
            {
                ReportCode= code,
                ReportName= name,
                VirtualHeaderData = headerData
            };
            entity.SaveXmlStorage(node);
            DynamicReport.AddXmlNode(node);
            DefaultReportManager.AddXmlNode(node);
            return true;
        }

        /// <summary>
        /// 删除报表
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public bool DeleteReport(string code)
        {
            // Removes every entry with the code from both managers; a code with no entries still
            // returns true.
            List<DynamicReportEntity> des = DynamicReport.DynamicReportList.FindAll(p => p.ReportCode == code);
            if (des != null && des.Count > 0)
            {
                for (int i = 0; i < des.Count; i++)
                {
                    DynamicReport.DynamicReportList.Remove(des[i]);
                }
            }
            des = DefaultReportManager.DynamicReportList.FindAll(p => p.ReportCode == code);
            if (des != null && des.Count > 0)
            {
                for (int i = 0; i < des.Count; i++)
                {
                    DefaultReportManager.DynamicReportList.Remove(des[i]);
                }
            }
            return true;
        }

        private bool AddReportData(ReportSourcePara reportPara)
        {
            // Only the first ITEM under a REPORT_ROOT root is merged; a root without ITEM counts
            // as success with nothing added.
            XmlNodeExtend node = reportPara.document.GetRootNode();
            if (node == null || !node.Name.Equals(NodeName))
            {
                return false;
            }
            XmlNodeExtend root = node.GetFirstChildByName("ITEM");
            if (root != null)
            {
                return AddChildrenReport(reportPara, this.rootReport, root);
            }
            return true;
        }

        private bool AddChildrenReport(ReportSourcePara reportPara, ReportData parentReport, XmlNodeExtend node)
        {
            // Leaf reports take no children, so their subtree is not merged.
            if (parentReport.IsLeaf)
            {
                return true;
            }
            List<XmlNodeExtend> childrenNodes = node.GetChildren();
            // index marks the insertion point, so new reports go right after the last matched or
            // inserted sibling. For example, existing [A, C] merged with incoming [A, B, C, D]: A
            // matches at 0, B is inserted at 1, C now matches at 2, and D is inserted at 3.
            int index = -1;
            foreach (XmlNodeExtend childNode in childrenNodes)
            {
                string code = childNode.GetAttribute("编码");
                int tempIndex = -1;
                ReportData childrenReport = GetChildByCode(code, parentReport, ref tempIndex);
                // A code already present among the direct children is merged recursively instead
                // of added again; the recursive result is not checked.
                if (tempIndex != -1)
                {////节点已经存在，说明是一样的报表，添加子报表
                    index = tempIndex;
                    AddChildrenReport(reportPara, childrenReport, childNode);
                }
                else
                {
                    // A null activeList accepts every new code. The filter applies only to new
                    // nodes, while matched ones are still descended into.
                    if (reportPara.activeList == null || reportPara.activeList.Contains(code))
                    {
                        childrenReport = new ReportData(this);
                        // AddXmlNode is given the source path and isZip; a node it cannot load is
                        // skipped without failing the merge.
                        if (childrenReport.AddXmlNode(childNode, reportPara.path, reportPara.isZip))
                        {
                            // index advances only when AddChild succeeds, so a rejected child does
                            // not shift later insertions.
                            if (parentReport.AddChild(childrenReport, index + 1))
                            {
                                index++;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 是否存在报表
        /// </summary>
        public bool HasItemByCode(string code)
        {
            ReportData currPandect;
            // The two cover report codes are treated as interchangeable: asking for either finds
            // whichever of them exists anywhere in the tree.
            if (code == "EstimateCoverReport" || code == "CoverReport")
            {
                currPandect =
                rootReport.GetEnumerator().Find(p => p.Code == "EstimateCoverReport" || p.Code == "CoverReport");
                return (currPandect != null);
            }
            currPandect =
                rootReport.GetEnumerator().Find(p => p.Code == code);
            return (currPandect != null);
        }

        /// <summary>
        /// 获取子报表
        /// </summary>
        /// <returns></returns>
        private ReportData GetChildByCode(string code, ReportData parentReport, ref int index)
        {
            // Checks direct children only and returns the first match, with index set to its
            // position; with no match, index stays -1 and null is returned.
            index = -1;
            List<string> reportCodeList = new List<string>();
            if (code == "EstimateCoverReport" || code == "CoverReport")
            {
                reportCodeList.Add("EstimateCoverReport");
                reportCodeList.Add("CoverReport");
            }
            else
            {
                reportCodeList.Add(code);
            }
            for (int i = 0; i < parentReport.Children.Count; i++)
            {
                ReportData childrenReport = parentReport.Children[i];
                if (reportCodeList.Contains(childrenReport.Code))
                {
                    index = i;
                    return childrenReport;
                }
            }
            return null;
        }

        /// <summary>
        /// 删除报表数据
        /// </summary>
        /// <param name="removeList"></param>
        /// <returns></returns>
        public bool RemoveReport(List<string> removeList)
        {
            // Each report returned by GetChildrenEnumerator whose code is listed is closed only if
            // Delete succeeds; the method returns true regardless.
            List<ReportData> reportDatas = rootReport.GetChildrenEnumerator();
            foreach (ReportData category in reportDatas)
            {
                if (removeList.Contains(category.Code))
                {
                    if (category.Delete()) category.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// 修改报表数据
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        public bool ModifyReport(string dir, List<string> modifyList)
        {
            return true;
        }
    }

    /// <summary>
    /// 添加数据的基类，xml文档，压缩文件，是否已经压缩
    /// </summary>
    public class ReportSourcePara
    {
        /// <summary>
        /// The report list document to merge; AddReportData requires its root to be REPORT_ROOT.
        /// </summary>
        public XmlDocumentExtend document;
        /// <summary>
        /// Codes allowed as new reports; null means all are allowed.
        /// </summary>
        public List<string> activeList;
        /// <summary>
        /// A folder path when isZip is false, otherwise the package file path.
        /// </summary>
        public string path;
        public bool isZip;
    }
}
