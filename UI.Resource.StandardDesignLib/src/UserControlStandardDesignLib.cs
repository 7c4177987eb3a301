/*
 * Edits one standard-design or combination library in three linked grids: a catalog tree on the
 * left, the components of the chosen catalog at upper right, and the quantity details of the
 * chosen component below them, with the resource manager's control docked underneath. Show(path)
 * opens the library through StandardDesignLibManager, builds the grid headers from
 * StandardDesignLibCommon and binds the catalog root. From there each click cascades down: a
 * catalog click fills the component list, a component click fills the detail grid, and a detail
 * click fills the information panels. Every edit sets the shared IsModify flag, and only a
 * successful SaveImpl clears it. Resources picked in the resource manager arrive through events
 * that are subscribed only while the window handle exists. EnableButton records the last selected
 * grid, and the toolbar buttons act on that grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using Model.ResourceModel;
using C1.Win.C1FlexGrid;
using Base.BaseSetting;
using Base.CustomControls;
using Base.BaseData;
using Business.Command;
using QuantityType = Base.BaseData.DefineEnum.QuantityType;
namespace UI.Resource.StandardDesignLib
{
    /// <summary>
    /// The grids shown on screen are C1FlexGridExtend instances created in the constructor. The
    /// three C0FlexGridExtend controls laid out in InitializeComponent only supply a parent
    /// container and are then hidden.
    /// </summary>
    public class UserControlStandardDesignLib : BaseUserControl, Base.BaseInterface.INotify, Base.BaseInterface.IResourceOwner
    {
        private ToolStripButton toolStripButton10;
        private ToolStripButton toolStripButton11;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton toolStripButton12;
        private ToolStripButton toolStripButton13;
        private ToolStripButton toolStripButton14;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton toolStripButton15;
        private ToolStripButton toolStripButton16;
        private ToolStripButton toolStripButton17;
        private ToolStripButton toolStripButton18;
        private ToolStripButton tsbtnCombKeyInsert;
        private ToolStripButton toolStripButton19;

        /// <summary>
        /// Holds the flow panel with the action buttons. It is 29 pixels high, and the panel-height
        /// sums in Load and PictureBoxHide_Click subtract that height.
        /// </summary>
        private Panel panelTop;
        private FlowLayoutPanel flowLayoutPanel1;
        private Base.CustomControls.GradientButton buttonAddSibling;
        private Base.CustomControls.GradientButton buttonAddChild;
        private Base.CustomControls.GradientButton buttonMoveUp;
        private Base.CustomControls.GradientButton buttonMoveDown;
        private Base.CustomControls.GradientButton buttonDelete;
        private Base.CustomControls.GradientButton buttonSetSubentry;

        /// <summary>
        /// The middle band holds the catalog tree on the left and the component and detail grids on
        /// the right. Its Height is recalculated at load and whenever the resource panel is hidden
        /// or shown.
        /// </summary>
        private Panel panelMiddle;
        private Panel panelMiddleRight;
        private SplitContainer splitContainerMiddle;
        private C1.Win.C1Command.C1DockingTab c1DockingTab1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        /// <summary>
        /// Its Parent, the 组件列表 tab page, receives m_c1FlexGridExtendStandardDesign, and the
        /// control itself is hidden.
        /// </summary>
        private Base.CustomControls.C0FlexGridExtend c1FlexGridList;
        private C1.Win.C1Command.C1DockingTab c1DockingTab2;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage3;
        /// <summary>
        /// Its Parent, the 组件明细 tab page, receives m_c1FlexGridExtendDetail, and the control itself
        /// is hidden.
        /// </summary>
        private Base.CustomControls.C0FlexGridExtend c1FlexGridDetail;

        /// <summary>
        /// SplitterButton.AddShowHideEvent is attached to this splitter in the constructor, so it
        /// gets the shared show/hide behaviour for the left tree panel.
        /// </summary>
        private Splitter splitterLeft;
        private Panel panelMiddleLeft;
        /// <summary>
        /// Its Parent receives m_c1FlexGridExtendCatalog, and the control itself is hidden.
        /// </summary>
        private Base.CustomControls.C0FlexGridExtend c1FlexGridChapterTree;

        /// <summary>
        /// Besides resizing the bottom panel, this splitter hosts the hide/show label that
        /// SetResourceLibAutoHide adds. PictureBoxHide_Click switches it between top and bottom
        /// docking.
        /// </summary>
        private Splitter splitterDown;
        /// <summary>
        /// Starts empty. The Load handler docks the resource manager's own control into it.
        /// </summary>
        private Panel panelBottom;

        /// <summary>
        /// Attached to the component grid in the constructor. Its Opening handler refreshes item
        /// states through EnableButton.
        /// </summary>
        private ContextMenuStrip contextMenuStandardDesignList;
        private ToolStripMenuItem menuItemAdd;
        private ToolStripMenuItem menuItemDelete;

        /// <summary>
        /// Attached to the detail grid in the constructor. EnableButton looks its items up by their
        /// Name strings, so renaming an item breaks those lookups.
        /// </summary>
        private ContextMenuStrip contextMenuStandardDesignDetail;
        private ToolStripMenuItem menuItemAddDetail;
        private ToolStripMenuItem menuItemAddRation;
        private ToolStripMenuItem menuItemAddMaterial;
        private ToolStripMenuItem menuItemAddEquipment;
        private ToolStripMenuItem menuItemRestoreRation;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem menuItemDeleteDetail;

        ////目录菜单
        private ContextMenuStrip contextMenuCatalog;
        /// <summary>
        /// The catalog menu's items are used only when the library is writable, because InitHeader
        /// attaches contextMenuCatalog to the catalog grid only in that case.
        /// </summary>
        private ToolStripMenuItem toolStripMenuItemAdd;
        private ToolStripMenuItem toolStripMenuItemAddChild;
        private ToolStripMenuItem toolStripMenuItemRemove;

        /// <summary>
        /// Owns the three context menus and imageListHide, which are created with this container,
        /// so they are disposed together with it in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Runs on top of OnHandleDestroyed, which has already disposed the information panels and
        /// the hide label.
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
        /// Docked controls are laid out in reverse order of addition. panelTop is added last and
        /// takes the top edge first, then panelMiddle stacks under it, then splitterDown, and
        /// panelBottom fills the rest. The same rule puts panelMiddleLeft at the left of
        /// panelMiddle, with the splitter beside it and the right panel filling the remainder.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlStandardDesignLib));
            this.toolStripButton10 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton11 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton12 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton13 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton14 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton15 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton16 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton17 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton18 = new System.Windows.Forms.ToolStripButton();
            this.tsbtnCombKeyInsert = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton19 = new System.Windows.Forms.ToolStripButton();
            this.panelTop = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonAddSibling = new Base.CustomControls.GradientButton();
            this.buttonAddChild = new Base.CustomControls.GradientButton();
            this.buttonMoveUp = new Base.CustomControls.GradientButton();
            this.buttonMoveDown = new Base.CustomControls.GradientButton();
            this.buttonDelete = new Base.CustomControls.GradientButton();
            this.buttonSetSubentry = new Base.CustomControls.GradientButton();
            this.c1ButtonExport = new Base.CustomControls.GradientButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.panelMiddle = new System.Windows.Forms.Panel();
            this.panelMiddleRight = new System.Windows.Forms.Panel();
            this.splitContainerMiddle = new System.Windows.Forms.SplitContainer();
            this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1FlexGridList = new Base.CustomControls.C0FlexGridExtend();
            this.c1DockingTab2 = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage3 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1FlexGridDetail = new Base.CustomControls.C0FlexGridExtend();
            this.splitterLeft = new System.Windows.Forms.Splitter();
            this.panelMiddleLeft = new System.Windows.Forms.Panel();
            this.c1FlexGridChapterTree = new Base.CustomControls.C0FlexGridExtend();
            this.splitterDown = new System.Windows.Forms.Splitter();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.contextMenuStandardDesignList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStandardDesignDetail = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemAddDetail = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBill = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemAddRation = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemAddMaterial = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemAddEquipment = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSingleFee = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeleteDetail = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemParentAmout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemRestoreRation = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemCopyDetail = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPasteDetail = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCatalog = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddChild = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.imageListHide = new System.Windows.Forms.ImageList(this.components);
            this.panelTop.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelMiddle.SuspendLayout();
            this.panelMiddleRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMiddle)).BeginInit();
            this.splitContainerMiddle.Panel1.SuspendLayout();
            this.splitContainerMiddle.Panel2.SuspendLayout();
            this.splitContainerMiddle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
            this.c1DockingTab1.SuspendLayout();
            this.c1DockingTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab2)).BeginInit();
            this.c1DockingTab2.SuspendLayout();
            this.c1DockingTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridDetail)).BeginInit();
            this.panelMiddleLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridChapterTree)).BeginInit();
            this.contextMenuStandardDesignList.SuspendLayout();
            this.contextMenuStandardDesignDetail.SuspendLayout();
            this.contextMenuCatalog.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripButton10
            // 
            this.toolStripButton10.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton10.Image")));
            this.toolStripButton10.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton10.Name = "toolStripButton10";
            this.toolStripButton10.Size = new System.Drawing.Size(49, 23);
            this.toolStripButton10.Text = "新增";
            // 
            // toolStripButton11
            // 
            this.toolStripButton11.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton11.Image")));
            this.toolStripButton11.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton11.Name = "toolStripButton11";
            this.toolStripButton11.Size = new System.Drawing.Size(85, 23);
            this.toolStripButton11.Text = "新增独立费";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton12
            // 
            this.toolStripButton12.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton12.Image")));
            this.toolStripButton12.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton12.Name = "toolStripButton12";
            this.toolStripButton12.Size = new System.Drawing.Size(49, 23);
            this.toolStripButton12.Text = "剪切";
            // 
            // toolStripButton13
            // 
            this.toolStripButton13.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton13.Image")));
            this.toolStripButton13.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton13.Name = "toolStripButton13";
            this.toolStripButton13.Size = new System.Drawing.Size(49, 23);
            this.toolStripButton13.Text = "复制";
            // 
            // toolStripButton14
            // 
            this.toolStripButton14.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton14.Image")));
            this.toolStripButton14.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton14.Name = "toolStripButton14";
            this.toolStripButton14.Size = new System.Drawing.Size(49, 23);
            this.toolStripButton14.Text = "粘贴";
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton15
            // 
            this.toolStripButton15.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton15.Image")));
            this.toolStripButton15.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton15.Name = "toolStripButton15";
            this.toolStripButton15.Size = new System.Drawing.Size(73, 23);
            this.toolStripButton15.Text = "还原定额";
            // 
            // toolStripButton16
            // 
            this.toolStripButton16.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton16.Image")));
            this.toolStripButton16.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton16.Name = "toolStripButton16";
            this.toolStripButton16.Size = new System.Drawing.Size(49, 23);
            this.toolStripButton16.Text = "删除";
            // 
            // toolStripButton17
            // 
            this.toolStripButton17.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton17.Image")));
            this.toolStripButton17.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton17.Name = "toolStripButton17";
            this.toolStripButton17.Size = new System.Drawing.Size(49, 23);
            this.toolStripButton17.Text = "上移";
            // 
            // toolStripButton18
            // 
            this.toolStripButton18.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton18.Image")));
            this.toolStripButton18.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton18.Name = "toolStripButton18";
            this.toolStripButton18.Size = new System.Drawing.Size(49, 23);
            this.toolStripButton18.Text = "下移";
            // 
            // tsbtnCombKeyInsert
            // 
            this.tsbtnCombKeyInsert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnCombKeyInsert.Name = "tsbtnCombKeyInsert";
            this.tsbtnCombKeyInsert.Size = new System.Drawing.Size(85, 23);
            this.tsbtnCombKeyInsert.Text = "组合件插入";
            // 
            // toolStripButton19
            // 
            this.toolStripButton19.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton19.Name = "toolStripButton19";
            this.toolStripButton19.Size = new System.Drawing.Size(85, 23);
            this.toolStripButton19.Text = "组合件插入";
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.flowLayoutPanel1);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(1024, 29);
            this.panelTop.TabIndex = 2;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.Controls.Add(this.buttonAddSibling);
            this.flowLayoutPanel1.Controls.Add(this.buttonAddChild);
            this.flowLayoutPanel1.Controls.Add(this.buttonMoveUp);
            this.flowLayoutPanel1.Controls.Add(this.buttonMoveDown);
            this.flowLayoutPanel1.Controls.Add(this.buttonDelete);
            this.flowLayoutPanel1.Controls.Add(this.buttonSetSubentry);
            this.flowLayoutPanel1.Controls.Add(this.c1ButtonExport);
            this.flowLayoutPanel1.Controls.Add(this.tableLayoutPanel1);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(1024, 29);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // buttonAddSibling
            // 
            this.buttonAddSibling.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonAddSibling.Enabled = false;
            this.buttonAddSibling.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.buttonAddSibling.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddSibling.Image")));
            this.buttonAddSibling.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAddSibling.Location = new System.Drawing.Point(3, 3);
            this.buttonAddSibling.Name = "buttonAddSibling";
            this.buttonAddSibling.Size = new System.Drawing.Size(51, 23);
            this.buttonAddSibling.TabIndex = 9;
            this.buttonAddSibling.Text = "新增";
            this.buttonAddSibling.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAddSibling.Click += new System.EventHandler(this.buttonAddSibling_Click);
            // 
            // buttonAddChild
            // 
            this.buttonAddChild.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonAddChild.Enabled = false;
            this.buttonAddChild.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.buttonAddChild.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddChild.Image")));
            this.buttonAddChild.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAddChild.Location = new System.Drawing.Point(60, 3);
            this.buttonAddChild.Name = "buttonAddChild";
            this.buttonAddChild.Size = new System.Drawing.Size(74, 23);
            this.buttonAddChild.TabIndex = 10;
            this.buttonAddChild.Text = "新增子级";
            this.buttonAddChild.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAddChild.Click += new System.EventHandler(this.buttonAddChild_Click);
            // 
            // buttonMoveUp
            // 
            this.buttonMoveUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonMoveUp.Enabled = false;
            this.buttonMoveUp.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.buttonMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("buttonMoveUp.Image")));
            this.buttonMoveUp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonMoveUp.Location = new System.Drawing.Point(140, 3);
            this.buttonMoveUp.Name = "buttonMoveUp";
            this.buttonMoveUp.Size = new System.Drawing.Size(51, 23);
            this.buttonMoveUp.TabIndex = 11;
            this.buttonMoveUp.Text = "上移";
            this.buttonMoveUp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonMoveUp.Click += new System.EventHandler(this.buttonMoveUp_Click);
            // 
            // buttonMoveDown
            // 
            this.buttonMoveDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonMoveDown.Enabled = false;
            this.buttonMoveDown.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.buttonMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("buttonMoveDown.Image")));
            this.buttonMoveDown.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonMoveDown.Location = new System.Drawing.Point(197, 3);
            this.buttonMoveDown.Name = "buttonMoveDown";
            this.buttonMoveDown.Size = new System.Drawing.Size(51, 23);
            this.buttonMoveDown.TabIndex = 12;
            this.buttonMoveDown.Text = "下移";
            this.buttonMoveDown.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonMoveDown.Click += new System.EventHandler(this.buttonMoveDown_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDelete.Enabled = false;
            this.buttonDelete.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.buttonDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonDelete.Image")));
            this.buttonDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDelete.Location = new System.Drawing.Point(254, 3);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(51, 23);
            this.buttonDelete.TabIndex = 13;
            this.buttonDelete.Text = "删除";
            this.buttonDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonSetSubentry
            // 
            this.buttonSetSubentry.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonSetSubentry.Enabled = false;
            this.buttonSetSubentry.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.buttonSetSubentry.Image = ((System.Drawing.Image)(resources.GetObject("buttonSetSubentry.Image")));
            this.buttonSetSubentry.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSetSubentry.Location = new System.Drawing.Point(311, 3);
            this.buttonSetSubentry.Name = "buttonSetSubentry";
            this.buttonSetSubentry.Size = new System.Drawing.Size(99, 23);
            this.buttonSetSubentry.TabIndex = 17;
            this.buttonSetSubentry.Text = "设置项目划分";
            this.buttonSetSubentry.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonSetSubentry.Click += new System.EventHandler(this.buttonSetSubentry_Click);
            // 
            // c1ButtonExport
            // 
            this.c1ButtonExport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonExport.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonExport.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExport.Image")));
            this.c1ButtonExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExport.Location = new System.Drawing.Point(416, 3);
            this.c1ButtonExport.Name = "c1ButtonExport";
            this.c1ButtonExport.Size = new System.Drawing.Size(52, 23);
            this.c1ButtonExport.TabIndex = 18;
            this.c1ButtonExport.Text = "导出";
            this.c1ButtonExport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonExport.Click += new System.EventHandler(this.c1ButtonExport_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(474, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(219, 23);
            this.tableLayoutPanel1.TabIndex = 19;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(213, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "（只读的库导出成自定义库后可编辑）";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelMiddle
            // 
            this.panelMiddle.Controls.Add(this.panelMiddleRight);
            this.panelMiddle.Controls.Add(this.splitterLeft);
            this.panelMiddle.Controls.Add(this.panelMiddleLeft);
            this.panelMiddle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMiddle.Location = new System.Drawing.Point(0, 29);
            this.panelMiddle.Name = "panelMiddle";
            this.panelMiddle.Size = new System.Drawing.Size(1024, 364);
            this.panelMiddle.TabIndex = 7;
            // 
            // panelMiddleRight
            // 
            this.panelMiddleRight.Controls.Add(this.splitContainerMiddle);
            this.panelMiddleRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMiddleRight.Location = new System.Drawing.Point(223, 0);
            this.panelMiddleRight.Name = "panelMiddleRight";
            this.panelMiddleRight.Size = new System.Drawing.Size(801, 364);
            this.panelMiddleRight.TabIndex = 29;
            // 
            // splitContainerMiddle
            // 
            this.splitContainerMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMiddle.Location = new System.Drawing.Point(0, 0);
            this.splitContainerMiddle.Name = "splitContainerMiddle";
            this.splitContainerMiddle.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerMiddle.Panel1
            // 
            this.splitContainerMiddle.Panel1.Controls.Add(this.c1DockingTab1);
            // 
            // splitContainerMiddle.Panel2
            // 
            this.splitContainerMiddle.Panel2.Controls.Add(this.c1DockingTab2);
            this.splitContainerMiddle.Size = new System.Drawing.Size(801, 364);
            this.splitContainerMiddle.SplitterDistance = 171;
            this.splitContainerMiddle.TabIndex = 0;
            // 
            // c1DockingTab1
            // 
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage1);
            this.c1DockingTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTab1.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTab1.Name = "c1DockingTab1";
            this.c1DockingTab1.Size = new System.Drawing.Size(801, 171);
            this.c1DockingTab1.TabIndex = 14;
            this.c1DockingTab1.TabsSpacing = 5;
            this.c1DockingTab1.TabStyle = C1.Win.C1Command.TabStyleEnum.VisualStudio2005;
            this.c1DockingTab1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTab1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.Controls.Add(this.c1FlexGridList);
            this.c1DockingTabPage1.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Size = new System.Drawing.Size(799, 145);
            this.c1DockingTabPage1.TabIndex = 0;
            this.c1DockingTabPage1.Text = "组件列表";
            // 
            // c1FlexGridList
            // 
            this.c1FlexGridList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridList.BackColor = System.Drawing.Color.White;
            this.c1FlexGridList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridList.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:28;}\t";
            this.c1FlexGridList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridList.ExtendLastCol = true;
            this.c1FlexGridList.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridList.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridList.Name = "c1FlexGridList";
            this.c1FlexGridList.Rows.Count = 10;
            this.c1FlexGridList.Rows.DefaultSize = 20;
            this.c1FlexGridList.Rows.Fixed = 2;
            this.c1FlexGridList.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridList.ShowCellLabels = true;
            this.c1FlexGridList.Size = new System.Drawing.Size(799, 145);
            this.c1FlexGridList.StyleInfo = resources.GetString("c1FlexGridList.StyleInfo");
            this.c1FlexGridList.TabIndex = 1;
            // 
            // c1DockingTab2
            // 
            this.c1DockingTab2.Controls.Add(this.c1DockingTabPage3);
            this.c1DockingTab2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTab2.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTab2.Name = "c1DockingTab2";
            this.c1DockingTab2.Size = new System.Drawing.Size(801, 189);
            this.c1DockingTab2.TabIndex = 16;
            this.c1DockingTab2.TabsSpacing = 5;
            this.c1DockingTab2.TabStyle = C1.Win.C1Command.TabStyleEnum.VisualStudio2005;
            this.c1DockingTab2.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTab2.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // c1DockingTabPage3
            // 
            this.c1DockingTabPage3.Controls.Add(this.c1FlexGridDetail);
            this.c1DockingTabPage3.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage3.Name = "c1DockingTabPage3";
            this.c1DockingTabPage3.Size = new System.Drawing.Size(799, 163);
            this.c1DockingTabPage3.TabIndex = 0;
            this.c1DockingTabPage3.Text = "组件明细";
            // 
            // c1FlexGridDetail
            // 
            this.c1FlexGridDetail.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridDetail.BackColor = System.Drawing.Color.White;
            this.c1FlexGridDetail.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridDetail.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:28;}\t";
            this.c1FlexGridDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridDetail.ExtendLastCol = true;
            this.c1FlexGridDetail.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridDetail.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridDetail.Name = "c1FlexGridDetail";
            this.c1FlexGridDetail.Rows.Count = 10;
            this.c1FlexGridDetail.Rows.DefaultSize = 20;
            this.c1FlexGridDetail.Rows.Fixed = 2;
            this.c1FlexGridDetail.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridDetail.ShowCellLabels = true;
            this.c1FlexGridDetail.Size = new System.Drawing.Size(799, 163);
            this.c1FlexGridDetail.StyleInfo = resources.GetString("c1FlexGridDetail.StyleInfo");
            this.c1FlexGridDetail.TabIndex = 1;
            // 
            // splitterLeft
            // 
            this.splitterLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(238)))));
            this.splitterLeft.Location = new System.Drawing.Point(201, 0);
            this.splitterLeft.Name = "splitterLeft";
            this.splitterLeft.Size = new System.Drawing.Size(22, 364);
            this.splitterLeft.TabIndex = 28;
            this.splitterLeft.TabStop = false;
            // 
            // panelMiddleLeft
            // 
            this.panelMiddleLeft.Controls.Add(this.c1FlexGridChapterTree);
            this.panelMiddleLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelMiddleLeft.Location = new System.Drawing.Point(0, 0);
            this.panelMiddleLeft.Name = "panelMiddleLeft";
            this.panelMiddleLeft.Size = new System.Drawing.Size(201, 364);
            this.panelMiddleLeft.TabIndex = 0;
            // 
            // c1FlexGridChapterTree
            // 
            this.c1FlexGridChapterTree.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridChapterTree.BackColor = System.Drawing.Color.White;
            this.c1FlexGridChapterTree.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridChapterTree.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:28;}\t1{Visible:False;}\t2{Visible:False;}\t3{Visibl" +
    "e:False;}\t4{Visible:False;}\t5{Visible:False;}\t6{Visible:False;}\t7{Visible:Fal" +
    "se;}\t8{Visible:False;}\t9{Visible:False;}\t";
            this.c1FlexGridChapterTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridChapterTree.ExtendLastCol = true;
            this.c1FlexGridChapterTree.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridChapterTree.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridChapterTree.Name = "c1FlexGridChapterTree";
            this.c1FlexGridChapterTree.Rows.Count = 10;
            this.c1FlexGridChapterTree.Rows.DefaultSize = 20;
            this.c1FlexGridChapterTree.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridChapterTree.ShowCellLabels = true;
            this.c1FlexGridChapterTree.Size = new System.Drawing.Size(201, 364);
            this.c1FlexGridChapterTree.StyleInfo = resources.GetString("c1FlexGridChapterTree.StyleInfo");
            this.c1FlexGridChapterTree.TabIndex = 1;
            // 
            // splitterDown
            // 
            this.splitterDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(238)))));
            this.splitterDown.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitterDown.Location = new System.Drawing.Point(0, 393);
            this.splitterDown.Name = "splitterDown";
            this.splitterDown.Size = new System.Drawing.Size(1024, 16);
            this.splitterDown.TabIndex = 33;
            this.splitterDown.TabStop = false;
            // 
            // panelBottom
            // 
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottom.Location = new System.Drawing.Point(0, 409);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(1024, 291);
            this.panelBottom.TabIndex = 34;
            // 
            // contextMenuStandardDesignList
            // 
            this.contextMenuStandardDesignList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemAdd,
            this.menuItemDelete,
            this.toolStripSeparator1,
            this.ToolStripMenuItemCopy,
            this.ToolStripMenuItemPaste});
            this.contextMenuStandardDesignList.Name = "contextMenuStrip1";
            this.contextMenuStandardDesignList.Size = new System.Drawing.Size(131, 98);
            this.contextMenuStandardDesignList.Text = "新增";
            this.contextMenuStandardDesignList.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStandardDesignList_Opening);
            // 
            // menuItemAdd
            // 
            this.menuItemAdd.Image = ((System.Drawing.Image)(resources.GetObject("menuItemAdd.Image")));
            this.menuItemAdd.Name = "menuItemAdd";
            this.menuItemAdd.Size = new System.Drawing.Size(130, 23);
            this.menuItemAdd.Text = "新      增";
            this.menuItemAdd.Click += new System.EventHandler(this.toolStripMenuItemStandardDesignAdd_Click);
            // 
            // menuItemDelete
            // 
            this.menuItemDelete.Image = ((System.Drawing.Image)(resources.GetObject("menuItemDelete.Image")));
            this.menuItemDelete.Name = "menuItemDelete";
            this.menuItemDelete.Size = new System.Drawing.Size(130, 23);
            this.menuItemDelete.Text = "删      除";
            this.menuItemDelete.Click += new System.EventHandler(this.toolStripMenuItemStandardDesignRemove_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(127, 6);
            // 
            // ToolStripMenuItemCopy
            // 
            this.ToolStripMenuItemCopy.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemCopy.Image")));
            this.ToolStripMenuItemCopy.Name = "ToolStripMenuItemCopy";
            this.ToolStripMenuItemCopy.Size = new System.Drawing.Size(130, 23);
            this.ToolStripMenuItemCopy.Text = "复      制";
            this.ToolStripMenuItemCopy.Click += new System.EventHandler(this.ToolStripMenuItemCopy_Click);
            // 
            // ToolStripMenuItemPaste
            // 
            this.ToolStripMenuItemPaste.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemPaste.Image")));
            this.ToolStripMenuItemPaste.Name = "ToolStripMenuItemPaste";
            this.ToolStripMenuItemPaste.Size = new System.Drawing.Size(130, 23);
            this.ToolStripMenuItemPaste.Text = "粘      贴";
            this.ToolStripMenuItemPaste.Click += new System.EventHandler(this.ToolStripMenuItemPaste_Click);
            // 
            // contextMenuStandardDesignDetail
            // 
            this.contextMenuStandardDesignDetail.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemAddDetail,
            this.menuItemDeleteDetail,
            this.toolStripSeparator3,
            this.toolStripMenuItemParentAmout,
            this.toolStripSeparator2,
            this.menuItemRestoreRation,
            this.toolStripSeparator5,
            this.ToolStripMenuItemCopyDetail,
            this.ToolStripMenuItemPasteDetail});
            this.contextMenuStandardDesignDetail.Name = "contextMenuStrip1";
            this.contextMenuStandardDesignDetail.Size = new System.Drawing.Size(131, 154);
            this.contextMenuStandardDesignDetail.Text = "新增";
            this.contextMenuStandardDesignDetail.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStandardDesignDetail_Opening);
            // 
            // menuItemAddDetail
            // 
            this.menuItemAddDetail.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemBill,
            this.menuItemAddRation,
            this.menuItemAddMaterial,
            this.menuItemAddEquipment,
            this.ToolStripMenuItemSingleFee});
            this.menuItemAddDetail.Image = ((System.Drawing.Image)(resources.GetObject("menuItemAddDetail.Image")));
            this.menuItemAddDetail.Name = "menuItemAddDetail";
            this.menuItemAddDetail.Size = new System.Drawing.Size(130, 23);
            this.menuItemAddDetail.Text = "新      增";
            // 
            // toolStripMenuItemBill
            // 
            this.toolStripMenuItemBill.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemBill.Image")));
            this.toolStripMenuItemBill.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemBill.Name = "toolStripMenuItemBill";
            this.toolStripMenuItemBill.Size = new System.Drawing.Size(107, 24);
            this.toolStripMenuItemBill.Text = "清单";
            this.toolStripMenuItemBill.Click += new System.EventHandler(this.toolStripMenuItemBill_Click);
            // 
            // menuItemAddRation
            // 
            this.menuItemAddRation.Image = ((System.Drawing.Image)(resources.GetObject("menuItemAddRation.Image")));
            this.menuItemAddRation.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.menuItemAddRation.Name = "menuItemAddRation";
            this.menuItemAddRation.Size = new System.Drawing.Size(107, 24);
            this.menuItemAddRation.Text = "定额";
            this.menuItemAddRation.Click += new System.EventHandler(this.menuItemAddRation_Click);
            // 
            // menuItemAddMaterial
            // 
            this.menuItemAddMaterial.Image = ((System.Drawing.Image)(resources.GetObject("menuItemAddMaterial.Image")));
            this.menuItemAddMaterial.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.menuItemAddMaterial.Name = "menuItemAddMaterial";
            this.menuItemAddMaterial.Size = new System.Drawing.Size(107, 24);
            this.menuItemAddMaterial.Text = "材料";
            this.menuItemAddMaterial.Click += new System.EventHandler(this.menuItemAddMaterial_Click);
            // 
            // menuItemAddEquipment
            // 
            this.menuItemAddEquipment.Image = ((System.Drawing.Image)(resources.GetObject("menuItemAddEquipment.Image")));
            this.menuItemAddEquipment.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.menuItemAddEquipment.Name = "menuItemAddEquipment";
            this.menuItemAddEquipment.Size = new System.Drawing.Size(107, 24);
            this.menuItemAddEquipment.Text = "设备";
            this.menuItemAddEquipment.Click += new System.EventHandler(this.menuItemAddEquipment_Click);
            // 
            // ToolStripMenuItemSingleFee
            // 
            this.ToolStripMenuItemSingleFee.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemSingleFee.Image")));
            this.ToolStripMenuItemSingleFee.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ToolStripMenuItemSingleFee.Name = "ToolStripMenuItemSingleFee";
            this.ToolStripMenuItemSingleFee.Size = new System.Drawing.Size(107, 24);
            this.ToolStripMenuItemSingleFee.Text = "独立费";
            this.ToolStripMenuItemSingleFee.Click += new System.EventHandler(this.ToolStripMenuItemSingleFee_Click);
            // 
            // menuItemDeleteDetail
            // 
            this.menuItemDeleteDetail.Image = ((System.Drawing.Image)(resources.GetObject("menuItemDeleteDetail.Image")));
            this.menuItemDeleteDetail.Name = "menuItemDeleteDetail";
            this.menuItemDeleteDetail.Size = new System.Drawing.Size(130, 23);
            this.menuItemDeleteDetail.Text = "删      除";
            this.menuItemDeleteDetail.Click += new System.EventHandler(this.menuItemDeleteDetail_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(127, 6);
            // 
            // toolStripMenuItemParentAmout
            // 
            this.toolStripMenuItemParentAmout.Checked = true;
            this.toolStripMenuItemParentAmout.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemParentAmout.Name = "toolStripMenuItemParentAmout";
            this.toolStripMenuItemParentAmout.Size = new System.Drawing.Size(130, 23);
            this.toolStripMenuItemParentAmout.Text = "乘上级数量";
            this.toolStripMenuItemParentAmout.Click += new System.EventHandler(this.toolStripMenuItemParentAmout_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(127, 6);
            // 
            // menuItemRestoreRation
            // 
            this.menuItemRestoreRation.Image = ((System.Drawing.Image)(resources.GetObject("menuItemRestoreRation.Image")));
            this.menuItemRestoreRation.Name = "menuItemRestoreRation";
            this.menuItemRestoreRation.Size = new System.Drawing.Size(130, 23);
            this.menuItemRestoreRation.Text = "还原定额";
            this.menuItemRestoreRation.Click += new System.EventHandler(this.menuItemRestoreRation_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(127, 6);
            // 
            // ToolStripMenuItemCopyDetail
            // 
            this.ToolStripMenuItemCopyDetail.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemCopyDetail.Image")));
            this.ToolStripMenuItemCopyDetail.Name = "ToolStripMenuItemCopyDetail";
            this.ToolStripMenuItemCopyDetail.Size = new System.Drawing.Size(130, 23);
            this.ToolStripMenuItemCopyDetail.Text = "复      制";
            this.ToolStripMenuItemCopyDetail.Click += new System.EventHandler(this.ToolStripMenuItemCopyDetail_Click);
            // 
            // ToolStripMenuItemPasteDetail
            // 
            this.ToolStripMenuItemPasteDetail.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemPasteDetail.Image")));
            this.ToolStripMenuItemPasteDetail.Name = "ToolStripMenuItemPasteDetail";
            this.ToolStripMenuItemPasteDetail.Size = new System.Drawing.Size(130, 23);
            this.ToolStripMenuItemPasteDetail.Text = "粘      贴";
            this.ToolStripMenuItemPasteDetail.Click += new System.EventHandler(this.ToolStripMenuItemPasteDetail_Click);
            // 
            // contextMenuCatalog
            // 
            this.contextMenuCatalog.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAdd,
            this.toolStripMenuItemAddChild,
            this.toolStripMenuItemRemove});
            this.contextMenuCatalog.Name = "contextMenuStrip1";
            this.contextMenuCatalog.Size = new System.Drawing.Size(119, 70);
            this.contextMenuCatalog.Text = "新增";
            // 
            // toolStripMenuItemAdd
            // 
            this.toolStripMenuItemAdd.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAdd.Image")));
            this.toolStripMenuItemAdd.Name = "toolStripMenuItemAdd";
            this.toolStripMenuItemAdd.Size = new System.Drawing.Size(152, 23);
            this.toolStripMenuItemAdd.Text = "新    增";
            this.toolStripMenuItemAdd.Click += new System.EventHandler(this.toolStripMenuItemCatalogAdd_Click);
            // 
            // toolStripMenuItemAddChild
            // 
            this.toolStripMenuItemAddChild.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemAddChild.Image")));
            this.toolStripMenuItemAddChild.Name = "toolStripMenuItemAddChild";
            this.toolStripMenuItemAddChild.Size = new System.Drawing.Size(152, 23);
            this.toolStripMenuItemAddChild.Text = "新增子级";
            this.toolStripMenuItemAddChild.Click += new System.EventHandler(this.toolStripMenuItemCatalogAddChild_Click);
            // 
            // toolStripMenuItemRemove
            // 
            this.toolStripMenuItemRemove.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemRemove.Image")));
            this.toolStripMenuItemRemove.Name = "toolStripMenuItemRemove";
            this.toolStripMenuItemRemove.Size = new System.Drawing.Size(152, 23);
            this.toolStripMenuItemRemove.Text = "删    除";
            this.toolStripMenuItemRemove.Click += new System.EventHandler(this.toolStripMenuItemCatalogRemove_Click);
            // 
            // imageListHide
            // 
            this.imageListHide.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListHide.ImageStream")));
            this.imageListHide.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListHide.Images.SetKeyName(0, "hide.gif");
            this.imageListHide.Images.SetKeyName(1, "display.gif");
            // 
            // UserControlStandardDesignLib
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.splitterDown);
            this.Controls.Add(this.panelMiddle);
            this.Controls.Add(this.panelTop);
            this.Name = "UserControlStandardDesignLib";
            this.Size = new System.Drawing.Size(1024, 700);
            this.Load += new System.EventHandler(this.UserControlStandardDesignLib_Load);
            this.panelTop.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panelMiddle.ResumeLayout(false);
            this.panelMiddleRight.ResumeLayout(false);
            this.splitContainerMiddle.Panel1.ResumeLayout(false);
            this.splitContainerMiddle.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMiddle)).EndInit();
            this.splitContainerMiddle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
            this.c1DockingTab1.ResumeLayout(false);
            this.c1DockingTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab2)).EndInit();
            this.c1DockingTab2.ResumeLayout(false);
            this.c1DockingTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridDetail)).EndInit();
            this.panelMiddleLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridChapterTree)).EndInit();
            this.contextMenuStandardDesignList.ResumeLayout(false);
            this.contextMenuStandardDesignDetail.ResumeLayout(false);
            this.contextMenuCatalog.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Bottom panel height saved at the moment the resource panel is hidden. It stays 0 until
        /// the first hide, and UserControl_ClientSizeChanged uses that 0 as its guard.
        /// </summary>
        private int m_hideHeight = 0;
        /// <summary>
        /// Created in SetResourceLibAutoHide and docked inside splitterDown. Its Tag holds a
        /// ToolTip whose own Tag string, "hide" or "display", records which way the next click
        /// toggles.
        /// </summary>
        private Label m_pictureBoxHide = null;

        /// <summary>
        /// Starts at -1. The first row change on any grid therefore never matches a real row index,
        /// and the click handler runs.
        /// </summary>
        private int LastSelectRow = -1;      /* 上次选择行号 */
        /// <summary>
        /// Display text of the cell being edited, captured by whichever grid's BeforeEdit fired
        /// last. The matching AfterEdit compares against it to skip unchanged edits.
        /// </summary>
        private string m_strOldValue;

        /// <summary>
        /// 上次选择类型.
        /// </summary>
        private QuantityType m_LastSelectType;

        /// <summary>
        /// 上次选择对象.
        /// </summary>
        private Base.BaseInterface.IMoveOperation m_lastSelectObject;

        /// <summary>
        /// Bound to the library's CatalogRoot in Show. UpdateCatalogNode drops component entries
        /// from it, so only catalog nodes appear.
        /// </summary>
        private C1FlexGridExtend<ResStandardDesignCatalogEntity> m_c1FlexGridExtendCatalog;//目录
        /// <summary>
        /// Bound to one leaf catalog at a time in ShowStandardDesign. Its rows are the
        /// ResStandardDesignEntity children of that catalog.
        /// </summary>
        private C1FlexGridExtend<ResStandardDesignCatalogEntity> m_c1FlexGridExtendStandardDesign;//组件列表
        /// <summary>
        /// Bound to the QuantityRoot of the selected component, or to a fresh empty
        /// ResQuantityBaseEntity when there is none. Each row is filled by
        /// StandardDesignLibCommon.UpdateStandardDesignDetail.
        /// </summary>
        private C1FlexGridExtend<ResQuantityBaseEntity> m_c1FlexGridExtendDetail;           //组件明细

        /// <summary>
        /// 公用事务.
        /// </summary>
        private Business.Command.CommonChangeValueOperation sm_changeResQuantity = new Business.Command.CommonChangeValueOperation();

        /// <summary>
        /// Created once in the constructor and reused for every norm selection. OnHandleDestroyed
        /// disposes it and sets it to null.
        /// </summary>
        private UI.ResourceManager.UserControlRationQuantityDetial m_userControlRationQuantityDetial;
        /// <summary>
        /// Shared by every bill selection: ShowQuantityDetail reloads it with the selected bill
        /// each time.
        /// </summary>
        private UserControlQuantityDetail m_userControlBillQuantityDetail;
        /// <summary>
        /// Used for every selection that is neither a norm nor a bill, including single fees.
        /// </summary>
        private UserControlQuantityDetail m_userControlCommonQuantityDetail;
        private UserControlWorkContent m_userControlWorkContent;
        private UserControlCalcRule m_userControlCalcRule;
        private UserControlCharacterItem m_userControlCharacterItem;

        //资源单位信息管理
        private IResourceManager m_resourceManager = null;

        /// <summary>
        /// 组件库管理.
        /// </summary>
        private StandardDesignLibManager m_standardDesignLibManager = null;
        
        /// <summary>
        /// Order matters: InitializeComponent must run first, because the grids created below take
        /// their Parent from the hidden layout grids and the hide label is added to splitterDown.
        /// The resource manager events are not subscribed here but in OnHandleCreated.
        /// </summary>
        public UserControlStandardDesignLib(IResourceManager resourceManager)
        {
            this.InitializeComponent();
            this.SetDoubleBuffered();

            // The catalog grid is wired for selection, in-place rename and collapse. The collapse
            // handler redraws the folder icons.
            m_c1FlexGridExtendCatalog = new C1FlexGridExtend<ResStandardDesignCatalogEntity>(false, false, 0);
            m_c1FlexGridExtendCatalog.Parent = c1FlexGridChapterTree.Parent;
            c1FlexGridChapterTree.Visible = false;
            m_c1FlexGridExtendCatalog.UpdateDataEvent += new C1FlexGridExtend<ResStandardDesignCatalogEntity>.UpdateDataHandle(UpdateCatalogNode);
            m_c1FlexGridExtendCatalog.Click += new EventHandler(Catalog_Click);
            this.m_c1FlexGridExtendCatalog.BeforeRowColChange += new RangeEventHandler(Catalog_BeforeRowColChange);
            this.m_c1FlexGridExtendCatalog.AfterRowColChange += new RangeEventHandler(Catalog_AfterRowColChange);
            this.m_c1FlexGridExtendCatalog.BeforeEdit += new RowColEventHandler(Catalog_BeforeEdit);
            this.m_c1FlexGridExtendCatalog.AfterEdit += new RowColEventHandler(Catalog_AfterEdit);
            this.m_c1FlexGridExtendCatalog.AfterCollapse += new RowColEventHandler(Catalog_AfterCollapse);

            // The detail grid. Freezing seven columns keeps the left-hand identifying columns in
            // view while the price and fee groups scroll.
            this.m_c1FlexGridExtendDetail = new C1FlexGridExtend<ResQuantityBaseEntity>(false, true, 3);
            m_c1FlexGridExtendDetail.Cols.Frozen = 7;
            this.m_c1FlexGridExtendDetail.Parent = c1FlexGridDetail.Parent;
            c1FlexGridDetail.Visible = false;
            // Every row the detail grid builds is filled through this callback, which forwards to
            // StandardDesignLibCommon with this grid, so the shared code can set the row's type
            // icon.
            this.m_c1FlexGridExtendDetail.UpdateDataEvent += new C1FlexGridExtend<ResQuantityBaseEntity>.UpdateDataHandle(UpdateStandardDesignDetail);
            this.m_c1FlexGridExtendDetail.Click += new EventHandler(StandardDesignDetail_Click);
            this.m_c1FlexGridExtendDetail.BeforeRowColChange += new RangeEventHandler(Quantity_BeforeRowColChange);
            this.m_c1FlexGridExtendDetail.AfterRowColChange += new RangeEventHandler(Quantity_AfterRowColChange);
            this.m_c1FlexGridExtendDetail.ContextMenuStrip = this.contextMenuStandardDesignDetail;
            this.m_c1FlexGridExtendDetail.BeforeEdit += new RowColEventHandler(StandardDesignDetail_BeforeEdit);
            this.m_c1FlexGridExtendDetail.AfterEdit += new RowColEventHandler(StandardDesignDetail_AfterEdit);
            // StartEdit is routed to StandardDesignDetail_EnterCell, which swaps the formula text
            // into column 10 when editing begins there.
            this.m_c1FlexGridExtendDetail.StartEdit += new RowColEventHandler(StandardDesignDetail_EnterCell);

            // The component list. Two frozen columns keep the code and name in view.
            this.m_c1FlexGridExtendStandardDesign = new C1FlexGridExtend<ResStandardDesignCatalogEntity>(false, false, 1);
            m_c1FlexGridExtendStandardDesign.Parent = c1FlexGridList.Parent;
            c1FlexGridList.Visible = false;
            this.m_c1FlexGridExtendStandardDesign.Cols.Frozen = 2;
            this.m_c1FlexGridExtendStandardDesign.UpdateDataEvent += new C1FlexGridExtend<ResStandardDesignCatalogEntity>.UpdateDataHandle(UpdateStandardDesign);
            this.m_c1FlexGridExtendStandardDesign.Click += new EventHandler(StandardDesign_Click);
            this.m_c1FlexGridExtendStandardDesign.BeforeRowColChange += new RangeEventHandler(StandardDesign_BeforeRowColChange);
            this.m_c1FlexGridExtendStandardDesign.AfterRowColChange += new RangeEventHandler(StandardDesign_AfterRowColChange);
            this.m_c1FlexGridExtendStandardDesign.ContextMenuStrip = contextMenuStandardDesignList;
            this.m_c1FlexGridExtendStandardDesign.BeforeEdit += new RowColEventHandler(StandardDesign_BeforeEdit);
            this.m_c1FlexGridExtendStandardDesign.AfterEdit += new RowColEventHandler(StandardDesign_AfterEdit);

            // 添加自动隐藏事件.
            SplitterButton.AddShowHideEvent(splitterLeft);

            // Builds the hide/show label inside splitterDown. It does not depend on the resource
            // manager assigned just after.
            SetResourceLibAutoHide();
            m_resourceManager = resourceManager;
            // The norm detail panel raises LsmValueChange when a resource coefficient is edited.
            // The handler redraws the detail rows and marks the library modified.
            m_userControlRationQuantityDetial = new UI.ResourceManager.UserControlRationQuantityDetial();
            //工料机调整事件
            m_userControlRationQuantityDetial.LsmValueChange += new UI.ResourceManager.LsmValueChangeHnadle(LsmValueChange);
            m_userControlBillQuantityDetail = new UserControlQuantityDetail();
            m_userControlWorkContent = new UserControlWorkContent();
            m_userControlCalcRule = new UserControlCalcRule();
            m_userControlCharacterItem = new UserControlCharacterItem();
            m_userControlCommonQuantityDetail = new UserControlQuantityDetail();
        }
        #region 接口定义
        /// <summary>
        /// 是否修改.
        /// </summary>
        /// <returns></returns>
        public bool IsModified()
        {
            // A read-only library is never reported as modified, even when IsModify was set. This
            // needs a library opened by Show, because the manager field is dereferenced without a
            // check.
            return (IsModify && m_standardDesignLibManager.ReadOnly == false);
        }
        #endregion
        /// <summary>
        /// Chooses the clipboard slot for copied details by library kind, so details copied in a
        /// combination library and in a standard library are kept apart.
        /// </summary>
        private int STORE_STANDARD_QUANTITY
        {
            get
            {
                if (m_standardDesignLibManager.IsCombination )
                {
                    return DataStorageManage.STORE_COMBINATION_QUANTITY;
                }
                return DataStorageManage.STORE_STANDARD_QUANTITY;
            }
        }
        /// <summary>
        /// Chooses the clipboard slot for copied components in the same way, by library kind.
        /// </summary>
        private int STORE_LIB_COMBINATION
        {
            get
            {
                if (m_standardDesignLibManager.IsCombination)
                {
                    return DataStorageManage.STORE_LIB_COMBINATION;
                }
                return DataStorageManage.STORE_LIB_STANDARD;
            }
           
        }
        /// <summary>
        /// Set by every editing path in this control. Only SaveImpl clears it, and only when the
        /// save succeeds. IsModified reads it.
        /// </summary>
        private bool IsModify = false;

        /// <summary>
        /// Handler for the resource manager's AddResourceDataEvent. It turns a library resource
        /// (bill, material, equipment, norm, mixture or single fee) into a quantity entity through
        /// TransformQuantity. msg is passed only to the bill conversion.
        /// </summary>
        private void AddResourceDataImpl(QuantityType resourceType, object resourceData, string msg = "", decimal resAmount = 1, int optType = 0)
        {
            if (m_standardDesignLibManager.ReadOnly)
            {
                PopMessage.PopupMessage("此资源库为只读");
                return;
            }
            // Stays null for a resource type not handled below. With rValue still false, the check
            // further down then returns.
            ResQuantityBaseEntity newQuantity = null;
            bool rValue = false;
            if (resourceType == QuantityType.BILL)
            {
                newQuantity = TransformQuantity.BillToQuantity(resourceData as ResBillEntity, ref rValue, msg);
            }
            else if (resourceType == QuantityType.EQUIPMENT)
            {
                newQuantity = TransformQuantity.EquipmentEntityToQuantity(resourceData as ResMaterialEntity, ref rValue);
            }
            else if (resourceType == QuantityType.MATERIAL)
            {
                newQuantity = TransformQuantity.MaterialEntityToQuantity(resourceData as ResMaterialEntity, ref rValue);
            }
            else if (resourceType == QuantityType.RATION)
            {
                // A new RationQuery over the resource manager is built for each norm conversion
                // and passed to the converter with the norm entity.
                RationQuery rationQuery = new RationQuery(m_resourceManager);
                newQuantity = TransformQuantity.RationEntityToQuantity(resourceData as ResRationEntity, ref rValue, rationQuery);
            }
            else if (resourceType == QuantityType.MIXTURERATIO)
            {
                newQuantity = TransformQuantity.MixtureEntityToQuantity(resourceData as ResLSMEntity, ref rValue);
            }
            else if (resourceType == QuantityType.SINGLEFEE)
            {
                newQuantity = TransformQuantity.SingleFeeEntityToQuantity(resourceData as ResSingleFeeEntity, ref rValue);
            }

            // Stop only when the conversion reports failure and also returns nothing. If the
            // converter returns an entity together with rValue false, the add still goes ahead.
            if (rValue == false && newQuantity == null)
            {
                return;
            }
            // Set before the add or replace runs, so the library counts as modified even when the
            // placement is refused with a message.
            IsModify = true;
            // optType 0 adds and optType 1 replaces. Any other value marks the library modified
            // but changes nothing.
            if (optType == 0) //add
            {
                AddResource(newQuantity);
            }
            else if (optType == 1) //replace
            {
                ReplaceResource(newQuantity);
            }
        }
        /// <summary>
        /// Swaps the selected detail for a new entity of the same type. The refusals show a message
        /// and return false, and ReplaceQuantity carries the old formula over.
        /// </summary>
        private bool ReplaceResource(ResQuantityBaseEntity addQuantity)
        {
            ResQuantityBaseEntity selectEntity = C1FlexGridHelper.GetSelectedItem<ResQuantityBaseEntity>(m_c1FlexGridExtendDetail);
            if (selectEntity == null)
            {
                PopMessage.PopupMessage("请选择需要替换的工程量");
                return false;
            }
            // Comparing GetQuantityType values means, for example, that a material can replace
            // only another material and never a piece of equipment.
            if (addQuantity.GetQuantityType() != selectEntity.GetQuantityType())
            {
                PopMessage.PopupMessage("不能替换不同类型的工程量");
                return false;
            }
            ReplaceQuantity(selectEntity, addQuantity);
            IsModify = true;
            return true;
        }
        /// <summary>
        /// Shared entry point for menu adds, pasted details and converted resources. It returns
        /// false whenever nothing was placed, which is what makes
        /// ToolStripMenuItemPasteDetail_Click stop.
        /// </summary>
        private bool AddResource(ResQuantityBaseEntity addQuantity)
        {
            ResQuantityBaseEntity selectEntity = C1FlexGridHelper.GetSelectedItem<ResQuantityBaseEntity>(m_c1FlexGridExtendDetail);
            // A bill always goes in at the top level of the current component, whatever row is
            // selected. Every other type needs a selected row to anchor on, except in a
            // combination library, where it may go straight under the root.
            if (addQuantity.GetQuantityType() == QuantityType.BILL)
            {
                return AddQuantityToStandardDesign(selectEntity, addQuantity);
            }
            else
            {
                if (selectEntity == null)
                {
                    if (this.m_standardDesignLibManager.IsCombination)
                    {
                        return AddQuantityToStandardDesign(null, addQuantity);
                    }
                    else
                    {
                        PopMessage.PopupMessage("请选择其中一条工程量明细信息");
                    }
                }
                else
                {
                    return InsertQuantity(selectEntity, addQuantity);
                }
                return false;
            }
        }

        /// <summary>
        /// Places a non-bill entity relative to the selected detail. Which placements are allowed
        /// depends on the selected row's own type and on its parent's type, and every refusal shows
        /// a message and returns false.
        /// </summary>
        private bool InsertQuantity(ResQuantityBaseEntity CurrentEntity,ResQuantityBaseEntity InsertQuantity)
        {
            // Under a bill, a single fee becomes a sibling of the bill and every other type
            // becomes a child of it.
            if (CurrentEntity.GetQuantityType() == QuantityType.BILL)
            {
                if (InsertQuantity.GetQuantityType() == QuantityType.SINGLEFEE)
                {
                    m_c1FlexGridExtendDetail.InsertItem(InsertQuantity, true);
                }
                else
                {
                    m_c1FlexGridExtendDetail.InsertChildItem(InsertQuantity, true);
                }
            }
            else
            {
                // In a plain library nothing may be inserted next to a single fee. A combination
                // library lifts this restriction.
                if (CurrentEntity.GetQuantityType() == QuantityType.SINGLEFEE && !m_standardDesignLibManager.IsCombination)
                {
                    PopMessage.PopupMessage("独立费下不能添加工程量");
                    return false;
                }
                // The parent decides what may go beside the selected row. Under a mixture only
                // materials are allowed, and under a norm only materials and mixtures.
                // CurrentEntity.Parent is assumed to be non-null here.
                if (CurrentEntity.Parent.GetQuantityType() == QuantityType.MIXTURERATIO)
                {
                    if (InsertQuantity.GetQuantityType() != QuantityType.MATERIAL)
                    {
                        PopMessage.PopupMessage("配合比下只能录入材料类型");
                        return false;
                    }
                    // Under a mixture, the new material goes in beside the selected row and so
                    // stays inside the same mixture.
                    m_c1FlexGridExtendDetail.InsertItem(InsertQuantity, true);
                }
                else if (CurrentEntity.Parent.GetQuantityType() == QuantityType.RATION)
                {
                    if (InsertQuantity.GetQuantityType() == QuantityType.MATERIAL || InsertQuantity.GetQuantityType() == QuantityType.MIXTURERATIO)
                    {
                        m_c1FlexGridExtendDetail.InsertItem(InsertQuantity, true);
                    }
                    else
                    {
                        PopMessage.PopupMessage("定额下只能录入材料和配合比类型");
                        return false;
                    }
                }
                else
                {
                    // Under a bill or the root, any type is accepted beside the selected row.
                    m_c1FlexGridExtendDetail.InsertItem(InsertQuantity, true);
                }
            }
            IsModify = true;
            return true;
        }
        /// <summary>
        /// Places an entity at the top level of the selected component. A null selectQuantity means
        /// no detail row is selected, and then a component must be selected instead.
        /// </summary>
        private bool AddQuantityToStandardDesign(ResQuantityBaseEntity selectQuantity, ResQuantityBaseEntity addQuantity)
        {
            // With no detail selected, the entity is added to the end of the component root and
            // the whole detail grid is rebuilt.
            if (selectQuantity == null)
            {
                ResStandardDesignEntity standardDesignEntity = GetSelectStandardDesign();
                if (standardDesignEntity == null)
                {
                    PopMessage.PopupMessage("请选择其中一条组件");
                    return false;
                }
                // AddChild appends to the end of the root, and ShowStandardDesignDetail rebuilds
                // the detail grid, which also shows the first detail in the information panel.
                standardDesignEntity.QuantityRoot.AddChild(addQuantity);
                ShowStandardDesignDetail(standardDesignEntity);
            }
            else
            {
                // With a detail selected, the cursor first moves to that row's top-level ancestor,
                // so the insert lands at root level rather than inside a nested group.
                ResQuantityBaseEntity topQuantity = FindTopQuantityDetail(selectQuantity);
                // Relies on FindTopQuantityDetail finding an ancestor. A null result here would
                // make curRow null.
                Row curRow = m_c1FlexGridExtendDetail.FindRowByUserData(topQuantity);
                m_c1FlexGridExtendDetail.Row = curRow.Index;
                m_c1FlexGridExtendDetail.InsertItem(addQuantity, true);
            }
            IsModify = true;
            return true;
        }

        /// <summary>
        /// Climbs from the given entity to the ancestor whose parent is the quantity root. Returns
        /// null for a null entity or for one with no parent.
        /// </summary>
        private ResQuantityBaseEntity FindTopQuantityDetail(ResQuantityBaseEntity selectQuantity)
        {
            // Example: for a material under a norm under a bill under the root, the walk goes
            // material to norm to bill and stops at the bill, whose parent reports COMBINATION. A
            // row directly under the root is returned unchanged.
            ResQuantityBaseEntity tmp = selectQuantity;
            if (tmp == null || tmp.Parent == null)
            {
                return null;
            }
            while (tmp.Parent.GetQuantityType() != QuantityType.COMBINATION)
            {
                tmp = tmp.Parent;
            }
            return tmp;
        }

        /// <summary>
        /// The external subscriptions exist only while the window handle lives. They are added here
        /// and removed in OnHandleDestroyed, so a recreated handle subscribes again without keeping
        /// stale handlers.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            // The base call runs first, then the external events are subscribed.
            base.OnHandleCreated(e);
            // postSaveEvent is static, so every open library panel hears every save. SaveImpl
            // filters by file path.
            TransferEntity.postSaveEvent += SaveImpl;
            m_resourceManager.AddResourceDataEvent += AddResourceDataImpl;
            //工料机系数调整事件
            m_resourceManager.AddLSMEvent += AddLSMImpl;
            m_resourceManager.RemoveLSMEvent += RemoveLSMImpl;
            m_resourceManager.ReplaceLSMEvent += ReplaceLSMImpl;
        }
        /// <summary>
        /// Each external handler is detached first. Everything after the RecreatingHandle check is
        /// the final teardown of the panel.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            TransferEntity.postSaveEvent -= SaveImpl;
            m_resourceManager.AddResourceDataEvent -= AddResourceDataImpl;
            m_resourceManager.AddLSMEvent -= AddLSMImpl;
            m_resourceManager.RemoveLSMEvent -= RemoveLSMImpl;
            m_resourceManager.ReplaceLSMEvent -= ReplaceLSMImpl;
            // A recreated handle keeps the panels and grids alive. OnHandleCreated then subscribes
            // the external events again.
            if (RecreatingHandle)
            {
                return;
            }
            // Closing the resource manager and detaching handlers may throw. Any exception is
            // swallowed so the child panels below are still disposed.
            try
            {
                // CloseResourse runs before RemoveAllEvent. If it throws, the catch skips
                // RemoveAllEvent but the finally block still disposes the panels.
                m_resourceManager.CloseResourse();
                RemoveAllEvent();

            }
            catch (System.Exception ){}
            finally
            {
                // This cleanup runs after RemoveAllEvent, which still needs m_pictureBoxHide and
                // m_userControlRationQuantityDetial to be non-null to detach their handlers.
                if (m_pictureBoxHide != null)
                {
                    m_pictureBoxHide.Click -= new EventHandler(PictureBoxHide_Click);
                    m_pictureBoxHide.Dispose();
                    m_pictureBoxHide = null;
                }
                if (m_userControlRationQuantityDetial != null)
                {
                    m_userControlRationQuantityDetial.Dispose();
                    m_userControlRationQuantityDetial = null;
                }
                if (m_userControlBillQuantityDetail != null)
                {
                    m_userControlBillQuantityDetail.Dispose();
                    m_userControlBillQuantityDetail = null;
                }
                if (m_userControlCommonQuantityDetail != null)
                {
                    m_userControlCommonQuantityDetail.Dispose();
                    m_userControlCommonQuantityDetail = null;
                }
                if (m_userControlWorkContent != null)
                {
                    m_userControlWorkContent.Dispose();
                    m_userControlWorkContent = null;
                }
                if (m_userControlCalcRule != null)
                {
                    m_userControlCalcRule.Dispose();
                    m_userControlCalcRule = null;
                }
                if (m_userControlCharacterItem != null)
                {
                    m_userControlCharacterItem.Dispose();
                    m_userControlCharacterItem = null;
                }
                // A full collection is forced once the child controls have been disposed.
                GC.Collect();
            }
        }
       
        /// <summary>
        /// Detaches the handlers attached in the constructor, in InitHeader, in
        /// SetResourceLibAutoHide and in InitializeComponent, so the grids, menus and buttons no
        /// longer call into this control.
        /// </summary>
        private void RemoveAllEvent()
        {
            m_c1FlexGridExtendCatalog.UpdateDataEvent -= UpdateCatalogNode;
            m_c1FlexGridExtendCatalog.Click -= Catalog_Click;
            this.m_c1FlexGridExtendCatalog.BeforeRowColChange -= Catalog_BeforeRowColChange;
            this.m_c1FlexGridExtendCatalog.AfterRowColChange -= Catalog_AfterRowColChange;
            this.m_c1FlexGridExtendCatalog.BeforeEdit -= Catalog_BeforeEdit;
            this.m_c1FlexGridExtendCatalog.AfterEdit -= Catalog_AfterEdit;
            this.m_c1FlexGridExtendCatalog.AfterCollapse -= Catalog_AfterCollapse;

            this.m_c1FlexGridExtendDetail.UpdateDataEvent -= UpdateStandardDesignDetail;
            this.m_c1FlexGridExtendDetail.Click -= StandardDesignDetail_Click;
            this.m_c1FlexGridExtendDetail.BeforeRowColChange -= Quantity_BeforeRowColChange;
            this.m_c1FlexGridExtendDetail.AfterRowColChange -= Quantity_AfterRowColChange;
            this.m_c1FlexGridExtendDetail.BeforeEdit -= StandardDesignDetail_BeforeEdit;
            this.m_c1FlexGridExtendDetail.AfterEdit -= StandardDesignDetail_AfterEdit;
            this.m_c1FlexGridExtendDetail.StartEdit -= StandardDesignDetail_EnterCell;

            m_c1FlexGridExtendStandardDesign.UpdateDataEvent -= UpdateStandardDesign;
            this.m_c1FlexGridExtendStandardDesign.Click -= StandardDesign_Click;
            this.m_c1FlexGridExtendStandardDesign.BeforeRowColChange -= StandardDesign_BeforeRowColChange;
            this.m_c1FlexGridExtendStandardDesign.AfterRowColChange -= StandardDesign_AfterRowColChange;
            this.m_c1FlexGridExtendStandardDesign.BeforeEdit -= StandardDesign_BeforeEdit;
            this.m_c1FlexGridExtendStandardDesign.AfterEdit -= StandardDesign_AfterEdit;

            //工料机系数
            this.m_userControlRationQuantityDetial.LsmValueChange -= LsmValueChange;

            // These repeat the unsubscriptions already made in OnHandleDestroyed. Removing a
            // delegate that is no longer attached has no effect.
            TransferEntity.postSaveEvent -= SaveImpl;
            m_resourceManager.AddResourceDataEvent -= AddResourceDataImpl;
            m_resourceManager.AddLSMEvent -= AddLSMImpl;
            m_resourceManager.RemoveLSMEvent -= RemoveLSMImpl;
            m_resourceManager.ReplaceLSMEvent -= ReplaceLSMImpl;

            // Detaches the double-click handler that InitHeader attaches for writable libraries.
            m_c1FlexGridExtendDetail.DoubleClick -= StandardDesignDetail_DoubleClick;
            // m_pictureBoxHide is still set at this point, because the finally block in
            // OnHandleDestroyed runs after this method.
            m_pictureBoxHide.Click -= new EventHandler(PictureBoxHide_Click);


            buttonAddSibling.Click -= buttonAddSibling_Click;
            buttonAddChild.Click -= buttonAddChild_Click;
            buttonMoveUp.Click -= buttonMoveUp_Click;
            buttonMoveDown.Click -= buttonMoveDown_Click;
            buttonDelete.Click -= buttonDelete_Click;
            buttonSetSubentry.Click -= buttonSetSubentry_Click;
            c1ButtonExport.Click -= c1ButtonExport_Click;


            contextMenuStandardDesignList.Opening -= new System.ComponentModel.CancelEventHandler(this.contextMenuStandardDesignList_Opening);
            menuItemAdd.Click -= new System.EventHandler(this.toolStripMenuItemStandardDesignAdd_Click);
            menuItemDelete.Click -= new System.EventHandler(this.toolStripMenuItemStandardDesignRemove_Click);
            ToolStripMenuItemCopy.Click -= new System.EventHandler(this.ToolStripMenuItemCopy_Click);
            ToolStripMenuItemPaste.Click -= new System.EventHandler(this.ToolStripMenuItemPaste_Click);

            contextMenuStandardDesignDetail.Opening -= new System.ComponentModel.CancelEventHandler(this.contextMenuStandardDesignDetail_Opening);
            toolStripMenuItemBill.Click -= new System.EventHandler(this.toolStripMenuItemBill_Click);
            menuItemAddRation.Click -= new System.EventHandler(this.menuItemAddRation_Click);
            menuItemAddMaterial.Click -= new System.EventHandler(this.menuItemAddMaterial_Click);
            menuItemAddEquipment.Click -= new System.EventHandler(this.menuItemAddEquipment_Click);
            ToolStripMenuItemSingleFee.Click -= new System.EventHandler(this.ToolStripMenuItemSingleFee_Click);
            menuItemDeleteDetail.Click -= new System.EventHandler(this.menuItemDeleteDetail_Click);
            toolStripMenuItemParentAmout.Click -= new System.EventHandler(this.toolStripMenuItemParentAmout_Click);
            menuItemRestoreRation.Click -= new System.EventHandler(this.menuItemRestoreRation_Click);
            ToolStripMenuItemCopyDetail.Click -= new System.EventHandler(this.ToolStripMenuItemCopyDetail_Click);
            ToolStripMenuItemPasteDetail.Click -= new System.EventHandler(this.ToolStripMenuItemPasteDetail_Click);

            toolStripMenuItemAdd.Click -= new System.EventHandler(this.toolStripMenuItemCatalogAdd_Click);
            toolStripMenuItemAddChild.Click -= new System.EventHandler(this.toolStripMenuItemCatalogAddChild_Click);
            toolStripMenuItemRemove.Click -= new System.EventHandler(this.toolStripMenuItemCatalogRemove_Click);
            this.Load -= new System.EventHandler(this.UserControlStandardDesignLib_Load);
        }

        /// <summary>
        /// Handler for TransferEntity.postSaveEvent. Saving happens through
        /// m_standardDesignLibManager.Save, with a progress bar shown for the duration.
        /// </summary>
        private void SaveImpl(string filePath)
        {
            // The save event is broadcast to every open library panel. Only the panel whose file
            // matches the path saves.
            if (m_standardDesignLibManager.FilePath != filePath)
            {
                return;
            }
            if (m_standardDesignLibManager.ReadOnly)
            {
                PopMessage.PopupMessage("此资源库为只读");
                return;
            }
            // The modified flag is cleared only once the save succeeds, so a failed save still
            // leaves the library reported as modified.
            ProgressBarExtend.Show(true);
            if (m_standardDesignLibManager.Save(filePath))
            {
                IsModify = false;
                PopMessage.PopupMessage("保存组件库成功。路径：" + filePath);
                ProgressBarExtend.Hide();
            }
            else
            {
                PopMessage.PopupMessage("保存组件库失败");
                ProgressBarExtend.Hide();
            }
        }


        /// <summary>
        /// Raised by the norm detail panel after a coefficient edit. The detail rows are redrawn so
        /// the norm's fee columns show the new values.
        /// </summary>
        private void LsmValueChange()
        {
            m_c1FlexGridExtendDetail.Update(false);
            IsModify = true;
        }
        /// <summary>
        /// Inserts norm resources chosen in the resource adjuster into the selected norm. The
        /// argument may be a single ResLSMEntity or a List&lt;ResLSMEntity&gt;. Entries whose
        /// conversion reports false are skipped.
        /// </summary>
        private void AddLSMImpl(object LSMObject)
        {
            // In a read-only library nothing is converted and the adjuster's selection is not
            // read.
            if (m_standardDesignLibManager.ReadOnly)
            {
                PopMessage.PopupMessage("此资源库为只读");
                return;
            }
            //添加工料机调整界面选择的资源
            bool IsNull = true;
            // Collects the converted resources first, so an empty result returns before the
            // selected norm is looked up.
            List<ResRationLsmQuantityEntity> ResRationLsmList = new List<ResRationLsmQuantityEntity>();
            ResRationLsmQuantityEntity resRationLsmQuantityEntity;
            // A single entity and a list take the same path. Each entity is kept only when the
            // conversion leaves the flag true.
            if (LSMObject is ResLSMEntity)
            {
                resRationLsmQuantityEntity = TransformQuantity.LsmToQuantity(LSMObject as ResLSMEntity, ref IsNull);
                if (IsNull)
                {
                    ResRationLsmList.Add(resRationLsmQuantityEntity);
                }
            }
            else if (LSMObject is List<ResLSMEntity>)
            {
                List<ResLSMEntity> resLSMEntitys = LSMObject as List<ResLSMEntity>;

                foreach (ResLSMEntity item in resLSMEntitys)
                {
                    resRationLsmQuantityEntity = TransformQuantity.LsmToQuantity(item, ref IsNull);
                    if (IsNull)
                    {
                        ResRationLsmList.Add(resRationLsmQuantityEntity);
                    }
                }
            }

            if (ResRationLsmList.Count == 0)
            {
                return;
            }
            //获取焦点定额
            ResQuantityBaseEntity entity = GetSelectDetail();
            // Adding resources needs a norm selected in the detail grid. For any other selection
            // the converted entries are dropped.
            ResRationQuantityEntity rationEntity = entity as ResRationQuantityEntity;
            if (rationEntity== null)
            {
                return;
            }
            //索引默认为0
            int index = 0;

            // With no resource selected in the adjuster, index stays 0 and the new resources go to
            // the front. A selected resource that is not in this norm's list gives -1, and nothing
            // is inserted.
            ResRationLsmQuantityEntity selectSource = m_userControlRationQuantityDetial.GetSelectLSM();
            if (selectSource != null)
            {
                index = rationEntity.LsmList.IndexOf(selectSource);
            }


            if (index != -1)
            {
                // Each resource is inserted at the same index, so a batch of several ends up in
                // reverse order ahead of the selected resource. With A and B inserted at 2, B sits
                // at 2 and A at 3.
                foreach (ResRationLsmQuantityEntity item in ResRationLsmList)
                {
                    resRationLsmQuantityEntity = item;
                    rationEntity.LsmList.Insert(index, resRationLsmQuantityEntity);
                }
                // The adjuster is refreshed first, then the norm is tagged and the detail row
                // redrawn, so both views show the new list.
                m_userControlRationQuantityDetial.RefreshRationQuantity();
                // Any change to a norm's resources tags the norm as altered.
                rationEntity.RationTag = "换";
                m_c1FlexGridExtendDetail.Update(false);
                IsModify = true;
            }
        }
        /// <summary>
        /// Removes the resource selected in the adjuster from the selected norm and tags the norm
        /// as altered. Nothing happens when there is no norm or no resource selected.
        /// </summary>
        private void RemoveLSMImpl()
        {
            // Read-only libraries refuse removal with the same message as the add and replace
            // handlers.
            if (m_standardDesignLibManager.ReadOnly)
            {
                PopMessage.PopupMessage("此资源库为只读");
                return;
            }
            //删除目标工料机
            ResQuantityBaseEntity entity = GetSelectDetail();
            ResRationQuantityEntity rationEntity = entity as ResRationQuantityEntity;
            if (rationEntity == null)
            {
                return;
            }
            ResRationLsmQuantityEntity selectSource = m_userControlRationQuantityDetial.GetSelectLSM();
            if (selectSource == null)
            {
                return;
            }
            // Removal is by position, found from the adjuster's selected object, so that object
            // must be an item of this norm's LsmList.
            int index = rationEntity.LsmList.IndexOf(selectSource);
            if (index != -1)
            {
                rationEntity.LsmList.RemoveAt(index);
                m_userControlRationQuantityDetial.RefreshRationQuantity();
                rationEntity.RationTag = "换";
                m_c1FlexGridExtendDetail.Update(false);
                IsModify = true;
            }

        }
        /// <summary>
        /// Handler for ReplaceLSMEvent. Unlike AddLSMImpl it takes one ResLSMEntity, not a list.
        /// </summary>
        private void ReplaceLSMImpl(object LSMObject)
        {
            if (m_standardDesignLibManager.ReadOnly)
            {
                PopMessage.PopupMessage("此资源库为只读");
                return;
            }
            // Conversion is attempted first, and the selected norm and resource are looked up only
            // when it succeeds. The new resource takes the old one's index, which keeps the order
            // of the list.
            bool IsNull = true;
            ResRationLsmQuantityEntity newLSM = TransformQuantity.LsmToQuantity(LSMObject as ResLSMEntity, ref IsNull); //LSM资源
            if (IsNull)
            {
               ResQuantityBaseEntity entity = GetSelectDetail();
               ResRationQuantityEntity rationEntity = entity as ResRationQuantityEntity;
               if (rationEntity == null)
               {
                   return;
               }
               //获取焦点工料机
               ResRationLsmQuantityEntity selectSource = m_userControlRationQuantityDetial.GetSelectLSM();
               if (selectSource == null)
               {
                   return;
               }
               // Example: replacing the resource at index 2 of five removes it and inserts the new
               // one at 2, so the list still holds five and the others keep their places.
               int index = rationEntity.LsmList.IndexOf(selectSource);
               if (index != -1)
               {
                   rationEntity.LsmList.RemoveAt(index);
                   rationEntity.LsmList.Insert(index, newLSM);
                   m_userControlRationQuantityDetial.RefreshRationQuantity();
                   rationEntity.RationTag = "换";
                   m_c1FlexGridExtendDetail.Update(false);
                   IsModify = true;
               }

            }

        }




        /// <summary>
        /// 根据工程量明细类型更新明细列的可编辑状态.
        /// </summary>
        /// <param name="quantity"></param>
        private void InitQuantityEditable(ResQuantityBaseEntity quantity)
        {
            // Sets editing per column of the detail grid for the clicked row's type. Column
            // numbers follow StandardDesignDetailColumns. In a read-only library every column ends
            // up locked, and columns 2, 4 and 26 are not changed here.
            bool isMaheerial = (QuantityType.MATERIAL == quantity.GetQuantityType()); 
            bool isEquip = (QuantityType.EQUIPMENT == quantity.GetQuantityType());
            bool isRation = (QuantityType.RATION == quantity.GetQuantityType());
            bool isSingleFee = (QuantityType.SINGLEFEE == quantity.GetQuantityType());

            // Column 5 (项目划分) is never typed into. It changes only through the division picker in
            // buttonSetSubentry_Click.
            this.m_c1FlexGridExtendDetail.Cols[5].AllowEditing = false;
            this.m_c1FlexGridExtendDetail.Cols[7].AllowEditing = !m_standardDesignLibManager.ReadOnly;
            this.m_c1FlexGridExtendDetail.Cols[6].AllowEditing = !m_standardDesignLibManager.ReadOnly;
            this.m_c1FlexGridExtendDetail.Cols[10].AllowEditing = !m_standardDesignLibManager.ReadOnly;
            // Column 11 (数量) shows the computed amount. It is edited indirectly through the
            // formula in column 10.
            this.m_c1FlexGridExtendDetail.Cols[11].AllowEditing = false;
            this.m_c1FlexGridExtendDetail.Cols[9].AllowEditing = !m_standardDesignLibManager.ReadOnly;
            this.m_c1FlexGridExtendDetail.Cols[12].AllowEditing = isEquip && !m_standardDesignLibManager.ReadOnly;
            // Column 1 is the supplier, which only equipment and material rows carry.
            // UpdateEquipment and UpdateMaterial are the ones that write it.
            this.m_c1FlexGridExtendDetail.Cols[1].AllowEditing = (isEquip || isMaheerial) && !m_standardDesignLibManager.ReadOnly;
            this.m_c1FlexGridExtendDetail.Cols[13].AllowEditing = isEquip && !m_standardDesignLibManager.ReadOnly;
            this.m_c1FlexGridExtendDetail.Cols[8].AllowEditing = (isEquip || isMaheerial) && !m_standardDesignLibManager.ReadOnly;
            // Column 14 is the shared market price cell, editable for materials and single fees,
            // matching the two Update methods that write it.
            this.m_c1FlexGridExtendDetail.Cols[14].AllowEditing = (isMaheerial || isSingleFee) && !m_standardDesignLibManager.ReadOnly;
            this.m_c1FlexGridExtendDetail.Cols[15].AllowEditing = isMaheerial && !m_standardDesignLibManager.ReadOnly;
            this.m_c1FlexGridExtendDetail.Cols[16].AllowEditing = isMaheerial && !m_standardDesignLibManager.ReadOnly;
            this.m_c1FlexGridExtendDetail.Cols[18].AllowEditing = isMaheerial && !m_standardDesignLibManager.ReadOnly;
            this.m_c1FlexGridExtendDetail.Cols[17].AllowEditing = isMaheerial && !m_standardDesignLibManager.ReadOnly;
            this.m_c1FlexGridExtendDetail.Cols[19].AllowEditing = isMaheerial && !m_standardDesignLibManager.ReadOnly;
            this.m_c1FlexGridExtendDetail.Cols[20].AllowEditing = isMaheerial && !m_standardDesignLibManager.ReadOnly;
            this.m_c1FlexGridExtendDetail.Cols[21].AllowEditing = isMaheerial && !m_standardDesignLibManager.ReadOnly;
            // Column 3 (调增) is editable only on norm rows, the only rows UpdateRation fills it
            // for.
            this.m_c1FlexGridExtendDetail.Cols[3].AllowEditing = isRation && !m_standardDesignLibManager.ReadOnly;
            // The four 定额费 columns, 22 to 25, always stay locked whatever the type.
            this.m_c1FlexGridExtendDetail.Cols[23].AllowEditing = false;
            this.m_c1FlexGridExtendDetail.Cols[25].AllowEditing = false;
            this.m_c1FlexGridExtendDetail.Cols[24].AllowEditing = false;
            this.m_c1FlexGridExtendDetail.Cols[22].AllowEditing = false;
        }

        /// <summary>
        /// Reads the component grid's focused node, not its Row property. No focused node gives
        /// null.
        /// </summary>
        private ResStandardDesignEntity GetSelectStandardDesign()
        {
            Row row = m_c1FlexGridExtendStandardDesign.FocusedNode;
            if (row == null)
            {
                return null;
            }
            return row.UserData as ResStandardDesignEntity;
        }

        /// <summary>
        /// Returns null when the cursor is on header row 0 or outside the rows.
        /// </summary>
        private ResQuantityBaseEntity GetSelectDetail()
        {
            // Row 0 and rows past the end give null. A valid row whose UserData is not a quantity
            // also gives null through the cast.
            if (m_c1FlexGridExtendDetail.Row <= 0 || m_c1FlexGridExtendDetail.Row >= m_c1FlexGridExtendDetail.Rows.Count)
            {
                return null;
            }
            ResQuantityBaseEntity entity = m_c1FlexGridExtendDetail.Rows[m_c1FlexGridExtendDetail.Row].UserData as ResQuantityBaseEntity;
            return entity;
        }


        /// <summary>
        /// 初始化表格头.
        /// </summary>
        /// <param name="ReadOnly">是否只读,默认为true</param>
        private void InitHeader(bool ReadOnly = true)
        {
            // Runs on every Show. Each grid's columns are rebuilt with editing fixed by the
            // library's read-only state, and column 0 of the catalog and component grids is
            // hidden.
            m_c1FlexGridExtendCatalog.ColumnList = StandardDesignLibCommon.InitCatalogColumnList(ReadOnly);
            m_c1FlexGridExtendCatalog.InitialControl();
            m_c1FlexGridExtendCatalog.Cols[0].Visible = false;
            m_c1FlexGridExtendCatalog.ContextMenuStrip = ReadOnly ? null : contextMenuCatalog;

            m_c1FlexGridExtendStandardDesign.ColumnList = StandardDesignLibCommon.InitStandardDesignColumnList(ReadOnly);
            m_c1FlexGridExtendStandardDesign.InitialControl();
            m_c1FlexGridExtendStandardDesign.Cols[0].Visible = false;

            // Column 1 of the detail grid is hidden, but it still gets a data map below.
            var columns = StandardDesignLibCommon.InitStandardDesignDetailColumnList();
            // List entry 1 is the 选择 (IsChoice) entry, which lands in grid column 2 (ITEM_CHOICE)
            // by the entry-n-to-column-n+1 rule.
            columns[1].Visable = false;
            m_c1FlexGridExtendDetail.ColumnList = columns;
            m_c1FlexGridExtendDetail.InitialControl();
            // Double-click editing is attached only for writable libraries. Show can run more than
            // once, and each run adds the handler again.
            if (!ReadOnly)
            {
                m_c1FlexGridExtendDetail.DoubleClick += new EventHandler(StandardDesignDetail_DoubleClick);
            }
            // The unit combo list and the supplier data map are applied again to columns 9 and 1
            // after InitialControl, on top of the values set in the column list.
            m_c1FlexGridExtendDetail.Cols[9].ComboList = GlobalVariables.Instance().GetUnitType();
            m_c1FlexGridExtendDetail.Cols[1].DataMap = GlobalVariables.Instance().GetSupperType();
        }

        /// <summary>
        /// Opens or reuses a library, then rebuilds headers, binds the catalog tree and shows the
        /// first leaf catalog's components. Calling it again with the same path keeps the open
        /// manager but redoes the headers and bindings.
        /// </summary>
        public void Show(string path)
        {
            // The library file is reopened only when the path changes. A null result from Open
            // leaves the panel as it was.
            if (m_standardDesignLibManager == null || !CommonFunctions.FilePathEquals(m_standardDesignLibManager.FilePath, path))
            {
                // Open returning null leaves the previous library and its display as they were.
                StandardDesignLibManager opened = StandardDesignLibManager.Open(path);
                if (opened == null)
                    return;
                m_standardDesignLibManager = opened;
            }
            if (m_standardDesignLibManager == null)
                return;
            // The resource manager is initialised with a different value for combination libraries
            // than for plain ones.
            if (m_standardDesignLibManager.IsCombination == true)
            {
                m_resourceManager.Init(227);
            }
            else
            {
                m_resourceManager.Init(231);
            }


            // Header setup must come before binding, because InitialControl builds rows against
            // the column list set there.
            InitHeader(m_standardDesignLibManager.ReadOnly);

            m_c1FlexGridExtendCatalog.CustomSource = m_standardDesignLibManager.CatalogRoot;
            m_c1FlexGridExtendCatalog.InitialControl();
            // Only the component list and detail grid follow the first leaf. The catalog grid's
            // own selection is not moved.
            ShowFristStandardDesign();
        }
        /// <summary>
        /// Follows first children down to the first leaf catalog and shows its components. If a
        /// non-leaf with no children is reached first, nothing is shown.
        /// </summary>
        private void ShowFristStandardDesign()
        {
            // Example: root, first child, its first child (a leaf) gives that leaf. A non-leaf
            // with no children stops the walk, and nothing is shown.
            var tmp = m_standardDesignLibManager.CatalogRoot;
            while (tmp.IsLeaf == false)
            {
                if (tmp.Children.Count == 0)
                {
                    break;
                }
                tmp = tmp.Children[0];
            }

            if (tmp.IsLeaf == true)
            {
                ShowStandardDesign(tmp);
            }
        }
       
        /// <summary>
        /// The resource manager must be a UserControl here, because the result of the cast is
        /// docked without a check.
        /// </summary>
        private void UserControlStandardDesignLib_Load(object sender, EventArgs e)
        {
            System.Windows.Forms.UserControl control = m_resourceManager as System.Windows.Forms.UserControl;
            control.Dock = DockStyle.Fill;
            panelBottom.Controls.Add(control);
            
            
            // The loop starts from the grandparent. Once any enclosing Form is found, the middle
            // panel is sized to 60% of its parent minus the top bar: a 700-pixel parent with a
            // 29-pixel bar gives 420 - 29 = 391.
            Control parent = this.Parent;
            // The walk starts from the grandparent, and the sizing uses panelMiddle's own parent,
            // this control, not the Form found.
            while (parent != null)
            {
                parent = parent.Parent;
                if (parent is Form)
                {
                    Form f = (Form)parent;
                    if (f != null)
                    {
                        panelMiddle.Height = Convert.ToInt32(panelMiddle.Parent.Height * 0.60) - panelTop.Height;
                        return;
                    }
                }
            }            
        }


        /// <summary>
        /// Scans the catalog rows top to bottom, selects the first leaf it meets, expands its node
        /// and runs Catalog_Click as if it had been clicked.
        /// </summary>
        private void ShowFristCatalog()
        {
            foreach (Row row in m_c1FlexGridExtendCatalog.Rows)
            {
                ResStandardDesignCatalogEntity entity = row.UserData as ResStandardDesignCatalogEntity;
                if (entity == null)
                {
                    continue;
                }
                else
                {
                    if (entity.IsLeaf == true)
                    {
                        m_c1FlexGridExtendCatalog.Row = row.Index;
                        m_c1FlexGridExtendCatalog.ExpandControlNode(row.Node, true);
                        Catalog_Click(null, null);
                        return;
                    }
                }
            }

        }
        /// <summary>
        /// 目录单击,显示组件.
        /// </summary>
        public void Catalog_Click(object sender, EventArgs e)
        {
            // The component list changes only on a leaf catalog. A click on a non-leaf keeps the
            // components of the previous leaf on screen.
            Row row = C1FlexGridHelper.GetSelectedRow(m_c1FlexGridExtendCatalog);
            ResStandardDesignCatalogEntity catalog = null;
            if (row != null)
            {
                catalog = row.UserData as ResStandardDesignCatalogEntity;
                if (catalog != null)
                {
                    if (catalog.IsLeaf == true)
                    {
                        ShowStandardDesign(catalog);
                    }
                }
            }
            // The buttons are refreshed even when the click lands on no row, in which case a null
            // catalog is passed.
            EnableButton(QuantityType.CATALOG, catalog);
        }
       /// <summary>
       /// 组件单击
       /// </summary>
        public void StandardDesign_Click(object sender, EventArgs e)
        {
            // Row 0 is the header row, so clicks there or outside the row range are ignored.
            if (m_c1FlexGridExtendStandardDesign == null || m_c1FlexGridExtendStandardDesign.Row <= 0 || m_c1FlexGridExtendStandardDesign.Row >= m_c1FlexGridExtendStandardDesign.Rows.Count)
            {
                return;
            }
            ResStandardDesignEntity standardDesign = m_c1FlexGridExtendStandardDesign.Rows[m_c1FlexGridExtendStandardDesign.Row].UserData as ResStandardDesignEntity;
            if (standardDesign == null)
            {
                return;
            }
            // EnableButton runs first, recording COMBINATION as the last selected type, so toolbar
            // actions then target the component grid.
            EnableButton(QuantityType.COMBINATION, standardDesign);
            ShowStandardDesignDetail(standardDesign);
        }
        /// <summary>
        /// 组件明细单击
        /// </summary>
        public void StandardDesignDetail_Click(object sender, EventArgs e)
        {
            // Refreshing the editable columns, the buttons and the information panel, in that
            // order, keeps all three matched to the row under the cursor.
            if (m_c1FlexGridExtendDetail == null)
            {
                return;
            }
            ResQuantityBaseEntity entity = GetSelectDetail();
            if (entity == null)
            {
                return;
            }
            InitQuantityEditable(entity);
            EnableButton(entity.GetQuantityType(), entity);
            ShowQuantityDetail(entity);
        }
        #region 回调

        /// <summary>
        /// Passes this control's detail grid, so the shared code can set each row's type icon in
        /// the tree column.
        /// </summary>
        private bool UpdateStandardDesignDetail(ResQuantityBaseEntity curentData, Row newRow)
        {
            return StandardDesignLibCommon.UpdateStandardDesignDetail(curentData, newRow, m_c1FlexGridExtendDetail);
        }

        /// <summary>
        /// Entries that are not components return false, the same signal UpdateCatalogNode gives
        /// for component entries.
        /// </summary>
        private bool UpdateStandardDesign(ResStandardDesignCatalogEntity curentData, Row newRow)
        {
            ResStandardDesignEntity entity = curentData as ResStandardDesignEntity;
            if (entity == null)
            {
                return false;
            }
            // Columns 1 to 3 match the Code, Name and Unit order of InitStandardDesignColumnList.
            newRow[1] = entity.Code;
            newRow[2] = entity.Name;
            newRow[3] = entity.Unit;
            // Every component row gets the same combination-part icon in column 2.
            m_c1FlexGridExtendStandardDesign.SetCellImage(newRow.Index,2,SystemPath.ImageList1717.Images["17-17-组合件.gif"]);
            return true;
        }

        /// <summary>
        /// Column 1 gets the name and an icon: leaf, open folder or closed folder, the last two
        /// chosen by Expanded.
        /// </summary>
        private bool UpdateCatalogNode(ResStandardDesignCatalogEntity currentData, Row newRow)
        {
            // Component entities live in the same tree as catalogs but are left out of the catalog
            // grid.
            if (currentData.IsStandardDesign == true)
            {
                return false;
            }
            newRow[1] = currentData.CatalogName;
            string imagePath = currentData.IsLeaf
                    ? "15-14-tree-leaf.gif"
                    : (currentData.Expanded ? "15-14-tree-open.gif" : "15-14-tree-close.gif");
                m_c1FlexGridExtendCatalog.SetCellImage(newRow.Index, 1, SystemPath.ImageList1514.Images[imagePath]);
            return true;
        }
        #endregion
        /// <summary>
        /// Binds the component grid to the catalog and shows the details of its first child. An
        /// empty or null catalog clears the detail grid.
        /// </summary>
        private void ShowStandardDesign(ResStandardDesignCatalogEntity catalog)
        {
            m_c1FlexGridExtendStandardDesign.CustomSource = catalog;
            m_c1FlexGridExtendStandardDesign.InitialControl();
            if (catalog != null && catalog.Children.Count > 0)
            {

                // A first child that is not a ResStandardDesignEntity casts to null, and the
                // detail grid is cleared.
                ResStandardDesignEntity entity = catalog.Children[0] as ResStandardDesignEntity;
                ShowStandardDesignDetail(entity);
            }
            else ShowStandardDesignDetail(null);
        }

      

        /// <summary>
        /// Rebinds the detail grid to the component's quantity root and shows the first top-level
        /// detail in the information panel.
        /// </summary>
        private void ShowStandardDesignDetail(ResStandardDesignEntity standardDesign)
        {
            if (standardDesign != null)
            {
                m_c1FlexGridExtendDetail.CustomSource = standardDesign.QuantityRoot;
                m_c1FlexGridExtendDetail.InitialControl();
                if (standardDesign.QuantityRoot.Children.Count > 0)
                {
                    ShowQuantityDetail(standardDesign.QuantityRoot.Children[0]);
                    return;
                }
            }
            // With no component, or one without details, an empty root is bound so the detail grid
            // clears.
            m_c1FlexGridExtendDetail.CustomSource = new ResQuantityBaseEntity();
            m_c1FlexGridExtendDetail.InitialControl();
            ShowQuantityDetail(null);
        }

        /// <summary>
        /// Picks the information panels by type. A norm gets the norm panel plus a trailing true
        /// flag, a bill gets four panels, a single fee gets the common panel with the character
        /// items, and any other type gets the common panel alone.
        /// </summary>
        private void ShowQuantityDetail(ResQuantityBaseEntity quantity)
        {
            if (quantity == null)
            {
                // Passing four nulls empties the information area. Unlike the branches below, this
                // call does not check m_resourceManager for null.
                m_resourceManager.SetInfomationUserControl(null, null, null, null);
                return;
            }
            switch (quantity.GetQuantityType())
            {
                case QuantityType.RATION:
                    ResRationQuantityEntity ration = quantity as ResRationQuantityEntity;
                    if (ration == null)
                    { return; }
                    // The read-only flag goes to the norm panel, while the bill panels below
                    // receive the inverse, meaning editable.
                    m_userControlRationQuantityDetial.ShowRationQuantity(ration, m_standardDesignLibManager.ReadOnly);
                    if (m_resourceManager != null)
                        m_resourceManager.SetInfomationUserControl(m_userControlRationQuantityDetial, null, null, null, true);
                    return;
                case QuantityType.BILL:
                    ResStandardDesignBillEntity billQuantity = quantity as ResStandardDesignBillEntity;
                    if (billQuantity == null)
                    { return; }
                    m_userControlBillQuantityDetail.ShowBillQuantityDetail(billQuantity);
                    m_userControlWorkContent.ShowWorkContent(billQuantity, !m_standardDesignLibManager.ReadOnly);
                    m_userControlCalcRule.ShowCalcRule(billQuantity, !m_standardDesignLibManager.ReadOnly);
                    m_userControlCharacterItem.ShowCharacter(billQuantity, !m_standardDesignLibManager.ReadOnly);
                    if (m_resourceManager != null)
                        m_resourceManager.SetInfomationUserControl(m_userControlBillQuantityDetail, m_userControlWorkContent, m_userControlCharacterItem, m_userControlCalcRule);
                    return;
                case QuantityType.SINGLEFEE:
                    m_userControlCommonQuantityDetail.ShowBaseQuantityDetail(quantity);
                    m_userControlCharacterItem.ShowCharacter(quantity, !m_standardDesignLibManager.ReadOnly);
                    if (m_resourceManager != null)
                        m_resourceManager.SetInfomationUserControl(m_userControlCommonQuantityDetail, null, m_userControlCharacterItem, null);
                    return;
                default: break;
            }
            m_userControlCommonQuantityDetail.ShowBaseQuantityDetail(quantity);
            if (m_resourceManager != null)
                m_resourceManager.SetInfomationUserControl(m_userControlCommonQuantityDetail, null, null, null);
        }
        #region 目录

        /// <summary>
        /// The same row field is shared by the catalog, component and detail grids. Each Before
        /// handler stores its own row so the matching After handler can skip reselecting the row it
        /// is already on.
        /// </summary>
        private void Catalog_BeforeRowColChange(object sender, EventArgs e)
        {
            // The catalog grid's row is stored here before it changes. The After handler compares
            // against it.
            LastSelectRow = m_c1FlexGridExtendCatalog.Row;
        }

        private void Catalog_AfterRowColChange(object sender, EventArgs e)
        {
            // Reselecting the same row, or leaving every row, does not reload the components.
            if (LastSelectRow == this.m_c1FlexGridExtendCatalog.Row || this.m_c1FlexGridExtendCatalog.Row < 0)
                    return;
            Catalog_Click(null, null);
        }

        private void Catalog_BeforeEdit(object sender, RowColEventArgs e)
        {
            m_strOldValue = m_c1FlexGridExtendCatalog.GetDataDisplay(e.Row, e.Col);
        }

        /// <summary>
        /// SetItemText writes the new text into the selected entity's field for that column, and
        /// Populate(true) rebuilds the grid so the rename shows.
        /// </summary>
        private void Catalog_AfterEdit(object sender, RowColEventArgs e)
        {
            string strNewText = m_c1FlexGridExtendCatalog.GetDataDisplay(e.Row, e.Col);
            // Nothing is written back and the modified flag stays unset when the edited text is
            // unchanged.
            if (0 == strNewText.CompareTo(m_strOldValue))
            {
                return;
            }
            m_c1FlexGridExtendCatalog.SetItemText(strNewText, e.Col);
            m_c1FlexGridExtendCatalog.Populate(true);
            IsModify = true;
        }

        /// <summary>
        /// Collapsing a node changes its Expanded state. The rows are redrawn so UpdateCatalogNode
        /// switches the folder icon.
        /// </summary>
        private void Catalog_AfterCollapse(object sender, RowColEventArgs e)
        {
            m_c1FlexGridExtendCatalog.Update(false);
        }

        /// <summary>
        /// The new catalog starts with an empty name, which the user then edits in place. A sibling
        /// catalog comes from InsertItem and a child catalog from InsertChildItem.
        /// </summary>
        private void toolStripMenuItemCatalogAdd_Click(object sender, EventArgs e)
        {
            ResStandardDesignCatalogEntity entity = new ResStandardDesignCatalogEntity();
            entity.CatalogName = "";
            m_c1FlexGridExtendCatalog.InsertItem(entity, true);
            IsModify = true;
        }

        private void toolStripMenuItemCatalogAddChild_Click(object sender, EventArgs e)
        {
            ResStandardDesignCatalogEntity entity = new ResStandardDesignCatalogEntity();
            entity.CatalogName = "";
            m_c1FlexGridExtendCatalog.InsertChildItem(entity, true);
            IsModify = true;
        }

        /// <summary>
        /// Row 0 is the header row, so a selection there or outside the rows deletes nothing.
        /// </summary>
        private void toolStripMenuItemCatalogRemove_Click(object sender, EventArgs e)
        {
            if (m_c1FlexGridExtendCatalog.Row < 1 || m_c1FlexGridExtendCatalog.Row >= m_c1FlexGridExtendCatalog.Rows.Count)
            {
                return;
            }
            // Deleting catalog entries cannot be undone. Once the confirmed delete leaves no
            // catalog selected, the component list is cleared.
            if (DialogResult.Yes == MessageBoxExtend.Show("删除操作不可恢复，请确认是否删除。", "确认", true))
            {
                // DeleteItems removes the selected catalog entries. The selection left afterwards
                // decides whether the component list is cleared.
                m_c1FlexGridExtendCatalog.DeleteItems();
                ResStandardDesignCatalogEntity v = m_c1FlexGridExtendCatalog.GetSelectItem();
                if (v == null)
                {
                    ShowStandardDesign(null);
                }
                IsModify = true;
            }
        }
        #endregion

        #region 组件

        /// <summary>
        /// The component grid's row is stored in the same field the catalog and detail grids use.
        /// </summary>
        private void StandardDesign_BeforeRowColChange(object sender, EventArgs e)
        {
            LastSelectRow = this.m_c1FlexGridExtendStandardDesign.Row;
        }

        private void StandardDesign_AfterRowColChange(object sender, EventArgs e)
        {
            if (LastSelectRow == this.m_c1FlexGridExtendStandardDesign.Row || this.m_c1FlexGridExtendStandardDesign.Row < 0)
                   
                return;
            StandardDesign_Click(sender, e);
        }

        /// <summary>
        /// Captures the component cell's text before editing, for the unchanged-text check in
        /// AfterEdit.
        /// </summary>
        private void StandardDesign_BeforeEdit(object sender, RowColEventArgs e)
        {
            m_strOldValue = m_c1FlexGridExtendStandardDesign.GetDataDisplay(e.Row, e.Col);
        }

        /// <summary>
        /// Works like Catalog_AfterEdit for the component's code, name and unit columns.
        /// </summary>
        private void StandardDesign_AfterEdit(object sender, RowColEventArgs e)
        {
            string strNewText = m_c1FlexGridExtendStandardDesign.GetDataDisplay(e.Row, e.Col);
            if (0 == strNewText.CompareTo(m_strOldValue))
            {
                return;
            }
            m_c1FlexGridExtendStandardDesign.SetItemText(strNewText, e.Col);
            m_c1FlexGridExtendStandardDesign.Populate(true);
            IsModify = true;
        }

        /// <summary>
        /// The new component starts with empty code, name and unit. A refusal from
        /// InsertStandardDesign shows 此处不能新增.
        /// </summary>
        private void toolStripMenuItemStandardDesignAdd_Click(object sender, EventArgs e)
        {
            ResStandardDesignEntity entity = new ResStandardDesignEntity();
            entity.Code = "";
            entity.Name = "";
            entity.Unit = "";
            if (!InsertStandardDesign(entity))
            {
                PopMessage.PopupMessage("此处不能新增");
            }
            else IsModify = true;
        }

        /// <summary>
        /// Shared by Add and component Paste. It returns false when no catalog is selected or the
        /// catalog refuses the child, and the paste loop stops on that.
        /// </summary>
        private bool InsertStandardDesign(ResStandardDesignEntity standardDesign)
        {
            // With no component row selected, the entity is appended to the selected catalog, the
            // new last row is selected, and the catalog view refreshes. Otherwise it goes next to
            // the selected component.
            if (m_c1FlexGridExtendStandardDesign.Row < 1)
            {
                if (0 < m_c1FlexGridExtendCatalog.Row && m_c1FlexGridExtendCatalog.Row < m_c1FlexGridExtendCatalog.Rows.Count)
                {
                    // A row in range is taken to hold a catalog, so v is used without a null
                    // check.
                    ResStandardDesignCatalogEntity v = m_c1FlexGridExtendCatalog.Rows[m_c1FlexGridExtendCatalog.Row].UserData as ResStandardDesignCatalogEntity;
                    if (v.AddChild(standardDesign))
                    {
                        m_c1FlexGridExtendStandardDesign.Populate(false);
                        // The new component is expected to be the last row, and column 2 is its
                        // name column.
                        m_c1FlexGridExtendStandardDesign.Select(m_c1FlexGridExtendStandardDesign.Rows.Count-1,2);
                        // Rerunning the catalog click rebuilds the component and detail grids from
                        // the catalog and refreshes the buttons for the catalog.
                        Catalog_Click(null, null);
                        IsModify = true;
                        return true;
                    }
                }
            }
            else
            {
                // IsModify is set before the insert result is known, so a failed InsertItem still
                // marks the library modified.
                IsModify = true;
                return m_c1FlexGridExtendStandardDesign.InsertItem(standardDesign);
            }
            return false;
        }

        /// <summary>
        /// The user must confirm, and then all selected components at one level are deleted. The
        /// detail grid is cleared if no component remains selected.
        /// </summary>
        private void toolStripMenuItemStandardDesignRemove_Click(object sender, EventArgs e)
        {
            if (m_c1FlexGridExtendStandardDesign.Row < 1 || m_c1FlexGridExtendStandardDesign.Row >= m_c1FlexGridExtendStandardDesign.Rows.Count)
            {
                return;
            }
            if (DialogResult.Yes == MessageBoxExtend.Show("删除操作不可恢复，请确认是否删除。", "确认", true))
            {
                m_c1FlexGridExtendStandardDesign.DeleteSamLevelItems();
                ResStandardDesignCatalogEntity v = m_c1FlexGridExtendStandardDesign.GetSelectItem();
                if (v == null)
                {
                    ShowStandardDesignDetail(null);
                }
                IsModify = true;
            }
        }
        #endregion

        #region 明细
        /// <summary>
        /// The detail grid's row is stored in the shared field before the change.
        /// </summary>
        private void Quantity_BeforeRowColChange(object sender, EventArgs e)
        {
            LastSelectRow = this.m_c1FlexGridExtendDetail.Row;
        }

        private void Quantity_AfterRowColChange(object sender, EventArgs e)
        {
            if (LastSelectRow == this.m_c1FlexGridExtendDetail.Row || this.m_c1FlexGridExtendDetail.Row < 0)
                    
                return;
            StandardDesignDetail_Click(sender, e);
        }

        /// <summary>
        /// Captures the displayed text, which for column 10 may still be the computed amount when
        /// StartEdit swaps in the formula.
        /// </summary>
        private void StandardDesignDetail_BeforeEdit(object sender, RowColEventArgs e)
        {
            m_strOldValue = m_c1FlexGridExtendDetail.GetDataDisplay(e.Row, e.Col);
        }

        /// <summary>
        /// Routes a committed detail edit. A changed code in column 6 may swap the whole entity for
        /// a library item. Any other change goes through ChangeValue under the column's Name, after
        /// which the rows are redrawn and the library marked modified.
        /// </summary>
        private void StandardDesignDetail_AfterEdit(object sender, RowColEventArgs e)
        {
            string strNewText = m_c1FlexGridExtendDetail.GetDataDisplay(e.Row, e.Col);
            if (m_strOldValue.Equals(strNewText))
            {
                return;
            }

            ResQuantityBaseEntity entity = GetSelectDetail();
            if (entity == null)
            {
                return;
            }

            //工料机代号，修改时可能需要变更工料机和单价等信息。
            if (e.Col == 6) //cols[6]
            {
                // Norms and mixtures must exist in the library: an unknown code shows a message
                // and leaves the entity unchanged. Materials and equipment store the typed code
                // when no swap is made.
                if (entity.GetQuantityType() == QuantityType.RATION)
                {
                    if (!ReplaceRationByCode(entity, strNewText))
                    {
                        PopMessage.PopupMessage("定额在当前定额库中不存在");
                    }
                }
                else if (entity.GetQuantityType() == QuantityType.MATERIAL
                    || entity.GetQuantityType() == QuantityType.EQUIPMENT)
                {
                    if (!ReplaceMaterialByCode(entity, strNewText))
                    {
                        this.sm_changeResQuantity.ChangeValue(entity, this.m_c1FlexGridExtendDetail.Cols[e.Col].Name, strNewText);
                    }
                }
                else if (entity.GetQuantityType() == QuantityType.MIXTURERATIO)
                {
                    if (!ReplaceMixtureByCode(entity, strNewText))
                    {
                        PopMessage.PopupMessage("配合比在当前辅材库中不存在");
                    }
                }
                else
                {
                    // Bills and single fees have no library lookup, and the code is stored as
                    // typed.
                    this.sm_changeResQuantity.ChangeValue(entity, this.m_c1FlexGridExtendDetail.Cols[e.Col].Name, strNewText);
                }
            }
            else
            {
                this.sm_changeResQuantity.ChangeValue(entity, this.m_c1FlexGridExtendDetail.Cols[e.Col].Name, strNewText);
            }
            m_c1FlexGridExtendDetail.Update(false);
            IsModify = true;
        }





        /// <summary>
        /// Looks up a norm by code and swaps it into the given entity, keeping the old quantity
        /// formula. It returns false for a non-norm entity or when the lookup or conversion fails.
        /// </summary>
        private bool ReplaceRationByCode(ResQuantityBaseEntity qunatity, string newCode)
        {
            ResRationQuantityEntity rationQunatity = qunatity as ResRationQuantityEntity;
            if (rationQunatity == null)
            {
                return false;
            }
            // The lookup result is cast to ResRationEntity and handed to the converter, which
            // reports through isFind whether a usable norm came back.
            ResRationEntity ration = m_resourceManager.GetRationByCode(newCode) as ResRationEntity;
            bool isFind = true;
            RationQuery rationQuery = new RationQuery(m_resourceManager);
            ResRationQuantityEntity ration1 = TransformQuantity.RationEntityToQuantity(ration, ref isFind, rationQuery);
            // The existing quantity formula moves to the new norm, so replacing a norm keeps its
            // amount. The formula is set only once isFind confirms the norm was found.
            if (isFind)
            {
                ration1.Formula = rationQunatity.FormulaForEdit;
                rationQunatity.Replace(ration1);
                m_c1FlexGridExtendDetail.Populate(false);
            }
            else
            {
                return false;
            }
            IsModify = true;
            return true;
        }

        /// <summary>
        /// Used when the resource manager replaces a detail. The grid swaps the selected row's
        /// entity with ReplaceItem.
        /// </summary>
        private bool ReplaceQuantity(ResQuantityBaseEntity oldQunatity, ResQuantityBaseEntity newQunatity)
        {
            //替换时考虑到是借用了老资源的数量识别 让新加的相同老旧资源的时候自动计算数量
            newQunatity.Formula = oldQunatity.FormulaForEdit;
            m_c1FlexGridExtendDetail.ReplaceItem(newQunatity);
            return true;
        }

        /// <summary>
        /// Same flow as ReplaceRationByCode, but it looks up a mixture, and the caller only uses it
        /// for mixture rows.
        /// </summary>
        private bool ReplaceMixtureByCode(ResQuantityBaseEntity qunatity, string newCode)
        {
            ResLSMEntity ration = m_resourceManager.GetMixtureByCode(newCode) as ResLSMEntity;
            bool isFind = true;
            ResMixtureQuantityEntity rationQuantity = TransformQuantity.MixtureEntityToQuantity(ration, ref isFind);
            if (isFind)
            {
                rationQuantity.Formula = qunatity.FormulaForEdit;
                qunatity.Replace(rationQuantity);
                m_c1FlexGridExtendDetail.Populate(false);
            }
            else
            {
                return false;
            }
            IsModify = true;
            return true;
        }

        /// <summary>
        /// Uses only the first match for the code. MaterialType then decides between the material
        /// and equipment conversion.
        /// </summary>
        private bool ReplaceMaterialByCode(ResQuantityBaseEntity qunatity, string newCode)
        {
            List<object> rlist = m_resourceManager.GetMaterialByCode(newCode);
            if (rlist == null || rlist.Count == 0)
            {
                return false;
            }
            ResMaterialEntity material = rlist.First() as ResMaterialEntity;
            if (material == null)
            {
                return false;
            }
            bool isFind = true;
            ResQuantityBaseEntity rationQuantity = null;
            if (material.MaterialType == QuantityType.MATERIAL)
            {
                rationQuantity = TransformQuantity.MaterialEntityToQuantity(material, ref isFind);
            }
            else
            {
                rationQuantity = TransformQuantity.EquipmentEntityToQuantity(material, ref isFind);
            }
            if (isFind)
            {
                rationQuantity.Formula = qunatity.FormulaForEdit;
                // Replace may refuse the swap, for example across types. The method then returns
                // false and the caller stores the text as it was typed.
                if (qunatity.Replace(rationQuantity))
                {
                    m_c1FlexGridExtendDetail.Populate(false);
                    IsModify = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds an empty norm through AddResource, under the same placement rules as a resource
        /// picked in the manager.
        /// </summary>
        private void menuItemAddRation_Click(object sender, EventArgs e)
        {
            ResRationQuantityEntity ration = new ResRationQuantityEntity();
            //添加明细
            AddResource(ration);
        }
        /// <summary>
        /// Toggles whether the selected detail's amount is multiplied by its parent's amount, then
        /// redraws the rows so amounts and totals follow.
        /// </summary>
        private void toolStripMenuItemParentAmout_Click(object sender, EventArgs e)
        {
            ResQuantityBaseEntity entity = C1FlexGridHelper.GetSelectedItem<ResQuantityBaseEntity>(m_c1FlexGridExtendDetail);
            if (entity == null)
            {
                return;
            }
            // The menu still shows the old check state here, so the flag takes its inverse.
            // EnableButton brings the check mark back in line with the entity.
            entity.UseParentAmount = !toolStripMenuItemParentAmout.Checked;
            m_c1FlexGridExtendDetail.Update(false);
            IsModify = true;
        }

        /// <summary>
        /// An empty bill always goes to the top level of the current component, as AddResource
        /// places bills.
        /// </summary>
        private void toolStripMenuItemBill_Click(object sender, EventArgs e)
        {
            ResQuantityBaseEntity newQuantity = new ResStandardDesignBillEntity();
            //添加明细
            AddResource(newQuantity);
        }

        /// <summary>
        /// An empty single fee, which InsertQuantity places beside a selected bill rather than
        /// inside it.
        /// </summary>
        private void ToolStripMenuItemSingleFee_Click(object sender, EventArgs e)
        {
            ResQuantityBaseEntity newQuantity = new ResSingleFeeQuantityEntity();
            //添加明细
            AddResource(newQuantity);
        }

        /// <summary>
        /// Adds an empty material. Its placement is checked against the parent's type in
        /// InsertQuantity.
        /// </summary>
        private void menuItemAddMaterial_Click(object sender, EventArgs e)
        {
            ResMaterialQuantityEntity newQuantity = new ResMaterialQuantityEntity();
            // New materials and equipment start with the same provider value.
            newQuantity.Provider = "乙供";
            //添加明细
            AddResource(newQuantity);
        }

        private void menuItemAddEquipment_Click(object sender, EventArgs e)
        {
            ResEquipmentQuantityEntity newQuantity = new ResEquipmentQuantityEntity();
            newQuantity.Provider = "乙供";
            //添加明细
            AddResource(newQuantity);
        }
        /// <summary>
        /// Only a norm can be restored. Its RationCode is looked up again through
        /// ReplaceRationByCode, with the formula kept.
        /// </summary>
        private void menuItemRestoreRation_Click(object sender, EventArgs e)
        {
            ResQuantityBaseEntity quantity = GetSelectDetail();
            ResRationQuantityEntity ration = quantity as ResRationQuantityEntity;
            if (ration == null)
            {
                PopMessage.PopupMessage("请选择一条定额");
                return;
            }
            // Restoring looks up the norm's own code again, which discards resource adjustments
            // and other local changes to the norm.
            if (!ReplaceRationByCode(ration, ration.RationCode))
            {
                PopMessage.PopupMessage("还原定额出错，可能是当前库中不包含选中定额");
                return;
            }
        }

        /// <summary>
        /// Confirmation comes before anything is removed. Declining returns at once and marks
        /// nothing modified.
        /// </summary>
        private void menuItemDeleteDetail_Click(object sender, EventArgs e)
        {
            if (DialogResult.Yes != MessageBoxExtend.Show("删除操作不可恢复，请确认是否删除。", "确认", true))
            {
                return;
            }
            // Rows selected at mixed levels are refused as a whole before anything is removed.
            if (!m_c1FlexGridExtendDetail.DeleteSamLevelItems())
            {
                PopMessage.PopupMessage("批量删除必须选择同一等级的工程量");
                return;
            }
            IsModify = true;
            // If the delete leaves no row selected, the information panel is emptied.
            ResQuantityBaseEntity entity = GetSelectDetail();
            if (entity == null)
            {
                ShowQuantityDetail(null);
            }
        }

        /// <summary>
        /// Handler for StartEdit, not EnterCell. Only column 10 (工程量公式) is affected.
        /// </summary>
        private void StandardDesignDetail_EnterCell(object sender, EventArgs e)
        {
            int col = m_c1FlexGridExtendDetail.Col;
            // When editing begins in column 10, the cell shows the editable formula instead of the
            // computed value.
            if (10 == col)
            {
                Row row = C1FlexGridHelper.GetSelectedRow(m_c1FlexGridExtendDetail);
                if (row == null)
                {
                    return;
                }
                ResQuantityBaseEntity rquantity = row.UserData as ResQuantityBaseEntity;
                if (rquantity == null)
                {
                    return;
                }
                // The user edits the formula text, and AfterEdit hands the new text to ChangeValue
                // under column 10's name, Formula.
                row[col] = rquantity.FormulaForEdit;
            }
        }

        /// <summary>
        /// Attached only for writable libraries. A double-click on column 5 opens the division
        /// picker for eligible rows.
        /// </summary>
        private void StandardDesignDetail_DoubleClick(object sender, EventArgs e)
        {
            int col = m_c1FlexGridExtendDetail.Col;
            if (5 == col)
            {
                ResQuantityBaseEntity quantity = GetSelectDetail();
                if (quantity == null)
                {
                    return;
                }
                // The division picker opens only for top-level rows, which are the same rows
                // canSetChapter allows in EnableButton.
                if (quantity.Parent != null && quantity.Parent.GetQuantityType() == QuantityType.COMBINATION)
                {
                    buttonSetSubentry_Click(null, null);
                }
            }
        }


        #endregion
        #region 按钮控制
        /// <summary>
        /// Adding a sibling does nothing after a detail selection. Details are added through the
        /// context menu instead.
        /// </summary>
        private void buttonAddSibling_Click(object sender, EventArgs e)
        {
            // The toolbar acts on the grid that was last clicked or last opened a menu, as
            // recorded by EnableButton.
            if (this.m_LastSelectType == QuantityType.CATALOG)
            {
                toolStripMenuItemCatalogAdd_Click(null, null);
            }
            else if (this.m_LastSelectType == QuantityType.COMBINATION)
            {
                toolStripMenuItemStandardDesignAdd_Click(null, null);
            }
        }

        /// <summary>
        /// Only catalogs take children from this button. EnableButton also disables it when nothing
        /// is allowed.
        /// </summary>
        private void buttonAddChild_Click(object sender, EventArgs e)
        {
            if (this.m_LastSelectType == QuantityType.CATALOG)
            {
                toolStripMenuItemCatalogAddChild_Click(null, null);
            }
        }

        /// <summary>
        /// Any last selection other than catalog or component, meaning any detail type, moves the
        /// row in the detail grid.
        /// </summary>
        private void buttonMoveUp_Click(object sender, EventArgs e)
        {
            if (this.m_LastSelectType == QuantityType.CATALOG)
            {
                this.m_c1FlexGridExtendCatalog.MoveUp();
            }
            else if (this.m_LastSelectType == QuantityType.COMBINATION)
            {
                this.m_c1FlexGridExtendStandardDesign.MoveUp();
            }
            else
            {
                this.m_c1FlexGridExtendDetail.MoveUp();
            }
        }

        /// <summary>
        /// Dispatches like buttonMoveUp_Click, in the other direction.
        /// </summary>
        private void buttonMoveDown_Click(object sender, EventArgs e)
        {
            if (this.m_LastSelectType == QuantityType.CATALOG)
            {
                this.m_c1FlexGridExtendCatalog.MoveDown();
            }
            else if (this.m_LastSelectType == QuantityType.COMBINATION)
            {
                this.m_c1FlexGridExtendStandardDesign.MoveDown();
            }
            else
            {
                this.m_c1FlexGridExtendDetail.MoveDown();
            }
        }

        /// <summary>
        /// Each grid's own delete handler asks for confirmation, so the button adds no prompt of
        /// its own.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (this.m_LastSelectType == QuantityType.CATALOG)
            {
                toolStripMenuItemCatalogRemove_Click(null, null);
            }
            else if (this.m_LastSelectType == QuantityType.COMBINATION)
            {
                toolStripMenuItemStandardDesignRemove_Click(null, null);
            }
            else
            {
                menuItemDeleteDetail_Click(null, null);
            }
        }

        /// <summary>
        /// 设置项目划分.
        /// </summary>
        private void buttonSetSubentry_Click(object sender, EventArgs e)
        {
            // Column 5 is SUBSE_ID_COLUMN (项目划分), whose column name BelongCatalog receives the
            // chosen catalog name.
            int columnIndex = 5;
            UI.Project.CommonForm.FormCatalogSelect fSelectProjectDivision = new UI.Project.CommonForm.FormCatalogSelect("");
            fSelectProjectDivision.ShowDialog(this);
            if (fSelectProjectDivision.DialogResult == DialogResult.OK)
            {
                // The selected row is read again after the dialog closes. Nothing here checks it
                // for null.
                ResQuantityBaseEntity quantity = GetSelectDetail();
                // The chosen name is written through the same ChangeValue path as a typed edit,
                // and the rows are redrawn.
                this.sm_changeResQuantity.ChangeValue(quantity, this.m_c1FlexGridExtendDetail.Cols[columnIndex].Name, fSelectProjectDivision.CatalogName);
                this.m_c1FlexGridExtendDetail.Update(false);
                IsModify = true;
            }
        }
        /// <summary>
        /// 根据选中对象更新按钮及右键菜单的可用状态.
        /// </summary>
        /// <param name="quantityType"></param>
        /// <param name="lastSelect"></param>
        private void EnableButton(QuantityType quantityType, Base.BaseInterface.IMoveOperation lastSelect)
        {
            // Records what was selected last, for the toolbar dispatchers, then sets the buttons
            // and all three context menus from that selection and the read-only flag.
            m_lastSelectObject = lastSelect;
            m_LastSelectType = quantityType;
            bool IsCatalog = (quantityType == QuantityType.CATALOG);
            bool isRation = (QuantityType.RATION == quantityType);

            bool readOnly = m_standardDesignLibManager.ReadOnly;

            // Setting the division is allowed only for details directly under the component root,
            // the rows whose parent reports COMBINATION.
            bool canSetChapter = false;
            ResQuantityBaseEntity quantity = m_lastSelectObject as ResQuantityBaseEntity;
            if (quantity != null)
            {
                canSetChapter = (quantity.Parent != null && quantity.Parent.GetQuantityType() == QuantityType.COMBINATION);
            }
            bool holdsComponents = false;
            if (IsCatalog)
            {
                ResStandardDesignCatalogEntity catalog = m_lastSelectObject as ResStandardDesignCatalogEntity;
                if (catalog != null)
                {
                    // A leaf catalog that already holds components cannot take child catalogs.
                    holdsComponents = (catalog.IsLeaf && catalog.Children.Count != 0);
                }
            }
            this.buttonAddChild.Enabled = !readOnly && (IsCatalog == true) && !holdsComponents;
            // Add and Delete depend only on the read-only flag, not on what is selected.
            this.buttonAddSibling.Enabled = !readOnly;
            this.buttonDelete.Enabled = !readOnly;
            // Moving is allowed only when the selected entity itself reports that it can move in
            // that direction.
            this.buttonMoveUp.Enabled = !readOnly && lastSelect != null && lastSelect.MoveUpEnable();
            this.buttonMoveDown.Enabled = !readOnly && lastSelect != null && lastSelect.MoveDownEnable();

            // In a read-only library this stays disabled. Otherwise it follows canSetChapter.
            this.buttonSetSubentry.Enabled = readOnly ? false : canSetChapter;

            // Items are looked up by the Name strings set in InitializeComponent, so those names
            // must stay in step.
            contextMenuStandardDesignDetail.Items["menuItemAddDetail"].Enabled = buttonAddSibling.Enabled;
            contextMenuStandardDesignDetail.Items["menuItemDeleteDetail"].Enabled = buttonDelete.Enabled;
            contextMenuStandardDesignDetail.Items["menuItemRestoreRation"].Enabled = readOnly ? false : isRation;
            // Copying reads the grid's selection and is allowed even in read-only libraries.
            // Pasting also needs a writable library and a non-empty clipboard slot.
            contextMenuStandardDesignDetail.Items["ToolStripMenuItemCopyDetail"].Enabled = GetCanCopy(m_c1FlexGridExtendDetail.VisableSelected);
            contextMenuStandardDesignDetail.Items["ToolStripMenuItemPasteDetail"].Enabled = !readOnly && GetCanPaste(this.STORE_STANDARD_QUANTITY);
            toolStripMenuItemParentAmout.Enabled = !readOnly;
            if (quantity != null)
            {
                // With no detail selected the check mark keeps its previous state.
                toolStripMenuItemParentAmout.Checked = quantity.UseParentAmount;
            }
            

            // The component menu reuses the Add and Delete states set above for the buttons.
            contextMenuStandardDesignList.Items["menuItemAdd"].Enabled = buttonAddSibling.Enabled;
            contextMenuStandardDesignList.Items["menuItemDelete"].Enabled = buttonDelete.Enabled;
            contextMenuStandardDesignList.Items["ToolStripMenuItemCopy"].Enabled = GetCanCopy(m_c1FlexGridExtendStandardDesign.VisableSelected);
            contextMenuStandardDesignList.Items["ToolStripMenuItemPaste"].Enabled = !readOnly && GetCanPaste(this.STORE_LIB_COMBINATION);

            //目录
            contextMenuCatalog.Items["toolStripMenuItemAddChild"].Enabled = buttonAddChild.Enabled;
        }

        /// <summary>
        /// 复制功能.
        /// </summary>
        private void ToolStripMenuItemCopyDetail_Click(object sender, EventArgs e)
        {
            // Copying replaces whatever the slot held before. Each stored entry is keyed by its
            // tree level and is a clone, so later edits to the source rows do not change the
            // clipboard.
            DataStorageItem storageItem = DataStorageManage.GetDataStorage(STORE_STANDARD_QUANTITY);
            // The shared slot is emptied first, so a copy never mixes with an earlier one.
            storageItem.Storages.RemoveAll();
            foreach (Row row in m_c1FlexGridExtendDetail.VisableSelected)
            {
                ResQuantityBaseEntity quantity = (row.UserData as ResQuantityBaseEntity).Clone() as ResQuantityBaseEntity;
                // Stores each clone under its node level as a string, for example "1" for rows
                // directly under the root.
                storageItem.Storages.AddData(row.Node.Level.ToString(), quantity);
            }

        }

        /// <summary>
        /// 粘贴功能.
        /// </summary>
        private void ToolStripMenuItemPasteDetail_Click(object sender, EventArgs e)
        {
            // Items are pasted in stored order. Each goes through AddResource relative to the
            // current selection, and the stored level is not consulted.
            DataStorageItem storageItem = DataStorageManage.GetDataStorage(STORE_STANDARD_QUANTITY);
            for (int index = 0; index < storageItem.Storages.GetCount(); index++)
            {
                ShareObjectItem item = storageItem.Storages.GetDataAt(index);
                ResQuantityBaseEntity quantity = item.ItemData as ResQuantityBaseEntity;
                // Every paste clones the stored copy again, so pasting twice never puts the same
                // instance in two places. Pasting stops at the first item that cannot be placed,
                // and earlier items stay.
                ResQuantityBaseEntity quantityCopy = quantity.Clone() as ResQuantityBaseEntity;
                if (!AddResource(quantityCopy))
                {
                    PopMessage.PopupMessage("此处不能粘贴");
                    break;
                }
            }
        }
        /// <summary>
        /// 复制功能.
        /// </summary>
        private void ToolStripMenuItemCopy_Click(object sender, EventArgs e)
        {
           

            // Copies the selected components into the component slot chosen by library kind.
            DataStorageItem storageItem = DataStorageManage.GetDataStorage(STORE_LIB_COMBINATION);
            storageItem.Storages.RemoveAll();
            foreach (Row row in m_c1FlexGridExtendStandardDesign.VisableSelected)
            {
                ResStandardDesignEntity quantity = (row.UserData as ResStandardDesignEntity).Clone() as ResStandardDesignEntity;
                // Components are keyed by their storage guid instead of by tree level.
                storageItem.Storages.AddData(quantity.StorageGuid, quantity);
            }

        }

        /// <summary>
        /// 粘贴功能.
        /// </summary>
        private void ToolStripMenuItemPaste_Click(object sender, EventArgs e)
        {
            // Each stored component is cloned again and inserted through InsertStandardDesign,
            // stopping at the first refusal.
            DataStorageItem storageItem = DataStorageManage.GetDataStorage(STORE_LIB_COMBINATION);
            for (int index = 0; index < storageItem.Storages.GetCount(); index++)
            {
                ShareObjectItem item = storageItem.Storages.GetDataAt(index);
                ResStandardDesignEntity quantity = item.ItemData as ResStandardDesignEntity;
                ResStandardDesignEntity quantityCopy = quantity.Clone() as ResStandardDesignEntity;
                if (!InsertStandardDesign(quantityCopy))
                {
                    PopMessage.PopupMessage("此处不能粘贴");
                    break;
                }
            }
        }
        /// <summary>
        /// Example: rows at levels 1, 1 and 1 can be copied, while levels 1 and 2 cannot. So can a
        /// single row, and an empty or null selection cannot.
        /// </summary>
        private bool GetCanCopy(List<Row> VisableSelected)
        {
            //无选中
            if (VisableSelected == null || VisableSelected.Count == 0)
            {
                return false;
            }
            // Copying is allowed only when every selected row is a tree node and all of them sit
            // at the same level.
            int level = -1;
            foreach (var row in VisableSelected)
            {
                //选中行未分配级别
                if (row.IsNode == false)
                {
                    return false;
                }
                //选中行未属于同级
                if (level == -1)
                    level = row.Node.Level;
                else if (level != row.Node.Level)
                {
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// Pasting is offered when the given slot holds at least one item, whatever its level or
        /// origin.
        /// </summary>
        private bool GetCanPaste(int type)
        {
            DataStorageItem storageItem = DataStorageManage.GetDataStorage(type);
            if (storageItem.Storages.GetCount() == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 组件列表右键打开动作,进行可编辑判定.
        /// </summary>
        private void contextMenuStandardDesignList_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // When the right-click lands off a component row, only Copy is refreshed. The other
            // items keep their last state.
            if (m_c1FlexGridExtendStandardDesign == null || m_c1FlexGridExtendStandardDesign.Row <= 0 || m_c1FlexGridExtendStandardDesign.Row >= m_c1FlexGridExtendStandardDesign.Rows.Count)
            {
                // Only Copy is refreshed on an empty area, because it depends on the selection and
                // not on a focused component.
                contextMenuStandardDesignList.Items["ToolStripMenuItemCopy"].Enabled = GetCanCopy(m_c1FlexGridExtendStandardDesign.VisableSelected);
                return;
            }
            ResStandardDesignEntity standardDesign = m_c1FlexGridExtendStandardDesign.Rows[m_c1FlexGridExtendStandardDesign.Row].UserData as ResStandardDesignEntity;
            if (standardDesign == null)
            {
                contextMenuStandardDesignList.Items["ToolStripMenuItemCopy"].Enabled = GetCanCopy(m_c1FlexGridExtendStandardDesign.VisableSelected);
                return;
            }
            // A right-click on a component row refreshes all menu items and records COMBINATION as
            // the last selection.
            EnableButton(QuantityType.COMBINATION, standardDesign);
        }
        /// <summary>
        /// 工程量右键打开动作,进行可编辑判定.
        /// </summary>
        private void contextMenuStandardDesignDetail_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The detail menu follows the row under the cursor. With none, only Copy is refreshed.
            ResQuantityBaseEntity quantity = GetSelectDetail();
            if (quantity == null)
            {
                ToolStripMenuItemCopyDetail.Enabled = GetCanCopy(m_c1FlexGridExtendDetail.VisableSelected);
                return;
            }
            // Opening the menu changes the toolbar target too, because EnableButton records this
            // detail's type.
            EnableButton(quantity.GetQuantityType(), quantity);
        }

        #endregion 按钮控制

        #region 导出
        /// <summary>
        /// 单击导出按钮（导出组件至自定义库）.
        /// </summary>
        private void c1ButtonExport_Click(object sender, EventArgs e)
        {
            // Asks for a name, then exports the whole library through the manager to a new file
            // next to the current one.
            string newFileName = "";
            string newFullName = "";
            // Cancelling the name dialog ends the export before the progress bar appears.
            if (!GetExportName(ref newFileName, ref newFullName))
                return;
            ProgressBarExtend.Show(true);
            // Hide runs on both branches, before or after the message.
            if (m_standardDesignLibManager.Export(newFullName, newFileName))
            {
                PopMessage.PopupMessage("导出成功。路径：" + newFullName);
                ProgressBarExtend.Hide();
            }
            else
            {
                ProgressBarExtend.Hide();
                PopMessage.PopupMessage("导出失败。");
            }
        }
        #endregion
        #region
        /// <summary>
        /// 设置资源库自动隐藏.
        /// 先向splitterDown添加一个Lable控件,然后为此控件进行事件注册处理.
        /// </summary>
        private void SetResourceLibAutoHide()
        {
            // The label is docked at the right of splitterDown. Its click handler finds the panels
            // by name through the splitter's parent.
            m_pictureBoxHide = new System.Windows.Forms.Label();
            m_pictureBoxHide.Size = new System.Drawing.Size(85, 30);
            m_pictureBoxHide.Image = SystemPath.ImageList1212.Images["downhide.png"];
            m_pictureBoxHide.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_pictureBoxHide.Cursor = System.Windows.Forms.Cursors.Hand;
            m_pictureBoxHide.Dock = DockStyle.Right;
            m_pictureBoxHide.Text = "  隐藏资源库";
            m_pictureBoxHide.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            m_pictureBoxHide.ForeColor = System.Drawing.Color.Black;
            m_pictureBoxHide.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.splitterDown.Controls.Add(m_pictureBoxHide);
            m_pictureBoxHide.Click += new EventHandler(PictureBoxHide_Click);

            // 添加tooltip用来辅助说明功能.
            System.Windows.Forms.ToolTip tooltip = new System.Windows.Forms.ToolTip();
            tooltip.SetToolTip(m_pictureBoxHide, "隐藏资源库");
            // The tooltip's Tag records the state. "hide" means the next click hides the resource
            // panel.
            tooltip.Tag = "hide";
            m_pictureBoxHide.Tag = tooltip;
        }

        /// <summary>
        /// 单击事件
        /// </summary>
        private void PictureBoxHide_Click(object sender, EventArgs e)
        {
            // Toggles the resource panel. Hiding stores its height and docks the splitter at the
            // bottom. Showing docks the splitter back at the top and gives the middle panel
            // everything except the saved height.
            System.Windows.Forms.Label pictureBoxHide = sender as System.Windows.Forms.Label;
            System.Windows.Forms.Control panelTop = null;
            System.Windows.Forms.Control panelMiddle = null;
            System.Windows.Forms.Control panelBottom = null;

            // The panels are found by name among the splitter's siblings. The label must stay
            // inside splitterDown and the panel names must stay unchanged.
            System.Windows.Forms.Splitter splitterParent = pictureBoxHide.Parent as System.Windows.Forms.Splitter;
            System.Windows.Forms.Control parentControl = splitterParent.Parent;
            // Scans this control's children, the splitter's siblings, for the three panels by
            // name.
            foreach (System.Windows.Forms.Control item in parentControl.Controls)
            {
                if (!item.Equals(splitterParent) && item.Name.Equals("panelBottom"))
                {
                    panelBottom = item;
                }
                if (!item.Equals(splitterParent) && item.Name.Equals("panelMiddle"))
                {
                    panelMiddle = item;
                }
                if (!item.Equals(splitterParent) && item.Name.Equals("panelTop"))
                {
                    panelTop = item;
                }
            }
            // Only the bottom panel is checked for null. panelMiddle and panelTop are used as
            // found.
            if (panelBottom != null)
            {
                System.Windows.Forms.ToolTip tooltip = pictureBoxHide.Tag as System.Windows.Forms.ToolTip;
                if (tooltip.Tag.ToString().Equals("hide"))  //隐藏标志
                {
                    tooltip.Tag = "display";
                    pictureBoxHide.Image = SystemPath.ImageList1212.Images["updisplay.png"];
                    tooltip.SetToolTip(pictureBoxHide, "显示资源库");
                    pictureBoxHide.Text = "  显示资源库";
                    
                    // Before hiding, the bottom panel's height is saved so that showing it again
                    // gives back the same space.
                    m_hideHeight = panelBottom.Height;
                    panelBottom.Visible = false;
                    splitterDown.Dock = DockStyle.Bottom;
                    // Example: a 700-pixel control, a 16-pixel splitter and a 29-pixel top bar
                    // give the middle panel 700 - 16 - 29 = 655.
                    panelMiddle.Height = panelMiddle.Parent.Height - splitterDown.Height - panelTop.Height;
                }
                else
                {
                    tooltip.Tag = "hide";
                    pictureBoxHide.Image = SystemPath.ImageList1212.Images["downhide.png"];
                    tooltip.SetToolTip(pictureBoxHide, "隐藏资源库");
                    pictureBoxHide.Text = "  隐藏资源库";
                    splitterDown.Dock = DockStyle.Top;
                    panelBottom.Visible = true;
                    // Example: with 291 saved, 700 - 16 - 29 - 291 = 364, the layout height the
                    // middle panel starts with.
                    panelMiddle.Height = panelMiddle.Parent.Height - splitterDown.Height - panelTop.Height - m_hideHeight;
                }
            }
        }

        /// <summary>
        /// 客户端大小改变事件.
        /// </summary>
        private void UserControl_ClientSizeChanged(object sender, EventArgs e)
        {
            // Runs only after the resource panel has been hidden at least once, since m_hideHeight
            // is 0 until then.
            if (m_hideHeight > 0)
            {
                // Re-applies whichever layout the label's state records, using the height saved at
                // the last hide.
                System.Windows.Forms.ToolTip tooltip = m_pictureBoxHide.Tag as System.Windows.Forms.ToolTip;
                if (tooltip.Tag.ToString().Equals("display"))
                {
                    panelMiddle.Height = panelMiddle.Parent.Height - splitterDown.Height - panelTop.Height;
                }
                else
                {
                    panelMiddle.Height = panelMiddle.Parent.Height - splitterDown.Height - panelTop.Height - m_hideHeight; 
                }
            }
        }
        #endregion

        #region 导出文件命名
        /// <summary>
        /// Loops until the user cancels, picks a free name, or confirms overwriting an existing
        /// file that is not loaded. It returns false on cancel or on a declined overwrite.
        /// </summary>
        private bool GetExportName(ref string newFileName, ref string newFullName)
        {
            // The dialog opens with the library's current name, and the same dialog is shown again
            // after a refused name.
            FormInput formInput = new FormInput("请输入库名称", "导出的自定义库将存放在当前库目录下。", m_standardDesignLibManager.LibName, true);
            while (true)
            {
                formInput.ShowDialog(this);
                if (formInput.DialogResult != DialogResult.OK)
                {
                    return false;
                }
                // Example: typing 墙体 gives 自定义-墙体. A name that already starts with 自定义- is kept as
                // is.
                newFileName = formInput.GetText();
                //添加自定义库前缀.
                if (!newFileName.StartsWith("自定义-", StringComparison.Ordinal))
                    newFileName = "自定义-" + newFileName;


                string FilePath = m_standardDesignLibManager.FilePath;
                string newPath = System.IO.Path.GetDirectoryName(FilePath);
                // The export goes into the same directory as the open library, with the resource
                // file extension added to the chosen name.
                newFullName = newPath + @"\" + newFileName + SystemPath.RESOURCE_FILE_TYPE;
                //名字重复.
                if (System.IO.File.Exists(newFullName))
                {
                    // A file already loaded in the application cannot be overwritten, and the name
                    // prompt comes back. Any other existing file is replaced only after the user
                    // confirms.
                    if (Base.BaseInterface.ResourceContainerSingleton.getInstance().IsUsingResourceLib(newFullName.ToUpper()) == true)
                    {
                        // A file loaded elsewhere in the application sends the user back to the
                        // name prompt with a message.
                        PopMessage.PopupMessage(newFullName + "已经加载到软件中，不允许替换。请重新命名导出文件。");
                        continue;
                    }

                    // Declining the overwrite cancels the whole export rather than asking for
                    // another name.
                    if (DialogResult.No == MessageBoxExtend.Show("相同的文件名已存在,是否替换？", "替换提示", false))
                        return false;
                }
                break;
            }
            return true;
        }
        #endregion
        #region 接口实现

        /// <summary>
        /// Returns the open library manager only when the path matches its file, and null otherwise
        /// or before any library is shown.
        /// </summary>
        public object GetResourceByPath(string path)
        {
            if (m_standardDesignLibManager != null && CommonFunctions.FilePathEquals(path, m_standardDesignLibManager.FilePath))
            {
                return (object)m_standardDesignLibManager;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Created in InitializeComponent and placed in the detail menu's 新增 submenu. Its click
        /// adds an empty bill.
        /// </summary>
        private ToolStripMenuItem toolStripMenuItemBill;
        private ToolStripMenuItem ToolStripMenuItemSingleFee;
        private ToolStripSeparator toolStripSeparator3;
        /// <summary>
        /// Starts checked. EnableButton sets the check mark from the selected detail's
        /// UseParentAmount.
        /// </summary>
        private ToolStripMenuItem toolStripMenuItemParentAmout;
        private ImageList imageListHide;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        /// <summary>
        /// Item of the component menu. EnableButton enables it by the Name string
        /// "ToolStripMenuItemCopy".
        /// </summary>
        private ToolStripMenuItem ToolStripMenuItemCopy;
        private ToolStripMenuItem ToolStripMenuItemPaste;
        /// <summary>
        /// Item of the detail menu, found by Name in EnableButton.
        /// contextMenuStandardDesignDetail_Opening also sets it directly.
        /// </summary>
        private ToolStripMenuItem ToolStripMenuItemCopyDetail;
        private ToolStripMenuItem ToolStripMenuItemPasteDetail;
        /// <summary>
        /// The export button starts enabled and is left out of EnableButton, so read-only libraries
        /// can export too.
        /// </summary>
        private Base.CustomControls.GradientButton c1ButtonExport;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Red hint in the top bar saying read-only libraries become editable once exported as a
        /// custom library.
        /// </summary>
        private Label label1;
    }
}
