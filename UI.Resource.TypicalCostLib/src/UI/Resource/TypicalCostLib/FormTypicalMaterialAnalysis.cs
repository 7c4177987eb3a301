/*
 * Shows the material and equipment entries of a typical-cost library in two grids, one per tab,
 * and lets the user edit them cell by cell or in batches. ShowRightData reads the entity lists
 * from the library manager's catalog root, narrows them by the supplier combo box, keeps the
 * result in the grid's Tag, draws it through ShowMaterialData or ShowEquipmentData and then
 * reapplies the search box. Cell edits, batch settings and replacements all become commands in one
 * shared CommandManager, and each change ends with a refresh and SetControlEnable. ShowRightData
 * points c0FlexGridExtendRight at the active tab's grid, and every handler acts on that grid.
 * Checked rows survive refreshes through a key built from several visible cells.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Base.BaseInterface;
using Base.CustomControls;
using Base.BaseSetting;
using Base.BaseData;
using Model.ResourceModel;
using Business.Command;
using Model.ProjectModel;
using Model.CommonModel;
using UI.Project.CommonForm;

namespace UI.Resource.TypicalCostLib
{
    public partial class FormTypicalMaterialAnalysis : C1.Win.C1Ribbon.C1RibbonForm
    {
        private C1.Win.C1FlexGrid.CellStyle ThresholdStyle;  //工料机不满足筛选条件

        /// <summary>
        /// Supplies CatalogRoot, from which every refresh reads the entity lists, and carries the
        /// IsEdit flag that each recorded change sets to true.
        /// </summary>
        private StandardDesignLibManager m_libManager;
        private bool m_isInit = false;   //是否初始化
        /// <summary>
        /// One undo/redo history for the whole form. Cell edits, batch settings and replacements
        /// all add to it, and SetControlEnable reads its counts to enable or disable the Undo and
        /// Redo buttons.
        /// </summary>
        private CommandManager m_commandManager;
        /// <summary>
        /// A single operation object shared by every ChangeValueCommand built here. Each command
        /// also carries the target entity, the property or column name, and the old and new values.
        /// </summary>
        private CommonChangeValueOperation m_changeValueOperation;   //数值改变类型
        //当前选项卡的控件
        private C0FlexGridExtend c0FlexGridExtendRight = null;       //右侧列表
        /// <summary>
        /// Written by BeforeEdit and read by AfterEdit for the same cell, so it holds a meaningful
        /// value only between those two events. AfterEdit also writes it back into the cell when a
        /// number is rejected as too large.
        /// </summary>
        private object m_oldValue;
        /// <summary>
        /// Current supplier-filtered material list. The search in c1ButtonFind_Click runs over it,
        /// and it is read again from the catalog on every material refresh. FormClosed empties it.
        /// </summary>
        private List<ResMaterialQuantityEntityLst> m_materialLstList = null;
        /// <summary>
        /// Equipment counterpart of m_materialLstList: filled by the equipment branch of
        /// ShowRightData, searched by c1ButtonFind_Click and emptied on close.
        /// </summary>
        private List<ResEquipmentQuantityEntityLst> m_equipmentLstList = null;

        /// <summary>
        /// Disposed and set to null in OnHandleDestroyed.
        /// </summary>
        private ToolTip m_buttonToTip = new ToolTip();
        private Dictionary<string, bool> m_typeDic = new Dictionary<string, bool>();

        /// <summary>
        /// The open batch-replace window, or null when none is open. LibFormClose clears it when
        /// that window closes, and FormClosed closes and disposes it when this form closes.
        /// </summary>
        private UI.Project.CommonForm.FormBachReplaceMaterial m_formBachReplaceMaterial;
        /// <summary>
        /// True while a batch-replace window is open. While it is true, the replace menu item does
        /// nothing. LibFormClose sets it back to false.
        /// </summary>
        bool m_formBatchReplaceMaterialSign = false;

        /// <summary>
        /// The library manager must be non-null, because the load handler that runs from here reads
        /// its catalog root as soon as the combo box index is set.
        /// </summary>
        public FormTypicalMaterialAnalysis(StandardDesignLibManager libManager)
        {
            InitializeComponent();
            this.m_libManager = libManager;

            this.Load += new EventHandler(UserConrolMaterialAnalysis_Load);
            // The load handler is also called directly so the grids and the command manager exist
            // before the first Load event; m_isInit stops it from running twice.
            UserConrolMaterialAnalysis_Load(null, null);
        }
        #region 自定义事件/委托

        /// <summary>
        /// 用户控件加载事件
        /// </summary>
        private void UserConrolMaterialAnalysis_Load(object sender, EventArgs e)
        {
            if (m_isInit)
            {
                return;
            }
            // Columns are defined before any data is shown, because ShowMaterialData and
            // ShowEquipmentData write cells by column name and would fail on a grid without those
            // columns.
            this.InitMaterialColumn(this.c0FlexGridExtendMaterial);
            this.InitEquipmentColumn(this.c0FlexGridExtendEquipment);

            //绑定按钮图片
            c1ButtonUndo.Image = SystemPath.ImageList1616.Images["16-16-撤销.png"];
            c1ButtonRedo.Image = SystemPath.ImageList1616.Images["16-16-重做.png"];
            ToolStripMenuItemReplaceMaterial.Image = SystemPath.ImageList1616.Images["16-16-复制.png"];

            // Both start disabled because the history is still empty. SetControlEnable updates
            // them after each change.
            c1ButtonUndo.Enabled = false;
            c1ButtonRedo.Enabled = false;

            // Created here and not at the field declaration, so ClearCommandManager checks it for
            // null before use.
            m_commandManager = new CommandManager(new Base.BaseInterface.InvaidCommandObserver()); //无效命令记录管理类
            m_changeValueOperation = new CommonChangeValueOperation();

            // Setting the index raises SelectedIndexChanged, which loads the first view of data.
            comboBoxColumnFilter.SelectedIndex = 0;
            // Set only after SelectedIndex has been assigned, so the first data load runs while
            // the flag is still false. An exception before this point leaves it false, and the
            // Load event would then run the whole setup again.
            m_isInit = true;
        }

        #endregion

        #region 控件事件

        /// <summary>
        /// Switching tabs runs a full reload for the newly active tab. The reload points
        /// c0FlexGridExtendRight at that tab's grid and changes which batch menu items are visible.
        /// </summary>
        private void c1DockingTabRight_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowRightData(true);
        }

        private void comboBoxColumnFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // These flags are written but never read in this form.
            m_typeDic["主材列表"] = true;    //表示要初始化数据源
            m_typeDic["设备列表"] = true;
            // A supplier choice needs the full path (true), because only that path applies the
            // combo box filter; the false path would redraw the old Tag list.
            ShowRightData(true);
        }
        
        private void c0FlexGridExtendRight_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Rejects row or column indices past the end of the grid. In that case m_oldValue
            // keeps the value from the previous edit.
            if (e.Row > this.c0FlexGridExtendRight.Rows.Count - 1 ||
                e.Col > this.c0FlexGridExtendRight.Cols.Count - 1)
                return;
            m_oldValue = this.c0FlexGridExtendRight.GetData(e.Row, e.Col);
        }

        /// <summary>
        /// Turns one finished cell edit into undoable commands. A change in the Select column only
        /// sets the checked flag on the entities and their cells; it records no command, so it
        /// cannot be undone and does not mark the library edited. Any other column records one
        /// command per affected row, marks the library edited, reloads the active view, and
        /// restores the cursor row and the search filter. Exceptions are caught, shown and logged.
        /// </summary>
        private void c0FlexGridExtendRight_AfterEdit(object sender, RowColEventArgs e)
        {

            try
            {
                // Header row 0 is the "select all" checkbox, so an edit there applies to every
                // row; any other row applies to the whole current selection.
                RowCollection rows = e.Row == 0 ? this.c0FlexGridExtendRight.Rows : this.c0FlexGridExtendRight.Rows.Selected;
                if (c0FlexGridExtendRight.Cols[e.Col].Name == "Select")
                {
                    // The state of the edited cell becomes the state of every row in the set. For
                    // the header this means every data row follows the header checkbox.
                    bool value = c0FlexGridExtendRight.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked;
                    foreach (Row row in rows)
                    {
                        // Skip the header row; its UserData holds no list entity, and the loop
                        // below would treat it as an equipment list.
                        if (row.Index == 0) continue;
                        object item = row.UserData;
                        if (item is ResMaterialQuantityEntityLst)
                        {
                            ResMaterialQuantityEntityLst materialLst = item as ResMaterialQuantityEntityLst;
                            materialLst.Selected = value;
                        }
                        else
                        {
                            ResEquipmentQuantityEntityLst equipmentLst = item as ResEquipmentQuantityEntityLst;
                            equipmentLst.Selected = value;
                        }
                        // The grid cell is written as well as the entity, because no refresh
                        // follows on this path.
                        row["Select"] = value;
                    }
                    return;
                }
                // The new value and the column name are read now, because ShowRightData later
                // rebuilds every row and the edited cell would be gone.
                object changedValue = this.c0FlexGridExtendRight.GetData(e.Row, e.Col);
                string colName = this.c0FlexGridExtendRight.Cols[e.Col].Name;
                // Tax is recorded as a command even when the value looks unchanged. Every other
                // column returns here when the new value equals the value captured in BeforeEdit.
                if (object.Equals(changedValue, m_oldValue) && colName != "Tax")        //突然想起计税类型比较特殊，也要加入命令管理器中，这里是补丁
                    return;
                // The size limit applies only to decimal columns. On the material grid these are
                // Num, MarketPrice, UllageRate, PackRate and Weight; on the equipment grid they
                // are Num, EquipmentMarketPrice and EquipmentTransportMixRate.
                if (this.c0FlexGridExtendRight.Cols[e.Col].DataType == typeof(decimal))
                {
                    // Values above 10^15 are rejected and the cell is reset to the old value
                    // before any command is recorded, so the undo history stays clean.
                    if (CommonFunctions.ToDecimal(changedValue) > 1000000000000000)
                    {
                        PopMessage.PopupMessage("输入数字过大！");
                        // Example: entering 2000000000000000 (2 × 10^15) exceeds the limit, so the
                        // cell gets m_oldValue back. Entering exactly 1000000000000000 passes,
                        // because the test is strictly greater than.
                        this.c0FlexGridExtendRight.Rows[e.Row][e.Col] = m_oldValue;
                        return;
                    }
                }
                // Each row's command is added on its own. The batch menu handlers wrap theirs in
                // one BatchOperationCommand, but here a single Undo(1) goes back over one of these
                // row commands only.
                for (int i = 0; i <= rows.Count - 1; i++)
                {
                    // The edited row's old value was captured in BeforeEdit. For the other
                    // selected rows the grid already holds the new value, so their old values are
                    // read back from each cell.
                    if (rows[i].Index == e.Row)
                    {
                        m_commandManager.AddCommand(new ChangeValueCommand(m_changeValueOperation, rows[i].UserData, this.c0FlexGridExtendRight.Cols[e.Col].Name, m_oldValue, changedValue));
                    }
                    else
                    {
                        // The old value of these rows is passed as a string while the edited row
                        // passes the raw object, so undo may restore a different type for a
                        // multi-row edit.
                        string itemvalue = Convert.ToString(this.c0FlexGridExtendRight.GetData(rows[i].Index, this.c0FlexGridExtendRight.Cols[e.Col].Name));
                        m_commandManager.AddCommand(new ChangeValueCommand(m_changeValueOperation, rows[i].UserData, this.c0FlexGridExtendRight.Cols[e.Col].Name, itemvalue, changedValue));
                    }
                }
                // Undo is enabled now that at least one command has been added.
                SetControlEnable();
                this.m_libManager.IsEdit = true;//记录文件是否编辑过

                //将原选中行作为刷新后的选中行
                int rowindex = this.c0FlexGridExtendRight.Row;
                this.ShowRightData(true);            //刷新右侧按照状态栏
                // The edit may move a record out of the supplier filter, so the refreshed grid can
                // hold fewer rows. In that case clamp the cursor to the last row.
                if (this.c0FlexGridExtendRight.Rows.Count <= rowindex)      //当修改的是违反过滤器的记录时。送刷新后记录可能小于原始值。这里处理是选中最末行
                {
                    // Example: the grid has 10 rows, the header plus 9 data rows. Row 9 is edited
                    // so that it leaves the supplier filter, and the refresh returns 9 rows. Since
                    // rowindex 9 >= 9, the cursor moves to row 8.
                    rowindex = this.c0FlexGridExtendRight.Rows.Count - 1;
                }
                // The cursor is restored by index, so after a re-sort or a removed row it may sit
                // on a different record than the one edited.
                this.c0FlexGridExtendRight.Row = rowindex;
                // A full refresh drops the search filter, so the search is run again here.
                c1ButtonFind_Click(null, null);
            }
            catch (Exception ex)
            {
                // Any exception while building commands or refreshing ends here. Commands added
                // before the failure stay in the history.
                PopMessage.PopupMessage("修改失败！");
                PopMessage.WriteLog(ex);
            }
        }

        private void c1ButtonUndo_Click(object sender, EventArgs e)
        {
            // After undoing, the view is reloaded with the supplier filter, because the undone
            // command may have changed values that the filter or the cells depend on. The buttons
            // are then set from the new stack counts.
            m_commandManager.Undo(1);
            ShowRightData(true);
            SetControlEnable();
        }

        private void c1ButtonRedo_Click(object sender, EventArgs e)
        {
            // Same steps as undo: replay one command, reload the active tab with filtering, then
            // update the buttons from the stack counts.
            m_commandManager.Redo(1);
            ShowRightData(true);
            SetControlEnable();
        }
 
        /// <summary>
        /// Opens at most one batch-replace window at a time. The window is modeless and owned by
        /// this form, so the user can still change the row selection while it is open. Each pick
        /// raises AddResourceDataEvent, and ReplaceMaterial then acts on the rows selected at that
        /// moment.
        /// </summary>
        private void ToolStripMenuItemReplaceMaterial_Click(object sender, EventArgs e)
        {
                //弹出批量替换主材设备窗体
            if (!m_formBatchReplaceMaterialSign)
            {
                m_formBachReplaceMaterial = new FormBachReplaceMaterial(Base.BaseData.DefineEnum.SoftType.PROJECT_EDE);
                // Remove the handlers before adding them so that a handler is never attached
                // twice.
                m_formBachReplaceMaterial.AddResourceDataEvent -= new SelectMaterialItemDelegate(this.ReplaceMaterial);
                m_formBachReplaceMaterial.FormCloseEvent -= this.LibFormClose;
                m_formBachReplaceMaterial.AddResourceDataEvent += new SelectMaterialItemDelegate(this.ReplaceMaterial);
                m_formBachReplaceMaterial.FormCloseEvent += this.LibFormClose;
                m_formBachReplaceMaterial.Show(this);
                // The flag is set only after Show returns, so if Show throws, the next click tries
                // again.
                m_formBatchReplaceMaterialSign = true;
            }
        }

        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        /// <param name="obj"></param>
        private void LibFormClose(object obj)
        {
            // Unhook this form from the closing window and allow a new one to be opened.
            FormBachReplaceMaterial fTemp = obj as FormBachReplaceMaterial;
            // The close event passes the closing window as an object. Anything that is not a
            // FormBachReplaceMaterial is ignored and leaves the flag set.
            if (fTemp != null)
            {
                fTemp.AddResourceDataEvent -= new SelectMaterialItemDelegate(this.ReplaceMaterial);
                fTemp.FormCloseEvent -= this.LibFormClose;
                m_formBatchReplaceMaterialSign = false;
                m_formBachReplaceMaterial = null;
            }
        }

        /// <summary>
        /// 替换工料机方法
        /// </summary>
        /// <param name="resourceData"></param>
        private void ReplaceMaterial(DefineEnum.QuantityType resourceType, object resourceData, bool bDoubleClick)
        {
            // Builds one template quantity from the picked library material and clones it into a
            // replace command for each quantity entity inside each selected row of the active tab.
            // All these commands are recorded as one batch, and the view is then reloaded.
            try
            {
                // Collects commands from every selected row, so one pick adds at most one entry to
                // the history.
                List<ICommand> commandList = new List<ICommand>();
                // Both branches read the pick as a ResMaterialEntity. An equipment template is
                // built from the same material fields.
                ResMaterialEntity resMaterial = resourceData as ResMaterialEntity;
                ResQuantityBaseEntity changedQuantity = null;
                // The quantity type that the window passes decides whether the template is an
                // equipment quantity or a material quantity.
                if (resourceType == DefineEnum.QuantityType.EQUIPMENT)
                {
                    changedQuantity = ChangeEquip(resMaterial);
                }
                else
                {
                    changedQuantity = ChangeMaterial(resMaterial);
                }
                // Replacement is decided by the active tab, not by the type of the chosen
                // resource, so a material can replace rows on the equipment tab.
                switch (c1DockingTabRight.SelectedTab.Text)
                {
                    // The tab text chooses the branch. Only on the material tab are equipment
                    // templates filtered by parent type.
                    case "主材列表":
                        List<ResMaterialQuantityEntityLst> list = C1FlexGridHelper.GetSelectItemList<ResMaterialQuantityEntityLst>(this.c0FlexGridExtendRight);
                        foreach (ResMaterialQuantityEntityLst lst in list)
                        {
                            // Each list row groups several quantity entities; every entity in a
                            // selected row gets its own replace command.
                            foreach (ResMaterialQuantityEntity item in lst)
                            {
                                // Each target gets its own clone so that replaced items never
                                // share one instance.
                                ResQuantityBaseEntity newItem = changedQuantity.Clone() as ResQuantityBaseEntity;
                                //如果父级为分部分项，且替换项为设备则过滤替换
                                if (item.Parent != null &&
                                    (item.Parent.GetQuantityType() == DefineEnum.QuantityType.BILL
                                    || item.Parent.GetQuantityType() == DefineEnum.QuantityType.COMBINATION)
                                    && newItem.GetQuantityType() == DefineEnum.QuantityType.EQUIPMENT)
                                {
                                    // Example: a material quantity whose parent is a BILL or
                                    // COMBINATION entry is left unchanged when the pick is
                                    // equipment. The same pick still replaces material items that
                                    // have another parent or no parent.
                                    continue;
                                }
                                // Keep the placement data of the replaced item (its design parent,
                                // formula and use of parent amount) so only the resource changes.
                                newItem.StandarDesignParent = item.StandarDesignParent;
                                newItem.Formula = item.Formula;
                                newItem.UseParentAmount = item.UseParentAmount;
                                commandList.Add(new ReplaceCommand<ResQuantityBaseEntity>(item, newItem));
                            }
                        }
                        break;
                    case "设备列表":
                        // The equipment tab has no parent-type check, so either kind of template
                        // replaces every item in the selected rows.
                        List<ResEquipmentQuantityEntityLst> equipLst = C1FlexGridHelper.GetSelectItemList<ResEquipmentQuantityEntityLst>(this.c0FlexGridExtendRight);
                        foreach (ResEquipmentQuantityEntityLst lst in equipLst)
                        {
                            foreach (ResEquipmentQuantityEntity item in lst)
                            {
                                ResQuantityBaseEntity newItem = changedQuantity.Clone() as ResQuantityBaseEntity;
                                newItem.StandarDesignParent = item.StandarDesignParent;
                                newItem.Formula = item.Formula;
                                newItem.UseParentAmount = item.UseParentAmount;
                                commandList.Add(new ReplaceCommand<ResQuantityBaseEntity>(item, newItem));
                            }
                        }
                        break;
                }
                // All replacements go into one batch command, so a single undo reverts the whole
                // replacement.
                if (commandList.Count > 0)
                {
                    // The batch is added only if something was queued. A pick with no selected
                    // rows, or with every item filtered out, leaves both the history and the
                    // IsEdit flag untouched.
                    m_commandManager.AddCommand(new BatchOperationCommand(commandList, true));
                    this.m_libManager.IsEdit = true;
                }
                // The full reload with filtering runs even when nothing was replaced.
                ShowRightData(true);
                SetControlEnable();
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("替换材料设备出错");
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// 将材料转换为材料定额
        /// </summary>
        /// <param name="resMaterial"></param>
        /// <returns></returns>
        private ResMaterialQuantityEntity ChangeMaterial(ResMaterialEntity resMaterial)
        {
            // Builds a fresh material quantity from a library material. Only these fields are
            // copied; placement fields are set later by the caller.
            ResMaterialQuantityEntity mtnq = new ResMaterialQuantityEntity();
            // Some fields map across names: CostType becomes Provider, TransferType becomes
            // TransportType, PackModulus becomes PackRate, SinglePrice becomes MarketPrice and
            // IsCaculateTax becomes TaxType.
            mtnq.Name = resMaterial.MaterialName;
            mtnq.Code = resMaterial.MaterialCode;
            mtnq.Specification = resMaterial.ItemSpec;
            mtnq.Unit = resMaterial.Unit;
            mtnq.PictureID = resMaterial.PictureID;
            mtnq.MarketPrice = resMaterial.SinglePrice;
            mtnq.Weight = resMaterial.Weight;
            mtnq.UllageRate = resMaterial.UllageRate;
            mtnq.Provider = resMaterial.CostType;
            mtnq.TransportType = resMaterial.TransferType;
            mtnq.PackRate = resMaterial.PackModulus;
            mtnq.TaxType = resMaterial.IsCaculateTax;
            return mtnq;
        }

        /// <summary>
        /// 将材料转换为设备定额
        /// </summary>
        private ResQuantityBaseEntity ChangeEquip(ResMaterialEntity resMaterial)
        {
            // Equipment keeps only name, code, supplier, price and unit from the material.
            ResEquipmentQuantityEntity equip = new ResEquipmentQuantityEntity();
            // Transport rate and the safekeeping flag are not set here, so they keep the defaults
            // of a new ResEquipmentQuantityEntity.
            equip.Name = resMaterial.MaterialName;
            equip.Code = resMaterial.MaterialCode;
            equip.Provider = resMaterial.CostType;
            equip.EquipmentMarketPrice = resMaterial.SinglePrice;
            equip.Unit = resMaterial.Unit;
            return equip;
        }
        #endregion


        #region 菜单项批量设置

        /// <summary>
        /// Sets the loss rate on every checked material row of the active grid that also matches
        /// the chosen transport type. The value comes from FormWastageChoose, which returns both a
        /// value and a transport type. The other setters use the shared UpdateBatchShowForm dialog
        /// instead.
        /// </summary>
        private void menuItemBatchSetWastage_Click(object sender, EventArgs e)
        {
            try
            {
                // "0" is the value used when the dialog gives nothing else. The batch edit only
                // runs when the dialog returns Yes, not OK.
                string model = "0";
                string strTransportType = string.Empty;
                FormWastageChoose formwastagechoose = new FormWastageChoose("损耗率");
                // An empty default-rate dictionary is passed in, so this form gives the dialog no
                // preset rates.
                formwastagechoose.DefaultWasteRate = new DictionaryExtend<string, decimal>();
                DialogResult dr = formwastagechoose.ShowDialog(this);

                if (dr == DialogResult.Yes)
                {
                    model = formwastagechoose.Value;
                    strTransportType = formwastagechoose.TransportType;
                    List<ICommand> commandLst = new List<ICommand>();
                    // The loop walks the grid rows, not the entity list. Only rows currently
                    // shown, after supplier and search filtering, can change.
                    foreach (Row row in this.c0FlexGridExtendRight.Rows)
                    {
                        // Row 0 is the header. Only rows whose Select cell is checked are changed.
                        if (row.Index == 0 || !Convert.ToBoolean(row["Select"])) continue;
                        ResMaterialQuantityEntityLst lst = row.UserData as ResMaterialQuantityEntityLst;
                        if (lst == null) continue;
                        // Rows that already hold the target rate are skipped, so no command is
                        // recorded for them.
                        if (lst.UllageRate == model.ToDecimal()) continue;
                        // "全部" applies the change to every transport type; otherwise only rows of
                        // the chosen transport type change.
                        if (strTransportType == "全部" || lst.TransportType == strTransportType)
                        {
                            // Example: checked rows with rates 0.5, 1 and 2, target "1" and
                            // transport type "全部" produce two commands, for the rows at 0.5 and 2.
                            // The row at 1 is skipped.
                            commandLst.Add(new ChangeValueCommand(this.m_changeValueOperation, lst, "UllageRate", lst.UllageRate, StringExtend.ToDecimal(model)));
                        }
                    }
                    if (commandLst.Count > 0)
                    {
                        // All changes from one click go into one batch command, and the library is
                        // marked edited only if at least one row changed.
                        m_commandManager.AddCommand(new BatchOperationCommand(commandLst, true));
                        this.m_libManager.IsEdit = true;
                    }
                    // Only values changed and the filter does not depend on them, so the current
                    // list in Tag is redrawn without reloading.
                    ShowMaterialData(this.c0FlexGridExtendRight.Tag as List<ResMaterialQuantityEntityLst>);    //只批量设置，不进行筛选，故只刷新数据提高性能
                    // The buttons are updated even when no command was added.
                    SetControlEnable();
                }
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("批量设置材料损耗率出错");
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// Same flow as the loss-rate setter, applied to the packing factor.
        /// </summary>
        private void menuItemBatchSetPackRate_Click(object sender, EventArgs e)
        {
            try
            {
                string model = "0";
                string strTransportType = string.Empty;
                FormWastageChoose formwastagechoose = new FormWastageChoose("包装系数");
                formwastagechoose.DefaultWasteRate = new DictionaryExtend<string, decimal>();
                DialogResult dr = formwastagechoose.ShowDialog(this);
                if (dr == DialogResult.Yes)
                {
                    model = formwastagechoose.Value;
                    strTransportType = formwastagechoose.TransportType;
                    List<ICommand> commandLst = new List<ICommand>();
                    foreach (Row row in this.c0FlexGridExtendRight.Rows)
                    {
                        if (row.Index == 0 || !Convert.ToBoolean(row["Select"])) continue;
                        ResMaterialQuantityEntityLst lst = row.UserData as ResMaterialQuantityEntityLst;
                        if (lst == null) continue;
                        // The values are compared after converting the dialog text to a decimal. A
                        // text that converts to the stored number therefore creates no command.
                        if (lst.PackRate == model.ToDecimal()) continue;
                        if (strTransportType == "全部" || lst.TransportType == strTransportType)
                        {
                            commandLst.Add(new ChangeValueCommand(this.m_changeValueOperation, lst, "PackRate", lst.PackRate, StringExtend.ToDecimal(model)));
                        }
                    }
                    if (commandLst.Count > 0)
                    {
                        m_commandManager.AddCommand(new BatchOperationCommand(commandLst, true));
                        this.m_libManager.IsEdit = true;
                    }
                    // Redraws the Tag list as it stands. The search box is not applied again on
                    // this path, so a view narrowed by a search goes back to the whole
                    // supplier-filtered list.
                    ShowMaterialData(this.c0FlexGridExtendRight.Tag as List<ResMaterialQuantityEntityLst>);    //只批量设置，不进行筛选，故只刷新数据提高性能
                    SetControlEnable();
                }
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("批量设置包装系数出错");
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// Sets the supplier on every checked row of either tab, using the value from the shared
        /// batch dialog.
        /// </summary>
        private void menuItemBatchSetProvider_Click(object sender, EventArgs e)
        {
            try
            {
                string model = UpdateBatchShowForm(menuItemBatchSetProvider.Text);
                // "cancel" is the marker UpdateBatchShowForm returns when the dialog is not
                // confirmed or fails.
                if (model == "cancel") return;
                List<ICommand> commandLst = new List<ICommand>();
                foreach (Row row in this.c0FlexGridExtendRight.Rows)
                {
                    // Row 0 is the header and is skipped. A row whose Select cell holds null
                    // converts to false and is skipped too.
                    if (row.Index == 0 || !Convert.ToBoolean(row["Select"])) continue;
                    // The supplier applies to both tabs. The tab text decides how the row's
                    // UserData is cast.
                    switch (c1DockingTabRight.SelectedTab.Text)
                    {
                        case "主材列表":
                            ResMaterialQuantityEntityLst materialLst = row.UserData as ResMaterialQuantityEntityLst;
                            // Rows that already have the chosen supplier produce no command.
                            if (materialLst != null && materialLst.Provider != model)
                            {
                                commandLst.Add(new ChangeValueCommand(this.m_changeValueOperation, materialLst, "Provider", materialLst.Provider, model));
                            }
                            break;
                        case "设备列表":
                            ResEquipmentQuantityEntityLst equipmentLst = row.UserData as ResEquipmentQuantityEntityLst;
                            if (equipmentLst != null && equipmentLst.Provider != model)
                            {
                                commandLst.Add(new ChangeValueCommand(this.m_changeValueOperation, equipmentLst, "Provider", equipmentLst.Provider, model));
                            }
                            break;
                    }
                }
                if (commandLst.Count > 0)
                {
                    m_commandManager.AddCommand(new BatchOperationCommand(commandLst, true));
                    this.m_libManager.IsEdit = true;
                }
                // A full reload is needed because the combo box filters on the supplier. Example:
                // with the filter on "甲供", rows set to "乙供" drop out of the view after this call.
                ShowRightData(true);
                SetControlEnable();
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("批量设置供给方出错");
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// Sets the tax type on checked material rows. Only material list rows match the cast. On
        /// the equipment tab ShowRightData hides this menu item.
        /// </summary>
        private void menuItemBatchSetTaxType_Click(object sender, EventArgs e)
        {
            try
            {
                string model = UpdateBatchShowForm(menuItemBatchSetTaxType.Text);
                if (model == "cancel") return;
                List<ICommand> commandLst = new List<ICommand>();
                foreach (Row row in this.c0FlexGridExtendRight.Rows)
                {
                    if (row.Index == 0 || !Convert.ToBoolean(row["Select"])) continue;
                    ResMaterialQuantityEntityLst materialLst = row.UserData as ResMaterialQuantityEntityLst;
                    if (materialLst == null) continue;
                    // Tax is compared as a string with the dialog text, so only an exact match
                    // skips the row.
                    if (materialLst.Tax == model) continue;
                    commandLst.Add(new ChangeValueCommand(this.m_changeValueOperation, materialLst, "Tax", materialLst.Tax, model));
                }
                if (commandLst.Count > 0)
                {
                    m_commandManager.AddCommand(new BatchOperationCommand(commandLst, true));
                    this.m_libManager.IsEdit = true;
                }
                // false reuses the list already filtered in Tag instead of reloading from the
                // catalog.
                ShowRightData(false);
                SetControlEnable();
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("批量设置计税类型出错");
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// Sets the unit weight on checked material rows, using the same decimal comparison and
        /// light redraw as the loss-rate setter.
        /// </summary>
        private void menuItemBatchSetWeight_Click(object sender, EventArgs e)
        {
            try
            {
                string model = UpdateBatchShowForm(menuItemBatchSetWeight.Text);
                if (model == "cancel") return;
                List<ICommand> commandLst = new List<ICommand>();
                foreach (Row row in this.c0FlexGridExtendRight.Rows)
                {
                    if (row.Index == 0 || !Convert.ToBoolean(row["Select"])) continue;
                    ResMaterialQuantityEntityLst materialLst = row.UserData as ResMaterialQuantityEntityLst;
                    if (materialLst == null) continue;
                    if (materialLst.Weight == model.ToDecimal()) continue;
                    commandLst.Add(new ChangeValueCommand(this.m_changeValueOperation, materialLst, "Weight", materialLst.Weight, StringExtend.ToDecimal(model)));
                }
                if (commandLst.Count > 0)
                {
                    m_commandManager.AddCommand(new BatchOperationCommand(commandLst, true));
                    this.m_libManager.IsEdit = true;
                }
                ShowMaterialData(this.c0FlexGridExtendRight.Tag as List<ResMaterialQuantityEntityLst>);    //只批量设置，不进行筛选，故只刷新数据提高性能
                SetControlEnable();
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("批量设置单重出错");
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// Sets the transport type on checked material rows. The value is compared and stored as
        /// plain text from the dialog.
        /// </summary>
        private void menuItemBatchSetTransportType_Click(object sender, EventArgs e)
        {
            try
            {
                string model = UpdateBatchShowForm(menuItemBatchSetTransportType.Text);
                if (model == "cancel") return;
                List<ICommand> commandLst = new List<ICommand>();
                foreach (Row row in this.c0FlexGridExtendRight.Rows)
                {
                    if (row.Index == 0 || !Convert.ToBoolean(row["Select"])) continue;
                    ResMaterialQuantityEntityLst materialLst = row.UserData as ResMaterialQuantityEntityLst;
                    if (materialLst == null) continue;
                    // An exact string match skips the row, so an unchanged transport type records
                    // no command.
                    if (materialLst.TransportType == model) continue;
                    commandLst.Add(new ChangeValueCommand(this.m_changeValueOperation, materialLst, "TransportType", materialLst.TransportType, model));
                }
                if (commandLst.Count > 0)
                {
                    m_commandManager.AddCommand(new BatchOperationCommand(commandLst, true));
                    this.m_libManager.IsEdit = true;
                }
                // The supplier filter does not use transport type, but the view is still fully
                // reloaded here.
                ShowRightData(true);
                SetControlEnable();
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("批量设置运输类型出错");
                PopMessage.WriteLog(ex);
            }
        }
        
        /// <summary>
        /// Equipment counterpart of the loss-rate setter. It sets EquipmentTransportMixRate on
        /// checked equipment rows and is the only batch item that ShowRightData shows on the
        /// equipment tab alone.
        /// </summary>
        private void menuItemBatchSetTransportRate_Click(object sender, EventArgs e)
        {
            try
            {
                string model = UpdateBatchShowForm(menuItemBatchSetTransportRate.Text);
                if (model == "cancel") return;
                List<ICommand> commandLst = new List<ICommand>();
                foreach (Row row in this.c0FlexGridExtendRight.Rows)
                {
                    if (row.Index == 0 || !Convert.ToBoolean(row["Select"])) continue;
                    ResEquipmentQuantityEntityLst equipmentLst = row.UserData as ResEquipmentQuantityEntityLst;
                    if (equipmentLst == null) continue;
                    if (equipmentLst.EquipmentTransportMixRate == model.ToDecimal()) continue;
                    commandLst.Add(new ChangeValueCommand(this.m_changeValueOperation, equipmentLst, "EquipmentTransportMixRate", equipmentLst.EquipmentTransportMixRate, StringExtend.ToDecimal(model)));
                }
                if (commandLst.Count > 0)
                {
                    m_commandManager.AddCommand(new BatchOperationCommand(commandLst, true));
                    this.m_libManager.IsEdit = true;
                }
                // The light redraw uses the equipment Tag list. As with the material setters, the
                // search box is not applied again here.
                ShowEquipmentData(this.c0FlexGridExtendRight.Tag as List<ResEquipmentQuantityEntityLst>);    //只批量设置，不进行筛选，故只刷新数据提高性能
                SetControlEnable();
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("批量设置运杂费出错");
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// Sets the distribution-fee flag on checked material rows.
        /// </summary>
        private void menuItemBatchSetTranPortFee_Click(object sender, EventArgs e)
        {
            try
            {
                string model = UpdateBatchShowForm(menuItemBatchSetTranPortFee.Text);
                if (model == "cancel") return;
                // The dialog returns text; only "计取" means true, and any other text means false.
                bool value = model == "计取";
                List<ICommand> commandLst = new List<ICommand>();
                foreach (Row row in this.c0FlexGridExtendRight.Rows)
                {
                    if (row.Index == 0 || !Convert.ToBoolean(row["Select"])) continue;
                    ResMaterialQuantityEntityLst materialLst = row.UserData as ResMaterialQuantityEntityLst;
                    if (materialLst == null) continue;
                    // Example: choosing "计取" with three checked rows, one of them already true,
                    // records two commands.
                    if (materialLst.IsTranPort == value) continue;
                    commandLst.Add(new ChangeValueCommand(this.m_changeValueOperation, materialLst, "IsTranPort", materialLst.IsTranPort, value));
                }
                if (commandLst.Count > 0)
                {
                    m_commandManager.AddCommand(new BatchOperationCommand(commandLst, true));
                    this.m_libManager.IsEdit = true;
                }
                ShowMaterialData(this.c0FlexGridExtendRight.Tag as List<ResMaterialQuantityEntityLst>);    //只批量设置，不进行筛选，故只刷新数据提高性能
                SetControlEnable();
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("批量设置配送费出错");
                PopMessage.WriteLog(ex);
            }

        }

        /// <summary>
        /// Sets the custody-fee flag on checked material rows in the same way as the
        /// distribution-fee setter.
        /// </summary>
        private void menuItemBatchSetCustodyFee_Click(object sender, EventArgs e)
        {
            try
            {
                string model = UpdateBatchShowForm(menuItemBatchSetCustodyFee.Text);
                if (model == "cancel") return;
                bool value = model == "计取";
                List<ICommand> commandLst = new List<ICommand>();
                foreach (Row row in this.c0FlexGridExtendRight.Rows)
                {
                    if (row.Index == 0 || !Convert.ToBoolean(row["Select"])) continue;
                    ResMaterialQuantityEntityLst materialLst = row.UserData as ResMaterialQuantityEntityLst;
                    if (materialLst == null) continue;
                    if (materialLst.IsCalculateCustodyFee == value) continue;
                    commandLst.Add(new ChangeValueCommand(this.m_changeValueOperation, materialLst, "IsCalculateCustodyFee", materialLst.IsCalculateCustodyFee, value));
                }
                if (commandLst.Count > 0)
                {
                    m_commandManager.AddCommand(new BatchOperationCommand(commandLst, true));
                    this.m_libManager.IsEdit = true;
                }
                ShowMaterialData(this.c0FlexGridExtendRight.Tag as List<ResMaterialQuantityEntityLst>);    //只批量设置，不进行筛选，故只刷新数据提高性能
                SetControlEnable();
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("批量设置采保费出错");
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// Sets the unloading-and-safekeeping flag on either tab. Each entity type uses a different
        /// property name, and the view is then fully reloaded.
        /// </summary>
        private void menuItemBatchSetSafeKeepingFee_Click(object sender, EventArgs e)
        {
            try
            {
                string model = UpdateBatchShowForm(menuItemBatchSetSafeKeepingFee.Text);
                if (model == "cancel") return;
                bool value = model == "计取";
                List<ICommand> commandLst = new List<ICommand>();
                foreach (Row row in this.c0FlexGridExtendRight.Rows)
                {
                    if (row.Index == 0 || !Convert.ToBoolean(row["Select"])) continue;
                    switch (c1DockingTabRight.SelectedTab.Text)
                    {
                        case "主材列表":
                            ResMaterialQuantityEntityLst materialLst = row.UserData as ResMaterialQuantityEntityLst;
                            // Inside the switch, continue moves on to the next grid row without
                            // reaching break.
                            if (materialLst == null) continue;
                            if (materialLst.IsMaterialSafekeepingFee == value) continue;
                            commandLst.Add(new ChangeValueCommand(this.m_changeValueOperation, materialLst, "IsMaterialSafekeepingFee", materialLst.IsMaterialSafekeepingFee, value));
                            break;
                        case "设备列表":
                            ResEquipmentQuantityEntityLst equipmentLst = row.UserData as ResEquipmentQuantityEntityLst;
                            if (equipmentLst == null) continue;
                            if (equipmentLst.IsEquipmentSafeKeepingFee == value) continue;
                            commandLst.Add(new ChangeValueCommand(this.m_changeValueOperation, equipmentLst, "IsEquipmentSafeKeepingFee", equipmentLst.IsEquipmentSafeKeepingFee, value));
                            break;
                    }
                }
                if (commandLst.Count > 0)
                {
                    m_commandManager.AddCommand(new BatchOperationCommand(commandLst, true));
                    this.m_libManager.IsEdit = true;
                }
                ShowRightData(true);
                SetControlEnable();
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("批量设置采保费出错");
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// Sets the drawing number on checked material rows. The dialog text is compared and stored
        /// as a string.
        /// </summary>
        private void menuItemBatchSetPictureID_Click(object sender, EventArgs e)
        {
            try
            {
                string model = UpdateBatchShowForm(menuItemBatchSetPictureID.Text);
                if (model == "cancel") return;
                List<ICommand> commandLst = new List<ICommand>();
                foreach (Row row in this.c0FlexGridExtendRight.Rows)
                {
                    if (row.Index == 0 || !Convert.ToBoolean(row["Select"])) continue;
                    ResMaterialQuantityEntityLst materialLst = row.UserData as ResMaterialQuantityEntityLst;
                    if (materialLst == null) continue;
                    if (materialLst.PictureID == model) continue;
                    commandLst.Add(new ChangeValueCommand(this.m_changeValueOperation, materialLst, "PictureID", materialLst.PictureID, model));
                }
                if (commandLst.Count > 0)
                {
                    m_commandManager.AddCommand(new BatchOperationCommand(commandLst, true));
                    this.m_libManager.IsEdit = true;
                }
                ShowRightData(true);
                SetControlEnable();
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("批量设置图号出错");
                PopMessage.WriteLog(ex);
            }
        }
        
        /// <summary>
        /// 设置状态栏是否可用
        /// </summary>
        private void SetControlEnable()
        {
            // Undo and Redo buttons follow the command stack depth after every change.
            c1ButtonUndo.Enabled = m_commandManager.UndoCount > 0;
            c1ButtonRedo.Enabled = m_commandManager.RedoCount > 0;
        }
        #endregion

        #region 自定义函数

        /// <summary>
        /// 初始化材料设备列表
        /// </summary>
        /// <param name="flexGrid"></param>
        private void InitMaterialColumn(C1FlexGrid flexGrid)
        {
            // Defines the 18 material columns by index. Names such as UllageRate or PackRate are
            // also passed to ChangeValueCommand as property names, so a column name has to match
            // the entity property it edits.
            int index = 0;
            // The column count must match the indices set below (0 to 17). Column names are used
            // as keys by the row code and the edit commands.
            flexGrid.Cols.Count = 18;
            //序号
            flexGrid.Cols[index].Name = "Num";
            flexGrid.Cols[index].Caption = "";
            flexGrid.Cols[index].AllowEditing = false;
            flexGrid.Cols[index].Width = 30;
            flexGrid.Cols[index].DataType = typeof(decimal);
            flexGrid.Cols[index].AllowSorting = false;

            //选择
            index = 1;
            // Select is a bool column, so the grid draws it as a checkbox. AfterEdit handles it on
            // a separate path, and the batch handlers act only on rows where it is true.
            flexGrid.Cols[index].Name = "Select";
            flexGrid.Cols[index].Caption = "选择";
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 60;
            flexGrid.Cols[index].DataType = typeof(bool);
            flexGrid.Cols[index].AllowSorting = false;

            //供应方
            index = 2;
            flexGrid.Cols[index].Name = "Provider";
            flexGrid.Cols[index].Caption = "供应方";
            // The DataMap makes the cell show and offer the entries of the supplier list instead
            // of free text.
            flexGrid.Cols[index].DataMap = GlobalVariables.Instance().GetSupperType();
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 60;
            flexGrid.Cols[index].DataType = typeof(string);
            flexGrid.Cols[index].AllowSorting = false;

            //计税类型
            index = 3;
            // Named Tax, which matches the entity property read in ShowMaterialData and the
            // special case for Tax in AfterEdit.
            flexGrid.Cols[index].Name = "Tax";
            flexGrid.Cols[index].Caption = "计税类型";
            flexGrid.Cols[index].DataMap = GlobalVariables.Instance().GetMaterialTaxType();
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 60;
            flexGrid.Cols[index].DataType = typeof(string);
            flexGrid.Cols[index].AllowSorting = false;

            //编码
            index = 4;
            flexGrid.Cols[index].Name = "Code";
            flexGrid.Cols[index].Caption = "编号";
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 100;
            flexGrid.Cols[index].DataType = typeof(string);
            flexGrid.Cols[index].AllowSorting = false;

            //名称
            index = 5;
            flexGrid.Cols[index].Name = "Name";
            flexGrid.Cols[index].Caption = "名称";
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 200;
            flexGrid.Cols[index].DataType = typeof(string);
            flexGrid.Cols[index].AllowSorting = false;

            //推荐规格型号
            index = 6;
            flexGrid.Cols[index].Name = "Specification";
            flexGrid.Cols[index].Caption = "推荐规格型号";
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 200;
            flexGrid.Cols[index].DataType = typeof(string);
            flexGrid.Cols[index].AllowSorting = false;

            //单位
            index = 7;
            flexGrid.Cols[index].Name = "Unit";
            flexGrid.Cols[index].Caption = "单位";
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 50;
            flexGrid.Cols[index].DataType = typeof(string);
            flexGrid.Cols[index].AllowSorting = false;

            //市场价
            index = 8;
            flexGrid.Cols[index].Name = "MarketPrice";
            flexGrid.Cols[index].Caption = "市场价";
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 70;
            flexGrid.Cols[index].DataType = typeof(decimal);
            flexGrid.Cols[index].AllowSorting = false;

            //运输类型
            index = 9;
            flexGrid.Cols[index].Name = "TransportType";
            flexGrid.Cols[index].Caption = "运输类型";
            flexGrid.Cols[index].DataMap = GlobalVariables.Instance().GetTransportType();
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 200;
            flexGrid.Cols[index].DataType = typeof(string);
            flexGrid.Cols[index].AllowSorting = false;

            //损耗率/增值率
            index = 10;
            flexGrid.Cols[index].Name = "UllageRate";
            flexGrid.Cols[index].Caption = "损耗率";
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 70;
            flexGrid.Cols[index].DataType = typeof(decimal);
            flexGrid.Cols[index].AllowSorting = false;

            //包装系数
            index = 11;
            flexGrid.Cols[index].Name = "PackRate";
            flexGrid.Cols[index].Caption = "包装系数";
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 70;
            flexGrid.Cols[index].DataType = typeof(decimal);
            flexGrid.Cols[index].AllowSorting = false;

            //单重/重量（吨）
            index = 12;
            flexGrid.Cols[index].Name = "Weight";
            flexGrid.Cols[index].Caption = "单重";
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 70;
            flexGrid.Cols[index].DataType = typeof(decimal);
            flexGrid.Cols[index].AllowSorting = false;

            index = 13;
            flexGrid.Cols[index].Name = "IsTranPort";
            flexGrid.Cols[index].Caption = "配送费";
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 45;
            flexGrid.Cols[index].DataType = typeof(bool);
            flexGrid.Cols[index].AllowSorting = false;

            index = 14;
            flexGrid.Cols[index].Name = "IsCalculateCustodyFee";
            flexGrid.Cols[index].Caption = "采保费";
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 45;
            flexGrid.Cols[index].DataType = typeof(bool);
            flexGrid.Cols[index].AllowSorting = false;

            index = 15;
            flexGrid.Cols[index].Name = "IsMaterialSafekeepingFee";
            flexGrid.Cols[index].Caption = "卸车保管费";
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 70;
            flexGrid.Cols[index].DataType = typeof(bool);
            flexGrid.Cols[index].AllowSorting = false;

            index = 16;
            flexGrid.Cols[index].Name = "PictureID";
            flexGrid.Cols[index].Caption = "图号";
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 100;
            flexGrid.Cols[index].DataType = typeof(string);
            flexGrid.Cols[index].AllowSorting = false;

            index = 17;
            flexGrid.Cols[index].Name = "Tenderlevel";
            flexGrid.Cols[index].Caption = "招标级别";
            flexGrid.Cols[index].DataMap = GetTenderDictionary();
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 70;
            flexGrid.Cols[index].DataType = typeof(string);
            // Tenderlevel is the only column with sorting allowed.
            flexGrid.Cols[index].AllowSorting = true;
            C0FlexGridExtend.SetStyle(flexGrid);
            //固定几列
            flexGrid.Cols.Fixed = 1;
            flexGrid.Cols.Frozen = 5;
            flexGrid.AllowFreezing = AllowFreezingEnum.Columns;
            C1FlexGridHelper.UnlockSorting(flexGrid);       /*皮子设置 */
        }

        /// <summary>
        /// 初始化右侧的设备列表
        /// </summary>
        /// <param name="flexGrid"></param>
        private void InitEquipmentColumn(C1FlexGrid flexGrid)
        {
            // Same scheme as the material grid, with 11 columns. The price column is named
            // EquipmentMarketPrice to match the equipment entity.
            int index = 0;
            flexGrid.Cols.Count = 11;
            //序号
            flexGrid.Cols[index].Name = "Num";
            flexGrid.Cols[index].Caption = "";
            flexGrid.Cols[index].AllowEditing = false;
            flexGrid.Cols[index].Width = 30;
            flexGrid.Cols[index].DataType = typeof(decimal);
            flexGrid.Cols[index].AllowSorting = false;

            //选择
            index = 1;
            flexGrid.Cols[index].Name = "Select";
            flexGrid.Cols[index].Caption = "选择";
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 60;
            flexGrid.Cols[index].DataType = typeof(bool);

            //供应方
            index = 2;
            flexGrid.Cols[index].Name = "Provider";
            flexGrid.Cols[index].Caption = "供应方";
            flexGrid.Cols[index].DataMap = GlobalVariables.Instance().GetSupperType();
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 60;
            flexGrid.Cols[index].DataType = typeof(string);
            flexGrid.Cols[index].AllowSorting = false;

            //编码
            index = 3;
            flexGrid.Cols[index].Name = "Code";
            flexGrid.Cols[index].Caption = "编号";
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 100;
            flexGrid.Cols[index].DataType = typeof(string);
            flexGrid.Cols[index].AllowSorting = false;

            //名称
            index = 4;
            flexGrid.Cols[index].Name = "Name";
            flexGrid.Cols[index].Caption = "名称";
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 200;
            flexGrid.Cols[index].DataType = typeof(string);
            flexGrid.Cols[index].AllowSorting = false;

            //推荐规格型号
            index = 5;
            flexGrid.Cols[index].Name = "Specification";
            flexGrid.Cols[index].Caption = "推荐规格型号";
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 200;
            flexGrid.Cols[index].DataType = typeof(string);
            flexGrid.Cols[index].AllowSorting = false;

            //单位
            index = 6;
            flexGrid.Cols[index].Name = "Unit";
            flexGrid.Cols[index].Caption = "单位";
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 50;
            flexGrid.Cols[index].DataType = typeof(string);
            flexGrid.Cols[index].AllowSorting = false;

            //市场价
            index = 7;
            flexGrid.Cols[index].Name = "EquipmentMarketPrice";
            flexGrid.Cols[index].Caption = "市场价";
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 70;
            flexGrid.Cols[index].DataType = typeof(decimal);
            flexGrid.Cols[index].AllowSorting = false;

            //运杂费率
            index = 8;
            flexGrid.Cols[index].Name = "EquipmentTransportMixRate";
            flexGrid.Cols[index].Caption = "运杂费率";
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 70;
            flexGrid.Cols[index].DataType = typeof(decimal);
            flexGrid.Cols[index].AllowSorting = false;

            //卸车保管费
            index = 9;
            flexGrid.Cols[index].Name = "IsEquipmentSafeKeepingFee";
            flexGrid.Cols[index].Caption = "卸车保管费";
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 70;
            flexGrid.Cols[index].DataType = typeof(bool);
            flexGrid.Cols[index].AllowSorting = false;

            //招标级别
            index = 10;
            flexGrid.Cols[index].Name = "Tenderlevel";
            flexGrid.Cols[index].Caption = "招标级别";
            flexGrid.Cols[index].DataMap = GetTenderDictionary();
            flexGrid.Cols[index].AllowEditing = true;
            flexGrid.Cols[index].Width = 70;
            flexGrid.Cols[index].DataType = typeof(string);
            flexGrid.Cols[index].AllowSorting = true;
            C0FlexGridExtend.SetStyle(flexGrid);
            //固定几列
            flexGrid.Cols.Fixed = 1;
            // Frozen = 4 keeps Select, Provider, Code and Name in place after the fixed Num
            // column.
            flexGrid.Cols.Frozen = 4;
            flexGrid.AllowFreezing = AllowFreezingEnum.Columns;
            C1FlexGridHelper.UnlockSorting(flexGrid);       /*皮子设置 */
        }

        /// <summary>
        /// Keys equal values, so the grid stores the same text it shows. A new dictionary is built
        /// on every call, so the two grids get separate maps.
        /// </summary>
        public ListDictionary GetTenderDictionary()
        {
            // The empty entry lets a row have no tender level.
            return new ListDictionary() { { "", "" }, { "一级", "一级" }, { "二级", "二级" }, { "三级", "三级" } };
        }

        /// <summary>
        /// 清除当前flexgrid数据
        /// </summary>
        private void ClearData()
        {
            //材料
            this.c0FlexGridExtendMaterial.Tag = null;
            // Setting Rows.Count to 1 keeps only the header row. Clearing Tag also drops the list
            // that the light refreshes would redraw.
            this.c0FlexGridExtendMaterial.Rows.Count = 1;
            //设备
            this.c0FlexGridExtendEquipment.Tag = null;
            this.c0FlexGridExtendEquipment.Rows.Count = 1;
        }

        #region 数据赋值

        /// <summary>
        /// 根据选项卡显示控件
        /// </summary>
        private void ShowRightData(bool initData)
        {
            // Picks the grid for the active tab and reloads its rows from the catalog. When
            // initData is false, the list already kept in the grid's Tag is shown instead.
            switch (c1DockingTabRight.SelectedTab.Text)
            {
                case "主材列表":
                    // Every later handler reads c0FlexGridExtendRight, so this assignment makes
                    // the edit and menu handlers act on the material grid.
                    this.c0FlexGridExtendRight = c0FlexGridExtendMaterial;
                    // The list is read fresh from the catalog on every call, so edits made through
                    // commands show up here.
                    m_materialLstList = CommonEditFunction.GetResMaterial(this.m_libManager.CatalogRoot);
                    // When initData is false, the Tag list replaces the catalog read above, and
                    // the supplier filter does not run again.
                    if (initData)
                    {
                        switch (comboBoxColumnFilter.Text)
                        {
                            // Only these two values narrow the list; any other combo box text
                            // keeps every entry. Example: with "甲供" chosen and providers [甲供, 乙供,
                            // 甲供], the loop visits i = 2, 1, 0 and removes only index 1.
                            case "甲供":
                            case "乙供":
                                // Remove from the end so that removing an item does not shift the
                                // indices still to be visited.
                                for (int i = m_materialLstList.Count - 1; i >= 0; i--)
                                {
                                    ResMaterialQuantityEntityLst lst = m_materialLstList[i];
                                    if (lst.Provider != comboBoxColumnFilter.Text)
                                    {
                                        m_materialLstList.Remove(lst);
                                    }
                                }
                                break;
                        }
                        // Tag holds the filtered list and is the source for the later light
                        // refreshes.
                        this.c0FlexGridExtendRight.Tag = m_materialLstList;
                    }
                    else
                    {
                        m_materialLstList = this.c0FlexGridExtendRight.Tag as List<ResMaterialQuantityEntityLst>;
                    }
                    ShowMaterialData(m_materialLstList);
                    c1ButtonFind_Click(null, null);             /*显示完毕后主动触发过滤按钮，实现过滤 */

                    // Every control in the menu panel is enabled again on each refresh.
                    foreach (var item in flowLayoutPanelMenu.Controls)
                    {
                        Control control = (Control)item;
                        control.Enabled = true;
                    }
                    flowLayoutPanelMenu.Enabled = true;
                    menuItemBatchSetWastage.Visible = true;
                    menuItemBatchSetTaxType.Visible = true;
                    menuItemBatchSetWeight.Visible = true;
                    menuItemBatchSetTransportType.Visible = true;
                    // On this tab every listed batch item except the transport-rate item is shown.
                    // The supplier, safekeeping and tender-level items are not changed here, so
                    // they stay visible on both tabs.
                    menuItemBatchSetTransportRate.Visible = false;
                    menuItemBatchSetCustodyFee.Visible = true;
                    menuItemBatchSetTranPortFee.Visible = true;
                    menuItemBatchSetPictureID.Visible = true;
                    menuItemBatchSetPackRate.Visible = true;

                    break;
                case "设备列表":
                    this.c0FlexGridExtendRight = c0FlexGridExtendEquipment;
                    m_equipmentLstList = CommonEditFunction.GetResEquipment(this.m_libManager.CatalogRoot);
                    if (initData)
                    {
                        switch (comboBoxColumnFilter.Text)
                        {
                            case "甲供":
                            case "乙供":
                                for (int i = m_equipmentLstList.Count - 1; i >= 0; i--)
                                {
                                    ResEquipmentQuantityEntityLst lst = m_equipmentLstList[i];
                                    if (lst.Provider != comboBoxColumnFilter.Text)
                                    {
                                        m_equipmentLstList.Remove(lst);
                                    }
                                }
                                break;
                        }
                        this.c0FlexGridExtendRight.Tag = m_equipmentLstList;
                    }
                    else
                    {
                        m_equipmentLstList = this.c0FlexGridExtendRight.Tag as List<ResEquipmentQuantityEntityLst>;
                    }
                    ShowEquipmentData(m_equipmentLstList);
                    c1ButtonFind_Click(null, null);             /*显示完毕后主动触发过滤按钮，实现过滤 */

                    foreach (var item in flowLayoutPanelMenu.Controls)
                    {
                        Control control = (Control)item;
                        control.Enabled = true;
                    }
                    flowLayoutPanelMenu.Enabled = true;
                    // The equipment tab shows the opposite set: of the items listed here, only the
                    // transport-rate item is visible.
                    menuItemBatchSetWastage.Visible = false;
                    menuItemBatchSetTaxType.Visible = false;
                    menuItemBatchSetWeight.Visible = false;
                    menuItemBatchSetTransportType.Visible = false;
                    menuItemBatchSetTransportRate.Visible = true;
                    menuItemBatchSetCustodyFee.Visible = false;
                    menuItemBatchSetTranPortFee.Visible = false;
                    menuItemBatchSetPictureID.Visible = false;
                    menuItemBatchSetPackRate.Visible = false;
                    break;
                // A tab with any other text leaves c0FlexGridExtendRight and both lists as they
                // were. Only the buttons are updated.
                default:
                    break;
            }
            SetControlEnable();
        }
        /// <summary>
        /// 显示右侧数据
        /// </summary>
        /// <param name="lst">右侧数据</param>
        private void ShowMaterialData(List<ResMaterialQuantityEntityLst> lst)
        {
            // Save the sort column before rebuilding, because resetting the rows loses the order.
            SortFlags sortType = SortFlags.Ascending;
            int sortColumn = -1;
            if (this.c0FlexGridExtendRight.SortColumn != null)
            {
                sortType = this.c0FlexGridExtendRight.SortColumn.Sort;             /*获取排序列 */
                sortColumn = this.c0FlexGridExtendRight.SortColumn.Index;
            }

            // Checked states are saved by row content before the rows are cleared, then applied
            // again to the rebuilt rows.
            Dictionary<string, bool> dicSelectStatus = RecordSelectStatus();    /* 对可见列记录选择状态 */

            // BeginUpdate and EndUpdate stop repainting while all the rows are rebuilt.
            this.c0FlexGridExtendRight.BeginUpdate();
            this.c0FlexGridExtendRight.Rows.Count = 1;                   //将初始化标题序列
            // The header checkbox is reset because the rows are rebuilt.
            this.c0FlexGridExtendRight.SetCellCheck(0, 1, CheckEnum.Unchecked);
            // lst must not be null. When the grid's Tag holds no list, the callers that pass the
            // Tag pass null here.
            foreach (ResMaterialQuantityEntityLst item in lst)
            {
                // Empty lists are skipped, so the row number counts only rows that are shown.
                if (item.Count == 0) continue;          //材料中只有一个工料机，因此最多有一个，这里判断为0则所有的也没有了
                Row row = this.c0FlexGridExtendRight.Rows.Insert(this.c0FlexGridExtendRight.Rows.Count);
                row.UserData = item;
                // Num is read after the insert, so the first data row gets 1, because Count is 2
                // once the header is included.
                row["Num"] = this.c0FlexGridExtendRight.Rows.Count - 1;
                row["Provider"] = item.Provider;
                row["Tax"] = item.Tax;
                row["Code"] = item.Code;
                row["Name"] = item.Name;
                row["Specification"] = item.Specification;
                row["Unit"] = item.Unit;
                row["MarketPrice"] = item.MarketPrice;
                row["UllageRate"] = item.UllageRate;
                row["PackRate"] = item.PackRate;
                row["TransportType"] = item.TransportType;
                row["Weight"] = item.Weight;
                row["IsTranPort"] = item.IsTranPort;
                row["IsCalculateCustodyFee"] = item.IsCalculateCustodyFee;
                row["IsMaterialSafekeepingFee"] = item.IsMaterialSafekeepingFee;
                row["PictureID"] = item.PictureID;

                // Select is set last because QuerySelectStatus builds the key from the Provider,
                // Code, Name, Specification and Unit cells, which must already hold this row's
                // values.
                row["Tenderlevel"] = item.Tenderlevel;

                // Only rows that are new to the grid come up checked; rows seen before keep their
                // earlier state.
                row["Select"] = this.QuerySelectStatus(dicSelectStatus, row.Index);         /*设置选择列 */

            }

            //排序
            if (sortColumn != -1)//完成排序
            {
                // Sorting happens after numbering, so each row keeps its Num from the insert
                // order, and Num can appear out of order after the sort.
                this.c0FlexGridExtendRight.Sort(sortType, sortColumn);
            }
            if (dicSelectStatus != null)
            {
                dicSelectStatus.Clear();
                dicSelectStatus = null;
            }
            this.c0FlexGridExtendRight.EndUpdate();
        }

        /// <summary>
        /// 显示右侧数据
        /// </summary>
        /// <param name="lst">右侧数据</param>
        private void ShowEquipmentData(List<ResEquipmentQuantityEntityLst> lst)
        {
            // Same steps as ShowMaterialData for the equipment columns: save the sort, record the
            // checked states, rebuild, restore the states, then sort again.
            SortFlags sortType = SortFlags.Ascending;
            int sortColumn = -1;
            if (this.c0FlexGridExtendRight.SortColumn != null)
            {
                sortType = this.c0FlexGridExtendRight.SortColumn.Sort;             /*获取排序列 */
                sortColumn = this.c0FlexGridExtendRight.SortColumn.Index;
            }
            Dictionary<string, bool> dicSelectStatus = RecordSelectStatus();    /* 对可见列记录选择状态 */
            this.c0FlexGridExtendRight.BeginUpdate();
            this.c0FlexGridExtendRight.Rows.Count = 1;                   //将初始化标题序列
            this.c0FlexGridExtendRight.SetCellCheck(0, 1, CheckEnum.Unchecked);
            foreach (ResEquipmentQuantityEntityLst item in lst)
            {
                if (item.Count == 0) continue;          //材料中只有一个工料机，因此最多有一个，这里判断为0则所有的也没有了
                Row row = this.c0FlexGridExtendRight.Rows.Insert(this.c0FlexGridExtendRight.Rows.Count);
                row.UserData = item;
                row["Num"] = this.c0FlexGridExtendRight.Rows.Count - 1;
                row["Provider"] = item.Provider;
                row["Code"] = item.Code;
                row["Name"] = item.Name;
                row["Specification"] = item.Specification;
                row["Unit"] = item.Unit;
                row["EquipmentMarketPrice"] = item.EquipmentMarketPrice;
                row["EquipmentTransportMixRate"] = item.EquipmentTransportMixRate;
                row["IsEquipmentSafeKeepingFee"] = item.IsEquipmentSafeKeepingFee;
                row["Tenderlevel"] = item.Tenderlevel;

                row["Select"] = this.QuerySelectStatus(dicSelectStatus, row.Index);         /*设置选择列 */
            }
            //排序
            if (sortColumn != -1)//完成排序
            {
                this.c0FlexGridExtendRight.Sort(sortType, sortColumn);
            }
            if (dicSelectStatus != null)
            {
                dicSelectStatus.Clear();
                dicSelectStatus = null;
            }
            this.c0FlexGridExtendRight.EndUpdate();
        }
        #endregion

        /// <summary>
        /// 统一批量改变弹出窗口
        /// </summary>
        /// <returns></returns>
        private string UpdateBatchShowForm(string strshowMode)
        {
            // Opens the shared batch dialog on the tab named by strshowMode, which callers pass as
            // their menu item text, and returns the chosen value as text. If creating or showing
            // the dialog throws, the exception is swallowed and "cancel" is returned, so callers
            // just return.
            try
            {
                FormMaterialUpdateBatch form = new FormMaterialUpdateBatch();
                form.SelectTabToShow(strshowMode);
                form.Text = "批量设置" + strshowMode;
                DialogResult result = form.ShowDialog(this);
                // Only OK counts as confirmation. The value is returned without any check of its
                // format, and each caller converts it as it needs.
                if (result == DialogResult.OK)
                {
                    // The library is marked as edited as soon as the dialog is confirmed, even if
                    // no row then changes.
                    this.m_libManager.IsEdit = true;
                    return form.UpdateValue;
                }
                else
                {
                    // "cancel" is the marker value; callers check for it by string.
                    return "cancel";
                }
            }
            catch
            {
                return "cancel";
            }
        }

        /// <summary>
        /// 删除关联记录
        /// </summary>
        public void ClearCommandManager()
        {
            // Empties the undo history. The null check covers a call made before the load handler
            // has created the manager.
            if (null == m_commandManager)
            {
                return;
            }
            m_commandManager.ClearCommand();
        }

        /// <summary>
        /// 窗体卸载
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Event removal errors are swallowed so that tearing down the window always goes on to
            // release the tooltip.
            base.OnHandleDestroyed(e);
            // Events are detached after the base handling has run, and the tooltip is released
            // after that.
            try
            {
                RemoveAllEvent();
            }
            catch (System.Exception)
            {
            }
            if (m_buttonToTip != null)
            {
                m_buttonToTip.Dispose();
                m_buttonToTip = null;
            }
        }

        /// <summary>
        /// 注销事件
        /// </summary>
        private void RemoveAllEvent()
        {
            // Each handler is detached with a new delegate, which matches the attached one because
            // delegates for the same method and target compare equal. Removing a handler that was
            // never attached does nothing.
            this.c1DockingTabRight.SelectedIndexChanged -= new System.EventHandler(this.c1DockingTabRight_SelectedIndexChanged);
            this.c0FlexGridExtendMaterial.BeforeEdit -= new RowColEventHandler(this.c0FlexGridExtendRight_BeforeEdit);
            this.c0FlexGridExtendMaterial.AfterEdit -= new RowColEventHandler(this.c0FlexGridExtendRight_AfterEdit);
            this.ToolStripMenuItemReplaceMaterial.Click -= new EventHandler(this.ToolStripMenuItemReplaceMaterial_Click);
            this.c0FlexGridExtendEquipment.BeforeEdit -= new RowColEventHandler(this.c0FlexGridExtendRight_BeforeEdit);
            this.c0FlexGridExtendEquipment.AfterEdit -= new RowColEventHandler(this.c0FlexGridExtendRight_AfterEdit);

            this.c1ButtonUndo.Click -= new System.EventHandler(this.c1ButtonUndo_Click);
            this.c1ButtonRedo.Click -= new System.EventHandler(this.c1ButtonRedo_Click);


            this.comboBoxColumnFilter.SelectedIndexChanged -= new EventHandler(this.comboBoxColumnFilter_SelectedIndexChanged);

            this.menuItemBatchSetProvider.Click -= new System.EventHandler(this.menuItemBatchSetProvider_Click);
            this.menuItemBatchSetTaxType.Click -= new System.EventHandler(this.menuItemBatchSetTaxType_Click);
            this.menuItemBatchSetWeight.Click -= new System.EventHandler(this.menuItemBatchSetWeight_Click);
            this.menuItemBatchSetTransportType.Click -= new System.EventHandler(this.menuItemBatchSetTransportType_Click);
            this.menuItemBatchSetTransportRate.Click -= new System.EventHandler(this.menuItemBatchSetTransportRate_Click);
            this.menuItemBatchSetWastage.Click -= new EventHandler(this.menuItemBatchSetWastage_Click);
            this.menuItemBatchSetTranPortFee.Click -= new System.EventHandler(this.menuItemBatchSetTranPortFee_Click);
            this.menuItemBatchSetCustodyFee.Click -= new System.EventHandler(this.menuItemBatchSetCustodyFee_Click);
            // Load is detached as well, matching the handler that the constructor attached.
            this.Load -= new System.EventHandler(UserConrolMaterialAnalysis_Load);
        }

        #region 记录选择状态相关

        /// <summary>
        /// 用户定义主键
        /// </summary>
        /// <returns></returns>
        private string GetRowKey(int iRow)
        {
            // The key joins several visible cells with a char 1 separator. Rows with the same
            // values in those cells share a key and so share one checked state.
            string key = "";
            // Header rows and indices past the end give an empty key, which RecordSelectStatus
            // does not store.
            if (iRow < this.c0FlexGridExtendRight.Rows.Fixed || iRow >= this.c0FlexGridExtendRight.Rows.Count)
            {
                return "";
            }
            // The scan starts after the fixed Num column, so row numbers never become part of the
            // key.
            for (int i = this.c0FlexGridExtendRight.Cols.Fixed; i < this.c0FlexGridExtendRight.Cols.Count; i++)
            {
                string name = this.c0FlexGridExtendRight.Cols[i].Name;
                switch (name)
                {
                    case "Provider":
                    // No column in either grid is named "TaxType", so this case never adds to the
                    // key.
                    case "TaxType":
                    case "Code":
                    case "Name":
                    case "Specification":
                    case "Unit":
                        // Example: Provider "甲供", Code "A1", Name "Pipe", Specification "DN50" and
                        // Unit "m" give those five texts, each followed by char 1. If any of these
                        // cells changes, the key is new, so the row is treated as new and comes up
                        // checked.
                        key += this.c0FlexGridExtendRight[iRow, i].ToString() + Convert.ToChar(1);
                        break;
                }
            }
            return key;
        }

        /// <summary>
        /// 记录可见记录的选择状态
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, bool> RecordSelectStatus()
        {
            Dictionary<string, bool> dic = new Dictionary<string, bool>();
            // Reads the grid as it is before the Show methods clear it. It must run before
            // Rows.Count is reset, or there is nothing left to record.
            for (int i = this.c0FlexGridExtendRight.Rows.Fixed; i < this.c0FlexGridExtendRight.Rows.Count; i++)
            {
                string key = GetRowKey(i);           /*获取Key */
                // Rows with a blank key are not recorded; QuerySelectStatus then treats them as
                // new and checked.
                if (key.Trim().IsNotBlank())
                {
                    // When two rows share a key, the later row's state overwrites the earlier one,
                    // and both rows then get that state back.
                    dic[key] = this.c0FlexGridExtendRight.GetCellCheck(i, this.c0FlexGridExtendRight.Cols["Select"].Index) == CheckEnum.Checked;
                }

            }
            return dic;
        }

        /// <summary>
        /// 查询行记录选项状态
        /// </summary>
        /// <returns></returns>
        private bool QuerySelectStatus(Dictionary<string, bool> dicSelectStatus, int iRow)
        {
            string key = GetRowKey(iRow);
            // The key is built from the row just filled, so the lookup matches rows that were
            // shown before with the same key cells.
            if (dicSelectStatus.ContainsKey(key))
            {
                return dicSelectStatus[key];
            }
            else
            {
                // A key that was not recorded (a new or changed row) comes up checked by default.
                return true;       /*新增的记录都默认选中状态 */
            }
        }
        #endregion

        #region 查找相关
        /// <summary>
        /// 查询
        /// </summary>
        private void c1ButtonFind_Click(object sender, EventArgs e)
        {
            // Narrows the rows shown to entries whose Name, Code or Specification contains the
            // search text. string.Contains is ordinal and case-sensitive, so "pipe" does not match
            // "Pipe".
            string strfilter = textBoxFind.Text.Trim().ToString();             /*过滤字符串 */
            // An empty search leaves the grid as it is, so clearing the box does not restore the
            // full list by itself.
            if (strfilter == "")
                return;
            // The tab text chooses which list to search. The match is then drawn with the full
            // Show method, which keeps the sort and the checked states.
            switch (c1DockingTabRight.SelectedTab.Text)
            {
                case "主材列表":
                    List<ResMaterialQuantityEntityLst> lstMaterialInFind = new List<ResMaterialQuantityEntityLst>();
                    // The search runs over the supplier-filtered list, not the rows now shown.
                    foreach (ResMaterialQuantityEntityLst item in m_materialLstList)
                    {
                        if (item.Name.Contains(strfilter) || item.Code.Contains(strfilter) || item.Specification.Contains(strfilter))
                        {
                            lstMaterialInFind.Add(item);
                        }
                    }
                    // When nothing matches, the grid keeps its current rows rather than going
                    // empty.
                    if (lstMaterialInFind.Count > 0)
                    {
                        ShowMaterialData(lstMaterialInFind);
                    }
                    break;
                case "设备列表":
                    List<ResEquipmentQuantityEntityLst> lstEquipmentInFind = new List<ResEquipmentQuantityEntityLst>();
                    foreach (ResEquipmentQuantityEntityLst item in m_equipmentLstList)
                    {
                        if (item.Name.Contains(strfilter) || item.Code.Contains(strfilter) || item.Specification.Contains(strfilter))
                        {
                            lstEquipmentInFind.Add(item);
                        }
                    }
                    if (lstEquipmentInFind.Count > 0)
                    {
                        ShowEquipmentData(lstEquipmentInFind);
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Sets the tender level on checked rows of either tab, using the shared dialog, then fully
        /// reloads the view.
        /// </summary>
        private void MenuItemSetTenderLevel_Click(object sender, EventArgs e)
        {
            try
            {
                string model = UpdateBatchShowForm(MenuItemSetTenderLevel.Text);
                if (model == "cancel") return;
                List<ICommand> commandLst = new List<ICommand>();
                foreach (Row row in this.c0FlexGridExtendRight.Rows)
                {
                    if (row.Index == 0 || !Convert.ToBoolean(row["Select"])) continue;
                    switch (c1DockingTabRight.SelectedTab.Text)
                    {
                        case "主材列表":
                            ResMaterialQuantityEntityLst materialLst = row.UserData as ResMaterialQuantityEntityLst;
                            if (materialLst == null) continue;
                            // Unlike the other batch setters, rows that already hold the chosen
                            // level still get a command.
                            commandLst.Add(new ChangeValueCommand(this.m_changeValueOperation, materialLst, "Tenderlevel", materialLst.Tenderlevel, model));
                            break;
                        case "设备列表":
                            ResEquipmentQuantityEntityLst equipmentLst = row.UserData as ResEquipmentQuantityEntityLst;
                            if (equipmentLst == null) continue;
                            commandLst.Add(new ChangeValueCommand(this.m_changeValueOperation, equipmentLst, "Tenderlevel", equipmentLst.Tenderlevel, model));
                            break;
                    }
                }
                if (commandLst.Count > 0)
                {
                    m_commandManager.AddCommand(new BatchOperationCommand(commandLst, true));
                    this.m_libManager.IsEdit = true;
                }
                ShowRightData(true);
                SetControlEnable();
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("批量设置版本出错");
                PopMessage.WriteLog(ex);
            }
        }
        #endregion

        private void FormTypicalMaterialAnalysis_FormClosed(object sender, FormClosedEventArgs e)
        {
            // m_commandManager is set in the load handler, which the constructor runs, so it is
            // not null here.
            this.m_libManager = null;
            // The history is cleared before the lists are released, so no command is left holding
            // this form's entities through the manager.
            m_commandManager.ClearCommand();
            // Only the grid of the active tab is disposed here.
            this.c0FlexGridExtendRight.Dispose();

            // An open batch-replace window is closed and disposed together with this form.
            if (m_formBachReplaceMaterial != null)
            {
                m_formBachReplaceMaterial.Close();
                m_formBachReplaceMaterial.Dispose();
                m_formBachReplaceMaterial = null;
            }
            // Clearing the list empties it for every holder of the same object, including a grid
            // Tag that points to it.
            if (m_materialLstList != null)
            {
                m_materialLstList.Clear();
                m_materialLstList = null;
            }
            if (m_equipmentLstList != null)
            {
                m_equipmentLstList.Clear();
                m_equipmentLstList = null;
            }
        }
    }
}
