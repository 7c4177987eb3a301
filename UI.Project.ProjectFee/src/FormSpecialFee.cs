/*
 * Shows a project's special test-fee items in an editable tree grid and routes every change
 * through a shared command manager so it can be undone and redone. The constructor binds the grid
 * to the project's special-fee root entity and its columns; Load wires the grid events and does
 * the first calculation. Each edit, add, move, delete, undo or redo follows the same pattern: push
 * or replay a command, renumber the siblings, recalculate, repopulate the grid, append the total
 * row, and refresh which buttons and menu items are enabled. The old cell value captured before an
 * edit is what makes a value change undoable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseInterface;
using Base.BaseSetting;
using Business.Command;
using Model.ProjectModel;
using Model.FeeTableModel;
using C1.Win.C1FlexGrid;
using Base.CustomControls;
using Business.CalculateFeeTable;
using Base.BaseData;

namespace UI.Project.ProjectFee
{
    public partial class FormSpecialFee : BaseC1From
    {
        /// <summary>
        /// Tree grid bound to the special-fee entities, with columns from
        /// InitSpecialFeeTableColumn.
        /// </summary>
        private C1FlexGridExtend<SpecialFeeEntity> m_c1FlexGridExtendItemList;   // 特殊项目明细表

        /// <summary>
        /// Passed in by the caller rather than created here, so its undo and redo history is shared
        /// with whatever else uses the same manager.
        /// </summary>
        private CommandManager m_commandManager;
        private CommonChangeValueOperation m_changeValueOperation;
        private CommonTreeOperation<SpecialFeeEntity> m_treeOperation;

        /// <summary>
        /// Cell value captured in BeforeEdit and read in AfterEdit, both to detect a no-op edit and
        /// to record the undo value.
        /// </summary>
        private Object m_oldValue;

        private ProjectEntity m_project;

        /// <summary>
        /// Recomputes totals for the project's special fees; each handler calls it before
        /// repopulating, so the grid and total row show current sums.
        /// </summary>
        private SpecialFeeCalculate m_specialFeeCalculate;        

        public FormSpecialFee(ProjectEntity projectEntity, CommandManager manager)
        {
            InitializeComponent();
            SetDoubleBuffered();
            m_project = projectEntity;
            m_commandManager = manager;
            m_specialFeeCalculate = new SpecialFeeCalculate(projectEntity);

            m_c1FlexGridExtendItemList = new C1FlexGridExtend<SpecialFeeEntity>(true, false, 0);
            m_c1FlexGridExtendItemList.Parent = this.panelData;
            // When the project has no special-fee table, the grid gets a fresh unattached entity,
            // and the total row then shows 0.
            this.m_c1FlexGridExtendItemList.CustomSource = (this.m_project.SpecialFeeTable != null)?this.m_project.SpecialFeeTable.FeeEntity:new SpecialFeeEntity();
            this.m_c1FlexGridExtendItemList.ColumnList = this.InitSpecialFeeTableColumn();           
        }

        // 窗口Load事件
        private void FormSpecialFee_Load(object sender, EventArgs e)
        {
            c1ButtonUndo.Image = SystemPath.ImageList1616.Images["16-16-撤销.png"];
            c1ButtonRedo.Image = SystemPath.ImageList1616.Images["16-16-重做.png"];
            c1ButtonDelete.Image = this.menuItemDelete.Image = SystemPath.ImageList1616.Images["16-16-删除.png"];
            c1ButtonAddSibling.Image = this.menuItemInsert.Image = SystemPath.ImageList1616.Images["16-16-新增.png"];
            c1ButtonMoveUp.Image = this.menuItemMoveUp.Image = SystemPath.ImageList1616.Images["16-16-上移.png"];
            c1ButtonMoveDown.Image = this.menuItemMoveDown.Image = SystemPath.ImageList1616.Images["16-16-下移.png"];
 

            // Created in Load rather than the constructor, so no command that uses them can run
            // before the form has loaded.
            m_changeValueOperation = new CommonChangeValueOperation();
            m_treeOperation = new CommonTreeOperation<SpecialFeeEntity>();

            this.m_c1FlexGridExtendItemList.Click += new EventHandler(c1FlexGridExtendItemList_Click);
            this.m_c1FlexGridExtendItemList.BeforeEdit += new RowColEventHandler(c1FlexGridExtendItemList_BeforeEdit);
            this.m_c1FlexGridExtendItemList.AfterEdit += new RowColEventHandler(c1FlexGridExtendItemList_AfterEdit);
            this.m_c1FlexGridExtendItemList.RowColChange += new EventHandler(c1FlexGridExtendItemList_RowColChange);
            this.m_c1FlexGridExtendItemList.ContextMenuStrip = this.menuSpecialItem;
            this.menuSpecialItem.Opening += new CancelEventHandler(menuSpecialItem_Opening);

            // Column 0 is hidden after the grid is built, and the first Calculate runs before the
            // total row is added so that row shows a computed sum.
            this.m_c1FlexGridExtendItemList.InitialControl(false);
            m_c1FlexGridExtendItemList.Cols[0].Visible = false;
            m_specialFeeCalculate.Calculate();
            InsertTotalPriceRow();

            // Sets the initial enabled state of buttons and menu items.
            c1FlexGridExtendItemList_Click(null, null);
        }
        private void menuSpecialItem_Opening(object sender, CancelEventArgs e)
        {
            // Refreshes enablement just before the context menu opens, so its items reflect the
            // row under focus.
            this.c1FlexGridExtendItemList_Click(null, null);
        }
        
        // 修改后
        private void c1FlexGridExtendItemList_AfterEdit(object sender, RowColEventArgs e)
        {
            // The finally block runs on every path, including the early returns below, so even a
            // rejected or unchanged edit leaves the grid repopulated and the total row back at the
            // bottom.
            try
            {
                Object newValue = m_c1FlexGridExtendItemList.GetData(e.Row, e.Col);
                // An edit that leaves the value as it was records no command, which keeps empty
                // steps out of the undo history.
                if (Object.Equals(newValue, m_oldValue))
                    return;
                if (m_c1FlexGridExtendItemList.Cols[e.Col].DataType == typeof(decimal))
                {
                    // Decimal columns reject values above 10^15: entering 2000000000000000 shows a
                    // warning and puts m_oldValue back in the cell with no command recorded.
                    if (CommonFunctions.ToDecimal(newValue) > 1000000000000000)
                    {
                        PopMessage.PopupMessage("输入数字过大！");
                        m_c1FlexGridExtendItemList.Rows[e.Row][e.Col] = m_oldValue;
                        return;
                    }
                }
                // The column Name (for example "UnitPrice") identifies which field of the focused
                // entity changed; old and new values are kept in the command for undo and redo.
                m_commandManager.AddCommand(new ChangeValueCommand(m_changeValueOperation, m_c1FlexGridExtendItemList.FocusedNode.UserData,
                                                                                 m_c1FlexGridExtendItemList.Cols[e.Col].Name, m_oldValue, newValue));


                this.m_project.IsEdit = true;
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
            finally
            {
                m_specialFeeCalculate.Calculate();
                m_c1FlexGridExtendItemList.Populate(false, false);
                InsertTotalPriceRow();
            }
            
        }
        // 修改前
        private void c1FlexGridExtendItemList_BeforeEdit(object sender, RowColEventArgs e)
        {
            m_oldValue = m_c1FlexGridExtendItemList.GetData(e.Row, e.Col);
        }

        private void c1FlexGridExtendItemList_Click(object sender, EventArgs e)
        {
            SetControlEnable();
        }

        private void c1FlexGridExtendItemList_RowColChange(object sender, EventArgs e)
        {
            this.SetControlEnable();
        }

        // 新增
        private void menuItemInsert_Click(object sender, EventArgs e)
        {
            // The new item starts with Amount 1; its position decides which row gets focus after
            // the grid is rebuilt.
            int focusIndex = 0;
            SpecialFeeEntity addChildEntity = new SpecialFeeEntity();
            addChildEntity.Amount = 1;
            // With nothing focused, or with a row that holds no entity such as the total row, the
            // new item goes under the root entity bound to the grid.
            if (m_c1FlexGridExtendItemList.FocusedNode == null || m_c1FlexGridExtendItemList.FocusedNode.UserData == null)
            {
                m_commandManager.AddCommand(new AddChildCommand<SpecialFeeEntity>(m_treeOperation, m_c1FlexGridExtendItemList.CustomSource, addChildEntity));
                BuildOrderID(m_c1FlexGridExtendItemList.CustomSource);
                // Row 1 is the first data row under the header, so the new item under the root is
                // focused.
                focusIndex = 1;
            }
            else
            {
                SpecialFeeEntity focusedEntity = m_c1FlexGridExtendItemList.FocusedNode.UserData as SpecialFeeEntity;
                if (focusedEntity == null)
                    return;
                int row = m_c1FlexGridExtendItemList.Row;
                m_commandManager.AddCommand(new Business.Command.AddCommand<SpecialFeeEntity>(m_treeOperation, focusedEntity, addChildEntity));
                // Renumbers the focused item's siblings so the new one gets its place in the
                // order.
                BuildOrderID(focusedEntity.Parent);
                // Focus moves to the row just below the one that was focused, e.g. from row 3 to
                // row 4.
                focusIndex = row + 1;
            }

            m_c1FlexGridExtendItemList.Populate(false, false);
            InsertTotalPriceRow();

            // Focus is set after Populate and the total row, because repopulating rebuilds the
            // rows.
            m_c1FlexGridExtendItemList.Row = focusIndex;

            c1FlexGridExtendItemList_Click(null, null);
            this.m_project.IsEdit = true;
        }
        // 上移
        private void menuItemMoveUp_Click(object sender, EventArgs e)
        {
            SpecialFeeEntity focusedEntity = m_c1FlexGridExtendItemList.FocusedNode.UserData as SpecialFeeEntity;
            if (focusedEntity == null)
                return;
            // The previous sibling is looked up but not used further.
            SpecialFeeEntity temp = focusedEntity.Parent.Children[focusedEntity.Parent.Children.IndexOf(focusedEntity) - 1];
            int row = m_c1FlexGridExtendItemList.Row;
            m_commandManager.AddCommand(new Business.Command.MoveUpCommand<SpecialFeeEntity>(m_treeOperation, focusedEntity, false));
            BuildOrderID(focusedEntity.Parent);
            m_c1FlexGridExtendItemList.Populate(false, false);
            InsertTotalPriceRow();
            // Focus follows the moved item one row up, e.g. row 5 becomes row 4.
            m_c1FlexGridExtendItemList.Row = row - 1;
            c1FlexGridExtendItemList_Click(null, null);

            this.m_project.IsEdit = true;
        }
        // 下移
        private void menuItemMoveDown_Click(object sender, EventArgs e)
        {
            SpecialFeeEntity focusedEntity = m_c1FlexGridExtendItemList.FocusedNode.UserData as SpecialFeeEntity;
            if (focusedEntity == null)
                return;
            // The next sibling is looked up but not used further.
            SpecialFeeEntity temp = focusedEntity.Parent.Children[focusedEntity.Parent.Children.IndexOf(focusedEntity) + 1];
            int row = m_c1FlexGridExtendItemList.Row;
            m_commandManager.AddCommand(new Business.Command.MoveDownCommand<SpecialFeeEntity>(m_treeOperation, focusedEntity, false));
            BuildOrderID(focusedEntity.Parent);
            m_c1FlexGridExtendItemList.Populate(false, false);
            InsertTotalPriceRow();
            // Focus follows the moved item one row down, e.g. row 4 becomes row 5.
            m_c1FlexGridExtendItemList.Row = row + 1;
            c1FlexGridExtendItemList_Click(null, null);


            this.m_project.IsEdit = true;
        }

        // 删除
        private void menuItemDelete_Click(object sender, EventArgs e)
        {
            try
            {
                SpecialFeeEntity focusedEntity = m_c1FlexGridExtendItemList.FocusedNode.UserData as SpecialFeeEntity;
                if (focusedEntity == null)
                    return;
                int row = m_c1FlexGridExtendItemList.Row;
                // The removal index is passed so the command can put the item back in the same
                // place on undo.
                m_commandManager.AddCommand(new RemoveCommand<SpecialFeeEntity>(m_treeOperation, focusedEntity.Parent, focusedEntity, focusedEntity.Parent.Children.IndexOf(focusedEntity)));
                BuildOrderID(focusedEntity.Parent);
                // Unlike add and move, delete recalculates right away, since removing an item
                // changes the sums.
                m_specialFeeCalculate.Calculate();
                m_c1FlexGridExtendItemList.Populate(false, false);
                InsertTotalPriceRow();
                // If the deleted item was the last data row, the rebuilt grid has fewer rows: with
                // focus on row 4 and only rows 0 to 3 left, focus moves up to row 3.
                if (m_c1FlexGridExtendItemList.Rows.Count == row)
                {
                    row--;
                }
                m_c1FlexGridExtendItemList.Row = row;
                c1FlexGridExtendItemList_Click(null, null);

                this.m_project.IsEdit = true;
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
                // After a failure the grid is still rebuilt from the entities, so the view matches
                // whatever state the tree is now in.
                m_specialFeeCalculate.Calculate();
                m_c1FlexGridExtendItemList.Populate(false, false);
                InsertTotalPriceRow();
                c1FlexGridExtendItemList_Click(null, null);
            }
        }

        // 菜单按钮
        private void Button_Click(object sender, EventArgs e)
        {
            // The toolbar buttons are matched by caption, so these strings must equal the Text
            // values set on the buttons; a button with any other caption does nothing.
            Button btn = sender as Button;
            switch (btn.Text)
            {
                case "新增":
                    menuItemInsert_Click(null, null);
                    break;
                case "上移":
                    menuItemMoveUp_Click(null, null);
                    break;
                case "下移":
                    menuItemMoveDown_Click(null, null);
                    break;
                case "删除":
                    menuItemDelete_Click(null, null);
                    break;
                default:
                    break;
            }
        }
        // 撤销上一次操作按钮
        private void c1ButtonUndo_Click(object sender, EventArgs e)
        {
            try
            {
                // Undo and redo may restore any part of the tree, so the root's direct children
                // are renumbered afterwards.
                m_commandManager.Undo(1);
                BuildOrderID(m_c1FlexGridExtendItemList.CustomSource);

            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
            finally
            {
                m_specialFeeCalculate.Calculate();
                m_c1FlexGridExtendItemList.Populate(false, false);
                InsertTotalPriceRow();
                c1FlexGridExtendItemList_Click(null, null);
            }
        }

        // 重做上一次撤销操作
        private void c1ButtonRedo_Click(object sender, EventArgs e)
        {
            try
            {
                m_commandManager.Redo(1);
                BuildOrderID(m_c1FlexGridExtendItemList.CustomSource);
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
            finally
            {
                m_specialFeeCalculate.Calculate();
                m_c1FlexGridExtendItemList.Populate(false, false);
                InsertTotalPriceRow();
                c1FlexGridExtendItemList_Click(null, null);
            }
        }

        /// <summary>
        /// 初始化特殊项目明细列信息
        /// </summary>
        private List<DefineColumn> InitSpecialFeeTableColumn()
        {
            // Each column Name is both the field it shows and the key used elsewhere, such as the
            // "Name" and "TotalPrice" cells written in InsertTotalPriceRow and the field name
            // recorded by ChangeValueCommand.
            List<DefineColumn> columnList = new List<DefineColumn>();
            DefineColumn col = null;

            col = new DefineColumn();
            col.Caption = "序号";
            col.Name = "OrderID";
            col.DataType = typeof(string);
            col.Visable = true;
            // OrderID is not editable, because BuildOrderID assigns it from each item's position.
            col.Editable = false;
            col.Width = 40;
            columnList.Add(col);

            col = new DefineColumn();
            col.Caption = "项目名称";
            col.Name = "Name";
            col.DataType = typeof(string);
            col.Visable = true;
            col.Editable = true;
            col.Width = 250;
            columnList.Add(col);

            col = new DefineColumn();
            col.Caption = "单位";
            col.Name = "Unit";
            col.DataType = typeof(string);
            col.Visable = true;
            col.Editable = true;
            col.Width = 50;
            columnList.Add(col);

            col = new DefineColumn();
            col.Caption = "数量";
            col.Name = "Amount";
            col.DataType = typeof(decimal);
            col.Visable = true;
            col.Editable = true;
            col.Width = 70;
            columnList.Add(col);

            col = new DefineColumn();
            col.Caption = "单价";
            col.Name = "UnitPrice";
            col.DataType = typeof(decimal);
            col.Visable = true;
            col.Editable = true;
            col.Width = 70;
            columnList.Add(col);

            col = new DefineColumn();
            col.Caption = "合计";
            col.Name = "TotalPrice";
            col.DataType = typeof(decimal);
            col.Visable = true;
            // TotalPrice is not editable, because the calculation produces it.
            col.Editable = false;
            col.Width = 70;
            columnList.Add(col);

            col = new DefineColumn();
            col.Caption = "备注";
            col.Name = "Remark";
            col.DataType = typeof(string);
            col.Visable = true;
            col.Editable = true;
            col.Width =200;
            columnList.Add(col);

            return columnList;
        }

        /// <summary>
        /// Undo and redo follow the command manager's counts; the other actions follow the focused
        /// row.
        /// </summary>
        private void SetControlEnable()
        {
            this.c1ButtonUndo.Enabled = m_commandManager.UndoCount > 0;
            this.c1ButtonRedo.Enabled = m_commandManager.RedoCount > 0;
            // With no entity focused, such as on the total row, only adding is allowed, and the
            // new item goes under the root.
            if (m_c1FlexGridExtendItemList.FocusedNode == null || m_c1FlexGridExtendItemList.FocusedNode.UserData == null)
            {
                this.menuItemInsert.Enabled = true;
                this.menuItemMoveUp.Enabled = false;
                this.menuItemMoveDown.Enabled = false;
                this.menuItemDelete.Enabled = false;

                this.c1ButtonAddSibling.Enabled = true;
                this.c1ButtonMoveUp.Enabled = false;
                this.c1ButtonMoveDown.Enabled = false;
                this.c1ButtonDelete.Enabled = false;
            }
            else
            {
                SpecialFeeEntity entity = m_c1FlexGridExtendItemList.FocusedNode.UserData as SpecialFeeEntity;
                if (entity == null)
                    return;
                // An entity with no parent is the root, which can be neither deleted nor given a
                // sibling; moving depends on the entity's own checks.
                this.c1ButtonAddSibling.Enabled = this.menuItemInsert.Enabled = !(entity.Parent == null);
                this.c1ButtonDelete.Enabled = this.menuItemDelete.Enabled = !(entity.Parent == null);
                this.c1ButtonMoveUp.Enabled = this.menuItemMoveUp.Enabled = entity.MoveUpEnable();
                this.c1ButtonMoveDown.Enabled = this.menuItemMoveDown.Enabled = entity.MoveDownEnable();
            }
        }

        /// <summary>
        /// Numbers an entity's direct children "1", "2", "3" in list order, but only when the
        /// entity's own OrderID is empty; otherwise nothing changes, and deeper levels are never
        /// touched.
        /// </summary>
        private void BuildOrderID(SpecialFeeEntity entity)
        {
            if (entity.OrderID == string.Empty)
            {
                for (int i = 0; i < entity.Children.Count; i++)
                {
                    SpecialFeeEntity chile = entity.Children[i];
                    chile.OrderID = (i + 1).ToString();
                }
            }
        }

        /// <summary>
        /// Appends a read-only level-0 row at the end; each call site runs it right after Populate,
        /// so exactly one total row sits at the bottom of the rebuilt grid.
        /// </summary>
        private void InsertTotalPriceRow()
        {
            Row rowTotalPrice = m_c1FlexGridExtendItemList.Rows.Insert(m_c1FlexGridExtendItemList.Rows.Count);
            rowTotalPrice.IsNode = true;
            rowTotalPrice.AllowEditing = false;
            rowTotalPrice.Node.Level = 0;
            rowTotalPrice["Name"] = "合计";
            // The total comes from the root fee entity, so Calculate must run before this for the
            // value to be current.
            rowTotalPrice["TotalPrice"] = (m_project.SpecialFeeTable!=null)?m_project.SpecialFeeTable.FeeEntity.TotalPrice:0;
        }
    }
}
