/*
 * Event handlers for a user control that edits a project's quantity table in two grids, a catalog
 * tree and a quantity tree, both bound to the project's BuildQuantityTable entity. Grid edits,
 * menu clicks and toolbar clicks are passed to the shared helper m_commonEdit or wrapped as
 * commands and handed to m_commandManager. When a command executes or is undone, the observer
 * handlers repopulate both grids, rebuild the project's catalog name dictionary and refresh button
 * state. The Load handler builds the grids once, guarded by m_isInit. The activation handler
 * embeds the resource selection panel and merges the grid's columns into the project's saved
 * column formats.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.BaseSetting;
using Base.CustomControls;
using Business.Command;
using C1.Win.C1FlexGrid;
using Base.BaseInterface;
using Model.ProjectModel;
using Model.ResourceModel;
using UI.ResourceManager;
using Business.CalculateQuantity;

namespace UI.Project.QuantityEdit
{
    public partial class UserControlProjectAmountEdit4Ration : BaseUserControl,IKeyDownResourcePanel
    {
        /// <summary>
        /// Detaches the command observer, UI command, grid, context menu, resource panel, menu
        /// item, toolbar, tab and flag button handlers that this control uses. Removing a delegate
        /// that is not subscribed does nothing in .NET, so a repeated call is harmless. An
        /// exception thrown by any removal skips the removals after it and is swallowed without
        /// logging.
        /// </summary>
        private void RemoveAllEvent()
        {
            try
            {
                // Once these two are removed, executed or undone commands no longer repopulate the
                // grids or rebuild the catalog name dictionary.
                m_commandObserver.OnExecuteComplete -= new OnExecuteCompleteEventHandler(m_CommandObserver_OnExecuteComplete);
                m_commandObserver.OnUndoComplete -= new OnUndoCompleteEventHandler(m_CommandObserver_OnUndoComplete);
                m_currentUICommand.OnActiveEvent -= new Base.BaseSetting.UIEventCommand.OnActivateEventHandler(this.m_UICommand_OnActiveEvent);
                m_currentUICommand.OnLeaveControlEvent -= new Base.BaseSetting.UIEventCommand.OnLeaveEventHandle(m_currentUICommand_OnLeaveControlEvent);

                // Handlers of the right-hand quantity grid, which is the editable tree of
                // quantities.
                this.m_c1FlexGridQuantity.AfterEdit -= new RowColEventHandler(this.m_c1FlexGridQuantity_AfterEdit);
                this.m_c1FlexGridQuantity.UpdateDataEvent -= new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(this.m_c1FlexGridQuantity_UpdateDataEvent);
                this.m_c1FlexGridQuantity.EnterCell -= new EventHandler(this.m_c1FlexGridQuantity_EnterCell);
                this.m_c1FlexGridQuantity.BeforeDoubleClick -= new BeforeMouseDownEventHandler(this.m_c1FlexGridQuantity_BeforeDoubleClick);
                this.m_c1FlexGridQuantity.BeforeEdit -= new RowColEventHandler(this.m_c1FlexGridQuantity_BeforeEdit);
                this.m_c1FlexGridQuantity.BeforeRowColChange -= new RangeEventHandler(this.m_c1FlexGridQuantity_BeforeRowColChange);

                this.m_c1FlexGridQuantity.RowColChange -= new EventHandler(this.m_c1FlexGridQuantity_RowColChange);
                this.m_c1FlexGridQuantity.SelChange -= new EventHandler(this.m_c1FlexGridQuantity_SelChange);
                this.m_c1FlexGridQuantity.AfterCollapse -= new RowColEventHandler(this.m_c1FlexGridQuantity_AfterCollapse);
                this.m_c1FlexGridQuantity.KeyUpEdit -= new KeyEditEventHandler(this.m_c1FlexGridQuantity_KeyUpEdit);
                this.m_c1FlexGridQuantity.KeyDownEdit -= new KeyEditEventHandler(this.m_c1FlexGridQuantity_KeyDownEdit);
                this.m_c1FlexGridQuantity.LeaveCell -= new EventHandler(this.m_c1FlexGridQuantity_LeaveCell);
                this.m_c1FlexGridQuantity.GridChanged -= new GridChangedEventHandler(this.m_c1FlexGridQuantity_GridChanged);

                // Handlers of the catalog grid, which shows the same source entity as the quantity
                // grid.
                this.m_c1FlexGridCatalog.UpdateDataEvent -= new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(this.m_c1FlexGridCatalog_UpdateDataEvent);
                this.m_c1FlexGridCatalog.MouseClick -= new MouseEventHandler(this.m_c1FlexGridCatalog_MouseClick);
                this.m_c1FlexGridCatalog.AfterCollapse -= new RowColEventHandler(this.m_c1FlexGridCatalog_AfterCollapse);
                this.m_c1FlexGridCatalog.AfterEdit -= new RowColEventHandler(this.m_c1FlexGridCatalog_AfterEdit);
                this.m_c1FlexGridCatalog.EnterCell -= new EventHandler(this.m_c1FlexGridCatalog_EnterCell);
                this.m_c1FlexGridCatalog.BeforeEdit -= new RowColEventHandler(this.m_c1FlexGridCatalog_BeforeEdit);
                this.m_c1FlexGridCatalog.SelChange -= new EventHandler(m_c1FlexGridQuantity_SelChange);

                // The context menu's Opening handler sets check marks, and the resource panel's
                // handlers add, replace or remove resources in the quantity table.
                this.contextMenuStrip.Opening -= new System.ComponentModel.CancelEventHandler(this.CombKeyMenuStrip_Opening);
                m_ucResourceSelect.AddResourceDataEvent -= new AddResourceDataHandle(this.ucResourceSelect_AddResourceDataEvent);
                m_ucResourceSelect.AddLSMEvent -= new AddLSMHandle(this.ucResourceSelect_AddLSMEvent);
                m_ucResourceSelect.ReplaceLSMEvent -= new ReplaceLSMHandle(this.ucResourceSelect_ReplaceLSMEvent);
                m_ucResourceSelect.RemoveLSMEvent -= new RemoveLSMHandle(this.ucResourceSelect_RemoveLSMEvent);
                m_ucQuantityInfo.LSMValueChangeEvent -= new UserControlQuantityInfo.LSMValueChangeHandle(this.ucQuantityInfo_LSMValueChangeEvent);

                m_c1FlexGridQuantity.AfterCollapse -= new RowColEventHandler(this.m_c1FlexGridQuantity_AfterCollapse);

                this.MenuItemAddRation.Click -= new EventHandler(this.MenuItemAddRation_Click);
                this.MenuItemAddMaterial.Click -= new EventHandler(this.MenuItemAddMaterial_Click);
                this.MenuItemAddEquipment.Click -= new EventHandler(this.MenuItemAddEquipment_Click);
                this.MenuItemAddIndependent.Click -= new EventHandler(this.MenuItemAddIndependent_Click);
                this.CMenuItemAddParentAmount.Click -= new EventHandler(this.CMenuItemAddParentAmount_Click);
                this.CMenuItemDivideUnit.Click -= new EventHandler(this.CMenuItemDivideUnit_Click);
                this.CMenuItemAdjustLsmRate.Click -= new EventHandler(this.CMenuItemAdjustLsmRate_Click);
                this.CMenuItemAdjust.Click -= new EventHandler(this.CMenuItemAdjust_Click);
                this.CMenuItemCut.Click -= new EventHandler(this.CMenuItemCut_Click);
                this.CMenuItemCopy.Click -= new EventHandler(this.CMenuItemCopy_Click);
                this.CMenuItemPaste.Click -= new EventHandler(this.CMenuItemPaste_Click);
                this.CMenuItemDel.Click -= new EventHandler(this.CMenuItemDel_Click);
                this.CMenuItemRestore.Click -= new EventHandler(this.CMenuItemRestore_Click);
                this.CMenuItemMoveUp.Click -= new EventHandler(this.CMenuItemMoveUp_Click);
                this.CMenuItemMoveDown.Click -= new EventHandler(this.CMenuItemMoveDown_Click);
                this.menuItemInsert.Click -= new EventHandler(this.menuItemInsert_Click);
                this.menuItemInsertChild.Click -= new EventHandler(this.menuItemInsertChild_Click);
                this.menuItemDelete.Click -= new EventHandler(this.menuItemDelete_Click);

                this.c1ButtonUndo.Click -= new EventHandler(this.c1ButtonUndo_Click);
                this.c1ButtonRedo.Click -= new EventHandler(this.c1ButtonRedo_Click);

                this.cbtMoveUp.Click -= new EventHandler(this.cbtMoveUp_Click);
                this.cbtMoveDown.Click -= new EventHandler(this.cbtMoveDown_Click);
                this.cbtDelete.Click -= new EventHandler(this.cbtDelete_Click);
                this.cbtCut.Click -= new EventHandler(this.cbtCut_Click);
                this.cbtCopy.Click -= new EventHandler(this.cbtCopy_Click);
                this.cbtPaste.Click -= new EventHandler(this.cbtPaste_Click);
                this.cbtRecover.Click -= new EventHandler(this.cbtRecover_Click);
				this.cbtLocation.Click -= new EventHandler(this.cbtLocation_Click);

                this.dropDownButtonExpand.DropDownItemClicked -= new ToolStripItemClickedEventHandler(this.dropDownButtonExpand_DropDownItemClicked);

                this.C1TabControl.SelectedIndexChanged -= new EventHandler(this.C1TabControl_SelectedIndexChanged);

                this.c1ButtonFlag.Click -= new EventHandler(this.c1ButtonFlag_Click);
                this.c1ButtonPrevFlag.Click -= new EventHandler(this.c1ButtonPrevFlag_Click);
                this.c1ButtonNextFlag.Click -= new EventHandler(this.c1ButtonNextFlag_Click);
                this.c1ButtonDeleteFlag.Click -= new EventHandler(this.c1ButtonDeleteFlag_Click);

                // Load is removed as well, although a second load would return early anyway once
                // m_isInit is set.
                this.Load -= new EventHandler(this.ProjectAmountEditMain_Load);
            }
            catch (Exception)
            { 
            }
        }

        #region 引擎工作区刷新、撤销事件
        /// <summary>
        /// Runs after a command executes. It gives the helper the command first, then repopulates
        /// both grids from the shared source. The catalog name dictionary is rebuilt because an
        /// added, deleted or pasted entity can change the catalog tree.
        /// </summary>
        private void m_CommandObserver_OnExecuteComplete(ICommand command)
        {
            m_commonEdit.OnExecuteComplete(command);
            m_c1FlexGridQuantity.Populate(false, true);
            m_c1FlexGridCatalog.Populate(false, true);
            m_project.CatalogNameDic = QuantityEditCommon.GetProjectCatalogDic(m_project);
            //刷新按钮状态
            SetToolButtonEnable(); 
        }

        /// <summary>
        /// Undo counterpart of the execute handler and keeps the same steps in the same order, so
        /// both paths leave the grids, the dictionary and the buttons in the same state.
        /// </summary>
        private void m_CommandObserver_OnUndoComplete(ICommand command)
        {
            m_commonEdit.OnUndoComplete(command);
            m_c1FlexGridQuantity.Populate(false, true);
            m_c1FlexGridCatalog.Populate(false, true);
            m_project.CatalogNameDic = QuantityEditCommon.GetProjectCatalogDic(m_project);
            //刷新按钮状态
            SetToolButtonEnable(); 
        }
        #endregion

        #region 载入事件
        /// <summary>
        /// Builds both grids the first time the control loads. m_isInit is set only on the last
        /// line, so if a step throws, a later load runs the whole setup again.
        /// </summary>
        private void ProjectAmountEditMain_Load(object sender, EventArgs e)
        {
            if (m_isInit)return;

            //初始化标签
            ToolTip toolTipProject = new ToolTip();
            toolTipProject.SetToolTip(this.c1ButtonFlag, "设置或取消标签");
            ToolTip toolTipProjectPre = new ToolTip();
            toolTipProjectPre.SetToolTip(this.c1ButtonPrevFlag, "向上查找下一个标签");
            ToolTip toolTipProjectNext = new ToolTip();
            toolTipProjectNext.SetToolTip(this.c1ButtonNextFlag, "向下查找下一个标签");
            ToolTip toolTipProjectDel = new ToolTip();
            toolTipProjectDel.SetToolTip(this.c1ButtonDeleteFlag, "删除所有标签");

            // The top panel takes 70 percent of its parent's height and the rest is left for the
            // resource panel below. For example, a parent 600 pixels high gives a top panel of
            // 420.
            this.panelTop.Height = Convert.ToInt32(this.panelTop.Parent.Height*0.7);
            (m_project.BuildQuantityTable as QuantityBaseEntity).Calculate(m_project);
            // The table is calculated before it is bound, so the first render shows computed
            // values. Both grids then get the same entity as CustomSource.
            m_c1FlexGridQuantity.CustomSource = m_project.BuildQuantityTable as QuantityBaseEntity;
            m_c1FlexGridQuantity.ColumnList = m_commonEdit.InitialRightColumn();
            m_c1FlexGridQuantity.InitialControl(true);

            m_c1FlexGridCatalog.CustomSource = m_project.BuildQuantityTable as QuantityBaseEntity;
            m_c1FlexGridCatalog.ColumnList = this.InitialLeftColumn(SpecialityType.BUILD);
            // Saved column formats are applied only when the project already holds some. Otherwise
            // the default columns stay as they are, and the activation handler later fills the
            // list from them.
            if (m_project.QuantityEditColumnFoumatList.Count != 0)
            {
                m_commonEdit.SetColumnInfo(m_c1FlexGridQuantity.ColumnList, m_project.QuantityEditColumnFoumatList);
            }
            // The tree lines and expand glyphs of the quantity grid are drawn in the column named
            // "Name". Its index is looked up after the saved formats have been applied.
            m_c1FlexGridQuantity.ShowTreeColIndex = m_commonEdit.GetNameColumnIndex(m_c1FlexGridQuantity.ColumnList, "Name");
            m_c1FlexGridCatalog.InitialControl(true);

            // The earthwork button stays hidden unless the EarthSelfProcess feature is enabled.
            if (!GlobalVariables.GetFeatures(Features.EarthSelfProcess))
            {
                this.cbtEarthWork.Visible = false;
            }

            // Icons come from the shared 16x16 image list and are looked up by key, so a key
            // missing from the list leaves the item without an image.
            menuItemDelete.Image = SystemPath.ImageList1616.Images["16-16-删除.png"];
            menuItemInsert.Image = SystemPath.ImageList1616.Images["16-16-新增.png"];
            menuItemInsertChild.Image = SystemPath.ImageList1616.Images["16-16-新增子级.png"];

            this.SetToolButtonEnable(); //刷新按钮状态
            C1FlexGridHelper.SetStyle(m_c1FlexGridQuantity);
            //列不能交换位置
            C1FlexGridHelper.UnlockColPosition(m_c1FlexGridQuantity);
            m_isInit = true;
        }
        #endregion

        /// <summary>
        /// Sets the context menu's check marks from the focused quantity. When the focused node
        /// carries no QuantityBaseEntity, the method returns early and the marks keep whatever
        /// state they had when the menu last opened.
        /// </summary>
        private void CombKeyMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            QuantityBaseEntity item = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (item == null)
            {
                return;
            }
            CMenuItemAddParentAmount.Checked = item.HasParentAmount;
            CMenuItemDivideUnit.Checked = item.IsDivideUnit;
        }

        //隐藏资源库
        private void SetResourceLibAutoHide()
        {
            // Creates the hide/show toggle label, 140 by 30 pixels, docked to the right of
            // splitterDown. Its state is kept as "hide" or "display" in the Tag of a ToolTip, and
            // that ToolTip is stored in the label's own Tag. PictureBoxHide_Click reads both.
            this.m_pictureBoxHide = new System.Windows.Forms.Label();
            this.m_pictureBoxHide.Size = new System.Drawing.Size(140, 30);
            this.m_pictureBoxHide.Image = SystemPath.ImageList1212.Images["downhide.png"];
            this.m_pictureBoxHide.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_pictureBoxHide.Cursor = Cursors.Hand;
            this.m_pictureBoxHide.Dock = System.Windows.Forms.DockStyle.Right;

            this.m_pictureBoxHide.Text = "  隐藏资源库[F6]";
            this.m_pictureBoxHide.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.m_pictureBoxHide.ForeColor = Color.Black;
            this.m_pictureBoxHide.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            this.splitterDown.Controls.Add(m_pictureBoxHide);
            m_pictureBoxHide.Click += new EventHandler(this.PictureBoxHide_Click);

            ToolTip controlToolTip = new ToolTip();
            controlToolTip.SetToolTip(this.m_pictureBoxHide, "隐藏资源库");
            controlToolTip.Tag = "hide";
            this.m_pictureBoxHide.Tag = controlToolTip;
        }

        /// <summary>
        /// Toggles the resource panel. It finds panelTop and panelBottom by Name among the controls
        /// that share the splitter's parent, then swaps the label's image, text and tooltip and
        /// resizes the top panel.
        /// </summary>
        private void PictureBoxHide_Click(object sender, EventArgs e)
        {
            Label pictureBoxHide = sender as Label;
            Control panelTop = null;
            Control panelBottom = null;
            Splitter splitter=pictureBoxHide.Parent as Splitter;
            Control tableLayoutBody = splitter.Parent;
            foreach (Control item in tableLayoutBody.Controls)
            {
                if (!item.Equals(splitter))
                {
                    if (item.Name.Equals("panelBottom"))
                    {
                        panelBottom = item;
                    }
                    if (item.Name.Equals("panelTop"))
                    {
                        panelTop = item;
                    }
                }
            }

            // Nothing happens unless a control named panelBottom is found. The code then takes
            // panelTop for granted as well.
            if (panelBottom != null)
            {
                ToolTip pictureBoxToolTip = pictureBoxHide.Tag as ToolTip;
                // A "hide" tag means the panel is currently visible, so this branch hides it.
                if (pictureBoxToolTip.Tag.ToString().Equals("hide"))
                {
                    pictureBoxToolTip.Tag = "display";
                    pictureBoxHide.Image = SystemPath.ImageList1212.Images["updisplay.png"];
                    pictureBoxToolTip.SetToolTip(pictureBoxHide, "显示资源库");
                    pictureBoxHide.Text = "  显示资源库[F6]";
                    // The bottom panel's height is saved before it is hidden, so the show branch
                    // can give back the same space. For example, with a 600-pixel parent, a
                    // 4-pixel splitter and a 176-pixel bottom panel, hiding makes the top panel
                    // 596 pixels high and showing makes it 600 - 4 - 176 = 420.
                    m_hideHeight = panelBottom.Height;
                    panelBottom.Visible = false;
                    // The splitter is docked to the bottom while the panel is hidden, so the
                    // toggle label stays visible along the lower edge.
                    splitterDown.Dock = DockStyle.Bottom;
                    panelTop.Height = panelTop.Parent.Height - splitterDown.Height;
                }
                else
                {
                    pictureBoxToolTip.Tag = "hide";
                    pictureBoxHide.Image = SystemPath.ImageList1212.Images["downhide.png"];
                    pictureBoxToolTip.SetToolTip(pictureBoxHide, "隐藏资源库");
                    pictureBoxHide.Text = "  隐藏资源库[F6]";
                    splitterDown.Dock = DockStyle.Top;
                    panelBottom.Visible = true;
                    panelTop.Height = panelTop.Parent.Height - splitterDown.Height - m_hideHeight;
                }
            }
        }

        /// <summary>
        /// 上移
        /// </summary>
        private void cbtMoveUp_Click(object sender, EventArgs e)
        {
            m_commonEdit.MoveUp(false);
        }

        /// <summary>
        /// 下移
        /// </summary>
        private void cbtMoveDown_Click(object sender, EventArgs e)
        {
            m_commonEdit.MoveDown(false);
        }

        /// <summary>
        /// 删除工程量
        /// </summary>
        private void cbtDelete_Click(object sender, EventArgs e)
        {
            m_commonEdit.DeleteQuantity();
        }
        /// <summary>
        /// 剪切
        /// </summary>
        private void cbtCut_Click(object sender, EventArgs e)
        {
            // Cut writes into the QuantityBreakdownStructure storage slot, which is the slot that
            // paste reads from.
            m_commonEdit.CutQuantity((int)StorageType.QuantityBreakdownStructure);
        }
        /// <summary>
        /// 复制
        /// </summary>
        private void cbtCopy_Click(object sender, EventArgs e)
        {
            // Button state is refreshed after copying because the stored content has just changed.
            m_commonEdit.CopyQuantity((int)StorageType.QuantityBreakdownStructure);
            SetToolButtonEnable();
        }
        /// <summary>
        /// 粘贴
        /// </summary>
        private void cbtPaste_Click(object sender, EventArgs e)
        {
            // Paste clones the stored quantities, fits the clones to this project and adds them
            // with one BatchAddCommand. The command is only built when the target and the first
            // pasted item pass the checks below.
            DataStorageItem item = DataStorageManage.GetDataStorage((int)StorageType.QuantityBreakdownStructure);
            QuantityBaseEntity currentFocus = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;

            List<QuantityBaseEntity> pastResult = QuantityEditCommon.GetQuantityFromStorage(item);
            List<QuantityBaseEntity> pastResultNew = new List<QuantityBaseEntity>();
            QuantityBaseEntity q;
            foreach (QuantityBaseEntity qBaseEntity in pastResult)
            {
                // Each pasted entity is a clone, so the stored originals can be pasted again and
                // the new rows never share objects with earlier pastes. Marks are cleared and
                // child entities are pointed at this project before the clones are added.
                q = qBaseEntity.Clone() as QuantityBaseEntity;
                m_commonEdit.ClearMark(q);
                m_commonEdit.SetChildrenProject(q, m_project);
                pastResultNew.Add(q);
            }

            // Fee codes and equipment mixture rates are set on the clones before any type check. A
            // paste that is rejected below therefore discards work that is already done.
            m_commonEdit.SetSingleFeeCodeInList(pastResultNew);
            //计算设备混凝土配合比
            m_commonEdit.RefreshEquipmentMixRate(pastResultNew);
            // The first pasted entity decides the type checks and is the row focused at the end.
            QuantityBaseEntity pastItem = pastResultNew[0];

            // Combinations and bills are rejected, and nothing is added.
            if ((pastItem.TypeID == QuantityType.COMBINATION) || (pastItem.TypeID == QuantityType.BILL))
            {
                PopMessage.PopupMessage("此处不能粘贴组合件或清单！");
                return;
            }

            BatchAddCommand<QuantityBaseEntity> command;
            if (currentFocus.TypeID == QuantityType.CATALOG)
            {
                // When a catalog is focused, the paste is accepted only if it is a last-level
                // catalog, and the command's third argument is true. Any other focus passes false.
                if (currentFocus.IsLastCatalog())
                {
                    command = new BatchAddCommand<QuantityBaseEntity>(pastResultNew, currentFocus, true);
                    m_commandManager.AddCommand(command);
                }
                else
                {
                    PopMessage.PopupMessage("只能在最小级项目划分下添加工程量！");
                    return;
                }
            }
            else
            {
                // When the focus sits under a mixture ratio, only a material can be pasted there.
                if (currentFocus.Parent.TypeID == QuantityType.MIXTURERATIO)
                {
                    if (pastItem.TypeID == QuantityType.MATERIAL)
                    {
                        command = new BatchAddCommand<QuantityBaseEntity>(pastResultNew, currentFocus, false);
                        m_commandManager.AddCommand(command);
                    }
                    else
                    {
                        PopMessage.PopupMessage("不能在配合比下粘贴该工程量！");
                        return;
                    }
                }
                else
                {
                    command = new BatchAddCommand<QuantityBaseEntity>(pastResultNew, currentFocus, false);
                    m_commandManager.AddCommand(command);
                }
            }
            // Catalog names are set on the new entities after the command is queued, and then
            // focus moves to the first pasted row.
            QuantityEditCommon.SetQuantityCatalogName(pastResultNew);
            m_c1FlexGridQuantity.FindRowByUserData(pastItem);
        }

        /// <summary>
        /// 调换含量
        /// </summary>
        private void cbtRecover_Click(object sender, EventArgs e)
        {
            // The focused item is cast to RationEntity, and its own ration code is passed to the
            // helper, which replaces the quantity by that code.
            QuantityBaseEntity item = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            m_commonEdit.ReplaceQuantityByCode(item, ((item as RationEntity).RationCode));
        }

        /// <summary>
        /// 定位预算书
        /// </summary>
        private void cbtLocation_Click(object sender, EventArgs e)
        {
            // Raises m_findQuantityRecordEvent with the focused quantity and a fixed view name. It
            // does nothing when no handler is subscribed.
            QuantityBaseEntity item = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (m_findQuantityRecordEvent != null)
            {
                m_findQuantityRecordEvent(item, "标准设计界面", null);
            }
        }

        /// <summary>
        /// 撤消
        /// </summary>
        private void c1ButtonUndo_Click(object sender, EventArgs e)
        {
            // Steps back exactly one command. Redo below moves forward by one.
            m_commandManager.Undo(1);
        }
        /// <summary>
        /// 重做
        /// </summary>
        private void c1ButtonRedo_Click(object sender, EventArgs e)
        {
            m_commandManager.Redo(1);
        }

        /// <summary>
        /// 切换显示级别
        /// </summary>
        private void dropDownButtonExpand_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // m_bSelectedDisplayLevel is false only while the helper applies the chosen display
            // level, so code that reads the flag can tell that a level change is in progress. If
            // the helper throws, the flag stays false. Afterwards the catalog grid is repopulated.
            m_bSelectedDisplayLevel = false;
            m_commonEdit.ShowLevelDropDownClick(sender, e);
            m_bSelectedDisplayLevel = true;
            m_c1FlexGridCatalog.Populate(false, true);
        }

        /// <summary>
        /// 导入表三
        /// </summary>
        private void gradientButtonImportTableThree_Click(object sender, EventArgs e)
        {
            // Opens a file dialog with an Excel filter and a help page. A cancelled dialog or an
            // empty file name ends the import before anything changes.
            FormFileOpen m_formFileOpen = new FormFileOpen(SystemPath.ApplicationPath + @"\Help\定额版-导入表三.htm", SystemPath.EXCEL_FILE_FILTER, SystemPath.ApplicationPath);
            if (m_formFileOpen.ShowDialog() != DialogResult.OK)
                return;
            string filename = m_formFileOpen.GetFileName();
            if (filename == String.Empty)
            {
                return;
            }
            // The import fills CombinationQuantityTable. The recalculation then runs in a fixed
            // order: quantity formulas, bill codes, sort values of the table's second child,
            // reloading combination quantities, project calculation, table calculation, and
            // finally the edited flag.
            m_commonEdit.ImportCombTableThree(filename);
            //计算工程量公式、根据计算规则重设工程量编码、清单明细重编码
            QuantityEditCommon.BatchCalcQuantityFormula(m_project.CombinationQuantityTable);
            QuantityEditCommon.SetBillCode(m_project);
            // Index 1 requires the combination table to have at least two children at this point.
            m_project.CombinationQuantityTable.Children[1].SetChildrenSortValue();
            m_project.LoadCombinationQuantity(true);
            m_project.CalculateProject();
            m_project.CombinationQuantityTable.Calculate(m_project);
            m_project.IsEdit = true;

            // The catalog grid is repopulated with false as its second argument, while the
            // quantity grid and the other handlers pass true.
            m_c1FlexGridCatalog.Populate(false, false);
            m_c1FlexGridQuantity.Populate(false, true);
        }
        
        /// <summary>
        /// 工程量清单对应的工作板块激活触发
        /// </summary>
        private void m_UICommand_OnActiveEvent()
        {
            // Runs when this work panel is activated. It locks the form according to the project,
            // moves the resource selection panel into panelBottom, initializes that panel with the
            // helper's parameters and repopulates both grids.
            this.SetFormLock(m_project);
            this.m_ucResourceSelect.Dock = DockStyle.Fill;
            this.panelBottom.Controls.Add(this.m_ucResourceSelect);
            this.m_ucResourceSelect.InitParam(m_commonEdit.GetParams());
            m_ucResourceSelect.Init(1251);
            m_c1FlexGridCatalog.Populate(false, true);
            m_c1FlexGridQuantity.Populate(false, true);

            // On first use, every grid column is copied into the project's format list. After
            // that, only columns whose Name is not yet in the list are appended. For example,
            // saved [A, B] and grid columns [A, B, C] add just C, so saved formats are kept.
            if (m_project.QuantityEditColumnFoumatList.Count == 0)
            {
                foreach (DefineColumn item in m_c1FlexGridQuantity.ColumnList)
                {
                    m_project.QuantityEditColumnFoumatList.Add(item);
                }
            }
            else
            {
                foreach (DefineColumn item in m_c1FlexGridQuantity.ColumnList)
                {
                    if (null == m_project.QuantityEditColumnFoumatList.Find(delegate(DefineColumn ditem) { return ditem.Name.Equals(item.Name); }))
                    {
                        m_project.QuantityEditColumnFoumatList.Add(item);
                    }
                }
            }
            // The helper adjusts the columns for the configured view type. The column list is
            // rebuilt, keeping the current frozen column count, only when the helper reports true.
            bool bResult = m_commonEdit.showColomn4ViewMode(m_project.QuantityEditColumnFoumatList, SystemPathConfig.DisplayViewType);
            if (bResult)
            {
                this.RefreshColumnList(this.m_c1FlexGridQuantity.Cols.Frozen);
            }
            this.SetToolButtonEnable();
            // m_isSelect is true while this panel is active and is cleared by the leave handler
            // below.
            m_isSelect = true;
        }

        private void m_currentUICommand_OnLeaveControlEvent()
        {
            m_isSelect = false;
        }

        /// <summary>
        /// The old value is captured before the focus check, so AfterEdit receives it even when no
        /// node is focused. Editing is cancelled for quantities whose Editable is false.
        /// </summary>
        private void m_c1FlexGridQuantity_BeforeEdit(object sender, RowColEventArgs e)
        {
            m_oldValue = this.m_c1FlexGridQuantity.GetData(e.Row, e.Col);
            if (this.m_c1FlexGridQuantity.FocusedNode == null)
            {
                return;
            }
            QuantityBaseEntity item = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (!item.Editable)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Keeps the catalog cell's value from before the edit in m_catalogOldValue.
        /// </summary>
        private void m_c1FlexGridCatalog_BeforeEdit(object sender, RowColEventArgs e)
        {
            m_catalogOldValue = this.m_c1FlexGridCatalog.GetData(e.Row, e.Col);
        }

        /// <summary>
        /// Passes the value captured in BeforeEdit to the helper. Exceptions are logged and not
        /// rethrown, so a failed edit does not break the grid's event loop.
        /// </summary>
        private void m_c1FlexGridQuantity_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                m_commonEdit.C1FlexGrid_AfterEdit(e, m_oldValue, true);
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// The editor's current text is passed along, because the cell value itself is not yet
        /// committed while a key is being typed.
        /// </summary>
        private void m_c1FlexGridQuantity_KeyUpEdit(object sender, KeyEditEventArgs e)
        {
            try
            {
                m_commonEdit.C1FlexGrid_KeyUpEdit(sender, e, this.m_c1FlexGridQuantity.Editor.Text, m_c1FlexGridQuantity.Parent);
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// Key-down in the editor goes to the helper, and failures are only logged.
        /// </summary>
        private void m_c1FlexGridQuantity_KeyDownEdit(object sender, KeyEditEventArgs e)
        {
            try
            {
                m_commonEdit.C1FlexGrid_KeyDownEdit(sender, e);
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// Leaving a cell goes to the helper, and exceptions are logged and not rethrown.
        /// </summary>
        private void m_c1FlexGridQuantity_LeaveCell(object sender, EventArgs e)
        {
            try
            {
                m_commonEdit.C1FlexGrid_LeaveCell(sender, e);
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// Grid change notifications go to the helper. As with the other grid handlers, exceptions
        /// are written to the log and then dropped.
        /// </summary>
        private void m_c1FlexGridQuantity_GridChanged(object sender, GridChangedEventArgs e)
        {
            try
            {
                m_commonEdit.C1FlexGrid_GridChanged(sender, e);
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }
        }
    }
}
