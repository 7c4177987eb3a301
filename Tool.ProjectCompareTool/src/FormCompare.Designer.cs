namespace Tool.ProjectCompareTool
{
    partial class FormCompare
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCompare));
            this.c1StatusBarRemark = new C1.Win.C1Ribbon.C1StatusBar();
            this.ribbonLabel = new C1.Win.C1Ribbon.RibbonLabel();
            this.c1CompareDetail = new C1.Win.C1Command.C1DockingTab();
            this.c1CompareBaseInfo = new C1.Win.C1Command.C1DockingTabPage();
            this.c1CompareCombination = new C1.Win.C1Command.C1DockingTabPage();
            this.c1CompareFeeCollect = new C1.Win.C1Command.C1DockingTabPage();
            this.c1CompareOtherFee = new C1.Win.C1Command.C1DockingTabPage();
            this.c1CompareTotalFee = new C1.Win.C1Command.C1DockingTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.c1StatusBarRemark)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1CompareDetail)).BeginInit();
            this.c1CompareDetail.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1StatusBarRemark
            // 
            this.c1StatusBarRemark.LeftPaneItems.Add(this.ribbonLabel);
            this.c1StatusBarRemark.Location = new System.Drawing.Point(0, 637);
            this.c1StatusBarRemark.Name = "c1StatusBarRemark";
            this.c1StatusBarRemark.Size = new System.Drawing.Size(878, 23);
            // 
            // ribbonLabel
            // 
            this.ribbonLabel.Name = "ribbonLabel";
            this.ribbonLabel.Text = "Label";
            // 
            // c1CompareDetail
            // 
            this.c1CompareDetail.Controls.Add(this.c1CompareBaseInfo);
            this.c1CompareDetail.Controls.Add(this.c1CompareCombination);
            this.c1CompareDetail.Controls.Add(this.c1CompareFeeCollect);
            this.c1CompareDetail.Controls.Add(this.c1CompareOtherFee);
            this.c1CompareDetail.Controls.Add(this.c1CompareTotalFee);
            this.c1CompareDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1CompareDetail.Location = new System.Drawing.Point(0, 0);
            this.c1CompareDetail.Name = "c1CompareDetail";
            this.c1CompareDetail.Size = new System.Drawing.Size(878, 637);
            this.c1CompareDetail.TabIndex = 30;
            this.c1CompareDetail.TabsSpacing = 5;
            this.c1CompareDetail.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
            this.c1CompareDetail.VisualStyle = C1.Win.C1Command.VisualStyle.Custom;
            this.c1CompareDetail.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // c1CompareBaseInfo
            // 
            this.c1CompareBaseInfo.Image = ((System.Drawing.Image)(resources.GetObject("c1CompareBaseInfo.Image")));
            this.c1CompareBaseInfo.Location = new System.Drawing.Point(1, 25);
            this.c1CompareBaseInfo.Name = "c1CompareBaseInfo";
            this.c1CompareBaseInfo.Size = new System.Drawing.Size(876, 611);
            this.c1CompareBaseInfo.TabIndex = 0;
            this.c1CompareBaseInfo.Text = "基本信息";
            // 
            // c1CompareCombination
            // 
            this.c1CompareCombination.Image = ((System.Drawing.Image)(resources.GetObject("c1CompareCombination.Image")));
            this.c1CompareCombination.Location = new System.Drawing.Point(1, 25);
            this.c1CompareCombination.Name = "c1CompareCombination";
            this.c1CompareCombination.Size = new System.Drawing.Size(876, 611);
            this.c1CompareCombination.TabIndex = 1;
            this.c1CompareCombination.Text = "标准设计";
            // 
            // c1CompareFeeCollect
            // 
            this.c1CompareFeeCollect.Image = ((System.Drawing.Image)(resources.GetObject("c1CompareFeeCollect.Image")));
            this.c1CompareFeeCollect.Location = new System.Drawing.Point(1, 25);
            this.c1CompareFeeCollect.Name = "c1CompareFeeCollect";
            this.c1CompareFeeCollect.Size = new System.Drawing.Size(876, 611);
            this.c1CompareFeeCollect.TabIndex = 3;
            this.c1CompareFeeCollect.Text = "取费汇总";
            // 
            // c1CompareOtherFee
            // 
            this.c1CompareOtherFee.Image = ((System.Drawing.Image)(resources.GetObject("c1CompareOtherFee.Image")));
            this.c1CompareOtherFee.Location = new System.Drawing.Point(1, 25);
            this.c1CompareOtherFee.Name = "c1CompareOtherFee";
            this.c1CompareOtherFee.Size = new System.Drawing.Size(876, 611);
            this.c1CompareOtherFee.TabIndex = 4;
            this.c1CompareOtherFee.Text = "其他费用";
            // 
            // c1CompareTotalFee
            // 
            this.c1CompareTotalFee.Image = ((System.Drawing.Image)(resources.GetObject("c1CompareTotalFee.Image")));
            this.c1CompareTotalFee.Location = new System.Drawing.Point(1, 25);
            this.c1CompareTotalFee.Name = "c1CompareTotalFee";
            this.c1CompareTotalFee.Size = new System.Drawing.Size(876, 611);
            this.c1CompareTotalFee.TabIndex = 5;
            this.c1CompareTotalFee.Text = "总算表";
            // 
            // FormCompare
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(878, 660);
            this.Controls.Add(this.c1CompareDetail);
            this.Controls.Add(this.c1StatusBarRemark);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormCompare";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "工程数据对比";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormCompare_FormClosed);
            this.Load += new System.EventHandler(this.FormCompare_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1StatusBarRemark)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1CompareDetail)).EndInit();
            this.c1CompareDetail.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion
        private C1.Win.C1Ribbon.C1StatusBar c1StatusBarRemark;
        private C1.Win.C1Ribbon.RibbonLabel ribbonLabel;
        private C1.Win.C1Command.C1DockingTab c1CompareDetail;
        private C1.Win.C1Command.C1DockingTabPage c1CompareBaseInfo;
        private C1.Win.C1Command.C1DockingTabPage c1CompareCombination;
        private C1.Win.C1Command.C1DockingTabPage c1CompareFeeCollect;
        private C1.Win.C1Command.C1DockingTabPage c1CompareOtherFee;
        private C1.Win.C1Command.C1DockingTabPage c1CompareTotalFee;
    }
}
