/*
 * A leaf bill in the bill guide catalog tree: code, name, unit, work contents, characteristic
 * items and a usage rule text. It overrides the catalog's virtual members: IsBill returns true,
 * FindBillByCode matches only its own code, and GetShowName joins code and name. Load reads the
 * name, code and unit attributes plus the optional BILL_WORK_CONTENT, BILL_GUIDE_CHARACTER and
 * BILL_GUIDE_RULE children. Save writes the same structure but leaves out each section that is
 * empty, so both directions treat a missing section as empty.
 */
using System;
using System.Collections.Generic;
using Base.BaseData;
using Data.DataAccess;

namespace Model.ResourceModel
{
    /// <summary>
    /// 类名：ResBillEntity
    /// 描述：清单实体
    /// </summary>
    public class ResBillEntity : ResBillCatalogEntity
    {
        /// <summary>
        /// The string fields start empty instead of null. A new bill therefore shows and saves
        /// empty text.
        /// </summary>
        private string m_code = "";

        /// <summary>
        /// 编码
        /// </summary>
        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        private string m_unit = "";

        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get { return m_unit; }
            set { m_unit = value; }
        }

        /// <summary>
        /// 按照节点指定的显示名称进行获取
        /// </summary>
        /// <returns></returns>
        public override string GetShowName()
        {
            // For example, Code "A01" and Name "Earthwork" give "A01 Earthwork".
            return Code + " " + Name;
        }

        /// <summary>
        /// 判断是否是清单(子节点没有清单)
        /// </summary>
        /// <returns>true | false</returns>
        public override bool IsBill()
        {
            // Marks this entry as a leaf bill. BillLibManager.SearchBillByName considers only
            // entries for which this returns true.
            return true;
        }

        /// <summary>
        /// 通过清单编码搜索清单
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public override ResBillEntity FindBillByCode(string code)
        {
            // Uses exact, case-sensitive string equality. BillLibManager trims the query, so " A01
            // " finds "A01", but "a01" does not.
            if (code == Code)
            {
                return this;
            }
            // A bill has no children to search, so a mismatch ends the search here.
            return null;
        }

        string m_name = "";

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        List<ResBillWorkContentEntity> m_billWorkContentList = new List<ResBillWorkContentEntity>();

        /// <summary>
        /// 指引清单工作内容
        /// </summary>
        public List<ResBillWorkContentEntity> BillWorkContentList
        {
            get { return m_billWorkContentList; }
            set { m_billWorkContentList = value; }
        }

        List<ResBillCharacterItemEntity> m_billCharacterItemList = new List<ResBillCharacterItemEntity>();

        /// <summary>
        /// 指引清单特征项
        /// </summary>
        public List<ResBillCharacterItemEntity> BillCharacterItemList
        {
            get { return m_billCharacterItemList; }
            set { m_billCharacterItemList = value; }
        }

        string m_strCuideRule = "";
        /// <summary>
        /// 指引清单使用规则
        /// </summary>
        public string BillGuideRule
        {
            get { return m_strCuideRule; }
            set { m_strCuideRule = value; }
        }

        /// <summary>
        /// 装载清单信息
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // This override does not call the base loader; only the values below are read. It
            // returns false when there is no node or no attribute set, so the parent can skip the
            // entry.
            if (null == node || null == node.Attributes)
            {
                return false;
            }

            m_name = node.GetAttribute("名称");
            m_code = node.GetAttribute("编号");
            m_unit = node.GetAttribute("单位");

            //清单工作内容
            XmlNodeExtend workContentItem = node.GetFirstChildByName("BILL_WORK_CONTENT");
            // The section is optional. Only WORK_CONTENT children inside it are read, and any item
            // that fails to load is left out.
            if (null != workContentItem)
            {
                List<XmlNodeExtend> childNodeList1 = workContentItem.GetChildrenByName("WORK_CONTENT");
                foreach (XmlNodeExtend childNode in childNodeList1)
                {
                    XmlNodeExtend contentNode = childNode;
                    ResBillWorkContentEntity itemEntity = new ResBillWorkContentEntity();
                    if (itemEntity.LoadXmlStorage(contentNode))
                    {
                        this.m_billWorkContentList.Add(itemEntity);
                    }
                }
            }
            //清单特征项目
            XmlNodeExtend characterItem = node.GetFirstChildByName("BILL_GUIDE_CHARACTER");
            // The same optional handling applies to characteristic items, which are read only from
            // CHARACTER_ITEM children.
            if (null != characterItem)
            {
                List<XmlNodeExtend> childNodeList1 = characterItem.GetChildrenByName("CHARACTER_ITEM");
                foreach (XmlNodeExtend childNode in childNodeList1)
                {
                    XmlNodeExtend contentNode = childNode;
                    ResBillCharacterItemEntity itemEntity = new ResBillCharacterItemEntity();
                    if (itemEntity.LoadXmlStorage(contentNode))
                    {
                        this.m_billCharacterItemList.Add(itemEntity);
                    }
                }
            }
            XmlNodeExtend guideRuleNode = node.GetFirstChildByName("BILL_GUIDE_RULE");
            // The whole Text of the rule node becomes the rule. Without the node, the rule keeps
            // its current value, which is empty on a new instance.
            if (null != guideRuleNode)
            {
                m_strCuideRule = guideRuleNode.Text;
            }

            return true;
        }

        /// <summary>
        /// 存储清单信息
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            //序列化
            if (null == node)
            {
                return false;
            }
            node.SetAttribute("名称", m_name);
            node.SetAttribute("编号", m_code);
            node.SetAttribute("单位", m_unit);

            // An empty list writes no section at all. Load also treats an absent section as an
            // empty list.
            if (m_billWorkContentList.Count > 0)
            {
                XmlNodeExtend workContentNode = new XmlNodeExtend();
                workContentNode.Name = "BILL_WORK_CONTENT";
                node.AddChild(workContentNode);
                foreach (ResBillWorkContentEntity entity in m_billWorkContentList)
                {
                    XmlNodeExtend childNode = new XmlNodeExtend();
                    childNode.Name = "WORK_CONTENT";
                    if (entity.SaveXmlStorage(childNode))
                    {
                        workContentNode.AddChild(childNode);
                    }
                }
            }

            if (m_billCharacterItemList.Count > 0)
            {
                XmlNodeExtend characterNode = new XmlNodeExtend();
                characterNode.Name = "BILL_GUIDE_CHARACTER";
                node.AddChild(characterNode);
                foreach (ResBillCharacterItemEntity entity in m_billCharacterItemList)
                {
                    XmlNodeExtend childNode = new XmlNodeExtend();
                    childNode.Name = "CHARACTER_ITEM";
                    if (entity.SaveXmlStorage(childNode))
                    {
                        characterNode.AddChild(childNode);
                    }
                }
            }
            // An empty rule writes no BILL_GUIDE_RULE node, which matches how load handles an
            // absent rule node.
            if (m_strCuideRule.Equals("") == false)
            {
                XmlNodeExtend ruleNode = new XmlNodeExtend();
                ruleNode.Name = "BILL_GUIDE_RULE";
                ruleNode.Text = m_strCuideRule;
                node.AddChild(ruleNode);
            }
            return true;
        }
    }
}
