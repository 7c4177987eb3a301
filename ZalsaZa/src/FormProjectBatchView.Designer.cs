using C1.Win.C1Command;
namespace ZalsaZa
{
    partial class FormProjectBatchView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProjectBatchView));
            this.c1DockingTabPageReport = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPageModelSet = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPageMaterial = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPageBaseInfo = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabBatchView = new C1.Win.C1Command.C1DockingTab();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabBatchView)).BeginInit();
            this.c1DockingTabBatchView.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1DockingTabPageReport
            // 
            this.c1DockingTabPageReport.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageReport.Image")));
            this.c1DockingTabPageReport.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageReport.Name = "c1DockingTabPageReport";
            this.c1DockingTabPageReport.Size = new System.Drawing.Size(852, 367);
            this.c1DockingTabPageReport.TabIndex = 11;
            this.c1DockingTabPageReport.Text = "文件输出";
            // 
            // c1DockingTabPageModelSet
            // 
            this.c1DockingTabPageModelSet.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageModelSet.Image")));
            this.c1DockingTabPageModelSet.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageModelSet.Name = "c1DockingTabPageModelSet";
            this.c1DockingTabPageModelSet.Size = new System.Drawing.Size(852, 367);
            this.c1DockingTabPageModelSet.TabIndex = 2;
            this.c1DockingTabPageModelSet.Text = "模板设置";
            // 
            // c1DockingTabPageMaterial
            // 
            this.c1DockingTabPageMaterial.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageMaterial.Image")));
            this.c1DockingTabPageMaterial.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageMaterial.Name = "c1DockingTabPageMaterial";
            this.c1DockingTabPageMaterial.Size = new System.Drawing.Size(852, 367);
            this.c1DockingTabPageMaterial.TabIndex = 1;
            this.c1DockingTabPageMaterial.Text = "物资汇总";
            // 
            // c1DockingTabPageBaseInfo
            // 
            this.c1DockingTabPageBaseInfo.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageBaseInfo.Image")));
            this.c1DockingTabPageBaseInfo.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageBaseInfo.Name = "c1DockingTabPageBaseInfo";
            this.c1DockingTabPageBaseInfo.Size = new System.Drawing.Size(852, 367);
            this.c1DockingTabPageBaseInfo.TabIndex = 0;
            this.c1DockingTabPageBaseInfo.Text = "基本信息";
            // 
            // c1DockingTabBatchView
            // 
            this.c1DockingTabBatchView.Controls.Add(this.c1DockingTabPageBaseInfo);
            this.c1DockingTabBatchView.Controls.Add(this.c1DockingTabPageMaterial);
            this.c1DockingTabBatchView.Controls.Add(this.c1DockingTabPageModelSet);
            this.c1DockingTabBatchView.Controls.Add(this.c1DockingTabPageReport);
            this.c1DockingTabBatchView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTabBatchView.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTabBatchView.Name = "c1DockingTabBatchView";
            this.c1DockingTabBatchView.Size = new System.Drawing.Size(854, 393);
            this.c1DockingTabBatchView.TabIndex = 1;
            this.c1DockingTabBatchView.TabsSpacing = 5;
            this.c1DockingTabBatchView.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
            this.c1DockingTabBatchView.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTabBatchView.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTabBatchView.SelectedIndexChanged += new System.EventHandler(this.c1DockingTabBatchView_SelectedIndexChanged);
            // 
            // FormProjectBatchView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(854, 393);
            this.Controls.Add(this.c1DockingTabBatchView);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormProjectBatchView";
            this.Text = "批次文件管理";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormProjectBatchView_FormClosing);
            this.Load += new System.EventHandler(this.FormProjectBatchView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabBatchView)).EndInit();
            this.c1DockingTabBatchView.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
