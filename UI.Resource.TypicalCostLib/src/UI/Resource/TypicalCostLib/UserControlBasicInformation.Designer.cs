namespace UI.Resource.TypicalCostLib
{
    partial class UserControlBasicInformation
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlBasicInformation));
            this.panelLeft = new System.Windows.Forms.Panel();
            this.c1ButtonTransportRate = new C1.Win.C1Input.C1Button();
            this.c1ButtonFeeRate = new C1.Win.C1Input.C1Button();
            this.c1ButtonBasePara = new C1.Win.C1Input.C1Button();
            this.panelRight = new System.Windows.Forms.Panel();
            this.panelLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLeft
            // 
            this.panelLeft.BackColor = System.Drawing.Color.Transparent;
            this.panelLeft.Controls.Add(this.c1ButtonTransportRate);
            this.panelLeft.Controls.Add(this.c1ButtonFeeRate);
            this.panelLeft.Controls.Add(this.c1ButtonBasePara);
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(0, 0);
            this.panelLeft.MaximumSize = new System.Drawing.Size(224, 520);
            this.panelLeft.MinimumSize = new System.Drawing.Size(224, 520);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(224, 520);
            this.panelLeft.TabIndex = 0;
            // 
            // c1ButtonTransportRate
            // 
            this.c1ButtonTransportRate.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonTransportRate.Image")));
            this.c1ButtonTransportRate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonTransportRate.Location = new System.Drawing.Point(29, 134);
            this.c1ButtonTransportRate.Name = "c1ButtonTransportRate";
            this.c1ButtonTransportRate.Size = new System.Drawing.Size(164, 38);
            this.c1ButtonTransportRate.TabIndex = 11;
            this.c1ButtonTransportRate.Text = "运输参数";
            this.c1ButtonTransportRate.UseVisualStyleBackColor = true;
            this.c1ButtonTransportRate.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonTransportRate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonTransportRate.Click += new System.EventHandler(this.c1ButtonTransportRate_Click);
            // 
            // c1ButtonFeeRate
            // 
            this.c1ButtonFeeRate.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonFeeRate.Image")));
            this.c1ButtonFeeRate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonFeeRate.Location = new System.Drawing.Point(29, 78);
            this.c1ButtonFeeRate.Name = "c1ButtonFeeRate";
            this.c1ButtonFeeRate.Size = new System.Drawing.Size(164, 38);
            this.c1ButtonFeeRate.TabIndex = 10;
            this.c1ButtonFeeRate.Text = "价差调整";
            this.c1ButtonFeeRate.UseVisualStyleBackColor = true;
            this.c1ButtonFeeRate.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonFeeRate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonFeeRate.Click += new System.EventHandler(this.c1ButtonFeeRate_Click);
            // 
            // c1ButtonBasePara
            // 
            this.c1ButtonBasePara.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonBasePara.Image")));
            this.c1ButtonBasePara.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonBasePara.Location = new System.Drawing.Point(29, 22);
            this.c1ButtonBasePara.Name = "c1ButtonBasePara";
            this.c1ButtonBasePara.Size = new System.Drawing.Size(164, 38);
            this.c1ButtonBasePara.TabIndex = 9;
            this.c1ButtonBasePara.Text = "基本参数";
            this.c1ButtonBasePara.UseVisualStyleBackColor = true;
            this.c1ButtonBasePara.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonBasePara.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonBasePara.Click += new System.EventHandler(this.c1ButtonBasePara_Click);
            // 
            // panelRight
            // 
            this.panelRight.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelRight.AutoScroll = true;
            this.panelRight.BackColor = System.Drawing.Color.Transparent;
            this.panelRight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelRight.Location = new System.Drawing.Point(224, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(559, 520);
            this.panelRight.TabIndex = 1;
            // 
            // UserControlBasicInformation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.panelLeft);
            this.Name = "UserControlBasicInformation";
            this.Size = new System.Drawing.Size(783, 520);
            this.Load += new System.EventHandler(this.UserControlBasicInformation_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.UserControlBasicInformation_Paint);
            this.Resize += new System.EventHandler(this.UserControlBasicInformation_Resize);
            this.panelLeft.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelLeft;
        private System.Windows.Forms.Panel panelRight;
        private C1.Win.C1Input.C1Button c1ButtonTransportRate;
        private C1.Win.C1Input.C1Button c1ButtonFeeRate;
        private C1.Win.C1Input.C1Button c1ButtonBasePara;
    }
}
