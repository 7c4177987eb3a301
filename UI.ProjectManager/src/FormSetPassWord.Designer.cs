namespace UI.ProjectManager
{
    partial class FormSetPassWord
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetPassWord));
            this.txtPassWord = new System.Windows.Forms.TextBox();
            this.buttonOk = new Base.CustomControls.C1ButtonExtendOK();
            this.buttonCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.chkShowPassWord = new System.Windows.Forms.CheckBox();
            this.c1ButtonExtendClear = new Base.CustomControls.C1ButtonExtendOK();
            this.SuspendLayout();
            // txtPassWord
            this.txtPassWord.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPassWord.Location = new System.Drawing.Point(22, 12);
            this.txtPassWord.MaxLength = 200;
            this.txtPassWord.Name = "txtPassWord";
            this.txtPassWord.PasswordChar = '*';
            this.txtPassWord.Size = new System.Drawing.Size(171, 21);
            this.txtPassWord.TabIndex = 1;
            this.txtPassWord.Tag = "";
            // buttonOk
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonOk.Image = ((System.Drawing.Image)(resources.GetObject("buttonOk.Image")));
            this.buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOk.Location = new System.Drawing.Point(123, 56);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(70, 21);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "确定";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOk.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // buttonCancel
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new System.Drawing.Point(199, 56);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(70, 21);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // chkShowPassWord
            this.chkShowPassWord.AutoSize = true;
            this.chkShowPassWord.Location = new System.Drawing.Point(199, 14);
            this.chkShowPassWord.Name = "chkShowPassWord";
            this.chkShowPassWord.Size = new System.Drawing.Size(72, 16);
            this.chkShowPassWord.TabIndex = 8;
            this.chkShowPassWord.Text = "显示密码";
            this.chkShowPassWord.UseVisualStyleBackColor = true;
            this.chkShowPassWord.Click += new System.EventHandler(this.chkShowPassWord_Click);
            // c1ButtonExtendClear
            this.c1ButtonExtendClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.c1ButtonExtendClear.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendClear.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendClear.Image")));
            this.c1ButtonExtendClear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendClear.Location = new System.Drawing.Point(22, 56);
            this.c1ButtonExtendClear.Name = "c1ButtonExtendClear";
            this.c1ButtonExtendClear.Size = new System.Drawing.Size(95, 21);
            this.c1ButtonExtendClear.TabIndex = 9;
            this.c1ButtonExtendClear.Text = "清除密码";
            this.c1ButtonExtendClear.UseVisualStyleBackColor = true;
            this.c1ButtonExtendClear.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendClear.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendClear.Click += new System.EventHandler(this.c1ButtonExtendClear_Click);
            // FormSetPassWord
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundColor = System.Drawing.Color.White;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(288, 89);
            this.Controls.Add(this.c1ButtonExtendClear);
            this.Controls.Add(this.chkShowPassWord);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.txtPassWord);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetPassWord";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.FormSetPassWord_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormInputDialog_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Base.CustomControls.C1ButtonExtendOK buttonOk;
        private Base.CustomControls.C1ButtonExtendCancel buttonCancel;
        internal System.Windows.Forms.TextBox txtPassWord;
        private System.Windows.Forms.CheckBox chkShowPassWord;
        private Base.CustomControls.C1ButtonExtendOK c1ButtonExtendClear;
    }
}
