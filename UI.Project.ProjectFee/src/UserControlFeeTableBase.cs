/*
 * Generic WinForms control that lists fee tables on the left, edits the selected table's item tree
 * in a grid, and shows the current cell's formula in a text box beneath the grid. Every value
 * edit, whether typed in a cell, in the formula box or in the formula dialog, goes through
 * ChangeValue, which validates codes and formulas and records an undoable command. Row insert,
 * move, delete, undo and redo go through RowCommand instead. Both paths mark the table and any
 * project as edited, recalculate, and repopulate the grid, and repopulating re-runs the formula
 * checker and recolours the cells. Subclasses supply the checker, template root, columns and
 * formula mapping through the virtual members, and m_tables must be filled before ShowTables is
 * called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseInterface;
using Base.BaseSetting;
using Base.CustomControls;
using Business.Command;
using C1.Win.C1FlexGrid;
using Model.FeeTableModel;
using Model.ProjectModel;

namespace UI.Project.ProjectFee
{
    /// <summary>
    /// 费用表界面（取费表、其他费用表、总算表、招投标总价表）的公共部分：左侧为费用表（模板文件）列表，
    /// 右侧为费用表格，下方为当前单元格的计算公式。工程中编辑后重算工程；模板库中编辑模板文件，
    /// 由主窗体关闭提示经 TransferEntity.postSaveEvent 按窗体标题（模板目录）保存。
    /// 表格的右键菜单新增、新增子级、上移、下移、删除费用项，并撤销、重做（同 UI.Resource.TypicalCostLib 取费标准的右键菜单）。
    /// 代号经本表的改名命令修改（同时改写引用它的公式），公式列的“...”按钮打开编辑计算式，
    /// 有误的公式按检查器的结果着色（同 UI.Resource.TypicalCostLib 取费标准）。
    /// </summary>
    public class UserControlFeeTableBase<T> : BaseUserControl, INotify where T : DataTreeBase<T>, new()
    {
        /// <summary>一张费用表：名称、根节点、公式检查器；模板文件另有路径与文件信息</summary>
        protected class FeeTable
        {
            /// <summary>
            /// File name of the template, set only by OpenTemplate; the formula dialog receives it,
            /// or an empty string when it is null.
            /// </summary>
            public string Key;
            public string Name;
            /// <summary>
            /// Tree bound to the grid; for templates it comes from the checker via GetTemplateRoot,
            /// and ImportTemplateByPath keeps this object and replaces only its children.
            /// </summary>
            public T Root;
            /// <summary>
            /// Re-checked on every grid refresh; its invalid, unknown-variable and loop lists drive
            /// the cell colouring.
            /// </summary>
            public FormulaChecker Checker;
            /// <summary>
            /// Set only for tables opened from a file; IsModified and Save ignore tables whose path
            /// is null.
            /// </summary>
            public string FilePath;
            /// <summary>
            /// Loader and saver of the template file; SaveTable writes Root back through it.
            /// </summary>
            public FeeEntityManager Manager;
            /// <summary>
            /// Set by a successful edit, row command or import; cleared only after Save writes the
            /// file successfully.
            /// </summary>
            public bool IsEdit;
        }

        /// <summary>
        /// Null in the template library; when set, edits mark it modified and Calculate
        /// recalculates the whole project.
        /// </summary>
        protected ProjectEntity m_project;
        protected List<FeeTable> m_tables = new List<FeeTable>();
        /// <summary>
        /// Table selected in the list; null until the first selection, and several handlers return
        /// early while it is null.
        /// </summary>
        protected FeeTable m_current;
        /// <summary>
        /// Template root directory; its length is cut from each file path so the list shows
        /// relative names.
        /// </summary>
        protected string m_folder;
        protected ListBox m_listTables = new ListBox();
        protected C1FlexGridExtend<T> m_grid = new C1FlexGridExtend<T>(true, false, 1);
        protected TextBox m_textFormula = new TextBox();
        /// <summary>
        /// Undo and redo history of the current table only; it is cleared whenever another table is
        /// selected.
        /// </summary>
        private CommandManager m_commandManager = new CommandManager(null);
        /// <summary>
        /// Plain member setter for ordinary cells; NewEntity and BuildOrderID also call it
        /// directly, so their changes are not separate undo entries.
        /// </summary>
        private CommonChangeValueOperation m_changeValueOperation = new CommonChangeValueOperation();
        private CommonTreeOperation<T> m_treeOperation = new CommonTreeOperation<T>();
        private ContextMenuStrip m_menuRows = new ContextMenuStrip();
        private UIEventCommand m_currentUICommand = new UIEventCommand();
        /// <summary>
        /// Holds the cell styles for invalid, unknown-variable, loop and selected-loop formulas.
        /// </summary>
        private FormulaCheckStyle m_checkErrorStyle = new FormulaCheckStyle();
        /// <summary>
        /// Cell value captured in BeforeEdit so AfterEdit can skip unchanged edits and pass the old
        /// value to the undo command.
        /// </summary>
        private object m_oldValue;

        /// <summary>
        /// Activating this command recalculates the project and refreshes the grid.
        /// </summary>
        public UIEventCommand CurrentUICommand
        {
            get { return m_currentUICommand; }
        }

        public UserControlFeeTableBase()
        {
            // Builds the layout: table list in the left panel, grid filling the right panel,
            // formula box docked under the grid.
            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            split.FixedPanel = FixedPanel.Panel1;   // 表列表宽度不随窗体缩放
            split.SplitterDistance = 180;
            m_listTables.Dock = DockStyle.Fill;
            m_listTables.SelectedIndexChanged += new EventHandler(m_listTables_SelectedIndexChanged);
            split.Panel1.Controls.Add(m_listTables);
            m_grid.Dock = DockStyle.Fill;
            m_grid.BeforeEdit += new RowColEventHandler(m_grid_BeforeEdit);
            m_grid.AfterEdit += new RowColEventHandler(m_grid_AfterEdit);
            m_grid.RowColChange += new EventHandler(m_grid_RowColChange);
            m_grid.CellButtonClick += new RowColEventHandler(m_grid_CellButtonClick);
            m_textFormula.Dock = DockStyle.Bottom;
            m_textFormula.Leave += new EventHandler(m_textFormula_Leave);
            m_textFormula.KeyDown += new KeyEventHandler(m_textFormula_KeyDown);
            // Item order matters, because m_menuRows_Opening enables items by index 0 to 6 in
            // exactly this order.
            m_menuRows.Items.Add("新 增", null, new EventHandler(insertToolStripMenuItem_Click));
            m_menuRows.Items.Add("新增子级", null, new EventHandler(insertSonToolStripMenuItem_Click));
            m_menuRows.Items.Add("上 移", null, new EventHandler(moveUpToolStripMenuItem_Click));
            m_menuRows.Items.Add("下 移", null, new EventHandler(moveDownToolStripMenuItem_Click));
            m_menuRows.Items.Add("删 除", null, new EventHandler(deleteToolStripMenuItem_Click));
            m_menuRows.Items.Add("撤 销", null, new EventHandler(undoToolStripMenuItem_Click));
            m_menuRows.Items.Add("重 做", null, new EventHandler(redoToolStripMenuItem_Click));
            m_menuRows.Opening += new CancelEventHandler(m_menuRows_Opening);
            m_grid.ContextMenuStrip = m_menuRows;
            split.Panel2.Controls.Add(m_grid);
            split.Panel2.Controls.Add(m_textFormula);
            Controls.Add(split);
            m_currentUICommand.OnActiveEvent += new UIEventCommand.OnActivateEventHandler(m_currentUICommand_OnActiveEvent);
        }

        /// <summary>
        /// 模板库：列出目录下（含子目录）所有该类型的模板文件，每个文件一张表
        /// </summary>
        protected void InitTemplates(string folder, string fileType)
        {
            // Stored before loading so ShowTables can display paths relative to this folder.
            m_folder = folder;
            if (Directory.Exists(folder))
            {
                // Matches files named with fileType followed by the resource extension, in every
                // subfolder, sorted by full path; files the manager cannot open are skipped.
                foreach (string path in Directory.GetFiles(folder, "*" + fileType + SystemPath.RESOURCE_FILE_TYPE, SearchOption.AllDirectories).OrderBy(p => p))
                {
                    FeeTable table = OpenTemplate(path);
                    if (table != null) m_tables.Add(table);
                }
            }
            // Subscribes to the save broadcast; Dispose removes this handler again.
            TransferEntity.postSaveEvent += new PostSaveDelegate(Save);
        }

        /// <summary>
        /// 打开一个模板文件：表格编辑的是公式检查器装载的根节点，检查时即含此前的修改
        /// </summary>
        protected FeeTable OpenTemplate(string path)
        {
            FeeEntityManager manager = new FeeEntityManager();
            // A file that fails to open yields null, which InitTemplates treats as skip.
            if (!manager.Open(path)) return null;
            FormulaChecker checker = CreateChecker();
            checker.Init(path.Replace('/', '\\'));   // 公式检查按 \配网\定额计价 等识别模板版本
            FeeTable table = new FeeTable { FilePath = path, Manager = manager, Checker = checker, Name = manager.FeeTableName };
            // Root is taken from the checker, not from the manager's loaded entity.
            table.Root = GetTemplateRoot(checker);
            // Key is the bare file name without directory.
            table.Key = Path.GetFileName(path);
            return table;
        }

        /// <summary>表格、公式检查器与表列表就绪后显示第一张表</summary>
        protected void ShowTables()
        {
            // Columns come from the subclass; every column with a formula member then gets a cell
            // button.
            List<DefineColumn> columns = InitColumns();
            // 公式列带“...”按钮（可录入的列仍可直接录入；总算表的金额列仍右对齐）
            foreach (DefineColumn column in columns.Where(c => GetFormulaMember(c.Name) != null))
            {
                // An editable formula column gets "|..." so the cell still accepts typing next to
                // the button; a read-only one gets only "...".
                column.ComboListValue = column.Editable ? "|..." : "...";
                if (column.DataType == typeof(decimal)) column.TextAlign = TextAlign.Right;
            }
            m_grid.ColumnList = columns;
            m_grid.InitialControl(false);
            m_listTables.Items.Clear();
            foreach (FeeTable table in m_tables)
            {
                // Template tables show their path relative to m_folder, e.g. folder T and file
                // T\sub\a.x give sub\a.x once the leading separator is trimmed; tables without a
                // path or folder show Name.
                m_listTables.Items.Add(table.FilePath != null && m_folder != null ? table.FilePath.Substring(m_folder.Length).TrimStart('\\', '/') : table.Name);
            }
            // Setting index 0 raises SelectedIndexChanged, which binds the first table to the
            // grid.
            if (m_tables.Count > 0) m_listTables.SelectedIndex = 0;
        }

        /// <summary>
        /// Returns null by default; OpenTemplate calls Init on the result, so subclasses that open
        /// templates must override it.
        /// </summary>
        protected virtual FormulaChecker CreateChecker() { return null; }

        /// <summary>
        /// Returns null by default; for templates the grid's tree comes from here.
        /// </summary>
        protected virtual T GetTemplateRoot(FormulaChecker checker) { return null; }

        protected virtual List<DefineColumn> InitColumns() { return new List<DefineColumn>(); }

        /// <summary>列对应的公式成员（非公式列返回 null）</summary>
        protected virtual string GetFormulaMember(string column) { return column == "Formula" ? "Formula" : null; }

        /// <summary>新增项的费率成员（取费表为费率公式），新增时为 100；null 为没有费率</summary>
        protected virtual string RateMember { get { return null; } }

        /// <summary>按树重排的序号成员（取费表的 OrderID）；null 为序号由用户填写</summary>
        protected virtual string OrderMember { get { return null; } }

        /// <summary>检查一条新公式</summary>
        protected virtual FormulaChecker.ErrorType CheckFormula(FeeTable table, T entity, string column, string formula) { return FormulaChecker.ErrorType.NoError; }

        /// <summary>代号的改名命令（Business.Command：改代号并改写本表引用它的公式）；null 为代号同其他列直接修改</summary>
        protected virtual IChangeValueOperation CodeOperation { get { return null; } }

        /// <summary>代号可为数字（其他费用表的代号即序号 1、1.1…，计算时先按代号取值）</summary>
        protected virtual bool NumericCode { get { return false; } }

        /// <summary>编辑计算式中列出的变量类型</summary>
        protected virtual FormEditFormula.FormulaType FormulaType { get { return FormEditFormula.FormulaType.OTHER_FEE; } }

        /// <summary>检查器中的公式名对应的代号与列名（总算表的公式名为“代号.费用项”）</summary>
        protected virtual string[] FormulaCell(string formulaName) { return new string[] { formulaName, "Formula" }; }

        /// <summary>单元格的公式在检查器中的公式名</summary>
        protected virtual string FormulaName(string code, string column) { return code; }

        /// <summary>
        /// Builds a visible column definition; ShowTables adds the formula buttons and alignment
        /// later.
        /// </summary>
        protected static DefineColumn Column(string caption, string name, Type type, bool editable, int width)
        {
            DefineColumn ct = new DefineColumn();
            ct.Caption = caption;
            ct.Name = name;
            ct.DataType = type;
            ct.Visable = true;
            ct.Editable = editable;
            ct.Width = width;
            return ct;
        }

        /// <summary>当前显示的表</summary>
        public string CurrentTableName
        {
            get { return m_current == null ? null : m_current.Name; }
        }

        private void m_listTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Deselection reports index -1 and is ignored.
            if (m_listTables.SelectedIndex < 0) return;
            m_current = m_tables[m_listTables.SelectedIndex];
            // 撤销记录只属于一张表，切换时清空
            m_commandManager.ClearCommand();
            // Runs before the grid is bound, so a subclass can prepare the table first.
            OnTableSelected(m_current);
            m_grid.CustomSource = m_current.Root;
            RefreshGrid();
        }

        protected virtual void OnTableSelected(FeeTable table) { }

        /// <summary>
        /// Repopulates the grid and then replays RowColChange, which refreshes the formula box and
        /// re-runs the checker and colouring.
        /// </summary>
        protected void RefreshGrid()
        {
            m_grid.Populate(false, false);
            m_grid_RowColChange(null, null);
        }

        /// <summary>
        /// 公式列的“...”按钮：打开编辑计算式，确定的公式同录入的公式一样检查后记入
        /// </summary>
        private void m_grid_CellButtonClick(object sender, RowColEventArgs e)
        {
            try
            {
                T entity = m_grid.Rows[e.Row].UserData as T;
                string column = m_grid.Cols[e.Col].Name;
                // Rows without an entity and columns without a formula member do nothing.
                string member = entity == null ? null : GetFormulaMember(column);
                if (member == null) return;
                object formula = GetMember(entity, member);
                // The dialog receives the checker's common variables, this control's formula type,
                // the current formula text and the table key.
                using (FormEditFormula dlg = new FormEditFormula(m_current.Checker.CommonVar, FormulaType, Convert.ToString(formula), m_current.Key ?? ""))
                {
                    dlg.ShowDialog();
                    // Only a confirmed formula that differs from the stored text is passed on;
                    // ChangeValue receives the stored value as the old value for undo.
                    if (dlg.IsSaved && dlg.Formula != Convert.ToString(formula)) ChangeValue(entity, column, member, formula, dlg.Formula);
                }
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
        }

        private void m_currentUICommand_OnActiveEvent()
        {
            Calculate();
            RefreshGrid();
        }

        private void m_grid_BeforeEdit(object sender, RowColEventArgs e)
        {
            m_oldValue = m_grid.GetData(e.Row, e.Col);
        }

        private void m_grid_AfterEdit(object sender, RowColEventArgs e)
        {
            T entity = m_grid.Rows[e.Row].UserData as T;
            object value = m_grid.GetData(e.Row, e.Col);
            // Rows without an entity and unchanged values record nothing.
            if (entity == null || Equals(value, m_oldValue)) return;
            string column = m_grid.Cols[e.Col].Name;
            // Only a column named exactly Formula is treated as a formula here; GetFormulaMember
            // is not consulted, and for other columns the column name becomes the member.
            ChangeValue(entity, column, column == "Formula" ? "Formula" : null, m_oldValue, value);
        }

        /// <summary>公式栏显示当前单元格的公式（没有公式的列不可编辑）</summary>
        private void m_grid_RowColChange(object sender, EventArgs e)
        {
            // Only a row after the first and inside the grid can yield an entity; otherwise the
            // formula box is cleared and disabled.
            T entity = m_grid.Row > 0 && m_grid.Row < m_grid.Rows.Count ? m_grid.Rows[m_grid.Row].UserData as T : null;
            string member = entity == null || m_grid.Col < 0 ? null : GetFormulaMember(m_grid.Cols[m_grid.Col].Name);
            m_textFormula.Enabled = member != null;
            m_textFormula.Text = member == null ? "" : Convert.ToString(GetMember(entity, member));
            // Every cell move re-runs the checker and recolours, so the selected-loop highlight
            // follows the cursor.
            ReSetTableStyle();
        }

        /// <summary>
        /// 重置表格样式：检查器重新检查后，给无效、含未知变量、循环引用的公式着色；
        /// 选中循环引用的公式时，循环中的其他公式另着色
        /// </summary>
        private void ReSetTableStyle()
        {
            if (m_current == null) return;
            try
            {
                // Checks the current tree, so the lists reflect every edit made since the last
                // refresh.
                m_current.Checker.Check();
                m_checkErrorStyle.InitStyle(m_grid);
                // Clears the style of every formula cell first, so formulas that are now correct
                // lose their colour.
                for (int row = m_grid.Rows.Fixed; row < m_grid.Rows.Count; row++)
                {
                    foreach (Column col in m_grid.Cols)
                    {
                        if (GetFormulaMember(col.Name) != null) m_grid.SetCellStyle(row, col.Index, null);
                    }
                }
                // Applied in the order invalid, unknown variable, loop; a later style overwrites
                // an earlier one on the same cell.
                foreach (string item in m_current.Checker.InvalidFormulaList) SetCellStyle(item, m_checkErrorStyle.InvalidFormulaColorStyle);
                foreach (string item in m_current.Checker.UnknowVariableList) SetCellStyle(item, m_checkErrorStyle.UnknownVarColorStyle);
                foreach (string item in m_current.Checker.LoopDictionary.Keys) SetCellStyle(item, m_checkErrorStyle.LoopColorStyle);
                T entity = m_grid.Row > 0 && m_grid.Row < m_grid.Rows.Count ? m_grid.Rows[m_grid.Row].UserData as T : null;
                string column = entity == null || m_grid.Col < 0 ? null : m_grid.Cols[m_grid.Col].Name;
                List<string> loop;
                // The selected cell's formula name, built from its Code and column, is looked up
                // as a loop key; its list names the formulas in that cycle.
                if (column != null && GetFormulaMember(column) != null
                    && m_current.Checker.LoopDictionary.TryGetValue(FormulaName(Convert.ToString(GetMember(entity, "Code")), column), out loop))
                {
                    foreach (string item in loop) SetCellStyle(item, m_checkErrorStyle.LoopSelectColorStyle);
                }
            }
            catch (Exception ex)
            {
                // Failures here are only logged, with no popup.
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>给检查器中该公式名的单元格设置格式</summary>
        private void SetCellStyle(string formulaName, CellStyle style)
        {
            // Maps a checker formula name to a code and a column; with the default mapping, name X
            // gives code X in column Formula.
            string[] cell = FormulaCell(formulaName);
            // Names whose column is missing from the grid are ignored.
            if (cell[1] == null || !m_grid.Cols.Contains(cell[1])) return;
            for (int row = m_grid.Rows.Fixed; row < m_grid.Rows.Count; row++)
            {
                T entity = m_grid.Rows[row].UserData as T;
                // Linear scan by Code; only the first row with that code is styled.
                if (entity != null && Convert.ToString(GetMember(entity, "Code")) == cell[0])
                {
                    m_grid.SetCellStyle(row, m_grid.Cols[cell[1]].Index, style);
                    return;
                }
            }
        }

        private void m_textFormula_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter commits the formula box the same way as leaving it.
            if (e.KeyCode == Keys.Enter) m_textFormula_Leave(sender, e);
        }

        private void m_textFormula_Leave(object sender, EventArgs e)
        {
            T entity = m_grid.Row > 0 && m_grid.Row < m_grid.Rows.Count ? m_grid.Rows[m_grid.Row].UserData as T : null;
            string column = entity == null ? null : m_grid.Cols[m_grid.Col].Name;
            string member = column == null ? null : GetFormulaMember(column);
            if (member == null) return;
            object old = GetMember(entity, member);
            // Compares the box text with the member's current text; equal text records nothing.
            if (Convert.ToString(old) != m_textFormula.Text) ChangeValue(entity, column, member, old, m_textFormula.Text);
        }

        /// <summary>
        /// 修改一项：公式先经检查器检查，不通过则提示并还原；通过后记入撤销命令，工程标记已修改并重算
        /// </summary>
        public bool ChangeValue(T entity, string column, string formulaMember, object oldValue, object newValue)
        {
            try
            {
                // Code rules apply only when the subclass supplies a rename command.
                if (column == "Code" && CodeOperation != null)
                {
                    string code = Convert.ToString(newValue);
                    // Checked in order: blank after trimming, numeric while NumericCode is false,
                    // equal to any code in the table, containing + - * / or parentheses; only the
                    // first failure is shown, e.g. "12" with NumericCode false is rejected as
                    // numeric before duplicates are looked at.
                    string error = code.Trim() == "" ? "代号不允许为空！"
                        : !NumericCode && code.IsNumeric() ? "代号不允许为数字！"
                        : m_current.Root.GetEnumerator().Any(p => Convert.ToString(GetMember(p, "Code")) == code) ? "代号不允许与现有代号重复！"
                        : code.IndexOfAny("+-*/()".ToCharArray()) >= 0 ? "代号不允许包含计算符号和括号！" : null;
                    if (error != null)
                    {
                        PopMessage.PopupMessage(error);
                        return false;
                    }
                }
                // Formula text goes to the subclass's CheckFormula; the base version accepts
                // everything.
                if (formulaMember != null)
                {
                    FormulaChecker.ErrorType error = CheckFormula(m_current, entity, column, Convert.ToString(newValue));
                    if (error != FormulaChecker.ErrorType.NoError)
                    {
                        // Every error type other than unknown variable and loop is reported as a
                        // format error.
                        PopMessage.PopupMessage(error == FormulaChecker.ErrorType.UnknownVar ? "公式中含有未知变量！"
                            : error == FormulaChecker.ErrorType.LoopFormula ? "公式存在循环引用！" : "公式格式错误！");
                        return false;
                    }
                }
                // Code edits use the rename command, which also rewrites formulas that reference
                // the code; everything else is a plain member set.
                IChangeValueOperation operation = column == "Code" && CodeOperation != null ? CodeOperation : m_changeValueOperation;
                // The member set is formulaMember when given, else the column name; a false result
                // from the command manager returns before anything is marked edited.
                if (!m_commandManager.AddCommand(new ChangeValueCommand(operation, entity, formulaMember ?? column, oldValue, newValue)))
                    return false;
                m_current.IsEdit = true;
                if (m_project != null) m_project.IsEdit = true;
                Calculate();
                return true;
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
                return false;
            }
            finally
            {
                // Runs on every exit, including rejection, so a rejected cell shows its stored
                // value again.
                RefreshGrid();
            }
        }

        /// <summary>当前行的费用项</summary>
        private T FocusedEntity
        {
            get { return m_grid.FocusedNode == null ? null : m_grid.FocusedNode.UserData as T; }
        }

        /// <summary>右键菜单打开：按当前行启用各项</summary>
        private void m_menuRows_Opening(object sender, CancelEventArgs e)
        {
            T focus = FocusedEntity;
            // New needs only a current table; New child and Delete need a focused item; Move up
            // and Move down ask the item; Undo and Redo follow the history counts.
            m_menuRows.Items[0].Enabled = m_current != null;
            m_menuRows.Items[1].Enabled = m_menuRows.Items[4].Enabled = focus != null;
            m_menuRows.Items[2].Enabled = focus != null && focus.MoveUpEnable();
            m_menuRows.Items[3].Enabled = focus != null && focus.MoveDownEnable();
            m_menuRows.Items[5].Enabled = m_commandManager.UndoCount > 0;
            m_menuRows.Items[6].Enabled = m_commandManager.RedoCount > 0;
        }

        /// <summary>新增：当前项之后加同级项；没有当前项时加在表末</summary>
        private void insertToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_current == null) return;
            T focus = FocusedEntity, entity = NewEntity();
            // The new entity is passed as focus, so the grid selects it after the refresh.
            AddRowCommand(focus == null ? (ICommand)new AddChildCommand<T>(m_treeOperation, m_current.Root, entity)
                : new AddCommand<T>(m_treeOperation, focus, entity), entity);
        }

        /// <summary>新增子级：加在当前项的子项之末</summary>
        private void insertSonToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no focused item nothing is created.
            T focus = FocusedEntity, entity = focus == null ? null : NewEntity();
            if (focus != null) AddRowCommand(new AddChildCommand<T>(m_treeOperation, focus, entity), entity);
        }

        private void moveUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            T focus = FocusedEntity;
            // Re-checks MoveUpEnable, since the menu state was computed when it opened.
            if (focus != null && focus.MoveUpEnable()) AddRowCommand(new MoveUpCommand<T>(m_treeOperation, focus), focus);
        }

        private void moveDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            T focus = FocusedEntity;
            if (focus != null && focus.MoveDownEnable()) AddRowCommand(new MoveDownCommand<T>(m_treeOperation, focus), focus);
        }

        /// <summary>删除当前项（连同子项）；撤销时插回原位置</summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            T focus = FocusedEntity;
            // The command keeps the parent and the item's index for undo; the parent becomes the
            // focus, so its row is selected after deletion.
            if (focus != null) AddRowCommand(new RemoveCommand<T>(m_treeOperation, focus.Parent, focus, focus.Parent.Children.IndexOf(focus)), focus.Parent);
        }

        private void undoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Undo always reports success, so order numbers, edit flags and recalculation follow
            // it.
            RowCommand(() => { m_commandManager.Undo(1); return true; }, FocusedEntity);
        }

        private void redoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RowCommand(() => { m_commandManager.Redo(1); return true; }, FocusedEntity);
        }

        /// <summary>
        /// 新增的费用项：代号取表中未用的最小“N”号，费率 100（同 UI.Resource.TypicalCostLib 取费标准的新增）
        /// </summary>
        private T NewEntity()
        {
            // Collects every code in the table and takes the smallest free N number, e.g. with N1
            // and N3 used the loop stops at N2.
            List<string> codes = m_current.Root.GetEnumerator().Select(p => Convert.ToString(GetMember(p, "Code"))).ToList();
            int index = 1;
            while (codes.Contains("N" + index)) index++;
            T entity = new T();
            // Defaults are set directly on the new entity before it joins the tree.
            m_changeValueOperation.ChangeValue(entity, "Code", "N" + index);
            if (RateMember != null) m_changeValueOperation.ChangeValue(entity, RateMember, "100");
            return entity;
        }

        private void AddRowCommand(ICommand command, T focus)
        {
            // Success depends on whether the command manager accepts the command.
            RowCommand(() => m_commandManager.AddCommand(command), focus);
        }

        /// <summary>
        /// 执行一条行命令（或撤销、重做），重排序号，表与工程标记已修改并重算，再选中 focus 所在行
        /// </summary>
        private void RowCommand(Func<bool> execute, T focus)
        {
            try
            {
                // A refused command changes no flags or numbering, but the grid is still
                // refreshed.
                if (!execute()) return;
                // Order numbers are rebuilt for the whole tree after every row change, not only
                // for the affected branch.
                if (OrderMember != null) BuildOrderID(m_current.Root, "");
                m_current.IsEdit = true;
                if (m_project != null) m_project.IsEdit = true;
                Calculate();
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
            finally
            {
                RefreshGrid();
                // Reselects the focus row after repopulating, since Populate rebuilds all rows.
                if (focus != null) m_grid.FindRowByUserData(focus);
            }
        }

        /// <summary>重排序号：根的子项为 1、2…，其下为 1.1、1.2…</summary>
        private void BuildOrderID(T entity, string prefix)
        {
            // Recursive numbering, e.g. the second child of the first top-level item gets prefix
            // "1." plus 2, giving 1.2.
            for (int i = 0; i < entity.Children.Count; i++)
            {
                m_changeValueOperation.ChangeValue(entity.Children[i], OrderMember, prefix + (i + 1));
                BuildOrderID(entity.Children[i], prefix + (i + 1) + ".");
            }
        }

        private static object GetMember(object entity, string member)
        {
            // Reads a field or property by name through reflection, so column and member names
            // must match members of the entity; a name that matches nothing throws.
            return entity.GetType().InvokeMember(member, System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.GetProperty, null, entity, null);
        }

        /// <summary>工程中的表：重算整个工程（费用表间互相引用）</summary>
        protected void Calculate()
        {
            // The template library has no project, so nothing is recalculated there.
            if (m_project == null) return;
            try
            {
                // Errors are shown and logged, not rethrown, so callers still go on to refresh.
                m_project.CalculateProject();
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
        }

        public bool IsModified()
        {
            // Only tables opened from a file count; tables without a path are never reported as
            // modified.
            return m_tables.Any(t => t.IsEdit && t.FilePath != null);
        }

        /// <summary>
        /// 主窗体保存通知：只有标题为该路径的窗体中的本控件保存其修改过的模板
        /// </summary>
        private void Save(string path)
        {
            // Every subscribed control receives the broadcast; only the one whose parent's caption
            // equals path saves.
            if (Parent == null || path != Parent.Text) return;
            foreach (FeeTable table in m_tables.Where(t => t.IsEdit && t.FilePath != null))
            {
                // A failed save leaves IsEdit set, so the table still counts as modified.
                if (SaveTable(table, table.FilePath)) table.IsEdit = false;
                else PopMessage.PopupMessage("保存模板" + table.FilePath + "失败！");
            }
        }

        protected bool SaveTable(FeeTable table, string path)
        {
            // Points the manager at the edited Root before writing, so the current tree is what
            // gets saved.
            table.Manager.FeeEntity = table.Root;
            return table.Manager.Save(path);
        }

        /// <summary>用另一模板文件的内容替换当前表（根节点不变，检查器仍引用它）</summary>
        public void ImportTemplateByPath(string path)
        {
            if (m_current == null) return;
            FeeEntityManager manager = new FeeEntityManager();
            T root = null;
            try
            {
                // A file that cannot be opened, or whose entity is not of type T, gives null and
                // is reported as a failed import.
                root = manager.Open(path) ? manager.FeeEntity as T : null;
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }
            if (root == null)
            {
                PopMessage.PopupMessage("导入模板失败！");
                return;
            }
            // Keeps the existing Root object and moves the imported top-level children under it.
            m_current.Root.Children.Clear();
            foreach (T child in root.Children.ToList()) m_current.Root.AddChild(child);
            // Only the table is flagged here; the project flag is not set, and the import is not
            // recorded in the undo history.
            m_current.IsEdit = true;
            Calculate();
            RefreshGrid();
        }

        public void btnImportTemplate_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "模板文件|*" + SystemPath.RESOURCE_FILE_TYPE;
                if (dialog.ShowDialog() == DialogResult.OK) ImportTemplateByPath(dialog.FileName);
            }
        }

        public void btnExportTemplate_Click(object sender, EventArgs e)
        {
            // Tables without a manager were not opened from a file and cannot be exported.
            if (m_current == null || m_current.Manager == null) return;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "模板文件|*" + SystemPath.RESOURCE_FILE_TYPE;
                // Suggests the table's own file name.
                dialog.FileName = Path.GetFileName(m_current.FilePath);
                // Exporting leaves FilePath and IsEdit unchanged.
                if (dialog.ShowDialog() == DialogResult.OK && !SaveTable(m_current, dialog.FileName))
                    PopMessage.PopupMessage("导出模板失败！");
            }
        }

        protected override void Dispose(bool disposing)
        {
            // TransferEntity.postSaveEvent is accessed through the type, so without this removal
            // it would keep referencing this control after disposal.
            if (disposing) TransferEntity.postSaveEvent -= new PostSaveDelegate(Save);
            base.Dispose(disposing);
        }
    }
}
