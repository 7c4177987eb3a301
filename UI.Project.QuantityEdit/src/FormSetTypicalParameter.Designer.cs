namespace UI.Project.QuantityEdit
{
    partial class FormSetTypicalParameter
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
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetTypicalParameter));
            this.panelMenu = new System.Windows.Forms.Panel();
            this.flowLayoutPanelMenu = new System.Windows.Forms.FlowLayoutPanel();
            this.c1ButtonAddSibling = new Base.CustomControls.GradientButton();
            this.panelData = new System.Windows.Forms.Panel();
            this.panelMenu.SuspendLayout();
            this.flowLayoutPanelMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMenu
            // 
            this.panelMenu.Controls.Add(this.flowLayoutPanelMenu);
            this.panelMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMenu.Location = new System.Drawing.Point(0, 0);
            this.panelMenu.Name = "panelMenu";
            this.panelMenu.Size = new System.Drawing.Size(1016, 32);
            this.panelMenu.TabIndex = 7;
            // 
            // flowLayoutPanelMenu
            // 
            this.flowLayoutPanelMenu.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonAddSibling);
            this.flowLayoutPanelMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelMenu.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelMenu.Name = "flowLayoutPanelMenu";
            this.flowLayoutPanelMenu.Size = new System.Drawing.Size(1016, 29);
            this.flowLayoutPanelMenu.TabIndex = 6;
            // 
            // c1ButtonAddSibling
            // 
            this.c1ButtonAddSibling.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1ButtonAddSibling.GradientColor = System.Drawing.Color.FromArgb(192, 211, 235);
            this.c1ButtonAddSibling.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonAddSibling.Location = new System.Drawing.Point(3, 3);
            this.c1ButtonAddSibling.Name = "c1ButtonAddSibling";
            this.c1ButtonAddSibling.Size = new System.Drawing.Size(78, 23);
            this.c1ButtonAddSibling.TabIndex = 9;
            this.c1ButtonAddSibling.Text = "设置数量";
            this.c1ButtonAddSibling.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelData
            // 
            this.panelData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelData.Location = new System.Drawing.Point(0, 32);
            this.panelData.Name = "panelData";
            this.panelData.Size = new System.Drawing.Size(1016, 480);
            this.panelData.TabIndex = 8;
            // 
            // FormSetTypicalParameter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 512);
            this.Controls.Add(this.panelData);
            this.Controls.Add(this.panelMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetTypicalParameter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "技经参数设置";
            this.Load += new System.EventHandler(this.FormSpecialFee_Load);
            this.panelMenu.ResumeLayout(false);
            this.flowLayoutPanelMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelMenu;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelMenu;
        private Base.CustomControls.GradientButton c1ButtonAddSibling;
        private System.Windows.Forms.Panel panelData;
    }
}
