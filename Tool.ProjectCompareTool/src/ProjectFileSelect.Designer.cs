namespace Tool.ProjectCompareTool
{
    partial class ProjectFileSelect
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectFileSelect));
            this.c1TextBoxRightPath = new C1.Win.C1Input.C1TextBox();
            this.c1ButtonExtendRightBrowser = new Base.CustomControls.C1ButtonExtend();
            this.c1TextBoxleftPath = new C1.Win.C1Input.C1TextBox();
            this.c1ButtonExtendLeftBrower = new Base.CustomControls.C1ButtonExtend();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.c1ButtonExtendOk = new Base.CustomControls.C1ButtonExtendOK();
            this.c1ButtonCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.c1TextBoxRightPath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1TextBoxleftPath)).BeginInit();
            this.SuspendLayout();
            // 
            // c1TextBoxRightPath
            // 
            this.c1TextBoxRightPath.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.c1TextBoxRightPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c1TextBoxRightPath.Location = new System.Drawing.Point(59, 55);
            this.c1TextBoxRightPath.Name = "c1TextBoxRightPath";
            this.c1TextBoxRightPath.Size = new System.Drawing.Size(394, 19);
            this.c1TextBoxRightPath.TabIndex = 42;
            this.c1TextBoxRightPath.Tag = null;
            // 
            // c1ButtonExtendRightBrowser
            // 
            this.c1ButtonExtendRightBrowser.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendRightBrowser.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendRightBrowser.Location = new System.Drawing.Point(459, 55);
            this.c1ButtonExtendRightBrowser.Name = "c1ButtonExtendRightBrowser";
            this.c1ButtonExtendRightBrowser.Size = new System.Drawing.Size(62, 19);
            this.c1ButtonExtendRightBrowser.TabIndex = 41;
            this.c1ButtonExtendRightBrowser.Text = "浏览(右)";
            this.c1ButtonExtendRightBrowser.UseVisualStyleBackColor = true;
            this.c1ButtonExtendRightBrowser.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendRightBrowser.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendRightBrowser.Click += new System.EventHandler(this.c1ButtonExtendRightBrowser_Click);
            // 
            // c1TextBoxleftPath
            // 
            this.c1TextBoxleftPath.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.c1TextBoxleftPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c1TextBoxleftPath.Location = new System.Drawing.Point(59, 17);
            this.c1TextBoxleftPath.Name = "c1TextBoxleftPath";
            this.c1TextBoxleftPath.Size = new System.Drawing.Size(394, 19);
            this.c1TextBoxleftPath.TabIndex = 40;
            this.c1TextBoxleftPath.Tag = null;
            // 
            // c1ButtonExtendLeftBrower
            // 
            this.c1ButtonExtendLeftBrower.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendLeftBrower.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendLeftBrower.Location = new System.Drawing.Point(459, 17);
            this.c1ButtonExtendLeftBrower.Name = "c1ButtonExtendLeftBrower";
            this.c1ButtonExtendLeftBrower.Size = new System.Drawing.Size(62, 19);
            this.c1ButtonExtendLeftBrower.TabIndex = 39;
            this.c1ButtonExtendLeftBrower.Text = "浏览(左)";
            this.c1ButtonExtendLeftBrower.UseVisualStyleBackColor = true;
            this.c1ButtonExtendLeftBrower.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendLeftBrower.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendLeftBrower.Click += new System.EventHandler(this.c1ButtonExtendLeftBrower_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 12);
            this.label1.TabIndex = 43;
            this.label1.Text = "路径A：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 12);
            this.label2.TabIndex = 44;
            this.label2.Text = "路径B：";
            // 
            // c1ButtonExtendOk
            // 
            this.c1ButtonExtendOk.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendOk.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendOk.Image")));
            this.c1ButtonExtendOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendOk.Location = new System.Drawing.Point(365, 91);
            this.c1ButtonExtendOk.Name = "c1ButtonExtendOk";
            this.c1ButtonExtendOk.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonExtendOk.TabIndex = 46;
            this.c1ButtonExtendOk.Text = "确定";
            this.c1ButtonExtendOk.UseVisualStyleBackColor = true;
            this.c1ButtonExtendOk.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendOk.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendOk.Click += new System.EventHandler(this.c1ButtonExtendOk_Click);
            // 
            // c1ButtonCancel
            // 
            this.c1ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.c1ButtonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonCancel.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonCancel.Image")));
            this.c1ButtonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonCancel.Location = new System.Drawing.Point(446, 91);
            this.c1ButtonCancel.Name = "c1ButtonCancel";
            this.c1ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonCancel.TabIndex = 45;
            this.c1ButtonCancel.Text = "取消";
            this.c1ButtonCancel.UseVisualStyleBackColor = true;
            this.c1ButtonCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonCancel.Click += new System.EventHandler(this.c1ButtonCancel_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.CheckFileExists = false;
            this.openFileDialog.FileName = "openFileDialog";
            this.openFileDialog.Multiselect = true;
            // 
            // ProjectFileSelect
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(533, 131);
            this.Controls.Add(this.c1ButtonExtendOk);
            this.Controls.Add(this.c1ButtonCancel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.c1TextBoxRightPath);
            this.Controls.Add(this.c1ButtonExtendRightBrowser);
            this.Controls.Add(this.c1TextBoxleftPath);
            this.Controls.Add(this.c1ButtonExtendLeftBrower);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProjectFileSelect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "选择工程或工程文件夹";
            this.Load += new System.EventHandler(this.ProjectFileSelect_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.ProjectFileSelect_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.ProjectFileSelect_DragEnter);
            ((System.ComponentModel.ISupportInitialize)(this.c1TextBoxRightPath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1TextBoxleftPath)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private C1.Win.C1Input.C1TextBox c1TextBoxRightPath;
        private Base.CustomControls.C1ButtonExtend c1ButtonExtendRightBrowser;
        private C1.Win.C1Input.C1TextBox c1TextBoxleftPath;
        private Base.CustomControls.C1ButtonExtend c1ButtonExtendLeftBrower;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private Base.CustomControls.C1ButtonExtendOK c1ButtonExtendOk;
        private Base.CustomControls.C1ButtonExtendCancel c1ButtonCancel;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
