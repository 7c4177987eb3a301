/*
 * Applies add, delete, replace, move-up and move-down edits to a List<T> as undoable commands.
 * Redo records the index of m_curObj before editing, and Undo uses that index to reverse the edit,
 * so Undo must follow its Redo with the list unchanged in between. When the extra ration argument
 * is a RationEntity, Redo marks its RationTag with "换" and Undo restores the earlier tag. Both
 * then recalculate the ration, refresh the statistics of its last catalog parent in RATION mode or
 * of its bill in BILL mode, and calculate it once more.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base.BaseInterface;
using Model.ProjectModel;

namespace Business.Command
{
    /// <summary>
    /// 列表的增删改操作（指令模式）
    /// </summary>
    public class ListOperationCommand<T> : ICommand
    {
        #region Item

        OprrateType m_operateType;

        List<T> m_objList;
        T m_curObj;
        T m_newObj;

        /// <summary>
        /// Index of m_curObj taken at the start of the latest Redo; it is -1 when the object is not
        /// in the list.
        /// </summary>
        int m_index;

        #endregion

        /// <summary>
        /// 操作类型
        /// </summary>
        public enum OprrateType
        { 
            /// <summary>
            /// 增加
            /// </summary>
            ADD,

            /// <summary>
            /// 删除
            /// </summary>
            DELETE,

            /// <summary>
            /// 替换
            /// </summary>
            REPLACE,

            /// <summary>
            /// 上移
            /// </summary>
            MOVEUP,

            /// <summary>
            /// 下移
            /// </summary>
            MOVEDOWN
        }

        #region 构造方法
        /// <summary>
        /// 增加、删除、修改
        /// </summary>
        /// <param name="operateType">操作类型</param>
        /// <param name="objList">目标列表</param>
        /// <param name="curObj">替换的对象，不能为null</param>
        /// <param name="newObj">新的对象</param>
        public ListOperationCommand(OprrateType operateType, List<T> objList, T curObj, T newObj, object ration)
        {
            m_operateType = operateType;
            m_objList = objList;
            m_curObj = curObj;
            m_newObj = newObj;

            // Any object may be passed; only a RationEntity triggers the tag and recalculation
            // steps.
            m_currentQuantity = ration;
        }
        #endregion

        #region ICommand 成员

        public bool Redo()
        {
            // Taken before any change, so it is the slot the current object held originally.
            m_index = m_objList.IndexOf(m_curObj);
            switch (m_operateType)
            {
                case OprrateType.ADD:           //新增
                    if (m_index < 0)
                    {
                        m_objList.Add(m_newObj);
                    }
                    else
                    {
                        // The new item goes right after the current one. For [a, b, c] with
                        // current b at index 1, it lands at index 2, giving [a, b, n, c]; when the
                        // current item is absent, the new item is appended.
                        m_objList.Insert(m_index + 1, m_newObj);
                    }
                    break;
                case OprrateType.DELETE:        //删除
                    m_objList.Remove(m_curObj);
                    break;
                case OprrateType.REPLACE:       //替换
                    m_objList.Remove(m_curObj);
                    if (m_index < 0)
                    {
                        m_objList.Add(m_newObj);
                    }
                    else
                    {
                        // Removing first and then inserting at the same index puts the new item in
                        // the old item's slot.
                        m_objList.Insert(m_index, m_newObj);
                    }
                    break;
                case OprrateType.MOVEUP:       //上移
                    MoveUp();
                    break;
                case OprrateType.MOVEDOWN:     //下移
                    MoveDown();
                    break;
            }

            if (m_currentQuantity is Model.ProjectModel.RationEntity)
            {
                Model.ProjectModel.RationEntity ration = m_currentQuantity as Model.ProjectModel.RationEntity;
                // Saved on each Redo so that Undo restores the tag as it was before this edit; the
                // Contains check keeps repeated Redo calls from appending the suffix twice.
                m_oldTagValue = ration.RationTag;
                if (!m_oldTagValue.Contains("换"))
                    ration.RationTag = ration.RationTag + "换";
                ration.Calculate(ration.Project);
                // The ration is calculated before the area statistics are refreshed and is
                // calculated again after them.
                if (ration.Project.BaseInfo.ProjectMode == Base.BaseData.DefineEnum.ProjectMode.RATION)
                {
                    Model.ProjectModel.CatalogEntity cat = ration.GetLastCatalogParent() as Model.ProjectModel.CatalogEntity;
                    if (cat != null)
                    {
                        Business.CalculateQuantity.QuantityEditCommon.StatAreaSet(cat);
                    }
                }
                else if (ration.Project.BaseInfo.ProjectMode == Base.BaseData.DefineEnum.ProjectMode.BILL)
                {
                    Model.ProjectModel.CatalogEntity bill = ration.GetBelongBillQuantity() as Model.ProjectModel.CatalogEntity;
                    if (bill != null)
                    {
                        Business.CalculateQuantity.QuantityEditCommon.StatAreaSet(bill);
                    }
                }
                (m_currentQuantity as Model.ProjectModel.RationEntity).Calculate(ration.Project);
            }

            return true;
        }

        private void MoveDown()
        {
            int index = m_objList.IndexOf(m_curObj);
            // Nothing moves when the item is last or not in the list.
            if (index >= 0 && index != m_objList.Count - 1)
            {
                m_objList.RemoveAt(index);
                m_objList.Insert(index + 1, m_curObj);
            }
        }

        private void MoveUp()
        {
            int index = m_objList.IndexOf(m_curObj);
            if (index != 0)
            {
                // Inserting first shifts the item one place right, so it is then removed at index
                // + 1. For [a, b, c], moving b gives [b, a, b, c] and then [b, a, c].
                m_objList.Insert(index - 1, m_curObj);
                m_objList.RemoveAt(index + 1);
            }
        }

        public object RefreshData
        {
            get;

            set;
        }

        #region Item
        object m_currentQuantity;
        string m_oldTagValue = "";
        #endregion

        public bool Undo()
        {
            switch (m_operateType)
            {
                case OprrateType.ADD:           //新增
                    if (m_index < 0)
                    {
                        m_objList.Remove(m_newObj);
                    }
                    else
                    {
                        // Assumes the added item still sits directly after the current one, at the
                        // slot Redo used.
                        m_objList.RemoveAt(m_index + 1);
                    }
                    break;
                case OprrateType.DELETE:        //删除
                    if (m_index < 0)
                    {
                        m_objList.Add(m_curObj);
                    }
                    else
                    {
                        m_objList.Insert(m_index, m_curObj);
                    }
                    break;
                case OprrateType.REPLACE:       //替换
                    m_objList.Remove(m_newObj);
                    // When the old item was not in the list before Redo, it is not put back, so
                    // the list returns to its earlier contents.
                    if (m_curObj != null && m_index >= 0)
                    {
                        m_objList.Insert(m_index, m_curObj);
                    }
                    break;
                case OprrateType.MOVEUP:       //上移
                    // Each move that Redo actually made is undone by the move in the opposite
                    // direction on the same object.
                    if (m_index > 0)
                        MoveDown();
                    break;
                case OprrateType.MOVEDOWN:     //下移
                    // A move leaves the list's length unchanged, so this test matches the one
                    // MoveDown applied in Redo.
                    if (m_index >= 0 && m_index != m_objList.Count - 1)
                        MoveUp();
                    break;
            }

            if (m_currentQuantity is Model.ProjectModel.RationEntity)
            {
                Model.ProjectModel.RationEntity ration = m_currentQuantity as Model.ProjectModel.RationEntity;
                // Restores the tag saved by the last Redo.
                ration.RationTag = m_oldTagValue;
                ration.Calculate(ration.Project);
                if (ration.Project.BaseInfo.ProjectMode == Base.BaseData.DefineEnum.ProjectMode.RATION)
                {
                    Model.ProjectModel.CatalogEntity cat = ration.GetLastCatalogParent() as Model.ProjectModel.CatalogEntity;
                    if (cat != null)
                    {
                        Business.CalculateQuantity.QuantityEditCommon.StatAreaSet(cat);
                    }
                }
                else if (ration.Project.BaseInfo.ProjectMode == Base.BaseData.DefineEnum.ProjectMode.BILL)
                {
                    Model.ProjectModel.CatalogEntity bill = ration.GetBelongBillQuantity() as Model.ProjectModel.CatalogEntity;
                    if (bill != null)
                    {
                        Business.CalculateQuantity.QuantityEditCommon.StatAreaSet(bill);
                    }
                }
                ration.Calculate(ration.Project);

            }

            return true;
        }

        #endregion
    }
}
