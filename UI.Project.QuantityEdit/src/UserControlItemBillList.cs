/*
 * Edits a project's bill list in two panes: a catalog tree on the left, the chosen section's
 * catalogs and bill items on the right, and a characteristics panel below. Load binds both grids
 * to m_project.ItemBillTable; each grid's UpdateDataEvent fills one row per entity, and a
 * left-grid click rebinds the right grid to that catalog's subtree. Cell edits pair BeforeEdit,
 * which captures the old value, with AfterEdit, which writes the value into the entity,
 * recalculates and repopulates. Toolbar buttons forward to context-menu handlers that dispatch on
 * m_lastFocusPos; most structural commands renumber codes and repopulate, and copy and paste go
 * through two DataStorageManage stores.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Base.BaseSetting;
using System.Linq.Expressions;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.CustomControls;
using System.Reflection;
using C1.Win.C1FlexGrid;
using Business.CalculateQuantity;
using Model.ProjectModel;
using UI.Project.CommonForm;
using TypicalCostLib;


namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 清单管理编辑
    /// </summary>
    public partial class UserControlItemBillList : UserControl
    {
        /// <summary>
        /// 操作焦点位置类型
        /// </summary>
        public enum FocusPostionType
        {
            /// <summary>
            /// 分部
            /// </summary>
            CATALOG = 0,

            /// <summary>
            /// 工程量清单
            /// </summary>
            QUANTITY = 1,
        }

        /// <summary>
        /// Command object created once in the constructor and exposed read-only through
        /// CurrentUICommand. The three handlers subscribed on it run when it raises activation,
        /// leave or settlement-refresh; activation is what places the characteristics control into
        /// panelBottom and sets m_isSelect.
        /// </summary>
        UIEventCommand m_currentUICommand = null;

        /// <summary>
        /// 是否可编辑
        /// </summary>
        private bool m_UIEnable = true;

        /// <summary>
        /// 右侧工程量
        /// </summary>
        private C1FlexGridExtend<QuantityBaseEntity> m_c1FlexGridQuantity = null;

        /// <summary>
        /// 左侧分部分项
        /// </summary>
        private C1FlexGridExtend<QuantityBaseEntity> m_c1FlexGridCatalog = null;

        /// <summary>
        /// 是否是当前UI
        /// </summary>
        private bool m_isSelect = false;

        /// <summary>
        /// 获取设置当前事件命令
        /// </summary>
        public UIEventCommand CurrentUICommand
        {
            // Returns the instance built in the constructor. There is no setter, so the same
            // object is used for the whole life of the control, and RemoveAllEvent unsubscribes
            // from that same object.
            get { return m_currentUICommand; }
        }

        /// <summary>
        /// 所操作工程信息
        /// </summary>
        private ProjectEntity m_project = null;

        /// <summary>
        /// 项目特征编辑控件
        /// </summary>
        private UserControlBillCharacterItem m_ucBillCharacterItem = null;

        /// <summary>
        /// 金额等修改前的值
        /// </summary>
        object m_oldValue = null;

        /// <summary>
        /// 金额等修改前的值
        /// </summary>
        object m_catalogOldValue = null;

        /// <summary>
        /// Row index compared by both RowColChange handlers: when it equals the grid's current row,
        /// the handler returns before touching the characteristics panel or the buttons. Its only
        /// writer is m_c1FlexGridQuantity_BeforeRowColChange.
        /// </summary>
        int m_rowIndex = 0;

        /// <summary>
        /// Label created in SetResourceLibAutoHide and docked inside splitterDown. Clicking it
        /// toggles panelBottom; its Tag carries the ToolTip that records whether the next click
        /// hides or shows. OnHandleDestroyed disposes it and sets it back to null.
        /// </summary>
        Label m_pictureBoxHide = null;

        /// <summary>
        /// Height of panelBottom saved at the moment it is hidden, so showing it again can give the
        /// top area back exactly that much less space. It stays 0 until the panel has been hidden
        /// once.
        /// </summary>
        int m_hideHeight = 0;

        /// <summary>
        /// Records which grid the mouse was last pressed on, set by the two BeforeMouseDown
        /// handlers. Every menu command and every enable getter branches on it. As an enum field it
        /// starts at its zero value, CATALOG, so before any click the toolbar acts on and is
        /// enabled for the left grid.
        /// </summary>
        FocusPostionType m_lastFocusPos;

        /// <summary>
        /// False until the first level has been chosen from the expand drop-down. Once true, every
        /// collapse or expand in the right grid repopulates the left grid as well; the drop-down
        /// handler clears it while it toggles nodes itself.
        /// </summary>
        bool m_bSelectedDisplayLevel = false;

        public UserControlItemBillList(ProjectEntity project)
        {
            // InitializeComponent has to come first, because the split container, panels, context
            // menu and splitter used below are all created there.
            InitializeComponent();
            // The project is stored as given. Load, every edit handler and every command read
            // ItemBillTable from it, and OnHandleDestroyed clears it again.
            m_project = project;
            m_currentUICommand = new UIEventCommand();
            // These handlers are removed again in RemoveAllEvent when the handle is destroyed.
            m_currentUICommand.OnActiveEvent += new  UIEventCommand.OnActivateEventHandler(m_UICommand_OnActiveEvent);
            m_currentUICommand.OnLeaveControlEvent += new  UIEventCommand.OnLeaveEventHandle(m_currentUICommand_OnLeaveControlEvent);
            m_currentUICommand.OnRefreshSettlementEvent +=new UIEventCommand.OnRefreshSettlementHandle(m_currentUICommand_OnRefreshSettlementEvent);

            //右侧工程量编辑器
            m_c1FlexGridQuantity = new C1FlexGridExtend<QuantityBaseEntity>(false,false,4);
            m_c1FlexGridQuantity.Dock = DockStyle.Fill;

            //左侧分部分项编辑器
            m_c1FlexGridCatalog=new C1FlexGridExtend<QuantityBaseEntity>(false, false, 1);
            m_c1FlexGridCatalog.Dock=DockStyle.Fill;

            // The grids are created in code rather than in the designer, so they are added to the
            // split panels here.
            m_c1FlexGridQuantity.Parent = this.splitContainer1.Panel2;
            m_c1FlexGridCatalog.Parent = this.splitContainer1.Panel1;
            
            //菜单
            m_c1FlexGridQuantity.ContextMenuStrip = contextMenuStrip;
            // Both grids share one context menu, so its handlers cannot tell from the sender which
            // grid was right-clicked; they rely on m_lastFocusPos, which BeforeMouseDown sets
            // before the menu opens.
            m_c1FlexGridCatalog.ContextMenuStrip = contextMenuStrip;
            // Opening refreshes the enabled state of every item just before the menu is shown, so
            // the items match the current focus and selection even if nothing else triggered a
            // refresh.
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);

            //右侧工程量事件
            this.m_c1FlexGridQuantity.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridQuantity_AfterEdit);
            this.m_c1FlexGridQuantity.UpdateDataEvent += new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridQuantity_UpdateDataEvent);
            this.m_c1FlexGridQuantity.EnterCell += new EventHandler(m_c1FlexGridQuantity_EnterCell);
            this.m_c1FlexGridQuantity.RowColChange += new EventHandler(m_c1FlexGridQuantity_RowColChange);
            this.m_c1FlexGridQuantity.SelChange += new EventHandler(m_c1FlexGridQuantity_SelChange);
            this.m_c1FlexGridQuantity.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridQuantity_AfterCollapse);
            this.m_c1FlexGridQuantity.MouseClick += new MouseEventHandler(m_c1FlexGridQuantity_MouseClick);
            this.m_c1FlexGridQuantity.BeforeMouseDown += new BeforeMouseDownEventHandler(m_c1FlexGridQuantity_BeforeMouseDown);
            // BeforeEdit and AfterEdit work as a pair on the right grid: BeforeEdit stores the
            // cell value in m_oldValue and may cancel, and AfterEdit compares the new cell value
            // against it to decide whether anything changed.
            this.m_c1FlexGridQuantity.BeforeEdit += new RowColEventHandler(m_c1FlexGridQuantity_BeforeEdit);

            //左侧分部分项事件
            this.m_c1FlexGridCatalog.UpdateDataEvent += new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridCatalog_UpdateDataEvent);
            this.m_c1FlexGridCatalog.MouseClick += new MouseEventHandler(m_c1FlexGridCatalog_MouseClick);
            this.m_c1FlexGridCatalog.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridCatalog_AfterCollapse);
            this.m_c1FlexGridCatalog.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridCatalog_AfterEdit);
            this.m_c1FlexGridCatalog.EnterCell += new EventHandler(m_c1FlexGridCatalog_EnterCell);
            this.m_c1FlexGridCatalog.BeforeMouseDown += new BeforeMouseDownEventHandler(m_c1FlexGridCatalog_BeforeMouseDown);
            // The left grid has its own pair with a separate m_catalogOldValue, so an edit begun
            // in one grid never compares against the old value captured in the other.
            this.m_c1FlexGridCatalog.BeforeEdit += new RowColEventHandler(m_c1FlexGridCatalog_BeforeEdit);
            this.m_c1FlexGridCatalog.RowColChange += new EventHandler(m_c1FlexGridCatalog_RowColChange);
            //整合编码特征UI
            this.m_ucBillCharacterItem = new UserControlBillCharacterItem();
            // The characteristics control is created and docked here but not placed into any
            // parent; m_UICommand_OnActiveEvent adds it to panelBottom when this control becomes
            // active.
            this.m_ucBillCharacterItem.Dock = DockStyle.Fill;

            // This must run after InitializeComponent, because it adds the hide label onto
            // splitterDown.
            SetResourceLibAutoHide();

        }
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// 资源释放工作
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The base handler runs first. When WinForms is only recreating the window handle, the
            // control keeps living, so its event subscriptions and child objects must stay in
            // place and nothing below runs.
            base.OnHandleDestroyed(e);
            if (RecreatingHandle)
            {
                return;
            }
            // RemoveAllEvent also detaches the hide label's Click handler, so it has to run while
            // m_pictureBoxHide is still set; the label is disposed and cleared only afterwards.
            RemoveAllEvent();
            // The hide label is created in the constructor, so it is released here together with
            // the characteristics control.
            if (m_pictureBoxHide != null)
            {
                // RemoveAllEvent has already removed this handler; removing a delegate that is no
                // longer subscribed has no effect in C#, so this line leaves the label unchanged.
                this.m_pictureBoxHide.Click -= new EventHandler(PictureBoxHide_Click);
                m_pictureBoxHide.Dispose();
                m_pictureBoxHide = null;
            }
            if (this.m_ucBillCharacterItem != null)
            {
                this.m_ucBillCharacterItem.Dispose();
                this.m_ucBillCharacterItem = null;
            }
            // Dropping the project reference ends this control's hold on the project entity once
            // the control is torn down for good.
            m_project = null;
        }

        /// <summary>
        /// 移除所有事件
        /// </summary>
        private void RemoveAllEvent()
        {
            // Exceptions are swallowed so that a failing unsubscribe never stops teardown of the
            // rest of the control.
            try
            {
                // Each removal builds a new delegate; C# delegate removal matches on target object
                // and method, so these undo the equivalent subscriptions made in the constructor
                // and designer. Because one try wraps every line, an exception on any line skips
                // all the removals after it.
                m_currentUICommand.OnActiveEvent      -= new UIEventCommand.OnActivateEventHandler(m_UICommand_OnActiveEvent);
                m_currentUICommand.OnLeaveControlEvent-= new  UIEventCommand.OnLeaveEventHandle(m_currentUICommand_OnLeaveControlEvent);
                m_currentUICommand.OnRefreshSettlementEvent -= new UIEventCommand.OnRefreshSettlementHandle(m_currentUICommand_OnRefreshSettlementEvent);
                this.contextMenuStrip.Opening-=new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
                //右侧工程量事件
                this.m_c1FlexGridQuantity.AfterEdit-=new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridQuantity_AfterEdit);
                this.m_c1FlexGridQuantity.UpdateDataEvent -= new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridQuantity_UpdateDataEvent);
                this.m_c1FlexGridQuantity.EnterCell-=new EventHandler(m_c1FlexGridQuantity_EnterCell);
                this.m_c1FlexGridQuantity.RowColChange -= new EventHandler(m_c1FlexGridQuantity_RowColChange);
                this.m_c1FlexGridQuantity.SelChange -= new EventHandler(m_c1FlexGridQuantity_SelChange);
                this.m_c1FlexGridQuantity.AfterCollapse -= new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridQuantity_AfterCollapse);
                this.m_c1FlexGridQuantity.MouseClick -= new MouseEventHandler(m_c1FlexGridQuantity_MouseClick);
                this.m_c1FlexGridQuantity.BeforeMouseDown -= new BeforeMouseDownEventHandler(m_c1FlexGridQuantity_BeforeMouseDown);
                this.m_c1FlexGridQuantity.BeforeEdit -= new RowColEventHandler(m_c1FlexGridQuantity_BeforeEdit);

                //左侧分部分项事件
                this.m_c1FlexGridCatalog.UpdateDataEvent -= new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridCatalog_UpdateDataEvent);
                this.m_c1FlexGridCatalog.MouseClick -= new MouseEventHandler(m_c1FlexGridCatalog_MouseClick);
                this.m_c1FlexGridCatalog.AfterCollapse -= new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridCatalog_AfterCollapse);
                this.m_c1FlexGridCatalog.AfterEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridCatalog_AfterEdit);
                this.m_c1FlexGridCatalog.EnterCell -= new EventHandler(m_c1FlexGridCatalog_EnterCell);
                this.m_c1FlexGridCatalog.BeforeMouseDown -= new BeforeMouseDownEventHandler(m_c1FlexGridCatalog_BeforeMouseDown);
                this.m_c1FlexGridCatalog.BeforeEdit -= new RowColEventHandler(m_c1FlexGridCatalog_BeforeEdit);
                this.m_c1FlexGridCatalog.RowColChange -= new EventHandler(m_c1FlexGridCatalog_RowColChange);

                this.m_pictureBoxHide.Click -= new EventHandler(PictureBoxHide_Click);
                this.CMenuItemAdd.Click -= new System.EventHandler(this.CMenuItemAdd_Click);
                this.CMenuItemAddChild.Click -= new System.EventHandler(this.CMenuItemAddChild_Click);
                this.CMenuItemCut.Click -= new System.EventHandler(this.CMenuItemCut_Click);
                this.CMenuItemCopy.Click -= new System.EventHandler(this.CMenuItemCopy_Click);
                this.CMenuItemPaste.Click -= new System.EventHandler(this.CMenuItemPaste_Click);
                this.CMenuItemDel.Click -= new System.EventHandler(this.CMenuItemDel_Click);
                this.CMenuItemMoveUp.Click -= new System.EventHandler(this.CMenuItemMoveUp_Click);
                this.CMenuItemMoveDown.Click -= new System.EventHandler(this.CMenuItemMoveDown_Click);
                this.cbtAdd.Click -= new System.EventHandler(this.cbtAdd_Click);
                this.cbtAddChild.Click -= new System.EventHandler(this.cbtAddChild_Click);
                this.cbtDelete.Click -= new System.EventHandler(this.cbtDelete_Click);
                this.cbtMoveUp.Click -= new System.EventHandler(this.cbtMoveUp_Click);
                this.cbtMoveDown.Click -= new System.EventHandler(this.cbtMoveDown_Click);
                this.cbtCopy.Click -= new System.EventHandler(this.cbtCopy_Click);
                this.cbtCut.Click -= new System.EventHandler(this.cbtCut_Click);
                this.cbtPaste.Click -= new System.EventHandler(this.cbtPaste_Click);
                // The expand drop-down and the Load handler are removed last, together with the
                // toolbar and menu Click handlers, none of which are subscribed in the
                // constructor.
                this.dropDownButtonExpand.DropDownItemClicked -= new ToolStripItemClickedEventHandler(dropDownButtonExpand_DropDownItemClicked);
                Load -= new System.EventHandler(this.UserControlItemBillList_Load);
            }
            catch (Exception)
            {

            }
        }

        #region 控件事件

        /// <summary>
        /// 初始化Grid右侧列集合
        /// </summary>
        /// <returns></returns>
        public List<DefineColumn> InitialRightColumn()
        {
            // Builds the eight right-grid columns in display order. Each Name must equal a
            // property name of the row entity, because AfterEdit resolves the property through
            // reflection by that name and UpdateDataEvent writes cells by the same names.
            List<DefineColumn> columns = new List<DefineColumn>();
            DefineColumn columnItem = null;
            columnItem = new DefineColumn();
            columnItem.Caption = "代码";
            columnItem.Name = "Code";
            columnItem.DataType = typeof(string);
            columnItem.Visable = true;
            columnItem.Editable = false;
            columnItem.Width = 70;
            columns.Add(columnItem);
            columnItem = new DefineColumn();
            // The caption text matters beyond display: m_c1FlexGridQuantity_EnterCell switches on
            // the captions 名称, 单位, 计算式 and 单价, so changing one of these captions changes which
            // cells catalog rows may edit.
            columnItem.Caption = "名称";
            columnItem.Name = "Name";
            columnItem.DataType = typeof(string);
            columnItem.Visable = true;
            columnItem.Editable = true;
            columnItem.Width = 250;
            columns.Add(columnItem);
            columnItem = new DefineColumn();
            columnItem.Caption = "单位";
            columnItem.Name = "Unit";
            columnItem.DataType = typeof(string);
            // 单位为可选型部分，加入值集合
            columnItem.ComboListValue = GlobalVariables.Instance().GetUnitType();
            columnItem.Visable = true;
            columnItem.Editable = true;
            columnItem.Width = 50;
            columns.Add(columnItem);
            columnItem = new DefineColumn();
            columnItem.Caption = "计算式";
            columnItem.Name = "Formula";
            columnItem.DataType = typeof(string);
            columnItem.Visable = true;
            columnItem.Editable = true;
            columnItem.Width = 100;
            columns.Add(columnItem);
            columnItem = new DefineColumn();
            columnItem.Caption = "数量";
            columnItem.Name = "Amount";
            // Amount is read-only because it is derived from Formula: AfterEdit stores the formula
            // text, then CalcQuantityFormula and CalcAmount compute the quantity and amount from
            // it.
            columnItem.DataType = typeof(decimal?);
            columnItem.Visable = true;
            columnItem.Editable = false;
            columnItem.Width = 80;
            columns.Add(columnItem);
            columnItem = new DefineColumn();
            columnItem.Caption = "单价";
            columnItem.Name = "Price";
            columnItem.DataType = typeof(decimal?);
            columnItem.Visable = true;
            columnItem.Editable = true;
            columnItem.Width = 100;
            columns.Add(columnItem);
            columnItem = new DefineColumn();
            columnItem.Caption = "综合单价";
            columnItem.Name = "ComprehensiveUnitPrice";
            // The two comprehensive price columns are read-only; their values come from the
            // entities after ItemBillTable.Calculate has run, and UpdateDataEvent shows zero as an
            // empty cell.
            columnItem.DataType = typeof(decimal?);
            columnItem.Visable = true;
            columnItem.Editable = false;
            columnItem.Width = 100;
            columns.Add(columnItem);
            columnItem = new DefineColumn();
            columnItem.Caption = "综合合价";
            columnItem.Name = "ComprehensivePrice";
            columnItem.DataType = typeof(decimal?);
            columnItem.Visable = true;
            columnItem.Editable = false;
            columnItem.Width = 100;
            columns.Add(columnItem);
            return columns;
        }

        /// <summary>
        /// 初始化Grid左侧列集合
        /// </summary>
        /// <returns></returns>
        public List<DefineColumn> InitialLeftColumn()
        {
            // Builds the two left-grid columns. Both are editable, and
            // m_c1FlexGridCatalog_AfterEdit writes edits back into the catalog's Code or Name
            // property by reflection on these Names.
            List<DefineColumn> columns = new List<DefineColumn>();
            DefineColumn columnItem = null;
            columnItem = new DefineColumn();
            columnItem.Caption = "序号";
            columnItem.Name = "Code";
            columnItem.DataType = typeof(string);
            columnItem.Visable = true;
            columnItem.Editable = true;
            columnItem.Width = 70;
            columns.Add(columnItem);
            columnItem = new DefineColumn();
            columnItem.Caption = "项目名称";
            columnItem.Name = "Name";
            columnItem.DataType = typeof(string);
            columnItem.Visable = true;
            columnItem.Editable = true;
            columnItem.Width = 150;
            columns.Add(columnItem);
            return columns;
        }

        /// <summary>
        /// 右侧工程量修改后的响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_c1FlexGridQuantity_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                string colName = m_c1FlexGridQuantity.Cols[e.Col].Name;
                // The edited entity is taken from the focused node, not from e.Row; the cell value
                // itself is read at e.Row and e.Col.
                QuantityBaseEntity currentQuantity = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
                // GetData returns the value now in the cell, after the user's edit; it is compared
                // with m_oldValue, which BeforeEdit captured from the same cell.
                object newValue = m_c1FlexGridQuantity.GetData(e.Row, e.Col);
                // An unchanged value leaves the row and the totals as they are.
                if (object.Equals(m_oldValue, newValue))
                    return;
                if (colName == "Formula")
                {
                    // An invalid formula is rolled back to the value captured in BeforeEdit. The
                    // quantity and project totals are then recomputed so the grid shows the
                    // restored state.
                    if (QuantityEditCommon.CheckFormula(newValue.ToString())==false)
                    {
                        PopMessage.PopupMessage("计算式错误！");
                        // If the cell was empty before the edit, m_oldValue is null, ToString
                        // throws here, and the exception is only logged.
                        currentQuantity.Formula = m_oldValue.ToString();
                        // After the old formula text is restored, the quantity and amount are
                        // recomputed from it, so entity values and the restored text agree again
                        // before the totals are rolled up.
                        QuantityEditCommon.CalcQuantityFormula(currentQuantity);
                        currentQuantity.CalcAmount();
                        //1.重算工程整体工程量
                        m_project.ItemBillTable.Calculate(m_project);
                        //3.重新显示
                        m_c1FlexGridQuantity.Populate(false, true);
                        return;
                    }
                    // Entity-level values are computed first and the project-wide Calculate
                    // second, because the totals roll up from each bill item's amount; Populate
                    // then redraws the grid from the updated entities.
                    currentQuantity.Formula = newValue.ToString();
                    QuantityEditCommon.CalcQuantityFormula(currentQuantity);//计算工程量
                    currentQuantity.CalcAmount();
                    //1.重算工程整体工程量
                    m_project.ItemBillTable.Calculate(m_project);
                    //3.重新显示
                    m_c1FlexGridQuantity.Populate(false, true);
                    // The rollback branch returns before reaching this, so an invalid formula
                    // leaves IsEdit as it was; only an accepted change marks the project as
                    // edited.
                    m_project.IsEdit = true;
                }
                else
                {
                    // The column Name must match a property of the entity, because reflection
                    // resolves the property by that name. The new value is converted from the type
                    // of the current property value. Only bool and decimal are converted; anything
                    // else is assigned as returned by the grid.
                    PropertyInfo proByColName = currentQuantity.GetType().GetProperty(colName);
                    // If no property matches colName, GetProperty returns null, this call throws,
                    // and the catch below logs the error without applying the edit or
                    // repopulating.
                    object oldPropValue = proByColName.GetValue(currentQuantity, null);
                    // The type test uses the current property value. A nullable property that
                    // holds a value boxes to its underlying type and matches; one that holds null
                    // matches neither test, so the raw grid value is assigned unchanged.
                    if (oldPropValue is bool)
                    {
                        // A cleared cell gives a null newValue, so ToString throws here and the
                        // edit ends in the catch without being applied.
                        proByColName.SetValue(currentQuantity, StringExtend.ToBool(newValue.ToString()), null);
                    }
                    else if (oldPropValue is decimal)
                    {
                        proByColName.SetValue(currentQuantity, StringExtend.ToDecimal(newValue.ToString()), null);
                    }
                    else
                    {
                        proByColName.SetValue(currentQuantity, newValue, null);
                    }
                    //1.重算工程整体工程量
                    m_project.ItemBillTable.Calculate(m_project);
                    //3.重新显示
                    m_c1FlexGridQuantity.Populate(false, true);
                    m_project.IsEdit = true;
                }
            }
            catch(Exception ex)
            {
                // Errors are only logged, with no message to the user. Populate is skipped on this
                // path, so the cell can keep showing the typed value while the entity keeps its
                // previous one.
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// 分部修改后的响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_c1FlexGridCatalog_AfterEdit(object sender, RowColEventArgs e)
        {
            // Mirrors the right-grid AfterEdit without the formula branch and without
            // recalculation: the left grid only edits Code and Name, which do not feed into any
            // total.
            try
            {
                string colName = m_c1FlexGridCatalog.Cols[e.Col].Name;
                QuantityBaseEntity currentQuantity = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as QuantityBaseEntity;
                object newValue = m_c1FlexGridCatalog.GetData(e.Row, e.Col);
                // The unchanged-value check uses m_catalogOldValue, which only the left grid's
                // BeforeEdit writes.
                if (object.Equals(m_catalogOldValue, newValue))
                    return;
                PropertyInfo proByColName = currentQuantity.GetType().GetProperty(colName);
                object oldPropValue = proByColName.GetValue(currentQuantity, null);
                if (oldPropValue is bool)
                {
                    proByColName.SetValue(currentQuantity, StringExtend.ToBool(newValue.ToString()), null);
                }
                else if (oldPropValue is decimal)
                {
                    proByColName.SetValue(currentQuantity, StringExtend.ToDecimal(newValue.ToString()), null);
                }
                else
                {
                    proByColName.SetValue(currentQuantity, newValue, null);
                }
                //3.重新显示
                m_c1FlexGridCatalog.Populate(false, true);
                // Only the left grid is repopulated here; a renamed or renumbered catalog shows
                // its new values in the right grid after the right grid's next Populate.
                m_project.IsEdit = true;
               
            }
            catch(Exception ex)
            {
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// 更新整专业分项数据响应事件
        /// </summary>
        /// <param name="curQty"></param>
        /// <param name="newRow"></param>
        /// <returns></returns>
        private bool m_c1FlexGridQuantity_UpdateDataEvent(QuantityBaseEntity curQty, Row newRow)
        {
            if (curQty== null ||  newRow == null)
            {
                return false;
            }
            // Column 0 gets a running row number. Rows.Count - 1 is the index of the row just
            // added, and the header row makes it 1-based.
            newRow[0] = m_c1FlexGridQuantity.Rows.Count - 1;
            // Catalog rows fill only ComprehensivePrice, bill item rows fill Amount and three
            // price columns, and any other type fills only the shared columns below. Prices of 0
            // become an empty cell and other values their ToString text, for example 12.5 becomes
            // "12.5"; Amount is written as is, zero included.
            switch (curQty.TypeID)
            {
                case QuantityType.CATALOG:
                    CatalogEntity curQuantity = curQty as CatalogEntity;
                    // Zero amounts are shown as empty cells rather than "0".
                    newRow["ComprehensivePrice"] = curQuantity.ComprehensivePrice == 0 ? "" : curQuantity.ComprehensivePrice.ToString();
                    break;

                case QuantityType.ITEMBILL:
                    ItemBillEntity curItemBill = curQty as ItemBillEntity;
                    // Amount is written as the entity's own value, without the zero-to-empty
                    // conversion the price columns use.
                    newRow["Amount"] = curQty.Amount;
                    newRow["Price"] = curItemBill.Price == 0 ? "" : curItemBill.Price.ToString();
                    newRow["ComprehensiveUnitPrice"] = curItemBill.ComprehensiveUnitPrice == 0 ? "" : curItemBill.ComprehensiveUnitPrice.ToString();
                    newRow["ComprehensivePrice"] = curItemBill.ComprehensivePrice == 0 ? "" : curItemBill.ComprehensivePrice.ToString();
                    break;
            }

            // These four columns are written for every row type, after the type-specific ones, and
            // the Name cell then receives its icon.
            newRow["Code"] = curQty.Code;
            newRow["Name"] = curQty.Name;
            newRow["Unit"] = curQty.Unit;
            newRow["Formula"] = curQty.Formula;
            SetQuantityEditImage(m_c1FlexGridQuantity,newRow, curQty);
            return true;
        }

        /// <summary>
        /// 更新左侧分专业的分部分项数据响应事件
        /// </summary>
        /// <param name="curQty"></param>
        /// <param name="newRow"></param>
        /// <returns></returns>
        private bool m_c1FlexGridCatalog_UpdateDataEvent(QuantityBaseEntity curQty, Row newRow)
        {
            if (curQty == null || newRow == null)
            {
                return false;
            }
            // The left grid only lists catalogs. Returning false for other types keeps bill items
            // out of the section tree.
            if (curQty.TypeID != QuantityType.CATALOG)
            {
                return false;
            }
            // The running number uses the same Rows.Count - 1 scheme as the right grid, so it
            // counts the catalog rows kept so far, not the entity's position in the whole table.
            newRow[0] = m_c1FlexGridCatalog.Rows.Count - 1;
            newRow["Code"] = curQty.Code;
            newRow["Name"] = curQty.Name;

            SetQuantityEditImage(m_c1FlexGridCatalog,newRow,curQty);
            return true;
        }

        /// <summary>
        /// 左侧分部分项的点击树前的响应事件
        /// </summary>
        void m_c1FlexGridCatalog_MouseClick(object sender, MouseEventArgs e)
        {
            if(m_c1FlexGridCatalog.FocusedNode==null)
                return;
            QuantityBaseEntity focusCatalog = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            if (focusCatalog == null)
            {
                return;
            }
            // The right grid shows only the subtree of the clicked section. Before any click it
            // shows the whole ItemBillTable, which is set in Load.
            m_c1FlexGridQuantity.CustomSource = focusCatalog;
            m_c1FlexGridQuantity.Populate(false,true);
            // This is called directly with null arguments so the characteristics panel follows the
            // newly shown section. The handler ignores both arguments.
            m_c1FlexGridQuantity_RowColChange(null, null);
            SetToolButtonEnable();
        }

        /// <summary>
        /// BeforeMouseDown has already set m_lastFocusPos to QUANTITY by the time this click
        /// arrives, so the refresh reflects the right grid and its new focus.
        /// </summary>
        private void m_c1FlexGridQuantity_MouseClick(object sender, MouseEventArgs e)
        {
            SetToolButtonEnable();
        }

        void m_c1FlexGridQuantity_EnterCell(object sender, EventArgs e)
        {
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return;
            QuantityBaseEntity currentQuantity = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            if (currentQuantity == null)
                return;
            // Name, Unit, Formula and Price are editable only on bill item rows, so catalog rows
            // stay read-only in those columns. Any other column keeps whatever AllowEditing it had
            // before, and this handler changes that setting for the whole column every time a cell
            // is entered.
            bool allowEdit = m_c1FlexGridQuantity.Cols[m_c1FlexGridQuantity.Col].AllowEditing;
            switch (m_c1FlexGridQuantity.Cols[m_c1FlexGridQuantity.Col].Caption)
            {
                case "名称":
                    allowEdit = (currentQuantity.TypeID == QuantityType.ITEMBILL);
                    break;
                case "单位":
                    allowEdit = (currentQuantity.TypeID == QuantityType.ITEMBILL);
                    break;
                case "计算式":
                    allowEdit = (currentQuantity.TypeID == QuantityType.ITEMBILL);
                    break;
                case "单价":
                    allowEdit = (currentQuantity.TypeID == QuantityType.ITEMBILL);
                    break;
            }
            m_c1FlexGridQuantity.Cols[m_c1FlexGridQuantity.Col].AllowEditing = allowEdit;

        }

        void m_c1FlexGridCatalog_EnterCell(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 右侧工程量焦点改变前记录当前行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_c1FlexGridQuantity_BeforeRowColChange(object sender, EventArgs e)
        {
            m_rowIndex = m_c1FlexGridQuantity.Row;
        }
        
        void m_c1FlexGridQuantity_RowColChange(object sender, EventArgs e)
        {
            // m_rowIndex is only set in m_c1FlexGridQuantity_BeforeRowColChange, and that handler
            // is never subscribed in the constructor. So m_rowIndex stays 0 here, and row 0 never
            // refreshes the characteristics panel.
            if (m_rowIndex == m_c1FlexGridQuantity.Row || m_c1FlexGridQuantity.Row < 0)
            {
                return;
            }
            QuantityBaseEntity curQty = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            if (curQty == null)
                return;
            // ShowQuantityInfo is called without its second argument, so it receives the default
            // null.
            ShowQuantityInfo(curQty,null);
        }

        /// <summary>
        /// Refreshes the buttons whenever the selection changes, not only the focus. For example,
        /// extending a selection of bill items over a catalog row turns delete, copy and cut off,
        /// since those getters refuse any selection that contains a catalog.
        /// </summary>
        void m_c1FlexGridQuantity_SelChange(object sender, EventArgs e)
        {
            if (m_c1FlexGridQuantity.Row < 0)
                return;
            QuantityBaseEntity curQty = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            if (curQty == null)
                return;
            SetToolButtonEnable();
        }

        /// <summary>
        /// 分部焦点改变时响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_c1FlexGridCatalog_RowColChange(object sender, EventArgs e)
        {
            // This shares m_rowIndex with the right grid. Leaving row 0 of the left grid therefore
            // does not update the buttons on this path.
            if ( m_rowIndex == m_c1FlexGridCatalog.Row || m_c1FlexGridCatalog.Row<0 )
            {
                return;
            }
            QuantityBaseEntity curQty = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            if (curQty == null)
                return;
            SetToolButtonEnable();
            
        }

        /// <summary>
        /// 左侧分部Grid折叠后的响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_c1FlexGridCatalog_AfterCollapse(object sender, RowColEventArgs e)
        {
            // Collapsing or expanding changes the catalog's Expanded flag, which selects between
            // the open and close icons, so only the toggled row's icon is redrawn here.
            if (e.Row >= 0)
            {
                Row row = m_c1FlexGridCatalog.Rows[e.Row];
                QuantityBaseEntity catalog = (row as RowCol).UserData as QuantityBaseEntity;
                if (catalog == null)
                    return;
                SetQuantityEditImage(m_c1FlexGridCatalog, row, catalog);
            }
        }

        /// <summary>
        /// 右侧分部Grid折叠后的响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_c1FlexGridQuantity_AfterCollapse(object sender, RowColEventArgs e)
        {
            if (e.Row >= 0)
            {
                Row row = m_c1FlexGridQuantity.Rows[e.Row];
                QuantityBaseEntity quantity = (row as RowCol).UserData as QuantityBaseEntity;
                if (quantity == null)
                    return;
                SetQuantityEditImage(m_c1FlexGridQuantity, row, quantity);
                
            }

            // This only takes effect after an expand-level choice has been made from the
            // drop-down. It keeps the left tree in step when the right grid collapses.
            if (m_bSelectedDisplayLevel)
            {
                m_c1FlexGridCatalog.Populate(false, true);
            }
           
        }

        /// <summary>
        /// 右侧工程量点前的响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_c1FlexGridQuantity_BeforeMouseDown(object sender, BeforeMouseDownEventArgs e)
        {
            // BeforeMouseDown runs before the grid handles the press, so the position is recorded
            // before any MouseClick, SelChange or context-menu Opening handler reads it.
            m_lastFocusPos = FocusPostionType.QUANTITY;
        }

        /// <summary>
        /// 左侧分部点前的响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_c1FlexGridCatalog_BeforeMouseDown(object sender, BeforeMouseDownEventArgs e)
        {
            m_lastFocusPos = FocusPostionType.CATALOG;
        }

        /// <summary>
        /// 右侧工程量点击前响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_c1FlexGridQuantity_BeforeEdit(object sender, RowColEventArgs e)
        {
            // The old value is captured before the Editable check, so AfterEdit can roll back or
            // skip even when the edit is cancelled.
            m_oldValue = m_c1FlexGridQuantity.GetData(e.Row, e.Col);
            if (m_c1FlexGridQuantity.FocusedNode == null)
                return;
            QuantityBaseEntity currentQty = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            // Cancelling here keeps the editor from opening, so entities whose Editable is false
            // never reach AfterEdit. The old value is still captured, as the existing note above
            // explains.
            if (!currentQty.Editable)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 左侧分部点击前的响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_c1FlexGridCatalog_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Same capture-then-check order as the right grid, storing into the left grid's own
            // m_catalogOldValue.
            m_catalogOldValue = m_c1FlexGridCatalog.GetData(e.Row, e.Col);
            if (m_c1FlexGridCatalog.FocusedNode == null)
                return;
            QuantityBaseEntity currentQty = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            if (!currentQty.Editable)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 激活显示时操作界面需求
        /// </summary>
        void m_UICommand_OnActiveEvent()
        {
            // Clearing first leaves the characteristics control as the panel's only child, so
            // repeated activation never adds it twice.
            this.panelBottom.Controls.Clear();
            this.panelBottom.Controls.Add(this.m_ucBillCharacterItem);
            // The two characteristics handlers check this flag and return while it is false;
            // OnLeaveControlEvent sets it back.
            this.m_isSelect = true;
            // Without a focused row on the right grid there is nothing to show.
            if (this.m_c1FlexGridQuantity.FocusedNode == null)
                return;
            QuantityBaseEntity curQty = (this.m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            if (curQty == null)
                return;
            ShowQuantityInfo(curQty, null);
            SetToolButtonEnable();
        }

        /// <summary>
        /// 离开控件时操作界面需求
        /// </summary>
        void m_currentUICommand_OnLeaveControlEvent()
        {
            // After leaving, the characteristics handlers return at their first check until the
            // next activation sets the flag again.
            this.m_isSelect = false;
        }

        void m_currentUICommand_OnRefreshSettlementEvent()
        {
        }

        private void UserControlItemBillList_Load(object sender, EventArgs e)
        {
            // The top area starts at 70% of the parent height. The remaining height goes to the
            // splitter and the characteristics panel.
            panelTop.Height = Convert.ToInt32(panelTop.Parent.Height*0.7);

            // Totals are computed before the first Populate so that the price columns show current
            // values.
            m_project.ItemBillTable.Calculate(m_project);
            // Both grids start bound to the same root. The left grid drops every non-catalog row
            // through its UpdateDataEvent, and the right grid later switches to a catalog subtree
            // when a left row is clicked.
            this.m_c1FlexGridQuantity.CustomSource = m_project.ItemBillTable;
            this.m_c1FlexGridQuantity.ColumnList = InitialRightColumn();
            // Column 0 holds the running row number that UpdateDataEvent writes, and both grids
            // draw their tree in column 1.
            this.m_c1FlexGridQuantity.ShowTreeColIndex = 1;
            this.m_c1FlexGridQuantity.InitialControl(true);

            this.m_c1FlexGridCatalog.CustomSource = m_project.ItemBillTable;
            this.m_c1FlexGridCatalog.ColumnList = InitialLeftColumn();
            this.m_c1FlexGridCatalog.ShowTreeColIndex = 1;
            this.m_c1FlexGridCatalog.InitialControl(true);
            // The shared style helper is applied to the right grid only; the left grid just gets
            // whole-row selection.
            Base.BaseSetting.C1FlexGridHelper.SetStyle(m_c1FlexGridQuantity);
            m_c1FlexGridCatalog.SelectionMode = SelectionModeEnum.Row;
           
            // No grid has been pressed yet, so m_lastFocusPos still holds CATALOG and the initial
            // button states describe the left grid.
            SetToolButtonEnable();
        }
       
        #endregion

        #region 工具栏事件
        private void cbtAdd_Click(object sender, EventArgs e)
        {
            // Each toolbar button forwards to the matching context-menu handler with the same
            // sender and arguments, so both entry points share one dispatch on m_lastFocusPos.
            CMenuItemAdd_Click(sender, e);
        }
        private void cbtAddChild_Click(object sender, EventArgs e)
        {
            this.CMenuItemAddChild_Click(sender, e);
        }
        private void cbtDelete_Click(object sender, EventArgs e)
        {
            CMenuItemDel_Click(sender, e);
        }
        private void cbtMoveDown_Click(object sender, EventArgs e)
        {
            CMenuItemMoveDown_Click(sender, e);
        }
        private void cbtMoveUp_Click(object sender, EventArgs e)
        {
            CMenuItemMoveUp_Click(sender, e);
        }
        private void cbtCopy_Click(object sender, EventArgs e)
        {
            CMenuItemCopy_Click(sender, e);
        }
        private void cbtCut_Click(object sender, EventArgs e)
        {
            CMenuItemCut_Click(sender, e);
        }
        private void cbtPaste_Click(object sender, EventArgs e)
        {
            CMenuItemPaste_Click(sender, e);
        }
        #endregion

        /// <summary>
        /// 菜单打开前的响应事件
        /// </summary>
        private void contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SetToolButtonEnable();
        }

        #region 定额子目

        /// <summary>
        /// 展开子目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dropDownButtonExpand_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The flag is cleared while ExpandQuantity toggles nodes, so the collapse events
            // raised here do not repopulate the left grid once for every node. The left grid is
            // refreshed once at the end instead.
            m_bSelectedDisplayLevel = false;
            ToolStripMenuItem menuItem = e.ClickedItem as ToolStripMenuItem;
            // Every entry of the drop-down must be a ToolStripMenuItem, because each is cast to
            // one and its Checked is set. Clearing all checks and then checking the clicked one
            // keeps exactly one level marked.
            foreach (var item in (sender as ToolStripDropDownItem).DropDownItems)
            {
                (item as ToolStripMenuItem).Checked = false;
            }
            menuItem.Checked = true;

            switch (menuItem.Text)
            {
                case "全部":
                    // Menu items are matched by their displayed text, so renaming a menu item in
                    // the designer silently turns this case into a no-op.
                    ExpandQuantity(10000);
                    break;
                case "第1层":
                    ExpandQuantity(1);
                    break;
                case "第2层":
                    ExpandQuantity(2);
                    break;
                case "第3层":
                    ExpandQuantity(3);
                    break;
                case "第4层":
                    ExpandQuantity(4);
                    break;
                case "第5层":
                    ExpandQuantity(5);
                    break;
                case "第6层":
                    ExpandQuantity(6);
                    break;
                default:
                    break;
            }

            m_bSelectedDisplayLevel = true;
            this.m_c1FlexGridCatalog.Populate(false, true);
        }


        #endregion

        /// <summary>
        /// 项目特征项发生变化时响应事件
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="curCharacterItem"></param>
        /// <param name="newCharacterItem"></param>
        void m_ucBillCharacterItem_BillCharacterItemEvent(UserControlBillWorkContent.BillOperation operation, BillCharacterItemEntity curCharacterItem, BillCharacterItemEntity newCharacterItem)
        {
            if (!m_isSelect)
            {
                return;
            }
            
        }

        /// <summary>
        ///  单项文本值发生变化时响应事件
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="newValue"></param>
        /// <param name="oldValue"></param>
        /// <param name="curCharacterItem"></param>
        void m_ucBillCharacterItem_BillCharacterValueChangeEvent(string flag, string newValue, string oldValue, BillCharacterItemEntity curCharacterItem)
        {
            if (!m_isSelect)
            {
                return;
            }
             
        }

        /// <summary>
        ///  设置控件中管理类型图标
        /// </summary>
        /// <param name="c1Control"></param>
        /// <param name="newRow"></param>
        /// <param name="newQuantity"></param>
        private void SetQuantityEditImage(C1FlexGridExtend<QuantityBaseEntity> c1Control, Row newRow, QuantityBaseEntity newQuantity)
        {
            // The icon goes into the Name column of the given grid. For a catalog, HasChildData
            // selects the plain or the "3" file set, and IsLastCatalog selects the leaf icon
            // whatever Expanded is; for example a collapsed catalog that has child data and is not
            // last gets 15-14-tree-close3.gif. Only locked rows are recoloured; unlocked rows keep
            // their current style.
            ImageList image1717 = SystemPath.ImageList1717;
            ImageList image1514 = SystemPath.ImageList1514;
            switch (newQuantity.TypeID)
            {
                case QuantityType.CATALOG:
                    if (newQuantity.HasChildData())
                    {

                        // Inside each set, Expanded picks the open or close icon, but a last-level
                        // catalog shows the leaf icon in both states.
                        if (newQuantity.Expanded)
                        {
                            if (newQuantity.IsLastCatalog())
                            {
                                c1Control.SetCellImage((newRow as RowCol).Index, c1Control.Cols.IndexOf("Name"), image1514.Images["15-14-tree-leaf3.gif"]);
                            }
                            else
                            {
                                c1Control.SetCellImage((newRow as RowCol).Index, c1Control.Cols.IndexOf("Name"), image1514.Images["15-14-tree-open3.gif"]);
                            }
                        }
                        else
                        {
                            if (newQuantity.IsLastCatalog())
                            {
                                c1Control.SetCellImage((newRow as RowCol).Index, c1Control.Cols.IndexOf("Name"), image1514.Images["15-14-tree-leaf3.gif"]);
                            }
                            else
                            {
                                c1Control.SetCellImage((newRow as RowCol).Index, c1Control.Cols.IndexOf("Name"), image1514.Images["15-14-tree-close3.gif"]);
                            }
                        }
                    }
                    else
                    {
                        if (newQuantity.Expanded)
                        {
                            if (newQuantity.IsLastCatalog())
                            {
                                c1Control.SetCellImage((newRow as RowCol).Index, c1Control.Cols.IndexOf("Name"), image1514.Images["15-14-tree-leaf.gif"]);
                            }
                            else
                            {
                                c1Control.SetCellImage((newRow as RowCol).Index, c1Control.Cols.IndexOf("Name"), image1514.Images["15-14-tree-open.gif"]);
                            }
                        }
                        else
                        {
                            if (newQuantity.IsLastCatalog())
                            {
                                c1Control.SetCellImage((newRow as RowCol).Index, c1Control.Cols.IndexOf("Name"), image1514.Images["15-14-tree-leaf.gif"]);
                            }
                            else
                            {
                                c1Control.SetCellImage((newRow as RowCol).Index, c1Control.Cols.IndexOf("Name"), image1514.Images["15-14-tree-close.gif"]);
                            }
                        }
                    }
                    break;
                case QuantityType.ITEMBILL:
                    // Bill items use the 17x17 list instead of the 15x14 list; rows of any other
                    // type get no icon.
                    c1Control.SetCellImage((newRow as RowCol).Index, c1Control.Cols.IndexOf("Name"), image1717.Images["17-17-清单.gif"]);
                    break;
                default:
                    break;
            }
            
            //变为锁定设置
            if (newQuantity.IsSettlementLock)
            {
                (newRow as RowCol).StyleNew.ForeColor = Color.Gray;
            }
        }

        /// <summary>
        /// 该方法主要处理右侧显示界面的项目特征
        /// </summary>
        /// <param name="curQty"></param>
        private void ShowQuantityInfo(QuantityBaseEntity curQty,LSMEntity lsm=null)
        {
            
            // Catalog rows pass null and bill item rows pass themselves to InitControl; TOP rows
            // and any other type leave the panel showing whatever it showed before.
            switch (curQty.TypeID)
            {
                case QuantityType.TOP:
                    break;
                case QuantityType.CATALOG:
                    this.m_ucBillCharacterItem.InitControl(null);
                    break;
                case QuantityType.ITEMBILL:
                    //解决慢的问题，直接显示项目特征，在子级显示工料机
                    this.m_ucBillCharacterItem.InitControl(curQty);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 展开定额
        /// </summary>
        /// <param name="level">级别</param>
        public void ExpandQuantity(int level)
        {
            // Every row of the right grid is visited and each node is set either way, so a manual
            // expand or collapse made earlier is overridden. For level 3, nodes at Level 0 and 1
            // are expanded and nodes at Level 2 or deeper are collapsed. Each collapse or expand
            // raises AfterCollapse, which redraws that row's icon.
            foreach (Row row in this.m_c1FlexGridQuantity.Rows)
            {
                if (row.Node == null)
                    continue;
                // Level is compared with level - 1, so choosing "第1层" collapses every node at
                // level 0 or deeper. Choosing "第2层" expands only level-0 nodes. "全部" passes 10000,
                // which expands every real level.
                if (row.Node.Level >= level - 1)
                {
                    row.Node.Expanded = false;
                }
                else
                {
                    row.Node.Expanded = true;
                }
            }
        }

        /// <summary>
        /// 修正分部专业属性，
        /// </summary>
        private void RepairCatalogSpecialityType()
        {
            // Only the direct children of ItemBillTable are examined and changed; the Count test
            // uses LINQ over that same top-level list.
            List<QuantityBaseEntity> catalogs = m_project.ItemBillTable.Children;
            // The catalogs are only retagged when no top-level catalog is already 建筑. After that,
            // only catalogs named exactly "建筑工程" or "安装工程" are changed. Other names and nested
            // catalogs are left as they are.
            if (catalogs.Count(p => p.SpecialityType == SpecialityType.BUILD) == 0)
            {
                // For example, top-level catalogs named 建筑工程, 安装工程 and 其他, none of them BUILD,
                // become BUILD, INSTALL and unchanged. If any top-level catalog is already BUILD,
                // nothing changes, even a 安装工程 catalog that is not INSTALL.
                List<QuantityBaseEntity> catalogList = catalogs.FindAll(p => p.Name == "建筑工程");
                if (catalogList != null)
                    for (int i = 0; i < catalogList.Count; i++)
                    {
                        catalogList[i].SpecialityType = SpecialityType.BUILD;
                    }

                catalogList = catalogs.FindAll(p => p.Name == "安装工程");
                if (catalogList != null)
                    for (int i = 0; i < catalogList.Count; i++)
                    {
                        catalogList[i].SpecialityType = SpecialityType.INSTALL;
                    }
            }
        }

        /// <summary>
        /// 更改序号
        /// </summary>
        public void SetBillItemCode()
        {
            // This runs first so that catalogs with the default speciality are tagged by name
            // before items are grouped by speciality below.
            RepairCatalogSpecialityType();
            // Items are numbered separately per speciality of their nearest catalog ancestor, in
            // the order returned by GetChildrenByType. The 建筑 items get the PT prefix and the 安装
            // items get the PA prefix. Items under any other speciality keep their old code.
            List<QuantityBaseEntity> jzBillItems = m_project.ItemBillTable.GetChildrenByType(QuantityType.ITEMBILL).FindAll(p => p.GetLastCatalogParent().SpecialityType == SpecialityType.BUILD);
            List<QuantityBaseEntity> azBillItems = m_project.ItemBillTable.GetChildrenByType(QuantityType.ITEMBILL).FindAll(p => p.GetLastCatalogParent().SpecialityType == SpecialityType.INSTALL);
            // For three BUILD items and two INSTALL items the codes become PT00000001 to
            // PT00000003 and PA00000001 to PA00000002. At i = 998 the 999th item gets
            // "000".Substring(0, 0) + "999" = "999", which makes PT00000999 the last distinct
            // code.
            for (int i = 0; i < jzBillItems.Count; i++)
            {
                QuantityBaseEntity item = jzBillItems[i];
                // From the 1000th item on, every remaining item gets the same code ending in 999,
                // so codes stop being unique past 999 items per speciality.
                if (i + 1 > 999)
                {
                    item.Code = "PT00000999";
                }
                else
                {
                    // Left-pads the 1-based position to three digits by taking part of "000". For
                    // example i = 6 gives "00" + "7" = "007", and i = 41 gives "0" + "42" = "042".
                    // Positions above 999 would make Substring get a negative length, so the
                    // branch above stops at 999.
                    string index = "000".Substring(0, 3 - (i + 1).ToString().Length) + (i + 1).ToString();
                    item.Code = "PT00000" + index;
                }
            }
            // The INSTALL items are numbered from 1 independently of the BUILD items, so a PT code
            // and a PA code can share the same three-digit suffix.
            for (int i = 0; i < azBillItems.Count; i++)
            {
                QuantityBaseEntity item = azBillItems[i];
                if (i + 1 > 999)
                {
                    item.Code = "PA00000999";
                }
                else
                {
                    string index = "000".Substring(0, 3 - (i + 1).ToString().Length) + (i + 1).ToString();
                    item.Code = "PA00000" + index;
                }
            }
        }

        #region 右键菜单选项

        private void CMenuItemAdd_Click(object sender, EventArgs e)
        {
            // Add, cut, copy, move up and move down each pick the left or the right variant from
            // m_lastFocusPos; paste and delete do the same without a default branch, which has the
            // same effect.
            switch (m_lastFocusPos)
            {
                case FocusPostionType.CATALOG:
                    AddCatalog();
                    break;

                case FocusPostionType.QUANTITY:
                    AddItemBill();
                    break;

                default:
                    break;
            }
        }

        private void CMenuItemAddChild_Click(object sender, EventArgs e)
        {
            // Adding a child always targets the left grid, whatever m_lastFocusPos holds;
            // GetAddChildEnable keeps the command disabled while the right grid has focus.
            AddChildCatalog();
        }

        private void CMenuItemCut_Click(object sender, EventArgs e)
        {
            switch (m_lastFocusPos)
            {
                case FocusPostionType.CATALOG:
                    CatalogCut();
                    break;

                case FocusPostionType.QUANTITY:
                    ItemBillCut();
                    break;

                default:
                    break;
            }
        }

        private void CMenuItemCopy_Click(object sender, EventArgs e)
        {
            switch (m_lastFocusPos)
            {
                case FocusPostionType.CATALOG:
                    CatalogCopy();
                    break;

                case FocusPostionType.QUANTITY:
                    ItemBillCopy();
                    break;

                default:
                    break;
            }
        }

        private void CMenuItemPaste_Click(object sender, EventArgs e)
        {
            switch (m_lastFocusPos)
            {
                case FocusPostionType.CATALOG:
                    CatalogPaste();
                    break;

                case FocusPostionType.QUANTITY:
                    ItemBillPaste();
                    break;
            }
        }

        private void CMenuItemDel_Click(object sender, EventArgs e)
        {
            switch (m_lastFocusPos)
            {
                case FocusPostionType.CATALOG:
                    DeleteCatalog();
                    break;

                case FocusPostionType.QUANTITY:
                    DeleteItemBill();
                    break;
            }
        }
      
        private void CMenuItemMoveUp_Click(object sender, EventArgs e)
        {
            switch (m_lastFocusPos)
            {
                case FocusPostionType.CATALOG:
                    CatalogMoveUp();
                    break;

                case FocusPostionType.QUANTITY:
                    ItemBillMoveUp();
                    break;
                default:
                    break;
            }
        }

        private void CMenuItemMoveDown_Click(object sender, EventArgs e)
        {
            switch (m_lastFocusPos)
            {
                case FocusPostionType.CATALOG:
                    CatalogMoveDown();
                    break;
                case FocusPostionType.QUANTITY:
                    ItemBillMoveDown();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 右侧，添加清单
        /// </summary>
        private void AddItemBill()
        {
            //1.获取焦点分部
            QuantityBaseEntity focusCatalog = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            // A new bill item is appended as the last child of a catalog. Otherwise it is added
            // next to the focused bill item through Add.
            QuantityBaseEntity newQuantity = QuantityFactory.GetInstance(QuantityType.ITEMBILL, m_project);
            newQuantity.IsDivideUnit = m_project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;
            // GetAddEnable only enables this command when the focused right row is a bill item or
            // a last-level catalog, and FocusedNode is read here without a null check.
            if (focusCatalog.TypeID == QuantityType.CATALOG)
            {
                focusCatalog.AddChild(newQuantity, -1);
            }
            else
            {
                focusCatalog.Add(newQuantity);
            }

            
            // Renumbering comes before Calculate and Populate, so the new codes appear in the
            // refreshed grid.
            SetBillItemCode();
            //1.重算工程整体工程量
            m_project.ItemBillTable.Calculate(m_project);
            //3.重新显示
            m_c1FlexGridQuantity.Populate(false, true);
            // The left grid is repopulated as well, because its icons depend on HasChildData and
            // IsLastCatalog of the catalogs, which an added bill item can affect.
            m_c1FlexGridCatalog.Populate(false, true);
            //4.定位
            m_c1FlexGridQuantity.FindRowByUserData(newQuantity);
            SetToolButtonEnable();
            m_project.IsEdit = true;
        }
        /// <summary>
        /// 左侧，添加同级分部
        /// </summary>
        private void AddCatalog()
        {
            
            QuantityBaseEntity focusCatalog = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            QuantityBaseEntity newQuantity = QuantityFactory.GetInstance(QuantityType.CATALOG, m_project);
            // A new catalog inherits the speciality and type name of the focused catalog, so
            // renumbering groups its future items correctly.
            newQuantity.SpecialityType = focusCatalog.SpecialityType;
            (newQuantity as CatalogEntity).TypeName = (focusCatalog as CatalogEntity).TypeName;
            newQuantity.Name = "新建项目名称";
            focusCatalog.Add(newQuantity);
            //重新显示
            m_c1FlexGridCatalog.Populate(false, true);
            // The right grid is repopulated too because it may be showing the parent's subtree.
            // Neither renumbering nor Calculate runs, since a new catalog starts with no bill
            // items and so changes no codes or totals.
            m_c1FlexGridQuantity.Populate(false, true);
            //定位
            m_c1FlexGridCatalog.FindRowByUserData(newQuantity);
            SetToolButtonEnable();
            m_project.IsEdit = true;
        }
        /// <summary>
        /// 左侧，添加子分部
        /// </summary>
        private void AddChildCatalog()
        {
            QuantityBaseEntity focusCatalog = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            QuantityBaseEntity newQuantity = QuantityFactory.GetInstance(QuantityType.CATALOG, m_project);
            newQuantity.SpecialityType = focusCatalog.SpecialityType;
            (newQuantity as CatalogEntity).TypeName = (focusCatalog as CatalogEntity).TypeName;
            newQuantity.Name = "新建项目名称";
            // Passing -1 appends the new catalog as the last child of the focused one, the same
            // position convention AddItemBill and ItemBillPaste use.
            focusCatalog.AddChild(newQuantity, -1);
            //重新显示
            m_c1FlexGridCatalog.Populate(false, true);
            m_c1FlexGridQuantity.Populate(false, true);
            //定位
            m_c1FlexGridCatalog.FindRowByUserData(newQuantity);
            SetToolButtonEnable();
            m_project.IsEdit = true;
        }

        /// <summary>
        /// 右侧，删除清单
        /// </summary>
        private void DeleteItemBill()
        {
            // Every visible selected row is deleted. GetDeleteEnable allows this only when no
            // catalog row is in the selection.
            foreach (Row curRow in m_c1FlexGridQuantity.VisableSelected)
            {
                // Each selected row's entity is deleted from the tree; rows without an entity are
                // skipped. Renumbering and recalculation then run once for the whole batch rather
                // than once per row.
                QuantityBaseEntity focusItemBill = (curRow as RowCol).UserData as QuantityBaseEntity;
                if (focusItemBill == null)
                    continue;
                focusItemBill.Delete();
            }

            SetBillItemCode();
            //1.重算工程整体工程量
            m_project.ItemBillTable.Calculate(m_project);
            //2.重新显示
            m_c1FlexGridQuantity.Populate(false, true);
            m_c1FlexGridCatalog.Populate(false, true);
            SetToolButtonEnable();
            m_project.IsEdit = true;
        }

        /// <summary>
        /// 左侧，删除分部
        /// </summary>
        private void DeleteCatalog()
        {
            QuantityBaseEntity focusCatalog = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            if (focusCatalog == null)
                return;

            // The focused catalog is removed from the tree first; renumbering and Calculate then
            // run over what remains, and the left grid is redrawn before its new focus is read.
            focusCatalog.Delete();

            SetBillItemCode();

            //1.重算工程整体工程量
            m_project.ItemBillTable.Calculate(m_project);
            //3.重新显示
            m_c1FlexGridCatalog.Populate(false, true);

            // After the delete, the left grid focus has moved, so the right grid is re-bound to
            // whichever catalog is now focused, or to the whole table when none is.
            QuantityBaseEntity curCatalog = m_c1FlexGridCatalog.FocusedNode == null ? null : (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            if (curCatalog != null)
            {
                this.m_c1FlexGridQuantity.CustomSource = curCatalog;
                this.m_c1FlexGridQuantity.Populate(false, true);
                this.SetToolButtonEnable();
            }
            else if (m_c1FlexGridCatalog.FocusedNode == null)
            {
                // When the focused node exists but carries no entity, neither branch runs and the
                // right grid keeps its previous source until another click rebinds it.
                this.m_c1FlexGridQuantity.CustomSource = m_project.ItemBillTable;
                this.m_c1FlexGridQuantity.Populate(false, true);
            }
            SetToolButtonEnable();
            m_project.IsEdit = true;
        }

        /// <summary>
        /// 右侧，上移清单
        /// </summary>
        private void ItemBillMoveUp()
        {
            QuantityBaseEntity focusItemBill = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            // Moving changes the order returned by GetChildrenByType, so codes are renumbered to
            // match. No Calculate runs, and only the right grid is repopulated.
            focusItemBill.MoveUp();
            SetBillItemCode();
            //3.重新显示
            m_c1FlexGridQuantity.Populate(false, true);
            SetToolButtonEnable();
            m_project.IsEdit = true;
        }

        /// <summary>
        /// 左侧，上移分部
        /// </summary>
        private void CatalogMoveUp()
        {
            QuantityBaseEntity focusCatalog = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            // A catalog move reorders every bill item beneath it, so renumbering is needed, and
            // both grids are repopulated because the right grid may show the moved catalog or its
            // parent.
            focusCatalog.MoveUp();
            SetBillItemCode();
            //3.重新显示
            m_c1FlexGridCatalog.Populate(false, true);
            m_c1FlexGridQuantity.Populate(false, true);
            SetToolButtonEnable();
            m_project.IsEdit = true;

        }

        /// <summary>
        /// 右侧，下移清单
        /// </summary>
        private void ItemBillMoveDown()
        {
            QuantityBaseEntity focusItemBill = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            focusItemBill.MoveDown();
            SetBillItemCode();
            //3.重新显示
            m_c1FlexGridQuantity.Populate(false, true);
            SetToolButtonEnable();
            m_project.IsEdit = true;
        }
        /// <summary>
        /// 左侧，下移分部
        /// </summary>
        private void CatalogMoveDown()
        {
            QuantityBaseEntity focusCatalog = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            focusCatalog.MoveDown();

            SetBillItemCode();
            //3.重新显示
            m_c1FlexGridCatalog.Populate(false, true);
            m_c1FlexGridQuantity.Populate(false, true);
            SetToolButtonEnable();
            m_project.IsEdit = true;
        }

        private void ItemBillCopy()
        {
            QuantityBaseEntity focusItemBill = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            // 10016 holds copied bill items and 10017 holds copied catalogs. Paste reads from the
            // same key, so copy and paste must use matching numbers.
            DataStorageItem storage = DataStorageManage.GetDataStorage(DataStorageManage.STORE_QUANTITY_OTHERITEMBILL);
            // The storage is cleared first, so each copy replaces the earlier clipboard instead of
            // adding to it.
            storage.Storages.RemoveAll();
            foreach (Row curRow in m_c1FlexGridQuantity.VisableSelected)
            {
                // Clones are stored, so later edits to the source rows do not change what gets
                // pasted.
                QuantityBaseEntity curQuantity = ((curRow as RowCol).UserData as QuantityBaseEntity).Clone() as QuantityBaseEntity;
                // Each clone is keyed by its own StorageGuid, so several selected rows become
                // several entries in the store.
                storage.Storages.AddData(curQuantity.StorageGuid, curQuantity);
            }
            SetToolButtonEnable();
        }

        private void CatalogCopy()
        {
            QuantityBaseEntity focusCatalog = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            DataStorageItem storage = DataStorageManage.GetDataStorage(DataStorageManage.STORE_CATALOG_OTHERITEMBILL);
            storage.Storages.RemoveAll();
            // Only the focused catalog is cloned, unlike ItemBillCopy, which stores every visible
            // selected row.
            QuantityBaseEntity quantity = focusCatalog.Clone() as QuantityBaseEntity;
            storage.Storages.AddData(quantity.StorageGuid, quantity);
            SetToolButtonEnable();
        }

        private void ItemBillCut()
        {
            // Cut copies first and then deletes. Reversing the order would store nothing, because
            // the selection would already be gone.
            ItemBillCopy();
            DeleteItemBill();
            m_project.IsEdit = true;
        }

        private void CatalogCut()
        {
            // The catalog is copied before DeleteCatalog removes it from the tree, so the store
            // holds a clone of the subtree that was cut.
            CatalogCopy();
            DeleteCatalog();
            m_project.IsEdit = true;
        }

        private void ItemBillPaste()
        {
            QuantityBaseEntity focusItemBill = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            DataStorageItem storage = DataStorageManage.GetDataStorage(DataStorageManage.STORE_QUANTITY_OTHERITEMBILL);
            // Paste leaves the store as it is, so GetPasteEnable keeps paste enabled afterwards
            // and the same contents can be pasted again.
            List<QuantityBaseEntity> items = QuantityEditCommon.GetQuantityFromStorage(storage);
            if (focusItemBill.TypeID == QuantityType.CATALOG)
            {
                foreach (QuantityBaseEntity item in items)
                {
                    QuantityBaseEntity curItem = item;
                    // Pasting onto a catalog appends the items as its last children. Pasting onto
                    // a bill item inserts them through Add on that item.
                    focusItemBill.AddChild(curItem, -1);
                }
            }
            else
            {
                foreach (QuantityBaseEntity item in items)
                {
                    QuantityBaseEntity curItem = item;
                    // Each stored item goes through Add on the focused bill item, in the order the
                    // store returns them.
                    focusItemBill.Add(curItem);
                }
            }

            SetBillItemCode();
            //1.重算工程整体工程量
            m_project.ItemBillTable.Calculate(m_project);
            //2.重新显示
            m_c1FlexGridQuantity.Populate(false, true);
            m_c1FlexGridCatalog.Populate(false, true);
            // The first pasted entry is focused, or the target itself when the storage was empty.
            if (items.Count != 0)
            {
                m_c1FlexGridQuantity.FindRowByUserData(items[0]);
            }
            else
            {
                m_c1FlexGridQuantity.FindRowByUserData(focusItemBill);
            }
            SetToolButtonEnable();
            m_project.IsEdit = true;
        }

        private void CatalogPaste()
        {
            QuantityBaseEntity focusCatalog = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            DataStorageItem storage = DataStorageManage.GetDataStorage(DataStorageManage.STORE_CATALOG_OTHERITEMBILL);
            List<QuantityBaseEntity> catalogs = QuantityEditCommon.GetQuantityFromStorage(storage);
            foreach (QuantityBaseEntity catalog in catalogs)
            {
                // Pasted catalogs take the speciality of the target, so their bill items are
                // renumbered under the target's prefix.
                catalog.SpecialityType = focusCatalog.SpecialityType;
                // Each pasted catalog goes through Add on the focused catalog, and the store is
                // left as it is, as in ItemBillPaste.
                focusCatalog.Add(catalog);
            }

            SetBillItemCode();
            //1.重算工程整体工程量
            m_project.ItemBillTable.Calculate(m_project);
            //2.重新显示
            m_c1FlexGridCatalog.Populate(false, true);
            m_c1FlexGridQuantity.Populate(false, true);
            if (catalogs.Count != 0)
            {
                m_c1FlexGridCatalog.FindRowByUserData(catalogs[0]);
            }
            else
            {
                m_c1FlexGridCatalog.FindRowByUserData(focusCatalog);
            }
            SetToolButtonEnable();
            m_project.IsEdit = true;
        }
        #endregion


        #region 按钮使能判断

        /// <summary>
        /// 设置操作按钮能否使用
        /// </summary>
        private void SetToolButtonEnable()
        {
            //菜单中的使能
            this.CMenuItemAdd.Enabled = this.cbtAdd.Enabled = GetAddEnable();
            // Each chained assignment gives a menu item and its toolbar button one shared Enabled
            // value, so both entry points to a command turn on and off together. Every getter
            // branches on m_lastFocusPos, so the result describes the grid last pressed.
            this.CMenuItemAddChild.Enabled = this.cbtAddChild.Enabled = GetAddChildEnable();
            this.CMenuItemDel.Enabled = this.cbtDelete.Enabled = GetDeleteEnable();
            this.CMenuItemMoveUp.Enabled = this.cbtMoveUp.Enabled = GetMoveUpEnable();
            this.CMenuItemMoveDown.Enabled = this.cbtMoveDown.Enabled = GetMoveDownEnable();
            this.CMenuItemCopy.Enabled = this.cbtCopy.Enabled = GetCopyEnable();
            this.CMenuItemCut.Enabled = this.cbtCut.Enabled = GetCutEnable();
            this.CMenuItemPaste.Enabled = this.cbtPaste.Enabled = GetPasteEnable();
            
            //菜单中未实现的功能
            this.CMenuItemMoveLeft.Enabled = GetMoveLeftEnable();
            this.CMenuItemMoveRight.Enabled = GetMoveRightEnable();
        }

        /// <summary>
        /// 获取添加是否使用
        /// </summary>
        /// <returns>可使用：true，反正false</returns>
        private bool GetAddEnable()
        {
            //右侧清单添加
            if (m_lastFocusPos == FocusPostionType.QUANTITY)
            {
                if (m_c1FlexGridQuantity.FocusedNode == null)
                    return false;
                // Because && binds tighter than ||, the test below reads (catalog and last-level)
                // or bill item: a bill item qualifies, a last-level catalog qualifies, and a
                // catalog that is not last-level does not.
                QuantityBaseEntity focusQty = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
                ///在分项工程下添加清单和添加子分项
                if (focusQty.TypeID == QuantityType.CATALOG && focusQty.IsLastCatalog() || focusQty.TypeID == QuantityType.ITEMBILL)
                {
                    return true;
                }
                return false;
            }
            //跟分部同级添加
            else
            {
                if (m_c1FlexGridCatalog.FocusedNode == null)
                    return false;
                // On the left, any editable catalog allows a sibling catalog to be added;
                // IsLastCatalog is not checked there.
                QuantityBaseEntity focusCatalog = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as QuantityBaseEntity;
                ///在可编辑的分项工程下添加清单和添加子分项
                if (focusCatalog.TypeID == QuantityType.CATALOG && focusCatalog.Editable)
                {
                    return true;
                }
                return false;
            }

        }

        /// <summary>
        /// 添加子级是否使用
        /// </summary>
        /// <returns>可使用：true，反正false</returns>
        private bool GetAddChildEnable()
        {
            //右侧清单不可添加子级
            if (m_lastFocusPos == FocusPostionType.QUANTITY)
            {
                // Child catalogs can only be added from the left grid, so this returns false
                // whenever the right grid was pressed last.
                return false;
            }
            else
            {
                if (m_c1FlexGridCatalog.FocusedNode == null)
                    return false;
                QuantityBaseEntity focusCatalog = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as QuantityBaseEntity;
                ///在可编辑的分项工程下添加清单和添加子分项
                if (focusCatalog.TypeID == QuantityType.CATALOG && focusCatalog.IsChildCatalog())
                {
                    // A child catalog can be added under any catalog for which IsChildCatalog is
                    // true, except those of the 建筑面积 speciality.
                    return focusCatalog.SpecialityType != SpecialityType.COMBINATION_OTHER;
                }
                return false;
            }
        }

        /// <summary>
        /// 删除是否使用
        /// </summary>
        /// <returns>可使用：true，反正false</returns>
        private bool GetDeleteEnable()
        {
            if (m_lastFocusPos == FocusPostionType.QUANTITY)
            {
                // With an empty selection, Find returns null, so delete is enabled whenever a node
                // is focused; DeleteItemBill then deletes nothing but still renumbers,
                // recalculates and repopulates.
                if (m_c1FlexGridQuantity.FocusedNode == null)
                    return false;
                // Deletion is refused as soon as any selected row is a catalog. Copy and cut use
                // the same rule.
                return null == m_c1FlexGridQuantity.VisableSelected.Find(p => ((p as RowCol).UserData as QuantityBaseEntity).TypeID == QuantityType.CATALOG);
            }
            else
            {
                if (m_c1FlexGridCatalog.FocusedNode == null)
                    return false;
                // On the left, delete follows the same editable-catalog rule as move, copy, cut
                // and paste.
                QuantityBaseEntity focusCatalog = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as QuantityBaseEntity;
                if (focusCatalog.TypeID == QuantityType.CATALOG && focusCatalog.Editable)
                {
                    return true;
                }
                return false;

            }
        }

        /// <summary>
        /// 上移是否使用
        /// </summary>
        /// <returns>可使用：true，反正false</returns>
        private bool GetMoveUpEnable()
        {
            if (m_lastFocusPos == FocusPostionType.QUANTITY)
            {
                if (m_c1FlexGridQuantity.FocusedNode == null)
                    return false;
                QuantityBaseEntity focusQuantity = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
                ///分部不可在右侧移动
                if (focusQuantity.TypeID == QuantityType.CATALOG)
                {
                    // A catalog focused in the right grid can only be moved from the left grid, so
                    // both move getters return false for it here and leave the position check to
                    // MoveUpEnable otherwise.
                    return false;
                }
                return focusQuantity.MoveUpEnable();
            }

            else
            {
                if (m_c1FlexGridCatalog.FocusedNode == null)
                    return false;
                QuantityBaseEntity focusCatalog = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as QuantityBaseEntity;
                if (focusCatalog.TypeID == QuantityType.CATALOG && focusCatalog.Editable)
                {
                    return focusCatalog.MoveUpEnable();
                }
                return false;
            }

        }

        /// <summary>
        /// 下移是否使用
        /// </summary>
        /// <returns>可使用：true，反正false</returns>
        private bool GetMoveDownEnable()
        {
            if (m_lastFocusPos == FocusPostionType.QUANTITY)
            {
                if (m_c1FlexGridQuantity.FocusedNode == null)
                    return false;
                QuantityBaseEntity focusQuantity = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
                ///分部不可在右侧移动
                if (focusQuantity.TypeID == QuantityType.CATALOG)
                {
                    return false;
                }
                return focusQuantity.MoveDownEnable();
            }
            else
            {
                if (m_c1FlexGridCatalog.FocusedNode == null)
                    return false;
                QuantityBaseEntity focusCatalog = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as QuantityBaseEntity;
                if (focusCatalog.TypeID == QuantityType.CATALOG && focusCatalog.Editable)
                {
                    return focusCatalog.MoveDownEnable();
                }
                return false;
            }
        }

        /// <summary>
        /// 复制是否可用
        /// </summary>
        /// <returns>可以使用：true，反之false</returns>
        private bool GetCopyEnable()
        {
            if (m_lastFocusPos == FocusPostionType.QUANTITY)
            {
                if (m_c1FlexGridQuantity.FocusedNode == null)
                    return false;

                // Copy on the right stores every visible selected row, so a single catalog
                // anywhere in the selection blocks it; on the left only the focused catalog is
                // copied.
                return null == m_c1FlexGridQuantity.VisableSelected.Find(p => ((p as RowCol).UserData as QuantityBaseEntity).TypeID == QuantityType.CATALOG);
            }
            else
            {
                if (m_c1FlexGridCatalog.FocusedNode == null)
                    return false;
                QuantityBaseEntity focusCatalog = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as QuantityBaseEntity;
                if (focusCatalog.TypeID == QuantityType.CATALOG && focusCatalog.Editable)
                {
                    return true;
                }
                return false;

            }


        }

        /// <summary>
        /// 剪切是否可用
        /// </summary>
        /// <returns>可以使用：true，反之false</returns>
        private bool GetCutEnable()
        {
            if (m_lastFocusPos == FocusPostionType.QUANTITY)
            {
                if (m_c1FlexGridQuantity.FocusedNode == null)
                    return false;
                return null == m_c1FlexGridQuantity.VisableSelected.Find(p => ((p as RowCol).UserData as QuantityBaseEntity).TypeID == QuantityType.CATALOG);

            }
            else
            {
                if (m_c1FlexGridCatalog.FocusedNode == null)
                    return false;
                QuantityBaseEntity focusCatalog = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as QuantityBaseEntity;
                if (focusCatalog.TypeID == QuantityType.CATALOG && focusCatalog.Editable)
                {
                    return true;
                }
                return false;

            }
        }

        /// <summary>
        /// 粘贴是否可用
        /// </summary>
        /// <returns>可以使用：true，反之false</returns>
        private bool GetPasteEnable()
        {
            if (m_lastFocusPos == FocusPostionType.QUANTITY)
            {
                if (m_c1FlexGridQuantity.FocusedNode == null)
                    return false;
                QuantityBaseEntity focusItemBill = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
                // Bill items may only be pasted onto a bill item or a last-level catalog.
                if (focusItemBill.TypeID == QuantityType.CATALOG && !focusItemBill.IsLastCatalog())
                {
                    return false;
                }
                DataStorageItem storage = DataStorageManage.GetDataStorage(DataStorageManage.STORE_QUANTITY_OTHERITEMBILL);
                // The store is read on every SetToolButtonEnable call, so paste turns on as soon
                // as a copy has filled the bill-item store.
                List<QuantityBaseEntity> quantities = QuantityEditCommon.GetQuantityFromStorage(storage);
                // An empty clipboard disables paste, so the paste methods normally receive at
                // least one entry.
                if (quantities.Count == 0)
                    return false;
                return true;
            }
            else
            {
                if (m_c1FlexGridCatalog.FocusedNode == null)
                    return false;
                QuantityBaseEntity focusCatalog = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as QuantityBaseEntity;
                if (focusCatalog.TypeID == QuantityType.CATALOG && focusCatalog.Editable)
                {
                    // On the left, paste needs an editable focused catalog and a non-empty catalog
                    // store; for example, right after CatalogCopy the store holds one clone, so
                    // paste is enabled on every editable catalog.
                    DataStorageItem storage = DataStorageManage.GetDataStorage(DataStorageManage.STORE_CATALOG_OTHERITEMBILL);
                    List<QuantityBaseEntity> quantities = QuantityEditCommon.GetQuantityFromStorage(storage);
                    if (quantities.Count == 0)
                        return false;
                    return true;
                }
                return false;
            }

        }

        /// <summary>
        /// 左移是否可用
        /// </summary>
        /// <returns>可以使用：true，反之false</returns>
        private bool GetMoveLeftEnable()
        {
            if (m_lastFocusPos == FocusPostionType.QUANTITY)
            {
                if (m_c1FlexGridQuantity.FocusedNode == null)
                    return false;
                QuantityBaseEntity focusItemBill = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            }
            else
            {
                if (m_c1FlexGridCatalog.FocusedNode == null)
                    return false;
                QuantityBaseEntity focusCatalog = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            }
            return false;
        }

        /// <summary>
        /// 右移是否可用
        /// </summary>
        /// <returns>可以使用：true，反之false</returns>
        private bool GetMoveRightEnable()
        {
            if (m_lastFocusPos == FocusPostionType.QUANTITY)
            {
                if (m_c1FlexGridQuantity.FocusedNode == null)
                    return false;
                QuantityBaseEntity focusItemBill = (m_c1FlexGridQuantity.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            }
            else
            {
                if (m_c1FlexGridCatalog.FocusedNode == null)
                    return false;
                QuantityBaseEntity focusCatalog = (m_c1FlexGridCatalog.FocusedNode as RowCol).UserData as QuantityBaseEntity;
            }
            return false;
        }

        #endregion


        #region 其他方法

        private void SetResourceLibAutoHide()
        {
            // Builds the toggle label for the bottom panel. It is a Label with the image on the
            // left and the text on the right, 110 by 30 pixels, docked to the right edge of
            // splitterDown.
            m_pictureBoxHide = new Label();
            m_pictureBoxHide.Size = new Size(110, 30);
            m_pictureBoxHide.Image = SystemPath.ImageList1212.Images["downhide.png"];
            m_pictureBoxHide.ImageAlign = ContentAlignment.MiddleLeft;
            m_pictureBoxHide.Cursor = Cursors.Hand;
            m_pictureBoxHide.Dock = DockStyle.Right;
            m_pictureBoxHide.Text = "  隐藏项目特征";
            m_pictureBoxHide.Font = new Font("宋体", 9F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            m_pictureBoxHide.ForeColor = Color.Black;
            m_pictureBoxHide.TextAlign = ContentAlignment.MiddleRight;
            // The label has to stay a direct child of splitterDown, because PictureBoxHide_Click
            // finds the splitter through the label's Parent and the panels through the splitter's
            // Parent.
            splitterDown.Controls.Add(m_pictureBoxHide);
            this.m_pictureBoxHide.Click += new EventHandler(PictureBoxHide_Click);
            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(m_pictureBoxHide, "隐藏项目特征");
            // The initial state "hide" matches the bottom panel being visible at start, so the
            // first click hides it.
            toolTip.Tag = "hide";
            m_pictureBoxHide.Tag = toolTip;
        }

        private void PictureBoxHide_Click(object sender, EventArgs e)
        {
            // The sender is the label itself; its Tag holds the ToolTip created in
            // SetResourceLibAutoHide.
            Label image = sender as Label;
            Control cbC = null;
            Control cbB = null;
            Splitter box = image.Parent as Splitter;
            // panelTop and panelBottom are searched among the splitter's siblings, the children of
            // its parent control.
            Control parent = box.Parent;
            foreach (Control con in parent.Controls)
            {
                // Panels are found by their designer Name, so renaming panelBottom or panelTop
                // breaks the toggle.
                if (!con.Equals(box) && con.Name.Equals("panelBottom"))
                {
                    cbB = con;
                }
                if (!con.Equals(box) && con.Name.Equals("panelTop"))
                {
                    cbC = con;
                }
            }

            // If panelBottom is not found, the click changes nothing. Both branches set the height
            // of panelTop, so that panel has to be found as well.
            if (cbB != null)
            {
                ToolTip tip = image.Tag as ToolTip;
                // The tooltip Tag records the current state: "hide" means the panel is visible and
                // the next click hides it.
                if (tip.Tag.ToString().Equals("hide"))
                {
                    tip.Tag = "display";
                    image.Image = SystemPath.ImageList1212.Images["updisplay.png"];
                    tip.SetToolTip(image, "显示项目特征");
                    image.Text = "  显示项目特征";
                    // The panel height is saved before it is hidden so it can be given back when
                    // the panel is shown again.
                    m_hideHeight = cbB.Height;
                    cbB.Visible = false;
                    // With the panel hidden, the splitter docks to the bottom and the top area
                    // fills everything above it.
                    splitterDown.Dock = DockStyle.Bottom;
                    // For example, with a parent 694 pixels high and a 16-pixel splitter, panelTop
                    // becomes 694 - 16 = 678 while the bottom panel is hidden.
                    cbC.Height = cbC.Parent.Height - splitterDown.Height;
                }
                else
                {
                    tip.Tag = "hide";
                    image.Image = SystemPath.ImageList1212.Images["downhide.png"];
                    tip.SetToolTip(image, "隐藏项目特征");
                    image.Text = "  隐藏项目特征";
                    // The splitter is docked back to the top before the bottom panel becomes
                    // visible again, restoring the layout that was in place before hiding.
                    splitterDown.Dock = DockStyle.Top;
                    cbB.Visible = true;
                    // On show, the top area shrinks by the splitter height plus the saved panel
                    // height. For example, 694 - 16 - 47 = 631.
                    cbC.Height = cbC.Parent.Height - splitterDown.Height - m_hideHeight;
                }
            }
        }
        #endregion
    }
}
