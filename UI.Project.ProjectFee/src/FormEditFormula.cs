/*
 * Shows a dialog where the user builds a formula string by typing or by clicking operator items
 * and variable menu items, then hands back the trimmed text. The constructor fills the text box
 * and stores the CommonVariable and formula type, then calls InitVariable. InitVariable gets one
 * MenuInfo list for that type, and InitMenuInfo turns it into drop-down items under up to six
 * top-level menus, hiding any menu without an entry. Each operator or variable click inserts its
 * token at the caret, trims the text and moves the caret to the end. OK stores the text in
 * Formula, sets IsSaved and closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseInterface;
using Base.BaseSetting;
using Base.BaseData;
using C1.Win.C1FlexGrid;
using UI.Project.ProjectFee.FormulaCheck;

namespace UI.Project.ProjectFee
{
    public class FormEditFormula : BaseC1From
    {
        #region 定义变量
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 公式表的名称，如果为空，则说明是工程和造价变量
        /// </summary>
        private string m_tableName = "";
        /// <summary>
        /// 文档另存对话框标记
        /// </summary>
        private bool m_isSaved = false;
        /// <summary>
        /// 启用该公式的总价取费列
        /// </summary>
        private List<string> m_totalFeeColumnList = new List<string>();
        /// <summary>
        /// 公式中的系统变量
        /// </summary>
        private List<string> m_systemParameterList = new List<string>();
        /// <summary>
        /// 公式中用到的变量
        /// </summary>
        private List<string> m_tableParameterList = new List<string>();
        /// <summary>
        /// 软件版本类型
        /// </summary>
        private Base.BaseData.DefineEnum.SoftType m_softType = 0;

        private Base.BaseData.DefineEnum.ProjectType m_projectType = 0;

        private Base.BaseData.DefineEnum.SubProjectType m_subProjectType = 0;

        /// <summary>
        /// Supplies the menu lists, so it must be set before InitVariable runs, since InitVariable
        /// calls its getters directly.
        /// </summary>
        private CommonVariable m_commonVariable = null;

        /// <summary>
        /// Picks which CommonVariable getter InitVariable uses; the constructor overwrites this
        /// default.
        /// </summary>
        private FormulaType m_formulaType = FormulaType.TOTAL_FEE;

        /// <summary>
        /// Stays null until OK is clicked, so Formula returns null if the dialog is closed any
        /// other way.
        /// </summary>
        private string m_formula; 
        #endregion

        /// <summary>
        /// Each value maps to one getter in InitVariable, and COLLECT_FEE is the only one that
        /// passes the table name.
        /// </summary>
        public enum FormulaType
        {
            TOTAL_FEE,
            OTHER_FEE,
            COLLECT_FEE,
            PROJECT_FEE,
            DYNAMIC_REPORT
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.MenuStrip menuStripTool;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemTable;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSystem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAdd;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMinus;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMultiply;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDivide;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLeftBracket;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRightBracket;
        public System.Windows.Forms.TextBox txtFormula;
        private System.Windows.Forms.Label lbAccountDepict;
        private System.Windows.Forms.Panel panel1;
        private Base.CustomControls.C1ButtonExtendOK c1BtnOK;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCatalog;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOtherFee;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCollect;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCollectFee;

        /// <summary>
        /// Only the operator items, the OK button and Load get handlers here; the variable items
        /// get their Click handlers in InitMenuInfo. AcceptButton is the OK button, so Enter
        /// confirms the dialog. MaxLength limits only what the user types, not text the click
        /// handlers assign.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEditFormula));
            this.panel2 = new System.Windows.Forms.Panel();
            this.menuStripTool = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItemTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCollect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCatalog = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOtherFee = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMinus = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMultiply = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDivide = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLeftBracket = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRightBracket = new System.Windows.Forms.ToolStripMenuItem();
            this.c1BtnOK = new Base.CustomControls.C1ButtonExtendOK();
            this.txtFormula = new System.Windows.Forms.TextBox();
            this.lbAccountDepict = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStripMenuItemCollectFee = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2.SuspendLayout();
            this.menuStripTool.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.menuStripTool);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 42);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(528, 31);
            this.panel2.TabIndex = 11;
            // 
            // menuStripTool
            // 
            this.menuStripTool.BackColor = System.Drawing.Color.Transparent;
            this.menuStripTool.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStripTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemTable,
            this.toolStripMenuItemCollectFee,
            this.toolStripMenuItemSystem,
            this.toolStripMenuItemCollect,
            this.toolStripMenuItemCatalog,
            this.toolStripMenuItemOtherFee,
            this.toolStripMenuItemAdd,
            this.toolStripMenuItemMinus,
            this.toolStripMenuItemMultiply,
            this.toolStripMenuItemDivide,
            this.toolStripMenuItemLeftBracket,
            this.toolStripMenuItemRightBracket});
            this.menuStripTool.Location = new System.Drawing.Point(0, 2);
            this.menuStripTool.Name = "menuStripTool";
            this.menuStripTool.Size = new System.Drawing.Size(676, 24);
            this.menuStripTool.TabIndex = 0;
            this.menuStripTool.Text = "menuStrip1";
            // 
            // toolStripMenuItemTable
            // 
            this.toolStripMenuItemTable.Name = "toolStripMenuItemTable";
            this.toolStripMenuItemTable.Size = new System.Drawing.Size(65, 20);
            this.toolStripMenuItemTable.Text = "本表变量";
            // 
            // toolStripMenuItemSystem
            // 
            this.toolStripMenuItemSystem.Name = "toolStripMenuItemSystem";
            this.toolStripMenuItemSystem.Size = new System.Drawing.Size(65, 20);
            this.toolStripMenuItemSystem.Text = "工程变量";
            // 
            // toolStripMenuItemCollect
            // 
            this.toolStripMenuItemCollect.Name = "toolStripMenuItemCollect";
            this.toolStripMenuItemCollect.Size = new System.Drawing.Size(89, 20);
            this.toolStripMenuItemCollect.Text = "综合单价取费";
            // 
            // toolStripMenuItemCatalog
            // 
            this.toolStripMenuItemCatalog.Name = "toolStripMenuItemCatalog";
            this.toolStripMenuItemCatalog.Size = new System.Drawing.Size(89, 20);
            this.toolStripMenuItemCatalog.Text = "项目划分变量";
            // 
            // toolStripMenuItemOtherFee
            // 
            this.toolStripMenuItemOtherFee.Name = "toolStripMenuItemOtherFee";
            this.toolStripMenuItemOtherFee.Size = new System.Drawing.Size(65, 20);
            this.toolStripMenuItemOtherFee.Text = "其他费用";
            // 
            // toolStripMenuItemAdd
            // 
            this.toolStripMenuItemAdd.Name = "toolStripMenuItemAdd";
            this.toolStripMenuItemAdd.Size = new System.Drawing.Size(23, 20);
            this.toolStripMenuItemAdd.Text = "+";
            this.toolStripMenuItemAdd.Click += new System.EventHandler(this.tspAdd_Click);
            // 
            // toolStripMenuItemMinus
            // 
            this.toolStripMenuItemMinus.Name = "toolStripMenuItemMinus";
            this.toolStripMenuItemMinus.Size = new System.Drawing.Size(23, 20);
            this.toolStripMenuItemMinus.Text = "-";
            this.toolStripMenuItemMinus.Click += new System.EventHandler(this.tspMinus_Click);
            // 
            // toolStripMenuItemMultiply
            // 
            this.toolStripMenuItemMultiply.Name = "toolStripMenuItemMultiply";
            this.toolStripMenuItemMultiply.Size = new System.Drawing.Size(23, 20);
            this.toolStripMenuItemMultiply.Text = "*";
            this.toolStripMenuItemMultiply.Click += new System.EventHandler(this.tspMultiply_Click);
            // 
            // toolStripMenuItemDivide
            // 
            this.toolStripMenuItemDivide.Name = "toolStripMenuItemDivide";
            this.toolStripMenuItemDivide.Size = new System.Drawing.Size(23, 20);
            this.toolStripMenuItemDivide.Text = "/";
            this.toolStripMenuItemDivide.Click += new System.EventHandler(this.tspDivide_Click);
            // 
            // toolStripMenuItemLeftBracket
            // 
            this.toolStripMenuItemLeftBracket.Name = "toolStripMenuItemLeftBracket";
            this.toolStripMenuItemLeftBracket.Size = new System.Drawing.Size(23, 20);
            this.toolStripMenuItemLeftBracket.Text = "(";
            this.toolStripMenuItemLeftBracket.Click += new System.EventHandler(this.tspLeftBracket_Click);
            // 
            // toolStripMenuItemRightBracket
            // 
            this.toolStripMenuItemRightBracket.Name = "toolStripMenuItemRightBracket";
            this.toolStripMenuItemRightBracket.Size = new System.Drawing.Size(23, 20);
            this.toolStripMenuItemRightBracket.Text = ")";
            this.toolStripMenuItemRightBracket.Click += new System.EventHandler(this.tspRightBracket_Click);
            // 
            // c1BtnOK
            // 
            this.c1BtnOK.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1BtnOK.Image = ((System.Drawing.Image)(resources.GetObject("c1BtnOK.Image")));
            this.c1BtnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1BtnOK.Location = new System.Drawing.Point(441, 8);
            this.c1BtnOK.Name = "c1BtnOK";
            this.c1BtnOK.Size = new System.Drawing.Size(75, 23);
            this.c1BtnOK.TabIndex = 12;
            this.c1BtnOK.Text = "确定";
            this.c1BtnOK.UseVisualStyleBackColor = true;
            this.c1BtnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1BtnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1BtnOK.Click += new System.EventHandler(this.c1BtnOK_Click);
            // 
            // txtFormula
            // 
            this.txtFormula.Location = new System.Drawing.Point(79, 10);
            this.txtFormula.MaxLength = 100;
            this.txtFormula.Name = "txtFormula";
            this.txtFormula.Size = new System.Drawing.Size(356, 21);
            this.txtFormula.TabIndex = 10;
            // 
            // lbAccountDepict
            // 
            this.lbAccountDepict.AutoSize = true;
            this.lbAccountDepict.Location = new System.Drawing.Point(12, 13);
            this.lbAccountDepict.Name = "lbAccountDepict";
            this.lbAccountDepict.Size = new System.Drawing.Size(59, 12);
            this.lbAccountDepict.TabIndex = 11;
            this.lbAccountDepict.Text = "计算公式:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lbAccountDepict);
            this.panel1.Controls.Add(this.txtFormula);
            this.panel1.Controls.Add(this.c1BtnOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(528, 42);
            this.panel1.TabIndex = 10;
            // 
            // toolStripMenuItemCollectFee
            // 
            this.toolStripMenuItemCollectFee.Name = "toolStripMenuItemCollectFee";
            this.toolStripMenuItemCollectFee.Size = new System.Drawing.Size(65, 20);
            this.toolStripMenuItemCollectFee.Text = "取费变量";
            // 
            // FormEditFormula
            // 
            this.AcceptButton = this.c1BtnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(211)))), ((int)(((byte)(238)))));
            this.ClientSize = new System.Drawing.Size(528, 74);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStripTool;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEditFormula";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "编辑计算式";
            this.Load += new System.EventHandler(this.FormEditFormula_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.menuStripTool.ResumeLayout(false);
            this.menuStripTool.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region 属性
        /// <summary>
        /// Trimmed text captured on OK; read it only when IsSaved is true.
        /// </summary>
        public string Formula
        {
            get { return m_formula; }
        }

        /// <summary>
        /// Becomes true only in c1BtnOK_Click, so callers can tell a confirmed edit from a closed
        /// dialog.
        /// </summary>
        public bool IsSaved
        {
            get { return m_isSaved; }
        }

        public List<string> TableParameterList
        {
            get { return m_tableParameterList; }
        }
        #endregion

        /// <summary>
        /// InitializeComponent must run first so txtFormula exists. The caret goes to the end so
        /// the first inserted token appends, and both fields must be assigned before InitVariable
        /// reads them.
        /// </summary>
        public FormEditFormula(CommonVariable commonVar, FormulaType formulaType, string formula, string tableName = "")
        {
            this.InitializeComponent();
            this.txtFormula.Text = formula;
            this.txtFormula.SelectionStart = this.txtFormula.Text.Length;
            m_commonVariable = commonVar;
            m_formulaType = formulaType;
            if (m_tableName != null)
                m_tableName = tableName;
            InitVariable();
        }

        /// <summary>
        /// 初始化菜单上显示的公式变量信息
        /// </summary>
        public void InitVariable()
        {
            List<MenuInfo> menuInfoList = null;
            if (m_formulaType == FormulaType.TOTAL_FEE)
            {
                menuInfoList = m_commonVariable.GetTotalFeeMenuInfo();
            }
            else if (m_formulaType == FormulaType.OTHER_FEE)
            {
                menuInfoList = m_commonVariable.GetOtherFeeMenuInfo();
            }
            else if (m_formulaType == FormulaType.COLLECT_FEE)
            {
                menuInfoList = m_commonVariable.GetCollectFeeMenuInfo(m_tableName);
            }
            else if (m_formulaType == FormulaType.PROJECT_FEE)
            {
                menuInfoList = m_commonVariable.GetProjectFeeMenuInfo();
            }
            else if (m_formulaType == FormulaType.DYNAMIC_REPORT)
            {
                menuInfoList = m_commonVariable.GetProjectMenuInfo();
            }

            // The same list goes to all six menus, and each menu picks its own entry by matching
            // its Text to a MenuName. For example, a list with only an entry named "本表变量" leaves
            // just that variable menu visible beside the operator items.
            InitMenuInfo(this.toolStripMenuItemTable, menuInfoList);
            InitMenuInfo(this.toolStripMenuItemCollectFee, menuInfoList);
            InitMenuInfo(this.toolStripMenuItemSystem, menuInfoList);
            InitMenuInfo(this.toolStripMenuItemCatalog, menuInfoList);
            InitMenuInfo(this.toolStripMenuItemOtherFee, menuInfoList);
            InitMenuInfo(this.toolStripMenuItemCollect, menuInfoList);
        }

        /// <summary>
        /// Builds a one- or two-level drop-down from the MenuInfo whose MenuName equals the menu's
        /// Text, or hides the menu when none matches.
        /// </summary>
        private void InitMenuInfo(ToolStripMenuItem menuItem, List<MenuInfo> menuInfoList)
        {
            // Clearing first keeps items from piling up if the public InitVariable is called
            // again.
            menuItem.DropDownItems.Clear();

            MenuInfo currMemuInfo = null;
            // The first matching MenuInfo wins; later entries with the same name are ignored.
            foreach (MenuInfo menuInfo in menuInfoList)
            {
                if (menuInfo.MenuName == menuItem.Text)
                {
                    currMemuInfo = menuInfo;
                    break;
                }
            }


            if (currMemuInfo == null)
            {
                menuItem.Visible = false;
            }
            else
            {
                menuItem.Visible = true;

                ToolStripMenuItem newFristItem = null;
                foreach (FormulaInfo baseData in currMemuInfo.MenuBaseData)
                {
                    // Each entry is cast to FormulaInfoForShow, so an entry of any other
                    // FormulaInfo type throws here.
                    FormulaInfoForShow formulaInfo = (FormulaInfoForShow)baseData;
                    // An empty SecondName makes a clickable first-level item whose Tag is the
                    // FormulaName that gets inserted. The item also becomes the current parent for
                    // the check below.
                    if (formulaInfo.SecondName == "")
                    {
                        string itemText = formulaInfo.Remark.IsBlank() ? formulaInfo.FristName : formulaInfo.FristName + "(" + formulaInfo.Remark + ")";
                        newFristItem = new ToolStripMenuItem(itemText);
                        newFristItem.Tag = formulaInfo.FormulaName;
                        menuItem.DropDownItems.Add(newFristItem);
                        newFristItem.Click += new System.EventHandler(this.item_Click);
                    }
                    else
                    {
                        // Grouping works only when entries with the same FristName sit next to
                        // each other. For example, (A,b), (A,c) share one "A" parent, while (A,b),
                        // (B,d), (A,c) produce two "A" parents.
                        if (newFristItem != null)
                        {
                            // After a leaf item, the Tag is its FormulaName, so a following
                            // second-level entry reuses it only if that FormulaName equals its
                            // FristName. Otherwise a new parent is made.
                            if (newFristItem.Tag.ToString() != formulaInfo.FristName)
                            {
                                newFristItem = null;
                            }
                        }

                        if (newFristItem == null)
                        {
                            // Group parents get FristName as Tag and no Click handler, so clicking
                            // one inserts nothing.
                            newFristItem = new ToolStripMenuItem(formulaInfo.FristName);
                            newFristItem.Tag = formulaInfo.FristName;
                            menuItem.DropDownItems.Add(newFristItem);
                        }


                        // The menu shows the remark in brackets, so SecondName "b" with Remark "r"
                        // displays "b(r)", but clicking inserts the FormulaName from the Tag, not
                        // this text.
                        string itemText = formulaInfo.Remark.IsBlank() ? formulaInfo.SecondName : formulaInfo.SecondName + "(" + formulaInfo.Remark + ")";
                        ToolStripMenuItem newSecondItem = new ToolStripMenuItem(itemText);
                        newSecondItem.Tag = formulaInfo.FormulaName;
                        newSecondItem.Click += new System.EventHandler(this.item_Click);
                        newFristItem.DropDownItems.Add(newSecondItem);
                    }
                }
            }
        }

        #region 方法
        /// <summary>
        /// Calls the base class first, then detaches the handlers; any exception while detaching is
        /// swallowed so teardown continues.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            try
            {
                this.RemoveAllEvent();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Removing a new delegate for the same method and target detaches the one added in
        /// InitializeComponent, because delegates compare equal on target and method.
        /// </summary>
        private void RemoveAllEvent()
        {
            this.toolStripMenuItemAdd.Click -= new System.EventHandler(this.tspAdd_Click);
            this.toolStripMenuItemMinus.Click -= new System.EventHandler(this.tspMinus_Click);
            this.toolStripMenuItemMultiply.Click -= new System.EventHandler(this.tspMultiply_Click);
            this.toolStripMenuItemDivide.Click -= new System.EventHandler(this.tspDivide_Click);
            this.toolStripMenuItemLeftBracket.Click -= new System.EventHandler(this.tspLeftBracket_Click);
            this.toolStripMenuItemRightBracket.Click -= new System.EventHandler(this.tspRightBracket_Click);
            this.c1BtnOK.Click -= new System.EventHandler(this.c1BtnOK_Click);
            this.Load -= new System.EventHandler(this.FormEditFormula_Load); 
        }
        #endregion

        #region 事件
        private void FormEditFormula_Load(object sender, EventArgs e)
        {
            List<string> systemParameterList = new List<string>();
            foreach (string itemName in systemParameterList)
            {
                ToolStripMenuItem menuItem = new ToolStripMenuItem(itemName);
                this.toolStripMenuItemSystem.DropDownItems.Add(menuItem);
            }
        }

        /// <summary>
        /// 加号加入计算公式
        /// </summary>
        private void tspAdd_Click(object sender, EventArgs e)
        {
            // Inserts at SelectionStart without replacing selected text, trims outer spaces, then
            // puts the caret at the end. For example, "a b" with the caret at 1 becomes "a+ b"
            // with the caret at 4, so the next token goes to the end, not after the "+".
            this.txtFormula.Text = this.txtFormula.Text.Insert(this.txtFormula.SelectionStart, "+").Trim();
            this.txtFormula.SelectionStart = this.txtFormula.Text.Length;
        }

        /// <summary>
        /// 减号加入计算公式
        /// </summary>
        private void tspMinus_Click(object sender, EventArgs e)
        {
            this.txtFormula.Text = this.txtFormula.Text.Insert(this.txtFormula.SelectionStart, "-").Trim();
            this.txtFormula.SelectionStart = this.txtFormula.Text.Length;
        }

        /// <summary>
        /// 乘号加入计算公式
        /// </summary>
        private void tspMultiply_Click(object sender, EventArgs e)
        {
            this.txtFormula.Text = this.txtFormula.Text.Insert(this.txtFormula.SelectionStart, "*").Trim();
            this.txtFormula.SelectionStart = this.txtFormula.Text.Length;
        }

        /// <summary>
        /// 除号加入计算公式
        /// </summary>
        private void tspDivide_Click(object sender, EventArgs e)
        {
            this.txtFormula.Text = this.txtFormula.Text.Insert(this.txtFormula.SelectionStart, "/").Trim();
            this.txtFormula.SelectionStart = this.txtFormula.Text.Length;
        }

        /// <summary>
        /// 左括号加入计算公式
        /// </summary>
        private void tspLeftBracket_Click(object sender, EventArgs e)
        {
            this.txtFormula.Text = this.txtFormula.Text.Insert(this.txtFormula.SelectionStart, "(").Trim();
            this.txtFormula.SelectionStart = this.txtFormula.Text.Length;
        }

        /// <summary>
        /// 右括号加入计算公式
        /// </summary>
        private void tspRightBracket_Click(object sender, EventArgs e)
        {
            this.txtFormula.Text = this.txtFormula.Text.Insert(this.txtFormula.SelectionStart, ")").Trim();
            this.txtFormula.SelectionStart = this.txtFormula.Text.Length;
        }

        /// <summary>
        /// 确认
        /// </summary>
        private void c1BtnOK_Click(object sender, EventArgs e)
        {
            // Trims before storing so Formula has no leading or trailing spaces, then sets the
            // flag and DialogResult before closing so a ShowDialog caller sees OK.
            m_formula = this.txtFormula.Text.Trim();
            m_isSaved = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void item_Click(object sender, EventArgs e)
        {
            // Only leaf items carry this handler, and each has a FormulaName Tag, which is
            // inserted the same way as the operator symbols.
            ToolStripMenuItem menuItem = (sender as ToolStripMenuItem);
            this.txtFormula.Text = this.txtFormula.Text.Insert(this.txtFormula.SelectionStart, menuItem.Tag.ToString()).Trim();
            this.txtFormula.SelectionStart = this.txtFormula.Text.Length;
        }
        #endregion


    }
}
