/*
 * Represents one parameter row of a catalog node as a flat list of strings, one for each leaf
 * column of the header tree. The catalog builds a container that holds the header and adds each
 * row under it. While loading, a row reads the header back from its parent, so the row must be
 * attached first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Data.DataAccess;
using Base.BaseData;
using Base.BaseSetting;

namespace Tool.MetalConvertTool
{
    public class MetalParameterEntity : DataTreeBase<MetalParameterEntity>
    {
        // 标题栏
        private ParameterHeaderEntity m_parameterHeader = new ParameterHeaderEntity();
        public ParameterHeaderEntity ParameterHeader
        {
            get { return m_parameterHeader; }
            set { m_parameterHeader = value; }
        }

        /// <summary>
        /// Values are appended in the order of the header's leaf columns, so position i in this
        /// list matches the i-th leaf column.
        /// </summary>
        private List<string> m_recordList = new List<string>();
        public List<string> RecordList
        {
            get { return m_recordList; }
        }

        public MetalParameterEntity()
        {
        }

        public MetalParameterEntity(ParameterHeaderEntity parameterHeader)
        {
            m_parameterHeader = parameterHeader;
        }

        /// <summary>
        /// Example: column A has key "L" and no sub-columns, and column B has sub-columns with keys
        /// "W" and "H". The record is then the item's L, W and H attribute values, in that order,
        /// and B's own key is never read.
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend itemNode)
        {
            m_parameterHeader = this.Parent.ParameterHeader;
            List<ParameterHeaderEntity> headerChildren = m_parameterHeader.Children;

            foreach (ParameterHeaderEntity header in headerChildren)
            {
                List<ParameterHeaderEntity> headerGrandsonChildren = header.Children;
                // A column without sub-columns adds exactly one value, taken from the "ID"
                // attribute when its key is empty.
                if (headerGrandsonChildren.Count <= 0)
                {
                    if (header.CulomnKey == "")
                    {
                        m_recordList.Add(itemNode.GetAttribute("ID"));
                    }
                    else
                    {
                        m_recordList.Add(itemNode.GetAttribute(header.CulomnKey));
                    }
                }

                // Only one level of sub-columns is read; any deeper nesting adds nothing to the
                // record.
                foreach (ParameterHeaderEntity grandSon in headerGrandsonChildren)
                {
                    m_recordList.Add(itemNode.GetAttribute(grandSon.CulomnKey));
                }
            }
            return true;
        }
    }
}
