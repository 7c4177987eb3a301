namespace UI.Project.QuantityEdit
{
    partial class FormSetBillCodeOrderType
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetBillCodeOrderType));
            this.radioButtonQuantityEdit = new System.Windows.Forms.RadioButton();
            this.radioButtonCombin = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.c1ButtonCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.c1ButtonOK = new Base.CustomControls.C1ButtonExtendOK();
            this.radioButtonNotReFreshBillCode = new System.Windows.Forms.RadioButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButtonQuantityEdit
            // 
            this.radioButtonQuantityEdit.AutoSize = true;
            this.radioButtonQuantityEdit.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.radioButtonQuantityEdit.Location = new System.Drawing.Point(15, 15);
            this.radioButtonQuantityEdit.Name = "radioButtonQuantityEdit";
            this.radioButtonQuantityEdit.Size = new System.Drawing.Size(244, 16);
            this.radioButtonQuantityEdit.TabIndex = 0;
            this.radioButtonQuantityEdit.TabStop = true;
            this.radioButtonQuantityEdit.Text = "按照“工程量编辑”界面清单顺序编码";
            this.radioButtonQuantityEdit.UseVisualStyleBackColor = true;
            // 
            // radioButtonCombin
            // 
            this.radioButtonCombin.AutoSize = true;
            this.radioButtonCombin.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.radioButtonCombin.Location = new System.Drawing.Point(15, 74);
            this.radioButtonCombin.Name = "radioButtonCombin";
            this.radioButtonCombin.Size = new System.Drawing.Size(257, 16);
            this.radioButtonCombin.TabIndex = 1;
            this.radioButtonCombin.TabStop = true;
            this.radioButtonCombin.Text = "按照“标准设计录入”界面清单顺序编码";
            this.radioButtonCombin.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(33, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(358, 30);
            this.label1.TabIndex = 2;
            this.label1.Text = "说明：所有包含相同固定码的清单顺序码按照“建筑-安装-拆除”       下的项目划分顺序排序";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(33, 93);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(344, 34);
            this.label2.TabIndex = 3;
            this.label2.Text = "说明：所有包含相同固定码的清单顺序码按照标准设计录入界面       的清单所展现的顺序排序";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(238)))));
            this.panel1.Controls.Add(this.radioButtonNotReFreshBillCode);
            this.panel1.Controls.Add(this.radioButtonQuantityEdit);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.radioButtonCombin);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(417, 170);
            this.panel1.TabIndex = 4;
            // 
            // c1ButtonCancel
            // 
            this.c1ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.c1ButtonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonCancel.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonCancel.Image")));
            this.c1ButtonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonCancel.Location = new System.Drawing.Point(304, 180);
            this.c1ButtonCancel.Name = "c1ButtonCancel";
            this.c1ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonCancel.TabIndex = 6;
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
            this.c1ButtonOK.Location = new System.Drawing.Point(221, 180);
            this.c1ButtonOK.Name = "c1ButtonOK";
            this.c1ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonOK.TabIndex = 5;
            this.c1ButtonOK.Text = "确定";
            this.c1ButtonOK.UseVisualStyleBackColor = true;
            this.c1ButtonOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonOK.Click += new System.EventHandler(this.c1ButtonOK_Click);
            // 
            // radioButtonNotReFreshBillCode
            // 
            this.radioButtonNotReFreshBillCode.AutoSize = true;
            this.radioButtonNotReFreshBillCode.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.radioButtonNotReFreshBillCode.Location = new System.Drawing.Point(15, 133);
            this.radioButtonNotReFreshBillCode.Name = "radioButtonNotReFreshBillCode";
            this.radioButtonNotReFreshBillCode.Size = new System.Drawing.Size(140, 16);
            this.radioButtonNotReFreshBillCode.TabIndex = 4;
            this.radioButtonNotReFreshBillCode.TabStop = true;
            this.radioButtonNotReFreshBillCode.Text = "不进行自动编码排序";
            this.radioButtonNotReFreshBillCode.UseVisualStyleBackColor = true;
            // 
            // FormSetBillCodeOrderType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 216);
            this.Controls.Add(this.c1ButtonCancel);
            this.Controls.Add(this.c1ButtonOK);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetBillCodeOrderType";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "设置清单顺序码";
            this.Load += new System.EventHandler(this.FormSetBillCodeOrderType_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.RadioButton radioButtonQuantityEdit;
        private System.Windows.Forms.RadioButton radioButtonCombin;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private Base.CustomControls.C1ButtonExtendCancel c1ButtonCancel;
        private Base.CustomControls.C1ButtonExtendOK c1ButtonOK;
        private System.Windows.Forms.RadioButton radioButtonNotReFreshBillCode;
    }
}
