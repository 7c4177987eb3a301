namespace UI.Project.QuantityEdit
{
    partial class UserControlProjectAmountEdit4ImpMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlProjectAmountEdit4ImpMain));
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CMenuItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAddRation = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAddMaterial = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAddEquipment = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAddIndependent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.CMenuItemAddParentAmount = new System.Windows.Forms.ToolStripMenuItem();
            this.CMenuItemDivideUnit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.CMenuItemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.CMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.CMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.CMenuItemDel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.CMenuItemRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.CMenuItemAdjust = new System.Windows.Forms.ToolStripMenuItem();
            this.CMenuItemAdjustLsmRate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.CMenuItemMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.CMenuItemMoveDown = new System.Windows.Forms.ToolStripMenuItem();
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
            this.panelTopRight = new System.Windows.Forms.Panel();
            this.panelRightControl = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.c1ButtonUndo = new Base.CustomControls.GradientButton();
            this.c1ButtonRedo = new Base.CustomControls.GradientButton();
            this.cbtMoveUp = new Base.CustomControls.GradientButton();
            this.cbtMoveDown = new Base.CustomControls.GradientButton();
            this.cbtDelete = new Base.CustomControls.GradientButton();
            this.cbtCut = new Base.CustomControls.GradientButton();
            this.cbtCopy = new Base.CustomControls.GradientButton();
            this.cbtPaste = new Base.CustomControls.GradientButton();
            this.cbtRecover = new Base.CustomControls.GradientButton();
            this.toolStripMenu = new System.Windows.Forms.ToolStrip();
            this.dropDownButtonExpand = new System.Windows.Forms.ToolStripDropDownButton();
            this.menuItemAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemOne = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemTwo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemThree = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemFour = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemFive = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSix = new System.Windows.Forms.ToolStripMenuItem();
            this.splitterLeft = new System.Windows.Forms.Splitter();
            this.panelTopLeft = new System.Windows.Forms.Panel();
            this.C1TabControl = new Base.CustomControls.C1DockingTabExtend();
            this.C1TabControlBuild = new C1.Win.C1Command.C1DockingTabPage();
            this.C1TabControlInstall = new C1.Win.C1Command.C1DockingTabPage();
            this.C1TabControlBackout = new C1.Win.C1Command.C1DockingTabPage();
            this.splitterDown = new System.Windows.Forms.Splitter();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.imageListHide = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.panelTopRight.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.toolStripMenu.SuspendLayout();
            this.panelTopLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.C1TabControl)).BeginInit();
            this.C1TabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CMenuItemAdd,
            this.toolStripSeparator5,
            this.CMenuItemAddParentAmount,
            this.CMenuItemDivideUnit,
            this.toolStripSeparator3,
            this.CMenuItemCut,
            this.CMenuItemCopy,
            this.CMenuItemPaste,
            this.CMenuItemDel,
            this.toolStripSeparator1,
            this.CMenuItemRestore,
            this.CMenuItemAdjust,
            this.CMenuItemAdjustLsmRate,
            this.toolStripSeparator2,
            this.CMenuItemMoveUp,
            this.CMenuItemMoveDown});
            this.contextMenuStrip.Name = "contextMenuStrip1";
            this.contextMenuStrip.Size = new System.Drawing.Size(210, 338);
            this.contextMenuStrip.Text = "新增";
            // 
            // CMenuItemAdd
            // 
            this.CMenuItemAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemAddRation,
            this.MenuItemAddMaterial,
            this.MenuItemAddEquipment,
            this.MenuItemAddIndependent});
            this.CMenuItemAdd.Image = ((System.Drawing.Image)(resources.GetObject("CMenuItemAdd.Image")));
            this.CMenuItemAdd.Name = "CMenuItemAdd";
            this.CMenuItemAdd.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemAdd.Text = "新      增";
            // 
            // MenuItemAddRation
            // 
            this.MenuItemAddRation.Image = ((System.Drawing.Image)(resources.GetObject("MenuItemAddRation.Image")));
            this.MenuItemAddRation.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.MenuItemAddRation.Name = "MenuItemAddRation";
            this.MenuItemAddRation.Size = new System.Drawing.Size(153, 24);
            this.MenuItemAddRation.Text = "定额";
            this.MenuItemAddRation.Click += new System.EventHandler(this.MenuItemAddRation_Click);
            // 
            // MenuItemAddMaterial
            // 
            this.MenuItemAddMaterial.Image = ((System.Drawing.Image)(resources.GetObject("MenuItemAddMaterial.Image")));
            this.MenuItemAddMaterial.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.MenuItemAddMaterial.Name = "MenuItemAddMaterial";
            this.MenuItemAddMaterial.Size = new System.Drawing.Size(153, 24);
            this.MenuItemAddMaterial.Text = "材料";
            this.MenuItemAddMaterial.Click += new System.EventHandler(this.MenuItemAddMaterial_Click);
            // 
            // MenuItemAddEquipment
            // 
            this.MenuItemAddEquipment.Image = ((System.Drawing.Image)(resources.GetObject("MenuItemAddEquipment.Image")));
            this.MenuItemAddEquipment.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.MenuItemAddEquipment.Name = "MenuItemAddEquipment";
            this.MenuItemAddEquipment.Size = new System.Drawing.Size(153, 24);
            this.MenuItemAddEquipment.Text = "设备";
            this.MenuItemAddEquipment.Click += new System.EventHandler(this.MenuItemAddEquipment_Click);
            // 
            // MenuItemAddIndependent
            // 
            this.MenuItemAddIndependent.Image = ((System.Drawing.Image)(resources.GetObject("MenuItemAddIndependent.Image")));
            this.MenuItemAddIndependent.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.MenuItemAddIndependent.Name = "MenuItemAddIndependent";
            this.MenuItemAddIndependent.Size = new System.Drawing.Size(153, 24);
            this.MenuItemAddIndependent.Text = "独立费";
            this.MenuItemAddIndependent.Click += new System.EventHandler(this.MenuItemAddIndependent_Click);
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
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(206, 6);
            // 
            // CMenuItemCut
            // 
            this.CMenuItemCut.Image = ((System.Drawing.Image)(resources.GetObject("CMenuItemCut.Image")));
            this.CMenuItemCut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.CMenuItemCut.Name = "CMenuItemCut";
            this.CMenuItemCut.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) | System.Windows.Forms.Keys.X)));
            this.CMenuItemCut.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemCut.Text = "块  剪  切";
            this.CMenuItemCut.Click += new System.EventHandler(this.CMenuItemCut_Click);
            // 
            // CMenuItemCopy
            // 
            this.CMenuItemCopy.Image = ((System.Drawing.Image)(resources.GetObject("CMenuItemCopy.Image")));
            this.CMenuItemCopy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.CMenuItemCopy.Name = "CMenuItemCopy";
            this.CMenuItemCopy.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) | System.Windows.Forms.Keys.C)));
            this.CMenuItemCopy.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemCopy.Text = "块  复  制";
            this.CMenuItemCopy.Click += new System.EventHandler(this.CMenuItemCopy_Click);
            // 
            // CMenuItemPaste
            // 
            this.CMenuItemPaste.Image = ((System.Drawing.Image)(resources.GetObject("CMenuItemPaste.Image")));
            this.CMenuItemPaste.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.CMenuItemPaste.Name = "CMenuItemPaste";
            this.CMenuItemPaste.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) | System.Windows.Forms.Keys.V)));
            this.CMenuItemPaste.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemPaste.Text = "块  粘  贴";
            this.CMenuItemPaste.Click += new System.EventHandler(this.CMenuItemPaste_Click);
            // 
            // CMenuItemDel
            // 
            this.CMenuItemDel.Image = ((System.Drawing.Image)(resources.GetObject("CMenuItemDel.Image")));
            this.CMenuItemDel.Name = "CMenuItemDel";
            this.CMenuItemDel.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) | System.Windows.Forms.Keys.D)));
            this.CMenuItemDel.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemDel.Text = "删      除";
            this.CMenuItemDel.Click += new System.EventHandler(this.CMenuItemDel_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(206, 6);
            // 
            // CMenuItemRestore
            // 
            this.CMenuItemRestore.Image = ((System.Drawing.Image)(resources.GetObject("CMenuItemRestore.Image")));
            this.CMenuItemRestore.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.CMenuItemRestore.Name = "CMenuItemRestore";
            this.CMenuItemRestore.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemRestore.Text = "还原定额";
            this.CMenuItemRestore.Click += new System.EventHandler(this.CMenuItemRestore_Click);
            // 
            // CMenuItemAdjust
            // 
            this.CMenuItemAdjust.Image = ((System.Drawing.Image)(resources.GetObject("CMenuItemAdjust.Image")));
            this.CMenuItemAdjust.Name = "CMenuItemAdjust";
            this.CMenuItemAdjust.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemAdjust.Text = "批量调增定额";
            this.CMenuItemAdjust.Click += new System.EventHandler(this.CMenuItemAdjust_Click);
            // 
            // CMenuItemAdjustLsmRate
            // 
            this.CMenuItemAdjustLsmRate.Image = ((System.Drawing.Image)(resources.GetObject("CMenuItemAdjustLsmRate.Image")));
            this.CMenuItemAdjustLsmRate.Name = "CMenuItemAdjustLsmRate";
            this.CMenuItemAdjustLsmRate.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemAdjustLsmRate.Text = "批量设置定额系数";
            this.CMenuItemAdjustLsmRate.Click += new System.EventHandler(this.CMenuItemAdjustLsmRate_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(206, 6);
            // 
            // CMenuItemMoveUp
            // 
            this.CMenuItemMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("CMenuItemMoveUp.Image")));
            this.CMenuItemMoveUp.Name = "CMenuItemMoveUp";
            this.CMenuItemMoveUp.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemMoveUp.Text = "上      移";
            this.CMenuItemMoveUp.Click += new System.EventHandler(this.CMenuItemMoveUp_Click);
            // 
            // CMenuItemMoveDown
            // 
            this.CMenuItemMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("CMenuItemMoveDown.Image")));
            this.CMenuItemMoveDown.Name = "CMenuItemMoveDown";
            this.CMenuItemMoveDown.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemMoveDown.Text = "下      移";
            this.CMenuItemMoveDown.Click += new System.EventHandler(this.CMenuItemMoveDown_Click);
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
            this.panelTop.Controls.Add(this.panelTopRight);
            this.panelTop.Controls.Add(this.splitterLeft);
            this.panelTop.Controls.Add(this.panelTopLeft);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(1024, 490);
            this.panelTop.TabIndex = 2;
            // 
            // panelTopRight
            // 
            this.panelTopRight.Controls.Add(this.panelRightControl);
            this.panelTopRight.Controls.Add(this.flowLayoutPanel1);
            this.panelTopRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTopRight.Location = new System.Drawing.Point(266, 0);
            this.panelTopRight.Name = "panelTopRight";
            this.panelTopRight.Size = new System.Drawing.Size(758, 490);
            this.panelTopRight.TabIndex = 26;
            // 
            // panelRightControl
            // 
            this.panelRightControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRightControl.Location = new System.Drawing.Point(0, 29);
            this.panelRightControl.Name = "panelRightControl";
            this.panelRightControl.Size = new System.Drawing.Size(758, 461);
            this.panelRightControl.TabIndex = 27;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.Controls.Add(this.c1ButtonUndo);
            this.flowLayoutPanel1.Controls.Add(this.c1ButtonRedo);
            this.flowLayoutPanel1.Controls.Add(this.cbtMoveUp);
            this.flowLayoutPanel1.Controls.Add(this.cbtMoveDown);
            this.flowLayoutPanel1.Controls.Add(this.cbtDelete);
            this.flowLayoutPanel1.Controls.Add(this.cbtCut);
            this.flowLayoutPanel1.Controls.Add(this.cbtCopy);
            this.flowLayoutPanel1.Controls.Add(this.cbtPaste);
            this.flowLayoutPanel1.Controls.Add(this.cbtRecover);
            this.flowLayoutPanel1.Controls.Add(this.toolStripMenu);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(758, 29);
            this.flowLayoutPanel1.TabIndex = 26;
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
            this.c1ButtonUndo.TabIndex = 36;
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
            this.c1ButtonRedo.TabIndex = 37;
            this.c1ButtonRedo.Click += new System.EventHandler(this.c1ButtonRedo_Click);
            // 
            // cbtMoveUp
            // 
            this.cbtMoveUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtMoveUp.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.cbtMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("cbtMoveUp.Image")));
            this.cbtMoveUp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtMoveUp.Location = new System.Drawing.Point(61, 3);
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
            this.cbtMoveDown.Location = new System.Drawing.Point(118, 3);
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
            this.cbtDelete.Location = new System.Drawing.Point(175, 3);
            this.cbtDelete.Name = "cbtDelete";
            this.cbtDelete.Size = new System.Drawing.Size(51, 23);
            this.cbtDelete.TabIndex = 13;
            this.cbtDelete.Text = "删除";
            this.cbtDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtDelete.Click += new System.EventHandler(this.cbtDelete_Click);
            // 
            // cbtCut
            // 
            this.cbtCut.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtCut.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.cbtCut.Image = ((System.Drawing.Image)(resources.GetObject("cbtCut.Image")));
            this.cbtCut.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtCut.Location = new System.Drawing.Point(232, 3);
            this.cbtCut.Name = "cbtCut";
            this.cbtCut.Size = new System.Drawing.Size(62, 23);
            this.cbtCut.TabIndex = 14;
            this.cbtCut.Text = "块剪切";
            this.cbtCut.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtCut.Click += new System.EventHandler(this.cbtCut_Click);
            // 
            // cbtCopy
            // 
            this.cbtCopy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtCopy.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.cbtCopy.Image = ((System.Drawing.Image)(resources.GetObject("cbtCopy.Image")));
            this.cbtCopy.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtCopy.Location = new System.Drawing.Point(300, 3);
            this.cbtCopy.Name = "cbtCopy";
            this.cbtCopy.Size = new System.Drawing.Size(62, 23);
            this.cbtCopy.TabIndex = 15;
            this.cbtCopy.Text = "块复制";
            this.cbtCopy.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtCopy.Click += new System.EventHandler(this.cbtCopy_Click);
            // 
            // cbtPaste
            // 
            this.cbtPaste.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtPaste.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.cbtPaste.Image = ((System.Drawing.Image)(resources.GetObject("cbtPaste.Image")));
            this.cbtPaste.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtPaste.Location = new System.Drawing.Point(368, 3);
            this.cbtPaste.Name = "cbtPaste";
            this.cbtPaste.Size = new System.Drawing.Size(62, 23);
            this.cbtPaste.TabIndex = 16;
            this.cbtPaste.Text = "块粘贴";
            this.cbtPaste.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtPaste.Click += new System.EventHandler(this.cbtPaste_Click);
            // 
            // cbtRecover
            // 
            this.cbtRecover.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtRecover.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.cbtRecover.Image = ((System.Drawing.Image)(resources.GetObject("cbtRecover.Image")));
            this.cbtRecover.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtRecover.Location = new System.Drawing.Point(436, 3);
            this.cbtRecover.Name = "cbtRecover";
            this.cbtRecover.Size = new System.Drawing.Size(74, 23);
            this.cbtRecover.TabIndex = 17;
            this.cbtRecover.Text = "还原定额";
            this.cbtRecover.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtRecover.Click += new System.EventHandler(this.cbtRecover_Click);
            // 
            // toolStripMenu
            // 
            this.toolStripMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(220)))), ((int)(((byte)(241)))));
            this.toolStripMenu.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dropDownButtonExpand});
            this.toolStripMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStripMenu.Location = new System.Drawing.Point(516, 3);
            this.toolStripMenu.Margin = new System.Windows.Forms.Padding(3);
            this.toolStripMenu.Name = "toolStripMenu";
            this.toolStripMenu.Padding = new System.Windows.Forms.Padding(0);
            this.toolStripMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripMenu.Size = new System.Drawing.Size(63, 23);
            this.toolStripMenu.TabIndex = 41;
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
            // splitterLeft
            // 
            this.splitterLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(238)))));
            this.splitterLeft.Location = new System.Drawing.Point(263, 0);
            this.splitterLeft.Name = "splitterLeft";
            this.splitterLeft.Size = new System.Drawing.Size(3, 490);
            this.splitterLeft.TabIndex = 25;
            this.splitterLeft.TabStop = false;
            // 
            // panelTopLeft
            // 
            this.panelTopLeft.BackColor = System.Drawing.Color.Transparent;
            this.panelTopLeft.Controls.Add(this.C1TabControl);
            this.panelTopLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelTopLeft.Location = new System.Drawing.Point(0, 0);
            this.panelTopLeft.Name = "panelTopLeft";
            this.panelTopLeft.Size = new System.Drawing.Size(263, 490);
            this.panelTopLeft.TabIndex = 24;
            // 
            // C1TabControl
            // 
            this.C1TabControl.Controls.Add(this.C1TabControlBuild);
            this.C1TabControl.Controls.Add(this.C1TabControlInstall);
            this.C1TabControl.Controls.Add(this.C1TabControlBackout);
            this.C1TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.C1TabControl.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.C1TabControl.Location = new System.Drawing.Point(0, 0);
            this.C1TabControl.Name = "C1TabControl";
            this.C1TabControl.Size = new System.Drawing.Size(263, 490);
            this.C1TabControl.TabIndex = 0;
            this.C1TabControl.TabsSpacing = 5;
            this.C1TabControl.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
            this.C1TabControl.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.C1TabControl.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.C1TabControl.SelectedIndexChanged += new System.EventHandler(this.C1TabControl_SelectedIndexChanged);
            // 
            // C1TabControlBuild
            // 
            this.C1TabControlBuild.Image = ((System.Drawing.Image)(resources.GetObject("C1TabControlBuild.Image")));
            this.C1TabControlBuild.Location = new System.Drawing.Point(1, 25);
            this.C1TabControlBuild.Name = "C1TabControlBuild";
            this.C1TabControlBuild.Size = new System.Drawing.Size(261, 464);
            this.C1TabControlBuild.TabIndex = 0;
            this.C1TabControlBuild.Text = "建筑";
            // 
            // C1TabControlInstall
            // 
            this.C1TabControlInstall.Image = ((System.Drawing.Image)(resources.GetObject("C1TabControlInstall.Image")));
            this.C1TabControlInstall.Location = new System.Drawing.Point(1, 25);
            this.C1TabControlInstall.Name = "C1TabControlInstall";
            this.C1TabControlInstall.Size = new System.Drawing.Size(261, 464);
            this.C1TabControlInstall.TabIndex = 1;
            this.C1TabControlInstall.Text = "安装";
            // 
            // C1TabControlBackout
            // 
            this.C1TabControlBackout.Image = ((System.Drawing.Image)(resources.GetObject("C1TabControlBackout.Image")));
            this.C1TabControlBackout.Location = new System.Drawing.Point(1, 25);
            this.C1TabControlBackout.Name = "C1TabControlBackout";
            this.C1TabControlBackout.Size = new System.Drawing.Size(261, 464);
            this.C1TabControlBackout.TabIndex = 2;
            this.C1TabControlBackout.Text = "拆除";
            // 
            // splitterDown
            // 
            this.splitterDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(238)))));
            this.splitterDown.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitterDown.Location = new System.Drawing.Point(0, 490);
            this.splitterDown.Name = "splitterDown";
            this.splitterDown.Size = new System.Drawing.Size(1024, 16);
            this.splitterDown.TabIndex = 34;
            this.splitterDown.TabStop = false;
            // 
            // panelBottom
            // 
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottom.Location = new System.Drawing.Point(0, 506);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(1024, 194);
            this.panelBottom.TabIndex = 35;
            // 
            // imageListHide
            // 
            this.imageListHide.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListHide.ImageStream")));
            this.imageListHide.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListHide.Images.SetKeyName(0, "hide.gif");
            this.imageListHide.Images.SetKeyName(1, "display.gif");
            // 
            // UserControlProjectAmountEdit4ImpMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.splitterDown);
            this.Controls.Add(this.panelTop);
            this.Name = "UserControlProjectAmountEdit4ImpMain";
            this.Size = new System.Drawing.Size(1024, 700);
            this.contextMenuStrip.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panelTopRight.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.toolStripMenu.ResumeLayout(false);
            this.toolStripMenu.PerformLayout();
            this.panelTopLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.C1TabControl)).EndInit();
            this.C1TabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem CMenuItemRestore;
        private System.Windows.Forms.ToolStripMenuItem CMenuItemMoveUp;
        private System.Windows.Forms.ToolStripMenuItem CMenuItemMoveDown;
        private System.Windows.Forms.ToolStripMenuItem CMenuItemDel;
        private System.Windows.Forms.ToolStripMenuItem CMenuItemAdd;
        private System.Windows.Forms.ToolStripMenuItem MenuItemAddRation;
        private System.Windows.Forms.ToolStripMenuItem MenuItemAddMaterial;
        private System.Windows.Forms.ToolStripMenuItem MenuItemAddEquipment;
        private System.Windows.Forms.ToolStripMenuItem MenuItemAddIndependent;
        private System.Windows.Forms.ToolStripButton toolStripButton10;
        private System.Windows.Forms.ToolStripButton toolStripButton11;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton toolStripButton12;
        private System.Windows.Forms.ToolStripButton toolStripButton13;
        private System.Windows.Forms.ToolStripButton toolStripButton14;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton toolStripButton15;
        private System.Windows.Forms.ToolStripButton toolStripButton16;
        private System.Windows.Forms.ToolStripButton toolStripButton17;
        private System.Windows.Forms.ToolStripButton toolStripButton18;
        private System.Windows.Forms.ToolStripButton tsbtnCombKeyInsert;
        private System.Windows.Forms.ToolStripButton toolStripButton19;
        private System.Windows.Forms.ToolStripMenuItem CMenuItemCut;
        private System.Windows.Forms.ToolStripMenuItem CMenuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem CMenuItemPaste;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Splitter splitterDown;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Panel panelTopLeft;
        private System.Windows.Forms.Splitter splitterLeft;
        private System.Windows.Forms.Panel panelTopRight;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private Base.CustomControls.GradientButton cbtMoveUp;
        private Base.CustomControls.GradientButton cbtMoveDown;
        private Base.CustomControls.GradientButton cbtDelete;
        private Base.CustomControls.GradientButton cbtCut;
        private Base.CustomControls.GradientButton cbtCopy;
        private Base.CustomControls.GradientButton cbtPaste;
        private Base.CustomControls.GradientButton cbtRecover;
        private System.Windows.Forms.ImageList imageListHide;
        private System.Windows.Forms.Panel panelRightControl;
        private Base.CustomControls.C1DockingTabExtend C1TabControl;
        private C1.Win.C1Command.C1DockingTabPage C1TabControlBuild;
        private C1.Win.C1Command.C1DockingTabPage C1TabControlInstall;
        private C1.Win.C1Command.C1DockingTabPage C1TabControlBackout;
        private Base.CustomControls.GradientButton c1ButtonUndo;
        private Base.CustomControls.GradientButton c1ButtonRedo;
        private System.Windows.Forms.ToolStripMenuItem CMenuItemAddParentAmount;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStrip toolStripMenu;
        private System.Windows.Forms.ToolStripDropDownButton dropDownButtonExpand;
        private System.Windows.Forms.ToolStripMenuItem menuItemAll;
        private System.Windows.Forms.ToolStripMenuItem menuItemOne;
        private System.Windows.Forms.ToolStripMenuItem menuItemTwo;
        private System.Windows.Forms.ToolStripMenuItem menuItemThree;
        private System.Windows.Forms.ToolStripMenuItem menuItemFour;
        private System.Windows.Forms.ToolStripMenuItem menuItemFive;
        private System.Windows.Forms.ToolStripMenuItem menuItemSix;
        private System.Windows.Forms.ToolStripMenuItem CMenuItemDivideUnit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem CMenuItemAdjust;
        private System.Windows.Forms.ToolStripMenuItem CMenuItemAdjustLsmRate;
    }
}
