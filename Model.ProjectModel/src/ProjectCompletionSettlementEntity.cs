/*
 * Holds the header fields and the checklist of settlement documents for a project's completion
 * settlement, and reads and writes them to an XML node tree. The six header strings are stored as
 * ITEM children. Each ITEM's display name is mapped to a property name through
 * SettlementParam.SettlementNameDictionary, and its value is set and read by reflection. Each
 * checklist entry is a ProjectCompletionSettlementDatum kept in SettlementDatumItemList. When a
 * node has no children or no DATUM entries, a fixed sixteen-entry default checklist is built
 * instead. Clone and Recover both copy the checklist item by item, so two entities do not share
 * one list.
 */
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;
using Model.ResourceModel;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Model.ProjectModel
{
    /// <summary>
    /// 工程实体
    /// </summary>
    public class ProjectCompletionSettlementEntity: XmlStorageBase ,ICloneable
    {
        /// <summary>
        /// 工程名称
        /// </summary>
        private string m_projectName;
        /// <summary>
        ///工程编号
        /// </summary>
        private string m_projectCode;
        /// <summary>
        ///施工单位
        /// </summary>
        private string m_constructionUnitInCharge;
        /// <summary>
        ///施工项目内容
        /// </summary>
        private string m_constructionDescription;
        /// <summary>
        ///施工负责人
        /// </summary>
        private string m_constructionUnitInChargePerson;
        /// <summary>
        ///监理编制
        /// </summary>
        private string m_directorPerson;
        /// <summary>
        ///项目经理
        /// </summary>
        private string m_projectManagerPerson;
        /// <summary>
        ///工程名称
        /// </summary>
        public string ProjectName
        {
            get
            {
                return m_projectName;
            }
            set
            {
                m_projectName = value;
            }
        }
        /// <summary>
        /// 工程编号
        /// </summary>
        public string ProjectCode
        {
            get
            {
                return m_projectCode;
            }
            set
            {
                m_projectCode = value;
            }
        }
        /// <summary>
        /// 施工项目内容
        /// </summary>
        public string ConstructionDescription
        {
            get
            {
                return m_constructionDescription;
            }
            set
            {
                m_constructionDescription = value;
            }
        }
        /// <summary>
        ///施工负责人字段
        /// </summary>
        public string ConstructionUnitInChargePerson
        {
            get
            {
                return m_constructionUnitInChargePerson;
            }
            set
            {
                m_constructionUnitInChargePerson = value;
            }
        }
        /// <summary>
        /// 监理编制
        /// </summary>
        public string DirectorPerson
        {
            get
            {
                return m_directorPerson;
            }
            set
            {
                m_directorPerson = value;
            }
        }
        /// <summary>
        ///项目经理
        /// </summary>
        public string ProjectManagerPerson
        {
            get
            {
                return m_projectManagerPerson;
            }
            set
            {
                m_projectManagerPerson = value;
            }
        }
        /// <summary>
        ///结算资料
        /// </summary>
        private List<ProjectCompletionSettlementDatum> m_itemList = new List<ProjectCompletionSettlementDatum>();
        /// <summary>
        ///结算资料
        /// </summary>
        public List<ProjectCompletionSettlementDatum> SettlementDatumItemList
        {
            get
            {
                return m_itemList;
            }
            set
            {
                m_itemList = value;
            }
        }
        /// <summary>
        /// Created per instance. Its SettlementNameDictionary is the one mapping used by both
        /// LoadXmlStorage (display name to property) and SaveXmlStorage (one ITEM per entry), so a
        /// header property is persisted only if it has an entry there.
        /// </summary>
        public CompletionSettlementParameters SettlementParam = new CompletionSettlementParameters();
        /// <summary>
        /// Only the header strings are set here. The checklist stays empty until LoadXmlStorage
        /// either reads DATUM nodes or falls back to InitialSettlementContent.
        /// </summary>
        public ProjectCompletionSettlementEntity()
        {
            InitialSettlementBaseParam();
        }
        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns>克隆出的竣工结算实体</returns>
        public object Clone()
        {
            // MemberwiseClone copies the string fields and the object references as they are, so
            // without the next line the copy would share SettlementDatumItemList with this entity.
            // SettlementParam stays shared between the two.
            ProjectCompletionSettlementEntity entity = this.MemberwiseClone() as ProjectCompletionSettlementEntity;
            entity.SettlementDatumItemList = new List<ProjectCompletionSettlementDatum>();
            // Each datum is cloned through its own Clone, so editing an entry in the copy leaves
            // the original's entry unchanged.
            foreach (ProjectCompletionSettlementDatum item in this.SettlementDatumItemList)
            {
                entity.SettlementDatumItemList.Add(item.Clone() as ProjectCompletionSettlementDatum);
            }
            return entity;
        }
        /// <summary>
        /// 从原实体恢复
        /// </summary>
        /// <param name="orignalEntity">原竣工结算实体</param>
        public void Recover(ProjectCompletionSettlementEntity orignalEntity)
        {
            // Copies the six header strings and rebuilds the checklist from clones of the source's
            // entries. SettlementParam is left as it is.
            this.ProjectName =orignalEntity. ProjectName;
            this.ProjectCode = orignalEntity.ProjectCode;
            this.ConstructionDescription = orignalEntity.ConstructionDescription;
            this.ConstructionUnitInChargePerson = orignalEntity.ConstructionUnitInChargePerson;
            this.DirectorPerson = orignalEntity.DirectorPerson;
            this.ProjectManagerPerson = orignalEntity.ProjectManagerPerson ;
            // A fresh list replaces the current one instead of clearing it, so any other holder of
            // the old list keeps its previous contents.
            this.SettlementDatumItemList = new  List<ProjectCompletionSettlementDatum>();
            foreach (ProjectCompletionSettlementDatum item in orignalEntity.SettlementDatumItemList)
            {
                SettlementDatumItemList.Add(item.Clone() as ProjectCompletionSettlementDatum);
            }
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="node">数据节点</param>
        /// <returns>是否加载成功</returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // A missing or childless node is treated as a new project: the default checklist is
            // built, and the header keeps the values it already has.
            if (node == null || node.GetChildren().Count == 0)
            {
                InitialSettlementContent();
            }
            else {

                //1.加载基本参数
                List<XmlNodeExtend> itemCollection = node.GetChildrenByName("ITEM");
                if (itemCollection.Count > 0)
                {
                    List<XmlNodeExtend> xmlNodeColl = node.GetChildren();
                    PropertyInfo proInfo = null;
                    string propertyName = string.Empty;

                    foreach (XmlNodeExtend itemNode in itemCollection)
                    {
                        XmlNodeExtend temNode = itemNode;
                        // The stored 名称 attribute is a display name. The dictionary turns it into
                        // a property name, which reflection then resolves on this type.
                        propertyName = SettlementParam.SettlementNameDictionary[temNode.GetAttribute("名称")];
                        proInfo = this.GetType().GetProperty(propertyName);
                        // Convert.ChangeType converts the 值 text to the property's type. All six
                        // header properties are strings, so the text is assigned unchanged.
                        proInfo.SetValue(this, Convert.ChangeType(temNode.GetAttribute("值"), proInfo.PropertyType), null);
                    }
                }

                //加载结算资料
                List<XmlNodeExtend> itemDatumCollection = node.GetChildrenByName("DATUM");
                // A node that has header ITEMs but no DATUM children still gets the sixteen
                // default entries.
                if (itemDatumCollection.Count == 0)
                {
                    InitialSettlementContent();
                }
                else
                {
                    foreach (XmlNodeExtend itemNode in itemDatumCollection)
                    {
                        XmlNodeExtend temNode = itemNode;
                        ProjectCompletionSettlementDatum itemDatum = new ProjectCompletionSettlementDatum();
                        // Entries whose own load reports failure are skipped. Successful ones are
                        // appended to the existing list in document order.
                        if (itemDatum.LoadXmlStorage(temNode))
                        {
                            this.SettlementDatumItemList.Add(itemDatum);
                        }
                    }
                }
            }

            // Runs after both branches, so a blank description is replaced with the standard
            // declaration text whether the data came from XML or from defaults. The method returns
            // true in every case.
            if (StringExtend.IsBlank(this.ConstructionDescription))
            {
                this.ConstructionDescription = "    以上所报工程竣工结算资料已齐全，作为工程竣工结算资料，若有遗漏本单位自愿放弃该部分工程费用的结算，不再补报。";
            }
            return true;
        }
        /// <summary>
        /// 保存到xml节点
        /// </summary>
        /// <returns>是否成功</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            XmlNodeExtend nodeItem = null;
            string temp = string.Empty;

            //保存基本参数
            PropertyInfo proInfo = null;
            // Writes one ITEM child per dictionary entry. 名称 holds the dictionary key and 值 holds
            // the current property value, with null written as an empty string, so LoadXmlStorage
            // can map it back through the same dictionary.
            foreach (KeyValuePair<string, string>item in this.SettlementParam.SettlementNameDictionary )
	        {
                nodeItem = new XmlNodeExtend();
                nodeItem.Name = "ITEM";
                nodeItem.SetAttribute("名称", item.Key);
                proInfo = this.GetType().GetProperty(item.Value);
                nodeItem.SetAttribute("值", (proInfo.GetValue(this, null) ?? "").ToString());

                node.AddChild(nodeItem);
	        }

            //保存结算资料
            foreach (ProjectCompletionSettlementDatum item in this.SettlementDatumItemList)
            {
                // The parent node itself is passed, so each datum decides how to attach itself.
                // LoadXmlStorage reads entries back from the DATUM children of this node.
                item.SaveXmlStorage(node);
            }

            return true;

        }
        /// <summary>
        /// 初始化参数
        /// </summary>
        private void InitialSettlementBaseParam()
        {
            //初始化基本参数信息
            this.ProjectName = "";
            this.ProjectCode = "";
            this.ConstructionDescription = "";
            this.ConstructionUnitInChargePerson = "";
            this.DirectorPerson = "";
            this.ProjectManagerPerson = "";
        }

        /// <summary>
        /// 加载结算内容
        /// </summary>
        private void InitialSettlementContent()
        {
            //添加结算资料
            ProjectCompletionSettlementDatum item = null;
            // Appends the sixteen standard document types, numbered 1 to 16, in a fixed order. The
            // list is not cleared first, so callers use this only when no DATUM entries were read
            // in the current load.
            item = new ProjectCompletionSettlementDatum(1,"工程结算书");
            SettlementDatumItemList.Add(item);
            item = new ProjectCompletionSettlementDatum(2,"竣工图纸或施工图纸");
            SettlementDatumItemList.Add(item);
            item = new ProjectCompletionSettlementDatum(3,"隐蔽资料");
            SettlementDatumItemList.Add(item);
            item = new ProjectCompletionSettlementDatum(4,"主要工程量审核表");
            SettlementDatumItemList.Add(item);
            item = new ProjectCompletionSettlementDatum(5,"甲供设备材料的领料单");
            SettlementDatumItemList.Add(item);
            item = new ProjectCompletionSettlementDatum(6,"甲供设备材料的退料单");
            SettlementDatumItemList.Add(item);
            item = new ProjectCompletionSettlementDatum(7,"拆除材料的退料单");
            SettlementDatumItemList.Add(item);
            item = new ProjectCompletionSettlementDatum(8,"自购材料表");
            SettlementDatumItemList.Add(item);
            item = new ProjectCompletionSettlementDatum(9,"自购材料设备供货合同或发票");
            SettlementDatumItemList.Add(item);
            item = new ProjectCompletionSettlementDatum(10,"工程项目质量竣工验收单");
            SettlementDatumItemList.Add(item);
            item = new ProjectCompletionSettlementDatum(11,"工程设计变更通知单");
            SettlementDatumItemList.Add(item);
            item = new ProjectCompletionSettlementDatum(12,"工程量变化（增加或减少）签证单");
            SettlementDatumItemList.Add(item);
            item = new ProjectCompletionSettlementDatum(13,"招投标相关文件");
            SettlementDatumItemList.Add(item);
            item = new ProjectCompletionSettlementDatum(14,"工程施工承包合同文件");
            SettlementDatumItemList.Add(item);
            item = new ProjectCompletionSettlementDatum(15,"其他有关结算资料");
            SettlementDatumItemList.Add(item);
            item = new ProjectCompletionSettlementDatum(16,"特殊工程内容的说明资料");
            SettlementDatumItemList.Add(item);
        }
    }
}
