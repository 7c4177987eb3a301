namespace UI.Project.QuantityEdit
{
    partial class UserControlItemBillList
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlItemBillList));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CMenuItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.CMenuItemAddChild = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.CMenuItemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.CMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.CMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.CMenuItemDel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.CMenuItemMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.CMenuItemMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.CMenuItemMoveLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.CMenuItemMoveRight = new System.Windows.Forms.ToolStripMenuItem();
            this.panelToolStrip = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.cbtAdd = new Base.CustomControls.GradientButton();
            this.cbtAddChild = new Base.CustomControls.GradientButton();
            this.cbtDelete = new Base.CustomControls.GradientButton();
            this.cbtMoveUp = new Base.CustomControls.GradientButton();
            this.cbtMoveDown = new Base.CustomControls.GradientButton();
            this.cbtCopy = new Base.CustomControls.GradientButton();
            this.cbtCut = new Base.CustomControls.GradientButton();
            this.cbtPaste = new Base.CustomControls.GradientButton();
            this.toolStripMenu = new System.Windows.Forms.ToolStrip();
            this.dropDownButtonExpand = new System.Windows.Forms.ToolStripDropDownButton();
            this.menuItemAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemOne = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemTwo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemThree = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemFour = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemFive = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSix = new System.Windows.Forms.ToolStripMenuItem();
            this.panelEdit = new System.Windows.Forms.Panel();
            this.panelTop = new System.Windows.Forms.Panel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.splitterDown = new System.Windows.Forms.Splitter();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.panelToolStrip.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.toolStripMenu.SuspendLayout();
            this.panelEdit.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Size = new System.Drawing.Size(931, 602);
            this.splitContainer1.SplitterDistance = 219;
            this.splitContainer1.TabIndex = 0;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CMenuItemAdd,
            this.CMenuItemAddChild,
            this.toolStripSeparator5,
            this.CMenuItemCut,
            this.CMenuItemCopy,
            this.CMenuItemPaste,
            this.CMenuItemDel,
            this.toolStripSeparator1,
            this.toolStripSeparator3,
            this.CMenuItemMoveUp,
            this.CMenuItemMoveDown,
            this.CMenuItemMoveLeft,
            this.CMenuItemMoveRight});
            this.contextMenuStrip.Name = "contextMenuStrip1";
            this.contextMenuStrip.Size = new System.Drawing.Size(210, 284);
            this.contextMenuStrip.Text = "新增";
            // 
            // CMenuItemAdd
            // 
            this.CMenuItemAdd.Image = ((System.Drawing.Image)(resources.GetObject("CMenuItemAdd.Image")));
            this.CMenuItemAdd.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.CMenuItemAdd.Name = "CMenuItemAdd";
            this.CMenuItemAdd.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemAdd.Text = "添      加";
            this.CMenuItemAdd.Click += new System.EventHandler(this.CMenuItemAdd_Click);
            // 
            // CMenuItemAddChild
            // 
            this.CMenuItemAddChild.Image = ((System.Drawing.Image)(resources.GetObject("CMenuItemAddChild.Image")));
            this.CMenuItemAddChild.Name = "CMenuItemAddChild";
            this.CMenuItemAddChild.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemAddChild.Text = "添 加 子 级";
            this.CMenuItemAddChild.Click += new System.EventHandler(this.CMenuItemAddChild_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(206, 6);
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
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(206, 6);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(206, 6);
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
            // CMenuItemMoveLeft
            // 
            this.CMenuItemMoveLeft.Image = ((System.Drawing.Image)(resources.GetObject("CMenuItemMoveLeft.Image")));
            this.CMenuItemMoveLeft.Name = "CMenuItemMoveLeft";
            this.CMenuItemMoveLeft.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemMoveLeft.Text = "左      移";
            this.CMenuItemMoveLeft.Visible = false;
            // 
            // CMenuItemMoveRight
            // 
            this.CMenuItemMoveRight.Image = ((System.Drawing.Image)(resources.GetObject("CMenuItemMoveRight.Image")));
            this.CMenuItemMoveRight.Name = "CMenuItemMoveRight";
            this.CMenuItemMoveRight.Size = new System.Drawing.Size(209, 24);
            this.CMenuItemMoveRight.Text = "右      移";
            this.CMenuItemMoveRight.Visible = false;
            // 
            // panelToolStrip
            // 
            this.panelToolStrip.Controls.Add(this.flowLayoutPanel1);
            this.panelToolStrip.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelToolStrip.Location = new System.Drawing.Point(0, 0);
            this.panelToolStrip.Name = "panelToolStrip";
            this.panelToolStrip.Size = new System.Drawing.Size(931, 29);
            this.panelToolStrip.TabIndex = 2;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.Controls.Add(this.cbtAdd);
            this.flowLayoutPanel1.Controls.Add(this.cbtAddChild);
            this.flowLayoutPanel1.Controls.Add(this.cbtDelete);
            this.flowLayoutPanel1.Controls.Add(this.cbtMoveUp);
            this.flowLayoutPanel1.Controls.Add(this.cbtMoveDown);
            this.flowLayoutPanel1.Controls.Add(this.cbtCopy);
            this.flowLayoutPanel1.Controls.Add(this.cbtCut);
            this.flowLayoutPanel1.Controls.Add(this.cbtPaste);
            this.flowLayoutPanel1.Controls.Add(this.toolStripMenu);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(931, 29);
            this.flowLayoutPanel1.TabIndex = 28;
            // 
            // cbtAdd
            // 
            this.cbtAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtAdd.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.cbtAdd.Image = ((System.Drawing.Image)(resources.GetObject("cbtAdd.Image")));
            this.cbtAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtAdd.Location = new System.Drawing.Point(3, 3);
            this.cbtAdd.Name = "cbtAdd";
            this.cbtAdd.Size = new System.Drawing.Size(51, 23);
            this.cbtAdd.TabIndex = 42;
            this.cbtAdd.Text = "添加";
            this.cbtAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtAdd.Click += new System.EventHandler(this.cbtAdd_Click);
            // 
            // cbtAddChild
            // 
            this.cbtAddChild.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtAddChild.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.cbtAddChild.Image = ((System.Drawing.Image)(resources.GetObject("cbtAddChild.Image")));
            this.cbtAddChild.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtAddChild.Location = new System.Drawing.Point(60, 3);
            this.cbtAddChild.Name = "cbtAddChild";
            this.cbtAddChild.Size = new System.Drawing.Size(76, 23);
            this.cbtAddChild.TabIndex = 43;
            this.cbtAddChild.Text = "添加子级";
            this.cbtAddChild.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtAddChild.Click += new System.EventHandler(this.cbtAddChild_Click);
            // 
            // cbtDelete
            // 
            this.cbtDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtDelete.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.cbtDelete.Image = ((System.Drawing.Image)(resources.GetObject("cbtDelete.Image")));
            this.cbtDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtDelete.Location = new System.Drawing.Point(142, 3);
            this.cbtDelete.Name = "cbtDelete";
            this.cbtDelete.Size = new System.Drawing.Size(51, 23);
            this.cbtDelete.TabIndex = 13;
            this.cbtDelete.Text = "删除";
            this.cbtDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtDelete.Click += new System.EventHandler(this.cbtDelete_Click);
            // 
            // cbtMoveUp
            // 
            this.cbtMoveUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtMoveUp.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.cbtMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("cbtMoveUp.Image")));
            this.cbtMoveUp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtMoveUp.Location = new System.Drawing.Point(199, 3);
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
            this.cbtMoveDown.Location = new System.Drawing.Point(256, 3);
            this.cbtMoveDown.Name = "cbtMoveDown";
            this.cbtMoveDown.Size = new System.Drawing.Size(51, 23);
            this.cbtMoveDown.TabIndex = 12;
            this.cbtMoveDown.Text = "下移";
            this.cbtMoveDown.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtMoveDown.Click += new System.EventHandler(this.cbtMoveDown_Click);
            // 
            // cbtCopy
            // 
            this.cbtCopy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtCopy.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.cbtCopy.Image = ((System.Drawing.Image)(resources.GetObject("cbtCopy.Image")));
            this.cbtCopy.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtCopy.Location = new System.Drawing.Point(313, 3);
            this.cbtCopy.Name = "cbtCopy";
            this.cbtCopy.Size = new System.Drawing.Size(62, 23);
            this.cbtCopy.TabIndex = 15;
            this.cbtCopy.Text = "块复制";
            this.cbtCopy.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtCopy.Click += new System.EventHandler(this.cbtCopy_Click);
            // 
            // cbtCut
            // 
            this.cbtCut.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtCut.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.cbtCut.Image = ((System.Drawing.Image)(resources.GetObject("cbtCut.Image")));
            this.cbtCut.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtCut.Location = new System.Drawing.Point(381, 3);
            this.cbtCut.Name = "cbtCut";
            this.cbtCut.Size = new System.Drawing.Size(62, 23);
            this.cbtCut.TabIndex = 14;
            this.cbtCut.Text = "块剪切";
            this.cbtCut.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtCut.Click += new System.EventHandler(this.cbtCut_Click);
            // 
            // cbtPaste
            // 
            this.cbtPaste.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbtPaste.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.cbtPaste.Image = ((System.Drawing.Image)(resources.GetObject("cbtPaste.Image")));
            this.cbtPaste.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbtPaste.Location = new System.Drawing.Point(449, 3);
            this.cbtPaste.Name = "cbtPaste";
            this.cbtPaste.Size = new System.Drawing.Size(62, 23);
            this.cbtPaste.TabIndex = 16;
            this.cbtPaste.Text = "块粘贴";
            this.cbtPaste.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbtPaste.Click += new System.EventHandler(this.cbtPaste_Click);
            // 
            // toolStripMenu
            // 
            this.toolStripMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(220)))), ((int)(((byte)(241)))));
            this.toolStripMenu.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dropDownButtonExpand});
            this.toolStripMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStripMenu.Location = new System.Drawing.Point(517, 3);
            this.toolStripMenu.Margin = new System.Windows.Forms.Padding(3);
            this.toolStripMenu.Name = "toolStripMenu";
            this.toolStripMenu.Padding = new System.Windows.Forms.Padding(0);
            this.toolStripMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripMenu.Size = new System.Drawing.Size(60, 23);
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
            this.dropDownButtonExpand.Size = new System.Drawing.Size(58, 20);
            this.dropDownButtonExpand.Text = "展开";
            this.dropDownButtonExpand.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.dropDownButtonExpand_DropDownItemClicked);
            // 
            // menuItemAll
            // 
            this.menuItemAll.Checked = true;
            this.menuItemAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuItemAll.Name = "menuItemAll";
            this.menuItemAll.Size = new System.Drawing.Size(100, 22);
            this.menuItemAll.Text = "全部";
            // 
            // menuItemOne
            // 
            this.menuItemOne.Name = "menuItemOne";
            this.menuItemOne.Size = new System.Drawing.Size(100, 22);
            this.menuItemOne.Text = "第1层";
            // 
            // menuItemTwo
            // 
            this.menuItemTwo.Name = "menuItemTwo";
            this.menuItemTwo.Size = new System.Drawing.Size(100, 22);
            this.menuItemTwo.Text = "第2层";
            // 
            // menuItemThree
            // 
            this.menuItemThree.Name = "menuItemThree";
            this.menuItemThree.Size = new System.Drawing.Size(100, 22);
            this.menuItemThree.Text = "第3层";
            // 
            // menuItemFour
            // 
            this.menuItemFour.Name = "menuItemFour";
            this.menuItemFour.Size = new System.Drawing.Size(100, 22);
            this.menuItemFour.Text = "第4层";
            // 
            // menuItemFive
            // 
            this.menuItemFive.Name = "menuItemFive";
            this.menuItemFive.Size = new System.Drawing.Size(100, 22);
            this.menuItemFive.Text = "第5层";
            // 
            // menuItemSix
            // 
            this.menuItemSix.Name = "menuItemSix";
            this.menuItemSix.Size = new System.Drawing.Size(100, 22);
            this.menuItemSix.Text = "第6层";
            // 
            // panelEdit
            // 
            this.panelEdit.Controls.Add(this.splitContainer1);
            this.panelEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEdit.Location = new System.Drawing.Point(0, 29);
            this.panelEdit.Name = "panelEdit";
            this.panelEdit.Size = new System.Drawing.Size(931, 602);
            this.panelEdit.TabIndex = 3;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.panelEdit);
            this.panelTop.Controls.Add(this.panelToolStrip);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(931, 631);
            this.panelTop.TabIndex = 2;
            // 
            // panelBottom
            // 
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottom.Location = new System.Drawing.Point(0, 647);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(931, 47);
            this.panelBottom.TabIndex = 3;
            // 
            // splitterDown
            // 
            this.splitterDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(238)))));
            this.splitterDown.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitterDown.Location = new System.Drawing.Point(0, 631);
            this.splitterDown.Name = "splitterDown";
            this.splitterDown.Size = new System.Drawing.Size(931, 16);
            this.splitterDown.TabIndex = 4;
            this.splitterDown.TabStop = false;
            // 
            // UserControlItemBillList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.splitterDown);
            this.Controls.Add(this.panelTop);
            this.Name = "UserControlItemBillList";
            this.Size = new System.Drawing.Size(931, 694);
            this.Load += new System.EventHandler(this.UserControlItemBillList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            this.panelToolStrip.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.toolStripMenu.ResumeLayout(false);
            this.toolStripMenu.PerformLayout();
            this.panelEdit.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem CMenuItemAdd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem CMenuItemCut;
        private System.Windows.Forms.ToolStripMenuItem CMenuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem CMenuItemPaste;
        private System.Windows.Forms.ToolStripMenuItem CMenuItemDel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem CMenuItemMoveUp;
        private System.Windows.Forms.ToolStripMenuItem CMenuItemMoveDown;
        private System.Windows.Forms.ToolStripMenuItem CMenuItemAddChild;
        private System.Windows.Forms.ToolStripMenuItem CMenuItemMoveLeft;
        private System.Windows.Forms.ToolStripMenuItem CMenuItemMoveRight;
        private System.Windows.Forms.Panel panelToolStrip;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private Base.CustomControls.GradientButton cbtAdd;
        private Base.CustomControls.GradientButton cbtDelete;
        private Base.CustomControls.GradientButton cbtMoveDown;
        private Base.CustomControls.GradientButton cbtMoveUp;
        private Base.CustomControls.GradientButton cbtCopy;
        private Base.CustomControls.GradientButton cbtCut;
        private Base.CustomControls.GradientButton cbtPaste;
        private System.Windows.Forms.ToolStrip toolStripMenu;
        private System.Windows.Forms.ToolStripDropDownButton dropDownButtonExpand;
        private System.Windows.Forms.ToolStripMenuItem menuItemAll;
        private System.Windows.Forms.ToolStripMenuItem menuItemOne;
        private System.Windows.Forms.ToolStripMenuItem menuItemTwo;
        private System.Windows.Forms.ToolStripMenuItem menuItemThree;
        private System.Windows.Forms.ToolStripMenuItem menuItemFour;
        private System.Windows.Forms.ToolStripMenuItem menuItemFive;
        private System.Windows.Forms.ToolStripMenuItem menuItemSix;
        private System.Windows.Forms.Panel panelEdit;
        private Base.CustomControls.GradientButton cbtAddChild;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Splitter splitterDown;



    }
}
