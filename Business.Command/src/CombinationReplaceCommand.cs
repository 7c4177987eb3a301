/*
 * Swaps one combination quantity for another at the same position in its parent's child list. Redo
 * and Undo act only when both items are COMBINATION quantities; otherwise they change nothing and
 * still return true. ReplaceCommbinationQuantity takes each child of the outgoing item out of its
 * parent's list, then removes the outgoing item while remembering its index in m_index. It
 * restores missing children of the incoming item to their parents' lists, inserts the incoming
 * item at that index and recalculates it. Undo runs the same steps with the roles swapped.
 */
using System;
using System.Collections.Generic;
using Base.BaseInterface;
using Model.ProjectModel;
using Base.BaseData;

namespace Business.Command
{
    /// <summary>
    /// 组合构件的替换操作
    /// </summary>
    public class CombinationReplaceCommand<T> : Base.BaseInterface.ICommand where T : Model.ProjectModel.QuantityBaseEntity
    {

        public CombinationReplaceCommand(T currentItem, T newItem)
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
            // True only when both items have TypeID COMBINATION.
            if (!(m_currentItem.TypeID != DefineEnum.QuantityType.COMBINATION || m_newItem.TypeID != DefineEnum.QuantityType.COMBINATION))
            {
                ReplaceCommbinationQuantity(m_currentItem, m_newItem);
            }
            return true;
        }

        public bool Undo()
        {
            if (!(m_currentItem.TypeID != DefineEnum.QuantityType.COMBINATION || m_newItem.TypeID != DefineEnum.QuantityType.COMBINATION))
            {
                ReplaceCommbinationQuantity(m_newItem, m_currentItem);
            }
            return true;
        }

        /// <summary>
        /// 组合构件的替换操作,先清除普通构件和其他组合构件的子构件，再替换本身。
        /// </summary>
        /// <param name="oldQty">旧工程量</param>
        /// <param name="newQty">新工程量</param>
        private void ReplaceCommbinationQuantity(QuantityBaseEntity oldQty, QuantityBaseEntity newQty)
        {
            // Iterates over a copy, because removing a child from its parent's list may change
            // oldQty.Children while it is being enumerated.
            foreach (QuantityBaseEntity child in new List<QuantityBaseEntity>(oldQty.Children))
            {
                if (child.Parent != null)
                {
                    if (child.Parent.Children.Contains(child))
                    {
                        child.Parent.Children.Remove(child);
                    }
                }
            }

            if (oldQty.Parent != null)
            {
                if (oldQty.Parent.Children.Contains(oldQty))
                {
                    // m_index is only updated when oldQty is found; otherwise the insert below
                    // uses the value left by an earlier call, which is 0 at first.
                    m_index = oldQty.Parent.Children.IndexOf(oldQty);
                    oldQty.Parent.Children.Remove(oldQty);
                }
            }

            foreach (QuantityBaseEntity child in new List<QuantityBaseEntity>(newQty.Children))
            {
                if (child.Parent != null && !child.Parent.Children.Contains(child))
                {
                    child.Parent.Children.Add(child);
                }
            }

            oldQty.Parent.Children.InsertAt(m_index, newQty);

            newQty.Parent = oldQty.Parent;
            // Formulas are evaluated before the quantity itself is calculated.
            Business.CalculateQuantity.QuantityEditCommon.BatchCalcQuantityFormula(newQty);
            Business.CalculateQuantity.QuantityEditCommon.CalculateQuantity(newQty);
        }

        public object RefreshData
        {
            get;

            set;
        }
        public object RefreshDataBak
        {
            get;

            set;
        }
        #endregion
    }
}
