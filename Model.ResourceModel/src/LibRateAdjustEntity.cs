/*
 * Holds one rate-adjustment row: speciality, project type, voltage level, and the material and
 * machine coefficients. It maps that row to and from the attributes of a single XML node.
 * LibRateAdjustTypeEntity creates one of these for each child of its STUFF_MACHINE node and writes
 * each back as a COEFFICIENT node.
 */
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;

namespace Model.ResourceModel
{
    /// <summary>
    /// 类名：LibRateAdjustEntity
    /// 描述：定额库费率调整系数项实体类
    /// </summary>
    public class LibRateAdjustEntity : XmlStorageBase
    {
        public LibRateAdjustEntity()
        {

        }
        #region DataMember

        string m_speciality;

        string m_projectType;

        string m_voltageLevel;

        decimal m_stuffRate;

        decimal m_machineRate;

        #endregion

        #region Properties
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
        /// 电压等级
        /// </summary>
        public string VoltageLevel
        {
            get { return m_voltageLevel; }
            set { m_voltageLevel = value; }
        }

        /// <summary>
        /// 材料系数
        /// </summary>
        public decimal StuffRate
        {
            get { return m_stuffRate; }
            set { m_stuffRate = value; }
        }

        /// <summary>
        /// 机械系数
        /// </summary>
        public decimal MachineRate
        {
            get { return m_machineRate; }
            set { m_machineRate = value; }
        }

        #endregion

        #region IXmlStorage 成员
        /// <summary>
        /// 装载数据，XML反序列化
        /// </summary>
        /// <param name="node">XML节点</param>
        /// <returns>true|false</returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // The node is used without a null check, so callers must pass a non-null node.
            Speciality = node.GetAttribute("专业");
            //兼容老定额库文件
            ProjectType = node.GetAttribute("典设库类别");
            // Older files store the category under 工程类别 instead of 典设库类别. The older attribute is
            // read only when the newer one is blank.
            if (CommonFunctions.IsBlank(ProjectType))
            {
                ProjectType = node.GetAttribute("工程类别");
            }
            VoltageLevel = node.GetAttribute("电压等级");
            // Both coefficients are converted from attribute text with ToDecimal.
            StuffRate = node.GetAttribute("材料系数").ToDecimal();
            MachineRate = node.GetAttribute("机械系数").ToDecimal();
            // Always reports success, so the parent adds every child node it reads as a row.
            return true;
        }

        /// <summary>
        /// 存储数据，XML存储
        /// </summary>
        /// <param name="node">XML节点</param>
        /// <returns>true|false</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            node.SetAttribute("专业", Speciality);
            // Saving always uses the newer attribute name, so a file that was loaded from 工程类别 is
            // written back under 典设库类别.
            node.SetAttribute("典设库类别", ProjectType);
            node.SetAttribute("电压等级", VoltageLevel);
            node.SetAttribute("材料系数", StuffRate.ToString());
            node.SetAttribute("机械系数", MachineRate.ToString());
            return true;
        }
        #endregion
    }
}
