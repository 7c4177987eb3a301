namespace Tool.EarthSetTool
{
    partial class FormEarthWorkListEdit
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEarthWorkListEdit));
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxConfig = new Base.CustomControls.ComboBoxExtend();
            this.pictureBoxEarthwork = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.c1TextBoxFormula = new C1.Win.C1Input.C1TextBox();
            this.c1ButtonCalculate = new Base.CustomControls.C1ButtonExtendOK();
            this.c1ButtonCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.c1FlexGridEarthworkMount = new Base.CustomControls.C0FlexGridExtend();
            this.panel2 = new System.Windows.Forms.Panel();
            this.c1FlexGridRate = new Base.CustomControls.C0FlexGridExtend();
            this.c1ButtonExtendUpdate = new Base.CustomControls.C1ButtonExtendOK();
            this.c1ButtonExtendDefault = new Base.CustomControls.C1ButtonExtend();
            this.checkBoxTotalRatio = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEarthwork)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1TextBoxFormula)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridEarthworkMount)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridRate)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(13, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 8;
            this.label1.Text = "土方类型:";
            // 
            // comboBoxConfig
            // 
            this.comboBoxConfig.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConfig.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBoxConfig.FormattingEnabled = true;
            this.comboBoxConfig.Location = new System.Drawing.Point(80, 12);
            this.comboBoxConfig.Name = "comboBoxConfig";
            this.comboBoxConfig.Size = new System.Drawing.Size(508, 20);
            this.comboBoxConfig.TabIndex = 7;
            this.comboBoxConfig.Tag = "";
            this.comboBoxConfig.SelectionChangeCommitted += new System.EventHandler(this.comboBoxConfig_SelectionChangeCommitted);
            // 
            // pictureBoxEarthwork
            // 
            this.pictureBoxEarthwork.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxEarthwork.Image")));
            this.pictureBoxEarthwork.InitialImage = null;
            this.pictureBoxEarthwork.Location = new System.Drawing.Point(12, 81);
            this.pictureBoxEarthwork.Name = "pictureBoxEarthwork";
            this.pictureBoxEarthwork.Size = new System.Drawing.Size(216, 182);
            this.pictureBoxEarthwork.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxEarthwork.TabIndex = 12;
            this.pictureBoxEarthwork.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.ForeColor = System.Drawing.Color.Blue;
            this.label5.Location = new System.Drawing.Point(75, 66);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(167, 12);
            this.label5.TabIndex = 19;
            this.label5.Text = "（fy:操作裕度 fb:边坡系数）";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label9.Location = new System.Drawing.Point(13, 48);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(59, 12);
            this.label9.TabIndex = 20;
            this.label9.Text = "计算公式:";
            // 
            // c1TextBoxFormula
            // 
            this.c1TextBoxFormula.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(214)))));
            this.c1TextBoxFormula.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c1TextBoxFormula.Location = new System.Drawing.Point(79, 43);
            this.c1TextBoxFormula.Name = "c1TextBoxFormula";
            this.c1TextBoxFormula.Size = new System.Drawing.Size(445, 19);
            this.c1TextBoxFormula.TabIndex = 21;
            this.c1TextBoxFormula.Tag = null;
            this.c1TextBoxFormula.Value = "";
            this.c1TextBoxFormula.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1TextBoxFormula.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            // 
            // c1ButtonCalculate
            // 
            this.c1ButtonCalculate.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.c1ButtonCalculate.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonCalculate.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonCalculate.Image")));
            this.c1ButtonCalculate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonCalculate.Location = new System.Drawing.Point(422, 485);
            this.c1ButtonCalculate.Name = "c1ButtonCalculate";
            this.c1ButtonCalculate.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonCalculate.TabIndex = 22;
            this.c1ButtonCalculate.Text = "确定";
            this.c1ButtonCalculate.UseVisualStyleBackColor = true;
            this.c1ButtonCalculate.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonCalculate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonCalculate.Click += new System.EventHandler(this.c1ButtonCalculate_Click);
            // 
            // c1ButtonCancel
            // 
            this.c1ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.c1ButtonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonCancel.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonCancel.Image")));
            this.c1ButtonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonCancel.Location = new System.Drawing.Point(500, 485);
            this.c1ButtonCancel.Name = "c1ButtonCancel";
            this.c1ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonCancel.TabIndex = 23;
            this.c1ButtonCancel.Text = "取消";
            this.c1ButtonCancel.UseVisualStyleBackColor = true;
            this.c1ButtonCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonCancel.Click += new System.EventHandler(this.c1ButtonCancel_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(10, 269);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 25;
            this.label2.Text = "土质比例:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.c1FlexGridEarthworkMount);
            this.panel1.Location = new System.Drawing.Point(234, 81);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(354, 182);
            this.panel1.TabIndex = 26;
            // 
            // c1FlexGridEarthworkMount
            // 
            this.c1FlexGridEarthworkMount.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridEarthworkMount.BackColor = System.Drawing.Color.White;
            this.c1FlexGridEarthworkMount.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridEarthworkMount.ColumnInfo = resources.GetString("c1FlexGridEarthworkMount.ColumnInfo");
            this.c1FlexGridEarthworkMount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridEarthworkMount.ExtendLastCol = true;
            this.c1FlexGridEarthworkMount.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridEarthworkMount.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridEarthworkMount.Name = "c1FlexGridEarthworkMount";
            this.c1FlexGridEarthworkMount.Rows.Count = 1;
            this.c1FlexGridEarthworkMount.Rows.DefaultSize = 20;
            this.c1FlexGridEarthworkMount.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridEarthworkMount.ShowCellLabels = true;
            this.c1FlexGridEarthworkMount.Size = new System.Drawing.Size(354, 182);
            this.c1FlexGridEarthworkMount.StyleInfo = resources.GetString("c1FlexGridEarthworkMount.StyleInfo");
            this.c1FlexGridEarthworkMount.TabIndex = 1;
            this.c1FlexGridEarthworkMount.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridEarthworkMount_AfterEdit);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.c1FlexGridRate);
            this.panel2.Location = new System.Drawing.Point(12, 284);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(576, 196);
            this.panel2.TabIndex = 27;
            // 
            // c1FlexGridRate
            // 
            this.c1FlexGridRate.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridRate.BackColor = System.Drawing.Color.White;
            this.c1FlexGridRate.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridRate.ColumnInfo = resources.GetString("c1FlexGridRate.ColumnInfo");
            this.c1FlexGridRate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridRate.ExtendLastCol = true;
            this.c1FlexGridRate.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridRate.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridRate.Name = "c1FlexGridRate";
            this.c1FlexGridRate.Rows.Count = 1;
            this.c1FlexGridRate.Rows.DefaultSize = 20;
            this.c1FlexGridRate.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridRate.ShowCellLabels = true;
            this.c1FlexGridRate.Size = new System.Drawing.Size(576, 196);
            this.c1FlexGridRate.StyleInfo = resources.GetString("c1FlexGridRate.StyleInfo");
            this.c1FlexGridRate.TabIndex = 1;
            this.c1FlexGridRate.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridRate_BeforeEdit);
            this.c1FlexGridRate.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridRate_AfterEdit);
            // 
            // c1ButtonExtendUpdate
            // 
            this.c1ButtonExtendUpdate.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendUpdate.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendUpdate.Image")));
            this.c1ButtonExtendUpdate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendUpdate.Location = new System.Drawing.Point(422, 486);
            this.c1ButtonExtendUpdate.Name = "c1ButtonExtendUpdate";
            this.c1ButtonExtendUpdate.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonExtendUpdate.TabIndex = 28;
            this.c1ButtonExtendUpdate.Text = "修改";
            this.c1ButtonExtendUpdate.UseVisualStyleBackColor = true;
            this.c1ButtonExtendUpdate.Visible = false;
            this.c1ButtonExtendUpdate.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendUpdate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendUpdate.Click += new System.EventHandler(this.c1ButtonExtendUpdate_Click);
            // 
            // c1ButtonExtendDefault
            // 
            this.c1ButtonExtendDefault.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendDefault.Location = new System.Drawing.Point(525, 43);
            this.c1ButtonExtendDefault.Name = "c1ButtonExtendDefault";
            this.c1ButtonExtendDefault.Size = new System.Drawing.Size(62, 19);
            this.c1ButtonExtendDefault.TabIndex = 29;
            this.c1ButtonExtendDefault.Text = "恢复默认";
            this.c1ButtonExtendDefault.UseVisualStyleBackColor = true;
            this.c1ButtonExtendDefault.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendDefault.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendDefault.Click += new System.EventHandler(this.c1ButtonExtendDefault_Click);
            // 
            // checkBoxTotalRatio
            // 
            this.checkBoxTotalRatio.AutoSize = true;
            this.checkBoxTotalRatio.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxTotalRatio.Checked = true;
            this.checkBoxTotalRatio.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxTotalRatio.Location = new System.Drawing.Point(12, 488);
            this.checkBoxTotalRatio.Name = "checkBoxTotalRatio";
            this.checkBoxTotalRatio.Size = new System.Drawing.Size(120, 16);
            this.checkBoxTotalRatio.TabIndex = 32;
            this.checkBoxTotalRatio.Text = "土质比例和为100%";
            this.checkBoxTotalRatio.UseVisualStyleBackColor = false;
            // 
            // FormEarthWorkListEdit
            // 
            this.AcceptButton = this.c1ButtonExtendUpdate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.c1ButtonCancel;
            this.ClientSize = new System.Drawing.Size(588, 514);
            this.Controls.Add(this.c1ButtonCalculate);
            this.Controls.Add(this.c1ButtonExtendUpdate);
            this.Controls.Add(this.checkBoxTotalRatio);
            this.Controls.Add(this.c1ButtonExtendDefault);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.c1ButtonCancel);
            this.Controls.Add(this.c1TextBoxFormula);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.pictureBoxEarthwork);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxConfig);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEarthWorkListEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "土方参数";
            this.Load += new System.EventHandler(this.FormEarthWorkListEdit_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormEarthWorkListEdit_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEarthwork)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1TextBoxFormula)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridEarthworkMount)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridRate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private Base.CustomControls.ComboBoxExtend comboBoxConfig;
        private System.Windows.Forms.PictureBox pictureBoxEarthwork;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label9;
        private C1.Win.C1Input.C1TextBox c1TextBoxFormula;
        private Base.CustomControls.C1ButtonExtendOK c1ButtonCalculate;
        private Base.CustomControls.C1ButtonExtendCancel c1ButtonCancel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private Base.CustomControls.C0FlexGridExtend c1FlexGridRate;
        private Base.CustomControls.C0FlexGridExtend c1FlexGridEarthworkMount;
        private Base.CustomControls.C1ButtonExtendOK c1ButtonExtendUpdate;
        private Base.CustomControls.C1ButtonExtend c1ButtonExtendDefault;
        private System.Windows.Forms.CheckBox checkBoxTotalRatio;
    }
}
