namespace Tool.EarthSetTool
{
    partial class FormDefaultSoilPercent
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDefaultSoilPercent));
            panel1 = new System.Windows.Forms.Panel();
            c1FlexGridRate = new Base.CustomControls.C0FlexGridExtend();
            panel2 = new System.Windows.Forms.Panel();
            checkBoxTotalRatio = new System.Windows.Forms.CheckBox();
            c1ButtonCancel = new Base.CustomControls.C1ButtonExtendCancel();
            c1ButtonOK = new Base.CustomControls.C1ButtonExtendOK();
            c1ButtonExtendUpdateAll = new Base.CustomControls.C1ButtonExtend();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)c1FlexGridRate).BeginInit();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(c1FlexGridRate);
            panel1.Dock = System.Windows.Forms.DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(454, 308);
            panel1.TabIndex = 0;
            // 
            // c1FlexGridRate
            // 
            c1FlexGridRate.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            c1FlexGridRate.BackColor = System.Drawing.Color.White;
            c1FlexGridRate.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            c1FlexGridRate.ColumnInfo = resources.GetString("c1FlexGridRate.ColumnInfo");
            c1FlexGridRate.Dock = System.Windows.Forms.DockStyle.Fill;
            c1FlexGridRate.ExtendLastCol = true;
            c1FlexGridRate.Font = new System.Drawing.Font("宋体", 9F);
            c1FlexGridRate.Location = new System.Drawing.Point(0, 0);
            c1FlexGridRate.Name = "c1FlexGridRate";
            c1FlexGridRate.Rows.Count = 1;
            c1FlexGridRate.Rows.DefaultSize = 20;
            c1FlexGridRate.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            c1FlexGridRate.ShowCellLabels = true;
            c1FlexGridRate.Size = new System.Drawing.Size(454, 308);
            c1FlexGridRate.StyleInfo = resources.GetString("c1FlexGridRate.StyleInfo");
            c1FlexGridRate.TabIndex = 1;
            c1FlexGridRate.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGridRate_BeforeEdit);
            c1FlexGridRate.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGridRate_AfterEdit);
            // 
            // panel2
            // 
            panel2.Controls.Add(c1ButtonExtendUpdateAll);
            panel2.Controls.Add(checkBoxTotalRatio);
            panel2.Controls.Add(c1ButtonCancel);
            panel2.Controls.Add(c1ButtonOK);
            panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel2.Location = new System.Drawing.Point(0, 314);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(454, 45);
            panel2.TabIndex = 1;
            // 
            // checkBoxTotalRatio
            // 
            checkBoxTotalRatio.AutoSize = true;
            checkBoxTotalRatio.BackColor = System.Drawing.Color.Transparent;
            checkBoxTotalRatio.Checked = true;
            checkBoxTotalRatio.CheckState = System.Windows.Forms.CheckState.Checked;
            checkBoxTotalRatio.Location = new System.Drawing.Point(13, 17);
            checkBoxTotalRatio.Name = "checkBoxTotalRatio";
            checkBoxTotalRatio.Size = new System.Drawing.Size(120, 16);
            checkBoxTotalRatio.TabIndex = 33;
            checkBoxTotalRatio.Text = "土质比例和为100%";
            checkBoxTotalRatio.UseVisualStyleBackColor = false;
            // 
            // c1ButtonCancel
            // 
            c1ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            c1ButtonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            c1ButtonCancel.Image = (System.Drawing.Image)resources.GetObject("c1ButtonCancel.Image");
            c1ButtonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            c1ButtonCancel.Location = new System.Drawing.Point(368, 13);
            c1ButtonCancel.Name = "c1ButtonCancel";
            c1ButtonCancel.Size = new System.Drawing.Size(75, 23);
            c1ButtonCancel.TabIndex = 25;
            c1ButtonCancel.Text = "取消";
            c1ButtonCancel.UseVisualStyleBackColor = true;
            c1ButtonCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            c1ButtonCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            c1ButtonCancel.Click += c1ButtonCancel_Click;
            // 
            // c1ButtonOK
            // 
            c1ButtonOK.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            c1ButtonOK.Image = (System.Drawing.Image)resources.GetObject("c1ButtonOK.Image");
            c1ButtonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            c1ButtonOK.Location = new System.Drawing.Point(287, 13);
            c1ButtonOK.Name = "c1ButtonOK";
            c1ButtonOK.Size = new System.Drawing.Size(75, 23);
            c1ButtonOK.TabIndex = 24;
            c1ButtonOK.Text = "确定";
            c1ButtonOK.UseVisualStyleBackColor = true;
            c1ButtonOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            c1ButtonOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            c1ButtonOK.Click += c1ButtonOK_Click;
            // 
            // c1ButtonExtendUpdateAll
            // 
            c1ButtonExtendUpdateAll.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            c1ButtonExtendUpdateAll.Image = (System.Drawing.Image)resources.GetObject("c1ButtonExtendUpdateAll.Image");
            c1ButtonExtendUpdateAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            c1ButtonExtendUpdateAll.Location = new System.Drawing.Point(165, 13);
            c1ButtonExtendUpdateAll.Name = "c1ButtonExtendUpdateAll";
            c1ButtonExtendUpdateAll.Size = new System.Drawing.Size(116, 23);
            c1ButtonExtendUpdateAll.TabIndex = 34;
            c1ButtonExtendUpdateAll.Text = "  应用到已有土方";
            c1ButtonExtendUpdateAll.UseVisualStyleBackColor = true;
            c1ButtonExtendUpdateAll.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            c1ButtonExtendUpdateAll.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            c1ButtonExtendUpdateAll.Click += c1ButtonExtendUpdateAll_Click;
            // 
            // FormDefaultSoilPercent
            // 
            AcceptButton = c1ButtonOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = c1ButtonCancel;
            ClientSize = new System.Drawing.Size(454, 359);
            Controls.Add(panel2);
            Controls.Add(panel1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormDefaultSoilPercent";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "设置默认土质比例";
            Load += FormDefaultSoilPercent_Load;
            panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)c1FlexGridRate).EndInit();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private Base.CustomControls.C1ButtonExtendCancel c1ButtonCancel;
        private Base.CustomControls.C1ButtonExtendOK c1ButtonOK;
        private Base.CustomControls.C0FlexGridExtend c1FlexGridRate;
        private System.Windows.Forms.CheckBox checkBoxTotalRatio;
        private Base.CustomControls.C1ButtonExtend c1ButtonExtendUpdateAll;
    }
}
