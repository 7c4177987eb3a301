/*
 * Describes one column header of a printed or exported report as a node in a tree of headers,
 * holding the column's field, width, alignment, numeric format and visibility. LoadXmlStorage and
 * SaveXmlStorage read and write the tree as nested HEADER_ITEM elements, recursing into children,
 * and Clone copies the whole subtree. Several properties normalize their stored value on the way
 * in or out: a blank vertical alignment reads as "居中", data-type names containing "字符串" become
 * "文本", those containing "浮点" or "整型" become "数字", and visibility is kept as a "True"/"False"
 * string.
 */
using System;
using System.Collections.Generic;
using Base.BaseData;
using Data.DataAccess;
using Base.BaseSetting;

namespace Model.ProjectReportModel
{
    /// <summary>
    /// 打印导出表头图层
    /// </summary>
    public class HeaderDataEntity : DataTreeBase<HeaderDataEntity>, ICloneable
    {
        /// <summary>
        /// 层级
        /// </summary>
        public int Level
        {
            // Counts the Parent links up to the root, so a root header is 0 and a child of a child
            // is 2; the value is recomputed on every read rather than stored.
            get
            {
                int level = 0;
                HeaderDataEntity parent = this.Parent;
                while (parent != null)
                {
                    level++;
                    parent = parent.Parent;
                }
                return level;
            }
        }
        
        private string m_headerCode;
        /// <summary>
        /// 表头编码
        /// </summary>
        public string HeaderCode
        {
            get { return this.m_headerCode; }
            set { this.m_headerCode = value; }
        }

        private string m_headerName;
        /// <summary>
        /// 表头名称
        /// </summary>
        public string HeaderName
        {
            get { return m_headerName; }
            set { m_headerName = value; }
        }

        private string m_fieldCode;
        /// <summary>
        /// 列编码
        /// </summary>
        public string FieldCode
        {
            get { return this.m_fieldCode; }
            set { this.m_fieldCode = value; }
        }

        private string m_fieldName;
        /// <summary>
        /// 列名称
        /// </summary>
        public string FieldName
        {
            get { return m_fieldName; }
            set { m_fieldName = value; }
        }

        private decimal m_width;
        /// <summary>
        /// 列宽
        /// </summary>
        public decimal Width
        {
            get { return this.m_width; }
            set { this.m_width = value; }
        }

        private string m_textHorizontalAlign;
        /// <summary>
        /// 文本水平对齐方式
        /// </summary>
        public string TextHorizontalAlign
        {
            get { return m_textHorizontalAlign; }
            set { m_textHorizontalAlign = value; }
        }

        private string m_textVerticalAlign;
        /// <summary>
        /// 文本垂直对齐方式
        /// </summary>
        public string TextVerticalAlign
        {
            get
            {
                // Trim on the stored value relies on the constructor having set an empty string
                // rather than null; any value that is empty or only spaces reads back as the
                // default "居中".
                if (m_textVerticalAlign.Trim() == string.Empty)
                {
                    return "居中";
                }
                else
                {
                    return m_textVerticalAlign;
                }
            }
            set { m_textVerticalAlign = value; }
        }

        private bool m_isDigitalCompletion;
        /// <summary>
        /// 小数位零补齐
        /// </summary>
        public bool IsDigitalCompletion
        {
            get { return m_isDigitalCompletion; }
            set { m_isDigitalCompletion = value; }
        }

        private string m_dataType;
        /// <summary>
        /// 数据类型
        /// </summary>

        public string DataType
        {
            // Expects a non-null value. Matching is by substring, so any type name containing
            // "字符串" is stored as "文本" and any containing "浮点" or "整型" as "数字"; other names are
            // kept unchanged.
            set
            {
                //.NET字符串类型以文本形式打印，整形和浮点型以数字形式打印
                if (value.Contains("字符串"))
                {
                    m_dataType = "文本";
                }
                else if (value.Contains("浮点") || value.Contains("整型"))
                {
                    m_dataType = "数字";
                }
                else
                {
                    m_dataType = value;
                }
            }
            get
            {
                // Applies the setter's mapping again and stores the result back into the field;
                // for values that came through the setter this changes nothing, since they are
                // already mapped.
                if (m_dataType.Contains("字符串"))
                {
                    m_dataType = "文本";
                }
                else if (m_dataType.Contains("浮点") || m_dataType.Contains("整型"))
                {
                    m_dataType = "数字";
                }
                return m_dataType;
            }
        }

