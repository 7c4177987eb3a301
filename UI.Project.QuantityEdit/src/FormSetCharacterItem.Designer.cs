namespace UI.Project.QuantityEdit
{
    partial class FormSetCharacterItem
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private Base.CustomControls.C1ButtonExtendCancel buttonCancel;
        private Base.CustomControls.C1ButtonExtendOK buttonOk;
        private Base.CustomControls.C0FlexGridExtend c0FlexGridCharacter;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tsMenuItemAdd;
        private System.Windows.Forms.ToolStripMenuItem tsMenuItemDel;
        private System.Windows.Forms.ToolStripMenuItem tsMenuItemMoveUp;
        private System.Windows.Forms.ToolStripMenuItem tsMenuItemMoveDown;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetCharacterItem));
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.buttonOk = new Base.CustomControls.C1ButtonExtendOK();
            this.c0FlexGridCharacter = new Base.CustomControls.C0FlexGridExtend();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsMenuItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemDel = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridCharacter)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.buttonOk);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 183);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(446, 37);
            this.panel1.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new System.Drawing.Point(353, 6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 18;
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
            this.buttonOk.Location = new System.Drawing.Point(259, 6);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 25);
            this.buttonOk.TabIndex = 17;
            this.buttonOk.Text = "确 定";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOk.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // c0FlexGridCharacter
            // 
            this.c0FlexGridCharacter.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridCharacter.BackColor = System.Drawing.Color.White;
            this.c0FlexGridCharacter.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridCharacter.ColumnInfo = "3,1,0,0,0,100,Columns:0{Width:28;Visible:False;}\t1{Width:166;Name:\"CharacterItem\";Cap" +
                "tion:\"项目特征\";}\t2{Name:\"ItemValue\";Caption:\"特征值\";}\t";
            this.c0FlexGridCharacter.ContextMenuStrip = this.contextMenuStrip1;
            this.c0FlexGridCharacter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridCharacter.ExtendLastCol = true;
            this.c0FlexGridCharacter.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridCharacter.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridCharacter.Name = "c0FlexGridCharacter";
            this.c0FlexGridCharacter.Rows.Count = 1;
            this.c0FlexGridCharacter.Rows.DefaultSize = 20;
            this.c0FlexGridCharacter.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0FlexGridCharacter.Size = new System.Drawing.Size(446, 183);
            this.c0FlexGridCharacter.StyleInfo = resources.GetString("c0FlexGridCharacter.StyleInfo");
            this.c0FlexGridCharacter.TabIndex = 1;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMenuItemAdd,
            this.tsMenuItemDel,
            this.tsMenuItemMoveUp,
            this.tsMenuItemMoveDown});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 114);
            // 
            // tsMenuItemAdd
            // 
            this.tsMenuItemAdd.Image = ((System.Drawing.Image)(resources.GetObject("tsMenuItemAdd.Image")));
            this.tsMenuItemAdd.Name = "tsMenuItemAdd";
            this.tsMenuItemAdd.Size = new System.Drawing.Size(152, 22);
            this.tsMenuItemAdd.Text = "新增";
            this.tsMenuItemAdd.Click += new System.EventHandler(this.tsMenuItemAdd_Click);
            // 
            // tsMenuItemDel
            // 
            this.tsMenuItemDel.Image = ((System.Drawing.Image)(resources.GetObject("tsMenuItemDel.Image")));
            this.tsMenuItemDel.Name = "tsMenuItemDel";
            this.tsMenuItemDel.Size = new System.Drawing.Size(152, 22);
            this.tsMenuItemDel.Text = "删除";
            this.tsMenuItemDel.Click += new System.EventHandler(this.tsMenuItemDel_Click);
            // 
            // tsMenuItemMoveUp
            // 
            this.tsMenuItemMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("tsMenuItemMoveUp.Image")));
            this.tsMenuItemMoveUp.Name = "tsMenuItemMoveUp";
            this.tsMenuItemMoveUp.Size = new System.Drawing.Size(152, 22);
            this.tsMenuItemMoveUp.Text = "上移";
            this.tsMenuItemMoveUp.Click += new System.EventHandler(this.tsMenuItemMoveUp_Click);
            // 
            // tsMenuItemMoveDown
            // 
            this.tsMenuItemMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("tsMenuItemMoveDown.Image")));
            this.tsMenuItemMoveDown.Name = "tsMenuItemMoveDown";
            this.tsMenuItemMoveDown.Size = new System.Drawing.Size(152, 22);
            this.tsMenuItemMoveDown.Text = "下移";
            this.tsMenuItemMoveDown.Click += new System.EventHandler(this.tsMenuItemMoveDown_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.c0FlexGridCharacter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(446, 183);
            this.panel2.TabIndex = 2;
            // 
            // FormSetCharacterItem
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(446, 220);
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetCharacterItem";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "批量设置清单项目特征";
            this.Load += new System.EventHandler(this.FormSetCharacterItem_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridCharacter)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
