/*
 * An undoable command that sets the market price of an equipment or material quantity entity. If
 * the equipment price is set on a material, or the material price on an equipment, Redo builds a
 * converted entity of the other type and puts it in the tree in place of the original. Otherwise
 * it only writes the price. The converted entity is kept, so a later Redo puts the same object
 * back, and Undo swaps the original back in. Undo restores the old price only in the plain case.
 * Both directions end by recalculating formulas and quantities.
 */
using System;
using Base.BaseInterface;
using Model.ProjectModel;
using Business.CalculateQuantity;
using Base.BaseData;
using Base.BaseSetting;

namespace Business.Command
{
    /// <summary>
    /// 改变设备材料的市场价格时,需要考虑是否需要转换对象
    /// </summary>
    public class ChangeEntityByPriceCommand : ICommand
    {
        /// <summary>
        /// This is the new price, passed through CommonFunctions.ToDecimal whether it is written
        /// directly or placed on a converted entity.
        /// </summary>
        private object m_newValue;
        /// <summary>
        /// Undo reads this only in the plain price case; a conversion is undone by swapping the
        /// entity back instead.
        /// </summary>
        private object m_oldValue;
        /// <summary>
        /// 当前改变的数据
        /// </summary>
        private QuantityBaseEntity m_entity;
        /// <summary>
        /// 如果有变化则保存新的数据.
        /// </summary>
        private QuantityBaseEntity m_newEntity;
        /// <summary>
        /// 当前的Flag
        /// </summary>
        private string m_flag;
        private QuantityBaseEntity m_oldEntity;

        /// <summary>
        /// This stays null until a Redo has made a conversion; a plain price change never sets it.
        /// </summary>
        public QuantityBaseEntity CurrentEntity
        {
            get
            {
                return m_newEntity;
            }
        }

        public ChangeEntityByPriceCommand(QuantityBaseEntity entity,string flag, object newValue, object oldValue)
        {
            m_newValue = newValue;
            m_flag = flag;
            m_entity = entity;
            m_oldValue = oldValue;
            this.m_oldEntity = entity;
        }

        #region ICommand 成员

        public bool Redo()
        {
            // m_entity always remains the original entity, so Undo runs these same tests and picks
            // the same branch as Redo.
            if (m_flag == "EquMarketPrice" && m_entity.TypeID == DefineEnum.QuantityType.MATERIAL)//发现是材料,则把材料更改成设备
            {
                // On a Redo after an Undo, the converted entity built the first time is reused
                // instead of making a new one.
                if (null != m_newEntity)
                {
                    m_entity.Replace(m_newEntity);
                    QuantityEditCommon.BatchCalcQuantityFormula(m_newEntity);
                    QuantityEditCommon.CalculateQuantity(m_newEntity);
                }
                else
                {
                    // The cast assumes a MATERIAL TypeID always belongs to a MaterialEntity.
                    EquipmentEntity equ = ChangeMaterialToEquipment(m_entity as MaterialEntity);
                    m_entity.Replace(equ);
                    m_newEntity = equ;
                    // The recalculation runs on the replacement, since that is the object now in
                    // the tree.
                    QuantityEditCommon.BatchCalcQuantityFormula(equ);
                    QuantityEditCommon.CalculateQuantity(equ);
                }
                
            }
            else if (m_flag == "MatMarketPrice" && m_entity.TypeID == DefineEnum.QuantityType.EQUIPMENT)//发现是设备,则把设备更改成材料
            {
                if (null != m_newEntity)
                {
                    m_entity.Replace(m_newEntity);
                    QuantityEditCommon.BatchCalcQuantityFormula(m_newEntity);
                    QuantityEditCommon.CalculateQuantity(m_newEntity);
                }
                else
                {
                    // This mirrors the material-to-equipment branch, using the equipment as the
                    // source.
                    MaterialEntity mat = ChangeEquipmentToMaterial(m_entity as EquipmentEntity);
                    m_entity.Replace(mat);
                    m_newEntity = mat;
                    QuantityEditCommon.BatchCalcQuantityFormula(mat);
                    QuantityEditCommon.CalculateQuantity(mat);
                }
            }
            else//如果是普通的更改.
            {
                // In the plain case, any TypeID other than EQUIPMENT is treated as a material.
                if (m_entity.TypeID == DefineEnum.QuantityType.EQUIPMENT)
                {
                    (m_entity as EquipmentEntity).EquMarketPrice = CommonFunctions.ToDecimal(m_newValue);
                }
                else
                {
                    (m_entity as MaterialEntity).MatMarketPrice = CommonFunctions.ToDecimal(m_newValue);
                }
                QuantityEditCommon.BatchCalcQuantityFormula(m_entity);
                QuantityEditCommon.CalculateQuantity(m_entity);
            }
            return true;
        }

