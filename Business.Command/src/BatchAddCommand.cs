/*
 * Adds a list of tree items in one undoable step by building one add command per item and running
 * them together as a batch. In child mode every item becomes a child of the selected node.
 * Otherwise each item is added through the selected node as the anchor entity. Undo reverses the
 * batch built by the most recent Redo.
 */
using System.Collections.Generic;
using Base.BaseData;
using Base.BaseInterface;
using Model.ProjectModel;

namespace Business.Command
{
    public class BatchAddCommand<T> : ICommand where T : DataTreeBase<T>
    {
        List<T> m_dataList;
        T curData;
        private List<ICommand> m_commandList;
        private BatchOperationCommand batchCommand;

        public object RefreshData { get; set; }

        bool m_isAddChild = false;

        /// <summary>
        /// 批量添加
        /// </summary>
        /// <param name="data"></param>
        /// <param name="selectData">要添加的父节点对象</param>
        /// <param name="isAddChild"></param>
        public BatchAddCommand(List<T> data, T selectData, bool isAddChild = false)
        {
            m_dataList = data;
            curData = selectData;
            m_isAddChild = isAddChild;
        }

        public bool Redo()
        {
            // The command list and batch are rebuilt on every Redo, each item with a fresh
            // QuantityTreeOperation, so Undo always refers to the latest run.
            m_commandList = new List<ICommand>();
            if (m_isAddChild)
            {
                foreach (T item in m_dataList)
                {
                    QuantityTreeOperation<T> quantityOperation = new QuantityTreeOperation<T>();
                    AddChildCommand<T> addChildCommand = new AddChildCommand<T>(quantityOperation, curData, item);
                    m_commandList.Add(addChildCommand);
                }
            } else
            {
                // Sibling adds are queued from last to first; for example, items [x, y, z] are
                // added z, then y, then x.
                for (int i = m_dataList.Count - 1; i >= 0; i--)
                {
                    T item = m_dataList[i];
                    QuantityTreeOperation<T> quantityOperation = new QuantityTreeOperation<T>();
                    AddCommand<T> addCommand = new AddCommand<T>(quantityOperation, curData, item);
                    m_commandList.Add(addCommand);
                }
            }

            batchCommand = new BatchOperationCommand(m_commandList);
            batchCommand.Redo();

            // Reports success whatever the individual commands returned.
            return true;
        }

        public bool Undo()
        {
            // Needs a prior Redo, because batchCommand is only assigned there.
            return batchCommand.Undo();
        }
    }

}
