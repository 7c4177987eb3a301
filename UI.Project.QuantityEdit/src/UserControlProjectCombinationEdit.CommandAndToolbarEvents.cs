/*
 * These handlers tie a combination-quantity tree grid to a command/undo system, a docked resource
 * selector and several detail sub-controls, with most editing work passed on to m_commonEdit.
 * Command observer callbacks reload the project's combination quantities, recalculate the table
 * and repopulate the grid, then refresh toolbar button state. Activation by the UI command hosts
 * the resource selector in panelBottom and merges the grid's columns into the project's saved
 * column format list. Teardown detaches every handler before the sub-controls are disposed and
 * their fields are set to null, because detaching needs live references.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.BaseInterface;
using Base.BaseSetting;
using Base.CustomControls;
using Business.CalculateFeeTable;
using Business.CalculateQuantity;
using Business.Command;
using Model.CommonModel;
using Model.FeeTableModel;
using Model.ProjectModel;
using Model.ResourceModel;
using Tool.MetalConvertTool;

namespace UI.Project.QuantityEdit
{
    public partial class UserControlProjectCombinationEdit
    {
        #region 清除添加事件

        /// <summary>
        /// 释放所有
        /// </summary>
        private void RemoveAllEvent()
        {
            // The hide/show label is created by SetResourceLibAutoHide, so it may not exist; its
            // Click handler is detached before disposal.
            if (m_pictureBoxHide != null)
            {
                m_pictureBoxHide.Click -= PictureBoxHide_Click;
                m_pictureBoxHide.Dispose();
                m_pictureBoxHide = null;
            }

            #region 菜单项

            // Anything thrown while detaching handlers is logged, not rethrown. An exception skips
            // the rest of this block, including disposing contextMenuStrip, but the sub-control
            // cleanup below still runs.
            try
            {
                // RemoveMenuItemEvent must run before the sub-control fields below are set to
                // null. It detaches handlers from m_ucResourceSelect, m_ucQuantityInfo and the
                // bill sub-controls, and a null field there would throw.
                RemoveMenuItemEvent();
                contextMenuStrip.Opening -= CombKeyMenuStrip_Opening;
                contextMenuStrip.Dispose();
                contextMenuStrip = null;
                m_c1FlexGridCombination.ContextMenuStrip = null;
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }

            #endregion 菜单项

            // The resource selector is only taken out of panelBottom and dropped here. Unlike the
            // other sub-controls, Dispose is not called on it.
            if (m_ucResourceSelect != null)
            {
                this.panelBottom.Controls.Remove(m_ucResourceSelect);
            }
            m_ucResourceSelect = null;
            if (m_ucQuantityInfo != null)
            {
                m_ucQuantityInfo.Dispose();
                m_ucQuantityInfo = null;
            }
            if (m_ucBillCalcRule != null)
            {
                m_ucBillCalcRule.Dispose();
                m_ucBillCalcRule = null;
            }
            if (m_ucBillCharacterItem != null)
            {
                m_ucBillCharacterItem.Dispose();
                m_ucBillCharacterItem = null;
            }
            if (m_ucBillWorkContent != null)
            {
                m_ucBillWorkContent.Dispose();
                m_ucBillWorkContent = null;
            }
            if (m_ucQuantityDetail != null)
            {
                m_ucQuantityDetail.Dispose();
                m_ucQuantityDetail = null;
            }
            if (m_ucBillCollectFee != null)
            {
                m_ucBillCollectFee.Dispose();
                m_ucBillCollectFee = null;
            }
            if (m_ucBillTenderCollectFee != null)
            {
                m_ucBillTenderCollectFee.Dispose();
                m_ucBillTenderCollectFee = null;
            }
            if (m_commonEdit != null)
            {
                m_commonEdit.Dispose();
                m_commonEdit = null;
            }
        }

        /// <summary>
        /// 清除菜单事件
        /// </summary>
        private void RemoveMenuItemEvent()
        {
            // Each subscription to a menu item, toolbar button, command observer, UI command, grid
            // event and sub-control event is removed here. Every sender must still be non-null
            // when this runs.
            MenuItemAddCombKey.Click -= MenuItemAddCombKey_Click;
            MenuItemBill.Click -= MenuItemBill_Click;
            MenuItemAddRation.Click -= MenuItemAddRation_Click;
            MenuItemAddMaterial.Click -= MenuItemAddMaterial_Click;
            MenuItemAddEquipment.Click -= MenuItemAddEquipment_Click;
            MenuItemAddIndependent.Click -= MenuItemAddIndependent_Click;
            MenuItemAddIndependentBill.Click -= MenuItemAddIndependentBill_Click;
            CMenuItemAddParentAmount.Click -= CMenuItemAddParentAmount_Click;
            CMenuItemDivideUnit.Click -= CMenuItemDivideUnit_Click;
            toolStripMenuItem_formula.Click -= toolStripMenuItem_formula_Click;
            toolStripMenuItem_metal.Click -= toolStripMenuItem_metal_Click;
            toolStripMenuItem_graphics.Click -= toolStripMenuItem_graphics_Click;
            CMenuItemCut.Click -= CMenuItemCut_Click;
            CMenuItemCopy.Click -= CMenuItemCopy_Click;
            CMenuItemPaste.Click -= CMenuItemPaste_Click;
            CMenuItemDel.Click -= CMenuItemDel_Click;
            CMenuItemRestore.Click -= CMenuItemRestore_Click;
            CMenuItemMoveUp.Click -= CMenuItemMoveUp_Click;
            CMenuItemMoveDown.Click -= CMenuItemMoveDown_Click;
            CMenuItemMoveInRation.Click -= CMenuItemMoveInRation_Click;
            c1ButtonUndo.Click -= c1ButtonUndo_Click;
            c1ButtonRedo.Click -= c1ButtonRedo_Click;
            cbtMoveUp.Click -= cbtMoveUp_Click;
            cbtMoveDown.Click -= cbtMoveDown_Click;
            cbtDelete.Click -= cbtDelete_Click;
            cbtCombinationSaveAs.Click -= cbtCombinationSaveAs_Click;
            cbtLocation.Click -= cbtLocation_Click;
            cbtEarthWork.Click -= cbtEarthWork_Click;
            cbtSetBillCharacter.Click -= cbtSetBillCharacter_Click;
            dropDownButtonExpand.DropDownItemClicked -= dropDownButtonExpand_DropDownItemClicked;
            c1ButtonImportCAD.Click -= c1ButtonImportCAD_Click;
            this.Load -= UserControlProjectCombinationEdit_Load;
            m_CommandObserver.OnExecuteComplete -= m_CommandObserver_OnExecuteComplete;
            m_CommandObserver.OnUndoComplete -= m_CommandObserver_OnUndoComplete;
            m_currentUICommand.OnActiveEvent -= m_UICommand_OnActiveEvent;
            m_currentUICommand.OnLeaveControlEvent -= m_currentUICommand_OnLeaveControlEvent;
            m_currentUICommand.OnRefreshSettlementEvent -= m_currentUICommand_OnRefreshSettlementEvent;
            m_c1FlexGridCombination.UpdateDataEvent -= m_c1FlexGridCombination_UpdateDataEvent;
            m_c1FlexGridCombination.AfterEdit -= m_c1FlexGridCombination_AfterEdit;
            m_c1FlexGridCombination.BeforeDoubleClick -= m_c1FlexGridCombination_BeforeDoubleClick;
            m_c1FlexGridCombination.BeforeEdit -= m_c1FlexGridCombination_BeforeEdit;
            m_c1FlexGridCombination.EnterCell -= m_c1FlexGridCombination_EnterCell;
            m_c1FlexGridCombination.RowColChange -= m_c1FlexGridCombination_RowColChange;
            m_c1FlexGridCombination.BeforeRowColChange -= m_c1FlexGridCombination_BeforeRowColChange;
            m_c1FlexGridCombination.SelChange -= m_c1FlexGridCombination_SelChange;
            m_c1FlexGridCombination.AfterCollapse -= m_c1FlexGridCombination_AfterCollapse;
            m_c1FlexGridCombination.CellButtonClick -= m_c1FlexGridCombination_CellButtonClick;
            m_c1FlexGridCombination.KeyUpEdit -= m_c1FlexGridCombination_KeyUpEdit;
            m_c1FlexGridCombination.KeyDownEdit -= m_c1FlexGridCombination_KeyDownEdit;
            m_c1FlexGridCombination.LeaveCell -= m_c1FlexGridCombination_LeaveCell;
            m_c1FlexGridCombination.GridChanged -= m_c1FlexGridCombination_GridChanged;
            contextMenuStrip.Opening -= CombKeyMenuStrip_Opening;
            m_ucResourceSelect.AddResourceDataEvent -= ucResourceSelect_AddResourceDataEvent;
            m_ucResourceSelect.AddLSMEvent -= ucResourceSelect_AddLSMEvent;
            m_ucResourceSelect.ReplaceLSMEvent -= ucResourceSelect_ReplaceLSMEvent;
            m_ucResourceSelect.RemoveLSMEvent -= ucResourceSelect_RemoveLSMEvent;
            m_ucQuantityInfo.LSMValueChangeEvent -= ucQuantityInfo_LSMValueChangeEvent;
            m_ucBillCharacterItem.BillCharacterItemEvent -= m_ucBillCharacterItem_BillCharacterItemEvent;
            m_ucBillCharacterItem.BillCharacterItemBatchEvent -= m_ucBillCharacterItem_BillCharacterItemBatchEvent;
            m_ucBillCharacterItem.BillCharacterValueChangeEvent -= m_ucBillCharacterItem_BillCharacterValueChangeEvent;
            m_ucBillCharacterItem.BillCharacterPasteEvent -= m_ucBillCharacterItem_BillCharacterPasteEvent;
            m_ucBillCharacterItem.BillItemBatchEvent -= m_ucBillCharacterItem_BillItemBatchEvent;
            m_ucBillCalcRule.BillCalcRuleChangeEvent -= m_ucBillCalcRule_BillCalcRuleChangeEvent;
            m_ucBillWorkContent.BillWorkContentEvent -= m_ucBillWorkContent_BillWorkContentEvent;
            m_ucBillWorkContent.BillWorkContentBatchEvent -= m_ucBillWorkContent_BillWorkContentBatchEvent;
            m_ucBillWorkContent.BillWorkContentValueChangeEvent -= m_ucBillWorkContent_BillWorkContentValueChangeEvent;
            m_ucBillWorkContent.BillItemBatchEvent -= m_ucBillWorkContent_BillItemBatchEvent;
            c1ButtonFlag.Click -= c1ButtonFlag_Click;
            c1ButtonPrevFlag.Click -= c1ButtonPrevFlag_Click;
            c1ButtonNextFlag.Click -= c1ButtonNextFlag_Click;
            c1ButtonDeleteFlag.Click -= c1ButtonDeleteFlag_Click;
        }

        #endregion 清除添加事件

        #region 委托事件

        /// <summary>
        /// 执行命令完成后事件
        /// </summary>
        /// <param name="command">命令</param>
        private void m_CommandObserver_OnExecuteComplete(ICommand command)
        {
            // Quantities are reloaded before m_commonEdit is notified, so it sees the post-command
            // data.
            m_project.LoadCombinationQuantity(true);
            m_commonEdit.OnExecuteComplete(command);
            // A full recalculation and grid repopulation is skipped only when real-time
            // calculation is off and the command's exact runtime type is ChangeValueCommand. A
            // subclass of ChangeValueCommand fails the GetType().Equals test and always
            // recalculates. Example: with IsCalcRealTime false, editing one cell value leaves the
            // totals stale until the visible calc button is used.
            if (m_project.BaseInfo.ProjectPropertyInfo.IsCalcRealTime || !command.GetType().Equals(typeof(ChangeValueCommand)))
            {
                m_project.CombinationQuantityTable.Calculate(m_project);
                m_c1FlexGridCombination.Populate(false, false);
            }
            // Button enablement is refreshed on every completed command, recalculated or not.
            SetToolButtonEnable();
        }

        /// <summary>
        /// Applies a redone command's RefreshData to the grid without a full repopulate, choosing a
        /// grid operation by command type. The first matching check wins. Generic checks match only
        /// the QuantityBaseEntity type argument, and any other command falls through to a
        /// single-entity update.
        /// </summary>
        private void RefreshReDoCommand(ICommand command)
        {
            if (command is MoveUpCommand<QuantityBaseEntity>)
            {
                m_c1FlexGridCombination.MoveUpOperation(command.RefreshData as QuantityBaseEntity);
                return;
            }
            if (command is MoveDownCommand<QuantityBaseEntity>)
            {
                m_c1FlexGridCombination.MoveDownOperation(command.RefreshData as QuantityBaseEntity);
                return;
            }
            if (command is BatchDeleteCommand<QuantityBaseEntity>)
            {
                // For batch deletes, RefreshData is expected to be a List<QuantityBaseEntity> of
                // the removed rows.
                m_c1FlexGridCombination.DeleteQuantity(command.RefreshData as List<QuantityBaseEntity>);
                return;
            }
            if (command is BatchAddCommand<QuantityBaseEntity>)
            {
                m_c1FlexGridCombination.UpdateDataList(command.RefreshData);
                return;
            }
            if (command is BatchOperationCommand)
            {
                var cmd = command as BatchOperationCommand;
                m_c1FlexGridCombination.UpdateDataList(command.RefreshData);
                return;
            }
            if (command is CombinationReplaceCommand<QuantityBaseEntity>)
            {
                var cb = command as CombinationReplaceCommand<QuantityBaseEntity>;
                m_c1FlexGridCombination.UpdateDataList(cb.RefreshData);
                m_c1FlexGridCombination.DeleteQuantity(cb.RefreshDataBak);
                return;
            }
            // Fallback: RefreshData is treated as one entity, so a null result from the cast
            // reaches UpdateData as null.
            m_c1FlexGridCombination.UpdateData(command.RefreshData as QuantityBaseEntity, true);

        }

        /// <summary>
        /// 撤销命令完成后事件
        /// </summary>
        /// <param name="command">命令</param>
        private void m_CommandObserver_OnUndoComplete(ICommand command)
        {
            // Unlike execute completion, undo notifies m_commonEdit before reloading. It also
            // always recalculates and repopulates, whatever the real-time setting or command type.
            m_commonEdit.OnUndoComplete(command);
            m_project.LoadCombinationQuantity(true);
            m_project.CombinationQuantityTable.Calculate(m_project);
            m_c1FlexGridCombination.Populate(false, false);
            SetToolButtonEnable();
        }

        /// <summary>
        /// Runs when this editor becomes the active view. It re-hosts the shared resource selector,
        /// reloads and recalculates the quantities, and reconciles saved column formats with the
        /// grid's current columns.
        /// </summary>
        private void m_UICommand_OnActiveEvent()
        {
            SetFormLock(m_project);
            // The selector is docked to fill and parented to panelBottom each time the view is
            // activated, so it follows whichever editor is active.
            m_ucResourceSelect.Dock = DockStyle.Fill;
            m_ucResourceSelect.Parent = panelBottom;
            panelBottom.Controls.Add(m_ucResourceSelect);
            m_ucResourceSelect.InitParam(m_commonEdit.GetParams());
            m_ucResourceSelect.Init(487);
            m_project.LoadCombinationQuantity(true);
            m_project.CombinationQuantityTable.Calculate(m_project);
            m_c1FlexGridCombination.Populate(false, false);
            // The manual calculate button appears only when real-time calculation is off, which
            // matches the recalculation skip in OnExecuteComplete.
            c1ButtonCalc.Visible = !m_project.BaseInfo.ProjectPropertyInfo.IsCalcRealTime;
            // An empty saved list is filled with every grid column. Otherwise only columns not
            // already present, compared with Equals, are appended, so existing saved entries and
            // their settings are kept and no duplicates are added.
            if (m_project.CombinationColumnFoumatList.Count == 0)
            {
                foreach (DefineColumn dc in m_c1FlexGridCombination.ColumnList)
                {
                    m_project.CombinationColumnFoumatList.Add(dc);
                }
            }
            else
            {
                foreach (DefineColumn col in m_c1FlexGridCombination.ColumnList)
                {
                    if (null == m_project.CombinationColumnFoumatList.Find(item => item.Equals(col)))
                    {
                        m_project.CombinationColumnFoumatList.Add(col);
                    }
                }
            }

            // Column visibility is applied for the configured display view type. The grid is
            // rebuilt, keeping the current frozen column count, only when that call reports a
            // change.
            bool b = m_commonEdit.showColomn4ViewMode(m_project.CombinationColumnFoumatList, SystemPathConfig.DisplayViewType);
            if(b)
                RefreshColumnList(m_c1FlexGridCombination.Cols.Frozen);
            // m_isSelect stays true while this view is active and is cleared by the leave-control
            // handler.
            m_isSelect = true;
            // The info panel is refreshed only when the grid has a focused node.
            if (m_c1FlexGridCombination.FocusedNode == null)
                return;
            QuantityBaseEntity quantity = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            ShowQuantityInfo(quantity, null, false);
        }

        private void m_currentUICommand_OnLeaveControlEvent()
        {
            m_isSelect = false;
        }

        private void m_currentUICommand_OnRefreshSettlementEvent()
        {
            // Unlike activation, which merges, a settlement refresh rebuilds the columns from
            // InitialRightColumn and replaces the saved format list outright, discarding earlier
            // per-column settings.
            m_c1FlexGridCombination.ColumnList = InitialRightColumn();
            m_c1FlexGridCombination.InitialControl(false);
            m_project.CombinationColumnFoumatList.Clear();
            foreach (DefineColumn dc in m_c1FlexGridCombination.ColumnList)
            {
                m_project.CombinationColumnFoumatList.Add(dc);
            }
            SetToolButtonEnable();
        }

        #endregion 委托事件

        #region 控件事件

        /// <summary>
        /// One-time setup on load. The grid's data source and column list must be set before
        /// InitialControl builds the grid, and saved formats are applied only when the project
        /// already has some.
        /// </summary>
        private void UserControlProjectCombinationEdit_Load(object sender, EventArgs e)
        {
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(c1ButtonFlag, "设置或取消标签");
            ToolTip toolTip_Prev = new ToolTip();
            toolTip_Prev.SetToolTip(c1ButtonPrevFlag, "向上查找下一个标签");
            ToolTip toolTip_Next = new ToolTip();
            toolTip_Next.SetToolTip(c1ButtonNextFlag, "向下查找下一个标签");
            ToolTip toolTip_Delete = new ToolTip();
            toolTip_Delete.SetToolTip(c1ButtonDeleteFlag, "删除所有标签");
            // The middle panel takes 70% of the parent height minus the top panel. Example: parent
            // 1000 and panelTop 100 give 700 - 100 = 600. Convert.ToInt32 rounds a fractional
            // product to the nearest integer.
            panelMiddle.Height = Convert.ToInt32(panelMiddle.Parent.Height * 0.7) - panelTop.Height;
            m_c1FlexGridCombination.CustomSource = m_project.CombinationQuantityTable;
            m_c1FlexGridCombination.ColumnList = InitialRightColumn();
            if (m_project.CombinationColumnFoumatList.Count != 0)
            {
                m_commonEdit.SetColumnInfo(m_c1FlexGridCombination.ColumnList, m_project.CombinationColumnFoumatList);
            }

            // The tree expander is drawn in the column found for "Name". When no such column is
            // found (negative index), it falls back to column 4.
            m_c1FlexGridCombination.ShowTreeColIndex = m_commonEdit.GetNameColumnIndex(m_c1FlexGridCombination.ColumnList, "Name");
            if (m_c1FlexGridCombination.ShowTreeColIndex < 0)
            {
                m_c1FlexGridCombination.ShowTreeColIndex = 4;
            }

            m_project.LoadCombinationQuantity(true);
            m_c1FlexGridCombination.InitialControl(false);
            // Selects the cell at row 2, column 5 right after the grid is built.
            m_c1FlexGridCombination.Select(2, 5);

            SetToolButtonEnable();
            C1FlexGridHelper.SetStyle(m_c1FlexGridCombination);
        }

        /// <summary>
        /// 清单菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CombKeyMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            if (m_c1FlexGridCombination.FocusedNode == null)
                return;
            QuantityBaseEntity quantity = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (quantity == null)
                return;
            CMenuItemAddParentAmount.Checked = quantity.HasParentAmount;
            CMenuItemDivideUnit.Checked = quantity.IsDivideUnit;
        }
        /// <summary>
        /// 资源库隐藏
        /// </summary>
        private void SetResourceLibAutoHide()
        {
            // Despite its field name this is a Label: an image plus text docked to the right
            // inside splitterDown, acting as a toggle. Its ToolTip is stored in the label's Tag,
            // and the ToolTip's own Tag holds the toggle state, "hide" or "display", which
            // PictureBoxHide_Click reads.
            m_pictureBoxHide = new System.Windows.Forms.Label();
            m_pictureBoxHide.Size = new System.Drawing.Size(140, 30);
            m_pictureBoxHide.Image = SystemPath.ImageList1212.Images["downhide.png"];
            m_pictureBoxHide.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_pictureBoxHide.Cursor = System.Windows.Forms.Cursors.Hand;
            m_pictureBoxHide.Dock = System.Windows.Forms.DockStyle.Right;
            m_pictureBoxHide.Text = ("  " + "隐藏资源库[F6]");
            m_pictureBoxHide.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            m_pictureBoxHide.ForeColor = System.Drawing.Color.Black;
            m_pictureBoxHide.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            (this.splitterDown).Controls.Add((System.Windows.Forms.Control)this.m_pictureBoxHide);
            m_pictureBoxHide.Click += PictureBoxHide_Click;
            System.Windows.Forms.ToolTip toolTip_resourceLibFormHide = new System.Windows.Forms.ToolTip();
            toolTip_resourceLibFormHide.SetToolTip(m_pictureBoxHide, "隐藏资源库");
            toolTip_resourceLibFormHide.Tag = "hide";
            m_pictureBoxHide.Tag = toolTip_resourceLibFormHide;
        }
        /// <summary>
        /// 资源库 弹出隐藏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PictureBoxHide_Click(object sender, EventArgs e)
        {
            // The local variable shadows the field and is taken from sender. The sibling panels
            // are then found by control Name among the splitter's parent's children.
            Label m_pictureBoxHide = sender as System.Windows.Forms.Label;
            System.Windows.Forms.Control panelQuantityInfo = null;
            System.Windows.Forms.Control panelWork = null;
            System.Windows.Forms.Control panelRes = null;
            System.Windows.Forms.Splitter splitter = m_pictureBoxHide.Parent as System.Windows.Forms.Splitter;
            System.Windows.Forms.Control containerControl = splitter.Parent;
            foreach (System.Windows.Forms.Control c in containerControl.Controls)
            {
                if (!c.Equals(splitter) && c.Name.Equals("panelBottom"))
                {
                    panelRes = c;
                }
                if (!c.Equals(splitter) && c.Name.Equals("panelMiddle"))
                {
                    panelWork = c;
                }
                if (!c.Equals(splitter) && c.Name.Equals("panelTop"))
                {
                    panelQuantityInfo = c;
                }
            }
            // Only panelRes is null-checked, so panelMiddle and panelTop must also be siblings of
            // the splitter, or the height arithmetic below throws.
            if (panelRes != null)
            {
                System.Windows.Forms.ToolTip toolTip_resourceLibFormHide = m_pictureBoxHide.Tag as System.Windows.Forms.ToolTip;

                // Hiding saves the resource panel height to m_hideHeight, docks the splitter to
                // the bottom and gives the freed space to the middle panel. Example: parent 800,
                // splitter 30, top 100 gives a middle height of 670.
                if (toolTip_resourceLibFormHide.Tag.ToString().Equals("hide"))
                {
                    toolTip_resourceLibFormHide.Tag = "display";
                    m_pictureBoxHide.Image = SystemPath.ImageList1212.Images["updisplay.png"];
                    toolTip_resourceLibFormHide.SetToolTip(m_pictureBoxHide, "显示资源库");
                    m_pictureBoxHide.Text = ("  " + "显示资源库[F6]");
                    m_hideHeight = panelRes.Height;
                    panelRes.Visible = false;
                    this.splitterDown.Dock = System.Windows.Forms.DockStyle.Bottom;
                    panelWork.Height = panelWork.Parent.Height - this.splitterDown.Height - panelQuantityInfo.Height;

                }
                else
                {
                    // Showing reverses this and subtracts the saved height. Example: the same
                    // 800/30/100 with m_hideHeight 200 gives 800 - 30 - 100 - 200 = 470.
                    toolTip_resourceLibFormHide.Tag = "hide";
                    m_pictureBoxHide.Image = SystemPath.ImageList1212.Images["downhide.png"];
                    toolTip_resourceLibFormHide.SetToolTip(m_pictureBoxHide, "隐藏资源库");
                    m_pictureBoxHide.Text = ("  " + "隐藏资源库[F6]");
                    this.splitterDown.Dock = System.Windows.Forms.DockStyle.Top;
                    panelRes.Visible = true;
                    panelWork.Height = panelWork.Parent.Height - this.splitterDown.Height - panelQuantityInfo.Height-m_hideHeight;
                }

            }
        }

        /// <summary>
        /// 上移按钮事件
        /// </summary>
        /// <param name="sender">按钮</param>
        /// <param name="e">事件</param>
        private void cbtMoveUp_Click(object sender, EventArgs e)
        {
            // Moving needs a focused row carrying data. Otherwise the user gets a message and
            // nothing moves.
            if (m_c1FlexGridCombination.FocusedNode == null || m_c1FlexGridCombination.FocusedNode.UserData == null)
            {
                PopMessage.PopupMessage("上移失败：焦点行不存在");
                return;
            }
            QuantityBaseEntity quantity = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            // && binds tighter than ||, so the flag is true for a BILL row, or for a SINGLEFEE row
            // whose parent is not a BILL. Parent is read only for SINGLEFEE rows. Example: a
            // SINGLEFEE under a BILL gives false.
            bool isClassicItemUp = (quantity.TypeID == QuantityType.BILL || quantity.TypeID == QuantityType.SINGLEFEE && !(quantity.Parent.TypeID == QuantityType.BILL));
            m_commonEdit.MoveUp(isClassicItemUp);
        }

        /// <summary>
        /// 下移按钮事件
        /// </summary>
        /// <param name="sender">按钮</param>
        /// <param name="e">事件</param>
        private void cbtMoveDown_Click(object sender, EventArgs e)
        {
            if (m_c1FlexGridCombination.FocusedNode == null || m_c1FlexGridCombination.FocusedNode.UserData == null)
            {
                PopMessage.PopupMessage("下移失败：焦点行不存在");
                return;
            }
            QuantityBaseEntity quantity = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            // The flag is computed exactly as for moving up and passed to MoveDown under the same
            // name.
            bool isClassicItemUp = (quantity.TypeID == QuantityType.BILL || quantity.TypeID == QuantityType.SINGLEFEE && !(quantity.Parent.TypeID == QuantityType.BILL));
            m_commonEdit.MoveDown(isClassicItemUp);
        }

        /// <summary>
        /// 清单删除按钮事件
        /// </summary>
        /// <param name="sender">按钮</param>
        /// <param name="e">事件</param>
        void cbtDelete_Click(object sender, EventArgs e)
        {
            // After deleting, focus has moved to another row, so the enter-cell logic is re-run
            // with null arguments and the info panel is refreshed for the newly focused quantity.
            m_commonEdit.DeleteQuantity();
            if (m_c1FlexGridCombination.FocusedNode == null)
                return;
            QuantityBaseEntity quantity = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (quantity == null)
                return;
            m_c1FlexGridCombination_EnterCell(null, null);
            ShowQuantityInfo(quantity, null, false);
        }

        /// <summary>
        /// 归集结果另存按钮事件
        /// </summary>
        /// <param name="sender">按钮</param>
        /// <param name="e">事件</param>
        private void cbtCombinationSaveAs_Click(object sender, EventArgs e)
        {
            // The save-as is passed to m_commonEdit with false as its only argument.
            m_commonEdit.CombinationSava(false);
        }

        /// <summary>
        /// 定位按钮事件
        /// </summary>
        /// <param name="sender">按钮</param>
        /// <param name="e">事件</param>
        private void cbtLocation_Click(object sender, EventArgs e)
        {
            if (m_c1FlexGridCombination.FocusedNode == null || m_c1FlexGridCombination.FocusedNode.UserData == null)
            {
                PopMessage.PopupMessage("定位失败：焦点行不存在");
                return;
            }

            var quantity = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            // Catalog and combination rows cannot be located. Every other row type is passed to
            // the subscriber along with a source label string.
            if (quantity.TypeID == QuantityType.CATALOG || quantity.TypeID == QuantityType.COMBINATION)
            {
                PopMessage.PopupMessage("不能定位该工程量!");
                return;
            }

            // With no subscriber attached, locating does nothing after the checks pass.
            if (m_findQuantityRecordEvent != null)
            {
                m_findQuantityRecordEvent(quantity, "工程量编辑界面", null);
            }
        }
        private void c1ButtonRedo_Click(object sender, EventArgs e)
        {
            // Redoes one step per click. The matching Undo handler below undoes one step.
            m_commandManager.Redo(1);
        }

        private void c1ButtonUndo_Click(object sender, EventArgs e)
        {
            m_commandManager.Undo(1);
        }

        /// <summary>
        /// 土石方调配
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbtEarthWork_Click(object sender, EventArgs e)
        {
            // Earth-work balancing is passed wholly to m_commonEdit.
            m_commonEdit.EarthWorkQuantity();
        }

        /// <summary>
        /// 下拉菜单项单击事件
        /// </summary>
        private void dropDownButtonExpand_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The clicked level item is passed through unchanged so m_commonEdit can read which
            // item was chosen.
            m_commonEdit.ShowLevelDropDownClick(sender,e);
        }
        #endregion 控件事件
    }
}
