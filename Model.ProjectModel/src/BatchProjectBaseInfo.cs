/*
 * Keeps one batch project's basic information (name, relative path and a key/value attribute
 * dictionary) together with a catalog of material and equipment quantities, and moves them to and
 * from an XmlNodeExtend tree. LoadXmlStorage and SaveXmlStorage use the same layout: attributes on
 * the node itself, a ProjectBaseInfo child holding the dictionary, and a QuantityList child with
 * one QuantityItem per quantity. Clone gives an independent copy of the base info and quantity
 * tree under a new storage guid. CalculateProject can run only after BuildProject has been set and
 * Check is true; it copies the project's cost totals into the dictionary so the next save writes
 * them out.
 */
using System;
using System.Collections.Generic;
using Data.DataAccess;

using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.BaseSetting;
using Base.CustomControls;

namespace Model.ProjectModel
{
    /// <summary>
    /// 工程基础信息
    /// </summary>
    public class BatchProjectBaseInfo : XmlStorageBase, ICloneable
    {
        /// <summary>
        /// 项目基础信息
        /// </summary>
        public WeaveBasicInfoEntity WeaveBaseInfo
        {
            get { return m_weaveBaseInfo; }
            set { m_weaveBaseInfo = value; }
        }
        /// <summary>
        /// Created at construction so load, save and clone can write into it without a null check;
        /// the setter can still replace it with any instance, including null.
        /// </summary>
        private WeaveBasicInfoEntity m_weaveBaseInfo = new WeaveBasicInfoEntity();

        /// <summary>
        /// 数量信息
        /// </summary>
        public CatalogEntity QuantityRoot
        {
            get { return m_quantityRoot; }
            set { m_quantityRoot = value; }
        }
        /// <summary>
        /// Root catalog whose children are the quantity entities; LoadXmlStorage only appends to
        /// it, so loading twice into the same instance yields both sets of items.
        /// </summary>
        private CatalogEntity m_quantityRoot = new CatalogEntity();

        /// <summary>
        /// 创建工程
        /// </summary>
        public ProjectEntity BuildProject = null;

        /// <summary>
        /// 关联的工效，材料，设备字典
        /// </summary>
        public Dictionary<QuantityBaseEntity, Model.ResourceModel.ResRelationQuantityBaseEntity> RelationQuantityDic = null;

        /// <summary>
        /// 关联数量土石方字典
        /// </summary>
        public Dictionary<QuantityBaseEntity,DataList<EarthWorkEntity>> RelationEarthDic = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public BatchProjectBaseInfo()
        {            
            // Both dictionaries start empty here; Clone does not rebuild them, so a clone and its
            // original fill the same two dictionaries.
            RelationQuantityDic = new Dictionary<QuantityBaseEntity,Model.ResourceModel.ResRelationQuantityBaseEntity>();
            RelationEarthDic = new Dictionary<QuantityBaseEntity, DataList<EarthWorkEntity>>();
        }

        /// <summary>
        /// 从Xml读取数据
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // With no node or no attributes, nothing is read, the current state is kept and false
            // is returned.
            if (null == node || null == node.Attributes)
                return false;

