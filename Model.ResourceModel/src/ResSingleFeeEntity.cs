/*
 * A single fee entry holding code, name, unit, unit price and remark, each stored as one XML
 * attribute. The price is kept unrounded: the Singleprice getter rounds it for reading, while save
 * writes the raw field, so extra precision survives a round trip.
 */
using Data.DataAccess;
using Base.BaseSetting;
using Base.BaseData;

namespace Model.ResourceModel
{
    /// <summary>
    ///  单项费用实体项
    /// </summary>
    public class ResSingleFeeEntity : DataTreeBase<ResSingleFeeEntity>
    {
        #region 成员变量


        /// <summary>
        /// 项目的代号
        /// </summary>
        private string m_code = "";

        /// <summary>
        /// 项目的名称
        /// </summary>
        private string m_name = "";

        /// <summary>
        /// 计量单位的代号
        /// </summary>
        private string m_unit = "";

        /// <summary>
        /// 单价
        /// </summary>
        private decimal m_sigleprice = 0;

        /// <summary>
        ///  备注
        /// </summary>
        private string m_remark = "";

        #endregion

        #region 属性访问索引器
        /// <summary>
        /// 编码
        /// </summary>
        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        /// <summary>
        /// 简述
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get { return m_unit; }
            set { m_unit = value; }
        }

        /// <summary>
        /// 单价
        /// </summary>
        public decimal Singleprice
        {
            // Rounds on every read to SystemPathConfig.UnitDigit places; with UnitDigit 2, a
            // stored 12.3456 is returned to two places while the field still holds 12.3456.
            get { return m_sigleprice.RoundAs(SystemPathConfig.UnitDigit); }
            set { m_sigleprice = value; }
        }

        /// <summary>
        ///  备注
        /// </summary>
        public string Remark
        {
            get { return m_remark; }
            set { m_remark = value; }
        }
        #endregion

        #region 读写数据库函数

        /// <summary>
        /// 读取数据.
        /// </summary>
        /// <param name="node">数据源.</param>
        public override bool LoadXmlStorage( XmlNodeExtend node )
        {
            // A node that is null or has no attributes returns false and leaves every field as it
            // was.
            if ( node == null || null == node.Attributes ) return false;

            this.m_code = node.GetAttribute("编号");
            this.m_name = node.GetAttribute("名称");
            this.m_unit = node.GetAttribute("单位");
            // Only the price is converted, via CommonFunctions.ToDecimal; the other attributes are
            // kept as raw strings.
            this.m_sigleprice = CommonFunctions.ToDecimal(node.GetAttribute("单价"));
            this.m_remark = node.GetAttribute("备注");

            return true;
        }

        /// <summary>
        /// 写入数据.
        /// </summary>
        /// <param name="node">数据接口.</param>
        public override bool SaveXmlStorage( XmlNodeExtend node )
        {
            if ( null == node ) return false;

            node.SetAttribute("编号", m_code);
            node.SetAttribute("名称", m_name);
            node.SetAttribute("单位", m_unit);
            // Writes the unrounded field, not the rounded Singleprice getter.
            node.SetAttribute("单价", m_sigleprice.ToString());
            node.SetAttribute("备注", m_remark);
            return true;
        }
        #endregion

    }
}
