namespace Tool.SearchTool
{
    partial class FormSearchQuantity
    {
        /// <summary> 
        /// 必需的設計器變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置) 受控資源則為 true，否則為 false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary>
        /// 設計工具產生的程式碼
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSearchQuantity));
            this.labelContent = new System.Windows.Forms.Label();
            this.c1TextBoxContent = new C1.Win.C1Input.C1TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonSearch = new Base.CustomControls.C1ButtonExtendOK();
            this.panelBottom = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.c1TextBoxContent)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelContent
            // 
            this.labelContent.AutoSize = true;
            this.labelContent.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelContent.Location = new System.Drawing.Point(12, 18);
            this.labelContent.Name = "labelContent";
            this.labelContent.Size = new System.Drawing.Size(65, 12);
            this.labelContent.TabIndex = 0;
            this.labelContent.Text = "查找内容：";
            // 
            // c1TextBoxContent
            // 
            this.c1TextBoxContent.Location = new System.Drawing.Point(83, 14);
            this.c1TextBoxContent.Name = "c1TextBoxContent";
            this.c1TextBoxContent.Size = new System.Drawing.Size(118, 21);
            this.c1TextBoxContent.TabIndex = 1;
            this.c1TextBoxContent.Tag = null;
            this.c1TextBoxContent.KeyUp += new System.Windows.Forms.KeyEventHandler(this.c1TextBoxContent_KeyUp);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel2.Controls.Add(this.buttonSearch);
            this.panel2.Controls.Add(this.labelContent);
            this.panel2.Controls.Add(this.c1TextBoxContent);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(336, 53);
            this.panel2.TabIndex = 3;
            // 
            // buttonSearch
            // 
            this.buttonSearch.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonSearch.Image = ((System.Drawing.Image)(resources.GetObject("buttonSearch.Image")));
            this.buttonSearch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSearch.Location = new System.Drawing.Point(212, 13);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(56, 21);
            this.buttonSearch.TabIndex = 13;
            this.buttonSearch.Text = "搜索";
            this.buttonSearch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonSearch.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.White;
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottom.Location = new System.Drawing.Point(0, 53);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(336, 631);
            this.panelBottom.TabIndex = 4;
            // 
            // FormSearchQuantity
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(238)))));
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panel2);
            this.Name = "FormSearchQuantity";
            this.Size = new System.Drawing.Size(336, 684);
            this.Load += new System.EventHandler(this.FormSearchQuantity_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1TextBoxContent)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Label labelContent;
        private C1.Win.C1Input.C1TextBox c1TextBoxContent;
        private System.Windows.Forms.Panel panel2;
        private Base.CustomControls.C1ButtonExtendOK buttonSearch;
        private System.Windows.Forms.Panel panelBottom;
    }
}
