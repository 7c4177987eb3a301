/*
 * Defines two flat records that a ration keeps in lists. The step entry holds a remark, a number,
 * a related-ration reference, a multiplier and a reducible flag. The append-rate entry holds a
 * name, labour, material and machine coefficients, and an enabled flag. Each record reads and
 * writes its fields as attributes of a single XML node. Each copies itself with MemberwiseClone,
 * which yields an independent copy because every field is a string, decimal or bool.
 */
using System;
using Base.BaseData;
using Data.DataAccess;
using Base;
using Base.BaseSetting;

namespace Model.ResourceModel
{
    public class ResRationStepEntity : XmlStorageBase
    {
        private string m_remark = "";

        public string Remark
        {
            get { return m_remark; }
            set { m_remark = value; }
        }

        private decimal m_radix = 0;

        public decimal Radix
        {
            get { return m_radix; }
            set { m_radix = value; }
        }

        private string m_ralatRation = "";

        public string RalatRation
        {
            get { return m_ralatRation; }
            set { m_ralatRation = value; }
        }

        private decimal m_rationMultiplicat = 0;

        public decimal RationMultiplicat
        {
            get { return m_rationMultiplicat; }
            set { m_rationMultiplicat = value; }
        }

        private bool m_isReduce = false;
        public bool IsReduce
        {
            get { return m_isReduce; }
            set { m_isReduce = value; }

        }

        public ResRationStepEntity()
        {

        }

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Returns false only when there is no node or no attribute collection; otherwise every
            // field is overwritten and true is returned.
            if (null == node || null == node.Attributes) return false;
            this.Remark = node.GetAttribute("注释");
            this.m_radix = Base.BaseSetting.CommonFunctions.ToDecimal(node.GetAttribute("基数"));
            this.m_ralatRation = node.GetAttribute("关联定额");
            this.m_rationMultiplicat = Base.BaseSetting.CommonFunctions.ToDecimal(node.GetAttribute("定额倍率"));
            // Matches "true" case-insensitively, so the "True" written by SaveXmlStorage reads
            // back as true; any other text, including empty, gives false.
            this.IsReduce = node.GetAttribute("是否可减").ToLower() == "true" ? true : false;
            return true;

        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node) return false;
            node.SetAttribute("注释", this.Remark);
            // Decimals are written with plain ToString, which formats using the current culture.
            node.SetAttribute("基数", this.m_radix.ToString());
            node.SetAttribute("关联定额", this.m_ralatRation);
            node.SetAttribute("定额倍率", this.m_rationMultiplicat.ToString());
            node.SetAttribute("是否可减", this.IsReduce.ToString());
            return true;
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }

    public class ResRationAppendRate : XmlStorageBase
    {
        private string m_name = "";

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        private decimal m_labourmodulus = 0;

        public decimal LabourModulus
        {
            // Coefficients are stored as loaded and rounded to two places only when read: a stored
            // 1.2345 is shown at two places but saved with all four digits.
            get { return Base.BaseSetting.NumberExtend.RoundAs(m_labourmodulus, 2); }
            set { m_labourmodulus = value; }
        }

        private decimal m_materialModulus = 0;

        public decimal MaterialModulus
        {
            get { return Base.BaseSetting.NumberExtend.RoundAs(m_materialModulus, 2); }
            set { m_materialModulus = value; }
        }

        private decimal m_machineModulus = 0;

        public decimal MachineModulus
        {
            get { return Base.BaseSetting.NumberExtend.RoundAs(m_machineModulus, 2); }
            set { m_machineModulus = value; }
        }

        private bool isSelect=false;

        public bool IsSelect
        {
            get { return isSelect; }
            set { isSelect = value; }
        }

        public ResRationAppendRate()
        {

        }

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (null == node || null == node.Attributes) return false;
            m_name = node.GetAttribute("名称");
            //目前设置如此，后期如改变可直接修改系数xml文件便可修改系数
            m_labourmodulus = Base.BaseSetting.CommonFunctions.ToDecimal(node.GetAttribute("人工系数"));
            m_materialModulus = Base.BaseSetting.CommonFunctions.ToDecimal(node.GetAttribute("辅材系数"));
            m_machineModulus = Base.BaseSetting.CommonFunctions.ToDecimal(node.GetAttribute("机械系数"));

            // Unlike IsReduce in the step entry, this flag is parsed with the shared ToBool
            // extension.
            isSelect = node.GetAttribute("是否启用").ToBool();
            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node) return false;
            node.SetAttribute("名称", this.m_name);
            // Saves the raw fields, so the rounding in the getters never reaches the file.
            node.SetAttribute("人工系数", this.m_labourmodulus.ToString());
            node.SetAttribute("辅材系数", this.m_materialModulus.ToString());
            node.SetAttribute("机械系数", this.m_machineModulus.ToString());
            node.SetAttribute("是否启用", this.isSelect.ToString());
            return true;
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
