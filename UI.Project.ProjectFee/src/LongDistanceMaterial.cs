/*
 * Groups MaterialEntity items that share identifying fields into one list. Most shared attributes
 * are read from the first item and written to every item, while Amount is the sum over all items.
 * Check compares a candidate material with the group's shared fields, so a caller can decide
 * whether the candidate belongs here. An empty list reports empty strings or zero, and UnitDigit
 * falls back to a system-wide setting.
 */
using System.Collections.Generic;

using Model.ProjectModel;
namespace UI.Project.ProjectFee
{
    /// <summary>
    /// 超运距运距材料费列表
    /// </summary>
    public class LongDistanceMaterial : List<MaterialEntity>
    {
        #region 属性
        /// <summary>
        /// 编码
        /// </summary>
        public string Code
        {
            get
            {
                // An empty group returns an empty string instead of indexing, so callers never hit
                // an out-of-range error.
                if (this.Count == 0) return "";
                return this[0].Code;
            }
            set
            {
                // Writing every member keeps the first-item getter representative of the group; on
                // an empty list nothing is stored, so the getter still returns an empty string.
                foreach (MaterialEntity material in this) material.Code = value;
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get
            {
                if (this.Count == 0) return "";
                return this[0].Name;
            }
            set
            {
                foreach (MaterialEntity material in this) material.Name = value;
            }

        }

        /// <summary>
        /// 规格型号
        /// </summary>
        public string Specification
        {
            get
            {
                if (this.Count == 0) return "";
                return this[0].Specification;
            }
            set
            {
                foreach (MaterialEntity material in this) material.Specification = value;
            }
        }

        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get
            {
                if (this.Count == 0) return "";
                return this[0].Unit;
            }
            set
            {
                foreach (MaterialEntity material in this) material.Unit = value;
            }
        }

        /// <summary>
        /// 数量
        /// </summary>
        public decimal Amount
        {
            get
            {
                // Quantities are summed rather than shared, for example items with 2.5 and 1.5
                // give 4.0; an empty list gives 0, and there is no setter.
                decimal ammount = 0;
                foreach (MaterialEntity material in this) ammount += material.Amount;
                return ammount;
            }
        }

        /// <summary>
        /// 重量
        /// </summary>
        public decimal Weight
        {
            get
            {
                if (this.Count == 0) return 0;
                return this[0].Weight;
            }
            set
            {
                foreach (MaterialEntity material in this)
                {
                    // Each weight is rounded to UnitDigit, which is read from the first item, so
                    // every member is rounded to that item's digit count.
                    material.Weight = Base.BaseSetting.NumberExtend.RoundAs(value, UnitDigit);
                }
            }
        }

        /// <summary>
        /// 超运距类型
        /// </summary>
        public string LongDistanceType
        {
            get
            {
                if (this.Count == 0) return "";
                return this[0].LongDistanceType;
            }
            set
            {
                foreach (MaterialEntity material in this) material.LongDistanceType = value;
            }
        }

        /// <summary>
        /// 超运距
        /// </summary>
        public decimal LongDistance
        {
            get
            {
                if (this.Count == 0) return 0;
                return this[0].LongDistance;
            }
            set
            {
                foreach (MaterialEntity material in this) material.LongDistance = value;
            }
        }

        /// <summary>
        /// 小数保留位数
        /// </summary>
        public int UnitDigit
        {
            get
            {
                if (this.Count > 0)
                {
                    return this[0].UnitDigit;
                }
                else
                {
                    // With no items there is no entity to read, so the system configuration
                    // supplies the digit count.
                    return Base.BaseSetting.SystemPathConfig.UnitDigit;
                }
            }
        }
        #endregion

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool Selected = true;

        /// <summary>
        /// 检查是否与要增加的材料相同
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public bool Check( MaterialEntity material)
        {
            // Amount is left out, so materials that differ only in quantity still match; on an
            // empty list the candidate matches only if its strings are empty and its Weight and
            // LongDistance are zero.
            if (this.Code == material.Code &&
                this.Name == material.Name &&
                this.Specification == material.Specification &&
                this.Unit == material.Unit &&
                this.Weight == material.Weight &&
                this.LongDistanceType==material.LongDistanceType &&
                this.LongDistance==material.LongDistance) return true;
            else return false;
        }

    }
}
