/*
 * Wires and handles the events of a control that edits a project's combination quantity entries in
 * a C1FlexGrid tree, with a resource-selection panel and a quantity-info panel below it. Most
 * handlers forward to m_commonEdit. The control itself recalculates after a command runs or is
 * undone, sets things up when the UI command activates it, runs a one-time load setup, and shows
 * or hides the resource panel. It also moves a row under another catalog as one batch command.
 * Several fields carry state between handlers: m_isSelect gates the resource events, m_rowIndex
 * and m_oldValue are captured in the Before* grid events and read by their After counterparts, and
 * m_isInit keeps the load setup from running twice.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Base.BaseSetting;
using Business.CalculateQuantity;
using Model.ProjectModel;
using Model.ResourceModel;
using Model.CommonModel;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using UI.ResourceManager;
using Business.Command;
using Base.BaseInterface;
using System.Drawing;
using Tool.MetalConvertTool;
using Tool.EarthSetTool;
using Base.BaseData;
using UI.Project.CommonForm;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 组合单价编辑窗口
    /// </summary>
    public partial class UserControlProjectCombinationEdit4Ration : BaseUserControl, IKeyDownResourcePanel
    {
        #region 移除事件
        /// <summary>
        /// 移除所有事件
        /// </summary>
        private void RemoveAllEvent()
        {
            // Any exception raised while detaching is caught and discarded, so this method never
            // throws; the detaches after the failing line are then not run.
            try
            {
                // Removing a newly created delegate works because delegate removal matches on
                // target and method, not on the delegate instance.
                m_CommandObserver.OnExecuteComplete -= new OnExecuteCompleteEventHandler(m_CommandObserver_OnExecuteComplete);
                m_CommandObserver.OnUndoComplete -= new OnUndoCompleteEventHandler(m_CommandObserver_OnUndoComplete);
                m_currentUICommand.OnActiveEvent -= new UIEventCommand.OnActivateEventHandler(m_UICommand_OnActiveEvent);
                m_currentUICommand.OnLeaveControlEvent -= new UIEventCommand.OnLeaveEventHandle(m_currentUICommand_OnLeaveControlEvent);

                // Grid events: each one detached here has a handler defined further down in this
                // file.
                m_c1FlexGridCombination.UpdateDataEvent -= new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridCombination_UpdateDataEvent);
                m_c1FlexGridCombination.AfterEdit -= new RowColEventHandler(m_c1FlexGridCombination_AfterEdit);
                m_c1FlexGridCombination.BeforeDoubleClick -= new BeforeMouseDownEventHandler(m_c1FlexGridCombination_BeforeDoubleClick);
                m_c1FlexGridCombination.BeforeEdit -= new RowColEventHandler(m_c1FlexGridCombination_BeforeEdit);
                m_c1FlexGridCombination.EnterCell -= new EventHandler(m_c1FlexGridCombination_EnterCell);
                m_c1FlexGridCombination.RowColChange -= new EventHandler(m_c1FlexGridCombination_RowColChange);
                m_c1FlexGridCombination.BeforeRowColChange -= new RangeEventHandler(m_c1FlexGridCombination_BeforeRowColChange);
                m_c1FlexGridCombination.SelChange -= new EventHandler(m_c1FlexGridCombination_SelChange);
                m_c1FlexGridCombination.AfterCollapse -= new RowColEventHandler(m_c1FlexGridCombination_AfterCollapse);
                m_c1FlexGridCombination.KeyUpEdit -= new KeyEditEventHandler(m_c1FlexGridCombination_KeyUpEdit);
                m_c1FlexGridCombination.KeyDownEdit -= new KeyEditEventHandler(m_c1FlexGridCombination_KeyDownEdit);
                m_c1FlexGridCombination.LeaveCell -= new EventHandler(m_c1FlexGridCombination_LeaveCell);
                m_c1FlexGridCombination.GridChanged -= new GridChangedEventHandler(m_c1FlexGridCombination_GridChanged);
                m_c1FlexGridCombination.CellButtonClick -= new RowColEventHandler(m_c1FlexGridCombination_CellButtonClick);

                // Context menu, resource panel, quantity-info panel and hide-label events.
                // m_pictureBoxHide is only created by SetResourceLibAutoHide.
                contextMenuStrip.Opening -= new System.ComponentModel.CancelEventHandler(CombKeyMenuStrip_Opening);
                m_ucResourceSelect.AddResourceDataEvent -= new AddResourceDataHandle(ucResourceSelect_AddResourceDataEvent);
                m_ucResourceSelect.AddLSMEvent -= new AddLSMHandle(ucResourceSelect_AddLSMEvent);
                m_ucResourceSelect.ReplaceLSMEvent -= new ReplaceLSMHandle(ucResourceSelect_ReplaceLSMEvent);
                m_ucResourceSelect.RemoveLSMEvent -= new RemoveLSMHandle(ucResourceSelect_RemoveLSMEvent);
                m_ucQuantityInfo.LSMValueChangeEvent -= new UserControlQuantityInfo.LSMValueChangeHandle(ucQuantityInfo_LSMValueChangeEvent);
                m_pictureBoxHide.Click -= new EventHandler(PictureBoxHide_Click);

                MenuItemAddCombKey.Click -= new EventHandler(MenuItemAddCombKey_Click);
                MenuItemAddRation.Click -= new EventHandler(MenuItemAddRation_Click);
                MenuItemAddMaterial.Click -= new EventHandler(MenuItemAddMaterial_Click);
                MenuItemAddEquipment.Click -= new EventHandler(MenuItemAddEquipment_Click);
                MenuItemAddIndependent.Click -= new EventHandler(MenuItemAddIndependent_Click);
                CMenuItemAddParentAmount.Click -= new EventHandler(CMenuItemAddParentAmount_Click);
                CMenuItemDivideUnit.Click -= new EventHandler(CMenuItemDivideUnit_Click);
                CMenuItemCut.Click -= new EventHandler(CMenuItemCut_Click);
                CMenuItemCopy.Click -= new EventHandler(CMenuItemCopy_Click);
                CMenuItemPaste.Click -= new EventHandler(CMenuItemPaste_Click);
                CMenuItemDel.Click -= new EventHandler(CMenuItemDel_Click);
                CMenuItemRestore.Click -= new EventHandler(CMenuItemRestore_Click);
                CMenuItemMoveUp.Click -= new EventHandler(CMenuItemMoveUp_Click);
                CMenuItemMoveDown.Click -= new EventHandler(CMenuItemMoveDown_Click);

                c1ButtonUndo.Click -= new EventHandler(c1ButtonUndo_Click);
                c1ButtonRedo.Click -= new EventHandler(c1ButtonRedo_Click);
                c1ButtonFlag.Click -= new EventHandler(c1ButtonFlag_Click);
                c1ButtonPrevFlag.Click -= new EventHandler(c1ButtonPrevFlag_Click);
                c1ButtonNextFlag.Click -= new EventHandler(c1ButtonNextFlag_Click);
                c1ButtonDeleteFlag.Click -= new EventHandler(c1ButtonDeleteFlag_Click);

                cbtMoveUp.Click -= new EventHandler(cbtMoveUp_Click);
                cbtMoveDown.Click -= new EventHandler(cbtMoveDown_Click);
                cbtDelete.Click -= new EventHandler(cbtDelete_Click);
                cbtCombinationSaveAs.Click -= new EventHandler(cbtCombinationSaveAs_Click);
                cbtLocation.Click -= new EventHandler(cbtLocation_Click);
                cbtEarthWork.Click -= new EventHandler(cbtEarthWork_Click);
                dropDownButtonExpand.DropDownItemClicked -= new ToolStripItemClickedEventHandler(dropDownButtonExpand_DropDownItemClicked);

                // The Load handler is detached as well, so no handler in this file stays attached
                // to the control after this method completes without an exception.
                this.Load -= new EventHandler(UserControlProjectCombinationEdit_Load);

            }
            catch (Exception )
            {
            }
        }
        #endregion

        #region 事件处理

        #region 命令管理者事件
        /// <summary>
        /// 执行完命令后，更新工程量
        /// </summary>
        /// <param name="command"></param>
        void m_CommandObserver_OnExecuteComplete(ICommand command)
        {
            // Order matters here: project totals are gathered first, then combination quantities
            // are reloaded and recalculated. Only after that is the shared editor notified, and
            // the grid is redrawn last from the updated table.
            QuantityEditCommon.StatProjectQuantity(m_project);
         
            m_project.LoadCombinationQuantity(true);
            m_project.CombinationQuantityTable.Calculate(m_project);

            m_commonEdit.OnExecuteComplete(command);
            // Populate(false) refills the grid from CombinationQuantityTable, which was just
            // recalculated. SetToolButtonEnable then refreshes the buttons against the new rows.
            m_c1FlexGridCombination.Populate(false);
            SetToolButtonEnable();
        }

        /// <summary>
        /// 执行完撤消命令后，更新工程量
        /// </summary>
        /// <param name="command"></param>
        void m_CommandObserver_OnUndoComplete(ICommand command)
        {
            // In the undo path the shared editor is notified before the project is recalculated,
            // which is the reverse of the execute path above.
            m_commonEdit.OnUndoComplete(command);

            QuantityEditCommon.StatProjectQuantity(m_project);
            m_project.LoadCombinationQuantity(true);
            m_project.CombinationQuantityTable.Calculate(m_project);

   
            m_c1FlexGridCombination.Populate(false);
            SetToolButtonEnable();
        }
        #endregion

        #region UICommand事件

        void m_UICommand_OnActiveEvent()
        {
            // On activation the shared resource panel is put into this control's bottom panel. A
            // WinForms control has one parent, so adding it here removes it from any previous
            // parent. The value 1763 is passed to Init unchanged.
            SetFormLock(m_project);
            m_ucResourceSelect.Dock = DockStyle.Fill;
            panelBottom.Controls.Add(m_ucResourceSelect);
            m_ucResourceSelect.InitParam(m_commonEdit.GetParams());
            m_ucResourceSelect.Init(1763);

            // The quantities are reloaded and recalculated on each activation, not just on load,
            // so the grid shows current data whenever this view comes back.
            m_project.LoadCombinationQuantity(true);
            m_project.CombinationQuantityTable.Calculate(m_project);
            m_c1FlexGridCombination.Populate(false);

            // Merges the grid's columns into the project's saved column-format list. An empty list
            // receives every grid column. Otherwise only columns whose Name is missing are
            // appended. Example: saved {Name, Amount} and grid {Name, Amount, Unit} gives {Name,
            // Amount, Unit}; existing entries are kept as they are.
            if (m_project.CombinationColumnFoumatList.Count == 0)
            {
                foreach (DefineColumn item in m_c1FlexGridCombination.ColumnList)
                {
                    m_project.CombinationColumnFoumatList.Add(item);
                }
            }
            else
            {
                foreach (DefineColumn item in m_c1FlexGridCombination.ColumnList)
                {
                    if (null == m_project.CombinationColumnFoumatList.Find(c => c.Name == item.Name))
                    {
                        m_project.CombinationColumnFoumatList.Add(item);
                    }
                }
            }

            // The merged list is applied for the current display view type. Columns are rebuilt
            // only when this reports success, and the grid's current frozen-column count is kept.
            bool blnSuccess = m_commonEdit.showColomn4ViewMode(m_project.CombinationColumnFoumatList, SystemPathConfig.DisplayViewType);
            if (blnSuccess)
            {
                RefreshColumnList(m_c1FlexGridCombination.Cols.Frozen);
            }

            // m_isSelect turns true only after all setup is done, so resource and quantity-info
            // events reaching the handlers below are ignored until then.
            m_isSelect = true;
        }

        void m_currentUICommand_OnLeaveControlEvent()
        {
            // Leaving the control turns m_isSelect off, so the resource panel, which is shared
            // with other views, no longer drives edits here.
            m_isSelect = false;
        }
        #endregion

        void UserControlProjectCombinationEdit_Load(object sender, EventArgs e)
        {
            // m_isInit is set only at the end of this method, so if a step throws, the next Load
            // runs the whole setup again.
            if (m_isInit) return;
            //设置悬浮提示
            ToolTip toolTip1B1 = new ToolTip();
            toolTip1B1.SetToolTip(c1ButtonFlag, "设置或取消标签");
            ToolTip toolTip2B1 = new ToolTip();
            toolTip2B1.SetToolTip(c1ButtonPrevFlag, "向上查找下一个标签");
            ToolTip toolTip3B1 = new ToolTip();
            toolTip3B1.SetToolTip(c1ButtonNextFlag, "向下查找下一个标签");
            ToolTip toolTip4B1 = new ToolTip();
            toolTip4B1.SetToolTip(c1ButtonDeleteFlag, "删除所有标签");

            // The middle panel gets 70% of the parent height minus the top panel. Example: parent
            // 600 and top panel 40 give 420 − 40 = 380.
            panelMiddle.Height = Convert.ToInt32(panelMiddle.Parent.Height * 0.7) - panelTop.Height;

            // Setup order: data source, column definitions, saved formats (if any), tree column,
            // then InitialControl builds the grid from them.
            m_c1FlexGridCombination.CustomSource = m_project.CombinationQuantityTable;

            m_c1FlexGridCombination.ColumnList = InitialRightColumn();

            // On first use the saved list is empty and the default columns stay as built. The
            // activation handler then fills the list from these columns.
            if (m_project.CombinationColumnFoumatList.Count != 0)
            {
                m_commonEdit.SetColumnInfo(m_c1FlexGridCombination.ColumnList, m_project.CombinationColumnFoumatList);
            }
            // The tree (expand/collapse) column is the one named "Name" in the column list.
            m_c1FlexGridCombination.ShowTreeColIndex = m_commonEdit.GetNameColumnIndex(m_c1FlexGridCombination.ColumnList, "Name");
            m_c1FlexGridCombination.InitialControl(false); //初始化表格
            // Puts the initial selection at row 2, column 5 once the grid is built.
            m_c1FlexGridCombination.Select(2, 5);
            

            C1FlexGridHelper.SetStyle(m_c1FlexGridCombination);

            //解决连接设置列顺序
            C1FlexGridHelper.UnlockColPosition(m_c1FlexGridCombination);
            

            SetToolButtonEnable();
            m_isInit = true;
        }

        void CombKeyMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With no focused node or no entity behind it, the check marks keep their previous
            // state; the menu still opens because e.Cancel is never set.
            if (m_c1FlexGridCombination.FocusedNode == null) return;
            QuantityBaseEntity curEntity = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (null==curEntity)return;
            CMenuItemAddParentAmount.Checked = curEntity.HasParentAmount;
            CMenuItemDivideUnit.Checked = curEntity.IsDivideUnit;  
        }


        //资源库隐藏按钮事件

        void SetResourceLibAutoHide()
        {
            // Builds the hide/show label on the right of splitterDown. The label's Tag holds its
            // ToolTip, and the ToolTip's own Tag holds the state string that PictureBoxHide_Click
            // toggles.
            m_pictureBoxHide = new Label();
            m_pictureBoxHide.Size = new Size(140, 30);
            m_pictureBoxHide.Image = SystemPath.ImageList1212.Images["downhide.png"];
            m_pictureBoxHide.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_pictureBoxHide.Cursor = Cursors.Hand;
            m_pictureBoxHide.Dock = DockStyle.Right;
            m_pictureBoxHide.Text = "  隐藏资源库[F6]";
            m_pictureBoxHide.Font = new Font("宋体", 9, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            m_pictureBoxHide.ForeColor = Color.Black;
            m_pictureBoxHide.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            splitterDown.Controls.Add(m_pictureBoxHide);
            m_pictureBoxHide.Click += new EventHandler(PictureBoxHide_Click);

            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(m_pictureBoxHide, "隐藏资源库");
            // "hide" means the resource panel is visible and the next click will hide it.
            toolTip.Tag = "hide";
            m_pictureBoxHide.Tag = toolTip;
        }

        void PictureBoxHide_Click(object sender, EventArgs e)
        {
            // The panels are found by Name among the splitter's sibling controls. The locals
            // panelTop and panelBottom hide the members of the same names in this method, so the
            // last height formula uses this.panelTop to reach the member.
            Label labelHide = sender as Label;
            Control panelTop = null; Control panelBottom = null;
            Splitter splitter = labelHide.Parent as Splitter;
            Control parentControl = splitter.Parent;
            foreach (Control control in parentControl.Controls)
            {
                if (!control.Equals(splitter))
                {
                    if (control.Name.Equals("panelBottom"))
                    {
                        panelBottom = control;
                    }
                    if (control.Name.Equals("panelTop"))
                    {
                        panelTop = control;
                    }
                }

            }
            // If no sibling named "panelBottom" is found, the click does nothing.
            if(panelBottom!=null)
            {
                ToolTip toolTip = labelHide.Tag as ToolTip;
                if (toolTip.Tag.ToString().Equals("hide"))
                {
                    toolTip.Tag = "display";
                    labelHide.Image = SystemPath.ImageList1212.Images["updisplay.png"];
                    toolTip.SetToolTip(labelHide, "显示资源库");
                    labelHide.Text = "  显示资源库[F6]";
                    // The bottom panel's height is saved before hiding so that showing it again
                    // can give the space back.
                    m_hideHeight = panelBottom.Height;
                    panelBottom.Visible = false;
                    splitterDown.Dock = DockStyle.Bottom;
                    // Hidden state: the splitter docks to the bottom and the middle panel takes
                    // the parent height minus the splitter. Example: 600 − 30 = 570.
                    panelMiddle.Height = panelTop.Parent.Height - splitterDown.Height;
                }
                else
                {
                    toolTip.Tag = "hide";
                    labelHide.Image = SystemPath.ImageList1212.Images["downhide.png"];
                    toolTip.SetToolTip(labelHide, "隐藏资源库");
                    labelHide.Text = "  隐藏资源库[F6]";
                    splitterDown.Dock = DockStyle.Top;
                    panelBottom.Visible = true;
                    // Shown state: the saved bottom height and the top panel are subtracted again.
                    // Example: parent 600, splitter 30, saved 200, top 40 gives 600 − 30 − 200 −
                    // 40 = 330.
                    panelMiddle.Height = panelTop.Parent.Height - splitterDown.Height - m_hideHeight - this.panelTop.Height;
                }
            }
        }
        #endregion

        #region 按钮事件
        private void cbtMoveUp_Click(object sender, EventArgs e)
        {
            // Moving needs a focused row with an entity. Otherwise a message is shown and
            // m_commonEdit is not called.
            if (null == m_c1FlexGridCombination.FocusedNode || null == m_c1FlexGridCombination.FocusedNode.UserData)
            {
                PopMessage.PopupMessage("上移失败：焦点行不存在");
                return;
            }
            m_commonEdit.MoveUp();
        }

        private void cbtMoveDown_Click(object sender, EventArgs e)
        {
            if (null == m_c1FlexGridCombination.FocusedNode || null == m_c1FlexGridCombination.FocusedNode.UserData)
            {
                PopMessage.PopupMessage("下移失败：焦点行不存在");
                return;
            }
            m_commonEdit.MoveDown();
        }

        private void cbtDelete_Click(object sender, EventArgs e)
        {
            m_commonEdit.DeleteQuantity();
        }

        private void cbtCombinationSaveAs_Click(object sender, EventArgs e)
        {
            m_commonEdit.CombinationSava(true);
        }

        private void cbtLocation_Click(object sender, EventArgs e)
        {
            if (null == m_c1FlexGridCombination.FocusedNode || null == m_c1FlexGridCombination.FocusedNode.UserData)
            {
                PopMessage.PopupMessage("定位失败：焦点行不存在");
                return;
            }
            QuantityBaseEntity curQty = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;

            // Catalog and combination rows are refused. Other rows are passed to
            // m_findQuantityRecordEvent with a source label and null; with no subscriber nothing
            // happens.
            if (curQty.TypeID == DefineEnum.QuantityType.CATALOG || curQty.TypeID == DefineEnum.QuantityType.COMBINATION)
            {
                PopMessage.PopupMessage("不能定位该工程量!");
                return;
            }
            if (m_findQuantityRecordEvent != null)
            {
                m_findQuantityRecordEvent(curQty, "工程量编辑界面", null);
            }
        }

        private void c1ButtonRedo_Click(object sender, EventArgs e)
        {
            // Redo and Undo are left to m_commandManager. This file does not call the observer
            // handlers directly.
            m_commandManager.Redo();
        }

        private void c1ButtonUndo_Click(object sender, EventArgs e)
        {
            m_commandManager.Undo();
        }
        private void cbtEarthWork_Click(object sender, EventArgs e)
        {
            m_commonEdit.EarthWorkQuantity();
        }

        private void dropDownButtonExpand_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            m_commonEdit.ShowLevelDropDownClick(sender, e);
        }
        #endregion

        #region 资源选择事件及工程量信息判断事件

        void ucQuantityInfo_LSMValueChangeEvent(string flag, object value, object appendRate = null,object rationLSM=null)
        {
            // Each resource/quantity-info handler returns at once unless m_isSelect is true,
            // meaning the control was activated and has not been left since.
            if (!m_isSelect) return;
            m_commonEdit.LSMValueChange(flag, value, appendRate,rationLSM);
        }

        void ucResourceSelect_AddLSMEvent(object lsmData)
        {
            if (!m_isSelect) return;
            m_commonEdit.ucResourceSelect_AddLSMEvent(lsmData);
        }

        void ucResourceSelect_ReplaceLSMEvent(object lsmData)
        {
            if (!m_isSelect) return;
            m_commonEdit.ucResourceSelect_ReplaceLSMEvent(lsmData);
        }

        void ucResourceSelect_RemoveLSMEvent()
        {
            if (!m_isSelect) return;
            m_commonEdit.ucResourceSelect_RemoveLSMEvent();
        }
        #endregion

        #region 表格事件
        /// <summary>
        /// Returns m_commonEdit's result to the grid unchanged. The same false flag is passed to
        /// the shared editor here and in AfterEdit.
        /// </summary>
        bool m_c1FlexGridCombination_UpdateDataEvent(QuantityBaseEntity curQty, Row newRow)
        {
            return m_commonEdit.C1FlexGrid_UpdateValue(curQty, newRow, false);
        }

        void m_c1FlexGridCombination_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                // m_oldValue was captured in BeforeEdit, so the shared editor gets the value from
                // before the edit. Exceptions are logged and not rethrown.
                m_commonEdit.C1FlexGrid_AfterEdit(e, m_oldValue, false);
                
            }
            catch (Exception ex)
            {

                Base.BaseSetting.PopMessage.WriteLog(ex);

            }
        }

        void m_c1FlexGridCombination_BeforeDoubleClick(object sender, EventArgs e)
        {
            m_commonEdit.C1FlexGridQuantity_BeforeDoubleClick();
        }

        void m_c1FlexGridCombination_BeforeEdit(object sender, RowColEventArgs e)
        {
            // The old value is captured first, before the focus and Editable checks, so m_oldValue
            // is refreshed on each BeforeEdit, including edits that are then cancelled.
            m_oldValue = m_c1FlexGridCombination.GetData(e.Row, e.Col);
            if (m_c1FlexGridCombination.FocusedNode==null)
            {
                return;
            }
            QuantityBaseEntity curQty = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            // Only entities with Editable == false cancel the edit. A row with no entity, or no
            // focused node, can be edited.
            if (null != curQty && curQty.Editable == false)
            {
                e.Cancel = true;
            }
        }

        void m_c1FlexGridCombination_EnterCell(object sender, EventArgs e)
        {
            m_commonEdit.C1FlexGrid_EnterCell();
           
        }

        void m_c1FlexGridCombination_RowColChange(object sender, EventArgs e)
        {
            // Skips work when only the column changed or there is no row. Example: m_rowIndex 3
            // and Row still 3 after moving across columns means no refresh.
            if (m_rowIndex == m_c1FlexGridCombination.Row || m_c1FlexGridCombination.Row < 0)
            {
                return;
            }
            QuantityBaseEntity curQty = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (null == curQty )
            {
                return;
            }

            // The info panel and the tool buttons are refreshed only when the row really changed
            // and it holds a quantity entity.
            ShowQuantityInfo(curQty);
            SetToolButtonEnable();
        }
        void m_c1FlexGridCombination_BeforeRowColChange(object sender, EventArgs e)
        {
            // Records the row before the change so that RowColChange can tell whether the row
            // moved.
            m_rowIndex = m_c1FlexGridCombination.Row;
        }

        void m_c1FlexGridCombination_SelChange(object sender, EventArgs e)
        {

            // A selection change only refreshes the tool buttons, not the info panel, and only
            // when a row with an entity is focused.
            if (m_c1FlexGridCombination.Row < 0)
            {
                return;
            }

            QuantityBaseEntity curQty = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (null == curQty)
            {
                return;
            }
            SetToolButtonEnable();
        }

       
        void m_c1FlexGridCombination_AfterCollapse(object sender, RowColEventArgs e)
        {
            // The grid itself is passed in because the shared editor's collapse handler takes the
            // grid as an argument.
            m_commonEdit.C1FlexGrid_AfterCollapse(m_c1FlexGridCombination, e);
        }

        private void m_c1FlexGridCombination_KeyUpEdit(object sender, KeyEditEventArgs e)
        {
            try
            {
                // Passes the editor's current text and the grid's parent control along with the
                // key event. Failures are logged, not rethrown.
                m_commonEdit.C1FlexGrid_KeyUpEdit(sender, e, m_c1FlexGridCombination.Editor.Text, m_c1FlexGridCombination.Parent);
            }
            catch (Exception ex)
            {

                Base.BaseSetting.PopMessage.WriteLog(ex);

            }
        }

        private void m_c1FlexGridCombination_KeyDownEdit(object sender, KeyEditEventArgs e)
        {
            try
            {
              // Key-down, leave-cell and grid-changed events are forwarded the same way;
              // exceptions from the shared editor are logged and swallowed.
              m_commonEdit.C1FlexGrid_KeyDownEdit(sender, e);
            }
            catch (Exception ex)
            {

                Base.BaseSetting.PopMessage.WriteLog(ex);

            }
        }

        private void m_c1FlexGridCombination_LeaveCell(object sender, EventArgs e)
        {
            try
            {
               m_commonEdit.C1FlexGrid_LeaveCell(sender, e);
            }
            catch (Exception ex)
            {
                Base.BaseSetting.PopMessage.WriteLog(ex);

            }
        }

        private void m_c1FlexGridCombination_GridChanged(object sender, GridChangedEventArgs e)
        {
            try
            {
               m_commonEdit.C1FlexGrid_GridChanged(sender, e);
            }
            catch (Exception ex)
            {
                Base.BaseSetting.PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// 表格项目划分选择框项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_c1FlexGridCombination_CellButtonClick(object sender, RowColEventArgs e)
        {
            QuantityBaseEntity curQty = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            // Only a cell button in the column captioned "项目划分" opens the catalog picker. Cell
            // buttons in other columns do nothing here.
            if (m_c1FlexGridCombination.Cols[m_c1FlexGridCombination.Col].Caption == "项目划分")
            {
                FormCatalogSelect fcs = new FormCatalogSelect(curQty.CatalogName, m_project);
                if (fcs.ShowDialog() == DialogResult.OK)
                {
                    // The chosen catalog name is looked up in m_catalogNameDic to find the entity
                    // that becomes the new parent.
                    QuantityBaseEntity newParentEntity = m_catalogNameDic[fcs.CatalogName];

                    // CatalogName is assigned straight on the entity, while the change of parent
                    // below goes through a command.
                    curQty.CatalogName = newParentEntity.CatalogName;

                    List<ICommand> commandList = new List<ICommand>();
                    QuantityTreeOperation<QuantityBaseEntity> operation = new QuantityTreeOperation<QuantityBaseEntity>();
                    // The row's current index under its old parent is passed in, so the remove
                    // command has the position of the row it takes out.
                    RemoveChildCommand<QuantityBaseEntity> removeChild = new RemoveChildCommand<QuantityBaseEntity>(operation, curQty.Parent, curQty, curQty.Parent.Children.IndexOf(curQty));
                    AddChildCommand<QuantityBaseEntity> addChild = new AddChildCommand<QuantityBaseEntity>(operation, newParentEntity, curQty);
                    commandList.Add(removeChild);
                    commandList.Add(addChild);
                    // Remove comes before add, and the two are wrapped in one
                    // BatchOperationCommand. m_commandManager therefore receives the move as a
                    // single command.
                    BatchOperationCommand batchCommand = new BatchOperationCommand(commandList);
                    m_commandManager.AddCommand(batchCommand);
                }
            }
        }

        #endregion

    }
}
