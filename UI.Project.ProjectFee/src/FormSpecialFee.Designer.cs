namespace UI.Project.ProjectFee
{
    partial class FormSpecialFee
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSpecialFee));
            this.panelMenu = new System.Windows.Forms.Panel();
            this.flowLayoutPanelMenu = new System.Windows.Forms.FlowLayoutPanel();
            this.c1ButtonUndo = new Base.CustomControls.GradientButton();
            this.c1ButtonRedo = new Base.CustomControls.GradientButton();
            this.c1ButtonAddSibling = new Base.CustomControls.GradientButton();
            this.c1ButtonMoveUp = new Base.CustomControls.GradientButton();
            this.c1ButtonMoveDown = new Base.CustomControls.GradientButton();
            this.c1ButtonDelete = new Base.CustomControls.GradientButton();
            this.panelData = new System.Windows.Forms.Panel();
            this.menuSpecialItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.panelMenu.SuspendLayout();
            this.flowLayoutPanelMenu.SuspendLayout();
            this.menuSpecialItem.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMenu
            // 
            this.panelMenu.Controls.Add(this.flowLayoutPanelMenu);
            this.panelMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMenu.Location = new System.Drawing.Point(0, 0);
            this.panelMenu.Name = "panelMenu";
            this.panelMenu.Size = new System.Drawing.Size(782, 32);
            this.panelMenu.TabIndex = 7;
            // 
            // flowLayoutPanelMenu
            // 
            this.flowLayoutPanelMenu.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonUndo);
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonRedo);
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonAddSibling);
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonMoveUp);
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonMoveDown);
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonDelete);
            this.flowLayoutPanelMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelMenu.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelMenu.Name = "flowLayoutPanelMenu";
            this.flowLayoutPanelMenu.Size = new System.Drawing.Size(782, 29);
            this.flowLayoutPanelMenu.TabIndex = 6;
            // 
            // c1ButtonUndo
            // 
            this.c1ButtonUndo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonUndo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonUndo.GradientColor = System.Drawing.Color.FromArgb(192, 211, 235);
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
            this.c1ButtonRedo.GradientColor = System.Drawing.Color.FromArgb(192, 211, 235);
            this.c1ButtonRedo.Location = new System.Drawing.Point(32, 3);
            this.c1ButtonRedo.Name = "c1ButtonRedo";
            this.c1ButtonRedo.Size = new System.Drawing.Size(23, 23);
            this.c1ButtonRedo.TabIndex = 41;
            this.c1ButtonRedo.Click += new System.EventHandler(this.c1ButtonRedo_Click);
            // 
            // c1ButtonAddSibling
            // 
            this.c1ButtonAddSibling.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonAddSibling.GradientColor = System.Drawing.Color.FromArgb(192, 211, 235);
            this.c1ButtonAddSibling.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonAddSibling.Location = new System.Drawing.Point(61, 3);
            this.c1ButtonAddSibling.Name = "c1ButtonAddSibling";
            this.c1ButtonAddSibling.Size = new System.Drawing.Size(51, 23);
            this.c1ButtonAddSibling.TabIndex = 9;
            this.c1ButtonAddSibling.Text = "新增";
            this.c1ButtonAddSibling.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonAddSibling.Click += new System.EventHandler(this.Button_Click);
            // 
            // c1ButtonMoveUp
            // 
            this.c1ButtonMoveUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonMoveUp.GradientColor = System.Drawing.Color.FromArgb(192, 211, 235);
            this.c1ButtonMoveUp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonMoveUp.Location = new System.Drawing.Point(118, 3);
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
            this.c1ButtonMoveDown.GradientColor = System.Drawing.Color.FromArgb(192, 211, 235);
            this.c1ButtonMoveDown.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonMoveDown.Location = new System.Drawing.Point(175, 3);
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
            this.c1ButtonDelete.GradientColor = System.Drawing.Color.FromArgb(192, 211, 235);
            this.c1ButtonDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonDelete.Location = new System.Drawing.Point(232, 3);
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
            this.panelData.Size = new System.Drawing.Size(782, 480);
            this.panelData.TabIndex = 8;
            // 
            // menuSpecialItem
            // 
            this.menuSpecialItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemInsert,
            this.menuItemMoveUp,
            this.menuItemMoveDown,
            this.menuItemDelete});
            this.menuSpecialItem.Name = "menuFeeCollect";
            this.menuSpecialItem.Size = new System.Drawing.Size(101, 92);
            // 
            // menuItemInsert
            // 
            this.menuItemInsert.Name = "menuItemInsert";
            this.menuItemInsert.Size = new System.Drawing.Size(100, 22);
            this.menuItemInsert.Text = "新 增";
            this.menuItemInsert.Click += new System.EventHandler(this.menuItemInsert_Click);
            // 
            // menuItemMoveUp
            // 
            this.menuItemMoveUp.Name = "menuItemMoveUp";
            this.menuItemMoveUp.Size = new System.Drawing.Size(100, 22);
            this.menuItemMoveUp.Text = "上 移";
            this.menuItemMoveUp.Click += new System.EventHandler(this.menuItemMoveUp_Click);
            // 
            // menuItemMoveDown
            // 
            this.menuItemMoveDown.Name = "menuItemMoveDown";
            this.menuItemMoveDown.Size = new System.Drawing.Size(100, 22);
            this.menuItemMoveDown.Text = "下 移";
            this.menuItemMoveDown.Click += new System.EventHandler(this.menuItemMoveDown_Click);
            // 
            // menuItemDelete
            // 
            this.menuItemDelete.Name = "menuItemDelete";
            this.menuItemDelete.Size = new System.Drawing.Size(100, 22);
            this.menuItemDelete.Text = "删 除";
            this.menuItemDelete.Click += new System.EventHandler(this.menuItemDelete_Click);
            // 
            // FormSpecialFee
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(782, 512);
            this.Controls.Add(this.panelData);
            this.Controls.Add(this.panelMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSpecialFee";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "特殊项目试验费";
            this.Load += new System.EventHandler(this.FormSpecialFee_Load);
            this.panelMenu.ResumeLayout(false);
            this.flowLayoutPanelMenu.ResumeLayout(false);
            this.menuSpecialItem.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panelMenu;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelMenu;
        private Base.CustomControls.GradientButton c1ButtonUndo;
        private Base.CustomControls.GradientButton c1ButtonRedo;
        private Base.CustomControls.GradientButton c1ButtonAddSibling;
        private Base.CustomControls.GradientButton c1ButtonMoveUp;
        private Base.CustomControls.GradientButton c1ButtonMoveDown;
        private Base.CustomControls.GradientButton c1ButtonDelete;
        private System.Windows.Forms.Panel panelData;
        private System.Windows.Forms.ContextMenuStrip menuSpecialItem;
        private System.Windows.Forms.ToolStripMenuItem menuItemInsert;
        private System.Windows.Forms.ToolStripMenuItem menuItemMoveUp;
        private System.Windows.Forms.ToolStripMenuItem menuItemMoveDown;
        private System.Windows.Forms.ToolStripMenuItem menuItemDelete;
    }
}
