/*
 * Groups several commands into one undoable step. Redo runs each command in list order. By
 * default, Undo undoes them in reverse order, so the last step applied is the first one undone.
 * The individual results are not checked, and both methods return true.
 */
using System.Collections.Generic;
using Base.BaseInterface;

namespace Business.Command
{
    public class BatchOperationCommand : ICommand
    {
        List<ICommand> m_operationList;

        public enum OperationType
        {
            Other,//其他
            ReplaceCombination,//强制换算扩大
        }

        /// <summary>
        /// Neither this property nor the Operation field is read anywhere in this class.
        /// </summary>
        public object RefreshDataBak { get; set; }

        public object RefreshData { get; set; }

        /// <summary>
        /// When false, Undo walks the list in the same order as Redo; for example, for [A, B, C]
        /// Undo runs A, B, C instead of C, B, A.
        /// </summary>
        bool m_isReverseUndo = true;

        /// <summary>
        /// 撤销时操作命令的排序,用于修改定额消耗量时命令的撤销顺序
        /// </summary>
        public OperationType Operation = OperationType.Other; 

        public BatchOperationCommand(List<ICommand> operationList,bool isReverseUndo=true)
        {
            m_operationList = operationList;
            m_isReverseUndo = isReverseUndo;
        }

        #region ICommand 成员

        public bool Redo()
        {
            for (int i = 0; i < m_operationList.Count; i++)
            {
                ICommand command = m_operationList[i];
                command.Redo();
            }

            return true;
        }

        public bool Undo()
        {
            if (m_isReverseUndo)
            {
                for (int i = m_operationList.Count - 1; i >= 0; i--)
                {
                    ICommand command = m_operationList[i];
                    command.Undo();
                }
            }
            else
            {
                for (int i = 0; i < m_operationList.Count; i++)
                {
                    ICommand command = m_operationList[i];
                    command.Undo();
                }
            }

            return true;
        }

        #endregion


    }
}
