using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;

namespace UI.Project.ProjectInfo
{
	public partial class FormNewProjectWizard
	{
		private Panel pnlPage;
		private Panel pnlBottom;
		private Panel panel2;
		private C1.Win.C1Input.C1Button buttonLast;
		private C1.Win.C1Input.C1Button buttonNext;
		private C1.Win.C1Input.C1Button buttonCancel;
		private C1.Win.C1Input.C1Button buttonHelp;
		#region 组件设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNewProjectWizard));
            this.pnlPage = new System.Windows.Forms.Panel();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.buttonHelp = new C1.Win.C1Input.C1Button();
            this.buttonCancel = new C1.Win.C1Input.C1Button();
            this.buttonNext = new C1.Win.C1Input.C1Button();
            this.buttonLast = new C1.Win.C1Input.C1Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPage
            // 
            this.pnlPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlPage.BackColor = System.Drawing.Color.Transparent;
            this.pnlPage.Location = new System.Drawing.Point(0, 0);
            this.pnlPage.Name = "pnlPage";
            this.pnlPage.Size = new System.Drawing.Size(554, 307);
            this.pnlPage.TabIndex = 0;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBottom.BackColor = System.Drawing.Color.Transparent;
            this.pnlBottom.Controls.Add(this.buttonHelp);
            this.pnlBottom.Controls.Add(this.buttonCancel);
            this.pnlBottom.Controls.Add(this.buttonNext);
            this.pnlBottom.Controls.Add(this.buttonLast);
            this.pnlBottom.Controls.Add(this.panel2);
            this.pnlBottom.Location = new System.Drawing.Point(0, 307);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(554, 43);
            this.pnlBottom.TabIndex = 1;
            // 
            // buttonHelp
            // 
            this.buttonHelp.Image = ((System.Drawing.Image)(resources.GetObject("buttonHelp.Image")));
            this.buttonHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonHelp.Location = new System.Drawing.Point(12, 9);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 9;
            this.buttonHelp.Text = "帮助";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonHelp.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new System.Drawing.Point(431, 9);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Image = ((System.Drawing.Image)(resources.GetObject("buttonNext.Image")));
            this.buttonNext.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonNext.Location = new System.Drawing.Point(349, 9);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 6;
            this.buttonNext.Text = "下一步";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonNext.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // buttonLast
            // 
            this.buttonLast.Image = ((System.Drawing.Image)(resources.GetObject("buttonLast.Image")));
            this.buttonLast.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonLast.Location = new System.Drawing.Point(266, 9);
            this.buttonLast.Name = "buttonLast";
            this.buttonLast.Size = new System.Drawing.Size(75, 23);
            this.buttonLast.TabIndex = 5;
            this.buttonLast.Text = "上一步";
            this.buttonLast.UseVisualStyleBackColor = true;
            this.buttonLast.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonLast.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonLast.Click += new System.EventHandler(this.btnLast_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Location = new System.Drawing.Point(3, 2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(545, 1);
            this.panel2.TabIndex = 4;
            // 
            // FormNewProjectWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(554, 350);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlPage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = SystemPath.FormIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(560, 380);
            this.Name = "FormNewProjectWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "新建工程";
            this.Load += new System.EventHandler(this.WizardSheet_Load);
            this.Paint += new PaintEventHandler(FormNewProjectWizard_Paint);
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
