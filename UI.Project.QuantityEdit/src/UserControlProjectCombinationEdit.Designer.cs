using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

using Base.BaseInterface;
using Base.BaseSetting;
using Base.BaseData;
using Base.CustomControls;

using Model.ProjectModel;
using Model.FeeTableModel;
using Model.ResourceModel;

using Business.Command;

using UI.Project;
using UI.Project.CommonForm;
using Tool.GraphicsCalculateTool;
using Tool.MetalConvertTool;

namespace UI.Project.QuantityEdit
{
    public partial class UserControlProjectCombinationEdit : BaseUserControl, IKeyDownResourcePanel
    {
        #region -组件-

        private System.ComponentModel.IContainer components;//组件容器

        #endregion

        #region -菜单-

        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem CMenuItemAdd;
        private ToolStripMenuItem MenuItemAddRation, MenuItemAddIndependent, MenuItemAddIndependentBill,MenuItemBill, MenuItemAddCombKey, MenuItemAddMaterial, MenuItemAddEquipment;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem CMenuItemAddParentAmount, CMenuItemDivideUnit;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem toolStripMenuItem_metal;
        private ToolStripMenuItem toolStripMenuItem_graphics, toolStripMenuItem_formula;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem CMenuItemCut;
        private ToolStripMenuItem CMenuItemCopy, CMenuItemPaste, CMenuItemDel, CMenuItemMoveUp, CMenuItemMoveDown;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem CMenuItemRestore, CMenuItemMoveInRation;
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

        #endregion

        #region -工具栏-

        /// <summary>
        /// 上面的Panel面板
        /// </summary>
        private Panel panelTop;
        /// <summary>
        /// 中间的Panel面板
        /// </summary>
        private Panel panelMiddle;
        /// <summary>
        /// 下面的Panel面版
        /// </summary>
        private Panel panelBottom;
        /// <summary>
        /// 撤消
        /// </summary>
        private GradientButton c1ButtonUndo;
        /// <summary>
        /// 重做
        /// </summary>
        private GradientButton c1ButtonRedo;

        /// <summary>
        /// 设标记
        /// </summary>
        private GradientButton c1ButtonFlag;
        /// <summary>
        /// 上一标记
        /// </summary>
        private GradientButton c1ButtonPrevFlag;
        /// <summary>
        /// 下一标记
        /// </summary>
        private GradientButton c1ButtonNextFlag;
        /// <summary>
        /// 清除标记
        /// </summary>
        private GradientButton c1ButtonDeleteFlag;

        /// <summary>
        /// 工具栏_组合件另存
        /// </summary>
        private GradientButton cbtCombinationSaveAs;
        /// <summary>
        /// 定位
        /// </summary>
        private GradientButton cbtLocation;
        /// <summary>
        /// 土石方
        /// </summary>
        private GradientButton cbtEarthWork;

        /// <summary>
        /// 设置清单特征
        /// </summary>
        private GradientButton cbtSetBillCharacter;

        private ToolStrip toolStripMenu;
        private ToolStripDropDownButton dropDownButtonExpand;
        private ToolStripMenuItem menuItemAll;
        private ToolStripMenuItem menuItemOne;
        private ToolStripMenuItem menuItemTwo;
        private ToolStripMenuItem menuItemThree;
        private ToolStripMenuItem menuItemFour;
        private ToolStripMenuItem menuItemFive;
        private ToolStripMenuItem menuItemSix;
        private ToolStrip toolStripSet;
        private ToolStripDropDownButton toolStripDropDownButtonSet;
        private ToolStripMenuItem toolItemSetColumn;

        //FlowLayoutPanel
        private FlowLayoutPanel flowLayoutPanel1;

        //上移
        private Base.CustomControls.GradientButton cbtMoveUp;
        //下移
        private Base.CustomControls.GradientButton cbtMoveDown;
        //删除
        private Base.CustomControls.GradientButton cbtDelete;
        private GradientButton c1ButtonImportCAD;

        private ToolStrip toolStrip1;
        private ToolStripDropDownButton toolStripDropDownButtonImport;
        private ToolStripMenuItem toolStripMenuItemImportBill;
        private ToolStripMenuItem toolStripMenuItemImportCombinBill;
        private ToolStripMenuItem ToolStripMenuItemSetBillCodeOrderType;
        private ImageList imageListHide;
        private ToolStripMenuItem ToolStripMenuItemSetQuantityPrecision;
        private Splitter splitterDown;
        /// <summary>
        /// 计算
        /// </summary>
        private GradientButton c1ButtonCalc;

