namespace Tool.GraphicsCalculateTool
{
    partial class FormGraphicsCalculator
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormGraphicsCalculator));
            this.txtResult = new System.Windows.Forms.TextBox();
            this.lbResult = new System.Windows.Forms.Label();
            this.rtxtFormula = new System.Windows.Forms.RichTextBox();
            this.txtPictureCount = new System.Windows.Forms.TextBox();
            this.lbFormula = new System.Windows.Forms.Label();
            this.lbPictureCount = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.panelDescribtion = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.c1btnCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.c1btnOK = new Base.CustomControls.C1ButtonExtendOK();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtResult
            // 
            this.txtResult.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(255)))));
            this.txtResult.Location = new System.Drawing.Point(71, 119);
            this.txtResult.Name = "txtResult";
            this.txtResult.Size = new System.Drawing.Size(105, 21);
            this.txtResult.TabIndex = 4;
            // 
            // lbResult
            // 
            this.lbResult.AutoSize = true;
            this.lbResult.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbResult.Location = new System.Drawing.Point(5, 124);
            this.lbResult.Name = "lbResult";
            this.lbResult.Size = new System.Drawing.Size(59, 12);
            this.lbResult.TabIndex = 3;
            this.lbResult.Text = "计算结果:";
            // 
            // rtxtFormula
            // 
            this.rtxtFormula.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(255)))));
            this.rtxtFormula.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rtxtFormula.Location = new System.Drawing.Point(5, 52);
            this.rtxtFormula.Name = "rtxtFormula";
            this.rtxtFormula.Size = new System.Drawing.Size(436, 55);
            this.rtxtFormula.TabIndex = 2;
            this.rtxtFormula.Text = "";
            // 
            // txtPictureCount
            // 
            this.txtPictureCount.Location = new System.Drawing.Point(71, 8);
            this.txtPictureCount.MaxLength = 20;
            this.txtPictureCount.Name = "txtPictureCount";
            this.txtPictureCount.Size = new System.Drawing.Size(107, 21);
            this.txtPictureCount.TabIndex = 1;
            this.txtPictureCount.TextChanged += new System.EventHandler(this.txtPictureCount_TextChanged);
            this.txtPictureCount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPictureCount_KeyPress);
            // 
            // lbFormula
            // 
            this.lbFormula.AutoSize = true;
            this.lbFormula.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbFormula.Location = new System.Drawing.Point(3, 37);
            this.lbFormula.Name = "lbFormula";
            this.lbFormula.Size = new System.Drawing.Size(35, 12);
            this.lbFormula.TabIndex = 0;
            this.lbFormula.Text = "公式:";
            // 
            // lbPictureCount
            // 
            this.lbPictureCount.AutoSize = true;
            this.lbPictureCount.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbPictureCount.Location = new System.Drawing.Point(2, 11);
            this.lbPictureCount.Name = "lbPictureCount";
            this.lbPictureCount.Size = new System.Drawing.Size(59, 12);
            this.lbPictureCount.TabIndex = 0;
            this.lbPictureCount.Text = "图片个数:";
            // 
            // splitContainer1
            // 
            this.splitContainer1.AccessibleRole = System.Windows.Forms.AccessibleRole.Separator;
            this.splitContainer1.Location = new System.Drawing.Point(0, 5);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.c1btnCancel);
            this.splitContainer1.Panel2.Controls.Add(this.c1btnOK);
            this.splitContainer1.Panel2.Controls.Add(this.groupBox1);
            this.splitContainer1.Size = new System.Drawing.Size(674, 383);
            this.splitContainer1.SplitterDistance = 335;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 1;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer2.Size = new System.Drawing.Size(674, 335);
            this.splitContainer2.SplitterDistance = 217;
            this.splitContainer2.TabIndex = 2;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.panelDescribtion);
            this.splitContainer3.Panel1.Controls.Add(this.pictureBox1);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.txtResult);
            this.splitContainer3.Panel2.Controls.Add(this.lbResult);
            this.splitContainer3.Panel2.Controls.Add(this.rtxtFormula);
            this.splitContainer3.Panel2.Controls.Add(this.txtPictureCount);
            this.splitContainer3.Panel2.Controls.Add(this.lbFormula);
            this.splitContainer3.Panel2.Controls.Add(this.lbPictureCount);
            this.splitContainer3.Size = new System.Drawing.Size(453, 335);
            this.splitContainer3.SplitterDistance = 178;
            this.splitContainer3.SplitterWidth = 1;
            this.splitContainer3.TabIndex = 0;
            // 
            // panelDescribtion
            // 
            this.panelDescribtion.Location = new System.Drawing.Point(4, 1);
            this.panelDescribtion.Name = "panelDescribtion";
            this.panelDescribtion.Size = new System.Drawing.Size(260, 177);
            this.panelDescribtion.TabIndex = 2;
            // 
            // pictureBox1
            // 
            this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox1.Location = new System.Drawing.Point(269, 1);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(180, 177);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // c1btnCancel
            // 
            this.c1btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.c1btnCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("c1btnCancel.Image")));
            this.c1btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1btnCancel.Location = new System.Drawing.Point(586, 9);
            this.c1btnCancel.Name = "c1btnCancel";
            this.c1btnCancel.Size = new System.Drawing.Size(75, 23);
            this.c1btnCancel.TabIndex = 10;
            this.c1btnCancel.Text = "  取消";
            this.c1btnCancel.UseVisualStyleBackColor = true;
            this.c1btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1btnCancel.Click += new System.EventHandler(this.c1Button_cancel_Click);
            // 
            // c1btnOK
            // 
            this.c1btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.c1btnOK.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1btnOK.Image = ((System.Drawing.Image)(resources.GetObject("c1btnOK.Image")));
            this.c1btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1btnOK.Location = new System.Drawing.Point(506, 9);
            this.c1btnOK.Name = "c1btnOK";
            this.c1btnOK.Size = new System.Drawing.Size(75, 23);
            this.c1btnOK.TabIndex = 9;
            this.c1btnOK.Text = "  确定";
            this.c1btnOK.UseVisualStyleBackColor = true;
            this.c1btnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1btnOK.Click += new System.EventHandler(this.c1Button_OK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(0, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(671, 3);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // FormGraphicsCalculator
            // 
            this.ClientSize = new System.Drawing.Size(674, 388);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormGraphicsCalculator";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "图形算量工具";
            this.Load += new System.EventHandler(this.GraphicsCalculateForm_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.PerformLayout();
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TextBox txtResult;
        private System.Windows.Forms.Label lbResult;
        private System.Windows.Forms.RichTextBox rtxtFormula;
        private System.Windows.Forms.TextBox txtPictureCount;
        private System.Windows.Forms.Label lbFormula;
        private System.Windows.Forms.Label lbPictureCount;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.GroupBox groupBox1;
        private Base.CustomControls.C1ButtonExtendCancel c1btnCancel;
        private Base.CustomControls.C1ButtonExtendOK c1btnOK;
        private System.Windows.Forms.Panel panelDescribtion;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Base.CustomControls.C1FlexGridExtend<GraphicsCatalogEntity> m_grahpicsCatalogTree;
        private Base.CustomControls.C1FlexGridExtend<GraphicsParameterDiscriptionEntity> m_parameterDiscription;
    }
}
