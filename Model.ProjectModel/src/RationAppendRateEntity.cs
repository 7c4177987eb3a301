/*
 * Holds a named set of labour, stuff and machine coefficients, a formula string and a selection
 * flag, and moves them to and from the attributes of one XML node. LoadXmlStorage and
 * SaveXmlStorage use the same six attribute names, so a node written by one can be read back by
 * the other.
 */
using System;
using Base.BaseSetting;
using Base.BaseData;
using Data.DataAccess;
namespace Model.ProjectModel
{
	public class RationAppendRateEntity : XmlStorageBase
	{
		             
public string Name{get{return m_name;}set{m_name=value;}}
		private  Decimal m_labourmodulus;
		private  Decimal m_stuffModulus;
		private  Decimal m_machineModulus;
        private string zf;
       
		             
		public RationAppendRateEntity()
		{
		}
		private string m_name="";
        private bool isSelect = false;
		/// <summary>
		/// Values assigned through these setters pass through RoundAs(2), but LoadXmlStorage sets
		/// the backing fields directly, so loaded values skip that step.
		/// </summary>
		public  Decimal LabourModulus
		{ get {return m_labourmodulus;}
		set {m_labourmodulus = value.RoundAs(2);} 
		}
		 
		public  Decimal StuffModulus
		{ get {return m_stuffModulus;}
		set {m_stuffModulus = value.RoundAs(2);} 
		}
		 
		public  Decimal MachineModulus
		{ get {return m_machineModulus;}
		set {m_machineModulus = value.RoundAs(2);} 
		}

        public string Fourmal { get { return zf; } set { zf = value; } }
        public bool IsSelect { get { return isSelect; } set { isSelect = value; } }
        public override bool LoadXmlStorage(XmlNodeExtend node) 
		{
			// A null node or a null attribute collection returns false and leaves every field
			// unchanged.
			if (null == node || null == node.Attributes)
				return false;

			m_name = node.GetAttribute("名称");
			m_labourmodulus=node.GetAttribute("人工系数").ToDecimal();
			m_stuffModulus=node.GetAttribute("辅材系数").ToDecimal();
			m_machineModulus=node.GetAttribute("机械系数").ToDecimal();
            this.Fourmal = node.GetAttribute("计算式");
            this.isSelect = node.GetAttribute("是否启用").ToBool();
			return true;
		}
   
        public override bool SaveXmlStorage(XmlNodeExtend node) 
		{
			if (null == node || null == node.Attributes)
				return false;
			node.SetAttribute("名称",m_name);
			// Decimals are written with their parameterless ToString, so the stored text follows
			// the current culture's number format.
			node.SetAttribute("人工系数",m_labourmodulus.ToString());
			node.SetAttribute("辅材系数",m_stuffModulus.ToString());
			node.SetAttribute("机械系数",m_machineModulus.ToString());
            node.SetAttribute("计算式",Fourmal);
            node.SetAttribute("是否启用", this.isSelect.ToString());
			return true;
		}
	}
}
