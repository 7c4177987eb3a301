namespace UI.Project.ProjectFee
{
    partial class FormCreateCollectFeeTable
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCreateCollectFeeTable));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxType = new Base.CustomControls.ComboBoxExtend();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.c1ButtonCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.c1ButtonOK = new Base.CustomControls.C1ButtonExtendOK();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "名    称：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "专业类型：";
            // 
            // comboBoxType
            // 
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Location = new System.Drawing.Point(90, 53);
            this.comboBoxType.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(203, 20);
            this.comboBoxType.TabIndex = 2;
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(90, 17);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(203, 21);
            this.textBoxName.TabIndex = 3;
            // 
            // c1ButtonCancel
            // 
            this.c1ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.c1ButtonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonCancel.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonCancel.Image")));
            this.c1ButtonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonCancel.Location = new System.Drawing.Point(197, 91);
            this.c1ButtonCancel.Name = "c1ButtonCancel";
            this.c1ButtonCancel.Size = new System.Drawing.Size(75, 25);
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
            this.c1ButtonOK.Location = new System.Drawing.Point(114, 91);
            this.c1ButtonOK.Name = "c1ButtonOK";
            this.c1ButtonOK.Size = new System.Drawing.Size(75, 25);
            this.c1ButtonOK.TabIndex = 5;
            this.c1ButtonOK.Text = "确定";
            this.c1ButtonOK.UseVisualStyleBackColor = true;
            this.c1ButtonOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonOK.Click += new System.EventHandler(this.c1ButtonOK_Click);
            // 
            // FormCreateCollectFeeTable
            // 
            this.AcceptButton = this.c1ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.c1ButtonCancel;
            this.ClientSize = new System.Drawing.Size(320, 126);
            this.Controls.Add(this.c1ButtonCancel);
            this.Controls.Add(this.c1ButtonOK);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Icon = Base.BaseSetting.SystemPath.FormIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCreateCollectFeeTable";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "新增取费表";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private Base.CustomControls.ComboBoxExtend comboBoxType;
        private System.Windows.Forms.TextBox textBoxName;
        private Base.CustomControls.C1ButtonExtendCancel c1ButtonCancel;
        private Base.CustomControls.C1ButtonExtendOK c1ButtonOK;
    }
}
