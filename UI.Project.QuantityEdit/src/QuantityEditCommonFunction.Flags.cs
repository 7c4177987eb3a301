/*
 * Handles the Mark flag on project quantities: toggling the focused row, clearing flags on one
 * grid or across the whole project, finding flagged quantities before or after a given one, and
 * clearing flags under one item. Toggling and clearing go through m_commandManager as
 * ChangeValueCommand objects on the "Mark" property, with several changes grouped into one
 * BatchOperationCommand, and then m_project.IsEdit is set. Searches use the order returned by
 * m_project.GetAllQuantityWithinCatalog(false). ClearMark is the exception: it sets Mark directly,
 * without a command and without touching IsEdit.
 */
using System;
using System.Collections.Generic;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using Model.ProjectModel;
using Business.Command;
using Base.BaseInterface;
using Base.BaseData;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 工程造价修改深化完善的公用方法, 通过委托机制, 实现定额工程量、材料、措施费、
    /// 费用项、特殊费用表 的属性响应、
    /// 菜单及右键菜单的信息添加到主页面的菜单树上, 用到的属性应是public static型, 
    /// 只有这样才能保证调用的是同一函数
    /// </summary>
    public partial class QuantityEditCommonFunction
    {
        private delegate void KeyUpEdit(object sender, KeyEditEventArgs e, string newValue, System.Windows.Forms.Control parentUI);

        /// <summary>
        /// 找到下一个标记
        /// </summary>
        /// <param name="curQty"></param>
        /// <returns></returns>
        public QuantityBaseEntity FindNextFlag(QuantityBaseEntity curQty)
        {
            // A null start yields null rather than every flag, even though GetFlagQuantity treats
            // null as "all".
            if (null == curQty)
                return null;

            // The forward search keeps list order, so element 0 is the nearest flag after curQty.
            // For the list [A, B*, C, D*] with curQty A, it returns [B, D] and this method returns
            // B. If curQty is last or not found, the method returns null.
            List<QuantityBaseEntity> flag = GetFlagQuantity(curQty, false);
            if (null != flag && flag.Count > 0)
            {
                return flag[0];
            }
            return null;     
        }

        /// <summary>
        /// 为某分项行添加或删除标记
        /// </summary>
        /// <param name="c1Control"></param>
        public void AddOrDeleteFlag(C1FlexGridExtend<QuantityBaseEntity> c1Control)
        {
            // Nothing happens if no row is focused.
            if (null == c1Control.FocusedNode)
                return;
            QuantityBaseEntity qty = c1Control.FocusedNode.UserData as QuantityBaseEntity;
            ChangeFormulaOperation operation = new ChangeFormulaOperation();
            // Passes the current Mark and its negation to a command, so the change goes through
            // the command manager instead of a direct property set.
            ChangeValueCommand command = new ChangeValueCommand(operation, qty, "Mark", qty.Mark, !qty.Mark);
            command.RefreshData = qty;
            this.m_commandManager.AddCommand(command);
            m_project.IsEdit = true;
        }

        /// <summary>
        /// 取消某界面树上子分项中的所有标记
        /// </summary>
        /// <param name="c1Control"></param>
        public void DeleteAllFlag(C1FlexGridExtend<QuantityBaseEntity> c1Control)
        {
            // Builds one command per flagged row in this grid, each setting Mark to false.
            List<ICommand> commandList = new List<ICommand>();
            List<QuantityBaseEntity> flag = GetFlagQuantity(c1Control);
            for (int i = 0; i < flag.Count; i++)
            {
                QuantityBaseEntity qty = flag[i];
                ChangeFormulaOperation operation = new ChangeFormulaOperation();
                ChangeValueCommand command = new ChangeValueCommand(operation, qty, "Mark", qty.Mark, false);
                command.RefreshData = qty;
                commandList.Add(command);
            }
            // With no flagged rows, no command is added and IsEdit stays as it was.
            if (commandList.Count > 0)
            {
                // All the clears are added as one batch command, not one command per row.
                this.m_commandManager.AddCommand(new BatchOperationCommand(commandList, true));
                m_project.IsEdit = true;
            }
                
        }

        /// <summary>
        /// 取消单位工程(整个工程)中的所有标记
        /// </summary>
        public void DeleteAllFlag()
        {
            List<ICommand> commandList = new List<ICommand>();
            // Passing a null start returns every flagged quantity in the project.
            List<QuantityBaseEntity> flag = GetFlagQuantity(null, false);
            for (int i = 0; i < flag.Count; i++)
            {
                QuantityBaseEntity qty = flag[i];
                ChangeFormulaOperation operation = new ChangeFormulaOperation();
                ChangeValueCommand command = new ChangeValueCommand(operation, qty, "Mark", qty.Mark, false);
                command.RefreshData = qty;
                commandList.Add(command);
            }
            if (commandList.Count > 0)
            {
                this.m_commandManager.AddCommand(new BatchOperationCommand(commandList, true));
                m_project.IsEdit = true;
            }
            
        }

        /// <summary>
        /// 获取某界面树上子分项中的所有标记, 通常是定额工程量、人材机
        /// </summary>
        /// <param name="c1Control"></param>
        /// <returns></returns>
        public List<QuantityBaseEntity> GetFlagQuantity(C1FlexGridExtend<QuantityBaseEntity> c1Control)
        {
            List<QuantityBaseEntity> flagQty = new List<QuantityBaseEntity>();
            // Scans only the rows this grid holds, skipping header rows and rows whose UserData is
            // not a QuantityBaseEntity.
            for (int i = c1Control.Rows.Fixed; i < c1Control.Rows.Count; i++)
            {
                QuantityBaseEntity qty = c1Control.Rows[i].UserData as QuantityBaseEntity;
                if (null == qty)
                    continue;
                if (!qty.Mark)
                    continue;
                flagQty.Add(qty);
            }
            return flagQty;
        }

        /// <summary>
        /// 获取单位工程的所有标记, 标记从当前指定的行开始,以前 或以后的分项
        /// </summary>
        /// <param name="curQty">当前选中的行</param>
        /// <param name="isReverse">是否往前遍历标记</param>
        public List<QuantityBaseEntity> GetFlagQuantity(QuantityBaseEntity curQty = null, bool isReverse = false)
        {
            List<QuantityBaseEntity> qtyAll = m_project.GetAllQuantityWithinCatalog(false);
            List<QuantityBaseEntity> flagQty = new List<QuantityBaseEntity>();
            if (null == curQty)
            {
                // With no start item, returns every flagged quantity in list order.
                flagQty = qtyAll.FindAll(delegate(QuantityBaseEntity p) { return p.Mark; });
                return flagQty;
            }
          
            // If curQty is not in the project list, the result is an empty list.
            int index = qtyAll.IndexOf(curQty);
            if (index < 0)
                return flagQty;

            if (!isReverse)
            {
                if (index == qtyAll.Count - 1)
                    return flagQty;
                // Forward search excludes curQty itself. With Count 5 and index 1, GetRange(2, 3)
                // keeps items 2 to 4.
                qtyAll = qtyAll.GetRange(index + 1, qtyAll.Count - index - 1);
            }
            else 
            {
                if (index == 0)
                    return flagQty;
                // Backward search keeps items 0 to index-1 in their original order, so the nearest
                // earlier flag is the last element, not the first.
                qtyAll = qtyAll.GetRange(0, index);
            }
            flagQty = qtyAll.FindAll(delegate(QuantityBaseEntity p) { return p.Mark; });
            return flagQty;

        }

        /// <summary>
        /// 清除某个分项下面的标记(用于粘贴时)
        /// </summary>
        public void ClearMark(QuantityBaseEntity qty)
        {
            // Collects the flagged items returned by qty.GetEnumerator() and clears them directly,
            // outside the command manager, so no command is recorded and IsEdit is not set.
            List<QuantityBaseEntity> flagQty = qty.GetEnumerator().FindAll(
                delegate(QuantityBaseEntity p) { return p.Mark; });
            if (null == flagQty || flagQty.Count == 0)
                return;
            for (int i = 0; i < flagQty.Count; i++)
            {
                flagQty[i].Mark = false;
            }
        }
    }
}
