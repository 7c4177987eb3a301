/*
 * Sets a named field or property on an object by reflection and wraps such a change in an undoable
 * command. CommonChangeValueOperation reads the member's current value to pick the target type,
 * converting the value's string form for decimal and bool members and passing anything else
 * through unchanged. ChangeBillValueCommand calls its IChangeValueOperation with the new value on
 * Redo and with the old value on Undo.
 */
using System;
using Base.BaseInterface;
using Base.BaseSetting;
using Model.ProjectModel;

namespace Business.Command
{
    /// <summary>
    /// 简单属性修改的操作类
    /// </summary>
    public class CommonChangeValueOperation : IChangeValueOperation
    {
        /// <summary>
        /// 属性修改方法
        /// </summary>
        /// <param name="entityData">修改对象</param>
        /// <param name="flag">修改属性名</param>
        /// <param name="value">修改值</param>
        /// <returns>是否修改成功</returns>
        public bool ChangeValue(object entityData, string flag, object value)
        {
            try
            {

                object[] newValue = new object[1];
                string text = string.Empty;
                // A null value becomes an empty string for the decimal and bool conversions, while
                // other members receive the null itself.
                if (value != null) 
                {
                    text = value.ToString();
                }


                // The member is resolved by name as either a field or a property; when its current
                // value is null, neither type test below matches and the raw value is assigned.
                object currentValue = entityData.GetType().InvokeMember(flag, System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.GetProperty, null, entityData, null);
                if (currentValue is decimal)
                {
                    newValue[0] = text.ToDecimal();
                }
                else if (currentValue is bool)
                {
                    newValue[0] = text.ToBool();
                }
                else
                    newValue[0] = value;

                entityData.GetType().InvokeMember(flag, System.Reflection.BindingFlags.SetField | System.Reflection.BindingFlags.SetProperty, null, entityData, newValue);
            }
            catch (Exception ex)
            {
                Base.BaseSetting.PopMessage.WriteLog(ex);
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 属性修改的指令模式
    /// </summary>
    public class ChangeBillValueCommand : Base.BaseInterface.ICommand
    {
        public ChangeBillValueCommand(IChangeValueOperation operation, object entity, string flag, object oldValue, object newValue, object refeshEntity)
        {
            m_operation = operation;
            m_newValue = newValue;
            m_flag = flag;
            m_entity = entity;
            m_oldValue = oldValue;
            m_refreshEntity = refeshEntity;
        }

        #region ICommand 成员

        public bool Redo()
        {
            
            return m_operation.ChangeValue(m_entity, m_flag, m_newValue);
        }

        public bool Undo()
        {
            return m_operation.ChangeValue(m_entity, m_flag, m_oldValue);
        }

        public object RefreshData
        {
            get;

            set;
        }

        #endregion

        #region Item

        IChangeValueOperation m_operation;
        string m_flag;
        object m_entity;

        object m_oldValue;

        object m_newValue;

        object m_refreshEntity;
        #endregion
    }
}
