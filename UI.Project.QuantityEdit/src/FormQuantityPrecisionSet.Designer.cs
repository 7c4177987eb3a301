namespace UI.Project.QuantityEdit
{
    partial class FormQuantityPrecisionSet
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormQuantityPrecisionSet));
            this.panelMenu = new System.Windows.Forms.Panel();
            this.flowLayoutPanelMenu = new System.Windows.Forms.FlowLayoutPanel();
            this.c1ButtonAddSibling = new Base.CustomControls.GradientButton();
            this.c1ButtonDelete = new Base.CustomControls.GradientButton();
            this.c0FlexGridExtend = new Base.CustomControls.C0FlexGridExtend();
            this.checkBoxQuantityPrecision = new System.Windows.Forms.CheckBox();
            this.c1ButtonCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.c1ButtonOK = new Base.CustomControls.C1ButtonExtendOK();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panelMenu.SuspendLayout();
            this.flowLayoutPanelMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtend)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMenu
            // 
            this.panelMenu.Controls.Add(this.flowLayoutPanelMenu);
            this.panelMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMenu.Location = new System.Drawing.Point(0, 0);
            this.panelMenu.Name = "panelMenu";
            this.panelMenu.Size = new System.Drawing.Size(412, 32);
            this.panelMenu.TabIndex = 6;
            // 
            // flowLayoutPanelMenu
            // 
            this.flowLayoutPanelMenu.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonAddSibling);
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonDelete);
            this.flowLayoutPanelMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelMenu.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelMenu.Name = "flowLayoutPanelMenu";
            this.flowLayoutPanelMenu.Size = new System.Drawing.Size(412, 29);
            this.flowLayoutPanelMenu.TabIndex = 6;
            // 
            // c1ButtonAddSibling
            // 
            this.c1ButtonAddSibling.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonAddSibling.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonAddSibling.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonAddSibling.Location = new System.Drawing.Point(3, 3);
            this.c1ButtonAddSibling.Name = "c1ButtonAddSibling";
            this.c1ButtonAddSibling.Size = new System.Drawing.Size(51, 23);
            this.c1ButtonAddSibling.TabIndex = 9;
            this.c1ButtonAddSibling.Text = "新增";
            this.c1ButtonAddSibling.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonAddSibling.Click += new System.EventHandler(this.c1ButtonAddSibling_Click);
            // 
            // c1ButtonDelete
            // 
            this.c1ButtonDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonDelete.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonDelete.Location = new System.Drawing.Point(60, 3);
            this.c1ButtonDelete.Name = "c1ButtonDelete";
            this.c1ButtonDelete.Size = new System.Drawing.Size(51, 23);
            this.c1ButtonDelete.TabIndex = 13;
            this.c1ButtonDelete.Text = "删除";
            this.c1ButtonDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonDelete.Click += new System.EventHandler(this.c1ButtonDelete_Click);
            // 
            // c0FlexGridExtend
            // 
            this.c0FlexGridExtend.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtend.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtend.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtend.ColumnInfo = resources.GetString("c0FlexGridExtend.ColumnInfo");
            this.c0FlexGridExtend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtend.ExtendLastCol = true;
            this.c0FlexGridExtend.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtend.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtend.Name = "c0FlexGridExtend";
            this.c0FlexGridExtend.Rows.Count = 1;
            this.c0FlexGridExtend.Rows.DefaultSize = 20;
            this.c0FlexGridExtend.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0FlexGridExtend.ShowCellLabels = true;
            this.c0FlexGridExtend.Size = new System.Drawing.Size(412, 242);
            this.c0FlexGridExtend.StyleInfo = resources.GetString("c0FlexGridExtend.StyleInfo");
            this.c0FlexGridExtend.TabIndex = 1;
            // 
            // checkBoxQuantityPrecision
            // 
            this.checkBoxQuantityPrecision.AutoSize = true;
            this.checkBoxQuantityPrecision.Location = new System.Drawing.Point(20, 14);
            this.checkBoxQuantityPrecision.Name = "checkBoxQuantityPrecision";
            this.checkBoxQuantityPrecision.Size = new System.Drawing.Size(144, 16);
            this.checkBoxQuantityPrecision.TabIndex = 5;
            this.checkBoxQuantityPrecision.Text = "按单位控制工程量精度";
            this.checkBoxQuantityPrecision.UseVisualStyleBackColor = true;
            this.checkBoxQuantityPrecision.CheckedChanged += new System.EventHandler(this.checkBoxQuantityPrecision_CheckedChanged);
            // 
            // c1ButtonCancel
            // 
            this.c1ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.c1ButtonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonCancel.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonCancel.Image")));
            this.c1ButtonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonCancel.Location = new System.Drawing.Point(327, 11);
            this.c1ButtonCancel.Name = "c1ButtonCancel";
            this.c1ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonCancel.TabIndex = 4;
            this.c1ButtonCancel.Text = "取消";
            this.c1ButtonCancel.UseVisualStyleBackColor = true;
            this.c1ButtonCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonCancel.Click += new System.EventHandler(this.c1ButtonCancel_Click);
            // 
            // c1ButtonOK
            // 
            this.c1ButtonOK.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonOK.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonOK.Image")));
            this.c1ButtonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonOK.Location = new System.Drawing.Point(244, 11);
            this.c1ButtonOK.Name = "c1ButtonOK";
            this.c1ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonOK.TabIndex = 3;
            this.c1ButtonOK.Text = "确定";
            this.c1ButtonOK.UseVisualStyleBackColor = true;
            this.c1ButtonOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonOK.Click += new System.EventHandler(this.c1ButtonOK_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 32);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.c0FlexGridExtend);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.checkBoxQuantityPrecision);
            this.splitContainer1.Panel2.Controls.Add(this.c1ButtonOK);
            this.splitContainer1.Panel2.Controls.Add(this.c1ButtonCancel);
            this.splitContainer1.Size = new System.Drawing.Size(412, 294);
            this.splitContainer1.SplitterDistance = 242;
            this.splitContainer1.TabIndex = 9;
            // 
            // FormQuantityPrecisionSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 326);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panelMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(420, 1000);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(420, 200);
            this.Name = "FormQuantityPrecisionSet";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "工程量精度设置";
            this.Load += new System.EventHandler(this.FormQuantityPrecisionSet_Load);
            this.panelMenu.ResumeLayout(false);
            this.flowLayoutPanelMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtend)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelMenu;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelMenu;
        private Base.CustomControls.GradientButton c1ButtonAddSibling;
        private Base.CustomControls.GradientButton c1ButtonDelete;
        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtend;
        private System.Windows.Forms.CheckBox checkBoxQuantityPrecision;
        private Base.CustomControls.C1ButtonExtendCancel c1ButtonCancel;
        private Base.CustomControls.C1ButtonExtendOK c1ButtonOK;
        private System.Windows.Forms.SplitContainer splitContainer1;
    }
}
