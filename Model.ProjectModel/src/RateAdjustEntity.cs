/*
 * Represents one row of a material and machine rate adjustment table, keyed by speciality, project
 * type and voltage level. It copies that row to and from the attributes of a single XML node.
 * RateAdjustTypeEntity creates one of these per child of its STUFF_MACHINE node and collects them
 * in RateAdjustItemList.
 */
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;
namespace Model.ProjectModel
{
    public class RateAdjustEntity : XmlStorageBase
    {
        /// <summary>
        /// 专业
        /// </summary>
        private string m_speciality;
        /// <summary>
        /// 工程类别
        /// </summary>
        private string m_projectType;
        /// <summary>
        /// 电压
        /// </summary>
        private string m_voltageLevel;
        /// <summary>
        /// 材料调整系数
        /// </summary>
        private decimal m_stuffRate;
        /// <summary>
        /// 机械调整系数
        /// </summary>
        private decimal m_machineRate;

        /// <summary>
        /// 专业
        /// </summary>
        public string Speciality
        {
            get { return m_speciality; }
            set { m_speciality = value; }
        }
        /// <summary>
        /// 工程类别
        /// </summary>
        public string ProjectType
        {
            get { return m_projectType; }
            set { m_projectType = value; }
        }
        /// <summary>
        /// 电压
        /// </summary>
        public string VoltageLevel
        {
            get { return m_voltageLevel; }
            set { m_voltageLevel = value; }
        }
        /// <summary>
        /// 材料调整系数
        /// </summary>
        public decimal StuffRate
        {
            get { return m_stuffRate; }
            set { m_stuffRate = value; }
        }
        /// <summary>
        /// 机械调整系数
        /// </summary>
        public decimal MachineRate
        {
            get { return m_machineRate; }
            set { m_machineRate = value; }
        }

        /// <summary>
        /// Leaves the three strings null and both coefficients zero until LoadXmlStorage or a
        /// caller sets them.
        /// </summary>
        public RateAdjustEntity()
        { }
        /// <summary>
        /// Reads the five attributes of this node only, converting the two coefficients through
        /// CommonFunctions.ToDecimal. It always reports success, so the caller keeps every row it
        /// loads.
        /// </summary>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            this.Speciality = node.GetAttribute("专业");
            this.ProjectType = node.GetAttribute("工程类别");
            this.VoltageLevel = node.GetAttribute("电压等级");
            this.StuffRate = CommonFunctions.ToDecimal(node.GetAttribute("材料系数"));
            this.MachineRate = CommonFunctions.ToDecimal(node.GetAttribute("机械系数"));
            return true;
        }
        /// <summary>
        ///保存至xml
        /// </summary>
        /// <returns>是否成功</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            node.SetAttribute("专业", this.Speciality);
            node.SetAttribute("工程类别", this.ProjectType);
            node.SetAttribute("电压等级", this.VoltageLevel);
            node.SetAttribute("材料系数", this.StuffRate.ToString());
            node.SetAttribute("机械系数", this.MachineRate.ToString());
            return true;
        }
    }
}