            //读取批量基础信息
            m_weaveBaseInfo.ProjectName = node.GetAttribute("工程名称");
            m_weaveBaseInfo.RelativePath = node.GetAttribute("相对路径");
            XmlNodeExtend baseinfoNode = node.GetFirstChildByName("ProjectBaseInfo");
            if (null != baseinfoNode)
            {
                foreach (KeyValue kv in baseinfoNode.Attributes)
                {
                    // Indexer assignment replaces any existing value, so a key already in the
                    // dictionary takes the value read from the XML.
                    m_weaveBaseInfo.WeaveBasicInfoDict[kv.key] = kv.value;
                }
            }
            if (m_weaveBaseInfo.WeaveBasicInfoDict.ContainsKey("工程名称"))
            {
                m_weaveBaseInfo.ProjectName = m_weaveBaseInfo.WeaveBasicInfoDict["工程名称"];
            }
            //读取工料列表
            XmlNodeExtend qtyLstNode = node.GetFirstChildByName("QuantityList");
            if (null != qtyLstNode)
            {
                List<XmlNodeExtend> qtyNodes = qtyLstNode.GetChildrenByName("QuantityItem");
                foreach (XmlNodeExtend qtyNode in qtyNodes)
                {
                    QuantityBaseEntity qty = null;
                    // Only the categories 主材 and 设备 produce an entity; any other category leaves
                    // qty null and the item is skipped.
                    if (qtyNode.GetAttribute("类别").Equals("主材"))
                    {
                        qty = QuantityFactory.GetInstance(QuantityType.MATERIAL, null) as MaterialEntity;
                    }
                    else if (qtyNode.GetAttribute("类别").Equals("设备"))
                    {
                        qty = QuantityFactory.GetInstance(QuantityType.EQUIPMENT, null) as EquipmentEntity;
                    }

                    // An item whose own load fails is dropped without notice, and the method still
                    // returns true.
                    if (null != qty && qty.LoadXmlStorage(qtyNode))
                    {
                        QuantityRoot.AddChild(qty);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 保存到Xml
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {          
            // The name is written both here and, if present in the dictionary, as a
            // ProjectBaseInfo attribute; on load the dictionary entry wins.
            node.SetAttribute("工程名称", m_weaveBaseInfo.ProjectName);           
            node.SetAttribute("相对路径", m_weaveBaseInfo.RelativePath);
            XmlNodeExtend baseinfoNode = new XmlNodeExtend();
            baseinfoNode.Name ="ProjectBaseInfo";
            foreach (string key in m_weaveBaseInfo.WeaveBasicInfoDict.Keys)
            {
                baseinfoNode.SetAttribute(key, m_weaveBaseInfo.WeaveBasicInfoDict[key]);
            }
            node.AddChild(baseinfoNode);
            XmlNodeExtend qtyListNode = new XmlNodeExtend();
            qtyListNode.Name = "QuantityList";
            foreach (QuantityBaseEntity qty in this.QuantityRoot.GetChildrenEnumerator())
            {
                XmlNodeExtend qtyNode = new XmlNodeExtend();
                qtyNode.Name = "QuantityItem";
                // A quantity that cannot save itself is left out of QuantityList instead of
                // stopping the save.
                if (!qty.SaveXmlStorage(qtyNode))
                {
                    continue;
                }
                qtyListNode.AddChild(qtyNode);
            }
            node.AddChild(qtyListNode);

            return true;
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
             // MemberwiseClone shares BuildProject and both relation dictionaries with the
             // original; only the guid, base info and quantity tree are replaced.
             BatchProjectBaseInfo info = this.MemberwiseClone() as BatchProjectBaseInfo;

             //复制基础信息
             info.m_weaveBaseInfo = new WeaveBasicInfoEntity();
             info.m_weaveBaseInfo.ProjectName = m_weaveBaseInfo.ProjectName;
             info.m_weaveBaseInfo.RelativePath = m_weaveBaseInfo.RelativePath;
             // Copying Check keeps the clone eligible for CalculateProject exactly when the
             // original is.
             info.m_weaveBaseInfo.Check = m_weaveBaseInfo.Check;
             foreach (string key in m_weaveBaseInfo.WeaveBasicInfoDict.Keys)
             {
                 // Values are copied into a fresh dictionary, so later edits to the clone's base
                 // info do not reach the original.
                 info.m_weaveBaseInfo.WeaveBasicInfoDict[key] = m_weaveBaseInfo.WeaveBasicInfoDict[key];
             }

            //重写Guid
             info.StorageGuid = GuidExtend.GenGuid();

            //克隆工料列表
             info.QuantityRoot = this.QuantityRoot.Clone() as CatalogEntity;

            return info;
        }

        /// <summary>
        /// 计算工程
        /// </summary>
        /// <returns></returns>
        public bool CalculateProject()
        {
            //计算工程确保对应的工程文件存在
            if (null == BuildProject || !m_weaveBaseInfo.Check)
                return false;

            // Overwrites the summary entries from BuildProject; three keys differ from their
            // source variables (建贷利息 from 建设期贷款利息, 静态投资 from 工程静态投资, 动态投资 from 工程动态投资).
            m_weaveBaseInfo.WeaveBasicInfoDict["工程名称"] = BuildProject.BaseInfo.ProjectPropertyInfo.ProjectName;
            m_weaveBaseInfo.WeaveBasicInfoDict["工程编号"] = BuildProject.BaseInfo.ProjectPropertyInfo.ProjectCode;
            m_weaveBaseInfo.WeaveBasicInfoDict["建筑工程费"] = BuildProject.GetVariable("建筑工程费").ToString();
            m_weaveBaseInfo.WeaveBasicInfoDict["安装工程费"] = BuildProject.GetVariable("安装工程费").ToString();
            m_weaveBaseInfo.WeaveBasicInfoDict["设备购置费"] = BuildProject.GetVariable("设备购置费").ToString();
            m_weaveBaseInfo.WeaveBasicInfoDict["编制年价差"] = BuildProject.GetVariable("编制年价差").ToString();
            m_weaveBaseInfo.WeaveBasicInfoDict["其他费用"] = BuildProject.GetVariable("其他费用").ToString();
            m_weaveBaseInfo.WeaveBasicInfoDict["建贷利息"] = BuildProject.GetVariable("建设期贷款利息").ToString();
            m_weaveBaseInfo.WeaveBasicInfoDict["静态投资"] = BuildProject.GetVariable("工程静态投资").ToString();
            m_weaveBaseInfo.WeaveBasicInfoDict["动态投资"] = BuildProject.GetVariable("工程动态投资").ToString();

            // The values are stored as strings made by ToString, so their format follows the
            // variable's own type.
            return true;
        }
    }
}