        private int m_digitBits;
        /// <summary>
        /// 小数位位数
        /// </summary>
        public int DigitBits
        {
            get { return this.m_digitBits; }
            set { this.m_digitBits = value; }
        }

        private bool m_notShowZero;
        /// <summary>
        /// 不打印零值
        /// </summary>
        public bool NotShowZero
        {
            get { return m_notShowZero; }
            set { m_notShowZero = value; }
        }

        /// <summary>
        /// 根据列名获得小数位数
        /// </summary>
        /// <param name="columnCode"></param>
        /// <returns></returns>
        public int GetDigitColumnBits(string columnCode)
        {
            // Looks only at direct children and returns the DigitBits of the first one whose
            // FieldCode equals columnCode exactly; with no match, or no children, the answer is 0,
            // which can't be told apart from a column that really has 0 decimals.
            foreach (HeaderDataEntity header in this.Children)
            {
                if (header.FieldCode == columnCode)
                {
                    return header.DigitBits;
                }
            }
            return 0;
        }
        
        private string m_strPrint;
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool IsPrint
        {
            get
            {
                // The comparison ignores case, so "True", "TRUE" and "true" all count as shown;
                // the empty string set by the constructor, or any other text, reads as false.
                if (this.m_strPrint.ToLower() == "true")
                {
                    return true;
                }

                return false;
            }
            set {
                // Only "True" or "False" is ever written here; SaveXmlStorage writes this raw
                // string for the node itself, so a header whose IsPrint was never assigned saves
                // an empty attribute.
                this.m_strPrint = (value == true ? "True" : "False");
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public HeaderDataEntity()
        {
            // Each new header gets a fresh GUID as its code; the string fields start empty rather
            // than null because TextVerticalAlign, DataType and IsPrint call string methods on
            // their stored values.
            this.HeaderCode = Guid.NewGuid().ToString();
            this.HeaderName = string.Empty;
            this.FieldCode = string.Empty;
            this.FieldName = string.Empty;
            this.TextHorizontalAlign = string.Empty;
            this.TextVerticalAlign = string.Empty;
            this.IsDigitalCompletion = false;
            // Not printing zero values is the default, matching what LoadXmlStorage assumes when
            // that attribute is absent.
            this.NotShowZero = true;
            this.DataType = string.Empty;
            // Set directly, bypassing IsPrint, so a new header starts with an empty visibility
            // string that reads as false.
            m_strPrint = string.Empty;
        }

        #region 保存/读取XML

        /// <summary>
        /// Fills this header from the node's attributes, converting non-string values with
        /// ToDecimal, ToBool and ToInt, then builds one child per XML child node in two passes.
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            //HEADER_ITEM
            this.HeaderName = node.GetAttribute("名称");
            this.FieldCode = node.GetAttribute("数据代号");
            this.FieldName = node.GetAttribute("数据名称");
            this.Width = node.GetAttribute("列宽").ToDecimal();
            this.TextHorizontalAlign = node.GetAttribute("水平对齐方式");
            this.IsDigitalCompletion = node.GetAttribute("小数位用零补齐").ToBool();
            if (node.GetAttribute("不打印零值").ToString().IsBlank())
            {
                //如果不存在该属性，则默认值为true,保证以前数据兼容
                this.NotShowZero = true;
            }
            else 
            {
                this.NotShowZero = node.GetAttribute("不打印零值").ToBool();
            }
            
            this.TextVerticalAlign = node.GetAttribute("垂直对齐方式");
            this.DataType = node.GetAttribute("数据类型");
            this.DigitBits = node.GetAttribute("小数位数").ToInt();
            this.IsPrint = node.GetAttribute("是否显示").ToBool();

            //父项列
            List<XmlNodeExtend> nodeList = node.GetChildren();
            // First pass: adds one child per XML child node, but each is filled from this node's
            // own attributes, not from the child node; the second loop below replaces those
            // values.
            for (int i = 0; i < nodeList.Count; ++i)
            {
                HeaderDataEntity headerParent = new HeaderDataEntity();
                headerParent.HeaderName = node.GetAttribute("名称");
                headerParent.FieldCode = node.GetAttribute("数据代号");
                headerParent.FieldName = node.GetAttribute("数据名称");
                headerParent.Width = node.GetAttribute("列宽").ToDecimal();
                headerParent.TextHorizontalAlign = node.GetAttribute("水平对齐方式");
                headerParent.TextVerticalAlign = node.GetAttribute("垂直对齐方式");
                headerParent.IsDigitalCompletion = node.GetAttribute("小数位用零补齐").ToBool();
                if (node.GetAttribute("不打印零值").ToString().IsBlank())
                {
                    //如果不存在该属性，则默认值为true,保证以前数据兼容
                    headerParent.NotShowZero = true;
                }
                else
                {
                    headerParent.NotShowZero = node.GetAttribute("不打印零值").ToBool();
                }
                
                headerParent.DataType = node.GetAttribute("数据类型");
                headerParent.DigitBits = node.GetAttribute("小数位数").ToInt();
                headerParent.IsPrint = node.GetAttribute("是否显示").ToBool();
                this.AddChild(headerParent);
            }

            //子项列
            for (int i = 0; i < nodeList.Count; ++i)
            {
                // Second pass: each child reloads from its own XML node by index, overwriting the
                // copied attributes and recursing into its own children. Matching by index assumes
                // this header had no children before loading, so the new ones sit at positions 0
                // to n-1 in order.
                this.Children[i].LoadXmlStorage(nodeList[i]);
            }
            return true;
        }

        /// <summary>
        /// 保存XML
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            //HEADER_ITEM
            node.Name = "HEADER_ITEM";
            // Width, the flags and DigitBits are written with ToString, so they round-trip through
            // the ToDecimal, ToBool and ToInt calls in LoadXmlStorage.
            node.SetAttribute("名称", this.HeaderName);
            node.SetAttribute("数据代号", this.FieldCode);
            node.SetAttribute("数据名称", this.FieldName);
            node.SetAttribute("列宽", this.Width.ToString());
            node.SetAttribute("水平对齐方式", this.TextHorizontalAlign);
            node.SetAttribute("垂直对齐方式", this.TextVerticalAlign);
            node.SetAttribute("小数位用零补齐", this.IsDigitalCompletion.ToString());
            node.SetAttribute("不打印零值", this.NotShowZero.ToString());
            node.SetAttribute("数据类型", this.DataType);
            node.SetAttribute("小数位数", this.DigitBits.ToString());
            // Writes the raw visibility string rather than IsPrint, so an unset value is saved
            // empty and loads back as false.
            node.SetAttribute("是否显示", m_strPrint);

            //子项列
            foreach (HeaderDataEntity headerChild in this.Children)
            {
                // Attributes are prefilled from the child here, then the recursive SaveXmlStorage
                // call sets the same attributes again from the child and appends its own children,
                // so nested levels are written at any depth.
                XmlNodeExtend nodeBase = new XmlNodeExtend();
                nodeBase.Name = "HEADER_ITEM";
                nodeBase.SetAttribute("名称", headerChild.HeaderName);
                nodeBase.SetAttribute("数据代号", headerChild.FieldCode);
                nodeBase.SetAttribute("数据名称", headerChild.FieldName);
                nodeBase.SetAttribute("列宽", headerChild.Width.ToString());
                nodeBase.SetAttribute("水平对齐方式", headerChild.TextHorizontalAlign);
                nodeBase.SetAttribute("垂直对齐方式", headerChild.TextVerticalAlign);
                nodeBase.SetAttribute("小数位用零补齐", headerChild.IsDigitalCompletion.ToString());
                nodeBase.SetAttribute("不打印零值", headerChild.NotShowZero.ToString());
                nodeBase.SetAttribute("数据类型", headerChild.DataType);
                nodeBase.SetAttribute("小数位数", headerChild.DigitBits.ToString());
                nodeBase.SetAttribute("是否显示", headerChild.IsPrint.ToString());
                // SaveXmlStorage always returns true in this class, so every child node is
                // attached.
                if (headerChild.SaveXmlStorage(nodeBase))
                {
                    node.AddChild(nodeBase);
                }
            }
            return true;
        }
        #endregion

        #region 实现接口

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns>克隆新对象</returns>
        public object Clone()
        {
            // The constructed object is replaced at once by MemberwiseClone, so the clone keeps
            // this header's HeaderCode and field values instead of getting a new GUID.
            HeaderDataEntity headerCloned = new HeaderDataEntity();
            headerCloned = this.MemberwiseClone() as HeaderDataEntity;
            // Children is swapped for a fresh list before copying, so the clone doesn't share the
            // child collection with the original; each child is cloned recursively, making the
            // copy deep for the whole subtree.
            headerCloned.Children = new DataList<HeaderDataEntity>();
            foreach (HeaderDataEntity headerChild in this.Children)
            {
                headerCloned.AddChild(headerChild.Clone() as HeaderDataEntity);
            }
            return headerCloned;
        }
        #endregion
    }
}