        #endregion

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlProjectCombinationEdit));
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CMenuItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAddCombKey = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemBill = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAddRation = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAddMaterial = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAddEquipment = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAddIndependent = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAddIndependentBill = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.CMenuItemAddParentAmount = new System.Windows.Forms.ToolStripMenuItem();
            this.CMenuItemDivideUnit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_formula = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_metal = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_graphics = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.CMenuItemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.CMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.CMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.CMenuItemDel = new System.Windows.Forms.ToolStripMenuItem();
            this.CMenuItemMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.CMenuItemMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.CMenuItemRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.CMenuItemMoveInRation = new System.Windows.Forms.ToolStripMenuItem();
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
            this.c1ButtonUndo = new Base.CustomControls.GradientButton();
            this.c1ButtonRedo = new Base.CustomControls.GradientButton();
            this.c1ButtonFlag = new Base.CustomControls.GradientButton();
            this.c1ButtonPrevFlag = new Base.CustomControls.GradientButton();
            this.c1ButtonNextFlag = new Base.CustomControls.GradientButton();
            this.c1ButtonDeleteFlag = new Base.CustomControls.GradientButton();
            this.cbtMoveUp = new Base.CustomControls.GradientButton();
            this.cbtMoveDown = new Base.CustomControls.GradientButton();
            this.cbtDelete = new Base.CustomControls.GradientButton();
            this.cbtCombinationSaveAs = new Base.CustomControls.GradientButton();
            this.cbtLocation = new Base.CustomControls.GradientButton();
            this.cbtEarthWork = new Base.CustomControls.GradientButton();
            this.cbtSetBillCharacter = new Base.CustomControls.GradientButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButtonImport = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItemImportBill = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemImportCombinBill = new System.Windows.Forms.ToolStripMenuItem();
            this.c1ButtonImportCAD = new Base.CustomControls.GradientButton();
            this.toolStripSet = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButtonSet = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolItemSetColumn = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSetBillCodeOrderType = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSetQuantityPrecision = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenu = new System.Windows.Forms.ToolStrip();
            this.dropDownButtonExpand = new System.Windows.Forms.ToolStripDropDownButton();
            this.menuItemAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemOne = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemTwo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemThree = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemFour = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemFive = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSix = new System.Windows.Forms.ToolStripMenuItem();
            this.panelMiddle = new System.Windows.Forms.Panel();
            this.imageListHide = new System.Windows.Forms.ImageList(this.components);
            this.splitterDown = new System.Windows.Forms.Splitter();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.c1ButtonCalc = new Base.CustomControls.GradientButton();
            this.contextMenuStrip.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.toolStripSet.SuspendLayout();
            this.toolStripMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CMenuItemAdd,
            this.toolStripSeparator5,
            this.CMenuItemAddParentAmount,
            this.CMenuItemDivideUnit,
            this.toolStripSeparator4,
            this.toolStripMenuItem_formula,
            this.toolStripMenuItem_metal,
            this.toolStripMenuItem_graphics,
            this.toolStripSeparator1,
            this.CMenuItemCut,
            this.CMenuItemCopy,
            this.CMenuItemPaste,
            this.CMenuItemDel,
            this.CMenuItemMoveUp,
            this.CMenuItemMoveDown,
            this.toolStripSeparator3,
            this.CMenuItemRestore,
            this.CMenuItemMoveInRation});
            this.contextMenuStrip.Name = "contextMenuStrip1";
            this.contextMenuStrip.Size = new System.Drawing.Size(210, 392);
            this.contextMenuStrip.Text = "新增";
            // 
            // CMenuItemAdd
            // 
            this.CMenuItemAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemAddCombKey,
            this.MenuItemBill,
            this.MenuItemAddRation,
            this.MenuItemAddMaterial,
            this.MenuItemAddEquipment,
            this.MenuItemAddIndependent,
            this.MenuItemAddIndependentBill});
            this.CMenuItemAdd.Image = ((System.Drawing.Image)(resources.GetObject("CMenuItemAdd.Image")));
            this.CMenuItemAdd.Name = "CMenuItemAdd";
            this.CMenuItemAdd.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemAdd.Text = "新      增";
            // 
            // MenuItemAddCombKey
            // 
            this.MenuItemAddCombKey.Image = ((System.Drawing.Image)(resources.GetObject("MenuItemAddCombKey.Image")));
            this.MenuItemAddCombKey.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.MenuItemAddCombKey.Name = "MenuItemAddCombKey";
            this.MenuItemAddCombKey.Size = new System.Drawing.Size(157, 24);
            this.MenuItemAddCombKey.Text = "组合件";
            this.MenuItemAddCombKey.Click += new System.EventHandler(this.MenuItemAddCombKey_Click);
            // 
            // MenuItemBill
            // 
            this.MenuItemBill.Image = ((System.Drawing.Image)(resources.GetObject("MenuItemBill.Image")));
            this.MenuItemBill.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.MenuItemBill.Name = "MenuItemBill";
            this.MenuItemBill.Size = new System.Drawing.Size(157, 24);
            this.MenuItemBill.Text = "清单";
            this.MenuItemBill.Click += new System.EventHandler(this.MenuItemBill_Click);
            // 
            // MenuItemAddRation
            // 
            this.MenuItemAddRation.Image = ((System.Drawing.Image)(resources.GetObject("MenuItemAddRation.Image")));
            this.MenuItemAddRation.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.MenuItemAddRation.Name = "MenuItemAddRation";
            this.MenuItemAddRation.Size = new System.Drawing.Size(157, 24);
            this.MenuItemAddRation.Text = "定额";
            this.MenuItemAddRation.Click += new System.EventHandler(this.MenuItemAddRation_Click);
            // 
            // MenuItemAddMaterial
            // 
            this.MenuItemAddMaterial.Image = ((System.Drawing.Image)(resources.GetObject("MenuItemAddMaterial.Image")));
            this.MenuItemAddMaterial.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.MenuItemAddMaterial.Name = "MenuItemAddMaterial";
            this.MenuItemAddMaterial.Size = new System.Drawing.Size(157, 24);
            this.MenuItemAddMaterial.Text = "材料";
            this.MenuItemAddMaterial.Click += new System.EventHandler(this.MenuItemAddMaterial_Click);
            // 
            // MenuItemAddEquipment
            // 
            this.MenuItemAddEquipment.Image = ((System.Drawing.Image)(resources.GetObject("MenuItemAddEquipment.Image")));
            this.MenuItemAddEquipment.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.MenuItemAddEquipment.Name = "MenuItemAddEquipment";
            this.MenuItemAddEquipment.Size = new System.Drawing.Size(157, 24);
            this.MenuItemAddEquipment.Text = "设备";
            this.MenuItemAddEquipment.Click += new System.EventHandler(this.MenuItemAddEquipment_Click);
            // 
            // MenuItemAddIndependent
            // 
            this.MenuItemAddIndependent.Image = ((System.Drawing.Image)(resources.GetObject("MenuItemAddIndependent.Image")));
            this.MenuItemAddIndependent.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.MenuItemAddIndependent.Name = "MenuItemAddIndependent";
            this.MenuItemAddIndependent.Size = new System.Drawing.Size(157, 24);
            this.MenuItemAddIndependent.Text = "独立费[清单外]";
            this.MenuItemAddIndependent.Click += new System.EventHandler(this.MenuItemAddIndependent_Click);
            // 
            // MenuItemAddIndependentBill
            // 
            this.MenuItemAddIndependentBill.Image = ((System.Drawing.Image)(resources.GetObject("MenuItemAddIndependentBill.Image")));
            this.MenuItemAddIndependentBill.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.MenuItemAddIndependentBill.Name = "MenuItemAddIndependentBill";
            this.MenuItemAddIndependentBill.Size = new System.Drawing.Size(157, 24);
            this.MenuItemAddIndependentBill.Text = "独立费[清单内]";
            this.MenuItemAddIndependentBill.Click += new System.EventHandler(this.MenuItemAddIndependentBill_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(206, 6);
            // 
            // CMenuItemAddParentAmount
            // 
            this.CMenuItemAddParentAmount.Checked = true;
            this.CMenuItemAddParentAmount.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CMenuItemAddParentAmount.Name = "CMenuItemAddParentAmount";
            this.CMenuItemAddParentAmount.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemAddParentAmount.Text = "乘上级数量";
            this.CMenuItemAddParentAmount.Click += new System.EventHandler(this.CMenuItemAddParentAmount_Click);
            // 
            // CMenuItemDivideUnit
            // 
            this.CMenuItemDivideUnit.Checked = true;
            this.CMenuItemDivideUnit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CMenuItemDivideUnit.Name = "CMenuItemDivideUnit";
            this.CMenuItemDivideUnit.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemDivideUnit.Text = "除以单位";
            this.CMenuItemDivideUnit.Click += new System.EventHandler(this.CMenuItemDivideUnit_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(206, 6);
            // 
            // toolStripMenuItem_formula
            // 
            this.toolStripMenuItem_formula.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem_formula.Image")));
            this.toolStripMenuItem_formula.Name = "toolStripMenuItem_formula";
            this.toolStripMenuItem_formula.Size = new System.Drawing.Size(209, 24);
            this.toolStripMenuItem_formula.Text = "编制计算式";
            this.toolStripMenuItem_formula.Click += new System.EventHandler(this.toolStripMenuItem_formula_Click);
            // 
            // toolStripMenuItem_metal
            // 
            this.toolStripMenuItem_metal.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem_metal.Image")));
            this.toolStripMenuItem_metal.Name = "toolStripMenuItem_metal";
            this.toolStripMenuItem_metal.Size = new System.Drawing.Size(209, 24);
            this.toolStripMenuItem_metal.Text = "五金工具";
            this.toolStripMenuItem_metal.Click += new System.EventHandler(this.toolStripMenuItem_metal_Click);
            // 
            // toolStripMenuItem_graphics
            // 
            this.toolStripMenuItem_graphics.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem_graphics.Image")));
            this.toolStripMenuItem_graphics.Name = "toolStripMenuItem_graphics";
            this.toolStripMenuItem_graphics.Size = new System.Drawing.Size(209, 24);
            this.toolStripMenuItem_graphics.Text = "图形算量";
            this.toolStripMenuItem_graphics.Click += new System.EventHandler(this.toolStripMenuItem_graphics_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(206, 6);
            // 
            // CMenuItemCut
            // 
            this.CMenuItemCut.Image = ((System.Drawing.Image)(resources.GetObject("CMenuItemCut.Image")));
            this.CMenuItemCut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.CMenuItemCut.Name = "CMenuItemCut";
            this.CMenuItemCut.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.X)));
            this.CMenuItemCut.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemCut.Text = "块  剪  切";
            this.CMenuItemCut.Click += new System.EventHandler(this.CMenuItemCut_Click);
            // 
            // CMenuItemCopy
            // 
            this.CMenuItemCopy.Image = ((System.Drawing.Image)(resources.GetObject("CMenuItemCopy.Image")));
            this.CMenuItemCopy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.CMenuItemCopy.Name = "CMenuItemCopy";
            this.CMenuItemCopy.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.C)));
            this.CMenuItemCopy.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemCopy.Text = "块  复  制";
            this.CMenuItemCopy.Click += new System.EventHandler(this.CMenuItemCopy_Click);
            // 
            // CMenuItemPaste
            // 
            this.CMenuItemPaste.Image = ((System.Drawing.Image)(resources.GetObject("CMenuItemPaste.Image")));
            this.CMenuItemPaste.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.CMenuItemPaste.Name = "CMenuItemPaste";
            this.CMenuItemPaste.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.V)));
            this.CMenuItemPaste.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemPaste.Text = "块  粘  贴";
            this.CMenuItemPaste.Click += new System.EventHandler(this.CMenuItemPaste_Click);
            // 
            // CMenuItemDel
            // 
            this.CMenuItemDel.Image = ((System.Drawing.Image)(resources.GetObject("CMenuItemDel.Image")));
            this.CMenuItemDel.Name = "CMenuItemDel";
            this.CMenuItemDel.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.D)));
            this.CMenuItemDel.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemDel.Text = "删      除";
            this.CMenuItemDel.Click += new System.EventHandler(this.CMenuItemDel_Click);
            // 
            // CMenuItemMoveUp
            // 
            this.CMenuItemMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("CMenuItemMoveUp.Image")));
            this.CMenuItemMoveUp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.CMenuItemMoveUp.Name = "CMenuItemMoveUp";
            this.CMenuItemMoveUp.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemMoveUp.Text = "上      移";
            this.CMenuItemMoveUp.Click += new System.EventHandler(this.CMenuItemMoveUp_Click);
            // 
            // CMenuItemMoveDown
            // 
            this.CMenuItemMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("CMenuItemMoveDown.Image")));
            this.CMenuItemMoveDown.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.CMenuItemMoveDown.Name = "CMenuItemMoveDown";
            this.CMenuItemMoveDown.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemMoveDown.Text = "下      移";
            this.CMenuItemMoveDown.Click += new System.EventHandler(this.CMenuItemMoveDown_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(206, 6);
            // 
            // CMenuItemRestore
            // 
            this.CMenuItemRestore.Image = ((System.Drawing.Image)(resources.GetObject("CMenuItemRestore.Image")));
            this.CMenuItemRestore.Name = "CMenuItemRestore";
            this.CMenuItemRestore.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemRestore.Text = "还原定额";
            this.CMenuItemRestore.Click += new System.EventHandler(this.CMenuItemRestore_Click);
            // 
            // CMenuItemMoveInRation
            // 
            this.CMenuItemMoveInRation.BackColor = System.Drawing.SystemColors.Control;
            this.CMenuItemMoveInRation.Image = ((System.Drawing.Image)(resources.GetObject("CMenuItemMoveInRation.Image")));
            this.CMenuItemMoveInRation.Name = "CMenuItemMoveInRation";
            this.CMenuItemMoveInRation.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemMoveInRation.Text = "材料移入定额";
            this.CMenuItemMoveInRation.Click += new System.EventHandler(this.CMenuItemMoveInRation_Click);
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
            this.panelTop.Size = new System.Drawing.Size(1066, 28);
            this.panelTop.TabIndex = 2;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.Controls.Add(this.c1ButtonUndo);
            this.flowLayoutPanel1.Controls.Add(this.c1ButtonRedo);
            this.flowLayoutPanel1.Controls.Add(this.c1ButtonFlag);
            this.flowLayoutPanel1.Controls.Add(this.c1ButtonPrevFlag);
            this.flowLayoutPanel1.Controls.Add(this.c1ButtonNextFlag);
            this.flowLayoutPanel1.Controls.Add(this.c1ButtonDeleteFlag);
            this.flowLayoutPanel1.Controls.Add(this.cbtMoveUp);
            this.flowLayoutPanel1.Controls.Add(this.cbtMoveDown);
            this.flowLayoutPanel1.Controls.Add(this.cbtDelete);
            this.flowLayoutPanel1.Controls.Add(this.cbtCombinationSaveAs);
            this.flowLayoutPanel1.Controls.Add(this.cbtLocation);
            this.flowLayoutPanel1.Controls.Add(this.cbtEarthWork);
            this.flowLayoutPanel1.Controls.Add(this.cbtSetBillCharacter);
            this.flowLayoutPanel1.Controls.Add(this.toolStrip1);
            this.flowLayoutPanel1.Controls.Add(this.c1ButtonImportCAD);
            this.flowLayoutPanel1.Controls.Add(this.toolStripSet);
            this.flowLayoutPanel1.Controls.Add(this.toolStripMenu);
            this.flowLayoutPanel1.Controls.Add(this.c1ButtonCalc);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(1066, 29);
            this.flowLayoutPanel1.TabIndex = 12;
            // 
            // c1ButtonUndo
            // 
            this.c1ButtonUndo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonUndo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonUndo.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonUndo.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonUndo.Image")));
            this.c1ButtonUndo.Location = new System.Drawing.Point(3, 3);
            this.c1ButtonUndo.Name = "c1ButtonUndo";
            this.c1ButtonUndo.Size = new System.Drawing.Size(23, 23);
            this.c1ButtonUndo.TabIndex = 19;
            this.c1ButtonUndo.Click += new System.EventHandler(this.c1ButtonUndo_Click);
            // 
            // c1ButtonRedo
            // 
            this.c1ButtonRedo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonRedo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonRedo.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonRedo.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonRedo.Image")));
            this.c1ButtonRedo.Location = new System.Drawing.Point(32, 3);
            this.c1ButtonRedo.Name = "c1ButtonRedo";
            this.c1ButtonRedo.Size = new System.Drawing.Size(23, 23);
            this.c1ButtonRedo.TabIndex = 20;
            this.c1ButtonRedo.Click += new System.EventHandler(this.c1ButtonRedo_Click);
            // 
            // c1ButtonFlag
            // 
            this.c1ButtonFlag.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonFlag.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonFlag.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonFlag.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonFlag.Image")));
            this.c1ButtonFlag.Location = new System.Drawing.Point(61, 3);
            this.c1ButtonFlag.Name = "c1ButtonFlag";
            this.c1ButtonFlag.Size = new System.Drawing.Size(23, 23);
            this.c1ButtonFlag.TabIndex = 51;
            this.c1ButtonFlag.Tag = "";
            this.c1ButtonFlag.Click += new System.EventHandler(this.c1ButtonFlag_Click);
            // 
            // c1ButtonPrevFlag
            // 
            this.c1ButtonPrevFlag.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonPrevFlag.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonPrevFlag.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonPrevFlag.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonPrevFlag.Image")));
            this.c1ButtonPrevFlag.Location = new System.Drawing.Point(90, 3);
            this.c1ButtonPrevFlag.Name = "c1ButtonPrevFlag";
            this.c1ButtonPrevFlag.Size = new System.Drawing.Size(23, 23);
            this.c1ButtonPrevFlag.TabIndex = 52;
            this.c1ButtonPrevFlag.Click += new System.EventHandler(this.c1ButtonPrevFlag_Click);
            // 
            // c1ButtonNextFlag
            // 
            this.c1ButtonNextFlag.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonNextFlag.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonNextFlag.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonNextFlag.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonNextFlag.Image")));
            this.c1ButtonNextFlag.Location = new System.Drawing.Point(119, 3);
            this.c1ButtonNextFlag.Name = "c1ButtonNextFlag";
            this.c1ButtonNextFlag.Size = new System.Drawing.Size(23, 23);
            this.c1ButtonNextFlag.TabIndex = 53;
            this.c1ButtonNextFlag.Click += new System.EventHandler(this.c1ButtonNextFlag_Click);
            // 
            // c1ButtonDeleteFlag
            // 
            this.c1ButtonDeleteFlag.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonDeleteFlag.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonDeleteFlag.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonDeleteFlag.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonDeleteFlag.Image")));
            this.c1ButtonDeleteFlag.Location = new System.Drawing.Point(148, 3);
            this.c1ButtonDeleteFlag.Name = "c1ButtonDeleteFlag";
            this.c1ButtonDeleteFlag.Size = new System.Drawing.Size(23, 23);
            this.c1ButtonDeleteFlag.TabIndex = 54;
            this.c1ButtonDeleteFlag.Click += new System.EventHandler(this.c1ButtonDeleteFlag_Click);
            // 
            // cbtMoveUp
            // 
            this.cbtMoveUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtMoveUp.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.cbtMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("cbtMoveUp.Image")));
            this.cbtMoveUp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtMoveUp.Location = new System.Drawing.Point(177, 3);
            this.cbtMoveUp.Name = "cbtMoveUp";
            this.cbtMoveUp.Size = new System.Drawing.Size(51, 23);
            this.cbtMoveUp.TabIndex = 11;
            this.cbtMoveUp.Text = "上移";
            this.cbtMoveUp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtMoveUp.Click += new System.EventHandler(this.cbtMoveUp_Click);
            // 
            // cbtMoveDown
            // 
            this.cbtMoveDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtMoveDown.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.cbtMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("cbtMoveDown.Image")));
            this.cbtMoveDown.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtMoveDown.Location = new System.Drawing.Point(234, 3);
            this.cbtMoveDown.Name = "cbtMoveDown";
            this.cbtMoveDown.Size = new System.Drawing.Size(51, 23);
            this.cbtMoveDown.TabIndex = 12;
            this.cbtMoveDown.Text = "下移";
            this.cbtMoveDown.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtMoveDown.Click += new System.EventHandler(this.cbtMoveDown_Click);
            // 
            // cbtDelete
            // 
            this.cbtDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtDelete.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.cbtDelete.Image = ((System.Drawing.Image)(resources.GetObject("cbtDelete.Image")));
            this.cbtDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtDelete.Location = new System.Drawing.Point(291, 3);
            this.cbtDelete.Name = "cbtDelete";
            this.cbtDelete.Size = new System.Drawing.Size(51, 23);
            this.cbtDelete.TabIndex = 13;
            this.cbtDelete.Text = "删除";
            this.cbtDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtDelete.Click += new System.EventHandler(this.cbtDelete_Click);
            // 
            // cbtCombinationSaveAs
            // 
            this.cbtCombinationSaveAs.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtCombinationSaveAs.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.cbtCombinationSaveAs.Image = ((System.Drawing.Image)(resources.GetObject("cbtCombinationSaveAs.Image")));
            this.cbtCombinationSaveAs.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtCombinationSaveAs.Location = new System.Drawing.Point(348, 3);
            this.cbtCombinationSaveAs.Name = "cbtCombinationSaveAs";
            this.cbtCombinationSaveAs.Size = new System.Drawing.Size(90, 23);
            this.cbtCombinationSaveAs.TabIndex = 17;
            this.cbtCombinationSaveAs.Text = "组合件另存";
            this.cbtCombinationSaveAs.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtCombinationSaveAs.Click += new System.EventHandler(this.cbtCombinationSaveAs_Click);
            // 
            // cbtLocation
            // 
            this.cbtLocation.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtLocation.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.cbtLocation.Image = ((System.Drawing.Image)(resources.GetObject("cbtLocation.Image")));
            this.cbtLocation.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtLocation.Location = new System.Drawing.Point(444, 3);
            this.cbtLocation.Name = "cbtLocation";
            this.cbtLocation.Size = new System.Drawing.Size(51, 23);
            this.cbtLocation.TabIndex = 18;
            this.cbtLocation.Text = "定位";
            this.cbtLocation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtLocation.Click += new System.EventHandler(this.cbtLocation_Click);
            // 
            // cbtEarthWork
            // 
            this.cbtEarthWork.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtEarthWork.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.cbtEarthWork.Image = ((System.Drawing.Image)(resources.GetObject("cbtEarthWork.Image")));
            this.cbtEarthWork.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtEarthWork.Location = new System.Drawing.Point(501, 3);
            this.cbtEarthWork.Name = "cbtEarthWork";
            this.cbtEarthWork.Size = new System.Drawing.Size(62, 23);
            this.cbtEarthWork.TabIndex = 39;
            this.cbtEarthWork.Text = "土石方";
            this.cbtEarthWork.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtEarthWork.Click += new System.EventHandler(this.cbtEarthWork_Click);
            // 
            // cbtSetBillCharacter
            // 
            this.cbtSetBillCharacter.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtSetBillCharacter.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.cbtSetBillCharacter.Image = ((System.Drawing.Image)(resources.GetObject("cbtSetBillCharacter.Image")));
            this.cbtSetBillCharacter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtSetBillCharacter.Location = new System.Drawing.Point(569, 3);
            this.cbtSetBillCharacter.Name = "cbtSetBillCharacter";
            this.cbtSetBillCharacter.Size = new System.Drawing.Size(106, 23);
            this.cbtSetBillCharacter.TabIndex = 42;
            this.cbtSetBillCharacter.Text = " 设置清单特征";
            this.cbtSetBillCharacter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtSetBillCharacter.Click += new System.EventHandler(this.cbtSetBillCharacter_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(220)))), ((int)(((byte)(241)))));
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButtonImport});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip1.Location = new System.Drawing.Point(681, 3);
            this.toolStrip1.Margin = new System.Windows.Forms.Padding(3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(0);
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(87, 23);
            this.toolStrip1.TabIndex = 45;
            // 
            // toolStripDropDownButtonImport
            // 
            this.toolStripDropDownButtonImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemImportBill,
            this.toolStripMenuItemImportCombinBill});
            this.toolStripDropDownButtonImport.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonImport.Image")));
            this.toolStripDropDownButtonImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonImport.Name = "toolStripDropDownButtonImport";
            this.toolStripDropDownButtonImport.Size = new System.Drawing.Size(85, 20);
            this.toolStripDropDownButtonImport.Text = "导入清单";
            // 
            // toolStripMenuItemImportBill
            // 
            this.toolStripMenuItemImportBill.Name = "toolStripMenuItemImportBill";
            this.toolStripMenuItemImportBill.Size = new System.Drawing.Size(340, 22);
            this.toolStripMenuItemImportBill.Text = "导入项目工程量清单汇总表（按建、安项目划分）";
            this.toolStripMenuItemImportBill.Click += new System.EventHandler(this.toolStripMenuItemImportBill_Click);
            // 
            // toolStripMenuItemImportCombinBill
            // 
            this.toolStripMenuItemImportCombinBill.Name = "toolStripMenuItemImportCombinBill";
            this.toolStripMenuItemImportCombinBill.Size = new System.Drawing.Size(340, 22);
            this.toolStripMenuItemImportCombinBill.Text = "导入项目工程量清单汇总表（按标准设计）";
            this.toolStripMenuItemImportCombinBill.Click += new System.EventHandler(this.toolStripMenuItemImportCombinBill_Click);
            // 
            // c1ButtonImportCAD
            // 
            this.c1ButtonImportCAD.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonImportCAD.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonImportCAD.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonImportCAD.Image")));
            this.c1ButtonImportCAD.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonImportCAD.Location = new System.Drawing.Point(774, 3);
            this.c1ButtonImportCAD.Name = "c1ButtonImportCAD";
            this.c1ButtonImportCAD.Size = new System.Drawing.Size(76, 23);
            this.c1ButtonImportCAD.TabIndex = 43;
            this.c1ButtonImportCAD.Text = "一键造价";
            this.c1ButtonImportCAD.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonImportCAD.Visible = false;
            this.c1ButtonImportCAD.Click += new System.EventHandler(this.c1ButtonImportCAD_Click);
            // 
            // toolStripSet
            // 
            this.toolStripSet.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(220)))), ((int)(((byte)(241)))));
            this.toolStripSet.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripSet.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripSet.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButtonSet});
            this.toolStripSet.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStripSet.Location = new System.Drawing.Point(856, 3);
            this.toolStripSet.Margin = new System.Windows.Forms.Padding(3);
            this.toolStripSet.Name = "toolStripSet";
            this.toolStripSet.Padding = new System.Windows.Forms.Padding(0);
            this.toolStripSet.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripSet.Size = new System.Drawing.Size(63, 23);
            this.toolStripSet.TabIndex = 49;
            // 
            // toolStripDropDownButtonSet
            // 
            this.toolStripDropDownButtonSet.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolItemSetColumn,
            this.ToolStripMenuItemSetBillCodeOrderType,
            this.ToolStripMenuItemSetQuantityPrecision});
            this.toolStripDropDownButtonSet.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonSet.Image")));
            this.toolStripDropDownButtonSet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonSet.Name = "toolStripDropDownButtonSet";
            this.toolStripDropDownButtonSet.Size = new System.Drawing.Size(61, 20);
            this.toolStripDropDownButtonSet.Text = "设置";
            // 
            // toolItemSetColumn
            // 
            this.toolItemSetColumn.Name = "toolItemSetColumn";
            this.toolItemSetColumn.Size = new System.Drawing.Size(160, 22);
            this.toolItemSetColumn.Text = "设置显示列";
            this.toolItemSetColumn.Click += new System.EventHandler(this.CMenuItemSetColumn_Click);
            // 
            // ToolStripMenuItemSetBillCodeOrderType
            // 
            this.ToolStripMenuItemSetBillCodeOrderType.Name = "ToolStripMenuItemSetBillCodeOrderType";
            this.ToolStripMenuItemSetBillCodeOrderType.Size = new System.Drawing.Size(160, 22);
            this.ToolStripMenuItemSetBillCodeOrderType.Text = "设置清单顺序码";
            this.ToolStripMenuItemSetBillCodeOrderType.Click += new System.EventHandler(this.cbtSetBillCodeOrderType_Click);
            // 
            // ToolStripMenuItemSetQuantityPrecision
            // 
            this.ToolStripMenuItemSetQuantityPrecision.Name = "ToolStripMenuItemSetQuantityPrecision";
            this.ToolStripMenuItemSetQuantityPrecision.Size = new System.Drawing.Size(160, 22);
            this.ToolStripMenuItemSetQuantityPrecision.Text = "设置工程量精度";
            this.ToolStripMenuItemSetQuantityPrecision.Click += new System.EventHandler(this.CMenuItemSetQuantityPrecision_Click);
            // 
            // toolStripMenu
            // 
            this.toolStripMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(220)))), ((int)(((byte)(241)))));
            this.toolStripMenu.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dropDownButtonExpand});
            this.toolStripMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStripMenu.Location = new System.Drawing.Point(925, 3);
            this.toolStripMenu.Margin = new System.Windows.Forms.Padding(3);
            this.toolStripMenu.Name = "toolStripMenu";
            this.toolStripMenu.Padding = new System.Windows.Forms.Padding(0);
            this.toolStripMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripMenu.Size = new System.Drawing.Size(63, 23);
            this.toolStripMenu.TabIndex = 50;
            // 
            // dropDownButtonExpand
            // 
            this.dropDownButtonExpand.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemAll,
            this.menuItemOne,
            this.menuItemTwo,
            this.menuItemThree,
            this.menuItemFour,
            this.menuItemFive,
            this.menuItemSix});
            this.dropDownButtonExpand.Image = ((System.Drawing.Image)(resources.GetObject("dropDownButtonExpand.Image")));
            this.dropDownButtonExpand.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dropDownButtonExpand.Name = "dropDownButtonExpand";
            this.dropDownButtonExpand.Size = new System.Drawing.Size(61, 20);
            this.dropDownButtonExpand.Text = "展开";
            this.dropDownButtonExpand.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.dropDownButtonExpand_DropDownItemClicked);
            // 
            // menuItemAll
            // 
            this.menuItemAll.Checked = true;
            this.menuItemAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuItemAll.Name = "menuItemAll";
            this.menuItemAll.Size = new System.Drawing.Size(107, 22);
            this.menuItemAll.Text = "全部";
            // 
            // menuItemOne
            // 
            this.menuItemOne.Name = "menuItemOne";
            this.menuItemOne.Size = new System.Drawing.Size(107, 22);
            this.menuItemOne.Text = "第1层";
            // 
            // menuItemTwo
            // 
            this.menuItemTwo.Name = "menuItemTwo";
            this.menuItemTwo.Size = new System.Drawing.Size(107, 22);
            this.menuItemTwo.Text = "第2层";
            // 
            // menuItemThree
            // 
            this.menuItemThree.Name = "menuItemThree";
            this.menuItemThree.Size = new System.Drawing.Size(107, 22);
            this.menuItemThree.Text = "第3层";
            // 
            // menuItemFour
            // 
            this.menuItemFour.Name = "menuItemFour";
            this.menuItemFour.Size = new System.Drawing.Size(107, 22);
            this.menuItemFour.Text = "第4层";
            // 
            // menuItemFive
            // 
            this.menuItemFive.Name = "menuItemFive";
            this.menuItemFive.Size = new System.Drawing.Size(107, 22);
            this.menuItemFive.Text = "第5层";
            // 
            // menuItemSix
            // 
            this.menuItemSix.Name = "menuItemSix";
            this.menuItemSix.Size = new System.Drawing.Size(107, 22);
            this.menuItemSix.Text = "第6层";
            // 
            // panelMiddle
            // 
            this.panelMiddle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMiddle.Location = new System.Drawing.Point(0, 28);
            this.panelMiddle.Name = "panelMiddle";
            this.panelMiddle.Size = new System.Drawing.Size(1066, 419);
            this.panelMiddle.TabIndex = 3;
            // 
            // imageListHide
            // 
            this.imageListHide.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListHide.ImageStream")));
            this.imageListHide.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListHide.Images.SetKeyName(0, "hide.gif");
            this.imageListHide.Images.SetKeyName(1, "display.gif");
            // 
            // splitterDown
            // 
            this.splitterDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(238)))));
            this.splitterDown.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitterDown.Location = new System.Drawing.Point(0, 447);
            this.splitterDown.Name = "splitterDown";
            this.splitterDown.Size = new System.Drawing.Size(1066, 16);
            this.splitterDown.TabIndex = 34;
            this.splitterDown.TabStop = false;
            // 
            // panelBottom
            // 
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottom.Location = new System.Drawing.Point(0, 463);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(1066, 237);
            this.panelBottom.TabIndex = 35;
            // 
            // c1ButtonCalc
            // 
            this.c1ButtonCalc.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonCalc.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonCalc.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonCalc.Image")));
            this.c1ButtonCalc.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonCalc.Location = new System.Drawing.Point(994, 3);
            this.c1ButtonCalc.Name = "c1ButtonCalc";
            this.c1ButtonCalc.Size = new System.Drawing.Size(52, 23);
            this.c1ButtonCalc.TabIndex = 55;
            this.c1ButtonCalc.Text = "计算";
            this.c1ButtonCalc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonCalc.Visible = false;
            this.c1ButtonCalc.Click += new System.EventHandler(this.c1ButtonCalc_Click);
            // 
            // UserControlProjectCombinationEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.splitterDown);
            this.Controls.Add(this.panelMiddle);
            this.Controls.Add(this.panelTop);
            this.Name = "UserControlProjectCombinationEdit";
            this.Size = new System.Drawing.Size(1066, 700);
            this.Load += new System.EventHandler(this.UserControlProjectCombinationEdit_Load);
            this.contextMenuStrip.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStripSet.ResumeLayout(false);
            this.toolStripSet.PerformLayout();
            this.toolStripMenu.ResumeLayout(false);
            this.toolStripMenu.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
