/*
 * Lets the user edit a project's design fee in a dialog with a grid of fee items, a grid of
 * adjustment coefficients, and total boxes whose total price can be typed over when the custom box
 * is checked. Every handler writes straight into m_project.DesignFee4ImpMain and sets m_bModified
 * and m_project.IsEdit. An accepted grid cell edit copies the new text into the row's entity,
 * found through the row's UserData, recalculates the whole design fee with
 * DesignFeeCalculate4ImpMain, and then calls RefreshUI to reload the boxes and both grids. The add
 * and delete menu items change the entity lists and reload one grid without recalculating. OK
 * closes and keeps every edit; Cancel puts back the clone and the old edit flag when something was
 * marked modified.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

using Base.CustomControls;
using Base.BaseSetting;
using Base.BaseData;
using Data.DataAccess;
using Model.ProjectModel;
using Model.FeeTableModel;
using Business.CalculateQuantity;

namespace UI.Project.ProjectFee
{
    //设置设计费界面
    public class FormDesignFee4ImpMain : BaseC1From
    {
        #region ================枚举============
        /// <summary>
        /// Values are grid column indexes. Column 0 is hidden, so data starts at 1.
        /// </summary>
        private enum FeeTableColumn
        {
            CODE_COLUMN = 1,//编号
            NAME_COLUMN = 2,//名称
            BASE_PRICE_COLUMN = 3,//基价
            /// <summary>
            /// The constructor makes this column read-only, so its cells show the entity's
            /// TotalPrice as set by the calculation.
            /// </summary>
            TOTAL_PRICE_COLUMN = 4,//总价
            DESCRIPTION_COLUMN = 5,//备注
        }

        /// <summary>
        /// Column indexes of the rate grid. They must match the ColumnInfo layout set in
        /// InitializeComponent.
        /// </summary>
        private enum RateTableColumn
        {
            CODE_COLUMN = 1,//编号
            NAME_COLUMN = 2,//名称
            /// <summary>
            /// Edited text in this column is turned into a decimal with ToDecimal in
            /// c1FlexGrid_AfterEdit.
            /// </summary>
            RATE_COLUMN = 3,//系数
            /// <summary>
            /// Load gives this column a two-entry drop-down, and the chosen text is stored
            /// unchanged in ModulusType.
            /// </summary>
            TYPE_COLUMN = 4,//调整方式
        }
        #endregion

        #region ================变量============
        /// <summary>
        /// The two context menus are created with this container, so disposing it in Dispose
        /// disposes them too.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button buttonFee;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Panel panelMiddle;
        private System.Windows.Forms.Button buttonRate;
        private System.Windows.Forms.Panel panelButtom;
        private C1ButtonExtendCancel buttonCancel;
        private C1ButtonExtendOK buttonOk;
        /// <summary>
        /// Shows DesignFee4ImpMain.FeeAmountEntityList, one row per entity after the header row.
        /// </summary>
        private C0FlexGridExtend c1FlexGridDesignFee;
        /// <summary>
        /// Shows DesignFee4ImpMain.CoefficientEntityList, one row per entity after the header row.
        /// </summary>
        private C0FlexGridExtend c1FlexGridRate;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// The only total box the user can type in, and only while checkBoxCustom is checked; its
        /// text goes to DesignFee4ImpMain.TotalPrice.
        /// </summary>
        private C1NumericEditExtend numericEditTotalPrice;
        private C1NumericEditExtend numericEditBasePrice;
        private C1NumericEditExtend numericEditBillingAmount;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private C1NumericEditExtend numericEditRate;
        /// <summary>
        /// Mirrors DesignFee4ImpMain.IsCustom and decides whether numericEditTotalPrice is enabled.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxCustom;
        /// <summary>
        /// Attached to the rate grid on mouse down; its items add or delete a CoefficientEntity.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip menuAddRateItem;
        private System.Windows.Forms.ToolStripMenuItem menuItemAddRate;
        private System.Windows.Forms.ToolStripMenuItem menuItemDelRate;
        /// <summary>
        /// Attached to the fee grid on mouse down; its items add or delete a FeeAmountEntity.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip menuAddDesignItem;
        private System.Windows.Forms.ToolStripMenuItem menuItemAdd;
        private System.Windows.Forms.ToolStripMenuItem menuItemDelete;

        //投资估算实体
        private ProjectEntity m_project = null;
        /// <summary>
        /// Set by every handler that changes the entity; Cancel restores the snapshot only when it
        /// is true.
        /// </summary>
        private bool m_bModified = false;
        private DesignFeeEntity4ImpMain m_designFeeEntityClone = null;
        /// <summary>
        /// Written back to m_project.IsEdit on Cancel, so a cancelled session leaves the flag as
        /// the caller had it.
        /// </summary>
        private bool m_bIsEditOld = false;//打开窗口前的修改标志

        /// <summary>
        /// Holds the fee grid cell's display text from BeforeEdit; AfterEdit compares against it
        /// and clears it on an unchanged edit.
        /// </summary>
        private string m_oldValueFee;//修改前的单元格值
        /// <summary>
        /// Same role as m_oldValueFee, for the rate grid.
        /// </summary>
        private string m_oldValueRate;//修改前的单元格值
        #endregion

        #region ================窗体设计器生成的代码============
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The top-docked controls stack, from the top, as the fee button, the fee grid panel, the
        /// rate button, the rate grid panel and the totals panel. OK and Cancel sit at fixed
        /// positions below them. The rate grid's inline ColumnInfo defines five columns, which
        /// RateTableColumn indexes; the fee grid's columns come from resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDesignFee4ImpMain));
            this.buttonFee = new System.Windows.Forms.Button();
            this.panelTop = new System.Windows.Forms.Panel();
            this.c1FlexGridDesignFee = new C0FlexGridExtend();
            this.panelMiddle = new System.Windows.Forms.Panel();
            this.c1FlexGridRate = new C0FlexGridExtend();
            this.buttonRate = new System.Windows.Forms.Button();
            this.panelButtom = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxCustom = new System.Windows.Forms.CheckBox();
            this.numericEditRate = new C1NumericEditExtend();
            this.label4 = new System.Windows.Forms.Label();
            this.numericEditTotalPrice = new C1NumericEditExtend();
            this.numericEditBasePrice = new C1NumericEditExtend();
            this.numericEditBillingAmount = new C1NumericEditExtend();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonCancel = new C1ButtonExtendCancel();
            this.buttonOk = new C1ButtonExtendOK();
            this.menuAddRateItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemAddRate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDelRate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAddDesignItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridDesignFee)).BeginInit();
            this.panelMiddle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridRate)).BeginInit();
            this.panelButtom.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditTotalPrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditBasePrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditBillingAmount)).BeginInit();
            this.menuAddRateItem.SuspendLayout();
            this.menuAddDesignItem.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonFee
            // 
            this.buttonFee.BackColor = System.Drawing.Color.FromArgb(240, 245, 250);
            this.buttonFee.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonFee.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonFee.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonFee.Location = new System.Drawing.Point(0, 0);
            this.buttonFee.Name = "buttonFee";
            this.buttonFee.Size = new System.Drawing.Size(520, 23);
            this.buttonFee.TabIndex = 0;
            this.buttonFee.Text = "   计费额";
            this.buttonFee.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonFee.UseVisualStyleBackColor = false;
            this.buttonFee.Click += new System.EventHandler(this.buttonFee_Click);
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.c1FlexGridDesignFee);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 23);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(520, 149);
            this.panelTop.TabIndex = 1;
            // 
            // c1FlexGridDesignFee
            // 
            this.c1FlexGridDesignFee.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridDesignFee.BackColor = System.Drawing.Color.White;
            this.c1FlexGridDesignFee.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridDesignFee.ColumnInfo = resources.GetString("c1FlexGridDesignFee.ColumnInfo");
            this.c1FlexGridDesignFee.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridDesignFee.ExtendLastCol = true;
            this.c1FlexGridDesignFee.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridDesignFee.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridDesignFee.Name = "c1FlexGridDesignFee";
            this.c1FlexGridDesignFee.Rows.Count = 1;
            this.c1FlexGridDesignFee.Rows.DefaultSize = 20;
            this.c1FlexGridDesignFee.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridDesignFee.ShowCellLabels = true;
            this.c1FlexGridDesignFee.Size = new System.Drawing.Size(520, 149);
            this.c1FlexGridDesignFee.StyleInfo = resources.GetString("c1FlexGridDesignFee.StyleInfo");
            this.c1FlexGridDesignFee.TabIndex = 1;
            this.c1FlexGridDesignFee.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1FlexGridDesignFee_MouseDown);
            // 
            // panelMiddle
            // 
            this.panelMiddle.Controls.Add(this.c1FlexGridRate);
            this.panelMiddle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMiddle.Location = new System.Drawing.Point(0, 195);
            this.panelMiddle.Name = "panelMiddle";
            this.panelMiddle.Size = new System.Drawing.Size(520, 191);
            this.panelMiddle.TabIndex = 3;
            // 
            // c1FlexGridRate
            // 
            this.c1FlexGridRate.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridRate.BackColor = System.Drawing.Color.White;
            this.c1FlexGridRate.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridRate.ColumnInfo = "5,1,0,0,0,100,Columns:0{Width:28;}\t1{Width:50;Name:\"Code\";Caption:\"编号\";}\t2{Name:\"Name\";Caption:\"名称\";}\t3{Name:\"Rate\";Caption:\"系数\";}\t4{Name:\"ModulusType\";Caption:\"类型\";}\t";
            this.c1FlexGridRate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridRate.ExtendLastCol = true;
            this.c1FlexGridRate.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridRate.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridRate.Name = "c1FlexGridRate";
            this.c1FlexGridRate.Rows.Count = 1;
            this.c1FlexGridRate.Rows.DefaultSize = 20;
            this.c1FlexGridRate.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridRate.ShowCellLabels = true;
            this.c1FlexGridRate.Size = new System.Drawing.Size(520, 191);
            this.c1FlexGridRate.StyleInfo = resources.GetString("c1FlexGridRate.StyleInfo");
            this.c1FlexGridRate.TabIndex = 1;
            this.c1FlexGridRate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1FlexGridRate_MouseDown);
            // 
            // buttonRate
            // 
            this.buttonRate.BackColor = System.Drawing.Color.FromArgb(240, 245, 250);
            this.buttonRate.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonRate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonRate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonRate.Location = new System.Drawing.Point(0, 172);
            this.buttonRate.Name = "buttonRate";
            this.buttonRate.Size = new System.Drawing.Size(520, 23);
            this.buttonRate.TabIndex = 2;
            this.buttonRate.Text = "   系数";
            this.buttonRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonRate.UseVisualStyleBackColor = false;
            this.buttonRate.Click += new System.EventHandler(this.buttonRate_Click);
            // 
            // panelButtom
            // 
            this.panelButtom.Controls.Add(this.groupBox1);
            this.panelButtom.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelButtom.Location = new System.Drawing.Point(0, 386);
            this.panelButtom.Name = "panelButtom";
            this.panelButtom.Size = new System.Drawing.Size(520, 178);
            this.panelButtom.TabIndex = 4;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.checkBoxCustom);
            this.groupBox1.Controls.Add(this.numericEditRate);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.numericEditTotalPrice);
            this.groupBox1.Controls.Add(this.numericEditBasePrice);
            this.groupBox1.Controls.Add(this.numericEditBillingAmount);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(514, 171);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "工程计费额(元)";
            // 
            // checkBoxCustom
            // 
            this.checkBoxCustom.AutoSize = true;
            this.checkBoxCustom.Location = new System.Drawing.Point(421, 140);
            this.checkBoxCustom.Name = "checkBoxCustom";
            this.checkBoxCustom.Size = new System.Drawing.Size(84, 16);
            this.checkBoxCustom.TabIndex = 13;
            this.checkBoxCustom.Text = "是否自定义";
            this.checkBoxCustom.UseVisualStyleBackColor = true;
            this.checkBoxCustom.CheckedChanged += new System.EventHandler(this.checkBoxCustom_CheckedChanged);
            // 
            // numericEditRate
            // 
            this.numericEditRate.BorderColor = System.Drawing.Color.FromArgb(177, 187, 214);
            this.numericEditRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numericEditRate.Calculator.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.numericEditRate.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditRate.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditRate.Enabled = false;
            this.numericEditRate.Location = new System.Drawing.Point(109, 99);
            this.numericEditRate.Name = "numericEditRate";
            this.numericEditRate.Size = new System.Drawing.Size(307, 19);
            this.numericEditRate.TabIndex = 11;
            this.numericEditRate.Tag = null;
            this.numericEditRate.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditRate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(26, 102);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(71, 12);
            this.label4.TabIndex = 10;
            this.label4.Text = "系      数:";
            // 
            // numericEditTotalPrice
            // 
            this.numericEditTotalPrice.BorderColor = System.Drawing.Color.FromArgb(177, 187, 214);
            this.numericEditTotalPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numericEditTotalPrice.Calculator.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.numericEditTotalPrice.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditTotalPrice.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditTotalPrice.Location = new System.Drawing.Point(109, 137);
            this.numericEditTotalPrice.Name = "numericEditTotalPrice";
            this.numericEditTotalPrice.Size = new System.Drawing.Size(307, 19);
            this.numericEditTotalPrice.TabIndex = 9;
            this.numericEditTotalPrice.Tag = null;
            this.numericEditTotalPrice.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditTotalPrice.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            // 
            // numericEditBasePrice
            // 
            this.numericEditBasePrice.BorderColor = System.Drawing.Color.FromArgb(177, 187, 214);
            this.numericEditBasePrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numericEditBasePrice.Calculator.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.numericEditBasePrice.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditBasePrice.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditBasePrice.Enabled = false;
            this.numericEditBasePrice.Location = new System.Drawing.Point(109, 61);
            this.numericEditBasePrice.Name = "numericEditBasePrice";
            this.numericEditBasePrice.Size = new System.Drawing.Size(307, 19);
            this.numericEditBasePrice.TabIndex = 8;
            this.numericEditBasePrice.Tag = null;
            this.numericEditBasePrice.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditBasePrice.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            // 
            // numericEditBillingAmount
            // 
            this.numericEditBillingAmount.BorderColor = System.Drawing.Color.FromArgb(177, 187, 214);
            this.numericEditBillingAmount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numericEditBillingAmount.Calculator.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.numericEditBillingAmount.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditBillingAmount.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditBillingAmount.Enabled = false;
            this.numericEditBillingAmount.Location = new System.Drawing.Point(109, 23);
            this.numericEditBillingAmount.Name = "numericEditBillingAmount";
            this.numericEditBillingAmount.Size = new System.Drawing.Size(307, 19);
            this.numericEditBillingAmount.TabIndex = 7;
            this.numericEditBillingAmount.Tag = null;
            this.numericEditBillingAmount.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditBillingAmount.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 140);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "设计费合计:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(26, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "设计费基价:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(26, 26);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(71, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "计  费  额:";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new System.Drawing.Point(386, 567);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 12;
            this.buttonCancel.Text = "取 消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonOk.Image = ((System.Drawing.Image)(resources.GetObject("buttonOk.Image")));
            this.buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOk.Location = new System.Drawing.Point(305, 567);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 25);
            this.buttonOk.TabIndex = 11;
            this.buttonOk.Text = "确 定";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOk.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // menuAddRateItem
            // 
            this.menuAddRateItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemAddRate,
            this.menuItemDelRate});
            this.menuAddRateItem.Name = "materialDetailMenuStrip";
            this.menuAddRateItem.Size = new System.Drawing.Size(95, 48);
            // 
            // menuItemAddRate
            // 
            this.menuItemAddRate.Name = "menuItemAddRate";
            this.menuItemAddRate.ShowShortcutKeys = false;
            this.menuItemAddRate.Size = new System.Drawing.Size(94, 22);
            this.menuItemAddRate.Text = "新增";
            this.menuItemAddRate.Click += new System.EventHandler(this.menuItemAddRate_Click);
            // 
            // menuItemDelRate
            // 
            this.menuItemDelRate.Name = "menuItemDelRate";
            this.menuItemDelRate.Size = new System.Drawing.Size(94, 22);
            this.menuItemDelRate.Text = "删除";
            this.menuItemDelRate.Click += new System.EventHandler(this.menuItemDelRate_Click);
            // 
            // menuAddDesignItem
            // 
            this.menuAddDesignItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemAdd,
            this.menuItemDelete});
            this.menuAddDesignItem.Name = "materialDetailMenuStrip";
            this.menuAddDesignItem.Size = new System.Drawing.Size(95, 48);
            // 
            // menuItemAdd
            // 
            this.menuItemAdd.Name = "menuItemAdd";
            this.menuItemAdd.ShowShortcutKeys = false;
            this.menuItemAdd.Size = new System.Drawing.Size(94, 22);
            this.menuItemAdd.Text = "新增";
            this.menuItemAdd.Click += new System.EventHandler(this.menuItemAdd_Click);
            // 
            // menuItemDelete
            // 
            this.menuItemDelete.Name = "menuItemDelete";
            this.menuItemDelete.Size = new System.Drawing.Size(94, 22);
            this.menuItemDelete.Text = "删除";
            this.menuItemDelete.Click += new System.EventHandler(this.menuItemDelete_Click);
            // 
            // FormDesignFee4ImpMain
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(520, 593);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.panelButtom);
            this.Controls.Add(this.panelMiddle);
            this.Controls.Add(this.buttonRate);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.buttonFee);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDesignFee4ImpMain";
            this.ShowInTaskbar = false;
            this.Text = "设置设计费";
            this.Load += new System.EventHandler(this.FormDesignFee4ImpMain_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormDesignFee4ImpMain_Paint);
            this.panelTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridDesignFee)).EndInit();
            this.panelMiddle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridRate)).EndInit();
            this.panelButtom.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditTotalPrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditBasePrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditBillingAmount)).EndInit();
            this.menuAddRateItem.ResumeLayout(false);
            this.menuAddDesignItem.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region ================构造============
        /// <summary>
        /// projectEntity and its DesignFee4ImpMain are dereferenced here, so neither may be null.
        /// </summary>
        public FormDesignFee4ImpMain(ProjectEntity projectEntity)
        {
            this.InitializeComponent();

            this.m_project = projectEntity;
            // Kept before any change so Cancel can put the flag back.
            this.m_bIsEditOld = this.m_project.IsEdit;
            // The clone is taken before any grid or total edit and is the only snapshot that
            // Cancel can restore. It must stay a separate object, because the editors write
            // straight into m_project.DesignFee4ImpMain.
            this.m_designFeeEntityClone = this.m_project.DesignFee4ImpMain.Clone() as DesignFeeEntity4ImpMain;

            // Both sections start visible, so both buttons start with the same icon that
            // ChangePanelHeight uses for that state.
            this.buttonFee.Image = SystemPath.ImageList1616.Images["16-16-隐藏.png"];
            this.buttonRate.Image = SystemPath.ImageList1616.Images["16-16-隐藏.png"];
            this.Icon = SystemPath.FormIcon;
            this.StartPosition = FormStartPosition.CenterScreen;
            //列不允许更改
            this.c1FlexGridDesignFee.Cols[(int)FeeTableColumn.TOTAL_PRICE_COLUMN].AllowEditing = false;
            //隐藏列
            this.c1FlexGridDesignFee.Cols[0].Visible = false;
            // Column 0 is the narrow row-header column, which is hidden in both grids.
            this.c1FlexGridRate.Cols[0].Visible = false;

            // Sorting is turned off because the row order mirrors the entity lists and the
            // generated item codes.
            this.c1FlexGridDesignFee.AllowSorting = AllowSortingEnum.None;
            this.c1FlexGridRate.AllowSorting = AllowSortingEnum.None;

            // The base price, billing amount and rate boxes only show calculated values. The total
            // price box is left writable, and RefreshUI enables it only in custom mode.
            this.numericEditTotalPrice.ReadOnly = false;
            this.numericEditBasePrice.ReadOnly = true;
            this.numericEditBillingAmount.ReadOnly = true;
            this.numericEditRate.ReadOnly = true;

            this.menuItemAddRate.Image = Base.BaseSetting.SystemPath.ImageList1616.Images["16-16-新增.png"];
            this.menuItemDelRate.Image = Base.BaseSetting.SystemPath.ImageList1616.Images["16-16-删除.png"];

            this.menuItemAdd.Image = Base.BaseSetting.SystemPath.ImageList1616.Images["16-16-新增.png"];
            this.menuItemDelete.Image = Base.BaseSetting.SystemPath.ImageList1616.Images["16-16-删除.png"];
        }
        #endregion

        #region ================窗体Load事件============
        //界面载入
        private void FormDesignFee4ImpMain_Load(object sender, EventArgs e)
        {
            // The grids are filled before the combo lists and edit handlers are attached, so
            // loading rows runs no edit logic.
            this.RefreshUI();

            // An empty string leaves the base price column without a drop-down, so the formula is
            // typed as free text.
            this.c1FlexGridDesignFee.Cols[(int)FeeTableColumn.BASE_PRICE_COLUMN].ComboList = this.GetBasePriceColumnComboList();//设置combolist
            // The combo list is pipe-separated; each entry is one choice for the adjustment type.
            this.c1FlexGridRate.Cols[(int)RateTableColumn.TYPE_COLUMN].ComboList = "连加|连乘";

            // Both grids share the same BeforeEdit and AfterEdit handlers, which tell the grids
            // apart by control name.
            this.c1FlexGridDesignFee.BeforeEdit += new RowColEventHandler(this.c1FlexGrid_BeforeEdit);
            this.c1FlexGridDesignFee.AfterEdit += new RowColEventHandler(this.c1FlexGrid_AfterEdit);
            this.c1FlexGridRate.BeforeEdit += new RowColEventHandler(this.c1FlexGrid_BeforeEdit);
            this.c1FlexGridRate.AfterEdit += new RowColEventHandler(this.c1FlexGrid_AfterEdit);
            // This handler is attached only after the first RefreshUI, so filling
            // numericEditTotalPrice on load does not run the handler and set m_bModified.
            this.numericEditTotalPrice.TextChanged += new EventHandler(this.numericEditTotalPrice_TextChanged);
        }

        //刷新界面,显示
        private void RefreshUI()
        {
            //费用信息
            this.numericEditTotalPrice.Value = this.m_project.DesignFee4ImpMain.TotalPrice;
            // Once Load has attached TextChanged, the total price assignment just above runs
            // numericEditTotalPrice_TextChanged whenever the shown text changes. That handler
            // writes the text back into TotalPrice and sets the modified flags.
            this.numericEditBasePrice.Value = this.m_project.DesignFee4ImpMain.BasePrice;
            this.numericEditBillingAmount.Value = this.m_project.DesignFee4ImpMain.BillingAmount;
            this.numericEditRate.Value = this.m_project.DesignFee4ImpMain.Rate;
            // CheckedChanged is wired in InitializeComponent, so this assignment runs
            // checkBoxCustom_CheckedChanged whenever it changes the box's state, and that handler
            // also sets m_bModified and m_project.IsEdit.
            this.checkBoxCustom.Checked = this.m_project.DesignFee4ImpMain.IsCustom;

            // The total price box can be edited only in custom mode. Otherwise it shows the
            // calculated value.
            if (this.checkBoxCustom.Checked)
            {
                this.numericEditTotalPrice.Enabled = true;
            }
            else
            {
                this.numericEditTotalPrice.Enabled = false;
            }

            // Both grids are rebuilt from the entity lists on every refresh, so any row objects or
            // selection taken before this call are replaced.
            this.LoadDesignFeeTable();//设计费用表
            this.LoadRateTable();//专业调整系数表
        }

        /// <summary>
        /// 得到工程计费额列comboList
        /// </summary>
        /// <returns></returns>
        private string GetBasePriceColumnComboList()
        {
            // Each early return below gives an empty list, which leaves the base price column as
            // plain text.
            string comboList = "";

            // The list is built only when SoftType is PROJECT_IMPMAIN and the project type is not
            // MAIN.
            if (this.m_project.BaseInfo.SoftType != Base.BaseData.DefineEnum.SoftType.PROJECT_IMPMAIN) return "";//只在独立装置编制设计费系统里面使用

            if (this.m_project.BaseInfo.ProjectPropertyInfo.ProjectType == Base.BaseData.DefineEnum.ProjectType.MAIN) return "";

            XmlDocumentExtend xmlParameterSetting = new XmlDocumentExtend();
            // Reads the parameter file from SystemPath.SystemParameterPath; if loading fails, the
            // empty list is returned.
            if (!xmlParameterSetting.Load(SystemPath.SystemParameterPath, false)) return "";//加载参数设置文件
            XmlNodeExtend rootNode = xmlParameterSetting.GetRootNode();
            if (rootNode == null) return "";

            XmlNodeExtend reportNode = null;
            // Because MAIN already returned above, only IMP can reach the first branch. Every
            // other project type reads the "MAIN" node.
            if (this.m_project.BaseInfo.ProjectPropertyInfo.ProjectType == Base.BaseData.DefineEnum.ProjectType.IMP)
            {
                reportNode = rootNode.GetFirstChildByName("IMP");
            }
            else
            {
                reportNode = rootNode.GetFirstChildByName("MAIN");
            }
            // A missing IMP or MAIN node gives the empty list.
            if (reportNode == null) return "";

            // The "PROJECT" child is used without a null check. Each of its children adds the
            // value of its "名称" attribute.
            XmlNodeExtend projectNode = reportNode.GetFirstChildByName("PROJECT");
            // With children named A and B, the result is "A|B|", with a trailing separator after
            // the last name.
            foreach (XmlNodeExtend childNode in projectNode.GetChildren())
            {
                comboList += childNode.GetAttribute("名称") + "|";
            }

            return comboList;
        }

        //载入设计费用表
        private void LoadDesignFeeTable()
        {
            // BeginUpdate and EndUpdate stop the grid from redrawing while all rows are rebuilt.
            this.c1FlexGridDesignFee.BeginUpdate();
            // Setting the count to 1 keeps only the fixed header row. Rows.Count++ returns the old
            // count, which is the index of the new row. With one header row, the first entity goes
            // to row 1, the second to row 2.
            this.c1FlexGridDesignFee.Rows.Count = 1;

            int rowIndex = 0;
            foreach (FeeAmountEntity feeAmountEntity in this.m_project.DesignFee4ImpMain.FeeAmountEntityList)
            {
                rowIndex = this.c1FlexGridDesignFee.Rows.Count++;

                // UserData links each row to its entity. AfterEdit and the delete menu items rely
                // on it to find the entity to update or remove.
                this.c1FlexGridDesignFee.Rows[rowIndex].UserData = feeAmountEntity;
                this.c1FlexGridDesignFee.Rows[rowIndex][(int)FeeTableColumn.CODE_COLUMN] = feeAmountEntity.Code;
                this.c1FlexGridDesignFee.Rows[rowIndex][(int)FeeTableColumn.NAME_COLUMN] = feeAmountEntity.Name;
                // The cell shows the formula text, which is what the combo list built by
                // GetBasePriceColumnComboList offers.
                this.c1FlexGridDesignFee.Rows[rowIndex][(int)FeeTableColumn.BASE_PRICE_COLUMN] = feeAmountEntity.BasePriceFormula;
                this.c1FlexGridDesignFee.Rows[rowIndex][(int)FeeTableColumn.TOTAL_PRICE_COLUMN] = feeAmountEntity.TotalPrice;
                this.c1FlexGridDesignFee.Rows[rowIndex][(int)FeeTableColumn.DESCRIPTION_COLUMN] = feeAmountEntity.Description;
            }

            // Row order here follows the order of FeeAmountEntityList, which is why sorting is
            // turned off.
            this.c1FlexGridDesignFee.EndUpdate();
        }

        //载入专业调整系数表
        private void LoadRateTable()
        {
            this.c1FlexGridRate.BeginUpdate();
            // The count is reset to the header row only, as in LoadDesignFeeTable. Each row
            // carries its CoefficientEntity in UserData.
            this.c1FlexGridRate.Rows.Count = 1;

            int rowIndex = 0;
            foreach (CoefficientEntity coefficientInfo in this.m_project.DesignFee4ImpMain.CoefficientEntityList)
            {
                rowIndex = this.c1FlexGridRate.Rows.Count++;

                this.c1FlexGridRate.Rows[rowIndex].UserData = coefficientInfo;
                this.c1FlexGridRate.Rows[rowIndex][(int)RateTableColumn.CODE_COLUMN] = coefficientInfo.Code;
                this.c1FlexGridRate.Rows[rowIndex][(int)RateTableColumn.NAME_COLUMN] = coefficientInfo.Name;
                // Rate is written as a decimal; AfterEdit reads it back from the display text.
                this.c1FlexGridRate.Rows[rowIndex][(int)RateTableColumn.RATE_COLUMN] = coefficientInfo.Rate;
                this.c1FlexGridRate.Rows[rowIndex][(int)RateTableColumn.TYPE_COLUMN] = coefficientInfo.ModulusType;
            }

            this.c1FlexGridRate.EndUpdate();
        }

        /// <summary>
        /// 创建背景图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormDesignFee4ImpMain_Paint(object sender, PaintEventArgs e)
        {
            // Paint is wired only to this form, so sender is this form.
            Form form = sender as Form;
            // Paints a vertical gradient over the whole client area.
            ColorStyle.SetBackground(form.ClientRectangle, System.Drawing.Drawing2D.LinearGradientMode.Vertical, e);
        }
        #endregion        

        #region ==============表格编辑============
        /// <summary>
        /// Saves the cell's display text before editing, separately for each grid, so AfterEdit can
        /// tell whether the value really changed. Row 0 is the header row and is skipped.
        /// </summary>
        private void c1FlexGrid_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Row <= 0) return;
            C1FlexGrid flexGrid = sender as C1FlexGrid;
            // Any grid not named "c1FlexGridDesignFee" is treated as the rate grid.
            if (flexGrid.Name.Equals("c1FlexGridDesignFee"))
            {
                this.m_oldValueFee = flexGrid.GetDataDisplay(e.Row, e.Col);
            }
            else
            {
                this.m_oldValueRate = flexGrid.GetDataDisplay(e.Row, e.Col);
            }
        }

        //修改当前栏内容
        private void c1FlexGrid_AfterEdit(object sender, RowColEventArgs e)
        {
            // Header row edits are ignored. The sender is told apart by control name, so the grid
            // names must stay "c1FlexGridDesignFee" and any other name for the rate grid.
            if (e.Row <= 0) return;
            C1FlexGrid flexGrid = sender as C1FlexGrid;
            // The display text, not the raw cell value, is used both for the change check and for
            // writing into the entity.
            string editValue = flexGrid.GetDataDisplay(e.Row, e.Col);

            if (flexGrid.Name.Equals("c1FlexGridDesignFee"))
            {
                // An edit that leaves the display text as it was captured in BeforeEdit is
                // ignored, so no recalculation runs. Rows with no entity in UserData are ignored
                // too. The stored old value is then cleared.
                if (editValue.Equals(this.m_oldValueFee)
                    || flexGrid.Rows[e.Row].UserData == null)
                {
                    // Clearing the stored text means a later AfterEdit with no matching BeforeEdit
                    // is compared against an empty string.
                    this.m_oldValueFee = "";
                    return;
                }
            }
            else
            {
                if (editValue.Equals(this.m_oldValueRate)
                    || flexGrid.Rows[e.Row].UserData == null)
                {
                    this.m_oldValueRate = "";
                    return;
                }
            }

            //实体数据赋值
            if (flexGrid.Name.Equals("c1FlexGridDesignFee"))
            {
                // UserData was set in LoadDesignFeeTable, so for fee grid rows this is the
                // FeeAmountEntity shown on the row.
                FeeAmountEntity feeAmountInfo = flexGrid.Rows[e.Row].UserData as FeeAmountEntity;
                switch (e.Col)
                {
                    case (int)FeeTableColumn.CODE_COLUMN:
                        feeAmountInfo.Code = editValue;
                        break;
                    case (int)FeeTableColumn.NAME_COLUMN:
                        feeAmountInfo.Name = editValue;
                        break;
                    case (int)FeeTableColumn.BASE_PRICE_COLUMN:
                        feeAmountInfo.BasePriceFormula = editValue;
                        break;
                    case (int)FeeTableColumn.TOTAL_PRICE_COLUMN:
                        // Reached only if the column's AllowEditing is changed, since the
                        // constructor makes it read-only.
                        feeAmountInfo.TotalPrice = editValue.ToDecimal();
                        break;
                    case (int)FeeTableColumn.DESCRIPTION_COLUMN:
                        feeAmountInfo.Description = editValue;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // UserData was set in LoadRateTable, so for rate grid rows this is the
                // CoefficientEntity shown on the row.
                CoefficientEntity coefficientInfo = flexGrid.Rows[e.Row].UserData as CoefficientEntity;
                switch (e.Col)
                {
                    case (int)RateTableColumn.CODE_COLUMN:
                        coefficientInfo.Code = editValue;
                        break;
                    case (int)RateTableColumn.NAME_COLUMN:
                        coefficientInfo.Name = editValue;
                        break;
                    case (int)RateTableColumn.RATE_COLUMN:
                        coefficientInfo.Rate = editValue.ToDecimal();
                        break;
                    case (int)RateTableColumn.TYPE_COLUMN:
                        // The chosen text is stored unchanged, so ModulusType holds one of the
                        // combo entries or any text typed in.
                        coefficientInfo.ModulusType = editValue;
                        break;
                    default:
                        break;
                }
            }

            // The flags are set before the recalculation, so Cancel can still restore the snapshot
            // once the calculation has changed the totals.
            this.m_bModified = true;
            this.m_project.IsEdit = true;//修改标志         
            // Each accepted cell edit recalculates the whole design fee on the project. RefreshUI
            // then shows the new total, base price, billing amount and rate, and reloads both
            // grids from the entities.
            DesignFeeCalculate4ImpMain calculate = new DesignFeeCalculate4ImpMain(this.m_project);
            calculate.Calculate();
            this.RefreshUI();

            //表格当前游标
            if (e.Row < flexGrid.Rows.Count)
            {
                // RefreshUI rebuilt the rows and reset the cursor, so the edited row is selected
                // again by index when it still exists.
                flexGrid.Row = e.Row;
            }
        }
        #endregion        

        #region ================控件事件============
        //总价修改
        private void numericEditTotalPrice_TextChanged(object sender, EventArgs e)
        {
            // Text is read rather than Value, and blank text is treated as 0, so clearing the box
            // stores a total of 0.
            string totalPrice = this.numericEditTotalPrice.Text;
            if (CommonFunctions.IsBlank(totalPrice))
            {
                totalPrice = "0";
            }
            // Only TotalPrice is written; no recalculation runs, so the other boxes and grids keep
            // their values.
            this.m_project.DesignFee4ImpMain.TotalPrice = totalPrice.ToDecimal();
            this.m_bModified = true;
            this.m_project.IsEdit = true;
        }

        //是否自定义选择
        private void checkBoxCustom_CheckedChanged(object sender, EventArgs e)
        {
            // The flag and the box's enabled state always change together. No recalculation runs
            // here; the new mode takes effect at the next grid edit.
            if (this.checkBoxCustom.Checked)
            {
                this.m_project.DesignFee4ImpMain.IsCustom = true;
                this.numericEditTotalPrice.Enabled = true;
            }
            else
            {
                this.m_project.DesignFee4ImpMain.IsCustom = false;
                this.numericEditTotalPrice.Enabled = false;
            }
            this.m_bModified = true;
            this.m_project.IsEdit = true;
        }

        //OK
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Every edit is already in m_project, so closing keeps them; nothing is copied back.
            this.Close();
        }

        //Cancel
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // With no recorded change the live entity is left as it is and the clone is dropped.
            if (this.m_bModified)
            {
                // The clone object itself becomes the project's design fee, replacing the edited
                // one and all its lists.
                this.m_project.DesignFee4ImpMain = this.m_designFeeEntityClone;
                this.m_project.IsEdit = this.m_bIsEditOld;
            }
            this.Close();
        }

        //计费额隐藏，显示
        private void buttonFee_Click(object sender, EventArgs e)
        {
            // Toggles the fee grid section, then ChangePanelHeight shares the space between the
            // sections.
            this.panelTop.Visible = !this.panelTop.Visible;
            this.ChangePanelHeight();
        }

        private void buttonRate_Click(object sender, EventArgs e)
        {
            // Toggles the rate grid section, then ChangePanelHeight shares the space between the
            // sections.
            this.panelMiddle.Visible = !this.panelMiddle.Visible;
            this.ChangePanelHeight();
        }

        /// <summary>
        /// 窗口资源释放
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The base handler runs first. Failures from detaching events or disposing the menus
            // are caught and ignored, so closing the form is not interrupted.
            base.OnHandleDestroyed(e);
            try
            {
                this.RemoveAllEvent();
                this.menuAddRateItem.Dispose();
                this.menuAddDesignItem.Dispose();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 移除注册的事件
        /// </summary>
        private void RemoveAllEvent()
        {
            // Each -= with a new delegate for the same method and target removes the matching
            // handler, since delegates with equal method and target compare equal.
            this.c1FlexGridDesignFee.BeforeEdit -= new RowColEventHandler(this.c1FlexGrid_BeforeEdit);
            this.c1FlexGridDesignFee.AfterEdit -= new RowColEventHandler(this.c1FlexGrid_AfterEdit);
            this.c1FlexGridRate.BeforeEdit -= new RowColEventHandler(this.c1FlexGrid_BeforeEdit);
            this.c1FlexGridRate.AfterEdit -= new RowColEventHandler(this.c1FlexGrid_AfterEdit);
            this.numericEditTotalPrice.TextChanged -= new EventHandler(this.numericEditTotalPrice_TextChanged);
            this.buttonFee.Click -= new EventHandler(this.buttonFee_Click);
            this.c1FlexGridDesignFee.MouseDown -= new MouseEventHandler(this.c1FlexGridDesignFee_MouseDown);
            this.c1FlexGridRate.MouseDown -= new MouseEventHandler(this.c1FlexGridRate_MouseDown);
            this.buttonRate.Click -= new EventHandler(this.buttonRate_Click);
            this.checkBoxCustom.CheckedChanged -= new EventHandler(this.checkBoxCustom_CheckedChanged);
            this.buttonCancel.Click -= new EventHandler(this.buttonCancel_Click);
            this.buttonOk.Click -= new EventHandler(this.buttonOk_Click);
            this.menuItemAddRate.Click -= new EventHandler(this.menuItemAddRate_Click);
            this.menuItemDelRate.Click -= new EventHandler(this.menuItemDelRate_Click);
            this.menuItemAdd.Click -= new EventHandler(this.menuItemAdd_Click);
            this.menuItemDelete.Click -= new EventHandler(this.menuItemDelete_Click);
            // Load and Paint are detached as well, so after the handle is destroyed the form's own
            // handlers no longer run.
            this.Load -= new EventHandler(this.FormDesignFee4ImpMain_Load);
            this.Paint -= new PaintEventHandler(this.FormDesignFee4ImpMain_Paint);
        }

        #endregion

        #region=============private==========
        //改变panel显示
        private void ChangePanelHeight()
        {
            // The two panels share 300 pixels. With both visible, each gets 150. With one hidden,
            // the other takes all 300, so the buttons below keep their place. The icon shows
            // whether each section can be hidden or shown.
            if (this.panelMiddle.Visible && this.panelTop.Visible)
            {
                this.panelTop.Height = 150;
                this.panelMiddle.Height = 150;
                this.buttonFee.Image = Base.BaseSetting.SystemPath.ImageList1616.Images["16-16-隐藏.png"];
                this.buttonRate.Image = Base.BaseSetting.SystemPath.ImageList1616.Images["16-16-隐藏.png"];
            }
            else if (!this.panelMiddle.Visible && this.panelTop.Visible)
            {
                this.panelTop.Height = 300;
                this.buttonFee.Image = Base.BaseSetting.SystemPath.ImageList1616.Images["16-16-隐藏.png"];
                this.buttonRate.Image = Base.BaseSetting.SystemPath.ImageList1616.Images["16-16-显示.png"];
            }
            else if (this.panelMiddle.Visible && !this.panelTop.Visible)
            {
                this.panelMiddle.Height = 300;
                this.buttonFee.Image = Base.BaseSetting.SystemPath.ImageList1616.Images["16-16-显示.png"];
                this.buttonRate.Image = Base.BaseSetting.SystemPath.ImageList1616.Images["16-16-隐藏.png"];
            }
            else
            {
                // With both sections hidden, the panel heights are left as they were and only the
                // icons change.
                this.buttonFee.Image = Base.BaseSetting.SystemPath.ImageList1616.Images["16-16-显示.png"];
                this.buttonRate.Image = Base.BaseSetting.SystemPath.ImageList1616.Images["16-16-显示.png"];
            }
        }
        #endregion

        #region ==========rightmrenu=========
        private void menuItemAddRate_Click(object sender, EventArgs e)
        {
            // A new rate starts at 0 with type "连乘" and a fixed default name.
            CoefficientEntity entity = new CoefficientEntity();
            // The code comes from the current row count, header included. With a header and two
            // rates, Rows.Count is 3 and the new code is "2.3". After deletions this can repeat an
            // existing code.
            entity.Code = "2." + this.c1FlexGridRate.Rows.Count;
            entity.Name = "专业系数";
            entity.Rate = 0;
            entity.ModulusType = "连乘";
            // New entities are added to the project's list and the grid is reloaded from that
            // list. No recalculation runs until a cell is next edited.
            this.m_project.DesignFee4ImpMain.CoefficientEntityList.Add(entity);
            this.m_bModified = true;
            this.m_project.IsEdit = true;
            // Only the rate grid is reloaded. The fee grid and the totals stay as they were until
            // the next recalculation.
            this.LoadRateTable();
        }

        private void menuItemDelRate_Click(object sender, EventArgs e)
        {
            // Row can be 0, the header, whose UserData is empty. In that case Remove finds no
            // entity and the failure message is shown.
            if (this.c1FlexGridRate.Row < 0) return;
            // When the row carries no CoefficientEntity, entity is null and the Remove below is
            // expected to fail.
            CoefficientEntity entity = this.c1FlexGridRate.Rows[this.c1FlexGridRate.Row].UserData as CoefficientEntity;
            // Remove returns false when the entity is not in the list. A message is shown and
            // nothing is marked as modified.
            if (!this.m_project.DesignFee4ImpMain.CoefficientEntityList.Remove(entity))
            {
                Base.BaseSetting.PopMessage.PopupMessage("删除一项勘察费系数失败！");
                return;
            }
            // The flags are set only after a successful removal.
            this.m_bModified = true;
            this.m_project.IsEdit = true;
            this.LoadRateTable();
        }

        private void menuItemAdd_Click(object sender, EventArgs e)
        {
            // A new fee item starts with a total of 0, a fixed name and a fixed base price
            // formula.
            FeeAmountEntity entity = new FeeAmountEntity();
            // Same scheme as the rate grid: with a header and one fee item, the new code is "1.2".
            entity.Code = "1." + this.c1FlexGridDesignFee.Rows.Count;
            entity.Name = "建筑工程";
            entity.BasePriceFormula = "建筑工程费";
            entity.TotalPrice = 0;
            this.m_project.DesignFee4ImpMain.FeeAmountEntityList.Add(entity);
            this.m_bModified = true;
            this.m_project.IsEdit = true;
            // Only the fee grid is reloaded, and the new item's total is not calculated until a
            // cell is next edited.
            this.LoadDesignFeeTable();
        }

        private void menuItemDelete_Click(object sender, EventArgs e)
        {
            // Same flow as deleting a rate: the entity comes from the selected row's UserData and
            // is removed from the project list.
            if (this.c1FlexGridDesignFee.Row < 0) return;
            // When the selected row carries no FeeAmountEntity, entity is null and the Remove
            // below is expected to fail.
            FeeAmountEntity entity = this.c1FlexGridDesignFee.Rows[this.c1FlexGridDesignFee.Row].UserData as FeeAmountEntity;
            if (!this.m_project.DesignFee4ImpMain.FeeAmountEntityList.Remove(entity))
            {
                Base.BaseSetting.PopMessage.PopupMessage("删除一项勘察费系数失败！");
                return;
            }
            this.m_bModified = true;
            this.m_project.IsEdit = true;
            // The totals boxes keep their old values, since deleting an item does not recalculate.
            this.LoadDesignFeeTable();
        }

        /// <summary>
        /// The context menu is attached on mouse down, so a right click on either grid opens that
        /// grid's own add and delete menu.
        /// </summary>
        private void c1FlexGridDesignFee_MouseDown(object sender, MouseEventArgs e)
        {
            this.c1FlexGridDesignFee.ContextMenuStrip = this.menuAddDesignItem;
        }

        /// <summary>
        /// Re-attached on every mouse down, which keeps each grid tied to its own menu.
        /// </summary>
        private void c1FlexGridRate_MouseDown(object sender, MouseEventArgs e)
        {
            this.c1FlexGridRate.ContextMenuStrip = this.menuAddRateItem;
        }
        #endregion
    }
}
