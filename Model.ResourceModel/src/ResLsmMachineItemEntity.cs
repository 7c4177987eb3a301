/*
 * Holds one code and quantity pair read from the 编号 and 数量 attributes and written back to them.
 * Loading fails on a null node or a node without attributes, and saving fails on a null node.
 */
using Data.DataAccess;
using Base.BaseSetting;
using Base.BaseData;

namespace Model.ResourceModel
{
    public class ResLsmMachineItemEntity : DataTreeBase<ResLsmMachineItemEntity>
    {
        private string m_code;
        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }
        private decimal m_count;
        public decimal Count
        {
            // Reads pass m_count through NumberExtend.RoundAs with 4, but SaveXmlStorage writes
            // m_count itself, so the saved text is the raw loaded or assigned value rather than
            // the value Count returns.
            get { return NumberExtend.RoundAs(m_count, 4); }
            set { m_count = value; }
        }

        /// <summary>
        /// 构造
        /// </summary>
        public ResLsmMachineItemEntity()
        { }
        /// <summary>
        /// 从Xml源加载
        /// </summary>
        /// <param name="node">Xml节点</param>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (node == null || null == node.Attributes)
                return false;
            m_code = node.GetAttribute("编号").ToString();
            m_count = CommonFunctions.ToDecimal(node.GetAttribute("数量"));
            return true;
        }

        /// <summary>
        /// 保存到Xml源
        /// </summary>
        /// <param name="node">Xml节点</param>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node)
                return false;
            node.SetAttribute("编号", m_code);
            node.SetAttribute("数量", m_count.ToString());
            return true;
        }

    }
}
