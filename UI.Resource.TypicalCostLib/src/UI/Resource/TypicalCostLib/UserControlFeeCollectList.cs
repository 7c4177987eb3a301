/*
 * Edits the tree of fee entries for each speciality held in m_libManager.CollectFeeEntityDic. The
 * left grid lists the speciality types. The right grid, built in code, shows the tree of the
 * selected type and is edited in place or through the toolbar and context menu. Each tree or value
 * change goes through m_commandManager so it can be undone. After a change, BuildOrderID renumbers
 * the entries, m_formulaChecker re-validates the formulas and the grid is repopulated and
 * recoloured. Accepted edits set m_haveEdit and the library's IsEdit flag, and Save writes the
 * current tree when the global save event carries the collect-fee template path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using C1.Win.C1FlexGrid;

using Model.ResourceModel;
using Business.Command;
using Base.CustomControls;
using Base.BaseSetting;
using Base.BaseInterface;
using Base.BaseData;

using UI.Resource.TypicalCostLib.FormulaCheck;

using SpecialityType = Base.BaseData.DefineEnum.SpecialityType;
using SoftType = Base.BaseData.DefineEnum.SoftType;
using ProjectMode = Base.BaseData.DefineEnum.ProjectMode;
using DogType = Base.BaseData.DefineEnum.DogType;


namespace UI.Resource.TypicalCostLib
{
    /// <summary>
    /// 资源-取费定义-集团取费
    /// </summary>
    public partial class UserControlFeeCollectList : BaseUserControl, INotify
    {
        /// <summary>
        /// Created in the constructor and placed in the right pane of sptFundCollect. CustomSource
        /// is the root entity of the tree shown, and FocusedNode.UserData is the entity of the
        /// focused row; the edit handlers rely on both.
        /// </summary>
        private C1FlexGridExtend<LibCollectFeeEntity> m_c1FlexGridExtendFeeList;//费用管理table

        /// <summary>
        /// Created in Load and recreated whenever another type is shown or a template is imported,
        /// so undo history never spans two trees. The edit handlers change the tree only through
        /// commands passed to AddCommand, and SetControlEnable reads UndoCount and RedoCount from
        /// it.
        /// </summary>
        private CommandManager m_commandManager;
        /// <summary>
        /// Passed to ChangeValueCommand for every edited column except Code, which uses
        /// m_changeCollectFeeCodeCommand instead.
        /// </summary>
        private CommonChangeValueOperation m_changeValueOperation;//改变值操作方法
        /// <summary>
        /// Shared by the add, add-child, move and remove commands, all of which act on
        /// LibCollectFeeEntity nodes.
        /// </summary>
        private CommonTreeOperation<LibCollectFeeEntity> m_treeOperation;//无树渗透操作方法
       
        //撤销/重做用到的操作方法
        private ChangeLibCollectFeeCommand m_changeCollectFeeCodeCommand;
        
        /// <summary>
        /// Cell value captured in BeforeEdit. AfterEdit compares the new value against it to ignore
        /// unchanged edits, writes it back when a number is too large, and records it as the value
        /// to restore on undo.
        /// </summary>
        private object m_oldValue;
        /// <summary>
        /// Supplies the per-speciality trees, the ReadOnly flag that gates editing, and the IsEdit
        /// flag that every accepted change sets.
        /// </summary>
        private StandardDesignLibManager m_libManager;
        /// <summary>
        /// Row of the type grid just before the latest mouse-down. The type-grid click compares it
        /// with the current Row to skip reloading when the selection did not move. It starts at 0,
        /// so the call from Load reloads unless Row is already 0.
        /// </summary>
        private int m_index;


        /// <summary>
        /// Exposed through CurrentUICommand. Its activation event repopulates the grid and
        /// re-applies the read-only state.
        /// </summary>
        private UIEventCommand m_currentUICommand;



        /// <summary>
        /// 获取当前界面的UIEventCommand
        /// </summary>
        public UIEventCommand CurrentUICommand
        {
            get { return m_currentUICommand; }
        }

        /// <summary>
        /// Initialised with the library manager in the constructor and pointed at one speciality by
        /// ChangeTable(key). Check() fills InvalidFormulaList, UnknowVariableList and
        /// LoopDictionary, which SetTableStyle uses to colour cells.
        /// </summary>
        private CollectFeeFormulaChecker m_formulaChecker = new CollectFeeFormulaChecker();
        /// <summary>
        /// Cell styles used to colour formula cells by error kind; InitStyle resets them before
        /// each recolouring.
        /// </summary>
        private FormulaCheckStyle CheckErrorStyle = new FormulaCheckStyle();

        /// <summary>
        /// 是否编辑过
        /// </summary>
        private bool m_haveEdit=false;
        /// <summary>
        /// 取费标准界面
        /// </summary>
        /// <param name="libManager"></param>
        public UserControlFeeCollectList(StandardDesignLibManager libManager)
        {
            // The designer controls must exist before the fee grid can be parented into
            // sptFundCollect.Panel2.
            InitializeComponent();
            this.SetDoubleBuffered();

            C0FlexGridExtend.SetStyle(this.c1FlexGridExtendFeeType);

            m_libManager = libManager;           

            // Unlike the type grid, this grid is built in code, so its event handlers are attached
            // in Load and removed in OnHandleDestroyed.
            m_c1FlexGridExtendFeeList = new C1FlexGridExtend<LibCollectFeeEntity>(true,false,1);//费用管理table
            m_c1FlexGridExtendFeeList.Parent = this.sptFundCollect.Panel2;
            // Starts on the BUILD tree; the first type-grid click replaces this source with the
            // tree of the selected type.
            m_c1FlexGridExtendFeeList.CustomSource = m_libManager.CollectFeeEntityDic[SpecialityType.BUILD];//管理集根
            // The order of this column list fixes the grid's column order. SetCellStyle and
            // SetSelectLoopStyle address the formula cell by the fixed index 4, while the rest of
            // the code looks columns up by name.
            m_c1FlexGridExtendFeeList.ColumnList = InitCollectFeeTableColumn();
            

            //撤销/重做用到的操作类的定义
            
            m_currentUICommand = new UIEventCommand();
            // Activation re-enables the menu and editing unless the library is read-only.
            m_currentUICommand.OnActiveEvent+=new UIEventCommand.OnActivateEventHandler(m_currentUICommand_OnActiveEvent);

            //设置计算框
            m_formulaChecker.Init(libManager);

            //是否只读
            if (m_libManager.ReadOnly)
            {
                //如果只读
                this.flowLayoutPanelMenu.Enabled = false;
                // Only the toolbar and grid editing are switched off here. The context menu's
                // Enabled state is set from the same flag when the activation event fires.
                m_c1FlexGridExtendFeeList.AllowEditing = false;
            }
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        private void UserControlFeeCollectList_Load(object sender, EventArgs e)
        {
            //按钮图片
            c1ButtonUndo.Image = SystemPath.ImageList1616.Images["16-16-撤销.png"];
            c1ButtonRedo.Image = SystemPath.ImageList1616.Images["16-16-重做.png"];

            //文件菜单
            this.c1ButtonRename.Image = SystemPath.ImageList1616.Images["16-16-重命名.png"];
            // Chained assignment gives the toolbar button and its matching context-menu item the
            // same image.
            this.c1ButtonDeleteTemplate.Image = this.deleteFundCollectToolStripMenuItem.Image = this.c1ButtonDelete.Image = SystemPath.ImageList1616.Images["16-16-删除.png"];
            this.c1ButtonAddTemplate.Image = this.c1ButtonAddSibling.Image = this.insertFundCollectToolStripMenuItem.Image = SystemPath.ImageList1616.Images["16-16-新增.png"];
 
            this.c1ButtonAddChild.Image = this.insertSonFundCollectToolStripMenuItem.Image = SystemPath.ImageList1616.Images["16-16-新增子级.png"];
            this.c1ButtonMoveUp.Image = this.moveUpFundCollectToolStripMenuItem.Image = SystemPath.ImageList1616.Images["16-16-上移.png"];
            this.c1ButtonMoveDown.Image = this.moveDownFundCollectToolStripMenuItem.Image = SystemPath.ImageList1616.Images["16-16-下移.png"];
            
            this.c1ButtonImport.Image = SystemPath.ImageList1616.Images["16-16-导入.png"];
            this.c1ButtonExport.Image = SystemPath.ImageList1616.Images["16-16-导出.png"];


            // The command objects are created here rather than in the constructor, so
            // SetControlEnable, which reads m_commandManager, must not run before Load.
            m_commandManager = new CommandManager(null);
            m_changeValueOperation = new CommonChangeValueOperation();            
            m_treeOperation = new CommonTreeOperation<LibCollectFeeEntity>();
            m_changeCollectFeeCodeCommand = new ChangeLibCollectFeeCommand();

            // Handlers for the code-built grid; each is detached again in OnHandleDestroyed.
            m_c1FlexGridExtendFeeList.Click += new EventHandler(c1FlexGridExtendFeeList_Click);
            m_c1FlexGridExtendFeeList.CellButtonClick += new RowColEventHandler(c1FlexGridExtendFeeList_CellButtonClick);
            m_c1FlexGridExtendFeeList.AfterEdit += new RowColEventHandler(c1FlexGridExtendFeeList_AfterEdit);
            m_c1FlexGridExtendFeeList.BeforeEdit += new RowColEventHandler(c1FlexGridExtendFeeList_BeforeEdit);
            // The menu belongs to the fee grid only, and its Opening handler refreshes the item
            // states for the focused row before it is shown.
            m_c1FlexGridExtendFeeList.ContextMenuStrip = menuFundCollect;
            menuFundCollect.Opening += new CancelEventHandler(menuFundCollect_Opening);

            // Fills the type grid with one row per speciality; the rows' UserData is parsed into
            // SpecialityType when a row is clicked.
            LoadCollectTypeData();

            m_c1FlexGridExtendFeeList.InitialControl(false);

            m_c1FlexGridExtendFeeList.Cols[0].Visible = false;//隐藏根节点
            
            // Sets undo, redo and row-action states before any tree has been loaded into the grid.
            SetControlEnable();

            string key = c1FlexGridExtendFeeType.GetSelectedItem<string>();
           
            // Runs the type-grid click by hand so the selected type's tree is loaded and the
            // type-level button set is shown at start-up.
            c1FlexGridExtendFeeType_Click(null, null);
        }
        /// <summary>
        /// 右键菜单打开
        /// </summary>
        private void menuFundCollect_Opening(object sender, CancelEventArgs e)
        {
            // Reuses the grid click handler so the enabled state of each menu item matches the
            // focused row at the moment the menu opens.
            c1FlexGridExtendFeeList_Click(null, null); 
        }


        /// <summary>
        /// 注册保存事件
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            // Subscribes to the static save event for as long as the window handle exists; it is
            // tied to the handle so every subscription made here is matched by the unsubscribe in
            // OnHandleDestroyed.
            base.OnHandleCreated(e);
            TransferEntity.postSaveEvent += Save;
        }

        /// <summary>
        /// 撤销保存事件
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Base handling runs first, then all subscriptions are removed.
            base.OnHandleDestroyed(e);
            TransferEntity.postSaveEvent -= Save;
            // Removing a delegate created with new works because delegates compare equal by target
            // and method, and removing one that is not subscribed does nothing. Any exception here
            // is swallowed so teardown never fails.
            try
            {               
                m_currentUICommand.OnActiveEvent-=new UIEventCommand.OnActivateEventHandler(m_currentUICommand_OnActiveEvent);

                m_c1FlexGridExtendFeeList.Click -= new EventHandler(c1FlexGridExtendFeeList_Click);
                m_c1FlexGridExtendFeeList.CellButtonClick -= new RowColEventHandler(c1FlexGridExtendFeeList_CellButtonClick);
                m_c1FlexGridExtendFeeList.AfterEdit -= new RowColEventHandler(c1FlexGridExtendFeeList_AfterEdit);
                m_c1FlexGridExtendFeeList.BeforeEdit -= new RowColEventHandler(c1FlexGridExtendFeeList_BeforeEdit);
                menuFundCollect.Opening -= new CancelEventHandler(menuFundCollect_Opening);

                TransferEntity.postSaveEvent -= Save;
 
                c1ButtonUndo.Click -= new EventHandler(c1ButtonUndo_Click);
                c1ButtonRedo.Click -= new EventHandler(c1ButtonRedo_Click);

                c1ButtonAddTemplate.Click -= new EventHandler(c1ButtonAddTemplate_Click);
                c1ButtonRename.Click -= new EventHandler(c1ButtonRename_Click);
                c1ButtonDeleteTemplate.Click -= new EventHandler(c1ButtonDeleteTemplate_Click);

                c1ButtonAddSibling.Click -= new EventHandler(Button_Click);
                c1ButtonAddChild.Click -= new EventHandler(Button_Click);
                c1ButtonMoveUp.Click -= new EventHandler(Button_Click);
                c1ButtonMoveDown.Click -= new EventHandler(Button_Click);
                c1ButtonDelete.Click -= new EventHandler(Button_Click);

                c1ButtonExport.Click -= new EventHandler(buttonExportTemplate_Click);
                c1ButtonImport.Click -= new EventHandler(buttonImportTemplate_Click);


                c1FlexGridExtendFeeType.BeforeMouseDown -= new BeforeMouseDownEventHandler(c1FlexGridExtendFeeType_BeforeMouseDown);
                c1FlexGridExtendFeeType.AfterCollapse -= new RowColEventHandler(c1FlexGridExtendFeeType_AfterCollapse);
                c1FlexGridExtendFeeType.Click -= new EventHandler(c1FlexGridExtendFeeType_Click);
                insertFundCollectToolStripMenuItem.Click -= new EventHandler(insertFundCollectToolStripMenuItem_Click);
                insertSonFundCollectToolStripMenuItem.Click -= new EventHandler(insertSonFundCollectToolStripMenuItem_Click);
                moveUpFundCollectToolStripMenuItem.Click -= new EventHandler(moveUpFundCollectToolStripMenuItem_Click);
                moveDownFundCollectToolStripMenuItem.Click -= new EventHandler(moveDownFundCollectToolStripMenuItem_Click);
                deleteFundCollectToolStripMenuItem.Click -= new EventHandler(deleteFundCollectToolStripMenuItem_Click);

                this.Load -= new System.EventHandler(this.UserControlFeeCollectList_Load);


              
            }
            catch (Exception)
            {
                //不让窗体报错，直接吞异常
            }
        }

        /// <summary>
        /// 界面激活事件
        /// </summary>
        void m_currentUICommand_OnActiveEvent()
        {
            // Rebuilds the grid from its current source and re-runs the formula check and
            // colouring before the controls are re-enabled.
            m_c1FlexGridExtendFeeList.Populate(false, false);
            ReSetTableStyle();

            // Toolbar, grid editing and context menu all follow the ReadOnly flag, while the type
            // grid is always set editable.
            this.flowLayoutPanelMenu.Enabled = !m_libManager.ReadOnly;
            m_c1FlexGridExtendFeeList.AllowEditing = !m_libManager.ReadOnly;
            this.c1FlexGridExtendFeeType.AllowEditing = true;
            menuFundCollect.Enabled = !m_libManager.ReadOnly;
        }

        /// <summary>
        /// 保存事件
        /// </summary>
        /// <param name="filePath"></param>
        private void Save(string filePath)
        {
            // Other paths raised by the save event are ignored, and nothing is written when this
            // control has no unsaved edits.
            if (filePath.Equals(SystemPath.CollectFeeTableTemplatePath) && m_haveEdit)
            {
                // The target name is taken from column 1 of the selected type row, which
                // LoadCollectTypeData fills with the entity's Name.
                string fileName = c1FlexGridExtendFeeType.GetDataDisplay(c1FlexGridExtendFeeType.Row, 1);
                // Writes the whole tree currently shown, whichever speciality it belongs to.
                LibCollectFeeEntity collectFeeEntity = m_c1FlexGridExtendFeeList.CustomSource;
                LibFeeEntityManager feeManager = new LibFeeEntityManager();
                feeManager.FeeEntity = collectFeeEntity;
                feeManager.FeeTableName = collectFeeEntity.Name;
                // FileName gets only the last component of the name, while Save receives the full
                // value.
                feeManager.FileName = Path.GetFileName(fileName);
                feeManager.Save(fileName);
                PopMessage.PopupMessage("保存成功！");
                // Cleared only after a successful write; if Save throws, the flag stays set and
                // the exception leaves this handler.
                m_haveEdit = false;
            }         
        }

        /// <summary>
        /// 鼠标按下之前，记录下index
        /// </summary>
        private void c1FlexGridExtendFeeType_BeforeMouseDown(object sender, BeforeMouseDownEventArgs e)
        {
            // Runs before the grid changes its selection, so m_index holds the row being left and
            // the Click handler can tell whether the row changed.
            m_index = (sender as C0FlexGridExtend).Row;
        }

        /// <summary>
        /// 保存询问
        /// </summary>
        private void SaveAsk()
        {
            // No prompt when nothing was edited.
            if (!m_haveEdit)
            {
                return;
            }

            
            // Uses m_index, the row before the latest mouse-down, so the prompt names the type
            // being left rather than the one just clicked.
            string path = c1FlexGridExtendFeeType.Rows[m_index][1].ToString();
            DialogResult dr = MessageBoxExtend.Show(Path.GetFileName(path) + "已经被编辑，是否保存？", "提示");
            if (dr == DialogResult.Yes)
            {
                string fileName = c1FlexGridExtendFeeType.GetDataDisplay(m_index, 1);
                LibCollectFeeEntity collectFeeEntity = m_c1FlexGridExtendFeeList.CustomSource;
                LibFeeEntityManager feeManager = new LibFeeEntityManager();
                feeManager.FeeEntity = collectFeeEntity;
                feeManager.FeeTableName = collectFeeEntity.Name;
                feeManager.Save(fileName);
                PopMessage.PopupMessage("模板“"+path+"”保存成功！");
            }
            // Cleared whether or not the user chose to save, so answering No drops the pending
            // edits from further prompts.
            m_haveEdit = false;            
        }

        /// <summary>
        /// 切换模板类型
        /// </summary>
        private void c1FlexGridExtendFeeType_Click(object sender, EventArgs e)
        {
            try
            {
                // Any click on the type grid switches the toolbar to the type-level set (export
                // and import), even when the same row is clicked again.
                SetButtonVisiable(true);

                // The selection did not move, so the same tree is still shown and its undo history
                // is kept.
                if (m_index == c1FlexGridExtendFeeType.Row)
                {
                    return;
                }

                // A negative Row means nothing is selected.
                if (c1FlexGridExtendFeeType.Row < 0) return;
                // UserData is "INSTALL" or "BUILD", the enum member name that Enum.Parse turns
                // into the dictionary key. A row without UserData gives null and Parse throws,
                // which the catch below reports.
                string key = c1FlexGridExtendFeeType.Rows[c1FlexGridExtendFeeType.Row].UserData as string;
                // The checker is switched before the grid so that later Check calls validate
                // against the newly selected type.
                m_formulaChecker.ChangeTable(key); 

                m_c1FlexGridExtendFeeList.CustomSource = m_libManager.CollectFeeEntityDic[(SpecialityType)Enum.Parse(typeof(SpecialityType), key)];//管理集根

                m_c1FlexGridExtendFeeList.Populate(false, false);
                // Undo history from the previous tree is discarded, and both undo and redo buttons
                // are disabled to match the empty manager.
                m_commandManager = new CommandManager(null);
                c1ButtonUndo.Enabled = false;
                c1ButtonRedo.Enabled = false;
                ReSetTableStyle();

            }
            catch (Exception emx)
            {
                PopMessage.PopupMessage("数据加载失败");
                PopMessage.WriteLog(emx);
            }
        }


       

        /// <summary>
        /// 点击单元表格
        /// </summary>
        private void c1FlexGridExtendFeeList_Click(object sender, EventArgs e)
        {
            // The common refresh after any change: button and menu enablement, the row-level
            // toolbar set, validation colouring, then a repopulate from the source tree.
            SetControlEnable();
            SetButtonVisiable(false);
            ReSetTableStyle();
            m_c1FlexGridExtendFeeList.Populate(false, false);
        }


        /// <summary>
        /// 编辑之前
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1FlexGridExtendFeeList_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Captured before the editor opens so AfterEdit can tell whether the value really
            // changed.
            m_oldValue = m_c1FlexGridExtendFeeList.GetData(e.Row, e.Col);
 
        }
        /// <summary>
        /// 单元表格的行被修改触发指令
        /// </summary>
        private void c1FlexGridExtendFeeList_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                // Holds the new cell value despite its name.
                object entity = m_c1FlexGridExtendFeeList.GetData(e.Row, e.Col);
                // Even on this early return the finally block still repopulates the grid and
                // recolours it.
                if (object.Equals(entity, m_oldValue))
                    return;

                // Checks only columns whose DataType is decimal.
                if (m_c1FlexGridExtendFeeList.Cols[e.Col].DataType == typeof(decimal))
                {
                    // Values strictly above 10^15 are refused: 2000000000000000 is rejected and
                    // the old value written back, while exactly 1000000000000000 passes.
                    if (CommonFunctions.ToDecimal(entity) > 1000000000000000)
                    {
                        PopMessage.PopupMessage("输入数字过大！");
                        m_c1FlexGridExtendFeeList.Rows[e.Row][e.Col] = m_oldValue;
                        return; 
                    }
                }

                // Assumes the edited row is the focused node, whose entity receives the change.
                LibCollectFeeEntity libCollectFeeEntity = m_c1FlexGridExtendFeeList.FocusedNode.UserData as LibCollectFeeEntity;
                // Code edits use their own command type; every other column goes through the
                // generic value operation below.
                if (e.Col == m_c1FlexGridExtendFeeList.Cols["Code"].Index)
                {
                    //费用代号
                    string key = c1FlexGridExtendFeeType.GetSelectedItem<string>();
                    // Checks run in this order: empty, numeric, already used in the selected
                    // type's code list, then operator or bracket characters. For example "12"
                    // fails the numeric check and "A+1" fails the character check. A rejected code
                    // adds no command, and the finally block repopulates the grid from the tree.
                    if (Convert.ToString(entity).Trim() == "")
                    {
                        PopMessage.PopupMessage("代号不允许为空！");
                        return;
                    }
                    else if (entity.ToString().IsNumeric())
                    {
                        PopMessage.PopupMessage("代号不允许为数字！");
                        return;
                    }
                    else if (m_formulaChecker.CommonVar.GetCollectFeeAllCodeList(key).Contains(entity.ToString()))
                    {
                        PopMessage.PopupMessage("代号不允许与现有代号重复！");
                        return;
                    }
                    else if (entity.ToString().Contains("+") || entity.ToString().Contains("-") || entity.ToString().Contains("*") ||
                        entity.ToString().Contains("/") || entity.ToString().Contains("(") || entity.ToString().Contains(")"))
                    {
                        PopMessage.PopupMessage("代号不允许包含计算符号和括号！");
                        return;
                    }
                    // Stores the old and new code so undo can restore the previous code.
                    m_commandManager.AddCommand(new ChangeValueCommand(m_changeCollectFeeCodeCommand, libCollectFeeEntity, "Code", m_oldValue, entity));
                }
                else
                {
                    if (e.Col == m_c1FlexGridExtendFeeList.Cols["Formula"].Index)
                    {
                        // A blank formula skips validation and is accepted as is.
                        if (Convert.ToString(entity).Trim() != "")
                        {
                            // Validates the candidate text for this entity before it is stored.
                            // Each error kind gets its own message, and any result other than
                            // NoError rejects the edit.
                            FormulaChecker.ErrorType errorType = m_formulaChecker.Check(libCollectFeeEntity, entity.ToString());
                            if (FormulaChecker.ErrorType.LoopFormula == errorType)
                            {
                                PopMessage.PopupMessage("录入公式引起循环引用");
                            }
                            else if (FormulaChecker.ErrorType.UnknownVar == errorType)
                            {
                                PopMessage.PopupMessage("录入公式中存在有未知变量");
                            }
                            else if (FormulaChecker.ErrorType.InvalidFormula == errorType)
                            {
                                PopMessage.PopupMessage("录入公式为无效公式");
                            }
                            if (FormulaChecker.ErrorType.NoError != errorType)
                            {
                                return;
                            }
                        }
                    }

                    // The column Name doubles as the entity property name, for example "Rate", so
                    // column names must match LibCollectFeeEntity properties.
                    m_commandManager.AddCommand(new ChangeValueCommand(m_changeValueOperation, m_c1FlexGridExtendFeeList.FocusedNode.UserData, m_c1FlexGridExtendFeeList.Cols[e.Col].Name, m_oldValue, entity));                    
                    // Totals are recalculated only when a formula or rate changed.
                    if (e.Col == m_c1FlexGridExtendFeeList.Cols["Formula"].Index || e.Col == m_c1FlexGridExtendFeeList.Cols["Rate"].Index)
                    {
                        ColcAllCollectFee();
                    }
                }
                
                // Set only after a change was accepted; this control's flag drives Save and
                // SaveAsk, and the library flag records the change for the library as a whole.
                m_haveEdit = true;
                m_libManager.IsEdit = true;
            }
            catch (Exception ex)
            {
                // Any exception is reported and logged; the finally block still refreshes the
                // grid.
                PopMessage.PopupMessage("修改失败！");
                PopMessage.WriteLog(ex);
            }
            finally
            {
                m_c1FlexGridExtendFeeList.Populate(false, false);
                ReSetTableStyle();
            }
        }

        /// <summary>
        /// 计算公式列点击事件
        /// </summary>
        private void c1FlexGridExtendFeeList_CellButtonClick(object sender, RowColEventArgs e)
        {
            try
            {
                // The formula text of the focused node at the current column; it is also the undo
                // value passed to the command below.
                object formula = m_c1FlexGridExtendFeeList.FocusedNode[m_c1FlexGridExtendFeeList.Col];

                List<string> ignoreList = new List<string>();

                string key = c1FlexGridExtendFeeType.GetSelectedItem<string>();
                // The dialog receives the checker's variable set, the collect-fee formula type,
                // the current text and the selected type's key.
                FormEditFormula dlg = new FormEditFormula(m_formulaChecker.CommonVar,
                    FormEditFormula.FormulaType.COLLECT_FEE, formula.ToString(), key);//更换成匹配集团取费的入口
                dlg.ShowDialog();
                // A cancelled dialog changes nothing.
                if (dlg.IsSaved == false)
                {
                    return;
                }
                if (dlg.IsSaved)
                {
                    object newFormula = dlg.Formula;
                    // Leaves without a command when the dialog returns the same formula.
                    if (newFormula.Equals(formula)) return;

                    if (newFormula.ToString().Trim() != "")
                    {
                        //检查录入公式是否引起循环引用、是否有未知变量、是否为无效公式，若不是，录入数据
                        LibCollectFeeEntity libCollectFeeEntity = m_c1FlexGridExtendFeeList.FocusedNode.UserData as LibCollectFeeEntity;
                        // The same validation as typed edits; a non-blank formula with any error
                        // is rejected with a message.
                        FormulaChecker.ErrorType errorType = m_formulaChecker.Check(libCollectFeeEntity, newFormula.ToString());
                        if (FormulaChecker.ErrorType.LoopFormula == errorType)
                        {
                            PopMessage.PopupMessage("录入公式引起循环引用");
                        }
                        else if (FormulaChecker.ErrorType.UnknownVar == errorType)
                        {
                            PopMessage.PopupMessage("录入公式中存在有未知变量");
                        }
                        else if (FormulaChecker.ErrorType.InvalidFormula == errorType)
                        {
                            PopMessage.PopupMessage("录入公式为无效公式");
                        }
                        if (FormulaChecker.ErrorType.NoError != errorType)
                        {
                            return;
                        }
                    }
                    // The old value here is the formula read before the dialog opened, not
                    // m_oldValue.
                    m_commandManager.AddCommand(new ChangeValueCommand(m_changeValueOperation, m_c1FlexGridExtendFeeList.FocusedNode.UserData, m_c1FlexGridExtendFeeList.Cols[e.Col].Name, formula, newFormula));
                    
                    m_haveEdit = true;
                    m_libManager.IsEdit = true;
                    // The whole-table check decides whether totals are recalculated.
                    if (m_formulaChecker.Check())
                    {
                        ColcAllCollectFee();
                    }
                    // Refreshes, then restores the row the button was clicked in.
                    m_c1FlexGridExtendFeeList.Populate(false, false);
                    c1FlexGridExtendFeeList_Click(null, null);

                    m_c1FlexGridExtendFeeList.Row = e.Row;
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, with no message, and the grid is refreshed.
                PopMessage.WriteLog(ex);
                m_c1FlexGridExtendFeeList.Populate(false, false);
                c1FlexGridExtendFeeList_Click(null, null);
            }
        }
        /// <summary>
        /// 新增
        /// </summary>
        private void insertFundCollectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int newRow;

            // The new entry gets the first free "N<k>" code and a rate of 100.
            LibCollectFeeEntity newEntity = new LibCollectFeeEntity();
            newEntity.Code = GetNewCode();
            newEntity.Rate = 100;

            // With an empty tree the entry becomes the root's first child and lands in row 1.
            if (m_c1FlexGridExtendFeeList.CustomSource.Children.Count == 0)
            {
                m_commandManager.AddCommand(new AddChildCommand<LibCollectFeeEntity>(m_treeOperation, m_c1FlexGridExtendFeeList.CustomSource, newEntity));
                m_haveEdit = true;
                m_libManager.IsEdit = true;

                BuildOrderID(m_c1FlexGridExtendFeeList.CustomSource);
                newRow = 1;
            }
            else
            {
                // Otherwise the entry is added as a sibling of the focused entity; a null entity
                // leaves nothing to anchor to.
                LibCollectFeeEntity focusEntity = m_c1FlexGridExtendFeeList.FocusedNode.UserData as LibCollectFeeEntity;
                if (focusEntity == null) return;

                int childCount = 0;
                // Counts every descendant of the focused entity so the new sibling's row can be
                // found below its whole subtree.
                GetChildCount(focusEntity, ref childCount);
                int currentRow = m_c1FlexGridExtendFeeList.Row;

                m_commandManager.AddCommand(new AddCommand<LibCollectFeeEntity>(m_treeOperation, focusEntity, newEntity));
                m_haveEdit = true;
                m_libManager.IsEdit = true;
                BuildOrderID(focusEntity.Parent);
                // Assumes the new sibling follows the focused entry and all its descendants:
                // focused at row 3 with 2 descendants gives row 6.
                newRow = currentRow + childCount + 1;
            }

            m_c1FlexGridExtendFeeList.Populate(false, false);
            m_c1FlexGridExtendFeeList.Row = newRow;
            c1FlexGridExtendFeeList_Click(null, null);
        }
        /// <summary>
        /// 新增子级
        /// </summary>
        private void insertSonFundCollectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Nothing to add under when no entity is focused.
            LibCollectFeeEntity focusEntity = m_c1FlexGridExtendFeeList.FocusedNode.UserData as LibCollectFeeEntity;
            if (focusEntity == null) return;

            int childCount = 0;
            GetChildCount(focusEntity, ref childCount);
            int currentRow = m_c1FlexGridExtendFeeList.Row;

            LibCollectFeeEntity newEntity = new LibCollectFeeEntity();
            newEntity.Code = GetNewCode();
            newEntity.Rate = 100;
            m_haveEdit = true;
            m_libManager.IsEdit = true;
            m_commandManager.AddCommand(new AddChildCommand<LibCollectFeeEntity>(m_treeOperation, focusEntity, newEntity));
            BuildOrderID(focusEntity);
            m_c1FlexGridExtendFeeList.Populate(false, false);
            // The new child follows all existing descendants: a focused row 2 with 3 descendants
            // puts the new child in row 6.
            m_c1FlexGridExtendFeeList.Row = currentRow + childCount + 1;
            c1FlexGridExtendFeeList_Click(null, null);

        }
        /// <summary>
        /// 上移
        /// </summary>
        private void moveUpFundCollectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LibCollectFeeEntity focusEntity = m_c1FlexGridExtendFeeList.FocusedNode.UserData as LibCollectFeeEntity;
            if (focusEntity == null) return;
            // Takes the previous sibling. This needs a focused entry that is not the first child;
            // SetControlEnable enables this action only when MoveUpEnable holds.
            LibCollectFeeEntity beforeEntity = focusEntity.Parent.Children[focusEntity.Parent.Children.IndexOf(focusEntity) - 1];
            int beforeChildCount = 0;
            GetChildCount(beforeEntity, ref beforeChildCount);
            int currentRow = m_c1FlexGridExtendFeeList.Row;

            m_commandManager.AddCommand(new MoveUpCommand<LibCollectFeeEntity>(m_treeOperation, focusEntity));
            m_haveEdit = true;
            m_libManager.IsEdit = true;
            BuildOrderID(focusEntity.Parent);
            m_c1FlexGridExtendFeeList.Populate(false, false);
            // The entry moves above the previous sibling's whole block, so the row drops by that
            // block's size: row 7 with a previous sibling holding 2 descendants goes to row 4.
            m_c1FlexGridExtendFeeList.Row = currentRow - (beforeChildCount + 1);
            c1FlexGridExtendFeeList_Click(null, null);
        }
        /// <summary>
        /// 下移
        /// </summary>
        private void moveDownFundCollectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LibCollectFeeEntity focusEntity = m_c1FlexGridExtendFeeList.FocusedNode.UserData as LibCollectFeeEntity;
            if (focusEntity == null) return;
            // Takes the next sibling; like move-up, this needs MoveDownEnable, which
            // SetControlEnable checks.
            LibCollectFeeEntity afterEntity = focusEntity.Parent.Children[focusEntity.Parent.Children.IndexOf(focusEntity) + 1];
            int afterChildCount = 0;
            GetChildCount(afterEntity, ref afterChildCount);
            int currentRow = m_c1FlexGridExtendFeeList.Row;

            m_commandManager.AddCommand(new MoveDownCommand<LibCollectFeeEntity>(m_treeOperation, focusEntity));
            m_haveEdit = true;
            m_libManager.IsEdit = true;
            BuildOrderID(focusEntity.Parent);
            m_c1FlexGridExtendFeeList.Populate(false, false);
            // Row 3 moving below a sibling with 1 descendant goes to row 5.
            m_c1FlexGridExtendFeeList.Row = currentRow + (afterChildCount + 1);
            c1FlexGridExtendFeeList_Click(null, null);
        }
        /// <summary>
        /// 删除
        /// </summary>
        private void deleteFundCollectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                LibCollectFeeEntity focusEntity = m_c1FlexGridExtendFeeList.FocusedNode.UserData as LibCollectFeeEntity;
                if (focusEntity == null) return;
                int currentRow = m_c1FlexGridExtendFeeList.Row;
                // Parent and original index are passed so undo can reinsert the entry at the same
                // position.
                m_commandManager.AddCommand(new RemoveCommand<LibCollectFeeEntity>(m_treeOperation, focusEntity.Parent, focusEntity, focusEntity.Parent.Children.IndexOf(focusEntity)));
                m_haveEdit = true;
                m_libManager.IsEdit = true;
                BuildOrderID(focusEntity.Parent);

                // Totals are recalculated only when the remaining formulas pass the check.
                if (m_formulaChecker.Check())
                {
                    ColcAllCollectFee();
                }
                m_c1FlexGridExtendFeeList.Populate(false, false);
                // When the deleted row was the last one, selection steps back one: with rows 0 to
                // 5, deleting a leaf at row 5 leaves Rows.Count 5, so row 4 is selected.
                if (m_c1FlexGridExtendFeeList.Rows.Count == currentRow)
                {
                    currentRow--;
                }
                m_c1FlexGridExtendFeeList.Row = currentRow;
                c1FlexGridExtendFeeList_Click(null, null);
            }
            catch (Exception ex)
            {
                // Errors are only logged; the grid is refreshed from the tree.
                PopMessage.WriteLog(ex);
                m_c1FlexGridExtendFeeList.Populate(false, false);
                c1FlexGridExtendFeeList_Click(null, null);
            }
        }

        /// <summary>
        /// 费用项合价二次累加
        /// </summary>
        /// <returns>True：二次累加成功 False：失败</returns>
        private bool ColcAllCollectFee()
        {
            try
            {
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 导入导出模板
        /// </summary>

        private void buttonExportTemplate_Click(object sender, EventArgs e)
        {
            // Exports the selected type's tree to a new template file after asking for a name, and
            // refuses to overwrite an existing file.
            try
            {
                string key = c1FlexGridExtendFeeType.Rows[c1FlexGridExtendFeeType.Row].UserData as string;
                // The selected type's key is offered as the default name.
                string file = key;
                string templatePath = string.Empty;

               
                // The folder is the template root plus subfolders for the soft type and project
                // mode; import lists the same folder.
                templatePath = SystemPath.CollectFeeTableTemplatePath + "\\" +
                    CommonFunctions.GetProjectSoftType(SoftType.PROJECT_EDE) + "\\" +
                    CommonFunctions.GetProjectMode(ProjectMode.RATION);

                FormInput dlg = new FormInput("导出模板", "", file, true);
                if (DialogResult.OK != dlg.ShowDialog())
                {
                    return;
                }
                // Holds the name entered in the dialog; an empty name aborts.
                string time = dlg.GetText();
                if (time == "") return;

                LibCollectFeeEntity libCollectFeeEntity = m_libManager.CollectFeeEntityDic[(SpecialityType)Enum.Parse(typeof(SpecialityType), key)];
                // Two suffixes are appended, so the saved name has extra dot-separated parts,
                // which import and the template tree strip off for display.
                string exportFile = templatePath + "\\" + time + SystemPath.COLLECT_FEE_FILE_TYPE + SystemPath.RESOURCE_FILE_TYPE;
                if (File.Exists(exportFile))
                {
                    PopMessage.PopupMessage("已经存在同名模板！");
                    return;
                }
                
                LibFeeEntityManager feeManager = new LibFeeEntityManager();
                feeManager.FeeEntity = libCollectFeeEntity;
                feeManager.FeeTableName = libCollectFeeEntity.Name;
                feeManager.Save(exportFile);
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("导出失败!");
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// Replaces the selected type's tree with one loaded from a template file, after
        /// confirmation, then resets undo history.
        /// </summary>
        private void buttonImportTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                string key = c1FlexGridExtendFeeType.Rows[c1FlexGridExtendFeeType.Row].UserData as string;
                
                string templatePath = string.Empty;

       
                templatePath = SystemPath.CollectFeeTableTemplatePath + "\\" +
                    CommonFunctions.GetProjectSoftType(SoftType.PROJECT_EDE) + "\\" +
                    CommonFunctions.GetProjectMode(ProjectMode.RATION);

                // Lists files with the resource extension in the same folder that export writes
                // to.
                FormFileList dlg = new FormFileListExtend(templatePath, "*" + SystemPath.RESOURCE_FILE_TYPE, "招标");
                if (DialogResult.OK != dlg.ShowDialog())
                {
                    return;
                }

                string importPath = dlg.FilePath;
                if (importPath == "") return;

                string fileName = Path.GetFileName(importPath);
                string all = string.Empty;
                string[] names = fileName.Split('.');                
                // Drops the last three dot-separated parts and their three dots; this needs at
                // least three parts, or the array index fails and the catch reports it. For
                // "abc.x.y.z" (length 9) the result is 9-1-1-1-3 = 3, giving "abc". For "x.y.z" it
                // is -1, so the prompt shows an empty name.
                int Index = fileName.Length - names[names.Length - 1].Length - names[names.Length - 2].Length - names[names.Length - 3].Length - 3;
                if (Index >= 0)
                {
                    all = fileName.Substring(0, Index);
                }
                
                if (DialogResult.Yes != MessageBoxExtend.Show("确定将当前取费表替换为‘" + all + "’吗？", "提示"))
                {
                    return;
                }

                LibFeeEntityManager feeManager = new LibFeeEntityManager();
                // The file's root entity replaces the tree, and its Name is set from the table
                // name stored in the file.
                feeManager.Open(importPath);
                LibCollectFeeEntity libCollectFeeEntity = feeManager.FeeEntity as LibCollectFeeEntity;
                libCollectFeeEntity.Name = feeManager.FeeTableName;//设置名称到管理集根中

                // Both the dictionary entry and the grid source now point at the loaded tree.
                m_libManager.CollectFeeEntityDic[(SpecialityType)Enum.Parse(typeof(SpecialityType), key)] = libCollectFeeEntity;
                m_c1FlexGridExtendFeeList.CustomSource = libCollectFeeEntity;//更改取费表控件的实体

                m_formulaChecker.ChangeTable(key);
                // The check result only decides which message follows; an invalid import is kept.
                if (m_formulaChecker.Check())
                {
                    ColcAllCollectFee();
                }
                else
                {
                    PopMessage.PopupMessage("导入模板中存在无效数据，请更正！");
                }

            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("导入模板失败!");
                PopMessage.WriteLog(ex);
            }
            finally
            {
                // Rebuilds the type list, since the imported tree may carry another name, and
                // restores the previous selection.
                int row = c1FlexGridExtendFeeType.Row;
                LoadCollectTypeData();
                c1FlexGridExtendFeeType.Row = row;
                
                // History is discarded because its commands refer to the replaced tree.
                m_commandManager =new CommandManager(null);
                c1ButtonUndo.Enabled = false;
                c1ButtonRedo.Enabled = false;
                m_c1FlexGridExtendFeeList.Populate(false, false);
                string key = c1FlexGridExtendFeeType.GetSelectedItem<string>();
                // Re-points the checker at the selected type after the type list was rebuilt.
                m_formulaChecker.ChangeTable(key);
                ReSetTableStyle();
            }
        }

        /// <summary>
        /// 文件菜单项
        /// </summary>


        private void c1ButtonRename_Click(object sender, EventArgs e)
        {
        }

        private void c1ButtonAddTemplate_Click(object sender, EventArgs e)
        {
        }

        private void c1ButtonDeleteTemplate_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 撤销
        /// </summary>
        private void c1ButtonUndo_Click(object sender, EventArgs e)
        {
            try
            {
                // Reverts one command.
                m_commandManager.Undo(1);

                // Renumbers the whole tree from the root, because the reverted change may lie
                // anywhere in it.
                BuildOrderID(m_c1FlexGridExtendFeeList.CustomSource);

                if (m_formulaChecker.Check())
                {
                    ColcAllCollectFee();
                }
            }
            catch (Exception ex)
            {
                // Failures are reported, and the finally block refreshes the grid and the button
                // states.
                PopMessage.PopupMessage("撤消过程出现异常");
                PopMessage.WriteLog(ex);
            }
            finally
            {
                m_c1FlexGridExtendFeeList.Populate(false, false);
                c1FlexGridExtendFeeList_Click(null, null);
            }
        }
        /// <summary>
        /// 重做
        /// </summary>
        private void c1ButtonRedo_Click(object sender, EventArgs e)
        {
            try
            {
                // Re-applies one command, then renumbers and re-checks just as undo does.
                m_commandManager.Redo(1);
                BuildOrderID(m_c1FlexGridExtendFeeList.CustomSource);
                if (m_formulaChecker.Check())
                {
                    ColcAllCollectFee();
                }
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("重做过程出现异常");
                PopMessage.WriteLog(ex);
            }
            finally 
            {
                m_c1FlexGridExtendFeeList.Populate(false, false);
                c1FlexGridExtendFeeList_Click(null, null);
            }
        }

        /// <summary>
        /// 按钮侦听事件
        /// </summary>
     
        private void Button_Click(object sender, EventArgs e)
        {
            // Dispatches on the clicked button's caption, so the designer captions act as command
            // keys; a caption that matches no case falls through to default and does nothing.
            Button btn = sender as Button;
            switch (btn.Text)
            {
                case "新增":
                    insertFundCollectToolStripMenuItem_Click(null, null);
                    break;
                case "新增子级":
                    insertSonFundCollectToolStripMenuItem_Click(null, null);
                    break;
                case "上移":
                    moveUpFundCollectToolStripMenuItem_Click(null, null);
                    break;
                case "下移":
                    moveDownFundCollectToolStripMenuItem_Click(null, null);
                    break;
                case "删除":
                    deleteFundCollectToolStripMenuItem_Click(null, null);
                    break;
                default:
                    break;
            }
        }



        /// <summary>
        /// 点击加减号图片
        /// </summary>
        private void c1FlexGridExtendFeeType_AfterCollapse(object sender, RowColEventArgs e)
        {
            // A negative row has no node to update.
            if (e.Row < 0) return;

            // Swaps the folder icon in column 0 to match the node's new expanded state.
            if (c1FlexGridExtendFeeType.Rows[e.Row].Node.Expanded)
            {
                c1FlexGridExtendFeeType.SetCellImage(e.Row, 0, SystemPath.ImageList1514.Images["15-14-tree-open.gif"]);
            }
            else
            {
                c1FlexGridExtendFeeType.SetCellImage(e.Row, 0, SystemPath.ImageList1514.Images["15-14-tree-close.gif"]);
            }
        }

        /// <summary>
        /// 加载模板树
        /// </summary>
        private void LoadTemplateTree()
        {
            // Two columns: column 0 shows the tree label, and hidden column 1 holds the full path
            // of each directory or file.
            c1FlexGridExtendFeeType.Cols.Fixed = 0;
            c1FlexGridExtendFeeType.Cols.Count = 2;
            c1FlexGridExtendFeeType.Rows.Count = 1;
            c1FlexGridExtendFeeType.ExtendLastCol = true;
            c1FlexGridExtendFeeType.Cols[1].Visible = false;
            c1FlexGridExtendFeeType.Cols[0].AllowEditing = false;
            c1FlexGridExtendFeeType.Cols[1].AllowEditing = false;
            c1FlexGridExtendFeeType.Rows[0].Visible = false;
            c1FlexGridExtendFeeType.AllowSorting = AllowSortingEnum.None;
 
            c1FlexGridExtendFeeType.Tree.Column = 0;
            //目录树加载全部节点
            AddDirectory(SystemPath.CollectFeeTableTemplatePath, 0);

            // 默认选中第一个文件节点
            Row row = c1FlexGridExtendFeeType.Rows[c1FlexGridExtendFeeType.Row];

            // Walks down through first children, expanding each level, until a node without
            // children, then selects it: root, first folder, first file.
            for (; row.Node.Children > 0; row = row.Node.Nodes[0].Row)
            {
                row.Node.Expanded = true;
            }

            c1FlexGridExtendFeeType.Row = row.Index;
        }

        /// <summary>
        /// 加载目录
        /// </summary>
        /// <param name="dir">目录路径</param>
        /// <param name="level">树层次，从0开始</param>
        private void AddDirectory(string dir, int level)
        {
            // Path.GetFileName returns an empty string for a drive root such as "C:\", so the full
            // path is used as the label.
            string label = Path.GetFileName(dir);
            if (label.Length == 0) label = dir;

            DogType currDogType;
            // At level 1 only the one named folder is kept, and only when the dog type includes
            // the EDE flag; any other level-1 folder is skipped along with its subtree.
            if (level == 1)//配网筛选
            {
                currDogType = Verify.getDogType();
                if (label != "配网") return;
                if (label == "配网" && (currDogType & DogType.EDE) != DogType.EDE) return;
            }

            // 一定会进行下面的处理（元结点）
            c1FlexGridExtendFeeType.AddItem(label);

            // The row just appended becomes a tree node at the given level.
            Row row = c1FlexGridExtendFeeType.Rows[c1FlexGridExtendFeeType.Rows.Count - 1];
            row.IsNode = true; // 每个目录的第一个单元格都是一棵树
            Node node = row.Node;
            node.Level = level;

            c1FlexGridExtendFeeType.SetCellImage(c1FlexGridExtendFeeType.Rows.Count - 1, 0, SystemPath.ImageList1514.Images["15-14-tree-open.gif"]);
           
            // Hidden column 1 keeps the full directory path.
            c1FlexGridExtendFeeType[c1FlexGridExtendFeeType.Rows.Count - 1, 1] = dir;
                       
            //加载文件夹下的文件
            foreach (string file in Directory.GetFiles(dir))
            {
                if (file.EndsWith(SystemPath.RESOURCE_FILE_TYPE))
                {
                    string fileName = Path.GetFileName(file).ToLower();
                    
                    string[] names = fileName.Split('.');
                    if (names.Length < 4) return;

                    // Strips the last three dot-separated parts as import does: "fee.a.b.c"
                    // (length 9) gives 9-1-1-1-3 = 3, so the lowercased label is "fee".
                    int Index = fileName.Length - names[names.Length - 1].Length - names[names.Length - 2].Length - names[names.Length - 3].Length - 3;
                    if (Index >= 0)
                    {
                        fileName = fileName.Substring(0, Index);
                    }

                    c1FlexGridExtendFeeType.AddItem(fileName);
                    // Hidden column 1 keeps the full file path.
                    c1FlexGridExtendFeeType[c1FlexGridExtendFeeType.Rows.Count - 1, 1] = file;

                    c1FlexGridExtendFeeType.SetCellImage(c1FlexGridExtendFeeType.Rows.Count - 1, 0, SystemPath.ImageList1514.Images["15-14-tree-leaf.gif"]);

                    Row leafRow = c1FlexGridExtendFeeType.Rows[c1FlexGridExtendFeeType.Rows.Count - 1];
                    // Files are nodes one level below their folder, so they nest under it in the
                    // tree.
                    leafRow.IsNode = true; // 每个目录的第一个单元格都是一棵树
                    leafRow.Node.Level = level + 1;
                }
            }

            //加载文件夹下的子文件夹
            foreach (string dirChild in Directory.GetDirectories(dir))
            {
                // Subfolders are added after the files, so each folder lists its files first.
                AddDirectory(dirChild, level + 1);
            }
            // Folders are collapsed once filled; LoadTemplateTree expands the path to the first
            // file again.
            node.Expanded = false;
        }

        #region 获取表列名
        /// <summary>
        /// 初始化全部取费项目列
        /// </summary>
        private List<DefineColumn> InitCollectFeeTableColumn()
        {
            // Each entry's Name must equal a LibCollectFeeEntity property, because AfterEdit
            // passes the column Name to ChangeValueCommand as the property to change.
            List<DefineColumn> dataColumnType = new List<DefineColumn>();
            DefineColumn ct = null;

            ct = new DefineColumn();
            ct.Caption = "序号";
            ct.Name = "OrderID";
            ct.DataType = typeof(string);
            ct.Visable = true;
            ct.Editable = false;
            ct.Width = 40;
            dataColumnType.Add(ct);

            ct = new DefineColumn();
            ct.Caption = "项目名称";
            ct.Name = "Name";
            ct.DataType = typeof(string);
            ct.Visable = true;
            ct.Editable = true;
            ct.Width = 200;
            dataColumnType.Add(ct);

            ct = new DefineColumn();
            ct.Caption = "代号";
            ct.Name = "Code";
            ct.DataType = typeof(string);
            ct.Visable = true;
            ct.Editable = true;
            ct.Width = 70;
            dataColumnType.Add(ct);

            ct = new DefineColumn();
            ct.Caption = "报表代号";
            ct.Name = "PrintCode";
            ct.DataType = typeof(string);
            // Hidden but still editable.
            ct.Visable = false;
            ct.Editable = true;
            ct.Width = 70;
            dataColumnType.Add(ct);

            ct = new DefineColumn();
            ct.Caption = "计算公式";
            ct.Name = "Formula";
            ct.DataType = typeof(string);
            ct.Visable = true;
            ct.Editable = true;
            // The "..." combo value gives the formula cells the ellipsis button that raises
            // CellButtonClick and opens the formula dialog.
            ct.ComboListValue = "...";
            ct.Width = 200;
            dataColumnType.Add(ct);

            ct = new DefineColumn();
            ct.Caption = "费率";
            ct.Name = "Rate";
            // Nullable decimal, so a rate may be empty.
            ct.DataType = typeof(decimal?);
            ct.Visable = true;
            ct.Editable = true;
            ct.Width = 70;
            dataColumnType.Add(ct);

            ct = new DefineColumn();
            ct.Caption = "合价";
            ct.Name = "Totalprice";
            ct.DataType = typeof(decimal?);
            // Hidden and read-only.
            ct.Visable = false;
            ct.Editable = false;
            ct.Width = 70;
            dataColumnType.Add(ct);

            ct = new DefineColumn();
            ct.Caption = "架空特有";
            ct.Name = "IsOverheadLinesSpecific";
            // Boolean columns for flags on each entry.
            ct.DataType = typeof(bool);
            ct.Visable = true;
            ct.Editable = true;
            ct.Width = 70;
            dataColumnType.Add(ct);

            ct = new DefineColumn();
            ct.Caption = "农网特有";
            ct.Name = "IsRuralPowerNetworkSpecific";
            ct.DataType = typeof(bool);
            ct.Visable = true;
            ct.Editable = true;
            ct.Width = 70;
            dataColumnType.Add(ct);



            ct = new DefineColumn();
            ct.Caption = "备注";
            ct.Name = "Remark";
            ct.DataType = typeof(string);
            ct.Visable = true;
            ct.Editable = true;
            ct.Width = 200;
            dataColumnType.Add(ct);

            return dataColumnType;
        }
        #endregion


        /// <summary>
        /// 设置控件的状态
        /// </summary>
        private void SetControlEnable()
        {
            // Undo and redo are available exactly when the command manager has steps to revert or
            // re-apply.
            c1ButtonUndo.Enabled = m_commandManager.UndoCount > 0;
            c1ButtonRedo.Enabled = m_commandManager.RedoCount > 0;

            // With no focused node, every row action except add-sibling is disabled; add-sibling
            // keeps its previous state.
            if (m_c1FlexGridExtendFeeList.FocusedNode == null)
            {
                //没有选中节点
                insertSonFundCollectToolStripMenuItem.Enabled = false;
                moveUpFundCollectToolStripMenuItem.Enabled = false;
                moveDownFundCollectToolStripMenuItem.Enabled = false;
                deleteFundCollectToolStripMenuItem.Enabled = false;

                c1ButtonAddChild.Enabled = false;
                c1ButtonMoveUp.Enabled = false;
                c1ButtonMoveDown.Enabled = false;
                c1ButtonDelete.Enabled = false;
            }
            else
            {
                //选中的单元格对应的实体
                LibCollectFeeEntity focusEntity = m_c1FlexGridExtendFeeList.Rows[m_c1FlexGridExtendFeeList.Row].UserData as LibCollectFeeEntity;


                // Add, add-child and delete are always allowed once a row is focused.
                c1ButtonAddSibling.Enabled = insertFundCollectToolStripMenuItem.Enabled = true;
                c1ButtonAddChild.Enabled = insertSonFundCollectToolStripMenuItem.Enabled = true;
                c1ButtonDelete.Enabled = deleteFundCollectToolStripMenuItem.Enabled = true;
                // Move buttons follow the entity's own checks, which the move handlers rely on for
                // a valid neighbour index.
                c1ButtonMoveUp.Enabled = moveUpFundCollectToolStripMenuItem.Enabled = focusEntity.MoveUpEnable();
                c1ButtonMoveDown.Enabled = moveDownFundCollectToolStripMenuItem.Enabled = focusEntity.MoveDownEnable();
            }
        }

        /// <summary>
        /// 加载取费类型
        /// </summary>
        private void LoadCollectTypeData()
        {
            // Three columns: type label, tree name, and a hidden copy of the name.
            c1FlexGridExtendFeeType.Cols.Fixed = 0;
            c1FlexGridExtendFeeType.Cols.Count = 3;
            c1FlexGridExtendFeeType.Rows.Count = 1;
            c1FlexGridExtendFeeType.ExtendLastCol = true;

            c1FlexGridExtendFeeType.Cols[0].AllowEditing = false;
            c1FlexGridExtendFeeType.Cols[0].Width = 40;
            c1FlexGridExtendFeeType.Cols[0].Visible = true;
            c1FlexGridExtendFeeType.Cols[0].AllowSorting = false;
            c1FlexGridExtendFeeType.Cols[0].Caption = "类型";

            c1FlexGridExtendFeeType.Cols[1].AllowEditing = false;
            c1FlexGridExtendFeeType.Cols[1].Visible = true;
            c1FlexGridExtendFeeType.Cols[1].AllowSorting = false;
            c1FlexGridExtendFeeType.Cols[1].Caption = "名称";
            c1FlexGridExtendFeeType.Cols[1].Width = 100;

            c1FlexGridExtendFeeType.Cols[2].AllowEditing = false;
            c1FlexGridExtendFeeType.Cols[2].Visible = false;
            c1FlexGridExtendFeeType.Cols[2].AllowSorting = false;
            c1FlexGridExtendFeeType.Cols[2].Caption = "类型";

            // Type rows are added only when the dictionary holds more than one tree, INSTALL
            // first, then BUILD; with one tree only the first row remains.
            if (m_libManager.CollectFeeEntityDic.Values.Count > 1)
            {
                LibCollectFeeEntity entity = m_libManager.CollectFeeEntityDic[SpecialityType.INSTALL];
                // Inserting at Rows.Count appends the row.
                Row row = c1FlexGridExtendFeeType.Rows.Insert(c1FlexGridExtendFeeType.Rows.Count);
                // UserData must be exactly the SpecialityType member name, because the click,
                // export and import handlers parse it with Enum.Parse.
                row.UserData = "INSTALL";
                row[0] = "安装";
                row[1] = entity.Name;
                row[2] = entity.Name;

                entity = m_libManager.CollectFeeEntityDic[SpecialityType.BUILD];
                row = c1FlexGridExtendFeeType.Rows.Insert(c1FlexGridExtendFeeType.Rows.Count);
                row.UserData = "BUILD";
                row[0] = "建筑";
                row[1] = entity.Name;
                row[2] = entity.Name;
            }
        }

        /// <summary>
        /// 右上工具栏新增按钮控件属性
        /// </summary>
        private void SetButtonVisiable(bool isFocuseTemplateType)
        {
            // True shows the type-level set (export and import only); false shows the row-editing
            // set. Rename, add-template and delete-template are hidden in both cases.
            if (isFocuseTemplateType)//是模版文件按钮显示
            {
                c1ButtonAddSibling.Visible = false;
                c1ButtonAddChild.Visible = false;
                c1ButtonMoveUp.Visible = false;
                c1ButtonMoveDown.Visible = false;
                c1ButtonDelete.Visible = false;

                c1ButtonExport.Visible = true;
                c1ButtonRename.Visible = false;
                c1ButtonAddTemplate.Visible = false;
                c1ButtonDelete.Visible = false;
                c1ButtonDeleteTemplate.Visible = false;

                c1ButtonImport.Visible = true;
            }
            else
            {
                c1ButtonAddSibling.Visible = true;
                c1ButtonAddChild.Visible = true;
                c1ButtonMoveUp.Visible = true;
                c1ButtonMoveDown.Visible = true;
                c1ButtonDelete.Visible = true;

                c1ButtonExport.Visible = false;
                c1ButtonImport.Visible = false;
                c1ButtonRename.Visible = false;
                c1ButtonDeleteTemplate.Visible = false;
                c1ButtonAddTemplate.Visible = false;
            }

        }

        /// <summary>
        /// 重置排序
        /// </summary>
        /// <param name="entity">费用条目实体</param>
        private void BuildOrderID(LibCollectFeeEntity entity)
        {
            // A node with an empty OrderID, such as the root, numbers its children "1", "2", "3".
            // Otherwise the parent's id is the prefix: children of "2" become "2.1" and "2.2", and
            // a child of "2.1" becomes "2.1.1". The whole subtree below the node is renumbered.
            if (entity.OrderID == "")
            {
                for (int i = 0; i < entity.Children.Count; i++)
                {
                    LibCollectFeeEntity cEntity = entity.Children[i];
                    cEntity.OrderID = (i + 1).ToString();
                    BuildOrderID(cEntity);
                }
            }
            else
            {
                for (int i = 0; i < entity.Children.Count; i++)
                {
                    LibCollectFeeEntity cEntity = entity.Children[i];
                    cEntity.OrderID = entity.OrderID + "." + (i + 1).ToString();
                    BuildOrderID(cEntity);
                }
            }
        }

        /// <summary>
        /// 获取子节点数量
        /// </summary>
        /// <param name="collectFee"></param>
        /// <param name="count"></param>
        private void GetChildCount(LibCollectFeeEntity collectFee, ref int count)
        {
            // Adds every descendant, not the node itself, onto count, so callers start from 0: a
            // node with two children, one of them holding three more, gives 5.
            foreach (LibCollectFeeEntity entity in collectFee.Children)
            {
                count++;
                GetChildCount(entity, ref count);
            }
        }

        /// <summary>
        /// 获取新的费用代号
        /// </summary>
        /// <returns>返回新的费用代号</returns>
        private string GetNewCode()
        {
            // The list holds every entity of the tree, with the root first.
            List<LibCollectFeeEntity> list = m_c1FlexGridExtendFeeList.CustomSource.GetEnumerator();
            list.RemoveAt(0);//泛型list中是包含费用管理集根的 
            List<string> newCodeList = new List<string>();
            foreach (LibCollectFeeEntity entity in list)
            {
                newCodeList.Add(entity.Code);
            }
            int index = 1;
            // Finds the smallest unused suffix: with codes N1, N2 and N4 present the result is N3.
            // The comparison is case-sensitive, so "n1" does not block N1.
            while (newCodeList.Contains("N" + index.ToString()))
            {
                index++;
            }
            return "N" + index.ToString();
        }

        /// <summary>
        /// 获取当前用户页面是否是修改过的
        /// </summary>
        /// <returns></returns>
        public bool IsModified()
        {
            // Reports this control's own unsaved-edit flag, not the library's IsEdit flag.
            return m_haveEdit;
        }

        /// <summary>
        /// 设置选中的循环引用单元格格式
        /// </summary>
        private void SetSelectLoopStyle()
        {
            int row = m_c1FlexGridExtendFeeList.Row;
            int col = m_c1FlexGridExtendFeeList.Col;
            // Applies only while the current cell is in column 4 of a data row.
            if (col != 4 || row < 1)
            {
                return;
            }
            // The current row's Code is the key into LoopDictionary; each code in its list is
            // recoloured with the selected-loop style.
            string key = m_c1FlexGridExtendFeeList.Cols["Code"][row].ToString();
            if (!m_formulaChecker.LoopDictionary.ContainsKey(key))
            {
                return;
            }
            List<string> list = m_formulaChecker.LoopDictionary[key];
            foreach (string key1 in list)
            {
                SetCellStyle(key1, CheckErrorStyle.LoopSelectColorStyle);
            }
        }

        /// <summary>
        /// 重置表格样式
        /// </summary>
        private void ReSetTableStyle()
        {
            // Check must run first so the error lists used for colouring describe the current
            // tree.
            m_formulaChecker.Check();
            SetTableStyle();
        }
        
        /// <summary>
        /// 设置表格样式
        /// </summary>
        private void SetTableStyle()
        {
            // InitStyle resets the colouring; then invalid, unknown-variable and loop styles are
            // applied in that order, so for the same cell a later style replaces an earlier one
            // and the selected-loop style, applied last, wins.
            CheckErrorStyle.InitStyle(m_c1FlexGridExtendFeeList);
            foreach (string item in m_formulaChecker.InvalidFormulaList)
            {
                SetCellStyle(item, CheckErrorStyle.InvalidFormulaColorStyle);
            }
            foreach (string item in m_formulaChecker.UnknowVariableList)
            {
                SetCellStyle(item, CheckErrorStyle.UnknownVarColorStyle);
            }
            foreach (string item in m_formulaChecker.LoopDictionary.Keys)
            {
                SetCellStyle(item, CheckErrorStyle.LoopColorStyle);
            }
            SetSelectLoopStyle();
        }

        /// <summary>
        /// 设置特定列的单元格格式
        /// </summary>
        /// <param name="key">特定列named</param>
        /// <param name="styleName">格式</param>
        private void SetCellStyle(string key, CellStyle styleName)
        {
            // Scans data rows from row 1 and colours column 4 of the first row whose Code matches;
            // later rows with the same code are left unchanged.
            for (int row = 1; row < m_c1FlexGridExtendFeeList.Rows.Count; row++)
            {
                string name = m_c1FlexGridExtendFeeList.Cols["Code"][row].ToString();
                if (name == key)
                {
                    m_c1FlexGridExtendFeeList.SetCellStyle(row, 4, styleName);
                    return;
                }
            }
        }

        #region 隐藏列

        /// <summary>
        /// 根据列的名称改变列是否可见
        /// </summary>
        /// <param name="name">列名</param>
        /// <param name="bShow">显示（true）隐藏（false）</param>
        private void ChangeColumnVisableByName(string name,bool bShow)
        {
            // Does nothing before the fee grid exists.
            if(m_c1FlexGridExtendFeeList == null)return;
            foreach (DefineColumn item in m_c1FlexGridExtendFeeList.ColumnList)
            {
                // Only the column definitions change; the grid is not redrawn here.
                if (item.Name.Equals(name)) item.Visable = bShow;
            }
        }

        #endregion

    }
}
