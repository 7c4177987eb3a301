/*
 * A dialog for editing one formula string, typed by hand or built from menu clicks that insert
 * operators and variable names at the caret. The constructor loads the starting text and the
 * formula type, then InitVariable asks CommonVariable for menu data and InitMenuInfo turns it into
 * the two variable drop-downs. Each insert handler rebuilds the text with String.Insert, trims it
 * and moves the caret to the end. The OK handler is the only place that writes the result fields,
 * which callers read through IsSaved and Formula after the dialog closes.
 */
namespace UI.Resource.TypicalCostLib
{
    using Base.BaseData;
    using Base.CustomControls;
    using C1.Win.C1Ribbon;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using UI.Resource.TypicalCostLib.FormulaCheck;

    /// <summary>
    /// Results leave the form only through the IsSaved and Formula properties, so a caller must
    /// show it and then check IsSaved before using Formula.
    /// </summary>
    public class FormEditFormula : C1RibbonForm
    {
        private C1ButtonExtendOK c1BtnOK;
        private IContainer components = null;
        private bool m_isSaved = false;
        /// <summary>
        /// Dereferenced only when the formula type is COLLECT_FEE, so for other types a null value
        /// here causes no error in this class.
        /// </summary>
        private CommonVariable m_commonVariable;
        private string m_formula;
        private FormulaType m_formulaType;
        /// <summary>
        /// Passed to GetCollectFeeMenuInfo to choose which menu data is loaded for the variable
        /// menus.
        /// </summary>
        private string m_tableName = "";
        private DefineEnum.ProjectType m_projectType = DefineEnum.ProjectType.UNKNOW_TYPE;
        private DefineEnum.SoftType m_softType = DefineEnum.SoftType.UNKNOW_TYPE;
        private List<string> m_systemParameterList = new List<string>();
        private List<string> m_tableParameterList = new List<string>();
        private List<string> m_totalFeeColumnList = new List<string>();
        private DefineEnum.SubProjectType m_subProjectType = DefineEnum.SubProjectType.UNKNOW_TYPE;
        private Label lbAccountDepict;
        private MenuStrip menuStripTool;
        private Panel panel1;
        private Panel panel2;
        public TextBox txtFormula;
        private ToolStripMenuItem toolStripMenuItemAdd;
        private ToolStripMenuItem toolStripMenuItemCollectFee;
        private ToolStripMenuItem toolStripMenuItemDivide;
        private ToolStripMenuItem toolStripMenuItemLeftBracket;
        private ToolStripMenuItem toolStripMenuItemMinus;
        private ToolStripMenuItem toolStripMenuItemMultiply;
        private ToolStripMenuItem toolStripMenuItemRightBracket;
        private ToolStripMenuItem toolStripMenuItemTable;

        /// <summary>
        /// A null formula works because a WinForms TextBox turns a null Text into an empty string,
        /// so the Length read below gives 0.
        /// </summary>
        public FormEditFormula(CommonVariable commonVar, FormulaType formulaType, string formula, string tableName = "")
        {
            this.InitializeComponent();
            this.txtFormula.Text = formula;
            // The caret is placed at the end so the first menu insert appends instead of prefixing
            // the existing formula.
            this.txtFormula.SelectionStart = this.txtFormula.Text.Length;
            this.m_commonVariable = commonVar;
            this.m_formulaType = formulaType;
            // A null table name keeps the empty-string default, so GetCollectFeeMenuInfo never
            // receives null from here.
            if (tableName != null)
            {
                this.m_tableName = tableName;
            }
            // Must follow InitializeComponent, because InitMenuInfo reads the menu captions set
            // there.
            this.InitVariable();
        }

