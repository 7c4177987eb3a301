/*
 * Represents one labour, material, machine or mix-ratio item in the LSM tree, with code, name,
 * spec, unit, price and a type string loaded from and saved to XML attributes of the same names.
 * The LsmType enum view is derived from that type string by keyword tests. A mix ratio fetches its
 * component items from the owning RationLibManager, which an entity reaches by walking Parent
 * links up to a ResLSMEntityRoot that returns its catalog's Manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Data.DataAccess;
using Base.BaseData;
using Base.BaseSetting;
using static Base.BaseData.DefineEnum;
namespace Model.ResourceModel
{
    /// <summary>
    /// 人材机Entity
    /// </summary>
    public class ResLSMEntity : DataTreeBase<ResLSMEntity>
    {
        #region 属性
        /// <summary>
        /// 编码
        /// </summary>
        private string m_code;

        /// <summary>
        /// 编码
        /// </summary>
        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        private string m_name;

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// 规格型号
        /// </summary>
        private string m_spce = "";

        /// <summary>
        /// 规格型号
        /// </summary>
        public string SpecType
        {
            get { return m_spce; }
            set { m_spce = value; }
        }

        /// <summary>
        /// 计量单位
        /// </summary>
        private string m_unit = "";

        /// <summary>
        /// 计量单位
        /// </summary>
        public string Unit
        {
            get { return m_unit; }
            set { m_unit = value; }
        }

        /// <summary>
        /// 价格
        /// </summary>
        private decimal m_sigleprice = 0M;

        /// <summary>
        /// 价格
        /// </summary>
        public decimal Singleprice
        {
            // The price is stored unrounded and rounded to SystemPathConfig.RationUnitDigit only
            // when read; SaveXmlStorage writes the raw field, so the file keeps full precision.
            get { return m_sigleprice.RoundAs(SystemPathConfig.RationUnitDigit); }
            set { m_sigleprice = value; }
        }

        /// <summary>
        /// 材机类别 
        /// </summary>
        public string LabourStuffType { get; set; }

        /// <summary>
        /// LSM乘系数
        /// </summary>
        private decimal m_count = 1;

        /// <summary>
        /// LSM乘系数
        /// </summary>
        public decimal LsmMachineCount
        {
            // Defaults to 1 and is rounded to four places when read, so 0.123456 reads as 0.1235.
            get { return m_count.RoundAs(4); }
            set { m_count = value; }
        }

        /// <summary>
        /// LSM类别
        /// </summary>
        public LsmType LsmType
        {
            get
            {
                // Keywords are tested in this order, so a string containing both 材料 and 配合比 gives
                // STURFF. A string matching none of them, including the setter's 未知类型, gives
                // UNKNOW_TYPE.
                if (this.LabourStuffType.Contains("人工"))
                {
                    return LsmType.LABOR;
                }
                else if (this.LabourStuffType.Contains("材料") || this.LabourStuffType.Contains("主材"))
                {
                    return LsmType.STURFF;
                }
                else if (this.LabourStuffType.Contains("机械"))
                {
                    return LsmType.MACHINE;
                }
                else if (this.LabourStuffType.Contains("配合比"))
                {
                    return LsmType.MIXTURERATIO;
                }
                else
                {
                    return LsmType.UNKNOW_TYPE;
                }
            }
            set
            {
                // Writes a keyword that the getter maps back to the same value; a stored 主材
                // therefore reads as STURFF and, if STURFF is set back, becomes 材料.
                switch (value)
                {
                    case LsmType.LABOR:
                        LabourStuffType = "人工";
                        break;
                    case LsmType.MACHINE:
                        LabourStuffType = "机械";
                        break;
                    case LsmType.STURFF:
                        LabourStuffType = "材料";
                        break;
                    case LsmType.MIXTURERATIO:
                        LabourStuffType = "配合比";
                        break;
                    default:
                        LabourStuffType = "未知类型";
                        break;
                }
            }

        }

        /// <summary>
        /// 配合比列表
        /// </summary>
        private List<ResLSMEntity> m_lsmList = new List<ResLSMEntity>();

        /// <summary>
        /// 辅助材料列表
        /// </summary>
        public List<ResLSMEntity> LsmAssistMaterialList
        {
            get
            {
                // For mix-ratio items with a reachable manager, the list is rebuilt on every read;
                // otherwise the last list, initially empty, is returned.
                if (null != m_rationManager &&
                     LabourStuffType.Contains("配合比"))
                {
                    m_lsmList = m_rationManager.GetLsmAssistMaterialList(this.Code);
                }
                return m_lsmList;
            }
        }

        /// <summary>
        /// 定额库管理对象
        /// </summary>
        public RationLibManager m_rationManager
        {
            get
            {
                return GetRationLibManager();
            }
        }

        /// <summary>
        /// 获取定额库管理对象
        /// </summary>
        /// <returns></returns>
        public virtual RationLibManager GetRationLibManager()
        {
            // Each entity defers to its parent until a ResLSMEntityRoot answers with its catalog's
            // Manager; the result is null when the chain ends without one.
            if (null != Parent)
                return Parent.m_rationManager;
            return null;
        }
        #endregion

        #region 构造函数
        public ResLSMEntity()
        {
        }
        #endregion

        #region 子函数
        /// <summary>
        /// 加载XML上的数据
        /// </summary>
        /// <returns>成功返回true 否则返回false</returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            if (null == node || null == node.Attributes) return false;
            // Reads the same attribute names SaveXmlStorage writes, so a save followed by a load
            // restores these fields; the price text is parsed with ToDecimal.
            this.m_code = node.GetAttribute("编号").ToString();
            this.m_name = node.GetAttribute("名称").ToString();
            this.m_spce = node.GetAttribute("规格").ToString();
            this.m_unit = node.GetAttribute("单位").ToString();
            this.m_sigleprice = node.GetAttribute("价格").ToString().ToDecimal();
            this.LabourStuffType = node.GetAttribute("类别").ToString();
            return true;
        }

        /// <summary>
        /// 保存数据到指定的node上
        /// </summary>
        /// <returns>成功返回true 否则返回false</returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node) return false;
            node.SetAttribute("编号", this.m_code);
            node.SetAttribute("名称", this.m_name);
            node.SetAttribute("规格", this.m_spce);
            node.SetAttribute("单位", this.m_unit);
            node.SetAttribute("价格", this.m_sigleprice.ToString());
            node.SetAttribute("类别", LabourStuffType);
            return true;
        }
        #endregion
    }
    #region LSM根节点
    /// <summary>
    /// LSM根节点
    /// </summary>
    public class ResLSMEntityRoot : ResLSMEntity
    {
        /// <summary>
        /// 管理的Catalog
        /// </summary>
        public ResLSMCatalogEntity Catalog
        {
            get { return m_catalog; }
        }
        /// <summary>
        /// Ends the Parent walk: the manager comes from the catalog this root was built for, or is
        /// null when there is none.
        /// </summary>
        public override RationLibManager GetRationLibManager()
        {
            if (null != m_catalog)
            {
                return m_catalog.Manager;
            }
            return null;
        }

        /// <summary>
        /// 管理子类
        /// </summary>
        public ResLSMCatalogEntity m_catalog = null;

        /// <summary>
        ///构造函数
        /// </summary>
        public ResLSMEntityRoot(ResLSMCatalogEntity catalog)
        {
            m_catalog = catalog;
        }
    }
    #endregion
}
