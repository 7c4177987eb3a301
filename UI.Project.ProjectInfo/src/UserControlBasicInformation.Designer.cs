namespace UI.Project.ProjectInfo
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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlBasicInformation));
			this.panelLeft = new System.Windows.Forms.Panel();
			this.c1ButtonAcrossSet = new C1.Win.C1Input.C1Button();
			this.c1ButtonMaterialLibSet = new C1.Win.C1Input.C1Button();
			this.c1ButtonProjectConfig = new C1.Win.C1Input.C1Button();
			this.c1ButtonConstructionScale = new C1.Win.C1Input.C1Button();
			this.c1ButtonTechEcnomicIndex = new C1.Win.C1Input.C1Button();
			this.c1ButtonIntroduce = new C1.Win.C1Input.C1Button();
			this.c1ButtonCover = new C1.Win.C1Input.C1Button();
			this.c1ButtonEarthRate = new C1.Win.C1Input.C1Button();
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
			this.panelLeft.Controls.Add(this.c1ButtonAcrossSet);
			this.panelLeft.Controls.Add(this.c1ButtonMaterialLibSet);
			this.panelLeft.Controls.Add(this.c1ButtonProjectConfig);
			this.panelLeft.Controls.Add(this.c1ButtonConstructionScale);
			this.panelLeft.Controls.Add(this.c1ButtonTechEcnomicIndex);
			this.panelLeft.Controls.Add(this.c1ButtonIntroduce);
			this.panelLeft.Controls.Add(this.c1ButtonCover);
			this.panelLeft.Controls.Add(this.c1ButtonEarthRate);
			this.panelLeft.Controls.Add(this.c1ButtonTransportRate);
			this.panelLeft.Controls.Add(this.c1ButtonFeeRate);
			this.panelLeft.Controls.Add(this.c1ButtonBasePara);
			this.panelLeft.Location = new System.Drawing.Point(0, 3);
			this.panelLeft.MaximumSize = new System.Drawing.Size(224, 625);
			this.panelLeft.MinimumSize = new System.Drawing.Size(224, 0);
			this.panelLeft.Name = "panelLeft";
			this.panelLeft.Size = new System.Drawing.Size(224, 625);
			this.panelLeft.TabIndex = 0;
			// 
			// c1ButtonAcrossSet
			// 
			this.c1ButtonAcrossSet.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonAcrossSet.Image")));
			this.c1ButtonAcrossSet.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.c1ButtonAcrossSet.Location = new System.Drawing.Point(29, 522);
			this.c1ButtonAcrossSet.Name = "c1ButtonAcrossSet";
			this.c1ButtonAcrossSet.Size = new System.Drawing.Size(164, 38);
			this.c1ButtonAcrossSet.TabIndex = 18;
			this.c1ButtonAcrossSet.Text = "跨越设置";
			this.c1ButtonAcrossSet.UseVisualStyleBackColor = true;
			this.c1ButtonAcrossSet.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonAcrossSet.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonAcrossSet.Click += new System.EventHandler(this.c1ButtonAcrossSet_Click);
			// 
			// c1ButtonMaterialLibSet
			// 
			this.c1ButtonMaterialLibSet.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonMaterialLibSet.Image")));
			this.c1ButtonMaterialLibSet.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.c1ButtonMaterialLibSet.Location = new System.Drawing.Point(29, 472);
			this.c1ButtonMaterialLibSet.Name = "c1ButtonMaterialLibSet";
			this.c1ButtonMaterialLibSet.Size = new System.Drawing.Size(164, 38);
			this.c1ButtonMaterialLibSet.TabIndex = 18;
			this.c1ButtonMaterialLibSet.Text = "材料库设置";
			this.c1ButtonMaterialLibSet.UseVisualStyleBackColor = true;
			this.c1ButtonMaterialLibSet.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonMaterialLibSet.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonMaterialLibSet.Click += new System.EventHandler(this.c1ButtonMaterialLibSet_Click);
			// 
			// c1ButtonProjectConfig
			// 
			this.c1ButtonProjectConfig.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonProjectConfig.Image")));
			this.c1ButtonProjectConfig.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.c1ButtonProjectConfig.Location = new System.Drawing.Point(29, 422);
			this.c1ButtonProjectConfig.Name = "c1ButtonProjectConfig";
			this.c1ButtonProjectConfig.Size = new System.Drawing.Size(164, 38);
			this.c1ButtonProjectConfig.TabIndex = 17;
			this.c1ButtonProjectConfig.Text = "工程选项";
			this.c1ButtonProjectConfig.UseVisualStyleBackColor = true;
			this.c1ButtonProjectConfig.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonProjectConfig.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonProjectConfig.Click += new System.EventHandler(this.c1ButtonProjectConfig_Click);
			// 
			// c1ButtonConstructionScale
			// 
			this.c1ButtonConstructionScale.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonConstructionScale.Image")));
			this.c1ButtonConstructionScale.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.c1ButtonConstructionScale.Location = new System.Drawing.Point(29, 372);
			this.c1ButtonConstructionScale.Name = "c1ButtonConstructionScale";
			this.c1ButtonConstructionScale.Size = new System.Drawing.Size(164, 38);
			this.c1ButtonConstructionScale.TabIndex = 16;
			this.c1ButtonConstructionScale.Text = "建设规模";
			this.c1ButtonConstructionScale.UseVisualStyleBackColor = true;
			this.c1ButtonConstructionScale.Visible = false;
			this.c1ButtonConstructionScale.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonConstructionScale.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonConstructionScale.Click += new System.EventHandler(this.c1ButtonConstructionScale_Click);
			// 
			// c1ButtonTechEcnomicIndex
			// 
			this.c1ButtonTechEcnomicIndex.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonTechEcnomicIndex.Image")));
			this.c1ButtonTechEcnomicIndex.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.c1ButtonTechEcnomicIndex.Location = new System.Drawing.Point(29, 322);
			this.c1ButtonTechEcnomicIndex.Name = "c1ButtonTechEcnomicIndex";
			this.c1ButtonTechEcnomicIndex.Size = new System.Drawing.Size(164, 38);
			this.c1ButtonTechEcnomicIndex.TabIndex = 15;
			this.c1ButtonTechEcnomicIndex.Text = "技术经济指标";
			this.c1ButtonTechEcnomicIndex.UseVisualStyleBackColor = true;
			this.c1ButtonTechEcnomicIndex.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonTechEcnomicIndex.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonTechEcnomicIndex.Click += new System.EventHandler(this.c1ButtonTechEcnomicIndex_Click);
			// 
			// c1ButtonIntroduce
			// 
			this.c1ButtonIntroduce.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonIntroduce.Image")));
			this.c1ButtonIntroduce.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.c1ButtonIntroduce.Location = new System.Drawing.Point(29, 272);
			this.c1ButtonIntroduce.Name = "c1ButtonIntroduce";
			this.c1ButtonIntroduce.Size = new System.Drawing.Size(164, 38);
			this.c1ButtonIntroduce.TabIndex = 14;
			this.c1ButtonIntroduce.Text = "编制说明";
			this.c1ButtonIntroduce.UseVisualStyleBackColor = true;
			this.c1ButtonIntroduce.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonIntroduce.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonIntroduce.Click += new System.EventHandler(this.c1ButtonIntroduce_Click);
			// 
			// c1ButtonCover
			// 
			this.c1ButtonCover.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonCover.Image")));
			this.c1ButtonCover.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.c1ButtonCover.Location = new System.Drawing.Point(29, 222);
			this.c1ButtonCover.Name = "c1ButtonCover";
			this.c1ButtonCover.Size = new System.Drawing.Size(164, 38);
			this.c1ButtonCover.TabIndex = 13;
			this.c1ButtonCover.Text = "封 面";
			this.c1ButtonCover.UseVisualStyleBackColor = true;
			this.c1ButtonCover.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonCover.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonCover.Click += new System.EventHandler(this.c1ButtonCover_Click);
			// 
			// c1ButtonEarthRate
			// 
			this.c1ButtonEarthRate.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonEarthRate.Image")));
			this.c1ButtonEarthRate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.c1ButtonEarthRate.Location = new System.Drawing.Point(29, 172);
			this.c1ButtonEarthRate.Name = "c1ButtonEarthRate";
			this.c1ButtonEarthRate.Size = new System.Drawing.Size(164, 38);
			this.c1ButtonEarthRate.TabIndex = 12;
			this.c1ButtonEarthRate.Text = "土方参数";
			this.c1ButtonEarthRate.UseVisualStyleBackColor = true;
			this.c1ButtonEarthRate.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonEarthRate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
			this.c1ButtonEarthRate.Click += new System.EventHandler(this.c1ButtonEarthRate_Click);
			// 
			// c1ButtonTransportRate
			// 
			this.c1ButtonTransportRate.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonTransportRate.Image")));
			this.c1ButtonTransportRate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.c1ButtonTransportRate.Location = new System.Drawing.Point(29, 122);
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
			this.c1ButtonFeeRate.Location = new System.Drawing.Point(29, 72);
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
			this.panelRight.Location = new System.Drawing.Point(224, 3);
			this.panelRight.Name = "panelRight";
			this.panelRight.Size = new System.Drawing.Size(559, 626);
			this.panelRight.TabIndex = 1;
			// 
			// UserControlBasicInformation
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelLeft);
			this.Controls.Add(this.panelRight);
			this.Name = "UserControlBasicInformation";
			this.Size = new System.Drawing.Size(783, 632);
			this.Load += new System.EventHandler(this.UserControlBasicInformation_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.UserControlBasicInformation_Paint);
			this.Leave += new System.EventHandler(this.UserControlBasicInformation_Leave);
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
		private C1.Win.C1Input.C1Button c1ButtonCover;
		private C1.Win.C1Input.C1Button c1ButtonEarthRate;
		private C1.Win.C1Input.C1Button c1ButtonTechEcnomicIndex;
		private C1.Win.C1Input.C1Button c1ButtonIntroduce;
		private C1.Win.C1Input.C1Button c1ButtonConstructionScale;
		private C1.Win.C1Input.C1Button c1ButtonProjectConfig;
		private C1.Win.C1Input.C1Button c1ButtonMaterialLibSet;
		private C1.Win.C1Input.C1Button c1ButtonAcrossSet;
	}
}
