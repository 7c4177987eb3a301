/*
 * Holds one expression entry of a catalog node, namely its name, editable flag, value, description
 * and linked parameter, read from an XML Item element. The catalog also uses an instance of this
 * type as a container, whose ShowValueColumn flag comes from the ExpressionItem element.
 */
using System;
using Base.BaseData;
using Data.DataAccess;

namespace Tool.MetalConvertTool
{
    public class MetalParameterDiscriptionEntity : DataTreeBase<MetalParameterDiscriptionEntity>
    {
        // 属性：规格，是否可编辑，数量，说明
        private string m_name;
        private bool m_editable;
        private string m_value;
        private string m_discription;
        private string m_parameter;
        private bool m_showValueColumn;

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public bool Editable
        {
            get { return m_editable; }
            set { m_editable = value; }
        }

        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public string Discription
        {
            get { return m_discription; }
            set { m_discription = value; }
        }

        public string Parameter
        {
            get { return m_parameter; }
            set { m_parameter = value; }
        }

        public bool ShowValueColumn
        {
            get { return m_showValueColumn; }
            set { m_showValueColumn = value; }
        }

        /// <summary>
        /// Every field except ShowValueColumn is read here; that flag is set on the container by
        /// the catalog.
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend itemNode)
        {
            this.Name = itemNode.GetAttribute("名称");
            this.Editable = GetBoolFromStr(itemNode.GetAttribute("可编辑"));
            this.Value = itemNode.GetAttribute("数量");
            this.Discription = itemNode.GetAttribute("说明");
            this.Parameter = itemNode.GetAttribute("对应参数");
            return true;
        }

        /// <summary>
        /// Only the exact strings "True", "true" and "是" give true. Any other text, for example
        /// "TRUE" or "1", gives false.
        /// </summary>
        public static bool GetBoolFromStr(string str)
        {
            if (str.Equals("True") || str.Equals("true") || str.Equals("是"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
