namespace UI.Project.ProjectFee
{
    partial class UserControlSporadicItem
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
            this.menuSporadicItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemInsertChild = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.panelMenu = new System.Windows.Forms.Panel();
            this.flowLayoutPanelMenu = new System.Windows.Forms.FlowLayoutPanel();
            this.c1ButtonUndo = new Base.CustomControls.GradientButton();
            this.c1ButtonRedo = new Base.CustomControls.GradientButton();
            this.c1ButtonAddSibling = new Base.CustomControls.GradientButton();
            this.c1ButtonAddChild = new Base.CustomControls.GradientButton();
            this.c1ButtonMoveUp = new Base.CustomControls.GradientButton();
            this.c1ButtonMoveDown = new Base.CustomControls.GradientButton();
            this.c1ButtonDelete = new Base.CustomControls.GradientButton();
            this.panelData = new System.Windows.Forms.Panel();
            this.menuSporadicItem.SuspendLayout();
            this.panelMenu.SuspendLayout();
            this.flowLayoutPanelMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuSporadicItem
            // 
            this.menuSporadicItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemInsert,
            this.menuItemInsertChild,
            this.menuItemMoveUp,
            this.menuItemMoveDown,
            this.menuItemDelete});
            this.menuSporadicItem.Name = "menuFeeCollect";
            this.menuSporadicItem.Size = new System.Drawing.Size(119, 114);
            // 
            // menuItemInsert
            // 
            this.menuItemInsert.Name = "menuItemInsert";
            this.menuItemInsert.Size = new System.Drawing.Size(152, 22);
            this.menuItemInsert.Text = "新 增";
            this.menuItemInsert.Click += new System.EventHandler(this.menuItemInsert_Click);
            // 
            // menuItemInsertChild
            // 
            this.menuItemInsertChild.Name = "menuItemInsertChild";
            this.menuItemInsertChild.Size = new System.Drawing.Size(152, 22);
            this.menuItemInsertChild.Text = "新增子级";
            this.menuItemInsertChild.Click += new System.EventHandler(this.menuItemInsertChild_Click);
            // 
            // menuItemMoveUp
            // 
            this.menuItemMoveUp.Name = "menuItemMoveUp";
            this.menuItemMoveUp.Size = new System.Drawing.Size(152, 22);
            this.menuItemMoveUp.Text = "上 移";
            this.menuItemMoveUp.Click += new System.EventHandler(this.menuItemMoveUp_Click);
            // 
            // menuItemMoveDown
            // 
            this.menuItemMoveDown.Name = "menuItemMoveDown";
            this.menuItemMoveDown.Size = new System.Drawing.Size(152, 22);
            this.menuItemMoveDown.Text = "下 移";
            this.menuItemMoveDown.Click += new System.EventHandler(this.menuItemMoveDown_Click);
            // 
            // menuItemDelete
            // 
            this.menuItemDelete.Name = "menuItemDelete";
            this.menuItemDelete.Size = new System.Drawing.Size(152, 22);
            this.menuItemDelete.Text = "删 除";
            this.menuItemDelete.Click += new System.EventHandler(this.menuItemDelete_Click);
            // 
            // panelMenu
            // 
            this.panelMenu.Controls.Add(this.flowLayoutPanelMenu);
            this.panelMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMenu.Location = new System.Drawing.Point(0, 0);
            this.panelMenu.Name = "panelMenu";
            this.panelMenu.Size = new System.Drawing.Size(804, 32);
            this.panelMenu.TabIndex = 6;
            // 
            // flowLayoutPanelMenu
            // 
            this.flowLayoutPanelMenu.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonUndo);
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonRedo);
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonAddSibling);
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonAddChild);
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonMoveUp);
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonMoveDown);
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonDelete);
            this.flowLayoutPanelMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelMenu.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelMenu.Name = "flowLayoutPanelMenu";
            this.flowLayoutPanelMenu.Size = new System.Drawing.Size(804, 29);
            this.flowLayoutPanelMenu.TabIndex = 6;
            // 
            // c1ButtonUndo
            // 
            this.c1ButtonUndo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonUndo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonUndo.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonUndo.Location = new System.Drawing.Point(3, 3);
            this.c1ButtonUndo.Name = "c1ButtonUndo";
            this.c1ButtonUndo.Size = new System.Drawing.Size(23, 23);
            this.c1ButtonUndo.TabIndex = 40;
            this.c1ButtonUndo.Click += new System.EventHandler(this.c1ButtonUndo_Click);
            // 
            // c1ButtonRedo
            // 
            this.c1ButtonRedo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonRedo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonRedo.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonRedo.Location = new System.Drawing.Point(32, 3);
            this.c1ButtonRedo.Name = "c1ButtonRedo";
            this.c1ButtonRedo.Size = new System.Drawing.Size(23, 23);
            this.c1ButtonRedo.TabIndex = 41;
            this.c1ButtonRedo.Click += new System.EventHandler(this.c1ButtonRedo_Click);
            // 
            // c1ButtonAddSibling
            // 
            this.c1ButtonAddSibling.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonAddSibling.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonAddSibling.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonAddSibling.Location = new System.Drawing.Point(61, 3);
            this.c1ButtonAddSibling.Name = "c1ButtonAddSibling";
            this.c1ButtonAddSibling.Size = new System.Drawing.Size(51, 23);
            this.c1ButtonAddSibling.TabIndex = 9;
            this.c1ButtonAddSibling.Text = "新增";
            this.c1ButtonAddSibling.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonAddSibling.Click += new System.EventHandler(this.Button_Click);
            // 
            // c1ButtonAddChild
            // 
            this.c1ButtonAddChild.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonAddChild.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonAddChild.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonAddChild.Location = new System.Drawing.Point(118, 3);
            this.c1ButtonAddChild.Name = "c1ButtonAddChild";
            this.c1ButtonAddChild.Size = new System.Drawing.Size(74, 23);
            this.c1ButtonAddChild.TabIndex = 10;
            this.c1ButtonAddChild.Text = "新增子级";
            this.c1ButtonAddChild.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonAddChild.Click += new System.EventHandler(this.Button_Click);
            // 
            // c1ButtonMoveUp
            // 
            this.c1ButtonMoveUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonMoveUp.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonMoveUp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonMoveUp.Location = new System.Drawing.Point(198, 3);
            this.c1ButtonMoveUp.Name = "c1ButtonMoveUp";
            this.c1ButtonMoveUp.Size = new System.Drawing.Size(51, 23);
            this.c1ButtonMoveUp.TabIndex = 11;
            this.c1ButtonMoveUp.Text = "上移";
            this.c1ButtonMoveUp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonMoveUp.Click += new System.EventHandler(this.Button_Click);
            // 
            // c1ButtonMoveDown
            // 
            this.c1ButtonMoveDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonMoveDown.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonMoveDown.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonMoveDown.Location = new System.Drawing.Point(255, 3);
            this.c1ButtonMoveDown.Name = "c1ButtonMoveDown";
            this.c1ButtonMoveDown.Size = new System.Drawing.Size(51, 23);
            this.c1ButtonMoveDown.TabIndex = 12;
            this.c1ButtonMoveDown.Text = "下移";
            this.c1ButtonMoveDown.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonMoveDown.Click += new System.EventHandler(this.Button_Click);
            // 
            // c1ButtonDelete
            // 
            this.c1ButtonDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonDelete.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonDelete.Location = new System.Drawing.Point(312, 3);
            this.c1ButtonDelete.Name = "c1ButtonDelete";
            this.c1ButtonDelete.Size = new System.Drawing.Size(51, 23);
            this.c1ButtonDelete.TabIndex = 13;
            this.c1ButtonDelete.Text = "删除";
            this.c1ButtonDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonDelete.Click += new System.EventHandler(this.Button_Click);
            // 
            // panelData
            // 
            this.panelData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelData.Location = new System.Drawing.Point(0, 32);
            this.panelData.Name = "panelData";
            this.panelData.Size = new System.Drawing.Size(804, 457);
            this.panelData.TabIndex = 7;
            // 
            // UserControlSporadicItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelData);
            this.Controls.Add(this.panelMenu);
            this.Name = "UserControlSporadicItem";
            this.Size = new System.Drawing.Size(804, 489);
            this.Load += new System.EventHandler(this.UserControlSporadicItem_Load);
            this.menuSporadicItem.ResumeLayout(false);
            this.panelMenu.ResumeLayout(false);
            this.flowLayoutPanelMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.ContextMenuStrip menuSporadicItem;
        private System.Windows.Forms.ToolStripMenuItem menuItemInsert;
        private System.Windows.Forms.ToolStripMenuItem menuItemInsertChild;
        private System.Windows.Forms.ToolStripMenuItem menuItemMoveUp;
        private System.Windows.Forms.ToolStripMenuItem menuItemMoveDown;
        private System.Windows.Forms.ToolStripMenuItem menuItemDelete;
        private System.Windows.Forms.Panel panelMenu;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelMenu;
        private Base.CustomControls.GradientButton c1ButtonUndo;
        private Base.CustomControls.GradientButton c1ButtonRedo;
        private Base.CustomControls.GradientButton c1ButtonAddSibling;
        private Base.CustomControls.GradientButton c1ButtonAddChild;
        private Base.CustomControls.GradientButton c1ButtonMoveUp;
        private Base.CustomControls.GradientButton c1ButtonMoveDown;
        private Base.CustomControls.GradientButton c1ButtonDelete;
        private System.Windows.Forms.Panel panelData;

    }

}
