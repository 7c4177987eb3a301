/*
 * A named index holding name/value string pairs. The name is an attribute on the index's own node,
 * and each pair is an ITEM child of that node. LoadXmlStorage and SaveXmlStorage both work on that
 * same node.
 */
using System;
using System.Collections.Generic;

using Base.BaseData;
using Base.BaseSetting;

namespace Model.ProjectModel
{
    public class TechEcnomicIndexEntity : XmlStorageBase
    {
        #region 方法
        public string TechEcnomicIndexName 
        {
            get
            {
                return m_techEcnomicIndexName;
            }
            set
            {
                m_techEcnomicIndexName = value;
            }
        }
        public Dictionary<string, string> TechDictionary
        {
            get
            {
                return m_techDictionary;
            }
            set
            {
                this.m_techDictionary = value;
            }
        }
        #endregion

        #region 指标名称
        private string m_techEcnomicIndexName = String.Empty;
        #endregion

        #region 指标值
        private Dictionary<string, string> m_techDictionary = new Dictionary<string, string>();

        #endregion

        #region XMLStorage
        /// <summary>
        /// 从储存文件中加载对象数据
        /// </summary>
        /// <param name="node"></param>
        public override bool LoadXmlStorage(Data.DataAccess.XmlNodeExtend node)
        {
            // Returns false without reading anything when the node or its attribute collection is
            // null, and the dictionary stays as it was.
            if (null == node || null == node.Attributes)
                return false;
            m_techEcnomicIndexName = node.GetAttribute("名称");

            string tmpName = "";
            string tmpValue = "";
            List<Data.DataAccess.XmlNodeExtend> tmpList = node.GetChildren();
            // Every child is read as a pair whatever its element name, and a repeated name keeps
            // the last value read.
            foreach (Data.DataAccess.XmlNodeExtend tmp in tmpList)
            {
                tmpName = tmp.GetAttribute("名称");
                tmpValue = tmp.GetAttribute("值");
                m_techDictionary[tmpName] = tmpValue;
            }
            return true;
        }

        /// <summary>
        /// 保存对象数据到储存文件中
        /// </summary>
        /// <param name="node"></param>
        public override bool SaveXmlStorage(Data.DataAccess.XmlNodeExtend node)
        {
            if (null == node)
                return false;
            // Unlike the other storage classes here, this writes into node itself and does not
            // create a child element for the index.
            node.SetAttribute("名称", m_techEcnomicIndexName);

            Data.DataAccess.XmlNodeExtend tmpNode = null;
            foreach (KeyValuePair<string, string> tmp in m_techDictionary)
            {
                tmpNode = new Data.DataAccess.XmlNodeExtend();
                tmpNode.Name = "ITEM";
                tmpNode.SetAttribute("名称", tmp.Key);
                tmpNode.SetAttribute("值", tmp.Value);

                node.AddChild(tmpNode);
            }

            return true;
        }
        #endregion
    }
}
