/*
 * Holds one bill work-content row with an order ID, a name and an output flag. Clone returns a
 * shallow member-wise copy. LoadXmlStorage and SaveXmlStorage carry only the name, as the 名称
 * attribute, so OrderID and OutPut do not survive a save-and-load round trip.
 */
using System;
using Base.BaseData;
using Base.BaseSetting;
using Base.BaseInterface;
using Data.DataAccess;

namespace Model.ProjectModel
{
    public class BillWorkContentEntity : XmlStorageBase, ICloneable
    {
        private string m_orderId;
        private string m_name = "";
        private bool m_outPut;
        public string OrderID
        {
            get { return m_orderId; }
            set { m_orderId = value; }
        }
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        public bool OutPut
        {
            get { return m_outPut; }
            set { m_outPut = value; }
        }

        public object Clone()
        {
            BillWorkContentEntity entity = this.MemberwiseClone() as BillWorkContentEntity;
            return entity;
        }

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // A missing node or attribute collection returns false and leaves the name unchanged.
            if (node == null || null == node.Attributes) return false;
            m_name = node.GetAttribute("名称");
            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node) return false;
            node.SetAttribute("名称", m_name);
            return true;
        }
    }
}
