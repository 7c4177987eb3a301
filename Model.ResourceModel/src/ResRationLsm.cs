/*
 * One consumption item of a ration: a library code, a consumption quantity and a priced flag. On
 * load, the trimmed code is looked up in the manager's LsmEntityDictionary to fill in the name,
 * unit, price, type and assist list. Only the code, quantity and flag are saved. The manager is
 * fixed when the item is built, and ResRationEntity passes its own Manager in, so items made under
 * a ration with no resolvable manager never resolve their codes.
 */
using System;
using System.Collections.Generic;

using Base.BaseData;
using Data.DataAccess;

using Model.ResourceModel;

using Base;
using Base.BaseSetting;

namespace Model.ResourceModel
{
    /*资源配合比对象*/
    /// <summary>
    /// 定额人材机熟料类-定额包含的人材机
    /// </summary>
    public class ResRationLsm : DataTreeBase<ResRationLsm>, ICloneable
    {
        private string m_unit = "";
        /// <summary>
        /// Neither this nor DisplayType is written by SaveXmlStorage, so both go back to their
        /// defaults after a save and reload.
        /// </summary>
        private bool bEditable = true;

        public bool Editable
        {
            get { return bEditable; }
            set { bEditable = value; }
        }
        private string displayType = "";

        public string DisplayType
        {
            get { return displayType; }
            set { displayType = value; }
        }

        /// <summary>
        /// Stays UNKNOW_TYPE unless a library lookup succeeds on load.
        /// </summary>
        private DefineEnum.LsmType m_lsmType = DefineEnum.LsmType.UNKNOW_TYPE;
        public string LabourStuffType
        {
            get
            {
                // Read-only label for the type; any value other than the four listed types shows
                // as "未知类型".
                return this.m_lsmType == DefineEnum.LsmType.LABOR ? "人工" : m_lsmType == DefineEnum.LsmType.STURFF ? "材料" : m_lsmType == DefineEnum.LsmType.MACHINE ? "机械" : m_lsmType == DefineEnum.LsmType.MIXTURERATIO ? "配合比" : "未知类型";
            }
        }
        public DefineEnum.LsmType LsmType
        {
            get { return m_lsmType; }
            set { m_lsmType = value; }
        }

        private string code = "";
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        private string name = "";
        public string Name
        {
            get { return name; }
            set { name = value; }

        }
        public string Unit
        {
            get { return m_unit; }
            // A unit of exactly "%" marks the item as a percentage add-on fee. Value must not be
            // null, because Equals is called on it.
            set { IsAddFee = (value.Equals("%")); m_unit = value; }

        }
        private decimal m_sigleprice = 0;
        public decimal Singleprice
        {
            get { return Base.BaseSetting.NumberExtend.RoundAs(m_sigleprice, SystemPathConfig.RationUnitDigit); }
            set { m_sigleprice = value; }
        }


        private decimal m_wasteCount = 0;

        public decimal WasteCount
        {
            // Rounded to four places only when read; SaveXmlStorage writes the raw field, so
            // stored quantities keep full precision.
            get { return Base.BaseSetting.NumberExtend.RoundAs(m_wasteCount, 4); }
            set { m_wasteCount = value; }
        }

        private bool isCompute = false;
        public bool IsCompute
        {
            get { return isCompute; }
            set { isCompute = value; }
        }

        public string ComputeType
        {
            get
            {
                return IsCompute == true ? "计价" : "未计价";
            }
            set
            {
                // Only the exact text "计价" sets true; "未计价", an empty string or any other text
                // sets false.
                IsCompute = (value == "计价");
            }
        }

        private List<ResLSMEntity> m_lsmList = new List<ResLSMEntity>();

        public List<ResLSMEntity> LsmAssistMaterialList
        {
            get { return m_lsmList; }
            set { m_lsmList = value; }
        }
        /// <summary>
        /// Public field that the Unit setter also assigns, so setting it directly can make it
        /// disagree with Unit until Unit is set again.
        /// </summary>
        public bool IsAddFee = false;

        /// <summary>
        /// There is no setter, so a clone keeps the source's manager.
        /// </summary>
        private RationLibManager m_rationManager = null;
        public ResRationLsm(RationLibManager manager)
        {
            m_rationManager = manager;
        }

        public override bool LoadXmlStorage(XmlNodeExtend node)
        {

            if (null == node || null == node.Attributes) return false;
            // The code is trimmed before the lookup and is saved in trimmed form.
            this.Code = node.GetAttribute("编号").Trim();
            ResLSMEntity lsmEntity = null;
            // Unknown codes, or a missing manager, leave the name, unit, price and type at their
            // defaults; the item still loads and returns true.
            if (null != m_rationManager && m_rationManager.LsmEntityDictionary.ContainsKey(Code))
            {
                lsmEntity = m_rationManager.LsmEntityDictionary[Code];

                this.Name = lsmEntity.Name;
                // This goes through the Unit setter, so IsAddFee is updated from the library unit.
                this.Unit = lsmEntity.Unit;
                this.m_sigleprice = lsmEntity.Singleprice;

                // The assist material list is the library entry's own list, shared, not copied;
                // Clone shares it as well.
                this.m_lsmList = lsmEntity.LsmAssistMaterialList;
                this.m_lsmType = lsmEntity.LsmType;
                this.DisplayType = lsmEntity.LabourStuffType;
            }
            // The quantity and the priced flag are read even when the code lookup fails.
            m_wasteCount = Base.BaseSetting.CommonFunctions.ToDecimal(node.GetAttribute("消耗量").ToString());

            IsCompute = node.GetAttribute("是否计价").ToString().ToBool();
            return true;
        }

        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            if (null == node) return false;
            // The name, unit and price are not saved, because they are looked up again from the
            // library code on load.
            node.SetAttribute("编号", Code);
            node.SetAttribute("消耗量", m_wasteCount.ToString());
            node.SetAttribute("是否计价", IsCompute.ToString());
            return true;
        }

        public object Clone()
        {
            // Shallow copy, so the copy shares the assist material list and the manager with the
            // source.
            return this.MemberwiseClone();
        }
    }
}
