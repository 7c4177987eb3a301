/*
 * Shows a project's sporadic fee items as a tree in an extended flex grid and edits it: cell
 * edits, insert, insert-child, move up/down and delete all go through a CommandManager, so each
 * change can be undone and redone. Every structural change follows the same order: add the
 * command, renumber OrderID with BuildOrderID, repopulate the grid, move the focused row with
 * GetChildCount row arithmetic, then refresh the enabled state of the buttons and menu items
 * through SetControlEnable. Value edits, deletes, undo/redo and the external activate event also
 * rerun SporadicItemCalculate before repopulating, so derived amounts are shown again. The command
 * manager and tree helpers are created in the Load handler, so Load must have run before any edit
 * or enable refresh.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Model.ProjectModel;
using Model.FeeTableModel;
using UI.ProjectManager;
using Base.CustomControls;
using Base.BaseData;
using Business.Command;
using Base.BaseInterface;
using Base.BaseSetting;
using Business.CalculateFeeTable;
using C1.Win.C1FlexGrid;

namespace UI.Project.ProjectFee
{
    public partial class UserControlSporadicItem : BaseUserControl
    {
        /// <summary>
        /// Grid bound in the constructor to the project's SporadicItemTable.FeeEntity tree; each
        /// row's RowCol.UserData is the SporadicItemEntity shown there.
        /// </summary>
        C1FlexGridExtend<SporadicItemEntity> m_c1FlexGridExtendItemList;
        CommandManager m_commandManager;
        /// <summary>
        /// Applies single cell value changes for ChangeValueCommand, using the column Name as the
        /// property to set.
        /// </summary>
        CommonChangeValueOperation m_changeValueOperation;
        CommonTreeOperation<SporadicItemEntity> m_treeOperation;
        /// <summary>
        /// Cell value captured in BeforeEdit and compared in AfterEdit; it is also written back
        /// when a decimal input is rejected.
        /// </summary>
        object m_oldValue;
        ProjectEntity m_project;
        SporadicItemCalculate m_sporadicItemCalculate;
        UIEventCommand m_currentUICommand;

        /// <summary>
        /// Exposes the UIEventCommand whose OnActiveEvent is wired to
        /// m_currentUICommand_OnActiveEvent, which recalculates and redraws this grid.
        /// </summary>
        public UIEventCommand CurrentUICommand
        {
            get { return m_currentUICommand; }
        }

        public UserControlSporadicItem(ProjectEntity projectEntity)
        {
            InitializeComponent();
            this.SetDoubleBuffered();

            m_project = projectEntity;
            // The calculator is built for the same project whose item tree the grid shows, so
            // Calculate updates the entities the grid displays.
            m_sporadicItemCalculate = new SporadicItemCalculate(projectEntity);

            m_c1FlexGridExtendItemList = new C1FlexGridExtend<SporadicItemEntity>(true, false, 2);
            m_c1FlexGridExtendItemList.Parent = panelData;
            m_c1FlexGridExtendItemList.CustomSource = m_project.SporadicItemTable.FeeEntity;
            // Column Names must match SporadicItemEntity property names, because AfterEdit passes
            // the column Name to ChangeValueCommand.
            m_c1FlexGridExtendItemList.ColumnList = InitSporadicItemTableColumn();
            m_currentUICommand = new UIEventCommand();
            m_currentUICommand.OnActiveEvent += new UIEventCommand.OnActivateEventHandler(m_currentUICommand_OnActiveEvent);

        }
        private void UserControlSporadicItem_Load(object sender, EventArgs e)
        {
            c1ButtonUndo.Image = SystemPath.ImageList1616.Images["16-16-撤销.png"];
            c1ButtonRedo.Image = SystemPath.ImageList1616.Images["16-16-重做.png"];
            c1ButtonDelete.Image = menuItemDelete.Image = SystemPath.ImageList1616.Images["16-16-删除.png"];
            c1ButtonAddSibling.Image = menuItemInsert.Image = SystemPath.ImageList1616.Images["16-16-新增.png"];
            c1ButtonAddChild.Image = menuItemInsertChild.Image = SystemPath.ImageList1616.Images["16-16-新增子级.png"];
            c1ButtonMoveUp.Image = menuItemMoveUp.Image = SystemPath.ImageList1616.Images["16-16-上移.png"];
            c1ButtonMoveDown.Image = menuItemMoveDown.Image = SystemPath.ImageList1616.Images["16-16-下移.png"];

            // Created here rather than in the constructor, so SetControlEnable and every edit
            // handler depend on Load having run; before that m_commandManager is null and
            // UndoCount would throw.
            m_commandManager = new CommandManager(null);
            m_changeValueOperation = new CommonChangeValueOperation();
            m_treeOperation = new CommonTreeOperation<SporadicItemEntity>();
            m_c1FlexGridExtendItemList.Click += new EventHandler(c1FlexGridExtendItemList_Click);
            m_c1FlexGridExtendItemList.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGridExtendItemList_BeforeEdit);
            m_c1FlexGridExtendItemList.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGridExtendItemList_AfterEdit);
            m_c1FlexGridExtendItemList.EnterCell += new EventHandler(c1FlexGridExtendItemList_EnterCell);
            m_c1FlexGridExtendItemList.RowColChange += new EventHandler(c1FlexGridExtendItemList_RowColChange);
            m_c1FlexGridExtendItemList.ContextMenuStrip = menuSporadicItem;
            menuSporadicItem.Opening += new System.ComponentModel.CancelEventHandler(menuSporadicItem_Opening);
            m_c1FlexGridExtendItemList.InitialControl(false);
            // Column 0 is hidden after InitialControl, so the visible columns are those from
            // InitSporadicItemTableColumn.
            m_c1FlexGridExtendItemList.Cols[0].Visible = false;
            // Sets the initial enabled state of buttons and menu items for whatever row is focused
            // after loading.
            c1FlexGridExtendItemList_Click(null, null);
        }
        private void menuSporadicItem_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Re-evaluates enabled states just before the context menu shows, so the menu matches
            // the row under focus.
            c1FlexGridExtendItemList_Click(null, null);
        }
        private void c1FlexGridExtendItemList_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                // The finally block also runs on the early returns below, so the grid is
                // recalculated and repopulated even when the value did not change or was rejected.
                object currentValue = m_c1FlexGridExtendItemList.GetData(e.Row, e.Col);
                if (object.Equals(currentValue, m_oldValue))
                    return;

                if (m_c1FlexGridExtendItemList.Cols[e.Col].DataType == typeof(decimal))
                {
                    // Decimal inputs above 10^15 are refused and the cell is restored to
                    // m_oldValue without adding a command, so an undo never sees the oversized
                    // value.
                    if (CommonFunctions.ToDecimal(currentValue) > 1000000000000000)
                    {
                        PopMessage.PopupMessage("输入数字过大！");
                        m_c1FlexGridExtendItemList.Rows[e.Row][e.Col] = m_oldValue;
                        return;
                    }
                }
                // Records the change as an undoable command against the focused row's entity; the
                // command holds both old and new values.
                m_commandManager.AddCommand(new ChangeValueCommand(m_changeValueOperation, ((RowCol)m_c1FlexGridExtendItemList.FocusedNode).UserData, m_c1FlexGridExtendItemList.Cols[e.Col].Name, m_oldValue, currentValue));
                m_project.IsEdit=true;
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
            finally
            {
                // Recalculation has to come before Populate so the grid shows derived values that
                // reflect the edit.
                m_sporadicItemCalculate.Calculate();
                m_c1FlexGridExtendItemList.Populate(false, false);
            }
        }
        private void c1FlexGridExtendItemList_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            m_oldValue = m_c1FlexGridExtendItemList.GetData(e.Row, e.Col);
        }
        private void c1FlexGridExtendItemList_Click(object sender, EventArgs e)
        {
            SetControlEnable();
        }
        private void c1FlexGridExtendItemList_RowColChange(object sender, EventArgs e)
        {
            SetControlEnable();
        }
        private void c1FlexGridExtendItemList_EnterCell(object sender, EventArgs e)
        {
            if (m_c1FlexGridExtendItemList.FocusedNode == null)
                return;
            SporadicItemEntity entity = ((RowCol)m_c1FlexGridExtendItemList.FocusedNode).UserData as SporadicItemEntity;
            if (entity == null)
                return;

            // The unit price column is editable only for leaf items; a row with children gets it
            // locked. AllowEditing is set on the whole column, so it is re-evaluated on each cell
            // entered.
            if (m_c1FlexGridExtendItemList.Cols[m_c1FlexGridExtendItemList.Col].Caption=="单价")
            {
                if (entity.Children.Count > 0)
                {
                    m_c1FlexGridExtendItemList.Cols[m_c1FlexGridExtendItemList.Col].AllowEditing = false;
                }
                else
                {
                    m_c1FlexGridExtendItemList.Cols[m_c1FlexGridExtendItemList.Col].AllowEditing = true;
                }
            }
        }
        private void m_currentUICommand_OnActiveEvent()
        {
            // Same refresh sequence as after an edit: recalculate, redraw, then update the enabled
            // states.
            m_sporadicItemCalculate.Calculate();
            m_c1FlexGridExtendItemList.Populate(false, false);
            c1FlexGridExtendItemList_Click(null, null);
        }
        private void menuItemInsert_Click(object sender, EventArgs e)
        {
            // Each new item starts with Amount 1.
            SporadicItemEntity entity = new SporadicItemEntity();
            entity.Amount = 1;
            if (m_c1FlexGridExtendItemList.FocusedNode == null)
                return;
            SporadicItemEntity p =  ((RowCol)m_c1FlexGridExtendItemList.FocusedNode).UserData as SporadicItemEntity;
            if (p == null)
                return;
            int count = 0;
            // Counts every descendant of the focused item p, so the focus lands on the first row
            // after p's subtree, e.g. p on row 4 with 3 descendants gives row 4 + 3 + 1 = 8.
            GetChildCount(p, ref count);
            int newFocusedNodeRow = m_c1FlexGridExtendItemList.Row;

            m_commandManager.AddCommand(new AddCommand<SporadicItemEntity>(m_treeOperation, p, entity));      
            // Renumbers all of p's siblings, because inserting one shifts the OrderID of those
            // after it.
            BuildOrderID(p.Parent);
            newFocusedNodeRow = newFocusedNodeRow + count + 1;
            m_c1FlexGridExtendItemList.Populate(false, false);
            m_c1FlexGridExtendItemList.Row = newFocusedNodeRow;
            c1FlexGridExtendItemList_Click(null, null);
            m_project.IsEdit = true;
        }
        private void menuItemInsertChild_Click(object sender, EventArgs e)
        {
            // No null check on FocusedNode here, unlike menuItemInsert_Click; callers rely on
            // SetControlEnable having disabled this action when nothing is focused.
            SporadicItemEntity p = ((RowCol)m_c1FlexGridExtendItemList.FocusedNode).UserData as SporadicItemEntity;
            if (p == null)
                return;
            int count = 0;
            // The descendant count is taken before the add, so the new child's row comes right
            // after p's existing subtree, e.g. p on row 2 with 2 descendants puts focus on row 5.
            GetChildCount(p, ref count);
            int newFocusedNodeRow = m_c1FlexGridExtendItemList.Row;

            SporadicItemEntity child = new SporadicItemEntity();
            child.Amount = 1;
            // A first child inherits the parent's unit price and tax, and its total is set to that
            // unit price, so the price p held as a leaf moves down to the child.
            if (p.Children.Count == 0)
            {
                child.UnitPrice = p.UnitPrice;
                child.Tax = p.Tax;
                child.TotalPrice = p.UnitPrice;
            }

            m_commandManager.AddCommand(new AddChildCommand<SporadicItemEntity>(m_treeOperation, p, child));               
            BuildOrderID(p);
            m_c1FlexGridExtendItemList.Populate(false, false);
            m_c1FlexGridExtendItemList.Row = newFocusedNodeRow + count + 1;
            c1FlexGridExtendItemList_Click(null, null);
            m_project.IsEdit = true;
        }
        private void menuItemMoveUp_Click(object sender, EventArgs e)
        {
            SporadicItemEntity p = ((RowCol)m_c1FlexGridExtendItemList.FocusedNode).UserData as SporadicItemEntity;
            if (p == null)
                return;
            // Takes the previous sibling; p must not be the first child, or index -1 would be out
            // of range.
            SporadicItemEntity parent = p.Parent.Children[p.Parent.Children.IndexOf(p) - 1];
            int count = 0;
            GetChildCount(parent, ref count);
            int newFocusedNodeRow = m_c1FlexGridExtendItemList.Row;

            m_commandManager.AddCommand(new MoveUpCommand<SporadicItemEntity>(m_treeOperation, p, false));               
            BuildOrderID(p.Parent);
            m_c1FlexGridExtendItemList.Populate(false, false);
            // p moves to where the previous sibling began, which is that sibling's subtree size
            // above, e.g. sibling on row 3 with 2 descendants and p on row 6 gives 6 - 2 - 1 = 3.
            m_c1FlexGridExtendItemList.Row = newFocusedNodeRow - count - 1;
            c1FlexGridExtendItemList_Click(null, null);
            m_project.IsEdit = true;
        }
        private void menuItemMoveDown_Click(object sender, EventArgs e)
        {

            SporadicItemEntity p = ((RowCol)m_c1FlexGridExtendItemList.FocusedNode).UserData as SporadicItemEntity;
            if (p == null)
                return;
            // Takes the next sibling; p must not be the last child, or the index runs past the
            // end.
            SporadicItemEntity next = p.Parent.Children[p.Parent.Children.IndexOf(p) + 1];
            int count = 0;
            GetChildCount(next, ref count);
            int newFocusedNodeRow = m_c1FlexGridExtendItemList.Row;

            m_commandManager.AddCommand(new MoveDownCommand<SporadicItemEntity>(m_treeOperation, p, false));
            BuildOrderID(p.Parent);
            m_c1FlexGridExtendItemList.Populate(false, false);
            // p moves below the next sibling's whole subtree, e.g. p on row 3 with one child, next
            // sibling on row 5 with 2 descendants: 3 + 2 + 1 = 6, where p now sits.
            m_c1FlexGridExtendItemList.Row = newFocusedNodeRow + count + 1;
            c1FlexGridExtendItemList_Click(null, null);
            m_project.IsEdit = true;
        }
        private void menuItemDelete_Click(object sender, EventArgs e)
        {
            try
            {
                SporadicItemEntity p = ((RowCol)m_c1FlexGridExtendItemList.FocusedNode).UserData as SporadicItemEntity;
                if (p == null)
                    return;
                int newFocusedNodeRow = m_c1FlexGridExtendItemList.Row;

                // The index is passed so the remove command can put p back at the same position
                // when undone.
                m_commandManager.AddCommand(new RemoveCommand<SporadicItemEntity>(m_treeOperation, p.Parent, p, p.Parent.Children.IndexOf(p)));               
                BuildOrderID(p.Parent);
                m_c1FlexGridExtendItemList.Populate(false, false);
                // When the deleted row was the last one, the old row index now equals Rows.Count,
                // so focus steps back one, e.g. 10 rows, delete row 9 with no children, Count
                // becomes 9, focus goes to row 8.
                if (m_c1FlexGridExtendItemList.Rows.Count == newFocusedNodeRow)
                {
                    newFocusedNodeRow--;
                }
                m_c1FlexGridExtendItemList.Row = newFocusedNodeRow;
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
                // Recalculates and repopulates whether or not the delete succeeded, so the grid
                // always reflects the current tree.
                m_sporadicItemCalculate.Calculate();
                m_c1FlexGridExtendItemList.Populate(false, false);
                c1FlexGridExtendItemList_Click(null, null);
            }
        }
        /// <summary>
        /// Toolbar buttons share this handler and dispatch on their Text, so a button whose Text is
        /// changed in the designer no longer matches any case and does nothing.
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            Button button = sender as Button;
            string s = button.Text;
            switch (s)
            {
                case "新增":
                    menuItemInsert_Click(null, null);
                    break;
                case "新增子级":
                    menuItemInsertChild_Click(null, null);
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
            }

        }
        private void c1ButtonUndo_Click(object sender, EventArgs e)
        {
            try
            {
                m_commandManager.Undo(1);
                // Renumbers from the first child of the grid's source, since the undone command
                // may have touched any level; that node's own OrderID is left unchanged.
                BuildOrderID(m_c1FlexGridExtendItemList.CustomSource.Children[0]);
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
            finally
            {
                m_sporadicItemCalculate.Calculate();
                m_c1FlexGridExtendItemList.Populate(false, false);
                c1FlexGridExtendItemList_Click(null, null);
            }
        }
        private void c1ButtonRedo_Click(object sender, EventArgs e)
        {
            try
            {
                m_commandManager.Redo(1);
                // Redo uses the same renumbering and refresh as undo.
                BuildOrderID(m_c1FlexGridExtendItemList.CustomSource.Children[0]);
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
            finally
            {
                m_sporadicItemCalculate.Calculate();
                m_c1FlexGridExtendItemList.Populate(false, false);
                c1FlexGridExtendItemList_Click(null, null);
            }
        }
        private List<DefineColumn> InitSporadicItemTableColumn()
        {
            List<DefineColumn> columnList = new List<DefineColumn>();
            DefineColumn column = null;

            // OrderID, Tax and TotalPrice are read-only in the grid; OrderID comes from
            // BuildOrderID, while Tax and TotalPrice are set when a first child is added and by
            // the calculator.
            column = new DefineColumn(); column.Caption = "序号"; column.Name = "OrderID"; column.DataType = typeof(string); column.Visable = true; column.Editable = false; column.Width = 40; columnList.Add(column);
            column = new DefineColumn(); column.Caption = "项目编号"; column.Name = "Code"; column.DataType = typeof(string); column.Visable = true; column.Editable = true; column.Width = 100; columnList.Add(column);
            column = new DefineColumn(); column.Caption = "项目名称"; column.Name = "Name"; column.DataType = typeof(string); column.Visable = true; column.Editable = true; column.Width = 250; columnList.Add(column);
            column = new DefineColumn(); column.Caption = "计量单位"; column.Name = "Unit"; column.DataType = typeof(string); column.Visable = true; column.Editable = true; column.Width = 70; columnList.Add(column);
            column = new DefineColumn(); column.Caption = "数量"; column.Name = "Amount"; column.DataType = typeof(decimal); column.Visable = true; column.Editable = true; column.Width = 70; columnList.Add(column);
            // EnterCell finds this column by its caption "单价", so a change to the caption has to
            // be made in both places.
            column = new DefineColumn(); column.Caption = "单价"; column.Name = "UnitPrice"; column.DataType = typeof(decimal); column.Visable = true; column.Editable = true; column.Width = 100; columnList.Add(column);
            column = new DefineColumn(); column.Caption = "税金"; column.Name = "Tax"; column.DataType = typeof(decimal); column.Visable = true; column.Editable = false; column.Width = 100; columnList.Add(column);
            column = new DefineColumn(); column.Caption = "合计"; column.Name = "TotalPrice"; column.DataType = typeof(decimal); column.Visable = true; column.Editable = false; column.Width = 100; columnList.Add(column);
            // Remark is the only column added without an explicit width.
            column = new DefineColumn(); column.Caption = "备注"; column.Name = "Remark"; column.DataType = typeof(string); column.Visable = true; column.Editable = true; columnList.Add(column);
            return columnList;
        }
        private void SetControlEnable()
        {

            // Undo and redo are enabled only while the command manager has commands to undo or
            // redo.
            c1ButtonUndo.Enabled = m_commandManager.UndoCount > 0;
            c1ButtonRedo.Enabled = m_commandManager.RedoCount > 0;
            if (m_c1FlexGridExtendItemList.FocusedNode == null)
            {
                // The add-sibling pair is left untouched here and keeps its previous state; only
                // child, move and delete are disabled.
                menuItemInsertChild.Enabled = false;
                menuItemMoveUp.Enabled = false;
                menuItemMoveDown.Enabled = false;
                menuItemDelete.Enabled = false;

                c1ButtonAddChild.Enabled = false;
                c1ButtonMoveUp.Enabled = false;
                c1ButtonMoveDown.Enabled = false;
                c1ButtonDelete.Enabled = false;
            }
            else
            {

                SporadicItemEntity node = ((RowCol)m_c1FlexGridExtendItemList.FocusedNode).UserData as SporadicItemEntity;
                // A focused row without a SporadicItemEntity leaves every state as it was.
                if (node == null)
                    return;

                // Items directly under the root (their parent has no parent) cannot get a sibling
                // or be deleted; that assumes every item has a non-null Parent.
                c1ButtonAddSibling.Enabled =menuItemInsert.Enabled = !(node.Parent.Parent == null);
                c1ButtonAddChild.Enabled = menuItemInsertChild.Enabled = true;
                c1ButtonDelete.Enabled = menuItemDelete.Enabled = !(node.Parent.Parent == null);
                // The move states come from the entity itself and protect the sibling index
                // lookups in the move handlers.
                c1ButtonMoveUp.Enabled = menuItemMoveUp.Enabled=node.MoveUpEnable();
                c1ButtonMoveDown.Enabled = menuItemMoveDown.Enabled =node.MoveDownEnable();
            }
        }
        /// <summary>
        /// Recursively assigns hierarchical OrderIDs to every descendant of entity but never to
        /// entity itself, e.g. a parent with OrderID "2" and three children gives "2.1", "2.2",
        /// "2.3", and a child of "2.1" becomes "2.1.1". Numbering follows list order, so it must
        /// run after any command that reorders or changes Children.
        /// </summary>
        private void BuildOrderID(SporadicItemEntity entity)
        {
            //如果entity的OrderID为空，则不用"."来生成OrderID
            if (entity.OrderID == string.Empty)
            {
                for (int count = 0; count < entity.Children.Count; count++)
                {
                    SporadicItemEntity child = entity.Children[count];
                    child.OrderID = (count + 1).ToString();
                    BuildOrderID(child);
                }
            }
            else
            {
                for (int count = 0; count < entity.Children.Count; count++)
                {
                    SporadicItemEntity child = entity.Children[count];
                    child.OrderID = entity.OrderID + "." + (count + 1).ToString();
                    BuildOrderID(child);
                }
            }
        }
        /// <summary>
        /// Adds to count the number of all descendants at every depth, not just direct children,
        /// e.g. two children, one of them with three children of its own, gives 5. Callers use this
        /// as the number of grid rows a subtree takes below its own row, and must start count at 0.
        /// </summary>
        private void GetChildCount(SporadicItemEntity entity, ref int count)
        {
            foreach (SporadicItemEntity child in entity.Children)
            {
                count += 1;
                GetChildCount(child, ref count);
            }
        }
    }
}
