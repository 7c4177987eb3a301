/*
 * Deletes a list of tree nodes as one undoable step. Redo builds one RemoveCommand per node and
 * runs them all through a single BatchOperationCommand. With deleteQty set, each removal goes
 * through a QuantityTreeOperation, which can recalculate quantities after the delete; otherwise it
 * goes through a plain CommonTreeOperation. Undo hands off to that same batch command, so it needs
 * a Redo to have run first.
 */
using System;
using System.Collections.Generic;
using Model.ProjectModel;
using Base.BaseInterface;

namespace Business.Command
{
    public class BatchDeleteCommand<T> : ICommand where T : Base.BaseData.DataTreeBase<T>
    {
        public BatchDeleteCommand(List<T> data, bool deleteQty = true)
        {
            m_dataList = data;
            m_deleteQty = deleteQty;
        }
        #region 成员
        private List<T> m_dataList;
        public object RefreshData { get; set; }
        private List<ICommand> m_commandList;
        public bool NeedCalc = true;
        private bool m_deleteQty = false;
        #endregion
        #region ICommand 成员

        private BatchOperationCommand batchCommand;
        public bool Redo()
        {
           
            // The list is rebuilt on every Redo, so positions are read from the tree as it is at
            // that moment.
            m_commandList = new List<ICommand>();
            foreach (var item in m_dataList)
            {
                // Every index is read before any node is removed, because the removals only run
                // later, inside batchCommand.Redo.
                var index = item.Parent.Children.IndexOf(item);
                if (m_deleteQty)
                {
                    QuantityTreeOperation<T> oper = new QuantityTreeOperation<T>();
                    // NeedCalc is passed on so a caller can turn off quantity recalculation for
                    // the whole batch.
                    oper.NeedCalc = NeedCalc;
                    RemoveCommand<T> temp = new RemoveCommand<T>(oper, item.Parent, item, index);
                    m_commandList.Add(temp);
                }
                else
                {
                    var oper = new CommonTreeOperation<T>();
                    RemoveCommand<T> temp = new RemoveCommand<T>(oper, item.Parent, item, index);
                    m_commandList.Add(temp);
                }
            }
            //执行,bool 表示是否刷新界面.
            batchCommand = new BatchOperationCommand(m_commandList, false);
            batchCommand.Redo();
            return true;
        }
        public bool Undo()
        {
          // This uses the batch command created by the last Redo.
          bool result =  batchCommand.Undo();
          m_commandList = new List<ICommand>();
            return result;
        }
        #endregion
    }
}
