/*
 * Wraps an XmlElement as a tree node whose children are built lazily. The first GetChildren call
 * turns each child element into a wrapper holding its decoded name, simple text and attribute
 * list, and caches it. The name and attribute lookups read that cached list, and the add, insert
 * and delete methods change only the list, never the XmlElement. ClearNode and ClearChildren empty
 * the cache and mark it loaded, so it is not rebuilt from the element. LoadChildrenNode writes the
 * node and its subtree depth first to a BinaryWriter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;

namespace Data.DataAccess
{
    public class XmlNodeExtend
    {
        /// <summary>
        /// The wrapped element is the source for the lazy child load; replacing it after the
        /// children were loaded does not change them.
        /// </summary>
        public XmlElement Element
        {
            set { m_element = value; }
            get { return m_element; }
        }
        public string Name;
        public string Text;
        public XmlNodeExtend Parent = null;
        /// <summary>
        /// Public and may be set to null; the lookup methods treat null as no attributes, and
        /// SetAttribute creates a new list.
        /// </summary>
        public List<KeyValue> Attributes = new List<KeyValue>();

        private List<XmlNodeExtend> m_children = new List<XmlNodeExtend>();

        private XmlElement m_element = null;
        /// <summary>
        /// Set once children have been read from the element, or cleared, so GetChildren does not
        /// read the element again and append duplicates.
        /// </summary>
        private bool m_bInit = false;

        public XmlNodeExtend GetParent()
        {
            return Parent;
        }
        
        /// <summary>
        /// 获取节点的属性
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GetAttribute(string name)
        {
            // Keys compare with ordinal string equality; a missing attribute gives string.Empty,
            // while a found one returns its stored value as is.
            KeyValue kv = Attributes != null ? Attributes.Find(a => a.key == name) : null;
            if (kv != null)
            {
                return kv.value;
            }

            return string.Empty;
        }

        /// <summary>
        /// 节点是否有该属性
        /// </summary>
        public bool ContainsKey(string name)
        {
            return Attributes != null && Attributes.Exists(a => a.key == name);
        }

        /// <summary>
        /// 设置节点的属性
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public void SetAttribute(string name, string value)
        {
            if (Attributes == null)
            {
                Attributes = new List<KeyValue>();
            }

            // Overwrites the first match in place, so keys stay unique as long as they are only
            // added through this method.
            KeyValue kv = Attributes.Find(a => a.key == name);
            if (kv != null)
            {
                kv.value = value;
            }
            else
            {
                Attributes.Add(new KeyValue { key = name, value = value });
            }
        }

        /// <summary>
        /// 获取子节点列表
        /// </summary>
        /// <returns></returns>
        public List<XmlNodeExtend> GetChildren()
        {
            // With no element, nothing is loaded and the flag stays false, so the list returned
            // holds only what AddChild or InsertChild put there; nodes added before the first load
            // stay ahead of the parsed ones.
            if (!m_bInit && null != m_element)
            {
                foreach (XmlNode cnode in m_element.ChildNodes)
                {
                    // Only element children become nodes; text, comments and other node kinds are
                    // skipped.
                    XmlElement ce = cnode as XmlElement;
                    if (ce == null)
                    {
                        continue;
                    }

                    XmlNodeExtend cnodeE = new XmlNodeExtend();
                    cnodeE.Element = ce;
                    cnodeE.Parent = this;
                    // Text is set only when the element has exactly one child node and that node
                    // is not an element.
                    cnodeE.Text = GetInnerText(ce);
                    // XmlConvert.DecodeName turns escape sequences of the form _xHHHH_ back into
                    // characters, so Name may differ from the raw element name.
                    cnodeE.Name = XmlConvert.DecodeName(ce.Name);

                    cnodeE.Attributes = new List<KeyValue>();
                    foreach (XmlAttribute cattr in ce.Attributes)
                    {
                        cnodeE.Attributes.Add(new KeyValue { key = XmlConvert.DecodeName(cattr.Name), value = cattr.Value });
                    }

                    m_children.Add(cnodeE);
                }

                m_bInit = true;
            }

            return m_children;
        }

        /// <summary>
        /// 根据名称获取子节点集合
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public List<XmlNodeExtend> GetChildrenByName(string name)
        {
            if (!m_bInit)
                GetChildren();

            List<XmlNodeExtend> tmp = new List<XmlNodeExtend>();

            if (m_children.Count > 0)
            {
                // A null name returns the cached list itself rather than a copy, so changes to it
                // change this node's children; any other name gives a new list, empty when nothing
                // matches.
                if (null == name)
                {
                    return m_children;
                }

                for (int i = 0; i < m_children.Count; i++)
                {
                    // Case-sensitive, exact match on the decoded name.
                    if (m_children[i].Name.Equals(name))
                        tmp.Add(m_children[i]);
                }
            }

            return tmp;
        }

        /// <summary>
        /// 根据名称筛选出第一个子节点
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public XmlNodeExtend GetFirstChildByName(string name)
        {
            if (!m_bInit)
                GetChildren();

            if (m_children.Count > 0)
            {
                for (int i = 0; i < m_children.Count; i++)
                {
                    if (m_children[i].Name.Equals(name))
                        return m_children[i];
                }
            }

            return null;
        }

        /// <summary>
        /// 筛选出第一个属性name的值为value的子节点
        /// </summary>
        public XmlNodeExtend GetFirstChildrenByAttribute(string name, string value)
        {
            // Because GetAttribute returns string.Empty for a missing attribute, a value of ""
            // also matches the first child that lacks the attribute; null when no child matches.
            return GetChildren().Find(c => c.GetAttribute(name) == value);
        }

        /// <summary>
        /// 增加子节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool AddChild(XmlNodeExtend node)
        {
            // Duplicates are detected with Contains; the added node's Parent is left unchanged.
            if (!m_children.Contains(node))
            {
                m_children.Add(node);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 插入子节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool InsertChild(XmlNodeExtend node, int index)
        {
            // An index equal to the count appends: with 3 children, index 3 appends and 4 returns
            // false. It works on the list as it stands and does not trigger the lazy load.
            if (index > m_children.Count)
                return false;
            else if (index == m_children.Count)
                m_children.Add(node);
            else
                m_children.Insert(index, node);

            return true;
        }

        /// <summary>
        /// 删除子节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool DeleteChild(XmlNodeExtend node)
        {
            if (!m_children.Contains(node))
                return false;

            return m_children.Remove(node);
        }

        /// <summary>
        /// 删除子节点
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool DeleteChild(int index)
        {
            // With 3 children, index 2 removes the last one and index 3 returns false.
            if (index >= m_children.Count)
                return false;

            m_children.RemoveAt(index);

            return true;
        }

        /// <summary>
        /// 清空节点的子树、属性和所引用的XmlElement以释放内存; 节点本身仍留在其父节点中
        /// </summary>
        public void ClearNode(XmlNodeExtend node)
        {
            // Clears the argument node's subtree, not this instance's; recursion reaches each
            // descendant before its parent's list is emptied, so every descendant also loses its
            // attributes and element.
            foreach (XmlNodeExtend child in node.m_children)
                ClearNode(child);
            node.ClearChildren();
            if (node.Attributes != null)
                node.Attributes.Clear();
            node.Element = null;
        }

        /// <summary>
        /// 清空所有子节点以释放内存
        /// </summary>
        public void ClearChildren()
        {
            // The children themselves stay whole: callers keep detached children to load later.
            m_children.Clear();
            // Marking the list as loaded keeps a later GetChildren from rebuilding it from the
            // element.
            m_bInit = true;
        }

        private string GetInnerText(XmlElement e)
        {
            string text = null;

            // For example, <a>x</a> gives "x", while <a><b/></a> and <a>x<b/></a> both give null.
            if (e.ChildNodes != null && e.ChildNodes.Count == 1)
            {
                XmlElement ele = e.ChildNodes[0] as XmlElement;
                if (ele == null)
                {
                    text = e.ChildNodes[0].InnerText;
                }
            }

            return text;
        }

        public void LoadChildrenNode(BinaryWriter binaryWriter)
        {
            // Nulls are written as empty strings because BinaryWriter.Write(string) throws on
            // null; each string is written with a length prefix.
            string strName = Name != null ? Name : "";
            string strText = Text != null ? Text : "";
            binaryWriter.Write(strName);   //Name节点的名称
            binaryWriter.Write(strText);   //Name节点中的内容


            int attributesCount = Attributes != null ? Attributes.Count : 0;
            // The layout per node is name, text, attribute count, key and value pairs, child
            // count, then each child in the same layout.
            binaryWriter.Write(attributesCount);

            if (attributesCount > 0)
            {
                foreach (var item in Attributes)
                {
                    string strKey = item.key != null ? item.key : "";
                    string strValue = item.value != null ? item.value : "";

                    binaryWriter.Write(strKey);
                    binaryWriter.Write(strValue);
                }
            }

            // GetChildren runs the lazy load, so writing a node also loads its whole subtree from
            // the elements.
            List<XmlNodeExtend> nodeList = GetChildren();
            if (nodeList == null)
            {
                binaryWriter.Write(0);
            }
            else
            {
                binaryWriter.Write(nodeList.Count);   //子节点数量
                foreach (XmlNodeExtend node in nodeList)
                {
                    node.LoadChildrenNode(binaryWriter);
                }
            }

        }
    }
}
