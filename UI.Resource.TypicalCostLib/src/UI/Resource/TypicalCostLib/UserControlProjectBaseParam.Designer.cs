namespace UI.Resource.TypicalCostLib
{
    partial class UserControlProjectBaseParam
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBoxTaxRate = new Base.CustomControls.ComboBoxExtend();
            this.numericEditMaterialCustodyRate = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditMaterialTransportRate = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditEquipmentTransportMixRate = new Base.CustomControls.C1NumericEditExtend();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditMaterialCustodyRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditMaterialTransportRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditEquipmentTransportMixRate)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBox1.Location = new System.Drawing.Point(13, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(552, 170);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "基本信息";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.comboBoxTaxRate);
            this.panel1.Controls.Add(this.numericEditMaterialCustodyRate);
            this.panel1.Controls.Add(this.numericEditMaterialTransportRate);
            this.panel1.Controls.Add(this.numericEditEquipmentTransportMixRate);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel1.Location = new System.Drawing.Point(4, 18);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(539, 141);
            this.panel1.TabIndex = 0;
            // 
            // comboBoxTaxRate
            // 
            this.comboBoxTaxRate.FormattingEnabled = true;
            this.comboBoxTaxRate.Items.AddRange(Base.BaseSetting.GlobalVariables.TaxList);
            this.comboBoxTaxRate.Location = new System.Drawing.Point(177, 10);
            this.comboBoxTaxRate.Name = "comboBoxTaxRate";
            this.comboBoxTaxRate.Size = new System.Drawing.Size(339, 21);
            this.comboBoxTaxRate.TabIndex = 4;
            // 
            // numericEditMaterialCustodyRate
            // 
            this.numericEditMaterialCustodyRate.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(214)))));
            this.numericEditMaterialCustodyRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // numericEditMaterialCustodyRate.Calculator
            // 
            this.numericEditMaterialCustodyRate.Calculator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.numericEditMaterialCustodyRate.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Custom;
            this.numericEditMaterialCustodyRate.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Custom;
            this.numericEditMaterialCustodyRate.Location = new System.Drawing.Point(177, 103);
            this.numericEditMaterialCustodyRate.Name = "numericEditMaterialCustodyRate";
            this.numericEditMaterialCustodyRate.Size = new System.Drawing.Size(340, 21);
            this.numericEditMaterialCustodyRate.TabIndex = 7;
            this.numericEditMaterialCustodyRate.Tag = null;
            this.numericEditMaterialCustodyRate.VisualStyle = C1.Win.C1Input.VisualStyle.Custom;
            this.numericEditMaterialCustodyRate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Custom;
            this.numericEditMaterialCustodyRate.Leave += new System.EventHandler(this.c1NumericEdit_Leave);
            // 
            // numericEditMaterialTransportRate
            // 
            this.numericEditMaterialTransportRate.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(214)))));
            this.numericEditMaterialTransportRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // numericEditMaterialTransportRate.Calculator
            // 
            this.numericEditMaterialTransportRate.Calculator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.numericEditMaterialTransportRate.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Custom;
            this.numericEditMaterialTransportRate.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Custom;
            this.numericEditMaterialTransportRate.Location = new System.Drawing.Point(177, 72);
            this.numericEditMaterialTransportRate.Name = "numericEditMaterialTransportRate";
            this.numericEditMaterialTransportRate.Size = new System.Drawing.Size(340, 21);
            this.numericEditMaterialTransportRate.TabIndex = 6;
            this.numericEditMaterialTransportRate.Tag = null;
            this.numericEditMaterialTransportRate.VisualStyle = C1.Win.C1Input.VisualStyle.Custom;
            this.numericEditMaterialTransportRate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Custom;
            this.numericEditMaterialTransportRate.Leave += new System.EventHandler(this.c1NumericEdit_Leave);
            // 
            // numericEditEquipmentTransportMixRate
            // 
            this.numericEditEquipmentTransportMixRate.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(214)))));
            this.numericEditEquipmentTransportMixRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // numericEditEquipmentTransportMixRate.Calculator
            // 
            this.numericEditEquipmentTransportMixRate.Calculator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.numericEditEquipmentTransportMixRate.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Custom;
            this.numericEditEquipmentTransportMixRate.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Custom;
            this.numericEditEquipmentTransportMixRate.Location = new System.Drawing.Point(177, 41);
            this.numericEditEquipmentTransportMixRate.Name = "numericEditEquipmentTransportMixRate";
            this.numericEditEquipmentTransportMixRate.Size = new System.Drawing.Size(340, 21);
            this.numericEditEquipmentTransportMixRate.TabIndex = 5;
            this.numericEditEquipmentTransportMixRate.Tag = null;
            this.numericEditEquipmentTransportMixRate.VisualStyle = C1.Win.C1Input.VisualStyle.Custom;
            this.numericEditEquipmentTransportMixRate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Custom;
            this.numericEditEquipmentTransportMixRate.Leave += new System.EventHandler(this.c1NumericEdit_Leave);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.Location = new System.Drawing.Point(29, 107);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(107, 12);
            this.label7.TabIndex = 6;
            this.label7.Text = "装材采保费率(%)：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new System.Drawing.Point(29, 76);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(107, 12);
            this.label6.TabIndex = 5;
            this.label6.Text = "装材配送费率(%)：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(29, 45);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(107, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "设备运杂费率(%)：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(29, 14);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "税 金(%)：";
            // 
            // UserControlProjectBaseParam
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.groupBox1);
            this.Name = "UserControlProjectBaseParam";
            this.Size = new System.Drawing.Size(579, 199);
            this.Load += new System.EventHandler(this.UserControlProjectBaseParam_Load);
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditMaterialCustodyRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditMaterialTransportRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditEquipmentTransportMixRate)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel1;
        private Base.CustomControls.C1NumericEditExtend numericEditMaterialCustodyRate;
        private Base.CustomControls.C1NumericEditExtend numericEditMaterialTransportRate;
        private Base.CustomControls.C1NumericEditExtend numericEditEquipmentTransportMixRate;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private Base.CustomControls.ComboBoxExtend comboBoxTaxRate;
    }
}
