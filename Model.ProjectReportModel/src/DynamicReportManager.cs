/*
 * Holds the list of dynamic report definitions and moves it to and from an XML document, either
 * through a ZipFileHelper or through a file path with a compression flag. Both load paths clear
 * the list and rebuild it with LoadXmlStorage, which reads the comment attribute and turns each
 * child node into a DynamicReportEntity via AddXmlNode. Saving goes the other way through
 * SaveXmlStorage under a REPORT_HEADER root. SavePath and IsCompressed are shared state: the
 * path-based load sets them, and SaveReport(string) reuses them. AddReportHeader merges report
 * nodes from another document into the list.
 */
using System;
using System.Collections.Generic;
using Data.DataAccess;
using Base.BaseData;
 

namespace Model.ProjectReportModel
{
    public class DynamicReportManager : XmlStorageBase
    {
        public string Comment;
        private List<DynamicReportEntity> m_dynamicReportList;

        public List<DynamicReportEntity> DynamicReportList
        {
            get { return m_dynamicReportList; }
            set { m_dynamicReportList = value; }
        }

        //报表是否已经压缩
        public bool IsCompressed = false;
        //报表的保存地址
        public string SavePath = string.Empty;

        public DynamicReportManager()
        {
            m_dynamicReportList = new List<DynamicReportEntity>();
        }

        /// <summary>
        /// Linear search by ReportCode in which the first match wins. Null comes back when no
        /// report has that code, and AddReportHeader uses that as its not-yet-present test.
        /// </summary>
        public HeaderDataEntity GetVirtualHeaderData(string code)
        {
            foreach (var reportEntity in DynamicReportList)
            {
                if (reportEntity.ReportCode == code)
                {
                    return reportEntity.VirtualHeaderData;
                }
            }

            return null;
        }

        public bool LoadReport(ZipFileHelper zipFile)
        {
            XmlDocumentExtend doc = zipFile.GetDocument();

            // A missing document returns false before the list is cleared, so the reports already
            // loaded stay in place.
            if (null == doc)
            {
                return false;
            }

            m_dynamicReportList.Clear();
            XmlNodeExtend node = doc.GetRootNode();
            return this.LoadXmlStorage(node);
        }

        public bool SaveReport(ZipFileHelper zipFile)
        {
            SavePath = zipFile.SaveZipFileName;

            XmlDocumentExtend doc = new XmlDocumentExtend();
            XmlNodeExtend node = new XmlNodeExtend();

            if (SaveXmlStorage(node))
            {
                doc.SetRootNode(node);
                zipFile.SaveDocument(doc);
                return true;
            }

            return false;
        }

        public bool AddReportHeader(XmlDocumentExtend document, List<string> activeList)
        {
            XmlNodeExtend root = document.GetRootNode();
            List<XmlNodeExtend> reportNodeList = root.GetChildrenByName("GIRD_REPORT");
            // A null child list means the document has no report nodes and still counts as
            // success.
            if (reportNodeList == null)
            {
                return true;
            }

            foreach (XmlNodeExtend reportNode in reportNodeList)
            {
                // Report nodes are keyed by their 编号 attribute. A code for which
                // GetVirtualHeaderData already returns data is skipped rather than added again.
                string code = reportNode.GetAttribute("编号");
                if (null == GetVirtualHeaderData(code))
                {
                    // A null activeList admits every code; otherwise only listed codes are merged.
                    if (activeList == null || activeList.Contains(code))
                    {
                        AddXmlNode(reportNode);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// The flag is stored in IsCompressed before loading, so a later SaveReport(path) writes in
        /// the same format. Like the zip overload, the list is cleared only after the document loads,
        /// so a failed read keeps the reports already loaded.
        /// </summary>
        public bool LoadReport(string path,bool flag)
        {
            XmlDocumentExtend document = new XmlDocumentExtend();
            IsCompressed = flag;
            SavePath = path;
            if (document.Load(path, IsCompressed))
            {
                m_dynamicReportList.Clear();
                XmlNodeExtend root = document.GetRootNode();
                if (LoadXmlStorage(root))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        public bool SaveReport(string path)
        {
            // An empty path keeps the SavePath left by the last load or save.
            if (path.Length > 0)
            {
                SavePath = path;
            }

            XmlNodeExtend root = new XmlNodeExtend();
            XmlDocumentExtend document = new XmlDocumentExtend();

            document.SetRootNode(root);
            if (SaveXmlStorage(root))
            {
                // The file is written in the format recorded in IsCompressed.
                document.Save(SavePath, IsCompressed, false);
                return true;
            }

            return false;
        }

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
                return false;

            this.Comment = node.GetAttribute("注释");

            List<XmlNodeExtend> children = node.GetChildren();
            // Children that DynamicReportEntity cannot load are skipped, and the method still
            // returns true. Entries are appended, which is why both LoadReport overloads clear the
            // list first.
            for (int i = 0; i < children.Count; i++)
            {
                AddXmlNode(children[i]);
            }

            return true;
        }

        /// <summary>
        /// The entity is added only when it loads from the node; the result tells the caller
        /// whether it was added.
        /// </summary>
        public bool AddXmlNode(XmlNodeExtend  node )
        {
            DynamicReportEntity reportEntity = new DynamicReportEntity();
            if (reportEntity.LoadXmlStorage(node ))
            {
                this.DynamicReportList.Add(reportEntity);
                return true;
            }

            return false;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            node.Name = "REPORT_HEADER";
            node.SetAttribute("注释", this.Comment);

            foreach (DynamicReportEntity reportEntity in this.DynamicReportList)
            {
                XmlNodeExtend  child = new XmlNodeExtend();
                // A report whose save fails is left out of the output instead of failing the whole
                // save.
                if (reportEntity.SaveXmlStorage(child))
                {
                    node.AddChild(child);
                }
            }

            return true;
        }
    }
}
