namespace UI.Project.ExportExcelForGZ
{
    partial class FormExportExcel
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormExportExcel));
            this.panelLine = new System.Windows.Forms.Panel();
            this.buttonYes = new Base.CustomControls.C1ButtonExtendOK();
            this.panelBaseInfoList = new System.Windows.Forms.Panel();
            this.buttonNo = new Base.CustomControls.C1ButtonExtendCancel();
            this.SuspendLayout();
            // 
            // panelLine
            // 
            this.panelLine.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLine.Location = new System.Drawing.Point(0, 92);
            this.panelLine.Name = "panelLine";
            this.panelLine.Size = new System.Drawing.Size(400, 1);
            this.panelLine.TabIndex = 5;
            // 
            // buttonYes
            // 
            this.buttonYes.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonYes.Image = ((System.Drawing.Image)(resources.GetObject("buttonYes.Image")));
            this.buttonYes.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonYes.Location = new System.Drawing.Point(366, 582);
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Size = new System.Drawing.Size(75, 25);
            this.buttonYes.TabIndex = 11;
            this.buttonYes.Text = " 确定";
            this.buttonYes.UseVisualStyleBackColor = true;
            this.buttonYes.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonYes.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonYes.Click += new System.EventHandler(this.buttonYes_Click);
            // 
            // panelBaseInfoList
            // 
            this.panelBaseInfoList.BackColor = System.Drawing.Color.Transparent;
            this.panelBaseInfoList.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBaseInfoList.Location = new System.Drawing.Point(0, 0);
            this.panelBaseInfoList.Margin = new System.Windows.Forms.Padding(0);
            this.panelBaseInfoList.Name = "panelBaseInfoList";
            this.panelBaseInfoList.Size = new System.Drawing.Size(535, 579);
            this.panelBaseInfoList.TabIndex = 13;
            this.panelBaseInfoList.Paint += new System.Windows.Forms.PaintEventHandler(this.panelMessage_Paint);
            // 
            // buttonNo
            // 
            this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonNo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonNo.Image = ((System.Drawing.Image)(resources.GetObject("buttonNo.Image")));
            this.buttonNo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonNo.Location = new System.Drawing.Point(447, 582);
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Size = new System.Drawing.Size(75, 25);
            this.buttonNo.TabIndex = 12;
            this.buttonNo.Text = " 退出";
            this.buttonNo.UseVisualStyleBackColor = true;
            this.buttonNo.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonNo.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonNo.Click += new System.EventHandler(this.buttonNo_Click);
            // 
            // FormExportExcel
            // 
            this.AcceptButton = this.buttonYes;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(535, 609);
            this.Controls.Add(this.panelBaseInfoList);
            this.Controls.Add(this.buttonNo);
            this.Controls.Add(this.buttonYes);
            this.Controls.Add(this.panelLine);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = Base.BaseSetting.SystemPath.FormIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormExportExcel";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "工程量立项明细表";
            this.ResumeLayout(false);

        }

        #endregion

        private UserControlBaseInfoList userControlBaseInfoInput;
        private System.Windows.Forms.Panel panelLine;
        private Base.CustomControls.C1ButtonExtendOK buttonYes;
        private System.Windows.Forms.Panel panelBaseInfoList;
        private Base.CustomControls.C1ButtonExtendCancel buttonNo;
    }
}
