namespace Tool.SearchTool
{
    partial class FormSearchManager
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSearchManager));
            this.c1DockingTab = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPageBatch = new C1.Win.C1Command.C1DockingTabPage();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.imageListHide = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab)).BeginInit();
            this.c1DockingTab.SuspendLayout();
            this.c1DockingTabPageBatch.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1DockingTab
            // 
            this.c1DockingTab.Controls.Add(this.c1DockingTabPageBatch);
            this.c1DockingTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTab.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTab.Name = "c1DockingTab";
            this.c1DockingTab.Size = new System.Drawing.Size(971, 694);
            this.c1DockingTab.TabIndex = 3;
            this.c1DockingTab.TabsSpacing = 5;
            this.c1DockingTab.TabStyle = C1.Win.C1Command.TabStyleEnum.TabStyleWinXPExplorerLikeNoBorder;
            this.c1DockingTab.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTab.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // c1DockingTabPageBatch
            // 
            this.c1DockingTabPageBatch.Controls.Add(this.panelBottom);
            this.c1DockingTabPageBatch.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageBatch.Image")));
            this.c1DockingTabPageBatch.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageBatch.Name = "c1DockingTabPageBatch";
            this.c1DockingTabPageBatch.Size = new System.Drawing.Size(969, 668);
            this.c1DockingTabPageBatch.TabIndex = 6;
            this.c1DockingTabPageBatch.Text = "工程搜索";
            // 
            // panelBottom
            // 
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottom.Location = new System.Drawing.Point(0, 0);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(969, 668);
            this.panelBottom.TabIndex = 4;
            // 
            // imageListHide
            // 
            this.imageListHide.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListHide.ImageStream")));
            this.imageListHide.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListHide.Images.SetKeyName(0, "16-16-上一页.png");
            this.imageListHide.Images.SetKeyName(1, "16-16-下一页.png");
            // 
            // FormSearchManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(971, 694);
            this.Controls.Add(this.c1DockingTab);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormSearchManager";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "工程搜索";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormSearchManager_FormClosed);
            this.Load += new System.EventHandler(this.FormSearchManager_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab)).EndInit();
            this.c1DockingTab.ResumeLayout(false);
            this.c1DockingTabPageBatch.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private C1.Win.C1Command.C1DockingTab c1DockingTab;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageBatch;
        private System.Windows.Forms.ImageList imageListHide;
        private System.Windows.Forms.Panel panelBottom;
    }
}
