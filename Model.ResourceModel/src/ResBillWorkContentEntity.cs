/*
 * Holds a named work-content entry and its list of ration items, and converts it to and from an
 * XML node whose 名称 attribute carries the name and whose RATION_ITEM children carry the rations.
 * Each loaded ration is constructed with the entry's name, so the name is read before the
 * children. Clone gives the copy its own list of cloned rations.
 */
using System;
using System.Collections.Generic;
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;


namespace Model.ResourceModel
{
    public class ResBillWorkContentEntity : XmlStorageBase, ICloneable
    {
        private string m_name = "";

        private List<ResBillRationEntity> m_rationList = new List<ResBillRationEntity>();


        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public List<ResBillRationEntity> BillRationList
        {
            get { return m_rationList; }
            set { m_rationList = value; }
        }

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (null == node || null == node.Attributes) return false;
            this.m_name = node.GetAttribute("名称");
           
            // Rations are appended to the existing list rather than replacing it, so loading twice
            // into one instance holds both sets; rations that fail to load are dropped, and the
            // method still returns true.
            List<XmlNodeExtend> nodeList = node.GetChildrenByName("RATION_ITEM");

            ResBillRationEntity ret;
            foreach (XmlNodeExtend curNode in nodeList)
            {
                ret = new ResBillRationEntity(this.Name);
                if (((XmlStorageBase)ret).LoadXmlStorage(curNode))
                {
                    this.m_rationList.Add(ret);
                }
            }

            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node) return false;

            node.SetAttribute("名称", this.m_name);

            if (this.m_rationList.Count > 0)
            {
                XmlNodeExtend curNode;
                foreach (ResBillRationEntity ret in this.m_rationList)
                {
                    curNode = new XmlNodeExtend();
                    curNode.Name = "RATION_ITEM";
                    // Each ration is written through the XmlStorageBase overload into its own
                    // RATION_ITEM node, which is attached only if that save succeeds.
                    if (((XmlStorageBase)ret).SaveXmlStorage(curNode))
                    {
                        node.AddChild(curNode);
                    }
                }
            }
            return true;
        }

        public object Clone()
        {
            // MemberwiseClone copies the name but would share the list reference, so a new list is
            // built from each ration's own Clone, and editing the copy leaves this entry
            // untouched.
            ResBillWorkContentEntity workContent = this.MemberwiseClone() as ResBillWorkContentEntity;
            workContent.BillRationList = new List<ResBillRationEntity>();
            foreach (ResBillRationEntity ration in this.BillRationList)
            {
                workContent.BillRationList.Add(ration.Clone() as ResBillRationEntity);
            }
            return workContent;
        }
    }
}
