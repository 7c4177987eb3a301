/*
 * Shows a project's AccrossTypeEntity tree as rows of a flex grid and lets the user add, delete
 * and edit entries. The grid reads from m_project.AccrossTypeRoot and uses the four columns from
 * InitAccrossTableColumn. Each add, delete and cell edit goes to m_commandManager as a command,
 * and each add or delete renumbers Order with BuildOrder. After every change the grid is
 * repopulated from the data and the project is marked edited. The constructor wires the handlers,
 * and Load creates the command objects they need. Each activation of CurrentUICommand reloads the
 * grid and sets edit rights from the project's password authority and settlement flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Input;
using Model.ProjectModel;
using Base.BaseSetting;
using Base.BaseData;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using Business.Command;

namespace UI.Project.ProjectInfo
{
    /// <summary>
    /// 工程数据中跨越类型列表的用户控件
    /// </summary>
    public class UserControlAccrossTypeList : BaseUserControl
    {
        /// <summary>
        /// The project whose AccrossTypeRoot feeds the grid and whose Password and BaseInfo decide
        /// edit rights. Its IsEdit flag is set after each change.
        /// </summary>
        ProjectEntity m_project = null;
        /// <summary>
        /// Built in code rather than in InitializeComponent, and parented to panelAccrossList in
        /// the constructor.
        /// </summary>
        C1FlexGridExtend<AccrossTypeEntity> m_c1FlexGridExtendAccrossList;
        /// <summary>
        /// Created once in the constructor. Its OnActiveEvent is the only path that reloads the
        /// grid and sets edit rights.
        /// </summary>
        private UIEventCommand m_currentUICommand;
        /// <summary>
        /// Receives every add, remove and change-value command. It is created in Load.
        /// </summary>
        CommandManager m_commandManager;
        CommonChangeValueOperation m_changeValueOperation;
        CommonTreeOperation<AccrossTypeEntity> m_treeOperation;
        /// <summary>
        /// Shared by BeforeEdit and AfterEdit, and holds the cell value from the start of the
        /// current edit.
        /// </summary>
        object m_oldValue;
        FlowLayoutPanel flowLayoutPanelOperate;
        Panel panelAccrossList;
        GradientButton c1ButtonAddSibling;
        GradientButton c1ButtonDeleteAccross;
        private ContextMenuStrip contextMenuStripOperate;
        private ToolStripMenuItem menuItemAddAccross;
        private ToolStripMenuItem menuItemDeleteAccross;
        /// <summary>
        /// Outside code gets the command here. Its activation runs
        /// m_currentUICommand_OnActiveEvent.
        /// </summary>
        public UIEventCommand CurrentUICommand
        {
            get { return m_currentUICommand; }
        }

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first, because the panel, buttons and menu items used below
        /// are created there.
        /// </summary>
        public UserControlAccrossTypeList(ProjectEntity projectEntity)
        {
            m_project = projectEntity;
            InitializeComponent();
            base.SetDoubleBuffered();
            m_c1FlexGridExtendAccrossList = new C1FlexGridExtend<AccrossTypeEntity>(true, false);
            m_c1FlexGridExtendAccrossList.Parent = panelAccrossList;
            
            // The root entity is not a row itself. Its Children are the top-level entries, which
            // the add handler counts to detect an empty list.
            m_c1FlexGridExtendAccrossList.CustomSource = m_project.AccrossTypeRoot;
            m_c1FlexGridExtendAccrossList.ColumnList = InitAccrossTableColumn();
            m_currentUICommand = new UIEventCommand();
            m_currentUICommand.OnActiveEvent += new UIEventCommand.OnActivateEventHandler(m_currentUICommand_OnActiveEvent);
            
            this.Load += new EventHandler(UserControlAccrossTypeList_Load);
            c1ButtonAddSibling.Click += new EventHandler(c1ButtonAddSibling_Click);
            c1ButtonDeleteAccross.Click += new EventHandler(c1ButtonDeleteAccross_Click);
            // The menu items reuse the button handlers, so the toolbar and context menu behave the
            // same way.
            menuItemAddAccross.Click += new EventHandler(c1ButtonAddSibling_Click);
            menuItemDeleteAccross.Click += new EventHandler(c1ButtonDeleteAccross_Click);
            m_c1FlexGridExtendAccrossList.BeforeEdit += new RowColEventHandler(m_c1FlexGridExtendAccrossList_BeforeEdit);
            m_c1FlexGridExtendAccrossList.AfterEdit += new RowColEventHandler(m_c1FlexGridExtendAccrossList_AfterEdit);
        }

        /// <summary>
        /// Only forwards to the base class.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// 销毁窗体
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Removal runs after the base call. Any exception is logged and not rethrown.
            base.OnHandleDestroyed(e);
            try
            {
                // A new delegate for the same method and target compares equal to the one added.
                // So each line removes the handler attached in the constructor.
                m_currentUICommand.OnActiveEvent -= new UIEventCommand.OnActivateEventHandler(m_currentUICommand_OnActiveEvent);
                this.Load -= new EventHandler(UserControlAccrossTypeList_Load);
                c1ButtonAddSibling.Click -= new EventHandler(c1ButtonAddSibling_Click);
                c1ButtonDeleteAccross.Click -= new EventHandler(c1ButtonDeleteAccross_Click);
                menuItemAddAccross.Click -= new EventHandler(c1ButtonAddSibling_Click);
                menuItemDeleteAccross.Click -= new EventHandler(c1ButtonDeleteAccross_Click);
                m_c1FlexGridExtendAccrossList.BeforeEdit -= new RowColEventHandler(m_c1FlexGridExtendAccrossList_BeforeEdit);
                m_c1FlexGridExtendAccrossList.AfterEdit -= new RowColEventHandler(m_c1FlexGridExtendAccrossList_AfterEdit);
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// Runs each time the command activates. It reloads the grid from the project, then sets
        /// edit rights. The settlement check runs last, so a settled project stays read-only even
        /// with Edit authority. A new settlement project keeps whatever the authority check gave
        /// it.
        /// </summary>
        void m_currentUICommand_OnActiveEvent()
        {
            // Reloads first, so the rights below apply to current data.
            m_c1FlexGridExtendAccrossList.Populate(false, false);
            //如果没有打开登陆窗体，而是通过工程设计模块编辑数据
            if (m_project.Password.Authority != PasswordEntity.PassWordAuthorityType.READ_WRITE)
            {
                // Every control is switched off, including the grid's editing and the context
                // menu, so no input path stays open.
                c1ButtonAddSibling.Enabled = false;
                menuItemAddAccross.Enabled = false;
                c1ButtonDeleteAccross.Enabled = false;
                menuItemDeleteAccross.Enabled = false;
                flowLayoutPanelOperate.Enabled = false;
                m_c1FlexGridExtendAccrossList.AllowEditing = false;
                contextMenuStripOperate.Enabled = false;
            }
            else
            {
                // Read-write authority enables everything. The settlement check below may still
                // turn it all off again.
                c1ButtonAddSibling.Enabled = true;
                menuItemAddAccross.Enabled = true;
                c1ButtonDeleteAccross.Enabled = true;
                menuItemDeleteAccross.Enabled = true;
                flowLayoutPanelOperate.Enabled = true;
                m_c1FlexGridExtendAccrossList.AllowEditing = true;
                contextMenuStripOperate.Enabled = true;
            }
            //结算的时候不能修改、增加和删除,但是新结算却可以
            if (m_project.BaseInfo.IsSettlement == true && m_project.BaseInfo.IsNewSettlementProject == false)
            {
                c1ButtonAddSibling.Enabled = false;
                menuItemAddAccross.Enabled = false;
                c1ButtonDeleteAccross.Enabled = false;
                menuItemDeleteAccross.Enabled = false;
                flowLayoutPanelOperate.Enabled = false;
                m_c1FlexGridExtendAccrossList.AllowEditing = false;
                contextMenuStripOperate.Enabled = false;
            }
        }



        void UserControlAccrossTypeList_Load(object sender, EventArgs e)
        {
            c1ButtonDeleteAccross.Image = menuItemDeleteAccross.Image = SystemPath.ImageList1616.Images["16-16-删除.png"];
            c1ButtonAddSibling.Image = menuItemAddAccross.Image = SystemPath.ImageList1616.Images["16-16-新增.png"];
            // With whole-row selection, Row and FocusedNode refer to the same entity row, which
            // the add and delete handlers rely on.
            m_c1FlexGridExtendAccrossList.SelectionMode = SelectionModeEnum.Row;
            // The context menu appears on the grid, so its items act on the grid's focused row.
            m_c1FlexGridExtendAccrossList.ContextMenuStrip = this.contextMenuStripOperate;
            // The add, delete and edit handlers use these objects. They stay null until Load has
            // run.
            m_commandManager = new CommandManager(null);
            m_changeValueOperation = new CommonChangeValueOperation();
            m_treeOperation = new CommonTreeOperation<AccrossTypeEntity>();
            // Runs after ColumnList was set in the constructor. The first grid column is hidden
            // after this call.
            m_c1FlexGridExtendAccrossList.InitialControl(false);
            m_c1FlexGridExtendAccrossList.Cols[0].Visible = false;
        }

        /// <summary>
        /// Adds a sibling after the focused entity, or the first child of the root when the list is
        /// empty. The new row index is then computed. In the empty case it is row 1. Otherwise it
        /// is past the focused row and its whole subtree. For example, focused row 3 with 2
        /// descendants gives new row 3 + 2 + 1 = 6.
        /// </summary>
        void c1ButtonAddSibling_Click(object sender, EventArgs e)
        {
            int newRowIndex;
            AccrossTypeEntity newEntity = new AccrossTypeEntity();
            // With no entries, there is no focused entity to add beside, so the new entity goes in
            // as a child of the root.
            if (m_c1FlexGridExtendAccrossList.CustomSource.Children.Count == 0)
            {
                m_commandManager.AddCommand(new AddChildCommand<AccrossTypeEntity>(m_treeOperation, m_c1FlexGridExtendAccrossList.CustomSource, newEntity));
                // Orders are rebuilt after every add and delete, so they stay 1..n within each
                // parent.
                BuildOrder(m_c1FlexGridExtendAccrossList.CustomSource);
                // The first data row after the grid's header row.
                newRowIndex = 1;
            }
            else
            {
                // A focused row without an AccrossTypeEntity adds nothing.
                AccrossTypeEntity currentEntity = m_c1FlexGridExtendAccrossList.FocusedNode.UserData as AccrossTypeEntity;
                // Returning here skips Populate, so the grid is left as it was.
                if (currentEntity == null)
                    return;

                //获取下面的子节点数量，从而得到新增节点的位置
                int allCount = 0;
                // Counts every descendant, not only direct children, so the new row falls after
                // the whole visible subtree.
                GetChildCount(currentEntity, ref allCount);

                // Read before the add and Populate change the grid's rows.
                int currentRow = m_c1FlexGridExtendAccrossList.Row;
                // currentEntity is the reference entity for the add. BuildOrder then renumbers its
                // parent's children.
                m_commandManager.AddCommand(new AddCommand<AccrossTypeEntity>(m_treeOperation, currentEntity, newEntity));
                //重新构建序号
                BuildOrder(currentEntity.Parent);
                newRowIndex = currentRow + allCount + 1;
            }
            // Populate rebuilds the rows from the data, so newRowIndex refers to the new layout.
            m_c1FlexGridExtendAccrossList.Populate(false, false);
            m_c1FlexGridExtendAccrossList.Row = newRowIndex;

            // Set only after a successful add. Neither early return reaches it.
            m_project.IsEdit = true;
        }

        /// <summary>
        /// 获取编辑节点下面的子节点的数量
        /// </summary>
        /// <param name="accrossItem"></param>
        /// <param name="count"></param>
        void GetChildCount(AccrossTypeEntity accrossItem, ref int count)
        {
            // Depth-first. Each descendant adds one and a leaf adds nothing. For example, an
            // entity with child A (two children) and child B gives 1 + 2 + 1 = 4.
            foreach (AccrossTypeEntity child in accrossItem.Children)
            {
                count++;
                GetChildCount(child, ref count);
            }
        }

        /// <summary>
        /// 构建跨越新的序号
        /// </summary>
        void BuildOrder(AccrossTypeEntity rootEntity)
        {
            // Numbering restarts at 1 under each parent and is stored as a string. For example, a
            // root with two children, the first having two children, gives "1","2" at the top and
            // "1","2" under the first. An entity with no children changes nothing.
            for (int i = 0; i < rootEntity.Children.Count; i++)
            {
                AccrossTypeEntity accrossEntity = rootEntity.Children[i];
                accrossEntity.Order = (i + 1).ToString();
                BuildOrder(accrossEntity);
            }
        }

        /// <summary>
        /// Removes the focused entity with its subtree, renumbers the remaining siblings and keeps
        /// a nearby row selected. On any exception the grid is reloaded so it matches the data
        /// again.
        /// </summary>
        void c1ButtonDeleteAccross_Click(object sender, EventArgs e)
        {
            try
            {
                // No focused row means nothing is deleted and the grid is not reloaded.
                Row currentRow = m_c1FlexGridExtendAccrossList.FocusedNode;
                if (currentRow == null)
                    return;

                // Rows whose UserData is not an AccrossTypeEntity are ignored.
                AccrossTypeEntity currentEntity = m_c1FlexGridExtendAccrossList.FocusedNode.UserData as AccrossTypeEntity;
                if (currentEntity == null)
                    return;
                //获得当前选中行索引
                int rowIndex = m_c1FlexGridExtendAccrossList.Row;
                //删除时首先数据内部操作
                m_commandManager.AddCommand(new RemoveCommand<AccrossTypeEntity>(m_treeOperation, currentEntity.Parent, currentEntity, currentEntity.Parent.Children.IndexOf(currentEntity)));
                //重新构建序号
                BuildOrder(currentEntity.Parent);

                //重新绑定数据
                m_c1FlexGridExtendAccrossList.Populate(false, false);
                // The row index was taken before the removal. If the removed row was the last one,
                // the count now equals that index, so the row above is selected. For example, rows
                // 0..4, delete row 4, count becomes 4, select 3.
                if (m_c1FlexGridExtendAccrossList.Rows.Count == rowIndex)
                {
                    // Otherwise the same index now shows whatever row followed the removed
                    // subtree.
                    rowIndex--;
                }
                m_c1FlexGridExtendAccrossList.Row = rowIndex;
                // Set only when the removal and reselection both finish without an exception.
                m_project.IsEdit = true;
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
                // Repopulating restores the rows to what the data now holds, whatever step failed.
                this.m_c1FlexGridExtendAccrossList.Populate(false, false);
            }


        }

        /// <summary>
        /// Runs before the grid accepts input for cell e.Row, e.Col.
        /// </summary>
        void m_c1FlexGridExtendAccrossList_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Captured before editing. AfterEdit compares against it, restores it on rejection and
            // records it for undo.
            m_oldValue = m_c1FlexGridExtendAccrossList.GetData(e.Row, e.Col);
        }

        /// <summary>
        /// 编辑数值发生变化
        /// </summary>
        void m_c1FlexGridExtendAccrossList_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                // The grid already holds the edited value at this point.
                object newValue = m_c1FlexGridExtendAccrossList.GetData(e.Row, e.Col);
                // An unchanged value records no command and leaves IsEdit alone, but the finally
                // block still repopulates.
                if (object.Equals(newValue, m_oldValue))
                    return;
                // Decimal columns (here only AccrossNumber) are rounded to a whole number. The
                // check runs on the rounded value. Above 10^15 the cell is restored to the old
                // value and no command is recorded.
                if (m_c1FlexGridExtendAccrossList.Cols[e.Col].DataType == typeof(decimal))
                {
                    // The value is rounded to zero decimals before the limit test. For example,
                    // 12.6 becomes 13. The comparison is strict, so exactly 10^15 is accepted.
                    if (CommonFunctions.ToDecimal(newValue).RoundAs(0) > 1000000000000000)
                    {
                        PopMessage.PopupMessage("输入数字过大！");
                        // The old value is put back in the cell. The finally block then redraws
                        // from the data anyway.
                        m_c1FlexGridExtendAccrossList.Rows[e.Row][e.Col] = m_oldValue;
                        return;
                    }
                    // The rounded value, not the typed one, goes into the command and back into
                    // the cell, so the grid shows 13 rather than 12.6.
                    newValue = CommonFunctions.ToDecimal(newValue).RoundAs(0);
                    m_c1FlexGridExtendAccrossList.Rows[e.Row][e.Col] = newValue;
                }
                // The column Name is passed as the field identifier. The Name values in
                // InitAccrossTableColumn must stay in step with the changed fields.
                m_commandManager.AddCommand(new ChangeValueCommand(m_changeValueOperation, (m_c1FlexGridExtendAccrossList.FocusedNode as RowCol).UserData, m_c1FlexGridExtendAccrossList.Cols[e.Col].Name, m_oldValue, newValue));
                // Marked only after the command was added. A rejected or failed edit leaves the
                // flag unchanged.
                m_project.IsEdit = true;
            }
            catch (Exception ex)
            {
                // The error is only logged. The user sees no message for a failed edit.
                PopMessage.WriteLog(ex);
            }
            finally
            {
                // Runs on success, rejection and error alike, so the grid always redraws from the
                // data.
                m_c1FlexGridExtendAccrossList.Populate(false, false);
            }
        }

        /// <summary>
        /// Returns the four column definitions in the order they are added. AfterEdit uses each
        /// DataType and Name, so changing either changes how edits are checked and recorded.
        /// </summary>
        private List<DefineColumn> InitAccrossTableColumn()
        {
            List<DefineColumn> columnList = new List<DefineColumn>();
            DefineColumn column = null;
            //序号
            column = new DefineColumn();
            column.Caption = "序号";
            column.Name = "Order";
            column.DataType = typeof(string);
            column.Visable = true;
            // Read-only because BuildOrder rewrites it after each add and delete.
            column.Editable = false;
            column.Width = 40;
            columnList.Add(column);
            //名称 
            column = new DefineColumn();
            column.Caption = "跨越类型";
            column.Name = "AccrossTypeName";
            column.DataType = typeof(string);
            // The only column given a DataMapValue. It comes from GlobalVariables.
            column.DataMapValue = GlobalVariables.Instance().GetAccrossType();
            column.Visable = true;
            // Name, count and remark are editable. Order is not.
            column.Editable = true;
            column.Width = 400;
            columnList.Add(column);
            //处数
            column = new DefineColumn();
            column.Caption = "处数";
            column.Name = "AccrossNumber";
            // Decimal type is what makes AfterEdit round and range-check this column.
            column.DataType = typeof(decimal);
            column.Visable = true;
            column.Editable = true;
            column.Width = 100;
            columnList.Add(column);
            //备注
            column = new DefineColumn();
            column.Caption = "备注";
            column.Name = "Remark";
            column.DataType = typeof(string);
            column.Visable = true;
            column.Editable = true;
            column.Width = 200;
            columnList.Add(column);
            return columnList;
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// components owns contextMenuStripOperate, which was created with it. The child controls,
        /// including the grid parented to the panel, are disposed through the base Control.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the toolbar panel, both buttons, the list panel and the context menu. The list
        /// panel is added before the toolbar, so WinForms docks the toolbar at the top first and
        /// the list panel fills the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.flowLayoutPanelOperate = new System.Windows.Forms.FlowLayoutPanel();
            this.c1ButtonAddSibling = new Base.CustomControls.GradientButton();
            this.c1ButtonDeleteAccross = new Base.CustomControls.GradientButton();
            this.panelAccrossList = new System.Windows.Forms.Panel();
            this.contextMenuStripOperate = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemAddAccross = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeleteAccross = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanelOperate.SuspendLayout();
            this.contextMenuStripOperate.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanelOperate
            // 
            this.flowLayoutPanelOperate.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanelOperate.Controls.Add(this.c1ButtonAddSibling);
            this.flowLayoutPanelOperate.Controls.Add(this.c1ButtonDeleteAccross);
            this.flowLayoutPanelOperate.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelOperate.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelOperate.Name = "flowLayoutPanelOperate";
            this.flowLayoutPanelOperate.Size = new System.Drawing.Size(654, 29);
            this.flowLayoutPanelOperate.TabIndex = 0;
            // 
            // c1ButtonAddSibling
            // 
            this.c1ButtonAddSibling.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonAddSibling.GradientColor = System.Drawing.Color.FromArgb(192, 211, 235);
            this.c1ButtonAddSibling.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonAddSibling.Location = new System.Drawing.Point(3, 3);
            this.c1ButtonAddSibling.Name = "c1ButtonAddSibling";
            this.c1ButtonAddSibling.Size = new System.Drawing.Size(51, 23);
            this.c1ButtonAddSibling.TabIndex = 30;
            this.c1ButtonAddSibling.Text = "新增";
            this.c1ButtonAddSibling.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // c1ButtonDeleteAccross
            // 
            this.c1ButtonDeleteAccross.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonDeleteAccross.GradientColor = System.Drawing.Color.FromArgb(192, 211, 235);
            this.c1ButtonDeleteAccross.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonDeleteAccross.Location = new System.Drawing.Point(60, 3);
            this.c1ButtonDeleteAccross.Name = "c1ButtonDeleteAccross";
            this.c1ButtonDeleteAccross.Size = new System.Drawing.Size(51, 23);
            this.c1ButtonDeleteAccross.TabIndex = 31;
            this.c1ButtonDeleteAccross.Text = "删除";
            this.c1ButtonDeleteAccross.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelAccrossList
            // 
            this.panelAccrossList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAccrossList.Location = new System.Drawing.Point(0, 29);
            this.panelAccrossList.Name = "panelAccrossList";
            this.panelAccrossList.Size = new System.Drawing.Size(654, 537);
            this.panelAccrossList.TabIndex = 1;
            // 
            // contextMenuStripOperate
            // 
            this.contextMenuStripOperate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemAddAccross,
            this.menuItemDeleteAccross});
            this.contextMenuStripOperate.Name = "contextMenuStripOperate";
            this.contextMenuStripOperate.Size = new System.Drawing.Size(153, 70);
            // 
            // menuItemAddAccross
            // 
            this.menuItemAddAccross.Name = "menuItemAddAccross";
            this.menuItemAddAccross.Size = new System.Drawing.Size(152, 22);
            this.menuItemAddAccross.Text = "新增 ";
            // 
            // menuItemDeleteAccross
            // 
            this.menuItemDeleteAccross.Name = "menuItemDeleteAccross";
            this.menuItemDeleteAccross.Size = new System.Drawing.Size(152, 22);
            this.menuItemDeleteAccross.Text = "删除";
            // 
            // UserControlAccrossTypeList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panelAccrossList);
            this.Controls.Add(this.flowLayoutPanelOperate);
            this.Name = "UserControlAccrossTypeList";
            this.Size = new System.Drawing.Size(654, 566);
            this.flowLayoutPanelOperate.ResumeLayout(false);
            this.contextMenuStripOperate.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
