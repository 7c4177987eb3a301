namespace UI.Resource.TypicalCostLib
{
    partial class FormTypicalChapterSelect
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTypicalChapterSelect));
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBoxDocument = new Base.CustomControls.ComboBoxExtend();
            this.label2 = new System.Windows.Forms.Label();
            this.label = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.c1ButtonCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.c1ButtonOK = new Base.CustomControls.C1ButtonExtendOK();
            this.textBoxCatalogName = new System.Windows.Forms.TextBox();
            this.panelChapter = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.comboBoxDocument);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(541, 66);
            this.panel1.TabIndex = 0;
            // 
            // comboBoxDocument
            // 
            this.comboBoxDocument.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDocument.FormattingEnabled = true;
            this.comboBoxDocument.Location = new System.Drawing.Point(92, 4);
            this.comboBoxDocument.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.comboBoxDocument.Name = "comboBoxDocument";
            this.comboBoxDocument.Size = new System.Drawing.Size(274, 20);
            this.comboBoxDocument.TabIndex = 4;
            this.comboBoxDocument.SelectedIndexChanged += new System.EventHandler(this.comboBoxDocument_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(233, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "请选择相应的章节目录，单击“确定”保存";
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label.Location = new System.Drawing.Point(12, 9);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(83, 12);
            this.label.TabIndex = 0;
            this.label.Text = "选择资源库：";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.c1ButtonCancel);
            this.panel2.Controls.Add(this.c1ButtonOK);
            this.panel2.Controls.Add(this.textBoxCatalogName);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 317);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(541, 52);
            this.panel2.TabIndex = 1;
            // 
            // c1ButtonCancel
            // 
            this.c1ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.c1ButtonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonCancel.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonCancel.Image")));
            this.c1ButtonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonCancel.Location = new System.Drawing.Point(456, 18);
            this.c1ButtonCancel.Name = "c1ButtonCancel";
            this.c1ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonCancel.TabIndex = 2;
            this.c1ButtonCancel.Text = "取消";
            this.c1ButtonCancel.UseVisualStyleBackColor = true;
            this.c1ButtonCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonCancel.Click += new System.EventHandler(this.cbtCancel_Click);
            // 
            // c1ButtonOK
            // 
            this.c1ButtonOK.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonOK.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonOK.Image")));
            this.c1ButtonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonOK.Location = new System.Drawing.Point(375, 18);
            this.c1ButtonOK.Name = "c1ButtonOK";
            this.c1ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonOK.TabIndex = 1;
            this.c1ButtonOK.Text = "确定";
            this.c1ButtonOK.UseVisualStyleBackColor = true;
            this.c1ButtonOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonOK.Click += new System.EventHandler(this.cbtOK_Click);
            // 
            // textBoxCatalogName
            // 
            this.textBoxCatalogName.Location = new System.Drawing.Point(12, 18);
            this.textBoxCatalogName.Name = "textBoxCatalogName";
            this.textBoxCatalogName.ReadOnly = true;
            this.textBoxCatalogName.Size = new System.Drawing.Size(354, 21);
            this.textBoxCatalogName.TabIndex = 0;
            // 
            // panelChapter
            // 
            this.panelChapter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelChapter.Location = new System.Drawing.Point(0, 66);
            this.panelChapter.Name = "panelChapter";
            this.panelChapter.Size = new System.Drawing.Size(541, 251);
            this.panelChapter.TabIndex = 2;
            // 
            // FormTypicalChapterSelect
            // 
            this.AcceptButton = this.c1ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.c1ButtonCancel;
            this.ClientSize = new System.Drawing.Size(541, 369);
            this.ControlBox = false;
            this.Controls.Add(this.panelChapter);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTypicalChapterSelect";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "组件另存";
            this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2010Silver;
            this.Load += new System.EventHandler(this.FormChapterSelect_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormCatalogSelect_Paint);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.Panel panel2;
        private Base.CustomControls.C1ButtonExtendCancel c1ButtonCancel;
        private Base.CustomControls.C1ButtonExtendOK c1ButtonOK;
        private System.Windows.Forms.TextBox textBoxCatalogName;
        private System.Windows.Forms.Panel panelChapter;
        private Base.CustomControls.ComboBoxExtend comboBoxDocument;
        private Base.CustomControls.C1FlexGridExtend<Model.ResourceModel.ResStandardDesignCatalogEntity> m_c1FlexGridExtendCatalog;
    }
}
