namespace UI.Project.QuantityEdit
{
    partial class FormBatchSetBillCharacter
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBatchSetBillCharacter));
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStripMenu = new System.Windows.Forms.ToolStrip();
            this.dropDownButtonExpand = new System.Windows.Forms.ToolStripDropDownButton();
            this.menuItemBaseOnRation = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemBaseOnMatEqu = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemBaseOnWorkContent = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemByBillResource = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemUserDifine = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.buttonOk = new Base.CustomControls.C1ButtonExtendOK();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.labelToolTip = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.c0FlexGridBill = new Base.CustomControls.C0FlexGridExtend();
            this.menuItemBaseOnRationAndMatEqu = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.toolStripMenu.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridBill)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.toolStripMenu);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.buttonOk);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 331);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(692, 49);
            this.panel1.TabIndex = 2;
            // 
            // toolStripMenu
            // 
            this.toolStripMenu.BackColor = System.Drawing.Color.FromArgb(200, 220, 241);
            this.toolStripMenu.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dropDownButtonExpand});
            this.toolStripMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStripMenu.Location = new System.Drawing.Point(20, 12);
            this.toolStripMenu.Margin = new System.Windows.Forms.Padding(3);
            this.toolStripMenu.Name = "toolStripMenu";
            this.toolStripMenu.Padding = new System.Windows.Forms.Padding(0);
            this.toolStripMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripMenu.Size = new System.Drawing.Size(190, 25);
            this.toolStripMenu.TabIndex = 42;
            // 
            // dropDownButtonExpand
            // 
            this.dropDownButtonExpand.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemBaseOnRationAndMatEqu,
            this.menuItemBaseOnRation,
            this.menuItemBaseOnMatEqu,
            this.menuItemBaseOnWorkContent,
            this.menuItemByBillResource,
            this.menuItemUserDifine});
            this.dropDownButtonExpand.Image = ((System.Drawing.Image)(resources.GetObject("dropDownButtonExpand.Image")));
            this.dropDownButtonExpand.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dropDownButtonExpand.Name = "dropDownButtonExpand";
            this.dropDownButtonExpand.Size = new System.Drawing.Size(157, 22);
            this.dropDownButtonExpand.Text = "选择设置项目特征类型";
            this.dropDownButtonExpand.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.dropDownButtonExpand_DropDownItemClicked);
            // 
            // menuItemBaseOnRation
            // 
            this.menuItemBaseOnRation.Name = "menuItemBaseOnRation";
            this.menuItemBaseOnRation.Size = new System.Drawing.Size(244, 22);
            this.menuItemBaseOnRation.Text = "根据定额生成项目特征";
            // 
            // menuItemBaseOnMatEqu
            // 
            this.menuItemBaseOnMatEqu.Name = "menuItemBaseOnMatEqu";
            this.menuItemBaseOnMatEqu.Size = new System.Drawing.Size(244, 22);
            this.menuItemBaseOnMatEqu.Text = "根据主材设备生成项目特征";
            // 
            // menuItemBaseOnWorkContent
            // 
            this.menuItemBaseOnWorkContent.Name = "menuItemBaseOnWorkContent";
            this.menuItemBaseOnWorkContent.Size = new System.Drawing.Size(244, 22);
            this.menuItemBaseOnWorkContent.Text = "根据清单工作内容生成项目特征";
            // 
            // menuItemByBillResource
            // 
            this.menuItemByBillResource.Name = "menuItemByBillResource";
            this.menuItemByBillResource.Size = new System.Drawing.Size(244, 22);
            this.menuItemByBillResource.Text = "根据清单指引库还原项目特征";
            // 
            // menuItemUserDifine
            // 
            this.menuItemUserDifine.Name = "menuItemUserDifine";
            this.menuItemUserDifine.Size = new System.Drawing.Size(244, 22);
            this.menuItemUserDifine.Text = "自定义清单项目特征";
            this.menuItemUserDifine.Click += new System.EventHandler(this.menuItemUserDifine_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new System.Drawing.Point(590, 15);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(83, 25);
            this.buttonCancel.TabIndex = 16;
            this.buttonCancel.Text = "   取 消(&C)";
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
            this.buttonOk.Location = new System.Drawing.Point(494, 15);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(88, 25);
            this.buttonOk.TabIndex = 15;
            this.buttonOk.Text = "  确 定(&O)";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOk.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(692, 63);
            this.panel2.TabIndex = 3;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.Transparent;
            this.panel4.Controls.Add(this.labelToolTip);
            this.panel4.Controls.Add(this.labelTitle);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(692, 63);
            this.panel4.TabIndex = 2;
            // 
            // labelToolTip
            // 
            this.labelToolTip.AutoSize = true;
            this.labelToolTip.Location = new System.Drawing.Point(59, 33);
            this.labelToolTip.Name = "labelToolTip";
            this.labelToolTip.Size = new System.Drawing.Size(509, 12);
            this.labelToolTip.TabIndex = 1;
            this.labelToolTip.Text = "单击“设置清单项目特征”按钮选择批量设置清单项目特征的类型，再单击“确定”完成设置。";
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelTitle.Location = new System.Drawing.Point(12, 9);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(109, 12);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "设置清单项目特征";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.c0FlexGridBill);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 63);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(692, 268);
            this.panel3.TabIndex = 4;
            // 
            // c0FlexGridBill
            // 
            this.c0FlexGridBill.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridBill.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.c0FlexGridBill.BackColor = System.Drawing.Color.White;
            this.c0FlexGridBill.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridBill.ColumnInfo = resources.GetString("c0FlexGridBill.ColumnInfo");
            this.c0FlexGridBill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridBill.ExtendLastCol = true;
            this.c0FlexGridBill.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridBill.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridBill.Name = "c0FlexGridBill";
            this.c0FlexGridBill.Rows.Count = 1;
            this.c0FlexGridBill.Rows.DefaultSize = 20;
            this.c0FlexGridBill.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0FlexGridBill.ShowCellLabels = true;
            this.c0FlexGridBill.Size = new System.Drawing.Size(692, 268);
            this.c0FlexGridBill.StyleInfo = resources.GetString("c0FlexGridBill.StyleInfo");
            this.c0FlexGridBill.TabIndex = 1;
            this.c0FlexGridBill.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridBill_AfterEdit);
            // 
            // menuItemBaseOnRationAndMatEqu
            // 
            this.menuItemBaseOnRationAndMatEqu.Checked = true;
            this.menuItemBaseOnRationAndMatEqu.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuItemBaseOnRationAndMatEqu.Name = "menuItemBaseOnRationAndMatEqu";
            this.menuItemBaseOnRationAndMatEqu.Size = new System.Drawing.Size(244, 22);
            this.menuItemBaseOnRationAndMatEqu.Text = "根据定额主材设备生成项目特征";
            // 
            // FormBatchSetBillCharacter
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(692, 380);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormBatchSetBillCharacter";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置项目特征";
            this.Load += new System.EventHandler(this.FormBatchSetBillCharacter_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStripMenu.ResumeLayout(false);
            this.toolStripMenu.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridBill)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private Base.CustomControls.C1ButtonExtendCancel buttonCancel;
        private Base.CustomControls.C1ButtonExtendOK buttonOk;
        private System.Windows.Forms.ToolStrip toolStripMenu;
        private System.Windows.Forms.ToolStripDropDownButton dropDownButtonExpand;
        private System.Windows.Forms.ToolStripMenuItem menuItemBaseOnRation;
        private System.Windows.Forms.ToolStripMenuItem menuItemBaseOnMatEqu;
        private System.Windows.Forms.ToolStripMenuItem menuItemBaseOnWorkContent;
        private System.Windows.Forms.ToolStripMenuItem menuItemUserDifine;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private Base.CustomControls.C0FlexGridExtend c0FlexGridBill;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label labelToolTip;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.ToolStripMenuItem menuItemByBillResource;
        private System.Windows.Forms.ToolStripMenuItem menuItemBaseOnRationAndMatEqu;
    }
}
