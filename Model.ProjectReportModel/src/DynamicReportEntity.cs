/*
 * Holds a report definition with a code, a name and a tree of header entities whose top level
 * hangs under the in-memory root `VirtualHeaderData`. `LoadXmlStorage` reads the two attributes
 * and turns each child XML node into a header entity under that root. `SaveXmlStorage` writes the
 * same data back into a node named GIRD_REPORT. `GetEnumerator` flattens any header subtree into a
 * list.
 */
using System.Collections.Generic;
using Data.DataAccess;
using Base.BaseData;

namespace Model.ProjectReportModel
{
    /// <summary>
    /// 动态报表供web程序用，报表格式存在数据库中
    /// 对应 GIRD_FORMWINDOW_TABLE 类中的GIRD_REPORT
    /// </summary>
    public class DynamicReportEntity : XmlStorageBase
    {
        /// <summary>
        /// 报表代码
        /// </summary>
        public string ReportCode;

        /// <summary>
        /// 报表名称
        /// </summary>
        public string ReportName;

        /// <summary>
        /// Root of the displayed header tree; its `Children` are the top-level headers that load
        /// and save walk. The constructor creates it, so it is null only if the setter is given
        /// null.
        /// </summary>
        private HeaderDataEntity m_virtualHeaderData = null;

        /// <summary>
        /// 显示的虚拟表头；内存中有2个表头，一个是此虚拟表头；一个是实际表头
        /// </summary>
        public HeaderDataEntity VirtualHeaderData
        {
            get
            {
                return m_virtualHeaderData;
            }
            set { m_virtualHeaderData = value; }
        }
        public DynamicReportEntity()
        {
            m_virtualHeaderData = new HeaderDataEntity();
        }

        /// <summary>
        /// 用递归方式取出表头格式下的所有对象
        /// </summary>
        public void GetEnumerator(ref List<HeaderDataEntity> objList, List<HeaderDataEntity> childList)
        {
            // A null target or source list adds nothing and ends that branch of the recursion.
            if (objList == null)
                return;
            if (childList == null)
                return;
            foreach (HeaderDataEntity obj in childList)
            {
                // The parent is added before its descendants, giving pre-order: root children A
                // (with child A1) and B yield A, A1, B.
                objList.Add(obj);
                GetEnumerator(ref objList, obj.Children);
            }
        }
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            this.ReportCode = node.GetAttribute("编号");
            this.ReportName = node.GetAttribute("名称");
            // Existing children of `VirtualHeaderData` are not cleared before these are added.
            List<XmlNodeExtend> children = node.GetChildren();
            HeaderDataEntity headerDataEntity;
            foreach (XmlNodeExtend item in children)
            {
                headerDataEntity = new HeaderDataEntity();
                // A child node whose load returns false is skipped; the method still returns true.
                if (headerDataEntity.LoadXmlStorage(item))
                {
                    this.VirtualHeaderData.AddChild(headerDataEntity, -1);
                }
            }
            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            node.Name = "GIRD_REPORT";
            node.SetAttribute("编号", this.ReportCode);
            node.SetAttribute("名称", this.ReportName);
            XmlNodeExtend n;
            // Only the root's direct children are visited here, and a child whose save returns
            // false is left out of the node.
            foreach (HeaderDataEntity item in this.VirtualHeaderData.Children)
            {
                n = new XmlNodeExtend();
                if (item.SaveXmlStorage(n))
                {
                    node.AddChild(n);
                }
            }
            return true;
        }
    }
}