        private void c1BtnOK_Click(object sender, EventArgs e)
        {
            // The formula is stored trimmed and only on OK; closing any other way leaves Formula
            // null and IsSaved false.
            this.m_formula = this.txtFormula.Text.Trim();
            this.m_isSaved = true;
            // On a modal form, setting DialogResult ends ShowDialog, and the Close call also
            // closes the form when it is shown modelessly.
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs on first show, after the constructor has already built both variable menus.
        /// </summary>
        private void FormEditFormula_Load(object sender, EventArgs e)
        {
            List<string> totalFeeColumnList = new List<string>();
            // The list is created empty just above, so this loop adds no items.
            foreach (string str in totalFeeColumnList)
            {
                ToolStripMenuItem item;
                item = new ToolStripMenuItem(str);
                this.toolStripMenuItemCollectFee.DropDownItems.Add(item);
            }
        }

        /// <summary>
        /// Null until OK is pressed; check IsSaved before reading it.
        /// </summary>
        public string Formula
        {
            get
            {
                return this.m_formula;
            }
        }

        /// <summary>
        /// Stacks two top-docked panels: panel1 holds the label, text box and OK button, and panel2
        /// holds the menu strip. The menu captions set here are the keys InitMenuInfo matches
        /// against MenuName. MaxLength 100 limits only typed input, and AcceptButton makes Enter
        /// run the OK handler.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormEditFormula));
            this.panel2 = new Panel();
            this.menuStripTool = new MenuStrip();
            this.toolStripMenuItemTable = new ToolStripMenuItem();
            this.toolStripMenuItemCollectFee = new ToolStripMenuItem();
            this.toolStripMenuItemAdd = new ToolStripMenuItem();
            this.toolStripMenuItemMinus = new ToolStripMenuItem();
            this.toolStripMenuItemMultiply = new ToolStripMenuItem();
            this.toolStripMenuItemDivide = new ToolStripMenuItem();
            this.toolStripMenuItemLeftBracket = new ToolStripMenuItem();
            this.toolStripMenuItemRightBracket = new ToolStripMenuItem();
            this.c1BtnOK = new C1ButtonExtendOK();
            this.txtFormula = new TextBox();
            this.lbAccountDepict = new Label();
            this.panel1 = new Panel();
            this.panel2.SuspendLayout();
            this.menuStripTool.SuspendLayout();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.panel2.Controls.Add(this.menuStripTool);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0x2a);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0x210, 0x1f);
            this.panel2.TabIndex = 11;
            this.menuStripTool.BackColor = Color.Transparent;
            this.menuStripTool.Dock = DockStyle.None;
            this.menuStripTool.Items.AddRange(new ToolStripItem[] { this.toolStripMenuItemTable, this.toolStripMenuItemCollectFee, this.toolStripMenuItemAdd, this.toolStripMenuItemMinus, this.toolStripMenuItemMultiply, this.toolStripMenuItemDivide, this.toolStripMenuItemLeftBracket, this.toolStripMenuItemRightBracket });
            this.menuStripTool.Location = new Point(0, 2);
            this.menuStripTool.Name = "menuStripTool";
            this.menuStripTool.Size = new Size(0x170, 0x18);
            this.menuStripTool.TabIndex = 0;
            this.menuStripTool.Text = "menuStrip1";
            this.toolStripMenuItemTable.Name = "toolStripMenuItemTable";
            this.toolStripMenuItemTable.Size = new Size(0x41, 20);
            this.toolStripMenuItemTable.Text = "本表变量";
            this.toolStripMenuItemCollectFee.Name = "toolStripMenuItemCollectFee";
            this.toolStripMenuItemCollectFee.Size = new Size(0x41, 20);
            this.toolStripMenuItemCollectFee.Text = "取费变量";
            this.toolStripMenuItemAdd.Name = "toolStripMenuItemAdd";
            this.toolStripMenuItemAdd.Size = new Size(0x17, 20);
            this.toolStripMenuItemAdd.Text = "+";
            this.toolStripMenuItemAdd.Click += new EventHandler(this.tspAdd_Click);
            this.toolStripMenuItemMinus.Name = "toolStripMenuItemMinus";
            this.toolStripMenuItemMinus.Size = new Size(0x17, 20);
            this.toolStripMenuItemMinus.Text = "-";
            this.toolStripMenuItemMinus.Click += new EventHandler(this.tspMinus_Click);
            this.toolStripMenuItemMultiply.Name = "toolStripMenuItemMultiply";
            this.toolStripMenuItemMultiply.Size = new Size(0x17, 20);
            this.toolStripMenuItemMultiply.Text = "*";
            this.toolStripMenuItemMultiply.Click += new EventHandler(this.tspMultiply_Click);
            this.toolStripMenuItemDivide.Name = "toolStripMenuItemDivide";
            this.toolStripMenuItemDivide.Size = new Size(0x17, 20);
            this.toolStripMenuItemDivide.Text = "/";
            this.toolStripMenuItemDivide.Click += new EventHandler(this.tspDivide_Click);
            this.toolStripMenuItemLeftBracket.Name = "toolStripMenuItemLeftBracket";
            this.toolStripMenuItemLeftBracket.Size = new Size(0x17, 20);
            this.toolStripMenuItemLeftBracket.Text = "(";
            this.toolStripMenuItemLeftBracket.Click += new EventHandler(this.tspLeftBracket_Click);
            this.toolStripMenuItemRightBracket.Name = "toolStripMenuItemRightBracket";
            this.toolStripMenuItemRightBracket.Size = new Size(0x17, 20);
            this.toolStripMenuItemRightBracket.Text = ")";
            this.toolStripMenuItemRightBracket.Click += new EventHandler(this.tspRightBracket_Click);
            this.c1BtnOK.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.c1BtnOK.Image = (Image) resources.GetObject("c1BtnOK.Image");
            this.c1BtnOK.ImageAlign = ContentAlignment.MiddleLeft;
            this.c1BtnOK.Location = new Point(0x1b9, 8);
            this.c1BtnOK.Name = "c1BtnOK";
            this.c1BtnOK.Size = new Size(0x4b, 0x17);
            this.c1BtnOK.TabIndex = 12;
            this.c1BtnOK.Text = "确定";
            this.c1BtnOK.UseVisualStyleBackColor = true;
            this.c1BtnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1BtnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1BtnOK.Click += new EventHandler(this.c1BtnOK_Click);
            this.txtFormula.Location = new Point(0x4f, 10);
            this.txtFormula.MaxLength = 100;
            this.txtFormula.Name = "txtFormula";
            this.txtFormula.Size = new Size(0x164, 0x15);
            this.txtFormula.TabIndex = 10;
            this.lbAccountDepict.AutoSize = true;
            this.lbAccountDepict.Location = new Point(12, 13);
            this.lbAccountDepict.Name = "lbAccountDepict";
            this.lbAccountDepict.Size = new Size(0x3b, 12);
            this.lbAccountDepict.TabIndex = 11;
            this.lbAccountDepict.Text = "计算公式:";
            this.panel1.Controls.Add(this.lbAccountDepict);
            this.panel1.Controls.Add(this.txtFormula);
            this.panel1.Controls.Add(this.c1BtnOK);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x210, 0x2a);
            this.panel1.TabIndex = 10;
            base.AcceptButton = this.c1BtnOK;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x210, 0x4a);
            base.Controls.Add(this.panel2);
            base.Controls.Add(this.panel1);
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.MainMenuStrip = this.menuStripTool;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormEditFormula";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "编辑计算式";
            base.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2010Blue;
            this.Load += new EventHandler(this.FormEditFormula_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.menuStripTool.ResumeLayout(false);
            this.menuStripTool.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Rebuilds one variable drop-down from the MenuInfo matching its caption. For example,
        /// entries (A,""), (B,"x"), (B,"y"), (C,"z") give a top-level leaf A, a group B holding x
        /// and y, and a group C holding z. Entry y reuses group B because that group's Tag is "B".
        /// Entry z opens a new group because "B" differs from "C".
        /// </summary>
        private void InitMenuInfo(ToolStripMenuItem menuItem, List<MenuInfo> menuInfoList)
        {
            // Clearing first keeps repeated InitVariable calls from duplicating entries.
            menuItem.DropDownItems.Clear();
            MenuInfo info = null;
            if (menuInfoList != null)
            {
                foreach (MenuInfo menuInfo in menuInfoList)
                {
                    // Only the first MenuInfo whose name equals the caption is used. Later entries
                    // with the same name are ignored.
                    if (menuInfo.MenuName == menuItem.Text)
                    {
                        info = menuInfo;
                        break;
                    }
                }
            }
            // When no MenuInfo has a MenuName equal to the menu's caption text, the whole menu is
            // hidden rather than shown empty. Renaming the caption therefore hides the menu.
            if (info == null)
            {
                menuItem.Visible = false;
            }
            else
            {
                menuItem.Visible = true;
                ToolStripMenuItem moduleMenu = null;
                foreach (Base.BaseData.FormulaInfo formulaInfo in info.MenuBaseData)
                {
                    // Each entry is cast to FormulaInfoForShow; an entry of another FormulaInfo
                    // type throws InvalidCastException here.
                    FormulaInfoForShow show = (FormulaInfoForShow) formulaInfo;
                    // An entry with an empty SecondName becomes a top-level clickable item whose
                    // Tag is the formula text to insert.
                    if (show.SecondName == "")
                    {
                        moduleMenu = new ToolStripMenuItem(show.FristName);
                        moduleMenu.Tag = show.FormulaName;
                        menuItem.DropDownItems.Add(moduleMenu);
                        moduleMenu.Click += new EventHandler(this.item_Click);
                    }
                    else
                    {
                        if (moduleMenu != null)
                        {
                            // A group menu's Tag holds its FristName, so consecutive entries with
                            // the same FristName share one submenu. The grouping relies on input
                            // order: entries for one group split by another group produce two
                            // submenus with the same caption.
                            if (moduleMenu.Tag.ToString() != show.FristName)
                            {
                                // After a top-level leaf the current item's Tag is a formula name,
                                // which usually differs from the next FristName, so a new group
                                // menu is opened rather than nesting under the leaf.
                                moduleMenu = null;
                            }
                        }
                        if (moduleMenu == null)
                        {
                            // A group header gets no Click handler, so only its children insert
                            // text.
                            moduleMenu = new ToolStripMenuItem(show.FristName);
                            moduleMenu.Tag = show.FristName;
                            menuItem.DropDownItems.Add(moduleMenu);
                        }
                        // A leaf under a group shows SecondName as its caption, but its Tag, the
                        // text that item_Click inserts, is FormulaName.
                        ToolStripMenuItem item = new ToolStripMenuItem(show.SecondName);
                        item.Tag = show.FormulaName;
                        item.Click += new EventHandler(this.item_Click);
                        moduleMenu.DropDownItems.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Both menus receive the same list. Each keeps only the MenuInfo whose MenuName equals its
        /// own caption, so one call to CommonVariable feeds both.
        /// </summary>
        public void InitVariable()
        {
            List<MenuInfo> collectFeeMenuInfoList = null;
            // Only COLLECT_FEE formulas load variable menus; every other type passes null, so both
            // variable menus end up hidden.
            if (this.m_formulaType == FormulaType.COLLECT_FEE)
            {
                collectFeeMenuInfoList = this.m_commonVariable.GetCollectFeeMenuInfo(this.m_tableName);
            }
            this.InitMenuInfo(this.toolStripMenuItemTable, collectFeeMenuInfoList);
            this.InitMenuInfo(this.toolStripMenuItemCollectFee, collectFeeMenuInfoList);
        }

        /// <summary>
        /// Becomes true only through the OK button. Closing the form another way leaves it false.
        /// </summary>
        public bool IsSaved
        {
            get
            {
                return this.m_isSaved;
            }
        }

        /// <summary>
        /// With a selection, the text is inserted at SelectionStart and the selected text stays.
        /// For example, "a+b" with the caret at 2 and Tag "X" becomes "a+Xb", and the caret moves
        /// to 4, the end.
        /// </summary>
        private void item_Click(object sender, EventArgs e)
        {
            // Inserts the item's Tag at the caret, then trims and moves the caret to the end, so a
            // later insert lands at the end of the text. Text assigned this way is not cut to
            // MaxLength, so menu inserts can exceed 100 characters.
            this.txtFormula.Text = this.txtFormula.Text.Insert(this.txtFormula.SelectionStart, (sender as ToolStripMenuItem).Tag.ToString()).Trim();
            this.txtFormula.SelectionStart = this.txtFormula.Text.Length;
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Handlers are detached after the base call; any exception during detaching is
            // swallowed so teardown goes on.
            base.OnHandleDestroyed(e);
            try
            {
                this.toolStripMenuItemAdd.Click -= new EventHandler(this.tspAdd_Click);
                this.toolStripMenuItemMinus.Click -= new EventHandler(this.tspMinus_Click);
                this.toolStripMenuItemMultiply.Click -= new EventHandler(this.tspMultiply_Click);
                this.toolStripMenuItemDivide.Click -= new EventHandler(this.tspDivide_Click);
                this.toolStripMenuItemLeftBracket.Click -= new EventHandler(this.tspLeftBracket_Click);
                this.toolStripMenuItemRightBracket.Click -= new EventHandler(this.tspRightBracket_Click);
                this.c1BtnOK.Click -= new EventHandler(this.c1BtnOK_Click);
                this.Load -= new EventHandler(this.FormEditFormula_Load);
            }
            catch (Exception)
            {
            }
        }

        private void tspAdd_Click(object sender, EventArgs e)
        {
            // Same insert-at-caret pattern as item_Click; the operator is inserted with no
            // surrounding spaces.
            this.txtFormula.Text = this.txtFormula.Text.Insert(this.txtFormula.SelectionStart, "+").Trim();
            this.txtFormula.SelectionStart = this.txtFormula.Text.Length;
        }

        /// <summary>
        /// Trim removes whitespace only at the two ends of the text. For example, "a " with the
        /// caret at 2 becomes "a /", while spaces between earlier tokens are kept.
        /// </summary>
        private void tspDivide_Click(object sender, EventArgs e)
        {
            this.txtFormula.Text = this.txtFormula.Text.Insert(this.txtFormula.SelectionStart, "/").Trim();
            this.txtFormula.SelectionStart = this.txtFormula.Text.Length;
        }

        private void tspLeftBracket_Click(object sender, EventArgs e)
        {
            this.txtFormula.Text = this.txtFormula.Text.Insert(this.txtFormula.SelectionStart, "(").Trim();
            this.txtFormula.SelectionStart = this.txtFormula.Text.Length;
        }

        private void tspMinus_Click(object sender, EventArgs e)
        {
            this.txtFormula.Text = this.txtFormula.Text.Insert(this.txtFormula.SelectionStart, "-").Trim();
            this.txtFormula.SelectionStart = this.txtFormula.Text.Length;
        }

        private void tspMultiply_Click(object sender, EventArgs e)
        {
            this.txtFormula.Text = this.txtFormula.Text.Insert(this.txtFormula.SelectionStart, "*").Trim();
            this.txtFormula.SelectionStart = this.txtFormula.Text.Length;
        }

        private void tspRightBracket_Click(object sender, EventArgs e)
        {
            this.txtFormula.Text = this.txtFormula.Text.Insert(this.txtFormula.SelectionStart, ")").Trim();
            this.txtFormula.SelectionStart = this.txtFormula.Text.Length;
        }

        /// <summary>
        /// Returns the form's own list object, so changes a caller makes to it show up in the
        /// form's list.
        /// </summary>
        public List<string> TableParameterList
        {
            get
            {
                return this.m_tableParameterList;
            }
        }
        /// <summary>
        /// Within this class only COLLECT_FEE changes behaviour. Every other type hides both
        /// variable menus and leaves just the operator and bracket buttons.
        /// </summary>
        public enum FormulaType
        {
            TOTAL_FEE,
            OTHER_FEE,
            COLLECT_FEE,
            DYNAMIC_REPORT
        }
    }
}
