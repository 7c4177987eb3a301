/*
 * Presents a typical-cost component library as a two-pane picker that can also import tender bills
 * into it. The left pane has a catalog tree tab and a search tab. The right pane shows either the
 * child items of a module or the fee-item details of one component. Show(path) opens or reuses a
 * StandardDesignLibManager, and the other queries and the import read that manager. Each grid is a
 * C1FlexGridExtend that calls back into this control to fill its rows, and clicks on the tree, the
 * search list or the tab strip all end in ShowStandardDesign or ShowStandardDesignDetail. The
 * import menu reads an Excel sheet, rebuilds a locked "投标报价清单" catalog folder and saves the
 * library.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Model.ResourceModel;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using System.Collections.Generic;
using Base.BaseSetting;
using System.Data;
using System.Diagnostics;
using System.IO;
using C1.Win.C1FlexGrid;
using Base.CustomControls;

namespace UI.Resource.TypicalCostLib
{
	/// <summary>
	/// 典型造价选择列表
	/// </summary>
    public class UserControlTypicalStandardDesignSelectList : Base.BaseSetting.BaseUserControl, Base.BaseInterface.IResourceOwner
	{
		/// <summary>
		/// Designer-created grids such as this one, c1FlexGridChapterList and c1FlexGridList are
		/// hidden in the constructor. They only lend their Parent to the C1FlexGridExtend grids
		/// created there.
		/// </summary>
		private Base.CustomControls.C0FlexGridExtend c1FlexGridChapterTree;
		private System.ComponentModel.IContainer components = null;
		private Panel panel1;
		private Base.CustomControls.C1DockingTabExtend c1DockingTabExtendCatalog;
		private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageTree;
		private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageFind;
		private Splitter splitterLeft;
		private Panel panel2;
		private Panel panel3;
		private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridChapterList;
		private Panel panel4;
		private Base.CustomControls.C1ButtonExtend c1ButtonExtendGoTo;
		private Base.CustomControls.C1ButtonExtend c1ButtonExtendFind;
		private TextBox textBoxCondition;
		private Base.CustomControls.C1ButtonExtend c1ButtonExtendSearch;
		private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridList;
		private Base.CustomControls.C1DockingTabExtend c1DockingTabExtendDetail;
		private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageDetail;
		private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageDescription;
		private RichTextBox richTextBoxDescription;
		private ContextMenuStrip contextMenuCatalog;
		private ToolStripMenuItem toolStripMenuItemImport;
		/// <summary>
		/// Catalog tree grid. Its source is the manager's CatalogRoot, and it is the grid that
		/// SelectCombinationCode and SyncSelectItem move through.
		/// </summary>
		private Base.CustomControls.C1FlexGridExtend<ResStandardDesignCatalogEntity> m_c1FlexGridExtendCatalog = null;
		/// <summary>
		/// Lists the children of a module or submodule. It shares a parent panel with the detail
		/// grid, and only one of the two is visible at a time.
		/// </summary>
		private Base.CustomControls.C1FlexGridExtend<ResStandardDesignCatalogEntity> m_c1FlexGridExtendStandardDesign = null;
		/// <summary>
		/// Shows a component's QuantityRoot. Column CheckIndex holds the per-row choice checkbox,
		/// and row 0 of that column is the select-all box.
		/// </summary>
		private Base.CustomControls.C1FlexGridExtend<ResQuantityBaseEntity> m_c1FlexGridExtendDetail = null;
		/// <summary>
		/// Search result grid on the second catalog tab. Its source is whatever root the last Find
		/// or Search click returned.
		/// </summary>
		private Base.CustomControls.C1FlexGridExtend<ResSearchValue> m_c1FlexGridExtendSearch = null;
		/// <summary>
		/// Starts as an empty root. The Find and Search buttons replace it, and InitSearchValue
		/// empties whichever object it currently holds.
		/// </summary>
		private ResSearchValue m_searchValueRoot = new ResSearchValue();
		/// <summary>
		/// Library behind every query, search and import in this control. It stays null until one
		/// of the Show overloads assigns it.
		/// </summary>
		private StandardDesignLibManager m_standardDesignLibManager = null;
		/// <summary>
		/// One ToolTip per toolbar button. All three are set together on mouse enter and cleared
		/// together on leave.
		/// </summary>
		ToolTip m_c1ButtonExtendFindTip = new ToolTip();
		ToolTip m_c1ButtonExtendSearchTip = new ToolTip();
		ToolTip m_c1ButtonExtendGoToTip = new ToolTip();

		/// <summary>
		/// 双击添加资源数据事件
		/// </summary>
		public event DoubleClickAddResourceData DoubleClickAddResourceDataEvent;

		/// <summary>
		/// 初始化
		/// </summary>
		public UserControlTypicalStandardDesignSelectList()
		{
			InitializeComponent();
			this.SetDoubleBuffered();
			c1ButtonExtendFind.MouseEnter += new EventHandler(toolTip_MouseEnter);
			c1ButtonExtendFind.MouseLeave += new EventHandler(toolTip_MouseLeave);
			c1ButtonExtendGoTo.MouseEnter += new EventHandler(toolTip_MouseEnter);
			c1ButtonExtendGoTo.MouseLeave += new EventHandler(toolTip_MouseLeave);
			c1ButtonExtendSearch.MouseEnter += new EventHandler(toolTip_MouseEnter);
			c1ButtonExtendSearch.MouseLeave += new EventHandler(toolTip_MouseLeave);
			//目录树
			m_c1FlexGridExtendCatalog = new C1FlexGridExtend<ResStandardDesignCatalogEntity>(false, false, 0);
			// The extended grid is placed in the designer grid's container, and the designer grid
			// is hidden so only the extended one is seen.
			m_c1FlexGridExtendCatalog.Parent = c1FlexGridChapterTree.Parent;
			c1FlexGridChapterTree.Visible = false;
			m_c1FlexGridExtendCatalog.UpdateDataEvent += new C1FlexGridExtend<ResStandardDesignCatalogEntity>.UpdateDataHandle(this.UpdateCatalogNode);
			m_c1FlexGridExtendCatalog.Click += new EventHandler(Catalog_Click);
			m_c1FlexGridExtendCatalog.AfterCollapse += new RowColEventHandler(this.CatalogAfterCollapse);
			// Removing the handler before adding it keeps the handler attached at most once. That
			// way a double click raises DoubleClickAddResourceDataEvent a single time.
			m_c1FlexGridExtendCatalog.DoubleClick -= new EventHandler(this.CatalogDoubleClick);
			m_c1FlexGridExtendCatalog.DoubleClick += new EventHandler(this.CatalogDoubleClick);
			//组件Grid
			m_c1FlexGridExtendStandardDesign = new C1FlexGridExtend<ResStandardDesignCatalogEntity>(false, false, 1);
			// The component grid and the detail grid below both take c1FlexGridList's parent.
			// ShowStandardDesign and ShowStandardDesignDetail swap their Visible flags to choose
			// which one fills the right pane.
			m_c1FlexGridExtendStandardDesign.Parent = c1FlexGridList.Parent;
			c1FlexGridList.Visible = false;
			m_c1FlexGridExtendStandardDesign.Cols.Frozen = 2;
			m_c1FlexGridExtendStandardDesign.UpdateDataEvent += new C1FlexGridExtend<ResStandardDesignCatalogEntity>.UpdateDataHandle(this.UpdateStandardDesign);
			//费用清单Grid
			m_c1FlexGridExtendDetail = new C1FlexGridExtend<ResQuantityBaseEntity>(false, true, 5);
			m_c1FlexGridExtendDetail.Cols.Frozen = 6;
			m_c1FlexGridExtendDetail.Parent = c1FlexGridList.Parent;
			c1FlexGridList.Visible = false;
			m_c1FlexGridExtendDetail.UpdateDataEvent += new C1FlexGridExtend<ResQuantityBaseEntity>.UpdateDataHandle(this.UpdateStandardDesignDetail);
			m_c1FlexGridExtendDetail.AfterEdit += new RowColEventHandler(c1FlexGridExtendDetail_AfterEdit);
			Base.BaseSetting.SplitterButton.AddShowHideEvent(this.splitterLeft);
			// Places the select-all checkbox in header row 0 of the choice column.
			// c1FlexGridExtendDetail_AfterEdit and SetAllCheckState read and update it later.
			this.m_c1FlexGridExtendDetail.SetCellCheck(0, CheckIndex, CheckEnum.Unchecked);
			//搜索grid
			m_c1FlexGridExtendSearch = new C1FlexGridExtend<ResSearchValue>(false, false, 1);
			m_c1FlexGridExtendSearch.Parent = c1FlexGridChapterList.Parent;
			m_c1FlexGridExtendSearch.Click += new EventHandler(c1FlexGridExtendSearch_Click);
			m_c1FlexGridExtendSearch.DoubleClick -= new EventHandler(this.CatalogDoubleClick);
			m_c1FlexGridExtendSearch.DoubleClick += new EventHandler(this.CatalogDoubleClick);
			m_c1FlexGridExtendSearch.UpdateDataEvent += new C1FlexGridExtend<ResSearchValue>.UpdateDataHandle(UpdateDataSearchValue);
            c1FlexGridChapterList.Visible = false;
			// Column lists are assigned only after all four grids and their handlers exist.
			// InitHeader needs every grid field to be non-null.
			InitHeader();
		}

		/// <summary>
		/// Disposes the designer's component container, which owns contextMenuCatalog. Event
		/// handlers are detached separately in OnHandleDestroyed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: panel1 on the left holds the catalog tab strip (tree page and search
		/// page with a text box and three buttons), splitterLeft sits between the panes, and panel2
		/// fills the rest with the detail and description tabs.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlTypicalStandardDesignSelectList));
			this.panel1 = new System.Windows.Forms.Panel();
			this.c1DockingTabExtendCatalog = new Base.CustomControls.C1DockingTabExtend();
			this.c1DockingTabPageTree = new C1.Win.C1Command.C1DockingTabPage();
			this.c1FlexGridChapterTree = new Base.CustomControls.C0FlexGridExtend();
			this.c1DockingTabPageFind = new C1.Win.C1Command.C1DockingTabPage();
			this.panel3 = new System.Windows.Forms.Panel();
			this.c1FlexGridChapterList = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.panel4 = new System.Windows.Forms.Panel();
			this.c1ButtonExtendSearch = new Base.CustomControls.C1ButtonExtend();
			this.c1ButtonExtendGoTo = new Base.CustomControls.C1ButtonExtend();
			this.c1ButtonExtendFind = new Base.CustomControls.C1ButtonExtend();
			this.textBoxCondition = new System.Windows.Forms.TextBox();
			this.splitterLeft = new System.Windows.Forms.Splitter();
			this.panel2 = new System.Windows.Forms.Panel();
			this.c1DockingTabExtendDetail = new Base.CustomControls.C1DockingTabExtend();
			this.c1DockingTabPageDetail = new C1.Win.C1Command.C1DockingTabPage();
			this.c1FlexGridList = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.c1DockingTabPageDescription = new C1.Win.C1Command.C1DockingTabPage();
			this.richTextBoxDescription = new System.Windows.Forms.RichTextBox();
			this.contextMenuCatalog = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItemImport = new System.Windows.Forms.ToolStripMenuItem();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1DockingTabExtendCatalog)).BeginInit();
			this.c1DockingTabExtendCatalog.SuspendLayout();
			this.c1DockingTabPageTree.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1FlexGridChapterTree)).BeginInit();
			this.c1DockingTabPageFind.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1FlexGridChapterList)).BeginInit();
			this.panel4.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1DockingTabExtendDetail)).BeginInit();
			this.c1DockingTabExtendDetail.SuspendLayout();
			this.c1DockingTabPageDetail.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1FlexGridList)).BeginInit();
			this.c1DockingTabPageDescription.SuspendLayout();
			this.contextMenuCatalog.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.c1DockingTabExtendCatalog);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 284);
			this.panel1.TabIndex = 33;
			// 
			// c1DockingTabExtendCatalog
			// 
			this.c1DockingTabExtendCatalog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.c1DockingTabExtendCatalog.Controls.Add(this.c1DockingTabPageTree);
			this.c1DockingTabExtendCatalog.Controls.Add(this.c1DockingTabPageFind);
			this.c1DockingTabExtendCatalog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.c1DockingTabExtendCatalog.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.c1DockingTabExtendCatalog.Location = new System.Drawing.Point(0, 0);
			this.c1DockingTabExtendCatalog.Name = "c1DockingTabExtendCatalog";
			this.c1DockingTabExtendCatalog.Size = new System.Drawing.Size(240, 284);
			this.c1DockingTabExtendCatalog.TabIndex = 2;
			this.c1DockingTabExtendCatalog.TabsSpacing = 5;
			this.c1DockingTabExtendCatalog.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
			this.c1DockingTabExtendCatalog.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
			this.c1DockingTabExtendCatalog.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
			this.c1DockingTabExtendCatalog.SelectedIndexChanged += new System.EventHandler(this.c1DockingTabExtendCatalog_SelectedIndexChanged);
			// 
			// c1DockingTabPageTree
			// 
			this.c1DockingTabPageTree.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(211)))), ((int)(((byte)(238)))));
			this.c1DockingTabPageTree.Controls.Add(this.c1FlexGridChapterTree);
			this.c1DockingTabPageTree.Location = new System.Drawing.Point(1, 25);
			this.c1DockingTabPageTree.Name = "c1DockingTabPageTree";
			this.c1DockingTabPageTree.Size = new System.Drawing.Size(238, 258);
			this.c1DockingTabPageTree.TabIndex = 0;
			this.c1DockingTabPageTree.Text = "导航";
			// 
			// c1FlexGridChapterTree
			// 
			this.c1FlexGridChapterTree.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.c1FlexGridChapterTree.BackColor = System.Drawing.Color.White;
			this.c1FlexGridChapterTree.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.c1FlexGridChapterTree.ColumnInfo = "10,1,0,0,0,110,Columns:0{Width:28;}\t1{Visible:False;}\t2{Visible:False;}\t3{Visible:False;}\t4{Visible:False;}\t5{Visible:False;}\t6{Visible:False;}\t7{Visible:False;}\t8{Visible:False;}\t9{Visible:False;}\t";
			this.c1FlexGridChapterTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.c1FlexGridChapterTree.ExtendLastCol = true;
			this.c1FlexGridChapterTree.Font = new System.Drawing.Font("宋体", 10F);
			this.c1FlexGridChapterTree.Location = new System.Drawing.Point(0, 0);
			this.c1FlexGridChapterTree.Name = "c1FlexGridChapterTree";
			this.c1FlexGridChapterTree.Rows.Count = 10;
			this.c1FlexGridChapterTree.Rows.DefaultSize = 23;
			this.c1FlexGridChapterTree.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
			this.c1FlexGridChapterTree.ShowCellLabels = true;
			this.c1FlexGridChapterTree.Size = new System.Drawing.Size(238, 258);
			this.c1FlexGridChapterTree.StyleInfo = resources.GetString("c1FlexGridChapterTree.StyleInfo");
			this.c1FlexGridChapterTree.TabIndex = 1;
			// 
			// c1DockingTabPageFind
			// 
			this.c1DockingTabPageFind.Controls.Add(this.panel3);
			this.c1DockingTabPageFind.Controls.Add(this.panel4);
			this.c1DockingTabPageFind.Location = new System.Drawing.Point(1, 25);
			this.c1DockingTabPageFind.Name = "c1DockingTabPageFind";
			this.c1DockingTabPageFind.Size = new System.Drawing.Size(238, 258);
			this.c1DockingTabPageFind.TabIndex = 1;
			this.c1DockingTabPageFind.Text = "搜索";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.c1FlexGridChapterList);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 29);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(238, 229);
			this.panel3.TabIndex = 1;
			// 
			// c1FlexGridChapterList
			// 
			this.c1FlexGridChapterList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.c1FlexGridChapterList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.c1FlexGridChapterList.ColumnInfo = "10,1,0,0,0,100,Columns:0{AllowSorting:False;Visible:False;AllowEditing:False;}\t1{AllowSorting:False;Visible:False;AllowDragging:False;AllowEditing:False;}\t";
			this.c1FlexGridChapterList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.c1FlexGridChapterList.ExtendLastCol = true;
			this.c1FlexGridChapterList.Location = new System.Drawing.Point(0, 0);
			this.c1FlexGridChapterList.Name = "c1FlexGridChapterList";
			this.c1FlexGridChapterList.Rows.DefaultSize = 20;
			this.c1FlexGridChapterList.Size = new System.Drawing.Size(238, 229);
			this.c1FlexGridChapterList.StyleInfo = resources.GetString("c1FlexGridChapterList.StyleInfo");
			this.c1FlexGridChapterList.TabIndex = 1;
			this.c1FlexGridChapterList.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Blue;
			// 
			// panel4
			// 
			this.panel4.BackColor = System.Drawing.Color.Transparent;
			this.panel4.Controls.Add(this.c1ButtonExtendSearch);
			this.panel4.Controls.Add(this.c1ButtonExtendGoTo);
			this.panel4.Controls.Add(this.c1ButtonExtendFind);
			this.panel4.Controls.Add(this.textBoxCondition);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel4.Location = new System.Drawing.Point(0, 0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(238, 29);
			this.panel4.TabIndex = 0;
			// 
			// c1ButtonExtendSearch
			// 
			this.c1ButtonExtendSearch.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.c1ButtonExtendSearch.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendSearch.Image")));
			this.c1ButtonExtendSearch.Location = new System.Drawing.Point(174, 5);
			this.c1ButtonExtendSearch.Name = "c1ButtonExtendSearch";
			this.c1ButtonExtendSearch.Size = new System.Drawing.Size(22, 21);
			this.c1ButtonExtendSearch.TabIndex = 3;
			this.c1ButtonExtendSearch.UseVisualStyleBackColor = true;
			this.c1ButtonExtendSearch.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonExtendSearch.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonExtendSearch.Click += new System.EventHandler(this.c1ButtonExtendSearch_Click);
			// 
			// c1ButtonExtendGoTo
			// 
			this.c1ButtonExtendGoTo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.c1ButtonExtendGoTo.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendGoTo.Image")));
			this.c1ButtonExtendGoTo.Location = new System.Drawing.Point(197, 5);
			this.c1ButtonExtendGoTo.Name = "c1ButtonExtendGoTo";
			this.c1ButtonExtendGoTo.Size = new System.Drawing.Size(22, 21);
			this.c1ButtonExtendGoTo.TabIndex = 2;
			this.c1ButtonExtendGoTo.UseVisualStyleBackColor = true;
			this.c1ButtonExtendGoTo.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonExtendGoTo.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonExtendGoTo.Click += new System.EventHandler(this.c1ButtonExtendGoTo_Click);
			// 
			// c1ButtonExtendFind
			// 
			this.c1ButtonExtendFind.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.c1ButtonExtendFind.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendFind.Image")));
			this.c1ButtonExtendFind.Location = new System.Drawing.Point(151, 5);
			this.c1ButtonExtendFind.Name = "c1ButtonExtendFind";
			this.c1ButtonExtendFind.Size = new System.Drawing.Size(22, 21);
			this.c1ButtonExtendFind.TabIndex = 1;
			this.c1ButtonExtendFind.UseVisualStyleBackColor = true;
			this.c1ButtonExtendFind.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonExtendFind.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonExtendFind.Click += new System.EventHandler(this.c1ButtonExtendFind_Click);
			// 
			// textBoxCondition
			// 
			this.textBoxCondition.Location = new System.Drawing.Point(3, 5);
			this.textBoxCondition.Name = "textBoxCondition";
			this.textBoxCondition.Size = new System.Drawing.Size(143, 21);
			this.textBoxCondition.TabIndex = 0;
			// 
			// splitterLeft
			// 
			this.splitterLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(238)))));
			this.splitterLeft.Location = new System.Drawing.Point(240, 0);
			this.splitterLeft.Name = "splitterLeft";
			this.splitterLeft.Size = new System.Drawing.Size(10, 284);
			this.splitterLeft.TabIndex = 35;
			this.splitterLeft.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.c1DockingTabExtendDetail);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(250, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(441, 284);
			this.panel2.TabIndex = 36;
			// 
			// c1DockingTabExtendDetail
			// 
			this.c1DockingTabExtendDetail.Alignment = System.Windows.Forms.TabAlignment.Left;
			this.c1DockingTabExtendDetail.Controls.Add(this.c1DockingTabPageDetail);
			this.c1DockingTabExtendDetail.Controls.Add(this.c1DockingTabPageDescription);
			this.c1DockingTabExtendDetail.Dock = System.Windows.Forms.DockStyle.Fill;
			this.c1DockingTabExtendDetail.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.c1DockingTabExtendDetail.Location = new System.Drawing.Point(0, 0);
			this.c1DockingTabExtendDetail.Name = "c1DockingTabExtendDetail";
			this.c1DockingTabExtendDetail.Size = new System.Drawing.Size(441, 284);
			this.c1DockingTabExtendDetail.TabIndex = 0;
			this.c1DockingTabExtendDetail.TabsSpacing = 5;
			this.c1DockingTabExtendDetail.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
			this.c1DockingTabExtendDetail.TextDirection = C1.Win.C1Command.TabTextDirectionEnum.VerticalRight;
			this.c1DockingTabExtendDetail.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Black;
			this.c1DockingTabExtendDetail.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Black;
			// 
			// c1DockingTabPageDetail
			// 
			this.c1DockingTabPageDetail.Controls.Add(this.c1FlexGridList);
			this.c1DockingTabPageDetail.Location = new System.Drawing.Point(25, 1);
			this.c1DockingTabPageDetail.Name = "c1DockingTabPageDetail";
			this.c1DockingTabPageDetail.Size = new System.Drawing.Size(415, 282);
			this.c1DockingTabPageDetail.TabIndex = 0;
			this.c1DockingTabPageDetail.Text = "明细";
			// 
			// c1FlexGridList
			// 
			this.c1FlexGridList.AllowFreezing = C1.Win.C1FlexGrid.AllowFreezingEnum.Columns;
			this.c1FlexGridList.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
			this.c1FlexGridList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.c1FlexGridList.ColumnInfo = resources.GetString("c1FlexGridList.ColumnInfo");
			this.c1FlexGridList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.c1FlexGridList.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.c1FlexGridList.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
			this.c1FlexGridList.Location = new System.Drawing.Point(0, 0);
			this.c1FlexGridList.Name = "c1FlexGridList";
			this.c1FlexGridList.Rows.Count = 20;
			this.c1FlexGridList.Rows.DefaultSize = 20;
			this.c1FlexGridList.Rows.Fixed = 2;
			this.c1FlexGridList.ShowCursor = true;
			this.c1FlexGridList.Size = new System.Drawing.Size(415, 282);
			this.c1FlexGridList.StyleInfo = resources.GetString("c1FlexGridList.StyleInfo");
			this.c1FlexGridList.TabIndex = 35;
			this.c1FlexGridList.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Blue;
			// 
			// c1DockingTabPageDescription
			// 
			this.c1DockingTabPageDescription.Controls.Add(this.richTextBoxDescription);
			this.c1DockingTabPageDescription.Location = new System.Drawing.Point(25, 1);
			this.c1DockingTabPageDescription.Name = "c1DockingTabPageDescription";
			this.c1DockingTabPageDescription.Size = new System.Drawing.Size(415, 282);
			this.c1DockingTabPageDescription.TabIndex = 1;
			this.c1DockingTabPageDescription.Text = "描述";
			// 
			// richTextBoxDescription
			// 
			this.richTextBoxDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.richTextBoxDescription.Location = new System.Drawing.Point(0, 0);
			this.richTextBoxDescription.Name = "richTextBoxDescription";
			this.richTextBoxDescription.ReadOnly = true;
			this.richTextBoxDescription.Size = new System.Drawing.Size(415, 282);
			this.richTextBoxDescription.TabIndex = 0;
			this.richTextBoxDescription.Text = "";
			// 
			// contextMenuCatalog
			// 
			this.contextMenuCatalog.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItemImport});
			this.contextMenuCatalog.Name = "contextMenuStrip1";
			this.contextMenuCatalog.Size = new System.Drawing.Size(167, 48);
			this.contextMenuCatalog.Text = "新增";
			// 
			// toolStripMenuItemImport
			// 
			this.toolStripMenuItemImport.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemImport.Image")));
			this.toolStripMenuItemImport.Name = "toolStripMenuItemImport";
			this.toolStripMenuItemImport.Size = new System.Drawing.Size(166, 22);
			this.toolStripMenuItemImport.Text = "导入投标报价清单";
			this.toolStripMenuItemImport.Click += new System.EventHandler(this.toolStripMenuItemImport_Click);
			// 
			// UserControlTypicalStandardDesignSelectList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.splitterLeft);
			this.Controls.Add(this.panel1);
			this.Name = "UserControlTypicalStandardDesignSelectList";
			this.Size = new System.Drawing.Size(691, 284);
			this.Load += new System.EventHandler(this.UserControlStandardDesignSelectList_Load);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.c1DockingTabExtendCatalog)).EndInit();
			this.c1DockingTabExtendCatalog.ResumeLayout(false);
			this.c1DockingTabPageTree.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.c1FlexGridChapterTree)).EndInit();
			this.c1DockingTabPageFind.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.c1FlexGridChapterList)).EndInit();
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.c1DockingTabExtendDetail)).EndInit();
			this.c1DockingTabExtendDetail.ResumeLayout(false);
			this.c1DockingTabPageDetail.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.c1FlexGridList)).EndInit();
			this.c1DockingTabPageDescription.ResumeLayout(false);
			this.contextMenuCatalog.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// 手写代码
		/// </summary>
		/// <param name="e"></param>
		private void toolTip_MouseLeave(object sender, EventArgs e)
		{
			// Clears every tooltip on leaving any of the three buttons, whichever button raised
			// the event.
			m_c1ButtonExtendFindTip.RemoveAll();
			m_c1ButtonExtendGoToTip.RemoveAll();
			m_c1ButtonExtendSearchTip.RemoveAll();
		}

		/// <summary>
		/// 手写代码
		/// </summary>
		/// <param name="e"></param>
		private void toolTip_MouseEnter(object sender, EventArgs e)
		{
			// All three texts are set on entering any button, so the shared handler needs no check
			// on the sender.
			m_c1ButtonExtendFindTip.SetToolTip(this.c1ButtonExtendFind, "根据方案或者组件名称查询方案与组件");
			m_c1ButtonExtendGoToTip.SetToolTip(this.c1ButtonExtendGoTo, "定位组件或方案到导航树");
			m_c1ButtonExtendSearchTip.SetToolTip(this.c1ButtonExtendSearch, "根据清单编号查询清单所关联的组件");
		}
		
		/// <summary>
		/// 获取选中的模块或这组件或组合件
		/// </summary>
		public object GetSelectStandardDesign()
		{
			// Tab 0 is the navigation tree. There the selection is returned as ModuleCommonEntity,
			// or null when the selected node is not of that type.
			if ( c1DockingTabExtendCatalog.SelectedIndex == 0 )
			{
				return m_c1FlexGridExtendCatalog.GetSelectItem() as ModuleCommonEntity;
			}
			else
			{
				// On the search tab the selected row's StandardDesignEntity is returned. With no
				// selected row the result is null.
				if ( null != m_c1FlexGridExtendSearch.GetSelectItem() )
				{
					return m_c1FlexGridExtendSearch.GetSelectItem().StandardDesignEntity;
				}
				return null;
			}
		}
		
        /// <summary>
        /// 根据清单找到清单
        /// </summary>
        public ResStandardDesignBillEntity FindBill(string combinationCode, string billCode)
        {
            // These lookups pass straight to the manager. Show must have assigned
            // m_standardDesignLibManager first.
            return m_standardDesignLibManager.FindBill(combinationCode, billCode);
        }
		
        /// <summary>
        /// 根据编码查询组件 可以返回多个 7.0新增接口
        /// </summary>
        public List<ResStandardDesignEntity> FindStandardDesignListByCode(string code)
        {
            return m_standardDesignLibManager.FindStandardDesignListByCode(code);
        }
		
		/// <summary>
		/// 根据编码或名称查询组件或方案
		/// </summary>
		public List<ResStandardDesignEntity> FindStandardDesignList( int keyType, string findKey, int nCount)
		{
			return m_standardDesignLibManager.FindStandardDesignList(keyType,findKey,nCount);
		}

        /// <summary>
        /// Column index of the choice checkbox in the detail grid. InitEditable also uses it to
        /// pick the only editable column.
        /// </summary>
        private static int CheckIndex = 2; //选中标记在第3列

		/// <summary>
		/// 章节点击事件
		/// </summary>
		private void Catalog_Click(object sender, EventArgs e)
		{
			// Called with null arguments from several places to re-show whatever row is selected.
			// The method reads its state from the grid, not from the event.
			ResStandardDesignCatalogEntity standardDesign = C1FlexGridHelper.GetSelectedItem<ResStandardDesignCatalogEntity>(m_c1FlexGridExtendCatalog);

			if ( standardDesign == null )
			{
				ShowStandardDesignDetail(null);
			}
			else
			{
				// Modules and submodules list their children in the component grid. Any other node
				// goes to the detail view, and a folder that is not a ResStandardDesignEntity
				// becomes null there and shows an empty detail.
				if ( standardDesign.TypeID == ResCatalogType.SUBMOUDLE || standardDesign.TypeID == ResCatalogType.MOUDLE )
				{
					ShowStandardDesign(standardDesign);
				}
				else
				{
					ResStandardDesignEntity tem = standardDesign as ResStandardDesignEntity;
					ShowStandardDesignDetail(tem);
				}
                //组件清单明细中，只有选中列是可以编辑的，其他列均禁止编辑
				this.InitEditable();
			}
		}

		//更新组件Grid
		private bool UpdateStandardDesign(ResStandardDesignCatalogEntity curentData, C1.Win.C1FlexGrid.Row newRow)
		{
			// Row-fill callback for the component grid. It hands the row to the shared
			// StandardDesignLibCommon routine.
			return StandardDesignLibCommon.UpdateStandardDesign(m_c1FlexGridExtendStandardDesign, curentData, newRow);
		}

		//显示组件
		private void ShowStandardDesign(ResStandardDesignCatalogEntity catalog)
		{
			// The description is cleared first, so a submodule, which has no description set here,
			// never keeps the text of the previous selection.
			richTextBoxDescription.Text = "";

            this.m_c1FlexGridExtendStandardDesign.Visible = true;
            this.m_c1FlexGridExtendDetail.Visible = false;

			// Only a MOUDLE whose object really is a ResModuleEntity supplies ModuleDescribe.
			if ( catalog.TypeID == ResCatalogType.MOUDLE )
			{
				ResModuleEntity module = catalog as ResModuleEntity;
				if ( module != null )
				{
					richTextBoxDescription.Text = module.ModuleDescribe;
				}
			}

			// Changing CustomSource has no visible effect until InitialControl rebuilds the grid
			// from it.
			m_c1FlexGridExtendStandardDesign.CustomSource = catalog;
			m_c1FlexGridExtendStandardDesign.InitialControl();
		}
		
        /// <summary>
        /// 设置组件是否全选
        /// </summary>
        private void SetAllCheckState(ResStandardDesignEntity standardDesign)
        {
            // Sets the select-all box from the direct children of QuantityRoot only. With a null
            // component the header box is left as it is.
            if (standardDesign == null)
            {
                return;
            }
            // The first unchosen child makes the header unchecked. For example, with three
            // children where one has IsChoice false, the box ends up unchecked; with all three
            // true, or with no children at all, the loop finishes and the box is checked.
            foreach (ResQuantityBaseEntity quantity in standardDesign.QuantityRoot.Children)
            {
                if (!quantity.IsChoice)
                {
                    this.m_c1FlexGridExtendDetail.SetCellCheck(0, CheckIndex, CheckEnum.Unchecked);
                    return;
                }
            }
            this.m_c1FlexGridExtendDetail.SetCellCheck(0, CheckIndex, CheckEnum.Checked);
        }

		/// <summary>
		/// 双击事件
		/// </summary>
		private void CatalogDoubleClick(object sender, EventArgs e)
		{
			// Hosts that have not subscribed get nothing. Otherwise the event is raised without
			// arguments, and the host reads the selection through GetSelectStandardDesign.
			if ( null == DoubleClickAddResourceDataEvent )
			{
				return;
			}
			DoubleClickAddResourceDataEvent();
		}
		
        /// <summary>
        /// 章节树折叠完成后调用此方法，进行数据刷新，为什么要这样处理呢？
        /// 是因为要把焦点转移到当前组件，之前没有刷新的话，焦点并没有移到组件章节上，但此时已经给grid的数据源复制了
        /// 后续再进行刷新其他操作，传入的参数不对，就报不存在的异常
        /// </summary>
        private void CatalogAfterCollapse(object sender, RowColEventArgs e)
        {
            m_c1FlexGridExtendCatalog.Update(false);
        }

		//初始化界面选中第一个组件
		private void ShowFristStandardDesignDetail()
		{
			// Walks the catalog rows in display order and stops at the first COMNATION node.
			foreach ( C1.Win.C1FlexGrid.Row row in m_c1FlexGridExtendCatalog.Rows )
			{
				ResStandardDesignCatalogEntity item = row.UserData as ResStandardDesignCatalogEntity;
				
				if ( item == null )
				{
					continue;
				}
				else if ( item.TypeID == ResCatalogType.COMNATION )
				{
					// The row is selected and expanded before Catalog_Click, because Catalog_Click
					// reads the grid's current selection.
					this.m_c1FlexGridExtendCatalog.Row = row.Index;
					this.m_c1FlexGridExtendCatalog.ExpandControlNode(row.Node, true);
					Catalog_Click(null, null);
					return;
				}
			}
		}

		/// <summary>
		/// 更新组件解耦明细
		/// </summary>
		public bool UpdateStandardDesignDetail( ResQuantityBaseEntity curentData, C1.Win.C1FlexGrid.Row newRow)
		{
			// Row-fill callback for the detail grid. It delegates to StandardDesignLibCommon with
			// this control's detail grid.
			return StandardDesignLibCommon.UpdateStandardDesignDetail(curentData, newRow, m_c1FlexGridExtendDetail);
		}

		/// <summary>
		/// 更新搜索价值
		/// </summary>
		public bool UpdateDataSearchValue( ResSearchValue curentData, C1.Win.C1FlexGrid.Row newRow)
		{
			// Results whose component is a module get the module icon; every other type gets the
			// combination icon. The row text comes from the result's own fields.
			string name = "17-17-组合件.gif";
			if( curentData.StandardDesignEntity.TypeID == ResCatalogType.MOUDLE )
			{
				name = "17-17-模块.gif";
			}

			newRow["CombinationName"] = curentData.CombinationName;
			newRow["BillID"] = curentData.BillID;
			newRow["BillName"] = curentData.BillName;

			// Column 3 gets the type icon and column 2 the bill icon. EnableSearchResult hides
			// columns 1 and 2 for component searches.
			m_c1FlexGridExtendSearch.SetCellImage(newRow.Index, 3, SystemPath.ImageList1717.Images[ name ]);
			m_c1FlexGridExtendSearch.SetCellImage(newRow.Index, 2, SystemPath.ImageList1717.Images["17-17-清单.gif"]);

			return true;
		}

		/// <summary>
		/// 显示组件解耦
		/// </summary>
		private void ShowStandardDesignDetail(ResStandardDesignEntity standardDesign)
		{
            //设置描述tabpage页面
            richTextBoxDescription.Text = "";
            // With no component, an empty ResQuantityBaseEntity is bound so the grid clears
            // instead of keeping old rows.
            if (standardDesign == null)
            {
                m_c1FlexGridExtendDetail.CustomSource = new ResQuantityBaseEntity();
            }
            else
            {
                m_c1FlexGridExtendDetail.CustomSource = standardDesign.QuantityRoot;
                richTextBoxDescription.Text = standardDesign.ModuleDescribe;

                // Only direct children of BILL type get LoadChildrenAsyn called on them. Other
                // quantity types are bound as they are.
                foreach (ResQuantityBaseEntity quantityBill in m_c1FlexGridExtendDetail.CustomSource.Children)
                {
                    if (quantityBill.GetQuantityType() == QuantityType.BILL)
                    {
                        ResStandardDesignBillEntity bill = quantityBill as ResStandardDesignBillEntity;
                        bill.LoadChildrenAsyn();
                    }
                }

            }

            // The visibility swap and InitialContent follow the source change, so the grid is
            // refilled from the new QuantityRoot.
            this.m_c1FlexGridExtendStandardDesign.Visible = false;
            this.m_c1FlexGridExtendDetail.Visible = true;
            m_c1FlexGridExtendDetail.InitialContent();

            // The header checkbox is recomputed last, after the rows for this component exist.
            this.SetAllCheckState(standardDesign);
		}

		/// <summary>
		/// 更新章节树的显示的图片与文件
		/// </summary>
		public bool UpdateCatalogNode(ResStandardDesignCatalogEntity currentData, C1.Win.C1FlexGrid.Row newRow)
		{
			// Column 1 holds both the name and the icon. Plain catalog folders show an open or
			// closed folder depending on their Expanded flag.
			newRow[1] = currentData.CatalogName;
			Image img = null;
			if ( currentData.TypeID == ResCatalogType.CATALOG )
			{
				img = currentData.Expanded ? SystemPath.ImageList1514.Images[ "15-14-tree-open.gif" ] : SystemPath.ImageList1514.Images[ "15-14-tree-close.gif" ];
			}
			else
			{
				// Non-folder nodes are cast to ModuleCommonEntity, and the icon name is picked
				// from their type.
				string imageName = GetImageNameByCommonModule(currentData as ModuleCommonEntity);
				img = SystemPath.ImageList1717.Images[ imageName ];
			}
			this.m_c1FlexGridExtendCatalog.SetCellImage(newRow.Index, 1, img);

			return true;
		}
		
		/// <summary>
		/// 根据组件获取显示的图片
		/// </summary>
		private string GetImageNameByCommonModule(ModuleCommonEntity currentData)
		{
			// The combination icon is the default. It is kept for COMNATION nodes and for
			// submodules whose terrain type matches none of the branches below.
			string imageName = "17-17-组合件.gif";//组合件
			if( currentData.TypeID == ResCatalogType.MOUDLE )//模块
			{
				imageName = "17-17-模块.gif";
			}
			else if( currentData.TypeID == ResCatalogType.SUBMOUDLE )//子模块
			{
				// Each TerrainType gets its own submodule icon. For example, a SUBMOUDLE with
				// SubModuleType MARSH yields "17-17-子模块N.gif".
				ResSubModuleEntity subModele = currentData as ResSubModuleEntity;
				if( subModele.SubModuleType == TerrainType.PLAIN )
				{
					imageName = "17-17-子模块P.gif";
				}
				else if( subModele.SubModuleType == TerrainType.MOUNTAIN )
				{
					imageName = "17-17-子模块G.gif";
				}
				else if( subModele.SubModuleType == TerrainType.MARSH )
				{
					imageName = "17-17-子模块N.gif";
				}
				else if( subModele.SubModuleType == TerrainType.HILL )
				{
					imageName = "17-17-子模块Q.gif";
				}
				else if( subModele.SubModuleType == TerrainType.HILLYAREA )
				{
					imageName = "17-17-子模块S.gif";
				}
				else if( subModele.SubModuleType == TerrainType.DESERT )
				{
					imageName = "17-17-子模块D.gif";
				}
			}

			return imageName;
		}
		
		/// <summary>
		/// Sets the search grid's focus colour once the control loads.
		/// </summary>
		private void UserControlStandardDesignSelectList_Load(object sender, EventArgs e)
		{
			m_c1FlexGridExtendSearch.Styles.Focus.BackColor = Color.LightGray;
			// The import context menu on the catalog tabs is attached only for the STANDARD
			// software area, so other versions have no import entry.
			if ( GlobalVariables.SoftWareAreaType == SoftAreaVersion.STANDARD )
			{
				c1DockingTabExtendCatalog.ContextMenuStrip = contextMenuCatalog;
			}
		}
		
		/// <summary>
		/// 初始化表头
		/// </summary>
		private void InitHeader()
		{
			//目录grid初始化
			m_c1FlexGridExtendCatalog.ColumnList = StandardDesignLibCommon.InitCatalogColumnList(true);
			// Each grid gets its ColumnList before InitialControl, which builds the columns from
			// that list. The hidden column 0 is set afterwards on the built columns.
			m_c1FlexGridExtendCatalog.InitialControl();
            this.m_c1FlexGridExtendCatalog.Cols[0].Visible = false;
			//组件解耦grid初始化
			List<DefineColumn> headerList = StandardDesignLibCommon.InitStandardDesignDetailColumnList(false); //费用清单的数据
			// In the detail list, column 0 is hidden through its definition rather than on the
			// built grid.
			headerList[0].Visable = false;
			m_c1FlexGridExtendDetail.ColumnList = headerList;
			m_c1FlexGridExtendDetail.InitialControl();
			//搜索grid初始化
			m_c1FlexGridExtendSearch.ColumnList = InitSearchValueColumnList(); //搜索值的数据
			m_c1FlexGridExtendSearch.InitialControl();
            this.m_c1FlexGridExtendSearch.Cols[0].Visible = false;
			//组件Grid
			m_c1FlexGridExtendStandardDesign.ColumnList = StandardDesignLibCommon.InitStandardDesignColumnList(true); //组件的数据
			m_c1FlexGridExtendStandardDesign.InitialControl();
			// The initial layout shows the detail grid. It stays empty until a component is
			// chosen.
			this.m_c1FlexGridExtendStandardDesign.Visible = false;
            this.m_c1FlexGridExtendDetail.Visible = true;
		}

		/// <summary>
		/// Component searches pass true and hide columns 1 and 2, the bill columns. Bill searches
		/// pass false and show them.
		/// </summary>
		private void EnableSearchResult(bool isStandard = false)
		{
			this.m_c1FlexGridExtendSearch.Cols[1].Visible = !isStandard;
			this.m_c1FlexGridExtendSearch.Cols[2].Visible = !isStandard;
		}
		
		/// <summary>
		/// 表头搜索初始化
		/// </summary>
		private List<DefineColumn> InitSearchValueColumnList()
		{
			// Three visible search columns: bill number (width 50), bill name and component name.
			// Their Name values match the keys written in UpdateDataSearchValue.
			List<DefineColumn> columnList = new List<DefineColumn>();
			DefineColumn col = null;
            col = new DefineColumn();
            col.Caption = "清单号";
            col.Name = "BillID";
            col.Width = 50;
            columnList.Add(col);

			col = new DefineColumn();
			col.Caption = "清单名称";
			col.Name = "BillName";
			columnList.Add(col);

            col = new DefineColumn();
            col.Caption = "组件名称";
            col.Name = "CombinationName";
            columnList.Add(col);

			return columnList;
		}

		/// <summary>
		/// 初始化界面
		/// </summary>
		public void Show(StandardDesignLibManager standardDesignLibManager)
		{
			// A null manager is ignored, and the previous library stays bound. Unlike Show(path),
			// this overload does not reset the search tab or re-show a selection.
			if ( null == standardDesignLibManager )
			{
				return;
			}
			m_standardDesignLibManager = standardDesignLibManager;
			m_c1FlexGridExtendCatalog.CustomSource = standardDesignLibManager.CatalogRoot;
			m_c1FlexGridExtendCatalog.InitialControl();
		}
		
		/// <summary>
		/// 根据文件的路径，打开组件库文件，刷新界面
		/// </summary>
		public void Show(string path)
		{
			// The manager is reopened only when none is loaded or its FilePath differs from path.
			// Showing the same file again reuses the loaded library.
			if ( m_standardDesignLibManager == null || !CommonFunctions.FilePathEquals(m_standardDesignLibManager.FilePath, path) )
			{
				m_standardDesignLibManager = StandardDesignLibManager.Open(path);
			}
			if ( null == m_standardDesignLibManager )
				return;
			// Bill search is turned off when the loaded library reports IsCombination.
			this.c1ButtonExtendSearch.Enabled = !m_standardDesignLibManager.IsCombination;
			// Resets the search tab and switches back to the tree before the catalog is rebuilt.
			this.InitSearchValue();
			m_c1FlexGridExtendCatalog.CustomSource = m_standardDesignLibManager.CatalogRoot;
			m_c1FlexGridExtendCatalog.InitialControl();
			//默认选中第一个组件解耦
			this.Catalog_Click(null, null);
		}
		
		/// <summary>
		/// 初始化搜索值对象
		/// </summary>
		public void InitSearchValue()
		{
			// Empties the children of whatever root is held now, including one returned by the
			// last Find or Search, and then binds it.
			m_searchValueRoot.Children.Clear();
			this.m_c1FlexGridExtendSearch.CustomSource = m_searchValueRoot;
			this.m_c1FlexGridExtendSearch.Populate();
			// Setting tab 0 raises SelectedIndexChanged only when the index actually changes.
			this.c1DockingTabExtendCatalog.SelectedIndex = 0;
		}
		
        /// <summary>
        /// 单元格编辑后调用，用处是设置全选复选框状态
        /// </summary>
        private void c1FlexGridExtendDetail_AfterEdit(object sender, RowColEventArgs e)
        {
            // Only edits in the choice column matter. Edits elsewhere are ignored, and
            // InitEditable also keeps other columns read-only.
            if (e.Col != CheckIndex)
            {
                return;
            }
            // The checkbox state is read after the edit, so isChecked is the new value.
            bool isChecked = this.m_c1FlexGridExtendDetail.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked;
            ResStandardDesignEntity standardDesign = this.GetSelectStandardDesign() as ResStandardDesignEntity;
            // Row 0 is the select-all box and sets IsChoice on the whole QuantityRoot. Rows above
            // 1 map to a quantity through UserData, and row 1 is skipped.
            if (e.Row == 0)//全部选中或全部选中
            {
                if (standardDesign != null)
                {
                    standardDesign.QuantityRoot.IsChoice = isChecked;
                }
            }
            else if(e.Row > 1)
            {
                // Rows whose UserData is not a ResQuantityBaseEntity are left unchanged.
                ResQuantityBaseEntity quantity = this.m_c1FlexGridExtendDetail.Rows[e.Row].UserData as ResQuantityBaseEntity;
                if (quantity != null)
                {
                    quantity.IsChoice = isChecked;
                }
            }
            // The grid is refreshed before the header is recomputed, so a select-all change is
            // drawn on the rows before SetAllCheckState checks them.
            this.m_c1FlexGridExtendDetail.Update(false);
            this.SetAllCheckState(standardDesign);
            
        }

        /// <summary>
        /// 组件解耦的明细只有选中列是可以编辑的，其他列均禁止编辑
        /// </summary>
        private void InitEditable()
        {
            // Every column is locked first and then the choice column is unlocked. Only the
            // checkbox can be edited, whatever columns the current source produced.
            foreach (Column col in this.m_c1FlexGridExtendDetail.Cols)
            {
                col.AllowEditing = false;
            }
            this.m_c1FlexGridExtendDetail.Cols[CheckIndex].AllowEditing = true;
        }

		/// <summary>
		/// 搜索组件
		/// </summary>
		private void c1ButtonExtendFind_Click(object sender, EventArgs e)
		{
			// The text box is used as the query. The returned root replaces the search root and is
			// bound to the grid.
			m_searchValueRoot = this.m_standardDesignLibManager.SearchStandardDesign(this.textBoxCondition.Text);
			this.m_c1FlexGridExtendSearch.CustomSource = this.m_searchValueRoot;
			EnableSearchResult(true);
			this.m_c1FlexGridExtendSearch.Populate();
			// Re-runs the result click with null arguments, so the right pane follows the first
			// selected result or clears.
			c1FlexGridExtendSearch_Click(null, null);
		}

		/// <summary>
		/// 定位实体组件到树上
		/// </summary>
		private void c1ButtonExtendGoTo_Click(object sender, EventArgs e)
		{
			// Requires a selected search result. Without one, a message is shown and nothing
			// moves.
			ResSearchValue select = C1FlexGridHelper.GetSelectedItem<ResSearchValue>(m_c1FlexGridExtendSearch);
			if ( null == select )
			{
				PopMessage.PopupMessage("请选择组件再进行定位");
				return;
			}
			// The tree is expanded and selected while the search tab is still active, and only
			// then does the tab switch.
			SyncSelectItem(select);
			// Moving from the search tab to tab 0 fires SelectedIndexChanged, which runs
			// Catalog_Click and fills the detail grid. The bill lookup below relies on those rows
			// already being there.
			c1DockingTabExtendCatalog.SelectedIndex = 0;
			// For bill search results, the detail cursor is also moved to the row holding that
			// bill, if it is present.
			if ( null != select.Bill )
			{
				Row r = m_c1FlexGridExtendDetail.FindRowByUserData( select.Bill );
				if ( null != r )
				{
					m_c1FlexGridExtendDetail.Row = r.Index; 
				}
			}
		}
		
		private void SyncSelectItem( ResSearchValue selectValue )
		{
			// Finds the catalog row holding the result's component, expands its node and rebuilds
			// the grid. The selected row is set after InitialControl.
			Row selectRow = m_c1FlexGridExtendCatalog.FindRowByUserData(selectValue.StandardDesignEntity);
			m_c1FlexGridExtendCatalog.ExpandControlNode(selectRow.Node,true);
			m_c1FlexGridExtendCatalog.InitialControl();
			m_c1FlexGridExtendCatalog.Row = selectRow.Index;
		}

		/// <summary>
		/// 搜索清单
		/// </summary>
		private void c1ButtonExtendSearch_Click(object sender, EventArgs e)
		{
			// Same flow as the find button, but it searches bills and keeps the bill columns
			// visible.
			m_searchValueRoot = this.m_standardDesignLibManager.SearchBill(this.textBoxCondition.Text);
			this.m_c1FlexGridExtendSearch.CustomSource = this.m_searchValueRoot;
			this.EnableSearchResult(false);
			this.m_c1FlexGridExtendSearch.Populate();
			c1FlexGridExtendSearch_Click(null, null);
		}

		/// <summary>
		/// 查询选择组件结果
		/// </summary>
		private void c1FlexGridExtendSearch_Click(object sender, EventArgs e)
		{
			// Called on clicks, after each search and on a tab change to the search page. It
			// always reads the current selection itself.
			Row curRow = C1FlexGridHelper.GetSelectedRow(this.m_c1FlexGridExtendSearch);

			if ( null == curRow )
			{
				this.ShowStandardDesignDetail(null);
			}
			else
			{
				// UserData is captured before Populate rebuilds the rows.
				ResSearchValue selectValue = curRow.UserData as ResSearchValue;
				this.m_c1FlexGridExtendSearch.Populate();

				// The old row index is checked against the rebuilt row count. If it is now past
				// the end, the detail pane is cleared.
				if ( curRow.Index >= this.m_c1FlexGridExtendSearch.Rows.Count )
				{
					this.ShowStandardDesignDetail(null);
				}
				else
				{
					this.m_c1FlexGridExtendSearch.Row = curRow.Index;
					
					// Module and submodule results show their children. Anything else, including a
					// result with no component, goes to the detail view, where a failed cast gives
					// null and an empty grid.
					if ( null != selectValue.StandardDesignEntity && (selectValue.StandardDesignEntity.TypeID == ResCatalogType.MOUDLE || selectValue.StandardDesignEntity.TypeID == ResCatalogType.SUBMOUDLE) )
					{
						this.ShowStandardDesign(selectValue.StandardDesignEntity);
					}
					else
					{
						ResStandardDesignEntity tem = selectValue.StandardDesignEntity as ResStandardDesignEntity;
						ShowStandardDesignDetail(tem);
					}
							
					this.InitEditable();
				}
			}
		}

		/// <summary>
		/// Handlers are removed only when the handle is destroyed as part of Dispose. Handles
		/// recreated during a control's life keep their subscriptions.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);
			if ( !this.Disposing )
			{
				return;
			}

			// Handlers are detached once the handle is gone while the control is being disposed.
			// Any failure during this is swallowed so that teardown continues.
			try
			{
                c1ButtonExtendFind.MouseEnter -= new EventHandler(toolTip_MouseEnter);
                c1ButtonExtendFind.MouseLeave -= new EventHandler(toolTip_MouseLeave);
                c1ButtonExtendGoTo.MouseEnter -= new EventHandler(toolTip_MouseEnter);
                c1ButtonExtendGoTo.MouseLeave -= new EventHandler(toolTip_MouseLeave);
                c1ButtonExtendSearch.MouseEnter -= new EventHandler(toolTip_MouseEnter);
                c1ButtonExtendSearch.MouseLeave -= new EventHandler(toolTip_MouseLeave);
                m_c1FlexGridExtendCatalog.UpdateDataEvent -= new C1FlexGridExtend<ResStandardDesignCatalogEntity>.UpdateDataHandle(this.UpdateCatalogNode);
                m_c1FlexGridExtendCatalog.Click -= new EventHandler(Catalog_Click);
                m_c1FlexGridExtendCatalog.DoubleClick -= new EventHandler(this.CatalogDoubleClick);
                m_c1FlexGridExtendCatalog.AfterCollapse -= new RowColEventHandler(this.CatalogAfterCollapse);
                m_c1FlexGridExtendStandardDesign.UpdateDataEvent -= new C1FlexGridExtend<ResStandardDesignCatalogEntity>.UpdateDataHandle(this.UpdateStandardDesign);
                m_c1FlexGridExtendDetail.UpdateDataEvent -= new C1FlexGridExtend<ResQuantityBaseEntity>.UpdateDataHandle(this.UpdateStandardDesignDetail);
                m_c1FlexGridExtendDetail.AfterEdit -= new RowColEventHandler(c1FlexGridExtendDetail_AfterEdit);
                m_c1FlexGridExtendSearch.Click -= new EventHandler(c1FlexGridExtendSearch_Click);
                m_c1FlexGridExtendSearch.DoubleClick -= new EventHandler(this.CatalogDoubleClick);
                m_c1FlexGridExtendSearch.UpdateDataEvent -= new C1FlexGridExtend<ResSearchValue>.UpdateDataHandle(UpdateDataSearchValue);
                c1DockingTabExtendCatalog.SelectedIndexChanged -= new EventHandler(c1DockingTabExtendCatalog_SelectedIndexChanged);
                c1ButtonExtendSearch.Click -= new EventHandler(c1ButtonExtendSearch_Click);
                c1ButtonExtendGoTo.Click -= new EventHandler(c1ButtonExtendGoTo_Click);
                c1ButtonExtendFind.Click -= new EventHandler(c1ButtonExtendFind_Click);
                this.toolStripMenuItemImport.Click -= new System.EventHandler(this.toolStripMenuItemImport_Click);
                this.Load -= new EventHandler(UserControlStandardDesignSelectList_Load);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Keeps the right pane in step with the active tab. Tab 0 re-shows the tree selection, and
		/// any other tab re-shows the search selection.
		/// </summary>
		private void c1DockingTabExtendCatalog_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ( c1DockingTabExtendCatalog.SelectedIndex == 0 )//导航
			{
               this.Catalog_Click(null, null);
			}
			else
			{
                this.c1FlexGridExtendSearch_Click(null, null);
			}
		}
		
		/// <summary>
		/// 通过路径获取对象
		/// </summary>
		public object GetResourceByPath(string path)
		{
			// Returns the loaded manager only when path names the same file. In every other case,
			// including before any library is loaded, the result is null.
			if ( m_standardDesignLibManager != null )
			{
				if ( CommonFunctions.FilePathEquals(path,m_standardDesignLibManager.FilePath) )
				{
					return m_standardDesignLibManager;
				}
			}
			return null;
		}
		
		/// <summary>
		/// 导入投标清单+名称及说明到组件库
		/// </summary>
		private void toolStripMenuItemImport_Click(object sender, EventArgs e)
		{
			// Looks among the catalog root's direct children for a folder named "投标报价清单" after
			// trimming. If there is none, one is created and added.
			bool isNew = true;
			ResStandardDesignCatalogEntity tenderBillCatalog = null;
			ResStandardDesignCatalogEntity stanardCatalog = m_c1FlexGridExtendCatalog.CustomSource;
			foreach (ResStandardDesignCatalogEntity catalog in stanardCatalog.Children)
			{
				if (catalog.CatalogName.Trim().Equals("投标报价清单"))
				{
					tenderBillCatalog = catalog;
					isNew = false;
					break;
				}
			}
			if (isNew)
			{
				tenderBillCatalog = new ResStandardDesignCatalogEntity();
				tenderBillCatalog.CatalogName = "投标报价清单";
				stanardCatalog.AddChild(tenderBillCatalog);
			}
			// The folder is locked before the file dialog opens, so a cancelled dialog still
			// leaves it added and locked. SelectCombinationCode's tender mode matches only
			// components whose parent has LockStatus set.
			tenderBillCatalog.LockStatus = true;

			// The dialog is given a help page for the template, the Excel file filter and the
			// application path.
			FormFileOpen open = new FormFileOpen(SystemPath.ApplicationPath + @"\Help\投标报价清单模板.htm", SystemPath.EXCEL_FILE_FILTER, SystemPath.ApplicationPath);
			if (open.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				string path = open.GetFileName();
				if (path == string.Empty)
				{
					return;
				}
				// Only the "投标报价" sheet is requested, with 8 passed as its value to
				// ExcelUtil.GetDataBySheetNames.
				Dictionary<string, int> sheets = new Dictionary<string, int>();
				sheets.Add("投标报价", 8);
				ExcelFileInfo excelData = ExcelUtil.GetDataBySheetNames(path, sheets);

				// No readable sheet and a wrong column layout both offer to open the Excel
				// template. An empty table only reports that there is no data.
				if (excelData == null || excelData.SheetInfoList == null || excelData.SheetInfoList.Count == 0)
				{
					PopMessage.PopupMessage("选择的EXCEL文件，没有读取到有用数据！");
					OpenModelExcelFile();
					return;
				}
				//虽然是获取字典里面指定的sheet数据，但是还是统一按第一组（sheet）数据处理
				DataTable dtTemp = excelData.SheetInfoList[0].source;
				// The sheet must have all seven required headers, checked by
				// checkImportExcelIsCorrect.
				if (!checkImportExcelIsCorrect(dtTemp))
				{
					PopMessage.PopupMessage("选择的EXCEL文件，格式不正确！");
					OpenModelExcelFile();
					return;
				}
				if (dtTemp.Rows.Count == 0)
				{
					PopMessage.PopupMessage("选择的EXCEL文件没有数据！");
					return;
				}
				// Everything previously imported into the folder is dropped, so each import
				// replaces the last one.
				tenderBillCatalog.Children.Clear();
				ResStandardDesignEntity lastCombin = null;
				#region 导入5.0的投标报价清单
				// If any "序号" value contains a dot, the whole sheet is treated as the dotted
				// layout. Otherwise the grouping in TransferTenderBill4OnlyBill is used.
				bool isSupportStandard = false;//是否是5.0的投标报价清单
                bool isContainCharacter = dtTemp.Columns.Contains("项目特征");
				foreach (DataRow row in dtTemp.Rows)
				{
					string index = (row["序号"] ?? "").ToString();
					if (index.Contains("."))
					{
						isSupportStandard = true;
						break;
					}
				}
				if (isSupportStandard)
				{
					foreach (DataRow row in dtTemp.Rows)
					{
						try
						{
							//序号说明(7.0支持5.0导入) 组成为XX 或者XX.XX(XX都是数字)
							//为XX的 表示是组件(例如 1 2 3)
							//为XX.XX的 表示是该组件下的子节点(诸如 1.1 1.2 3.2)
							string index = (row["序号"] ?? "").ToString();
							// Rows with a blank "序号" or one that fails IsNumeric are skipped.
							if (((index ?? "").Trim() == "") || (!index.IsNumeric())) continue;
							// An index without a dot, such as "3", starts a new component under
							// the folder. A dotted index such as "3.2" becomes a fee item under
							// the most recent component.
							if (!index.Contains("."))
							{
								ResStandardDesignEntity standard = new ResStandardDesignEntity();
								standard.OrderID = (row["序号"] ?? "").ToString();
								standard.Code = (row["清单编码"] ?? "").ToString();
								standard.Name = (row["名称及说明"] ?? "").ToString();
								standard.Unit = (row["单位"] ?? "").ToString();
								standard.Remark = (row["备注"] ?? "").ToString();
                                if (isContainCharacter)
                                {
                                    standard.Remark = (row["项目特征"] ?? "").ToString();
                                }
								lastCombin = standard;
								tenderBillCatalog.AddChild(standard);
							}
							else
							{
								// Fee items that appear before any component row have no owner and
								// are dropped.
								if (lastCombin == null) continue;
								ResSingleFeeQuantityEntity quantity = new ResSingleFeeQuantityEntity();
								quantity.OrderID = (row["序号"] ?? "").ToString();
								quantity.Code = (row["清单编码"] ?? "").ToString().Trim();
								quantity.Name = (row["名称及说明"] ?? "").ToString();
								quantity.Unit = (row["单位"] ?? "").ToString();
								// A component with no unit takes the unit of its first fee item
								// that has one.
								if ((lastCombin.Unit ?? "").Trim() == "")
								{
									lastCombin.Unit = quantity.Unit;
								}
								quantity.Formula = (row["工程量"] ?? "").ToString();
								quantity.UseParentAmount = true;
								quantity.MarketPrice = (row["投标单价"] ?? "").ToString().ToDecimal();
								quantity.Remark = (row["备注"] ?? "").ToString();
                                if (isContainCharacter)
                                {
                                    quantity.Remark = (row["项目特征"] ?? "").ToString();
                                }
                                // Codes of five or more characters look up BelongCatalog in
                                // BillCatalogDic by their first five characters. The surrounding
                                // catch makes any exception skip only that row.
                                if (quantity.Code.Length >= 5)
								{
                                    quantity.BelongCatalog = SystemParameters.BillCatalogDic[quantity.Code.Substring(0, 5)] ?? "";
		                    	}

								lastCombin.QuantityRoot.AddChild(quantity);
							}

						}
						catch
						{ }
					}
				}
				#endregion
				#region 导入4类的投标报价清单
				else
				{
					// lastCombin is still null here. The grouping routine creates components
					// itself, and the remark column is "项目特征" when the sheet has it.
					TransferTenderBill4OnlyBill(dtTemp, lastCombin, tenderBillCatalog, isContainCharacter ? "项目特征" : "备注");
				}
				#endregion

                // After either import path, the catalog grid is repopulated and the whole library
                // is saved back to its own file.
                ProgressBarExtend.Show(true);
				ProgressBarExtend.UpdateStatus(100, 10, "刷新组件目录", true);
				this.m_c1FlexGridExtendCatalog.Populate();
				this.m_standardDesignLibManager.Save(m_standardDesignLibManager.FilePath);
                ProgressBarExtend.Hide();
			}

		}
		
		//********************导入投标报价清单到组件库start*************************
		/// <summary>
		/// 4类投标清单导入
		/// </summary>
		/// <param name="dataValue"></param>
		/// <param name="lastCombin"></param>
		/// <param name="newCatalog"></param>
        /// <param name="characterColName">项目特征列名称，兼容不同的投标清单格式</param>
		private void TransferTenderBill4OnlyBill(DataTable dataValue, ResStandardDesignEntity lastCombin, ResStandardDesignCatalogEntity newCatalog, string characterColName)
		{
			// Groups rows into components by name. A new component starts when there is no current
			// name or when the row's name does not contain it.
			string combinaName = "";
			foreach (DataRow row in dataValue.Rows)
			{
				try
				{
					string serialNo = (row["序号"] ?? "").ToString();
					string name = (row["名称及说明"] ?? "").ToString();
					if ((serialNo ?? "").Trim() == "" || !serialNo.IsNumeric()) continue;
					// For example, a row named "变电站安装" starts component "变电站" (see
					// GetCombinaName). A following row "变电站基础" contains "变电站" and joins it, while
					// "线路工程" starts a new component.
					if ((combinaName ?? "").Trim() == "" || name.IndexOf(combinaName) < 0)
					{
						ResStandardDesignEntity standard = new ResStandardDesignEntity();
						standard.OrderID = (row["序号"] ?? "").ToString();
						standard.Code = "";
						// Components made here have an empty code and Amount 1. The row that
						// starts a group is also added below as that group's first fee item.
						standard.Name = GetCombinaName(name);
						standard.Unit = (row["单位"] ?? "").ToString();
						standard.Amount = 1;
						lastCombin = standard;
						newCatalog.AddChild(standard);
						combinaName = standard.Name;
					}

					// Every numeric row becomes a fee item, using the same field mapping as the
					// dotted import.
					ResSingleFeeQuantityEntity quantity = new ResSingleFeeQuantityEntity();
					quantity.OrderID = (row["序号"] ?? "").ToString();
					quantity.Code = (row["清单编码"] ?? "").ToString().Trim();
					quantity.Name = (row["名称及说明"] ?? "").ToString();
					quantity.Unit = (row["单位"] ?? "").ToString();
					if ((lastCombin.Unit ?? "").Trim() == "")
					{
						lastCombin.Unit = quantity.Unit;
					}
					quantity.Formula = (row["工程量"] ?? "").ToString();
					quantity.UseParentAmount = true;
					quantity.MarketPrice = (row["投标单价"] ?? "").ToString().ToDecimal();
					// The remark comes from the caller-chosen column, so the 项目特征 text replaces 备注
					// when that column exists.
					quantity.Remark = (row[characterColName] ?? "").ToString();
                    if (quantity.Code.Length >= 5)
                    {
                        quantity.BelongCatalog = SystemParameters.BillCatalogDic[quantity.Code.Substring(0, 5)] ?? "";
                    }
					lastCombin.QuantityRoot.AddChild(quantity);
				}
				catch
				{ }
			}
		}
		
		/// <summary>
		/// 根据 项目名称获得单位工程名称（投标清单默认会生成一个单位工程名称，但3.0导入数据无法自动生成，因此需要生成一个）
		/// </summary>
		private string GetCombinaName(string BillName)
		{
			// Removes every occurrence of "安装" from the bill name. Names without it come back
			// unchanged.
			return BillName.Replace("安装", "");
		}
		
		/// <summary>
		/// 打开投标报价清单Excel的模板文件
		/// </summary>
		private static void OpenModelExcelFile()
		{
			// The template is opened only after the user answers Yes. Process.Start hands the .xls
			// file to the shell's default program.
			if (MessageBoxExtend.Show("是否打开Excel模版？", "提示") == System.Windows.Forms.DialogResult.Yes)
			{
				//打开excel模板文件
				string templateFileName = SystemPath.EDEExcelExportTemplatePath + @"\投标报价清单模板.xls";
				if (System.IO.File.Exists(templateFileName))
				{
					System.Diagnostics.Process.Start(templateFileName);
				}
				else
				{
					PopMessage.PopupMessage("<投标报价清单模板.xls>文件不存在！");
				}
			}
		}
		
		/// <summary>
		/// 检查导入的文化是否正确
		/// </summary>
		/// <param name="dtTemp"></param>
		/// <returns></returns>
		private bool checkImportExcelIsCorrect( DataTable dtTemp)
		{
			// Requires all seven headers and a non-null table. "项目特征" is optional and only checked
			// later by the import.
			bool bRet = dtTemp != null &&
			dtTemp.Columns.Contains("序号") &&
			dtTemp.Columns.Contains("清单编码") &&
			dtTemp.Columns.Contains("名称及说明") &&
			dtTemp.Columns.Contains("单位") &&
			dtTemp.Columns.Contains("工程量") &&
			dtTemp.Columns.Contains("投标单价") &&
			dtTemp.Columns.Contains("备注");
			
			return bRet;
		}

        /// <summary>
        /// 定位组件库中的组件，目前是根据code，也就是从客户端调用，如果服务端要使用的话，要改成按结构+关键字的方式定位组件才行，
        /// 因为编码不是唯一的，而关键字如果是按结构取的话稳定性会比编码要好
        /// </summary>
        public void SelectCombinationCode(string combinationCode, string billCode = "", bool isTenderBill = false)
		{
			// Searches the catalog in a wrap-around: first the rows after the current one, then
			// from the first non-fixed row up to and including the current one. Repeated calls
			// with the same non-unique code therefore step through the matches. For example, with
			// 1 fixed row and the cursor on row 0, the index becomes 1, rows 2 to the end are
			// scanned, and then row 1.
			int curRowIndex = this.m_c1FlexGridExtendCatalog.Row;
			if (curRowIndex < this.m_c1FlexGridExtendCatalog.Rows.Fixed)
			{
				curRowIndex = this.m_c1FlexGridExtendCatalog.Rows.Fixed;
			}
			bool isFind = false;
			Node findNode = null;
			//从当前行往后找
			for (int i = curRowIndex + 1; i < this.m_c1FlexGridExtendCatalog.Rows.Count; i++)
			{
				ResStandardDesignCatalogEntity curItem = this.m_c1FlexGridExtendCatalog.Rows[i].UserData as ResStandardDesignCatalogEntity;
				// Tender mode matches a COMNATION node by its Name and requires its parent folder
				// to be locked. The normal mode matches by Code.
				if (isTenderBill)
				{
					if (curItem != null && curItem.TypeID == ResCatalogType.COMNATION && curItem.Parent.LockStatus && (curItem as ResStandardDesignEntity).Name == combinationCode)
					{
						isFind = true;
						findNode = this.m_c1FlexGridExtendCatalog.Rows[i].Node;
						break;
					}
				}
				else
				{
					if (curItem != null && curItem.TypeID == ResCatalogType.COMNATION && (curItem as ResStandardDesignEntity).Code == combinationCode)
					{
						isFind = true;
						findNode = this.m_c1FlexGridExtendCatalog.Rows[i].Node;
						break;
					}
				}
			}
			if (!isFind)
			{
				//往前面找
				for (int i = this.m_c1FlexGridExtendCatalog.Rows.Fixed; i <= curRowIndex && i < this.m_c1FlexGridExtendCatalog.Rows.Count; i++)
				{
					ResStandardDesignCatalogEntity curItem = this.m_c1FlexGridExtendCatalog.Rows[i].UserData as ResStandardDesignCatalogEntity;
					if (isTenderBill)
					{
						if (curItem != null && curItem.TypeID == ResCatalogType.COMNATION && curItem.Parent.LockStatus && (curItem as ResStandardDesignEntity).Name == combinationCode)
						{
							isFind = true;
							findNode = this.m_c1FlexGridExtendCatalog.Rows[i].Node;
							break;
						}
					}
					else
					{
						if (curItem != null && curItem.TypeID == ResCatalogType.COMNATION && (curItem as ResStandardDesignEntity).Code == combinationCode)
						{
							isFind = true;
							findNode = this.m_c1FlexGridExtendCatalog.Rows[i].Node;
							break;
						}
					}
				}
			}
			// On a match, ancestors are expanded, the row is selected and scrolled to the top, and
			// Catalog_Click fills the detail grid. Only after that can a bill be located inside
			// it.
			if (isFind)
			{
				//定位这个节点
				ExpendNode(findNode);
				this.m_c1FlexGridExtendCatalog.Row = findNode.Row.Index;
				this.m_c1FlexGridExtendCatalog.TopRow = this.m_c1FlexGridExtendCatalog.Row;
				this.Catalog_Click(null, null);

				//如果选中了节点，再定位清单
				if (billCode.IsNotBlank()) 
				{
					SelectBillCode(billCode);
				}
			}
		}

		/// <summary>
		/// 定位费用清单
		/// </summary>
		public void SelectBillCode(string billCode)
		{
			// Uses the same wrap-around scan as SelectCombinationCode, but over the detail grid.
			// It moves the cursor only and does not refresh any other pane.
			int curRowIndex = this.m_c1FlexGridExtendDetail.Row;
			if (curRowIndex < this.m_c1FlexGridExtendDetail.Rows.Fixed)
			{
				curRowIndex = this.m_c1FlexGridExtendDetail.Rows.Fixed;
			}
			bool isFind = false;
			Node findNode = null;
			//从当前行往后找
			for (int i = curRowIndex + 1; i < this.m_c1FlexGridExtendDetail.Rows.Count; i++)
			{
				ResQuantityBaseEntity curItem = this.m_c1FlexGridExtendDetail.Rows[i].UserData as ResQuantityBaseEntity;
				// A row matches on an exact code. Rows whose quantity type is not
				// QuantityType.BILL may also match on the 7-character prefix rule in
				// CheckBillCode.
				if ((curItem != null) && (curItem.Code == billCode || (curItem.GetQuantityType() != QuantityType.BILL && CheckBillCode(curItem.Code, billCode))))	//和方案清单编码相同
				{
					isFind = true;
					findNode = this.m_c1FlexGridExtendDetail.Rows[i].Node;
					break;
				}
			}
			// The second pass starts at the first non-fixed row and stops at the clamped current
			// row, so every row is checked exactly once.
			if (!isFind)
			{
				//往前面找
				for (int i = this.m_c1FlexGridExtendDetail.Rows.Fixed; i <= curRowIndex && i < this.m_c1FlexGridExtendDetail.Rows.Count; i++)
				{
					ResQuantityBaseEntity curItem = this.m_c1FlexGridExtendDetail.Rows[i].UserData as ResQuantityBaseEntity;
					if ((curItem != null) && (curItem.Code == billCode || (curItem.GetQuantityType() != QuantityType.BILL && CheckBillCode(curItem.Code, billCode))))	//和方案清单编码相同
					{
						isFind = true;
						findNode = this.m_c1FlexGridExtendDetail.Rows[i].Node;
						break;
					}
				}
			}
			// The row is made visible by expanding its ancestors before it is selected and
			// scrolled to the top.
			if (isFind)
			{
				//定位这个节点
				ExpendNode(findNode);
				this.m_c1FlexGridExtendDetail.Row = findNode.Row.Index;
				this.m_c1FlexGridExtendDetail.TopRow = this.m_c1FlexGridExtendDetail.Row;
			}
		}
		/// <summary>
		/// 比较code,如果前7位相同就认为相同
		/// </summary>
		private bool CheckBillCode(string code1,string code2)
		{
			// Compares the first seven characters without regard to case. For example, "500101001"
			// and "500101002" share "5001010" and match, while any code shorter than seven
			// characters never matches.
			if (code1.Length>=7 && code2.Length>=7 )
			{
				if (code1.Substring(0,7).ToUpper() == code2.Substring(0,7).ToUpper())
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 展开所有父节点
		/// </summary>
		/// <param name="node"></param>
		private void ExpendNode( Node node )
		{
			// A null node is ignored. Only ancestors are expanded; the node itself keeps its own
			// state.
			if ( null == node )
				return;
			// Recurses to the root first and then expands on the way back down. Each parent with
			// children is opened from the top of the tree toward the node.
			if ( null != node.Parent )
			{
				ExpendNode(node.Parent);
				if ( node.Parent.Children > 0 && !node.Parent.Expanded )
				{
					node.Parent.Expanded = true;
				}
			}
		}
	}
}
