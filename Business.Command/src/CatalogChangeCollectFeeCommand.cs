/*
 * Assigns a new fee table ID to a catalog entry and to every catalog nested below it, and keeps
 * enough state to put the old IDs back. Redo first records the entry, each nested catalog child
 * and each catalog ancestor together with its current FeeTableID in m_oldFeeTableIDs. It then
 * pushes the new ID down the subtree and blanks the ancestors that no longer match. Undo writes
 * the recorded pairs back, and it re-applies the ID captured by the constructor only when nothing
 * has been recorded.
 */
using Base.BaseInterface;
using Model.ProjectModel;
using Base.BaseData;
using System.Collections.Generic;

namespace Business.Command
{
    /// <summary>
    /// 目录修改集成指标指令模式
    /// </summary>
    /// <typeparam name="T">目录类型</typeparam>
    public class CatalogChangeCollectFeeCommand<T> : Base.BaseInterface.ICommand
    {
        #region 构造方法

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="currentT">工程量</param>
        /// <param name="feeTableID">费用表ID</param>
        public CatalogChangeCollectFeeCommand(T currentT, string feeTableID)
        {
            m_currentQty = currentT;
            m_newFeeTableID = feeTableID;
            // currentT must be a CatalogEntity, because the result of the cast is dereferenced
            // here and in Redo and Undo.
            m_oldFeeTableID = (currentT as CatalogEntity).FeeTableID;
        }

        #endregion

        #region Item

        string m_newFeeTableID;

        string m_oldFeeTableID;

        /// <summary>
        /// Holds the (catalog, FeeTableID) pairs taken by the latest Redo, covering the subtree and
        /// every ancestor that SetFeeTableID can change.
        /// </summary>
        List<KeyValuePair<CatalogEntity, string>> m_oldFeeTableIDs = new List<KeyValuePair<CatalogEntity, string>>();

        T m_currentQty;

        #endregion

        public object RefreshData
        {
            get;

            set;
        }

        #region ICommand 成员
        public bool Redo()
        {

            CatalogEntity curQty = m_currentQty as CatalogEntity;
            // Cleared so that a Redo after an Undo records fresh values instead of adding a second
            // set of pairs.
            m_oldFeeTableIDs.Clear();
            SaveChildCatalogFeeID(curQty);
            CatalogEntity parent = curQty.Parent as CatalogEntity;
            while (parent != null)
            {
                // Ancestors are saved too, because SetFeeTableID may set their IDs to an empty
                // string.
                m_oldFeeTableIDs.Add(new KeyValuePair<CatalogEntity, string>(parent, parent.FeeTableID));
                parent = parent.Parent as CatalogEntity;
            }
            SetFeeTableID(curQty,m_newFeeTableID);
            return true;
        }

        public bool Undo()
        {
            CatalogEntity curQty = m_currentQty as CatalogEntity;
            if (m_oldFeeTableIDs.Count > 0)
            {
                foreach (KeyValuePair<CatalogEntity, string> pair in m_oldFeeTableIDs)
                {
                    pair.Key.FeeTableID = pair.Value;
                }
            }
            else
            {
                SetFeeTableID(curQty, m_oldFeeTableID);
            }
            return true;
        }
        private void SaveChildCatalogFeeID(CatalogEntity curQty)
        {
            m_oldFeeTableIDs.Add(new KeyValuePair<CatalogEntity, string>(curQty, curQty.FeeTableID));
            foreach (QuantityBaseEntity item in curQty.Children)
            {
                if (item.TypeID == DefineEnum.QuantityType.CATALOG)
                {
                    SaveChildCatalogFeeID(item as CatalogEntity);
                }
            }
        }
        private void SetFeeTableID(CatalogEntity curQty, string feeTableID)
        {
            //1.子目录变化
            SetChildCatalogFeeID(curQty, feeTableID);
            //2.改变父目录
            CatalogEntity parent = curQty.Parent as CatalogEntity;
            // Walks up until an ancestor already has an empty ID or already holds the new one. For
            // example, with new ID "B", a parent holding "A" becomes "", and a grandparent holding
            // "B" stops the walk, so it and everything above it keep their IDs.
            while (parent != null && parent.FeeTableID != "" && parent.FeeTableID != feeTableID)
            {
                parent.FeeTableID = "";
                parent = parent.Parent as CatalogEntity;
            }
        }
        private void SetChildCatalogFeeID(CatalogEntity curQty, string feeTableID)
        {
            curQty.FeeTableID = feeTableID;
            foreach (QuantityBaseEntity item in curQty.Children)
            {
                    if (item.TypeID == DefineEnum.QuantityType.CATALOG)
                    {
                        SetChildCatalogFeeID(item as CatalogEntity, feeTableID);
                    }
            }
        }
        #endregion
    }
}
