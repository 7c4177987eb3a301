/*
 * Swaps one tree item for another at the same position under the current item's parent, and swaps
 * them back on Undo. Redo returns false and changes nothing when the current item has no parent or
 * is not among its parent's children. After each swap, the incoming item gets the parent assigned
 * and, when it is a QuantityBaseEntity, its formulas and quantity are recalculated.
 */
using System;
using System.Collections.Generic;
using Base.BaseInterface;
using Model.ProjectModel;
using Base.BaseData;


namespace Business.Command
{
    public class ReplaceCommand<T> : Base.BaseInterface.ICommand
        where T : Base.BaseData.DataTreeBase<T>
    {
        public ReplaceCommand(T currentItem, T newItem)
        {
            m_currentItem = currentItem;
            m_newItem = newItem;
        }

        T m_currentItem;
        T m_newItem;
        int m_index;
        #region ICommand 成员

        public bool Redo()
        {
            if (m_currentItem.Parent == null)
            {
                return false;
            }
            m_index =  m_currentItem.Parent.Children.IndexOf(m_currentItem);
            if (m_index < 0)
            {
                return false;
            }
            m_currentItem.Parent.Children.Remove(m_currentItem);
            // Removing first makes the saved index name the freed slot, so the new item takes
            // exactly the old item's place.
            m_currentItem.Parent.Children.InsertAt(m_index, m_newItem);
            m_newItem.Parent = m_currentItem.Parent;
            if (m_newItem is QuantityBaseEntity)
            {
                Business.CalculateQuantity.QuantityEditCommon.BatchCalcQuantityFormula(m_newItem as QuantityBaseEntity);
                Business.CalculateQuantity.QuantityEditCommon.CalculateQuantity(m_newItem as QuantityBaseEntity);
            }
            return true;
        }



        public bool Undo()
        {
            // The index is looked up again because the list may have changed since Redo; if the
            // new item is gone, Undo reports success without changing anything.
            m_index =  m_newItem.Parent.Children.IndexOf(m_newItem);
            if (m_index < 0)
            {
                return true;
            }
            m_newItem.Parent.Children.Remove(m_newItem);
            m_newItem.Parent.Children.InsertAt(m_index, m_currentItem);

            m_currentItem.Parent = m_newItem.Parent;

            if (m_currentItem is QuantityBaseEntity)
            {
                Business.CalculateQuantity.QuantityEditCommon.BatchCalcQuantityFormula(m_currentItem as QuantityBaseEntity);
                Business.CalculateQuantity.QuantityEditCommon.CalculateQuantity(m_currentItem as QuantityBaseEntity);
            }
            return true;
        }

        public object RefreshData
        {
            get;

            set;
        }

        #endregion
    }
}
