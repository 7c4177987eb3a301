/*
 * Sets a named property on a quantity entity from an edited value using reflection, and then
 * recalculates. The input is converted to match the runtime type of the property's current value.
 * LSM entities are recalculated through their RationParent. Other entities also sync IsDivideUnit
 * when Unit or Formula changes, and refresh a material's ullage rate when its TransportType
 * changes. A missing property gives false with nothing changed; exceptions are logged and also
 * give false.
 */
using System;
using Base.BaseInterface;
using System.Reflection;
using Model.ProjectModel;
using Base.BaseData;
using Base.BaseSetting;

namespace Business.Command
{
   /// <summary>
    /// 修改工程量公式
   /// </summary>
    public class ChangeFormulaOperation : IChangeValueOperation
    {
        /// <summary>
        /// When this is false, only formulas are recalculated and CalculateQuantity is skipped.
        /// </summary>
        public bool NeedCalc = true;
        /// <summary>
        /// Clearing this stops a TransportType edit from overwriting the material's UllageRate.
        /// </summary>
        public bool IsRefreshTransportType = true;
        #region IChangeValueOperation 成员
        public bool ChangeValue(object entityData, string flag, object value)
        {
            try
            {
                if (entityData is LSMEntity)
                {
                    LSMEntity entity = entityData as LSMEntity;
                    // The flag has to match a public property name exactly, or the method returns
                    // false.
                    PropertyInfo pi = entity.GetType().GetProperty(flag);
                    if (null == pi)
                    {
                        return false;
                    }
                    var oldvalue = pi.GetValue(entity, null);
                    // The conversion depends on the current value's runtime type; for example, a
                    // decimal property given "12.5" gets ToDecimal("12.5"). A null current value
                    // falls through to setting the raw value.
                    if (oldvalue is bool)//如果是布尔型
                    {
                        pi.SetValue(entity, value.ToString().ToBool(), null);
                    }
                    else if (oldvalue is decimal)//如果是数字型
                    {
                        pi.SetValue(entity, value.ToString().ToDecimal(), null);
                    }
                    else
                    {
                        pi.SetValue(entity, value, null);
                    }
                    //计算清单或者基价等单元工程量.
                    CalcQuantity(entity.RationParent);
                }
                else
                {
                    QuantityBaseEntity entity = entityData as QuantityBaseEntity;
                    PropertyInfo pi = entity.GetType().GetProperty(flag);
                    if (null == pi)
                    {
                        return false;
                    }
                    var oldvalue = pi.GetValue(entity, null);
                    if (oldvalue is bool)//如果是布尔型
                    {
                        pi.SetValue(entity, value.ToString().ToBool(), null);
                    }
                    else if (oldvalue is decimal)//如果是数字型
                    {
                        pi.SetValue(entity, value.ToString().ToDecimal(), null);
                    }
                    else if (oldvalue is Enum)//如果是枚举
                    {
                        // An enum value is parsed from the string form of the input, using the
                        // property's own enum type.
                        pi.SetValue(entity, Enum.Parse(oldvalue.GetType(), value.ToString()), null);
                    }
                    else
                    {
                        pi.SetValue(entity, value, null);
                    }
                    // Unit and Formula edits copy the project's IsDivideUnit switch onto the
                    // entity so that bill sharing and totals are worked out with the current
                    // setting.
                    if (flag == "Unit" || flag == "Formula")//这两个数据进行清单分摊和工程量合计时
                    {
                        //同时更新开关,这样才能保证计算的正确性.
                        entity.IsDivideUnit = entity.Project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;
                    }

                    if (entity.TypeID == DefineEnum.QuantityType.MATERIAL && flag == "TransportType" && IsRefreshTransportType)//刷新架空敷设系数
                    {
                        MaterialEntity mat = entity as MaterialEntity;
                        // The rate is looked up in the project's transport table by catalog type
                        // name and then by transport type; an empty transport type leaves the rate
                        // as it was.
                        if (mat.GetCatalogTypeName() == "架空" && mat.TransportType != "")
                        {
                            mat.UllageRate = mat.Project.TransportTypeList["架空"][mat.TransportType].UllageRate;
                        }
                        else if (mat.GetCatalogTypeName() == "电缆" && mat.TransportType != "")
                        {
                            mat.UllageRate = mat.Project.TransportTypeList["电缆"][mat.TransportType].UllageRate;
                        }
                    }

                    //计算清单或者基价等单元工程量.
                    CalcQuantity(entity);
                }
                return true;
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
                return false;
            }
          
        }
        /// <summary>
        /// 计算工程量.先计算工程量公式,然后再计算工程量.
        /// </summary>
        /// <param name="curQty"></param>
        private void CalcQuantity(QuantityBaseEntity curQty)
        {
            //先计算工程量公式
            Business.CalculateQuantity.QuantityEditCommon.BatchCalcQuantityFormula(curQty);
            //计算工程量
            if (NeedCalc)
            {
                //计算工程量
                Business.CalculateQuantity.QuantityEditCommon.CalculateQuantity(curQty);
            }
  
        }
        #endregion
    }
}
