/*
 * Edits a project's survey fee table as a tree of SurveyFeeEntity rows shown in a grid wrapper.
 * Every change (cell edit, insert, insert child, move, delete) is wrapped in a command and handed
 * to the shared CommandManager, so Undo and Redo can replay it. The order numbers are then
 * rebuilt, the fee calculator recomputes the table, and the grid is repopulated. BeforeEdit stores
 * the cell value in m_oldValue, and AfterEdit compares against it. SetControlEnable runs after
 * each action to enable the toolbar buttons and menu items from the focused row and the undo and
 * redo counts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Base.BaseData;
using Base.BaseInterface;
using Base.BaseSetting;
using Base.CustomControls;

using C1.Win.C1FlexGrid;

using Business.CalculateFeeTable;
using Business.Command;

using Model.FeeTableModel;
using Model.ProjectModel;

namespace UI.Project.ProjectFee
{
    /// <summary>
    /// 设置勘察费界面
    /// </summary>
    public partial class FormSurveyFee : BaseC1From
    {
        #region 成员变量

        /// <summary>
        /// 操作日志
        /// </summary>
        private CommandManager m_commandManager;

        /// <summary>
        /// 修改属性值操作对象
        /// </summary>
        private CommonChangeValueOperation m_changeValueOperation;

        /// <summary>
        /// 树节点操作对象
        /// </summary>
        private CommonTreeOperation<SurveyFeeEntity> m_treeOperation;

        /// <summary>
        /// Grid 非复合对象
        /// </summary>
        C1FlexGridExtend<SurveyFeeEntity> m_c1FlexGridExtendItemList;

        /// <summary>
        /// 修改前的值
        /// </summary>
        private object m_oldValue;

        /// <summary>
        /// 工程类
        /// </summary>
        private ProjectEntity m_project;

        /// <summary>
        /// 计算勘察费用
        /// </summary>
        private SurveyFeeTableCalculate m_surveyFeeCalculate;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public FormSurveyFee(ProjectEntity projectEntity, CommandManager manager)
        {
            // Must run first: panelData, the buttons and the context menu used below are created
            // here.
            InitializeComponent();

            this.SetDoubleBuffered();

            m_project = projectEntity;
            m_commandManager = manager;

            // The calculator is bound to the same project whose SurveyFeeTable the grid shows, so
            // each Calculate call updates the rows in place.
            m_surveyFeeCalculate = new SurveyFeeTableCalculate(projectEntity);

            // The grid wrapper is created in code and placed in panelData, which fills the area
            // below the toolbar panel.
            m_c1FlexGridExtendItemList = new C1FlexGridExtend<SurveyFeeEntity>(true, false, 1);
            m_c1FlexGridExtendItemList.Parent = this.panelData;

            // Totals are computed before the fee tree is bound, so the first display already shows
            // calculated values.
            m_surveyFeeCalculate.Calculate();
            // The source is the root entity of the fee tree. Its children are the rows, and an
            // empty Children list means an empty table, which menuItemInsert_Click handles
            // separately.
            m_c1FlexGridExtendItemList.CustomSource = m_project.SurveyFeeTable.FeeEntity;

            // Column Name values are used as property names in ChangeValueCommand, and Caption
            // values drive the editing rules in EnterCell, so both must stay in sync with
            // InitSurveyFeeTableColumn.
            m_c1FlexGridExtendItemList.ColumnList = InitSurveyFeeTableColumn();
        }
        #endregion

        #region 窗体初始化
        /// <summary>
        /// 窗体初始化
        /// </summary>
        private void UserControlSporadicItem_Load(object sender, EventArgs e)
        {
            // Images are looked up by key in the shared 16x16 image list, so the keys must match
            // that list's entries exactly.
            this.c1ButtonUndo.Image = SystemPath.ImageList1616.Images["16-16-撤销.png"];
            this.c1ButtonRedo.Image = SystemPath.ImageList1616.Images["16-16-重做.png"];
            // Each chained assignment gives the context menu item and its matching toolbar button
            // the same image.
            this.menuItemDelete.Image = this.c1ButtonDelete.Image = SystemPath.ImageList1616.Images["16-16-删除.png"];
            this.menuItemInsert.Image = this.c1ButtonAddSibling.Image = SystemPath.ImageList1616.Images["16-16-新增.png"];
            this.menuItemInsertChild.Image = this.c1ButtonAddChild.Image = SystemPath.ImageList1616.Images["16-16-新增子级.png"];
            this.menuItemMoveUp.Image = this.c1ButtonMoveUp.Image = SystemPath.ImageList1616.Images["16-16-上移.png"];
            this.menuItemMoveDown.Image = this.c1ButtonMoveDown.Image = SystemPath.ImageList1616.Images["16-16-下移.png"];

            // The operation objects are created here, not in the constructor. Every command built
            // by the handlers below takes one of them, and those handlers are only wired after
            // this point.
            this.m_changeValueOperation = new CommonChangeValueOperation();
            this.m_treeOperation = new CommonTreeOperation<SurveyFeeEntity>();

            // Click, RowColChange and EnterCell keep the button states and per-cell editability
            // current, while BeforeEdit and AfterEdit record each value change as a command.
            m_c1FlexGridExtendItemList.Click += new EventHandler(c1FlexGridExtendItemList_Click);
            m_c1FlexGridExtendItemList.BeforeEdit += new RowColEventHandler(c1FlexGridExtendItemList_BeforeEdit);
            m_c1FlexGridExtendItemList.AfterEdit += new RowColEventHandler(c1FlexGridExtendItemList_AfterEdit);
            m_c1FlexGridExtendItemList.EnterCell += new EventHandler(c1FlexGridExtendItemList_EnterCell);
            m_c1FlexGridExtendItemList.RowColChange += new EventHandler(c1FlexGridExtendItemList_RowColChange);

            m_c1FlexGridExtendItemList.ContextMenuStrip = this.menuSporadicItem;
            // The menu is refreshed before it opens, so its items reflect the row under focus at
            // that moment.
            this.menuSporadicItem.Opening+=new System.ComponentModel.CancelEventHandler(menuSporadicItem_Opening);

            this.m_c1FlexGridExtendItemList.InitialControl(false);

            (m_c1FlexGridExtendItemList.Cols[0] as RowCol).Visible = false;
            // Sets the initial button states. Null arguments are fine because the handler ignores
            // them.
            c1FlexGridExtendItemList_Click(null, null);
        }

        /// <summary>
        /// Recomputes which menu items are enabled right before the context menu is shown.
        /// </summary>
        private void menuSporadicItem_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            c1FlexGridExtendItemList_Click(null, null);
        }
        #endregion

        #region 列表事件
        /// <summary>
        /// 修改完成后事件
        /// </summary>
        private void c1FlexGridExtendItemList_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                // The edited value is compared with the value captured in BeforeEdit. If the two
                // are equal, no command is recorded and the project is not marked edited, but the
                // finally block still recalculates and repopulates.
                object value = m_c1FlexGridExtendItemList.GetData(e.Row, e.Col);
                if (object.Equals(value, m_oldValue))
                    return;

                
                //数字过大判断
                if (m_c1FlexGridExtendItemList.Cols[e.Col].DataType == typeof(decimal))
                {
                    // Decimal columns reject values above 10^15. For example, entering
                    // 2000000000000000 in 单价 shows a message, restores the old value and records
                    // no command.
                    if (CommonFunctions.ToDecimal(value) > 1000000000000000)
                    {
                        PopMessage.PopupMessage("输入数字过大！");
                        // Puts the pre-edit value back into the cell. The early return still
                        // passes through finally.
                        m_c1FlexGridExtendItemList.Rows[e.Row][e.Col] = m_oldValue;
                        return;
                    }
                }



                // The command records the focused row's entity, the property named by the column
                // (for example "UnitPrice"), and the old and new values, so undo can restore the
                // previous value.
                m_commandManager.AddCommand(new ChangeValueCommand(m_changeValueOperation, (m_c1FlexGridExtendItemList.FocusedNode as RowCol).UserData,
                    m_c1FlexGridExtendItemList.Cols[e.Col].Name, m_oldValue, value));

                // Marks the project as modified so the change is known outside this form.
                m_project.IsEdit = true;

            }
            catch (Exception ex)
            {
                // Errors are shown and logged, not rethrown, so a failed edit leaves the form
                // open.
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
            finally
            {
                // Runs on every path, including the equal-value return, the size rejection and
                // exceptions. Totals are recomputed and the grid is rebuilt from the entities.
                m_surveyFeeCalculate.Calculate();
                m_c1FlexGridExtendItemList.Populate(false, false);
            }
        }

        /// <summary>
        /// 准备编辑事件
        /// </summary>
        private void c1FlexGridExtendItemList_BeforeEdit(object sender, RowColEventArgs e)
        {
            // This value is both the "no change" test and the old value stored in the undo command
            // in AfterEdit.
            this.m_oldValue = m_c1FlexGridExtendItemList.GetData(e.Row, e.Col);
        }

        /// <summary>
        /// 单击Grid事件
        /// </summary>
        private void c1FlexGridExtendItemList_Click(object sender, EventArgs e)
        {
            // Any click on the grid re-evaluates which actions the current row allows.
            SetControlEnable();
        }

        /// <summary>
        /// 行切换事件
        /// </summary>
        private void c1FlexGridExtendItemList_RowColChange(object sender, EventArgs e)
        {
            // Keyboard navigation changes the row without a click, so button states are refreshed
            // here too.
            SetControlEnable();
        }

        /// <summary>
        /// 进入单元格事件
        /// </summary>
        private void c1FlexGridExtendItemList_EnterCell(object sender, EventArgs e)
        {
            // AllowEditing is set on the whole column each time a cell is entered, so the rule
            // always applies to the row just entered.
            if (m_c1FlexGridExtendItemList.FocusedNode == null)
                return;

            SurveyFeeEntity entity = (m_c1FlexGridExtendItemList.FocusedNode as RowCol).UserData as SurveyFeeEntity;
            if (entity == null)
                return;

            // On the row named 工程勘察费（基本）, only 数量 is editable. On other rows, 单价 and 系数 are
            // editable only for rows without children, 深度 only for a childless row named 岩土工程勘探,
            // and any other column is editable.
            if (entity.Name == "工程勘察费（基本）" && m_c1FlexGridExtendItemList.Cols[m_c1FlexGridExtendItemList.Col].Caption != "数量")
            {
                (m_c1FlexGridExtendItemList.Cols[m_c1FlexGridExtendItemList.Col] as RowCol).AllowEditing = false;
            }
            else if (m_c1FlexGridExtendItemList.Cols[m_c1FlexGridExtendItemList.Col].Caption == "单价" ||
                m_c1FlexGridExtendItemList.Cols[m_c1FlexGridExtendItemList.Col].Caption == "系数")
            {
                (m_c1FlexGridExtendItemList.Cols[m_c1FlexGridExtendItemList.Col] as RowCol).AllowEditing = entity.Children.Count == 0;
            }
            else if (m_c1FlexGridExtendItemList.Cols[m_c1FlexGridExtendItemList.Col].Caption == "深度")
            {
                (m_c1FlexGridExtendItemList.Cols[m_c1FlexGridExtendItemList.Col] as RowCol).AllowEditing = entity.Children.Count == 0 &&
                    entity.Name.Trim() == "岩土工程勘探";
            }
            else
                (m_c1FlexGridExtendItemList.Cols[m_c1FlexGridExtendItemList.Col] as RowCol).AllowEditing = true;
        }
        #endregion 列表事件

        #region 操作事件
        /// <summary>
        /// 调用Command时的事件
        /// </summary>
        private void m_currentUICommand_OnActiveEvent()
        {
            // Same refresh sequence as after undo: recompute totals, rebuild the grid, then update
            // the button states.
            m_surveyFeeCalculate.Calculate();
            m_c1FlexGridExtendItemList.Populate(false, false);
            c1FlexGridExtendItemList_Click(null, null);
        }


        /// <summary>
        /// 新增事件
        /// </summary>
        private void menuItemInsert_Click(object sender, EventArgs e)
        {
            int newRow;
            SurveyFeeEntity newEntity = new SurveyFeeEntity();
            // New rows start with a quantity of 1.
            newEntity.Amount = 1;
            // With an empty table there is no focused row to insert after, so the entity becomes
            // the root's first child and is selected at row 1.
            if (m_c1FlexGridExtendItemList.CustomSource.Children.Count == 0)
            {
                m_commandManager.AddCommand(new AddChildCommand<SurveyFeeEntity>(
                    m_treeOperation, m_c1FlexGridExtendItemList.CustomSource, newEntity));

                BuildOrderID(m_c1FlexGridExtendItemList.CustomSource);

                newRow = 1;
            }
            else
            {
                // Otherwise the new entity is added as a sibling of the focused row. Without a
                // focused row, nothing happens.
                if (m_c1FlexGridExtendItemList.FocusedNode == null)
                    return;
                SurveyFeeEntity entity = (m_c1FlexGridExtendItemList.FocusedNode as RowCol).UserData as SurveyFeeEntity;

                if (entity == null)
                    return;

                // Counts every descendant of the focused entity, so the selection skips its whole
                // subtree. Example: the focused row is 3 and has two children plus one grandchild,
                // so i = 3 and the new row is 3 + 3 + 1 = 7.
                int i = 0;
                this.GetChildCount(entity, ref i);

                int row = this.m_c1FlexGridExtendItemList.Row;

                
                m_commandManager.AddCommand(new AddCommand<SurveyFeeEntity>(
                    m_treeOperation, entity, newEntity));

                // Only the parent's subtree is renumbered, because that is where the sibling list
                // changed.
                BuildOrderID(entity.Parent);

                newRow = row + i + 1;
            }

            // The grid is repopulated before Row is set, so the new row exists when it is
            // selected.
            this.m_c1FlexGridExtendItemList.Populate(false, false);
            this.m_c1FlexGridExtendItemList.Row = newRow;
            this.c1FlexGridExtendItemList_Click(null, null);
            m_project.IsEdit = true;

        }

        /// <summary>
        /// 新增子项事件
        /// </summary>
        private void menuItemInsertChild_Click(object sender, EventArgs e)
        {
            SurveyFeeEntity entity = (m_c1FlexGridExtendItemList.FocusedNode as RowCol).UserData as SurveyFeeEntity;

            if (entity == null)
                return;

            int i = 0;
            // The new child is selected at row + i + 1, the first row after the entity's existing
            // descendants. Example: row 4 with two descendants gives row 7.
            this.GetChildCount(entity, ref i);

            int row = this.m_c1FlexGridExtendItemList.Row;

            SurveyFeeEntity newEntity = new SurveyFeeEntity();
            newEntity.Amount = 1;   //默认数量为1
            // An entity that already has children just gets another one appended.
            if (entity.Children.Count > 0)
            {
                m_commandManager.AddCommand(new AddChildCommand<SurveyFeeEntity>(
                    m_treeOperation, entity, newEntity));
            }
            else
            {
                // A leaf that gains its first child hands its UnitPrice, Depth and Ratio to that
                // child. The parent's values are then zeroed.
                newEntity.UnitPrice = entity.UnitPrice;
                newEntity.Depth = entity.Depth;
                newEntity.Ratio = entity.Ratio;

                List<ICommand> changeList = new List<ICommand>();

                // Only nonzero values get a change command. Example: UnitPrice 50, Depth 0 and
                // Ratio 1.2 produce two change commands plus the add command.
                if (entity.UnitPrice != 0)
                {
                    changeList.Add(new ChangeValueCommand(
                      this.m_changeValueOperation, entity,
                      "UnitPrice", entity.UnitPrice, 0)
                  );
                }
                if (entity.Depth != 0)
                {
                    changeList.Add(new ChangeValueCommand(
                      this.m_changeValueOperation, entity,
                      "Depth", entity.Depth, 0)
                  );
                }
                if (entity.Ratio != 0)
                {
                    changeList.Add(new ChangeValueCommand(
                      this.m_changeValueOperation, entity,
                      "Ratio", entity.Ratio, 0)
                  );
                }

                changeList.Add(new AddChildCommand<SurveyFeeEntity>(
                    m_treeOperation, entity, newEntity));
                
                // The zeroing and the insert are registered as one batch command, so one Undo(1)
                // reverts them together.
                m_commandManager.AddCommand(new BatchOperationCommand(changeList, true));
            }


            // Renumbers below the entity. A parent numbered "2.3" gets children "2.3.1", "2.3.2"
            // and so on.
            BuildOrderID(entity);
            // Unlike plain insert, this path recalculates, because prices were moved from the
            // parent to the child.
            m_surveyFeeCalculate.Calculate();
            m_c1FlexGridExtendItemList.Populate(false, false);
            
            this.m_c1FlexGridExtendItemList.Row = row + i + 1;
            this.c1FlexGridExtendItemList_Click(null, null);
            m_project.IsEdit = true;
        }

        /// <summary>
        /// 上移事件
        /// </summary>
        private void menuItemMoveUp_Click(object sender, EventArgs e)
        {
            SurveyFeeEntity entity = (m_c1FlexGridExtendItemList.FocusedNode as RowCol).UserData as SurveyFeeEntity;

            if (entity == null)
                return;

            // The previous sibling must exist. The buttons are enabled only when MoveUpEnable
            // allows the move.
            SurveyFeeEntity childEntity = entity.Parent.Children[entity.Parent.Children.IndexOf(entity) - 1];
            int i = 0;
            // The previous sibling's descendant count sets where the moved row lands. Example: the
            // sibling is at row 5 with descendants on rows 6 and 7, and the entity is at row 8.
            // Then i = 2, and the entity lands on row 8 - 2 - 1 = 5.
            this.GetChildCount( childEntity, ref i);
            int row = this.m_c1FlexGridExtendItemList.Row;

            m_commandManager.AddCommand(new MoveUpCommand<SurveyFeeEntity>(m_treeOperation, entity, false));

            // Moving swaps positions among siblings, so only the parent's children need new
            // numbers.
            BuildOrderID(entity.Parent);

            m_c1FlexGridExtendItemList.Populate(false, false);
            this.m_c1FlexGridExtendItemList.Row = row - i - 1;
            this.c1FlexGridExtendItemList_Click(null, null);
            m_project.IsEdit = true;
        }

        /// <summary>
        /// 下移事件
        /// </summary>
        private void menuItemMoveDown_Click(object sender, EventArgs e)
        {
            SurveyFeeEntity entity = (m_c1FlexGridExtendItemList.FocusedNode as RowCol).UserData as SurveyFeeEntity;

            if (entity == null)
                return;


            // After the move, the next sibling and its subtree sit above the entity. Example: the
            // entity is at row 5 and the next sibling has one descendant, so the entity ends up on
            // row 5 + 1 + 1 = 7, whatever size the entity's own subtree has.
            SurveyFeeEntity childEntity = entity.Parent.Children[entity.Parent.Children.IndexOf(entity) + 1];
            int i = 0;
            this.GetChildCount(childEntity, ref i);
            int row = this.m_c1FlexGridExtendItemList.Row;

            m_commandManager.AddCommand(new MoveDownCommand<SurveyFeeEntity>(m_treeOperation, entity, false));

            BuildOrderID(entity.Parent);

            m_c1FlexGridExtendItemList.Populate(false, false);
            this.m_c1FlexGridExtendItemList.Row = row + i + 1;
            this.c1FlexGridExtendItemList_Click(null, null);
            m_project.IsEdit = true;
        }

        /// <summary>
        /// 删除事件
        /// </summary>
        private void menuItemDelete_Click(object sender, EventArgs e)
        {
            try
            {
                SurveyFeeEntity entity = (m_c1FlexGridExtendItemList.FocusedNode as RowCol).UserData as SurveyFeeEntity;
                int row = m_c1FlexGridExtendItemList.Row;

                if (entity == null)
                    return;

                // The parent and the child's current index are stored so that undo can reinsert
                // the entity at the same position.
                m_commandManager.AddCommand(new RemoveCommand<SurveyFeeEntity>(
                        m_treeOperation, entity.Parent, entity, entity.Parent.Children.IndexOf(entity)));

                BuildOrderID(entity.Parent);

                m_c1FlexGridExtendItemList.Populate(false,false);
                // If the deleted row was the last one, the old index now equals Rows.Count, so the
                // selection steps back one row. Example: rows 0 to 5 with row 5 deleted gives
                // Count 5, so row 4 is selected.
                if (m_c1FlexGridExtendItemList.Rows.Count == row)
                {
                    row--;
                }

                m_c1FlexGridExtendItemList.Row = row;

                c1FlexGridExtendItemList_Click(null, null);
                m_project.IsEdit = true;

            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
            finally
            {
                // Recalculates and refreshes on every path, including the null-entity return and
                // exceptions.
                m_surveyFeeCalculate.Calculate();
                m_c1FlexGridExtendItemList.Populate(false, false);
                c1FlexGridExtendItemList_Click(null, null);
            }
        }

        /// <summary>
        /// 触发按钮事件
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            // The toolbar buttons are told apart by their Text. A caption changed in the designer
            // without updating these cases leaves that button doing nothing.
            Button btn = sender as Button;
            switch (btn.Text)
            {
                case "新增":
                    menuItemInsert_Click(null, null);
                    break;
                case "新增子级":
                    this.menuItemInsertChild_Click(null, null);
                    break;
                case "上移":
                    this.menuItemMoveUp_Click(null, null);
                    break;
                case "下移":
                    this.menuItemMoveDown_Click(null, null);
                    break;
                case "删除":
                    this.menuItemDelete_Click(null, null);
                    break;
                default:
                    break;
            }
        }

        private void c1ButtonUndo_Click(object sender, EventArgs e)
        {
            try
            {
                // Undoes exactly one recorded command. A batch from insert child counts as one.
                m_commandManager.Undo(1);
                // After undo, numbering is rebuilt below the single top-level item, whose empty
                // OrderID keeps its children numbered 1, 2, ... The table may be left empty.
                if (m_c1FlexGridExtendItemList.CustomSource.Children.Count > 0)
                    this.BuildOrderID(m_c1FlexGridExtendItemList.CustomSource.Children[0]);
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
            finally
            {
                // Totals and the grid are rebuilt even if undo threw, so the display follows the
                // entity state.
                m_surveyFeeCalculate.Calculate();
                m_c1FlexGridExtendItemList.Populate(false, false);
                c1FlexGridExtendItemList_Click(null, null);
            }
        }

        private void c1ButtonRedo_Click(object sender, EventArgs e)
        {
            try
            {
                // Reapplies the most recently undone command.
                m_commandManager.Redo(1);
                // After redo, numbering is rebuilt below the single top-level item, whose empty
                // OrderID keeps its children numbered 1, 2, ... The table may be left empty.
                if (m_c1FlexGridExtendItemList.CustomSource.Children.Count > 0)
                    this.BuildOrderID(m_c1FlexGridExtendItemList.CustomSource.Children[0]);
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
            finally
            {
                m_surveyFeeCalculate.Calculate();
                m_c1FlexGridExtendItemList.Populate(false, false);
                c1FlexGridExtendItemList_Click(null, null);
            }
        }
        #endregion 操作事件

        #region 生成列表

        /// <summary>
        /// 设置明细列
        /// </summary>
        private List<DefineColumn> InitSurveyFeeTableColumn()
        {
            // Each Name is a SurveyFeeEntity property name used by ChangeValueCommand. The
            // captions 数量, 单价, 深度 and 系数 are matched literally in EnterCell.
            List<DefineColumn> colList = new List<DefineColumn>();
            DefineColumn column = null;

            column = new DefineColumn();
            // Read-only; the text is produced by BuildOrderID, for example "2.1".
            column.Caption = "序号";
            column.Name = "OrderID";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = false;
            column.Width = 40;
            colList.Add(column);

            column = new DefineColumn();
            column.Caption = "项目及内容";
            column.Name = "Name";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = true;
            column.Width = 200;
            colList.Add(column);

            column = new DefineColumn();
            column.Caption = "单位";
            column.Name = "Unit";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = true;
            column.Width = 40;
            colList.Add(column);

            column = new DefineColumn();
            column.Caption = "数量";
            column.Name = "Amount";
            column.DataType = typeof(decimal);
            column.Visable = true;
            column.Editable = true;
            column.Width = 50;
            colList.Add(column);

            column = new DefineColumn();
            column.Caption = "单价";
            column.Name = "UnitPrice";
            column.DataType = typeof(decimal);
            column.Visable = true;
            column.Editable = true;
            column.Width = 80;
            colList.Add(column);

            column = new DefineColumn();
            column.Caption = "深度";
            column.Name = "Depth";
            column.DataType = typeof(decimal);
            column.Visable = true;
            column.Editable = true;
            column.Width = 50;
            colList.Add(column);

            column = new DefineColumn();
            column.Caption = "系数";
            column.Name = "Ratio";
            column.DataType = typeof(decimal);
            column.Visable = true;
            column.Editable = true;
            column.Width = 50;
            colList.Add(column);

            column = new DefineColumn();
            // Read-only in the column definition; the value comes from the entity after Calculate
            // runs.
            column.Caption = "总价";
            column.Name = "TotalPrice";
            column.DataType = typeof(decimal);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            colList.Add(column);

            column = new DefineColumn();
            column.Caption = "备注";
            column.Name = "Remark";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = true;
            // No width is set for the remarks column.
            colList.Add(column);

            return colList;
        }

        #endregion 生成列表

        #region 维护按钮状态
        /// <summary>
        /// 维护按钮状态
        /// </summary>
        private void SetControlEnable()
        {
            // Undo and redo are enabled from the manager's counts, so they stay correct after
            // every action that ends here.
            this.c1ButtonUndo.Enabled = m_commandManager.UndoCount > 0;
            this.c1ButtonRedo.Enabled = m_commandManager.RedoCount > 0;

            // With no focused row, only the add-sibling controls keep their state, so a first row
            // can still be added to an empty table.
            if (m_c1FlexGridExtendItemList.FocusedNode == null)
            {
                this.menuItemInsertChild.Enabled = false;
                this.menuItemMoveUp.Enabled = false;
                this.menuItemMoveDown.Enabled = false;
                this.menuItemDelete.Enabled = false;

                this.c1ButtonAddChild.Enabled = false;
                this.c1ButtonMoveUp.Enabled = false;
                this.c1ButtonMoveDown.Enabled = false;
                this.c1ButtonDelete.Enabled = false;
            }
            else
            {
                SurveyFeeEntity entity = (m_c1FlexGridExtendItemList.FocusedNode as RowCol).UserData as SurveyFeeEntity;

                // Rows without an entity leave the previous enabled states unchanged.
                if (entity == null)
                    return;

                // Adding a sibling requires a grandparent, so the items directly under the root
                // cannot get siblings. A row named 岩土工程勘探 is also excluded.
                this.c1ButtonAddSibling.Enabled = this.menuItemInsert.Enabled = entity.Parent.Parent != null && entity.Name.Trim() != "岩土工程勘探";
                // Rows named 钻探费 or 岩土工程勘探 cannot get children.
                this.c1ButtonAddChild.Enabled = this.menuItemInsertChild.Enabled = 
                    entity.Name.Trim() != "钻探费" && entity.Name.Trim() != "岩土工程勘探";
                // Same depth rule as add sibling: items directly under the root cannot be deleted.
                this.c1ButtonDelete.Enabled = this.menuItemDelete.Enabled = entity.Parent.Parent != null;
                // Move availability is decided by the entity itself from its position among its
                // siblings.
                this.c1ButtonMoveUp.Enabled = this.menuItemMoveUp.Enabled = entity.MoveUpEnable();
                this.c1ButtonMoveDown.Enabled = this.menuItemMoveDown.Enabled = entity.MoveDownEnable();
            }
        }
        #endregion 维护按钮状态

        #region 更新序号
        /// <summary>
        /// Recursively renumbers the subtree below the given entity. Children of an entity with an
        /// empty OrderID are numbered "1", "2", and so on. Other children get the parent's number
        /// plus ".n". Example: under "2", the children become "2.1" and "2.2", and a child of "2.1"
        /// becomes "2.1.1".
        /// </summary>
        private void BuildOrderID(SurveyFeeEntity entity)
        {
            if (entity.OrderID == string.Empty)
            {
                for (int i = 0; i < entity.Children.Count; i++)
                {
                    SurveyFeeEntity itemEntity = entity.Children[i];
                    itemEntity.OrderID = (i + 1).ToString();
                    BuildOrderID(itemEntity);
                }
            }
            else
            {

                for (int i = 0; i < entity.Children.Count; i++)
                {
                    SurveyFeeEntity itemEntity = entity.Children[i];
                    itemEntity.OrderID = entity.OrderID + "." + (i + 1).ToString();
                    BuildOrderID(itemEntity);
                }
            }
        }
        #endregion 更新序号

        #region 获取当前项目下的子项数量
        /// <summary>
        /// Depth-first count of all descendants, added to count without resetting it, so callers
        /// start at 0. Example: two children, one of which has three children of its own, add 5.
        /// </summary>
        private void GetChildCount(SurveyFeeEntity entity, ref int count)
        {
            foreach (SurveyFeeEntity item in entity.Children)
            {
                count++;

                GetChildCount(item, ref count);
            }
        }
        #endregion 获取当前项目下的子项数量
    }
}
