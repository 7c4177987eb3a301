/*
 * Tree node for a ration sub-item holding a code and a name, which are stored as two XML
 * attributes. IsUse and WorkContent are set in code only and are neither read nor written by the
 * XML methods.
 */
using System;
using Data.DataAccess;
using Base.BaseData;

namespace Model.ResourceModel
{
    /// <summary>
    /// 工料机子项节点.
    /// </summary>
    public class ResBillRationEntity : DataTreeBase<ResBillRationEntity>, ICloneable
    {
        /// <summary>
        ///  是否包含在内
        /// </summary>
        public bool IsUse;

        /// <summary>
        /// 工料机子项节点的定额工作内容
        /// </summary>
        public string WorkContent;

        /// <summary>
        /// 工料机子项节点的定额代号
        /// </summary>
        private string m_code = "";
        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        /// <summary>
        /// 工料机子项节点的定额名称
        /// </summary>
        private string m_name = "";
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// The only constructor needs the work content text. IsUse starts as true.
        /// </summary>
        public ResBillRationEntity(string workContent)
        {
            WorkContent = workContent;
            IsUse = true;
        }
        /// <summary>
        /// 读取数据.
        /// </summary>
        /// <param name="node">数据源.</param>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Only name and code are read; IsUse and WorkContent keep the values given at
            // construction.
            if ( node == null || null == node.Attributes ) return false;

            this.m_name = node.GetAttribute("名称");
            this.m_code = node.GetAttribute("编号");

            return true;
        }

        /// <summary>
        /// 写入数据.
        /// </summary>
        /// <param name="node">数据接口.</param>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if ( null == node ) return false;

            node.SetAttribute("编号", m_code);
            node.SetAttribute("名称", m_name);
            return true;
        }

        #region ICloneable 成员
        public object Clone()
        {
            // Shallow copy: fields inherited from the tree base are copied by reference, so the
            // clone shares them with the original.
            return base.MemberwiseClone();
        }
        #endregion
    }

}
