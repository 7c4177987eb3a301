/*
 * Describes one column of the parameter table: a display name and the attribute key that row
 * values are read from. A column may hold sub-columns, which are loaded recursively from nested
 * Item elements.
 */
using System.Collections.Generic;
using Base.BaseData;
using Data.DataAccess;

namespace Tool.MetalConvertTool
{
    public class ParameterHeaderEntity : DataTreeBase<ParameterHeaderEntity>
    {
        // 标题栏
        // 列名称
        private string m_culomnName;
        private string m_culomnKey;

        private bool m_isFixed = false;

        public string CulomnName
        {
            get { return m_culomnName; }
            set { m_culomnName = value; }
        }

        public string CulomnKey
        {
            get { return m_culomnKey; }
            set { m_culomnKey = value; }
        }

        public bool IsFixed
        {
            get { return m_isFixed; }
            set { m_isFixed = value; }
        }

        public override bool LoadXmlStorage(XmlNodeExtend itemNode)
        {
            this.CulomnName = itemNode.GetAttribute("列名");
            this.CulomnKey = itemNode.GetAttribute("列代号");
            List<XmlNodeExtend> childList = itemNode.GetChildrenByName("Item");
            // A column that has sub-columns marks its parent as fixed, not itself. For a top-level
            // column that parent is the header container, so the container's IsFixed becomes true
            // as soon as any column is grouped.
            if (childList.Count > 0)
            {
                this.Parent.IsFixed = true;
            }

            foreach (XmlNodeExtend child in childList)
            {
                ParameterHeaderEntity head = new ParameterHeaderEntity();
                // Attached before loading, because a child that has sub-columns of its own writes
                // to this.Parent.
                this.AddChild(head);
                head.LoadXmlStorage(child);
            }

            return true;
        }
    }
}