        public bool Undo()
        {
            // Undo relies on the m_newEntity stored by Redo to swap the original entity back into
            // the tree.
            if (m_flag == "EquMarketPrice" && m_entity.TypeID == DefineEnum.QuantityType.MATERIAL)//发现是材料,则把设备换回材料
            {
                m_newEntity.Replace(m_entity);
            }
            else if (m_flag == "MatMarketPrice" && m_entity.TypeID == DefineEnum.QuantityType.EQUIPMENT)
            {
                m_newEntity.Replace(m_entity);
            }
            else
            {
                // In the plain case the old value is written back through the same conversion to
                // decimal.
                if (m_entity.TypeID == DefineEnum.QuantityType.EQUIPMENT)
                {
                    
                    (m_entity as EquipmentEntity).EquMarketPrice = CommonFunctions.ToDecimal(m_oldValue);
                }
                else
                {
                    (m_entity as MaterialEntity).MatMarketPrice = CommonFunctions.ToDecimal(m_oldValue);
                 
                }
            }
            // The original entity is recalculated here for all three branches, since after a swap
            // it is the object back in the tree.
            QuantityEditCommon.BatchCalcQuantityFormula(m_entity);
            QuantityEditCommon.CalculateQuantity(m_entity);
            return true;
        }

        #endregion
        #region 修改市场价格
        /// <summary>
        ///将设备转换为材料
        /// </summary>
        /// <param name="equ"></param>
        /// <returns></returns>
        public MaterialEntity ChangeEquipmentToMaterial(EquipmentEntity equ)
        {
            // The new entity is made by the factory for the same project, and the shared fields
            // are then copied across one by one.
            MaterialEntity mat = QuantityFactory.GetInstance(DefineEnum.QuantityType.MATERIAL, equ.Project) as MaterialEntity;
            mat.Name = equ.Name;
            mat.Code = equ.Code;
            mat.Formula = equ.Formula;
            mat.Amount = equ.Amount;
            mat.Specification = equ.Specification;
            mat.Provider = equ.Provider;
            mat.Unit = equ.Unit;
            mat.CombinationID = equ.CombinationID;
            mat.CombinationParent = equ.CombinationParent;
            mat.CatalogName = equ.CatalogName;
            // The price on the new entity comes from the command's new value, not from the source
            // entity.
            mat.MatMarketPrice = CommonFunctions.ToDecimal(m_newValue);//=>上面是通用更改属性.下面是特殊处理.
            return mat;
        }
        /// <summary>
        /// 将材料转换为设备
        /// </summary>
        /// <param name="mat"></param>
        /// <returns></returns>
        public EquipmentEntity ChangeMaterialToEquipment(MaterialEntity mat)
        {
            EquipmentEntity equ = QuantityFactory.GetInstance(DefineEnum.QuantityType.EQUIPMENT, mat.Project) as EquipmentEntity;
            equ.Name = mat.Name;
            equ.Code = mat.Code;
            equ.Formula = mat.Formula;
            equ.Amount = mat.Amount;
            equ.Specification = mat.Specification;
            equ.Provider = mat.Provider;
            equ.Unit = mat.Unit;
            equ.CombinationID = mat.CombinationID;
            equ.CombinationParent = mat.CombinationParent;
            equ.CatalogName = mat.CatalogName;//=>上面是通用更改属性.下面是特殊处理.
            equ.EquMarketPrice = CommonFunctions.ToDecimal(m_newValue);
            // Only when a project is set is the rate reset to the project's base setting;
            // otherwise the factory's value stays.
            if (null != mat.Project)//重置架安比
            {
                equ.EquipmentTransportMixRate = mat.Project.BaseInfo.EquipmentTransportMixRate;
            }
            return equ;
        }
        #endregion

        #region ICommand 成员

        /// <summary>
        /// Nothing in this class sets this property.
        /// </summary>
        public object RefreshData
        {
            get;
            set;
        }

        #endregion
    }
}
