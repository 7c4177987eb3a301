namespace UI.Project.QuantityEdit
{
    partial class FormCombinationSelectCatalog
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCombinationSelectCatalog));
            this.panel2 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelCatalog = new System.Windows.Forms.Panel();
            this.buttonCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.buttonOk = new Base.CustomControls.C1ButtonExtendOK();
            this.c1ButtonSelect = new Base.CustomControls.GradientButton();
            this.c1ButtonUnSelect = new Base.CustomControls.GradientButton();
            this.c1ButtonBatchSet = new Base.CustomControls.GradientButton();
            this.checkBoxImportDetail = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(604, 66);
            this.panel2.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.ForeColor = System.Drawing.Color.Yellow;
            this.label4.Location = new System.Drawing.Point(112, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(239, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "（“黄色”为需要设置项目划分的清单）";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(59, 46);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(359, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "2，单击“批量设置项目划分”按钮设置所选多行项目划分（多行）";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(59, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(371, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "1，单击“项目划分单元格”中的按钮设置当前行项目划分（当前行）";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "设置项目划分";
            // 
            // panelCatalog
            // 
            this.panelCatalog.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCatalog.Location = new System.Drawing.Point(0, 66);
            this.panelCatalog.Name = "panelCatalog";
            this.panelCatalog.Size = new System.Drawing.Size(604, 274);
            this.panelCatalog.TabIndex = 2;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new System.Drawing.Point(495, 347);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 14;
            this.buttonCancel.Text = "取 消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCancel.Click += new System.EventHandler(this.c1ButtonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonOk.Image = ((System.Drawing.Image)(resources.GetObject("buttonOk.Image")));
            this.buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOk.Location = new System.Drawing.Point(407, 347);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 25);
            this.buttonOk.TabIndex = 13;
            this.buttonOk.Text = "确 定";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOk.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOk.Click += new System.EventHandler(this.c1ButtonOK_Click);
            // 
            // c1ButtonSelect
            // 
            this.c1ButtonSelect.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonSelect.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonSelect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonSelect.Location = new System.Drawing.Point(9, 348);
            this.c1ButtonSelect.Name = "c1ButtonSelect";
            this.c1ButtonSelect.Size = new System.Drawing.Size(53, 23);
            this.c1ButtonSelect.TabIndex = 47;
            this.c1ButtonSelect.Text = "全选";
            this.c1ButtonSelect.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonSelect.Click += new System.EventHandler(this.c1ButtonSelect_Click);
            // 
            // c1ButtonUnSelect
            // 
            this.c1ButtonUnSelect.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonUnSelect.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonUnSelect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonUnSelect.Location = new System.Drawing.Point(68, 348);
            this.c1ButtonUnSelect.Name = "c1ButtonUnSelect";
            this.c1ButtonUnSelect.Size = new System.Drawing.Size(53, 23);
            this.c1ButtonUnSelect.TabIndex = 48;
            this.c1ButtonUnSelect.Text = "反选";
            this.c1ButtonUnSelect.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonUnSelect.Click += new System.EventHandler(this.c1ButtonUnSelect_Click);
            // 
            // c1ButtonBatchSet
            // 
            this.c1ButtonBatchSet.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonBatchSet.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.c1ButtonBatchSet.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonBatchSet.Image")));
            this.c1ButtonBatchSet.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonBatchSet.Location = new System.Drawing.Point(129, 348);
            this.c1ButtonBatchSet.Name = "c1ButtonBatchSet";
            this.c1ButtonBatchSet.Size = new System.Drawing.Size(129, 23);
            this.c1ButtonBatchSet.TabIndex = 49;
            this.c1ButtonBatchSet.Text = "批量设置项目划分";
            this.c1ButtonBatchSet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.c1ButtonBatchSet.Click += new System.EventHandler(this.c1ButtonBatchSet_Click);
            // 
            // checkBoxImportDetail
            // 
            this.checkBoxImportDetail.AutoSize = true;
            this.checkBoxImportDetail.Location = new System.Drawing.Point(266, 351);
            this.checkBoxImportDetail.Name = "checkBoxImportDetail";
            this.checkBoxImportDetail.Size = new System.Drawing.Size(132, 16);
            this.checkBoxImportDetail.TabIndex = 50;
            this.checkBoxImportDetail.Text = "录入未匹配清单明细";
            this.checkBoxImportDetail.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.ForeColor = System.Drawing.Color.GreenYellow;
            this.label5.Location = new System.Drawing.Point(347, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(213, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "（“绿色”为系统记忆的项目划分）";
            // 
            // FormCombinationSelectCatalog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(604, 375);
            this.ControlBox = false;
            this.Controls.Add(this.checkBoxImportDetail);
            this.Controls.Add(this.c1ButtonBatchSet);
            this.Controls.Add(this.c1ButtonSelect);
            this.Controls.Add(this.c1ButtonUnSelect);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.panelCatalog);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCombinationSelectCatalog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置项目划分";
            this.Load += new System.EventHandler(this.CombinationSelectCatalog_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelCatalog;
        private Base.CustomControls.C1ButtonExtendCancel buttonCancel;
        private Base.CustomControls.C1ButtonExtendOK buttonOk;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private Base.CustomControls.GradientButton c1ButtonSelect;
        private Base.CustomControls.GradientButton c1ButtonUnSelect;
        private Base.CustomControls.GradientButton c1ButtonBatchSet;
        private System.Windows.Forms.CheckBox checkBoxImportDetail;
        private System.Windows.Forms.Label label5;
    }
}
