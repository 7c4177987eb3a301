/*
 * Holds one formula parameter: its name as it appears in the formula, its value text, and a
 * description, all read from attributes of an Item element.
 */
using Base.BaseData;
using Data.DataAccess;

namespace Tool.GraphicsCalculateTool
{
    public class GraphicsParameterDiscriptionEntity : DataTreeBase<GraphicsParameterDiscriptionEntity>
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Discription { get; set; }

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            Name = node.GetAttribute("参数名称");
            Value = node.GetAttribute("参数值");
            Discription = node.GetAttribute("描述");
            return true;
        }
    }
}
